// Stand-in for O2S PDFRender4NET (PDF file rendering and printing): not the real library. The file's pages are read
// by PdfPig and printed plainly (their words at their places, scaled to the printable area) through
// System.Drawing.Printing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using O2S.Components.PDFRender4NET.Printing;

namespace O2S.Components.PDFRender4NET
{
    public sealed class PDFFile : IDisposable
    {
        private List<PageText> pages;

        public static PDFFile Open(string fileName)
        {
            return new PDFFile { pages = PageText.Read(fileName) };
        }

        public string SerialNumber { get; set; }

        /// <summary>Prints every page on the printer of the settings, each scaled to fit the printable area.</summary>
        public void Print(PDFPrintSettings settings)
        {
            int next = 0;
            using (var doc = new PrintDocument())
            {
                doc.PrinterSettings = settings.PrinterSettings;
                doc.PrintPage += (sender, e) =>
                {
                    PageText page = pages[next++];
                    RectangleF area = e.PageSettings.PrintableArea;
                    float scale = Math.Min(area.Width / page.Width, area.Height / page.Height);
                    page.Draw(e.Graphics, new PointF(area.X, area.Y), scale);
                    e.HasMorePages = next < pages.Count;
                };
                if (pages.Count > 0) doc.Print();
            }
        }

        public void Dispose()
        {
            pages = null;
        }
    }
}

namespace O2S.Components.PDFRender4NET.Printing
{
    public enum PageScaling { FitToPrintableArea }

    public sealed class PDFPrintSettings
    {
        public PDFPrintSettings(PrinterSettings printerSettings)
        {
            PrinterSettings = printerSettings;
        }

        public PrinterSettings PrinterSettings { get; private set; }
        public int BitmapPrintResolution { get; set; }
        public PageScaling PageScaling { get; set; }
    }
}
