using System;
using System.Data;
using System.Diagnostics;
using VistaDB.Provider;

namespace DataVdb
{
	/// <summary>
	/// Converts a DataSet into a new VistaDB database file.
	/// </summary>
	public sealed class ConvertDSToVdb
	{
		private bool disposed = false;

		
		#region Initialise and Dispose
				
		public ConvertDSToVdb(string sDataBase, DataSet ds)
		{
			_sFile = sDataBase;
			_ds = ds;
			_bRemoveIndexes = false;
		}
		/// <summary>
		/// Set this to true before Convert to remove all Indexes i.e in the case of STK files used as project file.
		/// Default is false.
		/// </summary>
		public bool RemoveIndexes
		{
			get { return _bRemoveIndexes; }
			set { _bRemoveIndexes = value; }
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		private void Dispose(bool disposing)
		{
			// Check to see if Dispose has already been called.
			if (!this.disposed)
			{
				if(disposing)
				{
					// Disposing this object also disposes the DataSet passed to the constructor,
					// so the caller must not use it afterwards.
					if(_ds != null) {_ds.Dispose();}
				}
			}
			disposed = true;         
		}
		
		// This destructor will run only if the Dispose method
		// does not get called.
		~ConvertDSToVdb()
		{      
			Dispose(false);
		}
		#endregion
		/// <summary>
		/// Convert a dataset to a VistaDB file.
		/// </summary>
		/// <returns>0 for success, else a valid vista error or -99 for no vista err.</returns>
		public int ConvetToVdb()
		{
            // Any existing file at this path is deleted first, so its contents are lost even if
            // the conversion then fails.
            if (System.IO.File.Exists(_sFile))
            {
                System.IO.File.Delete(_sFile);
            }

			try
			{
				using(VistaDBConnection oConnection = new VistaDBConnection())
				{
					using(VistaDBCommand vdbCommand = new VistaDBCommand())
					{		
						vdbCommand.Connection = oConnection;
						// The file gets the password from vdbDataLayer.CRPW, and the reopen below
						// uses the same value, so the two must stay in step.
						vdbCommand.CommandText = "CREATE DATABASE \"" + _sFile + "\", PASSWORD \"" + vdbDataLayer.CRPW + "\", PAGE SIZE 1, LCID 1033, CASE SENSITIVE false";
						vdbCommand.ExecuteNonQuery();

						foreach(DataTable dtbl in _ds.Tables)
						{
							//Build Create string
							System.Text.StringBuilder sbTblCr = new System.Text.StringBuilder();
							sbTblCr.Append("CREATE TABLE ");
							sbTblCr.Append(dtbl.TableName);
							sbTblCr.Append("(");
							bool bFrstCol = true;
							foreach(DataColumn dtCol in dtbl.Columns)
							{
								if(bFrstCol){bFrstCol = false;}
								else{sbTblCr.Append(",");}							
								sbTblCr.Append(dtCol.ColumnName);
								switch(dtCol.DataType.Name)
								{
									case "Int32":
										sbTblCr.Append(" int ");
										break;
									case "Double":
									case "Decimal":
										sbTblCr.Append(" Float ");
										break;
									case "String":
										if(dtCol.MaxLength < 0){sbTblCr.Append(" Text "); break;}
										sbTblCr.Append(" VarChar(");
										sbTblCr.Append(dtCol.MaxLength.ToString());
										sbTblCr.Append(") ");
										break;
									case "DateTime":
										sbTblCr.Append(" DateTime ");
										break;
									case "Boolean":
										sbTblCr.Append(" Bit ");
										break;
									default:
										break;
								}

								// Every column is created NOT NULL and encrypted, so a DBNull
								// value in any row makes the copy fail with an error code.
								sbTblCr.Append("NOT NULL ENCRYPTED");
							}
							sbTblCr.Append(")");
							vdbCommand.CommandText = sbTblCr.ToString();
							vdbCommand.ExecuteNonQuery();
							
							//Add the Primary Key constraint
							System.Text.StringBuilder sbConstr = new System.Text.StringBuilder();
							sbConstr.Append("ALTER TABLE ");
							sbConstr.Append(dtbl.TableName);
							sbConstr.Append(" ADD CONSTRAINT ");
							sbConstr.Append(dtbl.TableName + "PrimKey");
							sbConstr.Append(" PRIMARY KEY (");
							bFrstCol = true;
							foreach(DataColumn dtCol in dtbl.PrimaryKey)
							{
								if(bFrstCol){bFrstCol = false;}
								else{sbConstr.Append(",");}
								sbConstr.Append(dtCol.ColumnName);
							}
							sbConstr.Append(")");
							if(dtbl.PrimaryKey.Length > 0)
							{
								vdbCommand.CommandText = sbConstr.ToString();
								vdbCommand.ExecuteNonQuery();
							}
						}
					}
				}
			}
			catch(VistaDB.Diagnostic.VistaDBException vistaEx)
			{
				Trace.Write("FileConversionError - Creation of VDB:  " + vistaEx.ErrorId.ToString() + "\n\nMessage:  " + vistaEx.Message.ToString() + "\n\nStack:  " + vistaEx.StackTrace.ToString());
				return vistaEx.ErrorId;
			}
			catch(Exception e)
			{
				Trace.Write("FileConversionError - Creation of VDB:  " + e.Message.ToString() + "\n\nStack:  " + e.StackTrace.ToString());
				return -99; // not a valid VDB err number
			}

			
			//Open the new vdb
			int iErr = 0;
			// The file is opened exclusively, so nothing else can use it until the connection is
			// closed.
			VistaDBConnection vdbConn = vdbDataLayer.OpenVDB(ref iErr, _sFile, "ExclusiveReadWrite", vdbDataLayer.CRPW);
			// If the open fails, the error code from the data layer is returned as is, after any
			// connection it handed back is closed.
			if(iErr != 0)
			{
				// Ensure exclusive lock on file opened by vdbLayer
				if(vdbConn!=null && vdbConn.State!=System.Data.ConnectionState.Closed)
				{
					vdbConn.Close();
					vdbConn.Dispose();
				}
				vdbConn = null;
				return iErr;
			}
																	
			// Initialise the vdb.

			try
			{
				// Copy all tables in dataset to the Vdb database file.			
				foreach(DataTable dtbl in _ds.Tables)
				{
					//Build Select
					System.Text.StringBuilder sbTblSel = new System.Text.StringBuilder();
					sbTblSel.Append("SELECT ");
					bool bFrstCol = true;
					foreach(DataColumn dtCol in dtbl.Columns)
					{
						if(bFrstCol){bFrstCol = false;}
						else{sbTblSel.Append(",");}							
						sbTblSel.Append(dtCol.ColumnName);
					}
					sbTblSel.Append(" FROM ");
					sbTblSel.Append(dtbl.TableName);
					
					// Accept changes to ensure no deletes, then mark all Rows as Added to insert them.
                    _ds.Tables[dtbl.TableName].AcceptChanges();
					// SetAdded only works on rows whose state is Unchanged, which the
					// AcceptChanges call above guarantees; it also drops deleted rows so they are
					// not copied. With every row marked Added, Update inserts all of them.
					foreach(DataRow dRw in _ds.Tables[dtbl.TableName].Rows)
					{
						dRw.SetAdded();
					}

					using(VistaDBDataAdapter vdbAdapter = new VistaDBDataAdapter(sbTblSel.ToString(), vdbConn))
					{
						using(VistaDBCommandBuilder vdbCommandBuilder = new VistaDBCommandBuilder(vdbAdapter))
						{
							// Update mthd will need Insert & Update commands regardless.
							vdbAdapter.InsertCommand = vdbCommandBuilder.GetInsertCommand();
							vdbAdapter.UpdateCommand = vdbCommandBuilder.GetUpdateCommand();
							// Update also leaves the rows in the caller's DataSet accepted, so the
							// DataSet's change state is altered by this conversion.
							vdbAdapter.Update(_ds, dtbl.TableName);
						}
					}
				}

				// In the case of exporting Project File it may be undesireable to create Indexes
				if(_bRemoveIndexes)
				{
					using(VistaDBCommand vdbDelIndCmd = new VistaDBCommand())
					{
						vdbDelIndCmd.Connection = vdbConn;
						foreach(DataTable dtbl in _ds.Tables)
						{
							if(dtbl.PrimaryKey.Length == 0){continue;}
							System.Text.StringBuilder sbDelInd = new System.Text.StringBuilder();
							// This index name has to match the constraint name built when the
							// table was created, the table name followed by "PrimKey"; otherwise
							// the drop fails.
							sbDelInd.Append("DROP INDEX [");
							sbDelInd.Append(dtbl.TableName);
							sbDelInd.Append("PrimKey] ON [");
							sbDelInd.Append(dtbl.TableName);
							sbDelInd.Append("]");
							vdbDelIndCmd.CommandText = sbDelInd.ToString();
							vdbDelIndCmd.ExecuteNonQuery();
						}
					}
				}


				// Release locks on file so that VistaDB MgrServer can access file.
				vdbConn.Close();
					
			}
			catch(VistaDB.Diagnostic.VistaDBException vistaEx)
			{
				Trace.Write("FileNewAddInfoTbls:  " + vistaEx.ErrorId.ToString() + "\n\nMessage:  " + vistaEx.Message.ToString() + "\n\nStack:  " + vistaEx.StackTrace.ToString());

				// Release locks on file so that VistaDB MgrServer can access file.
				if(vdbConn.State != System.Data.ConnectionState.Closed) {vdbConn.Close();}
				vdbConn.Dispose();
				vdbConn = null;		
				return vistaEx.ErrorId;
			}
			catch(Exception e)
			{
				Trace.Write("FileNewAddInfoTbls:  " + e.Message.ToString() + "\n\nStack:  " + e.StackTrace.ToString());

				// Release locks on file so that VistaDB MgrServer can access file.
				if(vdbConn.State != System.Data.ConnectionState.Closed) {vdbConn.Close();}
				vdbConn.Dispose();
				vdbConn = null;		
				return -99;  // not a valid VDB err number
			}
			// Release locks on file so that VistaDB MgrServer can access file.
			if(vdbConn.State != System.Data.ConnectionState.Closed) {vdbConn.Close();}
			vdbConn.Dispose();
			vdbConn = null;		

			return 0;		
		}

		#region Declarations

		private string _sFile;
		private DataSet _ds;
		bool _bRemoveIndexes;
		#endregion
	}
}
