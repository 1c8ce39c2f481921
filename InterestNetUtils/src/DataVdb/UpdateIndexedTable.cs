/*
 * Loads tables from a VistaDB database file into a DataSet and writes edits in that DataSet back
 * to one table. The constructor stores the file, the DataSet and the table name, and sets key01,
 * which callers pass on as the password. LoadVDBtoDS then fills the DataSet and accepts its
 * changes, and Update later pushes back only the rows edited since that load. Both open the file
 * in exclusive read-write mode through OpenVDB, which retries while the file is busy. Both return
 * 0 on success or an error number, and log failures through TraceWrite. Disposing the object also
 * disposes the shared DataSet.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.IO;

using VistaDB.Provider;
using VistaDB.Diagnostic;
using processINF;

namespace DataVdb
{
    public class UpdateIndexedTable : IDisposable
    {
        /// <summary>
        /// Number of attempts in OpenVDB's retry loop that may end because the file is in use by
        /// another process. With the interval below, the loop can wait 10 × 200 = 2000 ms before
        /// its last attempt.
        /// </summary>
        private int iRetryMaxTimes = 10;
        /// <summary>
        /// Pause in milliseconds between busy retries.
        /// </summary>
        private int iRetryInterval = 200;

        private string _sFile;
        private DataSet _ds;
        private string _tableName;
        /// <summary>
        /// Set by the constructor and used as the password for opening the file. It stays empty
        /// when loading fails, and OpenVDB then leaves the Password clause out of the connection
        /// string.
        /// </summary>
        public string key01 = "";

        public UpdateIndexedTable(string sFile, DataSet ds, string TableName)
        {
            _sFile = sFile;
            _ds = ds;
            _tableName = TableName;
            SerialLoaderRO slRO = new SerialLoaderRO();
            // When Unload fails, the message is shown and the program waits for Enter, but
            // construction still completes with key01 empty.
            if (slRO.Unload())
            {
                key01 = slRO.sIR;
                slRO = null;
            }
            else
            {
                Console.WriteLine("Critical system component is either corrupt or missing.  Please contract support or assistance.");
                Console.ReadLine();
            }
        }

        #region IDisposable Implementation
        public void Dispose()
        {
            // Call the private Dispose(bool) helper and indicate 
            // that we want to clean up both managed and 
            // unmanaged resources.
            Dispose(true);
            // Tell the CLR that the Finalize method doesn't 
            // have to be called for this object 
            // because we've already cleaned it up.
            GC.SuppressFinalize(this);
        }

        private bool disposed = false;

        /// <summary>
        /// With disposing true, the DataSet handed to the constructor is disposed too, so the
        /// caller must not use it afterwards. From the finalizer (disposing false) only the flag is
        /// set, because other managed objects may already be finalized. The flag makes repeated
        /// calls harmless.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (_ds != null)
                        _ds.Dispose();
                }
                this.disposed = true;
            }
        }

        // Standard destructor.
        ~UpdateIndexedTable()
        {
            // If dispose did not already 
            // cleanup existing resources, this call will.
            this.Dispose(false);
        }
        #endregion
        /// <summary>
        /// Writes the DataSet's pending changes for the table back to the file. Returns 0 on
        /// success, the OpenVDB code when opening fails, a VistaDB ErrorId, or -99 for any other
        /// exception. Each path closes and disposes the connection before returning.
        /// </summary>
        public int Update(string pwCurr, string pwOld)
        {
            int retVal = 0;
            VistaDBConnection vdbConnection = OpenVDB(ref retVal, _sFile, "ExclusiveReadWrite", pwCurr, pwOld);
            if (retVal != 0)
            {
                if (vdbConnection != null)
                {
                    if (vdbConnection.State != ConnectionState.Closed)
                    {
                        vdbConnection.Close();
                    }
                    vdbConnection.Dispose();
                }
                vdbConnection = null;
                return retVal;
            }
            try
            {
                // The command builder derives insert, update and delete statements from this
                // select, and Update runs one per added, modified or deleted row. Rows accepted by
                // LoadVDBtoDS and not edited since are skipped.
                using (VistaDBDataAdapter vdbDataAdapter = new VistaDBDataAdapter("select * from " + _tableName, vdbConnection))
                {
                    using (VistaDBCommandBuilder cb = new VistaDBCommandBuilder(vdbDataAdapter))
                    {
                        vdbDataAdapter.InsertCommand = cb.GetInsertCommand();
                        vdbDataAdapter.UpdateCommand = cb.GetUpdateCommand();     // auto uses index defined
                        vdbDataAdapter.DeleteCommand = cb.GetDeleteCommand();

                        vdbDataAdapter.Update(_ds, _tableName);
                    }
                }
                vdbConnection.Close();
            }
            catch (VistaDBException exc)
            {
                Trace.Write("FileNewAddInfoTbls:  " + exc.ErrorId.ToString() + "\n\nMessage:  " + exc.Message.ToString() + "\n\nStack:  " + exc.StackTrace.ToString());
                TraceWrite(exc);
                if (vdbConnection.State != ConnectionState.Closed)
                {
                    vdbConnection.Close();
                }
                vdbConnection.Dispose();
                vdbConnection = null;
                return exc.ErrorId;
            }
            catch (Exception exc1)
            {
                Trace.Write("FileNewAddInfoTbls:  " + exc1.Message.ToString() + "\n\nStack:  " + exc1.StackTrace.ToString());
                TraceWrite(exc1);
                if (vdbConnection.State != ConnectionState.Closed)
                {
                    vdbConnection.Close();
                }
                vdbConnection.Dispose();
                vdbConnection = null;
                return -99;
            }
            // Close already ran inside the try, so the state check keeps it from running twice.
            if (vdbConnection.State != ConnectionState.Closed)
            {
                vdbConnection.Close();
            }
            vdbConnection.Dispose();
            vdbConnection = null;
            return 0;
        }

        /// <summary>
        /// Appends a block with the assembly name and version, the time and the exception details
        /// to an error log under the common application data folder, then writes the message to the
        /// trace. Returns "Ok", or the text of any exception raised while logging, such as when the
        /// log folder does not exist, so logging never throws to the caller.
        /// </summary>
        public static string TraceWrite(Exception exc)
        {
            StringBuilder strErrMsg;

            try
            {
                // General Error Log
                strErrMsg = new StringBuilder();
                strErrMsg.Append("********************************************************************************************" + "\r\n");
                strErrMsg.Append("Application: " + System.Reflection.Assembly.GetExecutingAssembly().FullName + " " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version + "\r\n");
                strErrMsg.Append("Date: " + DateTime.Now + "\r\n");
                strErrMsg.Append("Error Data: " + exc.Data + "\r\n");
                strErrMsg.Append("Error Message: " + exc.Message + "\r\n");
                strErrMsg.Append("Error InnerEx: " + exc.InnerException + "\r\n");
                strErrMsg.Append("Error StackTrace: " + exc.StackTrace + "\r\n");
                strErrMsg.Append("Error TargetSite: " + exc.TargetSite + "\r\n");
                strErrMsg.Append("Error Source: " + exc.Source + "\r\n");
                strErrMsg.Append("********************************************************************************************" + "\r\n" + "\r\n");

                File.AppendAllText(@Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\MimeLix\CommonLocalData\QUAMERAError.log", strErrMsg.ToString());

                Trace.Write(exc.Message + "..." + exc.StackTrace);
            }
            catch (Exception excTrace)
            {
                return excTrace.ToString();
            }

            return "Ok";
        }

        /// <summary>
        /// Opens a connection to dataSource in openMode and returns it open with retVal 0.
        /// Otherwise it returns null with retVal set: -98 when building the connection fails, or
        /// the VistaDB ErrorId when opening fails for a reason other than the file being in use. A
        /// busy file is retried up to iRetryMaxTimes times with iRetryInterval pauses, then tried
        /// once more.
        /// </summary>
        public VistaDBConnection OpenVDB(ref int retVal, string dataSource, string openMode, string pw, string opw)
        {
            string password = pw;
            int ctr = 0;
            bool ok = false;
            retVal = 0;
            VistaDBConnection vdbConnection = null;
            while (ctr < iRetryMaxTimes)
            {
                try
                {
                    // The data source is wrapped in single quotes, so a path holding a quote must
                    // arrive already doubled. The password clause is added only when pw has
                    // non-blank text.
                    string connString = "Data Source = '" + dataSource.ToString()
                                        + "'; Open Mode = " + openMode.ToString()
                                        + (password.ToString().Trim().Length > 0 ? "; Password = " + password : "");
                    vdbConnection = new VistaDBConnection(connString);
                }
                catch (Exception exc)
                {
                    TraceWrite(exc);
                    if (vdbConnection != null)
                        vdbConnection.Dispose();
                    vdbConnection = null;
                    retVal = -98;
                    return vdbConnection;
                }
                try
                {
                    vdbConnection.Open();
                    ok = true;
                }
                catch (VistaDBException exc)
                {
                    vdbConnection.Dispose();
                    vdbConnection = null;
                    // Only a message containing this text counts as busy. ctr rises and the loop
                    // retries after a pause, so ten busy failures end the loop with ok still
                    // false.
                    if (exc.Message.Contains("used by another process"))
                    {
                        ctr++;
                        System.Threading.Thread.Sleep(iRetryInterval);
                    }
                    else
                    {
                        TraceWrite(exc);
                        retVal = exc.ErrorId;
                        return vdbConnection;
                    }
                    continue;
                }
                // Reached only after Open succeeds.
                break;
            }
            if (!ok)
            {
                // retries used up; make one last attempt
                try
                {
                    string connString = "Data Source = '" + dataSource.ToString()
                                        + "'; Open Mode = " + openMode.ToString()
                                        + (password.ToString().Trim().Length > 0 ? "; Password = " + password : "");
                    vdbConnection = new VistaDBConnection(connString);
                }
                catch (Exception exc)
                {
                    TraceWrite(exc);
                    if (vdbConnection != null)
                        vdbConnection.Dispose();
                    vdbConnection = null;
                    retVal = -98;
                    return vdbConnection;
                }

                // In this final attempt any failure, busy or not, is returned at once.
                try
                {
                    vdbConnection.Open();
                    ok = true;
                }
                catch (VistaDBException exc)
                {
                    vdbConnection.Dispose();
                    vdbConnection = null;
                    TraceWrite(exc);
                    retVal = exc.ErrorId;
                    return vdbConnection;
                }
            }
            return vdbConnection;
        }

        /// <summary>
        /// Fills dsToLoad with the tables named in sTables, or with every table listed in the
        /// file's schema when sTables[0] is null. Returns -1 when sFile does not exist, the OpenVDB
        /// code when opening fails, a VistaDB ErrorId, -99 for other errors, and 0 on success.
        /// Loaded tables have their changes accepted, so a later Update sends only new edits.
        /// </summary>
        public int LoadVDBtoDS(DataSet dsToLoad, string sFile, string[] sTables)
        {
            int retVal = 0;
            if (!File.Exists(sFile.ToString()))
                return -1;

            // OpenVDB wraps the path in single quotes, so each quote is doubled: a'b.dat becomes
            // a''b.dat. The existence check above runs on the unescaped path.
            if (sFile.Contains("'"))
            {
                // need to escape to retain
                sFile = sFile.Replace("'", "''");
            }
            int rv = 0;
            // key01 serves as the password.
            VistaDBConnection vdbConnection = OpenVDB(ref rv, sFile, "ExclusiveReadWrite", key01, key01);
            if (rv != 0)
            {
                if (vdbConnection != null && vdbConnection.State != ConnectionState.Closed)
                {
                    vdbConnection.Close();
                    vdbConnection.Dispose();
                }
                vdbConnection = null;
                return rv;
            }
            try
            {
                DataTable dt = new DataTable();
                using (VistaDBCommand vdbCmd = vdbConnection.CreateCommand())
                {
                    // Rows with typeid 1 supply each table's name and objectId.
                    vdbCmd.CommandText = "SELECT * from [database schema] where typeid = 1";

                    using (VistaDBDataReader vdbreader = vdbCmd.ExecuteReader())
                    {
                        if (vdbreader != null && vdbreader.HasRows)
                        {
                            dt.Load(vdbreader);
                        }
                        vdbreader.Close();
                    }
                }
                foreach (DataRow row in dt.Rows)
                {
                    string tName = row["name"].ToString().Trim();
                    bool bLoad = false;
                    // Names are trimmed and compared case-sensitively, and null entries in sTables
                    // are skipped.
                    if (sTables[0] == null)
                    {
                        bLoad = true;
                    }
                    else
                    {
                        foreach (string sTName in sTables)
                        {
                            if (sTName != null && sTName.Trim() == tName)
                            {
                                bLoad = true;
                                break;
                            }
                        }
                    }
                    if (bLoad)
                    {
                        // A table already in the DataSet keeps its schema and defaults, and only
                        // has its rows replaced.
                        bool bAddSchema = !dsToLoad.Tables.Contains(tName.ToString());

                        string tableId = row["objectId"].ToString();
                        using (VistaDBDataAdapter adapter = new VistaDBDataAdapter("SELECT * FROM " + tName.ToString(), vdbConnection))
                        {
                            if (bAddSchema)
                            {
                                // not loaded before; just fillschema and then add column default values
                                // load column default values
                                adapter.FillSchema(dsToLoad, SchemaType.Source, tName);

                                var scriptDataTable = new DataTable();
                                using (VistaDBCommand vdbCmd = vdbConnection.CreateCommand())
                                {
                                    // Rows with typeid 5, linked to this table by
                                    // foreignReference, give a column name and its scriptValue,
                                    // which becomes that column's default.
                                    vdbCmd.CommandText = "SELECT * from [database schema] where typeid = 5 and foreignReference = " + tableId;
                                    using (VistaDBDataReader vdbreader = vdbCmd.ExecuteReader())
                                    {
                                        if (vdbreader != null && vdbreader.HasRows)
                                        {
                                            scriptDataTable.Load(vdbreader);
                                        }
                                        vdbreader.Close();
                                    }
                                }
                                foreach (var scriptDataRow in scriptDataTable.Rows)
                                {
                                    var scriptDataRowDef = (DataRow)scriptDataRow;
                                    string sDef = scriptDataRowDef["scriptValue"].ToString().Trim();
                                    // A value quoted at both ends loses its outer quotes: a
                                    // scriptValue of 'abc' becomes abc, while 0 stays 0.
                                    if (sDef.Substring(0, 1) == "'" && sDef.Substring(sDef.Length - 1, 1) == "'")
                                    {
                                        sDef = sDef.Substring(1, sDef.Length - 2);
                                    }
                                    dsToLoad.Tables[tName].Columns[scriptDataRowDef["name"].ToString().Trim()].DefaultValue = sDef;
                                }
                            }
                            else
                            {
                                // already loaded before; clear the data
                                dsToLoad.Tables[tName.ToString()].Rows.Clear();
                            }
                            adapter.Fill(dsToLoad, tName);
                            // Marking the filled rows unchanged means Update writes only rows
                            // edited after this load.
                            dsToLoad.Tables[tName.ToString()].AcceptChanges();
                        }
                    }
                }
                retVal = 0;
                dt.Dispose();
                dt = null;
                // Setting the connection to null here makes the cleanup below run only after an
                // exception.
                vdbConnection.Close();
                vdbConnection.Dispose();
                vdbConnection = null;
            }
            catch (VistaDBException exc)
            {
                TraceWrite(exc);
                retVal = exc.ErrorId;
            }
            catch (Exception exc1)
            {
                TraceWrite(exc1);
                retVal = -99;
            }
            if (vdbConnection != null)
            {
                if (vdbConnection.State != ConnectionState.Closed)
                {
                    vdbConnection.Close();
                }
                vdbConnection.Dispose();
                vdbConnection = null;
            }

            return retVal;
        }
    }
}
