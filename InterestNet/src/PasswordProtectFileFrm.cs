/*
 * Checks or changes a client data file's password in one dialog whose layout follows the mode. In
 * Enter mode it compares the typed text with the expected password. On a match it sets a pass flag
 * on the current data file or on a file list, then closes. In Change mode it checks the current
 * password if there is one and requires the new and confirm boxes to match. It then writes the new
 * value into the first FileInfo row and saves the FileInfo table to the current file's path. A
 * failed save puts the old value back in memory.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DataVdb;
using DMICustomMessageBox;

namespace InterestNet
{
    /// <summary>
    /// Asks for a client data file's password (Enter) or sets, changes or removes the password of
    /// the current file (Change). The password is the file's FileInfo.PSecW; an empty one means the
    /// file is not protected.
    /// </summary>
    public class PasswordProtectFileFrm : System.Windows.Forms.Form
    {
        private IntNetCtrls _IC;
        private PasswordMode _mode;
        /// <summary>
        /// The expected password: the current file's PSecW, or the one the caller passed for
        /// another file.
        /// </summary>
        private string _password;
        /// <summary>
        /// Set only by the second constructor; it decides which flag a correct Enter sets.
        /// </summary>
        private bool _otherFile;
        private CompFileCtrl _compFileCtrl;

        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.Label lblCurrent;
        private System.Windows.Forms.TextBox txtCurrent;
        private System.Windows.Forms.Label lblNew;
        private System.Windows.Forms.TextBox txtNew;
        private System.Windows.Forms.Label lblConfirm;
        private System.Windows.Forms.TextBox txtConfirm;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        /// <summary>
        /// For the current file: Enter checks the password of the file just opened and sets
        /// CurrentDataFile.PasswordCheckPassed; Change edits that file's password.
        /// </summary>
        public PasswordProtectFileFrm(IntNetCtrls IC, PasswordMode mode)
        {
            InitializeComponent();
            _IC = IC;
            _mode = mode;
            _password = _IC.DMIGeneral.FileInfo[0].PSecW;
            SetMode();
        }

        /// <summary>
        /// For another file picked in a file list: a correct password sets PasswordOk on the list
        /// that fileCtrl names.
        /// </summary>
        public PasswordProtectFileFrm(IntNetCtrls IC, PasswordMode mode, string password, CompFileCtrl fileCtrl)
        {
            InitializeComponent();
            _IC = IC;
            _mode = mode;
            // Compared exactly as given; an empty string is matched only by an empty entry.
            _password = password;
            _otherFile = true;
            _compFileCtrl = fileCtrl;
            SetMode();
        }

        /// <summary>The heading that names the file; callers append the file name.</summary>
        public string FileName
        {
            get { return lblFileName.Text; }
            set { lblFileName.Text = value; }
        }

        private void SetMode()
        {
            if (_mode == PasswordMode.Enter)
            {
                this.Text = "Enter File Password";
                lblCurrent.Text = "Password";
                lblNew.Visible = false;
                txtNew.Visible = false;
                lblConfirm.Visible = false;
                txtConfirm.Visible = false;
                // Shrinking the client height from 160 to 110 hides the gap left by the hidden
                // rows. The bottom-anchored buttons keep their 12 px bottom margin, so their top
                // moves from 125 to 75.
                this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, 110);
            }
            else
            {
                this.Text = "Password Protect Current File";
                // A file without a password has no current password to give.
                txtCurrent.Enabled = _password.Length > 0;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (_mode == PasswordMode.Enter)
            {
                // The comparison is exact and case-sensitive. On a mismatch the box is cleared and
                // the dialog stays open.
                if (txtCurrent.Text != _password)
                {
                    DMIMessageBox.Show(this, "The password entered is not correct.", "Invalid Password", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    txtCurrent.Text = "";
                    txtCurrent.Focus();
                    return;
                }
                if (!_otherFile)
                {
                    _IC.CurrentDataFile.PasswordCheckPassed = true;
                }
                else if (_compFileCtrl == CompFileCtrl.Two)
                {
                    _IC.CompareFileListTwo.PasswordOk = true;
                }
                else
                {
                    // List One is the import screens' file list or the compare screen's first
                    // list, whichever is showing.
                    if (_IC.ImportFileList != null && !_IC.ImportFileList.IsDisposed)
                        _IC.ImportFileList.PasswordOk = true;
                    // If both lists are live, both are marked.
                    if (_IC.CompareFileListOne != null && !_IC.CompareFileListOne.IsDisposed)
                        _IC.CompareFileListOne.PasswordOk = true;
                }
                Close();
                return;
            }

            // With no existing password, any text in the current box is accepted.
            if (_password.Length > 0 && txtCurrent.Text != _password)
            {
                DMIMessageBox.Show(this, "The current password is not correct.", "Invalid Password", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                txtCurrent.Text = "";
                txtCurrent.Focus();
                return;
            }
            // Empty new and confirm boxes match, and saving them removes the password.
            if (txtNew.Text != txtConfirm.Text)
            {
                DMIMessageBox.Show(this, "The new password and its confirmation do not match.", "Password Mismatch", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                txtConfirm.Text = "";
                txtConfirm.Focus();
                return;
            }

            // The change is made in place so that the save below writes it.
            _IC.DMIGeneral.FileInfo[0].PSecW = txtNew.Text;
            DataSet dsOld = _IC.DMIGeneral;
            DataSet dsNew = _IC.DMIGeneral;
            // Zero means the save worked; any other value is shown to the user as the error code.
            int retVal = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref dsOld, ref dsNew, "FileInfo");
            if (retVal != 0)
            {
                // Restores the previous PSecW in memory so it matches what is on disk.
                _IC.DMIGeneral.FileInfo.RejectChanges();
                DMIMessageBox.Show(this, "An error occurred saving the file password.  Please contact Support and provide the following error code: " + retVal,
                    "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            // Makes the saved password the baseline for later rejects.
            _IC.DMIGeneral.FileInfo.AcceptChanges();
            DMIMessageBox.Show(this, txtNew.Text.Length > 0 ? "The file password has been saved." : "The file password has been removed.",
                "File Password", MessageBoxButtons.OK, MessageBoxIcon.Information);
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // This button is also the form's CancelButton, so Esc runs this handler too.
            Close();
        }

        /// <summary>
        /// All three boxes allow at most 16 characters. AcceptButton makes the Enter key run
        /// btnOK_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblFileName = new System.Windows.Forms.Label();
            this.lblCurrent = new System.Windows.Forms.Label();
            this.txtCurrent = new System.Windows.Forms.TextBox();
            this.lblNew = new System.Windows.Forms.Label();
            this.txtNew = new System.Windows.Forms.TextBox();
            this.lblConfirm = new System.Windows.Forms.Label();
            this.txtConfirm = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblFileName
            // 
            this.lblFileName.Location = new System.Drawing.Point(12, 9);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(336, 17);
            this.lblFileName.TabIndex = 0;
            this.lblFileName.Text = "File:  ";
            // 
            // lblCurrent
            // 
            this.lblCurrent.Location = new System.Drawing.Point(12, 37);
            this.lblCurrent.Name = "lblCurrent";
            this.lblCurrent.Size = new System.Drawing.Size(110, 17);
            this.lblCurrent.TabIndex = 1;
            this.lblCurrent.Text = "Current Password";
            // 
            // txtCurrent
            // 
            this.txtCurrent.Location = new System.Drawing.Point(128, 34);
            this.txtCurrent.MaxLength = 16;
            this.txtCurrent.Name = "txtCurrent";
            this.txtCurrent.PasswordChar = '*';
            this.txtCurrent.Size = new System.Drawing.Size(150, 20);
            this.txtCurrent.TabIndex = 2;
            // 
            // lblNew
            // 
            this.lblNew.Location = new System.Drawing.Point(12, 65);
            this.lblNew.Name = "lblNew";
            this.lblNew.Size = new System.Drawing.Size(110, 17);
            this.lblNew.TabIndex = 3;
            this.lblNew.Text = "New Password";
            // 
            // txtNew
            // 
            this.txtNew.Location = new System.Drawing.Point(128, 62);
            this.txtNew.MaxLength = 16;
            this.txtNew.Name = "txtNew";
            this.txtNew.PasswordChar = '*';
            this.txtNew.Size = new System.Drawing.Size(150, 20);
            this.txtNew.TabIndex = 4;
            // 
            // lblConfirm
            // 
            this.lblConfirm.Location = new System.Drawing.Point(12, 93);
            this.lblConfirm.Name = "lblConfirm";
            this.lblConfirm.Size = new System.Drawing.Size(110, 17);
            this.lblConfirm.TabIndex = 5;
            this.lblConfirm.Text = "Confirm Password";
            // 
            // txtConfirm
            // 
            this.txtConfirm.Location = new System.Drawing.Point(128, 90);
            this.txtConfirm.MaxLength = 16;
            this.txtConfirm.Name = "txtConfirm";
            this.txtConfirm.PasswordChar = '*';
            this.txtConfirm.Size = new System.Drawing.Size(150, 20);
            this.txtConfirm.TabIndex = 6;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(192, 125);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(273, 125);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // PasswordProtectFileFrm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(360, 160);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtConfirm);
            this.Controls.Add(this.lblConfirm);
            this.Controls.Add(this.txtNew);
            this.Controls.Add(this.lblNew);
            this.Controls.Add(this.txtCurrent);
            this.Controls.Add(this.lblCurrent);
            this.Controls.Add(this.lblFileName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PasswordProtectFileFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
