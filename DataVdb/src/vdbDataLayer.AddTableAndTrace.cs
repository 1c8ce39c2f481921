/*
 * AddTableToDB opens its own exclusive connection, or in batch mode uses the shared vBatchConn. It
 * looks the table name up in the schema and runs the creation script only when the name is absent.
 * It returns -10 for a missing file, OpenVDB's status when opening fails, 0 when the table is
 * created, 1 when it already exists, the engine's error id or -99 when the script fails. Its own
 * connection is closed on each return after opening; the batch connection is left open. TraceWrite
 * logs errors to the Application event log.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using VistaDB.Diagnostic;
using VistaDB.Provider;

namespace DataVdb
{
    public static partial class vdbDataLayer
    {
		public static int AddTableToDB(string sFile, string tblName, string tblScript, bool bBatch) //Step Two (1 of 2)
		{
			//-------create the base table or key
			VistaDBConnection vc;

			int iStatus = 0;

			// The file is checked before the apostrophes are doubled, so the path tested is the
			// real one.
			if (!File.Exists(sFile.ToString())) { return -10; }

			if (!bBatch)
			{
				if (sFile.Contains("'"))
				{
					// On the non-batch path, the doubled form, for example C:\O''Hara.vdb, is what
					// OpenVDB and both password lookups receive.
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
				// In batch mode the caller owns vBatchConn; no return path below closes or
				// disposes it.
				vc = vBatchConn;
			}
			DataTable dt = new DataTable();
			bool bTableExists = false;
			using (VistaDBCommand vcom = vc.CreateCommand())
			{
				// Apostrophes in the name are doubled, for example O'Brien becomes 'O''Brien', and
				// a null name looks up an empty one.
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
					// The engine's error id is returned so the caller can tell it apart from the
					// -99 that any other exception gives.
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

		public static string TraceWrite(string errorText)
		{
			try
			{
				// Any failure, including failing to create the source, comes back as the exception
				// text instead of being thrown; "Ok" means the entry was written.
				if (!EventLog.SourceExists("InterestNet7"))
				{
					EventLog.CreateEventSource("InterestNet7", "Application");
				}
				// Entries use event id 200 and the Error entry type.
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
