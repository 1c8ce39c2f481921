/*
 * Creates a new data file at a given path, filled with default data. CreateFile first reserves a
 * numeric identifier in the shared local read/write store and writes a defaults row for it back to
 * that store. It then fills the in-memory general and module datasets with one file-info row, one
 * module, a starter transcript row, a TIN row and database info. Only datasets that hold rows are
 * named to the data layer, which creates the file and returns per-table update counts that become
 * TblInfo rows. Each named dataset is then saved in one batch. Set the properties before calling
 * CreateFile, because it is the only place that reads them.
 */
using System;
using System.Collections;
using System.Data;
using InterestNetSingleton;

namespace InterestNet
{
    /// <summary>
    /// This class wraps up the functionality for creating a new DMI input file
    /// with all necessary default data.
    /// </summary>
    public class CreateNewDMIFile : IDisposable
    {
        /// <summary>
        /// Makes Dispose(bool) run its cleanup only once, however often Dispose is called.
        /// </summary>
        private Boolean disposed = false;

        /// <summary>
        /// Output path for the new file, taken from the constructor and used by CreateFile for
        /// creating, opening and saving.
        /// </summary>
        private string _filePath;
        /// <summary>
        /// These strings start empty, so the FileInfo row gets "" rather than null when a caller
        /// leaves a property unset.
        /// </summary>
        private string _fileName = "";
        private string _clientName = "";
        private string _useInit = "";
        private string _userName = "";
        private string _userOffice = "";
        private string _userComments = "";
        /// <summary>
        /// Written to FileInfo.nVersion; TCList is chosen from the separate _AppObj.NVersion, not
        /// from this value.
        /// </summary>
        private int _nVersion;

        /// <summary>
        /// Eleven datasets: CreateFile adds rows only to the general and module sets, and any set
        /// that ends up holding rows is saved into the new file.
        /// </summary>
        private TypedDataSets.dsGeneral _TmpGeneral;
        private TypedDataSets.dsModule _TmpModule;
        private TypedDataSets.dsPenEstPayCorp _TmpPenEstPayCorp;
        private TypedDataSets.dsPenEstPayInd _TmpPenEstPayInd;
        private TypedDataSets.dsPenFraud _TmpPenFraud;
        private TypedDataSets.dsPenFTD _TmpPenFTD;
        private TypedDataSets.dsPenFTFP _TmpPenFTFP;
        private TypedDataSets.dsProc _TmpProc;
        private TypedDataSets.dsQuickCalc _TmpQuickCalc;
        private TypedDataSets.dsAcctAnal _TmpAcctAnal;
        private TypedDataSets.CustInt _TmpCustInt;

        /// <summary>
        /// Application singleton that supplies the system data folder, the local read/write store,
        /// startup data, the assembly version and the MarkAddTxns flag.
        /// </summary>
        private InterestNetSingleton.IntNetAppObj _AppObj;

        /// <summary>
        /// Only constructor, require a path
        /// </summary>
        public CreateNewDMIFile(string filepath)
        {
            _filePath = filepath;

            // The singleton is captured once here; CreateFile later replaces its INLocalRW
            // property.
            _AppObj = InterestNetSingleton.IntNetAppObj.Instance;

            // initialize these instances for ease of use
            _TmpGeneral = new TypedDataSets.dsGeneral();
            _TmpModule = new TypedDataSets.dsModule();
            _TmpPenEstPayCorp = new TypedDataSets.dsPenEstPayCorp();
            _TmpPenEstPayInd = new TypedDataSets.dsPenEstPayInd();
            _TmpPenFraud = new TypedDataSets.dsPenFraud();
            _TmpPenFTD = new TypedDataSets.dsPenFTD();
            _TmpPenFTFP = new TypedDataSets.dsPenFTFP();
            _TmpProc = new TypedDataSets.dsProc();
            _TmpQuickCalc = new TypedDataSets.dsQuickCalc();
            _TmpAcctAnal = new TypedDataSets.dsAcctAnal();
            _TmpCustInt = new TypedDataSets.CustInt();
        }

