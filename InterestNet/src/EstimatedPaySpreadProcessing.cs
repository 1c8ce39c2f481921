/*
 * Holds the state behind the estimated-payment penalty screen. It keeps the three controls passed
 * to the constructor, the current module and penalty numbers, tax-year dates and amounts, and
 * cached penalty rows, and exposes many of them through properties. TxnFiltered builds a fresh
 * copy of the current module's non-excluded transcript rows from the IntNetCtrls data.
 * LoadPart1Grid writes the Part 1 exception lines into the form's first spread: the form year
 * picks the line labels and wording, and the exception number on the corporate calculation row
 * picks which boxes are ticked and whether the override label shows. The corporate row must be set
 * before LoadPart1Grid runs. After SetObjectNull, members that use the cleared references can no
 * longer be called.
 */
namespace InterestNet
{
    using System; //1.7
    using System.Windows.Forms; //1.6
    using System.Drawing; //1.4
    using System.Data; //1.9
    using System.Data.Common; //.1
    using System.Collections; //1.9
    using System.ComponentModel; //1.8
    using System.Linq; 
    using TypedDataSets;
    using InterestNetSingleton;
    using FarPoint;
    using FarPoint.Win;
    using FarPoint.Win.Spread;
    using FarPoint.Win.Spread.CellType;
    using System.Collections.Generic;

    public sealed partial class EstimatedPaySpreadProcessing
    {

        public event ProcessOnLoadDlgt processOnLoad;

        // References to module objects

        #region fields
        private EstimatedPaymentParts124Ctrl _estPayForm;
        /// <summary>
        /// Processing control whose lblExceptionOverride LoadPart1Grid shows or hides.
        /// </summary>
        private EstimatedPaymentProcessing _estPayProc;
        private ModOptionEstPenaltyCtrl _modOpt;
        /// <summary>
        /// Corporate calculation row that supplies ExcNo and LargeCorp to LoadPart1Grid, which
        /// reads it without a null check, so it must be assigned first.
        /// </summary>
        private dsPenEstPayCorp.PenEstCorpCalcRow _penEstCompCalc;
        private dsPenEstPayInd.PenEstIndCalcRow _penEstIndCalc;
        private dsModule.ModuleRow _module;
        private dsModule.PenaltySummaryRow _penalty;
        private dsModule.PenaltySummaryDataTable _penaltySummary;
        private PenaltySystemData _estPayData;
        private PenaltySystemData.SchASpreadLinesDataTable _schASpreadLines;

        /// <summary>
        /// Application-wide singleton instance, fetched once when the object is built.
        /// </summary>
        private InterestNetSingleton.IntNetAppObj _ind = InterestNetSingleton.IntNetAppObj.Instance;

        /// <summary>
        /// Created empty in the constructor and replaceable through IC; TxnFiltered reads the
        /// Transcript table of its DMIModule.
        /// </summary>
        private IntNetCtrls _IC;

        private int _modNo;

        private int _penNo;

        /// <summary>
        /// Module shown before the current one. The ModNo setter writes it only when moving away
        /// from a nonzero module, and LastModule can also set it directly.
        /// </summary>
        private int _lastModNo;

        /// <summary>
        /// Read by LoadPart1Grid: a value of 10 keeps the override label hidden even when
        /// _exceptionOverride is true.
        /// </summary>
        private int _exceptioncode;

        /// <summary>
        /// Raised by LoadPart1Grid when a ticked exception comes from an ExcNo above 9; that method
        /// sets it to true and never back to false.
        /// </summary>
        private bool _exceptionOverride;


        /// <summary>
        /// Starts true and is set to true again in the constructor.
        /// </summary>
        private bool initialstartup = true;


        private int _formYear;
        private int _tcList;
        private DateTime _taxYearEnd;
        private DateTime _taxYearStart;
        private DateTime _returnDue;
        private DateTime _runTo;
        private DateTime _dateOfDeath;


        private SchedAReturnValues _sarv;


        private bool _noFiles;


        private double _curryrpercent;
        private double _prevYearPercent;
        private double _prevTaxAmount;
        private double _percsubtotal;
        private double _totalDue;
        private double unadjustedamt;
        private double increaseamount;

        private double valueForSchedA;
        private bool _callFromCheckBox;

        private int _NRAlian;
        private int _farmFish;
        private int _noPriorRet;
        private int _ShortType;

