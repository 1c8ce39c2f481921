/*
 * Creates the results VistaDB file at the constructor's path and defines six tables in it with one
 * batch after CREATE DATABASE. CreateLocalResultRWFile returns 0 on success, the VistaDB ErrorId
 * when the engine throws, or -99 for any other exception, logging through vdbDataLayer.TraceWrite
 * in both failure cases. QSum, TranSum, TranSum9 and TranSum10 share one set of columns keyed on
 * Identifier and ModNo, SumTest uses the same key, and OutputTableTextAll is keyed on Identifier
 * and TableName. The disposal members hold nothing and only set a flag.
 */
using System;
using VistaDB.Diagnostic;
using VistaDB.Provider;

namespace DataVdb
{
    /// <summary>
    /// Creates the results VistaDB file. Unlike the input and profile files it is protected with
    /// BCPW, so it has to be opened with that password rather than IRPW.
    /// </summary>
    public sealed class createLocalResultsRW : IDisposable
    {
        #region " IDisposable Support "

        /// <summary>
        /// Guard for Dispose(bool), so that repeated Dispose calls do nothing after the first.
        /// </summary>
        private bool disposed;

        #endregion " IDisposable Support"

        /// <summary>
        ///     Instance details.
        /// </summary>
        private string _sFile;

        public createLocalResultsRW(string sFile)
        {
            // Stored unchanged and later placed between double quotes in the CREATE DATABASE text,
            // with no quote doubling.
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
                // The class keeps no connection or other resource, so disposal only records that
                // it has happened.
                disposed = true;
            }
        }

        ~createLocalResultsRW()
        {
            Dispose(false);
        }

        #endregion " IDisposable Support "

