/*
 * Builds a table of task result rows for one module, chosen by a run code. For run code 1 it reads
 * the module's Transcript rows and, when proc data is loaded, their TranVal values; it derives
 * dates and codes from them and adds a row of module, task number and status for each task. Run
 * codes 2 and 3 each add one row for module 0. Callers call SetModeTasks and then read
 * TaskResults; each call replaces the previous table.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TypedDataSets;
namespace InterestNet
{
    #region AASFuncs
    public sealed class AASFuncs : IDisposable
    {
        // Keep track of when the Dispose() method has been called
        private bool disposed;
        // This attribute is the class-level variable for the controls
        private IntNetCtrls _IC;
        // This attribute is the class-level variable for the IA application object
        private InterestNetSingleton.IntNetAppObj _ind;
        /// <summary>
        /// Stays null until SetModeTasks first runs; each call swaps in a new empty table before
        /// filling it.
        /// </summary>
        private AccAnalData.TaskResultsDataTable _taskResults;
        /// <summary>
        /// Keeps the controls object, whose module and proc datasets SetModeTasks queries.
        /// </summary>
        public AASFuncs(IntNetCtrls IC)
        {
            _IC = IC;
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
        }
        /// <summary>
        /// Returns null if read before any SetModeTasks call.
        /// </summary>
        public AccAnalData.TaskResultsDataTable TaskResults
        {
            get { return _taskResults; }
        }
        #region IDisposable Members
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only sets the flag on the first call; later calls, including the one from the finalizer,
        /// do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            { disposed = true; }
        }
        ~AASFuncs()
        {
            Dispose(false);
        }
        #endregion IDisposable Members
        /// <summary>
        /// Any runCode other than 1, 2 or 3 leaves the new table empty. The mod value is spliced
        /// into every filter string, so it must be a valid module number.
        /// </summary>
        public void SetModeTasks(int mod, int runCode)
        {
            _taskResults = new AccAnalData.TaskResultsDataTable();
            if (runCode == 1 )
            {
                DateTime reasonableCompDate = DateTime.MinValue;
                DateTime receiptDate = DateTime.MinValue;
                DateTime compDate = DateTime.MinValue;
                DateTime rcvOrCompDate = DateTime.MinValue;
                int txnNo;
                // Only the first TranCD 150 row is used; its TxnNo links it to TranVal rows.
                DataRow[] rws = _IC.DMIModule.Transcript.Select("ModNo=" + mod.ToString() + " and TranCD=150");
                dsModule.TranscriptRow tranRow;
                if (rws.Length > 0)
                {
                    tranRow = (dsModule.TranscriptRow)rws[0];
                    txnNo = tranRow.TxnNo;
                    receiptDate = DataUtil.IntDateToDateTime(DataUtil.GetModuleRDD(_IC, mod));
                    if ((_IC.DMIProc != null) && (_IC.DMIProc.TranVal.Count > 0))
                    {
                        var rws2 = _IC.DMIProc.TranVal.Select("ModNo=" + mod.ToString() + " and TxnNo=" +
                                                             txnNo.ToString() + " and ValCD in (5001,6028)");
                        // The value is read as yyyyMMdd, e.g. "20200315" gives 15 March 2020. With
                        // no numeric value, or no TranVal rows, the transaction's own date is used
                        // instead.
                        if ((rws2.Length > 0) && DataUtil.ContainIntOrDouble(rws2[0]["sValue"].ToString()))
                        {
                            var mDate = rws2[0]["sValue"].ToString();
                            var year = Convert.ToInt32(mDate.Substring(0, 4));
                            var month = Convert.ToInt32(mDate.Substring(4, 2));
                            var day = Convert.ToInt32(mDate.Substring(6, 2));
                            reasonableCompDate = new DateTime(year, month, day);
                        }
                        else
                            reasonableCompDate = DataUtil.IntDateToDateTime(tranRow.TxnDT);
                    }
                    else
                        reasonableCompDate = DataUtil.IntDateToDateTime(tranRow.TxnDT);
                }
                // Max over no matching rows yields DBNull, so the type check skips this block when
                // the module has no TranCD 460 row.
                var answ = _IC.DMIModule.Transcript.Compute("Max(TxnDT)", "ModNo=" + mod.ToString() + " and TranCD= 460");
                if (answ.GetType() == typeof(int))
                {
                    rws = null;
                    rws = _IC.DMIModule.Transcript.Select("ModNo=" + mod.ToString() + " and TxnDT=" + answ.ToString() +
                        " and TranCD=460");
                    // The extension date is taken from the TranCD 460 row with the latest TxnDT;
                    // if none is found, compDate stays at MinValue.
                    if (rws.Length > 0 && (_IC.DMIProc != null) && (_IC.DMIProc.TranVal.Count > 0))
                    {
                        var rws2 = _IC.DMIProc.TranVal.Select("ModNo=" + mod.ToString() + " and TxnNo=" +
                                                             rws[0]["TxnNo"].ToString() +
                                                             " and ValCD in (5031,6269)");
                        if ((rws2.Length > 0) && DataUtil.ContainIntOrDouble(rws2[0]["sValue"].ToString()))
                        {
                            var extDate = rws2[0]["sValue"].ToString();
                            var year = Convert.ToInt32(extDate.Substring(0, 4));
                            var month = Convert.ToInt32(extDate.Substring(4, 2));
                            var day = Convert.ToInt32(extDate.Substring(6, 2));
                            compDate = new DateTime(year, month, day);
                        }
                    }
                }
                // The later of the two dates; MinValue on either side means that date was not
                // found.
                rcvOrCompDate = (receiptDate > compDate) ? receiptDate : compDate;
                // Task 310 is added only when both dates are known. Example: with a later date of
                // 1 March, a reasonable date of 9 March gives status 3, but 8 March gives 4,
                // because the comparison is strictly greater.
                if ((reasonableCompDate > DateTime.MinValue) && (rcvOrCompDate > DateTime.MinValue) &&
                    (reasonableCompDate > rcvOrCompDate.AddDays(7)))
                    _taskResults.AddTaskResultsRow(mod, 310, 3);
                else if ((reasonableCompDate > DateTime.MinValue) && (rcvOrCompDate > DateTime.MinValue))
                    _taskResults.AddTaskResultsRow(mod, 310, 4);
                rws = null;
                rws = _IC.DMIModule.Transcript.Select("ModNo=" + mod.ToString() + " and TranCD in (830,836)");
                // Tasks 80 and 90 are always added, with statuses that depend on whether any
                // TranCD 830 or 836 row exists.
                if (rws.Length == 0)
                {
                    _taskResults.AddTaskResultsRow(mod, 80, 4);
                    _taskResults.AddTaskResultsRow(mod, 90, 4);

                }
                else
                {
                    _taskResults.AddTaskResultsRow(mod, 80, 2);
                    _taskResults.AddTaskResultsRow(mod, 90, 3);
                }
                // Assumes the module row exists, because TaxYear is read straight from the
                // FindByModNo result.
                if (_IC.DMIModule.Module.FindByModNo(mod).TaxYear > 1982)
                    _taskResults.AddTaskResultsRow(mod, 100, 4);
                // Task 140 later uses blnValOrg, which becomes true only when the filer code and
                // the taxpayer value found below both match.
                bool blnValOrg = false;
                int txnNoId;
                DataRow[] rws2a;
                object ntFiler = null;
                object ntTaxpyr = null;
                rws = null;
                rws = _IC.DMIModule.Transcript.Select("ModNo=" + mod.ToString() + " and TranCD=640");
                if (rws.Length > 0)
                {
                    dsModule.TranscriptRow tRow = (dsModule.TranscriptRow)rws[0];
                    txnNoId = tRow.TxnNo;
                    if ((_IC.DMIProc != null) && (_IC.DMIProc.TranVal.Count > 0))
                    {
                        var rws2a1 = _IC.DMIProc.TranVal.Select("ModNo=" + mod.ToString() + " and TxnNo=" + txnNoId.ToString() +
                                                               " and ValCD in (4001,6027)");
                        // Only a numeric, 14-character value counts; the three characters starting
                        // at index 8 become the filer code. In every other case the code is "000",
                        // which cannot fall in the 990–999 check.
                        if ((rws2a1.Length > 0) && DataUtil.ContainIntOrDouble(rws2a1[0]["sValue"].ToString()) &&
                            (rws2a1[0]["sValue"].ToString().Length == 14))
                            ntFiler = rws2a1[0]["sValue"].ToString().Substring(8, 3);
                        else
                            ntFiler = "000";
                    }
                    else
                        ntFiler = "000";
                    if ((_IC.DMIProc != null) && (_IC.DMIProc.TranVal.Count > 0))
                    {
                        rws2a = _IC.DMIProc.TranVal.Select("ModNo=" + mod.ToString() + " and TxnNo=" + txnNoId.ToString() +
                                                         " and ValCD in (5043,6165)");
                        // ntTaxpyr stays null when no numeric value is found, which keeps
                        // blnValOrg false.
                        if ((rws2a.Length > 0) && DataUtil.ContainIntOrDouble(rws2a[0]["sValue"].ToString()))
                            ntTaxpyr = rws2a[0]["sValue"];
                    }
                    // Convert.ToInt32 runs on the three-character filer code; the taxpayer value
                    // must then match "12" or "012" as text.
                    if ((ntTaxpyr != null) && DataUtil.Between(Convert.ToInt32(ntFiler), 990, 999))
                    {
                        if (InList(ntTaxpyr.ToString(), new string[] { "12", "012" }))
                            blnValOrg = true;
                    }
                }
                if (blnValOrg)
                    _taskResults.AddTaskResultsRow(mod, 140, 3);
                else
                    _taskResults.AddTaskResultsRow(mod, 140, 4);
                // For an integer TaxYear, this test and the earlier > 1982 test for task 100
                // select the same years.
                if (_IC.DMIModule.Module.FindByModNo(mod).TaxYear >= 1983)
                    _taskResults.AddTaskResultsRow(mod, 180, 4);
                // Post-1998 validation rules
                if (_IC.DMIModule.Module.FindByModNo(mod).TaxYear >= 1999)
                    _taskResults.AddTaskResultsRow(mod, 220, 4);
            }
            else if(runCode == 2) // TA
                _taskResults.AddTaskResultsRow(0, 10, 2);
            else if(runCode == 3) // withholding
                _taskResults.AddTaskResultsRow(0, 40, 2);
        }
        /// <summary>
        /// Uses LINQ Contains with default equality, so strings are compared by value with case and
        /// leading zeros kept.
        /// </summary>
        private bool InList<T>(T item, T[] list)
        {
            return list.Contains(item);
        }
    }
    #endregion AASFuncs
}
