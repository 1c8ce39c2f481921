/*
 * A user control that shows and edits the header fields for estimated payment processing and hands
 * each edit to its host through events instead of acting on it itself. Checkbox and form-year
 * changes raise events carrying the new state, while the date boxes and the months box validate
 * their input first and raise an event only when it is accepted. CorpPenalty switches between the
 * corporate and individual field sets. The host sets SetByMethodCode around its own programmatic
 * changes so that those changes do not echo back to it as user edits.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace InterestNet
{
    public partial class EstimatedPaymentProcessing : UserControl
    {
        #region Delegates and Events
        /// <summary>
        /// Raised when the user toggles the initial short year box; it passes no data, so the
        /// handler reads chkInitShortYear itself.
        /// </summary>
        public delegate void ShortTypeChangeDlgt();
        public event ShortTypeChangeDlgt shortTypeChange;

        public delegate void FormYearChangeDlgt();
        public event FormYearChangeDlgt formYearChange;

        public delegate void ExpectedEarlyTermDlgt();
        public event ExpectedEarlyTermDlgt expectedEarlyTerm;
        #endregion Delegates and Events

        /// <summary>
        /// Backing value for CorpPenalty; only the property setter keeps it in step with which
        /// controls are visible.
        /// </summary>
        private bool _corpPenalty;
        /// <summary>
        /// While true, the checkbox and form-year change handlers return without raising events;
        /// the months and date handlers ignore this flag.
        /// </summary>
        private bool _setByMethodCode;
        /// <summary>
        /// Hosts fill txtReturnYear and txtExistingPenalties; the constructor makes them read-only
        /// and caps the months entry at two digits, so the parse in the Leave handler sees at most
        /// "99".
        /// </summary>
        public EstimatedPaymentProcessing()
        {
            InitializeComponent();
            txtReturnYear.ReadOnly = true;
            txtExistingPenalties.ReadOnly = true;
            txtMonthsInPeriod.MaxLength = 2;
            txtAssementDate.DmiBlankDateAllowed = true;
            txtExistingPenalties.Locked = true;
            // Selecting all text on focus or click lets a new month count overwrite the old one
            // instead of being appended to it.
            txtMonthsInPeriod.GotFocus += new EventHandler(txtMonthsInPeriod_GotFocus);
            txtMonthsInPeriod.MouseClick += new MouseEventHandler(txtMonthsInPeriod_MouseClick);
        }
                private void txtMonthsInPeriod_MouseClick(Object sender,
                                                          MouseEventArgs e)
        {
            txtMonthsInPeriod.SelectAll();
        }

        private void txtMonthsInPeriod_GotFocus(Object sender,
                                                EventArgs e)
        {
            txtMonthsInPeriod.SelectAll();
        }

        /// <summary>
        /// The host sets this to true before changing checkboxes or cmbFormYears in code and back
        /// to false afterwards; otherwise every such change is reported as a user edit.
        /// </summary>
        public bool SetByMethodCode
        {
            get { return _setByMethodCode; }
            set { _setByMethodCode = value; }
        }
        private void txtAssementDate_DmiInvalidDate(object sender, 
                                                    IxdaRix.DMIDateBox.DmiInvalidDateArgs e)
        {
            if (e.Message != "OK")
            {
                DMICustomMessageBox.DMIMessageBox.Show(this,
                                     "Assement Date Error: " + e.Message,
                                      "Invalid Date",
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Error);
                txtAssementDate.Focus();
            }
            else
            {
                validateAssementDate();
            }
        }

        /// <summary>
        /// Setting this swaps two layouts: in corporate mode the assets, short-year, early-term and
        /// months controls show, and in the other mode the farm/fish, alien, no-prior-return and
        /// date-of-death controls show.
        /// </summary>
        public bool CorpPenalty
        {
            get { return _corpPenalty; }
            set
            {
                _corpPenalty = value;
                // The designer places txtMonthsInPeriod and txtDataOfDeath at the same point (205,
                // 89), and their labels at (14, 92), so showing exactly one of each pair keeps
                // them from covering each other.
                if (_corpPenalty)
                {
                    chkAssetsBillion.Visible = true;
                    chkFarmFish.Visible = false;
                    chkNRAlien.Visible = false;
                    chkNoPriorRet.Visible = false;
                    lblDtOfDeath.Visible = false;
                    txtDataOfDeath.Visible = false;
                    lblMonthsInPeriod.Visible = true;
                    txtMonthsInPeriod.Visible = true;
                    chkInitShortYear.Visible = true;
                    chkExpEarlyTerm.Visible = true;
                }
                else
                {
                    chkAssetsBillion.Visible = false;
                    chkFarmFish.Visible = true;
                    chkNRAlien.Visible = true;
                    chkNoPriorRet.Visible = true;
                    lblDtOfDeath.Visible = true;
                    txtDataOfDeath.Visible = true;
                    lblMonthsInPeriod.Visible = false;
                    txtMonthsInPeriod.Visible = false;
                    chkInitShortYear.Visible = false;
                    chkExpEarlyTerm.Visible = false;
                }
            }
        }

        public delegate void disasterReliefDlgt();
        public event disasterReliefDlgt disasterRelief;
        /// <summary>
        /// This handler only forwards the click to the host's disasterRelief handler.
        /// </summary>
        public void btnDistrRlf_Click(object sender, EventArgs e)
        {
            disasterRelief();
        }

        public delegate void changeMonthsInPeriodDlgt();
        public event changeMonthsInPeriodDlgt changeMonthsInPeriod;
        /// <summary>
        /// Stores the text present on entry in Tag so that the Leave handler can restore it when
        /// the new value is rejected.
        /// </summary>
        private void txtMonthsInPeriod_Enter(object sender, EventArgs e)
        {
            txtMonthsInPeriod.Tag = txtMonthsInPeriod.Text;
        }
        /// <summary>
        /// Only digit characters reach the box; any other key character is marked handled and
        /// dropped, so the text never holds a sign or separator.
        /// </summary>
        private void txtMonthsInPeriod_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (DataUtil.Between(e.KeyChar, '0', '9'))
            {
                return;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Empty text is tested first, so Convert.ToInt32 runs only on a non-empty string of at
        /// most two digits. For example, "3" fails the 4 to 12 check, shows the message and
        /// restores the value saved on Enter, while "8" passes and is reported to the host.
        /// </summary>
        private void txtMonthsInPeriod_Leave(object sender, EventArgs e)
        {
            if (txtMonthsInPeriod.Text.Length == 0
                ||
                !(DataUtil.Between(Convert.ToInt32(txtMonthsInPeriod.Text),
                                          4,
                                          12)
                 )
                )
            {
                DMICustomMessageBox.DMIMessageBox.Show(this,
                              "The number of months in the tax period must be " +
                                       "between 4 and 12.  For short periods of less than 4 months, " +
                                       "the taxpayer is not required to make estimated tax payments.",
                              "Invalid Entry",
                             MessageBoxButtons.OK,
                             MessageBoxIcon.Error);
                // Restoring the saved text and refocusing keeps the user in the box until a valid
                // count is entered.
                txtMonthsInPeriod.Text = txtMonthsInPeriod.Tag.ToString();
                txtMonthsInPeriod.Focus();
            }
            else
            {
                // Raised only for an accepted value; the handler reads the new count from
                // txtMonthsInPeriod.
                changeMonthsInPeriod();
            }
        }
        private void txtRunToDate_Leave(object sender, EventArgs e)
        {

        }
        public delegate void ValidateAndSaveDateOfDeath();
        public event ValidateAndSaveDateOfDeath validateAndSaveDateOfDeath;
          
        public delegate void ValidateAssementDateDlgt();
        public event ValidateAssementDateDlgt validateAssementDate;
           
        public delegate void ValidateReturnDueDateDlgt();
        public event ValidateReturnDueDateDlgt validateReturnDue;
        
        public delegate void AddTxnDlgt();
        public event AddTxnDlgt AddTxn;
        /// <summary>
        /// The "..." button beside the existing penalties box asks the host to add a transaction,
        /// through the AddTxn event.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            AddTxn();
        }

        public delegate void AssetsBillionDlgt(bool On);
        public event AssetsBillionDlgt assetsBillion;

        public delegate void NRAlienDlgt(bool On);
        public event NRAlienDlgt nRAlien;

        public delegate void FarmFishDlgt(bool On);
        public event FarmFishDlgt farmFish;

        public delegate void NoPriorRetDlgt(bool On);
        public event NoPriorRetDlgt noPriorRet;

        /// <summary>
        /// Each of these four checkbox handlers passes the new Checked value to its event, so the
        /// host gets the state without reading the control.
        /// </summary>
        private void chkAssetsBillion_CheckedChanged(object sender, EventArgs e)
        {
            if (_setByMethodCode)
            {
                return;
            }
            assetsBillion(this.chkAssetsBillion.Checked);
            
        }

        private void chkNRAlien_CheckedChanged(object sender, EventArgs e)
        {
            if (_setByMethodCode)
            {
                return;
            }
            nRAlien(this.chkNRAlien.Checked);
        }

        private void chkFarmFish_CheckedChanged(object sender, EventArgs e)
        {
            if (_setByMethodCode)
            {
                return;
            }
            farmFish(this.chkFarmFish.Checked);
        }

        private void chkNoPriorRet_CheckedChanged(object sender, EventArgs e)
        {
            if (_setByMethodCode)
            {
                return;
            }
            noPriorRet(this.chkNoPriorRet.Checked);
        }
        /// <summary>
        /// A Message of "OK" means the entered date was accepted; any other text is shown to the
        /// user and focus returns to the box.
        /// </summary>
        private void txtDataOfDeath_DmiInvalidDate(object sender, 
                                                   IxdaRix.DMIDateBox.DmiInvalidDateArgs e)
        {
            if (e.Message != "OK")
            {
                DMICustomMessageBox.DMIMessageBox.Show(this,
                                     "Date Of Death Date Error: " + e.Message,
                                      "Invalid Date",
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Error);
                txtDataOfDeath.Focus();
                return;
            }
            // Reached only with an accepted date, so the host validates and saves only dates that
            // passed the box's own check.
            validateAndSaveDateOfDeath();
        }

        private void chkInitShortYear_CheckedChanged(object sender, EventArgs e)
        {
            if (_setByMethodCode)
            {
                return;
            }
            shortTypeChange();
        }

        private void cmbFormYears_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_setByMethodCode)
            {
                return;
            }
            formYearChange();
        }

        /// <summary>
        /// This is the handler the designer attaches to txtAssementDate; an accepted date goes to
        /// the host through validateAssementDate.
        /// </summary>
        private void txtAssementDate_DmiInvalidDate_1(object sender, 
                                                      IxdaRix.DMIDateBox.DmiInvalidDateArgs e)
        {
            if (e.Message != "OK")
            {
                DMICustomMessageBox.DMIMessageBox.Show(this,
                                     "Asssessment Date Error: " + e.Message,
                                     "Invalid Date",
                                     MessageBoxButtons.OK,
                                     MessageBoxIcon.Error);
                txtAssementDate.Focus();
            }
            else
            {
                validateAssementDate();
            }
        }

        /// <summary>
        /// Enter is turned into Tab so it moves focus to the next control, and that focus change
        /// triggers the Leave validation above; marking the key handled keeps it from being
        /// processed further.
        /// </summary>
        private void txtMonthsInPeriod_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SendKeys.Send("{TAB}");
                e.Handled = true;
            }
        }

        private void txtDataOfDeath_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SendKeys.Send("{TAB}");
                e.Handled = true;
            }
        }

        private void cmbFormYears_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SendKeys.Send("{TAB}");
                e.Handled = true;
            }
        }

        private void chkExpEarlyTerm_CheckedChanged(object sender, EventArgs e)
        {
            if (_setByMethodCode)
            {
                return;
            }
            expectedEarlyTerm();
        }

        /// <summary>
        /// Follows the same accept-or-report pattern as the other date boxes.
        /// </summary>
        private void txtDueDate_DmiInvalidDate(object sender, 
                                              IxdaRix.DMIDateBox.DmiInvalidDateArgs e)
        {
            if (e.Message != "OK")
            {
                DMICustomMessageBox.DMIMessageBox.Show(this,
                                    "Return Due Date Error: " + e.Message,
                                     "Invalid Date",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                txtDueDate.Focus();
            }
            else
            {
                // When no handler is attached, an accepted due date raises nothing.
                if (validateReturnDue != null)
                {
                    validateReturnDue();
                }
            }
        }
    }
}
