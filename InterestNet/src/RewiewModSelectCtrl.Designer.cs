namespace InterestNet
{
    partial class RewiewModSelectCtrl
    {
        private System.ComponentModel.IContainer components = null;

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
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.sprdSelected = new FarPoint.Win.Spread.FpSpread();
            this.sprdSelected_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.col70h19sizer = new System.Windows.Forms.Label();
            this.col50sizer = new System.Windows.Forms.Label();
            this.col40sizer = new System.Windows.Forms.Label();
            this.col15ch20sizer = new System.Windows.Forms.Label();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprdSelected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdSelected_Sheet1)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.lblTitle);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(286, 20);
            this.pnlTop.TabIndex = 0;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(-2, 4);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(92, 13);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Selected Modules";
            // 
            // sprdSelected
            // 
            this.sprdSelected.AccessibleDescription = "";
            this.sprdSelected.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sprdSelected.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.sprdSelected.Location = new System.Drawing.Point(0, 20);
            this.sprdSelected.Name = "sprdSelected";
            this.sprdSelected.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.sprdSelected_Sheet1});
            this.sprdSelected.Size = new System.Drawing.Size(286, 165);
            this.sprdSelected.TabIndex = 1;
            this.sprdSelected.EnterCell += new FarPoint.Win.Spread.EnterCellEventHandler(this.sprdSelected_EnterCell);
            this.sprdSelected.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.sprdSelected_CellClick);
            this.sprdSelected.SetActiveViewport(0, -1, -1);
            // 
            // sprdSelected_Sheet1
            // 
            this.sprdSelected_Sheet1.Reset();
            this.sprdSelected_Sheet1.SheetName = "Sheet1";
            this.sprdSelected_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.sprdSelected_Sheet1.ColumnCount = 5;
            this.sprdSelected_Sheet1.RowCount = 0;
            this.sprdSelected_Sheet1.ActiveColumnIndex = -1;
            this.sprdSelected_Sheet1.ActiveRowIndex = -1;
            this.sprdSelected_Sheet1.ColumnHeader.Visible = false;
            this.sprdSelected_Sheet1.OperationMode = FarPoint.Win.Spread.OperationMode.RowMode;
            this.sprdSelected_Sheet1.RowHeader.Visible = false;
            this.sprdSelected_Sheet1.VerticalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.None);
            this.sprdSelected_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // col70h19sizer
            // 
            this.col70h19sizer.Location = new System.Drawing.Point(171, 51);
            this.col70h19sizer.Name = "col70h19sizer";
            this.col70h19sizer.Size = new System.Drawing.Size(70, 18);
            this.col70h19sizer.TabIndex = 2;
            this.col70h19sizer.Text = "label1";
            // 
            // col50sizer
            // 
            this.col50sizer.Location = new System.Drawing.Point(108, 83);
            this.col50sizer.Name = "col50sizer";
            this.col50sizer.Size = new System.Drawing.Size(50, 19);
            this.col50sizer.TabIndex = 3;
            this.col50sizer.Text = "label1";
            // 
            // col40sizer
            // 
            this.col40sizer.Location = new System.Drawing.Point(108, 102);
            this.col40sizer.Name = "col40sizer";
            this.col40sizer.Size = new System.Drawing.Size(40, 19);
            this.col40sizer.TabIndex = 4;
            this.col40sizer.Text = "label1";
            // 
            // col15ch20sizer
            // 
            this.col15ch20sizer.Location = new System.Drawing.Point(143, 140);
            this.col15ch20sizer.Name = "col15ch20sizer";
            this.col15ch20sizer.Size = new System.Drawing.Size(15, 19);
            this.col15ch20sizer.TabIndex = 5;
            this.col15ch20sizer.Text = "label1";
            // 
            // RewiewModSelectCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sprdSelected);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.col70h19sizer);
            this.Controls.Add(this.col50sizer);
            this.Controls.Add(this.col40sizer);
            this.Controls.Add(this.col15ch20sizer);
            this.Name = "RewiewModSelectCtrl";
            this.Size = new System.Drawing.Size(286, 185);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprdSelected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdSelected_Sheet1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Label lblTitle;
        private FarPoint.Win.Spread.FpSpread sprdSelected;
        private FarPoint.Win.Spread.SheetView sprdSelected_Sheet1;
        private System.Windows.Forms.Label col70h19sizer;
        private System.Windows.Forms.Label col50sizer;
        private System.Windows.Forms.Label col40sizer;
        private System.Windows.Forms.Label col15ch20sizer;
    }
}
