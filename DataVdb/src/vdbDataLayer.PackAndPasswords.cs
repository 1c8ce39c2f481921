/*
 * Packs VistaDB database files, optionally changing their key, and writes edited DataSet tables
 * back to a database file. Both packing methods first get a DDA handle through a retry loop that
 * waits while another process holds the file. They then run PackDatabase and reopen the file
 * exclusively through OpenVDB to stamp DBInfo.LastPack as a yyyymmdd integer. Keys for every open
 * come from getCurrPW and getOldPW, which choose a key from the file's name and extension.
 * SaveLicenseFile and SaveVISFDataChanges open the file the same way, or in batch mode reuse the
 * shared vBatchConn. Results are integer codes: 0, a VistaDB ErrorId, OpenVDB's code, or negatives
 * such as -3, -10, -11, -97 and -99.
 */
using System;
using System.Data;
using System.IO;
using VistaDB;
using VistaDB.DDA;
using VistaDB.Diagnostic;
using VistaDB.Provider;
using System.Text;
using System.Threading;

namespace DataVdb
{
    public static partial class vdbDataLayer
    {
        // Limit the max processing time to 30 sec.
        private static int iRetryMaxTimes = 40;
        /// <summary>
        /// Paired with iRetryMaxTimes: 40 waits of 750 ms give 30000 ms, after which the callers
        /// make one more open attempt with no wait before giving up.
        /// </summary>
        private static int iRetryInterval = 750;


