/*
 * Shows the selected modules for one jurisdiction, outside netting, in a read-only FarPoint Spread
 * grid, with a totals footer and buttons to clear some or all of them. Data flows from the full
 * Modules table through SetDisplayMods, which filters by SelJur and by the SelectedModules list
 * and then hands the copy to the GetCalcData event for amounts. The result is bound and styled by
 * FormatModGrid. LoadControl and SelectedModules must be set before Modules, because the Modules
 * setter refreshes immediately and dereferences both. Column sorts and column widths are mirrored
 * into the sibling control reached through _IC.SelectedModulesNetting.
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
    /// Support for Multi-Module Offsetting
    /// </summary>
    public class SelectedModulesNoNetCtrl : UserControl
    {
        /// <summary>
        /// Sets up the grid's look and binding rules; the data and formatting only arrive later
        /// through the Modules setter or RefreshModes.
        /// </summary>
        public SelectedModulesNoNetCtrl()
        {
            InitializeComponent();
            ButtonIconsizer.SetFontSize(this);
            // Replaces the default header, corner, focus and scroll bar renderers and turns visual
            // styles off on the column header.
            GridMods.InterfaceRenderer = null;
            GridMods.FocusRenderer = new FarPoint.Win.Spread.DefaultFocusIndicatorRenderer();
            GridMods.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new FarPoint.Win.Spread.CellType.ColumnHeaderRenderer();
            GridMods.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;
            GridMods.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new FarPoint.Win.Spread.CellType.CornerRenderer();
            ((FarPoint.Win.Spread.FpScrollBar)GridMods.HorizontalScrollBar).Renderer = null;
            ((FarPoint.Win.Spread.FpScrollBar)GridMods.VerticalScrollBar).Renderer = null;
            GridMods_Sheet1.GrayAreaBackColor = Color.White;
            GridMods_Sheet1.SelectionStyle = SelectionStyles.SelectionRenderer;
            // Turns off automatic sizing, cell types and headings on binding, so the widths,
            // number cells and header captions set here and in FormatModGrid survive each rebind.
            GridMods_Sheet1.DataAutoSizeColumns = false;
            GridMods_Sheet1.DataAutoCellTypes = false;
            GridMods_Sheet1.DataAutoHeadings = false;
            // Clear Module stays disabled until GridMods_SelectionChanged finds at least one
            // selected row.
            btnClearMods.Enabled = false;
            GridMods.TextTipPolicy = TextTipPolicy.Fixed;
        }

        /// <summary>
        /// Load up the base data...
        /// </summary>
        /// <param name="IC">A top level grid</param>
        public void LoadControl(IntNetCtrls IC)
        {
            // FormatModGrid, the click handlers and the width handler all dereference _IC, so this
            // must run before Modules is assigned or any refresh happens.
            _IC = IC;
        }
        /// <summary>
        /// Refresh the data...
        /// </summary>
        /// <param name="preNetting">A total pre-net for display</param>
        public void RefreshModes(double preNetting)
        {
            // The grid is rebuilt first; the pre-net text box is then filled on its own.
            RefreshModes();
            // A value that CompareDoubles treats as zero shows a dash line in black instead of a
            // number.
            if (!DataUtil.CompareDoubles(preNetting, 0)) FormatAmountsInTextBox(txtTotalPreNet, preNetting);
            else {
                txtTotalPreNet.Text = "--------------------";
                txtTotalPreNet.ForeColor = Color.Black;
            }
        }
        /// <summary>
        /// Writes an amount with thousands separators and two decimals, wrapping negatives in
        /// parentheses; the argument is cast to TextBox, so any other type throws.
        /// </summary>
        private void FormatAmountsInTextBox(object oTextBox, double value)
        {
            TextBox tb = (TextBox)oTextBox;
            double absValue = Math.Abs(value);
            // Example: -1234.5 gives absValue 1234.5, formatted "1,234.50", then shown as
            // "(1,234.50)" in red; 0.4 gives "0.40".
            string sValue = absValue.ToString("#,###,###,##0.00");

            if (value < 0) tb.Text = "(" + sValue + ")";
            else tb.Text = sValue;

            if (value < 0) tb.ForeColor = Color.Red;
            else tb.ForeColor = Color.Black;
            // Any amount ending in ".00" is forced to black, so -5 is shown as "(5.00)" in black,
            // not red.
            if ((sValue.Substring(sValue.Length - 3)) == ".00")
                tb.ForeColor = Color.Black;

        }
        /// <summary>
        /// Refresh the screen represenation to display the current data set...
        /// </summary>
        public void RefreshModes()
        {
            // The binding is cleared before the freshly built table is assigned, so the grid binds
            // to the new table's rows.
            GridMods.DataSource = null;
            GridMods.DataSource = SetDisplayMods();
            // Formatting runs after binding so the row-height loop in FormatModGrid covers the
            // newly bound rows.
            FormatModGrid();
            SetRowBackColor();
            // Clear All is enabled only when the filtered grid has at least one row.
            if (GridMods.ActiveSheet.Rows.Count > 0) btnClearAll.Enabled = true;
            else btnClearAll.Enabled = false;
            GridMods.Refresh();
        }

        private void SetRowBackColor()
        {
            foreach (FarPoint.Win.Spread.Row gridRow in this.GridMods.ActiveSheet.Rows)
            {
                gridRow.BackColor = Color.White;
            }

        }

        /// <summary>
        /// Format the Gridview appearance..
        /// </summary>
        public void FormatModGrid()
        {
            // The width store lives on the shared main form object, so widths the user drags here
            // are also used by the netting grid and survive rebuilds; it is created on first use.
            if (_IC.MainFrm.SH.calcWiths == null) _IC.MainFrm.SH.calcWiths = new CalcGridColumnWidths();

            // These local column indices shadow the class constants with the same values and must
            // match the column order of the bound ModulesNoNet table.
            const int Mod = 0;
            const int vw = 1;
            const int jur = 2;
            const int tin = 3;
            const int typ = 4;
            const int prd = 5;
            const int des = 6;
            const int stt = 7;
            const int gtt = 8;
            const int DefInt = 9;
            const int OvrInt = 10;
            const int Pric = 11;
            const int NetDueR = 12;
            const int iperiod = 13;
            const int ttSort = 14;

            // The Sel and Jurisdiction columns get zero width and are hidden, along with the
            // IPeriod and TTSort columns, which exist only for ordering.
            GridMods_Sheet1.Columns[vw].Width = 0;
            GridMods_Sheet1.Columns[jur].Width = 0;
            GridMods_Sheet1.Columns[vw].Visible = false;
            GridMods_Sheet1.Columns[jur].Visible = false;
            GridMods_Sheet1.Columns[iperiod].Visible = false;
            GridMods_Sheet1.Columns[ttSort].Visible = false;
            GridMods_Sheet1.Columns[tin].Width = _IC.MainFrm.SH.calcWiths.TinWidth;
            GridMods_Sheet1.Columns[typ].Width = _IC.MainFrm.SH.calcWiths.TypeWidth;
            GridMods_Sheet1.Columns[prd].Width = _IC.MainFrm.SH.calcWiths.PrdWidth;
            GridMods_Sheet1.Columns[des].Width = _IC.MainFrm.SH.calcWiths.DescWidth;
            GridMods_Sheet1.Columns[stt].Width = _IC.MainFrm.SH.calcWiths.SttWidth;
            GridMods_Sheet1.Columns[gtt].Width = _IC.MainFrm.SH.calcWiths.GttWidth;
            GridMods_Sheet1.Columns[DefInt].Width = _IC.MainFrm.SH.calcWiths.DefInt;
            GridMods_Sheet1.Columns[OvrInt].Width = _IC.MainFrm.SH.calcWiths.OvrInt;
            GridMods_Sheet1.Columns[Pric].Width = _IC.MainFrm.SH.calcWiths.Pric;
            GridMods_Sheet1.Columns[NetDueR].Width = _IC.MainFrm.SH.calcWiths.NetDueR;

            // Tells the parent where to place the netting benefit display: the summed width of the
            // visible TIN, type, period and four amount columns. Description, status and GATT
            // widths are left out because those columns are hidden below.
            if (this.positionNettingBen != null)
            {
                float ModuleWidth = _IC.MainFrm.SH.calcWiths.TinWidth + _IC.MainFrm.SH.calcWiths.TypeWidth +
                    _IC.MainFrm.SH.calcWiths.PrdWidth + _IC.MainFrm.SH.calcWiths.DefInt + _IC.MainFrm.SH.calcWiths.OvrInt +
                    _IC.MainFrm.SH.calcWiths.Pric + _IC.MainFrm.SH.calcWiths.NetDueR;

                // Example: widths 100, 105, 77, 90, 90, 90, 116 sum to 668, which is the value
                // passed.
                this.positionNettingBen(Convert.ToInt32(ModuleWidth));
            }

            GridMods_Sheet1.Columns[typ].HorizontalAlignment = CellHorizontalAlignment.Left;
            GridMods_Sheet1.Columns[DefInt].HorizontalAlignment = CellHorizontalAlignment.Right;
            GridMods_Sheet1.Columns[OvrInt].HorizontalAlignment = CellHorizontalAlignment.Right;
            GridMods_Sheet1.Columns[Pric].HorizontalAlignment = CellHorizontalAlignment.Right;
            GridMods_Sheet1.Columns[NetDueR].HorizontalAlignment = CellHorizontalAlignment.Right;

            // Every shown column is locked, so the grid allows selection but no editing.
            GridMods_Sheet1.Columns[vw].Locked = true;
            GridMods_Sheet1.Columns[jur].Locked = true;
            GridMods_Sheet1.Columns[tin].Locked = true;
            GridMods_Sheet1.Columns[typ].Locked = true;
            GridMods_Sheet1.Columns[prd].Locked = true;
            GridMods_Sheet1.Columns[des].Locked = true;
            GridMods_Sheet1.Columns[stt].Locked = true;
            GridMods_Sheet1.Columns[gtt].Locked = true;
            GridMods_Sheet1.Columns[DefInt].Locked = true;
            GridMods_Sheet1.Columns[OvrInt].Locked = true;
            GridMods_Sheet1.Columns[Pric].Locked = true;
            GridMods_Sheet1.Columns[NetDueR].Locked = true;

            GridMods_Sheet1.Columns[jur].HorizontalAlignment = CellHorizontalAlignment.Left;
            GridMods_Sheet1.Columns[tin].HorizontalAlignment = CellHorizontalAlignment.Left;
            GridMods_Sheet1.Columns[typ].HorizontalAlignment = CellHorizontalAlignment.Left;

            GridMods_Sheet1.Columns[des].Visible = false;
            GridMods_Sheet1.Columns[stt].Visible = false;
            GridMods_Sheet1.Columns[gtt].Visible = false;

            // One number cell type is shared by the four amount columns and their footer cells:
            // separators shown, negatives in red per regional format, values limited to
            // ±99,999,999,999.99.
            FarPoint.Win.Spread.CellType.NumberCellType NCTy = new NumberCellType();
            NCTy.NegativeRed = true;
            NCTy.NegativeFormat = FarPoint.Win.Spread.CellType.NegativeFormat.UseRegional;
            NCTy.MaximumValue = 99999999999.99;
            NCTy.MinimumValue = -99999999999.99;
            NCTy.Separator = ",";
            NCTy.ShowSeparator = true;

            GridMods_Sheet1.Columns[DefInt].CellType = NCTy;
            GridMods_Sheet1.Columns[OvrInt].CellType = NCTy;
            GridMods_Sheet1.Columns[Pric].CellType = NCTy;
            GridMods_Sheet1.Columns[NetDueR].CellType = NCTy;

            // Header, body and footer rows take their height from the hidden Row20Sizer label, so
            // row height follows that label's scaled size.
            GridMods_Sheet1.ColumnHeader.Rows[0].Height = Row20Sizer.Height;
            foreach (FarPoint.Win.Spread.Row gridRow in this.GridMods_Sheet1.Rows)
            {
                gridRow.VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
                GridMods_Sheet1.Rows[gridRow.Index].Height = (float)Row20Sizer.Height;
            }
            
            GridMods_Sheet1.ColumnFooter.Rows[0].Height = Row20Sizer.Height;
            GridMods_Sheet1.ColumnFooterVisible = true;
            GridMods_Sheet1.ColumnFooter.Rows[0].VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            GridMods_Sheet1.ColumnFooter.Cells[0, DefInt].CellType = NCTy;
            GridMods_Sheet1.ColumnFooter.Cells[0, OvrInt].CellType = NCTy;
            GridMods_Sheet1.ColumnFooter.Cells[0, Pric].CellType = NCTy;
            GridMods_Sheet1.ColumnFooter.Cells[0, NetDueR].CellType = NCTy;
            GridMods_Sheet1.ColumnFooter.Cells[0, tin].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Right;
            GridMods_Sheet1.ColumnFooter.Cells[0, DefInt].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Right;
            GridMods_Sheet1.ColumnFooter.Cells[0, OvrInt].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Right;
            GridMods_Sheet1.ColumnFooter.Cells[0, Pric].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Right;
            GridMods_Sheet1.ColumnFooter.Cells[0, NetDueR].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Right;
            // The footer shows whatever Total* values the parent last set; these fields are not
            // recomputed from the rows here.
            GridMods_Sheet1.ColumnFooter.Cells[0, tin].Value = "Totals:    ";
            GridMods_Sheet1.ColumnFooter.Cells[0, DefInt].Value = _defint;
            GridMods_Sheet1.ColumnFooter.Cells[0, OvrInt].Value = _ovrInt;
            GridMods_Sheet1.ColumnFooter.Cells[0, Pric].Value = _princ;
            GridMods_Sheet1.ColumnFooter.Cells[0, NetDueR].Value = _netDue;
            // The footer cell at the TIN column spans three columns (TIN, type and period), so the
            // "Totals:" caption has room.
            GridMods_Sheet1.AddColumnFooterSpanCell(0, tin, 1, 3);
        }

        /// <summary>
        /// Removes the ModNos of the selected rows from the shared selectedModes list in place. It
        /// then raises clearResults and UpdateMods and rebuilds the grid from the reduced list.
        /// Both events are raised directly, so handlers must be attached.
        /// </summary>
        private void btnClearMods_Click(object sender, EventArgs e)
        {
            foreach (int i in removeMods)
            {
                if (selectedModes.Contains(i)) selectedModes.Remove(i);
            }

            this.clearResults();
            this.UpdateMods(selectedModes);
            this.RefreshModes();
            btnClearMods.Enabled = false;
            GridMods.ActiveSheet.ClearSelection();
            GridMods.Focus();
            
        }

        /// <summary>
        /// Sort the grid...
        /// </summary>
        public void SortGrid(int col, bool Asc)
        {
            // The third argument shows the sort indicator on the sorted column; the loop clears
            // the indicators on all other columns, so only one column ever shows one.
            GridMods_Sheet1.SortRows(col, Asc, true);
            for (int i = 0; i < GridMods_Sheet1.Columns.Count; i++)
            {
                if (i != col) GridMods_Sheet1.Columns[i].SortIndicator = SortIndicator.None;
            }
        }
        /// <summary>
        /// Direction for the next header click; it flips after each sort.
        /// </summary>
        bool sort_asc = true;

        private void GridMods_CellClick(object sender, CellClickEventArgs e)
        {
            if (e.ColumnHeader)
            {
                // A column without an indicator is not the current sort column, so it always
                // starts ascending. Example: click Tax Type gives ascending, click it again gives
                // descending, then click Principal gives ascending.
                if (GridMods_Sheet1.Columns[e.Column].SortIndicator == SortIndicator.None) sort_asc = true;
                SortGrid(e.Column, sort_asc);

                // The netting grid is sorted by the same column index and direction, so both lists
                // keep the same order; this relies on both grids sharing the column layout.
                _IC.SelectedModulesNetting.SortGrid(e.Column, sort_asc);
                
                if (sort_asc)
                {
                    sort_asc = false;
                }
                else sort_asc = true;
            }
        }

        private void btnClearAll_Click(object sender, EventArgs e)
        {
            // Empties the shared list in place, so the parent holding the same list instance sees
            // no modules selected.
            selectedModes.Clear(); 
            this.clearResults();
            this.UpdateMods(selectedModes);
            this.RefreshModes();
            btnClearMods.Enabled = false;
            btnClearAll.Enabled = false;
            GridMods.Focus();
        }

        /// <summary>
        /// ModNo values of the currently selected rows, rebuilt on every selection change and
        /// consumed by the Clear Module button.
        /// </summary>
        private List<int> removeMods = new List<int>();
        private void GridMods_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FarPoint.Win.Spread.Model.CellRange[] cRanges = GridMods.ActiveSheet.GetSelections();

            removeMods.Clear();
            foreach (FarPoint.Win.Spread.Model.CellRange cRange in cRanges)
            {
                for (int i = 0; i < cRange.RowCount; i++)
                {
                    // Column 0 holds the hidden ModNo and must contain a boxed int for the cast.
                    // Rows that appear in several overlapping ranges are added only once.
                    if (!removeMods.Contains((int)GridMods.ActiveSheet.Cells[cRange.Row + i, 0].Value))
                        removeMods.Add((int)GridMods.ActiveSheet.Cells[cRange.Row + i, 0].Value);
                }
            }
            if (removeMods.Count > 0)
            {
                btnClearMods.Enabled = true;
                // The module view is switched to the first selected ModNo only when that view is
                // already shown in the parent's bottom panel, so selection alone never opens it.
                if (this.editModule != null && _IC.ModuleView != null && _IC.ParentMultiModule.pnlMidBottom.Contains(_IC.ModuleView))
                {
                    _viewMod = removeMods[0];
                    this.editModule(_viewMod);
                }

            }
            else btnClearMods.Enabled = false;

        }

        private void GridMods_ColumnWidthChanging(object sender, FarPoint.Win.Spread.ColumnWidthChangingEventArgs e)
        {

        }

        /// <summary>
        /// Saves user-dragged widths of columns 3 to 12 into the shared width store; other columns
        /// are ignored. Only each extent's first column is read.
        /// </summary>
        private void GridMods_ColumnWidthChanged(object sender, FarPoint.Win.Spread.ColumnWidthChangedEventArgs e)
        {
            for (int i = 0; i < e.ColumnList.Count; i++)
            {
                FarPoint.Win.Spread.ColumnWidthChangeExtents colExt = (FarPoint.Win.Spread.ColumnWidthChangeExtents)e.ColumnList[i];

                if (3 == colExt.FirstColumn)
                    _IC.MainFrm.SH.calcWiths.TinWidth = GridMods_Sheet1.Columns[colExt.FirstColumn].Width;
                if (4 == colExt.FirstColumn)
                    _IC.MainFrm.SH.calcWiths.TypeWidth = GridMods_Sheet1.Columns[colExt.FirstColumn].Width;
                if (5 == colExt.FirstColumn)
                    _IC.MainFrm.SH.calcWiths.PrdWidth = GridMods_Sheet1.Columns[colExt.FirstColumn].Width;
                if (6 == colExt.FirstColumn)
                    _IC.MainFrm.SH.calcWiths.DescWidth = GridMods_Sheet1.Columns[colExt.FirstColumn].Width;
                if (7 == colExt.FirstColumn)
                    _IC.MainFrm.SH.calcWiths.SttWidth = GridMods_Sheet1.Columns[colExt.FirstColumn].Width;
                if (8 == colExt.FirstColumn)
                    _IC.MainFrm.SH.calcWiths.GttWidth = GridMods_Sheet1.Columns[colExt.FirstColumn].Width;
                if (9 == colExt.FirstColumn)
                    _IC.MainFrm.SH.calcWiths.DefInt = GridMods_Sheet1.Columns[colExt.FirstColumn].Width;
                if (10 == colExt.FirstColumn)
                    _IC.MainFrm.SH.calcWiths.OvrInt = GridMods_Sheet1.Columns[colExt.FirstColumn].Width;
                if (11 == colExt.FirstColumn)
                    _IC.MainFrm.SH.calcWiths.Pric = GridMods_Sheet1.Columns[colExt.FirstColumn].Width;
                if (12 == colExt.FirstColumn)
                    _IC.MainFrm.SH.calcWiths.NetDueR = GridMods_Sheet1.Columns[colExt.FirstColumn].Width;
            }

            // Reformats the netting grid so it picks up the widths just saved.
            _IC.SelectedModulesNetting.FormatModGrid();

            // Set after any user resize and exposed through UseMax; nothing here sets it back to
            // false.
            _useMax = true;
        }
        private void GridMods_CellDoubleClick(object sender, CellClickEventArgs e)
        {
            // Opens the settings of the module under the double-clicked row, read from hidden
            // column 0; the row-count check avoids reading a cell when the grid is empty.
            if (this.editModule != null && GridMods_Sheet1.RowCount>0)
            {
                _viewMod = (int)GridMods_Sheet1.Cells[e.Row, 0].Value;
                this.editModule(_viewMod);
            }
        }

        /// <summary>
        /// The caller's list itself is kept, not a copy, so the clear handlers modify the parent's
        /// list directly; it must be set before any refresh, since SetDisplayMods calls Contains on
        /// it.
        /// </summary>
        private List<int> selectedModes;
        public List<int> SelectedModules
        {
            get { return selectedModes; }
            set { selectedModes = value; }
        }
        /// <summary>
        /// Jurisdiction used to filter the grid; null is treated as an empty string in
        /// SetDisplayMods.
        /// </summary>
        private string _selJur;

        public string SelJur
        {
            get { return _selJur; }
            set { _selJur = value; }
        }

        /// <summary>
        /// Class-level copies of the column indices; FormatModGrid uses its own local copies and
        /// the width handler uses literals, so all three must change together.
        /// </summary>
        private const int Mod = 0;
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
        private const int iperiod = 13;
        private const int ttSort = 14;

        // Some Events/Delegates for interacting with the parent form
        public delegate void SelectedModes(List<int> selectedModules);
        /// <summary>
        /// Callbacks to the parent form: results clearing, opening a module, filling calculated
        /// amounts, and positioning the netting benefit display.
        /// </summary>
        public delegate void ClearResultsDlgt();
        public delegate void EditModuleDlgt(int ModNo);
        public delegate TypedDataSets.MultiModuleData.ModulesNoNetDataTable GetCalcDataDlgt(TypedDataSets.MultiModuleData.ModulesNoNetDataTable dt);
        public delegate void PositionNettingBenDlgt(int netbenPos);
        public event SelectedModes UpdateMods;
        public event GetCalcDataDlgt GetCalcData;
        public event ClearResultsDlgt clearResults;
        public event EditModuleDlgt editModule;
        public event PositionNettingBenDlgt positionNettingBen;

        /// <summary>
        /// The full module table across all jurisdictions; the grid is bound to a filtered copy,
        /// never to this table.
        /// </summary>
        private TypedDataSets.MultiModuleData.ModulesNoNetDataTable _NoNet;

        /// <summary>
        /// Link to Form Data...
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TypedDataSets.MultiModuleData.ModulesNoNetDataTable Modules
        {
            get { return _NoNet; }
            // A non-empty table triggers a full refresh. Null or empty unbinds the grid and
            // formats it with empty totals, and an empty table is also cleared with its changes
            // accepted.
            set
            {
                _NoNet = value;
                if (_NoNet != null && _NoNet.Rows.Count > 0)
                {
                    RefreshModes();
                }
                else
                {
                    GridMods.DataSource = null;
                    FormatModGrid();
                    if(_NoNet != null)
                    {
                        _NoNet.Rows.Clear();
                        _NoNet.AcceptChanges();
                    }
                }
            }
        }
        private bool _useMax;
        /// <summary>
        /// Call to back fill data set with defints
        /// </summary>
        private TypedDataSets.MultiModuleData.ModulesNoNetDataTable SetDisplayMods()
        {

            // A new table with the same schema, so rows from the full table can be imported into
            // it.
            TypedDataSets.MultiModuleData.ModulesNoNetDataTable dt = new TypedDataSets.MultiModuleData.ModulesNoNetDataTable();

            TypedDataSets.MultiModuleData.ModulesNoNetRow row;
            // Single quotes are doubled to escape them in the DataTable filter expression, e.g.
            // O'Brien becomes 'O''Brien'. The sort string fixes the row order shown.
            foreach (DataRow zrow in _NoNet.Select("Jurisdiction='" + (_selJur ?? string.Empty).Replace("'", "''") + "'",
                "Jurisdiction, IDNo, TTSort, IPeriod, ModDesc, Status"))
            {
                row = (TypedDataSets.MultiModuleData.ModulesNoNetRow)zrow;
                // Only rows whose ModNo is in the selected list are copied; ImportRow keeps the
                // row's values and row state.
                if (selectedModes.Contains(row.ModNo))
                    dt.ImportRow(row);
            }

            // Marks every imported row unchanged before the parent's calculation sees the table.
            dt.AcceptChanges();

            // The parent fills in the calculated amounts; the table it returns, which may be a
            // different instance, is what gets bound. A handler must be attached.
            dt = this.GetCalcData(dt);

            return dt;
        }

        /// <summary>
        /// Footer totals, set by the parent through the Total* properties before a refresh.
        /// </summary>
        private double _defint;

        public double TotalDefint
        {
            get { return _defint; }
            set { _defint = value; }
        }
        private double _ovrInt;

        public double TotalOvrInt
        {
            get { return _ovrInt; }
            set { _ovrInt = value; }
        }
        private double _princ;

        public double TotalPrinc
        {
            get { return _princ; }
            set { _princ = value; }
        }
        private double _netDue;

        public double TotalNetDue
        {
            get { return _netDue; }
            set { _netDue = value; }
        }
        
        public bool UseMax
        {
            get { return _useMax; }
        }
        /// <summary>
        /// The ModNo most recently passed to editModule.
        /// </summary>
        private int _viewMod;

        /// <summary>
        /// Parent container, giving access to the main form's shared widths, the netting grid and
        /// the module view; set by LoadControl.
        /// </summary>
        IntNetCtrls _IC;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblSelMod;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblTot;
        private System.Windows.Forms.Button btnClearAll;
        private System.Windows.Forms.Button btnClearMods;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.TextBox txtTotalPreNet;
        private FarPoint.Win.Spread.FpSpread GridMods;
        private FarPoint.Win.Spread.SheetView GridMods_Sheet1;
        /// <summary>
        /// Hidden label used only as a height reference for grid rows.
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

        /// <summary>
        /// Designer layout: header strip, grid in the middle, buttons and a hidden total at the
        /// bottom. The grid selects whole rows, and several ranges at once.
        /// </summary>
        private void InitializeComponent()
        {
            FarPoint.Win.Spread.CellType.CheckBoxCellType checkBoxCellType1 = new FarPoint.Win.Spread.CellType.CheckBoxCellType();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblSelMod = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.txtTotalPreNet = new System.Windows.Forms.TextBox();
            this.lblTot = new System.Windows.Forms.Label();
            this.btnClearAll = new System.Windows.Forms.Button();
            this.btnClearMods = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.GridMods = new FarPoint.Win.Spread.FpSpread();
            this.GridMods_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.Row20Sizer = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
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
            this.lblSelMod.Size = new System.Drawing.Size(345, 13);
            this.lblSelMod.TabIndex = 0;
            this.lblSelMod.Text = "Selected Modules without Netting (double-click to view module settings)";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.txtTotalPreNet);
            this.panel2.Controls.Add(this.lblTot);
            this.panel2.Controls.Add(this.btnClearAll);
            this.panel2.Controls.Add(this.btnClearMods);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 210);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(854, 37);
            this.panel2.TabIndex = 1;
            // 
            // txtTotalPreNet
            // 
            this.txtTotalPreNet.BackColor = System.Drawing.Color.White;
            this.txtTotalPreNet.Location = new System.Drawing.Point(661, 8);
            this.txtTotalPreNet.Name = "txtTotalPreNet";
            this.txtTotalPreNet.ReadOnly = true;
            this.txtTotalPreNet.Size = new System.Drawing.Size(169, 20);
            this.txtTotalPreNet.TabIndex = 3;
            this.txtTotalPreNet.Text = "0.00";
            this.txtTotalPreNet.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtTotalPreNet.Visible = false;
            // 
            // lblTot
            // 
            this.lblTot.AutoSize = true;
            this.lblTot.Location = new System.Drawing.Point(622, 11);
            this.lblTot.Name = "lblTot";
            this.lblTot.Size = new System.Drawing.Size(34, 13);
            this.lblTot.TabIndex = 2;
            this.lblTot.Text = "Total:";
            this.lblTot.Visible = false;
            // 
            // btnClearAll
            // 
            this.btnClearAll.Location = new System.Drawing.Point(105, 6);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.Size = new System.Drawing.Size(83, 23);
            this.btnClearAll.TabIndex = 1;
            this.btnClearAll.Text = "Clear All";
            this.btnClearAll.UseVisualStyleBackColor = true;
            this.btnClearAll.Click += new System.EventHandler(this.btnClearAll_Click);
            // 
            // btnClearMods
            // 
            this.btnClearMods.Location = new System.Drawing.Point(16, 6);
            this.btnClearMods.Name = "btnClearMods";
            this.btnClearMods.Size = new System.Drawing.Size(83, 23);
            this.btnClearMods.TabIndex = 0;
            this.btnClearMods.Text = "Clear Module";
            this.btnClearMods.UseVisualStyleBackColor = true;
            this.btnClearMods.Click += new System.EventHandler(this.btnClearMods_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.GridMods);
            this.panel3.Controls.Add(this.Row20Sizer);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 23);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(854, 187);
            this.panel3.TabIndex = 2;
            // 
            // GridMods
            // 
            this.GridMods.AccessibleDescription = "GridMods, Sheet1, Row 0, Column 0, ";
            this.GridMods.AutoClipboard = false;
            this.GridMods.BackColor = System.Drawing.Color.White;
            this.GridMods.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridMods.EditModeReplace = true;
            this.GridMods.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.GridMods.Location = new System.Drawing.Point(0, 0);
            this.GridMods.Name = "GridMods";
            this.GridMods.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.GridMods.ScrollBarTrackPolicy = FarPoint.Win.Spread.ScrollBarTrackPolicy.Vertical;
            this.GridMods.SelectionBlockOptions = FarPoint.Win.Spread.SelectionBlockOptions.Rows;
            this.GridMods.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.GridMods_Sheet1});
            this.GridMods.Size = new System.Drawing.Size(854, 187);
            this.GridMods.TabIndex = 9;
            this.GridMods.ColumnWidthChanging += new FarPoint.Win.Spread.ColumnWidthChangingEventHandler(this.GridMods_ColumnWidthChanging);
            this.GridMods.ColumnWidthChanged += new FarPoint.Win.Spread.ColumnWidthChangedEventHandler(this.GridMods_ColumnWidthChanged);
            this.GridMods.SelectionChanged += new FarPoint.Win.Spread.SelectionChangedEventHandler(this.GridMods_SelectionChanged);
            this.GridMods.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.GridMods_CellClick);
            this.GridMods.CellDoubleClick += new FarPoint.Win.Spread.CellClickEventHandler(this.GridMods_CellDoubleClick);
            this.GridMods.SetActiveViewport(0, -1, -1);
            // 
            // GridMods_Sheet1
            // 
            this.GridMods_Sheet1.Reset();
            this.GridMods_Sheet1.SheetName = "Sheet1";
            this.GridMods_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.GridMods_Sheet1.ColumnCount = 14;
            this.GridMods_Sheet1.RowCount = 0;
            this.GridMods_Sheet1.ActiveColumnIndex = -1;
            this.GridMods_Sheet1.ActiveRowIndex = -1;
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 0).Value = "ModNo";
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 1).Value = "Sel";
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 2).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 2).Value = "Jurisdiction";
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 2).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 3).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 3).Value = "TIN";
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 3).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 4).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 4).Value = "Tax Type";
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 4).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 5).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 5).Value = "Tax Period";
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 5).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 6).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 6).Value = "Additional Description";
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 6).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 7).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 7).Value = "Status";
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 7).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 8).Value = "GATT/LCU";
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 9).Value = "Deficiency Interest";
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 10).Value = "Overpayment Interest";
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 11).Value = "Principal";
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 12).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 12).Value = "Net Due/(Refund)";
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 12).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridMods_Sheet1.Columns.Get(0).Label = "ModNo";
            this.GridMods_Sheet1.Columns.Get(0).Visible = false;
            this.GridMods_Sheet1.Columns.Get(1).CellType = checkBoxCellType1;
            this.GridMods_Sheet1.Columns.Get(1).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridMods_Sheet1.Columns.Get(1).Label = "Sel";
            this.GridMods_Sheet1.Columns.Get(1).Width = 40F;
            this.GridMods_Sheet1.Columns.Get(2).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridMods_Sheet1.Columns.Get(2).Label = "Jurisdiction";
            this.GridMods_Sheet1.Columns.Get(2).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridMods_Sheet1.Columns.Get(2).Width = 100F;
            this.GridMods_Sheet1.Columns.Get(3).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridMods_Sheet1.Columns.Get(3).Label = "TIN";
            this.GridMods_Sheet1.Columns.Get(3).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridMods_Sheet1.Columns.Get(3).Width = 100F;
            this.GridMods_Sheet1.Columns.Get(4).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridMods_Sheet1.Columns.Get(4).Label = "Tax Type";
            this.GridMods_Sheet1.Columns.Get(4).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridMods_Sheet1.Columns.Get(4).Width = 105F;
            this.GridMods_Sheet1.Columns.Get(5).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridMods_Sheet1.Columns.Get(5).Label = "Tax Period";
            this.GridMods_Sheet1.Columns.Get(5).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridMods_Sheet1.Columns.Get(5).Width = 77F;
            this.GridMods_Sheet1.Columns.Get(6).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridMods_Sheet1.Columns.Get(6).Label = "Additional Description";
            this.GridMods_Sheet1.Columns.Get(6).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridMods_Sheet1.Columns.Get(6).Width = 135F;
            this.GridMods_Sheet1.Columns.Get(7).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridMods_Sheet1.Columns.Get(7).Label = "Status";
            this.GridMods_Sheet1.Columns.Get(7).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridMods_Sheet1.Columns.Get(7).Width = 110F;
            this.GridMods_Sheet1.Columns.Get(8).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridMods_Sheet1.Columns.Get(8).Label = "GATT/LCU";
            this.GridMods_Sheet1.Columns.Get(9).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridMods_Sheet1.Columns.Get(9).Label = "Deficiency Interest";
            this.GridMods_Sheet1.Columns.Get(10).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridMods_Sheet1.Columns.Get(10).Label = "Overpayment Interest";
            this.GridMods_Sheet1.Columns.Get(11).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridMods_Sheet1.Columns.Get(11).Label = "Principal";
            this.GridMods_Sheet1.Columns.Get(12).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            this.GridMods_Sheet1.Columns.Get(12).Label = "Net Due/(Refund)";
            this.GridMods_Sheet1.Columns.Get(12).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridMods_Sheet1.Columns.Get(12).Width = 116F;
            this.GridMods_Sheet1.OperationMode = FarPoint.Win.Spread.OperationMode.ExtendedSelect;
            this.GridMods_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.GridMods_Sheet1.RowHeader.Visible = false;
            this.GridMods_Sheet1.SelectionPolicy = FarPoint.Win.Spread.Model.SelectionPolicy.MultiRange;
            this.GridMods_Sheet1.SelectionUnit = FarPoint.Win.Spread.Model.SelectionUnit.Row;
            this.GridMods_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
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
            // SelectedModulesNoNetCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "SelectedModulesNoNetCtrl";
            this.Size = new System.Drawing.Size(854, 247);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridMods)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridMods_Sheet1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
