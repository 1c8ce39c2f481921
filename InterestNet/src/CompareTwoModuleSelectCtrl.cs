/*
 * A module-picking grid built on MultModuleSelectionCtrl that hides the base control's
 * jurisdiction combo, view-all checkbox and select button and allows only one row to be selected
 * at a time. Column widths live in the CompareFilesTwo object at _IC.MainFrm.SH.TwoWidths.
 * FormatModGrid creates that object if it is missing and applies its widths, and
 * GridMods_ColumnWidthChanged writes the user's resizes back to it, so any control reading the
 * same object sees the same widths. Entering a cell clears the selection and the selected-module
 * list of the control held at _IC.CompareCommonModulesSelect.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win;

namespace InterestNet
{
    public class CompareTwoModuleSelectCtrl : MultModuleSelectionCtrl
    {

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// InitializeComponent must run first, because it sets the sheet to 9 columns that the
        /// index lookups below depend on. The 180 width given to column 2 is replaced by the stored
        /// Jur width whenever FormatModGrid runs.
        /// </summary>
        public CompareTwoModuleSelectCtrl()
        {
            InitializeComponent();

            lblJurs.Location = new System.Drawing.Point(6, 2);
            this.cmbJuris.Visible = false;
            this.chkViewAll.Visible = false;
            this.btnSelect.Visible = false;
            GridMods_Sheet1.Columns[2].Width = 180;
            GridMods_Sheet1.SelectionPolicy = SelectionPolicy.Single;
        }

        /// <summary>
        /// The Set…Width properties map straight to fixed column indices 2 to 8, matching the
        /// headers set in InitializeComponent: Jurisdiction, TIN, Tax Type, Tax Period, Additional
        /// Description, Status and GATT/LCU. They change only the grid, not TwoWidths.
        /// </summary>
        public float SetJurWidth
        {
            get
            {
                return GridMods_Sheet1.Columns[2].Width;
            }
            set
            {
                GridMods_Sheet1.Columns[2].Width = value;
            }
        }

        public float SetTinWidth
        {
            get
            {
                return GridMods_Sheet1.Columns[3].Width;
            }
            set
            {
                GridMods_Sheet1.Columns[3].Width = value;
            }
        }


        public float SetTaxTypeWidth
        {
            get
            {
                return GridMods_Sheet1.Columns[4].Width;
            }
            set
            {
                GridMods_Sheet1.Columns[4].Width = value;
            }
        }

        public float SetPeriodWidth
        {
            get
            {
                return GridMods_Sheet1.Columns[5].Width;
            }
            set
            {
                GridMods_Sheet1.Columns[5].Width = value;
            }
        }

        public float SetDescriptionWidth
        {
            get
            {
                return GridMods_Sheet1.Columns[6].Width;
            }
            set
            {
                GridMods_Sheet1.Columns[6].Width = value;
            }
        }

        public float SetStatusWidth
        {
            get
            {
                return GridMods_Sheet1.Columns[7].Width;
            }
            set
            {
                GridMods_Sheet1.Columns[7].Width = value;
            }
        }

        public float SetGattHotWidth
        {
            get
            {
                return GridMods_Sheet1.Columns[8].Width;
            }
            set
            {
                GridMods_Sheet1.Columns[8].Width = value;
            }
        }


        /// <summary>
        /// The getter returns the whole decorated label, so reading it and setting it back wraps it
        /// twice. For example, "A" gives "File - A - Unlinked", and feeding that back gives "File -
        /// File - A - Unlinked - Unlinked". A null value leaves the current text unchanged.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string UnlinkedLabel
        {
            get { return lblJurs.Text; }
            set
            {
                if (value != null)
                    lblJurs.Text = "File - " + value + " - Unlinked";
            }
        }

        /// <summary>
        /// Exposes the base class's selectingMods list itself, so callers that change the returned
        /// list change the control's state. The setter replaces the list entirely.
        /// </summary>
        public List<Int32> ModulesSelected
        {
            get { return selectingMods; }
            set { selectingMods = value; }
        }

        /// <summary>
        /// Does nothing on an empty grid. Otherwise it swaps in a new row-unit MultiRange selection
        /// model, which replaces the Single policy set in the constructor from then on.
        /// SetSelection takes a start row, a start column and counts, so with 5 rows it selects
        /// rows 0 to 4 across all columns.
        /// </summary>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            if (GridMods_Sheet1.RowCount > 0)
            {
                DefaultSheetSelectionModel cellSheetSelectionModel1 = new DefaultSheetSelectionModel();
                cellSheetSelectionModel1.SelectionPolicy = SelectionPolicy.MultiRange;
                cellSheetSelectionModel1.SelectionUnit = SelectionUnit.Row;
                GridMods_Sheet1.Models.Selection = cellSheetSelectionModel1;
                cellSheetSelectionModel1.SetSelection(0, 0, GridMods_Sheet1.RowCount, GridMods_Sheet1.ColumnCount);
            }
        }

        /// <summary>
        /// The width object is created on first use, so the assignments below always have a source.
        /// </summary>
        protected override void FormatModGrid()
        {
            if (_IC.MainFrm.SH.TwoWidths == null)
                _IC.MainFrm.SH.TwoWidths = new SystemSizingControl.CompareFilesTwo();

            // Column 1 (Sel) is collapsed and hidden, and column 9 is hidden only when the sheet
            // has grown past the designer's 9 columns. Column 2 is zeroed, then made visible and
            // sized from the stored Jur width.
            GridMods_Sheet1.Columns[1].Width = 0;
            GridMods_Sheet1.Columns[2].Width = 0;
            GridMods_Sheet1.Columns[1].Visible = false;
            if (GridMods_Sheet1.ColumnCount > 9)
                GridMods_Sheet1.Columns[9].Visible = false;
            GridMods_Sheet1.Columns[2].Visible = true;
            GridMods_Sheet1.Columns[2].Width = _IC.MainFrm.SH.TwoWidths.Jur;
            GridMods_Sheet1.Columns[3].Width = _IC.MainFrm.SH.TwoWidths.TinWidth;
            GridMods_Sheet1.Columns[4].Width = _IC.MainFrm.SH.TwoWidths.TypeWidth;
            GridMods_Sheet1.Columns[5].Width = _IC.MainFrm.SH.TwoWidths.PrdWidth;
            GridMods_Sheet1.Columns[6].Width = _IC.MainFrm.SH.TwoWidths.DescWidth;
            GridMods_Sheet1.Columns[7].Width = _IC.MainFrm.SH.TwoWidths.SttWidth;
            GridMods_Sheet1.Columns[8].Width = _IC.MainFrm.SH.TwoWidths.GttWidth;

            // Columns 1 to 8 are locked so the cells cannot be edited. Column 0 is left as it is.
            GridMods_Sheet1.Columns[1].Locked = true;
            GridMods_Sheet1.Columns[2].Locked = true;
            GridMods_Sheet1.Columns[3].Locked = true;
            GridMods_Sheet1.Columns[4].Locked = true;
            GridMods_Sheet1.Columns[5].Locked = true;
            GridMods_Sheet1.Columns[6].Locked = true;
            GridMods_Sheet1.Columns[7].Locked = true;
            GridMods_Sheet1.Columns[8].Locked = true;
            // Column 5 (Tax Period) is left out of the left alignment and keeps its default
            // alignment.
            GridMods_Sheet1.Columns[2].HorizontalAlignment = CellHorizontalAlignment.Left;
            GridMods_Sheet1.Columns[3].HorizontalAlignment = CellHorizontalAlignment.Left;
            GridMods_Sheet1.Columns[4].HorizontalAlignment = CellHorizontalAlignment.Left;
            GridMods_Sheet1.Columns[6].HorizontalAlignment = CellHorizontalAlignment.Left;
            GridMods_Sheet1.Columns[7].HorizontalAlignment = CellHorizontalAlignment.Left;
            GridMods_Sheet1.Columns[8].HorizontalAlignment = CellHorizontalAlignment.Left;

            GridMods_Sheet1.Columns[6].HorizontalAlignment = CellHorizontalAlignment.Left;

            // Header and row heights are copied from the sizer controls so they follow those
            // controls' current heights. Only rows that already exist are resized, so call this
            // after the rows are loaded.
            GridMods_Sheet1.ColumnHeader.Rows[0].Height = RowHeader20sizer.Height;
            foreach (Row r in GridMods_Sheet1.Rows)
            {
                r.VerticalAlignment = CellVerticalAlignment.Center;
                r.Height = Row18sizer.Height;
            }
        }

        /// <summary>
        /// Only each extent's FirstColumn is checked, so a change spanning several columns records
        /// just its first one. Columns outside 2 to 8 are ignored. TwoWidths must already exist,
        /// which FormatModGrid ensures.
        /// </summary>
        protected override void GridMods_ColumnWidthChanged(object sender, FarPoint.Win.Spread.ColumnWidthChangedEventArgs e)
        {
            for (int i = 0; i < e.ColumnList.Count; i++)
            {
                ColumnWidthChangeExtents ext = (ColumnWidthChangeExtents)e.ColumnList[i];
                if (2 == ext.FirstColumn)
                    _IC.MainFrm.SH.TwoWidths.Jur = GridMods_Sheet1.Columns[ext.FirstColumn].Width;
                if (3 == ext.FirstColumn)
                    _IC.MainFrm.SH.TwoWidths.TinWidth = GridMods_Sheet1.Columns[ext.FirstColumn].Width;
                if (4 == ext.FirstColumn)
                    _IC.MainFrm.SH.TwoWidths.TypeWidth = GridMods_Sheet1.Columns[ext.FirstColumn].Width;
                if (5 == ext.FirstColumn)
                    _IC.MainFrm.SH.TwoWidths.PrdWidth = GridMods_Sheet1.Columns[ext.FirstColumn].Width;
                if (6 == ext.FirstColumn)
                    _IC.MainFrm.SH.TwoWidths.DescWidth = GridMods_Sheet1.Columns[ext.FirstColumn].Width;
                if (7 == ext.FirstColumn)
                    _IC.MainFrm.SH.TwoWidths.SttWidth = GridMods_Sheet1.Columns[ext.FirstColumn].Width;
                if (8 == ext.FirstColumn)
                    _IC.MainFrm.SH.TwoWidths.GttWidth = GridMods_Sheet1.Columns[ext.FirstColumn].Width;
            }
        }

        /// <summary>
        /// Wired to GridMods.EnterCell in InitializeComponent. It resets the grid selection and the
        /// module list of the control at _IC.CompareCommonModulesSelect.
        /// </summary>
        private void GridMods_EnterCell(object sender, EnterCellEventArgs e)
        {
            _IC.CompareCommonModulesSelect.GridMods_Sheet1.ClearSelection();
            _IC.CompareCommonModulesSelect.ModulesSelected.Clear();
        }
        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit Dispose call, then lets the base
            // class release its own controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            FarPoint.Win.Spread.CellType.CornerRenderer cornerRenderer2 = new FarPoint.Win.Spread.CellType.CornerRenderer();
            FarPoint.Win.Spread.CellType.ColumnHeaderRenderer columnHeaderRenderer2 = new FarPoint.Win.Spread.CellType.ColumnHeaderRenderer();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridMods)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridMods_Sheet1)).BeginInit();
            this.panel4.SuspendLayout();
            this.SuspendLayout();

            panel1.BackColor = System.Drawing.SystemColors.Control;
            panel1.Location = new System.Drawing.Point(10, 0);
            panel1.Size = new System.Drawing.Size(443, 25);

            panel2.Location = new System.Drawing.Point(10, 218);
            panel2.Size = new System.Drawing.Size(443, 10);

            GridMods.HorizontalScrollBar.Buttons = new FarPoint.Win.Spread.FpScrollBarButtonCollection("BackwardLineButton,ThumbTrack,ForwardLineButton");
            GridMods.HorizontalScrollBar.Name = "";
            GridMods.HorizontalScrollBar.Renderer = null;
            GridMods.HorizontalScrollBar.TabIndex = 2;
            GridMods.Size = new System.Drawing.Size(443, 193);
            GridMods.VerticalScrollBar.Buttons = new FarPoint.Win.Spread.FpScrollBarButtonCollection("BackwardLineButton,ThumbTrack,ForwardLineButton");
            GridMods.VerticalScrollBar.Name = "";
            GridMods.VerticalScrollBar.Renderer = null;
            GridMods.VerticalScrollBar.TabIndex = 3;
            this.GridMods.EnterCell += new FarPoint.Win.Spread.EnterCellEventHandler(this.GridMods_EnterCell);
            this.GridMods.SetActiveViewport(0, -1, -1);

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
            this.GridMods_Sheet1.ColumnHeader.Columns.Default.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.GridMods_Sheet1.ColumnHeader.DefaultStyle.NoteIndicatorColor = System.Drawing.Color.Red;
            this.GridMods_Sheet1.ColumnHeader.DefaultStyle.Parent = "ColumnHeaderEnhanced";
            this.GridMods_Sheet1.ColumnHeader.DefaultStyle.Renderer = columnHeaderRenderer2;
            this.GridMods_Sheet1.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.GridMods_Sheet1.ColumnHeader.Rows.Default.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.GridMods_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.GridMods_Sheet1.RowHeader.Visible = false;
            this.GridMods_Sheet1.SheetCornerStyle.NoteIndicatorColor = System.Drawing.Color.Red;
            this.GridMods_Sheet1.SheetCornerStyle.Parent = "CornerEnhanced";
            this.GridMods_Sheet1.SheetCornerStyle.Renderer = cornerRenderer2;
            this.GridMods_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            

            this.btnSelect.Location = new System.Drawing.Point(-1001, 7);
            this.lblJurs.Location = new System.Drawing.Point(29, 12);
            this.panel4.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel4.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.panel4.Size = new System.Drawing.Size(453, 228);
            columnHeaderRenderer2.Name = "columnHeaderRenderer2";
            columnHeaderRenderer2.TextRotationAngle = 0D;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CompareTwoModuleSelectCtrl";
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
