/*
 * Creates the input-data VistaDB file at the path given to the constructor, protected with IRPW,
 * and defines seven tables in it with one batch. CreateINLocalRWFile runs CREATE DATABASE and then
 * that batch on one command and connection, and returns 0 on success, the VistaDB ErrorId when the
 * engine throws, or -99 for other exceptions. Every column is declared ENCRYPTED, and every table
 * gets its primary key through a separate ALTER TABLE in the same batch. The disposal members hold
 * no resources and only set a flag.
 */
using System;
using VistaDB.Diagnostic;
using VistaDB.Provider;

namespace DataVdb
{
    /// <summary>
    /// Creates the input data VistaDB file.
    /// </summary>
    public sealed class CreateINLocalRW : IDisposable
    {
        #region " IDisposable Support "

        /// <summary>
        /// Guard for Dispose(bool), so that a second Dispose does nothing.
        /// </summary>
        private bool disposed;

        #endregion " IDisposable Support "

        /// <summary>
        /// Instance details.
        /// </summary>
        private string _sFile;

        /// <summary>
        /// Instance created by constructor.
        /// </summary>
        /// <param name="sFile">
        /// Path of VistaDB file.
        /// </param>
        public CreateINLocalRW(string sFile)
        {
            // Stored as given; no quote doubling is applied, and the path is put between double
            // quotes in the CREATE DATABASE text.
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
                // Nothing is released here; the class keeps only the path, so disposal just
                // records that it has happened.
                disposed = true;
            }
        }

        ~CreateINLocalRW()
        {
            Dispose(false);
        }

        #endregion " IDisposable Support "

