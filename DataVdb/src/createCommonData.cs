/*
 * Creates a shared settings VistaDB file protected with IRPW, and later writes one in-memory table
 * back into a file of that kind. CreateCommonSettingsFile makes the file and then its four tables
 * with a second statement. UpdateDate opens the file exclusively with CRPW and OPW and sends the
 * row changes of the DataSet table named in the constructor to the file table of the same name.
 * The DataSet arrives only through DS, so it has to be set before UpdateDate. Both methods return
 * 0 on success, a VistaDB ErrorId, or -99 for other exceptions.
 */
using System;
using System.Data;
using VistaDB.Diagnostic;
using VistaDB.Provider;

namespace DataVdb
{
    /// <summary>
    /// Holds the file path and table name from the constructor and the DataSet from DS; no
    /// connection is kept between calls.
    /// </summary>
    public sealed class createCommonData : IDisposable
    {
        #region " IDisposable Support "

        private bool disposed;

        #endregion " IDisposable Support "

        /// <summary>
        /// Instance.
        /// </summary>
        private string _sFile;

        /// <summary>
        ///     Instance.
        /// </summary>
        private DataSet _ds;

        /// <summary>
        /// Names both the file table read by the adapter's select and the DataSet table passed to
        /// Update, so the two must share this name.
        /// </summary>
        private string _tableName;

        /// <summary>
        /// Neither argument is checked here; a null sFile makes UpdateDate throw on Contains, which
        /// sits outside its try, so the exception reaches the caller rather than a status code.
        /// </summary>
        public createCommonData(string sFile, string TableName)
        {
            _sFile = sFile;
            _tableName = TableName;
        }

        #region " IDisposable Support "

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }

        ~createCommonData()
        {
            Dispose(false);
        }

        #endregion " IDisposable Support "

        /// <summary>
        ///     Instance.
        /// </summary>
        public DataSet DS
        {
            // Write-only. Until it is set _ds is null, and the Update call in UpdateDate then
            // throws and ends in the general catch with -99.
            set { _ds = value; }
        }

        public int CreateCommonSettingsFile()
        {
            try
            {
                // Create a Connection and Command
                using (VistaDBConnection cn = new VistaDBConnection())
                using (VistaDBCommand cmd = new VistaDBCommand())
                {
                    cmd.Connection = cn;

                    // Create the database
                    cmd.CommandText = "CREATE DATABASE \"" + _sFile + "\", PASSWORD \"" + vdbDataLayer.IRPW +
                                        "\", PAGE SIZE 8, LCID 1033, CASE SENSITIVE false";
                    // The file is created with IRPW. If this throws, the tables below
                    // are never made.
                    cmd.ExecuteNonQuery();

                    // Use the Command to create a user table
                    cmd.CommandText = "CREATE TABLE [NetLicAvail]\r\n" +
                                        "(\r\n" +
                                        "[NumIDs] INT NOT NULL ENCRYPTED,\r\n" +
                                        "[ExpDT] INT NOT NULL ENCRYPTED\r\n" +
                                        ");\r\n\r\n\r\n" +
                                        "ALTER TABLE [NetLicAvail]\r\n" +
                                        "ADD\r\n" +
                                        "CONSTRAINT [Primary Key] PRIMARY KEY ([ExpDT]);\r\n\r\n\r\n\r\n\r\n\r\n" +
                                        "CREATE TABLE [NetLicCode] DESCRIPTION 'Unique code use to create a new netting license'\r\n" +
                                        "(\r\n" +
                                        "[RandomLicCode] INT NOT NULL ENCRYPTED\r\n" +
                                        ");\r\n\r\n\r\n" +
                                        "ALTER TABLE [NetLicCode]\r\n" +
                                        "ADD\r\n" +
                                        "CONSTRAINT [Primary Key] PRIMARY KEY ([RandomLicCode]);\r\n\r\n\r\n\r\n\r\n\r\n" +
                                        "CREATE TABLE [NetLicReg]\r\n" +
                                        "(\r\n" +
                                        "[cTIN] VARCHAR (20) CODE PAGE 1252 NOT NULL ENCRYPTED,\r\n" +
                                        "[ExpDT] INT NOT NULL ENCRYPTED,\r\n" +
                                        "[RegSource] INT NOT NULL ENCRYPTED\r\n" +
                                        ");\r\n\r\n\r\n" +
                                        "ALTER TABLE [NetLicReg]\r\n" +
                                        "ADD\r\n" +
                                        "CONSTRAINT [Primary Key] PRIMARY KEY ([cTIN]);\r\n\r\n\r\n\r\n\r\n\r\n" +
                                        "CREATE TABLE [RunMethToggle]\r\n" +
                                        "(\r\n" +
                                        "[RMNo] INT NOT NULL ENCRYPTED,\r\n" +
                                        "[Enabled] INT NOT NULL ENCRYPTED\r\n" +
                                        ");\r\n\r\n\r\n" +
                                        "ALTER TABLE [RunMethToggle]\r\n" +
                                        "ADD\r\n" +
                                        "CONSTRAINT [Primary Key] PRIMARY KEY ([RMNo]);";
                    // One ExecuteNonQuery runs the whole batch of CREATE TABLE and ALTER TABLE
                    // statements. NetLicAvail is keyed on ExpDT, NetLicCode on its single column,
                    // NetLicReg on cTIN and RunMethToggle on RMNo. A failure here leaves the file
                    // from the first statement in place.
                    cmd.ExecuteNonQuery();
                }
            }
            catch (VistaDBException vdbEx)
            {
                vdbDataLayer.TraceWrite(vdbEx);
                return vdbEx.ErrorId;
            }
            catch (Exception ex)
            {
                vdbDataLayer.TraceWrite(ex);
                return -99;
            }
            return 0;
        }

