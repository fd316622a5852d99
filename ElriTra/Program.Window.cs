/*
 * Starts the window and holds the serial routines Form1 calls for each command file. Each
 * Send_AmpTxt2COM_ variant logs the file's first line to MyGlobal.txtwrite, then writes to the
 * port named MyGlobal.cpCom at 9600 baud, 8 data bits, no parity, one stop bit. Variant 1 and
 * SendFileTo_COM stream the line a character at a time, while variants 2 to 7 look at the text
 * from index 6 on and send one chosen line through SendLine, which opens and closes the port
 * around it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO.Ports;
using System.IO;
using System.Media;

namespace ElriTra
{
    static partial class Program
    {
        /// <summary>
        /// ได้รับคำสั่งในรูปแบบ (COM,Flag,Type , text) ENTER
        /// Flag Type [command]
        /// (12) A0  n
        /// (11) S   AMPTxt
        /// (16) S   AMPHU_TXT
        /// (20) S   AMPHN_TXT
        /// (8)  A1
        /// (4)  0
        /// (17) S   AMPVALLEI
        /// (20) S   AMPVALLEIXX
        /// </summary>
        static void MainWindow()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // An empty product name ends start-up after a warning, before any form exists.
            if (Application.ProductName.Length == 0)
            {
                WarnTxT("ชื่อไม่ตรง ยกเลิก");
                return;
            }
            Application.Run(new Form1());
        }
        static void WarnTxT(string str)
        {
            // SoundPlayer.Play plays on another thread, so the message box appears while the sound
            // runs.
            SoundPlayer player = new SoundPlayer();
            player.SoundLocation = "C:\\Windows\\Media\\Windows Info.WAV";
            player.Play();
            MessageBox.Show(str);
        }
        public static void Send_AmpTxt2COM_1(string asFile)
        {
            // Unlike variants 2 to 7, this one opens the port itself for the whole line and closes
            // it even when the file is missing.
            SerialPort OutCOM = new SerialPort(MyGlobal.cpCom, 9600, Parity.None, 8, StopBits.One);
            OutCOM.Handshake = Handshake.None;
            OutCOM.Open();

            if (File.Exists(asFile))
            {
                System.IO.File.AppendAllText(MyGlobal.txtwrite, asFile + ">>" + ReadTxtFile(asFile) + Environment.NewLine);
                char[] txtCommandtxt = ReadTxtFile(asFile).ToCharArray();
                for (int i = 0; i < txtCommandtxt.Length; i++)
                {
                    OutCOM.Write(txtCommandtxt[i].ToString());
                    // Pauses 500 ms after characters 0, 10, 20 and so on; a 7-character line
                    // pauses after its first character and once more below, about 1 s in all.
                    if (i % 10 == 0) { System.Threading.Thread.Sleep(500); }
                }
                System.Threading.Thread.Sleep(500);
            }
            OutCOM.Close();
        }
        public static void Send_AmpTxt2COM_2(string asFile)
        {
            // Left closed because SendLine opens it, and SerialPort.Open throws on a port already
            // open.
            SerialPort OutCOM = new SerialPort(MyGlobal.cpCom, 9600, Parity.None, 8, StopBits.One);
            if (File.Exists(asFile))
            {
                System.IO.File.AppendAllText(MyGlobal.txtwrite, asFile + ">>" + ReadTxtFile(asFile) + Environment.NewLine);
                // The caller only sends lines of at least 7 characters, so Substring(7) is at
                // worst empty. Traces: ABCDEF1 and ABCDEF11 send only the 11 line, ABCDEF0 and
                // ABCDEF10 only the 10 line, and ABCDEF2 passes both tests and sends the 10 line
                // then the 11 line.
                if ((ReadTxtFile(asFile).Substring(6) != "1") && (ReadTxtFile(asFile).Substring(7) != "1"))
                { SendLine(OutCOM, "A0   10   10"); }//Close [is Open]
                if ((ReadTxtFile(asFile).Substring(6) != "0") && (ReadTxtFile(asFile).Substring(7) != "0"))
                { SendLine(OutCOM, "A0   11   10"); }//Open [Hu or Hn]

                OutCOM.Close();
            }
        }
        public static void Send_AmpTxt2COM_3(string asFile)
        {
            SerialPort OutCOM = new SerialPort(MyGlobal.cpCom, 9600, Parity.None, 8, StopBits.One);
            if (File.Exists(asFile))
            {
                File.AppendAllText(MyGlobal.txtwrite, asFile + ">>" + ReadTxtFile(asFile) + Environment.NewLine);
                // Only a 7-character line ending in 1 selects the 11 line; ABCDEF10 gives 10 and
                // selects the other.
                if (ReadTxtFile(asFile).Substring(6) != "1")
                { SendLine(OutCOM, "A0   10   10"); }
                else
                { SendLine(OutCOM, "A0   11   10"); }

                OutCOM.Close();
            }
        }
        public static void Send_AmpTxt2COM_4(string asFile)
        {
            SerialPort OutCOM = new SerialPort(MyGlobal.cpCom, 9600, Parity.None, 8, StopBits.One);
            if (File.Exists(asFile))
            {
                File.AppendAllText(MyGlobal.txtwrite, asFile + ">>" + ReadTxtFile(asFile) + Environment.NewLine);
                // A 7-character line ending in 1 sends A1; anything else, ABCDEF10 included, sends
                // 0.
                if (ReadTxtFile(asFile).Substring(6) == "1") { SendLine(OutCOM, "A1"); }
                else { SendLine(OutCOM, "0"); }

                OutCOM.Close();
            }
        }
        public static void Send_AmpTxt2COM_5(string asFile)
        {
            SerialPort OutCOM = new SerialPort(MyGlobal.cpCom, 9600, Parity.None, 8, StopBits.One);
            if (File.Exists(asFile))
            {
                File.AppendAllText(MyGlobal.txtwrite, asFile + ">>" + ReadTxtFile(asFile) + Environment.NewLine);
                // Same choice of lines as Send_AmpTxt2COM_3.
                if (ReadTxtFile(asFile).Substring(6) != "1")
                { SendLine(OutCOM, "A0   10   10"); }
                else
                { SendLine(OutCOM, "A0   11   10"); }
                OutCOM.Close();
            }
        }
        public static void Send_AmpTxt2COM_6(string asFile)
        {
            SerialPort OutCOM = new SerialPort(MyGlobal.cpCom, 9600, Parity.None, 8, StopBits.One);
            if (File.Exists(asFile))
            {
                File.AppendAllText(MyGlobal.txtwrite, asFile + ">>" + ReadTxtFile(asFile) + Environment.NewLine);
                // On 1 the untrimmed first line itself is sent, otherwise a single s.
                if (ReadTxtFile(asFile).Substring(6) == "1") { SendLine(OutCOM, ReadTxtFile(asFile)); }
                else { SendLine(OutCOM, "s"); }
                OutCOM.Close();
            }
        }
        public static void Send_AmpTxt2COM_7(string asFile)
        {
            SerialPort OutCOM = new SerialPort(MyGlobal.cpCom, 9600, Parity.None, 8, StopBits.One);
            if (File.Exists(asFile))
            {
                File.AppendAllText(MyGlobal.txtwrite, asFile + ">>" + ReadTxtFile(asFile) + Environment.NewLine);
                // Maps 1 to the 10 line and anything else to the 11 line, the reverse of
                // Send_AmpTxt2COM_3, and with A1 in place of A0.
                if (ReadTxtFile(asFile).Substring(6) == "1") { SendLine(OutCOM, "A1   10   10"); }
                else { SendLine(OutCOM, "A1   11   10"); }
                OutCOM.Close();
            }
        }
        public static string SendFileTo_COM(SerialPort sp1, string asFile)
        {
            string cfilestr = "";
            // Here the caller owns the port: it must already be open and is left open; otherwise
            // nothing is sent and an empty string comes back.
            if ((sp1.IsOpen) && (File.Exists(asFile)))
            {
                System.IO.File.AppendAllText(MyGlobal.txtwrite, asFile + ">>" + ReadTxtFile(asFile) + Environment.NewLine);
                char[] txtCommandtxt = ReadTxtFile(asFile).ToCharArray();
                for (int i = 0; i < txtCommandtxt.Length; i++)
                {
                    sp1.Write(txtCommandtxt[i].ToString());
                    if (i % 10 == 0) { System.Threading.Thread.Sleep(500); }
                }
                System.Threading.Thread.Sleep(500);
                // Drops the first 5 and last 4 characters, e.g. txt0001.txt becomes 01; names
                // shorter than 9 characters make Substring throw.
                cfilestr = asFile.Substring(5, asFile.Length - 9);
            }
            else { cfilestr = ""; }
            return cfilestr;
        }
        private static void SendLine(SerialPort sp1, string Send2COM)
        {
            // Opens and closes the port on each call, so the port must be closed on entry;
            // Send_AmpTxt2COM_2 may call it twice, reopening it each time.
            sp1.Open();
            sp1.Write(Send2COM);
            System.Threading.Thread.Sleep(200);
            // The line ending goes out as a separate write 200 ms after the text;
            // Environment.NewLine is CR LF on Windows.
            sp1.Write(System.Environment.NewLine);
            System.Threading.Thread.Sleep(500);
            sp1.Close();
        }
        /// <summary>
        /// Returns only the first line, or an empty string for an empty file.
        /// </summary>
        private static string ReadTxtFile(string aFile)
        {
            // Opens the file anew on every call, so callers that call this repeatedly read the
            // file each time, and a missing file throws.
            System.IO.StreamReader fin = new System.IO.StreamReader(aFile);
            String fstr = fin.ReadLine();
            fin.Close();
            return fstr ?? "";
        }
    }
}
