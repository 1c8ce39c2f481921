/*
 * Edits the comment and short comment of one TransComm row. ShowTxn copies the row's texts into
 * two boxes, and each text change writes the box's text back into the row and raises TranChange.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Comment and short comment of the selected transaction.
    /// </summary>
    public class TransCommentsCtrl : TransOptionCtrl
    {
        public delegate void TranChangeDlgt();
        public event TranChangeDlgt TranChange;

        private TransData.TransCommDataTable _transComm;

        public TransCommentsCtrl() : base("Transaction Comments")
        {
            InitializeComponent();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TransData.TransCommDataTable TransComm
        {
            get { return _transComm; }
            set { _transComm = value; }
        }

        /// <summary>
        /// Puts the cursor in the comment box.
        /// </summary>
        public void GetFocus()
        {
            // The panel takes focus first, then the comment box gets the cursor.
            Focus();
            txtComment.Focus();
        }

        private TransData.TransCommRow CurrentRow
        {
            get { return _transComm == null ? null : _transComm.FindByModNoTxnNo(ModNo, TxnNo); }
        }

        protected override void ShowTxn()
        {
            TransData.TransCommRow row = CurrentRow;
            // Without a row both boxes are disabled and emptied; null columns show as empty text.
            txtComment.Enabled = txtAbbrComm.Enabled = row != null;
            txtComment.Text = row == null || row.IsCommentNull() ? "" : row.Comment;
            txtAbbrComm.Text = row == null || row.IsAbbrCommNull() ? "" : row.AbbrComm;
        }

        private void txt_TextChanged(object sender, EventArgs e)
        {
            TransData.TransCommRow row = CurrentRow;
            if (_loading || row == null)
                return;
            // Only the two boxes are hooked to this handler, so any sender other than the comment
            // box is the short comment.
            if (sender == txtComment)
                row.Comment = txtComment.Text;
            else
                row.AbbrComm = txtAbbrComm.Text;
            if (TranChange != null)
                TranChange();
        }

        private Panel pnlComm;
        private Label lblComment;
        private TextBox txtComment;
        private Label lblAbbrComm;
        private TextBox txtAbbrComm;

        private void InitializeComponent()
        {
            this.pnlComm = new Panel();
            this.lblAbbrComm = new Label();
            this.txtAbbrComm = new TextBox();
            this.lblComment = new Label();
            this.txtComment = new TextBox();
            this.pnlComm.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblAbbrComm
            // 
            this.lblAbbrComm.AutoSize = true;
            this.lblAbbrComm.Location = new Point(12, 12);
            this.lblAbbrComm.Name = "lblAbbrComm";
            this.lblAbbrComm.Text = "Short Comment:";
            // 
            // txtAbbrComm
            // 
            this.txtAbbrComm.Location = new Point(110, 9);
            this.txtAbbrComm.MaxLength = 25;
            this.txtAbbrComm.Name = "txtAbbrComm";
            this.txtAbbrComm.Size = new Size(200, 20);
            this.txtAbbrComm.TabIndex = 0;
            this.txtAbbrComm.TextChanged += new EventHandler(this.txt_TextChanged);
            // 
            // lblComment
            // 
            this.lblComment.AutoSize = true;
            this.lblComment.Location = new Point(12, 40);
            this.lblComment.Name = "lblComment";
            this.lblComment.Text = "Comment:";
            // 
            // txtComment
            // 
            this.txtComment.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtComment.Location = new Point(110, 37);
            this.txtComment.MaxLength = 250;
            this.txtComment.Multiline = true;
            this.txtComment.Name = "txtComment";
            this.txtComment.ScrollBars = ScrollBars.Vertical;
            this.txtComment.Size = new Size(600, 60);
            this.txtComment.TabIndex = 1;
            this.txtComment.TextChanged += new EventHandler(this.txt_TextChanged);
            // 
            // pnlComm
            // 
            this.pnlComm.Controls.Add(this.txtComment);
            this.pnlComm.Controls.Add(this.lblComment);
            this.pnlComm.Controls.Add(this.txtAbbrComm);
            this.pnlComm.Controls.Add(this.lblAbbrComm);
            this.pnlComm.Name = "pnlComm";
            this.pnlComm.Size = new Size(843, 110);
            this.AddContent(this.pnlComm);
            // 
            // TransCommentsCtrl
            // 
            this.Name = "TransCommentsCtrl";
            this.Size = new Size(843, 140);
            this.pnlComm.ResumeLayout(false);
            this.pnlComm.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
