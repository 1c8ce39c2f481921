/*
 * Schema maintenance for VistaDB database files: it creates named groups of tables, adds or drops
 * columns, drops indexes and tables, and checks whether a table or primary-key field exists. Every
 * public method follows the same pattern. It returns -10 if the file is missing. Outside batch
 * mode it opens its own exclusive connection through OpenVDB and closes it before returning. In
 * batch mode it borrows the shared vBatchConn and leaves that connection open. Schema lookups
 * query the [database schema] table, matching a table by its name and its columns or indexes by
 * name plus foreignReference equal to the table's objectid. SqlText and SqlName escape values
 * before they are spliced into SQL text.
 */
using System;
using System.Data;
using System.Collections;
using VistaDB.Provider;
using VistaDB.Diagnostic;

namespace DataVdb
{
    public static partial class vdbDataLayer
    {
        /// <summary>
        /// Escapes a value for use inside a single-quoted SQL literal by doubling each quote, so
        /// O'Brien becomes O''Brien; null is returned unchanged.
        /// </summary>
        private static string SqlText(string s)
        {
            return s == null ? s : s.Replace("'", "''");
        }

        /// <summary>
        /// Escapes a name for use inside square brackets by doubling each closing bracket, so a]b
        /// becomes a]]b and the bracket cannot end the identifier early; null is returned
        /// unchanged.
        /// </summary>
        private static string SqlName(string s)
        {
            return s == null ? s : s.Replace("]", "]]");
        }

