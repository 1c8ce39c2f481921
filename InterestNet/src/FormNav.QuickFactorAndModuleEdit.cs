/*
 * Manages the controls shown in the bottom-middle panel of the form's parent views: the Quick
 * Factor calculator, the module editor and a set of transaction and module option controls. Each
 * docking handler takes the previously shown option control out of the single-module panel,
 * records the new one in currentOptionControl and sizes the panel to the docked bounds of its
 * floater. QuickFactorInit creates the Quick Factor control and wires its events. Its Process
 * handler then runs ComputeResults and writes the figures back into the control, and its
 * RunReports handler feeds those figures to the report engine. SaveQFState and SetQFState copy the
 * control's inputs and results to and from _IC.QFState. ModuleEdit_Closed rejects pending Module
 * and TIN changes, disposes the editor and its floater, and restores the layout for whichever
 * parent is current.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;


using ReportingUtils;

using System.IO.IsolatedStorage;




using ProductLicensingForms;


namespace InterestNet
{
    public sealed partial class FormNav
    {
        /// <summary>
        /// Runs when the TransSOL control docks. Any other control shown in pnlMidBottom is removed
        /// first. The panel height is then set from the floater's DockState.DockBounds, so the
        /// panel matches the size the control had when it docked. Every *_Docking handler below
        /// follows this same three-step pattern for its own control.
        /// </summary>
        private void TransSOL_Docking(object sender, EventArgs e)
        {
            if (currentOptionControl != null)
            {
                // The control is removed only when it differs from the one now docking, so docking
                // the control that is already current leaves it in the panel.
                if (!(currentOptionControl.Equals(_IC.TransSOL)))
                {
                    _IC.ParentSingleModule.pnlMidBottom.Controls.Remove(currentOptionControl);
                }
            }
            currentOptionControl = _IC.TransSOL;
            // The floater is looked up by its control in DockExtender.Floaters and cast to
            // ControlFloater to reach its DockState.
            _IC.ParentSingleModule.pnlMidBottom.Height = ((ControlFloater)_IC.DockExtender.Floaters.Find(_IC.TransSOL)).DockState.DockBounds.Height;
        }
        /// <summary>
        /// Same pattern as TransSOL_Docking, for _IC.TransAdvanced.
        /// </summary>
        private void TransAdvanced_Docking(object sender, EventArgs e)
        {
            if (currentOptionControl != null)
            {
                if (!(currentOptionControl.Equals(_IC.TransAdvanced)))
                {
                    _IC.ParentSingleModule.pnlMidBottom.Controls.Remove(currentOptionControl);
                }
            }
            currentOptionControl = _IC.TransAdvanced;
            _IC.ParentSingleModule.pnlMidBottom.Height = ((ControlFloater)_IC.DockExtender.Floaters.Find(_IC.TransAdvanced)).DockState.DockBounds.Height;
        }
        /// <summary>
        /// Same pattern, for _IC.TransXRef.
        /// </summary>
        private void TransXRef_Docking(object sender, EventArgs e)
        {
            if (currentOptionControl != null)
            {
                if (!(currentOptionControl.Equals(_IC.TransXRef)))
                {
                    _IC.ParentSingleModule.pnlMidBottom.Controls.Remove(currentOptionControl);
                }
            }
            currentOptionControl = _IC.TransXRef;
            _IC.ParentSingleModule.pnlMidBottom.Height = ((ControlFloater)_IC.DockExtender.Floaters.Find(_IC.TransXRef)).DockState.DockBounds.Height;
        }
        /// <summary>
        /// Same pattern, for _IC.TransExclude.
        /// </summary>
        private void TransExclude_Docking(object sender, EventArgs e)
        {
            if (currentOptionControl != null)
            {
                if (!(currentOptionControl.Equals(_IC.TransExclude)))
                {
                    _IC.ParentSingleModule.pnlMidBottom.Controls.Remove(currentOptionControl);
                }
            }
            currentOptionControl = _IC.TransExclude;
            _IC.ParentSingleModule.pnlMidBottom.Height = ((ControlFloater)_IC.DockExtender.Floaters.Find(_IC.TransExclude)).DockState.DockBounds.Height;
        }
        /// <summary>
        /// Same pattern, for _IC.TransComments.
        /// </summary>
        private void TransComments_Docking(object sender, EventArgs e)
        {
            if (currentOptionControl != null)
            {
                if (!(currentOptionControl.Equals(_IC.TransComments)))
                {
                    _IC.ParentSingleModule.pnlMidBottom.Controls.Remove(currentOptionControl);
                }
            }
            currentOptionControl = _IC.TransComments;
            _IC.ParentSingleModule.pnlMidBottom.Height = ((ControlFloater)_IC.DockExtender.Floaters.Find(_IC.TransComments)).DockState.DockBounds.Height;
        }
        /// <summary>
        /// Same pattern, for _IC.ModuleEdit.
        /// </summary>
        private void ModuleEdit_Docking(object sender, EventArgs e)
        {
            if (currentOptionControl != null)
            {
                if (!(currentOptionControl.Equals(_IC.ModuleEdit)))
                {
                    _IC.ParentSingleModule.pnlMidBottom.Controls.Remove(currentOptionControl);
                }
            }
            currentOptionControl = _IC.ModuleEdit;
            _IC.ParentSingleModule.pnlMidBottom.Height = ((ControlFloater)_IC.DockExtender.Floaters.Find(_IC.ModuleEdit)).DockState.DockBounds.Height;
        }
        /// <summary>
        /// Same pattern, for _IC.ProcessingCodes.
        /// </summary>
        private void ProcessingCodes_Docking(object sender, EventArgs e)
        {
            if (currentOptionControl != null)
            {
                if (!(currentOptionControl.Equals(_IC.ProcessingCodes)))
                {
                    _IC.ParentSingleModule.pnlMidBottom.Controls.Remove(currentOptionControl);
                }
            }
            currentOptionControl = _IC.ProcessingCodes;
            _IC.ParentSingleModule.pnlMidBottom.Height = ((ControlFloater)_IC.DockExtender.Floaters.Find(_IC.ProcessingCodes)).DockState.DockBounds.Height;
        }
        /// <summary>
        /// Same pattern, for _IC.QuickFactor.
        /// </summary>
        private void QuickFactor_Docking(object sender, EventArgs e)
        {
            if (currentOptionControl != null)
            {
                if (!(currentOptionControl.Equals(_IC.QuickFactor)))
                {
                    _IC.ParentSingleModule.pnlMidBottom.Controls.Remove(currentOptionControl);
                }
            }
            currentOptionControl = _IC.QuickFactor;
            _IC.ParentSingleModule.pnlMidBottom.Height = ((ControlFloater)_IC.DockExtender.Floaters.Find(_IC.QuickFactor)).DockState.DockBounds.Height;
        }
        /// <summary>
        /// Same pattern, for _IC.ReportSelection.
        /// </summary>
        private void ReportSelection_Docking(object sender, EventArgs e)
        {
            if (currentOptionControl != null)
            {
                if (!(currentOptionControl.Equals(_IC.ReportSelection)))
                {
                    _IC.ParentSingleModule.pnlMidBottom.Controls.Remove(currentOptionControl);
                }
            }
            currentOptionControl = _IC.ReportSelection;
            _IC.ParentSingleModule.pnlMidBottom.Height = ((ControlFloater)_IC.DockExtender.Floaters.Find(_IC.ReportSelection)).DockState.DockBounds.Height;
        }
        /// <summary>
        /// Same pattern, for _IC.ModuleSOL.
        /// </summary>
        private void ModuleSOL_Docking(object sender, EventArgs e)
        {
            if (currentOptionControl != null)
            {
                if (!(currentOptionControl.Equals(_IC.ModuleSOL)))
                {
                    _IC.ParentSingleModule.pnlMidBottom.Controls.Remove(currentOptionControl);
                }
            }
            currentOptionControl = _IC.ModuleSOL;
            _IC.ParentSingleModule.pnlMidBottom.Height = ((ControlFloater)_IC.DockExtender.Floaters.Find(_IC.ModuleSOL)).DockState.DockBounds.Height;
        }
        /// <summary>
        /// Same pattern, for _IC.ModuleProcessingInfo.
        /// </summary>
        private void ModuleProcessingInfo_Docking(object sender, EventArgs e)
        {
            if (currentOptionControl != null)
            {
                if (!(currentOptionControl.Equals(_IC.ModuleProcessingInfo)))
                {
                    _IC.ParentSingleModule.pnlMidBottom.Controls.Remove(currentOptionControl);
                }
            }
            currentOptionControl = _IC.ModuleProcessingInfo;
            _IC.ParentSingleModule.pnlMidBottom.Height = ((ControlFloater)_IC.DockExtender.Floaters.Find(_IC.ModuleProcessingInfo)).DockState.DockBounds.Height;
        }
        /// <summary>
        /// Same pattern, for _IC.TransProcessingInfo.
        /// </summary>
        private void TransProcessingInfo_Docking(object sender, EventArgs e)
        {
            if (currentOptionControl != null)
            {
                if (!(currentOptionControl.Equals(_IC.TransProcessingInfo)))
                {
                    _IC.ParentSingleModule.pnlMidBottom.Controls.Remove(currentOptionControl);
                }
            }
            currentOptionControl = _IC.TransProcessingInfo;
            _IC.ParentSingleModule.pnlMidBottom.Height = ((ControlFloater)_IC.DockExtender.Floaters.Find(_IC.TransProcessingInfo)).DockState.DockBounds.Height;
        }
        /// <summary>
        /// Same pattern, for _IC.AccountAnalysis.
        /// </summary>
        private void AccountAnalysis_Docking(object sender, EventArgs e)
        {
            if (currentOptionControl != null)
            {
                if (!(currentOptionControl.Equals(_IC.AccountAnalysis)))
                {
                    _IC.ParentSingleModule.pnlMidBottom.Controls.Remove(currentOptionControl);
                }
            }
            currentOptionControl = _IC.AccountAnalysis;
            _IC.ParentSingleModule.pnlMidBottom.Height = ((ControlFloater)_IC.DockExtender.Floaters.Find(_IC.AccountAnalysis)).DockState.DockBounds.Height;
        }
        /// <summary>
        /// Clears _ind.DayCounterForm once the form it referred to is disposed, so the field no
        /// longer points at a disposed object.
        /// </summary>
        private void dcf_Disposed(object sender, EventArgs e)
        {
            _ind.DayCounterForm = null;
        }


        #region "Quick Factor Control Subs"
        /// <summary>
        /// Zeroes every computed result on the Quick Factor control and disables its report. The
        /// inputs, such as amount, dates and interest table, are left as entered. Process calls
        /// this on a failed computation, and the control's clearResults event is wired to it.
        /// </summary>
        private void ClearQuickFactorResults()
        {
            _IC.QuickFactor.DefInt = 0;
            _IC.QuickFactor.OverPayInt = 0;
            _IC.QuickFactor.Principle = 0;
            _IC.QuickFactor.Total = 0;
            _IC.QuickFactor.UnderPay = 0;
            _IC.QuickFactor.OverPay = 0;
            _IC.QuickFactor.TaxMot = 0;
            _IC.QuickFactor.UnderPayLC = 0;
            _IC.QuickFactor.OverPayLC = 0;
            _IC.QuickFactor.TaxMotLC = 0;
            _IC.QuickFactor.ReportEnabled = false;
        }

        /// <summary>
        /// Handles the Quick Factor control's Close event. It first puts the control's floater into
        /// a hidden, non-floating state, then removes the control from the panel if it was docked
        /// there.
        /// </summary>
        private void QuickFactor_Close()
        {
            var ctrlFloater = (ControlFloater)_IC.DockExtender.Floaters.Find(_IC.QuickFactor);
            // Find may return no floater for the control, and in that case the floater reset is
            // skipped.
            if (ctrlFloater != null)
            {
                ctrlFloater.IsFloating = false;
                ctrlFloater.IsFloatDocked = false;
                ctrlFloater.Hide(true);
                // StickerHandle is reset to IntPtr.Zero along with the floating flags, so the
                // floater keeps no handle from its previous state.
                ctrlFloater.StickerHandle = IntPtr.Zero;
                ctrlFloater.DockState.DocButton.Text = Convert.ToChar(228) + "";
            }
            if (currentOptionControl != null)
            {
                // The rest of the method runs only when the control currently in the option slot
                // is the Quick Factor one, so closing it never disturbs another option control.
                if (currentOptionControl is QuckFactorCtrl)
                {
                    // A floating control is not in pnlMidBottom, so the panel and splitter are
                    // hidden only when the control is docked. currentOptionControl is cleared in
                    // both cases.
                    if (!IsControlFloating(_IC.QuickFactor))
                    {
                        _IC.ParentSingleModule.pnlMidBottom.Controls.Remove(currentOptionControl);
                        _IC.ParentSingleModule.pnlMidBottom.Visible = false;
                        _IC.ParentSingleModule.spltrMiddle.Visible = false;
                        // Focus returns to the Quick Calc spread when that control fills the
                        // top-middle area, otherwise to the transaction grid.
                        if (currentMidTopCtrl is QuickCalcCtrl)
                        {
                            _IC.QuickCalc.SetSpeadFocus();
                        }
                        else
                        {
                            _IC.SingleModule.FocusTranGrid();
                        }
                    }
                    currentOptionControl = null;
                }
            }
        }

        /// <summary>
        /// Builds the Quick Factor report from the figures currently on the control. It takes the
        /// first row of the report header table, so GetHdrTable must yield at least one row. The
        /// control's inputs and results are then copied into a PrepQuickFactor, which builds the
        /// detail table.
        /// </summary>
        private void QuickFactor_RunReports()
        {
            SetReportRun reports = new SetReportRun(_IC.MainFrm);
            reports.ReleaseString = _ind.ExecutingAssemblyVersion;
            reports.GetHdrTable();
            var HdrTbl = reports.dtHdr;
            var HdrRow = (TypedDataSets.AnalyzeReportsData.HdrRow)(HdrTbl.Rows)[0];
            List<string> selTypes = new List<string>();

            using (PrepQuickFactor prepInfo = new PrepQuickFactor())
            {
                prepInfo.RegUnder = _IC.QuickFactor.UnderPay;
                prepInfo.HotUnder = _IC.QuickFactor.UnderPayLC;
                prepInfo.RegOver = _IC.QuickFactor.OverPay;
                prepInfo.HotOver = _IC.QuickFactor.OverPayLC;
                prepInfo.TaxMot = _IC.QuickFactor.TaxMot;
                prepInfo.HotTaxMot = _IC.QuickFactor.TaxMotLC;
                prepInfo.TaxAmount = _IC.QuickFactor.Amount;
                prepInfo.Total = _IC.QuickFactor.Total;
                prepInfo.DefInt = _IC.QuickFactor.DefInt;
                prepInfo.OverInt = _IC.QuickFactor.OverPayInt;
                prepInfo.Principle = _IC.QuickFactor.Principle;
                // HotDate2 is passed only when both HotOn and HotReset are set; otherwise
                // DateTime.MinValue is sent in its place.
                prepInfo.HotDate2 = (_IC.QuickFactor.HotOn && _IC.QuickFactor.HotReset) ?
                    _IC.QuickFactor.HotDate2 : DateTime.MinValue;
                prepInfo.GATTDate = _IC.QuickFactor.GATTDate;
                prepInfo.HotDate = _IC.QuickFactor.HotDate;
                prepInfo.GATTMeth = _IC.QuickFactor.GATTMeth;
                prepInfo.HotMeth = _IC.QuickFactor.HotMeth;
                prepInfo.GATTAmount = _IC.QuickFactor.GATTAmount;
                // When HotMeth is 3, the hot amount is reported as 0 whatever value the control
                // holds.
                prepInfo.HotAmount = _IC.QuickFactor.HotMeth == 3 ?
                    0 : _IC.QuickFactor.HotAmount;
                prepInfo.GATTOn = _IC.QuickFactor.GATTon;
                prepInfo.HotOn = _IC.QuickFactor.HotOn;
                prepInfo.StartDate = _IC.QuickFactor.StartDate;
                prepInfo.EndDate = _IC.QuickFactor.EndDate;
                prepInfo.JurCD = _IC.QuickFactor.JurCD;
                prepInfo.IntNo = _IC.QuickFactor.IntNo;
                // Interest numbers of 100000 and above are looked up in the customer interest
                // tables, and lower ones in the jurisdiction tables. For example, 100005 resolves
                // through _ind.CustInt and 42 through _ind.JurInt. FindByIntNo's row supplies the
                // description.
                prepInfo.IntTableName = _IC.QuickFactor.IntNo >= 100000 ?
                    _ind.CustInt.DecIntTbls.FindByIntNo(_IC.QuickFactor.IntNo).sDesc :
                    _ind.JurInt.DecIntTbls.FindByIntNo(_IC.QuickFactor.IntNo).sDesc;
                // reports.dtDet is replaced only when PrepartData returns true; otherwise the
                // report runs without this detail table assigned.
                if (prepInfo.PrepartData())
                {
                    reports.dtDet = prepInfo.dtDet;
                }
            }
            reports.ReportTitle = "Quick Factor Results";
            reports.ReportFileName = _ind.Root + "\\rpt_quickfact.rpt";
            // The report output is placed in the Quick Factor control's pnlOpt panel.
            reports.ReportOutPanel = _IC.QuickFactor.pnlOpt;
            reports.SetCopyRight = ReportingUtils.ReportCopyright.DMI;
            reports.RunReport();
            // The report object is disposed right after RunReport returns.
            reports.Dispose();
        }

        /// <summary>
        /// Handles the control's Process event. It computes Quick Factor interest from the
        /// control's inputs and writes the results back into the control. The shared RunCompsOut
        /// and RunCompsPrimaryOut tables are restored afterwards whether the computation succeeds
        /// or fails.
        /// </summary>
        private void QuickFactor_Process()
        {
            // An expired license stops processing before any computation, leaving the previous
            // results on the control.
            if (_ind.DateCurrent > _ind.DateExpiration)
            {
                DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "The license for this system has expired.  Please contact Support in order to obtain a valid system license.", "License Expired", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Copies of the shared output tables are taken before computing, so the quick
            // calculation does not leave its rows in the data used by the rest of the module.
            var tmp1 = new TypedDataSets.RunCompsOut();
            var tmp2 = new TypedDataSets.RunCompsPrimaryOut();

            tmp1.Merge(_IC.RunCompsOut);
            tmp2.Merge(_IC.RunCompsPrimaryOut);

            using (ComputeResults comp = new ComputeResults(_IC, _IC.DMIModule, _ind.StaticINData, _ind.JurInt, _ind.CustInt))
            {
                comp.JurisdictionCode = _IC.QuickFactor.JurCD;
                // CalcType selects the Quick Factor calculation, and the progress bar is switched
                // off for this run.
                comp.CalcType = CalcTypes.QuickFactor;
                comp.ProgressBarOn = false;
                comp.Amount = _IC.QuickFactor.Amount;
                comp.StartDate = _IC.QuickFactor.StartDate;
                comp.EndDate = _IC.QuickFactor.EndDate;
                comp.GattOn = _IC.QuickFactor.GATTon;
                comp.GattDate = _IC.QuickFactor.GATTDate;
                comp.GattAmount = _IC.QuickFactor.GATTAmount;
                comp.GattMeth = _IC.QuickFactor.GATTMeth;
                comp.HotOn = _IC.QuickFactor.HotOn;
                comp.HotAmount = _IC.QuickFactor.HotAmount;
                comp.HotDate = _IC.QuickFactor.HotDate;
                comp.HotMeth = _IC.QuickFactor.HotMeth;
                comp.HotReset = _IC.QuickFactor.HotReset;
                comp.HotDate2 = _IC.QuickFactor.HotDate2;
                comp.IntNo = _IC.QuickFactor.IntNo;
                comp.OtherDate = _IC.QuickFactor.OtherDate;
                comp.TaxYear = _IC.QuickFactor.TaxYear;
                comp.TaxMonth = _IC.QuickFactor.TaxMonth;

                ArrayList errNumbers = null;
                comp.RunComps(ref errNumbers, false);

                // Any non-zero Success counts as failure. The results are cleared, the report
                // stays disabled and both shared tables are reloaded from the copies.
                if (comp.Success != 0)
                {
                    ClearQuickFactorResults();
                    _IC.RunCompsOut.Clear();
                    _IC.RunCompsOut.Merge(tmp1);
                    _IC.RunCompsPrimaryOut.Clear();
                    _IC.RunCompsPrimaryOut.Merge(tmp2);
                    return;
                }

                _IC.QuickFactor.DefInt = comp.DefInt;
                _IC.QuickFactor.OverPayInt = comp.OverInt;
                _IC.QuickFactor.Principle = comp.Principal;
                // Total is the sum of deficiency interest, overpayment interest and principal. For
                // example, 120 + 0 + 1000 gives 1120.
                _IC.QuickFactor.Total = comp.DefInt + comp.OverInt + comp.Principal;
                _IC.QuickFactor.UnderPay = comp.Qfregunder;
                _IC.QuickFactor.OverPay = comp.Qfregover;
                _IC.QuickFactor.TaxMot = comp.Qfregtm;
                _IC.QuickFactor.UnderPayLC = comp.Qhotunder;
                _IC.QuickFactor.OverPayLC = comp.Qfhotover;
                _IC.QuickFactor.TaxMotLC = comp.Qfhottm;
                // The report is enabled only after a successful computation, so RunReports always
                // works from results that match the current inputs.
                _IC.QuickFactor.ReportEnabled = true;

                // The shared tables are restored from the copies on the success path as well.
                _IC.RunCompsOut.Clear();
                _IC.RunCompsOut.Merge(tmp1);
                _IC.RunCompsPrimaryOut.Clear();
                _IC.RunCompsPrimaryOut.Merge(tmp2);
            }
        }

        /// <summary>
        /// Toggles the Quick Factor control between floating and docked. A floating control is
        /// docked by double-clicking its floater with a null sender, and the method returns 0. A
        /// docked control is floated by passing "FloatIt" as the sender, and the method returns 1.
        /// When no floater is found for a docked control, it returns 0 and does nothing.
        /// </summary>
        private int QuickFactor_floatdock()
        {
            ControlFloater fltCtrl;
            if (IsControlFloating(_IC.QuickFactor))
            {
                fltCtrl = (ControlFloater)_IC.DockExtender.Floaters.Find(_IC.QuickFactor);
                //DockControl
                if (fltCtrl!=null)
                    fltCtrl.Handle_DoubleClick(null, null);
                return 0;
            }
            //FloatControl
            var ctrlfloater = (ControlFloater)_IC.DockExtender.Floaters.Find(_IC.QuickFactor);
            if (ctrlfloater!=null)
            {
                ctrlfloater.Handle_DoubleClick("FloatIt", null);
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Copies every Quick Factor input and result into _IC.QFState, so SetQFState can later put
        /// the same values back on a newly created control.
        /// </summary>
        private void SaveQFState()
        {
            _IC.QFState.JurCD = _IC.QuickFactor.JurCD;
            _IC.QFState.Amount = _IC.QuickFactor.Amount;
            _IC.QFState.StartDate = _IC.QuickFactor.StartDate;
            _IC.QFState.EndDate = _IC.QuickFactor.EndDate;
            _IC.QFState.GATTon = _IC.QuickFactor.GATTon;
            _IC.QFState.GATTDate = _IC.QuickFactor.GATTDate;
            _IC.QFState.GATTAmount = _IC.QuickFactor.GATTAmount;
            _IC.QFState.GATTMeth = _IC.QuickFactor.GATTMeth;
            _IC.QFState.HotOn = _IC.QuickFactor.HotOn;
            _IC.QFState.HotAmount = _IC.QuickFactor.HotAmount;
            _IC.QFState.HotDate = _IC.QuickFactor.HotDate;
            _IC.QFState.HotMeth = _IC.QuickFactor.HotMeth;
            _IC.QFState.HotReset = _IC.QuickFactor.HotReset;
            _IC.QFState.HotDate2 = _IC.QuickFactor.HotDate2;
            _IC.QFState.IntNo = _IC.QuickFactor.IntNo;
            _IC.QFState.OtherDate = _IC.QuickFactor.OtherDate;
            _IC.QFState.TaxYear = _IC.QuickFactor.TaxYear;
            _IC.QFState.TaxMonth = _IC.QuickFactor.TaxMonth;
            _IC.QFState.DefInt = _IC.QuickFactor.DefInt;
            _IC.QFState.OverPayInt = _IC.QuickFactor.OverPayInt;
            _IC.QFState.Principle = _IC.QuickFactor.Principle;
            _IC.QFState.Total = _IC.QuickFactor.Total;
            _IC.QFState.UnderPay = _IC.QuickFactor.UnderPay;
            _IC.QFState.OverPay = _IC.QuickFactor.OverPay;
            _IC.QFState.TaxMot = _IC.QuickFactor.TaxMot;
            _IC.QFState.UnderPayLC = _IC.QuickFactor.UnderPayLC;
            _IC.QFState.OverPayLC = _IC.QuickFactor.OverPayLC;
            _IC.QFState.TaxMotLC = _IC.QuickFactor.TaxMotLC;
            _IC.QFState.ReportEnabled = _IC.QuickFactor.ReportEnabled;
        }

        /// <summary>
        /// Restores the Quick Factor control from _IC.QFState, the inverse of SaveQFState.
        /// </summary>
        private void SetQFState()
        {
            _IC.QuickFactor.JurCD = _IC.QFState.JurCD;
            _IC.QuickFactor.Amount = _IC.QFState.Amount;
            _IC.QuickFactor.StartDate = _IC.QFState.StartDate;
            _IC.QuickFactor.EndDate = _IC.QFState.EndDate;
            _IC.QuickFactor.GATTon = _IC.QFState.GATTon;
            _IC.QuickFactor.GATTDate = _IC.QFState.GATTDate;
            _IC.QuickFactor.GATTAmount = _IC.QFState.GATTAmount;
            _IC.QuickFactor.GATTMeth = _IC.QFState.GATTMeth;
            _IC.QuickFactor.HotOn = _IC.QFState.HotOn;
            _IC.QuickFactor.HotAmount = _IC.QFState.HotAmount;
            _IC.QuickFactor.HotDate = _IC.QFState.HotDate;
            _IC.QuickFactor.HotMeth = _IC.QFState.HotMeth;
            _IC.QuickFactor.HotReset = _IC.QFState.HotReset;
            // HotDate2 and OtherDate are restored only when the saved value is later than
            // DateTime.MinValue. An unset saved date therefore leaves the control's current date
            // in place instead of writing the minimum date.
            if (_IC.QFState.HotDate2 > DateTime.MinValue)
            {
                _IC.QuickFactor.HotDate2 = _IC.QFState.HotDate2;
            }
            _IC.QuickFactor.IntNo = _IC.QFState.IntNo;
            if (_IC.QFState.OtherDate > DateTime.MinValue)
            {
                _IC.QuickFactor.OtherDate = _IC.QFState.OtherDate;
            }
            _IC.QuickFactor.TaxYear = _IC.QFState.TaxYear;
            _IC.QuickFactor.TaxMonth = _IC.QFState.TaxMonth;
            _IC.QuickFactor.DefInt = _IC.QFState.DefInt;
            _IC.QuickFactor.OverPayInt = _IC.QFState.OverPayInt;
            _IC.QuickFactor.Principle = _IC.QFState.Principle;
            _IC.QuickFactor.Total = _IC.QFState.Total;
            _IC.QuickFactor.UnderPay = _IC.QFState.UnderPay;
            _IC.QuickFactor.OverPay = _IC.QFState.OverPay;
            _IC.QuickFactor.TaxMot = _IC.QFState.TaxMot;
            _IC.QuickFactor.UnderPayLC = _IC.QFState.UnderPayLC;
            _IC.QuickFactor.OverPayLC = _IC.QFState.OverPayLC;
            _IC.QuickFactor.TaxMotLC = _IC.QFState.TaxMotLC;
            _IC.QuickFactor.ReportEnabled = _IC.QFState.ReportEnabled;
        }

        /// <summary>
        /// Creates a new Quick Factor control in _IC.QuickFactor and attaches this form's handlers
        /// to its Close, Process, RunReports, clearResults and floatdock events. It sets no inputs;
        /// SetQFState can be used afterwards to restore them.
        /// </summary>
        private void QuickFactorInit()
        {
            _IC.QuickFactor = null;
            _IC.QuickFactor = new QuckFactorCtrl();
            _IC.QuickFactor.Close += QuickFactor_Close;
            _IC.QuickFactor.Process += QuickFactor_Process;
            _IC.QuickFactor.RunReports += QuickFactor_RunReports;
            _IC.QuickFactor.clearResults += ClearQuickFactorResults;
            _IC.QuickFactor.floatdock += QuickFactor_floatdock;
        }

        #endregion


        #region "Module Edit Methods"


        /// <summary>
        /// Same float and dock toggle as QuickFactor_floatdock, applied to the module edit control.
        /// It returns 1 only when the control is floated.
        /// </summary>
        private int ModuleEdit_floatdock()
        {
            ControlFloater fltCtrl;
            if (IsControlFloating(_IC.ModuleEdit))
            {
                fltCtrl = (ControlFloater)_IC.DockExtender.Floaters.Find(_IC.ModuleEdit);
                // DockControl
                if (fltCtrl != null)
                    fltCtrl.Handle_DoubleClick(null, null);
                return 0;
            }
            //FloatControl
            var ctrlfloater = (ControlFloater)_IC.DockExtender.Floaters.Find(_IC.ModuleEdit);
            if (ctrlfloater != null)
            {
                ctrlfloater.Handle_DoubleClick("FloatIt", null);
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// Records ctrl as the unsaved control on the parent view matching currentParent. Any
        /// parent type not listed, the single-module parent included, falls through to
        /// _IC.ParentSingleModule.
        /// </summary>
        private void ModuleEdit_CancelExit(UserControl ctrl)
        {
            if (currentParent is FailureToDepositParent)
            {
                _IC.ParentFailureToDeposit.UnsavedControl = ctrl;
            }
            else if (currentParent is EstimatedPaymentParent)
            {
                _IC.ParentEstimatedPayment.UnsavedControl = ctrl;
            }
            else if (currentParent is AccuracyRelatedParent)
            {
                _IC.ParentAccuracyRelated.UnsavedControl = ctrl;
            }
            else if (currentParent is FTFPParentCtrl)
            {
                _IC.ParentFailureToFilePay.UnsavedControl = ctrl;
            }
            else if (currentParent is MultiModuleParent)
            {
                _IC.ParentMultiModule.UnsavedControl = ctrl;
            }
            else
            {
                _IC.ParentSingleModule.UnsavedControl = ctrl;
            }
        }

        /// <summary>
        /// Shows the taxpayer edit form as a modal dialog owned by the main form. IC is set and the
        /// handlers are attached before LoadControl, so the control loads with the shared context.
        /// The using block disposes the form once ShowDialog returns.
        /// </summary>
        private void ModuleEdit_taxPayerEdit()
        {
            using (var frmTaxpayerEdit = new TaxPayerEditFrm())
            {
                frmTaxpayerEdit.taxPayerEditCtrl1.IC = _IC;
                frmTaxpayerEdit.taxPayerEditCtrl1.CancelExit += TaxPayerEdit_CancelExit;
                frmTaxpayerEdit.taxPayerEditCtrl1.saveModuleEdit += TaxPayerEdit_saveModuleEdit;
                frmTaxpayerEdit.taxPayerEditCtrl1.LoadControl();
                frmTaxpayerEdit.ShowDialog(_IC.MainFrm);
            }
        }

        /// <summary>
        /// Closes the module editor. Any pending edits to the Module and TIN tables are rejected
        /// first. The editor's floater and the editor itself are disposed, and the layout of the
        /// current parent is restored. A non-null ctrl is finally passed to that parent's options
        /// control.
        /// </summary>
        private void ModuleEdit_Closed(Control ctrl)
        {
            // GetChanges returns null when the table has no pending edits, so RejectChanges is
            // called only when there is something to discard.
            if (_IC.DMIModule.Module.GetChanges() != null)
            {
                _IC.DMIModule.Module.RejectChanges();
            }
            if (_IC.DMIModule.TIN.GetChanges() != null)
            {
                _IC.DMIModule.TIN.RejectChanges();
            }
            // In single-module mode the floater holding the ModuleEditCtrl is hidden and disposed
            // along with its container, then removed from the floater list. The loop stops at the
            // first match, so only one such floater is removed per call.
            if ((currentParent is SingleModuleParent) && _IC.DockExtender != null)
            {
                for (int ct_Flt = 0; ct_Flt < _IC.DockExtender.Floaters.Count; ct_Flt++)
                {
                    var ctrlFloater = (ControlFloater)_IC.DockExtender.Floaters[ct_Flt];
                    if (ctrlFloater.DockState.Container is ModuleEditCtrl)
                    {
                        ctrlFloater.Hide(true);
                        ctrlFloater.DockState.Container.Dispose();
                        _IC.DockExtender.Floaters.Remove(ctrlFloater);
                        ctrlFloater.Dispose();
                        break;
                    }
                }
            }

            // In single-module mode the option control is disposed and the panel hidden only when
            // it is a ModuleEditCtrl. With any other parent the slot is simply cleared.
            if (currentParent is SingleModuleParent)
            {
                if (currentOptionControl is ModuleEditCtrl)
                {
                    currentOptionControl.Dispose();
                    currentOptionControl = null;
                    _IC.ParentSingleModule.pnlMidBottom.Visible = false;
                    _IC.ParentSingleModule.spltrMiddle.Visible = false;
                }
            }
            else
            {
                currentOptionControl = null;
            }
            // The IsDisposed check keeps the editor from being disposed a second time when it was
            // already disposed as the floater's container above.
            if (_IC.ModuleEdit != null && !_IC.ModuleEdit.IsDisposed)
            {
                _IC.ModuleEdit.Dispose();
            }
            if (_IC.ModuleEdit != null)
            {
                _IC.ModuleEdit = null;
            }
            // The layout is restored for the current parent. Estimated payment and
            // failure-to-deposit views hide their bottom panel and splitter.
            if (currentParent is SingleModuleParent)
            {
                _IC.SingleModule.FocusTranGrid();
            }
            else if (currentParent is EstimatedPaymentParent)
            {
                _IC.ParentEstimatedPayment.pnlMidBottom.Visible = false;
                _IC.ParentEstimatedPayment.spltrMiddle.Visible = false;
            }
            else if (currentParent is FailureToDepositParent)
            {
                _IC.ParentFailureToDeposit.pnlMidBottom.Visible = false;
                _IC.ParentFailureToDeposit.spltrMiddle.Visible = false;
            }
            else if (currentParent is FTFPParentCtrl)
            {
                _IC.ParentFailureToFilePay.pnlMidBottom.Visible = false;
                _IC.ParentFailureToFilePay.spltrMiddle.Visible = false;
                // restore the penalty detail box visibility and size
                _IC.FTFPPenaltyDetail.Height = FTFPPenaltyDetailHeight;
                // The failure-to-file/pay view also shows its penalty splitter and detail box
                // again at the stored height, and re-enables the top panel.
                _IC.ParentFailureToFilePay.spltrPenalty.Visible = true;
                _IC.FTFPPenaltyDetail.Visible = true;
                _IC.ParentFailureToFilePay.pnlMidTop.Enabled = true;
                _IC.FTFPPenaltyDetail.Visible = true;
            }
            else if (currentParent is AccuracyRelatedParent)
            {
                _IC.ParentAccuracyRelated.pnlMidBottom.Visible = false;
                _IC.ParentAccuracyRelated.spltrMiddle.Visible = false;
                // restore the penalty detail box visibility and size
                _IC.AccRPenaltyDetail.Height = AccRPenaltyDetailHeight;
                // The accuracy-related view gets the same restore, using its own stored penalty
                // detail height.
                _IC.ParentAccuracyRelated.spltrPenalty.Visible = true;
                _IC.AccRPenaltyDetail.Visible = true;
                _IC.ParentAccuracyRelated.pnlMidTop.Enabled = true;
                _IC.AccRPenaltyDetail.Visible = true;
            }
            else if (currentParent is MultiModuleParent)
            {
                // The multi-module view reloads, and the netting setting is reapplied from the
                // MultiModuleProcessing control.
                MultiModuleLoad();
                MultiModuleProcessing_SetNetting(_IC.MultiModuleProcessing.NettingOn);
            }
            // ctrl is forwarded to AfterValidateClick on the options control of the current
            // parent. There is no branch for MultiModuleParent, so in that view ctrl is not
            // forwarded.
            if (ctrl != null)
            {
                if (currentParent is SingleModuleParent)
                {
                    _IC.ModuleOptions.AfterValidateClick(ctrl);
                }
                else if (currentParent is EstimatedPaymentParent)
                {
                    _IC.ModOptionEstPenalty.AfterValidateClick(ctrl);
                }
                else if (currentParent is FTFPParentCtrl)
                {
                    _IC.ModOptionFTFP.AfterValidateClick(ctrl);
                }
                else if (currentParent is AccuracyRelatedParent)
                {
                    _IC.ModOptionAccRelPenalty.AfterValidateClick(ctrl);
                }
                else if (currentParent is FailureToDepositParent)
                {
                    _IC.ModOptionFTDPenalty.AfterValidateClick(ctrl);
                }
            }
        }
        #endregion
    }
}
