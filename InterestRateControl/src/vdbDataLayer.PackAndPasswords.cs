/*
 * Maintenance and save routines for VistaDB files: packing, password changes, and writing edited
 * DataSet tables back to disk. PackVistaDB and ChangeVistaDBPW open a DDA handle with a
 * wait-and-retry on file locks, pack the file, then reopen it through OpenVDB to stamp a pack date
 * in DBINFO when that table is present. SaveLicenseFile and SaveVISFDataChanges open the file
 * exclusively, write changes from the caller's DataSet, and accept or reload the affected tables.
 * getCurrPW and getOldPW choose the password pair from the path and extension, and every open in
 * this file goes through them. Results come back as int codes: zero for success, negative codes of
 * the method's own, or a VistaDB ErrorId.
 */
using System;
using VistaDB.DDA;
using VistaDB.Provider;
using System.Data;
using DMICustomMessageBox;
using System.Text;
using System.Diagnostics;
using FarPoint.Win.Spread;
using System.IO;

namespace InterestRateControl
{
    public static partial class vdbDataLayer
    {
        /// <summary>
        /// Shared by the open loops in PackVistaDB and ChangeVistaDBPW; only lock failures are
        /// counted, and one more open is tried after the last sleep, so the worst case is 41
        /// attempts.
        /// </summary>
        private static int iRetryMaxTimes = 40;    // Max of X seconds
        private static int iRetryInterval = 750;   // X (40) times * 750 milliseconds = 30 seconds
        private static bool _readOnly = false;
        /// <summary>
        /// Compress a VDB database in the selected directory
        /// </summary>
        /// <param name="str_database">Database (full file path)</param>
        /// <returns>Zero for success, otherwise error code</returns>
        public static int PackVistaDB(string str_database)
        {
            // curpw depends only on the path and extension; an empty value, as for .VDB3 files, is
            // passed to the pack as null.
            string curpw = getCurrPW(str_database);
            int iCntr = 0;
            bool bDDAOpen = false;
            IVistaDBDDA _DDA = null;
            string backfile;

            // Retries only while the open fails with a message containing "used by another
            // process", sleeping iRetryInterval between tries; any other VistaDB error is traced
            // and its ErrorId returned at once.
            while (iCntr < iRetryMaxTimes)
            {
                try
                {
                    _DDA = VistaDBEngine.Connections.OpenDDA();
                    bDDAOpen = true;
                    break;
                }
                catch (VistaDB.Diagnostic.VistaDBException ex1)
                {

                    if (ex1.Message.Contains("used by another process"))
                    {
                        iCntr++;
                        System.Threading.Thread.Sleep(iRetryInterval);
                        continue;
                    }
                    else
                    {
                        TraceWrite("DataError:  " + ex1.ErrorId.ToString() + "\n\nMessage:  " + ex1.Message.ToString() + "\n\nStack:  " + ex1.StackTrace.ToString());
                        return ex1.ErrorId;
                    }
                }
            }   // end while loop
            // After iRetryMaxTimes lock failures one final open is tried; a lock now gives -3,
            // another VistaDB error its ErrorId, and any non-VistaDB exception -99.
            if (!bDDAOpen)
            {
                try
                {
                    _DDA = VistaDBEngine.Connections.OpenDDA();
                }
                catch (VistaDB.Diagnostic.VistaDBException ex1)
                {
                    if (ex1.Message.Contains("used by another process"))
                    {
                        return -3;
                    }
                    else
                    {
                        TraceWrite("DataError:  " + ex1.ErrorId.ToString() + "\n\nMessage:  " + ex1.Message.ToString() + "\n\nStack:  " + ex1.StackTrace.ToString());
                        return ex1.ErrorId;
                    }
                }
                catch (Exception ex1)
                {
                    TraceWrite("FileAccessError:  " + ex1.Message.ToString() + "\n\nStack:  " + ex1.StackTrace.ToString());
                    return -99;
                }
            }
            try
            {
                // Both password arguments get curpw, or null when it is empty, so the file is
                // packed under the password it already has; ChangeVistaDBPW makes the same call
                // with two different values.
                _DDA.PackDatabase(str_database,
                               (curpw.Length == 0) ? (String)null : curpw,
                               (curpw.Length == 0) ? (String)null : curpw, 8, 0, false, true, null);
                // A file named as the database path plus .backupCopy is deleted after the pack; an
                // error deleting it is caught below and returns -99.
                backfile = str_database + ".backupCopy";
                if (File.Exists(backfile))
                {
                    File.Delete(backfile);
                }
            }  // end first try block
            catch (VistaDB.Diagnostic.VistaDBException ex1)
            {
                TraceWrite("PackDataBaseError:  " + ex1.ErrorId.ToString() + "\n\nMessage:  " + ex1.Message.ToString() + "\n\nStack:  " + ex1.StackTrace.ToString());
                _DDA.Dispose();   // close DDA
                _DDA = null;
                return ex1.ErrorId;
            }
            catch (Exception ex)
            {
                TraceWrite("PackDataBaseError:  " + ex.Message.ToString() + "\n\nStack:  " + ex.StackTrace.ToString());
                _DDA.Dispose();   // close DDA
                _DDA = null;
                return -99;
            }

            // Check to see if pack consistency required
            if (!str_database.Contains("KBHelp"))
            {
                // Paths containing KBHelp (case-sensitive) skip this block and return 0 straight
                // after the pack. Otherwise the file is reopened exclusively through OpenVDB, and
                // any exception in this block gives -97.
                int iRet;
                try
                {
                    iRet = 0;
                    // A non-zero iRet from OpenVDB is returned as it is, after closing any
                    // connection that came back with it.
                    VistaDBConnection conn = OpenVDB(ref iRet, str_database, "ExclusiveReadWrite", getCurrPW(str_database), getOldPW(str_database));
                    if (iRet != 0)
                    {
                        if (conn != null && conn.State != ConnectionState.Closed)
                        {
                            conn.Close();
                            conn.Dispose();
                        }
                        conn = null;
                        return iRet;
                    }
                    DataTable dtSchemaDD = new DataTable();
                    using (VistaDBCommand conn_cmd = conn.CreateCommand())
                    {
                        // Schema rows with typeid = 1 are loaded so the next step can test for a
                        // row named DBInfo; when none matches, the update is skipped and the
                        // method still returns 0.
                        conn_cmd.CommandText = "SELECT * from [database schema] where typeid = 1";
                        using (VistaDBDataReader freader = conn_cmd.ExecuteReader())
                        {
                            if (freader != null && freader.HasRows)
                                dtSchemaDD.Load(freader);
                            freader.Close();
                        }
                    }
                    DataRow[] ddrows = dtSchemaDD.Select("name = 'DBInfo'");
                    if (ddrows.Length > 0)
                    {
                        // Update pack date;
                        using (VistaDBCommand cmd = new VistaDBCommand("", conn))
                        {
                            DateTime dateVal = System.DateTime.Now;
                            // Builds a yyyymmdd integer: year × 10000 plus month × 100 plus day,
                            // so month 3 and day 7 add 307 and the value ends in 0307.
                            int dateInt = dateVal.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day;
                            // WHERE TRUE applies the new LastPack and an UpdateCnt of 1 to every
                            // DBINFO row.
                            cmd.CommandText = "UPDATE DBINFO SET LastPack=" + dateInt.ToString() + ", UpdateCnt=1 WHERE TRUE";
                            cmd.ExecuteNonQuery();
                        }
                    }
                    dtSchemaDD.Dispose();
                    conn.Close();
                    conn.Dispose();
                }  // end first try block
                catch
                {
                    return -97;
                }
            }  // end check to see if pack consistency required
            return 0;
        }  // end pack method

