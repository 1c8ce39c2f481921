/*
 * Shows a Crystal Reports file in a WinForms viewer, binding DataTables supplied by the caller to
 * the report's tables. A constructor stores the tables, the report path and the window title, and
 * RunIt then loads and binds the report and shows the form. The caller can place and size the
 * window through LocationOfReport and SizeOfReport and read them back after the form closes,
 * because FormClosing records the final bounds. The Detail button swaps between two issue-list
 * report files and rebuilds the report in the same viewer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Windows.Forms;

namespace ReportingUtils
{
     public partial class RptViewer : Form
    {

        public DataTable dtSource;
        public DataTable dtHdr;
        public string RptFile;
        Timer RunReports1 = new Timer();
        ReportDocument rptdoc;
        Size _sz;
        Point _pt;

        /// <summary>
        /// The Detail button is shown only when the starting report is the IssueListNoCommNoDoc
        /// file, so only that report can be switched. hdr may be null, which skips header binding
        /// in ConfigureCrystalReports.
        /// </summary>
        public RptViewer(DataTable dt, DataTable hdr, string rptfile, string stit)
        {
            InitializeComponent();
            RunReports1.Tick += new EventHandler(RunReports1_Tick);
            RunReports1.Interval = 300;  
            if (rptfile.ToString().Contains("IssueListNoCommNoDoc.Rpt"))
            {
                btnDetail.Visible = true;
            }
            else
            {
                btnDetail.Visible = false;
            }
            dtSource = dt;
            dtHdr = hdr;
            RptFile = rptfile.ToString();
            this.Text = stit.ToString();
        }

        /// <summary>
        /// Single-table form: no header table is bound and the Detail toggle stays hidden.
        /// </summary>
        public RptViewer(DataTable dt, string rptfile, string stit)
        {
            InitializeComponent();
            RunReports1.Tick += new EventHandler(RunReports1_Tick);
            RunReports1.Interval = 300;  
            btnDetail.Visible = false;
            dtSource = dt;
            dtHdr = null;
            RptFile = rptfile.ToString();
            this.Text = stit.ToString();
        }

        /// <summary>
        /// Stops itself first, so each start of the timer gives one tick that refocuses the form.
        /// </summary>
        private void RunReports1_Tick(object sender, EventArgs e)
        {
            RunReports1.Stop();
            this.Focus();
 
        }

        /// <summary>
        /// Binds the report before showing the form, so the viewer already holds its source when it
        /// appears.
        /// </summary>
        public void RunIt()
        {
            ConfigureCrystalReports();
            Show();
            this.Focus();
        }

        /// <summary>
        /// Setting the value moves the form at once. The getter returns the stored value, which
        /// FormClosing refreshes.
        /// </summary>
        public Point LocationOfReport
        {
            set { _pt = value; this.Location = _pt;}
            get { return _pt; }
        }

        public Size SizeOfReport
        {
            set { _sz = value; this.Size = _sz; }
            get { return _sz; }
        }


        /// <summary>
        /// Each call creates a new ReportDocument, loads RptFile and binds dtSource to the report
        /// table named "1". The header table is looked up by dtHdr.TableName, so that name has to
        /// match a table in the report file.
        /// </summary>
        void ConfigureCrystalReports()
        {
            rptdoc = new ReportDocument();
            rptdoc.Load(RptFile.ToString());
            rptdoc.Database.Tables["1"].SetDataSource(dtSource);
            if (dtHdr != null)
                rptdoc.Database.Tables[dtHdr.TableName].SetDataSource(dtHdr);

            crv.ReportSource = rptdoc;
            crv.ToolPanelView = CrystalDecisions.Windows.Forms.ToolPanelViewType.None;
            crv.ShowGroupTreeButton = false;

            // Finds the first child whose type name is PageView, ignoring case, treats that
            // child's first control as a TabControl and stops after the first match.
            foreach (Control c in crv.Controls)
            {
                if (c.GetType().Name.ToUpper() == "PAGEVIEW")
                {
                    CrystalDecisions.Windows.Forms.PageView pv = (CrystalDecisions.Windows.Forms.PageView) c;
                    TabControl tc = (TabControl) pv.Controls[0];
                    tc.ItemSize = new System.Drawing.Size(0, 1);
                    //// it removes header bar on top 
                    //// and need Appearance=Buttons,in case of ItemSize=1
                    tc.SizeMode = TabSizeMode.Fixed;
                    tc.Appearance = TabAppearance.Buttons;
                    break;
                }
            }
            crv.Visible = true;


        }

        /// <summary>
        /// Keeps the last normal bounds for the caller. A minimized window's bounds are not its
        /// restored placement, so they are ignored.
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
        /// The name IssueList.Rpt is not a substring of IssueListNoCommNoDoc.Rpt, so this check
        /// tells the two files apart. Switching to the no-comment file sets the caption to Detail,
        /// and switching to the full file sets it to Summary. After either switch the report is
        /// rebuilt.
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
        /// Closes the report document whether or not disposing is true, before the designer
        /// components are released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (rptdoc != null) { rptdoc.Close(); }
            //// dispose the reports HERE........
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


    }
}
