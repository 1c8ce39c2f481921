/*
 * Runs the SOL alert workflow for a folder of DMI data files, keeping that folder's _SysData.dat
 * database in memory in dsVDB. StartUp loads passwords and window positions. ListFiles loads the
 * database and, through CompareList, tags each stored file as Process, Modified, Removed or
 * Unchanged in htFileStatus. ProcessFiles passes the tagged files to DataProcess and
 * GetDatasetSOLDMI builds the report data set ds, after which UpdateFileTable and GetAlertDates
 * write alert counts, next SOL dates and alert dates back into dsVDB and SaveData writes it all to
 * disk. The hashtables carry file state between these calls, so ListFiles must run before
 * processing, evaluating or saving; with no Mainform the class runs headless, throttled by
 * CheckRun.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using DMICustomMessageBox;
using TypedDataSets;
using VistaDB.Provider;

namespace SolWin
{
    /// <summary>
    /// Keeps all per-folder state in public fields and hashtables that Mainform reads directly;
    /// ListFiles clears and rebuilds most of it each time a folder is listed.
    /// </summary>
    public sealed class AutoProcessSOL : IDisposable
    {
        #region variables

        //  Datasets
        //Grid
        public DataSet ds = new DataSet();
        /// <summary>
        /// Rebuilt by ListFiles with one row per stored .DMI file that still opens, carrying the
        /// file's current write time on disk; CompareList compares against it and SaveData copies
        /// LastModified back from it by FileCode key.
        /// </summary>
        public DataTable dtDMIFiles;

        //  Database
        public DataSet dsVDB = new DataSet();

        //  Tables
        public DataTable dtOrig;
        /// <summary>
        /// Copies of AlertDates, and dtOrig of DMIFiles, taken when LoadDSFromVDB succeeds and
        /// again at the start of EvaluateSOL; GetAlertDates and UpdateFileTable compare fresh
        /// results with them to spot changed alerts and first-time Action dates.
        /// </summary>
        public DataTable dtAlertOrig;

        //  Hashtables 
        public Hashtable htFileStatus = new Hashtable();
        /// <summary>
        /// File name to "Removed" for files CheckForProcess dropped because they no longer open;
        /// SetRowStates deletes their DMIFiles rows and GetGridData hides them from the grid.
        /// </summary>
        public Hashtable htFileProcessRemoved = new Hashtable();
        /// <summary>
        /// File name to FileCode, rebuilt by CompareList from the stored file list; DeleteModTran
        /// looks codes up here, so it only works after a listing.
        /// </summary>
        public Hashtable htFileCodes = new Hashtable();
        /// <summary>
        /// Keyed by integer file codes; this class only clears and reads it: ReportFilter checks
        /// each key and RunReport keeps SOL rows only for keys whose value is not "Process".
        /// </summary>
        public Hashtable htFilePrint = new Hashtable();
        /// <summary>
        /// FileCode keys of files whose alerts differ from the saved ones or were saved unreviewed;
        /// SetRowStates turns membership into AlertReviewed = false, GetGridData lists them and
        /// GetAlertDates drops their stored alert rows.
        /// </summary>
        public Hashtable htFileAlertChgd = new Hashtable();

        //  Common
        private bool disposed;
        /// <summary>
        /// Set only by StartUp to the shared application data folder; CheckRun, SaveData and
        /// ResetAutoRunDates open the _SysData.dat in it for the AutoSOLDates table, so StartUp has
        /// to run first.
        /// </summary>
        public string sCommonData;
        private string sCommonLocalData; //  Folder within Common App Data, app's data
        /// <summary>
        /// Seventh entry of Startup.txt, exposed as PrevPath; it stays empty when the startup file
        /// is new, or when an earlier entry in it fails to convert.
        /// </summary>
        private string sPrevPath = "";

        //  Flags
        private bool bProcessed;

        //  Class Variables
        private Mainform _main;
        /// <summary>
        /// Report As Of date and SOL window end; ListFiles sets both from SOLDates or DefaultDates,
        /// GetDatasetSOLDMI requires the first not to be later than the second, and SaveData and
        /// EvaluateSOL store them.
        /// </summary>
        private DateTime _repDate;
        private DateTime _solDate;
        /// <summary>
        /// Integer ReportRun value read by CheckRun; it keeps its previous value when AutoSOLDates
        /// has no row.
        /// </summary>
        private int _lastAutoRun;
        /// <summary>
        /// Full path of a single DMI file to add; StartUp shows it when it exists, ListFiles checks
        /// whether it is already listed, and AddFile reads and adds it.
        /// </summary>
        private string _currentDMiFile;
        private bool _currentExists;
        /// <summary>
        /// Both counts are reset and recomputed by each GetGridData call from the rows it keeps.
        /// </summary>
        private int _filesToProcess;
        private int _filesToRemove;

        #endregion variables

        #region Constructors

        /// <summary>
        /// main may be null; then grid updates, progress form and most message boxes are skipped
        /// behind null checks, and a successful SaveData also records the auto-run dates in the
        /// common folder.
        /// </summary>
        public AutoProcessSOL(Mainform main)
        {
            _main = main;
        }

        #endregion Constructors

        #region enclosures

        /// <summary>
        /// Read by GetDatasetSOLDMI as the Report As Of date; a value set here lasts until
        /// ListFiles overwrites it from SOLDates or the defaults.
        /// </summary>
        public System.DateTime RepDate
		{
			get { return _repDate; }
			set { _repDate = value; }
		}

		public System.DateTime SolDate
        {
            get { return _solDate; }
            set { _solDate = value; }
        }

        public string CommonData => sCommonData; 
        public string PrevPath => sPrevPath; 
		public int LastAutoRun => _lastAutoRun; 

		/// <summary>
		/// Set it before StartUp, which checks it only at that point, and before AddFile and
		/// ListFiles, which read it as the file to add.
		/// </summary>
		public string CurrentDMIFile
		{
			set { _currentDMiFile = value; }
			get { return _currentDMiFile; }
		}

        #endregion enclosures

        #region IDisposable

        /// <summary>
        /// Standard dispose pattern; the only state it changes is the disposed flag, and
        /// SuppressFinalize keeps the finalizer from running afterwards.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }

        ~AutoProcessSOL()
        {
            Dispose(false);
        }

        #endregion IDisposable

        #region processing

		/// <summary>
		/// Determine indicator if files need processing.
		/// </summary>
		/// <returns>
		/// true = Process files, false = Do not process.
		/// </returns>
		public bool CheckRun(int interval)
        {
            // interval 0 means never, 1 weekly, 2 every other week and 3 monthly; the last run is
            // the ReportRun column of AutoSOLDates in the common _SysData.dat, which SaveData
            // writes after a run without a form.
            DataSet ds = new DataSet();
            // MinValue stands in when AutoSOLDates has no row, so intervals 1 to 3 then always
            // return true.
            DateTime dtLastAutoRun = DateTime.MinValue;
            DateTime today = DateTime.Now;

            int iStatus = DataVdb.vdbDataLayer.LoadVDBtoDS(ds, sCommonData + @"\_SysData.dat", "AutoSOLDates");

            // When the table cannot be loaded every check is skipped and the method returns true,
            // even for interval 0.
            if (iStatus == 0)
            {
                DataRow[] foundRows = ds.Tables["AutoSOLDates"].Select();

                if (foundRows.Length > 0)
                {
                    // Only the first row is read, both as a DateTime for the comparisons and as
                    // the raw integer kept in _lastAutoRun.
                    dtLastAutoRun = SoltaZo.DataUtil.IntDateToDateTime((Int32)foundRows[0]["ReportRun"]);
					_lastAutoRun = (Int32)foundRows[0]["ReportRun"];
                }

                //  Process Not Run
                if (interval == 0)
                {
                    return false;
                }


                //  Throttle SOL Alert report display to interval

                //  Weekly
                if (interval == 1)
                {
                    // The comparison includes the time of day: if the last run converts to
                    // midnight on the 1st, any moment up to midnight on the 8th gives false and
                    // any later moment gives true.
                    if (today <= dtLastAutoRun.AddDays(7))
                        return false;
                    else
                        return true;
                }

                //  Every Other Week
                if (interval == 2)
                {
                    if (today <= dtLastAutoRun.AddDays(14))
                        return false;
                    else
                        return true;
                }

                //  Monthly
                if (interval == 3)
                {
                    // AddMonths clamps to the last day of a shorter month, so a run on 31 January
                    // waits until after the last day of February.
                    if (today <= dtLastAutoRun.AddMonths(1))
                        return false;
                    else
                        return true;
                }
            }

            // Reached when the table failed to load or interval is outside 0 to 3.
            return true;
        }

        public int StartUp()
        {
            // Status 0 success, -1 serial component missing, -2 startup entries unreadable, -3
            // first startup line empty; the current DMI file check at the end runs whatever the
            // status.
            int iStatus = 0;

            //  Check serial numbers
            processINF.SerialLoaderRO sLoader = new processINF.SerialLoaderRO();
            // Unload supplies the new and old password pairs, which are copied both into PWHolder,
            // read later by GetDMIPW and SaveData, and into the data layer's properties.
            if (sLoader.Unload())
            {
                PWHolder.sNewPWOther = sLoader.sIR;
                PWHolder.sOldPWOther = sLoader.osIR;
                PWHolder.sNewPWDMI = sLoader.sBC;
                PWHolder.sOldPWDMI = sLoader.osBC;

                DataVdb.vdbDataLayer.IRPW = PWHolder.sNewPWOther;
                DataVdb.vdbDataLayer.OIRPW = PWHolder.sOldPWOther;
                DataVdb.vdbDataLayer.BCPW = PWHolder.sNewPWDMI;
                DataVdb.vdbDataLayer.OBCPW = PWHolder.sOldPWDMI;
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("System component not found.", "Access Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                iStatus = -1;
            }

            if (iStatus == 0)
            {
                //  Load startup file
                string[] aStartup = new string[7];
                // Assigned only on this path, so after status -1 sCommonData stays unset for
                // CheckRun, SaveData and ResetAutoRunDates.
                sCommonData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\MimeLix\CommonLocalData\DMISOL";

                if (File.Exists(sCommonData + @"\Startup.txt"))
                {
                    // Open the file and read it back.
                    TextReader tr = new StreamReader(sCommonData + @"\Startup.txt");
                    string buffer = tr.ReadToEnd();
                    tr.Dispose();
                    // Entries, one per line feed, are form top, form left, report top, report
                    // left, report height, report width and previous path; fewer than seven lines
                    // throws inside the try below and gives -2.
                    aStartup = buffer.Split(new char[] { '\n' });
                    // An empty first line, as in the empty file this method creates on a first
                    // start, gives -3 and leaves ReportPos untouched.
                    if (aStartup[0].ToString() != "")
                    {
                        //  Check for errors in startup file
                        try
                        {
                            ReportPos.iFormTop = Convert.ToInt32(aStartup[0]);
                            ReportPos.iFormLeft = Convert.ToInt32(aStartup[1]);
                            ReportPos.iRepTop = Convert.ToInt32(aStartup[2]);
                            ReportPos.iRepLeft = Convert.ToInt32(aStartup[3]);
                            ReportPos.iRepHeight = Convert.ToInt32(aStartup[4]);
                            ReportPos.iRepWidth = Convert.ToInt32(aStartup[5]);
                            sPrevPath = aStartup[6].ToString();
                        }
                        catch
                        {
                            System.Windows.Forms.MessageBox.Show("Error loading startup file.", "Startup Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                            iStatus = -2;
                        }
                    }
                    else
                    {
                        iStatus = -3;
                    }
                }
                else
                {
                    //  Create folder structure
                    Directory.CreateDirectory(sCommonData);
                    // A new empty file is left behind so the next start finds it; this start keeps
                    // status 0.
                    File.Create(sCommonData + @"\Startup.txt").Dispose();
                }
            }

            // File.Exists returns false for a null or empty path, so an unset CurrentDMIFile is
            // ignored.
            if (File.Exists(_currentDMiFile))
            {
                if (_main != null)
                {
                    _main.txtPath.Text = _currentDMiFile;
                }
                _currentExists = true;
            }

            return iStatus;
        }

        /// <summary>
        /// Create empty data tables.
        /// </summary>
        /// <param name="dtMod">Mod data table to create.</param>
        /// <param name="dtTrans">Transaction data table to create.</param>
        public void CreateTables(ref DataTable dtMod, ref DataTable dtTrans)
        {
            //  Create table
            dtMod = new DataTable();

            // GetDatasetSOLDMI calls this when it has no tables from processing, then keys ModData
            // on FileCode and ModNo and Transactions on those plus RecTran and merges stored rows
            // in, so column names here must match the stored tables.
            dtMod.Columns.Add("CompCode", System.Type.GetType("System.Int32"));
            dtMod.Columns.Add("FileCode", System.Type.GetType("System.Int32"));
            dtMod.Columns.Add("ModNo", System.Type.GetType("System.Int32"));
            dtMod.Columns.Add("TIN", System.Type.GetType("System.String"));
            dtMod.Columns.Add("EntityName", System.Type.GetType("System.String"));
            dtMod.Columns.Add("TaxType", System.Type.GetType("System.String"));
            dtMod.Columns.Add("Period", System.Type.GetType("System.Int32"));
            dtMod.Columns.Add("DMIAA", System.Type.GetType("System.DateTime"));
            dtMod.Columns.Add("TaxStat", System.Type.GetType("System.String"));
            dtMod.Columns.Add("ASED", System.Type.GetType("System.DateTime"));
            dtMod.Columns.Add("IRSTax", System.Type.GetType("System.String"));
            dtMod.Columns.Add("IRSUnder", System.Type.GetType("System.DateTime"));
            dtMod.Columns.Add("IRSOver", System.Type.GetType("System.DateTime"));
            dtMod.Columns.Add("UndInter", System.Type.GetType("System.Double"));
            dtMod.Columns.Add("OverInter", System.Type.GetType("System.Double"));
            dtMod.Columns.Add("NetPrior", System.Type.GetType("System.Int32"));
            dtMod.Columns.Add("NetUnder", System.Type.GetType("System.Double"));
            dtMod.Columns.Add("NetOver", System.Type.GetType("System.Double"));
            dtMod.Columns.Add("ModComp", System.Type.GetType("System.Double"));
            dtMod.Columns.Add("LastRun", System.Type.GetType("System.DateTime"));
            dtMod.Columns.Add("IRSTaxCode", System.Type.GetType("System.Int32"));
            dtMod.Columns.Add("ASEDGapExists", System.Type.GetType("System.Boolean"));
            dtMod.Columns.Add("MaxXRefASED", System.Type.GetType("System.DateTime"));

            //  New columns for Information Only Codes
            dtMod.Columns.Add("UnRevTC42X", System.Type.GetType("System.Boolean"));
            dtMod.Columns.Add("RetRcvdDate", System.Type.GetType("System.DateTime"));
            dtMod.Columns.Add("RetDueDate", System.Type.GetType("System.DateTime"));
            dtMod.Columns.Add("ProcDate", System.Type.GetType("System.Int32"));

            dtMod.Columns.Add("ASEDExtended", System.Type.GetType("System.DateTime"));


            dtMod.Columns.Add("CompName", System.Type.GetType("System.String"));

            // LoadDSFromVDB treats a stored ModData without DescExists as outdated and recreates
            // the database file.
            dtMod.Columns.Add("DescExists", typeof(int));

            dtMod.TableName = "ModData";
            dtMod.AcceptChanges();

            //  Create table
            dtTrans = new DataTable();
            dtTrans.Columns.Add("CompCode", System.Type.GetType("System.Int32"));
            dtTrans.Columns.Add("FileCode", System.Type.GetType("System.Int32"));
            dtTrans.Columns.Add("ModNo", System.Type.GetType("System.Int32"));
            dtTrans.Columns.Add("TIN", System.Type.GetType("System.String"));
            dtTrans.Columns.Add("EntityName", System.Type.GetType("System.String"));
            dtTrans.Columns.Add("TaxType", System.Type.GetType("System.String"));
            dtTrans.Columns.Add("Period", System.Type.GetType("System.Int32"));
            dtTrans.Columns.Add("RecTran", System.Type.GetType("System.Int32"));
            dtTrans.Columns.Add("TypeOU", System.Type.GetType("System.String"));
            dtTrans.Columns.Add("SOL", System.Type.GetType("System.DateTime"));
            dtTrans.Columns.Add("Amount", System.Type.GetType("System.Double"));
            dtTrans.Columns.Add("TranDate", System.Type.GetType("System.DateTime"));
            dtTrans.Columns.Add("Cycle", System.Type.GetType("System.DateTime"));
            dtTrans.Columns.Add("TranCode", System.Type.GetType("System.Int32"));
            dtTrans.Columns.Add("sDesc", System.Type.GetType("System.String"));
            dtTrans.Columns.Add("SolComment", System.Type.GetType("System.String"));
            dtTrans.Columns.Add("RefNo", System.Type.GetType("System.Int32"));
            dtTrans.Columns.Add("CompName", System.Type.GetType("System.String"));
            dtTrans.TableName = "Transactions";
            dtTrans.AcceptChanges();
        }

        /// <summary>
        /// Default report and SOL dates based off of computer's clock.
        /// </summary>
        /// <param name="repDate"></param>
        /// <param name="solDate"></param>
        public void DefaultDates(ref int repDate, ref int solDate)
        {
            //  Default Report Dates
            DateTime today = DateTime.Now.Date;

            // Both outputs are yyyymmdd integers; repDate is today, e.g. 5 March of year Y gives
            // Y*10000 + 305.
            repDate = today.Year * 10000 + (today.Month * 100) + today.Day;

            //  default sol date
            switch (today.Month)
            {
                case 1:	//	Jan 
                    solDate = today.Year * 10000 + 630;
                    break;
                case 2:	//	Feb - 1 -15
                    if (today.Day <= 15)
                        solDate = today.Year * 10000 + 630;
                    else
                        solDate = today.Year * 10000 + 930;
                    break;
                case 3:	//	Mar
                case 4:	//	Apr
                    solDate = today.Year * 10000 + 930;
                    break;
                case 5:	    //	May - 1 - 15
                    if (today.Day <= 15)
                        solDate = today.Year * 10000 + 930;
                    else
                        solDate = today.Year * 10000 + 1231;
                    break;
                case 6:	    //	Jun
                case 7:     //  Jul
                    solDate = today.Year * 10000 + 1231;
                    break;
                case 8:	    //  Aug - 1-15
                    if (today.Day <= 15)
                        solDate = today.Year * 10000 + 1231;
                    else
                        solDate = (today.Year + 1) * 10000 + 0331;
                    break;
                case 9: //  Sept
                case 10:    //  Oct
                    solDate = (today.Year + 1) * 10000 + 0331;
                    break;
                case 11:    //  Nov - 1-15
                    if (today.Day <= 15)
                        solDate = (today.Year + 1) * 10000 + 0331;
                    else
                        solDate = (today.Year + 1) * 10000 + 0630;
                    break;
                case 12:    //  dec
                    solDate = (today.Year + 1) * 10000 + 0630;
                    break;
            }
        }

        /// <summary>
        /// Disable buttons based off of current application state.
        /// </summary>
        /// <param name="bEnabled">Flag if set to false to disable buttons.</param>
        public void DisableControls(bool bEnabled)
        {
            // bEnabled sets the state of all six controls either way; _main must not be null here,
            // which ListFiles checks before calling.
            _main.btnSOLRep.Enabled = bEnabled;
            _main.btnSumRep.Enabled = bEnabled;
            _main.txtRepDate.Enabled = bEnabled;
            _main.txtSOLDate.Enabled = bEnabled;
            _main.btnProcess.Enabled = bEnabled;
            _main.btnSaveChgs.Enabled = bEnabled;
        }

        /// <summary>
        /// Add file to data set if alerts are found.
        /// </summary>
        /// <returns>true - Added, false - No Alerts.</returns>
        public bool AddFile()
        {
            // Only FileInfo and Transcript are read from the DMI file itself; a load failure
            // returns false and adds nothing.
            string[] saTables = { "FileInfo", "Transcript" };
            DataSet ds = new DataSet();

            int status = DataVdb.vdbDataLayer.LoadVDBtoDS(ds, _currentDMiFile, saTables);

            if (status != 0)
            {
                return false;
            }

            //  Verify add file has alerts
            dsModule.TranscriptDataTable tcnt = new dsModule.TranscriptDataTable();
            // Merging into the typed table gives typed access to the StatExpDT, TxnDT and Excluded
            // columns.
            tcnt.Merge(ds.Tables["Transcript"]);
            bool bFiltered = false;

            foreach (dsModule.TranscriptRow r in tcnt)
            {
                // A file qualifies when some transcript row has a positive StatExpDT, a TxnDT
                // earlier than it and Excluded equal to 0; the scan stops at the first such row.
                if (r.StatExpDT > 0 && r.TxnDT < r.StatExpDT && r.Excluded == 0)
                {
                    bFiltered = true;
                    break;
                }
            }

            if (!bFiltered)
            {
                return false;
            }

            //  Create new row
            DataRow nrow = dsVDB.Tables["DMIFiles"].NewRow();

            //  Generate a unique number not already used
            nrow["FileName"] = _currentDMiFile;
            // NameToNumber checks for clashes against dsVDB's DMIFiles, so the code is new among
            // stored files; FileCode takes the same value, as ListFiles does.
            nrow["CompCode"] = NameToNumber(System.IO.Path.GetFileName(_currentDMiFile));
            nrow["FileCode"] = nrow["CompCode"];
            nrow["CompName"] = System.IO.Path.GetFileName(_currentDMiFile);
            nrow["LastModified"] = System.IO.File.GetLastWriteTime(_currentDMiFile);
            // Status "Process" makes CheckForProcess keep the file for extraction; the year-1
            // dates are placeholders that GetGridData shows as blank and SetRowStates restores.
            nrow["Alerts"] = "Process";
            nrow["NextSOL"] = new DateTime(1, 1, 1);
            nrow["Reviewed"] = "";
            nrow["Action"] = new DateTime(1, 1, 1);
            nrow["Comments"] = "";
            nrow["AlertReviewed"] = true;

            //  Add to collection
            dsVDB.Tables["DMIFiles"].Rows.Add(nrow);

            //  Add to hashtables
            htFileStatus[nrow["CompName"]] = nrow["Alerts"];

            // The row goes only into dsVDB, not dtDMIFiles; ListFiles accepts "File Added" to
            // rebuild its lists from this in-memory set without reloading the database.
            return true;
        }

        public bool RemovedFile()
        {
            // Each entry of _main.selectedfiles is used as a FileCode: its Transactions, ModData
            // and AlertDates rows are marked deleted, then its DMIFiles row found by primary key;
            // the deletions stay pending in dsVDB until SaveData.
            bool bRemAlert = false;

            if (_main != null)
            {
                foreach (var i in _main.selectedfiles)
                {
                    // delete related data from mod, transaction, alerts
                    foreach (DataRow r2 in dsVDB.Tables["Transactions"].Select("FileCode = " + i.ToString()))
                    {
                        r2.Delete();
                    }

                    foreach (DataRow r2 in dsVDB.Tables["ModData"].Select("FileCode = " + i.ToString()))
                    {
                        r2.Delete();
                    }

                    foreach (DataRow r2 in dsVDB.Tables["AlertDates"].Select("FileCode = " + i.ToString()))
                    {
                        r2.Delete();
                    }

                    if (dsVDB.Tables["DMIFiles"].Rows.Find(i) != null)
                        dsVDB.Tables["DMIFiles"].Rows.Find(i).Delete();

                    // True once any file was selected, even if no rows matched; with no form the
                    // method returns false.
                    bRemAlert = true;
                }

                // Clearing the selection keeps a second call from acting on the same files.
                _main.selectedfiles.Clear();
            }

            return bRemAlert;
        }


        public bool DeleteSOLFileData(string filePath)
        {
            var bReturn = false; 
            //find filecode from dmifiles table
            DataRow[] files = dsVDB.Tables["DMIFiles"].Select($"FileName='{EscapeFilterValue(filePath)}'");

            if (files.Count() > 0)
            {
                // Only the first match is used; its FileCode drives the same three-table cleanup
                // as RemovedFile, then false or true reports whether a file was found.
                var fileCode = (int)files[0]["FileCode"];

                //delete related data from mod, transaction, alerts
                foreach (DataRow r2 in dsVDB.Tables["Transactions"].Select("FileCode = " + fileCode.ToString()))
                {
                    r2.Delete();
                }

                foreach (DataRow r2 in dsVDB.Tables["ModData"].Select("FileCode = " + fileCode.ToString()))
                {
                    r2.Delete();
                }

                foreach (DataRow r2 in dsVDB.Tables["AlertDates"].Select("FileCode = " + fileCode.ToString()))
                {
                    r2.Delete();
                }

                // Rows.Find depends on FileCode being the primary key of DMIFiles.
                dsVDB.Tables["DMIFiles"].Rows.Find(fileCode).Delete();
                bReturn = true; 
            }

            return bReturn; 
        }

        /// <summary>
        /// Create list of files within folder specified.  Should be called prior to
        /// displaying data in grid to identify which files need to be processed.
        /// </summary>
        /// <param name="sPath">Directory . Ignored if string is "File Added" or "File Deleted"</param>
        /// <returns></returns>
        public int ListFiles(string sPath)
        {

            // Resets all per-folder state, loads the database unless sPath is one of the two
            // sentinels, rebuilds dtDMIFiles, classifies files through CompareList, then restores
            // the date boxes and the Add button; returns 0, or -1 when loading fails.
            if (_main != null)
            {
                DisableControls(true);
            }
            // Clearing ds drops report data computed before this listing.
            ds.Clear();
            if (_main != null)
            {
                _main.btnSaveChgs.Enabled = false;
                _main.btnCancelChgs.Enabled = false;
            }

            // With bProcessed false, UpdateFileTable skips Process and Modified files until
            // ProcessFiles extracts them again.
            bProcessed = false;
            htFileProcessRemoved.Clear();
            htFileStatus.Clear();
            htFileAlertChgd.Clear();
            htFileCodes.Clear();
            htFilePrint.Clear();


            if (_main != null)
            {
                _main.pm.sLabel1 = "Loading Data Files In Directory";
                _main.pm.sLabel2 = "Please Wait...";
                _main.pm.Main = _main.MainForm; //  Fix Dec 2012 for centering on form without main form will center on form that was open last 
                _main.pm.Show();
            }

            // The sentinels keep dsVDB as AddFile or RemovedFile left it, so the lists below are
            // rebuilt from memory only.
            if (sPath != "File Added" && sPath != "File Deleted")
            {
                //  Load Database from Disk
                int iStatus = LoadDSFromVDB(sPath, ref dsVDB);
                if (iStatus != 0)
                {
                    if (_main != null)
                    {
                        _main.pm.Hide();
                        System.Windows.Forms.MessageBox.Show("An error was encountered loading the database file.  Please contact support for assistance with Error Code: " + iStatus, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    return -1;
                }
            }

            //  Get System File Listing
            List<FileData> fi = new List<FileData>();
            FileData fIn;

            // The list comes from stored DMIFiles rows, not a directory scan, so only recorded
            // files, including ones AddFile put in memory, are checked; their write times are read
            // from disk now.
            foreach (DataRow r in dsVDB.Tables["DMIFiles"].Select("", "", DataViewRowState.CurrentRows))
            {
                fIn = new FileData();
                fIn.Name = System.IO.Path.GetFileName(r["FileName"].ToString());
                fIn.FullName = r["FileName"].ToString();
                fIn.Extension = System.IO.Path.GetExtension(r["FileName"].ToString());
                fIn.LastWriteTime = System.IO.File.GetLastWriteTime(r["FileName"].ToString());
                fi.Add(fIn);
            }

            DataRow newRow;
            bool bCurrFile = false;
            // Clone copies columns and key without rows; dtDMIFiles then gets one row per stored
            // file that still opens.
            dtDMIFiles = dsVDB.Tables["DMIFiles"].Clone();

            dtDMIFiles.Clear();

            foreach (FileData f in fi)
            {
                // Extensions are compared upper-cased and trimmed, so .dmi and .DMI both pass.
                if (f.Extension.ToString().ToUpper().Trim() != ".DMI")
                {
                    continue;
                }

                DataSet dsTemp = new DataSet();

                // A file that fails to open is left out of dtDMIFiles, which is how CompareList
                // later marks it Removed.
                int iStatus = DataVdb.vdbDataLayer.LoadVDBtoDS(dsTemp, f.FullName, "FileInfo");

                if (iStatus != 0)
                {
                    continue;
                }

                // bCurrFile records whether CurrentDMIFile is one of the listed files; it decides
                // the Add button state below.
                if (!bCurrFile)
                {
                    bCurrFile = (f.FullName == _currentDMiFile);
                }

                DataRow[] fFound = dsVDB.Tables["DMIFiles"].Select("CompName = '" + EscapeFilterValue(f.Name) + "'");

                //  Create new row
                newRow = dtDMIFiles.NewRow();

                //  Generate a unique number not already used
                newRow["FileName"] = f.FullName;
                // An existing CompCode is reused by name so stored ModData and Transactions rows
                // keep matching; only unknown names get a new code.
                newRow["CompCode"] = fFound.Length > 0 ? fFound[0]["CompCode"] : NameToNumber(f.Name);
                newRow["FileCode"] = newRow["CompCode"];
                newRow["CompName"] = f.Name;

                newRow["LastModified"] = f.LastWriteTime;
                newRow["Alerts"] = "Process";
                newRow["NextSOL"] = new DateTime(1, 1, 1);
                newRow["Reviewed"] = "";
                newRow["Action"] = new DateTime(1, 1, 1);
                newRow["Comments"] = "";
                newRow["AlertReviewed"] = true;

                //  Add to collection
                dtDMIFiles.Rows.Add(newRow);

                //  Assign hashtable value
                htFileStatus[newRow["CompName"]] = newRow["Alerts"];
            }


            //  Compare current list to disk data list
            CompareList();

            //  Reset SOL Window dates from stored values or defaults
            int iFrom = 0;
            int iTo = 0;
            DateTime solDate;

            if (_main != null)
            {
                // The window dates come from the first SOLDates row as yyyymmdd integers, e.g.
                // DateFrom of 5 March of year Y gives Y*10000 + 305; an empty table or bad value
                // throws and the catch falls back to DefaultDates.
                try
                {
                    solDate = (DateTime)dsVDB.Tables["SOLDates"].Rows[0]["DateFrom"];
                    iFrom = (solDate.Year * 10000) + (solDate.Month * 100) + solDate.Day;
                    solDate = (DateTime)dsVDB.Tables["SOLDates"].Rows[0]["DateTo"];
                    iTo = (solDate.Year * 10000) + (solDate.Month * 100) + solDate.Day;
                }
                catch
                {
                    DefaultDates(ref iFrom, ref iTo);
                }

                if (_main != null)
                {
                    _main.txtRepDate.IntDateYYYYMMDD = iFrom;
                    _main.txtSOLDate.IntDateYYYYMMDD = iTo;
                }
            }
            else
            {
                //  sets iFrom and iTo as default
                DefaultDates(ref iFrom, ref iTo);
            }

            // Both paths end with _repDate and _solDate set, which GetDatasetSOLDMI needs before
            // any processing.
            _repDate = SoltaZo.DataUtil.IntDateToDateTime(iFrom);
            _solDate = SoltaZo.DataUtil.IntDateToDateTime(iTo);


            //  Populate data grid
            if (_main != null)
            {
                _main.PopulateSOLGrid(0);
                _main.pm.Hide();

                //  Set Add button
                if ((_main.txtPath.Text.Length > 0))
                {
                    // A shown path that is not in the list adds " (File To Add)" to the group box
                    // and enables Add; otherwise the marker is stripped and Add disabled.
                    if (!bCurrFile && !_main.grpBoxDirectory.Text.Contains("(File To Add)"))
                    {
                        string s = _main.grpBoxDirectory.Text;
                        _main.grpBoxDirectory.Text = s + " (File To Add)";
                        _main.btnAddLine.Enabled = true;
                    }
                    else
                    {
                        string s = _main.grpBoxDirectory.Text;
                        _main.grpBoxDirectory.Text = s.Replace(" (File To Add)", "");
                        _main.btnAddLine.Enabled = false;
                    }
                }
                else
                {
                    _main.btnAddLine.Enabled = false;
                }
            }

            // Files that could not be opened do not change the result; they only show up as
            // Removed.
            return 0;
        }

        /// <summary>
        /// Compare last modified date time of system files vs. data set.
        /// </summary>
        private void CompareList()
        {
            // Copy plus AcceptChanges makes every row Unchanged, so the deletes below followed by
            // AcceptChanges drop them, leaving only names not yet in DMIFiles.
            DataTable dtComp = dtDMIFiles.Copy();
            dtComp.AcceptChanges();
            //  First, determine if alert reviewed changed from cancel button
            //   Flag file as alert changed, to prevent writing to database
            foreach (DataRow r in dsVDB.Tables["DMIFiles"].Select("", "", DataViewRowState.CurrentRows))
            {
                // Files saved with AlertReviewed false go back into htFileAlertChgd so
                // SetRowStates saves them as unreviewed again.
                if (!(bool)r["AlertReviewed"])
                {
                    htFileAlertChgd[r["FileCode"]] = r["FileCode"];
                }

                DataRow[] nrows = dtComp.Select("CompName ='" + EscapeFilterValue(r["CompName"].ToString()) + "'");

                // A changed write time makes a stored file Modified and clears its next SOL date,
                // unless it is still waiting as Process; e.g. a file saved with 2 alerts whose DMI
                // was rewritten becomes Modified and CheckForProcess reprocesses it.
                if (nrows.Length > 0)
                {
                    //  Current file modifed date vs. stored date.
                    if ((DateTime)nrows[0]["LastModified"] != (DateTime)r["LastModified"] && r["Alerts"].ToString() != "Process")
                    {
                        r["Alerts"] = "Modified";
                        r["NextSOL"] = new DateTime(1, 1, 1);
                        htFileStatus[r["CompName"]] = r["Alerts"];
                    }
                    //  Current file process flag vs stored process flag
                    else if (r["Alerts"].ToString().Trim() == "Process")
                    {
                        htFileStatus[r["CompName"]] = "Process";
                    }
                    else
                    {
                        // Files with matching write times that are not waiting to process count as
                        // Unchanged; UpdateFileTable still recomputes their alerts.
                        htFileStatus[r["CompName"]] = "Unchanged";
                    }
                }
                else if (nrows.Length == 0)
                {
                    //  Current file is missing in system folder location
                    r["Alerts"] = "Removed";
                    // No match in dtComp means the file failed to open in ListFiles; the status is
                    // written into the stored row itself so CheckForProcess, GetGridData and
                    // SetRowStates all see it.
                    htFileStatus[r["CompName"]] = r["Alerts"];
                }
            }

            //  Now compare files in system folder vs. database
            DataRow[] fFound;
            //  Remove rows that are common to both tables, leave what is new in system folder

            foreach (DataRow r in dtComp.Rows)
            {
                // Names already in DMIFiles are dropped from dtComp so only new names are merged
                // in below.
                fFound = dsVDB.Tables["DMIFiles"].Select("CompName ='" + EscapeFilterValue(r["CompName"].ToString()) + "'");

                if (fFound.Length > 0)
                {
                    r.Delete();
                }
            }

            dtComp.AcceptChanges();
            //  Merge remaining files inot data set of files
            try
            {
                // An exception from the merge is caught and discarded, and the listing carries on.
                dsVDB.Tables["DMIFiles"].Merge(dtComp, true, MissingSchemaAction.Ignore);
            }
            catch (Exception x)
            {
                x.ToString();
            }



            //  Set file hashtable
            htFileCodes.Clear();  //  Initialized for procedures outside of process routine

            // htFileCodes maps each current stored file name to its FileCode for DeleteModTran and
            // the loop below.
            foreach (DataRow r in dsVDB.Tables["DMIFiles"].Select("", "", DataViewRowState.CurrentRows))
            {
                htFileCodes[r["CompName"]] = r["FileCode"];
            }

            foreach (DataRow r in dtDMIFiles.Rows)
            {
                // dtDMIFiles codes are overwritten with the stored ones so SaveData's lookup by
                // FileCode finds each file.
                r["FileCode"] = htFileCodes[r["CompName"]];
            }

            dtComp.Dispose();
        }

        /// <summary>
        /// Load database if file in path specified. Create data file if one not found.
        /// </summary>
        /// <param name="sPath">Directory that contains the data file.</param>
        /// <param name="dsDB">Data set to populate with database tables.</param>
        /// <returns>status 0 success, -1 unable to read ds</returns>
        private int LoadDSFromVDB(string sPath, ref DataSet dsDB)
        {
            // Clearing first keeps rows from a previously loaded folder out of the result.
            dsDB.Clear();
            var iStatus = 0;

            var vdbUtil = new VDBUtil();
            // Each pass creates _SysData.dat when missing, opens it for exclusive read and write,
            // loads all its tables and closes it; the loop repeats only after deleting an outdated
            // file.
            while (true)
            {
                if (!System.IO.File.Exists($"{sPath}\\_SysData.dat"))
                {
                    // A nonzero status from creating the database is returned as is.
                    iStatus = vdbUtil.CreateNewVdb($"{sPath}\\_SysData.dat", true);
                    if (iStatus != 0)
                    {
                        return iStatus;
                    }
                }

                //  Open connection
                iStatus = 9999;
                int vStatus = 0;
                VistaDBConnection vConn = vdbUtil.OpenVDB(ref vStatus, $"{sPath}\\_SysData.dat", "ExclusiveReadWrite");

                if (vConn == null)
                {
                    // -999 means no connection object was returned at all.
                    return -999;
                }

                // A nonzero open status closes and disposes the connection, shows the code to the
                // user and returns it.
                if (vStatus != 0)
                {
                    if (vConn.State != System.Data.ConnectionState.Closed)
                    {
                        vConn.Close();
                    }
                    vConn.Dispose();
                    vConn = null;
                    System.Windows.Forms.MessageBox.Show($"An error was encountered while establishing a connection to the database.  Please contact support with the following Error Code: {vStatus}.", "Database Connection Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    return vStatus;

                }

                //  Load Data - Sets Column Data Types
                iStatus = vdbUtil.LoadVDBtoDS(ref vConn, ref dsDB, $"{sPath}\\_SysData.dat");

                if (vConn.State != ConnectionState.Closed)
                {
                    vConn.Close();
                }

                vConn.Dispose();
                vConn = null;

                // DescExists marks the current ModData layout; without it the file is deleted and
                // the next pass creates a fresh empty database, losing stored rows.
                if (dsDB.Tables["ModData"].Columns.Contains("DescExists"))
                    break;

                System.IO.File.Delete($@"{sPath}\_SysData.dat");
            }
            vdbUtil.Dispose();

            // Snapshots are taken only on success; GetAlertDates, UpdateFileTable and GetGridData
            // later compare current state with them.
            if (iStatus == 0)
            {
                dtOrig = dsDB.Tables["DMIFiles"].Copy();
                dtAlertOrig = dsDB.Tables["AlertDates"].Copy();
            }

            return iStatus;
        }


        /// <summary>
        /// Convert file name to a unique number, ensures number is not already used.
        /// </summary>
        /// <param name="sName">File Name.</param>
        /// <returns>Unique number.</returns>
        private int NameToNumber(string sName)
        {
            //  Use bytes of array file name as the point of uniqueness
            int iCode;

            // Builds a number from the first byte, the middle byte and the byte at Length - 20 of
            // the little-endian UTF-32 name, e.g. "A.DMI" (20 bytes) gives bytes 65, 0 and 65, so
            // sCode is "65065".
            byte[] bName = Encoding.UTF32.GetBytes(sName);
            string sCode = "";
            sCode += bName[0].ToString();
            sCode += bName[bName.Length / 2].ToString();
            sCode += bName[bName.Length - 20].ToString();
            // TryParse leaves 0 if the digits do not parse; three byte values give at most nine
            // digits, which fits in an int.
            int.TryParse(sCode, out iCode);

            // The byte sum is added at least once and again while the code is already a DMIFiles
            // key; for "A.DMI" the sum is 65+46+68+77+73 = 329, giving 65394, then 65723 if that
            // is taken.
            do
            {
                foreach (byte b in bName)
                {
                    iCode += b;
                }
            }
            while (dsVDB.Tables["DMIFiles"].Rows.Contains(iCode));

            return iCode;
        }


        /// <summary>
        /// Update files that are selected to process with the default SOL Continue DMI password.
        /// </summary>
        /// <param name="dtSelected">Data Table with files to process.</param>
        private void GetDMIPW(ref DataTable dtSelected)
        {
            //  Add column to hold password
            dtSelected.Columns.Add("sPW", System.Type.GetType("System.String"));
            string sPW;
            foreach (DataRow r in dtSelected.Rows)
            {
                if (r["Alerts"].ToString().Trim() != "Removed")
                {
                    //  Hard code in order to match DM software
                    sPW = "";
                    sPW = PWHolder.sNewPWDMI;
                    r["sPW"] = sPW;
                }
            }
        }


        /// <summary>
        /// Remove files that are not flagged to get processed.
        /// </summary>
        /// <param name="dtProc">Data set to process.</param>
        private void CheckForProcess(ref DataTable dtProc)
        {
            //  Remove files from being processed that have not changed
            foreach (DataRow r in dtProc.Select("", "", DataViewRowState.CurrentRows))
            {
                if (!(r["Alerts"].ToString() == "Process" || r["Alerts"].ToString() == "Modified"))
                {
                    if (r["Alerts"].ToString() == "Removed")
                    {
                        htFileProcessRemoved[r["CompName"]] = "Removed";
                        r.Delete();
                    }
                    else
                    {
                        r.Delete();
                    }
                }
            }

            dtProc.AcceptChanges();


            //  Delete processes mod data and trans that is to be processed or is not in folder location
            DeleteModTran("Modified");
            DeleteModTran("Removed");
        }

        /// <summary>
        /// Delete out of date data.
        /// </summary>
        /// <param name="sStatus"></param>
        private void DeleteModTran(string sStatus)
        {
            DataRow[] rChgFiles, nrows;

            // Any status other than "Alerts" names an htFileStatus value whose files lose their
            // ModData and Transactions rows; "Alerts" instead prunes AlertDates.
            if (sStatus != "Alerts")
            {
                foreach (string key in htFileStatus.Keys)
                {
                    if (htFileStatus[key] != null && htFileStatus[key].ToString().Trim() == sStatus)
                    {
                        // htFileCodes must hold the name, so CompareList must have run; the code
                        // is compared as a quoted literal in the filter.
                        rChgFiles = dsVDB.Tables["ModData"].Select("FileCode = '" + htFileCodes[key].ToString() + "'");

                        foreach (DataRow r in rChgFiles)
                        {
                            r.Delete();
                        }


                        nrows = dsVDB.Tables["Transactions"].Select("FileCode = '" + htFileCodes[key].ToString() + "'");

                        foreach (DataRow r in nrows)
                        {
                            r.Delete();
                        }
                    }
                }
            }
            else
            {
                //  Clean up alerts table
                foreach (DataRow r in dsVDB.Tables["AlertDates"].Rows)
                {
                    // Rows already marked deleted are skipped because reading their fields throws.
                    if (r.RowState == DataRowState.Deleted)
                        continue;

                    // Find uses the FileCode key of DMIFiles; alert rows whose file row is gone,
                    // or whose file is Removed, Process or Modified, are deleted since those
                    // alerts are gone or will be recomputed.
                    DataRow nRow = dsVDB.Tables["DMIFiles"].Rows.Find(r["FileCode"]);

                    //  Determine if FileCode is gone
                    if (nRow == null)
                    {
                        r.Delete();
                        continue;
                    }

                    //  Detemine if deleted
                    if (nRow["Alerts"].ToString().Trim() == "Removed" || nRow["Alerts"].ToString().Trim() == "Process" || nRow["Alerts"].ToString().Trim() == "Modified")
                    {
                        r.Delete();
                        continue;
                    }

                }
            }
        }

        /// <summary>
        /// Produce SOL table from raw data and load into local reporting tables and begin SOL calculation routine.
        /// </summary>
        /// <param name="path">File path of VistaDB data.</param>
        /// <returns>Status where 0 equals success.</returns>
        public int ProcessFiles(string path)
        {
            // 9999 stays the result when no extraction runs, so both the removal-only branch and
            // the nothing-to-process branch return it.
            int iStatus = 9999;

            if (_main != null)
            {
                _main.ControlOn(false);
            }

            if (_main != null)
            {
                _main.pm.sLabel1 = "Processing Data Files";
                _main.pm.sLabel2 = "Please Wait...";
                _main.pm.Main = _main.MainForm; //  Fix Dec 2012 for centering on form without main form will center on form that was open last 
                _main.pm.Show(_main);
            }

            // DoEvents lets the progress form paint before the long work on this thread.
            Application.DoEvents();

            //  Set process flags based off of DataSet           
            DataTable dtMod = new DataTable();
            DataTable dtTrans = new DataTable();

            // Filtering a copy keeps every row in dsVDB's DMIFiles while only the selected files
            // go to extraction.
            DataTable dtSelectedFiles = dsVDB.Tables["DMIFiles"].Copy();
            //  Remove files that are not to be processed, clone structure of selected for processing
            CheckForProcess(ref dtSelectedFiles);

            //  Create column and password for SOL Continue
            GetDMIPW(ref dtSelectedFiles);
            dtSelectedFiles.AcceptChanges();

            //  Process data
            if (dtSelectedFiles.Rows.Count > 0)
            {
                try
                {
                    // DataProcess fills dtMod and dtTrans for the selected files; an exception
                    // returns -99 and a nonzero status is shown and returned, both after
                    // reenabling the form.
                    using (var procDat = new DataProcess())
                    {
                        //  Add Errorhandling and control message box
                        iStatus = procDat.GetModDataAndTransactionsAsync(ref dtSelectedFiles, ref dtMod, ref dtTrans, _main?.MainForm);
                    }
                }
                catch (Exception x)
                {
                    if (_main != null)
                    {
                        _main.pm.Hide();
                        System.Windows.Forms.MessageBox.Show("Error - " + x.ToString() + ".", "Error");
                        _main.ControlOn(true);
                    }
                    return -99;
                }

                if (iStatus != 0)
                {
                    if (_main != null)
                    {
                        _main.pm.Hide();
                        System.Windows.Forms.MessageBox.Show("An error was encountered while processing the data files.  Please contact support with the following Error Code: " + iStatus + ".", "Processing Error.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        _main.ControlOn(true);
                    }
                    return iStatus;
                }

                // Set only after a successful extraction, so UpdateFileTable now treats Process
                // and Modified files as processed.
                bProcessed = true;

                // With caller "Process" the extracted rows are combined with stored data and the
                // result is merged back into dsVDB.
                iStatus = GetDatasetSOLDMI("Process", dtMod, dtTrans);

                if (iStatus == 0)
                {
                    UpdateFileTable();
                    if (_main != null)
                    {
                        _main.PopulateSOLGrid(0);
                        _main.btnSaveChgs.Enabled = true;
                        _main.btnCancelChgs.Enabled = true;
                        _main.pm.Hide();
                    }
                }
            }
            //when delete a dmi and also add a dmi and then click process button
            else if (dtSelectedFiles.Rows.Count == 0 && htFileProcessRemoved.Keys.Count > 0)
            {
                // Only removals pending: the grid refreshes and Save and Cancel enable so the
                // removals can be saved.
                if (_main != null)
                {
                    _main.PopulateSOLGrid(0);
                    _main.btnSaveChgs.Enabled = true;
                    _main.btnCancelChgs.Enabled = true;
                    _main.pm.Hide();
                }
            }
            else
            {
                if (_main != null)
                {
                    _main.pm.Hide();
                    System.Windows.Forms.MessageBox.Show("The selected folder contains no DMI files to process.", "Process", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            //  Update grids data

            if (_main != null)
            {
                _main.ControlOn(true);
            }

            dtMod?.Dispose();
            dtTrans?.Dispose();
            dtSelectedFiles?.Dispose();

            return iStatus;
        }

        /// <summary>
        /// Generate the global data set utilized by the SOL Alerts, SOL Report and EOB Report.  Processes
        /// Mod Data Table and Transaction Data Table.
        /// </summary>
        /// <param name="sCaller">Identifies which class is calling this method.</param>
        /// <param name="dtMod">Mod Data Table.</param>
        /// <param name="dtTrans">Transaction Data Table.</param>
        /// <returns>Status where 0 equals success.</returns>
        public int GetDatasetSOLDMI(string sCaller, DataTable dtMod, DataTable dtTrans)
        {
            //  Min SOL Date
            DateTime minDate = new DateTime(1998, 07, 22);

            // Returns 0 on success, 1 when the report date is after the SOL window end, 2 or 3 on
            // processing errors and 4 when the merge into dsVDB fails; ds ends with Table1, Table2
            // and SOL, read by the grid, ReportFilter, UpdateFileTable and RunReport.
            DateTime dtRep = _repDate;
            DateTime dtFrom = _solDate;

            // Equal dates pass; a report date on the 10th with a SOL window ending on the 9th of
            // the same month returns 1.
            if (dtRep > dtFrom)
            {
                MessageBox.Show("SOL Window date must be later than Report As Of date", "Invalid Dates");
                return 1;
            }

            //  Clear Global Data Set
            ds.Clear();

            //  Create New Tables
            if (sCaller != "Process" || dtMod == null)
            {
                // EvaluateSOL passes null, so it always works on fresh empty tables filled only
                // from stored data.
                CreateTables(ref dtMod, ref dtTrans);
            }

            try
            {
                // Views over current rows leave out rows marked deleted by DeleteModTran or
                // RemovedFile.
                DataTable dtNewMod = new DataView(dsVDB.Tables["ModData"], "", "", DataViewRowState.CurrentRows).ToTable();
                DataTable dtNewTrans = new DataView(dsVDB.Tables["Transactions"], "", "", DataViewRowState.CurrentRows).ToTable();

                DataColumn[] PrimaryKeyModColumns = new DataColumn[2];
                PrimaryKeyModColumns[0] = dtMod.Columns["FileCode"];
                PrimaryKeyModColumns[1] = dtMod.Columns["ModNo"];
                dtMod.PrimaryKey = PrimaryKeyModColumns;

                DataColumn[] PrimaryKeyTranColumns = new DataColumn[3];
                PrimaryKeyTranColumns[0] = dtTrans.Columns["FileCode"];
                PrimaryKeyTranColumns[1] = dtTrans.Columns["ModNo"];
                PrimaryKeyTranColumns[2] = dtTrans.Columns["RecTran"];
                dtTrans.PrimaryKey = PrimaryKeyTranColumns;
                // With these keys Merge matches rows on FileCode and ModNo, plus RecTran for
                // transactions; preserveChanges true keeps the values already in dtMod and dtTrans
                // on a key clash, so freshly extracted rows win over stored ones.
                dtMod.Merge(dtNewMod, true, MissingSchemaAction.Ignore);
                dtTrans.Merge(dtNewTrans, true, MissingSchemaAction.Ignore);
                dtNewMod.Dispose();
                dtNewTrans.Dispose();

                dtMod.TableName = "ModData";

                //  Need to add CompName value process data routines
                if (!dtMod.Columns.Contains("CompName")) dtMod.Columns.Add("CompName", System.Type.GetType("System.String"));

                foreach (DataRow r in dtMod.Rows)
                {
                    // Each row's CompName comes from the first DMIFiles row with its CompCode; a
                    // code with no file row throws, which the catch turns into error 2.
                    r["CompName"] = dsVDB.Tables["DMIFiles"].Select("CompCode = '" + r["CompCode"].ToString() + "'")[0]["CompName"];
                }


                dtTrans.TableName = "Transactions";
                if (!dtTrans.Columns.Contains("CompName")) dtTrans.Columns.Add("CompName", System.Type.GetType("System.String"));

                foreach (DataRow r in dtTrans.Rows)
                {
                    r["CompName"] = dsVDB.Tables["DMIFiles"].Select("CompCode = '" + r["CompCode"].ToString() + "'")[0]["CompName"];
                }

                Application.DoEvents();

                using (var dp = new DataProcess())
                {
                    // ProcessTables returns a new data set built from both tables and the two
                    // dates; crGenerator below then works on it by reference.
                    ds = dp.ProcessTables(dtMod, dtTrans, dtRep, dtFrom, minDate);
                }
            }
            catch (Exception x)
            {
                MessageBox.Show("An error was encountered processing the data.  Please contact support with the following - Error Code: 2 " + x.Message + ".", "Processing Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return 2;
            }

            //  Calculate and set SOL data
            try
            {
                crGenerator crg = new crGenerator();
                crg.processData_SOL_DMI(ref ds);
            }
            catch (Exception x)
            {
                MessageBox.Show("An error was encountered processing the SOL data.  Please contact support wih the following - Error Code: 3 " + x.Message + ".", "SOL Processing Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return 3;
            }

            //  Validate caller, merge into complete database if process called. Otherwise delete added data and break out
            if (sCaller == "Process")
            {
                try
                {
                    // Merging Table1 and Table2 into the stored tables makes the new results part
                    // of what SaveData writes.
                    dsVDB.Tables["ModData"].Merge(ds.Tables["Table1"]);
                    dsVDB.Tables["Transactions"].Merge(ds.Tables["Table2"]);
                }
                catch (Exception x)
                {
                    MessageBox.Show("Data merge has encountered an error: " + x.Message + ".", "Data Merge Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return 4;
                }

                //  Remade to point all datasets to the same reference for the global variables
                //  so as not consume memory

                ds.Tables["Table1"].Clear();
                // Table1 and Table2 are then refilled from the whole stored tables, so reports
                // cover every stored file and not only those just processed.
                ds.Tables["Table1"].Merge(dsVDB.Tables["ModData"]);
                ds.Tables["Table2"].Clear();
                ds.Tables["Table2"].Merge(dsVDB.Tables["Transactions"]);
            }

            return 0;
        }

        /// <summary>
        /// Determine if any selected items have alerts.
        /// </summary>
        /// <returns>True if alerts found, false if not.</returns>
        public bool ReportFilter()
        {
            // Returns false at the first key whose file has no SOL rows in ds but still has stored
            // AlertDates rows and is not Removed; with no keys it returns true.
            bool bOK = true;
            foreach (int key in htFilePrint.Keys)
            {
                if (ds.Tables["SOL"].Select("FileCode = '" + key + "'").Length <= 0
                     && dsVDB.Tables["AlertDates"].Select("FileCode = '" + key + "'").Length != 0
                     && !(dsVDB.Tables["DMIFiles"].Rows.Find(key)["Alerts"].ToString().Trim() == "Removed"))
                {
                    bOK = false;
                    break;
                }
            }

            return bOK;
        }

        /// <summary>
        /// Update files table of the database to indicate alerts.
        /// </summary>
        private void UpdateFileTable()
        {

            // Clone keeps the AlertDates schema and key, so GetAlertDates can find rows by
            // FileCode and ModNo.
            DataTable dtCurrAlerts = dsVDB.Tables["AlertDates"].Clone();

            // A file is recomputed when its status is missing, Unchanged or Changed, or when it
            // was processed (Process or Modified with bProcessed set) and is not Removed; other
            // files keep their Alerts status word.
            foreach (DataRow r in dsVDB.Tables["DMIFiles"].Select("", "", DataViewRowState.CurrentRows))
            {
                //  Validate comp
                if (htFileStatus[r["CompName"]] == null || htFileStatus[r["CompName"]].ToString() == "Unchanged" ||
                        (r["Alerts"].ToString() != "Removed" && (htFileStatus[r["CompName"]].ToString() == "Process" || htFileStatus[r["CompName"]].ToString() == "Modified") && bProcessed) ||
                        htFileStatus[r["CompName"]].ToString() == "Changed"
                    )
                {
                    int iAlert = 0;
                    // Starts at a far-future value so any real next SOL date replaces it.
                    DateTime dtAlertDate = new DateTime(2199, 12, 31);
                    DateTime dtTest = new System.DateTime(2199, 12, 31);

                    DataRow[] rSol = ds.Tables["SOL"].Select("FileCode = '" + r["FileCode"].ToString() + "'");
                    foreach (DataRow rs in rSol)
                    {
                        // A SOL row counts as an alert when A is "[A]" or Au or Ao is "1"; each
                        // such row adds one to the count and one row to dtCurrAlerts.
                        if (rs["A"].ToString() == "[A]" || rs["Au"].ToString() == "1" || rs["Ao"].ToString() == "1")
                        {
                            //  Current data that needs save
                            DataRow nAlrt = dtCurrAlerts.NewRow();

                            iAlert++;
                            //  Set next SOL
                            try
                            {
                                // Both the "Next SOL" and "Next  SOL" (two spaces) columns are
                                // read; a value that does not convert becomes the far-future value
                                // and never wins.
                                dtTest = Convert.ToDateTime(rs["Next SOL"].ToString());
                            }
                            catch
                            {
                                dtTest = new DateTime(2199, 12, 31);
                            }
                            if (dtTest < dtAlertDate)
                                dtAlertDate = Convert.ToDateTime(rs["Next SOL"].ToString());
                            try
                            {
                                dtTest = Convert.ToDateTime(rs["Next  SOL"].ToString());
                            }
                            catch
                            {
                                dtTest = new DateTime(2199, 12, 31);
                            }
                            if (dtTest < dtAlertDate)
                                dtAlertDate = Convert.ToDateTime(rs["Next  SOL"].ToString());

                            nAlrt["FileCode"] = rs["FileCode"];
                            nAlrt["ModNo"] = rs["ModNo"];
                            // dtAlertDate is not reset per SOL row, so each alert row records the
                            // earliest next SOL seen so far for the file; rows dated May, then
                            // March, then April store May, March and March.
                            nAlrt["AlertDate"] = dtAlertDate;
                            dtCurrAlerts.Rows.Add(nAlrt);
                        }
                    }

                    //  Update Database data
                    r["Alerts"] = iAlert;

                    // Alerts now holds the count, e.g. 2, in place of a status word. With alerts,
                    // Action takes _solDate when the file is absent from dtOrig or its saved
                    // Action is blank or the year-1 placeholder.
                    if (iAlert > 0)
                    {
                        try
                        {
                            dtTest = DateTime.Parse(r["NextSOL"].ToString());
                        }
                        catch
                        {
                            dtTest = new DateTime(2199, 12, 31);
                        }
                        //  Update next sol date if changed
                        if (r["NextSOL"].ToString() == "" || dtTest != dtAlertDate)
                        {
                            // NextSOL is stored as short date text and rewritten only when empty
                            // or different from the earliest alert date.
                            r["NextSOL"] = dtAlertDate.ToShortDateString();
                        }

                        //  Update action date to SOL date when file first added
                        //                      NullReferenceException has found (when delete file), so add null in if statement
                        if (dtOrig.Rows.Count < 1 || dtOrig.Rows.Find(r["FileCode"]) == null || dtOrig.Rows.Find(r["FileCode"])["Action"].ToString() == "" || (DateTime)dtOrig.Rows.Find(r["FileCode"])["Action"] == new DateTime(1, 1, 1))
                            r["Action"] = _solDate;
                    }

                    //	Update hashtable
                    if (htFileStatus[r["CompName"]] == null || htFileStatus[r["CompName"]].ToString() == "Unchanged")
                        htFileStatus[r["CompName"]] = "Changed";
                }
            }

            // GetAlertDates compares these alerts with the snapshot and then replaces the stored
            // AlertDates rows.
            GetAlertDates(dtCurrAlerts);
        }


        /// <summary>
        /// Save VistaDB data set to database on disk.
        /// </summary>
        /// <param name="path">File path of VistaDB file.</param>
        /// <returns>Status where 0 equals success.</returns>
        public int SaveData(string path)
        {
            // Returns 0 on success, -999 when no connection opens, or the failing status of
            // opening, updating or, after a run without a form, writing AutoSOLDates.
            if (_main != null)
            {
                _main.pm.sLabel1 = "Saving";
                _main.pm.sLabel2 = "Please Wait...";
                _main.pm.Main = _main.MainForm; //  Fix Dec 2012 for centering on form without main form will center on form that was open last 
                _main.pm.Show(_main);
                _main.ControlOn(false);
            }


            Application.DoEvents();

            // Files with a numeric Alerts value take their current write time from dtDMIFiles so
            // the next CompareList sees them as unchanged; Process, Modified and Removed rows keep
            // the old time and stay flagged.
            foreach (DataRow r in dsVDB.Tables["DMIFiles"].Select("", "", DataViewRowState.CurrentRows))
            {
                //  Reset last mod date from process
                if (r["Alerts"].ToString() != "Process" && r["Alerts"].ToString() != "Removed" && r["Alerts"].ToString() != "Modified")
                {
                    r["LastModified"] = dtDMIFiles.Rows.Find(r["FileCode"])["LastModified"];
                }
            }

            int iStatus;
            var asyncUtil = new VDBUtil();

            var vStatus = 0;
            // The folder's database stays open exclusively while SetRowStates prepares dsVDB,
            // MultiUserMerge returns the set to write and Update writes it; that same set replaces
            // dsVDB on success.
            VistaDBConnection vConn = asyncUtil.OpenVDB(ref vStatus, path + "\\_SysData.dat", "ExclusiveReadWrite");

            if (vConn == null)
            {
                if (_main != null)
                {
                    _main.pm.Hide();
                    _main.ControlOn(true);
                }
                MessageBox.Show("An error was encountered while establishing a connection to the database.  Please contact support for assistance - Error Code: -999.", "Database Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return -999;
            }

            if (vStatus != 0)
            {
                if (vConn.State != System.Data.ConnectionState.Closed)
                {
                    vConn.Close();
                }
                vConn.Dispose();
                vConn = null;
                if (_main != null)
                {
                    if (_main.pm.Visible)
                    {
                        _main.pm.Hide();
                    }
                    MessageBox.Show("An error was encountered while establishing a connection to the database.  Please contact support with the following Error Code: " + vStatus + ".", "Database Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    _main.ControlOn(true);
                }

                return vStatus;
            }
            //  Prepare data to save
            iStatus = 9999;

            //  Set row states prior to save
            SetRowStates();

            //  Perform multi-user merge
            DataSet dsMultiUser = asyncUtil.MultiUserMerge(ref vConn, this.dsVDB, path);

            //  Save system information to VDB
            iStatus = asyncUtil.Update(ref vConn, path + "\\_SysData.dat", dsMultiUser);

            //  Compact data if multiple of 20
            if (iStatus == 0 && ((int)dsMultiUser.Tables["DBInfo"].Rows[0]["UpdateCnt"]) % 20 == 0)
            {
                // Packing runs when the DBInfo update counter is a multiple of 20, e.g. on counts
                // 20 and 40.
                asyncUtil.PackVistaDB(ref vConn, path + "\\_SysData.dat");
            }

            if (vConn.State != System.Data.ConnectionState.Closed)
            {
                vConn.Close();
            }
            vConn.Dispose();
            vConn = null;

            asyncUtil.Dispose();

            if (iStatus == 0)
            {
                //  Clear global list of removed files and status
                htFileProcessRemoved.Clear();
                // htFileStatus is cleared, so later processing finds no file statuses until
                // ListFiles runs again.
                htFileStatus.Clear();

                //  Set new system table
                dsMultiUser.AcceptChanges();

                dsVDB = null;
                dsVDB = dsMultiUser.Copy();
                dsVDB.AcceptChanges();

                dtOrig = null;
                dtOrig = dsMultiUser.Tables["DMIFiles"].Copy();
                dtOrig.AcceptChanges();

                //  Update alert changed
                htFileAlertChgd.Clear();

                // htFileAlertChgd is rebuilt from the saved AlertReviewed flags, as CompareList
                // would build it.
                foreach (DataRow r in dsVDB.Tables["DMIFiles"].Select("", "", DataViewRowState.CurrentRows))
                {
                    if (!(bool)r["AlertReviewed"])
                    {
                        htFileAlertChgd[r["FileCode"]] = r["FileCode"];
                    }
                }

                //  Populate Grid        
                if (_main != null)
                {
                    _main.PopulateSOLGrid(1);
                }
            }
            else
            {
                if (_main != null)
                {
                    _main.pm.Hide();
                    DMICustomMessageBox.DMIMessageBox.Show("An error was encountered while saving to the database.  Please contact support with the following Error Code: " + iStatus + ".", "Save Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            if (dsMultiUser != null)
            {
                dsMultiUser.Dispose();
            }

            if (_main != null)
            {
                if (_main.pm.Visible)
                {
                    _main.pm.Hide();
                }
                _main.ControlOn(true);
                // Save stays enabled only after a failure, so the user can retry.
                _main.btnSaveChgs.Enabled = (iStatus == 0 ? false : true);
            }
            // After a successful save with no form, AutoSOLDates in the common folder is replaced
            // by one row of report and SOL window dates; CheckRun reads its ReportRun column to
            // decide the next automatic run.
            if (_main == null && iStatus == 0)
            {
                TypedDataSets.dsLocalRW ds = new TypedDataSets.dsLocalRW();   //  Hold last sol date data
                DataVdb.vdbDataLayer.LoadVDBtoDS(ds, sCommonData + @"\_SysData.dat", "AutoSOLDates");
                if (ds.AutoSOLDates.Count > 0)
                {
                    foreach (DataRow r in ds.AutoSOLDates.Select())
                    {
                        r.Delete();
                    }
                }

                // Dates are stored as yyyymmdd integers, e.g. 5 March of year Y becomes Y*10000 +
                // 305.
                ds.AutoSOLDates.AddAutoSOLDatesRow(_repDate.Year * 10000 + (_repDate.Month * 100) + _repDate.Day, (_solDate.Year * 10000) + (_solDate.Month * 100) + _solDate.Day);
                int iStat = 0;

                using (DataVdb.UpdateIndexedTable dUpdater = new DataVdb.UpdateIndexedTable(sCommonData + @"\_SysData.dat", ds, "AutoSOLDates"))
                {
                    iStat = dUpdater.Update(PWHolder.sNewPWDMI, PWHolder.sNewPWDMI);
                    if (iStat != 0)
                    {
                        return iStat;
                    }
                }

            }

            return iStatus;
        }

        /// <summary>
        /// Reset auto run dates to zero so alerts are recalculated.
        /// </summary>
        public void ResetAutoRunDates()
        {
            //  Reset auto run dates to zero - for certain actions we need this to recalculate alerts 
            TypedDataSets.dsLocalRW ds = new TypedDataSets.dsLocalRW();   //  Hold last sol date data
            // Only the first AutoSOLDates row is zeroed and written; with no row nothing changes,
            // and a failed write shows a message and returns.
            DataVdb.vdbDataLayer.LoadVDBtoDS(ds, sCommonData + @"\_SysData.dat", "AutoSOLDates");

            if (ds.AutoSOLDates.Count > 0)
            {
                ds.AutoSOLDates[0].ReportRun = 0;
                ds.AutoSOLDates[0].SOLWindow = 0;

                int iStat = 0;

                using (DataVdb.UpdateIndexedTable dUpdater = new DataVdb.UpdateIndexedTable(sCommonData + @"\_SysData.dat", ds, "AutoSOLDates"))
                {
                    iStat = dUpdater.Update(PWHolder.sNewPWDMI, PWHolder.sOldPWDMI);
                    if (iStat != 0)
                    {
                        DMIMessageBox.Show("Error resetting auto last auto run date", "Data Error");
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Set status on rows prior to save to database.
        /// </summary>
        private void SetRowStates()
        {
            // Null or empty NextSOL and Action get the year-1 placeholder; AlertReviewed is false
            // exactly for files listed in htFileAlertChgd.
            foreach (DataRow r in dsVDB.Tables["DMIFiles"].Select("", "", DataViewRowState.CurrentRows))
            {
                //  Filter nulls
                if (r["NextSOL"] == System.DBNull.Value || r["NextSOL"].ToString() == "")
                {
                    r["NextSOL"] = new DateTime(1, 1, 1);
                }
                if (r["Action"] == System.DBNull.Value || r["Action"].ToString() == "")
                {
                    r["Action"] = new DateTime(1, 1, 1);
                }

                if (htFileAlertChgd[r["FileCode"]] != null)
                {
                    //  Alerts had been reviewed, show as unreviewed if cancelled changes, true if saved
                    r["AlertReviewed"] = false;
                }
                else
                {
                    r["AlertReviewed"] = true;
                }
            }

            // GetDatasetSOLDMI refills CompName by lookup each time, so the column is dropped
            // before saving.
            if (dsVDB.Tables["ModData"].Columns.Contains("CompName")) dsVDB.Tables["ModData"].Columns.Remove("CompName");
            if (dsVDB.Tables["Transactions"].Columns.Contains("CompName")) dsVDB.Tables["Transactions"].Columns.Remove("CompName");


            foreach (string key in htFileStatus.Keys)
            {
                // Removed files lose their DMIFiles row; the lookup by escaped name expects that
                // row to exist.
                if (htFileStatus[key].ToString().Trim() == "Removed")
                {
                    dsVDB.Tables["DMIFiles"].Select("CompName ='" + EscapeFilterValue(key) + "'")[0].Delete();
                }
            }

            foreach (string key in htFileProcessRemoved.Keys)
            {
                DataRow[] nRows = dsVDB.Tables["DMIFiles"].Select("CompName ='" + EscapeFilterValue(key) + "'");
                if (nRows.Length > 0)
                {
                    nRows[0].Delete();
                }
            }

            // Then ModData and Transactions rows of Removed files and stale AlertDates rows are
            // marked deleted before the write.
            DeleteModTran("Removed");
            DeleteModTran("Alerts");

            //  Default SOL Date ranges if exists
            if (dsVDB.Tables["SOLDates"].Rows.Count < 1)
            {
                // A first save stores the current window dates so ListFiles restores them next
                // time.
                DataRow newRow = dsVDB.Tables["SOLDates"].NewRow();
                newRow["DateFrom"] = _repDate;
                newRow["DateTo"] = _solDate;
                dsVDB.Tables["SOLDates"].Rows.Add(newRow);
            }
        }

        /// <summary>
        /// Update ASED dates. 
        /// </summary>
        /// <param name="sender">Calling control.</param>
        /// <param name="path">Report path.</param>
        public void EvaluateSOL(object sender, string path)
        {
            // Needs dtAlertOrig from a successful LoadDSFromVDB; both snapshots are refreshed so
            // GetAlertDates compares against the state before this evaluation.
            dtAlertOrig.Clear();
            dtAlertOrig = dsVDB.Tables["AlertDates"].Copy();

            dtOrig = null;
            dtOrig = dsVDB.Tables["DMIFiles"].Copy();

            // A non-null sender stores the current dates as the folder's SOL window.
            if (sender != null)
            {
                if (dsVDB.Tables["SOLDates"].Rows.Count > 0)
                {
                    dsVDB.Tables["SOLDates"].Rows[0]["DateFrom"] = _repDate;
                    dsVDB.Tables["SOLDates"].Rows[0]["DateTo"] = _solDate;
                }
                else
                {
                    DataRow r = dsVDB.Tables["SOLDates"].NewRow();
                    r["DateFrom"] = _repDate;
                    r["DateTo"] = _solDate;
                    dsVDB.Tables["SOLDates"].Rows.Add(r);
                }
            }

            if (_main != null)
            {
                _main.pm.sLabel1 = "Generating SOL Alerts";
                _main.pm.sLabel2 = "Please Wait...";
            }

            // With no stored mod or transaction rows nothing is calculated and no progress form
            // appears.
            if (dsVDB.Tables["ModData"].Rows.Count > 0 && dsVDB.Tables["Transactions"].Rows.Count > 0)
            {
                if (_main != null)
                {
                    _main.pm.Main = _main.MainForm; //  Fix Dec 2012 for centering on form without main form will center on form that was open last 
                    _main.pm.Show(_main);
                    _main.ControlOn(false);
                }
                Application.DoEvents();

                //  Default date variables are populated from the picture control 
                int iStatus = GetDatasetSOLDMI("DateChange", null, null);

                // A caller other than "Process" rebuilds ds from stored data only and leaves
                // ModData and Transactions unchanged; UpdateFileTable then refreshes alert counts,
                // next SOL dates and AlertDates.
                if (iStatus == 0)
                {
                    UpdateFileTable();
                    if (_main != null)
                    {
                        _main.PopulateSOLGrid(0);
                        _main.btnSaveChgs.Enabled = true;
                        _main.btnCancelChgs.Enabled = true;
                        _main.btnSOLProc.Enabled = false;
                    }
                }
                else
                {
                    // Status 1 is skipped because GetDatasetSOLDMI already told the user the dates
                    // were invalid.
                    if (iStatus != 0 && iStatus != 1)
                    {
                        if (_main != null)
                        {
                            _main.pm.Hide();
                            System.Windows.Forms.MessageBox.Show("An error was encountered while generating the SOL Alerts.  Please contact support with the following error code: " + iStatus + ".", "Alert Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }

                if (_main != null)
                {
                    _main.ControlOn(true);
                    //  Update Data Grids
                    Application.DoEvents();
                    _main.pm.Hide();
                }
            }
        }
        #endregion processing

        #region private routines


        /// <summary>
        /// Retrieve the dates that the alerts were generated.
        /// </summary>
        /// <param name="dtCurrAlerts">Current Alerts</param>

        private void GetAlertDates(DataTable dtCurrAlerts)
        {
            // Change detection needs a saved snapshot; with none, only the deletions and merge
            // below run.
            if (dtAlertOrig.Rows.Count > 0)
            {
                foreach (DataRow r in dsVDB.Tables["DMIFiles"].Select("", "", DataViewRowState.CurrentRows))
                {
                    // Only reviewed files with a nonzero alert count are compared; a file is
                    // marked changed when its number of alerts differs, a saved ModNo alert is
                    // gone, or an alert date moved, e.g. two saved alerts against three now.
                    if (r["Alerts"].ToString().Trim() != "Process" && r["Alerts"].ToString().Trim() != "Removed" && r["Alerts"].ToString().Trim() != "Modified" && r["Alerts"].ToString().Trim() != "0" && r["Reviewed"].ToString().Trim() != "")
                    {
                        DataRow[] nAlert = dtAlertOrig.Select("FileCode = '" + r["FileCode"].ToString() + "'");

                        if (nAlert.Length > 0)
                        {
                            DataRow[] nAlert2 = dtCurrAlerts.Select("FileCode = '" + r["FileCode"].ToString() + "'");

                            if (nAlert.Length != nAlert2.Length)
                            {
                                htFileAlertChgd[r["FileCode"]] = r["FileCode"];
                            }
                            else
                            {
                                foreach (DataRow r2 in nAlert)
                                {
                                    // Find uses the key cloned from AlertDates, FileCode and
                                    // ModNo.
                                    DataRow rNew = dtCurrAlerts.Rows.Find(new object[] { r2["FileCode"], r2["ModNo"] });
                                    if (rNew == null)
                                    {
                                        htFileAlertChgd[r2["FileCode"]] = r["FileCode"];
                                        break;
                                    }

                                    if ((DateTime)rNew["AlertDate"] != (DateTime)r2["AlertDate"])
                                    {
                                        htFileAlertChgd[r2["FileCode"]] = r["FileCode"];
                                        break;
                                    }
                                }
                            }

                        }
                    }
                }
            }

            // Stored alerts of changed files are deleted so the merge below replaces them with
            // current ones; keys are cast to int.
            foreach (int key in htFileAlertChgd.Keys)
            {
                DataRow[] rData = dsVDB.Tables["AlertDates"].Select("FileCode = '" + key.ToString() + "'");
                foreach (DataRow r in rData)
                {
                    r.Delete();
                }
            }


            foreach (string key in htFileStatus.Keys)
            {
                if (htFileStatus[key].ToString().Trim() == "Modified" || htFileStatus[key].ToString().Trim() == "Removed")
                {
                    // Modified and Removed files also lose their stored alerts; each such name
                    // must still have a DMIFiles row.
                    DataRow[] fRow = dsVDB.Tables["DMIFiles"].Select("CompName = '" + EscapeFilterValue(key.ToString()) + "'");
                    DataRow[] aRow = dsVDB.Tables["AlertDates"].Select("FileCode ='" + fRow[0]["FileCode"].ToString() + "'");
                    foreach (DataRow r in aRow)
                    {
                        r.Delete();
                    }
                }
            }

            // The merge writes the current alerts into the stored table.
            dsVDB.Tables["AlertDates"].Merge(dtCurrAlerts);
        }

        /// <summary>
        /// Escape a value for use inside a quoted filter expression.
        /// </summary>
        /// <param name="value">Value to escape.</param>
        /// <returns>Escaped value.</returns>
        private static string EscapeFilterValue(string value)
        {
            // Doubling single quotes keeps a name such as a'b.dmi, sent as a''b.dmi, inside a
            // quoted filter literal; null passes through.
            return value?.Replace("'", "''");
        }
        #endregion

        #region Mainform specific methods

        public int FilesToProcess
        {
            get { return _filesToProcess; }
        }

        public int FilesToRemove
        {
            get { return _filesToRemove; }
        }


        /// <summary>
        /// Create table to populate unbound data grid.
        /// </summary>
        /// <returns>DataTable created.</returns>
        public DataTable GetGridData()
        {
            _filesToProcess = 0;
            _filesToRemove = 0;

            //  Create table
            DataTable dtGrid = dsVDB.Tables["DMIFiles"].Clone();

            // Merge order sets grid order: Process, Modified, Removed, then unreviewed files with
            // alerts, then changed alerts already reviewed, then the rest by Action date; with the
            // key cloned from DMIFiles a row already present is updated in place, so each file
            // appears once at its first position.
            dtGrid.Merge(new DataView(dsVDB.Tables["DMIFiles"], "Alerts = 'Process'", "CompName asc", DataViewRowState.CurrentRows).ToTable());
            dtGrid.Merge(new DataView(dsVDB.Tables["DMIFiles"], "Alerts = 'Modified'", "CompName asc", DataViewRowState.CurrentRows).ToTable());
            dtGrid.Merge(new DataView(dsVDB.Tables["DMIFiles"], "Alerts = 'Removed'", "CompName asc", DataViewRowState.CurrentRows).ToTable());

            //  Get products that do not have alerts
            StringBuilder sb = new StringBuilder("");
            int iAlert;
            foreach (DataRow r in dsVDB.Tables["DMIFiles"].Select("", "", DataViewRowState.CurrentRows))
            {
                // A status word fails to parse and counts as zero alerts.
                int.TryParse(r["Alerts"].ToString(), out iAlert);

                if (r["Reviewed"].ToString().Trim() == "" && iAlert > 0)
                {
                    sb.Append(" FileCode = '" + r["FileCode"].ToString().Trim() + "' OR");
                }
            }

            // Removing three characters drops the trailing " OR", e.g. " FileCode = '12' OR
            // FileCode = '34' OR" becomes " FileCode = '12' OR FileCode = '34'".
            if (sb.Length > 0)
            {
                //  Remove last OR
                sb.Remove(sb.Length - 3, 3);

                dtGrid.Merge(new DataView(dsVDB.Tables["DMIFiles"], sb.ToString(), "CompName asc", DataViewRowState.CurrentRows).ToTable());
                // sb is emptied so the next filter starts fresh.
                sb.Remove(0, sb.Length);
            }

            //  Files where alerts changed, need to not add reviewed if already in list
            foreach (int key in htFileAlertChgd.Keys)
            {
                // Changed alerts are listed here only for files already reviewed in the last saved
                // state; dtOrig must hold each key.
                if (dtOrig.Rows.Find(key)["Reviewed"].ToString().Trim() != "")
                {
                    sb.Append(" FileCode = '" + key.ToString() + "' OR");
                }
            }

            if (sb.Length > 0)
            {
                //  Remove last OR
                sb.Remove(sb.Length - 3, 3);

                dtGrid.Merge(new DataView(dsVDB.Tables["DMIFiles"], sb.ToString(), "CompName asc", DataViewRowState.CurrentRows).ToTable());
            }


            dtGrid.Merge(new DataView(dsVDB.Tables["DMIFiles"], "", "Action asc", DataViewRowState.CurrentRows).ToTable());
            
            // AcceptChanges makes every merged row Unchanged, so the Delete below marks rows
            // Deleted instead of removing them.
            dtGrid.AcceptChanges();

            // NextSOL and Action must allow null before the year-1 placeholders are swapped for
            // DBNull, which shows as blank.
            dtGrid.Columns["NextSOL"].AllowDBNull = true;
            dtGrid.Columns["Action"].AllowDBNull = true;

            foreach (DataRow r in dtGrid.Rows)
            {
                //  Don't show removed files
                if (htFileProcessRemoved.ContainsKey(r["CompName"])) { r.Delete(); continue; }

                //  Counts
                if (r["Alerts"].ToString() == "Process" || r["Alerts"].ToString() == "Modified") _filesToProcess++;
                if (r["Alerts"].ToString() == "Removed") _filesToRemove++;

                if (DateTime.Parse(r["NextSOL"].ToString()) == new DateTime(1, 1, 1)) r["NextSOL"] = System.DBNull.Value;
                if (DateTime.Parse(r["Action"].ToString()) == new DateTime(1, 1, 1)) r["Action"] = System.DBNull.Value;
                // The extension is cut at the last dot, e.g. abc.dmi shows as abc.
                r["CompName"] = ((string)(r["CompName"])).Remove(r["CompName"].ToString().LastIndexOf('.'));

            }
            return dtGrid;
        }

        ///<summary> 
        ///Create a new report viewer if the report file exists.
        ///</summary>
        ///<param name="reportID">Report ID, used to pull the report with .rpt extension</param>
        ///<returns>New report viewer if the file exists</returns>
        public ReportingUtils.WPFRptViewer RunReport(string reportID)
        {
            //Checking for the report files residence
            string rpt = Application.StartupPath.ToString() + @"\Reports\" + reportID + "_01.rpt";
            // The report file is <startup folder>\Reports\<reportID>_01.rpt; when it is missing
            // the user is told and null is returned.
            if (!File.Exists(rpt))
            {
                DMIMessageBox.Show(_main, "Report File (" + rpt + ") does not exist.  Please contact support for assistance.", "File No Found", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }

            //Updating the data being used to build the report: filtering for errors
            string expr = "";
            // Files whose htFilePrint value is "Process" are left out; the others become an OR
            // filter on FileCode.
            foreach (int key in htFilePrint.Keys)
            {
                if (htFilePrint[key] != null && htFilePrint[key].ToString().Trim() != "Process")
                {
                    expr += " FileCode = '" + key.ToString() + "' OR";
                }
            }

            if (expr.Length > 0)
            {
                // Removing two characters strips the final "OR" and leaves a trailing space; an
                // empty expression selects every SOL row.
                expr = expr.Remove(expr.Length - 2);
            }

            // Filtering a copy leaves ds itself intact for later reports.
            DataSet rds = ds.Copy();
            rds.Tables["SOL"].Clear();
            rds.Tables["SOL"].Merge(new DataView(ds.Tables["SOL"], expr, "", DataViewRowState.CurrentRows).ToTable());

            //Generate report
            crGenerator rGenerator = new crGenerator();
            rGenerator.getReport(ref rds, reportID, rpt, true);
            var dtHdr = rGenerator.Hdr;
            var dtDet = rGenerator.Det;
            dtDet.PrimaryKey = null;

            return ShowReport(dtDet, dtHdr, rpt, reportID);
        }

        // Kept apart from RunReport so that a missing report file is reported where WPF cannot be
        // loaded (Mono): the viewer's type is needed only when this method runs.
        private ReportingUtils.WPFRptViewer ShowReport(DataTable dtDet, DataTable dtHdr, string rpt, string reportID)
        {
            // ReportPos, whose fields StartUp loads from the startup file, places the viewer; the
            // progress form is hidden before RunIt shows the report.
            ReportingUtils.WPFRptViewer wpfRptViewer = new ReportingUtils.WPFRptViewer(dtDet, dtHdr, rpt, reportID);
            ReportPos.Place(wpfRptViewer);

            //Hide the progress meter
            if (_main != null)
            {
                _main.pm.Hide();
            }


            wpfRptViewer.RunIt();


            return wpfRptViewer;
        }

        #endregion
    }
}
