/*
 * Writes the rows of one table in a caller-supplied DataSet back to a VistaDB database file,
 * inserting new rows and updating changed ones. The constructor stores the file path, the DataSet
 * and the table name, and UpdateDate then does all the database work in one call. It opens an
 * exclusive read-write connection, builds insert and update commands from a select over the whole
 * table, and runs the adapter update. It returns 0 on success, the open error code or the VistaDB
 * error id on failure, or -99 for any other exception. Disposing the object also disposes the
 * DataSet it was given.
 */
using System;
using System.Data;
using VistaDB;
using VistaDB.DDA;
using VistaDB.Diagnostic;

namespace InterestRateControl
{
    public class UpdateSACTimeStamp : IDisposable
    {
        private string _sFile;
        /// <summary>
        /// The DataSet passed in is disposed along with this object, so callers should not rely on
        /// it after Dispose.
        /// </summary>
        private DataSet _ds;
        private string _tableName;
        private bool disposed = false;

        public UpdateSACTimeStamp(string sFile, DataSet ds, string TableName)
        {
            this._sFile = sFile;
            this._ds = ds;
            this._tableName = TableName;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the Dispose path disposes the DataSet; the finalizer passes false so it touches no
        /// other managed object.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (_ds != null)
                    {
                        _ds.Dispose();
                    }
                }
                disposed = true;
            }
        }

        ~UpdateSACTimeStamp()
        {
            Dispose(false);
        }

        /// <summary>
        /// Brackets the name and doubles any closing bracket, so "a]b" becomes "[a]]b]" and stays a
        /// single identifier; null or empty is returned unchanged.
        /// </summary>
        private static string QuoteTableName(string tableName)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                return tableName;
            }
            return "[" + tableName.Replace("]", "]]") + "]";
        }

        public int UpdateDate()
        {
            VistaDB.Provider.VistaDBConnection vdbMainConn = null;

            int iRet = 0;

            vdbMainConn = vdbDataLayer.OpenVDB(ref iRet, this._sFile, "ExclusiveReadWrite", vdbDataLayer.IRPW, vdbDataLayer.OIRPW);
            // A nonzero iRet means the open failed, so the connection is released and that code is
            // returned without touching the table.
            if (iRet != 0)
            {
                if (vdbMainConn.State != ConnectionState.Closed)
                {
                    vdbMainConn.Close();
                }
                vdbMainConn.Dispose();
                vdbMainConn = null;
                return iRet;
            }

            try
            {
                using (VistaDB.Provider.VistaDBDataAdapter taSacInfo = new VistaDB.Provider.VistaDBDataAdapter("select * from " + QuoteTableName(this._tableName), vdbMainConn))
                {
                    using (VistaDB.Provider.VistaDBCommandBuilder cbSacInfo = new VistaDB.Provider.VistaDBCommandBuilder(taSacInfo))
                    {
                        // The command builder derives these commands from the columns the select
                        // returns.
                        taSacInfo.InsertCommand = cbSacInfo.GetInsertCommand();
                        taSacInfo.UpdateCommand = cbSacInfo.GetUpdateCommand();

                        // Rows in Added state go through InsertCommand and Modified rows through
                        // UpdateCommand; no DeleteCommand is assigned here.
                        taSacInfo.Update(this._ds, this._tableName); // Insert and Update records
                    }
                }

                vdbMainConn.Close();
            }
            catch (VistaDBException e)
            {
                vdbDataLayer.TraceWrite("FileNewAddInfoTbls:  " + e.ErrorId.ToString() + "\n\nMessage:  " + e.Message.ToString() + "\n\nStack:  " + e.StackTrace.ToString());
                if (vdbMainConn.State != ConnectionState.Closed)
                {
                    vdbMainConn.Close();
                }
                vdbMainConn.Dispose();
                vdbMainConn = null;

                return e.ErrorId;
            }
            catch (Exception e)
            {
                vdbDataLayer.TraceWrite("FileNewAddInfoTbls:  " + e.Message.ToString() + "\n\nStack:  " + e.StackTrace.ToString());
                if (vdbMainConn.State != ConnectionState.Closed)
                {
                    vdbMainConn.Close();
                }
                vdbMainConn.Dispose();
                vdbMainConn = null;

                return -99;
            }

            // Reached only on success; the connection was already closed in the try block, so this
            // check skips a second Close.
            if (vdbMainConn.State != ConnectionState.Closed)
            {
                vdbMainConn.Close();
            }
            vdbMainConn.Dispose();
            vdbMainConn = null;

            return 0;
        }
    }
}
