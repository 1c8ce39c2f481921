// Stand-in for the SAP Crystal Reports WPF viewer: not the real library. It shows the report as plain text.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using CrystalDecisions.CrystalReports.Engine;

namespace SAPBusinessObjects.WPF.Viewer
{
    public static class Constants
    {
        public enum SidePanelKind
        {
            None,
            GroupTree
        }
    }

    public class CrystalReportsViewer : ContentControl
    {
        private readonly TextBox _text = new TextBox();

        public CrystalReportsViewer()
        {
            _text.IsReadOnly = true;
            _text.FontFamily = new FontFamily("Courier New");
            _text.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            _text.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            Content = _text;
            ViewerCore = new ViewerCore(this);
        }

        /// <summary>
        /// This stub only stores these settings and never reads them, while the real viewer uses
        /// them to show or hide its side-panel toggle button, side panel and logo.
        /// </summary>
        public bool ShowToggleSidePanelButton { get; set; }
        public Constants.SidePanelKind ToggleSidePanel { get; set; }
        public bool ShowLogo { get; set; }
        public ViewerCore ViewerCore { get; private set; }

        internal void ShowReport(object source)
        {
            ReportDocument doc = source as ReportDocument;
            _text.Text = doc == null ? "" : string.Join(Environment.NewLine, doc.RenderLines());
        }
    }

    public class ViewerCore
    {
        private readonly CrystalReportsViewer _owner;
        private object _reportSource;

        internal ViewerCore(CrystalReportsViewer owner) { _owner = owner; }

        public int AllowedExportFormats { get; set; }
        public bool EnableDrillDown { get; set; }

        public object ReportSource
        {
            get { return _reportSource; }
            set { _reportSource = value; _owner.ShowReport(value); }
        }
    }
}
