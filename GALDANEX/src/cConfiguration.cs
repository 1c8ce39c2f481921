/*
 * Holds the program's user settings and builds the folder and file paths it depends on. The
 * settings live in static fields, so every instance shares them; the instance properties and the
 * static Store and Get window-position methods are two views of the same values. ReadUserConfig
 * first runs CheckUserConfigFolderFile, which checks the installed data folders and files and
 * rebuilds the user data file when it is absent. It then loads key:value lines from GALDANEX.UC,
 * and WriteUserConfig writes them back in a fixed order. Window geometry is kept as
 * X|Y|Width|Height|State text, produced by GeometryToString and applied by GeometryFromString
 * after checks against the screens.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Net.Mime;

namespace GALDANEX
{
    public class cConfiguration
    {
        /// <summary>
        /// Folder and file name pieces that the Get methods join with backslashes. The data files
        /// sit under CommonApplicationData, while the OCR input and result folders sit under the
        /// user's Documents.
        /// </summary>
        public class Paths
        {
            /// <summary>Windows File Structure strings </summary>
            public const string MIMELIX = "MimeLix";
            public const string GALDANEX = "GALDANEX";
            public const string QUAMERA = "QUAMERA";
            public const string ORIGINALTRANSCRIPTFIELS = "OriginalTranscriptFiles";

            public const string COMMONCENTRALDATA = "CommonCentralData";
            public const string COMMONLOCALDATA = "CommonLocalData";

            /// <summary> GALDANEX User Configuration File</summary>
            public const string GaldaNexUCFile = "GALDANEX.UC";
            /// <summary>
            /// Created under the user's Documents folder, below MimeLix\GALDANEX.
            /// </summary>
            public const string FileFolderOCRData = "Input Text Files";                 //\Users\<User Name>\Documents\ 
            public const string FileFolderResult = "Result Files";

            public const string StaticINDataFile = "StaticINData.dat";
            public const string TPSInternalDataFile = "TPSInternalData.dat";
            public const string TPSUserDataFile = "TPSUserData.dat";
        }

        /// <summary>
        /// Static, so the Parent passed to the most recent constructor owns the message boxes
        /// raised by every instance and by the static folder helpers.
        /// </summary>
        private static Control _ParentHandle;

        /// <summary> Active Parameters to be stored in the UC </summary>
        static private String uFileFolderOCRData = GetOCRTextFolder();
        /// <summary>
        /// Built when an instance is constructed, from the static values current at that moment.
        /// ReadUserConfig requires the file to have exactly this many lines (eight), and
        /// WriteUserConfig overwrites them by index. The key order here, the indexes in
        /// WriteUserConfig and the case labels in ReadUserConfig must therefore stay in step.
        /// </summary>
        private string[] UserConfigLines = {
            "FontName:" + uFontName,
            "FontSize:" + uFontSize,
            "SkipNameAndAddressReport:" + uSkipNameAndAddressReport,
            "DoNotProcessFreezeCodes:" + uDoNotProcessFreezeCodes,
            "ShowReports:" + uShowReports,
            "MainWindowPosition:" + uMainWindowPosition,
            "FRWindowPosition:" + uFRWindowPosition,
            "ReportWindowPosition:" + uReportWindowPosition
        };
        static String uFontName = "Simplified Arabic Fixed";
        static int uFontSize = 9;
        /// <summary>
        /// Starts as the result of GetOCRTextFolder, computed once during type initialization; that
        /// call also creates the folder. The value is empty if the folder could not be made
        /// writable.
        /// </summary>
        public string FileFolderOCRData
        {
            get { return uFileFolderOCRData; }
            set { uFileFolderOCRData = value; }
        }

        /// <summary>
        /// These two strings wrap a full data file path into the connection strings built by the
        /// three ConnString methods.
        /// </summary>
        string ConStringPreFix = "Data Source=";
        string ConStringPostFix = ";Cypher=None;Exclusive=true;ReadOnly=False";

        static bool uSkipNameAndAddressReport = false;
        static bool uDoNotProcessFreezeCodes = false;
        static bool uShowReports = true;

        static String uMainWindowPosition = "100|100|1024|768|Normal";
        /// <summary>
        /// A zero size fails WindowHasGoodSize, so GeometryFromString keeps the form's own size.
        /// </summary>
        static String uFRWindowPosition = "100|100|0|0|Normal";
        static String uReportWindowPosition = "200|100|800|600|Normal";

        public string FontName
        {
            get { return uFontName; }
            set { uFontName = value; }
        }
        public int FontSize
        {
            get { return uFontSize; }
            set { uFontSize = value; }
        }

        public bool SkipNameAndAddressReport
        {
            get { return uSkipNameAndAddressReport; }
            set { uSkipNameAndAddressReport = value; }
        }
        public bool DoNotProcessFreezeCodes
        {
            get { return uDoNotProcessFreezeCodes; }
            set { uDoNotProcessFreezeCodes = value; }
        }
        public bool ShowReports
        {
            get { return uShowReports; }
            set { uShowReports = value; }
        }

        public string MainWindowPosition
        {
            get { return uMainWindowPosition; }
            set { uMainWindowPosition = value; }
        }

        public string FRWindowPosition
        {
            get { return uFRWindowPosition; }
            set { uFRWindowPosition = value; }
        }
        public string ReportWindowPosition
        {
            get { return uReportWindowPosition; }
            set { uReportWindowPosition = value; }
        }


        #region basic function
        public Control ParentHandle
        {
            get { return _ParentHandle; }
            set { _ParentHandle = value; }
        }

        public cConfiguration(Control Parent)
        {
            _ParentHandle = Parent;
        }

        /// <summary>
        /// CommonApplicationData is shared by all users of the machine, unlike the ApplicationData
        /// folder used below.
        /// </summary>
        static private string GetUserConfigWindowsFolder()
        {
            return (Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData));
        }

        static private string GetMyDocumentsFolder()
        {
            return (Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments));
        }

        static private string GetApplicationData()
        {
            // ApplicationData is per-user and roaming, so each user has a separate GALDANEX.UC.
            return (Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData));
        }

        /// <summary>
        /// The two central data files live under CommonApplicationData in
        /// MimeLix\CommonCentralData, and the internal file sits one level further down in
        /// GALDANEX. The user data file uses CommonLocalData instead. These methods only build
        /// paths and never check or create the folders.
        /// </summary>
        static private string GetStaticINDataFile()
        {
            string p = GetUserConfigWindowsFolder() + @"\" + Paths.MIMELIX + @"\" + Paths.COMMONCENTRALDATA + @"\" + Paths.StaticINDataFile;
            return p;
        }

        static private string GetTPSInternalDataFile()
        {
            string p = GetUserConfigWindowsFolder() + @"\" + Paths.MIMELIX + @"\" + Paths.COMMONCENTRALDATA + @"\" + Paths.GALDANEX + @"\" + Paths.TPSInternalDataFile;
            return p;
        }

        static private string GetTPSUserDataFile()
        {
            string p = GetUserConfigWindowsFolder() + @"\" + Paths.MIMELIX + @"\" + Paths.COMMONLOCALDATA + @"\" + Paths.GALDANEX + @"\" + Paths.TPSUserDataFile;
            return p;
        }

        /// <summary>
        /// Unlike the data files, the UC file's folder is created on demand. An empty string comes
        /// back when the folder cannot be created or is not writable, after CheckCreateFolder has
        /// already shown a message.
        /// </summary>
        static private string GetLocGaldaNexUCFile()
        {
            string fldr = GetApplicationData() + @"\" + Paths.MIMELIX + @"\" + Paths.GALDANEX;
            if (CheckCreateFolder(fldr))
                return fldr + @"\" + Paths.GaldaNexUCFile;

            return "";
        }

        static private string GetCentralCommonDataFolder()
        {
            string fldr = GetUserConfigWindowsFolder() + @"\" + Paths.MIMELIX + @"\" + Paths.COMMONCENTRALDATA;
            return fldr;
        }

        static public string GetOCRTextFolder()
        {
            string fldr = GetMyDocumentsFolder() + @"\" + Paths.MIMELIX + @"\" + Paths.GALDANEX + @"\" + Paths.FileFolderOCRData;
            if (CheckCreateFolder(fldr))
                return fldr;

            return "";
        }

        /// <summary>
        /// The original transcript folder nests inside the OCR input folder, and CreateDirectory
        /// builds both levels if needed.
        /// </summary>
        static public string GetOriginalTranscriptFolder()
        {
            string fldr = GetMyDocumentsFolder() + @"\" + Paths.MIMELIX
                + @"\" + Paths.GALDANEX
                + @"\" + Paths.FileFolderOCRData
                + @"\" + Paths.ORIGINALTRANSCRIPTFIELS;

            if (CheckCreateFolder(fldr))
                return fldr;

            return "";
        }

        public string GetResultFolder()
        {
            string fldr = GetMyDocumentsFolder() + @"\" + Paths.MIMELIX + @"\" + Paths.GALDANEX + @"\" + Paths.FileFolderResult;
            if (CheckCreateFolder(fldr))
                return fldr;

            return "";
        }

        /// <summary>
        /// Returns true only for a folder that exists, or was just created, and that passes
        /// HasWriteAccess. Every false return has already shown its own message box. Any exception
        /// from CreateDirectory, such as one for a bad path or missing rights, lands in the catch.
        /// </summary>
        static private bool CheckCreateFolder(String fldr)
        {
            if (Directory.Exists(fldr))
            {
                if (HasWriteAccess(fldr))
                    return true;

                MessageBox.Show(_ParentHandle, fldr + "exists but writing is not permitted by user", "LANLANO Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            try
            {
                Directory.CreateDirectory(fldr);
                if (HasWriteAccess(fldr))
                    return true;

                MessageBox.Show(_ParentHandle, fldr + "exists but writing is not permitted by user", "LANLANO Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            catch (Exception)
            {
                MessageBox.Show(_ParentHandle, "Error creating " + (fldr), "LANLANO Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
        }

        /// <summary>
        /// Treats a successful read of the folder's access control list as write permission. An
        /// UnauthorizedAccessException gives false, and any other exception type passes up to the
        /// caller.
        /// </summary>
        static private bool HasWriteAccess(String fldr)
        {
            try
            {
                Directory.GetAccessControl(fldr);
                return true;
            }
            catch (UnauthorizedAccessException)
            {
            }
            catch (PlatformNotSupportedException)
            {
                // Windows ACLs do not exist under Mono on Unix; the folder's own rights stand.
                return true;
            }
            return false;
        }

        /// <summary>
        /// PW is used only when the user data file has to be rebuilt. If any installation check
        /// fails, nothing is read and the static settings keep their current values.
        /// </summary>
        public void ReadUserConfig(string PW)
        {

            //Read UserConfigLines if possible from the file
            //Remember:  the order and content must be held and referenced by *this*

            string LocDMITPSUCFile = GetLocGaldaNexUCFile();
            if (!CheckUserConfigFolderFile(PW))
            {
                MessageBox.Show(_ParentHandle, "Can't create user configuration file at " + LocDMITPSUCFile, "LANLANO Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            try
            {
                // A missing file makes ReadAllLines throw, the catch swallows it, and the current
                // settings stay. A file with the wrong number of lines is deleted and the
                // in-memory lines are parsed instead; the next WriteUserConfig creates the file
                // again.
                string[] fileLines = File.ReadAllLines(LocDMITPSUCFile);
                if(fileLines.Length == UserConfigLines.Length)
                    UserConfigLines = fileLines;
                else
                    File.Delete(LocDMITPSUCFile);

                foreach (string Line in UserConfigLines)
                {
                    // Only the text before the first colon is matched as the key. Values are read
                    // from just past the first colon rather than from LineParts, so later colons
                    // in a value are not split off. Unknown keys are ignored.
                    string[] LineParts = Line.Split(':');
                    switch (LineParts[0])
                    {
                        case "FontName":
                            uFontName = App.TPSSubstring(Line, Line.IndexOf(':', 0) + 1);
                            break;
                        case "FontSize":
                            uFontSize = (App.VALInt(App.TPSSubstring(Line, Line.IndexOf(':', 0) + 1)));
                            break;
                        case "SkipNameAndAddressReport":
                            // Convert.ToBoolean accepts True or False in any letter case, which is
                            // what bool.ToString writes. Any other text throws, the catch ends the
                            // loop, and the settings on later lines are not applied.
                            uSkipNameAndAddressReport = Convert.ToBoolean(App.TPSSubstring(Line, Line.IndexOf(':', 0) + 1));
                            break;
                        case "DoNotProcessFreezeCodes":
                            uDoNotProcessFreezeCodes = Convert.ToBoolean(App.TPSSubstring(Line, Line.IndexOf(':', 0) + 1));
                            break;
                        case "ShowReports":
                            uShowReports = Convert.ToBoolean(App.TPSSubstring(Line, Line.IndexOf(':', 0) + 1));
                            break;
                        case "MainWindowPosition":
                            uMainWindowPosition = App.TPSSubstring(Line, Line.IndexOf(':', 0) + 1);
                            break;
                        case "FRWindowPosition":
                            uFRWindowPosition = App.TPSSubstring(Line, Line.IndexOf(':', 0) + 1);
                            break;
                        case "ReportWindowPosition":
                            uReportWindowPosition = App.TPSSubstring(Line, Line.IndexOf(':', 0) + 1);
                            break;

                        default:
                            break;

                    }
                }
            }
            catch (Exception)
            {
                // We don't really care here if it does not work
            }
        }

        public void WriteUserConfig()
        {
            // Each slot is refreshed from the current static values before writing, so changes
            // made through the properties or the Store methods are saved.
            UserConfigLines[0] = "FontName:" + uFontName.ToString();
            UserConfigLines[1] = "FontSize:" + uFontSize.ToString();
            UserConfigLines[2] = "SkipNameAndAddressReport:" + uSkipNameAndAddressReport.ToString();
            UserConfigLines[3] = "DoNotProcessFreezeCodes:" + uDoNotProcessFreezeCodes.ToString();
            UserConfigLines[4] = "ShowReports:" + uShowReports.ToString();
            UserConfigLines[5] = "MainWindowPosition:" + uMainWindowPosition.ToString();
            UserConfigLines[6] = "FRWindowPosition:" + uFRWindowPosition.ToString();
            UserConfigLines[7] = "ReportWindowPosition:" + uReportWindowPosition.ToString();
            // If the UC folder could not be created, this path is empty and WriteAllLines throws,
            // which leads to the message box below.
            string OutputFile = GetLocGaldaNexUCFile();
            try
            {
                File.WriteAllLines(OutputFile, UserConfigLines);
            }
            catch (Exception)
            {
                MessageBox.Show(_ParentHandle, "Error saving user configuration to " + OutputFile, "LANLANO Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// The checks run in a fixed order, and the first failure shows an installation message
        /// naming the check and returns false. The OCR and result folders are created by their
        /// getters. Those checks therefore fail only when creation fails and the getter returns an
        /// empty path, which Directory.Exists reports as missing.
        /// </summary>
        public bool CheckUserConfigFolderFile(string PW)
        {
            if (!CheckForDirectory(GetCentralCommonDataFolder()))
            { InstallationBadMsg("GetCentralCommonDataFolder() failed"); return false; }
            if (!CheckForDirectory(GetOCRTextFolder()))
            { InstallationBadMsg("GetOCRTextFolder() failed"); return false; }
            if (!CheckForDirectory(GetResultFolder()))
            { InstallationBadMsg("GetResultFolder() failed"); return false; }
            if (!CheckForFile(GetStaticINDataFile()))
            { InstallationBadMsg("GetStaticINDataFile() failed"); return false; }
            if (!CheckForFile(GetTPSInternalDataFile()))
            { InstallationBadMsg("GetTPSInternalDataFile() failed"); return false; }
            // Special:  Rebuild TPSUserData
            if (!CheckForFile(GetTPSUserDataFile()))
            {
                // A missing user data file is rebuilt from scratch using PW. A nonzero return from
                // CreateTPSUD counts as failure, and the using block disposes the builder in
                // either case.
                using (CreateTPSUserData CTPSUD = new CreateTPSUserData(GetTPSUserDataFile()))
                {
                    var retVal = CTPSUD.CreateTPSUD(PW);
                    if (retVal != 0)
                    {
                        InstallationBadMsg("GetTPSUserDataFile() failed"); return false;
                    }
                }
            }
            if (!CheckForFile(GetLocGaldaNexUCFile()))
            {
                return true;    // Logic decision:   It's AOK not to have one since we can create it
            }
            return true;   
        }

        public bool CheckForDirectory(string Item)
        {
            bool retval = Directory.Exists(Item);
            return retval;
        }

        public bool CheckForFile(string Item)
        {
            bool retval = File.Exists(Item);
            return retval;
        }
      
        private void InstallationBadMsg(string mess)
        {
            MessageBox.Show(_ParentHandle, "GALDANEX is not correctly installed.  Please contact support.\n" + mess, "LANLANO Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }

        /// <summary>
        /// All three connection strings put the same prefix and suffix around a full file path and
        /// differ only in which data file they name.
        /// </summary>
        public string GetUserDataBaseConnString()
        {
            string cStr = ConStringPreFix + GetTPSUserDataFile() + ConStringPostFix;
            return cStr;
        }

        public string GetInternalDataBaseConnString()
        {
            string cStr = ConStringPreFix + GetTPSInternalDataFile() + ConStringPostFix;
            return cStr;
        }

        public string GetStaticInDataBaseConnString()
        {
            string cStr = ConStringPreFix + GetStaticINDataFile() + ConStringPostFix;
            return cStr;
        }

        /// <summary>
        /// Points to COMMONLOCALDATA, the same folder in which GetTPSUserDataFile builds its path.
        /// </summary>
        public string GetUserDataBaseLocation()
        {
            // Ends with a trailing backslash, unlike the file paths built above.
            string cStr = GetUserConfigWindowsFolder() + @"\" + Paths.MIMELIX+ @"\" + Paths.COMMONLOCALDATA  + @"\" + Paths.GALDANEX + @"\";
            return  cStr;
        }


        //
        // Utility
        //
        #region Utility

        public static void StoreWindowPositionMain(String windowGeom)
        {
            // The Store and Get methods read and write the same static fields as the instance
            // properties, for callers that have no cConfiguration instance.
            uMainWindowPosition = windowGeom;
        }

        public static void StoreWindowPositionFR(String windowGeom)
        {
            uFRWindowPosition = windowGeom;
        }

        public static void StoreWindowPositionReport(String windowGeom)
        {
            uReportWindowPosition = windowGeom;
        }

        public static String GetWindowPositionMain()
        {
            return uMainWindowPosition;
        }

        public static String GetWindowPositionFR()
        {
            return uFRWindowPosition;
        }

        public static String GetWindowPositionReport()
        {
            return uReportWindowPosition;
        }


        /// <summary>
        /// Sets a Form's window size and location from a string, checking that the string is in the right format 
        /// </summary>
        /// <param name="thisWindowGeometry"></param>
        /// <param name="formIn"></param>
        public static void GeometryFromString(String thisWindowGeometry, Form formIn)
        {
            // A null or empty string leaves the form untouched. Otherwise at least five parts
            // separated by '|' are needed and the first four must be integers, or the indexing or
            // Int32.Parse throws to the caller.
            if (String.IsNullOrEmpty(thisWindowGeometry))
                return;

            string[] strParts = thisWindowGeometry.Split('|');

            string temp = strParts[4];
            
            if (temp == "Normal")
            {
                Point temppoint = new Point(Int32.Parse(strParts[0]), Int32.Parse(strParts[1]));
                Size tempsize = new Size(Int32.Parse(strParts[2]), Int32.Parse(strParts[3]));
                // In Normal state, location and size are applied together only when both checks
                // pass. A good size on its own is applied without moving the form, and its
                // StartPosition stays as it was. If the size fails too, nothing changes.
                bool haveGoodLocation = WindowHasGoodLocation(temppoint, tempsize);
                bool haveGoodSize = WindowHasGoodSize(tempsize);
                if (haveGoodLocation && haveGoodSize)
                {
                    formIn.Location = temppoint;
                    formIn.Size = tempsize;
                    formIn.StartPosition = FormStartPosition.Manual;
                    formIn.WindowState = FormWindowState.Normal;
                    return;
                }
                if (haveGoodSize)
                {
                    formIn.Size = tempsize;
                    return;
                }
            }

            // A Maximized string restores only the state, placed at the origin, and the stored
            // size is ignored. Any other state text, such as Minimized, changes nothing.
            if (temp == "Maximized")
            {
                formIn.Location = new Point(0, 0);
                formIn.StartPosition = FormStartPosition.Manual;
                formIn.WindowState = FormWindowState.Maximized;
            }
        }

        /// <summary>
        /// The top-left corner must fall inside some screen's working area, with at least 200
        /// pixels to its right and below it. For a 1920x1040 working area at the origin, X may be 0
        /// to 1720 and Y may be 0 to 840.
        /// </summary>
        private static bool WindowHasGoodLocation(Point loc, Size size)
        {
            Screen[] Screens = Screen.AllScreens;
            int ScreenUB = Screens.GetUpperBound(0);
            bool LocationIsGood = false;
            for (int i = 0; i <= ScreenUB; i++)
            {
                if (LocationIsGood)
                    break;
                Screen ThisScreen = Screens[i];
                if (!LocationIsGood)
                {
                    if (loc.X >= ThisScreen.WorkingArea.Left)
                        if (loc.X <= (ThisScreen.WorkingArea.Right - 200))
                            if (loc.Y >= ThisScreen.WorkingArea.Top)
                                if (loc.Y <= (ThisScreen.WorkingArea.Bottom - 200))
                                    LocationIsGood = true;
                }
            }
            return LocationIsGood;
        }

        /// <summary>
        /// The size is checked against the primary screen's working area only, even when the
        /// location lies on another screen. Zero or negative sizes are rejected.
        /// </summary>
        private static bool WindowHasGoodSize(Size size)
        {
            if (size.Width <= 0 || size.Height <= 0)
                return false;

            if (size.Height > Screen.PrimaryScreen.WorkingArea.Height)
                return false;

            if (size.Width > Screen.PrimaryScreen.WorkingArea.Width)
                return false;

            return true;
        }

        public static String GeometryToString(Form form)
        {

            // WindowState is formatted as its enum name, so the fifth part is Normal, Maximized or
            // Minimized. These match the names that GeometryFromString tests.
            string outStr = string.Format("{0}|{1}|{2}|{3}|{4}",
                form.Location.X,
                form.Location.Y,
                form.Size.Width,
                form.Size.Height,
                form.WindowState);
            return outStr;

        }
        #endregion
        #endregion

       }
}
