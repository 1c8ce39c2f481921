/*
 * Validates the penalty inputs, builds the computation input set, runs the penalty computation
 * engine and totals its output rows into a results data set. A caller sets the properties declared
 * on this class and then calls RunComps, which runs CheckData, then loadPenaltyIn.LoadPenCompIn,
 * then PenaltyCompCSharpToC.RunComps, then LoadResults, and stops at the first nonzero status.
 * Each nonzero status is passed to PenaltyErrors, which turns the code into a message box.
 * _success carries the status between these steps and is also the public Success value. CheckData
 * changes shared state as it runs: it raises _retduedate and clears dates on rows of the
 * _IC.DMIPenFTFP tables. On success the input and output sets are published on _IC, and on a
 * failed computation those properties are set to null.
 */
namespace InterestNet {
    using System;
    using System.Data;
    using System.Windows.Forms;
    using System.Collections;
    using System.Linq;
    using System.Collections.Generic;
    using InterestNetSingleton;

    public sealed partial class ComputePenaltyResults : System.IDisposable {
        /// <summary>
        /// Every exit path leaves _success readable through Success. It is -1 after a validation or
        /// load failure, the engine's nonzero code after a failed computation, and 0 when the new
        /// sets have been stored on _IC. alDevelopmentTables is only tested for null, and only to
        /// decide whether the progress form is shown.
        /// </summary>
        public void RunComps(ref ArrayList alDevelopmentTables, bool showProgressForm) {
            // Fresh empty sets are placed on _IC first. An early return after CheckData or
            // LoadPenCompIn therefore leaves these empty sets there, not the sets from an earlier
            // run.
            _IC.CompPenIn = new TypedDataSets.PenaltyCompIn();
            _IC.CompPenOut = new TypedDataSets.PenaltyCompOut();

            // The array is passed to the engine as it is created, with all 100 entries at their
            // default of zero.
            int[] IntListToC = new int[100];

            // CheckData runs before any progress form or computation object is created, so invalid
            // input costs only the message box.
            _success = this.CheckData();
            if (_success != 0) {
                this.PenaltyErrors(_success);
                // The specific code has already been reported, so callers only see -1 here.
                _success = -1;
                return;
            }

            CalcStatus calcStat;
            // The status form is given the main form's bounds. It is created on every run because
            // the progress delegate below is bound to it, even when the form is never shown.
            calcStat = new CalcStatus(_IC.MainFrm.Top, _IC.MainFrm.Left, _IC.MainFrm.Height, _IC.MainFrm.Width);

            // The form is shown only when there are no development tables and the caller asked for
            // progress.
            if (alDevelopmentTables == null) {
                if (showProgressForm) {
                    calcStat.Show();
                    calcStat.launchPrepScreen("Computations Running....Please Wait", false);
                }
            }
            InterestNet.PenaltyCompCSharpToC.ProgressCallbackDelegate Prog;

            // The engine reports progress through this handler on calcStat, whether or not the
            // form is visible.
            Prog = calcStat.ReportProgressEventHandler;

            // Any input set from an earlier run on this instance is disposed and replaced, so each
            // run starts from an empty PenaltyCompIn holding a merged copy of the RunPen rows.
            if (_lvcompIn != null) {
                _lvcompIn.Dispose();
            }
            _lvcompIn = null;
            _lvcompIn = new TypedDataSets.PenaltyCompIn();
            _lvcompIn.RunPen.Merge(_runPen);
            // Every input property of this instance is copied onto the loader before LoadPenCompIn
            // fills _lvcompIn. _retduedate here is the value after CheckData has raised it to the
            // latest penalty due date.
            using (InterestNet.loadPenaltyIn funclbl = new loadPenaltyIn(ref _IC)) {
                funclbl.ModNo = _modNo;
                // IntCompText is cleared before the load and read back afterwards at 248, so
                // InterestComponant reflects only what this load set.
                funclbl.IntCompText = false;
                funclbl.RetDueDate = _retduedate;
                funclbl.CalcNos = _calcNos;
                funclbl.PenaltySummary = _penaltySummary;
                funclbl.dtFTDCalcs = _dtFTDCalcs;
                funclbl.dtFTDCredits = _dtCreditsGrid;
                funclbl.dtFTDDesg = _dtFTDDesg;
                funclbl.dtFTDMakeupDates = _dtMakeupDates;
                funclbl.dtFTDNotice = _dtFTDNotice;
                funclbl.dtFTDROFT = _dtROFTGrid;
                funclbl.PeriodEndFTD = _periodEndFTD;
                funclbl.FTDOptimize = _ftdOptimize;
                funclbl.RunToFTD = _runToFTD;
                funclbl.ShortType = _shortType;
                funclbl.ExpectedEarlyTerm = _expectedEarlyTerm;

                // 0 means the input set was filled. Any other value is reported and turned into
                // -1, and the loader is still disposed by the using block.
                _success = funclbl.LoadPenCompIn(ref _lvcompIn);
                this.InterestComponant = funclbl.IntCompText;
                if (_success != 0) {
                    this.PenaltyErrors(_success);
                    _success = -1;
                    return;
                }
            }

            //Compute
            if (_success == 0) {
                if (_compOut != null) {
                    _compOut.Dispose();
                }
                _compOut = null;
                // The engine writes into a new output set. The set from an earlier run is disposed
                // first.
                _compOut = new TypedDataSets.PenaltyCompOut();

                using (InterestNet.PenaltyCompCSharpToC comp = new PenaltyCompCSharpToC()) {
                    // The trailing 0 and IntListToC are passed through unchanged. The engine's
                    // return value becomes _success directly, so a nonzero value here is not
                    // mapped to -1.
                    _success = comp.RunComps(_lvcompIn, IntListToC, Prog, _compOut, 0);
                }

                // The status form is disposed once the engine returns, before the results are
                // loaded.
                calcStat.Dispose();
                if (_success == 0) {
                    // Any exception from LoadResults is discarded. _success stays 0, so the sets
                    // are still published, while CalcResults may hold only the tables filled
                    // before the exception.
                    try {
                        this.LoadResults();
                    } catch {
                    }
                }
            }

            // A nonzero engine code reaches PenaltyErrors outside the 100–299 ranges and is shown
            // as a computation error with the code in the text.
            if (_success != 0) {
                this.PenaltyErrors(_success);
                _IC.CompPenIn = null;
                _IC.CompPenOut = null;
                return;
            }

            // Only here, after a successful computation, do the input and output sets used by this
            // run replace the empty sets placed on _IC at the start.
            _IC.CompPenIn = _lvcompIn;
            _IC.CompPenOut = _compOut;
        }

