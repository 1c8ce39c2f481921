/*
 * A WPF grid that loads a report file into a document, binds data to it and shows it in the viewer
 * control crystalReportsViewer1. Callers set the file path and data through the properties or the
 * public fields, which share the same storage, and then call one of the two run methods. RunReport
 * uses the document handed in through Doc and binds tables one by one. RunReportDS builds its own
 * document and binds a whole data set. Both methods then apply the same viewer settings and assign
 * the document as the viewer's source.
 */
using SolWin.Reports;
using System;
using System.Data;
using System.Windows;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using System.Windows.Forms.Integration;
using System.Windows.Controls;
using SolWin.Properties;
using System.Runtime.Remoting.Messaging;

namespace ReportingUtils
{
    /// <summary>
    /// Interaction logic for WPFViewerControl.xaml
    /// </summary>
    public partial class WPFViewerControl : Grid
    {
        public DataTable dtSource;
        public DataTable dtHdr;
        public DataSet dsSource;
        public string RptFile;
        /// <summary>
        /// Stays null until Doc is set or RunReportDS runs. RunReport uses it without creating one,
        /// so Doc must be assigned before RunReport is called.
        /// </summary>
        ReportDocument report;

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

        public ReportDocument Doc
        {
            get { return report; }
            set { report = value; }
        }
        public void RunReport()
        {
            report.Load(RptFile);

            // The main table is bound to the report table looked up by the name "1", so the loaded
            // file must contain a table with that name.
            report.Database.Tables["1"].SetDataSource(dtSource);

            // The header table is optional. When it is given, its DataTable.TableName must match a
            // table name in the report file.
            if (dtHdr != null)
            {
                report.Database.Tables[dtHdr.TableName].SetDataSource(dtHdr);
            }


            crystalReportsViewer1.ShowToggleSidePanelButton = false;
            crystalReportsViewer1.ToggleSidePanel = SAPBusinessObjects.WPF.Viewer.Constants.SidePanelKind.None;
            // RunReportDS repeats these same viewer settings, so a change made here must also be
            // made there or the two paths will look different.
            crystalReportsViewer1.ViewerCore.AllowedExportFormats = 1775;
            crystalReportsViewer1.ShowLogo = false;
            crystalReportsViewer1.ViewerCore.EnableDrillDown = false;

            crystalReportsViewer1.ViewerCore.ReportSource = report;
        }
        public void RunReportDS()
        {
            // A fresh document replaces whatever Doc held before, and the data set is bound at
            // report level rather than table by table.
            report = new ReportDocument();
            report.Load(RptFile);
            report.SetDataSource(dsSource);
            crystalReportsViewer1.ShowToggleSidePanelButton = false;
            crystalReportsViewer1.ToggleSidePanel = SAPBusinessObjects.WPF.Viewer.Constants.SidePanelKind.None;
            crystalReportsViewer1.ViewerCore.AllowedExportFormats = 1775;
            crystalReportsViewer1.ShowLogo = false;
            crystalReportsViewer1.ViewerCore.EnableDrillDown = false;
            crystalReportsViewer1.ViewerCore.ReportSource = report;
        }

       
    }


    public class MyControlEventArgs : EventArgs
    {
        public MyControlEventArgs()
        {
        }


    }
}
