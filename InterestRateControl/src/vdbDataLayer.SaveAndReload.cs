/*
 * Keeps an in-memory pair of DataSets in step with a VistaDB file. dsMain holds the user tables.
 * dsTblInfo holds a TblInfo table with one UpdateCnt counter per table and a DBInfo table whose
 * row 0 carries a file-wide UpdateCnt. Each public method opens the file through OpenVDB and reads
 * a fresh snapshot of the file's TblInfo. It compares those counters with the in-memory ones to
 * decide which tables must be reloaded, then advances the counters and writes both bookkeeping
 * tables back. Results come back as int codes: 0 for success, negative values for argument or
 * general failures, and the VistaDB ErrorId for library exceptions.
 */
using System;
using System.Text;
using VistaDB;
using VistaDB.DDA;
using VistaDB.Provider;
using VistaDB.Diagnostic;

namespace DataVdb
{
    public static partial class vdbDataLayer
    {
        /// <summary>
        /// Writes pending changes of the requested dsMain tables to sFile and refreshes tables
        /// whose file counter has moved. Returns -10 when the file is absent, -11 when either
        /// DataSet is null, and 0 without opening the file when dsMain has nothing pending. Returns
        /// the OpenVDB code when opening fails, the VistaDB ErrorId or -99 when an exception is
        /// caught, and 0 on success. When bBatch is set, the class-level vBatchConn is used instead
        /// of a new connection and is left open afterwards.
        /// </summary>
        public static int SaveDataChanges(string sFile, ref System.Data.DataSet dsMain, ref System.Data.DataSet dsTblInfo, params string[] sTables)
        {
            int iRet;
            bool bTableFound;
            string strTableName;
            int iAddTotalCount;
            int newUpdateCnt;
            VistaDBConnection vConn;

            //localized changes
            if (!System.IO.File.Exists(sFile.ToString()))
            {
                return -10;
            }
            if (dsMain == null || dsTblInfo == null)
            {
                return -11;
            }
            if (dsMain.GetChanges() == null)
            {
                return 0;
            }
            // The apostrophe doubling happens after the existence check, so File.Exists sees the
            // raw path while OpenVDB, getCurrPW and getOldPW receive the doubled form; a folder
            // named Q'1 reaches them as Q''1.
            if (sFile.Contains("'"))
            {
                sFile = sFile.Replace("'", "''");
            }

            //open the connection
            iRet = 0;
            // OpenVDB reports its status through iRet, which must be zero before vConn is used;
            // the last two arguments come from getCurrPW and getOldPW for the same escaped path.
            vConn = (bBatch ? vBatchConn : vdbDataLayer.OpenVDB(ref iRet, sFile, "ExclusiveReadWrite", vdbDataLayer.getCurrPW(sFile), vdbDataLayer.getOldPW(sFile)));
            if (iRet != 0)
            {
                // On failure the connection may be null or already closed, so it is only closed
                // and disposed when it exists and is still open; the OpenVDB code is handed back
                // unchanged.
                if ((vConn != null) && (vConn.State != System.Data.ConnectionState.Closed))
                {
                    vConn.Close();
                    vConn.Dispose();
                }
                vConn = null;
                return iRet;
            }

            //open any existing stuff
            iAddTotalCount = 0;
            // tblinfoCurrent is a snapshot of the file's TblInfo taken before any write. Comparing
            // its UpdateCnt values with dsTblInfo shows which tables changed in the file since
            // dsMain was loaded. It is read before the try block, so an exception here is not
            // turned into a return code.
            System.Data.DataSet tblinfoCurrent = new System.Data.DataSet();
            using (VistaDBDataAdapter dataAdapter = new VistaDBDataAdapter("SELECT * FROM TblInfo", vConn))
            {
                dataAdapter.FillSchema(tblinfoCurrent, System.Data.SchemaType.Source, "TblInfo");
                dataAdapter.Fill(tblinfoCurrent, "TblInfo");
                // The snapshot is only read, never written back; accepting it simply leaves every
                // row Unchanged.
                tblinfoCurrent.Tables["TblInfo"].AcceptChanges();
            }

            try
            {
                using (VistaDBCommand command = new VistaDBCommand("", vConn))
                {
                    //now loop through any available tables
                    foreach (System.Data.DataTable dtbl in dsMain.Tables)
                    {
                        // Names are uppercased so the match against sTables and the DBINFO and
                        // TBLINFO exclusion ignore case. DataTableCollection's indexer falls back
                        // to a case-insensitive match, so the uppercased name still finds the
                        // table in dsMain.
                        strTableName = dtbl.TableName.ToUpper();

                        //check to make sure that this is one of the requested tables
                        bTableFound = false;
                        // A null first element selects every table. Otherwise null entries are
                        // skipped, and each name is trimmed and uppercased before comparison, so "
                        // rates " matches a table named Rates.
                        if (sTables[0] == null)
                        {
                            //if the first element in null, then they want all of the tables
                            bTableFound = true;
                        }
                        else
                        {
                            //see if this table matches
                            foreach (string str in sTables)
                            {
                                if (str != null)
                                {
                                    if (str.Trim().ToUpper() == strTableName)
                                    {
                                        bTableFound = true;
                                        break;
                                    }
                                }
                            }
                        }
                        // DBInfo and TblInfo hold the bookkeeping counters and are written after
                        // the loop, so they are never saved here as ordinary tables even when
                        // requested.
                        if ((strTableName.ToString() != "DBINFO") && (strTableName.ToString() != "TBLINFO"))
                        {
                            if (bTableFound)
                            {
                                //check for changes
                                System.Data.DataTable tblChanges = dtbl.GetChanges();
                                // A requested table with no pending edits is still reloaded when
                                // its file counter differs from the in-memory one, for example
                                // file 12 against memory 11, so dsMain picks up rows saved to the
                                // file in the meantime.
                                if (tblChanges == null)
                                {
                                    //Checks the tblInfo updateCounts with the Current Updat count
                                    System.Data.DataRow[] dtblInfoCur = dsTblInfo.Tables["TblInfo"].Select("TblName = '" + strTableName.ToString() + "'");
                                    System.Data.DataRow[] dtblInfo = tblinfoCurrent.Tables["TblInfo"].Select("TblName = '" + strTableName.ToString() + "'");
                                    if (dtblInfoCur.Length > 0 && dtblInfo.Length > 0 && Convert.ToInt32(dtblInfo[0]["UpdateCnt"]) != Convert.ToInt32(dtblInfoCur[0]["UpdateCnt"]))
                                    {
                                        using (var dataAdapter = new VistaDBDataAdapter("SELECT * FROM " + strTableName.ToString(), vConn))
                                        {
                                            // Rows are cleared before Fill so rows removed from
                                            // the file also disappear from memory; AcceptChanges
                                            // marks the reloaded rows Unchanged so the next save
                                            // does not write them back.
                                            dsMain.Tables[strTableName.ToString()].Rows.Clear();
                                            dataAdapter.Fill(dsMain, strTableName.ToString());
                                            dsMain.Tables[strTableName.ToString()].AcceptChanges();
                                        }
                                        // The in-memory counter takes the file value and the row
                                        // is accepted. The TblInfo write after the loop then sees
                                        // no change here, and a table that was only refreshed gets
                                        // no counter increase.
                                        dtblInfoCur[0]["UpdateCnt"] = dtblInfo[0]["UpdateCnt"];
                                        dtblInfoCur[0].AcceptChanges();
                                    }
                                }
                                else
                                {
                                    //delete any deleted rows
                                    System.Data.DataRow[] drows = tblChanges.Select("", "", System.Data.DataViewRowState.Deleted);
                                    iAddTotalCount += drows.Length;
                                    // The command builder derives DELETE, INSERT and UPDATE
                                    // statements from this SELECT, and Update sends every Added,
                                    // Modified and Deleted row of dsMain's table to the file.
                                    using (VistaDBDataAdapter dataAdapter = new VistaDBDataAdapter("SELECT * FROM " + strTableName, vConn))
                                    {
                                        using (VistaDBCommandBuilder cb = new VistaDBCommandBuilder(dataAdapter))
                                        {
                                            dataAdapter.DeleteCommand = cb.GetDeleteCommand();
                                            dataAdapter.InsertCommand = cb.GetInsertCommand();
                                            dataAdapter.UpdateCommand = cb.GetUpdateCommand();
                                            dataAdapter.Update(dsMain, strTableName);
                                        }
                                    }
                                    //dispose of the data table change
                                    tblChanges.Dispose();
                                    //accept these changes
                                    dsMain.Tables[strTableName.ToString()].AcceptChanges();
                                    //Checks the tblInfo updateCounts with the Current Update Counts
                                    System.Data.DataRow[] dtblInfoCur = dsTblInfo.Tables["TblInfo"].Select("TblName = '" + strTableName.ToString() + "'");
                                    // Fetched after the write while dtblInfoCur still holds the
                                    // counter dsMain was loaded with. A difference means the
                                    // file's counter moved since then, so the table just written
                                    // is reloaded to include the file's other rows.
                                    System.Data.DataRow[] dtblInfo = tblinfoCurrent.Tables["TblInfo"].Select("TblName = '" + strTableName.ToString() + "'");
                                    if (dtblInfoCur.Length > 0 && dtblInfo.Length > 0 && Convert.ToInt32(dtblInfo[0]["UpdateCnt"]) != Convert.ToInt32(dtblInfoCur[0]["UpdateCnt"]))
                                    {
                                        using (var reloadAdapter = new VistaDBDataAdapter("SELECT * FROM " + strTableName.ToString(), vConn))
                                        {
                                            dsMain.Tables[strTableName.ToString()].Rows.Clear();
                                            reloadAdapter.Fill(dsMain, strTableName.ToString());
                                            dsMain.Tables[strTableName.ToString()].AcceptChanges();
                                        }
                                    }
                                    //now update the UpdateCnt in TblInfo
                                    if (dtblInfoCur.Length > 0)
                                    {
                                        // The next counter starts from the file's value when the
                                        // file has a row for the table, otherwise from memory. It
                                        // then goes up by one, with 999 wrapping to 1: file 57
                                        // gives 58, file 999 gives 1, and no file row with memory
                                        // at 40 gives 41.
                                        newUpdateCnt = Convert.ToInt32(dtblInfoCur[0]["UpdateCnt"]);
                                        if (dtblInfo.Length > 0)
                                        {
                                            newUpdateCnt = Convert.ToInt32(dtblInfo[0]["UpdateCnt"]);
                                        }
                                        newUpdateCnt = (newUpdateCnt == 999) ? 1 : newUpdateCnt + 1;
                                        dtblInfoCur[0]["UpdateCnt"] = newUpdateCnt;
                                    }
                                }   //end of if we have changes
                            }   //end of if one of the requested tables
                        }   //end of if it's not one of the default tables
                    }   //end of foreach datatable in dsMain.Tables
                    // DBInfo's file-wide counter grows by the number of deleted rows across all
                    // saved tables, so 5 deletions on a counter of 40 give 45; inserts and edits
                    // add nothing to it here.
                    if (iAddTotalCount > 0)
                    {
                        dsTblInfo.Tables["DBInfo"].Rows[0]["UpdateCnt"] = Convert.ToInt32(dsTblInfo.Tables["DBInfo"].Rows[0]["UpdateCnt"]) + iAddTotalCount;
                    }
                    //check for any changes in the DBInfo row
                    if (dsTblInfo.Tables["DBInfo"].GetChanges() != null)
                    {
                        // DBInfo is written with a direct UPDATE that locates the row by its
                        // LastPack value; both parameters are taken from row 0 of the in-memory
                        // DBInfo.
                        using (VistaDBCommand cmdUpdDBInfo = new VistaDBCommand())
                        {
                            cmdUpdDBInfo.Connection = vConn;
                            cmdUpdDBInfo.CommandText = "UPDATE DBINFO SET UPDATECNT = @UpdateCnt WHERE LASTPACK = @LastPack";
                            cmdUpdDBInfo.Parameters.AddWithValue("@UpdateCnt", dsTblInfo.Tables["DBInfo"].Rows[0]["UpdateCnt"]);
                            cmdUpdDBInfo.Parameters.AddWithValue("@LastPack", dsTblInfo.Tables["DBInfo"].Rows[0]["LastPack"]);
                            cmdUpdDBInfo.ExecuteNonQuery();
                        }
                        // Accepting after the write keeps the same DBInfo change from being sent
                        // again on a later call.
                        dsTblInfo.Tables["DBInfo"].AcceptChanges();
                    }

                    // Pending TblInfo changes come from the counters advanced in the loop; rows
                    // only refreshed were already accepted and are skipped by Update.
                    if (dsTblInfo.Tables["TblInfo"].GetChanges() != null)
                    {
                        using (VistaDBDataAdapter dataAdapter = new VistaDBDataAdapter("SELECT * FROM TblInfo", vConn))
                        {
                            using (VistaDBCommandBuilder cb = new VistaDBCommandBuilder(dataAdapter))
                            {
                                dataAdapter.DeleteCommand = cb.GetDeleteCommand();
                                dataAdapter.InsertCommand = cb.GetInsertCommand();
                                dataAdapter.UpdateCommand = cb.GetUpdateCommand();
                                dataAdapter.Update(dsTblInfo, "TblInfo");
                            }
                        }
                        dsTblInfo.Tables["TblInfo"].AcceptChanges();
                    }
                }   //end of using VistaDBCommand command

                //close the connection
                if (!bBatch)
                {
                    // Only a connection opened by this call is closed; the batch connection
                    // belongs to the class and stays open for later calls.
                    vConn.Close();
                    vConn.Dispose();
                    vConn = null;
                }

                //return success
                tblinfoCurrent.Dispose();
                return 0;
            }   //end of try
            catch (VistaDBException ex)
            {
                // VistaDB exceptions are logged through TraceWrite with their ErrorId, and that
                // ErrorId is returned, so callers can tell them apart from the -99 returned for
                // any other exception.
                TraceWrite("SaveDataError:  " + ex.ErrorId.ToString() + "\n\nMessage:  " + ex.Message.ToString() + "\n\nStack:  " + ex.StackTrace.ToString());
                if (!bBatch)
                {
                    //close the connection
                    if (vConn.State != System.Data.ConnectionState.Closed)
                    {
                        vConn.Close();
                    }
                    vConn.Dispose();
                    vConn = null;
                }
                tblinfoCurrent.Dispose();
                return ex.ErrorId;
            }
            catch (Exception ex)
            {
                TraceWrite("SaveDataError:  " + ex.Message.ToString() + "\n\nStack:  " + ex.StackTrace.ToString());
                if (!bBatch)
                {
                    //close the connection
                    if (vConn.State != System.Data.ConnectionState.Closed)
                    {
                        vConn.Close();
                    }
                    vConn.Dispose();
                    vConn = null;
                }
                tblinfoCurrent.Dispose();
                return -99;
            }
        }   //end of SaveDataChanges

