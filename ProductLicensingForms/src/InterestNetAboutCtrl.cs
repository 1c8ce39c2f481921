using System.Windows.Forms;

namespace ProductLicensingForms
{
    /// <summary>
    /// InterestNet About page (form type 6). The host form (SetFormViewAboutIN7) fills the texts and
    /// wires btnClose and btmViewAgree.
    /// </summary>
    public class InterestNetAboutCtrl : UserControl
    {
        public InterestNetAboutCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Tab reaches OK (TabIndex 6) before View Agreement (7); the two info boxes set TabStop
        /// false, so they are skipped.
        /// </summary>
        private void InitializeComponent()
        {
            this.logo = new System.Windows.Forms.PictureBox();
            this.rule = new System.Windows.Forms.PictureBox();
            this.CopyrightInfoText = new System.Windows.Forms.Label();
            this.QUAMERA_INFO01 = new System.Windows.Forms.TextBox();
            this.QUAMERA_INFO02 = new System.Windows.Forms.TextBox();
            this.llblwebsite = new System.Windows.Forms.LinkLabel();
            this.lbl_version = new System.Windows.Forms.Label();
            this.info_version = new System.Windows.Forms.Label();
            this.lbl_SerialNumber = new System.Windows.Forms.Label();
            this.info_SerialNumber = new System.Windows.Forms.Label();
            this.lbl_Compengin = new System.Windows.Forms.Label();
            this.info_Compengin = new System.Windows.Forms.Label();
            this.lbl_systemConfig = new System.Windows.Forms.Label();
            this.info_systemConfig = new System.Windows.Forms.Label();
            this.btmViewAgree = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // logo
            this.logo.Image = ProductLicensingForms.Properties.Resources.QUAMERAForInterestNetMainscreen2;
            this.logo.Location = new System.Drawing.Point(189, 4);
            this.logo.Size = new System.Drawing.Size(139, 60);
            this.logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // rule
            this.rule.BackColor = System.Drawing.Color.Red;
            this.rule.Location = new System.Drawing.Point(14, 72);
            this.rule.Size = new System.Drawing.Size(489, 2);
            // CopyrightInfoText
            this.CopyrightInfoText.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.CopyrightInfoText.Location = new System.Drawing.Point(12, 80);
            this.CopyrightInfoText.Size = new System.Drawing.Size(494, 18);
            this.CopyrightInfoText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // QUAMERA_INFO01
            this.QUAMERA_INFO01.BackColor = System.Drawing.SystemColors.Control;
            this.QUAMERA_INFO01.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.QUAMERA_INFO01.Location = new System.Drawing.Point(155, 108);
            this.QUAMERA_INFO01.Multiline = true;
            this.QUAMERA_INFO01.ReadOnly = true;
            this.QUAMERA_INFO01.Size = new System.Drawing.Size(300, 48);
            this.QUAMERA_INFO01.TabStop = false;
            // QUAMERA_INFO02
            this.QUAMERA_INFO02.BackColor = System.Drawing.SystemColors.Control;
            this.QUAMERA_INFO02.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.QUAMERA_INFO02.Location = new System.Drawing.Point(155, 156);
            this.QUAMERA_INFO02.Multiline = true;
            this.QUAMERA_INFO02.ReadOnly = true;
            this.QUAMERA_INFO02.Size = new System.Drawing.Size(300, 16);
            this.QUAMERA_INFO02.TabStop = false;
            // llblwebsite
            this.llblwebsite.AutoSize = true;
            this.llblwebsite.LinkColor = System.Drawing.Color.Black;
            this.llblwebsite.Location = new System.Drawing.Point(155, 174);
            // version, serial number, computation engine and data path rows
            this.lbl_version.AutoSize = true;
            this.lbl_version.Location = new System.Drawing.Point(16, 204);
            this.lbl_version.Text = "Version:";
            this.info_version.AutoSize = true;
            this.info_version.Location = new System.Drawing.Point(155, 204);
            this.lbl_SerialNumber.AutoSize = true;
            this.lbl_SerialNumber.Location = new System.Drawing.Point(16, 222);
            this.lbl_SerialNumber.Text = "Serial Number:";
            this.info_SerialNumber.AutoSize = true;
            this.info_SerialNumber.Location = new System.Drawing.Point(155, 222);
            this.lbl_Compengin.AutoSize = true;
            this.lbl_Compengin.Location = new System.Drawing.Point(16, 240);
            this.lbl_Compengin.Text = "Computation Engine:";
            this.info_Compengin.AutoSize = true;
            this.info_Compengin.Location = new System.Drawing.Point(155, 240);
            this.lbl_systemConfig.AutoSize = true;
            this.lbl_systemConfig.Location = new System.Drawing.Point(16, 258);
            this.lbl_systemConfig.Text = "Data Path:";
            this.info_systemConfig.AutoSize = true;
            this.info_systemConfig.Location = new System.Drawing.Point(155, 258);
            // btmViewAgree
            this.btmViewAgree.Location = new System.Drawing.Point(15, 290);
            this.btmViewAgree.Size = new System.Drawing.Size(110, 25);
            this.btmViewAgree.TabIndex = 7;
            this.btmViewAgree.Text = "View Agreement";
            this.btmViewAgree.UseVisualStyleBackColor = true;
            // btnClose
            this.btnClose.Location = new System.Drawing.Point(423, 290);
            this.btnClose.Size = new System.Drawing.Size(80, 25);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "OK";
            this.btnClose.UseVisualStyleBackColor = true;
            // InterestNetAboutCtrl
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.logo, this.rule, this.CopyrightInfoText,
                this.QUAMERA_INFO01, this.QUAMERA_INFO02, this.llblwebsite, this.lbl_version, this.info_version,
                this.lbl_SerialNumber, this.info_SerialNumber, this.lbl_Compengin, this.info_Compengin,
                this.lbl_systemConfig, this.info_systemConfig, this.btmViewAgree, this.btnClose });
            this.Name = "InterestNetAboutCtrl";
            this.Size = new System.Drawing.Size(518, 330);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox logo;
        private System.Windows.Forms.PictureBox rule;
        public System.Windows.Forms.Label CopyrightInfoText;
        public System.Windows.Forms.TextBox QUAMERA_INFO01;
        public System.Windows.Forms.TextBox QUAMERA_INFO02;
        public System.Windows.Forms.LinkLabel llblwebsite;
        private System.Windows.Forms.Label lbl_version;
        public System.Windows.Forms.Label info_version;
        private System.Windows.Forms.Label lbl_SerialNumber;
        public System.Windows.Forms.Label info_SerialNumber;
        private System.Windows.Forms.Label lbl_Compengin;
        public System.Windows.Forms.Label info_Compengin;
        private System.Windows.Forms.Label lbl_systemConfig;
        public System.Windows.Forms.Label info_systemConfig;
        public System.Windows.Forms.Button btmViewAgree;
        public System.Windows.Forms.Button btnClose;
    }
}
