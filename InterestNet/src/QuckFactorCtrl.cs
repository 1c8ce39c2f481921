/*
 * A calculator panel that gathers interest inputs through typed properties, leaves the computation
 * to whoever handles its events, and shows the figures written back through its result properties.
 * Every input control feeds Input_Changed, which raises clearResults so stale figures can be
 * wiped; the _loading flag suppresses that while values are set in code. Choosing a jurisdiction
 * rebinds the interest-table list, and IntNo is kept in a field so it survives that rebinding.
 * Process is raised only after the end date is checked against the start date, and RunReports is
 * raised from the Reports button, which stays disabled until ReportEnabled is set.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace InterestNet
{
    /// <summary>
    /// Quick Factor calculator docked in the single module screen's bottom panel (or floating).
    /// The user enters an amount, a period, the interest table and the GATT and LCU settings; the
    /// parent runs the computation (Process) and writes the results back through the result
    /// properties, and runs the report into pnlOpt (RunReports).
    /// </summary>
    public class QuckFactorCtrl : UserControl
    {
        /// <summary>
        /// The events carry no arguments: a handler reads the inputs through the properties below
        /// and writes results back through the result properties; each is raised only when a
        /// handler is attached.
        /// </summary>
        public delegate void CloseDlgt();
        public delegate void ProcessDlgt();
        public delegate void RunReportsDlgt();
        public delegate void ClearResultsDlgt();
        public event CloseDlgt Close;
        public event ProcessDlgt Process;
        public event RunReportsDlgt RunReports;
        public event ClearResultsDlgt clearResults;
        /// <summary>
        /// Raised when lblFloat in the title bar is clicked.
        /// </summary>
        public event FloatDockDlgt floatdock;

        /// <summary>
        /// Supplies the jurisdiction and custom interest tables; when it or JurInt is null the
        /// combos stay unbound.
        /// </summary>
        private InterestNetSingleton.IntNetAppObj _ind;
        // Set while values are written in code, so change handlers do not clear the results.
        private bool _loading;
        /// <summary>
        /// Holds the table number apart from cmbIntTbl so it survives rebinding of that combo.
        /// </summary>
        private int _intNo;
        /// <summary>
        /// Written only through the result properties, each of which redraws every result box.
        /// </summary>
        private double _defInt, _overPayInt, _principle, _total;
        private double _underPay, _overPay, _taxMot, _underPayLC, _overPayLC, _taxMotLC;

        public QuckFactorCtrl()
        {
            InitializeComponent();
            ButtonIconsizer.SizeIcons(this);
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
            // Kept true for the whole constructor so the change events fired by the default
            // assignments do not raise clearResults; it is cleared at the end.
            _loading = true;
            ddbHotDate2.DmiBlankDateAllowed = true;
            ddbOtherDate.DmiBlankDateAllowed = true;
            ntbAmount.Currency = true;
            ntbGATTAmount.Currency = true;
            ntbHotAmount.Currency = true;
            // Must run before the defaults are assigned: the JurCD setter does nothing until
            // cmbJuris is bound, and the method combos select by value.
            LoadCombos();
            // Start from the same defaults a new QFState holds.
            QFState def = new QFState();
            // JurCD goes before IntNo. With _loading set, the jurisdiction change does not reload
            // the tables, so the IntNo setter does it with the new JurCD.
            JurCD = def.JurCD;
            IntNo = def.IntNo;
            StartDate = def.StartDate;
            EndDate = def.EndDate;
            GATTon = def.GATTon;
            GATTDate = def.GATTDate;
            GATTAmount = def.GATTAmount;
            GATTMeth = def.GATTMeth;
            HotOn = def.HotOn;
            HotDate = def.HotDate;
            HotAmount = def.HotAmount;
            HotMeth = def.HotMeth;
            HotReset = def.HotReset;
            // All result fields are still zero here, so the amount boxes show 0.00 and the factor
            // boxes show 0.000000000.
            ShowResults();
            ReportEnabled = false;
            _loading = false;
        }

        #region Inputs

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int JurCD
        {
            // Returns 1 when nothing is selected, for example when the jurisdiction list could not
            // be loaded.
            get { return cmbJuris.SelectedValue == null ? 1 : Convert.ToInt32(cmbJuris.SelectedValue); }
            set { if (cmbJuris.DataSource != null) cmbJuris.SelectedValue = value; }
        }

        /// <summary>
        /// Interest table number. Numbers from 100000 on are custom tables.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int IntNo
        {
            get { return _intNo; }
            set
            {
                // The value is stored before the reload, which may replace it. Setting 5 when the
                // jurisdiction lists only tables 3 and 4 leaves IntNo at 3, the first row.
                _intNo = value;
                // The previous flag is restored afterwards rather than cleared. This keeps it true
                // when the setter runs from the constructor, while rebinding cmbIntTbl still
                // raises no clearResults.
                bool loading = _loading;
                _loading = true;
                LoadIntTables();
                _loading = loading;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double Amount
        {
            get { return ntbAmount.doubleValue; }
            set { ntbAmount.doubleValue = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime StartDate
        {
            get { return ddbStartDate.DateTime; }
            set { ddbStartDate.DateTime = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime EndDate
        {
            get { return ddbEndDate.DateTime; }
            set { ddbEndDate.DateTime = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime OtherDate
        {
            get { return ddbOtherDate.DateTime; }
            set { ddbOtherDate.DateTime = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int TaxYear
        {
            get { return (int)nudTaxYear.Value; }
            // Clamps instead of throwing; the maximum is 9999 and the minimum is the control's
            // default of 0. Setting 12345 gives 9999.
            set { nudTaxYear.Value = Math.Max(nudTaxYear.Minimum, Math.Min(nudTaxYear.Maximum, value)); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int TaxMonth
        {
            get { return (int)nudTaxMonth.Value; }
            // The maximum is 12, so 13 is stored as 12; 0 is accepted because the minimum is left
            // at its default.
            set { nudTaxMonth.Value = Math.Max(nudTaxMonth.Minimum, Math.Min(nudTaxMonth.Maximum, value)); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool GATTon
        {
            get { return chkGATTOn.Checked; }
            set { chkGATTOn.Checked = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime GATTDate
        {
            get { return ddbGATTDate.DateTime; }
            set { ddbGATTDate.DateTime = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double GATTAmount
        {
            get { return ntbGATTAmount.doubleValue; }
            set { ntbGATTAmount.doubleValue = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int GATTMeth
        {
            // Returns 0 when no method is selected.
            get { return cmbGATTMeth.SelectedValue == null ? 0 : Convert.ToInt32(cmbGATTMeth.SelectedValue); }
            set { cmbGATTMeth.SelectedValue = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HotOn
        {
            get { return chkHotOn.Checked; }
            set { chkHotOn.Checked = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime HotDate
        {
            get { return ddbHotDate.DateTime; }
            set { ddbHotDate.DateTime = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double HotAmount
        {
            get { return ntbHotAmount.doubleValue; }
            set { ntbHotAmount.doubleValue = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int HotMeth
        {
            get { return cmbHotMeth.SelectedValue == null ? 0 : Convert.ToInt32(cmbHotMeth.SelectedValue); }
            set { cmbHotMeth.SelectedValue = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HotReset
        {
            get { return chkHotReset.Checked; }
            set { chkHotReset.Checked = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime HotDate2
        {
            get { return ddbHotDate2.DateTime; }
            set { ddbHotDate2.DateTime = value; }
        }

        #endregion

        #region Results

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double DefInt { get { return _defInt; } set { _defInt = value; ShowResults(); } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double OverPayInt { get { return _overPayInt; } set { _overPayInt = value; ShowResults(); } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double Principle { get { return _principle; } set { _principle = value; ShowResults(); } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double Total { get { return _total; } set { _total = value; ShowResults(); } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double UnderPay { get { return _underPay; } set { _underPay = value; ShowResults(); } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double OverPay { get { return _overPay; } set { _overPay = value; ShowResults(); } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double TaxMot { get { return _taxMot; } set { _taxMot = value; ShowResults(); } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double UnderPayLC { get { return _underPayLC; } set { _underPayLC = value; ShowResults(); } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double OverPayLC { get { return _overPayLC; } set { _overPayLC = value; ShowResults(); } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double TaxMotLC { get { return _taxMotLC; } set { _taxMotLC = value; ShowResults(); } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ReportEnabled
        {
            get { return btnReports.Enabled; }
            set { btnReports.Enabled = value; }
        }

        #endregion

        private void LoadCombos()
        {
            if (_ind == null || _ind.JurInt == null)
                return;
            // Jurisdictions are listed sorted by code with no filter; JurCD is the bound value.
            cmbJuris.DataSource = new DataView(_ind.JurInt.JurisDef, "", "JurCD", DataViewRowState.CurrentRows);
            cmbJuris.DisplayMember = "sDesc";
            cmbJuris.ValueMember = "JurCD";
            // Both method lists bind MethNo as their value, which is what GATTMeth and HotMeth
            // read and set.
            using (GATTnHOTTmeths meths = new GATTnHOTTmeths())
            {
                cmbGATTMeth.DataSource = meths.GATTMeths;
                cmbGATTMeth.ValueMember = "MethNo";
                cmbGATTMeth.DisplayMember = "sDesc";
                cmbHotMeth.DataSource = meths.HotMeths;
                cmbHotMeth.ValueMember = "MethNo";
                cmbHotMeth.DisplayMember = "sDesc";
            }
        }

        /// <summary>
        /// Lists the interest tables of the chosen jurisdiction, with the custom tables after
        /// them, and selects IntNo when it is among them.
        /// </summary>
        private void LoadIntTables()
        {
            if (_ind == null || _ind.JurInt == null)
                return;
            // The filter is built from the integer JurCD, so no quoting is needed; standard tables
            // are sorted by number.
            DataTable dt = new DataView(_ind.JurInt.DecIntTbls, "JurCD = " + JurCD, "IntNo", DataViewRowState.CurrentRows).ToTable();
            if (_ind.CustInt != null)
                dt.Merge(new DataView(_ind.CustInt.DecIntTbls, "JurCD = " + JurCD, "sDesc", DataViewRowState.CurrentRows).ToTable());
            // Binding a new source raises SelectedIndexChanged, so callers set _loading around
            // this method to keep the results from being cleared.
            cmbIntTbl.DataSource = dt;
            cmbIntTbl.DisplayMember = "sDesc";
            cmbIntTbl.ValueMember = "IntNo";
            // If the stored number is not in the list, _intNo takes the first row's number. That
            // is the lowest standard table, or the first custom one when there is none. An empty
            // list leaves _intNo unchanged.
            if (dt.Select("IntNo = " + _intNo).Length > 0)
                cmbIntTbl.SelectedValue = _intNo;
            else if (dt.Rows.Count > 0)
                _intNo = Convert.ToInt32(dt.Rows[0]["IntNo"]);
        }

        private void ShowResults()
        {
            txtDefInt.Text = FormatAmount(_defInt);
            txtOverInt.Text = FormatAmount(_overPayInt);
            txtPrinciple.Text = FormatAmount(_principle);
            txtTotal.Text = FormatAmount(_total);
            // Factors are shown to nine decimal places, while money amounts use FormatAmount.
            txtUnderPay.Text = _underPay.ToString("0.000000000");
            txtOverPay.Text = _overPay.ToString("0.000000000");
            txtTaxMot.Text = _taxMot.ToString("0.000000000");
            txtUnderPayLC.Text = _underPayLC.ToString("0.000000000");
            txtOverPayLC.Text = _overPayLC.ToString("0.000000000");
            txtTaxMotLC.Text = _taxMotLC.ToString("0.000000000");
        }

        private static string FormatAmount(double value)
        {
            // Negative values appear in parentheses: -1234.5 gives (1,234.50), and 0 gives 0.00.
            return value.ToString("#,##0.00;(#,##0.00)");
        }

        /// <summary>
        /// Any change to an input makes the shown results stale, so the parent clears them.
        /// </summary>
        private void Input_Changed(object sender, EventArgs e)
        {
            // While cmbIntTbl is bound before ValueMember is set, SelectedValue is the row itself,
            // a DataRowView; that case is skipped so only a table number is stored.
            if (sender == cmbIntTbl && cmbIntTbl.SelectedValue != null && !(cmbIntTbl.SelectedValue is DataRowView))
                _intNo = Convert.ToInt32(cmbIntTbl.SelectedValue);
            // Only a jurisdiction change that does not come from code reloads the tables. The flag
            // is set during the reload so rebinding does not clear results twice; the single clear
            // below still follows.
            if (sender == cmbJuris && !_loading)
            {
                _loading = true;
                LoadIntTables();
                _loading = false;
            }
            // Runs even while loading, so the reset date shows exactly when Reset is checked,
            // including after values are set in code.
            ddbHotDate2.Visible = lblHotDate2.Visible = chkHotReset.Checked;
            if (_loading) return;
            if (clearResults != null) clearResults();
        }

        private void DateBox_DmiInvalidDate(object sender, IxdaRix.DMIDateBox.DmiInvalidDateArgs e)
        {
            // The date box reports a good date with the message OK. Any other message shows the
            // error, returns focus to the box and leaves the results as they are.
            if (e.Message != "OK")
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, "Date Error: " + e.Message, "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ((Control)sender).Focus();
                return;
            }
            Input_Changed(sender, e);
        }

        private void btnProcess_Click(object sender, EventArgs e)
        {
            // Equal start and end dates pass; only an end before the start is refused, with focus
            // moved to the end date.
            if (EndDate < StartDate)
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, "The end date may not be before the start date.", "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                ddbEndDate.Focus();
                return;
            }
            if (Process != null) Process();
        }

        private void btnReports_Click(object sender, EventArgs e)
        {
            if (RunReports != null) RunReports();
        }

        /// <summary>
        /// Closes the calculator; the floater calls this when its window is closed.
        /// </summary>
        public void btnTransCancel_Click(object sender, EventArgs e)
        {
            // Also called directly by the floater, so it must not depend on sender or e.
            if (Close != null) Close();
        }

        private void lblFloat_Click(object sender, EventArgs e)
        {
            if (floatdock != null) floatdock();
        }

        private void lblFloat_MouseHover(object sender, EventArgs e) { this.Cursor = Cursors.Hand; }
        private void lblFloat_MouseLeave(object sender, EventArgs e) { this.Cursor = Cursors.Default; }

        #region Controls
        private IContainer components = null;
        public Panel pnlHandle;
        public Label lblFloat;
        private Label lblTitle;
        private Button btnClose;
        private Panel pnlInput;
        private Label lblJuris, lblIntTbl, lblAmount, lblStart, lblEnd, lblOther, lblTaxPrd;
        private ComboBox cmbJuris, cmbIntTbl;
        private IxdaRix.NumericTextBox ntbAmount;
        private IxdaRix.DMIDateBox ddbStartDate, ddbEndDate, ddbOtherDate;
        private NumericUpDown nudTaxYear, nudTaxMonth;
        private GroupBox gbGATT, gbLCU;
        private CheckBox chkGATTOn, chkHotOn, chkHotReset;
        private Label lblGATTDate, lblGATTAmt, lblGATTMeth, lblHotDate, lblHotAmt, lblHotMeth, lblHotDate2;
        private IxdaRix.DMIDateBox ddbGATTDate, ddbHotDate, ddbHotDate2;
        private IxdaRix.NumericTextBox ntbGATTAmount, ntbHotAmount;
        private ComboBox cmbGATTMeth, cmbHotMeth;
        private GroupBox gbResults;
        private TextBox txtDefInt, txtOverInt, txtPrinciple, txtTotal;
        private TextBox txtUnderPay, txtOverPay, txtTaxMot, txtUnderPayLC, txtOverPayLC, txtTaxMotLC;
        public Panel pnlOpt;
        private RadioButton rdoView, rdoPrint, rdoPDF;
        private Button btnProcess, btnReports;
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
        /// Date boxes reach Input_Changed only through DmiInvalidDate. A date edit clears the
        /// results only after the box reports it valid.
        /// </summary>
        private IxdaRix.DMIDateBox NewDate(string name, int x, int y)
        {
            IxdaRix.DMIDateBox d = new IxdaRix.DMIDateBox();
            d.Name = name;
            d.Location = new Point(x, y);
            d.Size = new Size(90, 20);
            d.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.DateBox_DmiInvalidDate);
            return d;
        }

        /// <summary>
        /// Negative values are refused by default, and ntbAmount turns them back on after creation.
        /// Every amount box clears the results on each text change.
        /// </summary>
        private IxdaRix.NumericTextBox NewAmount(string name, int x, int y)
        {
            IxdaRix.NumericTextBox n = new IxdaRix.NumericTextBox();
            n.Name = name;
            n.Location = new Point(x, y);
            n.Size = new Size(110, 20);
            n.AllowNegitiveValues = false;
            n.TextChanged += new EventHandler(this.Input_Changed);
            return n;
        }

        /// <summary>
        /// The panels are added fill first, then bottom, then top. WinForms docks the last-added
        /// control first, so the title bar and option strip claim their edges and pnlInput fills
        /// the space between.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // pnlHandle: title bar used to drag the floating calculator
            // 
            this.pnlHandle = new Panel();
            this.pnlHandle.BorderStyle = BorderStyle.Fixed3D;
            this.pnlHandle.Dock = DockStyle.Top;
            this.pnlHandle.Name = "pnlHandle";
            this.pnlHandle.Size = new Size(848, 29);
            this.lblTitle = FTDGeneral.NewLabel("lblTitle", "Quick Factor", 8, 6);
            this.lblTitle.Font = new Font(this.Font, FontStyle.Bold);
            this.btnClose = new Button();
            this.btnClose.Name = "btnClose";
            this.btnClose.Text = "Close";
            this.btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnClose.Location = new Point(740, 2);
            this.btnClose.Size = new Size(70, 22);
            this.btnClose.Click += new EventHandler(this.btnTransCancel_Click);
            this.lblFloat = new Label();
            this.lblFloat.Name = "lblFloat";
            this.lblFloat.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblFloat.Font = new Font("Wingdings", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(2)));
            this.lblFloat.Location = new Point(820, 3);
            this.lblFloat.Size = new Size(21, 19);
            this.lblFloat.Text = "\x0035";
            this.lblFloat.TextAlign = ContentAlignment.MiddleCenter;
            this.lblFloat.Click += new EventHandler(this.lblFloat_Click);
            this.lblFloat.MouseHover += new EventHandler(this.lblFloat_MouseHover);
            this.lblFloat.MouseLeave += new EventHandler(this.lblFloat_MouseLeave);
            this.pnlHandle.Controls.AddRange(new Control[] { this.lblTitle, this.btnClose, this.lblFloat });
            // 
            // pnlInput: amount, period and interest table, GATT and LCU settings
            // 
            this.pnlInput = new Panel();
            this.pnlInput.Dock = DockStyle.Fill;
            this.pnlInput.Name = "pnlInput";
            this.lblJuris = FTDGeneral.NewLabel("lblJuris", "Jurisdiction", 8, 10);
            this.cmbJuris = new ComboBox();
            this.cmbJuris.Name = "cmbJuris";
            this.cmbJuris.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbJuris.Location = new Point(110, 7);
            this.cmbJuris.Size = new Size(180, 21);
            this.cmbJuris.SelectedIndexChanged += new EventHandler(this.Input_Changed);
            this.lblIntTbl = FTDGeneral.NewLabel("lblIntTbl", "Interest Table", 8, 36);
            this.cmbIntTbl = new ComboBox();
            this.cmbIntTbl.Name = "cmbIntTbl";
            this.cmbIntTbl.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbIntTbl.Location = new Point(110, 33);
            this.cmbIntTbl.Size = new Size(180, 21);
            this.cmbIntTbl.SelectedIndexChanged += new EventHandler(this.Input_Changed);
            this.lblAmount = FTDGeneral.NewLabel("lblAmount", "Amount", 8, 62);
            this.ntbAmount = NewAmount("ntbAmount", 110, 59);
            this.ntbAmount.AllowNegitiveValues = true;
            this.lblStart = FTDGeneral.NewLabel("lblStart", "Start Date", 8, 88);
            this.ddbStartDate = NewDate("ddbStartDate", 110, 85);
            this.lblEnd = FTDGeneral.NewLabel("lblEnd", "End Date", 8, 114);
            this.ddbEndDate = NewDate("ddbEndDate", 110, 111);
            this.lblOther = FTDGeneral.NewLabel("lblOther", "Other Date", 8, 140);
            this.ddbOtherDate = NewDate("ddbOtherDate", 110, 137);
            this.lblTaxPrd = FTDGeneral.NewLabel("lblTaxPrd", "Tax Year / Month", 8, 166);
            this.nudTaxYear = new NumericUpDown();
            this.nudTaxYear.Name = "nudTaxYear";
            this.nudTaxYear.Maximum = 9999;
            this.nudTaxYear.Location = new Point(110, 163);
            this.nudTaxYear.Size = new Size(60, 20);
            this.nudTaxYear.ValueChanged += new EventHandler(this.Input_Changed);
            this.nudTaxMonth = new NumericUpDown();
            this.nudTaxMonth.Name = "nudTaxMonth";
            this.nudTaxMonth.Maximum = 12;
            this.nudTaxMonth.Location = new Point(176, 163);
            this.nudTaxMonth.Size = new Size(45, 20);
            this.nudTaxMonth.ValueChanged += new EventHandler(this.Input_Changed);

            this.gbGATT = new GroupBox();
            this.gbGATT.Name = "gbGATT";
            this.gbGATT.Text = "GATT";
            this.gbGATT.Location = new Point(305, 4);
            this.gbGATT.Size = new Size(250, 110);
            this.chkGATTOn = new CheckBox();
            this.chkGATTOn.Name = "chkGATTOn";
            this.chkGATTOn.Text = "GATT On";
            this.chkGATTOn.Location = new Point(8, 16);
            this.chkGATTOn.CheckedChanged += new EventHandler(this.Input_Changed);
            this.lblGATTDate = FTDGeneral.NewLabel("lblGATTDate", "Date", 8, 43);
            this.ddbGATTDate = NewDate("ddbGATTDate", 110, 40);
            this.lblGATTAmt = FTDGeneral.NewLabel("lblGATTAmt", "Amount", 8, 65);
            this.ntbGATTAmount = NewAmount("ntbGATTAmount", 110, 62);
            this.lblGATTMeth = FTDGeneral.NewLabel("lblGATTMeth", "Method", 8, 87);
            this.cmbGATTMeth = new ComboBox();
            this.cmbGATTMeth.Name = "cmbGATTMeth";
            this.cmbGATTMeth.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbGATTMeth.Location = new Point(110, 84);
            this.cmbGATTMeth.Size = new Size(130, 21);
            this.cmbGATTMeth.SelectedIndexChanged += new EventHandler(this.Input_Changed);
            this.gbGATT.Controls.AddRange(new Control[] { this.chkGATTOn, this.lblGATTDate, this.ddbGATTDate, this.lblGATTAmt, this.ntbGATTAmount, this.lblGATTMeth, this.cmbGATTMeth });

            this.gbLCU = new GroupBox();
            this.gbLCU.Name = "gbLCU";
            this.gbLCU.Text = "LCU";
            this.gbLCU.Location = new Point(305, 116);
            this.gbLCU.Size = new Size(250, 134);
            this.chkHotOn = new CheckBox();
            this.chkHotOn.Name = "chkHotOn";
            this.chkHotOn.Text = "LCU On";
            this.chkHotOn.Location = new Point(8, 16);
            this.chkHotOn.CheckedChanged += new EventHandler(this.Input_Changed);
            this.chkHotReset = new CheckBox();
            this.chkHotReset.Name = "chkHotReset";
            this.chkHotReset.Text = "Reset";
            this.chkHotReset.Location = new Point(120, 16);
            this.chkHotReset.CheckedChanged += new EventHandler(this.Input_Changed);
            this.lblHotDate = FTDGeneral.NewLabel("lblHotDate", "Date", 8, 43);
            this.ddbHotDate = NewDate("ddbHotDate", 110, 40);
            this.lblHotAmt = FTDGeneral.NewLabel("lblHotAmt", "Amount", 8, 65);
            this.ntbHotAmount = NewAmount("ntbHotAmount", 110, 62);
            this.lblHotMeth = FTDGeneral.NewLabel("lblHotMeth", "Method", 8, 87);
            this.cmbHotMeth = new ComboBox();
            this.cmbHotMeth.Name = "cmbHotMeth";
            this.cmbHotMeth.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbHotMeth.Location = new Point(110, 84);
            this.cmbHotMeth.Size = new Size(130, 21);
            this.cmbHotMeth.SelectedIndexChanged += new EventHandler(this.Input_Changed);
            this.lblHotDate2 = FTDGeneral.NewLabel("lblHotDate2", "Reset Date", 8, 111);
            this.ddbHotDate2 = NewDate("ddbHotDate2", 110, 108);
            this.gbLCU.Controls.AddRange(new Control[] { this.chkHotOn, this.chkHotReset, this.lblHotDate, this.ddbHotDate, this.lblHotAmt, this.ntbHotAmount, this.lblHotMeth, this.cmbHotMeth, this.lblHotDate2, this.ddbHotDate2 });

            this.gbResults = new GroupBox();
            this.gbResults.Name = "gbResults";
            this.gbResults.Text = "Results";
            this.gbResults.Location = new Point(565, 4);
            this.gbResults.Size = new Size(270, 246);
            this.txtDefInt = FTFPPenaltyDetailCtrl.NewAmount("txtDefInt", 150, 16);
            this.txtOverInt = FTFPPenaltyDetailCtrl.NewAmount("txtOverInt", 150, 38);
            this.txtPrinciple = FTFPPenaltyDetailCtrl.NewAmount("txtPrinciple", 150, 60);
            this.txtTotal = FTFPPenaltyDetailCtrl.NewAmount("txtTotal", 150, 82);
            this.txtUnderPay = FTFPPenaltyDetailCtrl.NewAmount("txtUnderPay", 150, 110);
            this.txtOverPay = FTFPPenaltyDetailCtrl.NewAmount("txtOverPay", 150, 132);
            this.txtTaxMot = FTFPPenaltyDetailCtrl.NewAmount("txtTaxMot", 150, 154);
            this.txtUnderPayLC = FTFPPenaltyDetailCtrl.NewAmount("txtUnderPayLC", 150, 176);
            this.txtOverPayLC = FTFPPenaltyDetailCtrl.NewAmount("txtOverPayLC", 150, 198);
            this.txtTaxMotLC = FTFPPenaltyDetailCtrl.NewAmount("txtTaxMotLC", 150, 220);
            this.gbResults.Controls.AddRange(new Control[] {
                FTDGeneral.NewLabel("lblDefInt", "Deficiency Interest", 8, 19), this.txtDefInt,
                FTDGeneral.NewLabel("lblOverInt", "Overpayment Interest", 8, 41), this.txtOverInt,
                FTDGeneral.NewLabel("lblPrinciple", "Principal", 8, 63), this.txtPrinciple,
                FTDGeneral.NewLabel("lblTotal", "Total", 8, 85), this.txtTotal,
                FTDGeneral.NewLabel("lblUnderPay", "Underpayment Factor", 8, 113), this.txtUnderPay,
                FTDGeneral.NewLabel("lblOverPay", "Overpayment Factor", 8, 135), this.txtOverPay,
                FTDGeneral.NewLabel("lblTaxMot", "Tax Motivated Factor", 8, 157), this.txtTaxMot,
                FTDGeneral.NewLabel("lblUnderPayLC", "Underpayment Factor (LCU)", 8, 179), this.txtUnderPayLC,
                FTDGeneral.NewLabel("lblOverPayLC", "Overpayment Factor (LCU)", 8, 201), this.txtOverPayLC,
                FTDGeneral.NewLabel("lblTaxMotLC", "Tax Motivated Factor (LCU)", 8, 223), this.txtTaxMotLC });

            this.pnlInput.Controls.AddRange(new Control[] { this.lblJuris, this.cmbJuris, this.lblIntTbl, this.cmbIntTbl,
                this.lblAmount, this.ntbAmount, this.lblStart, this.ddbStartDate, this.lblEnd, this.ddbEndDate,
                this.lblOther, this.ddbOtherDate, this.lblTaxPrd, this.nudTaxYear, this.nudTaxMonth,
                this.gbGATT, this.gbLCU, this.gbResults });
            // 
            // pnlOpt: report output choice with the process and report buttons
            // 
            this.pnlOpt = new Panel();
            this.pnlOpt.Dock = DockStyle.Bottom;
            this.pnlOpt.Name = "pnlOpt";
            this.pnlOpt.Size = new Size(848, 32);
            this.btnProcess = new Button();
            this.btnProcess.Name = "btnProcess";
            this.btnProcess.Text = "Process";
            this.btnProcess.Location = new Point(8, 5);
            this.btnProcess.Size = new Size(75, 23);
            this.btnProcess.Click += new EventHandler(this.btnProcess_Click);
            this.btnReports = new Button();
            this.btnReports.Name = "btnReports";
            this.btnReports.Text = "Reports";
            this.btnReports.Location = new Point(90, 5);
            this.btnReports.Size = new Size(75, 23);
            this.btnReports.Click += new EventHandler(this.btnReports_Click);
            this.rdoView = new RadioButton();
            this.rdoView.Name = "rdoView";
            this.rdoView.Text = "View";
            this.rdoView.Checked = true;
            this.rdoView.Location = new Point(190, 7);
            this.rdoView.Size = new Size(60, 20);
            this.rdoPrint = new RadioButton();
            this.rdoPrint.Name = "rdoPrint";
            this.rdoPrint.Text = "Print";
            this.rdoPrint.Location = new Point(255, 7);
            this.rdoPrint.Size = new Size(60, 20);
            this.rdoPDF = new RadioButton();
            this.rdoPDF.Name = "rdoPDF";
            this.rdoPDF.Text = "PDF";
            this.rdoPDF.Location = new Point(320, 7);
            this.rdoPDF.Size = new Size(60, 20);
            this.pnlOpt.Controls.AddRange(new Control[] { this.btnProcess, this.btnReports, this.rdoView, this.rdoPrint, this.rdoPDF });
            // 
            // QuckFactorCtrl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Silver;
            this.Controls.Add(this.pnlInput);
            this.Controls.Add(this.pnlOpt);
            this.Controls.Add(this.pnlHandle);
            this.Name = "QuckFactorCtrl";
            this.Size = new Size(848, 320);
            this.ResumeLayout(false);
        }
    }
}
