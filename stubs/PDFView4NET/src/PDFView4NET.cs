// Stand-in for O2S PDFView4NET (PDF document and viewer control): not the real library. The document's pages are
// read by PdfPig; the view shows the current page plainly (its words drawn at their places) at the zoom asked for,
// and highlights search hits.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using O2S.Components.PDFView4NET.Text;

namespace O2S.Components.PDFView4NET
{
    /// <summary>
    /// Keeps one view's page, zoom and search state over a document whose pages are lists of words
    /// and boxes. Setting FilePath or calling Close replaces Content and raises Changed, which
    /// makes an attached PDFPageView drop its hits and go back to page 0. PDFPageCollection and
    /// PDFPage wrap entries of that same Content list and hold no pages of their own. Each of these
    /// enums has a single member, and PageMode, PageLayout, Metadata, SerialNumber,
    /// PageDisplayLayout and WorkMode are only stored, with no effect on what is read or drawn.
    /// </summary>
    public enum PDFPageMode { Unspecified }
    public enum PDFPageLayout { Unspecified }
    public enum PDFZoomMode { FitWidth, FitBoth }
    public enum PDFPageDisplayLayout { OneColumn }
    public enum UserInteractiveWorkMode { Select }
    public enum PDFHighlightSearchResultsMode { HighlightAllPages }

    public class PDFDocument : Component
    {
        private string filePath;
        internal List<PageText> Content = new List<PageText>();
        internal event EventHandler Changed;

        public PDFDocument()
        {
            Pages = new PDFPageCollection(this);
        }

        public PDFDocument(IContainer container) : this()
        {
            container.Add(this);
        }

