/*
 * Drives the Schedule A screen for two penalty forms: Form 2220 when PenNo is 101001, and Form
 * 2210 Schedule AI otherwise. LoadScheduleA finds or creates the module's schedule row, and seeds
 * four required installments only when it creates one. It then builds the form-year field map,
 * sets the screen controls from the form year and exception code, fills the combo and checkboxes,
 * and hands off to SetupGrid and ProcessingParts. The caller sets IC, ModNo, PenNo, FormYR,
 * ExceptionCode and ValueFromScheduleA first, plus PenCorpCalc when a new Form 2220 row may be
 * created. The field map links grid cells to data-row field names, and the _checkReset and
 * _loadMis flags mark stretches where the code itself is changing controls.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using InterestNetSingleton;
using DMICustomMessageBox;
using TypedDataSets;

namespace InterestNet
{
    public sealed partial class ScheduleASpreadProcessing
    {
        #region simple vars
        /// <summary>
        /// Grid column indexes: 0 to 2 are the left spacer, description and right spacer. Columns 3
        /// to 6 are the four period value columns: AddFieldMaps walks them, and LoadScheduleA shows
        /// or hides them by installment count.
        /// </summary>
        const int _leftSpacer = 0;
        const int _Desc = 1;
        const int _RightSpacer = 2;
        const int _val1 = 3;
        const int _val2 = 4;
        const int _val3 = 5;
        const int _val4 = 6;

        /// <summary>
        /// The screen this class fills. The constructor casts the passed UserControl to this type,
        /// so passing any other control type fails there with InvalidCastException.
        /// </summary>
        ScheduleACtrl _scheduleA;
        PenaltySystemData.SchASpreadLinesDataTable _schASpreadLines;
        PenaltySystemData.FlexDataDataTable _flexData;
        IntNetAppObj _ind;
        IntNetCtrls _IC;


        /// <summary>
        /// Only one of these two rows is loaded per call: the corporate row when PenNo is 101001,
        /// the individual row otherwise. LoadMiscData picks between them with the same test, so it
        /// relies on the matching row being set.
        /// </summary>
        dsPenEstPayCorp.PenEstCorpSchedARow _schACorp;
        dsPenEstPayInd.PenEstIndSchedAIRow _schAInd;

        /// <summary>
        /// Supplied by the caller. The corporate row is read only when a new Form 2220 schedule row
        /// is created, for its LargeCorp flag and PriorTax.
        /// </summary>
        dsPenEstPayCorp.PenEstCorpCalcRow _penCorpCalc;
        dsPenEstPayInd.PenEstIndCalcRow _penIndCalc;


        /// <summary>
        /// Built anew by Load2220DataMaps or Load2210DataMaps on every load, so it describes only
        /// the current form and form year.
        /// </summary>
        PenaltySystemData.FieldMapsDataTable _fieldMaps;
        int _modNo;
        int _penNo;
        int _formYear;
        int _exceptionCode;
        double _valueFromSchduleA;
        SchedAReturnValues _sarv;
        /// <summary>
        /// True only while LoadScheduleA runs its setup steps; exposed read-only through
        /// CheckReset.
        /// </summary>
        bool _checkReset;
        dsModule.ModuleRow drMod;
        /// <summary>
        /// Working values for the four required installments. LoadScheduleA sets them only when it
        /// creates a new schedule row, and then copies them into that row.
        /// </summary>
        double _reqInst1;
        double _reqInst2;
        double _reqInst3;
        double _reqInst4;
        double _lowestAmt;
        /// <summary>
        /// Part number 1, 2 or 3, taken from whichever option button DetermineParams leaves
        /// checked.
        /// </summary>
        int _partNo;
        bool _bailOut;
        bool _earlyTermExpected;
        PenaltySystemData.SchAComboListDataTable _comboData;
        /// <summary>
        /// True only while LoadMiscData is filling the combo, checkboxes and exemption text.
        /// </summary>
        bool _loadMis;

        Color _color1Light = Color.FromArgb(236, 233, 216);
        Color _color1Dark = Color.FromArgb(209, 202, 163);

        Color _color2Light = Color.FromArgb(215, 215, 215);
        Color _color2dark = Color.FromArgb(185, 185, 185);

        Color _colorAccemt = Color.FromArgb(255, 255, 128);


        float _gridRowHeight = 17F;

        #endregion

        object GridHeaderObj = "grid head text object";
        public ScheduleASpreadProcessing(UserControl scheduleA)
        {
            _scheduleA = (ScheduleACtrl)scheduleA;
            _ind = IntNetAppObj.Instance;
            _comboData = new PenaltySystemData.SchAComboListDataTable();
            // The row height comes from the control and replaces the 17-point default set on the
            // field.
            _gridRowHeight = _scheduleA.Row17Height;

        }
        #region simple props

        public int ModNo
        {
            get { return _modNo; }
            set { _modNo = value; }
        }
        public int PenNo
        {
            get { return _penNo; }
            set { _penNo = value; }
        }
        /// <summary>
        /// Must be set before LoadScheduleA, which reads the module table, both datasets and the
        /// estimated payment settings through it.
        /// </summary>
        public IntNetCtrls IC
        {
            get { return _IC; }
            set { _IC = value; }
        }
        public int FormYR
        {
            get { return _formYear; }
            set { _formYear = value; }
        }
        /// <summary>
        /// Total that is split into the four required installments when a new schedule row is
        /// created.
        /// </summary>
        public double ValueFromScheduleA
        {
            get { return _valueFromSchduleA; }
            set { _valueFromSchduleA = value; }
        }
        public dsPenEstPayCorp.PenEstCorpCalcRow PenCorpCalc
        {
            get { return _penCorpCalc; }
            set { _penCorpCalc = value; }
        }
        public dsPenEstPayInd.PenEstIndCalcRow PenIndCalc
        {
            get { return _penIndCalc; }
            set { _penIndCalc = value; }
        }
        /// <summary>
        /// The setter subtracts 10 once from any value above 9, so 11 becomes 1 and 15 becomes 5. A
        /// value of 25 becomes 15, which matches none of the codes DetermineParams accepts.
        /// </summary>
        public int ExceptionCode
        {
            get { return _exceptionCode; }
            set
            {
                _exceptionCode = value;
                if (_exceptionCode > 9)
                {
                    _exceptionCode = _exceptionCode - 10;
                }
            }
        }
        /// <summary>
        /// Reads true only while LoadScheduleA runs DetermineParams, LoadMiscData, SetupGrid and
        /// ProcessingParts, and false before and after.
        /// </summary>
        public bool CheckReset
        {
            get { return _checkReset; }
        }
        public SchedAReturnValues ReturnValues { get { return _sarv; } }
        #endregion

        /// <summary>
        /// Loads the schedule for ModNo. An existing schedule row is reused exactly as saved, and
        /// installments are computed only for a new row, from ValueFromScheduleA.
        /// </summary>
        public void LoadScheduleA()
        {
            // The module row is looked up first because the Form 2210 path reads its TaxType when
            // it creates a new row.
            drMod = IC.DMIModule.Module.FindByModNo(_modNo);
            // need data sources initialized if this is form 2220
            if (_penNo == 101001)
            {
                // A short period type of 1 or an expected early termination of 1 sets the
                // early-termination flag. Below, that flag forces the split by installment count
                // for short years.
                if (_IC.EstimatedPaymentParts124._epss.ShortPeriodType == 1 || _IC.EstimatedPaymentParts124._epss.ExpectedEarlyTermination == 1)
                { _earlyTermExpected = true; }
                // don't know which mod the user will select so need rows available for any mode
                if (_IC.DMIPenEstPayCorp.PenEstCorpSchedA.FindByModNo(_modNo) != null)
                {
                    // Reusing the saved row keeps the user's earlier entries and stored
                    // installments; nothing below recomputes them.
                    _schACorp = _IC.DMIPenEstPayCorp.PenEstCorpSchedA.FindByModNo(_modNo);
                }
                else
                {
                    //not found so create a new
                    _schACorp = _IC.DMIPenEstPayCorp.PenEstCorpSchedA.NewPenEstCorpSchedARow();
                    // ModNo is set before the row is added, so FindByModNo finds it on the next
                    // load and the installments stored here are kept.
                    _schACorp.ModNo = _modNo;
                    //make sure it is a parent
                    _IC.DMIPenEstPayCorp.PenEstCorpSchedA.AddPenEstCorpSchedARow(_schACorp);
                    // see if we should change the default number of installments
                    if (_IC.EstimatedPaymentParts124._epss.PerMonths < 12)
                    {
                        // change from possible 4 to mod number of installments
                        int Div = _IC.EstimatedPaymentParts124._epss.NumberOfInstallments;
                        // When the start date falls after this cutoff and no early termination is
                        // expected, a short year still gets the quarter split. Otherwise the value
                        // is divided by Div installments.
                        if (_IC.EstimatedPaymentParts124._epss.StartDate > new DateTime(2007, 9, 6) && _earlyTermExpected == false)
                        {
                            // reg is old so use old logic.
                            if (_penCorpCalc.LargeCorp == 1)
                            {
                                // Large corporations base the first installment on the smaller of
                                // prior-year tax and the current value. A prior tax that
                                // CompareDoubles matches to zero falls back to the current value.
                                // Example: prior tax 600 and value 1000 give a lowest amount of
                                // 600, then installments 150, 350 (half of 1000 less 150), 250,
                                // and 250 as the remainder.
                                if (DataUtil.CompareDoubles(_penCorpCalc.PriorTax, 0))
                                {
                                    _lowestAmt = _valueFromSchduleA;
                                }
                                else
                                {
                                    _lowestAmt = Math.Min(_penCorpCalc.PriorTax, _valueFromSchduleA);
                                }
                                _reqInst1 = DataUtil.RoundDouble(_lowestAmt / 4, 2);
                                _reqInst2 = DataUtil.RoundDouble(_valueFromSchduleA / 2 - _reqInst1, 2);
                                _reqInst3 = DataUtil.RoundDouble(_valueFromSchduleA / 4, 2);
                                _reqInst4 = DataUtil.RoundDouble(_valueFromSchduleA - _reqInst1 - _reqInst2 - _reqInst3, 2);
                            }
                            else
                            {
                                // Even quarter split, with the fourth installment taking the
                                // rounding remainder so the four sum to the value at two decimals.
                                // Example: 100.01 gives 25.00, 25.00, 25.00 and 25.01.
                                _reqInst1 = DataUtil.RoundDouble(_valueFromSchduleA / 4, 2);
                                _reqInst2 = DataUtil.RoundDouble(_valueFromSchduleA / 4, 2);
                                _reqInst3 = DataUtil.RoundDouble(_valueFromSchduleA / 4, 2);
                                _reqInst4 = DataUtil.RoundDouble(_valueFromSchduleA - _reqInst1 - _reqInst2 - _reqInst3, 2);

                            }
                        }
                        else
                        {
                            if (_penCorpCalc.LargeCorp == 1)
                            {
                                if (DataUtil.CompareDoubles(_penCorpCalc.PriorTax, 0))
                                {
                                    _lowestAmt = _valueFromSchduleA;
                                }
                                else
                                {
                                    _lowestAmt = Math.Min(_penCorpCalc.PriorTax, _valueFromSchduleA);
                                }

                                // Same shape as the quarter formulas but divided by the
                                // installment count. Writing 2.0 keeps the division in doubles,
                                // since integer 2 / 3 would be 0. Example with Div 3, prior tax
                                // 600 and value 900: 200, then 600 - 200 = 400, then 300, and 900
                                // - 200 - 400 - 300 = 0 for the fourth.
                                _reqInst1 = DataUtil.RoundDouble(_lowestAmt / Div, 2);
                                _reqInst2 = DataUtil.RoundDouble(_valueFromSchduleA * (2.0 / Div) - _reqInst1, 2);
                                _reqInst3 = DataUtil.RoundDouble(_valueFromSchduleA / Div, 2);
                                _reqInst4 = DataUtil.RoundDouble(_valueFromSchduleA - _reqInst1 - _reqInst2 - _reqInst3, 2);
                            }
                            else
                            {
                                // Example: Div 3 and value 900 give 300, 300 and 300, leaving 0 as
                                // the fourth installment's remainder.
                                _reqInst1 = DataUtil.RoundDouble(_valueFromSchduleA / Div, 2);
                                _reqInst2 = DataUtil.RoundDouble(_valueFromSchduleA / Div, 2);
                                _reqInst3 = DataUtil.RoundDouble(_valueFromSchduleA / Div, 2);
                                _reqInst4 = DataUtil.RoundDouble(_valueFromSchduleA - _reqInst1 - _reqInst2 - _reqInst3, 2);

                            }
                        }
                    }
                    else
                    {
                        // Full-year case, using the same quarter formulas as the cutoff branch
                        // above.
                        if (_penCorpCalc.LargeCorp == 1)
                        {
                            if (DataUtil.CompareDoubles(_penCorpCalc.PriorTax, 0))
                            {
                                _lowestAmt = _valueFromSchduleA;
                            }
                            else
                            {
                                _lowestAmt = Math.Min(_penCorpCalc.PriorTax, _valueFromSchduleA);
                            }
                            _reqInst1 = DataUtil.RoundDouble(_lowestAmt / 4, 2);
                            _reqInst2 = DataUtil.RoundDouble(_valueFromSchduleA / 2 - _reqInst1, 2);
                            _reqInst3 = DataUtil.RoundDouble(_valueFromSchduleA / 4, 2);
                            _reqInst4 = DataUtil.RoundDouble(_valueFromSchduleA - _reqInst1 - _reqInst2 - _reqInst3, 2);
                        }
                        else
                        {
                            _reqInst1 = DataUtil.RoundDouble(_valueFromSchduleA / 4, 2);
                            _reqInst2 = DataUtil.RoundDouble(_valueFromSchduleA / 4, 2);
                            _reqInst3 = DataUtil.RoundDouble(_valueFromSchduleA / 4, 2);
                            _reqInst4 = DataUtil.RoundDouble(_valueFromSchduleA - _reqInst1 - _reqInst2 - _reqInst3, 2);

                        }
                    }
                    // The computed split is stored on the new row in the fields that Part III's
                    // map names SReqInstP1 to SReqInstP4.
                    _schACorp.SReqInstP1 = _reqInst1;
                    _schACorp.SReqInstP2 = _reqInst2;
                    _schACorp.SReqInstP3 = _reqInst3;
                    _schACorp.SReqInstP4 = _reqInst4;
                }
                // The map is built after the schedule row is settled and before the grid is set
                // up.
                Load2220DataMaps();

                // set visibility of values in grid depending on _numberOfInstallments value
                if (_IC.EstimatedPaymentParts124._epss.NumberOfInstallments == 1)
                {
                    _scheduleA.sprdSchA_Sheet1.Columns[3].Visible = true;
                    _scheduleA.sprdSchA_Sheet1.Columns[4].Visible = false;
                    _scheduleA.sprdSchA_Sheet1.Columns[5].Visible = false;
                    _scheduleA.sprdSchA_Sheet1.Columns[6].Visible = false;
                }
                else if (_IC.EstimatedPaymentParts124._epss.NumberOfInstallments == 2)
                {
                    _scheduleA.sprdSchA_Sheet1.Columns[3].Visible = true;
                    _scheduleA.sprdSchA_Sheet1.Columns[4].Visible = true;
                    _scheduleA.sprdSchA_Sheet1.Columns[5].Visible = false;
                    _scheduleA.sprdSchA_Sheet1.Columns[6].Visible = false;
                }
                else if (_IC.EstimatedPaymentParts124._epss.NumberOfInstallments == 3)
                {
                    _scheduleA.sprdSchA_Sheet1.Columns[3].Visible = true;
                    _scheduleA.sprdSchA_Sheet1.Columns[4].Visible = true;
                    _scheduleA.sprdSchA_Sheet1.Columns[5].Visible = true;
                    _scheduleA.sprdSchA_Sheet1.Columns[6].Visible = false;
                }
            }
            else
            {
                // form 2210
                // don't know which mod the user will select so need rows available for any mode
                if (_IC.DMIPenEstPayInd.PenEstIndSchedAI.FindByModNo(_modNo) != null)
                {
                    // Reusing the saved individual row keeps its stored installments, filing
                    // status and exemption count.
                    _schAInd = _IC.DMIPenEstPayInd.PenEstIndSchedAI.FindByModNo(_modNo);
                }
                else
                {

                    //not found so create a new
                    _schAInd = _IC.DMIPenEstPayInd.PenEstIndSchedAI.NewPenEstIndSchedAIRow();
                    // ModNo is set before the add, so later loads find this row instead of
                    // creating another.
                    _schAInd.ModNo = _modNo;
                    // Estates and trusts start with the estate-or-trust flag set to 1, which
                    // LoadMiscData then shows in chkData1.
                    if (drMod.TaxType == OptionType.ESTATES_OR_TRUSTS)
                    { _schAInd.EstateTrust = 1; }
                    //make sure it is a parent
                    _IC.DMIPenEstPayInd.PenEstIndSchedAI.AddPenEstIndSchedAIRow(_schAInd);

                    // Individuals always get the quarter split, with the remainder in the fourth
                    // installment. Example: 1000 gives 250 each, and 100.01 gives 25.00 three
                    // times and then 25.01.
                    _reqInst1 = DataUtil.RoundDouble(_valueFromSchduleA / 4, 2);
                    _reqInst2 = DataUtil.RoundDouble(_valueFromSchduleA / 4, 2);
                    _reqInst3 = DataUtil.RoundDouble(_valueFromSchduleA / 4, 2);
                    _reqInst4 = DataUtil.RoundDouble(_valueFromSchduleA - _reqInst1 - _reqInst2 - _reqInst3, 2);
                    _schAInd.ReqInstP1 = _reqInst1;
                    _schAInd.ReqInstP2 = _reqInst2;
                    _schAInd.ReqInstP3 = _reqInst3;
                    _schAInd.ReqInstP4 = _reqInst4;
                }
                // The individual map is built after the row is settled, as on the corporate path.
                Load2210DataMaps();
            }
            // Both adjustment warnings start hidden on every load.
            _scheduleA.lblAdjustmentwarning.Visible = false;
            _scheduleA.lblAdjustmentwarning2.Visible = false;

            // The order matters. DetermineParams sets the option buttons and _partNo, LoadMiscData
            // reads the schedule row chosen above, and SetupGrid and ProcessingParts then run from
            // that state.
            _checkReset = true;
            DetermineParams();
            LoadMiscData();
            SetupGrid();
            ProcessingParts(); // assumption is that based upon the exception code that the proper part will be setup.
            _checkReset = false;
        }

        /// <summary>
        /// Linear search through the array with LINQ Contains; a null array makes Contains throw
        /// ArgumentNullException.
        /// </summary>
        bool InList(int iVal, int[] iList)
        {
            return iList.Contains(iVal);
        }

        /// <summary>
        /// Sets control labels, visibility and which part options are enabled and checked, from the
        /// form, form year and exception code, then derives _partNo. Codes 1, 2 and 5 are handled
        /// for Form 2220 and only 1 for Form 2210. Any other code shows an error box and leaves the
        /// option buttons as they were, so _partNo follows their earlier state.
        /// </summary>
        void DetermineParams()
        {
            bool OK = true;
            if (_penNo == 101001)
            {
                if (_formYear >= 2003)
                {
                    _scheduleA.chkData1.Visible = true;
                    _scheduleA.lblData1.Visible = true;
                    _scheduleA.lblData1.Text = "Tax Exempt/Private Foundation?";
                    _scheduleA.cmbData2.Visible = true;
                    _scheduleA.lblData2.Visible = true;
                    _scheduleA.lblData2.Text = "Select Annualization Option";
                    _scheduleA.chkData3.Visible = true;
                    _scheduleA.txtData3.Visible = false;
                    _scheduleA.lblData3.Visible = true;
                    _scheduleA.lblData3.Text = "Qualified Personal Services Corporation?";
                    _scheduleA.rbOption1.Text = "Part I   - Adjusted Seasonal Installment Method";
                    _scheduleA.rbOption2.Text = "Part II  - Annualized Income Installment Method";
                    _scheduleA.rbOption3.Text = "Part III - Required Installments";

                    // Annualized: the seasonal part is disabled and Part II is checked, with all
                    // three data inputs enabled.
                    if (_exceptionCode == 1) // Annualized
                    {
                        _scheduleA.rbOption1.Enabled = false;
                        _scheduleA.rbOption2.Enabled = true;
                        _scheduleA.rbOption3.Enabled = true;
                        _scheduleA.rbOption1.Checked = false;
                        _scheduleA.rbOption2.Checked = true;
                        _scheduleA.rbOption3.Checked = false;

                        _scheduleA.chkData1.Enabled = true;
                        _scheduleA.lblData1.Enabled = true;
                        _scheduleA.cmbData2.Enabled = true;
                        _scheduleA.lblData2.Enabled = true;
                        _scheduleA.chkData3.Enabled = true;
                        _scheduleA.lblData3.Enabled = true;
                    }
                    else if (_exceptionCode == 2) // Seasonal
                    {
                        _scheduleA.rbOption1.Enabled = true;
                        _scheduleA.rbOption2.Enabled = false;
                        _scheduleA.rbOption3.Enabled = true;
                        _scheduleA.rbOption1.Checked = true;
                        _scheduleA.rbOption2.Checked = false;
                        _scheduleA.rbOption3.Checked = false;

                        _scheduleA.chkData1.Enabled = false;
                        _scheduleA.lblData1.Enabled = false;
                        _scheduleA.cmbData2.Enabled = false;
                        _scheduleA.lblData2.Enabled = false;
                        _scheduleA.chkData3.Enabled = true;
                        _scheduleA.lblData3.Enabled = true;
                    }
                    else if (_exceptionCode == 5)// Both
                    {
                        _scheduleA.rbOption1.Enabled = true;
                        _scheduleA.rbOption2.Enabled = true;
                        _scheduleA.rbOption3.Enabled = true;
                        _scheduleA.rbOption1.Checked = true;
                        _scheduleA.rbOption2.Checked = false;
                        _scheduleA.rbOption3.Checked = false;

                        _scheduleA.chkData1.Enabled = true;
                        _scheduleA.lblData1.Enabled = true;
                        _scheduleA.cmbData2.Enabled = true;
                        _scheduleA.lblData2.Enabled = true;
                        _scheduleA.chkData3.Enabled = true;
                        _scheduleA.lblData3.Enabled = true;
                    }
                    else
                    {
                        DMIMessageBox.Show(_scheduleA, "Exception Code " + _exceptionCode.ToString() +
                            " is not valid for the year " + _formYear.ToString() + 
                            ".   Please contact support for assistance and provide the specifics of this message.",
                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
                else if (InList(_formYear, new int[] { 2001, 2002 }))
                {
                    _scheduleA.chkData1.Visible = true;
                    _scheduleA.lblData1.Visible = true;
                    _scheduleA.lblData1.Text = "Tax Exempt/Private Foundation?";
                    _scheduleA.cmbData2.Visible = true;
                    _scheduleA.lblData2.Visible = true;
                    _scheduleA.lblData2.Text = "Select Annualization Option";
                    _scheduleA.chkData3.Visible = true;
                    _scheduleA.txtData3.Visible = false;
                    _scheduleA.lblData3.Visible = true;
                    _scheduleA.lblData3.Text = "Qualified Personal Services Corporation?";
                    _scheduleA.rbOption1.Text = "Part I   - Annualized Income Installment Method";
                    _scheduleA.rbOption2.Text = "Part II  - Adjusted Seasonal Installment Method";
                    _scheduleA.rbOption3.Text = "Part III - Required Installments";

                    if (_exceptionCode == 1) // Annualized
                    {
                        _scheduleA.rbOption1.Enabled = true;
                        _scheduleA.rbOption2.Enabled = false;
                        _scheduleA.rbOption3.Enabled = true;
                        _scheduleA.rbOption1.Checked = true;
                        _scheduleA.rbOption2.Checked = false;
                        _scheduleA.rbOption3.Checked = false;

                        _scheduleA.chkData1.Enabled = true;
                        _scheduleA.lblData1.Enabled = true;
                        _scheduleA.cmbData2.Enabled = true;
                        _scheduleA.lblData2.Enabled = true;
                        _scheduleA.chkData3.Enabled = true;
                        _scheduleA.lblData3.Enabled = true;
                    }
                    else if (_exceptionCode == 2) // Seasonal
                    {
                        _scheduleA.rbOption1.Enabled = false;
                        _scheduleA.rbOption2.Enabled = true;
                        _scheduleA.rbOption3.Enabled = true;
                        _scheduleA.rbOption1.Checked = false;
                        _scheduleA.rbOption2.Checked = true;
                        _scheduleA.rbOption3.Checked = false;

                        _scheduleA.chkData1.Enabled = false;
                        _scheduleA.lblData1.Enabled = false;
                        _scheduleA.cmbData2.Enabled = false;
                        _scheduleA.lblData2.Enabled = false;
                        _scheduleA.chkData3.Enabled = true;
                        _scheduleA.lblData3.Enabled = true;
                    }
                    else if (_exceptionCode == 5)// Both
                    {
                        _scheduleA.rbOption1.Enabled = true;
                        _scheduleA.rbOption2.Enabled = true;
                        _scheduleA.rbOption3.Enabled = true;
                        _scheduleA.rbOption1.Checked = true;
                        _scheduleA.rbOption2.Checked = false;
                        _scheduleA.rbOption3.Checked = false;

                        _scheduleA.chkData1.Enabled = true;
                        _scheduleA.lblData1.Enabled = true;
                        _scheduleA.cmbData2.Enabled = true;
                        _scheduleA.lblData2.Enabled = true;
                        _scheduleA.chkData3.Enabled = true;
                        _scheduleA.lblData3.Enabled = true;
                    }
                    else
                    {
                        DMIMessageBox.Show(_scheduleA, "Exception Code " + _exceptionCode.ToString() +
                            " is not valid for the year " + _formYear.ToString() + 
                            ".  Please contact support for assistance and provide the specifics of this message.",
                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
                else if (_formYear == 2000)
                {
                    _scheduleA.chkData1.Visible = true;
                    _scheduleA.lblData1.Visible = true;
                    _scheduleA.lblData1.Text = "Tax Exempt/Private Foundation?";
                    _scheduleA.cmbData2.Visible = true;
                    _scheduleA.lblData2.Visible = true;
                    _scheduleA.lblData2.Text = "Select Annualization Option";
                    _scheduleA.chkData3.Visible = true;
                    _scheduleA.txtData3.Visible = false;
                    _scheduleA.lblData3.Visible = true;
                    _scheduleA.lblData3.Text = "Qualified Personal Services Corporation?";
                    _scheduleA.rbOption1.Text = "Part I   - Annualized Income Installment Method";
                    _scheduleA.rbOption2.Text = "Part II  - Adjusted Seasonal Installment Method";
                    _scheduleA.rbOption3.Text = "Part III - Required Installments";

                    if (_exceptionCode == 1) // Annualized
                    {
                        _scheduleA.rbOption1.Enabled = true;
                        _scheduleA.rbOption2.Enabled = false;
                        _scheduleA.rbOption3.Enabled = true;
                        _scheduleA.rbOption1.Checked = true;
                        _scheduleA.rbOption2.Checked = false;
                        _scheduleA.rbOption3.Checked = false;

                        _scheduleA.chkData1.Enabled = true;
                        _scheduleA.lblData1.Enabled = true;
                        _scheduleA.cmbData2.Enabled = true;
                        _scheduleA.lblData2.Enabled = true;
                        _scheduleA.chkData3.Enabled = true;
                        _scheduleA.lblData3.Enabled = true;
                    }
                    else if (_exceptionCode == 2) // Seasonal
                    {
                        _scheduleA.rbOption1.Enabled = false;
                        _scheduleA.rbOption2.Enabled = true;
                        _scheduleA.rbOption3.Enabled = true;
                        _scheduleA.rbOption1.Checked = false;
                        _scheduleA.rbOption2.Checked = true;
                        _scheduleA.rbOption3.Checked = false;

                        _scheduleA.chkData1.Enabled = false;
                        _scheduleA.lblData1.Enabled = false;
                        _scheduleA.cmbData2.Enabled = false;
                        _scheduleA.lblData2.Enabled = false;
                        _scheduleA.chkData3.Enabled = true;
                        _scheduleA.lblData3.Enabled = true;
                    }
                    else if (_exceptionCode == 5)// Both
                    {
                        _scheduleA.rbOption1.Enabled = true;
                        _scheduleA.rbOption2.Enabled = true;
                        _scheduleA.rbOption3.Enabled = true;
                        _scheduleA.rbOption1.Checked = true;
                        _scheduleA.rbOption2.Checked = false;
                        _scheduleA.rbOption3.Checked = false;

                        _scheduleA.chkData1.Enabled = true;
                        _scheduleA.lblData1.Enabled = true;
                        _scheduleA.cmbData2.Enabled = true;
                        _scheduleA.lblData2.Enabled = true;
                        _scheduleA.chkData3.Enabled = true;
                        _scheduleA.lblData3.Enabled = true;
                    }
                    else
                    {
                        DMIMessageBox.Show(_scheduleA, "Exception Code " + _exceptionCode.ToString() +
                            " is not valid for the year " + _formYear.ToString() + 
                            ".  Please contact support for assistance and provide the specifics of this message.",
                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
                else
                {
                    // Form 2220 years before 2000 have no layout, so no control is changed here.
                    // The error box is shown after the branches.
                    OK = false;
                }

            }
            else  // penNo is not 101001
            {
                // Form 2210 reuses the same controls: chkData1 becomes estate or trust, cmbData2
                // filing status, and txtData3 the exemption count, aligned to the combo's left
                // edge. Part III is hidden.
                if (_formYear >= 2001)
                {
                    _scheduleA.chkData1.Visible = true;
                    _scheduleA.lblData1.Visible = true;
                    _scheduleA.lblData1.Text = "Estate or Trust?";
                    _scheduleA.cmbData2.Visible = true;
                    _scheduleA.txtData3.Visible = true;
                    _scheduleA.txtData3.Left = _scheduleA.cmbData2.Left;
                    _scheduleA.lblData2.Visible = true;
                    _scheduleA.lblData2.Text = "Filing Status";
                    _scheduleA.chkData3.Visible = false;
                    _scheduleA.lblData3.Visible = true;
                    _scheduleA.lblData3.Text = "Number of Exemptions";
                    _scheduleA.rbOption1.Text = "Part I   - Annualized Income Installments";
                    _scheduleA.rbOption2.Text = "Part II  - Annualized Self-Employment Tax";
                    _scheduleA.rbOption3.Text = "";
                    _scheduleA.rbOption3.Visible = false;

                    if (_exceptionCode == 1) // Annualized
                    {
                        _scheduleA.rbOption1.Enabled = true;
                        _scheduleA.rbOption2.Enabled = true;
                        _scheduleA.rbOption3.Enabled = false;
                        _scheduleA.rbOption1.Checked = true;
                        _scheduleA.rbOption2.Checked = false;
                        _scheduleA.rbOption3.Checked = false;

                        _scheduleA.chkData1.Enabled = true;
                        _scheduleA.lblData1.Enabled = true;
                        _scheduleA.cmbData2.Enabled = true;
                        _scheduleA.lblData2.Enabled = true;
                        _scheduleA.chkData3.Enabled = true;
                        _scheduleA.lblData3.Enabled = true;
                    }
                    else
                    {
                        DMIMessageBox.Show(_scheduleA, "Exception Code " + _exceptionCode.ToString() +
                            " is not valid for the year " + _formYear.ToString() +
                            ".  Please contact support for assistance and provide the specifics of this message.",
                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
                else if (_formYear == 2000)
                {
                    _scheduleA.chkData1.Visible = true;
                    _scheduleA.lblData1.Visible = true;
                    _scheduleA.lblData1.Text = "Estate or Trust?";
                    _scheduleA.cmbData2.Visible = true;
                    _scheduleA.txtData3.Visible = true;
                    _scheduleA.txtData3.Left = _scheduleA.cmbData2.Left;
                    _scheduleA.lblData2.Visible = true;
                    _scheduleA.lblData2.Text = "Filing Status";
                    _scheduleA.chkData3.Visible = false;
                    _scheduleA.lblData3.Visible = true;
                    _scheduleA.lblData3.Text = "Number of Exemptions";
                    _scheduleA.rbOption1.Text = "Part I   - Annualized Income Installments";
                    _scheduleA.rbOption2.Text = "Part II  - Annualized Self-Employment Tax";
                    _scheduleA.rbOption3.Text = "";
                    _scheduleA.rbOption3.Visible = false;

                    if (_exceptionCode == 1) // Annualized
                    {
                        _scheduleA.rbOption1.Enabled = true;
                        _scheduleA.rbOption2.Enabled = true;
                        _scheduleA.rbOption3.Enabled = false;
                        _scheduleA.rbOption1.Checked = true;
                        _scheduleA.rbOption2.Checked = false;
                        _scheduleA.rbOption3.Checked = false;

                        _scheduleA.chkData1.Enabled = true;
                        _scheduleA.lblData1.Enabled = true;
                        _scheduleA.cmbData2.Enabled = true;
                        _scheduleA.lblData2.Enabled = true;
                        _scheduleA.chkData3.Enabled = true;
                        _scheduleA.lblData3.Enabled = true;
                    }
                    else
                    {
                        DMIMessageBox.Show(_scheduleA, "Exception Code " + _exceptionCode.ToString() +
                            " is not valid for the year " + _formYear.ToString() + 
                            ".  Please contact support for assistance and provide the specifics of this message.",
                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }

                else
                {
                    // Form 2210 years before 2000 have no layout and fall through to the error box
                    // below.
                    OK = false;
                }
            }

            // The message names the form by the same PenNo test used throughout.
            if (!OK)
            {
                DMIMessageBox.Show(_scheduleA, "Form Year " + _formYear.ToString() + " is not available for the form " +
                    (_penNo == 101001 ? "2220 Schedule A" : "2210 Schedule AI") + 
                    ".  Please contact support for assistance in obtaining a program update.",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }

            // Example: with only rbOption2 checked, _partNo is 2. When neither of the first two is
            // checked it is 3, even for Form 2210, where rbOption3 is hidden.
            _partNo = (_scheduleA.rbOption1.Checked) ? 1 : ((_scheduleA.rbOption2.Checked) ? 2 : 3);

        }
        /// <summary>
        /// Fills cmbData2 from _comboData and sets the checkboxes and text from the schedule row
        /// chosen in LoadScheduleA, so that row must already be set. Before form year 2000 the list
        /// is cleared and nothing is added or bound.
        /// </summary>
        void LoadMiscData()
        {
            _loadMis = true;
            // The same table is reused across loads, so clearing it keeps options from an earlier
            // load from piling up.
            _comboData.Clear();
            if (_penNo == 101001)
            {
                if (_formYear >= 2000)
                {
                    _comboData.AddSchAComboListRow("Standard", 0);
                    _comboData.AddSchAComboListRow("Option 1", 1);
                    // Option 2 is offered only when the tax-exempt flag is 0. With ATaxEx at 1, a
                    // saved AOptSel of 2 has no matching item in the list.
                    if (_schACorp.ATaxEx == 0)
                    {
                        _comboData.AddSchAComboListRow("Option 2", 2);
                    }
                    // Marks the just-added option rows as unchanged.
                    _comboData.AcceptChanges();

                    _scheduleA.chkData1.Checked = (_schACorp.ATaxEx == 1);
                    // ValueMember and DisplayMember name the OptionCode and OptionDesc columns.
                    // The selection is set after binding so it can match a loaded item.
                    _scheduleA.cmbData2.DataSource = _comboData;
                    _scheduleA.cmbData2.ValueMember = "OptionCode";
                    _scheduleA.cmbData2.DisplayMember = "OptionDesc";
                    _scheduleA.cmbData2.SelectedValue = _schACorp.AOptSel;
                    _scheduleA.chkData3.Checked = (_schACorp.APSCorp == 1);
                }
            }
            else
            {
                if (_formYear >= 2000)
                {
                    // Filing status codes 1 to 4 are the values matched against the FileStatus
                    // stored on the individual row.
                    _comboData.AddSchAComboListRow("Single", 1);
                    _comboData.AddSchAComboListRow("Married", 2);
                    _comboData.AddSchAComboListRow("Married Filing Separately", 3);
                    _comboData.AddSchAComboListRow("Head of Household", 4);

                    _scheduleA.cmbData2.DataSource = _comboData;
                    _scheduleA.cmbData2.ValueMember = "OptionCode";
                    _scheduleA.cmbData2.DisplayMember = "OptionDesc";
                    _scheduleA.cmbData2.SelectedValue = _schAInd.FileStatus;
                    _scheduleA.chkData1.Checked = (_schAInd.EstateTrust == 1);
                    // The exemption count is shown as text in the box placed over the combo's
                    // position.
                    _scheduleA.txtData3.Text = _schAInd.ExemQty.ToString();
                }
            }
            // Cleared only on normal return, after every control above has been set.
            _loadMis = false;
        }

        /// <summary>
        /// Builds the map SaveData uses for the Form 2220 Schedule A grid of the current form
        /// year: each input row of a part maps its period columns (a) to (d) to the
        /// PenEstCorpSchedA fields ending in 1 to 4. The rows follow the LoadGrid layouts
        /// (2007 on, 2003 to 2006, 2000 to 2002).
        /// </summary>
        void Load2220DataMaps()
        {
            // A fresh table each load. corpInd 1 marks the corporate maps.
            _fieldMaps = new PenaltySystemData.FieldMapsDataTable();
            if (_formYear >= 2007)
            {
                // Each call maps one grid row. For example, (1, 1, 1, "ATaxIncP") stores row 2 and
                // columns 4 to 7 as ATaxIncP1 to ATaxIncP4.
                AddFieldMaps(1, 1, 1, "ATaxIncP");
                AddFieldMaps(1, 1, 4, "AExtraP");
                AddFieldMaps(1, 1, 7, "AAMTP");
                AddFieldMaps(1, 1, 8, "AOthTaxP");
                AddFieldMaps(1, 1, 10, "ACredP");
                // Part II grid rows 0 to 3 and 5 to 7 hold the seasonal income lines, and row 4
                // has no mapped fields.
                AddFieldMaps(2, 1, 1, "STaxIncA");
                AddFieldMaps(2, 1, 2, "STaxIncB");
                AddFieldMaps(2, 1, 3, "STaxIncC");
                AddFieldMaps(2, 1, 4, "STaxIncD");
                AddFieldMaps(2, 1, 6, "STaxIncE");
                AddFieldMaps(2, 1, 7, "STaxIncF");
                AddFieldMaps(2, 1, 8, "STaxIncG");
                AddFieldMaps(2, 1, 15, "SExtraP");
                AddFieldMaps(2, 1, 24, "SAMTP");
                AddFieldMaps(2, 1, 25, "SOthTaxP");
                AddFieldMaps(2, 1, 27, "SCredP");
                // Part III maps a single row, the required installments, at grid row 4 for these
                // years.
                AddFieldMaps(3, 1, 4, "SReqInstP");
            }
            else if (_formYear >= 2003)
            {
                // These years have no AExtraP line, so the AMT, other tax and credit rows sit two
                // rows earlier than from 2007 (7, 8 and 10 become 5, 6 and 8).
                AddFieldMaps(1, 1, 1, "ATaxIncP");
                AddFieldMaps(1, 1, 5, "AAMTP");
                AddFieldMaps(1, 1, 6, "AOthTaxP");
                AddFieldMaps(1, 1, 8, "ACredP");
                AddFieldMaps(2, 1, 1, "STaxIncA");
                AddFieldMaps(2, 1, 2, "STaxIncB");
                AddFieldMaps(2, 1, 3, "STaxIncC");
                AddFieldMaps(2, 1, 4, "STaxIncD");
                AddFieldMaps(2, 1, 6, "STaxIncE");
                AddFieldMaps(2, 1, 7, "STaxIncF");
                AddFieldMaps(2, 1, 8, "STaxIncG");
                // Without SExtraP, the Part II tax rows likewise move up by two, from 24, 25 and
                // 27 to 22, 23 and 25.
                AddFieldMaps(2, 1, 22, "SAMTP");
                AddFieldMaps(2, 1, 23, "SOthTaxP");
                AddFieldMaps(2, 1, 25, "SCredP");
                AddFieldMaps(3, 1, 4, "SReqInstP");
            }
            else
            {
                // Before 2003 the "other taxes" line is the only tax input and is kept in the AMT
                // fields.
                AddFieldMaps(1, 1, 1, "ATaxIncP");
                AddFieldMaps(1, 1, 5, "AAMTP");
                AddFieldMaps(1, 1, 7, "ACredP");
                AddFieldMaps(2, 1, 1, "STaxIncA");
                AddFieldMaps(2, 1, 2, "STaxIncB");
                AddFieldMaps(2, 1, 3, "STaxIncC");
                AddFieldMaps(2, 1, 4, "STaxIncD");
                AddFieldMaps(2, 1, 6, "STaxIncE");
                AddFieldMaps(2, 1, 7, "STaxIncF");
                AddFieldMaps(2, 1, 8, "STaxIncG");
                AddFieldMaps(2, 1, 22, "SAMTP");
                AddFieldMaps(2, 1, 24, "SCredP");
                // Part III's required installments sit at grid row 2 here, against row 4 in later
                // years.
                AddFieldMaps(3, 1, 2, "SReqInstP");
            }
        }

        /// <summary>
        /// Builds the map SaveData uses for the Form 2210 Schedule AI grid of the current form
        /// year, mapping the input rows to the PenEstIndSchedAI fields ending in 1 to 4. The rows
        /// follow the LoadGrid layouts (2019 on, 2018, 2000 to 2017).
        /// </summary>
        void Load2210DataMaps()
        {
            _fieldMaps = new PenaltySystemData.FieldMapsDataTable();
            AddFieldMaps(1, 2, 0, "TaxIncP");
            AddFieldMaps(1, 2, 3, "DedP");
            AddFieldMaps(1, 2, 6, "StanDedP");
            // From 2018 two extra rows push other taxes, credits and required installments down by
            // two: 13, 15 and 21 become 15, 17 and 23.
            if (_formYear >= 2018)
            {
                if (_formYear >= 2019)
                {
                    // The qualified business income deduction row 8 is mapped from 2019 only.
                    AddFieldMaps(1, 2, 8, "QualBusIncDedP");
                }
                AddFieldMaps(1, 2, 11, "ExOverP");
                AddFieldMaps(1, 2, 15, "OthTaxP");
                AddFieldMaps(1, 2, 17, "CredP");
                AddFieldMaps(1, 2, 23, "ReqInstP");
            }
            else
            {
                AddFieldMaps(1, 2, 13, "OthTaxP");
                AddFieldMaps(1, 2, 15, "CredP");
                AddFieldMaps(1, 2, 21, "ReqInstP");
            }
            // Part II maps the self-employment and wage rows at grid rows 0 and 2, the same in
            // every year.
            AddFieldMaps(2, 2, 0, "SelfP");
            AddFieldMaps(2, 2, 2, "SSWageP");
        }

        /// <summary>
        /// Maps grid columns 3 to 6 of a zero-based grid row to fieldPrefix + 1 to 4, stored with
        /// one-based row and column numbers.
        /// </summary>
        void AddFieldMaps(int partNo, int corpInd, int gridRow, string fieldPrefix)
        {
            // Example: gridRow 4 with prefix SReqInstP adds four rows, all at stored row 5, with
            // columns 4, 5, 6 and 7 named SReqInstP1, SReqInstP2, SReqInstP3 and SReqInstP4.
            for (int col = _val1; col <= _val4; col++)
            {
                _fieldMaps.AddFieldMapsRow(partNo, _formYear, corpInd, gridRow + 1, col + 1, fieldPrefix + (col - _val1 + 1));
            }
        }

        /// <summary>
        /// Unboxes a value as a double, as the other spread processors do; a null or non-double
        /// value gives 0.
        /// </summary>
        private double GetCellDouble(object val)
        {
            // A cast from object only unboxes an exact boxed double. A boxed int 5 or a decimal
            // throws InvalidCastException and returns 0, not 5. Null throws NullReferenceException
            // and also returns 0.
            try
            {
                return (double)val;
            }
            catch
            {
                return 0;
            }
        }
    }
}