        /// <summary>
        /// Empties each named table both in memory and in the file, then records the removal in the
        /// counters. Returns -10, -11 or -12 when the file, either DataSet or the name array is
        /// missing, and the OpenVDB code when opening fails. Returns the VistaDB ErrorId or -99 on
        /// exceptions, and 0 otherwise. Unlike SaveDataChanges, it always opens and closes its own
        /// connection whatever bBatch holds.
        /// </summary>
        public static int DeleteAllRows(string sFile, ref System.Data.DataSet dsMain, ref System.Data.DataSet dsTblInfo, string[] tblNames)
        {
            int iRet;
            string strTableName;
            int newUpdateCnt;
            int iTotalCount;
            VistaDBConnection vConn;

            //localized changes
            if (!System.IO.File.Exists(sFile.ToString()))
            {
                return -10;
            }
            if (dsMain == null || dsTblInfo == null)
            {
                return -11;
            }
            if (tblNames == null)
            {
                return -12;
            }
            if (sFile.Contains("'"))
            {
                sFile = sFile.Replace("'", "''");
            }
            //open the connection
            iRet = 0;
            vConn = vdbDataLayer.OpenVDB(ref iRet, sFile, "ExclusiveReadWrite", vdbDataLayer.getCurrPW(sFile), vdbDataLayer.getOldPW(sFile));
            if (iRet != 0)
            {
                if ((vConn != null) && (vConn.State != System.Data.ConnectionState.Closed))
                {
                    vConn.Close();
                    vConn.Dispose();
                }
                vConn = null;
                return iRet;
            }

            //open any existing stuff
            iTotalCount = 0;
            System.Data.DataSet tblinfoCurrent = new System.Data.DataSet();
            using (VistaDBDataAdapter dataAdapter = new VistaDBDataAdapter("SELECT * FROM TblInfo", vConn))
            {
                dataAdapter.FillSchema(tblinfoCurrent, System.Data.SchemaType.Source, "TblInfo");
                dataAdapter.Fill(tblinfoCurrent, "TblInfo");
                tblinfoCurrent.Tables["TblInfo"].AcceptChanges();
            }
            try
            {
                using (VistaDBCommand command = new VistaDBCommand("", vConn))
                {
                    StringBuilder sbSQLStatement = new StringBuilder();

                    //now loop through any available tables
                    foreach (string s in tblNames)
                    {
                        // Null and empty names are skipped, and DBINFO and TBLINFO are never
                        // truncated, whatever case they are given in.
                        if (s != null && s.Length > 0)
                        {
                            strTableName = s.ToUpper();
                            if ((strTableName.ToString() != "DBINFO") && (strTableName.ToString() != "TBLINFO"))
                            {
                                //set the delete cnt running total
                                iTotalCount += dsMain.Tables[strTableName.ToString()].Rows.Count;
                                //delete all of the exisitng rows
                                dsMain.Tables[strTableName.ToString()].Rows.Clear();
                                // The running total was taken from the in-memory row count before
                                // clearing, not from the file. Accepting after Rows.Clear leaves
                                // nothing pending, because the file side is emptied by the
                                // TRUNCATE below rather than by an adapter update.
                                dsMain.Tables[strTableName.ToString()].AcceptChanges();
                                //================================================================
                                // Apply truncate table function for VistaDB 
                                command.CommandText = "truncate table " + strTableName.ToString() + ";";
                                // No transaction is set on this command, so each table is emptied
                                // in the file as soon as the loop reaches it.
                                command.ExecuteNonQuery();
                                //the above changed the counts within these tables, so we need to fix them
                                System.Data.DataRow[] dtblInfoCur = dsTblInfo.Tables["TblInfo"].Select("TblName = '" + strTableName.ToString() + "'");
                                System.Data.DataRow[] dtblInfo = tblinfoCurrent.Tables["TblInfo"].Select("TblName = '" + strTableName.ToString() + "'");
                                // Same counter rule as in SaveDataChanges: the file value if
                                // present, otherwise memory, plus one, with 999 wrapping to 1.
                                if (dtblInfoCur.Length > 0)
                                {
                                    newUpdateCnt = Convert.ToInt32(dtblInfoCur[0]["UpdateCnt"]);
                                    if (dtblInfo.Length > 0)
                                    {
                                        newUpdateCnt = Convert.ToInt32(dtblInfo[0]["UpdateCnt"]);
                                    }
                                    newUpdateCnt = (newUpdateCnt == 999) ? 1 : newUpdateCnt + 1;
                                    dtblInfoCur[0]["UpdateCnt"] = newUpdateCnt;
                                }
                                //================================================================
                            }   //end of if it's not one of the default tables
                        }   //end of check for not null element in array
                    }   //end of foreach element in table array

                    //now update the DBInfo if there were any adds
                    if (iTotalCount > 0)
                    {
                        // DBInfo grows by the total number of rows removed; two tables of 5 and 2
                        // rows with DBInfo at 40 give 47.
                        dsTblInfo.Tables["DBInfo"].Rows[0]["UpdateCnt"] = Convert.ToInt32(dsTblInfo.Tables["DBInfo"].Rows[0]["UpdateCnt"]) + iTotalCount;
                    }
                    //check for any changes in the DBInfo row
                    if (dsTblInfo.Tables["DBInfo"].GetChanges() != null)
                    {
                        // Here DBInfo goes out through a builder-generated UPDATE, whereas
                        // SaveDataChanges uses an explicit statement keyed on LastPack.
                        using (VistaDBDataAdapter dataAdapter = new VistaDBDataAdapter("SELECT * FROM DBInfo", vConn))
                        {
                            using (VistaDBCommandBuilder cb = new VistaDBCommandBuilder(dataAdapter))
                            {
                                dataAdapter.UpdateCommand = cb.GetUpdateCommand();
                                dataAdapter.Update(dsTblInfo, "DBInfo");
                            }
                        }
                        dsTblInfo.Tables["DBInfo"].AcceptChanges();
                    }

                    if (dsTblInfo.Tables["TblInfo"].GetChanges() != null)
                    {
                        using (VistaDBDataAdapter dataAdapter = new VistaDBDataAdapter("SELECT * FROM TblInfo", vConn))
                        {
                            using (VistaDBCommandBuilder cb = new VistaDBCommandBuilder(dataAdapter))
                            {
                                dataAdapter.DeleteCommand = cb.GetDeleteCommand();
                                dataAdapter.InsertCommand = cb.GetInsertCommand();
                                dataAdapter.UpdateCommand = cb.GetUpdateCommand();
                                dataAdapter.Update(dsTblInfo, "TblInfo");
                            }
                        }
                        dsTblInfo.Tables["TblInfo"].AcceptChanges();
                    }
                }   //end of using VistaDBCommand

                //close the connection
                vConn.Close();
                vConn.Dispose();
                vConn = null;

                //return success
                tblinfoCurrent.Dispose();
                return 0;
            }   //end of try
            catch (VistaDBException ex)
            {
                // Both handlers log through TraceWrite, close the connection if it is still open
                // and return the ErrorId or -99. Tables truncated before the exception stay empty
                // in the file.
                TraceWrite("DeleteAllRowsError:  " + ex.ErrorId.ToString() + "\n\nMessage:  " + ex.Message.ToString() + "\n\nStack:  " + ex.StackTrace.ToString());
                //close the connection
                if (vConn.State != System.Data.ConnectionState.Closed)
                {
                    vConn.Close();
                }
                vConn.Dispose();
                vConn = null;
                tblinfoCurrent.Dispose();
                return ex.ErrorId;
            }
            catch (Exception ex)
            {
                TraceWrite("DeleteAllRowsError:  " + ex.Message.ToString() + "\n\nStack:  " + ex.StackTrace.ToString());
                //close the connection
                if (vConn.State != System.Data.ConnectionState.Closed)
                {
                    vConn.Close();
                }
                vConn.Dispose();
                vConn = null;
                tblinfoCurrent.Dispose();
                return -99;
            }
        }

