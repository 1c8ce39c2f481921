/*
 * Lets the user pick which transaction groups to compare through four check boxes, and raises the
 * compare event when the Compare button is clicked. The "Original Transcript Info Only" box is
 * kept exclusive of the other three: checking it clears them, and any change to one of them clears
 * it. The _originalChecked flag stops the handler calls caused by that clearing from undoing the
 * original box.
 */
using System;
using System.Windows.Forms;

namespace InterestNet
{
    public partial class CompareModulesProcessingCtrl : UserControl
    {
        /// <summary>
        /// True only while chkOrininal_CheckedChanged is clearing the other three boxes.
        /// </summary>
        bool _originalChecked;
        public delegate void CompareDlgt();
        public event CompareDlgt compare;

        public CompareModulesProcessingCtrl()
        {
            InitializeComponent();
        }

        public bool IncludedTransactions
        {
            get { return chkIncluded.Checked; }
        }
        public bool InterestTransactions
        {
            get { return chkInterest.Checked; }
        }
        public bool AllOtherTransactions
        {
            get { return chkAllOther.Checked; }
        }
        public bool OriginalTranscriptInfoONLY
        {
            get { return chkOrininal.Checked; }
        }

        /// <summary>
        /// Runs on both checking and unchecking, so any change by the user to this box turns the
        /// original-only box off.
        /// </summary>
        private void chkIncluded_CheckedChanged(object sender, EventArgs e)
        {
            if (_originalChecked)
                return;
            chkOrininal.Checked = false;
        }

        private void chkInterest_CheckedChanged(object sender, EventArgs e)
        {
            if (_originalChecked)
                return;
            chkOrininal.Checked = false;
        }

        private void chkAllOther_CheckedChanged(object sender, EventArgs e)
        {
            if (_originalChecked)
                return;
            chkOrininal.Checked = false;
        }

        /// <summary>
        /// The flag is set before the three boxes are cleared because each change fires that box's
        /// handler, which would otherwise set chkOrininal back to false. Unchecking the original
        /// box leaves the others as they are.
        /// </summary>
        private void chkOrininal_CheckedChanged(object sender, EventArgs e)
        {
            if (chkOrininal.Checked)
            {
                _originalChecked = true;
                chkIncluded.Checked = false;
                chkInterest.Checked = false;
                chkAllOther.Checked = false;
                _originalChecked = false;

            }
        }

        private void btnCompare_Click(object sender, EventArgs e)
        {
            compare();
        }
    }
}
