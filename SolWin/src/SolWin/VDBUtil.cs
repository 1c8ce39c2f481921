/*
 * Creates, opens, rebuilds, re-keys, loads and saves VistaDB database files, and mostly reports
 * results as integer codes rather than exceptions: 0 for success, the engine's ErrorId, or
 * negative local codes such as -99 and -97. OpenVDB is the hub. It retries while the file is in
 * use, calls PackVistaDB to rebuild the file when the engine's message contains 'Error 50', and
 * calls ChangeVistaDBPW when it contains 'Invalid password'. Both of those call OpenVDB again to
 * stamp the pack date into DBInfo, so the calls can nest. LoadVDBtoDS fills a DataSet with every
 * table the schema query lists, including their primary keys. MultiUserMerge applies local row
 * changes onto a freshly loaded shared copy, and Update writes a DataSet's pending changes back.
 * Passwords come from the shared PWHolder fields, and any connection handed out is owned by the
 * caller.
 */
using System;
using System.Data;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;    
using VistaDB;

using VistaDB.Provider;
using VistaDB.DDA;
using VistaDB.Diagnostic;

namespace SolWin
{
	/// <summary>
	/// Summary description for VDBUtil.
	/// </summary>
	public sealed class VDBUtil:IDisposable
    {
        #region Dispose
        /// <summary>
        /// Set by Dispose(bool) and read only there. The class keeps no connection fields; every
        /// connection it opens is either closed inside a method or returned to the caller.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Marks the instance disposed and suppresses finalization, so ~VDBUtil will not run
        /// afterwards.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Flips the flag once; the disposing argument does not change what happens.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }
        #endregion

        #region Exception Triggered Dispose()
        // Use C# destructor syntax for finalization code. 
        // This destructor will run only if the Dispose method 
        // does not get called. 
        ~VDBUtil()
        {
            // Reached only when Dispose was never called, because Dispose suppresses finalization.
            Dispose(false);
        }
        #endregion

