/*
 * Opens, repairs and writes back to VistaDB database files for data sets loaded elsewhere. Callers
 * get integer status codes instead of exceptions. OpenVDB builds an exclusive connection and
 * retries while the file is locked. Depending on the open error, it can repack the file through
 * PackVistaDB or re-key it through ChangeVistaDBPW, and both of those reopen the file through
 * OpenVDB. SaveDataChanges pushes edited tables through generated adapter commands and keeps
 * per-table and database-wide UpdateCnt counters in step with the file. Passwords live in static
 * fields and are picked per file name by getCurrPW and getOldPW, and OpenVDBBatch lets several
 * saves share one connection until CloseVDBBatch.
 */
using System;
using System.Data;
using System.Text;
using VistaDB;
using VistaDB.DDA;
using VistaDB.Provider;
using VistaDB.Diagnostic;
using System.IO;
using System.Diagnostics;

namespace DataVdb
{    
    /// <summary>
    /// Holds one optional shared batch connection. Any method that opens a file closes it again
    /// unless batch mode is on, so a Dispose call only matters after OpenVDBBatch.
    /// </summary>
    public sealed class vdbUpdate : IDisposable
    {
        private bool disposed = false;        
        /// <summary>
        /// Set by the constructor, but every operation takes its file path as an argument instead
        /// of reading this field.
        /// </summary>
        private string _sFile;

        /// <summary>
        /// These fields are static, so a value set through any instance's property is seen by every
        /// instance. getOldPW reads opwBC and opwIR directly, and that gives the same values as the
        /// matching properties.
        /// </summary>
        private static string olddmi;
        private static string crpw;
        private static string opw;
        private static string crpwIR;
        private static string opwIR;
        private static string crpwBC;
        private static string opwBC;

        /// <summary>
        /// The open connection while batch mode is on. It is null at any other time, and after a
        /// failed OpenVDBBatch or a CloseVDBBatch.
        /// </summary>
        public VistaDB.Provider.VistaDBConnection vBatchConn;

        public string OldDMI
        {
            get { return olddmi; }
            set { olddmi = value; }
        }
        public string CurrentPassword
        {
            get { return crpw; }
            set { crpw = value; }
        }
        public string OldPassword
        {
            get { return opw; }
            set { opw = value; }
        }
        public string CurrentIrPassword
        {
            get { return crpwIR; }
            set { crpwIR = value; }
        }
        public string OldIrPassword
        {
            get { return opwIR; }
            set { opwIR = value; }
        }
        public string CurrentBcPassword
        {
            get { return crpwBC; }
            set { crpwBC = value; }
        }
        public string OldBcPassword
        {
            get { return opwBC; }
            set { opwBC = value; }
        }
        
        /// <summary>
        /// OpenVDB, PackVistaDB and ChangeVistaDBPW allow 40 locked attempts 750 ms apart before
        /// one last try. That is about 40 × 0.75 = 30 seconds of waiting.
        /// </summary>
        int iRetryMaxTimes = 40;
        int iRetryInterval = 750;

        public vdbUpdate(String sFile)
        {
            _sFile = sFile;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only an explicit Dispose call (disposing true) releases vBatchConn. The finalizer path
        /// just marks the object disposed and leaves managed objects alone.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing) 
                {
                    if (vBatchConn != null) vBatchConn.Dispose();
                }
                disposed = true;
            }
        }

        /// <summary>
        /// Runs only when Dispose was never called, because Dispose suppresses finalization.
        /// </summary>
        ~vdbUpdate()
        {
            Dispose(false);
        }

        private bool _readOnly = false;
        public bool ReadOnly
        {
            set { _readOnly = value; }
            get { return _readOnly; }
        }

        /// <summary>
        /// While true, SaveDataChanges reuses vBatchConn and leaves it open after each save, in
        /// place of opening and closing its own connection.
        /// </summary>
        private bool bBatch = false;

