/*
 * Drives two screens of the main navigation form: the failure to file or pay penalty screen and
 * the screen that compares the modules of two files. FailureToFilePayInitialization builds the
 * penalty parent control, takes its child controls into _IC and attaches their events, including
 * the option click handler. FailureToFilePay then resets the penalty data and reloads the module
 * list each time the screen is shown. Option clicks either swap a fresh ModuleEditCtrl into the
 * lower middle panel for add, edit or copy, or delete the selected module. On the compare screen,
 * picking a file in list one sets up list two, and picking a file in list two sorts modules into
 * common, list-one-only and list-two-only tables; the compareViewAll flag decides whether only
 * rows marked ViewSel take part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using InterestNet;
using InterestNet.Results;
using DMICustomMessageBox;

namespace InterestNet
{
    /// <summary>
    /// Class that contains methods which enable the navigation
    /// between module and modification controls shown in the
    /// Interest Net window.
    /// </summary>
    public sealed partial class FormNav
    {

        #region Failure to File or Pay Penalty Methods

        /// <summary>
        /// Processes events from the failure to file or pay penalties option listbox.  Determines 
        /// which option was clicked.  Most option commands forward
        /// to the appropriate modification screens.
        /// </summary>
        /// <param name="selectedOption">Text of option selected from option control</param>
        private void ModOptionFTFP_Clicked(string selectedOption, int groupID)
        {
            // Set only when the bottom panel already holds controls and _IC.ModuleEdit exists; it
            // causes that editor, and any taxpayer editor still alive, to be disposed before a new
            // one is built.
            bool deleteControl = false;
            // Each local is used by a single case of the switch below.
            ModuleEditCtrl add, edit, copy;
            string currModName;
            DialogResult dlgRes;
            DeleteModuleUtil fmDel;
            ComputeResultsControl resClear;
            ControlDataUtils cdu;
            DayCounterFrm dcf;
            PenaltyResultsControl r;

            // groupID names the option group that raised the click, and selectedOption is
            // upper-cased before matching, so the text comparison ignores case.
            switch (groupID)
            {
                case (int)ModuleOptionsCtrl.EnumModuleOptions.FTFP_Module:
                    // Every module group option is gated here: when the check returns true, focus
                    // goes back to the penalty selection control and the click is dropped.
                    if (CheckForFTFPPenaltyChangeChanges())
                    {
                        _IC.FTFPSelectPenalty.Focus();
                        return;
                    }
                    switch (selectedOption.ToUpper())
                    {

                        #region Module controls
                        case "ADD MODULE":

                            #region Handle controls within modbot Panel, and remove
                            // The panel is inspected only when it holds something. An existing
                            // module editor is marked for disposal; otherwise a leftover option
                            // control that is neither a module nor a taxpayer editor is taken out
                            // of the panel.
                            if (_IC.ParentFailureToFilePay.pnlMidBottom.Controls.Count > 0)
                            {
                                if (_IC.ModuleEdit != null)
                                {
                                    deleteControl = true;
                                }
                                else if (currentOptionControl != null &&
                                    !(currentOptionControl is ModuleEditCtrl) &&
                                    !(currentOptionControl is TaxPayerEditCtrl))
                                {
                                    //an option control was displayed to reconsile a legacy module
                                    _IC.ParentFailureToFilePay.pnlMidBottom.Controls.Remove(currentOptionControl);
                                }
                            }

                            // Layout stays suspended until the ResumeLayout at the end of this
                            // case, so the old editor is removed and the new one docked in a
                            // single layout pass.
                            _IC.ParentFailureToFilePay.SuspendLayout();      //suspend painting until add control finished.

                            if (deleteControl)
                            {
                                // The old editor is disposed before a new one replaces it in
                                // _IC.ModuleEdit; the taxpayer editor is disposed only if it
                                // exists and is not already disposed.
                                _IC.ModuleEdit.Dispose();
                                if (_IC.TaxPayerEdit != null && !_IC.TaxPayerEdit.IsDisposed)
                                {
                                    _IC.TaxPayerEdit.Dispose();
                                }
                            }
                            #endregion

                            //set the height of the control box - we displaying at least account info control...
                            FTFPPenaltyDetailHeight = _IC.ParentFailureToFilePay.ftfpPenaltyDetail.Height;

                            // Action "A" opens the editor for a new module; the edit and copy
                            // cases build the same control with "E" and "C". IC and CallerParent
                            // are set before loadModule(true) so the load runs against them.
                            add = new ModuleEditCtrl();
                            add.Action = "A";
                            add.IC = _IC;
                            _IC.ModuleEdit = add;
                            _IC.ModuleEdit.CallerParent = _IC.ParentFailureToFilePay;

                            //load module for add via load routine
                            _IC.ModuleEdit.loadModule(true);
                            // The editor is shown embedded in the panel here, so its handle border
                            // and lblFloat are turned off.
                            _IC.ModuleEdit.pnlHandle.BorderStyle = BorderStyle.None;
                            _IC.ModuleEdit.lblFloat.Visible = false;

                            //subscribe to various events
                            _IC.ModuleEdit.findOpt += new ModuleEditCtrl.FindOptClicked(ModuleSOL_findOpt);
                            // These handlers are attached to each newly built editor. Since a new
                            // ModuleEditCtrl is created on every click, the handlers on the
                            // disposed one are not carried over.
                            _IC.ModuleEdit.Closed += new ModuleEditCtrl.CloseDlgt(ModuleEdit_Closed);
                            _IC.ModuleEdit.SaveMod += new ModuleEditCtrl.SaveModule(ModuleEdit_Save);
                            _IC.ModuleEdit.CancelExit += new ModuleEditCtrl.CancelExitDlgt(ModuleEdit_CancelExit);
                            _IC.ModuleEdit.taxPayerEdit += new ModuleEditCtrl.TaxPayerEditDlgt(ModuleEdit_taxPayerEdit);

                            // The panel takes the editor's height before the editor is added and
                            // docked with Fill, so the panel starts out sized to the editor.
                            _IC.ParentFailureToFilePay.pnlMidBottom.Height = _IC.ModuleEdit.Height;
                            _IC.ParentFailureToFilePay.pnlMidBottom.Controls.Add(add);
                            _IC.ModuleEdit.Visible = true;
                            _IC.ModuleEdit.Dock = DockStyle.Fill;
                            _IC.ParentFailureToFilePay.pnlMidBottom.Visible = true;
                            _IC.ParentFailureToFilePay.spltrMiddle.Visible = true;
                            _IC.ModuleEdit.Focus();

                            // While the editor is open, the penalty splitter and penalty detail
                            // are hidden and the upper middle panel is disabled, so its controls
                            // take no input until something enables it again.
                            _IC.ParentFailureToFilePay.spltrPenalty.Visible = false;
                            _IC.FTFPPenaltyDetail.Visible = false;

                            _IC.ParentFailureToFilePay.pnlMidTop.Enabled = false;
                            // Records what now occupies the bottom panel; the next option click
                            // reads it to decide what must be removed.
                            currentOptionControl = _IC.ModuleEdit;
                            _IC.ParentFailureToFilePay.ResumeLayout();
                            break;

                        // Edit, copy and delete all require a selected module; SelectedModNo of 0
                        // means none, and the handler shows a message and returns without touching
                        // the panels.
                        case "EDIT MODULE":

                            //confirm there is a module selected
                            if (_IC.ParentFailureToFilePay.penModSelect.SelectedModNo == 0)
                            {
                                DMIMessageBox.Show(_IC.MainFrm, "No modules currently exist for editing. ",
                                    "No Modules", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }

                            // Edit and copy add a third branch: when neither of the first two
                            // applies but the penalty detail sits in the bottom panel, it is only
                            // hidden, not removed.
                            if (_IC.ParentFailureToFilePay.pnlMidBottom.Controls.Count > 0)
                            {
                                if (_IC.ModuleEdit != null)
                                {
                                    deleteControl = true;
                                }
                                else if (currentOptionControl != null &&
                                    !(currentOptionControl is ModuleEditCtrl) &&
                                    !(currentOptionControl is TaxPayerEditCtrl))
                                {
                                    //an option control was displayed to reconcile a legacy module
                                    _IC.ParentFailureToFilePay.pnlMidBottom.Controls.Remove(currentOptionControl);

                                }
                                else if
                                    (_IC.ParentFailureToFilePay.pnlMidBottom.Controls.Contains(_IC.FTFPPenaltyDetail))
                                {
                                    _IC.FTFPPenaltyDetail.Visible = false;
                                }
                            }

                            // Layout is suspended here and resumed at the end of this case, so the
                            // editor swap is laid out once.
                            _IC.ParentFailureToFilePay.SuspendLayout();      //suspend painting until add add control finished.


                            if (deleteControl)
                            {
                                _IC.ModuleEdit.Dispose();
                                if (_IC.TaxPayerEdit != null &&
                                    !_IC.TaxPayerEdit.IsDisposed)
                                {
                                    _IC.TaxPayerEdit.Dispose();
                                }
                            }

                            // Unlike the add case, which takes the height of the penalty detail
                            // control, edit and copy record the current height of the bottom panel
                            // itself.
                            FTFPPenaltyDetailHeight = _IC.ParentFailureToFilePay.pnlMidBottom.Height;

                            // Action "E" opens the selected module for editing; the rest of the
                            // setup matches the add case.
                            edit = new ModuleEditCtrl();
                            edit.Action = "E";
                            edit.IC = _IC;
                            _IC.ModuleEdit = edit;
                            _IC.ModuleEdit.CallerParent = _IC.ParentFailureToFilePay;
                            _IC.ModuleEdit.loadModule(true);
                            _IC.ModuleEdit.pnlHandle.BorderStyle = BorderStyle.None;
                            _IC.ModuleEdit.lblFloat.Visible = false;

                            _IC.ModuleEdit.findOpt += new ModuleEditCtrl.FindOptClicked(ModuleSOL_findOpt);
                            _IC.ModuleEdit.Closed += new ModuleEditCtrl.CloseDlgt(ModuleEdit_Closed);
                            _IC.ModuleEdit.SaveMod += new ModuleEditCtrl.SaveModule(ModuleEdit_Save);
                            _IC.ModuleEdit.CancelExit += new ModuleEditCtrl.CancelExitDlgt(ModuleEdit_CancelExit);
                            _IC.ModuleEdit.taxPayerEdit += new ModuleEditCtrl.TaxPayerEditDlgt(ModuleEdit_taxPayerEdit);

                            _IC.ParentFailureToFilePay.pnlMidBottom.Height = _IC.ModuleEdit.Height;
                            _IC.ParentFailureToFilePay.pnlMidBottom.Controls.Add(edit);      //add the control to modbot panel
                            _IC.ModuleEdit.Visible = true;
                            _IC.ModuleEdit.Dock = DockStyle.Fill;
                            _IC.ParentFailureToFilePay.pnlMidBottom.Visible = true;
                            _IC.ParentFailureToFilePay.spltrMiddle.Visible = true;
                            _IC.ModuleEdit.Focus();

                            _IC.ParentFailureToFilePay.spltrPenalty.Visible = false;
                            _IC.FTFPPenaltyDetail.Visible = false;

                            _IC.ParentFailureToFilePay.pnlMidTop.Enabled = false;
                            currentOptionControl = _IC.ModuleEdit;
                            _IC.ParentFailureToFilePay.ResumeLayout();
                            break;

                        case "COPY MODULE":
                            // Copy uses the same precondition as edit: with no module selected, it
                            // shows a message and nothing changes.
                            if (_IC.ParentFailureToFilePay.penModSelect.SelectedModNo == 0)
                            {
                                DMIMessageBox.Show(_IC.MainFrm, "No modules currently exist for copying. ",
                                    "No Modules", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }

                            if (_IC.ParentFailureToFilePay.pnlMidBottom.Controls.Count > 0)
                            {
                                if (_IC.ModuleEdit != null)
                                {
                                    deleteControl = true;
                                }
                                else if (currentOptionControl != null &&
                                    !(currentOptionControl is ModuleEditCtrl) &&
                                    !(currentOptionControl is TaxPayerEditCtrl))
                                {
                                    //an option control was displayed to reconcile a legacy module
                                    _IC.ParentFailureToFilePay.pnlMidBottom.Controls.Remove(currentOptionControl);
                                }
                                else if
                                    (_IC.ParentFailureToFilePay.pnlMidBottom.Controls.Contains(_IC.FTFPPenaltyDetail))
                                {
                                    _IC.FTFPPenaltyDetail.Visible = false;  //hide the control if not moving
                                }
                            }

                            _IC.ParentFailureToFilePay.SuspendLayout();      //suspend painting until add add control finished.

                            if (deleteControl)
                            {
                                _IC.ModuleEdit.Dispose();
                                if (_IC.TaxPayerEdit != null && !_IC.TaxPayerEdit.IsDisposed)
                                {
                                    _IC.TaxPayerEdit.Dispose();
                                }

                            }

                            //set the height of the control box - we displaying at least account info control...
                            FTFPPenaltyDetailHeight = _IC.ParentFailureToFilePay.pnlMidBottom.Height;


                            copy = new ModuleEditCtrl();
                            // Action "C" opens the editor to copy the selected module.
                            copy.Action = "C";
                            copy.IC = _IC;
                            _IC.ModuleEdit = copy;
                            _IC.ModuleEdit.CallerParent = _IC.ParentFailureToFilePay;
                            _IC.ModuleEdit.loadModule(true);
                            _IC.ModuleEdit.pnlHandle.BorderStyle = BorderStyle.None;
                            _IC.ModuleEdit.lblFloat.Visible = false;

                            _IC.ModuleEdit.findOpt += new ModuleEditCtrl.FindOptClicked(
                                    ModuleSOL_findOpt);
                            _IC.ModuleEdit.Closed += new ModuleEditCtrl.CloseDlgt(
                                    ModuleEdit_Closed);
                            _IC.ModuleEdit.SaveMod += new ModuleEditCtrl.SaveModule(
                                    ModuleEdit_Save);
                            // The same handlers as in add and edit, so save, close and cancel from
                            // a copy go through the shared editor handlers.
                            _IC.ModuleEdit.CancelExit += new ModuleEditCtrl.CancelExitDlgt(ModuleEdit_CancelExit);
                            _IC.ModuleEdit.taxPayerEdit += new ModuleEditCtrl.TaxPayerEditDlgt(ModuleEdit_taxPayerEdit);

                            _IC.ParentFailureToFilePay.pnlMidBottom.Height = _IC.ModuleEdit.Height;

                            _IC.ParentFailureToFilePay.pnlMidBottom.Controls.Add(copy);      //add the control to modbot panel
                            _IC.ModuleEdit.Visible = true;
                            _IC.ModuleEdit.Dock = DockStyle.Fill;
                            _IC.ParentFailureToFilePay.pnlMidBottom.Visible = true;
                            _IC.ParentFailureToFilePay.spltrMiddle.Visible = true;
                            _IC.ModuleEdit.Focus();

                            _IC.ParentFailureToFilePay.spltrPenalty.Visible = false;
                            _IC.FTFPPenaltyDetail.Visible = false;
                            _IC.ParentFailureToFilePay.pnlMidTop.Enabled = false;
                            currentOptionControl = _IC.ModuleEdit;
                            _IC.ParentFailureToFilePay.ResumeLayout();

                            break;

                        case "DELETE MODULE":
                            //confirm there is a module selected
                            if (_IC.ParentFailureToFilePay.penModSelect.SelectedModNo == 0)
                            {
                                DMIMessageBox.Show(_IC.MainFrm, "No modules currently exist.",
                                    "No Modules", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }

                            // Delete clears the bottom panel the same way, but with no layout
                            // suspension, because nothing new is added.
                            if (_IC.ParentFailureToFilePay.pnlMidBottom.Controls.Count > 0)
                            {
                                if (_IC.ModuleEdit != null)
                                {
                                    deleteControl = true;
                                }
                                else if (currentOptionControl != null &&
                                    !(currentOptionControl is ModuleEditCtrl) &&
                                    !(currentOptionControl is TaxPayerEditCtrl))
                                {
                                    //an option control was displayed to reconciled a legacy module
                                    _IC.ParentFailureToFilePay.pnlMidBottom.Controls.Remove(currentOptionControl);
                                }

                            }
                            // The editor is disposed and the bottom panel hidden before the
                            // confirmation dialog, so the editor is gone even if the user then
                            // cancels the delete.
                            if (deleteControl)
                            {
                                _IC.ModuleEdit.Dispose();
                                if (_IC.TaxPayerEdit != null && !_IC.TaxPayerEdit.IsDisposed)
                                {
                                    _IC.TaxPayerEdit.Dispose();
                                }

                            }

                            _IC.ParentFailureToFilePay.pnlMidBottom.Visible = false;
                            _IC.ParentFailureToFilePay.spltrMiddle.Visible = false;
                            // Cleared because the bottom panel is now empty; the next add, edit or
                            // copy sees no option control to remove.
                            currentOptionControl = null;

                            // Strips the "Selected Module:" prefix from the button text for the
                            // prompt, so "Selected Module: Sales 2020" becomes " Sales 2020",
                            // leading space included.
                            currModName = _IC.ParentFailureToFilePay.penModSelect.ButtonText.Replace("Selected Module:", "");
                            dlgRes = DMIMessageBox.Show(_IC.MainFrm, "Delete module: " + currModName + "?", "Delete Module",
                            MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                            if (dlgRes == DialogResult.OK)
                            {
                                // The delete utility is disposed by the using block. On a nonzero
                                // ReturnCode, the code is appended straight after the message
                                // text, and break leaves the using block and the switch. That
                                // skips the results clearing and the module list reload.
                                using (fmDel = new DeleteModuleUtil())
                                {
                                    fmDel.IC = _IC;
                                    fmDel.ModNo = _IC.ParentFailureToFilePay.penModSelect.SelectedModNo;
                                    fmDel.DeleteModule();
                                    if (fmDel.ReturnCode != 0)
                                    {
                                        DMIMessageBox.Show(_IC.MainFrm, "An error occurred performing module delete." +
                                            fmDel.ReturnCode.ToString(),
                                            "Delete Module", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        break;

                                    }

                                    //clear the results if they exist...
                                    if (fmDel.ClearResults)
                                    {
                                        // Saved results are cleared only when the delete utility
                                        // reports ClearResults, and they are keyed by the
                                        // identifier of the first FileInfo entry.
                                        using (resClear = new ComputeResultsControl(_IC))
                                        {
                                            resClear.Identifier = _IC.DMIGeneral.FileInfo[0].Identifier;
                                            resClear.ClearSavedResults();
                                        }
                                    }
                                }

                                // After a successful delete, the module list is reloaded into
                                // penModSelect. The selection is then reset to 0 and SelectModule
                                // is called, so no deleted module stays selected.
                                using (cdu = new ControlDataUtils(_IC, ControlGroup.SingleModule))
                                {
                                    cdu.LoadFailureToFilePayParent(_IC.ParentFailureToFilePay.penModSelect);
                                }
                                _IC.ParentFailureToFilePay.penModSelect.SelectedModNo = 0;
                                _IC.ParentFailureToFilePay.penModSelect.SelectModule();
                            }
                            break;
                        #endregion

                    }
                    break;

                case (int)ModuleOptionsCtrl.EnumModuleOptions.FTFP_Power:
                    // The print option group matches only "SCHEDULE A", and that case performs no
                    // action.
                    switch (selectedOption.ToUpper())
                    {
                        #region Print Options


                        case "SCHEDULE A":
                            break;
                        #endregion
                    }
                    break;
                case (int)ModuleOptionsCtrl.EnumModuleOptions.FTFP_Other:

                    switch (selectedOption.ToUpper())
                    {
                        #region Options
                        case "DAY COUNTER":
                            // Only one day counter form is kept, in _ind.DayCounterForm. A new one
                            // is created, shown with the main form as owner and given a Disposed
                            // handler only when the field is null.
                            if (_ind.DayCounterForm == null)
                            {
                                dcf = new DayCounterFrm();
                                dcf.Disposed += new EventHandler(dcf_Disposed);
                                dcf.Show(_IC.MainFrm);
                                _ind.DayCounterForm = dcf;
                            }


                            // Centers the day counter over the main form on every click. For
                            // example, a main form at Left 100 and Width 800 with a 300-wide
                            // counter gives X = 100 + 400 - 150 = 350; Y is worked out the same
                            // way from Top and Height.
                            _ind.DayCounterForm.Location =
                                new Point(_IC.MainFrm.Left +
                                    (_IC.MainFrm.Width / 2) - (_ind.DayCounterForm.Width / 2),
                                _IC.MainFrm.Top + (_IC.MainFrm.Height / 2) - (_ind.DayCounterForm.Height / 2));
                            _ind.DayCounterForm.Focus();
                            break;

                        case "REPORTS":
                            // A report control built with null is given the module and penalty
                            // numbers from the current penalty selection, runs its reports into
                            // the option panel, and is disposed when the using block ends.
                            using(r = new PenaltyResultsControl(null)) {
                                r.IC = _IC;
                                r.ModNo = _IC.FTFPSelectPenalty._ftfpp.ModNo;
                                r.PenNo = _IC.FTFPSelectPenalty._ftfpp.PenNo;
                                r.RunReports(_IC.ModOptionFTFP.pnlOpt);
                            }
                            break;
                            #endregion
                    }

                    break;
            }
        }


        /// <summary>
        /// Handles FailureToFile or Pay Penalty Initialization duties
        /// </summary>
        private void FailureToFilePayInitialization()
        {

            //create parent user control for all controls make the parent fill the pnlRight Panel
            _IC.ParentFailureToFilePay = null; //enusre old instance goes away
            // A new parent control is built on each call, and the child controls taken from it
            // below replace whatever _IC held before.
            _IC.ParentFailureToFilePay = new FTFPParentCtrl();
            _IC.ParentFailureToFilePay.Closing += new ControlTemplate.ParentClosingDlgt(ParentFailureToFilePay_Closing);
            // Both the general size event and the lower middle panel size event go to the same
            // sizing handler.
            _IC.ParentFailureToFilePay.sizeControl += new ControlTemplate.SizeControlDlgt(ParentSingleModule_sizeControl);
            _IC.ParentFailureToFilePay.sizeControlMidBot +=
                new FTFPParentCtrl.SizeControlMidBotDlgt(ParentSingleModule_sizeControl);

            // The parent starts hidden and docked to fill pnlRight; it is made visible elsewhere.
            // Its load routine is called directly right after it is added, so its sizes and child
            // controls are ready before they are wired.
            _IC.ParentFailureToFilePay.Location = new System.Drawing.Point(0, 0);
            _IC.ParentFailureToFilePay.Visible = false;
            _IC.ParentFailureToFilePay.Dock = DockStyle.Fill;

            //add the control to the parent pnlRight...
            _IC.MainFrm.pnlRight.Controls.Add(_IC.ParentFailureToFilePay);

            //force the control to load to retreive size, etc...
            _IC.ParentFailureToFilePay.FTFPParentCtrl_Load(null, null);


            //select Module Control (SingleModule Parent)

            _IC.PenaltyModuleSelection = null; //enusre old instance goes away
            // Module selection is the parent's own penModSelect, so _IC.PenaltyModuleSelection and
            // ParentFailureToFilePay.penModSelect, used in the option handler, are the same
            // object.
            _IC.PenaltyModuleSelection =
                    _IC.ParentFailureToFilePay.penModSelect;

            // LoadControl runs before any handler is attached, so anything it raises during
            // loading reaches none of the handlers below.
            _IC.PenaltyModuleSelection.LoadControl(_IC, _IC.ParentFailureToFilePay);
            _IC.PenaltyModuleSelection.GridClick +=
                    new ModuleSelectionCtrl.BeenClicked(FailurToPayFileModuleSelection_GridClick);
            _IC.PenaltyModuleSelection.FilterMods +=
                    new ModuleSelectionCtrl.RefreshModList(FailurToPayFileModuleSelection_FilterMods);
            _IC.PenaltyModuleSelection.CheckForChanges +=
                    new ModuleSelectionCtrl.CheckForChangesDlgt(FailurToPayFileModuleSelection_CheckForChanges);
            _IC.PenaltyModuleSelection.SaveChanges +=
                     new ModuleSelectionCtrl.SaveChangesDlgt(FailurToPayFileModuleSelection_SaveChanges);
            _IC.PenaltyModuleSelection.SaveCurrMod +=
                     new ModuleSelectionCtrl.SaveCurrModDlgt(FailurToPayFileModuleSelection_SaveCurrMod);
            _IC.PenaltyModuleSelection.checkModTxnError +=
                     new ModuleSelectionCtrl.CheckModTxnErrorsDlgt(PenaltyModuleSelection_checkModTxnError);

            // Before the module changes, FTFP_verifyModuleChanges is asked; a false result keeps
            // the current module.
            _IC.PenaltyModuleSelection.verifyModuleChanges += new ModuleSelectionCtrl.VerifyModuleChanges(FTFP_verifyModuleChanges);

            _IC.PenaltyModuleSelection.editTaxPayer +=
                    new ModuleSelectionCtrl.EditTaxpayerDlgt(ModuleSelection_editTaxPayer);




            //select penalty control
            _IC.FTFPSelectPenalty = null;
            // Penalty selection comes from the parent's ftfpSelectPenalty. Its load-time
            // processing event and the detail control's process event both go to
            // FTFPPenaltyProcessing_process.
            _IC.FTFPSelectPenalty =
                    _IC.ParentFailureToFilePay.ftfpSelectPenalty;
            _IC.FTFPSelectPenalty.CancelExit +=
                    new AccRSelectPenaltyCtrl.CancelExitDlgt(
                            FTFPSelectPenalty_CancelExit);
            _IC.FTFPSelectPenalty.processOnLoadFTFP +=
                    new FTFPSelectPenaltyCtrl.ProcessOnLoadFTFPDlgt(
                            FTFPPenaltyProcessing_process);
            _IC.FTFPSelectPenalty.cancelNewModuleFTFP +=
                    new FTFPSelectPenaltyCtrl.CancelNewModuleFTFPDlgt(
                            FTFPSelectPenalty_cancelNewModule);
            _IC.FTFPSelectPenalty.savePenalty +=
                    new AccRSelectPenaltyCtrl.SavePenaltyDlgt(
                            FTFPSelectPenalty_savePenalty);
            _IC.FTFPSelectPenalty.cancelPenalty +=
                    new AccRSelectPenaltyCtrl.CancelPenaltyDlgt(
                            FTFPSelectPenalty_cancelPenalty);

            _IC.FTFPSelectPenalty.reportFTFP +=
                    new FTFPSelectPenaltyCtrl.ReportFTFPDlgt(
                            FTFPSelectPenalty_report);

            //penalty detail windows
            _IC.FTFPPenaltyDetail = null;
            // The penalty detail control is the parent's ftfpPenaltyDetail; it is the control the
            // option handler hides while a module editor is open.
            _IC.FTFPPenaltyDetail =
                    _IC.ParentFailureToFilePay.ftfpPenaltyDetail;

            _IC.FTFPPenaltyDetail.addTxn +=
                    new FTFPPenaltyDetailCtrl.AddTxnDlgt(FTFPPenaltyDetail_addTxn);
            _IC.FTFPPenaltyDetail.process +=
                    new FTFPPenaltyDetailCtrl.ProcessDlgt(FTFPPenaltyProcessing_process);
            _IC.FTFPPenaltyDetail.checkReturDue +=
                    new FTFPPenaltyDetailCtrl.CheckReturnDueDlgt(FTFPPenaltyDetail_checkReturDue);

            //option selection control
            _IC.ModOptionFTFP = null;
            // Attaching Clicked links the option list to ModOptionFTFP_Clicked, the dispatcher at
            // the top of this region.
            _IC.ModOptionFTFP = _IC.ParentFailureToFilePay.modOptionFTFP;
            _IC.ModOptionFTFP.Clicked += new ModuleOptionsCtrl.OptionClickedDlgt(
                ModOptionFTFP_Clicked);
        }

        /// <summary>
        /// Returns true when a module change may go ahead. When both Save and Cancel are enabled,
        /// the user chooses: Yes saves, No discards through the cancel handler with "NoExit" as
        /// sender, and Cancel returns false to keep the current module.
        /// </summary>
        private bool FTFP_verifyModuleChanges()
        {
            if (_IC.FTFPSelectPenalty.SaveEnabled && _IC.FTFPSelectPenalty.CancelEnabled) {
                DialogResult saveChangesDlgRes;
                saveChangesDlgRes = DMIMessageBox.Show(_IC.MainFrm, "Save changes in FTF/FTP Penalty data?", "Unsaved Changes",
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (saveChangesDlgRes.Equals(DialogResult.Yes)) {
                    _IC.FTFPSelectPenalty.btnSave_Click(null, null);
                    return true;
                }
                else if (saveChangesDlgRes.Equals(DialogResult.No)) {
                    _IC.FTFPSelectPenalty.btnCancel_Click("NoExit", null);
                    return true;
                }
                else {
                    //we don't want to change modules
                    return false;
                }
            }
            // When Save and Cancel are not both enabled, the cancel handler still runs with
            // "NoExit" and the change is allowed.
            _IC.FTFPSelectPenalty.btnCancel_Click("NoExit", null);
            return true;
        }


        /// <summary>
        /// Show pnl_FailureToFileorPay on interestnet window
        /// </summary>
        private void FailureToFilePay()
        {

            //create new penalty system data tables
            _IC.PenaltyData = new TypedDataSets.PenaltySystemData();

            //set up the fine detail field
            _IC.FTFPPenaltyDetail.FTFPSelPen = _IC.FTFPSelectPenalty;
            // Each time the screen is shown, the penalty detail is linked to the penalty selection
            // and option controls and its results are cleared. A new PenaltySystemData set has
            // already replaced _IC.PenaltyData.
            _IC.FTFPPenaltyDetail.ModOptFTFP = _IC.ModOptionFTFP;
            _IC.FTFPPenaltyDetail.ClearResults();

            //set up panels...
            _IC.ParentFailureToFilePay.pnlMidBottom.Visible = false;
            // The bottom panel and middle splitter start hidden; the option handler shows them
            // only when a module editor is opened.
            _IC.ParentFailureToFilePay.spltrMiddle.Visible = false;

            //load module list...
            using (ControlDataUtils cdu = new ControlDataUtils(_IC, ControlGroup.SingleModule))
            {
                // IC is set on the penalty selection before the module list loads, inside the same
                // using block as the loader.
                _IC.FTFPSelectPenalty.IC = _IC;
                cdu.LoadFailureToFilePayParent(_IC.PenaltyModuleSelection);
            }

        }
        #endregion

        #region Compare Files
        /// <summary>
        /// Selecting in list one always resets compareViewAll to true. If list two has no search
        /// path yet, it takes list one's path; if both paths match, only the list one file name is
        /// passed on; if list two browses a different path, it is left as is. Selecting nothing in
        /// list one clears list two, and every branch ends by emptying the three module views.
        /// </summary>
        private void CompareFileListOne_SelectFile(TypedDataSets.MultiModuleData.ModulesSelectDataTable moduleSelection)
        {
            compareViewAll = true;
            if (_IC.CompareFileListOne.SelectedFile != null)
            {
                if (_IC.CompareFileListTwo.CurrentSearchPath.Length == 0)
                {
                    _IC.CompareFileListTwo.CurrentSearchPath = _IC.CompareFileListOne.CurrentSearchPath;
                    _IC.CompareFileListTwo.ListOneFileName = _IC.CompareFileListOne.SelectedFile.filePath;
                    _IC.CompareFileListTwo.LoadControl();
                }
                else if (_IC.CompareFileListTwo.CurrentSearchPath.Equals(_IC.CompareFileListOne.CurrentSearchPath))
                {
                    _IC.CompareFileListTwo.ListOneFileName = _IC.CompareFileListOne.SelectedFile.filePath;
                    _IC.CompareFileListTwo.LoadControl();
                }
            }
            else
            {
                _IC.CompareFileListTwo.CurrentSearchPath = "";
                _IC.CompareFileListTwo.ListOneFileName = "";
                _IC.CompareFileListTwo.LoadControl();

            }
            ClearModules();
        }

        private void ClearModules()
        {
            // One empty table instance is shared by all three module views, and each gets a fresh
            // empty SelectedModules list. Only the list one and list two views get the "<no data>"
            // label.
            TypedDataSets.MultiModuleData.ModulesSelectDataTable emptyModSelDt =
                new TypedDataSets.MultiModuleData.ModulesSelectDataTable();
            _IC.CompareCommonModulesSelect.SelectedModules = new List<int>();
            _IC.CompareCommonModulesSelect.Modules = emptyModSelDt;
            _IC.CompareOneModuleSelect.SelectedModules = new List<int>();
            _IC.CompareOneModuleSelect.Modules = emptyModSelDt;
            _IC.CompareTwoModuleSelect.SelectedModules = new List<int>();
            _IC.CompareTwoModuleSelect.Modules = emptyModSelDt;
            _IC.CompareCommonModulesSelect.SetJurWidth = 100;
            _IC.CompareOneModuleSelect.SetJurWidth = 100;
            _IC.CompareTwoModuleSelect.SetJurWidth = 100;
            _IC.CompareOneModuleSelect.UnlinkedLabel = "<no data>";
            _IC.CompareTwoModuleSelect.UnlinkedLabel = "<no data>";
        }

        /// <summary>
        /// The checkbox sets compareViewAll, and list two then reloads its module control at its
        /// current row so the setting takes effect.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            if (cb.Checked)
            {
                compareViewAll = true;
            }
            else
            {
                compareViewAll = false;
            }
            _IC.CompareFileListTwo.ReLoadModuleControl(_IC.CompareFileListTwo.CurrentRow);
        }

        /// <summary>
        /// Sorts the modules of the two files into three new tables. It returns early, with nothing
        /// cleared, when list one has no module table, and it clears the views when list two has no
        /// selected file.
        /// </summary>
        private void CompareFileListTwo_SelectFile(TypedDataSets.MultiModuleData.ModulesSelectDataTable moduleSelection)
        {

            TypedDataSets.MultiModuleData.ModulesSelectDataTable commonModDt =
                new TypedDataSets.MultiModuleData.ModulesSelectDataTable();
            TypedDataSets.MultiModuleData.ModulesSelectDataTable listOneModDt =
                new TypedDataSets.MultiModuleData.ModulesSelectDataTable();
            TypedDataSets.MultiModuleData.ModulesSelectDataTable listTwoModDt =
                new TypedDataSets.MultiModuleData.ModulesSelectDataTable();

            if (_IC.CompareFileListOne.ModulesSelectOne == null)
            {
                return;
            }

            if (_IC.CompareFileListTwo.SelectedFile == null)
            {
                ClearModules();
                return;
            }

            // get common modules (have same ID, TxType, Period, Jur and ModDesc and have been selected)
            foreach (TypedDataSets.MultiModuleData.ModulesSelectRow msr in
                _IC.CompareFileListOne.ModulesSelectOne)
            {
                // When compareViewAll is false, only rows with ViewSel true are considered on both
                // sides, and a match also needs ViewSel true in the other table. Example: list one
                // has A (selected) and B (not selected), list two has A (selected) and C
                // (selected). Then A is common, B is ignored and C is list two only; with view all
                // on, B goes to list one only.
                if (!compareViewAll)
                {
                    if ((bool)msr.ViewSel == true)
                    {
                        // A match needs equal IDNo, TaxType, Period, Jurisdiction and ModDesc.
                        // Quotes in ModDesc are doubled so the Select expression stays valid, so
                        // Joe's becomes 'Joe''s'.
                        if (moduleSelection.Select("IDNo='" + msr.IDNo + "' and TaxType='" + msr.TaxType + "' and Period='"
                            + msr.Period + "' and Jurisdiction='" + msr.Jurisdiction + "' and ModDesc='"
                            + msr.ModDesc.Replace("'", "''") + "' and ViewSel=true").Length > 0)
                        {
                            // ImportRow copies the list one row into the new table; the source
                            // table is left unchanged.
                            commonModDt.ImportRow(msr);
                        }
                        else
                        {
                            listOneModDt.ImportRow(msr);
                        }
                    }
                }
                else
                {
                    if (moduleSelection.Select("IDNo='" + msr.IDNo + "' and TaxType='" + msr.TaxType + "' and Period='"
                        + msr.Period + "' and Jurisdiction='" + msr.Jurisdiction + "' and ModDesc='"
                        + msr.ModDesc.Replace("'", "''") + "' ").Length > 0)
                    {
                        commonModDt.ImportRow(msr);
                    }
                    else
                    {
                        listOneModDt.ImportRow(msr);
                    }
                }
            }

            // The second pass only collects rows found in list two alone. Common rows were already
            // taken from list one in the first pass, so the common table holds list one's copies.
            foreach (TypedDataSets.MultiModuleData.ModulesSelectRow msr in moduleSelection)
            {
                if (!compareViewAll)
                {
                    if ((bool)msr.ViewSel == true)
                    {
                        if (_IC.CompareFileListOne.ModulesSelectOne.Select("IDNo='" + msr.IDNo + "' and TaxType='" + msr.TaxType + "' and Period='"
                            + msr.Period + "' and Jurisdiction='" + msr.Jurisdiction + "' and ModDesc='"
                            + msr.ModDesc.Replace("'", "''") + "' and ViewSel=true").Length <= 0)
                        {
                            listTwoModDt.ImportRow(msr);
                        }
                    }
                }
                else
                {
                    if (_IC.CompareFileListOne.ModulesSelectOne.Select("IDNo='" + msr.IDNo + "' and TaxType='" + msr.TaxType + "' and Period='"
                        + msr.Period + "' and Jurisdiction='" + msr.Jurisdiction + "' and ModDesc='"
                        + msr.ModDesc.Replace("'", "''") + "' ").Length <= 0)
                    {
                        listTwoModDt.ImportRow(msr);
                    }
                }
            }

            // Views are emptied first and then filled only with non-empty tables, so a category
            // with no rows keeps the empty table and, for the list one and list two views, the
            // "<no data>" label.
            ClearModules();

            if (commonModDt.Count() > 0)
            {
                _IC.CompareCommonModulesSelect.SelectedModules = new List<int>();
                _IC.CompareCommonModulesSelect.Modules = commonModDt;
                _IC.CompareCommonModulesSelect.SetJurWidth = 100;
            }

            if (listOneModDt.Count() > 0)
            {
                _IC.CompareOneModuleSelect.SelectedModules = new List<int>();
                _IC.CompareOneModuleSelect.Modules = listOneModDt;
                // The list one view is labelled with list one's file name here; the list two label
                // is set separately by CompareFileListTwo_setUnlinkedTwo.
                _IC.CompareOneModuleSelect.UnlinkedLabel = _IC.CompareFileListOne.SelectedFileName;
                _IC.CompareOneModuleSelect.SetJurWidth = 100;
            }

            if (listTwoModDt.Count() > 0)
            {
                _IC.CompareTwoModuleSelect.SelectedModules = new List<int>();
                _IC.CompareTwoModuleSelect.Modules = listTwoModDt;
                _IC.CompareTwoModuleSelect.SetJurWidth = 100;
            }

        }

        private void CompareFileListTwo_setUnlinkedTwo()
        {
            // The list two label becomes the selected file name only when that view holds modules;
            // otherwise the "<no data>" set by ClearModules stays.
            if (_IC.CompareTwoModuleSelect.Modules.Count() > 0)
            {
                _IC.CompareTwoModuleSelect.UnlinkedLabel = _IC.CompareFileListTwo.SelectedFileName;
            }
        }


        private void CompareFileListTwo_clearAll()
        {
            // Clearing list two empties only the module views; list one and its search path are
            // left alone.
            ClearModules();
        }

        private void CompareFileListOne_clearAll()
        {
            // Clearing list one also resets list two's search path and reloads it, so the next
            // selection in list one makes list two take list one's path again.
            _IC.CompareFileListTwo.CurrentSearchPath = "";
            _IC.CompareFileListTwo.LoadControl();
            ClearModules();
        }
        #endregion
    }
}
