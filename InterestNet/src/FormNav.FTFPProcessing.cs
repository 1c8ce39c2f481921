#region Imports
using System.Linq;
using System.Windows.Forms;
using DMICustomMessageBox;
using System;
using FarPoint.Win.Spread;
using System.Data;
using System.Resources;
using TypedDataSets;
using System.Text;
#endregion

namespace InterestNet
{
    public sealed partial class FormNav
    {
        #region Private Member Variables/Properties

        /// <summary>
        /// Sub that performs all of the required actions when a user completes
        ///   the FTFP Penalty User Control screens.  After all edits have been
        ///   performed successfully on the current penalty, the following tasks
        ///   must be performed in order to guarantee data integrity across the
        ///   various user controls comprising this set:
        ///     - Update current penalties in the instance of class FailureToFilePay
        ///       on which the FTFP option pages are based
        ///     - Merge the instance of type PenFTFPData in the current instance of
        ///       class iCalcData into the instance of type dmiPenFTFP dataset in
        ///       the current instance of class DMIModule for the current module
        ///     - Create the current penalty in preparation of integration with
        ///       PenaltySystem and InterestRates in order to compute current results
        ///     - Integrate with PenaltySystem in order to compute results
        ///     - Locate the PenaltyResults user control to the bottom of the
        ///       FailureToFilePay container and pass to it the updated results
        ///       along with a process button and formatted penalty selection results
        ///       from the instance of FailureToFilePay used throughout these
        ///   three options.
        /// </summary>

