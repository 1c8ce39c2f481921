/*
 * Moves data between VistaDB database files and ADO.NET DataSets, and builds new database files
 * from DDL scripts. OpenVDB is the shared open routine: it builds the provider string and retries
 * while the file is busy. On certain error messages it calls PackVistaDB or ChangeVistaDBPW and
 * tries again, and it turns each failure into an integer code. LoadVDBtoDS reads the database
 * schema for table names and column defaults, then fills the matching DataTables. Between
 * OpenVDBBatch and CloseVDBBatch, loads reuse one shared connection. CreateNewVdb and
 * CreateNewCustIntVISF build a .tmp file, which can be renamed at the end.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using VistaDB.Diagnostic;
using VistaDB.Provider;

namespace DataVdb
{
    public static partial class vdbDataLayer
    {
        /// <summary>
        /// Backing fields for the static properties below. They are shared by every caller in the
        /// process.
        /// </summary>
        private static string olddmi;
        private static string crpw;
        private static string opw;
        private static string crpwIR;
        private static string oldIrPassword;
        private static string crpwBC;
        private static string oldBcPassword;
        /// <summary>
        /// Connection that LoadVDBtoDS uses instead of opening its own while bBatch is set.
        /// OpenVDBBatch assigns it, and CloseVDBBatch or a failed batch open clears it.
        /// </summary>
        public static VistaDBConnection vBatchConn;

        /// <summary>
        /// True only between a successful OpenVDBBatch and CloseVDBBatch. While it is set,
        /// LoadVDBtoDS neither opens nor closes a connection.
        /// </summary>
        private static bool bBatch;

        public static string OldDMI
        {
            get { return olddmi; }
            set { olddmi = value; }
        }
        public static string CRPW
        {
            get { return crpw; }
            set { crpw = value; }
        }
        public static string OPW
        {
            get { return opw; }
            set { opw = value; }
        }
        public static string IRPW
        {
            get { return crpwIR; }
            set { crpwIR = value; }
        }
        public static string OIRPW
        {
            get { return oldIrPassword; }
            set { oldIrPassword = value; }
        }
        public static string BCPW
        {
            get { return crpwBC; }
            set { crpwBC = value; }
        }
        public static string OBCPW
        {
            get { return oldBcPassword; }
            set { oldBcPassword = value; }
        }
        public static bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; }
        }
        public static string SystemLevel
        {
            get { return _SysLevel; }
            set { _SysLevel = value; }
        }
        /// <summary>
        /// Wraps the one table name in an array so the params overload matches it against the
        /// schema. The name is trimmed there and compared case-sensitively.
        /// </summary>
        public static int LoadVDBtoDS(DataSet dsToLoad, string sFile, string sTable)
        {
            var saTables = new string[1];
            saTables[0] = sTable.ToString();
            return LoadVDBtoDS(dsToLoad, sFile, saTables);
        }

        /// <summary>
        /// Appends a block describing the exception to DMIError.log under CommonApplicationData and
        /// writes it to Trace. It returns "Ok", or the text of whatever exception stopped logging,
        /// for example a missing MimeLix folder. It never throws.
        /// </summary>
        public static string TraceWrite(Exception exc)
        {
            // Every step, including the file append, sits inside the try, so a logging failure
            // becomes the return string instead of an exception in the caller's catch block.
            try
            {
                var sbMessage = new StringBuilder();
                sbMessage.Append("********************************************************************************************" +
                          Environment.NewLine);
                sbMessage.Append("Application: " + Assembly.GetExecutingAssembly().FullName + " " +
                          Assembly.GetExecutingAssembly().GetName().Version + Environment.NewLine);
                sbMessage.Append("Sys Info: " + _SysLevel + Environment.NewLine);
                sbMessage.Append("Date: " + DateTime.Now + Environment.NewLine);
                sbMessage.Append("Error Data: " + exc.Data + Environment.NewLine);
                sbMessage.Append("Error Message: " + exc.Message + Environment.NewLine);
                // Concatenation uses the inner exception's ToString, so its full text and stack
                // are logged. A null inner exception adds nothing after the label.
                sbMessage.Append("Error InnerEx: " + exc.InnerException + Environment.NewLine);
                sbMessage.Append("Error StackTrace: " + exc.StackTrace + Environment.NewLine);
                sbMessage.Append("Error TargetSite: " + exc.TargetSite + Environment.NewLine);
                sbMessage.Append("Error Source: " + exc.Source + Environment.NewLine);
                sbMessage.Append("********************************************************************************************" +
                          Environment.NewLine + Environment.NewLine);

                // AppendAllText creates the log file if it is missing, but not its folders. A
                // missing folder throws, and the catch returns that exception's text.
                File.AppendAllText(
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\DecMod\CommonLocalData\DMIError.log",
                    sbMessage.ToString());

                Trace.Write(exc.Message + "..." + exc.StackTrace);
            }
            catch (Exception e)
            {
                return e.ToString();
            }

            return "Ok";
        }
        /// <summary>
        /// A null first element is the sentinel the params overload reads as "load every table".
        /// </summary>
        public static int LoadVDBtoDS(DataSet dsToLoad, string sFile)
        {
            var saTables = new string[1];
            saTables[0] = null;
            return LoadVDBtoDS(dsToLoad, sFile, saTables);
        }
        /// <summary>
        /// Returns 0 on success, -1 if the file does not exist, or OpenVDB's code if the open
        /// fails. Otherwise it returns the VistaDB ErrorId or -99 for any other exception. An
        /// existing DataTable of the same name is emptied and refilled. A new one gets its schema
        /// and column defaults from the file first.
        /// </summary>
        public static int LoadVDBtoDS(DataSet dsToLoad, string sFile, params string[] sTables)
        {
            int iRetVal;
            // The existence check uses the path as given, before quotes are doubled for the
            // provider string.
            if (!File.Exists(sFile.ToString()))
            {
                return -1;
            }
            // The path is placed inside single quotes in OpenVDB's provider string, so each
            // apostrophe is doubled there. For example, a folder named O'Hara becomes O''Hara.
            if (sFile.Contains("'"))
            {
                sFile = sFile.Replace("'", "''");
            }
            int iRet = 0;
            // In batch mode the shared connection is used as is, and iRet stays 0. Otherwise the
            // file is opened in exclusive mode, read-only or read-write depending on ReadOnly. The
            // current and old passwords are looked up by the quote-doubled path.
            VistaDBConnection vData = bBatch ? vBatchConn : OpenVDB(ref iRet, sFile, _readOnly ? "ExclusiveReadOnly" : "ExclusiveReadWrite", getCurrPW(sFile), getOldPW(sFile));
            // On a failed open, OpenVDB's code is returned unchanged so the caller sees why it
            // failed.
            if (iRet != 0)
            {
                if (vData != null && vData.State != ConnectionState.Closed)
                {
                    vData.Close();
                    vData.Dispose();
                }
                vData = null;
                return iRet;
            }

            try
            {
                var dtTablesInfo = new DataTable();
                using (VistaDBCommand vDCm = vData.CreateCommand())
                {
                    // Rows with typeid 1 supply the name and objectId of each table to load. Their
                    // names are used directly in SELECT * FROM below.
                    vDCm.CommandText = "SELECT * from [database schema] where typeid = 1";
                    using (VistaDBDataReader drTablesInfo = vDCm.ExecuteReader())
                    {
                        if (drTablesInfo != null && drTablesInfo.HasRows)
                        {
                            dtTablesInfo.Load(drTablesInfo);
                        }
                        drTablesInfo.Close();
                    }
                }
                foreach (DataRow drTable in dtTablesInfo.Rows)
                {
                    string sTable = drTable["name"].ToString().Trim();
                    bool bLoadTable = false;
                    // If the first element is null, every table is loaded. Otherwise a table loads
                    // only if some non-null entry, trimmed, equals its trimmed name exactly,
                    // including case.
                    if (sTables[0] == null)
                    {
                        bLoadTable = true;
                    }
                    else
                    {
                        foreach (string t in sTables)
                        {
                            if (t != null && t.Trim() == sTable)
                            {
                                bLoadTable = true;
                                break;
                            }
                        }
                    }
                    if (!bLoadTable)
                    {
                        continue;
                    }
                    bool bNewTable = !dsToLoad.Tables.Contains(sTable.ToString());
                    string sObjId = drTable["objectId"].ToString();
                    // One adapter per table. The using disposes it before the next table even when
                    // Fill throws.
                    using (var vAdapter = new VistaDBDataAdapter("SELECT * FROM " + sTable.ToString(), vData))
                    {
                        if (bNewTable)
                        {
                            // FillSchema with SchemaType.Source creates the DataTable with the
                            // columns and keys the file defines. This is done only the first time,
                            // so later loads keep the caller's table object.
                            vAdapter.FillSchema(dsToLoad, SchemaType.Source, sTable);

                            var dtColsInfo = new DataTable();
                            using (VistaDBCommand vDCm = vData.CreateCommand())
                            {
                                // Rows with typeid 5 tied to this table's objectId hold each
                                // column's name and default script. The objectId is spliced in as
                                // text.
                                vDCm.CommandText =
                                    "SELECT * from [database schema] where typeid = 5 and foreignReference = " + sObjId;
                                using (VistaDBDataReader drColsInfo = vDCm.ExecuteReader())
                                {
                                    if (drColsInfo != null && drColsInfo.HasRows)
                                    {
                                        dtColsInfo.Load(drColsInfo);
                                    }
                                    drColsInfo.Close();
                                }
                            }
                            foreach (DataRow drCol in
                                dtColsInfo.Rows)
                            {
                                string sDefVal = drCol["scriptValue"].ToString().Trim();
                                // Strips one pair of surrounding single quotes from a default
                                // script. For example, 'abc' becomes abc, 0 stays 0, and a lone
                                // quote (length 1) is left as is.
                                if (sDefVal.Length > 1 && sDefVal.Substring(0, 1) == "'" && sDefVal.Substring(sDefVal.Length - 1, 1) == "'")
                                {
                                    sDefVal = sDefVal.Substring(1, sDefVal.Length - 2);
                                }
                                // The default is always assigned as a string. The column named in
                                // the schema row must exist in the DataTable, or this throws and
                                // the whole load returns -99.
                                dsToLoad.Tables[sTable].Columns[drCol["name"].ToString().Trim()].DefaultValue = sDefVal;
                            }
                        }
                        else
                        {
                            // Clearing first keeps Fill from merging or duplicating rows already
                            // in the caller's table.
                            dsToLoad.Tables[sTable.ToString()].Rows.Clear();
                        }

                        vAdapter.Fill(dsToLoad, sTable);
                        // AcceptChanges marks the loaded rows as Unchanged. Later edits then show
                        // up as the only pending changes.
                        dsToLoad.Tables[sTable.ToString()].AcceptChanges();
                    }
                }
                iRetVal = 0;
                dtTablesInfo.Dispose();
                dtTablesInfo = null;
                // Outside batch mode the connection is released as soon as all tables load.
                if (!bBatch)
                {
                    vData.Close();
                    vData.Dispose();
                    vData = null;
                }
            }
            catch (VistaDBException exc)
            {
                TraceWrite(exc);
                iRetVal = exc.ErrorId;
            }
            catch (Exception exc)
            {
                TraceWrite(exc);
                iRetVal = -99;
            }
            // This cleanup also covers the catch paths. In batch mode the shared connection is
            // left open for the next load.
            if (!bBatch)
            {
                if (vData != null)
                {
                    if (vData.State != ConnectionState.Closed)
                    {
                        vData.Close();
                    }
                    vData.Dispose();
                    vData = null;
                }
            }

            return iRetVal;
        }
        /// <summary>
        /// Sets batch mode and opens the shared connection with the same mode and password lookup
        /// as LoadVDBtoDS. It returns OpenVDB's code. On failure, batch mode is turned off again so
        /// later loads open their own connections. The file's existence is not checked here.
        /// </summary>
        public static int OpenVDBBatch(string sFile)
        {
            if (sFile.Contains("'"))
            {
                sFile = sFile.Replace("'", "''");
            }
            bBatch = true;
            int iRet = 0;
            vBatchConn = OpenVDB(ref iRet, sFile, _readOnly ? "ExclusiveReadOnly" : "ExclusiveReadWrite", getCurrPW(sFile), getOldPW(sFile));
            if (iRet != 0)
            {
                if (vBatchConn != null && vBatchConn.State != ConnectionState.Closed)
                {
                    vBatchConn.Close();
                    vBatchConn.Dispose();
                }
                vBatchConn = null;
                bBatch = false;
            }
            return iRet;
        }
        public static int CloseVDBBatch()
        {
            // Batch mode is cleared before Close, so even if Close throws, later loads open their
            // own connections.
            bBatch = false;
            try
            {
                if (vBatchConn != null && vBatchConn.State != ConnectionState.Closed)
                {
                    vBatchConn.Close();
                }

                vBatchConn = null;
                return 0;
            }
            catch (VistaDBException exc)
            {
                TraceWrite(exc);
                return exc.ErrorId;
            }
            catch (Exception exc)
            {
                TraceWrite(exc);
                return -99;
            }
        }
        /// <summary>
        /// Returns an open connection with retVal 0. Otherwise it returns null and sets retVal to a
        /// code: -98 if the connection cannot be built, which includes a null pw, or -2 for Error
        /// 51. A failed pack returns PackVistaDB's code, and a failed re-key returns -47. Two
        /// message combinations give 209 and 210, a file still busy at the last attempt gives 101,
        /// and any other failure gives the VistaDB ErrorId. The caller owns the returned connection
        /// and must close it.
        /// </summary>
        public static VistaDBConnection OpenVDB(ref int retVal, string dataSource, string openMode, string pw, string opw = "")
        {
            var _sPW = pw;
            string _sOPW = opw;
            int _liRetryCntr = 0;
            bool bConnected = false;
            retVal = 0;
            VistaDBConnection vData = null;
            // A busy file counts one attempt and sleeps iRetryInterval. A successful pack or
            // re-key loops again without counting an attempt.
            while (_liRetryCntr < iRetryMaxTimes)
            {
                string ProviderString;
                try
                {
                    // The Password clause is left out when pw trims to empty. dataSource must
                    // already have its apostrophes doubled, because it sits inside single quotes.
                    ProviderString = "Data Source = '" + dataSource + "'; Open Mode = " + openMode +
                                     (_sPW.ToString().Trim().Length > 0 ? "; Password = " + _sPW : "");
                    vData = new VistaDBConnection(ProviderString);
                }
                catch (Exception ex)
                {
                    TraceWrite(ex);
                    if (vData != null)
                    {
                        vData.Dispose();
                    }
                    vData = null;
                    retVal = -98;
                    return vData;
                }
                try
                {
                    // Exceptions from Open that are not VistaDBException are not caught here and
                    // reach the caller.
                    vData.Open();
                    bConnected = true;
                    break;
                }
                catch (VistaDBException exc)
                {
                    vData.Dispose();
                    vData = null;
                    if (exc.Message.Contains("Error 50")) // attempt to pack
                    {
                        // Pack and re-key work on the file itself, so they take the path with
                        // its quotes no longer doubled.
                        retVal = PackVistaDB(dataSource.Replace("''", "'"));
                        // A zero result from the pack falls through to another open attempt on the
                        // same path and password.
                        if (retVal != 0)
                        {
                            return vData;
                        }
                    }
                    else if (exc.Message.Contains("Invalid password"))
                    {
                        // On success the loop opens again with the same current password, so the
                        // file must accept it afterwards.
                        retVal = ChangeVistaDBPW(dataSource.Replace("''", "'"), _sPW, _sOPW);
                        if (retVal != 0)
                        {
                            retVal = -47; // NO MATCH WITH EITHER PW VALUE
                            return vData;
                        }
                    }
                    else if (exc.Message.Contains("Error 51") || (exc.Message.Contains("Error 103") && exc.Message.Contains("Error 101"))) // INVALID FILE OR NOT FOUND
                    {
                        retVal = -2;
                        return vData;
                    }
                    else if (exc.Message.Contains("used by another process"))
                    {
                        // This is the only branch that uses up an attempt. With a limit of three,
                        // three busy failures mean three sleeps, and then the single extra attempt
                        // below runs.
                        _liRetryCntr++;
                        Thread.Sleep(iRetryInterval);
                    }
                    else
                    {
                        TraceWrite(exc);
                        // Only these specific message combinations map to the fixed codes 209 and
                        // 210. Every other message returns the exception's own ErrorId.
                        if (exc.Message.Contains("Error 101") && exc.Message.Contains("Error 108"))
                        {
                            retVal = 209;
                        }
                        else if (exc.Message.Contains("Access to the path") && exc.Message.Contains("is denied."))
                        {
                            retVal = 210;
                        }
                        else
                        {
                            retVal = exc.ErrorId;
                        }
                        return vData;
                    }
                }
            }
            // Reached only when every counted attempt found the file busy, or when the retry limit
            // is zero or less. This last attempt neither packs nor re-keys.
            if (!bConnected)
            {
                try
                {
                    string ProviderString;
                    ProviderString = "Data Source = '" + dataSource + "'; Open Mode = " + openMode +
                                     (_sPW.ToString().Trim().Length > 0 ? "; Password = " + _sPW : "");
                    vData = new VistaDBConnection(ProviderString);
                }
                catch (Exception exc)
                {
                    TraceWrite(exc);
                    if (vData != null)
                    {
                        vData.Dispose();
                    }
                    vData = null;
                    retVal = -98;
                    return vData;
                }
                try
                {
                    vData.Open();
                    bConnected = true;
                }
                catch (VistaDBException exc)
                {
                    vData.Dispose();
                    vData = null;
                    if (exc.Message.Contains("Error 51"))
                    {
                        retVal = -2;
                        return vData;
                    }
                    // A file still busy after every retry returns 101 instead of its ErrorId.
                    if (exc.Message.Contains("used by another process"))
                    {
                        TraceWrite(exc);
                        retVal = 101;
                        return vData;
                    }
                    TraceWrite(exc);
                    retVal = exc.ErrorId;
                    return vData;
                }
            }
            return vData;
        }
        /// <summary>
        /// Deletes any existing target and temp file, then creates the temp file and runs the DDL
        /// script for each recognised name in alDataSets. Names are matched case-insensitively, and
        /// unknown names are skipped. It reopens the temp file to seed DBInfo and TblInfo and to
        /// fill dtTblInfo with one row per table. It returns 0 on success, a VistaDB ErrorId, or
        /// -99.
        /// </summary>
        public static int CreateNewVdb(string sFile, bool bPerformFinalRename, ArrayList alDataSets, ref DataTable dtTblInfo)
        {
            if (File.Exists(sFile.ToString()))
            {
                File.Delete(sFile.ToString());
            }
            string sTemp = sFile.ToString() + ".tmp";
            if (File.Exists(sTemp.ToString()))
            {
                File.Delete(sTemp.ToString());
            }

            int iRet;
            try
            {
                using (var vData = new VistaDBConnection())
                {
                    using (var vCommand = new VistaDBCommand())
                    {
                        vCommand.Connection = vData;
                        // The file is created with BCPW. Reopening it below uses
                        // getCurrPW on the temp path, so that lookup must give the same password
                        // or the open goes down the password repair path.
                        vCommand.CommandText = "CREATE DATABASE \"" + sTemp + "\", PASSWORD \"" + BCPW +
                                               "\", PAGE SIZE 8, LCID 1033, CASE SENSITIVE false";
                        // The scripts below run on this same command and connection after the
                        // create statement.
                        vCommand.ExecuteNonQuery();

                        foreach (string sdataset in
                            alDataSets)
                        {
                            switch (sdataset.ToUpper())
                            {
                                case "DSGENERAL":
                                    vCommand.CommandText = CreatedsGeneralTables();
                                    vCommand.ExecuteNonQuery();
                                    break;
                                case "DSMODULE":
                                    vCommand.CommandText = CreatedsModuleTables();
                                    vCommand.ExecuteNonQuery();
                                    break;
                                case "DSPENFTD":
                                    vCommand.CommandText = CreatedsPenFTDTables();
                                    vCommand.ExecuteNonQuery();
                                    break;
                                case "DSPENESTPAYCORP":
                                    vCommand.CommandText = CreatedsPenEstPayCorpTables();
                                    vCommand.ExecuteNonQuery();
                                    break;
                                case "DSPENESTPAYIND":
                                    vCommand.CommandText = CreatedsPenEstPayIndTables();
                                    vCommand.ExecuteNonQuery();
                                    break;
                                case "DSPENFRAUD":
                                    vCommand.CommandText = CreatedsPenFraudTables();
                                    vCommand.ExecuteNonQuery();
                                    break;
                                case "DSPENFTFP":
                                    vCommand.CommandText = CreatedsPenFTFPTables();
                                    vCommand.ExecuteNonQuery();
                                    break;
                                case "DSPROC":
                                    vCommand.CommandText = CreatedsProcTables();
                                    vCommand.ExecuteNonQuery();
                                    break;
                                case "DSQUICKCALC":
                                    vCommand.CommandText = CreatedsQuickCalcTables();
                                    vCommand.ExecuteNonQuery();
                                    break;
                                case "DSACCTANAL":
                                    vCommand.CommandText = CreatedsAcctAnalTables();
                                    vCommand.ExecuteNonQuery();
                                    break;
                                case "CUSTINT":
                                    vCommand.CommandText = CreateCustIntVISFTables();
                                    vCommand.ExecuteNonQuery();
                                    break;
                            }

                        }
                    }
                }
            }
            catch (VistaDBException exc)
            {
                TraceWrite(exc);
                iRet = exc.ErrorId;
                return iRet;
            }
            catch (Exception exc)
            {
                TraceWrite(exc);
                iRet = -99;
                return iRet;
            }
            // OpenVDB needs apostrophes doubled, as in LoadVDBtoDS. The File.Move below uses the
            // plain sTemp.
            string sTempFile = sTemp;
            if (sTempFile.Contains("'"))
            {
                sTempFile = sTempFile.Replace("'", "''");
            }
            iRet = 0;
            VistaDBConnection vTemp = OpenVDB(ref iRet, sTempFile, "ExclusiveReadWrite", getCurrPW(sTempFile), getOldPW(sTempFile));
            if (iRet != 0)
            {
                if (vTemp != null && vTemp.State != ConnectionState.Closed)
                {
                    vTemp.Close();
                    vTemp.Dispose();
                }
                vTemp = null;
                return iRet;
            }
            try
            {
                using (var vCommand = new VistaDBCommand())
                {
                    vCommand.Connection = vTemp;
                    // dtTblInfo receives TblInfo's schema from the file before rows are added to
                    // it. It must not already hold conflicting columns.
                    using (var doaTbl = new VistaDBDataAdapter("SELECT * FROM TblInfo", vTemp))
                    {
                        doaTbl.FillSchema(dtTblInfo, SchemaType.Source);
                        dtTblInfo.AcceptChanges();
                    }
                    // Packs the current year, month and day into one eight-digit number, with two
                    // digits each for month and day. It is stored as LastPack, and both counters
                    // start at 1.
                    int iNowDateI = DateTime.Now.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day;
                    // DBInfo and TblInfo are created by the DSGENERAL script here. Without it this
                    // insert or the FillSchema above throws, and the catch returns an error code.
                    vCommand.CommandText = "INSERT INTO DBInfo (LastPack, AccessCnt, UpdateCnt) VALUES(" +
                                            iNowDateI + ", 1, 1)";
                    vCommand.ExecuteNonQuery();

                    var dtTables = new DataTable();
                    vCommand.CommandText = "SELECT * from [database schema] where typeid = 1";
                    using (VistaDBDataReader dr = vCommand.ExecuteReader())
                    {
                        if (dr != null && dr.HasRows)
                        {
                            dtTables.Load(dr);
                        }
                        dr.Close();
                    }
                    foreach (
                               DataRow dr in
                            dtTables.Rows)
                    {
                        string sTblName = dr["name"].ToString().Trim();
                        // The two bookkeeping tables are not tracked in TblInfo. Each other table
                        // gets an UpdateCnt of 1, both in the file and in dtTblInfo.
                        if (sTblName.ToUpper() != "DBINFO" && sTblName.ToUpper() != "TBLINFO")
                        {
                            vCommand.CommandText = "INSERT INTO TblInfo (TblName, UpdateCnt) VALUES('" +
                                                   dr["name"].ToString().Trim() + "', 1)";
                            vCommand.ExecuteNonQuery();
                            DataRow drCur = dtTblInfo.NewRow();
                            drCur["TblName"] = dr["name"].ToString().Trim();
                            drCur["UpdateCnt"] = 1;
                            dtTblInfo.Rows.Add(drCur);
                        }
                    }
                }
                // Leaves dtTblInfo with no pending changes, matching the rows just written to the
                // file.
                dtTblInfo.AcceptChanges();
                vTemp.Close();
            }
            catch (VistaDBException exc)
            {
                TraceWrite(exc);
                // vTemp is always non-null here, because OpenVDB returned 0 before this try was
                // entered.
                if (vTemp.State != ConnectionState.Closed)
                {
                    vTemp.Close();
                }
                vTemp.Dispose();
                vTemp = null;
                iRet = exc.ErrorId;
                return iRet;
            }
            catch (Exception exc)
            {
                TraceWrite(exc);
                if (vTemp.State != ConnectionState.Closed)
                {
                    vTemp.Close();
                }
                vTemp.Dispose();
                vTemp = null;
                iRet = -99;
                return iRet;
            }
            if (vTemp.State != ConnectionState.Closed)
            {
                vTemp.Close();
            }
            vTemp.Dispose();
            vTemp = null;
            // When false, the finished database stays at the .tmp path. The target path was
            // deleted at the start, so the move does not collide with it.
            if (bPerformFinalRename)
            {
                File.Move(sTemp, sFile);
            }

            return 0;
        }
        /// <summary>
        /// Same temp file and rename flow as CreateNewVdb, but it is created with the IR password
        /// and the CustInt schema plus VersionControl, whose one row has blank versions.
        /// </summary>
        public static int CreateNewCustIntVISF(string sFile, bool bPerformFinalRename)
        {
            // Deletes the target and any leftover temp file, as CreateNewVdb does. Unlike
            // CreateNewVdb, it never reopens the file, so no DBInfo or TblInfo rows are written.
            if (File.Exists(sFile.ToString()))
            {
                File.Delete(sFile.ToString());
            }
            string sTemp = sFile.ToString() + ".tmp";
            if (File.Exists(sTemp.ToString()))
            {
                File.Delete(sTemp.ToString());
            }

            int iRet;
            try
            {
                using (var vData = new VistaDBConnection())
                {
                    using (var vCommand = new VistaDBCommand())
                    {
                        vCommand.Connection = vData;
                        // This file is created with IRPW rather than BCPW, so later opens must
                        // find that password for this path.
                        vCommand.CommandText = "CREATE DATABASE \"" + sTemp + "\", PASSWORD \"" + crpwIR +
                                               "\", PAGE SIZE 8, LCID 1033, CASE SENSITIVE false";
                        vCommand.ExecuteNonQuery();

                        vCommand.CommandText = CreateCustIntVISFTables();
                        vCommand.ExecuteNonQuery();

                        // The version row the interest rate plug-in stamps with its version on each save.
                        vCommand.CommandText = "CREATE TABLE [VersionControl] ([IntNet] VARCHAR (10) NOT NULL ENCRYPTED, [DMI48] VARCHAR (10) NOT NULL ENCRYPTED); " +
                            "ALTER TABLE [VersionControl] ADD CONSTRAINT [VersionControlIndex] PRIMARY KEY ([IntNet], [DMI48]); " +
                            "INSERT INTO [VersionControl] ([IntNet], [DMI48]) VALUES (@IntNet, @DMI48);";
                        // Values are passed as parameters, not spliced into the SQL text.
                        vCommand.Parameters.AddWithValue("@IntNet", "");
                        vCommand.Parameters.AddWithValue("@DMI48", "");
                        vCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (VistaDBException exc)
            {
                TraceWrite(exc);
                iRet = exc.ErrorId;
                return iRet;
            }
            catch (Exception exc)
            {
                TraceWrite(exc);
                iRet = -99;
                return iRet;
            }

            // When false, the caller is left with the .tmp file.
            if (bPerformFinalRename)
            {
                File.Move(sTemp, sFile);
            }

            return 0;
        }
        /// <summary>
        /// Returns DDL for DBInfo, FileInfo and TblInfo, with every column encrypted. Each table
        /// has a primary key: DBInfo on LastPack, FileInfo on nVersion, TblInfo on TblName. So each
        /// table name can appear only once in TblInfo. CreateNewVdb needs DBInfo and TblInfo from
        /// this script.
        /// </summary>
        public static string CreatedsGeneralTables()
        {
            return @"
				CREATE TABLE [DBInfo]
				(
				[LastPack] INT NOT NULL ENCRYPTED DEFAULT '0',
				[AccessCnt] INT NOT NULL ENCRYPTED DEFAULT '0',
				[UpdateCnt] INT NOT NULL ENCRYPTED DEFAULT '0'
				);

				ALTER TABLE [DBInfo]
				ADD
				CONSTRAINT [Primary Key] PRIMARY KEY ([LastPack]);

				CREATE TABLE [FileInfo]
				(
				[nVersion] INT NOT NULL ENCRYPTED DEFAULT '0',
				[nRelease] VARCHAR (10) NOT NULL ENCRYPTED DEFAULT '6.8.2',
				[FileType] INT NOT NULL ENCRYPTED DEFAULT '1',
				[CreationDT] INT NOT NULL ENCRYPTED DEFAULT '20100101',
				[ModCount] INT NOT NULL ENCRYPTED DEFAULT '0',
				[ModSource] INT NOT NULL ENCRYPTED DEFAULT '0',
				[ClientName] VARCHAR (64) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[UserInit] VARCHAR (4) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[UserName] VARCHAR (64) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[UserOffice] VARCHAR (32) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[UserComments] VARCHAR (256) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[RunToNet] INT NOT NULL ENCRYPTED DEFAULT '20101231',
				[RunToMod] INT NOT NULL ENCRYPTED DEFAULT '20101231',
				[Identifier] INT NOT NULL ENCRYPTED DEFAULT '0',
				[LastUser] VARCHAR (16) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[FileName] VARCHAR (64) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[PSecW] VARCHAR (16) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
                [EasyInterestFile] INT NOT NULL  ENCRYPTED DEFAULT '0'
				);

				ALTER TABLE [FileInfo]
				ADD
				CONSTRAINT [Primary Key] PRIMARY KEY ([nVersion]);

				CREATE TABLE [TblInfo]
				(
				[TblName] VARCHAR (32) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[UpdateCnt] INT NOT NULL ENCRYPTED DEFAULT '0'
				);

				ALTER TABLE [TblInfo]
				ADD
				CONSTRAINT [Primary Key] PRIMARY KEY ([TblName]);
			";
        }
    }
}