        #region CreateNewVdb		
        /// <summary>
        /// Builds the database under sFile + ".tmp" and renames it only at the end. Returns 0 on
        /// success. Creation failures return the engine's ErrorId or -99. Reopen failures return
        /// -999 or an OpenVDB code. Failures while seeding DBInfo return the ErrorId or -99.
        /// </summary>
        public int CreateNewVdb(string sFile, bool bPerformFinalRename)
        {
            string tmpFName = sFile + ".tmp";
            string workpath;
            int checkCode2, iRetVal;
            VistaDBConnection vConn;
            VistaDBCommand vCmd;

            try
            {
                // The CREATE TABLE commands below reuse this command and connection, so they
                // depend on CREATE DATABASE having succeeded first.
                using (VistaDBConnection conn = new VistaDBConnection())
                {
                    using (VistaDBCommand cmd = new VistaDBCommand())
                    {
                        cmd.Connection = conn;
                        // The password is PWHolder.sNewPWDMI, the same value OpenVDB puts in its
                        // connection string, which is what lets the reopen below succeed.
                        cmd.CommandText = "CREATE DATABASE \"" + tmpFName +
                            "\", PASSWORD \"" + PWHolder.sNewPWDMI + "\", PAGE SIZE 8, LCID 1033, CASE SENSITIVE false";
                        cmd.ExecuteNonQuery();

                        // Create the tables within the new VistaDB database
                        cmd.CommandText = "CREATE TABLE DBInfo (LastPack Int NOT NULL ENCRYPTED, AccessCnt Int NOT NULL ENCRYPTED, UpdateCnt Int NOT NULL ENCRYPTED, PRIMARY KEY(LastPack))";
                        // DBInfo holds the pack date and counter row that PackVistaDB,
                        // ChangeVistaDBPW and MultiUserMerge read or update. Every column here and
                        // in the tables below is declared ENCRYPTED.
                        cmd.ExecuteNonQuery();

                        // DMIFiles is keyed by FileCode alone, while ModData and Transactions use
                        // composite keys. LoadVDBtoDS later copies these keys into DataSet primary
                        // keys, which MultiUserMerge's Rows.Find relies on.
                        cmd.CommandText = "CREATE TABLE DMIFiles (CompCode Int NOT NULL ENCRYPTED, FileCode Int NOT NULL ENCRYPTED, FileName VarChar(200) NOT NULL ENCRYPTED,LastModified DateTime NULL ENCRYPTED, CompName VarChar(100) NOT NULL ENCRYPTED, Alerts VarChar(10) NOT NULL ENCRYPTED, NextSOL DateTime NOT NULL ENCRYPTED, Reviewed VarChar(10) NOT NULL ENCRYPTED,Action DateTime NOT NULL ENCRYPTED, Comments Text NOT NULL ENCRYPTED, AlertReviewed Bit NOT NULL ENCRYPTED, PRIMARY KEY(FileCode))";
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = "CREATE TABLE ModData (ModNo Int NOT NULL ENCRYPTED, CompCode Int NOT NULL ENCRYPTED, FileCode Int NOT NULL ENCRYPTED, TIN VarChar(20) NOT NULL ENCRYPTED,EntityName VarChar(64) NOT NULL ENCRYPTED, TaxType VarChar(32) NOT NULL ENCRYPTED, Period Int NOT NULL ENCRYPTED, DMIAA DateTime NOT NULL ENCRYPTED, ASED DateTime NOT NULL ENCRYPTED, TaxStat VarChar(10) NOT NULL ENCRYPTED, IRSTax VarChar(32) NULL ENCRYPTED, IRSUnder DateTime NOT NULL ENCRYPTED, IRSOver DateTime NOT NULL ENCRYPTED, UndInter Float NOT NULL ENCRYPTED, OverInter Float NOT NULL ENCRYPTED, NetPrior Int NOT NULL ENCRYPTED, NetUnder Float NOT NULL ENCRYPTED, NetOver Float NOT NULL ENCRYPTED, ModComp Float NOT NULL ENCRYPTED, LastRun DateTime NOT NULL ENCRYPTED, IRSTaxCode Int NULL ENCRYPTED, ASEDGapExists Bit NULL ENCRYPTED, MaxXRefASED DateTime NULL ENCRYPTED, UnRevTC42X Bit NULL ENCRYPTED, RetRcvdDate DateTime NULL ENCRYPTED, RetDueDate DateTime NULL ENCRYPTED, ProcDate Int NULL ENCRYPTED, ASEDExtended DateTime NULL ENCRYPTED, DescExists int NULL ENCRYPTED, PRIMARY KEY (FileCode, ModNo))";
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = "CREATE TABLE Transactions (ModNo Int NOT NULL ENCRYPTED, CompCode Int NOT NULL ENCRYPTED, FileCode Int NOT NULL ENCRYPTED, TIN VarChar(20) NOT NULL ENCRYPTED, EntityName VarChar(64) NOT NULL ENCRYPTED, TaxType VarChar(32) NOT NULL ENCRYPTED, Period Int NOT NULL ENCRYPTED, RecTran Int NULL ENCRYPTED, TypeOU VarChar(10) NULL ENCRYPTED, SOL DateTime NOT NULL ENCRYPTED, Amount Float NULL ENCRYPTED, TranDate DateTime NULL ENCRYPTED, Cycle DateTime NULL ENCRYPTED, TranCode Int NULL ENCRYPTED, sDesc VarChar(64) NULL ENCRYPTED, SolComment VarChar(256) NULL ENCRYPTED, RefNo Int NULL ENCRYPTED, PRIMARY KEY(FileCode, ModNo, RecTran))";
                        cmd.ExecuteNonQuery();

                        // MultiUserMerge does not merge SOLDates by key; it copies only the first
                        // row's DateFrom and DateTo.
                        cmd.CommandText = "CREATE TABLE SOLDates (DateFrom DateTime NULL ENCRYPTED, DateTo DateTime NULL ENCRYPTED, PRIMARY KEY(DateFrom, DateTo))";
                        cmd.ExecuteNonQuery();
                        
                        cmd.CommandText = "CREATE TABLE AlertDates (FileCode Int NOT NULL ENCRYPTED, ModNo Int NOT NULL ENCRYPTED, AlertDate DateTime NOT NULL ENCRYPTED, PRIMARY KEY(FileCode, Modno))";
                        cmd.ExecuteNonQuery();
                        
                        // One command text holds two statements: the CREATE TABLE and an ALTER
                        // TABLE that adds the primary key. Both are sent in a single
                        // ExecuteNonQuery call.
                        cmd.CommandText = "CREATE TABLE [AutoSOLDates]\r\n" +
                          "(\r\n" +
                          "[ReportRun] INT NOT NULL ENCRYPTED,\r\n" +
                          "[SOLWindow] INT NOT NULL ENCRYPTED\r\n" +
                          ");\r\n" +
                          "\r\n" +
                          "\r\n" +
                          "ALTER TABLE [AutoSOLDates]\r\n" +
                          "ADD\r\n" +
                          "CONSTRAINT [Primary Key] PRIMARY KEY ([ReportRun]);";
                        cmd.ExecuteNonQuery();
                    }
                    conn.Close();
                }

            }
            catch (VistaDBException vEx)
            {
                //	Stop at this point and see what is contained in the exception.
                try { Trace.Write("FileConversionError - Creation of VDB: " + vEx.ErrorId + "\n\nMessage: " + vEx.Message + "\n\nStack: " + vEx.StackTrace); }
                catch { SoltaZo.DataUtil.WriteExceptionsLog(vEx); }
                // If a later CREATE TABLE failed, the .tmp file may already exist on disk when
                // this code is returned.
                iRetVal = vEx.ErrorId;
                return iRetVal;
            }
            catch (Exception Ex)
            {
                //	Stop at this point and see what is contained in the exception.
                try { Trace.Write("FileConversionError - Creation of VDB: " + Ex.Message + "\n\nStack: " + Ex.StackTrace); }
                catch { SoltaZo.DataUtil.WriteExceptionsLog(Ex); }
                // -99 is the code every method in this class uses for a caught exception that is
                // not a VistaDBException.
                iRetVal = -99;
                return iRetVal;
            }

            workpath = tmpFName;

            // Quotes are doubled because OpenVDB wraps the path in single quotes. OpenVDB sees the
            // doubled pair and leaves the path unchanged, so a'b reaches it as a''b exactly once.
            if (workpath.Contains("'")) { workpath = workpath.Replace("'", "''"); }

            checkCode2 = 0;
            // ExclusiveReadWrite keeps other processes out while the DBInfo row is written.
            vConn = OpenVDB(ref checkCode2, workpath, "ExclusiveReadWrite");

            // OpenVDB returns null on failure, so a failed reopen shows a message box here and
            // returns -999.
            if (vConn == null)
            {
                MessageBox.Show("An error was encountered while establishing a connection to the database.  Please contact support for assistance - Error Code: -999.", "Database Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return -999;
            }
            if (checkCode2 != 0)
            {
                if (vConn != null)
                {
                    if (vConn.State != ConnectionState.Closed)
                    {
                        vConn.Close();
                        vConn.Dispose();
                    }
                }
                vConn = null;
                return checkCode2;
            }
            try
            {
                using (vCmd = new VistaDBCommand())
                {
                    vCmd.Connection = vConn;
                    // LastPack is today's date packed as Year*10000 + Month*100 + Day, so month 3
                    // and day 7 give a number ending in 0307. PackVistaDB and ChangeVistaDBPW
                    // restamp it with the same formula.
                    iRetVal = (DateTime.Now.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day);
                    // Both counters start at 1, the same value a pack resets UpdateCnt to.
                    vCmd.CommandText = "INSERT INTO DBInfo (LastPack, AccessCnt, UpdateCnt) VALUES(" + iRetVal.ToString() + ", 1, 1)";
                    vCmd.ExecuteNonQuery();
                }
            }
            catch (VistaDBException vEx)
            {
                //	Stop at this point and see what is contained in the exception.
                try { Trace.Write("FileNewAddInfoTbls:  " + vEx.ErrorId + "\n\nMessage:  " + vEx.Message + "\n\nStack:  " + vEx.StackTrace); }
                catch { SoltaZo.DataUtil.WriteExceptionsLog(vEx); }
                // The connection is closed and disposed before returning, which releases the
                // exclusive lock on the .tmp file.
                if (vConn.State != ConnectionState.Closed) { vConn.Close(); }
                vConn.Dispose();
                vConn = null;
                iRetVal = vEx.ErrorId;
                return iRetVal;
            }
            catch (Exception Ex)
            {
                //	Stop at this point and see what is contained in the exception.
                try { Trace.Write("FileNewAddInfoTbls:  " + Ex.Message + "\n\nStack:  " + Ex.StackTrace); }
                catch { SoltaZo.DataUtil.WriteExceptionsLog(Ex); }
                if (vConn.State != ConnectionState.Closed) { vConn.Close(); }
                vConn.Dispose();
                vConn = null;
                iRetVal = -99;
                return iRetVal;
            }
            if (vConn.State != ConnectionState.Closed) { vConn.Close(); }
            vConn.Dispose();
            vConn = null;

            // The rename runs only after the connection is released. File.Move throws if sFile
            // already exists, and that exception is not caught in this method.
            if (bPerformFinalRename) { File.Move(tmpFName, sFile); }
            return 0;
        }
        #endregion


        #region OpenVDB
        /// <summary>
        /// Returns an open connection with retVal 0, or null with retVal set to a code: -98 if the
        /// connection object cannot be built, -2 for an 'Error 51' message, -47 if re-keying fails,
        /// PackVistaDB's code if the rebuild fails, or otherwise the engine's ErrorId.
        /// </summary>
        public VistaDBConnection OpenVDB(ref int retVal, string dataSource, string openMode)
        {
            //Set the Password
            string currpw = PWHolder.sNewPWDMI;
            // Handed to ChangeVistaDBPW as the key to read the file with when the current password
            // is rejected.
            string oldpw = PWHolder.sOldPWDMI;

            // default return value
            retVal = 0;

            // Quotes are doubled only when no doubled pair is present yet, so a path already
            // escaped by the caller is not escaped twice: a'b becomes a''b, but a''b stays as it
            // is.
            if (dataSource.Contains("''") == false) { dataSource = dataSource.Replace("'", "''"); }
            // Pack and re-key work on the file itself, so they take the unescaped path.
            string filePath = dataSource.Replace("''", "'");

            // open the database
            VistaDBConnection vConn = null;

            // Counts only 'in use' failures. With 40 tries of 250 ms, the loop waits about 10
            // seconds before the final attempt below. Rebuild and re-key retries do not advance
            // this counter.
            int accessCounter = 0;
            bool connectSuccessful = false;

            while (accessCounter < 40)
            {
                try
                {
                    // The password clause is added only when the current password is non-blank; a
                    // blank one opens the file with no password.
                    string connStr = "Data Source = '" + dataSource.ToString() + "'; Open Mode = " + openMode.ToString() + (currpw.ToString().Trim().Length > 0 ? "; Password = " + currpw : "");
                    vConn = new VistaDBConnection(connStr);
                }
                catch (Exception Ex)
                {
                    try { Trace.Write("Connection Error:  " + Ex.Message + "\n\nStack:  " + Ex.StackTrace); }
                    catch { SoltaZo.DataUtil.WriteExceptionsLog(Ex); }
                    if (vConn != null) { vConn.Dispose(); }
                    vConn = null;
                    // -98 marks a failure to build the connection object, before any open was
                    // tried.
                    retVal = -98;
                    return vConn;
                }
                try
                {
                    vConn.Open();
                    connectSuccessful = true;
                    break;
                }
                catch (VistaDBException vEx)
                {
                    // The failed connection is disposed before any rebuild or retry, so no handle
                    // from this attempt stays open while PackVistaDB or ChangeVistaDBPW work on
                    // the file.
                    vConn.Dispose(); vConn = null;

                    // Cases are told apart by text in the engine's message, checked in this order.
                    // A message matching none of them ends the method with the engine's ErrorId.
                    if (vEx.Message.Contains("Error 50"))  //The file is corrupted
                    {
                        // The unescaped path is packed. A result of 0 loops back for a fresh open
                        // without using up a retry; any other result is returned in retVal with a
                        // null connection.
                        retVal = PackVistaDB(filePath);
                        if (retVal == 0) { continue; }
                        return vConn;
                    }
                    else if (vEx.Message.Contains("Invalid password"))  //Error 3002: Invalid password  
                    {
                        // After a successful re-key the loop tries again with the current
                        // password, since the file has now been rebuilt under it. A failed re-key
                        // returns -47.
                        if (ChangeVistaDBPW(filePath, currpw, oldpw) != 0) { retVal = -47; return vConn; }
                    }
                    else if (vEx.Message.Contains("Error 51")) //This might not be an VistaDB 5 database
                    {
                        retVal = -2; return vConn;
                    }
                    else if (vEx.Message.Contains("used by another process"))
                    {
                        // Only this case consumes a retry, waiting 250 ms before the next attempt.
                        accessCounter++;
                        //Use the retry time (milliseconds)
                        System.Threading.Thread.Sleep(250);
                    }
                    else
                    {
                        try { Trace.Write("DataError:  " + vEx.ErrorId + "\n\nMessage:  " + vEx.Message + "\n\nStack:  " + vEx.StackTrace); }
                        catch { SoltaZo.DataUtil.WriteExceptionsLog(vEx); }
                        retVal = vEx.ErrorId; return vConn;
                    }
                    continue;
                }
            }

            // One last attempt after the retries run out. If it also finds the file in use,
            // the method returns null with the engine's ErrorId.
            if (!connectSuccessful)
            {
                //Create a new connection
                try
                {
                    // The final attempt builds the connection string as the loop does, but handles
                    // fewer cases: no rebuild or re-key is tried here.
                    string connStr = "Data Source = '" + dataSource.ToString() + "'; Open Mode = " + openMode.ToString() + (currpw.ToString().Trim().Length > 0 ? "; Password = " + currpw : "");
                    vConn = new VistaDBConnection(connStr);
                }
                catch (Exception Ex)
                {
                    try { Trace.Write("Connection Error:  " + Ex.Message + "\n\nStack:  " + Ex.StackTrace); }
                    catch { SoltaZo.DataUtil.WriteExceptionsLog(Ex); }
                    if (vConn != null) { vConn.Dispose(); }
                    vConn = null;
                    retVal = -98;
                    return vConn;
                }
                try
                {
                    vConn.Open();
                    connectSuccessful = true;
                }
                catch (VistaDBException vEx)
                {
                    vConn.Dispose(); vConn = null;
                    if (vEx.Message.Contains("Error 51")) //This might not be an VistaDB 5 database
                    {
                        retVal = -2; return vConn;
                    }
                    else if (vEx.Message.Contains("used by another process"))
                    {
                        accessCounter++;
                        //Use the retry time (milliseconds)
                        System.Threading.Thread.Sleep(250);
                        // The file is still in use after all retries. retVal takes the engine's
                        // ErrorId and the null connection is returned below; the counter and sleep
                        // here do not lead to another attempt.
                        retVal = vEx.ErrorId;
                    }
                    else
                    {
                        try { Trace.Write("DataError:  " + vEx.ErrorId + "\n\nMessage:  " + vEx.Message + "\n\nStack:  " + vEx.StackTrace); }
                        catch { SoltaZo.DataUtil.WriteExceptionsLog(vEx); }
                        retVal = vEx.ErrorId; return vConn;
                    }
                }
            }
            return vConn;
        }
        #endregion


        #region LoadVDBtoDS
        //  Can pass VistaDBConnection, DataSet and VDB file 
        // name to method and you will get back all the tables in the DataSet object.
        public int LoadVDBtoDS(ref VistaDBConnection vConn, ref DataSet dsToLoad, string sFile)
        {
            // Returns -1 when sFile does not exist, 0 when every table loaded, or the engine's
            // ErrorId or -99 on failure. sFile is only checked for existence; the data is read
            // through vConn, which must already be open on that file.
            int errCode = 0;

            //  try for a tables of a file that does not exist

            if (!File.Exists(sFile.ToString())) { return -1; }

            // make sure dataset exists
            if (dsToLoad == null) { dsToLoad = new DataSet(); }

            // this DataTable will contain all user SQL tables in this database.
            try
            {
                // Query the database schema to get user defined tables. 
                // We need to know how many tables to iterate if several exist.
                DataTable tempTable = new DataTable();

                // The [database schema] rows with typeid 1 supply the table names. With no rows,
                // tempTable stays empty, nothing is loaded and 0 is returned.
                using (VistaDBCommand cmd = vConn.CreateCommand())
                {
                    cmd.CommandText = "SELECT * from [database schema] where typeid = 1";

                    using (VistaDBDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader != null && reader.HasRows)
                        {
                            tempTable.Load(reader);
                        }
                        reader.Close();
                    }
                }

                foreach (DataRow dr in tempTable.Rows)
                {
                    string sTbl = dr["name"].ToString().Trim();

                    // Tables already present in a reused DataSet keep their schema; only missing
                    // ones get FillSchema.
                    bool NewTable = !dsToLoad.Tables.Contains(sTbl.ToString());

                    using (VistaDBDataAdapter da = new VistaDBDataAdapter("SELECT * FROM " + sTbl.ToString(), vConn))
                    {
                        if (NewTable) 
                        { 
                            // FillSchema with SchemaType.Source also sets each table's PrimaryKey
                            // from the source. MultiUserMerge's Rows.Find and Update's command
                            // builder depend on these keys.
                            da.FillSchema(dsToLoad, SchemaType.Source, sTbl);
                        }

                        // Rows are cleared first so that rows removed from the file do not linger
                        // from an earlier load.
                        dsToLoad.Tables[sTbl.ToString()].Rows.Clear();
                        da.Fill(dsToLoad, sTbl);
                        // AcceptChanges marks every loaded row Unchanged, so later GetChanges
                        // calls report only edits made after this load.
                        dsToLoad.Tables[sTbl.ToString()].AcceptChanges();
                    }
                }
                errCode = 0;
                tempTable.Dispose();
                tempTable = null;
            }
            catch (VistaDBException vEx)
            {
                //	Stop at this point and see what is contained in the exception.
                try { Trace.Write("Error populating DataSet:  " + vEx.ErrorId + "\n\nMessage:  " + vEx.Message + "\n\nStack:  " + vEx.StackTrace); }
                catch { SoltaZo.DataUtil.WriteExceptionsLog(vEx); }
                // Tables filled before the failure stay in the DataSet; the caller gets only the
                // code.
                errCode = vEx.ErrorId;
            }
            catch (Exception Ex)
            {
                try { Trace.Write("Error populating DataSet:  " + Ex.Message + "\n\nStack:  " + Ex.StackTrace); }
                catch { SoltaZo.DataUtil.WriteExceptionsLog(Ex); }
                errCode = -99;
            }

            return errCode;
        }
        #endregion

        
        #region TraceWrite
        /// <summary>
        /// Writes errorText as an Error entry with event id 200 under the InterestNet7 source in
        /// the Application log, registering the source on first use. It never throws: if any step
        /// fails, it returns the exception text instead of "Ok".
        /// </summary>
        public string TraceWrite(string errorText)
        {
            try
            {
                if (!EventLog.SourceExists("InterestNet7")) { EventLog.CreateEventSource("InterestNet7", "Application"); }
                EventLog.WriteEntry("InterestNet7", errorText, EventLogEntryType.Error, 200);
            }
            catch (Exception Ex) { return Ex.ToString(); }

            return "Ok";
        }
        #endregion
        