        /// <summary>
        /// Reloads the dsMain tables whose UpdateCnt in the file no longer matches dsTblInfo.
        /// Returns 1 when at least one table was reloaded and 0 when none needed it. Returns -10
        /// for a missing file, -11 for a null dsMain, the OpenVDB or ReloadTables code on failure,
        /// and the VistaDB ErrorId or -99 on exceptions. The connection is opened and closed here
        /// and lent to ReloadTables for the reads.
        /// </summary>
        public static int CheckAndReloadDataSet(string sFile, ref System.Data.DataSet dsMain, ref System.Data.DataSet dsTblInfo)
        {
            int iRet;
            VistaDBConnection vConn;

            //localized
            if (!System.IO.File.Exists(sFile.ToString()))
            {
                return -10;
            }
            if (dsMain == null)
            {
                return -11;
            }
            if (sFile.Contains("'"))
            {
                sFile = sFile.Replace("'", "''");
            }
            iRet = 0;
            vConn = vdbDataLayer.OpenVDB(ref iRet, sFile, "ExclusiveReadWrite", vdbDataLayer.getCurrPW(sFile), vdbDataLayer.getOldPW(sFile));
            if (iRet != 0)
            {
                if ((vConn != null) && (vConn.State != System.Data.ConnectionState.Closed))
                {
                    vConn.Close();
                    vConn.Dispose();
                }
                vConn = null;
                return iRet;
            }

            //open any existing stuff
            int iReloads = 0;
            try
            {
                //get the existing tblInfo
                System.Data.DataSet tblinfoCur = new System.Data.DataSet();
                using (VistaDBDataAdapter dataAdapter = new VistaDBDataAdapter("SELECT * FROM TblInfo", vConn))
                {
                    dataAdapter.FillSchema(tblinfoCur, System.Data.SchemaType.Source, "TblInfo");
                    dataAdapter.Fill(tblinfoCur, "TblInfo");
                    tblinfoCur.Tables["TblInfo"].AcceptChanges();
                }

                //check for any changes to the tables listed in the dataset
                string[] tblals = new string[dsMain.Tables.Count];
                iReloads = 0;
                // Every row of the in-memory TblInfo is checked against the file snapshot, and
                // each mismatching name goes into the next free slot of tblals, leaving the rest
                // null. With four slots and only Rates differing, tblals becomes Rates, null,
                // null, null and iReloads is 1.
                foreach (System.Data.DataRow dr in dsTblInfo.Tables["TblInfo"].Rows)
                {
                    System.Data.DataRow[] drTblInfo = tblinfoCur.Tables["TblInfo"].Select("TblName = '" + dr["TblName"].ToString() + "'");
                    // Any difference triggers a reload, whether the file counter is higher or has
                    // wrapped from 999 to 1.
                    if (Convert.ToInt32(drTblInfo[0]["UpdateCnt"]) != Convert.ToInt32(dr["UpdateCnt"]))
                    {
                        tblals[iReloads] = dr["TblName"].ToString();
                        iReloads++;
                    }
                }

                //done with old table info
                tblinfoCur.Dispose();

                //read the new stuff if we have something to read
                if (iReloads > 0)
                {
                    // ReloadTables stops at the first null entry, which is why the names are
                    // packed at the front of tblals. It also refreshes TblInfo in dsTblInfo from
                    // the file, so an immediate second check finds matching counters.
                    iRet = vdbDataLayer.ReloadTables(ref dsMain, ref dsTblInfo, vConn, tblals);
                    if (iRet != 0)
                    {
                        //close the connection
                        if (vConn.State != System.Data.ConnectionState.Closed)
                        {
                            vConn.Close();
                        }
                        vConn.Dispose();
                        vConn = null;
                        // A nonzero ReloadTables code is returned as is after this method closes
                        // the connection it opened, skipping the final 0 or 1 result.
                        return iRet;
                    }
                }

                //close the connection
                vConn.Close();
                vConn.Dispose();
                vConn = null;
            }
            catch (VistaDBException ex)
            {
                TraceWrite("CheckAndReloadDataSet:  " + ex.ErrorId.ToString() + "\n\nMessage:  " + ex.Message.ToString() + "\n\nStack:  " + ex.StackTrace.ToString());
                //close the connection
                if (vConn.State != System.Data.ConnectionState.Closed)
                {
                    vConn.Close();
                }
                vConn.Dispose();
                vConn = null;
                return ex.ErrorId;
            }
            catch (Exception ex)
            {
                TraceWrite("CheckAndReloadDataSet:  " + ex.Message.ToString() + "\n\nStack:  " + ex.StackTrace.ToString());
                //close the connection
                if (vConn.State != System.Data.ConnectionState.Closed)
                {
                    vConn.Close();
                }
                vConn.Dispose();
                vConn = null;
                return -99;
            }
            //if we didn't do any loads, return 0.  Otherwise, return 1
            return (iReloads <= 0) ? 0 : 1;
        }

