/*
 * Static helpers for the rest of the program: message boxes and console prompts, starting external
 * processes or a browser, appending to a history log, and small file, path and time checks.
 * Several methods read or change the process current directory, which decides where relative names
 * such as History.txt resolve, so Pok_ChangeFLD affects later Pok_Savetext calls. The static cTemp
 * and cTemp2 fields are scratch space overwritten by splitFDandFL, ExpirUsedDT and OpenWebSite,
 * and their values carry no meaning between calls.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Original;

namespace Util
{
    class Program
    {
        /// <summary>
        /// A relative name, so the log lives in whatever folder is current when Pok_Savetext runs;
        /// it is only appended to here, never created.
        /// </summary>
        static string FleTxtHistory = "History.txt";

        static string cTemp = "";
        static string cTemp2 = "";


        /// <summary>
        /// Builds one to three line breaks for spacing messages; any option other than 1 to 3 gives
        /// an empty string.
        /// </summary>
        public static string T(int nOption)
        {
            string cLoop = "";
            switch (nOption)
            {
                case 1:
                    cLoop = Environment.NewLine; //, หนึ่ง การขึ้นบรรทัดใหม่
                    break;
                case 2:
                    cLoop = Environment.NewLine + Environment.NewLine; // ,สอง การขึ้นบรรทัดใหม่
                    break;
                case 3:
                    cLoop = Environment.NewLine + Environment.NewLine + Environment.NewLine; // ,สาม การขึ้นบรรทัดใหม่
                    break;
            }

            return cLoop;
        }






        // แสดง message
        public static void Pok_Mess(string cfWord)
        {
            MessageBox.Show(cfWord + T(1) + T(1) + T(1), "",
                MessageBoxButtons.OK, MessageBoxIcon.Hand);

        }

        /// <summary>
        /// Prints a timestamped error on the console, then blocks until the user presses Enter.
        /// </summary>
        public static void Pok_Error(string Error4Text)
        {
            Console.WriteLine("");
            Console.WriteLine("-Error : " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
            Console.Write(Error4Text);
            Console.ReadLine();
        }



        public static void Pok_InSource(string cfWord)
        {
            // Shows the message only when the insource flag of Original.Program is set;
            // Pok_InHarddisk does the same for the inharddisk flag.
            if (!Original.Program.insource) return;

            MessageBox.Show(cfWord + T(1) + T(1), "InSource",
                MessageBoxButtons.OK, MessageBoxIcon.Hand);

        }
        public static void Pok_InHarddisk(string cfWord)
        {
            if (!Original.Program.inharddisk)
                return;

            MessageBox.Show(cfWord + T(1) + T(1), "InHarddisk",
                MessageBoxButtons.OK, MessageBoxIcon.Hand);

        }
        
        /// <summary>
        /// Creates or overwrites the file so that it holds a single line with the current time.
        /// </summary>
        public static void SaveCookies(string FleCr)
        {
            TextWriter Tw = new StreamWriter(FleCr);
            Tw.WriteLine("Cookies : " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
            Tw.Close();
            Tw.Dispose();
        }

        public static void Pok_Process(string mArg_1,string mArg_2)
        {

            // Started hidden and not waited on, so the caller returns as soon as the process
            // launches. Its output is read and dropped, so that a full pipe does not hold it.
            Process process = new Process();
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;    //Hide it
            process.StartInfo.FileName = mArg_1.Trim();
            process.StartInfo.Arguments = mArg_2.Trim();
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.RedirectStandardInput = true;
            process.Start();
            process.BeginOutputReadLine();


        }

        public static void Pok_Savetext(string ctxt)
        {
            // When the history file does not exist, the text is dropped without any message.
            if (FleTxtHistory != "")
                if (!File.Exists(FleTxtHistory))
                {
                    return;
                }
            try
            {
                using (StreamWriter w = File.AppendText(FleTxtHistory))
                {
                    w.WriteLine(ctxt);
                    w.Close();
                }
            }
            catch (Exception e)
            {
                // Write failures are shown in a message box and are not rethrown.
                MessageBox.Show(e.Message + T(1) + e.ToString());
            }

        }

        public static bool Pok_YesNO(string cSayText)
        {
            bool cc = false;

            Console.Write(cSayText + "  ..Press Y and Enter For Confirm  : ");


            string o = Console.ReadLine();
            // An empty or blank reply or end of input counts as No.
            if (o is null || o.Trim() == "")
            {
                o = "N";
            }

            // Only the first character of the trimmed, upper-cased reply counts: "  yes" gives "Y"
            // and true, while "x" or "no" gives false. The choice is then echoed, for example as
            // "Y (True)".
            o = o.ToUpper().Trim().Substring(0, 1);
            if (o == "Y")
                cc = true;
            else
                cc = false;

            Console.Write(o + " (" + cc.ToString().Trim() + ")");

            return cc;
        }

        // YesOho With window
        public static bool Pok_YesNOW(string cSayText)
        {
            bool cc = false;

            if (MessageBox.Show(cSayText, "....", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                cc = true;
            }
            return cc;
        }



        public static bool Pok_YesNO2(string cSayText)
        {
            // Works like Pok_YesNOW but with the caption "Information"; DEBUG.D uses it to decide
            // whether to exit.
            DialogResult result = MessageBox.Show(cSayText, "Information", MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                return true;

            }

            return false;
        }


        public static bool Pok_CheckDRV(string MyFolder)
        {
            bool cc = true;

            // Checks only that the root of the path exists, not the folder itself: for D:\data\x
            // the test is on D:\.
            if (!System.IO.Directory.Exists(System.IO.Path.GetPathRoot(MyFolder)))
            {
                cc = false;
            }
            return cc;
        }

       


        public static void Pok_ChangeFLD(int nOption, string MyFolder)
        {
            // Changes the process-wide current directory. With option 1 the folder is logged
            // afterwards, so Pok_Savetext looks for History.txt inside the new folder.
            System.IO.Directory.SetCurrentDirectory(MyFolder);

            switch (nOption)
            {
                case 1:
                    Pok_Savetext(MyFolder);
                    break;
            }

        }

        // แสดงSize ของไฟล์//"B", "KB", "MB", "GB", "TB"
        public static string FileSize(double nFileSize)
        {
            string[] sizes = { "B", "KB", "MB", "GB", "TB" };
            int order = 0;

            // Divides by 1024 until the value drops below 1024 or TB is reached, so larger sizes
            // stay in TB. 1536 gives "1.5 KB", and 5000000 becomes 4882.8 and then 4.77, shown as
            // "4.77 MB"; the 0.## format drops trailing zeros, so 1024 is "1 KB".
            while (nFileSize >= 1024 && order < sizes.Length - 1)
            {
                order++;
                nFileSize = nFileSize / 1024;
            }
            return String.Format("{0:0.##} {1}", nFileSize, sizes[order]);

        }


        public static string FileDecrip(string MyFile)
        {
            string cRet = "";

                cRet = MyFile + " ," + File.GetLastWriteTimeUtc(MyFile).ToString();

            return cRet;
        }


        public static bool bTStime(int nOption,DateTime dDate, int nCount)
        {

            bool cRet = false;

            // The time elapsed since dDate is taken in whole seconds, minutes, hours or days,
            // chosen by option. The casts truncate, so 90 minutes counts as 1 hour: option 3 with
            // nCount 1 returns false, and option 2 with nCount 60 returns true, because the test
            // is strictly greater than. Any other option leaves ts at 0.
            TimeSpan cBalance = (DateTime.Now - dDate);
            int ts = 0;
            switch (nOption)
            {
                case 1:
                    ts = (int)cBalance.TotalSeconds;  // ,เวลาที่เกิน วินาที
                    break;
                case 2:
                    ts = (int)cBalance.TotalMinutes;  // ,เวลาที่เกิน นาที
                    break;
                case 3:
                    ts = (int)cBalance.TotalHours;  // ,เวลาที่เกิน ชั่วโมง
                    break;
                case 4:
                    ts = cBalance.Days;  // ,เวลาที่เกิน วัน
                    break;

            }

            if (ts > nCount)
            {
                cRet = true;
            }


            return cRet;

        }


        // ,เรียกใช้คำสั่งตรงๆ
        public static void ExecuteCommand(string command)
        {
            ProcessStartInfo processInfo;
            Process process;

            // Runs the command through cmd /c with no window and blocks until it finishes, unlike
            // Pok_Process, which returns as soon as the process starts.
            processInfo = new ProcessStartInfo("cmd.exe", "/c " + command);
            processInfo.CreateNoWindow = true;
            processInfo.UseShellExecute = false;

            process = Process.Start(processInfo);
            process.WaitForExit();

            process.Close();
        }



        // เมษา 2013 , ,ตรวจสอบว่ามี keyworkที่ต้องการหรือไม่    
        public static bool cWordinText(string cWord, string cAllWord)
        {
            bool lRet = false;

            // A case-sensitive ordinal substring test, so an empty cWord always counts as found.
            if (cAllWord.Contains(cWord))
            {
                lRet = true;
            }


            return lRet;
        }



        // ,....................20/06/2024 -----------------ตรวจสอบว่าหมดเวลางานหรือยัง
        public static bool ExpirUsedDT(string cFile,int nday)
        {
            bool cc = false; // program has ..expir
         // ,*********1สร้างFile
         // ,*********2อ่านfile และแปลงคนายวันในเครือง
         // ,*********3แสดง ข้อความ


            if (!File.Exists(cFile))
            {
                // On first use the deadline, nday days from now, is written as yyyyMMdd. Later
                // calls reuse the stored date, so a different nday has no effect while the file
                // exists.
                DateTime dNext = DateTime.Now.AddDays(nday);

                TextWriter Tw1 = new StreamWriter(cFile);
                Tw1.WriteLine(dNext.ToString("yyyyMMdd"));
                Tw1.Close();
                Tw1.Dispose();
            }

           
            string[] ll = File.ReadAllLines(cFile);
            int MayUse = Int32.Parse(ll[0]);
            // Both dates are compared as yyyyMMdd integers, which sort in date order because year,
            // month and day are fixed-width and run from most to least significant.
            int Today = Int32.Parse(DateTime.Now.ToString("yyyyMMdd"));

            cTemp2 = "โปรแกรมหมดอายุการทำงานแล้วครับ";
            cTemp2 += Program.T(2);
            cTemp2 += "กรณีที่ต้องการทำงานต่อให้ติดต่อที่";
            cTemp2 += Program.T(2);
            cTemp2 += "...... สมศักดิ์";

           
            // The test is strictly greater, so the program still runs on the deadline day itself;
            // only after that day is the message shown and true returned.
            if (Today > MayUse)
            {
                Program.Pok_Mess(cTemp2);
                cc = true;

            }


            return cc;

        }



        // แยก folder ออกจาก file 
        public static void splitFDandFL(ref string cFolder , ref string cFile)
        {

            // Splits at the last backslash and keeps it on the folder, so "C:\a\b.txt" gives
            // "C:\a\" and "b.txt". With no backslash the index is -1, which leaves the folder
            // empty and the file as the whole trimmed name. The else branch runs only when the
            // last backslash is the first character, and then the name stays whole.
            cTemp = cFile.Trim();

            int nNo = cTemp.LastIndexOf(@"\");
            if (nNo != 0)
            {

                cFolder = cTemp.Substring(0, nNo + 1);  //จาก 1  ไป  a 
                cFile = cTemp.Substring(nNo + 1);
            }
            else
            {
                cFolder = "";
                cFile = cTemp;
            }

        }

        // ,ตรวจสอบว่าแหล่งData  และ เป้าหมายต่างกันหรือไม่
        public static bool CompareFileAndCopy(string FLESouce, string FLETarget)
        {
            // Copies only when the source exists and the target is missing or has an older
            // last-write time; equal times mean no copy. The copy overwrites the target, and the
            // return value tells whether one was made.
            bool cc = false;

            if (!File.Exists(FLESouce))
            {
                cc = false;
            }
            else
            {
                if (File.Exists(FLESouce) && !File.Exists(FLETarget))
                {
                    cc = true;

                } else
                {
                    if (File.GetLastWriteTime(FLESouce) > File.GetLastWriteTime(FLETarget))
                    {
                        cc = true;
                    }
                    else
                        cc = false;

                }
              
            }

            if (cc)
            {
                File.Copy(FLESouce, FLETarget, true);
            }


            return cc;

        }


        // สร้าง file text ใหม่  
        // จะเอา Text มาแสดง  counter ตัดแบ่งหน้า
        public static void ReverseTextFile(string FleSource, string FleTarget, int counter)
        {
            if (!File.Exists(FleSource))
            {
                Pok_Mess("ไม่พบไฟล์ " + FleSource);
                return;

            }
            if (FleTarget.Length == 0)
            {
                Pok_Mess("ไม่มีไฟล์ปลายทาง");
                return;
            }

            // Zero means the default limit of 200 lines.
            if (counter == 0)
                counter = 200;
            try
            {
                // If the old target cannot be deleted, the method says so and quits without writing
                // anything.
                if (File.Exists(FleTarget))
                {
                    File.Delete(FleTarget);

                }
            }
            catch (Exception e)
            {
                Pok_Mess("ลบไฟล์ " + FleTarget + " ไม่ได้" + T(2) + e.Message);
                return;

            }    // ลบไฟล์เดิม 

         

            // The source is read before the target is opened, so a failed read leaves no open writer.
            string[] ll = File.ReadAllLines(FleSource);

            TextWriter Tw = new StreamWriter(FleTarget);

            int i2 = 0;

            for (int i = ll.Length; i >= 1; i--)
            {
                Tw.WriteLine(ll[i - 1]);
                i2 += 1;
                if (i2 >= counter)
                {
                    Tw.WriteLine("**แสดง " + i2.ToString().Trim() + " บรรทัดสุดท้าย");
                    break;
                }

            }

            Tw.Close();


        }
        public static void OpenWebSite(string URLname)
        {

            string currentDirectory = Directory.GetCurrentDirectory();
            // Quoted so that a URL with spaces or ampersands reaches the browser as one argument.
            URLname = "\""+ URLname.Trim() + "\"";

            string ChromeAddress = @"C:\Program Files\Google\Chrome\Application";
            string EDGEAddress = @"C:\Program Files (x86)\Microsoft\Edge\Application";
            string FireFoxAddress = @"C:\Program Files\Mozilla Firefox";
            string IEAddress = @"C:\Program Files\Internet Explorer";

            // Probes fixed install folders in the order Chrome, Edge, Firefox, Internet Explorer.
            // The first one found becomes the current directory and its executable name goes into
            // cTemp2; if none exists, a message is shown and nothing starts.
            cTemp = ChromeAddress; // @"C:\Program Files\Google\Chrome\Application";
            if (Directory.Exists(cTemp))
            {           
              
                Directory.SetCurrentDirectory(cTemp);
                cTemp2 = "chrome.exe";
            }
            else
            {
                cTemp = EDGEAddress; // @"C:\Program Files (x86)\Microsoft\Edge\Application";
                if (Directory.Exists(cTemp))
                {

                    Directory.SetCurrentDirectory(cTemp);
                    cTemp2 = "msedge.exe";
                }
                else
                {
                    cTemp = FireFoxAddress; // @"C:\Program Files\Mozilla Firefox";
                    if (Directory.Exists(cTemp))
                    {

                        Directory.SetCurrentDirectory(cTemp);
                        cTemp2 = "firefox.exe";
                    }
                    else
                    {
                        
                            cTemp = IEAddress; // @"C:\Program Files\Internet Explorer";
                            if (Directory.Exists(cTemp))
                            {

                                Directory.SetCurrentDirectory(cTemp);
                                cTemp2 = "iexplore.exe";
                            }
                            else
                            {
                                cTemp = "";
                            cTemp2 = "";
                                Pok_Mess("ไม่พบโปรแกรม Browser");
                                return;
                            }
                      
                    }

                }

            }
            


            // Open it...
            ProcessStartInfo startInfo = new ProcessStartInfo(cTemp2);
            startInfo.Arguments = URLname;
            Process.Start(startInfo);
            // The browser was started by its bare executable name while its folder was current,
            // and this restores the caller's directory afterwards.
            Directory.SetCurrentDirectory(currentDirectory);




            cTemp = "";
            cTemp2 = "";
        }

    }



}
