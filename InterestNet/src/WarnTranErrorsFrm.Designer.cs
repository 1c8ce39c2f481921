namespace InterestNet
{
    partial class WarnTranErrorsFrm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WarnTranErrorsFrm));
            this.sprdTranErrors = new FarPoint.Win.Spread.FpSpread();
            this.sprdTranErrors_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.btnViewReport = new System.Windows.Forms.Button();
            this.btnIgnore = new System.Windows.Forms.Button();
            this.btnReturn = new System.Windows.Forms.Button();
            this.lblModTaxId = new System.Windows.Forms.Label();
            this.lblYrMon = new System.Windows.Forms.Label();
            this.lblTaxType = new System.Windows.Forms.Label();
            this.lblMessage1 = new System.Windows.Forms.Label();
            this.lblMessage2 = new System.Windows.Forms.Label();
            this.lblTaxpayData = new System.Windows.Forms.Label();
            this.lblyrmnData = new System.Windows.Forms.Label();
            this.lblTaxTypeData = new System.Windows.Forms.Label();
            this.pnlOpt = new System.Windows.Forms.Panel();
            this.rdoPDF = new System.Windows.Forms.RadioButton();
            this.rdoPrint = new System.Windows.Forms.RadioButton();
            this.rdoView = new System.Windows.Forms.RadioButton();
            this.lblRef = new System.Windows.Forms.Label();
            this.lblTC = new System.Windows.Forms.Label();
            this.lblType = new System.Windows.Forms.Label();
            this.lblDate = new System.Windows.Forms.Label();
            this.lblStart = new System.Windows.Forms.Label();
            this.lblAdj = new System.Windows.Forms.Label();
            this.lblTrn1 = new System.Windows.Forms.Label();
            this.lblTrn2 = new System.Windows.Forms.Label();
            this.lblDesc = new System.Windows.Forms.Label();
            this.lblDescText = new System.Windows.Forms.Label();
            this.col60h20sizer = new System.Windows.Forms.Label();
            this.col200sizer = new System.Windows.Forms.Label();
            this.col120sizer = new System.Windows.Forms.Label();
            this.col90sizer = new System.Windows.Forms.Label();
            this.col80sizer = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.sprdTranErrors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdTranErrors_Sheet1)).BeginInit();
            this.pnlOpt.SuspendLayout();
            this.SuspendLayout();
            // 
            // sprdTranErrors
            // 
            this.sprdTranErrors.AccessibleDescription = "";
            this.sprdTranErrors.ColumnSplitBoxAlignment = FarPoint.Win.Spread.SplitBoxAlignment.Trailing;
            this.sprdTranErrors.ColumnSplitBoxPolicy = FarPoint.Win.Spread.SplitBoxPolicy.Never;
            this.sprdTranErrors.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Always;
            this.sprdTranErrors.Location = new System.Drawing.Point(6, 127);
            this.sprdTranErrors.Name = "sprdTranErrors";
            this.sprdTranErrors.RowSplitBoxAlignment = FarPoint.Win.Spread.SplitBoxAlignment.Trailing;
            this.sprdTranErrors.RowSplitBoxPolicy = FarPoint.Win.Spread.SplitBoxPolicy.Never;
            this.sprdTranErrors.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.sprdTranErrors_Sheet1});
            this.sprdTranErrors.Size = new System.Drawing.Size(675, 132);
            this.sprdTranErrors.TabIndex = 0;
            this.sprdTranErrors.CellDoubleClick += new FarPoint.Win.Spread.CellClickEventHandler(this.sprdTranErrors_CellDoubleClick);
            this.sprdTranErrors.SetActiveViewport(0, -1, -1);
            // 
            // sprdTranErrors_Sheet1
            // 
            this.sprdTranErrors_Sheet1.Reset();
            this.sprdTranErrors_Sheet1.SheetName = "Sheet1";
            this.sprdTranErrors_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.sprdTranErrors_Sheet1.ColumnCount = 8;
            this.sprdTranErrors_Sheet1.RowCount = 0;
            this.sprdTranErrors_Sheet1.ActiveColumnIndex = -1;
            this.sprdTranErrors_Sheet1.ActiveRowIndex = -1;
            this.sprdTranErrors_Sheet1.ColumnHeader.Visible = false;
            this.sprdTranErrors_Sheet1.HorizontalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.None);
            this.sprdTranErrors_Sheet1.OperationMode = FarPoint.Win.Spread.OperationMode.ReadOnly;
            this.sprdTranErrors_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.sprdTranErrors_Sheet1.RowHeader.Visible = false;
            this.sprdTranErrors_Sheet1.VerticalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.None);
            this.sprdTranErrors_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // btnViewReport
            // 
            this.btnViewReport.Location = new System.Drawing.Point(155, 271);
            this.btnViewReport.Name = "btnViewReport";
            this.btnViewReport.Size = new System.Drawing.Size(75, 23);
            this.btnViewReport.TabIndex = 1;
            this.btnViewReport.Text = "Vew Report";
            this.btnViewReport.UseVisualStyleBackColor = true;
            this.btnViewReport.Click += new System.EventHandler(this.btnViewReport_Click);
            // 
            // btnIgnore
            // 
            this.btnIgnore.Location = new System.Drawing.Point(288, 271);
            this.btnIgnore.Name = "btnIgnore";
            this.btnIgnore.Size = new System.Drawing.Size(75, 23);
            this.btnIgnore.TabIndex = 2;
            this.btnIgnore.Text = "Ignore";
            this.btnIgnore.UseVisualStyleBackColor = true;
            this.btnIgnore.Click += new System.EventHandler(this.btnIgnore_Click);
            // 
            // btnReturn
            // 
            this.btnReturn.Location = new System.Drawing.Point(419, 271);
            this.btnReturn.Name = "btnReturn";
            this.btnReturn.Size = new System.Drawing.Size(75, 23);
            this.btnReturn.TabIndex = 3;
            this.btnReturn.Text = "Return";
            this.btnReturn.UseVisualStyleBackColor = true;
            this.btnReturn.Click += new System.EventHandler(this.btnReturn_Click);
            // 
            // lblModTaxId
            // 
            this.lblModTaxId.AutoSize = true;
            this.lblModTaxId.Location = new System.Drawing.Point(19, 15);
            this.lblModTaxId.Name = "lblModTaxId";
            this.lblModTaxId.Size = new System.Drawing.Size(92, 13);
            this.lblModTaxId.TabIndex = 4;
            this.lblModTaxId.Text = "Module Taxpayer:";
            // 
            // lblYrMon
            // 
            this.lblYrMon.AutoSize = true;
            this.lblYrMon.Location = new System.Drawing.Point(234, 15);
            this.lblYrMon.Name = "lblYrMon";
            this.lblYrMon.Size = new System.Drawing.Size(67, 13);
            this.lblYrMon.TabIndex = 5;
            this.lblYrMon.Text = "Year/Month:";
            // 
            // lblTaxType
            // 
            this.lblTaxType.AutoSize = true;
            this.lblTaxType.Location = new System.Drawing.Point(369, 15);
            this.lblTaxType.Name = "lblTaxType";
            this.lblTaxType.Size = new System.Drawing.Size(55, 13);
            this.lblTaxType.TabIndex = 6;
            this.lblTaxType.Text = "Tax Type:";
            // 
            // lblMessage1
            // 
            this.lblMessage1.Location = new System.Drawing.Point(72, 38);
            this.lblMessage1.Name = "lblMessage1";
            this.lblMessage1.Size = new System.Drawing.Size(462, 29);
            this.lblMessage1.TabIndex = 7;
            this.lblMessage1.Text = "The following entries have errors.  Choose Return to return and correct the errors.  Double-click on an entry below to view specific error(s).";
            // 
            // lblMessage2
            // 
            this.lblMessage2.Location = new System.Drawing.Point(72, 73);
            this.lblMessage2.Name = "lblMessage2";
            this.lblMessage2.Size = new System.Drawing.Size(462, 15);
            this.lblMessage2.TabIndex = 8;
            this.lblMessage2.Text = "Entries containing errors that are not corrected will not be used in calculating interest.";
            // 
            // lblTaxpayData
            // 
            this.lblTaxpayData.AutoSize = true;
            this.lblTaxpayData.Location = new System.Drawing.Point(114, 15);
            this.lblTaxpayData.Name = "lblTaxpayData";
            this.lblTaxpayData.Size = new System.Drawing.Size(38, 13);
            this.lblTaxpayData.TabIndex = 9;
            this.lblTaxpayData.Text = "txtidno";
            // 
            // lblyrmnData
            // 
            this.lblyrmnData.AutoSize = true;
            this.lblyrmnData.Location = new System.Drawing.Point(301, 15);
            this.lblyrmnData.Name = "lblyrmnData";
            this.lblyrmnData.Size = new System.Drawing.Size(46, 13);
            this.lblyrmnData.TabIndex = 10;
            this.lblyrmnData.Text = "txtyrmon";
            // 
            // lblTaxTypeData
            // 
            this.lblTaxTypeData.AutoSize = true;
            this.lblTaxTypeData.Location = new System.Drawing.Point(426, 15);
            this.lblTaxTypeData.Name = "lblTaxTypeData";
            this.lblTaxTypeData.Size = new System.Drawing.Size(68, 13);
            this.lblTaxTypeData.TabIndex = 11;
            this.lblTaxTypeData.Text = "txtTtypedesc";
            // 
            // pnlOpt
            // 
            this.pnlOpt.Controls.Add(this.rdoPDF);
            this.pnlOpt.Controls.Add(this.rdoPrint);
            this.pnlOpt.Controls.Add(this.rdoView);
            this.pnlOpt.Location = new System.Drawing.Point(577, 45);
            this.pnlOpt.Name = "pnlOpt";
            this.pnlOpt.Size = new System.Drawing.Size(66, 43);
            this.pnlOpt.TabIndex = 12;
            this.pnlOpt.Visible = false;
            // 
            // rdoPDF
            // 
            this.rdoPDF.AutoSize = true;
            this.rdoPDF.Location = new System.Drawing.Point(3, 57);
            this.rdoPDF.Name = "rdoPDF";
            this.rdoPDF.Size = new System.Drawing.Size(46, 17);
            this.rdoPDF.TabIndex = 2;
            this.rdoPDF.Text = "PDF";
            this.rdoPDF.UseVisualStyleBackColor = true;
            // 
            // rdoPrint
            // 
            this.rdoPrint.AutoSize = true;
            this.rdoPrint.Location = new System.Drawing.Point(3, 34);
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
            this.rdoView.Location = new System.Drawing.Point(3, 11);
            this.rdoView.Name = "rdoView";
            this.rdoView.Size = new System.Drawing.Size(48, 17);
            this.rdoView.TabIndex = 0;
            this.rdoView.TabStop = true;
            this.rdoView.Text = "View";
            this.rdoView.UseVisualStyleBackColor = true;
            // 
            // lblRef
            // 
            this.lblRef.AutoSize = true;
            this.lblRef.Location = new System.Drawing.Point(19, 110);
            this.lblRef.Name = "lblRef";
            this.lblRef.Size = new System.Drawing.Size(34, 13);
            this.lblRef.TabIndex = 13;
            this.lblRef.Text = "Ref #";
            // 
            // lblTC
            // 
            this.lblTC.AutoSize = true;
            this.lblTC.Location = new System.Drawing.Point(68, 110);
            this.lblTC.Name = "lblTC";
            this.lblTC.Size = new System.Drawing.Size(91, 13);
            this.lblTC.TabIndex = 14;
            this.lblTC.Text = "Transaction Code";
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Location = new System.Drawing.Point(305, 110);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(31, 13);
            this.lblType.TabIndex = 15;
            this.lblType.Text = "Type";
            // 
            // lblDate
            // 
            this.lblDate.AutoSize = true;
            this.lblDate.Location = new System.Drawing.Point(416, 110);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(30, 13);
            this.lblDate.TabIndex = 16;
            this.lblDate.Text = "Date";
            // 
            // lblStart
            // 
            this.lblStart.AutoSize = true;
            this.lblStart.Location = new System.Drawing.Point(505, 110);
            this.lblStart.Name = "lblStart";
            this.lblStart.Size = new System.Drawing.Size(29, 13);
            this.lblStart.TabIndex = 17;
            this.lblStart.Text = "Start";
            // 
            // lblAdj
            // 
            this.lblAdj.AutoSize = true;
            this.lblAdj.Location = new System.Drawing.Point(584, 110);
            this.lblAdj.Name = "lblAdj";
            this.lblAdj.Size = new System.Drawing.Size(52, 13);
            this.lblAdj.TabIndex = 18;
            this.lblAdj.Text = "Adj / End";
            // 
            // lblTrn1
            // 
            this.lblTrn1.AutoSize = true;
            this.lblTrn1.Location = new System.Drawing.Point(305, 95);
            this.lblTrn1.Name = "lblTrn1";
            this.lblTrn1.Size = new System.Drawing.Size(63, 13);
            this.lblTrn1.TabIndex = 19;
            this.lblTrn1.Text = "Transaction";
            // 
            // lblTrn2
            // 
            this.lblTrn2.AutoSize = true;
            this.lblTrn2.Location = new System.Drawing.Point(416, 95);
            this.lblTrn2.Name = "lblTrn2";
            this.lblTrn2.Size = new System.Drawing.Size(63, 13);
            this.lblTrn2.TabIndex = 20;
            this.lblTrn2.Text = "Transaction";
            // 
            // lblDesc
            // 
            this.lblDesc.AutoSize = true;
            this.lblDesc.Location = new System.Drawing.Point(505, 15);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(60, 13);
            this.lblDesc.TabIndex = 21;
            this.lblDesc.Text = "Description";
            // 
            // lblDescText
            // 
            this.lblDescText.AutoSize = true;
            this.lblDescText.Location = new System.Drawing.Point(571, 15);
            this.lblDescText.Name = "lblDescText";
            this.lblDescText.Size = new System.Drawing.Size(0, 13);
            this.lblDescText.TabIndex = 22;
            // 
            // col60h20sizer
            // 
            this.col60h20sizer.Location = new System.Drawing.Point(95, 184);
            this.col60h20sizer.Name = "col60h20sizer";
            this.col60h20sizer.Size = new System.Drawing.Size(60, 18);
            this.col60h20sizer.TabIndex = 23;
            this.col60h20sizer.Text = "label1";
            // 
            // col200sizer
            // 
            this.col200sizer.Location = new System.Drawing.Point(170, 184);
            this.col200sizer.Name = "col200sizer";
            this.col200sizer.Size = new System.Drawing.Size(200, 20);
            this.col200sizer.TabIndex = 24;
            this.col200sizer.Text = "label1";
            // 
            // col120sizer
            // 
            this.col120sizer.Location = new System.Drawing.Point(99, 153);
            this.col120sizer.Name = "col120sizer";
            this.col120sizer.Size = new System.Drawing.Size(120, 20);
            this.col120sizer.TabIndex = 25;
            this.col120sizer.Text = "label1";
            // 
            // col90sizer
            // 
            this.col90sizer.Location = new System.Drawing.Point(241, 153);
            this.col90sizer.Name = "col90sizer";
            this.col90sizer.Size = new System.Drawing.Size(90, 20);
            this.col90sizer.TabIndex = 26;
            this.col90sizer.Text = "label1";
            // 
            // col80sizer
            // 
            this.col80sizer.Location = new System.Drawing.Point(386, 153);
            this.col80sizer.Name = "col80sizer";
            this.col80sizer.Size = new System.Drawing.Size(80, 20);
            this.col80sizer.TabIndex = 27;
            this.col80sizer.Text = "label1";
            // 
            // WarnTranErrorsFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(687, 305);
            this.Controls.Add(this.lblDescText);
            this.Controls.Add(this.lblDesc);
            this.Controls.Add(this.lblTrn2);
            this.Controls.Add(this.lblTrn1);
            this.Controls.Add(this.lblAdj);
            this.Controls.Add(this.lblStart);
            this.Controls.Add(this.lblDate);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.lblTC);
            this.Controls.Add(this.lblRef);
            this.Controls.Add(this.pnlOpt);
            this.Controls.Add(this.lblTaxTypeData);
            this.Controls.Add(this.lblyrmnData);
            this.Controls.Add(this.lblTaxpayData);
            this.Controls.Add(this.lblMessage2);
            this.Controls.Add(this.lblMessage1);
            this.Controls.Add(this.lblTaxType);
            this.Controls.Add(this.lblYrMon);
            this.Controls.Add(this.lblModTaxId);
            this.Controls.Add(this.btnReturn);
            this.Controls.Add(this.btnIgnore);
            this.Controls.Add(this.btnViewReport);
            this.Controls.Add(this.sprdTranErrors);
            this.Controls.Add(this.col60h20sizer);
            this.Controls.Add(this.col120sizer);
            this.Controls.Add(this.col200sizer);
            this.Controls.Add(this.col90sizer);
            this.Controls.Add(this.col80sizer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WarnTranErrorsFrm";
            this.Text = "Transaction Line Errors";
            this.Load += new System.EventHandler(this.WarnTranErrorsFrm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.sprdTranErrors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdTranErrors_Sheet1)).EndInit();
            this.pnlOpt.ResumeLayout(false);
            this.pnlOpt.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private FarPoint.Win.Spread.FpSpread sprdTranErrors;
        private FarPoint.Win.Spread.SheetView sprdTranErrors_Sheet1;
        private System.Windows.Forms.Button btnViewReport;
        private System.Windows.Forms.Button btnIgnore;
        private System.Windows.Forms.Button btnReturn;
        private System.Windows.Forms.Label lblModTaxId;
        private System.Windows.Forms.Label lblYrMon;
        private System.Windows.Forms.Label lblTaxType;
        private System.Windows.Forms.Label lblMessage1;
        private System.Windows.Forms.Label lblMessage2;
        private System.Windows.Forms.Label lblTaxpayData;
        private System.Windows.Forms.Label lblyrmnData;
        private System.Windows.Forms.Label lblTaxTypeData;
        private System.Windows.Forms.Panel pnlOpt;
        private System.Windows.Forms.RadioButton rdoPDF;
        private System.Windows.Forms.RadioButton rdoPrint;
        private System.Windows.Forms.RadioButton rdoView;
        private System.Windows.Forms.Label lblRef;
        private System.Windows.Forms.Label lblTC;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.Label lblDate;
        private System.Windows.Forms.Label lblStart;
        private System.Windows.Forms.Label lblAdj;
        private System.Windows.Forms.Label lblTrn1;
        private System.Windows.Forms.Label lblTrn2;
        private System.Windows.Forms.Label lblDesc;
        private System.Windows.Forms.Label lblDescText;
        private System.Windows.Forms.Label col60h20sizer;
        private System.Windows.Forms.Label col200sizer;
        private System.Windows.Forms.Label col120sizer;
        private System.Windows.Forms.Label col90sizer;
        private System.Windows.Forms.Label col80sizer;
    }
}
