/*
 * Finds tables that have changed in a data file and reloads them into the in-memory data sets held
 * by an IntNetCtrls object. CheckForChanges reads the file's TblInfo update counts into a fresh
 * dsGeneral and compares each one with the in-memory TblInfo. For a changed table it records one
 * AlterTables entry per data set that holds it, then reloads each entry by clearing the table and
 * merging in a fresh copy. When anything changed it raises refreshAppData with the list and stores
 * the handler's answer in RefreshDone.
 */
using IxdaRix;
using System;
using System.Collections.Generic;
using System.Data;
using TypedDataSets;

namespace InterestNet
{
    public sealed class MultiUserDataCheck: IDisposable
    {
        bool disposed = false;
        /// <summary>
        /// Holds the in-memory data sets that are compared and reloaded, and the current data file
        /// path used for the reloads.
        /// </summary>
        IntNetCtrls _IC;
        /// <summary>
        /// File whose TblInfo update counts are read. The reloads read from
        /// _IC.CurrentDataFile.FilePath instead.
        /// </summary>
        string _FileName;
        /// <summary>
        /// Code from the last load, where 0 means success.
        /// </summary>
        int _errorCode;
        /// <summary>
        /// Result of the last refreshAppData call. It is not reset at the start of CheckForChanges,
        /// so it keeps its old value when no event is raised.
        /// </summary>
        bool _refresshDone;
        /// <summary>
        /// The handler gets the altered-table list and returns a bool, which becomes RefreshDone.
        /// </summary>
        public delegate bool RefreshAppDataDlgt(List<AlterTables> altTables);
        public event RefreshAppDataDlgt refreshAppData;
        /// <summary>
        /// Rebuilt on each CheckForChanges call. It can hold several entries with the same table
        /// name when that table exists in more than one data set, and it ends with a TblInfo entry
        /// whenever it is not empty.
        /// </summary>
        List<AlterTables> _altTables = new List<AlterTables>();
        public MultiUserDataCheck(IntNetCtrls objIC, string sFileName)
        {
            _IC = objIC;
            _FileName = sFileName;
        }
        /// <summary>
        /// Includes the trailing TblInfo entry, so a single changed table gives a count of 2.
        /// </summary>
        public int AlteredTableCount
        {
            get
            {
                return _altTables.Count;
            }
        }
        public List<AlterTables> AltTables
        {
            get
            {
                return _altTables;
            }
        }
        public bool RefreshDone
        {
            get { return _refresshDone; }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Sets the disposed flag and releases nothing else.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }

