using System.Windows.Forms;
namespace InterestNet
{
    partial class ModOptionFTFPCtrl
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
            this.pnlModTranOptions.Controls.Add((System.Windows.Forms.Control)this.pnlOpt);
            this.pnlModTranOptions.Controls.SetChildIndex((System.Windows.Forms.Control)this.linkLblModAdd, 0);
            this.pnlModTranOptions.Controls.SetChildIndex((System.Windows.Forms.Control)this.lblModOptions, 0);
            this.pnlModTranOptions.Controls.SetChildIndex((System.Windows.Forms.Control)this.linkLblModEdit, 0);
            this.pnlModTranOptions.Controls.SetChildIndex((System.Windows.Forms.Control)this.linkLblModCopy, 0);
            this.pnlModTranOptions.Controls.SetChildIndex((System.Windows.Forms.Control)this.linkLblModDelete, 0);
            this.pnlModTranOptions.Controls.SetChildIndex((System.Windows.Forms.Control)this.linkLblTransComm, 0);
            this.pnlModTranOptions.Controls.SetChildIndex((System.Windows.Forms.Control)this.lblTransOptions, 0);
            this.pnlModTranOptions.Controls.SetChildIndex((System.Windows.Forms.Control)this.linkLblTransExclude, 0);
            this.pnlModTranOptions.Controls.SetChildIndex((System.Windows.Forms.Control)this.linkLblTransXRef, 0);
            this.pnlModTranOptions.Controls.SetChildIndex((System.Windows.Forms.Control)this.linkLblTransSOL, 0);
            this.pnlModTranOptions.Controls.SetChildIndex((System.Windows.Forms.Control)this.linkLblTransAdvanced, 0);
            this.pnlModTranOptions.Controls.SetChildIndex((System.Windows.Forms.Control)this.linkLblModSOL, 0);
            this.pnlModTranOptions.Controls.SetChildIndex((System.Windows.Forms.Control)this.linkLblModProcInfo, 0);
            this.pnlModTranOptions.Controls.SetChildIndex((System.Windows.Forms.Control)this.linkLblQuickFactor, 0);
            this.pnlModTranOptions.Controls.SetChildIndex((System.Windows.Forms.Control)this.lblOtherOptions, 0);
            this.pnlModTranOptions.Controls.SetChildIndex((System.Windows.Forms.Control)this.linkLblQuickCalcs, 0);
            this.pnlModTranOptions.Controls.SetChildIndex((System.Windows.Forms.Control)this.linkLblAcctAnalysis, 0);
            this.pnlModTranOptions.Controls.SetChildIndex((System.Windows.Forms.Control)this.linkLblTransProcInfo, 0);
            this.pnlModTranOptions.Controls.SetChildIndex((System.Windows.Forms.Control)this.linkLblDayCount, 0);
            this.pnlModTranOptions.Controls.SetChildIndex((System.Windows.Forms.Control)this.linkLblProcCodes, 0);
            this.pnlModTranOptions.Controls.SetChildIndex((System.Windows.Forms.Control)this.linkLblReports, 0);
            this.pnlModTranOptions.Controls.SetChildIndex((System.Windows.Forms.Control)this.pnlOpt, 0);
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
            this.linkLblQuickFactor.Visible = false;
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
            this.linkLblTransExclude.Visible = false;
            // 
            // lblTransOptions
            // 
            this.lblTransOptions.Size = new System.Drawing.Size(141, 13);
            this.lblTransOptions.Text = "Failure To File / Pay Options";
            // 
            // linkLblTransComm
            // 
            this.linkLblTransComm.Visible = false;
            // 
            // pnlOpt
            // 
            this.pnlOpt.Controls.Add((System.Windows.Forms.Control)this.rdoPDF);
            this.pnlOpt.Controls.Add((System.Windows.Forms.Control)this.rdoPrint);
            this.pnlOpt.Controls.Add((System.Windows.Forms.Control)this.rdoView);
            this.pnlOpt.Location = new System.Drawing.Point(816, 3);
            this.pnlOpt.Name = "pnlOpt";
            this.pnlOpt.Size = new System.Drawing.Size(178, 29);
            this.pnlOpt.TabIndex = 28;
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
            // ModOptionFTFPCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ModOptionFTFPCtrl";
            this.pnlModTranOptions.ResumeLayout(false);
            this.pnlModTranOptions.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.pnlOpt.ResumeLayout(false);
            this.pnlOpt.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        public Panel pnlOpt;
        private RadioButton rdoPDF;
        private RadioButton rdoPrint;
        private RadioButton rdoView;
    }
}
