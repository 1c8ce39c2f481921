/*
 * Builds and wires the single-module transcript screen inside the main form's right panel and
 * handles events from the option panels attached to it. SingleModuleInitialization creates a
 * parent control, takes its options, transaction grid and module selection children, and creates
 * the exclude, comments, cross-reference, advanced and SOL option panels, subscribing this form's
 * handlers to each. SingleModuleLoad then fills these controls with data through ControlDataUtils.
 * Each option panel shares the same pattern: a float/dock toggle, a Close handler that detaches it
 * from the parent's middle-bottom panel or its floater, and a TranChange handler that recomputes
 * the shared DataChanged flag. The SOL panel can swap in a custom profile control that runs its
 * own computation and locks the rest of the screen until it closes.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using dmiZip;
using TypedDataSets;
using ReportingUtils;
using AutoUpdate;
using System.ServiceModel;

namespace InterestNet
{
    public sealed partial class FormNav
    {
        /// <summary>
        /// Must run before SingleModuleLoad, which reads every control assigned to _IC here. The
        /// parent is added to pnlRight hidden and docked to fill, so a later step only has to make
        /// it visible.
        /// </summary>
        private void SingleModuleInitialization()
        {
            _IC.ParentSingleModule = null;
            _IC.ParentSingleModule = new SingleModuleParent();
            _IC.ParentSingleModule.Closing += ParentSingleModule_Closing;
            _IC.ParentSingleModule.sizeControl += ParentSingleModule_sizeControl;
            _IC.ParentSingleModule.Location = new Point(0, 0);
            _IC.ParentSingleModule.Dock = DockStyle.Fill;
            _IC.ParentSingleModule.Visible = false;
            _IC.MainFrm.pnlRight.Controls.Add(_IC.ParentSingleModule);

            _IC.ModuleOptions = null;
            // The options, grid and selection controls are children of the parent control, so they
            // are taken from it rather than created; replacing the parent later replaces all
            // three.
            _IC.ModuleOptions = _IC.ParentSingleModule.ModOptions;
            _IC.ModuleOptions.Clicked += ModuleOptions_Clicked;
            _IC.ModuleOptions.Validate();

            _IC.SingleModule = null;
            _IC.SingleModule = _IC.ParentSingleModule.TransGridCtrl;
            // The grid's events route saving, cancelling, change checks and run settings back to
            // this form, so the grid itself does not touch the data sets directly.
            _IC.SingleModule.Clcked += SingleModule_Clicked;
            _IC.SingleModule.Process += SingleModule_Process;
            _IC.SingleModule.SyncControls += SingleModule_SyncControls;
            _IC.SingleModule.UpdateExclControl += SingleModule_UpdateExclControl;
            _IC.SingleModule.SaveTranscriptChanges += TransactionSaveButtonPressed;
            _IC.SingleModule.CancelTranscriptChanges += SingleModule_CancelTranscriptChanges;
            _IC.SingleModule.CheckForChanges += SingleModule_CheckForChanges;
            _IC.SingleModule.SaveRunToAndRunMeth += SingleModule_SaveRunToAndRunMeth;
            _IC.SingleModule.CancelNewMod += SingleModule_CancelNewMod;
            _IC.SingleModule.clearTransOption += SingleModule_clearTransOption;
            _IC.SingleModule.checklcu += checklcu;
            // The grid receives the same static data object the rest of the form uses, not a copy
            // made here.
            _IC.SingleModule.StaticINData = _ind.StaticINData;

            _IC.ModuleSelection = null;
            _IC.ModuleSelection = _IC.ParentSingleModule.ModSelection;
            // LoadControl is given the shared context and parent before any handler is attached,
            // so events raised while it loads reach no handler of this form.
            _IC.ModuleSelection.LoadControl(_IC, _IC.ParentSingleModule);
            _IC.ModuleSelection.GridClick += ModuleSelection_Click;
            _IC.ModuleSelection.FilterMods += FilterModules_Refresh;
            _IC.ModuleSelection.CheckForChanges += ModuleSelection_CheckForChanges;
            _IC.ModuleSelection.SaveChanges += ModuleSelection_SaveChanges;
            _IC.ModuleSelection.SaveCurrMod += ModuleSelection_UpdateLastMod;
            _IC.ModuleSelection.checkModTxnError += ModuleSelection_checkModTxnError;
            _IC.ModuleSelection.verifyModuleChanges += ModuleSelection_verifyModuleChanges;
            _IC.ModuleSelection.editTaxPayer += ModuleSelection_editTaxPayer;
            // IND is assigned before GetFirstRow, and ButtonText is read only after GetFirstRow
            // returns, so the grid receives the selection control's value as it stands after that
            // call.
            _IC.ModuleSelection.IND = _ind;
            _IC.ModuleSelection.GetFirstRow();
            _IC.SingleModule.ButtonText = _IC.ModuleSelection.ButtonText;


            // The option panels below are created standalone and are not added to any container
            // here; the Close handlers and the custom-profile code add or remove them from
            // pnlMidBottom as needed.
            _IC.TransExclude = null;
            _IC.TransExclude = new TransExcludeCtrl();
            _IC.TransExclude.Excluded += TransExclude_Excluded;
            _IC.TransExclude.Close += TransExclude_Close;
            _IC.TransExclude.TranChange += TransExclude_TranChange;
            _IC.TransExclude.floatdock += TransExclude_floatdock;

            _IC.TransComments = null;
            _IC.TransComments = new TransCommentsCtrl();
            _IC.TransComments.Close += TransComments_Close;
            _IC.TransComments.TranChange += TransComments_TranChange;
            _IC.TransComments.floatdock += TransComments_floatdock;

            _IC.TransXRef = null;
            _IC.TransXRef = new TransXRefCtrl();
            _IC.TransXRef.Close += TransXRef_Close;
            _IC.TransXRef.TranChange += TransXRef_TranChange;
            _IC.TransXRef.floatdock += TransXRef_floatdock;

            _IC.TransAdvanced = null;
            _IC.TransAdvanced = new TransAdvancedCtrl();
            _IC.TransAdvanced.Close += TransAdvanced_Close;
            _IC.TransAdvanced.TranChange += TransAdvanced_TranChange;
            _IC.TransAdvanced.floatdock += TransAdvanced_floatdock;
            _IC.TransSOL = null;
            _IC.TransSOL = new TransSOLCtrl();
            _IC.TransSOL.Close += TransSOL_Close;
            _IC.TransSOL.TranChange += TransSOL_TranChange;
            _IC.TransSOL.customProfile += TransSOL_customProfile;
            _IC.TransSOL.enableDisablePayRefund += TransSOL_enableDisablePayRefund;
            _IC.TransSOL.allowCustomProfile += TransSOL_allowCustomProfile;
            _IC.TransSOL.floatdock += TransSOL_floatdock;

            // Resets the last-run-set marker and drops any processing info left from an earlier
            // session, so a reinitialized screen starts without stale run state.
            _moduleLastRunSet = 0;
            if (_IC.TransProcessingInfo != null)
            {
                _IC.TransProcessingInfo = null;
            }
        }

        /// <summary>
        /// Returns true when the caller may go on (no unsaved data, or the user saved or discarded
        /// it) and false when the user cancelled or saving failed. Transcript changes are checked
        /// first; Quick Calc run set changes are only asked about when the transcript has none, so
        /// at most one prompt appears per call.
        /// </summary>
        private bool ModuleSelection_verifyModuleChanges()
        {
            if (_IC.SingleModule.DataChanged)
            {
                DialogResult dlgResult = DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "Unsaved Transcript exists.  Save?",
                        "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dlgResult == DialogResult.Yes)
                {
                    // Pending edits are pushed into the module data set before testing or
                    // discarding, so the test and the cancel both see the latest grid values.
                    UpdateDMIModuleDataSet();
                    // A true result from TranscriptDataTest means the data is not valid to save;
                    // the method returns false and leaves DataChanged set, so the user stays on
                    // the unsaved transcript.
                    bool cancel = TranscriptDataTest(_IC.SingleModule.SelectedModule);
                    if (cancel)
                    {
                        return false;
                    }

                    // DataChanged is cleared only after the save call returns, so a later check
                    // does not prompt again for the same edits.
                    SingleModule_SaveTranscriptChanges();
                    _IC.SingleModule.DataChanged = false;
                    return true;
                }
                else if (dlgResult == DialogResult.No)
                {
                    UpdateDMIModuleDataSet();
                    SingleModule_CancelTranscriptChanges();
                    _IC.SingleModule.DataChanged = false;
                    return true;
                }
                else
                {
                    // Cancel on the dialog keeps the data unsaved and tells the caller not to
                    // proceed.
                    return false;
                }
            }
            else if (_IC.QuickCalc != null && _IC.QuickCalc.SaveEnabled)
            {
                // Reached only when the transcript grid reports no changes and a Quick Calc
                // control exists with its save enabled.
                DialogResult dlgResult = DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "Unsaved Quick Calcs run set data exists.  Save?",
                        "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dlgResult == DialogResult.Yes)
                {
                    // UpdateBaseTbls returning false aborts with false before SaveEnabled is
                    // cleared, so the unsaved state remains visible.
                    bool success = _IC.QuickCalc.UpdateBaseTbls();
                    if (!success)
                    {
                        return false;
                    }
                    // SaveEnabled is cleared before QuickCalc_SaveRunSet runs, then the run set is
                    // saved.
                    _IC.QuickCalc.SaveEnabled = false;
                    QuickCalc_SaveRunSet();
                    return true;
                }
                else if (dlgResult == DialogResult.No)
                {
                    // Discarding mirrors the save path: changes are cancelled and the save flag
                    // cleared, then the caller may proceed.
                    QuickCalc_CancelChanges();
                    _IC.QuickCalc.SaveEnabled = false;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        #region TransExclude
        /// <summary>
        /// Forwards the exclusion value together with the module and transaction numbers held by
        /// the exclude panel, so the grid updates the row the panel is showing.
        /// </summary>
        private void TransExclude_Excluded(int Excluded)
        {
            _IC.SingleModule.UpdateExclude(_IC.TransExclude.ModNo, _IC.TransExclude.TxnNo, Excluded);
        }
        /// <summary>
        /// Returns 1 only when the panel was docked and its floater was asked to float; a floating
        /// panel gets a plain double-click call and returns 0, and a panel with no registered
        /// floater also returns 0.
        /// </summary>
        private int TransExclude_floatdock()
        {
            ControlFloater cf;
            if (IsControlFloating(_IC.TransExclude)==true)
            {
                cf = (ControlFloater)_IC.DockExtender.Floaters.Find(_IC.TransExclude);
                if (cf != null)
                {
                    cf.Handle_DoubleClick(null, null);
                }
                return 0;
            }
            else
            {
                // The "FloatIt" string passed as the sender is the only thing that separates this
                // call from the one in the floating branch above.
                ControlFloater cF = (ControlFloater)_IC.DockExtender.Floaters.Find(_IC.TransExclude);

                if (cF != null)
                {
                    cF.Handle_DoubleClick("FloatIt", null);
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Detaches the panel whichever way it is shown: if it is the control hosted in
        /// pnlMidBottom, it is removed and the panel and splitter hidden; if it has a floater, that
        /// floater is reset to not floating, hidden and unstuck.
        /// </summary>
        private void TransExclude_Close()
        {
            // The type check stops this handler from removing a different option panel that
            // currently occupies pnlMidBottom, and the disposed check avoids touching a control
            // that no longer exists.
            if (currentOptionControl is TransExcludeCtrl && !currentOptionControl.IsDisposed)
            {
                _IC.ParentSingleModule.pnlMidBottom.Controls.Remove(currentOptionControl);
                _IC.ParentSingleModule.pnlMidBottom.Visible = false;
                _IC.ParentSingleModule.spltrMiddle.Visible = false;
                currentOptionControl = null;
            }

            ControlFloater cf = (ControlFloater)_IC.DockExtender.Floaters.Find(_IC.TransExclude);
            if (cf != null)
            {
                cf.IsFloating = false;
                cf.IsFloatDocked = false;
                cf.Hide(true);
                cf.StickerHandle = IntPtr.Zero;
                // Sets the dock button text to a fixed character, the same one every Close handler
                // in this file uses.
                cf.DockState.DocButton.Text = Convert.ToChar(228).ToString();
            }
            // Focus returns to the transaction grid whether or not anything was detached.
            _IC.SingleModule.FocusTranGrid();
        }

        /// <summary>
        /// Recomputes DataChanged from the actual data rather than setting it true, so an edit that
        /// restores the original values clears the flag again.
        /// </summary>
        private void TransExclude_TranChange()
        {
            bool DataChanges = SingleModule_CheckForChanges(true);
            _IC.SingleModule.DataChanged = DataChanges;
        }
        #endregion TransExclude

        #region TransSOL
        /// <summary>
        /// Same float/dock toggle as TransExclude_floatdock, applied to the SOL panel: 1 when asked
        /// to float, 0 otherwise.
        /// </summary>
        private int TransSOL_floatdock()
        {
            ControlFloater cf;
            if (IsControlFloating(_IC.TransSOL) == true)
            {
                cf = (ControlFloater)_IC.DockExtender.Floaters.Find(_IC.TransSOL);
                if (cf != null)
                {
                    cf.Handle_DoubleClick(null, null);
                }
                return 0;
            }
            else
            {
                ControlFloater cF = (ControlFloater)_IC.DockExtender.Floaters.Find(_IC.TransSOL);

                if (cF != null)
                {
                    cF.Handle_DoubleClick("FloatIt", null);
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Same detach sequence as TransExclude_Close; only the type check and the floater looked
        /// up differ.
        /// </summary>
        private void TransSOL_Close()
        {
            if (currentOptionControl is TransSOLCtrl && !currentOptionControl.IsDisposed)
            {
                _IC.ParentSingleModule.pnlMidBottom.Controls.Remove(currentOptionControl);
                _IC.ParentSingleModule.pnlMidBottom.Visible = false;
                _IC.ParentSingleModule.spltrMiddle.Visible = false;
                currentOptionControl = null;
            }

            ControlFloater cf = (ControlFloater)_IC.DockExtender.Floaters.Find(_IC.TransSOL);
            if (cf != null)
            {
                cf.IsFloating = false;
                cf.IsFloatDocked = false;
                cf.Hide(true);
                cf.StickerHandle = IntPtr.Zero;
                cf.DockState.DocButton.Text = Convert.ToChar(228).ToString();
            }
            _IC.SingleModule.FocusTranGrid();
        }
        /// <summary>
        /// Previous results are cleared only when data really changed, and clearMulti is handed
        /// through unchanged to decide how much the grid clears.
        /// </summary>
        private void TransSOL_TranChange(bool clearMulti)
        {
            bool DataChanges = SingleModule_CheckForChanges(true);
            if (DataChanges)
            {
                _IC.SingleModule.ClearResults(clearMulti);
            }
            _IC.SingleModule.DataChanged = DataChanges;
        }
        /// <summary>
        /// Builds a fresh custom profile control for the given transaction and shows it in
        /// pnlMidBottom in place of the SOL panel. SOLCustomProfile_ClosePF is its counterpart and
        /// must run to restore the layout.
        /// </summary>
        private void TransSOL_customProfile(int ModNo, int TxnNo)
        {
            SOLCustomProfileInitialize();
            _IC.SOLCustomProfile.ModNo = ModNo;
            _IC.SOLCustomProfile.TxnNo = TxnNo;
            // Both rows are looked up by module and transaction number; either lookup can yield
            // null if that pair is not in its table.
            _IC.SOLCustomProfile.TransTableRow = _IC.SingleModule.SelectedTranscripts.FindByModNoTxnNo(ModNo, TxnNo);
            _IC.SOLCustomProfile.TranSOLRow = _IC.TransSOL.TransSOL.FindByModNoTxnNo(ModNo, TxnNo);
            _IC.SOLCustomProfile.IC = _IC;
            _IC.SOLCustomProfile.LoadControl();
            _IC.SOLCustomProfile.Visible = false;
            // A docked SOL panel occupies pnlMidBottom, so it is removed and hidden to free the
            // slot; a floating one lives outside it, so the bottom panel and splitter, which may
            // be hidden, are shown instead.
            if (!IsControlFloating(_IC.TransSOL))
            {
                _IC.ParentSingleModule.pnlMidBottom.Controls.Remove(_IC.TransSOL);
                _IC.TransSOL.Visible = false;
            }
            else
            {
                _IC.ParentSingleModule.pnlMidBottom.Visible = true;
                _IC.ParentSingleModule.spltrMiddle.Visible = true;
            }
            // The bottom panel takes the profile control's own height before the control is added
            // and docked to fill it.
            _IC.ParentSingleModule.pnlMidBottom.Height = _IC.SOLCustomProfile.Height;
            _IC.ParentSingleModule.pnlMidBottom.Controls.Add(_IC.SOLCustomProfile);
            _IC.SOLCustomProfile.Visible = true;
            _IC.SOLCustomProfile.Dock = DockStyle.Fill;
            // Disabling the top, middle-top and bottom panels leaves only the profile control
            // usable until ClosePF re-enables them.
            _IC.ParentSingleModule.pnlMidTop.Enabled = false;
            _IC.ParentSingleModule.pnlBottom.Enabled = false;
            _IC.ParentSingleModule.pnlTop.Enabled = false;
            _IC.SOLCustomProfile.Focus();
        }
        /// <summary>
        /// Returns true when the transaction's code is in either list, false for any other code or
        /// when no row matches the module and transaction pair. Example: code 610 matches the first
        /// list and returns true; code 840 is in neither and returns false.
        /// </summary>
        private bool TransSOL_enableDisablePayRefund(int modNo, int txnNo)
        {
            // determine if the pay refund button should be enabled
            TransData.TransTableRow currentTax = _IC.SingleModule.SelectedTranscripts.FindByModNoTxnNo(modNo, txnNo);
            if (currentTax != null)
            {
                if (InList(currentTax.Code, new int[] { 610, 620, 640, 650, 660, 670, 678, 680, 690, 694 }))
                {
                    return true;
                }
                else if (InList(currentTax.Code, new int[] { 700, 703, 706, 710, 716, 730, 736, 756, 790, 796, 800, 806 }))
                {
                    return true;
                }

                return false;
            }
            return false;
        }
        /// <summary>
        /// Returns true only when the code is in the approved list and in neither of the pay-refund
        /// lists used by TransSOL_enableDisablePayRefund; otherwise it shows a message naming the
        /// code and returns false. A missing row returns false without a message.
        /// </summary>
        private bool TransSOL_allowCustomProfile(int modNo, int txnNo)
        {
            // determine if the custom profile button should be enabled
            TransData.TransTableRow currentTax = _IC.SingleModule.SelectedTranscripts.FindByModNoTxnNo(modNo, txnNo);
            if (currentTax == null)
            {
                return false;
            }
            // Example: code 840 is approved and not a pay-refund code, so it passes; code 610 is
            // not approved, so the message appears and false is returned.
            if (!InList(currentTax.Code, new int[] { 840, 846, 849, 1003, 1004, 820, 824, 850, 890, 826, 856, 876, 896, 898 }) ||
                InList(currentTax.Code, new int[] { 610, 620, 640, 650, 660, 670, 678, 680, 690, 694, 700, 703, 706, 710, 716, 730, 736, 
                    756, 790, 796, 800, 806}))
            {
                DMICustomMessageBox.DMIMessageBox.Show(_IC.TransSOL, "The current transaction's TC of " + currentTax.Code.ToString() + " is " +
                    "not one that is approved for the use of the Custom SOL Profile feature.  This feature is only applicable " +
                    "for Refunds and Credits Out.", "Invalid Trancode for Custom Profile",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Linear search through the array with LINQ Contains; an empty array always gives false.
        /// </summary>
        private bool InList(int item, int[] list)
        {
            return list.Contains(item);
        }
        #endregion TransSOL

        #region SOLCustomProfile

        /// <summary>
        /// Reverses TransSOL_customProfile: the profile control is removed, disposed and cleared
        /// from the context, so a later custom profile call builds a new one. The bottom panel and
        /// splitter are hidden and shown again only when the SOL panel is docked and put back into
        /// pnlMidBottom.
        /// </summary>
        private void SOLCustomProfile_ClosePF()
        {
            _IC.ParentSingleModule.pnlMidBottom.Controls.Remove(_IC.SOLCustomProfile);
            _IC.SOLCustomProfile.Dispose();
            _IC.SOLCustomProfile = null;
            _IC.ParentSingleModule.pnlMidBottom.Visible = false;
            _IC.ParentSingleModule.spltrMiddle.Visible = false;
            if (!IsControlFloating(_IC.TransSOL))
            {
                _IC.ParentSingleModule.pnlMidBottom.Height = _IC.TransSOL.Height;
                _IC.ParentSingleModule.pnlMidBottom.Controls.Add(_IC.TransSOL);
                _IC.TransSOL.Visible = true;
                _IC.ParentSingleModule.pnlMidBottom.Visible = true;
                _IC.ParentSingleModule.spltrMiddle.Visible = true;
            }
            // The three panels disabled while the profile was open are re-enabled in every case,
            // floating or docked.
            _IC.ParentSingleModule.pnlMidTop.Enabled = true;
            _IC.ParentSingleModule.pnlBottom.Enabled = true;
            _IC.ParentSingleModule.pnlTop.Enabled = true;
        }
        /// <summary>
        /// Checks the license, validates every profile transaction, and only then runs a
        /// custom-profile computation and fills the profile's result boxes. Any failed check shows
        /// a message and returns without computing.
        /// </summary>
        private void SOLCustomProfile_process()
        {
            // An expired license stops the run before any profile data is read or updated.
            if (_ind.DateCurrent > _ind.DateExpiration)
            {
                DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm,
                        "The license for this system has expired.  Please contact Support in order to obtain a valid system license.",
                        "License Expired", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Profile edits are applied first so the validation loop below checks the values as
            // entered.
            _IC.SOLCustomProfile.UpdateProfileExt();
            int count = 0;
            // Stops at the first transaction that fails a check, so the user sees one message per
            // attempt.
            foreach (TransData.TransSOLProTxnsRow txn in _IC.SOLCustomProfile.CurrentSOLProfileTxns)
            {
                if (txn.IsProFileAdjDTNull())
                {
                    DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "There is a transaction without a valid Adjustment Date, please correct " +
                        "this condition and try again.", "Data Error - Cannot Calculate", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                else if (!txn.IsProFileSuspDTNull() && txn.ProFileAdjDT < txn.ProFileSuspDT)
                {
                    // Reached only when an adjustment date exists; a row is rejected when a
                    // suspension date is present and the adjustment date is earlier than it.
                    DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "There is a transaction where the Suspension Date is not prior to the Adjustment Date, " +
                        "please correct this condition and try again.", "Data Error - Cannot Calculate", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                else if (txn.IsProFileAMTNull())
                {
                    DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "There is a transaction where an amount has not been entered, please correct " +
                        "this condition and try again.", "Data Error - Cannot Calculate", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                // Counts only rows that passed every check; reaching zero here means the profile
                // has no transactions at all, since any failing row returns earlier.
                count++;
            }
            if (count == 0)
            {
                DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "There must be at least one transaction before running the computations.", "No Data to Calculate", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // The computation object is disposed at the end of the using block, including on the
            // early return after a failed run.
            using (var CompResults = new ComputeResults(_IC, _IC.DMIModule, _ind.StaticINData, _ind.JurInt, _ind.CustInt))
            {
                CompResults.ModNo = _IC.SOLCustomProfile.ModNo;
                // The run is configured from three sources: the profile supplies the module number
                // and run-to date, the grid supplies the run method and jurisdiction, and the
                // context supplies the file ID.
                CompResults.CalcType = CalcTypes.CustomProfile;
                CompResults.ClientNumber = _IC.CurrentFileID;
                CompResults.ProgressBarOn = false;
                CompResults.RunMethId = _IC.SingleModule.RMNo;
                CompResults.RunToDate = _IC.SOLCustomProfile.RunToDate;
                CompResults.JurisdictionCode = _IC.SingleModule.JurCD;
                ArrayList ExtendedOutputInfo = null;
                // The extended output list starts as null and is passed by reference, so RunComps
                // may replace it; it is not read after the call.
                CompResults.RunComps(ref ExtendedOutputInfo, true);
                if (CompResults.Success != 0)//if fail, do not show suggested results so as to avoid confusion.
                {
                    _IC.SOLCustomProfile.ClearResults();
                    return;
                }

                // The four result amounts are formatted into the profile's text boxes through the
                // grid's formatter, so they share its number format.
                _IC.SingleModule.FormatAmountsInTextBox(_IC.SOLCustomProfile.txtDeferralInterest, CompResults.DefInt);
                _IC.SingleModule.FormatAmountsInTextBox(_IC.SOLCustomProfile.txtOverpayInterest, CompResults.OverInt);
                _IC.SingleModule.FormatAmountsInTextBox(_IC.SOLCustomProfile.txtPrincipal, CompResults.Principal);
                _IC.SingleModule.FormatAmountsInTextBox(_IC.SOLCustomProfile.txtTotal, CompResults.NetResult);
            }
        }

        #endregion SOLCustomProfile

        #region TransXRef
        /// <summary>
        /// Same float/dock toggle as TransExclude_floatdock, applied to the cross-reference panel.
        /// </summary>
        private int TransXRef_floatdock()
        {
            ControlFloater cf;
            if (IsControlFloating(_IC.TransXRef) == true)
            {
                cf = (ControlFloater)_IC.DockExtender.Floaters.Find(_IC.TransXRef);
                if (cf != null)
                {
                    cf.Handle_DoubleClick(null, null);
                }
                return 0;
            }
            else
            {
                ControlFloater cF = (ControlFloater)_IC.DockExtender.Floaters.Find(_IC.TransXRef);

                if (cF != null)
                {
                    cF.Handle_DoubleClick("FloatIt", null);
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Same detach sequence as TransExclude_Close, for the cross-reference panel.
        /// </summary>
        private void TransXRef_Close()
        {
            if (currentOptionControl is TransXRefCtrl && !currentOptionControl.IsDisposed)
            {
                _IC.ParentSingleModule.pnlMidBottom.Controls.Remove(currentOptionControl);
                _IC.ParentSingleModule.pnlMidBottom.Visible = false;
                _IC.ParentSingleModule.spltrMiddle.Visible = false;
                currentOptionControl = null;
            }

            ControlFloater cf = (ControlFloater)_IC.DockExtender.Floaters.Find(_IC.TransXRef);
            if (cf != null)
            {
                cf.IsFloating = false;
                cf.IsFloatDocked = false;
                cf.Hide(true);
                cf.StickerHandle = IntPtr.Zero;
                cf.DockState.DocButton.Text = Convert.ToChar(228).ToString();
            }
            _IC.SingleModule.FocusTranGrid();
        }

        /// <summary>
        /// Unlike the other TranChange handlers, this one first pushes grid edits into the module
        /// data set, then recomputes DataChanged and reformats the grid to match the changed
        /// references.
        /// </summary>
        private void TransXRef_TranChange()
        {
            UpdateDMIModuleDataSet();
            _IC.SingleModule.DataChanged = SingleModule_CheckForChanges(true);
            _IC.SingleModule.ResetGridFormat();
        }
        #endregion TransXRef

        #region TransAdvanced
        /// <summary>
        /// Same float/dock toggle as TransExclude_floatdock, applied to the advanced panel.
        /// </summary>
        private int TransAdvanced_floatdock()
        {
            ControlFloater cf;
            if (IsControlFloating(_IC.TransAdvanced) == true)
            {
                cf = (ControlFloater)_IC.DockExtender.Floaters.Find(_IC.TransAdvanced);
                if (cf != null)
                {
                    cf.Handle_DoubleClick(null, null);
                }
                return 0;
            }
            else
            {
                ControlFloater cF = (ControlFloater)_IC.DockExtender.Floaters.Find(_IC.TransAdvanced);

                if (cF != null)
                {
                    cF.Handle_DoubleClick("FloatIt", null);
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Same detach sequence as TransExclude_Close, for the advanced panel.
        /// </summary>
        private void TransAdvanced_Close()
        {
            if (currentOptionControl is TransAdvancedCtrl && !currentOptionControl.IsDisposed)
            {
                _IC.ParentSingleModule.pnlMidBottom.Controls.Remove(currentOptionControl);
                _IC.ParentSingleModule.pnlMidBottom.Visible = false;
                _IC.ParentSingleModule.spltrMiddle.Visible = false;
                currentOptionControl = null;
            }

            ControlFloater cf = (ControlFloater)_IC.DockExtender.Floaters.Find(_IC.TransAdvanced);
            if (cf != null)
            {
                cf.IsFloating = false;
                cf.IsFloatDocked = false;
                cf.Hide(true);
                cf.StickerHandle = IntPtr.Zero;
                cf.DockState.DocButton.Text = Convert.ToChar(228).ToString();
            }
            _IC.SingleModule.FocusTranGrid();
        }

        private void TransAdvanced_TranChange()
        {
            bool DataChanges = SingleModule_CheckForChanges(true);
            if (DataChanges)
            {
                // DataChanges is always true inside this branch, so results are cleared with that
                // argument set to true.
                _IC.SingleModule.ClearResults(DataChanges);
            }
            _IC.SingleModule.DataChanged = DataChanges;
        }
        #endregion TransAdvanced

        #region TransComments
        /// <summary>
        /// Same detach sequence as TransExclude_Close, for the comments panel.
        /// </summary>
        private void TransComments_Close()
        {
            if (currentOptionControl is TransCommentsCtrl && !currentOptionControl.IsDisposed)
            {
                _IC.ParentSingleModule.pnlMidBottom.Controls.Remove(currentOptionControl);
                _IC.ParentSingleModule.pnlMidBottom.Visible = false;
                _IC.ParentSingleModule.spltrMiddle.Visible = false;
                currentOptionControl = null;
            }

            ControlFloater cf = (ControlFloater)_IC.DockExtender.Floaters.Find(_IC.TransComments);
            if (cf != null)
            {
                cf.IsFloating = false;
                cf.IsFloatDocked = false;
                cf.Hide(true);
                cf.StickerHandle = IntPtr.Zero;
                cf.DockState.DocButton.Text = Convert.ToChar(228).ToString();
            }
            _IC.SingleModule.FocusTranGrid();
        }

        /// <summary>
        /// Comment edits only refresh the change flag; results are not cleared.
        /// </summary>
        private void TransComments_TranChange()
        {
            _IC.SingleModule.DataChanged = SingleModule_CheckForChanges(true);
        }

        /// <summary>
        /// Same float/dock toggle as TransExclude_floatdock, applied to the comments panel.
        /// </summary>
        private int TransComments_floatdock()
        {
            ControlFloater cf;
            if (IsControlFloating(_IC.TransComments) == true)
            {
                cf = (ControlFloater)_IC.DockExtender.Floaters.Find(_IC.TransComments);
                if (cf != null)
                {
                    cf.Handle_DoubleClick(null, null);
                }
                return 0;
            }
            else
            {
                ControlFloater cF = (ControlFloater)_IC.DockExtender.Floaters.Find(_IC.TransComments);

                if (cF != null)
                {
                    cF.Handle_DoubleClick("FloatIt", null);
                    return 1;
                }
            }
            return 0;
        }
        #endregion TransComments

        #region Various functions

        /// <summary>
        /// Fills the controls built by SingleModuleInitialization with data and must run after it.
        /// Earlier run output objects are disposed and replaced with new empty ones, so results
        /// from a previous load never carry over.
        /// </summary>
        private void SingleModuleLoad()
        {
            if (_IC.RunCompsOut != null)
            {
                _IC.RunCompsOut.Dispose();
            }
            _IC.RunCompsOut = null;

            if (_IC.RunCompsPrimaryOut != null)
            {
                _IC.RunCompsPrimaryOut.Dispose();
            }
            _IC.RunCompsPrimaryOut = null;
            _IC.RunCompsOut = new RunCompsOut();
            _IC.RunCompsPrimaryOut = new RunCompsPrimaryOut();
            // The old transcript data set is disposed here and replaced below by the one loaded
            // through ControlDataUtils.
            if (_IC.TransDataSet != null)
            {
                _IC.TransDataSet.Dispose();
            }

            // All controls are loaded through one ControlDataUtils for the single-module group, so
            // they share the data it loads.
            using (ControlDataUtils cdu = new ControlDataUtils(_IC, ControlGroup.SingleModule))
            {
                // Layout is suspended around the two largest controls so their layout is not
                // recalculated while data is being loaded.
                _IC.SingleModule.SuspendLayout();
                cdu.LoadSingleModuleParent(_IC.SingleModule);
                _IC.SingleModule.ResumeLayout();
                cdu.LoadSingleModuleParent(_IC.TransExclude);
                cdu.LoadSingleModuleParent(_IC.TransComments);
                cdu.LoadSingleModuleParent(_IC.TransXRef);
                cdu.LoadSingleModuleParent(_IC.TransAdvanced);
                cdu.LoadSingleModuleParent(_IC.TransSOL);
                _IC.ModuleSelection.SuspendLayout();
                cdu.LoadSingleModuleParent(_IC.ModuleSelection);
                _IC.ModuleSelection.ResumeLayout();


                // Read after the selection control is loaded, so the grid takes the jurisdiction
                // that control now has selected.
                _IC.SingleModule.JurCD = _IC.ModuleSelection.JurSelected;

                _IC.SingleModule.Processed = false;

                // The loaded data set is taken before the using block ends, so it stays in the
                // context after the utility object is disposed.
                _IC.TransDataSet = cdu.TDS;
            }

            // Options are loaded last, after the other controls and the data set are in place.
            _IC.ModuleOptions.LoadControl();
        }

        /// <summary>
        /// Always builds a new profile control and wires its close and process events; the previous
        /// instance is dropped from the context without being disposed here.
        /// </summary>
        private void SOLCustomProfileInitialize()
        {
            _IC.SOLCustomProfile = null;
            _IC.SOLCustomProfile = new SOLCustomProfileCtrl();
            _IC.SOLCustomProfile.ClosePF += SOLCustomProfile_ClosePF;
            _IC.SOLCustomProfile.process += SOLCustomProfile_process;
        }

        /// <summary>
        /// Returns the ItemData value of the row with the lowest ItemSortOrder in the table from
        /// CurrentDataFile_GetFiles, or an empty string when the table has no rows.
        /// </summary>
        public string LoadLatestFile()
        {
            string file;
            DataTable DT = CurrentDataFile_GetFiles(out file);
            // Example: rows with sort orders 3, 1 and 2 are ordered 1, 2, 3, and the ItemData of
            // the row with order 1 is returned.
            if (DT.Rows.Count > 0)
            {
                return DT.Select("", "ItemSortOrder asc")[0]["ItemData"].ToString();
            }
            return "";
        }

        #endregion Various functions
    }
}
