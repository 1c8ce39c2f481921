namespace InterestNet
{
    partial class ModuleSelectionCtrl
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblSelMods = new System.Windows.Forms.Label();
            this.lblModCnt = new System.Windows.Forms.Label();
            this.chkViewAll = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.GridMods = new FarPoint.Win.Spread.FpSpread();
            this.GridMods_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.row20sizer = new System.Windows.Forms.Label();
            this.RowHeader20sizer = new System.Windows.Forms.Label();
            FarPoint.Win.Spread.CellType.CheckBoxCellType checkBoxCellType1 = new FarPoint.Win.Spread.CellType.CheckBoxCellType();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridMods)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridMods_Sheet1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel1.Controls.Add(this.lblSelMods);
            this.panel1.Controls.Add(this.lblModCnt);
            this.panel1.Controls.Add(this.chkViewAll);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panel1.Size = new System.Drawing.Size(846, 21);
            this.panel1.TabIndex = 8;
            // 
            // lblSelMods
            // 
            this.lblSelMods.AutoSize = true;
            this.lblSelMods.Location = new System.Drawing.Point(316, 3);
            this.lblSelMods.Name = "lblSelMods";
            this.lblSelMods.Size = new System.Drawing.Size(92, 13);
            this.lblSelMods.TabIndex = 10;
            this.lblSelMods.Text = "Selected Modules";
            // 
            // lblModCnt
            // 
            this.lblModCnt.AutoSize = true;
            this.lblModCnt.Location = new System.Drawing.Point(128, 3);
            this.lblModCnt.Name = "lblModCnt";
            this.lblModCnt.Size = new System.Drawing.Size(77, 13);
            this.lblModCnt.TabIndex = 9;
            this.lblModCnt.Text = "Total Modules ";
            // 
            // chkViewAll
            // 
            this.chkViewAll.AutoSize = true;
            this.chkViewAll.Location = new System.Drawing.Point(6, 3);
            this.chkViewAll.Name = "chkViewAll";
            this.chkViewAll.Size = new System.Drawing.Size(63, 17);
            this.chkViewAll.TabIndex = 8;
            this.chkViewAll.Text = "View All";
            this.chkViewAll.UseVisualStyleBackColor = true;
            this.chkViewAll.Click += new System.EventHandler(this.chkViewAll_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.GridMods);
            this.panel2.Controls.Add(this.row20sizer);
            this.panel2.Controls.Add(this.RowHeader20sizer);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 21);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(846, 179);
            this.panel2.TabIndex = 9;
            // 
            // GridMods
            // 
            this.GridMods.AccessibleDescription = "GridMods, Sheet1, Row 0, Column 0, ";
            this.GridMods.AllowEditorReservedLocations = false;
            this.GridMods.AutoClipboard = false;
            this.GridMods.BackColor = System.Drawing.Color.White;
            this.GridMods.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridMods.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Always;
            this.GridMods.Location = new System.Drawing.Point(0, 0);
            this.GridMods.Name = "GridMods";
            this.GridMods.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.GridMods.ScrollBarTrackPolicy = FarPoint.Win.Spread.ScrollBarTrackPolicy.Vertical;
            this.GridMods.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.GridMods_Sheet1});
            this.GridMods.Size = new System.Drawing.Size(846, 179);
            this.GridMods.TabIndex = 8;
            this.GridMods.ColumnWidthChanged += new FarPoint.Win.Spread.ColumnWidthChangedEventHandler(this.GridMods_ColumnWidthChanged);
            this.GridMods.SelectionChanged += new FarPoint.Win.Spread.SelectionChangedEventHandler(this.GridMods_SelectionChanged);
            this.GridMods.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.GridMods_CellClick);
            this.GridMods.CellDoubleClick += new FarPoint.Win.Spread.CellClickEventHandler(this.GridMods_CellDoubleClick);
            this.GridMods.MouseHover += new System.EventHandler(this.GridMods_MouseHover);
            // 
            // GridMods_Sheet1
            // 
            this.GridMods_Sheet1.Reset();
            this.GridMods_Sheet1.SheetName = "Sheet1";
            // Formulas and custom names must be loaded with R1C1 reference style
            this.GridMods_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.GridMods_Sheet1.ColumnCount = 10;
            this.GridMods_Sheet1.RowCount = 1;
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
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 8).Value = "GATT";
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 8).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridMods_Sheet1.ColumnHeader.Cells.Get(0, 9).Value = "LCU";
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
            this.GridMods_Sheet1.Columns.Get(8).Label = "GATT";
            this.GridMods_Sheet1.Columns.Get(8).VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            this.GridMods_Sheet1.Columns.Get(8).Width = 66F;
            this.GridMods_Sheet1.OperationMode = FarPoint.Win.Spread.OperationMode.RowMode;
            this.GridMods_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.GridMods_Sheet1.RowHeader.Visible = false;
            this.GridMods_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // row20sizer
            // 
            this.row20sizer.Location = new System.Drawing.Point(237, 85);
            this.row20sizer.Name = "row20sizer";
            this.row20sizer.Size = new System.Drawing.Size(100, 18);
            this.row20sizer.TabIndex = 9;
            this.row20sizer.Text = "label1";
            this.row20sizer.Visible = false;
            // 
            // RowHeader20sizer
            // 
            this.RowHeader20sizer.Location = new System.Drawing.Point(373, 79);
            this.RowHeader20sizer.Name = "RowHeader20sizer";
            this.RowHeader20sizer.Size = new System.Drawing.Size(100, 20);
            this.RowHeader20sizer.TabIndex = 25;
            this.RowHeader20sizer.Text = "label9";
            this.RowHeader20sizer.Visible = false;
            // 
            // ModuleSelectionCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "ModuleSelectionCtrl";
            this.Size = new System.Drawing.Size(846, 200);
            this.Leave += new System.EventHandler(this.ModuleSelectionCtrl_Leave);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridMods)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridMods_Sheet1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        protected FarPoint.Win.Spread.SheetView GridMods_Sheet1;
        public FarPoint.Win.Spread.FpSpread GridMods;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox chkViewAll;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label row20sizer;
        private System.Windows.Forms.Label lblSelMods;
        private System.Windows.Forms.Label lblModCnt;
        private System.Windows.Forms.Label RowHeader20sizer;
    }
}
