/*
 * Opens a VDB file through the static vdbDataLayer, reads its tables into eleven typed data sets,
 * closes the file and returns copies of the non-empty data sets in a FileDataAndID. ProcessOpen
 * drives the work: open batch, load, close batch, then build the result. LoadForFileSelection
 * picks between a full load and a light one that fills only the general file info, module and proc
 * sets. On any failure it returns null and leaves a code in ErrorCode, offset by a base that tells
 * which step failed. The scratch data sets live for the object's lifetime and are released by
 * Dispose.
 */
using System;
using System.Data;
using System.Linq;
using TypedDataSets;
using DataVdb;
using SoltaZo;

namespace SolWin
{
    public sealed class OpenDMIFileForImport : IDisposable
    {
        /// <summary>
        /// Set once Dispose has run, so repeated Dispose calls release the data sets only once.
        /// </summary>
        private bool disposed = false;

        public IntNetCtrls _IC;

        private string _FileName;
        private int _errorCode;

        /// <summary>
        /// Scratch data sets filled by ProcessOpen; the caller receives copies of them, never these
        /// instances.
        /// </summary>
        dsGeneral _TmpGeneral;
        dsModule _TmpModule;
        dsPenEstPayCorp _TmpPenEstPayCorp;
        dsPenEstPayInd _TmpPenEstPayInd;
        dsPenFraud _TmpPenFraud;
        dsPenFTD _TmpPenFTD;
        dsPenFTFP _TmpPenFTFP;
        dsProc _TmpProc;
        dsQuickCalc _TmpQuickCalc;
        dsAcctAnal _TmpAcctAnal;
        CustInt _TmpCustInt;

        /// <summary>
        /// Result of the most recent ProcessOpen; it holds only copies, so disposing this object
        /// leaves it intact.
        /// </summary>
        FileDataAndID _fileDataAndID;


        /// <summary>
        /// Defaults to the light load, so callers must set it to false to get every data set.
        /// </summary>
        private bool _loadForFileSelection = true;



        public OpenDMIFileForImport(IntNetCtrls objIC, string sFileName)
        {
            _IC = objIC;
            _FileName = sFileName;

            _TmpGeneral = new dsGeneral();
            _TmpModule = new dsModule();
            _TmpPenEstPayCorp = new dsPenEstPayCorp();
            _TmpPenEstPayInd = new dsPenEstPayInd();
            _TmpPenFraud = new dsPenFraud();
            _TmpPenFTD = new dsPenFTD();
            _TmpPenFTFP = new dsPenFTFP();
            _TmpProc = new dsProc();
            _TmpQuickCalc = new dsQuickCalc();
            _TmpAcctAnal = new dsAcctAnal();
            _TmpCustInt = new CustInt();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Data sets are released only on an explicit Dispose; the finalizer path only marks the
        /// object disposed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Release the managed resources.
                    _TmpGeneral.Dispose();
                    _TmpModule.Dispose();
                    _TmpPenEstPayCorp.Dispose();
                    _TmpPenEstPayInd.Dispose();
                    _TmpPenFraud.Dispose();
                    _TmpPenFTD.Dispose();
                    _TmpPenFTFP.Dispose();
                    _TmpProc.Dispose();
                    _TmpQuickCalc.Dispose();
                    _TmpAcctAnal.Dispose();
                    _TmpCustInt.Dispose();
                }

