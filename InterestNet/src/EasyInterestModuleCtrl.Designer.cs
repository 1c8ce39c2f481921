namespace InterestNet
{
    partial class EasyInterestModuleCtrl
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
            this.btnAddLine = new System.Windows.Forms.Button();
            this.lblTiltle = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.pnlBot = new System.Windows.Forms.Panel();
            this.lblOthDt = new System.Windows.Forms.Label();
            this.mtbOtherDtPrd = new IxdaRix.DMIDateBox();
            this.pnlLCU = new System.Windows.Forms.Panel();
            this.lblLCUDt = new System.Windows.Forms.Label();
            this.ntbHotAmount = new IxdaRix.NumericTextBox();
            this.chkResetLcu = new System.Windows.Forms.CheckBox();
            this.lblLCUAmt = new System.Windows.Forms.Label();
            this.ddbHot2Dt = new IxdaRix.DMIDateBox();
            this.lblResetDt = new System.Windows.Forms.Label();
            this.ddbHotDt = new IxdaRix.DMIDateBox();
            this.ntbGattAmt = new IxdaRix.NumericTextBox();
            this.chkLcu = new System.Windows.Forms.CheckBox();
            this.lblGAmt = new System.Windows.Forms.Label();
            this.chkGattOn = new System.Windows.Forms.CheckBox();
            this.lblTaxID = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.lblIntTbl = new System.Windows.Forms.Label();
            this.cmbIntTables = new System.Windows.Forms.ComboBox();
            this.lblLcuError = new System.Windows.Forms.Label();
            this.txtTaxId = new FileEditTextBox();
            this.txtName = new FileEditTextBox();
            this.pnlTop.SuspendLayout();
            this.pnlBot.SuspendLayout();
            this.pnlLCU.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.btnAddLine);
            this.pnlTop.Controls.Add(this.lblTiltle);
            this.pnlTop.Controls.Add(this.btnCancel);
            this.pnlTop.Controls.Add(this.btnSave);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(786, 39);
            this.pnlTop.TabIndex = 0;
            // 
            // btnAddLine
            // 
            this.btnAddLine.Image = global::InterestNet.Properties.Resources.add;
            this.btnAddLine.Location = new System.Drawing.Point(62, 11);
            this.btnAddLine.Name = "btnAddLine";
            this.btnAddLine.Size = new System.Drawing.Size(26, 26);
            this.btnAddLine.TabIndex = 2;
            this.btnAddLine.UseVisualStyleBackColor = true;
            this.btnAddLine.Click += new System.EventHandler(this.btnAddLine_Click);
            // 
            // lblTiltle
            // 
            this.lblTiltle.AutoSize = true;
            this.lblTiltle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTiltle.Location = new System.Drawing.Point(94, 16);
            this.lblTiltle.Name = "lblTiltle";
            this.lblTiltle.Size = new System.Drawing.Size(90, 17);
            this.lblTiltle.TabIndex = 25;
            this.lblTiltle.Text = "Easy Interest";
            // 
            // btnCancel
            // 
            this.btnCancel.Image = global::InterestNet.Properties.Resources.CancelSave;
            this.btnCancel.Location = new System.Drawing.Point(33, 11);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(26, 26);
            this.btnCancel.TabIndex = 23;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.EnabledChanged += new System.EventHandler(this.btnCancel_EnabledChanged);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Image = global::InterestNet.Properties.Resources.SaveBlue;
            this.btnSave.Location = new System.Drawing.Point(4, 11);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(26, 26);
            this.btnSave.TabIndex = 24;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.EnabledChanged += new System.EventHandler(this.btnSave_EnabledChanged);
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // pnlBot
            // 
            this.pnlBot.Controls.Add(this.lblOthDt);
            this.pnlBot.Controls.Add(this.mtbOtherDtPrd);
            this.pnlBot.Controls.Add(this.pnlLCU);
            this.pnlBot.Controls.Add(this.ntbGattAmt);
            this.pnlBot.Controls.Add(this.chkLcu);
            this.pnlBot.Controls.Add(this.lblGAmt);
            this.pnlBot.Controls.Add(this.chkGattOn);
            this.pnlBot.Controls.Add(this.txtTaxId);
            this.pnlBot.Controls.Add(this.txtName);
            this.pnlBot.Controls.Add(this.lblTaxID);
            this.pnlBot.Controls.Add(this.lblName);
            this.pnlBot.Controls.Add(this.lblIntTbl);
            this.pnlBot.Controls.Add(this.cmbIntTables);
            this.pnlBot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBot.Location = new System.Drawing.Point(0, 39);
            this.pnlBot.Name = "pnlBot";
            this.pnlBot.Size = new System.Drawing.Size(786, 194);
            this.pnlBot.TabIndex = 1;
            // 
            // lblOthDt
            // 
            this.lblOthDt.Location = new System.Drawing.Point(60, 133);
            this.lblOthDt.Name = "lblOthDt";
            this.lblOthDt.Size = new System.Drawing.Size(101, 38);
            this.lblOthDt.TabIndex = 29;
            this.lblOthDt.Text = "Ass/TaxPrd";
            this.lblOthDt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mtbOtherDtPrd
            // 
            this.mtbOtherDtPrd.BeepOnError = true;
            this.mtbOtherDtPrd.DmiBlankDateAllowed = true;
            this.mtbOtherDtPrd.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
            this.mtbOtherDtPrd.HidePromptOnLeave = true;
            this.mtbOtherDtPrd.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.mtbOtherDtPrd.IRSDate = true;
            this.mtbOtherDtPrd.Location = new System.Drawing.Point(168, 142);
            this.mtbOtherDtPrd.Mask = "00/00/0000";
            this.mtbOtherDtPrd.MaxLength = 10;
            this.mtbOtherDtPrd.Name = "mtbOtherDtPrd";
            this.mtbOtherDtPrd.PeriodValue = false;
            this.mtbOtherDtPrd.PromptChar = ' ';
            this.mtbOtherDtPrd.ShortcutsEnabled = false;
            this.mtbOtherDtPrd.Size = new System.Drawing.Size(67, 20);
            this.mtbOtherDtPrd.TabIndex = 28;
            this.mtbOtherDtPrd.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.mtbOtherDtPrd.ValidatingType = typeof(System.DateTime);
            this.mtbOtherDtPrd.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.mtbOtherDtPrd_DmiInvalidDate);
            // 
            // pnlLCU
            // 
            this.pnlLCU.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlLCU.Controls.Add(this.lblLCUDt);
            this.pnlLCU.Controls.Add(this.ntbHotAmount);
            this.pnlLCU.Controls.Add(this.chkResetLcu);
            this.pnlLCU.Controls.Add(this.lblLCUAmt);
            this.pnlLCU.Controls.Add(this.ddbHot2Dt);
            this.pnlLCU.Controls.Add(this.lblResetDt);
            this.pnlLCU.Controls.Add(this.ddbHotDt);
            this.pnlLCU.Location = new System.Drawing.Point(364, 103);
            this.pnlLCU.Name = "pnlLCU";
            this.pnlLCU.Size = new System.Drawing.Size(372, 68);
            this.pnlLCU.TabIndex = 19;
            this.pnlLCU.Leave += new System.EventHandler(this.pnlLCU_Leave);
            // 
            // lblLCUDt
            // 
            this.lblLCUDt.AutoSize = true;
            this.lblLCUDt.Location = new System.Drawing.Point(14, 11);
            this.lblLCUDt.Name = "lblLCUDt";
            this.lblLCUDt.Size = new System.Drawing.Size(30, 13);
            this.lblLCUDt.TabIndex = 14;
            this.lblLCUDt.Text = "Date";
            // 
            // ntbHotAmount
            // 
            this.ntbHotAmount.AllowNegitiveValues = false;
            this.ntbHotAmount.Currency = true;
            this.ntbHotAmount.CurrencySymbol = "";
            this.ntbHotAmount.DecimalPlaces = 2;
            this.ntbHotAmount.doubleValue = 0D;
            this.ntbHotAmount.Enabled = false;
            this.ntbHotAmount.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ntbHotAmount.Location = new System.Drawing.Point(208, 7);
            this.ntbHotAmount.MaxLen = 20;
            this.ntbHotAmount.Name = "ntbHotAmount";
            this.ntbHotAmount.OldVal = null;
            this.ntbHotAmount.Percent = false;
            this.ntbHotAmount.ReadOnly = true;
            this.ntbHotAmount.Size = new System.Drawing.Size(93, 20);
            this.ntbHotAmount.TabIndex = 7;
            this.ntbHotAmount.Text = "0.00";
            this.ntbHotAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ntbHotAmount.ValueError = false;
            this.ntbHotAmount.TextChanged += new System.EventHandler(this.ntbHotAmount_TextChanged);
            // 
            // chkResetLcu
            // 
            this.chkResetLcu.AutoSize = true;
            this.chkResetLcu.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkResetLcu.Location = new System.Drawing.Point(14, 40);
            this.chkResetLcu.Name = "chkResetLcu";
            this.chkResetLcu.Size = new System.Drawing.Size(151, 17);
            this.chkResetLcu.TabIndex = 8;
            this.chkResetLcu.Text = "Reset LCU at 12/31/1997";
            this.chkResetLcu.UseVisualStyleBackColor = true;
            this.chkResetLcu.CheckedChanged += new System.EventHandler(this.chkResetLcu_CheckedChanged);
            // 
            // lblLCUAmt
            // 
            this.lblLCUAmt.AutoSize = true;
            this.lblLCUAmt.Location = new System.Drawing.Point(159, 10);
            this.lblLCUAmt.Name = "lblLCUAmt";
            this.lblLCUAmt.Size = new System.Drawing.Size(43, 13);
            this.lblLCUAmt.TabIndex = 15;
            this.lblLCUAmt.Text = "Amount";
            // 
            // ddbHot2Dt
            // 
            this.ddbHot2Dt.BeepOnError = false;
            this.ddbHot2Dt.DmiBlankDateAllowed = true;
            this.ddbHot2Dt.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
            this.ddbHot2Dt.HidePromptOnLeave = false;
            this.ddbHot2Dt.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.ddbHot2Dt.IRSDate = true;
            this.ddbHot2Dt.Location = new System.Drawing.Point(258, 37);
            this.ddbHot2Dt.Mask = "00/00/0000";
            this.ddbHot2Dt.MaxLength = 10;
            this.ddbHot2Dt.Name = "ddbHot2Dt";
            this.ddbHot2Dt.PeriodValue = false;
            this.ddbHot2Dt.PromptChar = ' ';
            this.ddbHot2Dt.ShortcutsEnabled = false;
            this.ddbHot2Dt.Size = new System.Drawing.Size(72, 20);
            this.ddbHot2Dt.TabIndex = 9;
            this.ddbHot2Dt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ddbHot2Dt.ValidatingType = null;
            this.ddbHot2Dt.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.ddbHot2Dt_DmiInvalidDate);
            this.ddbHot2Dt.Leave += new System.EventHandler(this.ddbHot2Dt_Leave);
            // 
            // lblResetDt
            // 
            this.lblResetDt.AutoSize = true;
            this.lblResetDt.Location = new System.Drawing.Point(181, 40);
            this.lblResetDt.Name = "lblResetDt";
            this.lblResetDt.Size = new System.Drawing.Size(75, 13);
            this.lblResetDt.TabIndex = 18;
            this.lblResetDt.Text = "2nd LCU Date";
            // 
            // ddbHotDt
            // 
            this.ddbHotDt.BeepOnError = false;
            this.ddbHotDt.DmiBlankDateAllowed = false;
            this.ddbHotDt.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
            this.ddbHotDt.HidePromptOnLeave = false;
            this.ddbHotDt.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.ddbHotDt.IRSDate = true;
            this.ddbHotDt.Location = new System.Drawing.Point(50, 8);
            this.ddbHotDt.Mask = "00/00/0000";
            this.ddbHotDt.MaxLength = 10;
            this.ddbHotDt.Name = "ddbHotDt";
            this.ddbHotDt.PeriodValue = false;
            this.ddbHotDt.PromptChar = ' ';
            this.ddbHotDt.ShortcutsEnabled = false;
            this.ddbHotDt.Size = new System.Drawing.Size(76, 20);
            this.ddbHotDt.TabIndex = 6;
            this.ddbHotDt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ddbHotDt.ValidatingType = null;
            this.ddbHotDt.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.ddbHotDt_DmiInvalidDate);
            this.ddbHotDt.Enter += new System.EventHandler(this.ddbHotDt_Enter);
            this.ddbHotDt.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ddbHotDt_KeyUp);
            // 
            // ntbGattAmt
            // 
            this.ntbGattAmt.AllowNegitiveValues = false;
            this.ntbGattAmt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ntbGattAmt.Currency = true;
            this.ntbGattAmt.CurrencySymbol = "";
            this.ntbGattAmt.DecimalPlaces = 2;
            this.ntbGattAmt.doubleValue = 0D;
            this.ntbGattAmt.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ntbGattAmt.Location = new System.Drawing.Point(168, 112);
            this.ntbGattAmt.MaxLen = 20;
            this.ntbGattAmt.Name = "ntbGattAmt";
            this.ntbGattAmt.OldVal = null;
            this.ntbGattAmt.Percent = false;
            this.ntbGattAmt.Size = new System.Drawing.Size(137, 20);
            this.ntbGattAmt.TabIndex = 4;
            this.ntbGattAmt.Text = "0.00";
            this.ntbGattAmt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ntbGattAmt.ValueError = false;
            this.ntbGattAmt.TextChanged += new System.EventHandler(this.ntbGattAmt_TextChanged);
            // 
            // chkLcu
            // 
            this.chkLcu.AutoSize = true;
            this.chkLcu.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkLcu.Location = new System.Drawing.Point(311, 113);
            this.chkLcu.Name = "chkLcu";
            this.chkLcu.Size = new System.Drawing.Size(47, 17);
            this.chkLcu.TabIndex = 5;
            this.chkLcu.Text = "LCU";
            this.chkLcu.UseVisualStyleBackColor = true;
            this.chkLcu.CheckedChanged += new System.EventHandler(this.chkLcu_CheckedChanged);
            // 
            // lblGAmt
            // 
            this.lblGAmt.AutoSize = true;
            this.lblGAmt.Location = new System.Drawing.Point(118, 113);
            this.lblGAmt.Name = "lblGAmt";
            this.lblGAmt.Size = new System.Drawing.Size(43, 13);
            this.lblGAmt.TabIndex = 9;
            this.lblGAmt.Text = "Amount";
            // 
            // chkGattOn
            // 
            this.chkGattOn.AutoSize = true;
            this.chkGattOn.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkGattOn.Location = new System.Drawing.Point(57, 112);
            this.chkGattOn.Name = "chkGattOn";
            this.chkGattOn.Size = new System.Drawing.Size(55, 17);
            this.chkGattOn.TabIndex = 3;
            this.chkGattOn.Text = "GATT";
            this.chkGattOn.UseVisualStyleBackColor = true;
            this.chkGattOn.CheckedChanged += new System.EventHandler(this.chkGattOn_CheckedChanged);
            // 
            // lblTaxID
            // 
            this.lblTaxID.AutoSize = true;
            this.lblTaxID.Location = new System.Drawing.Point(503, 74);
            this.lblTaxID.Name = "lblTaxID";
            this.lblTaxID.Size = new System.Drawing.Size(39, 13);
            this.lblTaxID.TabIndex = 5;
            this.lblTaxID.Text = "Tax ID";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(58, 74);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(35, 13);
            this.lblName.TabIndex = 4;
            this.lblName.Text = "Name";
            // 
            // lblIntTbl
            // 
            this.lblIntTbl.AutoSize = true;
            this.lblIntTbl.Location = new System.Drawing.Point(58, 37);
            this.lblIntTbl.Name = "lblIntTbl";
            this.lblIntTbl.Size = new System.Drawing.Size(77, 13);
            this.lblIntTbl.TabIndex = 2;
            this.lblIntTbl.Text = "Interest Tables";
            // 
            // cmbIntTables
            // 
            this.cmbIntTables.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIntTables.FormattingEnabled = true;
            this.cmbIntTables.Location = new System.Drawing.Point(141, 34);
            this.cmbIntTables.Name = "cmbIntTables";
            this.cmbIntTables.Size = new System.Drawing.Size(401, 21);
            this.cmbIntTables.TabIndex = 0;
            this.cmbIntTables.SelectedIndexChanged += new System.EventHandler(this.cmbIntTables_SelectedIndexChanged);
            this.cmbIntTables.LocationChanged += new System.EventHandler(this.cmbIntTables_LocationChanged);
            // 
            // lblLcuError
            // 
            this.lblLcuError.AutoSize = true;
            this.lblLcuError.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLcuError.ForeColor = System.Drawing.Color.Red;
            this.lblLcuError.Location = new System.Drawing.Point(313, 215);
            this.lblLcuError.Name = "lblLcuError";
            this.lblLcuError.Size = new System.Drawing.Size(47, 13);
            this.lblLcuError.TabIndex = 30;
            this.lblLcuError.Text = "LCU ON";
            // 
            // txtTaxId
            // 
            this.txtTaxId.Location = new System.Drawing.Point(548, 71);
            this.txtTaxId.MaxLength = 20;
            this.txtTaxId.Name = "txtTaxId";
            this.txtTaxId.Size = new System.Drawing.Size(182, 20);
            this.txtTaxId.TabIndex = 2;
            this.txtTaxId.TextChanged += new System.EventHandler(this.txtTaxId_TextChanged);
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(99, 71);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(401, 20);
            this.txtName.TabIndex = 1;
            this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
            // 
            // EasyInterestModuleCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblLcuError);
            this.Controls.Add(this.pnlBot);
            this.Controls.Add(this.pnlTop);
            this.Name = "EasyInterestModuleCtrl";
            this.Size = new System.Drawing.Size(786, 233);
            this.Load += new System.EventHandler(this.EasyInterestModuleCtrl_Load);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.pnlBot.ResumeLayout(false);
            this.pnlBot.PerformLayout();
            this.pnlLCU.ResumeLayout(false);
            this.pnlLCU.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label lblTiltle;
        private System.Windows.Forms.Panel pnlBot;
        private FileEditTextBox txtTaxId;
        private FileEditTextBox txtName;
        private System.Windows.Forms.Label lblTaxID;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblIntTbl;
        private System.Windows.Forms.ComboBox cmbIntTables;
        private System.Windows.Forms.Label lblGAmt;
        private System.Windows.Forms.CheckBox chkGattOn;
        private System.Windows.Forms.Label lblResetDt;
        private System.Windows.Forms.Label lblLCUAmt;
        private System.Windows.Forms.Label lblLCUDt;
        private System.Windows.Forms.CheckBox chkResetLcu;
        public System.Windows.Forms.CheckBox chkLcu;
        private IxdaRix.NumericTextBox ntbHotAmount;
        private IxdaRix.NumericTextBox ntbGattAmt;
        private IxdaRix.DMIDateBox ddbHot2Dt;
        private IxdaRix.DMIDateBox ddbHotDt;
        private System.Windows.Forms.Panel pnlLCU;
        private System.Windows.Forms.Label lblOthDt;
        public IxdaRix.DMIDateBox mtbOtherDtPrd;
        public System.Windows.Forms.Button btnAddLine;
        private System.Windows.Forms.Label lblLcuError;
    }
}
