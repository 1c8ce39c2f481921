namespace InterestNet
{
    partial class CompareModulesProcessingCtrl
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkIncluded = new System.Windows.Forms.CheckBox();
            this.chkInterest = new System.Windows.Forms.CheckBox();
            this.chkAllOther = new System.Windows.Forms.CheckBox();
            this.chkOrininal = new System.Windows.Forms.CheckBox();
            this.btnCompare = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkOrininal);
            this.panel1.Controls.Add(this.chkAllOther);
            this.panel1.Controls.Add(this.chkInterest);
            this.panel1.Controls.Add(this.chkIncluded);
            this.panel1.Location = new System.Drawing.Point(14, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(228, 87);
            this.panel1.TabIndex = 0;
            // 
            // chkIncluded
            // 
            this.chkIncluded.AutoSize = true;
            this.chkIncluded.Checked = true;
            this.chkIncluded.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIncluded.Location = new System.Drawing.Point(3, 3);
            this.chkIncluded.Name = "chkIncluded";
            this.chkIncluded.Size = new System.Drawing.Size(126, 17);
            this.chkIncluded.TabIndex = 0;
            this.chkIncluded.Text = "Included Transaction";
            this.chkIncluded.UseVisualStyleBackColor = true;
            this.chkIncluded.CheckedChanged += new System.EventHandler(this.chkIncluded_CheckedChanged);
            // 
            // chkInterest
            // 
            this.chkInterest.AutoSize = true;
            this.chkInterest.Checked = true;
            this.chkInterest.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkInterest.Location = new System.Drawing.Point(3, 23);
            this.chkInterest.Name = "chkInterest";
            this.chkInterest.Size = new System.Drawing.Size(125, 17);
            this.chkInterest.TabIndex = 1;
            this.chkInterest.Text = "Interest Transactions";
            this.chkInterest.UseVisualStyleBackColor = true;
            this.chkInterest.CheckedChanged += new System.EventHandler(this.chkInterest_CheckedChanged);
            // 
            // chkAllOther
            // 
            this.chkAllOther.AutoSize = true;
            this.chkAllOther.Checked = true;
            this.chkAllOther.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAllOther.Location = new System.Drawing.Point(3, 43);
            this.chkAllOther.Name = "chkAllOther";
            this.chkAllOther.Size = new System.Drawing.Size(130, 17);
            this.chkAllOther.TabIndex = 2;
            this.chkAllOther.Text = "All Other Transactions";
            this.chkAllOther.UseVisualStyleBackColor = true;
            this.chkAllOther.CheckedChanged += new System.EventHandler(this.chkAllOther_CheckedChanged);
            // 
            // chkOrininal
            // 
            this.chkOrininal.AutoSize = true;
            this.chkOrininal.Location = new System.Drawing.Point(3, 66);
            this.chkOrininal.Name = "chkOrininal";
            this.chkOrininal.Size = new System.Drawing.Size(156, 17);
            this.chkOrininal.TabIndex = 3;
            this.chkOrininal.Text = "Original Transcript Info Only";
            this.chkOrininal.UseVisualStyleBackColor = true;
            this.chkOrininal.CheckedChanged += new System.EventHandler(this.chkOrininal_CheckedChanged);
            // 
            // btnCompare
            // 
            this.btnCompare.Location = new System.Drawing.Point(272, 74);
            this.btnCompare.Name = "btnCompare";
            this.btnCompare.Size = new System.Drawing.Size(75, 23);
            this.btnCompare.TabIndex = 1;
            this.btnCompare.Text = "Compare";
            this.btnCompare.UseVisualStyleBackColor = true;
            this.btnCompare.Click += new System.EventHandler(this.btnCompare_Click);
            // 
            // CompareModulesProcessingCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCompare);
            this.Controls.Add(this.panel1);
            this.Name = "CompareModulesProcessingCtrl";
            this.Size = new System.Drawing.Size(399, 111);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox chkOrininal;
        private System.Windows.Forms.CheckBox chkAllOther;
        private System.Windows.Forms.CheckBox chkInterest;
        private System.Windows.Forms.CheckBox chkIncluded;
        private System.Windows.Forms.Button btnCompare;
    }
}