        /// <summary>
        /// Rebuilds _calcResults from _compOut.pen_res in three tables. PenaltyResults gets one row
        /// of totals for seven fixed pencodes. FtpA3results gets one row per distinct pnum with
        /// pencode 100003. FraudAccResults gets one row per distinct (pencode, pnum) pair with
        /// pencode between 102001 and 103005.
        /// </summary>
        private void LoadResults() {
            _calcResults = new TypedDataSets.PenaltyCalcResults();
            //Load Calc Results Values
            TypedDataSets.PenaltyCalcResults.PenaltyResultsRow resRow;
            // All seven totals start at zero, so a pencode with no rows in pen_res gives 0 rather
            // than a null column.
            resRow = _calcResults.PenaltyResults.NewPenaltyResultsRow();
            resRow.ftf_a1_res = 0;
            resRow.ftp_a2_res = 0;
            resRow.p101001_res = 0;
            resRow.p101002_res = 0;
            resRow.p104001_res = 0;
            resRow.p104002_res = 0;
            resRow.p104003_res = 0;

            // Each loop sums pen_amt over every row with one pencode, whatever its pnum. For
            // example, rows of 10.0 and 2.5 with pencode 100001 give ftf_a1_res = 12.5.
            foreach (TypedDataSets.PenaltyCompOut.pen_resRow prow in _compOut.pen_res.Select("pencode = 100001")) {
                resRow.ftf_a1_res += prow.pen_amt;
            }

            foreach (TypedDataSets.PenaltyCompOut.pen_resRow prow in _compOut.pen_res.Select("pencode = 100002")) {
                resRow.ftp_a2_res += prow.pen_amt;
            }

            foreach (TypedDataSets.PenaltyCompOut.pen_resRow prow in _compOut.pen_res.Select("pencode = 101001")) {
                resRow.p101001_res += prow.pen_amt;
            }

            foreach (TypedDataSets.PenaltyCompOut.pen_resRow prow in _compOut.pen_res.Select("pencode = 101002")) {
                resRow.p101002_res += prow.pen_amt;
            }

            foreach (TypedDataSets.PenaltyCompOut.pen_resRow prow in _compOut.pen_res.Select("pencode = 104001")) {
                resRow.p104001_res += prow.pen_amt;
            }

            foreach (TypedDataSets.PenaltyCompOut.pen_resRow prow in _compOut.pen_res.Select("pencode = 104002")) {
                resRow.p104002_res += prow.pen_amt;
            }

            foreach (TypedDataSets.PenaltyCompOut.pen_resRow prow in _compOut.pen_res.Select("pencode = 104003")) {
                resRow.p104003_res += prow.pen_amt;
            }

            // The summary row is added only after all seven sums are complete, so PenaltyResults
            // always holds exactly one row.
            _calcResults.PenaltyResults.AddPenaltyResultsRow(resRow);

            // The first pass collects each pnum once, in order of first appearance. The second
            // pass sums per pnum. For rows (100003, pnum 2, 5.0), (100003, 2, 3.0) and (100003, 4,
            // 1.0), the list is [2, 4] and the rows added are (2, 8.0) and (4, 1.0).
            List<int> lstA3 = new List<int>();
            foreach (TypedDataSets.PenaltyCompOut.pen_resRow prow in _compOut.pen_res) {
                if (prow.pencode == 100003 && !lstA3.Contains(prow.pnum)) {
                    lstA3.Add(prow.pnum);
                }
            }
            {
                // amt is reset for each pnum, so the sums never carry over between FtpA3results
                // rows.
                double amt = 0;
                if (lstA3.Count > 0) {
                    foreach (int i in lstA3) {
                        amt = 0;
                        {
                            // The filter is built by string concatenation of integer values, so it
                            // always forms a valid DataTable expression.
                            foreach (TypedDataSets.PenaltyCompOut.pen_resRow prow in _compOut.pen_res.Select("pencode=100003 and pnum = " + i.ToString())) {
                                amt += prow.pen_amt;
                            }
                        }
                        _calcResults.FtpA3results.AddFtpA3resultsRow(i, amt);
                    }
                }
            }

            // lstF and lstNum are parallel lists. Index j together describes one distinct
            // (pencode, pnum) pair, and both lists must always be appended together.
            List<int> lstF = new List<int>();
            {
                List<int> lstNum = new List<int>();

                foreach (TypedDataSets.PenaltyCompOut.pen_resRow prow in _compOut.pen_res) {
                    // A row is added only if no earlier index holds the same pencode and the same
                    // pnum. For rows (102001, 1), (102001, 1) and (102002, 1), this yields the
                    // pairs (102001, 1) and (102002, 1).
                    if (prow.pencode >= 102001 && prow.pencode <= 103005 &&
                        !Enumerable.Range(0, lstF.Count).Any(j => lstF[j] == prow.pencode && lstNum[j] == prow.pnum)) {
                        lstF.Add(prow.pencode);
                        lstNum.Add(prow.pnum);
                    }
                }
                {
                    if (lstNum.Count > 0) {
                        double amt=0;
                        for (int i = 0; i < lstNum.Count; i++) {
                            {
                                amt = 0;
                                {
                                    // Each pair's rows are summed again from pen_res, so the row
                                    // count in FraudAccResults equals the number of distinct
                                    // pairs.
                                    foreach (TypedDataSets.PenaltyCompOut.pen_resRow prow in _compOut.pen_res.Select("pencode = " + lstF[i] + " AND pnum = " + lstNum[i])) {
                                        amt += prow.pen_amt;
                                    }
                                }
                                _calcResults.FraudAccResults.AddFraudAccResultsRow(lstF[i], lstNum[i], amt);
                            }
                        }
                    }
                    // All rows added to _calcResults are marked unchanged. This runs even when no
                    // fraud or accuracy rows were found.
                    _calcResults.AcceptChanges();
                }
            }
        }