        /// <summary>
        /// Repacks str_database so its password moves from oldpw to curpw, with the same DDA retry
        /// and return codes as PackVistaDB. Unlike that method it always runs the DBInfo update,
        /// with no KBHelp exception, and it removes the .BackUpCopy file only at the end, skipping
        /// .F48 files and ignoring delete errors.
        /// </summary>
        public static int ChangeVistaDBPW(string str_database, string curpw, string oldpw)
        {

            int iCntr = 0;
            bool bDDAOpen = false;
            IVistaDBDDA _DDA = null;
            // Same wait as in PackVistaDB: up to iRetryMaxTimes lock failures, then one last open
            // below.
            while (iCntr < iRetryMaxTimes)
            {
                try
                {
                    _DDA = VistaDBEngine.Connections.OpenDDA();
                    bDDAOpen = true;
                    break;
                }
                catch (VistaDB.Diagnostic.VistaDBException ex1)
                {
                    if (ex1.Message.Contains("used by another process"))
                    {
                        iCntr++;
                        System.Threading.Thread.Sleep(iRetryInterval);
                        continue;
                    }
                    else
                    {
                        TraceWrite("DataError:  " + ex1.ErrorId.ToString() + "\n\nMessage:  " + ex1.Message.ToString() + "\n\nStack:  " + ex1.StackTrace.ToString());
                        return ex1.ErrorId;
                    }
                }
            }   // end while loop
            if (!bDDAOpen)
            {
                try
                {
                    _DDA = VistaDBEngine.Connections.OpenDDA();
                }
                catch (VistaDB.Diagnostic.VistaDBException ex1)
                {
                    if (ex1.Message.Contains("used by another process"))
                    {
                        return -3;
                    }
                    else
                    {
                        TraceWrite("DataError:  " + ex1.ErrorId.ToString() + "\n\nMessage:  " + ex1.Message.ToString() + "\n\nStack:  " + ex1.StackTrace.ToString());
                        return ex1.ErrorId;
                    }
                }
                catch (Exception ex1)
                {
                    TraceWrite("FileAccessError:  " + ex1.Message.ToString() + "\n\nStack:  " + ex1.StackTrace.ToString());
                    return -99;
                }
            }
            try
            {
                // oldpw goes in the first password argument and curpw in the second; PackVistaDB
                // passes one value in both.
                _DDA.PackDatabase(str_database, oldpw, curpw, 8, 0, false, true, null);
            }  // end first try block
            catch (VistaDB.Diagnostic.VistaDBException ex1)
            {
                TraceWrite("PackDataBaseError:  " + ex1.ErrorId.ToString() + "\n\nMessage:  " + ex1.Message.ToString() + "\n\nStack:  " + ex1.StackTrace.ToString());
                _DDA.Dispose();   // close DDA
                _DDA = null;
                return ex1.ErrorId;
            }
            catch (Exception ex)
            {
                TraceWrite("PackDataBaseError:  " + ex.Message.ToString() + "\n\nStack:  " + ex.StackTrace.ToString());
                _DDA.Dispose();  // close DDA
                _DDA = null;
                return -99;
            }

            // Update database pack counter
            {
                int iRet;
                try
                {
                    iRet = 0;
                    // The reopen uses getCurrPW and getOldPW for the path rather than the curpw
                    // and oldpw arguments; a non-zero iRet here is returned even though the pack
                    // has already been done.
                    VistaDBConnection conn = OpenVDB(ref iRet, str_database, "ExclusiveReadWrite", getCurrPW(str_database), getOldPW(str_database));
                    if (iRet != 0)
                    {
                        if (conn != null && conn.State != ConnectionState.Closed)
                        {
                            conn.Close();
                            conn.Dispose();
                        }
                        conn = null;
                        return iRet;
                    }
                    DataTable dtSchemaDD = new DataTable();
                    using (VistaDBCommand conn_cmd = conn.CreateCommand())
                    {
                        conn_cmd.CommandText = "SELECT * from [database schema] where typeid = 1";
                        using (VistaDBDataReader freader = conn_cmd.ExecuteReader())
                        {
                            if (freader != null && freader.HasRows)
                                dtSchemaDD.Load(freader);
                            freader.Close();
                        }
                    }
                    // Same DBInfo check and yyyymmdd LastPack update as in PackVistaDB.
                    DataRow[] ddrows = dtSchemaDD.Select("name = 'DBInfo'");
                    if (ddrows.Length > 0)
                    {
                        // Update pack date;
                        using (VistaDBCommand cmd = new VistaDBCommand("", conn))
                        {
                            DateTime dateVal = System.DateTime.Now;
                            int dateInt = dateVal.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day;
                            cmd.CommandText = "UPDATE DBINFO SET LastPack=" + dateInt.ToString() + ", UpdateCnt=1 WHERE TRUE";
                            cmd.ExecuteNonQuery();
                        }
                    }
                    dtSchemaDD.Dispose();
                    conn.Close();
                    conn.Dispose();
                }  // end first try block
                catch
                {
                    return -97;
                }
            }  // end update database pack counter
            // Paths whose uppercased form contains .F48 keep their .BackUpCopy file; for others a
            // failed delete is swallowed, so the method still returns 0.
            if (!str_database.ToUpper().Contains(".F48"))
            {
                try
                {
                    if (System.IO.File.Exists(str_database + ".BackUpCopy"))
                    {
                        System.IO.File.Delete(str_database + ".BackUpCopy");
                    }
                }
                catch { }
            }
            return 0;
        }  // end change password method

