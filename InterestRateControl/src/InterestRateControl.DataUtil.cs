/*
 * Offers three static helpers: a CSV line splitter that honours double-quoted fields, an exception
 * logger that appends to a text file in the user's personal folder, and a factory for
 * preconfigured ZipForge archive objects. The factory calls the logger when construction fails, so
 * the two share one log file, while the splitter stands alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using ComponentAce.Compression.Archiver;
using ComponentAce.Compression.ZipForge;
using DMICustomMessageBox;

namespace InterestRateControl
{
    public static class DataUtil
    {
        // splits a CSV line whose fields may be '"' quoted; delimiters inside quotes are kept as data

        public static string[] ParseCSVstring(string CSVString)
        {
            List<string> chars = new List<string>();
            char delimiter = ','; //csv
            char textIndicator = '\"'; //"

            StringBuilder sb = new StringBuilder();
            bool quoted = false;
            
            // A null input throws here, as iterating over a null string does.
            foreach (char c in CSVString)
            {
                if (c == delimiter)
            {
                    //we just reached the end of a field, 
                    //but if we are currently within a text field 
                    //(indicated by quotedmode, then this is valid 
                    //character data and we should continue 
                    if (quoted == false)
                    {
                        chars.Add(sb.ToString()); //end of field 
                        sb.Clear(); //reset for next field 
                        continue;
                    }
                }
                // Each quote only flips the mode and is never appended, so a doubled quote inside
                // a field vanishes instead of becoming one quote; for a,"b,c",d the result is the
                // three fields a, b,c and d.
                if (c == textIndicator)
                {
                    if (quoted == false)
                        quoted = true;
                    else
                        quoted = false;
                }

                if (c != textIndicator)
                    sb.Append(c);
                 
               
            } //next

            //add last coumn
            if (sb.Length > 0 || chars.Count > 0)
            {
                // The last field has no comma after it, so it is added here; the condition makes
                // an empty input return an empty array, while "a," still yields two fields, "a"
                // and an empty one.
                chars.Add(sb.ToString());
            }

            // Copies the list into an array in order; i stops advancing at the last index, which
            // is where the loop ends anyway.
            string[] cs = new string[chars.Count];
            int i = 0;
            foreach (string s in chars)
            {
                cs[i] = s;
                if (i < chars.Count-1 )
                {
                    i++; 
               }
            }

            return cs;

     }

        public static void LogZipForgeEx(Exception ex)
        {
            // Writes to zfExceptions.log in the Personal special folder, creating the file on
            // first use and appending to it after that.
            string fil =  Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\zfExceptions.log";
            FileInfo f = new FileInfo(fil);
            StreamWriter sw;
            if (!f.Exists) sw = f.CreateText(); else sw = f.AppendText();
            sw.WriteLine("-=-=-=-=-=-=-=-=-=-=-=-=  " + DateTime.Now.ToString() + "  -=-=-=-=-=-=-=-=-=-=");
            sw.WriteLine("Message: " + ex.Message);
            sw.WriteLine("Source: " + ex.Source);
            sw.WriteLine("Stack: " + ex.StackTrace);
            // Up to two levels of inner exception are written, each as its full ToString text.
            if (ex.InnerException != null)
            {
                sw.WriteLine("InnerException: " + ex.InnerException.ToString());
                if (ex.InnerException.InnerException != null)
                    sw.WriteLine("InnerException.InnerException: " + ex.InnerException.InnerException.ToString());
            }
            sw.Dispose();
        }


        public static ZipForge CreateNewZipObject(string pw)
        {
            ZipForge zipFile = null;
            // A password of "NONE" in any letter case means no password, an empty one falls back
            // to vdbDataLayer.CRPW, and anything else is used as given; a null pw throws here,
            // before the try, so it is neither logged nor shown.
            pw = pw.ToUpper() == "NONE" ? "" : pw.ToString() == "" ? vdbDataLayer.CRPW.ToString() : pw.ToString();

            try
            {
                // Entries are stored with no compression, no path, no directories and no
                // recursion; existing files are always overwritten and read-only ones replaced.
                zipFile = new ZipForge();

                zipFile.CompressionLevel = ComponentAce.Compression.Archiver.CompressionLevel.None;
                zipFile.CompressionMode = 0;
                zipFile.Options.CreateDirs = false;
                zipFile.Options.Overwrite = ComponentAce.Compression.Archiver.OverwriteMode.Always;
                zipFile.Options.Recurse = false;
                zipFile.Options.ReplaceReadOnly = true;
                zipFile.Options.SetAttributes = false;
                zipFile.Options.StorePath = StorePathMode.NoPath;
                zipFile.SpanningMode = ComponentAce.Compression.Archiver.SpanningMode.None;
                zipFile.Password = pw.ToString();

                return zipFile;
            }
            catch (Exception ex)
            {
                // On failure the error is logged and shown to the user, and null is returned, so
                // callers must check for null before using the result.
                LogZipForgeEx(ex);
                DMICustomMessageBox.DMIMessageBox.Show("The system failed to create a necessary zip object.  Please contact support for assistance providing the " +
                    "contents of this message:  \n\n" + ex.Message.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                zipFile = null;
                return zipFile;
               
            }
        }

    }
}
