/*
 * Shows a filtered copy of the netting table. Setting Modules, or calling RefreshModes, keeps the
 * rows of SelJur whose ModNo is in SelectedModules and passes that copy to the parent's
 * GetCalcData handler to be filled. The result is bound, and FormatModGrid then reapplies the
 * shared widths, the number formats and the totals footer. LoadControl must come first, because
 * FormatModGrid returns early without _IC. Set SelectedModules and SelJur before Modules, since
 * the setter refreshes only when the table has rows and a selection exists. SortGrid is called by
 * the list without netting, so both lists keep one order.
 */
using SystemSizingControl;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;
using FarPoint.Win.Spread.CellType;

namespace InterestNet
{
    /// <summary>
    /// Read-only list of the selected modules with their results after netting. It shows the same
    /// columns as the list without netting, in the bottom panel of the multi-module screen; column
    /// widths and sorting follow that list.
    /// </summary>
    public class SelectedModulesNettingCtrl : UserControl
    {
        public SelectedModulesNettingCtrl()
        {
            InitializeComponent();
            ButtonIconsizer.SetFontSize(this);
            // Replaces the default renderers so headers and the corner draw flat, without visual
            // styles.
            GridMods.InterfaceRenderer = null;
            GridMods.FocusRenderer = new FarPoint.Win.Spread.DefaultFocusIndicatorRenderer();
            GridMods.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new FarPoint.Win.Spread.CellType.ColumnHeaderRenderer();
            GridMods.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;
            GridMods.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new FarPoint.Win.Spread.CellType.CornerRenderer();
            // The area below the last row is painted white so it blends with the grid background.
            GridMods_Sheet1.GrayAreaBackColor = Color.White;
            // Binding keeps the designer's columns, headings and cell types.
            GridMods_Sheet1.DataAutoSizeColumns = false;
            GridMods_Sheet1.DataAutoCellTypes = false;
            GridMods_Sheet1.DataAutoHeadings = false;
        }

        // Some Events/Delegates for interacting with the parent form
        public delegate TypedDataSets.MultiModuleData.ModulesNettingDataTable GetCalcDataDlgt(TypedDataSets.MultiModuleData.ModulesNettingDataTable dt);
        /// <summary>
        /// Receives the summed width of the visible data columns, rounded to an int by
        /// FormatModGrid.
        /// </summary>
        public delegate void PositionNettingBenDlgt(int netbenPos);
        public event GetCalcDataDlgt GetCalcData;
        public event PositionNettingBenDlgt positionNettingBen;

        /// <summary>
        /// Column positions match the heads array in InitializeComponent; for example, tin = 3 is
        /// "TIN" and NetDueR = 12 is "Net Due/(Refund)".
        /// </summary>
        private const int vw = 1;
        private const int jur = 2;
        private const int tin = 3;
        private const int typ = 4;
        private const int prd = 5;
        private const int des = 6;
        private const int stt = 7;
        private const int gtt = 8;
        private const int DefInt = 9;
        private const int OvrInt = 10;
        private const int Pric = 11;
        private const int NetDueR = 12;
        /// <summary>
        /// These two exist only when the sheet has more than 14 columns; the designer sets 15.
        /// </summary>
        private const int iperiod = 13;
        private const int ttSort = 14;

        private IntNetCtrls _IC;
        private TypedDataSets.MultiModuleData.ModulesNettingDataTable _net;
        private List<int> selectedModes;
        /// <summary>
        /// Jurisdiction filter used by SetDisplayMods; null is treated as an empty string.
        /// </summary>
        private string _selJur;
        /// <summary>
        /// Footer totals that FormatModGrid writes; they are not computed here.
        /// </summary>
        private double _defint, _ovrInt, _princ, _netDue;
        private double _panelRatio = 0.5d;

        /// <summary>
        /// Must be called before any refresh, because formatting reads widths through _IC.
        /// </summary>
        public void LoadControl(IntNetCtrls IC)
        {
            // Only stores the reference; no grid work happens until a refresh.
            _IC = IC;
        }

        public List<int> SelectedModules
        {
            get { return selectedModes; }
            set { selectedModes = value; }
        }

        public string SelJur
        {
            get { return _selJur; }
            set { _selJur = value; }
        }

