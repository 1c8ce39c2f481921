// Stand-in for the Crystal Reports engine (CrystalDecisions.CrystalReports.Engine): not the real library.
// It cannot read the layout inside a .rpt file; it checks that the file is there, keeps the data sources
// bound to it and renders them plainly: one block per table with its column names and rows.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using CrystalDecisions.Shared;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;


namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument : Component
    {
        private const int LineWidth = 96;
        private const int PdfFontSize = 8;

        private string _fileName;
        private readonly Database _database = new Database();
        private readonly PrintOptions _printOptions = new PrintOptions();
        private readonly ExportOptions _exportOptions = new ExportOptions();

        public Database Database { get { return _database; } }
        public PrintOptions PrintOptions { get { return _printOptions; } }
        public ExportOptions ExportOptions { get { return _exportOptions; } }
        public bool IsLoaded { get; private set; }

        public void Load(string filename)
        {
            if (!File.Exists(filename))
                throw new FileNotFoundException("Load report failed: the report file does not exist.", filename);
            _fileName = filename;
            _database.Tables.Clear();
            IsLoaded = true;
        }

        /// <summary>Binds every table of the set to the report table of the same name.</summary>
        public void SetDataSource(DataSet dataSet)
        {
            foreach (DataTable dt in dataSet.Tables)
                _database.Tables[dt.TableName].SetDataSource(dt);
        }

        public void Close()
        {
            _database.Tables.Clear();
            IsLoaded = false;
        }

        public void Export()
        {
            DiskFileDestinationOptions dest = (DiskFileDestinationOptions)_exportOptions.DestinationOptions;
            ExportToDisk(_exportOptions.ExportFormatType, dest.DiskFileName);
        }

        /// <summary>PortableDocFormat is the only format: a PDF of the plain lines, Courier, Letter pages.</summary>
        public void ExportToDisk(ExportFormatType formatType, string fileName)
        {
            PdfDocumentBuilder builder = new PdfDocumentBuilder();
            PdfDocumentBuilder.AddedFont font = builder.AddStandard14Font(Standard14Font.Courier);
            const double top = 756, bottom = 36, left = 36, step = PdfFontSize + 2;
            PdfPageBuilder page = null;
            double y = bottom;
            foreach (string line in RenderLines())
            {
                if (page == null || y - step < bottom)
                {
                    page = builder.AddPage(PageSize.Letter);
                    y = top;
                }
                if (line.Length > 0)
                    page.AddText(line, PdfFontSize, new PdfPoint(left, y), font);
                y -= step;
            }
            if (page == null)
                builder.AddPage(PageSize.Letter);
            File.WriteAllBytes(fileName, builder.Build());
        }

        /// <summary>
        /// Prints the plain lines to PrintOptions.PrinterName (the default printer when empty). Page numbers
        /// start at 1; 0 and 0 print every page.
        /// </summary>
        public void PrintToPrinter(int nCopies, bool collated, int startPageN, int endPageN)
        {
            List<string> lines = RenderLines();
            using (PrintDocument doc = new PrintDocument())
            using (Font font = new Font(FontFamily.GenericMonospace, 8f))
            {
                doc.DocumentName = Path.GetFileNameWithoutExtension(_fileName ?? "Report");
                if (!string.IsNullOrEmpty(_printOptions.PrinterName))
                    doc.PrinterSettings.PrinterName = _printOptions.PrinterName;
                doc.PrinterSettings.Copies = (short)Math.Max(1, nCopies);
                doc.PrinterSettings.Collate = collated;
                int pageNo = 0, next = 0;
                doc.PrintPage += (s, e) =>
                {
                    float lineHeight = font.GetHeight(e.Graphics);
                    int perPage = Math.Max(1, (int)(e.MarginBounds.Height / lineHeight));
                    if (pageNo == 0 && startPageN > 1) { pageNo = startPageN - 1; next = pageNo * perPage; }
                    pageNo++;
                    float y = e.MarginBounds.Top;
                    for (int i = 0; i < perPage && next < lines.Count; i++, next++, y += lineHeight)
                        e.Graphics.DrawString(lines[next], font, Brushes.Black, e.MarginBounds.Left, y);
                    e.HasMorePages = next < lines.Count && (endPageN <= 0 || pageNo < endPageN);
                };
                doc.Print();
            }
        }

        /// <summary>The report rendered plainly: its name, then each bound table with column names and rows.</summary>
        public List<string> RenderLines()
        {
            List<string> lines = new List<string>();
            lines.Add(Path.GetFileNameWithoutExtension(_fileName ?? ""));
            foreach (Table table in _database.Tables)
            {
                lines.Add("");
                lines.Add("[" + table.Name + "]");
                if (table.Source == null) continue;
                AddWrapped(lines, string.Join(" | ", table.Source.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
                foreach (DataRow row in table.Source.Rows)
                {
                    if (row.RowState == DataRowState.Deleted) continue;
                    AddWrapped(lines, string.Join(" | ", row.ItemArray.Select(v => v == DBNull.Value ? "" : Convert.ToString(v))));
                }
            }
            return lines;
        }

        private static void AddWrapped(List<string> lines, string text)
        {
            text = text.Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
            for (int i = 0; i < text.Length || i == 0; i += LineWidth)
                lines.Add(text.Substring(i, Math.Min(LineWidth, text.Length - i)));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }
    }

    public class Database
    {
        private readonly Tables _tables = new Tables();
        public Tables Tables { get { return _tables; } }
    }

    /// <summary>
    /// The tables of the report. The stand-in cannot read the table names out of the .rpt file, so a name
    /// asked for becomes a table of the report.
    /// </summary>
    public class Tables : IEnumerable<Table>
    {
        private readonly List<Table> _list = new List<Table>();

        public Table this[string tableName]
        {
            get
            {
                Table t = _list.FirstOrDefault(x => string.Equals(x.Name, tableName, StringComparison.OrdinalIgnoreCase));
                if (t == null) { t = new Table(tableName); _list.Add(t); }
                return t;
            }
        }

        internal void Clear() { _list.Clear(); }
        public IEnumerator<Table> GetEnumerator() { return _list.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class Table
    {
        internal Table(string name) { Name = name; }
        public string Name { get; private set; }
        internal DataTable Source { get; private set; }
        public void SetDataSource(DataTable dataTable) { Source = dataTable; }
    }

    public class PrintOptions
    {
        public string PrinterName { get; set; }
    }

    /// <summary>A report compiled into the program; its layout comes from the embedded resource it names.</summary>
    public class ReportClass : ReportDocument
    {
        private readonly ReportDefinition _definition = new ReportDefinition();
        public virtual string ResourceName { get; set; }
        public virtual bool NewGenerator { get; set; }
        public virtual string FullResourceName { get; set; }
        public ReportDefinition ReportDefinition { get { return _definition; } }
    }

    public class ReportDefinition
    {
        private readonly Sections _sections = new Sections();
        public Sections Sections { get { return _sections; } }
    }

    /// <summary>Sections in layout order; the stand-in has no layout, so a section exists once it is asked for.</summary>
    public class Sections
    {
        private readonly List<Section> _list = new List<Section>();
        public Section this[int index]
        {
            get
            {
                while (_list.Count <= index) _list.Add(new Section());
                return _list[index];
            }
        }
    }

    public class Section
    {
    }
}
