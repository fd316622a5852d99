/*
 * Finds the most recently written file with a given extension anywhere under a folder and copies
 * it into the working directory as "_lastFL.<ext>". Main reads the option, folder and extension
 * from the arguments, GetNewestFile picks the file, and Pok_Mess shows every message in a message
 * box. With no arguments only the usage text appears. For txt files a second copy, "_Thai.txt", is
 * written through Encoding.Default.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows;
using System.Windows.Forms;

namespace Demo
{
  public static class Program 
  {
    static void Main(string[] args)
    {
     if (args.Length == 0)
      {
        LastReadMe();
      }
     else
      {
       //--------default Parameter--------
       string lg1 = args[0].Trim();  //chket option
       // When any argument is given, at least three are needed, because args[1] and args[2] are
       // read without a length check.
       string lg2 = args[1].Trim();  //--long folder--
       string lg3 = args[2].Trim();  //==Subname==
       
       // Option "1" turns on the start and summary messages; error messages show for any option.
       if (lg1 =="1")
        {  
          Pok_Mess("ค้นหาใน " + lg2 + Environment.NewLine + Environment.NewLine + "นามสกุลที่ค้นหา " + lg3 );
        }
       
       if (!Directory.Exists(lg2))
       {
          Pok_Mess("ไม่พบโพลเดอร์ " + lg2);
       }
       else
       {
        DirectoryInfo YourDir = new DirectoryInfo(lg2);
        FileInfo info = GetNewestFile(YourDir,lg3);
        // A folder without such a file shows a message, and nothing is copied.
        if (info == null) { Pok_Mess("ไม่พบไฟล์นามสกุล " + lg3 + " ในโพลเดอร์ " + lg2); return; }
        
        string DesLastFL = "_lastFL."+lg3;
        string DesThai = "_Thai."+lg3;
        
        // The target path is relative, so the copy lands in the current working directory and
        // overwrites an earlier copy.
        File.Copy(info.FullName, DesLastFL, true); 
         
        if (lg1=="1")
        {   
           Pok_Mess("สรุป"+Environment.NewLine+Environment.NewLine+
                "File:"+info.FullName+Environment.NewLine+Environment.NewLine+
                info.Name + Environment.NewLine+Environment.NewLine+ "Date:" + info.LastWriteTime.ToString() + Environment.NewLine+Environment.NewLine+
                "===>"+DesLastFL+Environment.NewLine+Environment.NewLine+"===>"+DesThai);
        }
        
        //--------save file---------
        if (lg3.ToLower()=="txt")
        {
         // Reads the copy, not the source, and writes it out whole; WriteLine adds one trailing
         // line break.
         StreamReader objReader = new StreamReader(DesLastFL);
         StreamWriter objWriter = new StreamWriter(DesThai,false,Encoding.Default);
         objWriter.WriteLine(objReader.ReadToEnd());
         objWriter.Close();
         objReader.Close();
         }
       }
      }
    }
    
   static void LastReadMe()
    {
      Pok_Mess("รูปแบบคำสั่ง " +" โปรแกรมหาไฟล์ล่าสุด" + 
               Environment.NewLine+Environment.NewLine+"LastFile ออบชั่น ชื่อโพลเดอร์ นามสกุล" +
               Environment.NewLine+Environment.NewLine+"เช่น LastFile 1 D:\\Bdpos txt"+
               Environment.NewLine+Environment.NewLine+"ค้นหาไฟล์ นามสกุล Txt ในโพลเดอร์ D:\\Bdpos");
      
    }
   
   static void Pok_Mess(string cfWord)
   {
       // Three line breaks pad the text, and the caption is empty.
       MessageBox.Show(cfWord + Environment.NewLine+Environment.NewLine + Environment.NewLine,
       "", MessageBoxButtons.OK,MessageBoxIcon.Hand);
   }  
   
  //--------หา LastFile---------
  public static FileInfo GetNewestFile(DirectoryInfo directory,string ForSubname)
  {
    // Searches subfolders too, and MaxBy returns null when nothing matches, which Main checks.
    // Example: a.txt written at 09:00 and sub\b.txt at 10:00 gives b.txt.
    return directory.EnumerateFiles("*."+ForSubname , SearchOption.AllDirectories)
                    .MaxBy(f => f == null ? DateTime.MinValue : f.LastWriteTime);
  } 
  
   
  }
}
