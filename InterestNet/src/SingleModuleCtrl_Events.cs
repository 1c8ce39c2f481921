/*
 * Handles editing events on the transaction grid and keeps the selected module's transcript rows
 * in step with it. Clicking or entering a cell records that cell's current values (code,
 * description, exclusion, SOL date, date, reference) in shared fields such as preCode, preMsg and
 * preExcVal. For the description and exclusion columns it also builds a combo box cell type for
 * that cell. When a combo closes, GridTrans_ComboCloseUp compares the choice with those saved
 * values and writes any change into _selectedTranscripts and the advanced row. It then re-sorts or
 * rebalances the rows. So a cell must be clicked or entered before its combo close-up is handled.
 * SortColumnTranGrid rebuilds _selectedTranscripts in the requested order, recomputes running
 * balances and re-derives each row's state against _fileTranscripts through VerifyChanges; saving
 * validates the cross-reference code first and then refreshes and resyncs the grid.
 */
#define _ACORN_LAP_
#define _EMBRACE_LAP_

using System;
using System.Collections.Generic;

namespace InterestNet
{
    using System.Drawing;
    using System.Windows.Forms;
    using FarPoint.Win.Spread.CellType;
    using FarPoint.Win.Spread.Model;
    using FarPoint.Win.Spread;
    using FarPoint.Win;
    using IxdaRix;
    using DMICustomMessageBox;
    using ProductLicensingForms;
    using System.Data;
    using TypedDataSets;
    using System.Linq;

    public partial class SingleModuleCtrl  : UserControl
    {

