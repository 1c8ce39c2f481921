/*
 * Edits one simplified interest file: the chosen interest table, a name, a tax ID, GATT and LCU
 * settings and an optional extra date or tax period. The file's transactions live in the companion
 * EasyInterestTrans control, reached through IC. LoadControl fills the fields either from the open
 * file's first module row or with defaults for a new file, and sets _loading so the change
 * handlers stay quiet while it does so. After loading, each edit clears the companion's results
 * and enables Save and Cancel. btnSave_Click either writes the fields and transactions back into
 * the open file's datasets and raises saveEasyInterest, or builds a new module, asks for a path,
 * creates the file and reloads. IC must be assigned before LoadControl runs.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

using DataVdb;

using TypedDataSets;

using TPSPlugInLib;

using InterestNetSingleton;

using IxdaRix;
using DMICustomMessageBox;

namespace InterestNet
{
    public partial class EasyInterestModuleCtrl : UserControl
    {
        /// <summary>
        /// Application singleton. It supplies feature flags, the jurisdiction and custom interest
        /// table data, data paths and startup data.
        /// </summary>
        private IntNetAppObj _ind;
        /// <summary>
        /// GATT date in YYYYMMDD form. GattDate reports it and every save writes it to GattDT;
        /// nothing in this control changes it.
        /// </summary>
        private int _GattDt = 19950101;
        /// <summary>
        /// Hub for the open file's datasets, the companion transaction and report controls, and the
        /// main form. LoadControl shows an error and stops when it is null.
        /// </summary>
        private IntNetCtrls _IC;
        /// <summary>
        /// FileInfo row of the open file, or of the newly created file while a new-file save runs.
        /// A save compares its FileName with txtName to decide whether to rename the file on disk.
        /// </summary>
        private TypedDataSets.dsGeneral.FileInfoRow _fileInfo;
        /// <summary>
        /// GATT header text of the selected interest table. When it is empty, the GATT checkbox,
        /// amount and label are disabled and unchecked.
        /// </summary>
        private string _HdrGATT;
        /// <summary>
        /// LCU header text of the selected table. An empty value disables the LCU controls.
        /// LCUAvailable reads it, so it is null until LoadControl or a table change has set it.
        /// </summary>
        private string _HdrLCU;
        /// <summary>
        /// SpecCDs flag string of the selected table. Single characters at positions 0, 1, 3, 4 and
        /// 5 decide, per jurisdiction, whether the extra date or period field is shown.
        /// </summary>
        private string _speccodes;
        /// <summary>
        /// Data source of the table combo, built by LoadInterestTables. Lookups by IntNo give the
        /// jurisdiction and header texts for the selection.
        /// </summary>
        private TypedDataSets.EasyInterestData.IntTablesRefDataTable _dtIntTblsCombo;
        /// <summary>
        /// Dataset that holds the module row and transcript built for a new file. It is merged into
        /// the file creator's module data.
        /// </summary>
        private TypedDataSets.dsModule _newFileModule;
        /// <summary>
        /// True while LoadControl fills the fields. The change handlers then skip clearing results
        /// and enabling Save and Cancel.
        /// </summary>
        private bool _loading;
        /// <summary>
        /// Top-panel colour saved while the table combo sits above the visible area. It is null
        /// when no colour is held.
        /// </summary>
        private Color? _curr;
        /// <summary>
        /// Set when focus enters ddbHotDt, so that the first KeyUp that follows is ignored once.
        /// </summary>
        private bool _notOnEnter;
        /// <summary>
        /// True only around the LoadControl call in btnAddLine_Click. It forces the new-file branch
        /// even when an easy interest file is open.
        /// </summary>
        private bool _createNewEZfile;
        /// <summary>
        /// Set by btnAddLine_Click so that the next save creates a new file instead of updating the
        /// open one. That save clears it.
        /// </summary>
        private bool _isNewFile;
        /// <summary>
        /// Raised after a new file is saved when the report control asks for conversion while
        /// saving.
        /// </summary>
        public delegate void ConvertToStandardDMIDlgt();
        public event ConvertToStandardDMIDlgt convertToStandardDMI;

        /// <summary>
        /// Raised with the current, possibly renamed, path after an existing file's fields and
        /// transcript have been copied into its datasets.
        /// </summary>
        public delegate void SaveEasyInterest(string filePath);
        public event SaveEasyInterest saveEasyInterest;

        /// <summary>
        /// CancelExitMethod invokes it directly, so it needs a subscriber.
        /// </summary>
        public delegate void CancelExitDlgt(System.Windows.Forms.UserControl ctrl);
        public event CancelExitDlgt CancelExit;

        /// <summary>
        /// The extra date or period field starts hidden; LoadControl and SetGATTnLCU show it only
        /// for the jurisdictions and flags they check.
        /// </summary>
        public EasyInterestModuleCtrl()
        {
            InitializeComponent();
            ButtonIconsizer.SizeIcons(this);
            TabForEnter2.ControlSet(this);
            ToolTip tip = new ToolTip();
            tip.SetToolTip(btnSave, "Save Easy file changes");
            tip.SetToolTip(btnCancel, "Cancel Easy file changes");
            tip.SetToolTip(btnAddLine, "Create new Easy file");

            _ind = IntNetAppObj.Instance;
            lblOthDt.Visible = false;
            mtbOtherDtPrd.Visible = false;
        }

    /// <summary>
    /// Must be set before LoadControl. Every handler that clears results reaches the companion
    /// control through it.
    /// </summary>
    public IntNetCtrls IC
    {
            get { return _IC; }
            set { _IC = value; }
    }

    /// <summary>
    /// Setting this to true raises btnSave_EnabledChanged, which clears the companion's results.
    /// </summary>
    public bool SaveEnabled
    {
        get { return btnSave.Enabled; }
        set { btnSave.Enabled = value; }
    }

    /// <summary>
    /// Setting this to true raises btnCancel_EnabledChanged, which disables btnAddLine.
    /// </summary>
    public bool CancelEnabled
    {
        get { return btnCancel.Enabled; }
        set { btnCancel.Enabled = value; }
    }

    //Properties
    public int RMNo
    {
        // Set from the JurisDef row of the current jurisdiction in LoadControl and on each table
        // change.
        get { return _rmNo; }
        set { _rmNo = value; }
    }
    int _rmNo;

    public int ModNo
    {
        get { return _modNo; }
    }
    private int _modNo;

    public int JurCD
    {
        get { return _jurCD; }
    }
    private int _jurCD;

    /// <summary>
    /// First module row of the open easy file. It stays null until an existing file has been
    /// loaded, so the new-file path never touches it.
    /// </summary>
    public TypedDataSets.dsModule.ModuleRow CalcMod
    {
        get { return _module; }
    }
    private TypedDataSets.dsModule.ModuleRow _module;

    public string TaxId
    {
        get { return txtTaxId.Text; }
    }

    /// <summary>
    /// Checkbox state as an integer flag: 1 when checked, 0 otherwise. GattOn, HotOn and ResetHot
    /// follow the same pattern.
    /// </summary>
    public int GattOn
    {
        get
        {
            if (chkGattOn.Checked != true) return 0;
            else return 1;
        }
    }

    public double GattAmount
    {
        get
        {
            // Parses the displayed text with the invariant culture, which accepts grouping commas:
            // "10,000.00" gives 10000. Text that does not parse, such as "(1,234.00)", gives 0. A
            // save stores doubleValue instead.
            try { return Convert.ToDouble(ntbGattAmt.Text, CultureInfo.InvariantCulture); }
            catch { return 0; }
        }

    }

    public int GattDate
    {
        get { return _GattDt; }
    }

    public int GattMeth
    {
        // Constant method code; the save paths write the same value 1 to GattMeth.
        get { return 1; }
    }

    public int HotOn
    {
        get
        {
            if (chkLcu.Checked != true) return 0;
            else return 1;
        }
    }

    public int HotDt
    {
        // Date box value as a YYYYMMDD integer, for example 19910101.
        get { return ddbHotDt.IntDateYYYYMMDD; }
    }

    public double HotAmount
    {
        get
        {
            try { return Convert.ToDouble(ntbHotAmount.Text, CultureInfo.InvariantCulture); }
            catch { return 0; }
        }
    }

    public int HotMeth
    {
        get { return 3; }
    }

    public int ResetHot
    {
        get
        {
            if (chkResetLcu.Checked != true) return 0;
            else return 1;
        }
    }

    public int Hot2Dt
    {
        get { return ddbHot2Dt.IntDateYYYYMMDD; }
    }

    public int IntNo
    {
        // Unboxes the selected IntNo, so it requires a selected row in the combo.
        get { return (int)cmbIntTables.SelectedValue; }
    }

    public int TaxType
    {
        // Constant tax type; the new-file path writes the same value 2 to the module.
        get { return 2; }
    }

    public string ReportHeader
    {
        get{return txtName.Text;}
    }

    public int TaxYear
    {
        get
        {
            // Year of the extra date or period field, or 0 when the field is blank. TaxMonth uses
            // the same helper.
            GetTaxYearMonth t = new GetTaxYearMonth(mtbOtherDtPrd.DateTime);
            return t.Year;
        }
    }

    public int TaxMonth
    {
        get
        {
            GetTaxYearMonth t = new GetTaxYearMonth(mtbOtherDtPrd.DateTime);
            return t.Month;
        }
    }


    //extracts the year and month from the date
    private class GetTaxYearMonth
    {
        /// <summary>
        /// Holds the year and month taken from a date. For example, 15 March 2004 gives Year 2004
        /// and Month 3, while DateTime.MinValue, which stands for a blank box, gives 0 and 0.
        /// </summary>
        public int Year;
        public int Month;
        public GetTaxYearMonth(DateTime otherPrdDate)
        {
            if (otherPrdDate != DateTime.MinValue)
            {
                Year = otherPrdDate.Year;
                Month = otherPrdDate.Month;
            }
            else
            {
                Year = 0;
                Month = 0;
            }
        }
    }

    public int OtherDate
    {
        get 
        {
            // Returns 0 unless the field is in Date mode; in Period mode the value is exposed
            // through TaxYear and TaxMonth instead.
            if (_dateType != eOtherDate.Date) return 0;
            return mtbOtherDtPrd.IntDateYYYYMMDD;
        }
    }

    public eOtherDate ODType
    {
        get { return _dateType; }
    }
    private eOtherDate _dateType;

    public bool LCUAvailable
    {
        // Reads _HdrLCU directly, so it throws before a load has set the header.
        get { return _HdrLCU.Length>0;}
    }

    //Methods
    public void LoadControl()
    {
        // Handlers are attached here, so each LoadControl call subscribes them again. The rest of
        // the method reloads the tables, then takes one of two paths: it copies an existing easy
        // file's module into the fields, or it fills the fields with new-file defaults.
        txtName.GotFocus += new EventHandler(txtName_GotFocus);
        txtTaxId.GotFocus += new EventHandler(txtTaxId_GotFocus);
        ntbGattAmt.GotFocus += new EventHandler(ntbGattAmt_GotFocus);
        ddbHot2Dt.GotFocus += new EventHandler(ddbHot2Dt_GotFocus);
        ddbHotDt.GotFocus += new EventHandler(ddbHotDt_GotFocus);
        ntbHotAmount.GotFocus += new EventHandler(ntbHotAmount_GotFocus);

        // The _loading flag is set before any field changes, so the change handlers run without
        // enabling Save or Cancel.
        _loading = true;
        if (_IC == null) { DMICustomMessageBox.DMIMessageBox.Show("IC object is null", "System Error", MessageBoxButtons.OK, MessageBoxIcon.Error); return; }
        // Both buttons start disabled because the loaded values match what is stored. The new-file
        // branch re-enables Save at its end.
        btnSave.Enabled = false;
        btnCancel.Enabled = false;
        // Results and the table list are rebuilt before a selection is made, and a fresh
        // EasyInterestData replaces the companion data set.
        _IC.EasyInterestTrans.ClearResults();
        LoadInterestTables();
        _IC.EasyInterestData = new EasyInterestData();

        bool IsEasyInterestFile = false;
        // With feature 102 or 104, a file counts as an easy file only when its easy flag is 1 and
        // its first module's jurisdiction is 1. Otherwise the easy flag alone decides.
        if (_ind.Features.Contains(102) || _ind.Features.Contains(104))
        {
            if (_IC.DMIGeneral != null && _IC.DMIGeneral.FileInfo[0].EasyInterestFile == 1 && _IC.DMIModule.Module[0].JurCD == 1)
                IsEasyInterestFile = true;
        }
        else
        {
            if (_IC.DMIGeneral != null && _IC.DMIGeneral.FileInfo[0].EasyInterestFile == 1)
                IsEasyInterestFile = true;
        }

        // Takes the existing-file branch unless btnAddLine_Click is forcing a fresh file.
        if (IsEasyInterestFile && !_createNewEZfile)
        {
            btnAddLine.Enabled = true;
            _IC.EasyInterestReports.ConvertEnabled = true;
            _fileInfo = _IC.DMIGeneral.FileInfo[0];
            txtName.Text = _fileInfo.FileName;
            _module = _IC.DMIModule.Module[0];
            _modNo = _module.ModNo;
            _jurCD = _module.JurCD;
            // RMNo comes from the JurisDef row that matches the module's jurisdiction.
            _rmNo = _ind.JurInt.JurisDef.FindByJurCD(_jurCD).RMNo;
            txtTaxId.Text = _module.IDNo;
            chkGattOn.Checked = _module.GattOn == 1;
            // The format puts in grouping and shows negatives in parentheses: 12345.6 becomes
            // "12,345.60" and -1234 becomes "(1,234.00)". Zero shows as ".00" because "#,#" prints
            // nothing for zero.
            ntbGattAmt.Text = _module.GattAmount.ToString("#,#.00;(#,#.00)");
            chkLcu.Checked = _module.HotOn == 1;
            ddbHotDt.IntDateYYYYMMDD = _module.HotDT;
            ntbHotAmount.Text = _module.HotAmount.ToString("#,#.00;(#,#.00)");
            chkResetLcu.Checked = _module.ResetHot == 1;
            ddbHot2Dt.IntDateYYYYMMDD = _module.Hot2DT;
            // The LCU panel follows the LCU checkbox. The header checks below may turn it off
            // again.
            pnlLCU.Enabled = chkLcu.Checked;
            cmbIntTables.SelectedValue = _module.IntNo;
            // IntNo values above 100000 are looked up in the custom interest tables; all others
            // come from the jurisdiction tables. The table-change handler and the save path use
            // the same split.
            if ((int)cmbIntTables.SelectedValue > 100000)
            {
                _speccodes = _ind.CustInt.DecIntTbls.FindByIntNo((int)cmbIntTables.SelectedValue).SpecCDs;
                _HdrGATT = _ind.CustInt.DecIntTbls.FindByIntNo((int)cmbIntTables.SelectedValue).HdrGATT;
                _HdrLCU = _ind.CustInt.DecIntTbls.FindByIntNo((int)cmbIntTables.SelectedValue).HdrLCU;
            }
            else
            {
                _speccodes = _ind.JurInt.DecIntTbls.FindByIntNo((int)cmbIntTables.SelectedValue).SpecCDs;
                _HdrGATT = _ind.JurInt.DecIntTbls.FindByIntNo((int)cmbIntTables.SelectedValue).HdrGATT;
                _HdrLCU = _ind.JurInt.DecIntTbls.FindByIntNo((int)cmbIntTables.SelectedValue).HdrLCU;
            }


            // A table with no GATT header cannot use GATT, so the stored flag is cleared as well
            // as disabled.
            if (_HdrGATT.Length == 0)
            {
                chkGattOn.Enabled = false;
                chkGattOn.Checked = false;
                ntbGattAmt.Enabled = false;
                lblGAmt.Enabled = false;
            }
            else
            {
                chkGattOn.Enabled = true;
                ntbGattAmt.Enabled = chkGattOn.Checked;
                lblGAmt.Enabled = chkGattOn.Checked;
            }

            if (_HdrLCU.Length == 0)
            {
                chkLcu.Enabled = false;
                chkLcu.Checked = false;
                pnlLCU.Enabled = false;
                lblResetDt.Enabled = false;
                ddbHot2Dt.Enabled = false;
            }
            else
            {
                chkLcu.Enabled = true;
                // The second LCU date and its label follow the reset checkbox. The reset option
                // itself applies only when the first LCU date is on or before 19971231.
                lblResetDt.Enabled = chkResetLcu.Checked;
                ddbHot2Dt.Enabled = chkResetLcu.Checked;
                // Example: 19980315 disables and unchecks the reset option, while 19910101 leaves
                // it available.
                chkResetLcu.Enabled = (ddbHotDt.IntDateYYYYMMDD > 19971231) ? false : true;
                if (!chkResetLcu.Enabled) chkResetLcu.Checked = false;
            }

            bool omnnn;
            // Which flag shows the extra field depends on the jurisdiction. For 41 it is the
            // character at index 4, and for 46 it is index 0; both show a full date. For 12, 37
            // and 38 it is index 1, 5 and 3 respectively, and those show a year/month period. Any
            // other jurisdiction hides the field and zeroes it.
            if (_jurCD == 41)
            {
                if (_speccodes.Substring(4, 1) == "1")
                {
                    _dateType = eOtherDate.Date;
                    mtbOtherDtPrd.PeriodValue = false;
                    mtbOtherDtPrd.Mask = "00/00/0000";
                    mtbOtherDtPrd.DmiDateTimePreEdit = DateTime.MinValue;
                    // The stored OtherDT is restored into the box; SetGATTnLCU sets it to 0
                    // instead.
                    mtbOtherDtPrd.IntDateYYYYMMDD = _module.OtherDT;
                    lblOthDt.Text = "Assessment, CDL, or Court Order Date";
                    mtbOtherDtPrd.Visible = true;
                    lblOthDt.Visible = true;
                }
                else
                {
                    mtbOtherDtPrd.DmiDateTimePreEdit = DateTime.MinValue;
                    mtbOtherDtPrd.IntDateYYYYMMDD = 0;
                    mtbOtherDtPrd.Visible = false;
                    lblOthDt.Visible = false;
                }
            }
            else if (_jurCD == 46)
            {
                if (_speccodes.Substring(0, 1) == "1")
                {
                    _dateType = eOtherDate.Date;
                    mtbOtherDtPrd.PeriodValue = false;
                    mtbOtherDtPrd.Mask = "00/00/0000";
                    mtbOtherDtPrd.DmiDateTimePreEdit = DateTime.MinValue;
                    mtbOtherDtPrd.IntDateYYYYMMDD = _module.OtherDT;
                    lblOthDt.Text = "Assessment Date";
                    mtbOtherDtPrd.Visible = true;
                    lblOthDt.Visible = true;
                }
                else
                {
                    mtbOtherDtPrd.DmiDateTimePreEdit = DateTime.MinValue;
                    mtbOtherDtPrd.IntDateYYYYMMDD = 0;
                    mtbOtherDtPrd.Visible = false;
                    lblOthDt.Visible = false;
                }
            }
            else if (_jurCD == 12 || _jurCD == 37 || JurCD == 38)
            {
                omnnn = false;
                if (JurCD == 12)
                    omnnn = (_speccodes.Substring(1, 1) == "1");
                else if (JurCD == 37)
                    omnnn = (_speccodes.Substring(5, 1) == "1");
                else
                    omnnn = (_speccodes.Substring(3, 1) == "1");

                if (omnnn)
                {
                    _dateType = eOtherDate.Period;
                    mtbOtherDtPrd.PeriodValue = true;
                    mtbOtherDtPrd.Mask = "0000/00";
                    mtbOtherDtPrd.DmiDateTimePreEdit = DateTime.MinValue;
                    // A period is kept as a year and a month and shown as the first of that month.
                    // TaxYear 2004 and TaxMonth 6 give 2004*10000 + 6*100 + 1 = 20040601.
                    mtbOtherDtPrd.IntDateYYYYMMDD = _module.TaxYear * 10000 + _module.TaxMonth * 100 + 1;
                    lblOthDt.Text = "Tax Period";
                    mtbOtherDtPrd.Visible = true;
                    lblOthDt.Visible = true;
                }
                else
                {
                    mtbOtherDtPrd.DmiDateTimePreEdit = DateTime.MinValue;
                    mtbOtherDtPrd.IntDateYYYYMMDD = 0;
                    mtbOtherDtPrd.Visible = false;
                    lblOthDt.Visible = false;
                }
            }
            else
            {
                mtbOtherDtPrd.DmiDateTimePreEdit = DateTime.MinValue;
                mtbOtherDtPrd.IntDateYYYYMMDD = 0;
                mtbOtherDtPrd.Visible = false;
                lblOthDt.Visible = false;
            }
            // The companion is given IC, the module number and the run-to date before its
            // LoadControl runs. CheckLCU then compares the balance with the LCU setting and may
            // call LCUError.
            _IC.EasyInterestTrans.IC = _IC;
            _IC.EasyInterestTrans.ModNo = (int)_module.ModNo;
            _IC.EasyInterestTrans.RunToDate = _fileInfo.RunToMod;
            _IC.EasyInterestTrans.LoadControl();
            _IC.EasyInterestTrans.CheckLCU();
        }
        else
        {
            // New-file branch: conversion and adding are unavailable, and every field receives a
            // default value.
            btnAddLine.Enabled = false;
            _IC.EasyInterestReports.ConvertEnabled = false;
            //Set up new Easy Interest File
            txtName.Text = "EasyInterest1";
            txtTaxId.Text = "99-9999999";
            chkGattOn.Checked = true;
            // 10000 is formatted with the same pattern as loaded amounts and shows as "10,000.00".
            ntbGattAmt.Text = Convert.ToDouble("10000.00").ToString("#,#.00;(#,#.00)");
            chkLcu.Checked = false;
            pnlLCU.Enabled = false;
            ddbHotDt.IntDateYYYYMMDD = 19910101;
            ntbHotAmount.Text = Convert.ToDouble("100000.00").ToString("#,#.00;(#,#.00)");
            chkResetLcu.Checked = false;
            ddbHot2Dt.IntDateYYYYMMDD = 0;
            lblResetDt.Enabled = false;
            ddbHot2Dt.Enabled = false;
            _IC.EasyInterestTrans.IC = _IC;
            _IC.EasyInterestTrans.ModNo = 1;
            // Table 1001 is selected while _loading is true, so the table-change handler does
            // nothing. Because 1001 is below 100000, its flags and headers come from the
            // jurisdiction tables.
            cmbIntTables.SelectedValue = 1001;
            _speccodes = _ind.JurInt.DecIntTbls.FindByIntNo((int)cmbIntTables.SelectedValue).SpecCDs;
            _HdrGATT = _ind.JurInt.DecIntTbls.FindByIntNo((int)cmbIntTables.SelectedValue).HdrGATT;
            _HdrLCU = _ind.JurInt.DecIntTbls.FindByIntNo((int)cmbIntTables.SelectedValue).HdrLCU;
            // The jurisdiction is set to 1. RMNo is then taken from the jurisdiction of combo row
            // 1001.
            _jurCD = 1;
            _rmNo = _ind.JurInt.JurisDef.FindByJurCD(_dtIntTblsCombo.FindByIntNo(1001).JurCD).RMNo;
            _modNo = _dtIntTblsCombo.FindByIntNo(1001).JurCD;
            _IC.EasyInterestTrans.LoadControl();
            lblLcuError.Visible = false;
            // Save is enabled so the defaults can be saved at once as a new file.
            btnSave.Enabled = true;
        }
        // Cleared only at the end of a full load. The early return for a null IC leaves it set.
        _loading = false;
    }

    /// <summary>
    /// These focus handlers are attached in LoadControl and have no body.
    /// </summary>
    private void ntbHotAmount_GotFocus(object sender, EventArgs e)
    {
    }

    private void ddbHotDt_GotFocus(object sender, EventArgs e)
    {
    }

    private void ddbHot2Dt_GotFocus(object sender, EventArgs e)
    {
    }

    private void ntbGattAmt_GotFocus(object sender, EventArgs e)
    {
    }

    void txtTaxId_GotFocus(object sender, System.EventArgs e)
    {
    }

    void txtName_GotFocus(object sender, System.EventArgs e)
    {
    }

    public void CancelExitMethod(UserControl ctrl)
    {
        // Passes the control straight to the CancelExit subscribers.
        CancelExit(ctrl);
    }

    private void LoadInterestTables()
    {
        // Builds the combo's rows from the interest table definitions. Each row has IntNo, a
        // display text, the jurisdiction and both header texts.
        _dtIntTblsCombo = new TypedDataSets.EasyInterestData.IntTablesRefDataTable();
        DataRow dtRow, dtINRow;
        String jur;
        // With feature 102 or 104, only jurisdiction 1 tables are listed, and custom tables of
        // jurisdiction 1 are merged in. Otherwise all jurisdictions except 2 are listed, ordered
        // by jurisdiction and IntNo.
        string QueryStr = (_ind.Features.Contains(102) || _ind.Features.Contains(104)) ? "JurCD=1" : "JurCD<>2";
        DataTable dt;

        dt = new DataView(_ind.JurInt.Tables["DecIntTbls"], QueryStr, "JurCD, IntNo", DataViewRowState.CurrentRows).ToTable();

        if (_ind.Features.Contains(102) || _ind.Features.Contains(104))
        {
            dt.Merge(new DataView(_ind.CustInt.Tables["DecIntTbls"], "JurCD = 1", "sDesc", DataViewRowState.CurrentRows).ToTable());
        }

        foreach (DataRow row in dt.Rows)
        {
            StringBuilder str;
            str = new StringBuilder();
            // Looks up the jurisdiction's abbreviation by primary key. When no row matches, the
            // display text is just the description.
            dtINRow = _ind.JurInt.Tables["JurisDef"].Rows.Find((int)row["JurCD"]);
            if (dtINRow != null)
            {
                jur = dtINRow["Abbr"].ToString();
                str.Append(jur);
                // A three-character abbreviation gets " - " and any other gets "  - ", so "ABC -
                // text" and "AB  - text" put the dash in the same column.
                if (str.ToString().Trim().Length == 3) str.Append(" - ");
                else str.Append("  - ");
            }
            str.Append(row["sDesc"].ToString());
            dtRow = _dtIntTblsCombo.NewRow();
            dtRow["IntNo"] = row["IntNo"];
            dtRow["DisplayValue"] = str.ToString();
            dtRow["JurCD"] = row["JurCD"];
            dtRow["HdrGATT"] = row["HdrGATT"];
            dtRow["HdrLCU"] = row["HdrLCU"];
            _dtIntTblsCombo.Rows.Add(dtRow);
        }
        // The rows are committed before binding. ValueMember IntNo makes SelectedValue the table's
        // integer number.
        _dtIntTblsCombo.AcceptChanges();
        cmbIntTables.DataSource = _dtIntTblsCombo;
        cmbIntTables.DisplayMember = "DisplayValue";
        cmbIntTables.ValueMember = "IntNo";
    }

    private void cmbIntTables_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Ignored during LoadControl. A user's choice resets the tax ID placeholder, jurisdiction,
        // headers and flags, then redraws the GATT and LCU defaults.
        if (_loading) return;
        _IC.EasyInterestTrans.ClearResults();
        SetDefaultTaxID((int)cmbIntTables.SelectedValue);
        _jurCD = _dtIntTblsCombo.FindByIntNo((int)cmbIntTables.SelectedValue).JurCD;
        _rmNo = _ind.JurInt.JurisDef.FindByJurCD(_jurCD).RMNo;
        _HdrGATT = _dtIntTblsCombo.FindByIntNo((int)cmbIntTables.SelectedValue).HdrGATT;
        _HdrLCU = _dtIntTblsCombo.FindByIntNo((int)cmbIntTables.SelectedValue).HdrLCU;
        // Runs after the new jurisdiction and headers are stored in this control's fields.
        _IC.EasyInterestTrans.LoadTransCodeLists();
        if ((int)cmbIntTables.SelectedValue > 100000)
        {
            _speccodes = _ind.CustInt.DecIntTbls.FindByIntNo((int)cmbIntTables.SelectedValue).SpecCDs;
        }
        else
        {
            _speccodes = _ind.JurInt.DecIntTbls.FindByIntNo((int)cmbIntTables.SelectedValue).SpecCDs;
        }
        // The open module's jurisdiction is changed in place, and Cancel's RejectChanges can undo
        // it.
        if (_module != null) _module.JurCD = _jurCD;
        // Resets every GATT and LCU field. Because _loading is false, the checkbox handlers it
        // triggers also clear results and enable the buttons.
        SetGATTnLCU();
        btnCancel.Enabled = true;
        btnSave.Enabled = true;
        _IC.EasyInterestTrans.CheckLCU();
    }

    /// <summary>
    /// Replaces only the two placeholder IDs and never a real one. Placeholder 99-9999999 with
    /// table 1002 becomes 999-99-9999, and with table 1001 it stays 99-9999999.
    /// </summary>
    void SetDefaultTaxID(int intno)
    {
        if ((txtTaxId.Text == "99-9999999") || (txtTaxId.Text == "999-99-9999"))
        {
            if (intno.InList(new int[] { 1002, 7002, 9003, 9004, 11002, 29002, 37008, 37009, 38003, 45005, 49002 }))
            {
                txtTaxId.Text = "999-99-9999";
            }
            else
            {
                txtTaxId.Text = "99-9999999";
            }
        }
    }

    private void txtName_TextChanged(object sender, EventArgs e)
    {
        // Once loading is over, any edit makes the old results stale and makes the form savable
        // and cancellable. The handlers below follow the same pattern.
        if (_loading) return;
        _IC.EasyInterestTrans.ClearResults();
        btnCancel.Enabled = true;
        btnSave.Enabled = true;
    }

    private void txtTaxId_TextChanged(object sender, EventArgs e)
    {
        if (_loading) return;
        _IC.EasyInterestTrans.ClearResults();
        btnCancel.Enabled = true;
        btnSave.Enabled = true;
    }

    private void ntbGattAmt_TextChanged(object sender, EventArgs e)
    {
        if (_loading) return;
        _IC.EasyInterestTrans.ClearResults();
        btnCancel.Enabled = true;
        btnSave.Enabled = true;
    }

    private void chkGattOn_CheckedChanged(object sender, EventArgs e)
    {
        // Enabled follows the checkbox before the _loading check, so loading and SetGATTnLCU also
        // keep the amount box in step.
        ntbGattAmt.Enabled = chkGattOn.Checked;
        if (_loading) return;
        _IC.EasyInterestTrans.ClearResults();
        btnCancel.Enabled = true;
        btnSave.Enabled = true;
    }

    private void chkLcu_CheckedChanged(object sender, EventArgs e)
    {
        // The LCU panel and the reset option follow the checkbox before the _loading check. A user
        // change also reruns the LCU balance check.
        pnlLCU.Enabled = chkLcu.Checked;
        chkResetLcu.Enabled = chkLcu.Checked;
        if (_loading) return;
        _IC.EasyInterestTrans.ClearResults();
        btnCancel.Enabled = true;
        btnSave.Enabled = true;
        _IC.EasyInterestTrans.CheckLCU();
    }

    private void ntbHotAmount_TextChanged(object sender, EventArgs e)
    {
        if (_loading) return;
        _IC.EasyInterestTrans.ClearResults();
        btnCancel.Enabled = true;
        btnSave.Enabled = true;
    }

    private void chkResetLcu_CheckedChanged(object sender, EventArgs e)
    {
        // Unchecking clears the second LCU date to 0, so a save never keeps a second date without
        // the reset flag.
        if(!chkResetLcu.Checked)
        {
            ddbHot2Dt.DmiDateTimePreEdit = DateTime.MinValue;
            ddbHot2Dt.IntDateYYYYMMDD = 0;
            lblResetDt.Enabled = false;
            ddbHot2Dt.Enabled = false;
        }
        else
        {
            lblResetDt.Enabled = true;
            ddbHot2Dt.Enabled = true;
        }
        if (_loading) return;
        _IC.EasyInterestTrans.ClearResults();
        btnCancel.Enabled = true;
        btnSave.Enabled = true;
    }

    public void btnSave_Click(object sender, EventArgs e)
    {
        // Blocks the save while any transaction lacks a date or a code. Two uncoded rows and one
        // undated row give "There are (2) unassigned event(s) and/or (1) event(s) missing dates."
        int nullDate = 0;
        int nullCode = 0;
        foreach (DataRow tRow in _IC.EasyInterestTrans.Txns.Select())
        {
            EasyInterestData.EasyIntTranscriptRow r = (EasyInterestData.EasyIntTranscriptRow)tRow;
            if (r.IsTxnDtNull()) nullDate++;
            if (r.TranCD == 0) nullCode++;
        }
        if (nullDate > 0 || nullCode > 0)
        {
            DMIMessageBox.Show(this, "There are (" + nullCode + ") unassigned event(s) and/or (" + nullDate + ") event(s) missing dates.", "Missing Data",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        // Updates the open easy file in place unless btnAddLine has asked for a new file.
        if (_IC.DMIGeneral != null && _IC.DMIGeneral.FileInfo[0].EasyInterestFile == 1 && !_isNewFile)  //IsEasyInterestFile
        {
            string filePath = _IC.CurrentDataFile.FilePath;
            string newName, extType, dir;
            // A changed name renames the file in the same folder and keeps its extension:
            // C:\Data\Old.DMI with the name "New" becomes C:\Data\New.DMI. If the move fails, for
            // example because the target exists, a message is shown and nothing is saved.
            if (_fileInfo.FileName != txtName.Text)
            {
                //Rename filename with new value
                try
                {
                    string file = Path.GetFileNameWithoutExtension(filePath);
                    extType = Path.GetExtension(filePath);
                    dir = Path.GetDirectoryName(filePath);
                    newName = dir + "\\" + txtName.Text + extType;
                    File.Move(_IC.CurrentDataFile.FilePath, newName);
                    _fileInfo.FileName = txtName.Text;
                    _fileInfo.ClientName = txtName.Text;
                    filePath = newName;
                }
                catch (Exception ex)
                {
                    DMIMessageBox.Show(this, "Error renaming current file. Error: " + ex.Message, "Renaming File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

            }
            // Copies every field into the module row, using the same encodings that LoadControl
            // reads back.
            _fileInfo.RunToMod = _IC.EasyInterestTrans.RunToDate;
            _module.IDNo = txtTaxId.Text;
            _module.GattOn = (chkGattOn.Checked) ? 1 : 0;
            _module.GattAmount = ntbGattAmt.doubleValue;
            _module.GattDT = _GattDt;
            _module.GattMeth = 1;
            _module.HotOn = (chkLcu.Checked) ? 1 : 0;
            _module.HotDT = ddbHotDt.IntDateYYYYMMDD;
            _module.HotAmount = ntbHotAmount.doubleValue;
            _module.ResetHot = (chkResetLcu.Checked) ? 1 : 0;
            _module.Hot2DT = ddbHot2Dt.IntDateYYYYMMDD;
            _module.IntNo = (int)cmbIntTables.SelectedValue;
            // In Period mode, only TaxYear and TaxMonth are stored and OtherDT is 0. In Date mode
            // it is the reverse. A period of 2004/06 stores 2004 and 6.
            if (mtbOtherDtPrd.PeriodValue == true)
            {
                _module.TaxYear = DataUtil.IntDateToDateTime(mtbOtherDtPrd.IntDateYYYYMMDD).Year;
                _module.TaxMonth = DataUtil.IntDateToDateTime(mtbOtherDtPrd.IntDateYYYYMMDD).Month;
                _module.OtherDT = 0;
            }
            else
            {
                _module.TaxYear = 0;
                _module.TaxMonth = 0;
                _module.OtherDT = mtbOtherDtPrd.IntDateYYYYMMDD;
            }
            // Keeps one TIN row per tax ID, named after the file. It is added when missing and
            // renamed when present.
            if (_IC.DMIModule.TIN.FindByIDNo(_module.IDNo) == null)
            {
                TypedDataSets.dsModule.TINRow tinRow = _IC.DMIModule.TIN.NewTINRow();
                tinRow.IDNo = _module.IDNo;
                tinRow.TPName = txtName.Text;
                _IC.DMIModule.TIN.AddTINRow(tinRow);
            }
            else
            {
                _IC.DMIModule.TIN.FindByIDNo(_module.IDNo).TPName = txtName.Text;
            }
            TypedDataSets.dsModule.TranscriptDataTable mTranscript;
            // Changes are applied to a working copy of the file's Transcript table and merged back
            // when done.
            mTranscript = new TypedDataSets.dsModule.TranscriptDataTable();
            mTranscript.Merge(_IC.DMIModule.Transcript);
            // Each companion row is handled in one of three ways: undated or uncoded rows are
            // deleted from the companion, unknown keys are added, and known keys are updated. The
            // same mapping is used for both.
            foreach (DataRow tRow in _IC.EasyInterestTrans.Txns.Select())
            {
                EasyInterestData.EasyIntTranscriptRow r = (EasyInterestData.EasyIntTranscriptRow)tRow;
                if (r.IsTxnDtNull() || r.TranCD == 0)  //Delete
                {
                    // Select() returned an array, so deleting companion rows does not disturb this
                    // loop.
                    _IC.EasyInterestTrans.Txns.FindByModNoTxnNo(r.ModNo, r.TxnNo).Delete();
                }
                else if (mTranscript.FindByModNoTxnNo(r.ModNo, r.TxnNo) == null) //Add
                {
                    if (!r.IsTxnDtNull() && r.TranCD != 0)
                    {
                        TypedDataSets.dsModule.TranscriptRow t = mTranscript.NewTranscriptRow();
                        t.Comment = (r.IsCommentNull()) ? "" : r.Comment;
                        t.TxnAMT = r.TxnAMT;
                        if (!r.IsAdjDtNull()) t.AdjDT = DataUtil.DateTimeToIntDate(r.AdjDt);
                        else t.AdjDT = 0;
                        if (!r.IsTxnDtNull()) t.TxnDT = DataUtil.DateTimeToIntDate(r.TxnDt);
                        else t.TxnDT = 0;
                        t.TranCD = r.TranCD;
                        t.RefNo = r.RefNo;
                        t.ModNo = r.ModNo;
                        t.TxnNo = r.TxnNo;
                        t.ExcludeCD = (r.ExclDesc == "D") ? 901 : (r.ExclDesc == "O") ? 902 : 0;  //901 is undue hardship, 902 is undue obstacle
                        t.Excluded = (r.ExclCode == 0) ? 0 : 1;
                        mTranscript.AddTranscriptRow(t);
                    }
                }
                else  //Update
                {
                    mTranscript.FindByModNoTxnNo(r.ModNo, r.TxnNo).Comment = (r.IsCommentNull()) ? "" : r.Comment;
                    mTranscript.FindByModNoTxnNo(r.ModNo, r.TxnNo).TxnAMT = r.TxnAMT;
                    if (!r.IsAdjDtNull()) mTranscript.FindByModNoTxnNo(r.ModNo, r.TxnNo).AdjDT = DataUtil.DateTimeToIntDate(r.AdjDt);
                    else mTranscript.FindByModNoTxnNo(r.ModNo, r.TxnNo).AdjDT = 0;
                    if (!r.IsTxnDtNull()) mTranscript.FindByModNoTxnNo(r.ModNo, r.TxnNo).TxnDT = DataUtil.DateTimeToIntDate(r.TxnDt);
                    else mTranscript.FindByModNoTxnNo(r.ModNo, r.TxnNo).TxnDT = 0;
                    mTranscript.FindByModNoTxnNo(r.ModNo, r.TxnNo).TranCD = r.TranCD;
                    mTranscript.FindByModNoTxnNo(r.ModNo, r.TxnNo).RefNo = r.RefNo;
                    mTranscript.FindByModNoTxnNo(r.ModNo, r.TxnNo).ExcludeCD = (r.ExclDesc == "D") ? 901 : (r.ExclDesc == "O") ? 902 : 0;
                    mTranscript.FindByModNoTxnNo(r.ModNo, r.TxnNo).Excluded = (r.ExclCode == 0) ? 0 : 1;
                }
            }
            // Transcript rows of this module whose key no longer exists among the companion's
            // transactions are marked deleted.
            String xqry = "ModNo = " + _module.ModNo;
            foreach (DataRow tRow in mTranscript.Select(xqry))
            {
                TypedDataSets.dsModule.TranscriptRow r = (TypedDataSets.dsModule.TranscriptRow)tRow;
                if (_IC.EasyInterestTrans.Txns.FindByModNoTxnNo(r.ModNo, r.TxnNo) == null)
                {
                    r.Delete();
                }
            }
            // The merge carries the additions, updates and deletions into the file's Transcript
            // table before the save handler is raised.
            _IC.DMIModule.Transcript.Merge(mTranscript);
            saveEasyInterest.Invoke(filePath);
            _IC.EasyInterestModule.SaveEnabled = false;
            _IC.EasyInterestModule.CancelEnabled = false;
            // After a rename, the file is reopened under its new path and the control is reloaded.
            if (_IC.CurrentDataFile.FilePath != filePath)
            {
                int xRet = 0;
                Mainform2.CreateTopLevelWindow(ref filePath, true, _IC.MainFrm, out xRet);
                _IC.CurrentDataFile.FilePath = filePath;
                LoadControl();
            }
        }
        else
        {
                // New-file path: the flag is cleared first, so later saves update the file that is
                // created here.
                _isNewFile = false;
            _newFileModule = new TypedDataSets.dsModule();
            // The module is built as number 1 with the current jurisdiction and the same field
            // encodings as the update path.
            TypedDataSets.dsModule.ModuleRow tMod = _newFileModule.Module.NewModuleRow();
            tMod.JurCD = _jurCD;
            tMod.ModNo = 1;
            tMod.IDNo = txtTaxId.Text;
            tMod.GattOn = (chkGattOn.Checked) ? 1 : 0;
            tMod.GattAmount = ntbGattAmt.doubleValue;
            tMod.GattDT = _GattDt;
            tMod.GattMeth = 1;
            tMod.HotOn = (chkLcu.Checked) ? 1 : 0;
            tMod.HotDT = ddbHotDt.IntDateYYYYMMDD;
            tMod.HotAmount = ntbHotAmount.doubleValue;
            tMod.ResetHot = (chkResetLcu.Checked) ? 1 : 0;
            tMod.Hot2DT = ddbHot2Dt.IntDateYYYYMMDD;
            tMod.IntNo = (int)cmbIntTables.SelectedValue;
            if (mtbOtherDtPrd.PeriodValue == true)
            {
                tMod.TaxYear = DataUtil.IntDateToDateTime(mtbOtherDtPrd.IntDateYYYYMMDD).Year;
                tMod.TaxMonth = DataUtil.IntDateToDateTime(mtbOtherDtPrd.IntDateYYYYMMDD).Month;
                tMod.OtherDT = 0;
            }
            else
            {
                tMod.TaxYear = 0;
                tMod.TaxMonth = 0;
                tMod.OtherDT = mtbOtherDtPrd.IntDateYYYYMMDD;
            }
            tMod.TaxType = 2;
            // The TCList flag is 1 only for jurisdiction 1.
            tMod.TCList = (JurCD == 1) ? 1 : 0;
            TypedDataSets.dsModule.TranscriptDataTable mTrans = new TypedDataSets.dsModule.TranscriptDataTable();
            foreach (EasyInterestData.EasyIntTranscriptRow r in _IC.EasyInterestTrans.Txns)
            {
                // Only dated and coded transactions are copied, which the check at the top of the
                // method already ensures.
                if (!r.IsTxnDtNull() && r.TranCD != 0)
                {
                    TypedDataSets.dsModule.TranscriptRow t = mTrans.NewTranscriptRow();
                    t.Comment = (r.IsCommentNull()) ? "" : r.Comment;
                    t.TxnAMT = r.TxnAMT;
                    t.AdjDT = (r.IsAdjDtNull()) ? 0 : DataUtil.DateTimeToIntDate(r.AdjDt);
                    t.TxnDT = DataUtil.DateTimeToIntDate(r.TxnDt);
                    t.TranCD = r.TranCD;
                    t.RefNo = r.RefNo;
                    t.ModNo = r.ModNo;
                    t.TxnNo = r.TxnNo;
                    t.ExcludeCD = (r.ExclDesc == "D") ? 901 : (r.ExclDesc == "O") ? 902 : 0;
                    t.Excluded = (r.ExclCode == 0) ? 0 : 1;
                    mTrans.AddTranscriptRow(t);
                }
            }
            _newFileModule.Transcript.Merge(mTrans);
            _newFileModule.Module.AddModuleRow(tMod);
            // __________ Save File as .DMI type 
            String nFileName0 = txtName.Text.Replace(' ', '_');
            String nFileName1 = nFileName0 + ".DMI";
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.FileName = nFileName1;
            dialog.DefaultExt = ("DMI");
            dialog.Filter = ("InterestNet File (*.DMI)|*.DMI");
            dialog.Title = ("Save DMI File");
            //Change the data path based upon selected data type:
            if (_ind.Features.Contains(102) || _ind.Features.Contains(104))
            {
                if (_IC.CurrentDataFile.FilePath != null && _IC.CurrentDataFile.FilePath.Length > 0 &&
                    _ind.InIRSDataPath(_IC.CurrentDataFile.FilePath))
                    dialog.InitialDirectory = Path.GetDirectoryName(_IC.CurrentDataFile.FilePath);
                else
                    dialog.InitialDirectory = _ind.IRSDataPath;
            }
            else
            {
                if (_IC.CurrentDataFile.FilePath != null && _IC.CurrentDataFile.FilePath.Length > 0)
                    dialog.InitialDirectory = Path.GetDirectoryName(_IC.CurrentDataFile.FilePath);
                else
                    dialog.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            // Stays "canceled" unless the dialog returns OK, which ends the method.
            object filename = "canceled";

            if (dialog.ShowDialog(_IC.MainFrm) == DialogResult.OK)
            {
                if (_ind.Features.Contains(102) || _ind.Features.Contains(104))
                {
                    // With feature 102 or 104, a path outside the allowed data path is refused and
                    // nothing is created.
                    if (!_ind.InIRSDataPath(dialog.FileName))
                    {
                        DMIMessageBox.Show(_IC.MainFrm, "The selected data path:" + dialog.FileName.ToUpper() + "\n\n" +
                            "    does not reside in the default user data path: \n\n" +
                            _ind.IRSDataPath.ToUpper() +
                            "    IRS users can only save data in their user data path.", "Data Path Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                filename = dialog.FileName;
                // Existing files are never overwritten; choosing one cancels the create.
                if (System.IO.File.Exists(filename.ToString()))
                {
                    DMIMessageBox.Show(_IC.MainFrm, "File name already in use.  File create canceled.", "File Name Error");
                    return;
                }
            }

            if ((string)filename == "canceled") return;

            string filePath = (string)filename;
            // CreateFile builds the temporary datasets, and a nonzero result ends the method
            // without a message. The new FileInfo is flagged as an easy file, and the module data
            // is merged in.
            using (CreateDMIFileFromE48 fileCreator = new CreateDMIFileFromE48(filePath))
            {
                fileCreator.NVersion = _ind.NVersion;
                fileCreator.ClienName = "";
                fileCreator.FileName = Path.GetFileNameWithoutExtension(filePath);
                fileCreator.ClienName = fileCreator.FileName;
                fileCreator.UserInit = "";
                fileCreator.UserName = "";
                fileCreator.UserOffice = "";
                fileCreator.UserComments = "";
                int xx = fileCreator.CreateFile();
                if (xx != 0) return;
                _fileInfo = fileCreator.TmpGeneral.FileInfo[0];
                _fileInfo.EasyInterestFile = 1;
                _fileInfo.RunToMod = _IC.EasyInterestTrans.RunToDate;
                fileCreator.TmpModule.Merge(_newFileModule);
                // A custom table, with IntNo above 100000, is copied into the new file, both its
                // definition and its rates.
                if ((int)cmbIntTables.SelectedValue > 100000)
                {
                    int intcode = (int)cmbIntTables.SelectedValue;
                    fileCreator.TmpCustInt.DecIntTbls.Merge(new DataView(_ind.CustInt.DecIntTbls, "IntNo = " + intcode, "", DataViewRowState.CurrentRows).ToTable());
                    fileCreator.TmpCustInt.InterestTbls.Merge(new DataView(_ind.CustInt.InterestTbls, "IntNo = " + intcode, "", DataViewRowState.CurrentRows).ToTable());
                }
                int ret = fileCreator.SaveNewFile();
                if (ret != 0)
                {
                    DMIMessageBox.Show(this, "Error creating new DMI file: " + ret, "File Create Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            _IC.EasyInterestModule.SaveEnabled = false;
            _IC.EasyInterestModule.CancelEnabled = false;
            // A real button click, or having no current file, opens the new file. A non-button
            // caller with a file already open only records the new file in the recent-file list.
            if (sender is Button || _IC.CurrentDataFile.FilePath == null || _IC.CurrentDataFile.FilePath.Length == 0)
            {
                int xRet = 0;
                Mainform2.CreateTopLevelWindow(ref filePath, true, _IC.MainFrm, out xRet);
                _IC.CurrentDataFile.FilePath = filePath;
            }
            else
            {
                // The maximum is DBNull when no recent-file entries exist. In that case nothing is
                // shifted and no entry is added.
                object maxSort = _ind.Startup.StartupData.Compute("max(ItemSortOrder)", "ItemType=5 and ItemDesc = 'recentFile'");
                if (maxSort is Int32)   //Check for Null
                {
                    // Every entry except sort order 1 moves down one place, and the new file takes
                    // position 2. Orders 1, 2, 3 become 1, 3, 4, plus the new entry at 2.
                    foreach (DataRow tRow in _ind.Startup.StartupData.Select("ItemType=5 and ItemDesc = 'recentFile'", "ItemSortOrder"))
                    {
                        TypedDataSets.Startup.StartupDataRow row = (TypedDataSets.Startup.StartupDataRow)tRow;
                        if (row.ItemSortOrder != 1)
                            row.ItemSortOrder = row.ItemSortOrder + 1;
                    }
                    _ind.Startup.StartupData.AddStartupDataRow(5, "recentFile", 2, filePath);
                }
                // The startup data is written only when something changed. A nonzero error code is
                // shown to the user.
                if (_ind.Startup.StartupData.GetChanges() != null)
                {
                    int hErr = 0;
                    using (UpdateIndexedTable ds = new UpdateIndexedTable(_ind.SysData + "\\IntNetStartup.dat", _ind.Startup, "StartupData"))
                    {
                        hErr = ds.Update(vdbDataLayer.IRPW, vdbDataLayer.BCPW);
                    }
                    if (hErr != 0)
                        DMIMessageBox.Show(_IC.MainFrm, "Error updating Startup Database.  Please call support. Error code: " + hErr, "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // Reloads the form; _isNewFile is already false here.
            LoadControl();

            //convert this new easy interest file to a normal dmi file
            if (_IC.EasyInterestReports.ConvertWhileSaving && sender.ToString() != "DoNotMakeCurrOrConvert")
            {
                convertToStandardDMI();
            }
            else if (_IC.EasyInterestReports.ConvertWhileSaving)
            {
                DMIMessageBox.Show(_IC.MainFrm, "Conversion of an Easy Interest file to the standard .DMI file format cannot be done while switching data files.  To do so, re-open the Easy Interest file and use the Convert button.", "Easy Interest File Not Converted", MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
        }
    }

    public void btnCancel_Click(object sender, EventArgs e)
    {
        // Asks for confirmation only when the real button is clicked while enabled. Other callers
        // cancel silently.
        if (btnCancel.Enabled == true && sender is Button)
        {
            DialogResult dialogResult = MessageBox.Show("All outstanding changes will be canceled. Continue?", "Cancel Changes",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (dialogResult == DialogResult.Cancel) return;
        }
        if (_module != null)
        {
            // Undoes in-place edits to the module row, such as a jurisdiction set by a table
            // change, before the reload.
            if (_module.RowState == DataRowState.Modified) _module.RejectChanges();
        }
        LoadControl();
    }

    private void btnSave_EnabledChanged(object sender, EventArgs e)
    {
        // Any event that makes the form savable also clears the companion's results.
        if (btnSave.Enabled) _IC.EasyInterestTrans.ClearResults();
    }

    private void SetGATTnLCU()
    {
        // Resets the GATT and LCU fields to the new-file defaults. The final state then depends on
        // the headers: a table with a GATT header ends with GATT checked, whatever the
        // jurisdiction, and the LCU checkbox always ends unchecked.
        chkGattOn.Checked = true;
        ntbGattAmt.Text = Convert.ToDouble("10000.00").ToString("#,#.00;(#,#.00)");
        chkLcu.Checked = false;
        pnlLCU.Enabled = false;
        ddbHotDt.IntDateYYYYMMDD = 19910101;
        ntbHotAmount.Text = Convert.ToDouble("100000.00").ToString("#,#.00;(#,#.00)");
        chkResetLcu.Checked = false;
        ddbHot2Dt.IntDateYYYYMMDD = 0;
        lblResetDt.Enabled = false;
        ddbHot2Dt.Enabled = false;
        chkGattOn.Checked = (_jurCD == 1) ? true : false;
        chkLcu.Checked = false;
        chkResetLcu.Checked = false;
        ddbHot2Dt.DmiDateTimePreEdit = DateTime.MinValue;
        ddbHot2Dt.IntDateYYYYMMDD = 0;
        if (_HdrGATT.Length == 0)
        {
            chkGattOn.Enabled = false;
            chkGattOn.Checked = false;
            ntbGattAmt.Enabled = false;
            lblGAmt.Enabled = false;
        }
        else
        {
            chkGattOn.Enabled = true;
            chkGattOn.Checked = true;
            ntbGattAmt.Enabled = true;
            lblGAmt.Enabled = true;
        }

        if (_HdrLCU.Length == 0)
        {
            chkLcu.Enabled = false;
            chkLcu.Checked = false;
            pnlLCU.Enabled = false;
            chkResetLcu.Enabled = false;
            lblResetDt.Enabled = false;
            ddbHot2Dt.Enabled = false;
        }
        else
        {
            chkLcu.Enabled = true;
            pnlLCU.Enabled = false;
            // With the default first LCU date of 19910101, the reset option is enabled whenever an
            // LCU header exists.
            chkResetLcu.Enabled = (ddbHotDt.IntDateYYYYMMDD > 19971231) ? false : true;
            if (!chkResetLcu.Enabled) chkResetLcu.Checked = false;
        }

        // Same jurisdiction and flag rules as LoadControl, but the field always starts empty
        // instead of holding stored values.
        if (_jurCD == 41)
        {
            if (_speccodes.Substring(4, 1) == "1")
            {
                _dateType = eOtherDate.Date;
                mtbOtherDtPrd.PeriodValue = false;
                mtbOtherDtPrd.Mask = "00/00/0000";
                mtbOtherDtPrd.DmiDateTimePreEdit = DateTime.MinValue;
                mtbOtherDtPrd.IntDateYYYYMMDD = 0;
                lblOthDt.Text = "Assessment, CDL, or Court Order Date";
                mtbOtherDtPrd.Visible = true;
                lblOthDt.Visible = true;
            }
            else
            {
                mtbOtherDtPrd.DmiDateTimePreEdit = DateTime.MinValue;
                mtbOtherDtPrd.IntDateYYYYMMDD = 0;
                mtbOtherDtPrd.Visible = false;
                lblOthDt.Visible = false;
            }
        }
        else if (_jurCD == 46)
        {
            if (_speccodes.Substring(0, 1) == "1")
            {
                _dateType = eOtherDate.Date;
                mtbOtherDtPrd.PeriodValue = false;
                mtbOtherDtPrd.Mask = "00/00/0000";
                mtbOtherDtPrd.DmiDateTimePreEdit = DateTime.MinValue;
                mtbOtherDtPrd.IntDateYYYYMMDD = 0;
                lblOthDt.Text = "Assessment Date";
                mtbOtherDtPrd.Visible = true;
                lblOthDt.Visible = true;
            }
            else
            {
                mtbOtherDtPrd.DmiDateTimePreEdit = DateTime.MinValue;
                mtbOtherDtPrd.IntDateYYYYMMDD = 0;
                mtbOtherDtPrd.Visible = false;
                lblOthDt.Visible = false;
            }
        }
        else if (_jurCD == 12 || _jurCD == 37 || JurCD == 38)
        {
            var omnnn = false;
            if (JurCD == 12)
                omnnn = (_speccodes.Substring(1, 1) == "1");
            else if (JurCD == 37)
                omnnn = (_speccodes.Substring(5, 1) == "1");
            else
                omnnn = (_speccodes.Substring(3, 1) == "1");

            if (omnnn)
            {
                _dateType = eOtherDate.Period;
                mtbOtherDtPrd.PeriodValue = true;
                mtbOtherDtPrd.Mask = "0000/00";
                mtbOtherDtPrd.DmiDateTimePreEdit = DateTime.MinValue;
                mtbOtherDtPrd.IntDateYYYYMMDD = 0;
                lblOthDt.Text = "Tax Period";
                mtbOtherDtPrd.Visible = true;
                lblOthDt.Visible = true;
            }
            else
            {
                mtbOtherDtPrd.DmiDateTimePreEdit = DateTime.MinValue;
                mtbOtherDtPrd.IntDateYYYYMMDD = 0;
                mtbOtherDtPrd.Visible = false;
                lblOthDt.Visible = false;
            }
        }
        else
        {
            mtbOtherDtPrd.DmiDateTimePreEdit = DateTime.MinValue;
            mtbOtherDtPrd.IntDateYYYYMMDD = 0;
            mtbOtherDtPrd.Visible = false;
            lblOthDt.Visible = false;
        }
    }

    private void mtbOtherDtPrd_DmiInvalidDate(object sender, DMIDateBox.DmiInvalidDateArgs e)
    {
        // "OK" marks a valid entry. Any other message is shown, with a prefix chosen by period or
        // date mode, and focus returns to the box.
        if (e.Message != "OK")
        {
            DMIMessageBox.Show(this, ((mtbOtherDtPrd.PeriodValue) ? "Period Error: " : "Assessment Date Error: ") + e.Message, "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Error);
            mtbOtherDtPrd.Focus(); return;
        }
        btnCancel.Enabled = true;
        btnSave.Enabled = true;
    }

    private void EasyInterestModuleCtrl_Load(object sender, EventArgs e)
    {
        // Focus starts on the name box.
        txtName.Focus();
    }

    private void cmbIntTables_LocationChanged(object sender, EventArgs e)
    {
        // When the combo scrolls above the top edge, the top panel turns light grey. The original
        // colour is saved only once and restored when the combo is visible again.
        if (cmbIntTables.Top < 0)
        {
            if (_curr == null)
            {
                _curr = pnlTop.BackColor;
                pnlTop.BackColor = Color.LightGray;
            }
        }
        else
        {
            Color _c = pnlTop.BackColor;
            if (_curr != null && _c != ((Color)_curr))
            {
                pnlTop.BackColor = (Color)_curr;
                _curr = null;
            }
        }
    }

    private void ddbHotDt_DmiInvalidDate(object sender, DMIDateBox.DmiInvalidDateArgs e)
    {
        // An invalid first LCU date is reported and focus stays on the box. A valid date
        // recomputes whether the reset option applies, using the same 19971231 limit as
        // LoadControl.
        if (e.Message != "OK")
        {
            DMIMessageBox.Show(_IC.MainFrm, "LCU Date error: " + e.Message, "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Error);
            ddbHotDt.Focus(); return;
        }
        chkResetLcu.Enabled = (ddbHotDt.IntDateYYYYMMDD > 19971231) ? false : true;
        if (!chkResetLcu.Enabled) chkResetLcu.Checked = false;
        // Focus moves to the reset option only when it is available.
        if (chkResetLcu.Enabled) chkResetLcu.Focus();
        _IC.EasyInterestTrans.ClearResults();
        btnCancel.Enabled = true;
        btnSave.Enabled = true;
    }

    private void ddbHot2Dt_DmiInvalidDate(object sender, DMIDateBox.DmiInvalidDateArgs e)
    {
        if (e.Message != "OK")
        {
            DMIMessageBox.Show(_IC.MainFrm, "Reset LCU Date error: " + e.Message, "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }
        // A blank second date, 0, is allowed, and any other date must be 19980101 or later.
        // 19971115 is rejected and cleared. Results are cleared and the buttons enabled even after
        // a rejection.
        if ((ddbHot2Dt.IntDateYYYYMMDD != 0) && (ddbHot2Dt.IntDateYYYYMMDD < 19980101))
        {
            MessageBox.Show(this, "The LCU (Large Corporate Underpayment) date 2 must be later than 12/31/1997", "LCU Interest Date Two", MessageBoxButtons.OK, MessageBoxIcon.Error);
            ddbHot2Dt.DmiDateTimePreEdit = DateTime.MinValue;
            ddbHot2Dt.IntDateYYYYMMDD = 0;
            ddbHot2Dt.Focus();
        }
        _IC.EasyInterestTrans.ClearResults();
        btnCancel.Enabled = true;
        btnSave.Enabled = true;
    }

    private void pnlLCU_Leave(object sender, EventArgs e)
    {

    }

    private void ddbHotDt_KeyUp(object sender, KeyEventArgs e)
    {

        // The first KeyUp after focus enters is ignored, so a key that moved focus here does not
        // also trigger the jump.
        if (_notOnEnter)
        {
            _notOnEnter = false;
            return;
        }

        // Enter jumps to the companion's add-line button when the reset option is unavailable.
        if (e.KeyCode == Keys.Enter)
        {
            if (!chkResetLcu.Enabled)
                _IC.EasyInterestTrans.btnAddLine.Focus();
        }
    }

    private void ddbHotDt_Enter(object sender, EventArgs e)
    {
        _notOnEnter = true;
    }

    private void ddbHot2Dt_Leave(object sender, EventArgs e)
    {
    }

        public bool CreateNewEZFile
        {
            // True only while btnAddLine_Click is reloading the form with new-file defaults.
            get { return _createNewEZfile; }
        }

        private void btnAddLine_Click(object sender, EventArgs e)
    {
        // Works only while an easy file is open. It reloads the form with new-file defaults and
        // marks the next save as a new-file save.
        if (_IC.DMIGeneral != null && _IC.DMIGeneral.FileInfo[0].EasyInterestFile == 1)
        {
            _createNewEZfile = true;
            LoadControl();
            _createNewEZfile = false;
            _isNewFile = true;
        }
    }

    private void btnCancel_EnabledChanged(object sender, EventArgs e)
    {
        // Any pending edit disables starting a new file until the edit is saved or cancelled and
        // the form reloads.
        if (btnCancel.Enabled) btnAddLine.Enabled = false;
    }

    public void LCUError(EasyLCUState elcu)
    {
        // ShouldBeOn and ShouldBeOff show the same warning text, and turnOff hides it. Other
        // states leave the label unchanged.
        if (elcu == EasyLCUState.ShouldBeOn)
        {
            lblLcuError.Text = "The balance indicates that the current LCU setting may be incorrectly set and should be checked.";
            lblLcuError.Visible = true;
        }
        if (elcu == EasyLCUState.ShouldBeOff)
        {
            lblLcuError.Text = "The balance indicates that the current LCU setting may be incorrectly set and should be checked.";
            lblLcuError.Visible = true;
        }
        if (elcu == EasyLCUState.turnOff)
        {
            lblLcuError.Visible = false;
        }
    }
}
}
