/*
 * Turns on a per-program debug mode when a marker file sits beside the given name, then lets
 * callers pause at tagged points with a Yes/No dialog. Cr_Debug must run first: it sets the static
 * lDebugRun flag and loads the filter into cWordDebug, both of which D reads, and until then D
 * returns at once. Both methods use the static cTemp and cTemp2 fields as scratch space and blank
 * them before returning.
 */
using System;
using System.IO;
using Util;

namespace Special
{

    class DEBUG
    {
        static string cTemp = "";
        static string cTemp2 = "";
        /// <summary>
        /// Holds up to the first two lines of the .textbug file, trimmed and joined by a comma,
        /// such as "main,Main2"; when it is empty, D stops at every tag.
        /// </summary>
        static string cWordDebug = "";
        // ........แสดง Debug เฉพาะ Function ถ้ามีไฟล์ .debug
        static bool lDebugRun = false;

        public static bool Cr_Debug(string cFile) // ถ้ามีไฟล์ xxxx.debug  ก็จะหวด deg
        {
            lDebugRun = false;

            cTemp =  cFile.Trim().ToLower() + ".debug";  //  test DEBUG if file is test.exe
            cTemp2 = cFile.Trim().ToLower() + ".textbug";  //  test WORDDEBUG if file is test.cs

            if (File.Exists(cTemp))
            {
                lDebugRun = true;
            }
            else
            {
                if (Original.Program.insource)
                {
                    Program.Pok_Mess("ไม่มีไฟล์ DEBUG " + Program.T(3) + cTemp);
                }


            }

            if (lDebugRun) {
                Program.Pok_Mess("พบไฟล์ " + cTemp + Program.T(3) + "เตรียมตัวสำหรับ DEBUG");

                // .........ตรวจสอบ
                if (!File.Exists(cTemp2))
                {
                    // A missing filter file is created with two default function names and a note
                    // line; only the first two lines are ever read.
                    TextWriter Tw = new StreamWriter(cTemp2);
                    Tw.WriteLine("main");
                    Tw.WriteLine("Main2");

                    Tw.WriteLine("*** 2 บรรทัดแรกระบุ Function ในการค้นหา ใน " + cFile);
                    Tw.Close();
                    Tw.Dispose();

                }

                // ****** load textbug
                string[] ll = File.ReadAllLines(cTemp2);
                cWordDebug = ll.Length > 0 ? ll[0].Trim() : "";
                // A blank second line adds nothing, so a file whose second line is empty gives the
                // filter "main" with no trailing comma.
                if (ll.Length > 1 && ll[1].Trim() != "")
                {
                    cWordDebug = cWordDebug + "," + ll[1].Trim();

                }
                
                Program.Pok_Mess("อ่านไฟล์ " + cTemp2 + Program.T(3) + cWordDebug);

            }

            cTemp = "";
            cTemp2 = "";
            return lDebugRun;

        }


        /// <summary>
        /// The match is a substring test on lower-cased text: with filter "main,main2", tag "Main2"
        /// is found at index 5 and stops, and tag "ma" also stops because it occurs inside "main".
        /// An empty filter sets nFound to 1, so every tag stops.
        /// </summary>
        public static void D(string cCompare, string cShow)
        {
            if (!lDebugRun) return;

            int nFound = 0;

            cTemp = cCompare.Trim().ToLower();
            cTemp2 = cWordDebug.Trim().ToLower();

            if (cTemp2 == "")
            {
                nFound = 1;
            }
            else
            {
                nFound = cTemp2.IndexOf(cTemp);
            }



            if (nFound >= 0)
            {
                cTemp = cCompare.Trim() + "   " + cShow.Trim();
                cTemp = cTemp + Program.T(3) + "No = ออกจากโปรแกรม";
                // Answering No ends the whole process at once with exit code 0; Yes lets the
                // caller continue.
                bool Ask = Program.Pok_YesNO2(cTemp);
                if (!Ask)
                {

                    System.Environment.Exit(0);
                }

                
            }

            cTemp = "";
            cTemp2 = "";
        }


 
    }
   
}
