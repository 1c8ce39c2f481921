/*
 * A fixed dialog holding one taxpayer editor that fills it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace InterestNet
{
    /// <summary>
    /// Dialog holding the taxpayer editor.
    /// </summary>
    public class TaxPayerEditFrm : Form
    {
        public TaxPayerEditCtrl taxPayerEditCtrl1;

        public TaxPayerEditFrm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lets the editor prompt about unsaved edits; it may set e.Cancel to keep the dialog open.
        /// </summary>
        private void TaxPayerEditFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            taxPayerEditCtrl1.AskOnClose(e);
        }

        private void InitializeComponent()
        {
            this.taxPayerEditCtrl1 = new TaxPayerEditCtrl();
            this.SuspendLayout();
            // 
            // taxPayerEditCtrl1
            // 
            this.taxPayerEditCtrl1.Dock = DockStyle.Fill;
            this.taxPayerEditCtrl1.Location = new Point(0, 0);
            this.taxPayerEditCtrl1.Name = "taxPayerEditCtrl1";
            this.taxPayerEditCtrl1.Size = new Size(640, 320);
            this.taxPayerEditCtrl1.TabIndex = 0;
            // 
            // TaxPayerEditFrm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(640, 320);
            this.Controls.Add(this.taxPayerEditCtrl1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TaxPayerEditFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Taxpayers";
            this.FormClosing += new FormClosingEventHandler(this.TaxPayerEditFrm_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
