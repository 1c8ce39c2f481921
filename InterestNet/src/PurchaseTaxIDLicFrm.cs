/*
 * Shows a request code for this installation and turns a 15-character licence key, typed or pasted
 * into three 5-character boxes, into more licensed tax IDs. The request code comes from the first
 * NetLicCode row of the singleton's NettingLicData, or from NettingLicControl.CreateFile when that
 * row is missing or unusable. On Enter, NettingLicControl decodes the key. The decoded request
 * code must equal the stored one. The key's tax-ID count is then added to the NetLicAvail row for
 * its expiry date, the stored code is marked used, and both tables are written to CentralRW.dat.
 * The Go button builds a key for the shown code and fills the boxes, so Enter then follows the
 * same path as a typed key.
 */
using System;
using System.Windows.Forms;
using System.Data;
using TypedDataSets;
using DataVdb;
using InterestNet;
using DMICustomMessageBox;
using InterestNetSingleton;
using System.Drawing;
using System.Text;

namespace InterestNet
{
    /// <summary>
    /// Expected use: construct with the controls object, call LoadPurchaseTaxIDLicFrm, show the
    /// form with an owner set, then read Purchase once the dialog has closed.
    /// </summary>
    public class PurchaseTaxIDLicFrm : System.Windows.Forms.Form
    {
        /// <summary>
        /// The NettingLicData tables read and changed by btnEnter_Click are reached through this
        /// instance, as are Features, which decides whether Go is shown, and CommonData, the folder
        /// of CentralRW.dat.
        /// </summary>
        private InterestNetSingleton.IntNetAppObj _ind;
        private InterestNet.IntNetCtrls _IC;
        private bool _purchase;
        /// <summary>
        /// Passed as the algorithm number for generated keys and shown in the Go message.
        /// </summary>
        private int _loopnumber = 10;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblNote;
        private System.Windows.Forms.TextBox txtCode;
        private System.Windows.Forms.Label lblOr;
        private System.Windows.Forms.Panel pnlbtn;
        private System.Windows.Forms.Button btnGo;
        private System.Windows.Forms.Button btnEnter;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// MyTextBox raises Pasted with the clipboard text. The three Pasted handlers use it to
        /// spread one pasted key across all three boxes.
        /// </summary>
        private InterestNet.MyTextBox txtKey1;
        private InterestNet.MyTextBox txtKey2;
        private InterestNet.MyTextBox txtKey3;

        /// <summary>
        /// Feature 999 is checked once, here. A later change to Features does not show or hide Go
        /// on a form that already exists.
        /// </summary>
        public PurchaseTaxIDLicFrm(InterestNet.IntNetCtrls IC)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            _ind = IntNetAppObj.Instance;
            _IC = IC;

            // The Go button, which builds a key locally, is shown only when feature 999 is
            // present.
            this.btnGo.Visible = _ind.Features.Contains(999);            
        }

        /// <summary>
        /// Call this before the dialog is shown. btnGo_Click and btnEnter_Click both read
        /// txtCode.Text, and Decode_Values gets that text as the request code.
        /// </summary>
        public void LoadPurchaseTaxIDLicFrm()
        {
            // A stored request code is reused only when it is exactly 7 characters. Any other
            // value, including the "-99" used-marker, makes a new one.
            if(_ind.NettingLicData.NetLicCode.Count > 0 && _ind.NettingLicData.NetLicCode[0].RandomLicCode.Length == 7)
                this.txtCode.Text = (_ind.NettingLicData.NetLicCode[0].RandomLicCode).ToString();
            else
            {
                // Each handler creates and disposes its own NettingLicControl. The form keeps no
                // control object between calls.
                using (InterestNet.NettingLicControl licCtl = new InterestNet.NettingLicControl(this._IC))
                {
                    // The returned string is the code shown to the user and later passed to
                    // Decode_Values and create_netting_license_key.
                    txtCode.Text = licCtl.CreateFile();
                }
            }
        }

