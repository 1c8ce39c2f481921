/*
 * Moves data between a VistaDB database file and an ADO.NET DataSet. Update and AddTablefromDS
 * open the file through vdbDataLayer.OpenVDB in ExclusiveReadWrite mode with passwords the caller
 * passes in. They write the held data set's tables through adapters whose commands come from a
 * command builder, and they return 0, the open code, a VistaDB ErrorId or -99. LoadVDBtoDS works
 * the other way: it opens the file with this class's own OpenVDB retry loop, reads the table list
 * from the schema table and fills a DataSet the caller passes in. TraceWrite appends error details
 * to a log file and is used by OpenVDB and LoadVDBtoDS.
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
    /// <summary>
    /// Writes a data set's changes to one or more tables, or drops and rebuilds a table from it;
    /// LoadVDBtoDS loads tables with the IR password read from updateInf.dll (key01).
    /// The instance owns the data set: Dispose(true) disposes it, so callers must not use it
    /// afterwards.
    /// </summary>
    public class UpdateIndexedTable : IDisposable
    {
        /// <summary>
        /// Database path; Update and AddTablefromDS overwrite it with its quote-escaped form.
        /// </summary>
        private String _sFile;
        private DataSet _ds;
        /// <summary>
        /// Table currently being written. Update's loop sets it, or AddTablefromDS sets it from the
        /// first name while it is still null.
        /// </summary>
        private String _tableName;
        private bool disposed = false;
        /// <summary>
        /// Table names that Update processes in array order; the single-name constructor fills the
        /// one slot.
        /// </summary>
        private string[] _tableNames = new string[1];
        /// <summary>
        /// Position in _tableNames of the next table Update writes. It is an instance field, so it
        /// keeps its value after Update returns.
        /// </summary>
        private int tblIndex = 0;
        /// <summary>
        /// OpenVDB tries to open up to this many times while the file is reported busy, sleeping
        /// iRetryInterval milliseconds after each try, and then makes one last attempt.
        /// </summary>
        private int iRetryMaxTimes = 10;
        private int iRetryInterval = 200;
        /// <summary>
        /// Password that LoadVDBtoDS passes to OpenVDB for both password arguments; LoadKey
        /// overwrites it when Unload succeeds.
        /// </summary>
        public string key01 = "";

        #region Constructor

        /// <summary>
        /// Keeps a reference to the data set and wraps the single name in the one-slot array, so
        /// Update loops over it like a list.
        /// </summary>
        public UpdateIndexedTable(String sFile, DataSet ds, String TableName)
        {
            _sFile = sFile;
            _ds = ds;
            _tableNames[0] = TableName;
        }
        
        /// <summary>
        /// Stores the caller's array itself, not a copy. With an empty array, Update fails on the
        /// first index and returns -99.
        /// </summary>
        public UpdateIndexedTable(String sFile, DataSet ds, string[] TableNames)
        {
            _sFile = sFile;
            _ds = ds;
            _tableNames = TableNames;
        }
        
        #endregion Constructor

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The data set is disposed only when called through Dispose(); the finalizer passes false
        /// and touches no other managed object. The disposed flag makes repeat calls do nothing.
        /// </summary>
        void Dispose(Boolean disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (_ds != null) { _ds.Dispose(); }
                }

                disposed = true;
            }
        }

        ~UpdateIndexedTable()
        {
            Dispose(false);
        }

        #region Class Methods

        /// <summary>
        /// Opens the file once and writes each named table in turn. The first failure closes the
        /// connection and returns its code, and the remaining tables are not written. No
        /// transaction is opened here, so tables written before a failure keep their changes.
        /// </summary>
        public int Update(string pwCurr, string pwOld)
        {
            int iRet = 0;
            // Doubles each single quote in the path, so a'b.vdb becomes a''b.vdb.
            if (_sFile.Contains("'"))
            { _sFile = _sFile.Replace("'", "''"); }

            VistaDBConnection CNN = vdbDataLayer.OpenVDB(ref iRet, _sFile, "ExclusiveReadWrite", pwCurr, pwOld);

            // A nonzero code means the open failed; any connection object that came back is closed
            // and disposed before the code is returned.
            if (iRet != 0)
            {
                if (CNN != null)
                {
                    if (CNN.State != ConnectionState.Closed)
                    {
                        CNN.Close();
                    }

                    CNN.Dispose();
                    CNN = null;
                }

                return iRet;
            }

            while (true)
            {
                try
                {
                    // tblIndex advances only after a table is written, so after an exception it
                    // still points at the table that failed.
                    _tableName = _tableNames[tblIndex];
                    // Before StartupData is written, its schema is checked and ItemData is widened
                    // to 300 unless it already has that size.
                    if (_tableName == "StartupData")
                    {
                        using (VistaDBCommand VDBC = new VistaDBCommand())
                        {
                            bool bfound = false;
                            VDBC.Connection = CNN;
                            VDBC.CommandText = "Select * from StartupData";
                            // With KeyInfo the reader supplies a schema table with one row per
                            // column, holding ColumnName and ColumnSize. The (int) cast needs
                            // ColumnSize to be stored as an int.
                            using (VistaDBDataReader vdbdr = VDBC.ExecuteReader(CommandBehavior.KeyInfo))
                            {
                                DataTable DT = vdbdr.GetSchemaTable();
                                foreach (DataRow row in DT.Rows)
                                {
                                    if (row["ColumnName"].ToString() == "ItemData" && ((int)row["ColumnSize"]) == 300)
                                    { bfound = true; break; }
                                }
                            }

                            // Example: if ItemData is reported 100 wide, bfound stays false and
                            // the ALTER runs; at 300 no ALTER is sent.
                            if(!bfound)
                            {
                                //Change ItemData column to 300
                                VDBC.CommandText = ("alter table StartupData alter column ItemData varchar(300);");
                                VDBC.ExecuteNonQuery();
                            }
                        }
                    }

                    // The command builder derives insert, update and delete commands from the
                    // select. DataAdapter.Update then sends Added rows as inserts, Modified rows
                    // as updates and Deleted rows as deletes, and skips Unchanged rows. _ds must
                    // contain a table with this same name.
                    using (VistaDBDataAdapter VDBDA = new VistaDBDataAdapter("select * from " + _tableName, CNN))
                    {
                        using (VistaDBCommandBuilder vcb = new VistaDBCommandBuilder(VDBDA))
                        {
                            VDBDA.InsertCommand = vcb.GetInsertCommand();
                            VDBDA.UpdateCommand = vcb.GetUpdateCommand();
                            VDBDA.DeleteCommand = vcb.GetDeleteCommand();
                            VDBDA.Update(_ds, _tableName);
                        }
                    }

                    // After the last table the connection is closed here and the loop ends; the
                    // code after the loop disposes it.
                    tblIndex = tblIndex + 1;
                    if (tblIndex >= _tableNames.Length)
                    {
                        CNN.Close();
                        break;
                    }
                }
                catch (VistaDB.Diagnostic.VistaDBException vex)
                {
                    // VistaDB errors return their ErrorId and any other exception returns -99.
                    // Both paths close and dispose the connection first.
                    Trace.Write("FileNewAddInfoTbls:  " + vex.ErrorId + "\n\nMessage:  " + vex.Message + "\n\nStack:  " + vex.StackTrace);
                    vdbDataLayer.TraceWrite(vex);

                    if (CNN.State != ConnectionState.Closed)
                    {
                        CNN.Close();
                    }

                    CNN.Dispose();
                    CNN = null;

                    return vex.ErrorId;
                }
                catch (Exception ex)
                {
                    Trace.Write("FileNewAddInfoTbls:  " + ex.Message + "\n\nStack:  " + ex.StackTrace);
                    vdbDataLayer.TraceWrite(ex);

                    if (CNN.State != ConnectionState.Closed)
                    {
                        CNN.Close();
                    }

                    CNN.Dispose();
                    CNN = null;

                    return -99;
                }
            }//while

            if (CNN.State != ConnectionState.Closed)
            {
                CNN.Close();
            }

            CNN.Dispose();
            CNN = null;

            return 0;
        }

        /// <summary>
        /// Replaces the database table with one built from the data set table of the same name. It
        /// builds CREATE TABLE text from the column types and the longest string values, drops the
        /// existing table, creates the new one and inserts the rows. double maps to float, Int32 to
        /// Int, and string to varChar or Text; each of these columns is NOT NULL, ENCRYPTED and
        /// given a default.
        /// </summary>
        public int AddTablefromDS(string pwCurr, string pwOld)
        {
            int iRet = 0;
            if (_sFile.Contains("'"))
            { _sFile = _sFile.Replace("'", "''"); }
            
            VistaDBConnection CNN = vdbDataLayer.OpenVDB(ref iRet, _sFile, "ExclusiveReadWrite", pwCurr, pwOld);

            if (iRet != 0)
            {
                if (CNN.State != ConnectionState.Closed)
                {
                    CNN.Close();
                }

                CNN.Dispose();
                CNN = null;

                return iRet;
            }
            
            try
            {
                // CREATE TABLE
                StringBuilder sb = new StringBuilder();
                // Falls back to the first name only while _tableName is unset. After Update has
                // run, it still holds the last table Update reached.
                if (_tableName == null)
                { _tableName = _tableNames[0]; }
                sb.Append("create table " + _tableName + "(");
                foreach (DataColumn Col in _ds.Tables[_tableName].Columns)
                {
                    sb.Append(Col.ColumnName + " ");

                    if (Col.DataType == typeof(double))
                    {
                        sb.Append("float NOT NULL ENCRYPTED DEFAULT '0',");
                        continue;
                    }

                    if (Col.DataType == typeof(Int32))
                    {
                        sb.Append("Int NOT NULL ENCRYPTED DEFAULT '0',");
                        continue;
                    }

                    if (Col.DataType == typeof(string))
                    {
                        // cnt ends as the longest string length found in this column over all
                        // rows.
                        int cnt = 0;
                        foreach (DataRow row in _ds.Tables[_tableName].Rows)
                        {
                            if (row[Col.ColumnName].ToString().Length > cnt)
                            {
                                cnt = row[Col.ColumnName].ToString().Length;
                            }
                        }

                        // Examples: a longest value of 120 characters gives varChar(120); no rows
                        // or only empty values give varChar(50); 9000 characters is over 8192 and
                        // gives Text.
                        if (cnt <= 8192)
                        {
                            sb.Append("varChar(" + (cnt == 0 ? 50 : cnt).ToString() + ") NOT NULL ENCRYPTED DEFAULT '''''',");
                        }
                        else
                        {
                            sb.Append("Text NOT NULL ENCRYPTED DEFAULT '''''',");
                        }

                        continue;
                    }
                }

                // Cuts the trailing comma and closes the list, so "create table T(A float …,B Int
                // …," becomes "create table T(A float …,B Int …);". The drop, create and insert
                // steps then run in that order on the same connection.
                string txt = sb.ToString().Substring(0, sb.Length - 1) + ");";

                //drop existing table
                using (VistaDBCommand cmd = new VistaDBCommand("drop table " + _tableName, CNN))
                { cmd.ExecuteNonQuery(); }

                // Create new table
                using (VistaDBCommand cmd = new VistaDBCommand(txt, CNN))
                    cmd.ExecuteNonQuery();

                //Update new table
                using (VistaDBDataAdapter VDBDA = new VistaDBDataAdapter("select * from " + _tableName, CNN))
                {
                    using (VistaDBCommandBuilder vcb = new VistaDBCommandBuilder(VDBDA))
                    {
                        // Only an insert command is built, because the new table starts empty and
                        // each Added row is sent as an insert. Rows in the Unchanged state, such
                        // as rows just loaded by LoadVDBtoDS, are not sent.
                        VDBDA.InsertCommand = vcb.GetInsertCommand();
                        VDBDA.Update(_ds, _tableName);
                    }
                }

                // On success the connection is closed here and disposed after the try block.
                CNN.Close();
            }
            catch (VistaDB.Diagnostic.VistaDBException vex)
            {
                // Any step can fail, including the drop, and the failure returns ErrorId or -99. A
                // failure in create or insert happens after the drop has already run.
                Trace.Write("FileNewAddInfoTbls:  " + vex.ErrorId + "\n\nMessage:  " + vex.Message + "\n\nStack:  " + vex.StackTrace);
                vdbDataLayer.TraceWrite(vex);

                if (CNN.State != ConnectionState.Closed)
                {
                    CNN.Close();
                }

                CNN.Dispose();
                CNN = null;

                return vex.ErrorId;
            }
            catch (Exception ex)
            {
                Trace.Write("FileNewAddInfoTbls:  " + ex.Message + "\n\nStack:  " + ex.StackTrace);
                vdbDataLayer.TraceWrite(ex);

                if (CNN.State != ConnectionState.Closed)
                {
                    CNN.Close();
                }

                CNN.Dispose();
                CNN = null;

                return -99;
            }

            if (CNN.State != ConnectionState.Closed)
            {
                CNN.Close();
            }

            CNN.Dispose();
            CNN = null;

            return 0;
        }
        
        #endregion Class Methods

        /// <summary>
        /// Reads key01 from updateInf.dll. key01 is set only when Unload succeeds. Otherwise it
        /// stays empty and a message is printed, but the caller goes on, so later opens carry no
        /// Password clause. LoadVDBtoDS calls it first, so constructing the class for Update alone
        /// reads nothing.
        /// </summary>
        private void LoadKey()
        {
            SerialLoaderRO slRO = new SerialLoaderRO();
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

        /// <summary>
        /// Builds one block per exception with the assembly name and version, local time, data,
        /// message, inner exception, stack, target site and source. It appends the block to an
        /// error log under the common application data folder and also writes the message to Trace.
        /// It returns "Ok", or the text of whatever stopped the logging, such as a missing folder,
        /// so logging failures are returned rather than thrown.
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
        /// Returns an open connection with retVal 0, or null with retVal set: -98 when the
        /// connection object can't be built, or the VistaDB ErrorId when opening fails. Only an
        /// open error whose message contains "used by another process" is retried. The caller owns
        /// the returned connection and must close and dispose it.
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
                    // Example: path C:\d\a.vdb, mode ExclusiveReadWrite and password p give "Data
                    // Source = 'C:\d\a.vdb'; Open Mode = ExclusiveReadWrite; Password = p". A
                    // blank or whitespace-only password leaves out the Password part. A null
                    // password, path or mode throws inside this try and ends as -98.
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
                    // The failed connection is disposed and a new one is built on the next pass.
                    // With the defaults, ten busy attempts sleep 200 ms each, about 2 seconds in
                    // all, before the final attempt below.
                    vdbConnection.Dispose();
                    vdbConnection = null;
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
                // Reached only after a successful Open, which leaves the loop with ok set.
                break;
            }
            // The last attempt gets no retry: any open error, busy or not, is returned as its
            // ErrorId.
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
        /// Fills dsToLoad from the file. It returns -1 if the file doesn't exist, the open code if
        /// opening fails, a VistaDB ErrorId or -99 for later errors, and 0 on success. sTables
        /// picks tables by name; if its first element is null, every table in the schema list is
        /// loaded. LoadKey runs before the existence check.
        /// </summary>
        public int LoadVDBtoDS(DataSet dsToLoad, string sFile, string[] sTables)
        {
            int retVal = 0;
            LoadKey();
            if (!File.Exists(sFile.ToString()))
                return -1;

            if (sFile.Contains("'"))
            {
                // need to escape to retain
                sFile = sFile.Replace("'", "''");
            }
            int rv = 0;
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
                    // Schema rows with typeid 1 are read as the table list; their name and
                    // objectId columns are used below.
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
                    // Names are compared after trimming both sides; null entries after the first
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
                        // A table not yet in dsToLoad gets its schema and column defaults. A table
                        // already there keeps its columns and only has its rows replaced.
                        bool bAddSchema = !dsToLoad.Tables.Contains(tName.ToString());

                        string tableId = row["objectId"].ToString();
                        using (VistaDBDataAdapter adapter = new VistaDBDataAdapter("SELECT * FROM " + tName.ToString(), vdbConnection))
                        {
                            if (bAddSchema)
                            {
                                // not loaded before; just fillschema and then add column default values
                                // load column default values
                                adapter.FillSchema(dsToLoad, SchemaType.Source, tName);

                                // FillSchema with SchemaType.Source has already created the
                                // DataTable from the file's columns and keys. Next, the schema
                                // rows with typeid 5 whose foreignReference equals this table's
                                // objectId are read; each gives a column name and a scriptValue,
                                // which becomes that column's DefaultValue.
                                var scriptDataTable = new DataTable();
                                using (VistaDBCommand vdbCmd = vdbConnection.CreateCommand())
                                {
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
                                    // Strips one pair of surrounding single quotes: 'abc' becomes
                                    // abc, while 0 stays 0. The result is assigned as a string.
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
                            // Fill loads the rows, and AcceptChanges marks every row Unchanged, so
                            // a later adapter Update writes nothing for them until they are
                            // edited.
                            adapter.Fill(dsToLoad, tName);
                            dsToLoad.Tables[tName.ToString()].AcceptChanges();
                        }
                    }
                }
                // On success the connection is closed, disposed and nulled here, so the cleanup
                // after the catches runs only on error paths.
                retVal = 0;
                dt.Dispose();
                dt = null;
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
            // Cleanup for error paths: closes and disposes a connection that an exception left
            // open.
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
    }//class
}