        /// <summary>
        /// Packs the file under its current key, then records the pack date. Returns 0 on success,
        /// or right after the pack when the path contains KBHelp. Returns -3 if the file stays
        /// locked and a VistaDB ErrorId or -99 for open or pack failures. Returns OpenVDB's code if
        /// reopening fails and -97 if the date update throws.
        /// </summary>
        public static int PackVistaDB(string str_database)
        {
            // Read before the pack; an empty string, as returned for .DIT files, becomes null in
            // the PackDatabase call below.
            string sCurrPW = getCurrPW(str_database);

            int iRetries = 0;
            bool bOpenSuccessed = false;
            IVistaDBDDA ddao = null;
            // A successful open falls through to the break after the try, so the loop runs again
            // only on the retry branch.
            while (iRetries < iRetryMaxTimes)
            {
                try
                {
                    ddao = VistaDBEngine.Connections.OpenDDA();
                    bOpenSuccessed = true;
                }
                catch (VistaDBException eSQL)
                {
                    // Only a lock reported by message text is retried; any other VistaDBException
                    // is traced and its ErrorId returned at once, and other exception types are
                    // not caught in this loop.
                    if (eSQL.Message.Contains("used by another process"))
                    {
                        iRetries++;
                        Thread.Sleep(iRetryInterval);
                        continue;
                    }
                    else
                    {
                        TraceWrite(eSQL);
                        return eSQL.ErrorId;
                    }
                }
                // Reached only after a successful open, since the retry branch continues and the
                // other branch returns.
                break;
            }
            
            // After all 40 retries fail, one last attempt is made; a lock at this point yields -3
            // instead of an ErrorId.
            if (!bOpenSuccessed)
            {
                try
                {
                    ddao = VistaDBEngine.Connections.OpenDDA();
                }
                catch (VistaDBException eSQL)
                {
                    if (eSQL.Message.Contains("used by another process"))
                        return -3;
                    TraceWrite(eSQL);
                    return eSQL.ErrorId;
                }
                catch (Exception ex)
                {
                    TraceWrite(ex);
                    return -99;
                }
            }

            try
            {
                // The current key fills both key slots, null when empty, so the file is packed
                // without a key change; ChangeVistaDBPW passes two different values here.
                ddao.PackDatabase(str_database, sCurrPW.Length > 0 ? sCurrPW : null,
                sCurrPW.Length > 0 ? sCurrPW : null,
                8,
                0, false, true, null);

                // Removes the companion file named after the database with .backupCopy appended,
                // if one exists after the pack.
                string sTmpFile = str_database + ".backupCopy";

                if (File.Exists(sTmpFile))
                {
                    File.Delete(sTmpFile);
                }
            }
            catch (VistaDBException egx)
            {
                // The failure is traced before the handle is released, and the ErrorId becomes the
                // method's return value.
                TraceWrite(egx);
                ddao.Dispose();
                ddao = null;

                return egx.ErrorId;

            }
            catch (Exception exx)
            {
                        TraceWrite(exx);
                ddao.Dispose();
                ddao = null;

                return -99;
            }

            //No pack date update for KBHelp file
            if(str_database.Contains("KBHelp"))
                return 0;

            int res;
            VistaDBConnection cnn;
            ////update pack dt
            try
            {
                // Apostrophes are doubled before the path goes to OpenVDB, so a'b.dat becomes
                // a''b.dat; the KBHelp check above already ran on the unchanged path.
                if (str_database.Contains("'"))
                {
                    str_database = str_database.Replace("'", "''");
                }

                res = 0;
                // Keys are looked up again from the escaped path; only apostrophes change, so the
                // name checks and extension match pick the same keys as before.
                cnn = OpenVDB(ref res, str_database, "ExclusiveReadWrite", getCurrPW(str_database), getOldPW(str_database));
                // On a nonzero OpenVDB result the connection is closed and disposed only if it is
                // still open, and that code is returned unchanged.
                if (res != 0)
                {
                    if (cnn != null)
                    {
                        if (cnn.State != ConnectionState.Closed)
                        {
                            cnn.Close();
                            cnn.Dispose();
                        }
                    }

                    cnn = null;

                    return res;
                }

                DataTable dtTable = new DataTable();
                using (VistaDBCommand objCmd = cnn.CreateCommand())
                {
                    // Lists schema entries of typeid 1; the DBInfo name check below decides
                    // whether the UPDATE runs.
                    objCmd.CommandText = "SELECT * from [database schema] where typeid = 1";
                    using (var reader = objCmd.ExecuteReader())
                    {
                        // With no rows the DataTable stays empty, the Select finds nothing and the
                        // date update is skipped.
                        if (reader != null && reader.HasRows)
                        {
                            dtTable.Load(reader);
                        }

                        reader.Close();
                    }
                }

                DataRow[] drArraydt = dtTable.Select("name = 'DBInfo'");

                if (drArraydt.Length > 0)
                {
                    VistaDBCommand cmd = new VistaDBCommand("", cnn);
                    using (cmd)
                    {
                        //update DBInfo.LastPack
                        DateTime packdt = DateTime.Now;
                        // Builds a yyyymmdd integer: on the seventh day of the third month, month
                        // and day add 3*100 + 7 = 307, giving year*10000 + 307.
                        int iPackDate = packdt.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day;

                        // WHERE TRUE sets LastPack and resets UpdateCnt to 1 on every DBINFO row.
                        cmd.CommandText = "UPDATE DBINFO SET LastPack=" + iPackDate.ToString() + ", UpdateCnt=1 WHERE TRUE";
                        cmd.ExecuteNonQuery();

                    }
                }
                dtTable.Dispose();

                cnn.Close();
                cnn.Dispose();

            }
            catch
            {
                // Any failure while reopening, reading the schema or updating maps to -97 and is
                // not traced.
                return -97;
            }
            return 0;
        }

