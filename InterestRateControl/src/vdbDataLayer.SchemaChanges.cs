/*
 * Applies schema changes to a VistaDB database file: creating tables from a script or from named
 * dataset scripts, adding or dropping a column, checking for or dropping a key index, and dropping
 * a table. Each method confirms the file exists and obtains a connection, and most then look the
 * object up by name in [database schema] and issue DDL only when that lookup says the change is
 * still needed. With bBatch false a call opens its own ExclusiveReadWrite connection through
 * OpenVDB and closes it before returning. With bBatch true it works on the shared vBatchConn and
 * leaves it open, so several changes can run on one connection that the caller opened beforehand.
 * Apart from CheckIndex, which answers 1 or 0, results are integer codes: -10 for a missing file,
 * the OpenVDB status when opening fails, a VistaDB ErrorId or -99 when a command throws, 1 when
 * there was nothing to do, and 0 on success.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using VistaDB;
using VistaDB.Provider;
using VistaDB.Diagnostic;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

namespace InterestRateControl
{
	public static partial class vdbDataLayer
	{
		/// <summary>
		/// Runs tblScript only when no [database schema] row is named tblName; otherwise it returns
		/// 1 without running it. The lookup matches any schema row with that name, not only tables.
		/// tblScript goes to ExecuteNonQuery unchanged, so it must be a complete statement.
		/// </summary>
		public static int AddTableToDB(string sFile, string tblName, string tblScript, bool bBatch) //Step Two (1 of 2)
		{
			//-------create the base table or key
			VistaDBConnection vc;

			int iStatus = 0;

			// The existence check uses the path as given, even in batch mode. Apostrophes are
			// doubled only afterwards, for the copy passed to OpenVDB and the password lookups,
			// e.g. rate's.vdb becomes rate''s.vdb.
			if (!File.Exists(sFile.ToString())) { return -10; }

			if (!bBatch)
			{
				if (sFile.Contains("'"))
				{
					sFile = sFile.Replace("'", "''");
				}
				iStatus = 0;
				vc = OpenVDB(ref iStatus, sFile, "ExclusiveReadWrite", getCurrPW(sFile), getOldPW(sFile));

				// A failed open returns OpenVDB's status unchanged, after closing whatever
				// connection it may have handed back.
				if (iStatus != 0)
				{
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
				// Batch mode borrows the shared connection and never closes or disposes it, so the
				// caller must have opened vBatchConn and stays responsible for it.
				vc = vBatchConn;
			}
			DataTable dt = new DataTable();
			bool bTableExists = false;
			using (VistaDBCommand vcom = vc.CreateCommand())
			{
				// Quotes in tblName are doubled so the name can sit inside the SQL literal; a null
				// name searches for the empty string.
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
					// VistaDB failures return the engine's ErrorId and any other exception returns
					// -99; both are logged through TraceWrite first.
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
				// iStatus is still 0 here, so success returns 0.
				return iStatus;
			}
			else { if (!bBatch) { vc.Close(); vc.Dispose(); vc = null; } return 1; }
		}

		/// <summary>
		/// Runs the table-creation script for each dataset name in alDataSets, then registers in
		/// TblInfo every table not yet listed there. Names are compared upper-cased, so dsGeneral
		/// and DSGENERAL both select CreatedsGeneralTables; a name matching no case runs nothing
		/// and raises no error. Unlike AddTableToDB there is no existence check, so each selected
		/// script runs every time.
		/// </summary>
		public static int AddDataSetToVDB(string sFile, ArrayList alDataSets, bool bBatch) //Step Two (2 of 2)
		{
			//-------create the base table or key
			VistaDBConnection vc;

			int iStatus = 0;

			if (!File.Exists(sFile.ToString())) { return -10; }

			if (!bBatch)
			{
				if (sFile.Contains("'"))
				{
					sFile = sFile.Replace("'", "''");
				}
				iStatus = 0;
				vc = OpenVDB(ref iStatus, sFile, "ExclusiveReadWrite", getCurrPW(sFile), getOldPW(sFile));

				if (iStatus != 0)
				{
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
				vc = vBatchConn;
			}
			DataTable dt = new DataTable();
			try
			{
				using (VistaDBCommand vcom = new VistaDBCommand("", vc))
				{
					// All scripts share one command object. A script that throws stops the loop
					// and skips the TblInfo update, and the scripts that already ran stay applied.
					foreach (string strDataSet in alDataSets)
					{
						switch (strDataSet.ToUpper())
						{
							case "DSGENERAL":
								vcom.CommandText = CreatedsGeneralTables();
								vcom.ExecuteNonQuery();
								break;
							case "DSMODULE":
								vcom.CommandText = CreatedsModuleTables();
								vcom.ExecuteNonQuery();
								break;
							case "DSPENFTD":
								vcom.CommandText = CreatedsPenFTDTables();
								vcom.ExecuteNonQuery();
								break;
							case "DSPENESTPAYCORP":
								vcom.CommandText = CreatedsPenEstPayCorpTables();
								vcom.ExecuteNonQuery();
								break;
							case "DSPENESTPAYIND":
								vcom.CommandText = CreatedsPenEstPayIndTables();
								vcom.ExecuteNonQuery();
								break;
							case "DSPENFRAUD":
								vcom.CommandText = CreatedsPenFraudTables();
								vcom.ExecuteNonQuery();
								break;
							case "DSPENFTFP":
								vcom.CommandText = CreatedsPenFTFPTables();
								vcom.ExecuteNonQuery();
								break;
							case "DSPROC":
								vcom.CommandText = CreatedsProcTables();
								vcom.ExecuteNonQuery();
								break;
							case "DSQUICKCALC":
								vcom.CommandText = CreatedsQuickCalcTables();
								vcom.ExecuteNonQuery();
								break;
							case "DSACCTANAL":
								vcom.CommandText = CreatedsAcctAnalTables();
								vcom.ExecuteNonQuery();
								break;
							case "CUSTINT":
								vcom.CommandText = CreateCustIntVISFTables();
								vcom.ExecuteNonQuery();
								break;
						}
					}
				}
				//-------update the table version table
				DataTable dte = new DataTable();
				using (VistaDBCommand vcom = new VistaDBCommand())
				{
					vcom.Connection = vc;
					// TblInfo is read in full, and its TblName column must exist because it
					// becomes the key.
					using (VistaDBDataAdapter vda = new VistaDBDataAdapter("SELECT * FROM TblInfo", vc))
					{
						// Setting TblName as the primary key after loading is what lets
						// Rows.Contains look rows up by name below.
						vda.FillSchema(dte, SchemaType.Source);
						vda.Fill(dte);
						dte.PrimaryKey = new DataColumn[] { dte.Columns["TblName"] };
						// Accepting the loaded rows marks them unchanged, so Update later inserts
						// only the rows added in this method.
						dte.AcceptChanges();

						#region add new entries if needed

						DataTable dttables = new DataTable();

						// Rows with typeid 1 are the ones registered, and their name column
						// supplies TblName.
						vcom.CommandText = "SELECT * from [database schema] where typeid = 1";
						VistaDBDataReader vdr = vcom.ExecuteReader();

						try
						{
							if (vdr != null)
							{
								if (vdr.HasRows)
									dttables.Load(vdr);
							}
							vdr.Close();
						}
						finally
						{
							if (vdr != null)
								((IDisposable)vdr).Dispose();
						}

						foreach (DataRow drTbl in dttables.Rows)
						{
							string strTbl = drTbl["name"].ToString().Trim();
							// DBINFO and TBLINFO are skipped case-insensitively, as are names
							// already present, and each new row starts with UpdateCnt 1. Example:
							// schema rows Rates, TblInfo and Fees, with TblInfo already holding
							// Rates, add only Fees.
							if (strTbl.ToUpper() != "DBINFO" && strTbl.ToUpper() != "TBLINFO" && !dte.Rows.Contains(strTbl))
							{
								DataRow drnewTbl = dte.NewRow();
								drnewTbl["TblName"] = drTbl["name"].ToString().Trim();
								drnewTbl["UpdateCnt"] = 1;
								dte.Rows.Add(drnewTbl);
							}
						}
						#endregion add new entries if needed
						VistaDBCommandBuilder vb = new VistaDBCommandBuilder(vda);
						try
						{
							// Only an insert command is generated. That is enough because the
							// table holds only added rows and unchanged ones.
							vda.InsertCommand = vb.GetInsertCommand();

							vda.Update(dte);
						}
						finally
						{
							if (vb != null)
								((IDisposable)vb).Dispose();
						}
					}
				}

				dte.AcceptChanges();

				// Only an exclusive connection is closed here, so a caller that shares
				// vBatchConn finds it still open after this call.
				if (!bBatch) { vc.Close(); }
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

		public static int AddFieldToTable(string sFile, string tblName, string NewField, string FldType, string DefaultVal, bool bBatch)
		{
			//-------add single field to existing table
			int iStatus = 0;
			if (!File.Exists(sFile.ToString())) { return -10; }
			VistaDBConnection vc;
			if (!bBatch)
			{
				if (sFile.Contains("'"))
				{
					sFile = sFile.Replace("'", "''");
				}
				iStatus = 0;
				vc = OpenVDB(ref iStatus, sFile, "ExclusiveReadWrite", getCurrPW(sFile), getOldPW(sFile));

				if (iStatus != 0)
				{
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
				vc = vBatchConn;
			}
			DataTable dt = new DataTable();
			DataTable dt2 = new DataTable();
			bool bColExists = false;

			using (VistaDBCommand vcom = vc.CreateCommand())
			{
				// Columns are found through the table's objectid: a column row's foreignReference
				// holds the objectid of its table.
				vcom.CommandText = "SELECT objectid FROM [database schema] WHERE name = '" + (tblName ?? "").Replace("'", "''") + "';";
				using (VistaDBDataReader vd = vcom.ExecuteReader())
				{
					if (vd != null)
					{
						if (vd.HasRows)
							dt.Load(vd);
					}
					vd.Close();
				}
				// This expects the table to exist. With no schema row, indexing [0] throws outside
				// any try block, and the exception reaches the caller after an exclusive
				// connection has been closed.
				if (dt.Rows.Count == 0 && !bBatch) { vc.Close(); vc.Dispose(); }
				int iForeignReference = Convert.ToInt32(dt.Select("")[0]["objectid"]);

				vcom.CommandText = "SELECT name FROM [database schema] WHERE name = '" + NewField.ToString().Replace("'", "''") + "'  and foreignReference = " + iForeignReference.ToString();
				using (VistaDBDataReader vd = vcom.ExecuteReader())
				{
					if (vd != null)
					{
						if (vd.HasRows)
							dt2.Load(vd);
					}
					vd.Close();
				}
				if (dt2.Rows.Count > 0) { bColExists = true; }
			}
			if (!bColExists)
			{
				string fldType = "";
				if (FldType == "I") { fldType = "Int"; } else
					if (FldType == "D") { fldType = "Float"; } else
					if (FldType == "T") { fldType = "Text"; } else
					if (FldType.StartsWith("C")) { fldType = "VarChar(" + FldType.Substring(1) + ")"; }
				// An unrecognised FldType returns -20 before any schema change, after releasing an
				// exclusive connection.
				if (fldType == "")
				{
					if (!bBatch)
					{
						if (vc.State != ConnectionState.Closed) { vc.Close(); }
						vc.Dispose();
						vc = null;
					}
					return -20;
				}

				try
				{
					using (VistaDBCommand vcom = new VistaDBCommand())
					{
						vcom.Connection = vc;
						vcom.CommandText = "ALTER TABLE [" + tblName + "] ADD [" + NewField + "] " + fldType + " NULL ENCRYPTED;"; vcom.ExecuteNonQuery();
						vcom.CommandText = "UPDATE [" + tblName + "] SET [" + NewField + "] = " + ((FldType == "T" || FldType.StartsWith("C")) ? "'" : "") + ((FldType == "T" || FldType.StartsWith("C")) ? DefaultVal.ToString().Replace("'", "''") : DefaultVal.ToString()) + ((FldType == "T" || FldType.StartsWith("C")) ? "'" : "") + " WHERE true"; vcom.ExecuteNonQuery();
						vcom.CommandText = "ALTER TABLE [" + tblName + "] ALTER COLUMN [" + NewField + "] " + fldType + " NOT NULL ENCRYPTED;"; vcom.ExecuteNonQuery();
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
					if ((vc.State != ConnectionState.Closed)) { vc.Close(); }
					vc.Dispose();
					vc = null;
				}
				return iStatus;
			}
			else
			{
				if (!bBatch)
				{
					if ((vc.State != ConnectionState.Closed)) { vc.Close(); }
					vc.Dispose();
					vc = null;
				}
				return 1;
			}
		}

		/// <summary>
		/// Answers 1 when tblName has a schema row named Primary Key whose scriptValue contains
		/// KeyField, and 0 otherwise; a missing table also gives 0. The test is a plain substring
		/// match, so KeyField ID would also be found in a script naming RateID. Opening failures
		/// still return -10 or the OpenVDB status, so a nonzero result does not always mean yes.
		/// </summary>
		public static int CheckIndex(string sFile, string tblName, string KeyField, bool bBatch)
		{
			//-------does a primary key exist	  1 = yes     0 = no
			int iStatus = 0;
			if (!File.Exists(sFile.ToString())) { return -10; }
			VistaDBConnection vc;
			if (!bBatch)
			{

				if (sFile.Contains("'"))
				{
					sFile = sFile.Replace("'", "''");
				}
				iStatus = 0;
				vc = OpenVDB(ref iStatus, sFile, "ExclusiveReadWrite", getCurrPW(sFile), getOldPW(sFile));

				if (iStatus != 0)
				{
					if (vc != null && vc.State != ConnectionState.Closed)
					{
						vc.Close();
						vc.Dispose();
					}
					vc = null;
					return iStatus;
				}
			}
			else
			{
				vc = vBatchConn;
			}

			DataTable dt = new DataTable();
			DataTable dt2 = new DataTable();
			bool bPKExists = false;
			using (VistaDBCommand vcom = vc.CreateCommand())
			{
				vcom.CommandText = "SELECT objectid FROM [database schema] WHERE name = '" + (tblName ?? "").Replace("'", "''") + "';";
				using (VistaDBDataReader vd = vcom.ExecuteReader())
				{
					if (vd != null)
					{
						if (vd.HasRows)
							dt.Load(vd);
					}
					vd.Close();
				}
				if (dt.Rows.Count > 0)
				{
					// dt.Select("") returns all loaded rows, and only the first one's objectid is
					// used.
					int iForeignReference = Convert.ToInt32(dt.Select("")[0]["objectid"]);

					vcom.CommandText = "SELECT scriptValue FROM [database schema] WHERE name = 'Primary Key'  and foreignReference = " + iForeignReference.ToString();
					using (VistaDBDataReader vd = vcom.ExecuteReader())
					{
						if (vd != null)
						{
							if (vd.HasRows)
								dt2.Load(vd);
						}
						vd.Close();
					}
					// Only the first Primary Key row under the table is examined.
					if ((dt2.Rows.Count > 0) && (dt2.Rows[0]["scriptValue"].ToString().Contains(KeyField)))
						bPKExists = true;
				}
			}
			if (!bBatch)
			{
				vc.Close();
				vc.Dispose();
				vc = null;
				if (!bPKExists) { return 0; } else { return 1; }
			}
			else
			{
				if (!bPKExists) { return 0; } else { return 1; }
			}
		}

		/// <summary>
		/// Drops index indName from tblName when a schema row of that name points at the table
		/// through foreignReference, and returns 1 when none does. The index is found by its stored
		/// name, so indName must match the schema entry exactly as the lookup compares it.
		/// </summary>
		public static int RemoveKeyFromTable(string sFile, string tblName, string indName, bool bBatch)
		{
			//-------remove primary key from table
			int iStatus = 0;
			if (!File.Exists(sFile.ToString())) { return -10; }
			VistaDBConnection vc;
			if (!bBatch)
			{
				if (sFile.Contains("'"))
				{
					sFile = sFile.Replace("'", "''");
				}
				iStatus = 0;
				vc = OpenVDB(ref iStatus, sFile, "ExclusiveReadWrite", getCurrPW(sFile), getOldPW(sFile));

				if (iStatus != 0)
				{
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
				vc = vBatchConn;
			}

			DataTable dt = new DataTable();
			DataTable dt2 = new DataTable();
			bool bIndExists = false;
			using (VistaDBCommand vcom = vc.CreateCommand())
			{
				vcom.CommandText = "SELECT objectid FROM [database schema] WHERE name = '" + (tblName ?? "").Replace("'", "''") + "';";
				using (VistaDBDataReader vd = vcom.ExecuteReader())
				{
					if (vd != null)
					{
						if (vd.HasRows)
							dt.Load(vd);
					}
					vd.Close();
				}
				// tblName must name an existing table, because the objectid read below needs a
				// schema row.
				if (dt.Rows.Count == 0 && !bBatch) { vc.Close(); vc.Dispose(); }
				int iForeignReference = Convert.ToInt32(dt.Select("")[0]["objectid"]);

				vcom.CommandText = "SELECT name FROM [database schema] WHERE name = '" + indName.ToString().Replace("'", "''") + "'  and foreignReference = " + iForeignReference.ToString();
				using (VistaDBDataReader vd = vcom.ExecuteReader())
				{
					if (vd != null)
					{
						if (vd.HasRows)
							dt2.Load(vd);
					}
					vd.Close();
				}
				if (dt2.Rows.Count > 0) { bIndExists = true; }
			}
			if (bIndExists)
			{
				try
				{
					using (VistaDBCommand vcom = new VistaDBCommand())
					{
						vcom.Connection = vc;
						vcom.CommandText = "DROP INDEX [" + indName + "] ON  [" + tblName + "] ;";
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
					if (vc.State != ConnectionState.Closed) { vc.Close(); }
					vc.Dispose();
					vc = null;
				}
				// Success returns 0, while a missing index has already returned 1 without touching
				// the table.
				return iStatus;
			}
			else
			{
				if (!bBatch)
				{
					if (vc.State != ConnectionState.Closed) { vc.Close(); }
					vc.Dispose();
					vc = null;
				}
				return 1;
			}
		}
		/// <summary>
		/// Drops column NewField from tblName when the schema lists it under the table's objectid,
		/// and returns 1 if it is not there. The column's data goes with it.
		/// </summary>
		public static int RemoveFieldFromTable(string sFile, string tblName, string NewField, bool bBatch)
		{
			//-------remove single field from table
			int iStatus = 0;
			if (!File.Exists(sFile.ToString())) { return -10; }
			VistaDBConnection vc;
			if (!bBatch)
			{
				if (sFile.Contains("'"))
				{
					sFile = sFile.Replace("'", "''");
				}
				iStatus = 0;
				vc = OpenVDB(ref iStatus, sFile, "ExclusiveReadWrite", getCurrPW(sFile), getOldPW(sFile));

				if (iStatus != 0)
				{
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
				vc = vBatchConn;
			}
			DataTable dt = new DataTable();
			DataTable dt2 = new DataTable();
			bool bColExists = false;
			using (VistaDBCommand vcom = vc.CreateCommand())
			{
				vcom.CommandText = "SELECT objectid FROM [database schema] WHERE name = '" + (tblName ?? "").Replace("'", "''") + "';";
				using (VistaDBDataReader vd = vcom.ExecuteReader())
				{
					if (vd != null)
					{
						if (vd.HasRows)
							dt.Load(vd);
					}
					vd.Close();
				}
				// As in RemoveKeyFromTable, tblName must exist because the objectid read below
				// needs a schema row.
				if (dt.Rows.Count == 0 && !bBatch) { vc.Close(); vc.Dispose(); }
				int iForeignReference = Convert.ToInt32(dt.Select("")[0]["objectid"]);

				vcom.CommandText = "SELECT name FROM [database schema] WHERE name = '" + NewField.ToString().Replace("'", "''") + "'  and foreignReference = " + iForeignReference.ToString();
				using (VistaDBDataReader vd = vcom.ExecuteReader())
				{
					if (vd != null)
					{
						if (vd.HasRows)
							dt2.Load(vd);
					}
					vd.Close();
				}
				if (dt2.Rows.Count > 0) { bColExists = true; }
			}
			if (bColExists)
			{
				try
				{
					using (VistaDBCommand vcom = new VistaDBCommand())
					{
						vcom.Connection = vc;
						vcom.CommandText = "ALTER TABLE [" + tblName + "] DROP COLUMN [" + NewField + "] ;"; vcom.ExecuteNonQuery();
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
			else
			{
				if (!bBatch)
				{
					vc.Close();
					vc.Dispose();
					vc = null;
				}
				return 1;
			}
		}

		/// <summary>
		/// Drops tblName when any schema row carries that name, and returns 1 when none does. The
		/// lookup does not filter on typeid, so a match on any schema row with that name leads to
		/// DROP TABLE.
		/// </summary>
		public static int RemoveTableFromDataBase(string sFile, string tblName, bool bBatch)
		{
			//-------delete the table
			int iStatus = 0;
			if (!File.Exists(sFile.ToString())) { return -10; }
			VistaDBConnection vc;
			if (!bBatch)
			{
				if (sFile.Contains("'"))
				{
					sFile = sFile.Replace("'", "''");
				}
				iStatus = 0;
				vc = OpenVDB(ref iStatus, sFile, "ExclusiveReadWrite", getCurrPW(sFile), getOldPW(sFile));

				if (iStatus != 0)
				{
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
				vc = vBatchConn;
			}

			DataTable dt = new DataTable();
			DataTable dt2 = new DataTable();
			bool bTableExists = false;
			using (VistaDBCommand vcom = vc.CreateCommand())
			{
				vcom.CommandText = "SELECT objectid FROM [database schema] WHERE name = '" + (tblName ?? "").Replace("'", "''") + "';";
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
			if (bTableExists)
			{
				try
				{
					using (VistaDBCommand vcom = new VistaDBCommand())
					{
						vcom.Connection = vc;

						vcom.CommandText = "DROP TABLE [" + tblName + "]  ;"; vcom.ExecuteNonQuery();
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
				// Success returns 0; DROP TABLE failures come back as the ErrorId or -99, as in
				// the other methods.
				return iStatus;
			}
			else
			{
				if (!bBatch)
				{
					vc.Close();
					vc.Dispose();
					vc = null;
				}
				return 1;
			}
		}
	}
}