        /// <summary>
        /// Copies CurrDT and ExpDT from the first row of the dataset's LICENSE table into every row
        /// of the file's LICENSE table, then accepts that table's changes; tables with other names
        /// are ignored. Returns -10 for a missing file, -11 for a null dataset, OpenVDB's iRet if
        /// the open fails, a VistaDB ErrorId or -99 on a write error (an empty LICENSE table makes
        /// Rows[0] throw and gives -99), else 0.
        /// </summary>
        public static int SaveLicenseFile(string sFile, ref DataSet dsMain)
        {
            int iRet = 0;
            if (!File.Exists(sFile.ToString()))
                return -10;

            if (dsMain == null)
                return -11;

            // Apostrophes are doubled after the File.Exists test, so that test sees the raw path
            // while OpenVDB and the password helpers get the doubled form.
            if (sFile.Contains("'"))
            {
                sFile = sFile.Replace("'", "''");
            }
            iRet = 0;
            VistaDBConnection conn = OpenVDB(ref iRet, sFile, "ExclusiveReadWrite", getCurrPW(sFile), getOldPW(sFile));
            if (iRet != 0)
            {
                if (conn != null && conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                    conn.Dispose();
                }
                conn = null;
                return iRet;
            }
            try
            {
                using (VistaDBCommand sqlCommand = new VistaDBCommand("", conn))
                {
                    StringBuilder sqlStatement;
                    sqlStatement = new StringBuilder();
                    foreach (DataTable t in dsMain.Tables)
                    {
                        string theTable = t.TableName.ToUpper();
                        // The builder is emptied for each table, so it never holds more than one
                        // statement.
                        if (sqlStatement.Length > 0)
                            sqlStatement.Remove(0, sqlStatement.Length);
                        if (theTable.ToString() == "LICENSE")
                        {
                            sqlStatement.Append("UPDATE " + theTable.ToString() +
                            " SET CurrDT = @CurrDT, ExpDT = @ExpDT WHERE true");
                            sqlCommand.CommandText = sqlStatement.ToString();
                            sqlCommand.Parameters.Clear();
                            // Values go in as parameters, so only the table name is concatenated;
                            // the uppercased name still finds the table because
                            // DataTableCollection matches names regardless of case when only one
                            // table matches.
                            sqlCommand.Parameters.AddWithValue("@CurrDT", dsMain.Tables[theTable.ToString()].Rows[0]["CurrDT"]);
                            sqlCommand.Parameters.AddWithValue("@ExpDT", dsMain.Tables[theTable.ToString()].Rows[0]["ExpDT"]);
                            sqlCommand.ExecuteNonQuery();
                            // Accepting the LICENSE rows marks them unchanged, so a later
                            // SaveVISFDataChanges call finds no changes in that table and does not
                            // write them again.
                            dsMain.Tables[theTable.ToString()].AcceptChanges();
                        }
                    }
                }
                conn.Close();
                conn.Dispose();
                conn = null;
            }
            catch (VistaDB.Diagnostic.VistaDBException ex1)
            {
                TraceWrite("SaveLicenseFile:  " + ex1.ErrorId.ToString() + "\n\nMessage:  " + ex1.Message.ToString() + "\n\nStack:  " + ex1.StackTrace.ToString());
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
                conn.Dispose();
                conn = null;
                return ex1.ErrorId;
            }
            catch (Exception ex)
            {
                TraceWrite("SaveLicenseFile:  " + ex.Message.ToString() + "\n\nStack:  " + ex.StackTrace.ToString());
                if (conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                }
                conn.Dispose();
                conn = null;
                return -99;
            }
            return 0;
        }  // end method