        /// <summary>
        /// Rewrites the file from key oldpw to key curpw through PackDatabase, then stamps
        /// DBInfo.LastPack as PackVistaDB does and deletes the .BackUpCopy file. Uses the same
        /// retry loop and return codes as PackVistaDB. Paths containing .F48 in any case keep their
        /// backup copy.
        /// </summary>
        public static int ChangeVistaDBPW(string str_database, string curpw, string oldpw)
        {
            int iRetries = 0;
            bool bOpenSuccessed = false;
            IVistaDBDDA ddao = null;

            // Same retry loop as PackVistaDB: up to 40 tries 750 ms apart, then one final try
            // below.
            while (iRetries < iRetryMaxTimes)
            {
                try
                {
                    ddao = VistaDBEngine.Connections.OpenDDA();
                    bOpenSuccessed = true;
                }
                catch (VistaDBException eSQL)
                {
                    if (eSQL.Message.Contains("used by another process"))
                    {
                        iRetries++;
                        Thread.Sleep(iRetryInterval);
                        continue;
                    }
                    else
                    {
                        TraceWrite(eSQL);
                        return eSQL.ErrorId;
                    }
                }
                break;
            }

            if (!bOpenSuccessed)
            {
                try
                {
                    ddao = VistaDBEngine.Connections.OpenDDA();
                }
                catch (VistaDBException eSQL)
                {
                    if (eSQL.Message.Contains("used by another process"))
                        return -3;
                    TraceWrite(eSQL);
                    return eSQL.ErrorId;
                }
                catch (Exception ex)
                {
                    TraceWrite(ex);
                    return -99;
                }
            }

            try
            {
                // Argument order is old key then new key; both come from the caller, unlike
                // PackVistaDB, which derives them from the path.
                ddao.PackDatabase(str_database,
                    oldpw, curpw,
                    8,
                    0, false, true, null);

            }
            catch (VistaDBException eSQL)
            {
                TraceWrite(eSQL);
                ddao.Dispose();
                ddao = null;

                return eSQL.ErrorId;
            }
            catch (Exception ex)
            {
                TraceWrite(ex);
                ddao.Dispose();
                ddao = null;

                return -99;
            }

            int res;
            VistaDBConnection cnn;
            //update pack dt
            try
            {
                if (str_database.Contains("'"))
                {
                    str_database = str_database.Replace("'", "''");
                }

                res = 0;
                // Keys for the reopen come from getCurrPW and getOldPW for this path, not from the
                // curpw and oldpw arguments.
                cnn = OpenVDB(ref res, str_database, "ExclusiveReadWrite", getCurrPW(str_database), getOldPW(str_database));
                if (res != 0)
                {
                    if (cnn != null)
                    {
                        if (cnn.State != ConnectionState.Closed)
                        {
                            cnn.Close();
                            cnn.Dispose();
                        }
                    }

                    cnn = null;

                    return res;
                }

                DataTable dtTable = new DataTable();
                using (VistaDBCommand objCmd = cnn.CreateCommand())
                {
                    objCmd.CommandText = "SELECT * from [database schema] where typeid = 1";
                    using (var reader = objCmd.ExecuteReader())
                    {
                        if (reader != null && reader.HasRows)
                        {
                            dtTable.Load(reader);
                        }

                        reader.Close();
                    }
                }

                DataRow[] drArraydt = dtTable.Select("name = 'DBInfo'");

                if (drArraydt.Length > 0)
                {
                    VistaDBCommand cmd = new VistaDBCommand("", cnn);
                    using (cmd)
                    {
                        //update DBInfo.LastPack
                        DateTime packdt = DateTime.Now;
                        int iPackDate = packdt.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day;

                        cmd.CommandText = "UPDATE DBINFO SET LastPack=" + iPackDate.ToString() + ", UpdateCnt=1 WHERE TRUE";
                        cmd.ExecuteNonQuery();

                    }
                }
                dtTable.Dispose();

                cnn.Close();
                cnn.Dispose();

            }
            catch
            {
                // -97 covers failures in the reopen and date update; the pack itself has already
                // finished at this point.
                return -97;
            }

            // KBHelp
            if (str_database.ToUpper().Contains(".F48")) return 0;

            try
            {
                // Deletion errors are swallowed, so a locked or missing backup copy leaves the 0
                // result unchanged.
                if (File.Exists(str_database + ".BackUpCopy"))
                {
                    File.Delete(str_database + ".BackUpCopy");
                }
            }
            catch { }

            return 0;
        }

