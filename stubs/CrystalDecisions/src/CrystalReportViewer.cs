// Stand-in for the Crystal Reports WinForms viewer (CrystalDecisions.Windows.Forms): not the real library.
// It shows the report as plain text on one tab of its page view.
using System;
using System.Drawing;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.Windows.Forms
{
    public enum ToolPanelViewType
    {
        None
    }

    public class CrystalReportViewer : UserControl
    {
        private readonly PageView _pageView = new PageView();
        private object _reportSource;

        public CrystalReportViewer()
        {
            _pageView.Dock = DockStyle.Fill;
            Controls.Add(_pageView);
        }

        public int ActiveViewIndex { get; set; }
        public string SelectionFormula { get; set; }
        public string ViewTimeSelectionFormula { get; set; }
        public ToolPanelViewType ToolPanelView { get; set; }
        public bool ShowGroupTreeButton { get; set; }

        public object ReportSource
        {
            get { return _reportSource; }
            set
            {
                _reportSource = value;
                ReportDocument doc = value as ReportDocument;
                _pageView.ShowText(doc == null ? "" : string.Join(Environment.NewLine, doc.RenderLines()));
            }
        }
    }

    /// <summary>The page area of the viewer: a tab control whose one page holds the report text.</summary>
    public class PageView : Control
    {
        private readonly TextBox _text = new TextBox();

        public PageView()
        {
            TabControl tabs = new TabControl();
            tabs.Dock = DockStyle.Fill;
            TabPage page = new TabPage("Main Report");
            _text.Multiline = true;
            _text.ReadOnly = true;
            _text.ScrollBars = ScrollBars.Both;
            _text.WordWrap = false;
            _text.Font = new Font(FontFamily.GenericMonospace, 9f);
            _text.Dock = DockStyle.Fill;
            page.Controls.Add(_text);
            tabs.TabPages.Add(page);
            Controls.Add(tabs);
        }

        internal void ShowText(string text) { _text.Text = text; }
    }
}
