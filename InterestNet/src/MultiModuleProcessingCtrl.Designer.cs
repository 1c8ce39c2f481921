namespace InterestNet
{
	partial class MultiModuleProcessingCtrl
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
			this.btnProcess = new System.Windows.Forms.Button();
			this.btnReports = new System.Windows.Forms.Button();
			this.btnPost = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.lblNetTot = new System.Windows.Forms.Label();
			this.lblNetBen = new System.Windows.Forms.Label();
			this.txtNetting = new IxdaRix.BorderColorTextBox();
			this.txtBenefit = new IxdaRix.BorderColorTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtRunToDate = new IxdaRix.BorderColorDateBox();
			this.lblRunMth = new System.Windows.Forms.Label();
			this.cmbRunMeth = new System.Windows.Forms.ComboBox();
			this.chkNettingOn = new System.Windows.Forms.CheckBox();
			this.btnModRestrictions = new System.Windows.Forms.Button();
			this.btnLicIDs = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnProcess
			// 
			this.btnProcess.ForeColor = System.Drawing.Color.Red;
			this.btnProcess.Location = new System.Drawing.Point(8, 44);
			this.btnProcess.Name = "btnProcess";
			this.btnProcess.Size = new System.Drawing.Size(66, 23);
			this.btnProcess.TabIndex = 2;
			this.btnProcess.Text = "Process";
			this.btnProcess.UseVisualStyleBackColor = true;
			this.btnProcess.Click += new System.EventHandler(this.btnProcess_Click);
			// 
			// btnReports
			// 
			this.btnReports.Location = new System.Drawing.Point(326, 44);
			this.btnReports.Name = "btnReports";
			this.btnReports.Size = new System.Drawing.Size(75, 23);
			this.btnReports.TabIndex = 5;
			this.btnReports.Text = "Reports";
			this.btnReports.UseVisualStyleBackColor = true;
			this.btnReports.Click += new System.EventHandler(this.btnReports_Click);
			// 
			// btnPost
			// 
			this.btnPost.Location = new System.Drawing.Point(418, 14);
			this.btnPost.Name = "btnPost";
			this.btnPost.Size = new System.Drawing.Size(75, 23);
			this.btnPost.TabIndex = 6;
			this.btnPost.Text = "Post";
			this.btnPost.UseVisualStyleBackColor = true;
			this.btnPost.Click += new System.EventHandler(this.btnPost_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.Location = new System.Drawing.Point(499, 14);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(75, 23);
			this.btnRemove.TabIndex = 7;
			this.btnRemove.Text = "Remove";
			this.btnRemove.UseVisualStyleBackColor = true;
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// lblNetTot
			// 
			this.lblNetTot.AutoSize = true;
			this.lblNetTot.Location = new System.Drawing.Point(588, 20);
			this.lblNetTot.Name = "lblNetTot";
			this.lblNetTot.Size = new System.Drawing.Size(71, 13);
			this.lblNetTot.TabIndex = 9;
			this.lblNetTot.Text = "Netting Total:";
			this.lblNetTot.Visible = false;
			// 
			// lblNetBen
			// 
			this.lblNetBen.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.lblNetBen.AutoSize = true;
			this.lblNetBen.Location = new System.Drawing.Point(580, 20);
			this.lblNetBen.Name = "lblNetBen";
			this.lblNetBen.Size = new System.Drawing.Size(80, 13);
			this.lblNetBen.TabIndex = 10;
			this.lblNetBen.Text = "Netting Benefit:";
			// 
			// txtNetting
			// 
			this.txtNetting.BackColor = System.Drawing.Color.White;
			this.txtNetting.btBackColor = System.Drawing.Color.White;
			this.txtNetting.btForeColor = System.Drawing.SystemColors.WindowText;
			this.txtNetting.Location = new System.Drawing.Point(664, 15);
			this.txtNetting.Name = "txtNetting";
			this.txtNetting.ReadOnly = true;
			this.txtNetting.Size = new System.Drawing.Size(169, 20);
			this.txtNetting.TabIndex = 11;
			this.txtNetting.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtNetting.Visible = false;
			// 
			// txtBenefit
			// 
			this.txtBenefit.BackColor = System.Drawing.Color.White;
			this.txtBenefit.btBackColor = System.Drawing.Color.White;
			this.txtBenefit.btForeColor = System.Drawing.SystemColors.WindowText;
			this.txtBenefit.Location = new System.Drawing.Point(664, 15);
			this.txtBenefit.Name = "txtBenefit";
			this.txtBenefit.ReadOnly = true;
			this.txtBenefit.Size = new System.Drawing.Size(169, 20);
			this.txtBenefit.TabIndex = 12;
			this.txtBenefit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(7, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(69, 13);
			this.label1.TabIndex = 11;
			this.label1.Text = "Run To Date";
			// 
			// txtRunToDate
			// 
			this.txtRunToDate.DateBox.BeepOnError = false;
			this.txtRunToDate.DateBox.DmiBlankDateAllowed = false;
			this.txtRunToDate.DateBox.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
			this.txtRunToDate.DateBox.HidePromptOnLeave = false;
			this.txtRunToDate.DateBox.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
			this.txtRunToDate.btBackColor = System.Drawing.Color.White;
			this.txtRunToDate.Location = new System.Drawing.Point(78, 15);
			this.txtRunToDate.DateBox.Mask = "00/00/0000";
			this.txtRunToDate.DateBox.MaxLength = 10;
			this.txtRunToDate.Name = "txtRunToDate";
			this.txtRunToDate.DateBox.PeriodValue = false;
			this.txtRunToDate.DateBox.PromptChar = ' ';
			this.txtRunToDate.Size = new System.Drawing.Size(80, 20);
			this.txtRunToDate.TabIndex = 0;
			this.txtRunToDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.txtRunToDate.DateBox.ValidatingType = null;
			this.txtRunToDate.DateBox.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.txtRunToDate_DmiInvalidDate);
			// 
			// lblRunMth
			// 
			this.lblRunMth.AutoSize = true;
			this.lblRunMth.Location = new System.Drawing.Point(182, 30);
			this.lblRunMth.Name = "lblRunMth";
			this.lblRunMth.Size = new System.Drawing.Size(66, 13);
			this.lblRunMth.TabIndex = 13;
			this.lblRunMth.Text = "Run Method";
			// 
			// cmbRunMeth
			// 
			this.cmbRunMeth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbRunMeth.FormattingEnabled = true;
			this.cmbRunMeth.Items.AddRange(new object[] {
			"IRS Default"});
			this.cmbRunMeth.Location = new System.Drawing.Point(164, 45);
			this.cmbRunMeth.Name = "cmbRunMeth";
			this.cmbRunMeth.Size = new System.Drawing.Size(130, 21);
			this.cmbRunMeth.TabIndex = 3;
			this.cmbRunMeth.DropDownWidth = 180;
			this.cmbRunMeth.SelectedValueChanged += new System.EventHandler(this.cmbRunMeth_SelectedValueChanged);
			// 
			// chkNettingOn
			// 
			this.chkNettingOn.AutoSize = true;
			this.chkNettingOn.Location = new System.Drawing.Point(82, 48);
			this.chkNettingOn.Name = "chkNettingOn";
			this.chkNettingOn.Size = new System.Drawing.Size(77, 17);
			this.chkNettingOn.TabIndex = 3;
			this.chkNettingOn.Text = "Netting On";
			this.chkNettingOn.UseVisualStyleBackColor = true;
			this.chkNettingOn.Click += new System.EventHandler(this.chkNettingOn_Click);
			// 
			// btnModRestrictions
			// 
			this.btnModRestrictions.Location = new System.Drawing.Point(418, 44);
			this.btnModRestrictions.Name = "btnModRestrictions";
			this.btnModRestrictions.Size = new System.Drawing.Size(140, 23);
			this.btnModRestrictions.TabIndex = 8;
			this.btnModRestrictions.Text = "Module Restrictions";
			this.btnModRestrictions.UseVisualStyleBackColor = true;
			this.btnModRestrictions.Click += new System.EventHandler(this.btnModRestrictions_Click);
			// 
			// btnLicIDs
			// 
			this.btnLicIDs.Location = new System.Drawing.Point(304, 14);
			this.btnLicIDs.Name = "btnLicIDs";
			this.btnLicIDs.Size = new System.Drawing.Size(118, 23);
			this.btnLicIDs.TabIndex = 4;
			this.btnLicIDs.Text = "License Tax IDs";
			this.btnLicIDs.UseVisualStyleBackColor = true;
			this.btnLicIDs.Click += new System.EventHandler(this.btnLicIDs_Click);
			// 
			// MultiModuleProcessingCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnLicIDs);
			this.Controls.Add(this.btnModRestrictions);
			this.Controls.Add(this.chkNettingOn);
			this.Controls.Add(this.cmbRunMeth);
			this.Controls.Add(this.lblRunMth);
			this.Controls.Add(this.txtRunToDate);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtBenefit);
			this.Controls.Add(this.txtNetting);
			this.Controls.Add(this.lblNetBen);
			this.Controls.Add(this.lblNetTot);
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.btnPost);
			this.Controls.Add(this.btnReports);
			this.Controls.Add(this.btnProcess);
			this.Name = "MultiModuleProcessingCtrl";
			this.Size = new System.Drawing.Size(854, 80);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Button btnProcess;
		private System.Windows.Forms.Button btnReports;
		private System.Windows.Forms.Button btnPost;
		private System.Windows.Forms.Button btnRemove;
		private System.Windows.Forms.Label lblNetTot;
		public System.Windows.Forms.Label lblNetBen;
		private IxdaRix.BorderColorTextBox txtNetting;
		public IxdaRix.BorderColorTextBox txtBenefit;
		private System.Windows.Forms.Label label1;
		private IxdaRix.BorderColorDateBox txtRunToDate;
		private System.Windows.Forms.Label lblRunMth;
		private System.Windows.Forms.ComboBox cmbRunMeth;
		public System.Windows.Forms.CheckBox chkNettingOn;
		private System.Windows.Forms.Button btnModRestrictions;
		private System.Windows.Forms.Button btnLicIDs;
	}
}