        /// <summary>
        /// Returns 0 on success or an OpenVDB status code. The connection is exclusive, read-only
        /// or read-write according to ReadOnly.
        /// </summary>
        public int OpenVDBBatch(string sFile)
        {
            // The path goes inside a single-quoted Data Source value in the connection string, so
            // each quote is doubled, for example O'Hara becomes O''Hara.
            if (sFile.Contains("'"))
            {
                sFile = sFile.Replace("'", "''");
            }
            // Batch mode is switched on before the open and switched off again below if the open
            // fails.
            bBatch = true;
            int retVal = 0;
            vBatchConn = OpenVDB(ref retVal, sFile, (_readOnly ? "ExclusiveReadOnly" : "ExclusiveReadWrite"), getCurrPW(sFile), getOldPW(sFile));
            // When the open fails, OpenVDB has already disposed and nulled its connection, so in
            // practice this block just resets the batch state.
            if (retVal != 0)
            {
                if (vBatchConn != null)
                {
                    if (vBatchConn.State != System.Data.ConnectionState.Closed)
                    {
                        vBatchConn.Close();
                        vBatchConn.Dispose();
                    }
                }
                vBatchConn = null;
                bBatch = false;
            }
            return retVal;
        }

        /// <summary>
        /// Ends batch mode and closes the shared connection, returning 0, or a VistaDB error id or
        /// -99 if closing throws.
        /// </summary>
        public int CloseVDBBatch()
        {
            bBatch = false;
            try
            {
                if (vBatchConn != null)
                {
                    if (vBatchConn.State != System.Data.ConnectionState.Closed)
                    {
                        vBatchConn.Close();
                    }
                }
                // The reference is dropped after Close without a Dispose call.
                vBatchConn = null;
                return 0;
            }
            catch (VistaDB.Diagnostic.VistaDBException sVdb)
            {
                TraceWrite(sVdb);
                return sVdb.ErrorId;
            }
            catch (System.Exception exc)
            {
                TraceWrite(exc);
                return -99;
            }
        }

        /// <summary>
        /// Saves only the named table, by wrapping it in a one-element array for the array
        /// overload.
        /// </summary>
        public int SaveDataChanges(string sFile, DataSet dsMain, DataSet dsTblInfo, string sTable)
        {
            string[] arry = new string[1];
            arry[0] = sTable.ToString();
            return this.SaveDataChanges(sFile, dsMain, dsTblInfo, arry);
        }

        /// <summary>
        /// A null first element tells the array overload to consider every table in dsMain.
        /// </summary>
        public int SaveDataChanges(string sFile, DataSet dsMain, DataSet dsTblInfo)
        {
            string[] arry = new string[1];            
            arry[0] = null;
            return this.SaveDataChanges(sFile, dsMain, dsTblInfo, arry);
        }

