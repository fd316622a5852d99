using System;
using System.IO;
using System.Windows.Forms;
using Special;

namespace Original
{
    /// <summary>
    /// Start of the _Original program. insource and inharddisk are read by the helpers in Util and
    /// Special to decide whether their messages are shown.
    /// </summary>
    static class Program
    {
        public static bool insource = false;
        public static bool inharddisk = false;

        [STAThread]
        static void Main()
        {
            // The same source-tree marker that ElriTra's RunInSource tests.
            insource = File.Exists(@"J:\DevUser\Dropbox\Source\AP.ZP");
            inharddisk = new DriveInfo(Path.GetPathRoot(Application.StartupPath)).DriveType == DriveType.Fixed;

            DEBUG.Cr_Debug(Path.GetFileNameWithoutExtension(Application.ExecutablePath)); // test DEBUG if file is test.exe
            DEBUG.D("main", "เริ่มโปรแกรม " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
        }
    }
}
