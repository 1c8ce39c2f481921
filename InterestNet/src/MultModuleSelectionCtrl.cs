/*
 * A user control that lets the user pick modules from a grid, one jurisdiction at a time, and
 * collect them into a running selection list. The host supplies the jurisdiction list, the module
 * table and the selection list. It handles three events: FilterMods builds the table for the
 * chosen jurisdiction, UpdateMods receives the selection list after it changes, and SetRunMeth is
 * told the jurisdiction. RefreshModes is the hub: a jurisdiction change, a View All click, the
 * Select button and a non-empty Modules assignment all rebuild the grid through it, and modules
 * already selected are dropped from it. LoadControl must run, and SelectedModules must be set to a
 * non-null list, before any of these, because formatting and filtering read both. Column widths
 * the user drags are written back to width stores on the main form, so later grids reuse them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Linq;
using FarPoint.Win.Spread.Model;
using System.ComponentModel;
using SystemSizingControl;
using FarPoint.Win.Spread;
using FarPoint.Win;
using FarPoint.Win.Spread.CellType;

namespace InterestNet
{
	/// <summary>
	/// The type checks for ExportModuleSelectCtrl and ImportModuleSelectionCtrl below give those
	/// derived controls a visible Jurisdiction column and their own description width.
	/// </summary>
	public class MultModuleSelectionCtrl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Set by LoadControl and null until then. It reaches the module data and the main form's
		/// width stores.
		/// </summary>
		protected IntNetCtrls _IC;
		private IContainer components;
		protected System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel3;
		protected System.Windows.Forms.Panel panel2;
		public FarPoint.Win.Spread.FpSpread GridMods;
		public FarPoint.Win.Spread.SheetView GridMods_Sheet1;
		protected System.Windows.Forms.ComboBox cmbJuris;
		protected System.Windows.Forms.Button btnSelect;
		protected System.Windows.Forms.CheckBox chkViewAll;
		public System.Windows.Forms.Label lblJurs;
		public System.Windows.Forms.Panel panel4;
		protected System.Windows.Forms.Label lblModSelected;
		protected System.Windows.Forms.TextBox lblModCount;
		protected System.Windows.Forms.Label Row18sizer;
		protected System.Windows.Forms.Label RowHeader20sizer;
		/// <summary>
		/// Column indexes into GridMods_Sheet1 in the designer's order. Mod holds the hidden ModNo
		/// and vw is the check box column. iprd is a tenth column that exists only when the bound
		/// table supplies it.
		/// </summary>
		protected const int Mod = 0;
		protected const int vw = 1;
		protected const int jur = 2;
		protected const int tin = 3;
		protected const int typ = 4;
		protected const int prd = 5;
		protected const int des = 6;
		protected const int stt = 7;
		protected const int gtt = 8;
		protected const int iprd = 9;

		/// <summary>
		/// Holds the table given through Modules. It only decides whether to refresh or clear,
		/// because the grid is bound to the table FilterMods returns.
		/// </summary>
		private TypedDataSets.MultiModuleData.ModulesSelectDataTable _msdtfull;
		/// <summary>
		/// The filtered table currently bound to the grid. It is disposed and replaced on each
		/// rebuild.
		/// </summary>
		private TypedDataSets.MultiModuleData.ModulesSelectDataTable _mdstfltr;
		/// <summary>
		/// The handler returns the module table for the named jurisdiction and reports its code
		/// through the out parameter, which lands in _selJurCD.
		/// </summary>
		public delegate DataTable RefreshModList(object sender, string currentJur, out int currentJurCD);
		public event RefreshModList FilterMods;
		/// <summary>
		/// Raised with the whole accumulated selection list, not only the modules just added.
		/// </summary>
		public delegate void SelectedModes(List<int> selectedModules);
		public event SelectedModes UpdateMods;
		public delegate void SetRunMethDlgt(string jur);
		public event SetRunMethDlgt SetRunMeth;
		/// <summary>
		/// 1 when View All is checked, otherwise 0. The control only stores it for the host to
		/// read.
		/// </summary>
		private int _viewAll = 0;
		/// <summary>
		/// ModNos highlighted in the grid but not yet added to the selection.
		/// </summary>
		protected List<int> selectingMods = new List<int>();
		/// <summary>
		/// Modules already chosen. The host sets this list, Select appends to it, and a
		/// jurisdiction change clears it. UpdateMods receives this same instance.
		/// </summary>
		private List<int> selectedMods;
		private List<string> jurisdictions;
		private string _selJur;
		private int _selJurCD;
		/// <summary>
		/// After a header click, sort_asc holds the direction the next click will use. sort_col
		/// holds the last sorted column.
		/// </summary>
		private bool sort_asc = true;
		private int sort_col = 1;

		/// <summary>
		/// Container for selecting system modules
		/// </summary>
		public MultModuleSelectionCtrl()
		 {
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			ButtonIconsizer.SetFontSize(this);

			GridMods.InterfaceRenderer = null;
			GridMods.FocusRenderer = new DefaultFocusIndicatorRenderer();
			GridMods.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new ColumnHeaderRenderer();
			GridMods.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = VisualStyles.Off;
			GridMods.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new FarPoint.Win.Spread.CellType.CornerRenderer();
			((FpScrollBar)GridMods.HorizontalScrollBar).Renderer = null;
			((FpScrollBar)GridMods.VerticalScrollBar).Renderer = null;
			GridMods_Sheet1.GrayAreaBackColor = System.Drawing.Color.White;
			GridMods_Sheet1.SelectionStyle = SelectionStyles.SelectionRenderer;
			// With the auto options off, binding keeps the designer's headings, check box cell
			// type and widths.
			GridMods_Sheet1.DataAutoSizeColumns = false;
			GridMods_Sheet1.DataAutoCellTypes = false;
			GridMods_Sheet1.DataAutoHeadings = false;
			// Select starts disabled until a grid selection contains at least one module.
			btnSelect.Enabled = false;
		}

		/// <summary>
		/// Selected modules for export
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<int> SelectedExportModules
		{
			// This is the live list, rebuilt on every grid selection change.
			get { return selectingMods; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<int> SelectedModules
		{
			// Returns the same list instance the control appends to and clears, so the host sees
			// every change.
			get { return selectedMods; }
			set
			{
				selectedMods = value;
				if (selectedMods.Count > 0)
				{
					// Only the first module's jurisdiction is looked up. LoadControl must have
					// been called first, and a null list throws on Count.
					string jurCode = InterestNetSingleton.IntNetAppObj.Instance.JurInt.JurisDef.FindByJurCD(_IC.DMIModule.Module.FindByModNo(selectedMods[0]).JurCD).sDesc;
					// This only changes the combo box. The grid is not refreshed here.
					cmbJuris.SelectedItem = jurCode;
				}
			}
		}
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string SelectedJurisdiction
		{
			// Name of the jurisdiction the grid was last rebuilt for, or empty if none was
			// selected then.
			get { return _selJur; }
		}

		public int SelectedJurCD
		{
			// The code the FilterMods handler reported on the last rebuild. It is 0 before any
			// rebuild.
			get { return _selJurCD; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<string> Jurisdictions
		{
			get { return jurisdictions; }
			// Binding selects the first entry but does not rebuild the grid. A null or empty list
			// leaves the combo box as it was.
			set
			{
				jurisdictions = value;
				if (jurisdictions != null && jurisdictions.Count > 0)
				{
					cmbJuris.DataSource = jurisdictions;
					cmbJuris.SelectedIndex = (0);
				}
			}
		}

		public string TotalModsSelected
		{
			// Text of the read-only count box. The control never writes it itself.
			get { return lblModCount.Text; }
			set { lblModCount.Text = value; }
		}

		/// <summary>
		/// List of modules to select from
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TypedDataSets.MultiModuleData.ModulesSelectDataTable Modules
		{
			get { return _msdtfull; }
			set
			{
				_msdtfull = value;
				// A non-empty table triggers a rebuild through FilterMods rather than being bound
				// directly. Null or empty clears the grid instead.
				if (_msdtfull != null && _msdtfull.Rows.Count > 0)
				{
					RefreshModes();
					GridMods.ActiveSheet.ClearSelection(); 
				}
				else
				{
					// The filtered table is null until the first rebuild. Its rows are emptied in
					// place, so a grid still bound to it shows no rows.
					if (_mdstfltr != null)
					{
						_mdstfltr.Rows.Clear();
						_mdstfltr.AcceptChanges();
					}
					FormatModGrid();
				}
			}
		}

		/// <summary>
		/// If 1 - View All is checked ON
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ViewAll
		{
			get { return _viewAll; }
			set
			{
				_viewAll = value;
				// Setting Checked in code does not raise Click, so this does not refresh the grid.
				chkViewAll.Checked = value == 1 ? true : false;
			}
		}

		/// <summary>
		/// Must run before anything that formats the grid or sets SelectedModules, because both
		/// read _IC.
		/// </summary>
		public void LoadControl(IntNetCtrls IC)
		{
			this._IC = IC;
		}

		/// <summary>
		/// Filter the list of modules - Client-side
		/// </summary>
		public void RefreshModes()
		{
			// The grid is unbound before the old filtered table is disposed, so it never holds a
			// disposed source.
			GridMods.DataSource = null;
			if (_mdstfltr != null)
			{ _mdstfltr.Dispose(); }

			// An empty name is still passed to FilterMods when nothing is selected.
			_selJur = (cmbJuris.SelectedIndex >= 0 ? cmbJuris.SelectedItem.ToString() : "");
			// FilterMods must have a handler, and it must return a ModulesSelectDataTable or the
			// cast throws. It also sets _selJurCD through the out parameter.
			_mdstfltr = (TypedDataSets.MultiModuleData.ModulesSelectDataTable)FilterMods(this, _selJur, out _selJurCD);
	
			// Remove already selected rows
			foreach (int mod in selectedMods)
			{
				if (_mdstfltr.FindByModNo(mod) != null)
				{
					_mdstfltr.FindByModNo(mod).Delete();
				}
			}
			// AcceptChanges drops the deleted rows for good, so the grid never shows modules that
			// are already in the selection list.
			_mdstfltr.AcceptChanges();

			GridMods.DataSource = _mdstfltr;
			FormatModGrid();
			GridMods.Refresh();
			// Rebinding leaves nothing highlighted, so Select stays off until the selection
			// changes.
			btnSelect.Enabled = false;

			// Refresh interest & tax return run methods
			if (_selJur.Length > 0)
			{
				// SetRunMeth is raised only when a jurisdiction is chosen, and it must have a
				// handler.
				SetRunMeth(_selJur);
			}
		}

		/// <summary>
		/// Runs after each rebind and when the list is cleared, so the layout is reapplied to
		/// whatever rows are now bound.
		/// </summary>
		protected virtual void FormatModGrid()
		{
			// The width stores live on the shared SH object, so widths the user sets carry across
			// every instance of this control.
			if (_IC.MainFrm.SH.multiWiths == null)
			{
				_IC.MainFrm.SH.multiWiths = new MultiGridColumnWidths();
			}
			if (_IC.MainFrm.SH.modWidths == null)
			{
				_IC.MainFrm.SH.modWidths = new ModGridColumnWidths();
			}

			// The check box column is collapsed to zero width as well as hidden.
			GridMods_Sheet1.Columns[vw].Width = 0;
			GridMods_Sheet1.Columns[vw].Visible = false;

			if (this is ExportModuleSelectCtrl || this is ImportModuleSelectionCtrl)
			{
				GridMods_Sheet1.Columns[jur].Visible = true;
			}
			else
			{
				GridMods_Sheet1.Columns[jur].Visible = false;
			}

			// The designer creates 9 columns. A tenth, iprd, appears only when the bound table
			// supplies it, and it is kept hidden as a sort key.
			if (GridMods_Sheet1.ColumnCount == 10)
			{
				GridMods_Sheet1.Columns[iprd].Visible = false;
			}
			
			// The widths come from the shared multiWiths store, which the width-change handler
			// below keeps up to date.
			GridMods_Sheet1.Columns[tin].Width = _IC.MainFrm.SH.multiWiths.TinWidth;
			GridMods_Sheet1.Columns[typ].Width = _IC.MainFrm.SH.multiWiths.TypeWidth;
			GridMods_Sheet1.Columns[prd].Width = _IC.MainFrm.SH.multiWiths.PrdWidth;

			if (this is ExportModuleSelectCtrl || this is ImportModuleSelectionCtrl)
			{
				GridMods_Sheet1.Columns[des].Width = _IC.MainFrm.SH.multiWiths.DescIEWidth;
			}
			else
			{
				GridMods_Sheet1.Columns[des].Width = _IC.MainFrm.SH.multiWiths.DescWidth;
			}
			
			GridMods_Sheet1.Columns[stt].Width = _IC.MainFrm.SH.multiWiths.SttWidth;
			GridMods_Sheet1.Columns[gtt].Width = _IC.MainFrm.SH.multiWiths.GttWidth;

			// The data columns are marked Locked. Mod is not locked, but it stays hidden.
			GridMods_Sheet1.Columns[vw].Locked = true;
			GridMods_Sheet1.Columns[jur].Locked = true;
			GridMods_Sheet1.Columns[tin].Locked = true;
			GridMods_Sheet1.Columns[typ].Locked = true;
			GridMods_Sheet1.Columns[prd].Locked = true;
			GridMods_Sheet1.Columns[des].Locked = true;
			GridMods_Sheet1.Columns[stt].Locked = true;
			GridMods_Sheet1.Columns[gtt].Locked = true;

			GridMods_Sheet1.Columns[jur].HorizontalAlignment = CellHorizontalAlignment.Left;
			GridMods_Sheet1.Columns[tin].HorizontalAlignment = CellHorizontalAlignment.Left;
			GridMods_Sheet1.Columns[typ].HorizontalAlignment = CellHorizontalAlignment.Left;
			GridMods_Sheet1.Columns[des].HorizontalAlignment = CellHorizontalAlignment.Left;
			GridMods_Sheet1.Columns[stt].HorizontalAlignment = CellHorizontalAlignment.Left;
			GridMods_Sheet1.Columns[gtt].HorizontalAlignment = CellHorizontalAlignment.Left;
			GridMods_Sheet1.Columns[des].HorizontalAlignment = CellHorizontalAlignment.Left;

			// The hidden sizer labels are 18 and 20 px at the 6x13 design font. Font auto-scaling
			// resizes them, so row heights follow the system font.
			GridMods_Sheet1.ColumnHeader.Rows[0].Height = RowHeader20sizer.Height;
			// Every bound row gets the sizer label's height, so this loop grows with the row
			// count.
			foreach (Row row in GridMods_Sheet1.Rows)
			{
				row.VerticalAlignment = CellVerticalAlignment.Center;
				GridMods_Sheet1.Rows[row.Index].Height = Row18sizer.Height;
			}
		}

		private void setRowColor()
		{
			// Paints every row of the active sheet white.
			foreach (Row Row in GridMods.ActiveSheet.Rows)
			{
				Row.BackColor = System.Drawing.Color.White;
			}
		}

		/// <summary>
		/// Duplicates cannot come from the grid, because RefreshModes removes already selected
		/// modules from it.
		/// </summary>
		protected virtual void btnSelect_Click(object sender, EventArgs e)
		{
			// Add to list of selected rows
			selectedMods.AddRange(selectingMods);
			// UpdateMods must have a handler.
			UpdateMods(selectedMods);

			RefreshModes();
			GridMods.ActiveSheet.ClearSelection(); 
		}

		protected virtual void chkViewAll_Click(object sender, EventArgs e)
		{
			_viewAll = chkViewAll.Checked ? 1 : 0;
			RefreshModes();

			// sort_col starts at vw (1), which means no header has been clicked yet, so nothing is
			// re-sorted.
			if (sort_col > vw)
			{ GridMods_Sheet1.SortRows(sort_col, sort_asc ? false : true, true); }
		}

		/// <summary>
		/// Fires both when a new item is picked and when the list is dismissed without a change.
		/// </summary>
		private void cmbJuris_DropDownClosed(object sender, EventArgs e)
		{
			// DropDownClosed also fires when the same jurisdiction is picked again. Returning
			// early keeps the current selection.
			if (cmbJuris.SelectedIndex >= 0 && _selJur == cmbJuris.SelectedValue.ToString())
			{ return; }

			// The selection is cleared before the refresh so the new list is not filtered against
			// modules from the old jurisdiction.
			selectedMods.Clear();
			RefreshModes(); 
			// The host is told that the selection list is now empty.
			UpdateMods(selectedMods);
		}

		/// <summary>
		/// Each selected range adds RowCount rows starting at its Row, and each ModNo is read from
		/// the hidden Mod column. Example: ranges over rows 2-4 and 3-5 visit rows 2,3,4,3,4,5 and
		/// keep the four ModNos of rows 2 to 5. The cast needs the cell to hold an int.
		/// </summary>
		protected virtual void GridMods_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			CellRange[] ranges = GridMods.ActiveSheet.GetSelections();
			selectingMods.Clear();

			foreach (CellRange current_range in ranges)
			{
				for (int i = 0; i < current_range.RowCount; i++)
				{
					// Empty cells are skipped. Overlapping ranges could list a row twice, so
					// Contains keeps each ModNo once.
					if (GridMods.ActiveSheet.Cells[current_range.Row + i, Mod].Value != null &&
							!selectingMods.Contains((int)GridMods.ActiveSheet.Cells[current_range.Row + i, Mod].Value))
					{
						selectingMods.Add((int)GridMods.ActiveSheet.Cells[current_range.Row + i, Mod].Value);
					}
				}
			}

			if (selectingMods.Count > 0)
			{
				btnSelect.Enabled = true;
			}
			else
			{
				btnSelect.Enabled = false;
			}
		}

		private void GridMods_CellClick(object sender, CellClickEventArgs e)
		{
			// Only header clicks are handled. Clicks on data cells change nothing here.
			if (e.ColumnHeader)
			{
				// A column with no indicator always starts ascending. Otherwise the direction
				// toggles with each click.
				if (GridMods_Sheet1.Columns[e.Column].SortIndicator == FarPoint.Win.Spread.Model.SortIndicator.None)
				{ sort_asc = true; }

				// The Tax Period header sorts the hidden iprd column but shows its indicator on
				// prd. sort_col records iprd so a later re-sort uses the same key.
				if (e.Column == prd) // Sort exact Prd, not display Prd
				{
					GridMods_Sheet1.SortRows(iprd, sort_asc, true);
					GridMods_Sheet1.Columns[prd].SortIndicator = (sort_asc ? FarPoint.Win.Spread.Model.SortIndicator.Ascending : FarPoint.Win.Spread.Model.SortIndicator.Descending);
					sort_col = iprd;
				}
				else
				{
					GridMods_Sheet1.SortRows(e.Column, sort_asc, true);
					sort_col = e.Column;
				}

				// Flipping after the sort leaves the direction set for the next click. Example: a
				// first click on Status, with no indicator, sorts ascending and sets false, so a
				// second click on Status sorts descending. A click on another column with no
				// indicator starts ascending again.
				if (sort_asc == true)
				{ sort_asc = false; }
				else
				{ sort_asc = true; }

				// The clicked column keeps its indicator. For prd this is the one set above.
				for (Int32 i = 0; i < GridMods_Sheet1.Columns.Count; i++)
				{
					if (i != e.Column)
					{ GridMods_Sheet1.Columns[i].SortIndicator = FarPoint.Win.Spread.Model.SortIndicator.None; } 
				}
			}
		}

		protected virtual void GridMods_ColumnWidthChanged(object sender, FarPoint.Win.Spread.ColumnWidthChangedEventArgs e)
		{
			// Each changed range is matched only by its first column. Width changes to the ModNo,
			// check box and Jurisdiction columns are not stored.
			for (int i = 0; i < e.ColumnList.Count; i++)
			{
				ColumnWidthChangeExtents item = (ColumnWidthChangeExtents)e.ColumnList[i];

				if (tin == item.FirstColumn)
				{
					// Every column except Description uses the same CalcWidth pair, which updates
					// multiWiths and modWidths together.
					CalcWidth calc = new CalcWidth(GridMods_Sheet1.Columns[item.FirstColumn].Width, _IC.MainFrm.SH.multiWiths.TinWidth, _IC.MainFrm.SH.modWidths.TinWidth);
					// CalcWidth gets the new width and both stored widths. GetWidth1 and GetWidth2
					// give the values to store back in multiWiths and modWidths.
					_IC.MainFrm.SH.multiWiths.TinWidth = calc.GetWidth1();
					_IC.MainFrm.SH.modWidths.TinWidth = calc.GetWidth2();
				}
				if (typ == item.FirstColumn)
				{
					CalcWidth calc = new CalcWidth(GridMods_Sheet1.Columns[item.FirstColumn].Width, _IC.MainFrm.SH.multiWiths.TypeWidth, _IC.MainFrm.SH.modWidths.TypeWidth);
					_IC.MainFrm.SH.multiWiths.TypeWidth = calc.GetWidth1();
					_IC.MainFrm.SH.modWidths.TypeWidth = calc.GetWidth2();
				}
				if (prd == item.FirstColumn)
				{
					CalcWidth calc = new CalcWidth(GridMods_Sheet1.Columns[item.FirstColumn].Width, _IC.MainFrm.SH.multiWiths.PrdWidth, _IC.MainFrm.SH.modWidths.PrdWidth);
					_IC.MainFrm.SH.multiWiths.PrdWidth = calc.GetWidth1();
					_IC.MainFrm.SH.modWidths.PrdWidth = calc.GetWidth2();
				}
				if (des == item.FirstColumn)
				{
					// Export and import grids keep their own description width, stored only in
					// multiWiths.
					if (this is ExportModuleSelectCtrl || this is ImportModuleSelectionCtrl)
					{ _IC.MainFrm.SH.multiWiths.DescIEWidth = GridMods_Sheet1.Columns[item.FirstColumn].Width; }
					else
					{
						CalcWidth calc = new CalcWidth(GridMods_Sheet1.Columns[item.FirstColumn].Width, _IC.MainFrm.SH.multiWiths.DescWidth, _IC.MainFrm.SH.modWidths.DescWidth);
						_IC.MainFrm.SH.multiWiths.DescWidth = calc.GetWidth1();
						_IC.MainFrm.SH.modWidths.DescWidth = calc.GetWidth2();
					}
				}
				if (stt == item.FirstColumn)
				{
					CalcWidth calc = new CalcWidth(GridMods_Sheet1.Columns[item.FirstColumn].Width, _IC.MainFrm.SH.multiWiths.SttWidth, _IC.MainFrm.SH.modWidths.SttWidth);
					_IC.MainFrm.SH.multiWiths.SttWidth = calc.GetWidth1();
					_IC.MainFrm.SH.modWidths.SttWidth = calc.GetWidth2();
				}
				if (gtt == item.FirstColumn)
				{
					CalcWidth calc = new CalcWidth(GridMods_Sheet1.Columns[item.FirstColumn].Width, _IC.MainFrm.SH.multiWiths.GttWidth, _IC.MainFrm.SH.modWidths.GttWidth);
					_IC.MainFrm.SH.multiWiths.GttWidth = calc.GetWidth1();
					_IC.MainFrm.SH.modWidths.GttWidth = calc.GetWidth2();
				}
			}

		}

		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// Builds the layout: a top panel with the jurisdiction combo and View All, a bottom panel
		/// with Select and the count box, and the grid filling the middle beside two hidden sizer
		/// labels. The sheet starts with 9 columns and no rows, uses row-unit multi-range
		/// selection, and gives column 1 a check box cell type.
		/// </summary>
		private void InitializeComponent()
		{
			FarPoint.Win.Spread.CellType.CheckBoxCellType checkBoxCellType1 = new FarPoint.Win.Spread.CellType.CheckBoxCellType();
			this.panel3 = new System.Windows.Forms.Panel();
			this.GridMods = new FarPoint.Win.Spread.FpSpread();
			this.GridMods_Sheet1 = new FarPoint.Win.Spread.SheetView();
			this.Row18sizer = new System.Windows.Forms.Label();
			this.RowHeader20sizer = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.lblModCount = new System.Windows.Forms.TextBox();
			this.lblModSelected = new System.Windows.Forms.Label();
			this.btnSelect = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblJurs = new System.Windows.Forms.Label();
			this.chkViewAll = new System.Windows.Forms.CheckBox();
			this.cmbJuris = new System.Windows.Forms.ComboBox();
			this.panel4 = new System.Windows.Forms.Panel();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GridMods)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GridMods_Sheet1)).BeginInit();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel4.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.GridMods);
			this.panel3.Controls.Add(this.Row18sizer);
			this.panel3.Controls.Add(this.RowHeader20sizer);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(0, 39);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(896, 150);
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
			this.GridMods.Size = new System.Drawing.Size(896, 150);
			this.GridMods.TabIndex = 9;
			this.GridMods.ColumnWidthChanged += new FarPoint.Win.Spread.ColumnWidthChangedEventHandler(this.GridMods_ColumnWidthChanged);
			this.GridMods.SelectionChanged += new FarPoint.Win.Spread.SelectionChangedEventHandler(this.GridMods_SelectionChanged);
			this.GridMods.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.GridMods_CellClick);
			// 
			// GridMods_Sheet1
			// 
			this.GridMods_Sheet1.Reset();
			this.GridMods_Sheet1.SheetName = "Sheet1";
			// Formulas and custom names must be loaded with R1C1 reference style
			this.GridMods_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
			this.GridMods_Sheet1.ColumnCount = 9;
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
			this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 8).HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
			this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 8).Value = "GATT/LCU";
			this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 8).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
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
			this.GridMods_Sheet1.Columns.Get(8).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
			this.GridMods_Sheet1.Columns.Get(8).Width = 116F;
			this.GridMods_Sheet1.OperationMode = FarPoint.Win.Spread.OperationMode.ExtendedSelect;
			this.GridMods_Sheet1.RowHeader.Columns.Default.Resizable = false;
			this.GridMods_Sheet1.RowHeader.Visible = false;
			this.GridMods_Sheet1.SelectionPolicy = FarPoint.Win.Spread.Model.SelectionPolicy.MultiRange;
			this.GridMods_Sheet1.SelectionUnit = FarPoint.Win.Spread.Model.SelectionUnit.Row;
			this.GridMods_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
			// 
			// Row18sizer
			// 
			this.Row18sizer.Location = new System.Drawing.Point(259, 71);
			this.Row18sizer.Name = "Row18sizer";
			this.Row18sizer.Size = new System.Drawing.Size(29, 18);
			this.Row18sizer.TabIndex = 10;
			this.Row18sizer.Text = "label1";
			this.Row18sizer.Visible = false;
			// 
			// RowHeader20sizer
			// 
			this.RowHeader20sizer.Location = new System.Drawing.Point(230, 97);
			this.RowHeader20sizer.Name = "RowHeader20sizer";
			this.RowHeader20sizer.Size = new System.Drawing.Size(100, 20);
			this.RowHeader20sizer.TabIndex = 11;
			this.RowHeader20sizer.Text = "label1";
			this.RowHeader20sizer.Visible = false;
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.SystemColors.Control;
			this.panel2.Controls.Add(this.lblModCount);
			this.panel2.Controls.Add(this.lblModSelected);
			this.panel2.Controls.Add(this.btnSelect);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 189);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(896, 39);
			this.panel2.TabIndex = 1;
			// 
			// lblModCount
			// 
			this.lblModCount.Location = new System.Drawing.Point(259, 8);
			this.lblModCount.MaxLength = 9;
			this.lblModCount.Name = "lblModCount";
			this.lblModCount.ReadOnly = true;
			this.lblModCount.Size = new System.Drawing.Size(68, 20);
			this.lblModCount.TabIndex = 2;
			this.lblModCount.TabStop = false;
			this.lblModCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblModSelected
			// 
			this.lblModSelected.AutoSize = true;
			this.lblModSelected.Location = new System.Drawing.Point(153, 11);
			this.lblModSelected.Name = "lblModSelected";
			this.lblModSelected.Size = new System.Drawing.Size(98, 13);
			this.lblModSelected.TabIndex = 1;
			this.lblModSelected.Text = "Selected Modules: ";
			// 
			// btnSelect
			// 
			this.btnSelect.Location = new System.Drawing.Point(17, 6);
			this.btnSelect.Name = "btnSelect";
			this.btnSelect.Size = new System.Drawing.Size(95, 22);
			this.btnSelect.TabIndex = 0;
			this.btnSelect.Text = "Select";
			this.btnSelect.UseVisualStyleBackColor = true;
			this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.panel1.Controls.Add(this.lblJurs);
			this.panel1.Controls.Add(this.chkViewAll);
			this.panel1.Controls.Add(this.cmbJuris);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(896, 39);
			this.panel1.TabIndex = 0;
			// 
			// lblJurs
			// 
			this.lblJurs.AutoSize = true;
			this.lblJurs.Location = new System.Drawing.Point(12, 12);
			this.lblJurs.Name = "lblJurs";
			this.lblJurs.Size = new System.Drawing.Size(62, 13);
			this.lblJurs.TabIndex = 2;
			this.lblJurs.Text = "Jurisdiction:";
			// 
			// chkViewAll
			// 
			this.chkViewAll.AutoSize = true;
			this.chkViewAll.Location = new System.Drawing.Point(720, 8);
			this.chkViewAll.Name = "chkViewAll";
			this.chkViewAll.Size = new System.Drawing.Size(63, 17);
			this.chkViewAll.TabIndex = 1;
			this.chkViewAll.Text = "View All";
			this.chkViewAll.UseVisualStyleBackColor = true;
			this.chkViewAll.Click += new System.EventHandler(this.chkViewAll_Click);
			// 
			// cmbJuris
			// 
			this.cmbJuris.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbJuris.FormattingEnabled = true;
			this.cmbJuris.Location = new System.Drawing.Point(82, 8);
			this.cmbJuris.Name = "cmbJuris";
			this.cmbJuris.Size = new System.Drawing.Size(156, 21);
			this.cmbJuris.TabIndex = 0;
			this.cmbJuris.DropDownClosed += new System.EventHandler(this.cmbJuris_DropDownClosed);
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.panel3);
			this.panel4.Controls.Add(this.panel1);
			this.panel4.Controls.Add(this.panel2);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel4.Location = new System.Drawing.Point(0, 0);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(896, 228);
			this.panel4.TabIndex = 1;
			// 
			// MultModuleSelectionCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel4);
			this.Name = "MultModuleSelectionCtrl";
			this.Size = new System.Drawing.Size(896, 228);
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.GridMods)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GridMods_Sheet1)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel4.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
