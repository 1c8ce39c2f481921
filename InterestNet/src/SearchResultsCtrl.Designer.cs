namespace InterestNet
    {                                                                                  
    partial class SearchResultsCtrl                                                    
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
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lblSearchRslts = new System.Windows.Forms.Label();
            this.pnlSprd = new System.Windows.Forms.Panel();
            this.sprdSearchResults = new FarPoint.Win.Spread.FpSpread();
            this.sprdSearchResults_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.Row20sizer = new System.Windows.Forms.Label();
            this.pnlBot = new System.Windows.Forms.Panel();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.pnlRight = new System.Windows.Forms.Panel();
            this.pnlTop.SuspendLayout();
            this.pnlSprd.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprdSearchResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdSearchResults_Sheet1)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.lblSearchRslts);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(781, 30);
            this.pnlTop.TabIndex = 0;
            // 
            // lblSearchRslts
            // 
            this.lblSearchRslts.AutoSize = true;
            this.lblSearchRslts.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSearchRslts.Location = new System.Drawing.Point(36, 10);
            this.lblSearchRslts.Name = "lblSearchRslts";
            this.lblSearchRslts.Size = new System.Drawing.Size(93, 13);
            this.lblSearchRslts.TabIndex = 0;
            this.lblSearchRslts.Text = "Search Results";
            // 
            // pnlSprd
            // 
            this.pnlSprd.Controls.Add(this.sprdSearchResults);
            this.pnlSprd.Controls.Add(this.Row20sizer);
            this.pnlSprd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSprd.Location = new System.Drawing.Point(39, 30);
            this.pnlSprd.Name = "pnlSprd";
            this.pnlSprd.Size = new System.Drawing.Size(704, 234);
            this.pnlSprd.TabIndex = 1;
            // 
            // sprdSearchResults
            // 
            this.sprdSearchResults.AccessibleDescription = "";
            this.sprdSearchResults.BackColor = System.Drawing.SystemColors.Control;
            this.sprdSearchResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sprdSearchResults.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.sprdSearchResults.Location = new System.Drawing.Point(0, 0);
            this.sprdSearchResults.Name = "sprdSearchResults";
            this.sprdSearchResults.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.sprdSearchResults.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.sprdSearchResults_Sheet1});
            this.sprdSearchResults.Size = new System.Drawing.Size(704, 234);
            this.sprdSearchResults.TabIndex = 0;
            this.sprdSearchResults.ColumnWidthChanged += new FarPoint.Win.Spread.ColumnWidthChangedEventHandler(this.sprdSearchResults_ColumnWidthChanged);
            this.sprdSearchResults.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.sprdSearchResults_CellClick);
            this.sprdSearchResults.CellDoubleClick += new FarPoint.Win.Spread.CellClickEventHandler(this.sprdSearchResults_CellDoubleClick);
            // 
            // sprdSearchResults_Sheet1
            // 
            this.sprdSearchResults_Sheet1.Reset();
            this.sprdSearchResults_Sheet1.SheetName = "Sheet1";
            // Formulas and custom names must be loaded with R1C1 reference style
            this.sprdSearchResults_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.sprdSearchResults_Sheet1.ColumnCount = 12;
            this.sprdSearchResults_Sheet1.RowCount = 0;
            this.sprdSearchResults_Sheet1.ActiveColumnIndex = -1;
            this.sprdSearchResults_Sheet1.ActiveRowIndex = -1;
            this.sprdSearchResults_Sheet1.ColumnHeader.Cells.Get(0, 0).Value = "Taxpayer";
            this.sprdSearchResults_Sheet1.ColumnHeader.Cells.Get(0, 1).Value = "Taxpayerdesc";
            this.sprdSearchResults_Sheet1.ColumnHeader.Cells.Get(0, 2).Value = "Tax Type";
            this.sprdSearchResults_Sheet1.ColumnHeader.Cells.Get(0, 3).Value = "Period";
            this.sprdSearchResults_Sheet1.ColumnHeader.Cells.Get(0, 4).Value = "Ref";
            this.sprdSearchResults_Sheet1.ColumnHeader.Cells.Get(0, 5).Value = "Code";
            this.sprdSearchResults_Sheet1.ColumnHeader.Cells.Get(0, 6).Value = "Code /Desc";
            this.sprdSearchResults_Sheet1.ColumnHeader.Cells.Get(0, 7).Value = "Amount";
            this.sprdSearchResults_Sheet1.ColumnHeader.Cells.Get(0, 8).Value = "Date";
            this.sprdSearchResults_Sheet1.ColumnHeader.Cells.Get(0, 9).Value = "Start";
            this.sprdSearchResults_Sheet1.ColumnHeader.Cells.Get(0, 10).Value = "Adj/End";
            this.sprdSearchResults_Sheet1.ColumnHeader.Cells.Get(0, 11).Value = "UniqueID";
            this.sprdSearchResults_Sheet1.HorizontalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.None);
            this.sprdSearchResults_Sheet1.OperationMode = FarPoint.Win.Spread.OperationMode.ReadOnly;
            this.sprdSearchResults_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.sprdSearchResults_Sheet1.RowHeader.Visible = false;
            this.sprdSearchResults_Sheet1.VerticalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.None);
            this.sprdSearchResults_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // Row20sizer
            // 
            this.Row20sizer.Location = new System.Drawing.Point(256, 128);
            this.Row20sizer.Name = "Row20sizer";
            this.Row20sizer.Size = new System.Drawing.Size(100, 18);
            this.Row20sizer.TabIndex = 1;
            this.Row20sizer.Text = "label1";
            this.Row20sizer.Visible = false;
            // 
            // pnlBot
            // 
            this.pnlBot.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBot.Location = new System.Drawing.Point(0, 264);
            this.pnlBot.Name = "pnlBot";
            this.pnlBot.Size = new System.Drawing.Size(781, 16);
            this.pnlBot.TabIndex = 2;
            // 
            // pnlLeft
            // 
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeft.Location = new System.Drawing.Point(0, 30);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(39, 234);
            this.pnlLeft.TabIndex = 0;
            // 
            // pnlRight
            // 
            this.pnlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlRight.Location = new System.Drawing.Point(743, 30);
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Size = new System.Drawing.Size(38, 234);
            this.pnlRight.TabIndex = 1;
            // 
            // SearchResultsCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlSprd);
            this.Controls.Add(this.pnlRight);
            this.Controls.Add(this.pnlLeft);
            this.Controls.Add(this.pnlBot);
            this.Controls.Add(this.pnlTop);
            this.Name = "SearchResultsCtrl";
            this.Size = new System.Drawing.Size(781, 280);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.pnlSprd.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sprdSearchResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdSearchResults_Sheet1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Panel pnlSprd;
        private System.Windows.Forms.Panel pnlBot;
        private System.Windows.Forms.Panel pnlLeft;
        private System.Windows.Forms.Panel pnlRight;
        private System.Windows.Forms.Label lblSearchRslts;
        private FarPoint.Win.Spread.FpSpread sprdSearchResults;
        private FarPoint.Win.Spread.SheetView sprdSearchResults_Sheet1;
        private System.Windows.Forms.Label Row20sizer;


        }
    }