        /// <summary>
        ///     Update the data from the dataset - all tables directed at one table - no filtering
        /// </summary>
        /// <returns>
        ///     Status of the process
        /// </returns>
        public int UpdateDate()
        {
            VistaDBConnection cn;
            int vdbStatus = 0;

            // Each single quote is doubled before the path goes to OpenVDB, so a path holding two
            // single quotes is passed with four.
            if (_sFile.Contains("'"))
                _sFile = _sFile.Replace("'", "''");

            // Opened for exclusive reading and writing with CRPW and OPW; a failure to open comes
            // back through vdbStatus rather than as an exception.
            cn = vdbDataLayer.OpenVDB(ref vdbStatus, _sFile, "ExclusiveReadWrite", vdbDataLayer.CRPW,
                                        vdbDataLayer.OPW);
            // On a nonzero status nothing is written: the connection is closed if still open,
            // disposed, and that status is returned unchanged.
            if (vdbStatus != 0)
            {
                if ((cn.State != ConnectionState.Closed))
                {
                    cn.Close();
                }

                cn.Dispose();
                cn = null;

                return vdbStatus;
            }

            try
            {
                // The select gives the command builder the file table's columns, from which it
                // derives the insert and update statements below.
                using (VistaDBDataAdapter da = new VistaDBDataAdapter("select * from " + _tableName, cn))
                {
                    using (VistaDBCommandBuilder cb = new VistaDBCommandBuilder(da))
                    {
                        da.InsertCommand = cb.GetInsertCommand();
                        da.UpdateCommand = cb.GetUpdateCommand();
                        // Only the DataSet table called _tableName is sent; any other tables in
                        // _ds are left untouched by this call.
                        da.Update(_ds, _tableName);
                    }
                }
                // Closing inside the try means the state check after the catch blocks finds the
                // connection closed and only disposes it.
                cn.Close();
            }
            catch (VistaDBException vdbEx)
            {
                // A VistaDB failure during the update is logged, the connection is closed if open
                // and disposed, and its ErrorId becomes the result.
                vdbDataLayer.TraceWrite(vdbEx);

                if ((cn.State != ConnectionState.Closed))
                {
                    cn.Close();
                }
                cn.Dispose();
                cn = null;

                return vdbEx.ErrorId;
            }
            catch (Exception ex)
            {
                // Any other exception, including the one from an unset DS, is logged and reported
                // as -99 after the same cleanup.
                vdbDataLayer.TraceWrite(ex);

                if ((cn.State != ConnectionState.Closed))
                {
                    cn.Close();
                }
                cn.Dispose();
                cn = null;

                return -99;
            }

            // Reached only after a successful update, to dispose the connection before returning
            // 0.
            if ((cn.State != ConnectionState.Closed))
            {
                cn.Close();
            }
            cn.Dispose();
            cn = null;

            return 0;
        }
    }
}
