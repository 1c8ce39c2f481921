/*
 * Edits one transaction's custom profile: a single extension row (status, GATT amount, end date)
 * and a grid of profile lines with amount, suspension date, adjustment date and running balance.
 * The caller sets ModNo, TxnNo, IC and TransTableRow, then calls LoadControl, which copies the
 * matching rows from IC's TransDataSet into working tables and binds the lines to the spread.
 * Almost every edit (status, GATT amount, end date, a grid cell, adding or deleting a line) goes
 * through btnProfSave_Click, which writes the working copies back into the shared dataset, flags
 * the module as changed and blanks the result boxes. The Process and close buttons only raise
 * events for the parent to handle.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DMICustomMessageBox;
using IxdaRix;
using FarPoint.Win;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using InterestNetSingleton;
using TypedDataSets;

namespace InterestNet
{
    public partial class SOLCustomProfileCtrl : UserControl
    {
        #region Column Constants

        /// <summary>
        /// Spread column indexes, in the same order as the designer's column headers; the first
        /// three are key columns that FormatSpread hides.
        /// </summary>
        private const int _Mn = 0;

        private const int _Tn = 1;

        private const int _Ptn = 2;

        private const int _Amt = 3;

        private const int _Sd = 4;

        private const int _Ad = 5;

        private const int _Bl = 6;

        #endregion Column Constants

        #region Variables

        /// <summary>
        /// Assigned in the constructor and not read anywhere in this class.
        /// </summary>
        private IntNetAppObj _ind;

        /// <summary>
        /// Supplies TransDataSet, DMIModule, DMIGeneral and SingleModule; LoadControl shows an
        /// error and stops if it has not been set.
        /// </summary>
        private IntNetCtrls _IC;

        /// <summary>
        /// Filled by merging the whole shared TransSOLProExt table on load and merged back into it
        /// on every save.
        /// </summary>
        private TransData.TransSOLProExtDataTable _profExt; // working copy of profile Extension

        /// <summary>
        /// The extension row for the current ModNo/TxnNo inside _profExt; LoadControl creates it
        /// with defaults when none exists.
        /// </summary>
        private TransData.TransSOLProExtRow _drprofExt; // working copy of profile Extension

        /// <summary>
        /// Holds only the lines for the current ModNo/TxnNo and is the spread's data source, so
        /// spread row indexes are used directly as indexes into this table.
        /// </summary>
        private TransData.TransSOLProTxnsDataTable _currentProfTxns; // working copy of profile transactions

        /// <summary>
        /// Must be set before LoadControl; its reference number, code, dates and amount feed the
        /// header label.
        /// </summary>
        private TransData.TransTableRow _TransTableRow;

        private TransData.TransSOLRow _TransSOLRow;

        /// <summary>
        /// Module row for _modNo, giving the GATT flag, date and default amount.
        /// </summary>
        private dsModule.ModuleRow _drMod;

        private int _modNo;

        private int _txnNo;

        private int _refNo;

        private int _TranCD;

        private DateTime _trannDate;

        private double _tranAmount;

        private DateTime _SOLDate;

        /// <summary>
        /// Copied from the module on load; chkGattOn_CheckedChanged forces the checkbox back to
        /// this value.
        /// </summary>
        private bool _gattOn;

        private DateTime _gattDate;

        /// <summary>
        /// True while LoadControl fills the controls, so the status and GATT amount change handlers
        /// do not trigger a save.
        /// </summary>
        private bool _loading;

        /// <summary>
        /// Raised by the date cell type's error event and checked, then cleared, in
        /// fpSpread1_LeaveCell.
        /// </summary>
        private bool _dateError;

        /// <summary>
        /// Date cell value captured on cell enter or click, restored when Escape is pressed in a
        /// date column.
        /// </summary>
        private object preDate;

        #endregion Variables

        #region Events

        /// <summary>
        /// Both events are invoked without a null check, so the parent must attach handlers before
        /// the buttons are used.
        /// </summary>
        public delegate void CloseDlgt();

        public delegate void ProcessDlgt();

        public event CloseDlgt ClosePF;

        public event ProcessDlgt process;

        #endregion Events

        #region Constructor

        /// <summary>
        /// Sets up tooltips, spread renderers and key mapping; no data is loaded until LoadControl
        /// is called.
        /// </summary>
        public SOLCustomProfileCtrl()
        {
            InitializeComponent();
            ButtonIconsizer.SizeIcons(this);
            ButtonIconsizer.SetFontSize(this);
            ToolTip toolTip = new ToolTip();
            toolTip.SetToolTip(btnPrfCancel, "Close");
            toolTip.SetToolTip(btnTransAddLine, "Add transaction");
            toolTip.SetToolTip(btnTransDeleteLine, "Delete transaction");
            _ind = IntNetAppObj.Instance;
            fpSpread1.InterfaceRenderer = null;
            fpSpread1.FocusRenderer = new DefaultFocusIndicatorRenderer();
            fpSpread1.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new ColumnHeaderRenderer(); ;
            fpSpread1.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;
            fpSpread1.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new CornerRenderer();
            fpSpread1.HorizontalScrollBar.Renderer = null;
            fpSpread1.VerticalScrollBar.Renderer = null;
            // turn off gray area
            fpSpread1_Sheet1.GrayAreaBackColor = Color.White;
            // Turning off the Data* options keeps the bound table from resetting the column
            // widths, cell types and designer headings that FormatSpread and the designer set.
            fpSpread1_Sheet1.DataAutoSizeColumns = false;
            fpSpread1_Sheet1.DataAutoCellTypes = false;
            fpSpread1_Sheet1.DataAutoHeadings = false;
            InputMap map = new InputMap();
            map = fpSpread1.GetInputMap(InputMapMode.WhenAncestorOfFocused);
            map.Put(new Keystroke(Keys.Return, Keys.None), SpreadActions.MoveToNextColumnWrap);   //Do this to be able to use enter key to navigate out of sheet to next control
            map = fpSpread1.GetInputMap(InputMapMode.WhenFocused);
            map.Put(new Keystroke(Keys.Return, Keys.None), SpreadActions.MoveToNextColumnWrap);   //Do this to be able to use enter key to navigate out of sheet to next control
        }

        #endregion Constructor

        #region Properties

        public int ModNo { get => _modNo; set => _modNo = value; }

        public int TxnNo { get => _txnNo; set => _txnNo = value; }

        public IntNetCtrls IC { get => _IC; set => _IC = value; }

        public TransData.TransTableRow TransTableRow { get => _TransTableRow; set => _TransTableRow = value; }

        public TransData.TransSOLRow TranSOLRow { get => _TransSOLRow; set => _TransSOLRow = value; }

        /// <summary>
        /// End date box value as a yyyymmdd integer, for example 03/15/2021 gives 20210315.
        /// </summary>
        public int RunToDate => ddbEndDate.IntDateYYYYMMDD;

        public TransData.TransSOLProExtRow TranProfileExt => _drprofExt; // not bound to anything

        public TransData.TransSOLProTxnsDataTable CurrentSOLProfileTxns => _currentProfTxns;     // not bound to anything

        #endregion Properties

        #region Custom Methods

        /// <summary>
        /// Order matters: keys and IC are checked first, the working tables are built, the header
        /// label and combo are filled, then the spread is bound and results are cleared.
        /// </summary>
        public void LoadControl()
        {
            _loading = true;
            // Both keys must be non-zero because every lookup and filter below uses them.
            if (_modNo == 0 || _txnNo == 0)
            {
                _ = DMIMessageBox.Show(this,
                "modno or txnno not loaded", "Data Error",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (_IC == null)
            {
                _ = DMIMessageBox.Show(this,
                "IC not loaded", "System Error",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            //make working copies of the tables
            _profExt = new TransData.TransSOLProExtDataTable();
            _currentProfTxns = new TransData.TransSOLProTxnsDataTable();

            // Merge brings in every extension row in the shared table, not only this
            // transaction's; save merges all of them back.
            _profExt.Merge(_IC.TransDataSet.TransSOLProExt);
            _drMod = _IC.DMIModule.Module.FindByModNo(_modNo);
            // A missing extension row is created with defaults: GATT amount from the module,
            // status code 1 (Initial in LoadStatusComboBox), and end date from the first FileInfo
            // row's RunToMod value.
            if (_profExt.FindByModNoTxnNo(_modNo, _txnNo) == null)
            {
                _drprofExt = _profExt.NewTransSOLProExtRow();
                _drprofExt.ModNo = _modNo;
                _drprofExt.TxnNo = _txnNo;
                _drprofExt.SPGATTAMT = _drMod.GattAmount; // default the gatt amount
                _drprofExt.SPSTatusCD = 1; // Initial
                _profExt.AddTransSOLProExtRow(_drprofExt);
                int endDt = _IC.DMIGeneral.FileInfo[0].RunToMod; // Run to Date not Mod Date
                _drprofExt.SPEndDT = DataUtil.IntDateToDateTime(endDt);
            }
            else
            {
                _drprofExt = _profExt.FindByModNoTxnNo(_modNo, _txnNo);
            }
            // The module stores the flag as an integer; only 1 counts as on.
            _gattOn = _drMod.GattOn == 1 ? true : false;
            _gattDate = DataUtil.IntDateToDateTime(_drMod.GattDT);
            _refNo = _TransTableRow.RefNo;
            _TranCD = _TransTableRow.Code;
            // Null dates become DateTime.MinValue; the SOL date shows as " // " in that case.
            _trannDate = _TransTableRow.IsTransDateNull() ? DateTime.MinValue : _TransTableRow.TransDate;
            _tranAmount = _TransTableRow.Amount;
            _SOLDate = _TransTableRow.IsSOLDTNull() ? DateTime.MinValue : _TransTableRow.SOLDT;
            var msg = new System.Text.StringBuilder();
            msg.Append("Ref#: " + _refNo.ToString());
            msg.Append("  TC: " + _TranCD.ToString());
            msg.Append("  Txn Date: " + _trannDate.ToShortDateString());
            // Custom format with grouping and two decimals, e.g. 1234.5 shows as $1,234.50.
            msg.Append("  Amt: " + _tranAmount.ToString("$#,#.00"));
            msg.Append("  SOL Date: " + (_SOLDate == DateTime.MinValue ? " // " : _SOLDate.ToShortDateString()));
            lblTxnInfo.Text = msg.ToString();
            LoadStatusComboBox();
            // Needs LoadStatusComboBox first so the status code maps to a combo item.
            cmbStatus.SelectedValue = _drprofExt.SPSTatusCD;
            // Copies this transaction's lines out of the shared table; edits touch only the copies
            // until btnProfSave_Click writes them back.
            foreach (DataRow dr1 in _IC.TransDataSet.TransSOLProTxns.Select("ModNo=" + _modNo.ToString() + " and TxnNo =" + _txnNo.ToString()))
            {
                TransData.TransSOLProTxnsRow row1 = (TransData.TransSOLProTxnsRow)dr1;
                _currentProfTxns.ImportRow(row1);
            }

            // Marks the imported rows Unchanged so the cleanup below starts from a known state.
            _currentProfTxns.AcceptChanges();
            // fix balances just in case
            double i = 0;
            // Recomputes the running balance in table order, with null amounts counting as 0:
            // amounts 100, null, -40 give balances 100, 100, 60. MinValue dates are turned to null
            // so the cells show blank.
            foreach (TransData.TransSOLProTxnsRow row2 in _currentProfTxns)
            {
                i = i + (row2.IsProFileAMTNull() ? 0 : row2.ProFileAMT);
                row2.Balance = i;
                if (!row2.IsProFileSuspDTNull() && row2.ProFileSuspDT == DateTime.MinValue)
                {
                    row2.SetProFileSuspDTNull();
                }
                if (!row2.IsProFileAdjDTNull() && row2.ProFileAdjDT == DateTime.MinValue)
                {
                    row2.SetProFileAdjDTNull();
                }
            }
            // Accepts the balance and date cleanup so they are not treated as user edits.
            _currentProfTxns.AcceptChanges();

            // Display GATT info
            chkGattOn.Checked = _gattOn;
            ddbGATTDt.DateTime = _gattDate;
            ntbGattAmt.MaxLen = 20;
            ntbGattAmt.Currency = true;
            ntbGattAmt.doubleValue = _drprofExt.SPGATTAMT;
            // Display Run To Date
            ddbEndDate.IntDateYYYYMMDD = DataUtil.DateTimeToIntDate(_drprofExt.SPEndDT);

            // Display the tables
            FormatSpread();
            ClearResults();
            _loading = false;
        }

        /// <summary>
        /// Called after every save as well as on load, because rebinding the data source resets
        /// column formatting.
        /// </summary>
        private void FormatSpread()
        {
            fpSpread1.DataSource = _currentProfTxns;
            fpSpread1_Sheet1.Columns[_Mn].Visible = false;
            fpSpread1_Sheet1.Columns[_Tn].Visible = false;
            fpSpread1_Sheet1.Columns[_Ptn].Visible = false;

            // Size columns based on sizer widths
            fpSpread1_Sheet1.Columns[_Amt].Width = col195h20sizer.Width;
            fpSpread1_Sheet1.Columns[_Sd].Width = col75sizer.Width; ;
            fpSpread1_Sheet1.Columns[_Ad].Width = col75sizer.Width; ;
            fpSpread1_Sheet1.Columns[_Bl].Width = col195h20sizer.Width;

            // Balance is computed from the amounts, so it cannot be edited.
            fpSpread1_Sheet1.Columns[_Bl].Locked = true;

            // date time cell type - FOR DATE COLUMNS
            DMIDateTimeCellType dtct = new DMIDateTimeCellType();
            dtct.DateTimeFormat = DateTimeFormat.UserDefined; // allows for 4 year dates
            dtct.UserDefinedFormat = "MM/dd/yyyy";
            dtct.ShortYear = false;
            dtct.dateError += new DMIDateTimeCellType.DateErrorDlgt(ctdt_dateError);
            dtct.dateChange += new DMIDateTimeCellType.DateChangeDlgt(ctdt_dateChange);
            // number cell type - FOR DOLLAR COLUMNS
            NumberCellType numNegRed = new NumberCellType();
            numNegRed.NegativeRed = true;
            numNegRed.NegativeFormat = NegativeFormat.Minus;
            // Amounts are limited to plus or minus 99,999,999,999.99, shown with separators and in
            // red when negative.
            numNegRed.MaximumValue = 99999999999.99;
            numNegRed.MinimumValue = -99999999999.99;
            numNegRed.Separator = ",";
            numNegRed.ShowSeparator = true;
            fpSpread1_Sheet1.Columns[_Amt].CellType = numNegRed;
            fpSpread1_Sheet1.Columns[_Sd].CellType = dtct;
            fpSpread1_Sheet1.Columns[_Ad].CellType = dtct;
            fpSpread1_Sheet1.Columns[_Bl].CellType = numNegRed;
            fpSpread1_Sheet1.Columns[_Sd].HorizontalAlignment = CellHorizontalAlignment.Center;
            fpSpread1_Sheet1.Columns[_Ad].HorizontalAlignment = CellHorizontalAlignment.Center;
            // size and align the rows
            fpSpread1_Sheet1.ColumnHeader.Rows[0].Height = col195h20sizer.Height;
            foreach (FarPoint.Win.Spread.Row r in fpSpread1_Sheet1.Rows)
            {
                r.VerticalAlignment = CellVerticalAlignment.Center;
                r.Height = col195h20sizer.Height;
            }
        }

        /// <summary>
        /// Date edits are saved here rather than in fpSpread1_Change, which returns early for the
        /// date columns.
        /// </summary>
        private void ctdt_dateChange()
        {
            btnProfSave_Click(null, null);
            fpSpread1.Update();
            ClearResults();
        }

        private void ctdt_dateError(bool Error)
        {
            _dateError = Error;
        }

        /// <summary>
        /// Builds the code/label list 0 N/A, 1 Initial, 2 In-Process, 3 Final; the combo's value is
        /// the code stored in SPSTatusCD.
        /// </summary>
        private void LoadStatusComboBox()
        {
            DataTable dt = new DataTable("State");
            dt.Columns.Add("Code", typeof(int));
            dt.Columns.Add("Status", typeof(String));
            for (int i = 0; i < 4; i++)
            {
                DataRow dr = dt.NewRow();
                dr["Code"] = i;
                if (i == 0)
                {
                    dr["Status"] = "N/A";
                }
                if (i == 1)
                {
                    dr["Status"] = "Initial";
                }
                if (i == 2)
                {
                    dr["Status"] = "In-Process";
                }
                if (i == 3)
                {
                    dr["Status"] = "Final";
                }
                dt.Rows.Add(dr);
            }
            dt.AcceptChanges();
            cmbStatus.DataSource = dt;
            cmbStatus.ValueMember = "Code";
            cmbStatus.DisplayMember = "Status";
        }

        #endregion Custom Methods

        #region Event Handlers

        /// <summary>
        /// Raises ClosePF; the parent decides what closing means.
        /// </summary>
        private void btnPrfCancel_Click(object sender, EventArgs e)
        {
            ClosePF(); // closes the panel in the parent form
        }

        /// <summary>
        /// Shared save path, also called with null arguments by nearly every edit handler. It
        /// copies the controls into the extension row, merges it into the shared table, then syncs
        /// each working line in one of three ways: new lines are imported, deleted lines are
        /// removed from the shared table, and other lines have their amount and both dates copied
        /// onto the matching shared row.
        /// </summary>
        private void btnProfSave_Click(object sender, EventArgs e)
        {
            UpdateProfileExt();
            // Merge results to Transaction SOL Profile Tables.
            _IC.TransDataSet.TransSOLProExt.Merge(_profExt);
            foreach (TransData.TransSOLProTxnsRow row in _currentProfTxns)
            {
                // A line that is not deleted and has no shared match by ModNo, TxnNo and
                // ProfileTxnNo counts as new.
                if (row.RowState != DataRowState.Deleted && _IC.TransDataSet.TransSOLProTxns.FindByModNoTxnNoProfileTxnNo(row.ModNo, row.TxnNo, row.ProfileTxnNo) == null)
                {
                    _IC.TransDataSet.TransSOLProTxns.ImportRow(row);
                }
                else if (row.RowState == DataRowState.Deleted)
                {
                    // Deleted rows cannot be read, so the delete is undone to read the key, the
                    // shared match is deleted, and the working row is deleted again.
                    row.RejectChanges();
                    if (_IC.TransDataSet.TransSOLProTxns.FindByModNoTxnNoProfileTxnNo(row.ModNo, row.TxnNo,
                        row.ProfileTxnNo) != null)
                    { _IC.TransDataSet.TransSOLProTxns.FindByModNoTxnNoProfileTxnNo(row.ModNo, row.TxnNo, row.ProfileTxnNo).Delete(); }
                    row.Delete();
                }
                else
                {   // fix for datatable 100mil rows wont load bug because it couldnt get change so needed to remove and
                    // put new version in this row at a time.

                    if (!row.IsProFileAdjDTNull())
                    { _IC.TransDataSet.TransSOLProTxns.FindByModNoTxnNoProfileTxnNo(row.ModNo, row.TxnNo, row.ProfileTxnNo).ProFileAdjDT = row.ProFileAdjDT; }
                    else
                    { _IC.TransDataSet.TransSOLProTxns.FindByModNoTxnNoProfileTxnNo(row.ModNo, row.TxnNo, row.ProfileTxnNo).SetProFileAdjDTNull(); }

                    if (!row.IsProFileAMTNull())
                    { _IC.TransDataSet.TransSOLProTxns.FindByModNoTxnNoProfileTxnNo(row.ModNo, row.TxnNo, row.ProfileTxnNo).ProFileAMT = row.ProFileAMT; }
                    else
                    { _IC.TransDataSet.TransSOLProTxns.FindByModNoTxnNoProfileTxnNo(row.ModNo, row.TxnNo, row.ProfileTxnNo).SetProFileAMTNull(); }

                    if (!row.IsProFileSuspDTNull())
                    { _IC.TransDataSet.TransSOLProTxns.FindByModNoTxnNoProfileTxnNo(row.ModNo, row.TxnNo, row.ProfileTxnNo).ProFileSuspDT = row.ProFileSuspDT; }
                    else
                    { _IC.TransDataSet.TransSOLProTxns.FindByModNoTxnNoProfileTxnNo(row.ModNo, row.TxnNo, row.ProfileTxnNo).SetProFileSuspDTNull(); }
                }
            }
            _currentProfTxns.AcceptChanges(); //accept the changes now to avoid the bug with huge # of rows and data changed.
            // Flags the module as changed and clears its results so earlier calculations are not
            // kept after an edit.
            _IC.SingleModule.DataChanged = true;
            _IC.SingleModule.ClearResults(true);
            // Rebinds and reformats the spread after the table has been accepted.
            FormatSpread();
        }

        /// <summary>
        /// Public so the parent can push the current control values into the extension row; the
        /// status cast requires the combo to have a selection.
        /// </summary>
        public void UpdateProfileExt()
        {
            _drprofExt.SPSTatusCD = (int)cmbStatus.SelectedValue;
            // doubleValue reads the box text; an empty box counts as 0.
            _drprofExt.SPGATTAMT = ntbGattAmt.doubleValue;
            _drprofExt.SPEndDT = ddbEndDate.DateTime;
        }

        #region Transaction tables processing

        private void btnTransAddLine_Click(object sender, EventArgs e)
        {
            TransData.TransSOLProTxnsRow profTxnsRow = _currentProfTxns.NewTransSOLProTxnsRow();
            profTxnsRow.ModNo = _modNo;
            profTxnsRow.TxnNo = _txnNo;
            //  root around to find new next profile txn line number!
            int i = _currentProfTxns.Count() == 0 ? 0 : Convert.ToInt32(_currentProfTxns.Compute("Max(ProfileTxnNo)", ""));
            profTxnsRow.ProfileTxnNo = ++i;
            profTxnsRow.SetProFileAdjDTNull();
            profTxnsRow.SetProFileSuspDTNull();
            _currentProfTxns.AddTransSOLProTxnsRow(profTxnsRow);
            
            // Moves the active row down one so the refreshed spread stays on screen; the new row
            // gets the standard alignment and height.
            if (fpSpread1_Sheet1.ActiveRowIndex < fpSpread1_Sheet1.RowCount - 1)
            {   //move selected row down by 1 so when the spread is refreshed it shows on the screen.
                fpSpread1_Sheet1.ActiveRowIndex = fpSpread1_Sheet1.ActiveRowIndex + 1;
            }
            fpSpread1_Sheet1.Rows[fpSpread1_Sheet1.ActiveRowIndex].VerticalAlignment = CellVerticalAlignment.Center;
            fpSpread1_Sheet1.Rows[fpSpread1_Sheet1.ActiveRowIndex].Height = col195h20sizer.Height;
            btnProfSave_Click(null, null);
            ClearResults();
        }

        /// <summary>
        /// Does nothing when no row is active; otherwise deletes the table row at the active spread
        /// index and saves.
        /// </summary>
        private void btnTransDeleteLine_Click(object sender, EventArgs e)
        {
            if (fpSpread1_Sheet1.ActiveRowIndex >= 0)
            {
                _currentProfTxns[fpSpread1_Sheet1.ActiveRowIndex].Delete();
                btnProfSave_Click(null, null);
                ClearResults();
            }
        }

        /// <summary>
        /// Amount edits recompute every running balance in table order before saving; date columns
        /// return early because ctdt_dateChange already saved them.
        /// </summary>
        private void fpSpread1_Change(object sender, ChangeEventArgs e)
        {
            if (e.Column == _Amt)
            {
                double bal = 0;
                foreach (TransData.TransSOLProTxnsRow row in _currentProfTxns)
                {
                    bal = bal + (row.IsProFileAMTNull() ? 0 : row.ProFileAMT);
                    row.Balance = bal;
                }
            }
            // date columns are saved by the date cell type change event
            if (e.Column == _Sd)// SuspendDate
            {
                return;
            }
            if (e.Column == _Ad)//AdjustDate
            {
                return;
            }
            {
                btnProfSave_Click(null, null);
                fpSpread1.Update();
                ClearResults();
            }
        }

        #endregion Transaction tables processing

        #region Clear results and what calls it

        /// <summary>
        /// Called after every edit to show the results as stale: dashes in all four boxes, in
        /// black. The boxes are public, so they can be written from outside this control.
        /// </summary>
        public void ClearResults()
        {
            txtDeferralInterest.Text = "--------------------";
            txtOverpayInterest.Text = "--------------------";
            txtPrincipal.Text = "--------------------";
            txtTotal.Text = "--------------------";
            txtDeferralInterest.ForeColor = Color.Black;
            txtOverpayInterest.ForeColor = Color.Black;
            txtPrincipal.ForeColor = Color.Black;
            txtTotal.ForeColor = Color.Black;
        }

        /// <summary>
        /// Skipped while loading; after that each change in the box saves and clears results.
        /// </summary>
        private void ntbGattAmt_TextChanged(object sender, EventArgs e)
        {
            if (_loading)
            { return; }
            btnProfSave_Click(null, null);
            ClearResults();
        }

        #endregion Clear results and what calls it

        /// <summary>
        /// Raises process only when the grid has at least one line.
        /// </summary>
        private void btnProcess_Click(object sender, EventArgs e)
        {
            // no rows check
            if (fpSpread1_Sheet1.RowCount > 0)
            {
                process();
            }
        }

        /// <summary>
        /// Skipped while loading, when LoadControl sets the stored status.
        /// </summary>
        private void cmbStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_loading)
            { return; }
            btnProfSave_Click(null, null);
            ClearResults();
        }

        /// <summary>
        /// Always restores the module's value, so the checkbox is read-only in effect; setting the
        /// same value again does not raise CheckedChanged a second time.
        /// </summary>
        private void chkGattOn_CheckedChanged(object sender, EventArgs e)
        {
            chkGattOn.Checked = _gattOn; // jsut to fend off users.
        }

        /// <summary>
        /// Setting NewRow and NewColumn to the current cell keeps the cursor in place. An error
        /// flagged by the date cell type is reported first, then the cell value goes through the
        /// range check, where anything other than "Ok" or "Blank" is rejected.
        /// </summary>
        private void fpSpread1_LeaveCell(object sender, LeaveCellEventArgs e)
        {
            if (_dateError)
            {
                _ = DMIMessageBox.Show(this,
                "Invalid Date", "Invalid Date",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.NewColumn = e.Column;
                e.NewRow = e.Row;
                _dateError = false;
            }
            string chk = DataUtil.CheckSpeadDateRange(fpSpread1_Sheet1.Cells[e.Row, e.Column].Value);
            if (chk != "Ok" && chk != "Blank")
            {
                _ = DMIMessageBox.Show(this,
                "Invalid Date: " + chk, "Invalid Date",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.NewColumn = e.Column;
                e.NewRow = e.Row;
                _dateError = false;
                return;
            }
        }

        /// <summary>
        /// A message of "OK" means the date is valid and is saved; any other message is shown and
        /// focus goes back to the box without saving.
        /// </summary>
        private void ddbEndDate_DmiInvalidDate(object sender, DMIDateBox.DmiInvalidDateArgs e)
        {
            if (e.Message != "OK")
            {
                _ = DMIMessageBox.Show(this,
                        "Invalid End Date: " + e.Message, "Invalid Date",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                ddbEndDate.Focus();
                return;
            }
            btnProfSave_Click(null, null);
            ClearResults();
        }

        #region (sheet business) cell click date handling - 

        /// <summary>
        /// Stores the date cell's value for an Escape backout; a right click opens the date picker.
        /// </summary>
        private void fpSpread1_CellClick(object sender, CellClickEventArgs e)
        {   // put value in pigget bank in case we need to backout
            if (fpSpread1_Sheet1.Columns[e.Column].CellType is DMIDateTimeCellType)
            {
                preDate = DataUtil.LoadPreDate(fpSpread1_Sheet1.Cells[e.Row, e.Column].Value, preDate);
            }

            if (e.Button == MouseButtons.Right)
            { DoDatePick(e); }
        }

        /// <summary>
        /// Create a new form and display it at cell location
        /// Note: Location of form is relative to screen.
        ///
        /// select date form for keying and transactions.
        /// </summary>
        /// <param name="e"></param>
        private void DoDatePick(CellClickEventArgs e)
        {
            // Only date columns get the picker; the cell is shown green while the dialog is open
            // and its color is restored afterward.
            if (!(fpSpread1_Sheet1.Columns[e.Column].CellType is DMIDateTimeCellType)) return;
            Color current = fpSpread1_Sheet1.Cells[e.Row, e.Column].BackColor;
            fpSpread1_Sheet1.Cells[e.Row, e.Column].BackColor = Color.LightGreen;
            DatePickerfrm dpf = new DatePickerfrm();
            object dt = fpSpread1_Sheet1.Cells[e.Row, e.Column].Value;
            if (dt != null && dt.GetType() == typeof(DateTime))
            {
                dpf.monthCalendar1.SetDate((DateTime)dt);
            }
            // get mose position relative to screen for form placement - has to match cell.
            dpf.StartPosition = FormStartPosition.Manual;
            // The dialog opens at the mouse position, which is in screen coordinates.
            dpf.Location = Cursor.Position;
            dpf.ShowDialog(this);
            if (dpf.DialogResult == DialogResult.OK)
            {   // We need text (not date) here so we can verify the entire date!
                // conversion to text does not convert date to US format, it uses system settings so when it gets converted back to date
                // there can be errors in what you think is correct (April 5 entered - should be MM/dd/yy - is dd//MMM/YYYY and not what was expected)
                fpSpread1_Sheet1.Cells[e.Row, e.Column].Value = dpf.selectedDate.ToShortDateString();
            }
            fpSpread1_Sheet1.Cells[e.Row, e.Column].BackColor = current;
        }

        private void fpSpread1_EnterCell(object sender, EnterCellEventArgs e)
        {
            // put value in pigget bank in case we need to backout
            if (fpSpread1_Sheet1.Columns[e.Column].CellType is DMIDateTimeCellType)
            {
                preDate = DataUtil.LoadPreDate(fpSpread1_Sheet1.Cells[e.Row, e.Column].Value, preDate);
            }
        }

        /// <summary>
        /// Escape in a date column puts back the value stored on cell enter or click.
        /// </summary>
        private void fpSpread1_KeyUp(object sender, KeyEventArgs e)
        {
            // backout change if escape was hit on date/time column
            if (e.KeyCode == Keys.Escape
                && fpSpread1_Sheet1.ActiveColumn.CellType is DMIDateTimeCellType)
            {
                fpSpread1_Sheet1.ActiveCell.Value = DataUtil.CheckSpreadpreDate(preDate);
            }
        }

        #endregion (sheet business) cell click date handling - 

        #region (col75sizer and col195h20sizer) they are on the page as labels - invisible but big enough to allow Spread String formatting to fit width in proper size.

        /// <summary>
        /// Resize the columns to fit the size of the sheet
        /// this event actually happens a lot because the below code causes it to happen.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fpSpread1_ColumnWidthChanged(object sender, FarPoint.Win.Spread.ColumnWidthChangedEventArgs e)
        {
            fpSpread1_Sheet1.Columns[_Amt].Width = col195h20sizer.Width;
            fpSpread1_Sheet1.Columns[_Sd].Width = col75sizer.Width; ;
            fpSpread1_Sheet1.Columns[_Ad].Width = col75sizer.Width; ;
            fpSpread1_Sheet1.Columns[_Bl].Width = col195h20sizer.Width;
        }

        #endregion (col75sizer and col195h20sizer) they are on the page as labels - invisible but big enough to allow Spread String formatting to fit width in proper size.
    }
}
#endregion Event Handlers