        private int _ExpectedEarlyTerm;

        private bool _dateError;

        private double penaltiyExistsSum = 0.0;
        private int installmentperiods = 0;
        private int _assetsBillion;
        private bool _priorTaxUsedLCU;
        private bool _dateChange;
        private double inst_per_105_percent = 0.0;
        private int _septYear = 0;

        private int _defaultFormYear;

        private DateTime _calcInstDate1; // calculated due date for installment for line 33a
        private DateTime _calcInstDate2;
        private DateTime _calcInstDate3;
        private DateTime _calcInstDate4;
        private DateTime _calcInstDate6;
        private int _defper;

        private int _perMonths = 12;

        private bool SetShortTypeDefault = false;
        private int _startOfDeferredPeriod = 2099;
        private double doublespace = 1.8;
        private double tripplespace = 2.5;
        private double fourspace = 3.5;
        /// <summary>
        /// The default of 15 is replaced in the constructor by the form's Grid2Height.
        /// </summary>
        private double gridrowheight = 15d;
        public double inst_Multi = 0.0;

        private Color _color1Light = Color.FromArgb(236, 233, 216);
        private Color _color1Dark = Color.FromArgb(209, 202, 163);
        private Color _color2Light = Color.FromArgb(215, 215, 215);
        private Color _color2dark = Color.FromArgb(185, 185, 185);
        private Color _colorAccemt = Color.FromArgb(255, 255, 128);

        private int _part1GridRowQty;
        private int _part2GridRowQty;
        private int _part4GridRowQty;
        private int _maxFormYear = 2020;

        private bool _bailOut;
        private bool SettingSize;

        private string priorTaxNote = "The required annual payment amount may not be based on prior year tax if the prior tax year was not for a full 12 month period.";
        private string InitShortChecked = "Changing the 'Short Period Type' in the period will cause the installment dates to change and will delete most of the payment, exception, and withholdings assignments made (either linked transactions or overrides). \n\n Procede with change?";
        private string InitShortUnChecked = "Changing the 'Short Period Type' in the period will cause the installment dates to and payment assignments to be reset.\n\nIn additition, if a taxpayer filing a short period return wishes to use tax from the prior year to determine the required annual payment, the tax for the prior period must be adjusted by dividing the tax by 12 and multiplying the result by the number of months in the short period. \n\n Procede with change?";

        bool reloadSpread1 = false;
        bool reloadSpread2 = false;
        bool reloadSpread4 = false;
        PenTranType _txnType;
        List<int> penexist = new List<int>();
        List<int> _formYears = new List<int>();
        private int _quarterSelect;
        private double _currentExceptAmount1;
        private double _currentExceptAmount2;
        private double _currentExceptAmount3;
        private double _currentExceptAmount4;
        private double _currentExceptAmount6;
        #endregion fields

        #region Enum types
        private enum Rates : int
        {
            BillionDollar = 27,
            Corp = 15,
            PriorDB = 19,
            PriorDD = 21,
            PriorEx = 23,
            Standard = 3,
            PartPay = 9,
            PriorTaxNotPermitted = 11
        }

        private enum PartOneLinesPre2005 : int
        {
            PriorYearTaxExc = 3,  // "Use prior year's tax to figure the penalty.  The nontaxable portion of farm income for the prior year must be figured using the prior year's tax rates."
        }

        private enum PartOneLinesPre1983 : int
        {
            Exception1 = 1,
            Exception2 = 2,
            Exception3 = 11,
            Exception4 = 12
        }

        /// <summary>
        /// Values equal the line labels 6, 7 and 8 that LoadPart1Grid writes for form years 2005
        /// and later, and the member comments repeat those rows' text.
        /// </summary>
        private enum PartOneLines2007B : int
        {
            Line6 = 6, // "The corporation is using the adjusted seasonal installment method."
            Line7 = 7, // "The corporation is using the annualized income installment method."
            Line8 = 8, // "The corporation is a \"large corporation\" figuring its first installment based on the prior year's tax."
        }

        /// <summary>
        /// Numbering and member comments match the Part 1 rows written for form years 2003 and
        /// 2004, in the same order: seasonal, annualized, large corporation.
        /// </summary>
        private enum PartOneLines2005amended : int
        {
            Exception1 = 1, // The corporation is using the adjusted seasonal installment method.
            Exception2 = 2, // The corporation is using the annualized income installment method.
            Exception3 = 3, // (but only if the taxpayer elects) The corporation is a \"large corporation\" figuring its first installment based on the prior year's tax."
        }

