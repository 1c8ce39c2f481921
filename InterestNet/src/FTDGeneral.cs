/*
 * Implements the general view of the failure to deposit penalty as a user control that edits one
 * module at a time. LoadControl takes the module in ModNo and derives its penalty number, TIN and
 * tax period. It copies the module's calculation rows from the shared data set into _activeCalcs,
 * and LoadCalc copies the per-calculation tables into local tables; LoadCalc and RefreshGrids then
 * show one calculation. Edits change only these local copies, the penalty summary and rows added
 * directly to the data set, until btnSave_Click merges the changes back and raises savePenalty;
 * btnCancel_Click rejects every data set change and reloads. Computing is left to the parent:
 * Compute and Optimize raise process, and results come back through ResultReg, ResultOpt and the
 * result properties.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using DMICustomMessageBox;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// General view of the failure to deposit penalty: the module's form and tax period, the
    /// penalty calculations of the module, the deposit settings of the selected calculation
    /// (depositor status, electronic deposit, state, net tax due, base period code, waiver), the
    /// return due and compute through dates, the credits and liabilities of the calculation and
    /// the regular and optimized results. The other FTD views work on the per-calculation tables
    /// this view holds, and save through it.
    /// </summary>
    public class FTDGeneral : UserControl
    {
        /// <summary>
        /// Events the parent handles: leaving the view, selecting a module, writing the saved data
        /// and running a computation. savePenalty, setModuleSelect and process are raised only when
        /// a handler is attached.
        /// </summary>
        public delegate void CancelExitDlgt(UserControl ctrl);
        public event CancelExitDlgt CancelExit;
        public delegate void SetModuleSelectDlgt(int ModNo);
        public event SetModuleSelectDlgt setModuleSelect;
        public delegate void SavePenaltyDlgt();
        public event SavePenaltyDlgt savePenalty;
        /// <summary>
        /// calcType 1 runs the regular computation, 2 the optimized one.
        /// </summary>
        public delegate void ProcessDlgt(int calcType);
        public event ProcessDlgt process;

        #region Class Variables
        private IntNetCtrls _IC;
        private InterestNetSingleton.IntNetAppObj _ind;
        private FTDPenaltyProcs _ftdProcs;
        private int _modNo;
        /// <summary>
        /// The module shown before the last ModNo assignment. LoadControl compares it with _modNo
        /// to decide whether to ask about unsaved edits and whether to reset the selected
        /// calculation.
        /// </summary>
        private int _lastModNo;
        private int _penaltyNo;
        private int _calcNo;
        /// <summary>
        /// Starts at 1 and is recomputed from the selected state on each calculation load and each
        /// state change.
        /// </summary>
        private int _jurCD = 1;
        private string _tin = "";
        private string _tinDesc = "";
        private DateTime _taxPeriodEnd = DateTime.MinValue;
        private string _taxPeriodRange = "";
        private bool _useShortTranCodes;
        private bool _changesMade;
        private bool _postOptFailed;
        /// <summary>
        /// Set while code fills controls, so Setting_Changed and lbCalcs_SelectedIndexChanged
        /// ignore the events that filling raises.
        /// </summary>
        private bool _loading;
        private dsModule.PenaltySummaryDataTable _penalties;
        /// <summary>
        /// Copies of the current module's calculation rows. Edits go here and reach the data set
        /// only through btnSave_Click.
        /// </summary>
        private dsPenFTD.PenFTDCalcDataTable _activeCalcs;
        private PenaltyCompOut _compRegularResults;
        private PenaltyCompOut _compOptimizedResults;
        /// <summary>
        /// Display tables that RefreshGrids rebuilds from the saved rows and the deposit settings
        /// on screen.
        /// </summary>
        private DataTable _dtROFTGrid;
        private DataTable _dtCreditsGrid;
        private DataTable _dtMakeupDates;
        private DataTable _dtStates;
        private DataTable _basePeriodCode;
        /// <summary>
        /// Local copies of the shown calculation's rows, filled by CopyRows in LoadCalc and merged
        /// back on save. The other FTD views reach them through the public properties.
        /// </summary>
        private dsPenFTD.PenFTDNoticeDataTable _dtFTDNotice = new dsPenFTD.PenFTDNoticeDataTable();
        private dsPenFTD.PenFTDDesgDataTable _dtFTDDesg = new dsPenFTD.PenFTDDesgDataTable();
        private dsPenFTD.PenFTDLiabilityDataTable _dtFTDLiability = new dsPenFTD.PenFTDLiabilityDataTable();
        private dsPenFTD.PenFTDDesgLetterDataTable _dtFTDDesgLetter = new dsPenFTD.PenFTDDesgLetterDataTable();
        private dsPenFTD.PenFTDFormGeneralDataTable _dtFTDFormGeneral = new dsPenFTD.PenFTDFormGeneralDataTable();
        private dsPenFTD.PenFTDFormDetailDataTable _dtFTDFormDetail = new dsPenFTD.PenFTDFormDetailDataTable();
        // Set while a calculation is being added (true) or copied (false) in pnlCalcDef.
        private bool _calcDefAdd;
        #endregion

        public FTDGeneral()
        {
            InitializeComponent();
            ButtonIconsizer.SizeIcons(this);
            ButtonIconsizer.SetFontSize(this);
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
            ddbRunTo.DmiBlankDateAllowed = true;
            txtNetTaxDue.Currency = true;
            txtNetTaxDue.AllowNegitiveValues = false;
            // Automatic sizing, cell types and headings are off, so FormatCreditsGrid and
            // FormatROFTGrid set the layout after each rebinding.
            grdCredits_Sheet1.DataAutoSizeColumns = false;
            grdCredits_Sheet1.DataAutoCellTypes = false;
            grdCredits_Sheet1.DataAutoHeadings = false;
            grdROFT_Sheet1.DataAutoSizeColumns = false;
            grdROFT_Sheet1.DataAutoCellTypes = false;
            grdROFT_Sheet1.DataAutoHeadings = false;
            // Save, cancel and post stay disabled until ChangesMade or ResultOpt enables them.
            btnSave.Enabled = false;
            btnCancel.Enabled = false;
            btnPostOptimization.Enabled = false;
        }

        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IntNetCtrls IC
        {
            get { return _IC; }
            set
            {
                _IC = value;
                _ind = InterestNetSingleton.IntNetAppObj.Instance;
                // The procedures object and the states and base period tables are built only on
                // the first assignment of a non-null value; later assignments keep them.
                if (_ftdProcs == null && _IC != null)
                    _ftdProcs = new FTDPenaltyProcs(_IC);
                if (_dtStates == null && _ftdProcs != null)
                {
                    _dtStates = _ftdProcs.CreateStatesTable();
                    _basePeriodCode = _ftdProcs.CreateBasePeriodTable();
                    // Binding the combos raises SelectedIndexChanged. _loading keeps
                    // Setting_Changed from marking changes or clearing results while that happens.
                    _loading = true;
                    cmbState.DataSource = _dtStates;
                    cmbState.DisplayMember = "sDesc";
                    cmbState.ValueMember = "sAbbr";
                    cbBasePerCode.DataSource = _basePeriodCode;
                    cbBasePerCode.DisplayMember = "sDesc";
                    cbBasePerCode.ValueMember = "PeriodCD";
                    _loading = false;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FTDPenaltyProcs FTDProcs
        {
            get { return _ftdProcs; }
            set { _ftdProcs = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ModNo
        {
            get { return _modNo; }
            // Keeps the previous value so LoadControl can tell a module switch from a reload.
            set { _lastModNo = _modNo; _modNo = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PenaltyNo { get { return _penaltyNo; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int CalcNo { get { return _calcNo; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int JurCD { get { return _jurCD; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string TIN { get { return _tin; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string TINDesc { get { return _tinDesc; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime TaxPeriodEnd { get { return _taxPeriodEnd; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string TaxPeriodRange { get { return _taxPeriodRange; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ReturnDueDate { get { return ddbReturnDueDate.IntDateYYYYMMDD; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int RunToDate { get { return ddbRunTo.IntDateYYYYMMDD; } }

        /// <summary>
        /// 1 for a semi-weekly depositor, 0 for a monthly one.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int DepositorStatus { get { return rdoSemiWeekly.Checked ? 1 : 0; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object StateSelected
        {
            // No selection counts as "FD", the same state code NewCalc gives a new calculation.
            get { return cmbState.SelectedValue ?? "FD"; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string CalcDesc
        {
            // lbCalcs.Text is the description of the selected calculation.
            get { return lbCalcs.SelectedItem != null ? lbCalcs.Text : ""; }
        }

        public bool UseShortTranCodes
        {
            get { return _useShortTranCodes; }
            set { _useShortTranCodes = value; }
        }

        /// <summary>
        /// Unsaved edits exist; it follows the save and cancel buttons.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ChangesMade
        {
            get { return _changesMade; }
            set
            {
                _changesMade = value;
                btnSave.Enabled = value;
                btnCancel.Enabled = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool PostOptFailed { get { return _postOptFailed; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double ResultReg
        {
            set { FormatAmount(txtResultReg, value); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double ResultOpt
        {
            // Showing an optimized amount enables Post Optimization; ClearResults with bit 2
            // disables it again.
            set { FormatAmount(txtResultOpt, value); btnPostOptimization.Enabled = true; }
        }

        public dsModule.PenaltySummaryDataTable Penalties
        {
            get { return _penalties; }
            set { _penalties = value; }
        }

        public dsPenFTD.PenFTDCalcDataTable ActiveCalcs
        {
            get { return _activeCalcs; }
            set { _activeCalcs = value; }
        }

        public PenaltyCompOut CompRegularResults
        {
            get { return _compRegularResults; }
            set { _compRegularResults = value; }
        }

        public PenaltyCompOut CompOptimizedResults
        {
            get { return _compOptimizedResults; }
            set { _compOptimizedResults = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTable dtROFTGrid { get { return _dtROFTGrid; } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTable dtCreditsGrid { get { return _dtCreditsGrid; } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTable dtMakeupDates { get { return _dtMakeupDates; } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTable dtStates { get { return _dtStates; } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTable BasePeriodCode { get { return _basePeriodCode; } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public dsPenFTD.PenFTDNoticeDataTable dtFTDNotice { get { return _dtFTDNotice; } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public dsPenFTD.PenFTDDesgDataTable dtFTDDesg { get { return _dtFTDDesg; } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public dsPenFTD.PenFTDLiabilityDataTable dtFTDLiability { get { return _dtFTDLiability; } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public dsPenFTD.PenFTDDesgLetterDataTable dtFTDDesgLetter { get { return _dtFTDDesgLetter; } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public dsPenFTD.PenFTDFormGeneralDataTable dtFTDFormGeneral { get { return _dtFTDFormGeneral; } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public dsPenFTD.PenFTDFormDetailDataTable dtFTDFormDetail { get { return _dtFTDFormDetail; } }
        #endregion

        #region Loading

        /// <summary>
        /// Loads the module given in ModNo: its form, tax period and calculations, then the
        /// selected calculation.
        /// </summary>
        public void LoadControl()
        {
            if (_IC == null)
                return;
            // Runs the IC setter again, so the procedures object and the lookup tables exist
            // before they are used.
            if (_ftdProcs == null)
                IC = _IC;
            if (_IC.DMIPenFTD == null)
                _IC.DMIPenFTD = new dsPenFTD();
            if (_penalties == null)
                _penalties = new dsModule.PenaltySummaryDataTable();
            if (_activeCalcs == null)
                _activeCalcs = new dsPenFTD.PenFTDCalcDataTable();

            // Unsaved edits of the previous module: stay there when the user cancels.
            if (_changesMade && _lastModNo != _modNo && _lastModNo != 0)
            {
                DialogResult r = DMIMessageBox.Show(this, "Save Changes?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (r == DialogResult.Cancel)
                {
                    _modNo = _lastModNo;
                    if (setModuleSelect != null) setModuleSelect(_modNo);
                    return;
                }
                // Save or cancel must act on the module being left, so _modNo is set back to it
                // for the call and restored afterwards. The cancel path reloads that old module
                // before this load goes on.
                int newMod = _modNo;
                _modNo = _lastModNo;
                if (r == DialogResult.Yes) btnSave_Click(null, null); else btnCancel_Click(null, null);
                _modNo = newMod;
            }

            // _loading stays set until the end, so control updates below do not mark changes. Both
            // results are cleared because they belong to the previous load.
            _loading = true;
            ClearResults(3);
            dsModule.ModuleRow mr = _modNo > 0 ? _IC.DMIModule.Module.FindByModNo(_modNo) : null;
            pnlDetail.Enabled = mr != null;
            // Without a module, every field is reset, empty grid tables are bound and pnlDetail
            // stays disabled.
            if (mr == null)
            {
                _penaltyNo = 0;
                _calcNo = 0;
                _tin = _tinDesc = _taxPeriodRange = "";
                _taxPeriodEnd = DateTime.MinValue;
                lblTIN.Text = "TIN:";
                lblTaxPeriod.Text = "Tax Period:  ";
                lbCalcs.Items.Clear();
                _dtROFTGrid = _ftdProcs.CreateROFTTable();
                _dtCreditsGrid = _ftdProcs.CreateCreditsTable();
                _dtMakeupDates = _ftdProcs.CreateMakeupDatesTable(DateTime.MinValue, 0, 0, 1);
                grdCredits.DataSource = _dtCreditsGrid;
                grdROFT.DataSource = _dtROFTGrid;
                _loading = false;
                ChangesMade = false;
                return;
            }

            // Tax type 11 gives penalty number 104002, 16 gives 104003 and any other type gives
            // 104001. The form label below maps these to 941, 943 and 945.
            _penaltyNo = mr.TaxType == 11 ? 104002 : (mr.TaxType == 16 ? 104003 : 104001);
            _useShortTranCodes = mr.TCList == 1;
            _tin = mr.IDNo;
            dsModule.TINRow tr = _IC.DMIModule.TIN.FindByIDNo(mr.IDNo);
            _tinDesc = tr != null ? tr.TPName : "";
            // A month outside 1 to 12 falls back to 12 and a year below 1 to the current year, so
            // the DateTime below can always be built.
            int month = mr.TaxMonth < 1 || mr.TaxMonth > 12 ? 12 : mr.TaxMonth;
            int year = mr.TaxYear < 1 ? DateTime.Today.Year : mr.TaxYear;
            _taxPeriodEnd = new DateTime(year, month, DateTime.DaysInMonth(year, month));
            // Penalty 104001 covers the three months ending with the tax month; the other
            // penalties run from the first of January. Example: tax month 6 gives a start on the
            // first of month 4 and an end on the last day of month 6.
            DateTime periodStart = _penaltyNo == 104001 ? new DateTime(year, month, 1).AddMonths(-2) : new DateTime(year, 1, 1);
            _taxPeriodRange = periodStart.ToShortDateString() + " - " + _taxPeriodEnd.ToShortDateString();
            lblTIN.Text = "TIN: " + DataUtil.MaskTin(_tin) + "  " + DataUtil.MaskTPName(_tinDesc);
            lblTaxPeriod.Text = "Tax Period:  " + _taxPeriodRange;
            lblForm.Text = "Form " + (_penaltyNo == 104001 ? "941" : (_penaltyNo == 104002 ? "943" : "945"));

            // Calculations of the module; a module without one starts with a first calculation.
            _activeCalcs.Clear();
            foreach (DataRow d in _IC.DMIPenFTD.PenFTDCalc.Select("ModNo=" + _modNo + " and PenNo=" + _penaltyNo, "CalcNo", DataViewRowState.CurrentRows))
                _activeCalcs.ImportRow(d);
            // Imported rows become unchanged, so GetChanges on save returns only the edits made
            // after loading.
            _activeCalcs.AcceptChanges();
            // The first calculation stays new, so that a save inserts it.
            if (_activeCalcs.Count == 0)
                _activeCalcs.AddPenFTDCalcRow(NewCalc(1, "Calculation 1"));
            // A reload of the same module keeps the selected calculation if it still exists.
            // Otherwise, and on a module switch, the lowest CalcNo is selected.
            if (_activeCalcs.FindByModNoPenNoCalcNo(_modNo, _penaltyNo, _calcNo) == null || _lastModNo != _modNo)
                _calcNo = _activeCalcs[0].CalcNo;
            FillCalcList();

            // Dates come from the penalty summary; the due date defaults to the end of the month
            // after the period and the compute through date to today.
            dsModule.PenaltySummaryRow ps = _penalties.FindByModNoPenNo(_modNo, _penaltyNo);
            // Example of the default: a period ending in month 6 takes the first of month 6, adds
            // two months and subtracts one day, giving the last day of month 7.
            int due = ps != null && ps.RetDueDT > 0 ? ps.RetDueDT
                : DataUtil.DateTimeToIntDate(new DateTime(_taxPeriodEnd.Year, _taxPeriodEnd.Month, 1).AddMonths(2).AddDays(-1));
            int runTo = ps != null && ps.RunToDT > 0 ? ps.RunToDT : DataUtil.DateTimeToIntDate(DateTime.Today);
            ddbReturnDueDate.IntDateYYYYMMDD = due;
            ddbRunTo.IntDateYYYYMMDD = runTo;

            LoadCalc();
            // _lastModNo now equals _modNo, so a later reload without a ModNo change does not
            // prompt.
            _lastModNo = _modNo;
            _loading = false;
            ChangesMade = false;
        }

        /// <summary>
        /// Builds an unattached row with default settings: monthly depositor, no electronic
        /// deposit, state "FD", zero tax, period code 0 and no waiver.
        /// </summary>
        private dsPenFTD.PenFTDCalcRow NewCalc(int calcNo, string desc)
        {
            dsPenFTD.PenFTDCalcRow c = _activeCalcs.NewPenFTDCalcRow();
            c.ModNo = _modNo;
            c.PenNo = _penaltyNo;
            c.CalcNo = calcNo;
            c.CalcDesc = desc;
            c.ElecDep = 0;
            c.DepStat = 0;
            c.StateCD = "FD";
            c.TotalTax = 0;
            c.PeriodCD = 0;
            c.Waive = 0;
            return c;
        }

        private void FillCalcList()
        {
            // Saves the caller's _loading flag and restores it at the end, so nested calls keep
            // the outer state; while the flag is set, the selection change below is ignored.
            bool loading = _loading;
            _loading = true;
            lbCalcs.Items.Clear();
            int sel = 0;
            // Current rows sorted by CalcNo, the same order CalcAt uses, so list index i and
            // CalcAt(i) name the same calculation. If _calcNo is not found, the first item is
            // selected.
            foreach (dsPenFTD.PenFTDCalcRow c in _activeCalcs.Select("", "CalcNo", DataViewRowState.CurrentRows))
            {
                int i = lbCalcs.Items.Add(c.CalcDesc);
                if (c.CalcNo == _calcNo) sel = i;
            }
            if (lbCalcs.Items.Count > 0)
                lbCalcs.SelectedIndex = sel;
            _loading = loading;
        }

        private dsPenFTD.PenFTDCalcRow CalcAt(int index)
        {
            DataRow[] rows = _activeCalcs.Select("", "CalcNo", DataViewRowState.CurrentRows);
            // An out-of-range index, including -1 for no selection, returns null.
            return index >= 0 && index < rows.Length ? (dsPenFTD.PenFTDCalcRow)rows[index] : null;
        }

        /// <summary>
        /// Shows the settings and the per-calculation tables of CalcNo.
        /// </summary>
        private void LoadCalc()
        {
            bool loading = _loading;
            _loading = true;
            dsPenFTD.PenFTDCalcRow c = _activeCalcs.FindByModNoPenNoCalcNo(_modNo, _penaltyNo, _calcNo);
            if (c != null)
            {
                rdoSemiWeekly.Checked = c.DepStat == 1;
                rdoMonthly.Checked = c.DepStat != 1;
                chkElecDep.Checked = c.ElecDep == 1;
                cmbState.SelectedValue = string.IsNullOrEmpty(c.StateCD) ? "FD" : c.StateCD;
                txtNetTaxDue.doubleValue = c.TotalTax;
                cbBasePerCode.SelectedValue = c.PeriodCD;
                chkWaivePenalty.Checked = c.Waive == 1;
            }
            // Liabilities, notices, designations and form details are kept per calculation.
            // Designation letters and general form data are kept per module, so keyMod leaves out
            // CalcNo.
            string key = "ModNo=" + _modNo + " and PenNo=" + _penaltyNo + " and CalcNo=" + _calcNo;
            string keyMod = "ModNo=" + _modNo + " and PenNo=" + _penaltyNo;
            CopyRows(_IC.DMIPenFTD.PenFTDLiability, _dtFTDLiability, key);
            CopyRows(_IC.DMIPenFTD.PenFTDNotice, _dtFTDNotice, key);
            CopyRows(_IC.DMIPenFTD.PenFTDDesg, _dtFTDDesg, key);
            CopyRows(_IC.DMIPenFTD.PenFTDDesgLetter, _dtFTDDesgLetter, keyMod);
            CopyRows(_IC.DMIPenFTD.PenFTDFormGeneral, _dtFTDFormGeneral, keyMod);
            CopyRows(_IC.DMIPenFTD.PenFTDFormDetail, _dtFTDFormDetail, key);
            // The jurisdiction must be set before RefreshGrids, which passes it to the liability
            // and makeup date builders.
            _jurCD = _ftdProcs.StateJurCD(_dtStates, StateSelected.ToString());
            RefreshGrids();
            _loading = loading;
        }

        private static void CopyRows(DataTable source, DataTable target, string filter)
        {
            // AcceptChanges marks the copies unchanged, so only edits made after the copy are
            // merged on save.
            target.Clear();
            foreach (DataRow r in source.Select(filter, "", DataViewRowState.CurrentRows))
                target.ImportRow(r);
            target.AcceptChanges();
        }

        /// <summary>
        /// Rebuilds the liabilities, credits and makeup date tables from the saved data and the
        /// deposit settings shown.
        /// </summary>
        private void RefreshGrids()
        {
            if (_dtROFTGrid == null) _dtROFTGrid = _ftdProcs.CreateROFTTable();
            if (_dtCreditsGrid == null) _dtCreditsGrid = _ftdProcs.CreateCreditsTable();
            // The grids are unbound while their tables are refilled and rebound afterwards.
            // Because automatic layout is off, both format methods run after every rebinding.
            grdROFT.DataSource = null;
            grdCredits.DataSource = null;
            _ftdProcs.PopulateROFTGrid(_dtROFTGrid, _dtFTDLiability, _modNo, _penaltyNo, _calcNo, DepositorStatus, _jurCD);
            _ftdProcs.PopulateCreditsGrid(_dtCreditsGrid, _IC.DMIPenFTD.PenFTDCredit, _IC.DMIModule.Transcript, _modNo, _penaltyNo, _calcNo);
            _dtMakeupDates = _ftdProcs.CreateMakeupDatesTable(_taxPeriodEnd, ddbReturnDueDate.IntDateYYYYMMDD, DepositorStatus, _jurCD);
            grdROFT.DataSource = _dtROFTGrid;
            grdCredits.DataSource = _dtCreditsGrid;
            FormatCreditsGrid();
            FormatROFTGrid();
            // SUM over an empty table returns DBNull, which is shown as 0.00.
            object liab = _dtROFTGrid.Compute("SUM(LiabAmt)", "");
            lblTotLiab.Text = "Total Liabilities: " + (liab == DBNull.Value ? 0d : Convert.ToDouble(liab)).ToString("#,##0.00");
        }

        /// <summary>
        /// Credits: code, date, amount, intended (override) date and avoidance, the last two
        /// editable.
        /// </summary>
        public void FormatCreditsGrid()
        {
            SheetView s = grdCredits_Sheet1;
            // Only Intended Date and Avoidance (columns 4 and 5) are editable. TxnNo is hidden but
            // stays in the grid table, so CommitScreen can find the matching credit row.
            s.ColumnCount = 6;
            string[] heads = { "TxnNo", "TC", "Date", "Amount", "Intended Date", "Avoidance" };
            for (int c = 0; c < heads.Length; c++)
            {
                s.ColumnHeader.Cells[0, c].Value = heads[c];
                s.Columns[c].Locked = c < 4;
                s.Columns[c].Width = 85;
            }
            s.Columns[0].Visible = false;
            DateTimeCellType dt = new DateTimeCellType();
            s.Columns[2].CellType = dt;
            s.Columns[4].CellType = new DateTimeCellType();
            NumberCellType n = new NumberCellType();
            n.DecimalPlaces = 2;
            n.ShowSeparator = true;
            n.NegativeRed = true;
            s.Columns[3].CellType = n;
            s.Columns[5].CellType = new CheckBoxCellType();
            s.RowHeader.Visible = false;
        }

        /// <summary>
        /// Liabilities: date, amount and deposit due date, read only (they are entered on the
        /// ROFTL view).
        /// </summary>
        public void FormatROFTGrid()
        {
            SheetView s = grdROFT_Sheet1;
            s.ColumnCount = 6;
            string[] heads = { "Liability Date", "Amount", "Due Date", "Type", "Holiday", "Short" };
            for (int c = 0; c < heads.Length; c++)
            {
                s.ColumnHeader.Cells[0, c].Value = heads[c];
                s.Columns[c].Locked = true;
                s.Columns[c].Width = 85;
            }
            s.Columns[0].CellType = new DateTimeCellType();
            s.Columns[2].CellType = new DateTimeCellType();
            NumberCellType n = new NumberCellType();
            n.DecimalPlaces = 2;
            n.ShowSeparator = true;
            s.Columns[1].CellType = n;
            // The Type and Short columns are hidden; Holiday is shown as a check box.
            s.Columns[3].Visible = false;
            s.Columns[5].Visible = false;
            s.Columns[4].CellType = new CheckBoxCellType();
            s.RowHeader.Visible = false;
        }

        #endregion

        #region Results

        /// <summary>
        /// which: 1 regular results, 2 optimized results, 3 both.
        /// </summary>
        public void ClearResults(int which)
        {
            // which is a bit mask: bit 1 selects the regular result and bit 2 the optimized one. A
            // disposed result object is set to null, so clearing it twice does nothing more.
            if ((which & 1) != 0)
            {
                txtResultReg.Text = "--------------------";
                txtResultReg.ForeColor = Color.Black;
                if (_compRegularResults != null)
                {
                    _compRegularResults.Dispose();
                    _compRegularResults = null;
                }
            }
            if ((which & 2) != 0)
            {
                txtResultOpt.Text = "--------------------";
                txtResultOpt.ForeColor = Color.Black;
                btnPostOptimization.Enabled = false;
                if (_compOptimizedResults != null)
                {
                    _compOptimizedResults.Dispose();
                    _compOptimizedResults = null;
                }
            }
        }

        private static void FormatAmount(TextBox t, double value)
        {
            // A negative value shows its absolute amount in parentheses and in red. Example:
            // -1234.5 gives "(1,234.50)".
            t.Text = Math.Abs(value).ToString("#,###,###,##0.00");
            if (value < 0) t.Text = "(" + t.Text + ")";
            t.ForeColor = value < 0 ? Color.Red : Color.Black;
        }

        private void btnCompute_Click(object sender, EventArgs e)
        {
            // Nothing runs without a module; the parent handles process(1).
            if (_modNo == 0) return;
            if (process != null) process(1);
        }

        public void btnOptimize_Click(object sender, EventArgs e)
        {
            if (_modNo == 0) return;
            if (process != null) process(2);
        }

        /// <summary>
        /// Replaces the designations of the calculation with the credit applications the
        /// optimized computation found, as specific amounts. PostOptFailed tells the caller when
        /// nothing could be posted.
        /// </summary>
        public void btnPostOptimization_Click(object sender, EventArgs e)
        {
            // _postOptFailed is set first, so an early return reports failure; it is cleared only
            // after every row has been posted.
            _postOptFailed = true;
            if (_compOptimizedResults == null || _compOptimizedResults.ftdtst_ap.Rows.Count == 0)
            {
                DMIMessageBox.Show(this, "There is no optimized result to post.  Please run the optimization first.", "Post Optimization", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            string key = "ModNo=" + _modNo + " and PenNo=" + _penaltyNo + " and CalcNo=" + _calcNo;
            // The calculation's existing designations are deleted first, so the optimized
            // applications replace them instead of adding to them.
            foreach (DataRow r in _IC.DMIPenFTD.PenFTDDesg.Select(key, "", DataViewRowState.CurrentRows))
                r.Delete();
            foreach (DataRow r in _compOptimizedResults.ftdtst_ap.Rows)
            {
                int txnNo = Convert.ToInt32(r["rectran"]);
                double amt = Convert.ToDouble(r["applamt"]);
                // Rows without a credit transaction, or with an amount under half a cent, are
                // skipped.
                if (txnNo <= 0 || Math.Abs(amt) < .005)
                    continue;
                int dueDT = Convert.ToInt32(r["depperdue"]);
                // The liability with this due date supplies the period end. When no liability
                // matches, perEnd is 0 and the new designation gets ShortInd 1.
                DataRow[] liab = _dtROFTGrid.Select("DueDate = '" + DataUtil.IntDateToDateTime(dueDT).ToString(System.Globalization.CultureInfo.InvariantCulture) + "'");
                int perEnd = liab.Length > 0 ? DataUtil.DateTimeToIntDate(Convert.ToDateTime(liab[0]["PerEnd"])) : 0;
                dsPenFTD.PenFTDDesgRow d = _IC.DMIPenFTD.PenFTDDesg.FindByModNoPenNoCalcNoCreditTxnNoLiabDueDTLiabPerEndDT(_modNo, _penaltyNo, _calcNo, txnNo, dueDT, perEnd);
                if (d == null)
                {
                    d = _IC.DMIPenFTD.PenFTDDesg.NewPenFTDDesgRow();
                    d.ModNo = _modNo;
                    d.PenNo = _penaltyNo;
                    d.CalcNo = _calcNo;
                    d.CreditTxnNo = txnNo;
                    d.LiabDueDT = dueDT;
                    d.LiabPerEndDT = perEnd;
                    // HardAMT 1 stores a specific amount, and amounts are stored as negatives.
                    // Example: an application of 250.00 is stored as -250.00.
                    d.ShortInd = perEnd == 0 ? 1 : 0;
                    d.HardAMT = 1;
                    d.Amount = -Math.Abs(amt);
                    _IC.DMIPenFTD.PenFTDDesg.AddPenFTDDesgRow(d);
                }
                else
                {
                    // Applications with the same key add up: a second 100.00 applied to -250.00
                    // gives -350.00.
                    d.Amount -= Math.Abs(amt);
                }
            }
            _postOptFailed = false;
            btnPostOptimization.Enabled = false;
            ChangesMade = true;
            // Posting saves at once, and the save raises savePenalty.
            btnSave_Click(null, null);
        }

        #endregion

        #region Editing, save and cancel

        private void Setting_Changed(object sender, EventArgs e)
        {
            // Events raised while loading are ignored. A state change recomputes the jurisdiction,
            // and depositor or state changes rebuild the grids because due dates and makeup dates
            // depend on them. Any accepted change clears both results, since they no longer match
            // the inputs.
            if (_loading) return;
            if (sender == cmbState)
                _jurCD = _ftdProcs.StateJurCD(_dtStates, StateSelected.ToString());
            if (sender == rdoSemiWeekly || sender == rdoMonthly || sender == cmbState)
                RefreshGrids();
            ClearResults(3);
            ChangesMade = true;
        }

        private void DateBox_DmiInvalidDate(object sender, IxdaRix.DMIDateBox.DmiInvalidDateArgs e)
        {
            // Only the message "OK" counts as a valid date. For any other message, focus returns
            // to the date box and nothing is marked changed.
            if (e.Message != "OK")
            {
                DMIMessageBox.Show(this, "Date Error: " + e.Message, "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ((Control)sender).Focus();
                return;
            }
            Setting_Changed(sender, e);
        }

        private void grdCredits_Change(object sender, ChangeEventArgs e)
        {
            Setting_Changed(sender, e);
        }

        private void lbCalcs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_loading) return;
            dsPenFTD.PenFTDCalcRow c = CalcAt(lbCalcs.SelectedIndex);
            // Reselecting the same calculation does nothing. Otherwise the screen values are
            // written into the previous calculation before _calcNo moves.
            if (c == null || c.CalcNo == _calcNo) return;
            CommitScreen();
            _calcNo = c.CalcNo;
            ClearResults(3);
            LoadCalc();
        }

        private void btnAddCalc_Click(object sender, EventArgs e)
        {
            if (_modNo == 0) return;
            // Add and Copy share this handler, and the sender decides which of the two
            // btnCalcOK_Click performs.
            _calcDefAdd = sender != btnCopyCalc;
            txtCalcDesc.Text = "Calculation " + (NextCalcNo());
            pnlCalcDef.Visible = true;
            txtCalcDesc.Focus();
        }

        private int NextCalcNo()
        {
            // Example: calculations 1, 2 and 4 give 5; an empty table gives DBNull, so the result
            // is 1.
            object max = _activeCalcs.Compute("max(CalcNo)", "");
            return (max == DBNull.Value ? 0 : Convert.ToInt32(max)) + 1;
        }

        private void btnCalcOK_Click(object sender, EventArgs e)
        {
            if (txtCalcDesc.Text.Trim().Length == 0)
            {
                DMIMessageBox.Show(this, "Please enter a description for the calculation.", "Calculation", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // The shown calculation is committed first, so a copy takes its current screen values.
            CommitScreen();
            int calcNo = NextCalcNo();
            dsPenFTD.PenFTDCalcRow n = NewCalc(calcNo, txtCalcDesc.Text.Trim());
            dsPenFTD.PenFTDCalcRow old = _activeCalcs.FindByModNoPenNoCalcNo(_modNo, _penaltyNo, _calcNo);
            if (!_calcDefAdd && old != null)
            {
                // A copy takes the settings and the liabilities of the calculation shown.
                n.ElecDep = old.ElecDep; n.DepStat = old.DepStat; n.StateCD = old.StateCD;
                n.TotalTax = old.TotalTax; n.PeriodCD = old.PeriodCD; n.Waive = old.Waive;
                // Liabilities come from the local copy, and credits from the data set rows of the
                // old CalcNo. Both are added straight to the data set under the new number, so a
                // cancel rejects them.
                foreach (dsPenFTD.PenFTDLiabilityRow l in _dtFTDLiability.Select("", "", DataViewRowState.CurrentRows))
                    _IC.DMIPenFTD.PenFTDLiability.AddPenFTDLiabilityRow(_modNo, _penaltyNo, calcNo, l.LiabDT, l.LiabAMT);
                foreach (DataRow r in _IC.DMIPenFTD.PenFTDCredit.Select("ModNo=" + _modNo + " and PenNo=" + _penaltyNo + " and CalcNo=" + _calcNo, "", DataViewRowState.CurrentRows))
                {
                    dsPenFTD.PenFTDCreditRow c = (dsPenFTD.PenFTDCreditRow)r;
                    _IC.DMIPenFTD.PenFTDCredit.AddPenFTDCreditRow(_modNo, _penaltyNo, calcNo, c.TxnNo, c.OverDT, c.Avoidance);
                }
            }
            // The new calculation row stays in the added state in _activeCalcs until a save merges
            // it.
            _activeCalcs.AddPenFTDCalcRow(n);
            _calcNo = calcNo;
            pnlCalcDef.Visible = false;
            FillCalcList();
            // LoadCalc then copies the new calculation's liabilities and credits into the local
            // tables.
            LoadCalc();
            ClearResults(3);
            ChangesMade = true;
        }

        private void btnCalcCancel_Click(object sender, EventArgs e)
        {
            pnlCalcDef.Visible = false;
        }

        private void btnDelCalc_Click(object sender, EventArgs e)
        {
            // Only current rows are counted, so at least one calculation always remains.
            if (_activeCalcs == null || _activeCalcs.Select("", "", DataViewRowState.CurrentRows).Length < 2)
            {
                DMIMessageBox.Show(this, "At least one calculation is required, so it may not be deleted.", "Invalid Delete", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (DMIMessageBox.Show(this, "Delete calculation " + CalcDesc + "?", "Delete Calculation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            string key = "ModNo=" + _modNo + " and PenNo=" + _penaltyNo + " and CalcNo=" + _calcNo;
            // The calculation's rows are deleted in the data set, including its PenFTDCalc row,
            // and then in _activeCalcs. Designation letters and general form rows belong to the
            // module and stay.
            foreach (DataTable t in new DataTable[] { _IC.DMIPenFTD.PenFTDLiability, _IC.DMIPenFTD.PenFTDCredit, _IC.DMIPenFTD.PenFTDNotice, _IC.DMIPenFTD.PenFTDDesg, _IC.DMIPenFTD.PenFTDFormDetail, _IC.DMIPenFTD.PenFTDCalc })
                foreach (DataRow r in t.Select(key, "", DataViewRowState.CurrentRows))
                    r.Delete();
            _activeCalcs.FindByModNoPenNoCalcNo(_modNo, _penaltyNo, _calcNo).Delete();
            // The first remaining calculation by CalcNo becomes the selected one.
            _calcNo = CalcAt(0).CalcNo;
            FillCalcList();
            LoadCalc();
            ClearResults(3);
            ChangesMade = true;
        }

        /// <summary>
        /// Writes the screen values of the calculation shown into the summary row, the
        /// calculation rows and the credit rows.
        /// </summary>
        private void CommitScreen()
        {
            if (_modNo == 0 || _activeCalcs == null)
                return;
            // The return due and compute-through dates go to the penalty summary row. The
            // description falls back to the list text when the calculation row is missing.
            _ftdProcs.UpdatePenaltySummary(_penalties, _modNo, _penaltyNo, ddbReturnDueDate.IntDateYYYYMMDD, ddbRunTo.IntDateYYYYMMDD);
            dsPenFTD.PenFTDCalcRow c = _activeCalcs.FindByModNoPenNoCalcNo(_modNo, _penaltyNo, _calcNo);
            _ftdProcs.UpdateActiveCalcs(_activeCalcs, _dtStates, _modNo, _penaltyNo, _calcNo, c != null ? c.CalcDesc : CalcDesc,
                chkElecDep.Checked, rdoSemiWeekly.Checked, StateSelected.ToString(), txtNetTaxDue.doubleValue,
                cbBasePerCode.SelectedValue == null ? 0 : Convert.ToInt32(cbBasePerCode.SelectedValue), chkWaivePenalty.Checked);
            if (_dtCreditsGrid != null)
            {
                foreach (DataRow g in _dtCreditsGrid.Rows)
                {
                    dsPenFTD.PenFTDCreditRow cr = _IC.DMIPenFTD.PenFTDCredit.FindByModNoPenNoCalcNoTxnNo(_modNo, _penaltyNo, _calcNo, (int)g["TxnNo"]);
                    if (cr == null) continue;
                    // Empty grid values are stored as 0. Values are written only when they differ,
                    // so credit rows whose values did not change are left as they are.
                    int over = g["OverrideDate"] == DBNull.Value ? 0 : DataUtil.DateTimeToIntDate(Convert.ToDateTime(g["OverrideDate"]));
                    int avoid = g["Avoidance"] == DBNull.Value ? 0 : Convert.ToInt32(g["Avoidance"]);
                    if (cr.OverDT != over) cr.OverDT = over;
                    if (cr.Avoidance != avoid) cr.Avoidance = avoid;
                }
            }
        }

        /// <summary>
        /// Saves the penalty: the screen values and the edits made on the other FTD views are
        /// put into the module's data sets, which the parent then writes to the file.
        /// </summary>
        public void btnSave_Click(object sender, EventArgs e)
        {
            if (_IC == null) return;
            CommitScreen();
            foreach (DataTable t in new DataTable[] { _dtFTDLiability, _dtFTDNotice, _dtFTDDesg, _dtFTDDesgLetter, _dtFTDFormGeneral, _dtFTDFormDetail, _activeCalcs })
            {
                // Only edits are merged, so a view that wrote the data set directly is not
                // overwritten with the older copy.
                DataTable ch = t.GetChanges();
                if (ch != null)
                    _IC.DMIPenFTD.Merge(ch);
            }
            // The calculations are in the data set now; a later save merges only later edits.
            _activeCalcs.AcceptChanges();
            // Penalty summary changes are merged into the module data set and then accepted
            // locally, so the next save sends only later edits.
            if (_penalties != null && _penalties.GetChanges() != null)
                _IC.DMIModule.PenaltySummary.Merge(_penalties.GetChanges());
            if (_penalties != null) _penalties.AcceptChanges();
            ChangesMade = false;
            if (savePenalty != null) savePenalty();
        }

        /// <summary>
        /// Drops every unsaved FTD edit and shows the saved data again.
        /// </summary>
        public void btnCancel_Click(object sender, EventArgs e)
        {
            if (_IC == null) return;
            // RejectChanges covers the whole FTD data set, so unsaved edits of every calculation
            // and of the other FTD views are dropped, not only those on screen.
            if (_IC.DMIPenFTD != null && _IC.DMIPenFTD.GetChanges() != null)
                _IC.DMIPenFTD.RejectChanges();
            if (_penalties != null)
                _penalties.RejectChanges();
            ChangesMade = false;
            int mod = _modNo;
            // With _lastModNo equal to _modNo, LoadControl reloads the same module without
            // prompting and keeps the selected calculation if it still exists.
            _lastModNo = mod;
            LoadControl();
        }

        public void CancelExitMethod(UserControl ctrl)
        {
            CancelExit(ctrl);
        }

        #endregion

        #region Controls
        private IContainer components = null;
        private Panel pnlHead;
        public Button btnSave;
        public Button btnCancel;
        private Label lblHeading, lblTIN, lblForm;
        public Label lblTaxPeriod;
        private Panel pnlDetail;
        public ListBox lbCalcs;
        private Button btnAddCalc, btnCopyCalc, btnDelCalc;
        public Panel pnlCalcDef;
        private TextBox txtCalcDesc;
        private Button btnCalcOK, btnCalcCancel;
        public IxdaRix.DMIDateBox ddbReturnDueDate;
        public IxdaRix.DMIDateBox ddbRunTo;
        private GroupBox gbDepositor;
        public RadioButton rdoMonthly;
        public RadioButton rdoSemiWeekly;
        public CheckBox chkElecDep;
        private ComboBox cmbState;
        public IxdaRix.NumericTextBox txtNetTaxDue;
        public ComboBox cbBasePerCode;
        public CheckBox chkWaivePenalty;
        private FpSpread grdCredits, grdROFT;
        private SheetView grdCredits_Sheet1, grdROFT_Sheet1;
        private Label lblTotLiab;
        private Button btnCompute, btnOptimize;
        public Button btnPostOptimization;
        private TextBox txtResultReg, txtResultOpt;
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
                // The procedures object is disposed together with the control.
                if (_ftdProcs != null) _ftdProcs.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Helpers that build controls in code; NewLabel and NewButton are internal, so other
        /// classes in the assembly can call them too.
        /// </summary>
        internal static Label NewLabel(string name, string text, int x, int y)
        {
            Label l = new Label();
            l.AutoSize = true;
            l.Name = name;
            l.Text = text;
            l.Location = new Point(x, y);
            return l;
        }

        internal static Button NewButton(string name, string text, int x, int y, int w, EventHandler click)
        {
            Button b = new Button();
            b.Name = name;
            b.Text = text;
            b.Location = new Point(x, y);
            // Every button gets a fixed height of 23.
            b.Size = new Size(w, 23);
            b.Click += click;
            return b;
        }

        private static TextBox NewResult(string name, int x, int y)
        {
            TextBox t = new TextBox();
            t.Name = name;
            t.ReadOnly = true;
            t.BackColor = Color.White;
            t.TextAlign = HorizontalAlignment.Right;
            t.Location = new Point(x, y);
            t.Size = new Size(120, 20);
            // The placeholder matches the text that ClearResults restores.
            t.Text = "--------------------";
            return t;
        }

        /// <summary>
        /// Builds the layout in code: a header panel docked at the top with save, cancel and
        /// titles, and a filled detail panel with the calculation list, dates, deposit settings,
        /// both grids and the computation buttons. Add and Copy share btnAddCalc_Click. rdoMonthly
        /// is checked before its handler is attached, so no change event fires. pnlDetail is added
        /// before pnlHead, so the filled panel takes the space left under the header.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // header: save / cancel, title, module
            this.pnlHead = new Panel();
            this.pnlHead.Dock = DockStyle.Top;
            this.pnlHead.Name = "pnlHead";
            this.pnlHead.Size = new Size(846, 30);
            this.btnSave = NewButton("btnSave", "S", 1, 3, 27, new EventHandler(this.btnSave_Click));
            this.btnCancel = NewButton("btnCancel", "C", 30, 3, 27, new EventHandler(this.btnCancel_Click));
            this.lblHeading = NewLabel("lblHeading", "Failure To Deposit Penalty", 62, 9);
            this.lblHeading.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
            this.lblForm = NewLabel("lblForm", "Form", 230, 9);
            this.lblTIN = NewLabel("lblTIN", "TIN:", 300, 9);
            this.lblTaxPeriod = NewLabel("lblTaxPeriod", "Tax Period:  ", 560, 9);
            this.pnlHead.Controls.AddRange(new Control[] { this.btnSave, this.btnCancel, this.lblHeading, this.lblForm, this.lblTIN, this.lblTaxPeriod });

            this.pnlDetail = new Panel();
            this.pnlDetail.Dock = DockStyle.Fill;
            this.pnlDetail.Name = "pnlDetail";
            this.pnlDetail.AutoScroll = true;
            // calculations
            this.lbCalcs = new ListBox();
            this.lbCalcs.Name = "lbCalcs";
            this.lbCalcs.Location = new Point(8, 22);
            this.lbCalcs.Size = new Size(180, 95);
            this.lbCalcs.SelectedIndexChanged += new EventHandler(this.lbCalcs_SelectedIndexChanged);
            this.btnAddCalc = NewButton("btnAddCalc", "Add", 8, 120, 55, new EventHandler(this.btnAddCalc_Click));
            this.btnCopyCalc = NewButton("btnCopyCalc", "Copy", 70, 120, 55, new EventHandler(this.btnAddCalc_Click));
            this.btnDelCalc = NewButton("btnDelCalc", "Delete", 132, 120, 56, new EventHandler(this.btnDelCalc_Click));
            this.pnlCalcDef = new Panel();
            this.pnlCalcDef.Name = "pnlCalcDef";
            this.pnlCalcDef.BorderStyle = BorderStyle.FixedSingle;
            this.pnlCalcDef.Location = new Point(8, 148);
            this.pnlCalcDef.Size = new Size(180, 60);
            this.pnlCalcDef.Visible = false;
            this.txtCalcDesc = new TextBox();
            this.txtCalcDesc.Name = "txtCalcDesc";
            this.txtCalcDesc.Location = new Point(4, 4);
            this.txtCalcDesc.Size = new Size(170, 20);
            this.txtCalcDesc.MaxLength = 50;
            this.btnCalcOK = NewButton("btnCalcOK", "OK", 4, 30, 60, new EventHandler(this.btnCalcOK_Click));
            this.btnCalcCancel = NewButton("btnCalcCancel", "Cancel", 70, 30, 60, new EventHandler(this.btnCalcCancel_Click));
            this.pnlCalcDef.Controls.AddRange(new Control[] { this.txtCalcDesc, this.btnCalcOK, this.btnCalcCancel });
            // dates and deposit settings
            this.ddbReturnDueDate = new IxdaRix.DMIDateBox();
            this.ddbReturnDueDate.Name = "ddbReturnDueDate";
            this.ddbReturnDueDate.Location = new Point(330, 20);
            this.ddbReturnDueDate.Size = new Size(90, 20);
            this.ddbReturnDueDate.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.DateBox_DmiInvalidDate);
            this.ddbRunTo = new IxdaRix.DMIDateBox();
            this.ddbRunTo.Name = "ddbRunTo";
            this.ddbRunTo.Location = new Point(330, 44);
            this.ddbRunTo.Size = new Size(90, 20);
            this.ddbRunTo.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.DateBox_DmiInvalidDate);
            this.gbDepositor = new GroupBox();
            this.gbDepositor.Name = "gbDepositor";
            this.gbDepositor.Text = "Depositor";
            this.gbDepositor.Location = new Point(430, 14);
            this.gbDepositor.Size = new Size(130, 60);
            this.rdoMonthly = new RadioButton();
            this.rdoMonthly.Name = "rdoMonthly";
            this.rdoMonthly.Text = "Monthly";
            this.rdoMonthly.Checked = true;
            this.rdoMonthly.Location = new Point(8, 16);
            this.rdoMonthly.CheckedChanged += new EventHandler(this.Setting_Changed);
            this.rdoSemiWeekly = new RadioButton();
            this.rdoSemiWeekly.Name = "rdoSemiWeekly";
            this.rdoSemiWeekly.Text = "Semi-Weekly";
            this.rdoSemiWeekly.Location = new Point(8, 36);
            this.rdoSemiWeekly.CheckedChanged += new EventHandler(this.Setting_Changed);
            this.gbDepositor.Controls.AddRange(new Control[] { this.rdoMonthly, this.rdoSemiWeekly });
            this.chkElecDep = new CheckBox();
            this.chkElecDep.Name = "chkElecDep";
            this.chkElecDep.Text = "Electronic Deposits";
            this.chkElecDep.AutoSize = true;
            this.chkElecDep.Location = new Point(575, 20);
            this.chkElecDep.CheckedChanged += new EventHandler(this.Setting_Changed);
            this.chkWaivePenalty = new CheckBox();
            this.chkWaivePenalty.Name = "chkWaivePenalty";
            this.chkWaivePenalty.Text = "Waive Penalty";
            this.chkWaivePenalty.AutoSize = true;
            this.chkWaivePenalty.Location = new Point(575, 44);
            this.chkWaivePenalty.CheckedChanged += new EventHandler(this.Setting_Changed);
            this.cmbState = new ComboBox();
            this.cmbState.Name = "cmbState";
            this.cmbState.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbState.Location = new Point(330, 80);
            this.cmbState.Size = new Size(150, 21);
            this.cmbState.SelectedIndexChanged += new EventHandler(this.Setting_Changed);
            this.txtNetTaxDue = new IxdaRix.NumericTextBox();
            this.txtNetTaxDue.Name = "txtNetTaxDue";
            this.txtNetTaxDue.Location = new Point(330, 106);
            this.txtNetTaxDue.Size = new Size(110, 20);
            this.txtNetTaxDue.TextChanged += new EventHandler(this.Setting_Changed);
            this.cbBasePerCode = new ComboBox();
            this.cbBasePerCode.Name = "cbBasePerCode";
            this.cbBasePerCode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbBasePerCode.Location = new Point(330, 132);
            this.cbBasePerCode.Size = new Size(230, 21);
            this.cbBasePerCode.SelectedIndexChanged += new EventHandler(this.Setting_Changed);
            // credits and liabilities
            this.grdCredits = new FpSpread();
            this.grdCredits_Sheet1 = new SheetView();
            this.grdROFT = new FpSpread();
            this.grdROFT_Sheet1 = new SheetView();
            ((ISupportInitialize)this.grdCredits).BeginInit();
            ((ISupportInitialize)this.grdCredits_Sheet1).BeginInit();
            ((ISupportInitialize)this.grdROFT).BeginInit();
            ((ISupportInitialize)this.grdROFT_Sheet1).BeginInit();
            this.grdCredits.Name = "grdCredits";
            this.grdCredits.Location = new Point(8, 232);
            this.grdCredits.Size = new Size(420, 140);
            this.grdCredits.Sheets.AddRange(new SheetView[] { this.grdCredits_Sheet1 });
            this.grdCredits.Change += new ChangeEventHandler(this.grdCredits_Change);
            this.grdCredits_Sheet1.RowCount = 0;
            this.grdROFT.Name = "grdROFT";
            this.grdROFT.Location = new Point(440, 232);
            this.grdROFT.Size = new Size(390, 140);
            this.grdROFT.Sheets.AddRange(new SheetView[] { this.grdROFT_Sheet1 });
            this.grdROFT_Sheet1.RowCount = 0;
            ((ISupportInitialize)this.grdCredits).EndInit();
            ((ISupportInitialize)this.grdCredits_Sheet1).EndInit();
            ((ISupportInitialize)this.grdROFT).EndInit();
            ((ISupportInitialize)this.grdROFT_Sheet1).EndInit();
            this.lblTotLiab = NewLabel("lblTotLiab", "Total Liabilities: 0.00", 440, 376);
            // computation
            this.btnCompute = NewButton("btnCompute", "Compute", 8, 385, 80, new EventHandler(this.btnCompute_Click));
            this.txtResultReg = NewResult("txtResultReg", 95, 386);
            this.btnOptimize = NewButton("btnOptimize", "Optimize", 230, 385, 80, new EventHandler(this.btnOptimize_Click));
            this.txtResultOpt = NewResult("txtResultOpt", 317, 386);
            this.btnPostOptimization = NewButton("btnPostOptimization", "Post Optimization", 450, 385, 120, new EventHandler(this.btnPostOptimization_Click));

            this.pnlDetail.Controls.AddRange(new Control[] {
                NewLabel("lblCalcs", "Calculations", 8, 6), this.lbCalcs, this.btnAddCalc, this.btnCopyCalc, this.btnDelCalc, this.pnlCalcDef,
                NewLabel("lblRetDue", "Return Due Date", 210, 23), this.ddbReturnDueDate,
                NewLabel("lblRunTo", "Compute Through", 210, 47), this.ddbRunTo,
                this.gbDepositor, this.chkElecDep, this.chkWaivePenalty,
                NewLabel("lblState", "Deposit State", 210, 83), this.cmbState,
                NewLabel("lblNetTax", "Net Tax Due", 210, 109), this.txtNetTaxDue,
                NewLabel("lblBasePer", "Base Period Code", 210, 135), this.cbBasePerCode,
                NewLabel("lblCredits", "Credits", 8, 214), this.grdCredits,
                NewLabel("lblLiab", "Liabilities", 440, 214), this.grdROFT, this.lblTotLiab,
                this.btnCompute, this.txtResultReg, this.btnOptimize, this.txtResultOpt, this.btnPostOptimization });

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Gainsboro;
            this.Controls.Add(this.pnlDetail);
            this.Controls.Add(this.pnlHead);
            this.Name = "FTDGeneral";
            this.Size = new Size(846, 425);
            this.ResumeLayout(false);
        }
    }
}