        /// <summary>
        /// Any path containing LocalResultRW, in any case, returns BCPW before the extension is
        /// looked at; otherwise the uppercased extension decides: x.dmitemp gives .DMITEMP and
        /// BCPW, .F48 gives CRPW, .VDB3 an empty string, and any other or no extension IRPW.
        /// </summary>
        private static string getCurrPW(string file)
        {
            if (file.ToUpper().Contains("LocalResultRW".ToUpper()))
            {
                return  BCPW;
            }
            string ext = Path.GetExtension(file).ToUpper();
            switch (ext)
            {
                case ".DMI":
                case ".TMP":
                case ".DMITEMP":
                    return  BCPW;
                case ".F48":
                    return  CRPW;
                case ".VDB3":
                    return  "";
                default:
                    return  IRPW;
            }
        }
        /// <summary>
        /// Mirrors getCurrPW for the older password, returning opwBC, OPW or opwIR, but has no
        /// .VDB3 case, so such files get opwIR.
        /// </summary>
        private static string getOldPW(string file)
        {
            if (file.ToUpper().Contains("LocalResultRW".ToUpper()))
            {
                return opwBC;
            }
            string ext = Path.GetExtension(file).ToUpper();
            switch (ext)
            {
                case ".DMI":
                case ".TMP":
                case ".DMITEMP":
                    return  opwBC;
                case ".F48":
                    return  OPW;
                default:
                    return  opwIR;
            }
        }

