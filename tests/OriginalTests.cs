/*
 * Tests for _Original, run whole through Host.Run, and for the Util.Program helpers, called
 * directly in the test process. The constructor makes a fresh work folder current so relative
 * names land there. Dispose restores the folder and clears the two Original.Program flags that the
 * helpers read. These are shared per process, and Host turns off test parallelization for the
 * assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using U = Util.Program;

namespace Tests
{
    public class OriginalTests : IDisposable
    {
        readonly string cwd = Directory.GetCurrentDirectory();
        readonly string d = Host.WorkDir("_Original");

        public OriginalTests() { Directory.SetCurrentDirectory(d); }
        public void Dispose()
        {
            Directory.SetCurrentDirectory(cwd);
            Original.Program.insource = false;
            Original.Program.inharddisk = false;
        }

        string F(string name) => Path.Combine(d, name);

        [Fact]
        public void Start_QuietWithoutDebugFile_AsksWithIt_NoEnds()
        {
            // With neither the source marker nor the debug file, the run shows no box. The marker
            // alone gives one.
            Assert.Empty(Host.Run("_Original", d, ""));

            Directory.CreateDirectory(F("J:/DevUser/Dropbox/Source"));
            File.WriteAllText(F("J:/DevUser/Dropbox/Source/AP.ZP"), "");
            Assert.Single(Host.Run("_Original", d, ""));

            File.WriteAllText(F("_original.debug"), "");
            // With _original.debug present, three boxes appear. Answering the third, an
            // Information box, with No ends the run, and _original.textbug begins with main and
            // Main2.
            var boxes = Host.Run("_Original", d, "", "OK", "OK", "No");
            Assert.Equal(3, boxes.Count);
            Assert.Contains("Information", boxes[2]);
            Assert.Equal(new[] { "main", "Main2" }, File.ReadLines(F("_original.textbug")).Take(2));
        }

        [Fact]
        public void Messages_ShownOnlyWhenTheirFlagIsSet()
        {
            Assert.Equal("", U.T(4));
            Assert.Equal(Environment.NewLine + Environment.NewLine, U.T(2));

            // While both flags are false, only Pok_Mess shows a box. Once they are set, each of
            // the other two shows a box named after it.
            var boxes = Host.Answer(() => { U.Pok_InSource("a"); U.Pok_InHarddisk("b"); U.Pok_Mess("c"); });
            Assert.Single(boxes);
            Original.Program.insource = true;
            Original.Program.inharddisk = true;
            boxes = Host.Answer(() => { U.Pok_InSource("a"); U.Pok_InHarddisk("b"); });
            Assert.Contains("InSource", boxes[0]);
            Assert.Contains("InHarddisk", boxes[1]);

            var o = new StringWriter();
            Console.SetOut(o);
            // Console input holds one empty line for the call. The output must be -Error, the time
            // as dd/MM/yyyy HH:mm:ss, a newline and the text.
            Console.SetIn(new StringReader("\n"));
            U.Pok_Error("เสีย");
            Assert.Matches(@"-Error : \d\d/\d\d/\d{4} \d\d:\d\d:\d\d" + Environment.NewLine + "เสีย", o.ToString());
        }

        [Fact]
        public void Prompts_ConsoleAndWindows()
        {
            Console.SetOut(new StringWriter());
            // Pok_YesNO reads console lines: yes gives true, an empty line gives false, and the
            // end of input also gives false.
            Console.SetIn(new StringReader("yes\n\n"));
            Assert.True(U.Pok_YesNO("?"));
            Assert.False(U.Pok_YesNO("?"));
            Assert.False(U.Pok_YesNO("?"));

            bool a = false, b = true, c = false, e = true;
            var boxes = Host.Answer(() =>
            {
                a = U.Pok_YesNOW("?"); b = U.Pok_YesNOW("?");
                c = U.Pok_YesNO2("?"); e = U.Pok_YesNO2("?");
            }, "Yes", "No", "Yes", "No");
            Assert.Equal(new[] { true, false, true, false }, new[] { a, b, c, e });
            Assert.Contains("Information", boxes[3]);
        }

        [Fact]
        public void Savetext_AppendsOnlyToAnExistingHistory_ChangeFLDSavesTheFolder()
        {
            U.SaveCookies(F("c.txt"));
            // A second call adds no line.
            U.SaveCookies(F("c.txt"));
            Assert.StartsWith("Cookies : ", File.ReadAllLines(F("c.txt")).Single());

            U.Pok_Savetext("one");
            Assert.False(File.Exists(F("History.txt")));
            File.WriteAllText(F("History.txt"), "");
            U.Pok_Savetext("two");
            string sub = Directory.CreateDirectory(F("sub")).FullName;
            File.WriteAllText(Path.Combine(sub, "History.txt"), "");
            // ChangeFLD(1, sub) makes sub current and records sub in sub's History.txt, not in the
            // old one.
            U.Pok_ChangeFLD(1, sub);
            Assert.Equal(sub, Directory.GetCurrentDirectory());
            Assert.Equal(new[] { "two" }, File.ReadAllLines(F("History.txt")));
            Assert.Equal(new[] { sub }, File.ReadAllLines(Path.Combine(sub, "History.txt")));
        }

        [Fact]
        public void FileHelpers_SizeDescriptionSplitCompare()
        {
            // 1536 bytes gives 1.5 KB in the current culture's format, and 1024^5 stays in TB as
            // 1024 TB.
            Assert.Equal(string.Format("{0:0.##} KB", 1.5), U.FileSize(1536));
            Assert.Equal("1024 TB", U.FileSize(Math.Pow(1024, 5)));
            File.WriteAllText(F("a.txt"), "a");
            Assert.Equal(F("a.txt") + " ," + File.GetLastWriteTimeUtc(F("a.txt")), U.FileDecrip(F("a.txt")));

            // The path is trimmed and split after its last backslash, which stays with the folder.
            string folder = "", file = @" C:\a\b.txt ";
            U.splitFDandFL(ref folder, ref file);
            Assert.Equal(new[] { @"C:\a\", "b.txt" }, new[] { folder, file });

            // The result is false for a missing source or an unchanged copy. It is true when the
            // method copies, either to a missing target or from a newer source.
            Assert.False(U.CompareFileAndCopy(F("none.txt"), F("b.txt")));
            Assert.True(U.CompareFileAndCopy(F("a.txt"), F("b.txt")));
            Assert.False(U.CompareFileAndCopy(F("a.txt"), F("b.txt")));
            File.WriteAllText(F("a.txt"), "new");
            File.SetLastWriteTime(F("a.txt"), DateTime.Now.AddMinutes(1));
            Assert.True(U.CompareFileAndCopy(F("a.txt"), F("b.txt")));
            Assert.Equal("new", File.ReadAllText(F("b.txt")));

            Assert.True(U.cWordinText("Main", "a Main b"));
            Assert.False(U.cWordinText("main", "a Main b"));
            Assert.True(U.Pok_CheckDRV(F("none/x")));
            Assert.False(U.Pok_CheckDRV(@"D:\data"));
        }

        [Fact]
        public void ReverseTextFile_LastLinesNewestFirst_AndMissingInputMessages()
        {
            File.WriteAllLines(F("s.txt"), new[] { "1", "2", "3" });
            File.WriteAllText(F("t.txt"), "old");
            // With 2, the last two lines come newest first, then a note line, replacing t.txt.
            // With 0, all lines come back.
            U.ReverseTextFile(F("s.txt"), F("t.txt"), 2);
            Assert.Equal(new[] { "3", "2", "**แสดง 2 บรรทัดสุดท้าย" }, File.ReadAllLines(F("t.txt")));
            U.ReverseTextFile(F("s.txt"), F("t.txt"), 0);
            Assert.Equal(new[] { "3", "2", "1" }, File.ReadAllLines(F("t.txt")));

            // A missing source and an empty target name each give a box, and no u.txt is written.
            var boxes = Host.Answer(() => { U.ReverseTextFile(F("none.txt"), F("u.txt"), 0); U.ReverseTextFile(F("s.txt"), "", 0); });
            Assert.Equal(2, boxes.Count);
            Assert.False(File.Exists(F("u.txt")));
        }

        [Fact]
        public void Time_bTStime_AndExpiryStaysInForce()
        {
            // Under unit 2, five minutes ago is true with 4 but false with 5. Three days with 2
            // under unit 4, 125 s with 60 under unit 1, and two hours with 60 under unit 2 are all
            // true.
            Assert.True(U.bTStime(2, DateTime.Now.AddMinutes(-5), 4));
            Assert.False(U.bTStime(2, DateTime.Now.AddMinutes(-5), 5));
            Assert.True(U.bTStime(4, DateTime.Now.AddDays(-3), 2));
            Assert.True(U.bTStime(1, DateTime.Now.AddSeconds(-125), 60));
            Assert.True(U.bTStime(2, DateTime.Now.AddHours(-2), 60));

            // Without the file, the result is false and today is written as yyyyMMdd. With
            // yesterday's date and 30, one box shows and the result is true.
            Assert.False(U.ExpirUsedDT(F("exp.txt"), 0));
            Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), File.ReadAllLines(F("exp.txt"))[0]);
            File.WriteAllText(F("exp.txt"), DateTime.Now.AddDays(-1).ToString("yyyyMMdd"));
            bool expired = false;
            Assert.Single(Host.Answer(() => expired = U.ExpirUsedDT(F("exp.txt"), 30)));
            Assert.True(expired);
        }

        [Fact]
        public void Processes_ProcessCommandAndWebSite()
        {
            // seq 100000 delays the echo, so the test waits up to 10 s for p.txt. ExecuteCommand's
            // output is read as soon as it returns.
            U.Pok_Process("cmd.exe", "/c seq 100000; echo p> p.txt");
            Assert.True(Host.WaitFor(() => File.Exists(F("p.txt")), 10));
            U.ExecuteCommand("echo e> e.txt");
            Assert.Equal("e", File.ReadAllText(F("e.txt")).Trim());

            // The current folder must stay unchanged, and chrome.log must receive the trimmed URL.
            U.OpenWebSite(" http://example.test/a b ");
            Assert.Equal(d, Directory.GetCurrentDirectory());
            string log = F("C:/Program Files/Google/Chrome/Application/chrome.log");
            Assert.True(Host.WaitFor(() => File.Exists(log), 10));
            Assert.Equal("http://example.test/a b", File.ReadAllText(log).Trim());
        }
    }
}
