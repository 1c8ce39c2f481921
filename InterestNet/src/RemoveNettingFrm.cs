/*
 * Builds the dialog, then LoadDates fills _dateList and the list box in the same order, so a list
 * index always picks the matching date. Remove checks for a selection and asks for confirmation.
 * It then runs NettingPostUtil.RemovePostedNetting in a using block. Only a zero return raises
 * clearResults and reloads the dates, so after a failed removal the list still shows what is on
 * file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DMICustomMessageBox;

namespace InterestNet
{
    /// <summary>
    /// Lists the dates on which netting adjustments were posted to the client file (transcript
    /// entries with codes 1500 to 1705, dated on the posting date) and removes the entries of a
    /// chosen date (NettingPostUtil.RemovePostedNetting). DateList is filled on construction, so
    /// the licence check can read the latest posting date without showing the dialog.
    /// </summary>
    public class RemoveNettingFrm : System.Windows.Forms.Form
    {
        /// <summary>
        /// clearResults is raised only after RemovePostedNetting returns zero, so the host can
        /// clear results it shows; it is not raised when the user cancels or the removal fails.
        /// </summary>
        public delegate void ClearResultsDlgt();
        public event ClearResultsDlgt clearResults;

        private IntNetCtrls _IC;
        /// <summary>
        /// Kept in the same order as the lstDates items, so lstDates.SelectedIndex is also an index
        /// into this list.
        /// </summary>
        private List<DateTime> _dateList = new List<DateTime>();

        private System.Windows.Forms.Label lblDates;
        private System.Windows.Forms.ListBox lstDates;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnClose;

        public RemoveNettingFrm(IntNetCtrls IC)
        {
            InitializeComponent();
            _IC = IC;
            LoadDates();
        }

        /// <summary>Posting dates found in the client file, latest first.</summary>
        public List<DateTime> DateList
        {
            get { return _dateList; }
        }

        private void LoadDates()
        {
            // Reset first, so a missing module gives an empty list rather than the dates of an
            // earlier load.
            _dateList = new List<DateTime>();
            if (_IC.DMIModule != null)
            {
                // TxnDT holds integer dates; values of zero or less are skipped and duplicates are
                // merged before conversion, so five entries posted on one day give one list item.
                _dateList = _IC.DMIModule.Transcript.Select("TranCD >= 1500 and TranCD <= 1705")
                    .Select(dr => (int)dr["TxnDT"])
                    .Where(dt => dt > 0)
                    .Distinct()
                    .Select(dt => DataUtil.IntDateToDateTime(dt))
                    .OrderByDescending(dt => dt)
                    .ToList();
            }
            lstDates.Items.Clear();
            foreach (DateTime dt in _dateList)
            {
                lstDates.Items.Add(dt.ToShortDateString());
            }
            lblDates.Text = _dateList.Count > 0 ? "Netting adjustments posted on:" : "No posted netting adjustments were found.";
            // With nothing found, Remove stays disabled and only Close is usable.
            btnRemove.Enabled = _dateList.Count > 0;
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (lstDates.SelectedIndex < 0)
            {
                DMIMessageBox.Show(this, "Please select the posting date to remove.", "Remove Netting", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Valid because lstDates items were added from _dateList in the same order.
            DateTime removeDate = _dateList[lstDates.SelectedIndex];
            if (DMIMessageBox.Show(this, "Remove the netting adjustments posted on " + removeDate.ToShortDateString() + "?", "Remove Netting", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            int rtn;
            // The utility is disposed as soon as the removal returns, before any UI is refreshed.
            using (NettingPostUtil npu = new NettingPostUtil(_IC))
            {
                rtn = npu.RemovePostedNetting(removeDate);
            }
            // A nonzero return leaves both the host's results and this list as they were.
            if (rtn != 0)
            {
                return;
            }
            if (clearResults != null)
            {
                clearResults();
            }
            // Reloading drops the removed date and, once no dates are left, disables Remove.
            LoadDates();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.lblDates = new System.Windows.Forms.Label();
            this.lstDates = new System.Windows.Forms.ListBox();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblDates
            // 
            this.lblDates.Location = new System.Drawing.Point(12, 9);
            this.lblDates.Name = "lblDates";
            this.lblDates.Size = new System.Drawing.Size(256, 17);
            this.lblDates.TabIndex = 0;
            this.lblDates.Text = "Netting adjustments posted on:";
            // 
            // lstDates
            // 
            this.lstDates.Location = new System.Drawing.Point(12, 29);
            this.lstDates.Name = "lstDates";
            this.lstDates.Size = new System.Drawing.Size(150, 108);
            this.lstDates.TabIndex = 1;
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(193, 29);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 2;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(193, 114);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // RemoveNettingFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(280, 150);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.lstDates);
            this.Controls.Add(this.lblDates);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RemoveNettingFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Remove Posted Netting";
            this.ResumeLayout(false);
        }
    }
}
