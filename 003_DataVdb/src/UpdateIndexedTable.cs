using System;
using System.Data;
using System.Diagnostics;
using System.Text;
using VistaDB.Provider;


namespace DataVdb
{
    /// <summary>
    /// Writes a data set's changes to one or more tables, or drops and rebuilds a table from it.
    /// The instance owns the data set: Dispose(true) disposes it, so callers must not use it
    /// afterwards.
    /// </summary>
    public class UpdateIndexedTable : IDisposable
    {
        private String _sFile;
        private DataSet _ds;
        private String _tableName;
        private bool disposed = false;
        private string[] _tableNames = new string[1];
        /// <summary>
        /// This is never reset, so Update can walk the table list once per instance. A second call
        /// indexes past the end and returns -99.
        /// </summary>
        private int tblIndex = 0;

        #region Constructor

        public UpdateIndexedTable(String sFile, DataSet ds, String TableName)
        {
            _sFile = sFile;
            _ds = ds;
            _tableNames[0] = TableName;
        }
        
        /// <summary>
        /// The caller's array is kept, not copied. An empty array makes Update return -99 after
        /// opening the file.
        /// </summary>
        public UpdateIndexedTable(String sFile, DataSet ds, string[] TableNames)
        {
            _sFile = sFile;
            _ds = ds;
            _tableNames = TableNames;
        }
        
        #endregion Constructor

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        void Dispose(Boolean disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (_ds != null) { _ds.Dispose(); }
                }