        /// <summary>
        /// Returns an open connection with retVal 0, or null with a nonzero retVal. The codes are
        /// -98 when the connection object cannot be built, -47 when re-keying fails, -2, -3 when
        /// the file stays locked, 209, 210, a PackVistaDB code, or the VistaDB ErrorId.
        /// </summary>
        public VistaDB.Provider.VistaDBConnection OpenVDB(ref int retVal, string dataSource, string openMode, string pw, string opw)
        {
            string userPW = pw;
            string oldPW = opw;
            int retryTimes = 0;
            bool blnOpen = false;
            retVal = 0;
            string strConnectionString;
            VistaDB.Provider.VistaDBConnection vConn = null;
            // Only "used by another process" errors increase retryTimes. After a successful pack
            // or password change the loop tries again without counting, so those repairs do not
            // use up lock retries.
            while (retryTimes < this.iRetryMaxTimes)
            {
                try
                {
                    // An empty or whitespace password leaves the Password clause out. A null pw
                    // makes ToString throw here, which the catch below turns into -98.
                    strConnectionString = "Data Source = '" + dataSource.ToString() + "'; Open Mode = " + openMode.ToString() + (userPW.ToString().Trim().Length > 0 ? "; Password = " + userPW : "");
                    vConn = new VistaDB.Provider.VistaDBConnection(strConnectionString);
                }
                catch (System.Exception exc)
                {
                    TraceWrite(exc);
                    if (vConn != null) vConn.Dispose();
                    vConn = null;
                    retVal = -98;
                    return vConn;
                }
                // On success the loop exits with blnOpen set. Each failure disposes the half-built
                // connection before choosing a branch.
                try
                {
                    vConn.Open();
                    blnOpen = true;
                    break;
                }
                catch (VistaDB.Diagnostic.VistaDBException e)
                {
                    vConn.Dispose();
                    vConn = null;
                    // For this error the file is packed through PackVistaDB and then reopened. A
                    // nonzero pack result is passed back as retVal with a null connection.
                    if (e.Message.Contains("Error 50"))
                    {
                        retVal = PackVistaDB(dataSource);
                        if (retVal != 0)
                        {
                            return vConn;
                        }
                    }
                    else if (e.Message.Contains("Invalid password"))
                    {
                        // The file is re-keyed from the old password to the current one and
                        // reopened. If the change fails, -47 is returned.
                        if (ChangeVistaDBPW(dataSource, userPW, oldPW) != 0)
                        {                            
                            retVal = -47;
                            return vConn;
                        }
                    }
                    else if (e.Message.Contains("Error 51"))
                    {
                        // This error is reported as -2 at once, with no retry.
                        retVal = -2;
                        return vConn;
                    }
                    else if (e.Message.Contains("used by another process"))
                    {
                        // When the file is locked, the method waits iRetryInterval ms and tries
                        // again, up to iRetryMaxTimes attempts.
                        retryTimes++;
                        System.Threading.Thread.Sleep(iRetryInterval);
                    }
                    else
                    {
                        TraceWrite(e);
                        // A message that holds both error texts maps to 209, and an access-denied
                        // path message maps to 210. Any other error returns the exception's own
                        // ErrorId.
                        if (e.Message.Contains("Error 101") && e.Message.Contains("Error 108"))
                        {
                            retVal = 209;
                        }
                        else if (e.Message.Contains("Access to the path") && e.Message.Contains("is denied."))
                        {
                            retVal = 210;
                        }
                        else
                        {
                            retVal = e.ErrorId;
                        }
                        return vConn;
                    }
                }
            }
            // Reached only after every retry failed on a lock. One last attempt is made here, and
            // it has no pack or password repair branches.
            if (!blnOpen)
            {
                try
                {
                    strConnectionString = "Data Source = '" + dataSource.ToString() + "'; Open Mode = " + openMode.ToString() + (userPW.ToString().Trim().Length > 0 ? "; Password = " + userPW : "");
                    vConn = new VistaDB.Provider.VistaDBConnection(strConnectionString);
                }
                catch (System.Exception exc)
                {
                    TraceWrite(exc);
                    if (vConn != null) vConn.Dispose();
                    vConn = null;
                    retVal = -98;
                    return vConn;
                }
                try
                {
                    vConn.Open();
                    blnOpen = true;
                }
                catch (VistaDB.Diagnostic.VistaDBException e)
                {
                    vConn.Dispose();
                    vConn = null;
                    if (e.Message.Contains("Error 51"))
                    {
                        retVal = -2;
                        return vConn;
                    }
                    else if (e.Message.Contains("used by another process"))
                    {
                        retryTimes++;
                        System.Threading.Thread.Sleep(iRetryInterval);
                        // If the file is still locked on the last attempt, the method gives up
                        // with -3 and a null connection.
                        retVal = -3;
                    }
                    else
                    {
                        TraceWrite(e);
                        retVal = e.ErrorId;
                        return vConn;
                    }
                }
            }
            return vConn;
        }
        
