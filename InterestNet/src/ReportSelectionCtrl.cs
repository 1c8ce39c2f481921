/*
 * Fills a FarPoint grid from the host's report table and turns a double-click on a row into a
 * Report event that carries the output choice panel and a report number. InitializeReportList
 * should run after CalcType is set and GetReportList is attached, because the list is requested
 * for the current CalcType. The double-click handler copies that row's check box states into
 * CommentsOn and ShowSortOn before raising Report, so the host's handler can read them. The View,
 * Printer and PDF buttons start from the ViewPrintPDF startup row and write each new choice back
 * to it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

namespace InterestNet
{
    /// <summary>
    /// Report list of a module screen. The host supplies the list for CalcType through
    /// GetReportList (columns RepRec, RepName, ComText, Comments, SSText, ShowSort, RepTitle);
    /// a report whose Comments or ShowSort value is not null offers that option as a check box.
    /// Double-clicking a report raises Report with the output choice panel (view, printer, PDF)
    /// and the report number.
    /// </summary>
    public class ReportSelectionCtrl : OptionPanelCtrl
    {
        public delegate DataTable GetReportListDlgt(CalcTypes ct);
        public event GetReportListDlgt GetReportList;
        public delegate void ReportDlgt(Control _reportOptions, int repNo);
        public event ReportDlgt Report;
        public delegate void CloseReportDlgt(Control ctrl);
        public event CloseReportDlgt CloseReport;

        /// <summary>
        /// Grid column positions, in the same order as the headings and widths passed to AddGrid
        /// and the fields copied in InitializeReportList.
        /// </summary>
        private const int cRepRec = 0, cRepName = 1, cComText = 2, cComments = 3, cSSText = 4, cShowSort = 5, cRepTitle = 6;

        private readonly Form _mainForm;
        private DataTable _reportList;
        /// <summary>
        /// Set on each double-click from that row's check boxes, so they describe the report last
        /// run and not the row currently selected.
        /// </summary>
        private bool _commentsOn;
        private bool _showSortOn;
        private FpSpread grdReports;

        public ReportSelectionCtrl(Form mainForm)
        {
            _mainForm = mainForm;
            InitializeComponent();
            lblHeading.Text = "Reports";
            AddButton("btnClose", Properties.Resources.buttonClose2, "Close", new EventHandler(btnClose_Click));
            // The number and title columns get width 0 and are also hidden below, so they carry
            // data without taking space.
            grdReports = AddGrid("grdReports", new[] { "", "Report", "", "", "", "", "" }, new[] { 0, 300, 70, 25, 70, 25, 0 });
            grdReports.ActiveSheet.ColumnHeader.Visible = false;
            grdReports.ActiveSheet.Columns.Get(cRepRec).Visible = false;
            grdReports.ActiveSheet.Columns.Get(cRepTitle).Visible = false;
            // Unlocked so the option check boxes can be toggled; SetOptionCell locks the cells of
            // reports without that option.
            grdReports.ActiveSheet.Columns.Get(cComments).Locked = false;
            grdReports.ActiveSheet.Columns.Get(cShowSort).Locked = false;
            grdReports.CellDoubleClick += new CellClickEventHandler(grdReports_CellDoubleClick);

            if (_ind != null && _ind.Startup != null)
            {
                DataRow[] vpp = _ind.Startup.StartupData.Select("ItemType=1 and ItemDesc='ViewPrintPDF'");
                if (vpp.Length > 0)
                {
                    int choice;
                    // A value that does not parse leaves choice at 0, which selects View: "2"
                    // checks Printer, "3" checks PDF, and anything else checks View.
                    int.TryParse(vpp[0]["ItemData"].ToString(), out choice);
                    rdoPrint.Checked = choice == 2;
                    rdoPDF.Checked = choice == 3;
                    rdoView.Checked = choice != 2 && choice != 3;
                }
                // The click handlers are attached only when startup data exists, because
                // ReportOptClick reads _ind.Startup without checking it.
                rdoView.Click += new EventHandler(ReportOptClick);
                rdoPrint.Click += new EventHandler(ReportOptClick);
                rdoPDF.Click += new EventHandler(ReportOptClick);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CalcTypes CalcType { get; set; }

        /// <summary>
        /// The comments option of the last report run.
        /// </summary>
        public bool CommentsOn
        {
            get { return _commentsOn; }
        }

        /// <summary>
        /// The show sort option of the last report run.
        /// </summary>
        public bool ShowSortOn
        {
            get { return _showSortOn; }
        }

        /// <summary>
        /// Loads the reports the host offers for CalcType.
        /// </summary>
        public void InitializeReportList()
        {
            // With no handler attached, the list is null and the grid is left with no rows.
            _reportList = GetReportList != null ? GetReportList(CalcType) : null;
            SheetView sheet = grdReports.ActiveSheet;
            // Rows are cleared first, so no cell types or values from the previous list remain.
            sheet.RowCount = 0;
            if (_reportList == null)
                return;
            sheet.RowCount = _reportList.Rows.Count;
            for (int r = 0; r < _reportList.Rows.Count; r++)
            {
                DataRow row = _reportList.Rows[r];
                sheet.Cells[r, cRepRec].Value = row["RepRec"];
                sheet.Cells[r, cRepName].Value = row["RepName"];
                sheet.Cells[r, cComText].Value = row["ComText"];
                sheet.Cells[r, cSSText].Value = row["SSText"];
                sheet.Cells[r, cRepTitle].Value = row["RepTitle"];
                // Goes through SetOptionCell because DBNull in Comments or ShowSort means the
                // report has no such option.
                SetOptionCell(sheet, r, cComments, row["Comments"]);
                SetOptionCell(sheet, r, cShowSort, row["ShowSort"]);
            }
        }

        private static void SetOptionCell(SheetView sheet, int r, int c, object value)
        {
            // A DBNull cell is locked and gets no check box, so it cannot be edited and reads as
            // unchecked.
            if (value == DBNull.Value)
            {
                sheet.Cells[r, c].Locked = true;
                return;
            }
            sheet.Cells[r, c].CellType = new CheckBoxCellType();
            sheet.Cells[r, c].Value = value;
        }

        private static bool Checked(object value)
        {
            // Anything other than a boxed true, including null or DBNull, counts as unchecked.
            return value is bool && (bool)value;
        }

        private void grdReports_CellDoubleClick(object sender, CellClickEventArgs e)
        {
            // Header clicks and rows outside the sheet are ignored, so a stray double-click never
            // reads a missing RepRec.
            if (e.ColumnHeader || e.Row < 0 || e.Row >= grdReports.ActiveSheet.RowCount)
                return;
            SheetView sheet = grdReports.ActiveSheet;
            // RepRec is read from the hidden column, so the row order on screen does not matter.
            int repNo = Convert.ToInt32(sheet.Cells[e.Row, cRepRec].Value);
            _commentsOn = Checked(sheet.Cells[e.Row, cComments].Value);
            _showSortOn = Checked(sheet.Cells[e.Row, cShowSort].Value);
            // Report 2002 with comments is the dropped-transaction report with comments, 2006.
            if (repNo == 2002 && _commentsOn)
                repNo = 2006;
            // A zero or negative report number raises nothing.
            if (repNo > 0 && Report != null)
                Report(pnlOpt, repNo);
        }

        private void ReportOptClick(object sender, EventArgs e)
        {
            // Uses the same codes the constructor reads back: 1 for View, 2 for Printer, 3 for
            // PDF.
            int vpp = rdoPrint.Checked ? 2 : (rdoPDF.Checked ? 3 : 1);
            DataRow[] rows = _ind.Startup.StartupData.Select("ItemType=1 and ItemDesc='ViewPrintPDF'");
            if (rows.Length > 0)
                rows[0]["ItemData"] = vpp;
        }

        /// <summary>
        /// Closes the report list.
        /// </summary>
        public void btnClose_Click(object sender, EventArgs e)
        {
            // Passes this control, so the host knows which list to close.
            if (CloseReport != null)
                CloseReport(this);
        }

        /// <summary>
        /// Public because it travels with Report as the host's view of the output choice.
        /// </summary>
        public Panel pnlOpt;
        public RadioButton rdoView;
        private RadioButton rdoPrint;
        private RadioButton rdoPDF;

        private void InitializeComponent()
        {
            this.pnlOpt = new Panel();
            this.rdoView = new RadioButton();
            this.rdoPrint = new RadioButton();
            this.rdoPDF = new RadioButton();
            this.pnlOpt.SuspendLayout();
            this.SuspendLayout();
            // 
            // rdoView
            // 
            this.rdoView.AutoSize = true;
            this.rdoView.Checked = true;
            this.rdoView.Location = new Point(3, 11);
            this.rdoView.Name = "rdoView";
            this.rdoView.TabIndex = 0;
            this.rdoView.TabStop = true;
            this.rdoView.Text = "View";
            this.rdoView.UseVisualStyleBackColor = true;
            // 
            // rdoPrint
            // 
            this.rdoPrint.AutoSize = true;
            this.rdoPrint.Location = new Point(3, 34);
            this.rdoPrint.Name = "rdoPrint";
            this.rdoPrint.TabIndex = 1;
            this.rdoPrint.Text = "Printer";
            this.rdoPrint.UseVisualStyleBackColor = true;
            // 
            // rdoPDF
            // 
            this.rdoPDF.AutoSize = true;
            this.rdoPDF.Location = new Point(3, 57);
            this.rdoPDF.Name = "rdoPDF";
            this.rdoPDF.TabIndex = 2;
            this.rdoPDF.Text = "PDF";
            this.rdoPDF.UseVisualStyleBackColor = true;
            // 
            // pnlOpt
            // 
            this.pnlOpt.Controls.Add(this.rdoPDF);
            this.pnlOpt.Controls.Add(this.rdoPrint);
            this.pnlOpt.Controls.Add(this.rdoView);
            this.pnlOpt.Dock = DockStyle.Left;
            this.pnlOpt.Name = "pnlOpt";
            this.pnlOpt.Size = new Size(80, 84);
            this.pnlOpt.TabIndex = 1;
            // 
            // ReportSelectionCtrl
            // 
            this.Controls.Add(this.pnlOpt);
            this.pnlOpt.BringToFront();
            this.Name = "ReportSelectionCtrl";
            this.Size = new Size(843, 160);
            this.pnlOpt.ResumeLayout(false);
            this.pnlOpt.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