        /// <summary>
        /// Runs the create script of each data set named in alDataSets, then registers every table
        /// missing from TblInfo with UpdateCnt 1. Returns 0 on success, -10 for a missing file, the
        /// OpenVDB code if opening fails, the VistaDB ErrorId on a database error, or -99 on any
        /// other exception.
        /// </summary>
        public static int AddDataSetToVDB(string sFile, ArrayList alDataSets, bool bBatch = false)
        {

            VistaDBConnection conn;
            int result = 0;

            // Checked before any connection work, so a missing file returns -10 in batch mode too,
            // even though the file name is not otherwise used there.
            if (!System.IO.File.Exists(sFile.ToString())) return -10;

            if (!(bBatch))
            {
                // Single quotes in the path are doubled before it reaches OpenVDB and the password
                // lookups; the File.Exists check above ran on the unescaped path.
                if (sFile.Contains("'"))
                {
                    sFile = sFile.Replace("'", "''");
                }

                result = 0;

                // Opens the file exclusively, passing both the current and the old password from
                // the lookups; OpenVDB reports failure through a nonzero result, which this method
                // returns as is.
                conn = OpenVDB(ref result, sFile, "ExclusiveReadWrite", getCurrPW(sFile), getOldPW(sFile));

                if (result != 0)
                {
                    // A failed open may still leave a connection object behind, so it is closed
                    // and disposed here before the error code goes back to the caller.
                    if ((conn != null) && (conn.State != System.Data.ConnectionState.Closed))
                    {
                        conn.Close();
                        conn.Dispose();
                    }

                    conn = null;
                    return result;
                }
            }
            else
            {
                // In batch mode the caller owns vBatchConn and must have opened it first; none of
                // the exit paths below close or dispose it.
                conn = vBatchConn;
            }

            DataTable dtSchema = new DataTable();


            try
            {
                // One command is reused for every script; only CommandText changes between
                // executions.
                using (VistaDBCommand cmd = new VistaDBCommand("", conn))
                {
                    foreach (string s in alDataSets)
                    {
                        // Names are matched case-insensitively. An unknown name is skipped without
                        // error, and a name listed twice runs its script twice. The first script
                        // that throws ends the loop, and the catch blocks below return its code;
                        // scripts that ran before it are not undone.
                        switch (s.ToUpper())
                        {
                            case "DSGENERAL":
                                cmd.CommandText = CreatedsGeneralTables();
                                cmd.ExecuteNonQuery();
                                break;
                            case "DSMODULE":
                                cmd.CommandText = CreatedsModuleTables();
                                cmd.ExecuteNonQuery();
                                break;
                            case "DSPENFTD":
                                cmd.CommandText = CreatedsPenFTDTables();
                                cmd.ExecuteNonQuery();
                                break;
                            case "DSPENESTPAYCORP":
                                cmd.CommandText = CreatedsPenEstPayCorpTables();
                                cmd.ExecuteNonQuery();
                                break;
                            case "DSPENESTPAYIND":
                                cmd.CommandText = CreatedsPenEstPayIndTables();
                                cmd.ExecuteNonQuery();
                                break;
                            case "DSPENFRAUD":
                                cmd.CommandText = CreatedsPenFraudTables();
                                cmd.ExecuteNonQuery();
                                break;
                            case "DSPENFTFP":
                                cmd.CommandText = CreatedsPenFTFPTables();
                                cmd.ExecuteNonQuery();
                                break;
                            case "DSPROC":
                                cmd.CommandText = CreatedsProcTables();
                                cmd.ExecuteNonQuery();
                                break;
                            case "DSQUICKCALC":
                                cmd.CommandText = CreatedsQuickCalcTables();
                                cmd.ExecuteNonQuery();
                                break;
                            case "DSACCTANAL":
                                cmd.CommandText = CreatedsAcctAnalTables();
                                cmd.ExecuteNonQuery();
                                break;
                            case "CUSTINT":
                                cmd.CommandText = CreateCustIntVISFTables();
                                cmd.ExecuteNonQuery();
                                break;

                        }
                    }
                }

                // The registration step runs even when no script ran, so it also picks up tables
                // created by other means that are still missing from TblInfo.
                DataTable dtInfo = new DataTable();

                using (VistaDBCommand vCmd = new VistaDBCommand())
                {
                    vCmd.Connection = conn;

                    using (VistaDBDataAdapter infoAdapter = new VistaDBDataAdapter("SELECT * FROM TblInfo", conn))
                    {
                        // FillSchema brings in the column definitions before the rows are loaded.
                        // Setting TblName as primary key lets Rows.Contains below look up a name
                        // directly.
                        infoAdapter.FillSchema(dtInfo, SchemaType.Source);
                        infoAdapter.Fill(dtInfo);
                        dtInfo.PrimaryKey = new DataColumn[] { dtInfo.Columns["TblName"] };
                        // Marks the loaded rows as unchanged, so the later Update writes only the
                        // rows added in the loop.
                        dtInfo.AcceptChanges();


                        DataTable dtTables = new DataTable();

                        // Lists the schema rows whose typeid is 1; their name column supplies the
                        // table names that are compared against TblInfo.
                        vCmd.CommandText = "SELECT * from [database schema] where typeid = 1";
                        using (VistaDBDataReader rdr = vCmd.ExecuteReader())
                        {
                            // With no rows the reader is not loaded, and dtTables stays empty, so
                            // the loop below adds nothing.
                            if ((rdr != null) && (rdr.HasRows))
                            {
                                dtTables.Load(rdr);
                            }
                            rdr.Close();
                        }

                        foreach (DataRow dr in dtTables.Rows)
                        {
                            string tblName = dr["name"].ToString().Trim();
                            // Names are trimmed before the lookup, and DBINFO and TBLINFO are left
                            // out under any letter case. Example: schema tables A, B and TblInfo,
                            // with TblInfo already holding A, give exactly one new row, for B.
                            if ((tblName.ToUpper() != "DBINFO") && (tblName.ToUpper() != "TBLINFO") && !(dtInfo.Rows.Contains(tblName)))
                            {
                                DataRow dNew = dtInfo.NewRow();
                                dNew["TblName"] = dr["name"].ToString().Trim();
                                // Each newly registered table starts with an update count of 1.
                                dNew["UpdateCnt"] = 1;
                                dtInfo.Rows.Add(dNew);
                            }
                        }

                        // The command builder derives an INSERT from the adapter's SELECT. Only
                        // the Added rows from the loop are sent to TblInfo.
                        using (VistaDBCommandBuilder readCmd = new VistaDBCommandBuilder(infoAdapter))
                        {
                            infoAdapter.InsertCommand = readCmd.GetInsertCommand();
                            infoAdapter.Update(dtInfo);
                        }
                    }
                }

                dtInfo.AcceptChanges();

                // Closes the connection on success in non-batch mode; the block after the catches
                // then disposes it.
                if (!(bBatch)) conn.Close();
            }
            catch (VistaDBException e)
            {
                // A VistaDB error is logged and its ErrorId returned. The connection is released
                // only when this method opened it.
                TraceWrite(e);

                if (!(bBatch))
                {
                    if (conn.State != System.Data.ConnectionState.Closed)
                    {
                        conn.Close();
                    }
                    conn.Dispose();
                    conn = null;
                }

                return e.ErrorId;
            }
            catch (Exception e2)
            {
                // Any other exception is logged and reported as -99.
                TraceWrite(e2);

                if (!(bBatch))
                {
                    if (conn.State != System.Data.ConnectionState.Closed)
                    {
                        conn.Close();
                    }
                    conn.Dispose();
                    conn = null;
                }

                return -99;
            }

            if (!(bBatch))
            {
                conn.Close();
                conn.Dispose();
                conn = null;
            }
            // result is still 0 here, because a failed open has already returned.
            return result;
        }

