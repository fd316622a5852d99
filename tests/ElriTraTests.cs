/*
 * Tests for ElriTra's command-line modes: writing test files, showing the day's log, and sending a
 * file to COM1. They also cover its window mode, started with Host.Start and driven through its
 * buttons. Each test uses a fresh work folder, and what reaches the port is read back from
 * COM1.log there.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace Tests
{
    public class ElriTraTests
    {
        /// <summary>
        /// Built from today's date once, when the class loads, so it must match the log file that
        /// ElriTra reads and appends to.
        /// </summary>
        static readonly string Log = "ElriTra_" + DateTime.Now.ToString("ddMMyyyy") + ".txt";

        /// <summary>
        /// Polls for up to 10 s until COM1.log holds exactly the expected text. It then returns the
        /// file's text, or "" when the file is missing, so a failing Assert.Equal shows both texts.
        /// </summary>
        static string Sent(string d, string expected)
        {
            Host.WaitFor(() => File.Exists(Path.Combine(d, "COM1.log")) && Host.Read(d, "COM1.log") == expected, 10);
            return File.Exists(Path.Combine(d, "COM1.log")) ? Host.Read(d, "COM1.log") : "";
        }

        [Fact]
        public void QuestionMark_ShowsUsage()
        {
            var d = Host.WorkDir("ElriTra");
            Assert.Single(Host.Run("ElriTra", d, "?", "OK"));
        }

        [Fact]
        public void CAndO_WriteTestFiles_SixteenWithTheJMarker()
        {
            var d = Host.WorkDir("ElriTra");
            // C writes 96 txt????.txt files. The second run uses a new folder, so the 16 files
            // that O writes with the J:/Movie marker are counted alone.
            Host.Run("ElriTra", d, "C");
            Assert.Equal(96, Directory.GetFiles(d, "txt????.txt").Length);
            Assert.Equal(":M06160", Host.Read(d, "txt0616.txt").Trim());

            d = Host.WorkDir("ElriTra");
            Directory.CreateDirectory(Path.Combine(d, "J:/Movie"));
            File.WriteAllText(Path.Combine(d, "J:/Movie/formBRARALIX.hav"), "");
            Host.Run("ElriTra", d, "O");
            Assert.Equal(16, Directory.GetFiles(d, "txt????.txt").Length);
            Assert.Equal(":M01161", Host.Read(d, "txt0116.txt").Trim());
        }

        [Fact]
        public void L_ShowsTheDaysLogNewestFirst()
        {
            var d = Host.WorkDir("ElriTra");
            File.WriteAllLines(Path.Combine(d, Log), new[] { "first", "second", "third" });
            // L writes the day's log in reverse order to Reverse.txt and names that file in its
            // one box.
            var boxes = Host.Run("ElriTra", d, "L", "OK");
            Assert.Contains("ไฟล์ Reverse.txt", boxes.Single());
            Assert.Equal(new[] { "third", "second", "first" }, File.ReadAllLines(Path.Combine(d, "Reverse.txt")));
        }

        [Fact]
        public void DirectSend_ByType_AndItsMessages()
        {
            var d = Host.WorkDir("ElriTra");
            File.WriteAllText(Path.Combine(d, "cmd.txt"), "AB\r\nCD\n");
            // Type 1 sends only the file name and a newline.
            Host.Run("ElriTra", d, "1 COM1 1 cmd.txt");
            Assert.Equal("cmd.txt\n", Sent(d, "cmd.txt\n"));
            // Types 2 to 4 together add the file once as it is and once with bare \n line ends.
            // Only the total is checked.
            Host.Run("ElriTra", d, "1 COM1 2 cmd.txt");
            Host.Run("ElriTra", d, "1 COM1 3 cmd.txt");
            Host.Run("ElriTra", d, "1 COM1 4 cmd.txt");
            Assert.Equal("cmd.txt\nAB\r\nCD\nAB\nCD\n", Sent(d, "cmd.txt\nAB\r\nCD\nAB\nCD\n"));
            Assert.Contains("cpCom = COM1", Host.Read(d, "ElriTra_Readme.txt"));

            // Flag 0 first shows the parameters; a missing file gives the not-found message.
            Assert.Single(Host.Run("ElriTra", d, "0 COM1 5 cmd.txt", "OK"));
            // Neither this run nor the flag-0 run may send anything, so after half a second
            // COM1.log is unchanged.
            Assert.Single(Host.Run("ElriTra", d, "1 COM1 1 none.txt", "OK"));
            Thread.Sleep(500);
            Assert.Equal("cmd.txt\nAB\r\nCD\nAB\nCD\n", Host.Read(d, "COM1.log"));

            // Types 6 and 7 send the file twice through a batch file; 7 sends a copy, TxtAcT.Txt.
            string sent = "cmd.txt\nAB\r\nCD\nAB\nCD\n", twice = "AB\r\nCD\nAB\r\nCD\n";
            Host.Run("ElriTra", d, "1 COM1 6 cmd.txt");
            Assert.Equal(sent + twice, Sent(d, sent + twice));
            Host.Run("ElriTra", d, "1 COM1 7 cmd.txt");
            Assert.Equal(sent + twice + twice, Sent(d, sent + twice + twice));
            Assert.True(Host.WaitFor(() => !File.Exists(Path.Combine(d, "TxtAcT.Txt")), 5));
        }

        [Fact]
        public void A_SendsTheTxtactFilesInOrder()
        {
            var d = Host.WorkDir("ElriTra");
            File.WriteAllText(Path.Combine(d, "txtact3.txt"), "three\n");
            File.WriteAllText(Path.Combine(d, "txtact.txt"), "one\n");
            // txtact.txt is sent before txtact3.txt, even though it was written after it.
            Host.Run("ElriTra", d, "A COM1 3 0");
            Assert.Equal("one\nthree\n", Sent(d, "one\nthree\n"));
        }

        [Fact]
        public void D_WritesAmpExit()
        {
            var d = Host.WorkDir("ElriTra");
            Host.Run("ElriTra", d, "D");
            Assert.Equal("===================", Host.Read(d, "AmpExit.txt").Trim());
        }

        [Fact]
        public void Window_SendsLogsAndDeletesTxtFiles_OneCopyOnly_ClosesOnD()
        {
            var d = Host.WorkDir("ElriTra");
            File.WriteAllText(Path.Combine(d, "txt0101.txt"), ":M01011\n");
            File.WriteAllText(Path.Combine(d, "txt0102.txt"), "short\n");
            File.WriteAllText(Path.Combine(d, "txt0103.txt"), "");
            var p = Host.Start("ElriTra", d, "M COM1 3 0");
            try
            {
                // The window deletes all three files within 30 s. The port gets one A0 line, and
                // the log records 0101 but not the short file's text.
                Assert.True(Host.WaitFor(() => Directory.GetFiles(d, "txt*.txt").Length == 0, 30));
                Assert.Equal("A0   11   10\n", Sent(d, "A0   11   10\n"));
                string log = Host.Read(d, Log);
                Assert.Contains("txt0101.txt>>:M01011", log);
                Assert.Contains("0101.txt ชุดคำสั่ง :M01011", log);
                Assert.DoesNotContain("short", log);

                // A second start while the window runs gives one box. D then makes the running
                // copy exit within 15 s.
                Assert.Single(Host.Run("ElriTra", d, "", "OK"));
                Host.Run("ElriTra", d, "D");
                Assert.True(p.WaitForExit(15000));
            }
            finally { if (!p.HasExited) p.Kill(); }
        }

        [Fact]
        public void Window_Buttons_AndSoundCheckbox()
        {
            var d = Host.WorkDir("ElriTra");
            File.WriteAllLines(Path.Combine(d, Log), new[] { "older", "newer" });
            var p = Host.Start("ElriTra", d, "");
            try
            {
                Assert.True(Host.WaitFor(() => Host.Names().Contains("VIEW"), 20));
                // The sound checkbox writes Elritra.sou, and STOP leaves sound.raw.
                Host.Click("เสียง");
                Assert.True(Host.WaitFor(() => File.Exists(Path.Combine(d, "Elritra.sou")), 5));
                Host.Click("STOP");
                Assert.True(Host.WaitFor(() => File.Exists(Path.Combine(d, "sound.raw")), 5));
                File.WriteAllText(Path.Combine(d, "txt0201.txt"), ":M02011\n");
                // While stopped, a new txt0201.txt stays for six seconds. START has it removed
                // within 20 s, and nothing reaches COM1.log.
                Thread.Sleep(6000);
                Assert.True(File.Exists(Path.Combine(d, "txt0201.txt")));
                Host.Click("START");
                Assert.True(Host.WaitFor(() => !File.Exists(Path.Combine(d, "txt0201.txt")), 20));
                Assert.False(File.Exists(Path.Combine(d, "COM1.log")) && Host.Read(d, "COM1.log") != "");

                // VIEW gives one box naming Reverse.txt, whose first line is the newest entry, the
                // one for 0201.
                var boxes = Host.Answer(() => { Host.Click("VIEW"); Thread.Sleep(3000); }, "OK");
                Assert.Contains("ไฟล์ Reverse.txt", boxes.Single());
                Assert.StartsWith("0201.txt ชุดคำสั่ง", File.ReadLines(Path.Combine(d, "Reverse.txt")).First());
                Host.Click("EXIT");
                Assert.True(p.WaitForExit(10000));
            }
            finally { if (!p.HasExited) p.Kill(); }
        }
    }
}
