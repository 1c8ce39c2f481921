namespace InterestNet
{
    partial class AssignPurchasedLicFrm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (_analTINLicStatus != null)
            {
                _analTINLicStatus.Dispose();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssignPurchasedLicFrm));
            this.lblRunToDate = new System.Windows.Forms.Label();
            this.ddbRunTo = new IxdaRix.DMIDateBox();
            this.txtAvailable = new System.Windows.Forms.TextBox();
            this.lblLicsAvail = new System.Windows.Forms.Label();
            this.pnlbuttons = new System.Windows.Forms.Panel();
            this.btnProcess = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnPurchase = new System.Windows.Forms.Button();
            this.sprdTINS = new FarPoint.Win.Spread.FpSpread();
            this.sprdTINS_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.col90h20sizer = new System.Windows.Forms.Label();
            this.col60sizer = new System.Windows.Forms.Label();
            this.col100sizer = new System.Windows.Forms.Label();
            this.pnlbuttons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprdTINS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdTINS_Sheet1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblRunToDate
            // 
            this.lblRunToDate.AutoSize = true;
            this.lblRunToDate.Location = new System.Drawing.Point(27, 19);
            this.lblRunToDate.Name = "lblRunToDate";
            this.lblRunToDate.Size = new System.Drawing.Size(69, 13);
            this.lblRunToDate.TabIndex = 0;
            this.lblRunToDate.Text = "Run To Date";
            // 
            // ddbRunTo
            // 
            this.ddbRunTo.BeepOnError = false;
            this.ddbRunTo.DmiBlankDateAllowed = false;
            this.ddbRunTo.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
            this.ddbRunTo.HidePromptOnLeave = false;
            this.ddbRunTo.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.ddbRunTo.IRSDate = true;
            this.ddbRunTo.Location = new System.Drawing.Point(30, 36);
            this.ddbRunTo.Mask = "00/00/0000";
            this.ddbRunTo.MaxLength = 10;
            this.ddbRunTo.Name = "ddbRunTo";
            this.ddbRunTo.PeriodValue = false;
            this.ddbRunTo.PromptChar = ' ';
            this.ddbRunTo.ReadOnly = true;
            this.ddbRunTo.Size = new System.Drawing.Size(66, 20);
            this.ddbRunTo.TabIndex = 1;
            this.ddbRunTo.ValidatingType = null;
            // 
            // txtAvailable
            // 
            this.txtAvailable.Location = new System.Drawing.Point(350, 36);
            this.txtAvailable.Name = "txtAvailable";
            this.txtAvailable.ReadOnly = true;
            this.txtAvailable.Size = new System.Drawing.Size(50, 20);
            this.txtAvailable.TabIndex = 2;
            this.txtAvailable.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblLicsAvail
            // 
            this.lblLicsAvail.AutoSize = true;
            this.lblLicsAvail.Location = new System.Drawing.Point(215, 39);
            this.lblLicsAvail.Name = "lblLicsAvail";
            this.lblLicsAvail.Size = new System.Drawing.Size(130, 13);
            this.lblLicsAvail.TabIndex = 3;
            this.lblLicsAvail.Text = "Tax Id Licenses available:";
            // 
            // pnlbuttons
            // 
            this.pnlbuttons.BackColor = System.Drawing.Color.Gainsboro;
            this.pnlbuttons.Controls.Add(this.btnProcess);
            this.pnlbuttons.Controls.Add(this.btnCancel);
            this.pnlbuttons.Controls.Add(this.btnPurchase);
            this.pnlbuttons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlbuttons.Location = new System.Drawing.Point(0, 242);
            this.pnlbuttons.Name = "pnlbuttons";
            this.pnlbuttons.Size = new System.Drawing.Size(427, 59);
            this.pnlbuttons.TabIndex = 4;
            // 
            // btnProcess
            // 
            this.btnProcess.Location = new System.Drawing.Point(350, 24);
            this.btnProcess.Name = "btnProcess";
            this.btnProcess.Size = new System.Drawing.Size(62, 23);
            this.btnProcess.TabIndex = 2;
            this.btnProcess.Text = "Process";
            this.btnProcess.UseVisualStyleBackColor = true;
            this.btnProcess.Click += new System.EventHandler(this.btnProcess_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(282, 24);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(62, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnPurchase
            // 
            this.btnPurchase.Location = new System.Drawing.Point(23, 24);
            this.btnPurchase.Name = "btnPurchase";
            this.btnPurchase.Size = new System.Drawing.Size(156, 23);
            this.btnPurchase.TabIndex = 0;
            this.btnPurchase.Text = "Purchase Tax ID Licenses";
            this.btnPurchase.UseVisualStyleBackColor = true;
            this.btnPurchase.Click += new System.EventHandler(this.btnPurchase_Click);
            // 
            // sprdTINS
            // 
            this.sprdTINS.AccessibleDescription = "";
            this.sprdTINS.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.sprdTINS.Location = new System.Drawing.Point(30, 62);
            this.sprdTINS.Name = "sprdTINS";
            this.sprdTINS.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.sprdTINS_Sheet1});
            this.sprdTINS.Size = new System.Drawing.Size(370, 161);
            this.sprdTINS.TabIndex = 5;
            this.sprdTINS.ButtonClicked += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.sprdTINS_ButtonClicked);
            this.sprdTINS.SetActiveViewport(0, -1, -1);
            // 
            // sprdTINS_Sheet1
            // 
            this.sprdTINS_Sheet1.Reset();
            this.sprdTINS_Sheet1.SheetName = "Sheet1";
            this.sprdTINS_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.sprdTINS_Sheet1.ColumnCount = 6;
            this.sprdTINS_Sheet1.RowCount = 0;
            this.sprdTINS_Sheet1.ActiveColumnIndex = -1;
            this.sprdTINS_Sheet1.ActiveRowIndex = -1;
            this.sprdTINS_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.sprdTINS_Sheet1.RowHeader.Visible = false;
            this.sprdTINS_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // col90h20sizer
            // 
            this.col90h20sizer.Location = new System.Drawing.Point(97, 122);
            this.col90h20sizer.Name = "col90h20sizer";
            this.col90h20sizer.Size = new System.Drawing.Size(90, 18);
            this.col90h20sizer.TabIndex = 6;
            this.col90h20sizer.Text = "label1";
            // 
            // col60sizer
            // 
            this.col60sizer.Location = new System.Drawing.Point(97, 142);
            this.col60sizer.Name = "col60sizer";
            this.col60sizer.Size = new System.Drawing.Size(60, 20);
            this.col60sizer.TabIndex = 7;
            this.col60sizer.Text = "label1";
            // 
            // col100sizer
            // 
            this.col100sizer.Location = new System.Drawing.Point(89, 172);
            this.col100sizer.Name = "col100sizer";
            this.col100sizer.Size = new System.Drawing.Size(100, 20);
            this.col100sizer.TabIndex = 8;
            this.col100sizer.Text = "label1";
            // 
            // AssignPurchasedLicFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(427, 301);
            this.Controls.Add(this.sprdTINS);
            this.Controls.Add(this.pnlbuttons);
            this.Controls.Add(this.lblLicsAvail);
            this.Controls.Add(this.txtAvailable);
            this.Controls.Add(this.ddbRunTo);
            this.Controls.Add(this.lblRunToDate);
            this.Controls.Add(this.col90h20sizer);
            this.Controls.Add(this.col60sizer);
            this.Controls.Add(this.col100sizer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AssignPurchasedLicFrm";
            this.Text = "Assign Purchased Licenses to Tax IDs";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AssignPurchasedLicFrm_FormClosing);
            this.Load += new System.EventHandler(this.AssignPurchasedLicFrm_Load);
            this.pnlbuttons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sprdTINS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdTINS_Sheet1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lblRunToDate;
        private IxdaRix.DMIDateBox ddbRunTo;
        private System.Windows.Forms.TextBox txtAvailable;
        private System.Windows.Forms.Label lblLicsAvail;
        private System.Windows.Forms.Panel pnlbuttons;
        private System.Windows.Forms.Button btnProcess;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnPurchase;
        private FarPoint.Win.Spread.FpSpread sprdTINS;
        private FarPoint.Win.Spread.SheetView sprdTINS_Sheet1;
        private System.Windows.Forms.Label col90h20sizer;
        private System.Windows.Forms.Label col60sizer;
        private System.Windows.Forms.Label col100sizer;
    }
}
