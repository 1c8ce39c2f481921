/*
 * Drives the accuracy-related penalty screen in the main form's right panel, and holds handlers
 * used by the failure-to-deposit screen. AccuracyRelatedInitialization builds the parent control,
 * copies references to its child controls into shared _IC fields and subscribes the handlers.
 * AccuracyRelatedLoad then relies on those fields to reset penalty data and load the module list,
 * so it must run after initialization. The option-click handler swaps a ModuleEditCtrl into the
 * middle-bottom panel, deletes modules after confirmation, or opens the day counter and reports;
 * currentOptionControl tracks whatever sits in that panel across calls. The failure-to-deposit
 * handlers persist the selected module and view flags, filter the module list, and dispose that
 * screen's controls when it closes.
 */
#region
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DataVdb;
using DMICustomMessageBox;
using InterestNet.Results;
using Microsoft.VisualBasic;
using SOLTrackingPlugInLib;
using TypedDataSets;
#endregion

namespace InterestNet
{
    public sealed partial class FormNav
    {
        #region Accuracy Related Initialization 

        #region Events 

        /// <summary>
        /// Handles clicks from the accuracy-related option menu, subscribed during initialization.
        /// groupID picks the menu group: 0 is module maintenance (add, edit, copy, delete), 1 has
        /// one matched entry that does nothing, and 2 holds the day counter and reports.
        /// </summary>
        private void ModOptionAccRelPenalty_Clicked(string selectedOption, int groupID)
        {
            // Set when an existing module editor is found in the bottom panel, so that it is
            // disposed before a new editor replaces it.
            bool visibleMiddletBottom = false;
            switch (groupID)
            {
                case 0:
                    // When this check returns true, the click is abandoned and focus goes back to
                    // the penalty selector, so no module action runs.
                    if (CheckForAccRelPenaltyChangeChanges())
                    {
                        _IC.AccRSelectPenalty.Focus();
                        return;
                    }
                    // Upper-casing makes the match case-insensitive; an option text that matches
                    // no label falls through with no action.
                    switch (selectedOption.ToUpper())
                    {
                        case "ADD MODULE":

                            // With something already in the bottom panel, a live ModuleEdit
                            // reference marks it for disposal. Otherwise the current option
                            // control is only removed, not disposed, unless it is a module or
                            // taxpayer editor.
                            if (_IC.ParentAccuracyRelated.pnlMidBottom.Controls.Count > 0)
                            {
                                if (_IC.ModuleEdit != null)
                                    visibleMiddletBottom = true;
                                else if (currentOptionControl != null &&
                                    !(currentOptionControl is ModuleEditCtrl) &&
                                    !(currentOptionControl is TaxPayerEditCtrl))
                                    _IC.ParentAccuracyRelated.pnlMidBottom.Controls.Remove(currentOptionControl);
                            }
                            // Layout is suspended so the panel, splitter and visibility changes
                            // below are applied together at ResumeLayout.
                            _IC.ParentAccuracyRelated.SuspendLayout();
                            if (visibleMiddletBottom)
                            {
                                // The old editor is disposed together with its taxpayer editor, if
                                // that one is still alive, before a fresh editor takes its place.
                                _IC.ModuleEdit.Dispose();
                                if (_IC.TaxPayerEdit != null && !_IC.TaxPayerEdit.IsDisposed)
                                    _IC.TaxPayerEdit.Dispose();
                            }
                            // Keeps the panel's current height before the panel is resized to fit
                            // the new editor below.
                            AccRPenaltyDetailHeight = _IC.ParentAccuracyRelated.pnlMidBottom.Height;
                            // Add, edit and copy build the editor the same way and differ only in
                            // this Action code ("A", "E" or "C") and in their guard message.
                            var modEditC = new ModuleEditCtrl {Action = "A", IC = _IC};
                            _IC.ModuleEdit = modEditC;
                            _IC.ModuleEdit.CallerParent = _IC.ParentAccuracyRelated;
                            // IC and CallerParent are assigned before loadModule, since the
                            // initializer and the line above set the context the load runs with.
                            _IC.ModuleEdit.loadModule(true);
                            _IC.ModuleEdit.pnlHandle.BorderStyle = BorderStyle.None;
                            _IC.ModuleEdit.lblFloat.Visible = false;
                            // Handlers are attached to each new editor instance; the previous
                            // instance was disposed, not unsubscribed.
                            _IC.ModuleEdit.findOpt += ModuleSOL_findOpt;


                            _IC.ModuleEdit.Closed += ModuleEdit_Closed;
                            _IC.ModuleEdit.SaveMod += ModuleEdit_Save;
                            _IC.ModuleEdit.CancelExit += ModuleEdit_CancelExit;
                            _IC.ModuleEdit.taxPayerEdit += ModuleEdit_taxPayerEdit;


                            // The panel takes the editor's height before the editor is added and
                            // docked to fill it.
                            _IC.ParentAccuracyRelated.pnlMidBottom.Height = _IC.ModuleEdit.Height;
                            _IC.ParentAccuracyRelated.pnlMidBottom.Controls.Add(modEditC);
                            _IC.ModuleEdit.Visible = true;
                            _IC.ModuleEdit.Dock = DockStyle.Fill;
                            _IC.ParentAccuracyRelated.pnlMidBottom.Visible = true;
                            _IC.ParentAccuracyRelated.spltrMiddle.Visible = true;
                            _IC.ModuleEdit.Focus();
                            // While the editor is open, the penalty splitter and penalty detail
                            // are hidden and the top middle panel is disabled, so the editor is
                            // the only active input area.
                            _IC.ParentAccuracyRelated.spltrPenalty.Visible = false;

                            _IC.AccRPenaltyDetail.Visible = false;
                            _IC.ParentAccuracyRelated.pnlMidTop.Enabled = false;

                            // Recording the editor here lets the next click recognise it as a
                            // ModuleEditCtrl and dispose it instead of just removing it.
                            currentOptionControl = _IC.ModuleEdit;
                            _IC.ParentAccuracyRelated.ResumeLayout();
                            break;
                        case "EDIT MODULE":
                            // A SelectedModNo of 0 means no module is selected; edit, copy and
                            // delete all stop with a message in that case.
                            if (_IC.ParentAccuracyRelated.penModSelect.SelectedModNo == 0)
                            {
                                
                                DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "No module currently exists for editing.",
                                    "No Module",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk);
                                return;
                            }
                            if (_IC.ParentAccuracyRelated.pnlMidBottom.Controls.Count > 0)
                            {
                                if (_IC.ModuleEdit != null)
                                    visibleMiddletBottom = true;
                                else if (currentOptionControl != null &&
                                         !(currentOptionControl is ModuleEditCtrl) &&
                                         !(currentOptionControl is TaxPayerEditCtrl))
                                    _IC.ParentAccuracyRelated.pnlMidBottom.Controls.Remove(currentOptionControl);
                            }
                            _IC.ParentAccuracyRelated.SuspendLayout();
                            if (visibleMiddletBottom)
                            {
                                _IC.ModuleEdit.Dispose();
                                if (_IC.TaxPayerEdit != null && !_IC.TaxPayerEdit.IsDisposed)
                                    _IC.TaxPayerEdit.Dispose();
                            }
                            AccRPenaltyDetailHeight = _IC.ParentAccuracyRelated.pnlMidBottom.Height;

                            // Same sequence as the add branch, with Action "E" for the selected
                            // module.
                            var modEditE = new ModuleEditCtrl {Action = "E", IC = _IC};
                            _IC.ModuleEdit = modEditE;
                            _IC.ModuleEdit.CallerParent = _IC.ParentAccuracyRelated;
                            _IC.ModuleEdit.loadModule(true);
                            _IC.ModuleEdit.pnlHandle.BorderStyle = BorderStyle.None;
                            _IC.ModuleEdit.lblFloat.Visible = false;
                            _IC.ModuleEdit.findOpt += ModuleSOL_findOpt;

                            _IC.ModuleEdit.Closed += ModuleEdit_Closed;
                            _IC.ModuleEdit.SaveMod += ModuleEdit_Save;
                            _IC.ModuleEdit.CancelExit += ModuleEdit_CancelExit;
                            _IC.ModuleEdit.taxPayerEdit += ModuleEdit_taxPayerEdit;



                            _IC.ParentAccuracyRelated.pnlMidBottom.Height = _IC.ModuleEdit.Height;
                            _IC.ParentAccuracyRelated.pnlMidBottom.Controls.Add(modEditE);
                            _IC.ModuleEdit.Visible = true;
                            _IC.ModuleEdit.Dock = DockStyle.Fill;
                            _IC.ParentAccuracyRelated.pnlMidBottom.Visible = true;
                            _IC.ParentAccuracyRelated.spltrMiddle.Visible = true;
                            _IC.ModuleEdit.Focus();
                            _IC.ParentAccuracyRelated.spltrPenalty.Visible = false;
                            _IC.AccRPenaltyDetail.Visible = false;
                            _IC.ParentAccuracyRelated.pnlMidTop.Enabled = false;
                            currentOptionControl = _IC.ModuleEdit;
                            _IC.ParentAccuracyRelated.ResumeLayout();

                            break;
                        case "COPY MODULE":
                            if (_IC.ParentAccuracyRelated.penModSelect.SelectedModNo == 0)
                            {
                                DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm,
                                    "No module currently exists for copying.",
                                    "No Module",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Hand);
                                return;
                            }
                            if (_IC.ParentAccuracyRelated.pnlMidBottom.Controls.Count > 0)
                            {
                                if (_IC.ModuleEdit != null)
                                    visibleMiddletBottom = true;
                                else if (currentOptionControl != null &&
                                         !(currentOptionControl is ModuleEditCtrl) &&
                                         !(currentOptionControl is TaxPayerEditCtrl))
                                    _IC.ParentAccuracyRelated.pnlMidBottom.Controls.Remove(currentOptionControl);
                            }
                            _IC.ParentAccuracyRelated.SuspendLayout();
                            if (visibleMiddletBottom)
                            {
                                _IC.ModuleEdit.Dispose();
                                if (_IC.TaxPayerEdit != null && !_IC.TaxPayerEdit.IsDisposed)
                                    _IC.TaxPayerEdit.Dispose();
                            }
                            AccRPenaltyDetailHeight = _IC.ParentAccuracyRelated.pnlMidBottom.Height;
                            // Same sequence as add and edit, with Action "C".
                            var modEditCopy = new ModuleEditCtrl {Action = "C", IC = _IC};
                            _IC.ModuleEdit = modEditCopy;
                            _IC.ModuleEdit.CallerParent = _IC.ParentAccuracyRelated;
                            _IC.ModuleEdit.loadModule(true);

                            _IC.ModuleEdit.findOpt += ModuleSOL_findOpt;
                            _IC.ModuleEdit.pnlHandle.BorderStyle = BorderStyle.None;
                            _IC.ModuleEdit.lblFloat.Visible = false;

                            _IC.ModuleEdit.Closed += ModuleEdit_Closed;

                            _IC.ModuleEdit.SaveMod += ModuleEdit_Save;
                            _IC.ModuleEdit.CancelExit += ModuleEdit_CancelExit;
                            _IC.ModuleEdit.taxPayerEdit += ModuleEdit_taxPayerEdit;


                            _IC.ParentAccuracyRelated.pnlMidBottom.Height = _IC.ModuleEdit.Height;
                            _IC.ParentAccuracyRelated.pnlMidBottom.Controls.Add(modEditCopy);
                            _IC.ModuleEdit.Visible = true;
                            _IC.ModuleEdit.Dock = DockStyle.Fill;
                            _IC.ParentAccuracyRelated.pnlMidBottom.Visible = true;
                            _IC.ParentAccuracyRelated.spltrMiddle.Visible = true;
                            _IC.ModuleEdit.Focus();
                            _IC.ParentAccuracyRelated.spltrPenalty.Visible = false;

                            _IC.AccRPenaltyDetail.Visible = false;
                            _IC.ParentAccuracyRelated.pnlMidTop.Enabled = false;

                            currentOptionControl = _IC.ModuleEdit;
                            _IC.ParentAccuracyRelated.ResumeLayout();
                            break;
                        // Delete does not suspend layout. It disposes any open editor and hides
                        // the bottom panel before asking for confirmation, so choosing Cancel
                        // still leaves the editor closed.
                        case "DELETE MODULE":
                            if (_IC.ParentAccuracyRelated.penModSelect.SelectedModNo == 0)
                            {
                                DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "No module currently exists.",
                                    "No Module",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Hand);
                                return;
                            }
                            if (_IC.ParentAccuracyRelated.pnlMidBottom.Controls.Count > 0)
                            {
                                if (_IC.ModuleEdit != null)
                                    visibleMiddletBottom = true;
                                else if (currentOptionControl != null &&
                                         !(currentOptionControl is ModuleEditCtrl) &&
                                         !(currentOptionControl is TaxPayerEditCtrl))
                                    _IC.ParentAccuracyRelated.pnlMidBottom.Controls.Remove(currentOptionControl);
                            }