        /// <summary>
        /// Adds a column of the coded type FldType to tblName, fills every existing row with
        /// DefaultVal and then makes the column NOT NULL. Returns 0 when the column was added and 1
        /// when nothing changed because the column already exists or the table is not found. It
        /// also returns -20 for an unknown type code, -10 for a missing file, the VistaDB ErrorId
        /// on a database error, or -99 on any other exception.
        /// </summary>
        public static int AddFieldToTable(string sFile, string tblName, string NewField, string FldType, string DefaultVal, bool bBatch)
        {

            int result = 0;
            if (!System.IO.File.Exists(sFile.ToString())) return -10;
            VistaDBConnection conn;

            if (!(bBatch))
            {
                if (sFile.Contains("'"))
                {
                    sFile = sFile.Replace("'", "''");
                }

                result = 0;

                conn = OpenVDB(ref result, sFile, "ExclusiveReadWrite", getCurrPW(sFile), getOldPW(sFile));

                if (result != 0)
                {
                    if ((conn != null) && (conn.State != System.Data.ConnectionState.Closed))
                    {
                        conn.Close();
                        conn.Dispose();
                    }

                    conn = null;
                    return result;
                }
            }
            else
            {
                conn = vBatchConn;
            }

            // dtField receives the table lookup and dtTable the column lookup.
            DataTable dtField = new DataTable();
            DataTable dtTable = new DataTable();

            bool bFldExists = false;

            using (VistaDBCommand vCmd = conn.CreateCommand())
            {
                // make sure field doesn't already exist

                // see if the table exists.  get the table id

                vCmd.CommandText = "SELECT objectid FROM [database schema] WHERE name = '" + SqlText(tblName) + "';";
                // Any schema row carrying tblName counts as a match, and only the objectid of the
                // first row is used.
                using (VistaDBDataReader rdr = vCmd.ExecuteReader())
                {
                    if ((rdr != null) && (rdr.HasRows))
                    {
                        dtField.Load(rdr);
                    }
                    rdr.Close();
                }

                // With no match dtField has no rows, so the else branch sets bFldExists and the
                // method returns 1 without altering anything.
                if (dtField.Rows.Count > 0)
                {
                    // get the table id

                    int tableID = Convert.ToInt32(dtField.Select()[0]["objectid"]);

                    // now see if the field exists

                    vCmd.CommandText = "SELECT name FROM [database schema] WHERE name = '" + SqlText(NewField.ToString()) + "'  and foreignReference = " + tableID.ToString(); ;
                    // The column name only counts when its foreignReference is this table's
                    // objectid, so a column of the same name in another table does not block the
                    // add.
                    using (VistaDBDataReader rdr = vCmd.ExecuteReader())
                    {
                        if ((rdr != null) && (rdr.HasRows))
                        {
                            dtTable.Load(rdr);
                        }
                        rdr.Close();
                    }

                    if (dtTable.Rows.Count > 0)
                    {
                        bFldExists = true;
                    }
                }
                else
                {
                    // this table doesn't even exist.  Experience tells us to set this 
                    // so we don't break anything

                    bFldExists = true;
                }
            }

            // Reached only when the table was found and has no column named NewField.
            if (!(bFldExists))
            {

                string sType = "";

                switch (FldType)
                {
                    case "I":
                        sType = "Int";
                        break;
                    case "D":
                        sType = "Float";
                        break;
                    case "T":
                        sType = "Text";
                        break;
                    // The text after the C is copied unchecked, so "C50" becomes VarChar(50).
                    case var _ when FldType.StartsWith("C"):
                        sType = "VarChar(" + FldType.Substring(1) + ")";
                        break;
                }

                // An unrecognized code returns -20 before any DDL runs, so the schema is
                // unchanged.
                if (sType == "")
                {
                    if (!(bBatch))
                    {
                        if (conn.State != System.Data.ConnectionState.Closed)
                        {
                            conn.Close();
                        }
                        conn.Dispose();
                        conn = null;
                    }

                    return -20;
                }

                // The order matters: the column is added as nullable, every row is given the
                // default, and only then is NULL forbidden. Setting NOT NULL while existing rows
                // still had no value would leave those rows without a legal value. If a later step
                // throws, the steps before it stay applied.
                try
                {
                    using (VistaDBCommand vCmd = new VistaDBCommand())
                    {
                        vCmd.Connection = conn;
                        // The column is declared ENCRYPTED both here and in the NOT NULL step, so
                        // the data type, nullability and encryption are restated each time.
                        vCmd.CommandText = "ALTER TABLE [" + SqlName(tblName) + "] ADD [" + SqlName(NewField) + "] " + sType + " NULL ENCRYPTED;";
                        vCmd.ExecuteNonQuery();
                        vCmd.CommandText = "UPDATE [" + SqlName(tblName) + "] SET [" + SqlName(NewField) + "] = " + (((FldType == "T" || FldType.StartsWith("C")) ? "'" + SqlText(DefaultVal.ToString()) + "'" : DefaultVal.ToString()) + " WHERE true");
                        vCmd.ExecuteNonQuery();
                        // alter the field to not nullable
                        vCmd.CommandText = "ALTER TABLE [" + SqlName(tblName) + "] ALTER COLUMN [" + SqlName(NewField) + "] " + sType + " NOT NULL ENCRYPTED;";
                        // Repeats the full type so that only the nullability changes.
                        vCmd.ExecuteNonQuery();
                    }
                }
                catch (VistaDBException e)
                {
                    TraceWrite(e);

                    if (!(bBatch))
                    {
                        if (conn.State != System.Data.ConnectionState.Closed)
                        {
                            conn.Close();
                        }
                        conn.Dispose();
                        conn = null;
                    }

                    return e.ErrorId;
                }
                catch (Exception e2)
                {
                    TraceWrite(e2);

                    if (!(bBatch))
                    {
                        if (conn.State != System.Data.ConnectionState.Closed)
                        {
                            conn.Close();
                        }
                        conn.Dispose();
                        conn = null;
                    }

                    return -99;
                }

                if (!(bBatch))
                {
                    conn.Close();
                    conn.Dispose();
                    conn = null;
                }
                // 0 signals that the column was actually added.
                return result;
            }

            if (!(bBatch))
            {
                conn.Close();
                conn.Dispose();
                conn = null;
            }
            // 1 signals that the column already existed or that the table was not found.
            return 1;
        }