        //Implement IDisposable.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                // Only an explicit Dispose releases the datasets; the finalizer passes false and
                // touches no other managed object, since those may already be finalized.
                if (disposing)
                {
                    _TmpGeneral.Dispose();
                    _TmpModule.Dispose();
                }
            }
            // Set outside the check, so repeated calls leave the flag true and do nothing else.
            disposed = true;
        }

        //Use C# destructor syntax for finalization code.
        ~CreateNewDMIFile()
        {
            // Runs only when Dispose was never called, because Dispose suppresses finalization.
            Dispose(false);
        }

        /// <summary>
        /// Callers set these before CreateFile; each one is copied into the matching FileInfo
        /// column.
        /// </summary>
        public int NVersion
        {
            get { return _nVersion; }
            set { _nVersion = value; }
        }
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }
        public string ClienName
        {
            get { return _clientName; }
            set { _clientName = value; }
        }
        public string UserInit
        {
            get { return _useInit; }
            set { _useInit = value; }
        }
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        public string UserOffice
        {
            get { return _userOffice; }
            set { _userOffice = value; }
        }
        public string UserComments
        {
            get { return _userComments; }
            set { _userComments = value; }
        }

        /// <summary>
        /// User has the option of selecting to create an FTD module.
        /// </summary>
        public Boolean CreateFTDModule { get; set; }

        /// <summary>
        /// After a successful CreateFile this holds the FileInfo, DBInfo and TblInfo rows that were
        /// written.
        /// </summary>
        public TypedDataSets.dsGeneral TmpGeneral
        {
            get { return _TmpGeneral; }
        }
        public TypedDataSets.dsModule TmpModule
        {
            get { return _TmpModule; }
        }
        /// <summary>
        /// Uses the member variables to create a new .DMI file
        /// select one of the existing blank base dmi files replace portions of it's Profile table
        /// and Module table and update the general table
        /// </summary>
        public Int32 CreateFile()
        {
            // Each stage returns its own negative base plus the data layer's nonzero code, for
            // example a load result of 3 gives -107; any exception gives -9999 and success gives
            // 0.
            try
            {
                string strOutputFile = _filePath;
                //98.30.50 get unique identifier here - temp variable has identifier column from original load
                // 7.1.0.0 modified local refs to use AppObj variables instead of Session variables.

                TypedDataSets.dsLocalRW tempDS = new TypedDataSets.dsLocalRW();

                // Reloads the local read/write store from the system data folder, so the
                // identifier is drawn against current contents.
                Int32 nReturn = DataVdb.vdbDataLayer.LoadVDBtoDS(tempDS, _AppObj.SysData + @"\INLocalRW.dat");
                if (nReturn != 0)
                    return (-110 + nReturn);
                // The fresh copy goes on the singleton before the identifier is drawn, and the new
                // rows below are added directly to it.
                _AppObj.INLocalRW = tempDS;
                
                // nIDNo keys both rows added below and FileInfo.Identifier, linking the new file
                // to its defaults in the local store.
                RNG r = new RNG(100, 1, 99999999, _AppObj.INLocalRW.FileNumbers, "Identifier");
                int nIDNo = r.getNo();
                r = null;

                TypedDataSets.dsLocalRW.FileNumbersRow frowN = _AppObj.INLocalRW.FileNumbers.NewFileNumbersRow();
                frowN.Identifier = nIDNo;
                _AppObj.INLocalRW.FileNumbers.AddFileNumbersRow(frowN);

                TypedDataSets.dsLocalRW.FileDefaultsRow frow = _AppObj.INLocalRW.FileDefaults.NewFileDefaultsRow();
                frow.Identifier = nIDNo;
                frow.CurrModNo = 1;
                frow.ViewAll = 1; //go to first module
                frow.ShowFilter = 4;
                frow.NettingOn = 1; //are these netted by default   yes boss
                frow.RMMulti = 1;
                frow.RMSingle = 1;
                // Dates are stored as yyyymmdd integers; for month 3 and day 7 the sum ends in
                // 0307 after the year times 10000.
                frow.CreateDT = (System.DateTime.Now.Year * 10000 + System.DateTime.Now.Month * 100 + System.DateTime.Now.Day);
                frow.DeleteCnt = 0;
                frow.RunToMulti = (System.DateTime.Now.Year * 10000 + System.DateTime.Now.Month * 100 + System.DateTime.Now.Day);
                frow.RunToSingle = (System.DateTime.Now.Year * 10000 + System.DateTime.Now.Month * 100 + System.DateTime.Now.Day);
                _AppObj.INLocalRW.FileDefaults.AddFileDefaultsRow(frow);

                // The copy, which already holds the two new rows, is what gets written; the
                // singleton receives it only after Update returns 0.
                DataSet WriteBack = _AppObj.INLocalRW.Copy();
                // Only these two keyed tables are written back to the store.
                string[] keytables = new string[2] { "FileDefaults", "FileNumbers" };
                DataVdb.UpdateIndexedTable iTable = new DataVdb.UpdateIndexedTable(_AppObj.SysData + @"\INLocalRW.dat", WriteBack, keytables);

                try
                {
                    nReturn = iTable.Update(DataVdb.vdbDataLayer.IRPW, DataVdb.vdbDataLayer.OIRPW);
                    if (nReturn != 0)
                        return (-120 + nReturn);
                    _AppObj.INLocalRW = (TypedDataSets.dsLocalRW)WriteBack;
                }
                finally
                {
                    // Runs on the early return as well, so the update object is released whatever
                    // Update returns.
                    iTable.Dispose();
                }
                /// <summary>Base the dsGeneral table's FileInfo table data
                /// on the exisitng portion of the given blank dmi file</summary>
                TypedDataSets.dsGeneral.FileInfoRow rowFI = _TmpGeneral.FileInfo.NewFileInfoRow();

                rowFI.nVersion = _nVersion;
                // 7.1.0.0.a changed the following LOC to set the proper release
                // 7.1.0.3 changed the following to use the appObj which is one level higher
                rowFI.nRelease = DataUtil.FIN48ReleasePatch(_AppObj.ExecutingAssemblyVersion);
                // ModCount 1 matches the single module built below.
                rowFI.FileType = 1;
                // The creation and run-to dates reuse the defaults row values, so the file and the
                // local store agree.
                rowFI.CreationDT = frow.CreateDT;
                rowFI.ModCount = 1;
                rowFI.ModSource = 0;
                rowFI.ClientName = _clientName;
                rowFI.UserInit = _useInit;
                rowFI.UserName = _userName;
                rowFI.UserOffice = _userOffice;
                rowFI.UserComments = _userComments;
                rowFI.RunToNet = frow.RunToMulti;
                rowFI.RunToMod = frow.RunToSingle;
                rowFI.Identifier = nIDNo;
                // 7.1.0.0 changed ID code sr to use app singleton and not session vars
                rowFI.LastUser = _AppObj.Startup.StartupData.Select("ItemType=1 and ItemDesc='IDCode'")[0]["ItemData"].ToString();

                rowFI.FileName = _fileName;
                rowFI.PSecW = "";
                _TmpGeneral.FileInfo.AddFileInfoRow(rowFI);

                /// <summary>Create the dsModule table and base the 
                /// values on what user has selected.</summary>
                TypedDataSets.dsModule.ModuleRow rowM = _TmpModule.Module.NewModuleRow();
                // Module 1 matches CurrModNo in the defaults row and the ModNo of the transcript
                // row.
                rowM.ModNo = 1;
                rowM.JurCD = 1;
                rowM.IDNo = "99-9999999";
                // Always the year before the current one, with month 12; running in any month of
                // year Y gives TaxYear Y-1.
                rowM.TaxYear = System.DateTime.Now.AddMonths(-12).Year;
                rowM.TaxMonth = 12;
                rowM.ModStatus = 3;
                rowM.GattOn = 1;
                rowM.GattDT = 19950101;
                rowM.GattAmount = 10000;
                // TaxType is 1 when the caller set CreateFTDModule, otherwise 2.
                rowM.TaxType = CreateFTDModule ? 1 : 2;
                rowM.GattMeth = 1;
                rowM.HotOn = 0;
                rowM.HotDT = 19910101;
                rowM.HotMeth = 3;
                rowM.ResetHot = 0;
                rowM.Hot2DT = 0;
                rowM.IntNo = 1001;
                rowM.ModDesc = "";
                rowM.OtherDT = 0;
                
                // Application versions 3, 5 and 7 get TCList 0; every other version gets 1.
                if (_AppObj.NVersion == 3 || _AppObj.NVersion == 5 || _AppObj.NVersion == 7)
                    rowM.TCList = 0;
                else
                    rowM.TCList = 1;
                _TmpModule.Module.AddModuleRow(rowM);

                /// <summary>
                /// create the new module's initial transcript row
                /// </summary>
                TypedDataSets.dsModule.TranscriptRow rowX = _TmpModule.Transcript.NewTranscriptRow();
                // ModNo 1 ties this transcript row to the module row above.
                rowX.ModNo = 1;
                rowX.TxnNo = 1;
                rowX.RefNo = 10;
                rowX.TranCD = 0;
                rowX.TxnDT = 0;
                rowX.TxnAMT = 0;
                rowX.SuspDT = 0;
                rowX.AdjDT = 0;
                // Added follows the application's MarkAddTxns setting: 1 when set, otherwise 0.
                rowX.Added = _AppObj.MarkAddTxns ? 1 : 0;
                rowX.SOLStartDT = 0;
                rowX.TranType = 10;
                rowX.ReduceGATT = 0;
                rowX.SuspCD = 100;
                rowX.DataSrce = 0;
                _TmpModule.Transcript.AddTranscriptRow(rowX);

                /// <summary>
                /// create the new module's initial tin row
                /// </summary>
                TypedDataSets.dsModule.TINRow rowT = _TmpModule.TIN.NewTINRow();
                // Same placeholder ID as the module row, so the module and its TIN row match.
                rowT.IDNo = "99-9999999";
                rowT.TPName = "<<NEW TAXPAYER>>";
                rowT.UserAdded = 1;
                _TmpModule.TIN.AddTINRow(rowT);

                /// <summary>Create the dsGeneral table's
                /// DBInfo table data</summary>
                TypedDataSets.dsGeneral.DBInfoRow rowDBI = _TmpGeneral.DBInfo.NewDBInfoRow();
                // Today as yyyymmdd, built like the dates above.
                rowDBI.LastPack = System.DateTime.Now.Year * 10000 + System.DateTime.Now.Month * 100 + System.DateTime.Now.Day;
                rowDBI.AccessCnt = 1;
                rowDBI.UpdateCnt = 1;
                _TmpGeneral.DBInfo.AddDBInfoRow(rowDBI);
                // Commits the row so DBInfo holds it in the Unchanged state.
                _TmpGeneral.DBInfo.AcceptChanges();

                /// <summary>Create the dsGeneral table's
                /// TblInfo table data</summary>
                ArrayList alST = new ArrayList();
                // Indices 1 to 11 each select one dataset; a copy is checked so the originals are
                // untouched, and the dataset's name is listed only if one of its tables has a row.
                for (Int32 i = 1; i <= 11; i++)
                {
                    DataSet tempDataSet = new DataSet();
                    switch (i)
                    {
                        case 1:
                            tempDataSet = _TmpGeneral.Copy();
                            break;
                        case 2:
                            tempDataSet = _TmpModule.Copy();
                            break;
                        case 3:
                            tempDataSet = _TmpPenEstPayCorp.Copy();
                            break;
                        case 4:
                            tempDataSet = _TmpPenEstPayInd.Copy();
                            break;
                        case 5:
                            tempDataSet = _TmpPenFraud.Copy();
                            break;
                        case 6:
                            tempDataSet = _TmpPenFTD.Copy();
                            break;
                        case 7:
                            tempDataSet = _TmpPenFTFP.Copy();
                            break;
                        case 8:
                            tempDataSet = _TmpProc.Copy();
                            break;
                        case 9:
                            tempDataSet = _TmpQuickCalc.Copy();
                            break;
                        case 10:
                            tempDataSet = _TmpAcctAnal.Copy();
                            break;
                        case 11:
                            tempDataSet = _TmpCustInt.Copy();
                            break;
                    }
                    Boolean boFoundRows = false;
                    foreach (DataTable dt in tempDataSet.Tables)
                        if (dt.Rows.Count > 0) { boFoundRows = true; break; }
                    if (boFoundRows) alST.Add(tempDataSet.DataSetName);    // Don't Add table name if table contains no rows
                }

                // CreateNewVdb fills this through ref with TblName and UpdateCnt columns, which
                // the loop below reads.
                DataTable dtTable = new DataTable();

                // Added to skip any table which cvontains no data
                nReturn = DataVdb.vdbDataLayer.CreateNewVdb(strOutputFile, true, alST, ref dtTable);
                // Creation is based only on the names gathered in alST.
                if (nReturn != 0)
                    return (-200 + nReturn);

                // Each table reported by the data layer becomes a TblInfo row in the general
                // dataset, which is saved in the batch below.
                foreach (DataRow tempRow in dtTable.Rows)
                {
                    TypedDataSets.dsGeneral.TblInfoRow rowTI = _TmpGeneral.TblInfo.NewTblInfoRow();
                    rowTI.TblName = tempRow["TblName"].ToString();
                    rowTI.UpdateCnt = (Int32)tempRow["UpdateCnt"];
                    _TmpGeneral.TblInfo.AddTblInfoRow(rowTI);
                }
                // Marks the new TblInfo rows as Unchanged, as was done for DBInfo.
                _TmpGeneral.TblInfo.AcceptChanges();

                // The data layer's ReadOnly flag is cleared before the batch is opened for
                // writing.
                DataVdb.vdbDataLayer.ReadOnly = false;
                nReturn = DataVdb.vdbDataLayer.OpenVDBBatch(strOutputFile);
                if (nReturn != 0)
                    return (-300 + nReturn);

                // Names are matched in upper case against each dataset's DataSetName; an unmatched
                // name saves an empty DataSet.
                foreach(string table in alST)
                {
                    DataSet _currDataSet;
                    switch (table.ToUpper())
                    {
                        case "DSGENERAL":
                            _currDataSet = _TmpGeneral;
                            break;
                        case "DSMODULE":
                            _currDataSet = _TmpModule;
                            break;
                        case "DSPENFTD":
                            _currDataSet = _TmpPenFTD;
                            break;
                        case "DSPENESTPAYCORP":
                            _currDataSet = _TmpPenEstPayCorp;
                            break;
                        case "DSPENESTPAYIND":
                            _currDataSet = _TmpPenEstPayInd;
                            break;
                        case "DSPENFRAUD":
                            _currDataSet = _TmpPenFraud;
                            break;
                        case "DSPENFTFP":
                            _currDataSet = _TmpPenFTFP;
                            break;
                        case "DSPROC":
                            _currDataSet = _TmpProc;
                            break;
                        case "DSQUICKCALC":
                            _currDataSet = _TmpQuickCalc;
                            break;
                        case "DSACCTANAL":
                            _currDataSet = _TmpAcctAnal;
                            break;
                        case "CUSTINT":
                            _currDataSet = _TmpCustInt;
                            break;
                        default:
                            _currDataSet = new DataSet ();
                            break;
                    }
                    // ref parameters need a variable typed exactly DataSet, hence this local; the
                    // general dataset is passed with every save.
                    DataSet tempDataSet = _TmpGeneral;
                    nReturn = DataVdb.vdbDataLayer.SaveDataChanges(strOutputFile, ref _currDataSet, ref tempDataSet);
                    if (nReturn != 0)
                        return (-400 + nReturn);
                }
                // Ends the batch that was opened before the save loop.
                nReturn = DataVdb.vdbDataLayer.CloseVDBBatch();
                if (nReturn != 0)
                    return (-500 + nReturn);
            }
            catch (Exception ex)
            {
                // Writes the exception message and stack trace to trace output before the helper
                // call.
                System.Diagnostics.Trace.Write("ConvertDataError:  " + ex.Message.ToString() + "\n\nStack:  " + ex.StackTrace.ToString());
            	//2.3.1.0 log usage logging calling .LogErrorToLogFile was causing a lock situation
            	DataUtil.TraceWrite(ex);
                // A single code for any exception, distinct from the stage codes above.
                return -9999;
            }
            return 0;
        }
    }
}
