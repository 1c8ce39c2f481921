/*
 * Routes clicks from the module-options button groups to the panels shown in the single-module
 * view, mostly the lower middle panel pnlMidBottom. ModuleOptions_Clicked first makes sure a
 * DockControlExtender exists for that panel and lets ValidateFloaters cancel the click. It then
 * branches on groupID (0 module, 1 transaction, 2 account analysis) and on the upper-cased option
 * text. Most branches follow one pattern: dispose a docked ModuleEditCtrl, remove
 * currentOptionControl from pnlMidBottom, size the panel to the new control, add it with
 * DockStyle.Fill, show the panel and splitter, record the control as currentOptionControl, and
 * attach it to the dock extender so it can float. State shared across clicks lives in _IC, _ind,
 * currentOptionControl and currentMidTopCtrl, which the branches read and replace; Quick Calcs
 * swaps the upper panel instead, and Day Counter opens a separate form.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using DMICustomMessageBox;
using TypedDataSets;

namespace InterestNet
{
    public sealed partial class FormNav
    {
        #region Events

        /// <param name="selectedOption">
        /// Transaction, Module, Account Analysis, or Setup
        /// </param>
        private void ModuleOptions_Clicked(string selectedOption, int groupID)
        {
            // Set only when a ModuleEditCtrl already exists and the lower area is occupied or
            // floating. The Add, Edit, Copy and Delete cases then dispose the old editor and its
            // taxpayer editor before going on, so at most one module editor is alive at a time.
            bool isNewModule = false;
            // The dock extender is created lazily on the first click and bound to pnlMidBottom.
            // Every later Attach and Floaters.Find call in this method depends on it being
            // non-null, so this check must stay ahead of them.
            if ((this._IC.DockExtender == null))
            {
                this._IC.DockExtender = new DockControlExtender(this._IC.ParentSingleModule.pnlMidBottom);
            }

            // ValidateFloaters runs before any panel is touched. When it reports cancel, the click
            // is dropped and every docked or floating panel keeps its current state.
            bool cancel = ValidateFloaters(null);

            Debug.Print("selectedOption = {0} Cancel == {1}", selectedOption, cancel);

            // Returning here means neither the group switch nor the option text is looked at, so a
            // cancelled click has no side effect apart from a dock extender that may have just
            // been created.
            if ((cancel == true))
            {
                return;
            }

            // While Quick Calc occupies the upper panel, clicks from the transaction group are
            // ignored. The Quick Calcs case below creates that state, so transaction panels are
            // unavailable until something else replaces currentMidTopCtrl. If currentMidTopCtrl is
            // null, the type test is false and the click goes on.
            if ((((UserControl)this.currentMidTopCtrl) is QuickCalcCtrl) & groupID == 1)
            {
                return;
            }

            // groupID 0 = single module button group
            //         1 = transaction button group
            //         2 = Account Analysis button group

            switch (groupID)
            {
                // Any groupID other than 0, 1 or 2 matches no case and does nothing further,
                // although the dock extender may already exist and ValidateFloaters has already
                // run. In group 0, a true result from CheckForSingleModuleChanges ends the click
                // before any module option runs.
                case 0:
                    // Single module button group case
                    #region Module

                    if ((this.CheckForSingleModuleChanges()))
                        return;

                    // Option text is compared after ToUpper, so "Add Module" and "ADD MODULE" both
                    // match. Text that matches no case leaves the screen unchanged. selectedOption
                    // must be non-null here, or ToUpper throws.
                    switch (selectedOption.ToUpper())
                    {
                        #region Add Module

                        // Add, Edit and Copy all build a new ModuleEditCtrl and differ mainly in
                        // the Action code. Edit also registers the control with the dock extender,
                        // which makes it floatable. Add and Copy instead hide the float label and
                        // handle border, so their editor stays docked.
                        case "ADD MODULE":
                            // The old editor is replaced only when something occupies the lower
                            // panel or the editor is floating. If the panel is empty and the
                            // editor is docked nowhere, isNewModule stays false and no dispose
                            // happens.
                            if (this._IC.ParentSingleModule.pnlMidBottom.Controls.Count > 0 || this.IsControlFloating(this._IC.ModuleEdit))
                            {
                                // A null ModuleEdit leaves isNewModule false, which keeps the
                                // Dispose calls below from running on a null reference.
                                if (this._IC.ModuleEdit != null)
                                    isNewModule = true;

                                // Need to clear screen
                                if ((this.currentOptionControl != null))
                                {
                                    // Other option panels are removed here, but module and
                                    // taxpayer editors are not. Those two are handled by the
                                    // Dispose calls below, and disposing a WinForms control also
                                    // detaches it from its parent.
                                    if (!(this.currentOptionControl is ModuleEditCtrl) && !(this.currentOptionControl is TaxPayerEditCtrl))
                                        this._IC.ParentSingleModule.pnlMidBottom.Controls.Remove(this.currentOptionControl);
                                }
                            }
                            // Layout is suspended for the whole swap so the many size, dock and
                            // visibility changes below are applied in one pass at ResumeLayout.
                            this._IC.ParentSingleModule.SuspendLayout();

                            // Disposal happens only after the old editor has been identified. The
                            // taxpayer editor is disposed only when it still exists and is not
                            // already disposed, which keeps a second Dispose off a dead control.
                            if (isNewModule)
                            {
                                this._IC.ModuleEdit.Dispose();

                                if (this._IC.TaxPayerEdit != null && !this._IC.TaxPayerEdit.IsDisposed)
                                {
                                    this._IC.TaxPayerEdit.Dispose();
                                }
                            }

                            // A new editor instance is created on every Add click. It is stored in
                            // _IC.ModuleEdit, the shared reference that other branches test and
                            // dispose.
                            ModuleEditCtrl moduleEdit = new ModuleEditCtrl();
                            // The Action code is assigned before IC and before loadModule, so
                            // loadModule can see which of the three editor modes it is loading
                            // for.
                            moduleEdit.Action = "A";
                            moduleEdit.IC = this._IC;
                            this._IC.ModuleEdit = moduleEdit;
                            this._IC.ModuleEdit.CallerParent = this._IC.ParentSingleModule;
                            // loadModule runs before the event handlers below are wired, so
                            // anything the editor raises while loading does not reach
                            // ModuleSOL_findOpt, ModuleEdit_Closed or the other handlers.
                            this._IC.ModuleEdit.loadModule(true);
                            // Five editor events are routed back to this form: find-option,
                            // closed, save, cancel-exit and taxpayer-edit. These handlers are how
                            // the editor tells the navigation form that its work is done.
                            this._IC.ModuleEdit.findOpt += new ModuleEditCtrl.FindOptClicked(this.ModuleSOL_findOpt);
                            this._IC.ModuleEdit.Closed += new ModuleEditCtrl.CloseDlgt(this.ModuleEdit_Closed);
                            this._IC.ModuleEdit.SaveMod += new ModuleEditCtrl.SaveModule(this.ModuleEdit_Save);
                            this._IC.ModuleEdit.CancelExit += new ModuleEditCtrl.CancelExitDlgt(this.ModuleEdit_CancelExit);
                            this._IC.ModuleEdit.taxPayerEdit += new ModuleEditCtrl.TaxPayerEditDlgt(this.ModuleEdit_taxPayerEdit);
                            // The panel takes the editor's own height before the editor is added
                            // and filled, so the splitter starts at a size that fits the editor.
                            this._IC.ParentSingleModule.pnlMidBottom.Height = this._IC.ModuleEdit.Height;
                            this._IC.ParentSingleModule.pnlMidBottom.Controls.Add(moduleEdit);
                            this._IC.ModuleEdit.Visible = true;
                            this._IC.ModuleEdit.Dock = DockStyle.Fill;
                            this._IC.ModuleEdit.pnlHandle.BorderStyle = BorderStyle.None;
                            this._IC.ParentSingleModule.pnlMidBottom.Visible = true;
                            // Hiding the float label and removing the handle border match the fact
                            // that Add mode never calls DockExtender.Attach, so this editor has no
                            // float affordance.
                            this._IC.ModuleEdit.lblFloat.Visible = false;
                            this._IC.ParentSingleModule.spltrMiddle.Visible = true;
                            this._IC.ModuleEdit.Focus();
                            this._IC.smh.SetHover(this._IC.ModuleEdit); // SCR 30608
                            // Recording the editor as currentOptionControl tells later clicks what
                            // to remove or dispose when another option is chosen.
                            this.currentOptionControl = this._IC.ModuleEdit;
                            this._IC.ParentSingleModule.ResumeLayout();
                            break;

                        #endregion

                        #region Edit Module

                        // Edit requires a selected module. A SelectedModNo of 0 means none is
                        // visible, so the user gets a warning and nothing changes.
                        case "EDIT MODULE":
                            if (this._IC.ModuleSelection.SelectedModNo == 0)
                            {
                                _ = DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm, "No modules are currently visible. ", "Module Edit", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }

                            // If the editor is already floating, the click is ignored. This keeps
                            // the floating edit window from being replaced while it is open.
                            if (this.IsControlFloating(this._IC.ModuleEdit))
                            {
                                return;
                            }

                            // Unlike Add and Copy, this check looks only at the docked panel
                            // contents, because the floating case has already returned above.
                            if ((this._IC.ParentSingleModule.pnlMidBottom.Controls.Count > 0))
                            {
                                if ((this._IC.ModuleEdit != null))
                                    isNewModule = true;

                                if ((this.currentOptionControl != null))
                                {
                                    if (!(this.currentOptionControl is ModuleEditCtrl)&& !(this.currentOptionControl is TaxPayerEditCtrl))
                                        this._IC.ParentSingleModule.pnlMidBottom.Controls.Remove(this.currentOptionControl);
                                }
                            }
                            this._IC.ParentSingleModule.SuspendLayout();

                            // The same replacement rule as Add applies: the old editor and any
                            // live taxpayer editor are disposed before the new one is built.
                            if (isNewModule)
                            {
                                this._IC.ModuleEdit.Dispose();

                                if (this._IC.TaxPayerEdit != null && !this._IC.TaxPayerEdit.IsDisposed)
                                {
                                    this._IC.TaxPayerEdit.Dispose();
                                }
                            }

                            ModuleEditCtrl moduleEdit1 = new ModuleEditCtrl();
                            // The new editor is created in the edit mode, configured and loaded
                            // before it is added to the panel.
                            moduleEdit1.Action = "E";
                            moduleEdit1.IC = this._IC;
                            this._IC.ModuleEdit = moduleEdit1;
                            this._IC.ModuleEdit.CallerParent = this._IC.ParentSingleModule;
                            // Only Edit copies this form's newFile flag into the editor, and it
                            // does so before loadModule so the load can take it into account.
                            this._IC.ModuleEdit.NewFile = this.newFile;
                            this._IC.ModuleEdit.loadModule(true);
                            this._IC.ModuleEdit.findOpt += new ModuleEditCtrl.FindOptClicked(this.ModuleSOL_findOpt);
                            this._IC.ModuleEdit.Closed += new ModuleEditCtrl.CloseDlgt(this.ModuleEdit_Closed);
                            this._IC.ModuleEdit.SaveMod += new ModuleEditCtrl.SaveModule(this.ModuleEdit_Save);
                            this._IC.ModuleEdit.CancelExit += new ModuleEditCtrl.CancelExitDlgt(this.ModuleEdit_CancelExit);
                            this._IC.ModuleEdit.taxPayerEdit += new ModuleEditCtrl.TaxPayerEditDlgt(this.ModuleEdit_taxPayerEdit);
                            // Edit subscribes floatdock in addition to the five shared handlers,
                            // because only this editor can be floated or docked by the user.
                            this._IC.ModuleEdit.floatdock += new FloatDockDlgt(this.ModuleEdit_floatdock);
                            this._IC.ParentSingleModule.pnlMidBottom.Height = this._IC.ModuleEdit.Height;
                            this._IC.ParentSingleModule.pnlMidBottom.Controls.Add(moduleEdit1);
                            this._IC.ModuleEdit.Visible = true;
                            this._IC.ModuleEdit.Dock = DockStyle.Fill;
                            this._IC.ParentSingleModule.pnlMidBottom.Visible = true;
                            this._IC.ParentSingleModule.spltrMiddle.Visible = true;
                            this._IC.ModuleEdit.Focus();
                            this._IC.smh.SetHover(this._IC.ModuleEdit); // SCR 30608

                            // Attach makes the editor floatable. Its arguments are the control,
                            // its drag handle, the splitter, its float label, a validating handler
                            // and a title. The editor's own ModuleEditCtrl_Validating is passed so
                            // it can take part in validation when floating.
                            IFloatControl f8 = this._IC.DockExtender.Attach(this._IC.ModuleEdit, this._IC.ModuleEdit.pnlHandle, this._IC.ParentSingleModule.spltrMiddle, this._IC.ModuleEdit.lblFloat, this._IC.ModuleEdit.ModuleEditCtrl_Validating, this._IC, "Edit Selected Module");

                            // Attach may return null, and the Docking handler is added only when a
                            // float wrapper came back.
                            if (f8 != null)
                                f8.Docking += this.ModuleEdit_Docking;

                            // Even when attached, the docked editor is the current option until it
                            // is floated.
                            this.currentOptionControl = this._IC.ModuleEdit;
                            this._IC.ParentSingleModule.ResumeLayout();
                            break;

                        #endregion

                        #region Copy Module

                        // Copy has the same guards and editor setup as Add, but it first requires
                        // a selected module, since there must be something to copy.
                        case "COPY MODULE":
                            if (this._IC.ModuleSelection.SelectedModNo == 0)
                            {
                                _ = DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm, "No modules are currently visible. ", "Module Copy", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                            // As in Add, a floating editor also counts as occupying the lower
                            // area, so a floating Edit window is disposed and replaced by the copy
                            // editor.
                            if (this._IC.ParentSingleModule.pnlMidBottom.Controls.Count > 0 || this.IsControlFloating(this._IC.ModuleEdit))
                            {
                                if (this._IC.ModuleEdit != null)
                                    isNewModule = true;

                                // Need to clear screen
                                if ((this.currentOptionControl != null))
                                {
                                    if (!(this.currentOptionControl is ModuleEditCtrl) && !(this.currentOptionControl is TaxPayerEditCtrl))
                                        this._IC.ParentSingleModule.pnlMidBottom.Controls.Remove(this.currentOptionControl);
                                }
                            }
                            this._IC.ParentSingleModule.SuspendLayout();

                            if (isNewModule)
                            {
                                this._IC.ModuleEdit.Dispose();

                                if (this._IC.TaxPayerEdit != null && !this._IC.TaxPayerEdit.IsDisposed)
                                {
                                    this._IC.TaxPayerEdit.Dispose();
                                }
                            }

                            ModuleEditCtrl moduleCopy = new ModuleEditCtrl();
                            // Only the Action code separates this path from Add. The rest of the
                            // setup, including the non-floatable handle, is the same.
                            moduleCopy.Action = "C";
                            moduleCopy.IC = this._IC;
                            this._IC.ModuleEdit = moduleCopy;
                            this._IC.ModuleEdit.CallerParent = this._IC.ParentSingleModule;
                            this._IC.ModuleEdit.loadModule(true);
                            this._IC.ModuleEdit.findOpt += new ModuleEditCtrl.FindOptClicked(this.ModuleSOL_findOpt);
                            this._IC.ModuleEdit.Closed += new ModuleEditCtrl.CloseDlgt(this.ModuleEdit_Closed);
                            this._IC.ModuleEdit.SaveMod += new ModuleEditCtrl.SaveModule(this.ModuleEdit_Save);
                            this._IC.ModuleEdit.CancelExit += new ModuleEditCtrl.CancelExitDlgt(this.ModuleEdit_CancelExit);
                            this._IC.ModuleEdit.taxPayerEdit += new ModuleEditCtrl.TaxPayerEditDlgt(this.ModuleEdit_taxPayerEdit);
                            this._IC.ParentSingleModule.pnlMidBottom.Height = this._IC.ModuleEdit.Height;
                            this._IC.ParentSingleModule.pnlMidBottom.Controls.Add(moduleCopy);
                            this._IC.ModuleEdit.Visible = true;
                            this._IC.ModuleEdit.Dock = DockStyle.Fill;
                            this._IC.ModuleEdit.pnlHandle.BorderStyle = BorderStyle.None;
                            this._IC.ParentSingleModule.pnlMidBottom.Visible = true;
                            this._IC.ModuleEdit.lblFloat.Visible = false;
                            this._IC.ParentSingleModule.spltrMiddle.Visible = true;
                            this._IC.ModuleEdit.Focus();
                            this._IC.smh.SetHover(this._IC.ModuleEdit); // SCR 30608
                            this.currentOptionControl = this._IC.ModuleEdit;
                            this._IC.ParentSingleModule.ResumeLayout();
                            break;

                        #endregion

                        #region Delete Module

                        // Delete confirms with the user, calls DeleteModuleUtil, optionally clears
                        // saved compute results, then reloads every single-module panel from fresh
                        // data and re-selects a module.
                        case "DELETE MODULE":
                            if (this._IC.ModuleSelection.SelectedModNo == 0)
                            {
                                _ = DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm, "No modules are currently visible.", "Delete Module", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                            // Any open editor is torn down first, since the module it shows may be
                            // the one about to be deleted.
                            if (this._IC.ParentSingleModule.pnlMidBottom.Controls.Count > 0 || this.IsControlFloating(this._IC.ModuleEdit))
                            {
                                if (this._IC.ModuleEdit != null)
                                    isNewModule = true;

                                // Need to clear screen
                                if ((this.currentOptionControl != null))
                                {
                                    if (!(this.currentOptionControl is ModuleEditCtrl) && !(this.currentOptionControl is TaxPayerEditCtrl))
                                        this._IC.ParentSingleModule.pnlMidBottom.Controls.Remove(this.currentOptionControl);
                                }
                            }

                            // No SuspendLayout is used here, because the lower area is only hidden
                            // and nothing is added to it.
                            if (isNewModule)
                            {
                                this._IC.ModuleEdit.Dispose();

                                if (this._IC.TaxPayerEdit != null && !this._IC.TaxPayerEdit.IsDisposed)
                                {
                                    this._IC.TaxPayerEdit.Dispose();
                                }
                            }

                            // The lower area is hidden and currentOptionControl is cleared before
                            // the confirmation box. A cancelled delete therefore still leaves the
                            // lower panel empty and hidden.
                            this._IC.ParentSingleModule.pnlMidBottom.Visible = false;
                            this._IC.ParentSingleModule.spltrMiddle.Visible = false;
                            this.currentOptionControl = null;
                            // The module label for the prompt is the selection button text with
                            // the "Selected Module:" prefix removed. Any spacing after the prefix
                            // stays, so the prompt reads like "Delete module :  <rest>?".
                            string moduleType = this._IC.ModuleSelection.ButtonText.Replace("Selected Module:", "");
                            var r = DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,"Delete module : " + moduleType + "?", "Delete Module",MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

                            // Any answer other than OK leaves the module in place, and no reload
                            // happens.
                            if (r != DialogResult.OK)
                            {
                                break;
                            }
                            // The try/finally makes sure the delete helper is disposed whether
                            // DeleteModule succeeds, returns an error code or throws.
                            DeleteModuleUtil del = new DeleteModuleUtil();
                            try
                            {
                                del.IC = this._IC;
                                // The module number is read from the current selection just before
                                // deleting, after the user has confirmed it.
                                del.ModNo = this._IC.ModuleSelection.SelectedModNo;
                                del.DeleteModule();

                                // A non-zero ReturnCode is treated as failure. The code is
                                // appended straight onto the message, so code 3 shows as "An error
                                // occurred performing module delete.3". The break skips the result
                                // clearing and the reload, and the finally block still disposes
                                // the helper.
                                if((del.ReturnCode != 0))
                                {
                                    _ = DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm, "An error occurred performing module delete." + del.ReturnCode.ToString(), 
                                        "Delete Module", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    break;
                                }

                                // When the helper reports ClearResults, a temporary
                                // ComputeResultsControl clears the saved results. Its identifier
                                // comes from the first FileInfo entry, so FileInfo must hold at
                                // least one row here.
                                if (del.ClearResults)
                                {
                                    using (ComputeResultsControl crc = new ComputeResultsControl(this._IC))
                                    {
                                        crc.Identifier = this._IC.DMIGeneral.FileInfo[0].Identifier;
                                        crc.ClearSavedResults();
                                    }
                                }
                            }
                            finally
                            {
                                // This runs on every exit from the try, including the error break
                                // above, so the helper is never left undisposed.
                                if (del != null) ((IDisposable)del).Dispose();
                            }

                            ControlDataUtils newMod;

                            // After a successful delete, a ControlDataUtils scoped to
                            // ControlGroup.SingleModule reloads each panel that shows module data.
                            // The using block disposes it once its dataset has been handed over.
                            using (newMod = new ControlDataUtils(this._IC, ControlGroup.SingleModule))
                            {
                                // The SingleModule and ModuleSelection reloads are wrapped in
                                // Suspend/ResumeLayout, while the five transaction panels are
                                // reloaded without it.
                                this._IC.SingleModule.SuspendLayout();
                                newMod.LoadSingleModuleParent(this._IC.SingleModule);
                                this._IC.SingleModule.ResumeLayout();

                                // The exclude, comments, cross-reference, advanced and SOL
                                // transaction panels are all refreshed so none of them keeps rows
                                // from the deleted module.
                                newMod.LoadSingleModuleParent(this._IC.TransExclude);
                                newMod.LoadSingleModuleParent(this._IC.TransComments);
                                newMod.LoadSingleModuleParent(this._IC.TransXRef);
                                newMod.LoadSingleModuleParent(this._IC.TransAdvanced);
                                newMod.LoadSingleModuleParent(this._IC.TransSOL);

                                this._IC.ModuleSelection.SuspendLayout();
                                // ModuleSelection is reloaded after the others, and its
                                // JurSelected is then read back below. Swapping this order would
                                // copy the jurisdiction from the stale selection.
                                newMod.LoadSingleModuleParent(this._IC.ModuleSelection);
                                this._IC.ModuleSelection.ResumeLayout();

                                // The jurisdiction comes from the reloaded selection, and
                                // Processed is reset to false because the module set has changed.
                                this._IC.SingleModule.JurCD = this._IC.ModuleSelection.JurSelected;
                                this._IC.SingleModule.Processed = false;
                                // TransDataSet is taken from newMod.TDS inside the using block,
                                // before newMod is disposed.
                                this._IC.TransDataSet = newMod.TDS;
                            }

                            // Re-running the selection click makes the screen show whichever
                            // module is now selected after the reload.
                            this.ModuleSelection_Click(this._IC.ModuleSelection);
                            break;

                        #endregion

                        #region Module SOL

                        case "MODULE SOL":
                            // Module SOL needs a selected module. The two jurisdiction checks that
                            // follow let it proceed only when JurCD is 1 and TCList is not 1. For
                            // example, TCList 2 with JurCD 1 passes, TCList 1 with JurCD 1 gets
                            // the convert message, and any JurCD other than 1 gets the
                            // federal-only message.
                            if (this._IC.ModuleSelection.SelectedModNo == 0)
                            {
                                _ = DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm, "No modules are currently visible.", "Module SOL", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                            else if (this._IC.DMIModule.Module.FindByModNo(this._IC.ModuleSelection.SelectedModNo).TCList == 1 && this._IC.DMIModule.Module.FindByModNo(this._IC.ModuleSelection.SelectedModNo).JurCD == 1)
                            {
                                // This message covers a module with JurCD 1 whose TCList is 1. The
                                // user is told to convert the module before the option can be
                                // used.
                                _ = DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm, "Module SOL unavailable.  Convert this module to IRS transaction codes to use this option.", "Module SOL", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                            else if (this._IC.DMIModule.Module.FindByModNo(this._IC.ModuleSelection.SelectedModNo).JurCD != 1)
                            {
                                // Any module whose JurCD is not 1 ends up here, whatever its
                                // TCList value.
                                _ = DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm, "Module SOL unavailable.  This option is for Federal modules using IRS transaction codes.", "Module SOL", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }

                            // From here the SOL panel replaces the current option only when it is
                            // not already shown or floating.
                            this._IC.ParentSingleModule.SuspendLayout();

                            // A docked module editor is disposed and its shared reference cleared,
                            // so the next Add or Edit builds a fresh one. A floating editor is
                            // left alone.
                            if (this.currentOptionControl is ModuleEditCtrl && !this.IsControlFloating(this._IC.ModuleEdit))
                            {
                                this.currentOptionControl.Dispose();
                                this._IC.ModuleEdit = null;
                            }

                            // Every current option other than the SOL panel is taken out of the
                            // lower panel. When the editor was just disposed, this removal is
                            // already done.
                            if (this.currentOptionControl != null && !(this.currentOptionControl is ModuleSOLctrl))
                                this._IC.ParentSingleModule.pnlMidBottom.Controls.Remove(this.currentOptionControl);

                            // If the SOL panel is already current or floating, nothing is added or
                            // attached. Layout is still resumed below, so the click has no visible
                            // effect.
                            if (!(this.currentOptionControl is ModuleSOLctrl) && !this.IsControlFloating(this._IC.ModuleSOL))
                            {
                                // ModuleSOLInitialization runs first because every following line
                                // dereferences _IC.ModuleSOL.
                                this.ModuleSOLInitialization();
                                this._IC.ModuleSOL.IC = this._IC;
                                this._IC.ParentSingleModule.pnlMidBottom.Height = this._IC.ModuleSOL.Height;
                                this._IC.ParentSingleModule.pnlMidBottom.Controls.Add(this._IC.ModuleSOL);
                                this._IC.ModuleSOL.Visible = true;
                                this._IC.ModuleSOL.Dock = DockStyle.Fill;

                                this._IC.ParentSingleModule.pnlMidBottom.Visible = true;
                                this._IC.ParentSingleModule.spltrMiddle.Visible = true;
                                // ModNo is set after the control is added and shown, and it takes
                                // the currently selected module number, which was checked above to
                                // be non-zero.
                                this._IC.ModuleSOL.ModNo = this._IC.ModuleSelection.SelectedModNo;
                                this.currentOptionControl = this._IC.ModuleSOL;
                                this._IC.ModuleSOL.Focus();

                                // The SOL panel is attached with its own validating handler and
                                // panel1 as its drag handle.
                                IFloatControl f4 = this._IC.DockExtender.Attach(this._IC.ModuleSOL, this._IC.ModuleSOL.panel1, this._IC.ParentSingleModule.spltrMiddle, this._IC.ModuleSOL.lblFloat, this._IC.ModuleSOL.ModuleSOLctrl_Validating, this._IC, "Module SOL");

                                if (f4 != null)
                                    f4.Docking += this.ModuleSOL_Docking;
                            }

                            this._IC.ParentSingleModule.ResumeLayout();
                            break;

                        #endregion

                        #region Processing Info

                        // Module processing info needs a selected module and at least one ModVal
                        // row for it in the processing dataset.
                        case "PROCESSING INFO":
                            if (this._IC.ModuleSelection.SelectedModNo == 0)
                            {
                                _ = DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm, "No modules are currently visible.", "Processing Information", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }

                            // The || short-circuits, so the ModVal Select runs only when DMIProc
                            // exists. The filter is built from the module number, so SelectedModNo
                            // 5 gives "ModNo = 5", and zero matching rows means there is nothing
                            // to show.
                            if (!((this._IC.DMIProc != null)) || !(((dsProc.ModValDataTable)this._IC.DMIProc.ModVal).Select("ModNo = " + this._IC.ModuleSelection.SelectedModNo).Length > 0))
                            {
                                DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm, "Processing Information does not exists for the current selected module.  Call Support if this appears to be a problem.","No Processing Information Available", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }

                            // The swap below follows the same pattern as Module SOL.
                            this._IC.ParentSingleModule.SuspendLayout();

                            // A docked editor is disposed and its reference cleared. A floating
                            // one survives the switch.
                            if ((this.currentOptionControl is ModuleEditCtrl) && !this.IsControlFloating(this._IC.ModuleEdit))
                            {
                                this.currentOptionControl.Dispose();
                                this._IC.ModuleEdit = null;
                            }

                            // Any current option that is not already the processing-info panel is
                            // removed from the lower panel.
                            if (this.currentOptionControl != null && !(this.currentOptionControl is ModProcInfoCtrl))
                                this._IC.ParentSingleModule.pnlMidBottom.Controls.Remove(this.currentOptionControl);

                            // The panel is built only when it is neither current nor floating. A
                            // repeat click while it is shown does nothing.
                            if (!(this.currentOptionControl is ModProcInfoCtrl) && !this.IsControlFloating(this._IC.ModuleProcessingInfo))
                            {
                                this.ModuleProcInfoIntialization();
                                this._IC.ModuleProcessingInfo.IC = this._IC;
                                this._IC.ParentSingleModule.pnlMidBottom.Height = this._IC.ModuleProcessingInfo.Height;
                                this._IC.ParentSingleModule.pnlMidBottom.Controls.Add(this._IC.ModuleProcessingInfo);
                                this._IC.ModuleProcessingInfo.Visible = true;
                                this._IC.ModuleProcessingInfo.Dock = DockStyle.Fill;
                                this._IC.ParentSingleModule.pnlMidBottom.Visible = true;
                                this._IC.ParentSingleModule.spltrMiddle.Visible = true;
                                // ModNo must be set before LoadModule, since the load reads the
                                // module to display.
                                this._IC.ModuleProcessingInfo.ModNo = this._IC.ModuleSelection.SelectedModNo;
                                this._IC.ModuleProcessingInfo.LoadModule();
                                this.currentOptionControl = this._IC.ModuleProcessingInfo;
                                this._IC.ModuleProcessingInfo.Focus();

                                // Attach receives no validating handler for this panel, unlike the
                                // SOL panel and the module editor.
                                IFloatControl f2 = this._IC.DockExtender.Attach(this._IC.ModuleProcessingInfo, this._IC.ModuleProcessingInfo.pnlHandle, this._IC.ParentSingleModule.spltrMiddle, this._IC.ModuleProcessingInfo.lblFloat, null, this._IC, "Module Processing Into");

                                if (f2 != null) 

                                    f2.Docking += this.ModuleProcessingInfo_Docking;
                            }

                            this._IC.ParentSingleModule.ResumeLayout();
                            break;
                        #endregion
                    }
                    #endregion
                    // This ends group 0, so no module option can fall into the transaction group's
                    // cases.
                    break;

                // Transaction button group case
                case 1:
                    #region Transaction

                    // Transaction options do nothing, with no message, when there are no selected
                    // transcripts, including when the list is null.
                    if ((this._IC.SingleModule.SelectedTranscripts == null) || this._IC.SingleModule.SelectedTranscripts.Count == 0)
                    {
                        return;
                    }

                    // They also do nothing when the module list is empty. This also ensures a
                    // module row exists for the FindByModNo lookups in Transaction SOL.
                    if (this._IC.ModuleSelection.ModuleList.Rows.Count == 0)
                    {
                        return;
                    }

                    switch (selectedOption.ToUpper())
                    {
                        // Comments, Exclude, Cross References, SOL and Advanced share one shape,
                        // with two paths each. When an option is current, the target is swapped in
                        // only if it is neither current nor floating. When nothing is current, the
                        // target is simply added.
                        case "COMMENTS":
                            if (this.currentOptionControl != null)
                            {
                                // A docked module editor is disposed and its reference cleared
                                // before the transaction panel takes its place. The null check
                                // keeps Dispose off a reference already cleared elsewhere.
                                if (this.currentOptionControl is ModuleEditCtrl && !this.IsControlFloating(this._IC.ModuleEdit) && this._IC.ModuleEdit != null)
                                {
                                    this._IC.ModuleEdit.Dispose();
                                    this._IC.ModuleEdit = null;
                                }

                                // When comments are already current or floating, this branch is
                                // skipped, and only the GetFocus call below runs.
                                if (!this.currentOptionControl.Equals(this._IC.TransComments) && !this.IsControlFloating(this._IC.TransComments))
                                {
                                    this._IC.ParentSingleModule.pnlMidBottom.Controls.Remove(this.currentOptionControl);
                                    // The panel and splitter are hidden while the child control is
                                    // swapped, then shown again once the comments control has been
                                    // added.
                                    this._IC.ParentSingleModule.pnlMidBottom.Visible = false;
                                    this._IC.ParentSingleModule.spltrMiddle.Visible = false;
                                    this._IC.TransComments.Dock = DockStyle.Fill;
                                    // The height comes from a new TransCommentsCtrl rather than
                                    // from the shared instance. The panel therefore opens at that
                                    // control type's default height, whatever size the shared
                                    // instance has been given.
                                    this._IC.ParentSingleModule.pnlMidBottom.Height = new TransCommentsCtrl().Height;
                                    this._IC.ParentSingleModule.pnlMidBottom.Controls.Add(this._IC.TransComments);
                                    this._IC.ParentSingleModule.pnlMidBottom.Visible = true;
                                    this._IC.ParentSingleModule.spltrMiddle.Visible = true;
                                    this._IC.TransComments.Visible = true;
                                    this.currentOptionControl = this._IC.TransComments;

                                    // The dock extender's floater list is checked first so each
                                    // transaction panel is attached only once. Attaching again
                                    // would add a second Docking handler for the same control.
                                    if ((this._IC.DockExtender.Floaters.Find(this._IC.TransComments) == null))
                                    {
                                        IFloatControl f9 = this._IC.DockExtender.Attach(this._IC.TransComments, this._IC.TransComments.pnlHandle, this._IC.ParentSingleModule.spltrMiddle, this._IC.TransComments.lblFloat, null, this._IC, "Transaction Comments");

                                        if (f9 != null) f9.Docking += this.TransComments_Docking;
                                    }
                                }
                            }
                            else
                            {
                                // With no current option, nothing has to be removed or disposed,
                                // and the comments control is added directly.
                                this._IC.TransComments.Dock = DockStyle.Fill;
                                this._IC.ParentSingleModule.pnlMidBottom.Height = new TransCommentsCtrl().Height;
                                this._IC.ParentSingleModule.pnlMidBottom.Controls.Add(this._IC.TransComments);
                                this._IC.ParentSingleModule.pnlMidBottom.Visible = true;
                                this._IC.ParentSingleModule.spltrMiddle.Visible = true;
                                this._IC.TransComments.Visible = true;
                                this.currentOptionControl = this._IC.TransComments;

                                if ((this._IC.DockExtender.Floaters.Find(this._IC.TransComments) == null))
                                {
                                    IFloatControl f9 = this._IC.DockExtender.Attach(this._IC.TransComments, this._IC.TransComments.pnlHandle, this._IC.ParentSingleModule.spltrMiddle, this._IC.TransComments.lblFloat, null, this._IC, "Transaction Comments");

                                    if (f9 != null) f9.Docking += this.TransComments_Docking;
                                }
                            }

                            // Focus goes to the comments control on every path through this case,
                            // including when it was already current or floating.
                            this._IC.TransComments.GetFocus();
                            break;

                        // Exclude follows the same two-path swap as Comments. Its height comes
                        // from a new TransExcludeCtrl, and it is attached only when not already
                        // among the floaters.
                        case "EXCLUDE":
                            if (this.currentOptionControl != null)
                            {
                                if (this.currentOptionControl is ModuleEditCtrl && !this.IsControlFloating(this._IC.ModuleEdit) && this._IC.ModuleEdit != null)
                                {
                                    this._IC.ModuleEdit.Dispose();
                                    this._IC.ModuleEdit = null;
                                }

                                // If the exclude panel is already current or floating, the whole
                                // swap is skipped.
                                if (!this.currentOptionControl.Equals(this._IC.TransExclude) && !this.IsControlFloating(this._IC.TransExclude))
                                {
                                    this._IC.ParentSingleModule.pnlMidBottom.Controls.Remove(this.currentOptionControl);
                                    this._IC.ParentSingleModule.pnlMidBottom.Visible = false;
                                    this._IC.ParentSingleModule.spltrMiddle.Visible = false;
                                    this._IC.TransExclude.Dock = DockStyle.Fill;
                                    this._IC.ParentSingleModule.pnlMidBottom.Height = new TransExcludeCtrl().Height;
                                    this._IC.ParentSingleModule.pnlMidBottom.Controls.Add(this._IC.TransExclude);
                                    this._IC.ParentSingleModule.pnlMidBottom.Visible = true;
                                    this._IC.ParentSingleModule.spltrMiddle.Visible = true;
                                    this._IC.TransExclude.Visible = true;
                                    this._IC.TransExclude.Focus();
                                    this.currentOptionControl = this._IC.TransExclude;

                                    // The Floaters.Find guard keeps repeated clicks from attaching
                                    // the exclude panel twice.
                                    if ((this._IC.DockExtender.Floaters.Find(this._IC.TransExclude) == null))
                                    {
                                        IFloatControl f10 = this._IC.DockExtender.Attach(this._IC.TransExclude, this._IC.TransExclude.pnlHandle, this._IC.ParentSingleModule.spltrMiddle, this._IC.TransExclude.lblFloat, null, this._IC, "Transaction Exclude");

                                        if (f10 != null) f10.Docking += this.TransExclude_Docking;
                                    }
                                }
                            }
                            else
                            {
                                // The no-current-option path sets docking and height before adding
                                // the control and showing the panel.
                                this._IC.TransExclude.Dock = DockStyle.Fill;
                                this._IC.ParentSingleModule.pnlMidBottom.Height = new TransExcludeCtrl().Height;
                                this._IC.ParentSingleModule.pnlMidBottom.Controls.Add(this._IC.TransExclude);
                                this._IC.ParentSingleModule.pnlMidBottom.Visible = true;
                                this._IC.ParentSingleModule.spltrMiddle.Visible = true;
                                this._IC.TransExclude.Focus();
                                this._IC.TransExclude.Visible = true;
                                this.currentOptionControl = this._IC.TransExclude;

                                if ((this._IC.DockExtender.Floaters.Find(this._IC.TransExclude) == null))
                                {
                                    IFloatControl f10 = this._IC.DockExtender.Attach(this._IC.TransExclude, this._IC.TransExclude.pnlHandle, this._IC.ParentSingleModule.spltrMiddle, this._IC.TransExclude.lblFloat, null, this._IC, "Transaction Exclude");

                                    if (f10 != null) f10.Docking += this.TransExclude_Docking;
                                }
                            }

                            break;

                        // Cross References uses the same swap pattern. Its height comes from a new
                        // TransXRefCtrl, and it is attached under its own title.
                        case "CROSS REFERENCES":
                            if (this.currentOptionControl != null)
                            {
                                if (this.currentOptionControl is ModuleEditCtrl && !this.IsControlFloating(this._IC.ModuleEdit) && this._IC.ModuleEdit != null)
                                {
                                    this._IC.ModuleEdit.Dispose();
                                    this._IC.ModuleEdit = null;
                                }

                                // The swap is skipped when the cross-reference panel is already
                                // current or floating.
                                if (!this.currentOptionControl.Equals(this._IC.TransXRef) && !this.IsControlFloating(this._IC.TransXRef))
                                {
                                    this._IC.ParentSingleModule.pnlMidBottom.Controls.Remove(this.currentOptionControl);
                                    this._IC.ParentSingleModule.pnlMidBottom.Visible = false;
                                    this._IC.ParentSingleModule.spltrMiddle.Visible = false;
                                    this._IC.TransXRef.Dock = DockStyle.Fill;
                                    this._IC.ParentSingleModule.pnlMidBottom.Height = new TransXRefCtrl().Height;
                                    this._IC.ParentSingleModule.pnlMidBottom.Controls.Add(this._IC.TransXRef);
                                    this._IC.ParentSingleModule.pnlMidBottom.Visible = true;
                                    this._IC.ParentSingleModule.spltrMiddle.Visible = true;
                                    this._IC.TransXRef.Focus();
                                    this._IC.TransXRef.Visible = true;
                                    this.currentOptionControl = this._IC.TransXRef;

                                    // The guard makes sure the cross-reference panel is attached
                                    // and given a Docking handler only on its first display.
                                    if ((this._IC.DockExtender.Floaters.Find(this._IC.TransXRef) == null))
                                    {
                                        IFloatControl f11 = this._IC.DockExtender.Attach(this._IC.TransXRef, this._IC.TransXRef.pnlHandle, this._IC.ParentSingleModule.spltrMiddle, this._IC.TransXRef.lblFloat, null, this._IC, "Transaction Cross Ref");

                                        if (f11 != null) f11.Docking += this.TransXRef_Docking;
                                    }
                                }
                            }
                            else
                            {
                                this._IC.TransXRef.Dock = DockStyle.Fill;
                                this._IC.ParentSingleModule.pnlMidBottom.Height = new TransXRefCtrl().Height;
                                this._IC.ParentSingleModule.pnlMidBottom.Controls.Add(this._IC.TransXRef);
                                this._IC.ParentSingleModule.pnlMidBottom.Visible = true;
                                this._IC.ParentSingleModule.spltrMiddle.Visible = true;
                                this._IC.TransXRef.Focus();
                                this._IC.TransXRef.Visible = true;
                                this.currentOptionControl = this._IC.TransXRef;

                                if ((this._IC.DockExtender.Floaters.Find(this._IC.TransXRef) == null))
                                {
                                    IFloatControl f11 = this._IC.DockExtender.Attach(this._IC.TransXRef, this._IC.TransXRef.pnlHandle, this._IC.ParentSingleModule.spltrMiddle, this._IC.TransXRef.lblFloat, null, this._IC, "Transaction Cross Ref");

                                    if (f11 != null)
                                        f11.Docking += this.TransXRef_Docking;
                                }
                            }

                            break;

                        // Transaction SOL applies the same jurisdiction rule as Module SOL: it
                        // proceeds only when JurCD is 1 and TCList is not 1. No SelectedModNo
                        // check is made here, because this group has already required a non-empty
                        // module list.
                        case "TRANSACTION SOL":
                            if (this._IC.DMIModule.Module.FindByModNo(this._IC.ModuleSelection.SelectedModNo).TCList == 1 && this._IC.DMIModule.Module.FindByModNo(this._IC.ModuleSelection.SelectedModNo).JurCD == 1)
                            {
                                _ = DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm, "Transaction SOL unavailable.  Convert this module to IRS transaction codes to use this option.", "Transaction SOL", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                            else if (this._IC.DMIModule.Module.FindByModNo(this._IC.ModuleSelection.SelectedModNo).JurCD != 1)
                            {
                                _ = DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm, "Transaction SOL unavailable.  This option is for Federal modules using IRS transaction codes.", "Transaction SOL", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }

                            // Once the jurisdiction checks pass, the swap matches the other
                            // transaction panels, with its height taken from a new TransSOLCtrl.
                            if (this.currentOptionControl != null)
                            {
                                if (this.currentOptionControl is ModuleEditCtrl && !this.IsControlFloating(this._IC.ModuleEdit) && this._IC.ModuleEdit != null)
                                {
                                    this._IC.ModuleEdit.Dispose();
                                    this._IC.ModuleEdit = null;
                                }

                                // As with the sibling transaction panels, nothing happens when
                                // the SOL panel is already current or floating.
                                if (!this.currentOptionControl.Equals(this._IC.TransSOL) && !this.IsControlFloating(this._IC.TransSOL))
                                {
                                    this._IC.ParentSingleModule.pnlMidBottom.Controls.Remove(this.currentOptionControl);
                                    this._IC.ParentSingleModule.pnlMidBottom.Visible = false;
                                    this._IC.ParentSingleModule.spltrMiddle.Visible = false;
                                    this._IC.TransSOL.Dock = DockStyle.Fill;
                                    this._IC.ParentSingleModule.pnlMidBottom.Height = new TransSOLCtrl().Height;
                                    this._IC.ParentSingleModule.pnlMidBottom.Controls.Add(this._IC.TransSOL);
                                    this._IC.ParentSingleModule.pnlMidBottom.Visible = true;
                                    this._IC.ParentSingleModule.spltrMiddle.Visible = true;
                                    this._IC.TransSOL.Focus();
                                    this._IC.TransSOL.Visible = true;
                                    this.currentOptionControl = this._IC.TransSOL;
                                    // The SOL panel is attached only if the extender has no
                                    // floater for it yet.
                                    if ((this._IC.DockExtender.Floaters.Find(this._IC.TransSOL) == null))
                                    {
                                        IFloatControl f13 = this._IC.DockExtender.Attach(this._IC.TransSOL, this._IC.TransSOL.pnlHandle, this._IC.ParentSingleModule.spltrMiddle, this._IC.TransSOL.lblFloat, null, this._IC, "Transaction SOL");

                                        if (f13 != null) f13.Docking += this.TransSOL_Docking;
                                    }
                                }
                            }
                            else
                            {
                                // With nothing current, the SOL panel is added and attached
                                // directly.
                                this._IC.TransSOL.Dock = DockStyle.Fill;
                                this._IC.ParentSingleModule.pnlMidBottom.Height = new TransSOLCtrl().Height;
                                this._IC.ParentSingleModule.pnlMidBottom.Controls.Add(this._IC.TransSOL);
                                this._IC.ParentSingleModule.pnlMidBottom.Visible = true;
                                this._IC.ParentSingleModule.spltrMiddle.Visible = true;
                                this._IC.TransSOL.Focus();
                                this._IC.TransSOL.Visible = true;
                                this.currentOptionControl = this._IC.TransSOL;
                                if ((this._IC.DockExtender.Floaters.Find(this._IC.TransSOL) == null))
                                {
                                    IFloatControl f13 = this._IC.DockExtender.Attach(this._IC.TransSOL, this._IC.TransSOL.pnlHandle, this._IC.ParentSingleModule.spltrMiddle, this._IC.TransSOL.lblFloat, null, this._IC, "Transaction SOL");

                                    if (f13 != null) f13.Docking += this.TransSOL_Docking;
                                }
                            }
                            break;

                        // Advanced follows the same two-path swap. Its height comes from a new
                        // TransAdvancedCtrl, and it is attached under the "Transaction Advanced"
                        // title.
                        case "ADVANCED":
                            if (this.currentOptionControl != null)
                            {
                                if (this.currentOptionControl is ModuleEditCtrl && !this.IsControlFloating(this._IC.ModuleEdit) && this._IC.ModuleEdit != null)
                                {
                                    this._IC.ModuleEdit.Dispose();
                                    this._IC.ModuleEdit = null;
                                }

                                // If the advanced panel is already current or floating, the swap
                                // is skipped and the click has no effect.
                                if (!this.currentOptionControl.Equals(this._IC.TransAdvanced) && !this.IsControlFloating(this._IC.TransAdvanced))
                                {
                                    this._IC.ParentSingleModule.pnlMidBottom.Controls.Remove(this.currentOptionControl);
                                    this._IC.ParentSingleModule.pnlMidBottom.Visible = false;
                                    this._IC.ParentSingleModule.spltrMiddle.Visible = false;
                                    this._IC.TransAdvanced.Dock = DockStyle.Fill;
                                    this._IC.ParentSingleModule.pnlMidBottom.Height = new TransAdvancedCtrl().Height;
                                    this._IC.ParentSingleModule.pnlMidBottom.Controls.Add(this._IC.TransAdvanced);
                                    this._IC.ParentSingleModule.pnlMidBottom.Visible = true;
                                    this._IC.ParentSingleModule.spltrMiddle.Visible = true;
                                    this._IC.TransAdvanced.Focus();
                                    this._IC.TransAdvanced.Visible = true;
                                    this.currentOptionControl = this._IC.TransAdvanced;

                                    // The Floaters.Find guard again limits Attach to the first
                                    // display.
                                    if ((this._IC.DockExtender.Floaters.Find(this._IC.TransAdvanced) == null))
                                    {
                                        IFloatControl f12 = this._IC.DockExtender.Attach(this._IC.TransAdvanced, this._IC.TransAdvanced.pnlHandle, this._IC.ParentSingleModule.spltrMiddle, this._IC.TransAdvanced.lblFloat, null, this._IC, "Transaction Advanced");

                                        if (f12 != null) f12.Docking += this.TransAdvanced_Docking;
                                    }
                                }
                            }
                            else
                            {
                                this._IC.TransAdvanced.Dock = DockStyle.Fill;
                                this._IC.ParentSingleModule.pnlMidBottom.Height = new TransAdvancedCtrl().Height;
                                this._IC.ParentSingleModule.pnlMidBottom.Controls.Add(this._IC.TransAdvanced);
                                this._IC.ParentSingleModule.pnlMidBottom.Visible = true;
                                this._IC.ParentSingleModule.spltrMiddle.Visible = true;
                                this._IC.TransAdvanced.Focus();
                                this._IC.TransAdvanced.Visible = true;
                                this.currentOptionControl = this._IC.TransAdvanced;

                                if ((this._IC.DockExtender.Floaters.Find(this._IC.TransAdvanced) == null))
                                {
                                    IFloatControl f12 = this._IC.DockExtender.Attach(this._IC.TransAdvanced, this._IC.TransAdvanced.pnlHandle, this._IC.ParentSingleModule.spltrMiddle, this._IC.TransAdvanced.lblFloat, null, this._IC, "Transaction Advanced");

                                    if (f12 != null) f12.Docking += this.TransAdvanced_Docking;
                                }
                            }
                            break;

                        // Group 1's PROCESSING INFO is separate from group 0's case with the same
                        // text, because groupID picks the outer case. This one checks the current
                        // transaction rather than the module.
                        case "PROCESSING INFO":
                            // The flag starts true and is cleared either when there is no
                            // processing dataset or when no TranVal row matches both numbers. For
                            // ModNo 5 and CurrentTxnNo 12 the filter is "ModNo = 5 and TxnNo =12".
                            bool foundTransInProc = true;
                            // The null check comes first so the TranVal Select never runs against
                            // a missing dataset.
                            if(this._IC.DMIProc == null)
                            {
                                foundTransInProc = false;
                            }
                            else if (((dsProc.TranValDataTable)this._IC.DMIProc.TranVal).Select("ModNo = " + this._IC.ModuleSelection.SelectedModNo + " and TxnNo =" + this._IC.SingleModule.CurrentTxnNo).Length == 0)
                            {
                                foundTransInProc = false;
                            }

                            // A missing dataset or no matching row shows one shared message and
                            // leaves the screen unchanged.
                            if (!foundTransInProc)
                            {
                                DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm, "Processing Information does not exist for the current selected module.  Call Support if this appears to be a problem.", "No Processing Information Available", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }

                            // As in the other transaction cases, a docked editor is disposed first
                            // and the rest depends on whether an option is current.
                            if (this.currentOptionControl != null)
                            {
                                if (this.currentOptionControl is ModuleEditCtrl && !this.IsControlFloating(this._IC.ModuleEdit) && this._IC.ModuleEdit != null)
                                {
                                    this._IC.ModuleEdit.Dispose();
                                    this._IC.ModuleEdit = null;
                                }

                                // The swap runs only when this panel is neither current nor
                                // floating.
                                if (!this.currentOptionControl.Equals(this._IC.TransProcessingInfo) && !this.IsControlFloating(this._IC.TransProcessingInfo))
                                {
                                    // The removal is guarded by Contains, because the current
                                    // option may already be gone from the panel, for example after
                                    // the editor was disposed just above.
                                    if (this._IC.ParentSingleModule.pnlMidBottom.Controls.Contains(this.currentOptionControl))
                                        this._IC.ParentSingleModule.pnlMidBottom.Controls.Remove(this.currentOptionControl);

                                    this._IC.ParentSingleModule.pnlMidBottom.Visible = false;
                                    this._IC.ParentSingleModule.spltrMiddle.Visible = false;

                                    // The control is initialized, given IC, sized, and told which
                                    // module and transaction to show before LoadTrans. ModNo and
                                    // TxnNo must be set before LoadTrans reads them.
                                    this.TransProcInfoInitialIization();
                                    this._IC.TransProcessingInfo.IC = this._IC;
                                    this._IC.ParentSingleModule.pnlMidBottom.Height = this._IC.TransProcessingInfo.Height;
                                    this._IC.TransProcessingInfo.ModNo = this._IC.ModuleSelection.SelectedModNo;
                                    this._IC.TransProcessingInfo.TxnNo = this._IC.SingleModule.CurrentTxnNo;
                                    this._IC.TransProcessingInfo.LoadTrans();

                                    // The panel and splitter are hidden again right before the
                                    // processing-info control is added and then shown.
                                    this._IC.ParentSingleModule.pnlMidBottom.Controls.Remove(this.currentOptionControl);
                                    this._IC.ParentSingleModule.pnlMidBottom.Visible = false;
                                    this._IC.ParentSingleModule.spltrMiddle.Visible = false;

                                    this._IC.ParentSingleModule.pnlMidBottom.Controls.Add(this._IC.TransProcessingInfo);
                                    this._IC.TransProcessingInfo.Visible = true;
                                    this._IC.TransProcessingInfo.Dock = DockStyle.Fill;
                                    this._IC.ParentSingleModule.pnlMidBottom.Visible = true;
                                    this._IC.ParentSingleModule.spltrMiddle.Visible = true;

                                    this._IC.TransProcessingInfo.Focus();
                                    this.currentOptionControl = this._IC.TransProcessingInfo;

                                    // This panel is attached with its own validating handler,
                                    // TranProcInfoCtl_Validating.
                                    IFloatControl f1 = this._IC.DockExtender.Attach(this._IC.TransProcessingInfo, this._IC.TransProcessingInfo.pnlHandle, this._IC.ParentSingleModule.spltrMiddle, this._IC.TransProcessingInfo.lblFloat, this._IC.TransProcessingInfo.TranProcInfoCtl_Validating, this._IC, "Transaction Processing Info");

                                    if (f1 != null)
                                        f1.Docking += this.TransProcessingInfo_Docking;
                                }
                            }
                            else
                            {
                                // With nothing current, the same initialize, assign and load
                                // sequence runs, and the control is then added and attached.
                                this.TransProcInfoInitialIization();
                                this._IC.TransProcessingInfo.IC = this._IC;
                                this._IC.ParentSingleModule.pnlMidBottom.Height = this._IC.TransProcessingInfo.Height;
                                this._IC.TransProcessingInfo.ModNo = this._IC.ModuleSelection.SelectedModNo;
                                this._IC.TransProcessingInfo.TxnNo = this._IC.SingleModule.CurrentTxnNo;
                                this._IC.TransProcessingInfo.LoadTrans();
                                this._IC.ParentSingleModule.pnlMidBottom.Controls.Add(this._IC.TransProcessingInfo);
                                this._IC.TransProcessingInfo.Visible = true;
                                this._IC.TransProcessingInfo.Dock = DockStyle.Fill;
                                this._IC.ParentSingleModule.pnlMidBottom.Visible = true;
                                this._IC.ParentSingleModule.spltrMiddle.Visible = true;
                                this._IC.TransProcessingInfo.Focus();
                                this.currentOptionControl = this._IC.TransProcessingInfo;

                                IFloatControl f1 = this._IC.DockExtender.Attach(this._IC.TransProcessingInfo, this._IC.TransProcessingInfo.pnlHandle, this._IC.ParentSingleModule.spltrMiddle, this._IC.TransProcessingInfo.lblFloat, this._IC.TransProcessingInfo.TranProcInfoCtl_Validating, this._IC, "Transaction Processing Info");

                                if (f1 != null)
                                    f1.Docking += this.TransProcessingInfo_Docking;
                            }
                            break;
                    }
                    #endregion
                    // This ends group 1, so transaction options never reach the account-analysis
                    // cases.
                    break;

                // Account Analysis button group case
                case 2:
                    switch (selectedOption.ToUpper())
                    {
                        // Day Counter opens a separate window owned by the main form instead of a
                        // panel. The form is kept in _ind.DayCounterForm and reused on later
                        // clicks.
                        case "DAY COUNTER":
                            #region DayCounter

                            // A form is created only when none is stored. dcf_Disposed is
                            // subscribed at creation so this form hears when the window goes away.
                            if (this._ind.DayCounterForm == null)
                            {
                                var form = new DayCounterFrm();
                                form.Disposed += this.dcf_Disposed;
                                // The form is shown with the main form as owner before the
                                // reference is stored.
                                form.Show(this._IC.MainFrm);
                                this._ind.DayCounterForm = form;
                            }

                            // On every click the window is centred on the main form. For example,
                            // a main form at Left 100 and Width 800 with a 300-wide counter gives
                            // X = 100 + 400 - 150 = 350, and Y is worked out the same way from Top
                            // and Height.
                            this._ind.DayCounterForm.Location = new Point(this._IC.MainFrm.Left + this._IC.MainFrm.Width / 2 - this._ind.DayCounterForm.Width / 2, this._IC.MainFrm.Top + this._IC.MainFrm.Height / 2 - this._ind.DayCounterForm.Height / 2);
                            this._ind.DayCounterForm.Focus();
                            #endregion
                            break;

                        // Reports needs selected transcripts. A click is ignored when the report
                        // selection is already the current option.
                        case "REPORTS":
                            #region Report Selection

                            if ((this._IC.SingleModule.SelectedTranscripts == null) || this._IC.SingleModule.SelectedTranscripts.Count == 0)
                            {
                                return;
                            }

                            // Equals against the shared ReportSelection instance catches a repeat
                            // click while the panel is docked and current.
                            if ((this.currentOptionControl != null) && this.currentOptionControl.Equals(this._IC.ReportSelection))
                            {
                                return;
                            }

                            // The report list depends on what the upper panel holds. With Quick
                            // Calc on top it lists quick-calc reports, otherwise single-module
                            // analysis reports. CalcType must be set before InitializeReportList.
                            if ((this.currentMidTopCtrl is QuickCalcCtrl))
                            {
                                // Initialization and the list rebuild run before the docked check,
                                // so a floating report panel still has its list refreshed even
                                // though it is not re-added below.
                                this.ReportSelectionInitialization();
                                this._IC.ReportSelection.CalcType = CalcTypes.QuickCalc;
                                this._IC.ReportSelection.InitializeReportList();
                            }
                            else
                            {
                                this.ReportSelectionInitialization();
                                this._IC.ReportSelection.CalcType = CalcTypes.SingleModAnal;
                                this._IC.ReportSelection.InitializeReportList();
                            }

                            // With a current option, a docked editor is disposed and the report
                            // panel is swapped in, unless it is a report panel already or is
                            // floating.
                            if ((this.currentOptionControl != null))
                            {
                                if (this.currentOptionControl is ModuleEditCtrl && !this.IsControlFloating(this._IC.ModuleEdit) && this._IC.ModuleEdit != null)
                                {
                                    this._IC.ModuleEdit.Dispose();
                                    this._IC.ModuleEdit = null;
                                }

                                // The test is by type (ReportSelectionCtrl) rather than by
                                // instance, and a floating report panel is never pulled back into
                                // the lower panel here.
                                if (!(this.currentOptionControl is ReportSelectionCtrl) && !this.IsControlFloating(this._IC.ReportSelection))
                                {
                                    this._IC.ParentSingleModule.pnlMidBottom.Controls.Remove(this.currentOptionControl);
                                    this._IC.ParentSingleModule.pnlMidBottom.Visible = false;
                                    this._IC.ParentSingleModule.spltrMiddle.Visible = false;
                                    this._IC.ReportSelection.Visible = true;
                                    this._IC.ReportSelection.Dock = DockStyle.Fill;
                                    this._IC.ParentSingleModule.pnlMidBottom.Height = this._IC.ReportSelection.Height;
                                    this._IC.ParentSingleModule.pnlMidBottom.Controls.Add(this._IC.ReportSelection);
                                    this._IC.ParentSingleModule.pnlMidBottom.Visible = true;
                                    this._IC.ParentSingleModule.spltrMiddle.Visible = true;

                                    this._IC.ReportSelection.Focus();
                                    this.currentOptionControl = this._IC.ReportSelection;

                                    // The report panel is attached on each swap, and no
                                    // Floaters.Find check is made first.
                                    IFloatControl f5 = this._IC.DockExtender.Attach(this._IC.ReportSelection, this._IC.ReportSelection.pnlHandle, this._IC.ParentSingleModule.spltrMiddle, this._IC.ReportSelection.lblFloat, null, this._IC, "Report Selection");
                                    if (f5 != null)
                                        f5.Docking += this.ReportSelection_Docking;
                                }
                            }
                            else
                            {
                                // With nothing current, the report panel is added and attached
                                // straight away.
                                this._IC.ParentSingleModule.pnlMidBottom.Height = this._IC.ReportSelection.Height;
                                this._IC.ParentSingleModule.pnlMidBottom.Controls.Add(this._IC.ReportSelection);
                                this._IC.ParentSingleModule.pnlMidBottom.Visible = true;
                                this._IC.ParentSingleModule.spltrMiddle.Visible = true;
                                this._IC.ReportSelection.Visible = true;
                                this._IC.ReportSelection.Dock = DockStyle.Fill;

                                this._IC.ReportSelection.Focus();
                                this.currentOptionControl = this._IC.ReportSelection;

                                IFloatControl f5 = this._IC.DockExtender.Attach(this._IC.ReportSelection, this._IC.ReportSelection.pnlHandle, this._IC.ParentSingleModule.spltrMiddle, this._IC.ReportSelection.lblFloat, null, this._IC, "Report Selection");
                                if (f5 != null)
                                    f5.Docking += this.ReportSelection_Docking;
                            }

                            break;
                        #endregion

                        // Quick Factor rebuilds its control whenever the shared one is missing or
                        // disposed, then swaps it in and sets the interest number and the QF
                        // state.
                        case "QUICK FACTOR":
                            #region Quick Factor

                            if (this.currentOptionControl != null)
                            {
                                if (this.currentOptionControl is ModuleEditCtrl && !this.IsControlFloating(this._IC.ModuleEdit) && this._IC.ModuleEdit != null)
                                {
                                    this._IC.ModuleEdit.Dispose();
                                    this._IC.ModuleEdit = null;
                                }

                                // QuickFactorInit runs only when the control is null or disposed,
                                // so an existing control keeps its contents across clicks.
                                if ((this._IC.QuickFactor == null) || this._IC.QuickFactor.IsDisposed)
                                {
                                    this.QuickFactorInit();
                                }

                                // The swap is skipped when the quick-factor panel is already
                                // current or floating.
                                if (!this.currentOptionControl.Equals(this._IC.QuickFactor) && !this.IsControlFloating(this._IC.QuickFactor))
                                {
                                    this._IC.ParentSingleModule.pnlMidBottom.Controls.Remove(this.currentOptionControl);
                                    this._IC.ParentSingleModule.pnlMidBottom.Visible = false;
                                    this._IC.ParentSingleModule.spltrMiddle.Visible = false;
                                    this._IC.QuickFactor.Dock = DockStyle.Fill;
                                    this._IC.ParentSingleModule.pnlMidBottom.Height = new QuckFactorCtrl().Height;
                                    this._IC.ParentSingleModule.pnlMidBottom.Controls.Add(this._IC.QuickFactor);
                                    this._IC.ParentSingleModule.pnlMidBottom.Visible = true;
                                    this._IC.ParentSingleModule.spltrMiddle.Visible = true;
                                    this._IC.QuickFactor.Visible = true;
                                    this._IC.QuickFactor.Focus();
                                    // IntNo comes from the module row of the selected module, so
                                    // FindByModNo must find that module.
                                    this._IC.QuickFactor.IntNo = this._IC.DMIModule.Module.FindByModNo(this._IC.ModuleSelection.SelectedModNo).IntNo;

                                    // When _ind.Features contains 102 or 104, QFState is replaced
                                    // with a new instance before SetQFState. Otherwise an existing
                                    // QFState is applied again, and with none nothing is applied.
                                    if (this._ind.Features.Contains(102) || this._ind.Features.Contains(104))
                                    {
                                        this._IC.QFState = null;
                                        this._IC.QFState = new QFState();
                                        this.SetQFState();
                                    }
                                    else if ((this._IC.QFState != null))
                                        this.SetQFState();

                                    // The quick-factor panel becomes the current option only after
                                    // its state has been set.
                                    this.currentOptionControl = this._IC.QuickFactor;

                                    // The Floaters.Find guard attaches the quick-factor panel only
                                    // on its first display.
                                    if ((this._IC.DockExtender.Floaters.Find(this._IC.QuickFactor) == null))
                                    {
                                        IFloatControl f6 = this._IC.DockExtender.Attach(this._IC.QuickFactor, this._IC.QuickFactor.pnlHandle, this._IC.ParentSingleModule.spltrMiddle, this._IC.QuickFactor.lblFloat, null, this._IC, "Quick Factor");

                                        if (f6 != null) f6.Docking += this.QuickFactor_Docking;
                                    }
                                }
                            }
                            else
                            {
                                // With nothing current, the control is still created if missing or
                                // disposed, then added, loaded with IntNo and state, and attached.
                                if ((this._IC.QuickFactor == null) || this._IC.QuickFactor.IsDisposed)
                                {
                                    this.QuickFactorInit();
                                }

                                this._IC.ParentSingleModule.pnlMidBottom.Height = this._IC.QuickFactor.Height;
                                this._IC.QuickFactor.Dock = DockStyle.Fill;
                                this._IC.ParentSingleModule.pnlMidBottom.Height = new QuckFactorCtrl().Height;
                                this._IC.ParentSingleModule.pnlMidBottom.Controls.Add(this._IC.QuickFactor);
                                this._IC.ParentSingleModule.pnlMidBottom.Visible = true;
                                this._IC.ParentSingleModule.spltrMiddle.Visible = true;
                                this._IC.QuickFactor.Visible = true;
                                this._IC.QuickFactor.Focus();
                                this._IC.QuickFactor.IntNo = this._IC.DMIModule.Module.FindByModNo(this._IC.ModuleSelection.SelectedModNo).IntNo;

                                // The same feature test as the other path decides whether a new
                                // QFState is built.
                                if (this._ind.Features.Contains(102) || this._ind.Features.Contains(104))
                                {
                                    this._IC.QFState = null;
                                    this._IC.QFState = new QFState();
                                    this.SetQFState();
                                }
                                else if ((this._IC.QFState != null))
                                    this.SetQFState();

                                this.currentOptionControl = this._IC.QuickFactor;

                                if ((this._IC.DockExtender.Floaters.Find(this._IC.QuickFactor) == null))
                                {
                                    IFloatControl f6 = this._IC.DockExtender.Attach(this._IC.QuickFactor, this._IC.QuickFactor.pnlHandle, this._IC.ParentSingleModule.spltrMiddle, this._IC.QuickFactor.lblFloat, null, this._IC, "Quick Factor");

                                    if (f6 != null) f6.Docking += this.QuickFactor_Docking;
                                }
                            }

                            break;
                        #endregion

                        // Quick Calcs replaces the upper panel rather than the lower one. The
                        // lower area is cleared, and quick-calc mode becomes visible to other
                        // branches through currentMidTopCtrl.
                        case "QUICK CALCS":
                            #region Quick Calcs

                            // If no upper control has been recorded yet, the first control in
                            // pnlMidTop is taken as the current one, so it can be removed below.
                            if (this.currentMidTopCtrl == null)
                            {
                                this.currentMidTopCtrl = (UserControl)this._IC.ParentSingleModule.pnlMidTop.Controls[0];
                            }

                            // A repeat click while Quick Calc is already on top does nothing.
                            if ((this.currentMidTopCtrl is QuickCalcCtrl))
                            {
                                break;
                            }

                            // Unsaved module changes must be settled before the module view is
                            // replaced. Yes saves, No discards through the cancel button handler,
                            // and Cancel or closing the box keeps the module view.
                            if (this._IC.SingleModule.DataChanged)
                            {
                                var r = DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm, "Changes exist for " + this._IC.SingleModule.ButtonText.Trim() + ".  Save changes?", "Unsaved Module Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);

                                if (r == DialogResult.Yes)
                                {
                                    // The save handler is called directly. If DataChanged is still
                                    // true afterwards, the save did not take, so the module view
                                    // keeps focus and Quick Calc is not opened.
                                    this._IC.SingleModule.btnTransSave_Click(null, null);
                                    if (this._IC.SingleModule.DataChanged)
                                    {
                                        this._IC.SingleModule.Focus();
                                        return; // Don't open Quick Calc
                                    }
                                }
                                else if (r == DialogResult.No)
                                {
                                    // Choosing No runs the module's cancel handler, which discards
                                    // the edits before Quick Calc takes over.
                                    this._IC.SingleModule.btnTransCancel_Click(null, null);
                                }
                                else
                                {
                                    this._IC.SingleModule.Focus();
                                    return; // Don't open Quick Calc
                                }
                            }

                            // The quick-calc dataset is created on first use and kept in _IC for
                            // later clicks.
                            if ((this._IC.DMIQuickCalc == null))
                            {
                                this._IC.DMIQuickCalc = new dsQuickCalc();
                            }

                            // The current upper control is removed, and the lower area is hidden,
                            // before the quick-calc control is built.
                            this._IC.ParentSingleModule.pnlMidTop.Controls.Remove(this.currentMidTopCtrl);
                            this._IC.ParentSingleModule.pnlMidBottom.Visible = false;
                            this._IC.ParentSingleModule.spltrMiddle.Visible = false;

                            // After initialization, the quick-calc control is given the selected
                            // module, IC, a false Processed flag, the available run methods, the
                            // module's transaction filter and _moduleLastRunSet as its current QC
                            // number.
                            this.QuickCalcInitialization();
                            this._IC.QuickCalc.SelectedModNo = this._IC.ModuleSelection.SelectedModNo;
                            this._IC.QuickCalc.IC = this._IC;
                            this._IC.QuickCalc.Processed = false;
                            this._IC.QuickCalc.RunMeths = this._ind.AvailableRunMeths;
                            this._IC.QuickCalc.TranFilter = this._IC.SingleModule.TranFilter;
                            this._IC.QuickCalc.CurrentQCNo = this._moduleLastRunSet;

                            // The upper panel takes the quick-calc control's height before the
                            // control is added and filled.
                            this._IC.ParentSingleModule.pnlMidTop.Height = this._IC.QuickCalc.Height;
                            this._IC.ParentSingleModule.pnlMidTop.Controls.Add(this._IC.QuickCalc);
                            this._IC.QuickCalc.Visible = true;
                            this._IC.QuickCalc.Dock = DockStyle.Fill;
                            // From this point the transaction-group guard at the top of the method
                            // ignores transaction clicks.
                            this.currentMidTopCtrl = this._IC.QuickCalc;

                            // Any docked option panel is removed and currentOptionControl cleared,
                            // so later clicks start from an empty lower area. Floating panels are
                            // not in pnlMidBottom and stay as they are.
                            if (this._IC.ParentSingleModule.pnlMidBottom.Controls.Count > 0)
                            {
                                if (this.currentOptionControl != null)
                                {
                                    this._IC.ParentSingleModule.pnlMidBottom.Controls.Remove(this.currentOptionControl);
                                    this.currentOptionControl = null;
                                }
                            }

                            this._IC.QuickCalc.SetMiddle();
                            // Setting QuickCalcDisable on the module options is the last setup
                            // step before focus moves to the quick-calc control.
                            this._IC.ModuleOptions.QuickCalcDisable = true;
                            this._IC.QuickCalc.Focus();

                            // A floating report panel is not removed above, so its calc type is
                            // switched to QuickCalc and its list rebuilt to match the new upper
                            // panel.
                            if (this.IsControlFloating(this._IC.ReportSelection))
                            {
                                this._IC.ReportSelection.CalcType = CalcTypes.QuickCalc;
                                this._IC.ReportSelection.InitializeReportList();
                            }
                            break;
                        #endregion

                        // Processing Codes follows the two-path swap. ProcessingCodeInitialization
                        // runs on every display, before the control's height is read.
                        case "PROCESSING CODES":
                            #region Processing Codes

                            if (this.currentOptionControl != null)
                            {
                                if (this.currentOptionControl is ModuleEditCtrl && !this.IsControlFloating(this._IC.ModuleEdit) && this._IC.ModuleEdit != null)
                                {
                                    this._IC.ModuleEdit.Dispose();
                                    this._IC.ModuleEdit = null;
                                }

                                // The swap is skipped when the processing-codes panel is already
                                // current or floating.
                                if (!this.currentOptionControl.Equals(this._IC.ProcessingCodes) && !this.IsControlFloating(this._IC.ProcessingCodes))
                                {
                                    this._IC.ParentSingleModule.pnlMidBottom.Controls.Remove(this.currentOptionControl);
                                    this._IC.ParentSingleModule.pnlMidBottom.Visible = false;
                                    this._IC.ParentSingleModule.spltrMiddle.Visible = false;
                                    // The control is initialized after the old option is removed
                                    // and before its height is used for the panel.
                                    this.ProcessingCodeInitialization();
                                    this._IC.ParentSingleModule.pnlMidBottom.Height = this._IC.ProcessingCodes.Height;
                                    this._IC.ParentSingleModule.pnlMidBottom.Controls.Add(this._IC.ProcessingCodes);
                                    this._IC.ParentSingleModule.pnlMidBottom.Visible = true;
                                    this._IC.ParentSingleModule.spltrMiddle.Visible = true;
                                    this._IC.ProcessingCodes.Dock = DockStyle.Fill;
                                    this._IC.ProcessingCodes.Focus();
                                    this.currentOptionControl = this._IC.ProcessingCodes;

                                    // Processing codes use pnlhandle as the drag handle and pass
                                    // no validating handler.
                                    IFloatControl f7 = this._IC.DockExtender.Attach(this._IC.ProcessingCodes, this._IC.ProcessingCodes.pnlhandle, this._IC.ParentSingleModule.spltrMiddle, this._IC.ProcessingCodes.lblFloat, null, this._IC, "Processing Codes");
                                    if (f7 != null)
                                        f7.Docking += this.ProcessingCodes_Docking;
                                }
                            }
                            else
                            {
                                // With nothing current, the control is initialized, added, shown
                                // and attached.
                                this.ProcessingCodeInitialization();
                                this._IC.ParentSingleModule.pnlMidBottom.Height = this._IC.ProcessingCodes.Height;
                                this._IC.ParentSingleModule.pnlMidBottom.Controls.Add(this._IC.ProcessingCodes);
                                this._IC.ParentSingleModule.pnlMidBottom.Visible = true;
                                this._IC.ParentSingleModule.spltrMiddle.Visible = true;
                                this._IC.ProcessingCodes.Dock = DockStyle.Fill;
                                this._IC.ProcessingCodes.Focus();
                                this.currentOptionControl = this._IC.ProcessingCodes;

                                IFloatControl f7 = this._IC.DockExtender.Attach(this._IC.ProcessingCodes, this._IC.ProcessingCodes.pnlhandle, this._IC.ParentSingleModule.spltrMiddle, this._IC.ProcessingCodes.lblFloat, null, this._IC, "Processing Codes");
                                if (f7 != null)
                                    f7.Docking += this.ProcessingCodes_Docking;
                            }
                            #endregion
                            break;

                        // Account Analysis needs a non-empty module list and, like Quick Calcs,
                        // asks the user to settle unsaved module changes first.
                        case "ACCOUNT ANALYSIS":
                            if (this._IC.ModuleSelection.ModuleList.Rows.Count == 0)
                                return;

                            // Yes saves and aborts if changes remain, No discards through the
                            // cancel handler, and any other answer returns focus to the module
                            // view without opening the analysis.
                            if (this._IC.SingleModule.DataChanged)
                            {
                                var r = DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm, "Changes exist for " + this._IC.SingleModule.ButtonText.Trim() + ".  Save changes?", "Unsaved Module Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);

                                if (r == DialogResult.Yes)
                                {
                                    this._IC.SingleModule.btnTransSave_Click(null, null);
                                    if (this._IC.SingleModule.DataChanged)
                                    {
                                        this._IC.SingleModule.Focus();
                                        return;
                                    }
                                }
                                else if (r == DialogResult.No)
                                {
                                    this._IC.SingleModule.btnTransCancel_Click(null, null);
                                }
                                else
                                {
                                    this._IC.SingleModule.Focus();
                                    return;
                                }
                            }

                            // A docked editor is disposed, then the analysis panel is swapped in
                            // unless it is already current or floating.
                            if (this.currentOptionControl != null)
                            {
                                if (this.currentOptionControl is ModuleEditCtrl && !this.IsControlFloating(this._IC.ModuleEdit) && this._IC.ModuleEdit != null)
                                {
                                    this._IC.ModuleEdit.Dispose();
                                    this._IC.ModuleEdit = null;
                                }

                                // The swap is skipped when the analysis panel is already current
                                // or floating.
                                if (!this.currentOptionControl.Equals(this._IC.AccountAnalysis) && !this.IsControlFloating(this._IC.AccountAnalysis))
                                {
                                    this._IC.ParentSingleModule.pnlMidBottom.Controls.Remove(this.currentOptionControl);
                                    this._IC.ParentSingleModule.pnlMidBottom.Visible = false;
                                    this._IC.ParentSingleModule.spltrMiddle.Visible = false;

                                    // Initialization comes before the load, and both come before
                                    // the control's height is read to size the panel.
                                    this.AccountAnalysisInitializaion();
                                    this.AccountAnalysysLoad();

                                    this._IC.AccountAnalysis.Dock = DockStyle.Fill;
                                    this._IC.ParentSingleModule.pnlMidBottom.Height = this._IC.AccountAnalysis.Height;
                                    this._IC.ParentSingleModule.pnlMidBottom.Controls.Add(this._IC.AccountAnalysis);
                                    this._IC.ParentSingleModule.pnlMidBottom.Visible = true;
                                    this._IC.ParentSingleModule.spltrMiddle.Visible = true;

                                    this.currentOptionControl = this._IC.AccountAnalysis;
                                    this._IC.AccountAnalysis.Focus();

                                    // The analysis panel uses pnlHead as its drag handle and
                                    // passes AccountAnalysisCtrl_Validating, so it takes part in
                                    // validation when floating.
                                    IFloatControl f3 = this._IC.DockExtender.Attach(this._IC.AccountAnalysis, this._IC.AccountAnalysis.pnlHead, this._IC.ParentSingleModule.spltrMiddle, this._IC.AccountAnalysis.lblFloat, this._IC.AccountAnalysis.AccountAnalysisCtrl_Validating, this._IC, "Account Analysis");

                                    if (f3 != null)
                                        f3.Docking += this.AccountAnalysis_Docking;
                                }
                            }
                            else
                            {
                                // With nothing current, the same initialize and load sequence runs
                                // before the control is added and attached.
                                this.AccountAnalysisInitializaion();
                                this.AccountAnalysysLoad();
                                this._IC.ParentSingleModule.pnlMidBottom.Height = this._IC.AccountAnalysis.Height;
                                this._IC.ParentSingleModule.pnlMidBottom.Controls.Add(this._IC.AccountAnalysis);
                                this._IC.AccountAnalysis.Dock = DockStyle.Fill;
                                this._IC.ParentSingleModule.pnlMidBottom.Visible = true;
                                this._IC.ParentSingleModule.spltrMiddle.Visible = true;

                                this.currentOptionControl = this._IC.AccountAnalysis;
                                this._IC.AccountAnalysis.Focus();

                                IFloatControl f3 = this._IC.DockExtender.Attach(this._IC.AccountAnalysis, this._IC.AccountAnalysis.pnlHead, this._IC.ParentSingleModule.spltrMiddle, this._IC.AccountAnalysis.lblFloat, this._IC.AccountAnalysis.AccountAnalysisCtrl_Validating, this._IC, "Account Analysis");

                                if (f3 != null)
                                    f3.Docking += this.AccountAnalysis_Docking;
                            }

                            break;
                    }
                    // This ends group 2, the last group handled, so the method returns here.
                    break;
            }
        }
        #endregion
    }
}
