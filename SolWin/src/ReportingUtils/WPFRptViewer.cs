/*
 * A WinForms window that shows a report by hosting the WPF viewer grid in an ElementHost. The
 * constructors store the data tables, the report path and the title, and create the report
 * document. RunIt builds the host, passes the data to the grid, runs the report, shows the window
 * and starts a short timer. On Load the window takes its position and size from the static
 * ReportPos fields, and it writes them back when closing. Dispose closes the document and drops
 * the display-settings handler.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using CrystalDecisions.CrystalReports.Engine;
using ReportingUtils;
using SolWin;



namespace ReportingUtils
{
    public class WPFRptViewer : Form
    {
        public DataTable dtSource;
        public DataTable dtHdr;
        public string RptFile;
        /// <summary>
        /// This timer acts as a one-shot delay. Its tick handler stops it before refitting the
        /// window and focusing it.
        /// </summary>
        Timer RunReports1 = new Timer();
        private Size _sz;
        private Point _pt;
        private WPFViewerControl xyz;
        /// <summary>
        /// Created in the constructor and handed to the grid as Doc. RunReport loads it and Dispose
        /// closes it.
        /// </summary>
        private ReportDocument _doc;

        public WPFRptViewer(DataTable dt, DataTable hdr, string rptfile, string stit)
        {
            InitializeComponent();

            // SystemEvents is static, so this subscription is removed again in Dispose. The
            // three-argument constructor does not subscribe.
            Microsoft.Win32.SystemEvents.DisplaySettingsChanged += new EventHandler(this.SystemEvents_DisplaySettingsChanged);

            this.RunReports1.Tick += new EventHandler(this.RunReports1_Tick);
            RunReports1.Interval = 300;

            dtSource = dt;
            dtHdr = hdr;
            // Calling ToString on a string returns the same text. A null rptfile or stit throws
            // here.
            RptFile = rptfile.ToString();
            this.Text = stit.ToString();
            _doc = new ReportDocument();

        }
        public WPFRptViewer(DataTable dt, string rptfile, string stit)
        {
            InitializeComponent();
            this.RunReports1.Tick += new EventHandler(this.RunReports1_Tick);
            RunReports1.Interval = 300;
            dtSource = dt;
            // A null header tells RunReport to skip the second table binding.
            dtHdr = null;
            RptFile = rptfile.ToString();
            this.Text = stit.ToString();
            _doc = new ReportDocument();
        }

        private void GetScreenRes800by600()
        {

            System.Drawing.Rectangle rects = Screen.FromControl(this).Bounds;

            // Example: on an 800x600 screen, the designer size of 945x889 passes every test, so
            // the window shrinks to 798x594 and moves to the working-area corner. On a 1024x768
            // screen the first test fails and nothing changes.
            if (rects.Height <= 600 && rects.Width <= 800 && this.Width > 798 && this.Height > 594)
            {
                this.Width = 798;
                this.Height = 594;
                Screen myScreen = Screen.FromControl(this);
                this.Top = myScreen.WorkingArea.Top;
                this.Left = myScreen.WorkingArea.Left;

            }
        }
        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            GetScreenRes800by600();
        }
        private void RunReports1_Tick(object sender, EventArgs e)
        {

            // Stopping first makes each Start give exactly one tick.
            RunReports1.Stop();
            GetScreenRes800by600();
            this.Focus();

        }
        public Point LocationOfReport
        {
            get { return _pt; }
            set { _pt = value; }
        }

        public Size SizeOfReport
        {
            get { return _sz; }
            set { _sz = value; }
        }
        /// <summary>
        /// Each call adds another ElementHost and another grid to Controls, so call it once per
        /// window.
        /// </summary>
        public void RunIt()
        {


            ElementHost host = new ElementHost();
            host.Dock = DockStyle.Fill;
            this.Controls.Add(host);
            xyz = new WPFViewerControl();
            // The grid is initialised before ConfigureCrystalReports because RunReport uses
            // crystalReportsViewer1 through it.
            xyz.InitializeComponent();
            ConfigureCrystalReports();
            host.Child = xyz;
            // Show is non-modal, so RunIt returns at once. The timer tick fits the window after it
            // is visible.
            base.Show();
            RunReports1.Start();
        }
        private void SetScreenPos()
        {

            // Finds the leftmost and topmost working areas across all monitors. A saved position
            // left of or above those edges is reset to 0,0. For example, a saved Left of -3000
            // with the leftmost edge at -1920 gives 0,0.
            Screen[] fArray = Screen.AllScreens;
            Screen screenLeft = fArray[0];
            Screen screenTop = fArray[0];
            foreach (Screen s in fArray)
            {
                if (s.WorkingArea.Left < screenLeft.WorkingArea.Left)
                {
                    screenLeft = s;
                }
                if (s.WorkingArea.Top < screenTop.WorkingArea.Top)
                {
                    screenTop = s;
                }
            }

            if (SolWin.ReportPos.iRepTop < screenTop.WorkingArea.Top | SolWin.ReportPos.iRepLeft <
                screenLeft.WorkingArea.Left)
            {
                this.Top = 0;
                this.Left = 0;
            }
            else
            {
                this.Top = SolWin.ReportPos.iRepTop;
                this.Left = SolWin.ReportPos.iRepLeft;
            }
            // The size is restored whether or not the position was reset.
            this.Height = SolWin.ReportPos.iRepHeight;
            this.Width = SolWin.ReportPos.iRepWidth;
            if (System.IO.File.Exists(Application.StartupPath + "\\QUAMERA1.ico"))
                Icon = new System.Drawing.Icon(Application.StartupPath + "\\QUAMERA1.ico");
            else
            {
                if (System.IO.File.Exists(Application.StartupPath + "\\calendar_preferences.ico"))
                    Icon = new System.Drawing.Icon(Application.StartupPath + "\\calendar_preferences.ico");
            }
        }

        private void ConfigureCrystalReports()
        {
            xyz.Doc = _doc;
            xyz.RptFile = RptFile;
            xyz.DTSource = dtSource;
            xyz.DTHdr = dtHdr;
            xyz.RunReport();
        }
        private void RptViewer_FormClosing(object sender, FormClosingEventArgs e)
        {
            // These are static fields, so the next viewer opened in this process reopens at this
            // window's last position and size.
            SolWin.ReportPos.iRepTop = this.Top;
            SolWin.ReportPos.iRepLeft = this.Left;
            SolWin.ReportPos.iRepHeight = this.Height;
            SolWin.ReportPos.iRepWidth = this.Width;

        }

        private void WPFRptViewer_Load(object sender, EventArgs e)
        {

            SetScreenPos();

        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Close runs only on a loaded document. The empty catch lets the unsubscription
                // and base disposal still run if Close throws.
                if (_doc != null && _doc.IsLoaded)
                {
                    _doc.Close();
                }
            }
            catch { }

            Microsoft.Win32.SystemEvents.DisplaySettingsChanged -= new EventHandler(this.SystemEvents_DisplaySettingsChanged);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // WPFRptViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(945, 889);
            this.Name = "WPFRptViewer";
            this.Text = "Report Name";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RptViewer_FormClosing);
            this.Load += new System.EventHandler(this.WPFRptViewer_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }


}
