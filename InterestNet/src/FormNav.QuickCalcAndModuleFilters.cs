/*
 * Code-behind for the navigation form's quick calculation and multi-module screens. The quick calc
 * path opens a run set editor, saves its header rows back into the quick calc tables, runs a
 * single-module ComputeResults pass and shows the amounts, and on close restores the single-module
 * grid. The multi-module path filters selectable modules by jurisdiction, pushes the chosen module
 * list to the netting and no-netting views, and persists it per client file in NetMods. It also
 * fills per-module interest and principal from the computation output tables and lays out the
 * netting panels. All of it works through shared state in _IC, _ind, currentOptionControl and
 * currentMidTopCtrl.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Data;
using DMICustomMessageBox;
using ReportingUtils;
using TypedDataSets;
using InterestNetSingleton;

namespace InterestNet
{
    /// <summary>
    /// Module level control manager
    /// </summary>
    public sealed partial class FormNav
    {
        #region //.. Quick Calc Obj

        /// <summary>
        /// Tears down the quick calc view and puts the single-module view back in the middle-top
        /// panel. CurrentQCNo is read into _moduleLastRunSet before _IC.QuickCalc is set to null,
        /// so these steps must stay in this order.
        /// </summary>
        private void QuickCalc_Close()
        {
            // Dispose of the current calculation method control
            _IC.QuickCalc.ClearResults();
            _moduleLastRunSet = _IC.QuickCalc.CurrentQCNo;
            // Removes and disposes whatever control currentMidTopCtrl holds before
            // _IC.SingleModule is added back, so the panel does not hold both controls at once.
            _IC.ParentSingleModule.pnlMidTop.Controls.Remove(currentMidTopCtrl);
            currentMidTopCtrl.Dispose();
            _IC.QuickCalc = null;

            // recover the original computation results
            _IC.ParentSingleModule.pnlMidTop.Controls.Add(_IC.SingleModule);
            // The panel takes the single-module control's MaximumSize so the restored grid gets
            // its full height.
            _IC.ParentSingleModule.pnlMidTop.Size = _IC.SingleModule.MaximumSize;

            // Switches an open report selection back to the single-module report list, since the
            // quick calc reports no longer apply.
            if (_IC.ReportSelection != null && !_IC.ReportSelection.IsDisposed)
            {
                _IC.ReportSelection.CalcType = CalcTypes.SingleModAnal;
                _IC.ReportSelection.InitializeReportList();
            }
            // The bottom panel and its splitter are hidden only when the open option control is
            // the report selection control, so other option controls are left in place.
            if ((currentOptionControl is ReportSelectionCtrl))
            {
                // if the reports control is open, close the control
                if (_IC.ParentSingleModule.pnlMidBottom.Controls.Count > 0)
                {
                    _IC.ParentSingleModule.pnlMidBottom.Controls.Remove(currentOptionControl);
                    _IC.ParentSingleModule.pnlMidBottom.Visible = false;
                    _IC.ParentSingleModule.spltrMiddle.Visible = false;
                    currentOptionControl = null;
                }
            }
            _IC.SingleModule.FocusTranGrid();

            // currentMidTopCtrl must point at the single-module control again so later swaps
            // remove the right control.
            currentMidTopCtrl = _IC.SingleModule;
            _IC.SingleModule.ResetGridFormat();
        }

        /// <summary>
        /// Shows a new run set editor in the middle-bottom panel, filled from the current quick
        /// calc. While it is open, the top, middle-top and bottom panels are disabled.
        /// QCRunSetEdit_Close enables them again.
        /// </summary>
        private void QuickCalc_EditRunSet(QCRunSetEditMode mode)
        {
            // Set only when an editor already exists in the occupied bottom panel. Any other
            // option control in that panel is removed instead.
            bool hasCntrl = false;
            // If a control is already open
            if (_IC.ParentSingleModule.pnlMidBottom.Controls.Count > 0)
            {
                // If a run set control is already open
                if (_IC.QCRunSetEdit != null)
                    hasCntrl = true;
                else if (currentOptionControl != null)
                    _IC.ParentSingleModule.pnlMidBottom.Controls.Remove(currentOptionControl);
            }

            // Layout is suspended while the panel contents and sizes change and resumed at the
            // end, so the form lays out once.
            _IC.ParentSingleModule.SuspendLayout();
            if (hasCntrl)
            {
                _IC.QCRunSetEdit.Dispose();
            }

            // Always creates a new editor, so an existing one is disposed above rather than
            // reused.
            QCRunSetEditInitialization();
            _IC.QCRunSetEdit.Mode = mode;
            // Merging copies the quick calc header rows into the editor's own table. Edits stay
            // there until QCRunSetEdit_SaveRunSet merges them back.
            _IC.QCRunSetEdit.QCTable.Merge(_IC.QuickCalc.QuickCalcHdr);
            // FindByModNo returns null when the selected module number is not in the module table,
            // so ModuleRow can be null.
            _IC.QCRunSetEdit.ModuleRow = _IC.DMIModule.Module.FindByModNo(_IC.QuickCalc.SelectedModNo);
            _IC.QCRunSetEdit.RunMeth = _IC.QuickCalc.RunMethod;
            _IC.QCRunSetEdit.RunToDate = _IC.QuickCalc.RunToDate;
            _IC.QCRunSetEdit.QuckCalcNo = _IC.QuickCalc.CurrentQCNo;
            _IC.QCRunSetEdit.Visible = true;
            _IC.QCRunSetEdit.Dock = DockStyle.Top;

            _IC.ParentSingleModule.pnlMidBottom.Visible = true;
            _IC.ParentSingleModule.spltrMiddle.Visible = true;

            // disable the controls
            _IC.ParentSingleModule.pnlBottom.Enabled = false;
            _IC.ParentSingleModule.pnlMidTop.Enabled = false;
            _IC.ParentSingleModule.pnlTop.Enabled = false;

            // The bottom panel is sized to the editor's height before the editor is added and
            // docked to the top.
            _IC.ParentSingleModule.pnlMidBottom.Height = _IC.QCRunSetEdit.Height;
            _IC.ParentSingleModule.pnlMidBottom.Controls.Add(_IC.QCRunSetEdit);
            _IC.QCRunSetEdit.Focus();
            // Recording the editor as the option control lets QCRunSetEdit_Close recognise it and
            // clear the reference.
            currentOptionControl = _IC.QCRunSetEdit;
            _IC.ParentSingleModule.ResumeLayout();
        }
        /// <summary>
        /// Runs a quick calculation for the selected module and writes the eight result amounts
        /// into the quick calc text boxes. Each guard below returns early without computing.
        /// </summary>
        private void QuickCalc_Process()
        {
            // A module number of 0 means no module is selected.
            if (_IC.ModuleSelection.SelectedModNo == 0)
            {
                DMIMessageBox.Show("A module must be selected before running the computations.", "No Module to Calculate", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (_ind.DateCurrent > _ind.DateExpiration)
            {
                DMIMessageBox.Show(_IC.MainFrm, "The license for this system has expired.  Please contact Support in order to obtain a valid system license.", "License Expired", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Unsaved edits in the single-module grid are written to the module dataset first, so
            // the computation sees them.
            if (SingleModule_CheckForChanges(true))
                UpdateDMIModuleDataSet();

            // True when the module and general data were reloaded. If the selected module is gone
            // after the reload, the method returns without a message. Otherwise the user is asked
            // whether to continue.
            if (CheckAndReloaddsDMIModuleAndGeneral())
            {
                if (_IC.DMIModule.Module.FindByModNo(_IC.ModuleSelection.SelectedModNo) == null)
                    return;
                else
                    if (DMIMessageBox.Show(_IC.MainFrm, "The data in this client file has been updated by another user and has been refreshed. \n You can continue and compute the module, or cancel the calculations and review the \n changes.  Continue with calculations?", "DATA CHANGE", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    return;
            }

            // A true result from TranscriptDataTest stops the run.
            if (TranscriptDataTest(_IC.ModuleSelection.SelectedModNo))
                return;

            // Create the result collection class
            using (ComputeResults cr = new ComputeResults(_IC, _IC.DMIModule, _ind.StaticINData, _ind.JurInt, _ind.CustInt))
            {
                cr.ModNo = _IC.ModuleSelection.SelectedModNo;
                cr.CalcType = CalcTypes.QuickCalc;
                cr.ClientNumber = _IC.CurrentFileID;
                // The quick calc path turns the progress bar off and passes its own transcript and
                // module data instead of the stored module.
                cr.ProgressBarOn = false;
                cr.RunMethId =  _IC.QuickCalc.RunMethod;
                cr.RunToDate = _IC.QuickCalc.RunToDate;
                cr.JurisdictionCode =  _IC.QuickCalc.JurCD;
                cr.Quick2Trans = _IC.QuickCalc.QCTranscripts;
                cr.QuickModule = _IC.QuickCalc.QCModule;
                // Passed by ref as null, so RunComps can hand back an error header list. It is not
                // read here.
                ArrayList ErrHdr = null;
                cr.RunComps(ref ErrHdr, true);

                // Any nonzero Success value counts as a failure. Processed is cleared and old
                // results are wiped so stale amounts are not shown.
                if (cr.Success != 0)
                {
                    _IC.QuickCalc.Processed = false;
                    _IC.QuickCalc.ClearResults();
                    return;
                }
                else
                {
                    // Flag the quick calc as processed
                    _IC.QuickCalc.Processed = true;
                    // Display a successful computation.
                    _IC.SingleModule.FormatAmountsInTextBox(_IC.QuickCalc.txtComputedDefInt, cr.ComputedDefInt);
                    _IC.SingleModule.FormatAmountsInTextBox(_IC.QuickCalc.txtTranscriptDefInt, cr.TranscriptDefInt);
                    // Each adjustment box shows a different ComputeResults member from the
                    // computed and transcript boxes above it. Nothing in this code derives one
                    // from the others.
                    _IC.SingleModule.FormatAmountsInTextBox(_IC.QuickCalc.txtDefIntAdjustment, cr.DefInt);
                    _IC.SingleModule.FormatAmountsInTextBox(_IC.QuickCalc.txtComputedOvrInt, cr.ComputedOvrInt);
                    _IC.SingleModule.FormatAmountsInTextBox(_IC.QuickCalc.txtTranscriptOvrInt, cr.TranscriptOvrInt);
                    _IC.SingleModule.FormatAmountsInTextBox(_IC.QuickCalc.txtOvrIntAdjustment, cr.OverInt);
                    _IC.SingleModule.FormatAmountsInTextBox(_IC.QuickCalc.txtPrincipal, cr.Principal);
                    _IC.SingleModule.FormatAmountsInTextBox(_IC.QuickCalc.txtResult, cr.NetResult);
                }
            }
        }

        #endregion

        #region //.. Quick Calc Run Set Editor

        /// <summary>
        /// Records the control with unsaved changes on the parent module form, which lets the
        /// parent handle the pending edits.
        /// </summary>
        private void QCRunSetEdit_CancelExit(UserControl ctrl)
        {
            _IC.ParentSingleModule.UnsavedControl = ctrl;
        }

        /// <summary>
        /// Copies run set edits back into the quick calc tables. Nothing happens when the editor's
        /// table has no pending changes.
        /// </summary>
        private void QCRunSetEdit_SaveRunSet()
        {
            if((_IC.QCRunSetEdit.QCTable as DataTable).GetChanges() != null)
            {
                // The merge goes both into the quick calc's header table and into the DMIQuickCalc
                // header table. AcceptChanges runs only on the quick calc table and the editor
                // table, so a later GetChanges on them returns null. The DMIQuickCalc table keeps
                // its merged row states.
                _IC.QuickCalc.QuickCalcHdr.Merge(_IC.QCRunSetEdit.QCTable);
                _IC.DMIQuickCalc.QuickCalcsHdr.Merge(_IC.QCRunSetEdit.QCTable);
                _IC.QuickCalc.QuickCalcHdr.AcceptChanges();
                _IC.QCRunSetEdit.QCTable.AcceptChanges();
                _IC.QuickCalc.SaveRunSetFollowUp();
                _IC.QuickCalc.UpdateBaseTbls();
                QuickCalc_SaveRunSet();

                // In any mode other than Edit, the quick calc switches to the editor's quick calc
                // number and reloads the module. For example, a newly added run set becomes the
                // current one.
                if (_IC.QCRunSetEdit.Mode != QCRunSetEditMode.Edit)
                {
                    _IC.QuickCalc.CurrentQCNo = _IC.QCRunSetEdit.QuckCalcNo;
                    _IC.QuickCalc.LoadModule(true);
                }
            }
        }

        /// <summary>
        /// Clears the option control only if it is the run set editor, disposes the editor, hides
        /// the bottom panel and splitter, and enables the panels again that QuickCalc_EditRunSet
        /// disabled.
        /// </summary>
        private void QCRunSetEdit_Close()
        {
            if (currentOptionControl is QuickCalcRunSetEditCtrl)
                currentOptionControl = null;

            //  Dispose of the run set editor if it exists
            if (_IC.QCRunSetEdit != null)
            {
                _IC.QCRunSetEdit.Dispose();
                _IC.QCRunSetEdit = null;
            }
            _IC.ParentSingleModule.pnlMidBottom.Visible = false;
            _IC.ParentSingleModule.spltrMiddle.Visible = false;

            // Enable the panels
            _IC.ParentSingleModule.pnlBottom.Enabled = true;
            _IC.ParentSingleModule.pnlMidTop.Enabled = true;
            _IC.ParentSingleModule.pnlTop.Enabled = true;
        }

        /// <summary>
        /// Each new editor gets its own Close, SaveRunSet and CancelExit handlers. They are
        /// attached once per instance because QuickCalc_EditRunSet builds a new editor on every
        /// call.
        /// </summary>
        private void QCRunSetEditInitialization()
        {
            // Create a new QCRunSetEditCtrl
            _IC.QCRunSetEdit = new QuickCalcRunSetEditCtrl(_IC);
            // Wire up the run set editor's events
            _IC.QCRunSetEdit.Close += new QuickCalcRunSetEditCtrl.CloseDlgt(QCRunSetEdit_Close);
            _IC.QCRunSetEdit.SaveRunSet += new QuickCalcRunSetEditCtrl.SaveRunSetDlgt(QCRunSetEdit_SaveRunSet);
            _IC.QCRunSetEdit.CancelExit += new QuickCalcRunSetEditCtrl.CancelExitDlgt(QCRunSetEdit_CancelExit);
        }

        #endregion

        #region //.. Current Control Logic

        /// <summary>
        /// Holds the control shown in the single-module middle-top panel. QuickCalc_Close uses it
        /// to know what to remove and dispose.
        /// </summary>
        private UserControl currentMidTopCtrl
        {
            get
            {
                return _currMidTop;
            }
            set
            {
                _currMidTop = null; 
                _currMidTop = value;
            }
        }


        /// <summary>
        /// Holds the control shown in the multi-module top panel. AnalyzeReports_CheckModules
        /// removes it before restoring the module selection control.
        /// </summary>
        private UserControl currentTopCtrl
        {
            get
            {
                return _currTop;
            }
            set
            {
                _currTop = null;
                _currTop = value;
            }
        }

        #endregion

        #region //.. Multi Module Processing
        /// <summary>
        /// Moves the net benefit label and text box so the text box's right edge lines up with
        /// netbenPos. They never move left of their original positions. For example, with
        /// NetBenOrig 400 and a text box width of 100, the original right edge is 500. A netbenPos
        /// of 450 resets both to their originals. A netbenPos of 650, with the box currently at
        /// 400, shifts both right by 150.
        /// </summary>
        private void SelectedModulesNoNet_positionNettingBen(int netbenPos)
        {
            int currLblEnd = _IC.MultiModuleProcessing.lblNetBen.Left;
            int currTxtEnd = _IC.MultiModuleProcessing.txtBenefit.Left;
            int txtMax = _IC.MultiModuleProcessing.Width - _IC.MultiModuleProcessing.txtBenefit.Width;
            // Rightmost label position that still leaves room for the label and the text box
            // inside the control's width.
            int lblOrg = _IC.MultiModuleProcessing.Width - (_IC.MultiModuleProcessing.lblNetBen.Width + _IC.MultiModuleProcessing.txtBenefit.Width);
            int orgTxtEnd = _IC.MultiModuleProcessing.NetBenOrig + _IC.MultiModuleProcessing.txtBenefit.Width;
            if (orgTxtEnd >= netbenPos)
            {
                _IC.MultiModuleProcessing.lblNetBen.Left = _IC.MultiModuleProcessing.NetBenLblOrig;
                _IC.MultiModuleProcessing.txtBenefit.Left = _IC.MultiModuleProcessing.NetBenOrig;
                return;
            }
            int movelen = netbenPos - (currTxtEnd + _IC.MultiModuleProcessing.txtBenefit.Width);
            int newLblPos = currLblEnd + movelen;
            int newTxtPos = currTxtEnd + movelen;
            // The clamp applies only when either grid uses its maximum. For example, with a
            // control width of 600 and a box width of 100, the box stops at 500 even if the shift
            // asks for 550.
            if (_IC.SelectedModulesNetting.UseMax || _IC.SelectedModulesNoNet.UseMax)
            {
                _IC.MultiModuleProcessing.lblNetBen.Left = newLblPos > lblOrg ? lblOrg : newLblPos;
                _IC.MultiModuleProcessing.txtBenefit.Left = newTxtPos > txtMax ? txtMax : newTxtPos;
            }
            else
            {
                _IC.MultiModuleProcessing.lblNetBen.Left = newLblPos;
                _IC.MultiModuleProcessing.txtBenefit.Left = newTxtPos;
            }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted DataTable.Select filter
        /// literal. For example, O'Brien becomes O''Brien. A null value is returned unchanged.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds a new module table holding only the rows of the given jurisdiction that the
        /// control's ViewAll setting allows. It also returns that jurisdiction's code. It returns
        /// null, with currJurCD left at 0, when no jurisdiction definition has that description.
        /// </summary>
        private TypedDataSets.MultiModuleData.ModulesSelectDataTable MultiModuleSelection_FilterMods(object sender, string currJur, out int currJurCD)
        {
            MultModuleSelectionCtrl currCtrl = (MultModuleSelectionCtrl)sender;
            // Filtering runs on a copy, so the control's own Modules table is not changed.
            TypedDataSets.MultiModuleData.ModulesSelectDataTable totselectmods = 
                (TypedDataSets.MultiModuleData.ModulesSelectDataTable)currCtrl.Modules.Copy();
            TypedDataSets.MultiModuleData.ModulesSelectDataTable newmods = 
                new TypedDataSets.MultiModuleData.ModulesSelectDataTable();
            currJurCD = 0;
            string safeJur = EscapeFilterValue(currJur);
            if (_ind.JurInt.JurisDef.Select("sDesc='" + safeJur + "'").Length <= 0)
                return null;
            // If several definitions share the description, the first match supplies the code.
            currJurCD = (int)_ind.JurInt.JurisDef.Select("sDesc='" + safeJur + "'")[0]["JurCD"];
            // Rows are added in this sort order, so the new table is ordered by jurisdiction, ID,
            // tax type, period, description and status.
            string sortString = "Jurisdiction, IDNo, TaxType, IPeriod, ModDesc, Status";
            foreach (System.Data.DataRow dr in totselectmods.Select("Jurisdiction='" + safeJur + "'", sortString))
            {
                TypedDataSets.MultiModuleData.ModulesSelectRow mdrow = (TypedDataSets.MultiModuleData.ModulesSelectRow)dr;
                // ViewAll 1 takes every row in the jurisdiction. ViewAll 0 takes only rows whose
                // ViewSel is 1. Any other ViewAll value takes none.
                if (currCtrl.ViewAll == 1 || (currCtrl.ViewAll == 0 && Convert.ToInt32(mdrow["ViewSel"]) == 1))
                {
                    TypedDataSets.MultiModuleData.ModulesSelectRow rw = newmods.NewModulesSelectRow();
                    rw.ModNo = mdrow.ModNo;
                    rw.ViewSel = mdrow.ViewSel;
                    rw.Jurisdiction = mdrow.Jurisdiction;
                    rw.IDNo = mdrow.IDNo;
                    rw.TaxType = mdrow.TaxType;
                    rw.Period = mdrow.Period;
                    rw.ModDesc = mdrow.ModDesc;
                    rw.Status = mdrow.Status;
                    rw.GattLcu = mdrow.GattLcu;
                    rw.IPeriod = mdrow.IPeriod;
                    newmods.AddModulesSelectRow(rw);
                }
            }
            // Accepting changes leaves the new rows in the Unchanged state, so the result has no
            // pending edits.
            newmods.AcceptChanges();
            return newmods;
        }

        /// <summary>
        /// Fills each netting row's interest, principal and net amounts from the matching TranSum9
        /// row and stores the column totals on the netting view. Rows with no TranSum9 match are
        /// left as they are and add nothing to the totals. If TranSum9 is null, the rows and totals
        /// are all left untouched.
        /// </summary>
        private TypedDataSets.MultiModuleData.ModulesNettingDataTable SelectedModulesNetting_GetCalcData(TypedDataSets.MultiModuleData.ModulesNettingDataTable dt)
        {
            if (_IC.RunCompsOut.TranSum9 != null)
            {
                double totDefInt = 0;
                double totOvrInt = 0;
                double totPrinc = 0;
                double totNetDue = 0;
                foreach (TypedDataSets.MultiModuleData.ModulesNettingRow mmr in dt)
                {
                    if (_IC.RunCompsOut.TranSum9.Select("ModNo = " + mmr.ModNo).Length > 0)
                    {

                        TypedDataSets.RunCompsOut.TranSum9Row tsrow = (TypedDataSets.RunCompsOut.TranSum9Row)
                            _IC.RunCompsOut.TranSum9.Select("ModNo = " + mmr.ModNo)[0];
                        // Each amount is the computed value minus the transcript value, rounded to
                        // cents. For example, R901 120.456 and T901 20.1 give 100.36.
                        mmr.Deficiency_Interest = Math.Round(tsrow.R901 - tsrow.T901, 2);
                        mmr.Overpayment_Interest = Math.Round(tsrow.R902 - tsrow.T902, 2);
                        // Principal is whatever remains of the net result after both interest
                        // amounts. For example, ResNet 500 with interest of 100.36 and 10 gives
                        // 389.64.
                        mmr.Principal = Math.Round(tsrow.ResNet - mmr.Deficiency_Interest - mmr.Overpayment_Interest, 2);
                        mmr._Net_Due__Refund_ = Math.Round(tsrow.ResNet, 2);
                        totDefInt += mmr.Deficiency_Interest;
                        totOvrInt += mmr.Overpayment_Interest;
                        totPrinc += mmr.Principal;
                        totNetDue += mmr._Net_Due__Refund_;
                    }
                }
                _IC.SelectedModulesNetting.TotalDefint = totDefInt;
                _IC.SelectedModulesNetting.TotalOvrInt = totOvrInt;
                _IC.SelectedModulesNetting.TotalPrinc = totPrinc;
                _IC.SelectedModulesNetting.TotalNetDue = totNetDue;
            }
            return dt;
        }

        /// <summary>
        /// Same calculation as the netting version, but it reads TranSum and stores the totals on
        /// the no-netting view.
        /// </summary>
        private TypedDataSets.MultiModuleData.ModulesNoNetDataTable SelectedModulesNoNet_GetCalcData(TypedDataSets.MultiModuleData.ModulesNoNetDataTable dt)
        {
            if (_IC.RunCompsOut.TranSum != null)
            {
                double totDefInt = 0;
                double totOvrInt = 0;
                double totPrinc = 0;
                double totNetDue = 0;
                foreach (TypedDataSets.MultiModuleData.ModulesNoNetRow mmr in dt)
                {
                    if (_IC.RunCompsOut.TranSum.Select("ModNo = " + mmr.ModNo).Length > 0)
                    {

                        TypedDataSets.RunCompsOut.TranSumRow tsrow = (TypedDataSets.RunCompsOut.TranSumRow)
                            _IC.RunCompsOut.TranSum.Select("ModNo = " + mmr.ModNo)[0];
                        mmr.Deficiency_Interest = Math.Round(tsrow.R901 - tsrow.T901, 2);
                        mmr.Overpayment_Interest = Math.Round(tsrow.R902 - tsrow.T902, 2);
                        mmr.Principal = Math.Round(tsrow.ResNet - mmr.Deficiency_Interest - mmr.Overpayment_Interest, 2);
                        mmr._Net_Due__Refund_ = Math.Round(tsrow.ResNet, 2);
                        totDefInt += mmr.Deficiency_Interest;
                        totOvrInt += mmr.Overpayment_Interest;
                        totPrinc += mmr.Principal;
                        totNetDue += mmr._Net_Due__Refund_;
                    }
                }
                _IC.SelectedModulesNoNet.TotalDefint = totDefInt;
                _IC.SelectedModulesNoNet.TotalOvrInt = totOvrInt;
                _IC.SelectedModulesNoNet.TotalPrinc = totPrinc;
                _IC.SelectedModulesNoNet.TotalNetDue = totNetDue;
            }
            return dt;
        }

        /// <summary>
        /// Handles a new module selection from the selection control. It clears old no-netting
        /// results, pushes the list to both result views, and replaces this client file's NetMods
        /// rows. Then it reapplies the netting layout and saves.
        /// </summary>
        private void MultiModuleSelection_UpdateMods(List<int> selectedModules)
        {
            SelectedModulesNoNet_clearResults();
            _IC.MultiModuleSelection.TotalModsSelected = selectedModules.Count.ToString();
            _IC.MultiModuleSelection.Update();
            _IC.SelectedModulesNoNet.SelJur = _IC.MultiModuleSelection.SelectedJurisdiction;
            _IC.SelectedModulesNoNet.SelectedModules = selectedModules;
            _IC.SelectedModulesNoNet.RefreshModes();
            _IC.SelectedModulesNetting.SelJur = _IC.MultiModuleSelection.SelectedJurisdiction;
            _IC.SelectedModulesNetting.SelectedModules = selectedModules;
            _IC.SelectedModulesNetting.RefreshModes();

            if (_ind.INLocalRW.NetMods.Select("Identifier=" + _IC.CurrentFileID.ToString()).Length > 0)
            {
                // Every existing NetMods row for the current file is deleted before the new rows
                // are added, so the table holds exactly one row per module now selected.
                foreach (System.Data.DataRow dr in _ind.INLocalRW.NetMods.Select("Identifier=" + _IC.CurrentFileID.ToString()))
                {
                    TypedDataSets.dsLocalRW.NetModsRow rw = (TypedDataSets.dsLocalRW.NetModsRow)dr;
                    rw.Delete();
                }
            }
            // The rows come from the no-netting view's list, which was just set to selectedModules
            // above.
            foreach (int i in _IC.SelectedModulesNoNet.SelectedModules)
                _ind.INLocalRW.NetMods.AddNetModsRow(_IC.CurrentFileID, i);
            MultiModuleProcessing_SetNetting(_IC.MultiModuleProcessing.NettingOn);
            SaveNetMods();
        }

        /// <summary>
        /// Handles a selection change made in the no-netting view. It pushes the list to the
        /// selection control and the netting view, updates the count, and then rewrites NetMods the
        /// same way as MultiModuleSelection_UpdateMods. It does not clear results.
        /// </summary>
        private void SelectedModulesNoNet_UpdateMods(List<int> selectedModules)
        {
            _IC.MultiModuleSelection.SelectedModules = selectedModules;
            _IC.MultiModuleSelection.RefreshModes();
            _IC.SelectedModulesNetting.SelectedModules = selectedModules;
            _IC.SelectedModulesNetting.RefreshModes();
            _IC.MultiModuleSelection.TotalModsSelected = selectedModules.Count.ToString();
            _IC.MultiModuleSelection.Update();

            if (_ind.INLocalRW.NetMods.Select("Identifier=" + _IC.CurrentFileID.ToString()).Length > 0)
            {
                foreach (System.Data.DataRow dr in _ind.INLocalRW.NetMods.Select("Identifier=" + _IC.CurrentFileID.ToString()))
                {
                    TypedDataSets.dsLocalRW.NetModsRow rw = (TypedDataSets.dsLocalRW.NetModsRow)dr;
                    rw.Delete();
                }
            }
            foreach (int i in _IC.SelectedModulesNoNet.SelectedModules)
                _ind.INLocalRW.NetMods.AddNetModsRow(_IC.CurrentFileID, i);
            MultiModuleProcessing_SetNetting(_IC.MultiModuleProcessing.NettingOn);
            SaveNetMods();
        }

        /// <summary>
        /// Shows or hides the netting area of the multi-module form. Any open module view is
        /// removed and disposed first.
        /// </summary>
        private void MultiModuleProcessing_SetNetting(bool netting)
        {
            if (_IC.ModuleView != null) 
                if (_IC.ParentMultiModule.pnlMidBottom.Contains(_IC.ModuleView))
                {
                    _IC.ParentMultiModule.pnlMidBottom.Controls.Remove(_IC.ModuleView);
                    _IC.ModuleView.Dispose();
                    _IC.ModuleView = null;
                    currentOptionControl = null;
                }
            if (netting)
            {
                bool validTIN = false;
                // The licence check decides whether the netting grid or the analysis results
                // control fills the bottom panel. It also sets the licence ID button state. The
                // check control is disposed right after.
                using (NettingLicControl nlc = new NettingLicControl(_IC))
                {
                    validTIN =  nlc.NettingTINCheck();
                    _IC.AnalResultsNetBen.AnalTINLicStatus = nlc.AnalTINLicStatus;
                    _IC.MultiModuleProcessing.EnableLicenseTaxID = nlc.EnableLicenseIDButton;
                    _IC.MultiModuleProcessing.LicenseTaxIDVisible = nlc.ShowLicensIDButton;
                }

                _IC.MultiModuleProcessing.NettingLicense = validTIN;
                _IC.MultiModuleProcessing.EnableReportsButton = validTIN;
                // Without a valid TIN the netting grid is swapped for the analysis results
                // control. With a valid TIN the swap goes the other way. The Contains checks keep
                // either control from being added twice.
                if(!validTIN)
                {
                    if(_IC.ParentMultiModule.pnlMidBottom.Controls.Contains(_IC.SelectedModulesNetting))
                            _IC.ParentMultiModule.pnlMidBottom.Controls.Remove(_IC.SelectedModulesNetting);
                    if(!_IC.ParentMultiModule.pnlMidBottom.Controls.Contains(_IC.AnalResultsNetBen))
                    {
                        _IC.ParentMultiModule.pnlMidBottom.Controls.Add(_IC.AnalResultsNetBen);
                        _IC.AnalResultsNetBen.Dock = DockStyle.Fill;
                        _IC.AnalResultsNetBen.Visible = true;
                    }
                }
                else
                {
                    if(_IC.ParentMultiModule.pnlMidBottom.Controls.Contains(_IC.AnalResultsNetBen))
                        _IC.ParentMultiModule.pnlMidBottom.Controls.Remove(_IC.AnalResultsNetBen);
                    if(!_IC.ParentMultiModule.pnlMidBottom.Controls.Contains(_IC.SelectedModulesNetting))
                        _IC.ParentMultiModule.pnlMidBottom.Controls.Add(_IC.SelectedModulesNetting);
                }
                _IC.ParentMultiModule.spltrMiddle.Visible = true;
                _IC.ParentMultiModule.pnlMidBottom.Visible = true;
                _IC.MultiModuleProcessing.NettingOn = true;
                // The bottom panel's share of the combined middle height comes from PanelRatio,
                // truncated. For example, 300 plus 500 with a ratio of 0.4 gives 320.
                int totHeight = _IC.ParentMultiModule.pnlMidBottom.Height + _IC.ParentMultiModule.pnlMidTop.Height;
                double d_netting = (double)(totHeight * _IC.SelectedModulesNetting.PanelRatio);
                _IC.ParentMultiModule.pnlMidBottom.Height = Convert.ToInt32(Math.Truncate(d_netting));
            }
            else
            {
                // With netting off, reports stay enabled and the licence ID button is hidden and
                // disabled.
                _IC.ParentMultiModule.pnlMidBottom.Visible = false;
                _IC.ParentMultiModule.spltrMiddle.Visible = false;
                _IC.MultiModuleProcessing.NettingOn = false;
                _IC.MultiModuleProcessing.EnableLicenseTaxID = false;
                _IC.MultiModuleProcessing.LicenseTaxIDVisible = false;
                _IC.MultiModuleProcessing.EnableReportsButton = true;
            }
        }

        private void MultiModuleSelection_SetRunMeth(string jur)
        {
            _IC.MultiModuleProcessing.SetRunMeths(jur);
        }

        /// <summary>
        /// Reloads the module and general data if another user changed them. On reload it marks the
        /// multi-module results as needing recomputation and restores the module selection control
        /// in the top panel. Returns true only when a reload happened.
        /// </summary>
        private bool AnalyzeReports_CheckModules()
        {
            bool needReload = this.CheckAndReloaddsDMIModuleAndGeneral();
            if (needReload)
            {
                _IC.MultiModuleProcessing.RequireCompute = true;
                DMIMessageBox.Show("The data in this client file has been updated by another user and has been refreshed. \n You can continue and compute the module, or cancel the calculations and review the \n changes.  Continue with calculations?", "DATA CHANGE", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                _IC.ParentMultiModule.pnlTop.Controls.Remove(currentTopCtrl);
                // currentParent is cast to ControlTemplate, so any other type throws an
                // InvalidCastException here.
                ControlTemplate tmp = (ControlTemplate) currentParent;
                tmp.SetPnlTop();
                _IC.ParentMultiModule.pnlTop.Controls.Add(_IC.MultiModuleSelection);
                currentTopCtrl = _IC.MultiModuleSelection;
                    _IC.MultiModuleSelection.Enabled = true;
                    // The bottom netting panel and top splitter are shown again only when netting
                    // is on. The middle-top panel is always shown.
                    if (_IC.MultiModuleProcessing.NettingOn)
                    {
                        _IC.ParentMultiModule.pnlMidBottom.Visible = true;
                        _IC.ParentMultiModule.spltrTop.Visible = true;
                    }
                    _IC.ParentMultiModule.pnlMidTop.Visible = true;
                return needReload;
            }
            return needReload;
        }
        #endregion
    }
}
