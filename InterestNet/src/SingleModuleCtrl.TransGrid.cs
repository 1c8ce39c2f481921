/*
 * Shows and edits the transactions of one selected module in a spreadsheet grid. _fileTranscripts
 * holds every module's rows. RefreshTransTbl copies the current module's rows that pass
 * _tranFilter into a new table, and RefreshTrans merges pending edits from the previous copy back
 * into _fileTranscripts before replacing it. RefreshTrans then loads the code lists and calls
 * ResetGrid, which rebinds through ResetGridFormat and puts the active row back on _currentTxnNo.
 * The SelectedModule setter drives this sequence and asks the user to save before switching
 * modules. Flags such as _loading, TranFilterChg and SortClick are set just before a call and
 * cleared after it, because they change what the called code does.
 */
using System;
using System.Data;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using IxdaRix;
using System.Collections.Generic;
using System.Linq;

namespace InterestNet
{
    /// <summary>
    /// Summary description for SingleModuleCtrl.
    /// </summary>
    public partial class SingleModuleCtrl : UserControl
    {
        /// <summary>
        /// Setting a module number loads that module into the grid, or asks to save unsaved changes
        /// first. Zero clears the grid. A Cancel answer keeps the previous module.
        /// </summary>
        public int SelectedModule
        {
            get => _selectedModule;
            // Clearing runOnce makes the next ResetGridFormat call redo the full column layout,
            // not just the rebinding.
            set
            {
                //XRAM(000024) 012116 ----------
                runOnce = false;

                // After this step OldModNo holds the module being left. The later comparison with
                // the new value can then tell a real switch from setting the same number again.
                if (OldModNo != _selectedModule)
                {
                    OldModNo = _selectedModule;
                }
                //----------
                _selectedModule = value;
                // Moving focus to the save button and running DoEvents lets pending window
                // messages be handled before the grid is checked for changes.
                btnTransSave.Focus();
                Application.DoEvents();

                // Zero means no module is selected. The rows are cleared and the setter returns
                // before the ClearResults call at the end.
                if (_selectedModule == 0)
                {
                    GridTrans_Sheet1.Rows.Count = 0;
                    ResetGrid(true);
                    return;
                }
                else
                {
                    // Without a CheckForChanges delegate, only the new number is stored and
                    // nothing is loaded.
                    if (CheckForChanges == null)
                    {
                        return;
                    }

                    // A full reload happens only when the module actually changed or
                    // _modEditRefresh asked for one. Otherwise only ResetGrid runs.
                    if (OldModNo != _selectedModule || _modEditRefresh)
                    {
                        //XRAM(000024) 012116 ---------
                        int vleft = GridTrans.GetViewportLeftColumn(0);
                        //---------
                        _modEditRefresh = false;
                        // DataChanged is true only when CheckForChanges(true) returns true and the
                        // save button is enabled.
                        DataChanged = CheckForChanges(true) && btnTransSave.Enabled;
                        // There are three cases. If the module has rows and nothing is unsaved, it
                        // loads directly. If there are unsaved changes, the user is prompted.
                        // Otherwise, when there are no rows for the module or no file table, the
                        // grid is refreshed as for a filter change.
                        if ((_fileTranscripts != null) && _fileTranscripts.Select("ModNo = " + _selectedModule.ToString()).Length > 0 && ! _dataChanged)
                        {
                            // An IntNo of 100000 or more is looked up in CustInt, and a lower one
                            // in JurInt. For example, IntNo 100005 uses CustInt. Each flag is true
                            // when that table's header string is non-empty.
                            if (_IC.DMIModule.Module.FindByModNo(_selectedModule).IntNo >= 100000)
                            {
                                _gattEnabled = _ind.CustInt.DecIntTbls.FindByIntNo(_IC.DMIModule.Module.FindByModNo(_selectedModule).IntNo).HdrGATT.Length > 0;
                                _lcuEnabled = _ind.CustInt.DecIntTbls.FindByIntNo(_IC.DMIModule.Module.FindByModNo(_selectedModule).IntNo).HdrLCU.Length > 0;
                            }
                            else
                            {
                                _gattEnabled = _ind.JurInt.DecIntTbls.FindByIntNo(_IC.DMIModule.Module.FindByModNo(_selectedModule).IntNo).HdrGATT.Length > 0;
                                _lcuEnabled = _ind.JurInt.DecIntTbls.FindByIntNo(_IC.DMIModule.Module.FindByModNo(_selectedModule).IntNo).HdrLCU.Length > 0;
                            }

                            // While _loading is true, RefreshTrans skips merging the old copy back
                            // and calls AcceptChanges on the new one. The freshly loaded rows
                            // therefore do not count as edits.
                            _loading = true;
                            RefreshTrans(_sortColumn);
                            _loading = false;

                            // 12/2/2020 - Adjusting Sorting vers. 6.6.7
                            //XRAM(000024) 012116 ----------
                            if (GridTrans.ActiveSheet.ActiveRowIndex >= 0)
                            {
                                // Setting the cell types to null in the description and exclude
                                // columns lets the column-level types apply again. Every row gets
                                // the height of the row17sizer control.
                                foreach (FarPoint.Win.Spread.Row row in GridTrans_Sheet1.Rows)
                                {
                                    GridTrans_Sheet1.Cells[row.Index, c_desc].CellType = null;
                                    GridTrans_Sheet1.Cells[row.Index, c_exd].CellType = null;
                                    GridTrans_Sheet1.Rows[row.Index].Height = this.row17sizer.Height;
                                }

                                // The grid scrolls to the top and row 0 becomes active.
                                // _sortshiftrow is then reset so no earlier sort shift is carried
                                // over.
                                GridTrans.SetViewportTopRow(0, 0);
                                GridTrans.ActiveSheet.ActiveRowIndex = 0;

                                // 12/2/2020 - Adjusting Sorting vers. 6.6.7
                                _sortshiftrow = -1;

                                // This view exists only to build the EnterCellEventArgs for
                                // calling GridTrans_EnterCell directly, as if the user had entered
                                // the cell.
                                FarPoint.Win.Spread.SpreadView svdummy = new FarPoint.Win.Spread.SpreadView(GridTrans);

                                // 12/2/2020 - Adjusting Sorting vers. 6.6.7
                                if (_IC.SearchHolder != null && _IC.SearchHolder.TxnSelected != 0)
                                {
                                    // When a search picked a transaction, the scan stops at its
                                    // first matching row. That index goes into _preSortRow, which
                                    // the scrolling block after these branches uses. SortClick
                                    // stays true only through the EnterCell call below.
                                    for (int TxnfindRow = 0; TxnfindRow < GridTrans_Sheet1.Rows.Count; TxnfindRow++)
                                    {
                                        if ((int) GridTrans_Sheet1.Cells[TxnfindRow, c_trn].Value == _IC.SearchHolder.TxnSelected)
                                        {
                                            _preSortRow = TxnfindRow;
                                            SortClick = true;
                                            break;
                                        }
                                    }
                                }

                                SetEntryCell();
                                GridTrans_EnterCell(GridTrans, new FarPoint.Win.Spread.EnterCellEventArgs(svdummy, GridTrans.ActiveSheet.ActiveRowIndex, GridTrans.ActiveSheet.ActiveColumnIndex));

                                SortClick = false;

                                // The arguments are: module, transaction, reference and a flag
                                // that is true when the amount is present and above zero, the tran
                                // type is not in the listed set and the exclude value is 0. Next
                                // come a flag that is true for a non-Limit type with a start date,
                                // and then the code. For example, amount 250.0 with type 14 gives
                                // false for the first flag.
                                SyncControls((int) GridTrans.ActiveSheet.Cells[GridTrans.ActiveSheet.ActiveRowIndex, c_mod].Value,
                                        (int) GridTrans.ActiveSheet.Cells[GridTrans.ActiveSheet.ActiveRowIndex, c_trn].Value,
                                        (int) GridTrans.ActiveSheet.Cells[GridTrans.ActiveSheet.ActiveRowIndex, c_ref].Value,
                                        GridTrans.ActiveSheet.Cells[GridTrans.ActiveSheet.ActiveRowIndex, c_amt].Value != null && (double) GridTrans.ActiveSheet.Cells[GridTrans.ActiveSheet.ActiveRowIndex, c_amt].Value > 0.0 && ! DataUtil.InList((int) GridTrans.ActiveSheet.Cells[GridTrans.ActiveSheet.ActiveRowIndex, c_tranType].Value, new int[] {14, 50, 60, 62, 64, 66, 70}) && (int) GridTrans.ActiveSheet.Cells[GridTrans.ActiveSheet.ActiveRowIndex, c_exc].Value == 0,
                                        (int) GridTrans.ActiveSheet.Cells[GridTrans.ActiveSheet.ActiveRowIndex, c_tranType].Value != (int)TranTypeCD.Limit && GridTrans.ActiveSheet.Cells[GridTrans.ActiveSheet.ActiveRowIndex, c_strt].Value != null,
                                        (int) GridTrans.ActiveSheet.Cells[GridTrans.ActiveSheet.ActiveRowIndex, c_cd].Value);
                            }
                            // -----
                        }
                        else if (_dataChanged)
                        {
                            //must save
                            DialogResult lres = DMICustomMessageBox.DMIMessageBox.Show(this, "Changes exist for " + label1.Text.Trim() + ". Save changes?", "Unsaved Module Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                            // Yes saves the module being left through SaveTranscriptChanges. A true
                            // result turns the answer into Cancel, so the user stays on that module.
                            if (lres == DialogResult.Yes)
                            {
                                bool bres = SaveTranscriptChanges(OldModNo);
                                //if invalid amount or Rate was entered cancel the module change
                                if (bres)
                                {
                                    lres = DialogResult.Cancel;
                                }
                            }
                            else if (lres == DialogResult.No)
                            {
                                // No calls CancelTranscriptChanges before the new module is loaded.
                                CancelTranscriptChanges();
                            }

                            // This branch runs for No, or for Yes when the save returned false. It
                            // loads the new module like the first branch, without the search
                            // lookup, and ends with DataChanged cleared.
                            if (lres != DialogResult.Cancel)
                            {
                                if (_IC.DMIModule.Module.FindByModNo(_selectedModule).IntNo >= 100000)
                                {
                                    _gattEnabled = _ind.CustInt.DecIntTbls.FindByIntNo(_IC.DMIModule.Module.FindByModNo(_selectedModule).IntNo).HdrGATT.Length > 0;
                                    _lcuEnabled = _ind.CustInt.DecIntTbls.FindByIntNo(_IC.DMIModule.Module.FindByModNo(_selectedModule).IntNo).HdrLCU.Length > 0;
                                }
                                else
                                {
                                    _gattEnabled = _ind.JurInt.DecIntTbls.FindByIntNo(_IC.DMIModule.Module.FindByModNo(_selectedModule).IntNo).HdrGATT.Length > 0;
                                    _lcuEnabled = _ind.JurInt.DecIntTbls.FindByIntNo(_IC.DMIModule.Module.FindByModNo(_selectedModule).IntNo).HdrLCU.Length > 0;
                                }

                                _loading = true;
                                RefreshTrans(_sortColumn);
                                _loading = false;

                                // 12/2/2020 - Adjusting Sorting vers. 6.6.7
                                //XRAM(000024) 012116 ----------
                                if (GridTrans.ActiveSheet.ActiveRowIndex >= 0)
                                {
                                    foreach (FarPoint.Win.Spread.Row row in GridTrans_Sheet1.Rows)
                                    {
                                        GridTrans_Sheet1.Cells[row.Index, c_desc].CellType = null;
                                        GridTrans_Sheet1.Cells[row.Index, c_exd].CellType = null;
                                        GridTrans_Sheet1.Rows[row.Index].Height = this.row17sizer.Height;
                                    }

                                    GridTrans.SetViewportTopRow(0, 0);
                                    GridTrans.ActiveSheet.ActiveRowIndex = 0;

                                    // 12/2/2020 - Adjusting Sorting vers. 6.6.7
                                    _sortshiftrow = -1;

                                    FarPoint.Win.Spread.SpreadView svdummy = new FarPoint.Win.Spread.SpreadView(GridTrans);
                                    SetEntryCell();
                                    GridTrans_EnterCell(GridTrans, new FarPoint.Win.Spread.EnterCellEventArgs(svdummy, GridTrans.ActiveSheet.ActiveRowIndex, GridTrans.ActiveSheet.ActiveColumnIndex));

                                    SyncControls((int) GridTrans.ActiveSheet.Cells[GridTrans.ActiveSheet.ActiveRowIndex, c_mod].Value,
                                            (int) GridTrans.ActiveSheet.Cells[GridTrans.ActiveSheet.ActiveRowIndex, c_trn].Value,
                                            (int) GridTrans.ActiveSheet.Cells[GridTrans.ActiveSheet.ActiveRowIndex, c_ref].Value,
                                            GridTrans.ActiveSheet.Cells[GridTrans.ActiveSheet.ActiveRowIndex, c_amt].Value != null && (double) GridTrans.ActiveSheet.Cells[GridTrans.ActiveSheet.ActiveRowIndex, c_amt].Value > 0.0 && ! DataUtil.InList((int) GridTrans.ActiveSheet.Cells[GridTrans.ActiveSheet.ActiveRowIndex, c_tranType].Value, new int[] {14, 50, 60, 62, 64, 66, 70}) && (int) GridTrans.ActiveSheet.Cells[GridTrans.ActiveSheet.ActiveRowIndex, c_exc].Value == 0,
                                            (int) GridTrans.ActiveSheet.Cells[GridTrans.ActiveSheet.ActiveRowIndex, c_tranType].Value != (int)TranTypeCD.Limit && GridTrans.ActiveSheet.Cells[GridTrans.ActiveSheet.ActiveRowIndex, c_strt].Value != null,
                                            (int) GridTrans.ActiveSheet.Cells[GridTrans.ActiveSheet.ActiveRowIndex, c_cd].Value);
                                }
                                // ----------
                                DataChanged = false;
                            }
                            else
                            {
                                //reset the changed module number back to the one just modified...
                                _selectedModule = OldModNo;
                                // Cancel, whether chosen or forced by a true save result, puts the
                                // old number back before CancelNewMod is called with it.
                                CancelNewMod(OldModNo);
                            }
                        }
                        else
                        {
                            // Here _loading is false, so RefreshTrans merges any pending edits in
                            // the current copy back into _fileTranscripts before it rebuilds.
                            TranFilterChg = true;

                            RefreshTrans(_sortColumn);

                            TranFilterChg = false;
                            DataChanged = false;
                        }

                        //XRAM(000024) 012116 ---------
                        this.GridTrans.SetViewportLeftColumn(0, vleft);
                        //---------

                        // 12/2/2020 - Adjusting Sorting vers. 6.6.7
                        {
                            // This keeps the row found by the search in view. Example: grid height
                            // 340 and row height 17 give 20 - 1 = 19 visible rows. With the top at
                            // 0 and _preSortRow 30, the offset 30 exceeds 19, so the top becomes
                            // 30 - 19 = 11 and the row sits near the bottom. With _preSortRow 5,
                            // the top becomes 5 - 4 = 1.
                            if (_preSortRow != -1 && GridTrans_Sheet1.Rows.Count > 0)
                            {
                                GridTrans.ActiveSheet.ActiveRowIndex = _preSortRow;
                                //Total Viewable Record Count
                                int totimagecnt = (Convert.ToInt32(GridTrans.Height / GridTrans_Sheet1.Rows[0].Height) - 1);
                                //Top Record Index
                                int currimagetop = GridTrans.GetViewportTopRow(0);
                                //Current Row Index
                                int currpos = GridTrans.ActiveSheet.ActiveRowIndex;
                                //scroll down, current row is outside the bottom of viewport - 1
                                int currrowRelpos_down = (currpos - currimagetop);
                                int bindex;
                                if (currrowRelpos_down <= totimagecnt)
                                {
                                    bindex = currrowRelpos_down - 1;
                                }
                                else
                                {
                                    bindex = totimagecnt;
                                }
                                // An offset of 0 would give -1. Clamping it makes the target row
                                // the top row.
                                if (bindex == -1) { bindex = 0; }
                                GridTrans.SetViewportTopRow(0, GridTrans_Sheet1.ActiveRowIndex - bindex);
                            }
                        }
                    }
                    else
                    {
                        // The same module with no refresh requested only needs rebinding and
                        // restoring the active row.
                        ResetGrid(true);
                    }
                }

                // This runs only for a nonzero module when CheckForChanges is set, because both
                // other paths return earlier.
                _loading = true;
                ClearResults(false);
                _loading = false;
            }
        }

        /// <summary>
        /// Any positive ExclCD is stored as 1, and zero or a negative value as 0. For example, 3
        /// becomes 1. The grid is then rebuilt so the row is filtered and drawn again under
        /// TranFilterChg.
        /// </summary>
        public void UpdateExclude(int ModNo, int TxnNo, int ExclCD)
        {
            int exCD = (ExclCD > 0) ? 1 : 0;
            _fileTranscripts.FindByModNoTxnNo(ModNo, TxnNo).ExclCode = exCD;

            TranFilterChg = true;

            RefreshTrans(_sortColumn);

            TranFilterChg = false;
        }

        /// <summary>
        /// The grid is rebuilt the same way UpdateExclude does, with TranFilterChg set during
        /// RefreshTrans.
        /// </summary>
        public void UpdateSOL(int ModNo, int TxnNo, DateTime SOLStartDate)
        {
            TranFilterChg = true;

            RefreshTrans(_sortColumn);

            TranFilterChg = false;
        }

        public void FocusTranGrid()
        {
            GridTrans.Focus();
        }

        /// <summary>
        /// The grid is rebuilt for the current module and sorted by column col. Edits are merged
        /// back first, the code lists are reloaded, and ResetGrid then restores the active
        /// transaction.
        /// </summary>
        public void RefreshTrans(int col)
        {
            //refresh made here...
            if ((_selectedTranscripts != null) && _selectedTranscripts.GetChanges() != null && !_loading)
            {
                // Edits in the displayed per-module copy are folded into the full table before the
                // copy is replaced. Outside a load this keeps them from being lost.
                _fileTranscripts.Merge(_selectedTranscripts);
            }

            _selectedTranscripts = RefreshTransTbl();
            SortColumnTranGrid(col);

            if (_loading)
            {
                // After AcceptChanges, GetChanges on the new copy returns null until the user
                // edits. The next refresh therefore merges nothing that merely came from loading.
                _selectedTranscripts.AcceptChanges();
            }
            // ----------
            _irsTranCodes = (_IC.DMIModule.Module.FindByModNo(_selectedModule).JurCD == 1 ? _IC.DMIModule.Module.FindByModNo(_selectedModule).TCList : 1);
            int txnSOL = _IC.DMIModule.Module.FindByModNo(_selectedModule).TxnSOL;

            bool found = false;
            if (_selectedModule > 0)
            {
                // _showNettingCodes is true when the module has any current row with TranType 70
                // or 80.
                DataTable tcTable = new DataView(_fileTranscripts, "ModNo=" + _selectedModule.ToString() + " and TranType in (70,80)", "", DataViewRowState.CurrentRows).ToTable();
                TypedDataSets.dsModule.ModuleRow rowMod = _IC.DMIModule.Module.FindByModNo(_selectedModule);
                _showNettingCodes = tcTable.Rows.Count > 0;

                if (rowMod != null)
                {
                    // The third argument is false only when JurCD is 1 and TCList is 0.
                    TCComboData.loadTransCodeStringArrays(rowMod.JurCD, _showNettingCodes, (rowMod.JurCD == 1 && rowMod.TCList == 0 ? false : true), _gattEnabled, _lcuEnabled);
                    found = true;
                }
            }

            if (!found)
            {
                // With no module, or with an unknown module number, the lists load as for JurCD 1
                // with every option turned on.
                TCComboData.loadTransCodeStringArrays(1, _showNettingCodes, true, true, true);
            }

            // The shared width settings are created on first use because ResetGridFormat reads
            // every column width from them.
            if (_IC.MainFrm.SH.txnWidths == null)
            {
                _IC.MainFrm.SH.txnWidths = new SystemSizingControl.TranGridColumnsWidths();
            }

            ResetGrid(true);
        }

        #region Win Control Event Handlers

        /// <summary>
        /// This is raised by the shared date cell type after any date column is edited, so each
        /// step checks the active column. Code and date rules are applied first. Only when
        /// TranCheck accepts the row is the data marked changed and the results cleared.
        /// </summary>
        private void ctdt_dateChange()
        {
            btnTransAddLine.Focus();
            GridTrans.Focus();

            // In column 8, with _irsTranCodes set to 1, the row's TransDate follows its EndDT. It
            // is copied when EndDT is set and set to null otherwise.
            if (GridTrans_Sheet1.ActiveColumnIndex == 8 && _irsTranCodes == 1)
            {
                if (!_selectedTranscripts.FindByModNoTxnNo(_selectedModule, (int) GridTrans_Sheet1.Cells[GridTrans_Sheet1.ActiveRowIndex, c_trn].Value).IsEndDTNull())
                {
                    _selectedTranscripts.FindByModNoTxnNo(_selectedModule, (int) GridTrans_Sheet1.Cells[GridTrans_Sheet1.ActiveRowIndex, c_trn].Value).TransDate = _selectedTranscripts.FindByModNoTxnNo(_selectedModule, (int) GridTrans_Sheet1.Cells[GridTrans_Sheet1.ActiveRowIndex, c_trn].Value).EndDT;
                }
                else
                {
                    _selectedTranscripts.FindByModNoTxnNo(_selectedModule, (int) GridTrans_Sheet1.Cells[GridTrans_Sheet1.ActiveRowIndex, c_trn].Value).SetTransDateNull();
                }
            }

            if (checklcu != null)
            {
                checklcu(_selectedModule);
            }

            // An SOL date is allowed only for the codes listed below. For example, code 620
            // passes. Any other code shows a warning, and preSOL is written back before returning,
            // so the row is not marked changed.
            if (GridTrans_Sheet1.ActiveColumnIndex == c_sol)
            {
                int tctest = _selectedTranscripts.FindByModNoTxnNo(_selectedModule, (int) GridTrans_Sheet1.Cells[GridTrans_Sheet1.ActiveRowIndex, c_trn].Value).Code;

                if (DataUtil.InList<int>(tctest, new int[] {309}))
                {
                    soldatelocked = false;
                }
                else if(DataUtil.InList<int>(tctest, new int[] {610, 620, 640, 650, 660, 670, 678, 680, 690, 694}))
                {
                    soldatelocked = false;
                }
                else if(DataUtil.InList<int>(tctest, new int[] {700, 703, 706, 710, 716, 730, 736, 756, 790, 796, 800, 806}))
                {
                    soldatelocked = false;
                }
                else if(DataUtil.InList<int>(tctest, new int[] {840, 846, 849, 1003, 1004}))
                {
                    soldatelocked = false;
                }
                else if(DataUtil.InList<int>(tctest, new int[] {820, 824, 826, 850, 856, 876, 890, 896, 898}))
                {
                    soldatelocked = false;
                }
                else
                {
                    soldatelocked = true;

                    DMICustomMessageBox.DMIMessageBox.Show(
                            this, "Transactions with a TC of " + tctest + "  cannot have an SOL Date assigned to it.",
                            "SOL Date", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                if (soldatelocked)
                {
                    GridTrans_Sheet1.Cells[GridTrans_Sheet1.ActiveRowIndex, c_sol].Value = preSOL;
                    return;
                }
            }

            if (!TranCheck(GridTrans_Sheet1.ActiveRowIndex))
            {
                return;
            }
            DataChanged = true;
            ClearResults(true);
        }

        /// <summary>
        /// The flag stores whether the date cell type reported an invalid date.
        /// </summary>
        private void ctdt_dateError(bool Error)
        {
            _dateError = Error;
        }

        #endregion Win Control Event Handlers


        /// <summary>
        /// Rebinds and formats the grid, then moves the active row to the row holding _currentTxnNo
        /// if that transaction is still in the current copy. _currentTxnNo is finally reread from
        /// the active row, or set to 0 when there is none.
        /// </summary>
        private void ResetGrid(bool resetCurrentTxnEnterCell)
        {
            if (_IC != null)
            {
                ResetGridFormat();

                if (_currentTxnNo != 0 && _selectedTranscripts.FindByModNoTxnNo(_selectedModule, _currentTxnNo) != null)
                {
                    //XRAM(000024) 012116 ---------
                    int currentrow = GridTrans.ActiveSheet.ActiveRowIndex;
                    //----------

                    foreach (FarPoint.Win.Spread.Row row in GridTrans_Sheet1.Rows)
                    {
                        // Example: transaction 57 was active in row 3 and is now in row 10 after
                        // sorting. It becomes active again, and _sortshiftrow is set to 10. If it
                        // is still in row 3, _sortshiftrow is -1.
                        if ((int) GridTrans_Sheet1.Cells[row.Index, c_trn].Value == _currentTxnNo)
                        {
                            GridTrans_Sheet1.ActiveRowIndex = row.Index;
                            if (resetCurrentTxnEnterCell)
                            {
                                FarPoint.Win.Spread.SpreadView svdummy = new FarPoint.Win.Spread.SpreadView(GridTrans);
                                GridTrans_EnterCell(GridTrans, new FarPoint.Win.Spread.EnterCellEventArgs(svdummy, GridTrans.ActiveSheet.ActiveRowIndex,
                                        GridTrans.ActiveSheet.ActiveColumnIndex));
                            }

                            //XRAM(000024) 012116 ------------
                            if (row.Index == currentrow)
                            {
                                _sortshiftrow = -1;
                            }
                            else
                            {
                                _sortshiftrow = GridTrans_Sheet1.ActiveRowIndex;
                            }
                            //----------
                            break;
                        }
                    }
                }

                if (GridTrans_Sheet1.ActiveRowIndex > - 1 && GridTrans_Sheet1.RowCount > GridTrans_Sheet1.ActiveRowIndex)
                {
                    _currentTxnNo = (int) GridTrans.ActiveSheet.Cells[GridTrans_Sheet1.ActiveRowIndex, c_trn].Value;
                }
                else
                {
                    _currentTxnNo = 0;
                }
            }
        }

        /// <summary>
        /// The grid is rebound to _selectedTranscripts on every call. The column layout below runs
        /// once, until the SelectedModule setter clears runOnce.
        /// </summary>
        public void ResetGridFormat()
        {
            //XRAM(000024) 012116 ----------
            GridTrans_Sheet1.DataSource = _selectedTranscripts;

            if (runOnce) return;
            runOnce = true;
            //----------

            if (GridTrans_Sheet1.ColumnCount == c_adjsort)
            {
                // Add one column...
                GridTrans_Sheet1.ColumnCount = c_tranType;
            }

            // set the visibility for the hidden tranID column
            GridTrans_Sheet1.Columns[c_adjsort].Visible = false;
            GridTrans_Sheet1.Columns[c_mod].Width = 0; // tranID
            GridTrans_Sheet1.Columns[c_mod].Visible = false;

            GridTrans_Sheet1.Columns[c_trn].Width = 0; // txnNo
            GridTrans_Sheet1.Columns[c_trn].Visible = false;

            // The tran type column may not exist, so it is hidden only when the column count
            // reaches it.
            if (GridTrans_Sheet1.ColumnCount > c_tranType)
            {
                GridTrans_Sheet1.Columns[c_tranType].Visible = false;
            }

            // The checks test 0 and 1 separately. Any other value takes the else arm of each
            // check: the code column hidden, description at DescWidth, date and SOL shown, and the
            // simple amount and balance widths.
            if (_irsTranCodes == 0)
            {
                GridTrans_Sheet1.Columns[c_cd].Width = _IC.MainFrm.SH.txnWidths.TxnCDWidth;
                GridTrans_Sheet1.Columns[c_cd].Visible = true;
            }
            else
            {
                GridTrans_Sheet1.Columns[c_cd].Width = 0; // TC CD
                GridTrans_Sheet1.Columns[c_cd].Visible = false;
            }

            GridTrans_Sheet1.Columns[c_exc].Width = 0; // Exclude
            GridTrans_Sheet1.Columns[c_exc].Visible = false;

            GridTrans_Sheet1.Columns[c_ref].Width = _IC.MainFrm.SH.txnWidths.RefWidth;

            if (_irsTranCodes == 0)
            {
                GridTrans_Sheet1.Columns[c_desc].Width = _IC.MainFrm.SH.txnWidths.IRSDesc;
            }
            else
            {
                GridTrans_Sheet1.Columns[c_desc].Width = _IC.MainFrm.SH.txnWidths.DescWidth;
            }

            if (_irsTranCodes == 1)
            {
                GridTrans_Sheet1.Columns[c_dte].Visible = false;
            }
            else
            {
                GridTrans_Sheet1.Columns[c_dte].Width = _IC.MainFrm.SH.txnWidths.DateWidth;
                GridTrans_Sheet1.Columns[c_dte].Visible = true;
            }

            if (_irsTranCodes == 0)
            {
                GridTrans_Sheet1.Columns[c_amt].Width = _IC.MainFrm.SH.txnWidths.AmtWidth;
            }
            else
            {
                GridTrans_Sheet1.Columns[c_amt].Width = _IC.MainFrm.SH.txnWidths.SmpAmt;
            }

            GridTrans_Sheet1.Columns[c_strt].Width = _IC.MainFrm.SH.txnWidths.StartWidth;

            GridTrans_Sheet1.Columns[c_end].Width = _IC.MainFrm.SH.txnWidths.EndWidth;

            if (_irsTranCodes == 0)
            {
                GridTrans_Sheet1.Columns[c_bal].Width = _IC.MainFrm.SH.txnWidths.BalWidth;
            }
            else
            {
                GridTrans_Sheet1.Columns[c_bal].Width = _IC.MainFrm.SH.txnWidths.SmpBal;
            }

            GridTrans_Sheet1.Columns[c_bal].Locked = true;

            GridTrans_Sheet1.Columns[c_add].Width = _IC.MainFrm.SH.txnWidths.AddWidth; // Adj

            GridTrans_Sheet1.Columns[c_exd].Width = _IC.MainFrm.SH.txnWidths.ExdWidth; // Excl
            GridTrans_Sheet1.Columns[c_exd].HorizontalAlignment = CellHorizontalAlignment.Center;

            if (_irsTranCodes == 1)
            {
                GridTrans_Sheet1.Columns[c_sol].Visible = false;
            }
            else
            {
                GridTrans_Sheet1.Columns[c_sol].Width = _IC.MainFrm.SH.txnWidths.SolWidth; // SOL Date
                GridTrans_Sheet1.Columns[c_sol].Visible = true;
            }

            // Set the number format...
            NumberCellType n = new NumberCellType();
            // Reference numbers are whole numbers from 0 to 99999 shown without separators.
            n.DecimalPlaces = 0;
            n.MaximumValue = 99999;
            n.MinimumValue = 0;
            n.ShowSeparator = false;

            // set the cell types here
            GridTrans_Sheet1.Columns[c_add].CellType = new CheckBoxCellType(); // adj
            GridTrans_Sheet1.Columns[c_ref].CellType = n;
            GridTrans_Sheet1.Columns[c_desc].CellType = new GeneralCellType();

            // One date cell type instance is shared by the date, start, end and SOL columns. Its
            // dateChange and dateError handlers therefore fire for edits in any of them.
            DMIDateTimeCellType d = new DMIDateTimeCellType();
            ((FarPoint.Win.Spread.CellType.DateTimeCellType) d).DateTimeFormat = FarPoint.Win.Spread.CellType.DateTimeFormat.UserDefined;
            d.dateError += new DMIDateTimeCellType.DateErrorDlgt(ctdt_dateError);
            d.dateChange += new DMIDateTimeCellType.DateChangeDlgt(ctdt_dateChange);

            // When _ind.Features contains 102 or 104, dates show a four-digit year. Otherwise they
            // show two digits.
            if (_ind.Features.Contains(102) || _ind.Features.Contains(104))
            {
                ((FarPoint.Win.Spread.CellType.DateTimeCellType) d).UserDefinedFormat = "MM/dd/yyyy";
                d.ShortYear = false;
            }
            else
            {
                ((FarPoint.Win.Spread.CellType.DateTimeCellType) d).UserDefinedFormat = "MM/dd/yy";
                d.ShortYear = true;
            }

            GridTrans_Sheet1.Columns[c_dte].CellType = d;

            // Amounts range from -99,999,999,999.99 to 99,999,999,999.99, with negatives shown red
            // in parentheses. The same instance formats the locked balance column.
            n = new NumberCellType();
            n.NegativeRed = true;
            n.NegativeFormat = NegativeFormat.Parentheses;
            n.MaximumValue = 99999999999.99;
            n.MinimumValue = -99999999999.99;
            n.Separator = ",";
            n.ShowSeparator = true;
            GridTrans_Sheet1.Columns[c_amt].CellType = n;

            GridTrans_Sheet1.Columns[c_strt].CellType = d;
            GridTrans_Sheet1.Columns[c_end].CellType = d;
            GridTrans_Sheet1.Columns[c_bal].CellType = n;

            // set the alignment here
            GridTrans_Sheet1.Columns[c_add].HorizontalAlignment = CellHorizontalAlignment.Center; // adj
            GridTrans_Sheet1.Columns[c_ref].HorizontalAlignment = CellHorizontalAlignment.Center;
            // 4 (desc)
            GridTrans_Sheet1.Columns[c_exd].CellType = new GeneralCellType(); // exd
            GridTrans_Sheet1.Columns[c_sol].CellType = d; // SOL Date

            // The header row and data rows take their heights from sizer controls on the form, so
            // every row matches row17sizer.
            GridTrans_Sheet1.ColumnHeader.Rows[0].Height = RowHeader20sizer.Height;
            foreach (FarPoint.Win.Spread.Row row in GridTrans_Sheet1.Rows)
            {
                GridTrans_Sheet1.Rows[row.Index].Height = this.row17sizer.Height;
            }
        }

        private void RefreshSelectedTransBalance(int col)
        {
            string sortExpression = _fileTranscripts.Columns[col].ColumnName + (Sort_Asc ? " desc" : " asc");
        }

        /// <summary>
        /// Builds a new table of the current module's non-deleted rows, filtered by _tranFilter.
        /// Value 2 keeps rows that are not TransAdd. Value 3 keeps an empty ExclDesc. Value 4 keeps
        /// an empty ExclDesc, a single space, "D" or "O". Value 5 keeps codes found in
        /// TaxTransCodes. Any other value keeps all rows. ImportRow keeps each row's state, so
        /// edits to the copy can be merged back later.
        /// </summary>
        private TypedDataSets.TransData.TransTableDataTable RefreshTransTbl()
        {
            TypedDataSets.TransData.TransTableDataTable tempT = new TypedDataSets.TransData.TransTableDataTable();

            foreach (System.Data.DataRow trow in _fileTranscripts.Select("ModNo = " + _selectedModule.ToString(), "", DataViewRowState.CurrentRows))
            {
                TypedDataSets.TransData.TransTableRow srow = (TypedDataSets.TransData.TransTableRow) trow;
                if (_tranFilter == 2)
                {
                    if (!srow.TransAdd)
                    {
                        tempT.ImportRow(srow);
                    }
                }
                else if (_tranFilter == 3)
                {
                    if (srow.ExclDesc.Length == 0)
                    {
                        tempT.ImportRow(srow);
                    }
                }
                else if (_tranFilter == 4)
                {
                    if (srow.ExclDesc.Length == 0 || srow.ExclDesc == " " || srow.ExclDesc == "D" || srow.ExclDesc == "O")
                    {
                        tempT.ImportRow(srow);
                    }
                }
                else if (_tranFilter == 5)
                {
                    if (_ind.TaxTransCodes.Contains(srow.Code))
                    {
                        tempT.ImportRow(srow);
                    }
                }
                else
                {
                    tempT.ImportRow(srow);
                }

                //if only 1 txn was added it needs to be added back into the grid display...
                if (_addedTxn != 0 && _addedTxn == srow.TxnNo)
                {
                    if (tempT.FindByModNoTxnNo(srow.ModNo, srow.TxnNo) == null)
                    {
                        tempT.ImportRow(srow);
                    }

                    _addedTxn = 0;
                }
            }

            return tempT;
        }

        // event widgets:
        private void button1_Click(object sender, EventArgs e)
        {
            Clcked(this);
        }

        private void btnProcess_Click(object sender, System.EventArgs e)
        {
            btnProcess.Focus();
            Process();
        }

        // XRAM(000024) 012116 added: Reopen Spread(ComboDropDown) - Set Cell Value
        private void GridTrans_ComboDropDown(object sender, FarPoint.Win.Spread.EditorNotifyEventArgs e)
        {
            Console.WriteLine("Combo Drop Down");
            // 12/2/2020 - Adjusting Sorting vers. 6.6.7
            int origcode = (int) GridTrans_Sheet1.Cells[e.Row, c_cd].Value;
            // A positive selTranCode takes precedence over the code stored in the cell.
            if (selTranCode != null && Convert.ToInt32(selTranCode) > 0)
            {
                origcode = Convert.ToInt32(selTranCode);
            }

            FarPoint.Win.FpCombo fpc = (FarPoint.Win.FpCombo) e.EditingControl;

            // In column 4, the item whose ItemData text equals the code is selected. Example: code
            // 620 selects the item whose data is "620".
            if (e.Column == 4)
            {
                for (int i = 0; i < fpc.ItemData.Count; i++)
                {
                    if (fpc.ItemData[i].ToString() == origcode.ToString())
                    {
                        fpc.SelectedIndex = i;
                        break;
                    }
                }
            }
            else if (e.Column == c_exd)
            {
                // For the exclude column, the first character of the list text is compared with
                // that of preExcVal. An empty value becomes a single space, so Substring(0, 1)
                // works and can match a blank item.
                if (preExcVal != null)
                {
                    string vExcl = preExcVal.ToString();
                    if (vExcl.Length == 0)
                    {
                        vExcl = " ";
                    }
                    for (int i = 0; i < fpc.ItemData.Count; i++)
                    {
                        if (fpc.List[i].ToString().Substring(0, 1) == vExcl.Substring(0, 1))
                        {
                            fpc.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
            //----------
        }
    }
}