        /// <summary>
        /// Share of the middle height the parent gives this list's panel.
        /// </summary>
        public double PanelRatio
        {
            get { return _panelRatio; }
            set { _panelRatio = value; }
        }

        public double TotalDefint
        {
            get { return _defint; }
            set { _defint = value; }
        }

        public double TotalOvrInt
        {
            get { return _ovrInt; }
            set { _ovrInt = value; }
        }

        public double TotalPrinc
        {
            get { return _princ; }
            set { _princ = value; }
        }

        public double TotalNetDue
        {
            get { return _netDue; }
            set { _netDue = value; }
        }

        /// <summary>
        /// This list has no resizable layout of its own; its widths follow the list without
        /// netting, which reports its own resizes.
        /// </summary>
        public bool UseMax
        {
            get { return false; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TypedDataSets.MultiModuleData.ModulesNettingDataTable Modules
        {
            get { return _net; }
            set
            {
                _net = value;
                // Refreshes only when there are rows and a selection; otherwise the grid is
                // unbound but still formatted, so hidden columns stay hidden and the footer stays
                // in place.
                if (_net != null && _net.Rows.Count > 0 && selectedModes != null)
                {
                    RefreshModes();
                }
                else
                {
                    GridMods.DataSource = null;
                    FormatModGrid();
                }
            }
        }

        /// <summary>
        /// Rebinds the grid to the selected modules of the chosen jurisdiction with their netted
        /// results.
        /// </summary>
        public void RefreshModes()
        {
            // Unbinding first means a null table or selection leaves an empty grid rather than
            // stale rows.
            GridMods.DataSource = null;
            if (_net != null && selectedModes != null)
            {
                GridMods.DataSource = SetDisplayMods();
            }
            FormatModGrid();
            GridMods.Refresh();
        }

        private TypedDataSets.MultiModuleData.ModulesNettingDataTable SetDisplayMods()
        {
            TypedDataSets.MultiModuleData.ModulesNettingDataTable dt = new TypedDataSets.MultiModuleData.ModulesNettingDataTable();
            // Single quotes are doubled for the filter expression, so A'B becomes A''B. The sort
            // argument orders rows by IDNo, TTSort, IPeriod, ModDesc and Status, and that order
            // carries into the copy.
            foreach (DataRow zrow in _net.Select("Jurisdiction='" + (_selJur ?? string.Empty).Replace("'", "''") + "'",
                "Jurisdiction, IDNo, TTSort, IPeriod, ModDesc, Status"))
            {
                TypedDataSets.MultiModuleData.ModulesNettingRow row = (TypedDataSets.MultiModuleData.ModulesNettingRow)zrow;
                // Only modules in the selected list are kept, so the same ModNo listed twice is
                // still imported once.
                if (selectedModes.Contains(row.ModNo))
                    dt.ImportRow(row);
            }
            // Marks the imported rows as unchanged before the handler edits them.
            dt.AcceptChanges();
            if (GetCalcData != null)
                dt = GetCalcData(dt);
            return dt;
        }

        /// <summary>
        /// Applies the widths shared with the list without netting and writes the totals footer.
        /// </summary>
        public void FormatModGrid()
        {
            if (_IC == null)
                return;
            // The width object is created on first use and shared with the list without netting,
            // so both grids line up.
            if (_IC.MainFrm.SH.calcWiths == null) _IC.MainFrm.SH.calcWiths = new CalcGridColumnWidths();

            GridMods_Sheet1.Columns[vw].Visible = false;
            GridMods_Sheet1.Columns[jur].Visible = false;
            GridMods_Sheet1.Columns[des].Visible = false;
            GridMods_Sheet1.Columns[stt].Visible = false;
            GridMods_Sheet1.Columns[gtt].Visible = false;
            // Guards against a sheet with fewer columns, where indexing iperiod or ttSort would
            // fail.
            if (GridMods_Sheet1.ColumnCount > ttSort)
            {
                GridMods_Sheet1.Columns[iperiod].Visible = false;
                GridMods_Sheet1.Columns[ttSort].Visible = false;
            }
            GridMods_Sheet1.Columns[tin].Width = _IC.MainFrm.SH.calcWiths.TinWidth;
            GridMods_Sheet1.Columns[typ].Width = _IC.MainFrm.SH.calcWiths.TypeWidth;
            GridMods_Sheet1.Columns[prd].Width = _IC.MainFrm.SH.calcWiths.PrdWidth;
            GridMods_Sheet1.Columns[DefInt].Width = _IC.MainFrm.SH.calcWiths.DefInt;
            GridMods_Sheet1.Columns[OvrInt].Width = _IC.MainFrm.SH.calcWiths.OvrInt;
            GridMods_Sheet1.Columns[Pric].Width = _IC.MainFrm.SH.calcWiths.Pric;
            GridMods_Sheet1.Columns[NetDueR].Width = _IC.MainFrm.SH.calcWiths.NetDueR;

            if (this.positionNettingBen != null)
            {
                // Widths of 80, 90, 70, 100, 100, 100 and 110 sum to 650, which is passed on as
                // 650.
                float ModuleWidth = _IC.MainFrm.SH.calcWiths.TinWidth + _IC.MainFrm.SH.calcWiths.TypeWidth +
                    _IC.MainFrm.SH.calcWiths.PrdWidth + _IC.MainFrm.SH.calcWiths.DefInt + _IC.MainFrm.SH.calcWiths.OvrInt +
                    _IC.MainFrm.SH.calcWiths.Pric + _IC.MainFrm.SH.calcWiths.NetDueR;
                this.positionNettingBen(Convert.ToInt32(ModuleWidth));
            }

            // One number type shared by the amount columns and their footer cells: negatives in
            // red, commas shown, range ±99,999,999,999.99.
            NumberCellType NCTy = new NumberCellType();
            NCTy.NegativeRed = true;
            NCTy.NegativeFormat = FarPoint.Win.Spread.CellType.NegativeFormat.UseRegional;
            NCTy.MaximumValue = 99999999999.99;
            NCTy.MinimumValue = -99999999999.99;
            NCTy.Separator = ",";
            NCTy.ShowSeparator = true;

            // Locks columns 0 through 12; the two hidden sort columns after them are left as they
            // are.
            for (int c = 0; c <= NetDueR; c++)
            {
                GridMods_Sheet1.Columns[c].Locked = true;
            }
            GridMods_Sheet1.Columns[tin].HorizontalAlignment = CellHorizontalAlignment.Left;
            GridMods_Sheet1.Columns[typ].HorizontalAlignment = CellHorizontalAlignment.Left;
            foreach (int c in new int[] { DefInt, OvrInt, Pric, NetDueR })
            {
                GridMods_Sheet1.Columns[c].CellType = NCTy;
                GridMods_Sheet1.Columns[c].HorizontalAlignment = CellHorizontalAlignment.Right;
                GridMods_Sheet1.ColumnFooter.Cells[0, c].CellType = NCTy;
                GridMods_Sheet1.ColumnFooter.Cells[0, c].HorizontalAlignment = CellHorizontalAlignment.Right;
            }

            // The hidden Row20Sizer label supplies the height, so rows scale with the form's font
            // as the label does.
            GridMods_Sheet1.ColumnHeader.Rows[0].Height = Row20Sizer.Height;
            foreach (FarPoint.Win.Spread.Row gridRow in this.GridMods_Sheet1.Rows)
            {
                gridRow.VerticalAlignment = CellVerticalAlignment.Center;
                gridRow.Height = (float)Row20Sizer.Height;
            }

            GridMods_Sheet1.ColumnFooterVisible = true;
            GridMods_Sheet1.ColumnFooter.Rows[0].Height = Row20Sizer.Height;
            GridMods_Sheet1.ColumnFooter.Cells[0, tin].HorizontalAlignment = CellHorizontalAlignment.Right;
            // The trailing spaces keep the right-aligned label off the first amount column.
            GridMods_Sheet1.ColumnFooter.Cells[0, tin].Value = "Totals:    ";
            // The totals are set by the parent's GetCalcData handler before the refresh.
            GridMods_Sheet1.ColumnFooter.Cells[0, DefInt].Value = _defint;
            GridMods_Sheet1.ColumnFooter.Cells[0, OvrInt].Value = _ovrInt;
            GridMods_Sheet1.ColumnFooter.Cells[0, Pric].Value = _princ;
            GridMods_Sheet1.ColumnFooter.Cells[0, NetDueR].Value = _netDue;
            // Joins the TIN, Tax Type and Tax Period footer cells (columns 3 to 5) into one cell
            // for the label.
            GridMods_Sheet1.AddColumnFooterSpanCell(0, tin, 1, 3);
        }

        /// <summary>
        /// Sorts like the list without netting, which calls this so both lists keep one order.
        /// </summary>
        public void SortGrid(int col, bool Asc)
        {
            // The third argument shows the sort indicator on the sorted column; the loop clears it
            // from every other column.
            GridMods_Sheet1.SortRows(col, Asc, true);
            for (int i = 0; i < GridMods_Sheet1.Columns.Count; i++)
            {
                if (i != col) GridMods_Sheet1.Columns[i].SortIndicator = SortIndicator.None;
            }
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblSelMod;
        private System.Windows.Forms.Panel panel3;
        private FarPoint.Win.Spread.FpSpread GridMods;
        private FarPoint.Win.Spread.SheetView GridMods_Sheet1;
        /// <summary>
        /// Hidden label, used only as the source of row and header heights.
        /// </summary>
        private System.Windows.Forms.Label Row20Sizer;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblSelMod = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.GridMods = new FarPoint.Win.Spread.FpSpread();
            this.GridMods_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.Row20Sizer = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridMods)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridMods_Sheet1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblSelMod);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(854, 23);
            this.panel1.TabIndex = 0;
            // 
            // lblSelMod
            // 
            this.lblSelMod.AutoSize = true;
            this.lblSelMod.Location = new System.Drawing.Point(13, 6);
            this.lblSelMod.Name = "lblSelMod";
            this.lblSelMod.Size = new System.Drawing.Size(200, 13);
            this.lblSelMod.TabIndex = 0;
            this.lblSelMod.Text = "Selected Modules with Netting";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.GridMods);
            this.panel3.Controls.Add(this.Row20Sizer);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 23);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(854, 144);
            this.panel3.TabIndex = 1;
            // 
            // GridMods
            // 
            this.GridMods.AutoClipboard = false;
            this.GridMods.BackColor = System.Drawing.Color.White;
            this.GridMods.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridMods.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.GridMods.Location = new System.Drawing.Point(0, 0);
            this.GridMods.Name = "GridMods";
            this.GridMods.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] { this.GridMods_Sheet1 });
            this.GridMods.Size = new System.Drawing.Size(854, 144);
            this.GridMods.TabIndex = 0;
            // 
            // GridMods_Sheet1
            // 
            this.GridMods_Sheet1.Reset();
            this.GridMods_Sheet1.SheetName = "Sheet1";
            this.GridMods_Sheet1.ColumnCount = 15;
            this.GridMods_Sheet1.RowCount = 0;
            string[] heads = { "ModNo", "Sel", "Jurisdiction", "TIN", "Tax Type", "Tax Period", "Additional Description", "Status",
                "GATT/LCU", "Deficiency Interest", "Overpayment Interest", "Principal", "Net Due/(Refund)", "IPeriod", "TTSort" };
            for (int c = 0; c < heads.Length; c++)
            {
                this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, c).Value = heads[c];
                this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, c).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
                this.GridMods_Sheet1.Columns.Get(c).Label = heads[c];
            }
            this.GridMods_Sheet1.Columns.Get(0).Visible = false;
            this.GridMods_Sheet1.OperationMode = FarPoint.Win.Spread.OperationMode.RowMode;
            this.GridMods_Sheet1.RowHeader.Visible = false;
            // 
            // Row20Sizer
            // 
            this.Row20Sizer.Location = new System.Drawing.Point(232, 116);
            this.Row20Sizer.Name = "Row20Sizer";
            this.Row20Sizer.Size = new System.Drawing.Size(100, 18);
            this.Row20Sizer.TabIndex = 10;
            this.Row20Sizer.Text = "label1";
            this.Row20Sizer.Visible = false;
            // 
            // SelectedModulesNettingCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.Name = "SelectedModulesNettingCtrl";
            this.Size = new System.Drawing.Size(854, 167);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridMods)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridMods_Sheet1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
