using InterestNet;

namespace ProductLicensingForms
{
    partial class ProductLicensingForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ProductLicensingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(0)))), ((int)(((byte)(100)))));
            this.ClientSize = new System.Drawing.Size(377, 345);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProductLicensingForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ProductLicensingForm";
            this.Activated += new System.EventHandler(this.ProductLicensingForm_Activated);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panelIcon;
        private System.Windows.Forms.PictureBox pictureBox1;
        public System.Windows.Forms.Label ProductReleaselabel;
        public System.Windows.Forms.Label ProductTitleTextLabel;
        public System.Windows.Forms.Label CopyrightInfoText;
        private System.Windows.Forms.Label TMLabel;
        public System.Windows.Forms.Label InstructionsSIT;
        public System.Windows.Forms.RadioButton rbSIT1;
        public System.Windows.Forms.RadioButton rbSIT2;
        public System.Windows.Forms.TextBox NoteStatementSIT;
        public System.Windows.Forms.Button btSIT1;
        public System.Windows.Forms.Button btSIT2;
        public System.Windows.Forms.Label ExpireDateLabel;
        public System.Windows.Forms.TextBox ExpireDateText;
        public System.Windows.Forms.Label InstructionsELK;
        public MyTextBox ELK1;
        public MyTextBox ELK2;
        public MyTextBox ELK3;
        public MyTextBox ELK4;
        public System.Windows.Forms.Button btELK1;
        public System.Windows.Forms.Button btELK2;
        public System.Windows.Forms.PictureBox Dash1;
        public System.Windows.Forms.PictureBox Dash2;
        public System.Windows.Forms.PictureBox Dash3;
        public System.Windows.Forms.CheckBox chkFreeVer;
        public System.Windows.Forms.Label Instructions1SLA;
        public System.Windows.Forms.TextBox LicTextSLA;
        public System.Windows.Forms.Label Instructions2SLA;
        public System.Windows.Forms.Button btSLA1;
        public System.Windows.Forms.Button btSLA2;
        public System.Windows.Forms.TextBox Instructions1RDP;
        public System.Windows.Forms.Label Instructions2RDP;
        public System.Windows.Forms.Label Instructions3RDP;
        public System.Windows.Forms.Label Instructions4RDP;
        public System.Windows.Forms.TextBox PathTextBox;
        public System.Windows.Forms.Button btFdRDP;
        public System.Windows.Forms.Button btRDP1;
        public System.Windows.Forms.Button btRDP2;
        public System.Windows.Forms.Button btRDP3;
        public System.Windows.Forms.FolderBrowserDialog FolderDialog;
        public System.Windows.Forms.TextBox QUAMERA_INFO1;
        public System.Windows.Forms.TextBox QUAMERA_INFO2;
        public System.Windows.Forms.Label Lbl_Version;
        public System.Windows.Forms.Label Lbl_SerialNumber;
        public System.Windows.Forms.Label Lbl_CompEngine;
        public System.Windows.Forms.LinkLabel llbwebsite;
        public System.Windows.Forms.Label Lbl_DataPath;
        public System.Windows.Forms.Label Info_Version;
        public System.Windows.Forms.Label Info_SerialNumber;
        public System.Windows.Forms.Label Info_CompEngine;
        public System.Windows.Forms.Label Info_DataPath;
        public System.Windows.Forms.Button btClose;
        public System.Windows.Forms.Button btAgree;
        public System.Windows.Forms.TextBox AgreementText;
    }
}