        /// <summary>
        /// Writes CurrDT and ExpDT from the first row of the dataset's LICENSE table into every
        /// LICENSE row of the file, then accepts the changes locally. Returns -10 for a missing
        /// file, -11 for a null dataset, OpenVDB's code if opening fails, and a VistaDB ErrorId or
        /// -99 on write errors. Otherwise returns 0, also when no LICENSE table exists.
        /// </summary>
        public static int SaveLicenseFile(string sFile, ref DataSet dsMain)
        {
            int res = 0;
            if (!File.Exists(sFile.ToString()))
                return -10;

            //----------------------------------------------------------------------------
            // main
            //----------------------------------------------------------------------------
            // dsmain = null
            if (dsMain == null)
                return -11;

            //----------------------------------------------------------------------------
            // open db
            //----------------------------------------------------------------------------
            if (sFile.Contains("'"))
            {
                // File.Exists above checked the unescaped path; only the OpenVDB call receives the
                // doubled apostrophes.
                sFile = sFile.Replace("'", "''");
            }

            res = 0;
            VistaDBConnection cnn = OpenVDB(ref res, sFile, "ExclusiveReadWrite", getCurrPW(sFile), getOldPW(sFile));
            if (res != 0)
            {
                if (cnn != null)
                {
                    if (cnn.State != ConnectionState.Closed)
                    {
                        cnn.Close();
                        cnn.Dispose();
                    }
                }

                cnn = null;

                return res;
            }
            //----------------------------------------------------------------------------
            // run-time
            //----------------------------------------------------------------------------
            try
            {
                using (VistaDBCommand cmd = new VistaDBCommand("", cnn))
                {
                    StringBuilder sbSQL = new StringBuilder();
                    foreach (DataTable dtTable in dsMain.Tables)
                    {
                        // Upper-casing makes the LICENSE match case-insensitive; lookups by this
                        // name still resolve because DataTableCollection falls back to a
                        // case-insensitive match when exactly one table fits.
                        string sTable = dtTable.TableName.ToUpper();

                        // Clears the builder so each table starts from an empty statement.
                        if (sbSQL.Length > 0) sbSQL.Remove(0, sbSQL.Length);

                        if (sTable.ToString() == "LICENSE") 
                        {
                            sbSQL.Append("UPDATE " + sTable.ToString() +
                                        " SET " +
                                            "CurrDT = @CurrDT, " +
                                            "ExpDT = @ExpDT" +
                                 " WHERE true");

                            cmd.CommandText = sbSQL.ToString();
                            // The command object is reused across tables, so clearing leaves only
                            // this statement's two parameters attached.
                            cmd.Parameters.Clear();
                            // Rows[0] throws when the dataset's LICENSE table is empty; that is
                            // caught below and returned as -99.
                            cmd.Parameters.AddWithValue("@CurrDT", dsMain.Tables[sTable.ToString()].Rows[0]["CurrDT"]);
                            cmd.Parameters.AddWithValue("@ExpDT", dsMain.Tables[sTable.ToString()].Rows[0]["ExpDT"]);
                            cmd.ExecuteNonQuery();

                            dsMain.Tables[sTable.ToString()].AcceptChanges();
                        }
                    }
                }

                cnn.Close();
                cnn.Dispose();
                cnn = null;
            }
            catch (VistaDBException eSQL)
            {
                TraceWrite(eSQL);

                // Close only if still open, then always dispose, before the ErrorId is returned.
                if (cnn.State != ConnectionState.Closed)
                {
                    cnn.Close();
                }
                cnn.Dispose();
                cnn = null;

                return eSQL.ErrorId;
            }
            catch (Exception ex)
            {
                TraceWrite(ex);

                if (cnn.State != ConnectionState.Closed)
                {
                    cnn.Close();
                }
                cnn.Dispose();
                cnn = null;

                return -99;
            }

            //----------------------------------------------------------------------------
            // exit
            //----------------------------------------------------------------------------
            return 0;
        }
        /// <summary>
        /// Chooses the current key for a path. Names containing LocalResultRW or _SysData.dat in
        /// any case get BCPW, and otherwise the extension decides: .F48 gets CRPW, .DIT gets an
        /// empty string, any unlisted extension gets IRPW.
        /// </summary>
        public static string getCurrPW(string file)
        {
            // The name check runs before the extension switch, so a file named LocalResultRW.dit
            // returns BCPW, not an empty string.
            if (file.ToUpper().Contains("LocalResultRW".ToUpper()) ||
                file.ToUpper().Contains("_SysData.dat".ToUpper()))
                return BCPW;

            string ext = Path.GetExtension(file).ToUpper();
            switch (ext)
            {
                case ".DMI":
                case ".QUAMERA":
                case ".TMP":
                case ".DMITEMP":
                    return BCPW;
                case ".F48": // KBHelp
                    return CRPW;
                case ".DIT":
                    return "";
                default:
                    return IRPW;
            }
        }