        ~MultiUserDataCheck()
        {
            Dispose(false);
        }
        /// <summary>
        /// Returns true when at least one table was found changed. Returns false when none changed,
        /// or when the file's tables cannot be loaded, in which case the load's code is kept in
        /// _errorCode. A failed reload later on stops the reload loop but does not change the
        /// return value.
        /// </summary>
        public bool CheckForChanges()
        {
            // A new typed dsGeneral, so LoadDataSet fills every table in its schema from
            // _FileName.
            dsGeneral altTbls = new dsGeneral();
            int rc = 0;
            _altTables.Clear();

            rc = LoadDataSet(altTbls, _FileName);
            if (rc != 0)
            {
                _errorCode = rc;
                return false;
            }


            // A table counts as changed when the in-memory TblInfo has no row for it or the
            // UpdateCnt differs (for example 7 in the file against 6 in memory). DBInfo and
            // TblInfo rows are skipped here, because TblInfo is added once after the loop.
            foreach (dsGeneral.TblInfoRow r in altTbls.TblInfo.Rows)
            {
                if(r.TblName != "DBInfo" && r.TblName != "TblInfo")
                    if (_IC.DMIGeneral.TblInfo.FindByTblName(r.TblName) == null || _IC.DMIGeneral.TblInfo.FindByTblName(r.TblName).UpdateCnt != r.UpdateCnt)
                    {
                        // Every data set that contains the table gets its own entry, so a table
                        // present in both DMIGeneral and DMIModule yields two entries. The later
                        // data sets are checked only when they are loaded, that is, not null.
                        if (_IC.DMIGeneral.Tables.Contains(r.TblName))
                        {
                            AlterTables alt = new AlterTables();
                            alt.DataSetName = _IC.DMIGeneral.DataSetName;
                            alt.TableName = r.TblName;
                            _altTables.Add(alt);
                        }
                        if (_IC.DMIModule.Tables.Contains(r.TblName))
                        {
                            AlterTables alt = new AlterTables();
                            alt.DataSetName = _IC.DMIModule.DataSetName;
                            alt.TableName = r.TblName;
                            _altTables.Add(alt);
                        }
                        if (_IC.DMIPenEstPayCorp != null)
                            if (_IC.DMIPenEstPayCorp.Tables.Contains(r.TblName))
                            {
                                AlterTables alt = new AlterTables();
                                alt.DataSetName = _IC.DMIPenEstPayCorp.DataSetName;
                                alt.TableName = r.TblName;
                                _altTables.Add(alt);
                            }
                        if (_IC.DMIPenEstPayInd != null)
                            if (_IC.DMIPenEstPayInd.Tables.Contains(r.TblName))
                            {
                                AlterTables alt = new AlterTables();
                                alt.DataSetName = _IC.DMIPenEstPayInd.DataSetName;
                                alt.TableName = r.TblName;
                                _altTables.Add(alt);
                            }
                        if (_IC.DMIPenFraud != null)
                            if (_IC.DMIPenFraud.Tables.Contains(r.TblName))
                            {
                                AlterTables alt = new AlterTables();
                                alt.DataSetName = _IC.DMIPenFraud.DataSetName;
                                alt.TableName = r.TblName;
                                _altTables.Add(alt);
                            }
                        if (_IC.DMIPenFTD != null)
                            if (_IC.DMIPenFTD.Tables.Contains(r.TblName))
                            {
                                AlterTables alt = new AlterTables();
                                alt.DataSetName = _IC.DMIPenFTD.DataSetName;
                                alt.TableName = r.TblName;
                                _altTables.Add(alt);
                            }

                        if (_IC.DMIPenFTFP != null)
                            if (_IC.DMIPenFTFP.Tables.Contains(r.TblName))
                            {
                                AlterTables alt = new AlterTables();
                                alt.DataSetName = _IC.DMIPenFTFP.DataSetName;
                                alt.TableName = r.TblName;
                                _altTables.Add(alt);
                            }

                        if (_IC.DMIProc != null)
                            if (_IC.DMIProc.Tables.Contains(r.TblName))
                            {
                                AlterTables alt = new AlterTables();
                                alt.DataSetName = _IC.DMIProc.DataSetName;
                                alt.TableName = r.TblName;
                                _altTables.Add(alt);
                            }
                        if (_IC.DMIQuickCalc != null)
                            if (_IC.DMIQuickCalc.Tables.Contains(r.TblName))
                            {
                                AlterTables alt = new AlterTables();
                                alt.DataSetName = _IC.DMIQuickCalc.DataSetName;
                                alt.TableName = r.TblName;
                                _altTables.Add(alt);
                            }
                        if (_IC.DMIAcctAnal != null)
                            if (_IC.DMIAcctAnal.Tables.Contains(r.TblName))
                            {
                                AlterTables alt = new AlterTables();
                                alt.DataSetName = _IC.DMIAcctAnal.DataSetName;
                                alt.TableName = r.TblName;
                                _altTables.Add(alt);
                            }
                        if (_IC.DMICustInt != null)
                            if (_IC.DMICustInt.Tables.Contains(r.TblName))
                            {
                                AlterTables alt = new AlterTables();
                                alt.DataSetName = _IC.DMICustInt.DataSetName;
                                alt.TableName = r.TblName;
                                _altTables.Add(alt);
                            }
                    }
            }
            // TblInfo goes last, so it is reloaded after the data tables and brings the in-memory
            // update counts in line with the file. If an earlier reload fails, the loop breaks
            // before reaching it and the old counts remain, so the next call flags those tables
            // again.
            if (_altTables.Count > 0)
            {
                AlterTables alt = new AlterTables();
                alt.DataSetName = _IC.DMIGeneral.DataSetName;
                alt.TableName = "TblInfo";
                _altTables.Add(alt);
            }

            // Dispatches on DataSetName, and a name matching no branch is skipped. Each branch
            // loads only that table from the current data file into a new DataSet, clears the
            // in-memory table, then merges. Clearing first keeps rows that were deleted from the
            // file from surviving the merge.
            foreach (AlterTables r in _altTables)
            {
                DataSet dsAltTables = new DataSet();
                if (r.DataSetName == "dsGeneral")
                {
                    rc = DataVdb.vdbDataLayer.LoadVDBtoDS(dsAltTables, _IC.CurrentDataFile.FilePath, r.TableName);
                    if (rc != 0) break;
                    _IC.DMIGeneral.Tables[r.TableName].Clear();
                    _IC.DMIGeneral.Merge(dsAltTables);
                }
                else if (r.DataSetName == "dsModule")
                {
                    rc = DataVdb.vdbDataLayer.LoadVDBtoDS(dsAltTables, _IC.CurrentDataFile.FilePath, r.TableName);
                    if (rc != 0) break;
                    _IC.DMIModule.Tables[r.TableName].Clear();
                    _IC.DMIModule.Merge(dsAltTables);
                }
                else if (r.DataSetName == "dsPenEstPayCorp")
                {
                    rc = DataVdb.vdbDataLayer.LoadVDBtoDS(dsAltTables, _IC.CurrentDataFile.FilePath, r.TableName);
                    if (rc != 0) break;
                    _IC.DMIPenEstPayCorp.Tables[r.TableName].Clear();
                    _IC.DMIPenEstPayCorp.Merge(dsAltTables);
                }
                else if (r.DataSetName == "dsPenEstPayInd")
                {
                    rc = DataVdb.vdbDataLayer.LoadVDBtoDS(dsAltTables, _IC.CurrentDataFile.FilePath, r.TableName);
                    if (rc != 0) break;
                    _IC.DMIPenEstPayInd.Tables[r.TableName].Clear();
                    _IC.DMIPenEstPayInd.Merge(dsAltTables);
                }
                else if (r.DataSetName == "dsPenFraud")
                {
                    rc = DataVdb.vdbDataLayer.LoadVDBtoDS(dsAltTables, _IC.CurrentDataFile.FilePath, r.TableName);
                    if (rc != 0) break;
                    _IC.DMIPenFraud.Tables[r.TableName].Clear();
                    _IC.DMIPenFraud.Merge(dsAltTables);
                }
                else if (r.DataSetName == "dsPenFTD")
                {
                    rc = DataVdb.vdbDataLayer.LoadVDBtoDS(dsAltTables, _IC.CurrentDataFile.FilePath, r.TableName);
                    if (rc != 0) break;
                    _IC.DMIPenFTD.Tables[r.TableName].Clear();
                    _IC.DMIPenFTD.Merge(dsAltTables);
                }

                else if (r.DataSetName == "dsPenFTFP")
                {
                    rc = DataVdb.vdbDataLayer.LoadVDBtoDS(dsAltTables, _IC.CurrentDataFile.FilePath, r.TableName);
                    if (rc != 0) break;
                    _IC.DMIPenFTFP.Tables[r.TableName].Clear();
                    _IC.DMIPenFTFP.Merge(dsAltTables);
                }
                else if (r.DataSetName == "dsProc")
                {
                    rc = DataVdb.vdbDataLayer.LoadVDBtoDS(dsAltTables, _IC.CurrentDataFile.FilePath, r.TableName);
                    if (rc != 0) break;
                    _IC.DMIProc.Tables[r.TableName].Clear();
                    _IC.DMIProc.Merge(dsAltTables);
                }
                else if (r.DataSetName == "dsQuickCalc")
                {
                    rc = DataVdb.vdbDataLayer.LoadVDBtoDS(dsAltTables, _IC.CurrentDataFile.FilePath, r.TableName);
                    if (rc != 0) break;
                    _IC.DMIQuickCalc.Tables[r.TableName].Clear();
                    _IC.DMIQuickCalc.Merge(dsAltTables);
                }
                else if (r.DataSetName == "dsAcctAnal")
                {
                    rc = DataVdb.vdbDataLayer.LoadVDBtoDS(dsAltTables, _IC.CurrentDataFile.FilePath, r.TableName);
                    if (rc != 0) break;
                    _IC.DMIAcctAnal.Tables[r.TableName].Clear();
                    _IC.DMIAcctAnal.Merge(dsAltTables);
                }
                else if (r.DataSetName == "CustInt")
                {
                    rc = DataVdb.vdbDataLayer.LoadVDBtoDS(dsAltTables, _IC.CurrentDataFile.FilePath, r.TableName);
                    if (rc != 0) break;
                    _IC.DMICustInt.Tables[r.TableName].Clear();
                    _IC.DMICustInt.Merge(dsAltTables);
                }
            }
            // Holds 0 when every reload succeeded or the list was empty, and otherwise the code of
            // the load that broke the loop.
            _errorCode = rc;
            // More than one entry means at least one real table plus TblInfo, for example [a table
            // in dsModule, TblInfo] has Count 2 and raises the event. The event is raised even if
            // the reload loop broke off early.
            if (_altTables.Count > 1 && refreshAppData != null)
            {
                _refresshDone = refreshAppData(_altTables);
            }
            return (_altTables.Count > 1) ? true : false;
        }
        /// <summary>
        /// Collects the table names from ds's schema and asks the data layer to fill all of them
        /// from file. Returns the data layer's code, and CheckForChanges treats any nonzero code as
        /// failure.
        /// </summary>
        private int LoadDataSet(DataSet ds, string file)
        {
            string[] _tables = new string[ds.Tables.Count];
            int cnt = 0;
            foreach (System.Data.DataTable dt in ds.Tables)
                _tables[cnt++] = dt.TableName;
            int rc = DataVdb.vdbDataLayer.LoadVDBtoDS(ds, file, _tables);
            return rc;

        }
    }
    /// <summary>
    /// One reload request: the data set name, matched against the literal names in CheckForChanges,
    /// and the table to reload.
    /// </summary>
    public class AlterTables
    {
        public string DataSetName;
        public string TableName;
        public AlterTables()
        { }
    }
}
