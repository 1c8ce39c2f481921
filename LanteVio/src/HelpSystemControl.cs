/*
 * Opens an external help program at the page linked to the current screen. ProcessHelpRequest
 * loads the link tables once from a .dit database chosen by the version digit, looks up the object
 * code given to the constructor, and starts HelpSystem\KB.EXE under the root folder with document,
 * page and version as arguments. KnowledgeBaseInstalled separately reads a local settings database
 * to tell whether a knowledge base is configured. Dispose only sets a flag.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;

	public sealed class HelpSystemControl:IDisposable
	{
        bool disposed;

        /// <summary>
        /// _FileID and _pageNumber hold the latest lookup result; each request overwrites them, and
        /// they are used only to build the KB.EXE arguments.
        /// </summary>
        private string _FileID;
		private int _pageNumber;
		private int _objectID;
		private Form _frm;
		private string _root;

        private TypedDataSets.Startup.SysF1LinkDataTable _SysF1Link;
        private TypedDataSets.Startup.F1DecScreensDataTable _F1DecScreen;
        private int _nVer;

		// root is the folder holding HelpSystem\KB.EXE and nVer the product version digit (7 Prv, 5 IRS,
		// else Gen); callers giving neither get the running program's folder and the general help.
		public HelpSystemControl(object objectID,Form frm,string root = null, int nVer = 0)
		{
			_frm = frm;
			_root = root ?? AppDomain.CurrentDomain.BaseDirectory;
            _nVer = nVer;
			// Only a boxed int is taken as the object code; any other type, such as the string
			// "12", gives 0, which falls back to the default document unless 0 is linked. A null
			// objectID throws here.
			if(objectID.GetType() == typeof(int))
				_objectID = (int) objectID;
			else
				_objectID = 0;
		}

        /// <summary>
        /// The running KB.EXE, handed in and out by the caller so that it can close it: a request
        /// starts KB.EXE again (a running one takes the new page and the new start ends), and the
        /// started process is kept only while none given is running.
        /// </summary>
        public Process HelpSystem { get; set; }

        /// <summary>
        /// GetVersionInfo throws FileNotFoundException when KB.EXE is missing, because, unlike
        /// ProcessHelpRequest, nothing checks for the file first.
        /// </summary>
        public string GetHelpSystemVersion()
        {
            FileVersionInfo FileDets = FileVersionInfo.GetVersionInfo(_root + @"\HelpSystem\KB.EXE");
            return FileDets.FileVersion;
        }
		public void ProcessHelpRequest()
		{

            // The tables are loaded on the first request and then reused; after a failed load
            // _SysF1Link stays null, so the next request tries again.
            if (_SysF1Link == null)
            {
                int retCode;

                retCode = LoadF1Link();

                // Error codes returned from LoadF1Link():
                // -1: Could not find F1Link local database
                // -2: Error loading database
                if (retCode == -1)
                {
                    MessageBox.Show(_frm, "Help system database not found.", "Help System", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                else if (retCode == -2)
                {
                    MessageBox.Show("Error loading help links", "Help System", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
		

			// Object codes with no link row open document "1" at page 0.
			if(_SysF1Link.FindByObjCD(_objectID) != null)
			{
				_FileID = _SysF1Link.FindByObjCD(_objectID).DocNo;
				_pageNumber = _SysF1Link.FindByObjCD(_objectID).iPage;
			}
			else
			{
				_FileID = "1";
				_pageNumber = 0;
			}
			string cmd = _root + @"\HelpSystem\KB.EXE";
			if(File.Exists(cmd))
			{
				// Arguments are space-separated as document, page, version; for example DocNo
				// "12", iPage 3 and nVer 5 give "12 3 5".
				ProcessStartInfo si = new ProcessStartInfo(cmd,_FileID  + " " + _pageNumber + " " + _nVer);
				Process kb = Process.Start(si);
				if (HelpSystem == null || HelpSystem.HasExited)
					HelpSystem = kb;
				return;
			}
			else
			{
				MessageBox.Show(_frm, "Help system program not found.", "Help System", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
		}

       
        /// <summary>
        /// Returns 0 on success, -1 when this version's .dit file is missing, and -2 when the data
        /// layer reports any nonzero code; ProcessHelpRequest turns these codes into messages.
        /// </summary>
        private int LoadF1Link()
        {
            DataSet vDBInfo = new DataSet();

		
            string SysProData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\MimeLix\CommonCentralData";
            // The suffix comes from _nVer: 7 gives KBHelpPrv.dit, 5 gives KBHelpIRS.dit, and 0 or
            // any other value gives KBHelpGen.dit.
            string vdbF1LinkFile = SysProData + @"\HelpSystemData\Data\KBHelp" + (_nVer == 7 ? "Prv" : _nVer == 5 ? "IRS" : "Gen") + ".dit";
            int retCode;

            if (!File.Exists(vdbF1LinkFile)) { return -1; }

            retCode = DataVdb.vdbDataLayer.LoadVDBtoDS(vDBInfo, vdbF1LinkFile, new string[2] { "F1DecScreens", "SysF1Link" });

            if (retCode != 0) { return -2; }

            // Merging copies the loaded rows into the typed table, whose FindByObjCD lookup
            // ProcessHelpRequest uses.
            _SysF1Link = new TypedDataSets.Startup.SysF1LinkDataTable();
            _SysF1Link.Merge(vDBInfo.Tables["SysF1Link"]);
            
            _F1DecScreen = new TypedDataSets.Startup.F1DecScreensDataTable();
            _F1DecScreen.Merge(vDBInfo.Tables["F1DecScreens"]);

            return 0;

        }

        /// <summary>
        /// Returns false after a message when LocalSettings.dit is missing or fails to load, false
        /// without a message when the first DataPath row reads "NoKnowledgeBase", and true
        /// otherwise.
        /// </summary>
        public bool KnowledgeBaseInstalled()
        {
            string sysDataCentral = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\MimeLix\CommonLocalData\IntNet";
            if (!File.Exists(sysDataCentral + @"\LocalSettings.dit"))
            {
                MessageBox.Show("A required file, LocalSettings.dit, is not found.  It must be in the same directory as the Application Executable.  Please contact support for assistance."
                                    , "File Not Found", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            DataSet vDBInfo = new DataSet();
            int retCode;

            retCode = DataVdb.vdbDataLayer.LoadVDBtoDS(vDBInfo, sysDataCentral + @"\LocalSettings.dit");

            if (retCode != 0)
            {
                MessageBox.Show("An error occurred in loading the Local Settings database.  Please contact support for assistance providing the following error code:  " + retCode.ToString()
                                    , "Local Settings Update", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Only row 0 of the DataPath table is read; an empty table throws here instead of
            // returning false.
            string SysDataPath = vDBInfo.Tables["DataPath"].Rows[0]["DataPath"].ToString();
            if (SysDataPath == "NoKnowledgeBase") { return false; }
            return true;
        }
        #region dispose
        public void Dispose()
        {
          Dispose(true);
          GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only the flag changes, whether called from Dispose or from the finalizer; the loaded
        /// tables and HelpSystem are not touched.
        /// </summary>
        private void Dispose(bool disposing)
        {
           if (!this.disposed) {
              disposed = true;
           }
        }
        ~HelpSystemControl()
        {
           Dispose(false);
        }
        #endregion

    }
