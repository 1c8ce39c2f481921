/*
 * Provides an editor for disaster relief periods, pairs of start and stop dates for one module and
 * penalty, held in a typed DataTable that is bound to a spreadsheet grid. The host sets the
 * properties and then calls LoadSpread. LoadSpread checks the penalty and module numbers, makes
 * sure the table has a row, binds the grid and installs one date cell type per date column.
 * Accepted edits, deletes, Save and leaving the control with pending changes all raise saveData.
 * Save and Cancel then raise close, while the loading flag mutes the date callbacks during each
 * rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using IxdaRix;
using DMICustomMessageBox;
using static TypedDataSets.PenaltySystemData;

using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

namespace InterestNet
{
    public class DisasterReliefPeriodsCtrl : UserControl
    {
        public delegate void CancelExitDlgt(UserControl ctrl);
        /// <summary>
        /// Handlers receive this control plus the current module and penalty numbers. It is invoked
        /// without a null check, so a handler must be attached before any date edit, delete, save
        /// or leave happens.
        /// </summary>
        public delegate void saveDataDlgt(DisasterReliefPeriodsCtrl ctrl, int modNo, int penNo);
        /// <summary>
        /// Raised by the Save and Cancel paths once their work is done, so the host can remove or
        /// hide the control.
        /// </summary>
        public delegate void closeDlgt(DisasterReliefPeriodsCtrl ctrl);

        public event CancelExitDlgt CancelExit;
        public event saveDataDlgt saveData;
        public event closeDlgt close;

        /// <summary>
        /// Grid column indexes: 0 holds ModNo and is hidden, 1 is the start date and 2 the stop
        /// date. The hidden Counter sits at index 3, which the delete handler reads directly.
        /// </summary>
        private const int c_mod = 0;
        private const int c_strp = 1;
        private const int c_stop = 2;
        /// <summary>
        /// Rows are identified by the pair ModNo and Counter; the add and delete handlers both look
        /// rows up with that pair.
        /// </summary>
        private DisasterReliefDataTable _disasterRelief;
        private int _modNo;
        private int _penNo;
        /// <summary>
        /// Together with _dueDate, this bounds the range that both date columns are checked against
        /// in the change handlers.
        /// </summary>
        private DateTime _periodStart;
        private DateTime _dueDate;
        /// <summary>
        /// True while LoadSpread rebuilds the grid, so that the date-change callbacks it may
        /// trigger return at once instead of validating and saving.
        /// </summary>
        private bool loading;
        /// <summary>
        /// Used only to enable Save and Cancel on EstimatedPaymentParts124 after a date edit is
        /// accepted.
        /// </summary>
        private IntNetCtrls _IC;

        /// <summary>
        /// Builds the layout, sizes button icons and fonts, and attaches hover tooltips to the
        /// three buttons.
        /// </summary>
        public DisasterReliefPeriodsCtrl()
        {
            InitializeComponent();
            ButtonIconsizer.SizeIcons(this);
            ButtonIconsizer.SetFontSize(this);
            ToolTip tt = new ToolTip();
            tt.SetToolTip(btnAddLine, "Add");
            tt.SetToolTip(btnDeleteLine, "Delete");
            tt.SetToolTip(btnClose, "Close");

        }
        public DisasterReliefDataTable DisasterRelief
        {
            get { return _disasterRelief; }
            set { _disasterRelief = value; }
        }
        public int ModNo
        {
            get { return _modNo; }
            set { _modNo = value; }
        }
        public int penNo
        {
            get { return _penNo; }
            set { _penNo = value; }
        }

        public DateTime PeriodStart
        {
            get { return _periodStart; }
            set { _periodStart = value; }
        }
        public DateTime DueDate
        {
            get { return _dueDate; }
            set { _dueDate = value; }
        }

        public IntNetCtrls IC
        {
            get
            {
                return _IC;
            }
            set
            {
                _IC = value;
            }
        }
        /// <summary>
        /// Holds the last error flag that either date cell type reported.
        /// </summary>
        private bool _dateError = false;
        private bool InList(int val, int[] list)
        {
            if (list.Contains(val))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Safe to call repeatedly: the change and delete handlers call it again after each save to
        /// rebuild the cell types and row sizes against the same bound table.
        /// </summary>
        public void LoadSpread()
        {
            loading = true;
            sprdDisasterRelief.InterfaceRenderer = null;
            sprdDisasterRelief.FocusRenderer = new FarPoint.Win.Spread.DefaultFocusIndicatorRenderer();
            sprdDisasterRelief.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new FarPoint.Win.Spread.CellType.ColumnHeaderRenderer();
            sprdDisasterRelief.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;
            sprdDisasterRelief.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new FarPoint.Win.Spread.CellType.CornerRenderer();
            ((FpScrollBar)sprdDisasterRelief.HorizontalScrollBar).Renderer = null;
            ((FpScrollBar)sprdDisasterRelief.VerticalScrollBar).Renderer = null;
            sprdDisasterRelief_Sheet1.GrayAreaBackColor = Color.White;
            sprdDisasterRelief_Sheet1.SelectionStyle = SelectionStyles.SelectionRenderer;
            sprdDisasterRelief_Sheet1.DataAutoSizeColumns = false;
            sprdDisasterRelief_Sheet1.DataAutoCellTypes = false;
            sprdDisasterRelief_Sheet1.DataAutoHeadings = false;
            // Return moves to the next column and wraps to the next row, both while the grid is
            // focused and while a cell editor inside it has focus.
            InputMap newMap = new InputMap();
            newMap = sprdDisasterRelief.GetInputMap(InputMapMode.WhenAncestorOfFocused);
            newMap.Put(new Keystroke(Keys.Return, Keys.None), SpreadActions.MoveToNextColumnWrap);
            newMap = sprdDisasterRelief.GetInputMap(InputMapMode.WhenFocused);
            newMap.Put(new Keystroke(Keys.Return, Keys.None), SpreadActions.MoveToNextColumnWrap);

            // Only the two listed penalty numbers are accepted; any other value stops here before
            // binding.
            if (!InList(_penNo, new int[] { 101002, 101001 }))
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, "Invalid penalty number", "Penalty Number", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // A module number of zero or less shows an error and leaves the grid unbound.
            if (_modNo > 0)
            {
                if (_disasterRelief == null)
                {
                    _disasterRelief = new DisasterReliefDataTable();
                }
                // An empty table gets one blank row with Counter 1, so the user always has a line
                // to type into.
                if (_disasterRelief.Count == 0)
                {
                    DisasterReliefRow newrow = _disasterRelief.NewDisasterReliefRow();
                    newrow.ModNo = _modNo;
                    newrow.Counter = 1;
                    _disasterRelief.AddDisasterReliefRow(newrow);
                }

                // Marks every row unchanged, so GetChanges later reports only user edits and
                // RejectChanges in Cancel rolls back to this point. The seeded row therefore
                // survives a Cancel.
                _disasterRelief.AcceptChanges();

                // Binds only on the first call; later calls keep the existing binding and just
                // reformat.
                if (sprdDisasterRelief.DataSource == null)
                {
                    sprdDisasterRelief.DataSource = _disasterRelief;
                }

                
                FormmatSpread();

                // Each date column gets its own cell type so its change and error callbacks go to
                // that column's handlers.
                DMIDateTimeCellType datetimecelltype1 = new DMIDateTimeCellType();
                datetimecelltype1.DateTimeFormat = DateTimeFormat.UserDefined;
                datetimecelltype1.dateError += new DMIDateTimeCellType.DateErrorDlgt(ctDT_dateError); 
                datetimecelltype1.dateChange += new DMIDateTimeCellType.DateChangeDlgt(ctDT_dateChange);
                datetimecelltype1.ShortYear = false;
                datetimecelltype1.UserDefinedFormat = "MM/dd/yyyy";

                DMIDateTimeCellType datetimecelltype2 = new DMIDateTimeCellType();
                datetimecelltype2.DateTimeFormat = DateTimeFormat.UserDefined;
                datetimecelltype2.dateError +=new DMIDateTimeCellType.DateErrorDlgt(ctDT2_dateError);
                datetimecelltype2.dateChange += new DMIDateTimeCellType.DateChangeDlgt(ctDT2_dateChange);
                datetimecelltype2.ShortYear = false;
                datetimecelltype2.UserDefinedFormat = "MM/dd/yyyy";


                this.sprdDisasterRelief_Sheet1.Columns[(int)c_strp].CellType = datetimecelltype1;
                this.sprdDisasterRelief_Sheet1.Columns[(int)c_stop].CellType = datetimecelltype2;

                // Row height comes from the hidden sizer label, which is 18 high, and the column
                // widths in FormmatSpread use its width of 197.
                foreach (Row r in this.sprdDisasterRelief_Sheet1.Rows)
                {
                    r.VerticalAlignment = CellVerticalAlignment.Center;
                    r.Height = wd197h18sizer.Height;
                }
            }
            else
            {
                DMIMessageBox.Show(this, "Module number invalid.", "Invalid Module", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            loading = false;
        }
       
        /// <summary>
        /// Hides the ModNo and Counter columns, sets the headers and widths of the two date columns
        /// and centres them.
        /// </summary>
        private void FormmatSpread()
        {
          
            this.sprdDisasterRelief_Sheet1.Columns[(int)c_mod].Visible = false;
            this.sprdDisasterRelief_Sheet1.Columns[(int)c_strp].Width = wd197h18sizer.Width;
            this.sprdDisasterRelief_Sheet1.Columns[(int)c_stop].Width = wd197h18sizer.Width;
            this.sprdDisasterRelief_Sheet1.Columns[(int)c_strp].Label = "Start 0% Date";
            this.sprdDisasterRelief_Sheet1.Columns[(int)c_stop].Label = "Stop 0% Date";
            this.sprdDisasterRelief_Sheet1.Columns[3].Visible = false;
            this.sprdDisasterRelief_Sheet1.Columns[(int)c_strp].HorizontalAlignment = CellHorizontalAlignment.Center;
            this.sprdDisasterRelief_Sheet1.Columns[(int)c_stop].HorizontalAlignment = CellHorizontalAlignment.Center;
            
        }

        /// <summary>
        /// Runs after a start date changes. The new value must lie between PeriodStart and DueDate;
        /// for example, with a range of 01/01/2020 to 04/15/2021, an entry of 05/01/2021 is
        /// rejected and the cell is reset to preDate. When both dates are present, the start must
        /// not be later than the stop date.
        /// </summary>
        private void ctDT_dateChange()
        {
            if (loading)
                return;
            DateTime strip = Convert.ToDateTime(sprdDisasterRelief_Sheet1.Cells[sprdDisasterRelief_Sheet1.ActiveRowIndex, sprdDisasterRelief_Sheet1.ActiveColumnIndex].Value);

            if (!strip.Between(this.PeriodStart, this.DueDate))
            {

                DMIMessageBox.Show(this, "The disaster relief periods are limited to dates from the start of the tax period to the due date of the return. Please re-enter.", "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Error);
                sprdDisasterRelief_Sheet1.Cells[sprdDisasterRelief_Sheet1.ActiveRowIndex, sprdDisasterRelief_Sheet1.ActiveColumnIndex].Value = preDate;
                return;
            }
            if (sprdDisasterRelief_Sheet1.Cells[sprdDisasterRelief_Sheet1.ActiveRowIndex, c_strp].Value != null && sprdDisasterRelief_Sheet1.Cells[sprdDisasterRelief_Sheet1.ActiveRowIndex, c_stop].Value != null)
            {
                DateTime startdt = Convert.ToDateTime(sprdDisasterRelief_Sheet1.Cells[sprdDisasterRelief_Sheet1.ActiveRowIndex, c_strp].Value);
                DateTime stopdt = Convert.ToDateTime(sprdDisasterRelief_Sheet1.Cells[sprdDisasterRelief_Sheet1.ActiveRowIndex, c_stop].Value);

                if (startdt > stopdt)
                {
                    DMIMessageBox.Show(this, "The start date cannot be after the end date. Please re-enter", "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    sprdDisasterRelief_Sheet1.Cells[sprdDisasterRelief_Sheet1.ActiveRowIndex, sprdDisasterRelief_Sheet1.ActiveColumnIndex].Value = preDate;
                    return;
                }
            }
          
            // Save comes before LoadSpread, so the rebuild works on saved data. LoadSpread sets
            // loading, so its new cell types do not fire this handler again.
            btnAddLine.Focus();
            sprdDisasterRelief.Focus();
            saveData(this,_modNo, _penNo);
            LoadSpread();
            _IC.EstimatedPaymentParts124.SaveEnabled = true;
            _IC.EstimatedPaymentParts124.CancelEnabled = true;
        }

        private void ctDT_dateError(bool Error)
        {
            _dateError = Error;
        }


        /// <summary>
        /// Mirror of ctDT_dateChange for the stop-date column, with the same range check, order
        /// check and save sequence.
        /// </summary>
        private void ctDT2_dateChange()
        {
            if (loading)
                return;
            DateTime stop = Convert.ToDateTime(sprdDisasterRelief_Sheet1.Cells[sprdDisasterRelief_Sheet1.ActiveRowIndex, sprdDisasterRelief_Sheet1.ActiveColumnIndex].Value);

            if (!stop.Between(this.PeriodStart, this.DueDate))
            {
                DMIMessageBox.Show(this, "The disaster relief periods are limited to dates from the start of the tax period to the due date of the return. Please re-enter.", "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Error);
                sprdDisasterRelief_Sheet1.Cells[sprdDisasterRelief_Sheet1.ActiveRowIndex, sprdDisasterRelief_Sheet1.ActiveColumnIndex].Value = preDate;
                return;
            }
            if (sprdDisasterRelief_Sheet1.Cells[sprdDisasterRelief_Sheet1.ActiveRowIndex, c_strp].Value != null && sprdDisasterRelief_Sheet1.Cells[sprdDisasterRelief_Sheet1.ActiveRowIndex, c_stop].Value != null)
            {
                DateTime startdt = Convert.ToDateTime(sprdDisasterRelief_Sheet1.Cells[sprdDisasterRelief_Sheet1.ActiveRowIndex, c_strp].Value);
                DateTime stopdt = Convert.ToDateTime(sprdDisasterRelief_Sheet1.Cells[sprdDisasterRelief_Sheet1.ActiveRowIndex, c_stop].Value);

                if (startdt > stopdt)
                {
                    DMIMessageBox.Show(this, "The start date cannot be after the end date. Please re-enter", "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    sprdDisasterRelief_Sheet1.Cells[sprdDisasterRelief_Sheet1.ActiveRowIndex, sprdDisasterRelief_Sheet1.ActiveColumnIndex].Value = preDate;
                    return;
                }
            }
            btnAddLine.Focus();
            sprdDisasterRelief.Focus();
            saveData(this, _modNo, _penNo);
            LoadSpread();
            _IC.EstimatedPaymentParts124.SaveEnabled = true;
            _IC.EstimatedPaymentParts124.CancelEnabled = true;
        }

        private void ctDT2_dateError(bool Error)
        {
            _dateError = Error;
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so the test fails exactly when one date is set and the
        /// other is null. A row with a start date but no end date is rejected, while a row with
        /// both dates empty passes.
        /// </summary>
        private void btnTransSave_Click(object sender, EventArgs e)
        {
            foreach (DisasterReliefRow r in _disasterRelief.Select("", "", DataViewRowState.CurrentRows))
            {
                if (r.IsStartDateNull() && r.IsEndDateNull() != true || r.IsEndDateNull() && r.IsStartDateNull() != true)
                {
                    DMIMessageBox.Show(this, "Start Date and End Date must be both entered. Please re-enter.", "Missing Dates", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    sprdDisasterRelief.Focus();
                    return;
                }
            }
            saveData(this, _modNo, _penNo);
            close(this);
        }

        /// <summary>
        /// Undoes every edit made since the last AcceptChanges in LoadSpread, then raises close.
        /// </summary>
        private void btnTransCancel_Click(object sender, EventArgs e)
        {
            if (_disasterRelief.GetChanges() != null)
                _disasterRelief.RejectChanges();
            
            close(this);
        }

        /// <summary>
        /// Counter starts at the number of current rows for this module plus one and rises until it
        /// is unused. For example, with counters 1 and 3 the count is 2, so i becomes 3, which is
        /// taken, and the new row gets 4.
        /// </summary>
        private void btnTransAddLine_Click(object sender, EventArgs e)
        {
            if (_disasterRelief != null)
            {
                int i = _disasterRelief.Select("ModNo=" + _modNo.ToString(), "", DataViewRowState.CurrentRows).Length + 1;
                DisasterReliefRow d = _disasterRelief.NewDisasterReliefRow();
                d.ModNo = _modNo;

                while (_disasterRelief.Select("ModNo=" + _modNo.ToString() + " and Counter=" + i.ToString()).Length > 0)
                {
                    i++;
                }
                d.Counter = i;

                // No row is added while any grid row has both dates empty, so there is at most one
                // blank line at a time.
                foreach (Row r in this.sprdDisasterRelief_Sheet1.Rows)
                {
                    if (sprdDisasterRelief_Sheet1.Cells[r.Index, c_strp].Value == null && sprdDisasterRelief_Sheet1.Cells[r.Index, c_stop].Value == null)
                    {
                        return;
                    }
                }

                // The binding shows the new row in the grid; it is not saved until a date edit or
                // Save.
                _disasterRelief.AddDisasterReliefRow(d);
            }
        }

        /// <summary>
        /// Reads ModNo from column 0 and Counter from hidden column 3 of the active row. Both casts
        /// need the cells to hold ints, and only the first matching row is deleted before saving
        /// and reloading.
        /// </summary>
        private void btnTransDeleteLine_Click(object sender, EventArgs e)
        {
            if(sprdDisasterRelief_Sheet1.ActiveRowIndex > -1)
            {
                int modNo = (int)sprdDisasterRelief_Sheet1.Cells[sprdDisasterRelief_Sheet1.ActiveRowIndex, 0].Value;
                int counter = (int)sprdDisasterRelief_Sheet1.Cells[sprdDisasterRelief_Sheet1.ActiveRowIndex, 3].Value;
                DataRow[] d = _disasterRelief.Select("ModNo=" + modNo.ToString() + " and Counter=" + counter.ToString());
                if (d.Count() > 0)
                {
                    d[0].Delete();
                    saveData(this, _modNo, _penNo);
                    LoadSpread();
                }
            }
        }


        private void sprdDisasterRelief_Change(object sender, ChangeEventArgs e)
        {
        }

        private void DisasterReliefPeriodsCtrl_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Clicking empty panel space takes focus, drawing it away from the grid.
        /// </summary>
        private void pnlSprd_MouseClick(object sender, MouseEventArgs e)
        {
            Panel p = (Panel)sender;
            p.Focus();
        }

        private void pnlDstctrl_MouseClick(object sender, MouseEventArgs e)
        {
            Panel p = (Panel)sender;
            p.Focus();
        }

        private void lblDstrRlf_MouseClick(object sender, MouseEventArgs e)
        {
            Label l = (Label)sender;
            l.Focus();
        }

        /// <summary>
        /// Any pending change in the table, such as an added blank row, is pushed through saveData
        /// when focus leaves the control.
        /// </summary>
        private void DisasterReliefPeriodsCtrl_Leave(object sender, EventArgs e)
        {
            btnClose.Focus();
            if (_disasterRelief.GetChanges() != null)
            {
                saveData(this, _modNo, _penNo);
            }
        }

        /// <summary>
        /// The Close button runs the Save path: it validates date pairs, saves, then raises close.
        /// </summary>
        private void btnTransCancel_Click_1(object sender, EventArgs e)
        {
            btnTransSave_Click(sender, e);
            
           
        }
        /// <summary>
        /// Value of the cell at the moment it was entered; the date handlers write it back when
        /// they reject an entry.
        /// </summary>
        private Object preDate;
        private void sprdDisasterRelief_EnterCell(object sender, EnterCellEventArgs e)
        {
           preDate = sprdDisasterRelief_Sheet1.Cells[e.Row, e.Column].Value;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the sheet is created with three columns and three rows, and binding in
        /// LoadSpread then replaces this shape with the table's columns.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnDeleteLine = new System.Windows.Forms.Button();
            this.btnAddLine = new System.Windows.Forms.Button();
            this.pnlDstctrl = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblDstrRlf = new System.Windows.Forms.Label();
            this.pnlSprd = new System.Windows.Forms.Panel();
            this.wd197h18sizer = new System.Windows.Forms.Label();
            this.sprdDisasterRelief = new FarPoint.Win.Spread.FpSpread();
            this.sprdDisasterRelief_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.pnlDstctrl.SuspendLayout();
            this.pnlSprd.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprdDisasterRelief)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdDisasterRelief_Sheet1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnDeleteLine
            // 
            this.btnDeleteLine.Image = global::InterestNet.Properties.Resources.delete;
            this.btnDeleteLine.Location = new System.Drawing.Point(32, 15);
            this.btnDeleteLine.Name = "btnDeleteLine";
            this.btnDeleteLine.Size = new System.Drawing.Size(26, 26);
            this.btnDeleteLine.TabIndex = 21;
            this.btnDeleteLine.UseVisualStyleBackColor = true;
            this.btnDeleteLine.Click += new System.EventHandler(this.btnTransDeleteLine_Click);
            // 
            // btnAddLine
            // 
            this.btnAddLine.Image = global::InterestNet.Properties.Resources.add;
            this.btnAddLine.Location = new System.Drawing.Point(5, 15);
            this.btnAddLine.Name = "btnAddLine";
            this.btnAddLine.Size = new System.Drawing.Size(26, 26);
            this.btnAddLine.TabIndex = 22;
            this.btnAddLine.UseVisualStyleBackColor = true;
            this.btnAddLine.Click += new System.EventHandler(this.btnTransAddLine_Click);
            // 
            // pnlDstctrl
            // 
            this.pnlDstctrl.Controls.Add(this.btnClose);
            this.pnlDstctrl.Controls.Add(this.lblDstrRlf);
            this.pnlDstctrl.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlDstctrl.Location = new System.Drawing.Point(0, 0);
            this.pnlDstctrl.Name = "pnlDstctrl";
            this.pnlDstctrl.Size = new System.Drawing.Size(539, 37);
            this.pnlDstctrl.TabIndex = 25;
            this.pnlDstctrl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnlDstctrl_MouseClick);
            // 
            // btnClose
            // 
            this.btnClose.Image = global::InterestNet.Properties.Resources.buttonClose2;
            this.btnClose.Location = new System.Drawing.Point(3, 5);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(26, 26);
            this.btnClose.TabIndex = 26;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnTransCancel_Click_1);
            // 
            // lblDstrRlf
            // 
            this.lblDstrRlf.AutoSize = true;
            this.lblDstrRlf.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDstrRlf.Location = new System.Drawing.Point(35, 12);
            this.lblDstrRlf.Name = "lblDstrRlf";
            this.lblDstrRlf.Size = new System.Drawing.Size(136, 13);
            this.lblDstrRlf.TabIndex = 25;
            this.lblDstrRlf.Text = "Disaster Relief Periods";
            this.lblDstrRlf.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lblDstrRlf_MouseClick);
            // 
            // pnlSprd
            // 
            this.pnlSprd.Controls.Add(this.wd197h18sizer);
            this.pnlSprd.Controls.Add(this.sprdDisasterRelief);
            this.pnlSprd.Controls.Add(this.btnAddLine);
            this.pnlSprd.Controls.Add(this.btnDeleteLine);
            this.pnlSprd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSprd.Location = new System.Drawing.Point(0, 37);
            this.pnlSprd.Name = "pnlSprd";
            this.pnlSprd.Size = new System.Drawing.Size(539, 137);
            this.pnlSprd.TabIndex = 26;
            this.pnlSprd.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnlSprd_MouseClick);
            // 
            // wd197h18sizer
            // 
            this.wd197h18sizer.Location = new System.Drawing.Point(32, 121);
            this.wd197h18sizer.Name = "wd197h18sizer";
            this.wd197h18sizer.Size = new System.Drawing.Size(197, 18);
            this.wd197h18sizer.TabIndex = 23;
            this.wd197h18sizer.Text = "label1";
            this.wd197h18sizer.Visible = false;
            // 
            // sprdDisasterRelief
            // 
            this.sprdDisasterRelief.AccessibleDescription = "";
            this.sprdDisasterRelief.BackColor = System.Drawing.SystemColors.Control;
            this.sprdDisasterRelief.EditModePermanent = true;
            this.sprdDisasterRelief.EditModeReplace = true;
            this.sprdDisasterRelief.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Always;
            this.sprdDisasterRelief.Location = new System.Drawing.Point(63, 15);
            this.sprdDisasterRelief.Name = "sprdDisasterRelief";
            this.sprdDisasterRelief.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.sprdDisasterRelief.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.sprdDisasterRelief_Sheet1});
            this.sprdDisasterRelief.Size = new System.Drawing.Size(417, 101);
            this.sprdDisasterRelief.TabIndex = 0;
            this.sprdDisasterRelief.Change += new FarPoint.Win.Spread.ChangeEventHandler(this.sprdDisasterRelief_Change);
            this.sprdDisasterRelief.EnterCell += new FarPoint.Win.Spread.EnterCellEventHandler(this.sprdDisasterRelief_EnterCell);
            // 
            // sprdDisasterRelief_Sheet1
            // 
            this.sprdDisasterRelief_Sheet1.Reset();
            this.sprdDisasterRelief_Sheet1.SheetName = "Sheet1";
            this.sprdDisasterRelief_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.sprdDisasterRelief_Sheet1.ColumnCount = 3;
            this.sprdDisasterRelief_Sheet1.RowCount = 3;
            this.sprdDisasterRelief_Sheet1.Columns.Get(1).Width = 149F;
            this.sprdDisasterRelief_Sheet1.Columns.Get(2).Width = 188F;
            this.sprdDisasterRelief_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.sprdDisasterRelief_Sheet1.RowHeader.Visible = false;
            this.sprdDisasterRelief_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // DisasterReliefPeriodsCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlSprd);
            this.Controls.Add(this.pnlDstctrl);
            this.Name = "DisasterReliefPeriodsCtrl";
            this.Size = new System.Drawing.Size(539, 174);
            this.Leave += new System.EventHandler(this.DisasterReliefPeriodsCtrl_Leave);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.DisasterReliefPeriodsCtrl_Validating);
            this.pnlDstctrl.ResumeLayout(false);
            this.pnlDstctrl.PerformLayout();
            this.pnlSprd.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sprdDisasterRelief)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdDisasterRelief_Sheet1)).EndInit();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnDeleteLine;
        private System.Windows.Forms.Button btnAddLine;
        private System.Windows.Forms.Panel pnlDstctrl;
        private System.Windows.Forms.Label lblDstrRlf;
        private System.Windows.Forms.Panel pnlSprd;
        private FarPoint.Win.Spread.FpSpread sprdDisasterRelief;
        private FarPoint.Win.Spread.SheetView sprdDisasterRelief_Sheet1;
        private System.Windows.Forms.Button btnClose;
        private Label wd197h18sizer;
    }
}
