/*
 * Writes one table of a held data set back to a VistaDB file. UpdateDate opens the file through
 * vdbDataLayer.OpenVDB with vdbDataLayer.IRPW and OIRPW, sends inserts and updates through a
 * command-builder adapter, and returns 0, the open code, a VistaDB ErrorId or -99. Disposing an
 * instance disposes the data set passed to its constructor.
 */
using System;
using System.Data;

namespace DataVdb
{
    /// <summary>
    /// The path, data set and table name are fixed at construction; UpdateDate overwrites the path
    /// with its quote-escaped form.
    /// </summary>
    public class UpdateSACTimeStamp : IDisposable
    {
        private String _sFile;
        private DataSet _ds;
        private String _tableName;
        private bool disposed = false;

        #region Constructor
        
        public UpdateSACTimeStamp(String sFile, DataSet ds, String TableName)
        {
            _sFile = sFile;
            _ds = ds;
            _tableName = TableName;
        }

        #endregion Constructor

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the data set only when called through Dispose(); the flag makes repeat calls do
        /// nothing.
        /// </summary>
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

        ~UpdateSACTimeStamp()
        {
            Dispose(false);
        }

        #region Class Methods
        
        /// <summary>
        /// Updates information into the table given in the constructor
        /// </summary>
        public int UpdateDate()
        {
            int iRet = 0;
            // Doubles each single quote in the path, so a'b.vdb becomes a''b.vdb.
            if (_sFile.Contains("'"))
            { _sFile = _sFile.Replace("'", "''"); }

            VistaDB.Provider.VistaDBConnection CNN = vdbDataLayer.OpenVDB(ref iRet, _sFile, "ExclusiveReadWrite", vdbDataLayer.IRPW, vdbDataLayer.OIRPW);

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
                using (VistaDB.Provider.VistaDBDataAdapter VDBDA = new VistaDB.Provider.VistaDBDataAdapter("select * from " + _tableName, CNN))
                {
                    using (VistaDB.Provider.VistaDBCommandBuilder vcb = new VistaDB.Provider.VistaDBCommandBuilder(VDBDA))
                    {
                        // Only insert and update commands are set, so the table must hold no
                        // Deleted rows. Added rows are inserted, Modified rows are updated, and
                        // Unchanged rows are skipped.
                        VDBDA.InsertCommand = vcb.GetInsertCommand();
                        VDBDA.UpdateCommand = vcb.GetUpdateCommand();
                        VDBDA.Update(_ds, _tableName);
                    }
                }

                // On success the connection is closed here and disposed after the try block.
                CNN.Close();
            }
            catch (VistaDB.Diagnostic.VistaDBException vex)
            {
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
    }
}