        /// <summary>
        /// Returns 1 if any schema row carries tblName and 0 if none does, -10 for a missing file
        /// or the OpenVDB code if opening fails. The lookup does not throw a handled error, because
        /// this method has no try block.
        /// </summary>
        public static int CheckTableExists(string sFile, string tblName, bool bBatch)
        {

            int result = 0;

            if (!System.IO.File.Exists(sFile.ToString())) return -10;
            VistaDBConnection conn;

            if (!(bBatch))
            {
                if (sFile.Contains("'"))
                {
                    sFile = sFile.Replace("'", "''");
                }

                result = 0;

                conn = OpenVDB(ref result, sFile, "ExclusiveReadWrite", getCurrPW(sFile), getOldPW(sFile));

                if (result != 0)
                {
                    if ((conn != null) && (conn.State != System.Data.ConnectionState.Closed))
                    {
                        conn.Close();
                        conn.Dispose();
                    }

                    conn = null;
                    return result;
                }
            }
            else
            {
                conn = vBatchConn;
            }

            DataTable dtField = new DataTable();
            DataTable dtIndex = new DataTable();

            bool bTblExist = false;

            // The command is created from the connection itself, so it needs no separate
            // Connection assignment.
            using (VistaDBCommand vCmd = conn.CreateCommand())
            {
                // see if the table exists.  get the table id

                vCmd.CommandText = "SELECT objectid FROM [database schema] WHERE name = '" + SqlText(tblName) + "';";
                using (VistaDBDataReader rdr = vCmd.ExecuteReader())
                {
                    if ((rdr != null) && (rdr.HasRows))
                    {
                        dtField.Load(rdr);
                    }
                    rdr.Close();
                }

                // One or more matching rows count as existing. The name comparison is done by the
                // database query.
                if (dtField.Rows.Count > 0)
                {
                    bTblExist = true;
                }
            }

            // Both branches give the same answer; the non-batch branch also releases its own
            // connection first.
            if (!(bBatch))
            {
                conn.Close();
                conn.Dispose();
                conn = null;

                if (!(bTblExist)) return 0;

                else return 1;

            }
            else
            {
                if (!(bTblExist)) return 0;

                else return 1;
            }
        }

