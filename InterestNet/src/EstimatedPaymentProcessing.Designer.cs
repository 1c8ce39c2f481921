namespace InterestNet
{
    partial class EstimatedPaymentProcessing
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
            this.lblRtnYear = new System.Windows.Forms.Label();
            this.txtReturnYear = new System.Windows.Forms.TextBox();
            this.lblRtnDueDt = new System.Windows.Forms.Label();
            this.txtDueDate = new IxdaRix.DMIDateBox();
            this.lblPenAssDt = new System.Windows.Forms.Label();
            this.lblDtOfDeath = new System.Windows.Forms.Label();
            this.lblFrmYear = new System.Windows.Forms.Label();
            this.lblExistingPenalty = new System.Windows.Forms.Label();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.chkNRAlien = new System.Windows.Forms.CheckBox();
            this.chkFarmFish = new System.Windows.Forms.CheckBox();
            this.chkNoPriorRet = new System.Windows.Forms.CheckBox();
            this.lblExceptionOverride = new System.Windows.Forms.Label();
            this.chkAssetsBillion = new System.Windows.Forms.CheckBox();
            this.txtMonthsInPeriod = new System.Windows.Forms.TextBox();
            this.lblMonthsInPeriod = new System.Windows.Forms.Label();
            this.cmbFormYears = new System.Windows.Forms.ComboBox();
            this.txtExistingPenalties = new IxdaRix.NumericTextBox();
            this.txtDataOfDeath = new IxdaRix.DMIDateBox();
            this.txtAssementDate = new IxdaRix.DMIDateBox();
            this.chkInitShortYear = new System.Windows.Forms.CheckBox();
            this.chkExpEarlyTerm = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lblRtnYear
            // 
            this.lblRtnYear.AutoSize = true;
            this.lblRtnYear.Location = new System.Drawing.Point(14, 17);
            this.lblRtnYear.Name = "lblRtnYear";
            this.lblRtnYear.Size = new System.Drawing.Size(64, 13);
            this.lblRtnYear.TabIndex = 2;
            this.lblRtnYear.Text = "Return Year";
            // 
            // txtReturnYear
            // 
            this.txtReturnYear.Location = new System.Drawing.Point(130, 14);
            this.txtReturnYear.Name = "txtReturnYear";
            this.txtReturnYear.Size = new System.Drawing.Size(153, 20);
            this.txtReturnYear.TabIndex = 3;
            this.txtReturnYear.TabStop = false;
            this.txtReturnYear.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblRtnDueDt
            // 
            this.lblRtnDueDt.AutoSize = true;
            this.lblRtnDueDt.Location = new System.Drawing.Point(14, 42);
            this.lblRtnDueDt.Name = "lblRtnDueDt";
            this.lblRtnDueDt.Size = new System.Drawing.Size(88, 13);
            this.lblRtnDueDt.TabIndex = 4;
            this.lblRtnDueDt.Text = "Return Due Date";
            // 
            // txtDueDate
            // 
            this.txtDueDate.BeepOnError = false;
            this.txtDueDate.DmiBlankDateAllowed = false;
            this.txtDueDate.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
            this.txtDueDate.HidePromptOnLeave = false;
            this.txtDueDate.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Default;
            this.txtDueDate.IRSDate = true;
            this.txtDueDate.Location = new System.Drawing.Point(205, 39);
            this.txtDueDate.Mask = null;
            this.txtDueDate.MaxLength = 10;
            this.txtDueDate.Name = "txtDueDate";
            this.txtDueDate.PeriodValue = false;
            this.txtDueDate.PromptChar = ' ';
            this.txtDueDate.Size = new System.Drawing.Size(78, 20);
            this.txtDueDate.TabIndex = 5;
            this.txtDueDate.TabStop = false;
            this.txtDueDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtDueDate.ValidatingType = null;
            this.txtDueDate.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.txtDueDate_DmiInvalidDate);
            // 
            // lblPenAssDt
            // 
            this.lblPenAssDt.AutoSize = true;
            this.lblPenAssDt.Location = new System.Drawing.Point(14, 68);
            this.lblPenAssDt.Name = "lblPenAssDt";
            this.lblPenAssDt.Size = new System.Drawing.Size(127, 13);
            this.lblPenAssDt.TabIndex = 6;
            this.lblPenAssDt.Text = "Penalty Assessment Date";
            // 
            // lblDtOfDeath
            // 
            this.lblDtOfDeath.AutoSize = true;
            this.lblDtOfDeath.Location = new System.Drawing.Point(14, 92);
            this.lblDtOfDeath.Name = "lblDtOfDeath";
            this.lblDtOfDeath.Size = new System.Drawing.Size(74, 13);
            this.lblDtOfDeath.TabIndex = 10;
            this.lblDtOfDeath.Text = "Date of Death";
            // 
            // lblFrmYear
            // 
            this.lblFrmYear.AutoSize = true;
            this.lblFrmYear.Location = new System.Drawing.Point(14, 117);
            this.lblFrmYear.Name = "lblFrmYear";
            this.lblFrmYear.Size = new System.Drawing.Size(55, 13);
            this.lblFrmYear.TabIndex = 11;
            this.lblFrmYear.Text = "Form Year";
            // 
            // lblExistingPenalty
            // 
            this.lblExistingPenalty.AutoSize = true;
            this.lblExistingPenalty.Location = new System.Drawing.Point(14, 142);
            this.lblExistingPenalty.Name = "lblExistingPenalty";
            this.lblExistingPenalty.Size = new System.Drawing.Size(116, 13);
            this.lblExistingPenalty.TabIndex = 14;
            this.lblExistingPenalty.Text = "Total Existing Penalties";
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(259, 138);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(24, 20);
            this.btnBrowse.TabIndex = 4;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // chkNRAlien
            // 
            this.chkNRAlien.AutoSize = true;
            this.chkNRAlien.Location = new System.Drawing.Point(16, 173);
            this.chkNRAlien.Name = "chkNRAlien";
            this.chkNRAlien.Size = new System.Drawing.Size(71, 17);
            this.chkNRAlien.TabIndex = 6;
            this.chkNRAlien.Text = "N-R Alien";
            this.chkNRAlien.UseVisualStyleBackColor = true;
            this.chkNRAlien.CheckedChanged += new System.EventHandler(this.chkNRAlien_CheckedChanged);
            // 
            // chkFarmFish
            // 
            this.chkFarmFish.AutoSize = true;
            this.chkFarmFish.Location = new System.Drawing.Point(93, 173);
            this.chkFarmFish.Name = "chkFarmFish";
            this.chkFarmFish.Size = new System.Drawing.Size(73, 17);
            this.chkFarmFish.TabIndex = 7;
            this.chkFarmFish.Text = "Farm/Fish";
            this.chkFarmFish.UseVisualStyleBackColor = true;
            this.chkFarmFish.CheckedChanged += new System.EventHandler(this.chkFarmFish_CheckedChanged);
            // 
            // chkNoPriorRet
            // 
            this.chkNoPriorRet.AutoSize = true;
            this.chkNoPriorRet.Location = new System.Drawing.Point(168, 173);
            this.chkNoPriorRet.Name = "chkNoPriorRet";
            this.chkNoPriorRet.Size = new System.Drawing.Size(87, 17);
            this.chkNoPriorRet.TabIndex = 8;
            this.chkNoPriorRet.Text = "No Prior Ret.";
            this.chkNoPriorRet.UseVisualStyleBackColor = true;
            this.chkNoPriorRet.CheckedChanged += new System.EventHandler(this.chkNoPriorRet_CheckedChanged);
            // 
            // lblExceptionOverride
            // 
            this.lblExceptionOverride.AutoSize = true;
            this.lblExceptionOverride.ForeColor = System.Drawing.Color.Red;
            this.lblExceptionOverride.Location = new System.Drawing.Point(14, 186);
            this.lblExceptionOverride.Name = "lblExceptionOverride";
            this.lblExceptionOverride.Size = new System.Drawing.Size(185, 13);
            this.lblExceptionOverride.TabIndex = 20;
            this.lblExceptionOverride.Text = "(Amount from Schedule A Overridden)";
            // 
            // chkAssetsBillion
            // 
            this.chkAssetsBillion.AutoSize = true;
            this.chkAssetsBillion.Location = new System.Drawing.Point(16, 163);
            this.chkAssetsBillion.Name = "chkAssetsBillion";
            this.chkAssetsBillion.Size = new System.Drawing.Size(111, 17);
            this.chkAssetsBillion.TabIndex = 5;
            this.chkAssetsBillion.Text = "Assets > $1 Billion";
            this.chkAssetsBillion.UseVisualStyleBackColor = true;
            this.chkAssetsBillion.CheckedChanged += new System.EventHandler(this.chkAssetsBillion_CheckedChanged);
            // 
            // txtMonthsInPeriod
            // 
            this.txtMonthsInPeriod.Location = new System.Drawing.Point(205, 89);
            this.txtMonthsInPeriod.Name = "txtMonthsInPeriod";
            this.txtMonthsInPeriod.Size = new System.Drawing.Size(35, 20);
            this.txtMonthsInPeriod.TabIndex = 1;
            this.txtMonthsInPeriod.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtMonthsInPeriod.Enter += new System.EventHandler(this.txtMonthsInPeriod_Enter);
            this.txtMonthsInPeriod.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMonthsInPeriod_KeyDown);
            this.txtMonthsInPeriod.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMonthsInPeriod_KeyPress);
            this.txtMonthsInPeriod.Leave += new System.EventHandler(this.txtMonthsInPeriod_Leave);
            // 
            // lblMonthsInPeriod
            // 
            this.lblMonthsInPeriod.AutoSize = true;
            this.lblMonthsInPeriod.Location = new System.Drawing.Point(14, 92);
            this.lblMonthsInPeriod.Name = "lblMonthsInPeriod";
            this.lblMonthsInPeriod.Size = new System.Drawing.Size(87, 13);
            this.lblMonthsInPeriod.TabIndex = 24;
            this.lblMonthsInPeriod.Text = "Months In Period";
            // 
            // cmbFormYears
            // 
            this.cmbFormYears.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFormYears.FormattingEnabled = true;
            this.cmbFormYears.Location = new System.Drawing.Point(205, 114);
            this.cmbFormYears.Name = "cmbFormYears";
            this.cmbFormYears.Size = new System.Drawing.Size(78, 21);
            this.cmbFormYears.TabIndex = 3;
            this.cmbFormYears.SelectedIndexChanged += new System.EventHandler(this.cmbFormYears_SelectedIndexChanged);
            this.cmbFormYears.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbFormYears_KeyDown);
            // 
            // txtExistingPenalties
            // 
            this.txtExistingPenalties.AllowNegitiveValues = true;
            this.txtExistingPenalties.Currency = true;
            this.txtExistingPenalties.CurrencySymbol = "";
            this.txtExistingPenalties.DecimalPlaces = 2;
            this.txtExistingPenalties.doubleValue = 0D;
            this.txtExistingPenalties.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtExistingPenalties.Location = new System.Drawing.Point(137, 139);
            this.txtExistingPenalties.MaxLen = 25;
            this.txtExistingPenalties.Name = "txtExistingPenalties";
            this.txtExistingPenalties.OldVal = null;
            this.txtExistingPenalties.Percent = false;
            this.txtExistingPenalties.Size = new System.Drawing.Size(121, 20);
            this.txtExistingPenalties.TabIndex = 15;
            this.txtExistingPenalties.TabStop = false;
            this.txtExistingPenalties.Text = "0.00";
            this.txtExistingPenalties.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtExistingPenalties.ValueError = false;
            // 
            // txtDataOfDeath
            // 
            this.txtDataOfDeath.BeepOnError = false;
            this.txtDataOfDeath.DmiBlankDateAllowed = true;
            this.txtDataOfDeath.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
            this.txtDataOfDeath.HidePromptOnLeave = false;
            this.txtDataOfDeath.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.txtDataOfDeath.IRSDate = true;
            this.txtDataOfDeath.Location = new System.Drawing.Point(205, 89);
            this.txtDataOfDeath.Mask = "00/00/0000";
            this.txtDataOfDeath.MaxLength = 10;
            this.txtDataOfDeath.Name = "txtDataOfDeath";
            this.txtDataOfDeath.PeriodValue = false;
            this.txtDataOfDeath.PromptChar = ' ';
            this.txtDataOfDeath.Size = new System.Drawing.Size(78, 20);
            this.txtDataOfDeath.TabIndex = 2;
            this.txtDataOfDeath.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtDataOfDeath.ValidatingType = null;
            this.txtDataOfDeath.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.txtDataOfDeath_DmiInvalidDate);
            this.txtDataOfDeath.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDataOfDeath_KeyDown);
            // 
            // txtAssementDate
            // 
            this.txtAssementDate.BeepOnError = false;
            this.txtAssementDate.DmiBlankDateAllowed = true;
            this.txtAssementDate.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
            this.txtAssementDate.HidePromptOnLeave = false;
            this.txtAssementDate.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.txtAssementDate.IRSDate = true;
            this.txtAssementDate.Location = new System.Drawing.Point(205, 65);
            this.txtAssementDate.Mask = "00/00/0000";
            this.txtAssementDate.MaxLength = 10;
            this.txtAssementDate.Name = "txtAssementDate";
            this.txtAssementDate.PeriodValue = false;
            this.txtAssementDate.PromptChar = ' ';
            this.txtAssementDate.Size = new System.Drawing.Size(78, 20);
            this.txtAssementDate.TabIndex = 0;
            this.txtAssementDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtAssementDate.ValidatingType = null;
            this.txtAssementDate.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.txtAssementDate_DmiInvalidDate_1);
            // 
            // chkInitShortYear
            // 
            this.chkInitShortYear.AutoSize = true;
            this.chkInitShortYear.Location = new System.Drawing.Point(15, 163);
            this.chkInitShortYear.Name = "chkInitShortYear";
            this.chkInitShortYear.Size = new System.Drawing.Size(103, 17);
            this.chkInitShortYear.TabIndex = 6;
            this.chkInitShortYear.Text = "Initial Short Year";
            this.chkInitShortYear.UseVisualStyleBackColor = true;
            this.chkInitShortYear.CheckedChanged += new System.EventHandler(this.chkInitShortYear_CheckedChanged);
            // 
            // chkExpEarlyTerm
            // 
            this.chkExpEarlyTerm.AutoSize = true;
            this.chkExpEarlyTerm.Location = new System.Drawing.Point(138, 163);
            this.chkExpEarlyTerm.Name = "chkExpEarlyTerm";
            this.chkExpEarlyTerm.Size = new System.Drawing.Size(124, 17);
            this.chkExpEarlyTerm.TabIndex = 25;
            this.chkExpEarlyTerm.Text = "Expected Early Term";
            this.chkExpEarlyTerm.UseVisualStyleBackColor = true;
            this.chkExpEarlyTerm.CheckedChanged += new System.EventHandler(this.chkExpEarlyTerm_CheckedChanged);
            // 
            // EstimatedPaymentProcessing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.chkExpEarlyTerm);
            this.Controls.Add(this.chkInitShortYear);
            this.Controls.Add(this.cmbFormYears);
            this.Controls.Add(this.lblMonthsInPeriod);
            this.Controls.Add(this.txtMonthsInPeriod);
            this.Controls.Add(this.chkAssetsBillion);
            this.Controls.Add(this.lblExceptionOverride);
            this.Controls.Add(this.chkNoPriorRet);
            this.Controls.Add(this.chkFarmFish);
            this.Controls.Add(this.chkNRAlien);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.txtExistingPenalties);
            this.Controls.Add(this.lblExistingPenalty);
            this.Controls.Add(this.txtDataOfDeath);
            this.Controls.Add(this.lblFrmYear);
            this.Controls.Add(this.lblDtOfDeath);
            this.Controls.Add(this.txtAssementDate);
            this.Controls.Add(this.lblPenAssDt);
            this.Controls.Add(this.txtDueDate);
            this.Controls.Add(this.lblRtnDueDt);
            this.Controls.Add(this.txtReturnYear);
            this.Controls.Add(this.lblRtnYear);
            this.Name = "EstimatedPaymentProcessing";
            this.Size = new System.Drawing.Size(291, 222);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblRtnYear;
        public System.Windows.Forms.TextBox txtReturnYear;
        private System.Windows.Forms.Label lblRtnDueDt;
        public IxdaRix.DMIDateBox txtDueDate;
        private System.Windows.Forms.Label lblPenAssDt;
        public IxdaRix.DMIDateBox txtAssementDate;
        private System.Windows.Forms.Label lblDtOfDeath;
        private System.Windows.Forms.Label lblFrmYear;
        public IxdaRix.DMIDateBox txtDataOfDeath;
        private System.Windows.Forms.Label lblExistingPenalty;
        public IxdaRix.NumericTextBox txtExistingPenalties;
        private System.Windows.Forms.Button btnBrowse;
        public System.Windows.Forms.CheckBox chkNRAlien;
        public System.Windows.Forms.CheckBox chkFarmFish;
        public System.Windows.Forms.CheckBox chkNoPriorRet;
        public System.Windows.Forms.Label lblExceptionOverride;
        public System.Windows.Forms.CheckBox chkAssetsBillion;
        public System.Windows.Forms.TextBox txtMonthsInPeriod;
        private System.Windows.Forms.Label lblMonthsInPeriod;
        public System.Windows.Forms.ComboBox cmbFormYears;
        public System.Windows.Forms.CheckBox chkInitShortYear;
        public System.Windows.Forms.CheckBox chkExpEarlyTerm;
    }
}
