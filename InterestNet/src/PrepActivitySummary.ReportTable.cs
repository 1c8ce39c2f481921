/*
 * Builds the detail table of the Activity Summary for one module. The module number, RunTo,
 * requester, caller and flags must be set on the instance before LoadReportTable runs. It first
 * chooses which result tables to copy from the netting and consolidation flags, then reads the
 * module's summary totals into fields. Finally it appends up to four sections of rows through
 * AddRow into one DataTable whose columns every section shares. The totals, _move and
 * _consolidateError stay on the instance after the call, and a null result means the "No Data"
 * message has already been shown.
 */
namespace InterestNet
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using InterestNetSingleton;
    using TypedDataSets;

    /// <summary>
    /// State and table builder of report 490 (Activity Summary) for one module. Totals come from
    /// the summary table the same way ComputeResults reads them: 901 is deficiency interest, 902
    /// overpayment interest, R computed and T transcript.
    /// </summary>
    public partial class PrepActivitySummary
    {
        private bool disposed = false;
        private IntNetAppObj _ind;
        private IntNetCtrls _IC;
        private ReportRequester _rr;
        private int _jurCD;
        private int _repNo;
        private int _modNo;
        private bool _nettingOn;
        private bool _consolidatedOn;
        private bool _consolidateError;
        private bool _commentsOn;
        /// <summary>
        /// Only its runtime type matters here: it decides which transcript table supplies the
        /// section 1 comments.
        /// </summary>
        private Control _caller;
        private DateTime _runTo;
        /// <summary>
        /// Turns on section 4, the per-period rate and factor rows.
        /// </summary>
        private bool _subFactors;
        /// <summary>
        /// These totals are filled from the module's summary row by LoadReportTable. When no row
        /// matches they keep their earlier values, which are zero on a new instance.
        /// </summary>
        private double _revUnder;
        private double _trnUnder;
        private double _defInt;
        private double _revOver;
        private double _trnOver;
        private double _ovrInt;
        private double _princ;
        private double _refund;
        private double _revTot;
        private double _trnTot;
        private DataTable _rptDet;
        /// <summary>
        /// Holds the netting moves copied from Moves9 or Moves10. It stays empty when netting is
        /// off, so section 3 then adds no rows.
        /// </summary>
        private RunCompsOut.Moves9DataTable _move;

        /// <summary>
        /// Section 1 lists the module's transactions, section 2 the interest activity per date and
        /// bucket, section 3 (netting) the moves with the module they cross-refer to, section 4
        /// (Detail) the rate and factor of each interest type per period. Rows dated after RunTo
        /// are left out. Returns null, after a message, when there is nothing to show.
        /// </summary>
        private DataTable LoadReportTable()
        {
            // These are working copies: Merge pulls in rows from whichever result set the flags
            // select, so the code below reads one set of tables in every mode.
            RunCompsOut.TranResDataTable tranRes = new RunCompsOut.TranResDataTable();
            RunCompsOut.TranTestDataTable tranTest = new RunCompsOut.TranTestDataTable();
            RunCompsOut.TranSumDataTable tranSum = new RunCompsOut.TranSumDataTable();
            _move = new RunCompsOut.Moves9DataTable();

            if (!_nettingOn)
            {
                tranRes.Merge(_IC.RunCompsOut.TranRes);
                tranTest.Merge(_IC.RunCompsOut.TranTest);
                // QuickCalc and EasyInterest reports take their totals from QSum instead of
                // TranSum.
                if (_rr == ReportRequester.QuickCalc || _rr == ReportRequester.EasyInterest)
                    tranSum.Merge(_IC.RunCompsOut.QSum);
                else
                    tranSum.Merge(_IC.RunCompsOut.TranSum);
            }
            else if (!_consolidatedOn)
            {
                tranRes.Merge(_IC.RunCompsOut.TranRes9);
                tranTest.Merge(_IC.RunCompsOut.TranTest9);
                tranSum.Merge(_IC.RunCompsOut.TranSum9);
                _move.Merge(_IC.RunCompsOut.Moves9);
            }
            else
            {
                // The consolidated summary takes its totals from TranSum9.
                tranRes.Merge(_IC.RunCompsOut.TranRes10);
                tranTest.Merge(_IC.RunCompsOut.TranTest10);
                tranSum.Merge(_IC.RunCompsOut.TranSum9);
                _move.Merge(_IC.RunCompsOut.Moves10);
                // With consolidation, any summary test row whose PassFail is neither "pass" nor
                // "xcon" sets the error flag, and the scan stops at the first such row.
                foreach (RunCompsPrimaryOut.SumTestOutRow srow in _IC.RunCompsPrimaryOut.SumTestOut)
                {
                    if (srow.PassFail != "pass" && srow.PassFail != "xcon")
                    {
                        _consolidateError = true;
                        break;
                    }
                }
            }

            // Only the first summary row of this module is read.
            foreach (RunCompsOut.TranSumRow srow in tranSum)
            {
                if (srow.ModNo != _modNo)
                    continue;
                _revUnder = srow.R901;
                _trnUnder = srow.T901;
                // For example, R901 150, T901 100, R902 20, T902 30 and ResNet 1000 give _defInt
                // 50 and _ovrInt -10. They also give _princ 1000 - 50 + 10 = 960, _revTot 170 and
                // _trnTot 130.
                _defInt = srow.R901 - srow.T901;
                _revOver = srow.R902;
                _trnOver = srow.T902;
                _ovrInt = srow.R902 - srow.T902;
                _refund = srow.ResNet;
                _princ = srow.ResNet - _defInt - _ovrInt;
                _revTot = srow.R901 + srow.R902;
                _trnTot = srow.T901 + srow.T902;
                break;
            }

            // A RunTo left unset (MinValue) limits nothing.
            int runTo = _runTo == DateTime.MinValue ? 99999999 : _runTo.Year * 10000 + _runTo.Month * 100 + _runTo.Day;

            // All four sections share these columns; a section leaves unused numbers at zero,
            // strings empty and dates null.
            DataTable dt = new DataTable("1");
            dt.Columns.Add("Section", typeof(int));
            dt.Columns.Add("Date", typeof(DateTime));
            dt.Columns.Add("RevDate", typeof(DateTime));
            dt.Columns.Add("ToDate", typeof(DateTime));
            dt.Columns.Add("Code", typeof(int));
            dt.Columns.Add("sDesc", typeof(string));
            dt.Columns.Add("Amount", typeof(double));
            dt.Columns.Add("IntBal", typeof(double));
            dt.Columns.Add("IntFact", typeof(double));
            dt.Columns.Add("NewInt", typeof(double));
            dt.Columns.Add("CloseBal", typeof(double));
            dt.Columns.Add("FactDesc", typeof(string));
            dt.Columns.Add("NoDays", typeof(int));
            dt.Columns.Add("XRef", typeof(string));
            dt.Columns.Add("Comm", typeof(string));
            dt.Columns.Add("RptLink", typeof(int));

            // Section 1: transactions, with their transcript comment when comments are on.
            DataTable txn = _caller is QuickCalcCtrl ? (DataTable)_IC.QuickCalc.QCTranscripts
                : _caller is EasyInterestTransCtrl ? (DataTable)_IC.EasyInterestTrans.CalcTrans
                : _IC.DMIModule.Transcript;
            // runTo is compared as a plain integer. A yyyymmdd value orders the same way as the
            // calendar, so "iDate<=runTo" drops rows dated after RunTo.
            foreach (DataRow r in tranTest.Select("ModNo=" + _modNo + " and iDate<=" + runTo, "iDate, TranCD"))
            {
                RunCompsOut.TranTestRow ttrow = (RunCompsOut.TranTestRow)r;
                string comm = "";
                if (_commentsOn)
                {
                    // The comment comes from the first transcript row with the same module and
                    // transaction number; with no match it stays empty.
                    DataRow[] trow = txn.Select("ModNo=" + _modNo + " and TxnNo=" + ttrow.TxnNo);
                    if (trow.Length > 0)
                        comm = ((dsModule.TranscriptRow)trow[0]).Comment;
                }
                // The transaction's interest revision date goes into RevDate, and a toDate of 0
                // leaves ToDate empty.
                AddRow(dt, 1, ttrow.iDate, ttrow.IntRvDT, 0, ttrow.TranCD, DataUtil.TranCodeFiter(ttrow.TranCD).sDesc,
                    ttrow.Amount, 0, 0, 0, 0, "", 0, "", comm);
            }

            // Section 2: interest activity of this module outside buckets 5000 and 5100, one row
            // per date, bucket and revision date.
            foreach (DataRow r in tranRes.Select("RunSet=" + _modNo + " and AppBuck not in (5000,5100) and iDate<=" + runTo, "iDate, AppBuck, RevDT"))
            {
                RunCompsOut.TranResRow trrow = (RunCompsOut.TranResRow)r;
                // A row is skipped only when IntBal, NewInt and CloseBal all compare equal to zero
                // through CompareDoubles.
                if (DataUtil.CompareDoubles(trrow.IntBal, 0d) && DataUtil.CompareDoubles(trrow.NewInt, 0d) && DataUtil.CompareDoubles(trrow.CloseBal, 0d))
                    continue;
                // A bucket missing from the static Bucket table gets an empty description instead
                // of failing.
                DataRow[] brow = _ind.StaticINData.Bucket.Select("BuckNo=" + trrow.AppBuck);
                // Amount is AppEvent plus EqualAdj for the row.
                AddRow(dt, 2, trrow.iDate, trrow.RevDT, 0, trrow.AppBuck, brow.Length == 0 ? "" : ((StaticINData.BucketRow)brow[0]).BuckDesc,
                    trrow.AppEvent + trrow.EqualAdj, trrow.IntBal, trrow.IntFact, trrow.NewInt, trrow.CloseBal,
                    SetFactCDnIntFact(trrow.FactCD, 1), 0, "", "");
            }

            // Section 3: netting moves of this module, each naming the module on its other leg.
            foreach (DataRow r in _move.Select("ModNo=" + _modNo + " and AdjDT<=" + runTo, "MoveID"))
            {
                RunCompsOut.Moves9Row mrow = (RunCompsOut.Moves9Row)r;
                // In this section AdjDT goes into Date and BlkDT into RevDate.
                AddRow(dt, 3, mrow.AdjDT, mrow.BlkDT, 0, mrow.TranCD, DataUtil.TranCodeFiter(mrow.TranCD).sDesc,
                    mrow.Amount, 0, 0, 0, 0, "", 0,
                    GetXRef((int)Math.Truncate(mrow.MoveID), mrow.MoveID - Math.Truncate(mrow.MoveID)), "");
            }

            // Section 4 (Detail): rate and factor of each interest type (fact codes 1 to 6) that
            // has a rate in the period.
            if (_subFactors)
            {
                // Factor periods of this run set starting on or before RunTo are taken in FromDT
                // order.
                foreach (DataRow r in _IC.RunCompsOut.TRFact.Select("RunSet=" + _modNo + " and FromDT<=" + runTo, "FromDT"))
                {
                    RunCompsOut.TRFactRow frow = (RunCompsOut.TRFactRow)r;
                    // These are parallel arrays: index k holds interest type k + 1.
                    double[] rates = { frow.Rate1, frow.Rate2, frow.Rate3, frow.Rate4, frow.Rate5, frow.Rate6 };
                    double[] facts = { frow.Fact1, frow.Fact2, frow.Fact3, frow.Fact4, frow.Fact5, frow.Fact6 };
                    for (int k = 0; k < 6; k++)
                    {
                        // A type with a zero rate adds no row. If only Rate3 is non-zero, the
                        // period yields a single row with code 3.
                        if (DataUtil.CompareDoubles(rates[k], 0d))
                            continue;
                        // In section 4 the Amount column carries the rate and IntFact the factor,
                        // while FromDT and ToDT fill Date and ToDate.
                        AddRow(dt, 4, frow.FromDT, 0, frow.ToDT, k + 1, "Rate" + SetFactCDnIntFact(k + 1, 3),
                            rates[k], 0, facts[k], 0, 0, SetFactCDnIntFact(k + 1, 1), frow.NoDays, "", "");
                    }
                }
            }

            // The caller receives null and must treat it as "no report"; the message has already
            // been shown.
            if (dt.Rows.Count == 0)
            {
                DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "There is no data available for the selected report.", "No Data",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            return dt;
        }

        private static void AddRow(DataTable dt, int section, int date, int revDate, int toDate, int code, string desc,
            double amount, double intBal, double intFact, double newInt, double closeBal, string factDesc, int noDays,
            string xref, string comm)
        {
            DataRow row = dt.NewRow();
            row["Section"] = section;
            // Dates are yyyymmdd integers; zero or less leaves the column empty.
            if (date > 0)
                row["Date"] = DataUtil.IntDateToDateTime(date);
            if (revDate > 0)
                row["RevDate"] = DataUtil.IntDateToDateTime(revDate);
            if (toDate > 0)
                row["ToDate"] = DataUtil.IntDateToDateTime(toDate);
            row["Code"] = code;
            row["sDesc"] = desc;
            row["Amount"] = amount;
            row["IntBal"] = intBal;
            row["IntFact"] = intFact;
            row["NewInt"] = newInt;
            row["CloseBal"] = closeBal;
            row["FactDesc"] = factDesc;
            row["NoDays"] = noDays;
            row["XRef"] = xref;
            row["Comm"] = comm;
            // RptLink is 1 on every row of every section.
            row["RptLink"] = 1;
            dt.Rows.Add(row);
        }
    }
}
