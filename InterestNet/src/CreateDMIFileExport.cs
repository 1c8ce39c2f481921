/*
 * Builds a new interest file in two steps. CreateFile reserves a file identifier in the local
 * read/write store held by the IntNetAppObj singleton and writes that store's default rows. It
 * then fills the in-memory general dataset with FileInfo and DBInfo rows. SaveNewFile creates the
 * vdb file at the constructor's path and writes every dataset that has rows into it within one
 * batch. The header properties must be set before CreateFile, and CreateFile must run before
 * SaveNewFile because it sets the path the save uses; both report failure as negative codes.
 */
using System;
using System.Collections;
using InterestNetSingleton;
using InterestNet;
using TypedDataSets;
using System.Data;
using DataVdb;

namespace InterestNet
{
    /// <summary>
    /// Holds the eleven datasets that make up one file, plus its header values, and disposes
    /// whichever dataset instances it holds when disposed.
    /// </summary>
    public class CreateDMIFileExport : IDisposable
    {
        /// <summary>
        /// Set on the first Dispose call, so later calls skip disposing the datasets again.
        /// </summary>
        bool disposed = false;
        private string _filePath;
        private int _nVersion;
        private string _fileName;
        private string _clientName;
        private string _useInit;
        private string _userName;
        private string _userOffice;
        private string _userComments;
        private int _modCount;
        private dsGeneral _TmpGeneral;
        private dsModule _TmpModule;
        private dsPenEstPayCorp _TmpPenEstPayCorp;
        private dsPenEstPayInd _TmpPenEstPayInd;
        private dsPenFraud _TmpPenFraud;
        private dsPenFTD _TmpPenFTD;
        private dsPenFTFP _TmpPenFTFP;
        private dsProc _TmpProc;
        private dsQuickCalc _TmpQuickCalc;
        private dsAcctAnal _TmpAcctAnal;
        private CustInt _TmpCustInt;
        /// <summary>
        /// Path that SaveNewFile creates and writes; it is copied from _filePath only when
        /// CreateFile runs and stays null until then.
        /// </summary>
        private string tempname;
        /// <summary>
        /// Captured at construction; CreateFile reads startup data through it but reaches the local
        /// store through IntNetAppObj.Instance directly.
        /// </summary>
        InterestNetSingleton.IntNetAppObj _AppObj;

