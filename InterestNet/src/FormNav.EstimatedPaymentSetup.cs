/*
 * Sets up and drives the estimated tax penalty screen inside FormNav.
 * EstimatedPaymentInitialization builds the parent control, takes its module selection, parts
 * 1/2/4, processing and option child controls, and subscribes the handlers that run later.
 * ModOptionEstPenalty_Clicked dispatches each option click by group and option text. It can open
 * an add, edit or copy module editor in the lower middle panel, delete a module, open Schedule A
 * or disaster relief, or run the day counter, reports and forms. Shared state lives on _IC
 * (ModuleEdit, TaxPayerEdit, ScheduleA and the rest), and the currentOptionControl field records
 * which option control is showing. The Quick Calc helpers either reject pending Quick Calc changes
 * or write them to the data file, adding the tables to the file first when needed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.ServiceModel;
using System.Data;
using DataVdb;
using DMICustomMessageBox;
using InterestNetSingleton;
using FarPoint.Win.Spread;
using TypedDataSets;
using InterestNet.Results;
using OptionTemplates = InterestNet;

namespace InterestNet
{
    #region "FormNav class"

    public sealed partial class FormNav
    {
        #region EstPayPenaltyOptionClicked

        /// <summary>
        /// Handles a click in the option panel: groupID 0 runs module options, 1 runs penalty
        /// options and 2 runs utilities. Option text is upper-cased before matching, so a click on
        /// "Add Module" matches "ADD MODULE". Any other group or unmatched text falls through and
        /// does nothing.
        /// </summary>
        void ModOptionEstPenalty_Clicked(string selectedOption, int groupID)
        {
            // Starts false on every click and becomes true only when the lower panel already holds
            // controls and a module editor exists. In that case the old editor is disposed before
            // a new one is built.
            Boolean existingEdit = false;
            // Each of these locals is used by only one case: add, edit or copy.
            ModuleEditCtrl newModuleControl, modifyModuleControl, copyModuleControl;
            string deleteModule;
            DialogResult res;

            switch (groupID)
            {
                case 0:
                    // When unsaved penalty changes are reported, focus goes back to the parts
                    // control and none of the module options run.
                    if (CheckForEstPayPenaltyChanges())
                    {
                        _IC.EstimatedPaymentParts124.Focus();
                        break;
                    }
                    #region "Module Options"
                    switch (selectedOption.ToUpper())
                    {
                        case "ADD MODULE":
                            // When the lower panel is occupied there are two paths. If a module
                            // editor exists, it is flagged for disposal. Otherwise any other
                            // option control is taken out of the panel, unless it is a
                            // ModuleEditCtrl or TaxPayerEditCtrl.
                            if (_IC.ParentEstimatedPayment.pnlMidBottom.Controls.Count > 0)
                            {
                                if (_IC.ModuleEdit != null)
                                    existingEdit = true;
                                else if (currentOptionControl != null && !(currentOptionControl is ModuleEditCtrl) && !(currentOptionControl is TaxPayerEditCtrl))
                                        _IC.ParentEstimatedPayment.pnlMidBottom.Controls.Remove(currentOptionControl);
                            }

                            // Layout is suspended until ResumeLayout at the end of the case, so
                            // the dispose, add, dock and resize steps are laid out in one pass.
                            _IC.ParentEstimatedPayment.SuspendLayout();
                            if (existingEdit)
                            {
                                // Disposing a WinForms control also detaches it from its parent's
                                // Controls collection, so the old editor leaves the panel here. An
                                // open tax payer editor is closed with it.
                                _IC.ModuleEdit.Dispose();

                                // close tax payer edit if open
                                if (_IC.TaxPayerEdit != null && !(_IC.TaxPayerEdit.IsDisposed))
                                    _IC.TaxPayerEdit.Dispose();
                            }

                            // The add, edit and copy cases build the editor the same way; only the
                            // Action letter differs: "A" here, "E" for edit, "C" for copy.
                            newModuleControl = new ModuleEditCtrl();
                            newModuleControl.Action = "A";
                            newModuleControl.IC = _IC;
                            // The editor is stored on _IC so that the handlers wired below and
                            // other methods all work with this same instance.
                            _IC.ModuleEdit = newModuleControl;
                            _IC.ModuleEdit.CallerParent = _IC.ParentEstimatedPayment;
                            _IC.ModuleEdit.loadModule(true);
                            // The editor sits docked inside the panel, so its handle border and
                            // lblFloat label are turned off.
                            _IC.ModuleEdit.pnlHandle.BorderStyle = BorderStyle.None;
                            _IC.ModuleEdit.lblFloat.Visible = false;

                            // The handlers go onto a brand-new control, so repeated clicks never
                            // stack duplicate subscriptions on one instance.
                            _IC.ModuleEdit.findOpt += new ModuleEditCtrl.FindOptClicked(ModuleSOL_findOpt);
                            _IC.ModuleEdit.Closed += new ModuleEditCtrl.CloseDlgt(ModuleEdit_Closed);
                            _IC.ModuleEdit.SaveMod += new ModuleEditCtrl.SaveModule(ModuleEdit_Save);
                            _IC.ModuleEdit.CancelExit += new ModuleEditCtrl.CancelExitDlgt(ModuleEdit_CancelExit);
                            _IC.ModuleEdit.taxPayerEdit += new ModuleEditCtrl.TaxPayerEditDlgt(ModuleEdit_taxPayerEdit);

                            // The panel is sized to the editor's designed height before the editor
                            // is added and docked to Fill, so the panel shows the whole editor.
                            _IC.ParentEstimatedPayment.pnlMidBottom.Height = _IC.ModuleEdit.Height;
                            _IC.ParentEstimatedPayment.pnlMidBottom.Controls.Add(newModuleControl);
                            _IC.ModuleEdit.Visible = true;
                            _IC.ModuleEdit.Dock = DockStyle.Fill;
                            _IC.ParentEstimatedPayment.pnlMidBottom.Visible = true;
                            _IC.ParentEstimatedPayment.spltrMiddle.Visible = true;
                            _IC.ModuleEdit.Focus();
                            // Recording the editor here lets later clicks, such as Schedule A,
                            // recognise it and dispose it.
                            currentOptionControl = _IC.ModuleEdit;
                            _IC.ParentEstimatedPayment.ResumeLayout();
                            break;
                        case "EDIT MODULE":
                            // SelectedModNo of 0 means no module is selected. The user gets a
                            // message, and the panel and editor are left as they were.
                            if (_IC.ParentEstimatedPayment.ModuleSelection.SelectedModNo == 0)
                            {
                                DMIMessageBox.Show(_IC.MainFrm, "No module of the Tax Type 1120 or 1020 currently exists for editing.", "No Module", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                break;
                            }

                            if (_IC.ParentEstimatedPayment.pnlMidBottom.Controls.Count > 0)
                            {
                                if (_IC.ModuleEdit != null)
                                    existingEdit = true;
                                else if (currentOptionControl != null && !(currentOptionControl is ModuleEditCtrl) && !(currentOptionControl is TaxPayerEditCtrl))
                                    _IC.ParentEstimatedPayment.pnlMidBottom.Controls.Remove(currentOptionControl);
                            }

                            _IC.ParentEstimatedPayment.SuspendLayout();
                            if (existingEdit)
                            {
                                _IC.ModuleEdit.Dispose();

                                // close tax payer edit if open
                                if (_IC.TaxPayerEdit != null && !(_IC.TaxPayerEdit.IsDisposed))
                                    _IC.TaxPayerEdit.Dispose();
                            }

                            // Same build sequence as the add case, with Action "E".
                            modifyModuleControl = new ModuleEditCtrl();
                            modifyModuleControl.Action = "E";
                            modifyModuleControl.IC = _IC;
                            _IC.ModuleEdit = modifyModuleControl;
                            _IC.ModuleEdit.CallerParent = _IC.ParentEstimatedPayment;
                            _IC.ModuleEdit.loadModule(true);
                            _IC.ModuleEdit.pnlHandle.BorderStyle = BorderStyle.None;
                            _IC.ModuleEdit.lblFloat.Visible = false;

                            _IC.ModuleEdit.findOpt += new ModuleEditCtrl.FindOptClicked(ModuleSOL_findOpt);
                            _IC.ModuleEdit.Closed += new ModuleEditCtrl.CloseDlgt(ModuleEdit_Closed);
                            _IC.ModuleEdit.SaveMod += new ModuleEditCtrl.SaveModule(ModuleEdit_Save);
                            _IC.ModuleEdit.CancelExit += new ModuleEditCtrl.CancelExitDlgt(ModuleEdit_CancelExit);
                            _IC.ModuleEdit.taxPayerEdit += new ModuleEditCtrl.TaxPayerEditDlgt(ModuleEdit_taxPayerEdit);

                            _IC.ParentEstimatedPayment.pnlMidBottom.Height = _IC.ModuleEdit.Height;
                            _IC.ParentEstimatedPayment.pnlMidBottom.Controls.Add(modifyModuleControl);
                            _IC.ModuleEdit.Visible = true;
                            _IC.ModuleEdit.Dock = DockStyle.Fill;
                            _IC.ParentEstimatedPayment.pnlMidBottom.Visible = true;
                            _IC.ParentEstimatedPayment.spltrMiddle.Visible = true;
                            _IC.ModuleEdit.Focus();
                            currentOptionControl = _IC.ModuleEdit;
                            _IC.ParentEstimatedPayment.ResumeLayout();
                            break;

                        case "COPY MODULE":
                            // Copying also needs a selected module; without one the user gets a
                            // message and nothing changes.
                            if (_IC.ParentEstimatedPayment.ModuleSelection.SelectedModNo == 0)
                            {
                                DMIMessageBox.Show(_IC.MainFrm, "No module of the Tax Type 1120 or 1020 currently exists for copying.", "No Module", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                break;
                            }

                            if (_IC.ParentEstimatedPayment.pnlMidBottom.Controls.Count > 0)
                            {
                                if (_IC.ModuleEdit != null)
                                    existingEdit = true;
                                else if (currentOptionControl != null && !(currentOptionControl is ModuleEditCtrl) && !(currentOptionControl is TaxPayerEditCtrl))
                                    _IC.ParentEstimatedPayment.pnlMidBottom.Controls.Remove(currentOptionControl);
                            }

                            _IC.ParentEstimatedPayment.SuspendLayout();
                            if (existingEdit)
                            {
                                _IC.ModuleEdit.Dispose();

                                // close tax payer edit if open
                                if (_IC.TaxPayerEdit != null && !(_IC.TaxPayerEdit.IsDisposed))
                                    _IC.TaxPayerEdit.Dispose();
                            }

                            // Same build sequence as the add case, with Action "C".
                            copyModuleControl = new ModuleEditCtrl();
                            copyModuleControl.Action = "C";
                            copyModuleControl.IC = _IC;
                            _IC.ModuleEdit = copyModuleControl;
                            _IC.ModuleEdit.CallerParent = _IC.ParentEstimatedPayment;
                            _IC.ModuleEdit.loadModule(true);
                            _IC.ModuleEdit.pnlHandle.BorderStyle = BorderStyle.None;
                            _IC.ModuleEdit.lblFloat.Visible = false;

                            _IC.ModuleEdit.findOpt += new ModuleEditCtrl.FindOptClicked(ModuleSOL_findOpt);
                            _IC.ModuleEdit.Closed += new ModuleEditCtrl.CloseDlgt(ModuleEdit_Closed);
                            _IC.ModuleEdit.SaveMod += new ModuleEditCtrl.SaveModule(ModuleEdit_Save);
                            _IC.ModuleEdit.CancelExit += new ModuleEditCtrl.CancelExitDlgt(ModuleEdit_CancelExit);
                            _IC.ModuleEdit.taxPayerEdit += new ModuleEditCtrl.TaxPayerEditDlgt(ModuleEdit_taxPayerEdit);

                            _IC.ParentEstimatedPayment.pnlMidBottom.Height = _IC.ModuleEdit.Height;
                            _IC.ParentEstimatedPayment.pnlMidBottom.Controls.Add(copyModuleControl);
                            _IC.ModuleEdit.Visible = true;
                            _IC.ModuleEdit.Dock = DockStyle.Fill;
                            _IC.ParentEstimatedPayment.pnlMidBottom.Visible = true;
                            _IC.ParentEstimatedPayment.spltrMiddle.Visible = true;
                            _IC.ModuleEdit.Focus();
                            currentOptionControl = _IC.ModuleEdit;
                            _IC.ParentEstimatedPayment.ResumeLayout();
                            break;

                        case "DELETE MODULE":
                            // Deleting needs a selected module; without one the user gets a
                            // message and nothing changes.
                            if (_IC.ParentEstimatedPayment.ModuleSelection.SelectedModNo == 0)
                            {
                                DMIMessageBox.Show(_IC.MainFrm, "No module of the Tax Type 1120 or 1020 currently exists for deleting.", "No Module", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                break;
                            }

                            if (_IC.ParentEstimatedPayment.pnlMidBottom.Controls.Count > 0)
                            {
                                if (_IC.ModuleEdit != null)
                                    existingEdit = true;
                                else if (currentOptionControl != null && !(currentOptionControl is ModuleEditCtrl) && !(currentOptionControl is TaxPayerEditCtrl))
                                    _IC.ParentEstimatedPayment.pnlMidBottom.Controls.Remove(currentOptionControl);
                            }

                            // Unlike the other module options, delete does not suspend layout. It
                            // closes any editor and hides the panel before asking for
                            // confirmation.
                            if (existingEdit)
                            {
                                _IC.ModuleEdit.Dispose();

                                // close tax payer edit if open
                                if (_IC.TaxPayerEdit != null && !(_IC.TaxPayerEdit.IsDisposed))
                                    _IC.TaxPayerEdit.Dispose();
                            }

                            // The panel and splitter stay hidden and currentOptionControl stays
                            // cleared even if the user cancels the prompt.
                            _IC.ParentEstimatedPayment.pnlMidBottom.Visible = false;
                            _IC.ParentEstimatedPayment.spltrMiddle.Visible = false;

                            currentOptionControl = null;
                            // The prompt shows the selection button's text with the "Selected
                            // Module:" prefix stripped. For example, "Selected Module: Corp A"
                            // becomes " Corp A", leading space kept.
                            deleteModule = _IC.ParentEstimatedPayment.ModuleSelection.ButtonText.Replace("Selected Module:", "");
                            res = DMIMessageBox.Show(_IC.MainFrm, "Delete module: " + deleteModule + "?", "Delete Module", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

                            if (res == DialogResult.OK)
                            {
                                using (DeleteModuleUtil deleteMod = new DeleteModuleUtil())
                                {
                                    deleteMod.IC = _IC;
                                    // EstimatedPayModuleSelection is set in
                                    // EstimatedPaymentInitialization to this same ModuleSelection
                                    // control, so this is the module number checked above.
                                    deleteMod.ModNo = _IC.EstimatedPayModuleSelection.SelectedModNo;
                                    deleteMod.DeleteModule();
                                    // A non-zero ReturnCode is shown with the code appended. The
                                    // break then leaves the switch, skipping the result clearing,
                                    // list reload and reselection below.
                                    if (deleteMod.ReturnCode != 0)
                                    {
                                        DMIMessageBox.Show(_IC.MainFrm, "An error occured performing module delete."+deleteMod.ReturnCode.ToString(), "Delete Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        break;
                                    }
                                    // When the delete utility asks for it, saved results are
                                    // cleared for the identifier in the first FileInfo row.
                                    if (deleteMod.ClearResults)
                                    {
                                        using (ComputeResultsControl calc = new ComputeResultsControl(this._IC))
                                        {
                                            calc.Identifier = _IC.DMIGeneral.FileInfo[0].Identifier;
                                            calc.ClearSavedResults();
                                        }
                                    }
                                }

                                // Reloads the module list in the parent so it reflects the data
                                // after the delete.
                                using (ControlDataUtils mod = new ControlDataUtils(_IC, ControlGroup.SingleModule))
                                {
                                    mod.LoadEstimatedPaymentParent(_IC.EstimatedPayModuleSelection);
                                }

                                // The selection is reset to 0 before SelectModule runs, so the
                                // deleted module's number is no longer held as selected.
                                _IC.ParentEstimatedPayment.ModuleSelection.SelectedModNo = 0;
                                _IC.ParentEstimatedPayment.ModuleSelection.SelectModule();
                            }
                            break;
                    }
                    #endregion
                    break;
                case 1:
                    #region "Penalty Options"
                    switch (selectedOption.ToUpper())
                    {
                        case "SCHEDULE A":
                            // Schedule A opens only when a module is selected and ScheduleAEnabled
                            // is true; otherwise the click does nothing.
                            if (_IC.ParentEstimatedPayment.ModuleSelection.SelectedModNo == 0 || !_IC.ModOptionEstPenalty.ScheduleAEnabled)
                                break;
                            if (currentOptionControl != null)
                            {
                                // Only a module editor is disposed here, and ModuleEdit is also
                                // nulled, unlike in the module cases. Both branches then open
                                // Schedule A; the outer test only governs this disposal.
                                if ((currentOptionControl is ModuleEditCtrl) && _IC.ModuleEdit != null)
                                {
                                    _IC.ModuleEdit.Dispose();
                                    _IC.ModuleEdit = null;
                                }
                                this.EstimatedPaymentProc_scheduleA();
                            }
                            else
                                this.EstimatedPaymentProc_scheduleA();
                            break;
                        case "DISASTER RELIEF":
                            // Disaster relief checks only its enabled flag, not whether a module
                            // is selected.
                            if (_IC.ModOptionEstPenalty.DisasterReliefEnabled)
                            {
                                if (currentOptionControl != null)
                                {
                                    if ((currentOptionControl is ModuleEditCtrl) && _IC.ModuleEdit != null)
                                    {
                                        _IC.ModuleEdit.Dispose();
                                        _IC.ModuleEdit = null;
                                    }
                                    // If the disaster relief control is already the current
                                    // control, it is not opened again.
                                    if (!(currentOptionControl is DisasterReliefPeriodsCtrl))
                                        this.EstimatedPaymentProc_disasterRelief();
                                }
                                else
                                    this.EstimatedPaymentProc_disasterRelief();
                            }
                            break;
                    }
                    #endregion
                    break;
                case 2:
                    #region "Utility"
                    switch (selectedOption.ToUpper())
                    {
                        case "DAY COUNTER":
                            // One day counter window is kept in _ind.DayCounterForm and is created
                            // and shown, owned by the main form, only when none is stored. Every
                            // click then re-centres and focuses it.
                            if (_ind.DayCounterForm == null)
                            {
                                DayCounterFrm frmDayCounter = new DayCounterFrm();
                                frmDayCounter.Disposed += new EventHandler(dcf_Disposed);
                                frmDayCounter.Show(_IC.MainFrm);
                                _ind.DayCounterForm = frmDayCounter;
                            }
                            // Centres the window on the main form. For example, Left 100, Width
                            // 1000 and a window width of 300 give X = 100 + 500 - 150 = 450; Y is
                            // computed the same way from Top and Height.
                            _ind.DayCounterForm.Location = new Point(_IC.MainFrm.Left + (_IC.MainFrm.Width / 2) - (_ind.DayCounterForm.Width / 2), _IC.MainFrm.Top + (_IC.MainFrm.Height / 2) - (_ind.DayCounterForm.Height / 2));
                            _ind.DayCounterForm.Focus();
                            break;
                        case "REPORTS":
                            // A temporary results control takes the module, penalty, form year and
                            // tax year end from the parts control's _epss. It runs the reports
                            // into the option panel and is disposed when the using block ends.
                            using (PenaltyResultsControl rptResults = new PenaltyResultsControl(null))
                            {
                                rptResults.IC = _IC;
                                rptResults.ModNo = this._IC.EstimatedPaymentParts124._epss.ModNo;
                                rptResults.PenNo = this._IC.EstimatedPaymentParts124._epss.PenNo;
                                rptResults.FormYear = this._IC.EstimatedPaymentParts124._epss.FormYear;
                                rptResults.TaxYearEnd = this._IC.EstimatedPaymentParts124._epss.TaxYearEnd;
                                rptResults.RunReports(_IC.ModOptionEstPenalty.pnlOpt);
                            }
                            break;
                        case "FORMS":
                            // Same setup as REPORTS, but it calls RunForms.
                            using (PenaltyResultsControl formsResults = new PenaltyResultsControl(null))
                            {
                                formsResults.IC = _IC;
                                formsResults.ModNo = this._IC.EstimatedPaymentParts124._epss.ModNo;
                                formsResults.PenNo = this._IC.EstimatedPaymentParts124._epss.PenNo;
                                formsResults.FormYear = this._IC.EstimatedPaymentParts124._epss.FormYear;
                                formsResults.TaxYearEnd = this._IC.EstimatedPaymentParts124._epss.TaxYearEnd;
                                formsResults.RunForms(_IC.ModOptionEstPenalty.pnlOpt);
                            }
                            break;
                    }
                    #endregion
                    break;
            }
        }

        #endregion

        #region "ScheduleA"
        /// <summary>
        /// Copies Schedule A's return values from _IC.ScheduleA._sasp into _epss and saves them. It
        /// then enables Save and Cancel on the parts control and clears its results. Values are
        /// read from _IC.ScheduleA rather than from the arguments.
        /// </summary>
        private void ScheduleA_saveData(ScheduleACtrl ctrl, int modNo, int penNo)
        {
            _IC.EstimatedPaymentParts124._epss.SchARtnValues = _IC.ScheduleA._sasp.ReturnValues;
            _IC.EstimatedPaymentParts124._epss.SaveSchAReturnValues();
            _IC.EstimatedPaymentParts124.SaveEnabled = true;
            _IC.EstimatedPaymentParts124.CancelEnabled = true;
            _IC.EstimatedPaymentParts124.ClearResults();
        }

        /// <summary>
        /// Records the Schedule A control as the parent's UnsavedControl when the user cancels an
        /// exit.
        /// </summary>
        private void ScheduleA_CancelExit(UserControl ctrl)
        {
            _IC.ParentEstimatedPayment.UnsavedControl = ctrl;
        }
        /// <summary>
        /// The control is removed from pnlMidTop before it is disposed, and the _IC reference is
        /// nulled. The parts control then goes back into pnlMidTop, the top and bottom panels are
        /// re-enabled, and currentOptionControl is cleared.
        /// </summary>
        private void ScheduleA_close(ScheduleACtrl ctrl)
        {
            _IC.ParentEstimatedPayment.pnlMidTop.Controls.Remove(ctrl);
            ctrl.Dispose();
            _IC.ScheduleA = null;
            _IC.ParentEstimatedPayment.pnlMidTop.Controls.Add(_IC.EstimatedPaymentParts124);
            _IC.ParentEstimatedPayment.pnlBottom.Enabled = true;
            _IC.ParentEstimatedPayment.pnlTop.Enabled = true;
            currentOptionControl = null;
        }

        #endregion

        #region EstimatedPayment Initialization

        /// <summary>
        /// Builds a new, hidden parent control docked into the main form's right panel. It then
        /// takes the parent's child controls and subscribes the FormNav handlers to them. The order
        /// matters: the processing control comes from the parts control, so the parts control must
        /// be assigned first.
        /// </summary>
        private void EstimatedPaymentInitialization()
        {
            _IC.ParentEstimatedPayment = null;
            _IC.ParentEstimatedPayment = new EstimatedPaymentParent();
            _IC.ParentEstimatedPayment.Closing += new ControlTemplate.ParentClosingDlgt(EstimatedPayEstimatedPayment_Closing);
            _IC.ParentEstimatedPayment.sizeControl += new ControlTemplate.SizeControlDlgt(ParentSingleModule_sizeControl);
            _IC.ParentEstimatedPayment.Location = new Point(0, 0);
            _IC.ParentEstimatedPayment.Dock = DockStyle.Fill;
            _IC.ParentEstimatedPayment.Visible = false;
            _IC.MainFrm.pnlRight.Controls.Add(_IC.ParentEstimatedPayment);

            _IC.EstimatedPayModuleSelection = null;
            // Module selection is the parent's own control; LoadControl receives _IC and the
            // parent before any of its events are subscribed.
            _IC.EstimatedPayModuleSelection = _IC.ParentEstimatedPayment.ModuleSelection;
            _IC.EstimatedPayModuleSelection.LoadControl(_IC, _IC.ParentEstimatedPayment);
            _IC.EstimatedPayModuleSelection.GridClick += new ModuleSelectionCtrl.BeenClicked(EstimatedPayModuleSelection_GridClick);
            _IC.EstimatedPayModuleSelection.FilterMods += new ModuleSelectionCtrl.RefreshModList(EstimatedPayModuleSelection_FilterMods);
            _IC.EstimatedPayModuleSelection.CheckForChanges += new ModuleSelectionCtrl.CheckForChangesDlgt(EstimatedPayModuleSelection_CheckForChanges);
            _IC.EstimatedPayModuleSelection.SaveChanges += new ModuleSelectionCtrl.SaveChangesDlgt(EstimatedPayModuleSelection_SaveChanges);
            _IC.EstimatedPayModuleSelection.SaveCurrMod += new ModuleSelectionCtrl.SaveCurrModDlgt(EstimatedPayModuleSelection_SaveCurrMod);
            _IC.EstimatedPayModuleSelection.checkModTxnError += new ModuleSelectionCtrl.CheckModTxnErrorsDlgt(EstimatedPayModuleSelection_checkModTxnError);
            _IC.EstimatedPayModuleSelection.verifyModuleChanges += new ModuleSelectionCtrl.VerifyModuleChanges(EstimatedPayModuleSelection_verifyModuleChanges);
            _IC.EstimatedPayModuleSelection.editTaxPayer += new ModuleSelectionCtrl.EditTaxpayerDlgt(ModuleSelection_editTaxPayer);

            _IC.EstimatedPaymentParts124 = null;
            // Parts 1/2/4 is the parent's EstPayPart124 control; the Schedule A and delete paths
            // read its _epss values later.
            _IC.EstimatedPaymentParts124 = _IC.ParentEstimatedPayment.EstPayPart124;
            _IC.EstimatedPaymentParts124.cancelNewModule += new EstimatedPaymentParts124Ctrl.CancelNewModuleDlgt(EstimatedPaymentParts124_cancelNewModule);
            _IC.EstimatedPaymentParts124.CancelExit += new OptionTemplates.EstimatedPaymentParts124Ctrl.CancelExitDlgt(EstimatedPaymentParts124_CancelExit);
            _IC.EstimatedPaymentParts124.Part2AddTxn += new OptionTemplates.EstimatedPaymentParts124Ctrl.Part2AddTxnDlgt(EstimatedPaymentParts124_Part2AddTxn);
            _IC.EstimatedPaymentParts124.Part4AddTxn += new EstimatedPaymentParts124Ctrl.Part4AddTxnDlgt(EstimatedPaymentParts124_Part4AddTxn);
            _IC.EstimatedPaymentParts124.validateAndSaveRunTo += new EstimatedPaymentParts124Ctrl.validateAndSaveRunToDlgt(EstimatedPaymentParts124_validateAndSaveRunTo);
            _IC.EstimatedPaymentParts124.process += new EstimatedPaymentParts124Ctrl.ProcessDlgt(EstimatedPaymentParts124_process);

            _IC.EstimatedPaymentProc = null;
            // The processing control is reached through the parts control assigned just above.
            _IC.EstimatedPaymentProc = _IC.EstimatedPaymentParts124.estPayProcessing;
            _IC.EstimatedPaymentProc.disasterRelief += new EstimatedPaymentProcessing.disasterReliefDlgt(EstimatedPaymentProc_disasterRelief);
            _IC.EstimatedPaymentProc.changeMonthsInPeriod += new OptionTemplates.EstimatedPaymentProcessing.changeMonthsInPeriodDlgt(EstimatedPaymentProc_changeMonthsInPeriod);
            _IC.EstimatedPaymentProc.AddTxn += new EstimatedPaymentProcessing.AddTxnDlgt(EstimatedPaymentProc_AddTxn);
            _IC.EstimatedPaymentProc.assetsBillion += new OptionTemplates.EstimatedPaymentProcessing.AssetsBillionDlgt(EstimatedPaymentProc_assetsBillion);
            _IC.EstimatedPaymentProc.nRAlien += new OptionTemplates.EstimatedPaymentProcessing.NRAlienDlgt(EstimatedPaymentProc_nRAlien);
            _IC.EstimatedPaymentProc.farmFish += new OptionTemplates.EstimatedPaymentProcessing.FarmFishDlgt(EstimatedPaymentProc_farmFish);
            _IC.EstimatedPaymentProc.noPriorRet += new OptionTemplates.EstimatedPaymentProcessing.NoPriorRetDlgt(EstimatedPaymentProc_noPriorRet);
            _IC.EstimatedPaymentProc.validateAndSaveDateOfDeath += new OptionTemplates.EstimatedPaymentProcessing.ValidateAndSaveDateOfDeath(EstimatedPaymentProc_validateAndSaveDateOfDeath);
            _IC.EstimatedPaymentProc.validateAssementDate += new EstimatedPaymentProcessing.ValidateAssementDateDlgt(EstimatedPaymentProc_validateAssementDate);
            _IC.EstimatedPaymentProc.validateReturnDue += new EstimatedPaymentProcessing.ValidateReturnDueDateDlgt(EstimatedPaymentProc_validateReturnDue);
            _IC.EstimatedPaymentProc.shortTypeChange += new EstimatedPaymentProcessing.ShortTypeChangeDlgt(EstimatedPaymentProc_shortTypeChange);
            _IC.EstimatedPaymentProc.formYearChange += new EstimatedPaymentProcessing.FormYearChangeDlgt(EstimatedPaymentProc_formYearChange);
            _IC.EstimatedPaymentProc.expectedEarlyTerm += new OptionTemplates.EstimatedPaymentProcessing.ExpectedEarlyTermDlgt(EstimatedPaymentProc_expectedEarlyTerm);

            _IC.ModOptionEstPenalty = null;
            // Wiring Clicked here is what routes every option click into
            // ModOptionEstPenalty_Clicked.
            _IC.ModOptionEstPenalty = _IC.ParentEstimatedPayment.modOptionEstPenalty;
            _IC.ModOptionEstPenalty.Clicked += new ModuleOptionsCtrl.OptionClickedDlgt(ModOptionEstPenalty_Clicked);

        }
        #endregion

        #region ModuleSelection Events

        /// <summary>
        /// Returns true to let module navigation go on and false to stop it. With Save and Cancel
        /// both enabled the user is asked: Yes saves, No cancels the changes, and Cancel returns
        /// false. Otherwise changes are cancelled and true is returned.
        /// </summary>
        private Boolean EstimatedPayModuleSelection_verifyModuleChanges()
        {
            if (_IC.EstimatedPaymentParts124.SaveEnabled && _IC.EstimatedPaymentParts124.CancelEnabled)
            {
                DialogResult res = DMIMessageBox.Show(_IC.MainFrm, "Save changes in Estimated Tax Penalty data?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (res == DialogResult.Yes)
                {
                    _IC.EstimatedPaymentParts124._epss.SaveChanges();
                    return true;
                }
                if (res == DialogResult.No)
                {
                    _IC.EstimatedPaymentParts124._epss.CancelChanges(true);
                    return true;
                }
                return false;   // cancel module navigation 
            }
            else
            {
                _IC.EstimatedPaymentParts124._epss.CancelChanges(true);
                return true;
            }

        }

        /// <summary>
        /// Always returns true, so a transaction error check never blocks module navigation.
        /// </summary>
        private Boolean EstimatedPayModuleSelection_checkModTxnError()
        {
            return true;
        }
        #endregion

        /// <summary>
        /// Creates a new Schedule A control and subscribes its close, cancel and save handlers; the
        /// control is not placed into any panel here.
        /// </summary>
        private void ScheduleAInitialization()
        {
            this._IC.ScheduleA = null;
            this._IC.ScheduleA = new ScheduleACtrl();
            this._IC.ScheduleA.close += new ScheduleACtrl.closeDlgt(ScheduleA_close);
            this._IC.ScheduleA.CancelExit += new ScheduleACtrl.CancelExitDlgt(ScheduleA_CancelExit);
            this._IC.ScheduleA.saveData += new ScheduleACtrl.saveDataDlgt(this.ScheduleA_saveData);
        }

        /// <summary>
        /// Creates a new add-transaction control and wires its find, cancel, save and close events.
        /// The find event shares ModuleSOL_findOpt with the module editor.
        /// </summary>
        private void AddTxnToPenaltyInitialization()
        {
            _IC.AddTxnToPenalty = null;
            _IC.AddTxnToPenalty = new AddTxnToPenaltyCtrl();
            _IC.AddTxnToPenalty.findOpt += new AddTxnToPenaltyCtrl.FindOptClicked(ModuleSOL_findOpt);
            _IC.AddTxnToPenalty.CancelExit += new AddTxnToPenaltyCtrl.CancelExitDlgt(AddTxnToPenalty_CancelExit);
            _IC.AddTxnToPenalty.saveData += new AddTxnToPenaltyCtrl.saveDataDlgt(AddTxnToPenalty_saveData);
            _IC.AddTxnToPenalty.close += new AddTxnToPenaltyCtrl.CloseDlgt(AddTxnToPenalty_Close);
        }

        /// <summary>
        /// Creates a new disaster relief periods control and wires its save, close and cancel
        /// events; placing it on screen happens elsewhere.
        /// </summary>
        private void DisasterReliefPeriodsInitialization()
        {
            _IC.DisasterReliefPeriods = null;
            _IC.DisasterReliefPeriods = new DisasterReliefPeriodsCtrl();
            _IC.DisasterReliefPeriods.saveData += new DisasterReliefPeriodsCtrl.saveDataDlgt(DisasterReliefPeriods_saveData);
            _IC.DisasterReliefPeriods.close += new DisasterReliefPeriodsCtrl.closeDlgt(DisasterReliefPeriods_close);
            _IC.DisasterReliefPeriods.CancelExit += new DisasterReliefPeriodsCtrl.CancelExitDlgt(DisasterReliefPeriods_CancelExit);
        }

        #region EstimatedPayment Components

        /// <summary>
        /// Starts a fresh PenaltySystemData and loads the module list into the parent.
        /// EstimatedPayModuleSelection must already be set by EstimatedPaymentInitialization.
        /// </summary>
        private void EstimatedPaymentLoad()
        {
            _IC.PenaltyData = new PenaltySystemData();
            using (ControlDataUtils edCtrl = new ControlDataUtils(_IC, ControlGroup.SingleModule))
            {
                edCtrl.LoadEstimatedPaymentParent(_IC.EstimatedPayModuleSelection);
            }
        }

        #endregion

        #region Functionality for QuickCalc
        /// <summary>
        /// Only the header and detail tables have their changes rejected, and only when the Quick
        /// Calc data set reports any changes.
        /// </summary>
        private void QuickCalc_CancelChanges()
        {
            // check if there are changes. if there are cancel the changes.
            if (_IC.DMIQuickCalc.GetChanges() != null)
            {
                _IC.DMIQuickCalc.QuickCalcsHdr.RejectChanges();
                _IC.DMIQuickCalc.QuickCalcsDet.RejectChanges();
            }
        }
        /// <summary>
        /// Saves when either the detail or the header table has pending changes; with no changes in
        /// either it does nothing.
        /// </summary>
        private void QuickCalc_SaveRunSet()
        {
            
            if (_IC.DMIQuickCalc.QuickCalcsDet.GetChanges() != null || _IC.DMIQuickCalc.QuickCalcsHdr.GetChanges() != null)   // save if either table has changes
            {
                // save table
                System.Data.DataSet dtQC = _IC.DMIQuickCalc;
                System.Data.DataSet dtGeneral = _IC.DMIGeneral; 
                // When the table check returns 0, the Quick Calc data set's tables are added to
                // the data file and TblInfo is reloaded into the general data set before saving.
                if ((int)DataVdb.vdbDataLayer.CheckTableExists(_IC.CurrentDataFile.FilePath, _IC.DMIQuickCalc.QuickCalcsHdr.TableName, false) == 0)
                {
                    System.Collections.ArrayList addedTables = new System.Collections.ArrayList();
                    addedTables.Add("dsQuickCalc");
                    int iReturn = DataVdb.vdbDataLayer.AddDataSetToVDB(_IC.CurrentDataFile.FilePath, addedTables);
                    // If the tables cannot be added, an error is shown and the method returns
                    // without saving.
                    if (iReturn != 0)
                    {
                        DMIMessageBox.Show(_IC.MainFrm, "Error initializing Quick Calcs - error code: " + iReturn.ToString(), "Add Tables Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    iReturn = DataVdb.vdbDataLayer.LoadVDBtoDS(dtGeneral, _IC.CurrentDataFile.FilePath, "TblInfo");
                    // A TblInfo reload error is reported, but the save below is still attempted.
                    if (iReturn != 0)
                    {
                        DMIMessageBox.Show(_IC.MainFrm, "Data file error: " + iReturn.ToString() + " Call Support.", "Database Update Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                // Both data sets are passed by reference to the data layer; a non-zero code is
                // shown to the user, and nothing is retried.
                int err = DataVdb.vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref dtQC, ref dtGeneral);
                if (err != 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "Error saving Quick Calcs Data.  Error Code: " + err.ToString(), "Save Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        #endregion
    }

    #endregion

}
