/*
 * Builds a fixed 518 by 330 page where a licence number is typed into four five-character boxes
 * joined by drawn dashes. It also holds a read-only expiry box, a free-version check box, and
 * Cancel and Next buttons, all left public for outside code to fill and wire.
 */
using System.Windows.Forms;

namespace ProductLicensingForms
{
    /// <summary>
    /// InterestNet page for entering (form type 4) or renewing (type 5) a licence number. The host
    /// form (SetFormEnterLicKeyContentIN7) fills the texts and wires the boxes and buttons.
    /// </summary>
    public class InterestNetEnterKeyCtrl : UserControl
    {
        public InterestNetEnterKeyCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Tab runs ELK1 to ELK4 (0, 2, 3, 4), then Next (5) and Cancel (6), with the check box
        /// last (7).
        /// </summary>
        private void InitializeComponent()
        {
            this.logo = new System.Windows.Forms.PictureBox();
            this.ProductReleaselabel = new System.Windows.Forms.Label();
            this.rule = new System.Windows.Forms.PictureBox();
            this.CopyrightInfoText = new System.Windows.Forms.Label();
            this.lbl_expiration = new System.Windows.Forms.Label();
            this.ExpireDateText = new System.Windows.Forms.TextBox();
            this.InstructionsELK = new System.Windows.Forms.Label();
            this.ELK1 = new InterestNet.MyTextBox();
            this.Dash1 = new System.Windows.Forms.PictureBox();
            this.ELK2 = new InterestNet.MyTextBox();
            this.Dash2 = new System.Windows.Forms.PictureBox();
            this.ELK3 = new InterestNet.MyTextBox();
            this.Dash3 = new System.Windows.Forms.PictureBox();
            this.ELK4 = new InterestNet.MyTextBox();
            this.chkFreeVer = new System.Windows.Forms.CheckBox();
            this.btELK1 = new System.Windows.Forms.Button();
            this.btELK2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // logo
            this.logo.Image = ProductLicensingForms.Properties.Resources.QUAMERAForInterestNetMainscreen2;
            this.logo.Location = new System.Drawing.Point(189, 4);
            this.logo.Size = new System.Drawing.Size(139, 60);
            this.logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // ProductReleaselabel
            this.ProductReleaselabel.AutoSize = true;
            this.ProductReleaselabel.Location = new System.Drawing.Point(348, 50);
            // rule
            this.rule.BackColor = System.Drawing.Color.Red;
            this.rule.Location = new System.Drawing.Point(14, 72);
            this.rule.Size = new System.Drawing.Size(489, 2);
            // CopyrightInfoText
            this.CopyrightInfoText.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.CopyrightInfoText.Location = new System.Drawing.Point(12, 80);
            this.CopyrightInfoText.Size = new System.Drawing.Size(494, 18);
            this.CopyrightInfoText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // lbl_expiration
            this.lbl_expiration.AutoSize = true;
            this.lbl_expiration.Location = new System.Drawing.Point(110, 112);
            this.lbl_expiration.Text = "Current License Expiration Date:";
            // ExpireDateText
            this.ExpireDateText.BackColor = System.Drawing.SystemColors.Control;
            this.ExpireDateText.Location = new System.Drawing.Point(330, 109);
            this.ExpireDateText.ReadOnly = true;
            this.ExpireDateText.TabStop = false;
            this.ExpireDateText.Width = 91;
            // InstructionsELK
            this.InstructionsELK.Location = new System.Drawing.Point(12, 145);
            this.InstructionsELK.Size = new System.Drawing.Size(494, 18);
            this.InstructionsELK.Text = "Enter License Number provided by QUAMERA below:";
            this.InstructionsELK.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // ELK1 - ELK4 and the dashes between them
            this.ELK1.Location = new System.Drawing.Point(125, 175);
            this.ELK1.Size = new System.Drawing.Size(55, 20);
            this.ELK1.MaxLength = 5;
            this.ELK1.TabIndex = 0;
            this.Dash1.BackColor = System.Drawing.Color.Black;
            this.Dash1.Location = new System.Drawing.Point(184, 185);
            this.Dash1.Size = new System.Drawing.Size(8, 2);
            this.ELK2.Location = new System.Drawing.Point(196, 175);
            this.ELK2.Size = new System.Drawing.Size(55, 20);
            this.ELK2.MaxLength = 5;
            this.ELK2.TabIndex = 2;
            this.Dash2.BackColor = System.Drawing.Color.Black;
            this.Dash2.Location = new System.Drawing.Point(255, 185);
            this.Dash2.Size = new System.Drawing.Size(8, 2);
            this.ELK3.Location = new System.Drawing.Point(267, 175);
            this.ELK3.Size = new System.Drawing.Size(55, 20);
            this.ELK3.MaxLength = 5;
            this.ELK3.TabIndex = 3;
            this.Dash3.BackColor = System.Drawing.Color.Black;
            this.Dash3.Location = new System.Drawing.Point(326, 185);
            this.Dash3.Size = new System.Drawing.Size(8, 2);
            this.ELK4.Location = new System.Drawing.Point(338, 175);
            this.ELK4.Size = new System.Drawing.Size(55, 20);
            this.ELK4.MaxLength = 5;
            this.ELK4.TabIndex = 4;
            // chkFreeVer
            this.chkFreeVer.AutoSize = true;
            this.chkFreeVer.Location = new System.Drawing.Point(125, 215);
            this.chkFreeVer.TabIndex = 7;
            this.chkFreeVer.Text = "Use the free version of InterestNet";
            // btELK2
            this.btELK2.Location = new System.Drawing.Point(338, 290);
            this.btELK2.Size = new System.Drawing.Size(80, 25);
            this.btELK2.TabIndex = 6;
            this.btELK2.Text = "Cancel";
            this.btELK2.UseVisualStyleBackColor = true;
            // btELK1
            this.btELK1.Location = new System.Drawing.Point(423, 290);
            this.btELK1.Size = new System.Drawing.Size(80, 25);
            this.btELK1.TabIndex = 5;
            this.btELK1.Text = "Next >";
            this.btELK1.UseVisualStyleBackColor = true;
            // InterestNetEnterKeyCtrl
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.logo, this.ProductReleaselabel, this.rule,
                this.CopyrightInfoText, this.lbl_expiration, this.ExpireDateText, this.InstructionsELK, this.ELK1, this.Dash1,
                this.ELK2, this.Dash2, this.ELK3, this.Dash3, this.ELK4, this.chkFreeVer, this.btELK1, this.btELK2 });
            this.Name = "InterestNetEnterKeyCtrl";
            this.Size = new System.Drawing.Size(518, 330);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox logo;
        public System.Windows.Forms.Label ProductReleaselabel;
        private System.Windows.Forms.PictureBox rule;
        public System.Windows.Forms.Label CopyrightInfoText;
        public System.Windows.Forms.Label lbl_expiration;
        public System.Windows.Forms.TextBox ExpireDateText;
        private System.Windows.Forms.Label InstructionsELK;
        public InterestNet.MyTextBox ELK1;
        private System.Windows.Forms.PictureBox Dash1;
        public InterestNet.MyTextBox ELK2;
        private System.Windows.Forms.PictureBox Dash2;
        public InterestNet.MyTextBox ELK3;
        private System.Windows.Forms.PictureBox Dash3;
        public InterestNet.MyTextBox ELK4;
        public System.Windows.Forms.CheckBox chkFreeVer;
        public System.Windows.Forms.Button btELK1;
        public System.Windows.Forms.Button btELK2;
    }
}