        /// <summary>
        /// Creates an empty instance of every dataset, so each getter returns a usable dataset
        /// until a caller assigns another.
        /// </summary>
        public CreateDMIFileExport(string filepath)
        {
            this._filePath = filepath;

            this._TmpGeneral = new dsGeneral();
            this._TmpModule = new dsModule();
            this._TmpPenEstPayCorp = new dsPenEstPayCorp();
            this._TmpPenEstPayInd = new dsPenEstPayInd();
            this._TmpPenFraud = new dsPenFraud();
            this._TmpPenFTD = new dsPenFTD();
            this._TmpPenFTFP = new dsPenFTFP();
            this._TmpProc = new dsProc();
            this._TmpQuickCalc = new dsQuickCalc();
            this._TmpAcctAnal = new dsAcctAnal();
            this._TmpCustInt = new CustInt();
            this._AppObj = IntNetAppObj.Instance;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing true (from Dispose) it disposes all eleven datasets; from the finalizer
        /// it touches no other objects and only marks the instance disposed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // dispose-time code
                    this._TmpGeneral.Dispose();
                    this._TmpModule.Dispose();
                    this._TmpPenEstPayCorp.Dispose();
                    this._TmpPenEstPayInd.Dispose();
                    this._TmpPenFraud.Dispose();
                    this._TmpPenFTD.Dispose();
                    this._TmpPenFTFP.Dispose();
                    this._TmpProc.Dispose();
                    this._TmpQuickCalc.Dispose();
                    this._TmpAcctAnal.Dispose();
                    this._TmpCustInt.Dispose();
                }
            }
            this.disposed = true;
        }

        /// <summary>
        /// Runs only when Dispose was never called, since Dispose suppresses finalization.
        /// </summary>
        ~CreateDMIFileExport()
        {
            Dispose(false);
        }

        #region Public properties n stuff

        public int NVersion
        {
            get { return this._nVersion; }
            set { this._nVersion = value; }
        }

        public string FileName
        {
            get { return this._fileName; }
            set { this._fileName = value; }
        }

        /// <summary>
        /// Copied into FileInfo.ClientName by CreateFile; the other string header properties feed
        /// FileInfo the same way.
        /// </summary>
        public string ClienName
        {
            get { return this._clientName; }
            set { this._clientName = value; }
        }

        public string UserInit
        {
            get { return this._useInit; }
            set { this._useInit = value; }
        }

        public string UserName
        {
            get { return this._userName; }
            set { this._userName = value; }
        }

        public string UserOffice
        {
            get { return this._userOffice; }
            set { this._userOffice = value; }
        }

        public string UserComments
        {
            get { return this._userComments; }
            set { this._userComments = value; }
        }

        /// <summary>
        /// Copied into FileInfo.ModCount by CreateFile, where zero or a negative value is stored as
        /// 1.
        /// </summary>
        public int ModCount
        {
            get { return this._modCount; }
            set { this._modCount = value; }
        }

        /// <summary>
        /// Unlike the other datasets this one has no setter, so the FileInfo, DBInfo and TblInfo
        /// rows added later always go into the instance made by the constructor.
        /// </summary>
        public dsGeneral TmpGeneral
        {
            get { return this._TmpGeneral; }
        }

        public dsModule TmpModule
        {
            get { return this._TmpModule; }
            set { this._TmpModule = value; }
        }

        public CustInt TmpCustInt
        {
            get { return this._TmpCustInt; }
            set { this._TmpCustInt = value; }
        }

        public dsPenEstPayCorp TmpPenEstPayCorp
        {
            get { return this._TmpPenEstPayCorp; }
            set { this._TmpPenEstPayCorp = value; }
        }

        public dsPenEstPayInd TmpPenEstPayInd
        {
            get { return this._TmpPenEstPayInd; }
            set { this._TmpPenEstPayInd = value; }
        }

        public dsPenFraud TmpPenFraud
        {
            get { return this._TmpPenFraud; }
            set { this._TmpPenFraud = value; }
        }

        public dsPenFTD TmpPenFTD
        {
            get { return this._TmpPenFTD; }
            set { this._TmpPenFTD = value; }
        }

        public dsPenFTFP TmpPenFTFP
        {
            get { return this._TmpPenFTFP; }
            set { this._TmpPenFTFP = value; }
        }

        public dsProc TmpProc
        {
            get { return this._TmpProc; }
            set { this._TmpProc = value; }
        }

        public dsQuickCalc TmpQuickCalc
        {
            get { return this._TmpQuickCalc; }
            set { this._TmpQuickCalc = value; }
        }

        public dsAcctAnal TmpAcctAnal
        {
            get { return this._TmpAcctAnal; }
            set { this._TmpAcctAnal = value; }
        }

        #endregion

        /// <summary>
        /// Returns 0 on success. A failed store load returns -110 plus the loader's result (a
        /// result of 3 gives -107), a failed index update returns -120 plus its result, and any
        /// exception returns -9999.
        /// </summary>
        public int CreateFile()
        {
            try
            {
                // SaveNewFile reads this field, so a save without a prior CreateFile has no path.
                tempname = this._filePath;
                dsLocalRW dsTemp = new dsLocalRW();
                // Reloads the store from the system data folder, so the identifier below is chosen
                // against the FileNumbers list as it is on disk now.
                int temp = DataVdb.vdbDataLayer.LoadVDBtoDS(dsTemp, IntNetAppObj.Instance.SysData + @"\INLocalRW.dat");
                if (temp != 0)
                {
                    return (-110 + temp);
                }
                IntNetAppObj.Instance.INLocalRW = dsTemp;

                // Get a File Number
                RNG rnnGenerator = new RNG(100, 1, 99999999, IntNetAppObj.Instance.INLocalRW.FileNumbers, "Identifier");
                int identifier = rnnGenerator.getNo();
                rnnGenerator = null;

                // Insert File number into FileNumbers for locking
                dsLocalRW.FileNumbersRow fnRow;
                // The new row exists only in memory until the index update below writes the store.
                fnRow = IntNetAppObj.Instance.INLocalRW.FileNumbers.NewFileNumbersRow();
                fnRow.Identifier = identifier;
                IntNetAppObj.Instance.INLocalRW.FileNumbers.AddFileNumbersRow(fnRow);

                // Default Identifier and defaults
                dsLocalRW.FileDefaultsRow fdRow = IntNetAppObj.Instance.INLocalRW.FileDefaults.NewFileDefaultsRow();
                fdRow.Identifier = identifier;
                // Defaults stored for the new identifier; both run-to values start at the creation
                // date.
                fdRow.CurrModNo = 1;
                fdRow.ViewAll = 1;
                fdRow.ShowFilter = 4;
                fdRow.NettingOn = 1;
                fdRow.RMMulti = 1;
                fdRow.RMSingle = 1;
                // Dates are stored as integers in year, month, day order: month 3 and day 7 give a
                // value ending in 0307.
                fdRow.CreateDT = System.DateTime.Now.Year * 10000 + System.DateTime.Now.Month * 100 + System.DateTime.Now.Day;
                fdRow.DeleteCnt = 0;
                fdRow.RunToMulti = System.DateTime.Now.Year * 10000 + System.DateTime.Now.Month * 100 + System.DateTime.Now.Day;
                fdRow.RunToSingle = System.DateTime.Now.Year * 10000 + System.DateTime.Now.Month * 100 + System.DateTime.Now.Day;
                IntNetAppObj.Instance.INLocalRW.FileDefaults.AddFileDefaultsRow(fdRow);

                // --- DMI - UpdateIndexedTable must have all tables
                System.Data.DataSet dsTemp1 = ((System.Data.DataSet)IntNetAppObj.Instance.INLocalRW).Copy();
                string[] aParentTbls = { "FileDefaults", "FileNumbers" };
                DataVdb.UpdateIndexedTable aRWlock = new UpdateIndexedTable(IntNetAppObj.Instance.SysData + @"\INLocalRW.dat", dsTemp1, aParentTbls);
                try
                {
                    // Update index to lock record
                    temp = aRWlock.Update(DataVdb.vdbDataLayer.IRPW, DataVdb.vdbDataLayer.OIRPW);
                    // A non-zero result returns -120 plus that result, and the singleton keeps the
                    // uncopied store with the two new rows.
                    if (temp != 0)
                        return -120 + temp;
                    // The singleton switches to the written copy only after a successful update.
                    // The cast through object needs the copy to be a dsLocalRW at runtime;
                    // otherwise the exception path returns -9999.
                    IntNetAppObj.Instance.INLocalRW = (dsLocalRW)((object)dsTemp1);
                }
                finally
                {
                    // Runs on both the early return and success, so the updater is always
                    // released.
                    if (aRWlock != null) aRWlock.Dispose();
                }

                // FileInfo Row
                dsGeneral.FileInfoRow fiRow = _TmpGeneral.FileInfo.NewFileInfoRow();
                // The FileInfo row takes its dates from the defaults row written above, so the
                // file's creation and run-to dates match the stored defaults.
                fiRow.nVersion = _nVersion;
                fiRow.nRelease = DataUtil.FIN48ReleasePatch(IntNetAppObj.Instance.ExecutingAssemblyVersion);
                fiRow.FileType = 1; // Interest
                fiRow.CreationDT = (int)fdRow.CreateDT;
                // A header count of 0 or -2 is stored as 1; a count of 5 stays 5.
                fiRow.ModCount = (_modCount > 0 ? _modCount : 1);
                fiRow.ModSource = 0;
                fiRow.ClientName = _clientName;
                fiRow.UserInit = _useInit;
                fiRow.UserName = _userName;
                fiRow.UserOffice = _userOffice;
                fiRow.UserComments = _userComments;
                fiRow.RunToNet = (int)fdRow.RunToMulti;
                fiRow.RunToMod = (int)fdRow.RunToSingle;
                fiRow.Identifier = identifier;
                // Takes the first startup row with ItemType 1 and ItemDesc IDCode. If none exists,
                // indexing [0] throws and the method returns -9999 after the identifier has
                // already been written to the store.
                fiRow.LastUser = _AppObj.Startup.StartupData.Select("ItemType=1 and ItemDesc='IDCode'")[0]["ItemData"].ToString();
                fiRow.FileName = _fileName;
                fiRow.PSecW = "";
                _TmpGeneral.FileInfo.AddFileInfoRow(fiRow);

                // DBInfo Row
                dsGeneral.DBInfoRow dbInfo = _TmpGeneral.DBInfo.NewDBInfoRow();
                dbInfo.LastPack = System.DateTime.Now.Year * 10000 + System.DateTime.Now.Month * 100 + System.DateTime.Now.Day;
                dbInfo.AccessCnt = 1;
                dbInfo.UpdateCnt = 1;
                _TmpGeneral.DBInfo.AddDBInfoRow(dbInfo);

                // Only DBInfo rows are marked unchanged here; the FileInfo row stays in the Added
                // state.
                _TmpGeneral.DBInfo.AcceptChanges();

                // Both non-zero results returned earlier, so temp is 0 here.
                return temp;
            }
            catch (Exception ex)
            {
                // Every exception, including a null or missing startup row, ends here and becomes
                // -9999.
                System.Diagnostics.Trace.Write("ConvertDataError:  " + ex.Message.ToString() + "\n\nStack:  " + ex.StackTrace.ToString());
                DataUtil.TraceWrite(ex);
                return -9999;
            }
        }

        /// <summary>
        /// Returns 0 on success. Codes are -200 plus the create result, -300 plus the batch-open
        /// result, -400 plus a failed save's result, -500 plus the batch-close result, and -9999
        /// for any exception.
        /// </summary>
        public int SaveNewFile()
        {
            bool bBatchOpen = false;
            try
            {
                //// --- Create the Structure and save
                ArrayList alTables = new ArrayList();

                #region Create a table list for the data base
                // Checks all eleven datasets in a fixed order; only those with at least one row in
                // any table get a table list entry.
                for (int i = 1; i <= 11; i++)
                {
                    DataSet dsTest = new DataSet();
                    switch (i)
                    {
                        case 1: // General
                            // The copies are used only for the row check and the dataset name; the
                            // saves below write the original instances.
                            dsTest = _TmpGeneral.Copy();
                            break;
                        case 2: // Modules
                            dsTest = _TmpModule.Copy();
                            break;
                        case 3: // PenEstPayCrop
                            dsTest = _TmpPenEstPayCorp.Copy();
                            break;
                        case 4: // PenEstPayInd
                            dsTest = _TmpPenEstPayInd.Copy();
                            break;
                        case 5: // PenFraud
                            dsTest = _TmpPenFraud.Copy();
                            break;
                        case 6: // PenFTD
                            dsTest = _TmpPenFTD.Copy();
                            break;
                        case 7: // PenFTFP
                            dsTest = _TmpPenFTFP.Copy();
                            break;
                        case 8: // Proc
                            dsTest = _TmpProc.Copy();
                            break;
                        case 9: // QuickCalc
                            dsTest = _TmpQuickCalc.Copy();
                            break;
                        case 10: // AcctAnal
                            dsTest = _TmpAcctAnal.Copy();
                            break;
                        case 11: // CustInt
                            dsTest = _TmpCustInt.Copy();
                            break;
                    }
                    bool bHasRows = false;
                    // Stops at the first table with rows; a dataset whose tables are all empty is
                    // left out of the new file.
                    foreach (DataTable dt in dsTest.Tables)
                    {
                        if (dt.Rows.Count > 0)
                        {
                            bHasRows = true;
                            break;
                        }
                    }
                    if (bHasRows)
                    {
                        // The DataSetName is the key that the save switch below matches in upper
                        // case.
                        alTables.Add(dsTest.DataSetName);
                    }
                }
                #endregion

                #region Update With dataset with table info
                DataTable dtTblInfo = new DataTable();
                // After CreateFile the general dataset has FileInfo and DBInfo rows, so it is
                // always in the list; dtTblInfo comes back with one row per created table.
                int nRet = DataVdb.vdbDataLayer.CreateNewVdb(tempname, true, alTables, ref dtTblInfo);
                if (nRet != 0)
                {
                    return -200 + nRet;
                }
                // Each returned name and UpdateCnt becomes a TblInfo row in the general dataset,
                // which is saved along with the others below.
                foreach (DataRow dr in dtTblInfo.Rows)
                {
                    dsGeneral.TblInfoRow tblInfo = _TmpGeneral.TblInfo.NewTblInfoRow();
                    tblInfo.TblName = dr["TblName"].ToString();
                    tblInfo.UpdateCnt = (int)dr["UpdateCnt"];
                    _TmpGeneral.TblInfo.AddTblInfoRow(tblInfo);
                }
                _TmpGeneral.TblInfo.AcceptChanges();
                #endregion

                #region Save Data to Tables
                // Writing must be allowed before the batch is opened on the new file.
                DataVdb.vdbDataLayer.ReadOnly = false;
                nRet = DataVdb.vdbDataLayer.OpenVDBBatch(tempname);
                if (nRet != 0)
                {
                    return -300 + nRet;
                }
                // Tells the catch block a batch is open and must be closed.
                bBatchOpen = true;
                foreach (string stbl in alTables)
                {
                    DataSet saveDs;
                    // Names are upper-cased before matching, so the case labels must match the
                    // upper-case DataSetName; a name that matches none saves an empty DataSet.
                    switch (stbl.ToUpper())
                    {
                        case "DSGENERAL":
                            saveDs = _TmpGeneral;
                            break;
                        case "DSMODULE":
                            saveDs = _TmpModule;
                            break;
                        case "DSPENFTD":
                            saveDs = _TmpPenFTD;
                            break;
                        case "DSPENESTPAYCORP":
                            saveDs = _TmpPenEstPayCorp;
                            break;
                        case "DSPENESTPAYIND":
                            saveDs = _TmpPenEstPayInd;
                            break;
                        case "DSPENFRAUD":
                            saveDs = _TmpPenFraud;
                            break;
                        case "DSPENFTFP":
                            saveDs = _TmpPenFTFP;
                            break;
                        case "DSPROC":
                            saveDs = _TmpProc;
                            break;
                        case "DSQUICKCALC":
                            saveDs = _TmpQuickCalc;
                            break;
                        case "DSACCTANAL":
                            saveDs = _TmpAcctAnal;
                            break;
                        case "CUSTINT":
                            saveDs = _TmpCustInt;
                            break;
                        default:
                            saveDs = new DataSet();
                            break;
                    }
                    // The general dataset goes with every save; because it passes by ref through a
                    // local, any replacement the call makes lands in dtmp and not in the field.
                    DataSet dtmp = _TmpGeneral;
                    nRet = DataVdb.vdbDataLayer.SaveDataChanges(tempname, ref saveDs, ref dtmp);
                    if (nRet != 0)
                    {
                        // The flag is cleared before closing, so an exception thrown by the close
                        // is not followed by a second close in the catch block.
                        bBatchOpen = false;
                        DataVdb.vdbDataLayer.CloseVDBBatch();
                        return -400 + nRet;
                    }
                } // End for loop
                bBatchOpen = false;
                // The batch is closed whether or not the close reports an error; a non-zero result
                // returns -500 plus that result.
                nRet = DataVdb.vdbDataLayer.CloseVDBBatch();
                if (nRet != 0)
                {
                    return -500 + nRet;
                }
                #endregion

                // Always 0 here, since every non-zero result returned earlier.
                return nRet;
            }
            catch (Exception ex)
            {
                // Closes a batch left open by an exception thrown during the saves; its close
                // result is ignored because -9999 is returned anyway.
                if (bBatchOpen)
                {
                    bBatchOpen = false;
                    DataVdb.vdbDataLayer.CloseVDBBatch();
                }
                System.Diagnostics.Trace.Write("ConvertDataError:  " + ex.Message.ToString() + "\n\nStack:  " + ex.StackTrace.ToString());
                DataUtil.TraceWrite(ex);
                return -9999;
            }
        }
    }
}
