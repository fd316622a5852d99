/*
 * A command-line Windows tool: Main takes the first argument as a one-character command code,
 * joins the remaining arguments into one parameter, and dispatches through a switch to small
 * static helpers. The helpers show text files, create folders, list installed printers, play WAV
 * alerts, copy or rename PDF and other working files, and delete old files. They coordinate only
 * through files on disk, mostly relative to the current directory (Print.txt, Data\Filehave.dir,
 * Temp\_sound.tmp, pdf4ok.txt, pdf2ok.txt) and the fixed D:\Temp folder, so running them from a
 * different working directory changes which files they see.
 */
using System;
using System.Windows.Forms;
using System.Media;        //ในการเปิดไฟล์เสียง
using System.IO;           //ในการเปิด I_0
using System.Drawing.Printing;


namespace utilpok
{
    static class Program
    {
        /// <summary>
        /// Help text shown when the program runs with no arguments; it is a fixed string kept apart
        /// from the switch in Main, so a new command code needs adding in both places.
        /// </summary>
        private static void UtilBRARALIXReadMe()
        {
            MessageBox.Show("utilpok 1 ชื่อเท็กไฟล์   ---> แสดงข้อมูลใน textfile "
                         + Environment.NewLine + "utilpok 2  ชื่อโพลเดอร์  ---> สร้างโพลเดอร์ แบบไม่เตือน "
                         + Environment.NewLine + "utilpok 3  ชื่อโพลเดอร์  ---> สร้างโพลเดอร์ แบบเตือน "
                         + Environment.NewLine + "utilpok 4  0  ---> แสดงเครื่องพิมพ์ ใน Text ไฟล์"
                         + Environment.NewLine + "utilpok 5  --->"
                         + Environment.NewLine + "utilpok 6  ข้อความ  ---> แสดงข้อความ"
                         + Environment.NewLine + "utilpok 7  ชื่อไฟล์เสียง .wav  ---> เปิดเสียงดังต่อเนื่อง"
                         + Environment.NewLine + "utilpok 8  ข้อความ  ---> เปิดเพลง _sound.wav แบบต่อเนื่อง มีเตือน"
                         + Environment.NewLine + "utilpok 9  ข้อความ  ---> เปิดเพลง _sound.wav แบบไม่ต่อเนื่อง ไม่มีเตือน"
                         + Environment.NewLine + "utilpok A  ชื่อโพลเดอร์  ---> เปิดไฟล์เสียงทีละไฟล์"
                         + Environment.NewLine + "utilpok B  ชื่อไฟล์  ---> เปลี่ยนชื่อไฟล์ pdf.pdf เป็นชื่ออื่นๆ (pdf2ok.txt)"
                         + Environment.NewLine + "utilpok C  0  ---> แสดงเครื่องพิมพ์ ใน Text ไฟล์"
                         + Environment.NewLine + "utilpok D  0  ---> ลบไฟล์ pdf.pdf ใน Folder ต่างๆ"
                         + Environment.NewLine + "utilpok E  ชื่อไฟล์ใหม่  ---> เปลี่ยนชื่อ rename.txt,rename.pdf,rename.xls"
                         + Environment.NewLine + "utilpok F  ชื่อโพลเดอร์  ---> ลบไฟล์ *.txt,*.pdf,*.jpg ที่เกินจำนวนวันที่ระบุ"
                         + Environment.NewLine + "utilpok G  ชื่อไฟล์  ---> เปลี่ยนชื่อไฟล์ pdf.pdf เรียงเปลี่ยนตามครั้ง (pdf2ok.txt)"
                         + Environment.NewLine + Environment.NewLine + Environment.NewLine + Environment.NewLine, "",
                         MessageBoxButtons.OK, MessageBoxIcon.Error);

        }




