/*
 * Collects the details of a reply letter to a deposit penalty notice and turns them into a one-row
 * report table for the parent to print. LoadControl fills the fields through IC from the module,
 * its taxpayer, the newest notice of the calculation and any designation letter row. View builds
 * RptDet by setting the entered notice amount against the penalty summed from the regular run
 * results, then raises ViewCPLetter so the parent can read RptDet, HoldSRR and chkIncludeCalc.
 * View works only once, because it clears the runner and disables its own button.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Reply letter to an IRS failure to deposit notice (CP 568, report 40, or CP 207, report
    /// 50). The user fills in the letter details; View builds the letter row (RptDet) from them
    /// and the computed penalty, and the parent prints it with the report runner it handed over
    /// (HoldSRR), with the calculation report too when chkIncludeCalc is ticked. The panel heights
    /// of the screen before the letter opened are kept here for the parent to restore.
    /// </summary>
    public class FTDCP568 : UserControl
    {
        public delegate void ViewReport();
        public event ViewReport ViewCPLetter;
        public delegate void CloseDlgt(Control ctrl);
        public event CloseDlgt Close;

        private IntNetCtrls _IC;
        private InterestNetSingleton.IntNetAppObj _ind;
        private int _modNo, _penNo, _calcNo, _rptNo;
        private SetReportRun _holdSRR;
        private DataTable _rptDet;

        public FTDCP568()
        {
            InitializeComponent();
            ButtonIconsizer.SizeIcons(this);
            ButtonIconsizer.SetFontSize(this);
            // The shared application object supplies the tax type table that BuildRptDet reads.
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
            // Blank dates are allowed. BuildRptDet leaves a date column empty unless its value is
            // above 0.
            ddbLetterDate.DmiBlankDateAllowed = true;
            ddbNoticeDate.DmiBlankDateAllowed = true;
            ntbNoticeAmt.Currency = true;
        }

        public IntNetCtrls IC { get { return _IC; } set { _IC = value; } }
        public int ModNo { get { return _modNo; } set { _modNo = value; } }
        public int PenNo { get { return _penNo; } set { _penNo = value; } }
        public int CalcNo { get { return _calcNo; } set { _calcNo = value; } }
        /// <summary>
        /// 40 for the CP 568 letter, 50 for the CP 207 letter.
        /// </summary>
        public int RptNo { get { return _rptNo; } set { _rptNo = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SetReportRun HoldSRR { get { return _holdSRR; } set { _holdSRR = value; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTable RptDet { get { return _rptDet; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int HoldPnlTopHeight { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int HoldPnlMidTopHeight { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int HoldPnlMidBottomHeight { get; set; }

        /// <summary>
        /// Fills the letter fields from the module, the latest notice of the calculation and the
        /// designation letter information when there is one.
        /// </summary>
        public void LoadControl()
        {
            // RptNo 50 gives the CP 207 heading. Any other value, not only 40, gives CP 568.
            lblHeading.Text = _rptNo == 50 ? "CP 207 Letter" : "CP 568 Letter";
            // The letter date defaults to today before the IC check, so it is set even when no IC
            // is assigned.
            ddbLetterDate.IntDateYYYYMMDD = DataUtil.DateTimeToIntDate(DateTime.Today);
            // Without IC the remaining fields keep whatever they already hold.
            if (_IC == null)
                return;
            dsModule.ModuleRow mr = _IC.DMIModule.Module.FindByModNo(_modNo);
            if (mr != null)
            {
                dsModule.TINRow tr = _IC.DMIModule.TIN.FindByIDNo(mr.IDNo);
                txtTPName.Text = tr != null ? tr.TPName : "";
            }
            if (_IC.DMIPenFTD != null)
            {
                // Selects the notices of this module, penalty and calculation, newest first, so
                // notices[0] is the latest. For example, of 20190315 and 20200110 the 2020 notice
                // is shown.
                DataRow[] notices = _IC.DMIPenFTD.PenFTDNotice.Select("ModNo=" + _modNo + " and PenNo=" + _penNo + " and CalcNo=" + _calcNo, "NoticeDT DESC", DataViewRowState.CurrentRows);
                if (notices.Length > 0)
                {
                    dsPenFTD.PenFTDNoticeRow n = (dsPenFTD.PenFTDNoticeRow)notices[0];
                    ddbNoticeDate.IntDateYYYYMMDD = n.NoticeDT;
                    ntbNoticeAmt.doubleValue = n.NoticeAMT;
                }
                dsPenFTD.PenFTDDesgLetterRow lr = _IC.DMIPenFTD.PenFTDDesgLetter.FindByModNoPenNo(_modNo, _penNo);
                if (lr != null)
                {
                    // The designation letter name is used only when the TIN lookup gave no name.
                    // The signer and title are always taken from that row.
                    if (txtTPName.Text.Length == 0) txtTPName.Text = lr.TPName;
                    txtSignor.Text = lr.Signor;
                    txtSignTitle.Text = lr.SignTitle;
                }
            }
        }

        /// <summary>
        /// Computed penalty of the regular run, which the letter sets against the notice amount.
        /// </summary>
        private double ComputedPenalty()
        {
            // Adds up every non-null penamt in ftdtst_ap of the regular results and rounds to
            // cents. Rows of 100.25, null and 50.5 give 150.75, and no results give 0.
            PenaltyCompOut res = _IC != null && _IC.FTDPenaltyGeneralCtrl != null ? _IC.FTDPenaltyGeneralCtrl.CompRegularResults : null;
            double pen = 0;
            if (res != null)
                foreach (DataRow r in res.ftdtst_ap.Rows)
                    if (r["penamt"] != DBNull.Value) pen += Convert.ToDouble(r["penamt"]);
            return Math.Round(pen, 2);
        }

        private void BuildRptDet()
        {
            // A new table is built on each View, so RptDet always holds exactly one row.
            _rptDet = new DataTable("1");
            _rptDet.Columns.Add("LetterType", typeof(string));
            _rptDet.Columns.Add("TPName", typeof(string));
            _rptDet.Columns.Add("TIN", typeof(string));
            _rptDet.Columns.Add("ModInfo", typeof(string));
            _rptDet.Columns.Add("LetDateTime", typeof(DateTime));
            _rptDet.Columns.Add("NotDateTime", typeof(DateTime));
            _rptDet.Columns.Add("NoticeAmt", typeof(double));
            _rptDet.Columns.Add("CompPenalty", typeof(double));
            _rptDet.Columns.Add("Difference", typeof(double));
            _rptDet.Columns.Add("Signor", typeof(string));
            _rptDet.Columns.Add("SignTitle", typeof(string));
            _rptDet.Columns.Add("LetterText", typeof(string));
            DataRow r = _rptDet.NewRow();
            r["LetterType"] = _rptNo == 50 ? "CP 207" : "CP 568";
            r["TPName"] = txtTPName.Text;
            string tin = "";
            // Stays "Unknown" when the module or its tax type is not found. Otherwise tax year
            // 2019 and month 3 end the text with "2019/03".
            string modInfo = "Tax Period:  Unknown";
            dsModule.ModuleRow mr = _IC != null ? _IC.DMIModule.Module.FindByModNo(_modNo) : null;
            if (mr != null)
            {
                tin = mr.IDNo;
                StaticINData.TaxTypeRow tt = _ind.StaticINData.TaxType.FindByTaxType(mr.TaxType);
                if (tt != null)
                    modInfo = "Tax Period:  " + tt.sDesc + "  " + mr.TaxYear + "/" + mr.TaxMonth.ToString().PadLeft(2, '0');
            }
            r["TIN"] = tin;
            r["ModInfo"] = modInfo;
            // A date of 0 or less leaves its column DBNull.
            if (ddbLetterDate.IntDateYYYYMMDD > 0) r["LetDateTime"] = DataUtil.IntDateToDateTime(ddbLetterDate.IntDateYYYYMMDD);
            if (ddbNoticeDate.IntDateYYYYMMDD > 0) r["NotDateTime"] = DataUtil.IntDateToDateTime(ddbNoticeDate.IntDateYYYYMMDD);
            double comp = ComputedPenalty();
            r["NoticeAmt"] = ntbNoticeAmt.doubleValue;
            r["CompPenalty"] = comp;
            // The notice amount minus the computed penalty. For example, 1200.00 against 950.50
            // gives 249.50, and a negative value means the notice is below the computation.
            r["Difference"] = Math.Round(ntbNoticeAmt.doubleValue - comp, 2);
            r["Signor"] = txtSignor.Text;
            r["SignTitle"] = txtSignTitle.Text;
            r["LetterText"] = txtLetterText.Text;
            _rptDet.Rows.Add(r);
            // The row is left in the Unchanged state.
            _rptDet.AcceptChanges();
        }

        private void btnView_Click(object sender, EventArgs e)
        {
            // Without a runner from the parent, clicking does nothing.
            if (_holdSRR == null)
                return;
            BuildRptDet();
            // The parent reads RptDet inside this event, so the table must be built first.
            if (ViewCPLetter != null) ViewCPLetter();
            // The runner is used once; the parent disposes it after printing.
            _holdSRR = null;
            btnView.Enabled = false;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // No control is passed for the parent to move to.
            Close(null);
        }

        #region Controls
        private IContainer components = null;
        private Label lblHeading;
        private TextBox txtTPName, txtSignor, txtSignTitle, txtLetterText;
        private IxdaRix.DMIDateBox ddbLetterDate, ddbNoticeDate;
        private IxdaRix.NumericTextBox ntbNoticeAmt;
        /// <summary>
        /// Public so the parent can read whether to print the calculation report with the letter.
        /// </summary>
        public CheckBox chkIncludeCalc;
        private Button btnView, btnClose;
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.lblHeading = FTDGeneral.NewLabel("lblHeading", "CP 568 Letter", 8, 8);
            this.lblHeading.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
            this.txtTPName = new TextBox();
            this.txtTPName.Name = "txtTPName";
            this.txtTPName.Location = new Point(110, 32);
            this.txtTPName.Size = new Size(250, 20);
            this.ddbLetterDate = new IxdaRix.DMIDateBox();
            this.ddbLetterDate.Name = "ddbLetterDate";
            this.ddbLetterDate.Location = new Point(110, 58);
            this.ddbLetterDate.Size = new Size(90, 20);
            this.ddbNoticeDate = new IxdaRix.DMIDateBox();
            this.ddbNoticeDate.Name = "ddbNoticeDate";
            this.ddbNoticeDate.Location = new Point(110, 84);
            this.ddbNoticeDate.Size = new Size(90, 20);
            this.ntbNoticeAmt = new IxdaRix.NumericTextBox();
            this.ntbNoticeAmt.Name = "ntbNoticeAmt";
            this.ntbNoticeAmt.Location = new Point(110, 110);
            this.ntbNoticeAmt.Size = new Size(110, 20);
            this.txtSignor = new TextBox();
            this.txtSignor.Name = "txtSignor";
            this.txtSignor.Location = new Point(110, 136);
            this.txtSignor.Size = new Size(250, 20);
            this.txtSignTitle = new TextBox();
            this.txtSignTitle.Name = "txtSignTitle";
            this.txtSignTitle.Location = new Point(110, 162);
            this.txtSignTitle.Size = new Size(250, 20);
            this.txtLetterText = new TextBox();
            this.txtLetterText.Name = "txtLetterText";
            this.txtLetterText.Multiline = true;
            this.txtLetterText.ScrollBars = ScrollBars.Vertical;
            this.txtLetterText.Location = new Point(380, 32);
            this.txtLetterText.Size = new Size(450, 150);
            this.chkIncludeCalc = new CheckBox();
            this.chkIncludeCalc.Name = "chkIncludeCalc";
            this.chkIncludeCalc.Text = "Include penalty calculation report";
            this.chkIncludeCalc.AutoSize = true;
            this.chkIncludeCalc.Checked = true;
            this.chkIncludeCalc.Location = new Point(110, 192);
            this.btnView = new Button();
            this.btnView.Name = "btnView";
            this.btnView.Text = "View Letter";
            this.btnView.Location = new Point(380, 190);
            this.btnView.Size = new Size(90, 23);
            this.btnView.Click += new EventHandler(this.btnView_Click);
            this.btnClose = new Button();
            this.btnClose.Name = "btnClose";
            this.btnClose.Text = "Close";
            this.btnClose.Location = new Point(480, 190);
            this.btnClose.Size = new Size(90, 23);
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.Controls.AddRange(new Control[] { this.lblHeading,
                FTDGeneral.NewLabel("lblTPName", "Taxpayer", 8, 35), this.txtTPName,
                FTDGeneral.NewLabel("lblLetterDate", "Letter Date", 8, 61), this.ddbLetterDate,
                FTDGeneral.NewLabel("lblNoticeDate", "Notice Date", 8, 87), this.ddbNoticeDate,
                FTDGeneral.NewLabel("lblNoticeAmt", "Notice Amount", 8, 113), this.ntbNoticeAmt,
                FTDGeneral.NewLabel("lblSignor", "Signer", 8, 139), this.txtSignor,
                FTDGeneral.NewLabel("lblSignTitle", "Title", 8, 165), this.txtSignTitle,
                FTDGeneral.NewLabel("lblLetterText", "Additional text", 380, 16), this.txtLetterText,
                this.chkIncludeCalc, this.btnView, this.btnClose });
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Gainsboro;
            this.Name = "FTDCP568";
            this.Size = new Size(846, 230);
            this.ResumeLayout(false);
        }
    }
}