        #region GridTrans Events
        /// <summary>
        /// Column 4 is the transaction code description combo and c_exd is the exclusion combo.
        /// Both compare the choice with values captured in GridTrans_CellClick or
        /// GridTrans_EnterCell, so an unchanged choice only restores a read-only text cell. The
        /// steps after the column branches and the checklcu call run only when no branch returned
        /// early.
        /// </summary>
        private void GridTrans_ComboCloseUp(object sender, FarPoint.Win.Spread.EditorNotifyEventArgs e)
        {
            // Cleared again at the start of GridTrans_EnterCell.
            combClosing = true;
            Console.WriteLine("Combo Close Up");
            FpCombo textItem = ((FpCombo)e.EditingControl);
            string sel = ((SuperEditBase)textItem).SelectedText;
            // SelectedIndex is -1 when nothing was picked, and no item data is read in that case.
            if (e.Column == 4 && textItem.SelectedIndex != -1)
            {
                // Item data -9999 is not a code: it reloads the code lists with netting codes
                // shown. The third argument is false only for an Ontario jurisdiction module whose
                // TCList is 0.
                if (Convert.ToInt32(textItem.ItemData[textItem.SelectedIndex]) == -9999)
                {
                    _showNettingCodes = true;
                    TypedDataSets.dsModule.ModuleRow row_module = _IC.DMIModule.Module.FindByModNo(_selectedModule);
                    TCComboData.loadTransCodeStringArrays(row_module.JurCD, _showNettingCodes, ((row_module.JurCD == (int)Jurisdiction.Ontario && row_module.TCList == 0) ? false : true), _gattEnabled, _lcuEnabled);
                    // Editing is cancelled before the description is restored from preMsg, and the
                    // cell is set back to a plain text cell.
                    e.View.CancelCellEditing();

                    _selectedTranscripts.FindByModNoTxnNo(_selectedModule, (int)GridTrans_Sheet1.Cells[e.Row, c_trn].Value).TCDesc = preMsg.ToString();
                    TextCellType new_cell = new TextCellType();
                    GridTrans.ActiveSheet.Cells[e.Row, e.Column].CellType = new_cell;
                    return;
                }
                // Both sides are converted to int so a string "12" and a boxed 12 count as equal.
                // Only a different code goes on to update the row.
                if (Convert.ToInt32(preCode.ToString()) != Convert.ToInt32(textItem.ItemData[textItem.SelectedIndex]))
                {
                    object o = textItem.ItemData[textItem.SelectedIndex];
                    // The new code is stored on the transcript row before TranCheck runs on that
                    // grid row.
                    _selectedTranscripts.FindByModNoTxnNo(_selectedModule, (int)GridTrans_Sheet1.Cells[e.Row, c_trn].Value).Code = Convert.ToInt32(o);
                    TextCellType new_cell;
                    // When TranCheck fails, the edit is cancelled and the description cell shows
                    // the earlier preMsg again, as read-only text.
                    if (!TranCheck(e.Row))
                    {
                        e.View.CancelCellEditing();
                        new_cell = new TextCellType();
                        new_cell.ReadOnly = true;
                        GridTrans.ActiveSheet.Cells[e.Row, c_desc].CellType = new_cell;
                        GridTrans.ActiveSheet.Cells[e.Row, c_desc].Value = preMsg;
                        return;
                    }

                    // A code missing from the static TranCode table takes the else branch below,
                    // which sets the advanced row to c_add, SuspCD 100 and GattRed 0.
                    StaticINData.TranCodeRow tc_row = _ind.StaticINData.TranCode.FindByTranCD(Convert.ToInt32(o));
                    if (tc_row != null)
                    {
                        int iDBCR = tc_row.DBCR;
                        double iDBCRAmt = _selectedTranscripts.FindByModNoTxnNo(_selectedModule, (int)GridTrans_Sheet1.Cells[e.Row, c_trn].Value).Amount;
                        // Forces the amount's sign to match the code. Example: -250 under a Debit
                        // code becomes 250, and 250 under a Credit code becomes -250. A zero
                        // amount is left alone.
                        if ((iDBCR == (int)DMIDbCrTypes.Debit && iDBCRAmt < 0) || (iDBCR == (int)DMIDbCrTypes.Credit && iDBCRAmt > 0))
                        {
                            double newAmt = Math.Abs(iDBCRAmt);
                            _selectedTranscripts.FindByModNoTxnNo(_selectedModule, (int)GridTrans_Sheet1.Cells[e.Row, c_trn].Value).Amount = (iDBCR == (int)DMIDbCrTypes.Debit ? newAmt : -newAmt);
                        }

                        // The advanced row may not exist. When it does, its TranTypeCD is derived
                        // from the module's GattMeth and the code's GATTWD.
                        TransData.TransAdvancedRow trans_advanced_row = _IC.TransAdvanced.TransAdvanced.FindByModNoTxnNo(_selectedModule, (int)GridTrans_Sheet1.Cells[e.Row, c_trn].Value);
                        if (trans_advanced_row != null)
                        {
                            var GATTMeth = _IC.DMIModule.Module.FindByModNo(_selectedModule).GattMeth;
                            // Harmonized: GST or Both gives c_exd, PST gives c_add, anything else
                            // gives the code's TranType. PreHarmonized below swaps the roles of
                            // GST and PST. A code whose TranType is 80 always keeps its own
                            // TranType.
                            if (GATTMeth == (int)GattMethod.Harmonized && tc_row.TranType != 80)
                            {
                                if (DataUtil.InList(tc_row.GATTWD, (int)GattRedType.GST, (int)GattRedType.Both))
                                    trans_advanced_row.TranTypeCD = c_exd;
                                else if (tc_row.GATTWD == (int)GattRedType.PST)
                                    trans_advanced_row.TranTypeCD = c_add;
                                else
                                    trans_advanced_row.TranTypeCD = tc_row.TranType;
                            }
                            else if (GATTMeth == (short)GattMethod.PreHarmonized && tc_row.TranType != 80)
                            {
                                if (DataUtil.InList(tc_row.GATTWD, (int)GattRedType.PST, (int)GattRedType.Both))
                                    trans_advanced_row.TranTypeCD = c_exd;
                                else if (tc_row.GATTWD == (int)GattRedType.GST)
                                    trans_advanced_row.TranTypeCD = c_add;
                                else
                                    trans_advanced_row.TranTypeCD = tc_row.TranType;
                            }
                            else
                            {
                                trans_advanced_row.TranTypeCD = tc_row.TranType;
                            }
                            // SuspCD and GattRed are copied from the code under every GATT method.
                            trans_advanced_row.SuspCD = tc_row.SuspCD;
                            trans_advanced_row.GattRed = tc_row.GATTWD;
                        }
                        // The transcript's TranType follows the advanced row when there is one,
                        // otherwise the code's TranType. The balance loops test this value.
                        _selectedTranscripts.FindByModNoTxnNo(_selectedModule, (int)GridTrans_Sheet1.Cells[e.Row, c_trn].Value).TranType = trans_advanced_row != null ? trans_advanced_row.TranTypeCD : tc_row.TranType;

                        // make sure it is sorted correctly when change tran code between mixed(+/-)
                        if (4 == _sortColumn || _sortColumn == (int)_TRANSCRIPTS.Code)
                        {
                            // A code change can flip the amount's sign, so a grid sorted by code
                            // is re-sorted. TranFilterChg stops SortColumnTranGrid from toggling
                            // the direction, so the current Sort_Asc is kept.
                            TranFilterChg = true;
                            SortColumnTranGrid(_sortColumn);
                            TranFilterChg = false;
                        }
                        else
                        {

                            // When the sort column is not the code, the row order stays the same
                            // and only the running balances are recomputed.
                            CheckLCUandUpdateBalance();
                        }
                        runOnce = false;
                        ResetGrid(true);
                        // The exclusion is rewritten when the new code has a nonzero Interest
                        // value, or when it has zero Interest but the row's exclusion cell starts
                        // with "O" or "D". Example: moving a row shown as "D" to a zero-Interest
                        // code goes to the final else branch and clears the exclusion to 0 and "
                        // ".
                        if (tc_row.Interest != 0 || (tc_row.Interest == 0 && GridTrans_Sheet1.Cells[e.Row, c_exd].Value.ToString().Length > 0 && (GridTrans_Sheet1.Cells[e.Row, c_exd].Value.ToString().Substring(0, 1) == "O" || GridTrans_Sheet1.Cells[e.Row, c_exd].Value.ToString().Substring(0, 1) == "D")))
                        {
                            if (tc_row.Interest == 901)
                            {
                                _selectedTranscripts.FindByModNoTxnNo(_selectedModule, (int)GridTrans_Sheet1.Cells[e.Row, c_trn].Value).ExclCode = 1;
                                _selectedTranscripts.FindByModNoTxnNo(_selectedModule, (int)GridTrans_Sheet1.Cells[e.Row, c_trn].Value).ExclDesc = "D";
                                // UpdateExclControl receives the exclusion letter and code just
                                // stored, so the exclusion shown outside the grid matches the row.
                                UpdateExclControl.Invoke("D", _selectedTranscripts.FindByModNoTxnNo(_selectedModule, (int)GridTrans_Sheet1.Cells[e.Row, c_trn].Value).ExclCode);
                            }
                            else if (tc_row.Interest == 902)
                            {
                                _selectedTranscripts.FindByModNoTxnNo(_selectedModule, (int)GridTrans_Sheet1.Cells[e.Row, c_trn].Value).ExclCode = 1;
                                _selectedTranscripts.FindByModNoTxnNo(_selectedModule, (int)GridTrans_Sheet1.Cells[e.Row, c_trn].Value).ExclDesc = "O";
                                UpdateExclControl.Invoke("O", _selectedTranscripts.FindByModNoTxnNo(_selectedModule, (int)GridTrans_Sheet1.Cells[e.Row, c_trn].Value).ExclCode);
                            }
                            else
                            {
                                _selectedTranscripts.FindByModNoTxnNo(_selectedModule, (int)GridTrans_Sheet1.Cells[e.Row, c_trn].Value).ExclCode = 0;
                                _selectedTranscripts.FindByModNoTxnNo(_selectedModule, (int)GridTrans_Sheet1.Cells[e.Row, c_trn].Value).ExclDesc = " ";
                                UpdateExclControl.Invoke(" ", _selectedTranscripts.FindByModNoTxnNo(_selectedModule, (int)GridTrans_Sheet1.Cells[e.Row, c_trn].Value).ExclCode);
                            }
                            GridTrans.Update();
                        }
                    }
                    else
                    {
                        TransData.TransAdvancedRow trans_advanced_row = _IC.TransAdvanced.TransAdvanced.FindByModNoTxnNo(_selectedModule, (int)GridTrans_Sheet1.Cells[e.Row, c_trn].Value);
                        if (trans_advanced_row != null)
                        {
                            trans_advanced_row.TranTypeCD = c_add;
                            trans_advanced_row.SuspCD = 100;
                            trans_advanced_row.GattRed = 0;
                        }
                    }
                    btnTransAddLine.Focus();
                    GridTrans.Focus();
                    // The cell goes back to read-only text, so the combo only comes back when the
                    // cell is clicked or entered again. DataChanged and ClearResults(true) mark
                    // the edit as a data change.
                    new_cell = new TextCellType();
                    new_cell.ReadOnly = true;
                    GridTrans.ActiveSheet.Cells[e.Row, e.Column].CellType = new_cell;
                    DataChanged = true;
                    ClearResults(true);
                }
                else
                {
                    // The same code was picked again, so only the read-only text cell is restored
                    // and no data is touched.
                    TextCellType new_cell = new TextCellType();
                    new_cell.ReadOnly = true;
                    GridTrans.ActiveSheet.Cells[e.Row, e.Column].CellType = new_cell;
                }
            }
            else if (e.Column == c_exd)
            {
                combClosingLC = true;
                if (textItem.SelectedIndex != -1)
                {
                    object o = "0", o1 = " ";
                    if (textItem.SelectedIndex >= 0)
                    {
                        o = textItem.ItemData[textItem.SelectedIndex];
                        o1 = textItem.List[textItem.SelectedIndex];
                        // ExclCode comes from the item data. The exclusion letter is the first
                        // character of the displayed list text. Example: picking an entry starting
                        // with "D" on a cell already holding "D" cancels the edit and returns.
                        _selectedTranscripts.FindByModNoTxnNo(_selectedModule, (int)GridTrans_Sheet1.Cells[e.Row, c_trn].Value).ExclCode = Convert.ToInt32(o);
                        String sname = (o1.ToString() + "");
                        String st1 = sname.Substring(0, 1);
                        if (preExcVal.ToString().Trim() == st1.Trim())
                        {
                            e.View.CancelCellEditing();
                            return;
                        }
                        // The cell and ExclDesc store only the first character, while
                        // UpdateExclControl receives the full list text.
                        GridTrans_Sheet1.Cells[e.Row, c_exd].Value = sname.Length > 0 ? sname.Substring(0, 1) : "";
                        _selectedTranscripts.FindByModNoTxnNo(_selectedModule, (int)GridTrans_Sheet1.Cells[e.Row, c_trn].Value).ExclDesc = sname.Substring(0, 1);
                        GridTrans.Update();
                        UpdateExclControl.Invoke(sname, _selectedTranscripts.FindByModNoTxnNo(_selectedModule, (int)GridTrans_Sheet1.Cells[e.Row, c_trn].Value).ExclCode);
                        DataChanged = true;
                        btnTransAddLine.Focus();
                        GridTrans.Focus();
                        TranFilterChg = true;
                        // The grid is refreshed in the current _sortColumn, with TranFilterChg
                        // raised for the call as around the re-sort above.
                        RefreshTrans(_sortColumn);
                        TranFilterChg = false;
                        ClearResults(true);
                    }
                    else
                    {
                        // Reached only when SelectedIndex is below -1, since -1 was excluded
                        // above.
                        TextCellType new_cell = new TextCellType();
                        new_cell.ReadOnly = true;
                        GridTrans.ActiveSheet.Cells[e.Row, e.Column].CellType = new_cell;
                    }
                }
            }

            // After a code change, if the stored description differs from the text captured before
            // editing, TCDesc is replaced by the description DataUtil.TranCodeFiter gives for the
            // new code. Rows whose Code is 0 are skipped.
            if (textItem.SelectedIndex != -1 && e.Column == 4 && _selectedTranscripts.FindByModNoTxnNo(_selectedModule, (int)GridTrans_Sheet1.Cells[e.Row, c_trn].Value).Code != 0)
            {
                String TrDesc = _selectedTranscripts.FindByModNoTxnNo(_selectedModule, (int)GridTrans_Sheet1.Cells[e.Row, c_trn].Value).IsTCDescNull() ? "" : _selectedTranscripts.FindByModNoTxnNo(_selectedModule, (int)GridTrans_Sheet1.Cells[e.Row, c_trn].Value).TCDesc;   // get the tran description
                if ((preMsg != null ? preMsg.ToString() : "") != (TrDesc != null ? TrDesc : ""))
                {
                    TextCellType new_cell = new TextCellType();
                    new_cell.ReadOnly = true;
                    GridTrans.ActiveSheet.Cells[e.Row, e.Column].CellType = new_cell;
                    _selectedTranscripts.FindByModNoTxnNo(_selectedModule, (int)GridTrans_Sheet1.Cells[e.Row, c_trn].Value).TCDesc = DataUtil.TranCodeFiter(_selectedTranscripts.FindByModNoTxnNo(_selectedModule, (int)GridTrans_Sheet1.Cells[e.Row, c_trn].Value).Code).sDesc;
                }
            }
            // checklcu is an optional callback and gets the selected module number whenever the
            // handler reaches its end.
            if (checklcu != null)
                checklcu(_selectedModule);
        }

