/*
 * A WinForms user control for editing the detail inputs of one penalty. It holds the return due,
 * extended due, assessment, override and interest run-to dates, several tax and penalty amounts,
 * and a penalty rate that is either picked from a list or typed as an override. The owner sets
 * PenNo, Loading and the AccRPenSel and ModOption references, pushes values in through the
 * properties, then calls DisplayObject, which shows or hides groups of controls by penalty number
 * and return due date. User edits pass through the change handlers into SaveEnable, which blanks
 * the result, disables reports and enables save and cancel on the selector, unless Loading is set.
 * The four '...' buttons and the Process button hand work back to the owner through the addTxn and
 * process events, and FormatAmountsInTextBox lets the owner write a computed amount back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace InterestNet
{
    /// <summary>
    /// Penalty detail editing control.
    /// </summary>
    public class AccRPenaltyDetailCtrl : UserControl
    {
        /// <summary>
        /// Raised by the four '...' buttons, each passing its own PenTranType. The event is invoked
        /// directly, so a handler must be attached before any of those buttons is clicked.
        /// </summary>
        public delegate void AddTxnDlgt(PenTranType txnGrp);
        public event AddTxnDlgt addTxn;
        /// <summary>
        /// Raised by the Process button with false as its argument; as with addTxn, the owner must
        /// subscribe before the button is used.
        /// </summary>
        public delegate void ProcessDlgt(bool LoadCalc);
        public event ProcessDlgt process;

        #region Class Variables
        /// <summary>
        /// Selector control that owns the save and cancel switches and the _arp object this control
        /// calls into. It must be set before any user edit, because SaveEnable and the date and
        /// rate handlers dereference it.
        /// </summary>
        private AccRSelectPenaltyCtrl _accrPenSel;
        /// <summary>
        /// Receives ReportsEnabled = false from ClearResults, so it too must be assigned before the
        /// first edit.
        /// </summary>
        private ModOptionAccRelPenaltyCtrl _modOpt;
        /// <summary>
        /// While true, SaveEnable, the rate combo handler and the three checkbox handlers stop
        /// before marking the detail as changed, so values pushed in by the owner are not treated
        /// as user edits.
        /// </summary>
        private bool _loading; // flag to indicate if the direct setting of value is to be recognized here
        /// <summary>
        /// Penalty number that selects the branch in DisplayObject, the extra assessment-date
        /// handling and the override-date rule in SetTaxOverride.
        /// </summary>
        private int _penNo;
        /// <summary>
        /// Rate currently in force; written by the Rate setter, by the rate combo when an entry is
        /// selected outside loading and, for penalty 103002, by the assessment-date handler.
        /// </summary>
        private double _selectedRate;

        /// <summary>
        /// Set to false by ClearResults whenever an input changes; nothing in this class sets it
        /// back to true.
        /// </summary>
        public bool Processed;
        #endregion

        #region Controls
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlPenEdit;
        private System.Windows.Forms.Label lblheading;
        private System.Windows.Forms.Label lblExtendDueDate;
        private System.Windows.Forms.Label lblTaxSubToPen;
        private System.Windows.Forms.Label lblExistingPen;
        private System.Windows.Forms.Label lblIntCompTxnCnt;
        private System.Windows.Forms.Label lblIntCompDate;
        private System.Windows.Forms.Label lblPenaltyRate;
        private System.Windows.Forms.Label lblPenAssessDate;
        private System.Windows.Forms.Label lblTaxOvrRide;
        private System.Windows.Forms.Label lblTotalTaxOvrRide;
        private System.Windows.Forms.Label lblOverRideDate;
        private System.Windows.Forms.Label lblTotalTax;
        private System.Windows.Forms.Label lblReturnDue;
        private IxdaRix.DMIDateBox ddbPenAssDate;
        private IxdaRix.DMIDateBox ddbExtReturnDue;
        private IxdaRix.DMIDateBox ddbReturnDue;
        private IxdaRix.NumericTextBox ntbTotTaxOverrideAmt;
        private IxdaRix.NumericTextBox ntbTaxOverrideAmt;
        private IxdaRix.NumericTextBox ntbExistingPenalty;
        private IxdaRix.NumericTextBox ntbTotalTax;
        private IxdaRix.NumericTextBox ntbTaxSubToPen;
        private IxdaRix.DMIDateBox ddbIntRunTo;
        private IxdaRix.DMIDateBox ddbOverrideDate;
        public System.Windows.Forms.CheckBox chkTotTaxOverride;
        public System.Windows.Forms.CheckBox chkTaxOver;
        public System.Windows.Forms.ComboBox cmbRates;
        private System.Windows.Forms.Button btnTaxSubPen;
        public System.Windows.Forms.CheckBox chkPenRateOverride;
        private System.Windows.Forms.TextBox txtintCompRecCnt;
        private System.Windows.Forms.Button btnIntComp;
        private System.Windows.Forms.Button btnExistingPen;
        private System.Windows.Forms.Button btnTotTax;
        private IxdaRix.NumericTextBox ntbRateOverAmt;
        private System.Windows.Forms.Panel pnlDetailDisplay;
        private System.Windows.Forms.Panel pnlProcess;
        private System.Windows.Forms.Button btnProcess;
        public System.Windows.Forms.Label lblResults;
        public System.Windows.Forms.TextBox txtResult;
        #endregion

        #region Initialisaton
        // Constructor 
        public AccRPenaltyDetailCtrl()
        {
            // The controls must exist before the settings below touch them, so this call comes
            // first.
            this.InitializeComponent();
            // fix the down arrow / icons for all buttons on the form
            ButtonIconsizer.SizeIcons(this);

            TabForEnter2.ControlSet(this);

            // set the required date controls to allow blank dates
            ddbExtReturnDue.DmiBlankDateAllowed = true;
            // These four override the designer's false setting (the assessment date box already
            // allows blanks there); the return due date box keeps rejecting blank dates.
            ddbIntRunTo.DmiBlankDateAllowed = true;
            ddbOverrideDate.DmiBlankDateAllowed = true;
            ddbPenAssDate.DmiBlankDateAllowed = true;

            // set the max. field length and properties of the numeric edits if reqd.
            ntbRateOverAmt.AllowNegitiveValues = false;
            // Overrides the designer values: the rate override box stops accepting negatives and
            // its limit drops from 9 to 7, while both tax override amount boxes get a limit of 18
            // instead of 10 and 20.
            ntbRateOverAmt.MaxLen = 7;
            ntbTaxOverrideAmt.Currency = true;
            ntbTaxOverrideAmt.MaxLen = 18;
            ntbTotTaxOverrideAmt.Currency = true;
            ntbTotTaxOverrideAmt.MaxLen = 18;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Hidden from designer serialization, as are most properties here, so a hosting form's
        /// designer writes no value for it and the owner assigns it at run time.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AccRSelectPenaltyCtrl AccRPenSel
        {
            get { return _accrPenSel; }
            set { _accrPenSel = value; }
        }
        /// <summary>
        /// ClearResults reads this on every change, so it has to be assigned before edits start.
        /// </summary>
        public ModOptionAccRelPenaltyCtrl ModOption
        {
            get { return _modOpt; }
            set { _modOpt = value; }
        }
        /// <summary>
        /// Shows or hides the whole panel of detail fields; the designer starts it hidden, so the
        /// owner must set this to true to show the editor.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DetailVisible
        {
            get { return this.pnlDetailDisplay.Visible; }
            set { this.pnlDetailDisplay.Visible = value; }
        }
        /// <summary>
        /// Setting the number does not redraw anything; call DisplayObject afterwards. Numbers
        /// other than 102001 and 103001 to 103005 leave every control's visibility as it was.
        /// </summary>
        public int PenNo
        {
            get { return this._penNo; }
            set { _penNo = value; }
        }
        /// <summary>
        /// The owner sets this around bulk loading; the checkbox handlers still update visibility
        /// while it is true and skip only the save enabling.
        /// </summary>
        public bool Loading
        {
            get { return this._loading; }
            set { this._loading = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PenAssDate
        {
            get { return this.ddbPenAssDate.IntDateYYYYMMDD; }
            set { this.ddbPenAssDate.IntDateYYYYMMDD = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ExtReturnDue
        {
            get { return this.ddbExtReturnDue.IntDateYYYYMMDD; }
            set { this.ddbExtReturnDue.IntDateYYYYMMDD = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ReturnDue
        {
            get { return this.ddbReturnDue.IntDateYYYYMMDD; }
            set { this.ddbReturnDue.IntDateYYYYMMDD = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double TotalTaxOverrideAmount
        {
            get { return StringToDouble(this.ntbTotTaxOverrideAmt.Text); }
            set { this.ntbTotTaxOverrideAmt.Text = DoubleToString(value); }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double TaxOverrideAmount
        {
            get { return StringToDouble(this.ntbTaxOverrideAmt.Text); }
            set { this.ntbTaxOverrideAmt.Text = DoubleToString(value); }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double ExistingPenalty
        {
            get { return StringToDouble(this.ntbExistingPenalty.Text); }
            set { this.ntbExistingPenalty.Text = DoubleToString(value); }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double TotalTax
        {
            get { return StringToDouble(this.ntbTotalTax.Text); }
            set { this.ntbTotalTax.Text = DoubleToString(value); }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double TaxSubToPen
        {
            get { return StringToDouble(this.ntbTaxSubToPen.Text); }
            set { this.ntbTaxSubToPen.Text = DoubleToString(value); }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int IntRunTo
        {
            get { return this.ddbIntRunTo.IntDateYYYYMMDD; }
            set { this.ddbIntRunTo.IntDateYYYYMMDD = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int OverrideDate
        {
            get { return this.ddbOverrideDate.IntDateYYYYMMDD; }
            set { this.ddbOverrideDate.IntDateYYYYMMDD = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double OverRate
        {
            get { return ntbRateOverAmt.doubleValue; }
            set { ntbRateOverAmt.doubleValue = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int IntCompCount
        {
            get { return Convert.ToInt32(this.txtintCompRecCnt.Text); }
            set { this.txtintCompRecCnt.Text = value.ToString(); }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AssessmentDateVisible
        {
            get { return this.ddbPenAssDate.Visible; }
            set { this.ddbPenAssDate.Visible = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool OverDateVisible
        {
            get { return this.ddbOverrideDate.Visible; }
            set { this.ddbOverrideDate.Visible = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool RunToVisible
        {
            get { return this.ddbIntRunTo.Visible; }
            set { this.ddbIntRunTo.Visible = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double Rate
        {
            get { return this._selectedRate; }
            set { this._selectedRate = value; this.cmbRates.SelectedValue = this._selectedRate; }
        }
        /// <summary>
        /// Read-only; parses the rate override text and gives 0 for text that does not parse.
        /// </summary>
        public double RateOver
        {
            get { return StringToDouble(ntbRateOverAmt.Text); }
        }
        #endregion

        #region Local Methods
        /// <summary>
        /// Central change marker called by every edit handler; the TextChanged handlers rely on
        /// this _loading check instead of their own. Outside loading it blanks any shown result and
        /// enables save and cancel on the selector.
        /// </summary>
        private void SaveEnable()
        {
            // if still in the control-loading process, drop out
            if (_loading) return;
            // ok to save and back out
            ClearResults();
            _accrPenSel.SaveEnabled = true;
            _accrPenSel.CancelEnabled = true;
        }

        /// <summary>
        /// Puts all five date boxes back to zero with a pre-edit value of DateTime.MinValue; the
        /// Tag values captured on Enter are left untouched.
        /// </summary>
        public void InitDateControls()
        {
            ddbReturnDue.DmiDateTimePreEdit = DateTime.MinValue;
            ddbReturnDue.IntDateYYYYMMDD = 0;
            ddbExtReturnDue.DmiDateTimePreEdit = DateTime.MinValue;
            ddbExtReturnDue.IntDateYYYYMMDD = 0;
            ddbPenAssDate.DmiDateTimePreEdit = DateTime.MinValue;
            ddbPenAssDate.IntDateYYYYMMDD = 0;
            ddbOverrideDate.DmiDateTimePreEdit = DateTime.MinValue;
            ddbOverrideDate.IntDateYYYYMMDD = 0;
            ddbIntRunTo.DmiDateTimePreEdit = DateTime.MinValue;
            ddbIntRunTo.IntDateYYYYMMDD = 0;
        }
        /// <summary>
        /// Parses with the current culture and allows grouping separators, a sign or surrounding
        /// parentheses, so with comma grouping "(1,234.50)" gives -1234.5. Empty or malformed text
        /// yields 0 instead of an exception.
        /// </summary>
        private double StringToDouble(string numberString)
        {
            try
            {
                return Double.Parse(numberString, System.Globalization.NumberStyles.Number | System.Globalization.NumberStyles.AllowParentheses, System.Globalization.CultureInfo.CurrentCulture);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Uses the current culture's separators. The second format section shows negatives in
        /// parentheses without a minus sign, so -1234.5 becomes "(1,234.50)", which StringToDouble
        /// reads back as the same value.
        /// </summary>
        private string DoubleToString(double numberDouble)
        {
            return numberDouble.ToString("#,#.00;(#,#.00)");
        }
        /// <summary>
        /// Raised by the date box after a date is checked. A Message other than "OK" carries the
        /// error text, which is shown before focus is returned to the box.
        /// </summary>
        private void ddbReturnDue_DmiInvalidDate(Object sender, IxdaRix.DMIDateBox.DmiInvalidDateArgs e)
        {
            if (e.Message != "OK")
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, "Return Due Date Error: " + e.Message, "Invalid Date", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                ddbReturnDue.Focus();
            }
            else
            {
                // Tag holds the value captured on Enter, so this branch runs only when the date
                // changed while the box had focus, or when Tag is still null because the box was
                // never entered.
                if ((ddbReturnDue.Tag == null) || ((int)ddbReturnDue.Tag != ddbReturnDue.IntDateYYYYMMDD))
                {
                    // Most visibility rules depend on the return due date, so the layout is
                    // rebuilt first and the two override checkboxes are reapplied after it.
                    // DisplayObject shows the override amount fields of a visible section even
                    // when their checkbox is clear. The penalty object is then revalidated before
                    // save is enabled.
                    this.DisplayObject();
                    this.SetTaxOverride(this.chkTaxOver.Checked);
                    this.SetTotalTaxOverride(this.chkTotTaxOverride.Checked);
                    _accrPenSel._arp.Valid();
                    this.SaveEnable();
                }
            }
        }
        /// <summary>
        /// Same pattern as the return due handler, but a change here only marks the detail as
        /// changed, because no visibility rule reads this date.
        /// </summary>
        private void ddbExtReturnDue_DmiInvalidDate(object sender, IxdaRix.DMIDateBox.DmiInvalidDateArgs e)
        {
            if (e.Message != "OK")
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, "Extended Return Due Date Error: " + e.Message, "Invalid Date", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                ddbExtReturnDue.Focus();
                return;
            }
            if ((ddbExtReturnDue.Tag == null) || ((int)ddbExtReturnDue.Tag != ddbExtReturnDue.IntDateYYYYMMDD))
            {
                this.SaveEnable();
            }
        }
        /// <summary>
        /// The error path matches the other date handlers; only the change path does extra work,
        /// and only for penalty 103002.
        /// </summary>
        private void ddbPenAssDate_DmiInvalidDate(object sender, IxdaRix.DMIDateBox.DmiInvalidDateArgs e)
        {
            if (e.Message != "OK")
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, "Assessment Date Error: " + e.Message, "Invalid Date", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                ddbPenAssDate.Focus();
                return;
            }
            if ((ddbPenAssDate.Tag == null) || ((int)ddbPenAssDate.Tag != ddbPenAssDate.IntDateYYYYMMDD))
            {
                // specific processing only required if this is the 1693(a) [1986+] penalty
                if (this._penNo == 103002)
                {
                    // if the return due date is between JAN 01, 1983 and DEC 31. 1986
                    // set the default rate to the new penalty rate
                    if (DataUtil.Between<System.DateTime>(this.ddbReturnDue.DateTime, new System.DateTime(1983, 1, 1), new System.DateTime(1986, 12, 31)))
                    {
                        // The selector's penalty object supplies the default rate. Only the field
                        // is assigned here; the combo's selection is not changed.
                        this._selectedRate = _accrPenSel._arp.SetDefaultRate();
                    }
                }
                // only screens with date-dependant visibilty need refreshing
                if (this._penNo == 103002)
                {
                    // The 103002 branch is the only one in DisplayObject that reads the assessment
                    // date, which can switch on the extended due date, so only this penalty is
                    // redrawn. The override checkboxes are reapplied afterwards for the same
                    // reason as in the return due handler.
                    this.DisplayObject();
                    this.SetTaxOverride(this.chkTaxOver.Checked);
                    this.SetTotalTaxOverride(this.chkTotTaxOverride.Checked);
                }
                this.SaveEnable();
            }
        }
        /// <summary>
        /// A real change of the override date only marks the detail as changed.
        /// </summary>
        private void ddbOverrideDate_DmiInvalidDate(object sender, IxdaRix.DMIDateBox.DmiInvalidDateArgs e)
        {
            if (e.Message != "OK")
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, "Override Date Error: " + e.Message, "Invalid Date", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                ddbOverrideDate.Focus();
                return;
            }
            if ((ddbOverrideDate.Tag == null) || ((int)ddbOverrideDate.Tag != ddbOverrideDate.IntDateYYYYMMDD))
            {
                this.SaveEnable();
            }
        }
        /// <summary>
        /// Same as the override date handler: an error message on failure, and the change marker on
        /// a real change.
        /// </summary>
        private void ddbIntRunTo_DmiInvalidDate(object sender, IxdaRix.DMIDateBox.DmiInvalidDateArgs e)
        {
            if (e.Message != "OK")
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, "Interest Run To Date Error: " + e.Message, "Invalid Date", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                ddbIntRunTo.Focus();
                return;
            }
            if ((ddbIntRunTo.Tag == null) || ((int)ddbIntRunTo.Tag != ddbIntRunTo.IntDateYYYYMMDD))
            {
                this.SaveEnable();
            }
        }
        #endregion

        #region Button Interface
        /// <summary>
        /// Each '...' button raises addTxn with its own PenTranType and leaves all transaction work
        /// to the owner.
        /// </summary>
        private void btnIntComp_Click(System.Object sender, System.EventArgs e)
        {
            // trigger a new interest component transaction from the parent when this is clicked
            this.addTxn(PenTranType.fraudIntComp);
        }
        private void btnTaxSubPen_Click(System.Object sender, System.EventArgs e)
        {
            // trigger a new tax adjustment transaction from the parent when this is clicked
            this.addTxn(PenTranType.fraudTaxAdj);
        }
        private void btnTotTax_Click(System.Object sender, System.EventArgs e)
        {
            // trigger a new total tax transaction from the parent when this is clicked
            this.addTxn(PenTranType.fraudTotalTax);
        }
        private void btnExistingPen_Click(System.Object sender, System.EventArgs e)
        {
            // trigger a new existing penalty transaction from the parent when this is clicked
            this.addTxn(PenTranType.fraudExist);
        }
        /// <summary>
        /// Runs whenever the selection changes, including when the Rate setter selects an entry.
        /// </summary>
        private void cmbRates_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            // if still loading, no further calculation is required
            if (_loading) return;
            // the rate has changed, so update the data with this rate
            _selectedRate = (double)this.cmbRates.SelectedValue;
            // The field is updated before UpdatePenalty is called, so any read of Rate during that
            // call sees the new value; the detail is marked as changed afterwards.
            _accrPenSel._arp.UpdatePenalty();
            this.SaveEnable();
        }
        #endregion

        #region Display Back- End Logic
        /// <summary>
        /// Sets the visibility of five groups of controls from _penNo and the return due date: the
        /// assessment date, the extended due date, the tax subject to penalty and override section,
        /// the total tax section and the interest computation fields. Each branch sets every group.
        /// The date literals are parsed with InvariantCulture, which reads slashed forms month
        /// first, so the cutoffs mean the same under any machine locale.
        /// </summary>
        public void DisplayObject()
        {
            // ok, set what type of objects display
            System.DateTime rtn = this.ddbReturnDue.DateTime;
            // Only the 103002 branch uses the assessment date.
            System.DateTime asd = this.ddbPenAssDate.DateTime;

            // In this branch and in those for 103001 and 103004, the assessment date and the
            // extended due date share one cutoff tested with <= and >, so exactly one of the two
            // is shown.
            if (this._penNo == 102001)
            {
                // if the return due date is greater than DEC 31, 1988, set the assessment date control to invisible
                bool visible = (rtn <= DateTime.Parse("31-Dec-1988", System.Globalization.CultureInfo.InvariantCulture));
                this.lblPenAssessDate.Visible = visible;
                this.ddbPenAssDate.Visible = visible;
                // if the return due date is greater than DEC 31. 1988, set the extended date control visible
                visible = (rtn > DateTime.Parse("31-Dec-1988", System.Globalization.CultureInfo.InvariantCulture));
                this.lblExtendDueDate.Visible = visible;
                this.ddbExtReturnDue.Visible = visible;
                // tax override
                // if the return due date is greater than DEC 31, 1982 show the tax subject to penalty section
                visible = (rtn > DateTime.Parse("31-Dec-1982", System.Globalization.CultureInfo.InvariantCulture));
                // Under 102001 the tax section needs a return due date after its cutoff and the
                // total tax section one before a later cutoff, so at least one of them always
                // shows, and both show between the two.
                this.lblTaxSubToPen.Visible = visible;
                this.ntbTaxSubToPen.Visible = visible;
                this.btnTaxSubPen.Visible = visible;
                this.chkTaxOver.Visible = visible;
                this.lblOverRideDate.Visible = visible;
                this.ddbOverrideDate.Visible = visible;
                this.lblTaxOvrRide.Visible = visible;
                this.ntbTaxOverrideAmt.Visible = visible;
                // total tax override
                // if the return due date is less than Jan 1, 1987 make visible.
                visible = (rtn < DateTime.Parse("1-Jan-1987", System.Globalization.CultureInfo.InvariantCulture));
                this.lblTotalTax.Visible = visible;
                this.ntbTotalTax.Visible = visible;
                this.btnTotTax.Visible = visible;
                this.chkTotTaxOverride.Visible = visible;
                this.lblTotalTaxOvrRide.Visible = visible;
                this.ntbTotTaxOverrideAmt.Visible = visible;
                // interest computation
                // if the return due date is between September 4, 1982 and December 31, 1988 set up interest computation
                // otherwise make invisible
                visible = DataUtil.Between<System.DateTime>(rtn, DateTime.Parse("9/4/1982", System.Globalization.CultureInfo.InvariantCulture), DateTime.Parse("31-Dec-1988", System.Globalization.CultureInfo.InvariantCulture));
                this.lblIntCompTxnCnt.Visible = visible;
                this.txtintCompRecCnt.Visible = visible;
                this.btnIntComp.Visible = visible;
                this.lblIntCompDate.Visible = visible;
                this.ddbIntRunTo.Visible = visible;
                // Every branch returns at its end, so a penalty number that matches none falls out
                // of the method without changing any visibility.
                return;
            }
            else if (this._penNo == 103001)
            {
                // if the return due date is greater than DEC 31. 1988, set the assessment date control to invisible
                bool visible = (rtn <= DateTime.Parse("12/31/1988", System.Globalization.CultureInfo.InvariantCulture));
                this.lblPenAssessDate.Visible = visible;
                this.ddbPenAssDate.Visible = visible;
                // if the return due date is greater than DEC 31. 1988, set the extended date control visible
                visible = (rtn > DateTime.Parse("12/31/1988", System.Globalization.CultureInfo.InvariantCulture));
                this.lblExtendDueDate.Visible = visible;
                this.ddbExtReturnDue.Visible = visible;
                // tax override
                // we always show the tax override 'section'
                visible = true;
                this.lblTaxSubToPen.Visible = visible;
                this.ntbTaxSubToPen.Visible = visible;
                this.btnTaxSubPen.Visible = visible;
                this.chkTaxOver.Visible = visible;
                this.lblOverRideDate.Visible = visible;
                this.ddbOverrideDate.Visible = visible;
                this.lblTaxOvrRide.Visible = visible;
                this.ntbTaxOverrideAmt.Visible = visible;
                // total tax override
                // always hide the total tax section
                visible = false;
                // Unlike 102001, this penalty never shows the total tax section and always shows
                // the tax section.
                this.lblTotalTax.Visible = visible;
                this.ntbTotalTax.Visible = visible;
                this.btnTotTax.Visible = visible;
                this.chkTotTaxOverride.Visible = visible;
                this.lblTotalTaxOvrRide.Visible = visible;
                this.ntbTotTaxOverrideAmt.Visible = visible;
                // interest computation, if return due date is between Jan 1, 1981 and Dec 31, 1988 show the interest componant and such
                visible = DataUtil.Between<System.DateTime>(rtn, DateTime.Parse("1/1/1981", System.Globalization.CultureInfo.InvariantCulture), DateTime.Parse("12/31/1988", System.Globalization.CultureInfo.InvariantCulture));
                this.lblIntCompTxnCnt.Visible = visible;
                this.txtintCompRecCnt.Visible = visible;
                this.btnIntComp.Visible = visible;
                this.lblIntCompDate.Visible = visible;
                this.ddbIntRunTo.Visible = visible;
                return;
            }
            else if (this._penNo == 103002)
            {
                // if the return due date is greater than DEC 31, 1986, set the assessment date control to invisible
                bool visible = (rtn <= DateTime.Parse("12/31/1986", System.Globalization.CultureInfo.InvariantCulture));
                this.lblPenAssessDate.Visible = visible;
                this.ddbPenAssDate.Visible = visible;
                // if the return due date is on or after JAN 1, 1987 or the assessment date is on or after JUL 19, 1984, show the extended date control
                visible = (rtn >= DateTime.Parse("1/1/1987", System.Globalization.CultureInfo.InvariantCulture) || (asd >= DateTime.Parse("7/19/1984", System.Globalization.CultureInfo.InvariantCulture)));
                this.lblExtendDueDate.Visible = visible;
                this.ddbExtReturnDue.Visible = visible;
                // We always show the tax override 'section'
                visible = true;
                this.lblTaxSubToPen.Visible = visible;
                this.ntbTaxSubToPen.Visible = visible;
                this.btnTaxSubPen.Visible = visible;
                this.chkTaxOver.Visible = visible;
                this.lblOverRideDate.Visible = visible;
                this.ddbOverrideDate.Visible = visible;
                this.lblTaxOvrRide.Visible = visible;
                this.ntbTaxOverrideAmt.Visible = visible;
                // total tax override, always hide the total tax section
                visible = false;
                this.lblTotalTax.Visible = visible;
                this.ntbTotalTax.Visible = visible;
                this.btnTotTax.Visible = visible;
                this.chkTotTaxOverride.Visible = visible;
                this.lblTotalTaxOvrRide.Visible = visible;
                this.ntbTotTaxOverrideAmt.Visible = visible;
                // interest computation, always hidden
                visible = false;
                this.lblIntCompTxnCnt.Visible = visible;
                this.txtintCompRecCnt.Visible = visible;
                this.btnIntComp.Visible = visible;
                this.lblIntCompDate.Visible = visible;
                this.ddbIntRunTo.Visible = visible;
                return;
            }
            else if (this._penNo == 103003)
            {
                // penalty code 103 003 does not show the 'assessment date'
                bool visible = false;
                // Penalties 103003 and 103005 do not look at any date: their layout is the same
                // whatever the return due date is.
                this.lblPenAssessDate.Visible = visible;
                this.ddbPenAssDate.Visible = visible;
                // penalty code 103 003 always shows the extended return due
                visible = true;
                this.lblExtendDueDate.Visible = visible;
                this.ddbExtReturnDue.Visible = visible;
                // tax override
                visible = true;
                this.lblTaxSubToPen.Visible = visible; this.ntbTaxSubToPen.Visible = visible; this.btnTaxSubPen.Visible = visible;
                this.chkTaxOver.Visible = visible; this.lblOverRideDate.Visible = visible; this.ddbOverrideDate.Visible = visible;
                this.lblTaxOvrRide.Visible = visible; this.ntbTaxOverrideAmt.Visible = visible;
                // total tax override
                visible = false;
                this.lblTotalTax.Visible = visible; this.ntbTotalTax.Visible = visible; this.btnTotTax.Visible = visible;
                this.chkTotTaxOverride.Visible = visible; this.lblTotalTaxOvrRide.Visible = visible; this.ntbTotTaxOverrideAmt.Visible = visible;
                // interest computation
                // calculation 103 003 does not show the interest componant or interest run to date controls
                visible = false;
                this.lblIntCompTxnCnt.Visible = visible; this.txtintCompRecCnt.Visible = visible; this.btnIntComp.Visible = visible;
                this.lblIntCompDate.Visible = visible; this.ddbIntRunTo.Visible = visible;
                return;
            }
            else if (this._penNo == 103004)
            {
                // if return due date is greater than Dec 31, 1989 hide assessment date
                bool visible = rtn <= DateTime.Parse("12/31/1989", System.Globalization.CultureInfo.InvariantCulture);
                this.lblPenAssessDate.Visible = visible;
                this.ddbPenAssDate.Visible = visible;
                // if return due date is greater than Dec 31, 1989 show extended return date
                visible = (rtn > DateTime.Parse("12/31/1989", System.Globalization.CultureInfo.InvariantCulture));
                this.lblExtendDueDate.Visible = visible;
                this.ddbExtReturnDue.Visible = visible;
                // tax override, alway shown
                visible = true;
                this.lblTaxSubToPen.Visible = visible; this.ntbTaxSubToPen.Visible = visible; this.btnTaxSubPen.Visible = visible;
                this.chkTaxOver.Visible = visible; this.lblOverRideDate.Visible = visible; this.ddbOverrideDate.Visible = visible;
                this.lblTaxOvrRide.Visible = visible; this.ntbTaxOverrideAmt.Visible = visible;
                // total tax override, never show penalty 103004
                visible = false;
                this.lblTotalTax.Visible = visible; this.ntbTotalTax.Visible = visible; this.btnTotTax.Visible = visible;
                this.chkTotTaxOverride.Visible = visible; this.lblTotalTaxOvrRide.Visible = visible; this.ntbTotTaxOverrideAmt.Visible = visible;
                // interest computation never show 103004
                visible = false;
                this.lblIntCompTxnCnt.Visible = visible; this.txtintCompRecCnt.Visible = visible; this.btnIntComp.Visible = visible;
                this.lblIntCompDate.Visible = visible; this.ddbIntRunTo.Visible = visible;
                return;
            }
            else if (this._penNo == 103005)
            {
                // assessment date, never show penalty 103 005
                bool visible = false;
                this.lblPenAssessDate.Visible = visible;
                this.ddbPenAssDate.Visible = visible;
                // extended return due date, always shown
                visible = true;
                this.lblExtendDueDate.Visible = visible;
                this.ddbExtReturnDue.Visible = visible;
                // tax override, always shown
                visible = true;
                this.lblTaxSubToPen.Visible = visible; this.ntbTaxSubToPen.Visible = visible; this.btnTaxSubPen.Visible = visible;
                this.chkTaxOver.Visible = visible; this.lblOverRideDate.Visible = visible; this.ddbOverrideDate.Visible = visible;
                this.lblTaxOvrRide.Visible = visible; this.ntbTaxOverrideAmt.Visible = visible;
                // total tax override, never show penalty 103005
                visible = false;
                this.lblTotalTax.Visible = visible; this.ntbTotalTax.Visible = visible; this.btnTotTax.Visible = visible;
                this.chkTotTaxOverride.Visible = visible; this.lblTotalTaxOvrRide.Visible = visible; this.ntbTotTaxOverrideAmt.Visible = visible;
                // interest computation never show 103005
                visible = false;
                this.lblIntCompTxnCnt.Visible = visible; this.txtintCompRecCnt.Visible = visible; this.btnIntComp.Visible = visible;
                this.lblIntCompDate.Visible = visible; this.ddbIntRunTo.Visible = visible;
                return;
            }
        }
        /// <summary>
        /// Swaps the rate combo for the numeric override box. Both sit at the same position, so
        /// exactly one of them is visible. The swap runs even while loading, so a loaded override
        /// displays correctly; only the change marker is skipped.
        /// </summary>
        public void chkPenRateOverride_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.chkPenRateOverride.Checked)
            {
                this.cmbRates.Visible = false;
                this.ntbRateOverAmt.Visible = true;
                this.lblPenaltyRate.Text = "Penalty Rate Override";
            }
            else
            {
                this.cmbRates.Visible = true;
                this.ntbRateOverAmt.Visible = false;
                this.lblPenaltyRate.Text = "Penalty Rate";
            }
            // if still loading, drop out
            if (_loading) return;
            this.SaveEnable();
        }
        /// <summary>
        /// Visibility follows the checkbox even during loading; only SaveEnable is skipped then.
        /// </summary>
        public void chkTaxOver_CheckedChanged(object sender, EventArgs e)
        {
            // ok, show/hide the required controls
            this.SetTaxOverride(this.chkTaxOver.Checked);
            // if still loading, drop out
            if (_loading) return;
            this.SaveEnable();
        }
        /// <summary>
        /// Shows or hides the tax override amount and date for the current penalty. While the
        /// override is on, it disables the button that asks the owner for a tax adjustment
        /// transaction. Called by the checkbox handler and again after DisplayObject, whose
        /// section-wide settings it refines.
        /// </summary>
        private void SetTaxOverride(bool IsOn)
        {
            // ok, show the required controls
            if (IsOn)
            {
                // The override date stays hidden for penalty numbers in the 103002 to 103005
                // range, and for 102001 and 103001 once the return due date passes that penalty's
                // cutoff. Otherwise it is shown; for example, 103001 with an earlier return due
                // date shows it.
                if (DataUtil.Between<int>(_penNo, 103002, 103005) ||
                    (_penNo == 102001 && ((System.DateTime)this.ddbReturnDue.DateTime) > DateTime.Parse("12/31/1986", System.Globalization.CultureInfo.InvariantCulture)) ||
                    (_penNo == 103001 && ((System.DateTime)this.ddbReturnDue.DateTime) > DateTime.Parse("12/31/1989", System.Globalization.CultureInfo.InvariantCulture)))
                {
                    this.lblOverRideDate.Visible = false;
                    this.ddbOverrideDate.Visible = false;
                }
                else
                {
                    this.lblOverRideDate.Visible = true;
                    this.ddbOverrideDate.Visible = true;
                }
                // disable the 'tax sujbect to penalty' button
                this.btnTaxSubPen.Enabled = false;
                this.ntbTaxOverrideAmt.Visible = true;
                this.lblTaxOvrRide.Visible = true;
            }
            else
            {
                // hide the override controls
                this.lblOverRideDate.Visible = false;
                this.ddbOverrideDate.Visible = false;
                this.ntbTaxOverrideAmt.Visible = false;
                this.lblTaxOvrRide.Visible = false;
                this.btnTaxSubPen.Enabled = true;
                // Turning the override off zeroes the amount, so unchecking discards any typed
                // override value.
                this.ntbTaxOverrideAmt.doubleValue = 0;
            }
        }
        /// <summary>
        /// As with the tax override, visibility follows the checkbox during loading and only
        /// SaveEnable is skipped.
        /// </summary>
        public void chkTotTaxOverride_CheckedChanged(object sender, EventArgs e)
        {
            // ok, show/hide the required controls
            this.SetTotalTaxOverride(this.chkTotTaxOverride.Checked);
            // if still loading, drop out
            if (_loading) return;
            this.SaveEnable();
        }
        /// <summary>
        /// Total tax counterpart of SetTaxOverride, with no date to manage. Clearing it zeroes the
        /// override amount and re-enables the total tax button.
        /// </summary>
        private void SetTotalTaxOverride(bool IsOn)
        {
            // ok, show the required controls
            if (IsOn)
            {
                this.ntbTotTaxOverrideAmt.Visible = true;
                this.lblTotalTaxOvrRide.Visible = true;
                // disable the 'total tax' button
                this.btnTotTax.Enabled = false;
            }
            else
            {
                // hide the override controls
                this.ntbTotTaxOverrideAmt.Visible = false;
                this.lblTotalTaxOvrRide.Visible = false;
                this.btnTotTax.Enabled = true;
                this.ntbTotTaxOverrideAmt.doubleValue = 0;
            }
        }
        /// <summary>
        /// Forces an immediate repaint of each label and input and of the detail panel through
        /// Control.Refresh; the controls in the process panel at the bottom are not included.
        /// </summary>
        public void UpdateControls()
        {
            // refresh the controls
            this.lblheading.Refresh();
            this.lblExtendDueDate.Refresh();
            this.lblTaxSubToPen.Refresh();
            this.lblExistingPen.Refresh();
            this.lblIntCompTxnCnt.Refresh();
            this.lblIntCompDate.Refresh();
            this.lblPenaltyRate.Refresh();
            this.lblPenAssessDate.Refresh();
            this.lblTaxOvrRide.Refresh();
            this.lblTotalTaxOvrRide.Refresh();
            this.lblOverRideDate.Refresh();
            this.lblTotalTax.Refresh();
            this.lblReturnDue.Refresh();
            this.ddbPenAssDate.Refresh();
            this.ddbExtReturnDue.Refresh();
            this.ddbReturnDue.Refresh();
            this.ntbTotTaxOverrideAmt.Refresh();
            this.ntbTaxOverrideAmt.Refresh();
            this.ntbExistingPenalty.Refresh();
            this.ntbTotalTax.Refresh();
            this.ntbTaxSubToPen.Refresh();
            this.ddbIntRunTo.Refresh();
            this.ddbOverrideDate.Refresh();
            this.chkTotTaxOverride.Refresh();
            this.chkTaxOver.Refresh();
            this.cmbRates.Refresh();
            this.btnTaxSubPen.Refresh();
            this.chkPenRateOverride.Refresh();
            this.txtintCompRecCnt.Refresh();
            this.btnIntComp.Refresh();
            this.btnExistingPen.Refresh();
            this.btnTotTax.Refresh();
            this.ntbRateOverAmt.Refresh();
            this.pnlDetailDisplay.Refresh();
        }
        /// <summary>
        /// The read-only amount and count boxes change only through their property setters. Setting
        /// one outside loading therefore counts as an edit and clears any shown result.
        /// </summary>
        private void ntbTaxSubToPen_TextChanged(object sender, System.EventArgs e)
        {
            this.SaveEnable();
        }
        private void ntbTotalTax_TextChanged(object sender, System.EventArgs e)
        {
            this.SaveEnable();
        }
        private void ntbExistingPenalty_TextChanged(object sender, System.EventArgs e)
        {
            this.SaveEnable();
        }
        private void txtintCompRecCnt_TextChanged(object sender, System.EventArgs e)
        {
            this.SaveEnable();
        }
        /// <summary>
        /// The editable boxes mark the detail as changed on every text change, subject to the
        /// _loading check inside SaveEnable.
        /// </summary>
        private void ntbRateOverAmt_TextChanged(object sender, System.EventArgs e)
        {
            this.SaveEnable();
        }
        private void ntbTaxOverrideAmt_TextChanged(object sender, System.EventArgs e)
        {
            this.SaveEnable();
        }
        private void ntbTotTaxOverrideAmt_TextChanged(object sender, System.EventArgs e)
        {
            this.SaveEnable();
        }
        #endregion

        #region Report Back-End
        /// <summary>
        /// Hands the calculation to the owner through process(false), then turns the button text
        /// black. ClearResults turns it red again when an input changes, so red means the shown
        /// result no longer matches the inputs.
        /// </summary>
        private void btnProcess_Click(System.Object sender, System.EventArgs e)
        {
            this.process(false);
            this.btnProcess.ForeColor = Color.Black;
        }
        /// <summary>
        /// Resets the result box to a dash line, disables reports on the options control and clears
        /// Processed. It is called from SaveEnable on every user change and is public so the owner
        /// can reset as well.
        /// </summary>
        public void ClearResults()
        {
            this.txtResult.Text = "--------------------";
            this.txtResult.ForeColor = System.Drawing.Color.Black;
            this._modOpt.ReportsEnabled = false;
            this.Processed = false;
            this.btnProcess.ForeColor = Color.Red;
        }
        /// <summary>
        /// Writes a signed amount into the TextBox passed as an object; any other control type
        /// makes the cast throw. The magnitude is formatted with grouping and two decimals and is
        /// never shorter than 0.00. Negatives are wrapped in parentheses and shown red: -1234.5
        /// gives (1,234.50) in red, and 1234.5 gives 1,234.50 in black.
        /// </summary>
        public void FormatAmountsInTextBox(object oTextBox, double value)
        {
            TextBox textBox = (TextBox)oTextBox;
            double magnitude = Math.Abs(value);
            String magnitudeString = magnitude.ToString("#,###,###,##0.00");
            if (value < 0)
            {
                textBox.Text = "(" + magnitudeString + ")";
            }
            else
            {
                textBox.Text = magnitudeString;
            }
            textBox.ForeColor = value < 0 ? Color.Red : Color.Black;

            // The last three characters always exist because the format yields at least 0.00. Any
            // amount whose cents are zero is shown black even when negative, so -5 gives (5.00) in
            // black, as does -0.004, which rounds to (0.00).
            if (magnitudeString.Substring(magnitudeString.Length - 3) == ".00")
            {
                textBox.ForeColor = Color.Black;
            }
        }
        #endregion

        /// <summary>
        /// Each Enter handler stores the current YYYYMMDD value in Tag as a boxed int. The matching
        /// DmiInvalidDate handler compares against it to tell a real change apart from the user
        /// just passing through the box.
        /// </summary>
        private void ddbReturnDue_Enter(object sender, System.EventArgs e)
        {
            ddbReturnDue.Tag = ddbReturnDue.IntDateYYYYMMDD;
        }

        private void ddbExtReturnDue_Enter(System.Object sender, System.EventArgs e)
        {
            ddbExtReturnDue.Tag = ddbExtReturnDue.IntDateYYYYMMDD;
        }

        private void ddbPenAssDate_Enter(System.Object sender, System.EventArgs e)
        {
            ddbPenAssDate.Tag = ddbPenAssDate.IntDateYYYYMMDD;
        }

        private void ddbOverrideDate_Enter(System.Object sender, System.EventArgs e)
        {
            ddbOverrideDate.Tag = ddbOverrideDate.IntDateYYYYMMDD;
        }

        private void ddbIntRunTo_Enter(System.Object sender, System.EventArgs e)
        {
            ddbIntRunTo.Tag = ddbIntRunTo.IntDateYYYYMMDD;
        }

        /// <summary>
        /// Disposes the designer components when disposing explicitly, then lets the base class
        /// dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree: a heading and the initially hidden detail panel inside a
        /// fill-docked edit panel, plus a bottom-docked process panel holding the Process button
        /// and the result box. Each TextChanged handler is attached after the initial 0.00 text is
        /// set, so construction does not reach SaveEnable. The constructor then overrides some of
        /// these settings.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlPenEdit = new System.Windows.Forms.Panel();
            this.pnlDetailDisplay = new System.Windows.Forms.Panel();
            this.lblReturnDue = new System.Windows.Forms.Label();
            this.ntbRateOverAmt = new IxdaRix.NumericTextBox();
            this.lblTotalTax = new System.Windows.Forms.Label();
            this.btnExistingPen = new System.Windows.Forms.Button();
            this.lblOverRideDate = new System.Windows.Forms.Label();
            this.btnIntComp = new System.Windows.Forms.Button();
            this.lblTotalTaxOvrRide = new System.Windows.Forms.Label();
            this.btnTotTax = new System.Windows.Forms.Button();
            this.lblTaxOvrRide = new System.Windows.Forms.Label();
            this.txtintCompRecCnt = new System.Windows.Forms.TextBox();
            this.lblPenAssessDate = new System.Windows.Forms.Label();
            this.btnTaxSubPen = new System.Windows.Forms.Button();
            this.lblPenaltyRate = new System.Windows.Forms.Label();
            this.chkPenRateOverride = new System.Windows.Forms.CheckBox();
            this.lblIntCompDate = new System.Windows.Forms.Label();
            this.chkTotTaxOverride = new System.Windows.Forms.CheckBox();
            this.lblIntCompTxnCnt = new System.Windows.Forms.Label();
            this.chkTaxOver = new System.Windows.Forms.CheckBox();
            this.lblExistingPen = new System.Windows.Forms.Label();
            this.cmbRates = new System.Windows.Forms.ComboBox();
            this.lblTaxSubToPen = new System.Windows.Forms.Label();
            this.ntbTotTaxOverrideAmt = new IxdaRix.NumericTextBox();
            this.lblExtendDueDate = new System.Windows.Forms.Label();
            this.ntbTaxOverrideAmt = new IxdaRix.NumericTextBox();
            this.ddbReturnDue = new IxdaRix.DMIDateBox();
            this.ntbExistingPenalty = new IxdaRix.NumericTextBox();
            this.ddbExtReturnDue = new IxdaRix.DMIDateBox();
            this.ntbTotalTax = new IxdaRix.NumericTextBox();
            this.ddbPenAssDate = new IxdaRix.DMIDateBox();
            this.ntbTaxSubToPen = new IxdaRix.NumericTextBox();
            this.ddbOverrideDate = new IxdaRix.DMIDateBox();
            this.ddbIntRunTo = new IxdaRix.DMIDateBox();
            this.lblheading = new System.Windows.Forms.Label();
            this.pnlProcess = new System.Windows.Forms.Panel();
            this.lblResults = new System.Windows.Forms.Label();
            this.txtResult = new System.Windows.Forms.TextBox();
            this.btnProcess = new System.Windows.Forms.Button();
            this.pnlPenEdit.SuspendLayout();
            this.pnlDetailDisplay.SuspendLayout();
            this.pnlProcess.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlPenEdit
            // 
            this.pnlPenEdit.Controls.Add(this.pnlDetailDisplay);
            this.pnlPenEdit.Controls.Add(this.lblheading);
            this.pnlPenEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPenEdit.Location = new System.Drawing.Point(0, 0);
            this.pnlPenEdit.Name = "pnlPenEdit";
            this.pnlPenEdit.Size = new System.Drawing.Size(879, 252);
            this.pnlPenEdit.TabIndex = 0;
            // 
            // pnlDetailDisplay
            // 
            this.pnlDetailDisplay.Controls.Add(this.lblReturnDue);
            this.pnlDetailDisplay.Controls.Add(this.ntbRateOverAmt);
            this.pnlDetailDisplay.Controls.Add(this.lblTotalTax);
            this.pnlDetailDisplay.Controls.Add(this.btnExistingPen);
            this.pnlDetailDisplay.Controls.Add(this.lblOverRideDate);
            this.pnlDetailDisplay.Controls.Add(this.btnIntComp);
            this.pnlDetailDisplay.Controls.Add(this.lblTotalTaxOvrRide);
            this.pnlDetailDisplay.Controls.Add(this.btnTotTax);
            this.pnlDetailDisplay.Controls.Add(this.lblTaxOvrRide);
            this.pnlDetailDisplay.Controls.Add(this.txtintCompRecCnt);
            this.pnlDetailDisplay.Controls.Add(this.lblPenAssessDate);
            this.pnlDetailDisplay.Controls.Add(this.btnTaxSubPen);
            this.pnlDetailDisplay.Controls.Add(this.lblPenaltyRate);
            this.pnlDetailDisplay.Controls.Add(this.chkPenRateOverride);
            this.pnlDetailDisplay.Controls.Add(this.lblIntCompDate);
            this.pnlDetailDisplay.Controls.Add(this.chkTotTaxOverride);
            this.pnlDetailDisplay.Controls.Add(this.lblIntCompTxnCnt);
            this.pnlDetailDisplay.Controls.Add(this.chkTaxOver);
            this.pnlDetailDisplay.Controls.Add(this.lblExistingPen);
            this.pnlDetailDisplay.Controls.Add(this.cmbRates);
            this.pnlDetailDisplay.Controls.Add(this.lblTaxSubToPen);
            this.pnlDetailDisplay.Controls.Add(this.ntbTotTaxOverrideAmt);
            this.pnlDetailDisplay.Controls.Add(this.lblExtendDueDate);
            this.pnlDetailDisplay.Controls.Add(this.ntbTaxOverrideAmt);
            this.pnlDetailDisplay.Controls.Add(this.ddbReturnDue);
            this.pnlDetailDisplay.Controls.Add(this.ntbExistingPenalty);
            this.pnlDetailDisplay.Controls.Add(this.ddbExtReturnDue);
            this.pnlDetailDisplay.Controls.Add(this.ntbTotalTax);
            this.pnlDetailDisplay.Controls.Add(this.ddbPenAssDate);
            this.pnlDetailDisplay.Controls.Add(this.ntbTaxSubToPen);
            this.pnlDetailDisplay.Controls.Add(this.ddbOverrideDate);
            this.pnlDetailDisplay.Controls.Add(this.ddbIntRunTo);
            this.pnlDetailDisplay.Location = new System.Drawing.Point(16, 25);
            this.pnlDetailDisplay.Name = "pnlDetailDisplay";
            this.pnlDetailDisplay.Size = new System.Drawing.Size(751, 221);
            this.pnlDetailDisplay.TabIndex = 34;
            this.pnlDetailDisplay.Visible = false;
            // 
            // lblReturnDue
            // 
            this.lblReturnDue.AutoSize = true;
            this.lblReturnDue.Location = new System.Drawing.Point(18, 13);
            this.lblReturnDue.Name = "lblReturnDue";
            this.lblReturnDue.Size = new System.Drawing.Size(88, 13);
            this.lblReturnDue.TabIndex = 1;
            this.lblReturnDue.Text = "Return Due Date";
            // 
            // ntbRateOverAmt
            // 
            this.ntbRateOverAmt.AllowNegitiveValues = true;
            this.ntbRateOverAmt.Currency = false;
            this.ntbRateOverAmt.CurrencySymbol = "";
            this.ntbRateOverAmt.DecimalPlaces = 2;
            this.ntbRateOverAmt.doubleValue = 0;
            this.ntbRateOverAmt.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ntbRateOverAmt.Location = new System.Drawing.Point(477, 5);
            this.ntbRateOverAmt.MaxLen = 9;
            this.ntbRateOverAmt.Name = "ntbRateOverAmt";
            this.ntbRateOverAmt.OldVal = null;
            this.ntbRateOverAmt.Percent = false;
            this.ntbRateOverAmt.Size = new System.Drawing.Size(84, 20);
            this.ntbRateOverAmt.TabIndex = 7;
            this.ntbRateOverAmt.Text = "0.00";
            this.ntbRateOverAmt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ntbRateOverAmt.ValueError = false;
            this.ntbRateOverAmt.TextChanged += new System.EventHandler(this.ntbRateOverAmt_TextChanged);
            // 
            // lblTotalTax
            // 
            this.lblTotalTax.AutoSize = true;
            this.lblTotalTax.Location = new System.Drawing.Point(18, 102);
            this.lblTotalTax.Name = "lblTotalTax";
            this.lblTotalTax.Size = new System.Drawing.Size(52, 13);
            this.lblTotalTax.TabIndex = 2;
            this.lblTotalTax.Text = "Total Tax";
            // 
            // btnExistingPen
            // 
            this.btnExistingPen.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExistingPen.Location = new System.Drawing.Point(278, 128);
            this.btnExistingPen.Name = "btnExistingPen";
            this.btnExistingPen.Size = new System.Drawing.Size(22, 22);
            this.btnExistingPen.TabIndex = 4;
            this.btnExistingPen.Text = "...";
            this.btnExistingPen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExistingPen.UseVisualStyleBackColor = true;
            this.btnExistingPen.Click += new System.EventHandler(this.btnExistingPen_Click);
            // 
            // lblOverRideDate
            // 
            this.lblOverRideDate.AutoSize = true;
            this.lblOverRideDate.Location = new System.Drawing.Point(625, 79);
            this.lblOverRideDate.Name = "lblOverRideDate";
            this.lblOverRideDate.Size = new System.Drawing.Size(30, 13);
            this.lblOverRideDate.TabIndex = 3;
            this.lblOverRideDate.Text = "Date";
            // 
            // btnIntComp
            // 
            this.btnIntComp.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnIntComp.Location = new System.Drawing.Point(316, 162);
            this.btnIntComp.Name = "btnIntComp";
            this.btnIntComp.Size = new System.Drawing.Size(22, 22);
            this.btnIntComp.TabIndex = 5;
            this.btnIntComp.Text = "...";
            this.btnIntComp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnIntComp.UseVisualStyleBackColor = true;
            this.btnIntComp.Click += new System.EventHandler(this.btnIntComp_Click);
            // 
            // lblTotalTaxOvrRide
            // 
            this.lblTotalTaxOvrRide.AutoSize = true;
            this.lblTotalTaxOvrRide.Location = new System.Drawing.Point(428, 102);
            this.lblTotalTaxOvrRide.Name = "lblTotalTaxOvrRide";
            this.lblTotalTaxOvrRide.Size = new System.Drawing.Size(43, 13);
            this.lblTotalTaxOvrRide.TabIndex = 4;
            this.lblTotalTaxOvrRide.Text = "Amount";
            // 
            // btnTotTax
            // 
            this.btnTotTax.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTotTax.Location = new System.Drawing.Point(278, 104);
            this.btnTotTax.Name = "btnTotTax";
            this.btnTotTax.Size = new System.Drawing.Size(22, 22);
            this.btnTotTax.TabIndex = 3;
            this.btnTotTax.Text = "...";
            this.btnTotTax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTotTax.UseVisualStyleBackColor = true;
            this.btnTotTax.Click += new System.EventHandler(this.btnTotTax_Click);
            // 
            // lblTaxOvrRide
            // 
            this.lblTaxOvrRide.AutoSize = true;
            this.lblTaxOvrRide.Location = new System.Drawing.Point(428, 79);
            this.lblTaxOvrRide.Name = "lblTaxOvrRide";
            this.lblTaxOvrRide.Size = new System.Drawing.Size(43, 13);
            this.lblTaxOvrRide.TabIndex = 5;
            this.lblTaxOvrRide.Text = "Amount";
            // 
            // txtintCompRecCnt
            // 
            this.txtintCompRecCnt.Location = new System.Drawing.Point(269, 164);
            this.txtintCompRecCnt.Name = "txtintCompRecCnt";
            this.txtintCompRecCnt.ReadOnly = true;
            this.txtintCompRecCnt.Size = new System.Drawing.Size(36, 20);
            this.txtintCompRecCnt.TabIndex = 32;
            this.txtintCompRecCnt.TabStop = false;
            this.txtintCompRecCnt.TextChanged += new System.EventHandler(this.txtintCompRecCnt_TextChanged);
            // 
            // lblPenAssessDate
            // 
            this.lblPenAssessDate.AutoSize = true;
            this.lblPenAssessDate.Location = new System.Drawing.Point(344, 36);
            this.lblPenAssessDate.Name = "lblPenAssessDate";
            this.lblPenAssessDate.Size = new System.Drawing.Size(127, 13);
            this.lblPenAssessDate.TabIndex = 6;
            this.lblPenAssessDate.Text = "Penalty Assessment Date";
            // 
            // btnTaxSubPen
            // 
            this.btnTaxSubPen.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaxSubPen.Location = new System.Drawing.Point(278, 76);
            this.btnTaxSubPen.Name = "btnTaxSubPen";
            this.btnTaxSubPen.Size = new System.Drawing.Size(22, 22);
            this.btnTaxSubPen.TabIndex = 2;
            this.btnTaxSubPen.Text = "...";
            this.btnTaxSubPen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaxSubPen.UseVisualStyleBackColor = true;
            this.btnTaxSubPen.Click += new System.EventHandler(this.btnTaxSubPen_Click);
            // 
            // lblPenaltyRate
            // 
            this.lblPenaltyRate.AutoSize = true;
            this.lblPenaltyRate.Location = new System.Drawing.Point(344, 13);
            this.lblPenaltyRate.Name = "lblPenaltyRate";
            this.lblPenaltyRate.Size = new System.Drawing.Size(68, 13);
            this.lblPenaltyRate.TabIndex = 7;
            this.lblPenaltyRate.Text = "Penalty Rate";
            // 
            // chkPenRateOverride
            // 
            this.chkPenRateOverride.AutoSize = true;
            this.chkPenRateOverride.Location = new System.Drawing.Point(628, 6);
            this.chkPenRateOverride.Name = "chkPenRateOverride";
            this.chkPenRateOverride.Size = new System.Drawing.Size(66, 17);
            this.chkPenRateOverride.TabIndex = 9;
            this.chkPenRateOverride.Text = "Override";
            this.chkPenRateOverride.UseVisualStyleBackColor = true;
            this.chkPenRateOverride.CheckedChanged += new System.EventHandler(this.chkPenRateOverride_CheckedChanged);
            // 
            // lblIntCompDate
            // 
            this.lblIntCompDate.AutoSize = true;
            this.lblIntCompDate.Location = new System.Drawing.Point(18, 198);
            this.lblIntCompDate.Name = "lblIntCompDate";
            this.lblIntCompDate.Size = new System.Drawing.Size(225, 13);
            this.lblIntCompDate.TabIndex = 8;
            this.lblIntCompDate.Text = "Interest Compute Date (Tax Assessment Date)";
            // 
            // chkTotTaxOverride
            // 
            this.chkTotTaxOverride.AutoSize = true;
            this.chkTotTaxOverride.Location = new System.Drawing.Point(316, 104);
            this.chkTotTaxOverride.Name = "chkTotTaxOverride";
            this.chkTotTaxOverride.Size = new System.Drawing.Size(66, 17);
            this.chkTotTaxOverride.TabIndex = 26;
            this.chkTotTaxOverride.Text = "Override";
            this.chkTotTaxOverride.UseVisualStyleBackColor = true;
            this.chkTotTaxOverride.CheckedChanged += new System.EventHandler(this.chkTotTaxOverride_CheckedChanged);
            // 
            // lblIntCompTxnCnt
            // 
            this.lblIntCompTxnCnt.AutoSize = true;
            this.lblIntCompTxnCnt.Location = new System.Drawing.Point(18, 171);
            this.lblIntCompTxnCnt.Name = "lblIntCompTxnCnt";
            this.lblIntCompTxnCnt.Size = new System.Drawing.Size(227, 13);
            this.lblIntCompTxnCnt.TabIndex = 9;
            this.lblIntCompTxnCnt.Text = "Interest Componant Transaction (record count)";
            // 
            // chkTaxOver
            // 
            this.chkTaxOver.AutoSize = true;
            this.chkTaxOver.Location = new System.Drawing.Point(316, 78);
            this.chkTaxOver.Name = "chkTaxOver";
            this.chkTaxOver.Size = new System.Drawing.Size(66, 17);
            this.chkTaxOver.TabIndex = 25;
            this.chkTaxOver.Text = "Override";
            this.chkTaxOver.UseVisualStyleBackColor = true;
            this.chkTaxOver.CheckedChanged += new System.EventHandler(this.chkTaxOver_CheckedChanged);
            // 
            // lblExistingPen
            // 
            this.lblExistingPen.AutoSize = true;
            this.lblExistingPen.Location = new System.Drawing.Point(17, 128);
            this.lblExistingPen.Name = "lblExistingPen";
            this.lblExistingPen.Size = new System.Drawing.Size(89, 13);
            this.lblExistingPen.TabIndex = 10;
            this.lblExistingPen.Text = "Existing Penalties";
            // 
            // cmbRates
            // 
            this.cmbRates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRates.FormattingEnabled = true;
            this.cmbRates.Location = new System.Drawing.Point(477, 5);
            this.cmbRates.Name = "cmbRates";
            this.cmbRates.Size = new System.Drawing.Size(127, 21);
            this.cmbRates.TabIndex = 8;
            this.cmbRates.SelectedIndexChanged += new System.EventHandler(this.cmbRates_SelectedIndexChanged);
            // 
            // lblTaxSubToPen
            // 
            this.lblTaxSubToPen.AutoSize = true;
            this.lblTaxSubToPen.Location = new System.Drawing.Point(18, 79);
            this.lblTaxSubToPen.Name = "lblTaxSubToPen";
            this.lblTaxSubToPen.Size = new System.Drawing.Size(113, 13);
            this.lblTaxSubToPen.TabIndex = 11;
            this.lblTaxSubToPen.Text = "Tax Subject to penalty";
            // 
            // ntbTotTaxOverrideAmt
            // 
            this.ntbTotTaxOverrideAmt.AllowNegitiveValues = true;
            this.ntbTotTaxOverrideAmt.Currency = true;
            this.ntbTotTaxOverrideAmt.CurrencySymbol = "";
            this.ntbTotTaxOverrideAmt.DecimalPlaces = 2;
            this.ntbTotTaxOverrideAmt.doubleValue = 0;
            this.ntbTotTaxOverrideAmt.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ntbTotTaxOverrideAmt.Location = new System.Drawing.Point(477, 102);
            this.ntbTotTaxOverrideAmt.MaxLen = 20;
            this.ntbTotTaxOverrideAmt.Name = "ntbTotTaxOverrideAmt";
            this.ntbTotTaxOverrideAmt.OldVal = null;
            this.ntbTotTaxOverrideAmt.Percent = false;
            this.ntbTotTaxOverrideAmt.Size = new System.Drawing.Size(127, 20);
            this.ntbTotTaxOverrideAmt.TabIndex = 12;
            this.ntbTotTaxOverrideAmt.Text = "0.00";
            this.ntbTotTaxOverrideAmt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ntbTotTaxOverrideAmt.ValueError = false;
            this.ntbTotTaxOverrideAmt.TextChanged += new System.EventHandler(this.ntbTotTaxOverrideAmt_TextChanged);
            // 
            // lblExtendDueDate
            // 
            this.lblExtendDueDate.AutoSize = true;
            this.lblExtendDueDate.Location = new System.Drawing.Point(18, 36);
            this.lblExtendDueDate.Name = "lblExtendDueDate";
            this.lblExtendDueDate.Size = new System.Drawing.Size(166, 13);
            this.lblExtendDueDate.TabIndex = 12;
            this.lblExtendDueDate.Text = "Extended Due Date (if applicable)";
            // 
            // ntbTaxOverrideAmt
            // 
            this.ntbTaxOverrideAmt.AllowNegitiveValues = true;
            this.ntbTaxOverrideAmt.Currency = true;
            this.ntbTaxOverrideAmt.CurrencySymbol = "";
            this.ntbTaxOverrideAmt.DecimalPlaces = 2;
            this.ntbTaxOverrideAmt.doubleValue = 0;
            this.ntbTaxOverrideAmt.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ntbTaxOverrideAmt.Location = new System.Drawing.Point(477, 76);
            this.ntbTaxOverrideAmt.MaxLen = 10;
            this.ntbTaxOverrideAmt.Name = "ntbTaxOverrideAmt";
            this.ntbTaxOverrideAmt.OldVal = null;
            this.ntbTaxOverrideAmt.Percent = false;
            this.ntbTaxOverrideAmt.Size = new System.Drawing.Size(127, 20);
            this.ntbTaxOverrideAmt.TabIndex = 11;
            this.ntbTaxOverrideAmt.Text = "0.00";
            this.ntbTaxOverrideAmt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ntbTaxOverrideAmt.ValueError = false;
            this.ntbTaxOverrideAmt.TextChanged += new System.EventHandler(this.ntbTaxOverrideAmt_TextChanged);
            // 
            // ddbReturnDue
            // 
            this.ddbReturnDue.BeepOnError = false;
            this.ddbReturnDue.DmiBlankDateAllowed = false;
            this.ddbReturnDue.DmiDateTimePreEdit = new System.DateTime(0L);
            this.ddbReturnDue.HidePromptOnLeave = false;
            this.ddbReturnDue.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.ddbReturnDue.IRSDate = true;
            this.ddbReturnDue.Location = new System.Drawing.Point(197, 13);
            this.ddbReturnDue.Mask = "00/00/0000";
            this.ddbReturnDue.MaxLength = 10;
            this.ddbReturnDue.Name = "ddbReturnDue";
            this.ddbReturnDue.PeriodValue = false;
            this.ddbReturnDue.PromptChar = ' ';
            this.ddbReturnDue.Size = new System.Drawing.Size(80, 20);
            this.ddbReturnDue.TabIndex = 0;
            this.ddbReturnDue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ddbReturnDue.ValidatingType = null;
            this.ddbReturnDue.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.ddbReturnDue_DmiInvalidDate);
            this.ddbReturnDue.Enter += new System.EventHandler(this.ddbReturnDue_Enter);
            // 
            // ntbExistingPenalty
            // 
            this.ntbExistingPenalty.AllowNegitiveValues = true;
            this.ntbExistingPenalty.Currency = true;
            this.ntbExistingPenalty.CurrencySymbol = "";
            this.ntbExistingPenalty.DecimalPlaces = 2;
            this.ntbExistingPenalty.doubleValue = 0;
            this.ntbExistingPenalty.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ntbExistingPenalty.Location = new System.Drawing.Point(145, 128);
            this.ntbExistingPenalty.MaxLen = 20;
            this.ntbExistingPenalty.Name = "ntbExistingPenalty";
            this.ntbExistingPenalty.OldVal = null;
            this.ntbExistingPenalty.Percent = false;
            this.ntbExistingPenalty.ReadOnly = true;
            this.ntbExistingPenalty.Size = new System.Drawing.Size(127, 20);
            this.ntbExistingPenalty.TabIndex = 20;
            this.ntbExistingPenalty.TabStop = false;
            this.ntbExistingPenalty.Text = "0.00";
            this.ntbExistingPenalty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ntbExistingPenalty.ValueError = false;
            this.ntbExistingPenalty.TextChanged += new System.EventHandler(this.ntbExistingPenalty_TextChanged);
            // 
            // ddbExtReturnDue
            // 
            this.ddbExtReturnDue.BeepOnError = false;
            this.ddbExtReturnDue.DmiBlankDateAllowed = false;
            this.ddbExtReturnDue.DmiDateTimePreEdit = new System.DateTime(0L);
            this.ddbExtReturnDue.HidePromptOnLeave = false;
            this.ddbExtReturnDue.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.ddbExtReturnDue.IRSDate = true;
            this.ddbExtReturnDue.Location = new System.Drawing.Point(197, 36);
            this.ddbExtReturnDue.Mask = "00/00/0000";
            this.ddbExtReturnDue.MaxLength = 10;
            this.ddbExtReturnDue.Name = "ddbExtReturnDue";
            this.ddbExtReturnDue.PeriodValue = false;
            this.ddbExtReturnDue.PromptChar = ' ';
            this.ddbExtReturnDue.Size = new System.Drawing.Size(80, 20);
            this.ddbExtReturnDue.TabIndex = 1;
            this.ddbExtReturnDue.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ddbExtReturnDue.ValidatingType = null;
            this.ddbExtReturnDue.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.ddbExtReturnDue_DmiInvalidDate);
            this.ddbExtReturnDue.Enter += new System.EventHandler(this.ddbExtReturnDue_Enter);
            // 
            // ntbTotalTax
            // 
            this.ntbTotalTax.AllowNegitiveValues = true;
            this.ntbTotalTax.Currency = true;
            this.ntbTotalTax.CurrencySymbol = "";
            this.ntbTotalTax.DecimalPlaces = 2;
            this.ntbTotalTax.doubleValue = 0;
            this.ntbTotalTax.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ntbTotalTax.Location = new System.Drawing.Point(145, 102);
            this.ntbTotalTax.MaxLen = 20;
            this.ntbTotalTax.Name = "ntbTotalTax";
            this.ntbTotalTax.OldVal = null;
            this.ntbTotalTax.Percent = false;
            this.ntbTotalTax.ReadOnly = true;
            this.ntbTotalTax.Size = new System.Drawing.Size(127, 20);
            this.ntbTotalTax.TabIndex = 19;
            this.ntbTotalTax.TabStop = false;
            this.ntbTotalTax.Text = "0.00";
            this.ntbTotalTax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ntbTotalTax.ValueError = false;
            this.ntbTotalTax.TextChanged += new System.EventHandler(this.ntbTotalTax_TextChanged);
            // 
            // ddbPenAssDate
            // 
            this.ddbPenAssDate.BeepOnError = false;
            this.ddbPenAssDate.DmiBlankDateAllowed = true;
            this.ddbPenAssDate.DmiDateTimePreEdit = new System.DateTime(0L);
            this.ddbPenAssDate.HidePromptOnLeave = false;
            this.ddbPenAssDate.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.ddbPenAssDate.IRSDate = true;
            this.ddbPenAssDate.Location = new System.Drawing.Point(477, 33);
            this.ddbPenAssDate.Mask = "00/00/0000";
            this.ddbPenAssDate.MaxLength = 10;
            this.ddbPenAssDate.Name = "ddbPenAssDate";
            this.ddbPenAssDate.PeriodValue = false;
            this.ddbPenAssDate.PromptChar = ' ';
            this.ddbPenAssDate.Size = new System.Drawing.Size(80, 20);
            this.ddbPenAssDate.TabIndex = 10;
            this.ddbPenAssDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ddbPenAssDate.ValidatingType = null;
            this.ddbPenAssDate.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.ddbPenAssDate_DmiInvalidDate);
            this.ddbPenAssDate.Enter += new System.EventHandler(this.ddbPenAssDate_Enter);
            // 
            // ntbTaxSubToPen
            // 
            this.ntbTaxSubToPen.AllowNegitiveValues = true;
            this.ntbTaxSubToPen.Currency = true;
            this.ntbTaxSubToPen.CurrencySymbol = "";
            this.ntbTaxSubToPen.DecimalPlaces = 2;
            this.ntbTaxSubToPen.doubleValue = 0;
            this.ntbTaxSubToPen.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ntbTaxSubToPen.Location = new System.Drawing.Point(145, 76);
            this.ntbTaxSubToPen.MaxLen = 20;
            this.ntbTaxSubToPen.Name = "ntbTaxSubToPen";
            this.ntbTaxSubToPen.OldVal = null;
            this.ntbTaxSubToPen.Percent = false;
            this.ntbTaxSubToPen.ReadOnly = true;
            this.ntbTaxSubToPen.Size = new System.Drawing.Size(127, 20);
            this.ntbTaxSubToPen.TabIndex = 18;
            this.ntbTaxSubToPen.TabStop = false;
            this.ntbTaxSubToPen.Text = "0.00";
            this.ntbTaxSubToPen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ntbTaxSubToPen.ValueError = false;
            this.ntbTaxSubToPen.TextChanged += new System.EventHandler(this.ntbTaxSubToPen_TextChanged);
            // 
            // ddbOverrideDate
            // 
            this.ddbOverrideDate.BeepOnError = false;
            this.ddbOverrideDate.DmiBlankDateAllowed = false;
            this.ddbOverrideDate.DmiDateTimePreEdit = new System.DateTime(0L);
            this.ddbOverrideDate.HidePromptOnLeave = false;
            this.ddbOverrideDate.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.ddbOverrideDate.IRSDate = true;
            this.ddbOverrideDate.Location = new System.Drawing.Point(661, 76);
            this.ddbOverrideDate.Mask = "00/00/0000";
            this.ddbOverrideDate.MaxLength = 10;
            this.ddbOverrideDate.Name = "ddbOverrideDate";
            this.ddbOverrideDate.PeriodValue = false;
            this.ddbOverrideDate.PromptChar = ' ';
            this.ddbOverrideDate.Size = new System.Drawing.Size(80, 20);
            this.ddbOverrideDate.TabIndex = 13;
            this.ddbOverrideDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ddbOverrideDate.ValidatingType = null;
            this.ddbOverrideDate.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.ddbOverrideDate_DmiInvalidDate);
            this.ddbOverrideDate.Enter += new System.EventHandler(this.ddbOverrideDate_Enter);
            // 
            // ddbIntRunTo
            // 
            this.ddbIntRunTo.BeepOnError = false;
            this.ddbIntRunTo.DmiBlankDateAllowed = false;
            this.ddbIntRunTo.DmiDateTimePreEdit = new System.DateTime(0L);
            this.ddbIntRunTo.HidePromptOnLeave = false;
            this.ddbIntRunTo.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.ddbIntRunTo.IRSDate = true;
            this.ddbIntRunTo.Location = new System.Drawing.Point(269, 191);
            this.ddbIntRunTo.Mask = "00/00/0000";
            this.ddbIntRunTo.MaxLength = 10;
            this.ddbIntRunTo.Name = "ddbIntRunTo";
            this.ddbIntRunTo.PeriodValue = false;
            this.ddbIntRunTo.PromptChar = ' ';
            this.ddbIntRunTo.Size = new System.Drawing.Size(80, 20);
            this.ddbIntRunTo.TabIndex = 6;
            this.ddbIntRunTo.ValidatingType = null;
            this.ddbIntRunTo.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.ddbIntRunTo_DmiInvalidDate);
            this.ddbIntRunTo.Enter += new System.EventHandler(this.ddbIntRunTo_Enter);
            // 
            // lblheading
            // 
            this.lblheading.AutoSize = true;
            this.lblheading.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblheading.Location = new System.Drawing.Point(13, 9);
            this.lblheading.Name = "lblheading";
            this.lblheading.Size = new System.Drawing.Size(112, 13);
            this.lblheading.TabIndex = 0;
            this.lblheading.Text = "Edit Penalty Detail";

            // pnlProcess
            this.pnlProcess.BackColor = System.Drawing.Color.Gainsboro;
            this.pnlProcess.Controls.Add(this.lblResults);
            this.pnlProcess.Controls.Add(this.txtResult);
            this.pnlProcess.Controls.Add(this.btnProcess);
            this.pnlProcess.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlProcess.Location = new System.Drawing.Point(0, 252);
            this.pnlProcess.Name = "pnlProcess";
            this.pnlProcess.Size = new System.Drawing.Size(879, 53);
            this.pnlProcess.TabIndex = 35;

            // lblResults
            this.lblResults.AutoSize = true;
            this.lblResults.BackColor = System.Drawing.Color.Transparent;
            this.lblResults.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblResults.Location = new System.Drawing.Point(728, 7);
            this.lblResults.Name = "lblResults";
            this.lblResults.Size = new System.Drawing.Size(45, 13);
            this.lblResults.TabIndex = 43;
            this.lblResults.Text = "Penalty ";

            //txtResult
            this.txtResult.BackColor = System.Drawing.SystemColors.Window;
            this.txtResult.ForeColor = System.Drawing.Color.Red;
            this.txtResult.Location = new System.Drawing.Point(731, 25);
            this.txtResult.Name = "txtResult";
            this.txtResult.ReadOnly = true;
            this.txtResult.Size = new System.Drawing.Size(97, 20);
            this.txtResult.TabIndex = 42;
            this.txtResult.TabStop = false;
            this.txtResult.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;

            // btnProcess
            this.btnProcess.Location = new System.Drawing.Point(16, 22);
            this.btnProcess.Name = "btnProcess";
            this.btnProcess.Size = new System.Drawing.Size(75, 23);
            this.btnProcess.TabIndex = 14;
            this.btnProcess.Text = "Process";
            this.btnProcess.UseVisualStyleBackColor = true;
            this.btnProcess.Click += new System.EventHandler(this.btnProcess_Click);

            // user controls
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Silver;
            this.Controls.Add(this.pnlPenEdit);
            this.Controls.Add(this.pnlProcess);
            this.Name = "AccRPenaltyDetailCtrl";
            this.Size = new System.Drawing.Size(879, 305);
            this.pnlPenEdit.ResumeLayout(false);
            this.pnlPenEdit.PerformLayout();
            this.pnlDetailDisplay.ResumeLayout(false);
            this.pnlDetailDisplay.PerformLayout();
            this.pnlProcess.ResumeLayout(false);
            this.pnlProcess.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