        /// <summary>
        /// Refills each named dsMain table from the file over the caller's open connection, then
        /// refills TblInfo in dsTblInfo. Returns 0 without reading anything when an argument
        /// checked here is null, and the VistaDB ErrorId or -99 after logging an exception.
        /// Otherwise it returns 0. It never closes vConn, which stays with the caller.
        /// </summary>
        private static int ReloadTables(ref System.Data.DataSet dsMain, ref System.Data.DataSet dsTblInfo, VistaDBConnection vConn, string[] tbls)
        {
            bool bTablesRead = false;

            //check args
            if (tbls == null || vConn == null || dsMain == null)
            {
                return 0;
            }

            //we're exclusive, so we need to load the new ones
            try
            {
                //load the requested tables
                foreach (string str in tbls)
                {
                    // A null entry ends the list, so names after it are never read; this matches
                    // the null-padded array built by CheckAndReloadDataSet.
                    if (str == null)
                    {
                        break;
                    }
                    using (var dataAdapter = new VistaDBDataAdapter("SELECT * FROM " + str.ToString(), vConn))
                    {
                        // Clearing before Fill makes rows removed from the file vanish from memory
                        // and discards any pending edits in this table; AcceptChanges leaves the
                        // refilled rows Unchanged.
                        dsMain.Tables[str.ToString()].Rows.Clear();
                        dataAdapter.Fill(dsMain, str.ToString());
                        dsMain.Tables[str.ToString()].AcceptChanges();
                    }
                    bTablesRead = true;
                }
                //if we have new tables, then we count the table info as well
                if (bTablesRead)
                {
                    // TblInfo is refreshed only when at least one table was read. All of its rows
                    // are replaced, so every counter in memory, including those of tables not
                    // reloaded, matches the file afterwards.
                    using (var dataAdapter = new VistaDBDataAdapter("SELECT * FROM TblInfo", vConn))
                    {
                        dsTblInfo.Tables["TblInfo"].Rows.Clear();
                        dataAdapter.Fill(dsTblInfo, "TblInfo");
                        dsTblInfo.Tables["TblInfo"].AcceptChanges();
                    }
                }   //end of if new tables available
            }
            catch (VistaDBException ex)
            {
                TraceWrite("ReloadTbls:  " + ex.ErrorId.ToString() + "\n\nMessage:  " + ex.Message.ToString() + "\n\nStack:  " + ex.StackTrace.ToString());
                //return the exception error id
                return ex.ErrorId;
            }
            catch (Exception ex)
            {
                TraceWrite("ReloadTbls:  " + ex.Message.ToString() + "\n\nStack:  " + ex.StackTrace.ToString());
                //return the general error
                return -99;
            }

            //return success
            return 0;
        }

