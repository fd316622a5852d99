/*
 * Reads the command line into the shared MyGlobal fields, then either runs a one-off helper
 * command or sends text to a serial port through one of the numbered Send_FileTxt2COM methods.
 * Main first deletes any leftover AmpExit.txt and calls PrePareVar, which creates default files
 * and may move the log and readme paths into a configured folder, so the helper commands parsed
 * afterwards already see those paths. Flags 0 and 1 send MyGlobal.cpFileText through Send_FileTxt,
 * flag A sends fixed txtact files through Amphan2Com, and flag M calls MainWindow. Both
 * dispatchers choose the sender from cpType, and the senders read the port name from
 * MyGlobal.cpCom, so it must be set before any send.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Text;

namespace ElriTra
{
    static partial class Program
    {

        /// <summary>
        /// Shows a build date, taken from the last write time of ElriTra.exe in the working
        /// directory, followed by the usage text for each flag; when that file is not found there,
        /// the date part stays empty.
        /// </summary>
        private static void ElriTraReadMe()
        {
            
            string	s="";

            if (File.Exists("ElriTra.exe"))
            {
                s = File.GetLastWriteTime("ElriTra.exe").ToString();
            }
            MessageBox.Show("วันที่โปรแกรม " + s + Environment.NewLine+ Environment.NewLine +
            "ElriTra D ---> ยกเลิก " + Environment.NewLine +
            "ElriTra L ---> ตรวจสอบการทำงาน " + Environment.NewLine +
            "ElriTra C ---> สร้างไฟล์ทดสอบ ปิดไฟ" + Environment.NewLine +
            "ElriTra O ---> สร้างไฟล์ทดสอบ เปิดไฟ " + Environment.NewLine +
            "ElriTra 0 COM? n FT ---> แสดงค่าด้วยและส่งตรงๆ " + Environment.NewLine +
            "ElriTra 1 COM? n FT ---> ส่งตรงๆ " + Environment.NewLine +
            "ElriTra A COM? n 0---> ส่งตามแบบอำพันแบบที่ n แทรกใน amphan.prg" + Environment.NewLine +
            "ElriTra M COM? n 0---> ส่งตามแบบอำพันแบบที่ n รันอิสระแบบดักจับไฟล์ txt" + Environment.NewLine + Environment.NewLine + Environment.NewLine +
            "n= 1-7 " + Environment.NewLine +
            "FT = ไฟล์หรือข้อความ" + Environment.NewLine + Environment.NewLine +  
            "เช่น ElriTra M COM1 6 0 เป็นต้น",
            "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            
        }

        /// <summary>
        /// Returns true only when the fixed marker file exists; no other state is checked.
        /// </summary>
        static bool RunInSource()
        {
            if (File.Exists(@"J:\DevUser\Dropbox\Source\AP.ZP"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Shows the given text in an error-style box with an empty caption, with three line breaks
        /// appended below it; used for missing files, the parsed-argument display and the
        /// already-running notice.
        /// </summary>
        public static void Braralix_Mess(string cfWord)
        {
            MessageBox.Show( cfWord + Environment.NewLine + Environment.NewLine + Environment.NewLine ,
                "", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        /// <summary>
        /// Type 1, and the default for any unknown type: opens cpCom at 9600 baud, 8 data bits, no
        /// parity, writes the path string it was given followed by the port's NewLine, then closes
        /// the port.
        /// </summary>
        public static void Send_FileTxt2COM_1(string cTxtFile)
        {
            if (!File.Exists(cTxtFile))
            {
                Braralix_Mess("ไม่พบไฟล์ชื่อ "+ cTxtFile);
                return; 
            }

                SerialPort port = new SerialPort(MyGlobal.cpCom, 9600, Parity.None, 8);
                port.Open();
                port.WriteLine(cTxtFile);
                port.Close();
        }

        /// <summary>
        /// Type 2 sends the file as raw bytes in one write, so line endings and non-ASCII bytes
        /// reach the port unchanged.
        /// </summary>
        public static void Send_FileTxt2COM_2(string cTxtFile)
        {
            if (!File.Exists(cTxtFile))
            {
                Braralix_Mess("ไม่พบไฟล์ชื่อ " + cTxtFile);
                return;
            }
            SerialPort port = new SerialPort(MyGlobal.cpCom, 9600, Parity.None, 8);
            port.Open();

            // Open the file in a read only mode.
            using (FileStream fStream = new FileStream(cTxtFile, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // ReadBytes returns the bytes as stored, so this Latin-1 encoding does not change
                // what is sent; it would only affect the reader's character methods, which are not
                // called here.
                Encoding encoding = Encoding.GetEncoding(28591);
                BinaryReader reader = new BinaryReader(fStream, encoding);
                // The whole length is read and written in one call; a 300-byte file becomes a
                // single Write of 300 bytes.
                port.Write(reader.ReadBytes((int)fStream.Length), 0, (int)fStream.Length);
            }
            port.Close();

        }
        /// <summary>
        /// Type 3 sends the file line by line as text: ReadLine drops each line's own terminator
        /// and WriteLine adds the port's NewLine, "\n" by default, so CRLF endings leave as LF, and
        /// the port's default ASCII encoding turns any non-ASCII character into '?'.
        /// </summary>
        public static void Send_FileTxt2COM_3(string cTxtFile)
        {
            if (!File.Exists(cTxtFile))
            {
                Braralix_Mess("ไม่พบไฟล์ชื่อ " + cTxtFile);
                return;
            }
            SerialPort port = new SerialPort(MyGlobal.cpCom, 9600, Parity.None, 8);
            port.Open();
            using (TextReader reader = File.OpenText(cTxtFile))
            {

                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    port.WriteLine(line);
                }

            }
            port.Close();

        }
        public static void Send_FileTxt2COM_4(string cTxtFile)
        {
            if (!File.Exists(cTxtFile))
            {
                Braralix_Mess("ไม่พบไฟล์ชื่อ " + cTxtFile);
                return;
            }
        }
        public static void Send_FileTxt2COM_5(string cTxtFile)
        {
            if (!File.Exists(cTxtFile))
            {
                Braralix_Mess("ไม่พบไฟล์ชื่อ " + cTxtFile);
                return;
            }
        }
        /// <summary>
        /// Type 6 hands the send to a batch file beside the text file. The name is trimmed and its
        /// last four characters cut off, which assumes a four-character extension such as ".txt":
        /// "txt0101.txt" becomes "txt0101" and the script "txt0101.bat".
        /// </summary>
        public static void Send_FileTxt2COM_6(string cTxtFile)
        {
            if (!File.Exists(cTxtFile))
            {
                Braralix_Mess("ไม่พบไฟล์ชื่อ " + cTxtFile);
                return;
            }
            cTxtFile = cTxtFile.Trim();
            cTxtFile = cTxtFile.Substring(0, cTxtFile.Length - 4);

            // The script is written only when missing, so an existing .bat is reused as is,
            // including the port name written into it when it was first created.
            string filefullExe = cTxtFile + ".bat";
            if (!File.Exists(filefullExe))
            {


                TextWriter tw = new StreamWriter(filefullExe);
                // The mode command sets the port to 9600 baud (written 96), no parity, 8 data
                // bits, 1 stop bit before the first copy; the same file is then sent again at 2400
                // baud (24).
                tw.WriteLine("Mode " + MyGlobal.cpCom + " 96,n,8,1");
                tw.WriteLine("Copy " + cTxtFile + ".txt " + MyGlobal.cpCom);
                tw.WriteLine("");
                tw.WriteLine("Mode " + MyGlobal.cpCom + " 24,n,8,1");
                tw.WriteLine("Copy " + cTxtFile + ".txt " + MyGlobal.cpCom);
                tw.WriteLine("Exit");
                tw.Close();
            }
            // Process.Start launches the script and returns at once without waiting, so this
            // method ends before the data has been sent.
            System.Diagnostics.Process.Start(filefullExe);


        }
        /// <summary>
        /// Type 7 uses one shared script, Open00.bat, and a fixed working copy, TxtAcT.Txt, so any
        /// input file is sent under that name; the script sends it at 2400 baud, then at 9600 baud,
        /// then deletes the copy.
        /// </summary>
        public static void Send_FileTxt2COM_7(string cTxtFile)
        {
            if (!File.Exists(cTxtFile))
            {
                Braralix_Mess("ไม่พบไฟล์ชื่อ " + cTxtFile);
                return;
            }
            // As with type 6, the script is created only if absent and is then reused with
            // whatever port it names.
            string filefullExe = "Open00.bat";
            if (!File.Exists(filefullExe))
            {


                TextWriter tw = new StreamWriter(filefullExe);
                tw.WriteLine("Mode " + MyGlobal.cpCom + " 24,n,8,1");
                tw.WriteLine("Copy TxtAcT.Txt " + MyGlobal.cpCom);
                tw.WriteLine("");
                tw.WriteLine("Mode " + MyGlobal.cpCom + " 96,n,8,1");
                tw.WriteLine("Copy TxtAcT.Txt " + MyGlobal.cpCom);
                tw.WriteLine("Del TxtAcT.Txt");
                tw.WriteLine("Exit");
                tw.Close();
            }
            // The copy has to exist before the script starts, since the script reads and then
            // deletes TxtAcT.Txt; overwriting is allowed so a leftover copy is replaced.
            File.Copy(cTxtFile, "TxtAcT.Txt", true);
            System.Diagnostics.Process.Start(filefullExe);


        }
        /// <summary>
        /// Flags 0 and 1 come here. The file named by cpFileText is checked first, and each sender
        /// repeats that check on the same name.
        /// </summary>
        private static void Send_FileTxt()
        {
            if (!File.Exists(MyGlobal.cpFileText))
            {
                Braralix_Mess("ไม่พบไฟล์ " + MyGlobal.cpFileText);
                return;
            }
            // Any type other than "2" to "7" falls through to sending the file name. Types "4" and
            // "5" only check that the file exists.
            switch ( MyGlobal.cpType )
            {
                case "2":
                    {
                        Send_FileTxt2COM_2(MyGlobal.cpFileText);
                        break;
                    }
                case "3":
                    {
                        Send_FileTxt2COM_3(MyGlobal.cpFileText);
                        break;
                    }
                case "4":
                    {
                        Send_FileTxt2COM_4(MyGlobal.cpFileText);
                        break;
                    }
                case "5":
                    {
                        Send_FileTxt2COM_5(MyGlobal.cpFileText);
                        break;
                    }
                case "6":
                    {
                        Send_FileTxt2COM_6(MyGlobal.cpFileText);
                        break;
                    }
                case "7":
                    {
                        Send_FileTxt2COM_7(MyGlobal.cpFileText);
                        break;
                    }
                default:
                    {
                        Send_FileTxt2COM_1(MyGlobal.cpFileText);
                        break;
                    }
            }
            
        }
        /// <summary>
        /// Overwrites AmpExit.txt with a copy of Amtech.Txt; Main deletes AmpExit.txt at start and
        /// the D flag creates it, so this file's presence is what these steps toggle.
        /// </summary>
        public static void CopyExitFile()
        {
            File.Copy("Amtech.Txt", "AmpExit.txt", true);
        }
        /// <summary>
        /// Flag A sends up to three fixed files, txtact.txt, txtact2.txt and txtact3.txt, in that
        /// order, using the sender chosen by cpType; a missing file is skipped silently, because it
        /// is checked here before the sender's own check could report it.
        /// </summary>
        private static void Amphan2Com()
        {
            switch (MyGlobal.cpType)
            {
                case "2":
                    {
                        if (File.Exists("txtact.txt")) Send_FileTxt2COM_2("txtact.txt");
                        if (File.Exists("txtact2.txt")) Send_FileTxt2COM_2("txtact2.txt");
                        if (File.Exists("txtact3.txt")) Send_FileTxt2COM_2("txtact3.txt");
                        break;
                    }
                case "3":
                    {
                        if (File.Exists("txtact.txt")) Send_FileTxt2COM_3("txtact.txt");
                        if (File.Exists("txtact2.txt")) Send_FileTxt2COM_3("txtact2.txt");
                        if (File.Exists("txtact3.txt")) Send_FileTxt2COM_3("txtact3.txt");
                        break;
                    }
                case "4":
                    {
                        if (File.Exists("txtact.txt")) Send_FileTxt2COM_4("txtact.txt");
                        if (File.Exists("txtact2.txt")) Send_FileTxt2COM_4("txtact2.txt");
                        if (File.Exists("txtact3.txt")) Send_FileTxt2COM_4("txtact3.txt");
                        break;
                    }
                case "5":
                    {
                        if (File.Exists("txtact.txt")) Send_FileTxt2COM_5("txtact.txt");
                        if (File.Exists("txtact2.txt")) Send_FileTxt2COM_5("txtact2.txt");
                        if (File.Exists("txtact3.txt")) Send_FileTxt2COM_5("txtact3.txt");
                        break;
                    }
                case "6":
                    {
                        if (File.Exists("txtact.txt")) Send_FileTxt2COM_6("txtact.txt");
                        if (File.Exists("txtact2.txt")) Send_FileTxt2COM_6("txtact2.txt");
                        if (File.Exists("txtact3.txt")) Send_FileTxt2COM_6("txtact3.txt");
                        break;
                    }
                case "7":
                    {
                        if (File.Exists("txtact.txt")) Send_FileTxt2COM_7("txtact.txt");
                        if (File.Exists("txtact2.txt")) Send_FileTxt2COM_7("txtact2.txt");
                        if (File.Exists("txtact3.txt")) Send_FileTxt2COM_7("txtact3.txt");
                        break;
                    }
                default:
                    {
                        if (File.Exists("txtact.txt")) Send_FileTxt2COM_1("txtact.txt");
                        if (File.Exists("txtact2.txt")) Send_FileTxt2COM_1("txtact2.txt");
                        if (File.Exists("txtact3.txt")) Send_FileTxt2COM_1("txtact3.txt");
                        break;
                    }
            }
        }

        /// <summary>
        /// Reads the whole file into one string and shows it in a message box captioned with the
        /// file name; a missing file gets a notice instead and nothing is read.
        /// </summary>
        public static void ShowFLtxt(string cfFileTxt)
        {
            if (!File.Exists(cfFileTxt) )
            {
                MessageBox.Show("ไม่เจอไฟล์ " + cfFileTxt + " กรุณาตรวจสอบ");
                return;
            }
            StreamReader objReader = new StreamReader(cfFileTxt);
            string sLine = objReader.ReadToEnd();
            objReader.Close();
            objReader.Dispose();
            MessageBox.Show(sLine, "ไฟล์ " + cfFileTxt);

        }
        /// <summary>
        /// Writes the lines of the given file in reverse order to Reverse.txt in the working
        /// directory, then shows that copy, so the file's last line appears first; Reverse buffers
        /// every line before the first one is written.
        /// </summary>
        public static void TxtReverse(string cfFileTxt)
        {
            string cfFileTemp = "Reverse.txt";
            TextWriter tw = new StreamWriter(cfFileTemp);
            foreach(string s in File.ReadLines(cfFileTxt).Reverse())
            {
                tw.WriteLine(s);
            }
            tw.Close();
            ShowFLtxt(cfFileTemp);
        }
        /// <summary>
        /// Must run before the arguments are read: it resets the two machine flags, creates
        /// Amtech.Txt, test.Txt and repoBRARALIX.txt with default content when missing, and may
        /// prefix the log and readme paths with a folder.
        /// </summary>
        private static void PrePareVar()
        {
            MyGlobal.insource = 0;
            MyGlobal.in_pos_prog = 0;

            // insource becomes 1 only when the J: marker exists and in_pos_prog only when the V:
            // marker exists; both restart at 0 on each run, and insource later limits
            // CreateDataTest to one group.
            if (File.Exists("J:\\Movie\\formBRARALIX.hav"))  {
                MyGlobal.insource = 1;
            }
            if (File.Exists("V:\\Movie\\formBRARALIX.hav")) {
                MyGlobal.in_pos_prog = 1;
            }
            string cFileTxt = "Amtech.Txt";
            if (!File.Exists(cFileTxt) )
            {
                // Amtech.Txt is the source that the D flag and CopyExitFile copy to AmpExit.txt,
                // so it is created here to keep those copies from failing.
                TextWriter tw = new StreamWriter(cFileTxt);
                tw.WriteLine("===================");
                tw.Close();
            }
            cFileTxt = "test.Txt";
            if (!File.Exists(cFileTxt))
            {
                // test.Txt gets one line in the same ":M" format that CreateDataTest writes.
                TextWriter tw = new StreamWriter(cFileTxt);
                tw.WriteLine(":M01011");
                tw.Close();
            }
            cFileTxt = "repoBRARALIX.txt";
            if (!File.Exists(cFileTxt))
            {
                // The default first line is a folder name ending in a backslash, which matters
                // because the path is joined below by plain concatenation.
                TextWriter tw = new StreamWriter(cFileTxt);
                tw.WriteLine("โพลเดอร์เก็บประวัติ\\");
                tw.Close();

            }
            // The first line of repoBRARALIX.txt names a folder. Only if that folder exists are the
            // log and readme paths placed inside it. An empty file would make lines[0] throw.
            string currentPath = "";
            if (File.Exists(cFileTxt))
            {
                string[] lines = System.IO.File.ReadAllLines("repoBRARALIX.txt");
                currentPath = lines[0].Trim();
                if (Directory.Exists(currentPath))
                {
                    // Plain concatenation needs the trailing separator: "Logs\" +
                    // "ElriTra_ddMMyyyy.txt" puts the log inside Logs, while a first line of just
                    // "Logs" would give "LogsElriTra_ddMMyyyy.txt" beside that folder.
                    MyGlobal.txtwrite = currentPath + MyGlobal.txtwrite;
                    MyGlobal.txtReadMe=currentPath + MyGlobal.txtReadMe;
                }

            }
        }

        /// <summary>
        /// Writes 16 test files per group, six groups normally or one when insource is 1, so 96 or
        /// 16 files, overwriting any existing ones. For group 2, index 5 and nRun 1, the name is
        /// txt0205.txt and its line is ":M02051"; C passes 0 and O passes 1.
        /// </summary>
        private static void CreateDataTest(int nRun )
        {
            int nStop = 6;
            if (MyGlobal.insource == 1) nStop = 1 ;
            for (int i = 1; i <= nStop; i++)
            {
                for (int j = 1; j <= 16; j++)
                {
                    string fname = "txt";
                    fname = fname + i.ToString().Trim().PadLeft(2, '0');
                    fname = fname + j.ToString().Trim().PadLeft(2, '0');
                    fname = fname + ".txt";
                    TextWriter tw = new StreamWriter(fname);
                    string S = ":M";
                    S = S + i.ToString().Trim().PadLeft(2, '0');
                    S = S + j.ToString().Trim().PadLeft(2, '0');
                    S = S + nRun.ToString().Trim();
                    tw.WriteLine(S);
                    tw.Close();
                }
            }
        }

        /// <summary>
        /// Returns true when at least one running process has the given name; GetProcessesByName
        /// matches the name without its .exe extension.
        /// </summary>
        private static bool SoftInMem(int nFlag, string cProgName)
        {
            bool bInFlag = false;

            System.Diagnostics.Process[] processCollection = System.Diagnostics.Process.GetProcessesByName(cProgName);
            if (processCollection.Length > 0)
            {
                bInFlag = true;
            }
            return bInFlag;
        }

        

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the main thread for its dialogs and
        /// windows.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // A leftover AmpExit.txt from an earlier D command or CopyExitFile is removed first,
            // so every run that gets past this point starts without it.
            if (File.Exists("AmpExit.txt"))  {
                File.Delete("AmpExit.txt");
            }

            PrePareVar();

            MyGlobal.cpFlag = "";
            MyGlobal.cpCom = "";
            MyGlobal.cpType = "";
            MyGlobal.cpFileText = "";

            // With no arguments, the program behaves as "M COM1 0 0", calling MainWindow with
            // COM1.
            if (args.Length == 0)
            {
                MyGlobal.cpFlag = "M";
                MyGlobal.cpCom = "COM1";
                MyGlobal.cpType = "0";
                MyGlobal.cpFileText = "0";
            }
            else
            {
                // The single-letter commands are handled before the argument count matters and
                // before the single-instance test, so D, L, ?, C and O still work while another
                // copy is running; D creates AmpExit.txt only if it is not already there.
                if (args[0].Trim().ToUpper() == "D")
                {
                    if (!File.Exists("AmpExit.txt")) {
                        File.Copy("Amtech.Txt", "AmpExit.txt");
                    }
                    return;
                }
                if (args[0].Trim().ToUpper() == "L") {
                    // txtwrite already carries any folder prefix from PrePareVar, so L reads the
                    // same daily log that a normal run creates.
                    TxtReverse(MyGlobal.txtwrite);
                    return;
                }
                if ( args[0].Trim().ToUpper() == "?" ){
                    ElriTraReadMe();
                    return;
                }
                if (args[0].Trim().ToUpper() == "C")
                {
                    CreateDataTest(0);
                    return;
                }
                if (args[0].Trim().ToUpper() == "O")
                {
                    CreateDataTest(1);
                    return;
                }
                // Any other first argument needs three more: port, type and file text. Flag and
                // port are upper-cased, so "com1" becomes "COM1", while type and file name keep
                // their case.
                MyGlobal.cpFlag      = args[0].Trim().ToUpper();
                MyGlobal.cpCom       = args[1].Trim().ToUpper();
                MyGlobal.cpType      = args[2].Trim();
                MyGlobal.cpFileText  = args[3].Trim();
            }

            // Flag 0 first shows the parsed values, then continues exactly as flag 1.
            if ( MyGlobal.cpFlag == "0" )
            {
                Braralix_Mess("cpFlag=" + MyGlobal.cpFlag + Environment.NewLine + Environment.NewLine +
                    ",cpCom  =  " + MyGlobal.cpCom + Environment.NewLine +
                    ",cpType  =  " + MyGlobal.cpType + Environment.NewLine +
                    ",cpFileText  =  " + MyGlobal.cpFileText);

            }

            // ตรวจว่ารันไปแล้วหรือยัง ไม่ง้น error แหง
            Process currentProcess = Process.GetCurrentProcess();
            // The list includes this process itself, so a count above 1 means another copy with
            // the same name is running; the run then stops before touching the readme, the log or
            // the port.
            Process[] GetMultipProc = Process.GetProcessesByName(currentProcess.ProcessName);
            if (GetMultipProc.Length > 1)
            {
                Braralix_Mess( "รันโปรแกรมอยู่แล้ว ไม่สามารถรันโปรแกรมได้อีก" );
                return;
            }
            // The readme file is overwritten on each run with the four parsed values.
            TextWriter tw = new StreamWriter(MyGlobal.txtReadMe);
            tw.WriteLine("cpFlag=" + MyGlobal.cpFlag);
            tw.WriteLine("cpCom = " + MyGlobal.cpCom);
            tw.WriteLine("cpType  =  " + MyGlobal.cpType);
            tw.WriteLine("cpFileText = " + MyGlobal.cpFileText);
            tw.Close();

            // The log gets its start header only when today's file does not exist yet, so the
            // first run of each day writes it and later runs leave it alone.
            if (!File.Exists(MyGlobal.txtwrite))
            {
                TextWriter twok = new StreamWriter(MyGlobal.txtwrite);
                twok.WriteLine("@เริ่มเปิดใช้โปรแกรม วัน" + System.DateTime.Now.ToString("dddd, dd MMMM yyyy HH:mm:ss"));
                twok.WriteLine("======================");
                twok.Close();
            }

            // Flags other than 0, 1, A and M do nothing here, after the readme and log have
            // already been written.
            switch ( MyGlobal.cpFlag )
            {
                case "0":
                    {
                        Send_FileTxt();
                        break;
                    }
                case "1":
                    {
                        Send_FileTxt();
                        break;
                    }
                case "A":
                    {
                        Amphan2Com();
                        break;
                    }
                case "M":
                    {
                        MainWindow();
                        break;
                    }

            }

        }
    }
}