                disposed = true;
            }
        }

        ~UpdateIndexedTable()
        {
            Dispose(false);
        }

        #region Class Methods

        /// <summary>
        /// Tables are written in array order. Returns 0, the OpenVDB code, the VistaDB error id, or
        /// -99. A failure stops at that table, and nothing here rolls back the tables already
        /// written.
        /// </summary>
        public int Update(string pwCurr, string pwOld)
        {
            int iRet = 0;
            if (_sFile.Contains("'"))
            { _sFile = _sFile.Replace("'", "''"); }

            VistaDBConnection CNN = vdbDataLayer.OpenVDB(ref iRet, _sFile, "ExclusiveReadWrite", pwCurr, pwOld);

            if (iRet != 0)
            {
                if (CNN != null)
                {
                    if (CNN.State != ConnectionState.Closed)
                    {
                        CNN.Close();
                    }

                    CNN.Dispose();
                    CNN = null;
                }

                return iRet;
            }

            // The loop is left only by the break after the last table or by a return from a catch.
            while (true)
            {
                try
                {
                    _tableName = _tableNames[tblIndex];
                    // For StartupData, ItemData is set to 300 wide before any rows are written.
                    // Any other size, larger ones included, is altered to 300.
                    if (_tableName == "StartupData")
                    {
                        using (VistaDBCommand VDBC = new VistaDBCommand())
                        {
                            bool bfound = false;
                            VDBC.Connection = CNN;
                            VDBC.CommandText = "Select * from StartupData";
                            using (VistaDBDataReader vdbdr = VDBC.ExecuteReader(CommandBehavior.KeyInfo))
                            {
                                DataTable DT = vdbdr.GetSchemaTable();
                                foreach (DataRow row in DT.Rows)
                                {
                                    if (row["ColumnName"].ToString() == "ItemData" && ((int)row["ColumnSize"]) == 300)
                                    { bfound = true; break; }
                                }
                            }

                            if(!bfound)
                            {
                                //Change ItemData column to 300
                                VDBC.CommandText = ("alter table StartupData alter column ItemData varchar(300);");
                                VDBC.ExecuteNonQuery();
                            }
                        }
                    }

                    using (VistaDBDataAdapter VDBDA = new VistaDBDataAdapter("select * from " + _tableName, CNN))
                    {
                        using (VistaDBCommandBuilder vcb = new VistaDBCommandBuilder(VDBDA))
                        {
                            VDBDA.InsertCommand = vcb.GetInsertCommand();
                            VDBDA.UpdateCommand = vcb.GetUpdateCommand();
                            // Deletes are also sent here, so rows deleted in the data set are
                            // removed from the table.
                            VDBDA.DeleteCommand = vcb.GetDeleteCommand();
                            VDBDA.Update(_ds, _tableName);
                        }
                    }

                    // The index advances only after a table's write succeeds.
                    tblIndex = tblIndex + 1;
                    if (tblIndex >= _tableNames.Length)
                    {
                        CNN.Close();
                        break;
                    }
                }
                catch (VistaDB.Diagnostic.VistaDBException vex)
                {
                    Trace.Write("FileNewAddInfoTbls:  " + vex.ErrorId + "\n\nMessage:  " + vex.Message + "\n\nStack:  " + vex.StackTrace);
                    vdbDataLayer.TraceWrite(vex);

                    if (CNN.State != ConnectionState.Closed)
                    {
                        CNN.Close();
                    }

                    CNN.Dispose();
                    CNN = null;

                    return vex.ErrorId;
                }
                catch (Exception ex)
                {
                    Trace.Write("FileNewAddInfoTbls:  " + ex.Message + "\n\nStack:  " + ex.StackTrace);
                    vdbDataLayer.TraceWrite(ex);

                    if (CNN.State != ConnectionState.Closed)
                    {
                        CNN.Close();
                    }

                    CNN.Dispose();
                    CNN = null;

                    return -99;
                }
            }//while

            if (CNN.State != ConnectionState.Closed)
            {
                CNN.Close();
            }

            CNN.Dispose();
            CNN = null;

            return 0;
        }

        /// <summary>
        /// Drops the table and recreates it from the columns of the data-set table of the same
        /// name, then inserts that table's rows. The new table gets no primary key. Return codes
        /// match Update.
        /// </summary>
        public int AddTablefromDS(string pwCurr, string pwOld)
        {
            int iRet = 0;
            if (_sFile.Contains("'"))
            { _sFile = _sFile.Replace("'", "''"); }
            
            VistaDBConnection CNN = vdbDataLayer.OpenVDB(ref iRet, _sFile, "ExclusiveReadWrite", pwCurr, pwOld);

            if (iRet != 0)
            {
                if (CNN.State != ConnectionState.Closed)
                {
                    CNN.Close();
                }

                CNN.Dispose();
                CNN = null;

                return iRet;
            }
            
            try
            {
                // CREATE TABLE
                StringBuilder sb = new StringBuilder();
                sb.Append("create table " + _tableName + "(");
                // Columns are expected to be double, Int32 or string. Each gets NOT NULL ENCRYPTED
                // and a default.
                foreach (DataColumn Col in _ds.Tables[_tableName].Columns)
                {
                    sb.Append(Col.ColumnName + " ");

                    if (Col.DataType == typeof(double))
                    {
                        sb.Append("float NOT NULL ENCRYPTED DEFAULT '0',");
                        continue;
                    }

                    if (Col.DataType == typeof(Int32))
                    {
                        sb.Append("Int NOT NULL ENCRYPTED DEFAULT '0',");
                        continue;
                    }

                    if (Col.DataType == typeof(string))
                    {
                        // A string column's width is its longest value in the data set. A longest
                        // value of 12 characters gives varchar(12). No rows, or only empty values,
                        // give varchar(50). Anything over 8192 gives Text.
                        int cnt = 0;
                        foreach (DataRow row in _ds.Tables[_tableName].Rows)
                        {
                            if (row[Col.ColumnName].ToString().Length > cnt)
                            {
                                cnt = row[Col.ColumnName].ToString().Length;
                            }
                        }

                        if (cnt <= 8192)
                        {
                            sb.Append("varChar(" + (cnt == 0 ? 50 : cnt).ToString() + ") NOT NULL ENCRYPTED DEFAULT '''''',");
                        }
                        else
                        {
                            sb.Append("Text NOT NULL ENCRYPTED DEFAULT '''''',");
                        }

                        continue;
                    }
                }

                // Removes the trailing comma left by the last column.
                string txt = sb.ToString().Substring(0, sb.Length - 1) + ");";

                //drop existing table
                using (VistaDBCommand cmd = new VistaDBCommand("drop table " + _tableName, CNN))
                { cmd.ExecuteNonQuery(); }

                // Create new table
                using (VistaDBCommand cmd = new VistaDBCommand(txt, CNN))
                    cmd.ExecuteNonQuery();

                //Update new table
                using (VistaDBDataAdapter VDBDA = new VistaDBDataAdapter("select * from " + _tableName, CNN))
                {
                    using (VistaDBCommandBuilder vcb = new VistaDBCommandBuilder(VDBDA))
                    {
                        // Only an insert command is set, so only rows in the Added state are
                        // written. If AcceptChanges has already run on the data set, the new table
                        // stays empty.
                        VDBDA.InsertCommand = vcb.GetInsertCommand();
                        VDBDA.Update(_ds, _tableName);
                    }
                }

                CNN.Close();
            }
            catch (VistaDB.Diagnostic.VistaDBException vex)
            {
                Trace.Write("FileNewAddInfoTbls:  " + vex.ErrorId + "\n\nMessage:  " + vex.Message + "\n\nStack:  " + vex.StackTrace);
                vdbDataLayer.TraceWrite(vex);

                if (CNN.State != ConnectionState.Closed)
                {
                    CNN.Close();
                }

                CNN.Dispose();
                CNN = null;

                return vex.ErrorId;
            }
            catch (Exception ex)
            {
                Trace.Write("FileNewAddInfoTbls:  " + ex.Message + "\n\nStack:  " + ex.StackTrace);
                vdbDataLayer.TraceWrite(ex);

                if (CNN.State != ConnectionState.Closed)
                {
                    CNN.Close();
                }

                CNN.Dispose();
                CNN = null;

                return -99;
            }

            if (CNN.State != ConnectionState.Closed)
            {
                CNN.Close();
            }

            CNN.Dispose();
            CNN = null;

            return 0;
        }
        
        #endregion Class Methods
    }//class
}