                disposed = true;
            }
        }

        ~OpenDMIFileForImport()
        {
            Dispose(false);
        }

        /// <summary>
        /// Zero until a failed ProcessOpen stores a code; a later success does not reset it.
        /// </summary>
        public int ErrorCode
        {
            get { return _errorCode; }
        }

        public bool LoadForFileSelection
        {
            get { return _loadForFileSelection; }
            set { _loadForFileSelection = value; }
        }





        /// <summary>
        /// Returns null on failure with ErrorCode set, otherwise a FileDataAndID whose data set
        /// fields are null when the set read no rows.
        /// </summary>
        public FileDataAndID ProcessOpen()
        {
            int errorCode;
            // ReadOnly is static state on the data layer, so this setting stays in force for later
            // users of vdbDataLayer.
            DataVdb.vdbDataLayer.ReadOnly = false;

            errorCode = DataVdb.vdbDataLayer.OpenVDBBatch(this._FileName);
            // Any nonzero open result, -2 included, is stored unchanged and ends the call; no
            // batch is open yet, so there is nothing to close.
            if (errorCode != 0)
            {
                if (errorCode != -2)
                {
                    _errorCode = errorCode;
                    return null;
                }

                else if (errorCode == -2)
                {
                    _errorCode = errorCode;
                    return null;
                }
            }

            // Full load: each set is loaded in turn and the first failure wins. The code is
            // shifted by a per-set base, e.g. a result of 5 from the module load gives 5 - 11000 =
            // -10995. The batch is closed before returning.
            if (_loadForFileSelection == false)
            {
                errorCode = LoadDataSet(_TmpGeneral, this._FileName);
                if (errorCode != 0)
                {
                    _errorCode = errorCode - 10000;
                    DataVdb.vdbDataLayer.CloseVDBBatch();
                    return null;
                }

                errorCode = LoadDataSet(_TmpModule, this._FileName);
                if (errorCode != 0)
                {
                    _errorCode = errorCode - 11000;
                    DataVdb.vdbDataLayer.CloseVDBBatch();
                    return null;
                }

                errorCode = LoadDataSet(_TmpPenFTD, this._FileName);
                if (errorCode != 0)
                {
                    _errorCode = errorCode - 12000;
                    DataVdb.vdbDataLayer.CloseVDBBatch();
                    return null;
                }

                errorCode = LoadDataSet(_TmpPenEstPayCorp, this._FileName);
                if (errorCode != 0)
                {
                    _errorCode = errorCode - 13000;
                    DataVdb.vdbDataLayer.CloseVDBBatch();
                    return null;
                }

                errorCode = LoadDataSet(_TmpPenEstPayInd, this._FileName);
                if (errorCode != 0)
                {
                    _errorCode = errorCode - 14000;
                    DataVdb.vdbDataLayer.CloseVDBBatch();
                    return null;
                }

                errorCode = LoadDataSet(_TmpPenFTFP, this._FileName);
                if (errorCode != 0)
                {
                    _errorCode = errorCode - 15000;
                    DataVdb.vdbDataLayer.CloseVDBBatch();
                    return null;
                }

                errorCode = LoadDataSet(_TmpPenFraud, this._FileName);
                if (errorCode != 0)
                {
                    _errorCode = errorCode - 16000;
                    DataVdb.vdbDataLayer.CloseVDBBatch();
                    return null;
                }

                errorCode = LoadDataSet(_TmpProc, this._FileName);
                if (errorCode != 0)
                {
                    _errorCode = errorCode - 17000;
                    DataVdb.vdbDataLayer.CloseVDBBatch();
                    return null;
                }

                errorCode = LoadDataSet(_TmpQuickCalc, this._FileName);
                if (errorCode != 0)
                {
                    _errorCode = errorCode - 18000;
                    DataVdb.vdbDataLayer.CloseVDBBatch();
                    return null;
                }

                errorCode = LoadDataSet(_TmpAcctAnal, this._FileName);
                if (errorCode != 0)
                {
                    _errorCode = errorCode - 21000;
                    DataVdb.vdbDataLayer.CloseVDBBatch();
                    return null;
                }

                errorCode = LoadDataSet(_TmpCustInt, this._FileName);
                if (errorCode != 0)
                {
                    _errorCode = errorCode - 22000;
                    DataVdb.vdbDataLayer.CloseVDBBatch();
                    return null;
                }
            }

            else
            {
                // Light load: only the FileInfo table of the general set is read, then the module
                // set and all of proc; every other set stays empty and comes back as null.
                errorCode = DataVdb.vdbDataLayer.LoadVDBtoDS(_TmpGeneral, this._FileName, "FileInfo");
                if (errorCode != 0)
                {
                    _errorCode = errorCode - 10000;
                    DataVdb.vdbDataLayer.CloseVDBBatch();
                    return null;
                }


                errorCode = DataVdb.vdbDataLayer.LoadVDBtoDS(_TmpModule, this._FileName);
                if (errorCode != 0)
                {
                    _errorCode = errorCode - 11000;
                    DataVdb.vdbDataLayer.CloseVDBBatch();
                    return null;
                }

                // Proc keeps the same 17000 base as in the full load, so one code means the same
                // step in both modes.
                errorCode = LoadDataSet(_TmpProc, this._FileName);
                if (errorCode != 0)
                {
                    _errorCode = errorCode - 17000;
                    DataVdb.vdbDataLayer.CloseVDBBatch();
                    return null;
                }
            }

            // Closing happens only after all loads succeed; a close failure is reported with base
            // 3000 and no result is built.
            errorCode = DataVdb.vdbDataLayer.CloseVDBBatch();
            if (errorCode != 0)
            {
                _errorCode = errorCode - 3000;
                return null;
            }

            _fileDataAndID = new FileDataAndID();

            // Copy takes structure and data, so the caller's sets outlive Dispose of the scratch
            // sets.
            _fileDataAndID.genaral = DataSetContainsData(_TmpGeneral) ? (dsGeneral)_TmpGeneral.Copy() : null;
            _fileDataAndID.module = DataSetContainsData(_TmpModule) ? (dsModule)_TmpModule.Copy() : null;
            _fileDataAndID.proc = DataSetContainsData(_TmpProc) ? (dsProc)_TmpProc.Copy() : null;
            _fileDataAndID.CustIn = DataSetContainsData(_TmpCustInt) ? (CustInt)_TmpCustInt.Copy() : null;

            // The file ID is set only when FileInfo has a row; the first row's Identifier column
            // is read from the scratch set and cast to int.
            if (_fileDataAndID.genaral != null && _fileDataAndID.genaral.FileInfo.Count > 0)
            {
                _fileDataAndID.fileID = (int)_TmpGeneral.FileInfo.Select()[0]["Identifier"];
            }

            _fileDataAndID.PenFTD = DataSetContainsData(_TmpPenFTD) ? (dsPenFTD)_TmpPenFTD.Copy() : null;
            _fileDataAndID.EstPayCorp = DataSetContainsData(_TmpPenEstPayCorp) ? (dsPenEstPayCorp)_TmpPenEstPayCorp.Copy() : null;
            _fileDataAndID.EstPayInd = DataSetContainsData(_TmpPenEstPayInd) ? (dsPenEstPayInd)_TmpPenEstPayInd.Copy() : null;
            _fileDataAndID.PenFTFP = DataSetContainsData(_TmpPenFTFP) ? (dsPenFTFP)_TmpPenFTFP.Copy() : null;
            _fileDataAndID.PenFraud = DataSetContainsData(_TmpPenFraud) ? (dsPenFraud)_TmpPenFraud.Copy() : null;
            _fileDataAndID.QuickCalc = DataSetContainsData(_TmpQuickCalc) ? (dsQuickCalc)_TmpQuickCalc.Copy() : null;
            _fileDataAndID.AcctAnal = DataSetContainsData(_TmpAcctAnal) ? (dsAcctAnal)_TmpAcctAnal.Copy() : null;

            _fileDataAndID.filePath = _FileName;


            return _fileDataAndID;
        }

        /// <summary>
        /// Loads every table the typed data set defines, by collecting their names in table order
        /// and handing them to the data layer; returns the layer's code unchanged, 0 meaning
        /// success.
        /// </summary>
        private int LoadDataSet(DataSet ds, string file)
        {
            string[] strTableCollection = new string[ds.Tables.Count];

            int j = 0;
            foreach (DataTable dt in ds.Tables)
            {
                strTableCollection[j++] = dt.TableName;
            }

            int retVal = DataVdb.vdbDataLayer.LoadVDBtoDS(ds, file, strTableCollection);
            return retVal;
        }

        /// <summary>
        /// True once any table holds at least one row; a set with no tables, or only empty ones,
        /// gives false.
        /// </summary>
        private bool DataSetContainsData(DataSet ds)
        {
            bool containsData = false;

            foreach (DataTable dt in ds.Tables)
            {
                if (dt.Rows.Count > 0)
                {
                    containsData = true;
                    break;
                }
            }

            return containsData;
        }
    }
}
