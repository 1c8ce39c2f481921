/*
 * Edits one module record (taxpayer, jurisdiction, period, type, status, interest table, GATT/LCU
 * amounts and dates, netting dates, other date and comments) on a WinForms option panel, drawing
 * its lists from the _IC and _ind data sets. Set Action, CallerParent or SelectedMod and NewFile
 * first, then call loadModule(true). It fills the lists and shows either the module found or
 * defaults, with _loading set so that programmatic changes are not counted as edits. User changes
 * then flow through field_Changed, the amount and date handlers and the cascading jurisdiction and
 * interest-table handlers, and each of these sets DataChanged, which enables Save. Saving goes
 * through the SaveMod event, whose return code is turned into a message, and leaving the panel
 * with changes routes through Validating to AskToSave.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using IxdaRix;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Adds ("A"), edits ("E") or copies ("C") a module: taxpayer, jurisdiction, tax period and
    /// type, description, status, interest table, GATT and LCU settings, netting start dates, the
    /// jurisdiction's other date and the module comments. The host validates and writes the module
    /// in SaveMod, reading this control's fields, and returns 0 or an error code.
    /// </summary>
    public partial class ModuleEditCtrl : OptionPanelCtrl
    {
        /// <summary>
        /// The host maps a mouse position to the control under it. Validating uses this to learn
        /// where the user clicked when leaving, and passes that control on to AskToSave and Closed.
        /// </summary>
        public delegate Control FindOptClicked(Point mp);
        public event FindOptClicked findOpt;
        public delegate void CloseDlgt(Control ctrl);
        public event CloseDlgt Closed;
        /// <summary>
        /// The host performs the save and returns 0 on success or a code that btnSave_Click turns
        /// into a message. With no handler attached, btnSave_Click treats the save as succeeded.
        /// </summary>
        public delegate int SaveModule();
        public event SaveModule SaveMod;
        public delegate void CancelExitDlgt(UserControl ctrl);
        public event CancelExitDlgt CancelExit;
        public delegate void TaxPayerEditDlgt();
        public event TaxPayerEditDlgt taxPayerEdit;

        /// <summary>
        /// Value of the extra status entry that LoadLists appends. Choosing it makes TxnSOL return
        /// 1, and GetSetModStatus then returns the stored _modStatus in place of the combo value.
        /// </summary>
        private const int TxnSOLStatus = -1;
        private static readonly int[] NoPeriodTaxTypes = { 52, 77, 78, 53 };

        /// <summary>
        /// Read by loadModule to decide between showing an existing module and defaults; changing
        /// it has no effect until the next loadModule.
        /// </summary>
        private string _action = "A";
        private bool _dataChanged;
        /// <summary>
        /// True while code, not the user, is filling fields. While it is set, field_Changed, Edited
        /// and both cascading handlers return early, so loading never marks the module changed or
        /// re-triggers the cascade.
        /// </summary>
        private bool _loading;
        private int _selectedMod;
        /// <summary>
        /// The module's real status, kept because the status combo shows the TxnSOL entry in place
        /// of it when the module is under transaction SOL control.
        /// </summary>
        private int _modStatus;
        /// <summary>
        /// Flag string from the SpecCDs column of the chosen interest table. SpecCode tests single
        /// character positions in it for "1".
        /// </summary>
        private string _specCDs = "";
        /// <summary>
        /// Holds the GATT and LCU amounts in a single row. Every reader indexes Rows[0], so that
        /// row must always exist. amount_Validated writes the amounts the user types into it, and
        /// ShowAmounts formats them back into the text boxes.
        /// </summary>
        private DataTable _hotGattAmts;
        /// <summary>
        /// Rebuilt by LoadIntTables for the current jurisdiction. It is keyed on IntNo so that
        /// Rows.Find can both reject duplicates and look up the chosen table's headers.
        /// </summary>
        private DataTable _intTbls;

        public ModuleEditCtrl()
        {
            InitializeComponent();
            ButtonIconsizer.SizeIcons(this);
            lblHeading.Visible = false;
            // Every date box on the panel accepts a blank entry. The loading code writes 0 to a
            // date that has no value.
            foreach (DMIDateBox d in new[] { mskGATTDate, mskLCUDate, mskLCUDate2, mskStartDateOver, mskStartDateUnder, mskCourtDT })
                d.DmiBlankDateAllowed = true;
            _hotGattAmts = new DataTable("HotGattAmts");
            _hotGattAmts.Columns.Add("GattAMT", typeof(double));
            _hotGattAmts.Columns.Add("HotAMT", typeof(double));
            // The single row is created here with the same amounts that SetDefaults later
            // restores. Without it, ShowAmounts, ShowModule and amount_Validated would fail on
            // Rows[0].
            _hotGattAmts.Rows.Add(10000.00, 100000.00);
            cmbGATTMeth.DataSource = CodeList(new[] { 1, 2, 3 }, new[] { "Retain Character (New)", "Do Not Retain Character (Old)", "Super GATT" });
            cmbGATTMeth.DisplayMember = "Desc";
            cmbGATTMeth.ValueMember = "Code";
            cmbLCUmeth.DataSource = CodeList(new[] { 1, 2, 3 }, new[] { "Retain Character", "Do Not Retain Character", "Default IRS" });
            cmbLCUmeth.DisplayMember = "Desc";
            cmbLCUmeth.ValueMember = "Code";
            // Months 0 through 12 are shown with two digits: 0 displays as "00" and 7 as "07".
            // Code 0 is what ShowNewModule selects for a new module.
            cmbMonth.DataSource = CodeList(Enumerable.Range(0, 13).ToArray(), Enumerable.Range(0, 13).Select(m => m.ToString().PadLeft(2, '0')).ToArray());
            cmbMonth.DisplayMember = "Desc";
            cmbMonth.ValueMember = "Code";
            // The year list is 0 followed by Now.Year + 6 - 1954 consecutive years starting at
            // 1954, so it runs from 1954 to five years past the clock year. Each year is padded to
            // four digits; 0 shows as "0000".
            int[] years = new[] { 0 }.Concat(Enumerable.Range(1954, DateTime.Now.Year + 6 - 1954)).ToArray();
            cmbYear.DataSource = CodeList(years, years.Select(y => y.ToString().PadLeft(4, '0')).ToArray());
            cmbYear.DisplayMember = "Desc";
            cmbYear.ValueMember = "Code";
        }

        #region properties

        /// <summary>
        /// "A" add, "E" edit or "C" copy.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Action
        {
            get { return _action; }
            set { _action = value; }
        }

        /// <summary>
        /// The screen the editor was opened from; its module selection gives the module.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control CallerParent { get; set; }

        /// <summary>
        /// True while the open file is new; the jurisdiction of an edited module can then change.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool NewFile { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DataChanged
        {
            get { return _dataChanged; }
            set
            {
                // The flag is set only through this property, so the Save button's enabled state
                // always matches whether there are unsaved edits.
                _dataChanged = value;
                btnSave.Enabled = value;
            }
        }

        /// <summary>
        /// The module edited or copied, or the one selected when adding.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedMod
        {
            get { return _selectedMod; }
            set { _selectedMod = value; }
        }

        /// <summary>
        /// Jurisdiction of the module.
        /// </summary>
        public int JurCD
        {
            // Falls back to 1 when nothing is selected. SetDefaults and SetTableOptions therefore
            // treat an empty jurisdiction list as jurisdiction 1.
            get { return cmbJur.SelectedValue == null ? 1 : Convert.ToInt32(cmbJur.SelectedValue); }
        }

        /// <summary>
        /// 1 when the status chosen is transaction SOL control.
        /// </summary>
        public int TxnSOL
        {
            get { return cmbStatus.SelectedValue != null && Convert.ToInt32(cmbStatus.SelectedValue) == TxnSOLStatus ? 1 : 0; }
        }

        /// <summary>
        /// One row holding the GATT amount (GattAMT) and LCU amount (HotAMT).
        /// </summary>
        public DataTable DTHotGattAmts
        {
            get { return _hotGattAmts; }
        }

        public string HeadingText
        {
            get { return lblModHeader.Text; }
            set { lblModHeader.Text = value; }
        }

        #endregion

        #region methods

        /// <summary>
        /// Gets the module status chosen (set false), or shows the status given (set true). A
        /// module under transaction SOL control keeps the status it had.
        /// </summary>
        public int GetSetModStatus(bool set, int status)
        {
            // The set path also records the status in _modStatus, so a later get that finds the
            // TxnSOL entry selected still returns this status.
            if (set)
            {
                _modStatus = status;
                cmbStatus.SelectedValue = status;
                return status;
            }
            // If no status is selected, or the TxnSOL entry is selected, the get returns the
            // remembered status; otherwise it returns the combo's value.
            if (cmbStatus.SelectedValue == null || Convert.ToInt32(cmbStatus.SelectedValue) == TxnSOLStatus)
                return _modStatus;
            return Convert.ToInt32(cmbStatus.SelectedValue);
        }

        /// <summary>
        /// The date in text as yyyymmdd, or 0 when the text is blank or no date.
        /// </summary>
        public int CheckForValidDate(string text)
        {
            DateTime d;
            // Parses with the current culture after trimming. Null or unparsable text returns 0,
            // for example "abc" gives 0.
            if (text == null || !DateTime.TryParse(text.Trim(), CultureInfo.CurrentCulture, DateTimeStyles.None, out d))
                return 0;
            return DataUtil.DateTimeToIntDate(d);
        }

        /// <summary>
        /// Pairs codes[i] with descs[i], so descs must be at least as long as codes. The result is
        /// bound with Desc as the display column and Code as the value column.
        /// </summary>
        private static DataTable CodeList(int[] codes, string[] descs)
        {
            DataTable t = new DataTable();
            t.Columns.Add("Code", typeof(int));
            t.Columns.Add("Desc", typeof(string));
            for (int i = 0; i < codes.Length; i++)
                t.Rows.Add(codes[i], descs[i]);
            return t;
        }

        /// <summary>
        /// The module selection of the screen the editor was opened from.
        /// </summary>
        private ModuleSelectionCtrl CallerSelection()
        {
            // Each kind of host exposes its module selection under a different member. Any other
            // host yields null, and the module then stays the one set through SelectedMod.
            if (CallerParent is SingleModuleParent) return ((SingleModuleParent)CallerParent).ModSelection;
            if (CallerParent is EstimatedPaymentParent) return ((EstimatedPaymentParent)CallerParent).ModuleSelection;
            if (CallerParent is FailureToDepositParent) return ((FailureToDepositParent)CallerParent).penModSelect;
            if (CallerParent is FTFPParentCtrl) return ((FTFPParentCtrl)CallerParent).penModSelect;
            if (CallerParent is AccuracyRelatedParent) return ((AccuracyRelatedParent)CallerParent).penModSelect;
            return null;
        }

        /// <summary>
        /// Shows the module to edit or copy, or the defaults of a new one. On the first load
        /// (init) the lists are filled too; a later call follows the module now selected.
        /// </summary>
        public void loadModule(bool init)
        {
            ModuleSelectionCtrl sel = CallerSelection();
            // When a host selection exists, its selected module overrides any SelectedMod set
            // earlier.
            if (sel != null)
                _selectedMod = sel.SelectedModNo;
            // A reload after the first, in add mode, changes nothing, so entries typed for a new
            // module survive a change of selection. DataChanged is also left as it is.
            if (!init && _action == "A")
                return;
            // The flag is cleared in finally, so an exception during the lookup cannot leave
            // change tracking switched off.
            _loading = true;
            try
            {
                if (init)
                {
                    LoadTaxpayers();
                    LoadLists();
                }
                dsModule.ModuleRow mod = _IC.DMIModule.Module.FindByModNo(_selectedMod);
                // A module number that is not found is shown as a new module with defaults, even
                // in edit or copy mode.
                if (_action == "A" || mod == null)
                    ShowNewModule(mod, sel);
                else
                    ShowModule(mod);
                HeadingText = _action == "E" ? "Edit Module" : (_action == "C" ? "Copy Module" : "Add New Module");
                // The jurisdiction can be changed when adding, and when editing only in a new
                // file. A copy always keeps the jurisdiction of its source module.
                cmbJur.Enabled = _action == "A" || (_action == "E" && NewFile);
                // Transaction codes of an old federal module can be converted when it is copied,
                // edited or used as the model of a new module.
                cbConvertTranCodes.Visible = mod != null && mod.JurCD == 1 && mod.TCList == 1;
                cbConvertTranCodes.Checked = false;
            }
            finally
            {
                _loading = false;
            }
            // Every load ends unchanged, because the assignments made above were suppressed by
            // _loading.
            DataChanged = false;
        }

        private void LoadTaxpayers()
        {
            DataTable t = new DataTable();
            t.Columns.Add("IDNo", typeof(string));
            t.Columns.Add("Desc", typeof(string));
            // Deleted taxpayer rows are skipped, since reading the columns of a deleted DataRow
            // throws. The rest are sorted by IDNo and displayed as the ID, two spaces, then the
            // name.
            foreach (dsModule.TINRow r in _IC.DMIModule.TIN.Where(r => r.RowState != DataRowState.Deleted).OrderBy(r => r.IDNo))
                t.Rows.Add(r.IDNo, r.IDNo + "  " + r.TPName);
            cmbTaxpayer.DataSource = t;
            cmbTaxpayer.DisplayMember = "Desc";
            cmbTaxpayer.ValueMember = "IDNo";
        }

        private void LoadLists()
        {
            DataTable jurs = new DataTable();
            jurs.Columns.Add("JurCD", typeof(int));
            jurs.Columns.Add("sDesc", typeof(string));
            foreach (JurInt.JurisDefRow j in _ind.JurInt.JurisDef.OrderBy(j => j.JurCD))
                jurs.Rows.Add(j.JurCD, j.sDesc);
            cmbJur.DataSource = jurs;
            cmbJur.DisplayMember = "sDesc";
            cmbJur.ValueMember = "JurCD";

            DataTable types = new DataTable();
            types.Columns.Add("TaxType", typeof(int));
            types.Columns.Add("sDesc", typeof(string));
            foreach (StaticINData.TaxTypeRow t in _ind.StaticINData.TaxType.OrderBy(t => t.sDesc))
                types.Rows.Add((int)t.TaxType, t.sDesc);
            cmbType.DataSource = types;
            cmbType.DisplayMember = "sDesc";
            cmbType.ValueMember = "TaxType";

            DataTable stat = new DataTable();
            stat.Columns.Add("ModStat", typeof(int));
            stat.Columns.Add("StatDesc", typeof(string));
            foreach (StaticINData.ModStatusRow s in _ind.StaticINData.ModStatus.OrderBy(s => s.ModStat))
                stat.Rows.Add(s.ModStat, s.StatDesc);
            // The TxnSOL entry is added after the statuses ordered by ModStat, so it is always the
            // last item.
            stat.Rows.Add(TxnSOLStatus, _ind.TxnSOLDesc);
            cmbStatus.DataSource = stat;
            cmbStatus.DisplayMember = "StatDesc";
            cmbStatus.ValueMember = "ModStat";
        }

        /// <summary>
        /// Lists the interest tables of the jurisdiction: the system's, the user's custom ones and
        /// the custom ones already in the file.
        /// </summary>
        private void LoadIntTables(int jurCD)
        {
            _intTbls = new DataTable();
            _intTbls.Columns.Add("IntNo", typeof(int));
            _intTbls.Columns.Add("sDesc", typeof(string));
            _intTbls.Columns.Add("HdrGATT", typeof(string));
            _intTbls.Columns.Add("HdrLCU", typeof(string));
            _intTbls.Columns.Add("SpecCDs", typeof(string));
            _intTbls.PrimaryKey = new[] { _intTbls.Columns["IntNo"] };
            // Sources are read in this order: system tables, then the user's custom tables, then
            // the file's custom tables. A null source is skipped, and when an IntNo appears in
            // more than one source, the first row found is the one kept.
            DataTable[] sources = { _ind.JurInt.DecIntTbls, _ind.CustInt == null ? null : _ind.CustInt.DecIntTbls, _IC.DMICustInt == null ? null : _IC.DMICustInt.DecIntTbls };
            foreach (DataTable src in sources)
            {
                if (src == null)
                    continue;
                // CurrentRows leaves out deleted rows. Sorting is by IntNo within each source
                // only, so the combined list stays grouped by source.
                foreach (DataRow r in src.Select("JurCD = " + jurCD, "IntNo", DataViewRowState.CurrentRows))
                {
                    if (_intTbls.Rows.Find(r["IntNo"]) == null)
                        _intTbls.Rows.Add(r["IntNo"], r["sDesc"], r["HdrGATT"], r["HdrLCU"], r["SpecCDs"]);
                }
            }
            // Rebinding can change the selected index. Every caller has _loading set at this
            // point, so cmbIntTbls_SelectedIndexChanged ignores that change.
            cmbIntTbls.DataSource = _intTbls;
            cmbIntTbls.DisplayMember = "sDesc";
            cmbIntTbls.ValueMember = "IntNo";
        }

        private void ShowModule(dsModule.ModuleRow mod)
        {
            // The jurisdiction is selected before the tables are loaded because the table list
            // depends on it. The module's IntNo is selected only after that list exists.
            cmbJur.SelectedValue = mod.JurCD;
            LoadIntTables(mod.JurCD);
            cmbTaxpayer.SelectedValue = mod.IDNo;
            cmbYear.SelectedValue = mod.TaxYear;
            cmbMonth.SelectedValue = mod.TaxMonth;
            cmbType.SelectedValue = mod.TaxType;
            txtDesc.Text = mod.ModDesc;
            _modStatus = mod.ModStatus;
            // A module under transaction SOL control shows the TxnSOL entry, while its stored
            // status stays in _modStatus.
            cmbStatus.SelectedValue = mod.TxnSOL == 1 ? TxnSOLStatus : mod.ModStatus;
            cmbIntTbls.SelectedValue = mod.IntNo;
            cbGATT.Checked = mod.GattOn == 1;
            cmbGATTMeth.SelectedValue = mod.GattMeth;
            mskGATTDate.IntDateYYYYMMDD = mod.GattDT;
            // Amounts go into the row first, and ShowAmounts below formats them into the boxes.
            _hotGattAmts.Rows[0]["GattAMT"] = mod.GattAmount;
            cbLCU.Checked = mod.HotOn == 1;
            cmbLCUmeth.SelectedValue = mod.HotMeth;
            mskLCUDate.IntDateYYYYMMDD = mod.HotDT;
            _hotGattAmts.Rows[0]["HotAMT"] = mod.HotAmount;
            cbResetLCU.Checked = mod.ResetHot == 1;
            mskLCUDate2.IntDateYYYYMMDD = mod.Hot2DT;
            // A netting date of 19540101 or earlier is shown as the "all dates" box checked with a
            // blank date (0). For example, a stored 0 checks the box and blanks the date.
            cbAllDateOver.Checked = mod.NetOverDT <= 19540101;
            mskStartDateOver.IntDateYYYYMMDD = mod.NetOverDT <= 19540101 ? 0 : mod.NetOverDT;
            cbAllDateUnd.Checked = mod.NetUnderDT <= 19540101;
            mskStartDateUnder.IntDateYYYYMMDD = mod.NetUnderDT <= 19540101 ? 0 : mod.NetUnderDT;
            // Comments live in a separate ModComm row keyed by module number. When there is no
            // such row, both comment boxes are left empty.
            dsModule.ModCommRow comm = _IC.DMIModule.ModComm.FindByModNo(mod.ModNo);
            rtbComments.Text = comm == null ? "" : comm.ExternalComm;
            rtbInternalComments.Text = comm == null ? "" : comm.InternalComm;
            ShowAmounts();
            // Runs last because it reads the table chosen above, may uncheck GATT or LCU that were
            // set just before, and shows OtherDT only when the table calls for it.
            SetTableOptions(mod.OtherDT);
        }

        private void ShowNewModule(dsModule.ModuleRow model, ModuleSelectionCtrl sel)
        {
            // The jurisdiction comes from the model module if there is one, otherwise from the
            // selection's JurSelected when that is positive, otherwise it is 1.
            int jur = model != null ? model.JurCD : (sel != null && sel.JurSelected > 0 ? sel.JurSelected : 1);
            cmbJur.SelectedValue = jur;
            LoadIntTables(jur);
            if (model != null)
                cmbTaxpayer.SelectedValue = model.IDNo;
            // Year and month are reset to 0 even when a model module exists. Only the taxpayer,
            // tax type and interest table are taken from the model.
            cmbYear.SelectedValue = 0;
            cmbMonth.SelectedValue = 0;
            if (model != null)
                cmbType.SelectedValue = model.TaxType;
            txtDesc.Text = "";
            // The default status is the first list item, which is the lowest ModStat because
            // LoadLists sorts by it. It is 0 if the list is empty.
            _modStatus = cmbStatus.Items.Count > 0 ? Convert.ToInt32(((DataRowView)cmbStatus.Items[0])["ModStat"]) : 0;
            cmbStatus.SelectedValue = _modStatus;
            if (model != null)
                cmbIntTbls.SelectedValue = model.IntNo;
            rtbComments.Text = "";
            rtbInternalComments.Text = "";
            SetDefaults();
        }

        /// <summary>
        /// The GATT, LCU and netting defaults of a new module or of a newly chosen interest table.
        /// </summary>
        private void SetDefaults()
        {
            int jur = JurCD;
            // GATT is switched on by default only for jurisdiction 1. SetTableOptions unchecks it
            // again if the table has no GATT header.
            cbGATT.Checked = jur == 1;
            cmbGATTMeth.SelectedValue = 1;
            mskGATTDate.IntDateYYYYMMDD = 19950101;
            cbLCU.Checked = false;
            cmbLCUmeth.SelectedValue = 3;
            // The LCU date is chosen by jurisdiction: 7 gives 19920101, 4 gives 19990216, and any
            // other gives 19910101.
            mskLCUDate.IntDateYYYYMMDD = jur == 7 ? 19920101 : (jur == 4 ? 19990216 : 19910101);
            cbResetLCU.Checked = false;
            mskLCUDate2.IntDateYYYYMMDD = 0;
            _hotGattAmts.Rows[0]["GattAMT"] = 10000.00;
            _hotGattAmts.Rows[0]["HotAMT"] = 100000.00;
            cbAllDateOver.Checked = true;
            mskStartDateOver.IntDateYYYYMMDD = 0;
            cbAllDateUnd.Checked = true;
            mskStartDateUnder.IntDateYYYYMMDD = 0;
            ShowAmounts();
            // Passing 0 clears the other date, so a newly chosen jurisdiction starts with no
            // carried-over value.
            SetTableOptions(0);
        }

        private void ShowAmounts()
        {
            // Uses the current culture. For example, 10000 displays as "10,000.00" where the group
            // separator is a comma.
            txtGattAmt.Text = ((double)_hotGattAmts.Rows[0]["GattAMT"]).ToString("#,0.00");
            txtHotAmt.Text = ((double)_hotGattAmts.Rows[0]["HotAMT"]).ToString("#,0.00");
        }

        /// <summary>
        /// Offers GATT and LCU only where the interest table has them, and the other date where the
        /// table's special codes ask for one.
        /// </summary>
        private void SetTableOptions(int otherDT)
        {
            // If no table is selected, or its IntNo is not in _intTbls, the headers and flags
            // become empty. Both groups are then disabled and no other date is offered.
            DataRow t = cmbIntTbls.SelectedValue == null ? null : _intTbls.Rows.Find(cmbIntTbls.SelectedValue);
            string hdrGATT = t == null ? "" : t["HdrGATT"].ToString();
            string hdrLCU = t == null ? "" : t["HdrLCU"].ToString();
            _specCDs = t == null ? "" : t["SpecCDs"].ToString();
            gbGATT.Enabled = hdrGATT.Length > 0;
            // A disabled group also has its box unchecked, so a setting the table does not support
            // is never left switched on.
            if (!gbGATT.Enabled)
                cbGATT.Checked = false;
            gbLCU.Enabled = hdrLCU.Length > 0;
            if (!gbLCU.Enabled)
                cbLCU.Checked = false;
            // Called directly because the Checked changes above ran while _loading was set, and at
            // that point field_Changed does not refresh the enabled states.
            SetGattLcuEnabled();

            string label = null;
            // The label depends on the jurisdiction together with a flag position: 41 with flag 4,
            // or 46 with flag 0. Any other combination hides the date.
            if (JurCD == 41 && SpecCode(4))
                label = "Assessment, CDL, or Court Order Date:";
            else if (JurCD == 46 && SpecCode(0))
                label = "Assessment Date:";
            lblCourtDT.Text = label ?? "";
            lblCourtDT.Visible = mskCourtDT.Visible = label != null;
            // The other date is kept only while its box is shown; otherwise it is reset to 0.
            mskCourtDT.IntDateYYYYMMDD = label != null ? otherDT : 0;
        }

        private bool SpecCode(int index)
        {
            // True only when the string reaches the index and the character there is "1". For
            // example, "00001" gives true for index 4 and false for index 0, and a shorter string
            // gives false.
            return _specCDs.Length > index && _specCDs.Substring(index, 1) == "1";
        }

        private void SetGattLcuEnabled()
        {
            cmbGATTMeth.Enabled = mskGATTDate.Enabled = txtGattAmt.Enabled = cbGATT.Checked;
            cmbLCUmeth.Enabled = mskLCUDate.Enabled = txtHotAmt.Enabled = cbResetLCU.Enabled = cbLCU.Checked;
            // The reset date can be edited only when LCU and Reset LCU are both checked.
            mskLCUDate2.Enabled = cbLCU.Checked && cbResetLCU.Checked;
            // A netting start date can be edited only while its "all dates" box is unchecked.
            mskStartDateOver.Enabled = !cbAllDateOver.Checked;
            mskStartDateUnder.Enabled = !cbAllDateUnd.Checked;
        }

        #endregion

        #region event handlers

        private void Edited()
        {
            if (!_loading)
                DataChanged = true;
        }

        /// <summary>
        /// AddField and SetCheck attach this handler to each combo box, non-date text box and
        /// checkbox. It refreshes the enabled states before marking the module edited.
        /// </summary>
        private void field_Changed(object sender, EventArgs e)
        {
            if (_loading)
                return;
            SetGattLcuEnabled();
            Edited();
        }

        private void cmbJur_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A null value, as seen while the list is being rebound, is ignored.
            if (_loading || cmbJur.SelectedValue == null)
                return;
            // The reload and defaults run with _loading set so they neither recurse nor mark
            // edits. Edited then runs once after the flag is cleared.
            _loading = true;
            LoadIntTables(JurCD);
            // Changing the jurisdiction replaces the GATT, LCU and netting settings with the
            // defaults for the new jurisdiction.
            SetDefaults();
            _loading = false;
            Edited();
        }

        private void cmbIntTbls_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The designer removes field_Changed from this combo, so this handler alone marks a
            // table change as an edit.
            if (_loading)
                return;
            _loading = true;
            // The current other date is passed along; SetTableOptions keeps it only if the new
            // table still asks for it.
            SetTableOptions(mskCourtDT.IntDateYYYYMMDD);
            _loading = false;
            Edited();
        }

        private void amount_Validated(object sender, EventArgs e)
        {
            TextBox box = (TextBox)sender;
            // Both amount boxes share this handler, which uses the sender to pick the column.
            string column = box == txtGattAmt ? "GattAMT" : "HotAMT";
            double amount;
            // NumberStyles.Number accepts group separators, so "12,345.6" becomes 12,345.60. Text
            // that cannot be parsed, or a negative value, falls back to the stored amount, so
            // "abc" redisplays the previous value.
            if (!double.TryParse(box.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out amount) || amount < 0)
                amount = (double)_hotGattAmts.Rows[0][column];
            box.Text = amount.ToString("#,0.00");
            // Because the designer detaches TextChanged from these boxes, typing alone never
            // enables Save. Only a changed stored value counts as an edit.
            if ((double)_hotGattAmts.Rows[0][column] != amount)
            {
                _hotGattAmts.Rows[0][column] = amount;
                Edited();
            }
        }

        private void DateChanged(DMIDateBox box, DMIDateBox.DmiInvalidDateArgs e, string name)
        {
            // Any message other than "OK" shows an error and puts the focus back on the box
            // without marking the module edited.
            if (e.Message != "OK")
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, name + " Error: " + e.Message, "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Error);
                box.Focus();
                return;
            }
            Edited();
        }

        protected virtual void mskCourtDT_DmiInvalidDate(object sender, DMIDateBox.DmiInvalidDateArgs e)
        {
            // The error text uses the visible label with its trailing colon removed.
            DateChanged(mskCourtDT, e, lblCourtDT.Text.TrimEnd(':'));
        }

        protected virtual void mskGATTDate_DmiInvalidDate(object sender, DMIDateBox.DmiInvalidDateArgs e)
        {
            DateChanged(mskGATTDate, e, "GATT Date");
        }

        protected virtual void mskLCUDate_DmiInvalidDate(object sender, DMIDateBox.DmiInvalidDateArgs e)
        {
            DateChanged(mskLCUDate, e, "LCU Date");
            // Reset LCU stays available only while LCU is on and the LCU date is 19971231 or
            // earlier. Otherwise it is unchecked. This runs even after an error message.
            cbResetLCU.Enabled = cbLCU.Checked && mskLCUDate.IntDateYYYYMMDD <= 19971231;
            if (!cbResetLCU.Enabled)
                cbResetLCU.Checked = false;
        }

        protected virtual void mskLCUDate2_DmiInvalidDate(object sender, DMIDateBox.DmiInvalidDateArgs e)
        {
            DateChanged(mskLCUDate2, e, "LCU Reset Date");
        }

        protected virtual void mskStartDateOver_DmiInvalidDate(object sender, DMIDateBox.DmiInvalidDateArgs e)
        {
            DateChanged(mskStartDateOver, e, "Overpayment Netting Start Date");
        }

        protected virtual void mskStartDateUnder_DmiInvalidDate(object sender, DMIDateBox.DmiInvalidDateArgs e)
        {
            DateChanged(mskStartDateUnder, e, "Underpayment Netting Start Date");
        }

        private void btnTaxpayers_Click(object sender, EventArgs e)
        {
            if (taxPayerEdit == null)
                return;
            // The chosen taxpayer is remembered, the list is rebuilt after the handler returns,
            // and the choice is restored. _loading keeps this from counting as an edit.
            object id = cmbTaxpayer.SelectedValue;
            taxPayerEdit();
            _loading = true;
            LoadTaxpayers();
            if (id != null)
                cmbTaxpayer.SelectedValue = id;
            _loading = false;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // With no SaveMod handler attached, the return value is 0 and the save counts as
            // succeeded.
            int rt = SaveMod != null ? SaveMod() : 0;
            switch (rt)
            {
                case 0:
                    DataChanged = false;
                    // Closed receives null when the Save button or any other button is the sender.
                    // Otherwise it receives the control that Validating passed as the sender.
                    if (Closed != null)
                        Closed(sender is Button ? null : (Control)sender);
                    return;
                case 100:
                    ShowSaveError("A taxpayer and a tax period are required.");
                    return;
                case 110:
                case 120:
                    ShowSaveError("A module with this taxpayer, tax type, tax period and description already exists.");
                    return;
                // Code 130 returns with no message, so DataChanged stays set.
                case 130:
                    return;
                case 140:
                    ShowSaveError("This tax type takes no tax period.  Set the tax year and tax month to 0.");
                    return;
                case 141:
                    ShowSaveError("Enter both the tax year and the tax month, or neither.");
                    return;
                default:
                    ShowSaveError("An error occurred saving the module.  Please contact Support and provide error code: " + rt.ToString());
                    return;
            }
        }

        private void ShowSaveError(string message)
        {
            DMICustomMessageBox.DMIMessageBox.Show(this, message, "Module", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Closes the editor; the host drops the unsaved changes.
        /// </summary>
        public void btnCancel_Click(object sender, EventArgs e)
        {
            // The flag is cleared before Closed is raised, so Validating does not ask to save
            // again.
            DataChanged = false;
            if (Closed != null)
                Closed(null);
        }

        public virtual void ModuleEditCtrl_Validating(object sender, CancelEventArgs e)
        {
            // Leaving without changes needs no prompt.
            if (!_dataChanged)
                return;
            // The clicked control is passed to AskToSave, which hands it to the callbacks as their
            // argument.
            Control c = findOpt != null ? findOpt(Control.MousePosition) : null;
            AskToSave(e, c,
                clicked =>
                {
                    btnSave_Click(clicked, EventArgs.Empty);
                    // A failed save leaves DataChanged true. In that case CancelExit is raised and
                    // e.Cancel keeps the focus on the panel.
                    if (_dataChanged)
                    {
                        if (CancelExit != null) CancelExit(this);
                        e.Cancel = true;
                    }
                },
                clicked => { DataChanged = false; if (Closed != null) Closed(clicked); },
                () => { if (CancelExit != null) CancelExit(this); });
        }

        #endregion
    }
}
