using System;
using System.Data;
using System.Diagnostics;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Windows.Forms;
using VistaDB.Diagnostic;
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
            // Return codes used by every method here: -10 when the file is missing, -11 when no
            // DataSet is given, the VistaDB ErrorId on a database error, -99 on any other
            // exception and 0 on success.
            if (!File.Exists(sFile.ToString()))
                return Rtn = -10;

            if (dsMain == null)
                return Rtn = -11;

            /*** This fixes if some user is using a ' in their directory/file string ***/
            if (sFile.Contains("'"))
                sFile = sFile.Replace("'", "''");

            /*** Open the vdb file ***/
            Rtn = 0;

            // The file is opened exclusively, so no other connection can see the table between the
            // truncate and the re-insert below.
            VistaDBConnection conn = OpenVDB(ref Rtn,
                                             sFile,
                                             "ExclusiveReadWrite",
                                             getCurrPW(sFile),
                                             getOldPW(sFile));
            // A non-zero Rtn means the open failed, and the code is passed back to the caller
            // unchanged.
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
                // One command object is reused for every truncate; only its CommandText changes on
                // each pass.
                using (VistaDBCommand comm = new VistaDBCommand("",
                                                          conn))
                {
                    foreach (string tblName in tblNames)
                        {
                        // Null or empty names in tblNames are skipped, not treated as an error.
                        if (tblName != null
                        && tblName.Length > 0)
                        {
                            // The upper-cased name is used for both the SQL and the DataSet
                            // lookup, so dsMain must hold a table that this name resolves to.
                            string s = tblName.ToUpper();

                            // The table is emptied first so that the inserts below rebuild it from
                            // dsMain alone, with no leftover or duplicate rows.
                            comm.CommandText = "Truncate table " + s.ToString() + ";";
                            comm.ExecuteNonQuery();

                            // SetAdded only works on rows in the Unchanged state. AcceptChanges
                            // puts every row in that state and drops rows already marked Deleted,
                            // so those rows are not written back.
                            dsMain.Tables[s].AcceptChanges();
                            // Every remaining row is marked Added, so the adapter sends an INSERT
                            // for each one, including rows that were loaded from the file
                            // unchanged.
                            foreach (DataRow dr in dsMain.Tables[s].Rows)
                                dr.SetAdded();

                            using (VistaDBDataAdapter adap = new VistaDBDataAdapter("SELECT * FROM " + s,
                                                                                     conn))
                            {
                                using (VistaDBCommandBuilder build = new VistaDBCommandBuilder(adap))
                                {
                                    // Only an insert command is needed, because after the loop
                                    // above every row is in the Added state.
                                    adap.InsertCommand = build.GetInsertCommand();
                                    adap.Update(dsMain,
                                                s);
                                }
                            }

                            // This resets the rows to Unchanged, so a later save does not insert
                            // them a second time.
                            dsMain.Tables[s.ToString()].AcceptChanges();
                        }
                    }
                }

                // The connection is closed only on success; each catch block closes it on its own
                // path.
                conn.Close();
                conn.Dispose();
                conn = null;
            }
            catch (VistaDB.Diagnostic.VistaDBException xe)
            {
                TraceWrite("OverWriteTablesError:  " + xe.ErrorId.ToString()
                           + "\n\nMessage:  " + xe.Message.ToString()
                           + "\n\nStack:  " + xe.StackTrace.ToString());

                // A failure partway through the list leaves the earlier tables already rewritten
                // and the failing table possibly left empty.
                if (conn.State != ConnectionState.Closed)
                    conn.Close();

                conn.Dispose();
                conn = null;
                return Rtn = xe.ErrorId;
            }
            catch (Exception e)
            {
                TraceWrite("OverWriteTablesError:  " + e.Message.ToString()
                           + "\n\nStack:  " + e.StackTrace.ToString());

                if (conn.State != ConnectionState.Closed)
                    conn.Close();

                conn.Dispose();
                conn = null;
                return Rtn = -99;
            }

            return 0; //Success
        }

        #endregion


        /// <summary>
        /// Runs insertScript as a single statement. When bBatch is true, the shared vBatchConn is
        /// used and is left open for the caller, who owns it; otherwise the file is opened and
        /// closed here.
        /// </summary>
        public static int AddPKtoTable(string sFile, string insertScript, bool bBatch)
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

            try
            {
                using (VistaDBCommand sComm = new VistaDBCommand())
                {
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

                // In batch mode the shared connection stays open even after an error, so the
                // remaining batch steps can still use it.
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

            return 0; //Success
        }

        /// <summary>
        /// Inserts a row only when no row with the same key exists. It returns 1 when a match is
        /// found and nothing is inserted, 0 after an insert, and an error code otherwise.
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

            StringBuilder sString = new StringBuilder("SELECT 'X' FROM [" + TblName + "] WHERE ");

            int i;
            // keyValues[i] pairs with keyColumns[i, *], so keyColumns needs at least as many rows
            // as keyValues has entries.
            for (i = 0; i < keyValues.Length; i++)
            {
                bool isString = keyColumns[i, 1] == "S";
                // Single quotes are doubled only in string keys; integer keys go into the SQL as
                // they are given.
                string keyValue = isString && keyValues[i] != null ? keyValues[i].Replace("'", "''") : keyValues[i];

                // For example, columns {ModNo,"I"},{NoticeType,"S"} with values {"5","O'B"} give
                // [ModNo] = 5 AND [NoticeType] = 'O''B'.
                sString.Append("[" + keyColumns[i, 0] + "] = " + (isString ? "'" : "")
                                + keyValue + (isString ? "'" : ""));
                sString.Append(" AND ");
            }

            // This removes the trailing " AND " (5 characters) left by the last loop pass.
            string sComm = sString.ToString().Substring(0, sString.Length - 5) + ";";

            // The lookup runs outside the try block, so an error here is thrown to the caller
            // instead of being returned as a code.
            using (VistaDBCommand comm = conn.CreateCommand())
            {
                comm.CommandText = sComm;

                using (VistaDBDataReader dataReader = comm.ExecuteReader())
                {
                    if (dataReader != null
                    && dataReader.HasRows)
                        dt.Load(dataReader);

                    dataReader.Close();
                }

                // Loading the rows is only used to test whether any exist; the value selected is
                // never read.
                if (dt.Rows.Count > 0)
                    keysFound = true;
            }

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

                // A return of 1 tells the caller the key already existed, which is not an error.
                Rtn = 1;
            }

            return Rtn;
        }


		/// <summary>
		/// Creates one table from a caller-supplied script if no schema entry has that name.
		/// Returns 0 on success, 1 if the table already exists, -10 if the file is missing, the
		/// VistaDB ErrorId or -99 on failure, or the nonzero status from OpenVDB.
		/// </summary>
		public static int AddTableToDB(string sFile, string tblName, string tblScript, bool bBatch) //Step Two (1 of 2)
		{
			//-------create the base table or key
			VistaDBConnection vc;

			int iStatus = 0;

			// The file check runs before the batch branch, so it applies even when the shared
			// batch connection is used.
			if (!File.Exists(sFile.ToString())) { return -10; }

			if (!bBatch)
			{
				// The path has its quotes doubled before it is passed to OpenVDB and to the
				// password lookups, so those helpers receive the escaped form.
				if (sFile.Contains("'"))
				{
					sFile = sFile.Replace("'", "''");
				}
				iStatus = 0;
				vc = OpenVDB(ref iStatus, sFile, "ExclusiveReadWrite", getCurrPW(sFile), getOldPW(sFile));

				if (iStatus != 0)
				{
					// OpenVDB may hand back a connection even when the status is nonzero, so it is
					// closed here before the status is returned.
					if (vc != null && vc.State != ConnectionState.Closed)
					{
						vc.Close();
						vc.Dispose();
					}
					vc = null;
					return iStatus;
				}
			}
			else {
				// In batch mode the shared connection is borrowed, and every exit path below
				// leaves it open for the caller.
				vc = vBatchConn;
			}
			DataTable dt = new DataTable();
			bool bTableExists = false;
			using (VistaDBCommand vcom = vc.CreateCommand())
			{
				// The name is compared as a quoted literal, so embedded quotes are doubled. A null
				// table name becomes an empty string and matches nothing.
				vcom.CommandText = "SELECT name FROM [database schema] WHERE name = '" + (tblName ?? "").Replace("'", "''") + "';";

				using (VistaDBDataReader vd = vcom.ExecuteReader())
				{
					if (vd != null)
					{
						if (vd.HasRows)
							dt.Load(vd);
					}
					vd.Close();
				}
				if (dt.Rows.Count > 0) { bTableExists = true; }
			}
			//-------add the table
			if (!bTableExists)
			{
				try
				{
					using (VistaDBCommand vcom = new VistaDBCommand())
					{
						vcom.Connection = vc;

						// The script is executed exactly as given and is not checked against
						// tblName, so it must create the table the existence check looked for.
						vcom.CommandText = tblScript;
						vcom.ExecuteNonQuery();
					}
				}
				catch (VistaDBException vsql)
				{
					TraceWrite("SaveDataError:  " + vsql.ErrorId.ToString() + "\n\nMessage:  " + vsql.Message.ToString() + "\n\nStack:  " + vsql.StackTrace.ToString());

					if (!bBatch)
					{
						if (vc.State != ConnectionState.Closed) { vc.Close(); }
						vc.Dispose();
						vc = null;
					}
					return vsql.ErrorId;
				}
				catch (Exception ex)
				{
					TraceWrite("SaveDataError:  " + ex.Message.ToString() + "\n\nStack:  " + ex.StackTrace.ToString());

					if (!bBatch)
					{
						if (vc.State != ConnectionState.Closed) { vc.Close(); }
						vc.Dispose();
						vc = null;
					}
					return -99;
				}
				if (!bBatch)
				{
					vc.Close();
					vc.Dispose();
					vc = null;
				}
				return iStatus;
			}
			else { if (!bBatch) { vc.Close(); vc.Dispose(); vc = null; } return 1; }
		}

		/// <summary>
		/// Writes errorText to the Application log under the source InterestNet7, creating the
		/// source the first time. Returns "Ok", or the exception text when the write fails, because
		/// creating a source needs admin rights.
		/// </summary>
		public static string TraceWrite(string errorText)
		{
			try
			{
				if (!EventLog.SourceExists("InterestNet7"))
				{
					EventLog.CreateEventSource("InterestNet7", "Application");
				}
				EventLog.WriteEntry("InterestNet7", errorText, EventLogEntryType.Error, 200);
			}
			catch (System.Exception err)
			{
				return err.ToString();
			}
			return "Ok";
		}

    }
}