        /// <summary>
        /// Returns 0 when the data set has no pending changes or all writes succeed. Otherwise it
        /// returns -10 for a missing file, -11 for a null data set, an OpenVDB code, the VistaDB
        /// ErrorId, or -99. dsTblInfo must hold a TblInfo table and a DBInfo table with at least
        /// one row, and these carry the UpdateCnt counters the caller last loaded.
        /// </summary>
        public int SaveDataChanges(string sFile, DataSet dsMain, DataSet dsTblInfo, string[] sTables)
        {
            int retVal = 0;
            // The existence check uses the path as given, before its quotes are doubled for the
            // connection string.
            if (!File.Exists(sFile.ToString()))
            {
                return -10;
            }
            if (dsMain == null || dsTblInfo == null) return -11;
            // An unchanged data set returns 0 before any connection is opened. In that case no
            // stale tables are reloaded.
            if (dsMain.GetChanges() == null)
            {
                return 0;
            }
            if (sFile.Contains("'"))
            {
                sFile = sFile.Replace("'", "''");
            }
            retVal = 0;
            VistaDB.Provider.VistaDBConnection vConn;
            // In batch mode the shared connection is reused and retVal stays 0, so the error block
            // below applies only to connections opened here.
            if(bBatch == true)
            {
                vConn = vBatchConn;
            }
            else
            {
                vConn = OpenVDB(ref retVal, sFile, "ExclusiveReadWrite", getCurrPW(sFile), getOldPW(sFile));
            }
            if (retVal != 0 )
            {
                if (vConn != null)
                {
                    if (vConn.State != System.Data.ConnectionState.Closed)
                    {
                        vConn.Close();
                        vConn.Dispose();                                            
                    }
                }
                vConn = null;
                return retVal;
            }
            int iDeletedRows = 0;
            // dsTblInfoNow is a fresh copy of TblInfo as stored in the file. It is compared with
            // the caller's copy to find tables that changed on disk since they were loaded.
            DataSet dsTblInfoNow = new DataSet();
            // This fill sits before the try block, so an exception here goes to the caller instead
            // of becoming a status code.
            using (VistaDBDataAdapter vAdapTblInfo = new VistaDBDataAdapter("SELECT * FROM TblInfo", vConn))
            {
                vAdapTblInfo.FillSchema(dsTblInfoNow, SchemaType.Source, "TblInfo");
                vAdapTblInfo.Fill(dsTblInfoNow, "TblInfo");
                dsTblInfoNow.Tables["TblInfo"].AcceptChanges();                
            }            
            try
            {
                using (VistaDBCommand vComm = new VistaDBCommand("", vConn))
                {
                    foreach (DataTable dTbl in dsMain.Tables)
                    {
                        String tableName = dTbl.TableName.ToUpper();
                        bool canUpdate = false;
                        // Table names are matched against sTables without regard to case or
                        // surrounding spaces. Null entries are skipped.
                        if (sTables[0] == null)
                        {
                            canUpdate = true;
                        }
                        else
                        {
                            foreach (String s in sTables)
                            {
                                if (s != null && s.Trim().ToUpper() == tableName)
                                {
                                    canUpdate = true;
                                    break;
                                }
                            }
                        }
                        // The two bookkeeping tables are never written as data here. They are
                        // updated separately after the loop.
                        if (tableName.ToString() == "DBINFO" || tableName.ToString() == "TBLINFO")
                        {
                            continue;
                        }
                        if (canUpdate == false)
                        {
                            continue;
                        }
                        // A table with no local edits is only refreshed. A table with edits is
                        // written first and then its counter is advanced.
                        DataTable changesDTbl = dTbl.GetChanges();
                        if (changesDTbl == null)
                        {                            
                            // selDRNow1 is the caller's TblInfo row and selDR the row now in the
                            // file. If the counters differ, the file changed since the load, so
                            // the table is reloaded and the caller's counter is brought in line.
                            DataRow[] selDRNow1 = dsTblInfo.Tables["TblInfo"].Select("TblName = '" + tableName.ToString() + "'");
                            DataRow[] selDR = dsTblInfoNow.Tables["TblInfo"].Select("TblName = '" + tableName.ToString() + "'");
                            if (selDRNow1.Length > 0 && selDR.Length > 0)
                            {
                                if (Convert.ToInt32(selDR[0]["UpdateCnt"]) != Convert.ToInt32(selDRNow1[0]["UpdateCnt"]))
                                {
                                    using (VistaDBDataAdapter tAdapter = new VistaDBDataAdapter("SELECT * FROM " + tableName.ToString(), vConn))
                                    {
                                        // The rows are cleared before the refill, so rows deleted
                                        // in the file do not linger. AcceptChanges makes the
                                        // reloaded rows count as unmodified.
                                        dsMain.Tables[tableName.ToString()].Rows.Clear();
                                        tAdapter.Fill(dsMain, tableName.ToString());
                                        dsMain.Tables[tableName.ToString()].AcceptChanges();
                                    }
                                    // The counter is copied from the file and accepted, so the
                                    // stored value is not written back as a new change.
                                    selDRNow1[0]["UpdateCnt"] = selDR[0]["UpdateCnt"];
                                    selDRNow1[0].AcceptChanges();
                                }
                            }
                        }
                        else
                        {
                            // Deleted rows are counted across all tables, and the total is added
                            // to the DBInfo counter after the loop.
                            DataRow[] delDR = changesDTbl.Select("", "", DataViewRowState.Deleted);
                            iDeletedRows = iDeletedRows + delDR.Length;
                            using (VistaDBDataAdapter tAdapter = new VistaDBDataAdapter("SELECT * FROM " + tableName, vConn))
                            {
                                using (VistaDBCommandBuilder builder = new VistaDBCommandBuilder(tAdapter))
                                {
                                    // The command builder derives the delete, insert and update
                                    // statements from the table's SELECT * schema, so Update can
                                    // write every pending row state.
                                    tAdapter.DeleteCommand = builder.GetDeleteCommand();
                                    tAdapter.InsertCommand = builder.GetInsertCommand();
                                    tAdapter.UpdateCommand = builder.GetUpdateCommand();
                                    tAdapter.Update(dsMain, tableName);
                                }
                            }
                            changesDTbl.Dispose();
                            dsMain.Tables[tableName.ToString()].AcceptChanges();
                            // After the write, a counter that differs from the file means another
                            // writer changed the table meanwhile, so the table is reloaded from
                            // the file.
                            DataRow[] selDRNow1 = dsTblInfo.Tables["TblInfo"].Select("TblName = '" + tableName.ToString() + "'");
                            DataRow[] selDR = dsTblInfoNow.Tables["TblInfo"].Select("TblName = '" + tableName.ToString() + "'");
                            if (selDRNow1.Length > 0 && selDR.Length > 0)
                            {
                                if (Convert.ToInt32(selDR[0]["UpdateCnt"]) != Convert.ToInt32(selDRNow1[0]["UpdateCnt"]))
                                {
                                    using (VistaDBDataAdapter tAdapter = new VistaDBDataAdapter("SELECT * FROM " + tableName.ToString(), vConn))
                                    {
                                        dsMain.Tables[tableName.ToString()].Rows.Clear();
                                        tAdapter.Fill(dsMain, tableName.ToString());
                                        dsMain.Tables[tableName.ToString()].AcceptChanges();
                                    }
                                }
                            }
                            // The new counter starts from the file's value when present, otherwise
                            // from the caller's, and wraps after 999. For example 41 becomes 42,
                            // and 999 becomes 1. The row is left modified so the TblInfo write
                            // below saves it.
                            if (selDRNow1.Length > 0)
                            {
                                int UpdateCnt = Convert.ToInt32(selDRNow1[0]["UpdateCnt"]);
                                if (selDR.Length > 0)
                                {
                                    UpdateCnt = Convert.ToInt32(selDR[0]["UpdateCnt"]);
                                }
                                UpdateCnt = (UpdateCnt == 999 ? 1 : UpdateCnt + 1);
                                selDRNow1[0]["UpdateCnt"] = UpdateCnt;
                            }
                        }
                    }
                    // For example, if DBInfo holds 10 and three rows were deleted across the
                    // tables, it becomes 13.
                    if (iDeletedRows > 0)
                    {
                        dsTblInfo.Tables["DBInfo"].Rows[0]["UpdateCnt"] = Convert.ToInt32(dsTblInfo.Tables["DBInfo"].Rows[0]["UpdateCnt"]) + iDeletedRows;
                    }
                    if (dsTblInfo.Tables["DBInfo"].GetChanges() != null)
                    {
                        using (VistaDBCommand uComm = new VistaDBCommand())
                        {
                            uComm.Connection = vConn;                            
                            // The row to update is matched on its LastPack value instead of a key
                            // column.
                            uComm.CommandText = "UPDATE DBINFO SET UPDATECNT = @UpdateCnt WHERE LASTPACK = @LastPack";
                            uComm.Parameters.AddWithValue("@UpdateCnt", dsTblInfo.Tables["DBInfo"].Rows[0]["UpdateCnt"]);
                            uComm.Parameters.AddWithValue("@LastPack", dsTblInfo.Tables["DBInfo"].Rows[0]["LastPack"]);
                            uComm.ExecuteNonQuery();
                        }
                        dsTblInfo.Tables["DBInfo"].AcceptChanges();
                    }
                    // Every TblInfo row the loop changed is written back with generated commands
                    // and then accepted locally.
                    if (dsTblInfo.Tables["TblInfo"].GetChanges() != null)
                    {                        
                        using (VistaDBDataAdapter tAdapter = new VistaDBDataAdapter("SELECT * FROM TblInfo", vConn))
                        {
                            using (VistaDBCommandBuilder builder = new VistaDBCommandBuilder(tAdapter))
                            {
                                tAdapter.DeleteCommand = builder.GetDeleteCommand();
                                tAdapter.InsertCommand = builder.GetInsertCommand();
                                tAdapter.UpdateCommand = builder.GetUpdateCommand();
                                tAdapter.Update(dsTblInfo, "TblInfo");
                            }
                        }
                        dsTblInfo.Tables["TblInfo"].AcceptChanges();
                    }
                }                
                // Only a connection opened by this call is closed, and a batch connection stays
                // open. The catch blocks below follow the same rule before returning their codes.
                if (bBatch == false)
                {
                    vConn.Close();
                    vConn.Dispose();
                    vConn = null;
                }                
            }
            catch (VistaDB.Diagnostic.VistaDBException sVdb)
            {
                TraceWrite(sVdb);
                if (bBatch == false)
                {
                    if (vConn.State != System.Data.ConnectionState.Closed)
                    {
                        vConn.Close();
                    }
                    vConn.Dispose();
                    vConn = null;
                }
                dsTblInfoNow.Dispose();
                return sVdb.ErrorId;
            }
            catch (System.Exception exc)
            {
                TraceWrite(exc);
                if (bBatch == false)
                {
                    if (vConn.State != System.Data.ConnectionState.Closed)
                    {
                        vConn.Close();
                    }
                    vConn.Dispose();
                    vConn = null;
                }
                dsTblInfoNow.Dispose();
                return -99;
            }            
            dsTblInfoNow.Dispose();
            return 0;
        }