        /// <summary>
        /// PackVistaDB - Employs the PackDatabase method of the IVistaDBDDA object
        /// to rebuild a VistaDB database with the current password.
        /// </summary>
        /// <param name="str_database"></param>
        /// <returns></returns>
        #region PackVistaDB - VDB param only
        public int PackVistaDB(string str_database)
        {
            //Set the Password
            string currpw = PWHolder.sNewPWDMI;

            // Rebuilds the file in place under the current password, then stamps DBInfo. Returns
            // 0; -3 if the file stays in use; the engine's ErrorId or -99 on open or pack failure;
            // -97 if the restamp fails. Retries follow the iRetryMaxTimes and iRetryInterval
            // fields.
            int retryCounter = 0;
            bool connectSuccessful = false;
            IVistaDBDDA vDDA = null;

            while (retryCounter < iRetryMaxTimes)
            {
                try
                {
                    // The DDA open is what gets retried, and only on an 'in use' message. Any
                    // other engine error is logged through TraceWrite, which writes to the event
                    // log rather than Trace.Write, and is returned.
                    vDDA = VistaDBEngine.Connections.OpenDDA();
                    connectSuccessful = true;
                    break;
                }
                catch (VistaDBException vEx)
                {
                    if (vEx.Message.Contains("used by another process"))
                    {
                        retryCounter++;
                        //Use the retry time (milliseconds)
                        System.Threading.Thread.Sleep(iRetryInterval);
                    }
                    else
                    {
                        TraceWrite("DataError:  " + vEx.ErrorId + "\n\nMessage:  " + vEx.Message + "\n\nStack:  " + vEx.StackTrace);
                        return vEx.ErrorId;
                    }
                    continue;
                }
            }

            // One more open after the retries run out; if it still reports the file in use, the
            // method returns -3.
            if (!connectSuccessful)
            {
                try
                {
                    //Open the Data Definition Assistant
                    vDDA = VistaDBEngine.Connections.OpenDDA();
                }
                catch (VistaDBException vEx)
                {
                    if (vEx.Message.Contains("used by another process"))
                    {
                        return -3; //Database is in use by another process User
                    }
                    else
                    {
                        TraceWrite("DataError:  " + vEx.ErrorId + "\n\nMessage:  " + vEx.Message + "\n\nStack:  " + vEx.StackTrace);
                        return vEx.ErrorId;
                    }
                }
                catch (Exception Ex)
                {
                    TraceWrite("FileAccessError:  " + Ex.Message + "\n\nStack:  " + Ex.StackTrace);
                    return -99;
                }
            }

            // A blank current password is passed as null for both keys. Otherwise the same
            // password serves as both the old and the new key, so the pack rebuilds the file
            // without changing its key.
            try
            {
                //Perform the pack operation with the current the current password being explicitly provided
                vDDA.PackDatabase(str_database, (currpw.ToString() == string.Empty ? null : currpw), (currpw.ToString() == string.Empty ? null : currpw), 8, 0, false, true, null);

                // The pack may leave a copy named str_database + ".backupCopy"; it is removed only
                // after the pack succeeds.
                string backupFile = str_database + ".backupCopy";
                if (File.Exists(backupFile)) { File.Delete(backupFile); }
            }
            catch (VistaDBException vEx)
            {
                TraceWrite("PackDataBaseError:  " + vEx.ErrorId + "\n\nMessage:  " + vEx.Message + "\n\nStack:  " + vEx.StackTrace);
                vDDA.Dispose(); vDDA = null;
                return vEx.ErrorId;
            }
            catch (Exception Ex)
            {
                TraceWrite("PackDataBaseError:  " + Ex.Message + "\n\nStack:  " + Ex.StackTrace);
                vDDA.Dispose(); vDDA = null;
                return -99;
            }

            //Access the file again to update the pack statistics.

            if (str_database.Contains("KBHelp")) { return 0; }

            // Paths containing KBHelp have already returned 0 and skip this restamp. The reopen
            // goes through OpenVDB, which can call PackVistaDB again if the engine still reports
            // Error 50.
            try
            {
                int vErrId = 0;

                VistaDBConnection vConn = OpenVDB(ref vErrId, str_database, "ExclusiveReadWrite");
                // A non-zero vErrId comes with the null connection OpenVDB returns on failure, and
                // that code is passed straight back.
                if (vErrId != 0) { if (vConn != null) { if (vConn.State != ConnectionState.Closed) { vConn.Close(); vConn.Dispose(); } } vConn = null; return vErrId; }

                DataTable vdbSchema = new DataTable();

                using (VistaDBCommand cmd = vConn.CreateCommand())
                {
                    cmd.CommandText = "SELECT * from [database schema] where typeid = 1";

                    using (VistaDBDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader != null && reader.HasRows)
                        {
                            vdbSchema.Load(reader);
                        }
                        reader.Close();
                    }
                }

                // DBInfo is updated only if the schema lists it, so files without that table are
                // packed but not stamped.
                if (vdbSchema.Select("name = 'DBInfo'").Length > 0)
                {
                    using (VistaDBCommand vCmd = new VistaDBCommand("", vConn))
                    {
                        DateTime dtNow = DateTime.Now;
                        int checkCode = (dtNow.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day);
                        //Record the pack date and reset the update counter
                        vCmd.CommandText = "UPDATE DBINFO SET LastPack=" + checkCode.ToString() + ", UpdateCnt=1 WHERE TRUE";
                        // WHERE TRUE updates every DBInfo row: LastPack gets today's packed date
                        // and UpdateCnt goes back to 1.
                        vCmd.ExecuteNonQuery();
                    }
                }
                vdbSchema.Dispose();

                vConn.Close();
                vConn.Dispose();
            }
            catch
            {
                // Any exception of any type, from the reopen through the update, becomes -97.
                return -97;
            }


