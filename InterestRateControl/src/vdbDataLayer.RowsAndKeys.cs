/*
 * Writes to a VistaDB file in four ways: it replaces whole tables from a DataSet, inserts a row
 * only when no row has the same key values, adds a primary key built from a fixed table-to-columns
 * map, and truncates a table that the schema lists. Each public method first checks that the file
 * exists. It then either opens its own exclusive read-write connection through OpenVDB or, when
 * bBatch is true, borrows vBatchConn and leaves it open for the caller. Results are integer codes:
 * 0 for success, -10 for a missing file, -11 for a null DataSet, -99 for non-VistaDB exceptions,
 * and the provider's ErrorId for VistaDB exceptions. A return of 1 means the existence check found
 * nothing to do. getQUAMERATablePrimaryKey yields rows of {column name, type letter}, the same
 * shape that AddRowToDB reads from keyColumns.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Windows.Forms;
using VistaDB.Provider;

namespace DataVdb
{
    public static partial class vdbDataLayer
    {
        #region Table Methods
        /// <summary>
        /// Save the DataTables to the vdb
        /// </summary>
        /// <param name="sFile"></param>
        /// <param name="dsMain"></param>
        /// <param name="tblNames"></param>
        /// <returns></returns>
        public static int OverWriteTables(string sFile,
                                          ref DataSet dsMain,
                                          params string[] tblNames)
        {
            /*** Check if the file exists ***/
            int Rtn = 0;
            // The existence check runs before any other work, so -10 always means a missing file
            // and never a provider failure. A null sFile throws here instead of returning a code.
            if (!File.Exists(sFile.ToString()))
                return Rtn = -10;

            // A null DataSet is rejected with -11 before the file is opened, so no connection
            // needs cleanup.
            if (dsMain == null)
                return Rtn = -11;

            /*** This fixes if some user is using a ' in their directory/file string ***/
            if (sFile.Contains("'"))
                sFile = sFile.Replace("'", "''");

            /*** Open the vdb file ***/
            Rtn = 0;

            // The path passed to OpenVDB, getCurrPW and getOldPW is the one with doubled quotes.
            // OpenVDB reports failure by setting Rtn to a nonzero value while it may still hand
            // back a connection object.
            VistaDBConnection conn = OpenVDB(ref Rtn,
                                             sFile,
                                             "ExclusiveReadWrite",
                                             getCurrPW(sFile),
                                             getOldPW(sFile));
            // After a failed open, a connection that is not already closed is closed and disposed,
            // and OpenVDB's code goes back to the caller unchanged.
            if (Rtn != 0)
            {
                if (conn != null
                && conn.State != ConnectionState.Closed)
                {
                    conn.Close();
                    conn.Dispose();
                }

                conn = null;
                return Rtn;
            }

            try
            {
                // The command starts with empty text because its CommandText is replaced for each
                // table. It exists to hold the transaction and to run each TRUNCATE.
                using (VistaDBCommand comm = new VistaDBCommand("",
                                                          conn))
                {
                    // Every truncate and insert runs in one transaction, so a failure leaves the
                    // file as it was.
                    comm.Transaction = conn.BeginTransaction();
                    // Tables are handled in the order given, and null or empty names are skipped.
                    // If a name has no matching table in dsMain, Tables[s] returns null and the
                    // AcceptChanges call throws, which ends in the general catch and returns -99.
                    foreach (string tblName in tblNames)
                        {
                        if (tblName != null
                        && tblName.Length > 0)
                        {
                            // The name is uppercased for both the SQL and the DataSet lookup.
                            // DataTableCollection still finds a table whose name differs only in
                            // case when just one table matches that way.
                            string s = tblName.ToUpper();

                            comm.CommandText = "Truncate table " + s.ToString() + ";";
                            comm.ExecuteNonQuery();

                            // AcceptChanges first puts every row in the Unchanged state and drops
                            // rows marked Deleted. This order is required because SetAdded throws
                            // on any row that is not Unchanged. Marking every row Added makes the
                            // adapter insert all of them into the emptied table.
                            dsMain.Tables[s].AcceptChanges();
                            foreach (DataRow dr in dsMain.Tables[s].Rows)
                                dr.SetAdded();

                            // The SELECT * adapter gives the command builder the table's column
                            // list for the INSERT it generates. Only InsertCommand is assigned,
                            // because every row is Added and no update or delete is ever needed.
                            using (VistaDBDataAdapter adap = new VistaDBDataAdapter("SELECT * FROM " + s,
                                                                                     conn))
                            {
                                using (VistaDBCommandBuilder build = new VistaDBCommandBuilder(adap))
                                {
                                    adap.InsertCommand = build.GetInsertCommand();
                                    adap.Update(dsMain,
                                                s);
                                }
                            }

                            // After the inserts, the rows are accepted again so the DataSet shows
                            // no pending changes and matches what was written.
                            dsMain.Tables[s.ToString()].AcceptChanges();
                        }
                    }
                    // The commit is reached only after every named table has been truncated and
                    // refilled without an exception.
                    comm.Transaction.Commit();
                }

                // On success the connection this method opened is released before 0 is returned.
                conn.Close();
                conn.Dispose();
                conn = null;
            }
            catch (VistaDB.Diagnostic.VistaDBException xe)
            {
                // Provider errors log the VistaDB ErrorId together with the message and the stack
                // trace.
                TraceWrite("OverWriteTablesError:  " + xe.ErrorId.ToString()
                           + "\n\nMessage:  " + xe.Message.ToString()
                           + "\n\nStack:  " + xe.StackTrace.ToString());

                // A failure partway through the list leaves the transaction uncommitted, and
                // closing the connection rolls every table back.
                if (conn.State != ConnectionState.Closed)
                    conn.Close();

                conn.Dispose();
                conn = null;
                // The caller receives the provider's own ErrorId, so VistaDB failures can be told
                // apart from the fixed -10, -11 and -99 codes.
                return Rtn = xe.ErrorId;
            }
            catch (Exception e)
            {
                // Any other exception, such as a table name missing from dsMain, is logged without
                // an error id and reported as -99.
                TraceWrite("OverWriteTablesError:  " + e.Message.ToString()
                           + "\n\nStack:  " + e.StackTrace.ToString());

                if (conn.State != ConnectionState.Closed)
                    conn.Close();

                conn.Dispose();
                conn = null;
                return Rtn = -99;
            }

            // Success is always 0. No count of the rows written is returned.
            return 0; //Success
        }

        #endregion

        #region table info procedures
        /// <summary>
        /// Maps a table name, compared after ToUpper so case does not matter, to its key columns as
        /// rows of {column name, type letter}. "S" is the letter AddRowToDB treats as a quoted
        /// string, and "I" goes in unquoted. For example, "penaltytable" gives
        /// {{"ModNo","I"},{"PenaltyNo","I"}}. Every call builds a new array. A null tblName throws
        /// at the ToUpper call.
        /// </summary>
        private static string[,] getQUAMERATablePrimaryKey(string tblName)
        {
            string[,] allFlds = null;
            string tn = tblName.ToUpper();

            switch (tn)
            {
                // DBINFO, COMPRESULTS and any unlisted name all get the single placeholder row
                // {"none","none"}. AddPrimaryKeyToTable uses column 0 as it stands, so for these
                // names its statement names a column called none.
                case "DBINFO":
                    allFlds = new string[1, 2] { { "none", "none" } };
                    break;

                case "TBLINFO":
                    allFlds = new string[1, 2] { { "TblName", "S" } };
                    break;

                case "STARTUPDATA":
                    allFlds = new string[3, 2] { { "ItemType", "I" }
                    , { "ItemDesc", "S" }
                    , { "ItemData", "S" } };
                    break;

                case "CURRENTJURISDICTION":
                    allFlds = new string[3, 2] { { "CodeNo1", "I" }
                    , { "CodeNo2", "I" }
                    , { "JurisdictionCode", "I" } };
                    break;

                case "JURISDICTIONSUSED":
                    allFlds = new string[1, 2] { { "JurCD", "I" } };
                    break;

                case "PENRESLINK":
                    allFlds = new string[3, 2] { { "ModNo", "I" }
                    , { "PenaltyCode", "I" }
                    , { "PenaltyNum", "I" } };
                    break;

                case "TINDATA":
                    allFlds = new string[3, 2] { { "cTIN", "S" }
                    , { "ValueCode", "I" }
                    , { "sValue", "S" } };
                    break;

                case "MODULEACTIVITY":
                    allFlds = new string[3, 2] { { "ModNo", "I" }
                    , { "FormCode", "I" }
                    , { "PenaltyCode", "I" } };
                    break;

                case "PENALTYTABLE":
                    allFlds = new string[2, 2] { { "ModNo", "I" }
                    , { "PenaltyNo", "I" } };
                    break;

                case "TRANSVALUE":
                    allFlds = new string[4, 2] { { "ModNo", "I" }
                    , { "RecTran", "I" }
                    , { "ValueCode", "I" }
                    , { "sValue", "S" } };
                    break;

                case "MODULEVALUE":
                    allFlds = new string[2, 2] { { "ModNo", "I" }
                    , { "ValueCode", "I" } };
                    break;

                case "MODULESTATUS":
                    allFlds = new string[2, 2] { { "ModNo", "I" }
                    , { "StatusCode", "I" } };
                    break;

                case "MODULENOTICE":
                    allFlds = new string[3, 2] { { "ModNo", "I" }
                    , { "NoticeType", "S" }
                    , { "NotUniCntr", "I" } };
                    break;

                case "MFSTATUS":
                    allFlds = new string[3, 2] { { "ModNo", "I" }
                    , { "MFStatusCode", "I" }
                    , { "MFUniCntr", "I" } };
                    break;

                case "ABSTRACT":
                    allFlds = new string[4, 2] { { "ModNo", "I" }
                    , { "RecTran", "I" }
                    , { "AbstNum", "S" }
                    , { "AbstUniCntr", "I" } };
                    break;

                case "LIABILITY":
                    allFlds = new string[3, 2] { { "ModNo", "I" }
                    , { "RecTran", "I" }
                    , { "LiabCount", "I" } };
                    break;

                case "RET11ABSTR":
                    allFlds = new string[4, 2] { { "ModNo", "I" }
                    , { "RecTran", "I" }
                    , { "IRSNum", "I" }
                    , { "Ret11UniCntr", "I" } };
                    break;

                case "STATERED":
                    allFlds = new string[4, 2] { { "ModNo", "I" }
                    , { "RecTran", "I" }
                    , { "StateCode", "S" }
                    , { "StateRefUniCntr", "I" } };
                    break;

                case "QUICKRECHEADER":
                    allFlds = new string[2, 2] { { "ModNo", "I" }
                    , { "QuickNum", "I" } };
                    break;

                case "QUICKREC":
                    allFlds = new string[3, 2] { { "ModNo", "I" }
                    , { "QuickNum", "I" }
                    , { "RecTran", "I" } };
                    break;

                case "FTDOPTLIC":
                    allFlds = new string[1, 2] { { "ModNo", "I" } };
                    break;

                case "DECINTTBLS":
                    allFlds = new string[1, 2] { { "IntNo", "I" } };
                    break;

                case "INTERESTTBLS":
                    allFlds = new string[2, 2] { { "IntNo", "I" }
                    , { "BegDate", "I"} };
                    break;

                case "NETTINS":
                    allFlds = new string[2, 2] { { "SerNo", "S" }
                    , { "cTIN", "S" } };
                    break;

                case "COMPRESULTS":
                    allFlds = new string[1, 2] { { "none", "none" } };
                    break;

                case "MODSUMM":
                    allFlds = new string[1, 2] { { "RecMod", "I" } };
                    break;

                case "TINS":
                    allFlds = new string[2, 2] { { "cTIN", "S" }
                    , { "FedSt", "I" } };
                    break;

                case "RESTRICTMODRNG":
                    allFlds = new string[1, 2] { { "Group", "I" } };
                    break;

                case "MODHEADER":
                    allFlds = new string[1, 2] { { "ModNo", "I" } };
                    break;

                case "TRANSCRIPT":
                    allFlds = new string[2, 2] { { "ModNo", "I" }
                    , { "RecTran", "I" } };
                    break;

                case "RUNMETHS":
                    allFlds = new string[2, 2] { { "RMNo", "I" }
                    , { "MethRec", "I" } };
                    break;

                case "CURRENCYRATES":
                    allFlds = new string[2, 2] { { "CurrencyCode", "I" }
                    , { "RateDate", "I" } };
                    break;

                case "CURRENCYAVGRATES":
                    allFlds = new string[3, 2] { { "CurrencyCode", "I" }
                    , { "DateFrom", "I" }
                    , { "DateTo", "I" } };
                    break;

                case "CURRENCYRATESUSED":
                    allFlds = new string[1, 2] { { "CurrencyCode", "I" } };
                    break;

                case "COMPCURRENCYRATES":
                    allFlds = new string[1, 2] { { "CurrencyCode", "I" } };
                    break;

                case "REGISTRANTS":
                    allFlds = new string[1, 2] { { "RegNo", "I" } };
                    break;

                case "REGISTRANTDETAIL":
                    allFlds = new string[2, 2] { { "RegNo", "I" }
                    , { "CatNo", "I" } };
                    break;

                case "COMPPROVISIONDATA":
                    allFlds = new string[1, 2] { { "ProvRsvDate", "I" } };
                    break;

                case "TAXEFFECTINGDETAIL":
                    allFlds = new string[3, 2] { { "iRecJur", "I" }
                    , { "TETypeCD", "I" }
                    , { "EntCD", "I" } };
                    break;

                default:
                    allFlds = new string[1, 2] { { "none", "none" } };
                    break;
            }

            return allFlds;
        }

        /// <summary>
        /// Returns the rows of allFlds whose name in column 0 does not appear among the names in
        /// primKeys, keeping both columns and the original order. The first pass collects only the
        /// key names that actually occur in allFlds and counts them in sCnt, and the result is
        /// sized to allFlds rows minus sCnt. For example, allFlds {ModNo, RecTran, Amt} with
        /// primKeys {ModNo, RecTran} gives sCnt 2 and a one-row result {Amt}. Names are compared
        /// with exact, case-sensitive string equality.
        /// </summary>
        private static string[,] getF48TableFieldsWithoutPrimKeys(string[,] allFlds,
                                                                  string[,] primKeys)
        {
            string[] sKeys = new string[primKeys.GetLength(0)];
            int sCnt = 0;

            int i, j;
            for (i = 0; i < primKeys.GetLength(0); i++)
            {
                for (j = 0; j < allFlds.GetLength(0); j++)
                {
                    if (primKeys[i, 0].ToString() == allFlds[j, 0].ToString())
                    {
                        sKeys[sCnt] = primKeys[i, 0].ToString();
                        sCnt++;
                        // The break stops the search at the first match, so each key is counted at
                        // most once for each entry in primKeys.
                        break;
                    }
                }
            }

            // When no key name matched, such as with the {"none","none"} placeholder, sKeys holds
            // only nulls. The second pass then copies every row of allFlds unchanged.
            bool bNoKeys = sKeys[0] == null ? true : false;

            string[,] fldsWithoutKeys = new string[allFlds.GetLength(0) - sCnt, allFlds.GetLength(1)];
            // sCnt is reused as the write position into the result once the count is no longer
            // needed.
            sCnt = 0;

            for (int i1 = 0; i1 < allFlds.GetLength(0); i1++)
            {
                bool foundVal = false;

                if (!bNoKeys)
                {
                    // sKeys can end in null slots past the matched keys. Comparing a non-null name
                    // to null never matches, so those slots do not affect the result.
                    foreach (string sVal in sKeys)
                    {
                        if (allFlds[i1, 0].ToString() == sVal)
                        {
                            foundVal = true;
                            break;
                        }
                    }
                }

                if (!foundVal)
                {
                    fldsWithoutKeys[sCnt, 0] = allFlds[i1, 0];
                    fldsWithoutKeys[sCnt, 1] = allFlds[i1, 1];
                    sCnt++;
                }
            }
            return fldsWithoutKeys;
        }

        #endregion

        /// <summary>
        /// Runs insertScript as a single non-query command against the file and returns 0 on
        /// success. Despite the name, no key checking happens here; the script is executed exactly
        /// as passed. Failures are logged and returned as the provider's ErrorId or as -99.
        /// </summary>
        public static int AddPKtoTable(string sFile, string insertScript, bool bBatch)
        {
            /*** Check if the file exists ***/
            VistaDBConnection conn;

            int Rtn = 0;
            if (!File.Exists(sFile.ToString()))
                return Rtn = -10;

            // In batch mode the file is only checked for existence. It is not reopened, the quote
            // doubling is skipped, and the shared vBatchConn is used instead.
            if (!bBatch)
            {
                /*** This fixes if some user is using a ' in their directory/file string ***/
                if (sFile.Contains("'"))
                    sFile = sFile.Replace("'", "''");

                /*** Open the vdb file ***/
                Rtn = 0;

                conn = OpenVDB(ref Rtn,
                               sFile,
                               "ExclusiveReadWrite",
                               getCurrPW(sFile),
                               getOldPW(sFile));
                if (Rtn != 0)
                {
                    if (conn != null
                    && conn.State != ConnectionState.Closed)
                    {
                        conn.Close();
                        conn.Dispose();
                    }

                    conn = null;
                    return Rtn;
                }
            }
            else
                conn = vBatchConn;

            try
            {
                using (VistaDBCommand sComm = new VistaDBCommand())
                {
                    // No transaction is attached, so the script runs as a single statement on its
                    // own.
                    sComm.Connection = conn;

                    sComm.CommandText = insertScript;

                    sComm.ExecuteNonQuery();
                }
            }
            catch (VistaDB.Diagnostic.VistaDBException xe)
            {
                TraceWrite("SaveDataError:  " + xe.ErrorId.ToString()
                           + "\n\nMessage:  " + xe.Message.ToString()
                           + "\n\nStack:  " + xe.StackTrace.ToString());

                // After an error the batch connection is left open so the caller's later batch
                // calls can keep using it. Only a connection opened here is closed.
                if (!bBatch)
                {
                    if (conn.State != ConnectionState.Closed)
                        conn.Close();

                    conn.Dispose();
                    conn = null;
                }

                return Rtn = xe.ErrorId;
            }
            catch (Exception e)
            {
                TraceWrite("SaveDataError:  " + e.Message.ToString()
                           + "\n\nStack:  " + e.StackTrace.ToString());

                if (!bBatch)
                {
                    if (conn.State != ConnectionState.Closed)
                        conn.Close();

                    conn.Dispose();
                    conn = null;
                }

                return Rtn = -99;
            }

            // The owned connection is closed only when this call opened it. A batch connection
            // stays with the caller.
            if (!bBatch)
            {
                conn.Close();
                conn.Dispose();
                conn = null;
            }

            return 0; //Success
        }

        /// <summary>
        /// Inserts a row through insertScript only when a lookup on the given key values finds no
        /// existing row. It returns 0 when the row is inserted and 1 when a matching row already
        /// exists and nothing is written. Errors in the insert come back as the provider's ErrorId
        /// or -99, while errors in the lookup are rethrown. keyValues[i] pairs with keyColumns[i,
        /// 0] for the column name and keyColumns[i, 1] for the type letter.
        /// </summary>
        public static int AddRowToDB(string sFile, string insertScript, bool bBatch, string[] keyValues, string[,] keyColumns, string TblName)
        {
            /*** Check if the file exists ***/
            VistaDBConnection conn;

            int Rtn = 0;
            if (!File.Exists(sFile.ToString()))
                return Rtn = -10;

            if (!bBatch)
            {
                /*** This fixes if some user is using a ' in their directory/file string ***/
                if (sFile.Contains("'"))
                    sFile = sFile.Replace("'", "''");

                /*** Open the vdb file ***/
                Rtn = 0;

                conn = OpenVDB(ref Rtn,
                               sFile,
                               "ExclusiveReadWrite",
                               getCurrPW(sFile),
                               getOldPW(sFile));
                if (Rtn != 0)
                {
                    if (conn != null
                    && conn.State != ConnectionState.Closed)
                    {
                        conn.Close();
                        conn.Dispose();
                    }

                    conn = null;
                    return Rtn;
                }
            }
            else
                conn = vBatchConn;


            DataTable dt = new DataTable();
            bool keysFound = false;

            // For example, TblName "ABSTRACT", keyColumns {{"ModNo","I"},{"AbstNum","S"}} and
            // keyValues {"12","AB'C"} produce: SELECT 'X' FROM [ABSTRACT] WHERE [ModNo] = 12 AND
            // [AbstNum] = 'AB''C';
            StringBuilder sString = new StringBuilder("SELECT 'X' FROM [" + TblName + "] WHERE ");

            int i;
            // The loop length comes from keyValues, so keyColumns must have at least as many rows
            // as keyValues has elements.
            for (i = 0; i < keyValues.Length; i++)
            {
                // Only the exact letter "S" gets quotes. A value of any other type is written into
                // the SQL as bare text.
                bool isString = keyColumns[i, 1] == "S";
                // Doubling each apostrophe keeps a quote inside a string value from ending the
                // literal.
                string keyValue = isString && keyValues[i] != null ? keyValues[i].Replace("'", "''") : keyValues[i];

                sString.Append("[" + keyColumns[i, 0] + "] = " + (isString ? "'" : "")
                                + keyValue + (isString ? "'" : ""));
                sString.Append(" AND ");
            }

            // Removing the last five characters drops the trailing " AND " that the loop appends
            // after every term.
            string sComm = sString.ToString().Substring(0, sString.Length - 5) + ";";

            // An error in the lookup is thrown to the caller instead of being returned as a code, after
            // a connection opened here is closed.
            try
            {
                using (VistaDBCommand comm = conn.CreateCommand())
                {
                    comm.CommandText = sComm;

                    using (VistaDBDataReader dataReader = comm.ExecuteReader())
                    {
                        // The reader is loaded only when it has rows, so dt stays empty when no
                        // match is found.
                        if (dataReader != null
                        && dataReader.HasRows)
                            dt.Load(dataReader);

                        dataReader.Close();
                    }

                    // Any returned row, however many there are, counts as an existing key.
                    if (dt.Rows.Count > 0)
                        keysFound = true;
                }
            }
            catch
            {
                // A connection opened here is closed before the rethrow. The batch connection
                // stays open for the caller.
                if (!bBatch)
                {
                    conn.Close();
                    conn.Dispose();
                }

                throw;
            }

            // The insert runs only when the lookup found no matching row. Both steps use the same
            // connection, so in batch mode they share vBatchConn.
            if (!keysFound)
            {
                try
                {
                    using (VistaDBCommand insComm = new VistaDBCommand())
                    {
                        insComm.Connection = conn;

                        insComm.CommandText = insertScript;

                        insComm.ExecuteNonQuery();
                    }
                }
                catch (VistaDB.Diagnostic.VistaDBException xe)
                {
                    TraceWrite("SaveDataError:  " + xe.ErrorId.ToString()
                               + "\n\nMessage:  " + xe.Message.ToString()
                               + "\n\nStack:  " + xe.StackTrace.ToString());

                    if (!bBatch)
                    {
                        if (conn.State != ConnectionState.Closed)
                            conn.Close();

                        conn.Dispose();
                        conn = null;
                    }

                    return Rtn = xe.ErrorId;
                }
                catch (Exception e)
                {
                    TraceWrite("SaveDataError:  " + e.Message.ToString()
                               + "\n\nStack:  " + e.StackTrace.ToString());

                    if (!bBatch)
                    {
                        if (conn.State != ConnectionState.Closed)
                            conn.Close();

                        conn.Dispose();
                        conn = null;
                    }

                    return Rtn = -99;
                }

                // After a successful insert, Rtn still holds the 0 set by the open step, and that
                // 0 is what gets returned.
                if (!bBatch)
                {
                    conn.Close();
                    conn.Dispose();
                    conn = null;
                }
            }
            else
            {
                if (!bBatch)
                {
                    conn.Close();
                    conn.Dispose();
                    conn = null;
                }

                // A return of 1 tells the caller the row was skipped because its key values
                // already exist, not that an error occurred.
                Rtn = 1;
            }

            return Rtn;
        }

        /// <summary>
        /// Adds a primary key named tblName + "Index", using the columns from
        /// getQUAMERATablePrimaryKey. It returns 1 without changes when a schema entry with that
        /// name already exists, so calling it again is harmless.
        /// </summary>
        public static int AddPrimaryKeyToTable(string sFile, string tblName, bool bBatch)
        {
            /*** Check if the file exists ***/
            VistaDBConnection conn;

            int Rtn = 0;
            if (!File.Exists(sFile.ToString()))
                return Rtn = -10;

            if (!bBatch)
            {
                /*** This fixes if some user is using a ' in their directory/file string ***/
                if (sFile.Contains("'"))
                    sFile = sFile.Replace("'", "''");

                /*** Open the vdb file ***/
                Rtn = 0;

                conn = OpenVDB(ref Rtn,
                               sFile,
                               "ExclusiveReadWrite",
                               getCurrPW(sFile),
                               getOldPW(sFile));
                if (Rtn != 0)
                {
                    if (conn != null
                    && conn.State != ConnectionState.Closed)
                    {
                        conn.Close();
                        conn.Dispose();
                    }

                    conn = null;
                    return Rtn;
                }
            }
            else
                conn = vBatchConn;

            // The lookup below has no catch, so a failure while reading the schema goes to the
            // caller as an exception instead of a code.
            DataTable dt = new DataTable();
            bool keysFound = false;

            using (VistaDBCommand comm = conn.CreateCommand())
            {
                // The [database schema] table is searched for an entry named tblName followed by
                // "Index", so "PENALTYTABLE" looks for 'PENALTYTABLEIndex'. A null tblName becomes
                // an empty name here, then getQUAMERATablePrimaryKey throws on it and the general
                // catch returns -99.
                comm.CommandText = "SELECT name FROM [database schema] WHERE name = '" + (tblName ?? "").Replace("'", "''") + "Index';";

                using (VistaDBDataReader dataReader = comm.ExecuteReader())
                {
                    if (dataReader != null
                    && dataReader.HasRows)
                        dt.Load(dataReader);

                    dataReader.Close();
                }

                if (dt.Rows.Count > 0)
                    keysFound = true;
            }

            if (!keysFound)
            {
                try
                {
                    string[,] fldKeys = getQUAMERATablePrimaryKey(tblName);

                    StringBuilder sString = new StringBuilder();

                    int i;
                    for (i = 0; i <= fldKeys.GetUpperBound(0); i++)
                    {
                        sString.Append("[" + fldKeys[i, 0] + "],");
                    }

                    string flds = sString.ToString().Substring(0, sString.Length - 1);

                    // For "TRANSVALUE" this builds: ALTER TABLE [TRANSVALUE] ADD CONSTRAINT
                    // [TRANSVALUEIndex] PRIMARY KEY ([ModNo],[RecTran],[ValueCode],[sValue]);
                    // tblName is used with the case the caller gave, while the choice of key
                    // columns ignores case.
                    string sComm = "ALTER TABLE [" + tblName + "] ADD CONSTRAINT [" + tblName + "Index] PRIMARY KEY (" + flds + ");";

                    using (VistaDBCommand sComm2 = new VistaDBCommand())
                    {
                        sComm2.Connection = conn;

                        sComm2.CommandText = sComm;

                        sComm2.ExecuteNonQuery();
                    }
                }
                catch (VistaDB.Diagnostic.VistaDBException xe)
                {
                    TraceWrite("SaveDataError:  " + xe.ErrorId.ToString()
                               + "\n\nMessage:  " + xe.Message.ToString()
                               + "\n\nStack:  " + xe.StackTrace.ToString());

                    if (!bBatch)
                    {
                        if (conn.State != ConnectionState.Closed)
                            conn.Close();

                        conn.Dispose();
                        conn = null;
                    }

                    return Rtn = xe.ErrorId;
                }
                catch (Exception e)
                {
                    TraceWrite("SaveDataError:  " + e.Message.ToString()
                               + "\n\nStack:  " + e.StackTrace.ToString());

                    if (!bBatch)
                    {
                        if (conn.State != ConnectionState.Closed)
                            conn.Close();

                        conn.Dispose();
                        conn = null;
                    }

                    return Rtn = -99;
                }

                // Once the constraint is added, an owned connection is released and the 0 from the
                // open step is returned.
                if (!bBatch)
                {
                    conn.Close();
                    conn.Dispose();
                    conn = null;
                }
            }
            else {

                if (!bBatch)
                {
                    conn.Close();
                    conn.Dispose();
                    conn = null;
                }
                // A return of 1 means the index name already exists and the table was left
                // unchanged.
                Rtn = 1;
            }

            return Rtn;
        }

        /// <summary>
        /// Empties a table only when [database schema] has an entry whose name equals tblName. It
        /// returns 0 after a truncate, 1 when no such entry exists, and otherwise the provider's
        /// ErrorId or -99. With bBatch true it runs on vBatchConn and leaves that connection open.
        /// </summary>
        public static int TruncateTable(string sFile, string tblName, bool bBatch)
        {
            /*** Check if the file exists ***/
            VistaDBConnection conn;

            int Rtn = 0;
            if (!File.Exists(sFile.ToString()))
                return Rtn = -10;

            if (!bBatch)
            {
                /*** This fixes if some user is using a ' in their directory/file string ***/
                if (sFile.Contains("'"))
                    sFile = sFile.Replace("'", "''");

                /*** Open the vdb file ***/
                Rtn = 0;

                conn = OpenVDB(ref Rtn,
                               sFile,
                               "ExclusiveReadWrite",
                               getCurrPW(sFile),
                               getOldPW(sFile));
                if (Rtn != 0)
                {
                    if (conn != null
                    && conn.State != ConnectionState.Closed)
                    {
                        conn.Close();
                        conn.Dispose();
                    }

                    conn = null;
                    return Rtn;
                }
            }
            else
                conn = vBatchConn;

            DataTable dt = new DataTable();
            bool keysFound = false;

            using (VistaDBCommand comm = conn.CreateCommand())
            {
                // The name is matched as given, with no "Index" suffix, so the lookup checks for
                // the table itself.
                comm.CommandText = "SELECT name FROM [database schema] WHERE name = '" + (tblName ?? "").Replace("'", "''") + "';";

                using (VistaDBDataReader dataReader = comm.ExecuteReader())
                {
                    if (dataReader != null
                    && dataReader.HasRows)
                        dt.Load(dataReader);

                    dataReader.Close();
                }

                if (dt.Rows.Count > 0)
                    keysFound = true;
            }

            // In this method keysFound only means the table exists. The flag name is shared with
            // the other methods.
            if (keysFound)
            {
                try
                {
                    // The table name goes into the TRUNCATE statement without brackets or quoting,
                    // unlike the statements in the other methods.
                    string sComm = "truncate table " + tblName + ";";

                    using (VistaDBCommand sComm2 = new VistaDBCommand())
                    {
                        sComm2.Connection = conn;

                        sComm2.CommandText = sComm;

                        sComm2.ExecuteNonQuery();
                    }
                }
                catch (VistaDB.Diagnostic.VistaDBException xe)
                {
                    TraceWrite("SaveDataError:  " + xe.ErrorId.ToString()
                               + "\n\nMessage:  " + xe.Message.ToString()
                               + "\n\nStack:  " + xe.StackTrace.ToString());

                    if (!bBatch)
                    {
                        if (conn.State != ConnectionState.Closed)
                            conn.Close();

                        conn.Dispose();
                        conn = null;
                    }

                    return Rtn = xe.ErrorId;
                }
                catch (Exception e)
                {
                    TraceWrite("SaveDataError:  " + e.Message.ToString()
                               + "\n\nStack:  " + e.StackTrace.ToString());

                    if (!bBatch)
                    {
                        if (conn.State != ConnectionState.Closed)
                            conn.Close();

                        conn.Dispose();
                        conn = null;
                    }

                    return Rtn = -99;
                }

                if (!bBatch)
                {
                    conn.Close();
                    conn.Dispose();
                    conn = null;
                }
            }
            else
            {
                if (!bBatch)
                {
                    conn.Close();
                    conn.Dispose();
                    conn = null;
                }

                // A return of 1 means the schema had no such table, so there was nothing to
                // truncate.
                Rtn = 1;
            }

            return Rtn;
        }
    }
}
