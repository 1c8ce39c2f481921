/*
 * Fills a caller-supplied DataTable from comma-separated text, read either line by line from a
 * plain file or extracted whole from a password-protected zip archive, and supplies the fixed
 * column layouts those tables are built from. Every loader maps fields to columns by position and
 * converts each field by the column's DataType, so the table's columns must exist (for example
 * from one of the CreateDT methods) before a load is called. Unless the caller asks for
 * variable-length rows, the first line is checked against the table by
 * CheckDataTableStructureWithCSVFileText before any row is added. There is no header line: the
 * checked first line is then loaded as an ordinary data row. The plain-file loader records its
 * position in the shared static counters iRowCounter and iColCounter, and failures to find, open
 * or validate a file are shown in message boxes with the table handed back as it was.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using ComponentAce.Compression.Archiver;
using ComponentAce.Compression.ZipForge;

namespace InterestNet
{
    /// <summary>
    /// Holds only static members, so the two public counters below are shared by every caller and
    /// overwritten by each plain-file load.
    /// </summary>
    static class LoadCSVDataFunc
    {
        /// <summary>
        /// 1-based number of the line the plain-file loader is working on: reset to 0, set to 1
        /// once the first line is read, then raised after every further ReadLine. When a row fails
        /// to convert it names that row; after a clean load of 3 lines it ends at 4, because the
        /// read that reaches end of file is counted too. The zip loaders never touch it.
        /// </summary>
        public static int iRowCounter;
        /// <summary>
        /// 1-based position of the column being filled in the current row of the plain-file loader.
        /// It is raised before the bounds check, so after a conversion failure it names the failing
        /// column, and for a row of 2 fields in a 4-column table it stops at 3, one past the last
        /// field present.
        /// </summary>
        public static int iColCounter;

        #region LoadCSVFileData methods
        /// <summary>
        /// Runs the strict plain-file load, passing false for bIsVariableLengthField so the first
        /// line must carry exactly one field per column and convert cleanly; it returns whatever
        /// the four-argument overload returns, which includes null after a conversion failure.
        /// </summary>
        public static DataTable LoadCSVFileData(System.Data.DataTable dt_LoadData, string strCSVLocation)
        {
            System.Data.DataTable functionReturnValue;
            System.Data.DataTable dt_Temp = new System.Data.DataTable();

            dt_Temp = LoadCSVFileData(dt_LoadData, strCSVLocation, false); //not a variable length field by default

            functionReturnValue = dt_Temp;
            return functionReturnValue;
        }

        /// <summary>
        /// Reads the file at strCSVLocation line by line and appends one row per line to
        /// dt_LoadData, which is also the return value. The same table object comes back unchanged
        /// when the file is missing, the table has no columns, the file can't be opened, the file
        /// is empty or the first line fails the check. Null comes back when any field fails to
        /// convert, although rows added before that point stay in the caller's table.
        /// </summary>
        public static System.Data.DataTable LoadCSVFileData(System.Data.DataTable dt_LoadData, string strCSVLocation, bool bIsVariableLengthField)
        {
            string strCSVText;
            System.IO.TextReader sr1 = null;
            System.Data.DataRow dr;
            bool bReturn;

            // Reset before the early returns, so a call that stops before reading anything leaves
            // the counter at 0.
            iRowCounter = 0;
            //check if file exists
            if (!System.IO.File.Exists(strCSVLocation))
            {
                MessageBox.Show("The CSV file selected does not exist in the specified path", "Cannot Locate File");
                // Returned unchanged, which is the same result an empty file gives; the message
                // box is the only sign of which case occurred.
                return dt_LoadData;
            }

            //check if DataTable is empty
            if (dt_LoadData.Columns.Count <= 0)
            {
                // Without columns the ordinal mapping below has nothing to fill, so the schema has
                // to be built before the load rather than inferred from the file.
                MessageBox.Show("An error occurred in loading the csv data.  Please contact Support.", "Error");
                return dt_LoadData;
            }

            // The StreamReader constructor opens the file; if another process holds a lock that
            // blocks reading, or the open fails for any other reason, the exception lands in the
            // catch below and the user gets the lock explanation.
            try
            {
                sr1 = new StreamReader(strCSVLocation);
            }
            catch
            {
                MessageBox.Show("The file selected cannot be accessed.  Most likely another process or application has a lock on the file." +
                    "  For example, if this is a file that was saved as a 'csv' from Microsoft Excel and is still open in that application, Excel is preventing access to it." +
                    "  Please make sure this is not the case and try again.", "Unable to Access File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // sr1 is still null here because the constructor threw before the assignment, so
                // the guard skips Dispose in that case.
                if (sr1 != null) { sr1.Dispose(); }
                return dt_LoadData;
            }

            // Read the first line
            strCSVText = sr1.ReadLine();

            // A null first line means the file is empty, answered by disposing the reader and
            // returning the table untouched. Otherwise the first line is validated, except in
            // variable-length mode, where rows may carry fewer fields than the table has columns
            // and no count check is made.
            if (strCSVText != null)
            {
                // Convert the object type to a String type.
                strCSVText = strCSVText.ToString();

                // Check the content of the CSV file, if it is an actual CSV file
                if (bIsVariableLengthField == false)
                {
                    // The check shows its own message on failure, so this path only releases the
                    // reader and returns the untouched table.
                    bReturn = CheckDataTableStructureWithCSVFileText(dt_LoadData, strCSVText);
                    if (bReturn == false)
                    {
                        sr1.Dispose();
                        return dt_LoadData;
                    }
                }
            }
            else
            {
                // Empty file: nothing is added and no message is shown.
                sr1.Dispose();
                return dt_LoadData;
            }
            // Counts the first line, which the loop below loads as row 1 after the check has
            // already read it.
            iRowCounter += 1;

            // Declare StringSplitOptions
            char[] delimiters = new char[] { ',' };
            // The split is a plain comma split with no quote awareness, so a quoted value that
            // contains a comma, such as "a,b", arrives as two fields and moves every later field
            // one column to the right.
            string[] splitStrCSVText;

            // Read the rest of the file.
            while (strCSVText != null && strCSVText != "")
            {
                // Split the CSV file content in a string array format
                splitStrCSVText = strCSVText.Split(delimiters);
                // Initialize the DataRow
                dr = dt_LoadData.NewRow();

                // Add the records in each row and column
                iColCounter = 0;
                // Fields are matched to columns by Ordinal, not by name. A row with fewer fields
                // than columns stops at the first missing field, leaving the remaining columns at
                // their default (DBNull unless the column sets a DefaultValue); fields beyond the
                // last column are ignored.
                foreach (DataColumn dc in dt_LoadData.Columns) {
                    iColCounter += 1;
                    if (dc.Ordinal >= splitStrCSVText.Length) { break; }
                    // Dispatch compares the full type name, so only String, Int32, Double and
                    // DateTime columns are filled; a column of any other type is left at its
                    // default for every row.
                    if (dc.DataType.ToString() == "System.String")
                    {
                        try
                        {
                            // A field that is exactly two double quotes is the explicit
                            // empty-string marker.
                            if (splitStrCSVText[dc.Ordinal].ToString() == "\"\"")
                            {
                                dr[dc.Ordinal] = "";
                            }
                            else if (splitStrCSVText[dc.Ordinal].Length > 0)
                            {
                                // Remove single quotes from the value
                                string v = splitStrCSVText[dc.Ordinal];
                                // Every single quote in the value is removed, not only outer ones,
                                // so it's becomes its. This runs before the double-quote test, so
                                // a field written as "'x'" still has its double quotes stripped
                                // and ends as x.
                                splitStrCSVText[dc.Ordinal] = v.Replace("'", "");

                                // The string has some quotes around it.  If it starts with a quote, and ends with a quote, take those off.
                                // Of course this assumes that the string itself doesn't start with a quote, nor does it end with one.  
                                // Fortunately, that should never be the case in this application.
                                if (splitStrCSVText[dc.Ordinal].Length > 2 && splitStrCSVText[dc.Ordinal].Substring(0, 1) == "\"" && splitStrCSVText[dc.Ordinal].Substring(splitStrCSVText[dc.Ordinal].Length - 1, 1) == "\"")
                                {
                                    // Wrapped value: the outer double quotes are cut off and the
                                    // inside kept as is, trailing spaces included, so "ab " (5
                                    // characters) becomes ab followed by a space.
                                    dr[dc.Ordinal] = splitStrCSVText[dc.Ordinal].Substring(1, splitStrCSVText[dc.Ordinal].Length - 2);
                                }
                                else
                                {
                                    // Values not wrapped in double quotes, and any value of two
                                    // characters or fewer, lose trailing whitespace only; leading
                                    // spaces are kept.
                                    dr[dc.Ordinal] = splitStrCSVText[dc.Ordinal].TrimEnd();
                                }
                            }
                            else
                            {
                                // Only an empty field reaches this branch, so the column receives
                                // an empty string rather than DBNull.
                                dr[dc.Ordinal] = splitStrCSVText[dc.Ordinal].TrimEnd();
                            }
                        }
                        catch
                        {
                            // Any exception while filling a string column ends the whole load: the
                            // reader is released and null is returned, while rows already added
                            // remain in the table object the caller passed in.
                            sr1.Dispose();
                            dt_LoadData = null;
                            return dt_LoadData;
                        }
                    }
                    else if (dc.DataType.ToString() == "System.Int32")
                    {
                        // A blank or whitespace-only field leaves the column at its default
                        // instead of failing, so empty numeric cells load as DBNull. Other text
                        // goes through Convert.ToInt32 under the current culture, and a value such
                        // as 3.5, or one outside the Int32 range, throws and ends the load with
                        // null.
                        if (splitStrCSVText[dc.Ordinal].Trim() != "")
                        {
                            try
                            {
                                dr[dc.Ordinal] = Convert.ToInt32(splitStrCSVText[dc.Ordinal]);
                            }
                            catch
                            {
                                sr1.Dispose();
                                dt_LoadData = null;
                                return dt_LoadData;
                            }
                        }
                    }
                    else if (dc.DataType.ToString() == "System.Double")
                    {
                        // Same blank-field rule as Int32; parsing follows the current culture's
                        // number format, so how a decimal point in the file is read depends on the
                        // machine's regional settings.
                        if (splitStrCSVText[dc.Ordinal].Trim() != "")
                        {
                            try
                            {
                                dr[dc.Ordinal] = Convert.ToDouble(splitStrCSVText[dc.Ordinal]);
                            }
                            catch
                            {
                                sr1.Dispose();
                                dt_LoadData = null;
                                return dt_LoadData;
                            }
                        }
                    }
                    else if (dc.DataType.ToString() == "System.DateTime")
                    {
                        // DateTime fields are parsed with Convert.ToDateTime under the current
                        // culture; none of the layouts built in this file has a DateTime column,
                        // since their date-named columns are Int32.
                        if (splitStrCSVText[dc.Ordinal].Trim() != "")
                        {
                            try
                            {
                                dr[dc.Ordinal] = Convert.ToDateTime(splitStrCSVText[dc.Ordinal]);
                            }
                            catch
                            {
                                sr1.Dispose();
                                dt_LoadData = null;
                                return dt_LoadData;
                            }
                        }
                    }
                }

                // Load the data row
                dt_LoadData.Rows.Add(dr);

                // The next line is read and counted before the loop condition is tested, which is
                // why iRowCounter ends one past the number of rows loaded.
                strCSVText = sr1.ReadLine();
                iRowCounter += 1;
                // End of file is mapped to an empty string, and the loop condition stops on any
                // empty line, so a blank line in the middle of the file also ends the load and the
                // lines after it are never read.
                if (strCSVText != null)
                {
                    strCSVText = strCSVText.ToString();
                }
                else
                {
                    strCSVText = "";
                }
            }

            // Normal exit; each early return above that follows a successful open disposes the
            // reader on its own path.
            sr1.Dispose();

            return dt_LoadData;
        }

        /// <summary>
        /// Zip counterpart of the two-argument loader: uppercases the entry name and runs the
        /// strict load, so the first extracted line must match the table exactly.
        /// </summary>
        public static System.Data.DataTable LoadCSVFileData(System.Data.DataTable dt_LoadData, string aZipFile, string aFile, string aPasswd)
        {
            System.Data.DataTable functionReturnValue;

            DataTable dt_Temp = new DataTable();
            dt_Temp = LoadCSVFileData(dt_LoadData, aZipFile, aFile.ToUpper(), aPasswd, false);  //not a variable length field by default

            functionReturnValue = dt_Temp;

            return functionReturnValue;
        }

        public static System.Data.DataTable LoadCSVFileData(System.Data.DataTable dt_LoadData, string aZipFile, string aFile, string aPasswd, bool bIsVariableLengthField)
        {
            // Lines are split on carriage returns only; line feeds are deleted first, so CRLF text
            // a,b\r\nc,d\r\n becomes a,b\rc,d\r and splits into a,b and c,d and a trailing empty
            // string, which stops the row loop.
            string[] stringSeparators = new string[] { "\r" };
            string[] lines = null;

            // We want to ensure the files are there before this.  You can also end up in situations where
            // The APP directory has been deleted for some reason and somebody tries to extract from a non-existant zip file.
            if (!System.IO.File.Exists(aZipFile))
            {
                MessageBox.Show("The file selected does not exist in the specified path", "Cannot Locate File");
                return dt_LoadData;
            }
            //check if DataTable is empty
            if (dt_LoadData.Columns.Count <= 0)
            {
                MessageBox.Show("An error occurred in loading the csv data.  Please contact Support.", "Error");
                return dt_LoadData;
            }

            ComponentAce.Compression.ZipForge.ZipForge Zip = null;
            // The password goes to DataUtil.CreateNewZipObject, and the result is checked for null
            // before any use.
            Zip = DataUtil.CreateNewZipObject(aPasswd);

            if(Zip == null)
            {
                MessageBox.Show("An error occurred in creating the zip object.  Please contact support for assistance.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return dt_LoadData;
            }

            
            Zip.FileName = aZipFile;
            Zip.InMemory = false;            

            int timesTried = 0;
            bool successfulOpen = false;

            // OpenArchive requests FileShare.None, an exclusive lock, which fails while another
            // process has the archive open. The loop makes up to 20 attempts one second apart, so
            // a busy archive can block the calling thread for about 20 seconds; the first success
            // sets successfulOpen and breaks out.
            while (timesTried < 20)
            {
                try
                {
                    Zip.OpenArchive(FileMode.Open, FileAccess.Read, FileShare.None);
                    successfulOpen = true;
                }
                catch
                {
                    timesTried++;
                    System.Threading.Thread.Sleep(1000);
                    continue;
                }
                break;
            }

            if (!successfulOpen)
            {
                // if we get down here and it's still not working, allow it to error out now.  This will hopefully
                // give us a little better feeback as to why the OpenArchive isn't working.
                try
                {
                    // After 20 failures a 21st attempt is made outside the loop so its exception
                    // reaches DataUtil.LogZipForgeEx; the user is then told the file couldn't be
                    // locked and the table comes back unchanged.
                    Zip.OpenArchive(FileMode.Open, FileAccess.Read, FileShare.None);
                }
                catch(Exception openZipException)
                {
                    DataUtil.LogZipForgeEx(openZipException);
                    Zip.CloseArchive();
                }
                
                MessageBox.Show("The file, " + aZipFile + ", could not be opened due to the inability to lock it.  Please contact support for assistance.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return dt_LoadData;
            }
            
            string strCSVText = null;
            try
            {
                // The entry name is uppercased before lookup, so callers may pass it in any case;
                // the whole entry lands in strCSVText and the archive is closed before any parsing
                // starts.
                Zip.ExtractToString(aFile.ToUpper(), out strCSVText);
                Zip.CloseArchive();
            }
            catch (Exception UnzipEx)
            {
                // Extraction errors are logged, shown with the exception text so the user can
                // report it, and answered with the unchanged table after the archive is closed.
                DataUtil.LogZipForgeEx(UnzipEx);
                MessageBox.Show("An error occurred in unzipping a file to memory.  Please contact support for assistance providing the contents of this message:" +
                    "\n\n" + UnzipEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Zip.CloseArchive();
                return dt_LoadData;
            }
            
            // Read a list of lines into array.
            if (strCSVText != null && strCSVText != "")
            {
                // The extracted text may contain "\n" characters, which cause issues down the road.  Clean all
                // of those out and then go forward with our normal functionality.
                string tempStrCSVText = strCSVText.Replace("\n", "");
                // StringSplitOptions.None keeps empty entries, so a blank line yields an empty
                // element that the row loop treats as the end of data.
                lines = tempStrCSVText.Split(stringSeparators, StringSplitOptions.None);
                strCSVText = null;
            }

            // Check if the lines has a list of values
            if (lines == null || lines.Length == 0 || lines[0] == null || lines[0] == "")
            {
                // Nothing usable was extracted (no text, or an empty first line), so the table is
                // returned unchanged with no message.
                return dt_LoadData;
            }

            bool bReturn;
            if (bIsVariableLengthField == false)
            {
                if (lines.Length > 0)
                {
                    // The first line gets the same count-and-conversion check as in the plain-file
                    // loader; the check shows its own message, so a false result just returns the
                    // table.
                    bReturn = CheckDataTableStructureWithCSVFileText(dt_LoadData, lines[0]);
                    if (bReturn == false)
                    {
                        return dt_LoadData;
                    }
                }
            }
            // Declare StringSplitOptions
            char[] delimiters = new char[] { ',' };

            // Loop the remaining lines
            string[] splitLines;
            DataRow dr;
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i] == null || lines[i] == "") { break; }

                splitLines = lines[i].Split(delimiters);
                // Initialize the DataRow
                dr = dt_LoadData.NewRow();

                // Add the records in each row and column
                for (int c = 0; c < dt_LoadData.Columns.Count; c++)
                {
                    // A row with fewer fields than columns leaves the rest at their defaults and
                    // extra fields are ignored; columns are addressed by index c, which equals
                    // their Ordinal.
                    if (c >= splitLines.Length) { break; }   // prevent error when index is out of bounds
                    // Unlike the plain-file loader, single quotes are kept and no trailing
                    // whitespace is trimmed; only the two-double-quote empty marker and
                    // surrounding double quotes are handled.
                    if (dt_LoadData.Columns[c].DataType.ToString() == "System.String")
                    {
                        if (splitLines[c].ToString() == "\"\"")
                        {
                            dr[c] = "";
                        }
                        else if (splitLines[c].Length > 0)
                        {
                            // The string has some quotes around it.  If it starts with a quote, and ends with a quote, take those off.
                            // Of course this assumes that the string itself doesn't start with a quote, nor does it end with one.  
                            // Fortunately, that should never be the case in this application.
                            if (splitLines[c].Length > 2 && splitLines[c].Substring(0, 1) == "\"" && splitLines[c].Substring(splitLines[c].Length - 1, 1) == "\"")
                            {
                                // Example: "abc" (5 characters) becomes abc; a value of two
                                // characters or fewer is never unwrapped.
                                dr[c] = splitLines[c].Substring(1, splitLines[c].Length - 2);
                            }
                            else
                            {
                                dr[c] = splitLines[c];
                            }
                        }
                        else
                        {
                            // Only an empty field reaches here, so the column receives an empty
                            // string.
                            dr[c] = splitLines[c];
                        }
                    }
                    else if (dt_LoadData.Columns[c].DataType.ToString() == "System.Int32")
                    {
                        // Only an exactly empty field is skipped; there is no Trim on this path,
                        // so a field of spaces goes to Convert.ToInt32, and any conversion
                        // exception propagates out of this method.
                        if (splitLines[c] !="")
                        {
                            dr[c] = Convert.ToInt32(splitLines[c]);
                        }
                    }
                    else if (dt_LoadData.Columns[c].DataType.ToString() == "System.Double")
                    {
                        // Same rule as the Int32 branch for Double and DateTime: an empty field
                        // keeps the default, anything else is parsed under the current culture and
                        // a parse exception leaves the method uncaught.
                        if (splitLines[c] != "")
                        {
                            dr[c] = Convert.ToDouble(splitLines[c]);
                        }
                    }
                    else if (dt_LoadData.Columns[c].DataType.ToString() == "System.DateTime")
                    {
                        if (splitLines[c] != "")
                        {
                            dr[c] = Convert.ToDateTime(splitLines[c]);
                        }
                    }
                }
                // Load the data row
                dt_LoadData.Rows.Add(dr);
            }
            return dt_LoadData;
        }

        //Centralizes extracting a file from a zip archive to a string.

        //There are some prevalent issues extracting files from a zip with ZipForge.NET.  If you're running the executable locally and invoke this
        //method, it works fine.  If that zip is on a server path (nearly identical issue to the one above with Load CSV), if may or may not work.
        //If it fails, this method will retry up to 20 times, and will then log the failure and return an empty string.
        //This method is intended to be the centralized extraction point for InterestNet extracting zip data to a string.  If problems arise, this is the place to look.
        public static string LoadFileInZipToString(string aZipFile, string aFile, string aPasswd, bool bIsVariableLengthField, bool suppressMessages)
        {

            // Returns the extracted text of aFile from aZipFile with its line endings intact, or a
            // status string: an empty string for a missing archive, a null zip object, an archive
            // that couldn't be locked after the retries or an extraction error, and PW when the
            // extraction error message mentions an incorrect password or an unsupported
            // compression format. suppressMessages hides every message box, while zip exceptions
            // are still passed to DataUtil.LogZipForgeEx.
            if (!System.IO.File.Exists(aZipFile))
            {
                if (!suppressMessages)
                {
                    MessageBox.Show("The file selected does not exist in the specified path", "Cannot Locate File");
                }
                return "";
            }
            
            ComponentAce.Compression.ZipForge.ZipForge Zip = null;
            Zip = DataUtil.CreateNewZipObject(aPasswd);

            if(Zip == null)
            {
                if (!suppressMessages)
                {
                    MessageBox.Show("An error occurred in creating the zip object.  Please contact support for assistance.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                return "";
            }

            
            Zip.FileName = aZipFile;
            Zip.InMemory = false;

            int timesTried = 0;
            bool successfulOpen = false;

            // Same exclusive-lock retry as the zip CSV loader: up to 20 attempts one second apart,
            // then a 21st attempt outside the loop so its exception can be logged.
            while (timesTried < 20)
            {
                try
                {
                    Zip.OpenArchive(FileMode.Open, FileAccess.Read, FileShare.None);
                    successfulOpen = true;
                }
                catch
                {
                    timesTried++;
                    System.Threading.Thread.Sleep(1000);
                    continue;
                }
                break;
            }

            if (!successfulOpen)
            {
                // if we get down here and it's still not working, allow it to error out now.  This will hopefully
                // give us a little better feeback as to why the OpenArchive isn't working.
                try
                {
                    Zip.OpenArchive(FileMode.Open, FileAccess.Read, FileShare.None);
                }
                catch(Exception openZipException)
                {
                    DataUtil.LogZipForgeEx(openZipException);
                    Zip.CloseArchive();
                }
                
                if (!suppressMessages)
                {
                    MessageBox.Show("The file, " + aZipFile + ", could not be opened due to the inability to lock it.  Please contact support for assistance.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                return ""; 
            }
            
            string strCSVText = null;
            try
            {
                // The entry name is uppercased here too; on success the archive is closed and the
                // text returned without the line-feed removal the CSV loader applies.
                Zip.ExtractToString(aFile.ToUpper(), out strCSVText);
                Zip.CloseArchive();
            }
            catch (Exception UnzipEx)
            {
                DataUtil.LogZipForgeEx(UnzipEx);
                if (!suppressMessages)
                {
                    MessageBox.Show("An error occurred in unzipping a file to memory.  Please contact support for assistance providing the contents of this message:" +
                        "\n\n" + UnzipEx.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                Zip.CloseArchive();

                // Both sides are uppercased so the match ignores case; either phrase yields the PW
                // sentinel, which sets a password or format failure apart from the other failures
                // that return an empty string.
                if (UnzipEx.Message.ToUpper().Contains("INCORRECT PASSWORD") || UnzipEx.Message.ToUpper().Contains("unsupported compression format".ToUpper()))
                {
                    //indicate the database is corrupt
                    return "PW";
                }
                else
                {
                    return "";
                }
            }

            return strCSVText;
        }
        #endregion

        #region "Private Methods"

        /// <summary>
        /// Validates one CSV line against the schema: the comma-split field count must equal the
        /// column count exactly, and each field must convert to its column's type by being assigned
        /// into a scratch row. The scratch row comes from NewRow and is never added, so the table
        /// is unchanged whichever way this returns. Returns true on success; on the first mismatch
        /// it shows a message and returns false.
        /// </summary>
        private static bool CheckDataTableStructureWithCSVFileText(System.Data.DataTable dt_LoadTable, string strCSVText)
        {
            string[] arrSplitStrCSVText;

            // Split the CSV file content in a string array format
            char[] delimiters = new char[] { ',' };
            arrSplitStrCSVText = strCSVText.Split(delimiters);

            // Verify if the values in rows is match with the number of source DataTable columns
            if (arrSplitStrCSVText.Length != dt_LoadTable.Columns.Count)
            {
                MessageBox.Show("Unable to load data to the DataTable. The table structure does not match the CSV file content.  Please contact support.", "Load Error");
                return false;
            }

            // Initialize the DataRow
            DataRow dr = dt_LoadTable.NewRow();

            // Add the records in each row and column
            string X;
            foreach (DataColumn dc in dt_LoadTable.Columns)
            {
                try
                {
                    if (dc.DataType.ToString() == "System.String")
                    {
                        // Only the explicit empty marker and surrounding double quotes are handled
                        // here; single quotes are kept, as in the zip loader, whereas the
                        // plain-file loader removes them when it loads the same line.
                        X = arrSplitStrCSVText[dc.Ordinal];
                        if (X != "")
                        {
                            if (X == "\"\"")
                            {
                                X = "";
                            }
                            else if (X.Length > 2 && X.Substring(0, 1) == "\"" && X.Substring(X.Length - 1, 1) == "\"")
                            {
                                X = X.Substring(1, X.Length - 2);
                            }
                        }
                        dr[dc.Ordinal] = X;

                    }
                    else if (dc.DataType.ToString() == "System.Int32")
                    {
                        // Unlike the loaders, empty numeric fields are not skipped:
                        // Convert.ToInt32 on an empty string throws, so a first line with a blank
                        // Int32, Double or DateTime cell fails the check even though the same cell
                        // loads as DBNull on later lines in the plain-file loader.
                        dr[dc.Ordinal] = Convert.ToInt32(arrSplitStrCSVText[dc.Ordinal]);
                    }
                    else if (dc.DataType.ToString() == "System.Double")
                    {
                        dr[dc.Ordinal] = Convert.ToDouble(arrSplitStrCSVText[dc.Ordinal]);
                    }
                    else if (dc.DataType.ToString() == "System.DateTime")
                    {
                        dr[dc.Ordinal] = Convert.ToDateTime(arrSplitStrCSVText[dc.Ordinal]);
                    }
                }
                catch (Exception ex)
                {
                    // The failure goes to the trace and to DataUtil.TraceWrite as well as to the
                    // user, and the check stops at the first failing column.
                    Trace.Write(ex.Message + "..." + ex.StackTrace);
                    MessageBox.Show("Unable to load data to the DataTable. The table structure does not match the CSV file content.  Please contact support for assistance.", "Error");
                    DataUtil.TraceWrite(ex);
                    return false;
                }
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Each CreateDT method returns a new, empty table whose column order is the field order
        /// the matching CSV must follow, since the loaders fill columns by position. This one has
        /// four Int32 columns: ModNo, C_code, dCompound and JurCD.
        /// </summary>
        public static DataTable CreateDTMod_Info()
        {
            DataTable dt_Work = new DataTable();
            DataColumn dcol;

            // Type.GetType with the full name of a core type returns the same Type as typeof(int),
            // so DataType.ToString() yields exactly the System.Int32 text the loaders compare
            // against.
            dcol = new DataColumn("ModNo", System.Type.GetType("System.Int32"));
            DataColumn dcol1;
            dcol1 = new DataColumn("C_code", Type.GetType("System.Int32"));
            DataColumn dcol2;
            dcol2 = new DataColumn("dCompound", Type.GetType("System.Int32"));
            DataColumn dcol3;
            dcol3 = new DataColumn("JurCD", Type.GetType("System.Int32"));

            // Add Columns to the DataTable
            dt_Work.Columns.Add(dcol);
            // Ordinals follow the order of the Add calls, so ModNo is 0 and takes the first CSV
            // field, and JurCD is 3 and takes the fourth.
            dt_Work.Columns.Add(dcol1);
            dt_Work.Columns.Add(dcol2);
            dt_Work.Columns.Add(dcol3);

            return dt_Work;
        }

        /// <summary>
        /// Three columns with a String in the middle: the PassFail field goes through the loaders'
        /// quote handling, while the Int32 fields on either side are parsed as numbers.
        /// </summary>
        public static DataTable CreateDTSum_Test()
        {
            DataTable dt_Work = new DataTable();
            DataColumn dcol;

            dcol = new DataColumn("ModNo", System.Type.GetType("System.Int32"));
            DataColumn dcol1;
            dcol1 = new DataColumn("PassFail", Type.GetType("System.String"));
            DataColumn dcol2;
            dcol2 = new DataColumn("JurCD", System.Type.GetType("System.Int32"));

            // Add Columns to the DataTable
            dt_Work.Columns.Add(dcol);
            dt_Work.Columns.Add(dcol1);
            dt_Work.Columns.Add(dcol2);

            return dt_Work;
        }

        /// <summary>
        /// 25 columns. The date-named columns (Date, Start_Date, Rev_Date) are Int32, so dates must
        /// appear in the CSV as plain integers, and text with separators fails Convert.ToInt32; the
        /// balances and amounts are Double and JurCD is last.
        /// </summary>
        public static DataTable CreateDTTran_Res()
        {
            DataTable dt_Work = new DataTable();
            DataColumn dcol;

            dcol = new DataColumn("RunSet", System.Type.GetType("System.Int32"));
            DataColumn dcol1;
            dcol1 = new DataColumn("App_Buck", Type.GetType("System.Int32"));
            DataColumn dcol2;
            dcol2 = new DataColumn("Date", Type.GetType("System.Int32"));
            DataColumn dcol3;
            dcol3 = new DataColumn("Start_Date", Type.GetType("System.Int32"));
            DataColumn dcol4;
            dcol4 = new DataColumn("Rev_Date", Type.GetType("System.Int32"));
            DataColumn dcol5;
            dcol5 = new DataColumn("Open_Bal", Type.GetType("System.Double"));
            DataColumn dcol6;
            dcol6 = new DataColumn("App_Event", Type.GetType("System.Double"));
            DataColumn dcol7;
            dcol7 = new DataColumn("Equal_Adj", Type.GetType("System.Double"));
            DataColumn dcol8;
            dcol8 = new DataColumn("App_Blk", Type.GetType("System.Double"));
            DataColumn dcol9;
            dcol9 = new DataColumn("Int_Bal", Type.GetType("System.Double"));
            DataColumn dcol10;
            dcol10 = new DataColumn("Int_Fact", Type.GetType("System.Double"));
            DataColumn dcol11;
            dcol11 = new DataColumn("Fact_Code", Type.GetType("System.Int32"));
            DataColumn dcol12;
            dcol12 = new DataColumn("New_Int", Type.GetType("System.Double"));
            DataColumn dcol13;
            dcol13 = new DataColumn("App_Amount", Type.GetType("System.Double"));
            DataColumn dcol14;
            dcol14 = new DataColumn("Close_Bal", Type.GetType("System.Double"));
            DataColumn dcol15;
            dcol15 = new DataColumn("C_App_Evnt", Type.GetType("System.Double"));
            DataColumn dcol16;
            dcol16 = new DataColumn("C_Adj_Bal", Type.GetType("System.Double"));
            DataColumn dcol17;
            dcol17 = new DataColumn("C_Adj_Thrs", Type.GetType("System.Double"));
            DataColumn dcol18;
            dcol18 = new DataColumn("C_P_N_Evnt", Type.GetType("System.Double"));
            DataColumn dcol19;
            dcol19 = new DataColumn("C_Eql_Adj", Type.GetType("System.Double"));
            DataColumn dcol20;
            dcol20 = new DataColumn("C_App_Blk", Type.GetType("System.Double"));
            DataColumn dcol21;
            dcol21 = new DataColumn("C_App_Blk2", Type.GetType("System.Double"));
            DataColumn dcol22;
            dcol22 = new DataColumn("Bal_0", Type.GetType("System.Double"));
            DataColumn dcol23;
            dcol23 = new DataColumn("Apply", Type.GetType("System.Double"));
            DataColumn dcol24;
            dcol24 = new DataColumn("JurCD", Type.GetType("System.Int32"));

            // Add Columns to the DataTable
            dt_Work.Columns.Add(dcol);
            dt_Work.Columns.Add(dcol1);
            dt_Work.Columns.Add(dcol2);
            dt_Work.Columns.Add(dcol3);
            dt_Work.Columns.Add(dcol4);
            dt_Work.Columns.Add(dcol5);
            dt_Work.Columns.Add(dcol6);
            dt_Work.Columns.Add(dcol7);
            dt_Work.Columns.Add(dcol8);
            dt_Work.Columns.Add(dcol9);
            dt_Work.Columns.Add(dcol10);
            dt_Work.Columns.Add(dcol11);
            dt_Work.Columns.Add(dcol12);
            dt_Work.Columns.Add(dcol13);
            dt_Work.Columns.Add(dcol14);
            dt_Work.Columns.Add(dcol15);
            dt_Work.Columns.Add(dcol16);
            dt_Work.Columns.Add(dcol17);
            dt_Work.Columns.Add(dcol18);
            dt_Work.Columns.Add(dcol19);
            dt_Work.Columns.Add(dcol20);
            dt_Work.Columns.Add(dcol21);
            dt_Work.Columns.Add(dcol22);
            dt_Work.Columns.Add(dcol23);
            dt_Work.Columns.Add(dcol24);

            return dt_Work;
        }

        /// <summary>
        /// Nine columns: ModNo first, JurCD last and seven Double values between them, so a line
        /// needs exactly nine comma-separated fields to pass the structure check.
        /// </summary>
        public static DataTable CreateDTTran_Sum()
        {
            DataTable dt_Work = new DataTable();
            DataColumn dcol;

            dcol = new DataColumn("ModNo", Type.GetType("System.Int32"));
            DataColumn dcol1;
            dcol1 = new DataColumn("Res_Princ", Type.GetType("System.Double"));
            DataColumn dcol2;
            dcol2 = new DataColumn("Res_Inter", Type.GetType("System.Double"));
            DataColumn dcol3;
            dcol3 = new DataColumn("Res_Net", Type.GetType("System.Double"));
            DataColumn dcol4;
            dcol4 = new DataColumn("T_901", Type.GetType("System.Double"));
            DataColumn dcol5;
            dcol5 = new DataColumn("T_902", Type.GetType("System.Double"));
            DataColumn dcol6;
            dcol6 = new DataColumn("R_901", Type.GetType("System.Double"));
            DataColumn dcol7;
            dcol7 = new DataColumn("R_902", Type.GetType("System.Double"));
            DataColumn dcol8;
            dcol8 = new DataColumn("JurCD", Type.GetType("System.Int32"));

            // Add Columns to the DataTable
            dt_Work.Columns.Add(dcol);
            dt_Work.Columns.Add(dcol1);
            dt_Work.Columns.Add(dcol2);
            dt_Work.Columns.Add(dcol3);
            dt_Work.Columns.Add(dcol4);
            dt_Work.Columns.Add(dcol5);
            dt_Work.Columns.Add(dcol6);
            dt_Work.Columns.Add(dcol7);
            dt_Work.Columns.Add(dcol8);

            return dt_Work;
        }

        /// <summary>
        /// Ten columns, all Int32 except Amount at ordinal 7; Date and Int_Rv_Dat are integers like
        /// the other date columns in these layouts.
        /// </summary>
        public static DataTable CreateDTTranTest()
        {
            DataTable dt_Work = new DataTable();
            DataColumn dcol;

            dcol = new DataColumn("TxnNo", Type.GetType("System.Int32"));
            DataColumn dcol1;
            dcol1 = new DataColumn("ModNo", Type.GetType("System.Int32"));
            DataColumn dcol2;
            dcol2 = new DataColumn("Date", Type.GetType("System.Int32"));
            DataColumn dcol3;
            dcol3 = new DataColumn("Tran_Type", Type.GetType("System.Int32"));
            DataColumn dcol4;
            dcol4 = new DataColumn("Tran_Code", Type.GetType("System.Int32"));
            DataColumn dcol5;
            dcol5 = new DataColumn("Spec_Code", Type.GetType("System.Int32"));
            DataColumn dcol6;
            dcol6 = new DataColumn("Comp_Type", Type.GetType("System.Int32"));
            DataColumn dcol7;
            dcol7 = new DataColumn("Amount", Type.GetType("System.Double"));
            DataColumn dcol8;
            dcol8 = new DataColumn("Int_Rv_Dat", Type.GetType("System.Int32"));
            DataColumn dcol9;
            dcol9 = new DataColumn("JurCD", Type.GetType("System.Int32"));

            // Add Columns to the DataTable
            dt_Work.Columns.Add(dcol);
            dt_Work.Columns.Add(dcol1);
            dt_Work.Columns.Add(dcol2);
            dt_Work.Columns.Add(dcol3);
            dt_Work.Columns.Add(dcol4);
            dt_Work.Columns.Add(dcol5);
            dt_Work.Columns.Add(dcol6);
            dt_Work.Columns.Add(dcol7);
            dt_Work.Columns.Add(dcol8);
            dt_Work.Columns.Add(dcol9);

            return dt_Work;
        }

        /// <summary>
        /// Sixteen columns. Ordinals 0 to 8, up to Susp_Code, are Int32 except Amount at ordinal 3;
        /// Move_ID through Ben_Amt (ordinals 9 to 14) are Double, so those fields may carry a
        /// decimal part; JurCD is last.
        /// </summary>
        public static DataTable CreateDTMoves()
        {
            DataTable dt_Work = new DataTable();
            DataColumn dcol;

            dcol = new DataColumn("Move_Type", System.Type.GetType("System.Int32"));
            DataColumn dcol1;
            dcol1 = new DataColumn("Tran_Cnt", Type.GetType("System.Int32"));
            DataColumn dcol2;
            dcol2 = new DataColumn("ModNo", Type.GetType("System.Int32"));
            DataColumn dcol3;
            dcol3 = new DataColumn("Amount", Type.GetType("System.Double"));
            DataColumn dcol4;
            dcol4 = new DataColumn("Adj_Date", Type.GetType("System.Int32"));
            DataColumn dcol5;
            dcol5 = new DataColumn("Blk_Date", Type.GetType("System.Int32"));
            DataColumn dcol6;
            dcol6 = new DataColumn("Tran_Type", Type.GetType("System.Int32"));
            DataColumn dcol7;
            dcol7 = new DataColumn("Tran_Code", Type.GetType("System.Int32"));
            DataColumn dcol8;
            dcol8 = new DataColumn("Susp_Code", Type.GetType("System.Int32"));
            DataColumn dcol9;
            dcol9 = new DataColumn("Move_ID", Type.GetType("System.Double"));
            DataColumn dcol10;
            dcol10 = new DataColumn("Move_No", Type.GetType("System.Double"));
            DataColumn dcol11;
            dcol11 = new DataColumn("Cons_1", Type.GetType("System.Double"));
            DataColumn dcol12;
            dcol12 = new DataColumn("Cons_2", Type.GetType("System.Double"));
            DataColumn dcol13;
            dcol13 = new DataColumn("Cons_Tag", Type.GetType("System.Double"));
            DataColumn dcol14;
            dcol14 = new DataColumn("Ben_Amt", Type.GetType("System.Double"));
            DataColumn dcol15;
            dcol15 = new DataColumn("JurCD", Type.GetType("System.Int32"));

            // Add Columns to the DataTable
            dt_Work.Columns.Add(dcol);
            dt_Work.Columns.Add(dcol1);
            dt_Work.Columns.Add(dcol2);
            dt_Work.Columns.Add(dcol3);
            dt_Work.Columns.Add(dcol4);
            dt_Work.Columns.Add(dcol5);
            dt_Work.Columns.Add(dcol6);
            dt_Work.Columns.Add(dcol7);
            dt_Work.Columns.Add(dcol8);
            dt_Work.Columns.Add(dcol9);
            dt_Work.Columns.Add(dcol10);
            dt_Work.Columns.Add(dcol11);
            dt_Work.Columns.Add(dcol12);
            dt_Work.Columns.Add(dcol13);
            dt_Work.Columns.Add(dcol14);
            dt_Work.Columns.Add(dcol15);

            return dt_Work;
        }

        /// <summary>
        /// Seven columns: RunSet, Int_Date and Code as Int32, then Amount and Close_Bal as Double,
        /// then Rev_Date and JurCD as Int32.
        /// </summary>
        public static DataTable CreateDTTranData()
        {
            DataTable dt_Work = new DataTable();
            DataColumn dcol;

            dcol = new DataColumn("RunSet", System.Type.GetType("System.Int32"));
            DataColumn dcol1;
            dcol1 = new DataColumn("Int_Date", Type.GetType("System.Int32"));
            DataColumn dcol2;
            dcol2 = new DataColumn("Code", Type.GetType("System.Int32"));
            DataColumn dcol3;
            dcol3 = new DataColumn("Amount", Type.GetType("System.Double"));
            DataColumn dcol4;
            dcol4 = new DataColumn("Close_Bal", Type.GetType("System.Double"));
            DataColumn dcol5;
            dcol5 = new DataColumn("Rev_Date", Type.GetType("System.Int32"));
            DataColumn dcol6;
            dcol6 = new DataColumn("JurCD", Type.GetType("System.Int32"));

            // Add Columns to the DataTable
            dt_Work.Columns.Add(dcol);
            dt_Work.Columns.Add(dcol1);
            dt_Work.Columns.Add(dcol2);
            dt_Work.Columns.Add(dcol3);
            dt_Work.Columns.Add(dcol4);
            dt_Work.Columns.Add(dcol5);
            dt_Work.Columns.Add(dcol6);

            return dt_Work;
        }

        /// <summary>
        /// Thirteen columns: five Int32 columns from RunSet to Jul_Date, seven Double factor
        /// columns from Fact_Debit to Fact_SGatt, then JurCD.
        /// </summary>
        public static DataTable CreateDTTranFact()
        {
            DataTable dt_Work = new DataTable();
            DataColumn dcol;

            dcol = new DataColumn("RunSet", System.Type.GetType("System.Int32"));
            DataColumn dcol1;
            dcol1 = new DataColumn("BreakCode", Type.GetType("System.Int32"));
            DataColumn dcol2;
            dcol2 = new DataColumn("Est_Code", Type.GetType("System.Int32"));
            DataColumn dcol3;
            dcol3 = new DataColumn("Greg_Date", Type.GetType("System.Int32"));
            DataColumn dcol4;
            dcol4 = new DataColumn("Jul_Date", Type.GetType("System.Int32"));
            DataColumn dcol5;
            dcol5 = new DataColumn("Fact_Debit", Type.GetType("System.Double"));
            DataColumn dcol6;
            dcol6 = new DataColumn("Fact_Hot", Type.GetType("System.Double"));
            DataColumn dcol7;
            dcol7 = new DataColumn("Fact_Cred", Type.GetType("System.Double"));
            DataColumn dcol8;
            dcol8 = new DataColumn("Fact_Gatt", Type.GetType("System.Double"));
            DataColumn dcol9;
            dcol9 = new DataColumn("Fact_Mot", Type.GetType("System.Double"));
            DataColumn dcol10;
            dcol10 = new DataColumn("Fact_mt_ht", Type.GetType("System.Double"));
            DataColumn dcol11;
            dcol11 = new DataColumn("Fact_SGatt", Type.GetType("System.Double"));
            DataColumn dcol12;
            dcol12 = new DataColumn("JurCD", Type.GetType("System.Int32"));

            // Add Columns to the DataTable
            dt_Work.Columns.Add(dcol);
            dt_Work.Columns.Add(dcol1);
            dt_Work.Columns.Add(dcol2);
            dt_Work.Columns.Add(dcol3);
            dt_Work.Columns.Add(dcol4);
            dt_Work.Columns.Add(dcol5);
            dt_Work.Columns.Add(dcol6);
            dt_Work.Columns.Add(dcol7);
            dt_Work.Columns.Add(dcol8);
            dt_Work.Columns.Add(dcol9);
            dt_Work.Columns.Add(dcol10);
            dt_Work.Columns.Add(dcol11);
            dt_Work.Columns.Add(dcol12);

            return dt_Work;
        }

        /// <summary>
        /// The widest layout, 38 columns. Ordinals 0 to 15 are Int32; ordinals 16 to 35 are 20
        /// Double columns in Rate, Fact and Cum_Fact triples for 1 to 6 followed by Fact_7 and
        /// Cum_Fact_7; Load_Code and JurCD close the row as Int32.
        /// </summary>
        public static DataTable CreateDTTR_Fact()
        {
            DataTable dt_Work = new DataTable();
            DataColumn dcol;

            dcol = new DataColumn("RunSet", System.Type.GetType("System.Int32"));
            DataColumn dcol1;
            dcol1 = new DataColumn("TestFlag", Type.GetType("System.Int32"));
            DataColumn dcol2;
            dcol2 = new DataColumn("TestCode", Type.GetType("System.Int32"));
            DataColumn dcol3;
            dcol3 = new DataColumn("CompCD_OP", Type.GetType("System.Int32"));
            DataColumn dcol4;
            dcol4 = new DataColumn("BreakCode", Type.GetType("System.Int32"));
            DataColumn dcol5;
            dcol5 = new DataColumn("Est_Code", Type.GetType("System.Int32"));
            DataColumn dcol6;
            dcol6 = new DataColumn("From_Date", Type.GetType("System.Int32"));
            DataColumn dcol7;
            dcol7 = new DataColumn("To_Date", Type.GetType("System.Int32"));
            DataColumn dcol8;
            dcol8 = new DataColumn("From_Jul", Type.GetType("System.Int32"));
            DataColumn dcol9;
            dcol9 = new DataColumn("To_Jul", Type.GetType("System.Int32"));
            DataColumn dcol10;
            dcol10 = new DataColumn("Old_Yrs", Type.GetType("System.Int32"));
            DataColumn dcol11;
            dcol11 = new DataColumn("Old_Months", Type.GetType("System.Int32"));
            DataColumn dcol12;
            dcol12 = new DataColumn("Old_Days", Type.GetType("System.Int32"));
            DataColumn dcol13;
            dcol13 = new DataColumn("No_Days", Type.GetType("System.Int32"));
            DataColumn dcol14;
            dcol14 = new DataColumn("No_YrDays", Type.GetType("System.Int32"));
            DataColumn dcol15;
            dcol15 = new DataColumn("Break_YN", Type.GetType("System.Int32"));
            DataColumn dcol16;
            dcol16 = new DataColumn("Rate_1", Type.GetType("System.Double"));
            DataColumn dcol17;
            dcol17 = new DataColumn("Fact_1", Type.GetType("System.Double"));
            DataColumn dcol18;
            dcol18 = new DataColumn("Cum_Fact_1", Type.GetType("System.Double"));
            DataColumn dcol19;
            dcol19 = new DataColumn("Rate_2", Type.GetType("System.Double"));
            DataColumn dcol20;
            dcol20 = new DataColumn("Fact_2", Type.GetType("System.Double"));
            DataColumn dcol21;
            dcol21 = new DataColumn("Cum_Fact_2", Type.GetType("System.Double"));
            DataColumn dcol22;
            dcol22 = new DataColumn("Rate_3", Type.GetType("System.Double"));
            DataColumn dcol23;
            dcol23 = new DataColumn("Fact_3", Type.GetType("System.Double"));
            DataColumn dcol24;
            dcol24 = new DataColumn("Cum_Fact_3", Type.GetType("System.Double"));
            DataColumn dcol25;
            dcol25 = new DataColumn("Rate_4", Type.GetType("System.Double"));
            DataColumn dcol26;
            dcol26 = new DataColumn("Fact_4", Type.GetType("System.Double"));
            DataColumn dcol27;
            dcol27 = new DataColumn("Cum_Fact_4", Type.GetType("System.Double"));
            DataColumn dcol28;
            dcol28 = new DataColumn("Rate_5", Type.GetType("System.Double"));
            DataColumn dcol29;
            dcol29 = new DataColumn("Fact_5", Type.GetType("System.Double"));
            DataColumn dcol30;
            dcol30 = new DataColumn("Cum_Fact_5", Type.GetType("System.Double"));
            DataColumn dcol31;
            dcol31 = new DataColumn("Rate_6", Type.GetType("System.Double"));
            DataColumn dcol32;
            dcol32 = new DataColumn("Fact_6", Type.GetType("System.Double"));
            DataColumn dcol33;
            dcol33 = new DataColumn("Cum_Fact_6", Type.GetType("System.Double"));
            DataColumn dcol34;
            dcol34 = new DataColumn("Fact_7", Type.GetType("System.Double"));
            DataColumn dcol35;
            dcol35 = new DataColumn("Cum_Fact_7", Type.GetType("System.Double"));
            DataColumn dcol36;
            dcol36 = new DataColumn("Load_Code", Type.GetType("System.Int32"));
            DataColumn dcol37;
            dcol37 = new DataColumn("JurCD", Type.GetType("System.Int32"));


            // Add Columns to the DataTable
            dt_Work.Columns.Add(dcol);
            dt_Work.Columns.Add(dcol1);
            dt_Work.Columns.Add(dcol2);
            dt_Work.Columns.Add(dcol3);
            dt_Work.Columns.Add(dcol4);
            dt_Work.Columns.Add(dcol5);
            dt_Work.Columns.Add(dcol6);
            dt_Work.Columns.Add(dcol7);
            dt_Work.Columns.Add(dcol8);
            dt_Work.Columns.Add(dcol9);
            dt_Work.Columns.Add(dcol10);
            dt_Work.Columns.Add(dcol11);
            dt_Work.Columns.Add(dcol12);
            dt_Work.Columns.Add(dcol13);
            dt_Work.Columns.Add(dcol14);
            dt_Work.Columns.Add(dcol15);
            dt_Work.Columns.Add(dcol16);
            dt_Work.Columns.Add(dcol17);
            dt_Work.Columns.Add(dcol18);
            dt_Work.Columns.Add(dcol19);
            dt_Work.Columns.Add(dcol20);
            dt_Work.Columns.Add(dcol21);
            dt_Work.Columns.Add(dcol22);
            dt_Work.Columns.Add(dcol23);
            dt_Work.Columns.Add(dcol24);
            dt_Work.Columns.Add(dcol25);
            dt_Work.Columns.Add(dcol26);
            dt_Work.Columns.Add(dcol27);
            dt_Work.Columns.Add(dcol28);
            dt_Work.Columns.Add(dcol29);
            dt_Work.Columns.Add(dcol30);
            dt_Work.Columns.Add(dcol31);
            dt_Work.Columns.Add(dcol32);
            dt_Work.Columns.Add(dcol33);
            dt_Work.Columns.Add(dcol34);
            dt_Work.Columns.Add(dcol35);
            dt_Work.Columns.Add(dcol36);
            dt_Work.Columns.Add(dcol37);

            return dt_Work;
        }

        /// <summary>
        /// Ten columns, all Int32 except Amount at ordinal 3, with JurCD last.
        /// </summary>
        public static DataTable CreateDTPositions()
        {
            DataTable dt_Work = new DataTable();
            DataColumn dcol;

            dcol = new DataColumn("Module", System.Type.GetType("System.Int32"));
            DataColumn dcol1;
            dcol1 = new DataColumn("Date", Type.GetType("System.Int32"));
            DataColumn dcol2;
            dcol2 = new DataColumn("Posit_Code", Type.GetType("System.Int32"));
            DataColumn dcol3;
            dcol3 = new DataColumn("Amount", Type.GetType("System.Double"));
            DataColumn dcol4;
            dcol4 = new DataColumn("Gatt_Flg", Type.GetType("System.Int32"));
            DataColumn dcol5;
            dcol5 = new DataColumn("Hot_Flg", Type.GetType("System.Int32"));
            DataColumn dcol6;
            dcol6 = new DataColumn("Nett_Order", Type.GetType("System.Int32"));
            DataColumn dcol7;
            dcol7 = new DataColumn("OffStAdjFl", Type.GetType("System.Int32"));
            DataColumn dcol8;
            dcol8 = new DataColumn("NetType", Type.GetType("System.Int32"));
            DataColumn dcol9;
            dcol9 = new DataColumn("JurCD", Type.GetType("System.Int32"));

            // Add Columns to the DataTable
            dt_Work.Columns.Add(dcol);
            dt_Work.Columns.Add(dcol1);
            dt_Work.Columns.Add(dcol2);
            dt_Work.Columns.Add(dcol3);
            dt_Work.Columns.Add(dcol4);
            dt_Work.Columns.Add(dcol5);
            dt_Work.Columns.Add(dcol6);
            dt_Work.Columns.Add(dcol7);
            dt_Work.Columns.Add(dcol8);
            dt_Work.Columns.Add(dcol9);

            return dt_Work;
        }

        /// <summary>
        /// Four columns and the only layout in this class with JurCD first (ordinal 0), followed by
        /// Date as Int32 and the Double PosFact and NegFact, so CSV fields must come in that order.
        /// </summary>
        public static DataTable CreateDTAllocFactors()
        {

            DataTable dt_Work = new DataTable();
            DataColumn dcol;

            dcol = new DataColumn("JurCD", System.Type.GetType("System.Int32"));
            DataColumn dcol1;
            dcol1 = new DataColumn("Date", Type.GetType("System.Int32"));
            DataColumn dcol2;
            dcol2 = new DataColumn("PosFact", Type.GetType("System.Double"));
            DataColumn dcol3;
            dcol3 = new DataColumn("NegFact", Type.GetType("System.Double"));

            // Add Columns to the DataTable
            dt_Work.Columns.Add(dcol);
            dt_Work.Columns.Add(dcol1);
            dt_Work.Columns.Add(dcol2);
            dt_Work.Columns.Add(dcol3);

            return dt_Work;
        }
    }
}