            return 0;
        }
        #endregion


        #region ChangeVistaDBPW
        /// <summary>
        /// ChangeVistaDBPW - Used in the OpenVDB function for setting the 
        /// encryption used to the new key value for the software.
        /// 
        /// This will first rebuild the database using the current and previous
        /// passwords.  An additional access is then performed to update the
        /// pack date in the DBInfo table.
        /// </summary>
        /// <param name="str_database"></param>
        /// <param name="curpw"></param>
        /// <param name="oldpw"></param>
        /// <returns></returns>
        public int ChangeVistaDBPW(string str_database, string curpw, string oldpw)
        {
            //Set the starting retry count to values which allows the program to
            //continue onward without having a failure (assumes problem is either
            //a deadlock or some failure of the program to close the connection
            //that was established).
            int iRetryCounter = 0;
            // Same retry shape as PackVistaDB(string), but with a fixed limit of 40 tries of 250
            // ms and logging through Trace.Write.
            bool bConnSuccess = false;
            IVistaDBDDA vDDA = null;

            while (iRetryCounter < 40)
            {
                try
                {
                    //Open the Data Definition Assistant
                    vDDA = VistaDBEngine.Connections.OpenDDA();
                    bConnSuccess = true;
                    break;
                }
                catch (VistaDBException vEx)
                {
                    if (vEx.Message.Contains("used by another process"))
                    {
                        iRetryCounter++;
                        //Use the retry time (milliseconds)
                        System.Threading.Thread.Sleep(250);
                    }
                    else
                    {
                        try { Trace.Write("DataError:  " + vEx.ErrorId + "\n\nMessage:  " + vEx.Message + "\n\nStack:  " + vEx.StackTrace); }
                        catch { SoltaZo.DataUtil.WriteExceptionsLog(vEx); }
                        return vEx.ErrorId;
                    }
                    continue;
                }
            }

            if (!bConnSuccess)
            {
                try
                {
                    //Open the Data Definition Assistant
                    vDDA = VistaDBEngine.Connections.OpenDDA();
                }
                catch (VistaDBException vEx)
                {
                    if (vEx.Message.Contains("used by another process"))
                    {
                        return -3; //Database is in use by another process User
                    }
                    else
                    {
                        try { Trace.Write("DataError:  " + vEx.ErrorId + "\n\nMessage:  " + vEx.Message + "\n\nStack:  " + vEx.StackTrace); }
                        catch { SoltaZo.DataUtil.WriteExceptionsLog(vEx); }
                        return vEx.ErrorId;
                    }
                }
                catch (Exception Ex)
                {
                    try { Trace.Write("FileAccessError:  " + Ex.Message + "\n\nStack:  " + Ex.StackTrace); }
                    catch { SoltaZo.DataUtil.WriteExceptionsLog(Ex); }
                    return -99;
                }
            }

            //Perform the pack operation to use the latest password being specified on the file
            try
            {
                // The file is read with oldpw and rebuilt with curpw. Afterwards only curpw opens
                // it, which is what lets OpenVDB's retry succeed.
                vDDA.PackDatabase(str_database, oldpw, curpw, 8, 0, false, true, null);
                string backupFile = str_database + ".backupCopy";
                if (File.Exists(backupFile)) { File.Delete(backupFile); }
            }
            catch (VistaDBException vEx)
            {
                try { Trace.Write("PackDataBaseError:  " + vEx.ErrorId + "\n\nMessage:  " + vEx.Message + "\n\nStack:  " + vEx.StackTrace); }
                catch { SoltaZo.DataUtil.WriteExceptionsLog(vEx); }
                vDDA.Dispose(); vDDA = null;
                return vEx.ErrorId;
            }
            catch (Exception Ex)
            {
                try { Trace.Write("PackDataBaseError:  " + Ex.Message + "\n\nStack:  " + Ex.StackTrace); }
                catch { SoltaZo.DataUtil.WriteExceptionsLog(Ex); }
                vDDA.Dispose(); vDDA = null;
                return -99;
            }


            //Access the file again to update the pack statistics.
            try
            {
                int vErrId = 0;

                // OpenVDB always connects with PWHolder.sNewPWDMI. This reopen therefore succeeds
                // only when curpw was that value, as it is when OpenVDB itself called this method.
                VistaDBConnection vConn = OpenVDB(ref vErrId, str_database, "ExclusiveReadWrite");
                // Unlike PackVistaDB(string), a null connection here shows a message box and
                // returns -999 before vErrId is checked.
                if (vConn == null)
                {
                    MessageBox.Show("An error was encountered while establishing a connection to the database.  Please contact support for assistance - Error Code: -999.", "Database Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return -999;
                }
                if (vErrId != 0) { if (vConn != null) { if (vConn.State != ConnectionState.Closed) { vConn.Close(); vConn.Dispose(); } } vConn = null; return vErrId; }

                DataTable vdbSchema = new DataTable();

                using (VistaDBCommand cmd = vConn.CreateCommand())
                {
                    cmd.CommandText = "SELECT * from [database schema] where typeid = 1";

                    using (VistaDBDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader != null && reader.HasRows)
                        {
                            vdbSchema.Load(reader);
                        }
                        reader.Close();
                    }
                }

                if (vdbSchema.Select("name = 'DBInfo'").Length > 0)
                {
                    using (VistaDBCommand vCmd = new VistaDBCommand("", vConn))
                    {
                        DateTime dtNow = DateTime.Now;
                        int checkCode = (dtNow.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day);
                        //Record the pack date and reset the update counter
                        vCmd.CommandText = "UPDATE DBINFO SET LastPack=" + checkCode.ToString() + ", UpdateCnt=1 WHERE TRUE";
                        vCmd.ExecuteNonQuery();
                    }
                }
                vdbSchema.Dispose();

                vConn.Close();
                vConn.Dispose();
            }
            catch
            {
                return -97;
            }


            // A second removal of the backup file, skipped for paths containing .F48 in any case.
            // Windows file names ignore case, so this is the same file as the .backupCopy removed
            // after the pack, and any error here is ignored.
            if (!str_database.ToUpper().Contains(".F48"))
            {
                try { if (File.Exists(str_database + ".BackUpCopy")) { File.Delete(str_database + ".BackUpCopy"); } }
                catch { }
            }
            return 0;
        }
        #endregion