        /// <summary>
        /// Compacts the file with its current password, used as both old and new, and deletes the
        /// .backupCopy file the pack leaves. It then reopens the file and resets DBInfo. It returns
        /// 0, -3 if the engine stays locked, -97 if the reopen or reset throws, -99, or a VistaDB
        /// error id. OpenVDB calls this on one of its open errors.
        /// </summary>
        public int PackVistaDB(string str_database)
        {
            // An empty password is passed to the pack as null for both the old and new values.
            string curpw = getCurrPW(str_database);
            int retryTimes = 0;
            bool blnOpen = false;
            IVistaDBDDA vDDA = null;
            // Opening the direct data access engine is retried on the same lock rule and timing as
            // OpenVDB.
            while (retryTimes < iRetryMaxTimes)
            {
                try
                {
                    vDDA = VistaDBEngine.Connections.OpenDDA();
                    blnOpen = true;
                    break;
                }
                catch (VistaDB.Diagnostic.VistaDBException sVdb)
                {
                    if (sVdb.Message.Contains("used by another process"))
                    {
                        retryTimes++;
                        System.Threading.Thread.Sleep(iRetryInterval);
                    }
                    else
                    {
                        TraceWrite(sVdb);
                        return sVdb.ErrorId;
                    }
                }
            }
            // This last attempt returns -3 if the engine is still locked, instead of packing.
            if (!blnOpen)
            {
                try
                {
                    vDDA = VistaDBEngine.Connections.OpenDDA();
                }
                catch (VistaDB.Diagnostic.VistaDBException sVdb)
                {
                    if (sVdb.Message.Contains("used by another process"))
                    {
                        return -3;
                    }
                    TraceWrite(sVdb);
                    return sVdb.ErrorId;
                }
                catch (System.Exception exc)
                {
                    TraceWrite(exc);
                    return -99;
                }
            }            
            try
            {
                vDDA.PackDatabase(str_database,
                                    (curpw.Length == 0 ? null : curpw),
                                    (curpw.Length == 0 ? null : curpw), 
                                    8,                                                 
                                    0,
                                    false,
                                    true,
                                    null);
                string backupFile = str_database + ".backupCopy";
                if (File.Exists(backupFile))
                {
                    File.Delete(backupFile);
                }
            }
            catch (VistaDB.Diagnostic.VistaDBException sVdb)
            {
                TraceWrite(sVdb);
                vDDA.Dispose();
                vDDA = null;                        
                return sVdb.ErrorId;
            }
            catch (System.Exception exc)
            {
                TraceWrite(exc);
                vDDA.Dispose();
                vDDA = null;                        
                return -99;
            }
            // For paths containing KBHelp the method ends after the pack, with no reopen and no
            // DBInfo reset.
            if (str_database.Contains("KBHelp"))
            {
                return 0;
            }
            int vRetVal = 0;            
            try
            {
                vRetVal = 0;
                // A failed reopen returns its OpenVDB code, and OpenVDB has already disposed its
                // connection by then.
                VistaDBConnection vConn = OpenVDB(ref vRetVal, str_database, "ExclusiveReadWrite", getCurrPW(str_database), getOldPW(str_database));
                if (vRetVal != 0)
                {
                    if (vConn != null)
                    {
                        if (vConn.State != System.Data.ConnectionState.Closed)
                        {
                            vConn.Close();
                            vConn.Dispose();
                        }
                    }
                    vConn = null;
                    return vRetVal;
                }
                // Schema rows with typeid 1 are read so the reset below runs only when a DBInfo
                // table exists.
                DataTable dtSchemaTables = new DataTable();
                using (VistaDBCommand vComm = vConn.CreateCommand())
                {
                    vComm.CommandText = "SELECT * from [database schema] where typeid = 1";
                    using (VistaDBDataReader vdbDR = vComm.ExecuteReader())
                    {
                        if (vdbDR != null)
                        {
                            if (vdbDR.HasRows == true)
                            {
                                dtSchemaTables.Load(vdbDR);
                            }
                        }
                        vdbDR.Close();
                    }
                }
                DataRow[] drDBInfo = dtSchemaTables.Select("name = 'DBInfo'");
                if (drDBInfo.Length > 0)
                {
                    using (VistaDBCommand uComm = new VistaDBCommand("", vConn))
                    {
                        DateTime RightNow = DateTime.Now;
                        // Builds an eight-digit yyyymmdd number. For example, a date in month 3 on
                        // day 7 ends in 0307. The update writes it as LastPack on every DBInfo row
                        // and resets UpdateCnt to 1.
                        int packDate = RightNow.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day;
                        uComm.CommandText = "UPDATE DBINFO SET LastPack=" + packDate.ToString() + ", UpdateCnt=1 WHERE TRUE";
                        uComm.ExecuteNonQuery();
                    }
                }
                dtSchemaTables.Dispose();
                vConn.Close();
                vConn.Dispose();
            }
            catch
            {
                // Any failure after the pack is reported as -97, with no trace entry.
                return -97;
            }
            return 0;
        }

