namespace InterestNet
{
    partial class InterestNetMenu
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.masterLabel = new IxdaRix.LabelGradient();
            this.lblyoutube = new LabelLinks();
            this.lblLinkIn = new LabelLinks();
            this.pnlMsg = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlLogo = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.pnlMsg.SuspendLayout();
            this.pnlLogo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pnlMain);
            this.panel1.Controls.Add(this.lblyoutube);
            this.panel1.Controls.Add(this.lblLinkIn);
            this.panel1.Controls.Add(this.pnlMsg);
            this.panel1.Controls.Add(this.pnlLogo);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(159, 794);
            this.panel1.TabIndex = 4;
            // 
            // pnlMain
            // 
            this.pnlMain.AutoScroll = true;
            this.pnlMain.BackColor = System.Drawing.Color.Gainsboro;
            this.pnlMain.Controls.Add(this.masterLabel);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 76);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(159, 614);
            this.pnlMain.TabIndex = 4;
            // 
            // masterLabel
            // 
            this.masterLabel.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.masterLabel.Location = new System.Drawing.Point(4, 3);
            this.masterLabel.Name = "masterLabel";
            this.masterLabel.Size = new System.Drawing.Size(178, 17);
            this.masterLabel.TabIndex = 0;
            this.masterLabel.Visible = false;
            // 
            // lblyoutube
            // 
            this.lblyoutube.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblyoutube.EffectOn = false;
            this.lblyoutube.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblyoutube.Location = new System.Drawing.Point(0, 690);
            this.lblyoutube.Name = "lblyoutube";
            this.lblyoutube.Size = new System.Drawing.Size(159, 20);
            this.lblyoutube.TabIndex = 1;
            this.lblyoutube.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblyoutube.Vid = Videos.EasyInterest;
            // 
            // lblLinkIn
            // 
            this.lblLinkIn.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblLinkIn.EffectOn = false;
            this.lblLinkIn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblLinkIn.Location = new System.Drawing.Point(0, 710);
            this.lblLinkIn.Name = "lblLinkIn";
            this.lblLinkIn.Size = new System.Drawing.Size(159, 20);
            this.lblLinkIn.TabIndex = 2;
            this.lblLinkIn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblLinkIn.Vid = Videos.EasyInterest;
            // 
            // pnlMsg
            // 
            this.pnlMsg.BackColor = System.Drawing.Color.Gainsboro;
            this.pnlMsg.Controls.Add(this.label1);
            this.pnlMsg.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlMsg.Location = new System.Drawing.Point(0, 730);
            this.pnlMsg.Name = "pnlMsg";
            this.pnlMsg.Size = new System.Drawing.Size(159, 64);
            this.pnlMsg.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(152, 64);
            this.label1.TabIndex = 5;
            this.label1.Text = "<release text>";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlLogo
            // 
            this.pnlLogo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.pnlLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pnlLogo.Controls.Add(this.pictureBox1);
            this.pnlLogo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlLogo.Location = new System.Drawing.Point(0, 0);
            this.pnlLogo.Name = "pnlLogo";
            this.pnlLogo.Size = new System.Drawing.Size(159, 76);
            this.pnlLogo.TabIndex = 3;
            this.pnlLogo.Click += new System.EventHandler(this.pnlLogo_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.ErrorImage = null;
            this.pictureBox1.Image = global::InterestNet.Properties.Resources.DMIForInterestNetMainscreen21;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(159, 76);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.DoubleClick += new System.EventHandler(this.pictureBox1_DoubleClick);
            // 
            // InterestNetMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "InterestNetMenu";
            this.Size = new System.Drawing.Size(159, 794);
            this.panel1.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.pnlMsg.ResumeLayout(false);
            this.pnlLogo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlLogo;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel pnlMsg;
        private IxdaRix.LabelGradient masterLabel;
        private LabelLinks lblyoutube;
        private LabelLinks lblLinkIn;
    }
}
