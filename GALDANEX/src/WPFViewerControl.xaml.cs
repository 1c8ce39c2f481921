/*
 * Hosts a Crystal Reports WPF viewer inside a Grid and feeds it a report file plus data. RunReport
 * uses the ReportDocument supplied through Doc and binds single DataTables, while RunReportDS
 * creates its own ReportDocument and binds a whole DataSet. Both need RptFile set first, then
 * apply the same viewer settings and hand the report over last.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using CrystalDecisions.CrystalReports.Engine;
using System.Windows.Documents.Serialization;
using System.Data;
using System.Windows.Forms.Integration;
using SAPBusinessObjects.WPF.Viewer;
using CrystalDecisions.Shared;
using CrystalDecisions.Windows.Forms;
using VistaDB;

namespace GALDANEX

{
    /// <summary>
    /// Interaction logic for WPFViewerControl.xaml
    /// </summary>
    public partial class WPFViewerControl : Grid
    {
        public DataTable dtSource = null;
        public DataTable dtHdr = null;
        public DataSet dsSource;
        public string RptFile;
        private CrystalDecisions.CrystalReports.Engine.ReportDocument report;
        private void Init(object sender, EventArgs e)
        {

        }
        public DataSet DSSource
        {
            get { return dsSource; }

            set { dsSource = value; }
        }
        public DataTable DTSource
        {
            get { return dtSource; }

            set { dtSource = value; }
        }
        public DataTable DTHdr
        {
            get { return dtHdr; }
            set { dtHdr = value; }
        }
        public string ReportFile
        {
            get { return RptFile; }

            set { RptFile = value; }
        }
        public CrystalDecisions.CrystalReports.Engine.ReportDocument Doc
        {
            get { return report; }

            set { report = value; }
        }
        public void RunReport()
        {
            report.Load(RptFile);
            
            // Binds dtSource to the report table named "1", so the loaded report file must contain
            // a table of that name.
            report.Database.Tables["1"].SetDataSource(dtSource);
            // The header table is optional, and its TableName must match a table in the report.
            if ((dtHdr != null))
                report.Database.Tables[dtHdr.TableName].SetDataSource(dtHdr);

            crystalReportsViewer1.ShowToggleSidePanelButton = false;
            crystalReportsViewer1.ToggleSidePanel = Constants.SidePanelKind.None;
            // Combined flag mask of 1787, which leaves out bits 16 and 256, so those export
            // formats are not offered.
            crystalReportsViewer1.ViewerCore.AllowedExportFormats = 1 | 2 | 4 | 8 | 32 | 64 | 128 | 512 | 1024;
            
            crystalReportsViewer1.ShowLogo = false;
            // The source is assigned only after loading and binding, so the viewer receives an
            // already populated report.
            crystalReportsViewer1.ViewerCore.ReportSource = report;
        }
        public void RunReportDS()
        {
            // Replaces any document given through Doc, so that document is not the one shown.
            report = new CrystalDecisions.CrystalReports.Engine.ReportDocument();

            
            report.Load(RptFile);
            
            report.SetDataSource(dsSource);

            crystalReportsViewer1.ShowToggleSidePanelButton = false;
            crystalReportsViewer1.ToggleSidePanel = Constants.SidePanelKind.None;
            crystalReportsViewer1.ViewerCore.AllowedExportFormats = 1 | 2 | 4 | 8 | 32 | 64 | 128 | 512 | 1024;

            crystalReportsViewer1.ShowLogo = false;
            crystalReportsViewer1.ViewerCore.ReportSource = report;
            
        }

        

    }



}