        /// <summary>
        /// Re-keys the file by packing it from oldpw to curpw, then reopens it with the stored
        /// passwords and resets DBInfo as PackVistaDB does. A backup copy is deleted unless the
        /// path contains .F48. It returns the same codes as PackVistaDB. OpenVDB calls this when a
        /// password is rejected.
        /// </summary>
        public int ChangeVistaDBPW(string str_database, string curpw, string oldpw)
        {
            int retryTimes = 0;
            bool blnOpen = false;
            IVistaDBDDA vDDA = null;
            while (retryTimes < iRetryMaxTimes)
            {
                try
                {
                    vDDA = VistaDBEngine.Connections.OpenDDA();
                    blnOpen = true;
                    break;
                }
                catch (VistaDB.Diagnostic.VistaDBException sVdb)
                {
                    if (sVdb.Message.Contains("used by another process"))
                    {
                        retryTimes++;
                        System.Threading.Thread.Sleep(iRetryInterval);
                    }
                    else
                    {
                        TraceWrite(sVdb);
                        return sVdb.ErrorId;
                    }
                }
            }
            if (!blnOpen)
            {
                try
                {
                    vDDA = VistaDBEngine.Connections.OpenDDA();
                }
                catch (VistaDB.Diagnostic.VistaDBException sVdb)
                {
                    if (sVdb.Message.Contains("used by another process"))
                    {
                        return -3;
                    }
                    TraceWrite(sVdb);
                    return sVdb.ErrorId;
                }
                catch (System.Exception exc)
                {
                    TraceWrite(exc);
                    return -99;
                }
            }                     
            try
            {
                // The arguments are passed as given, so an empty string is not turned into null
                // here as it is in PackVistaDB.
                vDDA.PackDatabase(str_database, oldpw, curpw, 8, 0, false, true, null);
            }
            catch (VistaDB.Diagnostic.VistaDBException sVdb)
            {
                TraceWrite(sVdb);
                vDDA.Dispose();
                vDDA = null;                        
                return sVdb.ErrorId;
            }
            catch (System.Exception exc)
            {
                TraceWrite(exc);
                vDDA.Dispose();
                vDDA = null;                        
                return -99;
            }
            int retVal = 0;            
            try
            {
                retVal = 0;
                // The reopen uses getCurrPW for this path, not curpw, so the stored current
                // password must match the key just applied.
                VistaDBConnection vConn = OpenVDB(ref retVal, str_database, "ExclusiveReadWrite", getCurrPW(str_database), getOldPW(str_database));
                if (retVal != 0)
                {
                    if (vConn != null)
                    {
                        if (vConn.State != System.Data.ConnectionState.Closed)
                        {
                            vConn.Close();
                            vConn.Dispose();
                        }
                    }
                    vConn = null;
                    return retVal;
                }
                DataTable dtSchemaTables = new DataTable();
                using (VistaDBCommand vComm = vConn.CreateCommand())
                {
                    vComm.CommandText = "SELECT * from [database schema] where typeid = 1";
                    using (VistaDBDataReader vdbDR = vComm.ExecuteReader())
                    {
                        if (vdbDR != null)
                        {
                            if (vdbDR.HasRows == true)
                            {
                                dtSchemaTables.Load(vdbDR);
                            }
                        }
                        vdbDR.Close();
                    }
                }
                DataRow[] drDBInfo = dtSchemaTables.Select("name = 'DBInfo'");
                if (drDBInfo.Length > 0)
                {
                    using (VistaDBCommand uComm = new VistaDBCommand("", vConn))
                    {
                        DateTime RightNow = DateTime.Now;
                        int packDate = RightNow.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day;
                        uComm.CommandText = "UPDATE DBINFO SET LastPack=" + packDate.ToString() + ", UpdateCnt=1 WHERE TRUE";
                        uComm.ExecuteNonQuery();
                    }
                }
                dtSchemaTables.Dispose();
                vConn.Close();
                vConn.Dispose();
            }
            catch 
            {
                return -97;
            }
            // For paths containing .F48 (any case) the backup copy is kept.
            if (!str_database.ToUpper().Contains(".F48"))
            {
                try
                {
                    if (File.Exists(str_database + ".BackUpCopy"))
                    {
                        File.Delete(str_database + ".BackUpCopy");
                    }
                }
                catch
                {
                    // we will not care if this fails delete         
                }
            }
            return 0;
        }

