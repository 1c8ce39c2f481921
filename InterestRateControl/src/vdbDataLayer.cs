/*
 * Opens VistaDB database files with retries, loads their tables into a DataSet, and creates new
 * database files from SQL scripts. LoadVDBtoDS opens and closes its own exclusive connection on
 * each call, except between OpenVDBBatch and CloseVDBBatch, when it reuses the shared vBatchConn;
 * those two calls must be paired because the bBatch flag is shared process-wide. OpenVDB is the
 * common way in for opening a file: it turns VistaDB errors into integer codes, may pack the file
 * or change its password, and retries while the file is locked. Failures are logged through
 * TraceWrite and returned as integers, with 0 for success and -99 for an unexpected exception.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Diagnostics;
using System.Threading;
using VistaDB.Provider;
using VistaDB.Diagnostic;
using VistaDB.DDA;

namespace InterestRateControl
{
	public static partial class vdbDataLayer
	{
		private static string olddmi;
		public static string OldQUAMERA
		{
			get
			{
				return olddmi;
			}
			set
			{
				olddmi = value;
			}
		}
		/// <summary>
		/// The properties below only store and return their backing strings; crpwBC becomes the
		/// password of files made by CreateNewVdb and crpwIR that of files made by
		/// CreateNewCustIntVISF.
		/// </summary>
		private static string crpw;
		public static string CRPW
		{
			get
			{
				return crpw;
			}
			set
			{
				crpw = value;
			}
		}
		private static string opw;
		public static string OPW
		{
			get
			{
				return opw;
			}
			set
			{
				opw = value;
			}
		}
		private static string crpwIR;
		public static string IRPW
		{
			get
			{
				return crpwIR;
			}
			set
			{
				crpwIR = value;
			}
		}
		private static string opwIR;
		public static string OIRPW
		{
			get
			{
				return opwIR;
			}
			set
			{
				opwIR = value;
			}
		}
		private static string crpwBC;
		public static string BCPW
		{
			get
			{
				return crpwBC;
			}
			set
			{
				crpwBC = value;
			}
		}
		private static string opwBC;
		public static string OBCPW
		{
			get
			{
				return opwBC;
			}
			set
			{
				opwBC = value;
			}
		}
		/// <summary>
		/// Shared connection that LoadVDBtoDS uses instead of opening its own while bBatch is true;
		/// OpenVDBBatch sets it and CloseVDBBatch clears it.
		/// </summary>
		public static VistaDBConnection vBatchConn = null;
		/// <summary>
		/// When true, LoadVDBtoDS neither opens nor closes a connection and relies on vBatchConn
		/// being open.
		/// </summary>
		private static bool bBatch = false;

		/// <summary>
		/// Chooses ExclusiveReadOnly or ExclusiveReadWrite when LoadVDBtoDS or OpenVDBBatch opens a
		/// file; it is read at open time, so changing it does not affect a batch connection that is
		/// already open.
		/// </summary>
		public static bool ReadOnly
		{
			get { return _readOnly; }
			set { _readOnly = value; }
		}

		/// <summary>
		/// Wraps one table name in a one-element array so the array overload loads only that table;
		/// a null sTable throws at ToString instead of meaning all tables.
		/// </summary>
		public static int LoadVDBtoDS(DataSet dsToLoad, string sFile, string sTable)
		{
			string[] sTables = new string[1];
			sTables[0] = sTable.ToString();

			return LoadVDBtoDS(dsToLoad, sFile, sTables);
		}

		/// <summary>
		/// Writes errorText as an Error entry with event id 200 under the InterestNet7 source in
		/// the Application log, creating the source first if needed. It returns "Ok", or the
		/// exception text if any step throws, so a logging failure never reaches the caller.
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


		/// <summary>
		/// A one-element array whose entry is null is the signal the array overload reads as load
		/// every table.
		/// </summary>
		public static int LoadVDBtoDS(DataSet dsToLoad, string sFile)
		{
			string[] sTables = new string[1];
			sTables[0] = null;

			return LoadVDBtoDS(dsToLoad, sFile, sTables);
		}

		/// <summary>
		/// Loads each table listed by typeid 1 rows of [database schema] into a DataTable of the
		/// same name in dsToLoad. It returns 0 on success, -1 if the file does not exist, OpenVDB's
		/// code if opening fails, the VistaDB ErrorId on a VistaDB exception, or -99 otherwise.
		/// Only sTables[0] is tested for null to mean all tables; null entries later in the array
		/// are skipped.
		/// </summary>
		public static int LoadVDBtoDS(DataSet dsToLoad, string sFile, string[] sTables)
		{
			int iRetVal = 0;

			// Existence is checked on the raw path, and quotes are doubled afterwards because
			// OpenVDB wraps the path in single quotes, e.g. O'Neil.vdb becomes O''Neil.vdb.
			if (!File.Exists(sFile.ToString())) { return -1; }
			if (sFile.Contains("'"))
			{
				sFile = sFile.Replace("'", "''");
			}

			int retVal = 0;
			VistaDBConnection vConn = null;
			// In batch mode retVal stays 0, so the error check below is skipped and vBatchConn is
			// used as it is.
			if (bBatch)
			{
				vConn = vBatchConn;
			}
			else
			{
				vConn = OpenVDB(ref retVal, sFile, (_readOnly ? "ExclusiveReadOnly" : "ExclusiveReadWrite"), getCurrPW(sFile), getOldPW(sFile));
			}

			// Any non-zero OpenVDB code is returned unchanged, after closing a connection if one
			// came back.
			if (retVal != 0)
			{
				if (!(vConn == null) && !(vConn.State == System.Data.ConnectionState.Closed)) { vConn.Close(); vConn.Dispose(); }
				vConn = null;
				return retVal;
			}

			try
			{
				DataTable dtSchema = new DataTable();

				string sSQL = "SELECT * from [database schema] where typeid = 1";
				using (VistaDBCommand vCmd = vConn.CreateCommand())
				{
					vCmd.CommandText = sSQL;
					using (VistaDBDataReader vRdr = vCmd.ExecuteReader())
					{
						if (!(vRdr == null) && vRdr.HasRows)
						{
							dtSchema.Load(vRdr);
						}

						vRdr.Close();
					}
				}

				foreach (DataRow drow in dtSchema.Rows)
				{
					string sTbl = drow["name"].ToString();
					sTbl = sTbl.Trim();
					bool bLoadIt = false;

					if (sTables[0] == null) //load the whole thing
					{
						bLoadIt = true;
					}
					else
					{ //load only some
						// Both names are trimmed and compared case-sensitively, e.g. " Rates "
						// matches schema name "Rates" but "rates" does not.
						foreach (string sTablesIndiv in sTables)
						{
							if (!(sTablesIndiv == null))
							{
								if (sTablesIndiv.Trim() == sTbl)
								{
									bLoadIt = true;
									break;
								}
							}

						}
					}

					if (bLoadIt)
					{
						// A table already in the DataSet keeps its schema and defaults and only
						// has its rows cleared before refilling; only a new table gets FillSchema
						// and column defaults.
						bool bNew = (!dsToLoad.Tables.Contains(sTbl.ToString()));

						string sObjID = drow["objectId"].ToString();

						//initialize our vistaDBAdapter and reader
						using (VistaDBDataAdapter vDA = new VistaDBDataAdapter("SELECT * FROM " + sTbl.ToString(), vConn))
						{
							if (bNew)
							{
								vDA.FillSchema(dsToLoad, System.Data.SchemaType.Source, sTbl);

								DataTable dtDefVals = new DataTable();

								using (VistaDBCommand vCmd = vConn.CreateCommand())
								{
									// typeid 5 rows whose foreignReference equals the table's
									// objectId supply column defaults: scriptValue becomes the
									// DefaultValue of the column named in name.
									vCmd.CommandText = "SELECT * from [database schema] where typeid = 5 and foreignReference = " + sObjID.ToString();
									using (VistaDBDataReader vRdr = vCmd.ExecuteReader())
									{
										if (!(vRdr == null) && vRdr.HasRows)
										{
											dtDefVals.Load(vRdr);
										}

										vRdr.Close();
									}
								}

								foreach (DataRow drow2 in dtDefVals.Rows)
								{
									string sVal = drow2["scriptValue"].ToString();
									sVal = sVal.Trim();
									// A default wrapped in single quotes is unwrapped, e.g. 'abc'
									// becomes abc.
									if (sVal.Substring(0, 1) == "'" & sVal.Substring(sVal.Length - 1, 1) == "'")
									{
										sVal = sVal.Substring(1, sVal.Length - 2);
									}
									dsToLoad.Tables[sTbl].Columns[drow2["name"].ToString().Trim()].DefaultValue = sVal;
								}
							}
							else
							{
								dsToLoad.Tables[sTbl.ToString()].Rows.Clear();
							}

							// AcceptChanges after Fill marks the loaded rows Unchanged, so only
							// edits made after loading show as changes.
							vDA.Fill(dsToLoad, sTbl);
							dsToLoad.Tables[sTbl.ToString()].AcceptChanges();
						}
					}
				}

				iRetVal = 0;
				dtSchema.Dispose();
				dtSchema = null;

				// The batch connection is left open for the next call and closed only by
				// CloseVDBBatch.
				if (!bBatch)
				{ 
					vConn.Close();
					vConn.Dispose();
					vConn = null;
				}
			}
			catch (VistaDBException err)
			{
				vdbDataLayer.TraceWrite("Error populating DataSet:  " + err.ErrorId.ToString() + "\n\nMessage:  " + err.Message.ToString() + "\n\nStack:  " + err.StackTrace.ToString());
				iRetVal = err.ErrorId;
			}
			catch (System.Exception err)
			{
				vdbDataLayer.TraceWrite("Error populating DataSet:  " + err.Message.ToString() + "\n\nStack:  " + err.StackTrace.ToString());
				iRetVal = -99;
			}
			// After an exception the per-call connection, which the try closes only on success, is
			// closed and disposed here; on the success path vConn is already null.
			if (!bBatch & !(vConn == null))
			{
				if (!(vConn.State == System.Data.ConnectionState.Closed)) { vConn.Close(); } vConn.Dispose(); vConn = null;
			}
			return iRetVal;
		}

		/// <summary>
		/// Opens the connection that LoadVDBtoDS reuses until CloseVDBBatch, escaping quotes in the
		/// path as LoadVDBtoDS does. bBatch is set before opening and cleared again if OpenVDB
		/// returns a non-zero code, so a failed batch open leaves the layer in per-call mode; that
		/// code is returned.
		/// </summary>
		public static int OpenVDBBatch(string sFile)
		{
			if (sFile.Contains("'")) { sFile = sFile.Replace("'", "''"); }
			bBatch = true;

			int retVal = 0;
			vBatchConn = OpenVDB(ref retVal, sFile, (_readOnly ? "ExclusiveReadOnly" : "ExclusiveReadWrite"), getCurrPW(sFile), getOldPW(sFile));

			if (retVal != 0)
			{
				if (!(vBatchConn == null) && !(vBatchConn.State == System.Data.ConnectionState.Closed)) { vBatchConn.Close(); vBatchConn.Dispose(); }
				vBatchConn = null;
				bBatch = false;
			}
			return retVal;
		}

		/// <summary>
		/// Batch mode is cleared first, so later loads open their own connections even if closing
		/// throws. Returns 0, the VistaDB ErrorId, or -99.
		/// </summary>
		public static int CloseVDBBatch()
		{
			bBatch = false;

			try
			{
				if (!(vBatchConn == null)) { if (!(vBatchConn.State == System.Data.ConnectionState.Closed)) { vBatchConn.Close(); } }
				vBatchConn = null;

				return 0;
			}
			catch (VistaDBException err)
			{
				vdbDataLayer.TraceWrite("Error closing batch:  " + err.ErrorId.ToString() + "\n\nMessage:  " + err.Message.ToString() + "\n\nStack:  " + err.StackTrace.ToString());
				return err.ErrorId;
			}
			catch (System.Exception err)
			{
				vdbDataLayer.TraceWrite("Error closing batch:  " + err.Message.ToString() + "\n\nStack:  " + err.StackTrace.ToString());
				return -99;
			}
		}
		/// <summary>
		/// Builds a connection string and tries to open it, sleeping iRetryInterval and retrying
		/// while the file is used by another process, up to iRetryMaxTimes times. A non-zero retVal
		/// always comes with a null connection; on success retVal is 0.
		/// </summary>
		public static VistaDBConnection OpenVDB(ref int retVal, string dataSource, string openMode, string pw, string opw)
		{
			string crpw = pw;
			string oldpw = opw;
			int errCount = 0;
			bool sucessfullOpen = false;

			retVal = 0;
			VistaDBConnection vConn = null;
			string sConnString;

			while (errCount < iRetryMaxTimes)
			{
				try
				{
					// The path goes inside single quotes, so callers double any quote in it first;
					// the Password clause is added only when pw is not blank after trimming. A
					// null pw throws here and gives -98.
					sConnString = "Data Source = " + "'" + dataSource.ToString() + "'; Open Mode = " + openMode.ToString() + (crpw.ToString().Trim().Length > 0 ? "; Password = " + crpw : "");
					vConn = new VistaDBConnection(sConnString);
				}
				catch (Exception err)
				{
					vdbDataLayer.TraceWrite("Connection Error:  " + err.Message.ToString() + "\n\nStack:  " + err.StackTrace.ToString());
					if (!(vConn == null)) { vConn.Dispose(); }
					vConn = null;
					retVal = -98; //connectionError
					return vConn;
				}
				try
				{
					vConn.Open();
					sucessfullOpen = true;
					break;
				}
				catch (VistaDBException err)
				{
					vConn.Dispose();
					vConn = null;
					// Errors are told apart by substring of the message. On Error 50 the file is
					// packed and the open is retried if PackVistaDB returns 0, otherwise its code
					// is returned. On an invalid password, ChangeVistaDBPW is called with the
					// current and old passwords and the open is retried if it returns 0, otherwise
					// -47 is returned.
					if (err.Message.Contains("Error 50"))
					{
						retVal = vdbDataLayer.PackVistaDB(dataSource);
						if (retVal != 0) { return vConn; }
					}
					else if (err.Message.Contains("Invalid password"))
					{
						//Invalid password could be because of new releases...
						if (vdbDataLayer.ChangeVistaDBPW(dataSource, crpw, oldpw) != 0)
						{
							retVal = -47;//InvalidPassword
							return vConn;
						}
					}
					else
					{
						// Error 51 gives -2. Only the in-use branch increments errCount, so
						// retries after a pack or a password change do not use up attempts.
						if (err.Message.Contains("Error 51"))
						{
							retVal = -2;
							return vConn;
						}
						else if (err.Message.Contains("used by another process"))
						{
							errCount++;
							Thread.Sleep(iRetryInterval);
						}
						else
						{
							vdbDataLayer.TraceWrite("DataError:  " + err.ErrorId.ToString() + "\n\nMessage:  " + err.Message.ToString() + "\n\nStack:  " + err.StackTrace.ToString());
							// A message containing both Error 101 and Error 108 is reported as
							// 209; any other error is logged and returns its ErrorId.
							if (err.Message.Contains("Error 101") && err.Message.Contains("Error 108"))
							{
								retVal = 209;
							}
							else
							{
								retVal = err.ErrorId;
							}
							return vConn;
						}
					}
				}
			}

			//there was an error of some sort - try to open it one more time in case it needed to be repaired and repacked
			if (!(sucessfullOpen))
			{
				// The loop ends without success only after iRetryMaxTimes in-use failures, or at
				// once if iRetryMaxTimes is 0 or less, so one last open is tried. Here an in-use
				// error returns its ErrorId rather than retrying.
				try
				{
					sConnString = "Data Source = " + "'" + dataSource.ToString() + "'; Open Mode = " + openMode.ToString() + (crpw.ToString().Trim().Length > 0 ? "; Password = " + crpw : "");
					vConn = new VistaDBConnection(sConnString);
				}
				catch (Exception err)
				{
					vdbDataLayer.TraceWrite("Connection Error:  " + err.Message.ToString() + "\n\nStack:  " + err.StackTrace.ToString());
					if (!(vConn == null)) { vConn.Dispose(); }
					vConn = null;
					retVal = -98; //connectionError
					return vConn;
				}
				try
				{
					vConn.Open();
					sucessfullOpen = true;
				}
				catch (VistaDBException err)
				{
					vConn.Dispose();
					vConn = null;
					if (err.Message.Contains("Error 51"))
					{
						retVal = -2;
						return vConn;
					}
					else if (err.Message.Contains("used by another process"))
					{
						errCount++;
						Thread.Sleep(iRetryInterval);
						retVal = err.ErrorId;
					}
					else
					{
						vdbDataLayer.TraceWrite("DataError:  " + err.ErrorId.ToString() + "\n\nMessage:  " + err.Message.ToString() + "\n\nStack:  " + err.StackTrace.ToString());
						retVal = err.ErrorId;
						return vConn;
					}
				}
			}

			return vConn;
		}

		/// <summary>
		/// Deletes sFile and its .tmp sibling, creates the .tmp file with the crpwBC password, and
		/// runs the table script for each recognised name in alDataSets, matched
		/// case-insensitively, with unknown names ignored. It then reopens the file to add
		/// bookkeeping rows and, if bPerformFinalRename is set, moves it onto sFile. Because sFile
		/// is deleted first, any failure leaves no file at sFile. Returns 0, a VistaDB ErrorId,
		/// -99, or an OpenVDB code.
		/// </summary>
		public static int CreateNewVdb(string sFile, bool bPerformFinalRename, ArrayList alDataSets, ref DataTable dtTblInfo)
		{
			if (File.Exists(sFile.ToString()))
			{
				File.Delete(sFile.ToString());
			}
			string tmpFile = sFile.ToString() + ".tmp";
			if (File.Exists(tmpFile.ToString()))
			{
				File.Delete(tmpFile.ToString());
			}

			try
			{
				using (VistaDBConnection vConn = new VistaDBConnection())
				{
					using (VistaDBCommand vCmd = new VistaDBCommand())
					{
						vCmd.Connection = vConn;
						vCmd.CommandText = "CREATE DATABASE " + "\"" + tmpFile + "\", PASSWORD " + "\"" + crpwBC + "\", PAGE SIZE 8, LCID 1033, CASE SENSITIVE false";
						vCmd.ExecuteNonQuery();

						// DBInfo and TblInfo come only from the DSGENERAL script, so the inserts
						// after the reopen succeed only when alDataSets includes it.
						foreach (string dsTest in alDataSets)
						{
							switch (dsTest.ToUpper())
							{
								case "DSGENERAL":
									vCmd.CommandText = CreatedsGeneralTables();

									vCmd.ExecuteNonQuery();
									break;

								case "DSMODULE":
									vCmd.CommandText = CreatedsModuleTables();

									vCmd.ExecuteNonQuery();
									break;

								case "DSPENFTD":
									vCmd.CommandText = CreatedsPenFTDTables();

									vCmd.ExecuteNonQuery();
									break;
								case "DSPENESTPAYCORP":
									vCmd.CommandText = CreatedsPenEstPayCorpTables();

									vCmd.ExecuteNonQuery();
									break;
								case "DSPENESTPAYIND":
									vCmd.CommandText = CreatedsPenEstPayIndTables();

									vCmd.ExecuteNonQuery();
									break;
								case "DSPENFRAUD":
									vCmd.CommandText = CreatedsPenFraudTables();

									vCmd.ExecuteNonQuery();
									break;
								case "DSPENFTFP":
									vCmd.CommandText = CreatedsPenFTFPTables();

									vCmd.ExecuteNonQuery();
									break;
								case "DSPROC":
									vCmd.CommandText = CreatedsProcTables();

									vCmd.ExecuteNonQuery();
									break;
								case "DSQUICKCALC":
									vCmd.CommandText = CreatedsQuickCalcTables();

									vCmd.ExecuteNonQuery();
									break;
								case "DSACCTANAL":
									vCmd.CommandText = CreatedsAcctAnalTables();

									vCmd.ExecuteNonQuery();
									break;
								case "CUSTINT":
									vCmd.CommandText = CreateCustIntVISFTables();

									vCmd.ExecuteNonQuery();
									break;
							}
						}
					}
				}
			}
			catch (VistaDBException err)
			{
				vdbDataLayer.TraceWrite("FileConversionError - Creation of VDB:  " + err.ErrorId.ToString() + "\n\nMessage:  " + err.Message.ToString() + "\n\nStack:  " + err.StackTrace.ToString());
				return err.ErrorId;
			}
			catch (System.Exception err)
			{
				vdbDataLayer.TraceWrite("FileConversionError - Creation of VDB:  " + err.Message.ToString() + "\n\nStack:  " + err.StackTrace.ToString());
				return -99;
			}

			string sFix = tmpFile;
			if (sFix.Contains("'")) { sFix = sFix.Replace("'", "''"); }

			int errRet = 0;
			// The .tmp path is quote-escaped for OpenVDB's connection string before the passwords
			// for it are looked up.
			VistaDBConnection vConn = OpenVDB(ref errRet, sFix, "ExclusiveReadWrite", getCurrPW(sFix), getOldPW(sFix));
			if (errRet != 0)
			{
				if (!(vConn == null) && !(vConn.State == System.Data.ConnectionState.Closed)) { vConn.Close(); vConn.Dispose(); }
				vConn = null;
				return errRet;
			}

			try
			{
				using (VistaDBCommand vCmd = new VistaDBCommand())
				{
					vCmd.Connection = vConn;

					// dtTblInfo takes TblInfo's schema from the new file, then gets one row per
					// other table, added to the file as well, so the caller's table mirrors the
					// file's TblInfo.
					using (VistaDBDataAdapter vDA = new VistaDBDataAdapter("SELECT * FROM TblInfo", vConn))
					{
						vDA.FillSchema(dtTblInfo, SchemaType.Source);
						dtTblInfo.AcceptChanges();
					}

					// LastPack holds today's date as digits in year, month, day order, with month
					// and day padded to two digits.
					string tmpDT = System.DateTime.Now.Year.ToString() + System.DateTime.Now.Month.ToString("00") + System.DateTime.Now.Day.ToString("00");
					vCmd.CommandText = "INSERT INTO DBInfo (LastPack, AccessCnt, UpdateCnt) VALUES(" + tmpDT + ", 1, 1)";
					vCmd.ExecuteNonQuery();

					DataTable dtSchema = new DataTable();

					string sSQL = "SELECT * from [database schema] where typeid = 1";
					vCmd.CommandText = sSQL;
					using (VistaDBDataReader vRdr = vCmd.ExecuteReader())
					{
						if (!(vRdr == null) && vRdr.HasRows)
						{
							dtSchema.Load(vRdr);
						}
						vRdr.Close();
					}

					foreach (DataRow drow in dtSchema.Rows)
					{
						string sTbl = drow["name"].ToString();
						sTbl = sTbl.Trim();

						// DBInfo and TblInfo themselves are left out; names are compared
						// upper-cased.
						if (sTbl.ToUpper() != "DBINFO" && sTbl.ToUpper() != "TBLINFO")
						{ //add row to dttblinfo
							// The same command object is reused, so its text and parameters are
							// reset for every row.
							vCmd.CommandText = "INSERT INTO TblInfo (TblName, UpdateCnt) VALUES(@TblName, 1)";
							vCmd.Parameters.Clear();
							vCmd.Parameters.AddWithValue("@TblName", drow["name"].ToString().Trim());
							vCmd.ExecuteNonQuery();

							DataRow drowNew = dtTblInfo.NewRow();
							drowNew["TblName"] = drow["name"].ToString().Trim();
							drowNew["UpdateCnt"] = 1;
							dtTblInfo.Rows.Add(drowNew);
						}
					}
				}

				dtTblInfo.AcceptChanges();
				vConn.Close();
			}
			catch (VistaDBException err)
			{
				vdbDataLayer.TraceWrite("FileNewAddInfoTbls:  " + err.ErrorId.ToString() + "\n\nMessage:  " + err.Message.ToString() + "\n\nStack:  " + err.StackTrace.ToString());
				if (!(vConn.State == ConnectionState.Closed)) { vConn.Close(); }
				vConn.Dispose();
				vConn = null;
				return err.ErrorId;
			}
			catch (System.Exception err)
			{
				vdbDataLayer.TraceWrite("FileNewAddInfoTbls:  " + err.Message.ToString() + "\n\nStack:  " + err.StackTrace.ToString());
				if (!(vConn.State == ConnectionState.Closed)) { vConn.Close(); }
				vConn.Dispose();
				vConn = null;
				return -99;
			}

			// The connection is released before the optional rename of the .tmp file.
			if (!(vConn.State == ConnectionState.Closed)) { vConn.Close(); }
			vConn.Dispose();
			vConn = null;

			// Without the rename the finished database stays at sFile plus ".tmp".
			if (bPerformFinalRename) { System.IO.File.Move(tmpFile, sFile); }
			return 0;
		}

		/// <summary>
		/// Uses the same delete, create into .tmp, then rename steps as CreateNewVdb, but with the
		/// crpwIR password and only the CreateCustIntVISFTables script, with no bookkeeping rows.
		/// Returns 0, the VistaDB ErrorId, or -99.
		/// </summary>
		public static int CreateNewCustIntVISF(string sFile, bool bPerformFinalRename)
		{
			if (File.Exists(sFile.ToString()))
			{
				File.Delete(sFile.ToString());
			}
			string tmpFile = sFile.ToString() + ".tmp";
			if (File.Exists(tmpFile.ToString()))
			{
				File.Delete(tmpFile.ToString());
			}

			try
			{
				using (VistaDBConnection vConn = new VistaDBConnection())
				{
					using (VistaDBCommand vCmd = new VistaDBCommand())
					{
						vCmd.Connection = vConn;
						vCmd.CommandText = "CREATE DATABASE " + "\"" + tmpFile + "\", PASSWORD " + "\"" + crpwIR + "\", PAGE SIZE 8, LCID 1033, CASE SENSITIVE false";
						vCmd.ExecuteNonQuery();

						vCmd.CommandText = CreateCustIntVISFTables();
						vCmd.ExecuteNonQuery();
					}
				}
			}
			catch (VistaDBException err)
			{
				vdbDataLayer.TraceWrite("Error - Creation of VISF DB:  " + err.ErrorId.ToString() + "\n\nMessage:  " + err.Message.ToString() + "\n\nStack:  " + err.StackTrace.ToString());
				return err.ErrorId;
			}
			catch (System.Exception err)
			{
				vdbDataLayer.TraceWrite("Error - Creation of VISF - Creation of VDB:  " + err.Message.ToString() + "\n\nStack:  " + err.StackTrace.ToString());
				return -99;
			}

			if (bPerformFinalRename) { System.IO.File.Move(tmpFile, sFile); }
			return 0;
		}

		/// <summary>
		/// Returns one multi-statement script that creates DBInfo, FileInfo and TblInfo, each with
		/// encrypted columns and a primary key; CreateNewVdb runs it in a single ExecuteNonQuery,
		/// and its later DBInfo and TblInfo inserts depend on these tables.
		/// </summary>
		public static string CreatedsGeneralTables()
		{
			return @"
				CREATE TABLE [DBInfo]
				(
				[LastPack] INT NOT NULL ENCRYPTED DEFAULT '0',
				[AccessCnt] INT NOT NULL ENCRYPTED DEFAULT '0',
				[UpdateCnt] INT NOT NULL ENCRYPTED DEFAULT '0'
				);

				ALTER TABLE [DBInfo]
				ADD
				CONSTRAINT [Primary Key] PRIMARY KEY ([LastPack]);

				CREATE TABLE [FileInfo]
				(
				[nVersion] INT NOT NULL ENCRYPTED DEFAULT '0',
				[nRelease] VARCHAR(10) NOT NULL ENCRYPTED DEFAULT '6.8.2',
				[FileType] INT NOT NULL ENCRYPTED DEFAULT '1',
				[CreationDT] INT NOT NULL ENCRYPTED DEFAULT '20100101',
				[ModCount] INT NOT NULL ENCRYPTED DEFAULT '0',
				[ModSource] INT NOT NULL ENCRYPTED DEFAULT '0',
				[ClientName] VARCHAR (64) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[UserInit] VARCHAR (4) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[UserName] VARCHAR (64) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[UserOffice] VARCHAR (32) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[UserComments] VARCHAR (256) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[RunToNet] INT NOT NULL ENCRYPTED DEFAULT '20101231',
				[RunToMod] INT NOT NULL ENCRYPTED DEFAULT '20101231',
				[Identifier] INT NOT NULL ENCRYPTED DEFAULT '0',
				[LastUser] VARCHAR (16) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[FileName] VARCHAR (64) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[PSecW] VARCHAR (16) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
                [EasyInterestFile] INT NOT NULL  ENCRYPTED DEFAULT '0'
				);

				ALTER TABLE [FileInfo]
				ADD
				CONSTRAINT [Primary Key] PRIMARY KEY ([nVersion]);

				CREATE TABLE [TblInfo]
				(
				[TblName] VARCHAR (32) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''''',
				[UpdateCnt] INT NOT NULL ENCRYPTED DEFAULT '0'
				);

				ALTER TABLE [TblInfo]
				ADD
				CONSTRAINT [Primary Key] PRIMARY KEY ([TblName]);
			";
		}
	}
}
