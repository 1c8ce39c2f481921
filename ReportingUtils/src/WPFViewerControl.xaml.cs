/*
 * Binds data to a Crystal ReportDocument and shows it in the WPF viewer. The hosting form sets the
 * file path, tables or DataSet through properties and then calls a run method. RunReport uses the
 * document supplied through Doc and binds individual tables, while RunReportDS creates its own
 * document and binds a whole DataSet. Both methods apply the same viewer settings.
 */
using System;
using System.Data;
using CrystalDecisions.CrystalReports.Engine;

namespace ReportingUtils
{
    /// <summary>
    /// Interaction logic for WPFViewerControl.xaml
    /// </summary>
    public partial class WPFViewerControl
    {

        public DataTable dtSource;
        public DataTable dtHdr;
        public DataSet dsSource;
        public string RptFile;
        ReportDocument report;

        void Init(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Read only by RunReportDS.
        /// </summary>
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

        /// <summary>
        /// ReportFile and RptFile read and write the same field.
        /// </summary>
        public string ReportFile
        {
            get { return RptFile; }
            set { RptFile = value; }
        }

        /// <summary>
        /// Has to be set before RunReport, which loads into this document instead of creating one.
        /// </summary>
        public ReportDocument Doc
        {
            get { return report; }
            set { report = value; }
        }

        /// <summary>
        /// Loads RptFile into the existing document, binds dtSource to the report table named "1"
        /// and, when dtHdr is present, binds it to the table matching its TableName. Reloading the
        /// same document lets a caller switch files. It then hides the side-panel toggle button,
        /// selects the group tree panel, turns off drill-down and the logo, and limits export
        /// formats to the given mask before assigning the report as the viewer's source.
        /// </summary>
        public void RunReport()
        {
            report.Load(RptFile);

            this.report.Database.Tables["1"].SetDataSource(dtSource);
            if (dtHdr != null)
                this.report.Database.Tables[dtHdr.TableName].SetDataSource(dtHdr);

            this.crystalReportsViewer1.ShowToggleSidePanelButton = false;
            this.crystalReportsViewer1.ToggleSidePanel = SAPBusinessObjects.WPF.Viewer.Constants.SidePanelKind.GroupTree;
            this.crystalReportsViewer1.ViewerCore.AllowedExportFormats = 1775;
            this.crystalReportsViewer1.ShowLogo = false;
            this.crystalReportsViewer1.ViewerCore.EnableDrillDown = false;
            this.crystalReportsViewer1.ViewerCore.ReportSource = this.report;
        }

        /// <summary>
        /// Binds the DataSet at document level and leaves table matching to SetDataSource. It
        /// replaces any document previously set through Doc.
        /// </summary>
        public void RunReportDS()
        {
            report = new ReportDocument();
            report.Load(RptFile);
            report.SetDataSource(dsSource);

            this.crystalReportsViewer1.ShowToggleSidePanelButton = false;
            this.crystalReportsViewer1.ToggleSidePanel = SAPBusinessObjects.WPF.Viewer.Constants.SidePanelKind.GroupTree;
            this.crystalReportsViewer1.ViewerCore.AllowedExportFormats = 1775;
            this.crystalReportsViewer1.ShowLogo = false;
            this.crystalReportsViewer1.ViewerCore.EnableDrillDown = false;
            this.crystalReportsViewer1.ViewerCore.ReportSource = this.report;

        }

    }

    public class MyControlEventArgs : EventArgs
    {

        public MyControlEventArgs()
        {

        }

    }

}
