/*
 * Builds the report detail table for one module. The caller sets RepNo, ModNo and the flags, then
 * calls PrepartData, which stores LoadReportTable's result in dtDet. LoadReportTable copies the
 * result table the flags select, maps bucket numbers to descriptions, and keeps the module's
 * component rows. It then shapes those rows with LINQ into anonymous objects that LinqHelper turns
 * into a DataTable. The section 1 layouts and the comment rows declare the same column names, so
 * the comment table can be merged under section 1. Dispose only marks the instance as disposed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Builds the detail table of the module computation reports from the interest results of run
    /// set ModNo: 104 (All Components of Interest) lists every component (bucket) of every
    /// interest period, 110 (Net of Each Component of Interest) one line per component with its
    /// amounts netted over the run. The results come from TranRes, or from TranRes9 with netting
    /// and TranRes10 with netting and consolidation. With CommentOn the module's commented
    /// transactions follow as section 2. The table is named "1".
    /// </summary>
    public class PrepModComp : IDisposable
    {
        /// <summary>
        /// The only thing Dispose(bool) does is set this flag.
        /// </summary>
        private bool disposed = false;
        private InterestNetSingleton.IntNetAppObj _ind;
        private IntNetCtrls _IC;
        private ReportRequester _rr;
        private DataTable _rptDet = null;
        private int _repNo;
        private int _jurCD;
        private int _modNo;
        private bool _nettingOn;
        private bool _commentOn;
        private bool _consolidateOn;
        private bool _consolidateError;

        public PrepModComp(ReportRequester rr, IntNetCtrls IC)
        {
            _rr = rr;
            _IC = IC;
            // Bucket descriptions are read from the application singleton's static data.
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
        }

        public void Dispose()
        {
            Dispose(true);
            // SuppressFinalize skips the finalizer once Dispose has run.
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                disposed = true;
            }
        }

        ~PrepModComp()
        {
            Dispose(false);
        }

        /// <summary>
        /// A value of 110 selects the one-line-per-component layout; any other value gives the full
        /// per-period layout.
        /// </summary>
        public int RepNo
        {
            get { return _repNo; }
            set { _repNo = value; }
        }

        public int JurCD
        {
            get { return _jurCD; }
            set { _jurCD = value; }
        }

        public int ModNo
        {
            get { return _modNo; }
            set { _modNo = value; }
        }

        public bool NettingOn
        {
            get { return _nettingOn; }
            set { _nettingOn = value; }
        }

        public bool CommentOn
        {
            get { return _commentOn; }
            set { _commentOn = value; }
        }

        /// <summary>
        /// This flag is only read when NettingOn is true; it then switches the source from TranRes9
        /// to TranRes10.
        /// </summary>
        public bool ConsolidateOn
        {
            get { return _consolidateOn; }
            set { _consolidateOn = value; }
        }

        /// <summary>
        /// Set when, with netting and consolidation, a summary test row did not pass ("pass" or
        /// "xcon").
        /// </summary>
        public bool ConsolidateError
        {
            get { return _consolidateError; }
        }

        /// <summary>
        /// This is null before PrepartData runs and after it returns false.
        /// </summary>
        public DataTable dtDet
        {
            get { return _rptDet; }
        }

        /// <summary>
        /// Returns false when there is no data; the "No Data" message has then been shown.
        /// </summary>
        public bool PrepartData()
        {
            _rptDet = LoadReportTable();
            return _rptDet != null;
        }

        private DataTable LoadReportTable()
        {
            // Merge copies rows from the chosen result table into this working table, so the same
            // query works in every mode.
            RunCompsOut.TranResDataTable tranRes = new RunCompsOut.TranResDataTable();
            if (!_nettingOn)
            {
                tranRes.Merge(_IC.RunCompsOut.TranRes);
            }
            else if (!_consolidateOn)
            {
                tranRes.Merge(_IC.RunCompsOut.TranRes9);
            }
            else
            {
                tranRes.Merge(_IC.RunCompsOut.TranRes10);
                // Any summary test row whose PassFail is neither "pass" nor "xcon" sets the error
                // flag; scanning stops at the first one.
                foreach (RunCompsPrimaryOut.SumTestOutRow srow in _IC.RunCompsPrimaryOut.SumTestOut)
                {
                    if (srow.PassFail != "pass" && srow.PassFail != "xcon")
                    {
                        _consolidateError = true;
                        break;
                    }
                }
            }

            // Assigning through the indexer means a duplicate BuckNo keeps the last description
            // instead of throwing.
            Dictionary<int, string> buckets = new Dictionary<int, string>();
            foreach (StaticINData.BucketRow brow in _ind.StaticINData.Bucket)
            {
                buckets[brow.BuckNo] = brow.BuckDesc;
            }

            // Buckets 5000 and 5100 hold the run's totals, not components.
            var rows = tranRes.Where(r => r.RunSet == _modNo && r.AppBuck != 5000 && r.AppBuck != 5100).ToList();

            DataTable dt;
            using (LinqHelper lh = new LinqHelper())
            {
                // The net layout groups the module's rows by bucket, so each component gives one
                // line in bucket order.
                if (_repNo == 110)
                {
                    // Within a group, rows are ordered by iDate then RevDT. OpenBal comes from the
                    // first row, while RevDate, IntBal and CloseBal come from the last. Events,
                    // AppBlk, NewInt and AppAmount are summed, so rows with NewInt 5 and 7 give
                    // 12. Date and StartDate both take the earliest StartDT, or iDate where
                    // StartDT is not positive.
                    var net = from r in rows
                              group r by r.AppBuck into grp
                              let last = grp.OrderBy(g => g.iDate).ThenBy(g => g.RevDT).Last()
                              orderby grp.Key
                              select new
                              {
                                  Section = 1,
                                  Date = DataUtil.IntDateToDateTime(grp.Min(g => g.StartDT > 0 ? g.StartDT : g.iDate)),
                                  StartDate = DataUtil.IntDateToDateTime(grp.Min(g => g.StartDT > 0 ? g.StartDT : g.iDate)),
                                  RevDate = DataUtil.IntDateToDateTime(last.RevDT),
                                  AppBuck = grp.Key,
                                  BuckDesc = buckets.ContainsKey(grp.Key) ? buckets[grp.Key] : "",
                                  OpenBal = grp.OrderBy(g => g.iDate).ThenBy(g => g.RevDT).First().OpenBal,
                                  Events = grp.Sum(g => g.AppEvent + g.EqualAdj),
                                  AppBlk = grp.Sum(g => g.AppBlk),
                                  IntBal = last.IntBal,
                                  IntFact = 0d,
                                  FactAbbr = "",
                                  NewInt = grp.Sum(g => g.NewInt),
                                  AppAmount = grp.Sum(g => g.AppAmount),
                                  CloseBal = last.CloseBal,
                                  TranCode = 0,
                                  Comm = ""
                              };
                    dt = lh.LINQToDataTable(net);
                }
                else
                {
                    // Every component row of every period is listed, ordered by date, revision
                    // date and bucket.
                    var all = from r in rows
                              orderby r.iDate, r.RevDT, r.AppBuck
                              select new
                              {
                                  Section = 1,
                                  Date = DataUtil.IntDateToDateTime(r.iDate),
                                  StartDate = DataUtil.IntDateToDateTime(r.StartDT > 0 ? r.StartDT : r.iDate),
                                  RevDate = DataUtil.IntDateToDateTime(r.RevDT),
                                  r.AppBuck,
                                  BuckDesc = buckets.ContainsKey(r.AppBuck) ? buckets[r.AppBuck] : "",
                                  r.OpenBal,
                                  Events = r.AppEvent + r.EqualAdj,
                                  r.AppBlk,
                                  r.IntBal,
                                  r.IntFact,
                                  FactAbbr = FactAbbr(r.FactCD),
                                  r.NewInt,
                                  r.AppAmount,
                                  r.CloseBal,
                                  TranCode = 0,
                                  Comm = ""
                              };
                    dt = lh.LINQToDataTable(all);
                }

                // Comment rows are added only when section 1 produced rows, so comments alone
                // never make a report.
                if (dt.Rows.Count > 0 && _commentOn)
                {
                    // Only transcript rows with a non-blank trimmed comment are kept; a null
                    // comment counts as blank.
                    var comments = from t in ModuleTranscripts()
                                   let comment = t.IsCommentNull() ? "" : t.Comment.Trim()
                                   where comment.Length > 0
                                   orderby t.TxnDT, t.RefNo
                                   select new
                                   {
                                       Section = 2,
                                       Date = DataUtil.IntDateToDateTime(t.TxnDT),
                                       StartDate = DataUtil.IntDateToDateTime(t.TxnDT),
                                       RevDate = DataUtil.IntDateToDateTime(t.AdjDT),
                                       AppBuck = 0,
                                       BuckDesc = t.TranCD == 0 ? "" : t.TranCD.ToString() + " " + DataUtil.TranCodeFiter(t.TranCD).sDesc,
                                       OpenBal = 0d,
                                       Events = t.TxnAMT,
                                       AppBlk = 0d,
                                       IntBal = 0d,
                                       IntFact = 0d,
                                       FactAbbr = "",
                                       NewInt = 0d,
                                       AppAmount = 0d,
                                       CloseBal = 0d,
                                       TranCode = t.TranCD,
                                       Comm = comment
                                   };
                    // Merge lines the comment rows up with section 1 by column name, which is why
                    // both anonymous types declare the same names.
                    dt.Merge(lh.LINQToDataTable(comments));
                }
            }

            // Returning null signals PrepartData to report false; the message is shown here first.
            if (dt.Rows.Count == 0)
            {
                DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "There is no data available for the selected report.", "No Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            // The name is set after the merge so the final table is always named "1".
            dt.TableName = "1";
            return dt;
        }

        /// <summary>The module's transcript rows in the table of the screen that asked for the report.</summary>
        private IEnumerable<dsModule.TranscriptRow> ModuleTranscripts()
        {
            // The source table is chosen by the requester passed to the constructor.
            DataTable source;
            if (_rr == ReportRequester.QuickCalc)
                source = _IC.QuickCalc.QCTranscripts;
            else if (_rr == ReportRequester.EasyInterest)
                source = _IC.EasyInterestTrans.CalcTrans;
            else
                source = _IC.DMIModule.Transcript;
            // The cast requires the chosen table's rows to be dsModule.TranscriptRow instances;
            // any other row type throws when the sequence is enumerated.
            return source.Select("ModNo=" + _modNo.ToString()).Cast<dsModule.TranscriptRow>();
        }

        private string FactAbbr(int factCD)
        {
            // Codes 1 through 8 have abbreviations; any other code, including 0, gives an empty
            // string.
            switch (factCD)
            {
                case 1: return "Under";
                case 2: return "LCU";
                case 3: return "Over";
                case 4: return "GATT";
                case 5: return "Mot";
                case 6: return "Mot LCU";
                case 7: return "Susp";
                case 8: return "SGATT";
                default: return "";
            }
        }
    }
}
