namespace InterestNet
{
    partial class ExportModuleSelectCtrl
    {
        #region Component Designer generated code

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            FarPoint.Win.Spread.CellType.CornerRenderer cornerRenderer1 = new FarPoint.Win.Spread.CellType.CornerRenderer();
            FarPoint.Win.Spread.CellType.ColumnHeaderRenderer columnHeaderRenderer1 = new FarPoint.Win.Spread.CellType.ColumnHeaderRenderer();
            this.panel5 = new System.Windows.Forms.Panel();
            this.rbViewUnselected = new System.Windows.Forms.RadioButton();
            this.rbViewSelected = new System.Windows.Forms.RadioButton();
            this.rbViewAll = new System.Windows.Forms.RadioButton();
            this.lblHeader = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridMods)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridMods_Sheet1)).BeginInit();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel5);
            this.panel1.Controls.Add(this.lblHeader);
            this.panel1.Controls.SetChildIndex(this.lblHeader, 0);
            this.panel1.Controls.SetChildIndex(this.panel5, 0);
            this.panel1.Controls.SetChildIndex(this.cmbJuris, 0);
            this.panel1.Controls.SetChildIndex(this.chkViewAll, 0);
            this.panel1.Controls.SetChildIndex(this.lblJurs, 0);
            // 
            // GridMods
            // 
            this.GridMods.HorizontalScrollBar.Buttons = new FarPoint.Win.Spread.FpScrollBarButtonCollection("BackwardLineButton,ThumbTrack,ForwardLineButton");
            this.GridMods.HorizontalScrollBar.Name = "";
            this.GridMods.HorizontalScrollBar.Renderer = null;
            this.GridMods.HorizontalScrollBar.TabIndex = 2;
            this.GridMods.VerticalScrollBar.Buttons = new FarPoint.Win.Spread.FpScrollBarButtonCollection("BackwardLineButton,ThumbTrack,ForwardLineButton");
            this.GridMods.VerticalScrollBar.Name = "";
            this.GridMods.VerticalScrollBar.Renderer = null;
            this.GridMods.VerticalScrollBar.TabIndex = 3;
            this.GridMods.SetActiveViewport(0, -1, -1);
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
            // columnHeaderRenderer1
            // 
            columnHeaderRenderer1.Name = "columnHeaderRenderer1";
            columnHeaderRenderer1.TextRotationAngle = 0D;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.rbViewUnselected);
            this.panel5.Controls.Add(this.rbViewSelected);
            this.panel5.Controls.Add(this.rbViewAll);
            this.panel5.Location = new System.Drawing.Point(294, 3);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(486, 30);
            this.panel5.TabIndex = 3;
            // 
            // rbViewUnselected
            // 
            this.rbViewUnselected.AutoSize = true;
            this.rbViewUnselected.Location = new System.Drawing.Point(327, 6);
            this.rbViewUnselected.Name = "rbViewUnselected";
            this.rbViewUnselected.Size = new System.Drawing.Size(105, 17);
            this.rbViewUnselected.TabIndex = 2;
            this.rbViewUnselected.Text = "View Unselected";
            this.rbViewUnselected.UseVisualStyleBackColor = true;
            this.rbViewUnselected.CheckedChanged += new System.EventHandler(this.rbViewUnselected_CheckedChanged);
            // 
            // rbViewSelected
            // 
            this.rbViewSelected.AutoSize = true;
            this.rbViewSelected.Location = new System.Drawing.Point(162, 6);
            this.rbViewSelected.Name = "rbViewSelected";
            this.rbViewSelected.Size = new System.Drawing.Size(93, 17);
            this.rbViewSelected.TabIndex = 1;
            this.rbViewSelected.Text = "View Selected";
            this.rbViewSelected.UseVisualStyleBackColor = true;
            this.rbViewSelected.CheckedChanged += new System.EventHandler(this.rbViewSelected_CheckedChanged);
            // 
            // rbViewAll
            // 
            this.rbViewAll.AutoSize = true;
            this.rbViewAll.Checked = true;
            this.rbViewAll.Location = new System.Drawing.Point(23, 6);
            this.rbViewAll.Name = "rbViewAll";
            this.rbViewAll.Size = new System.Drawing.Size(62, 17);
            this.rbViewAll.TabIndex = 0;
            this.rbViewAll.TabStop = true;
            this.rbViewAll.Text = "View All";
            this.rbViewAll.UseVisualStyleBackColor = true;
            this.rbViewAll.CheckedChanged += new System.EventHandler(this.rbViewAll_CheckedChanged);
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Location = new System.Drawing.Point(18, 13);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(142, 13);
            this.lblHeader.TabIndex = 4;
            this.lblHeader.Text = "Highlight Module(s) to Export";
            // 
            // ExportModuleSelectCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ExportModuleSelectCtrl";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridMods)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridMods_Sheet1)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.ResumeLayout(false);

        }


        #endregion

        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.RadioButton rbViewUnselected;
        private System.Windows.Forms.RadioButton rbViewSelected;
        private System.Windows.Forms.RadioButton rbViewAll;
        private System.Windows.Forms.Label lblHeader;
    }
}
