using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using VistaDB.Diagnostic;
using VistaDB.Provider;

namespace DataVdb
{
    /// <summary>
    /// Deletes or loads one identifier's rows, or saves pending changes, for each table in the
    /// supplied DataSet against one VistaDB file. The instance owns that DataSet, and Dispose
    /// disposes it.
    /// </summary>
    public class ResultsControl : IDisposable
    {
        /// <summary>
        ///     File to copy back and forth
        /// </summary>
        private string _sFile;

        /// <summary>
        ///     Our structures.
        /// </summary>
        private DataSet _ds;

        /// <summary>
        /// Instance.
        /// </summary>
        /// <param name="sFile">
        /// Output Data.
        /// </param>
        /// <param name="ds">
        /// Our structures.
        /// </param>
        public ResultsControl(string sFile, DataSet ds)
        {
            _sFile = sFile;
            _ds = ds;
        }

        #region " IDisposable Support "

        private bool disposed;

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // The DataSet is disposed only on an explicit Dispose. From the finalizer it may
                // already have been finalized, so it is left alone. Callers must not use the
                // DataSet after disposing this instance.
                if (disposing && _ds != null)
                {
                    _ds.Dispose();
                }

                disposed = true;
            }
        }

        ~ResultsControl()
        {
            Dispose(false);
        }

        #endregion " IDisposable Support "

        /// <summary>
        /// The dataset identifier being used.
        /// </summary>
        private int _identifier;

        /// <summary>
        /// Get and set the identifier on this instance.
        /// </summary>
        public int Identifier
        {
            get { return _identifier; }
            set { _identifier = value; }
        }

        /// <summary>
        ///     Manage what to do with the data - loaded previously created data
        ///     Delete - remove the data for that set identifier
        ///     Save - replace identifier's results with our latest data
        /// </summary>
        /// <param name="pwCurr">
        ///     Current password of the specified VistaDB file
        /// </param>
        /// <param name="pwOld">
        ///     Old password of the specified VistaDB file
        /// </param>
        /// <param name="_task">
        ///     Task to perform
        /// </param>
        /// <returns>
        ///     Status of process
        /// </returns>
        public int ProcessResults(string pwCurr, string pwOld, ResultControlTask _task)
        {
            // open the file so we can work
            int vdbStatus = 0;
            // Each single quote in the path is doubled before it goes to OpenVDB, so a path with
            // one quote is passed with two. The change is made on a local copy, not on _sFile.
            string sFile = _sFile;
            if (sFile.Contains("'"))
                sFile = sFile.Replace("'", "''");

            var cn = vdbDataLayer.OpenVDB(ref vdbStatus, sFile, "ExclusiveReadWrite", pwCurr, pwOld);
            // The connection returned on a failed open is still closed if needed and disposed
            // before the status goes back.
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
                switch (_task)
                {
                    // *************************************************************************************
                    case ResultControlTask.Clear:
                        // Delete the data from the input file
                        foreach (DataTable dt in _ds.Tables)
                        {
                            // Removes every row of the identifier from each table named in the
                            // DataSet, one statement per table. Names are matched without regard
                            // to case, so the upper-cased name still finds the table. No
                            // transaction spans the loop, so if a later table fails, the deletes
                            // already run stay done.
                            string strSql = "DELETE FROM " + dt.TableName.ToUpper() + " WHERE IDENTIFIER = " + _identifier +
                                            ";";
                            using (VistaDBCommand cmd = new VistaDBCommand(strSql, cn))
                            {
                                cmd.ExecuteNonQuery();
                            }
                        }
                        break;

                    case ResultControlTask.Load:
                        // Read the data of this identifier into memory
                        foreach (DataTable dt in _ds.Tables)
                        {
                            // Clone takes only the schema of dt, not its rows. The file's
                            // rows are loaded into it.
                            var props = dt.Clone();

                            using (VistaDBCommand selectCommand = cn.CreateCommand())
                            {
                                selectCommand.CommandText = "SELECT * from [" + dt.TableName +
                                                            "] where identifier = " + _identifier;
                                {
                                    using (VistaDBDataReader r = selectCommand.ExecuteReader())
                                    {
                                        if (r != null)
                                        {
                                            if (r.HasRows)
                                                props.Load(r);
                                        }
                                        r.Close();
                                    }
                                }
                                // Merge matches rows by dt's primary key. Without one, every row
                                // loaded from the file is appended to dt.
                                _ds.Tables[dt.TableName].Merge(props);
                            }
                        }
                        break;

                    case ResultControlTask.Save:
                        // Write all of the data in memory (in read/write mode) to the input File.
                        foreach (DataTable dt in _ds.Tables)
                        {
                            // The command builder needs the primary key from this select to build
                            // update and delete commands, so a table without one throws and the
                            // method returns -99. Update writes only rows marked added, modified
                            // or deleted; unchanged rows stay as they are in the file.
                            using (VistaDBDataAdapter da = new VistaDBDataAdapter("select * from " + dt.TableName, cn))
                            {
                                using (VistaDBCommandBuilder cb = new VistaDBCommandBuilder(da))
                                {
                                    da.InsertCommand = cb.GetInsertCommand();
                                    da.UpdateCommand = cb.GetUpdateCommand();
                                    da.DeleteCommand = cb.GetDeleteCommand();
                                    da.Update(_ds, dt.TableName);
                                }
                            }
                        }
                        break;
                }
                cn.Close();
            }
            catch (VistaDBException vdbEx)
            {
                Trace.Write("FileNewAddInfoTbls:  " + vdbEx.ErrorId + "\n\nMessage:  " + vdbEx.Message.ToString() +
                            "\n\nStack:  " + vdbEx.StackTrace.ToString());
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
                Trace.Write("FileNewAddInfoTbls:  " + ex.Message.ToString() + "\n\nStack:  " + ex.StackTrace.ToString());
                vdbDataLayer.TraceWrite(ex);
                if ((cn.State != ConnectionState.Closed))
                {
                    cn.Close();
                }

                cn.Dispose();
                cn = null;

                return -99;
            }

            // This is reached only on success. The connection was already closed inside try, and
            // the state check keeps this second close harmless.
            if ((cn.State != ConnectionState.Closed))
            {
                cn.Close();
            }
            cn.Dispose();
            cn = null;

            return 0;
        }

        /// <summary>
        /// Get a list of the tables needed.
        /// </summary>
        /// <returns>
        /// Return a list of strings.
        /// </returns>
        public List<string> TablesNames()
        {
            // A new list is built on every call, so callers may change it freely.
            var names = new List<string>();

            names.Add("ModInfoOut");
            names.Add("Moves9Out");
            names.Add("Moves10Out");
            names.Add("PositionsOut");
            names.Add("Positions5Out");
            names.Add("Positions9Out");
            names.Add("SumTestOut");
            names.Add("TRFactOut");
            names.Add("TRFact10Out");
            names.Add("TranDataOut");
            names.Add("TranData9Out");
            names.Add("TranData10Out");
            names.Add("TranResOut");
            names.Add("TranRes2Out");
            names.Add("TranRes9Out");
            names.Add("TranRes10Out");
            names.Add("TranSumOut");
            names.Add("TranSum9Out");
            names.Add("TranSum10Out");
            names.Add("QSumOut");
            names.Add("TranFactOut");
            names.Add("TranFact10Out");
            names.Add("TranTestOut");
            names.Add("TranTest9Out");
            names.Add("TranTest10Out");
            names.Add("NettingBenefitOut");

            return names;
        }
    }
}