        /// <summary>
        /// Returns 1 when the primary key script of tblName contains KeyField, and 0 when it does
        /// not or when the table or its key is not found. Opening errors are returned as in the
        /// other methods.
        /// </summary>
        public static int CheckIndex(string sFile, string tblName, string KeyField, bool bBatch)
        {

            int result = 0;

            if (!System.IO.File.Exists(sFile.ToString())) return -10;
            VistaDBConnection conn;

            if (!(bBatch))
            {
                if (sFile.Contains("'"))
                {
                    sFile = sFile.Replace("'", "''");
                }

                result = 0;

                conn = OpenVDB(ref result, sFile, "ExclusiveReadWrite", getCurrPW(sFile), getOldPW(sFile));

                if (result != 0)
                {
                    if ((conn != null) && (conn.State != System.Data.ConnectionState.Closed))
                    {
                        conn.Close();
                        conn.Dispose();
                    }

                    conn = null;
                    return result;
                }
            }
            else
            {
                conn = vBatchConn;
            }

            DataTable dtTable = new DataTable();
            DataTable dtField = new DataTable();
            bool bIdxExists = false;

            using (VistaDBCommand vCmd = conn.CreateCommand())
            {
                // see if the table exists.  get the table id

                vCmd.CommandText = "SELECT objectid FROM [database schema] WHERE name = '" + SqlText(tblName) + "';";
                using (VistaDBDataReader rdr = vCmd.ExecuteReader())
                {
                    if ((rdr != null) && (rdr.HasRows))
                    {
                        dtTable.Load(rdr);
                    }
                    rdr.Close();
                }

                if (dtTable.Rows.Count > 0)
                {
                    // get the table id

                    int tableID = Convert.ToInt32(dtTable.Select()[0]["objectid"]);

                    // now read the primary key definition

                    vCmd.CommandText = "SELECT scriptValue FROM [database schema] WHERE name = 'Primary Key'  and foreignReference = " + tableID.ToString(); ;
                    // The key definition is stored as a schema row named 'Primary Key' whose
                    // foreignReference is the table's objectid; its scriptValue holds the key's
                    // text.
                    using (VistaDBDataReader rdr = vCmd.ExecuteReader())
                    {
                        if ((rdr != null) && (rdr.HasRows))
                        {
                            dtField.Load(rdr);
                        }
                        rdr.Close();
                    }

                    // Only the first key row is checked.
                    if (dtField.Rows.Count > 0)
                    {
                        // this is really bad, but didn't know any other way to parse out the
                        // PK Index.

                        if (dtField.Rows[0]["scriptValue"].ToString().Contains(KeyField))
                        {
                            // The check is a plain, case-sensitive substring test on the script,
                            // so KeyField "ID" also matches a key that names "CustID".
                            bIdxExists = true;
                        }
                    }
                }
            }

            // The connection is closed before the flag is turned into 1 or 0.
            if (!(bBatch))
            {
                conn.Close();
                conn.Dispose();
                conn = null;
                if (!(bIdxExists)) return 0;

                else return 1;

            }
            else
            {
                if (!(bIdxExists)) return 0;

                else return 1;
            }
        }