        /// <summary>
        /// A right click is handed to the double-click handler with a null sender. A header click
        /// sorts by that column and resets the grid. Any other click records the cell's values and
        /// sets up its editor, the same way as GridTrans_EnterCell.
        /// </summary>
        private void GridTrans_CellClick(object sender, CellClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                GridTrans_CellDoubleClick(null, e);
                return;
            }
            Console.WriteLine("Cell Click");
            if (e.ColumnHeader)
            {
                // GridTrans_EnterCell reads SortClick to keep the row that was active before the
                // sort highlighted.
                SortClick = true;
                SortColumnTranGrid(e.Column);
                ResetGrid(true);
                return;
            }
            SortClick = false;
            if (e.Column == (int)_TRANSCRIPTS.Code)
            {
                preCode = GridTrans_Sheet1.Cells[e.Row, (int)_TRANSCRIPTS.Code].Value;
                preMsg = GridTrans_Sheet1.Cells[e.Row, (int)_TRANSCRIPTS.TCDesc].Value;
            }
            if (e.Column == (int)_TRANSCRIPTS.TCDesc)
            {
                selTranCode = null;
                selTranDesc = null;
                preCode = GridTrans_Sheet1.Cells[e.Row, (int)_TRANSCRIPTS.Code].Value;
                preMsg = GridTrans_Sheet1.Cells[e.Row, (int)_TRANSCRIPTS.TCDesc].Value;
                // A fresh non-editable combo is built on every click. Its display list and item
                // data are parallel arrays, so index i of TCDescList describes code TCList[i].
                ComboBoxCellType cbct = new ComboBoxCellType();
                cbct.Editable = false;

                //FB 5445 - Dropdown list in Transaction Grid does not scroll when typing code number
                if ((_IC.DMIModule.Module.FindByModNo(_selectedModule).TCList == (int)Jurisdiction.Ontario && _IC.DMIModule.Module.FindByModNo(_selectedModule).JurCD == (int)Jurisdiction.Ontario) || _IC.DMIModule.Module.FindByModNo(_selectedModule).JurCD != (int)Jurisdiction.Ontario)
                {
                    // Single-character search applies when the module is not Ontario, or when both
                    // its TCList and JurCD are Ontario. Other Ontario modules use multi-character
                    // search.
                    cbct.AutoSearch = AutoSearch.SingleCharacter;
                }
                else
                {
                    cbct.AutoSearch = AutoSearch.MultipleCharacter;
                }
                cbct.Items = TCComboData.TCDescList;
                cbct.ItemData = TCComboData.TCList;
                cbct.ListWidth = 300;
                // Example: with the DMI rate source, 9 items give a drop of 9 rows. Every other
                // case, including 40 DMI items, gives 16.
                cbct.MaxDrop = _irsTranCodes == (int)InterestRateSource.DMI && cbct.Items.Count() < 16 ? cbct.Items.Count() : 16;
                GridTrans_Sheet1.Cells[e.Row, e.Column].CellType = cbct;
                object ind = null;
                // Preselects the description whose code string equals preCode. If nothing matches,
                // the cell value is set to null.
                for (int i = 0; i < TCComboData.TCList.Count(); i++)
                {
                    if (TCComboData.TCList[i] == preCode.ToString())
                    {
                        ind = TCComboData.TCDescList[i];
                        break;
                    }
                }
                GridTrans_Sheet1.Cells[e.Row, e.Column].Value = ind;
            }
            else if (e.Column == c_exd)
            {
                // preExcVal is what the close-up handler compares the new exclusion letter
                // against. The list offset of -90 moves the dropdown left of the cell.
                preExcVal = GridTrans_Sheet1.Cells[e.Row, e.Column].Value;
                ComboBoxCellType cbct = new ComboBoxCellType();
                loadExclCodeStringArray ExclCodes = new loadExclCodeStringArray();
                cbct.Editable = true;
                cbct.Items = ExclCodes.sDesc;
                cbct.ItemData = ExclCodes.Code;
                cbct.ListWidth = 135;
                cbct.ListOffset = -90;
                ExclCodes = null;
                GridTrans_Sheet1.Cells[e.Row, e.Column].CellType = cbct;
            }
            if (e.Column == c_sol)
            {
                preSOL = GridTrans_Sheet1.Cells[e.Row, e.Column].Value;
            }
            if (GridTrans_Sheet1.Columns[e.Column].CellType is DMIDateTimeCellType)
            {
                // DataUtil.LoadPreDate is given the previous preDate as well as the cell value.
                preDate = DataUtil.LoadPreDate(GridTrans_Sheet1.Cells[e.Row, e.Column].Value, preDate);
                
            }
            if (e.Column == (int)_TRANSCRIPTS.RefNo)
            {
                preRef = GridTrans_Sheet1.Cells[e.Row, e.Column].Value;
            }
        }
                      