        /// <summary>Setting it reads the file's pages; a file that cannot be read throws and leaves the document as it was.</summary>
        public string FilePath
        {
            get { return filePath; }
            set
            {
                Content = PageText.Read(value);
                filePath = value;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public int PageCount { get { return Content.Count; } }
        public PDFPageCollection Pages { get; private set; }
        public PDFPageMode PageMode { get; set; }
        public PDFPageLayout PageLayout { get; set; }
        public object Metadata { get; set; }
        public string SerialNumber { get; set; }

        public void Close()
        {
            Content = new List<PageText>();
            filePath = null;
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public sealed class PDFPageCollection
    {
        private readonly PDFDocument document;
        internal PDFPageCollection(PDFDocument document) { this.document = document; }
        public int Count { get { return document.Content.Count; } }
        public PDFPage this[int index] { get { return new PDFPage(document.Content[index]); } }
    }

    public sealed class PDFPage
    {
        private readonly PageText text;
        internal PDFPage(PageText text) { this.text = text; }

        public PDFSearchTextResultCollection SearchText(string text)
        {
            return new PDFSearchTextResultCollection(this.text.Find(text));
        }
    }

    /// <summary>Shows one page of its document. PageNumber counts from 0; Zoom is in percent (100 = 96 pixels per inch).</summary>
    public class PDFPageView : Panel
    {
        private const int Gap = 8;
        private PDFDocument document;
        private int pageNumber;
        private float zoom = 100f;
        private bool fit;
        private PDFZoomMode zoomMode;
        private readonly List<KeyValuePair<int, RectangleF[]>> hits = new List<KeyValuePair<int, RectangleF[]>>();
        private int currentHit = -1;

        public PDFPageView()
        {
            DoubleBuffered = true;
            BackColor = SystemColors.ControlDark;
        }

        public event EventHandler<EventArgs> PageNumberChanged;

        public PDFDocument Document
        {
            get { return document; }
            set
            {
                if (document != null) document.Changed -= DocumentChanged;
                document = value;
                if (document != null) document.Changed += DocumentChanged;
                DocumentChanged(this, EventArgs.Empty);
            }
        }

        public int PageNumber
        {
            get { return pageNumber; }
            set
            {
                int count = document == null ? 0 : document.PageCount;
                int n = Math.Max(0, Math.Min(value, count - 1));
                if (n == pageNumber) return;
                pageNumber = n;
                AutoScrollPosition = Point.Empty;
                Relayout();
                PageNumberChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public float Zoom
        {
            get { return fit ? FitZoom() : zoom; }
            set
            {
                zoom = value;
                fit = false;
                Relayout();
            }
        }

        public PDFZoomMode ZoomMode
        {
            get { return zoomMode; }
            set
            {
                zoomMode = value;
                fit = true;
                Relayout();
            }
        }

        public int MouseWheelScrollDelta { get; set; }
        public PDFPageDisplayLayout PageDisplayLayout { get; set; }
        public UserInteractiveWorkMode WorkMode { get; set; }

        public Point ScrollPosition
        {
            get { return new Point(-AutoScrollPosition.X, -AutoScrollPosition.Y); }
            set { AutoScrollPosition = value; }
        }

        /// <summary>Finds the text on every page, highlights the hits and goes to the first hit from the current page on.</summary>
        public void SearchText(string text, PDFHighlightSearchResultsMode mode)
        {
            ClearSearch();
            if (document == null) return;
            for (int p = 0; p < document.PageCount; p++)
                foreach (RectangleF[] hit in document.Content[p].Find(text)) hits.Add(new KeyValuePair<int, RectangleF[]>(p, hit));
            if (hits.Count == 0) return;
            currentHit = Math.Max(0, hits.FindIndex(h => h.Key >= pageNumber));
            PageNumber = hits[currentHit].Key;
            Invalidate();
        }

        /// <summary>Goes to the next hit of the last search, from the last one back to the first.</summary>
        public void HighlightNextSearchResult()
        {
            if (hits.Count == 0) return;
            currentHit = (currentHit + 1) % hits.Count;
            PageNumber = hits[currentHit].Key;
            Invalidate();
        }

        public void ClearSearch()
        {
            hits.Clear();
            currentHit = -1;
            Invalidate();
        }

        private PageText Page
        {
            get { return document != null && pageNumber < document.PageCount ? document.Content[pageNumber] : null; }
        }

        private float Scale { get { return Zoom / 100f * 96f / 72f; } }

        private float FitZoom()
        {
            PageText page = Page;
            if (page == null) return zoom;
            float byWidth = (ClientSize.Width - 2 * Gap) / (page.Width * 96f / 72f) * 100f;
            float byHeight = (ClientSize.Height - 2 * Gap) / (page.Height * 96f / 72f) * 100f;
            return Math.Max(1f, zoomMode == PDFZoomMode.FitBoth ? Math.Min(byWidth, byHeight) : byWidth);
        }

        private void DocumentChanged(object sender, EventArgs e)
        {
            hits.Clear();
            currentHit = -1;
            PageNumber = 0;
            Relayout();
        }

        private void Relayout()
        {
            PageText page = Page;
            AutoScrollMinSize = page == null || fit ? Size.Empty
                : new Size((int)(page.Width * Scale) + 2 * Gap, (int)(page.Height * Scale) + 2 * Gap);
            Invalidate();
        }

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            Invalidate();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            int delta = MouseWheelScrollDelta > 0 ? MouseWheelScrollDelta : 120;
            AutoScrollPosition = new Point(-AutoScrollPosition.X, -AutoScrollPosition.Y - Math.Sign(e.Delta) * delta);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            PageText page = Page;
            if (page == null) return;
            float scale = Scale;
            float x = Math.Max(Gap, (ClientSize.Width - page.Width * scale) / 2) + AutoScrollPosition.X;
            float y = Gap + AutoScrollPosition.Y;
            page.Draw(e.Graphics, new PointF(x, y), scale);
            using (var all = new SolidBrush(Color.FromArgb(90, Color.Yellow)))
            using (var current = new SolidBrush(Color.FromArgb(110, Color.OrangeRed)))
            {
                for (int i = 0; i < hits.Count; i++)
                {
                    if (hits[i].Key != pageNumber) continue;
                    foreach (RectangleF r in hits[i].Value)
                        e.Graphics.FillRectangle(i == currentHit ? current : all, x + r.X * scale, y + r.Y * scale, r.Width * scale, r.Height * scale);
                }
            }
        }
    }
}

namespace O2S.Components.PDFView4NET.Text
{
    /// <summary>The places on one page where a text was found.</summary>
    public sealed class PDFSearchTextResultCollection
    {
        private readonly List<RectangleF[]> hits;
        internal PDFSearchTextResultCollection(List<RectangleF[]> hits) { this.hits = hits; }
        public int Count { get { return hits.Count; } }
    }
}
