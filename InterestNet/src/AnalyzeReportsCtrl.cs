/*
 * Builds a screen of two grids: LoadControls fills the left grid with the offered reports and the
 * right grid with the rows of Modules. Reports are taken from the shared report list and sorted by
 * RepSort, then RepRec. btnPrint_Click reads the checked cells of both grids into a
 * ReportsToPrintDataTable. Each per-module report becomes one row per checked module, and every
 * other report gets module 0. CheckModules can then stop the print, and otherwise Report receives
 * the option panel and the list. Modules, NettingOn and InfoReportsOnly must be set before
 * LoadControls, which reads them.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using InterestNetSingleton;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Reports of the multi module screen. The user checks reports and, for the reports made per
    /// module, the modules; Print asks the host to check the file for changes by other users
    /// (CheckModules) and then hands it the list of reports to print. Without computed results
    /// only the informational reports are offered.
    /// </summary>
    public class AnalyzeReportsCtrl : UserControl
    {
        /// <summary>
        /// A handler returns true to cancel printing; with no handler attached, printing goes on.
        /// </summary>
        public delegate bool CheckModulesDlgt();
        public event CheckModulesDlgt CheckModules;
        public delegate void ReportDlgt(Control _reportOptions, AnalyzeReportsData.ReportsToPrintDataTable _reportsToPrint);
        public event ReportDlgt Report;

        // Reports of the multi module screen; those made per module get one run per checked module.
        private static readonly int[] AnalysisReports = { 102, 104, 1, 220, 490, 510, 530, 1001, 2010 };
        /// <summary>
        /// Offered alone when InfoReportsOnly is set; both numbers also appear in AnalysisReports.
        /// </summary>
        private static readonly int[] InfoReports = { 1001, 2010 };
        /// <summary>
        /// Every number here is also in AnalysisReports and none is in InfoReports, so an
        /// informational-only run offers no per-module report.
        /// </summary>
        private static readonly int[] ModuleReports = { 1, 104, 490, 510, 530 };

        /// <summary>
        /// cRepNo holds the report number in a hidden column, so printing reads numbers rather than
        /// names.
        /// </summary>
        private const int cSel = 0, cName = 1, cRepNo = 2;
        /// <summary>
        /// These indexes match the positions of Sel and ModNo in the show array of LoadControls;
        /// reordering that array means changing these too.
        /// </summary>
        private const int mSel = 0, mModNo = 1;

        private readonly IntNetCtrls _IC;
        private readonly IntNetAppObj _ind = IntNetAppObj.Instance;
        private AnalyzeReportsData.ModulesSelectDataTable _modules;

        public AnalyzeReportsCtrl(IntNetCtrls IC)
        {
            _IC = IC;
            InitializeComponent();
        }

        /// <summary>
        /// The modules of the run (columns ModNo, Sel, Juris, ModIDNo, TaxDesc, YrPd, ModDesc,
        /// Status, ...); Sel marks the modules checked at first.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AnalyzeReportsData.ModulesSelectDataTable Modules
        {
            get { return _modules; }
            set { _modules = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool NettingOn { get; set; }

        /// <summary>
        /// True when no results were computed, so only informational reports can be made.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool InfoReportsOnly { get; set; }

        /// <summary>
        /// Each property reads its check box when asked, so the host gets the state at that moment.
        /// </summary>
        public bool IncludeComments { get { return chkComments.Checked; } }
        public bool IncludeRunParams { get { return chkRunParams.Checked; } }
        public bool PrintConsolidated { get { return chkConsolidated.Checked; } }
        public bool SubFactors { get { return chkSubFactors.Checked; } }

        /// <summary>
        /// Lists the reports offered and the modules of the run.
        /// </summary>
        public void LoadControls()
        {
            int[] offered = InfoReportsOnly ? InfoReports : AnalysisReports;
            StaticINData.ReportListRow[] reports = _ind.StaticINData.ReportList
                .Where(r => offered.Contains(r.RepRec)).OrderBy(r => r.RepSort).ThenBy(r => r.RepRec).ToArray();
            SheetView sheet = grdReports.ActiveSheet;
            sheet.RowCount = reports.Length;
            for (int i = 0; i < reports.Length; i++)
            {
                sheet.Cells[i, cSel].Value = false;
                sheet.Cells[i, cName].Value = reports[i].RepName;
                sheet.Cells[i, cRepNo].Value = reports[i].RepRec;
            }
            // Consolidated is enabled only with netting and is cleared on every load.
            chkConsolidated.Enabled = NettingOn;
            chkConsolidated.Checked = false;

            SheetView mods = grdModules.ActiveSheet;
            // With Modules unset, the module grid is emptied instead of failing.
            DataRow[] rows = _modules == null ? new DataRow[0] : _modules.Select();
            mods.RowCount = rows.Length;
            string[] show = { "Sel", "ModNo", "Juris", "ModIDNo", "TaxDesc", "YrPd", "ModDesc", "Status" };
            for (int i = 0; i < rows.Length; i++)
            {
                // Grid column c gets field show[c]; for example, column 1 gets ModNo, which
                // btnPrint_Click reads back through mModNo.
                for (int c = 0; c < show.Length; c++)
                    mods.Cells[i, c].Value = rows[i][show[c]];
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            AnalyzeReportsData.ReportsToPrintDataTable toPrint = new AnalyzeReportsData.ReportsToPrintDataTable();
            SheetView sheet = grdReports.ActiveSheet;
            SheetView mods = grdModules.ActiveSheet;
            // Module numbers of the checked rows are gathered once and reused for every per-module
            // report.
            int[] modNos = Enumerable.Range(0, mods.RowCount)
                .Where(i => Checked(mods.Cells[i, mSel].Value)).Select(i => Convert.ToInt32(mods.Cells[i, mModNo].Value)).ToArray();
            for (int i = 0; i < sheet.RowCount; i++)
            {
                if (!Checked(sheet.Cells[i, cSel].Value))
                    continue;
                int repNo = Convert.ToInt32(sheet.Cells[i, cRepNo].Value);
                // With modules 3 and 5 checked, report 104 adds rows (3,104) and (5,104) while
                // report 102 adds (0,102). A per-module report with no module checked adds
                // nothing.
                if (ModuleReports.Contains(repNo))
                {
                    foreach (int modNo in modNos)
                        toPrint.AddReportsToPrintRow(modNo, repNo);
                }
                else
                {
                    toPrint.AddReportsToPrintRow(0, repNo);
                }
            }
            // The list is empty when no report is checked, or when only per-module reports are
            // checked and no module is.
            if (toPrint.Count == 0)
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, "Check the reports to print, and the modules for reports made per module.", "Reports", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // A reload of the file's data by another user's changes leaves this screen, so nothing
            // is printed then.
            if (CheckModules != null && CheckModules())
                return;
            // pnlOpt, which holds the View, Printer and PDF choice, is passed along with the list.
            if (Report != null)
                Report(pnlOpt, toPrint);
        }

        private static bool Checked(object value)
        {
            // A cell that was never set, or that holds anything other than a bool, counts as
            // unchecked.
            return value is bool && (bool)value;
        }

        private System.ComponentModel.IContainer components = null;
        private Panel pnlHead;
        private Label lblTitle;
        private Button btnPrint;
        private Panel pnlOpt;
        private RadioButton rdoView, rdoPrint, rdoPDF;
        private CheckBox chkComments, chkRunParams, chkConsolidated, chkSubFactors;
        private FpSpread grdReports;
        private FpSpread grdModules;
        private Splitter splitter1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both grids are created by OptionPanelCtrl.NewGrid from header and width arrays, and the
        /// report number column has width 0. The order in which the grids, splitter and header are
        /// added decides how docking lays them out.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlHead = new Panel();
            this.lblTitle = new Label();
            this.btnPrint = new Button();
            this.pnlOpt = new Panel();
            this.rdoView = new RadioButton();
            this.rdoPrint = new RadioButton();
            this.rdoPDF = new RadioButton();
            this.chkComments = new CheckBox();
            this.chkRunParams = new CheckBox();
            this.chkConsolidated = new CheckBox();
            this.chkSubFactors = new CheckBox();
            this.grdReports = OptionPanelCtrl.NewGrid("grdReports", new[] { "", "Report", "" }, new[] { 25, 300, 0 });
            this.grdModules = OptionPanelCtrl.NewGrid("grdModules", new[] { "", "Mod", "Jurisdiction", "Taxpayer", "Tax Type", "Period", "Description", "Status" },
                new[] { 25, 35, 130, 90, 130, 55, 120, 110 });
            this.splitter1 = new Splitter();
            this.pnlHead.SuspendLayout();
            this.pnlOpt.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new Point(7, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "Analyze Reports";
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new Point(120, 4);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new Size(75, 23);
            this.btnPrint.Text = "Print";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new EventHandler(this.btnPrint_Click);
            // 
            // pnlOpt
            // 
            this.rdoView.AutoSize = true;
            this.rdoView.Checked = true;
            this.rdoView.Location = new Point(3, 6);
            this.rdoView.Name = "rdoView";
            this.rdoView.TabStop = true;
            this.rdoView.Text = "View";
            this.rdoPrint.AutoSize = true;
            this.rdoPrint.Location = new Point(57, 6);
            this.rdoPrint.Name = "rdoPrint";
            this.rdoPrint.Text = "Printer";
            this.rdoPDF.AutoSize = true;
            this.rdoPDF.Location = new Point(118, 6);
            this.rdoPDF.Name = "rdoPDF";
            this.rdoPDF.Text = "PDF";
            this.pnlOpt.Controls.Add(this.rdoPDF);
            this.pnlOpt.Controls.Add(this.rdoPrint);
            this.pnlOpt.Controls.Add(this.rdoView);
            this.pnlOpt.Location = new Point(205, 1);
            this.pnlOpt.Name = "pnlOpt";
            this.pnlOpt.Size = new Size(170, 28);
            // 
            // options
            // 
            SetCheck(this.chkComments, "chkComments", "Comments", 385);
            SetCheck(this.chkRunParams, "chkRunParams", "Run Parameters", 470);
            SetCheck(this.chkConsolidated, "chkConsolidated", "Consolidated", 580);
            SetCheck(this.chkSubFactors, "chkSubFactors", "Sub Factors", 680);
            this.chkRunParams.Checked = true;
            // 
            // pnlHead
            // 
            this.pnlHead.BorderStyle = BorderStyle.FixedSingle;
            this.pnlHead.Controls.AddRange(new Control[] { this.lblTitle, this.btnPrint, this.pnlOpt, this.chkComments, this.chkRunParams, this.chkConsolidated, this.chkSubFactors });
            this.pnlHead.Dock = DockStyle.Top;
            this.pnlHead.Name = "pnlHead";
            this.pnlHead.Size = new Size(843, 32);
            // 
            // grids: reports on the left, modules on the right
            // 
            this.grdReports.ActiveSheet.Columns.Get(cSel).CellType = new CheckBoxCellType();
            this.grdReports.ActiveSheet.Columns.Get(cSel).Locked = false;
            this.grdReports.ActiveSheet.Columns.Get(cRepNo).Visible = false;
            this.grdReports.Dock = DockStyle.Left;
            this.grdReports.Size = new Size(340, 400);
            this.grdModules.ActiveSheet.Columns.Get(mSel).CellType = new CheckBoxCellType();
            this.grdModules.ActiveSheet.Columns.Get(mSel).Locked = false;
            this.grdModules.Dock = DockStyle.Fill;
            this.splitter1.BackColor = Color.FromArgb(17, 57, 117);
            this.splitter1.BorderStyle = BorderStyle.Fixed3D;
            this.splitter1.Dock = DockStyle.Left;
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new Size(6, 400);
            // 
            // AnalyzeReportsCtrl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.grdModules);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.grdReports);
            this.Controls.Add(this.pnlHead);
            this.Name = "AnalyzeReportsCtrl";
            this.Size = new Size(843, 450);
            this.pnlOpt.ResumeLayout(false);
            this.pnlOpt.PerformLayout();
            this.pnlHead.ResumeLayout(false);
            this.pnlHead.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Gives the four header check boxes the same look and row, each at its own left edge.
        /// </summary>
        private static void SetCheck(CheckBox check, string name, string text, int left)
        {
            check.AutoSize = true;
            check.Location = new Point(left, 7);
            check.Name = name;
            check.Text = text;
            check.UseVisualStyleBackColor = true;
        }
    }
}
