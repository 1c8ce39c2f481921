using System.Windows.Forms;
using DMICustomMessageBox;

namespace InterestNet
{
    public partial class EasyInterestParent : ControlTemplate
    {
        public EasyInterestParent()
        {
            this.InitializeComponent();
            // Height 0 along with Visible false keeps the hidden panel from taking up space in the
            // layout.
            pnlMidBottom.Height = 0; //Hide middle bottom panel
            pnlMidBottom.Visible = false; //Hide middle bottom panel
            spltrBottom.Visible = false;
            //Show the Save/Cancel Changes Dialog Box if the user tries to leave
            // the Easy Interest Parent

            this.Validating += EasyInterestParent_Validating;
        }

        /// <summary>
        /// Runs when focus leaves the panel. Only the Cancel answer keeps the user on the screen;
        /// Yes saves, No discards, and both let focus move on.
        /// </summary>
        private void EasyInterestParent_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Mono validates the panel again while it is being disposed (its parent removes it);
            // .NET does not, and the module's data is already released then.
            if (Disposing)
            {
                return;
            }
            EasyInterestModuleCtrl ctrl = this.easyInterestModule;
            // only show dialog box if save & cancel is enabled
            if (easyInterestModule.SaveEnabled == true && easyInterestModule.CancelEnabled == true)
            {
                //Ask the lender if they wish to save their changes when closing the Panel
                DialogResult result = DMIMessageBox.
                    Show(this, "Save changes to Easy Interest Data?", "Unsaved Changes",
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    //Save the Easy Interest Data
                    easyInterestModule.btnSave_Click("DoNotMakeCurrOrConvert", null);
                }
                else if (result == DialogResult.No)
                {
                    //Cancel any unsaved changes
                    easyInterestModule.btnCancel_Click(null, null);
                    
                }
                else
                {
                    // Cancel answer: e.Cancel blocks the focus change, and focus is put back on
                    // the module so the user stays here.
                    easyInterestModule.CancelExitMethod(ctrl);
                    e.Cancel = true;
                    ctrl.Focus();
                    
                }
            }
            else if (easyInterestModule.SaveEnabled == true && easyInterestModule.CancelEnabled == false)
            {
                // Save is on but Cancel is off, so no prompt is shown and pending edits are
                // discarded through the cancel handler.
                easyInterestModule.btnCancel_Click(null, null);
            }
        }

        /// <summary>
        /// base raises Validating first, so the handler runs; e.Cancel is then reset to false, so
        /// focus always moves on, even after a Cancel answer.
        /// </summary>
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            base.OnValidating(e);
            e.Cancel = false;
        }
    }
}