        /// <summary>
        /// Runs two statements through one command and connection: CREATE DATABASE, then the table
        /// batch. The connection gets no connection string of its own, since the first statement
        /// names the file.
        /// </summary>
        public int CreateLocalResultRWFile()
        {
            try
            {
                // Create a Connection and Command
                using (var cn = new VistaDBConnection())
                using (var cmd = new VistaDBCommand())
                {
                    cmd.Connection = cn;

                    // Create the database
                    cmd.CommandText = "CREATE DATABASE \"" + _sFile + "\", PASSWORD \"" + vdbDataLayer.BCPW +
                                        "\", PAGE SIZE 8, LCID 1033, CASE SENSITIVE false";
                    // If this throws, the catch returns before any table is defined, and the batch
                    // below never runs.
                    cmd.ExecuteNonQuery();

                    // Use the Command to create a user table
                    cmd.CommandText = "CREATE TABLE [OutputTableTextAll]\r\n" +
                                        "(\r\n" +
                                        "[Identifier] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n" +
                                        "[TableName] VARCHAR (50) CODE PAGE 1252 NOT NULL ENCRYPTED DEFAULT '''na''',\r\n" +
                                        "[TableText] TEXT CODE PAGE 1252 ENCRYPTED DEFAULT '''na'''\r\n" +
                                        ");\r\n\r\n\r\n" +
                                        "ALTER TABLE [OutputTableTextAll]\r\n" +
                                        "ADD\r\n" +
                                        "CONSTRAINT [Primary Key] PRIMARY KEY ([Identifier] ,[TableName]);\r\n\r\n\r\n\r\n\r\n\r\n" +
                                        "CREATE TABLE [QSum]\r\n" +
                                        "(\r\n" +
                                        "[Identifier] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n" +
                                        "[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n" +
                                        "[ResPrinc] FLOAT ENCRYPTED DEFAULT '0',\r\n" +
                                        "[ResInter] FLOAT ENCRYPTED DEFAULT '0',\r\n" +
                                        "[ResNet] FLOAT ENCRYPTED DEFAULT '0',\r\n" +
                                        "[T901] FLOAT ENCRYPTED DEFAULT '0',\r\n" +
                                        "[T902] FLOAT ENCRYPTED DEFAULT '0',\r\n" +
                                        "[R901] FLOAT ENCRYPTED DEFAULT '0',\r\n" +
                                        "[R902] FLOAT ENCRYPTED DEFAULT '0'\r\n" +
                                        ");\r\n\r\n\r\n" +
                                        "ALTER TABLE [QSum]\r\n" +
                                        "ADD\r\n" +
                                        "CONSTRAINT [Primary Key] PRIMARY KEY ([Identifier] ,[ModNo]);\r\n\r\n\r\n\r\n\r\n\r\n" +
                                        "CREATE TABLE [SumTest]\r\n" +
                                        "(\r\n" +
                                        "[Identifier] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n" +
                                        "[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n" +
                                        "[PassFail] VARCHAR (4) CODE PAGE 1252 ENCRYPTED DEFAULT 'na'\r\n" +
                                        ");\r\n\r\n\r\n" +
                                        "ALTER TABLE [SumTest]\r\n" +
                                        "ADD\r\n" +
                                        "CONSTRAINT [Primary Key] PRIMARY KEY ([Identifier] ,[ModNo]);\r\n\r\n\r\n\r\n\r\n\r\n" +
                                        "CREATE TABLE [TranSum]\r\n" +
                                        "(\r\n" +
                                        "[Identifier] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n" +
                                        "[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n" +
                                        "[ResPrinc] FLOAT ENCRYPTED DEFAULT '0',\r\n" +
                                        "[ResInter] FLOAT ENCRYPTED DEFAULT '0',\r\n" +
                                        "[ResNet] FLOAT ENCRYPTED DEFAULT '0',\r\n" +
                                        "[T901] FLOAT ENCRYPTED DEFAULT '0',\r\n" +
                                        "[T902] FLOAT ENCRYPTED DEFAULT '0',\r\n" +
                                        "[R901] FLOAT ENCRYPTED DEFAULT '0',\r\n" +
                                        "[R902] FLOAT ENCRYPTED DEFAULT '0'\r\n" +
                                        ");\r\n\r\n\r\n" +
                                        "ALTER TABLE [TranSum]\r\n" +
                                        "ADD\r\n" +
                                        "CONSTRAINT [Primary Key] PRIMARY KEY ([Identifier] ,[ModNo]);\r\n\r\n\r\n\r\n\r\n\r\n" +
                                        "CREATE TABLE [TranSum10]\r\n" +
                                        "(\r\n" +
                                        "[Identifier] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n" +
                                        "[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n" +
                                        "[ResPrinc] FLOAT ENCRYPTED DEFAULT '0',\r\n" +
                                        "[ResInter] FLOAT ENCRYPTED DEFAULT '0',\r\n" +
                                        "[ResNet] FLOAT ENCRYPTED DEFAULT '0',\r\n" +
                                        "[T901] FLOAT ENCRYPTED DEFAULT '0',\r\n" +
                                        "[T902] FLOAT ENCRYPTED DEFAULT '0',\r\n" +
                                        "[R901] FLOAT ENCRYPTED DEFAULT '0',\r\n" +
                                        "[R902] FLOAT ENCRYPTED DEFAULT '0'\r\n" +
                                        ");\r\n\r\n\r\n" +
                                        "ALTER TABLE [TranSum10]\r\n" +
                                        "ADD\r\n" +
                                        "CONSTRAINT [Primary Key] PRIMARY KEY ([Identifier] ,[ModNo]);\r\n\r\n\r\n\r\n\r\n\r\n" +
                                        "CREATE TABLE [TranSum9]\r\n" +
                                        "(\r\n" +
                                        "[Identifier] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n" +
                                        "[ModNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n" +
                                        "[ResPrinc] FLOAT ENCRYPTED DEFAULT '0',\r\n" +
                                        "[ResInter] FLOAT ENCRYPTED DEFAULT '0',\r\n" +
                                        "[ResNet] FLOAT ENCRYPTED DEFAULT '0',\r\n" +
                                        "[T901] FLOAT ENCRYPTED DEFAULT '0',\r\n" +
                                        "[T902] FLOAT ENCRYPTED DEFAULT '0',\r\n" +
                                        "[R901] FLOAT ENCRYPTED DEFAULT '0',\r\n" +
                                        "[R902] FLOAT NOT NULL ENCRYPTED DEFAULT '0'\r\n" +
                                        ");\r\n\r\n\r\n" +
                                        "ALTER TABLE [TranSum9]\r\n" +
                                        "ADD\r\n" +
                                        "CONSTRAINT [Primary Key] PRIMARY KEY ([Identifier] ,[ModNo]);";


                    // In OutputTableTextAll the defaults '''na''' are SQL literals with doubled
                    // quotes, so the stored default is na wrapped in single quotes, four
                    // characters in all, while SumTest's DEFAULT 'na' stores just the two letters,
                    // which fits PassFail's VARCHAR (4). In TranSum9 R902 is NOT NULL, while the
                    // same column in the other three sum tables allows null. If this batch throws,
                    // the file made by the first statement is left in place.
                    cmd.ExecuteNonQuery();
                }
            }
            catch (VistaDBException vdbEx)
            {
                // VistaDB errors are logged and their ErrorId returned, so callers can tell engine
                // failures apart from the -99 below.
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