        /// <summary>
        /// Drops the index named indName from tblName when the schema lists an index of that name
        /// under the table. Returns 0 after a drop and 1 when there was nothing to drop. It also
        /// returns -10 for a missing file, the OpenVDB code on open failure, the VistaDB ErrorId,
        /// or -99.
        /// </summary>
        public static int RemoveKeyFromTable(string sFile, string tblName, string indName, bool bBatch)
        {

            int result = 0;

            if (!System.IO.File.Exists(sFile.ToString())) return -10;
            VistaDBConnection conn;

            if (!(bBatch))
            {
                if (sFile.Contains("'"))
                {
                    sFile = sFile.Replace("'", "''");
                }

                result = 0;

                conn = OpenVDB(ref result, sFile, "ExclusiveReadWrite", getCurrPW(sFile), getOldPW(sFile));

                if (result != 0)
                {
                    if ((conn != null) && (conn.State != System.Data.ConnectionState.Closed))
                    {
                        conn.Close();
                        conn.Dispose();
                    }

                    conn = null;
                    return result;
                }
            }
            else
            {
                conn = vBatchConn;
            }

            DataTable dtTable = new DataTable();
            DataTable dtField = new DataTable();
            bool bIdxExists = false;

            using (VistaDBCommand vCmd = conn.CreateCommand())
            {
                // see if the table exists.  get the table id

                vCmd.CommandText = "SELECT objectid FROM [database schema] WHERE name = '" + SqlText(tblName) + "';";
                using (VistaDBDataReader rdr = vCmd.ExecuteReader())
                {
                    if ((rdr != null) && (rdr.HasRows))
                    {
                        dtTable.Load(rdr);
                    }
                    rdr.Close();
                }

                if (dtTable.Rows.Count > 0)
                {
                    // get the table id

                    int tableID = Convert.ToInt32(dtTable.Select()[0]["objectid"]);

                    // now see if the index exists

                    vCmd.CommandText = "SELECT name FROM [database schema] WHERE name = '" + SqlText(indName.ToString()) + "'  and foreignReference = " + tableID.ToString(); ;
                    // Any schema row with this name under the table's objectid counts as the
                    // index; its type is not checked.
                    using (VistaDBDataReader rdr = vCmd.ExecuteReader())
                    {
                        if ((rdr != null) && (rdr.HasRows))
                        {
                            dtField.Load(rdr);
                        }
                        rdr.Close();
                    }

                    if (dtField.Rows.Count > 0)
                    {
                        bIdxExists = true;
                    }
                }
            }

            // When the table or the index is missing, this block is skipped and the method returns
            // 1.
            if (bIdxExists)
            {
                try
                {
                    using (VistaDBCommand vCmd = new VistaDBCommand())
                    {
                        vCmd.Connection = conn;
                        // Both names are bracket-escaped, so names with spaces or brackets are
                        // passed through intact.
                        vCmd.CommandText = "DROP INDEX [" + SqlName(indName) + "] ON  [" + SqlName(tblName) + "] ;";
                        vCmd.ExecuteNonQuery();
                    }
                }
                catch (VistaDBException e)
                {
                    TraceWrite(e);

                    if (!(bBatch))
                    {
                        if (conn.State != System.Data.ConnectionState.Closed)
                        {
                            conn.Close();
                        }
                        conn.Dispose();
                        conn = null;
                    }

                    return e.ErrorId;
                }
                catch (Exception e2)
                {
                    TraceWrite(e2);

                    if (!(bBatch))
                    {
                        if (conn.State != System.Data.ConnectionState.Closed)
                        {
                            conn.Close();
                        }
                        conn.Dispose();
                        conn = null;
                    }

                    return -99;
                }

                if (!(bBatch))
                {
                    conn.Close();
                    conn.Dispose();
                    conn = null;
                }
                // result is 0 here, which tells the caller the index was dropped.
                return result;
            }

            if (!(bBatch))
            {
                conn.Close();
                conn.Dispose();
                conn = null;
            }
            // Nothing was dropped: either the table or the index was not found.
            return 1;
        }

