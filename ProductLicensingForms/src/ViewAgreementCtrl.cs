/*
 * Lays out a 700 by 400 page whose one read-only text box is anchored on all sides, so it resizes
 * with the page and scrolls both ways.
 */
using System.Windows.Forms;

namespace ProductLicensingForms
{
    /// <summary>
    /// InterestNet page showing the licence agreement (form type 7). The host form
    /// (SetFormViewAgreementIN7) fills AgreementText.
    /// </summary>
    public class ViewAgreementCtrl : UserControl
    {
        public ViewAgreementCtrl()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.AgreementText = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // AgreementText
            this.AgreementText.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.AgreementText.BackColor = System.Drawing.Color.White;
            this.AgreementText.Location = new System.Drawing.Point(6, 6);
            this.AgreementText.Multiline = true;
            this.AgreementText.ReadOnly = true;
            this.AgreementText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.AgreementText.Size = new System.Drawing.Size(688, 388);
            // ViewAgreementCtrl
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.Controls.Add(this.AgreementText);
            this.Name = "ViewAgreementCtrl";
            this.Size = new System.Drawing.Size(700, 400);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public System.Windows.Forms.TextBox AgreementText;
    }
}
