/*
 * Tests for the LastFile, Prn4Defa and utilpok programs, each run as its own process in a fresh
 * Host.WorkDir with a command line. Host.Run answers each message box with the next listed button
 * and returns one entry per box, so Assert.Empty means no box and Assert.Single means exactly one.
 * On Linux, Path.Combine keeps names like D:/Bdpos as plain folders inside the work folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Tests
{
    public class LastFileTests
    {
        [Fact]
        public void NoArguments_ShowsUsage()
        {
            // With no arguments the program shows one box.
            Assert.Single(Host.Run("LastFile", Host.WorkDir("LastFile"), "", "OK"));
        }

        [Fact]
        public void CopiesTheNewestFileOfSubfolders_ThaiCopy_Option1Shows_MissingFolderSays()
        {
            var d = Host.WorkDir("LastFile");
            string src = Path.Combine(d, "D:/Bdpos");
            Directory.CreateDirectory(Path.Combine(src, "sub"));
            File.WriteAllText(Path.Combine(src, "a.txt"), "old");
            File.WriteAllText(Path.Combine(src, "sub/b.txt"), "ใหม่");
            File.WriteAllText(Path.Combine(src, "c.log"), "other");
            // Write times decide the picks. a.txt is a day old and sub/b.txt was just written, so
            // b.txt is the newest .txt across the folder and its subfolder. c.log, dated a day
            // ahead, is the only .log.
            File.SetLastWriteTime(Path.Combine(src, "a.txt"), DateTime.Now.AddDays(-1));
            File.SetLastWriteTime(Path.Combine(src, "c.log"), DateTime.Now.AddDays(1));

            // Mode 0 shows no box and copies b.txt to _lastFL.txt. It also writes _Thai.txt as the
            // test process's Encoding.Default preamble, then the text and one newline.
            Assert.Empty(Host.Run("LastFile", d, @"0 D:\\Bdpos txt"));
            Assert.Equal("ใหม่", Host.Read(d, "_lastFL.txt"));
            Assert.Equal(Encoding.Default.GetPreamble().Concat(Encoding.Default.GetBytes("ใหม่" + Environment.NewLine)), File.ReadAllBytes(Path.Combine(d, "_Thai.txt")));

            // Mode 1 shows two boxes, copies c.log to _lastFL.log and writes no _Thai file.
            Assert.Equal(2, Host.Run("LastFile", d, @"1 D:\\Bdpos log", "OK", "OK").Count);
            Assert.Equal("other", Host.Read(d, "_lastFL.log"));
            Assert.False(File.Exists(Path.Combine(d, "_Thai.log")));

            // A missing folder, or a folder with no file of the extension, each gives one box, and
            // no _lastFL.pdf is made.
            Assert.Single(Host.Run("LastFile", d, "0 nothere txt", "OK"));
            Assert.Single(Host.Run("LastFile", d, @"0 D:\\Bdpos pdf", "OK"));
            Assert.False(File.Exists(Path.Combine(d, "_lastFL.pdf")));
        }
    }

    public class Prn4DefaTests
    {
        [Fact]
        public void Usage_CheckListsPrinters_XDoesNothing()
        {
            var d = Host.WorkDir("Prn4Defa");
            // With no arguments, the window names of the one box include the usage title. The
            // argument x shows nothing and writes no Print2Txt.txt.
            Assert.Contains("ตรวจสอบเครื่องพิมพ์", Host.Run("Prn4Defa", d, "", "OK").Single());
            Assert.Empty(Host.Run("Prn4Defa", d, "x"));
            Assert.False(File.Exists(Path.Combine(d, "Print2Txt.txt")));
            Assert.Single(Host.Run("Prn4Defa", d, "check", "OK"));
            // Every line of Print2Txt.txt must be one of the three names, though not all three
            // need appear.
            Assert.Subset(File.ReadAllLines(Path.Combine(d, "Print2Txt.txt")).ToHashSet(), new[] { "PDF", "PREVIEW", "Office" }.ToHashSet());
        }
    }

    public class UtilpokTests
    {
        readonly string d = Host.WorkDir("utilpok");
        string F(string name) => Path.Combine(d, name);
        /// <summary>
        /// The extra hour puts a file past the whole day count, so Ago(181) is 181 days and one
        /// hour back.
        /// </summary>
        static DateTime Ago(int days) => DateTime.Now.AddDays(-days).AddHours(-1);

        [Fact]
        public void Usage_Folder_Text_AndFile_NothingFor5HIX()
        {
            File.WriteAllText(F("f.txt"), "hello");
            // An empty line and a bare 0 each give one box. Code 6 shows the warning text, code 1
            // names the given file, and a missing file still gives one box.
            Assert.Single(Host.Run("utilpok", d, "", "OK"));
            Assert.Single(Host.Run("utilpok", d, "0", "OK"));
            Assert.Contains("ข้อความเตือน", Host.Run("utilpok", d, "6 hello there", "OK").Single());
            Assert.Contains("ไฟล์ f.txt", Host.Run("utilpok", d, "1 f.txt", "OK").Single());
            Assert.Single(Host.Run("utilpok", d, "1 none.txt", "OK"));
            foreach (string c in new[] { "5", "h", "I", "X" }) Assert.Empty(Host.Run("utilpok", d, c));
        }

        [Fact]
        public void Folders_2Silent_3Says()
        {
            // Code 2 takes the rest of the line, space included, as one folder name and stays
            // silent. Code 3 shows a box both when it makes the folder and when the folder already
            // exists.
            Assert.Empty(Host.Run("utilpok", d, "2 new one"));
            Assert.True(Directory.Exists(F("new one")));
            Assert.Single(Host.Run("utilpok", d, "3 Other", "OK"));
            Assert.True(Directory.Exists(F("Other")));
            Assert.Single(Host.Run("utilpok", d, "3 Other", "OK"));
        }

        [Fact]
        public void Printers_CAnd4_ListThemAndKeepHavFilesInStep()
        {
            File.Delete(F("Data/Filehave.dir"));
            File.WriteAllText(F("dpreview.hav"), "");
            // With a stale dpreview.hav present, C 0 writes the printer list to Print.txt, leaves
            // pdf.hav and preview.hav, and deletes dpreview.hav.
            Assert.Empty(Host.Run("utilpok", d, "C 0"));
            Assert.Subset(File.ReadAllLines(F("Print.txt")).ToHashSet(), new[] { "PDF", "PREVIEW", "Office" }.ToHashSet());
            Assert.True(File.Exists(F("pdf.hav")) && File.Exists(F("preview.hav")));
            Assert.False(File.Exists(F("dpreview.hav")));
            Assert.Contains("ไฟล์ Print.txt", Host.Run("utilpok", d, "4 0", "OK").Single());
        }

        [Fact]
        public void Sound_7PlaysUntilOK_APlaysEachWav()
        {
            Directory.CreateDirectory(F("wavs"));
            // Code 7 plays the named copy of _sound.wav under a box and leaves sound.raw. Code A
            // shows one box per .wav in the folder, two here.
            File.Copy(F("_sound.wav"), F("wavs/one.wav"));
            File.Copy(F("_sound.wav"), F("wavs/two.wav"));
            Assert.Contains("ปิดเสียง", Host.Run("utilpok", d, "7 wavs/one.wav", "OK").Single());
            Assert.True(File.Exists(F("sound.raw")));
            Assert.Equal(2, Host.Run("utilpok", d, "A wavs", "OK", "OK").Count);
            Assert.Single(Host.Run("utilpok", d, "7 none.wav", "OK"));
        }

        [Fact]
        public void Sound_9PlaysOnce_8LoopsUnderABox_BusyMarkerAndMissingWav()
        {
            // Directory.Delete without recursion needs Temp to be empty. The first 9 run makes
            // Temp again, and the later write to Temp/_sound.tmp relies on that.
            Directory.Delete(F("Temp"));
            Assert.Single(Host.Run("utilpok", d, "9", "OK"));
            Assert.True(File.Exists(F("Data/FileHave.dir")));
            Assert.True(new FileInfo(F("sound.raw")).Length > 0);
            Assert.False(File.Exists(F("Temp/_sound.tmp")));

            File.Delete(F("sound.raw"));
            Assert.Contains("ปิดเสียง", Host.Run("utilpok", d, "8 wake", "OK").Single());
            Assert.True(File.Exists(F("sound.raw")));

            File.Delete(F("sound.raw"));
            // While Temp/_sound.tmp exists, 9 shows nothing and writes no sound.raw.
            File.WriteAllText(F("Temp/_sound.tmp"), "");
            Assert.Empty(Host.Run("utilpok", d, "9"));
            Assert.False(File.Exists(F("sound.raw")));

            File.Delete(F("Temp/_sound.tmp"));
            File.Delete(F("_sound.wav"));
            Assert.Single(Host.Run("utilpok", d, "9", "OK"));
        }

        [Fact]
        public void D_DeletesPdfStarInDTempAndTemp()
        {
            // D deletes files matching pdf*.pdf in both D:/Temp and Temp, so only keep.pdf
            // remains.
            Directory.CreateDirectory(F("D:/Temp"));
            foreach (string f in new[] { "D:/Temp/pdf.pdf", "D:/Temp/pdf2.pdf", "D:/Temp/keep.pdf", "Temp/pdf.pdf" })
                File.WriteAllText(F(f), "");
            Assert.Empty(Host.Run("utilpok", d, "D 0"));
            Assert.Equal(new[] { "keep.pdf" }, Directory.GetFiles(F("D:/Temp")).Select(Path.GetFileName));
            Assert.Empty(Directory.GetFiles(F("Temp")));
        }

        [Fact]
        public void B_CopiesDTempPdfToName_KeepsPdf2okInStep_StopsWithoutDriveD()
        {
            // First run: D: exists but has no Temp. B makes D:/Temp with FileHave.dir, swaps the
            // marker pdf2ok.txt for pdf4ok.txt, and makes no x.pdf.
            File.WriteAllText(F("pdf2ok.txt"), "");
            Directory.CreateDirectory(F("D:"));
            Assert.Empty(Host.Run("utilpok", d, "B x"));
            Assert.True(File.Exists(F("pdf4ok.txt")) && File.Exists(F("D:/Temp/FileHave.dir")));
            Assert.False(File.Exists(F("pdf2ok.txt")) || File.Exists(F("x.pdf")));

            // Second run: D:/Temp/pdf.pdf replaces the existing x.pdf and leaves D:/Temp, and
            // pdf2ok.txt is back.
            File.WriteAllText(F("x.pdf"), "old");
            File.WriteAllText(F("D:/Temp/pdf.pdf"), "new");
            Assert.Empty(Host.Run("utilpok", d, "B x"));
            Assert.Equal("new", Host.Read(d, "x.pdf"));
            Assert.True(File.Exists(F("pdf2ok.txt")));
            Assert.False(File.Exists(F("D:/Temp/pdf.pdf")));

            // Third run: with D: gone, B writes pdf4ok.txt again, keeps pdf2ok.txt and does not
            // create D:.
            Directory.Delete(F("D:"), true);
            File.Delete(F("pdf4ok.txt"));
            Assert.Empty(Host.Run("utilpok", d, "B x"));
            Assert.True(File.Exists(F("pdf4ok.txt")) && File.Exists(F("pdf2ok.txt")));
            Assert.False(Directory.Exists(F("D:")));
        }

        [Fact]
        public void G_CopiesToTheFirstFreeNumberedName()
        {
            Directory.CreateDirectory(F("D:/Temp"));
            File.WriteAllText(F("x@01.pdf"), "old");
            File.WriteAllText(F("D:/Temp/pdf.pdf"), "new");
            Assert.Empty(Host.Run("utilpok", d, "G x"));
            Assert.Equal("old", Host.Read(d, "x@01.pdf"));
            Assert.Equal("new", Host.Read(d, "x@02.pdf"));
            Assert.False(File.Exists(F("x.pdf")) || File.Exists(F("D:/Temp/pdf.pdf")));
        }

        [Fact]
        public void E_RenamesTheRenameFiles_EmptyNameSays()
        {
            // E renames both rename files to the given name and replaces the existing new.txt.
            // Without a name it shows one box.
            File.WriteAllText(F("rename.pdf"), "p");
            File.WriteAllText(F("rename.txt"), "t");
            File.WriteAllText(F("new.txt"), "old");
            Assert.Empty(Host.Run("utilpok", d, "E new"));
            Assert.Equal("p", Host.Read(d, "new.pdf"));
            Assert.Equal("t", Host.Read(d, "new.txt"));
            Assert.False(File.Exists(F("rename.pdf")) || File.Exists(F("rename.txt")) || File.Exists(F("new.xls")));
            Assert.Single(Host.Run("utilpok", d, "E", "OK"));
        }

        [Fact]
        public void F_DeletesFilesPastTheirAge()
        {
            Directory.CreateDirectory(F("old"));
            Directory.CreateDirectory(F("D:/BdPos/Bakdata"));
            Directory.CreateDirectory(F("E:/PDF Backup"));
            // Each row holds a path, its age in days and whether it must survive F old. In old,
            // a.txt at 181 days and c.jpg at 200 go, while b.pdf at 179 and f.doc at 400 stay.
            // d.tmp at 8 goes and e.bak at 6 stays. The two drive folders lose their 8-day files
            // and keep the 6-day one.
            var ages = new[] {
                ("old/a.txt", 181, false), ("old/b.pdf", 179, true), ("old/c.jpg", 200, false), ("old/d.tmp", 8, false),
                ("old/e.bak", 6, true), ("old/f.doc", 400, true), ("D:/BdPos/Bakdata/F_1.dbf", 8, false),
                ("D:/BdPos/Bakdata/C_1.cdx", 6, true), ("E:/PDF Backup/PDF1.pdf", 8, false) };
            foreach (var (f, days, _) in ages) { File.WriteAllText(F(f), ""); File.SetLastWriteTime(F(f), Ago(days)); }
            Assert.Empty(Host.Run("utilpok", d, "F old"));
            foreach (var (f, _, stays) in ages) Assert.True(File.Exists(F(f)) == stays, f);
        }
    }
}
