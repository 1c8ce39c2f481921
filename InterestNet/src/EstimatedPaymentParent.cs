using System.Windows.Forms;
using DMICustomMessageBox;

namespace InterestNet
{
    /// <summary>
    /// Mimics the Estimated Payment Overall Portion of the FCDU
    /// </summary>
    public partial class EstimatedPaymentParent : ControlTemplate
    {

        #region Constructor
        public EstimatedPaymentParent()
        {
            this.InitializeComponent();

            //Don't show the Middle Bottom Panel
            pnlMidBottom.Visible = false;
            // The designer sets both Save and Cancel off on EstPayPart124 at start, so no prompt
            // is shown until something turns them on.
            spltrMiddle.Visible = false;

        }
        #endregion

        #region Events that Control Validation

        /// <summary>
        /// used to make sure user does not exit the screen without saving changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EstimatedPaymentParent_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Local copy of the middle section, passed to CancelExitMethod and refocused when the
            // user picks Cancel.
            EstimatedPaymentParts124Ctrl estimatedPayPart124 = this.EstPayPart124;
            //only showing dialog box if cancel & save are enabled
            if (EstPayPart124.SaveEnabled == true && EstPayPart124.CancelEnabled == true)
            {
                //Ask the lender if they wish to save their changes when closing the Panel
                DialogResult result = DMIMessageBox.
                    Show(this, "Save changes to Estimated Penalty Data?", "Unsaved Changes",
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                // Yes saves and No discards through _epss; neither sets e.Cancel, so leaving goes
                // ahead.
                if (result == DialogResult.Yes)
                {
                    //Save the Estimated Penalty Data
                    EstPayPart124._epss.SaveChanges();
                }
                else if (result == DialogResult.No)
                {
                    //Cancel any unsaved changes
                    EstPayPart124._epss.CancelChanges(true);
                }
                else
                {
                    EstPayPart124.CancelExitMethod(estimatedPayPart124);
                    e.Cancel = true;
                    estimatedPayPart124.Focus();
                }
            }
            else if(EstPayPart124.SaveEnabled == true && EstPayPart124.CancelEnabled == false)
            {
                // Save on and Cancel off: pending changes are dropped with no prompt.
                EstPayPart124._epss.CancelChanges(true);
            }
        }
        #endregion


        /// <summary>
        /// Runs the handler through base, then forces e.Cancel to false, so leaving the screen is
        /// never blocked, even when the handler asked to stay.
        /// </summary>
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            base.OnValidating(e);
            e.Cancel = false;
        }


    }
}
