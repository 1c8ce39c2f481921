using System.Windows.Forms;

namespace ProductLicensingForms
{
    /// <summary>
    /// InterestNet software licensing agreement page (form type 2). The host form
    /// (SetFormSoftwareLicAgreementContentIN7) fills the texts; btSLA1 is Cancel, btSLA2 is Agree.
    /// </summary>
    public class SoftwareLicAgreeCtrl : UserControl
    {
        public SoftwareLicAgreeCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Tab starts in licTextSLA (0), then goes to Cancel (5) and Agree (6).
        /// </summary>
        private void InitializeComponent()
        {
            this.ProductTitleTextLabel = new System.Windows.Forms.Label();
            this.rule = new System.Windows.Forms.PictureBox();
            this.CopyrightInfoText = new System.Windows.Forms.Label();
            this.Instructions1SLA = new System.Windows.Forms.Label();
            this.licTextSLA = new System.Windows.Forms.TextBox();
            this.Instructions2SLA = new System.Windows.Forms.Label();
            this.btSLA1 = new System.Windows.Forms.Button();
            this.btSLA2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // ProductTitleTextLabel
            this.ProductTitleTextLabel.Font = new System.Drawing.Font("Arial", 20F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.ProductTitleTextLabel.Location = new System.Drawing.Point(12, 6);
            this.ProductTitleTextLabel.Size = new System.Drawing.Size(494, 34);
            this.ProductTitleTextLabel.Text = LicenseDataObjects.ProductTitles.EndUserLicenseAgreement;
            this.ProductTitleTextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // rule
            this.rule.BackColor = System.Drawing.Color.Red;
            this.rule.Location = new System.Drawing.Point(14, 44);
            this.rule.Size = new System.Drawing.Size(489, 2);
            // CopyrightInfoText
            this.CopyrightInfoText.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.CopyrightInfoText.Location = new System.Drawing.Point(12, 50);
            this.CopyrightInfoText.Size = new System.Drawing.Size(494, 18);
            this.CopyrightInfoText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // Instructions1SLA
            this.Instructions1SLA.AutoSize = true;
            this.Instructions1SLA.Location = new System.Drawing.Point(37, 78);
            this.Instructions1SLA.Text = "Software Licensing Agreement:";
            // licTextSLA
            this.licTextSLA.BackColor = System.Drawing.Color.White;
            this.licTextSLA.Location = new System.Drawing.Point(37, 96);
            this.licTextSLA.Multiline = true;
            this.licTextSLA.ReadOnly = true;
            this.licTextSLA.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.licTextSLA.Size = new System.Drawing.Size(444, 280);
            this.licTextSLA.TabIndex = 0;
            // Instructions2SLA
            this.Instructions2SLA.AutoSize = true;
            this.Instructions2SLA.Location = new System.Drawing.Point(37, 386);
            this.Instructions2SLA.Text = "Please read the software licensing agreement before proceeding.\nSelecting Agree implies that you have read and agree with the\nSoftware licensing agreement as stated above.";
            // btSLA1
            this.btSLA1.Location = new System.Drawing.Point(338, 450);
            this.btSLA1.Size = new System.Drawing.Size(80, 25);
            this.btSLA1.TabIndex = 5;
            this.btSLA1.Text = "Cancel";
            this.btSLA1.UseVisualStyleBackColor = true;
            // btSLA2
            this.btSLA2.Location = new System.Drawing.Point(423, 450);
            this.btSLA2.Size = new System.Drawing.Size(80, 25);
            this.btSLA2.TabIndex = 6;
            this.btSLA2.Text = "Agree";
            this.btSLA2.UseVisualStyleBackColor = true;
            // SoftwareLicAgreeCtrl
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.ProductTitleTextLabel, this.rule, this.CopyrightInfoText,
                this.Instructions1SLA, this.licTextSLA, this.Instructions2SLA, this.btSLA1, this.btSLA2 });
            this.Name = "SoftwareLicAgreeCtrl";
            this.Size = new System.Drawing.Size(518, 490);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label ProductTitleTextLabel;
        private System.Windows.Forms.PictureBox rule;
        public System.Windows.Forms.Label CopyrightInfoText;
        private System.Windows.Forms.Label Instructions1SLA;
        public System.Windows.Forms.TextBox licTextSLA;
        private System.Windows.Forms.Label Instructions2SLA;
        public System.Windows.Forms.Button btSLA1;
        public System.Windows.Forms.Button btSLA2;
    }
}