        #region Update
        // Need an UPDATE for target vDataset - need to open the connection, attach the data adapter
        // generate the commands, attach to the DataSet, update the changes, git'er done.
        public int Update(ref VistaDBConnection vConn2, string sPath, DataSet ds)
        {
            // Each table's pending Added, Modified and Deleted rows are written through their own
            // adapter. The first failing table stops the loop, and tables already written stay
            // written. Returns 0, the engine's ErrorId or -99.
            foreach (DataTable dt2 in ds.Tables)
            {
                try
                {
                    using (VistaDBDataAdapter da2 = new VistaDBDataAdapter("SELECT * FROM " + dt2.TableName, vConn2))
                    {
                        // The command builder derives INSERT, UPDATE and DELETE from the SELECT
                        // and the table's primary key. That is why tables loaded by LoadVDBtoDS,
                        // which carry their keys, are the expected input.
                        using (VistaDBCommandBuilder cmd = new VistaDBCommandBuilder(da2))
                        {
                            da2.InsertCommand = cmd.GetInsertCommand();
                            da2.UpdateCommand = cmd.GetUpdateCommand();
                            da2.DeleteCommand = cmd.GetDeleteCommand();
                            // DataAdapter.Update accepts the changes of the rows it writes, so
                            // calling Update again on the same DataSet does not send them twice.
                            da2.Update(dt2);
                        }
                    }
                }
                catch (VistaDBException vEx)
                {
                    //	Stop at this point and see what is contained in the exception.
                    try { Trace.Write("FileNewAddInfoTbls:  " + vEx.ErrorId + "\n\nMessage:  " + vEx.Message + "\n\nStack:  " + vEx.StackTrace); }
                    catch { SoltaZo.DataUtil.WriteExceptionsLog(vEx); }
                    return vEx.ErrorId;
                }
                catch (Exception Ex)
                {
                    //	Stop at this point and see what is contained in the exception.
                    try { Trace.Write("FileNewAddInfoTbls:  " + Ex.Message + "\n\nStack:  " + Ex.StackTrace); }
                    catch { SoltaZo.DataUtil.WriteExceptionsLog(Ex); }
                    return -99;
                }
            }
            return 0;
        }
        #endregion


