/*
 * Edits the liabilities of one failure to deposit calculation, chosen by ModNo, PenaltyNo and
 * CalcNo, in a two-column working table bound to the grid, and shows the month totals and the
 * difference from the net tax due. The host sets the table and value properties first and then
 * calls LoadControl. Grid edits, the tax due box, Add, Delete and Import all mark the view as
 * changed, which enables the save button. Saving merges the working rows into the shared liability
 * table by date, then raises SaveROFT; leaving with unsaved changes asks whether to save and
 * reports the outcome through Close or CancelExit.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using DMICustomMessageBox;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Record of federal tax liability of the selected failure to deposit calculation: the
    /// liabilities by date with the monthly totals of the period, the net tax due and the credits
    /// available. Liabilities found by transcript processing can be taken over. Saving writes the
    /// list into the general view's liability table; designations of a removed liability go too.
    /// </summary>
    public class FTDRoft : UserControl
    {
        public delegate void CancelExitDlgt(UserControl ctrl);
        public delegate void CloseDlgt(Control ctrl);
        /// <summary>
        /// The handler returns the control found at a screen point; the Validating handler passes
        /// it on to Close.
        /// </summary>
        public delegate Control FindOptClicked(Point mp);
        /// <summary>
        /// Raised after the liabilities have been written back; its return value is not used here.
        /// </summary>
        public delegate int SaveData();

        public event FindOptClicked findOpt;
        public event SaveData SaveROFT;
        public event CancelExitDlgt CancelExit;
        public event CloseDlgt Close;

        private IntNetCtrls _IC;
        private FTDPenaltyProcs _ftdProcs;
        private int _modNo, _penaltyNo, _calcNo;
        /// <summary>
        /// DateTime.MinValue means no period is known: month totals are then left at zero, and Add
        /// defaults to today.
        /// </summary>
        private DateTime _periodEndDate = DateTime.MinValue;
        private string _basePerDesc = "";
        private double _taxDue;
        /// <summary>
        /// Set only when the tax due box is edited; assigning TaxDue from outside clears it.
        /// </summary>
        private bool _taxDueChanged;
        private double _creditsAvail;
        private bool _dataChanged;
        /// <summary>
        /// True while LoadControl fills the grid and the tax due box, so their change events do not
        /// mark the view as changed.
        /// </summary>
        private bool _loading;
        private dsPenFTD.PenFTDLiabilityDataTable _dtFTDLiab;
        private dsPenFTD.PenFTDDesgDataTable _dtFTDDesg;
        private dsModule.TranscriptDataTable _dtTranscript;
        private dsProc.LiabilityDataTable _dtLiabProc;
        /// <summary>
        /// Working copy of the calculation's liabilities (LiabDate, LiabAmt) shown in the grid; the
        /// liability table changes only in WriteBack.
        /// </summary>
        private DataTable _dtGrid;

        public FTDRoft()
        {
            InitializeComponent();
            ButtonIconsizer.SizeIcons(this);
            ButtonIconsizer.SetFontSize(this);
            // With automatic columns, cell types and headings turned off, the bound table does not
            // replace what FormatGrid sets up.
            grdLiab_Sheet1.DataAutoSizeColumns = false;
            grdLiab_Sheet1.DataAutoCellTypes = false;
            grdLiab_Sheet1.DataAutoHeadings = false;
            txtTaxDue.Currency = true;
            // DataChanged also sets btnRoftSave.Enabled, so it must run after InitializeComponent
            // has created the button.
            DataChanged = false;
        }

        #region Properties
        public IntNetCtrls IC { get { return _IC; } set { _IC = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FTDPenaltyProcs FTDProcs { get { return _ftdProcs; } set { _ftdProcs = value; } }

        public int ModNo { get { return _modNo; } set { _modNo = value; } }
        public int PenaltyNo { get { return _penaltyNo; } set { _penaltyNo = value; } }
        public int CalcNo { get { return _calcNo; } set { _calcNo = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime PeriodEndDate { get { return _periodEndDate; } set { _periodEndDate = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string BasePerDesc { get { return _basePerDesc; } set { _basePerDesc = value ?? ""; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double TaxDue
        {
            get { return _taxDue; }
            set { _taxDue = value; _taxDueChanged = false; }
        }

        /// <summary>
        /// True when the net tax due was changed on this view.
        /// </summary>
        public bool TaxDueChanged { get { return _taxDueChanged; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double CreditsAvail { get { return _creditsAvail; } set { _creditsAvail = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public dsPenFTD.PenFTDLiabilityDataTable dtFTDLiab { get { return _dtFTDLiab; } set { _dtFTDLiab = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public dsPenFTD.PenFTDDesgDataTable dtFTDDesg { get { return _dtFTDDesg; } set { _dtFTDDesg = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public dsModule.TranscriptDataTable dtTranscript { get { return _dtTranscript; } set { _dtTranscript = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public dsProc.LiabilityDataTable dtLiabProc { get { return _dtLiabProc; } set { _dtLiabProc = value; } }

        /// <summary>
        /// The save button follows this flag.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DataChanged
        {
            get { return _dataChanged; }
            set { _dataChanged = value; btnRoftSave.Enabled = value; }
        }
        #endregion

        /// <summary>
        /// Shows the liabilities of the calculation; the properties must be set first.
        /// </summary>
        public void LoadControl()
        {
            _loading = true;
            _dtGrid = new DataTable("Liab");
            _dtGrid.Columns.Add("LiabDate", typeof(DateTime));
            _dtGrid.Columns.Add("LiabAmt", typeof(double));
            if (_dtFTDLiab != null)
            {
                // Only current rows of this module, penalty and calculation are taken, ordered by
                // liability date; integer dates are converted for the date column.
                foreach (DataRow r in _dtFTDLiab.Select("ModNo=" + _modNo + " and PenNo=" + _penaltyNo + " and CalcNo=" + _calcNo, "LiabDT", DataViewRowState.CurrentRows))
                {
                    dsPenFTD.PenFTDLiabilityRow l = (dsPenFTD.PenFTDLiabilityRow)r;
                    _dtGrid.Rows.Add(DataUtil.IntDateToDateTime(l.LiabDT), l.LiabAMT);
                }
            }
            // Accepting the new rows makes the loaded list the baseline, so only later edits count
            // as row changes.
            _dtGrid.AcceptChanges();
            grdLiab.DataSource = _dtGrid;
            FormatGrid();
            // Written while _loading is true, so the TextChanged it raises neither sets
            // TaxDueChanged nor enables saving.
            txtTaxDue.doubleValue = _taxDue;
            lblCredits.Text = "Credits Available: " + _creditsAvail.ToString("#,##0.00;(#,##0.00)");
            lblBasePer.Text = "Base Period: " + _basePerDesc;
            lblPeriod.Text = "Period Ending: " + (_periodEndDate == DateTime.MinValue ? "" : _periodEndDate.ToShortDateString());
            // Import is offered only when transcript processing left liabilities for this module.
            btnImport.Enabled = _dtLiabProc != null && _dtLiabProc.Select("ModNo=" + _modNo).Length > 0;
            UpdateTotals();
            DataChanged = false;
            _loading = false;
        }

        private void FormatGrid()
        {
            SheetView s = grdLiab_Sheet1;
            s.ColumnCount = 2;
            s.ColumnHeader.Cells[0, 0].Value = "Liability Date";
            s.ColumnHeader.Cells[0, 1].Value = "Liability Amount";
            s.Columns[0].CellType = new DateTimeCellType();
            NumberCellType n = new NumberCellType();
            n.DecimalPlaces = 2;
            n.ShowSeparator = true;
            n.MinimumValue = 0;
            // Amounts are limited to 0 through 99999999999.99 with two decimals, so a negative
            // liability cannot be typed.
            n.MaximumValue = 99999999999.99;
            s.Columns[1].CellType = n;
            s.Columns[0].Width = 110;
            s.Columns[1].Width = 130;
            s.RowHeader.Visible = false;
        }

        /// <summary>
        /// Month totals of the three months ending with the period end, and the total against the
        /// net tax due.
        /// </summary>
        private void UpdateTotals()
        {
            double[] month = new double[3];
            double total = 0;
            // The first month of the quarter is the period-end month moved back two; the MinValue
            // check avoids moving MinValue back, which would throw.
            DateTime first = _periodEndDate == DateTime.MinValue ? DateTime.MinValue : new DateTime(_periodEndDate.Year, _periodEndDate.Month, 1).AddMonths(-2);
            foreach (DataRow r in _dtGrid.Select("", "", DataViewRowState.CurrentRows))
            {
                // Rows with no amount or no date are left out of both the total and the month
                // totals.
                if (r["LiabAmt"] == DBNull.Value || r["LiabDate"] == DBNull.Value) continue;
                double amt = Convert.ToDouble(r["LiabAmt"]);
                total += amt;
                if (first != DateTime.MinValue)
                {
                    DateTime d = Convert.ToDateTime(r["LiabDate"]);
                    // The month offset counts whole months from the first month of the quarter.
                    // With a period ending in month 6, first is month 4 of that year; a liability
                    // in month 5 gives 1 and goes to Month 2, and one in month 7 gives 3 and
                    // counts only in the total.
                    int m = (d.Year - first.Year) * 12 + d.Month - first.Month;
                    if (m >= 0 && m < 3) month[m] += amt;
                }
            }
            lblMonths.Text = "Month 1: " + month[0].ToString("#,##0.00") + "   Month 2: " + month[1].ToString("#,##0.00") + "   Month 3: " + month[2].ToString("#,##0.00");
            // The difference is net tax due minus total liability, and a negative result is shown
            // in parentheses.
            lblTotal.Text = "Total Liability: " + total.ToString("#,##0.00") + "   Difference from Net Tax Due: " + (txtTaxDue.doubleValue - total).ToString("#,##0.00;(#,##0.00)");
        }

        #region Editing
        private void grdLiab_Change(object sender, ChangeEventArgs e)
        {
            if (_loading) return;
            UpdateTotals();
            DataChanged = true;
        }

        private void txtTaxDue_TextChanged(object sender, EventArgs e)
        {
            if (_loading) return;
            _taxDue = txtTaxDue.doubleValue;
            _taxDueChanged = true;
            UpdateTotals();
            DataChanged = true;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // A new row starts with a zero amount, dated on the first day of the quarter, or today
            // when no period end is set.
            DateTime d = _periodEndDate == DateTime.MinValue ? DateTime.Today : new DateTime(_periodEndDate.Year, _periodEndDate.Month, 1).AddMonths(-2);
            _dtGrid.Rows.Add(d, 0d);
            FormatGrid();
            grdLiab_Sheet1.SetActiveCell(grdLiab_Sheet1.RowCount - 1, 0);
            DataChanged = true;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // The active grid row is used as an index into the table's current rows, which leave
            // out deleted rows; an index outside that range does nothing.
            int row = grdLiab_Sheet1.ActiveRowIndex;
            DataRow[] rows = _dtGrid.Select("", "", DataViewRowState.CurrentRows);
            if (row < 0 || row >= rows.Length) return;
            rows[row].Delete();
            UpdateTotals();
            DataChanged = true;
        }

        /// <summary>
        /// Takes over the liabilities transcript processing found for the module.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            if (_dtLiabProc == null) return;
            // Confirmation is asked only when liabilities are already listed; answering anything
            // other than Yes leaves the list unchanged.
            if (_dtGrid.Select("", "", DataViewRowState.CurrentRows).Length > 0 &&
                DMIMessageBox.Show(this, "Replace the liabilities shown with the liabilities from transcript processing?", "Import Liabilities",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            foreach (DataRow r in _dtGrid.Select("", "", DataViewRowState.CurrentRows)) r.Delete();
            // Imported rows come from every liability of the module, ordered by date, regardless
            // of penalty or calculation.
            foreach (DataRow r in _dtLiabProc.Select("ModNo=" + _modNo, "LiabDT"))
            {
                dsProc.LiabilityRow l = (dsProc.LiabilityRow)r;
                _dtGrid.Rows.Add(DataUtil.IntDateToDateTime(l.LiabDT), l.LiabAMT);
            }
            FormatGrid();
            UpdateTotals();
            DataChanged = true;
        }
        #endregion

        #region Save and close
        /// <summary>
        /// Writes the list into the liability table: rows are matched by date, so an unchanged
        /// liability keeps its row; designations of a liability no longer listed are deleted.
        /// </summary>
        private void WriteBack()
        {
            string key = "ModNo=" + _modNo + " and PenNo=" + _penaltyNo + " and CalcNo=" + _calcNo;
            // Maps each liability date to its summed amount, so two grid rows on the same date,
            // for example 100 and 50, are saved as one liability of 150.
            System.Collections.Generic.Dictionary<int, double> wanted = new System.Collections.Generic.Dictionary<int, double>();
            foreach (DataRow r in _dtGrid.Select("", "", DataViewRowState.CurrentRows))
            {
                if (r["LiabDate"] == DBNull.Value) continue;
                int d = DataUtil.DateTimeToIntDate(Convert.ToDateTime(r["LiabDate"]));
                // A missing amount is written as zero.
                double amt = r["LiabAmt"] == DBNull.Value ? 0 : Convert.ToDouble(r["LiabAmt"]);
                wanted[d] = wanted.ContainsKey(d) ? wanted[d] + amt : amt;
            }
            foreach (DataRow r in _dtFTDLiab.Select(key, "", DataViewRowState.CurrentRows))
            {
                dsPenFTD.PenFTDLiabilityRow l = (dsPenFTD.PenFTDLiabilityRow)r;
                // For example, saved dates A (100) and B (200) against a grid with B (250) and C
                // (50): A and its designations are deleted, B is updated to 250, and C is added.
                if (!wanted.ContainsKey(l.LiabDT))
                {
                    // Designations are matched on the liability date through LiabPerEndDT and
                    // deleted before their liability row.
                    if (_dtFTDDesg != null)
                        foreach (DataRow dg in _dtFTDDesg.Select(key + " and LiabPerEndDT=" + l.LiabDT, "", DataViewRowState.CurrentRows))
                            dg.Delete();
                    l.Delete();
                }
                else
                {
                    if (!DataUtil.CompareDoubles(l.LiabAMT, wanted[l.LiabDT])) l.LiabAMT = wanted[l.LiabDT];
                    // Removing the matched date leaves only dates without a saved row, and the
                    // loop below adds those as new liabilities.
                    wanted.Remove(l.LiabDT);
                }
            }
            foreach (System.Collections.Generic.KeyValuePair<int, double> w in wanted)
                _dtFTDLiab.AddPenFTDLiabilityRow(_modNo, _penaltyNo, _calcNo, w.Key, w.Value);
        }

        private void btnRoftSave_Click(object sender, EventArgs e)
        {
            // Nothing is written unless something changed since the last load or save.
            if (!_dataChanged) return;
            WriteBack();
            // Accepting the grid rows after the write-back makes the saved list the new baseline
            // for later deletes.
            _dtGrid.AcceptChanges();
            if (SaveROFT != null) SaveROFT();
            DataChanged = false;
        }

        private void btnRoftCancel_Click(object sender, EventArgs e)
        {
            // Clearing the flag first disables the save button, so a later Validating pass finds
            // nothing to save and does not prompt.
            DataChanged = false;
            Close(null);
        }

        private void FTDRoft_Validating(object sender, CancelEventArgs e)
        {
            // The control under the cursor, as the findOpt handler reports it, is passed to Close
            // so the host gets the control that was clicked.
            Control clickedCtrl = findOpt != null ? findOpt(Cursor.Position) : null;
            // The enabled save button stands for unsaved changes, since DataChanged sets both.
            if (btnRoftSave.Enabled)
            {
                DialogResult result = DMIMessageBox.Show(this, "Save changes?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    btnRoftSave_Click(null, null);
                    Close(clickedCtrl);
                    return;
                }
                if (result == DialogResult.No)
                {
                    DataChanged = false;
                    Close(clickedCtrl);
                    return;
                }
                // Cancel keeps the control open: the host is told through CancelExit, validation
                // is cancelled and focus comes back here.
                CancelExit(this);
                e.Cancel = true;
                this.Focus();
            }
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            e.Cancel = false;
        }
        #endregion

        #region Controls
        private IContainer components = null;
        private Panel pnlTop;
        private Button btnRoftSave, btnRoftCancel;
        private Label lblHeading, lblPeriod, lblBasePer, lblCredits, lblMonths, lblTotal;
        private FpSpread grdLiab;
        private SheetView grdLiab_Sheet1;
        private Button btnAdd, btnDelete, btnImport;
        private IxdaRix.NumericTextBox txtTaxDue;
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout in code; the buttons and labels come from the FTDGeneral helpers, and
        /// each button is created with its click handler already attached.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.pnlTop = new Panel();
            this.pnlTop.Dock = DockStyle.Top;
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new Size(846, 30);
            this.btnRoftSave = FTDGeneral.NewButton("btnRoftSave", "S", 1, 3, 27, new EventHandler(this.btnRoftSave_Click));
            this.btnRoftCancel = FTDGeneral.NewButton("btnRoftCancel", "X", 30, 3, 27, new EventHandler(this.btnRoftCancel_Click));
            this.lblHeading = FTDGeneral.NewLabel("lblHeading", "Record of Federal Tax Liability", 62, 9);
            this.lblHeading.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
            this.lblPeriod = FTDGeneral.NewLabel("lblPeriod", "Period Ending:", 300, 9);
            this.lblBasePer = FTDGeneral.NewLabel("lblBasePer", "Base Period:", 480, 9);
            this.pnlTop.Controls.AddRange(new Control[] { this.btnRoftSave, this.btnRoftCancel, this.lblHeading, this.lblPeriod, this.lblBasePer });

            this.grdLiab = new FpSpread();
            this.grdLiab_Sheet1 = new SheetView();
            ((ISupportInitialize)this.grdLiab).BeginInit();
            ((ISupportInitialize)this.grdLiab_Sheet1).BeginInit();
            this.grdLiab.Name = "grdLiab";
            this.grdLiab.Location = new Point(8, 40);
            this.grdLiab.Size = new Size(270, 300);
            this.grdLiab.Sheets.AddRange(new SheetView[] { this.grdLiab_Sheet1 });
            this.grdLiab.Change += new ChangeEventHandler(this.grdLiab_Change);
            this.grdLiab_Sheet1.RowCount = 0;
            ((ISupportInitialize)this.grdLiab).EndInit();
            ((ISupportInitialize)this.grdLiab_Sheet1).EndInit();
            this.btnAdd = FTDGeneral.NewButton("btnAdd", "Add", 8, 346, 70, new EventHandler(this.btnAdd_Click));
            this.btnDelete = FTDGeneral.NewButton("btnDelete", "Delete", 84, 346, 70, new EventHandler(this.btnDelete_Click));
            this.btnImport = FTDGeneral.NewButton("btnImport", "Import", 160, 346, 70, new EventHandler(this.btnImport_Click));
            this.txtTaxDue = new IxdaRix.NumericTextBox();
            this.txtTaxDue.Name = "txtTaxDue";
            this.txtTaxDue.Location = new Point(400, 40);
            this.txtTaxDue.Size = new Size(120, 20);
            this.txtTaxDue.TextChanged += new EventHandler(this.txtTaxDue_TextChanged);
            this.lblCredits = FTDGeneral.NewLabel("lblCredits", "Credits Available:", 300, 70);
            this.lblMonths = FTDGeneral.NewLabel("lblMonths", "", 300, 95);
            this.lblTotal = FTDGeneral.NewLabel("lblTotal", "", 300, 120);

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Gainsboro;
            this.Controls.AddRange(new Control[] { this.grdLiab, this.btnAdd, this.btnDelete, this.btnImport,
                FTDGeneral.NewLabel("lblTaxDue", "Net Tax Due", 300, 43), this.txtTaxDue, this.lblCredits, this.lblMonths, this.lblTotal });
            this.Controls.Add(this.pnlTop);
            this.Name = "FTDRoft";
            this.Size = new Size(846, 430);
            this.Validating += new CancelEventHandler(this.FTDRoft_Validating);
            this.ResumeLayout(false);
        }
    }
}