        /// <summary>
        /// True only after a key was accepted and saved; read by the caller after the dialog
        /// closes.
        /// </summary>
        public bool Purchase
        {
            get
            {
                return this._purchase;
            }
        }
        /// <summary>
        /// Runs only when feature 999 made Go visible. The key is built for the code currently
        /// shown, and each call builds a fresh key.
        /// </summary>
        private void btnGo_Click(object sender, System.EventArgs e)
        {
            DateTime expDT = new DateTime(2011, 11, 16);
            // Generated keys expire twelve months from the current date.
            expDT = DateTime.Now.AddMonths(12);
            string licCode = "";
            using (InterestNet.NettingLicControl _licCtl = new InterestNet.NettingLicControl(this._IC))
            {
                // "04" is the number of tax IDs granted, as the message below reports.
                licCode = _licCtl.create_netting_license_key(txtCode.Text, expDT, _loopnumber, "04", "XX");
                // The generated key must be at least 15 characters, or Substring throws.
                txtKey1.Text = licCode.Substring(0, 5);
                txtKey2.Text = licCode.Substring(5, 5);
                txtKey3.Text = licCode.Substring(10, 5);
                DMICustomMessageBox.DMIMessageBox.Show(this, "Date = " + expDT.ToShortDateString() + " Algorithm " + _loopnumber.ToString() + " # of TINs = 04" + 
                   "   License key " + txtCode.Text, "License Key", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Closing here leaves _purchase false, so the caller sees no purchase.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Flow: join the boxes, decode, check the decoded request code, add the tax-ID count, mark
        /// the code used, save NetLicAvail, then NetLicCode. Only the first decoded key row is
        /// used.
        /// </summary>
        private void btnEnter_Click(object sender, System.EventArgs e)
        {
            // Each box holds at most 5 upper-case characters, so a complete key is 15 characters.
            string licCode = txtKey1.Text + txtKey2.Text + txtKey3.Text;
            // A new empty typed table receives the decoded rows through Merge, so keyTable[0] is
            // the first row from NetKeys. If NetKeys has no rows, keyTable[0] throws.
            NetLicData.NettKeyDataTable keyTable = new NetLicData.NettKeyDataTable();
            using (InterestNet.NettingLicControl _licCtl = new InterestNet.NettingLicControl(this._IC))
            {
                bool bIsValidCode = _licCtl.Decode_Values(licCode, txtCode.Text);
                // On a failed decode nothing in NettingLicData is changed. The dialog stays open
                // with the boxes as typed, so the user can retry.
                if (!bIsValidCode)
                {
                    DMICustomMessageBox.DMIMessageBox.Show(this, "There was a conflict de-crypting the License Key, please re-enter it.  If the problem persists," + 
                        "\nplease call Support to resolve the issue.", "Invalid License Key", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);                    
                }
                else
                {
                    keyTable.Merge(_licCtl.NetKeys);
                    // A key is accepted only if it was issued for the request code stored for this
                    // installation. This line assumes NetLicCode holds at least one row.
                    if (keyTable[0].cCode == _ind.NettingLicData.NetLicCode[0].RandomLicCode)
                    {
                        // Licence rows are keyed by expiry date. A key with the same expiry as an
                        // existing row adds to its count: 4 existing IDs plus a key granting 4
                        // gives 8.
                        if (_ind.NettingLicData.NetLicAvail.FindByExpDT(DataUtil.DateTimeToIntDate(keyTable[0].ExpDate)) == null)
                        {
                            // The new row holds the key's tax-ID count and its expiry date as the
                            // integer date from DataUtil.DateTimeToIntDate, the same form
                            // FindByExpDT searches.
                            _ind.NettingLicData.NetLicAvail.AddNetLicAvailRow(keyTable[0].NumberOfTins,
                                DataUtil.DateTimeToIntDate(keyTable[0].ExpDate));
                        }
                        else
                        {
                            _ind.NettingLicData.NetLicAvail.FindByExpDT(DataUtil.DateTimeToIntDate(keyTable[0].ExpDate)).NumIDs
                                = _ind.NettingLicData.NetLicAvail.FindByExpDT(DataUtil.DateTimeToIntDate(keyTable[0].ExpDate)).NumIDs + keyTable[0].NumberOfTins;
                        }

                        // A code of length 3 fails the 7-character test in
                        // LoadPurchaseTaxIDLicFrm. The next load therefore generates a fresh
                        // request code, so a key cannot be entered twice against the same code.
                        _ind.NettingLicData.NetLicCode[0].RandomLicCode = "-99";
                        // Both writers get this same DataSet, so they save the changes already
                        // made in memory. If a save fails, the in-memory count and the "-99" code
                        // stay changed, because nothing here undoes them.
                        System.Data.DataSet ds = _ind.NettingLicData;
                        // NetLicAvail is saved before NetLicCode. A failure in either save returns
                        // with the dialog open and Purchase still false.
                        using (DataVdb.UpdateIndexedTable lic = new DataVdb.UpdateIndexedTable(_ind.CommonData + "\\CentralRW.dat", ds, "NetLicAvail"))
                        {
                            // A result of 0 means success. Any other value is shown to the user as
                            // the error code.
                            int result = lic.Update(DataVdb.vdbDataLayer.IRPW, DataVdb.vdbDataLayer.OIRPW);
                            if (result != 0)
                            {
                                // This message and the later ones are owned by _IC.MainFrm rather
                                // than by this dialog.
                                DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "Error updating System Data.  Please contact Support and provide error code: " + 
                                    result.ToString(), "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }

                        // This second write saves NetLicCode, so the "-99" marker reaches the data
                        // file.
                        using (DataVdb.UpdateIndexedTable lic = new DataVdb.UpdateIndexedTable(_ind.CommonData + "\\CentralRW.dat", ds, "NetLicCode"))
                        {
                            int result = lic.Update(DataVdb.vdbDataLayer.IRPW, DataVdb.vdbDataLayer.OIRPW);
                            if (result != 0)
                            {
                                DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "Error updating System Data.  Please contact Support and provide error code: " + 
                                    result.ToString(), "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }

                        DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "Registration was successful.", "Registration Successful", MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                        // Set only after both tables are saved, so callers can rely on Purchase
                        // meaning the licence data was written.
                        this._purchase = true;
                        // Control then returns to the caller, which can read Purchase as true.
                        this.Close();
                    }
                    else
                    {
                        DMICustomMessageBox.DMIMessageBox.Show(this, "There was a conflict de-crypting the License Key, please re-enter it.  If the problem persists," + 
                            "\nplease call Support to resolve the issue.", "Invalid License Key", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }

           
        }

        /// <summary>
        /// For example, an owner at (100, 50) places the dialog at (370, 220). A null Owner throws
        /// here.
        /// </summary>
        private void PurchaseTaxIDLicFrm_Load(object sender, System.EventArgs e)
        {
            // Owner must be set before the dialog is shown. The dialog opens 270 by 170 pixels
            // from the owner's top-left corner.
            this.Location = new System.Drawing.Point(this.Owner.Location.X + 270, this.Owner.Location.Y + 170);
        }

        private void mtbKey2_MaskInputRejected(object sender, MaskInputRejectedEventArgs e)
        {
            return;
        }

        /// <summary>
        /// MaxLength is 5, so the caret reaches 5 when the fifth character is typed, and focus
        /// jumps to txtKey2. Deleting back to 4 characters does not move focus.
        /// </summary>
        private void txtKey1_TextChanged(object sender, EventArgs e)
        {
            // Focus moves on once the caret reaches the fifth character. txtKey3 has no such
            // handler because it is the last box.
            if (txtKey1.SelectionStart >= 5)
                txtKey2.Focus();
        }

        /// <summary>
        /// Same rule as txtKey1_TextChanged: a fifth character in txtKey2 moves focus to txtKey3.
        /// </summary>
        private void txtKey2_TextChanged(object sender, EventArgs e)
        {
            if (txtKey2.SelectionStart >= 5)
                txtKey3.Focus();
        }

        /// <summary>
        /// Dashes are stripped and the text is cut into 5-character groups for the three boxes. For
        /// example, "ABCDE-FGHIJ-KLMNO" becomes "ABCDE", "FGHIJ" and "KLMNO". A trailing group
        /// shorter than 5 characters is never written, and groups after the third are ignored.
        /// </summary>
        private void txtKey1_Pasted(object sender, ClipboardEventArgs e)
        {
            // The length is measured before the dashes are removed. A paste of 5 characters or
            // fewer skips the split and is left to the default paste.
            if (e.ClipboardText.Length > 5)
            {
                // "ABCDE-FGHIJ" has length 11, so it is split: it becomes "ABCDEFGHIJ", which
                // fills txtKey1 and txtKey2 and leaves txtKey3 as it was. "ABC-DEF" becomes
                // "ABCDEF": txtKey1 gets "ABCDE" and the "F" is dropped.
                string code = e.ClipboardText.Replace("-", "");
                StringBuilder sContents = new StringBuilder();
                // x counts completed groups and picks the box. From the fourth group on, no case
                // matches, so sContents keeps growing but is never written.
                int x = 0;
                for (int i = 0; i < code.Length; i++)
                {
                    sContents.Append(code[i]);
                    if ((i + 1) % 5 == 0)
                    {
                        x++;
                        switch (x)
                        {
                            case 1:
                                txtKey1.Text = sContents.ToString();
                                sContents.Clear();
                                break;
                            case 2:
                                txtKey2.Text = sContents.ToString();
                                sContents.Clear();
                                break;
                            case 3:
                                txtKey3.Text = sContents.ToString();
                                sContents.Clear();
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same logic as txtKey1_Pasted. A paste into any box fills the boxes from txtKey1 onward,
        /// not from the box pasted into.
        /// </summary>
        private void txtKey2_Pasted(object sender, ClipboardEventArgs e)
        {
            if (e.ClipboardText.Length > 5)
            {
                string code = e.ClipboardText.Replace("-", "");
                StringBuilder sContents = new StringBuilder();
                int x = 0;
                for (int i = 0; i < code.Length; i++)
                {
                    sContents.Append(code[i]);
                    if ((i + 1) % 5 == 0)
                    {
                        x++;
                        switch (x)
                        {
                            case 1:
                                txtKey1.Text = sContents.ToString();
                                sContents.Clear();
                                break;
                            case 2:
                                txtKey2.Text = sContents.ToString();
                                sContents.Clear();
                                break;
                            case 3:
                                txtKey3.Text = sContents.ToString();
                                sContents.Clear();
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same logic again. A change to the splitting must be made in all three Pasted handlers to
        /// keep them in step.
        /// </summary>
        private void txtKey3_Pasted(object sender, ClipboardEventArgs e)
        {
            if (e.ClipboardText.Length > 5)
            {
                string code = e.ClipboardText.Replace("-", "");
                StringBuilder sContents = new StringBuilder();
                int x = 0;
                for (int i = 0; i < code.Length; i++)
                {
                    sContents.Append(code[i]);
                    if ((i + 1) % 5 == 0)
                    {
                        x++;
                        switch (x)
                        {
                            case 1:
                                txtKey1.Text = sContents.ToString();
                                sContents.Clear();
                                break;
                            case 2:
                                txtKey2.Text = sContents.ToString();
                                sContents.Clear();
                                break;
                            case 3:
                                txtKey3.Text = sContents.ToString();
                                sContents.Clear();
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Designer components are released only on an explicit Dispose, when disposing is
            // true.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PurchaseTaxIDLicFrm));
            this.lblNote = new System.Windows.Forms.Label();
            this.txtCode = new System.Windows.Forms.TextBox();
            this.lblOr = new System.Windows.Forms.Label();
            this.pnlbtn = new System.Windows.Forms.Panel();
            this.btnEnter = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnGo = new System.Windows.Forms.Button();
            this.txtKey1 = new InterestNet.MyTextBox();
            this.txtKey2 = new InterestNet.MyTextBox();
            this.txtKey3 = new InterestNet.MyTextBox();
            this.pnlbtn.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblNote
            // 
            this.lblNote.Location = new System.Drawing.Point(27, 9);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(223, 54);
            this.lblNote.TabIndex = 0;
            this.lblNote.Text = "To obtain a License Key, call Sample Vendor at (555) 010-0199 " +
    " and provide the following code:";
            this.lblNote.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtCode
            // 
            this.txtCode.Location = new System.Drawing.Point(101, 66);
            this.txtCode.Name = "txtCode";
            this.txtCode.ReadOnly = true;
            this.txtCode.Size = new System.Drawing.Size(60, 20);
            this.txtCode.TabIndex = 1;
            this.txtCode.TabStop = false;
            this.txtCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblOr
            // 
            this.lblOr.Location = new System.Drawing.Point(27, 89);
            this.lblOr.Name = "lblOr";
            this.lblOr.Size = new System.Drawing.Size(223, 45);
            this.lblOr.TabIndex = 2;
            this.lblOr.Text = "Or enter the License Key provided by Sample Vendor below:";
            this.lblOr.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlbtn
            // 
            this.pnlbtn.BackColor = System.Drawing.Color.Gainsboro;
            this.pnlbtn.Controls.Add(this.btnEnter);
            this.pnlbtn.Controls.Add(this.btnCancel);
            this.pnlbtn.Controls.Add(this.btnGo);
            this.pnlbtn.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlbtn.Location = new System.Drawing.Point(0, 173);
            this.pnlbtn.Name = "pnlbtn";
            this.pnlbtn.Size = new System.Drawing.Size(268, 47);
            this.pnlbtn.TabIndex = 6;
            // 
            // btnEnter
            // 
            this.btnEnter.Location = new System.Drawing.Point(178, 12);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new System.Drawing.Size(75, 23);
            this.btnEnter.TabIndex = 6;
            this.btnEnter.Text = "Enter";
            this.btnEnter.UseVisualStyleBackColor = true;
            this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(97, 12);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnGo
            // 
            this.btnGo.Location = new System.Drawing.Point(12, 12);
            this.btnGo.Name = "btnGo";
            this.btnGo.Size = new System.Drawing.Size(75, 23);
            this.btnGo.TabIndex = 4;
            this.btnGo.Text = "Go";
            this.btnGo.UseVisualStyleBackColor = true;
            this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
            // 
            // txtKey1
            // 
            this.txtKey1.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtKey1.Location = new System.Drawing.Point(57, 137);
            this.txtKey1.MaxLength = 5;
            this.txtKey1.Name = "txtKey1";
            this.txtKey1.Size = new System.Drawing.Size(45, 20);
            this.txtKey1.TabIndex = 1;
            this.txtKey1.TextChanged += new System.EventHandler(this.txtKey1_TextChanged);
            this.txtKey1.Pasted += new System.EventHandler<InterestNet.ClipboardEventArgs>(this.txtKey1_Pasted);
            // 
            // txtKey2
            // 
            this.txtKey2.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtKey2.Location = new System.Drawing.Point(116, 137);
            this.txtKey2.MaxLength = 5;
            this.txtKey2.Name = "txtKey2";
            this.txtKey2.Size = new System.Drawing.Size(45, 20);
            this.txtKey2.TabIndex = 2;
            this.txtKey2.TextChanged += new System.EventHandler(this.txtKey2_TextChanged);
            this.txtKey2.Pasted += new System.EventHandler<InterestNet.ClipboardEventArgs>(this.txtKey2_Pasted);
            // 
            // txtKey3
            // 
            this.txtKey3.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtKey3.Location = new System.Drawing.Point(178, 137);
            this.txtKey3.MaxLength = 5;
            this.txtKey3.Name = "txtKey3";
            this.txtKey3.Size = new System.Drawing.Size(45, 20);
            this.txtKey3.TabIndex = 3;
            this.txtKey3.Pasted += new System.EventHandler<InterestNet.ClipboardEventArgs>(this.txtKey3_Pasted);
            // 
            // PurchaseTaxIDLicFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(268, 220);
            this.Controls.Add(this.txtKey3);
            this.Controls.Add(this.txtKey2);
            this.Controls.Add(this.txtKey1);
            this.Controls.Add(this.pnlbtn);
            this.Controls.Add(this.lblOr);
            this.Controls.Add(this.txtCode);
            this.Controls.Add(this.lblNote);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PurchaseTaxIDLicFrm";
            this.Text = "Purchase Licenses For Tax IDs";
            this.Load += new System.EventHandler(this.PurchaseTaxIDLicFrm_Load);
            this.pnlbtn.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
