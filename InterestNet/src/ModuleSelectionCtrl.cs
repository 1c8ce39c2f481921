/*
 * A user control that shows a grid of modules, lets the user tick which modules are in view, and
 * tracks one current module. The host must call LoadControl and then assign ModuleList; the
 * control asks the host for the rows to show through FilterMods and binds the result. Selection
 * changes go through SelectModule or GridMods_EnterCell, which set _modSelected, the button text
 * and the jurisdiction, and then raise GridClick. Edits are saved through CheckForChanges,
 * SaveChanges and SaveCurrMod. FilterMods, GridClick, CheckForChanges, SaveChanges and SaveCurrMod
 * are raised without a null check, so a host must subscribe to them before the grid is loaded or
 * clicked.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using InterestNetSingleton;

namespace InterestNet
{
    public partial class ModuleSelectionCtrl : UserControl
    {
        /// <summary>
        /// Lets the host veto a change to a module's view tick or to View All; a false return
        /// undoes the change. The event is skipped when it has no handler.
        /// </summary>
        public delegate bool VerifyModuleChanges();
        public event VerifyModuleChanges verifyModuleChanges;

        /// <summary>
        /// Raised after every selection update in SelectModule and GridMods_EnterCell, once
        /// SelectedModNo, JurSelected and ButtonText hold their new values.
        /// </summary>
        public delegate void BeenClicked(object sender);
        public event BeenClicked GridClick;

        /// <summary>
        /// The handler returns the table the grid binds to. It receives this control, so it can
        /// read ViewAll and ModuleList. The control then gives that table a primary key on ModNo.
        /// </summary>
        public delegate DataTable RefreshModList(object sender);
        public event RefreshModList FilterMods;

        /// <summary>
        /// A true result makes the control merge the filtered rows into the full module list and
        /// then raise SaveChanges.
        /// </summary>
        public delegate bool CheckForChangesDlgt();
        public event CheckForChangesDlgt CheckForChanges;

        public delegate void SaveChangesDlgt();
        public event SaveChangesDlgt SaveChanges;

        public delegate void SaveCurrModDlgt();
        public event SaveCurrModDlgt SaveCurrMod;

        public delegate bool CheckModTxnErrorsDlgt();
        public event CheckModTxnErrorsDlgt checkModTxnError;

        /// <summary>
        /// Raised on a double-click in the TIN column, only when a handler exists.
        /// </summary>
        public delegate void EditTaxpayerDlgt();
        public event EditTaxpayerDlgt editTaxPayer;

        /// <summary>
        /// Column indexes into the grid, matching the ten designer columns: 0 is the hidden ModNo
        /// key, 1 is the check box and 9 is LCU.
        /// </summary>
        private const int Mod = 0;
        protected const int vw = 1;
        protected const int jur = 2;
        private const int tin = 3;
        private const int typ = 4;
        private const int prd = 5;
        private const int des = 6;
        private const int stt = 7;
        private const int gtt = 8;
        private const int lcu = 9;
        private IntNetCtrls _IC;
        private string _buttonText;
        /// <summary>
        /// ModNo of the current module; 0 means no module is selected.
        /// </summary>
        private int _modSelected;
        private int _jurSelected;
        private DataTable _moduleList;
        private DataTable _filteredModList;
        /// <summary>
        /// 1 when View All is checked, otherwise 0.
        /// </summary>
        private int _viewAll;
        private InterestNetSingleton.IntNetAppObj _ind;
        private bool _fromCancel;
        /// <summary>
        /// Direction for the next header sort. It is flipped after every sort, so it always holds
        /// the opposite of the direction last used.
        /// </summary>
        bool Sort_Asc = true;
        private bool fromEnterCell;
        /// <summary>
        /// Row used by the previous GridMods_EnterCell call. It is the fallback when the view
        /// reports no top row.
        /// </summary>
        int _preSortRow;
        /// <summary>
        /// Last column sorted by a header click. The view column returns early and column 0 is
        /// hidden, so any value above 1 means a header sort has taken place.
        /// </summary>
        private int _sort_col = 1;

        /// <summary>
        /// Replaces the grid's themed renderers with plain ones. It turns off data-driven column
        /// sizing, cell types and headings, so the bound table keeps the designer's columns and the
        /// widths set by FormatModGrid.
        /// </summary>
        public ModuleSelectionCtrl()
        {
            InitializeComponent();
            ButtonIconsizer.SetFontSize(this);
            GridMods.InterfaceRenderer = null;
            GridMods.FocusRenderer = new DefaultFocusIndicatorRenderer();
            GridMods.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new FarPoint.Win.Spread.CellType.ColumnHeaderRenderer();
            GridMods.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.On;
            GridMods.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new FarPoint.Win.Spread.CellType.CornerRenderer();
            GridMods.HorizontalScrollBar.Renderer = null;
            GridMods.VerticalScrollBar.Renderer = null;
            GridMods_Sheet1.GrayAreaBackColor = Color.White;
            GridMods_Sheet1.DataAutoSizeColumns = false;
            GridMods_Sheet1.DataAutoCellTypes = false;
            GridMods_Sheet1.DataAutoHeadings = false;
            GridMods.TextTipPolicy = TextTipPolicy.Fixed;
            GridMods.TextTipFetch += GridMods_TextTipFetch;
        }

        /// <summary>
        /// Shows a tip on the LCU column only for a cell drawn in red, which only LCUError(true)
        /// sets.
        /// </summary>
        private void GridMods_TextTipFetch(object sender, TextTipFetchEventArgs e)
        {
            if (e.Column == 9 && GridMods_Sheet1.Cells[e.Row, e.Column].ForeColor == Color.Red)
            {
                e.TipText = "The module's balance indicates that the\n current LCU setting may be incorrectly\n set and should be checked.";
                e.ShowTip = true;
                
            }
        }

        public string ButtonText
        {
            get { return _buttonText; }
        }

        /// <summary>
        /// Setting a positive ModNo also looks up its jurisdiction. Zero or a negative value is
        /// only stored. Neither moves the grid's active row; SelectModule does that.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedModNo
        {
            get { return _modSelected; }
            set
            {
                _modSelected = value;
                if (_modSelected > 0)
                {
                    SetJurSelected(_modSelected);
                }
            }
        }

        public int JurSelected
        {
            get { return _jurSelected; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IntNetAppObj IND
        {
            get { return _ind; }
            set { _ind = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ViewAll
        {
            get { return _viewAll; }
            // Any value other than 1 unchecks the box. Setting Checked from code does not raise
            // the Click handler.
            set { _viewAll = value; chkViewAll.Checked = _viewAll == 1 ? true : false; }
        }

        /// <summary>
        /// Rebinds the grid from FilterMods whenever a list is assigned. A null or empty list
        /// clears the grid.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTable ModuleList
        {
            get { return _moduleList; }
            set
            {
                bool firstLoad = false;
                // firstLoad is true when both the old and new lists exist and the new one has at
                // least as many rows, and then the current selection is left alone. For example, 5
                // rows replaced by 5 keeps the selection, while 5 replaced by 4, or any first
                // assignment, runs SelectModule.
                if (value != null && _moduleList != null)
                {
                    if (value.Rows.Count >= _moduleList.Rows.Count)
                    {
                        firstLoad = true;
                    }
                }
                _moduleList = value;

                if (_moduleList != null && _moduleList.Rows.Count > 0)
                {
                    // Unbinds the grid before the filtered table is rebuilt.
                    GridMods.DataSource = null;
                    _filteredModList = FilterMods(this);
                    // The ModNo key lets GridMods_CellClick find a row with Rows.Find.
                    // AcceptChanges marks every row as unchanged before binding.
                    _filteredModList.PrimaryKey = new DataColumn[] { _filteredModList.Columns["ModNo"] };
                    _filteredModList.AcceptChanges();
                    GridMods.DataSource = _filteredModList;
                    FormatModGrid();
                    GridMods.Refresh();
                    if (firstLoad == false)
                    {
                        Console.WriteLine("SelectModule from ModuleList");
                        SelectModule();
                    }
                }
                else
                {
                    GridMods.DataSource = null;
                    GridMods_Sheet1.RowCount = 0;
                    FormatModGrid();
                    // Empties the existing filtered table instead of replacing it, so any holder
                    // of FilteredModList sees no rows.
                    if (_filteredModList != null)
                    {
                        _filteredModList.Rows.Clear();
                        _filteredModList.AcceptChanges();
                    }
                }
            }
        }

        public DataTable FilteredModList
        {
            get { return _filteredModList; }
            set { _filteredModList = value; }
        }

        public bool FromCancel
        {
            get { return _fromCancel; }
            set { _fromCancel = value; }
        }

        /// <summary>
        /// Must run before ModuleList is set, because FormatModGrid reads the main form's settings
        /// through _IC. The module count labels are shown only when the host is a
        /// SingleModuleParent.
        /// </summary>
        public void LoadControl(IntNetCtrls IC, UserControl uc)
        {
            _IC = IC;
            GridMods_Sheet1.RowCount = 0;
            _ind = IntNetAppObj.Instance;
            if (uc is SingleModuleParent)
            {
                lblModCnt.Visible = lblSelMods.Visible = true;
            }
            else
            {
                lblModCnt.Visible = lblSelMods.Visible = false;
            }
        }

        /// <summary>
        /// Builds the button text from row 0. The text is empty when the grid has no rows.
        /// </summary>
        public void GetFirstRow()
        {
            _buttonText = SetButtonText(0);
        }

        /// <summary>
        /// Widths come from settings shared on the main form, with defaults created on first use,
        /// so widths saved by GridMods_ColumnWidthChanged are applied on every reformat. Only the
        /// view check box column stays editable. It is rerun after each rebind or row delete so
        /// every row gets the hidden sizer label's height.
        /// </summary>
        protected virtual void FormatModGrid()
        {
            if (_IC.MainFrm.SH.modWidths == null)
                _IC.MainFrm.SH.modWidths = new SystemSizingControl.ModGridColumnWidths();

            if (_IC.MainFrm.SH.multiWiths == null)
                _IC.MainFrm.SH.multiWiths = new SystemSizingControl.MultiGridColumnWidths();

            GridMods_Sheet1.Columns[vw].Width = _IC.MainFrm.SH.modWidths.ViewWidth;
            GridMods_Sheet1.Columns[jur].Width = _IC.MainFrm.SH.modWidths.JurWidth;
            GridMods_Sheet1.Columns[tin].Width = _IC.MainFrm.SH.modWidths.TinWidth;
            GridMods_Sheet1.Columns[typ].Width = _IC.MainFrm.SH.modWidths.TypeWidth;
            GridMods_Sheet1.Columns[prd].Width = _IC.MainFrm.SH.modWidths.PrdWidth;
            GridMods_Sheet1.Columns[des].Width = _IC.MainFrm.SH.modWidths.DescWidth;
            GridMods_Sheet1.Columns[stt].Width = _IC.MainFrm.SH.modWidths.SttWidth;
            GridMods_Sheet1.Columns[gtt].Width = _IC.MainFrm.SH.modWidths.GttWidth;
            GridMods_Sheet1.Columns[lcu].Width = _IC.MainFrm.SH.modWidths.LcuWidth;

            GridMods_Sheet1.Columns[vw].Locked = false;
            GridMods_Sheet1.Columns[jur].Locked = true;
            GridMods_Sheet1.Columns[tin].Locked = true;
            GridMods_Sheet1.Columns[typ].Locked = true;
            GridMods_Sheet1.Columns[prd].Locked = true;
            GridMods_Sheet1.Columns[des].Locked = true;
            GridMods_Sheet1.Columns[stt].Locked = true;
            GridMods_Sheet1.Columns[gtt].Locked = true;
            GridMods_Sheet1.Columns[lcu].Locked = true;
            GridMods_Sheet1.Columns[jur].HorizontalAlignment = CellHorizontalAlignment.Left;
            GridMods_Sheet1.Columns[tin].HorizontalAlignment = CellHorizontalAlignment.Left;
            GridMods_Sheet1.Columns[typ].HorizontalAlignment = CellHorizontalAlignment.Left;
            GridMods_Sheet1.Columns[des].HorizontalAlignment = CellHorizontalAlignment.Left;
            GridMods_Sheet1.Columns[stt].HorizontalAlignment = CellHorizontalAlignment.Left;            
            GridMods_Sheet1.Columns[gtt].HorizontalAlignment = CellHorizontalAlignment.Left;
            GridMods_Sheet1.Columns[lcu].HorizontalAlignment = CellHorizontalAlignment.Left;

            // The header and body rows take their heights from the two hidden labels rather than
            // from fixed numbers.
            GridMods_Sheet1.ColumnHeader.Rows[0].Height = RowHeader20sizer.Height;
            foreach (FarPoint.Win.Spread.Row r in GridMods_Sheet1.Rows)
            {
                GridMods_Sheet1.Rows[r.Index].Height = row20sizer.Height;
            }
        }
        
        void GridMods_CellClick(object sender, CellClickEventArgs e)
        {
            // A header click sorts the grid by that column, except for the check box column.
            if (e.ColumnHeader)
            {
                if (e.Column == vw)
                    return;

                // A column showing no sort indicator always starts ascending. For example,
                // clicking TIN sorts ascending, a second click on TIN sorts descending, and
                // clicking Tax Type next sorts ascending again because its indicator was cleared.
                if (GridMods_Sheet1.Columns[e.Column].SortIndicator == FarPoint.Win.Spread.Model.SortIndicator.None)
                {
                    Sort_Asc = true;
                }

                GridMods_Sheet1.SortRows(e.Column, Sort_Asc,true);

                _sort_col = e.Column;

                if (Sort_Asc)
                {
                    Sort_Asc = false;
                }
                else
                {
                    Sort_Asc = true;
                }
                
                // Clears the indicators of all other columns, so only the sorted column shows one.
                for (int i = 0; i < GridMods_Sheet1.Columns.Count; i++)
                {
                    if (i != e.Column)
                    {
                        GridMods_Sheet1.Columns[i].SortIndicator = FarPoint.Win.Spread.Model.SortIndicator.None;
                    }
                }

                // Sorting moves rows under the active cell. Passing "MouseUp" makes
                // GridMods_EnterCell read the active row and reselect the module shown there.
                SpreadView sv = new SpreadView(GridMods);
                sv.ActiveSheetIndex = 0;
                EnterCellEventArgs ec = new EnterCellEventArgs(sv, GridMods_Sheet1.ActiveRowIndex, GridMods_Sheet1.ActiveColumnIndex);
                GridMods_EnterCell("MouseUp", ec);
            }
            else
            {
                // A click on the view check box toggles whether the module is in view.
                if (e.Column == vw)
                {
                    // Treated as the tick state before the click. On a veto it is written back,
                    // and otherwise the opposite value is stored in ViewSel.
                    bool mod_sel = (bool)GridMods_Sheet1.Cells[e.Row, e.Column].Value;
                    if (verifyModuleChanges != null && verifyModuleChanges() == false)
                    {
                        GridMods_Sheet1.Cells[e.Row, e.Column].Value = mod_sel; 
                        return;
                    }

                    // Finds the table row by the hidden ModNo in column 0, using the primary key
                    // set when the table was bound.
                    object[] testarr = new object[] { GridMods_Sheet1.Cells[e.Row, 0].Value };
                    _filteredModList.Rows.Find(testarr)["ViewSel"] = mod_sel ? false : true;
                    // Makes the clicked module current before the save events and SelectModule
                    // run.
                    _modSelected = (int)testarr[0];
                    bool ModSaved = CheckForChanges();
                    
                    if (ModSaved)
                    {
                        _moduleList.Merge(_filteredModList);
                        SaveChanges();
                    }

                    // Outside View All, an unticked module leaves the list. The selection moves to
                    // the next row's module before the row is deleted. For rows 10, 11 and 12,
                    // unticking 11 selects 12. Unticking 12, the last row, keeps the deleted
                    // ModNo, so SelectModule falls back to row 0 (module 10).
                    if (!chkViewAll.Checked)
                    {
                        if (mod_sel)
                        {
                            foreach (FarPoint.Win.Spread.Row r in GridMods_Sheet1.Rows)
                            {
                                if ((int)GridMods_Sheet1.Cells[r.Index, 0].Value == _modSelected)
                                {
                                    if (GridMods_Sheet1.RowCount - 1 > r.Index)
                                    {
                                        _modSelected = (int)GridMods_Sheet1.Cells[r.Index + 1, 0].Value;
                                        break;
                                    }
                                }
                            }
                            
                            _filteredModList.Rows.Find(testarr).Delete();
                            _filteredModList.AcceptChanges();
                            FormatModGrid();
                        }
                       
                    }

                    // The flag stops SelectModule from scrolling the grid to the chosen row during
                    // this reselect.
                    fromEnterCell = true;
                    SelectModule();
                    fromEnterCell = false;
                }
            }
        }

        /// <summary>
        /// Returns "Selected Module: " followed by jurisdiction, TIN, type, period and description,
        /// each separated by two spaces. A period of 31 March 2019 gives "2019/03", and a period
        /// that does not convert is left out. An empty grid gives "".
        /// </summary>
        private string SetButtonText(int row)
        {
            if (GridMods_Sheet1.Rows.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("Selected Module: " + GridMods_Sheet1.Cells[row, jur].Value.ToString() + "  " +
                GridMods_Sheet1.Cells[row, tin].Value.ToString() + "  " + GridMods_Sheet1.Cells[row, typ].Value.ToString() + "  ");
                try
                {
                    sb.Append(Convert.ToDateTime(GridMods_Sheet1.Cells[row, prd].Value).Year.ToString() + "/" +
                        Convert.ToDateTime(GridMods_Sheet1.Cells[row, prd].Value).Month.ToString().PadLeft(2, '0')
                        );
                }
                catch
                { }
                sb.Append("  " + GridMods_Sheet1.Cells[row, des].Value.ToString());
                return sb.ToString();
            }
            else
                return "";
        }

        private void chkViewAll_Click(object sender, EventArgs e)
        {
            // Saves pending edits before the filter changes, so unsaved values are not lost when
            // the grid is rebound.
            bool ModSaved = CheckForChanges();
            if (ModSaved)
            {
                _moduleList.Merge(_filteredModList);
                SaveChanges();
            }

            ViewAll = chkViewAll.Checked ? 1 : 0;

            // ViewAll is set before the veto check so the handler sees the new value. On a veto it
            // is flipped back, which also restores the check box.
            if (verifyModuleChanges != null && verifyModuleChanges() == false)
            {
                ViewAll = ViewAll == 1 ? 0 : 1;
                return;
            }


            GridMods.DataSource = null;

            // FilterMods reads the new ViewAll, so the grid now shows either all modules or only
            // the ticked ones.
            _filteredModList = FilterMods(this);
            _filteredModList.PrimaryKey = new DataColumn[] { _filteredModList.Columns["ModNo"] };
            _filteredModList.AcceptChanges();
            GridMods.DataSource = _filteredModList;

            FormatModGrid();
            GridMods.Refresh();
            
            SelectModule();
            SaveCurrMod();

            // Reapplies the last header sort. Sort_Asc holds the next direction, so it is inverted
            // here to repeat the last one: an ascending sort left Sort_Asc false, and false gives
            // ascending again.
            if (_sort_col > 1)
            {
                GridMods_Sheet1.SortRows(_sort_col, Sort_Asc ? false : true, true);
                SpreadView sv = new SpreadView(GridMods);
                sv.ActiveSheetIndex = 0;
                EnterCellEventArgs ec = new EnterCellEventArgs(sv, GridMods_Sheet1.ActiveRowIndex, GridMods_Sheet1.ActiveColumnIndex);
                GridMods_EnterCell("MouseUp", ec);
            }


        }


        /// <summary>
        /// Finds the row whose ModNo equals _modSelected and makes it active. If no row matches, it
        /// falls back to row 0, or to ModNo 0 when the grid is empty. It then refreshes the button
        /// text, jurisdiction and count labels and raises GridClick. _moduleList must be set
        /// because its counts are read.
        /// </summary>
        public void SelectModule()
        {
            Console.WriteLine("SelectModule run");
            bool status = false;
            bool Found = false;
            int row = 0;
            if (_modSelected > 0)
            {
                status = true;
                foreach (FarPoint.Win.Spread.Row r in GridMods_Sheet1.Rows)
                {
                    if (Convert.ToInt32(GridMods_Sheet1.Cells[r.Index, 0].Value) == _modSelected)
                    {
                        // Column 1 is the first visible column; column 0 is hidden.
                        GridMods_Sheet1.SetActiveCell(r.Index, 1);
                        row = r.Index;
                        if (fromEnterCell == false)
                        {
                            // Scrolls the found row to the top, except when the call comes from a
                            // click, where the view should not jump.
                            GridMods.SetViewportTopRow(0, r.Index);
                        }
                        SaveCurrMod();
                        Found = true;
                        break;
                    }
                }
            }
            if (Found == false)
            {
                if (GridMods_Sheet1.Rows.Count > 0)
                {
                    status = true;
                    // Fallback to the first row. row stays 0, so the button text matches this row.
                    _modSelected = (int)GridMods_Sheet1.Cells[0, Mod].Value;
                    if (fromEnterCell == false)
                    {
                        GridMods.SetActiveViewport(0, 3);
                    }
                    GridMods_Sheet1.ActiveRowIndex = 0;
                }
                else
                {
                    _modSelected = 0;
                }
                if (status)
                {
                    SaveCurrMod();
                }
            }

            _buttonText = SetButtonText(row);
            SetJurSelected(_modSelected);
            GridClick(this);
            // Counts come from the full module list, not the filtered one, so they stay the same
            // when View All is toggled.
            lblModCnt.Text = "Total Modules: " +  _moduleList.Rows.Count.ToString();
            lblSelMods.Text = "Selected Modules: " + _moduleList.Select("ViewSel = true").Length;
        }

        private void ModuleSelectionCtrl_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Takes the jurisdiction text from the filtered row with this ModNo, or from row 0's grid
        /// cell when there is no match. It then finds the code in the app-wide JurisDef table by
        /// description. With no match, or with an empty filtered list, _jurSelected keeps its old
        /// value.
        /// </summary>
        private void SetJurSelected(int ModNo)
        {
            if (_filteredModList != null && _filteredModList.Rows.Count > 0)
            {
                string jurDesc;
                jurDesc = ModNo > 0 && _filteredModList.Select("ModNo=" + ModNo).Length > 0 ? 
                      _filteredModList.Select("ModNo=" + ModNo)[0]["Jurisdiction"].ToString() :
                      GridMods_Sheet1.Cells[0, jur].Value.ToString();
                
                foreach (TypedDataSets.JurInt.JurisDefRow jd in _ind.JurInt.JurisDef)
                {
                    if (jd.sDesc == jurDesc)
                    {
                        _jurSelected = jd.JurCD;
                        break;
                    }
                }
            }
        }
    
        /// <summary>
        /// The central selection path. It reads the module on the active row, updates the button
        /// text and jurisdiction, raises GridClick and records the module when it has changed.
        /// </summary>
        void GridMods_EnterCell(object sender, EnterCellEventArgs e)
        {
            Console.WriteLine("EnterCell");
            int viewport = e.View.GetViewportTopRow(GridMods_Sheet1.ActiveRowIndex);

            // When the view reports -1 and the caller did not pass "MouseUp", the previous call's
            // row is used instead of the active row. The callers in this control all pass
            // "MouseUp".
            int row = (viewport == -1 && sender.ToString() != "MouseUp") ? _preSortRow : GridMods_Sheet1.ActiveRowIndex;

            // Remembers the previous module, so SaveCurrMod is raised only when the selection has
            // actually changed.
            int ModTest = _modSelected;
            _buttonText = SetButtonText(row);
            _modSelected = (int)GridMods_Sheet1.Cells[row, Mod].Value;
            SetJurSelected(_modSelected);
            GridClick(this);
            // _fromCancel is one-shot: when set, the reselect below is skipped once and the flag
            // is cleared.
            if (_fromCancel == false)
            {
                // The rows differ only when the fallback row was used, and then SelectModule makes
                // that module's row active again.
                if (GridMods_Sheet1.ActiveRowIndex != row)
                {
                    fromEnterCell = true;
                    SelectModule();
                    fromEnterCell = false;
                }
            }
            else
            {
                _fromCancel = false;
            }
            if (_modSelected != ModTest)
            {
                SaveCurrMod();
            }
            _preSortRow = row;
        }

        /// <summary>
        /// Stores each resized column's width in the shared settings read by FormatModGrid. Only
        /// the first column of each resized range is checked.
        /// </summary>
        private void GridMods_ColumnWidthChanged(object sender, FarPoint.Win.Spread.ColumnWidthChangedEventArgs e)
        {
            for (int i = 0; i < e.ColumnList.Count; i++)
            {
                ColumnWidthChangeExtents pVar = (ColumnWidthChangeExtents)(e.ColumnList[i]);
                if (pVar.FirstColumn == vw)
                {
                    _IC.MainFrm.SH.modWidths.ViewWidth = GridMods_Sheet1.Columns[pVar.FirstColumn].Width;
                }

                if (pVar.FirstColumn == jur)
                {
                    _IC.MainFrm.SH.modWidths.JurWidth = GridMods_Sheet1.Columns[pVar.FirstColumn].Width;
                }

                if (pVar.FirstColumn == tin)
                {
                    // From TIN to GATT, CalcWidth gets the new width and both stored widths, and
                    // it returns values for this grid's settings and for the multi grid's
                    // settings. LCU passes 0 for the second width and updates only this grid's
                    // value.
                    SystemSizingControl.CalcWidth cw = new SystemSizingControl.CalcWidth(GridMods_Sheet1.Columns[pVar.FirstColumn].Width, _IC.MainFrm.SH.modWidths.TinWidth, _IC.MainFrm.SH.multiWiths.TinWidth);
                    _IC.MainFrm.SH.modWidths.TinWidth = cw.GetWidth1();
                    _IC.MainFrm.SH.multiWiths.TinWidth = cw.GetWidth2();
                }

                if (pVar.FirstColumn == typ)
                {
                    SystemSizingControl.CalcWidth cw = new SystemSizingControl.CalcWidth(GridMods_Sheet1.Columns[pVar.FirstColumn].Width, _IC.MainFrm.SH.modWidths.TypeWidth, _IC.MainFrm.SH.multiWiths.TypeWidth);
                    _IC.MainFrm.SH.modWidths.TypeWidth = cw.GetWidth1();
                    _IC.MainFrm.SH.multiWiths.TypeWidth = cw.GetWidth2();
                }

                if (pVar.FirstColumn == prd)
                {
                    SystemSizingControl.CalcWidth cw = new SystemSizingControl.CalcWidth(GridMods_Sheet1.Columns[pVar.FirstColumn].Width, _IC.MainFrm.SH.modWidths.PrdWidth, _IC.MainFrm.SH.multiWiths.PrdWidth);
                    _IC.MainFrm.SH.modWidths.PrdWidth = cw.GetWidth1();
                    _IC.MainFrm.SH.multiWiths.PrdWidth = cw.GetWidth2();
                }

                if (pVar.FirstColumn == des)
                {
                    SystemSizingControl.CalcWidth cw = new SystemSizingControl.CalcWidth(GridMods_Sheet1.Columns[pVar.FirstColumn].Width, _IC.MainFrm.SH.modWidths.DescWidth, _IC.MainFrm.SH.multiWiths.DescWidth);
                    _IC.MainFrm.SH.modWidths.DescWidth = cw.GetWidth1();
                    _IC.MainFrm.SH.multiWiths.DescWidth = cw.GetWidth2();
                }

                if (pVar.FirstColumn == stt)
                {
                    SystemSizingControl.CalcWidth cw = new SystemSizingControl.CalcWidth(GridMods_Sheet1.Columns[pVar.FirstColumn].Width, _IC.MainFrm.SH.modWidths.SttWidth, _IC.MainFrm.SH.multiWiths.SttWidth);
                    _IC.MainFrm.SH.modWidths.SttWidth = cw.GetWidth1();
                    _IC.MainFrm.SH.multiWiths.SttWidth = cw.GetWidth2();
                }

                if (pVar.FirstColumn == gtt)
                {
                    SystemSizingControl.CalcWidth cw = new SystemSizingControl.CalcWidth(GridMods_Sheet1.Columns[pVar.FirstColumn].Width, _IC.MainFrm.SH.modWidths.GttWidth, _IC.MainFrm.SH.multiWiths.GttWidth);
                    _IC.MainFrm.SH.modWidths.GttWidth = cw.GetWidth1();
                    _IC.MainFrm.SH.multiWiths.GttWidth = cw.GetWidth2();
                }

                if (pVar.FirstColumn == lcu)
                {
                    SystemSizingControl.CalcWidth cw = new SystemSizingControl.CalcWidth(GridMods_Sheet1.Columns[pVar.FirstColumn].Width, _IC.MainFrm.SH.modWidths.LcuWidth, 0);
                    _IC.MainFrm.SH.modWidths.LcuWidth = cw.GetWidth1();
                }
            }
        }

        /// <summary>
        /// Sends selections made by keyboard or mouse through GridMods_EnterCell, but only when the
        /// newly selected row holds a different module.
        /// </summary>
        private void GridMods_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int testmod = (int)GridMods_Sheet1.Cells[e.Range.Row, Mod].Value;
            if (_modSelected != testmod)
            {
                Console.WriteLine("Sel Mod " + _modSelected.ToString() + " child mod " + testmod.ToString());
                SpreadView sv = new SpreadView(GridMods);
                sv.ActiveSheetIndex = 0;
                EnterCellEventArgs ec = new EnterCellEventArgs(sv, GridMods_Sheet1.ActiveRowIndex, GridMods_Sheet1.ActiveColumnIndex);
                GridMods_EnterCell("MouseUp", ec);
            }
        }


        private void GridMods_MouseHover(object sender, EventArgs e)
        {
            // Forces the normal arrow cursor over the grid.
            GridMods.SetCursor(CursorType.Normal, Cursors.Arrow);
        }

        public void FocusGrid()
        {
            GridMods.Focus();
        }

        private void GridMods_CellDoubleClick(object sender, CellClickEventArgs e)
        {
            //if double click column header, do nothing
            if (e.ColumnHeader)
                return;

            if (e.Column == tin)
            {
                if (editTaxPayer != null)
                    editTaxPayer();
            }
        }

        /// <summary>
        /// With On, the active row's LCU cell is drawn red on yellow in bold and becomes the active
        /// cell, and the other rows are reset. Without On, all rows are reset. The red colour is
        /// what makes GridMods_TextTipFetch show its tip.
        /// </summary>
        public void LCUError(bool On)
        {
            if (On)
            {
                GridMods_Sheet1.Cells[GridMods_Sheet1.ActiveRowIndex, 9].ForeColor = Color.Red;
                GridMods_Sheet1.Cells[GridMods_Sheet1.ActiveRowIndex, 9].BackColor = Color.Yellow;
                GridMods_Sheet1.Cells[GridMods_Sheet1.ActiveRowIndex, 9].Font = new Font("MS Sans Serif", 8.0f, FontStyle.Bold);
                GridMods_Sheet1.SetActiveCell(GridMods_Sheet1.ActiveRowIndex, 9);

                foreach (FarPoint.Win.Spread.Row r in GridMods_Sheet1.Rows)
                {
                    if (r.Index != GridMods_Sheet1.ActiveRowIndex)
                    {
                        GridMods_Sheet1.Cells[r.Index, 9].ForeColor = Color.Black;
                        GridMods_Sheet1.Cells[r.Index, 9].BackColor = Color.White;
                        // A null font makes the cell use its inherited font again.
                        GridMods_Sheet1.Cells[r.Index, 9].Font = null;
                    }
                }
            }
            else
            {
                foreach (FarPoint.Win.Spread.Row r in GridMods_Sheet1.Rows)
                {
                    GridMods_Sheet1.Cells[r.Index, 9].ForeColor = Color.Black;
                    GridMods_Sheet1.Cells[r.Index, 9].BackColor = Color.White;
                    GridMods_Sheet1.Cells[r.Index, 9].Font = null;
                }
            }
        }

    }



}