        /// <summary>
        /// Membership test over a small literal array, used to route the 100001–100003 penalties.
        /// </summary>
        private bool InList(int val, int[] list) {
            return list.Contains<int>(val);
        }

        /// <summary>
        /// Returns the first failing check as a code from 100 to 141, or 0 when everything passes.
        /// The order of the checks decides which code a caller sees when several things are wrong.
        /// _penaltySummary and _calcNos are used without null tests, so both must be set before
        /// RunComps is called.
        /// </summary>
        private int CheckData() {
            //check modno
            if (_IC.DMIModule.Module.FindByModNo(_modNo) == null) {
                return 125;
            }

            //check major tables
            if (_runPen == null || _runPen.Rows.Count == 0) {
                return 126;
            }

            // At least one summary row must exist for the module, even though the loop below
            // tolerates a missing row for an individual penalty.
            if (_penaltySummary.Select("ModNo=" + _modNo.ToString()).Length == 0) {
                return 128;
            }

            if (_calcNos.Rows.Count == 0) {
                return 130;
            }

            //process pending checks of each penalty
            DateTime penretdue, penrectdate, threshold, dtExtDue;
            // Every CalcNos row is checked, and the first failing check in any row ends the whole
            // method.
            foreach (TypedDataSets.PenaltySystemData.CalcNosRow drCalc in _calcNos) {

                // The four dates are reset for each row. A penalty without a summary row therefore
                // keeps DateTime.MinValue for all four, which later tests treat as unset.
                penretdue = DateTime.MinValue;
                penrectdate = DateTime.MinValue;
                threshold = DateTime.MinValue;
                dtExtDue = DateTime.MinValue;

                // The summary row is keyed by module and penalty number only, so several CalcNos
                // rows for one penalty share the same dates.
                var ps = _penaltySummary.FindByModNoPenNo(_modNo, drCalc.PenNo);

                if (ps != null) {
                    penretdue = DataUtil.IntDateToDateTime(ps.RetDueDT);
                    penrectdate = DataUtil.IntDateToDateTime(ps.RetRecDT);
                    threshold = DataUtil.IntDateToDateTime(ps.RunToDT);
                    dtExtDue = DataUtil.IntDateToDateTime(ps.ExtRetDueDT);
                }
                // _retduedate only ever increases here. It ends as the latest of its starting
                // value and every penalty due date. Fraud checks further down read the running
                // maximum over the rows processed so far, including the current row.
                _retduedate = (_retduedate > penretdue ? _retduedate : penretdue);				//max

                // These three penalty numbers share the FTFP tables. Penalties in other ranges
                // fall through to the branches from 605 onward, and penalty numbers outside all
                // branches get only the date check at 722.
                if (this.InList(drCalc.PenNo, new int[] { 100001, 100002, 100003 })) {
                    // All nine FTFP tables must be present before any row lookup is made. A single
                    // missing table gives 127.
                    if (_IC.DMIPenFTFP == null || _IC.DMIPenFTFP.PenFTFPCalc == null || _IC.DMIPenFTFP.PenFTFPAssess == null ||
                        _IC.DMIPenFTFP.PenFTFPPay == null || _IC.DMIPenFTFP.PenFTFPExist == null || _IC.DMIPenFTFP.PenFTFPNotice == null ||
                        _IC.DMIPenFTFP.PenFTFPInstall == null || _IC.DMIPenFTFP.PenFTFPBankrupt == null || _IC.DMIPenFTFP.PenFTFPSuspensions == null) {
                        return 127;
                    }
                    {
                        TypedDataSets.dsPenFTFP.PenFTFPCalcRow drFTFPCalc;
                        // The FTFP calc row is keyed by module, penalty and calc number. Without
                        // it nothing else for this penalty can be checked, so the result is 129.
                        drFTFPCalc = _IC.DMIPenFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(this.ModNo, drCalc.PenNo, drCalc.CalcNo);
                        if (drFTFPCalc == null) {
                            return 129;
                        }

                        //install agrmt var check
                        if (drFTFPCalc.InstAgrmt == 1) {
                            // The date columns hold yyyymmdd integers, so numeric comparison
                            // matches date order. 19540101 and 20991231 bound the range named in
                            // error 100. Only current rows matching this module, penalty and calc
                            // number are checked.
                            foreach (DataRow drInInst in _IC.DMIPenFTFP.PenFTFPInstall.Select("ModNo = " + ModNo.ToString() + " AND PenNo = " + drCalc.PenNo.ToString() +
                                " AND CalcNo = " + drCalc.CalcNo.ToString(), "", DataViewRowState.CurrentRows)) {
                                // A zero in either date means the date was not entered. This is
                                // tested before the range check, so an empty date gives 110 rather
                                // than 100.
                                if (Convert.ToInt32(drInInst["BegDT"]) == 0 || Convert.ToInt32(drInInst["EndDT"]) == 0) {
                                    return 110;
                                }
                                // Only the start is tested against the lower bound and only the
                                // end against the upper bound. The start-before-end test at 449
                                // then covers the other two sides.
                                if (Convert.ToInt32(drInInst["BegDT"]) < 19540101 ||
                                    Convert.ToInt32(drInInst["EndDT"]) > 20991231) {
                                    return 100;
                                }
                                // For example, BegDT 20200115 with EndDT 20191231 returns 111.
                                // Equal dates pass.
                                if (Convert.ToInt32(drInInst["BegDT"]) > Convert.ToInt32(drInInst["EndDT"])) {
                                    return 111;
                                }
                            }
                        } else {
                            // With the agreement off, the stored dates on the shared _IC table
                            // rows are cleared to 0, so any dates left from earlier input are not
                            // passed on.
                            foreach (DataRow drInInst in _IC.DMIPenFTFP.PenFTFPInstall.Select("ModNo = " + ModNo.ToString() + " AND PenNo = " + drCalc.PenNo.ToString() +
                                " AND CalcNo = " + drCalc.CalcNo.ToString(), "", DataViewRowState.CurrentRows)) {
                                drInInst["BegDT"] = 0;
                                drInInst["EndDT"] = 0;
                            }
                        }

                        //bankrupt agrmt var check
                        if (drFTFPCalc.BankAgrmt == 1) {
                            // Same three checks as the installment block, with their own codes:
                            // 135 for a missing date and 136 for a reversed pair.
                            foreach (DataRow drBrupt in _IC.DMIPenFTFP.PenFTFPBankrupt.Select("ModNo = " + ModNo.ToString() + " AND PenNo = " + drCalc.PenNo.ToString() +
                                " AND CalcNo = " + drCalc.CalcNo.ToString(), "", DataViewRowState.CurrentRows)) {
                                if (Convert.ToInt32(drBrupt["BegDT"]) == 0 || Convert.ToInt32(drBrupt["EndDT"]) == 0) {
                                    return 135;
                                }
                                if (Convert.ToInt32(drBrupt["BegDT"]) < 19540101 ||
                                    Convert.ToInt32(drBrupt["EndDT"]) > 20991231) {
                                    return 100;
                                }
                                if (Convert.ToInt32(drBrupt["BegDT"]) > Convert.ToInt32(drBrupt["EndDT"])) {
                                    return 136;
                                }
                            }
                        } else {
                            // With bankruptcy off, the shared rows' dates are zeroed in the same
                            // way as installment dates.
                            foreach (DataRow drBrupt in _IC.DMIPenFTFP.PenFTFPBankrupt.Select("ModNo = " + ModNo.ToString() + " AND PenNo = " + drCalc.PenNo.ToString() +
                                " AND CalcNo = " + drCalc.CalcNo.ToString(), "", DataViewRowState.CurrentRows)) {
                                drBrupt["BegDT"] = 0;
                                drBrupt["EndDT"] = 0;
                            }
                        }

                        //suspension var check
                        if (drFTFPCalc.PenSusp == 1) {
                            // Same pattern for suspensions: 140 for a missing date, 141 for a
                            // reversed pair, and zeroing of the dates when the suspension flag is
                            // off.
                            foreach (DataRow drSuspend in _IC.DMIPenFTFP.PenFTFPSuspensions.Select("ModNo = " + ModNo.ToString() + " AND PenNo = " + drCalc.PenNo.ToString() +
                                " AND CalcNo = " + drCalc.CalcNo.ToString(), "", DataViewRowState.CurrentRows)) {
                                if (Convert.ToInt32(drSuspend["BegDT"]) == 0 || Convert.ToInt32(drSuspend["EndDT"]) == 0) {
                                    return 140;
                                }
                                if (Convert.ToInt32(drSuspend["BegDT"]) < 19540101 ||
                                    Convert.ToInt32(drSuspend["EndDT"]) > 20991231) {
                                    return 100;
                                }
                                if (Convert.ToInt32(drSuspend["BegDT"]) > Convert.ToInt32(drSuspend["EndDT"])) {
                                    return 141;
                                }
                            }
                        } else {
                            foreach (DataRow drSuspend in _IC.DMIPenFTFP.PenFTFPSuspensions.Select("ModNo = " + ModNo.ToString() + " AND PenNo = " + drCalc.PenNo.ToString() +
                                " AND CalcNo = " + drCalc.CalcNo.ToString(), "", DataViewRowState.CurrentRows)) {
                                drSuspend["BegDT"] = 0;
                                drSuspend["EndDT"] = 0;
                            }
                        }

                        //immediate demand dates
                        if (drFTFPCalc.OverAssessDT > 0) {
                            // A zero override date is allowed here. Only a nonzero value has to
                            // lie within the 1954–2099 range.
                            if (drFTFPCalc.OverAssessDT < 19540101 ||
                                drFTFPCalc.OverAssessDT > 20991231) {
                                return 100;
                            }
                        }

                        //notice dates
                        foreach (DataRow drNotice in _IC.DMIPenFTFP.PenFTFPNotice.Select("ModNo = " + ModNo.ToString() + " AND PenNo = " + drCalc.PenNo.ToString() +
                            " AND CalcNo = " + drCalc.CalcNo.ToString(), "AssessDT", DataViewRowState.CurrentRows)) {
                            // Notice rows with AssessDT of 0 or less are skipped by this check.
                            // Any positive date outside the range gives 100.
                            if (Convert.ToInt32(drNotice["AssessDT"]) > 0) {
                                if (Convert.ToInt32(drNotice["AssessDT"]) < 19540101 ||
                                    Convert.ToInt32(drNotice["AssessDT"]) > 20991231) {
                                    return 100;
                                }
                            }
                        }

                        if (drFTFPCalc.OverAssess == 1) {
                            // An active override needs an amount of at least 0.001, so zero or
                            // negative amounts give 101.
                            if (drFTFPCalc.OverAssessAMT < .001) {
                                return 101;
                            }

                            // The override date must fall within the inclusive span from the
                            // penalty due date to the run-to date. Both are converted back to
                            // yyyymmdd integers for the comparison.
                            if (drFTFPCalc.OverAssessDT < DataUtil.DateTimeToIntDate(penretdue) ||
                                drFTFPCalc.OverAssessDT > DataUtil.DateTimeToIntDate(threshold)) {
                                return 102;	//if override
                            }
                        } else {
                            // Without an override, the TxnAMT values of the transcript rows linked
                            // from assessment rows are summed. A total of exactly 0 gives 101.
                            double sumMerger = 0;
                            // The filter uses only ModNo, so the sum covers assessment rows of
                            // every penalty in the module, not only this penalty.
                            foreach (DataRow dr in _IC.DMIPenFTFP.PenFTFPAssess.Select("ModNo=" + ModNo.ToString())) {
                                TypedDataSets.dsPenFTFP.PenFTFPAssessRow fnRow;
                                fnRow = (TypedDataSets.dsPenFTFP.PenFTFPAssessRow)dr;
                                TypedDataSets.dsModule.TranscriptRow txnRow = _IC.DMIModule.Transcript.FindByModNoTxnNo(ModNo, fnRow.TxnNo);
                                if (txnRow != null) {
                                    sumMerger += txnRow.TxnAMT;
                                }
                            }
                            if (sumMerger == 0) {
                                return 101;
                            }
                        }

                        if (drCalc.PenNo == 100001) {
                            //ftf
                            if (penretdue == DateTime.MinValue || penrectdate == DateTime.MinValue) {
                                // Failure-to-file type 100001 needs both a due date and a received
                                // date from the summary row.
                                return 105;
                            }
                            // When an extended due date is set, it must not be earlier than the
                            // due date. An equal date passes.
                            if (dtExtDue > DateTime.MinValue && penretdue > dtExtDue) {
                                return 106;
                            }

                            // The effective due date is the extension when one exists, otherwise
                            // the due date. For example, due 2021-04-15 with extension 2021-10-15
                            // and run-to 2021-09-30 gives 107.
                            var test = (dtExtDue == DateTime.MinValue ? penretdue : dtExtDue);
                            if (test > threshold) {
                                return 107;
                            }
                        } else if (drCalc.PenNo == 100002) {
                            //ftp
                            if (penretdue == DateTime.MinValue) {
                                // Penalty 100002 needs only a due date, and the due date must not
                                // be later than the run-to date.
                                return 108;
                            }
                            if (penretdue > threshold) {
                                return 109;
                            }
                        } else {
                            //a3
                            var test = false;
                            // 99999999 is larger than any valid yyyymmdd value, so the first
                            // notice with any lower date replaces it.
                            int dt1 = 99999999;
                            double amt = 0;
                            foreach (DataRow dr in _IC.DMIPenFTFP.PenFTFPNotice.Select("ModNo = " + ModNo.ToString() + " AND PenNo = " + drCalc.PenNo.ToString() + " AND CalcNo = " + drCalc.CalcNo.ToString(),
                                "AssessDT", DataViewRowState.CurrentRows)) {

                                // test becomes true if at least one notice has an in-range date.
                                // Notices with zero dates are still considered when the earliest
                                // date is chosen.
                                if (Convert.ToInt32(dr["AssessDT"]) >= 19540101 &&
                                    Convert.ToInt32(dr["AssessDT"]) <= 20991231) {
                                    test = true;
                                }
                                // Strict less-than keeps the first of several notices with the
                                // same earliest date. Rows arrive sorted by AssessDT, so that is
                                // the first row returned.
                                if (Convert.ToInt32(dr["AssessDT"]) < dt1) {
                                    dt1 = Convert.ToInt32(dr["AssessDT"]);
                                    amt = Convert.ToDouble(dr["PenAMT"]);
                                }
                            }
                            // For 100003 there must be a notice with a valid date. Error 103 also
                            // covers the case of no notices at all.
                            if (test == false) {
                                return 103;
                            }
                            // The amount on the earliest notice must compare equal to 0 under
                            // DataUtil.CompareDoubles, otherwise the result is 104.
                            if (!DataUtil.CompareDoubles(amt, 0)) {
                                return 104;
                            }

                            if (penretdue == DateTime.MinValue) {					//must have a due dt
                                return 112;
                            }
                            if (penretdue > threshold) {
                                return 113;
                            }
                        }
                    }
                }
                else if (DataUtil.Between<int>(drCalc.PenNo, 102001, 103005)) {
                    // Whether the assessment date is required follows the penalty detail control's
                    // AssessmentDateVisible setting on _IC.
                    bool useAssess = _IC.AccRPenaltyDetail.AssessmentDateVisible;

                    if (_IC.DMIPenFraud == null || _IC.DMIPenFraud.PenFraudCalc == null || _IC.DMIPenFraud.PenFraudTaxAdj == null ||
                        _IC.DMIPenFraud.PenFraudTotalTax == null || _IC.DMIPenFraud.PenFraudIntComp == null || _IC.DMIPenFraud.PenFraudExist == null) {
                        return 131;
                    }

                    // Fraud and accuracy calc rows are keyed by module, penalty and calc number. A
                    // missing row gives 129, the same code used by the other branches.
                    var f = _IC.DMIPenFraud.PenFraudCalc.FindByModNoPenNoCalcNo(ModNo, drCalc.PenNo, drCalc.CalcNo);
                    if (f == null) {
                        return 129;
                    }

                    // AssessDT is range-checked only when the assessment date is in use. OverAdjDT
                    // and IntCompDT are range-checked only when they are nonzero. Any failure
                    // gives 100.
                    if ((useAssess && (f.AssessDT < 19540101 ||
                        f.AssessDT > 20991231)) ||
                        ((f.OverAdjDT != 0 && (f.OverAdjDT < 19540101 ||
                        f.OverAdjDT > 20991231) ||
                        (f.IntCompDT != 0 && (f.IntCompDT < 19540101 ||
                        f.IntCompDT > 20991231))))) {
                        return 100;
                    }

                    // This comparison runs only when the assessment date is in use. An assessment
                    // on the due date itself passes.
                    if (useAssess && penretdue > DataUtil.IntDateToDateTime(f.AssessDT)) {
                        return 117;
                    }

                    // These tests compare IntCompDT with _retduedate, the running maximum over all
                    // penalties, not with this penalty's own due date. For example, _retduedate
                    // 1985-04-15 and IntCompDT 19850101 give 138.
                    bool rs = (drCalc.PenNo == 102001 && DataUtil.Between<DateTime>(_retduedate, new DateTime(1982, 9, 4),
                        new DateTime(1988, 12, 31)));
                    if (rs && f.IntCompDT < DataUtil.DateTimeToIntDate(_retduedate)) {
                        return 138;
                    }

                    // This test applies to every penalty in the fraud and accuracy range whose
                    // running due date lies in the 1981–1988 window.
                    bool sep = (DataUtil.Between<DateTime>(_retduedate, new DateTime(1981, 1, 1),
                        new DateTime(1988, 12, 31)));
                    if (sep && f.IntCompDT < DataUtil.DateTimeToIntDate(_retduedate)) {
                        return 138;
                    }

                    // For 102001 with a running due date before 1987-01-01, either an override tax
                    // amount or at least one total-tax row is required.
                    if (drCalc.PenNo == 102001 && _retduedate < new DateTime(1987, 1, 1)) {
                        TypedDataSets.dsPenFraud.PenFraudCalcRow lRow;
                        lRow = _IC.DMIPenFraud.PenFraudCalc.FindByModNoPenNoCalcNo(_modNo, drCalc.PenNo, drCalc.CalcNo);
                        // An override that is on but whose amount compares equal to 0 is rejected
                        // with the same 139 as a missing total-tax row.
                        if (lRow.OverTax == 1 && DataUtil.CompareDoubles(lRow.OverTaxAMT, 0)) {
                            return 139;
                        }

                        // With the override off, the module, penalty and calc number must match at
                        // least one PenFraudTotalTax row.
                        if (lRow.OverTax == 0) {
                            if (_IC.DMIPenFraud.PenFraudTotalTax
                                .Count(g => (g.ModNo == _modNo && g.PenNo == drCalc.PenNo && g.CalcNo == drCalc.CalcNo)) == 0) {
                                return 139;
                            }
                        }
                    }
                }
                else if (drCalc.PenNo == 101001) {
                    if (_IC.DMIPenEstPayCorp == null || _IC.DMIPenEstPayCorp.PenEstCorpCalc == null || _IC.DMIPenEstPayCorp.PenEstCorpFuel == null ||
                        _IC.DMIPenEstPayCorp.PenEstCorpPayments == null || _IC.DMIPenEstPayCorp.PenEstCorpCredElec == null || _IC.DMIPenEstPayCorp.PenEstCorpExistPen == null ||
                        _IC.DMIPenEstPayCorp.PenEstCorpWith == null || _IC.DMIPenEstPayCorp.PenEstCorpDisRelief == null || _IC.DMIPenEstPayCorp.PenEstCorpSchedA == null) {
                        return 132;
                    }

                    TypedDataSets.dsPenEstPayCorp.PenEstCorpCalcRow estfRow;
                    // The corporate estimated-payment calc row is keyed by module and penalty
                    // only, so CalcNo is not part of this check.
                    estfRow = _IC.DMIPenEstPayCorp.PenEstCorpCalc.FindByModNoPenNo(this.ModNo, drCalc.PenNo);
                    if (estfRow == null) {
                        return 129;
                    }

                } else if (drCalc.PenNo == 101002) {
                    if (_IC.DMIPenEstPayInd == null || _IC.DMIPenEstPayInd.PenEstIndCalc == null || _IC.DMIPenEstPayInd.PenEstIndFuel == null ||
                        _IC.DMIPenEstPayInd.PenEstIndPayments == null || _IC.DMIPenEstPayInd.PenEstIndCredElec == null || _IC.DMIPenEstPayInd.PenEstIndExistPen == null ||
                        _IC.DMIPenEstPayInd.PenEstIndWith == null || _IC.DMIPenEstPayInd.PenEstIndDisRelief == null || _IC.DMIPenEstPayInd.PenEstIndSchedAI == null) {
                        return 133;
                    }

                    TypedDataSets.dsPenEstPayInd.PenEstIndCalcRow estfIRow;
                    // The individual estimated-payment calc row is keyed the same way, by module
                    // and penalty only.
                    estfIRow = _IC.DMIPenEstPayInd.PenEstIndCalc.FindByModNoPenNo(this.ModNo, drCalc.PenNo);
                    if (estfIRow == null) {
                        return 129;
                    }

                } else if (DataUtil.Between<int>(drCalc.PenNo, 104001, 104003)) {
                    if (_dtROFTGrid == null) {
                        return 119;
                    }

                    // The FTD liability grid must hold at least one current row with LiabAmt above
                    // 0.001. An empty grid and a grid of zero amounts both give 120.
                    if (_dtROFTGrid.Select("LiabAmt > .001", "", System.Data.DataViewRowState.CurrentRows).Length == 0) {
                        return 120;
                    }
                    if (_dtCreditsGrid == null) {
                        return 121;
                    }
                    if (_dtMakeupDates == null) {
                        return 123;
                    }
                    if (_dtFTDNotice == null) {
                        return 124;
                    }
                    if (_dtFTDDesg == null) {
                        return 134;
                    }

                    if (_dtFTDCalcs == null) {
                        return 137;
                    }
                    {
                        TypedDataSets.dsPenFTD.PenFTDCalcRow lo;
                        lo = _dtFTDCalcs.FindByModNoPenNoCalcNo(this.ModNo, drCalc.PenNo, drCalc.CalcNo);
                        if (lo == null) {
                            return 129;
                        }
                        // FTD penalties need this penalty's due date in 1994–2099. An unset due
                        // date, which is DateTime.MinValue, also fails here with 118.
                        if (penretdue < new DateTime(1994, 1, 1) || penretdue > new DateTime(2099, 12, 31)) {
                            return 118;
                        }
                        // The FTD period end set through PeriodEndFTD has to fall in the same
                        // 1994–2099 window, otherwise the result is 122.
                        if (this.PeriodEndFTD < new DateTime(1994, 1, 1) || this.PeriodEndFTD > new DateTime(2099, 12, 31)) {
                            return 122;
                        }
                    }
                }

                // Error 100 is returned only when all four dates are unset or outside 1954–2099.
                // For example, a valid due date of 2020-04-15 lets the penalty pass even when the
                // other three are unset.
                if ((penretdue == DateTime.MinValue || !DataUtil.Between<DateTime>(penretdue, new DateTime(1954, 1, 1), new DateTime(2099, 12, 31))) &&
                    (penrectdate == DateTime.MinValue || !DataUtil.Between<DateTime>(penrectdate, new DateTime(1954, 1, 1), new DateTime(2099, 12, 31))) &&
                    (threshold == DateTime.MinValue || !DataUtil.Between<DateTime>(threshold, new DateTime(1954, 1, 1), new DateTime(2099, 12, 31))) &&
                    (dtExtDue == DateTime.MinValue || !DataUtil.Between<DateTime>(dtExtDue, new DateTime(1954, 1, 1), new DateTime(2099, 12, 31)))) {
                    return 100;
                }
            }

            int intkey = _IC.DMIModule.Module.FindByModNo(_modNo).IntNo;

            // The interest table has to exist in either the jurisdiction tables or the custom
            // tables on the application object. If it is in neither, the result is 116.
            if (_ind.JurInt.DecIntTbls.FindByIntNo(intkey) == null && _ind.CustInt.DecIntTbls.FindByIntNo(intkey) == null) {
                return 116;
            }

            // 0 is the only success value, and RunComps tests for it.
            return 0;
        }