        private void FTFPPenaltyProcessing_process(bool LoadCalc)
        {

            // With no penalty loaded, the method returns silently without a message.
            if (_IC.FTFPSelectPenalty._ftfpp == null) return;

            int calcModno = _IC.FTFPSelectPenalty._ftfpp.ModNo;

            // The active-penalty count below is taken only after this update.
            _IC.FTFPSelectPenalty._ftfpp.UpdatePenalty();

            // Compute returns an object, so it is cast to int. With zero active penalties the
            // method stops before anything is merged.
            if ((int)_IC.FTFPSelectPenalty.ActivePenalties.Compute("count(CalcNo)", "active=true") == 0)
            {
                DMIMessageBox.Show(_IC.MainFrm, "All current penalties are set to off.  Please select at least one penalty prior to clicking the process button.", "No Selected Penalties", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The license check also runs before any merge. An expired license leaves DMIPenFTFP
            // unchanged.
            if (_ind.DateCurrent > _ind.DateExpiration)
            {
                DMIMessageBox.Show(_IC.MainFrm, "The license for this system has expired.  Please contact Support in order to obtain a valid system license.", "License Expired", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Five tables are merged into the module dataset here. PenFTFPExist and PenFTFPAssess
            // are not merged at this point.
            _IC.DMIPenFTFP.Merge(_IC.FTFPSelectPenalty._ftfpp.PenaltyFTFP.PenFTFPCalc);            
            _IC.DMIPenFTFP.Merge(_IC.FTFPSelectPenalty._ftfpp.PenaltyFTFP.PenFTFPNotice);
            _IC.DMIPenFTFP.Merge(_IC.FTFPSelectPenalty._ftfpp.PenaltyFTFP.PenFTFPInstall);
            _IC.DMIPenFTFP.Merge(_IC.FTFPSelectPenalty._ftfpp.PenaltyFTFP.PenFTFPBankrupt);           
            _IC.DMIPenFTFP.Merge(_IC.FTFPSelectPenalty._ftfpp.PenaltyFTFP.PenFTFPSuspensions);

            DateTime RetDueDate = DataUtil.IntDateToDateTime(_IC.FTFPPenaltyDetail.ReturnDue);

            PenaltySystemData.PenSuggestDataTable dtSugg = new PenaltySystemData.PenSuggestDataTable();
            PenaltySystemData.PenCurrentDataTable dtCurr = new PenaltySystemData.PenCurrentDataTable();
            PenaltySystemData.CalcNosDataTable dtCalcNos = new PenaltySystemData.CalcNosDataTable();
            PenaltyCompIn.RunPenDataTable dtRunPen = new PenaltyCompIn.RunPenDataTable();
            // The second value is 1 when the module's TCList is 0 and 2 otherwise. A module row
            // for calcModno must exist here.
            dtRunPen.AddRunPenRow(1, _IC.DMIModule.Module.FindByModNo(calcModno).TCList == 0 ? 1 : 2);

            // Only calc rows for this module with On equal to 1 are passed to the computation.
            foreach (DataRow row in _IC.DMIPenFTFP.PenFTFPCalc.Select("ModNo=" + calcModno.ToString()))
            {
                TypedDataSets.dsPenFTFP.PenFTFPCalcRow dr=(TypedDataSets.dsPenFTFP.PenFTFPCalcRow) row;
                if (dr.On == 1)
                {
                    PenaltySystemData.CalcNosRow cnRow = dtCalcNos.NewCalcNosRow();
                    cnRow.CalcNo = dr.CalcNo;
                    cnRow.PenNo = dr.PenNo;
                    dtCalcNos.AddCalcNosRow(cnRow);
                }
            }

            // Each call overwrites FTFPPenaltyDetail.RetDueOk, so after this loop the flag holds
            // the result for the last CalcNos row only. Passing false means the over-assessment
            // date is checked and the screen override is not.
            foreach (PenaltySystemData.CalcNosRow calcRow in dtCalcNos)
            {
                CheckReturnDueDate(calcRow.PenNo, calcRow.CalcNo, calcModno,false);
            }

            using (ComputePenaltyResults cpr = new ComputePenaltyResults(ref _IC))
            {
                cpr.ModNo = calcModno;
                // The computation is always given PenNo 100001, whichever penalties are active.
                cpr.PenNo = 100001;
                cpr.RetDueDate = RetDueDate;
                cpr.RunPen = dtRunPen;
                cpr.CalcNos = dtCalcNos;
                cpr.InterestComponant = false;
                cpr.PenaltySummary = _IC.FTFPSelectPenalty._ftfpp.Penalties;

                System.Collections.ArrayList al = null;

                // The list starts as null and is passed by reference. When LoadCalc is true, false
                // is passed as the second argument.
                cpr.RunComps(ref al, !LoadCalc);

                // A nonzero Success means the computation did not succeed. Results are cleared and
                // all four detail grids are reformatted. The method returns before ReportsEnabled
                // is set and before Processed is set.
                if (cpr.Success != 0)
                {
                    _IC.FTFPSelectPenalty.ClearResults();
                    _IC.FTFPPenaltyDetail.ClearResults();
                    _IC.FTFPPenaltyDetail.FormatGrids(_IC.FTFPPenaltyDetail.sprdBankrupt_Sheet1);
                    _IC.FTFPPenaltyDetail.FormatGrids(_IC.FTFPPenaltyDetail.sprdInstallments_Sheet1);
                    _IC.FTFPPenaltyDetail.FormatGrids(_IC.FTFPPenaltyDetail.sprdNotice_Sheet1);
                    _IC.FTFPPenaltyDetail.FormatGrids(_IC.FTFPPenaltyDetail.sprdSusp_Sheet1);
                    return;
                }

                #region Set spreads results

                // This is the sum of every reported result and is shown in txtResult.
                double dblTotal = 0;
                // For each active penalty.
                foreach (DataRow currentRow in _IC.FTFPSelectPenalty.ActivePenalties.Select("Active = true"))
                {
                    // Cast row.
                    PenaltySystemData.PenaltyActiveRow fpCurrentRow = (PenaltySystemData.PenaltyActiveRow)currentRow;

                    // Check if is NOT filing a return penalty (pen a1).
                    if (fpCurrentRow.PenNo == 100001)
                    {
                        // A1 and A2 results both come from the first PenaltyResults row. The row
                        // to update is found by calcModno, not by the active row's own ModNo.
                        _IC.FTFPSelectPenalty.ActivePenalties.FindByModNoPenNoCalcNo(calcModno, fpCurrentRow.PenNo, fpCurrentRow.CalcNo).Result = cpr.CalcResults.PenaltyResults[0].ftf_a1_res;
                        _IC.FTFPSelectPenalty.ActivePenalties.FindByModNoPenNoCalcNo(calcModno, fpCurrentRow.PenNo, fpCurrentRow.CalcNo).Report = true;
                        dblTotal += cpr.CalcResults.PenaltyResults[0].ftf_a1_res;
                    }
                    else
                    {
                        // Check if is NOT paying a balance due penalty (pen a2).
                        if (fpCurrentRow.PenNo == 100002)
                        {
                            _IC.FTFPSelectPenalty.ActivePenalties.FindByModNoPenNoCalcNo(calcModno, fpCurrentRow.PenNo, fpCurrentRow.CalcNo).Result = cpr.CalcResults.PenaltyResults[0].ftp_a2_res;
                            _IC.FTFPSelectPenalty.ActivePenalties.FindByModNoPenNoCalcNo(calcModno, fpCurrentRow.PenNo, fpCurrentRow.CalcNo).Report = true;
                            dblTotal += cpr.CalcResults.PenaltyResults[0].ftp_a2_res;
                        }
                        else if (cpr.CalcResults.FtpA3results.FindByPenNo(fpCurrentRow.CalcNo) != null)
                        {
                            _IC.FTFPSelectPenalty.ActivePenalties.FindByModNoPenNoCalcNo(calcModno, fpCurrentRow.PenNo, fpCurrentRow.CalcNo).Result = cpr.CalcResults.FtpA3results.FindByPenNo(fpCurrentRow.CalcNo).ResultAmount;
                            _IC.FTFPSelectPenalty.ActivePenalties.FindByModNoPenNoCalcNo(calcModno, fpCurrentRow.PenNo, fpCurrentRow.CalcNo).Report = true;
                            dblTotal += cpr.CalcResults.FtpA3results.FindByPenNo(fpCurrentRow.CalcNo).ResultAmount;
                        }
                    }
                }
                _IC.FTFPSelectPenalty.FormatSpread();
                _IC.FTFPPenaltyDetail.FormatAmountsInTextBox(_IC.FTFPPenaltyDetail.txtResult, dblTotal);
                #endregion
                _IC.FTFPPenaltyDetail.Processed = true;
            }
            // Reports are enabled even when LoadCalc is true.
            _IC.ModOptionFTFP.ReportsEnabled = true;
            // Do not display screen to user
            if (LoadCalc == true)
            {
                // With LoadCalc, results are computed and stored but the results panel is not
                // built or shown.
                return;
            }
            string strCalcTran1 = "", strCalcTran2 = "";
            // TCList selects the transaction-code pair shown in the headers. With 0, A1 shows code
            // 160 and all other penalties show 270. Otherwise both show 5060.
            if (_IC.FTFPSelectPenalty._ftfpp.TCList == 0)
            {
                strCalcTran1 = _ind.StaticINData.TranCode.FindByTranCD(160) == null ? "160 = (Description Not Found)" : "160 = " + _ind.StaticINData.TranCode.FindByTranCD(160).sDesc.ToString();
                strCalcTran2 = _ind.StaticINData.TranCode.FindByTranCD(270) == null ? "270 = (Description Not Found)" : "270 = " + _ind.StaticINData.TranCode.FindByTranCD(270).sDesc.ToString();
            }
            else
            {
                strCalcTran1 = _ind.StaticINData.TranCode.FindByTranCD(5060) == null ? "5060 = (Description Not Found)" : "5060 = " + _ind.StaticINData.TranCode.FindByTranCD(5060).sDesc.ToString();
                strCalcTran2 = _ind.StaticINData.TranCode.FindByTranCD(5060) == null ? "5060 = (Description Not Found)" : "5060 = " + _ind.StaticINData.TranCode.FindByTranCD(5060).sDesc.ToString();
            }

            // The copy is iterated so the loop does not run over the live active-penalty table.
            PenaltySystemData.PenaltyActiveDataTable fpa = new PenaltySystemData.PenaltyActiveDataTable();

            fpa.Merge(_IC.FTFPSelectPenalty.ActivePenalties);
            foreach (PenaltySystemData.PenaltyActiveRow fprow in fpa)
            {
                if (fprow.Active)
                {
                    // Each active penalty writes the same three header rows into both tables: a
                    // 160-dash bar, the description and another bar. This keeps the suggested and
                    // current grids aligned. For example, two active penalties add six header rows
                    // to each table.
                    StringBuilder sbMsgPenalty = new StringBuilder();
                    if (fprow.PenNo == 100001)
                    {
                        sbMsgPenalty.Append(strCalcTran1.ToString());
                    }
                    else
                    {
                        sbMsgPenalty.Append(strCalcTran2.ToString());
                    }
                    object strDashes16 = "".PadRight(160, '-');
                    dtSugg.AddPenSuggestRow(strDashes16.ToString(), DateTime.MinValue, 0, DateTime.MinValue, DateTime.MinValue);
                    dtCurr.AddPenCurrentRow(strDashes16.ToString(), DateTime.MinValue, 0, DateTime.MinValue, DateTime.MinValue);

                    // Add the proper description value.
                    strDashes16 = fprow.PenDesc;
                    dtSugg.AddPenSuggestRow(strDashes16.ToString(), DateTime.MinValue, 0, DateTime.MinValue, DateTime.MinValue);
                    dtCurr.AddPenCurrentRow(strDashes16.ToString(), DateTime.MinValue, 0, DateTime.MinValue, DateTime.MinValue);

                    // Add another '-' bar at the end to demarkate the start of
                    // the detail section.
                    strDashes16 = "".PadRight(160, '-');
                    dtSugg.AddPenSuggestRow(strDashes16.ToString(), DateTime.MinValue, 0, DateTime.MinValue, DateTime.MinValue);
                    dtCurr.AddPenCurrentRow(strDashes16.ToString(), DateTime.MinValue, 0, DateTime.MinValue, DateTime.MinValue);

                    /*
                     *For each suggest detail
                     */
                    foreach (PenaltyCompOut.pen_resRow penres in _IC.CompPenOut.pen_res.Select("pencode=" + fprow.PenNo + " and pnum=" + fprow.CalcNo))
                    {
                        PenaltySystemData.PenSuggestRow drNew = dtSugg.NewPenSuggestRow();
                        // Codes are right-aligned to five characters, so 160 becomes "  160".
                        drNew.TranCode = penres.icode.ToString().PadLeft(5, ' ');
                        drNew.TranDate = DataUtil.IntDateToDateTime(penres.pen_date);
                        drNew.TranAmount = penres.pen_amt;
                        // Check if a Suspension Date exists.
                        if (penres.susp_date > 0)
                        {
                            drNew.SuspDate = DataUtil.IntDateToDateTime(penres.susp_date);
                        }
                        // Check if an Adjustment Date exists.
                        if (penres.adj_date > 0)
                        {
                            drNew.AdjDate = DataUtil.IntDateToDateTime(penres.adj_date);
                        }
                        dtSugg.AddPenSuggestRow(drNew);
                    }
                    /*
                     * For each current detail row.
                     */
                    int cntRows = 0;
                    // This is a per-penalty total of the existing transactions, separate from the
                    // results total above.
                    double dblTotal = 0;

                    foreach (DataRow row in _IC.DMIPenFTFP.PenFTFPExist.Select("ModNo = " + calcModno.ToString() + " and PenNo=" + fprow.PenNo.ToString() + " and CalcNo=" + fprow.CalcNo.ToString()))
                    {
                        dsPenFTFP.PenFTFPExistRow penRow=(dsPenFTFP.PenFTFPExistRow) row;

                        // Every PenFTFPExist row must have a matching transcript row for this
                        // module.
                        dsModule.TranscriptRow curTrans = _IC.DMIModule.Transcript.FindByModNoTxnNo(calcModno, penRow.TxnNo);
                        PenaltySystemData.PenCurrentRow drNew = dtCurr.NewPenCurrentRow();
                        drNew.TranCode = curTrans.TranCD.ToString().PadLeft(5, ' ');
                        drNew.TranDate = DataUtil.IntDateToDateTime(curTrans.TxnDT);
                        drNew.TranAmount = curTrans.TxnAMT;
                        // Check if a Suspension Date exists.
                        if (curTrans.SuspDT > 0)
                        {
                            drNew.SuspDate = DataUtil.IntDateToDateTime(curTrans.SuspDT);
                        }
                        // Check if an Adjustment Date exists.
                        if (curTrans.AdjDT > 0)
                        {
                            drNew.AdjDate = DataUtil.IntDateToDateTime(curTrans.AdjDT);
                        }
                        // Add row.
                        dtCurr.AddPenCurrentRow(drNew);
                        cntRows += 1;
                        dblTotal += curTrans.TxnAMT;
                    }

                    /*
                     * Add total line because we have more than one detail row.
                     */
                    if (cntRows > 1)
                    {
                        // Add header row to pass line.
                        dtCurr.AddPenCurrentRow("totalheader", DateTime.MinValue, 0, DateTime.MinValue, DateTime.MinValue);
                        // Add total line.
                        dtCurr.AddPenCurrentRow("total", DateTime.MinValue, dblTotal, DateTime.MinValue, DateTime.MinValue);
                    }
                }
            }

            // Initialize PenaltyData instance if it is null
            if (_IC.PenaltyData == null)
                _IC.PenaltyData = new PenaltySystemData();

            // The tables are cleared before the merge so rows from an earlier run do not remain
            // beside the new ones.
            _IC.PenaltyData.PenCurrent.Clear();
            _IC.PenaltyData.PenSuggest.Clear();

            _IC.PenaltyData.PenCurrent.Merge(dtCurr);
            _IC.PenaltyData.PenSuggest.Merge(dtSugg);

            if (_IC.PenaltyData.PenCurrent.Count() > 0 || _IC.PenaltyData.PenSuggest.Count() > 0)
            {
                PenaltyResultsInitialization();
                _IC.PenaltyResults.IC = this._IC;
                _IC.PenaltyResults.ModNo = _IC.FTFPSelectPenalty._ftfpp.ModNo;
                _IC.PenaltyResults.PenNo = 100001;
                _IC.PenaltyResults.LoadControl();

                /*
                 *To properly anchor the penalty results for the multiple failure to
                 *file penalty types (A3, A4) below the penalty selection, we have to
                 *add the control to a predefined panel on the
                 *FailureToFilePayContainer.
                */
                FTFPPenaltyDetailHeight = _IC.FTFPPenaltyDetail.Height;

                // The panel takes the results control's height so the docked control fits it.
                _IC.ParentFailureToFilePay.pnlMidBottom.Height = _IC.PenaltyResults.Height;
                _IC.ParentFailureToFilePay.pnlMidBottom.Controls.Add(_IC.PenaltyResults);
                _IC.PenaltyResults.Visible = true;
                _IC.PenaltyResults.Dock = DockStyle.Top;
                _IC.ParentFailureToFilePay.pnlMidBottom.Visible = true;
                _IC.ParentFailureToFilePay.spltrMiddle.Visible = true;
                // The selection controls stay disabled while the results panel is the current
                // option.
                _IC.PenaltyModuleSelection.Enabled = false;
                _IC.ModOptionFTFP.Enabled = false;
                _IC.FTFPSelectPenalty.Enabled = false;
                _IC.PenaltyResults.Focus();
                currentOptionControl = _IC.PenaltyResults;
            }
            else
            {
                // No penalties selected for calculation.
                DMIMessageBox.Show(_IC.MainFrm, "No penalties selected for calculation.", "Select Penalty",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void CheckReturnDueDate(int penNo, int calcNo, int modNo, bool screenDateCheck)
        {
            bool dateOk = true;
            // Only PenNo 100002 is checked. Every other penalty leaves RetDueOk true.
            if (penNo == 100002)
            {
                bool blnRetDue = false;
                int fptrdt = _IC.FTFPPenaltyDetail.ReturnDue;
                //If has transactions assosiated, compare their dates
                if (_IC.FTFPSelectPenalty._ftfpp.PenaltyFTFP.PenFTFPAssess.Select("ModNo=" + modNo.ToString() + " and PenNo=" + penNo.ToString() + " and CalcNo=" + calcNo.ToString()).Length > 0)
                {
                    foreach (DataRow prow in _IC.FTFPSelectPenalty._ftfpp.PenaltyFTFP.PenFTFPAssess.Select("ModNo=" + modNo.ToString() + " and PenNo=" + penNo.ToString() + " and CalcNo=" + calcNo.ToString()))
                    {
                        dsPenFTFP.PenFTFPAssessRow fpar=(dsPenFTFP.PenFTFPAssessRow)prow;

                        dsModule.TranscriptRow trow = _IC.DMIModule.Transcript.FindByModNoTxnNo(modNo, fpar.TxnNo);
                        // A transaction's date is its adjustment date when that is positive,
                        // otherwise its transaction date. For example, AdjDT 0 falls back to
                        // TxnDT. One matching transaction is enough.
                        int rdt = trow.AdjDT > 0 ? trow.AdjDT : trow.TxnDT;
                        if (fptrdt == rdt)
                        {
                            blnRetDue = true;
                            break;
                        }
                    }
                }

                else if (_IC.FTFPSelectPenalty._ftfpp.PenaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(modNo, penNo, calcNo) != null && _IC.FTFPSelectPenalty._ftfpp.PenaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(modNo, penNo, calcNo).OverAssess == 1 && screenDateCheck == false)
                {
                    int rdt = _IC.FTFPSelectPenalty._ftfpp.PenaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(modNo, penNo, calcNo).OverAssessDT;
                    if (fptrdt == rdt)
                    {
                        blnRetDue = true;
                    }
                    else if (rdt == 0)
                    {
                        blnRetDue = true;
                    }
                }
                else if (_IC.FTFPPenaltyDetail.Override && screenDateCheck != false)
                {
                    int rdt = _IC.FTFPPenaltyDetail.OverrideDate;
                    if (fptrdt == rdt)
                    {
                        blnRetDue = true;
                    }
                    else if (rdt == 0)
                    {
                        blnRetDue = true;
                    }
                }
                else
                {
                    blnRetDue = true;
                }

                dateOk = blnRetDue;
            }

            _IC.FTFPPenaltyDetail.RetDueOk = dateOk;
        }

        /// <summary>
        /// Method to check the Penalties return due date versus the return due date on the Notice Document.
        /// Methtod check first for transaction assosiated with a penalty.  If transactions are assosiated
        /// their dates are compared with the return due date.  Se a flag in the FTFPPenaltyDetail screen to toggle a warning label if it set.
        /// The return due date associated with the notice is check versus the days between date.
        /// </summary>
        /// <param name="screenCheck">Flags this method is the user clicks the warning label.</param>
        private void FTFPPenaltyDetail_checkReturDue(bool screenCheck)
        {
            // This guard skips the check once the selection control is disposed.
            if (_IC.FTFPSelectPenalty != null && !_IC.FTFPSelectPenalty.IsDisposed)
            {
                CheckReturnDueDate(_IC.FTFPSelectPenalty._ftfpp.PenNo, _IC.FTFPSelectPenalty._ftfpp.CalcNo, _IC.FTFPSelectPenalty._ftfpp.ModNo, screenCheck);

                if (_IC.FTFPSelectPenalty._ftfpp.PenNo == 100002)
                {
                    // The warning is only updated for PenNo 100002. For other penalties it keeps
                    // its previous state.
                    _IC.FTFPPenaltyDetail.WarningVisible = !_IC.FTFPPenaltyDetail.RetDueOk;
                }
            }
        }
        #endregion
    }
}