        /// <summary>
        /// Picks a password by path, case-insensitively. Paths containing LocalResultRW or
        /// _SysData.dat, or ending in .DMI, .TMP or .DMITEMP, use the Bc password. .F48 uses the
        /// main password, .DIT uses an empty one, and any other path uses the Ir password.
        /// </summary>
        public string getCurrPW(string file)
        {
            if (file.ToUpper().Contains("LocalResultRW".ToUpper()) || file.ToUpper().Contains("_SysData.dat".ToUpper()))
            {
                return this.CurrentBcPassword;                
            }
            String extension = Path.GetExtension(file).ToUpper();
            if (extension == ".DMI" || extension == ".TMP" || extension == ".DMITEMP")
            {
                return this.CurrentBcPassword;
            }
            if (extension == ".F48")
            {                
                return this.CurrentPassword;
            }
            // An empty result makes OpenVDB leave the Password clause out of the connection
            // string.
            if (extension == ".DIT")
            {
                return "";
            }
            return this.CurrentIrPassword;
        }

        /// <summary>
        /// Follows the same path rules as getCurrPW, except that .DIT files have no special case
        /// and get the old Ir password.
        /// </summary>
        public string getOldPW(string file)
        {
            if (file.ToUpper().Contains("LocalResultRW".ToUpper()) || file.ToUpper().Contains("_SysData.dat".ToUpper()))
            {
                return opwBC;
            }
            String extension = Path.GetExtension(file).ToUpper();
            if (extension == ".DMI" || extension == ".TMP" || extension == ".DMITEMP")
            {
                return opwBC;
            }
            if (extension == ".F48")
            {
                return this.OldPassword;
            }
            return opwIR;
        }