        /// <summary>
        /// Drops column NewField from tblName when the schema lists it under that table. Returns 0
        /// after a drop and 1 when the table or column is not found, with the same -10, OpenVDB,
        /// ErrorId and -99 codes as AddFieldToTable.
        /// </summary>
        public static int RemoveFieldFromTable(string sFile, string tblName, string NewField, bool bBatch)
        {

            int result = 0;

            if (!System.IO.File.Exists(sFile.ToString())) return -10;
            VistaDBConnection conn;

            if (!(bBatch))
            {
                if (sFile.Contains("'"))
                {
                    sFile = sFile.Replace("'", "''");
                }

                result = 0;

                conn = OpenVDB(ref result, sFile, "ExclusiveReadWrite", getCurrPW(sFile), getOldPW(sFile));

                if (result != 0)
                {
                    if ((conn != null) && (conn.State != System.Data.ConnectionState.Closed))
                    {
                        conn.Close();
                        conn.Dispose();
                    }

                    conn = null;
                    return result;
                }
            }
            else
            {
                conn = vBatchConn;
            }

            DataTable dtTable = new DataTable();
            DataTable dtField = new DataTable();
            bool bFldExists = false;

            using (VistaDBCommand vCmd = conn.CreateCommand())
            {
                // see if the table exists.  get the table id

                vCmd.CommandText = "SELECT objectid FROM [database schema] WHERE name = '" + SqlText(tblName) + "';";
                using (VistaDBDataReader rdr = vCmd.ExecuteReader())
                {
                    if ((rdr != null) && (rdr.HasRows))
                    {
                        dtTable.Load(rdr);
                    }
                    rdr.Close();
                }

                if (dtTable.Rows.Count > 0)
                {
                    // get the table id

                    int tableID = Convert.ToInt32(dtTable.Select()[0]["objectid"]);

                    // now see if the field exists

                    vCmd.CommandText = "SELECT name FROM [database schema] WHERE name = '" + SqlText(NewField.ToString()) + "'  and foreignReference = " + tableID.ToString(); ;
                    // The column is matched by name and by this table's objectid, so a same-named
                    // column in another table is not touched.
                    using (VistaDBDataReader rdr = vCmd.ExecuteReader())
                    {
                        if ((rdr != null) && (rdr.HasRows))
                        {
                            dtField.Load(rdr);
                        }
                        rdr.Close();
                    }

                    if (dtField.Rows.Count > 0)
                    {
                        bFldExists = true;
                    }
                }
            }

            if (bFldExists)
            {
                try
                {
                    using (VistaDBCommand vCmd = new VistaDBCommand())
                    {
                        vCmd.Connection = conn;
                        // The column and its data are removed in one statement; nothing here keeps
                        // a copy of the data.
                        vCmd.CommandText = "ALTER TABLE [" + SqlName(tblName) + "] DROP COLUMN [" + SqlName(NewField) + "] ;";
                        vCmd.ExecuteNonQuery();
                    }
                }
                catch (VistaDBException e)
                {
                    TraceWrite(e);

                    if (!(bBatch))
                    {
                        if (conn.State != System.Data.ConnectionState.Closed)
                        {
                            conn.Close();
                        }
                        conn.Dispose();
                        conn = null;
                    }

                    return e.ErrorId;
                }
                catch (Exception e2)
                {
                    TraceWrite(e2);

                    if (!(bBatch))
                    {
                        if (conn.State != System.Data.ConnectionState.Closed)
                        {
                            conn.Close();
                        }
                        conn.Dispose();
                        conn = null;
                    }

                    return -99;
                }

                if (!(bBatch))
                {
                    conn.Close();
                    conn.Dispose();
                    conn = null;
                }
                // 0 means the column was dropped.
                return result;
            }

            if (!(bBatch))
            {
                conn.Close();
                conn.Dispose();
                conn = null;
            }
            // 1 means there was no such column or table to drop.
            return 1;
        }