        /// <summary>
        /// Create the InDataVDB with single user and read/write.
        /// </summary>
        /// <returns>
        /// Status.
        /// </returns>
        public int CreateINLocalRWFile()
        {
            // Both catches log through vdbDataLayer.TraceWrite and return a status instead of
            // rethrowing, so the caller must check the int result.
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
                        // The connection has no connection string; this statement names the file
                        // and its password. If it throws, the catch returns before any table is
                        // defined.
                        cmd.ExecuteNonQuery();

                        // Use the Command to create a user table
                        cmd.CommandText = "CREATE TABLE [FileDefaults]\r\n" +
                                              "(\r\n" +
                                              "[Identifier] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n" +
                                              "[CurrModNo] INT NOT NULL ENCRYPTED DEFAULT '1',\r\n" +
                                              "[ViewAll] INT NOT NULL ENCRYPTED DEFAULT '1',\r\n" +
                                              "[ShowFilter] INT NOT NULL ENCRYPTED DEFAULT '4',\r\n" +
                                              "[NettingOn] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n" +
                                              "[RMMulti] INT NOT NULL ENCRYPTED DEFAULT '1',\r\n" +
                                              "[RMSingle] INT NOT NULL ENCRYPTED DEFAULT '1',\r\n" +
                                              "[CreateDT] INT NOT NULL ENCRYPTED DEFAULT '20110101',\r\n" +
                                              "[DeleteCnt] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n" +
                                              "[RunToMulti] INT NOT NULL ENCRYPTED DEFAULT '20112131',\r\n" +
                                              "[RunToSingle] INT NOT NULL ENCRYPTED DEFAULT '20111231'\r\n" +
                                              ");\r\n\r\n\r\n" +
                                              "ALTER TABLE [FileDefaults]\r\n" +
                                              "ADD\r\n" +
                                              "CONSTRAINT [Primary Key] PRIMARY KEY ([Identifier]);\r\n\r\n\r\n\r\n\r\n\r\n" +
                                              "CREATE TABLE [FileNumbers]\r\n" +
                                              "(\r\n" +
                                              "[Identifier] INT NOT NULL ENCRYPTED DEFAULT '0'\r\n" +
                                              ");\r\n\r\n\r\n" +
                                              "ALTER TABLE [FileNumbers]\r\n" +
                                              "ADD\r\n" +
                                              "CONSTRAINT [Primary Key] PRIMARY KEY ([Identifier]);\r\n\r\n\r\n\r\n\r\n\r\n" +
                                              "CREATE TABLE [NetMods]\r\n" +
                                              "(\r\n" +
                                              "[Identifier] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n" +
                                              "[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0'\r\n" +
                                              ");\r\n\r\n\r\n" +
                                              "ALTER TABLE [NetMods]\r\n" +
                                              "ADD\r\n" +
                                              "CONSTRAINT [Primary Key] PRIMARY KEY ([Identifier] ,[ModNo]);\r\n\r\n\r\n\r\n\r\n\r\n" +
                                              "CREATE TABLE [SavedResults]\r\n" +
                                              "(\r\n" +
                                              "[Identifier] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n" +
                                              "[TIModule] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n" +
                                              "[TIRestrictModRng] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n" +
                                              "[TITranscript] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n" +
                                              "[TISOLProfileExt] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n" +
                                              "[TISOLProfileTxns] INT NOT NULL ENCRYPTED DEFAULT '0'\r\n" +
                                              ");\r\n\r\n\r\n" +
                                              "ALTER TABLE [SavedResults]\r\n" +
                                              "ADD\r\n" +
                                              "CONSTRAINT [Primary Key] PRIMARY KEY ([Identifier]);\r\n\r\n" +
                                              "CREATE TABLE [SystemOptions]\r\n" +
                                              "(\r\n" +
                                              "[OptionCode] INT NOT NULL ENCRYPTED,\r\n" +
                                              "[OptionDesc] VARCHAR (100) CODE PAGE 1252 NOT NULL ENCRYPTED,\r\n" +
                                              "[OptionValue] INT NOT NULL ENCRYPTED\r\n" +
                                              ");\r\n\r\n\r\n" +
                                              "ALTER TABLE [SystemOptions]\r\n" +
                                              "ADD\r\n" +
                                              "CONSTRAINT [Primary Key] PRIMARY KEY ([OptionCode]);\r\n\r\n\r\n" +
                                              "CREATE TABLE [FileBackupLocation]\r\n" +
                                              "(\r\n" +
                                              "[OptionCode] INT NOT NULL ENCRYPTED,\r\n" +
                                              "[Location] VARCHAR (400) CODE PAGE 1252 NOT NULL ENCRYPTED\r\n" +
                                              ");\r\n\r\n\r\n" +
                                              "ALTER TABLE [FileBackupLocation]\r\n" +
                                              "ADD\r\n" +
                                              "CONSTRAINT [Primary Key] PRIMARY KEY ([OptionCode]);\r\n\r\n\r\n" +
                                              "CREATE TABLE [SystemVersion]\r\n" +
                                              "(\r\n" +
                                              "[CurrentRelease] varchar(100) NOT NULL ENCRYPTED\r\n" +
                                              ");\r\n\r\n\r\n" +
                                              "ALTER TABLE [SystemVersion]\r\n" +
                                              "ADD\r\n" +
                                              "CONSTRAINT [Primary Key] PRIMARY KEY ([CurrentRelease]);";
                        // One call runs all seven CREATE TABLE and ALTER TABLE pairs.
                        // FileDefaults, FileNumbers and SavedResults allow one row per Identifier,
                        // NetMods one per Identifier and ModNo pair, SystemOptions and
                        // FileBackupLocation one per OptionCode, and SystemVersion one per
                        // CurrentRelease value. The INT defaults in FileDefaults, NetMods and
                        // SavedResults are written as quoted literals such as DEFAULT '1'. If the
                        // batch throws, the file made by CREATE DATABASE is not removed.
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (VistaDBException vdbEx)
            {
                // VistaDB errors are logged and their ErrorId returned, so a caller can tell
                // engine failures apart from the -99 below.
                vdbDataLayer.TraceWrite(vdbEx);
                return vdbEx.ErrorId;
            }
            catch (Exception ex)
            {
                // Any other exception is logged and collapsed into -99, with no further detail in
                // the returned value.
                vdbDataLayer.TraceWrite(ex);
                return -99;
            }
            return 0;
        }
    }
}