        /// <summary>
        /// The direction follows the column's header indicator: None gives ascending, Ascending
        /// gives descending, Descending gives ascending. While _loading or TranFilterChg is set,
        /// the last Sort_Asc is reused instead. The sort field is the _fileTranscripts column at
        /// the same index, so grid columns must line up with that table's columns.
        /// </summary>
        private void SortColumnTranGrid(int col)
        {
            if (!_loading && !TranFilterChg)
            {
                if (GridTrans_Sheet1.Columns[col].SortIndicator == SortIndicator.None)
                {
                    Sort_Asc = true;
                }
                else if (GridTrans_Sheet1.Columns[col].SortIndicator == SortIndicator.Ascending)
                {
                    Sort_Asc = false;
                }
                else
                {
                    Sort_Asc = true;
                }
            }
            string sortString = _fileTranscripts.Columns[col].ColumnName + (Sort_Asc ? " asc" : " desc");
            // Changes are accepted before copying, so row states are lost at this point.
            // VerifyChanges rebuilds them once the rows are re-imported.
            _selectedTranscripts.AcceptChanges();
            TransData.TransTableDataTable newTran = new TransData.TransTableDataTable();
            newTran.Merge(_selectedTranscripts);
            // Column 8 sorts on AdjSort, which is EndDT, else TransDate, else DateTime.MinValue.
            // So rows with neither date come first in an ascending sort.
            if (col == 8)
            {
                sortString = "AdjSort " + (Sort_Asc ? " asc " : " desc");
                foreach (TransData.TransTableRow r1 in newTran)
                {
                    if (!r1.IsEndDTNull())
                    {
                        r1.AdjSort = r1.EndDT;
                    }
                    else if (!r1.IsTransDateNull())
                    {
                        r1.AdjSort = r1.TransDate;
                    }
                    else
                    {
                        r1.AdjSort = DateTime.MinValue;
                    }
                }
            }
            // The table is emptied and the rows are imported again in sorted order. ImportRow
            // copies each row's values and state into _selectedTranscripts.
            _selectedTranscripts.Clear();
            foreach (DataRow row in newTran.Select("", sortString))
            {
                TransData.TransTableRow x = (TransData.TransTableRow)row;
                _selectedTranscripts.ImportRow(x);
            }
            // Running balance: each row's Balance is the total Amount of itself and all earlier
            // rows, skipping TranTypes 50, 60, 62, 64, 66 and 70. Example: 100 (type 1), 30 (type
            // 50), -40 (type 1) give balances 100, 100, 60.
            double bal = 0;
            foreach (TransData.TransTableRow trow in _selectedTranscripts)
            {
                if (!DataUtil.InList(trow.TranType, 50, 60, 62, 64, 66, 70)) bal += trow.Amount;
                trow.Balance = (double)bal;
            }
            if (checklcu != null)
                checklcu(_selectedModule);
            // Must follow the rebuild, because AcceptChanges and ImportRow left every row
            // Unchanged.
            VerifyChanges();
            if (Sort_Asc)
            {
                GridTrans_Sheet1.Columns[col].SortIndicator = SortIndicator.Ascending;
            }
            else
            {
                GridTrans_Sheet1.Columns[col].SortIndicator = SortIndicator.Descending;
            }
            _sortColumn = col;
            _asc = Sort_Asc;

            // Only the sorted column keeps an indicator. A later click on another column therefore
            // starts from None, which means ascending.
            for (int i = 0; i < GridTrans_Sheet1.Columns.Count; i++)
            {
                if (i != col) GridTrans_Sheet1.Columns[i].SortIndicator = SortIndicator.None;
            }
        }

