/*
 * Adapts the inherited module grid for a single-file compare by hiding the jurisdiction combo, the
 * view-all checkbox and the select button, and by showing a header label instead. FormatModGrid
 * reads the widths of columns 2 to 8 from the shared settings object _IC.MainFrm.SH.OneWidths, and
 * GridMods_ColumnWidthChanged writes user resizes back into it, so any control that reads that
 * object sees the latest widths. Entering a grid cell empties both the selection and the
 * selected-module list of the control held in _IC.CompareCommonModulesSelect.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using SystemSizingControl;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;
using FarPoint.Win.Spread.CellType;
using System.Windows.Forms;

namespace InterestNet
{
    /// <summary>
    /// Select Modules to add a module to a grid
    /// </summary>
    public class CompareOneModuleSelectCtrl : MultModuleSelectionCtrl
    {
        private System.ComponentModel.IContainer components;

        public CompareOneModuleSelectCtrl()
        {
            // InitializeComponent must run first because the lines below override its values, for
            // example moving lblJurs from (18,12) to (2,2).
            InitializeComponent();
            this.lblJurs.Location = new System.Drawing.Point(2, 2);
            cmbJuris.Visible = false;
            chkViewAll.Visible = false;
            btnSelect.Visible = false;
            // Column 2 is the Jurisdiction column. FormatModGrid later replaces this width with
            // the stored one.
            GridMods_Sheet1.Columns[2].Width = 180f;
			// Single selection is the starting policy. btnSelectAll_Click swaps in a new model
			// with a MultiRange policy.
			GridMods_Sheet1.SelectionPolicy = SelectionPolicy.Single;
        }
		/// <summary>
		/// Each Set...Width property reads or writes one fixed column directly, from 2
		/// (Jurisdiction) to 8 (GATT/LCU), without updating OneWidths.
		/// </summary>
		public float SetJurWidth
		{
			get { return GridMods_Sheet1.Columns[2].Width; }
			set { GridMods_Sheet1.Columns[2].Width = value; }
		}
		public float SetTinWidth
		{
			get { return GridMods_Sheet1.Columns[3].Width; }
			set { GridMods_Sheet1.Columns[3].Width = value; }
		}
		public float SetTaxTypeWidth
		{
			get { return GridMods_Sheet1.Columns[4].Width; }
			set { GridMods_Sheet1.Columns[4].Width = value; }
		}
		public float SetPeriodWidth
		{
			get { return GridMods_Sheet1.Columns[5].Width; }
			set { GridMods_Sheet1.Columns[5].Width = value; }
		}
		public float SetDescriptionWidth
		{
			get { return GridMods_Sheet1.Columns[6].Width; }
			set { GridMods_Sheet1.Columns[6].Width = value; }
		}
		public float SetStatusWidth
		{
			get { return GridMods_Sheet1.Columns[7].Width; }
			set { GridMods_Sheet1.Columns[7].Width = value; }
		}
		public float SetGattHotWidth
		{
			get { return GridMods_Sheet1.Columns[8].Width; }
			set { GridMods_Sheet1.Columns[8].Width = value; }
		}

	   /// <summary>
	   /// Hidden from designer serialization, so the composed label text is not written into
	   /// designer code.
	   /// </summary>
	   [System.ComponentModel.DesignerSerializationVisibility(
			System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public string UnlinkedLabel
		{
			// The getter returns the composed text. Setting "A" gives "File - A - Unlinked", and
			// assigning that text back gives "File - File - A - Unlinked - Unlinked".
			get { return lblJurs.Text;	}
			set
			{
				// A null value leaves the label unchanged.
				if (value!=null)
				{
					lblJurs.Text = "File - "+value + " - Unlinked" ;
				}	
			}
		}
		public List<int> ModulesSelected
		{
			// Returns the inherited selectingMods list itself, so GridMods_EnterCell's Clear
			// through this property empties that same list.
			get { return selectingMods; } 
			set { selectingMods = value; }
		}

        /// <summary>
        /// select all for compare common modules
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            // With no rows the grid and its selection model are left untouched.
            if (GridMods_Sheet1.RowCount > 0)
            {
                DefaultSheetSelectionModel model = new DefaultSheetSelectionModel();
                model.SelectionPolicy = SelectionPolicy.MultiRange;
                model.SelectionUnit = SelectionUnit.Row;

                GridMods_Sheet1.Models.Selection = model;
            	// Selects from row 0, column 0, spanning RowCount rows and ColumnCount columns.
            	// With 5 rows and 9 columns, that is every row across all 9 columns.
            	model.SetSelection(0, 0, GridMods_Sheet1.RowCount, GridMods_Sheet1.ColumnCount);
            }
        }

        protected override void FormatModGrid()
        {
	        // Creates the shared width settings on first use, so the reads below never meet null.
	        if (_IC.MainFrm.SH.OneWidths == null)
	        {
		        _IC.MainFrm.SH.OneWidths = new CompareFilesOne();
	        }
            // Column 1 (Sel) stays hidden and zero-width. Column 2 is zeroed here and then given
            // its stored width below.
            GridMods_Sheet1.Columns[1].Width = 0;
            GridMods_Sheet1.Columns[2].Width = 0;
            // always
            GridMods_Sheet1.Columns[1].Visible = false;
			// The designer creates 9 columns, so column 9 exists only if the sheet has been
			// widened since.
			if (GridMods_Sheet1.ColumnCount > 9)
			{
				GridMods_Sheet1.Columns[9].Visible = false;
			}
            GridMods_Sheet1.Columns[2].Visible = true;

	        GridMods_Sheet1.Columns[2].Width = _IC.MainFrm.SH.OneWidths.Jur;
	        GridMods_Sheet1.Columns[3].Width = _IC.MainFrm.SH.OneWidths.TinWidth;
	        GridMods_Sheet1.Columns[4].Width = _IC.MainFrm.SH.OneWidths.TypeWidth;
	        GridMods_Sheet1.Columns[5].Width = _IC.MainFrm.SH.OneWidths.PrdWidth;
	        GridMods_Sheet1.Columns[6].Width = _IC.MainFrm.SH.OneWidths.DescWidth;
	        GridMods_Sheet1.Columns[7].Width = _IC.MainFrm.SH.OneWidths.SttWidth;
	        GridMods_Sheet1.Columns[8].Width = _IC.MainFrm.SH.OneWidths.GttWidth;

            // Locks columns 1 to 8 so their cells cannot be edited. Column 0 (ModNo) is not locked
            // here.
            GridMods_Sheet1.Columns[1].Locked = true;
            GridMods_Sheet1.Columns[2].Locked = true;
            GridMods_Sheet1.Columns[3].Locked = true;
            GridMods_Sheet1.Columns[4].Locked = true;
            GridMods_Sheet1.Columns[5].Locked = true;
            GridMods_Sheet1.Columns[6].Locked = true;
			GridMods_Sheet1.Columns[7].Locked = true;
		    GridMods_Sheet1.Columns[8].Locked = true;

            GridMods_Sheet1.Columns[2].HorizontalAlignment = CellHorizontalAlignment.Left;
            GridMods_Sheet1.Columns[3].HorizontalAlignment = CellHorizontalAlignment.Left;
            GridMods_Sheet1.Columns[4].HorizontalAlignment = CellHorizontalAlignment.Left;

			GridMods_Sheet1.Columns[6].HorizontalAlignment = CellHorizontalAlignment.Left;
			GridMods_Sheet1.Columns[7].HorizontalAlignment = CellHorizontalAlignment.Left;
			GridMods_Sheet1.Columns[8].HorizontalAlignment = CellHorizontalAlignment.Left;

			GridMods_Sheet1.ColumnHeader.Rows[0].Height = RowHeader20sizer.Height; 

	        GridMods_Sheet1.Columns[6].HorizontalAlignment = CellHorizontalAlignment.Left;

            // Only rows already present get centred alignment and Row18sizer's height, so this
            // must run after the rows are loaded.
            foreach (FarPoint.Win.Spread.Row iRow in GridMods_Sheet1.Rows)
            {
	            iRow.VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
                iRow.Height = Row18sizer.Height;
            }

        } // FormatModGrid()

	    /// <summary>
        /// Stores the changed column widths in the size settings
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void GridMods_ColumnWidthChanged(object sender, FarPoint.Win.Spread.ColumnWidthChangedEventArgs e)
        {
            // Only the FirstColumn of each changed extent is checked. In a range spanning several
            // columns, only the first column's width is stored.
            for (int i=0; i<e.ColumnList.Count ; i++)
            {
                ColumnWidthChangeExtents extent = (ColumnWidthChangeExtents) e.ColumnList[i];
                // The column-to-field mapping matches FormatModGrid, so widths round-trip.
                // Resizing column 5 to 90 stores PrdWidth = 90, which the next FormatModGrid
                // applies again.
                if (2 == extent.FirstColumn)
                {
	                _IC.MainFrm.SH.OneWidths.Jur = GridMods_Sheet1.Columns[extent.FirstColumn].Width;
                }
                if (3 == extent.FirstColumn)
                {
	                _IC.MainFrm.SH.OneWidths.TinWidth = GridMods_Sheet1.Columns[extent.FirstColumn].Width;
                }
                if (4 == extent.FirstColumn)
                {
	                _IC.MainFrm.SH.OneWidths.TypeWidth = GridMods_Sheet1.Columns[extent.FirstColumn].Width;
                }
                if (5 == extent.FirstColumn)
                {
	                _IC.MainFrm.SH.OneWidths.PrdWidth = GridMods_Sheet1.Columns[extent.FirstColumn].Width;
                }
                if (6 == extent.FirstColumn)
                {
	                _IC.MainFrm.SH.OneWidths.DescWidth = GridMods_Sheet1.Columns[extent.FirstColumn].Width;
                }
                if (7 == extent.FirstColumn)
                {
	                _IC.MainFrm.SH.OneWidths.SttWidth = GridMods_Sheet1.Columns[extent.FirstColumn].Width;
                }
                if (8 == extent.FirstColumn)
                {
	                _IC.MainFrm.SH.OneWidths.GttWidth = GridMods_Sheet1.Columns[extent.FirstColumn].Width;
                }
           }
        }

        private void GridMods_EnterCell(object sender, EnterCellEventArgs e)
    {
        // Acts on the control referenced by _IC.CompareCommonModulesSelect, which need not be this
        // instance. Both its grid selection and its ModulesSelected list are emptied each time a
        // cell is entered.
        _IC.CompareCommonModulesSelect.GridMods_Sheet1.ClearSelection();
        _IC.CompareCommonModulesSelect.ModulesSelected.Clear();
    }

   

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose and when it exists.
            // The base Dispose runs in every case.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            FarPoint.Win.Spread.CellType.CornerRenderer cornerRenderer1 = new FarPoint.Win.Spread.CellType.CornerRenderer();
            FarPoint.Win.Spread.CellType.ColumnHeaderRenderer columnHeaderRenderer1 = new FarPoint.Win.Spread.CellType.ColumnHeaderRenderer();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridMods)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridMods_Sheet1)).BeginInit();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Location = new System.Drawing.Point(5, 0);
            this.panel1.Size = new System.Drawing.Size(448, 25);
            // 
            // panel2
            // 
            this.panel2.Location = new System.Drawing.Point(5, 218);
            this.panel2.Size = new System.Drawing.Size(448, 10);
            // 
            // GridMods
            // 
            this.GridMods.HorizontalScrollBar.Buttons = new FarPoint.Win.Spread.FpScrollBarButtonCollection("BackwardLineButton,ThumbTrack,ForwardLineButton");
            this.GridMods.HorizontalScrollBar.Name = "";
            this.GridMods.HorizontalScrollBar.Renderer = null;
            this.GridMods.HorizontalScrollBar.TabIndex = 2;
            this.GridMods.Size = new System.Drawing.Size(448, 193);
            this.GridMods.VerticalScrollBar.Buttons = new FarPoint.Win.Spread.FpScrollBarButtonCollection("BackwardLineButton,ThumbTrack,ForwardLineButton");
            this.GridMods.VerticalScrollBar.Name = "";
            this.GridMods.VerticalScrollBar.Renderer = null;
            this.GridMods.VerticalScrollBar.TabIndex = 3;
            this.GridMods.EnterCell += new FarPoint.Win.Spread.EnterCellEventHandler(this.GridMods_EnterCell);
            this.GridMods.SetActiveViewport(0, -1, -1);
            // 
            // GridMods_Sheet1
            // 
            this.GridMods_Sheet1.SheetName = "Sheet1";
            this.GridMods_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.GridMods_Sheet1.ColumnCount = 9;
            this.GridMods_Sheet1.RowCount = 0;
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
            // 
            // GridMods_Sheet1.ColumnHeader.Columns.Default
            // 
            this.GridMods_Sheet1.ColumnHeader.Columns.Default.VisualStyles = FarPoint.Win.VisualStyles.On;
            // 
            // GridMods_Sheet1.ColumnHeader.DefaultStyle
            // 
            this.GridMods_Sheet1.ColumnHeader.DefaultStyle.NoteIndicatorColor = System.Drawing.Color.Red;
            this.GridMods_Sheet1.ColumnHeader.DefaultStyle.Parent = "ColumnHeaderEnhanced";
            this.GridMods_Sheet1.ColumnHeader.DefaultStyle.Renderer = columnHeaderRenderer1;
            this.GridMods_Sheet1.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.On;
            // 
            // GridMods_Sheet1.ColumnHeader.Rows.Default
            // 
            this.GridMods_Sheet1.ColumnHeader.Rows.Default.VisualStyles = FarPoint.Win.VisualStyles.On;
            // 
            // GridMods_Sheet1.RowHeader.Columns.Default
            // 
            this.GridMods_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.GridMods_Sheet1.RowHeader.Visible = false;
            this.GridMods_Sheet1.SheetCornerStyle.NoteIndicatorColor = System.Drawing.Color.Red;
            this.GridMods_Sheet1.SheetCornerStyle.Parent = "CornerEnhanced";
            this.GridMods_Sheet1.SheetCornerStyle.Renderer = cornerRenderer1;
            this.GridMods_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // btnSelect
            // 
            this.btnSelect.Location = new System.Drawing.Point(-1439, 7);
            // 
            // lblJurs
            // 
            this.lblJurs.Location = new System.Drawing.Point(18, 12);
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel4.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.panel4.Size = new System.Drawing.Size(453, 228);
            // 
            // columnHeaderRenderer1
            // 
            columnHeaderRenderer1.Name = "columnHeaderRenderer1";
            columnHeaderRenderer1.TextRotationAngle = 0D;
            // 
            // CompareOneModuleSelectCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CompareOneModuleSelectCtrl";
            this.Size = new System.Drawing.Size(453, 228);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridMods)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridMods_Sheet1)).EndInit();
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
