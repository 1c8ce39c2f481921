using System.ComponentModel;
using System.Windows.Forms;

namespace InterestNet
{
    public partial class ModOptionAccRelPenaltyCtrl
    {
        private IContainer components;
        public Panel pnlOpt;
        private RadioButton rdoPDF;
        private RadioButton rdoPrint;
        private RadioButton rdoView;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            pnlOpt = new Panel();
            rdoPDF = new RadioButton();
            rdoPrint = new RadioButton();
            rdoView = new RadioButton();
            pnlModTranOptions.SuspendLayout();
            panel1.SuspendLayout();
            pnlOpt.SuspendLayout();
            SuspendLayout();
            // 
            // pnlModTranOptions
            // 
            pnlModTranOptions.Controls.Add(pnlOpt);
            pnlModTranOptions.Controls.SetChildIndex(linkLblModAdd, 0);
            pnlModTranOptions.Controls.SetChildIndex(lblModOptions, 0);
            pnlModTranOptions.Controls.SetChildIndex(linkLblModEdit, 0);
            pnlModTranOptions.Controls.SetChildIndex(linkLblModCopy, 0);
            pnlModTranOptions.Controls.SetChildIndex(linkLblModDelete, 0);
            pnlModTranOptions.Controls.SetChildIndex(linkLblTransComm, 0);
            pnlModTranOptions.Controls.SetChildIndex(lblTransOptions, 0);
            pnlModTranOptions.Controls.SetChildIndex(linkLblTransExclude, 0);
            pnlModTranOptions.Controls.SetChildIndex(linkLblTransXRef, 0);
            pnlModTranOptions.Controls.SetChildIndex(linkLblTransSOL, 0);
            pnlModTranOptions.Controls.SetChildIndex(linkLblTransAdvanced, 0);
            pnlModTranOptions.Controls.SetChildIndex(linkLblModSOL, 0);
            pnlModTranOptions.Controls.SetChildIndex(linkLblModProcInfo, 0);
            pnlModTranOptions.Controls.SetChildIndex(linkLblQuickFactor, 0);
            pnlModTranOptions.Controls.SetChildIndex(lblOtherOptions, 0);
            pnlModTranOptions.Controls.SetChildIndex(linkLblQuickCalcs, 0);
            pnlModTranOptions.Controls.SetChildIndex(linkLblAcctAnalysis, 0);
            pnlModTranOptions.Controls.SetChildIndex(linkLblTransProcInfo, 0);
            pnlModTranOptions.Controls.SetChildIndex(linkLblDayCount, 0);
            pnlModTranOptions.Controls.SetChildIndex(linkLblProcCodes, 0);
            pnlModTranOptions.Controls.SetChildIndex(linkLblReports, 0);
            pnlModTranOptions.Controls.SetChildIndex(pnlOpt, 0);
            // 
            // lblTransOptions
            // 
            lblTransOptions.Size = new System.Drawing.Size(169, 13);
            lblTransOptions.Text = "Accuracy-Related Penalty Options";
            // 
            // linkLblProcCodes
            // 
            linkLblProcCodes.Visible = false;
            // 
            // linkLblTransProcInfo
            // 
            linkLblTransProcInfo.Visible = false;
            // 
            // linkLblAcctAnalysis
            // 
            linkLblAcctAnalysis.Visible = false;
            // 
            // linkLblQuickCalcs
            // 
            linkLblQuickCalcs.Visible = false;
            // 
            // linkLblQuickFactor
            // 
            linkLblQuickFactor.Visible = false;
            // 
            // linkLblModProcInfo
            // 
            linkLblModProcInfo.Visible = false;
            // 
            // linkLblModSOL
            // 
            linkLblModSOL.Visible = false;
            // 
            // linkLblTransAdvanced
            // 
            linkLblTransAdvanced.Visible = false;
            // 
            // linkLblTransSOL
            // 
            linkLblTransSOL.Visible = false;
            // 
            // linkLblTransXRef
            // 
            linkLblTransXRef.Visible = false;
            // 
            // linkLblTransExclude
            // 
            linkLblTransExclude.Visible = false;
            // 
            // linkLblTransComm
            // 
            linkLblTransComm.Visible = false;
            // 
            // pnlOpt
            // 
            pnlOpt.Controls.Add(rdoPDF);
            pnlOpt.Controls.Add(rdoPrint);
            pnlOpt.Controls.Add(rdoView);
            pnlOpt.Location = new System.Drawing.Point(812, 5);
            pnlOpt.Name = "pnlOpt";
            pnlOpt.Size = new System.Drawing.Size(178, 29);
            pnlOpt.TabIndex = 27;
            pnlOpt.Visible = false;
            // 
            // rdoPDF
            // 
            rdoPDF.AutoSize = true;
            rdoPDF.Location = new System.Drawing.Point(118, 9);
            rdoPDF.Name = "rdoPDF";
            rdoPDF.Size = new System.Drawing.Size(46, 17);
            rdoPDF.TabIndex = 2;
            rdoPDF.Text = "PDF";
            rdoPDF.UseVisualStyleBackColor = true;
            // 
            // rdoPrint
            // 
            rdoPrint.AutoSize = true;
            rdoPrint.Location = new System.Drawing.Point(57, 9);
            rdoPrint.Name = "rdoPrint";
            rdoPrint.Size = new System.Drawing.Size(55, 17);
            rdoPrint.TabIndex = 1;
            rdoPrint.Text = "Printer";
            rdoPrint.UseVisualStyleBackColor = true;
            // 
            // rdoView
            // 
            rdoView.AutoSize = true;
            rdoView.Checked = true;
            rdoView.Location = new System.Drawing.Point(3, 9);
            rdoView.Name = "rdoView";
            rdoView.Size = new System.Drawing.Size(48, 17);
            rdoView.TabIndex = 0;
            rdoView.TabStop = true;
            rdoView.Text = "View";
            rdoView.UseVisualStyleBackColor = true;
            // 
            // ModOptionAccRelPenaltyCtrl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "ModOptionAccRelPenaltyCtrl";
            pnlModTranOptions.ResumeLayout(false);
            pnlModTranOptions.PerformLayout();
            panel1.ResumeLayout(false);
            pnlOpt.ResumeLayout(false);
            pnlOpt.PerformLayout();
            ResumeLayout(false);
        }
    }
}