                            if (visibleMiddletBottom)
                            {
                                _IC.ModuleEdit.Dispose();
                                if (_IC.TaxPayerEdit != null && !_IC.TaxPayerEdit.IsDisposed)
                                    _IC.TaxPayerEdit.Dispose();
                            }

                            _IC.ParentAccuracyRelated.pnlMidBottom.Visible = false;
                            _IC.ParentAccuracyRelated.spltrMiddle.Visible = false;

                            currentOptionControl = null;
                            // The module name is the selector's button text with the literal
                            // "Selected Module:" removed. For example, "Selected Module: Q1"
                            // becomes " Q1", giving the prompt "Delete module:  Q1? ".
                            var deleteModuleName = _IC.ParentAccuracyRelated.penModSelect.ButtonText.Replace("Selected Module:", "");
                            var deleteModConfirm = DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "Delete module: " + deleteModuleName + "? ",
                                "Delete Module", MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Question);
                            if (deleteModConfirm == DialogResult.OK)
                            {
                                // DeleteModuleUtil is disposed by the using block. A non-zero
                                // ReturnCode shows the code appended straight after the message,
                                // and the break leaves the switch, so the list reload and
                                // reselection below are skipped.
                                using (var m = new DeleteModuleUtil())
                                {
                                    m.IC = _IC;
                                    m.ModNo = _IC.ParentAccuracyRelated.penModSelect.SelectedModNo;
                                    m.DeleteModule();
                                    if (m.ReturnCode != 0)
                                    {
                                        DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm,
                                            "An error occured performing module delete." + m.ReturnCode,
                                            "Delete Error", MessageBoxButtons.OK,
                                            MessageBoxIcon.Hand);
                                        break;
                                    }
                                    // When the delete reports that results must be cleared, a
                                    // temporary ComputeResultsControl clears saved results for the
                                    // identifier of the first FileInfo row.
                                    if (m.ClearResults)
                                    {
                                        using (var cResults = new ComputeResultsControl(_IC))
                                        {
                                            cResults.Identifier = _IC.DMIGeneral.FileInfo[0].Identifier;

                                            cResults.ClearSavedResults();
                                        }
                                    }
                                }