        /// <summary>
        /// Builds a new typed table of the current module's transcript rows on every get, so the
        /// result should be cached by the caller when it is used repeatedly.
        /// </summary>
        public TypedDataSets.dsModule.TranscriptDataTable TxnFiltered
        {
            get
            {
                // The filter keeps rows whose ModNo equals _modNo and whose Excluded column is 0;
                // CurrentRows leaves out deleted rows. With _modNo 5 the filter reads "ModNo=5 and
                // Excluded=0".
                DataView dv = new DataView(_IC.DMIModule.Transcript, "ModNo=" + _modNo.ToString() + " and Excluded=0"
                      , "", DataViewRowState.CurrentRows);
                TypedDataSets.dsModule.TranscriptDataTable dt = new TypedDataSets.dsModule.TranscriptDataTable();
                // ToTable copies the view, and Merge moves those rows into a typed table so typed
                // accessors work; edits to the returned table do not reach the shared Transcript
                // table.
                dt.Merge(dv.ToTable());
                return dt;
            }
        }


        #endregion enum Types

        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="estPayForm">form display</param>
        /// <param name="estPayProc">procession control</param>
        /// <param name="modOpt">Module parameters modification for penalty</param>

        public EstimatedPaySpreadProcessing(Control estPayForm,
                                       Control estPayProc,
                                       Control modOpt)
        {
            // Direct casts throw InvalidCastException if a control of another type is passed. A
            // null argument passes the cast but fails later.
            _estPayForm = (EstimatedPaymentParts124Ctrl)estPayForm;
            _estPayProc = (EstimatedPaymentProcessing)estPayProc;
            _modOpt = (ModOptionEstPenaltyCtrl)modOpt;

            // Starts with an empty typed dataset, separate from the IntNetCtrls data.
            _estPayData = new TypedDataSets.PenaltySystemData();
            initialstartup = true;
            _IC = new IntNetCtrls();
            // Must come after the cast above because it reads from the form; a null estPayForm
            // throws NullReferenceException here.
            gridrowheight = _estPayForm.Grid2Height;
        }


        /// <summary>
        /// Drops the references to the three controls and to the cached rows, tables and dataset.
        /// _IC, _ind and the scalar fields are left as they are. Afterwards LoadPart1Grid and the
        /// row-returning properties fail or return null.
        /// </summary>
        public void SetObjectNull()
        {
            _estPayForm = null;
            _estPayProc = null;
            _modOpt = null;
            _penEstCompCalc = null;
            _penEstIndCalc = null;
            _module = null;
            _penalty = null;
            _penaltySummary = null;
            _estPayData = null;
            _schASpreadLines = null;
        }


        #endregion constructor

        #region properties

        public IntNetCtrls IC
        {
            set { _IC = value; }
            get { return (_IC); }

        }

        /// <summary>
        /// Module number of penalty calculation to display
        /// </summary>
        public int ModNo
        {
            get { return _modNo; }
            set
            {
                // ModNo reads the old _modNo here, so the previous number is kept only when it was
                // nonzero and differs from the new one. Going 0 to 5 leaves LastModule unchanged,
                // 5 to 7 stores 5, and 7 to 7 changes nothing.
                if (value != _modNo && ModNo != 0)
                {
                    _lastModNo = _modNo;
                }
                _modNo = value;
            }
        }

        /// <summary>
        /// Penalty number to diplay
        /// </summary>
        public int PenNo { get { return (_penNo); } set { _penNo = value; } }

        /// <summary>
        /// Form year for the taxpayer to display
        /// </summary>
        public int FormYear { get { return (_formYear); } set { _formYear = value; } }
        /// <summary>
        /// Current Year's Percent to penalize
        /// </summary>
        public double CurrYrPercent { get { return (_curryrpercent); } set { _curryrpercent = value; } }
        /// <summary>
        /// Schedule A pay spread return values
        /// </summary>
        public SchedAReturnValues SchARtnValues
        {
            get { return _sarv; }
            set { _sarv = value; }
        }

