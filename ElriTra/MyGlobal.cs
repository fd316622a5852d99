using System;

namespace ElriTra
{
    /// <summary>
    /// Process-wide settings taken from the command line and from files read at startup.
    /// </summary>
    public class MyGlobal
    {
        public static string cpFlag;
        public static string cpCom;
        public static string cpType;
        public static string cpFileText;

        public static int insource = 0;
        public static int in_pos_prog = 0;
        /// <summary>
        /// The log file name embeds the start date as ddMMyyyy, so each day of runs writes to its
        /// own file, for example ElriTra_05032024.txt.
        /// </summary>
        public static string txtwrite = "ElriTra_" + DateTime.Now.ToString("ddMMyyyy") + ".txt";
        public static string txtReadMe = "ElriTra_Readme.txt";
        public static string cFrvBdPOS = @"D:\BdPos\";
    }
}
