/*
 * Drives the Failure to Deposit (FTD) penalty screens from the navigation form: it swaps detail
 * controls in and out of the parent form's middle panels, saves edits, and runs the penalty
 * computation. Detail editors such as ROFT and designations push their changes into the shared
 * _IC.DMIPenFTD dataset. Most of them then call the general control's btnSave_Click, so the
 * general control stays the single place a save is started. FTDPenaltyGeneralCtrl_savePenalty
 * writes the module and FTD datasets to the data file, and FTDPenaltyGeneralCtrl_process checks
 * the inputs, runs ComputePenaltyResults and keeps copies of the regular or optimized results on
 * the general control.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DMICustomMessageBox;

namespace InterestNet
{
    public sealed partial class FormNav
    {

        /// <summary>
        /// Clears the lower middle panel by checking which known control type sits at index 0, then
        /// removing, disposing and nulling the matching _IC reference. Only the first control is
        /// examined, and an unknown type leaves the panel unchanged.
        /// </summary>
        private void DisposeBottomMiddlePanel()
        {
            if (_IC.ParentFailureToDeposit.pnlMidBottom.Controls.Count > 0)
            {
                if (_IC.ParentFailureToDeposit.pnlMidBottom.Controls[0] is ModuleEditCtrl)
                {
                    // The shared reference is set to null after disposal so that later code
                    // creating or testing _IC.ModuleEdit sees that no live editor exists.
                    _IC.ParentFailureToDeposit.pnlMidBottom.Controls.Remove(_IC.ModuleEdit);
                    _IC.ModuleEdit.Dispose();
                    _IC.ModuleEdit = null;
                }
                else if (_IC.ParentFailureToDeposit.pnlMidBottom.Controls[0] is FTDNotice)
                {
                    _IC.ParentFailureToDeposit.pnlMidBottom.Controls.Remove(_IC.FTDPenaltyNoticeCtrl);
                    _IC.FTDPenaltyNoticeCtrl.Dispose();
                    _IC.FTDPenaltyNoticeCtrl = null;
                }
                else if (_IC.ParentFailureToDeposit.pnlMidBottom.Controls[0] is ReportSelectionCtrl)
                {
                    _IC.ParentFailureToDeposit.pnlMidBottom.Controls.Remove(_IC.ReportSelection);
                    _IC.ReportSelection.Dispose();
                    _IC.ReportSelection = null;
                }
                else if (_IC.ParentFailureToDeposit.pnlMidBottom.Controls[0] is FTDDesgLetter)
                {
                    _IC.ParentFailureToDeposit.pnlMidBottom.Controls.Remove(_IC.FTDPenaltyDesgLtrCtrl);
                    _IC.FTDPenaltyDesgLtrCtrl.Dispose();
                    _IC.FTDPenaltyDesgLtrCtrl = null;
                }
                else if (_IC.ParentFailureToDeposit.pnlMidBottom.Controls[0] is FTDHolidayCtrl)
                {
                    _IC.ParentFailureToDeposit.pnlMidBottom.Controls.Remove(_IC.FTDPenaltyHolidayCtrl);
                    _IC.FTDPenaltyHolidayCtrl.Dispose();
                    _IC.FTDPenaltyHolidayCtrl = null;
                }
            }
        }

        /// <summary>
        /// Clears the upper middle panel in the same way as DisposeBottomMiddlePanel, but for the
        /// top-panel editors.
        /// </summary>
        private void DisposeTopMiddlePanel()
        {
            if (_IC.ParentFailureToDeposit.pnlMidTop.Controls.Count > 0)
            {
                if (_IC.ParentFailureToDeposit.pnlMidTop.Controls[0] is AddTxnToPenaltyCtrl)
                {
                    _IC.ParentFailureToDeposit.pnlMidTop.Controls.Remove(_IC.AddTxnToPenalty);
                    _IC.AddTxnToPenalty.Dispose();
                    _IC.AddTxnToPenalty = null;
                }
                else if (_IC.ParentFailureToDeposit.pnlMidTop.Controls[0] is FTDDesignations)
                {
                    _IC.ParentFailureToDeposit.pnlMidTop.Controls.Remove(_IC.FTDPenaltyDesgCtrl);
                    _IC.FTDPenaltyDesgCtrl.Dispose();
                    _IC.FTDPenaltyDesgCtrl = null;
                }
                else if (_IC.ParentFailureToDeposit.pnlMidTop.Controls[0] is FTDFormInfoCtrl)
                {
                    _IC.ParentFailureToDeposit.pnlMidTop.Controls.Remove(_IC.FTDPenaltyFormInfo);
                    _IC.FTDPenaltyFormInfo.Dispose();
                    _IC.FTDPenaltyFormInfo = null;
                }
                else if (_IC.ParentFailureToDeposit.pnlMidTop.Controls[0] is FTDRoft)
                {
                    _IC.ParentFailureToDeposit.pnlMidTop.Controls.Remove(_IC.FTDPenaltyRoftCtrl);
                    _IC.FTDPenaltyRoftCtrl.Dispose();
                    _IC.FTDPenaltyRoftCtrl = null;
                }
                else if (_IC.ParentFailureToDeposit.pnlMidTop.Controls[0] is FTDGeneral)
                {
                    // The general control is only removed, not disposed or nulled, because the
                    // close handlers add this same _IC.FTDPenaltyGeneralCtrl instance back into
                    // pnlMidTop.
                    _IC.ParentFailureToDeposit.pnlMidTop.Controls.Remove(_IC.FTDPenaltyGeneralCtrl);
                }
                else if (_IC.ParentFailureToDeposit.pnlMidTop.Controls[0] is FTDCP568)
                {
                    _IC.ParentFailureToDeposit.pnlMidTop.Controls.Remove(_IC.FTDPenaltyCP568Ctrl);
                    _IC.FTDPenaltyCP568Ctrl.Dispose();
                    _IC.FTDPenaltyCP568Ctrl = null;
                    // Closing CP568 also disposes any report selection control held in
                    // _IC.ReportSelection, whether or not it is currently shown.
                    if (_IC.ReportSelection != null)
                    {
                        _IC.ReportSelection.Dispose();
                        _IC.ReportSelection = null;
                    }
                }
            }
        }

        //  Saving and handling unsaved changes
        #region Saving Changes

        private bool CheckForFTDPenaltyChanges()
        {
            // An enabled Save button on the general control serves as the marker for unsaved FTD
            // edits; when it is disabled the method returns false and shows no prompt.
            if (_IC.FTDPenaltyGeneralCtrl.btnSave.Enabled)
            {
                // Yes runs the save handler and No runs the cancel handler; both then fall through
                // to return false so the caller continues.
                DialogResult res = DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "Save Changes?", "Unsaved Changes",
                                                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (res == DialogResult.Yes)
                {
                    _IC.FTDPenaltyGeneralCtrl.btnSave_Click(null, null);
                }
                else if (res == DialogResult.No)
                {
                    _IC.FTDPenaltyGeneralCtrl.btnCancel_Click(null, null);
                }
                else
                {
                    // Returning true means the user chose Cancel, so the caller should stop
                    // whatever navigation prompted the check.
                    return true;
                }
            }
            return false;
        }
        #region FTD Penalty

        /// <summary>
        /// Saving notice data is passed to the general control's save handler; the result is always
        /// 0.
        /// </summary>
        private int FTDNotice_Save(TypedDataSets.dsPenFTD.PenFTDNoticeDataTable dtNotice)
        {
            var ret = 0;
            _IC.FTDPenaltyGeneralCtrl.btnSave_Click(null, null);
            return ret;
        }

        /// <summary>
        /// Credit transactions are saved through the general control's save handler, just like the
        /// notice data.
        /// </summary>
        private void FTDCredits_Save(AddTxnToPenaltyCtrl ctrl, int modNo, int penNo)
        {
           
            _IC.FTDPenaltyGeneralCtrl.btnSave_Click(null, null);
        }

        /// <summary>
        /// Merges the ROFT editor's liability and designation tables into the shared FTD dataset,
        /// then saves through the general control. Nothing happens unless the editor reports
        /// DataChanged, and the result is always 0.
        /// </summary>
        private int FTDROFT_Save()
        {
            var ret = 0;
            if (_IC.FTDPenaltyRoftCtrl.DataChanged)
            {
                // DataTable.Merge matches rows by primary key, so edited rows update their
                // counterparts in _IC.DMIPenFTD and new rows are appended.
                _IC.DMIPenFTD.PenFTDLiability.Merge(_IC.FTDPenaltyRoftCtrl.dtFTDLiab);
                _IC.DMIPenFTD.PenFTDDesg.Merge(_IC.FTDPenaltyRoftCtrl.dtFTDDesg);
                if (_IC.FTDPenaltyRoftCtrl.TaxDueChanged)
                {
                    // The net tax due on the general screen is overwritten only when the ROFT
                    // editor flags a tax change, so a manually entered figure survives other ROFT
                    // edits.
                    _IC.FTDPenaltyGeneralCtrl.txtNetTaxDue.doubleValue = _IC.FTDPenaltyRoftCtrl.TaxDue;
                }
                _IC.FTDPenaltyGeneralCtrl.btnSave_Click(null, null);
            }
            return ret;
        }

        /// <summary>
        /// Syncs the stored designation rows for one ModNo/PenNo/CalcNo with the editor's
        /// dtDesgUnsorted grid in two passes. The first pass deletes stored rows that have no
        /// matching grid row, and the second adds or updates a stored row for every grid row. It
        /// then saves through the general control.
        /// </summary>
        private int FTDDesg_Save()
        {
            var ret = 0;
            if (_IC.FTDPenaltyDesgCtrl.DataChanged)
            {
                var modNo = _IC.FTDPenaltyDesgCtrl.ModNo;
                var penNo = _IC.FTDPenaltyDesgCtrl.PenaltyNo;
                var calcNo = _IC.FTDPenaltyDesgCtrl.CalcNo;
                // Only current rows are selected, so rows deleted earlier but not yet saved are
                // not compared again.
                var dr = _IC.DMIPenFTD.PenFTDDesg.Select("ModNo = " + modNo + " AND PenNo = " + penNo + " AND CalcNo = " + calcNo, "", DataViewRowState.CurrentRows);

                //Loop through the records in Penalty desg and perform these items
                //1.  Compare the records in the Penalty Desg to the records in the dtDesgUnsorted datatable and delete the record in the Penalty desg if removed in dtDesgUnsorted
                foreach (TypedDataSets.dsPenFTD.PenFTDDesgRow row in dr)
                {
                    // A stored row matches when a grid row has the same credit transaction number,
                    // the same liability due date and the same period end.
                    var found = false;
                    var rows = _IC.FTDPenaltyDesgCtrl.dtDesgUnsorted.Select("TxnNo = " + row.CreditTxnNo, "", DataViewRowState.CurrentRows);
                    foreach (DataRow r in rows)
                    {
                        // Stored dates are integer dates and grid dates are DateTime values, so
                        // each side is converted before comparing. For short rows (ShortInd not 0)
                        // the grid's PerEnd must equal DateTime.MinValue rather than the stored
                        // period end.
                        if (Convert.ToDateTime(r["DateDue"]) == DataUtil.IntDateToDateTime(row.LiabDueDT))
                            if (Convert.ToDateTime(r["PerEnd"]) ==
                                (Convert.ToInt32(r["ShortInd"]) == 0 ? DataUtil.IntDateToDateTime(row.LiabPerEndDT) : DateTime.MinValue))
                            {
                                found = true;
                                break;
                            }
                    }
                    if (!found)
                    {
                        // Select returned an array, so deleting inside this loop does not disturb
                        // the enumeration. A row added but not yet saved is removed outright; any
                        // other row is marked Deleted until the save.
                        row.Delete();
                    }
                }

                //2.  If records are found in the dtDesgUnsorted, those found data table rows would be shown on the screen
                //      but the Penalty Desg record does not exist.  In that case, add a new record in the Penalty Desg.
                foreach (DataRow r in _IC.FTDPenaltyDesgCtrl.dtDesgUnsorted.Rows)
                {
                    var txnNo = (int) r["TxnNo"];
                    var liabDue = Convert.ToDateTime(r["DateDue"]);
                    var liabDueDT = DataUtil.DateTimeToIntDate(liabDue);
                    // Short rows carry no period end: the DateTime becomes MinValue and the
                    // integer form becomes 0. This is the same convention the first pass matches
                    // against.
                    var perEnd = (int)r["ShortInd"] == 0 ? Convert.ToDateTime(r["PerEnd"]) : DateTime.MinValue;
                    var perEndDT = (int)r["ShortInd"] == 0 ? DataUtil.DateTimeToIntDate(perEnd) : 0;
                    // The lookup uses the full six-part key, so a grid row whose period end or due
                    // date changed finds no match and is added as a new row. The first pass has
                    // already deleted the old one.
                    var foundRow = _IC.DMIPenFTD.PenFTDDesg.FindByModNoPenNoCalcNoCreditTxnNoLiabDueDTLiabPerEndDT(modNo, penNo, calcNo, txnNo, liabDueDT, perEndDT);

                    if (foundRow != null)
                    {
                        var change = false;
                        // A stored row is rewritten when its short or hard-amount flag differs
                        // from the grid, or when it is a hard amount whose value differs. For a
                        // row without a hard amount, any stored nonzero amount also triggers a
                        // rewrite, which sets it back to 0.
                        if (foundRow.ShortInd != (int)r["ShortInd"] || foundRow.HardAMT != (int)r["HardAmtInd"])
                        {
                            change = true;
                        }
                        else if ((int)r["HardAmtInd"] == 1 && !DataUtil.CompareDoubles(foundRow.Amount, (double)r["DesgAmt"]))
                        {
                            change = true;
                        }
                        else if (!DataUtil.CompareDoubles(foundRow.Amount, 0))
                        {
                            change = true;
                        }
                        if (change)
                        {
                            foundRow.ShortInd = (int)r["ShortInd"];
                            foundRow.HardAMT = (int)r["HardAmtInd"];
                            // Only hard-amount rows keep the grid's DesgAmt; all others store 0.
                            foundRow.Amount = foundRow.HardAMT == 1 ? (double)r["DesgAmt"] : 0;
                        }
                    }
                    else
                    {
                        // New rows follow the same amount rule as updated rows and take their keys
                        // from the current penalty and calculation.
                        var newR = _IC.DMIPenFTD.PenFTDDesg.NewPenFTDDesgRow();
                        newR.ModNo = modNo;
                        newR.PenNo = penNo;
                        newR.CalcNo = calcNo;
                        newR.CreditTxnNo = txnNo;
                        newR.LiabDueDT = liabDueDT;
                        newR.ShortInd = (int)r["ShortInd"];
                        newR.HardAMT = (int)r["HardAmtInd"];
                        newR.Amount = newR.HardAMT == 1 ? (double)r["DesgAmt"] : 0;
                        newR.LiabPerEndDT = perEndDT;
                        _IC.DMIPenFTD.PenFTDDesg.AddPenFTDDesgRow(newR);
                    }
                }
                _IC.FTDPenaltyGeneralCtrl.btnSave_Click(null, null);
            }
            return ret;
        }

        /// <summary>
        /// Saving the designation letter goes straight to the general control's save handler; the
        /// result is always 0.
        /// </summary>
        private int FTDDesgLtr_Save()
        {
            var ret = 0;
            _IC.FTDPenaltyGeneralCtrl.btnSave_Click(null, null);
            return ret;
        }

        /// <summary>
        /// Records the control whose exit was cancelled on the parent form, so the parent knows
        /// which editor still holds unsaved work.
        /// </summary>
        private void FTDForm_CancelExit(UserControl ctrl)
        {
            _IC.ParentFailureToDeposit.UnsavedControl = ctrl;
        }

        /// <summary>
        /// Closes the current option control and restores what should show next. Editors that
        /// replaced the general control in the top panel are disposed, and the general control is
        /// put back. Bottom-panel controls are disposed, focus moves to whatever sits in the top
        /// panel, and the lower panel is hidden. In every case, a non-null ctrl is then passed to
        /// the FTD module option's AfterValidateClick.
        /// </summary>
        private void FTDForm_Closed(Control ctrl)
        {
            if (currentOptionControl is FTDFormInfoCtrl || currentOptionControl is FTDDesignations || currentOptionControl is FTDRoft || currentOptionControl is FTDCP568)
            {
                // These defaults are overwritten by the heights CP568 saved before they are
                // applied, because the resize happens only in the CP568 branch.
                var pnlTopHeightTemp = 10;
                var pnlMidTopHeightTemp = 10;
                var pnlMidBottomHeightTemp = 10;

                if (currentOptionControl is FTDFormInfoCtrl)
                {
                    _IC.FTDPenaltyFormInfo.Dispose();
                    _IC.FTDPenaltyFormInfo = null;
                }
                else if (currentOptionControl is FTDDesignations)
                {
                    _IC.FTDPenaltyDesgCtrl.Dispose();
                    _IC.FTDPenaltyDesgCtrl = null;
                }
                else if (currentOptionControl is FTDRoft)
                {
                    _IC.FTDPenaltyRoftCtrl.Dispose();
                    _IC.FTDPenaltyRoftCtrl = null;
                }
                else if (currentOptionControl is FTDCP568)
                {
                    // The heights are read before Dispose, since the saved values live on the
                    // CP568 control itself.
                    pnlTopHeightTemp = _IC.FTDPenaltyCP568Ctrl.HoldPnlTopHeight;
                    pnlMidTopHeightTemp = _IC.FTDPenaltyCP568Ctrl.HoldPnlMidTopHeight;
                    pnlMidBottomHeightTemp = _IC.FTDPenaltyCP568Ctrl.HoldPnlMidBottomHeight;
                    _IC.FTDPenaltyCP568Ctrl.Dispose();
                    _IC.FTDPenaltyCP568Ctrl = null;
                }

                //Reset the passed panel sizes if the reference control is FTD CP568
                if (currentOptionControl is FTDCP568)
                {
                    // CP568 restores the layout it changed: the saved panel heights, the general
                    // control on top, the report selection below, and both splitters visible.
                    // Focus then goes to the report selection.
                    _IC.ParentFailureToDeposit.pnlTop.Height = pnlTopHeightTemp;
                    _IC.ParentFailureToDeposit.pnlMidTop.Height = pnlMidTopHeightTemp;
                    _IC.ParentFailureToDeposit.pnlMidBottom.Height = pnlMidBottomHeightTemp;
                    _IC.ParentFailureToDeposit.pnlMidTop.Controls.Add(_IC.FTDPenaltyGeneralCtrl);
                    _IC.ParentFailureToDeposit.pnlMidBottom.Controls.Add(_IC.ReportSelection);
                    _IC.ParentFailureToDeposit.pnlMidTop.Visible = true;
                    _IC.ParentFailureToDeposit.pnlMidBottom.Visible = true;
                    _IC.ParentFailureToDeposit.spltrTop.Visible = true;
                    _IC.ParentFailureToDeposit.spltrMiddle.Visible = true;
                    currentOptionControl = _IC.ReportSelection;
                }
                else
                {
                    _IC.ParentFailureToDeposit.pnlMidTop.Controls.Add(_IC.FTDPenaltyGeneralCtrl);
                    currentOptionControl = _IC.FTDPenaltyGeneralCtrl;

                    // Keeps the restored general control at least 418 pixels tall by shrinking the
                    // top panel by the shortfall. For example, a middle panel of 400 pixels
                    // reduces pnlTop by 18.
                    if (_IC.ParentFailureToDeposit.pnlMidTop.Height < 418)
                    {
                        _IC.ParentFailureToDeposit.pnlTop.Height = _IC.ParentFailureToDeposit.pnlTop.Height -
                                                                    (418 - _IC.ParentFailureToDeposit.pnlMidTop.Height);
                    }
                }
                currentOptionControl.Focus();
            }
            else
            {
                if (currentOptionControl is FTDNotice)
                {
                    // Disposing a WinForms control also removes it from its parent's Controls
                    // collection, so these branches need no explicit Remove.
                    _IC.FTDPenaltyNoticeCtrl.Dispose();
                    _IC.FTDPenaltyNoticeCtrl = null;
                }
                else if (currentOptionControl is ReportSelectionCtrl)
                {
                    _IC.ReportSelection.Dispose();
                    _IC.ReportSelection = null;
                }
                else if (currentOptionControl is FTDDesgLetter)
                {
                    _IC.FTDPenaltyDesgLtrCtrl.Dispose();
                    _IC.FTDPenaltyDesgLtrCtrl = null;
                }
                else if (currentOptionControl is FTDHolidayCtrl)
                {
                    _IC.FTDPenaltyHolidayCtrl.Dispose();
                    _IC.FTDPenaltyHolidayCtrl = null;
                }
                // The next control to focus is chosen from the type at index 0 of the top panel.
                // When the top panel is empty, focus is not moved.
                if (_IC.ParentFailureToDeposit.pnlMidTop.Controls.Count > 0)
                {
                    if (_IC.ParentFailureToDeposit.pnlMidTop.Controls[0] is AddTxnToPenaltyCtrl)
                    {
                        currentOptionControl = _IC.AddTxnToPenalty;
                    }
                    else if (_IC.ParentFailureToDeposit.pnlMidTop.Controls[0] is FTDDesignations)
                    {
                        currentOptionControl = _IC.FTDPenaltyDesgCtrl;
                    }
                    else if (_IC.ParentFailureToDeposit.pnlMidTop.Controls[0] is FTDFormInfoCtrl)
                    {
                        currentOptionControl = _IC.FTDPenaltyFormInfo;
                    }
                    else if (_IC.ParentFailureToDeposit.pnlMidTop.Controls[0] is FTDGeneral)
                    {
                        currentOptionControl = _IC.FTDPenaltyGeneralCtrl;
                    }
                    else if (_IC.ParentFailureToDeposit.pnlMidTop.Controls[0] is FTDRoft)
                    {
                        currentOptionControl = _IC.FTDPenaltyRoftCtrl;
                    }
                    else if (_IC.ParentFailureToDeposit.pnlMidTop.Controls[0] is FTDCP568)
                    {
                        currentOptionControl = _IC.FTDPenaltyCP568Ctrl;
                    }
                    currentOptionControl.Focus();
                }
                // Bottom-panel controls are closed by hiding the lower panel and its splitter
                // rather than by resizing.
                _IC.ParentFailureToDeposit.pnlMidBottom.Visible = false;
                _IC.ParentFailureToDeposit.spltrMiddle.Visible = false;
            }
            if (ctrl != null)
            {
                _IC.ModOptionFTDPenalty.AfterValidateClick(ctrl);
            }
        }

        /// <summary>
        /// Closes the add-transaction editor, or whatever option control is current, and puts the
        /// general control back into the top panel. If the general control is already current, it
        /// returns at once and Ctrl2 is not forwarded.
        /// </summary>
        private void FTDForm_Closed(AddTxnToPenaltyCtrl ctrl, Control Ctrl2)
        {
            if (currentOptionControl is FTDGeneral)
            {
                return;
            }
            // The current control is removed before disposal, and the IsDisposed check avoids
            // disposing a control twice.
            _IC.ParentFailureToDeposit.pnlMidTop.Controls.Remove(currentOptionControl);
            if (currentOptionControl != null
                && !currentOptionControl.IsDisposed)
            {
                currentOptionControl.Dispose();
            }
            // The add-transaction reference is cleared even when a different control was current,
            // so a fresh editor is built next time.
            _IC.AddTxnToPenalty = null;
            currentOptionControl = null;
            _IC.ParentFailureToDeposit.pnlMidTop.Controls.Add(_IC.FTDPenaltyGeneralCtrl);
            currentOptionControl = _IC.FTDPenaltyGeneralCtrl;
            currentOptionControl.Focus();
            if (Ctrl2 != null)
            {
                _IC.ModOptionFTDPenalty.AfterValidateClick(Ctrl2);
            }
        }

        /// <summary>
        /// Saves IRS form information through the general control, but only when that editor
        /// reports changes; the result is always 0.
        /// </summary>
        private int FTDIRSForm_Save()
        {
            var ret = 0;
            if (_IC.FTDPenaltyFormInfo.DataChanged)
            {
                _IC.FTDPenaltyGeneralCtrl.btnSave_Click(null, null);
            }
            return ret;
        }


        /// <summary>
        /// Writes the module dataset, then the FTD dataset, to the current data file. Either save
        /// failing shows an error code and returns at once, which skips the reset of ChangesMade
        /// and the reload, so the general control stays marked as changed. After the writes, the
        /// general control is marked clean and reloaded.
        /// </summary>
        public void FTDPenaltyGeneralCtrl_savePenalty()
        {
            if (_IC.DMIModule != null)
            {
                // DataSet.GetChanges returns null when no row has been added, changed or deleted,
                // so an unchanged dataset is not written.
                if (_IC.DMIModule.GetChanges() == null)
                {
                    //no records changed
                }
                else
                { 
                DataSet oDsPenOMod = _IC.DMIModule;
                DataSet oDsGeneral = _IC.DMIGeneral;
                // The datasets are passed by ref, so the data layer may replace them; the locals
                // are used so _IC's own fields are not passed by ref.
                var errCode = DataVdb.vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref oDsPenOMod, ref oDsGeneral);
                if (errCode != 0)
                {
                    DMIMessageBox.Show(_IC.ParentFailureToDeposit, "An error occurred while saving the Penalty Summary data to disk.  Please contact Support and provide the following error code: " + errCode, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                    }
                }
            }
            if (_IC.DMIPenFTD != null)
            {
                if (_IC.DMIPenFTD.GetChanges() == null)
                {
                    //no records changed
                }
                else
                { 
                    DataSet oDsPenFTD = _IC.DMIPenFTD;
                DataSet oDsGeneral = _IC.DMIGeneral;
                // Before the first FTD save to a file, the FTD tables may not exist yet. In that
                // case the whole dsPenFTD schema is added before saving changes.
                var ret = DataVdb.vdbDataLayer.CheckTableExists(_IC.CurrentDataFile.FilePath, _IC.DMIPenFTD.PenFTDCalc.TableName, false);
                if (ret == 0)
                {//If ret = 0 the table does not exist yet, as happens after upgrading from a lower version.
                    var retList = new System.Collections.ArrayList();
                    retList.Add("dsPenFTD");
                    int r = DataVdb.vdbDataLayer.AddDataSetToVDB(_IC.CurrentDataFile.FilePath, retList);
                    if (r != 0)
                    {
                        DMIMessageBox.Show(_IC.MainFrm, "Error initializing FTD Penalty.  Please contact Support  and provide the following error code: " + r);
                        return;
                    }
                }

                var errCode = DataVdb.vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref oDsPenFTD, ref oDsGeneral);
                if (errCode != 0)
                {
                    DMIMessageBox.Show(_IC.ParentFailureToDeposit, "An error occurred while saving the FTD Penalty data to disk.  Please contact Support and provide the following error code: " + errCode, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                    }
                    // The FTD penalty flag on the main menu is set only after changes have
                    // actually been written.
                    _IC.MainformMenu.PenaltyFlag(InterestNetMenu.Penalties.FailDpt, true);
                    }
            }
            // Reloading rebuilds the general control from the saved data, so its grids reflect the
            // data as written.
            _IC.FTDPenaltyGeneralCtrl.ChangesMade = false;
            _IC.FTDPenaltyGeneralCtrl.LoadControl();
        }

        #endregion

        #region Command Button Procs

        #region FTD Penalty

        /// <summary>
        /// Computes the FTD penalty for the current calculation. A calcType of 2 produces the
        /// optimized result, and any other value produces the regular result. After input checks,
        /// it builds the calculation request, runs ComputePenaltyResults, and stores both the
        /// summed result and a copy of the full computation output on the general control.
        /// </summary>
        private void FTDPenaltyGeneralCtrl_process(int calcType)
        {
            if (_ind.DateCurrent > _ind.DateExpiration)
            {
                DMIMessageBox.Show(_IC.MainFrm, "The license for this system has expired.  Please contact Support to obtain a valid system license.", "License Expired", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            var modNo = _IC.FTDPenaltyGeneralCtrl.ModNo;
            var penNo = _IC.FTDPenaltyGeneralCtrl.PenaltyNo;
            var calcNo = _IC.FTDPenaltyGeneralCtrl.CalcNo;
            var comp2014 = _ind.Features.Contains(102) || _ind.Features.Contains(104) ? 1 : 0;
            // The return due date is an eight-digit integer. Integer division by 10000 gives the
            // first four digits as the year, and characters 4–5 and 6–7 of its string form give
            // the month and day.
            var returnDueDate = new DateTime(Convert.ToInt32(_IC.FTDPenaltyGeneralCtrl.ReturnDueDate / 10000), Convert.ToInt32(_IC.FTDPenaltyGeneralCtrl.ReturnDueDate.ToString().Substring(4, 2)), Convert.ToInt32(_IC.FTDPenaltyGeneralCtrl.ReturnDueDate.ToString().Substring(6, 2)));

            // A visible calculation definition panel means an add, edit or copy is still open, so
            // processing waits until it is saved.
            if (_IC.FTDPenaltyGeneralCtrl.pnlCalcDef.Visible)
            {
                DMIMessageBox.Show(_IC.MainFrm, "Save the current calculation prior to processing.", "Add/Edit/Copy Calc in Process", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The penalty summary and active calculation tables are refreshed from the screen
            // before any of the checks below. A rejected run still leaves these tables updated.
            _IC.FTDPenaltyGeneralCtrl.FTDProcs.UpdatePenaltySummary(_IC.FTDPenaltyGeneralCtrl.Penalties, modNo, penNo,
                                                            _IC.FTDPenaltyGeneralCtrl.ddbReturnDueDate.IntDateYYYYMMDD, _IC.FTDPenaltyGeneralCtrl.ddbRunTo.IntDateYYYYMMDD);

            _IC.FTDPenaltyGeneralCtrl.FTDProcs.UpdateActiveCalcs(_IC.FTDPenaltyGeneralCtrl.ActiveCalcs, _IC.FTDPenaltyGeneralCtrl.dtStates, modNo, penNo, calcNo,
                                                    _IC.FTDPenaltyGeneralCtrl.lbCalcs.Text, _IC.FTDPenaltyGeneralCtrl.chkElecDep.Checked, _IC.FTDPenaltyGeneralCtrl.rdoSemiWeekly.Checked,
                                                    _IC.FTDPenaltyGeneralCtrl.StateSelected.ToString(), _IC.FTDPenaltyGeneralCtrl.txtNetTaxDue.doubleValue, Convert.ToInt32(_IC.FTDPenaltyGeneralCtrl.cbBasePerCode.SelectedValue)
                                                    , _IC.FTDPenaltyGeneralCtrl.chkWaivePenalty.Checked);

            // Compute returns DBNull when there are no rows or all values are null, and that case
            // is treated as a total of 0.
            var totalLiab = _IC.FTDPenaltyGeneralCtrl.dtROFTGrid.Compute("SUM(LiabAmt)", "");
            var ttlLiab = totalLiab.GetType() == Type.GetType("System.DBNull") ? 0.0 : Convert.ToDouble(totalLiab);

            // Totals below a cent count as no liability, so a total of 0.005 stops processing
            // here.
            if (ttlLiab < .009)
            {
                DMIMessageBox.Show(_IC.MainFrm, "At least 1 liability must be entered in order for the penalty to be computed.", "No Penalty to Compute", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Make sure the total liability is over the IRS threshold for the tax period.
            if (comp2014 == 1)
            {
                // The threshold depends on the tax period end. For example, a total of 2400 for a
                // period after the cutoff is below 2500.001 and stops processing, while 2600
                // passes.
                if ((_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd <= new DateTime(2000, 12, 31) && ttlLiab < 1000.001) || (_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd >= new DateTime(2001, 01, 01) && ttlLiab < 2500.001))
                {
                    DMIMessageBox.Show(_IC.MainFrm, "The total liability is under the IRS threshold of $1,000 for tax years prior to 2001 or $2,500 for all other years.  Therefore, no penalty will be computed.",
                                          "No Penalty to Compute", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }

            var taxTotal = _IC.FTDPenaltyGeneralCtrl.txtNetTaxDue.doubleValue;

            // For example, liabilities totalling 3000 against a net tax due of 3600 differ by 600,
            // which exceeds 500.001, so the computation is refused.
            if (comp2014 == 1 && Math.Abs(ttlLiab - taxTotal) > 500.001)
            {
                DMIMessageBox.Show(_IC.MainFrm, "The Net Tax Due differs from the total liabilities entered by more than $500.00.  The penalty will not be computed until one or both these figures are correct.",
                                      "No Penalty to Compute", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }


            if (comp2014 == 1 && Convert.ToInt32(_IC.FTDPenaltyGeneralCtrl.cbBasePerCode.SelectedValue) == 0)
            {
                DMIMessageBox.Show(_IC.MainFrm, "The penalty may not be computed unless the Base Period Code is a value other than zero.",
                                      "Invalid Base Period Code", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The computation takes a table of calculation numbers; here it holds a single row for
            // the current penalty and calculation.
            var calcNos = new TypedDataSets.PenaltySystemData.CalcNosDataTable();
            var row = calcNos.NewCalcNosRow();
            row.CalcNo = calcNo;
            row.PenNo = penNo;
            calcNos.AddCalcNosRow(row);

            var runPenValue = new TypedDataSets.PenaltyCompIn.RunPenDataTable();
            // The second RunPen value is 2 when short transaction codes are in use and 1
            // otherwise.
            runPenValue.AddRunPenRow(1, _IC.FTDPenaltyGeneralCtrl.UseShortTranCodes ? 2 : 1);

            // Only the previous result set of the kind being recomputed is disposed, so a regular
            // run leaves the optimized results in place, and the reverse.
            if (calcType == 2)
            {
                if (_IC.FTDPenaltyGeneralCtrl.CompOptimizedResults != null)
                {
                    _IC.FTDPenaltyGeneralCtrl.CompOptimizedResults.Dispose();
                    _IC.FTDPenaltyGeneralCtrl.CompOptimizedResults = null;
                }
            }
            else
            {
                if (_IC.FTDPenaltyGeneralCtrl.CompRegularResults != null)
                {
                    _IC.FTDPenaltyGeneralCtrl.CompRegularResults.Dispose();
                    _IC.FTDPenaltyGeneralCtrl.CompRegularResults = null;
                }
            }

            using (var comp = new ComputePenaltyResults(ref _IC))
            {
                comp.ModNo = modNo;
                comp.PenNo = penNo;
                comp.CalcNos = calcNos;
                comp.InterestComponant = false;
                comp.RunPen = runPenValue;
                comp.PenaltySummary = _IC.FTDPenaltyGeneralCtrl.Penalties;
                comp.RetDueDate = returnDueDate;
                comp.dtFTDCalcs = _IC.FTDPenaltyGeneralCtrl.ActiveCalcs;
                comp.dtFTDCredits = _IC.FTDPenaltyGeneralCtrl.dtCreditsGrid;
                comp.dtFTDDesg = _IC.FTDPenaltyGeneralCtrl.dtFTDDesg;
                comp.dtFTDMakeupDates = _IC.FTDPenaltyGeneralCtrl.dtMakeupDates;
                comp.dtFTDNotice = _IC.FTDPenaltyGeneralCtrl.dtFTDNotice;
                comp.dtFTDROFT = _IC.FTDPenaltyGeneralCtrl.dtROFTGrid;
                comp.PeriodEndFTD = _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd;
                // FTDOptimize is derived from calcType: 1 for an optimized run, 0 for a regular
                // one.
                comp.FTDOptimize = calcType == 2 ? 1 : 0;
                comp.RunToFTD = new DateTime(Convert.ToInt32(_IC.FTDPenaltyGeneralCtrl.RunToDate / 10000),
                                      Convert.ToInt32(_IC.FTDPenaltyGeneralCtrl.RunToDate.ToString().Substring(4, 2)),
                                      Convert.ToInt32(_IC.FTDPenaltyGeneralCtrl.RunToDate.ToString().Substring(6, 2)));
                ArrayList discrep = null;
                // A nonzero Success means the computation failed; the results are then cleared
                // with ClearResults(3) and nothing is stored.
                comp.RunComps(ref discrep, true);
                if (comp.Success != 0)
                {
                    _IC.FTDPenaltyGeneralCtrl.ClearResults(3);
                    return;
                }

                TypedDataSets.PenaltyCalcResults.PenaltyResultsRow rowResult;
                // The displayed result is the sum of the three result columns in the first results
                // row.
                rowResult = (TypedDataSets.PenaltyCalcResults.PenaltyResultsRow)comp.CalcResults.PenaltyResults.Rows[0];
                if (calcType == 2)
                {
                    _IC.FTDPenaltyGeneralCtrl.ResultOpt = rowResult.p104001_res + rowResult.p104002_res + rowResult.p104003_res;
                }
                else
                {
                    _IC.FTDPenaltyGeneralCtrl.ResultReg = rowResult.p104001_res + rowResult.p104002_res + rowResult.p104003_res;
                }

                if (calcType != 2)
                {
                    // CompOut is copied because the computation object is disposed when the using
                    // block ends, while the general control keeps these results afterward.
                    _IC.FTDPenaltyGeneralCtrl.CompRegularResults = (TypedDataSets.PenaltyCompOut)comp.CompOut.Copy();
                }
                else
                {
                    _IC.FTDPenaltyGeneralCtrl.CompOptimizedResults = (TypedDataSets.PenaltyCompOut)comp.CompOut.Copy();
                }
            } // using comp
        }
        #endregion

        #endregion
        #endregion
    }
}
