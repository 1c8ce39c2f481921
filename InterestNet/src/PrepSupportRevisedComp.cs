/*
 * Builds one report table for a module's interest support and revision view. It copies transaction
 * result, data and test rows from a source chosen by Caller, NettingOn and ConsolidateOn. Section
 * 2 rows come from result rows summed per date, bucket and revision date. Section 1 rows come from
 * test transactions, split by CompType into event, equalization and suspense lines, plus one total
 * row per date. Callers set ModNo, Caller, the flags and AccuracyRelatedReport first, then call
 * PrepartData, then read dtDet and ConsolidateError.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TypedDataSets;
using DataVdb;
using QUAMERACustomMessageBox;

namespace InterestNet
{
    public class PrepSupportRevisedComp : IDisposable
    {
        /// <summary>
        /// Keeps the controls object, which supplies the run output tables, transcripts and main
        /// form. It also takes the application singleton, whose static bucket, tran code and tran
        /// type tables are used as lookups.
        /// </summary>
        public PrepSupportRevisedComp(IntNetCtrls IC)
        {
            _IC = IC;
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
        }

        /// <summary>
        /// Guards Dispose(bool) so that repeated Dispose calls, or the finalizer running after one,
        /// only pass the check once.
        /// </summary>
        bool disposed = false;

        /// <summary>
        /// Suppressing finalization after an explicit Dispose keeps the finalizer from calling
        /// Dispose(false) later.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposing argument is not read. Both explicit disposal and finalization only flip
        /// the flag.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {

                disposed = true;
            }
        }

        /// <summary>
        /// Runs only when Dispose was never called, since Dispose suppresses finalization.
        /// </summary>
        ~PrepSupportRevisedComp()
        {
            Dispose(false);
        }

        #region Variables

        /// <summary>
        /// Holds the result of the last PrepartData call. It is null before the first call and
        /// after a call that found no rows.
        /// </summary>
        DataTable _rptDet;
        /// <summary>
        /// One value that filters two ways: RunSet on result and data rows, and ModNo on test rows
        /// and transcript rows.
        /// </summary>
        int _modNo;
        int _jurCD;
        /// <summary>
        /// These three tables are recreated on every LoadReportTable call, so rows never pile up
        /// across calls.
        /// </summary>
        private TypedDataSets.RunCompsOut.TranResDataTable _tranRes;
        private TypedDataSets.RunCompsOut.TranDataDataTable _tranData;
        private TypedDataSets.RunCompsOut.TranTestDataTable _tranTest;
        /// <summary>
        /// Read only when netting is off and Caller is an AccuracyRelatedParent. In that case it
        /// must be set before PrepartData, or the foreach loops over its tables fail.
        /// </summary>
        private TypedDataSets.AccuracyRelateReport _accRel;

        private readonly IntNetCtrls _IC;
        private readonly InterestNetSingleton.IntNetAppObj _ind;
        bool _lcu=false;
        bool _gatt = false;
        bool _nettingOn = false;
        bool _consolidateOn = false;
        /// <summary>
        /// Set to true in the consolidate branch when a summary test fails. Nothing in this class
        /// sets it back to false, so once true it stays true on later calls with the same instance.
        /// </summary>
        bool _consolidateError = false;
        /// <summary>
        /// Only the runtime type of this object is used. It picks the result source
        /// (AccuracyRelatedParent) and the transcript source (QuickCalcCtrl, EasyInterestTransCtrl,
        /// or the module transcript otherwise).
        /// </summary>
        object _caller=null;
        #endregion

        #region Properties

        public object Caller
        {
            get { return _caller;}
            set { _caller = value; }
        }


        public bool Lcu
        {
            get { return _lcu; }
            set { _lcu = value; }
        }

        public bool Gatt
        {
            get { return _gatt; }
            set { _gatt = value; }
        }
        public int ModNo
        {
            get { return _modNo; }
            set { _modNo = value; }
        }
        public int JurCD
        {
            get { return _jurCD; }
            set { _jurCD = value; }
        }
        public bool NettingOn
        {
            get { return _nettingOn; }
            set { _nettingOn = value; }
        }
        public bool ConsolidateOn
        {
            get { return _consolidateOn; }
            set { _consolidateOn = value; }
        }
        public TypedDataSets.AccuracyRelateReport AccuracyRelatedReport
        {
            get { return _accRel; }
            set { _accRel = value; }
        }
        /// <summary>
        /// Meaningful only after PrepartData has run with both NettingOn and ConsolidateOn true.
        /// </summary>
        public bool ConsolidateError
        {
            get { return _consolidateError; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the table built by the last PrepartData call. It is null if that call returned
        /// false.
        /// </summary>
        public DataTable dtDet
        {
            get { return _rptDet; }
        }
        /// <summary>
        /// Returns false when LoadReportTable returns null. That happens when the finished table
        /// has no rows, after a message box has already been shown to the user.
        /// </summary>
        public bool PrepartData()
        {
            _rptDet = LoadReportTable();
            return _rptDet != null;
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Runs as a pipeline. It loads the three source tables, aggregates result rows into
        /// section 2, and builds section 1 detail rows from test rows in three CompType groups. It
        /// then adds per-date total rows carrying suspense balances, converts everything into
        /// SupportRevFinal rows, and returns a copy with a link column.
        /// </summary>
        private DataTable LoadReportTable()
        {
            _tranRes = new RunCompsOut.TranResDataTable();
            _tranData = new RunCompsOut.TranDataDataTable();
            _tranTest = new RunCompsOut.TranTestDataTable();


            // Source choice works like this. With netting off, rows come from the accuracy-related
            // report or the standard run output. With netting on and consolidate off, they come
            // from the set suffixed 9. With netting on and consolidate on, they come from the set
            // suffixed 10.
            if (!NettingOn)
            {
                if (_caller is AccuracyRelatedParent)
                {
                    // Copies column by column because the report's pen_ tables use different
                    // column names than the RunCompsOut tables. Every field copied here feeds the
                    // grouping below.
                    foreach (AccuracyRelateReport.pen_tranresRow prow in _accRel.pen_tranres)
                    {
                        RunCompsOut.TranResRow trrrow = _tranRes.NewTranResRow();
                        trrrow.RunSet = prow.runset;
                        trrrow.AppBuck = prow.app_buck;
                        trrrow.iDate = prow.DATE;
                        trrrow.StartDT = prow.start_date;
                        trrrow.RevDT = prow.rev_date;
                        trrrow.OpenBal = prow.open_bal;
                        trrrow.AppEvent = prow.app_event;
                        trrrow.EqualAdj = prow.equal_adj;
                        trrrow.AppBlk = prow.app_blk;
                        trrrow.IntBal = prow.int_bal;
                        trrrow.IntFact = prow.int_fact;
                        trrrow.FactCD = prow.fact_code;
                        trrrow.NewInt = prow.new_int;
                        trrrow.AppAmount = prow.app_amount;
                        trrrow.CloseBal = prow.close_bal;
                        trrrow.CAppEvnt = prow.c_app_evnt;
                        trrrow.CAdjBal = prow.c_adj_bal;
                        trrrow.CAdjThrs = prow.c_adj_thrs;
                        trrrow.CPNEvnt = prow.c_p_n_evnt;
                        trrrow.CEqlAdj = prow.c_eql_adj;
                        trrrow.CAppBlk = prow.c_app_blk;
                        trrrow.CAppBlk2 = prow.c_app_blk2;
                        trrrow.Bal0 = prow.bal_0;
                        trrrow.Apply = prow.apply;
                        _tranRes.AddTranResRow(trrrow);
                    }
                    foreach (AccuracyRelateReport.pen_trandataRow prow in _accRel.pen_trandata)
                    {
                        RunCompsOut.TranDataRow trdrow = _tranData.NewTranDataRow();
                        trdrow.RunSet = prow.runset;
                        trdrow.IntDT = prow.int_date;
                        trdrow.Code = prow.CODE;
                        trdrow.Amount = prow.amount;
                        trdrow.CloseBal = prow.close_bal;
                        trdrow.RevDT = prow.rev_date;
                        _tranData.AddTranDataRow(trdrow);
                    }
                    foreach (AccuracyRelateReport.pen_trantestRow prow in _accRel.pen_trantest)
                    {
                        RunCompsOut.TranTestRow ttrow = _tranTest.NewTranTestRow();
                        ttrow.TxnNo = prow.rec_tran;
                        ttrow.ModNo = prow.MODULE;
                        ttrow.iDate = prow.DATE;
                        ttrow.TranType = prow.tran_type;
                        ttrow.TranCD = prow.tran_code;
                        ttrow.SpecCD = prow.spec_code;
                        ttrow.CompType = prow.comp_type;
                        ttrow.Amount = prow.amount;
                        ttrow.IntRvDT = prow.int_rv_dat;
                        _tranTest.AddTranTestRow(ttrow);
                    }
                }
                else
                {
                    // Merge copies the run output rows into these fresh tables. The filtering and
                    // grouping below therefore work on the local copies.
                    _tranRes.Merge(_IC.RunCompsOut.TranRes);
                    _tranData.Merge(_IC.RunCompsOut.TranData);
                    _tranTest.Merge(_IC.RunCompsOut.TranTest);
                }
            }
            else
            {
                if (_nettingOn && !_consolidateOn)
                {
                    _tranRes.Merge(_IC.RunCompsOut.TranRes9);
                    _tranData.Merge(_IC.RunCompsOut.TranData9);
                    _tranTest.Merge(_IC.RunCompsOut.TranTest9);
                }
                else
                {
                    // Reached only when both netting and consolidate are on, because the outer
                    // else already means netting is on.
                    _tranRes.Merge(_IC.RunCompsOut.TranRes10);
                    _tranData.Merge(_IC.RunCompsOut.TranData10);
                    _tranTest.Merge(_IC.RunCompsOut.TranTest10);

                    foreach (RunCompsPrimaryOut.SumTestOutRow srow in _IC.RunCompsPrimaryOut.SumTestOut)
                    {
                        // The string comparison is exact and case-sensitive. Any status other than
                        // "pass" or "xcon" marks an error, and the scan stops at the first such
                        // row.
                        if (srow.PassFail != "pass" && srow.PassFail != "xcon")
                        {
                            _consolidateError = true;
                            break;
                        }

                    }
                }
            }


            // Receives both the section 2 bucket rows and the section 1 transaction rows. It is
            // the table whose copy is returned.
            TypedDataSets.AnalyzeReportsData.SupportRevFinalDataTable prepa1 = new AnalyzeReportsData.SupportRevFinalDataTable();

            // Keeps result rows of this module, outside buckets 5000 and 5100, where at least one
            // of eight amounts is non-zero by DataUtil.CompareDoubles. It then groups them by
            // date, bucket and revision date. Amounts are summed, while start date, factor and
            // factor code take the group maximum. For example, two rows in one group with OpenBal
            // 100 and 50 give OpnBal 150.
            var groupedTranRes = (from trrow in _tranRes
                          where trrow.RunSet == _modNo && (!InList(trrow.AppBuck, new int[] { 5000, 5100 }) && (!DataUtil.CompareDoubles(trrow.OpenBal, 0d)              //IER-116
                                  || !DataUtil.CompareDoubles(trrow.AppEvent, 0d)
                                  || !DataUtil.CompareDoubles(trrow.EqualAdj, 0d)
                                  || !DataUtil.CompareDoubles(trrow.AppBlk, 0d)
                                  || !DataUtil.CompareDoubles(trrow.IntBal, 0d)
                                  || !DataUtil.CompareDoubles(trrow.NewInt, 0d)
                                  || !DataUtil.CompareDoubles(trrow.AppAmount, 0d)
                                  || !DataUtil.CompareDoubles(trrow.CloseBal, 0d)))
                          group trrow by new { trrow.iDate, trrow.AppBuck, trrow.RevDT } into grp
                          let MaxRund = grp.Max(g => g.RunSet)
                          let StrDt = grp.Max(g => g.StartDT)
                          let OpnBal = grp.Sum(g => g.OpenBal)
                          let cpnevnt = grp.Sum(g => g.CPNEvnt)
                          let eqladj = grp.Sum(g => g.EqualAdj)
                          let appblk = grp.Sum(g => g.AppBlk)
                          let intbal = grp.Sum(g => g.IntBal)
                          let intfct = grp.Max(g => g.IntFact)
                          let fctcd = grp.Max(g => g.FactCD)
                          let nwint = grp.Sum(g => g.NewInt)
                          let appamt = grp.Sum(g => g.AppAmount)
                          let clsbal = grp.Sum(g => g.CloseBal)
                          let CAppEv = grp.Sum(g => g.CAppEvnt)
                          let Cajbal = grp.Sum(g => g.CAdjBal)
                          let CadjTh = grp.Sum(g => g.CAdjThrs)
                          let AppEvnt = grp.Sum(g => g.AppEvent)
                          let CeqlAdj = grp.Sum(g => g.CEqlAdj)
                          let Cappblk = grp.Sum(g => g.CAppBlk)
                          let bal_0 = grp.Sum(g => g.Bal0)
                          let Apply = grp.Sum(g => g.Apply)
                          orderby grp.Key.iDate, grp.Key.AppBuck, grp.Key.RevDT
                          select new {
                              MaxRund,
                              grp.Key.AppBuck,
                              grp.Key.iDate,
                              StrDt,
                              grp.Key.RevDT,
                              OpnBal,
                              cpnevnt,
                              eqladj,
                              appblk,
                              intbal,
                              intfct,
                              fctcd,
                              nwint,
                              appamt,
                              clsbal,
                              CAppEv,
                              Cajbal,
                              CadjTh,
                              AppEvnt,
                              CeqlAdj,
                              Cappblk,
                              bal_0,
                              Apply });

            // Works as an inner join with the Bucket table, so groups whose bucket number is not
            // in it are dropped. It keeps a group only if its new balance (OpnBal + AppEvnt +
            // eqladj), interest balance, new interest or close balance lies outside ±0.01. For
            // example, OpnBal 100, AppEvnt -100 and eqladj 0.005 give newBal 0.005, which alone
            // does not keep the row.
            var forReport = (from rqrow in groupedTranRes
                             from bktrow in _ind.StaticINData.Bucket
                             where rqrow.AppBuck == bktrow.BuckNo && (rqrow.OpnBal + rqrow.AppEvnt + rqrow.eqladj < -0.01 || rqrow.OpnBal + rqrow.AppEvnt + rqrow.eqladj > 0.01 ||
             rqrow.intbal < -0.01 || rqrow.intbal > 0.01 || rqrow.nwint < -0.01 || rqrow.nwint > 0.01 || rqrow.clsbal < -0.01 || rqrow.clsbal > 0.01)
                             orderby rqrow.StrDt, rqrow.RevDT, rqrow.AppBuck
                             select new
                             {
                                 // Bucket rows are fixed to section 2 with zero event,
                                 // equalization and suspense columns. Those columns are filled
                                 // only on the section 1 rows built later.
                                 rqrow.iDate,
                                 rqrow.StrDt,
                                 rqrow.RevDT,
                                 rqrow.AppBuck,
                                 bktrow.BuckDesc,
                                 newBal = rqrow.OpnBal + rqrow.AppEvnt + rqrow.eqladj,
                                 rqrow.appblk,
                                 rqrow.intbal,
                                 rqrow.nwint,
                                 rqrow.clsbal,
                                 newevent = 0d,
                                 equal = 0d,
                                 suspover = 0d,
                                 suspunder = 0d,
                                 section = 2,
                                 subsort = 1,
                                 com = "",
                                 fact_abbr = FactAbbr(rqrow.fctcd),
                                 supersort = 1
                             }).ToList();

            // Integer dates of zero or less are left unset, so those date columns stay null
            // instead of being converted.
            foreach (var bb in forReport)
            {
                TypedDataSets.AnalyzeReportsData.SupportRevFinalRow prow = prepa1.NewSupportRevFinalRow();

                if (bb.iDate > 0)
                    prow.Date = DataUtil.IntDateToDateTime(bb.iDate);
                if (bb.StrDt > 0)
                    prow.StartDate = DataUtil.IntDateToDateTime(bb.StrDt);
                if (bb.RevDT > 0)
                    prow.RevDate = DataUtil.IntDateToDateTime(bb.RevDT);
                prow.AppBuck = bb.AppBuck;
                prow.BuckDesc = bb.BuckDesc;
                prow.NewBal = bb.newBal;
                prow.AppBlk = bb.appblk;
                prow.IntBal = bb.intbal;
                prow.newInt = bb.nwint;
                prow.CloseBal = bb.clsbal;
                prow.newEvent = bb.newevent;
                prow.equalamt = bb.equal;
                prow.SuspOver = bb.suspover;
                prow.SuspUndr = bb.suspunder;
                prow.Section = bb.section;
                prow.subSort = bb.subsort;
                prow.Comm = bb.com;
                prow.FactAbbr = bb.fact_abbr;
                prow.superSort = bb.supersort;
                prepa1.AddSupportRevFinalRow(prow);
            }

            // workqry collects section 1 detail rows, and workqry2 collects one total row per
            // date. The two comm and description tables hold materialized copies of the lazy
            // queries below.
            TypedDataSets.AnalyzeReportsData.SupportLeftDataTable workqry =
                new AnalyzeReportsData.SupportLeftDataTable();
            TypedDataSets.AnalyzeReportsData.SupportLeftDataTable workqry2 =
                new AnalyzeReportsData.SupportLeftDataTable();
            TypedDataSets.AnalyzeReportsData.commQryDataTable _commQry =
                new AnalyzeReportsData.commQryDataTable();
            TypedDataSets.AnalyzeReportsData.txndescDataTable _txndesc =
                new AnalyzeReportsData.txndescDataTable();
            TypedDataSets.dsModule.TranscriptDataTable _txn =
                new dsModule.TranscriptDataTable();
            // Transcript rows for this module are copied into _txn from the caller's own store.
            // The cast assumes each source table holds dsModule Transcript rows.
            if (_caller is QuickCalcCtrl)
            {
                foreach (DataRow r in _IC.QuickCalc.QCTranscripts.Select("ModNo=" + _modNo.ToString()))
                {
                    TypedDataSets.dsModule.TranscriptRow ttrow = (TypedDataSets.dsModule.TranscriptRow)r;
                    _txn.ImportRow(ttrow);
                }
            }
            else if (_caller is EasyInterestTransCtrl)
            {
                foreach (DataRow r in _IC.EasyInterestTrans.CalcTrans.Select("ModNo=" + _modNo.ToString()))
                {
                    TypedDataSets.dsModule.TranscriptRow ttrow = (TypedDataSets.dsModule.TranscriptRow)r;
                    _txn.ImportRow(ttrow);
                }
            }
            else
            {
                foreach (DataRow r in _IC.DMIModule.Transcript.Select("ModNo=" + _modNo.ToString()))
                {
                    TypedDataSets.dsModule.TranscriptRow ttrow = (TypedDataSets.dsModule.TranscriptRow)r;
                    _txn.ImportRow(ttrow);
                }
            }

            // Left-joins test rows to transcripts on module and transaction number. The comment is
            // set to the first five characters only when the full comment is longer than five
            // characters, starts with "[" and has "]" as its fifth character. For example, "[ABC]
            // paid" gives "[ABC]". A bare "[ABC]" gives an empty string, and so does a missing
            // transcript.
            var commQry = (from ttrow in _tranTest
                           where ttrow.ModNo == _modNo
                           join txnrow in _txn
                           on new { ttrow.ModNo, ttrow.TxnNo }
                           equals new { txnrow.ModNo, txnrow.TxnNo }
                           into outerj
                           from txnrow in outerj.DefaultIfEmpty()
                           orderby ttrow.ModNo, ttrow.TxnNo
                           select new
                           {
                               ttrow.ModNo,
                               ttrow.TxnNo,
                               comment = (txnrow == null) ? "" : ((txnrow.Comment.Length > 5) && (txnrow.Comment.Substring(0, 1) == "[") && (txnrow.Comment.Substring(4, 1) == "]")) ? txnrow.Comment.Substring(0, 5) : ""
                           }).Distinct();
            // The query is lazy, and Count runs it once. The conversion and merge happen only when
            // it yields rows.
            if (commQry.Count() > 0)
            {
                using (LinqHelper Query = new LinqHelper())
                {
                    _commQry.Merge(Query.LINQToDataTable(commQry));
                }
            }

            // Left-joins test rows to the static tran code table, so a code with no match gets an
            // empty description.
            var txndesc = (from ttrow in _tranTest
                           where ttrow.ModNo == _modNo
                           join tcrow in _ind.StaticINData.TranCode
                           on ttrow.TranCD equals tcrow.TranCD
                           into outerj
                           from tcrow in outerj.DefaultIfEmpty()
                           select new
                           {
                               ttrow.ModNo,
                               ttrow.TxnNo,
                               sDesc = (tcrow == null) ? "" : tcrow.sDesc
                           }).Distinct();

            if (txndesc.Count() > 0)
            {
                using (LinqHelper Query = new LinqHelper())
                {
                    _txndesc.Merge(Query.LINQToDataTable(txndesc));
                }
            }
            // Takes the CompType values outside both 30–33 and the four ranges. These rows carry
            // their Amount as newEvent with SubSort 1. The inner joins against the materialized
            // description and comment tables mean a test row needs an entry in both to appear.
            var addTestItems = (from ttrow in _tranTest
                                where ttrow.ModNo == _modNo
                                join tdrow in _txndesc
                                on new { ttrow.ModNo, ttrow.TxnNo }
                                equals new { tdrow.ModNo, tdrow.TxnNo }
                                where
                                (!new[] { 30, 31, 32, 33 }.Contains(ttrow.CompType)) && //IER-354    #1
                                !DataUtil.Between(ttrow.CompType, 301, 305) &&
                                !DataUtil.Between(ttrow.CompType, 311, 313) &&
                                !DataUtil.Between(ttrow.CompType, 321, 348) &&
                                !DataUtil.Between(ttrow.CompType, 351, 356)
                                join crow in _commQry
                                on new { ttrow.ModNo, ttrow.TxnNo }
                                equals new { crow.ModNo, crow.TxnNo }
                                orderby ttrow.iDate, ttrow.TranCD
                                select new {
                                    Date = ttrow.iDate,
                                    tdrow.sDesc,
                                    RevDate = ttrow.IntRvDT,
                                    newEvent = ttrow.Amount,
                                    EqualAmt = 0.0,
                                    SuspOver = 0.0,
                                    SuspUnder = 0.0,
                                    TranCode = ttrow.TranCD, Section = 1, SubSort = 1,
                                    Comm = crow.comment
                                });

            if (addTestItems.Count() > 0)
            {
                using (LinqHelper Query = new LinqHelper())
                {
                    workqry.Merge(Query.LINQToDataTable(addTestItems));
                }
            }

            // Takes the CompType values inside the four ranges. These rows carry their Amount as
            // EqualAmt with SubSort 2. This query joins against the lazy txndesc and commQry
            // queries, not the materialized tables, so both are evaluated again here.
            var subLcuIntDecr = (from ttrow in _tranTest
                                 where ttrow.ModNo == _modNo
                                 join tdrow in txndesc
                                 on new { ttrow.ModNo, ttrow.TxnNo }
                                 equals new { tdrow.ModNo, tdrow.TxnNo }
                                 where DataUtil.Between(ttrow.CompType, 301, 305) ||
                                 DataUtil.Between(ttrow.CompType, 311, 313) ||
                                 DataUtil.Between(ttrow.CompType, 321, 348) ||
                                 DataUtil.Between(ttrow.CompType, 351, 356) //IER-354 #2
                                 join crow in commQry
                                 on new { ttrow.ModNo, ttrow.TxnNo }
                                 equals new { crow.ModNo, crow.TxnNo }

                                 orderby ttrow.iDate, ttrow.IntRvDT, ttrow.TranCD
                                 select new
                                 {
                                     Date = ttrow.iDate,
                                     tdrow.sDesc,
                                     RevDate = ttrow.IntRvDT,
                                     newEvent = 0.0,
                                     EqualAmt = ttrow.Amount,
                                     SuspOver = 0.0,
                                     SuspUnder = 0.0,
                                     TranCode = ttrow.TranCD,
                                     Section = 1,
                                     SubSort = 2,
                                     Comm = crow.comment

                                 });
            if (subLcuIntDecr.Count() > 0)
            {
                using (LinqHelper Query = new LinqHelper())
                {
                    workqry.Merge(Query.LINQToDataTable(subLcuIntDecr));
                }
            }

            // Takes CompType 30–33, with an inner join that also requires a matching static tran
            // type. CompType 31 and 33 send Amount to SuspOver, and 30 and 32 send it to
            // SuspUnder. For example, CompType 31 with Amount 25 gives SuspOver 25 and SuspUnder
            // 0. RevDate is fixed at 0 with SubSort 3.
            var subLcuInt = (from ttrow in _tranTest
                             where ttrow.ModNo == _modNo
                             join tdrow in txndesc
                             on new { ttrow.ModNo, ttrow.TxnNo }
                             equals new { tdrow.ModNo, tdrow.TxnNo }
                             join trtrow in _ind.StaticINData.TranType
                             on ttrow.TranType equals trtrow.TranType
                             where
                             InList(ttrow.CompType, new int[] { 30, 31, 32, 33 })
                             join crow in commQry
                             on new { ttrow.ModNo, ttrow.TxnNo }
                                 equals new { crow.ModNo, crow.TxnNo }
                             orderby ttrow.iDate, ttrow.TranCD
                             select new
                             {
                                 Date = ttrow.iDate,
                                 tdrow.sDesc,
                                 RevDate = 0,
                                 newEvent = 0.0,
                                 EqualAmt = 0.0,
                                 SuspOver = (!InList(ttrow.CompType, new int[] { 31, 33 }) ? 0.0 : ttrow.Amount),
                                 SuspUnder = (!InList(ttrow.CompType, new int[] { 31, 33 }) ? ttrow.Amount : 0.0),
                                 TranCode = ttrow.TranCD,
                                 Section = 1,
                                 SubSort = 3,
                                 Comm = crow.comment
                             });

            if (subLcuInt.Count() > 0)
            {
                using (LinqHelper Query = new LinqHelper())
                {
                    workqry.Merge(Query.LINQToDataTable(subLcuInt));
                }
            }

            // Commits the merged rows before workqry is read for grouping.
            workqry.AcceptChanges();

            // Totals newEvent and EqualAmt per date across all detail rows. Suspense rows add zero
            // to both. For example, one date with events 100 and 50 and an equalization of -20
            // gives a total row with 150 and -20. The 99999 TranCode and SubSort set these rows
            // apart from transaction rows, and TranCode later becomes AppBuck.
            var equalAmount = (from qry in workqry
                               group qry by new { qry.Date } into grp
                               let newAmt = grp.Sum(g => g.newEvent)
                               let equAmt = grp.Sum(g => g.EqualAmt)
                               orderby grp.Key.Date
                               select new
                               {
                                   grp.Key.Date,
                                   sDesc = "",
                                   RevDate = 0,
                                   newEvent = newAmt,
                                   EqualAmt = equAmt,
                                   SuspOver = 0.0,
                                   SuspUnder = 0.0,
                                   TranCode = 99999,
                                   Section = 1,
                                   SubSort = 99999,
                                   Comm = ""
                               });

            if (equalAmount.Count() > 0)
            {
                using (LinqHelper Query = new LinqHelper())
                {
                    workqry2.Merge(Query.LINQToDataTable(equalAmount));
                }
            }


            // Sums close balances of this module's data rows with codes 30–33 per interest date.
            // Codes 31 and 33 go to SuspOver, and 30 and 32 go to SuspUnder. For example, codes 31
            // at 40 and 30 at 10 on one date give 40 over and 10 under.
            var suspeds = from trrow in _tranData
                          where trrow.RunSet == _modNo && new[] { 30, 31, 32, 33 }.Contains(trrow.Code)
                          group trrow by new { trrow.IntDT } into grp
                          let suspover = grp.Sum(g => new[] { 31, 33 }.Contains(g.Code) ? g.CloseBal : 0.0)
                          let suspunder = grp.Sum(g => new[] { 30, 32 }.Contains(g.Code) ? g.CloseBal : 0.0)
                          orderby grp.Key.IntDT
                          select new { grp.Key.IntDT, SuspOver = suspover, SuspUnder = suspunder };

            workqry2.AcceptChanges();

            // If a total row already exists for the date, its suspense values are overwritten.
            // Otherwise a new total row is added holding only the date, the suspense values and
            // the 99999 markers, with its other columns left null.
            foreach (var x in suspeds)
            {
                if (workqry2.Select("Date=" + x.IntDT.ToString()).Length > 0)
                {
                    TypedDataSets.AnalyzeReportsData.SupportLeftRow prow =
                        (TypedDataSets.AnalyzeReportsData.SupportLeftRow)
                        workqry2.Select("Date=" + x.IntDT.ToString())[0];
                    prow.SuspOver = x.SuspOver;
                    prow.SuspUnder = x.SuspUnder;
                }
                else
                {
                    TypedDataSets.AnalyzeReportsData.SupportLeftRow prow = workqry2.NewSupportLeftRow();
                    prow.Date = x.IntDT;
                    prow.SuspOver = x.SuspOver;
                    prow.SuspUnder = x.SuspUnder;
                    prow.TranCode = 99999;
                    prow.Section = 1;
                    prow.SubSort = 99999;
                    workqry2.AddSupportLeftRow(prow);
                }
            }

            workqry2.AcceptChanges();
            // Puts the per-date total rows into the same table as the detail rows, so one loop
            // converts both.
            workqry.Merge(workqry2);
            // Converts each section 1 row into the final layout. The transaction date fills both
            // Date and StartDate, TranCode goes into AppBuck and the description into BuckDesc,
            // and the balance columns are zeroed. The null checks matter because total rows built
            // from suspense data alone leave several columns null.
            foreach (TypedDataSets.AnalyzeReportsData.SupportLeftRow prow in workqry)
            {
                TypedDataSets.AnalyzeReportsData.SupportRevFinalRow prow1 = prepa1.NewSupportRevFinalRow();
                if (prow.Date > 0)
                    prow1.Date = DataUtil.IntDateToDateTime(prow.Date);
                if (prow.Date > 0)
                    prow1.StartDate = DataUtil.IntDateToDateTime(prow.Date);
                if (!prow.IsRevDateNull() && prow.RevDate > 0)
                    prow1.RevDate = DataUtil.IntDateToDateTime(prow.RevDate);
                if (!prow.IsTranCodeNull())
                    prow1.AppBuck = prow.TranCode;
                if (!prow.IssDescNull())
                    prow1.BuckDesc = prow.sDesc;
                prow1.NewBal = 0;
                prow1.AppBlk = 0;
                prow1.IntBal = 0;
                prow1.newInt = 0;
                prow1.CloseBal = 0;
                if (!prow.IsnewEventNull())
                    prow1.newEvent = prow.newEvent;
                if (!prow.IsEqualAmtNull())
                    prow1.equalamt = prow.EqualAmt;
                if (!prow.IsSuspOverNull())
                    prow1.SuspOver = prow.SuspOver;
                if (!prow.IsSuspUnderNull())
                    prow1.SuspUndr = prow.SuspUnder;
                if (!prow.IsSectionNull())
                    prow1.Section = prow.Section;
                if (!prow.IsSubSortNull())
                    prow1.subSort = prow.SubSort;
                if (!prow.IsCommNull())
                    prow1.Comm = prow.Comm;
                prow1.FactAbbr = "";
                prow1.superSort = 1;
                prepa1.AddSupportRevFinalRow(prow1);
            }

            prepa1.AcceptChanges();
            // The copy is renamed "1" and gets an RptLink column set to 1 on every row. That gives
            // the returned table a fixed name and link value independent of prepa1.
            DataTable dt = prepa1.Copy();
            dt.TableName = "1";
            dt.Columns.Add("RptLink", typeof(Int32));
            foreach (DataRow dr in dt.Rows)
                dr["RptLink"] = 1;

            // The empty check happens after all processing. The user is warned with the main form
            // as owner, and null is returned, which makes PrepartData return false.
            if (dt.Rows.Count == 0)
            {
                QUAMERACustomMessageBox.QUAMERAMessageBox.Show(_IC.MainFrm, "There is no data available for the selected report.", "No Data", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return null;
            }

            return dt;
        }
        /// <summary>
        /// Wraps Contains so the query filters can test CompType or bucket membership against a
        /// fixed set.
        /// </summary>
        private bool InList(int item, int[] list)
        {
            return list.Contains(item);
        }
        /// <summary>
        /// Maps factor codes 1 through 8 to short labels, and any other code to an empty string.
        /// The labels keep their trailing spaces, which end up in the FactAbbr column.
        /// </summary>
        private string FactAbbr(int factCD)
        {

            switch (factCD)
            {
                case 1:
                    return "Under  ";
                case 2:
                    return "LCU  ";
                case 3:
                    return "Over  ";
                case 4:
                    return "GATT  ";
                case 5:
                    return "Mot  ";
                case 6:
                    return "Mot LCU ";
                case 7:
                    return "Susp  ";
                case 8:
                    return "SGATT  ";
                default:
                    return "";
            }

        }
        #endregion
    }
}