                                // After a confirmed delete, the selector's module list is
                                // reloaded, then the selection is reset to 0 and SelectModule runs
                                // with no module chosen.
                                using (var u = new ControlDataUtils(_IC,
                                    ControlGroup.SingleModule))
                                {
                                    u.LoadAccuracyRelatedParent(_IC.ParentAccuracyRelated.penModSelect);
                                }
                                _IC.ParentAccuracyRelated.penModSelect.SelectedModNo = 0;
                                _IC.ParentAccuracyRelated.penModSelect.SelectModule();
                            }
                            break;
                    }
                    break;
                // Group 1 matches "SCHEDULE A" but performs no action.
                case 1:
                    switch (selectedOption.ToUpper())
                    {
                        case "SCHEDULE A":
                            break;
                    }
                    break;
                case 2:
                    switch (selectedOption.ToUpper())
                    {
                        case "DAY COUNTER":
                            // Only one day counter form is created. It is stored in _ind and shown
                            // with the main form as owner, and dcf_Disposed is attached so the
                            // handler learns when it goes away.
                            if (_ind.DayCounterForm == null)
                            {
                                DayCounterFrm dcf = new DayCounterFrm();
                                dcf.Disposed += dcf_Disposed;
                                dcf.Show(_IC.MainFrm);
                                _ind.DayCounterForm = dcf;

                            }
                            // Every click re-centres the form over the main form. For example,
                            // Left 100, Width 800 and a counter width of 300 give x = 100 + 400 -
                            // 150 = 350.
                            _ind.DayCounterForm.Location =
                                new Point(
                                    _IC.MainFrm.Left + _IC.MainFrm.Width / 2 - _ind.DayCounterForm.Width / 2,
                                    _IC.MainFrm.Top + _IC.MainFrm.Height / 2 - _ind.DayCounterForm.Height / 2);
                            _ind.DayCounterForm.Focus();
                            break;

                        case "REPORTS":
                            // A temporary results control, built with a null argument, takes the
                            // module, penalty and RMNo numbers from the penalty selector's _arp,
                            // renders reports into the option panel's pnlOpt, and is disposed
                            // afterward.
                            using (var pResultsControl = new PenaltyResultsControl(null))
                            {
                                pResultsControl.IC = _IC;
                                pResultsControl.ModNo = _IC.AccRSelectPenalty._arp.ModNo;
                                pResultsControl.PenNo = _IC.AccRSelectPenalty._arp.PenNo;
                                pResultsControl.RMNo = _IC.AccRSelectPenalty._arp.RMNo;
                                pResultsControl.RunReports(_IC.ModOptionAccRelPenalty.pnlOpt);
                            }
                            break;
                    }
                    break;
            }
        }
        /// <summary>
        /// Builds a fresh accuracy-related parent, hidden and docked to fill pnlRight, and runs its
        /// load handler. It then points _IC's selector, penalty, detail and option fields at that
        /// parent's child controls and subscribes their events.
        /// </summary>
        private void AccuracyRelatedInitialization()
        {
            _IC.ParentAccuracyRelated = null;
            _IC.ParentAccuracyRelated = new AccuracyRelatedParent();
            _IC.ParentAccuracyRelated.Closing += ParentAccuracyRelated_Closing;
            // Both size events go to the same ParentSingleModule_sizeControl handler.
            _IC.ParentAccuracyRelated.sizeControl += ParentSingleModule_sizeControl;
            _IC.ParentAccuracyRelated.sizeControlMidBot += ParentSingleModule_sizeControl;
            _IC.ParentAccuracyRelated.Location = new Point(0, 0);
            _IC.ParentAccuracyRelated.Visible = false;
            _IC.ParentAccuracyRelated.Dock = DockStyle.Fill;
            _IC.MainFrm.pnlRight.Controls.Add(_IC.ParentAccuracyRelated);
            // The load handler is called directly with null arguments, so the parent's own setup
            // runs before its child controls are wired below.
            _IC.ParentAccuracyRelated.AccuracyRelatedParent_Load(null, null);

            #region PenaltyModuleSelection 

            _IC.PenaltyModuleSelection = null;
            _IC.PenaltyModuleSelection = _IC.ParentAccuracyRelated.penModSelect;
            // LoadControl receives the context and parent before any of the selector's events are
            // subscribed.
            _IC.PenaltyModuleSelection.LoadControl(_IC, _IC.ParentAccuracyRelated);
            _IC.PenaltyModuleSelection.GridClick += AccRPenaltyModuleSelection_GridClick;
            _IC.PenaltyModuleSelection.FilterMods += AccRPenaltyModuleSelection_FilterMods;
            _IC.PenaltyModuleSelection.CheckForChanges +=
                AccRPenaltyModuleSelection_CheckForChanges;
           _IC.PenaltyModuleSelection.SaveChanges +=
                AccRPenaltyModuleSelection_SaveChanges;
            _IC.PenaltyModuleSelection.SaveCurrMod +=
                AccRPenaltyModuleSelection_SaveCurrMod;
            // This hook is answered by a handler that always returns true.
            _IC.PenaltyModuleSelection.checkModTxnError +=
                PenaltyModuleSelection_checkModTxnError;

            // Lets the module selector ask whether unsaved penalty edits may be discarded or saved
            // before the selection changes.
            _IC.PenaltyModuleSelection.verifyModuleChanges +=
                PenaltyModuleSelection_verifyModuleChanges;

            _IC.PenaltyModuleSelection.editTaxPayer += ModuleSelection_editTaxPayer;


            #endregion PenaltyModuleSelection

            #region AccRSelectPenalty 
            _IC.AccRSelectPenalty = null;
            _IC.AccRSelectPenalty = _IC.ParentAccuracyRelated.accRSelectPenalty;
            _IC.AccRSelectPenalty.CancelExit += AccRSelectPenalty_CancelExit;
            // Both the selector's processOnLoad and the detail's process event run the same
            // AccRPenaltyProcessing_process handler.
            _IC.AccRSelectPenalty.processOnLoad += AccRPenaltyProcessing_process;
            _IC.AccRSelectPenalty.cancelNewModule += AccRSelectPenalty_cancelNewModule;
            _IC.AccRSelectPenalty.savePenalty += AccRSelectPenalty_savePenalty;
            _IC.AccRSelectPenalty.cancelPenalty += AccRSelectPenalty_cancelPenalty;
            _IC.AccRSelectPenalty.report += AccRSelectPenalty_report;

            #endregion AccRSelectPenalty

            #region Replace AccRPenaltyDetail 
            _IC.AccRPenaltyDetail = null;
            _IC.AccRPenaltyDetail = _IC.ParentAccuracyRelated.accRPenaltyDetail;
            _IC.AccRPenaltyDetail.addTxn += AccRPenaltyDetail_addTxn;
            _IC.AccRPenaltyDetail.process += AccRPenaltyProcessing_process;
            #endregion Replace AccRPenaltyDetail
            #region ModOptionAccRelPenalty 
            _IC.ModOptionAccRelPenalty = null;
            _IC.ModOptionAccRelPenalty = _IC.ParentAccuracyRelated.modOptionAccRelPenalty;
            _IC.ModOptionAccRelPenalty.Clicked += ModOptionAccRelPenalty_Clicked;


            #endregion ModOptionAccRelPenalty
        }
        /// <summary>
        /// Answers the selector's question of whether it may proceed. With no pending save it
        /// returns true without a prompt. Otherwise Yes saves, No cancels the edits, and both
        /// return true, while Cancel or closing the dialog returns false.
        /// </summary>
        private bool PenaltyModuleSelection_verifyModuleChanges()
        {
            if (_IC.AccRSelectPenalty.SaveEnabled)
            {
                DialogResult dlgRes = DMIMessageBox.Show(_IC.MainFrm,
                    "Save changes in Accuracy Related Penalty data?", "Unsaved Changes",
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dlgRes == DialogResult.Yes)
                {
                    _IC.AccRSelectPenalty.btnSave_Click(null, null);
                    return true;
                }
                if (dlgRes == DialogResult.No)
                {
                    // The string "NoExit" is passed as the sender to the cancel handler in place
                    // of a control.
                    _IC.AccRSelectPenalty.btnCancel_Click("NoExit", null);
                    return true;
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Always returns true, so module-transaction checks never block the selector.
        /// </summary>
        private bool PenaltyModuleSelection_checkModTxnError()
        {
           
            return true;
        }
        /// <summary>
        /// Starts each load with a new PenaltySystemData, links the penalty detail to the selector
        /// and option control, clears shown results, hides the bottom panel, and loads the module
        /// list into the selector. It depends on the _IC fields set by
        /// AccuracyRelatedInitialization.
        /// </summary>
        private  void AccuracyRelatedLoad()
        {
            _IC.PenaltyData = new PenaltySystemData();

            _IC.AccRPenaltyDetail.AccRPenSel = _IC.AccRSelectPenalty;
            _IC.AccRPenaltyDetail.ModOption = _IC.ModOptionAccRelPenalty;
            _IC.AccRPenaltyDetail.ClearResults();
            _IC.ParentAccuracyRelated.pnlMidBottom.Visible = false;
            _IC.ParentAccuracyRelated.spltrMiddle.Visible = false;
            using (var clsDataUtils = new ControlDataUtils(_IC, ControlGroup.SingleModule))
            {
                // The penalty selector gets the context before the module list is loaded.
                _IC.AccRSelectPenalty.IC = _IC;
                clsDataUtils.LoadAccuracyRelatedParent(_IC.PenaltyModuleSelection);
            }
        }

        #endregion Events

        #endregion Accuracy Related Initialization 

        /// <summary>
        /// Runs when the failure-to-deposit parent closes. It clears the tracked top and mid-top
        /// controls and disposes each non-null shared control. Only the three fields reset at the
        /// end become null; the other disposed controls stay referenced by their _IC fields.
        /// </summary>
        private void ParentFailureToDeposit_Closing(object sender)
        {
            currentMidTopCtrl = null;
            currentTopCtrl = null;

            if (_IC.CompPenIn != null)
                _IC.CompPenIn.Dispose();
            if (_IC.CompPenOut != null)
                _IC.CompPenOut.Dispose();

            if (_IC.ModuleEdit != null)
                _IC.ModuleEdit.Dispose();
            if (_IC.AddTxnToPenalty != null)
                _IC.AddTxnToPenalty.Dispose();
            if (_IC.ReportSelection != null)
                _IC.ReportSelection.Dispose();

            if (_IC.FTDPenaltyCP568Ctrl != null)
                _IC.FTDPenaltyCP568Ctrl.Dispose();
            if (_IC.FTDPenaltyDesgCtrl != null)
                _IC.FTDPenaltyDesgCtrl.Dispose();
            if (_IC.FTDPenaltyDesgLtrCtrl != null)
                _IC.FTDPenaltyDesgLtrCtrl.Dispose();
            if (_IC.FTDPenaltyFormInfo != null)
                _IC.FTDPenaltyFormInfo.Dispose();
            if (_IC.FTDPenaltyGeneralCtrl != null)
                _IC.FTDPenaltyGeneralCtrl.Dispose();
            if (_IC.FTDPenaltyHolidayCtrl != null)
                _IC.FTDPenaltyHolidayCtrl.Dispose();
            if (_IC.FTDPenaltyNoticeCtrl != null)
                _IC.FTDPenaltyNoticeCtrl.Dispose();
            if (_IC.FTDPenaltyRoftCtrl != null)
                _IC.FTDPenaltyRoftCtrl.Dispose();
            if (_IC.FTFPPenaltyDetail != null)
                _IC.FTFPPenaltyDetail.Dispose();
            _IC.FTFPSelectPenalty = null;
            _IC.ModOptionFTDPenalty = null;
            _IC.FTDPenaltyGeneralCtrl = null;
        }

        /// <summary>
        /// Persists the current module and view-all choice to the file defaults row of the current
        /// file. With no row nothing happens, and when neither value differs nothing is written.
        /// </summary>
        private void FTDPenaltyModuleSelection_SaveCurrMod()
        {
            dsLocalRW.FileDefaultsRow fDefs =
                _ind.INLocalRW.FileDefaults.FindByIdentifier(_IC.CurrentFileID);
            if (fDefs != null)
            {
                bool changesFound = false;
                if (fDefs.CurrModNo != _IC.PenaltyModuleSelection.SelectedModNo ||
                    fDefs.ViewAll != _IC.PenaltyModuleSelection.ViewAll)
                {
                    fDefs.CurrModNo = _IC.PenaltyModuleSelection.SelectedModNo; 
                    fDefs.ViewAll = _IC.PenaltyModuleSelection.ViewAll;
                    changesFound = true;
                }

                if (changesFound)
                {
                    DataSet czSet = _ind.INLocalRW;
                    // Only the FileDefaults table is written back to INLocalRW.dat under the
                    // SysData folder, using the two data-layer values passed to Update.
                    using (var z = new UpdateIndexedTable(_ind.SysData + @"\INLocalRW.dat", czSet, "FileDefaults"))
                    {
                        int ret = z.Update(vdbDataLayer.IRPW, vdbDataLayer.OIRPW);
                        // On a non-zero result the error code is shown and the method returns
                        // before the reassignment below. The row values already changed in memory
                        // are kept.
                        if (ret != 0)
                        {
                            DMICustomMessageBox.DMIMessageBox.Show(
                                "An error occurred in saving the current module selected to the local database file.  Please contact Support for assistance and provide the following error code: " + ret, "Error Saving Changes",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            return;
                        }
                    }
                    // czSet refers to the same dataset instance taken from _ind above, so this
                    // reassignment puts back that same object.
                    _ind.INLocalRW = (dsLocalRW)czSet;
                }
            }
        }
        /// <summary>
        /// Copies changed ViewSel flags from the selector's module list into the module table and
        /// saves the module and general datasets to the current data file. GetChanges returns null
        /// when nothing has changed, and then nothing happens.
        /// </summary>
        private void FTDPenaltyModuleSelection_SaveChanges()
        {
            DataTable changes = _IC.PenaltyModuleSelection.ModuleList.GetChanges();
            if (changes != null)
            {
                bool changesFound = false;
                foreach (DataRow r in changes.Rows)
                {
                    // ViewSel is compared as an integer, so a boolean true in the list row
                    // converts to 1 and matches a stored 1.
                    var m = _IC.DMIModule.Module.FindByModNo(Convert.ToInt32(r["ModNo"]));
                    if (m.ViewSel != Convert.ToInt32(r["ViewSel"]))
                    {
                        changesFound = true;
                        m.ViewSel = Convert.ToInt32(r["ViewSel"]);
                   }               
                }
                // Changes are accepted before the save, and whether or not any module differed, so
                // the same rows are not reported again even if the save below fails.
                _IC.PenaltyModuleSelection.ModuleList.AcceptChanges();
                if (changesFound)
                {
                    DataSet czModSet = _IC.DMIModule;
                    DataSet czGenSet = _IC.DMIGeneral;
                    int ret = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref czModSet,
                        ref czGenSet);
                    if (ret != 0)
                    {
                        DMICustomMessageBox.DMIMessageBox.Show(
                            "An error occurred in saving module selection changes.  Please contact Support for assistance and provide the following error code: " +
                            ret, "Error Saving Changes", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                       
                    }
                   
                }
            }
        }

        /// <summary>
        /// Sets the module number and the FromCancel flag before SelectModule runs, so the
        /// selection happens with both values already in place.
        /// </summary>
        private void FTDPenaltyGeneralCtrl_setModuleSelect(int ModNo)
        {
            _IC.PenaltyModuleSelection.SelectedModNo = ModNo;
            _IC.PenaltyModuleSelection.FromCancel = true;
            _IC.PenaltyModuleSelection.SelectModule();
        }
        /// <summary>
        /// Returns true only when the selector and its filtered list exist and the filtered list
        /// has pending row changes. It reads FilteredModList, whereas SaveChanges reads ModuleList.
        /// </summary>
        private bool FTDPenaltyModuleSelection_CheckForChanges()
        {
            bool retVal = false;
            if ((_IC.PenaltyModuleSelection != null) && (_IC.PenaltyModuleSelection.FilteredModList != null) &&
                (_IC.PenaltyModuleSelection.FilteredModList.GetChanges() != null))
                retVal = true;

            return retVal;
        }
        /// <summary>
        /// Builds a new table with ModuleList's schema and fills it with current rows sorted by
        /// jurisdiction, ID, tax type, period, description and status. A row is kept when ViewAll
        /// is 1, or when ViewAll is 0 and ViewSel is 1; any other ViewAll value gives an empty
        /// table.
        /// </summary>
        public  DataTable FTDPenaltyModuleSelection_FilterMods(object sender)
        {
            var pmCtrl = (PenaltyModuleSelectionCtrl) sender;
            DataTable retTable = pmCtrl.ModuleList.Clone();
            DataRow[] selRows = pmCtrl.ModuleList.Select("", "Jurisdiction, IDNo, TaxType, Period, ModDesc, Status",
                DataViewRowState.CurrentRows);
            foreach (DataRow r in selRows)
            {
                // For example, with ViewAll 0 and three rows whose ViewSel values are true, false
                // and true, two rows are copied.
                if ((pmCtrl.ViewAll == 1) || ((pmCtrl.ViewAll == 0) && (Convert.ToInt32(r["ViewSel"]) == 1)))
                {
                    DataRow nRow = retTable.NewRow();
                    nRow["ModNo"] = (int) r["ModNo"];
                    nRow["ViewSel"] = (bool) r["ViewSel"];                 
                    nRow["Jurisdiction"] = r["Jurisdiction"].ToString();
                    nRow["IDNo"] = r["IDNo"].ToString();
                    nRow["TaxType"] = r["TaxType"].ToString();
                    nRow["Period"] = r["Period"].ToString();
                    nRow["ModDesc"] = r["ModDesc"].ToString();
                    nRow["Status"] = r["Status"].ToString();
                    nRow["Gatt"] = r["Gatt"].ToString();
                    // lcu is copied as its raw value, while the text columns are converted with
                    // ToString.
                    nRow["lcu"] = r["lcu"];
                    retTable.Rows.Add(nRow);
                }
            }
            // Accepting changes makes the copied rows Unchanged rather than Added, so GetChanges
            // on this table returns null until the rows are edited.
            retTable.AcceptChanges();
            // An empty result while an option control is shown closes the add-transaction form and
            // clears the failure-to-deposit bottom panel. Only module, module-edit and
            // processing-info controls are disposed; any other control is just removed and
            // forgotten.
            if (retTable.Rows.Count == 0 && currentOptionControl != null )
            {
                if (retTable.Rows.Count == 0)
                {
                    FTDForm_Closed(_IC.AddTxnToPenalty, (Control) null);
                    if ((currentOptionControl is ModuleSOLctrl) ||
                        (currentOptionControl is ModuleEditCtrl) ||
                        (currentOptionControl is ModProcInfoCtrl))
                        currentOptionControl.Dispose();

                    _IC.ParentFailureToDeposit.pnlMidBottom.Controls.Remove(currentOptionControl);
                    _IC.ParentFailureToDeposit.pnlMidBottom.Visible = false;
                    _IC.ParentFailureToDeposit.spltrMiddle.Visible = false;
                    currentOptionControl = null;
                }
            }
            return retTable;
        }
         
 
    }
}
