namespace InterestNet
{
	partial class QuickCalcRunSetEditCtrl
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
			if(disposing && (components != null))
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
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.lblHeading = new System.Windows.Forms.Label();
			this.pnlSaveCan = new System.Windows.Forms.Panel();
			this.panel5 = new System.Windows.Forms.Panel();
			this.panel6 = new System.Windows.Forms.Panel();
			this.panel10 = new System.Windows.Forms.Panel();
			this.txtDesc = new System.Windows.Forms.TextBox();
			this.lblGattLcu = new System.Windows.Forms.Label();
			this.lblStatute = new System.Windows.Forms.Label();
			this.pnlType = new System.Windows.Forms.Panel();
			this.rbOther = new System.Windows.Forms.RadioButton();
			this.rbAnal = new System.Windows.Forms.RadioButton();
			this.gbGATT = new System.Windows.Forms.GroupBox();
			this.ddbGattDt = new IxdaRix.DMIDateBox();
			this.cbGattOn = new System.Windows.Forms.CheckBox();
			this.cmbGattMeth = new System.Windows.Forms.ComboBox();
			this.ntbGATTAmt = new IxdaRix.NumericTextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.lbIssues = new System.Windows.Forms.ListBox();
			this.gbLCU = new System.Windows.Forms.GroupBox();
			this.ddbHot2Dt = new IxdaRix.DMIDateBox();
			this.ddbHotDt = new IxdaRix.DMIDateBox();
			this.lblHot2Dt = new System.Windows.Forms.Label();
			this.cbHotOn = new System.Windows.Forms.CheckBox();
			this.cmbHotMeth = new System.Windows.Forms.ComboBox();
			this.ntbHotAmt = new IxdaRix.NumericTextBox();
			this.label14 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.cbResetHot = new System.Windows.Forms.CheckBox();
			this.lblIssDesc = new System.Windows.Forms.Label();
			this.lblType = new System.Windows.Forms.Label();
			this.pnlOverride = new System.Windows.Forms.Panel();
			this.rbOvrrdModSet = new System.Windows.Forms.RadioButton();
			this.rbUseModSet = new System.Windows.Forms.RadioButton();
			this.pnlOpnCls = new System.Windows.Forms.Panel();
			this.rbClosed = new System.Windows.Forms.RadioButton();
			this.rbOpen = new System.Windows.Forms.RadioButton();
			this.pnlSaveCan.SuspendLayout();
			this.panel5.SuspendLayout();
			this.panel6.SuspendLayout();
			this.panel10.SuspendLayout();
			this.pnlType.SuspendLayout();
			this.gbGATT.SuspendLayout();
			this.gbLCU.SuspendLayout();
			this.pnlOverride.SuspendLayout();
			this.pnlOpnCls.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Image = global::InterestNet.Properties.Resources.CancelSave;
			this.btnCancel.Location = new System.Drawing.Point(31, 3);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(26, 26);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.TabStop = false;
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnSave
			// 
			this.btnSave.Image = global::InterestNet.Properties.Resources.SaveBlue;
			this.btnSave.Location = new System.Drawing.Point(4, 3);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(26, 26);
			this.btnSave.TabIndex = 0;
			this.btnSave.TabStop = false;
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// lblHeading
			// 
			this.lblHeading.AutoSize = true;
			this.lblHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblHeading.Location = new System.Drawing.Point(63, 10);
			this.lblHeading.Name = "lblHeading";
			this.lblHeading.Size = new System.Drawing.Size(91, 13);
			this.lblHeading.TabIndex = 29;
			this.lblHeading.Text = "Add/Edit/Copy";
			// 
			// pnlSaveCan
			// 
			this.pnlSaveCan.BackColor = System.Drawing.Color.Silver;
			this.pnlSaveCan.Controls.Add(this.lblHeading);
			this.pnlSaveCan.Controls.Add(this.btnSave);
			this.pnlSaveCan.Controls.Add(this.btnCancel);
			this.pnlSaveCan.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlSaveCan.Location = new System.Drawing.Point(0, 0);
			this.pnlSaveCan.Name = "pnlSaveCan";
			this.pnlSaveCan.Size = new System.Drawing.Size(735, 32);
			this.pnlSaveCan.TabIndex = 40;
			// 
			// panel5
			// 
			this.panel5.BackColor = System.Drawing.Color.Silver;
			this.panel5.Controls.Add(this.panel6);
			this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel5.Location = new System.Drawing.Point(0, 32);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(735, 193);
			this.panel5.TabIndex = 31;
			// 
			// panel6
			// 
			this.panel6.BackColor = System.Drawing.Color.Silver;
			this.panel6.Controls.Add(this.panel10);
			this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel6.Location = new System.Drawing.Point(0, 0);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(735, 193);
			this.panel6.TabIndex = 32;
			// 
			// panel10
			// 
			this.panel10.BackColor = System.Drawing.Color.Silver;
			this.panel10.Controls.Add(this.txtDesc);
			this.panel10.Controls.Add(this.lblGattLcu);
			this.panel10.Controls.Add(this.lblStatute);
			this.panel10.Controls.Add(this.pnlType);
			this.panel10.Controls.Add(this.gbGATT);
			this.panel10.Controls.Add(this.lbIssues);
			this.panel10.Controls.Add(this.gbLCU);
			this.panel10.Controls.Add(this.lblIssDesc);
			this.panel10.Controls.Add(this.lblType);
			this.panel10.Controls.Add(this.pnlOverride);
			this.panel10.Controls.Add(this.pnlOpnCls);
			this.panel10.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel10.Location = new System.Drawing.Point(0, 0);
			this.panel10.Name = "panel10";
			this.panel10.Size = new System.Drawing.Size(735, 193);
			this.panel10.TabIndex = 32;
			// 
			// txtDesc
			// 
			this.txtDesc.Location = new System.Drawing.Point(40, 83);
			this.txtDesc.MaxLength = 40;
			this.txtDesc.Name = "txtDesc";
			this.txtDesc.Size = new System.Drawing.Size(170, 20);
			this.txtDesc.TabIndex = 5;
			// 
			// lblGattLcu
			// 
			this.lblGattLcu.AutoSize = true;
			this.lblGattLcu.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblGattLcu.Location = new System.Drawing.Point(392, 2);
			this.lblGattLcu.Name = "lblGattLcu";
			this.lblGattLcu.Size = new System.Drawing.Size(120, 13);
			this.lblGattLcu.TabIndex = 30;
			this.lblGattLcu.Text = "GATT/LCU Settings";
			// 
			// lblStatute
			// 
			this.lblStatute.AutoSize = true;
			this.lblStatute.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblStatute.Location = new System.Drawing.Point(243, 2);
			this.lblStatute.Name = "lblStatute";
			this.lblStatute.Size = new System.Drawing.Size(48, 13);
			this.lblStatute.TabIndex = 29;
			this.lblStatute.Text = "Statute";
			// 
			// pnlType
			// 
			this.pnlType.BackColor = System.Drawing.Color.DarkGray;
			this.pnlType.Controls.Add(this.rbOther);
			this.pnlType.Controls.Add(this.rbAnal);
			this.pnlType.Location = new System.Drawing.Point(10, 19);
			this.pnlType.Name = "pnlType";
			this.pnlType.Size = new System.Drawing.Size(126, 24);
			this.pnlType.TabIndex = 2;
			// 
			// rbOther
			// 
			this.rbOther.AutoSize = true;
			this.rbOther.Location = new System.Drawing.Point(72, 3);
			this.rbOther.Name = "rbOther";
			this.rbOther.Size = new System.Drawing.Size(51, 17);
			this.rbOther.TabIndex = 1;
			this.rbOther.TabStop = true;
			this.rbOther.Text = "Other";
			this.rbOther.UseVisualStyleBackColor = true;
			// 
			// rbAnal
			// 
			this.rbAnal.AutoSize = true;
			this.rbAnal.Location = new System.Drawing.Point(3, 3);
			this.rbAnal.Name = "rbAnal";
			this.rbAnal.Size = new System.Drawing.Size(63, 17);
			this.rbAnal.TabIndex = 0;
			this.rbAnal.TabStop = true;
			this.rbAnal.Text = "Analysis";
			this.rbAnal.UseVisualStyleBackColor = true;
			// 
			// gbGATT
			// 
			this.gbGATT.BackColor = System.Drawing.Color.Silver;
			this.gbGATT.Controls.Add(this.ddbGattDt);
			this.gbGATT.Controls.Add(this.cbGattOn);
			this.gbGATT.Controls.Add(this.cmbGattMeth);
			this.gbGATT.Controls.Add(this.ntbGATTAmt);
			this.gbGATT.Controls.Add(this.label10);
			this.gbGATT.Controls.Add(this.label11);
			this.gbGATT.Controls.Add(this.label12);
			this.gbGATT.Location = new System.Drawing.Point(242, 62);
			this.gbGATT.Name = "gbGATT";
			this.gbGATT.Size = new System.Drawing.Size(233, 116);
			this.gbGATT.TabIndex = 7;
			this.gbGATT.TabStop = false;
			// 
			// ddbGattDt
			// 
			this.ddbGattDt.BeepOnError = false;
			this.ddbGattDt.DmiBlankDateAllowed = false;
			this.ddbGattDt.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
			this.ddbGattDt.HidePromptOnLeave = false;
			this.ddbGattDt.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
			this.ddbGattDt.IRSDate = true;
			this.ddbGattDt.Location = new System.Drawing.Point(81, 17);
			this.ddbGattDt.Mask = "00/00/0000";
			this.ddbGattDt.MaxLength = 10;
			this.ddbGattDt.Name = "ddbGattDt";
			this.ddbGattDt.PeriodValue = false;
			this.ddbGattDt.PromptChar = ' ';
			this.ddbGattDt.Size = new System.Drawing.Size(75, 20);
			this.ddbGattDt.TabIndex = 1;
			this.ddbGattDt.ValidatingType = null;
			this.ddbGattDt.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.ddbGattDt_DmiInvalidDate);
			// 
			// cbGattOn
			// 
			this.cbGattOn.AutoSize = true;
			this.cbGattOn.Location = new System.Drawing.Point(17, 0);
			this.cbGattOn.Name = "cbGattOn";
			this.cbGattOn.Size = new System.Drawing.Size(93, 17);
			this.cbGattOn.TabIndex = 0;
			this.cbGattOn.Text = "GATT Interest";
			this.cbGattOn.UseVisualStyleBackColor = true;
			// 
			// cmbGattMeth
			// 
			this.cmbGattMeth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbGattMeth.FormattingEnabled = true;
			this.cmbGattMeth.Items.AddRange(new object[] {
			"Retain Character (New)",
			"Do Not Retain Character (Old)",
			"Super GATT"});
			this.cmbGattMeth.Location = new System.Drawing.Point(81, 63);
			this.cmbGattMeth.Name = "cmbGattMeth";
			this.cmbGattMeth.Size = new System.Drawing.Size(144, 21);
			this.cmbGattMeth.TabIndex = 3;
			// 
			// ntbGATTAmt
			// 
			this.ntbGATTAmt.AllowNegitiveValues = false;
			this.ntbGATTAmt.Currency = true;
			this.ntbGATTAmt.CurrencySymbol = "";
			this.ntbGATTAmt.DecimalPlaces = 2;
			this.ntbGATTAmt.doubleValue = 0D;
			this.ntbGATTAmt.ForeColor = System.Drawing.SystemColors.WindowText;
			this.ntbGATTAmt.Location = new System.Drawing.Point(81, 40);
			this.ntbGATTAmt.MaxLen = 20;
			this.ntbGATTAmt.Name = "ntbGATTAmt";
			this.ntbGATTAmt.OldVal = null;
			this.ntbGATTAmt.Percent = false;
			this.ntbGATTAmt.Size = new System.Drawing.Size(75, 20);
			this.ntbGATTAmt.TabIndex = 2;
			this.ntbGATTAmt.Text = "0.00";
			this.ntbGATTAmt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ntbGATTAmt.ValueError = false;
			this.ntbGATTAmt.TextChanged += new System.EventHandler(this.ntbGATTAmt_TextChanged);
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(6, 65);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(75, 13);
			this.label10.TabIndex = 3;
			this.label10.Text = "GATT Method";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(6, 43);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(75, 13);
			this.label11.TabIndex = 2;
			this.label11.Text = "GATT Amount";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(6, 20);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(62, 13);
			this.label12.TabIndex = 1;
			this.label12.Text = "GATT Date";
			// 
			// lbIssues
			// 
			this.lbIssues.FormattingEnabled = true;
			this.lbIssues.Location = new System.Drawing.Point(41, 83);
			this.lbIssues.Name = "lbIssues";
			this.lbIssues.Size = new System.Drawing.Size(155, 95);
			this.lbIssues.TabIndex = 6;
			// 
			// gbLCU
			// 
			this.gbLCU.Controls.Add(this.ddbHot2Dt);
			this.gbLCU.Controls.Add(this.ddbHotDt);
			this.gbLCU.Controls.Add(this.lblHot2Dt);
			this.gbLCU.Controls.Add(this.cbHotOn);
			this.gbLCU.Controls.Add(this.cmbHotMeth);
			this.gbLCU.Controls.Add(this.ntbHotAmt);
			this.gbLCU.Controls.Add(this.label14);
			this.gbLCU.Controls.Add(this.label15);
			this.gbLCU.Controls.Add(this.label16);
			this.gbLCU.Controls.Add(this.cbResetHot);
			this.gbLCU.Location = new System.Drawing.Point(492, 62);
			this.gbLCU.Name = "gbLCU";
			this.gbLCU.Size = new System.Drawing.Size(233, 116);
			this.gbLCU.TabIndex = 8;
			this.gbLCU.TabStop = false;
			// 
			// ddbHot2Dt
			// 
			this.ddbHot2Dt.BeepOnError = false;
			this.ddbHot2Dt.DmiBlankDateAllowed = true;
			this.ddbHot2Dt.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
			this.ddbHot2Dt.HidePromptOnLeave = false;
			this.ddbHot2Dt.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
			this.ddbHot2Dt.IRSDate = true;
			this.ddbHot2Dt.Location = new System.Drawing.Point(155, 90);
			this.ddbHot2Dt.Mask = "00/00/0000";
			this.ddbHot2Dt.MaxLength = 10;
			this.ddbHot2Dt.Name = "ddbHot2Dt";
			this.ddbHot2Dt.PeriodValue = false;
			this.ddbHot2Dt.PromptChar = ' ';
			this.ddbHot2Dt.Size = new System.Drawing.Size(69, 20);
			this.ddbHot2Dt.TabIndex = 5;
			this.ddbHot2Dt.ValidatingType = null;
			this.ddbHot2Dt.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.ddbHot2Dt_DmiInvalidDate);
			// 
			// ddbHotDt
			// 
			this.ddbHotDt.BeepOnError = false;
			this.ddbHotDt.DmiBlankDateAllowed = false;
			this.ddbHotDt.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
			this.ddbHotDt.HidePromptOnLeave = false;
			this.ddbHotDt.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
			this.ddbHotDt.IRSDate = true;
			this.ddbHotDt.Location = new System.Drawing.Point(84, 17);
			this.ddbHotDt.Mask = "00/00/0000";
			this.ddbHotDt.MaxLength = 10;
			this.ddbHotDt.Name = "ddbHotDt";
			this.ddbHotDt.PeriodValue = false;
			this.ddbHotDt.PromptChar = ' ';
			this.ddbHotDt.Size = new System.Drawing.Size(75, 20);
			this.ddbHotDt.TabIndex = 1;
			this.ddbHotDt.ValidatingType = null;
			this.ddbHotDt.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.ddbHotDt_DmiInvalidDate);
			// 
			// lblHot2Dt
			// 
			this.lblHot2Dt.AutoSize = true;
			this.lblHot2Dt.BackColor = System.Drawing.Color.Transparent;
			this.lblHot2Dt.Location = new System.Drawing.Point(104, 93);
			this.lblHot2Dt.Name = "lblHot2Dt";
			this.lblHot2Dt.Size = new System.Drawing.Size(51, 13);
			this.lblHot2Dt.TabIndex = 22;
			this.lblHot2Dt.Text = "2nd Date";
			// 
			// cbHotOn
			// 
			this.cbHotOn.AutoSize = true;
			this.cbHotOn.Location = new System.Drawing.Point(19, 0);
			this.cbHotOn.Name = "cbHotOn";
			this.cbHotOn.Size = new System.Drawing.Size(189, 17);
			this.cbHotOn.TabIndex = 0;
			this.cbHotOn.Text = "Large Corporate Underpay Interest";
			this.cbHotOn.UseVisualStyleBackColor = true;
			// 
			// cmbHotMeth
			// 
			this.cmbHotMeth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbHotMeth.FormattingEnabled = true;
			this.cmbHotMeth.Items.AddRange(new object[] {
			"Default IRS"});
			this.cmbHotMeth.Location = new System.Drawing.Point(84, 63);
			this.cmbHotMeth.Name = "cmbHotMeth";
			this.cmbHotMeth.Size = new System.Drawing.Size(144, 21);
			this.cmbHotMeth.TabIndex = 3;
			// 
			// ntbHotAmt
			// 
			this.ntbHotAmt.AllowNegitiveValues = false;
			this.ntbHotAmt.Currency = true;
			this.ntbHotAmt.CurrencySymbol = "";
			this.ntbHotAmt.DecimalPlaces = 2;
			this.ntbHotAmt.doubleValue = 0D;
			this.ntbHotAmt.ForeColor = System.Drawing.SystemColors.WindowText;
			this.ntbHotAmt.Location = new System.Drawing.Point(84, 40);
			this.ntbHotAmt.MaxLen = 20;
			this.ntbHotAmt.Name = "ntbHotAmt";
			this.ntbHotAmt.OldVal = null;
			this.ntbHotAmt.Percent = false;
			this.ntbHotAmt.Size = new System.Drawing.Size(75, 20);
			this.ntbHotAmt.TabIndex = 2;
			this.ntbHotAmt.Text = "0.00";
			this.ntbHotAmt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ntbHotAmt.ValueError = false;
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(10, 65);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(67, 13);
			this.label14.TabIndex = 16;
			this.label14.Text = "LCU Method";
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(10, 43);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(67, 13);
			this.label15.TabIndex = 15;
			this.label15.Text = "LCU Amount";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(10, 20);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(54, 13);
			this.label16.TabIndex = 14;
			this.label16.Text = "LCU Date";
			// 
			// cbResetHot
			// 
			this.cbResetHot.BackColor = System.Drawing.Color.Transparent;
			this.cbResetHot.Location = new System.Drawing.Point(14, 86);
			this.cbResetHot.Name = "cbResetHot";
			this.cbResetHot.Size = new System.Drawing.Size(99, 30);
			this.cbResetHot.TabIndex = 4;
			this.cbResetHot.Text = "Reset LCU @ 12/31/1997";
			this.cbResetHot.UseVisualStyleBackColor = false;
			// 
			// lblIssDesc
			// 
			this.lblIssDesc.AutoSize = true;
			this.lblIssDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblIssDesc.Location = new System.Drawing.Point(38, 62);
			this.lblIssDesc.Name = "lblIssDesc";
			this.lblIssDesc.Size = new System.Drawing.Size(43, 13);
			this.lblIssDesc.TabIndex = 27;
			this.lblIssDesc.Text = "Issues";
			// 
			// lblType
			// 
			this.lblType.AutoSize = true;
			this.lblType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblType.Location = new System.Drawing.Point(7, 2);
			this.lblType.Name = "lblType";
			this.lblType.Size = new System.Drawing.Size(69, 13);
			this.lblType.TabIndex = 24;
			this.lblType.Text = "Issue Type";
			// 
			// pnlOverride
			// 
			this.pnlOverride.BackColor = System.Drawing.Color.DarkGray;
			this.pnlOverride.Controls.Add(this.rbOvrrdModSet);
			this.pnlOverride.Controls.Add(this.rbUseModSet);
			this.pnlOverride.Location = new System.Drawing.Point(395, 19);
			this.pnlOverride.Name = "pnlOverride";
			this.pnlOverride.Size = new System.Drawing.Size(271, 24);
			this.pnlOverride.TabIndex = 4;
			// 
			// rbOvrrdModSet
			// 
			this.rbOvrrdModSet.AutoSize = true;
			this.rbOvrrdModSet.Location = new System.Drawing.Point(124, 3);
			this.rbOvrrdModSet.Name = "rbOvrrdModSet";
			this.rbOvrrdModSet.Size = new System.Drawing.Size(144, 17);
			this.rbOvrrdModSet.TabIndex = 1;
			this.rbOvrrdModSet.TabStop = true;
			this.rbOvrrdModSet.Text = "Override Module Settings";
			this.rbOvrrdModSet.UseVisualStyleBackColor = true;
			// 
			// rbUseModSet
			// 
			this.rbUseModSet.AutoSize = true;
			this.rbUseModSet.Location = new System.Drawing.Point(3, 4);
			this.rbUseModSet.Name = "rbUseModSet";
			this.rbUseModSet.Size = new System.Drawing.Size(118, 17);
			this.rbUseModSet.TabIndex = 0;
			this.rbUseModSet.TabStop = true;
			this.rbUseModSet.Text = "Use Module Setting";
			this.rbUseModSet.UseVisualStyleBackColor = true;
			this.rbUseModSet.CheckedChanged += new System.EventHandler(this.rbUseModSet_CheckedChanged);
			// 
			// pnlOpnCls
			// 
			this.pnlOpnCls.BackColor = System.Drawing.Color.DarkGray;
			this.pnlOpnCls.Controls.Add(this.rbClosed);
			this.pnlOpnCls.Controls.Add(this.rbOpen);
			this.pnlOpnCls.Location = new System.Drawing.Point(246, 19);
			this.pnlOpnCls.Name = "pnlOpnCls";
			this.pnlOpnCls.Size = new System.Drawing.Size(120, 24);
			this.pnlOpnCls.TabIndex = 3;
			// 
			// rbClosed
			// 
			this.rbClosed.AutoSize = true;
			this.rbClosed.BackColor = System.Drawing.Color.Transparent;
			this.rbClosed.Location = new System.Drawing.Point(55, 3);
			this.rbClosed.Name = "rbClosed";
			this.rbClosed.Size = new System.Drawing.Size(57, 17);
			this.rbClosed.TabIndex = 1;
			this.rbClosed.TabStop = true;
			this.rbClosed.Text = "Closed";
			this.rbClosed.UseVisualStyleBackColor = false;
			// 
			// rbOpen
			// 
			this.rbOpen.AutoSize = true;
			this.rbOpen.Location = new System.Drawing.Point(3, 3);
			this.rbOpen.Name = "rbOpen";
			this.rbOpen.Size = new System.Drawing.Size(51, 17);
			this.rbOpen.TabIndex = 0;
			this.rbOpen.TabStop = true;
			this.rbOpen.Text = "Open";
			this.rbOpen.UseVisualStyleBackColor = true;
			// 
			// QuickCalcRunSetEditCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel5);
			this.Controls.Add(this.pnlSaveCan);
			this.Name = "QuickCalcRunSetEditCtrl";
			this.Size = new System.Drawing.Size(735, 225);
			this.Load += new System.EventHandler(this.QuickCalcRunSetEditCtrl_Load);
			this.Validating += new System.ComponentModel.CancelEventHandler(this.QuickCalcRunSetEditCtrl_Validating);
			this.pnlSaveCan.ResumeLayout(false);
			this.pnlSaveCan.PerformLayout();
			this.panel5.ResumeLayout(false);
			this.panel6.ResumeLayout(false);
			this.panel10.ResumeLayout(false);
			this.panel10.PerformLayout();
			this.pnlType.ResumeLayout(false);
			this.pnlType.PerformLayout();
			this.gbGATT.ResumeLayout(false);
			this.gbGATT.PerformLayout();
			this.gbLCU.ResumeLayout(false);
			this.gbLCU.PerformLayout();
			this.pnlOverride.ResumeLayout(false);
			this.pnlOverride.PerformLayout();
			this.pnlOpnCls.ResumeLayout(false);
			this.pnlOpnCls.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Label lblHeading;
		private System.Windows.Forms.Panel pnlSaveCan;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Panel panel10;
		private System.Windows.Forms.Label lblGattLcu;
		private System.Windows.Forms.Label lblStatute;
		private System.Windows.Forms.Panel pnlType;
		private System.Windows.Forms.RadioButton rbOther;
		private System.Windows.Forms.RadioButton rbAnal;
		public System.Windows.Forms.GroupBox gbGATT;
		public System.Windows.Forms.CheckBox cbGattOn;
		public System.Windows.Forms.ComboBox cmbGattMeth;
		private IxdaRix.NumericTextBox ntbGATTAmt;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.ListBox lbIssues;
		private System.Windows.Forms.Label lblType;
		private System.Windows.Forms.Panel pnlOverride;
		private System.Windows.Forms.RadioButton rbOvrrdModSet;
		private System.Windows.Forms.RadioButton rbUseModSet;
		private System.Windows.Forms.Panel pnlOpnCls;
		private System.Windows.Forms.RadioButton rbClosed;
		private System.Windows.Forms.RadioButton rbOpen;
		private System.Windows.Forms.TextBox txtDesc;
		private System.Windows.Forms.Label lblIssDesc;
		public System.Windows.Forms.GroupBox gbLCU;
		private System.Windows.Forms.Label lblHot2Dt;
		public System.Windows.Forms.CheckBox cbHotOn;
		public System.Windows.Forms.ComboBox cmbHotMeth;
		private IxdaRix.NumericTextBox ntbHotAmt;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;
		public System.Windows.Forms.CheckBox cbResetHot;
		private IxdaRix.DMIDateBox ddbGattDt;
		private IxdaRix.DMIDateBox ddbHot2Dt;
		private IxdaRix.DMIDateBox ddbHotDt;
	}
}
