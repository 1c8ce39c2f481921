/*
 * Responds to a choice on the failure-to-deposit module menu by swapping editor controls in and
 * out of the parent form's middle panels. groupID picks the menu group: 0 for whole-module
 * actions, 1 for penalty data screens, 2 for other tools. selectedOption, compared in upper case,
 * picks the screen. Every screen after the first reads its module, penalty and calculation numbers
 * and its tables from the general penalty control held on _IC, so that control carries the state
 * the others depend on. currentOptionControl records the control being shown so a later selection
 * can remove or replace it, and layout changes are wrapped in SuspendLayout and ResumeLayout on
 * the parent form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using TypedDataSets;


namespace InterestNet

{
    //actions upon selecting modules from the module selections menu
 
    //actions for the failure to deposit module
    public sealed partial class FormNav
    {
        /// <summary>
        /// Group numbers other than 0, 1 and 2 match no case and do nothing. In groups 1 and 2, an
        /// option text that matches none of the inner cases also does nothing.
        /// </summary>
        private void ModOptionFTD_Clicked(string selectedOption, int groupID)
        {
            // Becomes true only when the bottom middle panel holds controls and _IC.ModuleEdit is
            // set. It later decides whether the old module editor, and its taxpayer editor, are
            // disposed before a new one is built or the module is deleted.
            bool ExistingCtrlIsModule = false;

            // Each group case ends in break or return, so no group runs into the next one.
            switch (groupID)
            {
                case 0: //general
                    // When CheckForFTDPenaltyChanges returns true, no module action runs: focus
                    // goes back to the general penalty control and the case ends.
                    if (CheckForFTDPenaltyChanges() == true)
                    {
                        _IC.FTDPenaltyGeneralCtrl.Focus();
                        break;
                    }

                    // Every option except delete is handled inside this block and leaves through
                    // the break at its end, so the delete code after the block runs only for
                    // "DELETE MODULE".
                    if (selectedOption.ToUpper() != "DELETE MODULE") 
                    {
                        //if the form module control is displayed remove the control 
                        if (_IC.ParentFailureToDeposit.pnlMidBottom.Controls.Count > 0)
                        {
                            // A live module editor is flagged here rather than removed, so the
                            // disposal step below can deal with it and its taxpayer editor
                            // together.
                            if (_IC.ModuleEdit != null)
                            {
                                ExistingCtrlIsModule=true;
                            }
                            else
                            {
                                if (currentOptionControl != null)
                                {
                                    // With no module editor recorded on _IC, a current control of
                                    // type ModuleEditCtrl or TaxPayerEditCtrl stays in the panel.
                                    // Any other type, such as a notice or report screen, is
                                    // removed before the new editor is added.
                                    if (!(currentOptionControl is ModuleEditCtrl || currentOptionControl is TaxPayerEditCtrl))
                                    {
                                        //Remove/clear control only if control is different from the new control requested;
                                        _IC.ParentFailureToDeposit.pnlMidBottom.Controls.Remove(currentOptionControl);
                                    }
                                }
                            }
                        }
                        //dispose of old module edit control if editing new module
                        _IC.ParentFailureToDeposit.SuspendLayout();

                        // Layout was suspended just above, and every way out of this block,
                        // including the two early returns below, calls ResumeLayout. Disposing the
                        // old editor also disposes a taxpayer editor that exists and is not
                        // already disposed, so no editor for the previous module remains.
                        if (ExistingCtrlIsModule)
                        {
                            _IC.ModuleEdit.Dispose();
                            if (_IC.TaxPayerEdit != null)
                            {
                                if (!_IC.TaxPayerEdit.IsDisposed)
                                {
                                    _IC.TaxPayerEdit.Dispose();
                                }
                            }
                        }
                        
                        // Each branch below either assigns mod or returns, so mod is not null when
                        // it is stored on _IC.
                        ModuleEditCtrl mod = null;
                        switch (selectedOption.ToUpper())
                        {
                            // Adding needs no selected module, so unlike edit and copy there is no
                            // SelectedModNo check. The editor gets action code "A".
                            case "ADD MODULE":
                                {
                                    mod = new ModuleEditCtrl();
                                    mod.Action = "A";
                                    mod.IC = _IC;
                                }
                                break;
                            case "EDIT MODULE":
                                // A SelectedModNo of 0 stops the edit: the user is told and the
                                // method returns. If the old editor was disposed above,
                                // _IC.ModuleEdit is cleared so nothing later reaches a disposed
                                // control through it.
                                if (_IC.ParentFailureToDeposit.penModSelect.SelectedModNo == 0)
                                {
                                     DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "No modules currently exist for editing.", "No Module", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                     if (ExistingCtrlIsModule) _IC.ModuleEdit = null;
                                     _IC.ParentFailureToDeposit.ResumeLayout();
                                     return;
                                }
                                else
                                {
                                    mod = new ModuleEditCtrl();
                                    mod.Action = "E";
                                    mod.IC = _IC;
                                }
                                break;
                             // Any option other than add, edit and delete lands here and gets
                             // action code "C". It needs a selected module just like edit, and its
                             // message refers to copying.
                             default:
                                if (_IC.ParentFailureToDeposit.penModSelect.SelectedModNo == 0)
                                {
                                     DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "No modules currently exist for copying.", "No Module", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                     if (ExistingCtrlIsModule) _IC.ModuleEdit = null;
                                     _IC.ParentFailureToDeposit.ResumeLayout();
                                     return;
                                }
                                else
                                {
                                    mod = new ModuleEditCtrl();
                                    mod.Action = "C";
                                    mod.IC = _IC;
                                }
                                break;
                        }
                        // The new editor is stored on _IC before it is set up, so the handlers and
                        // other screens reach it through _IC.ModuleEdit. loadModule(true) runs
                        // before the editor is placed in the panel. The five subscriptions route
                        // find, close, save, cancel and taxpayer-edit events back to handlers on
                        // this form.
                        _IC.ModuleEdit = mod;
                        _IC.ModuleEdit.pnlHandle.BorderStyle = BorderStyle.None;
                        _IC.ModuleEdit.lblFloat.Visible = false;
                        _IC.ModuleEdit.CallerParent = _IC.ParentFailureToDeposit; 
                        _IC.ModuleEdit.loadModule(true);
                        _IC.ModuleEdit.findOpt += new ModuleEditCtrl.FindOptClicked(ModuleSOL_findOpt);
                        _IC.ModuleEdit.Closed += new ModuleEditCtrl.CloseDlgt(ModuleEdit_Closed);
                        _IC.ModuleEdit.SaveMod += new ModuleEditCtrl.SaveModule(ModuleEdit_Save);
                        _IC.ModuleEdit.CancelExit += new ModuleEditCtrl.CancelExitDlgt(ModuleEdit_CancelExit);
                        _IC.ModuleEdit.taxPayerEdit += new ModuleEditCtrl.TaxPayerEditDlgt(ModuleEdit_taxPayerEdit);
                        // The bottom panel takes the editor's own height before the editor is
                        // added and docked to fill, so the panel opens at the editor's size.
                        _IC.ParentFailureToDeposit.pnlMidBottom.Height = _IC.ModuleEdit.Height;
                        _IC.ParentFailureToDeposit.pnlMidBottom.Controls.Add(mod);
                        _IC.ModuleEdit.Visible = true;
                        _IC.ModuleEdit.Dock = DockStyle.Fill;
                        _IC.ParentFailureToDeposit.pnlMidBottom.Visible = true;
                        _IC.ParentFailureToDeposit.spltrMiddle.Visible = true;
                        _IC.ModuleEdit.Focus();
                        // Recording the editor as current is what lets the next selection find it
                        // and remove or dispose it.
                        currentOptionControl = _IC.ModuleEdit;                         
                        _IC.ParentFailureToDeposit.ResumeLayout();
                        break;
                    } 
                    // Delete path. A ModNo of 0 on the general penalty control stops the delete
                    // before anything is torn down.
                    if (_IC.FTDPenaltyGeneralCtrl.ModNo == 0)
                    {
                        DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "Select a module prior to deleting.", "No Selection", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        break;
                    }
                    // Same teardown as the non-delete path, with one difference: when there is no
                    // module editor, the current option control is removed whatever its type.
                    if (_IC.ParentFailureToDeposit.pnlMidBottom.Controls.Count > 0)
                    {
                        if (_IC.ModuleEdit != null)
                        {
                            ExistingCtrlIsModule = true;
                        }
                        else
                        {
                            if (currentOptionControl != null)
                            {
                                _IC.ParentFailureToDeposit.pnlMidBottom.Controls.Remove(currentOptionControl);
                            }
                        }
                    }

                    //dispose of old module edit control if editing new module
                    if (ExistingCtrlIsModule)
                    {
                        _IC.ModuleEdit.Dispose();
                    }
                    // With the bottom panel and its splitter hidden and currentOptionControl
                    // cleared, no option screen shows in the middle area during the confirmation
                    // or after it.
                    _IC.ParentFailureToDeposit.pnlMidBottom.Visible = false;
                    _IC.ParentFailureToDeposit.spltrMiddle.Visible = false;
                    currentOptionControl = null;
                    // The confirmation text uses the module row found by the general control's
                    // ModNo and that row's tax type description. The month is left-padded to two
                    // digits, so a TaxMonth of 3 appears as "03", giving "<TIN> <desc> <year>/03".
                    TypedDataSets.dsModule.ModuleRow mRow = _IC.DMIModule.Module.FindByModNo(_IC.FTDPenaltyGeneralCtrl.ModNo);
                    TypedDataSets.StaticINData.TaxTypeRow ttRow = _ind.StaticINData.TaxType.FindByTaxType(mRow.TaxType);
                    string moduleName = _IC.FTDPenaltyGeneralCtrl.TIN + " " + ttRow.sDesc + " " + mRow.TaxYear + "/" + mRow.TaxMonth.ToString().PadLeft(2, '0');
                    // Only OK goes on to delete. Cancel leaves the module in place, with the
                    // editors already torn down and the bottom panel hidden.
                    DialogResult result = DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "Delete module: " + moduleName+"?", "Delete Module", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (result == DialogResult.OK)
                    {
                        // The using block disposes DeleteModuleUtil on every way out, including
                        // the break on a failed delete.
                        using (DeleteModuleUtil dmUtils = new DeleteModuleUtil())
                        {
                            dmUtils.IC = this._IC;
                            dmUtils.ModNo = _IC.ParentFailureToDeposit.penModSelect.SelectedModNo;
                            dmUtils.DeleteModule();
                            // A non-zero ReturnCode is shown to the user, and the break leaves the
                            // group switch, skipping the reset and reload below. A zero code
                            // clears the general control's results through ClearResults(1).
                            if (dmUtils.ReturnCode != 0)
                            {
                                DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "An error occurred attempting to delete the module.  Please contact Support and provide the following error code: " + dmUtils.ReturnCode.ToString(), "Delete Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                break;
                            }
                            else
                            {
                                _IC.FTDPenaltyGeneralCtrl.ClearResults(1);
                            }
                        }

                        // After a successful delete, the general control's Penalties becomes a
                        // new, empty PenaltySummaryDataTable. The module's penalty summary is
                        // merged into it when one exists, and AcceptChanges sets every merged
                        // row's RowState to Unchanged. ActiveCalcs starts as an empty table, and
                        // the parent is then reloaded for the single-module control group.
                        using (ControlDataUtils clearCtrls = new ControlDataUtils(_IC, ControlGroup.SingleModule))
                        {
                            _IC.FTDPenaltyGeneralCtrl.IC = _IC;
                            _IC.FTDPenaltyGeneralCtrl.Penalties = new TypedDataSets.dsModule.PenaltySummaryDataTable();
                            if (_IC.DMIModule.PenaltySummary != null)
                            {
                                _IC.FTDPenaltyGeneralCtrl.Penalties.Merge(_IC.DMIModule.PenaltySummary);
                                _IC.FTDPenaltyGeneralCtrl.Penalties.AcceptChanges();
                            }
                            _IC.FTDPenaltyGeneralCtrl.ActiveCalcs = new TypedDataSets.dsPenFTD.PenFTDCalcDataTable();
                            clearCtrls.LoadFailureToDepositParent(_IC.PenaltyModuleSelection);
                        }
                        // SelectedModNo is reset to 0 before SelectModule, so the selector does
                        // not start from the deleted module's number.
                        _IC.ParentFailureToDeposit.penModSelect.SelectedModNo = 0;
                        _IC.ParentFailureToDeposit.penModSelect.SelectModule();
                    }
                    break;

                // Every group 1 screen needs a module, so a SelectedModNo of 0 stops all of them
                // before any panel is touched.
                case 1: //credits
                    if (_IC.ParentFailureToDeposit.penModSelect.SelectedModNo == 0)
                    {
                        DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "No modules currently exist for editing.", "No Module", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        break;
                    }
                    // Each screen first checks whether its control type is already the first
                    // control in its panel. If it is, nothing is rebuilt, so picking the open
                    // screen again keeps that control and its state.
                    switch (selectedOption.ToUpper())
                    {
                        // General reuses the existing FTDPenaltyGeneralCtrl instead of creating a
                        // control. The other screens below read their numbers and tables from this
                        // same instance.
                        case "GENERAL":
                            if (_IC.ParentFailureToDeposit.pnlMidTop.Controls.Count > 0)
                            {
                                if (_IC.ParentFailureToDeposit.pnlMidTop.Controls[0] is FTDGeneral)
                                {
                                    break;
                                }
                            }
                            // Both middle panels are emptied and the bottom one hidden before the
                            // screen goes into the top panel. The other top-panel screens in this
                            // method follow the same order.
                            DisposeBottomMiddlePanel();
                            DisposeTopMiddlePanel();
                            _IC.ParentFailureToDeposit.pnlMidBottom.Visible = false;
                            _IC.ParentFailureToDeposit.spltrMiddle.Visible = false;
                            _IC.ParentFailureToDeposit.SuspendLayout();
                            currentOptionControl = _IC.FTDPenaltyGeneralCtrl;
                            _IC.ParentFailureToDeposit.pnlMidTop.Controls.Add(_IC.FTDPenaltyGeneralCtrl);
                            currentOptionControl = _IC.FTDPenaltyGeneralCtrl;
                            // If the top middle panel is shorter than 418, pnlTop loses the
                            // difference. For example, a middle-top height of 400 takes 18 off
                            // pnlTop. A panel already 418 or taller changes nothing.
                            if (_IC.ParentFailureToDeposit.pnlMidTop.Height < 418)
                            {
                                _IC.ParentFailureToDeposit.pnlTop.Height -= (418 - _IC.ParentFailureToDeposit.pnlMidTop.Height);
                            }
                            _IC.FTDPenaltyGeneralCtrl.Focus();
                            _IC.ParentFailureToDeposit.ResumeLayout();
                            break;
                        case "CREDITS":
                            if (_IC.ParentFailureToDeposit.pnlMidTop.Controls.Count > 0)
                            {
                                if (_IC.ParentFailureToDeposit.pnlMidTop.Controls[0] is AddTxnToPenaltyCtrl)
                                {
                                    break;
                                }
                            }
                            DisposeBottomMiddlePanel();
                            DisposeTopMiddlePanel();
                            _IC.ParentFailureToDeposit.pnlMidBottom.Visible = false;
                            _IC.ParentFailureToDeposit.spltrMiddle.Visible = false;
                            _IC.ParentFailureToDeposit.SuspendLayout();

                            // A new credits control is built each time and replaces any earlier
                            // one on _IC. Its handlers are attached before it is shown, and its
                            // numbers and code settings are set after it is docked. LoadControl
                            // runs last, after all of them.
                            _IC.AddTxnToPenalty = new AddTxnToPenaltyCtrl();
                            _IC.AddTxnToPenalty.findOpt += new AddTxnToPenaltyCtrl.FindOptClicked(ModuleSOL_findOpt);
                            _IC.AddTxnToPenalty.CancelExit += new AddTxnToPenaltyCtrl.CancelExitDlgt(AddTxnToPenalty_CancelExit);
                            _IC.AddTxnToPenalty.saveData += new AddTxnToPenaltyCtrl.saveDataDlgt(FTDCredits_Save);
                            _IC.AddTxnToPenalty.close += new AddTxnToPenaltyCtrl.CloseDlgt(FTDForm_Closed);
                            // Same height rule as the general screen, with a threshold of 375. A
                            // middle-top height of 350 takes 25 off pnlTop.
                            if (_IC.ParentFailureToDeposit.pnlMidTop.Height < 375)
                            {
                                _IC.ParentFailureToDeposit.pnlTop.Height -= (375 - _IC.ParentFailureToDeposit.pnlMidTop.Height);
                            }
                            _IC.ParentFailureToDeposit.pnlMidTop.Controls.Add(_IC.AddTxnToPenalty);
                            _IC.AddTxnToPenalty.Visible = true;
                            _IC.AddTxnToPenalty.Dock = DockStyle.Fill;
                            _IC.ParentFailureToDeposit.pnlMidTop.Visible = true;
                            _IC.ParentFailureToDeposit.spltrTop.Visible = true;
                            _IC.AddTxnToPenalty.Focus();
                            currentOptionControl = _IC.AddTxnToPenalty;                            
                            // Module, penalty and calculation numbers come from the general
                            // control, so the credits screen works on whatever that control
                            // currently holds.
                            _IC.AddTxnToPenalty.ModNo = _IC.FTDPenaltyGeneralCtrl.ModNo;
                            _IC.AddTxnToPenalty.PenNo = _IC.FTDPenaltyGeneralCtrl.PenaltyNo;
                            _IC.AddTxnToPenalty.CalcNo = _IC.FTDPenaltyGeneralCtrl.CalcNo;
                            _IC.AddTxnToPenalty.IC = _IC;
                            // The code list, TCList and the new code all use the general control's
                            // short-code flag, passed as 1 for short codes and 0 otherwise. The
                            // list, TranType and the code generator all use ftdCredit.
                            _IC.AddTxnToPenalty.TranCodeList = _IC.FTDPenaltyGeneralCtrl.FTDProcs.TranCodeList(PenTranType.ftdCredit, _IC.FTDPenaltyGeneralCtrl.UseShortTranCodes);
                            _IC.AddTxnToPenalty.TCList = (_IC.FTDPenaltyGeneralCtrl.UseShortTranCodes ? 1 : 0);
                            _IC.AddTxnToPenalty.TranType = PenTranType.ftdCredit;
                            _IC.AddTxnToPenalty.QuarterSelect = 0;
                            _IC.AddTxnToPenalty.NewTxnCode = new GetNewTranCode(PenTranType.ftdCredit, (_IC.FTDPenaltyGeneralCtrl.UseShortTranCodes ? 1 : 0), _IC.FTDPenaltyGeneralCtrl.PenaltyNo).TranCode;
                            _IC.AddTxnToPenalty.LoadControl();
                            _IC.AddTxnToPenalty.Focus();
                            _IC.ParentFailureToDeposit.ResumeLayout();
                            break;
                        case "ROFTL":
                            if (_IC.ParentFailureToDeposit.pnlMidTop.Controls.Count > 0)
                            {
                                if (_IC.ParentFailureToDeposit.pnlMidTop.Controls[0] is FTDRoft)
                                {
                                    break;
                                }
                            }
                            DisposeBottomMiddlePanel();
                            DisposeTopMiddlePanel();
                            _IC.ParentFailureToDeposit.pnlMidBottom.Visible = false;
                            _IC.ParentFailureToDeposit.spltrMiddle.Visible = false;
                            _IC.ParentFailureToDeposit.SuspendLayout();

                            // ROFTL follows the same pattern as credits, with its own handlers and
                            // a height threshold of 430.
                            _IC.FTDPenaltyRoftCtrl = new FTDRoft();
                            _IC.FTDPenaltyRoftCtrl.findOpt += new FTDRoft.FindOptClicked(ModuleSOL_findOpt);
                            _IC.FTDPenaltyRoftCtrl.CancelExit += new FTDRoft.CancelExitDlgt(FTDForm_CancelExit);
                            _IC.FTDPenaltyRoftCtrl.SaveROFT += new FTDRoft.SaveData(FTDROFT_Save);
                            _IC.FTDPenaltyRoftCtrl.Close += new FTDRoft.CloseDlgt(FTDForm_Closed);
                            if (_IC.ParentFailureToDeposit.pnlMidTop.Height < 430)
                            {
                                _IC.ParentFailureToDeposit.pnlTop.Height -= (430 - _IC.ParentFailureToDeposit.pnlMidTop.Height);
                            }
                            _IC.ParentFailureToDeposit.pnlMidTop.Controls.Add(_IC.FTDPenaltyRoftCtrl);
                            _IC.FTDPenaltyRoftCtrl.Visible = true;
                            _IC.FTDPenaltyRoftCtrl.Dock = DockStyle.Fill;
                            _IC.ParentFailureToDeposit.pnlMidTop.Visible = true;
                            _IC.ParentFailureToDeposit.spltrTop.Visible = true;
                            _IC.FTDPenaltyRoftCtrl.Focus();
                            currentOptionControl = _IC.FTDPenaltyRoftCtrl;
                            _IC.FTDPenaltyRoftCtrl.IC = _IC;
                            _IC.FTDPenaltyRoftCtrl.PenaltyNo = _IC.FTDPenaltyGeneralCtrl.PenaltyNo;
                            _IC.FTDPenaltyRoftCtrl.CalcNo = _IC.FTDPenaltyGeneralCtrl.CalcNo;
                            _IC.FTDPenaltyRoftCtrl.ModNo = _IC.FTDPenaltyGeneralCtrl.ModNo;
                            // TaxDue is read from the general control's net tax due box as a
                            // double.
                            _IC.FTDPenaltyRoftCtrl.TaxDue = _IC.FTDPenaltyGeneralCtrl.txtNetTaxDue.doubleValue;
                            // DataTable.Compute returns DBNull when there is nothing to sum, such
                            // as an empty credits grid, so CreditsAvail falls back to 0.00.
                            // Otherwise the sum is converted to double: credits of 100 and 250.5
                            // give 350.5.
                            object ctest =_IC.FTDPenaltyGeneralCtrl.dtCreditsGrid.Compute("SUM(TxnAmt)", "");
                            _IC.FTDPenaltyRoftCtrl.CreditsAvail = ctest != DBNull.Value ? Convert.ToDouble(ctest):0.00;
                            _IC.FTDPenaltyRoftCtrl.PeriodEndDate = _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd;
                            // The base period row is found by primary key using the combo's
                            // selected value, and its sDesc text is passed on. The combo's value
                            // has to match a row in BasePeriodCode for this lookup to return a
                            // row.
                            _IC.FTDPenaltyRoftCtrl.BasePerDesc = _IC.FTDPenaltyGeneralCtrl.BasePeriodCode.Rows.Find(_IC.FTDPenaltyGeneralCtrl.cbBasePerCode.SelectedValue)["sDesc"].ToString();
                            _IC.FTDPenaltyRoftCtrl.dtFTDLiab = _IC.FTDPenaltyGeneralCtrl.dtFTDLiability;
                            _IC.FTDPenaltyRoftCtrl.dtFTDDesg = _IC.FTDPenaltyGeneralCtrl.dtFTDDesg;
                            _IC.FTDPenaltyRoftCtrl.FTDProcs = _IC.FTDPenaltyGeneralCtrl.FTDProcs;
                             _IC.FTDPenaltyRoftCtrl.dtTranscript = _IC.DMIModule.Transcript;
                             // dtLiabProc gets null instead of a table when _IC.DMIProc is null.
                             _IC.FTDPenaltyRoftCtrl.dtLiabProc = _IC.DMIProc==null ? null:_IC.DMIProc.Liability;
                            _IC.FTDPenaltyRoftCtrl.LoadControl();
                            _IC.ParentFailureToDeposit.ResumeLayout();
                            break;
                        case "DESIGNATIONS":
                            if (_IC.ParentFailureToDeposit.pnlMidTop.Controls.Count > 0)
                            {
                                if (_IC.ParentFailureToDeposit.pnlMidTop.Controls[0] is FTDDesignations)
                                {
                                    break;
                                }
                            }
                            // Designations uses the same teardown and a height threshold of 417.
                            // Here IC is assigned before the control is added to the panel, while
                            // ROFTL assigns it afterwards.
                            DisposeBottomMiddlePanel();
                            DisposeTopMiddlePanel();
                            currentOptionControl = null;
                            _IC.ParentFailureToDeposit.pnlMidBottom.Visible = false;
                            _IC.ParentFailureToDeposit.spltrMiddle.Visible = false;
                            _IC.ParentFailureToDeposit.SuspendLayout();
                            _IC.FTDPenaltyDesgCtrl = new FTDDesignations();
                            _IC.FTDPenaltyDesgCtrl.findOpt += new FTDDesignations.FindOptClicked(ModuleSOL_findOpt);
                            _IC.FTDPenaltyDesgCtrl.CancelExit += new FTDDesignations.CancelExitDlgt(FTDForm_CancelExit);
                            _IC.FTDPenaltyDesgCtrl.SaveDesg +=new FTDDesignations.SaveData(FTDDesg_Save);
                            _IC.FTDPenaltyDesgCtrl.Close +=new FTDDesignations.CloseDlgt(FTDForm_Closed);
                            if (_IC.ParentFailureToDeposit.pnlMidTop.Height < 417)
                            {
                                _IC.ParentFailureToDeposit.pnlTop.Height -= (417 - _IC.ParentFailureToDeposit.pnlMidTop.Height);
                            }
                            _IC.FTDPenaltyDesgCtrl.IC = _IC;
                            _IC.ParentFailureToDeposit.pnlMidTop.Controls.Add(_IC.FTDPenaltyDesgCtrl);
                            _IC.FTDPenaltyDesgCtrl.Visible = true;
                            _IC.FTDPenaltyDesgCtrl.Dock = DockStyle.Fill;
                            _IC.ParentFailureToDeposit.pnlMidTop.Visible = true;
                            _IC.ParentFailureToDeposit.spltrTop.Visible = true;
                            _IC.FTDPenaltyDesgCtrl.Focus();
                            currentOptionControl = _IC.FTDPenaltyDesgCtrl;
                            // The depositor status, FTD procedures and the general control's
                            // credits, ROFT, makeup date and designation tables are handed over
                            // before LoadControl runs.
                            _IC.FTDPenaltyDesgCtrl.PenaltyNo = _IC.FTDPenaltyGeneralCtrl.PenaltyNo;
                            _IC.FTDPenaltyDesgCtrl.CalcNo = _IC.FTDPenaltyGeneralCtrl.CalcNo;
                            _IC.FTDPenaltyDesgCtrl.ModNo = _IC.FTDPenaltyGeneralCtrl.ModNo;
                            _IC.FTDPenaltyDesgCtrl.DepositorStatus = _IC.FTDPenaltyGeneralCtrl.DepositorStatus;
                            _IC.FTDPenaltyDesgCtrl.FTDProcs = _IC.FTDPenaltyGeneralCtrl.FTDProcs;
                            _IC.FTDPenaltyDesgCtrl.dtCreditsFromGeneral = _IC.FTDPenaltyGeneralCtrl.dtCreditsGrid;
                            _IC.FTDPenaltyDesgCtrl.dtROFTFromGeneral  = _IC.FTDPenaltyGeneralCtrl.dtROFTGrid;
                            _IC.FTDPenaltyDesgCtrl.dtMakeupDates = _IC.FTDPenaltyGeneralCtrl.dtMakeupDates;
                            _IC.FTDPenaltyDesgCtrl.dtDesgFromGeneral = _IC.FTDPenaltyGeneralCtrl.dtFTDDesg;
                            _IC.FTDPenaltyDesgCtrl.LoadControl();
                            _IC.ParentFailureToDeposit.ResumeLayout();
                            break;

                        // Notices go in the bottom panel and leave the top screen in place, so
                        // only the bottom panel is disposed. When a notice is already showing, the
                        // return ends the handler, with the same effect as the breaks used
                        // elsewhere.
                        case "NOTICES":
                            if (_IC.ParentFailureToDeposit.pnlMidBottom.Controls.Count>0)
                            {
                                if (_IC.ParentFailureToDeposit.pnlMidBottom.Controls[0] is FTDNotice)
                                {
                                    return;
                                }
                            }
                            DisposeBottomMiddlePanel();
                            _IC.ParentFailureToDeposit.SuspendLayout();

                            FTDNotice ftdNotice = new FTDNotice();
                            _IC.FTDPenaltyNoticeCtrl = ftdNotice;
                            _IC.FTDPenaltyNoticeCtrl.IC = _IC;
                            _IC.FTDPenaltyNoticeCtrl.findOpt += new FTDNotice.FindOptClicked(ModuleSOL_findOpt);
                            _IC.FTDPenaltyNoticeCtrl.SaveMod += new FTDNotice.SaveModule(FTDNotice_Save);
                            _IC.FTDPenaltyNoticeCtrl.Close += new FTDNotice.CloseDlgt(FTDForm_Closed);
                            _IC.FTDPenaltyNoticeCtrl.CancelExit += new FTDNotice.CancelExitDlgt(FTDForm_CancelExit);
                            // The bottom panel gets a fixed height of 130 instead of taking the
                            // control's own height.
                            _IC.ParentFailureToDeposit.pnlMidBottom.Height = 130;
                            _IC.ParentFailureToDeposit.pnlMidBottom.Controls.Add(ftdNotice);
                            _IC.FTDPenaltyNoticeCtrl.Visible = true;
                            _IC.FTDPenaltyNoticeCtrl.Dock = DockStyle.Fill;
                            _IC.ParentFailureToDeposit.pnlMidBottom.Visible = true;
                            _IC.ParentFailureToDeposit.spltrMiddle.Visible = true;
                            _IC.FTDPenaltyNoticeCtrl.Focus();
                            currentOptionControl = _IC.FTDPenaltyNoticeCtrl;
                            // The notice table comes from the general control and is set before
                            // LoadControl.
                            _IC.FTDPenaltyNoticeCtrl.dtFTDNotice = _IC.FTDPenaltyGeneralCtrl.dtFTDNotice;
                            _IC.FTDPenaltyNoticeCtrl.LoadControl();
                            _IC.ParentFailureToDeposit.ResumeLayout();
                            break;
                    }
                    break;
                // Group 2 has the same guard: a SelectedModNo of 0 stops every tool in it.
                case 2: //other
                    if (_IC.ParentFailureToDeposit.penModSelect.SelectedModNo == 0)
                    {
                        DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "No modules currently exist for editing.", "No Module", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        break;
                    }
                    switch (selectedOption.ToUpper())
                    {
                        // Reports fill the bottom panel only and leave the top screen as it is.
                        case "REPORTS":
                            if (_IC.ParentFailureToDeposit.pnlMidBottom.Controls.Count > 0)
                            {
                                if (_IC.ParentFailureToDeposit.pnlMidBottom.Controls[0] is ReportSelectionCtrl)
                                {
                                    return;
                                }
                            }
                            DisposeBottomMiddlePanel();
                            _IC.ParentFailureToDeposit.SuspendLayout();
                            // ReportSelectionInitialization runs before any of the settings on
                            // _IC.ReportSelection below. CalcType is set before
                            // InitializeReportList is called.
                            ReportSelectionInitialization();
                            _IC.ReportSelection.lblFloat.Visible = false;
                            _IC.ReportSelection.pnlHandle.BorderStyle = BorderStyle.None;
                            _IC.ReportSelection.CalcType = CalcTypes.FTDPenalty;
                            _IC.ReportSelection.InitializeReportList();
                            _IC.ParentFailureToDeposit.pnlMidBottom.Height = _IC.ReportSelection.Height;
                            _IC.ParentFailureToDeposit.pnlMidBottom.Controls.Add(_IC.ReportSelection);
                            _IC.ReportSelection.Visible = true;
                            _IC.ReportSelection.Dock = DockStyle.Fill;
                            _IC.ParentFailureToDeposit.pnlMidBottom.Visible = true;
                            _IC.ParentFailureToDeposit.spltrMiddle.Visible = true;
                            _IC.ReportSelection.Focus();
                            _IC.ParentFailureToDeposit.pnlMidBottom.Visible = true;
                            _IC.ParentFailureToDeposit.spltrMiddle.Visible = true;
                            currentOptionControl = _IC.ReportSelection;
                            _IC.ParentFailureToDeposit.ResumeLayout();

                            break;
                        // Holidays also use only the bottom panel.
                        case "HOLIDAYS":
                            if (_IC.ParentFailureToDeposit.pnlMidBottom.Controls.Count > 0)
                            {
                                if (_IC.ParentFailureToDeposit.pnlMidBottom.Controls[0] is FTDHolidayCtrl)
                                {
                                    return;
                                }
                            }
                            DisposeBottomMiddlePanel();
                            _IC.ParentFailureToDeposit.SuspendLayout();
                             _IC.FTDPenaltyHolidayCtrl=null;
                            _IC.FTDPenaltyHolidayCtrl = new FTDHolidayCtrl();
                            _IC.FTDPenaltyHolidayCtrl.Close +=new FTDHolidayCtrl.CloseDlgt(FTDForm_Closed);
                            // Jurisdiction, year and month come from the general control. A tax
                            // period ending in month 6 passes Month 6 and that period's year.
                            _IC.FTDPenaltyHolidayCtrl.JurCD = _IC.FTDPenaltyGeneralCtrl.JurCD;
                            _IC.FTDPenaltyHolidayCtrl.Year = _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Year;
                            _IC.FTDPenaltyHolidayCtrl.Month = _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Month;
                            _IC.FTDPenaltyHolidayCtrl.LoadControl();
                            // LoadControl runs before the panel height is taken from the control,
                            // so the height reflects the loaded control.
                            _IC.ParentFailureToDeposit.pnlMidBottom.Height = _IC.FTDPenaltyHolidayCtrl.Height;
                            _IC.ParentFailureToDeposit.pnlMidBottom.Controls.Add(_IC.FTDPenaltyHolidayCtrl);
                            _IC.FTDPenaltyHolidayCtrl.Visible = true;
                            _IC.FTDPenaltyHolidayCtrl.Dock = DockStyle.Fill;
                            _IC.ParentFailureToDeposit.pnlMidBottom.Visible = true;
                            _IC.ParentFailureToDeposit.spltrMiddle.Visible = true;
                            _IC.FTDPenaltyHolidayCtrl.Focus();
                            currentOptionControl = _IC.FTDPenaltyHolidayCtrl;
                            _IC.ParentFailureToDeposit.ResumeLayout();
                            break;

                        // A tax period ending before the year 2000 is refused with an error before
                        // any panel changes, so the current screen stays as it is.
                        case "IRS FORM INFO":
                            if (_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Year < 2000)
                            {
                                DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "IRS Forms are not available for tax periods prior to 2000.", "Invalid Selection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            // IRS form info is a top-panel screen with the same teardown as the
                            // group 1 top screens and a height threshold of 415.
                            if (_IC.ParentFailureToDeposit.pnlMidTop.Controls.Count > 0)
                            {
                                if (_IC.ParentFailureToDeposit.pnlMidTop.Controls[0] is FTDFormInfoCtrl)
                                {
                                    return;
                                }
                            }
                            DisposeBottomMiddlePanel();
                            DisposeTopMiddlePanel();
                            currentOptionControl = null;
                            _IC.ParentFailureToDeposit.pnlMidBottom.Visible = false;
                            _IC.ParentFailureToDeposit.spltrMiddle.Visible = false;
                            _IC.ParentFailureToDeposit.SuspendLayout();
                            _IC.FTDPenaltyFormInfo=null;
                            _IC.FTDPenaltyFormInfo = new FTDFormInfoCtrl();
                            _IC.FTDPenaltyFormInfo.findOpt += new FTDFormInfoCtrl.FindOptClicked(ModuleSOL_findOpt);
                            _IC.FTDPenaltyFormInfo.CancelExit += new FTDFormInfoCtrl.CancelExitDlgt(FTDForm_CancelExit);
                            _IC.FTDPenaltyFormInfo.SaveFormInfo +=new FTDFormInfoCtrl.SaveData(FTDIRSForm_Save);
                            _IC.FTDPenaltyFormInfo.Close +=new FTDFormInfoCtrl.CloseDlgt(FTDForm_Closed);
                            if (_IC.ParentFailureToDeposit.pnlMidTop.Height < 415)
                            {
                                _IC.ParentFailureToDeposit.pnlTop.Height -= (415 - _IC.ParentFailureToDeposit.pnlMidTop.Height);
                            }
                            _IC.ParentFailureToDeposit.pnlMidTop.Controls.Add(_IC.FTDPenaltyFormInfo);
                            _IC.FTDPenaltyFormInfo.Visible = true;
                            _IC.FTDPenaltyFormInfo.Dock = DockStyle.Fill;
                            _IC.ParentFailureToDeposit.pnlMidTop.Visible = true;
                            _IC.ParentFailureToDeposit.spltrTop.Visible = true;
                            _IC.FTDPenaltyFormInfo.Focus();
                            currentOptionControl = _IC.FTDPenaltyFormInfo;
                            _IC.FTDPenaltyFormInfo.IC = _IC;
                            _IC.FTDPenaltyFormInfo.PenNo = _IC.FTDPenaltyGeneralCtrl.PenaltyNo;
                            _IC.FTDPenaltyFormInfo.CalcNo = _IC.FTDPenaltyGeneralCtrl.CalcNo;
                            _IC.FTDPenaltyFormInfo.ModNo = _IC.FTDPenaltyGeneralCtrl.ModNo;
                            // Substring(13) drops the first 13 characters of the tax period label
                            // and passes the rest. The label text must be at least 13 characters
                            // long, or Substring throws ArgumentOutOfRangeException.
                            _IC.FTDPenaltyFormInfo.TaxPeriod = _IC.FTDPenaltyGeneralCtrl.lblTaxPeriod.Text.Substring(13);
                            _IC.FTDPenaltyFormInfo.LoadControl();
                            _IC.ParentFailureToDeposit.ResumeLayout();
                            break;

                        // The designation letter screen goes in the bottom panel, and only that
                        // panel is disposed first.
                        case "DESG LETTER INFO":
                            if (_IC.ParentFailureToDeposit.pnlMidBottom.Controls.Count>0)
                            {
                                if (_IC.ParentFailureToDeposit.pnlMidBottom.Controls[0] is FTDDesgLetter)
                                {
                                    return;
                                }
                            }
                            DisposeBottomMiddlePanel();
                            _IC.ParentFailureToDeposit.SuspendLayout();
                            FTDDesgLetter desgLtr = new FTDDesgLetter();
                            _IC.FTDPenaltyDesgLtrCtrl = desgLtr;
                            _IC.FTDPenaltyDesgLtrCtrl.IC = _IC;
                            _IC.FTDPenaltyDesgLtrCtrl.findOpt += new FTDDesgLetter.FindOptClicked(ModuleSOL_findOpt);
                            _IC.FTDPenaltyDesgLtrCtrl.SaveDesgLetter += new FTDDesgLetter.Save(FTDDesgLtr_Save);
                            _IC.FTDPenaltyDesgLtrCtrl.Close +=new FTDDesgLetter.CloseDlgt(FTDForm_Closed);
                            _IC.FTDPenaltyDesgLtrCtrl.CancelExit += new FTDDesgLetter.CancelExitDlgt(FTDForm_CancelExit);
                            // The bottom panel gets a fixed height of 200.
                            _IC.ParentFailureToDeposit.pnlMidBottom.Height = 200;
                            _IC.ParentFailureToDeposit.pnlMidBottom.Controls.Add(desgLtr);
                            _IC.FTDPenaltyDesgLtrCtrl.Visible = true;
                            _IC.FTDPenaltyDesgLtrCtrl.Dock = DockStyle.Fill;
                            _IC.ParentFailureToDeposit.pnlMidBottom.Visible = true;
                            _IC.ParentFailureToDeposit.spltrMiddle.Visible = true;
                            _IC.FTDPenaltyDesgLtrCtrl.Focus();
                            currentOptionControl = _IC.FTDPenaltyDesgLtrCtrl;
                            // The designation letter table and the notice table both come from the
                            // general control, along with the penalty and module numbers, and are
                            // set before LoadControl.
                            _IC.FTDPenaltyDesgLtrCtrl.dtFTDDesgLtr = _IC.FTDPenaltyGeneralCtrl.dtFTDDesgLetter;
                            _IC.FTDPenaltyDesgLtrCtrl.dtNotice = _IC.FTDPenaltyGeneralCtrl.dtFTDNotice;
                            _IC.FTDPenaltyDesgLtrCtrl.PenaltyNo = _IC.FTDPenaltyGeneralCtrl.PenaltyNo;
                            _IC.FTDPenaltyDesgLtrCtrl.ModNo = _IC.FTDPenaltyGeneralCtrl.ModNo;
                            _IC.FTDPenaltyDesgLtrCtrl.LoadControl();
                            _IC.ParentFailureToDeposit.ResumeLayout();
                            break;

                    }
                    break;
            }
        }
    }
}
