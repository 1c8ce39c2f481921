using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DMICustomMessageBox;
using FarPoint.Win;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using IxdaRix;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Results, run settings, transaction lines and the grid handlers of the single-module screen.
    /// </summary>
    public partial class SingleModuleCtrl
    {
        #region Results

        /// <summary>
        /// Puts the result boxes back to the not-calculated state and marks the module as not
        /// processed. clearMulti also flags the stored multi-module results for clearing on the
        /// next transcript save.
        /// </summary>
        public void ClearResults(bool clearMulti)
        {
            if (clearMulti)
            {
                _clearMultiResults = true;
            }
            if (_IC != null && _IC.RunCompsOut != null)
            {
                _IC.RunCompsOut.Clear();
            }
            if (_IC != null && _IC.RunCompsPrimaryOut != null)
            {
                _IC.RunCompsPrimaryOut.Clear();
            }
            foreach (TextBox txt in new TextBox[] { txtComputedDefInt, txtTranscriptDefInt, txtDefIntAdjustment, txtComputedOvrInt, txtTranscriptOvrInt, txtOvrIntAdjustment, txtPrincipal, txtResult })
            {
                txt.Text = "--------------------";
                txt.ForeColor = Color.Black;
            }
            Processed = false;
        }

        /// <summary>
        /// Shows an amount with thousands separators and two decimals; a negative amount is shown
        /// in red parentheses, except when it has no cents.
        /// </summary>
        public void FormatAmountsInTextBox(object oTextBox, double value)
        {
            TextBox txtBox = (TextBox)oTextBox;
            string valueString = Math.Abs(value).ToString("#,###,###,##0.00");
            txtBox.Text = value < 0 ? "(" + valueString + ")" : valueString;
            txtBox.ForeColor = (value < 0) ? Color.Red : Color.Black;
            if (valueString.Substring(valueString.Length - 3) == ".00")
            {
                txtBox.ForeColor = Color.Black;
            }
        }

        #endregion Results

        #region Run settings and filter

        /// <summary>
        /// Binds the transaction filter list (codes 1 to 5, as RefreshTransTbl reads them) and
        /// selects the file's saved filter.
        /// </summary>
        public void LoadTranFilterCombo()
        {
            bool oldLoading = _loading;
            _loading = true;
            DataTable dtTF = new DataTable("TF");
            dtTF.Columns.Add("Code", typeof(int));
            dtTF.Columns.Add("Description", typeof(string));
            dtTF.Rows.Add(new object[] { 1, "Show All" });
            dtTF.Rows.Add(new object[] { 2, "Original Only" });
            dtTF.Rows.Add(new object[] { 3, "Included Only" });
            dtTF.Rows.Add(new object[] { 4, "Included & Interest" });
            dtTF.Rows.Add(new object[] { 5, "Tax Only" });
            dtTF.AcceptChanges();
            cmbTransFilter.DataSource = dtTF;
            cmbTransFilter.ValueMember = "Code";
            cmbTransFilter.DisplayMember = "Description";
            cmbTransFilter.SelectedValue = _tranFilter;
            _loading = oldLoading;
        }

        private void cmbTransFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_loading || cmbTransFilter.SelectedValue == null)
            {
                return;
            }
            _tranFilter = (int)cmbTransFilter.SelectedValue;
            if (_selectedModule > 0 && _fileTranscripts != null)
            {
                TranFilterChg = true;
                RefreshTrans(_sortColumn);
                TranFilterChg = false;
            }
            // The filter is kept with the run-to date and run method as the file's defaults.
            if (SaveRunToAndRunMeth != null)
            {
                SaveRunToAndRunMeth(_runToDate, _RMNo);
            }
        }

        /// <summary>
        /// SetRunMeths calls this with the sender "ClearMultiFalse" after filling the list, so its
        /// results clearing leaves the multi-module results alone; a user's pick clears them.
        /// </summary>
        private void cmbRunMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_loading || cmbRunMethod.SelectedValue == null)
            {
                return;
            }
            _RMNo = (int)cmbRunMethod.SelectedValue;
            ClearResults(!"ClearMultiFalse".Equals(sender));
            if (SaveRunToAndRunMeth != null)
            {
                SaveRunToAndRunMeth(_runToDate, _RMNo);
            }
        }

        private void mskRunTo_GotFocus(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A message other than "OK" keeps focus on the date box. A new valid date is kept as the
        /// run-to date, clears the results and is saved with the file's defaults.
        /// </summary>
        private void ddbRunTo_DmiInvalidDate(object sender, DMIDateBox.DmiInvalidDateArgs e)
        {
            if (e.Message != "OK")
            {
                DMIMessageBox.Show(this, "Invalid Run To Date : " + e.Message, "Run To Date Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                ddbRunTo.Focus();
            }
            else if (!_loading && _runToDate != ddbRunTo.IntDateYYYYMMDD)
            {
                _runToDate = ddbRunTo.IntDateYYYYMMDD;
                ClearResults(false);
                if (SaveRunToAndRunMeth != null)
                {
                    SaveRunToAndRunMeth(_runToDate, _RMNo);
                }
            }
        }

        #endregion Run settings and filter

        #region Transaction lines

        /// <summary>
        /// Adds a user transaction to the module: the next free TxnNo, a reference after the
        /// active row's (or the next multiple of ten above the largest), code 0 ("Unknown") and no
        /// amount, then opens its code list. A TransAdvanced row goes with it so the code picked
        /// later sets the transcript's type.
        /// </summary>
        private void btnTransAddLine_Click(object sender, EventArgs e)
        {
            if (_selectedModule == 0 || _selectedTranscripts == null)
            {
                return;
            }
            string modFilter = "ModNo=" + _selectedModule.ToString();
            int txnNo = 1 + Math.Max(MaxOf(_IC.DMIModule.Transcript, "TxnNo", modFilter), Math.Max(MaxOf(_fileTranscripts, "TxnNo", modFilter), MaxOf(_selectedTranscripts, "TxnNo", modFilter)));

            int newRef;
            int activeRow = GridTrans_Sheet1.ActiveRowIndex;
            if (activeRow >= 0 && activeRow < GridTrans_Sheet1.RowCount - 1)
            {
                // Between two rows the first unused reference above the active row's is taken,
                // e.g. refs 10, 11, 20 with 10 active give 12.
                newRef = (int)GridTrans_Sheet1.Cells[activeRow, c_ref].Value + 1;
                while (newRef < 99999 && _fileTranscripts.Select(modFilter + " and RefNo=" + newRef.ToString()).Length > 0)
                {
                    newRef++;
                }
            }
            else
            {
                // After the last row the reference goes to the next multiple of ten (23 gives 30,
                // 30 gives 40); from 50000 on it steps by one, up to 99999.
                newRef = MaxOf(_fileTranscripts, "RefNo", modFilter);
                newRef = newRef >= 50000 ? Math.Min(newRef + 1, 99999) : (newRef / 10 + 1) * 10;
            }

            TransData.TransTableRow tran = _selectedTranscripts.NewTransTableRow();
            tran.ModNo = _selectedModule;
            tran.TxnNo = txnNo;
            tran.RefNo = newRef;
            tran.Code = 0;
            tran.TCDesc = "Unknown";
            tran.Amount = 0;
            tran.Balance = 0;
            tran.TransAdd = true;
            tran.ExclCode = 0;
            tran.ExclDesc = "";
            tran.TranType = 0;
            _selectedTranscripts.AddTransTableRow(tran);

            if (_IC.TransAdvanced != null && _IC.TransAdvanced.TransAdvanced != null)
            {
                // Suspension code 100 is what an unknown code gets when it is picked.
                _IC.TransAdvanced.TransAdvanced.AddTransAdvancedRow(_selectedModule, txnNo, 0, 0, 100);
            }

            // _addedTxn keeps the new row in the grid whatever the filter; the current row
            // becomes the new one, so ResetGrid enters it.
            _addedTxn = txnNo;
            _currentTxnNo = txnNo;
            TranFilterChg = true;
            RefreshTrans(_sortColumn);
            TranFilterChg = false;

            DataChanged = true;
            ClearResults(true);

            GridTrans.Focus();
            if (GridTrans_Sheet1.ActiveRowIndex >= 0)
            {
                GridTrans_Sheet1.SetActiveCell(GridTrans_Sheet1.ActiveRowIndex, c_desc);
                GridTrans_EnterCell(GridTrans, new EnterCellEventArgs(new SpreadView(GridTrans), GridTrans_Sheet1.ActiveRowIndex, c_desc));
            }
        }

        /// <summary>
        /// Deletes the active row's transaction from the file's transactions (pending grid edits
        /// are carried there first) and rebuilds the grid; the deletion is written on save.
        /// </summary>
        private void btnTransDeleteLine_Click(object sender, EventArgs e)
        {
            if (GridTrans_Sheet1.ActiveRowIndex < 0 || GridTrans_Sheet1.ActiveRowIndex >= GridTrans_Sheet1.RowCount)
            {
                return;
            }
            int txnNo = (int)GridTrans_Sheet1.Cells[GridTrans_Sheet1.ActiveRowIndex, c_trn].Value;
            if (_selectedTranscripts.GetChanges() != null)
            {
                _fileTranscripts.Merge(_selectedTranscripts);
                _selectedTranscripts.AcceptChanges();
            }
            _fileTranscripts.FindByModNoTxnNo(_selectedModule, txnNo).Delete();
            _currentTxnNo = 0;

            TranFilterChg = true;
            RefreshTrans(_sortColumn);
            TranFilterChg = false;

            DataChanged = true;
            ClearResults(true);
        }

        /// <summary>
        /// Discards the transaction edits: the main form rejects them and reloads the module.
        /// </summary>
        public void btnTransCancel_Click(object sender, EventArgs e)
        {
            if (CancelTranscriptChanges != null)
            {
                CancelTranscriptChanges();
            }
            DataChanged = false;
        }

        /// <summary>
        /// Largest value of an int column over the current rows matching filter, 0 when there are
        /// none.
        /// </summary>
        private static int MaxOf(DataTable table, string column, string filter)
        {
            object max = table == null ? null : table.Compute("Max(" + column + ")", filter);
            return max == null || max is DBNull ? 0 : Convert.ToInt32(max);
        }

        /// <summary>
        /// The sign of an amount follows its code: a debit code gives a positive amount and a
        /// credit code a negative one, e.g. 250 under a credit code becomes -250.
        /// </summary>
        private double CorrectTxnAmount(int tranCD, double amount)
        {
            StaticINData.TranCodeRow tc = _ind.StaticINData.TranCode.FindByTranCD(tranCD);
            if (tc != null && ((tc.DBCR == (int)DMIDbCrTypes.Debit && amount < 0) || (tc.DBCR == (int)DMIDbCrTypes.Credit && amount > 0)))
            {
                return -amount;
            }
            return amount;
        }

        #endregion Transaction lines

        #region GridTrans

        /// <summary>
        /// Makes the reference cell of the row about to be entered the active cell.
        /// </summary>
        private void SetEntryCell()
        {
            int row = SortClick && _preSortRow != -1 ? _preSortRow : GridTrans_Sheet1.ActiveRowIndex;
            GridTrans_Sheet1.SetActiveCell(row, c_ref);
        }

        /// <summary>
        /// Reference and amount edits; dates go through ctdt_dateChange and code and exclusion
        /// picks through ComboCloseUp.
        /// </summary>
        private void GridTrans_Change(object sender, ChangeEventArgs e)
        {
            if (_loading || (e.Column != c_ref && e.Column != c_amt))
            {
                return;
            }
            if (e.Column == c_ref)
            {
                // An empty reference or 0 goes back to the one held on entry.
                object refNo = GridTrans_Sheet1.Cells[e.Row, c_ref].Value;
                if (refNo == null || Convert.ToInt32(refNo) == 0)
                {
                    GridTrans_Sheet1.Cells[e.Row, c_ref].Value = preRef;
                    return;
                }
            }
            else
            {
                TransData.TransTableRow tran = _selectedTranscripts.FindByModNoTxnNo(_selectedModule, (int)GridTrans_Sheet1.Cells[e.Row, c_trn].Value);
                object amount = GridTrans_Sheet1.Cells[e.Row, c_amt].Value;
                tran.Amount = CorrectTxnAmount(tran.Code, amount == null ? 0 : Convert.ToDouble(amount));
                CheckLCUandUpdateBalance();
            }
            DataChanged = true;
            ClearResults(true);
        }

        /// <summary>
        /// The Add check box is the only button cell; ticking it is an edit like any other.
        /// </summary>
        private void GridTrans_ButtonClicked(object sender, EditorNotifyEventArgs e)
        {
            if (e.Column == c_add)
            {
                DataChanged = true;
                ClearResults(true);
            }
        }

        private void GridTrans_LeaveCell(object sender, LeaveCellEventArgs e)
        {
            // A date the cell type flagged, or one out of range, keeps the user on the cell.
            string valChk = DataUtil.CheckSpeadDateRange(GridTrans_Sheet1.Cells[e.Row, e.Column].Value);
            if (_dateError || (valChk != "Ok" && valChk != "Blank"))
            {
                DMIMessageBox.Show(this, _dateError ? "Invalid Date" : "Invalid Date: " + valChk, "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                e.NewRow = e.Row;
                e.NewColumn = e.Column;
                _dateError = false;
                return;
            }
            // The code and exclusion cells are lists only while they are being edited.
            if ((e.Column == c_desc || e.Column == c_exd) && GridTrans_Sheet1.Cells[e.Row, e.Column].CellType is ComboBoxCellType)
            {
                TextCellType ct = new TextCellType();
                ct.ReadOnly = true;
                GridTrans_Sheet1.Cells[e.Row, e.Column].CellType = ct;
            }
        }

        private void GridTrans_ComboSelChange(object sender, EditorNotifyEventArgs e)
        {
            FpCombo combo = (FpCombo)e.EditingControl;
            if (combo.SelectedIndex < 0)
            {
                return;
            }
            if (e.Column == c_desc)
            {
                selTranCode = combo.ItemData[combo.SelectedIndex];
                selTranDesc = combo.List[combo.SelectedIndex];
            }
            else if (e.Column == c_exd)
            {
                selExclCD = combo.ItemData[combo.SelectedIndex];
                selExclText = combo.List[combo.SelectedIndex];
            }
        }

        /// <summary>
        /// Opened by a right click: a date cell gets a date picker at the mouse, and a picked date
        /// is taken as a typed one.
        /// </summary>
        private void GridTrans_CellDoubleClick(object sender, CellClickEventArgs e)
        {
            if (e.Row < 0 || !(GridTrans_Sheet1.Columns[e.Column].CellType is DMIDateTimeCellType))
            {
                return;
            }
            Color bc = GridTrans_Sheet1.Cells[e.Row, e.Column].BackColor;
            GridTrans_Sheet1.Cells[e.Row, e.Column].BackColor = Color.LightGreen;
            DatePickerfrm dlg = new DatePickerfrm();
            object dt = GridTrans_Sheet1.Cells[e.Row, e.Column].Value;
            if (dt is DateTime)
            {
                dlg.monthCalendar1.SetDate((DateTime)dt);
            }
            dlg.StartPosition = FormStartPosition.Manual;
            dlg.Location = Cursor.Position;
            dlg.ShowDialog(this);
            GridTrans_Sheet1.Cells[e.Row, e.Column].BackColor = bc;
            if (dlg.DialogResult == DialogResult.OK)
            {
                GridTrans_Sheet1.Cells[e.Row, e.Column].Value = dlg.selectedDate;
                // ctdt_dateChange reads the active cell.
                GridTrans_Sheet1.SetActiveCell(e.Row, e.Column);
                ctdt_dateChange();
            }
        }

        private void GridTrans_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the last shown column of the last row adds a transaction instead of
            // wrapping to the top.
            int lastCol = GridTrans_Sheet1.ColumnCount - 1;
            while (lastCol > 0 && !GridTrans_Sheet1.Columns[lastCol].Visible)
            {
                lastCol--;
            }
            if (e.KeyCode == Keys.Return && GridTrans_Sheet1.ActiveRowIndex == GridTrans_Sheet1.RowCount - 1 && GridTrans_Sheet1.ActiveColumnIndex == lastCol)
            {
                btnTransAddLine_Click(sender, e);
                e.Handled = true;
            }
        }

        private void GridTrans_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape in a date cell puts back the date held when the cell was entered.
            if (e.KeyCode == Keys.Escape && GridTrans_Sheet1.ActiveColumn.CellType is DMIDateTimeCellType)
            {
                GridTrans_Sheet1.ActiveCell.Value = DataUtil.CheckSpreadpreDate(preDate);
            }
        }

        private void GridTrans_Leave(object sender, EventArgs e)
        {
            // A cell still being typed in keeps its value when focus leaves the grid.
            GridTrans.StopCellEditing();
        }

        private void GridTrans_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _selRange = e.Range;
        }

        /// <summary>
        /// Only single cells are pasted, and not into the code or exclusion lists, whose picks
        /// must go through ComboCloseUp.
        /// </summary>
        private void GridTrans_ClipboardPasting(object sender, ClipboardPastingEventArgs e)
        {
            if (_selRange != null && (_selRange.ColumnCount > 1 || _selRange.RowCount > 1 || _selRange.Column == c_desc || _selRange.Column == c_exd))
            {
                e.Handled = true;
            }
        }

        private void GridTrans_ClipboardPasted(object sender, ClipboardPastedEventArgs e)
        {
            // A pasted date goes through the same checks as a typed one, anything else through
            // Change.
            if (GridTrans_Sheet1.Columns[e.CellRange.Column].CellType is DMIDateTimeCellType)
            {
                GridTrans_Sheet1.SetActiveCell(e.CellRange.Row, e.CellRange.Column);
                ctdt_dateChange();
            }
            else
            {
                GridTrans_Change(sender, new ChangeEventArgs(new SpreadView(GridTrans), e.CellRange.Row, e.CellRange.Column));
            }
        }

        /// <summary>
        /// Drag fill follows the paste rule.
        /// </summary>
        private void GridTrans_DragFillBlock(object sender, DragFillBlockEventArgs e)
        {
            if (_selRange != null && (_selRange.ColumnCount > 1 || _selRange.RowCount > 1 || _selRange.Column == c_desc || _selRange.Column == c_exd))
            {
                e.Cancel = true;
            }
        }

        private void GridTrans_DragFillBlockCompleted(object sender, DragFillBlockCompletedEventArgs e)
        {
            CheckLCUandUpdateBalance();
            DataChanged = true;
            ClearResults(true);
        }

        /// <summary>
        /// Keeps a resized column's width for the next module, in the width the column uses in
        /// the current code mode (see ResetGridFormat).
        /// </summary>
        private void GridTrans_ColumnWidthChanged(object sender, FarPoint.Win.Spread.ColumnWidthChangedEventArgs e)
        {
            SystemSizingControl.TranGridColumnsWidths w = _IC.MainFrm.SH.txnWidths;
            if (w == null)
            {
                return;
            }
            foreach (ColumnWidthChangeExtents ext in e.ColumnList)
            {
                float width = GridTrans_Sheet1.Columns[ext.FirstColumn].Width;
                switch (ext.FirstColumn)
                {
                    case c_ref: w.RefWidth = width; break;
                    case c_cd: w.TxnCDWidth = width; break;
                    case c_desc: if (_irsTranCodes == 0) w.IRSDesc = width; else w.DescWidth = width; break;
                    case c_dte: w.DateWidth = width; break;
                    case c_amt: if (_irsTranCodes == 0) w.AmtWidth = width; else w.SmpAmt = width; break;
                    case c_strt: w.StartWidth = width; break;
                    case c_end: w.EndWidth = width; break;
                    case c_bal: if (_irsTranCodes == 0) w.BalWidth = width; else w.SmpBal = width; break;
                    case c_add: w.AddWidth = width; break;
                    case c_exd: w.ExdWidth = width; break;
                    case c_sol: w.SolWidth = width; break;
                }
            }
        }

        #endregion GridTrans

        #region Control events

        /// <summary>
        /// Keeps the filter list at its place from the right edge (160 pixels in the designed
        /// 856-pixel width).
        /// </summary>
        private void SingleModuleCtrl_SizeChanged(object sender, EventArgs e)
        {
            cmbTransFilter.Left = panel2.Width - 160;
        }

        private void SingleModuleCtrl_Validating(object sender, CancelEventArgs e)
        {
        }

        #endregion Control events
    }
}
