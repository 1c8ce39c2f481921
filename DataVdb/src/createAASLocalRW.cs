/*
 * Builds a new VistaDB file at the path given to the constructor, protects it with IRPW, and
 * defines one table in it, SystemDefaults, keyed on Parameter. CreateAASLocalRWFile does all the
 * work in two statements and reports 0 on success, the VistaDB ErrorId when the engine throws, or
 * -99 for any other exception. The class keeps only the path and a disposal flag, so no connection
 * outlives the call, and the disposal members only set that flag.
 */
using System;
using VistaDB.Diagnostic;
using VistaDB.Provider;

namespace DataVdb
{
    /// <summary>
    /// Creates the profile VDB (when called).
    /// </summary>
    public sealed class CreateAASLocalRW : IDisposable
    {
        #region " IDisposable Support "

        /// <summary>
        /// Guard for Dispose(bool), so that repeated Dispose calls do nothing after the first.
        /// </summary>
        private bool disposed;

        #endregion " IDisposable Support "

        /// <summary>
        /// Instance details.
        /// </summary>
        private string _sFile;

        /// <summary>
        /// Instance details.
        /// </summary>
        /// <param name="sFile">
        /// VistaDB file path.
        /// </param>
        public CreateAASLocalRW(string sFile)
        {
            // The path is stored unchanged and later placed between double quotes in the CREATE
            // DATABASE text.
            _sFile = sFile;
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
                // The class holds no connection or other resource, so disposal only records that
                // it has happened.
                disposed = true;
            }
        }

        ~CreateAASLocalRW()
        {
            Dispose(false);
        }

        #endregion " IDisposable Support "

        /// <summary>
        /// Create the AAS VDB - Commons.
        /// </summary>
        /// <returns>
        /// Status.
        /// </returns>
        public int CreateAASLocalRWFile()
        {
            // Both catch blocks log through vdbDataLayer.TraceWrite and turn the exception into a
            // status code, so callers test the returned int rather than catching.
            try
            {
                // Create a Connection and Command
                using (VistaDBConnection cn = new VistaDBConnection())
                {
                    using (VistaDBCommand cmd = new VistaDBCommand())
                    {
                        cmd.Connection = cn;

                        // Create the database
                        cmd.CommandText = "CREATE DATABASE \"" + _sFile + "\", PASSWORD \"" + vdbDataLayer.IRPW +
                                          "\", PAGE SIZE 8, LCID 1033, CASE SENSITIVE false";
                        // The connection gets no connection string of its own, because the
                        // statement itself names the file and its password. If this throws, the
                        // catch returns before the table is defined.
                        cmd.ExecuteNonQuery();

                        // Use the Command to create a user table
                        cmd.CommandText = "CREATE TABLE [SystemDefaults]\r\n" +
                                              "(\r\n" +
                                              "[Parameter] INT NOT NULL ENCRYPTED,\r\n" +
                                              "[FloatValue] FLOAT NOT NULL ENCRYPTED,\r\n" +
                                              "[IntValue] INT NOT NULL ENCRYPTED,\r\n" +
                                              "[StringValue] VARCHAR (100) CODE PAGE 1252 NOT NULL ENCRYPTED,\r\n" +
                                              "[Description] VARCHAR (50) CODE PAGE 1252 ENCRYPTED,\r\n" +
                                              "[TaskNo] INT NOT NULL ENCRYPTED\r\n" +
                                              ");\r\n\r\n\r\n" +
                                              "ALTER TABLE [SystemDefaults]\r\n" +
                                              "ADD\r\n" +
                                              "CONSTRAINT [Primary Key] PRIMARY KEY ([Parameter]);";
                        // Runs on the same command and connection as CREATE DATABASE. If it
                        // throws, the file made by the first statement is not removed here, and
                        // ErrorId or -99 is returned.
                        cmd.ExecuteNonQuery();
                    }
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
    }
}