        /// <summary>
        /// Replaces the file contents of each named table with the rows currently in dsMain.
        /// Returns -10 for a missing file, -11 for a null dsMain, and the OpenVDB code when opening
        /// fails. Returns the VistaDB ErrorId or -99 on exceptions, and 0 after the commit. Unlike
        /// DeleteAllRows, it excludes no names, so DBInfo or TblInfo are handled like any other
        /// table when listed.
        /// </summary>
        public static int OverWriteTables(string sFile, ref System.Data.DataSet dsMain, ref System.Data.DataSet dsTblInfo, params string[] tblNames)
        {
            int iRet;
            string strTableName;
            int iDataChanges;
            int newUpdateCnt;
            int iAddTotalCount;
            VistaDBConnection vConn;

            //localized changes
            if (!System.IO.File.Exists(sFile.ToString()))
            {
                return -10;
            }
            if (dsMain == null)
            {
                return -11;
            }
            if (sFile.Contains("'"))
            {
                sFile = sFile.Replace("'", "''");
            }
            //open the connection
            iRet = 0;
            vConn = vdbDataLayer.OpenVDB(ref iRet, sFile, "ExclusiveReadWrite", vdbDataLayer.getCurrPW(sFile), vdbDataLayer.getOldPW(sFile));
            if (iRet != 0)
            {
                if ((vConn != null) && (vConn.State != System.Data.ConnectionState.Closed))
                {
                    vConn.Close();
                    vConn.Dispose();
                }
                vConn = null;
                return iRet;
            }

            //open any existing stuff
            iAddTotalCount = 0;
            System.Data.DataSet tblinfoCurrent = new System.Data.DataSet();
            using (VistaDBDataAdapter dataAdapter = new VistaDBDataAdapter("SELECT * FROM TblInfo", vConn))
            {
                dataAdapter.FillSchema(tblinfoCurrent, System.Data.SchemaType.Source, "TblInfo");
                dataAdapter.Fill(tblinfoCurrent, "TblInfo");
                tblinfoCurrent.Tables["TblInfo"].AcceptChanges();
            }
            try
            {
                using (VistaDBCommand command = new VistaDBCommand("", vConn))
                {
                    // One transaction for all the tables, so a failure leaves the file as it was.
                    command.Transaction = vConn.BeginTransaction();
                    //now loop through any available tables
                    foreach (string s in tblNames)
                    {
                        // Null and empty names are skipped; the rest are uppercased for the SQL
                        // text and the DataSet lookups.
                        if (s != null && s.Length > 0)
                        {
                            strTableName = s.ToUpper();
                            //remove the data first.  For some unknown reason, iVistaDB
                            //chokes on the table.Clear() method in this situation
                            command.CommandText = "SELECT COUNT(*) FROM " + strTableName.ToString();
                            // The file's row count before truncating is this table's share of the
                            // DBInfo increase; 12 rows in the file add 12 even if dsMain now holds
                            // 15.
                            iDataChanges = Convert.ToInt32(command.ExecuteScalar());
                            iAddTotalCount += iDataChanges;
                            //================================================================
                            // Apply truncate table function for VistaDB 
                            command.CommandText = "Truncate table " + strTableName.ToString() + ";";
                            //================================================================
                            command.ExecuteNonQuery();
                            //================================================================
                            dsMain.Tables[strTableName].AcceptChanges();
                            // AcceptChanges runs first because SetAdded works only on Unchanged
                            // rows; it also drops rows marked Deleted and turns Modified rows
                            // Unchanged. Every remaining row is then marked Added, so the
                            // insert-only adapter writes the whole table into the emptied file
                            // table.
                            foreach (System.Data.DataRow dr in dsMain.Tables[strTableName].Rows)
                            {
                                dr.SetAdded();
                            }
                            using (VistaDBDataAdapter dataAdapter = new VistaDBDataAdapter("SELECT * FROM " + strTableName, vConn))
                            {
                                using (VistaDBCommandBuilder cb = new VistaDBCommandBuilder(dataAdapter))
                                {
                                    // An INSERT command is all that is needed, since every row is
                                    // Added and none is Modified or Deleted.
                                    dataAdapter.InsertCommand = cb.GetInsertCommand();
                                    dataAdapter.Update(dsMain, strTableName);
                                }
                            }
                            dsMain.Tables[strTableName.ToString()].AcceptChanges();

                            //================================================================
                            //now update the UpdateCnt in TblInfo
                            System.Data.DataRow[] dtblInfoCur = dsTblInfo.Tables["TblInfo"].Select("TblName = '" + strTableName.ToString() + "'");
                            System.Data.DataRow[] dtblInfo = tblinfoCurrent.Tables["TblInfo"].Select("TblName = '" + strTableName.ToString() + "'");
                            // Same counter rule as the other writers: the file value if present,
                            // otherwise memory, plus one, with 999 wrapping to 1.
                            if (dtblInfoCur.Length > 0)
                            {
                                newUpdateCnt = Convert.ToInt32(dtblInfoCur[0]["UpdateCnt"]);
                                if (dtblInfo.Length > 0)
                                {
                                    newUpdateCnt = Convert.ToInt32(dtblInfo[0]["UpdateCnt"]);
                                }
                                newUpdateCnt = (newUpdateCnt == 999) ? 1 : newUpdateCnt + 1;
                                dtblInfoCur[0]["UpdateCnt"] = newUpdateCnt;
                            }
                            //================================================================
                        }
                    }   //end of foreach table to update

                    //now update the DBInfo if there were any adds
                    if (iAddTotalCount > 0)
                    {
                        // DBInfo grows by the number of file rows removed across all tables, so 12
                        // and 3 rows on a counter of 100 give 115.
                        dsTblInfo.Tables["DBInfo"].Rows[0]["UpdateCnt"] = Convert.ToInt32(dsTblInfo.Tables["DBInfo"].Rows[0]["UpdateCnt"]) + iAddTotalCount;
                    }
                    //check for any changes in the DBInfo row
                    if (dsTblInfo.Tables["DBInfo"].GetChanges() != null)
                    {
                        // DBInfo goes out through a builder-generated UPDATE, as in DeleteAllRows.
                        using (VistaDBDataAdapter dataAdapter = new VistaDBDataAdapter("SELECT * FROM DBInfo", vConn))
                        {
                            using (VistaDBCommandBuilder cb = new VistaDBCommandBuilder(dataAdapter))
                            {
                                dataAdapter.UpdateCommand = cb.GetUpdateCommand();
                                dataAdapter.Update(dsTblInfo, "DBInfo");
                            }
                        }
                        dsTblInfo.Tables["DBInfo"].AcceptChanges();
                    }

                    if (dsTblInfo.Tables["TblInfo"].GetChanges() != null)
                    {
                        using (VistaDBDataAdapter dataAdapter = new VistaDBDataAdapter("SELECT * FROM TblInfo", vConn))
                        {
                            using (VistaDBCommandBuilder cb = new VistaDBCommandBuilder(dataAdapter))
                            {
                                dataAdapter.DeleteCommand = cb.GetDeleteCommand();
                                dataAdapter.InsertCommand = cb.GetInsertCommand();
                                dataAdapter.UpdateCommand = cb.GetUpdateCommand();
                                dataAdapter.Update(dsTblInfo, "TblInfo");
                            }
                        }
                        dsTblInfo.Tables["TblInfo"].AcceptChanges();
                    }
                    // The commit is the last step inside the using block, after both bookkeeping
                    // tables are written; an exception before it goes to the handlers below, which
                    // log it and close the connection.
                    command.Transaction.Commit();
                }   //end of using command var

                //close the connection
                vConn.Close();
                vConn.Dispose();
                vConn = null;

                //return success
                tblinfoCurrent.Dispose();
                return 0;
            }   //end of try
            catch (VistaDBException ex)
            {
                TraceWrite("OverWriteTablesError:  " + ex.ErrorId.ToString() + "\n\nMessage:  " + ex.Message.ToString() + "\n\nStack:  " + ex.StackTrace.ToString());
                //close the connection
                if (vConn.State != System.Data.ConnectionState.Closed)
                {
                    vConn.Close();
                }
                vConn.Dispose();
                vConn = null;
                tblinfoCurrent.Dispose();
                return ex.ErrorId;
            }
            catch (Exception ex)
            {
                TraceWrite("OverWriteTablesError:  " + ex.Message.ToString() + "\n\nStack:  " + ex.StackTrace.ToString());
                //close the connection
                if (vConn.State != System.Data.ConnectionState.Closed)
                {
                    vConn.Close();
                }
                vConn.Dispose();
                vConn = null;
                tblinfoCurrent.Dispose();
                return -99;
            }
        }
    }
}
