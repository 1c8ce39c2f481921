/*
 * Shows a small dialog where the user picks a posting date, which defaults to today, and posts the
 * netting adjustments when Post is pressed. The click handler converts the chosen date's date part
 * to the integer form NettingPostUtil.PostNetting takes, then turns the return code into one of
 * three messages. A zero code raises clearResults, returns DialogResult.OK to the code that showed
 * the form, and closes it. A -1 or any other non-zero code only shows its message and leaves the
 * dialog open.
 */
using System;
using System.Windows.Forms;
using DMICustomMessageBox;

namespace InterestNet
{
    /// <summary>
    /// Posts the netting adjustments of the last multi-module computation to the client file as
    /// transcript entries dated on the posting date (NettingPostUtil.PostNetting). After a post the
    /// computed results no longer match the file, so clearResults is raised.
    /// </summary>
    public class PostNettingFrm : System.Windows.Forms.Form
    {
        public delegate void ClearResultsDlgt();
        /// <summary>
        /// Raised only after a successful post, before the dialog closes, so subscribers can
        /// discard results that no longer match the file.
        /// </summary>
        public event ClearResultsDlgt clearResults;

        private IntNetCtrls _IC;

        private System.Windows.Forms.Label lblPostDate;
        private System.Windows.Forms.DateTimePicker dtpPostDate;
        private System.Windows.Forms.Button btnPost;
        private System.Windows.Forms.Button btnCancel;

        public PostNettingFrm(IntNetCtrls IC)
        {
            InitializeComponent();
            _IC = IC;
            // Sets the default date after InitializeComponent has created the picker.
            dtpPostDate.Value = DateTime.Today;
        }

        private void btnPost_Click(object sender, EventArgs e)
        {
            int rtn;
            // The using block disposes the posting helper before any message box opens.
            using (NettingPostUtil npu = new NettingPostUtil(_IC))
            {
                rtn = npu.PostNetting(DataUtil.DateTimeToIntDate(dtpPostDate.Value.Date));
            }
            // A -1 code means the summary tests failed; every other non-zero code is reported as
            // an error, with the code, for Support.
            if (rtn == -1)
            {
                DMIMessageBox.Show(this, "The netting results did not pass the summary tests and cannot be posted.", "Post Netting", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (rtn != 0)
            {
                DMIMessageBox.Show(this, "An error occurred posting the netting adjustments.  Please contact Support and provide the following error code: " + rtn, "Post Netting", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DMIMessageBox.Show(this, "The netting adjustments have been posted to the client file as of " + dtpPostDate.Value.ToShortDateString() + ".", "Post Netting", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // The null check skips raising the event when nothing subscribed.
            if (clearResults != null)
            {
                clearResults();
            }
            // Lets the caller of ShowDialog tell a completed post apart from Cancel, which returns
            // DialogResult.Cancel.
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// AcceptButton makes Enter press Post and CancelButton makes Escape press Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblPostDate = new System.Windows.Forms.Label();
            this.dtpPostDate = new System.Windows.Forms.DateTimePicker();
            this.btnPost = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblPostDate
            // 
            this.lblPostDate.Location = new System.Drawing.Point(12, 9);
            this.lblPostDate.Name = "lblPostDate";
            this.lblPostDate.Size = new System.Drawing.Size(336, 30);
            this.lblPostDate.TabIndex = 0;
            this.lblPostDate.Text = "Post the netting adjustments of the computed results to the client file as of:";
            // 
            // dtpPostDate
            // 
            this.dtpPostDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpPostDate.Location = new System.Drawing.Point(12, 45);
            this.dtpPostDate.Name = "dtpPostDate";
            this.dtpPostDate.Size = new System.Drawing.Size(110, 20);
            this.dtpPostDate.TabIndex = 1;
            // 
            // btnPost
            // 
            this.btnPost.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPost.Location = new System.Drawing.Point(192, 80);
            this.btnPost.Name = "btnPost";
            this.btnPost.Size = new System.Drawing.Size(75, 23);
            this.btnPost.TabIndex = 2;
            this.btnPost.Text = "Post";
            this.btnPost.UseVisualStyleBackColor = true;
            this.btnPost.Click += new System.EventHandler(this.btnPost_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(273, 80);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // PostNettingFrm
            // 
            this.AcceptButton = this.btnPost;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(360, 115);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnPost);
            this.Controls.Add(this.dtpPostDate);
            this.Controls.Add(this.lblPostDate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PostNettingFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Post Netting";
            this.ResumeLayout(false);
        }
    }
}
