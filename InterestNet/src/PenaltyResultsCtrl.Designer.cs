namespace InterestNet
{
    partial class PenaltyResultsCtrl
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.btnTransCancel = new System.Windows.Forms.Button();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.pnlOpt = new System.Windows.Forms.Panel();
            this.rdoPDF = new System.Windows.Forms.RadioButton();
            this.rdoPrint = new System.Windows.Forms.RadioButton();
            this.rdoView = new System.Windows.Forms.RadioButton();
            this.lbl = new System.Windows.Forms.Label();
            this.btnReport = new System.Windows.Forms.Button();
            this.btnForm = new System.Windows.Forms.Button();
            this.pnlbody = new System.Windows.Forms.Panel();
            this.lblhead2 = new System.Windows.Forms.Label();
            this.lblHeadEx = new System.Windows.Forms.Label();
            this.lblSuggest = new System.Windows.Forms.Label();
            this.lblExisting = new System.Windows.Forms.Label();
            this.lblNote = new System.Windows.Forms.Label();
            this.lbExisting = new FarPoint.Win.Spread.FpSpread();
            this.lbExisting_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.lbSuggested = new FarPoint.Win.Spread.FpSpread();
            this.lbSuggested_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.pnlHeader.SuspendLayout();
            this.pnlOpt.SuspendLayout();
            this.pnlbody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lbExisting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbExisting_Sheet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbSuggested)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbSuggested_Sheet1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnTransCancel
            // 
            this.btnTransCancel.Image = global::InterestNet.Properties.Resources.buttonClose2;
            this.btnTransCancel.Location = new System.Drawing.Point(7, 6);
            this.btnTransCancel.Name = "btnTransCancel";
            this.btnTransCancel.Size = new System.Drawing.Size(26, 26);
            this.btnTransCancel.TabIndex = 22;
            this.btnTransCancel.UseVisualStyleBackColor = true;
            this.btnTransCancel.Click += new System.EventHandler(this.btnTransCancel_Click);
            // 
            // pnlHeader
            // 
            this.pnlHeader.Controls.Add(this.pnlOpt);
            this.pnlHeader.Controls.Add(this.lbl);
            this.pnlHeader.Controls.Add(this.btnTransCancel);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(811, 37);
            this.pnlHeader.TabIndex = 23;
            // 
            // pnlOpt
            // 
            this.pnlOpt.Controls.Add(this.rdoPDF);
            this.pnlOpt.Controls.Add(this.rdoPrint);
            this.pnlOpt.Controls.Add(this.rdoView);
            this.pnlOpt.Location = new System.Drawing.Point(393, 2);
            this.pnlOpt.Name = "pnlOpt";
            this.pnlOpt.Size = new System.Drawing.Size(178, 29);
            this.pnlOpt.TabIndex = 26;
            this.pnlOpt.Visible = false;
            // 
            // rdoPDF
            // 
            this.rdoPDF.AutoSize = true;
            this.rdoPDF.Location = new System.Drawing.Point(118, 9);
            this.rdoPDF.Name = "rdoPDF";
            this.rdoPDF.Size = new System.Drawing.Size(46, 17);
            this.rdoPDF.TabIndex = 2;
            this.rdoPDF.Text = "PDF";
            this.rdoPDF.UseVisualStyleBackColor = true;
            // 
            // rdoPrint
            // 
            this.rdoPrint.AutoSize = true;
            this.rdoPrint.Location = new System.Drawing.Point(57, 9);
            this.rdoPrint.Name = "rdoPrint";
            this.rdoPrint.Size = new System.Drawing.Size(55, 17);
            this.rdoPrint.TabIndex = 1;
            this.rdoPrint.Text = "Printer";
            this.rdoPrint.UseVisualStyleBackColor = true;
            // 
            // rdoView
            // 
            this.rdoView.AutoSize = true;
            this.rdoView.Checked = true;
            this.rdoView.Location = new System.Drawing.Point(3, 9);
            this.rdoView.Name = "rdoView";
            this.rdoView.Size = new System.Drawing.Size(48, 17);
            this.rdoView.TabIndex = 0;
            this.rdoView.TabStop = true;
            this.rdoView.Text = "View";
            this.rdoView.UseVisualStyleBackColor = true;
            // 
            // lbl
            // 
            this.lbl.AutoSize = true;
            this.lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl.Location = new System.Drawing.Point(49, 13);
            this.lbl.Name = "lbl";
            this.lbl.Size = new System.Drawing.Size(95, 13);
            this.lbl.TabIndex = 23;
            this.lbl.Text = "Penalty Results";
            // 
            // btnReport
            // 
            this.btnReport.Location = new System.Drawing.Point(7, 219);
            this.btnReport.Name = "btnReport";
            this.btnReport.Size = new System.Drawing.Size(75, 23);
            this.btnReport.TabIndex = 25;
            this.btnReport.Text = "Report";
            this.btnReport.UseVisualStyleBackColor = true;
            this.btnReport.Click += new System.EventHandler(this.btnReport_Click);
            // 
            // btnForm
            // 
            this.btnForm.Location = new System.Drawing.Point(88, 219);
            this.btnForm.Name = "btnForm";
            this.btnForm.Size = new System.Drawing.Size(75, 23);
            this.btnForm.TabIndex = 24;
            this.btnForm.Text = "Form";
            this.btnForm.UseVisualStyleBackColor = true;
            this.btnForm.Click += new System.EventHandler(this.btnForm_Click);
            // 
            // pnlbody
            // 
            this.pnlbody.Controls.Add(this.lbSuggested);
            this.pnlbody.Controls.Add(this.lbExisting);
            this.pnlbody.Controls.Add(this.lblhead2);
            this.pnlbody.Controls.Add(this.btnForm);
            this.pnlbody.Controls.Add(this.btnReport);
            this.pnlbody.Controls.Add(this.lblHeadEx);
            this.pnlbody.Controls.Add(this.lblSuggest);
            this.pnlbody.Controls.Add(this.lblExisting);
            this.pnlbody.Controls.Add(this.lblNote);
            this.pnlbody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlbody.Location = new System.Drawing.Point(0, 37);
            this.pnlbody.Name = "pnlbody";
            this.pnlbody.Size = new System.Drawing.Size(811, 258);
            this.pnlbody.TabIndex = 24;
            // 
            // lblhead2
            // 
            this.lblhead2.AutoSize = true;
            this.lblhead2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblhead2.Location = new System.Drawing.Point(411, 30);
            this.lblhead2.Name = "lblhead2";
            this.lblhead2.Size = new System.Drawing.Size(350, 13);
            this.lblhead2.TabIndex = 27;
            this.lblhead2.Text = "Code           Date                            Amount         Start               Adj/End   ";
            // 
            // lblHeadEx
            // 
            this.lblHeadEx.AutoSize = true;
            this.lblHeadEx.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeadEx.Location = new System.Drawing.Point(9, 30);
            this.lblHeadEx.Name = "lblHeadEx";
            this.lblHeadEx.Size = new System.Drawing.Size(350, 13);
            this.lblHeadEx.TabIndex = 26;
            this.lblHeadEx.Text = "Code           Date                            Amount         Start               Adj/End   ";
            // 
            // lblSuggest
            // 
            this.lblSuggest.AutoSize = true;
            this.lblSuggest.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSuggest.Location = new System.Drawing.Point(510, 14);
            this.lblSuggest.Name = "lblSuggest";
            this.lblSuggest.Size = new System.Drawing.Size(157, 13);
            this.lblSuggest.TabIndex = 25;
            this.lblSuggest.Text = "Computed Penalty Transactions";
            // 
            // lblExisting
            // 
            this.lblExisting.AutoSize = true;
            this.lblExisting.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExisting.Location = new System.Drawing.Point(112, 14);
            this.lblExisting.Name = "lblExisting";
            this.lblExisting.Size = new System.Drawing.Size(145, 13);
            this.lblExisting.TabIndex = 24;
            this.lblExisting.Text = "Existing Penalty Transactions";
            // 
            // lblNote
            // 
            this.lblNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNote.Location = new System.Drawing.Point(86, 184);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(647, 29);
            this.lblNote.TabIndex = 2;
            this.lblNote.Text = "Note:  These results reflect the TOTAL penalty.  The amount(s) to be posted to the transcript must consider any existing transactions related to this penalty.";
            // 
            // lbExisting
            // 
            this.lbExisting.AccessibleDescription = "";
            this.lbExisting.ColumnSplitBoxPolicy = FarPoint.Win.Spread.SplitBoxPolicy.Never;
            this.lbExisting.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.lbExisting.Location = new System.Drawing.Point(7, 46);
            this.lbExisting.Name = "lbExisting";
            this.lbExisting.RowSplitBoxPolicy = FarPoint.Win.Spread.SplitBoxPolicy.Never;
            this.lbExisting.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.lbExisting_Sheet1});
            this.lbExisting.Size = new System.Drawing.Size(380, 121);
            this.lbExisting.TabIndex = 28;
            this.lbExisting.SetActiveViewport(0, -1, -1);
            // 
            // lbExisting_Sheet1
            // 
            this.lbExisting_Sheet1.Reset();
            this.lbExisting_Sheet1.SheetName = "Sheet1";
            this.lbExisting_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.lbExisting_Sheet1.ColumnCount = 5;
            this.lbExisting_Sheet1.RowCount = 0;
            this.lbExisting_Sheet1.ActiveColumnIndex = -1;
            this.lbExisting_Sheet1.ActiveRowIndex = -1;
            this.lbExisting_Sheet1.ColumnHeader.Visible = false;
            this.lbExisting_Sheet1.HorizontalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.None);
            this.lbExisting_Sheet1.OperationMode = FarPoint.Win.Spread.OperationMode.ReadOnly;
            this.lbExisting_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.lbExisting_Sheet1.RowHeader.Visible = false;
            this.lbExisting_Sheet1.VerticalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.None);
            this.lbExisting_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // lbSuggested
            // 
            this.lbSuggested.AccessibleDescription = "";
            this.lbSuggested.ColumnSplitBoxPolicy = FarPoint.Win.Spread.SplitBoxPolicy.Never;
            this.lbSuggested.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.lbSuggested.Location = new System.Drawing.Point(414, 46);
            this.lbSuggested.Name = "lbSuggested";
            this.lbSuggested.RowSplitBoxPolicy = FarPoint.Win.Spread.SplitBoxPolicy.Never;
            this.lbSuggested.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.lbSuggested_Sheet1});
            this.lbSuggested.Size = new System.Drawing.Size(380, 121);
            this.lbSuggested.TabIndex = 29;
            this.lbSuggested.SetActiveViewport(0, -1, -1);
            // 
            // lbSuggested_Sheet1
            // 
            this.lbSuggested_Sheet1.Reset();
            this.lbSuggested_Sheet1.SheetName = "Sheet1";
            this.lbSuggested_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.lbSuggested_Sheet1.ColumnCount = 5;
            this.lbSuggested_Sheet1.RowCount = 0;
            this.lbSuggested_Sheet1.ActiveColumnIndex = -1;
            this.lbSuggested_Sheet1.ActiveRowIndex = -1;
            this.lbSuggested_Sheet1.ColumnFooterSheetCornerStyle.NoteIndicatorColor = System.Drawing.Color.Red;
            this.lbSuggested_Sheet1.ColumnHeader.Visible = false;
            this.lbSuggested_Sheet1.HorizontalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.None);
            this.lbSuggested_Sheet1.OperationMode = FarPoint.Win.Spread.OperationMode.ReadOnly;
            this.lbSuggested_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.lbSuggested_Sheet1.RowHeader.Visible = false;
            this.lbSuggested_Sheet1.VerticalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.None);
            this.lbSuggested_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // PenaltyResultsCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlbody);
            this.Controls.Add(this.pnlHeader);
            this.Name = "PenaltyResultsCtrl";
            this.Size = new System.Drawing.Size(811, 295);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlOpt.ResumeLayout(false);
            this.pnlOpt.PerformLayout();
            this.pnlbody.ResumeLayout(false);
            this.pnlbody.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lbExisting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbExisting_Sheet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbSuggested)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbSuggested_Sheet1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnTransCancel;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Panel pnlbody;
        private System.Windows.Forms.Button btnForm;
        private System.Windows.Forms.Label lbl;
        private System.Windows.Forms.Label lblHeadEx;
        private System.Windows.Forms.Label lblSuggest;
        private System.Windows.Forms.Label lblExisting;
        private System.Windows.Forms.Label lblNote;
        private System.Windows.Forms.Label lblhead2;
        private System.Windows.Forms.Button btnReport;
        private System.Windows.Forms.Panel pnlOpt;
        private System.Windows.Forms.RadioButton rdoPDF;
        private System.Windows.Forms.RadioButton rdoPrint;
        private System.Windows.Forms.RadioButton rdoView;
        private FarPoint.Win.Spread.FpSpread lbSuggested;
        private FarPoint.Win.Spread.SheetView lbSuggested_Sheet1;
        private FarPoint.Win.Spread.FpSpread lbExisting;
        private FarPoint.Win.Spread.SheetView lbExisting_Sheet1;
    }
}
