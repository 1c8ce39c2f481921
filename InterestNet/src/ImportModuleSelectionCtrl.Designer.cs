using System;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using System.Drawing;
using System.Windows.Forms;

namespace InterestNet
{
    partial class ImportModuleSelectionCtrl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            FarPoint.Win.Spread.CellType.ColumnHeaderRenderer columnHeaderRenderer1 = new FarPoint.Win.Spread.CellType.ColumnHeaderRenderer();
            FarPoint.Win.Spread.CellType.CornerRenderer cornerRenderer1 = new FarPoint.Win.Spread.CellType.CornerRenderer();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridMods)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridMods_Sheet1)).BeginInit();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // GridMods.HorizontalScrollBar
            // 
            ((FarPoint.Win.Spread.FpScrollBar)(this.GridMods.HorizontalScrollBar)).Buttons = new FarPoint.Win.Spread.FpScrollBarButtonCollection("BackwardLineButton,ThumbTrack,ForwardLineButton");
            this.GridMods.HorizontalScrollBar.Name = "";
            ((FarPoint.Win.Spread.FpScrollBar)(this.GridMods.HorizontalScrollBar)).Renderer = null;
            this.GridMods.HorizontalScrollBar.TabIndex = 2;
            // 
            // GridMods.VerticalScrollBar
            // 
            ((FarPoint.Win.Spread.FpScrollBar)(this.GridMods.VerticalScrollBar)).Buttons = new FarPoint.Win.Spread.FpScrollBarButtonCollection("BackwardLineButton,ThumbTrack,ForwardLineButton");
            this.GridMods.VerticalScrollBar.Name = "";
            ((FarPoint.Win.Spread.FpScrollBar)(this.GridMods.VerticalScrollBar)).Renderer = null;
            this.GridMods.VerticalScrollBar.TabIndex = 3;
            // 
            // GridMods_Sheet1
            // 
            this.GridMods_Sheet1.SheetName = "Sheet1";
            // Formulas and custom names must be loaded with R1C1 reference style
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
            columnHeaderRenderer1.Name = "";
            columnHeaderRenderer1.TextRotationAngle = 0D;
            this.GridMods_Sheet1.ColumnHeader.DefaultStyle.Renderer = columnHeaderRenderer1;
            this.GridMods_Sheet1.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.GridMods_Sheet1.ColumnHeader.Rows.Default.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.GridMods_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.GridMods_Sheet1.RowHeader.Visible = false;
            this.GridMods_Sheet1.SheetCornerStyle.NoteIndicatorColor = System.Drawing.Color.Red;
            this.GridMods_Sheet1.SheetCornerStyle.Parent = "CornerEnhanced";
            this.GridMods_Sheet1.SheetCornerStyle.Renderer = cornerRenderer1;
            this.GridMods_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // lblModSelected
            // 
            this.lblModSelected.Visible = false;
            // 
            // lblModCount
            // 
            this.lblModCount.Visible = false;
            // 
            // ImportModuleSelectionCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ImportModuleSelectionCtrl";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridMods)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridMods_Sheet1)).EndInit();
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
