using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms.Integration;

namespace GALDANEX
{
    /// <summary>
    /// Report window that shows one Crystal Reports document in an embedded WPF viewer. An open
    /// report with the same formal title is closed when a new one is built, and the latest data per
    /// error group is kept in App.ReportData.
    /// </summary>
    public class Report : System.Windows.Forms.Form
    {
        public DataSet dsR;
        private string _RdlcFile = "";
        public Form1Main CallingForm;
        private CrystalDecisions.CrystalReports.Engine.ReportDocument _doc;
        public int ErrorGroup;
        public string ReportTitle = "";
        /// <summary>
        /// Dispose Call
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // The IsLoaded check runs before the null check, so a null _doc throws here. The
                // empty catch absorbs that and any Close failure, so Dispose always reaches
                // base.Dispose.
                if (_doc.IsLoaded && _doc != null)
                    _doc.Close();
            }
            catch
            { }

            Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= SystemEvents_DisplaySettingsChanged;
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        // The viewer (a WPFViewerControl) is held as object and built in StartViewer, so this form
        // also loads where WPF cannot (Mono) as long as it is not displayed.
        private object viewer;
        private System.ComponentModel.IContainer components;

        public Report()
        {
            InitializeComponent();
            // This is a static event, so the handler is removed again in Dispose.
            // GetScreenRes800by600 still returns early on a disposed form.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;
            ReportFocusTimer.Tick += ReportFocusTimer_Tick;
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Report));
            this.SuspendLayout();
            // 
            // Report
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(929, 850);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Name = "Report";
            this.Text = "Report";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Report_FormClosing_1);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Report_FormClosed_1);
            this.Load += new System.EventHandler(this.Report_Load_1);
            this.ResumeLayout(false);
        }

        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            GetScreenRes800by600();
        }

        private void GetScreenRes800by600()
        {
            if (IsDisposed)
                return;
            var r = System.Windows.Forms.Screen.FromControl(this).Bounds;

            // Shrinks to 798x594 and moves to the working area's top-left only on screens of
            // 800x600 or smaller, and only while the form is still larger. A form already at that
            // size is not moved again.
            if (r.Height <= 600 && r.Width <= 800 && Width > 798 && Height > 594)
            {
                Width = 798;
                Height = 594;
                var scr = System.Windows.Forms.Screen.FromControl(this);
                Top = scr.WorkingArea.Top;
                Left = scr.WorkingArea.Left;
            }
        }

    private System.Windows.Forms.Timer ReportFocusTimer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Init
        /// </summary>
        /// <param name="callingform"></param>
        /// <param name="ds"></param>
        /// <param name="RdlcFile"></param>
        /// <param name="reporttitle"></param>
        /// <param name="ErrGrp"></param>
        public Report(Form1Main callingform, DataSet ds, string RdlcFile, string reporttitle, int ErrGrp) : this()
        {
            ErrorGroup = ErrGrp;
            string nRpt = reporttitle;
            // Matches by the formal title. ReportTitle is still "" at this point and is set only
            // after this loop, so this new form never matches itself.
            for (int R = 0; R < App.Reports.Count; R++)
            {
                var rpt = (Report)App.Reports[R];
                if (rpt.ReportTitle == nRpt)
                {
                    // Closing raises FormClosed, which removes the report from App.Reports while
                    // this loop indexes it. The next entry then shifts into index R and is
                    // skipped.
                    rpt.Close();
                    rpt.Dispose();
                }
            }

            // This runs before the display check below, so the data is recorded even when no
            // window is shown.
            UpdateReportData(callingform, ds, RdlcFile, reporttitle, ErrGrp);
            ReportTitle = GetFormalReportTitle(reporttitle);
            _RdlcFile = RdlcFile;
            dsR = ds;
            CallingForm = callingform;

            _doc = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
            // Non-short-circuit & evaluates all three terms. The viewer is built only when reports
            // are displayed, a header was double-clicked, or the group is Grp3ClientAddress.
            // Otherwise viewer stays null and Report_Load_1 would throw if the form were shown.
            if (CallingForm.DisplayReports() == false & CallingForm.HeaderDoubleClick == false & ErrGrp != UIErrSp.ErrGrp.Grp3ClientAddress)
                return;

            StartViewer();
            // Restores the stored geometry before Show, so the window opens at its last saved
            // position.
            cConfiguration.GeometryFromString(cConfiguration.GetWindowPositionReport(), this);

            Text = ReportTitle;
            if (CallingForm.DisplayReports() == true | CallingForm.HeaderDoubleClick == true)
            {
                Show();
                // The 250 ms delay lets the embedded viewer finish its first layout before the
                // screen-size check and focus run.
                StartReportFocusTimer();
            }
        
            else if (CallingForm.DisplayReports() == false & ErrGrp == UIErrSp.ErrGrp.Grp3ClientAddress)
            {
                Show();
                StartReportFocusTimer();
            }
        }

        private void StartViewer()
        {
            // now start the wpf stuff

            var elementHost1 = new ElementHost();
            elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            Controls.Add(elementHost1);

            // Set the content of the element host to be a wpf viewer, which you "newly" created.
            WPFViewerControl viewer = new WPFViewerControl();
            this.viewer = viewer;
            // The WPF viewer creates its own ReportDocument in RunReportDS, so _doc is never
            // loaded and Dispose never closes the document that is actually shown.
            viewer.Doc = _doc;
            viewer.InitializeComponent();
            viewer.RptFile = _RdlcFile;
            
            viewer.DSSource = dsR;

            viewer.RunReportDS();

            // Set the element host's child property, to the viewer you created and initialized. This step puts the wpf viewer inside the winforms container.
            elementHost1.Child = viewer;
        }

        private string GetFormalReportTitle(string reporttitle)
        {
            if (!(reporttitle == ""))
            {
                // An empty title gives "GALDANEX Report". Any other title gets the "GALDANEX - "
                // prefix.
                return "GALDANEX - " + reporttitle;
            }
            else
            {
                return "GALDANEX Report";
            }
        }

        /// <summary>
        /// This overload ignores all of its arguments and builds an empty report window.
        /// </summary>
        public Report(Form1Main callingform, DataSet ds, string RdlcFile) : this()
        {
        }
        /// <summary>
        /// Update Report Data
        /// </summary>
        /// <param name="callingform"></param>
        /// <param name="ds"></param>
        /// <param name="RdlcFile"></param>
        /// <param name="reporttitle"></param>
        /// <param name="ErrGrp"></param>
        public void UpdateReportData(Form1Main callingform, DataSet ds, string RdlcFile, string reporttitle, int ErrGrp)
        {
            // Keeps at most one entry per error group. Removing during foreach is allowed only
            // because the method returns at once, before the enumerator moves on.
            foreach (cReportData r in App.ReportData)
            {
                if (r.ErrorGroup == ErrGrp)
                {
                    App.ReportData.Remove(r);
                    App.ReportData.Add(new cReportData(callingform, ds, RdlcFile, reporttitle, ErrGrp));
                    return;
                }
            }

            App.ReportData.Add(new cReportData(callingform, ds, RdlcFile, reporttitle, ErrGrp));
        }

        /// <summary>
        /// Start Report Focus Timer
        /// </summary>
        public void StartReportFocusTimer()
        {
            ReportFocusTimer.Interval = 250;
            ReportFocusTimer.Start();
        }

        /// <summary>
        /// Report Focus Timer_Tick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReportFocusTimer_Tick(object sender, EventArgs e)
        {
            // The tick is one-shot. Stopping first keeps a slow handler from running again.
            ReportFocusTimer.Stop();
            GetScreenRes800by600();
            Focus();
        }

        /// <summary>
        /// Report Form Init
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Report_Load_1(object sender, EventArgs e)
        {
            ((WPFViewerControl)viewer).UpdateLayout();
        }

        #region Form Closing
        /// <summary>
        /// Form Closed, Remove report from the Reports collection
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">Event args</param>
        private void Report_FormClosed_1(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // Removal happens only on FormClosed. A form that is disposed without being closed
            // stays in App.Reports.
            App.Reports.Remove(this);
        }

        /// <summary>
        /// Form closing, store the form screen position
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">Event args</param>
        private void Report_FormClosing_1(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            cConfiguration.StoreWindowPositionReport(cConfiguration.GeometryToString(this));
        }
        #endregion
    }
}
