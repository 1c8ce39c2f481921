/*
 * A WinForms control that shows the reports available for a calculation type in a FarPoint spread
 * grid, remembers the View/Printer/PDF output choice, and raises events so the host supplies the
 * report list, runs a report or converts the file. The host sets CalcType, subscribes to
 * GetReportList and then calls InitializeReportList, which pulls a DataTable from the handler and
 * formats the grid. Double-clicking a row reads its report number and flags and raises Report. The
 * output choice is read from, and written back to, the StartupData table held by
 * IntNetAppObj.Instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using InterestNetSingleton;

namespace InterestNet{
    public class EasyInterestReportsCtrl : UserControl{
        
        /// <summary>
        /// InitializeReportList invokes this directly, so a subscriber must be attached before that
        /// call or it throws NullReferenceException; with several subscribers only the last one's
        /// returned table is used.
        /// </summary>
        public delegate System.Data.DataTable GetReportListDlgt(CalcTypes ct);
        private GetReportListDlgt getReportListHandler;
        /// <summary>
        /// Add and remove use a compare-exchange loop: read the current delegate, build the
        /// combined one, and store it only if the field still holds what was read, retrying
        /// otherwise, so two threads subscribing at once cannot drop each other's handler.
        /// </summary>
        public event GetReportListDlgt GetReportList {
            add {
                GetReportListDlgt oldHandler;
                GetReportListDlgt newHandler = getReportListHandler;
                do {
                    oldHandler = newHandler;
                    GetReportListDlgt newHandler2 = (GetReportListDlgt)Delegate.Combine(oldHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange(ref getReportListHandler, newHandler2, oldHandler);
                }
                while (newHandler != oldHandler);
            }
            remove {
                GetReportListDlgt oldHandler;
                GetReportListDlgt newHandler = getReportListHandler;
                do {
                    oldHandler = newHandler;
                    GetReportListDlgt newHandler2 = (GetReportListDlgt)Delegate.Remove(oldHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange(ref getReportListHandler, newHandler2, oldHandler);
                }
                while (newHandler != oldHandler);
            }
        }

        /// <summary>
        /// Raised on a row double-click with pnlOpt, the panel holding the output radio buttons,
        /// and the chosen report number; it is invoked without a null check, so a subscriber is
        /// required.
        /// </summary>
        public delegate void ReportDlgt(Control _reportOptions, int repNo);
        private ReportDlgt reportHandler;
        /// <summary>
        /// Same lock-free subscribe loop as GetReportList.
        /// </summary>
        public event ReportDlgt Report {
            add {
                ReportDlgt oldHandler;
                ReportDlgt newHandler = reportHandler;
                do {
                    oldHandler = newHandler;
                    ReportDlgt newHandler2 = (ReportDlgt)Delegate.Combine(oldHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange(ref reportHandler, newHandler2, oldHandler);
                }
                while (newHandler != oldHandler);
            }
            remove {
                ReportDlgt oldHandler;
                ReportDlgt newHandler = reportHandler;
                do {
                    oldHandler = newHandler;
                    ReportDlgt newHandler2 = (ReportDlgt)Delegate.Remove(oldHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange(ref reportHandler, newHandler2, oldHandler);
                }
                while (newHandler != oldHandler);
            }
        }

        /// <summary>
        /// Raised by the Convert button with no null check, so a subscriber must exist before the
        /// button is clicked.
        /// </summary>
        public delegate void ConvertToStandardDMIDlgt();
        private ConvertToStandardDMIDlgt convertHandler;
        /// <summary>
        /// Same lock-free subscribe loop as GetReportList.
        /// </summary>
        public event ConvertToStandardDMIDlgt convertToStandardDMI {
            add {
                ConvertToStandardDMIDlgt oldHandler;
                ConvertToStandardDMIDlgt newHandler = convertHandler;
                do {
                    oldHandler = newHandler;
                    ConvertToStandardDMIDlgt newHandler2 = (ConvertToStandardDMIDlgt)Delegate.Combine(oldHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange(ref convertHandler, newHandler2, oldHandler);
                }
                while (newHandler != oldHandler);
            }
            remove {
                ConvertToStandardDMIDlgt oldHandler;
                ConvertToStandardDMIDlgt newHandler = convertHandler;
                do {
                    oldHandler = newHandler;
                    ConvertToStandardDMIDlgt newHandler2 = (ConvertToStandardDMIDlgt)Delegate.Remove(oldHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange(ref convertHandler, newHandler2, oldHandler);
                }
                while (newHandler != oldHandler);
            }
        }

        /// <summary>
        /// Grid column positions, matching the column order of the table the GetReportList handler
        /// returns; InitializeReportList addresses the same columns by literal index.
        /// </summary>
        const int _rptNo = 0, _rptName = 1, _comTxt = 2, _rptComm = 3, _ssTxt = 4, _rptShwSt = 5, _rptTitle = 6;

        InterestNetSingleton.IntNetAppObj _ind;

        private CalcTypes _ct;
        /// <summary>
        /// Both flags are overwritten on each row double-click; ShowSortOn exposes the second so a
        /// Report handler can read it.
        /// </summary>
        private bool _commentsOn = false;
        private bool _showSortOn = false;

        private DataTable dtReportList;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Label lblReport;
        private System.Windows.Forms.Panel pnlBot;
        private System.Windows.Forms.Label lblConvertMsg;
        private System.Windows.Forms.Button btnConvert;
        private System.Windows.Forms.Panel pnlOpt;
        private System.Windows.Forms.RadioButton rdoPDF;
        private System.Windows.Forms.RadioButton rdoPrint;
        private System.Windows.Forms.RadioButton rdoView;
        private System.Windows.Forms.CheckBox chkConvert;
        private FarPoint.Win.Spread.FpSpread lbReports;
        private FarPoint.Win.Spread.SheetView lbReports_Sheet1;
        private System.Windows.Forms.Label col250h16sizer;
        private System.Windows.Forms.Label col100sizer;
        private System.Windows.Forms.Label col40sizer;

        public EasyInterestReportsCtrl() {
            InitializeComponent();

            lbReports.InterfaceRenderer = null;
            lbReports.FocusRenderer = new FarPoint.Win.Spread.DefaultFocusIndicatorRenderer();
            lbReports.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new FarPoint.Win.Spread.CellType.ColumnHeaderRenderer();
            lbReports.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;
            lbReports.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new FarPoint.Win.Spread.CellType.CornerRenderer();
            lbReports.HorizontalScrollBar.Renderer = null;
            lbReports.VerticalScrollBar.Renderer = null;
            lbReports_Sheet1.GrayAreaBackColor = Color.White;
            lbReports_Sheet1.DataAutoSizeColumns = false;
            lbReports_Sheet1.DataAutoHeadings = false;

            // The startup row must have ItemType=1 and ItemDesc='ViewPrintPDF', or the [0] index
            // throws. A stored 1, 2 or 3 checks View, Printer or PDF, and any other value leaves
            // the designer default, View.
            this._ind = IntNetAppObj.Instance;

            if (_ind.Startup != null) {
                int vpp = Convert.ToInt32(_ind.Startup.StartupData.Select("ItemType=1 and ItemDesc='ViewPrintPDF'")[0]["ItemData"]);
                switch (vpp) {
                    case 1:
                        this.rdoView.Checked = true;
                        break;

                    case 2:
                        this.rdoPrint.Checked = true;
                        break;

                    case 3:
                        this.rdoPDF.Checked = true;
                        break;
                }
                // Click handlers are wired only when startup data exists, so without it a changed
                // choice is not saved anywhere.
                this.rdoView.Click += new EventHandler(ReportOptClick);
                this.rdoPrint.Click += new EventHandler(ReportOptClick);
                this.rdoPDF.Click += new EventHandler(ReportOptClick);
            }
        }

        public CalcTypes CalcType { get { return _ct; } set { _ct = value; } }

        /// <summary>
        /// Exactly one of the button and the checkbox is visible at any time: the button while
        /// enabled, the checkbox otherwise, whose state ConvertWhileSaving reports.
        /// </summary>
        public bool ConvertEnabled {
            get { return btnConvert.Enabled; }
            set {
                btnConvert.Enabled = value;
                if (btnConvert.Enabled) {
                    btnConvert.Visible = true;
                    chkConvert.Visible = false;
                } else {
                    btnConvert.Visible = false;
                    chkConvert.Visible = true;
                }
            }
        }
        public bool ShowSortOn { get { return _showSortOn; } }
        public bool ConvertWhileSaving { get { return chkConvert.Checked;}}

    public void InitializeReportList(){
            if (dtReportList == null) {
                dtReportList = new System.Data.DataTable();
            }
            // The previous table is emptied and then replaced by the handler's new table, which
            // becomes the grid's data source.
            dtReportList.Clear();

            dtReportList = getReportListHandler(_ct);

            lbReports.DataSource = dtReportList;

            lbReports_Sheet1.Columns[0].Visible = false;
            lbReports_Sheet1.Columns[6].Visible = false;
            // Widths come from hidden sizer labels rather than constants, so they follow the
            // control's font-based autoscaling. Columns 0, 2, 3 and 6 are hidden.
            lbReports_Sheet1.Columns[1].Width = col250h16sizer.Width;
            lbReports_Sheet1.Columns[2].Width = col100sizer.Width;        
            lbReports_Sheet1.Columns[3].Width = col40sizer.Width;  
            lbReports_Sheet1.Columns[2].Visible = false;
            lbReports_Sheet1.Columns[3].Visible = false;
               
            lbReports_Sheet1.Columns[4].Width = col100sizer.Width;
            lbReports_Sheet1.Columns[5].Width = col40sizer.Width;

            lbReports_Sheet1.Columns[1].Locked = true;
            lbReports_Sheet1.Columns[2].Locked = true;

            lbReports_Sheet1.Columns[2].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Right;
            lbReports_Sheet1.Columns[3].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;

            lbReports_Sheet1.Columns[4].Locked = true;

            lbReports_Sheet1.Columns[4].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            lbReports_Sheet1.Columns[5].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;

            // st is the first column of a span and sp its width. With neither Comments nor
            // ShowSort, st=1 and sp=5, so columns 1–5 merge; Comments alone gives st=4 and sp=2;
            // ShowSort alone gives st=3 and sp=3; both give st=6 and sp=0. No span is added once
            // st reaches the last column.
            int st, sp;
            foreach (FarPoint.Win.Spread.Row r in lbReports_Sheet1.Rows) {
                st = 1;
                sp = 5;
                if (dtReportList.Rows[r.Index]["Comments"] != DBNull.Value) {
                    st += 3; sp -= 3;
                }
                if (dtReportList.Rows[r.Index]["ShowSort"] != DBNull.Value) {
                    st += 2; sp -= 2;
                }
                if (st < lbReports_Sheet1.ColumnCount - 1)
                    lbReports_Sheet1.AddSpanCell(r.Index, st, 1, sp);

                r.Height = col250h16sizer.Height;
                r.VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
                // Report 490 always gets its show-sort cell set true. The cast requires column 0
                // to hold a boxed int, or it throws InvalidCastException.
                if ((int)lbReports_Sheet1.Cells[r.Index, _rptNo].Value == 490)
                    lbReports_Sheet1.Cells[r.Index, _rptShwSt].Value = true;
            }
        }

        /// <summary>
        /// Maps the clicked button to 1, 2 or 3 and writes it into the same startup row the
        /// constructor reads. A sender matching none of the three names writes 0.
        /// </summary>
        private void ReportOptClick(object sender, EventArgs e) {
            int vpp = 0;
            RadioButton rb = ((RadioButton)sender);

            if (rb.Name == "rdoView" && rb.Checked) vpp = 1;
            if (rb.Name == "rdoPrint" && rb.Checked) vpp = 2;
            else
                if (rb.Name == "rdoPDF" && rb.Checked) vpp = 3;

            _ind.Startup.StartupData.Select("ItemType=1 and ItemDesc='ViewPrintPDF'")[0]["ItemData"] = vpp;
        }

        private void btnConvert_Click(object sender, EventArgs e) {
            // Invoked without a null check; see ConvertToStandardDMIDlgt.
            convertHandler();
        }

        private void lbReports_CellDoubleClick(object sender, FarPoint.Win.Spread.CellClickEventArgs e) {
            int rptNo = (int)lbReports_Sheet1.Cells[e.Row, _rptNo].Value;
            object _comV = lbReports_Sheet1.Cells[e.Row, _rptComm].Value;
            object _ssV = lbReports_Sheet1.Cells[e.Row, _rptShwSt].Value;
            // A flag counts as on only when its cell holds a bool; null or any other type is
            // treated as false.
            _commentsOn = _comV != null && _comV.GetType() == typeof(System.Boolean) ? (bool)_comV : false;
            _showSortOn = _ssV != null && _ssV.GetType() == typeof(System.Boolean) ? (bool)_ssV : false;

            // Report 2002 with comments on is swapped for 2006, for example a double-click on 2002
            // with a checked comment cell raises Report with 2006. Rows whose number is 0 or less
            // raise nothing.
            if (rptNo == 2002 && _commentsOn) rptNo = 2006;
            if (rptNo > 0) reportHandler(pnlOpt, rptNo);
        }

        /// <summary>
        /// Paints the entered row light blue and every other row white, so only the current row
        /// stays highlighted. Hidden and zero-width columns are skipped, and each move visits every
        /// row times every column.
        /// </summary>
        private void lbReports_EnterCell(object sender, FarPoint.Win.Spread.EnterCellEventArgs e) {
            for (int i = 0; i < lbReports_Sheet1.RowCount; i++) {
                if (i == e.Row) {
                    for (int j = 0; j < lbReports_Sheet1.ColumnCount; j++) {
                        if (lbReports_Sheet1.Columns[j].Visible && lbReports_Sheet1.Columns[j].Width > 0) {
                            lbReports_Sheet1.Cells[i, j].BackColor = Color.FromArgb(175, 215, 255);
                        }
                    }
                    continue;
                }
                for (int j = 0; j < lbReports_Sheet1.ColumnCount; j++) {
                    if (lbReports_Sheet1.Columns[j].Visible && lbReports_Sheet1.Columns[j].Width > 0) {
                        lbReports_Sheet1.Cells[i, j].BackColor = Color.White;
                    }
                }
            }
        }

        /// <summary>
        /// Disposes designer-created components before the base control.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the sheet starts with 9 columns and no rows, with headers and grid
        /// lines off. The three sizer labels are invisible and serve only as scaled width and
        /// height references. Layout stays suspended until all children are added.
        /// </summary>
        private void InitializeComponent() {
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lblReport = new System.Windows.Forms.Label();
            this.pnlBot = new System.Windows.Forms.Panel();
            this.lbReports = new FarPoint.Win.Spread.FpSpread();
            this.lbReports_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.btnConvert = new System.Windows.Forms.Button();
            this.chkConvert = new System.Windows.Forms.CheckBox();
            this.pnlOpt = new System.Windows.Forms.Panel();
            this.rdoPDF = new System.Windows.Forms.RadioButton();
            this.rdoPrint = new System.Windows.Forms.RadioButton();
            this.rdoView = new System.Windows.Forms.RadioButton();
            this.col40sizer = new System.Windows.Forms.Label();
            this.lblConvertMsg = new System.Windows.Forms.Label();
            this.col100sizer = new System.Windows.Forms.Label();
            this.col250h16sizer = new System.Windows.Forms.Label();
            this.pnlTop.SuspendLayout();
            this.pnlBot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lbReports)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbReports_Sheet1)).BeginInit();
            this.pnlOpt.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.lblReport);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(839, 35);
            this.pnlTop.TabIndex = 0;
            // 
            // lblReport
            // 
            this.lblReport.AutoSize = true;
            this.lblReport.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReport.Location = new System.Drawing.Point(13, 9);
            this.lblReport.Name = "lblReport";
            this.lblReport.Size = new System.Drawing.Size(58, 17);
            this.lblReport.TabIndex = 0;
            this.lblReport.Text = "Reports";
            // 
            // pnlBot
            // 
            this.pnlBot.Controls.Add(this.lbReports);
            this.pnlBot.Controls.Add(this.btnConvert);
            this.pnlBot.Controls.Add(this.chkConvert);
            this.pnlBot.Controls.Add(this.pnlOpt);
            this.pnlBot.Controls.Add(this.col40sizer);
            this.pnlBot.Controls.Add(this.lblConvertMsg);
            this.pnlBot.Controls.Add(this.col100sizer);
            this.pnlBot.Controls.Add(this.col250h16sizer);
            this.pnlBot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBot.Location = new System.Drawing.Point(0, 35);
            this.pnlBot.Name = "pnlBot";
            this.pnlBot.Size = new System.Drawing.Size(839, 122);
            this.pnlBot.TabIndex = 1;
            // 
            // lbReports
            // 
            this.lbReports.AccessibleDescription = "";
            this.lbReports.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lbReports.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.lbReports.Location = new System.Drawing.Point(94, 12);
            this.lbReports.Name = "lbReports";
            this.lbReports.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.lbReports_Sheet1});
            this.lbReports.Size = new System.Drawing.Size(395, 99);
            this.lbReports.TabIndex = 31;
            this.lbReports.VerticalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            this.lbReports.EnterCell += new FarPoint.Win.Spread.EnterCellEventHandler(this.lbReports_EnterCell);
            this.lbReports.CellDoubleClick += new FarPoint.Win.Spread.CellClickEventHandler(this.lbReports_CellDoubleClick);
            // 
            // lbReports_Sheet1
            // 
            this.lbReports_Sheet1.Reset();
            this.lbReports_Sheet1.SheetName = "Sheet1";
            this.lbReports_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.lbReports_Sheet1.ColumnCount = 9;
            this.lbReports_Sheet1.RowCount = 0;
            this.lbReports_Sheet1.ActiveColumnIndex = -1;
            this.lbReports_Sheet1.ActiveRowIndex = -1;
            this.lbReports_Sheet1.ColumnHeader.Visible = false;
            this.lbReports_Sheet1.HorizontalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.None);
            this.lbReports_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.lbReports_Sheet1.RowHeader.Visible = false;
            this.lbReports_Sheet1.VerticalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.None);
            this.lbReports_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // btnConvert
            // 
            this.btnConvert.Location = new System.Drawing.Point(563, 61);
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.Size = new System.Drawing.Size(75, 23);
            this.btnConvert.TabIndex = 1;
            this.btnConvert.Text = "Convert";
            this.btnConvert.UseVisualStyleBackColor = true;
            this.btnConvert.Click += new System.EventHandler(this.btnConvert_Click);
            // 
            // chkConvert
            // 
            this.chkConvert.AutoSize = true;
            this.chkConvert.Location = new System.Drawing.Point(575, 65);
            this.chkConvert.Name = "chkConvert";
            this.chkConvert.Size = new System.Drawing.Size(63, 17);
            this.chkConvert.TabIndex = 4;
            this.chkConvert.Text = "Convert";
            this.chkConvert.UseVisualStyleBackColor = true;
            this.chkConvert.Visible = false;
            // 
            // pnlOpt
            // 
            this.pnlOpt.Controls.Add(this.rdoPDF);
            this.pnlOpt.Controls.Add(this.rdoPrint);
            this.pnlOpt.Controls.Add(this.rdoView);
            this.pnlOpt.Location = new System.Drawing.Point(16, 15);
            this.pnlOpt.Name = "pnlOpt";
            this.pnlOpt.Size = new System.Drawing.Size(66, 84);
            this.pnlOpt.TabIndex = 3;
            // 
            // rdoPDF
            // 
            this.rdoPDF.AutoSize = true;
            this.rdoPDF.Location = new System.Drawing.Point(3, 57);
            this.rdoPDF.Name = "rdoPDF";
            this.rdoPDF.Size = new System.Drawing.Size(46, 17);
            this.rdoPDF.TabIndex = 2;
            this.rdoPDF.TabStop = true;
            this.rdoPDF.Text = "PDF";
            this.rdoPDF.UseVisualStyleBackColor = true;
            // 
            // rdoPrint
            // 
            this.rdoPrint.AutoSize = true;
            this.rdoPrint.Location = new System.Drawing.Point(3, 34);
            this.rdoPrint.Name = "rdoPrint";
            this.rdoPrint.Size = new System.Drawing.Size(55, 17);
            this.rdoPrint.TabIndex = 1;
            this.rdoPrint.TabStop = true;
            this.rdoPrint.Text = "Printer";
            this.rdoPrint.UseVisualStyleBackColor = true;
            // 
            // rdoView
            // 
            this.rdoView.AutoSize = true;
            this.rdoView.Checked = true;
            this.rdoView.Location = new System.Drawing.Point(3, 11);
            this.rdoView.Name = "rdoView";
            this.rdoView.Size = new System.Drawing.Size(48, 17);
            this.rdoView.TabIndex = 0;
            this.rdoView.TabStop = true;
            this.rdoView.Text = "View";
            this.rdoView.UseVisualStyleBackColor = true;
            // 
            // col40sizer
            // 
            this.col40sizer.Location = new System.Drawing.Point(399, 51);
            this.col40sizer.Name = "col40sizer";
            this.col40sizer.Size = new System.Drawing.Size(40, 20);
            this.col40sizer.TabIndex = 34;
            this.col40sizer.Text = "label1";
            this.col40sizer.Visible = false;
            // 
            // lblConvertMsg
            // 
            this.lblConvertMsg.Location = new System.Drawing.Point(507, 26);
            this.lblConvertMsg.Name = "lblConvertMsg";
            this.lblConvertMsg.Size = new System.Drawing.Size(184, 36);
            this.lblConvertMsg.TabIndex = 2;
            this.lblConvertMsg.Text = "Convert Easy Interest Module to a standard DMI multi-module file.";
            this.lblConvertMsg.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // col100sizer
            // 
            this.col100sizer.Location = new System.Drawing.Point(369, 51);
            this.col100sizer.Name = "col100sizer";
            this.col100sizer.Size = new System.Drawing.Size(100, 20);
            this.col100sizer.TabIndex = 33;
            this.col100sizer.Text = "label1";
            this.col100sizer.Visible = false;
            // 
            // col250h16sizer
            // 
            this.col250h16sizer.Location = new System.Drawing.Point(294, 53);
            this.col250h16sizer.Name = "col250h16sizer";
            this.col250h16sizer.Size = new System.Drawing.Size(250, 16);
            this.col250h16sizer.TabIndex = 32;
            this.col250h16sizer.Text = "label1";
            this.col250h16sizer.Visible = false;
            // 
            // EasyInterestReportsCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlBot);
            this.Controls.Add(this.pnlTop);
            this.Name = "EasyInterestReportsCtrl";
            this.Size = new System.Drawing.Size(839, 157);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.pnlBot.ResumeLayout(false);
            this.pnlBot.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lbReports)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbReports_Sheet1)).EndInit();
            this.pnlOpt.ResumeLayout(false);
            this.pnlOpt.PerformLayout();
            this.ResumeLayout(false);
        }
    }
} // end InterestNet