        /// <summary>
        /// Builds a title and message for a status code and shows it modally over the main form.
        /// The title comes from the code range: 100–199 are input checks, 200–299 are preparation
        /// errors, and any other value, including engine codes, is a computation error.
        /// </summary>
        private void PenaltyErrors(int errorCode) {
            System.String errorMsg, errorTitle;
            object calcDesc = "";
            object dateDesc = "";
            string support = "Support";
            string dpCombineS = "";
            string dpSeparateS = "";
            string shortSep = "";
            // Penalty names in the messages always come from the first CalcNos row, even when
            // another penalty caused the error. The value is 0 when the table is empty.
            int dtype = _calcNos.Count > 0 ? _calcNos[0].PenNo : 0;

            // A description from the static penalty table fills all three name strings. Each
            // built-in fallback fills only the one string for its own type, so a message built
            // from one of the other strings shows an empty name.
            if (_ind.StaticINData.DecPenalty.FindByPenCD(dtype) != null) {
                calcDesc = _ind.StaticINData.DecPenalty.FindByPenCD(dtype).sDesc;
                dpCombineS = calcDesc.ToString();
                dpSeparateS = calcDesc.ToString();
                shortSep = calcDesc.ToString();
            } else if (dtype == 100001) {
                calcDesc = "Failure To File";
                dpCombineS = calcDesc.ToString();
            } else if (dtype == 100002) {
                calcDesc = "Failure to Pay Tax";
                dpSeparateS = calcDesc.ToString();
            } else if (dtype == 100003) {
                calcDesc = "Failure to Pay Assessment";
                shortSep = calcDesc.ToString();
            }

            // Each case picks one of the name strings. For example, 105 to 107 use dpCombineS,
            // while 108 to 111, 135, 136, 140 and 141 use dpSeparateS.
            if (DataUtil.Between<int>(errorCode, 100, 199)) {			//error is parameter
                dateDesc = "Invalid Penalty Data Parameter";
                switch (errorCode) {
                case 100:
                    errorMsg = "An invalid date was passed to the computations.  All date fields must fall between the years 1954 and 2099.  Please perform a check of all penalty date fields.";
                    break;

                case 101:
                    errorMsg = "Each penalty must have either an assessment record or an assessment override associated with it.  Please make sure all penalties comply.";
                    break;

                case 102:
                    errorMsg = "If the assessment override is turned on, the override date must fall between the due date and the compute through date.  Please check all active penalty override date fields.";
                    break;

                case 103:
                    errorMsg = "Each " + shortSep + " penalty must have at least one notice associated with it.  Please check all " + shortSep + " penalties.";
                    break;

                case 104:
                    errorMsg = "Each " + shortSep + " penalty must have a 0.00 penalty amount associated with the earliest notice date.  Please check all " + shortSep + " penalties.";
                    break;

                case 105:
                    errorMsg = dpCombineS + " penalties must have both a Return Due Date and Return Received Date in order to process.  Please check the " + dpCombineS + " penalty.";
                    break;

                case 106:
                    errorMsg = "The extended due date for " + dpCombineS + " penalties must be after the due date if it is not blank.  Please check the " + dpCombineS + " penalty.";
                    break;

                case 107:
                    errorMsg = "The due date (or extended due date if not blank) for " + dpCombineS + " penalties must be prior to the compute through date.  Please check the " + dpCombineS + " penalty.";
                    break;

                case 108:
                    errorMsg = dpSeparateS + " penalties must have a due date in order to process.  Please check all " + dpSeparateS + " penalties.";
                    break;

                case 109:
                    errorMsg = "The due date for " + dpSeparateS + " penalties must be prior to the compute to date.  Please check all " + dpSeparateS + " penalties.";
                    break;

                case 110:
                    errorMsg = "If the installment agreement is on for " + dpSeparateS + " penalties, there must be both an installment agreement start and end date.  Please check all " + dpSeparateS + " penalties.";
                    break;

                case 111:
                    errorMsg = "If the installment agreement is on for " + dpSeparateS + " penalties, the agreement start date must be prior to the end date.  Please check all " + dpSeparateS + " penalties.";
                    break;

                case 112:
                    errorMsg = shortSep + " penalties must have a due date in order to process.  Please check all " + shortSep + " penalties.";
                    break;

                case 113:
                    errorMsg = "The due date for " + shortSep + " penalties must be prior to the compute to date.  Please check all " + shortSep + " penalties.";
                    break;

                case 116:
                    errorMsg = "The interest table passed to the penalty computations either does not exist or is not open.  Please contact " + support + " for assistance.";
                    break;

                case 117:
                    errorMsg = "The Penalty Assessment Date for Civil Fraud and Accuracy Related penalties must be on or after the Due Date.  Please check Civil Fraud and Accuracy Related penalties.";
                    break;

                case 118:
                    errorMsg = "The Return Due Date is invalid.  This penalty will not compute prior to 1994.";
                    break;

                case 119:
                    errorMsg = "There were no liabilities passed to the penalty computations.";
                    break;

                case 120:
                    errorMsg = "There were no non-zero liabilities passed to the penalty computations.";
                    break;

                case 121:
                    errorMsg = "There were no credits passed to the penalty computations.";
                    break;

                case 122:
                    errorMsg = "The tax period end date is invalid.  This penalty will not compute prior to 1994.";
                    break;

                case 123:
                    errorMsg = "There were no shortfall makeup dates passed to the penalty computations.  Please contact " + support + " for assistance.";
                    break;

                case 124:
                    errorMsg = "The FTD notice table was not found.  Please contact " + support + " for assistance.";
                    break;

                case 125:
                    errorMsg = "The selected module number could not be found in the data.  Please contact " + support + " for assistance.";
                    break;

                case 126:
                    errorMsg = "An error occurred in determining what penalties to compute.  Please contact " + support + " for assistance.";
                    break;

                case 127:
                    errorMsg = "One of the necessary tables for calculation of the FTF/FTP penalty does not exist.  Please contact " + support + " for assistance.";
                    break;

                case 128:
                    errorMsg = "The penalty summary table does not contain a record necessary for calculation of the penalty.  Please contact " + support + " for assistance.";
                    break;

                case 129:
                    errorMsg = "There was no record found for the current penalty in the calculations table.  Please contact " + support + " for assistance.";
                    break;

                case 130:
                    errorMsg = "There are no penalties set to compute.  Check the penalty on/off and auto compute settings.";
                    break;

                case 131:
                    errorMsg = "One of the necessary tables for calculation of the Fraud/Accuracy Related penalties is not open.  Please contact " + support + " for assistance.";
                    break;

                case 132:
                    errorMsg = "One of the necessary tables for calculation of the Corporate Estimated Pay penalty is not open.  Please contact " + support + " for assistance.";
                    break;

                case 133:
                    errorMsg = "One of the necessary tables for calculation of the Individual Estimated Pay penalty is not open.  Please contact " + support + " for assistance.";
                    break;

                case 134:
                    errorMsg = "The FTD Designations table was not found.  Please contact " + support + " for assistance.";
                    break;

                case 135:
                    errorMsg = "If the bankruptcy agreement is on for " + dpSeparateS + " penalties, there must be both a bankruptcy agreement start and end date.  Please check all " + dpSeparateS + " penalties.";
                    break;

                case 136:
                    errorMsg = "If the bankruptcy agreement is on for " + dpSeparateS + " penalties, the start date must be prior to the end date.  Please check all " + dpSeparateS + " penalties.";
                    break;

                case 137:
                    errorMsg = "One of the necessary tables for calculation of the Failure to Deposit penalty is not open.  Please contact " + support + " for assistance.";
                    break;

                case 138:
                    errorMsg = "The penalty has an Interest Computed Date prior to the Return Due Date.\nThe penalty may not be computed until the date is correct.";
                    break;

                case 139:
                    errorMsg = "If a penalty is turned ON, there must be either at least one Total Tax transaction or an Override Amount. \nThe penalty may not be computed until this is corrected.";
                    break;

                case 140:
                    errorMsg = "If a suspension is assigned to " + dpSeparateS + " penalties, there must be both a suspension start and end date.  Please check all " + dpSeparateS + " penalties.";
                    break;

                case 141:
                    errorMsg = "If a suspension is assigned to " + dpSeparateS + " penalties, the start date must be prior to the end date.  Please check all " + dpSeparateS + " penalties.";
                    break;

                default:
                    errorMsg = "An unknown error occurred while checking penalty parameters.  Please contact support providing the following error code:  " + errorCode.ToString() + ".";
                    break;
                }
            } else if (DataUtil.Between<int>(errorCode, 200, 299)) {		//error occurred in preparation
                // Codes 201 and 202 have fixed texts. Other codes in this range show the code
                // number in the message.
                dateDesc = "Error in Computation Preparation";

                switch (errorCode) {
                case 201:
                    errorMsg = "There was an error in the preparation of the interest file necessary for the penalty computations.  Please contact " + support + " for assistance.";
                    break;

                case 202:
                    errorMsg = "There was an error in the preparation of the data files necessary for the interest component portion of the penalty computations.  Please contact " + support + " for assistance.";
                    break;

                default:
                    errorMsg = "An unknown error occurred while preparing for computation.  Please contact support and provide the following error code:  " + errorCode.ToString() + ".";
                    break;
                }
            } else {												//error occurred in computation
                // Codes outside both ranges, such as those returned by the engine, always show the
                // code number so it can be quoted.
                dateDesc = "Error in Computing Results";
                errorMsg = "An error has occurred in the penalty computations.  Please contact " + support + " for assistance and provide the following error code: " + errorCode.ToString() + ".";
            }
            errorTitle = dateDesc.ToString();

            // The message box is modal and owned by the main form, so the calling method continues
            // only after the user closes it.
            QUAMERACustomMessageBox.QUAMERAMessageBox.Show(_IC.MainFrm, errorMsg.ToString(), errorTitle.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Maps each listed CalcTypes value to its display text by direct comparison.
        /// </summary>
        public string CalcTypesDesc(CalcTypes ct) {
            if (ct == CalcTypes.MainAnaly)
                return "Main Analysis";
            if (ct == CalcTypes.SingleModAnal)
                return "Single Module Analysis";
            if (ct == CalcTypes.QuickFactor)
                return "Quick Factor";
            if (ct == CalcTypes.QuickCalc)
                return "Quick Calc";
            if (ct == CalcTypes.NettingPotential)
                return "Netting Potential";
            if (ct == CalcTypes.FullBreakReport)
                return "Full Break Report";
            if (ct == CalcTypes.ComparisonSystem)
                return "Comparision System";
            if (ct == CalcTypes.DumpFiles)
                return "Dump Files";
            if (ct == CalcTypes.StatuteOfLimitations)
                return "Statute Of Limitations";

            // Any CalcTypes value not listed above falls through to this text.
            return "unknown calc type";
        }
    }
}