        /// <summary>
        /// Reads the whole file into one string and shows it in a message box whose title includes
        /// the path; a missing file only gets a message, with no exception.
        /// </summary>
        private static void ShowFLtxt(String cfFileTxt)    //เปิดไฟล์ Text บอกพิมพ์ อะไรบ้าง
        {

            if (!File.Exists(cfFileTxt)) { MessageBox.Show("ไม่เจอไฟล์ " + cfFileTxt + " กรุณาตรวจสอบ"); return; }
            //ให้เอาไป Read File
            String cTmpStr;
                     using (StreamReader sr = new StreamReader(cfFileTxt))
            {
                cTmpStr = sr.ReadToEnd();
                sr.Close();
                sr.Dispose();
                MessageBox.Show(cTmpStr, "ไฟล์ " + cfFileTxt);
            }

        }//ShowFLtxt

        /// <summary>
        /// Creates the folder, including any missing parent folders, only when it is absent; nfWarn
        /// equal to 1 reports success or an existing folder, and any other value stays silent.
        /// </summary>
        private static void Make4Folder(String cfFolder, Int32 nfWarn)
        {
            if (!Directory.Exists(cfFolder))
            {
                Directory.CreateDirectory(cfFolder);
                if (nfWarn == 1) MessageBox.Show("สร้างโพลเดอร์ " + cfFolder + " สำเร็จ", "",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                if (nfWarn == 1) MessageBox.Show(cfFolder + " มีอยู่แล้ว", "",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }//Make4Folder


        /// <summary>
        /// Writes every installed printer name, one per line, to Print.txt in the current
        /// directory, replacing any earlier contents.
        /// </summary>
        private static void ListPrinter2Txt(Int32 nfWarnShow)
        {

            Int32 nOkPDF, nOkPRV, nOkDP;
            nOkPDF = 0; nOkPRV = 0; nOkDP = 0;
            TextWriter oTW = new StreamWriter("Print.txt");
            foreach (String printer in PrinterSettings.InstalledPrinters)
            {
                oTW.WriteLine(printer);
                // Names are compared exactly and case-sensitively; a printer named either PDF or
                // TMP sets the pdf flag.
                if (printer == "PDF") nOkPDF = 1;
                if (printer == "TMP") nOkPDF = 1;
                if (printer == "PREVIEW") nOkPRV = 1;
                if (printer == "DPREVIEW") nOkDP = 1;

            }//foeach

            oTW.Close();
            // Each .hav file exists only while its printer is installed, so other programs can
            // test for the printer by checking the file. It is a copy of the placeholder
            // Data\Filehave.dir, made empty here when missing.
            if (!File.Exists("Data\\Filehave.dir")) { Directory.CreateDirectory("Data"); File.Create("Data\\Filehave.dir").Close(); }
            if (nOkPDF == 1) File.Copy("Data\\Filehave.dir", "pdf.hav",true); else { if (File.Exists("pdf.hav")) File.Delete("pdf.hav"); }
            if (nOkPRV == 1) File.Copy("Data\\Filehave.dir", "preview.hav",true); else { if (File.Exists("preview.hav")) File.Delete("preview.hav"); }
            if (nOkDP == 1) File.Copy("Data\\Filehave.dir", "dpreview.hav",true); else { if (File.Exists("dpreview.hav")) File.Delete("dpreview.hav"); }

            // Only command 4 passes 1 here; command C refreshes the list and marker files without
            // showing anything.
            if (nfWarnShow == 1) ShowFLtxt("Print.txt");

        }//ListPrinter2Txt

        /// <summary>
        /// Shows the given text in an information box; this is command 6.
        /// </summary>
        static void ShowTxtOnSCR(String txtshowonscr)
        {
            MessageBox.Show(txtshowonscr, "ข้อความเตือน", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// PlayLooping returns immediately, so the message box is what keeps the sound running; it
        /// stops only when the user closes the box.
        /// </summary>
        static void SoundOpen(String file4song)
        {

            if (!File.Exists(file4song)) { MessageBox.Show("ไม่พบไฟล์ " + file4song); return; }

            var cOpen = new SoundPlayer(file4song);
            cOpen.PlayLooping();
            MessageBox.Show("ชื่อเพลง " + file4song, "ปิดเสียง");
            cOpen.Stop();

        }//SoundOpen

     
        /// <summary>
        /// Option 1 loops the sound until its box is closed, option 2 plays it once and blocks
        /// until it ends, and any other value creates and removes the marker without playing.
        /// </summary>
        private static void _SoundOpen(Int32 nfOption, String Txt2Show)
        {
            // Temp\_sound.tmp acts as a busy marker: while one alert is playing, a second call
            // returns at once instead of starting another sound. It is created before playing and
            // deleted afterwards, even when playing fails, so it marks only the time the sound is
            // running.
            if (File.Exists("Temp\\_sound.tmp")) return;
            if (!File.Exists("_sound.wav")) { Braralix_Mess("ไม่พบไฟล์ _sound.wav"); return; }
            if (!Directory.Exists("Data")) { Directory.CreateDirectory("Data"); Braralix_Mess("สร้างโพลเดอร์ DATA"); }
            // When the placeholder is missing it is made as a copy of _sound.wav, so the busy
            // marker copied from it below is never absent as a source.
            if (!File.Exists("Data\\FileHave.dir")) { File.Copy("_sound.wav", "Data\\FileHave.dir"); Braralix_Mess("สร้างไฟล์ Data\\FileHave.dir"); }

            if (!Directory.Exists("Temp")) Directory.CreateDirectory("Temp");
            // No overwrite flag is needed because the marker was checked as absent on entry.
            File.Copy("Data\\FileHave.dir", "Temp\\_sound.tmp");
            try
            {
                var cOpen = new SoundPlayer("_sound.wav");
                if (nfOption == 1)
                {
                    cOpen.PlayLooping();
                    MessageBox.Show("ปิดเสียงเตือน", "ปิดเสียง",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    cOpen.Stop();
                }
                if (nfOption == 2)
                {
                    cOpen.PlaySync();
                }
            }
            finally { File.Delete("Temp\\_sound.tmp"); }


        }//_SoundOpen

        /// <summary>
        /// Searches only the top level of the folder and plays each WAV in turn, each one waiting
        /// until its message box is closed before the next starts.
        /// </summary>
        private static void _SoundAll(String cFolderShow)
        {
            var dir = new DirectoryInfo(cFolderShow);
            FileInfo[] rgFiles = dir.GetFiles("*.wav");

            foreach (FileInfo fi in rgFiles)
            {
                SoundOpen(cFolderShow + "\\"+fi.Name);
            }//foreach


        }//_SoundALL


        /// <summary>
        /// For each of rename.pdf, rename.txt and rename.xls that exists, any existing target with
        /// the new name and the same extension is deleted first, because File.Move does not replace
        /// an existing file.
        /// </summary>
        private static void ChgTmpFLE2OTher(String cOtherFileName)
        {
            if (cOtherFileName == "") { MessageBox.Show("ชื่อไฟล์เป็นช่องว่าง"); return; }

            if (File.Exists("rename.pdf")) File.Delete(cOtherFileName + ".pdf");
            if (File.Exists("rename.pdf")) { File.Move("rename.pdf", cOtherFileName + ".pdf"); File.Delete("rename.pdf"); }

            if (File.Exists("rename.txt")) File.Delete(cOtherFileName + ".txt");
            if (File.Exists("rename.txt")) { File.Move("rename.txt", cOtherFileName + ".txt"); File.Delete("rename.txt"); }

            if (File.Exists("rename.xls")) File.Delete(cOtherFileName + ".xls");
            if (File.Exists("rename.xls")) { File.Move("rename.xls", cOtherFileName + ".xls"); File.Delete("rename.xls"); }

        }//ChgTmpFLE2OTher


        /// <summary>
        /// Copies D:\Temp\pdf.pdf to the given name plus .pdf; option 1 first picks a free numbered
        /// name, and other options overwrite the plain name.
        /// </summary>
        private static void ChgTmpPDF2OTher(Int32 nfOption, String cOtherFileName)
        {

            // pdf4ok.txt serves as the template for the D:\Temp\FileHave.dir placeholder and for
            // pdf2ok.txt, so it is written before anything else, even when drive D is not ready.
            if (!File.Exists("pdf4ok.txt")) { TextWriter oTW = new StreamWriter("pdf4ok.txt"); oTW.WriteLine("PDF Build -->OK"); oTW.Close(); }
            var od = new DriveInfo("D");
            // Without a ready D drive the method stops here and the pdf2ok.txt state is left
            // unchanged.
            if (!od.IsReady) return;

            if (!Directory.Exists("D:\\Temp")) Directory.CreateDirectory("D:\\Temp");
            if (!File.Exists("D:\\Temp\\FileHave.dir")) File.Copy("pdf4ok.txt", "D:\\Temp\\FileHave.dir");

            if (nfOption == 1) //Only Rename + Number
            {
				String TmpChar=null;
				String OtherTmpFile=null;

                for (int TmpNum = 1; TmpNum <= 99; TmpNum++)
                {
                   
                    TmpChar = "@" + TmpNum.ToString().PadLeft(2, '0');
                    OtherTmpFile = cOtherFileName + TmpChar;
                    if (!File.Exists(OtherTmpFile + ".pdf")) { cOtherFileName = OtherTmpFile; break; }
                }

            }//nfOption==1

            // The source is copied, not moved, so the pdf2ok.txt checks below can still see
            // whether it existed.
            if (File.Exists("D:\\Temp\\pdf.pdf"))
                File.Copy("D:\\Temp\\pdf.pdf", cOtherFileName + ".pdf", true);

            //Add pdf2ok.txt
            if (File.Exists("D:\\Temp\\pdf.pdf") && !File.Exists("pdf2ok.txt"))
                File.Copy("pdf4ok.txt", "pdf2ok.txt");
            //Delete pdf2ok.txt
            if (!File.Exists("D:\\Temp\\pdf.pdf") && File.Exists("pdf2ok.txt"))
                File.Delete("pdf2ok.txt");

            // Deleting the source last means a second call without a new pdf.pdf finds nothing and
            // removes pdf2ok.txt.
            if (File.Exists("D:\\Temp\\pdf.pdf")) File.Delete("D:\\Temp\\pdf.pdf");

        }//ChgTmpPDF2OTher

        /// <summary>
        /// The pattern pdf*.pdf matches pdf.pdf and also names such as pdf1.pdf; a missing folder
        /// is skipped silently.
        /// </summary>
        private static void DelTmpPDF_2(String cFolder)
        {
            if (!Directory.Exists(cFolder)) return;
            String[] files = Directory.GetFiles(cFolder, "pdf*.pdf");
            foreach (String fls in files) File.Delete(fls);

        }//DelTmpPDF_2
        /// <summary>
        /// Clears the fixed D:\Temp folder first, then the Temp folder under the current directory.
        /// </summary>
        private static void DelTmpPDF()
        {
            DelTmpPDF_2("D:\\Temp");
            DelTmpPDF_2("Temp");

        }//DelTmpPDF

        /// <summary>
        /// Deletes files matching cFor in the top level of cFolder whose last write time is more
        /// than nDayCnt days before now; with 180 days, a file written 200 days ago is removed and
        /// one written 100 days ago is kept.
        /// </summary>
        private static void DelTmpFLE2OTher(String cFolder, String cFor, Int32 nDayCnt)
        {
            if (!Directory.Exists(cFolder)) return;
            String[] files = Directory.GetFiles(cFolder, cFor);
            FileInfo file;

            foreach (String fls in files)
            {
                file = new FileInfo(fls);
                if (file.LastWriteTime < DateTime.Now.AddDays(nDayCnt * -1)) file.Delete();

            }//foreach


        }//DelTmpFLE2OTher

        /// <summary>
        /// Error-icon message with blank lines appended after the text; used by _SoundOpen to
        /// report missing or newly created files.
        /// </summary>
        static void Braralix_Mess(String cfWord)
        {
            MessageBox.Show(cfWord + Environment.NewLine + Environment.NewLine + Environment.NewLine, "",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }//Braralix_Mess


        /// <summary>
        /// Shows the current directory, which all relative paths in these helpers resolve against;
        /// this is command 0.
        /// </summary>
        private static void Test4UtilBRARALIX()
        {

            MessageBox.Show("โพลเดอร์ปัจจุบัน=" + Directory.GetCurrentDirectory());

        }//Test4UtilBRARALIX

        static void Main(string[] args)
        {
            String CmdFunc = "";
            String CmdPrm1 = "";
            String CmdPrm2 = "";
            // With no arguments only the help box appears and no command runs.
            if (args.Length == 0) { UtilBRARALIXReadMe(); return; }

            CmdFunc = args[0];

            // Joins every argument after the code with single spaces, so a path split by the
            // shell, as in "utilpok 1 my file.txt", reaches the helper as "my file.txt".
            for (int i = 1; i < args.Length; i++)
            {

                CmdPrm1 = CmdPrm1 + " " + args[i];
            }//for

            for (int i = 2; i < args.Length; i++)
            {

                CmdPrm2 = CmdPrm2 + " " + args[i];
            }//for

            // The code is upper-cased, so "a" and "A" select the same command; a code with no
            // matching case does nothing.
            CmdFunc = CmdFunc.Trim().ToUpper();
            CmdPrm1 = CmdPrm1.Trim();
            CmdPrm2 = CmdPrm2.Trim();


            switch (CmdFunc)
            {

                case "0":
                    Test4UtilBRARALIX();  //แสดงโพลเดอร์ปัจจุบัน
                    break;


                case "1":
                    ShowFLtxt(CmdPrm1);
                    break; //Show File TEXT
                case "2":
                    Make4Folder(CmdPrm1, 0);
                    break; //Make Folder Show
                case "3":
                    Make4Folder(CmdPrm1, 1);
                    break; //Make Folder Show
                case "4":
                    ListPrinter2Txt(1);
                    break; //ListPrinter2Text
                case "5":
                    break;
                case "6":
                    ShowTxtOnSCR(CmdPrm1);
                    break; //TEST Show Text on SCR

                case "7":
                    SoundOpen(CmdPrm1);
                    break;

                case "8":
                    _SoundOpen(1, CmdPrm1);
                    break;

                case "9":
                    _SoundOpen(2, CmdPrm1); break;

                case "A":
                    _SoundAll(CmdPrm1); break;


                case "B":
                    ChgTmpPDF2OTher(0, CmdPrm1);
                    break;

                case "C":
                    ListPrinter2Txt(0);
                    break; //ListPrinter2Text

                case "D":
                    DelTmpPDF();
                    break; //Del pdf.pdf-Folders

                case "E":
                    ChgTmpFLE2OTher(CmdPrm1);
                    break;
                // The folder from the argument loses .txt, .pdf and .jpg files after 180 days and
                // .tmp and .bak files after 7; the fixed backup folders on D: and E: are cleaned
                // on every call, whatever the argument. Folders that do not exist, including an
                // empty argument, are skipped by the guard in DelTmpFLE2OTher.
                case "F":
                    DelTmpFLE2OTher(CmdPrm1, "*.txt", 180);
                    DelTmpFLE2OTher(CmdPrm1, "*.pdf", 180);
                    DelTmpFLE2OTher(CmdPrm1, "*.jpg", 180);
                    DelTmpFLE2OTher(CmdPrm1, "*.tmp", 7);
                    DelTmpFLE2OTher(CmdPrm1, "*.bak", 7);
                    DelTmpFLE2OTher("D:\\BdPos\\Bakdata", "F_*.dbf", 7);
                    DelTmpFLE2OTher("D:\\BdPos\\Bakdata", "F_*.cdx", 7);
                    DelTmpFLE2OTher("D:\\BdPos\\Bakdata", "C_*.dbf", 7);
                    DelTmpFLE2OTher("D:\\BdPos\\Bakdata", "C_*.cdx", 7);
                    DelTmpFLE2OTher("E:\\PDF Backup", "PDF*.pdf", 7);


                    break;
                // Same as command B, except that an existing PDF with the target name is kept and
                // a numbered name is used instead.
                case "G":
                    ChgTmpPDF2OTher(1, CmdPrm1);
                    break;
                case "H":
                    break;
                case "I":
                    break;
                case "X":
                    break;
            }//switch
				
				
        }//Main


    }
}