        /// <summary>
        /// Penalty summary to walk around penalty
        /// </summary>
        public dsModule.PenaltySummaryDataTable PenaltySummary
        {
            get { return _penaltySummary; }
        }

        /// <summary>
        /// Transcript list control
        /// </summary>
        public int TcList { get { return (_tcList); } }

        /// <summary>
        /// Interet data files required for form year are missing or cannot be retrieved
        /// </summary>
        public bool NoFiles { get { return (_noFiles); } }

        /// <summary>
        /// Module for the last computed penalty calculated
        /// </summary>
        public int LastModule { get { return _lastModNo; } set { _lastModNo = value; } }

        /// <summary>
        /// Return Due date for the taxpayer's return for the corresponding tax year
        /// </summary>
        public DateTime DueDate { get { return _returnDue; } }
        /// <summary>
        /// Return start of year date for the taxpayer's return for the corresponding tax year
        /// </summary>
        public DateTime StartDate { get { return _taxYearStart; } }

        /// <summary>
        /// Return end of year date for the taxpayer's return for the corresponding tax year
        /// </summary>
        public DateTime TaxYearEnd { get { return _taxYearEnd; } }

        /// <summary>
        /// Exception code datafield
        /// </summary>

        public int ExcptionCode { get { return (_exceptioncode); } }

        /// <summary>
        /// Exception override field to display if exception has been changed in input 
        /// </summary>

        public bool ExceptionOverride { get { return (_exceptionOverride); } }

        /// <summary>
        /// Exposes valueForSchedA. No member shown here assigns it, so it reads 0 until it is set.
        /// </summary>
        public double ValueFromScheduleA { get { return valueForSchedA; } }

        /// <summary>
        /// dataset field of corperation estimated pay spread
        /// </summary>
        public dsPenEstPayCorp.PenEstCorpCalcRow PenEstCorpCalc { get { return (_penEstCompCalc); } }

        /// <summary>
        /// dataset field of individual estimated pay spread
        /// </summary>
        public dsPenEstPayInd.PenEstIndCalcRow PenEstIndCalc { get { return (_penEstIndCalc); } }

        /// <summary>
        /// flag for calling function from checkbox to use for testing 
        /// </summary>

        public bool CallFromCheckBox { get { return _callFromCheckBox; } }

        /// <summary>
        /// Pay to Schedule Spread work table
        /// </summary>
        public PenaltySystemData.SchASpreadLinesDataTable SchASpreadLines
        {
            get { return _schASpreadLines; }
        }

        /// <summary>
        /// Exposes installmentperiods, which starts at 0.
        /// </summary>
        public int NumberOfInstallments
        {
            get { return (installmentperiods); }
        }


        public int ShortPeriodType { get { return (_ShortType); } }

        public int ExpectedEarlyTermination { get { return (_ExpectedEarlyTerm); } }


        /// <summary>
        /// The only scalar flag here with a public setter, so outside code can raise or clear the
        /// date error.
        /// </summary>
        public bool DateError { get { return (_dateError); } set { _dateError = value; } }

        /// <summary>
        /// Months in the tax period
        /// </summary>
        public int PerMonths { get { return _perMonths; } }
        #endregion  properties

        #region helper methods

        /// <summary>
        /// Returns true when code equals any listed value; an empty list gives false. Callers may
        /// pass an explicit array or separate values through params.
        /// </summary>
        private bool InList(int code, params int[] intList)
        {
            return (intList.Contains(code));
        }


