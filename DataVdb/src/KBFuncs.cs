using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Threading;
using System.IO;
using System.Diagnostics;
using VistaDB;
using VistaDB.DDA;
using VistaDB.Diagnostic;
using VistaDB.Provider;

namespace DataVdb
{
	/// <summary>
	/// Static helpers for the knowledge-base file. Every public method returns 0 on success, a
	/// VistaDB ErrorId for engine errors, or a negative local code (-99 for any other exception).
	/// </summary>
	public sealed class KBFuncs
	{
        private static bool bBatch = false;
        public static VistaDBConnection vBatchConn;
        private static int iRetryMaxTimes = 40;
        private static int iRetryInterval = 750;

        /// <summary>
        /// Builds the schema in sFile + ".tmp" and only moves it onto sFile when
        /// bPerformFinalRename is true. Any existing sFile is deleted first, so with the flag false
        /// the caller is left with only the .tmp file. Returns 0, a VistaDB ErrorId, or -99.
        /// </summary>
        public static int CreateNewVdb(string sFile, bool bPerformFinalRename, int tableType)
        {
            //Double check sFile exists, -if so delete it and if a temp version of sFile.tmp exists
            //-delete it
            if (File.Exists(sFile.ToString()))
            {
                // Both deletes happen before the try, so an IO exception here propagates to the
                // caller instead of becoming a return code.
                File.Delete(sFile.ToString());
            }


            //Set a temp table name to use, set it THE EXACT SAME NAME IN AND OUT, VistaDB
            //requires the exact capitalization when you move a temp file into an existing
            //directory/name combo
            string tmp = sFile.ToString() + ".tmp";
            if (File.Exists(tmp.ToString()))
            {
                File.Delete(tmp.ToString());
            }

            // The using blocks close the connection before the File.Move below, so the engine no
            // longer holds the .tmp file when it is renamed.
            try
            {
                //Setup a VistaDB Connection and create a command to use to transact with
                //SQL commands and set its connection object
                using (VistaDBConnection vConn = new VistaDBConnection())
                using (VistaDBCommand vCmd = new VistaDBCommand())
                {
                    vCmd.Connection = vConn;

                    //Use the command to create the database
                    vCmd.CommandText = "CREATE DATABASE \"" + tmp + "\", PAGE SIZE 8, LCID 1033, CASE SENSITIVE false";
                    vCmd.ExecuteNonQuery();

                    //Use the command to create each table (PK will just be for SQL browsing
                    //compatibility of database)
                    vCmd.CommandText = "CREATE TABLE Docs (iCode Int NOT NULL, DocType Int NOT NULL, " +
						"G1 Int NOT NULL, G2 Int NOT NULL, G3 Int NOT NULL, G4 Int NOT NULL, " +
						"G5 Int NOT NULL, G6 Int NOT NULL, G7 Int NOT NULL, G8 Int NOT NULL, " +
						"G9 Int NOT NULL, G10 Int NOT NULL, iParent Int NOT NULL, " +
						"sDesc VarChar(75) NOT NULL, sFolder VarChar(175) NOT NULL, sFile VarChar(100) NOT NULL, " +
						"iFilter Int NOT NULL)";
                    vCmd.ExecuteNonQuery();
                    vCmd.CommandText = "ALTER TABLE Docs ADD CONSTRAINT pk PRIMARY KEY (iCode)";
                    vCmd.ExecuteNonQuery();

                    vCmd.CommandText = "CREATE TABLE SeeAlso (iCode Int NOT NULL, iCodeLink Int NOT NULL, " +
                        "iOrder Int NOT NULL)";
                    vCmd.ExecuteNonQuery();
                    vCmd.CommandText = "ALTER TABLE SeeAlso ADD CONSTRAINT pk PRIMARY KEY (iCode, iCodeLink)";
                    vCmd.ExecuteNonQuery();

                    vCmd.CommandText = "CREATE TABLE TextSearch (iCode Int NOT NULL, sWords Text NOT NULL)";
                    vCmd.ExecuteNonQuery();
                    vCmd.CommandText = "ALTER TABLE TextSearch ADD CONSTRAINT pk PRIMARY KEY (iCode)";
                    vCmd.ExecuteNonQuery();

                    // Only tableType 1 gets the filter and screen-link tables. Any other value
                    // creates just Docs, SeeAlso and TextSearch.
                    if (tableType == 1)
                    {
                        vCmd.CommandText = "CREATE TABLE DecFilter (FilterCD Int NOT NULL, sDesc VarChar(25) NOT NULL)";
                        vCmd.ExecuteNonQuery();
                        vCmd.CommandText = "ALTER TABLE DecFilter ADD CONSTRAINT pk PRIMARY KEY (FilterCD)";
                        vCmd.ExecuteNonQuery();

                        vCmd.CommandText = "CREATE TABLE SysF1Link (ObjCD Int NOT NULL, DocNo VarChar(25) NOT NULL, iPage Int NOT NULL)";
                        vCmd.ExecuteNonQuery();
                        vCmd.CommandText = "ALTER TABLE SysF1Link ADD CONSTRAINT pk PRIMARY KEY (ObjCD)";
                        vCmd.ExecuteNonQuery();

                        vCmd.CommandText = "CREATE TABLE F1DecScreens (ObjCD Int NOT NULL, ObjDesc VarChar(50) NOT NULL)";
                        vCmd.ExecuteNonQuery();
                        vCmd.CommandText = "ALTER TABLE F1DecScreens ADD CONSTRAINT pk PRIMARY KEY (ObjCD)";
                        vCmd.ExecuteNonQuery();
                    }
                }
            }
            catch (VistaDBException ex)
            {
                Trace.Write("Error - Creation of VDB:  ".ToString() + ex.ErrorId.ToString() + 
                    "\n\nMessage:  ".ToString() + ex.Message.ToString() + 
                    "\n\nStack:  ".ToString() + ex.StackTrace.ToString());
                return ex.ErrorId;
            }
            catch (Exception ex)
            {
                Trace.Write("Error - Creation of VDB:  ".ToString() + ex.Message.ToString() +
                    "\n\nStack:  ".ToString() + ex.StackTrace.ToString());
                return -99;
            }

            if (bPerformFinalRename)
            {
                // This is outside the try, so a failed move throws rather than returning a code.
                File.Move(tmp, sFile);
            }
            return 0;
        }

