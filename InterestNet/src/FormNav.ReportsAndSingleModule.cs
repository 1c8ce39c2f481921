/*
 * Runs the reports the user picks from the report selection panel and manages the single module
 * screen around them. ReportSelection_Report checks preconditions, then asks CreateReportObject
 * for a configured SetReportRun. CreateReportObject fetches data through GetReportDataUtil and,
 * when none comes back, runs the matching calculation and retries once. Failure-to-deposit reports
 * 40 and 50 go through a CP568 letter control instead: it keeps the SetReportRun and prints it
 * later through FTDCP568_Report. The remaining handlers detect, save or reject transcript edits,
 * keep the transcript detail controls in step with the selected transaction, and persist run-to
 * dates and dispose controls when the single module parent closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Data;

using DMICustomMessageBox;
using DataVdb;
using AutoUpdate;
using InterestNetSingleton;


namespace InterestNet
{
    public sealed partial class FormNav
    {
        /// <summary>
        /// Handler for the report selection control's Report event; repNo selects the report and
        /// _reportOptions is the output panel, which CreateReportObject casts to Panel. Every
        /// validation failure or user cancel returns before any report object is built. For
        /// failure-to-deposit, report 30 prints report 10 and then report 20. Report 200 prints up
        /// to three forms from one SetReportRun. Reports 40 and 50 open the CP568 letter control
        /// rather than printing directly, and all other reports print once and are disposed.
        /// </summary>
        private void ReportSelection_Report(Control _reportOptions, int repNo)

        {

            // Pending grid edits are pushed into the module dataset first so the report data
            // reflects them; this only happens while the single module control, or nothing,
            // occupies the top middle panel.
            if (currentParent is SingleModuleParent)
            {
                if (currentMidTopCtrl == null || currentMidTopCtrl is SingleModuleCtrl)
                {
                    UpdateDMIModuleDataSet();
                }
            }


            // Report 30 is never built under its own number. It is created as report 10, and
            // report 20 is printed after it further down.
            bool chkForSlip = (_ct == CalcTypes.FTDPenalty && repNo == 30);
            DataRow[] drs;


            // Report 110 needs at least one designation row with HardAMT = 1. If the optimize
            // result has not been posted, the user is asked to post it first, because the entered
            // designations may not match the result on screen.
            if (_ct == CalcTypes.FTDPenalty && repNo == 110) //Voucher Worksheet Report
            {

                // The CurrentRows state excludes deleted rows, so designations deleted but not yet
                // accepted do not count.
                drs = _IC.FTDPenaltyGeneralCtrl.dtFTDDesg.Select("HardAMT = 1", "", DataViewRowState.CurrentRows);
                if (drs.Length == 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "There are no specific designations entered to print.  Either enter designations with specific designated amounts or run and post the optimized solution prior to running this report.", "Missing Designations", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // An enabled post button is read as meaning that an optimization result exists
                // which has not been posted.
                if (_IC.FTDPenaltyGeneralCtrl.btnPostOptimization.Enabled)
                {
                    DialogResult reselFromPostOpt = DMIMessageBox.Show("The calculation result displayed is due to an optimization calculation, but the resulting designations have not been posted."
                                        + "  Therefore, the designations currently entered may not necessarily yield the same result currently shown. \n\n Post the results now?", "Unposted Designations", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    // Cancel aborts the report. No skips posting and prints with the designations
                    // as they are. Yes posts, and the report continues only if posting did not
                    // fail.
                    if (reselFromPostOpt == DialogResult.Cancel)
                    {
                        return;
                    }

                    if (reselFromPostOpt == DialogResult.Yes)
                    {
                        // The click handler is called directly with null sender and args so that
                        // the same posting logic as the button runs.
                        _IC.FTDPenaltyGeneralCtrl.btnPostOptimization_Click(null, null);

                        if (_IC.FTDPenaltyGeneralCtrl.PostOptFailed)
                        {
                            return;
                        }
                    }
                }
            }

            // Report 200 produces IRS forms and is refused for a tax period ending before 2000;
            // for example, a period ending in 1999 stops here with an error.
            if (_ct == CalcTypes.FTDPenalty && repNo == 200)
            {
                if (_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Year < 2000)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "IRS Forms for years prior to 2000 are not available.", "Invalid Selection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            // For report 200, CreateReportObject also loads the schedule and voucher tables, flags
            // and file names into sr, and the blocks below reuse them.
            SetReportRun sr = CreateReportObject(_reportOptions, chkForSlip ? 10 : repNo);

            if (sr == null) { return; }

            // Each penalty number prints the assessment and then, depending on the
            // PrintFTDSchedule and PrintFTDVoucher flags, reuses the same sr. Before each extra
            // run it swaps in the title (202 for the schedule, 203 for the voucher), the detail
            // table and the report file.
            if (_ct == CalcTypes.FTDPenalty && repNo == 200)
            {
                // Penalty 104001 prints only the first overpayment table as the schedule, and the
                // voucher is a separate run.
                if (_IC.FTDPenaltyGeneralCtrl.PenaltyNo == 104001) //Simple TP
                {
                    sr.RunReport(); // prints penalty assessment
                    if (sr.PrintFTDSchedule)
                    {
                        sr.ReportTitle = FTDRepTitles.RepTitle(202, _IC.FTDPenaltyGeneralCtrl.PenaltyNo, _IC.DMIGeneral.FileInfo[0].ClientName);
                        sr.dtDet = sr.dtFTDROFT1;
                        sr.ReportFileName = sr.ReportFTDSchedule;
                        sr.RunReport();// prints return of overpayment
                    }

                    if (sr.PrintFTDVoucher)
                    {
                        sr.ReportTitle = FTDRepTitles.RepTitle(203, _IC.FTDPenaltyGeneralCtrl.PenaltyNo, _IC.DMIGeneral.FileInfo[0].ClientName);
                        sr.dtDet = sr.dtFTDVoucher;
                        sr.ReportFileName = sr.ReportFTDVoucher;
                        sr.RunReport();// prints voucher
                    }
                }
                else if (_IC.FTDPenaltyGeneralCtrl.PenaltyNo == 104002) //TP-Wt
                {
                    // Penalty 104002 passes the voucher table to the assessment run as a second
                    // table instead of printing it as a separate voucher, and it passes both
                    // overpayment tables to the schedule run.
                    sr.RunReport(sr.dtDet, sr.dtFTDVoucher);
                    if (sr.PrintFTDSchedule)
                    {
                        sr.ReportTitle = FTDRepTitles.RepTitle(202, _IC.FTDPenaltyGeneralCtrl.PenaltyNo, _IC.DMIGeneral.FileInfo[0].ClientName);
                        sr.ReportFileName = sr.ReportFTDSchedule;
                        sr.RunReport(sr.dtFTDROFT1, sr.dtFTDROFT2); //Return of Overpayment
                    }
                }
                else
                {
                    // Any other penalty number prints the schedule with both overpayment tables
                    // and the voucher as its own run.
                    sr.RunReport(); // prints penalty assessment
                    if (sr.PrintFTDSchedule)
                    {
                        sr.ReportTitle = FTDRepTitles.RepTitle(202, _IC.FTDPenaltyGeneralCtrl.PenaltyNo, _IC.DMIGeneral.FileInfo[0].ClientName);
                        sr.dtDet = sr.dtFTDROFT1;
                        sr.ReportFileName = sr.ReportFTDSchedule;
                        sr.RunReport(sr.dtFTDROFT1, sr.dtFTDROFT2);// prints return of overpayment
                    }

                    if (sr.PrintFTDVoucher)
                    {
                        sr.ReportTitle = FTDRepTitles.RepTitle(203, _IC.FTDPenaltyGeneralCtrl.PenaltyNo, _IC.DMIGeneral.FileInfo[0].ClientName);
                        sr.dtDet = sr.dtFTDVoucher;
                        sr.ReportFileName = sr.ReportFTDVoucher;
                        sr.RunReport();// prints voucher
                    }
                }

                // The report 200 path returns here without disposing sr.
                return;
            }
            else if ((_ct == CalcTypes.FTDPenalty && !InList(repNo, new int[] { 40, 50 })) || _ct != CalcTypes.FTDPenalty)
            {
                // Reached for every non-failure-to-deposit report and for failure-to-deposit
                // reports other than 40 and 50, including report 30, which was built as 10.
                sr.RunReport();
                sr.Dispose();
                // Only report 30 continues past this point, to print report 20 below.
                if (!chkForSlip) { return; }
            }

            // Code below runs only for report 30, or for failure-to-deposit reports 40 and 50,
            // whose sr has not been run or disposed.
            SetReportRun sr2;

            // Report Penalty Assessment
            if (chkForSlip)
            {
                // Second half of report 30: report 20 is built and printed after report 10 has
                // already run.
                sr2 = CreateReportObject(_reportOptions, 20);
                if (sr2 == null) { return; }
                sr2.RunReport();
                sr2.Dispose();
            }

            // Confirm Letters depending on User Preference in the Options
            else
            {

                // Layout is suspended while the panels are rearranged and resumed once the CP568
                // control is loaded.
                _IC.ParentFailureToDeposit.SuspendLayout();

                // A fresh CP568 control is built on every request. Its ViewCPLetter event prints
                // through FTDCP568_Report, and its Close event uses the same handler as closing
                // the failure-to-deposit form.
                _IC.FTDPenaltyCP568Ctrl = null;

                // Create a new Control and add to it
                _IC.FTDPenaltyCP568Ctrl = new FTDCP568();
                _IC.FTDPenaltyCP568Ctrl.ViewCPLetter += new FTDCP568.ViewReport(FTDCP568_Report);
                _IC.FTDPenaltyCP568Ctrl.Close += new FTDCP568.CloseDlgt(FTDForm_Closed);

                // Start copying the heights
                _IC.FTDPenaltyCP568Ctrl.HoldPnlTopHeight = _IC.ParentFailureToDeposit.pnlTop.Height;
                // The current panel heights are stored on the new control before any panel is
                // resized below.
                _IC.FTDPenaltyCP568Ctrl.HoldPnlMidTopHeight = _IC.ParentFailureToDeposit.pnlMidTop.Height;
                _IC.FTDPenaltyCP568Ctrl.HoldPnlMidBottomHeight = _IC.ParentFailureToDeposit.pnlMidBottom.Height;

                // get rid of the ReportSelection Panel
                _IC.ParentFailureToDeposit.pnlMidBottom.Controls.Remove(_IC.ReportSelection);

                // The report selection control has just been removed from the bottom panel, so it
                // stops being the current option control; the CP568 control takes that role below.
                currentOptionControl = null;

                _IC.ParentFailureToDeposit.pnlMidBottom.Visible = false;
                _IC.ParentFailureToDeposit.spltrMiddle.Visible = false;

                // The top middle panel is cleared before the letter control is docked into it.
                DisposeTopMiddlePanel();//remove the Top Panel controls
                             
                // If the middle panel is shorter than 479, the top panel gives up the difference.
                // For example, with pnlMidTop at 400 the top panel shrinks by 79.
                if (_IC.ParentFailureToDeposit.pnlMidTop.Height < 479)
                {
                    _IC.ParentFailureToDeposit.pnlTop.Height -= 479 - _IC.ParentFailureToDeposit.pnlMidTop.Height;
                }

                // The letter control is docked to the top of the middle panel and becomes the
                // current option control, so later option handling treats it as the active panel.
                _IC.ParentFailureToDeposit.pnlMidTop.Controls.Add(_IC.FTDPenaltyCP568Ctrl);
                _IC.FTDPenaltyCP568Ctrl.Visible = true;
                _IC.FTDPenaltyCP568Ctrl.Dock = DockStyle.Top;
                _IC.ParentFailureToDeposit.pnlMidTop.Visible = true;
                _IC.ParentFailureToDeposit.spltrTop.Visible = true;
                _IC.FTDPenaltyCP568Ctrl.Focus();
                currentOptionControl = _IC.FTDPenaltyCP568Ctrl;

                // Set Properties that need to be set prior to LoadControl()
                _IC.FTDPenaltyCP568Ctrl.IC = _IC;
                // Penalty, calculation and module numbers are copied from the general control
                // because LoadControl reads them.
                _IC.FTDPenaltyCP568Ctrl.PenNo = _IC.FTDPenaltyGeneralCtrl.PenaltyNo;
                _IC.FTDPenaltyCP568Ctrl.CalcNo = _IC.FTDPenaltyGeneralCtrl.CalcNo;
                _IC.FTDPenaltyCP568Ctrl.ModNo = _IC.FTDPenaltyGeneralCtrl.ModNo;

                _IC.FTDPenaltyCP568Ctrl.RptNo = repNo;
                // The unrun report object is handed to the letter control, and FTDCP568_Report
                // later runs and disposes it.
                _IC.FTDPenaltyCP568Ctrl.HoldSRR = sr;
                _IC.FTDPenaltyCP568Ctrl.LoadControl();

                _IC.ParentFailureToDeposit.ResumeLayout();

            }

        }
        private SetReportRun CreateReportObject(Control reportOptions, int rptNo)
        {
            // Inititialize variables
            SetReportRun srr = new SetReportRun(_IC.MainFrm);

            TypedDataSets.AnalyzeReportsData.HdrDataTable dtHdr;
            TypedDataSets.AnalyzeReportsData.HdrRow hdrRow;

            // The running assembly version is passed through as the report's release string.
            srr.ReleaseString = _ind.ExecutingAssemblyVersion;

            // The header table is loaded first and its first row is used as the report's field
            // set; GetReportDataUtil may fill it and hand back an updated row.
            srr.GetHdrTable();
            dtHdr = srr.dtHdr;
            hdrRow = (TypedDataSets.AnalyzeReportsData.HdrRow)dtHdr.Rows[0];

            // Failure-to-deposit reports are marked as not needing the header table.
            if (_ct == CalcTypes.FTDPenalty) { srr.NoHdrTblRequired = true; }

            // The requester follows the report selection's calculation type: SingleModAnal means
            // the main module, otherwise failure-to-deposit or QuickCalc, depending on _ct.
            using (GetReportDataUtil grd = new GetReportDataUtil(_IC.ReportSelection.CalcType == CalcTypes.SingleModAnal ? ReportRequester.MainModule : _ct == CalcTypes.FTDPenalty ? ReportRequester.FTDPenalty : ReportRequester.QuickCalc, _IC))
            {

                // The calling control is the first control in the top middle panel of the
                // failure-to-deposit parent or the single module parent. The retry logic below
                // tests its type to decide which calculation to run.
                grd.Caller = _ct == CalcTypes.FTDPenalty ? _IC.ParentFailureToDeposit.pnlMidTop.Controls[0] : _IC.ParentSingleModule.pnlMidTop.Controls[0];
                grd.RptFlds = hdrRow;
                grd.RepNo = rptNo;
                grd.ModNo = _ct == CalcTypes.FTDPenalty ? _IC.FTDPenaltyGeneralCtrl.ModNo : _IC.ModuleSelection.SelectedModNo;
                // Parameters print except for failure-to-deposit reports and report 5000.
                // Failure-to-deposit always uses jurisdiction code 1, and other reports take the
                // single module's code.
                grd.PrintParams = _ct == CalcTypes.FTDPenalty || rptNo == 5000 ? false : true;
                grd.JurCD = _ct == CalcTypes.FTDPenalty ? 1 : _IC.SingleModule.JurCD;
                // The jurisdiction description is looked up by code, and the lookup result is used
                // directly, so the code must exist in the jurisdiction table.
                grd.SelJur = _ind.JurInt.JurisDef.FindByJurCD(grd.JurCD).sDesc;

                grd.Comments = _IC.ReportSelection.CommentsOn;
                grd.ShowSort = _IC.ReportSelection.ShowSortOn;

                if (_ct == CalcTypes.FTDPenalty)
                {
                    // Failure-to-deposit reports use RC_TaxWorks only for the voucher worksheet,
                    // report 110, and RC_Intelligent for every other report number.
                    srr.SetCopyRight = (rptNo == 110 /*repVoucherWorksheetReport */? ReportingUtils.ReportCopyright.RC_TaxWorks : ReportingUtils.ReportCopyright.RC_Intelligent);
                }
                else
                {
                    if (rptNo == 490 /*repYearlyInterestandPenalty*/) { srr.SetCopyRight = ReportingUtils.ReportCopyright.RC_ForFun; }
                    else if (rptNo == 2001 /*repSingleModTaxAssessment*/ && !grd.ShowSort) { srr.SetCopyRight = ReportingUtils.ReportCopyright.RC_SingleModSort; }
                    else if (rptNo == 2001 /*repSingleModTaxAssessment*/ && grd.ShowSort) { srr.SetCopyRight = ReportingUtils.ReportCopyright.RC_SingleModSort; }
                    else if (rptNo == 2002 /*repSingleModTaxDebtPerDroppedTxn*/) { srr.SetCopyRight = ReportingUtils.ReportCopyright.RC_SingleModSort; }
                    else if (rptNo == 2006 /*repSingleModTaxDebtAssessment*/) { srr.SetCopyRight = ReportingUtils.ReportCopyright.RC_SingleModSort; }
                    else if (rptNo == 510 /*repInterestAndPenalty*/) { srr.SetCopyRight = ReportingUtils.ReportCopyright.RC_SingleModInterest; }
                    else if (rptNo == 530 /*repTotals*/) { srr.SetCopyRight = ReportingUtils.ReportCopyright.RC_SingleModInterest; }
                    else if (rptNo == 5000 /*repMasterReport*/) { srr.SetCopyRight = ReportingUtils.ReportCopyright.RC_SingleModMaster; }
                    else if (rptNo == 5020 /*repMasterQtrReport*/) { srr.SetCopyRight = ReportingUtils.ReportCopyright.RC_SingleModMaster; }
                    else if (rptNo == 5030 /*repMasterMoAdjReport*/) { srr.SetCopyRight = ReportingUtils.ReportCopyright.RC_SingleModMaster; }
                    else if (rptNo == 5050 /*repMasterYrEndOrMonthIndSumReport*/) { srr.SetCopyRight = ReportingUtils.ReportCopyright.RC_SingleModMasterYrEndOrMonthInd; }
                    else if (rptNo == 104 /*repPenalty*/) { srr.SetCopyRight = ReportingUtils.ReportCopyright.RC_SingleModInterest; }
                    else if (rptNo == 102 /*repState*/) { srr.SetCopyRight = ReportingUtils.ReportCopyright.RC_SingleModMaster; }
                    else if (rptNo == 1 /*repPenaltyApportionment*/) { srr.SetCopyRight = ReportingUtils.ReportCopyright.RC_SingleModInterest; }
                    else if (rptNo == 2010 /*repSingleModTaxDepReport*/) { srr.SetCopyRight = ReportingUtils.ReportCopyright.RC_SingleModSort; }
                }

                // Allows a single retry: after a calculation has run and the data is fetched
                // again, a second empty result ends the method with null.
                bool bMsgHasShown = false;

                // Runs at most twice. Data returned breaks out of the loop, a successful first
                // calculation continues it, and everything else returns null.
                while (true)
                {
                    // Get Data Relsult
                    srr.dtDet = grd.GetData();

                    // A non-null detail table is taken as success, even if it has no rows.
                    if (srr.dtDet != null)
                    {
                        // return File Information
                        hdrRow = grd.RptFlds;

                        if (_ct == CalcTypes.FTDPenalty)
                        {
                            // Failure-to-deposit reports 40 and 50 force the View option on the
                            // report selection control.
                            if (InList(rptNo, new int[] { 40, 50 })
                                && !_IC.ReportSelection.rdoView.Checked) { _IC.ReportSelection.rdoView.Checked = true; }
                        }
                        // Report 200 is titled and laid out as report 201, the assessment; the
                        // schedule (202) and voucher (203) file names are prepared below.
                        if (_ct == CalcTypes.FTDPenalty && rptNo == 200)
                        {
                            srr.ReportTitle = FTDRepTitles.RepTitle(201, _IC.FTDPenaltyGeneralCtrl.PenaltyNo, _IC.DMIGeneral.FileInfo[0].ClientName);
                            srr.ReportFileName = _ind.Root + @"\" + grd.SetReportName(201);
                        }
                        else
                        {
                            // Other reports take their title from the static report list when it
                            // has the number, and failure-to-deposit reports always use
                            // FTDRepTitles.
                            if (_ct != CalcTypes.FTDPenalty && _ind.StaticINData.ReportList.FindByRepRec(rptNo) != null) { srr.ReportTitle = _ind.StaticINData.ReportList.FindByRepRec(rptNo).RepName; }
                            else { srr.ReportTitle = FTDRepTitles.RepTitle(rptNo, _IC.FTDPenaltyGeneralCtrl.PenaltyNo, _IC.DMIGeneral.FileInfo[0].ClientName); }

                            srr.ReportFileName = _ind.Root + @"\" + grd.SetReportName(rptNo);
                        }


                        // The options control must be a Panel, or this cast throws.
                        srr.ReportOutPanel = (Panel)reportOptions;

                        // Only report 200 carries the extra overpayment and voucher tables and
                        // flags that ReportSelection_Report uses for its follow-up runs.
                        if (_ct == CalcTypes.FTDPenalty && rptNo == 200)
                        {
                            srr.dtFTDROFT1 = grd.rptFTDROFT;
                            srr.dtFTDROFT2 = grd.rptFTDROFT2;
                            srr.dtFTDVoucher = grd.rptFTDVoucher;
                            srr.PrintFTDSchedule = grd.FTDPrintSchedule;
                            srr.PrintFTDVoucher = grd.FTDPrintVoucher;
                            srr.ReportFTDSchedule = _ind.Root + @"\" + grd.SetReportName(202);
                            srr.ReportFTDVoucher = _ind.Root + @"\" + grd.SetReportName(203);
                        }

                        // Success path: leaves the loop and returns srr.
                        break;
                    }
                    else //May be because there is no DataSet, check for these reports which now require data results based on what calculations have been run
                    {

                        // Single module reports 490, 1, 510 and 104 run the module calculation
                        // when it has not been processed, or when it has but produced an empty
                        // TranSumOut. Other report numbers fall through to the null return.
                        if (grd.Caller is SingleModuleCtrl
                            && (!_IC.SingleModule.Processed || ProcessSingleModule())
                            && (rptNo == 490 /*repYearlyInterestandPenalty*/
                                || rptNo == 1 /*repPenaltyApportionment*/
                                || rptNo == 510 /*repInterestAndPenalty*/
                                || rptNo == 104 /*repPenalty*/))
                        {
                            // When the calculation sets Processed and this is the first retry, the
                            // loop fetches the data again.
                            SingleModule_Process();
                            // If Processed stays false, or a retry has already happened, control
                            // falls through to dispose srr and return null.
                            if (_IC.SingleModule.Processed == true && bMsgHasShown == false)
                            {
                                bMsgHasShown = true;
                                continue;
                            }
                        }

                        else if (grd.Caller is QuickCalcCtrl && !_IC.QuickCalc.Processed)
                        {
                            // A QuickCalc caller that has not processed runs the process button's
                            // logic once and then retries the fetch.
                            _IC.QuickCalc.btnProcess_Click(null, null);
                            if (_IC.QuickCalc.Processed == true && bMsgHasShown == false)
                            {
                                bMsgHasShown = true;
                                continue;
                            }
                        }

                        else if (_ct == CalcTypes.FTDPenalty && InList(rptNo, new int[] { 10, 40, 50, 110 }))
                        {
                            // Failure-to-deposit reports 10, 40, 50 and 110 run the regular
                            // calculation (argument 1). Success is judged by CompRegularResults
                            // being non-null.
                            FTDPenaltyGeneralCtrl_process(1);
                            if (_IC.FTDPenaltyGeneralCtrl.CompRegularResults != null && bMsgHasShown == false)
                            {
                                bMsgHasShown = true;
                                continue;
                            }
                        }
                        else if (_ct == CalcTypes.FTDPenalty && rptNo == 11 /*repOptimizedStormFund*/)
                        {
                            // Report 11 runs the optimization instead, and success is judged by
                            // CompOptimizedResults being non-null.
                            _IC.FTDPenaltyGeneralCtrl.btnOptimize_Click(null, null);
                            if (_IC.FTDPenaltyGeneralCtrl.CompOptimizedResults != null && bMsgHasShown == false)
                            {
                                bMsgHasShown = true;
                                continue;
                            }
                        }

                        // Just punt and return nothing
                        srr.Dispose();
                        // Callers must check for null: every caller in this file returns without
                        // printing when it gets one.
                        return null;
                    }
                }
            }

            // The caller owns the returned object and is responsible for disposing it.
            return srr;

        }
        /// <summary>
        /// Returns true only when the primary output's TranSumOut collection is empty;
        /// CreateReportObject uses this to rerun a module that is marked processed but has no
        /// summary output.
        /// </summary>
        private bool ProcessSingleModule()
        {
            return _IC.RunCompsPrimaryOut.TranSumOut.Count == 0 ? true : false; // When TranSumOut is enpty then call the SingleModule_Process


        }

        /// <summary>
        /// Runs when the CP568 control raises ViewCPLetter. It prints the report object held over
        /// by ReportSelection_Report, using the letter control's detail table, and then disposes
        /// it.
        /// </summary>
        private void FTDCP568_Report()
        {
            // HoldSRR is the SetReportRun kept by ReportSelection_Report for reports 40 or 50.
            var sr = _IC.FTDPenaltyCP568Ctrl.HoldSRR;

            sr.dtDet = _IC.FTDPenaltyCP568Ctrl.RptDet;
            sr.RunReport();
            sr.Dispose();

            // When the include-calculation box is checked, a separate report 10 is built and
            // printed after the letter, using the report selection's options panel.
            if (_IC.FTDPenaltyCP568Ctrl.chkIncludeCalc.Checked)
            {
                SetReportRun sr1 = CreateReportObject(_IC.ReportSelection.pnlOpt, 10);
                if (sr1 == null) { return; }
                sr1.RunReport();
                sr1.Dispose();

            }

        }

        /// <summary>
        /// Handler for the report selection control's floatdock event. If the control is floating,
        /// its floater is double-clicked with a null sender and the method returns 0. Otherwise the
        /// floater is double-clicked with the "FloatIt" sender and returns 1. When no floater is
        /// registered for the control, nothing happens and 0 is returned.
        /// </summary>
        private int ReportSelection_floatdock()
        {
            ControlFloater cf;

            // Floating and docked states are told apart here, before the floater is looked up, so
            // each state passes a different sender to Handle_DoubleClick.
            if (IsControlFloating(_IC.ReportSelection))
            {
                cf = (ControlFloater)_IC.DockExtender.Floaters.Find(_IC.ReportSelection);
                if (cf != null)
                {
                    cf.Handle_DoubleClick(null, null);
                }
                return 0;
            }

            // Only this path returns 1, so 1 means this call passed "FloatIt" to an existing
            // floater.
            cf = (ControlFloater)_IC.DockExtender.Floaters.Find(_IC.ReportSelection);
            if (cf != null)
            {
                cf.Handle_DoubleClick("FloatIt", null);
                return 1;
            }

            return 0;
        }
        /// <summary>
        /// Replaces the report selection control with a new one and wires its events to this form's
        /// handlers. The CloseReport event goes to the failure-to-deposit close handler when that
        /// parent is current, and to ReportSelection_CloseReport otherwise.
        /// </summary>
        private void ReportSelectionInitialization()
        {
            // The old control is passed to CheckUserControl before its reference is dropped and a
            // new one is created.
            CheckUserControl(_IC.ReportSelection);
            _IC.ReportSelection = null;

            _IC.ReportSelection = new ReportSelectionCtrl(_IC.MainFrm);

            // The new control's Report event points at ReportSelection_Report, so report requests
            // from it run through this file.
            _IC.ReportSelection.Report += ReportSelection_Report;

            if (currentParent is FailureToDepositParent)
            {
                _IC.ReportSelection.CloseReport += FTDForm_Closed;
            }
            else
            {
                _IC.ReportSelection.CloseReport += ReportSelection_CloseReport;
            }

            _IC.ReportSelection.GetReportList += ReportSelection_GetReportList;
            _IC.ReportSelection.floatdock += ReportSelection_floatdock;
        }
        /// <summary>
        /// Returns true when the caller should cancel what it was doing. With unsaved transcript
        /// changes, Yes validates and saves, No rejects the edits, and Cancel returns true. On
        /// every path that returns false, DataChanged is reset.
        /// </summary>
        private bool CheckForSingleModuleChanges()
        {
            // No prompt when DataChanged is false; the method then only resets the flag and
            // returns false.
            if (_IC.SingleModule.DataChanged)
            {
                DialogResult Response = DMIMessageBox.Show(_IC.MainFrm, "Unsaved Transcript exists.  Save?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                if (Response == DialogResult.Yes)
                {
                    UpdateDMIModuleDataSet();

                    // The grid edits are pushed into the dataset before the transcripts are
                    // tested. If the test reports a problem, the method cancels and DataChanged
                    // stays set.
                    bool cancelEntries = TranscriptDataTest(_IC.SingleModule.SelectedModule);

                    if (cancelEntries) { return true; }

                    SingleModule_SaveTranscriptChanges();
                    _IC.SingleModule.ResetGridFormat();
                }
                else if (Response == DialogResult.No)
                {
                    // Pending grid edits are still copied into the dataset before rejection, so
                    // the reject restores every pending change.
                    UpdateDMIModuleDataSet();
                    SingleModule_CancelTranscriptChanges();
                }
                else
                {
                    // Cancel returns before DataChanged is reset, so the prompt appears again next
                    // time.
                    return true;  // Cancel
                }


            }

            // Reached only after a save, a reject, or when nothing had changed.
            _IC.SingleModule.DataChanged = false;
            return false; // don't cancel

        }
        /// <summary>
        /// Reports whether any table has uncommitted rows, using GetChanges, which returns null
        /// when a table or dataset has no changes. With CheckTransData false, only the module
        /// dataset and the selected transcripts are checked. With it true, all transcript detail
        /// tables, the file transcripts and the module dataset are checked. When TransDataSet is
        /// null, that second path reports no changes.
        /// </summary>
        private bool SingleModule_CheckForChanges(bool CheckTransData)
        {
            bool changes = false;

            // With CheckTransData false, a null SelectedTranscripts is skipped rather than
            // dereferenced.
            if (!CheckTransData)
            {
                // we already know that there are transcript data changes so we are testing for a module edit change
                if (_IC.DMIModule.GetChanges() != null)
                {
                    changes = true;
                }
                else if (_IC.SingleModule.SelectedTranscripts != null && _IC.SingleModule.SelectedTranscripts.GetChanges() != null) { changes = true; }

            }
            else if (_IC.TransDataSet != null)
            {
                // we are testing for transcript data changes (transcript dataset is created when as DataView is selected - get rid of the extra processing that goes on for real time saves)
                if ((_IC.SingleModule.SelectedTranscripts != null && _IC.SingleModule.SelectedTranscripts.GetChanges() != null)
                || (_IC.TransExclude.TransExcl.GetChanges() != null)
                || (_IC.TransComments.TransComm.GetChanges() != null)
                || (_IC.TransXRef.TransXRef.GetChanges() != null)
                || (_IC.TransSOL.TransSOL.GetChanges() != null)
                || (_IC.TransAdvanced.TransAdvanced.GetChanges() != null)) { changes = true; }

                else if (_IC.SingleModule.FileTranscripts.GetChanges() != null) { changes = true; }
                else
                {
                    // One last time to see if changes occurred in the module edit
                    if (_IC.DMIModule.GetChanges() != null)
                    {
                        changes = true;
                    }

                }
            }


            // Defaults to false when no branch finds changes.
            return changes;
        }
        /// <summary>
        /// Rejects every uncommitted edit in the transcript tables and the module dataset, then
        /// reloads the single module and transcript detail controls and rebuilds the module
        /// selection list. Nothing past the first assignment happens when TransDataSet is null.
        /// </summary>
        private void SingleModule_CancelTranscriptChanges()
        {
            // Cancel any changes and repopulate grids and controls
            _IC.SingleModule.ClearMultiResults = false;

            // All the RejectChanges calls below assume these tables exist whenever TransDataSet
            // does.
            if (_IC.TransDataSet != null)
            {
                // Rejecting returns each table to its last accepted values, discarding added,
                // changed and deleted rows.
                _IC.TransDataSet.RejectChanges();
                _IC.SingleModule.FileTranscripts.RejectChanges();
                _IC.SingleModule.SelectedTranscripts.RejectChanges();
                _IC.TransExclude.TransExcl.RejectChanges();
                _IC.TransComments.TransComm.RejectChanges();
                _IC.TransXRef.TransXRef.RejectChanges();
                _IC.TransSOL.TransSOL.RejectChanges();
                _IC.TransAdvanced.TransAdvanced.RejectChanges();
                _IC.DMIModule.RejectChanges();

                // stop real-time update logic on transaction refresh
                using (ControlDataUtils cdu = new ControlDataUtils(_IC, ControlGroup.SingleModule))
                {
                    _IC.SingleModule.SuspendLayout();
                    cdu.LoadSingleModuleParent(_IC.SingleModule);
                    _IC.SingleModule.ResumeLayout();

                    // Update System Scheduling Transcript Tables
                    cdu.LoadSingleModuleParent(_IC.TransExclude);
                    cdu.LoadSingleModuleParent(_IC.TransComments);
                    cdu.LoadSingleModuleParent(_IC.TransXRef);
                    cdu.LoadSingleModuleParent(_IC.TransAdvanced);
                    cdu.LoadSingleModuleParent(_IC.TransSOL);

                    // get a new module table (because of a possible refresh) in SQL situation the DMIModule is refereshed before the cancel reject changes occurs
                    _IC.ParentSingleModule.ModSelection.SuspendLayout();
                    // Clone copies the module list's columns without its rows; the copy is
                    // refilled from the reverted module table and then replaces the old list.
                    DataTable modListTemp = _IC.ParentSingleModule.ModSelection.ModuleList.Clone();

                    // The empty copy is filled from the module table after the reject has restored
                    // it.
                    cdu.PopulateModuleSelectionTable(_IC.DMIModule.Module, ref modListTemp);

                    _IC.ParentSingleModule.ModSelection.ModuleList = modListTemp; // this uses the module grid to reload not modlistgridmember
                    _IC.ParentSingleModule.ModSelection.GridMods.Refresh();
                    _IC.ParentSingleModule.ModSelection.ResumeLayout();

                    // The transcript dataset from the reload is stored back so that later
                    // real-time transcript updates work on it.
                    _IC.TransDataSet = cdu.TDS; // To allow transcript real-time updates to happen
                } // stop real-time update logic on transaction refresh

                // Flags the single module control to refresh its module edit view, and the
                // selected module is then highlighted again.
                _IC.SingleModule.ModEditRefresh = true;

                // highlight the Module is nessecary
                _IC.ParentSingleModule.ModSelection.SelectModule();

            }
        }
        /// <summary>
        /// Copies the exclusion text and excluded flag onto the exclusion control.
        /// </summary>
        private void SingleModule_UpdateExclControl(string excl, int excluded)
        {
            _IC.TransExclude.ExcludedOn = excluded;
            _IC.TransExclude.Excl = excl;
        }
        /// <summary>
        /// Restores the previous module number and reselects it, undoing a new module selection
        /// that was abandoned.
        /// </summary>
        private void SingleModule_CancelNewMod(int oldModNo)
        {
            _IC.ModuleSelection.SelectedModNo = oldModNo;
            _IC.ModuleSelection.SelectModule();
        }
        /// <summary>
        /// Points each transcript detail control at the transaction identified by ModNo and TxnNo,
        /// so the detail panels show that row. The advanced and processing info controls also
        /// reload for it.
        /// </summary>
        private void SingleModule_SyncControls(int ModNo, int TxnNo, int RefNo, bool GATTOn, bool Susp, int TranCD)
        {

            _IC.TransExclude.ModNo = ModNo;
            _IC.TransExclude.RefNo = RefNo;
            // The exclusion code is read directly from the matching transcript row, so that row
            // must exist in SelectedTranscripts.
            _IC.TransExclude.ExcludedOn = _IC.SingleModule.SelectedTranscripts.FindByModNoTxnNo(ModNo, TxnNo).ExclCode;
            _IC.TransExclude.TxnNo = TxnNo;

            _IC.TransComments.ModNo = ModNo;
            _IC.TransComments.RefNo = RefNo;
            _IC.TransComments.TxnNo = TxnNo;

            _IC.TransXRef.ModNo = ModNo;
            _IC.TransXRef.RefNo = RefNo;
            _IC.TransXRef.TxnNo = TxnNo;

            // The advanced control gets its reference, GATT and suspended values set before
            // LoadControl, which receives the module, transaction and transaction code.
            _IC.TransAdvanced.RefNo = RefNo;
            _IC.TransAdvanced.GATTOn = GATTOn;
            _IC.TransAdvanced.Suspended = Susp;
            _IC.TransAdvanced.LoadControl(ModNo, TxnNo, TranCD);

            _IC.TransSOL.ModNo = ModNo;
            _IC.TransSOL.RefNo = RefNo;
            _IC.TransSOL.TxnNo = TxnNo;

            // System Scheduling
            if (_IC.TransProcessingInfo != null) // May be null if there are no Proc Control Codes on the Syestem
            {
                _IC.TransProcessingInfo.ModNo = ModNo;
                _IC.TransProcessingInfo.TxnNo = TxnNo;
                _IC.TransProcessingInfo.LoadTrans();
            }
        }
        /// <summary>
        /// Handler for the single module parent closing. It writes the run-to date and RM number
        /// into the local file defaults and saves them, saves the run-to date and module count into
        /// the data file's FileInfo when they changed, kills any running transcript viewer process,
        /// and disposes or clears the transcript and module controls.
        /// </summary>
        private void ParentSingleModule_Closing(object sender)
        {
            InterestNetSingleton.IntNetAppObj ind = InterestNetSingleton.IntNetAppObj.Instance;

            // Nothing is written to the local file defaults when there is no row for the current
            // file ID.
            TypedDataSets.dsLocalRW.FileDefaultsRow fdrLocal = ind.INLocalRW.FileDefaults.FindByIdentifier(_IC.CurrentFileID);

            if (fdrLocal != null)
            {

                // Each value is assigned only when it differs.
                if (fdrLocal.RunToSingle != _IC.SingleModule.RunToDate)
                {
                    fdrLocal.RunToSingle = _IC.SingleModule.RunToDate;
                }
                
                if (fdrLocal.RMSingle != _IC.SingleModule.RMNo)
                {
                    fdrLocal.RMSingle = _IC.SingleModule.RMNo;
                }

                // A copy of the local dataset is written to INLocalRW.dat for the FileDefaults
                // table. A non-zero result code is shown to the user, and the copy replaces the
                // in-memory dataset either way.
                DataSet modifiedRWData = ind.INLocalRW.Copy();
                string[] args = new string[1];
                args[0] = "FileDefaults";

                // UpdateIndexedTable is disposed when the block ends; the copy remains in use as
                // the new INLocalRW.
                using (UpdateIndexedTable ut = new UpdateIndexedTable(_ind.SysData + @"\INLocalRW.dat", modifiedRWData, args[0]))
                {
                    int svr = ut.Update(vdbDataLayer.IRPW, vdbDataLayer.OIRPW);

                    if (svr != 0)
                    {
                        DMIMessageBox.Show("An error occurred in saving the current module selected to the local database file.  Please contact Support for assistance and provide the following error code: " + svr.ToString(), "Error Saving Changes", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    // The copy is assigned inside the block and again after it; both assignments
                    // set the same object.
                    ind.INLocalRW = (TypedDataSets.dsLocalRW)modifiedRWData;
                }

                ind.INLocalRW = (TypedDataSets.dsLocalRW)modifiedRWData;
            }

            // Only the first FileInfo row is read and updated.
            TypedDataSets.dsGeneral.FileInfoRow fir = _IC.DMIGeneral.FileInfo[0];

            if (fir != null)
            {
                // As above, values are assigned only when they differ. The GetChanges check below
                // then decides whether the data file is written at all.
                if (fir.RunToMod != _IC.SingleModule.RunToDate)
                {
                    fir.RunToMod = _IC.SingleModule.RunToDate;
                }
                if (fir.ModCount != _IC.DMIModule.Module.Count)
                {
                    fir.ModCount = _IC.DMIModule.Module.Count;
                }

                // The same DataSet is passed as both the data sent and the data returned. A
                // non-zero result code is reported to the user, and closing continues.
                if (_IC.DMIGeneral.FileInfo.GetChanges() != null)
                {
                    DataSet senddata = _IC.DMIGeneral;
                    DataSet returnedData = _IC.DMIGeneral;
                    int svr = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref senddata, ref returnedData);

                    if (svr != 0)
                    {
                        DMIMessageBox.Show(_IC.MainFrm, "Error saving run to date and module count.  Error code: " + svr.ToString() + " Call Support.", "Conversion Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            // A transcript viewer process that is still running is killed.
            if (_ind.TranscriptView != null && _ind.TranscriptView.HasExited == false) { _ind.TranscriptView.Kill(); }
            // Closing these controls (destroying them) to stop event firing 
            if (_IC.TransDataSet != null) { _IC.TransDataSet.Dispose(); }
            if (_IC.TransAdvanced != null) { _IC.TransAdvanced.Dispose(); }
            if (_IC.TransComments != null) { _IC.TransComments.Dispose(); }
            if (_IC.TransExclude != null) { _IC.TransExclude.Dispose(); }
            if (_IC.TransProcessingInfo != null) { _IC.TransProcessingInfo.Dispose(); }
            if (_IC.TransSOL != null) { _IC.TransSOL.Dispose(); }
            if (_IC.TransXRef != null) { _IC.TransXRef.Dispose(); }
            if (_IC.QuickCalc != null) { _IC.QuickCalc.Dispose(); }
            if (_IC.ModuleSOL != null) { _IC.ModuleSOL.Dispose(); }
            if (_IC.ProcessingCodes != null) { _IC.ProcessingCodes.Dispose(); }
            if (_IC.ModuleProcessingInfo != null) { _IC.ModuleProcessingInfo.Dispose(); }
            if (_IC.ModuleEdit != null) { _IC.ModuleEdit.Dispose(); }
            if (_IC.AccountAnalysis != null) { _IC.AccountAnalysis.Dispose(); }
            if (_IC.ReportSelection != null) { _IC.ReportSelection.Dispose(); }

            // After disposal, the transcript references are cleared along with the module
            // selection, single module and module options references.
            _IC.TransDataSet = null;
            _IC.TransAdvanced = null;
            _IC.TransComments = null;
            _IC.TransExclude = null;
            _IC.TransProcessingInfo = null;
            _IC.TransSOL = null;
            _IC.TransXRef = null;
            _IC.ModuleSelection = null;
            _IC.SingleModule = null;
            _IC.ModuleOptions = null;
        }
        /// <summary>
        /// Restores or saves a control's size under its name through the main form's control sizer.
        /// GET applies a stored size only when it is not empty, and SET records the control's
        /// current size.
        /// </summary>
        private void ParentSingleModule_sizeControl(Control ctrl, string name, SystemSizingControl.ControlSizesAction action)
        {
            // An empty size from the sizer leaves the control at its current size.
            if (action == SystemSizingControl.ControlSizesAction.GET)
            {
                Size sz = _IC.MainFrm.SH.controlSizer.GetControlSize(name);

                if (sz.IsEmpty == false)
                {
                    ctrl.Size = sz;
                }
            }
            // GET and SET are checked separately, so each call acts only for the action passed.
            if (action == SystemSizingControl.ControlSizesAction.SET)
            {
                _IC.MainFrm.SH.controlSizer.SetContolSize(name, ctrl.Size);
            }
        }
        /// <summary>
        /// If the current option control is one of the transcript detail panels or the SOL custom
        /// profile panel, it is removed from the bottom panel and the panel and splitter are
        /// hidden. Any other option control is left in place.
        /// </summary>
        private void SingleModule_clearTransOption()
        {
            // Only the types listed here are cleared, so a report selection or CP568 control in
            // the option slot stays where it is.
            if (currentOptionControl is TranProcInfoCtrl
                || currentOptionControl is TransAdvancedCtrl
                || currentOptionControl is TransCommentsCtrl
                || currentOptionControl is TransExcludeCtrl
                || currentOptionControl is TransSOLCtrl
                || currentOptionControl is TransXRefCtrl
                || currentOptionControl is SOLCustomProfileCtrl)
            {

                // currentOptionControl is cleared as well, so no code keeps treating a removed
                // panel as active.
                _IC.ParentSingleModule.pnlMidBottom.Controls.Remove(currentOptionControl);
                _IC.ParentSingleModule.pnlMidBottom.Visible = false;
                _IC.ParentSingleModule.spltrMiddle.Visible = false;
                currentOptionControl = null;
            }
        }
    }
}