        #region PackVistaDB
        /// <summary>
        /// PackVistaDB - Employs the PackDatabase method of the IVistaDBDDA object
        /// and then updates the pack date through the supplied connection.
        /// </summary>
        /// <param name="str_database"></param>
        /// <returns></returns>
        public int PackVistaDB(ref VistaDBConnection vConn, string str_database)
        {
            //Set the Password
            string currpw = PWHolder.sNewPWDMI;

            // Packs the file behind the caller's open connection, then stamps DBInfo through that
            // same connection, which stays open and owned by the caller. The DDA open retries 40
            // times at 750 ms. Return codes match the other overload.
            int retryCounter = 0;
            bool connectSuccessful = false;
            IVistaDBDDA vDDA = null;

            while (retryCounter < 40)
            {
                try
                {
                    vDDA = VistaDBEngine.Connections.OpenDDA();
                    connectSuccessful = true;
                    break;
                }
                catch (VistaDBException vEx)
                {
                    if (vEx.Message.Contains("used by another process"))
                    {
                        retryCounter++;
                        System.Threading.Thread.Sleep(750);
                    }
                    else
                    {

                        try { Trace.Write("DataError:  " + vEx.ErrorId + "\n\nMessage:  " + vEx.Message + "\n\nStack:  " + vEx.StackTrace); }
                        catch { SoltaZo.DataUtil.WriteExceptionsLog(vEx); }
                        return vEx.ErrorId;
                    }
                    continue;
                }
            }

            if (!connectSuccessful)
            {
                try
                {
                    //Open the Data Definition Assistant
                    vDDA = VistaDBEngine.Connections.OpenDDA();
                }
                catch (VistaDBException vEx)
                {
                    if (vEx.Message.Contains("used by another process"))
                    {
                        return -3; //Database is in use by another process User
                    }
                    else
                    {
                        try { Trace.Write("DataError:  " + vEx.ErrorId + "\n\nMessage:  " + vEx.Message + "\n\nStack:  " + vEx.StackTrace); }
                        catch { SoltaZo.DataUtil.WriteExceptionsLog(vEx); }
                        return vEx.ErrorId;
                    }
                }
                catch (Exception Ex)
                {
                    try { Trace.Write("FileAccessError:  " + Ex.Message + "\n\nStack:  " + Ex.StackTrace); }
                    catch { SoltaZo.DataUtil.WriteExceptionsLog(Ex); }
                    return -99;
                }
            }

            try
            {
                //Perform the pack operation with the current the current password being explicitly provided
                // The caller's connection is closed for the pack and opened again afterwards.
                vConn.Close();
                // Only the current password is passed, a blank one included. The finally block
                // reopens the caller's connection whether or not the pack threw; an exception from
                // Open there replaces any pack exception.
                try { vDDA.PackDatabase(str_database, currpw, false, null); }
                finally { vConn.Open(); }

            }
            catch (VistaDBException vEx)
            {
                try { Trace.Write("PackDataBaseError:  " + vEx.ErrorId + "\n\nMessage:  " + vEx.Message + "\n\nStack:  " + vEx.StackTrace); }
                catch { SoltaZo.DataUtil.WriteExceptionsLog(vEx); }
                vDDA.Dispose(); vDDA = null;
                return vEx.ErrorId;
            }
            catch (Exception Ex)
            {
                try { Trace.Write("PackDataBaseError:  " + Ex.Message + "\n\nStack:  " + Ex.StackTrace); }
                catch { SoltaZo.DataUtil.WriteExceptionsLog(Ex); }
                vDDA.Dispose(); vDDA = null;
                return -99;
            }


            try
            {
                // The stamp runs through the reopened caller connection, in whatever open mode it
                // had, not through an exclusive OpenVDB connection.
                DataTable vdbSchema = new DataTable();

                using (VistaDBCommand cmd = vConn.CreateCommand())
                {
                    cmd.CommandText = "SELECT * from [database schema] where typeid = 1";

                    using (VistaDBDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader != null && reader.HasRows)
                        {
                            vdbSchema.Load(reader);
                        }
                        reader.Close();
                    }
                }

                if (vdbSchema.Select("name = 'DBInfo'").Length > 0)
                {
                    using (VistaDBCommand vCmd = new VistaDBCommand("", vConn))
                    {
                        DateTime dtNow = DateTime.Now;
                        int checkCode = (dtNow.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day);
                        //Record the pack date and reset the update counter
                        vCmd.CommandText = "UPDATE DBINFO SET LastPack=" + checkCode.ToString() + ", UpdateCnt=1 WHERE TRUE";
                        vCmd.ExecuteNonQuery();
                    }
                }
                vdbSchema.Dispose();

            }
            catch
            {
                // -97 covers any failure while reading the schema or updating DBInfo; the caller's
                // connection is left open either way.
                return -97;
            }

