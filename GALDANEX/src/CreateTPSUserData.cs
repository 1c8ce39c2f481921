/*
 * Creates a new password-protected VistaDB database file at the path given to the constructor and
 * builds two tables in it. CreateTPSUD runs everything on one command object and reports the
 * outcome as an integer rather than throwing. The dispose pattern only records a flag, because the
 * class holds no disposable state between calls.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;
using VistaDB.DDA;
using VistaDB.Diagnostic;
using VistaDB.Provider;
using System.Data.Odbc;

namespace GALDANEX
{
    public sealed class CreateTPSUserData : IDisposable
    {
        private bool disposed = false;
        /// <summary>
        /// Database file path taken from the constructor and placed inside the quoted CREATE
        /// DATABASE statement.
        /// </summary>
        private string _sFile;

        public CreateTPSUserData(string sFile)
        {
            _sFile = sFile;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only sets the flag, so the explicit Dispose call and the finalizer do no further
        /// cleanup.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }

        ~CreateTPSUserData()
        {
            Dispose(false);
        }

        /// <summary>
        /// Returns 0 on success, the engine's ErrorId for a VistaDBException, or -99 for any other
        /// exception, so callers must check the value.
        /// </summary>
        public int CreateTPSUD(string PW)
        {
            try
            {
                // create a VistaDB Connection
                using (VistaDBConnection hDatabase = new VistaDBConnection())
                {
                    // create a Command object for subsequent execution operations
                    using (VistaDBCommand pCommand = new VistaDBCommand())
                    {
                        // set our command to use our already open Connection instance
                        pCommand.Connection = hDatabase;

                        // create the database with the subsequent instructions
                        pCommand.CommandText = "CREATE DATABASE \"" + _sFile +
                            "\", PASSWORD \"" + PW +
                            "\", PAGE SIZE 8, LCID 1033, CASE SENSITIVE false";
                        // If this statement fails, control jumps to the catch blocks and the table
                        // script is never run.
                        pCommand.ExecuteNonQuery();

                        // One script holds several semicolon-separated statements: DecClient keyed
                        // on Ino, then DecTins, which declares no key here, so one Ino can have
                        // several CTin rows.
                        pCommand.CommandText = "CREATE TABLE [DecClient]\r\n" +
                            "(\r\n" +
                            "[Ino] INT NOT NULL,\r\n" +
                            "[CName] VARCHAR (50) CODE PAGE 1252 NOT NULL,\r\n" +
                            "[SkipNameAddressReport] INT NOT NULL,\r\n" +
                            "[DoNotProcessFreezeCodes] INT NOT NULL\r\n" +
                            ");\r\n" +
                            "\r\n" +
                            "\r\n" +
                            "ALTER TABLE [DecClient]\r\n" +
                            "ADD\r\n" +
                            "CONSTRAINT [Primary Key] PRIMARY KEY ([Ino]);\r\n" +
                            "\r\n" +
                            "\r\n" +
                            "\r\n" +
                            "\r\n" +
                            "\r\n" +
                            "CREATE TABLE [DecTins]\r\n" +
                            "(\r\n" +
                            "[Ino] INT NOT NULL,\r\n" +
                            "[CTin] VARCHAR (12) CODE PAGE 1252 NOT NULL" +
                            "\r\n" +
                            ");";
                        pCommand.ExecuteNonQuery();
                    }
                }
            }
            catch (VistaDBException exc)
            {
                return exc.ErrorId;
            }
            catch (Exception)
            {
                // Any non-VistaDB failure collapses to this single code, so its details are lost.
                return -99;
            }
            return 0;
        }
    }
}
