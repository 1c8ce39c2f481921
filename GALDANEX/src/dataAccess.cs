/*
 * Wraps a VistaDB file database in static helpers: most calls take the file path from a connection
 * string and open a fresh connection through OpenVDB, which retries while the file is locked,
 * packs it on one error and reports failures through retVal. Reads fill DataSets with SELECT *;
 * saves write a DataSet's pending row changes inside a transaction, either with adapter-built
 * commands or with hand-built parameterized commands keyed on columns that getKeysFromSchema loads
 * into TableKeys. Errors mostly come back as text in a ref msg rather than as exceptions, so
 * callers test msg for emptiness. The connection string, password, TableKeys and the
 * open-transaction table are static and shared by every caller.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using FpSpread = FarPoint.Win.Spread;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using System.Threading;
using VistaDB;
using VistaDB.DDA;
using VistaDB.Diagnostic;
using VistaDB.Provider;

namespace GALDANEX
{
    public class dataAccess
    {
        /// <summary>
        /// Connection string used by the helpers that take none (getVDBConnection, loadData,
        /// getKeysFromSchema and the keyed saveData); only its "Data Source=" part is read.
        /// </summary>
        public static string connString;
        /// <summary>
        /// Result code of the last OpenVDB call made through this class: 0 on success, otherwise a
        /// negative code or a VistaDB error id; shared by all callers.
        /// </summary>
        public static int retVal;
        /// <summary>
        /// Database password, set through pw and passed to OpenVDB and packDB; when blank, no
        /// password is put in the connection string.
        /// </summary>
        private static string pInfo = "";
        private static string crpw;

        /// <summary>
        /// Maps a table name to its array of key column names; filled by getKeysFromSchema and read
        /// by getKeysFromMemory.
        /// </summary>
        public static Hashtable TableKeys = new Hashtable();

        /// <summary>
        /// Open transactions by caller-chosen id, from beginTran until commitTran or rollbackTran
        /// removes them; each one holds its own open connection.
        /// </summary>
        private static Hashtable HT = new Hashtable();

        /// <summary>
        /// With 750 ms between tries, 40 retries on a locked file wait about 30 seconds before
        /// OpenVDB makes its last attempt.
        /// </summary>
        private static int iRetryMaxTimes = 40;
        private static int iRetryInterval = 750;

        public dataAccess()
        {
        }

        public static string pw
        {
            get { return pInfo; }
            set { pInfo = value; }
        }

        /// <summary>
        /// Opens a dedicated connection and stores its transaction under tranId; the connection
        /// stays open until commitTran or rollbackTran. A duplicate id makes Add throw and the
        /// message lands in msg. A failed open ends the same way, because OpenVDB returns null and
        /// BeginTransaction then throws.
        /// </summary>
        public static void beginTran(string tranId, string sConn, ref string msg)
        {
            try
            {
                VistaDBConnection oConn = OpenVDB(ref retVal, GetDataSourceFromConnString(sConn), "ExclusiveReadWrite", pInfo);
                VistaDBTransaction tn = oConn.BeginTransaction(IsolationLevel.ReadCommitted);

                HT.Add(tranId, tn);
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
        }

        /// <summary>
        /// Rolls back the stored transaction, then closes and disposes its connection. The finally
        /// removes the id even when something fails, so the id can be reused. An unknown id yields
        /// a null entry, Rollback throws, and the message goes to msg.
        /// </summary>
        public static void rollbackTran(string tranId, ref string msg)
        {
            try
            {
                VistaDBTransaction tn = (VistaDBTransaction)HT[tranId];

                tn.Rollback();

                tn.Connection.Close();
                tn.Connection.Dispose();
                tn.Dispose();
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            finally
            {
                HT.Remove(tranId);
            }
        }

        /// <summary>
        /// Mirror of rollbackTran with Commit: on success the connection is closed and disposed. A
        /// failed commit leaves its error in msg but still drops the id from the table.
        /// </summary>
        public static void commitTran(string tranId, ref string msg)
        {
            try
            {
                VistaDBTransaction tn = (VistaDBTransaction)HT[tranId];

                tn.Commit();

                tn.Connection.Close();
                tn.Connection.Dispose();
                tn.Dispose();
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            finally
            {
                HT.Remove(tranId);
            }
        }

        public static string test()
        {
            return "OK";
        }

        /// <summary>
        /// Opens a new connection for each call and fills a new DataSet with the results of sql. An
        /// exception returns null with its message in msg. A connection that cannot be opened also
        /// returns null but leaves msg empty, so the reason is only in retVal.
        /// </summary>
        public static DataSet getDataSet(string sql, string sConn, ref string msg)
        {
            msg = "";
            VistaDBConnection oConn = null;
            VistaDBDataAdapter da = null;
            DataSet ds = null;

            try
            {
                oConn = OpenVDB(ref retVal, GetDataSourceFromConnString(sConn), "ExclusiveReadWrite", pInfo);

                if (oConn == null) return null;
                da = new VistaDBDataAdapter(sql, oConn);
                if (da == null) return null;
                ds = new DataSet();
                if (ds == null)
                {
                    return null;
                }

                da.Fill(ds);
                oConn.Close();

                return ds;
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                return null;
            }
            finally
            {
                // Closes the connection on the exception path; on success it is already closed.
                if (!(oConn is null))
                {
                    if (oConn.State != ConnectionState.Closed) oConn.Close();
                }
            }
        }

        /// <summary>
        /// Runs on the caller's connection and never closes it, so several reads can share one open
        /// connection.
        /// </summary>
        public static DataSet getDataSetFromConn(string sql, VistaDBConnection Conn, ref string msg)
        {
            msg = "";
            VistaDBDataAdapter da = null;
            DataSet ds = null;

            try
            {
                if (Conn == null) return null;
                da = new VistaDBDataAdapter(sql, Conn);
                if (da == null) return null;
                ds = new DataSet();
                if (ds == null)
                {
                    return null;
                }

                da.Fill(ds);

                return ds;
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Opens a connection to the file named in connString with the stored password and hands
        /// ownership to the caller, who releases it with CloseVDBConnection.
        /// </summary>
        public static VistaDBConnection getVDBConnection(ref string msg)
        {
            VistaDBConnection OpenVDB_Conn = null;
            try
            {
                // Create the connection for update.
                OpenVDB_Conn = dataAccess.OpenVDB(ref retVal,
                                GetDataSourceFromConnString(connString), "ExclusiveReadWrite", pInfo);
                if (OpenVDB_Conn == null)
                {
                    msg = "getVdbConnection() could not open database connection.";
                    return null;
                }
                return OpenVDB_Conn;
            }
            catch (Exception ex)
            {
                msg = "getVdbConnection() could not open database connection : " + ex.Message;
                return null;
            }
        }

        public static void CloseVDBConnection(VistaDBConnection Conn)
        {
            if (Conn != null && Conn.State != ConnectionState.Closed) Conn.Close();
        }

        /// <summary>
        /// The using blocks dispose the command and connection even when the statement throws; the
        /// exception text is returned in msg.
        /// </summary>
        public static void ExecuteNonQuery(string sql, string sConn, ref string msg)
        {
            try
            {
                msg = "";
                using (VistaDBConnection oConn = OpenVDB(ref retVal, GetDataSourceFromConnString(sConn), "ExclusiveReadWrite", pInfo))
                {
                    using (VistaDBCommand ocmd = new VistaDBCommand(sql, oConn))
                    {
                        ocmd.ExecuteNonQuery();
                        oConn.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
        }

        /// <summary>
        /// Returns the first column of the first row as text, or null with msg set on failure. A
        /// database NULL comes back as "" because DBNull.ToString() is empty. With no row at all,
        /// ExecuteScalar returns null, ToString throws, and the caller gets null plus a message.
        /// </summary>
        public static string ExecuteScalar(string sql, string sConn, ref string msg)
        {
            string retVal = null;
            try
            {
                msg = "";
                // The local retVal hides the static field, so the static one is named in full to
                // receive OpenVDB's result code.
                using (VistaDBConnection oConn = OpenVDB(ref GALDANEX.dataAccess.retVal, GetDataSourceFromConnString(sConn), "ExclusiveReadWrite", GALDANEX.dataAccess.pInfo))
                {
                    using (VistaDBCommand ocmd = new VistaDBCommand(sql, oConn))
                    {
                        retVal = ocmd.ExecuteScalar().ToString();
                        oConn.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                msg = ex.Message;
            }
            return retVal;
        }

        /// <summary>
        /// Reads the whole table through connString. If ds already has a table of that name,
        /// copyData replaces its rows and the existing table object and schema are kept; otherwise
        /// the fetched table is moved into ds. A failed read makes getDataSet return null, the
        /// Tables access throws, and the error is appended to msg.
        /// </summary>
        public static void loadData(ref string msg, ref DataSet ds, string tableName)
        {
            string sqlString = "SELECT * FROM [" + tableName + "];";

            try
            {
                DataTable tbl = getDataSet(sqlString, connString, ref msg).Tables[0];

                tbl.TableName = tableName;

                if (ds.Tables[tableName] != null)
                {
                    DataTable tblDest = ds.Tables[tableName];

                    dataAccess.copyData(ref tblDest, ref tbl);
                }
                else
                {
                    // A DataTable can belong to only one DataSet, so it must leave the DataSet
                    // that Fill created before ds.Tables.Add will accept it.
                    tbl.DataSet.Tables.Remove(tbl);
                    ds.Tables.Add(tbl);
                }

                tbl.AcceptChanges();
            }
            catch (Exception ex)
            {
                msg += "\nFailed to load table " + tableName + ":\n" + ex.Message;
            }
        }

        /// <summary>
        /// Same as loadData, but reads over the caller's open connection, which stays open.
        /// </summary>
        public static void loadDataFromConn(ref string msg, ref DataSet ds, string tableName, VistaDBConnection Conn)
        {
            string sqlString = "SELECT * FROM [" + tableName + "];";
            try
            {
                DataTable tbl = getDataSetFromConn(sqlString, Conn, ref msg).Tables[0];

                tbl.TableName = tableName;

                if (ds.Tables[tableName] != null)
                {
                    DataTable tblDest = ds.Tables[tableName];

                    dataAccess.copyData(ref tblDest, ref tbl);
                }
                else
                {
                    tbl.DataSet.Tables.Remove(tbl);
                    ds.Tables.Add(tbl);
                }

                tbl.AcceptChanges();
            }
            catch (Exception ex)
            {
                msg += "\nFailed to load table " + tableName + ":\n" + ex.Message;
            }
        }

        /// <summary>
        /// Fills TableKeys from the schema rows whose typeId is 2. The table name is the second
        /// '_'-separated part of the row's name, so "pk_Orders_1" gives "Orders". The key list is
        /// scriptValue split on ';' with trailing blanks trimmed, so "Id;Line " gives Id and Line.
        /// Returns "" on success, or the error text if the query fails.
        /// </summary>
        public static string getKeysFromSchema()
        {
            string msg = "";

            string sql = "select [name], [scriptValue] from [database schema] where [typeId] = 2";

            DataTable dt;

            try
            {
                dt = getDataSet(sql, connString, ref msg).Tables[0];
            }
            catch (Exception e)
            {
                msg = "getKeysFromSchema() failed to get database keys: " + e.Message;
                return msg;
            }

            string[] strArrNameParts;
            string tblName;
            string[] strArrkeys;
            string[] strArrkeysTrimmed;

            foreach (DataRow row in dt.Rows)
            {
                string idxName = row["name"].ToString();
                strArrNameParts = idxName.Split(new char[] { '_' });
                tblName = strArrNameParts[1].ToString().Trim();

                string idxKeys = row["scriptValue"].ToString();
                strArrkeys = idxKeys.Split(new char[] { ';' });

                //trim trailing spaces on all keys
                strArrkeysTrimmed = (string[])strArrkeys.Clone();
                for (int i = 0; i < strArrkeys.Length; ++i)
                {
                    strArrkeysTrimmed[i] = strArrkeys[i].ToString().TrimEnd();
                }

                // A later schema row for the same table replaces the earlier key list.
                TableKeys[tblName] = strArrkeysTrimmed;
            }

            return "";
        }

        /// <summary>
        /// Needs getKeysFromSchema to have stored keys for tableName. Each key column's .NET type
        /// is mapped to a VistaDB type in the matching slot of dataTypes. Only Int32, Double and
        /// String are handled; any other type sets msg and stops, leaving the remaining slots
        /// unset.
        /// </summary>
        public static void getKeysFromMemory(ref DataSet ds, string tableName, ref string[] keyFields, ref VistaDBType[] dataTypes, ref string msg)
        {
            DataTable tbl = ds.Tables[tableName];

            DataColumnCollection dcc = tbl.Columns;

            keyFields = (string[])TableKeys[tableName];

            dataTypes = new VistaDBType[keyFields.Length];

            DataColumn col;

            for (int i = 0; i < keyFields.Length; i++)
            {
                col = dcc[keyFields[i]];

                switch (col.DataType.ToString())
                {
                    case "System.Int32":
                        dataTypes[i] = VistaDBType.Int;
                        break;
                    case "System.Double":
                        dataTypes[i] = VistaDBType.Float;
                        break;
                    case "System.String":
                        dataTypes[i] = VistaDBType.VarChar;
                        break;
                    default:
                        msg = "unknown data type";
                        return;
                }
            }
        }

        /// <summary>
        /// Saves the pending changes of every table in ds through one connection and one
        /// transaction, using commands that VistaDBCommandBuilder derives from SELECT * on each
        /// table. The commit happens only if msg is still empty afterwards, so callers must pass in
        /// an empty msg; any earlier text forces a rollback.
        /// </summary>
        public static void saveData(ref DataSet ds, ref string msg, string connString, string PW)
        {
            string tableName = null;

            //establish an initial connection
            using (VistaDBConnection oConn = OpenVDB(ref retVal, GetDataSourceFromConnString(connString), "ExclusiveReadWrite", PW))
            {
                if (oConn == null)
                {
                    msg += "\nCould not open database connection.";
                    return;
                }

                //open a transaction at the table level
                VistaDBTransaction tn = oConn.BeginTransaction(IsolationLevel.ReadCommitted);

                int cnt = ds.Tables.Count;

                //update tables from each distinct data table of the dataset
                for (int i = 0; i < cnt; i++)
                {
                    DataTable tbl = ds.Tables[i];

                    try
                    {
                        tableName = tbl.TableName;

                        string selectSQL = "SELECT * FROM [" + tableName + "];";
                        VistaDBCommand cmd = new VistaDBCommand();
                        cmd.Connection = oConn;
                        cmd.CommandText = selectSQL;

                        using (VistaDBDataAdapter da = new VistaDBDataAdapter(cmd))
                        {
                            using (VistaDBCommandBuilder cb = new VistaDBCommandBuilder(da))
                            {
                                // Brackets let the generated statements handle table and column
                                // names that contain spaces.
                                cb.QuotePrefix = "[";
                                cb.QuoteSuffix = "]";

                                da.InsertCommand = cb.GetInsertCommand();
                                da.UpdateCommand = cb.GetUpdateCommand();
                                da.DeleteCommand = cb.GetDeleteCommand();

                                // Without this, da.Update would mark each row unchanged as soon as
                                // its statement ran, before the transaction is committed.
                                da.AcceptChangesDuringUpdate = false;
                                da.Update(tbl);

                                da.InsertCommand.Dispose();
                                da.UpdateCommand.Dispose();
                                da.DeleteCommand.Dispose();
                            }
                        }

                        // Changes are accepted only after the commit, so a rollback leaves every
                        // table's pending changes in memory.
                    }
                    catch (Exception outerException)
                    {
                        msg += "\nFailed to update table " + tableName + ":\n" + outerException.Message;
                        // The rollback happens here and is tried again below. A second rollback on
                        // a finished transaction throws, and the catch below absorbs it.
                        tn.Rollback();
                        // The first failing table stops the loop, and later tables are not
                        // attempted.
                        break;
                    }
                }

                try
                {
                    if (msg == "")
                    {
                        tn.Commit();
                        ds.AcceptChanges();
                    }
                    else
                    {
                        tn.Rollback();
                    }
                }
                catch (Exception commitException)
                {
                    // A commit error is reported only when nothing failed before it, so the first
                    // error message is the one kept.
                    if (msg == "") msg = "\nFailed to commit changes:\n" + commitException.Message;
                }
                oConn.Close();
            }
        }

        /// <summary>
        /// Saves one table with hand-built DELETE, UPDATE and INSERT commands keyed on keyFields.
        /// It reads the table's current rows into ds2 and merges the local deletions, edits and
        /// additions into it. Edits whose original key is no longer in the database become inserts.
        /// ds2 is then written in a transaction and copied back into tbl. optimistic only decides
        /// whether the transaction starts before that read or just before the write. msg must be
        /// empty on entry, because any text in it counts as a failure.
        /// </summary>
        public static void saveData(ref DataSet ds, string TableName,
               string[] keyFields, VistaDBType[] dataTypes, string selectSQL, bool optimistic, ref string msg)
        {
            DataTable tbl = ds.Tables[TableName];

            //Check to see if the key array is empty.
            //If it is then the calling method may have been called
            //from the overload; the keys are then taken from memory.

            if (keyFields == null)
                getKeysFromMemory(ref ds, TableName, ref keyFields, ref dataTypes, ref msg);

            if ((keyFields == null) || (keyFields.Length == 0) || (msg != ""))
            {
                msg = "Key Fields not supplied and could not be retrieved from the database.\nData not saved.\n" + msg;
                return;
            }

            if ((dataTypes == null) || (dataTypes.Length == 0))
            {
                msg = "Key Fields Data Types not supplied.\nData not saved.\n";
                return;
            }

            // Uses the static connString and stored password, not values passed in by the caller.
            VistaDBConnection oConn = OpenVDB(ref retVal, GetDataSourceFromConnString(connString), "ExclusiveReadWrite", pInfo);

            try
            {
                int i;
                string colName, colNameNoSpace;
                string valueList;
                VistaDBParameter param;
                VistaDBType dType;

                //establish key list for "Where Clauses" and primary key
                //of local table copy

                DataColumn[] keyColumns = new DataColumn[keyFields.Length];

                // For keys Id and Line this becomes " WHERE Id = @Id AND Line = @Line" once the
                // trailing " AND " (5 characters) is cut below.
                StringBuilder whr = new StringBuilder(" WHERE ");

                for (i = 0; i < keyFields.Length; ++i)
                {
                    whr.Append(keyFields[i] + " = @" + keyFields[i] + " AND ");
                    keyColumns[i] = tbl.Columns[keyFields[i]];
                }

                whr.Length -= 5;
                valueList = whr.ToString();

                // Gives the local table a primary key so Merge can match its rows to ds2's rows by
                // key.
                tbl.PrimaryKey = keyColumns;

                //create local select statment

                string localSQL;

                // A custom selectSQL decides which database rows are read into ds2, and so which
                // rows tbl holds after a successful save.
                if (selectSQL != null)
                {
                    localSQL = selectSQL;
                }
                else
                {
                    localSQL = "SELECT * FROM [" + TableName + "];";
                }

                //set up local extraction command
                VistaDBCommand localCmd = new VistaDBCommand();
                localCmd.Connection = oConn;
                localCmd.CommandText = localSQL;

                DataSet ds2 = new DataSet();

                //create adapter base to supply all commands:
                VistaDBDataAdapter da = new VistaDBDataAdapter(localCmd);

                //create delete command
                VistaDBCommand delCmd = new VistaDBCommand("DELETE FROM [" + TableName + "]" + valueList + ";", oConn);

                //create update command
                VistaDBCommand updCmd = new VistaDBCommand();
                updCmd.Connection = oConn;

                //create insert command
                VistaDBCommand insCmd = new VistaDBCommand();
                insCmd.Connection = oConn;

                //create the actual command strings
                StringBuilder updSql = new StringBuilder("UPDATE [" + TableName + "] SET [");
                // INSERT lists no column names, so values bind by position and tbl's columns must
                // be in the database table's column order.
                StringBuilder inSql = new StringBuilder("INSERT [" + TableName + "] VALUES(");

                //Column string sections are build together through a parameter list that
                //is formed in a loop.

                DataColumnCollection dcc = tbl.Columns;
                int columnCount = dcc.Count;
                for (i = 0; i < columnCount; ++i)
                {
                    try
                    {
                        colName = dcc[i].ColumnName;

                        // Parameter names cannot hold spaces, so a column "Unit Price" binds as
                        // @new_Unit_Price in the update and @Unit_Price in the insert.
                        colNameNoSpace = colName.Replace(" ", "_");

                        // An unsupported column type throws here, which ends the save with its
                        // message before anything is written.
                        dType = getVistaDBType(dcc[i].DataType, dcc[i].MaxLength);

                        // Update Parameters create first then add ones
                        // for the Insert Command
                        updSql.Append(colName + "] = @new_" + colNameNoSpace + " , [");
                        param = new VistaDBParameter("@new_" + colNameNoSpace, dType);
                        param.SourceColumn = colName;
                        param.SourceVersion = DataRowVersion.Current;
                        updCmd.Parameters.Add(param);

                        inSql.Append("@" + colNameNoSpace + " , ");
                        param = new VistaDBParameter("@" + colNameNoSpace, dType);
                        param.SourceColumn = colName;
                        param.SourceVersion = DataRowVersion.Default;
                        insCmd.Parameters.Add(param);
                    }
                    catch (Exception se)
                    {
                        msg = se.Message;
                        return;
                    }
                }

                // Cutting 4 characters removes the trailing " , [", so "SET [A] = @new_A , [B] =
                // @new_B , [" ends at "@new_B" before the WHERE clause is appended.
                updSql.Length -= 4;
                updSql.Append(valueList + ";");
                localSQL = updSql.ToString();
                updCmd.CommandText = localSQL;

                // Cutting 3 characters drops the trailing " , " before the value list is closed.
                inSql.Length -= 3;
                inSql.Append(");");
                localSQL = inSql.ToString();
                insCmd.CommandText = localSQL;

                //Add keyfield parameters for the Delete Command
                //and the update command.

                for (i = 0; i < keyFields.Length; ++i)
                {
                    try
                    {
                        colName = keyFields[i];

                        DataColumn dc = tbl.Columns[colName];

                        dType = getVistaDBType(dc.DataType, dc.MaxLength);

                        param = new VistaDBParameter("@" + colName, dType);
                        param.SourceColumn = colName;
                        param.SourceVersion = DataRowVersion.Default;
                        delCmd.Parameters.Add(param);

                        // The key parameters are added after the @new_ parameters. The WHERE
                        // clause binds to the Original key values, so editing a key column
                        // locally updates the row that had the old key.
                        param = new VistaDBParameter("@" + colName, dType);
                        param.SourceColumn = colName;
                        param.SourceVersion = DataRowVersion.Original;
                        updCmd.Parameters.Add(param);
                    }
                    catch (Exception se)
                    {
                        msg = se.Message;
                        return;
                    }
                }

                da.DeleteCommand = delCmd;
                da.InsertCommand = insCmd;
                da.UpdateCommand = updCmd;

                VistaDBTransaction tn = null;
                // In pessimistic mode the transaction starts before ds2 is read; in optimistic
                // mode it waits until just before the write.
                if (!(optimistic))
                {
                    tn = oConn.BeginTransaction(IsolationLevel.ReadCommitted);
                }

                //Create an original copy to use as a cross-reference
                //from the retrieved file's that we had modified.
                da.Fill(ds2);

                //Set the Primary Key on our temporary data set.
                keyColumns = new DataColumn[keyFields.Length];

                for (i = 0; i < keyFields.Length; ++i)
                {
                    keyColumns[i] = ds2.Tables[0].Columns[keyFields[i]];
                }

                // With the key set, the second Fill below refreshes rows already in ds2 by key
                // instead of appending duplicates. Fill names its table "Table", and tbl is
                // renamed to match so Merge puts tbl's rows into that table. The original name is
                // restored at both exits after the write.
                ds2.Tables[0].PrimaryKey = keyColumns;

                // set the passed in datatable to "Table" for the merge
                // Merge has issues if the 2 datatables are the same 
                tbl.TableName = "Table";

                //Fill the Data set.
                da.Fill(ds2);

                // Deleted rows are merged first so their deleted state carries into ds2, and
                // da.Update then issues DELETEs for them.
                DataRow[] drs;

                //Create a deleted copy ...
                drs = tbl.Select(null, null, DataViewRowState.Deleted);

                //... and merge it to the dataset to
                //update the original copy.

                ds2.Merge(drs, false, MissingSchemaAction.AddWithKey);

                //worry about the optimistic concurrancy:

                //Check all the modified rows and check their key
                //field values against our original dataset:

                drs = tbl.Select(null, null, DataViewRowState.ModifiedCurrent);

                // For each edited row, its Original key values are searched for in ds2. If there
                // is no match, the row becomes an insert: AcceptChanges turns its current values
                // into its originals and SetAdded marks it Added.
                for (int v = 0; v < drs.Length; ++v)
                {
                    DataRow dr = drs[v];

                    whr = new StringBuilder();

                    //generate a valu list for the "WHERE" clause

                    for (i = 0; i < keyFields.Length; ++i)
                    {
                        string typeString = tbl.Columns[keyFields[i]].DataType.ToString();
                        if ((typeString == "System.String") || (typeString == "System.DateTime"))
                        {
                            // Strings and dates are quoted with apostrophes doubled, so O'Neil
                            // becomes 'O''Neil'; other types are written as their ToString text.
                            whr.Append(keyFields[i] + " = '" + drs[v][keyFields[i], DataRowVersion.Original].ToString().Replace("'", "''") + "' AND ");
                        }
                        else
                        {
                            whr.Append(keyFields[i] + " = " + drs[v][keyFields[i], DataRowVersion.Original] + " AND ");
                        }
                    }

                    whr.Length -= 5;

                    //Execute a select using the condition set from
                    //the propagated key field values so we can tell if
                    //they are new.  If the row does not exist it is transformed
                    //into an addition and not an update.

                    DataRow[] drsAdds = ds2.Tables[0].Select(whr.ToString());
                    // If the database row with that key is gone, for example deleted since tbl was
                    // loaded, the edit becomes an insert. Otherwise it would be an UPDATE that
                    // matches no row and makes da.Update fail.
                    if (drsAdds.Length == 0) { dr.AcceptChanges(); dr.SetAdded(); }
                }

                //recreate the dataset of 
                //modified rows and newly
                //created rows.
                drs = tbl.Select(null, null, DataViewRowState.ModifiedCurrent);

                //merge our new findings into the
                //copy of our origianl dataset.

                ds2.Merge(drs, false, MissingSchemaAction.AddWithKey);

                //and look for any new rows:

                drs = tbl.Select(null, null, DataViewRowState.Added);
                // Added rows, including the edits converted above, are merged last; Merge updates
                // or adds rows in ds2 by key and keeps their row states.
                ds2.Merge(drs, false, MissingSchemaAction.AddWithKey);

                if (optimistic)
                {
                    tn = oConn.BeginTransaction(IsolationLevel.ReadCommitted);
                }

                // Send all the commands to the database.
                try
                {
                    // da.Update runs the DELETE, UPDATE and INSERT commands for ds2's changed
                    // rows. A failure is captured in msg so the rollback below runs.
                    da.Update(ds2);
                }
                catch (Exception eo)
                {
                    msg = "Update method of DataAdapter failed.\n" + eo.Message;
                }

                // The commit happens only when msg is empty, which also depends on msg having been
                // empty on entry.
                if (msg == "")
                {
                    tn.Commit();
                }
                else
                {
                    // On failure, tbl gets its own name back and its rows keep their changed
                    // states, so the save can be tried again.
                    tn.Rollback();
                    msg = "The data was not saved.\n" + msg;
                    oConn.Close();
                    tbl.TableName = TableName;
                    return;
                }

                oConn.Close();

                tbl.TableName = TableName;
                DataTable tblSource = ds2.Tables[0];

                // After a successful write, tbl is refilled from ds2, meaning the rows the select
                // read with the saved changes applied, and then marked unchanged.
                dataAccess.copyData(ref tbl, ref tblSource);

                tbl.AcceptChanges();
            }
            finally
            {
                // Disposing here also covers the early returns inside the try, which skip the
                // Close calls.
                if (!(oConn is null)) oConn.Dispose();
            }
        }

        /// <summary>
        /// Saves each table of ds in its own call and transaction, with keys taken from TableKeys.
        /// A failing table does not stop the others, and each failure is added to msg under its
        /// table's name.
        /// </summary>
        public static void saveData(ref DataSet ds, bool optimistic, ref string msg)
        {
            string lMsg;
            foreach (DataTable tbl in ds.Tables)
            {
                lMsg = "";
                saveData(ref ds, tbl.TableName, null, null, null, optimistic, ref lMsg);
                if (lMsg != "") lMsg = "Data in Table " + tbl.TableName + " has not been saved:\n" + lMsg;
                msg += lMsg;
            }
        }

        /// <summary>
        /// Strings map to NText above 8192 characters and to NVarChar otherwise, including
        /// unlimited columns whose MaxLength is -1; any type not listed throws.
        /// </summary>
        private static VistaDBType getVistaDBType(System.Type dType, int len)
        {
            switch (dType.ToString())
            {
                case "System.String":
                    if (len > 8192)
                    {
                        return VistaDBType.NText;
                    }
                    else
                    {
                        return VistaDBType.NVarChar;
                    }
                case "System.Int32":
                    return VistaDBType.Int;
                case "System.Decimal":
                    return VistaDBType.Float;
                case "System.Double":
                    return VistaDBType.Decimal;
            }
            throw new Exception("Unknown Data Type encountered\n");
        }

        /// <summary>
        /// Replaces all rows of dtDestination with copies of dtSource's rows, matching columns by
        /// position through ItemArray. Each copy is first accepted and then given the source row's
        /// state again. Its Original version therefore equals its current values, not the source
        /// row's originals. Any error is rethrown with the destination table's name.
        /// </summary>
        public static void copyData(ref DataTable dtDestination, ref DataTable dtSource)
        {
            //function to copy data from one table to another
            try
            {
                dtDestination.Clear();
                int cntRows = dtSource.Rows.Count;
                for (int i = 0; i < cntRows; ++i)
                {
                    DataRow srcRow = dtSource.Rows[i];

                    DataRow dr = dtDestination.Rows.Add(srcRow.ItemArray);
                    dr.AcceptChanges();

                    if (srcRow.RowState == DataRowState.Modified)
                    {
                        dr.SetModified();
                    }
                    else if (srcRow.RowState == DataRowState.Deleted)
                    {
                        dr.Delete();
                    }
                    else if (srcRow.RowState == DataRowState.Added)
                    {
                        dr.SetAdded();
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("Error copying data into Table " + dtDestination.TableName + ":\n" + e.Message);
            }
        }

        /// <summary>
        /// Packs the database file at filePath with the stored password, deletes the ".backupCopy"
        /// file beside it if one exists, and sets msg to "OK" on success. OpenVDB checks for
        /// exactly "OK".
        /// </summary>
        public static void packDB(string filePath, ref string msg)
        {
            try
            {
                using (IVistaDBDDA OpenVDB = VistaDBEngine.Connections.OpenDDA())
                {
                    //VistaDB DDA Method: open SomeDatabase.vdb, provide the OpenKey, 
                    OpenVDB.PackDatabase(filePath, pInfo, pInfo, 8, 0, false, true, null);
                    string tempFile = filePath + ".backupCopy";
                    if (File.Exists(tempFile)) File.Delete(tempFile);
                    msg = "OK";
                }
            }
            catch (Exception e)
            {
                msg = e.Message;
            }
        }

        /// <summary>
        /// Looks for the first ';'-separated segment that contains "Data Source=" and passes it to
        /// App.TPSSubstring from just past that text. For "Data Source=shop.vdb;Open Mode=X" it
        /// calls App.TPSSubstring on "Data Source=shop.vdb" from offset 12. The key must be written
        /// exactly, with no spaces around '='; if no segment has it, the result is "".
        /// </summary>
        public static string GetDataSourceFromConnString(string ConnectionString)
        {
            ///Parse given connection string to extact Data Source and return it
            string[] ParsedConnString = ConnectionString.Split(new char[] { ';' }); int StartsAt;
            foreach (string l in ParsedConnString)
            {
                StartsAt = -1; StartsAt = l.IndexOf("Data Source=");
                if (StartsAt == -1) continue;
                else { StartsAt += "Data Source=".Length; return App.TPSSubstring(l, StartsAt); }
            }
            return ""; /// Unspecified Data Source or trouble in connection string if this point is hit
        }

        public static string CRPW
        {
            get { return crpw; }
            set { crpw = value; }
        }

        /// <summary>
        /// Returns an open connection owned by the caller, with retVal 0. On failure it returns
        /// null with retVal set: -98 if the connection object cannot be built, -2 for "Error 51",
        /// -50 if packing after "Error 50" fails, or the VistaDB error id otherwise. A locked file
        /// ("used by another process") is retried up to iRetryMaxTimes times, iRetryInterval ms
        /// apart, and then tried once more. After a successful pack, the open is retried without
        /// counting toward that limit.
        /// </summary>
        public static VistaDBConnection OpenVDB(ref int retVal, string dataSource, string openMode, string pw)
        {
            int RetryCounterInt = 0;
            bool ConnectionVerified = false;
            retVal = 0;
            string ConnString;
            VistaDBConnection vdb = null;

            do /// because sometimes it's unlocked and an upcoming attempt fails at connection, so try previous
            {
                try
                {
                    ConnString = "Data Source = '" + dataSource.ToString() + "'; " +
                        "Open Mode = " + openMode.ToString();
                    // pw is trimmed only for this check; a non-blank password is appended exactly
                    // as given.
                    if (pw.ToString().Trim().Length > 0)
                        ConnString += "; Password = " + pw;
                    vdb = new VistaDBConnection(ConnString);
                }
                catch (Exception se) ///First used in new databases
                {
                    Trace.Write("Connection Error:  " + se.Message.ToString() +
                        "\n\nStack:  " + se.StackTrace.ToString());
                    if (vdb != null) vdb.Dispose();
                    vdb = null;
                    retVal = -98;
                    return vdb;
                }
                try
                {
                    vdb.Open();
                    ConnectionVerified = true;
                    break;
                }
                catch (VistaDBException ve)
                {
                    // The failed connection is disposed so each retry builds a fresh one.
                    vdb.Dispose();
                    vdb = null;

                    if (ve.Message.Contains("Error 50"))
                    {
                        string packMsg = "";
                        // The file is packed in place, and continue re-checks the loop condition
                        // and tries again with the counter unchanged.
                        dataAccess.packDB(dataSource, ref packMsg);
                        if (packMsg != "OK")
                        {
                            Trace.Write("PackDataError:  " + packMsg.ToString());
                            retVal = -50;
                            return vdb;
                        }
                        else continue;
                    }
                    else if (ve.Message.Contains("Error 51"))
                    {
                        retVal = -2;
                        return vdb;
                    }
                    else if (ve.Message.Contains("used by another process"))
                    {
                        ++RetryCounterInt;
                        Thread.Sleep(iRetryInterval);
                        continue;
                    }
                    else
                    {
                        Trace.Write("DataError:  " + ve.ErrorId.ToString() + "\n\nMessage:  " +
                            ve.Message.ToString() + "\n\nStack:  " + ve.StackTrace.ToString());
                        retVal = ve.ErrorId;
                        return vdb;
                    }
                }
            } while (RetryCounterInt < iRetryMaxTimes);
            // Reached only after every loop attempt hit a locked file. This last attempt returns
            // the connection, or null with the error id in retVal.
            if (!ConnectionVerified)
            {         /// because sometimes it's unlocked and an upcoming attempt fails at connection, so try previous
                try
                {
                    ConnString = "Data Source = '" + dataSource.ToString() + "'; " +
                        "Open Mode = " + openMode.ToString();
                    if (pw.ToString().Trim().Length > 0)
                        ConnString += "; Password = " + pw;
                    vdb = new VistaDBConnection(ConnString);
                }
                catch (Exception se)
                {
                    Trace.Write("Connection Error:  " + se.Message.ToString() +
                        "\n\nStack:  " + se.StackTrace.ToString());
                    if (vdb != null) vdb.Dispose();
                    vdb = null;
                    retVal = -98;
                    return vdb;
                }
                try
                {
                    vdb.Open();
                    ConnectionVerified = true;
                }
                catch (VistaDBException ve)
                {
                    vdb.Dispose();
                    vdb = null;
                    if (ve.Message.Contains("Error 51"))
                    {
                        retVal = -2;
                        return vdb;
                    }
                    else if (ve.Message.Contains("used by another process"))
                    {
                        ++RetryCounterInt;
                        Thread.Sleep(iRetryInterval);
                        retVal = ve.ErrorId;
                    }
                    else
                    {
                        Trace.Write("DataError:  " + ve.ErrorId.ToString() + "\n\nMessage:  " +
                            ve.Message.ToString() + "\n\nStack:  " + ve.StackTrace.ToString());
                        retVal = ve.ErrorId;
                        return vdb;
                    }
                }
            }
            return vdb;
        }
    }
}