        /// <summary>
        /// Saves every table in dsMain: a single null entry is what the array overload reads as all
        /// tables.
        /// </summary>
        public static int SaveVISFDataChanges(string sFile, ref DataSet dsMain)
        {
            string[] sTables = new string[1];
            sTables[0] = null;
            int iRet = SaveVISFDataChanges(sFile, ref dsMain, sTables);
            return (iRet);
        }

        /// <summary>
        /// Saves only the named table; sTable.ToString() throws on a null name rather than falling
        /// back to all tables.
        /// </summary>
        public static int SaveVISFDataChanges(string sFile, ref DataSet dsMain,string sTable)
        {
            string[] sTables = new string[1];
            sTables[0] = sTable.ToString();
            int iRet = SaveVISFDataChanges(sFile, ref dsMain, sTables);
            return (iRet);
        }

        /// <summary>
        /// Writes pending changes of the selected tables to sFile and reloads each selected table
        /// from the file. Returns -10 for a missing file, -11 for a null dataset, and 0 without
        /// opening anything when dsMain holds no changes at all.
        /// </summary>
        public static int SaveVISFDataChanges(string sFile, ref DataSet dsMain, string[] sTables)
        {
            int iRet = 0;

            if (!File.Exists(sFile.ToString()))
                return -10;

            if (dsMain == null)
                return -11;

            if (dsMain.GetChanges() == null)
                return 0;

            if (sFile.Contains("'"))
            {
                sFile = sFile.Replace("'", "''");
            }
            iRet = 0;
            // In batch mode the shared vBatchConn is used and iRet stays 0, so the check below is
            // skipped and that connection is left open at the end and on errors; otherwise an
            // exclusive connection is opened here and closed before returning.
            VistaDBConnection conn = (bBatch) ? vBatchConn:OpenVDB(ref iRet, sFile, "ExclusiveReadWrite", getCurrPW(sFile), getOldPW(sFile));
            if (iRet != 0)
            {
                if (conn != null && conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                    conn.Dispose();
                }
                conn = null;
                return iRet;
            }
            try
            {
                using (VistaDBCommand sqlCommand = new VistaDBCommand("", conn))
                {
                    foreach (DataTable t in dsMain.Tables)
                    {
                        string theTable = t.TableName.ToUpper();
                        bool bFound = false;
                        // Names are compared trimmed and uppercased, so " rates " in sTables
                        // selects a table named Rates; a null first entry selects all tables,
                        // while null entries later in the array are passed over.
                        if (sTables[0] == null)
                        {
                            bFound = true;
                        }
                        else
                        {
                            foreach (string theBanner in sTables)
                            {
                                if (theBanner != null && theBanner.Trim().ToUpper() == theTable)
                                {
                                    bFound = true;
                                    break;
                                }
                            }
                        }
                        if (bFound) // Only run these steps if the table is passed to method 
                        {
                            // GetChanges only tests whether this table has edits; its copy is
                            // disposed afterwards, and the write uses the dataset's own table.
                            DataTable ds = t.GetChanges();
                            if (ds == null)
                            {
                                // A selected table with no edits is still refreshed: its rows are
                                // cleared and refilled from the file, so it matches what is stored
                                // now.
                                using (VistaDBDataAdapter ad = new VistaDBDataAdapter("SELECT * FROM " + theTable.ToString(), conn))
                                {
                                    dsMain.Tables[theTable.ToString()].Rows.Clear();
                                    ad.Fill(dsMain, theTable.ToString());
                                    dsMain.Tables[theTable.ToString()].AcceptChanges();
                                }
                                continue;
                            }
                            using (VistaDBDataAdapter adapter = new VistaDBDataAdapter("SELECT * FROM " + theTable, conn))
                            {
                                using (VistaDBCommandBuilder builder = new VistaDBCommandBuilder(adapter))
                                {
                                    // The command builder derives delete, insert and update
                                    // statements from SELECT * on the table; Update then sends
                                    // each added, modified or deleted row of dsMain's table with
                                    // that name.
                                    adapter.DeleteCommand = builder.GetDeleteCommand();
                                    adapter.InsertCommand = builder.GetInsertCommand();
                                    adapter.UpdateCommand = builder.GetUpdateCommand();
                                    adapter.Update(dsMain, theTable.ToString());
                                }
                            }
                            // After the write the table is accepted, cleared and refilled, so rows
                            // deleted from the file do not linger and Fill does not append
                            // duplicates of rows already held.
                            dsMain.Tables[theTable.ToString()].AcceptChanges();
                            using (VistaDBDataAdapter ad = new VistaDBDataAdapter("SELECT * FROM " + theTable.ToString(), conn))
                            {
                                dsMain.Tables[theTable.ToString()].Rows.Clear();
                                ad.Fill(dsMain, theTable.ToString());
                                dsMain.Tables[theTable.ToString()].AcceptChanges();
                            }
                            ds.Dispose();
                        }
                    }
                }
                // Only a connection this method opened is closed here; in batch mode vBatchConn
                // stays open for the caller.
                if (!bBatch)
                {
                    if (conn.State != ConnectionState.Closed)
                    {
                        conn.Close();
                    }
                    conn.Dispose();
                    conn = null;
                }
            }
            catch (VistaDB.Diagnostic.VistaDBException ex1)
            {
                TraceWrite("SaveVISFDataError:  " + ex1.ErrorId.ToString() + "\n\nMessage:  " + ex1.Message.ToString() + "\n\nStack:  " + ex1.StackTrace.ToString());
                if (!bBatch)
                {
                    if (conn.State != ConnectionState.Closed)
                    {
                        conn.Close();
                    }
                    conn.Dispose();
                    conn = null;
                }
                return ex1.ErrorId;
            }
            catch (Exception ex)
            {
                TraceWrite("SaveVISFDataError:  " + ex.Message.ToString() + "\n\nStack:  " + ex.StackTrace.ToString());
                if (!bBatch)
                {
                    if (conn.State != ConnectionState.Closed)
                    {
                        conn.Close();
                    }
                    conn.Dispose();
                    conn = null;
                }
                return -99;
            }
            return 0;
        }  // end method
    }   // End Class
}   // End Namespace