            return 0;
        }
        #endregion
        

        #region MultiUserMerge
        /// <summary>
        /// MultiUserMerge - Checks the tracking counters to see if they are   
        /// equal or not anymore...this indicates the need to perform a Multi-User  
        /// merge of the local and network copies of the database so that all the
        /// data being stored is consistent.
        /// 
        /// The local deletions, modifications and additions are applied to the
        /// network copy, which is returned.
        /// </summary>
        /// <param name="dsVDB"></param>
        /// <param name="sFile"></param>
        /// <returns>DataSet</returns>
        public DataSet MultiUserMerge(ref VistaDBConnection vConn, DataSet dsVDB, string sFile)
        {
            // dsNew receives the shared copy and is what the method returns. If loading fails, it
            // comes back with whatever was loaded, possibly nothing, and no merge is done.
            DataSet dsNew = new DataSet();
            int errc = 0;

            // Open the database
            errc = LoadVDBtoDS(ref vConn, ref dsNew, sFile + "\\_SysData.dat");
            // sFile is treated as a folder holding _SysData.dat. vConn must already be open on
            // that file, since LoadVDBtoDS reads through it.
            if (errc == 0)
            {
                // UpdateCnt wraps from 1000 back to 0. When both copies agree, the local counter
                // advances: 5 and 5 make the local value 6. Because this edits the local DBInfo
                // row before GetChanges runs, the modified-rows pass below copies it into dsNew,
                // matched on LastPack. When the counters differ, only dsNew advances: local 5 and
                // shared 1000 leave the shared value at 0.
                if ((int)dsVDB.Tables["DBInfo"].Rows[0]["UpdateCnt"] == (int)dsNew.Tables["DBInfo"].Rows[0]["UpdateCnt"])
                {
                    if ((int)dsVDB.Tables["DBInfo"].Rows[0]["UpdateCnt"] == 1000)
                    {
                        dsVDB.Tables["DBInfo"].Rows[0]["UpdateCnt"] = 0;
                    }
                    else
                    {
                        dsVDB.Tables["DBInfo"].Rows[0]["UpdateCnt"] = (int)dsVDB.Tables["DBInfo"].Rows[0]["UpdateCnt"] + 1;
                    }
                }
                else if ((int)dsNew.Tables["DBInfo"].Rows[0]["UpdateCnt"] == 1000)
                {
                    dsNew.Tables["DBInfo"].Rows[0]["UpdateCnt"] = 0;
                }
                else
                {
                    dsNew.Tables["DBInfo"].Rows[0]["UpdateCnt"] = (int)dsNew.Tables["DBInfo"].Rows[0]["UpdateCnt"] + 1;
                }

                //Get the values that have to be removed from remote local table
                DataColumn[] primaryKeys;
                object[] keys;
                int i = 0;

                // GetChanges returns null when the local copy has no rows in that state, hence the
                // null checks.
                DataSet dsDeleted = dsVDB.GetChanges(DataRowState.Deleted);

                //  Remove the old values
                if (dsDeleted != null)
                {
                    // Deleted rows cannot have their current values read. Rejecting the deletions
                    // in this change copy restores the rows and exposes their keys; dsVDB itself
                    // is not touched.
                    dsDeleted.RejectChanges();
                    foreach (DataTable dt in dsDeleted.Tables)
                    {
                        //Get the Primary Key columns
                        primaryKeys = dt.PrimaryKey;
                        // keys is sized to the table's primary key and reused row by row.
                        // Rows.Find reads it immediately, so values from one row never mix with
                        // the next.
                        keys = new object[primaryKeys.Length];

                        foreach (DataRow dr in dt.Rows)
                        {
                            i = 0;
                            foreach (DataColumn dc in primaryKeys)
                            {
                                keys[i] = dr[dc];
                                i++;
                            }

                            // A local deletion removes the matching shared row; a row already gone
                            // from the shared copy is simply skipped.
                            DataRow found = dsNew.Tables[dt.TableName].Rows.Find(keys);
                            if (found != null)
                            { found.Delete(); }
                        }
                    } //foreach (DataTable dt in dsDeleted.Tables)
                }
                dsDeleted = null;

                //Get the Changed local records
                DataSet dsModified = dsVDB.GetChanges(DataRowState.Modified);//local

                if (dsModified != null)
                {
                    // AcceptChanges touches only the change copy, leaving dsVDB's row states as
                    // they were.
                    dsModified.AcceptChanges();
                    foreach (DataTable dt in dsModified.Tables)
                    {
                        // this code applies to all other tables in the datset.
                        if (dt.TableName != "SOLDates")
                        {
                            //Get the Primary Key columns
                            primaryKeys = dt.PrimaryKey;
                            keys = new object[primaryKeys.Length];

                            foreach (DataRow dr in dt.Rows)
                            {
                                i = 0;
                                foreach (DataColumn dc in primaryKeys)
                                {
                                    keys[i] = dr[dc];
                                    i++;
                                }

                                // A modified local row overwrites every column of the shared row
                                // with the same key, so local values win over edits to that row in
                                // the shared copy. A row missing from the shared copy is added as
                                // new.
                                DataRow found = dsNew.Tables[dt.TableName].Rows.Find(keys);
                                // Put the updated values back into the primary table.
                                if (found != null)
                                {
                                    foreach (DataColumn dc in dt.Columns)
                                    {
                                        found[dc.ToString()] = dr[dc.ToString()];
                                    }
                                    dr.SetModified();
                                }
                                else  // else aValue not found so add the row.
                                {
                                    DataRow myNewRow = dsNew.Tables[dt.TableName].NewRow();
                                    foreach (DataColumn dataCol in dt.Columns)
                                    {
                                        myNewRow[dataCol.ToString()] = dr[dataCol.ToString()];
                                    }
                                    dsNew.Tables[dt.TableName].Rows.Add(myNewRow);
                                }
                            }
                        }
                        else if (dt.TableName == "SOLDates")
                        {
                            // SOLDates is not matched by key: only the first local row's dates are
                            // copied onto the first shared row.
                            if (dt.Rows.Count > 0)
                            {
                                dsNew.Tables["SOLDates"].Rows[0]["DateFrom"] = dt.Rows[0]["DateFrom"];
                                dsNew.Tables["SOLDates"].Rows[0]["DateTo"] = dt.Rows[0]["DateTo"];
                            }
                        }
                    } //foreach (DataTable dt in dsModified.Tables)
                }

                //Get the Added local records
                dsModified = null;
                // Locally added rows go through the same copy-or-add logic. An added row whose key
                // already exists in the shared copy overwrites that row instead of duplicating it.
                dsModified = dsVDB.GetChanges(DataRowState.Added);//local

                if (dsModified != null)
                {
                    dsModified.AcceptChanges();
                    foreach (DataTable dt in dsModified.Tables)
                    {
                        // this code applies to all other tables in the datset.
                        if (dt.TableName != "SOLDates")
                        {
                            //Get the Primary Key columns
                            primaryKeys = dt.PrimaryKey;
                            keys = new object[primaryKeys.Length];

                            foreach (DataRow dr in dt.Rows)
                            {
                                i = 0;
                                foreach (DataColumn dc in primaryKeys)
                                {
                                    keys[i] = dr[dc];
                                    i++;
                                }

                                DataRow found = dsNew.Tables[dt.TableName].Rows.Find(keys);
                                // Put the updated values back into the primary table.
                                if (found != null)
                                {
                                    foreach (DataColumn dc in dt.Columns)
                                    {
                                        found[dc.ToString()] = dr[dc.ToString()];
                                    }
                                    dr.SetModified();
                                }
                                else  // else aValue not found so add the row.
                                {
                                    DataRow myNewRow = dsNew.Tables[dt.TableName].NewRow();
                                    foreach (DataColumn dataCol in dt.Columns)
                                    {
                                        myNewRow[dataCol.ToString()] = dr[dataCol.ToString()];
                                    }
                                    dsNew.Tables[dt.TableName].Rows.Add(myNewRow);
                                }
                            }
                        }
                        else if (dt.TableName == "SOLDates")
                        {
                            if (dt.Rows.Count > 0)
                            {
                                // For added SOLDates rows, the shared table may be empty; in that
                                // case a new row is built from the first local row.
                                if (dsNew.Tables["SOLDates"].Rows.Count > 0)
                                {
                                    dsNew.Tables["SOLDates"].Rows[0]["DateFrom"] = dt.Rows[0]["DateFrom"];
                                    dsNew.Tables["SOLDates"].Rows[0]["DateTo"] = dt.Rows[0]["DateTo"];
                                }
                                else
                                {
                                    DataRow myNewRow = dsNew.Tables["SOLDates"].NewRow();
                                    myNewRow["DateFrom"] = dt.Rows[0]["DateFrom"];
                                    myNewRow["DateTo"] = dt.Rows[0]["DateTo"];
                                    dsNew.Tables["SOLDates"].Rows.Add(myNewRow);
                                }
                            }
                        }
                    } //foreach (DataTable dt in dsModified.Tables)
                }                
            }
            // Edits applied to dsNew are pending against its just-loaded state, so passing it to
            // Update writes the merged result into the shared file.
            return dsNew;
        }
        #endregion

        /// <summary>
        /// Retry wait in milliseconds, read only by PackVistaDB(string); the other methods use
        /// literal values of 250 or 750.
        /// </summary>
        private int iRetryInterval = 750;
        /// <summary>
        /// Attempt limit for that same overload. Forty tries at 750 ms give about 30 seconds of
        /// waiting before its final attempt.
        /// </summary>
        private int iRetryMaxTimes = 40;
    }
}