        /// <summary>
        /// Picks the previous key, which OpenVDB receives alongside the current one, by the same
        /// name and extension rules as getCurrPW. There is no .DIT case, so a .DIT file falls to
        /// the default and gets oldIrPassword, while .F48 gets OPW.
        /// </summary>
        public static string getOldPW(string file)
        {
            if (file.ToUpper().Contains("LocalResultRW".ToUpper()) ||
                file.ToUpper().Contains("_SysData.dat".ToUpper()))
                return oldBcPassword;

            string ext = Path.GetExtension(file).ToUpper();
            switch (ext)
            {
                case ".DMI":
                case ".QUAMERA":
                case ".TMP":
                case ".DMITEMP":
                    return oldBcPassword;
                case ".F48": // KBHelp
                    return OPW;
                default:
                    return oldIrPassword;
            }
        }

        /// <summary>
        /// Writes changes for every table: a null first entry in the table list means no filter.
        /// </summary>
        public static int SaveVISFDataChanges(string sFile, ref DataSet dsMain)
        {
            string[] sTables = new string[1];
            sTables[0] = null;

            return SaveVISFDataChanges(sFile, ref dsMain, sTables);
        }

        /// <summary>
        /// Limits the write to one table, matched trimmed and case-insensitively; sTable.ToString()
        /// throws if sTable is null.
        /// </summary>
        public static int SaveVISFDataChanges(string sFile, ref DataSet dsMain, string sTable)
        {
            string[] sTables = new string[1];
            sTables[0] = sTable.ToString();

            return SaveVISFDataChanges(sFile, ref dsMain, sTables);
        }

