/*
 * A dialog that shows 25 special-code flags as checkboxes, one per character of a 0/1 string. The
 * constructor checks each position holding '1', and the list is enabled only when editable is
 * true. OK rebuilds and sends the string only in that case, and Cancel sends nothing.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using InterestRatesPlugInLib;

namespace InterestRateControl
{
    /// <summary>
    /// Shows a table's special codes (a 25-character string of 0/1 flags, one per position) for its
    /// jurisdiction. The flags can be changed only for a custom table; OK sends the string back through
    /// sendSpec.
    /// </summary>
    public class IntRatesSpecCodes : Form
    {
        public delegate void SendSpecCode(string strSpec);
        public event SendSpecCode sendSpec;

        private string _specCodes;
        private bool _editable;

        public IntRatesSpecCodes(int jurCD, string specCodes, SysWide sysVars, bool editable)
        {
            InitializeComponent();
            // Padding only lengthens the string, e.g. "101" becomes "101" followed by 22 zeros;
            // characters after the 25th are never read.
            _specCodes = specCodes.PadRight(25, '0');
            _editable = editable;
            this.Text = "Special Codes - Jurisdiction " + jurCD.ToString();
            if (sysVars.CallSys == CallIngSystem.DMI)
            {
                this.BackColor = sysVars.colorDark1;
            }
            for (int i = 0; i < 25; i++)
            {
                lstCodes.Items.Add("Special code " + (i + 1).ToString(), _specCodes[i] == '1');
            }
            lstCodes.Enabled = _editable;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (_editable && sendSpec != null)
            {
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < 25; i++)
                {
                    // Each box adds exactly one character, so the string sent is always 25
                    // characters long.
                    sb.Append(lstCodes.GetItemChecked(i) ? '1' : '0');
                }
                sendSpec(sb.ToString());
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #region Designer

        private CheckedListBox lstCodes;
        private Button btnOK;
        private Button btnCancel;

        private void InitializeComponent()
        {
            this.lstCodes = new CheckedListBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lstCodes.CheckOnClick = true;
            this.lstCodes.Location = new Point(10, 10);
            this.lstCodes.Size = new Size(250, 260);
            this.btnOK.Location = new Point(40, 280);
            this.btnOK.Size = new Size(85, 28);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(145, 280);
            this.btnCancel.Size = new Size(85, 28);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(270, 318);
            this.Controls.Add(this.lstCodes);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new Font("Verdana", 8.25F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IntRatesSpecCodes";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