        /// <summary>
        /// Same balance rule as in SortColumnTranGrid, applied in the rows' current order without
        /// sorting, followed by the checklcu callback.
        /// </summary>
        private void CheckLCUandUpdateBalance()
        {
            double bal = 0;
            foreach (TransData.TransTableRow trow in _selectedTranscripts)
            {
                if (!DataUtil.InList(trow.TranType, 50, 60, 62, 64, 66, 70)) bal += trow.Amount;
                trow.Balance = (double)bal;
            }
            if (checklcu != null)
                checklcu(_selectedModule);
        }

        /// <summary>
        /// Sets each row's state by comparing it with the matching _fileTranscripts row found by
        /// ModNo and TxnNo. Any difference in the listed fields gives Modified. If nothing differs
        /// and the file row is Added, the row becomes Added; otherwise it becomes Unchanged. A row
        /// with no match in the file becomes Added.
        /// </summary>
        private void VerifyChanges()
        {
            _selectedTranscripts.AcceptChanges();
            foreach (TransData.TransTableRow current in _selectedTranscripts)
            {
                TransData.TransTableRow tr = _fileTranscripts.FindByModNoTxnNo(current.ModNo, current.TxnNo);
                if (tr != null)
                {
                    if (!ColumnCompare(tr["RefNo"], current["RefNo"]) || !ColumnCompare(tr["Code"], current["Code"]) || !CompareDesc(tr["TCDesc"], current["TCDesc"]) || !ColumnCompare(tr["TransDate"], current["TransDate"]) || !ColumnCompare(tr["Amount"], current["Amount"]) || !ColumnCompare(tr["StartDT"], current["StartDT"]) || !ColumnCompare(tr["EndDT"], current["EndDT"]) || !ColumnCompare(tr["TransAdd"], current["TransAdd"]) || !ColumnCompare(tr["ExclCode"], current["ExclCode"]) || !ColumnCompare(tr["ExclDesc"], current["ExclDesc"]) || !ColumnCompare(tr["SOLDT"], current["SOLDT"]))
                    {
                        current.SetModified();
                    }
                    else if (tr.RowState == DataRowState.Added)
                    {
                        current.SetAdded();
                    }
                    else
                    {
                        current.AcceptChanges();
                    }
                }
                else
                {
                    current.SetAdded();
                }
            }
        }
        /// <summary>
        /// TCDesc counts as equal when the current text contains the file text, with Equals as the
        /// fallback. Example: "Payment" against "Payment late" matches. A DBNull file value turns
        /// into an empty string, which every current description contains, so it matches anything.
        /// </summary>
        private bool CompareDesc(object c1, object c2)
        {
            if (c1 != null && c2 != null)
            {
                string s1 = c1.ToString();
                string s2 = c2.ToString();
                if (s2.Contains(s1)) return true;
                return c1.Equals(c2);
            }
            else if (c1 == null && c2 == null)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Uses Equals on the boxed values, so the types must match too: int 5 and long 5 compare
        /// unequal. DBNull.Value equals itself.
        /// </summary>
        private bool ColumnCompare(object c1, object c2)
        {
            if (c1 != null && c2 != null)
                return c1.Equals(c2);
            else if (c1 == null && c2 == null)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Picks the row to work on. After a header sort click it uses the row remembered in
        /// _preSortRow; otherwise it uses e.Row. That row is highlighted, SyncControls gets its
        /// values, and the entered cell's values are recorded as in GridTrans_CellClick.
        /// </summary>
        private void GridTrans_EnterCell(object sender, EnterCellEventArgs e)
        {
            Console.WriteLine("Enter cell" + e.Column.ToString());
            combClosing = false;

            int row;
            if (SortClick)
            {
                // -1 means no row has been remembered yet, so the current active row is used.
                if (_preSortRow == -1) _preSortRow = GridTrans_Sheet1.ActiveRowIndex;
                row = _preSortRow != GridTrans_Sheet1.ActiveRowIndex ? _preSortRow : GridTrans_Sheet1.ActiveRowIndex;
            }
            else
            {
                row = e.Row;
            }
            // Every cell in the grid is repainted on each cell entry. The working row turns light
            // blue except the entered column, and all other rows turn white.
            for (int i = 0; i < GridTrans_Sheet1.Rows.Count; i++)
            {
                if (i == row)
                {
                    foreach (FarPoint.Win.Spread.Column col in GridTrans_Sheet1.Columns)
                    {
                        if (col.Index == e.Column)
                        {
                            GridTrans_Sheet1.Cells[i, col.Index].BackColor = Color.White;
                        }
                        else
                        {
                            GridTrans_Sheet1.Cells[i, col.Index].BackColor = Color.FromArgb(175, 215, 255); //default
                        }
                    }
                }
                else
                {
                    foreach (FarPoint.Win.Spread.Column col in GridTrans_Sheet1.Columns)
                    {
                        GridTrans_Sheet1.Cells[i, col.Index].BackColor = Color.White;
                    }
                }
            }
            GridTrans.Update();
            
            // The casts expect the ModNo, TxnNo, RefNo, Code, type and exclusion cells to hold
            // boxed ints and Amount a boxed double. The fourth argument is true only for a
            // positive amount whose type is not 14, 50, 60, 62, 64, 66 or 70 and whose c_exc value
            // is 0. The fifth is true for a non-Limit type with an SOL date.
            SyncControls((int)GridTrans.ActiveSheet.Cells[row, (int)_TRANSCRIPTS.ModNo].Value,
                        (int)GridTrans.ActiveSheet.Cells[row, (int)_TRANSCRIPTS.TxnNo].Value,
                        (int)GridTrans.ActiveSheet.Cells[row, (int)_TRANSCRIPTS.RefNo].Value,
                        GridTrans.ActiveSheet.Cells[row, (int)_TRANSCRIPTS.Amount].Value != null &&
                                        (double)GridTrans.ActiveSheet.Cells[row, (int)_TRANSCRIPTS.Amount].Value > 0
                                        && !DataUtil.InList((int)GridTrans.ActiveSheet.Cells[row, c_tranType].Value, 14, 50, 60, 62, 64, 66, 70) && (int)GridTrans.ActiveSheet.Cells[row, c_exc].Value == 0,
                        (int)GridTrans.ActiveSheet.Cells[row, c_tranType].Value != (int)TranTypeCD.Limit && GridTrans.ActiveSheet.Cells[row, (int)_TRANSCRIPTS.SOLDT].Value != null,
                        (int)GridTrans.ActiveSheet.Cells[row, (int)_TRANSCRIPTS.Code].Value);

            // Remembered for the next entry, including the _preSortRow check after a sort click.
            _currentTxnNo = (int)GridTrans.ActiveSheet.Cells[row, (int)_TRANSCRIPTS.TxnNo].Value;
            _preSortRow = row;
            if (e.Column == (int)_TRANSCRIPTS.Code)
            {
                // These saved values come from e.Row, even when the highlighted row came from
                // _preSortRow.
                preCode = GridTrans_Sheet1.Cells[e.Row, (int)_TRANSCRIPTS.Code].Value;
                preMsg = GridTrans_Sheet1.Cells[e.Row, (int)_TRANSCRIPTS.TCDesc].Value;
            }

            // Same combo setup as in GridTrans_CellClick, so keyboard entry into the cell gets the
            // same editor as a mouse click.
            if (e.Column == (int)_TRANSCRIPTS.TCDesc)
            {
                selTranCode = null;
                selTranDesc = null;
                preCode = GridTrans_Sheet1.Cells[e.Row, (int)_TRANSCRIPTS.Code].Value;
                preMsg = GridTrans_Sheet1.Cells[e.Row, (int)_TRANSCRIPTS.TCDesc].Value;
                ComboBoxCellType cbct = new ComboBoxCellType();
                cbct.Editable = false;
                
                //FB 5445 - Dropdown list in Transaction Grid does not scroll when typing code number
                if ((_IC.DMIModule.Module.FindByModNo(_selectedModule).TCList == (int)Jurisdiction.Ontario && _IC.DMIModule.Module.FindByModNo(_selectedModule).JurCD == (int)Jurisdiction.Ontario) || _IC.DMIModule.Module.FindByModNo(_selectedModule).JurCD != (int)Jurisdiction.Ontario)
                {
                    cbct.AutoSearch = AutoSearch.SingleCharacter;
                }
                else
                {
                    cbct.AutoSearch = AutoSearch.MultipleCharacter;
                }

                cbct.Items = TCComboData.TCDescList;
                cbct.ItemData = TCComboData.TCList;
                cbct.ListWidth = 300;
                cbct.MaxDrop = _irsTranCodes == (int)InterestRateSource.DMI && cbct.Items.Count() < 16 ? cbct.Items.Count() : 16;
                GridTrans_Sheet1.Cells[e.Row, e.Column].CellType = cbct;
                object ind = null;
                for (int i = 0; i < TCComboData.TCList.Count(); i++)
                {
                    if (TCComboData.TCList[i] == preCode.ToString())
                    {
                        ind = TCComboData.TCDescList[i];
                        break;
                    }
                }
                GridTrans_Sheet1.Cells[e.Row, e.Column].Value = ind;
                Console.WriteLine("Enter cell set combo " + (ind != null ? ind.ToString() : ""));
            }
            else if (e.Column == c_exd)
            {
                // Same exclusion combo as in GridTrans_CellClick, and preExcVal is saved here for
                // the close-up comparison.
                preExcVal = GridTrans_Sheet1.Cells[e.Row, e.Column].Value;
                ComboBoxCellType cbct = new ComboBoxCellType();
                loadExclCodeStringArray ExclCodes = new loadExclCodeStringArray();
                cbct.Editable = true;
                cbct.Items = ExclCodes.sDesc;
                cbct.ItemData = ExclCodes.Code;
                cbct.ListWidth = 135;
                cbct.ListOffset = -90;
                ExclCodes = null;
                GridTrans_Sheet1.Cells[e.Row, e.Column].CellType = cbct;
            }
            if (e.Column == c_sol)
            {
                preSOL = GridTrans_Sheet1.Cells[e.Row, e.Column].Value;
            }
            if (GridTrans_Sheet1.Columns[e.Column].CellType is DMIDateTimeCellType)
            {
                preDate = DataUtil.LoadPreDate(GridTrans_Sheet1.Cells[e.Row, e.Column].Value, preDate);
            }
            if (e.Column == (int)_TRANSCRIPTS.RefNo)
            {
                preRef = GridTrans_Sheet1.Cells[e.Row, e.Column].Value;
            }
        }

        #endregion GridTrans Events

        #region Form Events
        private void editDate_dateError(bool Error)
        {
            // Stores the date editor's error state in _dateError.
            _dateError = Error;
        }
        #endregion Form Events

        #region Edit Event Handlers
        /// <summary>
        /// Checks _IC.TransXRef.codeXRef. Values -1 and 100 each show their own message, enable the
        /// save button again and return false. Any other value passes.
        /// </summary>
        private bool xRefIsValidToSave()
        {
            switch (_IC.TransXRef.codeXRef)
            {
                case -1:
                    DMIMessageBox.Show(_IC.MainFrm, "The Tax Type has not allowed that Tax Year or Tax Month.  Please verify that the Tax Year, Tax Month and Tax Type selections are valid and try again.", "Invalid Selection", MessageBoxButtons.OK);
                    btnTransSave.Enabled = true;
                    return false;

                case 100:
                    DMIMessageBox.Show(_IC.MainFrm, "Tax Year, Tax Month or Tax Type are empty, Please check", "Invalid Selection", MessageBoxButtons.OK);
                    btnTransSave.Enabled = true;
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Nothing is saved when the cross-reference check fails. Otherwise the changes are saved
        /// and the grid is refreshed in the current sort column. _loading is raised around the
        /// refresh, and SortColumnTranGrid skips its direction toggle while it is set.
        /// </summary>
        public void btnTransSave_Click(object sender, EventArgs e)
        {
            bool SaveIsValid = xRefIsValidToSave();

            if (SaveIsValid)
            {
            Boolean CoralieChanges = SaveTranscriptChanges(_selectedModule);
            _loading = true;
            RefreshTrans(_sortColumn);
            _loading = false;
            // Resyncs the outside controls only when there is an active row, using the same
            // arguments as GridTrans_EnterCell.
            if (GridTrans.ActiveSheet.ActiveRowIndex > -1)
                SyncControls((int)GridTrans.ActiveSheet.Cells[GridTrans.ActiveSheet.ActiveRowIndex, (int)_TRANSCRIPTS.ModNo].Value,
                        (int)GridTrans.ActiveSheet.Cells[GridTrans.ActiveSheet.ActiveRowIndex, (int)_TRANSCRIPTS.TxnNo].Value,
                        (int)GridTrans.ActiveSheet.Cells[GridTrans.ActiveSheet.ActiveRowIndex, (int)_TRANSCRIPTS.RefNo].Value,
                        (GridTrans.ActiveSheet.Cells[GridTrans.ActiveSheet.ActiveRowIndex, (int)_TRANSCRIPTS.Amount].Value != null
                                        && (double)GridTrans.ActiveSheet.Cells[GridTrans.ActiveSheet.ActiveRowIndex, (int)_TRANSCRIPTS.Amount].Value > 0
                                        && !DataUtil.InList((int)GridTrans.ActiveSheet.Cells[GridTrans.ActiveSheet.ActiveRowIndex, c_tranType].Value, 14, 50, 60, 62, 64, 66, 70) && (int)GridTrans.ActiveSheet.Cells[GridTrans.ActiveSheet.ActiveRowIndex, c_exc].Value == 0),
                        (int)GridTrans.ActiveSheet.Cells[GridTrans.ActiveSheet.ActiveRowIndex, c_tranType].Value != (int)TranTypeCD.Limit && GridTrans.ActiveSheet.Cells[GridTrans.ActiveSheet.ActiveRowIndex, (int)_TRANSCRIPTS.SOLDT].Value != null,
                        (int)GridTrans.ActiveSheet.Cells[GridTrans.ActiveSheet.ActiveRowIndex, (int)_TRANSCRIPTS.Code].Value);
            // DataChanged is cleared only when SaveTranscriptChanges returns false. A true result
            // leaves it set.
            if (!CoralieChanges)
            {
                DataChanged = false;
            }
            }
            
               
            
        }
        #endregion Edit Event Handlers

    }
}
