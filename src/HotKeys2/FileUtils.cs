/*
 * Creates and checks the hotkey configuration text files in C:\SDKB. InitializeFile asks
 * CheckFileFormat whether a file can be used and, if not, overwrites it with six default lines: a
 * header line chosen from the file name, then entries 1 to 5. CheckFileFormat creates the folder
 * when the file is missing and otherwise parses each line into a Hotkeys record, rejecting short
 * files, short lines and wrong indices. Each outcome is appended to things.log in the same folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace HotKeys2
{
    public class FileUtils
    {
        /// <summary>
        /// These are index 0 header lines, and InitializeFile picks one of them by config file
        /// name.
        /// </summary>
        public static string textline0 = "0,C,1,0,L1,L1";
        public static string textline0a = "0,M,0,0,0,0";
        public static string textline02 = "0,C,1,0,L2,L2";
        public static string textline03 = "0,C,1,0,L3,L3";
        public static string textline04 = "0,C,1,0,L4,L4";

        /// <summary>
        /// Default entries 1 to 5 each end in ", " so that splitting on commas gives the six fields
        /// CheckFileFormat requires, the last being a single space.
        /// </summary>
        public static string textline1 = "1,W,https://www.vendor.example/product/item01/,0,VendorSite, ";
        public static string textline2 = "2,A,C:\\Windows\\write.exe,0,WordPad, ";
        public static string textline3 = "3,H,^c,67,Copy, ";
        public static string textline4 = "4,H,^v,86,Paste, ";
        public static string textline5 = "5,T,Password-abcdefg,0,Password, ";


        public static string filepath = "C:\\SDKB\\Keysconfig.txt";
        public static string filepath2 = "C:\\SDKB\\Keysconfig2.txt";
        public static string filepath3 = "C:\\SDKB\\Keysconfig3.txt";
        public static string filepath4 = "C:\\SDKB\\Keysconfig4.txt";
        public static string folder = "C:\\SDKB";

        /// <summary>
        /// A valid file is left untouched, while any failure from CheckFileFormat replaces the
        /// whole file, so every entry in a malformed file is lost.
        /// </summary>
        public static void InitializeFile(string path)
        {
            string logpath = "C:\\SDKB\\things.log";

            bool filestatus;
            filestatus = CheckFileFormat(path);

            File.AppendAllText(logpath, "Before open file. Status is " + filestatus + "\n");

            if (!filestatus)
            {
                List<string> strings = new List<string>();
                // Keysconfig.txt contains none of the numbered names, so it gets textline0;
                // Keysconfig3.txt gets textline03.
                if (path.Contains("Keysconfig2")) strings.Add(textline02); 
     else if (path.Contains("Keysconfig3")) strings.Add(textline03); 
                else if (path.Contains("Keysconfig4")) strings.Add(textline04);
                else strings.Add(textline0);
                
                strings.Add(textline1);
                strings.Add(textline2);
                strings.Add(textline3);
                strings.Add(textline4);
                strings.Add(textline5);
               

                File.WriteAllLines(path, strings);
                // No newline follows this message, so the next log entry continues on the same
                // line.
                File.AppendAllText(logpath, "File is written" );
            }
            else File.AppendAllText(logpath, "File is found");
        }


        // Check if file exists and has correct format (as created when app is opened)

        private static bool CheckFileFormat(string path)
        {
            string logpath = "C:\\SDKB\\things.log";
            List<Hotkeys> HkList = new List<Hotkeys>();

            bool formatstatus = true;

            // A missing file only leads to folder creation here; InitializeFile writes the file
            // afterwards.
            if (!File.Exists(path))
            {
                formatstatus = false;
               
                // if folder does not exist create it

                if (!Directory.Exists(folder))
                {
                    try
                    {
                        Directory.CreateDirectory(folder);
                    }
                    catch (Exception)

                    { 
                        File.AppendAllText(logpath, "Folder cannot be opened\n");
                                  
                    }
                }

            }
            else
            {
                List<string> stringsInFile = File.ReadAllLines(path).ToList();

                // Returning early keeps the index checks below from reading past the end of
                // HkList.
                if (stringsInFile.Count < 6 )
                { 
                    formatstatus=false;
                    File.AppendAllText(logpath, "File too short \n");
                    return formatstatus;

                }

                foreach (string str in stringsInFile)
                {
                    // For example, "3,H,^c,67,Copy, " splits into "3", "H", "^c", "67", "Copy" and
                    // " ", which is six parts, so the line passes.
                    string[] parts = str.Split(',');

                    Hotkeys HkStr = new Hotkeys();

                    // A short line still adds a placeholder with index "E", which keeps list
                    // positions aligned with file lines and fails the index check at that
                    // position.
                    if(parts.Length < 6)
                    {
                        formatstatus = false;
                        File.AppendAllText(logpath, "Line too short \n");
                        HkStr.HotKeyindex= "E";
                        HkStr.HotKeytype="Error";
                        HkStr.HotKeycontent="Error";
                        HkStr.HotKeyvalue= 0;
                        HkStr.HotKeyName="Name";
                        HkStr.HotKeyName2=" ";

                    }
                    else
                    { 

                         HkStr.HotKeyindex = parts[0];
                         HkStr.HotKeytype = parts[1];
                         HkStr.HotKeycontent = parts[2];
                         // A non-numeric value field leaves HotKeyvalue at 0 without failing the
                         // check.
                         if (int.TryParse(parts[3], out int hotKeyIntValue))
                         {
                             HkStr.HotKeyvalue = hotKeyIntValue;
                         }
                         HkStr.HotKeyName = parts[4];
                    }
                    HkList.Add( HkStr);
                }

                // Only the first six lines are checked for indices 0 to 5, and later lines are
                // parsed but not checked. Every failing check is logged, not just the first.
                if(HkList[0].HotKeyindex != "0")
                {
                    formatstatus = false;
                    File.AppendAllText(logpath, "Line 1 format not correct \n");
                }
                if (HkList[1].HotKeyindex != "1")
                {
                    formatstatus = false;
                    File.AppendAllText(logpath, "Line 2 format not correct \n");
                }
                if (HkList[2].HotKeyindex != "2")
                {
                    formatstatus = false;
                    File.AppendAllText(logpath, "Line 3 format not correct \n");
                }
                if (HkList[3].HotKeyindex != "3")
                {
                    formatstatus = false;
                    File.AppendAllText(logpath, "Line 4 format not correct \n");
                }
                if (HkList[4].HotKeyindex != "4")
                {
                    formatstatus = false;
                    File.AppendAllText(logpath, "Line 5 format not correct \n");
                }
                if (HkList[5].HotKeyindex != "5")
                {
                    formatstatus = false;
                    File.AppendAllText(logpath, "Line 6 format not correct \n");
                }




            }
            return formatstatus;
        }
    }
}
