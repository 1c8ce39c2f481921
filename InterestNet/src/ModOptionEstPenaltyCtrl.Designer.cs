namespace InterestNet
{
    public class ModOptionEstPenaltyCtrl : ModuleOptionsCtrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
		public System.Windows.Forms.Panel pnlOpt;
		private System.Windows.Forms.RadioButton rdoPDF;
		private System.Windows.Forms.RadioButton rdoPrint;
		private System.Windows.Forms.RadioButton rdoView;
		#region Component Designer generated code

		public ModOptionEstPenaltyCtrl()
        {
			InitializeComponent();
        }

        /// <summary> 
        /// Gets or sets whether Schedule A is enabled.
        /// </summary>
		public bool ScheduleAEnabled
		{
			get { return linkLblTransComm.Enabled; }
			set { this.linkLblTransComm.Enabled = value; }
		}

		/// <summary> 
		/// Gets or sets whether DisasterRelief is enabled.
		/// </summary>
		public bool DisasterReliefEnabled
		{
			get { return linkLblTransExclude.Enabled; }
			set { this.linkLblTransExclude.Enabled = value; }
		}

		/// <summary> 
		/// Gets or sets whether reports are enabled.
		/// </summary>
		public bool ReportsEnabled
		{
			get { return linkLblReports.Enabled; }
			set { this.linkLblReports.Enabled = value; }
		}

		/// <summary> 
		/// Gets or sets whether forms are enabled.
		/// </summary>
		public bool FormsEnabled
		{
			get { return linkLblQuickFactor.Enabled; }
			set { this.linkLblQuickFactor.Enabled = value; }
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

		private void InitializeComponent()
		{
			this.pnlOpt = new System.Windows.Forms.Panel();
			this.rdoPDF = new System.Windows.Forms.RadioButton();
			this.rdoPrint = new System.Windows.Forms.RadioButton();
			this.rdoView = new System.Windows.Forms.RadioButton();
			this.pnlModTranOptions.SuspendLayout();
			this.panel1.SuspendLayout();
			this.pnlOpt.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlModTranOptions
			// 
			
			this.pnlModTranOptions.Controls.Add(this.pnlOpt);
			this.pnlModTranOptions.Controls.SetChildIndex(this.linkLblModAdd, 0);
			this.pnlModTranOptions.Controls.SetChildIndex(this.lblModOptions, 0);
			this.pnlModTranOptions.Controls.SetChildIndex(this.linkLblModEdit, 0);
			this.pnlModTranOptions.Controls.SetChildIndex(this.linkLblModCopy, 0);
			this.pnlModTranOptions.Controls.SetChildIndex(this.linkLblModDelete, 0);
			this.pnlModTranOptions.Controls.SetChildIndex(this.linkLblTransComm, 0);
			this.pnlModTranOptions.Controls.SetChildIndex(this.lblTransOptions, 0);
			this.pnlModTranOptions.Controls.SetChildIndex(this.linkLblTransExclude, 0);
			this.pnlModTranOptions.Controls.SetChildIndex(this.linkLblTransXRef, 0);
			this.pnlModTranOptions.Controls.SetChildIndex(this.linkLblTransSOL, 0);
			this.pnlModTranOptions.Controls.SetChildIndex(this.linkLblTransAdvanced, 0);
			this.pnlModTranOptions.Controls.SetChildIndex(this.linkLblModSOL, 0);
			this.pnlModTranOptions.Controls.SetChildIndex(this.linkLblModProcInfo, 0);
			this.pnlModTranOptions.Controls.SetChildIndex(this.linkLblQuickFactor, 0);
			this.pnlModTranOptions.Controls.SetChildIndex(this.lblOtherOptions, 0);
			this.pnlModTranOptions.Controls.SetChildIndex(this.linkLblQuickCalcs, 0);
			this.pnlModTranOptions.Controls.SetChildIndex(this.linkLblAcctAnalysis, 0);
			this.pnlModTranOptions.Controls.SetChildIndex(this.linkLblTransProcInfo, 0);
			this.pnlModTranOptions.Controls.SetChildIndex(this.linkLblDayCount, 0);
			this.pnlModTranOptions.Controls.SetChildIndex(this.linkLblProcCodes, 0);
			this.pnlModTranOptions.Controls.SetChildIndex(this.linkLblReports, 0);
			this.pnlModTranOptions.Controls.SetChildIndex( this.pnlOpt, 0 );
			// 
			// linkLblProcCodes
			// 
			
			this.linkLblProcCodes.Visible = false;
			// 
			// linkLblTransProcInfo
			// 
			
			this.linkLblTransProcInfo.Visible = false;
			// 
			// linkLblAcctAnalysis
			// 
			
			this.linkLblAcctAnalysis.Visible = false;
			// 
			// linkLblQuickCalcs
			// 
			
			this.linkLblQuickCalcs.Visible = false;
			// 
			// linkLblQuickFactor
			// 
			
			this.linkLblQuickFactor.Size = new System.Drawing.Size(35, 13);
			this.linkLblQuickFactor.Text = "Forms";
			// 
			// linkLblModProcInfo
			// 
			
			this.linkLblModProcInfo.Visible = false;
			// 
			// linkLblModSOL
			// 
			
			this.linkLblModSOL.Visible = false;
			// 
			// linkLblTransAdvanced
			// 
			
			this.linkLblTransAdvanced.Visible = false;
			// 
			// linkLblTransSOL
			// 
			
			this.linkLblTransSOL.Visible = false;
			// 
			// linkLblTransXRef
			// 
			
			this.linkLblTransXRef.Visible = false;
			// 
			// linkLblTransExclude
			// 
			
			this.linkLblTransExclude.Size = new System.Drawing.Size(75, 13);
			this.linkLblTransExclude.Text = "Disaster Relief";
			// 
			// lblTransOptions
			// 
			
			this.lblTransOptions.Size = new System.Drawing.Size(130, 13);
			this.lblTransOptions.Text = "Estimated Penalty Options";
			// 
			// linkLblTransComm
			// 
			
			this.linkLblTransComm.Size = new System.Drawing.Size(62, 13);
			this.linkLblTransComm.Text = "Schedule A";
			// 
			// pnlOpt
			// 
			this.pnlOpt.Controls.Add(this.rdoPDF);
			this.pnlOpt.Controls.Add(this.rdoPrint);
			this.pnlOpt.Controls.Add(this.rdoView);
			this.pnlOpt.Location = new System.Drawing.Point(816, 4);
			this.pnlOpt.Name = "pnlOpt";
			this.pnlOpt.Size = new System.Drawing.Size(178, 29);
			this.pnlOpt.TabIndex = 27;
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
			// ModOptionEstPenaltyCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "ModOptionEstPenaltyCtrl";
			this.pnlModTranOptions.ResumeLayout(false);
			this.pnlModTranOptions.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.pnlOpt.ResumeLayout(false);
			this.pnlOpt.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
    }
}