        /// <summary>
        /// Drops tblName when a schema row carries that name. Returns 0 after a drop and 1 when no
        /// such row exists, with the same -10, OpenVDB, ErrorId and -99 codes as the other methods.
        /// </summary>
        public static int RemoveTableFromDataBase(string sFile, string tblName, bool bBatch)
        {
            int result = 0;

            if (!System.IO.File.Exists(sFile.ToString())) return -10;
            VistaDBConnection conn;

            if (!(bBatch))
            {
                if (sFile.Contains("'"))
                {
                    sFile = sFile.Replace("'", "''");
                }

                result = 0;

                conn = OpenVDB(ref result, sFile, "ExclusiveReadWrite", getCurrPW(sFile), getOldPW(sFile));

                if (result != 0)
                {
                    if ((conn != null) && (conn.State != System.Data.ConnectionState.Closed))
                    {
                        conn.Close();
                        conn.Dispose();
                    }

                    conn = null;
                    return result;
                }
            }
            else
            {
                conn = vBatchConn;
            }

            DataTable dtField = new DataTable();
            DataTable dtTable = new DataTable();

            bool bTblExist = false;

            using (VistaDBCommand vCmd = conn.CreateCommand())
            {
                // see if the table exists.  get the table id

                vCmd.CommandText = "SELECT objectid FROM [database schema] WHERE name = '" + SqlText(tblName) + "';";
                using (VistaDBDataReader rdr = vCmd.ExecuteReader())
                {
                    if ((rdr != null) && (rdr.HasRows))
                    {
                        dtField.Load(rdr);
                    }
                    rdr.Close();
                }

                // The existence test is the same as in CheckTableExists: any schema row with this
                // name counts.
                if (dtField.Rows.Count > 0)
                {
                    bTblExist = true;
                }
            }

            if (bTblExist == true)
            {
                try
                {
                    using (VistaDBCommand vCmd = new VistaDBCommand())
                    {
                        vCmd.Connection = conn;
                        // Only the table itself is dropped; any row for it in TblInfo, as added by
                        // AddDataSetToVDB, is not removed here.
                        vCmd.CommandText = "DROP TABLE [" + SqlName(tblName) + "]  ;";
                        vCmd.ExecuteNonQuery();
                    }
                }
                catch (VistaDBException e)
                {
                    TraceWrite(e);

                    if (!(bBatch))
                    {
                        if (conn.State != System.Data.ConnectionState.Closed)
                        {
                            conn.Close();
                        }
                        conn.Dispose();
                        conn = null;
                    }

                    return e.ErrorId;
                }
                catch (Exception e2)
                {
                    TraceWrite(e2);

                    if (!(bBatch))
                    {
                        if (conn.State != System.Data.ConnectionState.Closed)
                        {
                            conn.Close();
                        }
                        conn.Dispose();
                        conn = null;
                    }

                    return -99;
                }

                if (!(bBatch))
                {
                    conn.Close();
                    conn.Dispose();
                    conn = null;
                }
                // 0 means the table was dropped.
                return result;
            }

            if (!(bBatch))
            {
                conn.Close();
                conn.Dispose();
                conn = null;
            }
            // 1 means no schema row named tblName was found, so nothing was dropped.
            return 1;
        }
    }
}