        /// <summary>
        /// Appends a block of exception details to a fixed log file under the common application
        /// data folder and writes the message to Trace. It returns "Ok", or the text of any
        /// exception raised while logging, so a logging failure never reaches the caller.
        /// </summary>
        public string TraceWrite(Exception exc)
        {
            try
            {
                StringBuilder strMsg = new StringBuilder();
                strMsg.Append("********************************************************************************************" + System.Environment.NewLine);
                strMsg.Append("Application: " + System.Reflection.Assembly.GetExecutingAssembly().FullName + " " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version + System.Environment.NewLine);
                strMsg.Append("Date: " + System.DateTime.Now + System.Environment.NewLine);
                // exc.Data and exc.InnerException are joined through their ToString text.
                strMsg.Append("Error Data: " + exc.Data + System.Environment.NewLine);
                strMsg.Append("Error Message: " + exc.Message + System.Environment.NewLine);
                strMsg.Append("Error InnerEx: " + exc.InnerException + System.Environment.NewLine);
                strMsg.Append("Error StackTrace: " + exc.StackTrace + System.Environment.NewLine);
                strMsg.Append("Error TargetSite: " + exc.TargetSite + System.Environment.NewLine);
                strMsg.Append("Error Source: " + exc.Source + System.Environment.NewLine);
                strMsg.Append("********************************************************************************************" + System.Environment.NewLine + System.Environment.NewLine);
                File.AppendAllText(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\MimeLix\\CommonLocalData\\DMIError.log", strMsg.ToString());
                Trace.Write(exc.Message + "..." + exc.StackTrace);
            }
            catch (System.Exception e)
            {
                return e.ToString();
            }
            return "Ok";
        }
    }
}
