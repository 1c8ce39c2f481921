/*
 * Creates a new password-protected VistaDB database with a UserLicenseData table and writes a data
 * set's table into it. CreateDLK runs CREATE DATABASE with vdbDataLayer.IRPW, then the table and
 * key statements, all on one command. UpdateDate opens the file through vdbDataLayer.OpenVDB with
 * IRPW and OIRPW and sends inserts and updates. Both methods return 0, a VistaDB ErrorId or -99,
 * and UpdateDate may also return the open code.
 */
using System;
using System.Data;

namespace DataVdb
{
    public sealed class createSysDLK : IDisposable
    {
        private bool disposed = false;
        private String _sFile;
        /// <summary>
        /// Set only through the write-only DS property, which must be set before UpdateDate; this
        /// class never disposes it.
        /// </summary>
        private DataSet _ds;
        private String _tableName;

        /// <summary>
        /// The data set is not taken here; it is supplied later through DS.
        /// </summary>
        public createSysDLK(String sFile, String TableName)
        {
            _sFile = sFile;
            _tableName = TableName;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only sets the flag; nothing is released.
        /// </summary>
        void Dispose(Boolean disposing)
        {
            if (!this.disposed)
            {
                disposed = true;
            }
        }

        ~createSysDLK()
        {
            Dispose(false);
        }

        #region Properties

        public System.Data.DataSet DS
        {
            set { _ds = value; }
        }

        #endregion Properties
        
        /// <summary>
        /// The table is created before its key, so the ALTER TABLE has a target. A failure at any
        /// statement returns at once, and the statements after it never run.
        /// </summary>
        public int CreateDLK()
        {
            try
            {
                using (VistaDB.Provider.VistaDBConnection conn = new VistaDB.Provider.VistaDBConnection())
                {
                    using (VistaDB.Provider.VistaDBCommand cmd = new VistaDB.Provider.VistaDBCommand())
                    {
                        cmd.Connection = conn;
                        cmd.CommandText = ("CREATE DATABASE \"" + _sFile + "\", PASSWORD \"" + vdbDataLayer.IRPW + "\", PAGE SIZE 8, LCID 1033, CASE SENSITIVE false");
                        cmd.ExecuteNonQuery();

                        //create table
                        cmd.CommandText = ("CREATE TABLE UserLicenseData (SerialNumber varchar(12) NOT NULL ENCRYPTED, ExpDT Int NOT NULL ENCRYPTED, CurDT Int NOT NULL ENCRYPTED, Ver1 Int NOT NULL ENCRYPTED, Ver2 Int NOT NULL ENCRYPTED)");
                        // SerialNumber holds at most 12 characters and, once the key below is
                        // added, must be unique and non-null; the other four columns are encrypted
                        // ints.
                        cmd.ExecuteNonQuery();
                        //Primary Key
                        cmd.CommandText = ("ALTER TABLE [UserLicenseData] " +
                        "ADD CONSTRAINT [Primary Key] PRIMARY KEY ([SerialNumber])");
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (VistaDB.Diagnostic.VistaDBException vex)
            {
                vdbDataLayer.TraceWrite(vex);
                return vex.ErrorId;
            }
            catch (Exception ex)
            {
                vdbDataLayer.TraceWrite(ex);
                return -99;
            }

            return 0;
        }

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
    }
}