        /// <summary>
        /// Replaces the full contents of each named table with the non-deleted rows of the matching
        /// DataTable in dsMain. Returns -10 for a missing file, -11 for a null DataSet, the OpenVDB
        /// code if opening fails, a VistaDB ErrorId, or -99.
        /// </summary>
        public static int OverWriteTables(string sFile, ref DataSet dsMain, string[] tblNames)
        {
            int iReturn = 0;

            if (!File.Exists(sFile.ToString()))
            {
                return -10;
            }
            else if (dsMain == null)
            {
                return -11;
            }
            else
            {
                // Single quotes in the path are doubled before the path is handed to OpenVDB.
                if (sFile.Contains("'"))
                {
                    sFile = sFile.Replace("'", "''");
                }
            }

            //We use a connection class in this function to speed up large writes to the table!!!
            iReturn = 0;
            VistaDBConnection vConn = vdbDataLayer.OpenVDB(ref iReturn, sFile, 
                "ExclusiveReadWrite", "");
            if (iReturn != 0)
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
                return iReturn;
            }

            VistaDBTransaction vTrans = null;
            try
            {
                using (VistaDBCommand vCmd = new VistaDBCommand("", vConn))
                {
                    vTrans = vConn.BeginTransaction();
                    vCmd.Transaction = vTrans;
                    StringBuilder sb = new StringBuilder();

                    // Null and empty names are skipped, so callers may pass sparse arrays.
                    foreach (string str in tblNames)
                    {
                        if (str != null)
                        {
                            if (str.Length > 0)
                            {
                                // The upper-cased name is used both in the SQL and as the DataSet
                                // lookup key. DataTableCollection lookups ignore case unless two
                                // tables differ only by case.
                                string sTable = str.ToUpper();

                                //Work the dataset based on the covers each table name in the passed in
                                //tablenames array
                                vCmd.CommandText = "DELETE FROM " + sTable.ToString() + " WHERE true";
                                vCmd.ExecuteNonQuery();

                                //This call will return a two dimensional string array, where [x, 0] is the
                                //field name and [x, 1] is the field type (S or I)
                                string[,] sFields = getTableFields(sTable);

                                //Setup the beginnings of the insert statement for the particular table
                                string sBaseStatement = getInsertStatement(sTable);

                                //Secondary loop to find the records to write out in the save and resave the datasets
                                //back to original, so they are synchronized
                                foreach (DataRow dr in dsMain.Tables[sTable].Rows)
                                {
                                    if (sb.Length > 0)
                                    {
                                        sb.Remove(0, sb.Length);
                                    }

                                    // A Deleted row is skipped because reading its current values
                                    // throws. Such rows are simply not written back.
                                    if (dr.RowState != DataRowState.Deleted)
                                    {
                                        for (int j = 0; j < sFields.GetLength(0); j++)
                                        {
                                            // String columns are wrapped in quotes and have
                                            // embedded quotes doubled. Int columns are written as
                                            // their raw ToString text.
                                            if (sFields[j, 1] == "S")
                                            {
                                                sb.Append("'");
                                            }
                                            sb.Append(dr[sFields[j, 0].ToString()].ToString().Replace("'", "''"));
                                            if (sFields[j, 1] == "S")
                                            {
                                                sb.Append("'");
                                            }
                                            sb.Append(", ");
                                        }

                                        //Chop off the last comma AND space in the field names and toss in the right
                                        //parenthesis for the Insert statement
                                        sb.Remove((sb.Length - 2), 2);
                                        sb.Append(")");

                                        //Do the writing to the specific table in the database, without closing it
                                        //by building the passed in ADO.NET commands object
                                        vCmd.CommandText = sBaseStatement.ToString() + sb.ToString();
                                        vCmd.ExecuteNonQuery();
                                    }
                                }

                                //Close things out and commit the datatable
                                dsMain.Tables[sTable.ToString()].AcceptChanges();
                            }
                        }
                    }
                }

                vTrans.Commit();
                vTrans = null;

                //Close things up and free up resources more neatly
                vConn.Close();
                vConn.Dispose();
                vConn = null;
            }
            catch (VistaDBException ex)
            {
                RollbackOpen(vTrans);
                Trace.Write("OverWriteTablesError:  ".ToString() + ex.ErrorId.ToString() + 
                    "\n\nMessage:  ".ToString() + ex.Message.ToString() + 
                    "\n\nStack:  ".ToString() + ex.StackTrace.ToString());
                if (vConn.State != ConnectionState.Closed)
                {
                    vConn.Close();
                }
                vConn.Dispose();
                vConn = null;
                return ex.ErrorId;
            }
            catch (Exception ex)
            {
                RollbackOpen(vTrans);
                Trace.Write("OverWriteTablesError:  ".ToString() + ex.Message.ToString() +
                    "\n\nStack:  ".ToString() + ex.StackTrace.ToString());
                if (vConn.State != ConnectionState.Closed)
                {
                    vConn.Close();
                }
                vConn.Dispose();
                vConn = null;
                return -99;
            }

