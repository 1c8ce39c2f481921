/*
 * Hosts a WPF Crystal Reports viewer control inside a WinForms form and passes it the report file
 * and DataTables to bind. RunIt builds the ElementHost and the viewer, hands them the single
 * ReportDocument created in the constructor, shows the form and starts a one-shot timer. Placement
 * is applied in Load from the stored location and size, and FormClosing writes the final bounds
 * back for the caller. On screens of at most 800 by 600 the form is shrunk to fit after showing
 * and, for the four-argument constructor, whenever display settings change. A click on the picture
 * box raises printit with the current data and report path.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Data;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Windows.Forms;
using Microsoft.Win32;

namespace ReportingUtils
{
    public partial class WPFRptViewer : Form
    {

        public DataTable dtSource;
        public DataTable dtHdr;
        public string RptFile;
        Timer RunReports1 = new Timer();
        WPFViewerControl viewerControl;
        ReportDocument _doc;
        Size _sz;
        Point _pt;

        /// <summary>
        /// Raised by a click on the picture box. Handlers receive the tables and the report path as
        /// it stands after any Detail toggling.
        /// </summary>
        public delegate void printitDlgt(DataTable dt, DataTable hdr, string rptfile);
        public event printitDlgt printit;

        /// <summary>
        /// Subscribes to the static display-settings event, which Dispose removes. The Detail
        /// button is raised to the top of the z-order when it is shown.
        /// </summary>
        public WPFRptViewer(DataTable dt, DataTable hdr, string rptfile, string stit)
        {
            InitializeComponent();
            SystemEvents.DisplaySettingsChanged += new EventHandler(SystemEvents_DisplaySettingsChanged);
            RunReports1.Tick += new EventHandler(RunReports1_Tick);
            RunReports1.Interval = 300;  
            if (rptfile.ToString().Contains("IssueListNoCommNoDoc.Rpt"))
            {
                btnDetail.Visible = true;
                btnDetail.BringToFront();
            }
            else
            {
                btnDetail.Visible = false;
            }
            dtSource = dt;
            dtHdr = hdr;
            RptFile = rptfile.ToString();
            this.Text = stit.ToString();

            _doc = new ReportDocument();
        }
        void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            GetScreenRes800by600(); 
        }

        /// <summary>
        /// Fires once after Show, since the timer stops itself, to apply the small-screen resize
        /// once the form has real bounds and to refocus it.
        /// </summary>
        private void RunReports1_Tick(object sender, EventArgs e)
        {
            RunReports1.Stop();
            GetScreenRes800by600();  
            this.Focus();
        }

        /// <summary>
        /// No header table and no Detail toggle. This constructor does not subscribe to
        /// display-setting changes, so only the timer triggers the small-screen check.
        /// </summary>
        public WPFRptViewer(DataTable dt, string rptfile, string stit)
        {
            InitializeComponent();
            RunReports1.Tick += new EventHandler(RunReports1_Tick);
            RunReports1.Interval = 300;  
            btnDetail.Visible = false;
            dtSource = dt;
            dtHdr = null;
            RptFile = rptfile.ToString();
            this.Text = stit.ToString();

            _doc = new ReportDocument();
        }

        /// <summary>
        /// The value is only stored here. WPFRptViewer_Load applies it when the form loads, and
        /// FormClosing overwrites it with the final bounds.
        /// </summary>
        public Point LocationOfReport
        {
            set { _pt = value; }
            get { return _pt; }
        }

        public Size SizeOfReport
        {
            set { _sz = value; }
            get { return _sz; }
        }

        /// <summary>
        /// viewerControl has to exist before ConfigureCrystalReports runs, because that method
        /// dereferences it. The host is docked to fill the form's client area.
        /// </summary>
        public void RunIt()
        {
            ElementHost host = new ElementHost();
            host.Dock = DockStyle.Fill;
            this.Controls.Add(host);

            viewerControl = new WPFViewerControl();
            viewerControl.InitializeComponent();

            ConfigureCrystalReports();

            host.Child = viewerControl;

            Show();

            RunReports1.Start();
        }
      
        /// <summary>
        /// Hands the shared ReportDocument, the path and the tables to the viewer control and has
        /// it reload. The Detail button reuses this to swap reports inside the same document.
        /// </summary>
        void ConfigureCrystalReports()
        {
            viewerControl.Doc = _doc;
            viewerControl.RptFile = RptFile;
            viewerControl.DTSource = dtSource;
            viewerControl.DTHdr = dtHdr;
            viewerControl.RunReport(); 
         
        }

        /// <summary>
        /// Acts only when the current screen is at most 800 by 600 and the form is both wider than
        /// 798 and taller than 594. For example, a 945 by 889 form on an 800 by 600 screen becomes
        /// 798 by 594 at the working area's top-left corner, while a 945 by 500 form is left as it
        /// is. A disposed form is skipped.
        /// </summary>
        void GetScreenRes800by600()
        {
            if (this.IsDisposed) { return; }
            Rectangle r = Screen.FromControl(this).Bounds;

            if ((r.Height <= 600) && (r.Width <= 800))
            {
                if ((this.Width > 798) && (this.Height > 594))
                {
                    this.Width = 798;
                    this.Height = 594;
                    Screen screen = Screen.FromControl(this);
                    this.Top = screen.WorkingArea.Top;
                    this.Left = screen.WorkingArea.Left;
                }
                    
            }
        }


        /// <summary>
        /// Same toggle as in RptViewer: choosing the no-comment file sets the caption to Detail and
        /// the full file sets it to Summary. ConfigureCrystalReports then reloads the shared
        /// document.
        /// </summary>
        private void btnDetail_Click(object sender, EventArgs e)
        {
            if (RptFile.ToString().Contains("IssueList.Rpt"))
            {
                RptFile = RptFile.ToString().Replace("IssueList.Rpt", "IssueListNoCommNoDoc.Rpt");
                btnDetail.Text = "Detail";
            }
            else
            {
                RptFile = RptFile.ToString().Replace("IssueListNoCommNoDoc.Rpt", "IssueList.Rpt");
                btnDetail.Text = "Summary";
            }
            ConfigureCrystalReports();
        }

        /// <summary>
        /// Records the last bounds outside the minimized state for LocationOfReport and
        /// SizeOfReport.
        /// </summary>
        private void RptViewer_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (WindowState != FormWindowState.Minimized)
            {
                //// save the size onto the class object....
                _sz = new Size(this.Width, this.Height);
                _pt = new Point(this.Left, this.Top);
            }
        }

        /// <summary>
        /// Size is applied first so that Width and Height reflect _sz. The stored location is kept
        /// only if both it and the form's center lie on the virtual screen: with _pt at (100, 100)
        /// and an 800 by 600 form, the center (500, 400) must also be on screen. Otherwise the form
        /// goes to the top-left corner of the primary screen's working area.
        /// </summary>
        private void WPFRptViewer_Load(object sender, EventArgs e)
        {
            //// set the Size........
            this.Size = _sz;
 
            Rectangle virtualScreen = SystemInformation.VirtualScreen;
            if (virtualScreen.Contains(_pt))
            {
                Rectangle vs = SystemInformation.VirtualScreen;
                if (vs.Contains(new Point(_pt.X + (this.Width / 2), _pt.Y + (this.Height / 2))))
                {
                    this.Location = _pt;
                    return;
                }
            }
            this.Location = Screen.PrimaryScreen.WorkingArea.Location;
        }

        /// <summary>
        /// The null check covers the case where the caller has attached no handler to printit.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            if (printit != null)
                printit(dtSource, dtHdr, RptFile);
        }

        /// <summary>
        /// Highlights the picture box with a light blue background and a border while the pointer
        /// rests on it.
        /// </summary>
        private void pictureBox1_MouseHover(object sender, EventArgs e)
        {
            PictureBox pb = (PictureBox)sender;
            pb.BackColor = Color.LightBlue;
            pb.BorderStyle = BorderStyle.FixedSingle;
        }

        /// <summary>
        /// Restores the default background and removes the border set on hover.
        /// </summary>
        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            PictureBox pb = (PictureBox)sender;
            pb.BackColor = SystemColors.Control;
            pb.BorderStyle = BorderStyle.None; 
        }

        /// <summary>
        /// Closing the report sits in a try block so that a failure there does not stop the rest of
        /// disposal. Removing the handler from the static SystemEvents event releases the reference
        /// that event holds to this form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if ((_doc.IsLoaded) && (_doc != null))
                    _doc.Close();
                //// dispose the reports HERE........              
            }
            catch { }

            SystemEvents.DisplaySettingsChanged -= new EventHandler(SystemEvents_DisplaySettingsChanged);
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
