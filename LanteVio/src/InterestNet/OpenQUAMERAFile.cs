/*
 * Opens a data file as a batch, copies its tables into four typed datasets, and registers the file
 * in the local read/write settings file. The caller sets SysData and ReportProgress, calls
 * ProcessOpen, and then reads ErrorCode, FileConverted and the General, Module, Proc and AcctAnal
 * datasets. ProcessOpen loads INLocalRW.dat and reads the file while a batch is open. If the
 * file's stored name differs from its name on disk, it gives the file a new identifier and writes
 * it back. It then adds any missing FileNumbers and FileDefaults rows for that identifier. Data
 * layer failures set ErrorCode instead of throwing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO;


namespace InterestNet
{

    //FYI: ReportProgress Values: 0 - We're still on the form and reading values on the objects
    //                            10 - Item complete.  This is how many steps there are in this algorithm, so add at the end of EACH
    //                                 batch of code

    public sealed class OpenQUAMERAFile : IDisposable
    {

        private bool disposed;

        private string _FileName;
        /// <summary>
        /// Set to a nonzero code on failure; ProcessOpen never resets it, so on a new object it
        /// stays 0 when every step succeeds.
        /// </summary>
        public int ErrorCode;
        private TypedDataSets.dsGeneral _TmpGeneral;
        private TypedDataSets.dsModule _TmpModule;
        private TypedDataSets.dsProc _TmpProc;
        private TypedDataSets.dsAcctAnal _TmpAcctAnal;
        private TypedDataSets.dsLocalRW _localRw;
        /// <summary>
        /// Must be set before ProcessOpen, which calls ReportProgress(10) on it up to three times
        /// with no null check; BackgroundWorker throws unless WorkerReportsProgress is true.
        /// </summary>
        private BackgroundWorker _reportProgress;
        private string _sysData;
        private bool _convertVertical;
        private bool _fileConverted;

        
        public OpenQUAMERAFile(string sFileName)
        {
            _FileName = sFileName;
            _TmpGeneral = new TypedDataSets.dsGeneral();
            _TmpModule = new TypedDataSets.dsModule();
            _TmpProc = new TypedDataSets.dsProc();
            _TmpAcctAnal = new TypedDataSets.dsAcctAnal();
        }
        #region dispose method
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// When disposing is true, the four typed datasets are disposed, so the General, Module,
        /// Proc and AcctAnal properties should not be used afterwards; _localRw is left alone.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    _TmpGeneral.Dispose();
                    _TmpModule.Dispose();
                    _TmpProc.Dispose();
                    _TmpAcctAnal.Dispose();
                }
                disposed = true;
            }
        }
        ~OpenQUAMERAFile()
        {
            Dispose(false);
        }
        #endregion
        public BackgroundWorker ReportProgress
        {
            get
            {
                return _reportProgress;
            }
            set
            {
                _reportProgress = value;
            }
        }
        public TypedDataSets.dsLocalRW LocalRw
        {
            get
            {
                return _localRw;
            }
            set
            {
                _localRw = value;
            }
        }
        public string SysData
        {
            get
            {
                return _sysData;
            }
            set
            {
                _sysData = value;
            }
        }
        public bool ConvertVertical
        {
            get
            {
                return _convertVertical;
            }
            set
            {
                _convertVertical = value;
            }
        }
        /// <summary>
        /// True only after ProcessOpen has added and saved a FileNumbers or FileDefaults row for
        /// the file's identifier; each call starts it at false.
        /// </summary>
        public bool FileConverted
        {
            get
            {
                return _fileConverted;
            }
        }
        public TypedDataSets.dsGeneral General
        {
            get
            {
                return _TmpGeneral;
            }
        }
        public TypedDataSets.dsModule Module
        {
            get
            {
                return _TmpModule;
            }
        }
        public TypedDataSets.dsProc Proc
        {
            get
            {
                return _TmpProc;
            }
        }
        public TypedDataSets.dsAcctAnal AcctAnal
        {
            get
            {
                return _TmpAcctAnal;
            }
        }
        public void ProcessOpen()
        {
            //We may have done this for files created in previous versions, but make sure they are
            //correct in the Local Read/Write file.
            _fileConverted = false;

            //The location of the file is irrelevant because the data paths are all the same
            TypedDataSets.dsLocalRW dsLRW = new TypedDataSets.dsLocalRW();
            int retcode;

            // SysData must be set before this call; the folder and the file name are joined with a
            // backslash.
            retcode = DataVdb.vdbDataLayer.LoadVDBtoDS(dsLRW, _sysData + @"\INLocalRW.dat");

            // A failed load only shows a message, and processing continues with whatever dsLRW
            // holds.
            if (retcode != 0)
            {
                MessageBox.Show("A local database file could not be accessed.  Please contact support providing the following error code:  " + retcode.ToString()
                                     , "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            _localRw = dsLRW;

            //open the file.  With this open roll no other file can be opened until CloseVDBBatch() is called
            DataVdb.vdbDataLayer.ReadOnly = false;


            // Each failure path from here until CloseVDBBatch closes the batch before returning,
            // which keeps the one-open-file rule described above.
            retcode = DataVdb.vdbDataLayer.OpenVDBBatch(_FileName);
           
            if (retcode != 0) {ErrorCode = retcode;return;}

            _reportProgress.ReportProgress(10);

            DataSet FileInfo = new DataSet();
            retcode = DataVdb.vdbDataLayer.LoadVDBtoDS(FileInfo, _FileName, "FileInfo");

            if (retcode != 0)
            {
                DataVdb.vdbDataLayer.CloseVDBBatch();
                // Each error code keeps the data layer's code and adds a stage offset: FileInfo
                // and General -10000, Module -11000, Proc -17000, AcctAnal -21000, closing -3000,
                // saving -4000, local write -5000. For example, -2 from the Module load gives
                // -11002. An empty FileInfo result is -10003, and an open failure passes through
                // unchanged.
                ErrorCode = retcode - 10000;
                return;
            }

            if (FileInfo.Tables.Count == 0)
            {
                DataVdb.vdbDataLayer.CloseVDBBatch();
                ErrorCode = -10003;
                return;
            }


            // Every load asks for all the tables defined in the typed dataset, read from the same
            // open file.
            retcode = LoadDataSet(_TmpGeneral, _FileName);
            if (retcode != 0) {DataVdb.vdbDataLayer.CloseVDBBatch();ErrorCode = retcode - 10000;return;}
            retcode = LoadDataSet(_TmpModule, _FileName);
            if (retcode != 0) {DataVdb.vdbDataLayer.CloseVDBBatch();ErrorCode = retcode - 11000;return;}
            retcode = LoadDataSet(_TmpProc, _FileName);
            if (retcode != 0) {DataVdb.vdbDataLayer.CloseVDBBatch();ErrorCode = retcode - 17000;return;}
            retcode = LoadDataSet(_TmpAcctAnal, _FileName);
            if (retcode != 0) { DataVdb.vdbDataLayer.CloseVDBBatch(); ErrorCode = retcode - 21000; return; }

            retcode = DataVdb.vdbDataLayer.CloseVDBBatch();
            if (retcode != 0) {ErrorCode = retcode - 3000;return;}

            _reportProgress.ReportProgress(10);

            //First check to see if this file is its own.  If not, give it a new ID
            int id;
            string sNewFilename;
            string StrFileName;

            // Expects the General FileInfo table to hold at least one row; row 0 supplies the
            // stored identifier and file name.
            id = _TmpGeneral.FileInfo[0].Identifier;
            sNewFilename = _TmpGeneral.FileInfo[0].FileName;
            StrFileName = Path.GetFileNameWithoutExtension(_FileName);

            // Compares the names ignoring case and surrounding spaces, with the disk name taken
            // without folder or extension. For example, stored "Loans" matches ...\loans.dat,
            // while a copy saved as Loans2.dat does not match and gets a new identifier.
            if (sNewFilename.ToUpper().Trim() != StrFileName.ToUpper().Trim())
            {
                // RNG is given the FileNumbers table and its "Identifier" column with the
                // arguments 100, 1 and 99999999; it is disposed after one number is taken.
                RNG g = new RNG(100, 1, 99999999, _localRw.FileNumbers, "Identifier");
                int f = g.getNo();
                g.Dispose();
                _TmpGeneral.FileInfo[0].Identifier = f;
                _TmpGeneral.FileInfo[0].FileName = StrFileName;
               DataSet changedds = _TmpGeneral;

               // Writes the new identifier and name back into the file; the General dataset is
               // passed as both ref arguments.
               retcode = DataVdb.vdbDataLayer.SaveDataChanges(_FileName, ref changedds, ref changedds);
               if (retcode != 0) {ErrorCode = retcode - 4000;return;}

                // Later steps use the new identifier, so the local rows are created for it and not
                // for the old one.
                id = f;

            }

            bool isConverted = false;

            // A row added to FileNumbers or FileDefaults makes both tables be written to INLocalRW.dat.
            TypedDataSets.dsLocalRW.FileNumbersRow g1 = _localRw.FileNumbers.FindByIdentifier(id);
            if (g1 == null)
            {
                TypedDataSets.dsLocalRW.FileNumbersRow fn = _localRw.FileNumbers.NewFileNumbersRow();
                fn.Identifier = id;
                _localRw.FileNumbers.AddFileNumbersRow(fn);
                isConverted = true;

            }

            TypedDataSets.dsLocalRW.FileDefaultsRow fd = _localRw.FileDefaults.FindByIdentifier(id);
            if (fd == null)
            {
                TypedDataSets.dsLocalRW.FileDefaultsRow fd1 = _localRw.FileDefaults.NewFileDefaultsRow();
                fd1.Identifier = id;

                // Fixed starting values for a newly seen file; the creation date and both run-to
                // values are copied from the file's FileInfo row.
                fd1.CurrModNo = 1;
                fd1.ViewAll = 1;
                fd1.ShowFilter = 4;
                fd1.NettingOn = 1;
                fd1.RMMulti = 1;
                fd1.RMSingle = 1;
                fd1.CreateDT = _TmpGeneral.FileInfo[0].CreationDT;
                fd1.DeleteCnt = 0;
                fd1.RunToMulti = _TmpGeneral.FileInfo[0].RunToNet;
                fd1.RunToSingle = _TmpGeneral.FileInfo[0].RunToMod;

                _localRw.FileDefaults.AddFileDefaultsRow(fd1);
                isConverted = true;

            }
            if (isConverted)
            {
                // If the overwrite fails, ErrorCode is set and FileConverted stays false, yet
                // _localRw still holds the rows added above; only on success does _localRw take
                // the returned dataset.
                DataSet dsX = _localRw.Copy();
                retcode = DataVdb.vdbDataLayer.OverWriteTables(_sysData + "\\INLocalRW.dat", ref dsX, new string[] { "FileDefaults", "FileNumbers" });
                if (retcode != 0) { ErrorCode = retcode - 5000; return; }
                _localRw = (TypedDataSets.dsLocalRW)dsX;
            }
            _fileConverted = isConverted;
             _reportProgress.ReportProgress(10);
        }
        /// <summary>
        /// Builds the list of table names from the dataset's own schema, so a dataset with no
        /// tables asks for none; it returns the data layer's code, and callers treat any nonzero
        /// code as a failure.
        /// </summary>
        private int LoadDataSet(DataSet ds, string file)
        {
            string[] tables = new string[ds.Tables.Count];
            int ctr = 0;
            foreach (DataTable tbl in ds.Tables)
            {
                tables[ctr++] = tbl.TableName;
            }

            return DataVdb.vdbDataLayer.LoadVDBtoDS(ds, file, tables);
        }
        /// <summary>
        /// Returns true at the first table with a row, and false when every table is empty or there
        /// are no tables.
        /// </summary>
        private bool DataSetContainsData(DataSet ds)
        {
            //check for contents
            bool TableWRows = false;

            foreach (DataTable tbl in ds.Tables)
            {
                if (tbl.Rows.Count > 0)
                {
                    TableWRows = true;
                    break;
                }
            }

            return TableWRows;
        }
        
    }


}
