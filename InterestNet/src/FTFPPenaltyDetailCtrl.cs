/*
 * Shows and edits one penalty calculation through properties that read and write the child
 * controls directly: dates as YYYYMMDD integers, amounts as formatted text, and flags as check
 * boxes. Four caller-supplied DataTables are bound to the grids, and rows added to any of them are
 * stamped with the current module, penalty and calculation keys. Every user edit goes through
 * SaveEnable, which clears the last result and turns on save and cancel in the penalty list,
 * unless Loading is set. PenNo and every check box change re-run DisplayObject, so the fields
 * shown follow the flags in whatever order they are set.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Failure to file / failure to pay penalty detail editing control: the dates, flags and
    /// amounts of the selected penalty calculation, with grids for assessment notices,
    /// bankruptcy periods, installment agreement periods and penalty suspensions. FTFPProcessing
    /// fills it and reads it back; the parent handles adding transactions and processing.
    /// </summary>
    public class FTFPPenaltyDetailCtrl : UserControl
    {
        /// <summary>
        /// The events are raised with no null check, so the parent must subscribe before any
        /// button can be clicked.
        /// </summary>
        public delegate void AddTxnDlgt(PenTranType txnGrp);
        /// <summary>
        /// Raised by the three "..." buttons next to the amounts, with the transaction group of
        /// that amount.
        /// </summary>
        public event AddTxnDlgt addTxn;
        public delegate void ProcessDlgt(bool LoadCalc);
        /// <summary>
        /// Raised only by the Process button, always with false.
        /// </summary>
        public event ProcessDlgt process;
        public delegate void CheckReturnDueDlgt(bool screenCheck);
        /// <summary>
        /// Raised through CheckReturnDueDateGap, which, unlike the two events above, checks for a
        /// subscriber first.
        /// </summary>
        public event CheckReturnDueDlgt checkReturDue;

        #region Class Variables
        /// <summary>
        /// The penalty list. Its _ftfpp supplies ModNo for new grid rows, and its save and cancel
        /// buttons are enabled on edits. Each use here checks for null.
        /// </summary>
        private FTFPSelectPenaltyCtrl _ftfpSelPen;
        /// <summary>
        /// Only used to turn its reports off when results are cleared.
        /// </summary>
        private ModOptionFTFPCtrl _modOpt;
        private bool _loading;
        private int _penNo;
        /// <summary>
        /// Stamped into the CalcNo column of rows added to the grids.
        /// </summary>
        private int _calcNo;
        /// <summary>
        /// Starts true, so the warning logic treats the return due date as fine until the parent
        /// checks it.
        /// </summary>
        private bool _retDueOk = true;
        /// <summary>
        /// These four empty tables only exist until the matching Load method replaces them with the
        /// caller's table.
        /// </summary>
        private FTFPData.NoticeDataTable _notice = new FTFPData.NoticeDataTable();
        private FTFPData.BankruptDataTable _bankrupt = new FTFPData.BankruptDataTable();
        private FTFPData.InstallmentsDataTable _install = new FTFPData.InstallmentsDataTable();
        private FTFPData.PenSuspDataTable _penSusp = new FTFPData.PenSuspDataTable();

        /// <summary>
        /// Cleared by ClearResults on every edit; set by the parent after a successful run.
        /// </summary>
        public bool Processed;
        #endregion

        public FTFPPenaltyDetailCtrl()
        {
            this.InitializeComponent();
            ButtonIconsizer.SizeIcons(this);
            TabForEnter2.ControlSet(this);
            // The return due date box is left out, so it keeps the date box's own rule for blank
            // dates.
            ddbExtendedDue.DmiBlankDateAllowed = true;
            ddbReturnReceived.DmiBlankDateAllowed = true;
            ddbRunTo.DmiBlankDateAllowed = true;
            ddbOverrideDate.DmiBlankDateAllowed = true;
            ntbOverrideAmt.Currency = true;
            // Applies together with Currency to the override amount only. The other amounts are
            // plain read-only text boxes.
            ntbOverrideAmt.MaxLen = 18;
            // The automatic column setup is turned off because FormatGrids sets the columns, cell
            // types and headers itself every time data is bound.
            foreach (SheetView sv in new SheetView[] { sprdNotice_Sheet1, sprdBankrupt_Sheet1, sprdInstallments_Sheet1, sprdSusp_Sheet1 })
            {
                sv.DataAutoSizeColumns = false;
                sv.DataAutoCellTypes = false;
                sv.DataAutoHeadings = false;
            }
        }

        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FTFPSelectPenaltyCtrl FTFPSelPen
        {
            get { return _ftfpSelPen; }
            set { _ftfpSelPen = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ModOptionFTFPCtrl ModOptFTFP
        {
            get { return _modOpt; }
            set { _modOpt = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DetailVisible
        {
            get { return this.pnlDetailDisplay.Visible; }
            set { this.pnlDetailDisplay.Visible = value; }
        }

        /// <summary>
        /// Selects the layout; the heading shows the penalty's description.
        /// </summary>
        public int PenNo
        {
            get { return _penNo; }
            set
            {
                _penNo = value;
                // The lookup is skipped for a zero or negative code or when static data is not
                // loaded. For example, PenNo 0 shows the heading "Penalty Detail".
                StaticINData.DecPenaltyRow pen = _penNo > 0 && InterestNetSingleton.IntNetAppObj.Instance.StaticINData != null
                    ? InterestNetSingleton.IntNetAppObj.Instance.StaticINData.DecPenalty.FindByPenCD(_penNo) : null;
                lblheading.Text = pen != null ? pen.sDesc : "Penalty Detail";
                // Setting the number always redraws which fields apply, even when the value is
                // unchanged.
                DisplayObject();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int CaclNo
        {
            // Read and written only through this property, and used as the CalcNo of new grid
            // rows.
            get { return _calcNo; }
            set { _calcNo = value; }
        }

        /// <summary>
        /// Set while the fields are filled in code, so change events neither enable saving nor
        /// clear results.
        /// </summary>
        public bool Loading
        {
            get { return _loading; }
            set { _loading = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ReturnDue
        {
            // Dates go in and out as integers in yyyymmdd form. InitFieldControls empties a box by
            // setting it to 0.
            get { return ddbReturnDue.IntDateYYYYMMDD; }
            set { ddbReturnDue.IntDateYYYYMMDD = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ExtendedDue
        {
            get { return ddbExtendedDue.IntDateYYYYMMDD; }
            set { ddbExtendedDue.IntDateYYYYMMDD = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ReturnReceived
        {
            get { return ddbReturnReceived.IntDateYYYYMMDD; }
            set { ddbReturnReceived.IntDateYYYYMMDD = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int RunTo
        {
            get { return ddbRunTo.IntDateYYYYMMDD; }
            set { ddbRunTo.IntDateYYYYMMDD = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int OverrideDate
        {
            get { return ddbOverrideDate.IntDateYYYYMMDD; }
            set { ddbOverrideDate.IntDateYYYYMMDD = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double OverrideAmount
        {
            get { return ntbOverrideAmt.doubleValue; }
            set { ntbOverrideAmt.doubleValue = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double AssessmentAmount
        {
            // The amount lives only as the text shown. It is parsed back through StringToDouble,
            // so text shown as "(12.50)" reads as -12.5.
            get { return StringToDouble(txtAssessment.Text); }
            set { txtAssessment.Text = DoubleToString(value); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double PaymentAmount
        {
            get { return StringToDouble(txtPayments.Text); }
            set { txtPayments.Text = DoubleToString(value); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double ExistingPenaltiesAmount
        {
            get { return StringToDouble(txtExisting.Text); }
            set { txtExisting.Text = DoubleToString(value); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Bankrupts
        {
            get { return chkBankrupt.Checked; }
            set { chkBankrupt.Checked = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Installments
        {
            get { return chkInstallments.Checked; }
            set { chkInstallments.Checked = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Override
        {
            get { return chkOverride.Checked; }
            set { chkOverride.Checked = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IncomeTaxReturn
        {
            get { return chkIncomeTaxReturn.Checked; }
            set { chkIncomeTaxReturn.Checked = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool FTFRelatedFraud
        {
            get { return chkFraud.Checked; }
            set { chkFraud.Checked = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool PenaltySuspensions
        {
            get { return chkPenSusp.Checked; }
            set { chkPenSusp.Checked = value; }
        }

        /// <summary>
        /// Result of the parent's check of the return due date against the assessment date.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool RetDueOk
        {
            get { return _retDueOk; }
            set { _retDueOk = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool WarningVisible
        {
            get { return lblWarning.Visible; }
            set { lblWarning.Visible = value; }
        }

        public FTFPData.NoticeDataTable Notice
        {
            // Returns whatever table the last LoadNotice bound, so a reference fetched before a
            // reload points to the old table.
            get { return _notice; }
        }

        public FTFPData.BankruptDataTable Bankrupt
        {
            get { return _bankrupt; }
        }

        public FTFPData.InstallmentsDataTable Install
        {
            get { return _install; }
        }

        public FTFPData.PenSuspDataTable PenSusp
        {
            get { return _penSusp; }
        }
        #endregion

        #region Loading
        /// <summary>
        /// Keeps the caller's table itself rather than a copy, so grid edits change that table
        /// directly. FormatGrids has to run after DataSource is set, because it reads the columns
        /// from the bound table.
        /// </summary>
        public void LoadNotice(FTFPData.NoticeDataTable nt)
        {
            _notice = nt;
            _notice.TableNewRow += new DataTableNewRowEventHandler(NewGridRow);
            sprdNotice.DataSource = _notice;
            FormatGrids(sprdNotice_Sheet1);
        }

        public void LoadBankrupt(FTFPData.BankruptDataTable bk)
        {
            _bankrupt = bk;
            _bankrupt.TableNewRow += new DataTableNewRowEventHandler(NewGridRow);
            sprdBankrupt.DataSource = _bankrupt;
            FormatGrids(sprdBankrupt_Sheet1);
        }

        public void LoadInstall(FTFPData.InstallmentsDataTable inst)
        {
            _install = inst;
            _install.TableNewRow += new DataTableNewRowEventHandler(NewGridRow);
            sprdInstallments.DataSource = _install;
            FormatGrids(sprdInstallments_Sheet1);
        }

        public void LoadPenSusp(FTFPData.PenSuspDataTable ps)
        {
            _penSusp = ps;
            _penSusp.TableNewRow += new DataTableNewRowEventHandler(NewGridRow);
            sprdSusp.DataSource = _penSusp;
            FormatGrids(sprdSusp_Sheet1);
        }

        /// <summary>
        /// A row added in one of the grids belongs to the penalty calculation shown and gets the
        /// next free counter of its table.
        /// </summary>
        private void NewGridRow(object sender, DataTableNewRowEventArgs e)
        {
            // The sender is the table whose NewRow was called. The new row is not in it yet, so it
            // does not count itself below.
            DataTable t = (DataTable)sender;
            // Uses the module number of the list's current penalty object, or 0 when there is no
            // list or no object.
            e.Row["ModNo"] = _ftfpSelPen != null && _ftfpSelPen._ftfpp != null ? _ftfpSelPen._ftfpp.ModNo : 0;
            e.Row["PenNo"] = _penNo;
            e.Row["CalcNo"] = _calcNo;
            // An empty table computes DBNull, so its first row gets counter 1. A table holding
            // counters 1, 2 and 5 gives the new row 6.
            object max = t.Compute("max(Counter)", "");
            e.Row["Counter"] = (max == DBNull.Value ? 0 : Convert.ToInt32(max)) + 1;
        }

        /// <summary>
        /// Empties every field before a penalty is loaded.
        /// </summary>
        public void InitFieldControls()
        {
            // The previous Loading value is restored at the end, so a call made inside a larger
            // load leaves Loading set.
            bool loading = _loading;
            _loading = true;
            foreach (IxdaRix.DMIDateBox d in new IxdaRix.DMIDateBox[] { ddbReturnDue, ddbExtendedDue, ddbReturnReceived, ddbRunTo, ddbOverrideDate })
            {
                // Both the edit-start date and the value are cleared, so no date from the previous
                // penalty carries over.
                d.DmiDateTimePreEdit = DateTime.MinValue;
                d.IntDateYYYYMMDD = 0;
            }
            ntbOverrideAmt.doubleValue = 0;
            AssessmentAmount = 0;
            PaymentAmount = 0;
            ExistingPenaltiesAmount = 0;
            // Each change raises Check_CheckedChanged. With Loading set, that only redraws the
            // visibility and neither clears the override nor enables saving.
            chkBankrupt.Checked = chkInstallments.Checked = chkOverride.Checked = false;
            chkIncomeTaxReturn.Checked = chkFraud.Checked = chkPenSusp.Checked = false;
            // Fresh tables rebind all four grids and subscribe NewGridRow on them.
            LoadNotice(new FTFPData.NoticeDataTable());
            LoadBankrupt(new FTFPData.BankruptDataTable());
            LoadInstall(new FTFPData.InstallmentsDataTable());
            LoadPenSusp(new FTFPData.PenSuspDataTable());
            lblWarning.Visible = false;
            _loading = loading;
        }

        /// <summary>
        /// Column layout of one of the four grids: key and counter columns hidden, date columns
        /// as dates, check boxes for the notice flags and the suspension type as a combo.
        /// </summary>
        public void FormatGrids(SheetView sheet)
        {
            // A sheet that is not bound to a DataTable is left as it is.
            DataTable t = sheet.DataSource as DataTable;
            if (t == null)
                return;
            // Sheet column c is bound to table column c, so the indexes line up.
            sheet.ColumnCount = t.Columns.Count;
            for (int c = 0; c < t.Columns.Count; c++)
            {
                DataColumn col = t.Columns[c];
                // Key and counter columns, and any column whose name starts with "Old", stay bound
                // through DataField but are hidden. They get no width, cell type or header.
                bool key = col.ColumnName == "ModNo" || col.ColumnName == "PenNo" || col.ColumnName == "CalcNo" ||
                           col.ColumnName == "Counter" || col.ColumnName.StartsWith("Old");
                sheet.Columns[c].Visible = !key;
                sheet.Columns[c].DataField = col.ColumnName;
                if (key)
                    continue;
                // Columns are 90 wide by default, check boxes 60, and the suspension type 160.
                sheet.Columns[c].Width = 90;
                if (col.DataType == typeof(DateTime))
                {
                    DateTimeCellType dt = new DateTimeCellType();
                    dt.DateTimeFormat = DateTimeFormat.ShortDate;
                    sheet.Columns[c].CellType = dt;
                }
                else if (col.DataType == typeof(bool))
                {
                    sheet.Columns[c].CellType = new CheckBoxCellType();
                    sheet.Columns[c].Width = 60;
                }
                else if (col.DataType == typeof(double))
                {
                    NumberCellType n = new NumberCellType();
                    n.DecimalPlaces = 2;
                    n.ShowSeparator = true;
                    sheet.Columns[c].CellType = n;
                }
                else if (col.ColumnName == "SusType")
                {
                    ComboBoxCellType cmb = new ComboBoxCellType();
                    StaticINData sid = InterestNetSingleton.IntNetAppObj.Instance.StaticINData;
                    if (sid != null)
                    {
                        string[] items = new string[sid.MiscPenDateRngTypes.Count];
                        for (int i = 0; i < items.Length; i++)
                            items[i] = sid.MiscPenDateRngTypes[i].DateRngDesc;
                        cmb.Items = items;
                    }
                    sheet.Columns[c].CellType = cmb;
                    sheet.Columns[c].Width = 160;
                }
                // Unknown names are used as their own header. For example, a column named "Rate"
                // is headed "Rate".
                sheet.ColumnHeader.Cells[0, c].Value = HeaderText(col.ColumnName);
            }
            sheet.RowHeader.Visible = false;
        }

        private static string HeaderText(string column)
        {
            switch (column)
            {
                case "AssessDate": return "Notice Date";
                case "PenAmount": return "Penalty Amount";
                case "BegDate": return "Begin Date";
                case "EndDate": return "End Date";
                case "SusType": return "Suspension Type";
                default: return column;
            }
        }
        #endregion

        #region Display
        /// <summary>
        /// Shows the fields that apply to the penalty: the extended due date, return received,
        /// income tax return and fraud flags only for failure to file (100001); installment and
        /// bankruptcy periods and the assessment override for the failure to pay penalties; the
        /// notices only for the (a)(3) penalty (100003).
        /// </summary>
        private void DisplayObject()
        {
            // Any other PenNo, 0 included, hides every field group below except the suspension
            // grid, which follows only its own check box.
            bool ftf = _penNo == 100001;
            bool ftp = _penNo == 100002 || _penNo == 100003;
            lblExtendedDue.Visible = ddbExtendedDue.Visible = ftf;
            lblReturnReceived.Visible = ddbReturnReceived.Visible = ftf;
            chkIncomeTaxReturn.Visible = chkFraud.Visible = ftf;
            chkInstallments.Visible = chkBankrupt.Visible = ftp;
            chkOverride.Visible = ftp;
            // For example, PenNo 100002 with the override checked shows the override date and
            // amount, disables the assessments button, and hides the notices.
            lblOverrideDate.Visible = ddbOverrideDate.Visible = ftp && chkOverride.Checked;
            lblOverrideAmt.Visible = ntbOverrideAmt.Visible = ftp && chkOverride.Checked;
            btnAssess.Enabled = !(ftp && chkOverride.Checked);
            grpNotice.Visible = _penNo == 100003;
            grpBankrupt.Visible = ftp && chkBankrupt.Checked;
            grpInstallments.Visible = ftp && chkInstallments.Checked;
            grpSusp.Visible = chkPenSusp.Checked;
        }

        /// <summary>
        /// Refresh repaints each part at once instead of waiting for the message loop.
        /// </summary>
        public void UpdateControls()
        {
            DisplayObject();
            foreach (Control c in pnlDetailDisplay.Controls)
                c.Refresh();
            pnlDetailDisplay.Refresh();
        }

        /// <summary>
        /// Asks the parent to compare the return due date with the assessment dates; it sets
        /// RetDueOk and the warning. screenCheck is true when the user asks from this screen.
        /// </summary>
        public void CheckReturnDueDateGap(bool screenCheck)
        {
            // With no subscriber, RetDueOk and the warning keep their current values.
            if (checkReturDue != null)
                checkReturDue(screenCheck);
        }
        #endregion

        #region Editing
        /// <summary>
        /// Does nothing while loading. Otherwise it clears the last result and enables save and
        /// cancel on the penalty list.
        /// </summary>
        private void SaveEnable()
        {
            if (_loading) return;
            ClearResults();
            if (_ftfpSelPen != null)
            {
                _ftfpSelPen.SaveEnabled = true;
                _ftfpSelPen.CancelEnabled = true;
            }
        }

        private void Check_CheckedChanged(object sender, EventArgs e)
        {
            DisplayObject();
            // The override values are zeroed only for a user uncheck. Unchecking during a load
            // keeps whatever was loaded.
            if (sender == chkOverride && !chkOverride.Checked && !_loading)
            {
                // Turning the override off drops its amount and date.
                ntbOverrideAmt.doubleValue = 0;
                ddbOverrideDate.IntDateYYYYMMDD = 0;
            }
            SaveEnable();
        }

        private void Field_Changed(object sender, EventArgs e)
        {
            SaveEnable();
        }

        private void DateBox_Enter(object sender, EventArgs e)
        {
            // Records the value on entry, which the DmiInvalidDate handler compares against to
            // tell a real change from leaving the box untouched.
            IxdaRix.DMIDateBox d = (IxdaRix.DMIDateBox)sender;
            d.Tag = d.IntDateYYYYMMDD;
        }

        private void DateBox_DmiInvalidDate(object sender, IxdaRix.DMIDateBox.DmiInvalidDateArgs e)
        {
            IxdaRix.DMIDateBox d = (IxdaRix.DMIDateBox)sender;
            // Any message other than "OK" is shown as an error and focus is returned, with Tag and
            // the change handling left alone.
            if (e.Message != "OK")
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, "Date Error: " + e.Message, "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Error);
                d.Focus();
                return;
            }
            // A box that was never entered has no Tag, so its first validation counts as a change.
            // Updating Tag right away keeps the same value from being handled twice.
            if (d.Tag == null || (int)d.Tag != d.IntDateYYYYMMDD)
            {
                d.Tag = d.IntDateYYYYMMDD;
                // Tag is still updated during a load, so later edits are compared against the
                // loaded date.
                if (_loading) return;
                // The penalty object is updated and validated before the gap check runs. A change
                // to the override date only runs the check.
                if ((d == ddbReturnDue || d == ddbOverrideDate) && _ftfpSelPen != null && _ftfpSelPen._ftfpp != null)
                {
                    // All active penalties share the return due date.
                    if (d == ddbReturnDue)
                    {
                        _ftfpSelPen._ftfpp.UpdatePenalty();
                        _ftfpSelPen._ftfpp.Valid();
                    }
                    CheckReturnDueDateGap(true);
                }
                SaveEnable();
            }
        }

        private void Grid_Change(object sender, ChangeEventArgs e)
        {
            SaveEnable();
        }

        private void btnAddRow_Click(object sender, EventArgs e)
        {
            // Any sender other than the first three buttons falls through to the suspension table
            // and sheet.
            DataTable t = sender == btnNoticeAdd ? (DataTable)_notice : sender == btnBankruptAdd ? (DataTable)_bankrupt
                : sender == btnInstallAdd ? (DataTable)_install : (DataTable)_penSusp;
            // NewRow raises TableNewRow, so the keys and counter are filled in before the row is
            // added.
            t.Rows.Add(t.NewRow());
            FormatGrids(sender == btnNoticeAdd ? sprdNotice_Sheet1 : sender == btnBankruptAdd ? sprdBankrupt_Sheet1
                : sender == btnInstallAdd ? sprdInstallments_Sheet1 : sprdSusp_Sheet1);
            SaveEnable();
        }

        private void btnDeleteRow_Click(object sender, EventArgs e)
        {
            SheetView sheet = sender == btnNoticeDel ? sprdNotice_Sheet1 : sender == btnBankruptDel ? sprdBankrupt_Sheet1
                : sender == btnInstallDel ? sprdInstallments_Sheet1 : sprdSusp_Sheet1;
            DataTable t = (DataTable)sheet.DataSource;
            int row = sheet.ActiveRowIndex;
            // Rows are taken in table order and filtered to those not deleted. This matches the
            // grid's rows only while the grid is unsorted.
            DataRow[] rows = t.Select("", "", DataViewRowState.CurrentRows);
            // With no active row (-1) or an index past the end, nothing is deleted and saving is
            // not enabled.
            if (row < 0 || row >= rows.Length)
                return;
            // For example, with rows A, B and C, where B was deleted earlier, active row 1 deletes
            // C. A row added since the last accept is removed outright, and others stay in the
            // table marked Deleted.
            rows[row].Delete();
            FormatGrids(sheet);
            SaveEnable();
        }

        private void btnAssess_Click(object sender, EventArgs e)
        {
            // Raised without a null check. The other two buttons below work the same way with
            // their own groups.
            this.addTxn(PenTranType.ftfpAssess);
        }

        private void btnPayments_Click(object sender, EventArgs e)
        {
            this.addTxn(PenTranType.ftfpPay);
        }

        private void btnExisting_Click(object sender, EventArgs e)
        {
            this.addTxn(PenTranType.ftfpExist);
        }

        private void lblWarning_Click(object sender, EventArgs e)
        {
            CheckReturnDueDateGap(true);
        }
        #endregion

        #region Results
        private void btnProcess_Click(object sender, EventArgs e)
        {
            // Process turns black after a run and back to red in ClearResults, so red means the
            // result shown is out of date.
            this.process(false);
            this.btnProcess.ForeColor = Color.Black;
        }

        public void ClearResults()
        {
            // The dashes stand for "no result" until the parent writes one.
            this.txtResult.Text = "--------------------";
            this.txtResult.ForeColor = Color.Black;
            if (this._modOpt != null)
                this._modOpt.ReportsEnabled = false;
            this.Processed = false;
            this.btnProcess.ForeColor = Color.Red;
        }

        /// <summary>
        /// oTextBox must be a TextBox. 1234.5 shows "1,234.50" in black and -0.5 shows "(0.50)"
        /// in red.
        /// </summary>
        public void FormatAmountsInTextBox(object oTextBox, double value)
        {
            TextBox textBox = (TextBox)oTextBox;
            double magnitude = Math.Abs(value);
            // Always two decimals with grouping. The sign is tested on the raw value, so -0.004
            // shows "(0.00)" in red.
            string magnitudeString = magnitude.ToString("#,###,###,##0.00");
            textBox.Text = value < 0 ? "(" + magnitudeString + ")" : magnitudeString;
            textBox.ForeColor = value < 0 ? Color.Red : Color.Black;
        }

        /// <summary>
        /// Parentheses mean a negative value, and parsing uses the invariant culture, so
        /// "(1,234.50)" gives -1234.5. Empty, null or unparsable text gives 0.
        /// </summary>
        private static double StringToDouble(string numberString)
        {
            double d;
            string s = (numberString ?? "").Trim();
            bool neg = s.StartsWith("(") && s.EndsWith(")");
            if (neg) s = s.Substring(1, s.Length - 2);
            if (!double.TryParse(s, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out d))
                return 0;
            return neg ? -d : d;
        }

        private static string DoubleToString(double numberDouble)
        {
            // The second section of the format handles negatives, so -1234.5 becomes "(1,234.50)".
            // The result reads back exactly through StringToDouble.
            return numberDouble.ToString("#,0.00;(#,0.00)", System.Globalization.CultureInfo.InvariantCulture);
        }
        #endregion

        #region Controls
        private IContainer components = null;
        private Panel pnlPenEdit;
        private Panel pnlDetailDisplay;
        private Label lblheading;
        private Label lblReturnDue, lblExtendedDue, lblReturnReceived, lblRunTo, lblOverrideDate, lblOverrideAmt;
        private Label lblAssessment, lblPayments, lblExisting;
        private Label lblWarning;
        private IxdaRix.DMIDateBox ddbReturnDue, ddbExtendedDue, ddbReturnReceived, ddbRunTo, ddbOverrideDate;
        private IxdaRix.NumericTextBox ntbOverrideAmt;
        private TextBox txtAssessment, txtPayments, txtExisting;
        private Button btnAssess, btnPayments, btnExisting;
        private CheckBox chkIncomeTaxReturn, chkFraud, chkBankrupt, chkInstallments, chkPenSusp, chkOverride;
        private GroupBox grpNotice, grpBankrupt, grpInstallments, grpSusp;
        private FpSpread sprdNotice, sprdBankrupt, sprdInstallments, sprdSusp;
        public SheetView sprdNotice_Sheet1, sprdBankrupt_Sheet1, sprdInstallments_Sheet1, sprdSusp_Sheet1;
        private Button btnNoticeAdd, btnNoticeDel, btnBankruptAdd, btnBankruptDel, btnInstallAdd, btnInstallDel, btnSuspAdd, btnSuspDel;
        private Panel pnlProcess;
        private Button btnProcess;
        public Label lblResults;
        public TextBox txtResult;
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Date boxes raise no change event here. Their edits reach SaveEnable only through the
        /// DmiInvalidDate handler, with Enter supplying the value to compare against.
        /// </summary>
        private IxdaRix.DMIDateBox NewDate(string name, int x, int y)
        {
            IxdaRix.DMIDateBox d = new IxdaRix.DMIDateBox();
            d.Name = name;
            d.Location = new Point(x, y);
            d.Size = new Size(90, 20);
            d.Enter += new EventHandler(this.DateBox_Enter);
            d.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.DateBox_DmiInvalidDate);
            return d;
        }

        /// <summary>
        /// All six check boxes share one handler, which redraws the visibility before enabling
        /// saving.
        /// </summary>
        private CheckBox NewCheck(string name, string text, int x, int y)
        {
            CheckBox c = new CheckBox();
            c.AutoSize = true;
            c.Name = name;
            c.Text = text;
            c.Location = new Point(x, y);
            c.CheckedChanged += new EventHandler(this.Check_CheckedChanged);
            return c;
        }

        /// <summary>
        /// Read-only and out of the tab order, so the amounts change only in code, through the
        /// amount properties.
        /// </summary>
        internal static TextBox NewAmount(string name, int x, int y)
        {
            TextBox t = new TextBox();
            t.Name = name;
            t.ReadOnly = true;
            t.BackColor = Color.White;
            t.TextAlign = HorizontalAlignment.Right;
            t.Location = new Point(x, y);
            t.Size = new Size(110, 20);
            t.TabStop = false;
            return t;
        }

        private Button NewButton(string name, string text, int x, int y, int width, EventHandler click)
        {
            Button b = new Button();
            b.Name = name;
            b.Text = text;
            b.Location = new Point(x, y);
            b.Size = new Size(width, 22);
            b.Click += click;
            return b;
        }

        /// <summary>
        /// The name is used as the prefix of the two buttons, so "btnNotice" gives "btnNoticeAdd"
        /// and "btnNoticeDel". The callers rename the group box afterwards. The sheet starts with
        /// no rows until a table is bound.
        /// </summary>
        private GroupBox NewGrid(string name, string text, int x, int y, out FpSpread spread, out SheetView sheet, out Button add, out Button del)
        {
            GroupBox g = new GroupBox();
            g.Name = name;
            g.Text = text;
            g.Location = new Point(x, y);
            g.Size = new Size(205, 150);
            spread = new FpSpread();
            sheet = new SheetView();
            ((ISupportInitialize)spread).BeginInit();
            ((ISupportInitialize)sheet).BeginInit();
            spread.Location = new Point(5, 16);
            spread.Size = new Size(195, 102);
            spread.Sheets.AddRange(new SheetView[] { sheet });
            spread.Change += new ChangeEventHandler(this.Grid_Change);
            sheet.RowCount = 0;
            ((ISupportInitialize)spread).EndInit();
            ((ISupportInitialize)sheet).EndInit();
            add = NewButton(name + "Add", "Add", 5, 122, 60, new EventHandler(this.btnAddRow_Click));
            del = NewButton(name + "Del", "Delete", 70, 122, 60, new EventHandler(this.btnDeleteRow_Click));
            g.Controls.AddRange(new Control[] { spread, add, del });
            return g;
        }

        /// <summary>
        /// The date boxes, check boxes and amount buttons are built by the helpers above, which
        /// also wire their handlers. Among the editable fields, only the override amount is wired
        /// through TextChanged. The warning label is clickable to run the return due check again.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.pnlPenEdit = new Panel();
            this.pnlPenEdit.Dock = DockStyle.Fill;
            this.pnlPenEdit.Name = "pnlPenEdit";
            this.lblheading = FTDGeneral.NewLabel("lblheading", "Penalty Detail", 13, 9);
            this.lblheading.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);

            this.pnlDetailDisplay = new Panel();
            this.pnlDetailDisplay.Name = "pnlDetailDisplay";
            this.pnlDetailDisplay.Location = new Point(16, 25);
            this.pnlDetailDisplay.Size = new Size(860, 400);
            this.pnlDetailDisplay.AutoScroll = true;

            // dates
            this.lblReturnDue = FTDGeneral.NewLabel("lblReturnDue", "Return Due Date", 5, 8);
            this.ddbReturnDue = NewDate("ddbReturnDue", 130, 5);
            this.lblExtendedDue = FTDGeneral.NewLabel("lblExtendedDue", "Extended Due Date", 5, 32);
            this.ddbExtendedDue = NewDate("ddbExtendedDue", 130, 29);
            this.lblReturnReceived = FTDGeneral.NewLabel("lblReturnReceived", "Return Received", 5, 56);
            this.ddbReturnReceived = NewDate("ddbReturnReceived", 130, 53);
            this.lblRunTo = FTDGeneral.NewLabel("lblRunTo", "Compute Through", 5, 80);
            this.ddbRunTo = NewDate("ddbRunTo", 130, 77);
            // flags
            this.chkIncomeTaxReturn = NewCheck("chkIncomeTaxReturn", "Income Tax Return", 240, 6);
            this.chkFraud = NewCheck("chkFraud", "FTF Related to Fraud", 240, 30);
            this.chkPenSusp = NewCheck("chkPenSusp", "Penalty Suspensions", 240, 54);
            this.chkInstallments = NewCheck("chkInstallments", "Installment Agreement", 400, 6);
            this.chkBankrupt = NewCheck("chkBankrupt", "Bankruptcy", 400, 30);
            this.chkOverride = NewCheck("chkOverride", "Override Assessment", 400, 54);
            this.lblOverrideDate = FTDGeneral.NewLabel("lblOverrideDate", "Assessment Date", 560, 8);
            this.ddbOverrideDate = NewDate("ddbOverrideDate", 670, 5);
            this.lblOverrideAmt = FTDGeneral.NewLabel("lblOverrideAmt", "Assessment Amount", 560, 32);
            this.ntbOverrideAmt = new IxdaRix.NumericTextBox();
            this.ntbOverrideAmt.Name = "ntbOverrideAmt";
            this.ntbOverrideAmt.Location = new Point(670, 29);
            this.ntbOverrideAmt.Size = new Size(110, 20);
            this.ntbOverrideAmt.TextChanged += new EventHandler(this.Field_Changed);
            // amounts from linked transactions
            this.lblAssessment = FTDGeneral.NewLabel("lblAssessment", "Assessments", 5, 110);
            this.txtAssessment = NewAmount("txtAssessment", 130, 107);
            this.btnAssess = NewButton("btnAssess", "...", 245, 106, 25, new EventHandler(this.btnAssess_Click));
            this.lblPayments = FTDGeneral.NewLabel("lblPayments", "Payments", 5, 134);
            this.txtPayments = NewAmount("txtPayments", 130, 131);
            this.btnPayments = NewButton("btnPayments", "...", 245, 130, 25, new EventHandler(this.btnPayments_Click));
            this.lblExisting = FTDGeneral.NewLabel("lblExisting", "Existing Penalties", 5, 158);
            this.txtExisting = NewAmount("txtExisting", 130, 155);
            this.btnExisting = NewButton("btnExisting", "...", 245, 154, 25, new EventHandler(this.btnExisting_Click));
            this.lblWarning = FTDGeneral.NewLabel("lblWarning", "Warning: the return due date differs from the assessment date.", 290, 110);
            this.lblWarning.ForeColor = Color.Red;
            this.lblWarning.Cursor = Cursors.Hand;
            this.lblWarning.Visible = false;
            this.lblWarning.Click += new EventHandler(this.lblWarning_Click);
            // grids
            this.grpNotice = NewGrid("btnNotice", "Assessment Notices", 5, 185, out this.sprdNotice, out this.sprdNotice_Sheet1, out this.btnNoticeAdd, out this.btnNoticeDel);
            this.grpNotice.Name = "grpNotice";
            this.grpBankrupt = NewGrid("btnBankrupt", "Bankruptcy", 215, 185, out this.sprdBankrupt, out this.sprdBankrupt_Sheet1, out this.btnBankruptAdd, out this.btnBankruptDel);
            this.grpBankrupt.Name = "grpBankrupt";
            this.grpInstallments = NewGrid("btnInstall", "Installment Agreements", 425, 185, out this.sprdInstallments, out this.sprdInstallments_Sheet1, out this.btnInstallAdd, out this.btnInstallDel);
            this.grpInstallments.Name = "grpInstallments";
            this.grpSusp = NewGrid("btnSusp", "Penalty Suspensions", 635, 185, out this.sprdSusp, out this.sprdSusp_Sheet1, out this.btnSuspAdd, out this.btnSuspDel);
            this.grpSusp.Name = "grpSusp";

            this.pnlDetailDisplay.Controls.AddRange(new Control[] {
                this.lblReturnDue, this.ddbReturnDue, this.lblExtendedDue, this.ddbExtendedDue,
                this.lblReturnReceived, this.ddbReturnReceived, this.lblRunTo, this.ddbRunTo,
                this.chkIncomeTaxReturn, this.chkFraud, this.chkPenSusp, this.chkInstallments, this.chkBankrupt, this.chkOverride,
                this.lblOverrideDate, this.ddbOverrideDate, this.lblOverrideAmt, this.ntbOverrideAmt,
                this.lblAssessment, this.txtAssessment, this.btnAssess, this.lblPayments, this.txtPayments, this.btnPayments,
                this.lblExisting, this.txtExisting, this.btnExisting, this.lblWarning,
                this.grpNotice, this.grpBankrupt, this.grpInstallments, this.grpSusp });
            this.pnlPenEdit.Controls.Add(this.pnlDetailDisplay);
            this.pnlPenEdit.Controls.Add(this.lblheading);

            this.pnlProcess = new Panel();
            this.pnlProcess.Dock = DockStyle.Bottom;
            this.pnlProcess.Name = "pnlProcess";
            this.pnlProcess.Size = new Size(879, 50);
            this.btnProcess = NewButton("btnProcess", "Process", 16, 22, 75, new EventHandler(this.btnProcess_Click));
            this.lblResults = FTDGeneral.NewLabel("lblResults", "Results", 728, 7);
            this.txtResult = new TextBox();
            this.txtResult.Name = "txtResult";
            this.txtResult.ReadOnly = true;
            this.txtResult.BackColor = Color.White;
            this.txtResult.TextAlign = HorizontalAlignment.Right;
            this.txtResult.Location = new Point(731, 25);
            this.txtResult.Size = new Size(120, 20);
            this.txtResult.Text = "--------------------";
            this.pnlProcess.Controls.AddRange(new Control[] { this.btnProcess, this.lblResults, this.txtResult });

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pnlPenEdit);
            this.Controls.Add(this.pnlProcess);
            this.Name = "FTFPPenaltyDetailCtrl";
            this.Size = new Size(879, 400);
            this.ResumeLayout(false);
        }
    }
}
