/*
 * Creates a new password-protected VistaDB database holding a StartupData table and a SizeClasses
 * table, and writes a data set's table into it. CreateStartupFile runs CREATE DATABASE and then
 * the table and key statements on one command. UpdateDate opens the file through
 * vdbDataLayer.OpenVDB with vdbDataLayer.CRPW and OPW, widens ItemData to 300, and then inserts
 * and updates rows. The data set must be set through DS before UpdateDate, and disposing this
 * class leaves it for the caller to dispose.
 */
using System;
using System.Data;

namespace DataVdb
{
    public sealed class createStartup : IDisposable
    {
        private bool disposed = false;
        private String _sFile;
        /// <summary>
        /// Set only through the write-only DS property and read by UpdateDate.
        /// </summary>
        private DataSet _ds;
        private String _tableName;

        /// <summary>
        /// The data set is not taken here; it is supplied later through DS.
        /// </summary>
        public createStartup(String sFile, String TableName)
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

        ~createStartup()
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
        /// Returns 0 on success, a VistaDB ErrorId, or -99. The connection is never opened
        /// explicitly: CREATE DATABASE runs on it first, and the later statements reuse the same
        /// command and connection. Each table must exist before its ALTER TABLE adds the key, so
        /// the order of statements matters.
        /// </summary>
        public int CreateStartupFile()
        {
            try
            {
                using (VistaDB.Provider.VistaDBConnection conn = new VistaDB.Provider.VistaDBConnection())
                {
                    using (VistaDB.Provider.VistaDBCommand cmd = new VistaDB.Provider.VistaDBCommand())
                    {
                        cmd.Connection = conn;
                        // The path goes inside double quotes; page size, LCID and case sensitivity
                        // are fixed values.
                        cmd.CommandText = ("CREATE DATABASE \"" + _sFile + "\", PASSWORD \"" + vdbDataLayer.IRPW + "\", PAGE SIZE 8, LCID 1033, CASE SENSITIVE false");
                        cmd.ExecuteNonQuery();

                        //create table
                        cmd.CommandText = (
                            "CREATE TABLE [StartupData]\r\n" +
                            "(\r\n" +
                            "[ItemType] INT NOT NULL ENCRYPTED,\r\n" +
                            "[ItemDesc] VARCHAR (30) CODE PAGE 1252 NOT NULL ENCRYPTED,\r\n" +
                            "[ItemSortOrder] INT NOT NULL ENCRYPTED,\r\n" +
                            "[ItemData] VARCHAR (300) CODE PAGE 1252 NOT NULL ENCRYPTED\r\n" +
                            ")\r\n");
                        // ItemData is created 300 wide, the same size that UpdateDate and
                        // UpdateIndexedTable.Update set.
                        cmd.ExecuteNonQuery();
                        //Primary Key
                        cmd.CommandText = (
                            "ALTER TABLE [StartupData]\r\n" +
                            "ADD\r\n" +
                            "CONSTRAINT [Primary Key] PRIMARY KEY ([ItemType] ,[ItemDesc] ,[ItemData]);");
                        // The key spans ItemType, ItemDesc and ItemData, so two rows may share a
                        // type and description if their data differs.
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = ("CREATE TABLE [SizeClasses] " +
                            "([classID] VarChar(60) NOT NULL ENCRYPTED,\r\n" +
                            "[classData] VarBinary NULL ENCRYPTED);\r\n" +
                            "ALTER TABLE [SizeClasses] ADD CONSTRAINT [PK_SizeClasses] PRIMARY KEY ([classID]);");

                        // SizeClasses is created and keyed by one command text holding two
                        // statements; classData is the only nullable column created in this
                        // method.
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
        /// Updates information into Table StartupData
        /// </summary>
        public int UpdateDate()
        {
            int iRet = 0;
            if (_sFile.Contains("'"))
            { _sFile = _sFile.Replace("'", "''"); }

            // Opens with CRPW and OPW, while CreateStartupFile creates the file with IRPW.
            VistaDB.Provider.VistaDBConnection CNN = vdbDataLayer.OpenVDB(ref iRet, _sFile, "ExclusiveReadWrite", vdbDataLayer.CRPW, vdbDataLayer.OPW);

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
                //Change ItemData column to 300
                using (VistaDB.Provider.VistaDBCommand cmd = new VistaDB.Provider.VistaDBCommand())
                {
                    cmd.Connection = CNN;
                    // The ALTER runs on every call, without checking the current width, before any
                    // rows are written.
                    cmd.CommandText = ("alter table StartupData alter column ItemData varchar(300);");
                    cmd.ExecuteNonQuery();
                }
                
                using (VistaDB.Provider.VistaDBDataAdapter VDBDA = new VistaDB.Provider.VistaDBDataAdapter("select * from " + _tableName, CNN))
                {
                    using (VistaDB.Provider.VistaDBCommandBuilder vcb = new VistaDB.Provider.VistaDBCommandBuilder(VDBDA))
                    {
                        // Only insert and update commands are set, so the table must hold no
                        // Deleted rows; Unchanged rows are skipped.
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