            return 0;
        }
        private static void RollbackOpen(VistaDBTransaction vTrans)
        {
            if (vTrans == null)
            {
                return;
            }
            try
            {
                vTrans.Rollback();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Returns {column, type} pairs, where type is "I" for unquoted or "S" for quoted. The
        /// order here sets both the INSERT column list and the value order, so the two stay aligned
        /// only because both come from this method.
        /// </summary>
        private static string[,] getTableFields(string tblName)
        {
            //Hardcoded based on working with the VistaDb schema for tables in within
            //this application
            string[,] sFields = null;

            switch (tblName.ToUpper())
            {
                case "DOCS":
                    sFields = new string[,] { { "iCode", "I" }, { "DocType", "I"}, { "G1", "I" }, 
                        { "G2", "I" }, { "G3", "I" }, { "G4", "I" }, { "G5", "I" }, { "G6", "I" },
                        { "G7", "I" }, { "G8", "I" }, { "G9", "I" }, { "G10", "I" }, { "iParent", "I" }, 
                        { "sDesc", "S" }, { "sFolder", "S" }, { "sFile", "S" }, { "iFilter", "I" } };
                    break;
                case "SEEALSO":
                    sFields = new string[,] { { "iCode", "I" }, { "iCodeLink", "I" }, { "iOrder", "I" } };
                    break;
                case "SYSF1LINK":
                    sFields = new string[,] { { "ObjCD", "I" }, { "DocNo", "S" }, { "iPage", "I" } };
                    break;
                case "DECFILTER":
                    sFields = new string[,] { { "FilterCD", "I" }, { "sDesc", "S"} };
                    break;
                case "TEXTSEARCH":
                    sFields = new string[,] { { "iCode", "I" }, { "sWords", "S" } };
                    break;
                case "F1DECSCREENS":
                    sFields = new string[,] { { "ObjCD", "I" }, { "ObjDesc", "S" } };
                    break;
                case "DATAPATH":
                    sFields = new string[,] { { "DataPath", "S" }, { "SerialNo", "S" }, 
                        { "iVer", "I" }, { "iRel", "S" } };
                    break;
                case "SCREENLOCATION":
                    sFields = new string[,] { { "LocationID", "I" }, { "Top", "I" }, 
                        { "Left", "I" }, { "Width", "I" }, { "Height", "I" } };
                    break;
                // An unknown name yields a single empty pair rather than null, so callers can
                // still take GetLength(0) without a null check.
                default:
                    sFields = new string[,] { { "", "" } };
                    break;
            }

            return sFields;
        }
        /// <summary>
        /// Example: "SEEALSO" gives "INSERT INTO SEEALSO(iCode, iCodeLink, iOrder) VALUES(", which
        /// the caller completes with the value list and ")".
        /// </summary>
        private static string getInsertStatement(string tblName)
        {
            //Setup the beginnings of the insert statement for the particular table and
            //get the string back as a result (building tag)
            StringBuilder sbBaseStatement = new StringBuilder("INSERT INTO " + tblName.ToString() + "(");
            string[,] sFields = getTableFields(tblName);

            for (int i = 0; i < sFields.GetLength(0); i++)
            {
                sbBaseStatement.Append(sFields[i, 0].ToString() + ", ");
            }

            //Chop off the last comma AND space in the field names and toss in the right
            //parenthesis, plus the values parenthesis for the Insert statement
            sbBaseStatement.Remove((sbBaseStatement.Length - 2), 2);
            sbBaseStatement.Append(") VALUES(");

            //return the finished start of the statement
            return sbBaseStatement.ToString();
        }

        /// <summary>
        /// A one-element array holding null is the signal for "load every table" in the overload
        /// below.
        /// </summary>
        public static int LoadVDBtoDS(ref DataSet dsToLoad, string sFile)
        {
            //Call the OLD way when the starting table collection is empty (sTables holds only null)
            string[] sNames = new string[] { null };

            return LoadVDBtoDS(ref dsToLoad, sFile, sNames);
        }
        /// <summary>
        /// Loads the chosen tables (or all of them when sTables[0] is null) into dsToLoad, creating
        /// the DataSet if it is null. sTables must have at least one element: an empty array fails
        /// at sTables[0] inside the try and returns -99. Returns -1 for a missing file.
        /// </summary>
        public static int LoadVDBtoDS(ref DataSet dsToLoad, string sFile, string[] sTables)
        {
            //Make a whole new book of records based on the VistaDB file passed in (inverse of the
            //big overwrite that takes place with the OverWriteTables() function in this module)
            int iReturn = 0;

            if (!File.Exists(sFile.ToString()))
            {
                return -1;
            }

            if (dsToLoad == null)
            {
                dsToLoad = new DataSet();
            }

            if (sFile.Contains("'"))
            {
                sFile = sFile.Replace("'", "''");
            }

            //Set the connection up, it will vary for new or existing databases, have
            //to escape the single quote (') before setup for sFilename
            iReturn = 0;
            // In batch mode the shared vBatchConn is reused and iReturn stays 0. That connection
            // is left open at the end, because only the non-batch path closes its own connection.
            VistaDBConnection vConn = bBatch ? vBatchConn : vdbDataLayer.OpenVDB(ref iReturn, sFile,
                "ExclusiveReadWrite", "");
            if (iReturn != 0)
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
                return iReturn;
            }

            try
            {
                //Get the names of all the tables out of the database
                DataTable dtTableNames = new DataTable();

                using (VistaDBCommand vCmd = vConn.CreateCommand())
                {
                    //Setup the SQL statement to retreive the schema for the database using the [database schema]
                    //VistaDB data value. It has to be bracketed because [database schema] has a space and those
                    //two words are needed to define the schema object to be returned.  All constants/pesudo fields
                    //are listed in the VistaDB documentation.  Type constants can be retreived from the 
                    //VistaDataSchemaObjectTypes enum defined in the VistaDB.dll
                    vCmd.CommandText = "SELECT * from [database schema] where typeid = 1";

                    using (VistaDBDataReader vRdr = vCmd.ExecuteReader())
                    {
                        if (vRdr != null)
                        {
                            if (vRdr.HasRows)
                            {
                                //load the datatable/rows with what was just returned from the
                                //SQL statement against the schema.
                                dtTableNames.Load(vRdr);
                            }
                        }
                        vRdr.Close();
                    }
                }

                //Loop through each table based on what is left and fill the dataset
                foreach (DataRow dr in dtTableNames.Rows)
                {
                    // Names are matched exactly after trimming, so a requested name must use the
                    // same case as the database.
                    string sTableName = dr["name"].ToString().Trim();

                    //Compare tablename to the passed in array that holds the names of the tables we want to remake
                    //in the dataset from what wes pull out of the database in the VistaDB file.  If sTables is 
                    //empty bring all tables in or Is the table table name found in the TEMP table names column, 
                    //then it should be included in the final dataset
                    bool bIncludeName = false;
                    if (sTables[0] == null)
                    {
                        //No parameters passed in to sTables, so make the entire dataset
                        bIncludeName = true;
                    }
                    else
                    {
                        foreach (string str in sTables)
                        {
                            if (str != null)
                            {
                                if (str.Trim() == sTableName)
                                {
                                    bIncludeName = true;
                                    break;
                                }
                            }
                        }
                    }


                    if (bIncludeName)
                    {
                        //Create an SQL statement based on the tablename to tell the Adapter to pull in
                        //the entire table.
                        bool bNew = dsToLoad.Tables.Contains(sTableName.ToString()) ? false : true;
                        VistaDBDataAdapter dapt = new VistaDBDataAdapter("SELECT * FROM " + sTableName.ToString(), vConn);

                        try
                        {
                            if (bNew)
                            {
                                //If this is a NEW table bring in the schema too (no checking for
                                //existing tables and columns, this is really an initial table fill situation)
                                dapt.FillSchema(dsToLoad, SchemaType.Source, sTableName);
                            }

                            //Clear out any data that may be in the dataset for the particular table, fill it up
                            //with data records and accept that as a baseline in the DataSet
                            dsToLoad.Tables[sTableName.ToString()].Rows.Clear();

                            dapt.Fill(dsToLoad, sTableName);
                            // After loading, all rows are Unchanged, so only edits made afterwards
                            // show up as changes.
                            dsToLoad.Tables[sTableName.ToString()].AcceptChanges();
                        }
                        finally
                        {
                            if (dapt != null)
                            {
                                dapt.Dispose();
                            }
                        }
                    }
                }

                iReturn = 0;

                dtTableNames.Dispose();
                dtTableNames = null;
                if (!bBatch)
                {
                    vConn.Close();
                    vConn.Dispose();
                    vConn = null;
                }
            }
            catch (VistaDBException ex)
            {
                Trace.Write("Error populating DataSet:  ".ToString() + ex.ErrorId.ToString() + 
                    "\n\nMessage:  ".ToString() + ex.Message.ToString() + 
                    "\n\nStack:  ".ToString() + ex.StackTrace.ToString());
                iReturn = ex.ErrorId;
            }
            catch (Exception ex)
            {
                Trace.Write("Error populating DataSet:  ".ToString() + ex.Message.ToString() +
                    "\n\nStack:  ".ToString() + ex.StackTrace.ToString());
                iReturn = -99;
            }

            //Close the connection if its open
            if (!bBatch)
            {
                if (vConn != null)
                {
                    if (vConn.State != ConnectionState.Closed)
                    {
                        vConn.Close();
                    }
                    vConn.Dispose();
                }
                vConn = null;
            }
            return iReturn;
        }

        /// <summary>
        /// Compacts str_database. Opening DDA is retried while the error text reports the file is
        /// used by another process: up to iRetryMaxTimes tries at iRetryInterval ms apart, which is
        /// 40 × 750 ms = 30 s. Returns -3 if it is still locked after that, a VistaDB ErrorId, or
        /// -99.
        /// </summary>
        public static int PackVistaDB(string str_database)
        {
            bool bExclusiveOpen = false;
            int iOpenRetryTimes = 0;
            IVistaDBDDA vDDA = null;

            while (iOpenRetryTimes < iRetryMaxTimes)
            {
                try
                {
                    vDDA = VistaDBEngine.Connections.OpenDDA();
                    bExclusiveOpen = true;
                    break;
                }
                catch (VistaDBException ex)
                {
                    // Only the "used by another process" message text counts as a lock worth
                    // retrying. Any other engine error returns at once.
                    if (ex.Message.Contains("used by another process"))
                    {
                        iOpenRetryTimes++;
                        System.Threading.Thread.Sleep(iRetryInterval);
                    }
                    else
                    {
                        Trace.Write("DataError:  ".ToString() + ex.ErrorId.ToString() +
                            "\n\nMessage:  ".ToString() + ex.Message.ToString() +
                            "\n\nStack:  ".ToString() + ex.StackTrace.ToString());
                        return ex.ErrorId;
                    }
                    continue;
                }
            }

            // One last attempt after the retries run out. This lets a lock still present be
            // reported as -3 rather than as an ErrorId.
            if (!bExclusiveOpen)
            {
                try
                {
                    vDDA = VistaDBEngine.Connections.OpenDDA();
                }
                catch (VistaDBException ex)
                {
                    if (ex.Message.Contains("used by another process"))
                    {
                        return -3;
                    }
                    else
                    {
                        Trace.Write("DataError:  ".ToString() + ex.ErrorId.ToString() +
                            "\n\nMessage:  ".ToString() + ex.Message.ToString() +
                            "\n\nStack:  ".ToString() + ex.StackTrace.ToString());
                        return ex.ErrorId;
                    }
                }
                catch (Exception ex)
                {
                    Trace.Write("FileAccessError:  ".ToString() + ex.Message.ToString() +
                        "\n\nStack:  ".ToString() + ex.StackTrace.ToString());
                    return -99;
                }
            }

            try
            {
                // vDDA is disposed on every path after this call, whether the pack succeeds or
                // fails.
                vDDA.PackDatabase(str_database, null, false, null);
            }
            catch (VistaDBException ex)
            {
                Trace.Write("PackDataBaseError:  ".ToString() + ex.ErrorId.ToString() +
                    "\n\nMessage:  ".ToString() + ex.Message.ToString() +
                    "\n\nStack:  ".ToString() + ex.StackTrace.ToString());
                vDDA.Dispose();
                vDDA = null;
                return ex.ErrorId;
            }
            catch (Exception ex)
            {
                Trace.Write("PackDataBaseError:  ".ToString() + ex.Message.ToString() +
                    "\n\nStack:  ".ToString() + ex.StackTrace.ToString());
                vDDA.Dispose();
                vDDA = null;
                return -99;
            }

            vDDA.Dispose();
            vDDA = null;
            return 0;
        }
    }
}
