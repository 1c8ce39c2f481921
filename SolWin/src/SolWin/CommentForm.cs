using System;
using System.Data;
using System.Windows.Forms;

namespace SolWin
{
    // ***************************************************************************
    // *                S o l   W i n   C O M M E N T   F O R M                  *
    // *                                                                         *
    // *                This form is used to enter comments about the job.       *
    // ***************************************************************************
    public partial class CommentForm : Form
    {
        private DataSet dsMain;
        private DataGridView _dgv;
        private int _iFileCode;
        private Form _mForm;
        private Mainform _main;

        public Mainform Main
        {
            get { return _main; }
            set { _main = value; }
        }

        private static CommentForm instance;

        public static CommentForm Instance
        {
            get
            {
                if (instance == null)
                {
                    // Created on first use; every caller shares this one form.
                    instance = new CommentForm();
                }

                return instance;
            }
        }

        // Prevent outside instances of this object.
        private CommentForm()
        {
            InitializeComponent();
            contextMenuComments.Items.Add("Cut", null, ContextMenu_Cut);
            contextMenuComments.Items.Add("Copy", null, ContextMenu_Copy);
            contextMenuComments.Items.Add("Paste", null, ContextMenu_Paste);
            richTextBoxComments.ContextMenuStrip = contextMenuComments;

        }

        // Main entry into the Comment Form
        public void StartForm(int iFileCode, ref DataSet ds, ref DataGridView dgv, Form mForm)
        {
            dsMain = ds;
            _dgv = dgv;
            _iFileCode = iFileCode;
            _mForm = mForm;

            // Needs a primary key on QUAMERAFiles; an unknown file code returns null and the next
            // line throws.
            DataRow row = dsMain.Tables["QUAMERAFiles"].Rows.Find(iFileCode);

            // Load comments text
            richTextBoxComments.Text = row["Comments"].ToString().Trim();
            // Drops the last four characters of CompName; a name shorter than four characters
            // throws here.
            grpBoxComments.Text = row["CompName"].ToString().Remove((row["CompName"].ToString().Length - 4));

            // Position the form.
            if (DimensionsComments.iSaveLeft == 0)
            {
                // Only before any position has been stored does the form open offset from the main
                // window.
                DimensionsComments.iLeft = _mForm.Left + 156;
                DimensionsComments.iTop = _mForm.Top + 176;
            }

            // Position buttons.
            DimensionsComments.iSaveLeft = DimensionsComments.iSaveLeft == 0 ? (this.Width / 2) - 94 : DimensionsComments.iSaveLeft;
            DimensionsComments.iSaveTop = DimensionsComments.iSaveTop == 0 ? grpBoxComments.Top + grpBoxComments.Height + 6 : DimensionsComments.iSaveTop;
            
            Activate();
            richTextBoxComments.Focus();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {

            // Update the dsMain.
            dsMain.Tables["QUAMERAFiles"].Rows.Find(_iFileCode)["Comments"] = richTextBoxComments.Text.ToString().Trim();

            // Update the ClientList-Data GridView
            foreach (DataGridViewRow Row in _dgv.Rows)

                if ((int)Row.Cells["FileCode"].Value == _iFileCode)
                {
                    Row.Cells["Comments"].Value = richTextBoxComments.Text.ToString().Trim(); ;
                    // Only the first grid row with this file code is updated.
                    break;
                }

            _dgv.RefreshEdit();
            // Tells the main window the comments changed.
            _main.iCommentSave = 1;
            this.Hide();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        private void CommentForm_Load(object sender, EventArgs e)
        {

            // Runs only before the first showing, since the form is hidden rather than closed.
            this.Left = DimensionsComments.iLeft;
            this.Top = DimensionsComments.iTop;
            this.Width = DimensionsComments.iFrmWidth;
            this.Height = DimensionsComments.iFrmHeight;
            btnSave.Left = DimensionsComments.iSaveLeft;
            btnSave.Top = DimensionsComments.iSaveTop;
            // Cancel sits 113 pixels right of Save, leaving a 38-pixel gap after the 75-pixel Save
            // button.
            btnCancel.Left = DimensionsComments.iSaveLeft + 113;
            btnCancel.Top = DimensionsComments.iSaveTop;

            richTextBoxComments.Focus();

        }

        private void CommentForm_SizeChanged(object sender, EventArgs e)
        {
              
            // Fixed margins keep the group box and text box tracking the form size.
            grpBoxComments.Width = this.Width - 33;
            grpBoxComments.Height = this.Height - 87;
            richTextBoxComments.Width = this.Width - 45;
            richTextBoxComments.Height = this.Height - 112;
            btnSave.Left = (this.Width / 2) - 94;
            btnSave.Top = grpBoxComments.Top + grpBoxComments.Height + 6;
            btnCancel.Left = btnSave.Left + 113;
            btnCancel.Top = btnSave.Top;
        }

        private void CommentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // We want to save the size and position for when the form is
            // loaded again. So grap the details and hide the form.
            DimensionsComments.iLeft = this.Left;
            DimensionsComments.iTop = this.Top;
            DimensionsComments.iFrmWidth = this.Width;
            DimensionsComments.iFrmHeight = this.Height;
            DimensionsComments.iSaveLeft = btnSave.Left;
            DimensionsComments.iSaveTop = btnSave.Top;
            // Cancelling keeps the single shared instance alive; a real close would dispose it
            // while Instance still returns it.
            e.Cancel = true;
            this.Hide();

        }

        // Context menu cut to clipboard.
        private void ContextMenu_Cut(object sender, EventArgs e)
        {
            richTextBoxComments.Cut();
        }

        // Context menu copy to clipboard.
        private void ContextMenu_Copy(object sender, EventArgs e)
        {
            richTextBoxComments.Copy();
        }
        // Context menu paste from clipboard.
        private void ContextMenu_Paste(object sender, EventArgs e)
        {
            richTextBoxComments.Paste();
        }
    }
}