        #region Part1
        /// <summary>
        /// Fills the Part 1 spread for the current _formYear from _penEstCompCalc and may set
        /// _exceptionOverride and show the override label on the processing control. The checkbox
        /// rows share one rule: an exception line is ticked when ExcNo is in that line's list, and
        /// each list pairs a code n with n + 10. A ticked line whose code is above 9 counts as an
        /// override.
        /// </summary>
        public void LoadPart1Grid()
        {
            // Resets every row to Grid1Height before the cells are written.
            foreach (Row tmprow in _estPayForm.sprPart1_Sheet1.Rows)
            {
                _estPayForm.sprPart1_Sheet1.Rows[tmprow.Index].Height = _estPayForm.Grid1Height;
            }

            // Year bands: 2005 and later, 2003 to 2004, 1988 to 2002, 1983 to 1987, and 1982 or
            // earlier. Only the 1983 to 1987 band fills a fourth row.
            if (_formYear >= 2005)
            {
                _estPayForm.sprPart1_Sheet1.Cells[0, 0].Value = "6";
                // Seasonal line. For ExcNo 15 in form year 2010 this row and the annualized row
                // below are both ticked, and because 15 > 9 the override is raised. ExcNo 5 ticks
                // the same two rows without an override.
                if (InList(_penEstCompCalc.ExcNo, new int[] { 2, 5, 12, 15 }))
                {
                    _estPayForm.sprPart1_Sheet1.Cells[0, 1].Value = true;
                    // Codes above 9 are the override forms of the codes below 10 in the same list,
                    // for example 12 for 2.
                    if (_penEstCompCalc.ExcNo > 9)
                    {
                        _exceptionOverride = true;
                        // Shows the label only when an override was found and the exception code
                        // is not 10; it never hides a label already shown.
                        _estPayProc.lblExceptionOverride.Visible = _exceptionOverride && _exceptioncode != 10;
                    }
                }
                else
                    _estPayForm.sprPart1_Sheet1.Cells[0, 1].Value = false;
                _estPayForm.sprPart1_Sheet1.Cells[0, 2].Value = "The corporation is using the adjusted seasonal installment method.";

                _estPayForm.sprPart1_Sheet1.Cells[1, 0].Value = "7";
                if (InList(_penEstCompCalc.ExcNo, new int[] { 1, 5, 11, 15 }))
                {
                    _estPayForm.sprPart1_Sheet1.Cells[1, 1].Value = true;
                    if (_penEstCompCalc.ExcNo > 9)
                    {
                        _exceptionOverride = true;
                        _estPayProc.lblExceptionOverride.Visible = _exceptionOverride && _exceptioncode != 10;
                    }
                }
                else
                    _estPayForm.sprPart1_Sheet1.Cells[1, 1].Value = false;
                _estPayForm.sprPart1_Sheet1.Cells[1, 2].Value = "The corporation is using the annualized income installment method.";

                _estPayForm.sprPart1_Sheet1.Cells[2, 0].Value = "8";
                // Large-corporation line is ticked only when LargeCorp is exactly 1. Unlike the
                // exception lines, this row never sets the override flag.
                _estPayForm.sprPart1_Sheet1.Cells[2, 1].Value = _penEstCompCalc.LargeCorp == 1;
                _estPayForm.sprPart1_Sheet1.Cells[2, 2].Value = "The corporation is a \"large corporation\" figuring its first installment based on the prior year's tax.";
            }
            else if (InList(_formYear, new int[] { 2003, 2004 }))
            {
                // Same rows, lists and text as the 2005+ band, but labelled "1 ", "2 " and "3 "
                // with a trailing space.
                _estPayForm.sprPart1_Sheet1.Cells[0, 0].Value = "1 ";
                if (InList(_penEstCompCalc.ExcNo, new int[] { 2, 5, 12, 15 }))
                {
                    _estPayForm.sprPart1_Sheet1.Cells[0, 1].Value = true;
                    if (_penEstCompCalc.ExcNo > 9)
                    {
                        _exceptionOverride = true;
                        _estPayProc.lblExceptionOverride.Visible = _exceptionOverride && _exceptioncode != 10;
                    }
                }
                else
                    _estPayForm.sprPart1_Sheet1.Cells[0, 1].Value = false;
                _estPayForm.sprPart1_Sheet1.Cells[0, 2].Value = "The corporation is using the adjusted seasonal installment method.";

                _estPayForm.sprPart1_Sheet1.Cells[1, 0].Value = "2 ";
                if (InList(_penEstCompCalc.ExcNo, new int[] { 1, 5, 11, 15 }))
                {
                    _estPayForm.sprPart1_Sheet1.Cells[1, 1].Value = true;
                    if (_penEstCompCalc.ExcNo > 9)
                    {
                        _exceptionOverride = true;
                        _estPayProc.lblExceptionOverride.Visible = _exceptionOverride && _exceptioncode != 10;
                    }
                }
                else
                    _estPayForm.sprPart1_Sheet1.Cells[1, 1].Value = false;
                _estPayForm.sprPart1_Sheet1.Cells[1, 2].Value = "The corporation is using the annualized income installment method.";

                _estPayForm.sprPart1_Sheet1.Cells[2, 0].Value = "3 ";
                _estPayForm.sprPart1_Sheet1.Cells[2, 1].Value = _penEstCompCalc.LargeCorp == 1;
                _estPayForm.sprPart1_Sheet1.Cells[2, 2].Value = "The corporation is a \"large corporation\" figuring its first installment based on the prior year's tax.";
            }
            else if (DataUtil.Between(_formYear, 1988, 2002))
            {
                // Rows 0 and 1 are swapped against the later bands: annualized (codes 1, 5, 11,
                // 15) comes first and seasonal (2, 5, 12, 15) second. ExcNo 11 therefore ticks row
                // 0 here but row 1 for 2003 onward.
                _estPayForm.sprPart1_Sheet1.Cells[0, 0].Value = "1 ";
                if (InList(_penEstCompCalc.ExcNo, new int[] { 1, 5, 11, 15 }))
                {
                    _estPayForm.sprPart1_Sheet1.Cells[0, 1].Value = true;
                    if (_penEstCompCalc.ExcNo > 9)
                    {
                        _exceptionOverride = true;
                        _estPayProc.lblExceptionOverride.Visible = _exceptionOverride && _exceptioncode != 10;
                    }
                }
                else
                    _estPayForm.sprPart1_Sheet1.Cells[0, 1].Value = false;
                _estPayForm.sprPart1_Sheet1.Cells[0, 2].Value = "The corporation is using the annualized income installment method.";

                _estPayForm.sprPart1_Sheet1.Cells[1, 0].Value = "2 ";
                if (InList(_penEstCompCalc.ExcNo, new int[] { 2, 5, 12, 15 }))
                {
                    _estPayForm.sprPart1_Sheet1.Cells[1, 1].Value = true;
                    if (_penEstCompCalc.ExcNo > 9)
                    {
                        _exceptionOverride = true;
                        _estPayProc.lblExceptionOverride.Visible = _exceptionOverride && _exceptioncode != 10;
                    }
                }
                else
                    _estPayForm.sprPart1_Sheet1.Cells[1, 1].Value = false;
                _estPayForm.sprPart1_Sheet1.Cells[1, 2].Value = "The corporation is using the adjusted seasonal installment method.";

                _estPayForm.sprPart1_Sheet1.Cells[2, 0].Value = "3 ";
                _estPayForm.sprPart1_Sheet1.Cells[2, 1].Value = _penEstCompCalc.LargeCorp == 1;
                _estPayForm.sprPart1_Sheet1.Cells[2, 2].Value = "The corporation is a \"large corporation\" figuring its first installment based on the prior year's tax.";
            }
            else if (InList(_formYear, new int[] { 1983, 1984, 1985, 1986, 1987 }))
            {

                // Four lines in this band: prior-year tax (3, 7, 13, 17), prior-year tax at
                // current rates (4, 8, 14, 18), annualized income (1, 5, 11, 15) and recurring
                // seasonal income.
                _estPayForm.sprPart1_Sheet1.Cells[0, 0].Value = "1 ";
                if (InList(_penEstCompCalc.ExcNo, new int[] { 3, 7, 13, 17 }))
                {
                    _estPayForm.sprPart1_Sheet1.Cells[0, 1].Value = true;
                    if (_penEstCompCalc.ExcNo > 9)
                    {
                        _exceptionOverride = true;
                        _estPayProc.lblExceptionOverride.Visible = _exceptionOverride && _exceptioncode != 10;
                    }
                }
                else
                    _estPayForm.sprPart1_Sheet1.Cells[0, 1].Value = false;
                _estPayForm.sprPart1_Sheet1.Cells[0, 2].Value = "Exception 1, prior year's tax.";

                _estPayForm.sprPart1_Sheet1.Cells[1, 0].Value = "2 ";
                if (InList(_penEstCompCalc.ExcNo, new int[] { 4, 8, 14, 18 }))
                {
                    _estPayForm.sprPart1_Sheet1.Cells[1, 1].Value = true;
                    if (_penEstCompCalc.ExcNo > 9)
                    {
                        _exceptionOverride = true;
                        _estPayProc.lblExceptionOverride.Visible = _exceptionOverride && _exceptioncode != 10;
                    }
                }
                else
                    _estPayForm.sprPart1_Sheet1.Cells[1, 1].Value = false;
                _estPayForm.sprPart1_Sheet1.Cells[1, 2].Value = "Exception 2, prior year's tax using current rates.";

                _estPayForm.sprPart1_Sheet1.Cells[2, 0].Value = "3 ";
                if (InList(_penEstCompCalc.ExcNo, new int[] { 1, 5, 11, 15 }))
                {
                    _estPayForm.sprPart1_Sheet1.Cells[2, 1].Value = true;
                    if (_penEstCompCalc.ExcNo > 9)
                    {
                        _exceptionOverride = true;
                        _estPayProc.lblExceptionOverride.Visible = _exceptionOverride && _exceptioncode != 10;
                    }
                }
                else
                    _estPayForm.sprPart1_Sheet1.Cells[2, 1].Value = false;
                _estPayForm.sprPart1_Sheet1.Cells[2, 2].Value = "Exception 3, tax on annualized income.";

                _estPayForm.sprPart1_Sheet1.Cells[3, 0].Value = "4 ";
                if (InList(_penEstCompCalc.ExcNo, new int[] { 2, 5, 7, 8, 12, 15, 17, 18 }))
                {
                    _estPayForm.sprPart1_Sheet1.Cells[3, 1].Value = true;
                    if (_penEstCompCalc.ExcNo > 9)
                    {
                        _exceptionOverride = true;
                        _estPayProc.lblExceptionOverride.Visible = _exceptionOverride && _exceptioncode != 10;
                    }
                }
                else
                    _estPayForm.sprPart1_Sheet1.Cells[3, 1].Value = false;
                _estPayForm.sprPart1_Sheet1.Cells[3, 2].Value = "Additional exception for recurring adjusted seasonal income.";
            }
            else if (_formYear <= 1982)
            {
                // Only rows 0 to 2 are written for 1982 and earlier, using the same lists and text
                // as the first three rows of the 1983 to 1987 band; row 3 keeps whatever the sheet
                // already held.
                _estPayForm.sprPart1_Sheet1.Cells[0, 0].Value = "1 ";
                if (InList(_penEstCompCalc.ExcNo, new int[] { 3, 7, 13, 17 }))
                {
                    _estPayForm.sprPart1_Sheet1.Cells[0, 1].Value = true;
                    if (_penEstCompCalc.ExcNo > 9)
                    {
                        _exceptionOverride = true;
                        _estPayProc.lblExceptionOverride.Visible = _exceptionOverride && _exceptioncode != 10;
                    }
                }
                else
                    _estPayForm.sprPart1_Sheet1.Cells[0, 1].Value = false;
                _estPayForm.sprPart1_Sheet1.Cells[0, 2].Value = "Exception 1, prior year's tax.";

                _estPayForm.sprPart1_Sheet1.Cells[1, 0].Value = "2 ";
                if (InList(_penEstCompCalc.ExcNo, new int[] { 4, 8, 14, 18 }))
                {
                    _estPayForm.sprPart1_Sheet1.Cells[1, 1].Value = true;
                    if (_penEstCompCalc.ExcNo > 9)
                    {
                        _exceptionOverride = true;
                        _estPayProc.lblExceptionOverride.Visible = _exceptionOverride && _exceptioncode != 10;
                    }
                }
                else
                    _estPayForm.sprPart1_Sheet1.Cells[1, 1].Value = false;
                _estPayForm.sprPart1_Sheet1.Cells[1, 2].Value = "Exception 2, prior year's tax using current rates.";

                _estPayForm.sprPart1_Sheet1.Cells[2, 0].Value = "3 ";
                if (InList(_penEstCompCalc.ExcNo, new int[] { 1, 5, 11, 15 }))
                {
                    _estPayForm.sprPart1_Sheet1.Cells[2, 1].Value = true;
                    if (_penEstCompCalc.ExcNo > 9)
                    {
                        _exceptionOverride = true;
                        _estPayProc.lblExceptionOverride.Visible = _exceptionOverride && _exceptioncode != 10;
                    }
                }
                else
                    _estPayForm.sprPart1_Sheet1.Cells[2, 1].Value = false;
                _estPayForm.sprPart1_Sheet1.Cells[2, 2].Value = "Exception 3, tax on annualized income.";

            }
            // Repaints the spread so the new values show at once.
            _estPayForm.sprPart1.Update();

        }



        #endregion Part1

        #endregion helper methods
    }
}