        /// <summary>
        /// Writes pending DataSet changes to the file table by table, then reloads each selected
        /// table so the DataSet holds the stored rows. Returns 0 at once when the dataset has no
        /// changes, -10 for a missing file and -11 for a null dataset. Other results are OpenVDB's
        /// code, a VistaDB ErrorId or -99.
        /// </summary>
        public static int SaveVISFDataChanges(string sFile, ref DataSet dsMain, string[] sTables)
        {
            int res = 0;
            if (!File.Exists(sFile.ToString()))
                return -10;

            //----------------------------------------------------------------------------
            // main
            //----------------------------------------------------------------------------
            // dsmain = null
            if (dsMain == null)
                return -11;

            // no change ?
             if (dsMain.GetChanges() == null)
                 return 0;

            //----------------------------------------------------------------------------
            // open db
            //----------------------------------------------------------------------------
            if (sFile.Contains("'"))
            {
                sFile = sFile.Replace("'", "''");
            }

            res = 0;
            // In batch mode the shared vBatchConn is used, res stays 0 and the connection is left
            // open at the end; otherwise a new exclusive connection is opened and closed in this
            // method.
            VistaDBConnection cnn = bBatch ? vBatchConn : OpenVDB(ref res, sFile, "ExclusiveReadWrite", getCurrPW(sFile), getOldPW(sFile));
            if (res != 0)
            {
                if (cnn != null)
                {
                    if (cnn.State != ConnectionState.Closed)
                    {
                        cnn.Close();
                        cnn.Dispose();
                    }
                }

                cnn = null;

                return res;
            }

            //----------------------------------------------------------------------------
            // run-time
            //----------------------------------------------------------------------------
            try
            {
                using (VistaDBCommand cmd = new VistaDBCommand("", cnn))
                {
                    //--------------------------------------------------------------------
                    // loop through datasets
                    //--------------------------------------------------------------------
                    foreach (DataTable dtTable in dsMain.Tables)
                    {
                        string sTable = dtTable.TableName.ToUpper();

                        // only write specified tables
                        bool bConverted = false;
                        // Only the first slot marks all tables: with a list like {null, "ORDERS"}
                        // every table is written, while later null entries are skipped.
                        if (sTables[0] == null)
                        {
                            bConverted = true;
                        }
                        else
                        {
                            foreach (string t in sTables)
                            {
                                if (t != null)
                                {
                                    // For example the entry " orders " matches a table named
                                    // Orders, since both sides are trimmed or upper-cased before
                                    // comparing.
                                    if (t.Trim().ToUpper() == sTable)
                                    {
                                        bConverted = true;
                                        break;
                                    }
                                }
                            }
                        }

                        if (bConverted)
                        {
                            //------------------------------------------------------------
                            // any changes ?
                            //------------------------------------------------------------
                            DataTable dtChanges = dtTable.GetChanges();
                            // Selected tables with no pending changes are still refreshed from the
                            // database, replacing the rows the DataSet held.
                            if (dtChanges == null)
                            {
                                //--------------------------------------------------------
                                // no changes
                                //--------------------------------------------------------
                                // reload the table from the db
                                using (VistaDBDataAdapter daTable = new VistaDBDataAdapter("SELECT * FROM " + sTable.ToString(), cnn))
                                {
                                    // Rows are cleared before Fill so the table holds only what
                                    // the database returns; AcceptChanges then marks the fresh
                                    // rows unchanged so a later call does not write them back.
                                    dsMain.Tables[sTable.ToString()].Rows.Clear();
                                    daTable.Fill(dsMain, sTable.ToString());
                                    dsMain.Tables[sTable.ToString()].AcceptChanges();
                                }
                                continue;
                            }

                            //------------------------------------------------------------
                            // write changes to database
                            //------------------------------------------------------------
                            using (VistaDBDataAdapter daTable = new VistaDBDataAdapter("SELECT * FROM " + sTable, cnn))
                            {
                                // The command builder derives DELETE, INSERT and UPDATE statements
                                // from the SELECT, and Update applies each changed row with the
                                // matching command.
                                using (VistaDBCommandBuilder cb = new VistaDBCommandBuilder(daTable))
                                {
                                    daTable.DeleteCommand = cb.GetDeleteCommand();
                                    daTable.InsertCommand = cb.GetInsertCommand();
                                    daTable.UpdateCommand = cb.GetUpdateCommand();
                                    daTable.Update(dsMain, sTable);
                                }
                            }

                            //------------------------------------------------------------
                            // accept changes
                            //------------------------------------------------------------
                            dsMain.Tables[sTable.ToString()].AcceptChanges();

                            //------------------------------------------------------------
                            // reload the table from the db
                            //------------------------------------------------------------
                            using (VistaDBDataAdapter daTable = new VistaDBDataAdapter("SELECT * FROM " + sTable.ToString(), cnn))
                            {
                                // Reloading after the write leaves the DataSet holding the rows as
                                // the database stored them.
                                dsMain.Tables[sTable.ToString()].Rows.Clear();
                                daTable.Fill(dsMain, sTable.ToString());
                                dsMain.Tables[sTable.ToString()].AcceptChanges();
                            }

                            //------------------------------------------------------------
                            // release
                            //------------------------------------------------------------
                            dtChanges.Dispose();
                        }
                    }
                }

                // A batch connection stays open for the rest of the batch; only a connection
                // opened here is closed.
                if (!bBatch)
                {
                    if (cnn.State != ConnectionState.Closed)
                    {
                        cnn.Close();
                    }
                    cnn.Dispose();
                    cnn = null;
                }
            }
            catch (VistaDBException eSQL)
            {
                // Tables handled before the failure stay written and accepted, since no
                // transaction wraps the loop.
                TraceWrite(eSQL);

                if (!bBatch)
                {
                    if (cnn.State != ConnectionState.Closed)
                    {
                        cnn.Close();
                    }
                    cnn.Dispose();
                    cnn = null;
                }

                return eSQL.ErrorId;
            }
            catch (Exception ex)
            {
                TraceWrite(ex);

                if (!bBatch)
                {
                    if (cnn.State != ConnectionState.Closed)
                    {
                        cnn.Close();
                    }
                    cnn.Dispose();
                    cnn = null;
                }

                return -99;
            }

            //----------------------------------------------------------------------------
            // exit
            //----------------------------------------------------------------------------
            return 0;
        }


        private static bool _readOnly = false;
        private static string _SysLevel = "";

    }
        
}

namespace DataVdb
{ 
    /// <summary>
    /// Three actions as enum values with default numbering: Clear is 0, Save is 1 and Load is 2.
    /// </summary>
    public enum ResultControlTask
    {
        Clear,
        Save,
        Load
    }
}
