using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs the programs as the start command does (stubs/host.sh has set the environment) in a
    /// copy of their working folder, and answers their message boxes under Xvfb with xdotool.
    /// </summary>
    static class Host
    {
        public static readonly string Root = FindRoot();
        static readonly Dictionary<string, string> Src = new Dictionary<string, string>
        {
            ["_Original"] = "_Original", ["ElriTra"] = "ElriTra", ["LastFile"] = "Demo",
            ["Prn4Defa"] = "Prn4Defa", ["utilpok"] = "utilpok",
        };

        static string FindRoot()
        {
            string d = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(d, "Programs.sln"))) d = Path.GetDirectoryName(d);
            return d;
        }

        /// <summary>
        /// A fresh working folder: the files that the build wrote to the program's output (its
        /// obj FileListAbsolute), its empty folders, and its stand-ins.
        /// </summary>
        public static string WorkDir(string prog)
        {
            string dir = Path.Combine(Path.GetTempPath(), "t_" + prog + "_" + Guid.NewGuid().ToString("N").Substring(0, 8));
            string src = Path.Combine(Root, Src[prog]), outDir = Path.Combine(src, "bin", "Debug", "net48") + "/";
            string list = Directory.GetFiles(Path.Combine(src, "obj", "Debug", "net48"), "*.FileListAbsolute.txt")[0];
            foreach (string f in File.ReadAllLines(list).Where(f => f.StartsWith(outDir)))
            {
                string to = Path.Combine(dir, f.Substring(outDir.Length));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(f, to);
            }
            foreach (string sub in Directory.GetDirectories(outDir))
                Directory.CreateDirectory(Path.Combine(dir, Path.GetFileName(sub)));
            Shell("bash '" + Root + "/stubs/workdir.sh' " + prog + " '" + dir + "'");
            return dir;
        }

        public static string Shell(string cmd)
        {
            var p = Process.Start(new ProcessStartInfo("bash", "-c \"" + cmd.Replace("\"", "\\\"") + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true });
            string o = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return o;
        }

        public static Process Start(string prog, string dir, string args)
        {
            var si = new ProcessStartInfo(Path.Combine(Environment.GetEnvironmentVariable("STUBS"), "bin", prog),
                prog + ".exe " + args) { UseShellExecute = false, WorkingDirectory = dir };
            si.EnvironmentVariables["LD_PRELOAD"] = Environment.GetEnvironmentVariable("WINPATH");
            return Process.Start(si);
        }

        /// <summary>
        /// Runs the program to its end, answering its message boxes in turn by clicking these
        /// buttons ("OK", "Yes", "No"; a box past them gets its first button). Returns the
        /// visible window names at each box.
        /// </summary>
        public static List<string[]> Run(string prog, string dir, string args, params string[] buttons)
        {
            var p = Start(prog, dir, args);
            return Answer(() =>
            {
                if (!p.WaitForExit(60000)) { p.Kill(); throw new TimeoutException(prog + " " + args); }
            }, buttons);
        }

        /// <summary>Runs the action while a second thread answers the message boxes it shows.</summary>
        public static List<string[]> Answer(Action action, params string[] buttons)
        {
            var seen = new List<string[]>();
            bool done = false;
            var t = new Thread(() =>
            {
                while (!done)
                {
                    var shown = Buttons();
                    if (shown.Length == 0) { Thread.Sleep(200); continue; }
                    seen.Add(Names());
                    string want = seen.Count <= buttons.Length ? buttons[seen.Count - 1] : shown[0].Value;
                    string id = shown.FirstOrDefault(b => b.Value == want).Key ?? shown[0].Key;
                    ClickWindow(id);
                    for (int i = 0; i < 50 && Buttons().Any(b => b.Key == id); i++) Thread.Sleep(100);
                }
            });
            t.Start();
            try { action(); Thread.Sleep(300); }
            finally { done = true; t.Join(); }
            return seen;
        }

        /// <summary>The visible windows whose name matches the pattern: window id and name.</summary>
        static KeyValuePair<string, string>[] Windows(string pattern) =>
            Shell("for w in $(xdotool search --onlyvisible --name '" + pattern + "'); do echo \"$w $(xdotool getwindowname $w)\"; done")
                .Split('\n').Where(l => l.Contains(' '))
                .Select(l => new KeyValuePair<string, string>(l.Substring(0, l.IndexOf(' ')), l.Substring(l.IndexOf(' ') + 1))).ToArray();

        /// <summary>The visible OK, Yes and No buttons.</summary>
        static KeyValuePair<string, string>[] Buttons() => Windows("^(OK|Yes|No)$");

        static void ClickWindow(string id) => Shell("xdotool mousemove --window " + id + " 5 5 click 1");

        /// <summary>
        /// Clicks the first button of a box that no test answers within 20 s, so that a box that
        /// a broken job shows fails its test instead of holding the run.
        /// </summary>
        static Host()
        {
            new Thread(() =>
            {
                var since = new Dictionary<string, DateTime>();
                while (true)
                {
                    var shown = Buttons();
                    // X reuses window ids, so an id is timed only while it stays on screen.
                    since = shown.ToDictionary(b => b.Key, b => since.TryGetValue(b.Key, out var t) ? t : DateTime.Now);
                    foreach (var b in shown.Where(b => DateTime.Now - since[b.Key] > TimeSpan.FromSeconds(20)))
                        ClickWindow(b.Key);
                    Thread.Sleep(1000);
                }
            }) { IsBackground = true }.Start();
        }

        public static string[] Names() => Windows(".").Select(w => w.Value).ToArray();

        /// <summary>Clicks the visible control whose window has this name.</summary>
        public static void Click(string name)
        {
            string id = Windows(".").FirstOrDefault(w => w.Value == name).Key;
            Assert.NotNull(id);
            ClickWindow(id);
        }

        public static bool WaitFor(Func<bool> cond, int seconds)
        {
            for (int i = 0; i < seconds * 5; i++) { if (cond()) return true; Thread.Sleep(200); }
            return cond();
        }

        public static string Read(string dir, string file) => File.ReadAllText(Path.Combine(dir, file));
    }
}
