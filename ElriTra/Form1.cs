/*
 * Polls the working directory for files matching txt*.txt and relays each file's first line to a
 * serial device through the Program.Send_AmpTxt2COM_ method picked by MyGlobal.cpType. Two timers
 * take turns: AmpTime scans every 4 s and, once files are found, stops itself and starts AmpTime2,
 * which handles one file per 5 s tick and hands control back after the batch. Both handlers share
 * cFiletxt, nMax and idTextFile. A file named AmpExit.txt makes either tick close the form.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Media;

namespace ElriTra
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }
        private string CommandRun, txtStatus;
        /// <summary>
        /// ncount counts poll ticks for display; cFiletxt holds the full paths from the last scan,
        /// nMax their count, and idTextFile the entry AmpTime2 handles next.
        /// </summary>
        int ncount = 0; int idTextFile = 0; int nMax = 0; string[] cFiletxt;

        private void cExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            cSyntax.Text = "ElriTra " + MyGlobal.cpFlag + " " + MyGlobal.cpCom + " " + MyGlobal.cpType + " " + MyGlobal.cpFileText;
            // The designer starts cSound checked, so an existing marker changes nothing, and a
            // missing one unchecks it, raising cSound_CheckedChanged without any file to delete.
            if (File.Exists("Elritra.sou")) { cSound.Checked = true; }
            else { cSound.Checked = false; }
            if (cSound.Checked)
            {
                SoundPlayer player = new SoundPlayer();
                player.SoundLocation = "C:\\Windows\\Media\\Alarm01.wav";
                player.Play();
            }
            cText1.Text = ""; cText2.Text = ""; cText3.Text = "Open : " + DateTime.Now.ToString(); cTime.Text = "";
            cStart.Enabled = false;
            //time load data
            AmpTime = new Timer();
            AmpTime.Tick += new EventHandler(AmpTime_Tick);
            AmpTime.Interval = 4000;//4 วินาที
            AmpTime.Start();
            //time Compare
            AmpTime2 = new Timer();
            AmpTime2.Tick += new EventHandler(AmpTime2_Tick);
            AmpTime2.Interval = 5000;//5 วินาที
            // With 4 s against 5 s, the first poll tick comes before AmpTime2's first tick and
            // stops it, so AmpTime2 only runs after a scan has filled cFiletxt.
            AmpTime2.Start();
        }
        void AmpTime_Tick(object sender, EventArgs e)
        {
            cStop.Enabled = true;
            cText1.Text = "<=== " + "รอรับคำสั่ง ===> ";
            cText2.Text = "";
            AmpTime2.Stop();
            ncount++;
            cTime.Text = ncount.ToString().Trim();
            // Example: the tick that shows 1000 resets the counter, so the next one shows 1.
            if (ncount >= 1000) { ncount = 0; }
            // A full directory is passed, so the names come back as full paths.
            cFiletxt = Directory.GetFiles(Directory.GetCurrentDirectory(), "txt*.txt");
            nMax = cFiletxt.Length;
            if (nMax != 0) { EvvizaOpenLight(); }
            if (File.Exists("AmpExit.txt")) Close();
        }
        /// <summary>
        /// Switches from polling to processing, with AmpTime2 starting again at the first scanned
        /// file.
        /// </summary>
        void EvvizaOpenLight()
        {
            AmpTime.Stop();
            AmpTime2.Start();
            idTextFile = 0;
        }
        private void cSound_CheckedChanged(object sender, EventArgs e)
        {
            // Checking creates the marker by copying Dalvolio.Txt, and unchecking deletes it.
            if (cSound.Checked) { if (!File.Exists("Elritra.sou")) { File.Copy("Dalvolio.Txt", "Elritra.sou"); } }
            else { if (File.Exists("Elritra.sou")) { File.Delete("Elritra.sou"); } }
        }

        private void cView_Click(object sender, EventArgs e)
        {
            Program.TxtReverse(MyGlobal.txtwrite);
        }

        void AmpTime2_Tick(object sender, EventArgs e)
        {
            // Stop stays disabled during a batch; the next poll tick enables it again.
            cStop.Enabled = false;
            // A scanned file that has since vanished is skipped and only the index moves on.
            if (File.Exists(cFiletxt[idTextFile]))
            {
                if (cSound.Checked)
                {
                    SoundPlayer player = new SoundPlayer();
                    player.SoundLocation = "C:\\Windows\\Media\\Windows Ding.wav";
                    player.Play();
                }
                string[] lines = System.IO.File.ReadAllLines(cFiletxt[idTextFile]);
                CommandRun = lines.Length > 0 ? lines[0].Trim() : "";
                // Drops the directory and its separator, e.g. D:\work\txt0001.txt becomes
                // txt0001.txt; the send methods reopen it by this name, which resolves against the
                // current directory.
                string OldFileName = cFiletxt[idTextFile].Substring(Directory.GetCurrentDirectory().Length + 1);
                // Lines shorter than 7 characters after trimming, and empty files, are deleted without
                // being sent.
                // The Substring(6) and Substring(0, 7) calls below rely on this.
                if (CommandRun.Length >= 7)
                {
                    // Type 0 sends nothing but still updates the labels and log; any unlisted type
                    // goes to Send_AmpTxt2COM_1. The send methods sleep, so the window stalls
                    // while they run.
                    switch (MyGlobal.cpType)
                    {
                        case ("0"): { break; }
                        case ("2"): { Program.Send_AmpTxt2COM_2(OldFileName); break; }
                        case ("3"): { Program.Send_AmpTxt2COM_3(OldFileName); break; }
                        case ("4"): { Program.Send_AmpTxt2COM_4(OldFileName); break; }
                        case ("5"): { Program.Send_AmpTxt2COM_5(OldFileName); break; }
                        case ("6"): { Program.Send_AmpTxt2COM_6(OldFileName); break; }
                        case ("7"): { Program.Send_AmpTxt2COM_7(OldFileName); break; }
                        default: { Program.Send_AmpTxt2COM_1(OldFileName); break; }
                    }
                    cText1.Text = "@" + Directory.GetCurrentDirectory().ToLower().Trim();
                    cText2.Text = OldFileName;
                    cText3.Text = "Last File : " + cText2.Text + " ,Date : " + DateTime.Now.ToString();
                    cTime.Text = ncount.ToString().Trim() + " , ไฟล์ที่ " + idTextFile.ToString().Trim() + "/" + nMax.ToString().Trim();
                    // Substring(6) is the rest of the line from index 6, so ABCDEF1 gives 1 and
                    // Open, while ABCDEF10 gives 10 and Close.
                    if (CommandRun.Substring(6) == "1") { txtStatus = "Open"; }
                    else { txtStatus = "Close"; }
                    // For txt0001.txt the title shows 0001; the txt*.txt pattern guarantees the 7
                    // characters Substring(3, 4) needs.
                    this.Text = cText2.Text.Substring(3, 4) + "  ," + txtStatus;
                    cText2.Text = cText2.Text + " ชุดคำสั่ง " + CommandRun.Substring(0, 7);
                    // Substring(3) drops the leading txt; this line comes on top of the one the
                    // send methods log.
                    System.IO.File.AppendAllText(MyGlobal.txtwrite, cText2.Text.Substring(3) + " ,Date : " + DateTime.Now.ToString("dd/MM/yy HH:mm") + Environment.NewLine);
                }
                // Deleted whether or not anything was sent, so short and empty files are
                // discarded.
                File.Delete(cFiletxt[idTextFile]);
            }
            //move to next file in library
            idTextFile++;
            // Example: with nMax 1500, index 1000 jumps to 1500 and ends the batch; the 500 unread
            // files were not deleted and reappear in the next scan.
            if (idTextFile >= 1000) { idTextFile = nMax; }
            // After the last file of the scan, or the 1000th, control goes back to polling.
            if (idTextFile >= nMax) { AmpTime2.Stop(); AmpTime.Start(); idTextFile = 0; }
            if (File.Exists("AmpExit.txt")) Close();
        }

        private void cStart_Click(object sender, EventArgs e)
        {
            AmpTime.Start(); AmpTime2.Start();
            //sound
            SoundPlayer player = new SoundPlayer();
            player.SoundLocation = "C:\\Windows\\Media\\ringout.wav";
            player.Play();
            cStart.Enabled = false;
            cStop.Enabled = true;
        }
        private void cStop_Click(object sender, EventArgs e)
        {
            // A batch stopped midway is rescanned after Start; files already handled were deleted.
            AmpTime.Stop(); AmpTime2.Stop();
            //sound
            SoundPlayer player = new SoundPlayer();
            player.SoundLocation = "C:\\Windows\\Media\\ringout.wav";
            player.Play();
            cStop.Enabled = false;
            cStart.Enabled = true;
        }
    }
}
