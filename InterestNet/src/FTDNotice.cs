/*
 * Shows the notice rows of one failure-to-deposit penalty calculation in an editable spread grid,
 * and writes the user's edits back to the table passed in. LoadControl copies the rows of
 * dtFTDNotice into a private grid table sorted by notice date. The add, delete and cell-edit
 * handlers change only that grid table and mark it changed. Saving merges it back into dtFTDNotice
 * by Counter and hands the result to the SaveMod subscriber. The Validating handler asks about
 * unsaved changes when focus leaves the control. IC must be set before LoadControl or any save
 * runs, because both read the general penalty control through it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DMICustomMessageBox;
using IxdaRix;
using InterestNetSingleton;
using TypedDataSets;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

namespace InterestNet
{
    public class FTDNotice : UserControl
    {
        /// <summary>
        /// Supplies the general penalty control (due date, ModNo, PenaltyNo, CalcNo) and the parent
        /// used as the owner of message boxes.
        /// </summary>
        private IntNetCtrls _IC;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IntNetCtrls IC
        {
            get { return _IC; }
            set { _IC = value; }
        }

        private IntNetAppObj _ind;

        /// <summary>
        /// Source table that save merges into: grid rows update or add rows by key, and rows whose
        /// Counter has left the grid are deleted.
        /// </summary>
        private dsPenFTD.PenFTDNoticeDataTable _dtFTDNotice;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public dsPenFTD.PenFTDNoticeDataTable dtFTDNotice
        {
            get { return _dtFTDNotice; }
            set { _dtFTDNotice = value; }
        }
        /// <summary>
        /// Working copy bound to the grid; edits stay here until save copies them into
        /// _dtFTDNotice.
        /// </summary>
        private PenaltySystemData.FTDNoticeDataTable _dtNoticeGrid;

        /// <summary>
        /// Grid column indexes; they must match the column order of _dtNoticeGrid, since the grid
        /// is bound to it and FormatNoticeGrid hides columns 3 and 4 by index.
        /// </summary>
        int _cAssDT = 0;
        int _cAmt = 1;
        int _cImmPay = 2;
        int _cChanged = 3;
        int _cCnt = 4;

        private bool _changesMade;
        /// <summary>
        /// Any assignment, true or false, enables the save button, and that enabled state is what
        /// FTDNotice_Validating treats as unsaved work.
        /// </summary>
        public bool ChangesMade
        {
            get { return _changesMade; }
            set
            {
                _changesMade = value;
                btnNoticeSave.Enabled = true;
            }
        }

        #region Events

        /// <summary>
        /// Returns the control under the given screen point, so a close triggered by leaving focus
        /// can report which control was clicked.
        /// </summary>
        public event FindOptClicked findOpt;
        public delegate Control FindOptClicked(Point mp);

        public event SaveModule SaveMod;
        /// <summary>
        /// Subscriber persists the table and returns 0 on success; any other value is shown to the
        /// user as an error code.
        /// </summary>
        public delegate int SaveModule(dsPenFTD.PenFTDNoticeDataTable dtNotice);

        public event CancelExitDlgt CancelExit;
        public delegate void CancelExitDlgt(UserControl ctrl);

        public event CloseDlgt Close;
        public delegate void CloseDlgt(System.Windows.Forms.Control ctrl);

        #endregion
        /// <summary>
        /// Sets the grid's look and turns off data-driven column sizing, cell types and headings so
        /// the types set by hand in FormatNoticeGrid stay in place.
        /// </summary>
        public FTDNotice()
        {
            InitializeComponent();
            ButtonIconsizer.SizeIcons(this);
            ButtonIconsizer.SetFontSize(this);
            _ind = IntNetAppObj.Instance;
            _dtNoticeGrid = new PenaltySystemData.FTDNoticeDataTable();
            grdNotice.InterfaceRenderer = null;
            grdNotice.FocusRenderer = new DefaultFocusIndicatorRenderer();
            grdNotice.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new ColumnHeaderRenderer();
            grdNotice.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;

            grdNotice.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new CornerRenderer();

            grdNotice.HorizontalScrollBar.Renderer = null;
            grdNotice.VerticalScrollBar.Renderer = null;

            grdNotice_Sheet1.GrayAreaBackColor = Color.White;
            grdNotice_Sheet1.DataAutoSizeColumns = false;

            grdNotice_Sheet1.DataAutoCellTypes = false;

            grdNotice_Sheet1.DataAutoHeadings = false;

            // Return moves to the next column and wraps to the next row, both while the grid has
            // focus and while one of its child editors has it.
            InputMap im = new InputMap();
            im = grdNotice.GetInputMap(InputMapMode.WhenAncestorOfFocused);
            im.Put(new Keystroke(Keys.Return, Keys.None), FarPoint.Win.Spread.SpreadActions.MoveToNextColumnWrap);
            im = grdNotice.GetInputMap(InputMapMode.WhenFocused);
            im.Put(new Keystroke(Keys.Return, Keys.None), FarPoint.Win.Spread.SpreadActions.MoveToNextColumnWrap);
        }

        /// <summary>
        /// Rebuilds the grid from dtFTDNotice and leaves the save button disabled until something
        /// changes.
        /// </summary>
        public void LoadControl()
        {
            btnNoticeSave.Enabled = false;
            btnNoticeCancel.Enabled = true;
              // ReturnDueDate is read as a yyyyMMdd number, e.g. 20150415 gives "20150415" and
              // splits into 2015, 04, 15; RDD is the earliest notice date that will be accepted.
              string d = _IC.FTDPenaltyGeneralCtrl.ReturnDueDate.ToString();
              RDD = new DateTime(Convert.ToInt32(d.Substring(0, 4)), Convert.ToInt32(d.Substring(4, 2)), Convert.ToInt32(d.Substring(6, 2)));
            grdNotice.DataSource = null;
            grdNotice_Sheet1.ClearRange(0, 0, grdNotice_Sheet1.RowCount, grdNotice_Sheet1.ColumnCount, true);
            _dtNoticeGrid.Clear();
            // An empty filter with CurrentRows skips rows already deleted in dtFTDNotice, and the
            // result is sorted by NoticeDT, so the grid shows rows in date order.
            DataRow[] rows = dtFTDNotice.Select("", "NoticeDT", DataViewRowState.CurrentRows);
            DataRow dr;
            foreach (DataRow r in rows)
            {
                dr = _dtNoticeGrid.NewRow();
                dr["NoticeDate"] = new DateTime(Convert.ToInt32(r["NoticeDT"].ToString().Substring(0, 4)), Convert.ToInt32(r["NoticeDT"].ToString().Substring(4, 2)), Convert.ToInt32(r["NoticeDT"].ToString().Substring(6, 2)));
                dr["NoticeAmt"] = (double)r["NoticeAMT"];
                dr["ImmPay"] = (int)r["ImmPay"];
                dr["Changed"] = 0;
                dr["Counter"] = (int)r["Counter"];
                _dtNoticeGrid.Rows.Add(dr);
            }
            // AcceptChanges leaves every grid row Unchanged, so the Changed column (0 here) is the
            // only per-row edit flag.
            _dtNoticeGrid.AcceptChanges();
            // Change is unhooked while rebinding and formatting, so filling the grid does not mark
            // anything as changed.
            grdNotice.Change -= grdNotice_Change;
            grdNotice.DataSource = _dtNoticeGrid;
            FormatNoticeGrid();
            grdNotice.Change += grdNotice_Change;
        }

        /// <summary>
        /// Column widths come from the two sizer labels, whose designer sizes are 69x31 and 109x18;
        /// reading them at run time gives the sizes after form scaling.
        /// </summary>
        private void FormatNoticeGrid()
        {
            grdNotice_Sheet1.ColumnCount = 5;
            grdNotice_Sheet1.RowCount = _dtNoticeGrid.Rows.Count;

            grdNotice_Sheet1.Columns.Get(_cAssDT).Width = col69h31sizer.Width;
            grdNotice_Sheet1.Columns.Get(_cAmt).Width = col109h17sizer.Width;
            grdNotice_Sheet1.Columns.Get(_cImmPay).Width = col69h31sizer.Width;
            // Changed and Counter stay bound but have zero width, so they are hidden.
            grdNotice_Sheet1.Columns.Get(_cChanged).Width = 0;
            grdNotice_Sheet1.Columns.Get(_cCnt).Width = 0;

            grdNotice.Width = 269;

            grdNotice_Sheet1.Columns[_cAssDT].CellType = GetSpreadDateTimeCellType();
            grdNotice_Sheet1.Columns[_cAmt].CellType = GetSpreadNumberCellType();
            grdNotice_Sheet1.Columns[_cImmPay].CellType = GetSpreadCheckboxCellType();
            grdNotice_Sheet1.Columns[_cChanged].CellType = GetSpreadIntCellType();

            grdNotice_Sheet1.ColumnHeader.Rows[0].Height = col69h31sizer.Height;

            foreach (Row r in grdNotice_Sheet1.Rows)
            {
                r.Height = col109h17sizer.Height;
            }

            foreach (Column c in grdNotice_Sheet1.Columns)
            {
                if (c.Index == this._cAmt)
                {
                    c.HorizontalAlignment = CellHorizontalAlignment.Right;
                }
                else
                {
                    c.HorizontalAlignment = CellHorizontalAlignment.Center;
                }
            }

            // Cell types are also set per cell, because cell-level types take precedence over the
            // column types.
            FormatNoticeGridRows();
            btnDelete.Enabled = (grdNotice_Sheet1.Rows.Count > 0);
        }

        private void FormatNoticeGridRows()
        {

            foreach (Row r in grdNotice_Sheet1.Rows)
            {
                r.VerticalAlignment = CellVerticalAlignment.Center;
                grdNotice_Sheet1.Cells[r.Index, _cAssDT].CellType = GetSpreadDateTimeCellType();
                grdNotice_Sheet1.Cells[r.Index, _cAmt].CellType = GetSpreadNumberCellType();
                grdNotice_Sheet1.Cells[r.Index, _cImmPay].CellType = GetSpreadCheckboxCellType();
                grdNotice_Sheet1.Cells[r.Index, _cChanged].CellType = GetSpreadIntCellType();
            }
        }

        /// <summary>
        /// Amount cells accept values from 0 up to 99999999999.99 and show thousands separators.
        /// </summary>
        private NumberCellType GetSpreadNumberCellType()
        {
            NumberCellType ct = new NumberCellType();
            ct.NegativeRed = true;
            ct.NegativeFormat = NegativeFormat.UseRegional;
            ct.MaximumValue = 99999999999.99;
            ct.MinimumValue = 0;
            ct.Separator = ",";
            ct.ShowSeparator = true;
            return ct;
        }

        /// <summary>
        /// Each call makes a new date cell type and hooks its error and change events to this
        /// control, so every date cell reports to dct_dateChange and dct_dateError.
        /// </summary>
        private DMIDateTimeCellType GetSpreadDateTimeCellType()
        {
            DMIDateTimeCellType ct = new DMIDateTimeCellType();
            ct.DateSeparator = "/";
            ct.DateTimeFormat = DateTimeFormat.ShortDate;
            ct.NullDisplay = "";
            ct.ShortYear = false;
            ct.dateError += new DMIDateTimeCellType.DateErrorDlgt(dct_dateError);
            ct.dateChange += new DMIDateTimeCellType.DateChangeDlgt(dct_dateChange);
            return ct;
        }

        /// <summary>
        /// Runs after any date cell edit; the value is checked only when the active column is the
        /// date column, otherwise the row is just flagged.
        /// </summary>
        private void dct_dateChange()
        {
            object objDate = grdNotice_Sheet1.Cells[grdNotice_Sheet1.ActiveRowIndex, grdNotice_Sheet1.ActiveColumnIndex].Value;
            if (grdNotice_Sheet1.ActiveColumnIndex == _cAssDT)
            {
                bool bad = false;
                if (objDate == null)
                {
                    bad = true;
                }
                else
                {
                    DateTime testDate = Convert.ToDateTime(objDate);
                    // Example: with RDD 2015-04-15, an entry of 2015-04-01 fails this test, the
                    // cell is reset to RDD, and the row is not flagged as changed.
                    if (testDate < this.RDD || testDate > new DateTime(2099, 12, 31))
                    {
                        bad = true;
                    }
                }
                if (bad)
                {
                    grdNotice_Sheet1.Cells[grdNotice_Sheet1.ActiveRowIndex, grdNotice_Sheet1.ActiveColumnIndex].Value = this.RDD;
                    DMIMessageBox.Show(_IC.ParentFailureToDeposit, "The Notice Date must fall between 1/1/1954 and 12/31/2099 and may not be prior to the Return Due Date.", "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            // Flags the row and enables save; the Changed column exists only as this marker and is
            // not copied into dtFTDNotice.
            grdNotice_Sheet1.Cells[grdNotice_Sheet1.ActiveRowIndex, _cChanged].Value = 1;
            this.ChangesMade = true;
        }

        private DateTime RDD;

        /// <summary>
        /// Value a date cell held on entry, restored by grdNotice_KeyUp when Escape is pressed.
        /// </summary>
        private object preDate;

        private bool _dateError;
        private void dct_dateError(bool Error)
        {
            _dateError = Error;
        }

        /// <summary>
        /// Changed column holds only 0 or 1.
        /// </summary>
        private NumberCellType GetSpreadIntCellType()
        {
            NumberCellType ct = new NumberCellType();
            ct.MaximumValue = 1;
            ct.MinimumValue = 0;
            ct.DecimalPlaces = 0;
            return ct;
        }

        private CheckBoxCellType GetSpreadCheckboxCellType()
        {
            CheckBoxCellType ct = new CheckBoxCellType();
            return ct;
        }

        /// <summary>
        /// Merges grid rows into _dtFTDNotice in three passes: upsert by key, delete source rows
        /// with no matching Counter, then drop blank-date rows from the grid.
        /// </summary>
        private void btnNoticeSave_Click(object sender, EventArgs e)
        {
            List<int> lstSkip = new List<int>();
            foreach (PenaltySystemData.FTDNoticeRow r in _dtNoticeGrid)
            {
                // Rows without a notice date are not saved; their Counter is kept so the row can
                // be removed from the grid after the merge.
                if (r.IsNoticeDateNull())
                {
                    lstSkip.Add(r.Counter);
                    continue;
                }
                // Key is ModNo, PenaltyNo, CalcNo from the general control plus the grid row's
                // Counter; a missing match means the row was added in this session.
                dsPenFTD.PenFTDNoticeRow rw = _dtFTDNotice.FindByModNoPenNoCalcNoCounter(_IC.FTDPenaltyGeneralCtrl.ModNo, _IC.FTDPenaltyGeneralCtrl.PenaltyNo, _IC.FTDPenaltyGeneralCtrl.CalcNo, r.Counter);
                if (rw == null)
                {
                    // Dates are stored as integer dates, and a null ImmPay or amount is stored as
                    // 0.
                    _dtFTDNotice.AddPenFTDNoticeRow(_IC.FTDPenaltyGeneralCtrl.ModNo, _IC.FTDPenaltyGeneralCtrl.PenaltyNo, _IC.FTDPenaltyGeneralCtrl.CalcNo, DataUtil.DateTimeToIntDate(r.NoticeDate), r.IsImmPayNull() ? 0 : r.ImmPay, r.IsNoticeAmtNull() ? 0 : r.NoticeAmt, r.Counter);
                }
                else
                {
                    rw.ImmPay = r.IsImmPayNull() ? 0 : r.ImmPay;
                    rw.NoticeAMT = r.IsNoticeAmtNull() ? 0 : r.NoticeAmt;
                    rw.NoticeDT = DataUtil.DateTimeToIntDate(r.NoticeDate);
                }
            }
            // Rows already marked Deleted are skipped; a source row whose Counter no longer
            // appears in the grid was removed by the user and is deleted here.
            foreach (dsPenFTD.PenFTDNoticeRow rw in _dtFTDNotice)
            {
                if (rw.RowState == DataRowState.Deleted)
                    continue;
                if (_dtNoticeGrid.Select("Counter = " + rw.Counter).Length == 0)
                {
                    rw.Delete();
                }
            }
            foreach (int i in lstSkip)
            {
                DataRow[] rows = _dtNoticeGrid.Select("Counter = " + i.ToString());
                if (rows.Count() > 0)
                    rows[0].Delete();
            }
            _dtNoticeGrid.AcceptChanges();

            // SaveMod is invoked directly; a nonzero result keeps the control open, and the merged
            // edits remain in _dtFTDNotice.
            int rt = SaveMod(_dtFTDNotice);
            if (rt != 0)
            {
                DMIMessageBox.Show(_IC.ParentFailureToDeposit, "An error occurred while saving the changes to disk.  Please contact support providing the following error code:  " + rt.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // On success the general control's results are cleared and Close is raised; a save
            // started from a button passes null, one started from Validating passes the control
            // found under the mouse.
            _IC.FTDPenaltyGeneralCtrl.ClearResults(1);
            Close(sender is Button ? null : (Control)sender);
            return;
        }

        private void btnNoticeCancel_Click(object sender, EventArgs e)
        {
            Close(null);
        }

        /// <summary>
        /// Adds at most one blank-date row: if a row with no notice date already exists, that row
        /// is activated instead.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            //First make sure there aren't any new rows already in the grid
            int i = 0;
            for (; i < _dtNoticeGrid.Rows.Count; i++)
            {
                if (_dtNoticeGrid.Rows[i]["NoticeDate"] == DBNull.Value)
                {
                    grdNotice_Sheet1.SetActiveCell(i, 0);
                    return;
                }
            }


            // Counter starts at row count plus one and moves up past values in use, e.g. rows with
            // Counters 1, 2 and 4 give 4, then 5.
            int Counter = _dtNoticeGrid.Rows.Count;
            Counter++;
            grdNotice.Change -= grdNotice_Change;
            while (_dtNoticeGrid.Select("Counter=" + Counter.ToString()).Length > 0)
            {
                Counter++;
            }
            DataRow r = _dtNoticeGrid.NewRow();
            // New rows start at the return due date with zero amount, are flagged Changed, and are
            // committed at once so they look like loaded rows.
            r["NoticeDate"] = RDD;
            r["NoticeAmt"] = 0;
            r["ImmPay"] = 0;
            r["Changed"] = 1;
            r["Counter"] = Counter;
            _dtNoticeGrid.Rows.Add(r);
            _dtNoticeGrid.AcceptChanges();
            grdNotice_Sheet1.SetActiveCell(grdNotice_Sheet1.RowCount - 1, 0);
            grdNotice_Sheet1.Rows[grdNotice_Sheet1.RowCount - 1].Height = col109h17sizer.Height;
            grdNotice.Focus();
            grdNotice.Change += grdNotice_Change;
            btnDelete.Enabled = (grdNotice_Sheet1.Rows.Count > 0);
            this.ChangesMade = true;
        }

        /// <summary>
        /// The active grid row index is used as the table row index; AcceptChanges then removes the
        /// row physically, and save later deletes the matching source row by Counter.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (grdNotice_Sheet1.RowCount == 0) return;
            grdNotice.Change -= grdNotice_Change;
            int i = grdNotice_Sheet1.ActiveRow.Index;
            _dtNoticeGrid.Rows[i].Delete();
            _dtNoticeGrid.AcceptChanges();
            btnDelete.Enabled = (grdNotice_Sheet1.Rows.Count > 0);
            this.ChangesMade = true;
            grdNotice.Change += grdNotice_Change;
        }

        /// <summary>
        /// Date-column edits are skipped here because dct_dateChange validates and flags them.
        /// </summary>
        private void grdNotice_Change(object sender, ChangeEventArgs e)
        {
            if (grdNotice_Sheet1.ActiveColumnIndex == _cAssDT) return;
            grdNotice_Sheet1.Cells[e.Row, _cChanged].Value = 1;
            this.ChangesMade = true;
        }

        private void FTDNotice_Leave(object sender, EventArgs e)
        {
            if (this._changesMade)
            {
                btnNoticeSave.Enabled = true;
            }
        }

        /// <summary>
        /// Runs when focus leaves the control; an enabled save button means unsaved work. Yes
        /// saves, No discards and raises Close, and Cancel raises CancelExit, cancels the event,
        /// tags the parent "canceled" and refocuses this control.
        /// </summary>
        private void FTDNotice_Validating(object sender, CancelEventArgs e)
        {
            Point mp = Control.MousePosition;
            Control c = null;
            if (findOpt != null)
            {
                // Find the button that was pressed so that it can be passed back in the close
                c = findOpt(mp);
            }
            if (btnNoticeSave.Enabled)
            {
                FTDNotice ctrl = (FTDNotice)sender;
                DialogResult dlg = DMIMessageBox.Show(this, "Save changes?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dlg == DialogResult.Yes)
                {
                    this.btnNoticeSave_Click(c, e);
                }
                else if (dlg == DialogResult.No)
                {
                    _changesMade = false;
                    this.Close(c);
                }
                else
                {
                    CancelExit(ctrl);
                    e.Cancel = true;
                    if (_IC.ParentFailureToDeposit != null)
                    {
                        _IC.ParentFailureToDeposit.Tag = "canceled";
                    }
                    ctrl.Focus();
                }
            }
        }
        /// <summary>
        /// The base call raises Validating, so FTDNotice_Validating runs first; Cancel is then set
        /// to false once the handlers have returned.
        /// </summary>
        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            e.Cancel = false;
        }

        /// <summary>
        /// Records the date a cell holds on entry, so Escape can restore it.
        /// </summary>
        private void grdNotice_EnterCell(object sender, EnterCellEventArgs e)
        {
            if (this.grdNotice_Sheet1.Columns[e.Column].CellType is DMIDateTimeCellType ||
                this.grdNotice_Sheet1.Cells[e.Row, e.Column].CellType is DMIDateTimeCellType)
            {
                this.preDate = DataUtil.LoadPreDate(this.grdNotice_Sheet1.Cells[e.Row, e.Column].Value, this.preDate);
            }
        }

        private void dateEditor_dateError(bool Error)
        {
            _dateError = Error;
        }

        /// <summary>
        /// Keeps the cursor in the current cell by setting the new position to the old one when the
        /// date editor reported an error or the range check returns anything but "Ok" or "Blank".
        /// </summary>
        private void grdNotice_LeaveCell(object sender, LeaveCellEventArgs e)
        {
            if (this._dateError)
            {
                DMIMessageBox.Show(this, "Invalid Date", "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.NewRow = e.Row;
                e.NewColumn = e.Column;
                _dateError = false;
            }
            string s = DataUtil.CheckSpeadDateRange(this.grdNotice_Sheet1.Cells[e.Row, e.Column].Value);
            if (s != "Ok" && s != "Blank")
            {
                DMIMessageBox.Show(this, "Invalid Date: " + s, "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.NewRow = e.Row;
                e.NewColumn = e.Column;
                _dateError = false;
            }
        }

        /// <summary>
        /// Clears the date error flag, records the old value, and for date-column cells opens a
        /// date picker at the cursor, tinting the cell green while the picker is open.
        /// </summary>
        private void grdNotice_CellClick(object sender, CellClickEventArgs e)
        {
            _dateError = false;
            if (this.grdNotice_Sheet1.Columns[e.Column].CellType is DMIDateTimeCellType ||
                this.grdNotice_Sheet1.Cells[e.Row, e.Column].CellType is DMIDateTimeCellType)
            {
                this.preDate = DataUtil.LoadPreDate(this.grdNotice_Sheet1.Cells[e.Row, e.Column].Value, this.preDate);
            }
            if (this.grdNotice_Sheet1.Columns[e.Column].CellType is DMIDateTimeCellType)
            {
                Color save = this.grdNotice_Sheet1.Cells[e.Row, e.Column].BackColor;
                this.grdNotice_Sheet1.Cells[e.Row, e.Column].BackColor = Color.LightGreen;

                DatePickerfrm date = new DatePickerfrm();
                object o = grdNotice_Sheet1.Cells[e.Row, e.Column].Value;
                if (o != null)
                {
                    if (o.GetType() == typeof(DateTime))
                    {
                        date.monthCalendar1.SetDate((DateTime)o);
                    }
                }
                date.StartPosition = FormStartPosition.Manual;
                date.Location = Cursor.Position;
                date.ShowDialog(this);
                if (date.DialogResult == DialogResult.OK)
                {
                    // The chosen date is written as a short date string, not as a DateTime.
                    this.grdNotice_Sheet1.Cells[e.Row, e.Column].Value = date.selectedDate.ToShortDateString();
                }
                this.grdNotice_Sheet1.Cells[e.Row, e.Column].BackColor = save;
            }
        }

        /// <summary>
        /// Escape in a date cell puts back the value recorded when the cell was entered or clicked.
        /// </summary>
        private void grdNotice_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                if (this.grdNotice_Sheet1.ActiveColumn.CellType is DMIDateTimeCellType ||
                    this.grdNotice_Sheet1.ActiveCell.CellType is DMIDateTimeCellType)
                {
                    this.grdNotice_Sheet1.ActiveCell.Value = DataUtil.CheckSpreadpreDate(this.preDate);
                }
            }
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private FarPoint.Win.Spread.FpSpread grdNotice;
        private FarPoint.Win.Spread.SheetView grdNotice_Sheet1;
        private System.Windows.Forms.Button btnNoticeCancel;
        private System.Windows.Forms.Button btnNoticeSave;
        private System.Windows.Forms.Label lblNotice;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Label col69h31sizer;
        private System.Windows.Forms.Label col109h17sizer;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; the column cell types and widths set here are replaced by
        /// FormatNoticeGrid each time LoadControl runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            FarPoint.Win.Spread.CellType.DateTimeCellType dateTimeCellType1 = new FarPoint.Win.Spread.CellType.DateTimeCellType();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FTDNotice));
            FarPoint.Win.Spread.CellType.NumberCellType numberCellType1 = new FarPoint.Win.Spread.CellType.NumberCellType();
            FarPoint.Win.Spread.CellType.CheckBoxCellType checkBoxCellType1 = new FarPoint.Win.Spread.CellType.CheckBoxCellType();
            FarPoint.Win.Spread.CellType.NumberCellType numberCellType2 = new FarPoint.Win.Spread.CellType.NumberCellType();
            this.grdNotice = new FarPoint.Win.Spread.FpSpread();
            this.grdNotice_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.btnNoticeCancel = new System.Windows.Forms.Button();
            this.btnNoticeSave = new System.Windows.Forms.Button();
            this.lblNotice = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.col69h31sizer = new System.Windows.Forms.Label();
            this.col109h17sizer = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.grdNotice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdNotice_Sheet1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grdNotice
            // 
            this.grdNotice.AccessibleDescription = "grdNotice, Sheet1, Row 0, Column 0, ";
            this.grdNotice.BackColor = System.Drawing.Color.Silver;
            this.grdNotice.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.grdNotice.Location = new System.Drawing.Point(58, 28);
            this.grdNotice.Name = "grdNotice";
            this.grdNotice.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.grdNotice.ScrollBarTrackPolicy = FarPoint.Win.Spread.ScrollBarTrackPolicy.Vertical;
            this.grdNotice.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.grdNotice_Sheet1});
            this.grdNotice.Size = new System.Drawing.Size(265, 89);
            this.grdNotice.TabIndex = 0;
            this.grdNotice.LeaveCell += new FarPoint.Win.Spread.LeaveCellEventHandler(this.grdNotice_LeaveCell);
            this.grdNotice.EnterCell += new FarPoint.Win.Spread.EnterCellEventHandler(this.grdNotice_EnterCell);
            this.grdNotice.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.grdNotice_CellClick);
            this.grdNotice.KeyUp += new System.Windows.Forms.KeyEventHandler(this.grdNotice_KeyUp);
            this.grdNotice.SetActiveViewport(0, -1, -1);
            // 
            // grdNotice_Sheet1
            // 
            this.grdNotice_Sheet1.Reset();
            this.grdNotice_Sheet1.SheetName = "Sheet1";
            this.grdNotice_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.grdNotice_Sheet1.ColumnCount = 5;
            this.grdNotice_Sheet1.RowCount = 0;
            this.grdNotice_Sheet1.ActiveColumnIndex = -1;
            this.grdNotice_Sheet1.ActiveRowIndex = -1;
            this.grdNotice_Sheet1.ColumnHeader.Cells.Get(0, 0).Value = "Assessment Date";
            this.grdNotice_Sheet1.ColumnHeader.Cells.Get(0, 1).Value = "Notice Penalty Amount";
            this.grdNotice_Sheet1.ColumnHeader.Cells.Get(0, 2).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.grdNotice_Sheet1.ColumnHeader.Cells.Get(0, 2).Value = "Immediate Pay";
            this.grdNotice_Sheet1.ColumnHeader.Cells.Get(0, 2).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.grdNotice_Sheet1.ColumnHeader.Cells.Get(0, 3).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.grdNotice_Sheet1.ColumnHeader.Cells.Get(0, 3).Value = "Changed";
            this.grdNotice_Sheet1.ColumnHeader.Cells.Get(0, 3).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.grdNotice_Sheet1.ColumnHeader.Rows.Get(0).Height = 32F;
            dateTimeCellType1.Calendar = ((System.Globalization.Calendar)(resources.GetObject("dateTimeCellType1.Calendar")));
            dateTimeCellType1.CalendarSurroundingDaysColor = System.Drawing.SystemColors.GrayText;
            dateTimeCellType1.DateDefault = new System.DateTime(2011, 9, 9, 9, 56, 54, 0);
            dateTimeCellType1.DateTimeFormat = FarPoint.Win.Spread.CellType.DateTimeFormat.UserDefined;
            dateTimeCellType1.MaximumDate = new System.DateTime(2300, 12, 31, 0, 0, 0, 0);
            dateTimeCellType1.MaximumTime = System.TimeSpan.Parse("23:59:59.9999999");
            dateTimeCellType1.MinimumDate = new System.DateTime(1950, 1, 1, 0, 0, 0, 0);
            dateTimeCellType1.TimeDefault = new System.DateTime(2011, 9, 9, 9, 56, 54, 0);
            dateTimeCellType1.TwoDigitYearMax = 2049;
            dateTimeCellType1.UserDefinedFormat = "MM/dd/yy";
            this.grdNotice_Sheet1.Columns.Get(0).CellType = dateTimeCellType1;
            this.grdNotice_Sheet1.Columns.Get(0).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.grdNotice_Sheet1.Columns.Get(0).Label = "Assessment Date";
            this.grdNotice_Sheet1.Columns.Get(0).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.grdNotice_Sheet1.Columns.Get(0).Width = 69F;
            this.grdNotice_Sheet1.Columns.Get(1).CellType = numberCellType1;
            this.grdNotice_Sheet1.Columns.Get(1).Label = "Notice Penalty Amount";
            this.grdNotice_Sheet1.Columns.Get(1).Width = 109F;
            this.grdNotice_Sheet1.Columns.Get(2).CellType = checkBoxCellType1;
            this.grdNotice_Sheet1.Columns.Get(2).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.grdNotice_Sheet1.Columns.Get(2).Label = "Immediate Pay";
            this.grdNotice_Sheet1.Columns.Get(2).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.grdNotice_Sheet1.Columns.Get(2).Width = 69F;
            numberCellType2.DecimalPlaces = 2;
            numberCellType2.DecimalSeparator = ".";
            numberCellType2.MaximumValue = 999999999999.99;
            numberCellType2.MinimumValue = -999999999999.99;
            numberCellType2.NegativeFormat = FarPoint.Win.Spread.CellType.NegativeFormat.UseRegional;
            numberCellType2.NegativeRed = true;
            numberCellType2.Separator = ",";
            numberCellType2.ShowSeparator = true;
            this.grdNotice_Sheet1.Columns.Get(3).CellType = numberCellType2;
            this.grdNotice_Sheet1.Columns.Get(3).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Right;
            this.grdNotice_Sheet1.Columns.Get(3).Label = "Changed";
            this.grdNotice_Sheet1.Columns.Get(3).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.grdNotice_Sheet1.Columns.Get(3).Width = 109F;
            this.grdNotice_Sheet1.DataAutoCellTypes = false;
            this.grdNotice_Sheet1.DataAutoHeadings = false;
            this.grdNotice_Sheet1.DataAutoSizeColumns = false;
            this.grdNotice_Sheet1.GrayAreaBackColor = System.Drawing.Color.White;
            this.grdNotice_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.grdNotice_Sheet1.RowHeader.Visible = false;
            this.grdNotice_Sheet1.Rows.Default.Height = 17F;
            this.grdNotice_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // btnNoticeCancel
            // 
            this.btnNoticeCancel.Image = global::InterestNet.Properties.Resources.CancelSave;
            this.btnNoticeCancel.Location = new System.Drawing.Point(243, 3);
            this.btnNoticeCancel.Name = "btnNoticeCancel";
            this.btnNoticeCancel.Size = new System.Drawing.Size(26, 26);
            this.btnNoticeCancel.TabIndex = 2;
            this.toolTip1.SetToolTip(this.btnNoticeCancel, "Cancel/Close");
            this.btnNoticeCancel.UseVisualStyleBackColor = true;
            this.btnNoticeCancel.Click += new System.EventHandler(this.btnNoticeCancel_Click);
            // 
            // btnNoticeSave
            // 
            this.btnNoticeSave.Image = global::InterestNet.Properties.Resources.SaveBlue;
            this.btnNoticeSave.Location = new System.Drawing.Point(216, 3);
            this.btnNoticeSave.Name = "btnNoticeSave";
            this.btnNoticeSave.Size = new System.Drawing.Size(26, 26);
            this.btnNoticeSave.TabIndex = 1;
            this.toolTip1.SetToolTip(this.btnNoticeSave, "Save");
            this.btnNoticeSave.UseVisualStyleBackColor = true;
            this.btnNoticeSave.Click += new System.EventHandler(this.btnNoticeSave_Click);
            // 
            // lblNotice
            // 
            this.lblNotice.AutoSize = true;
            this.lblNotice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNotice.Location = new System.Drawing.Point(59, 9);
            this.lblNotice.Name = "lblNotice";
            this.lblNotice.Size = new System.Drawing.Size(93, 13);
            this.lblNotice.TabIndex = 37;
            this.lblNotice.Text = "Notice Information";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnAdd);
            this.panel1.Controls.Add(this.btnDelete);
            this.panel1.Controls.Add(this.lblNotice);
            this.panel1.Controls.Add(this.btnNoticeCancel);
            this.panel1.Controls.Add(this.btnNoticeSave);
            this.panel1.Controls.Add(this.grdNotice);
            this.panel1.Controls.Add(this.col69h31sizer);
            this.panel1.Controls.Add(this.col109h17sizer);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(840, 130);
            this.panel1.TabIndex = 38;
            // 
            // btnAdd
            // 
            this.btnAdd.Image = global::InterestNet.Properties.Resources.@add;
            this.btnAdd.Location = new System.Drawing.Point(270, 3);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(26, 26);
            this.btnAdd.TabIndex = 3;
            this.toolTip1.SetToolTip(this.btnAdd, "Add Notice");
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = global::InterestNet.Properties.Resources.delete;
            this.btnDelete.Location = new System.Drawing.Point(297, 3);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(26, 26);
            this.btnDelete.TabIndex = 4;
            this.toolTip1.SetToolTip(this.btnDelete, "Delete Notice");
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // col69h31sizer
            // 
            this.col69h31sizer.Location = new System.Drawing.Point(82, 80);
            this.col69h31sizer.Name = "col69h31sizer";
            this.col69h31sizer.Size = new System.Drawing.Size(69, 31);
            this.col69h31sizer.TabIndex = 39;
            this.col69h31sizer.Text = "label1";
            // 
            // col109h17sizer
            // 
            this.col109h17sizer.Location = new System.Drawing.Point(133, 100);
            this.col109h17sizer.Name = "col109h17sizer";
            this.col109h17sizer.Size = new System.Drawing.Size(109, 18);
            this.col109h17sizer.TabIndex = 38;
            this.col109h17sizer.Text = "label1";
            // 
            // FTDNotice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Silver;
            this.Controls.Add(this.panel1);
            this.Name = "FTDNotice";
            this.Size = new System.Drawing.Size(840, 130);
            this.Leave += new System.EventHandler(this.FTDNotice_Leave);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.FTDNotice_Validating);
            ((System.ComponentModel.ISupportInitialize)(this.grdNotice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdNotice_Sheet1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
