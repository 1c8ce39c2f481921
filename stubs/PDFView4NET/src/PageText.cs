// Stand-in for O2S PDFView4NET / PDFRender4NET: not the real library. The words of a PDF's pages, read by PdfPig.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;

namespace O2S.Components
{
    /// <summary>One page: its size and its words with their boxes, in points from the top left corner.</summary>
    internal sealed class PageText
    {
        public float Width, Height;
        public readonly List<string> Words = new List<string>();
        public readonly List<RectangleF> Boxes = new List<RectangleF>();

        public static List<PageText> Read(string path)
        {
            var pages = new List<PageText>();
            using (PdfDocument doc = PdfDocument.Open(path))
            {
                foreach (Page page in doc.GetPages())
                {
                    var p = new PageText { Width = (float)page.Width, Height = (float)page.Height };
                    foreach (Word w in page.GetWords())
                    {
                        p.Words.Add(w.Text);
                        p.Boxes.Add(new RectangleF((float)w.BoundingBox.Left, (float)(page.Height - w.BoundingBox.Top),
                            (float)w.BoundingBox.Width, (float)w.BoundingBox.Height));
                    }
                    pages.Add(p);
                }
            }
            return pages;
        }

        /// <summary>Each place the text occurs in the page's words (joined by spaces), case ignored: the boxes of the words it covers.</summary>
        public List<RectangleF[]> Find(string text)
        {
            var hits = new List<RectangleF[]>();
            var all = new StringBuilder();
            var owner = new List<int>();
            for (int i = 0; i < Words.Count; i++)
            {
                if (i > 0) { all.Append(' '); owner.Add(-1); }
                all.Append(Words[i]);
                owner.AddRange(Enumerable.Repeat(i, Words[i].Length));
            }
            string s = all.ToString();
            int at = 0;
            while (!string.IsNullOrEmpty(text) && (at = s.IndexOf(text, at, StringComparison.OrdinalIgnoreCase)) >= 0)
            {
                hits.Add(owner.Skip(at).Take(text.Length).Where(o => o >= 0).Distinct().Select(o => Boxes[o]).ToArray());
                at += text.Length;
            }
            return hits;
        }

        /// <summary>Draws the page as a white sheet with its words, at origin and scale (graphics units per point).</summary>
        public void Draw(Graphics g, PointF origin, float scale)
        {
            g.FillRectangle(Brushes.White, origin.X, origin.Y, Width * scale, Height * scale);
            g.DrawRectangle(Pens.Gray, origin.X, origin.Y, Width * scale, Height * scale);
            for (int i = 0; i < Words.Count; i++)
            {
                RectangleF r = Boxes[i];
                using (var font = new Font(FontFamily.GenericSansSerif, Math.Max(r.Height * scale, 1f), GraphicsUnit.World))
                {
                    g.DrawString(Words[i], font, Brushes.Black, origin.X + r.X * scale, origin.Y + r.Y * scale);
                }
            }
        }
    }
}
