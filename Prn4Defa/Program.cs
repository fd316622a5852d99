/*
 * Sets the Windows default printer to the name given on the command line, or on CHECK lists
 * installed printers in a text file; Main joins the arguments, chooses by an uppercased copy, and
 * calls one helper.
 */
using System;
using System.Runtime.CompilerServices;
using System.Drawing.Printing;
using System.IO;
using System.Runtime;
using System.Reflection;
using System.Windows.Forms;

namespace Prn4Defa
{
    static class Program
    {
        static void PrnDefault(string printername)
        {

            // Late-bound COM through the ProgID, so no interop reference is needed.
            Type wsnHelper = Type.GetTypeFromProgID("WScript.Network");
            object network = Activator.CreateInstance(wsnHelper);
            wsnHelper.InvokeMember("SetDefaultPrinter", BindingFlags.InvokeMethod, null, network, new object[] { printername });
        }
        static void ListPrinter2Txt()
        {
            // A relative path, so the file is created, or overwritten, in the current directory
            // that the message below reports.
            TextWriter writer = new StreamWriter("Print2Txt.txt");
            foreach (string printer in PrinterSettings.InstalledPrinters)
            {
                writer.WriteLine("{0}", printer);
            }
            writer.Close();
            MessageBox.Show("ไฟล์Text คือ " + Environment.NewLine + Environment.NewLine + System.IO.Directory.GetCurrentDirectory() + "\\Print2Txt.txt", "..", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }


        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                MessageBox.Show("คำสั่ง:" + Environment.NewLine + "Prn4Defa ชื่อเครื่องพิมพ์ = ตั้งค่าเครื่องพิมพ์" + Environment.NewLine + Environment.NewLine + "คำสั่ง:" + Environment.NewLine + "Prn4Defa CHECK = สำหรับเช็คชื่อเครื่องพิมพ์", "ตรวจสอบเครื่องพิมพ์", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Unquoted words are rejoined with single spaces, so args HP and LaserJet become "HP
            // LaserJet".
            string param = args[0];
            for (int i = 1; i < args.Length; i++)
                param = param + " " + args[i];
            // Only matching ignores case; the default branch passes the original casing.
            switch (param.ToUpper())
            {
                case "X": // ไม่ทำอะไร
                    return;
                case "CHECK": // เช็ค ชื่อเครื่องพิมพ์
                    ListPrinter2Txt();
                    return;
                default:
                    PrnDefault(param);
                    break;
            }
        }
    }
}
