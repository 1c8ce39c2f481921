using System;
using System.Windows.Forms;
using System.Drawing;
using IxdaRix;

namespace InterestNet
{
    public partial class ModuleViewCtrl : ModuleEditCtrl
    {                                    
        // Methods                               
                                                            
        #region Methods

        private System.ComponentModel.IContainer components = null;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.gbLCU.SuspendLayout();
            this.gbGATT.SuspendLayout();
            this.pnlModSum.SuspendLayout();
            this.pnlNetStat.SuspendLayout();
            this.pnlGattLcu.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblModHeader
            // 
            this.lblModHeader.Location = new System.Drawing.Point(37, 10);
            this.lblModHeader.Text = "Add New Module";
            // 
            // btnCancel
            // 
            this.btnCancel.Image = global::InterestNet.Properties.Resources.buttonClose2;
            this.btnCancel.Location = new System.Drawing.Point(5, 3);
            // 
            // ModuleViewCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.HeadingText = "Add New Module";
            this.Name = "ModuleViewCtrl";
            this.Load += new System.EventHandler(this.ModuleViewCtrl_Load);
            this.gbLCU.ResumeLayout(false);
            this.gbLCU.PerformLayout();
            this.gbGATT.ResumeLayout(false);
            this.gbGATT.PerformLayout();
            this.pnlModSum.ResumeLayout(false);
            this.pnlModSum.PerformLayout();
            this.pnlNetStat.ResumeLayout(false);
            this.pnlNetStat.PerformLayout();
            this.pnlGattLcu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
  

        #endregion

    }
}
