// Stand-in for FarPoint Spread for WinForms: not the real library. A sheet: cells with value,
// cell type and looks, rows, columns, headers, spans, selection, sorting and binding to a
// DataTable or DataView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Win.Spread
{
    internal class CellData
    {
        public object Value;
        public StyleInfo Style;
        public string StyleName;
        public object Tag;
        public string Note;
        public bool CanFocus = true;
    }

    internal class LineData
    {
        public float Size = -1;
        public bool Visible = true;
        public bool Resizable = true;
        public StyleInfo Style;
        public string StyleName;
        public object Tag;
        public string Label;
        public SortIndicator SortIndicator;
        public bool AllowAutoSort;
        public string DataField;
    }

    /// <summary>
    /// Storage of one grid area (the sheet's data area or a header): cells, row and column
    /// data, spans, and the default style of the area.
    /// </summary>
    internal class Area
    {
        internal readonly Dictionary<long, CellData> Cells = new Dictionary<long, CellData>();
        internal readonly Dictionary<int, LineData> RowLines = new Dictionary<int, LineData>();
        internal readonly Dictionary<int, LineData> ColLines = new Dictionary<int, LineData>();
        internal readonly LineData DefaultRow = new LineData { Size = 20 };
        internal readonly LineData DefaultCol = new LineData { Size = 60 };
        internal readonly List<CellRange> Spans = new List<CellRange>();
        internal StyleInfo DefaultStyle = new StyleInfo();
        internal int RowCount, ColCount;

        internal static long Key(int r, int c) { return ((long)r << 32) | (uint)c; }

        internal CellData Cell(int r, int c, bool create)
        {
            CellData d;
            if (Cells.TryGetValue(Key(r, c), out d) || !create) return d;
            d = new CellData();
            Cells[Key(r, c)] = d;
            return d;
        }

        internal LineData Line(Dictionary<int, LineData> lines, int i, bool create)
        {
            LineData d;
            if (lines.TryGetValue(i, out d) || !create) return d;
            d = new LineData();
            lines[i] = d;
            return d;
        }

        internal float RowHeight(int r)
        {
            LineData d = Line(RowLines, r, false);
            if (d != null && !d.Visible) return 0;
            return d != null && d.Size >= 0 ? d.Size : DefaultRow.Size;
        }

        internal float ColWidth(int c)
        {
            LineData d = Line(ColLines, c, false);
            if (d != null && !d.Visible) return 0;
            return d != null && d.Size >= 0 ? d.Size : DefaultCol.Size;
        }

        /// <summary>Moves everything at or after index by delta rows (or columns).</summary>
        internal void Shift(bool rows, int index, int delta)
        {
            var cells = new List<KeyValuePair<long, CellData>>(Cells);
            Cells.Clear();
            foreach (var kv in cells)
            {
                int r = (int)(kv.Key >> 32), c = (int)(kv.Key & 0xffffffff);
                int i = rows ? r : c;
                if (delta < 0 && i >= index && i < index - delta) continue;
                if (i >= index) i += delta;
                Cells[rows ? Key(i, c) : Key(r, i)] = kv.Value;
            }
            Dictionary<int, LineData> lines = rows ? RowLines : ColLines;
            var old = new List<KeyValuePair<int, LineData>>(lines);
            lines.Clear();
            foreach (var kv in old)
            {
                int i = kv.Key;
                if (delta < 0 && i >= index && i < index - delta) continue;
                lines[i >= index ? i + delta : i] = kv.Value;
            }
            for (int s = Spans.Count - 1; s >= 0; s--)
            {
                CellRange sp = Spans[s];
                int i = rows ? sp.Row : sp.Column;
                if (delta < 0 && i >= index && i < index - delta) { Spans.RemoveAt(s); continue; }
                if (i >= index)
                    Spans[s] = rows ? new CellRange(i + delta, sp.Column, sp.RowCount, sp.ColumnCount) : new CellRange(sp.Row, i + delta, sp.RowCount, sp.ColumnCount);
            }
        }

        /// <summary>Puts the rows in a new order: row newOrder[i] becomes row i.</summary>
        internal void Reorder(int[] newOrder)
        {
            var pos = new Dictionary<int, int>();
            for (int i = 0; i < newOrder.Length; i++) pos[newOrder[i]] = i;
            var cells = new List<KeyValuePair<long, CellData>>(Cells);
            Cells.Clear();
            foreach (var kv in cells)
            {
                int r = (int)(kv.Key >> 32), c = (int)(kv.Key & 0xffffffff);
                int n;
                Cells[Key(pos.TryGetValue(r, out n) ? n : r, c)] = kv.Value;
            }
            var old = new List<KeyValuePair<int, LineData>>(RowLines);
            RowLines.Clear();
            foreach (var kv in old)
            {
                int n;
                RowLines[pos.TryGetValue(kv.Key, out n) ? n : kv.Key] = kv.Value;
            }
        }

        internal CellRange SpanAt(int r, int c)
        {
            foreach (CellRange s in Spans)
                if (r >= s.Row && r < s.Row + s.RowCount && c >= s.Column && c < s.Column + s.ColumnCount) return s;
            return null;
        }

        internal void AddSpan(int r, int c, int rc, int cc)
        {
            Spans.RemoveAll(s => s.Row == r && s.Column == c);
            if (rc > 1 || cc > 1) Spans.Add(new CellRange(r, c, rc, cc));
        }
    }

    /// <summary>One cell, or a block of cells when made with four indexes (setting a property sets it on all).</summary>
    public class Cell
    {
        internal readonly SheetView Sheet;
        internal readonly SheetView.Part Part;
        private readonly int _r, _c, _r2, _c2;

        internal Cell(SheetView sheet, SheetView.Part part, int r, int c, int r2, int c2)
        {
            Sheet = sheet; Part = part; _r = r; _c = c; _r2 = Math.Max(r, r2); _c2 = Math.Max(c, c2);
        }

        public int Row { get { return _r; } }
        public int Column { get { return _c; } }

        private Area A { get { return Sheet.AreaOf(Part); } }

        private void Each(Action<CellData> set)
        {
            for (int r = _r; r <= _r2; r++)
                for (int c = _c; c <= _c2; c++)
                    set(A.Cell(r, c, true));
            Sheet.Changed();
        }

        private void EachStyle(Action<StyleInfo> set)
        {
            Each(d => { if (d.Style == null) d.Style = new StyleInfo(); set(d.Style); });
        }

        private StyleInfo Own { get { CellData d = A.Cell(_r, _c, false); return d == null ? null : d.Style; } }

        public object Value
        {
            get { return Sheet.GetValue(Part, _r, _c); }
            set
            {
                for (int r = _r; r <= _r2; r++)
                    for (int c = _c; c <= _c2; c++)
                        Sheet.SetValue(Part, r, c, value);
            }
        }

        /// <summary>The value as the cell type formats it; setting parses the text through the cell type.</summary>
        public string Text
        {
            get { return Sheet.GetText(Part, _r, _c); }
            set
            {
                for (int r = _r; r <= _r2; r++)
                    for (int c = _c; c <= _c2; c++)
                        Sheet.SetText(Part, r, c, value);
            }
        }

        public ICellType CellType
        {
            get { return Sheet.EffectiveCellType(Part, _r, _c); }
            set { EachStyle(s => s.cellType = value); }
        }

        public bool Locked
        {
            get { return Sheet.Resolve(Part, _r, _c, s => s.locked) ?? false; }
            set { EachStyle(s => s.locked = value); }
        }

        public Color BackColor
        {
            get { return Sheet.Resolve(Part, _r, _c, s => s.back) ?? Color.Empty; }
            set { EachStyle(s => s.back = value); }
        }

        public Color ForeColor
        {
            get { return Sheet.Resolve(Part, _r, _c, s => s.fore) ?? Color.Empty; }
            set { EachStyle(s => s.fore = value); }
        }

        public Font Font
        {
            get { return Sheet.ResolveRef(Part, _r, _c, s => s.font); }
            set { EachStyle(s => s.font = value); }
        }

        public CellHorizontalAlignment HorizontalAlignment
        {
            get { return Sheet.Resolve(Part, _r, _c, s => s.hAlign) ?? CellHorizontalAlignment.General; }
            set { EachStyle(s => s.hAlign = value); }
        }

        public CellVerticalAlignment VerticalAlignment
        {
            get { return Sheet.Resolve(Part, _r, _c, s => s.vAlign) ?? CellVerticalAlignment.General; }
            set { EachStyle(s => s.vAlign = value); }
        }

        public IRenderer Renderer
        {
            get { return Sheet.ResolveRef(Part, _r, _c, s => s.renderer); }
            set { EachStyle(s => s.renderer = value); }
        }

        public Border Border
        {
            get { return Sheet.ResolveRef(Part, _r, _c, s => s.border); }
            set { EachStyle(s => s.border = value); }
        }

        public string StyleName
        {
            get { CellData d = A.Cell(_r, _c, false); return d == null ? null : d.StyleName; }
            set { Each(d => d.StyleName = value); }
        }

        public object Tag
        {
            get { CellData d = A.Cell(_r, _c, false); return d == null ? null : d.Tag; }
            set { Each(d => d.Tag = value); }
        }

        public string Note
        {
            get { CellData d = A.Cell(_r, _c, false); return d == null ? null : d.Note; }
            set { Each(d => d.Note = value); }
        }

        /// <summary>False keeps the cell from taking the focus or being edited.</summary>
        public bool CanFocus
        {
            get { CellData d = A.Cell(_r, _c, false); return d == null || d.CanFocus; }
            set { Each(d => d.CanFocus = value); }
        }

        public int RowSpan
        {
            get { CellRange s = A.SpanAt(_r, _c); return s == null ? 1 : s.RowCount; }
            set { A.AddSpan(_r, _c, Math.Max(1, value), ColumnSpan); Sheet.Changed(); }
        }

        public int ColumnSpan
        {
            get { CellRange s = A.SpanAt(_r, _c); return s == null ? 1 : s.ColumnCount; }
            set { A.AddSpan(_r, _c, RowSpan, Math.Max(1, value)); Sheet.Changed(); }
        }
    }

    public class Cells
    {
        private readonly SheetView _sheet;
        private readonly SheetView.Part _part;
        internal Cells(SheetView sheet, SheetView.Part part) { _sheet = sheet; _part = part; }

        public Cell this[int row, int column] { get { return Get(row, column); } }
        public Cell this[int row, int column, int row2, int column2] { get { return Get(row, column, row2, column2); } }
        public Cell Get(int row, int column) { return new Cell(_sheet, _part, row, column, row, column); }
        public Cell Get(int row, int column, int row2, int column2) { return new Cell(_sheet, _part, row, column, row2, column2); }
    }

    /// <summary>
    /// Base of Row and Column: size, visibility, looks and cell type of a whole line (or of a
    /// run of lines, when made with two indexes: setting a property sets it on all).
    /// </summary>
    public abstract class Line
    {
        internal readonly SheetView Sheet;
        internal readonly SheetView.Part Part;
        internal readonly int Idx, Idx2;
        internal readonly bool IsRow;

        internal Line(SheetView sheet, SheetView.Part part, int index, int index2, bool isRow)
        {
            Sheet = sheet; Part = part; Idx = index; Idx2 = Math.Max(index, index2); IsRow = isRow;
        }

        private LineData Data(int i, bool create)
        {
            Area a = Sheet.LineArea(Part, IsRow);
            if (i < 0) return IsRow ? a.DefaultRow : a.DefaultCol;
            return a.Line(IsRow ? a.RowLines : a.ColLines, i, create);
        }

        internal LineData Data(bool create) { return Data(Idx, create); }

        internal void Each(Action<LineData> set)
        {
            for (int i = Idx; i <= Idx2; i++) set(Data(i, true));
            Sheet.Changed();
        }

        internal StyleInfo Style(bool create)
        {
            LineData d = Data(create);
            if (d == null) return null;
            if (d.Style == null && create) d.Style = new StyleInfo();
            return d.Style;
        }

        private void Set(Action<StyleInfo> set)
        {
            Each(d => { if (d.Style == null) d.Style = new StyleInfo(); set(d.Style); });
        }

        public int Index { get { return Idx; } }

        public bool Visible
        {
            get { LineData d = Data(false); return d == null || d.Visible; }
            set { Each(d => d.Visible = value); }
        }

        public bool Resizable
        {
            get { LineData d = Data(false); return d == null || d.Resizable; }
            set { Each(d => d.Resizable = value); }
        }

        public ICellType CellType
        {
            get { StyleInfo s = Style(false); return s == null ? null : s.cellType; }
            set { Set(s => s.cellType = value); }
        }

        public bool Locked
        {
            get { StyleInfo s = Style(false); return s != null && s.locked == true; }
            set { Set(s => s.locked = value); }
        }

        public Color BackColor
        {
            get { StyleInfo s = Style(false); return s == null ? Color.Empty : s.BackColor; }
            set { Set(s => s.back = value); }
        }

        public Color ForeColor
        {
            get { StyleInfo s = Style(false); return s == null ? Color.Empty : s.ForeColor; }
            set { Set(s => s.fore = value); }
        }

        public Font Font
        {
            get { StyleInfo s = Style(false); return s == null ? null : s.font; }
            set { Set(s => s.font = value); }
        }

        public CellHorizontalAlignment HorizontalAlignment
        {
            get { StyleInfo s = Style(false); return s == null ? CellHorizontalAlignment.General : s.HorizontalAlignment; }
            set { Set(s => s.hAlign = value); }
        }

        public CellVerticalAlignment VerticalAlignment
        {
            get { StyleInfo s = Style(false); return s == null ? CellVerticalAlignment.General : s.VerticalAlignment; }
            set { Set(s => s.vAlign = value); }
        }

        public string StyleName
        {
            get { LineData d = Data(false); return d == null ? null : d.StyleName; }
            set { Each(d => d.StyleName = value); }
        }

        public object Tag
        {
            get { LineData d = Data(false); return d == null ? null : d.Tag; }
            set { Each(d => d.Tag = value); }
        }

        public VisualStyles VisualStyles { get; set; }
    }

    public class Row : Line
    {
        internal Row(SheetView sheet, SheetView.Part part, int index, int index2) : base(sheet, part, index, index2, true) { }

        public float Height
        {
            get { LineData d = Data(false); return d != null && d.Size >= 0 ? d.Size : Sheet.LineArea(Part, true).DefaultRow.Size; }
            set { Each(d => d.Size = value); }
        }

        public string Label
        {
            get { LineData d = Data(false); return d == null ? null : d.Label; }
            set { Each(d => d.Label = value); }
        }

        /// <summary>Height the tallest cell of the row needs for its text.</summary>
        public float GetPreferredHeight()
        {
            return Sheet.PreferredHeight(Part, Idx);
        }

        public void Remove() { Sheet.Rows.Remove(Idx, Idx2 - Idx + 1); }
    }

    public class Column : Line
    {
        internal Column(SheetView sheet, SheetView.Part part, int index, int index2) : base(sheet, part, index, index2, false) { }

        public float Width
        {
            get { LineData d = Data(false); return d != null && d.Size >= 0 ? d.Size : Sheet.LineArea(Part, false).DefaultCol.Size; }
            set { Each(d => d.Size = value); }
        }

        /// <summary>The column's text in the column header.</summary>
        public string Label
        {
            get { return Sheet.ColumnLabel(Idx); }
            set { for (int i = Idx; i <= Idx2; i++) Sheet.SetColumnLabel(i, value); }
        }

        public SortIndicator SortIndicator
        {
            get { LineData d = Data(false); return d == null ? SortIndicator.None : d.SortIndicator; }
            set { Each(d => d.SortIndicator = value); }
        }

        public bool AllowAutoSort
        {
            get { LineData d = Data(false); return d != null && d.AllowAutoSort; }
            set { Each(d => d.AllowAutoSort = value); }
        }

        public string DataField
        {
            get { LineData d = Data(false); return d == null ? null : d.DataField; }
            set { Each(d => d.DataField = value); }
        }

        public float GetPreferredWidth() { return Sheet.PreferredWidth(Idx); }

        public void Remove() { Sheet.Columns.Remove(Idx, Idx2 - Idx + 1); }
    }

    public class Rows : ICollection
    {
        private readonly SheetView _sheet;
        private readonly SheetView.Part _part;
        internal Rows(SheetView sheet, SheetView.Part part) { _sheet = sheet; _part = part; }

        public Row this[int index] { get { return Get(index); } }
        public Row this[int index, int index2] { get { return new Row(_sheet, _part, index, index2); } }
        public Row Get(int index) { return new Row(_sheet, _part, index, index); }
        public Row Get(int index, int index2) { return new Row(_sheet, _part, index, index2); }
        public Row Default { get { return new Row(_sheet, _part, -1, -1); } }
        public int Count { get { return _sheet.RowCountOf(_part); } set { _sheet.SetRowCountOf(_part, value); } }

        public void Add(int index, int count) { _sheet.InsertRows(_part, index, count); }
        public void Remove(int index, int count) { _sheet.RemoveRows(_part, index, count); }
        public void Clear() { _sheet.SetRowCountOf(_part, 0); }

        public IEnumerator GetEnumerator()
        {
            int n = Count;
            for (int i = 0; i < n; i++) yield return Get(i);
        }

        public bool IsSynchronized { get { return false; } }
        public object SyncRoot { get { return this; } }
        public void CopyTo(Array array, int index) { foreach (object o in this) array.SetValue(o, index++); }
    }

    public class Columns : ICollection
    {
        private readonly SheetView _sheet;
        private readonly SheetView.Part _part;
        internal Columns(SheetView sheet, SheetView.Part part) { _sheet = sheet; _part = part; }

        public Column this[int index] { get { return Get(index); } }
        public Column this[int index, int index2] { get { return new Column(_sheet, _part, index, index2); } }
        public Column Get(int index) { return new Column(_sheet, _part, index, index); }
        public Column Get(int index, int index2) { return new Column(_sheet, _part, index, index2); }
        public Column Default { get { return new Column(_sheet, _part, -1, -1); } }
        public int Count { get { return _sheet.ColumnCountOf(_part); } set { _sheet.SetColumnCountOf(_part, value); } }

        public void Add(int index, int count) { _sheet.InsertColumns(_part, index, count); }
        public void Remove(int index, int count) { _sheet.RemoveColumns(_part, index, count); }

        public IEnumerator GetEnumerator()
        {
            int n = Count;
            for (int i = 0; i < n; i++) yield return Get(i);
        }

        public bool IsSynchronized { get { return false; } }
        public object SyncRoot { get { return this; } }
        public void CopyTo(Array array, int index) { foreach (object o in this) array.SetValue(o, index++); }
    }

    /// <summary>A header or footer band of a sheet.</summary>
    public abstract class HeaderBase
    {
        internal readonly SheetView Sheet;
        internal readonly SheetView.Part Part;
        internal HeaderBase(SheetView sheet, SheetView.Part part) { Sheet = sheet; Part = part; }

        internal Area A { get { return Sheet.AreaOf(Part); } }

        public Cells Cells { get { return new Cells(Sheet, Part); } }
        public Rows Rows { get { return new Rows(Sheet, Part); } }
        public Columns Columns { get { return new Columns(Sheet, Part); } }
        public StyleInfo DefaultStyle { get { return A.DefaultStyle; } set { A.DefaultStyle = value ?? new StyleInfo(); Sheet.Changed(); } }

        public bool Visible
        {
            get { return Sheet.PartVisible(Part); }
            set { Sheet.SetPartVisible(Part, value); }
        }

        public HeaderAutoText AutoText { get; set; }
    }

    public class ColumnHeader : HeaderBase
    {
        internal ColumnHeader(SheetView sheet) : base(sheet, SheetView.Part.ColumnHeader) { AutoText = HeaderAutoText.Letters; }

        public int RowCount { get { return A.RowCount; } set { A.RowCount = Math.Max(0, value); Sheet.Changed(); } }

        /// <summary>Puts tab- and newline-separated text into the header cells of the block.</summary>
        public void SetClip(int row, int column, int rowCount, int columnCount, string value)
        {
            string[] lines = (value ?? "").Replace("\r\n", "\n").Split('\n');
            for (int r = 0; r < rowCount && r < lines.Length; r++)
            {
                string[] parts = lines[r].Split('\t');
                for (int c = 0; c < columnCount && c < parts.Length; c++)
                    Sheet.SetValue(Part, row + r, column + c, parts[c]);
            }
        }
    }

    public class RowHeader : HeaderBase
    {
        internal RowHeader(SheetView sheet) : base(sheet, SheetView.Part.RowHeader) { AutoText = HeaderAutoText.Numbers; }
        public int ColumnCount { get { return A.ColCount; } set { A.ColCount = Math.Max(0, value); Sheet.Changed(); } }
    }

    public class ColumnFooter : HeaderBase
    {
        internal ColumnFooter(SheetView sheet) : base(sheet, SheetView.Part.ColumnFooter) { AutoText = HeaderAutoText.Blank; }
        public int RowCount { get { return A.RowCount; } set { A.RowCount = Math.Max(0, value); Sheet.Changed(); } }
    }

    public class SheetCorner : HeaderBase
    {
        internal SheetCorner(SheetView sheet) : base(sheet, SheetView.Part.Corner) { }
    }

    /// <summary>
    /// One sheet of a grid. Cells keep a value and looks; a property a cell does not set comes
    /// from its row, then its column, then named styles, then the sheet's DefaultStyle. Bound to
    /// a DataTable or DataView (DataSource), the cells of the data columns read and write the
    /// data rows.
    /// </summary>
    public class SheetView : ISupportInitialize
    {
        internal enum Part { Body, ColumnHeader, RowHeader, ColumnFooter, Corner }

        internal FpSpread Owner;
        private readonly Area _body = new Area();
        private readonly Area _colHeader = new Area();
        private readonly Area _rowHeader = new Area();
        private readonly Area _footer = new Area();
        private readonly Area _corner = new Area();
        private bool _colHeaderVisible = true, _rowHeaderVisible = true, _footerVisible;
        private SheetModels _models;
        private object _dataSource;
        private DataView _view;
        private int _activeRow, _activeCol;

        /// <summary>
        /// A new sheet in this stub starts with no rows and no columns, because the constructor
        /// calls Reset, unlike Spread, where a new sheet has 500 rows and 26 columns.
        /// </summary>
        public SheetView() { Reset(); }
        public SheetView(string name) : this() { SheetName = name; }

        /// <summary>Puts the sheet back to 0 rows, 0 columns and default looks.</summary>
        public void Reset()
        {
            foreach (Area a in new[] { _body, _colHeader, _rowHeader, _footer, _corner })
            {
                a.Cells.Clear(); a.RowLines.Clear(); a.ColLines.Clear(); a.Spans.Clear(); a.DefaultStyle = new StyleInfo();
            }
            _body.RowCount = 0; _body.ColCount = 0;
            _colHeader.RowCount = 1; _colHeader.DefaultRow.Size = 20;
            _rowHeader.ColCount = 1; _rowHeader.DefaultCol.Size = 35;
            _footer.RowCount = 1;
            _colHeaderVisible = true; _rowHeaderVisible = true; _footerVisible = false;
            _models = new SheetModels();
            _models.SelectionReplaced += (s, e) => HookSelection();
            HookSelection();
            _dataSource = null; _view = null;
            ColumnHeader = new ColumnHeader(this);
            RowHeader = new RowHeader(this);
            ColumnFooter = new ColumnFooter(this);
            SheetCorner = new SheetCorner(this);
            SheetCornerStyle = _corner.DefaultStyle;
            ColumnFooterSheetCornerStyle = new StyleInfo();
            GrayAreaBackColor = SystemColors.ControlDark;
            HorizontalGridLine = new GridLine(GridLineType.Flat, Color.LightGray);
            VerticalGridLine = new GridLine(GridLineType.Flat, Color.LightGray);
            SelectionBackColor = Color.FromArgb(100, SystemColors.Highlight);
            SelectionStyle = SelectionStyles.Both;
            LockBackColor = Color.Empty;
            DataAutoCellTypes = true; DataAutoHeadings = true; DataAutoSizeColumns = true;
            Enabled = true;
            _activeRow = 0; _activeCol = 0;
            Changed();
        }

        public void BeginInit() { }
        public void EndInit() { Changed(); }

        public string SheetName { get; set; }
        public ReferenceStyle ReferenceStyle { get; set; }
        public Color GrayAreaBackColor { get; set; }
        public Color LockBackColor { get; set; }
        public Color LockForeColor { get; set; }
        public Color SelectionBackColor { get; set; }
        public Color SelectionForeColor { get; set; }
        public SelectionStyles SelectionStyle { get; set; }
        public GridLine HorizontalGridLine { get; set; }
        public GridLine VerticalGridLine { get; set; }
        public bool Protect { get; set; }
        public bool RestrictRows { get; set; }
        public bool RestrictColumns { get; set; }
        public bool AutoCalculation { get; set; }
        public bool Enabled { get; set; }
        public bool DataAutoCellTypes { get; set; }
        public bool DataAutoHeadings { get; set; }
        public bool DataAutoSizeColumns { get; set; }
        public string DataMember { get; set; }
        public OperationMode OperationMode { get; set; }
        public StyleInfo SheetCornerStyle { get; set; }
        public StyleInfo ColumnFooterSheetCornerStyle { get; set; }
        public object Tag { get; set; }

        public StyleInfo DefaultStyle { get { return _body.DefaultStyle; } set { _body.DefaultStyle = value ?? new StyleInfo(); Changed(); } }

        public ColumnHeader ColumnHeader { get; private set; }
        public RowHeader RowHeader { get; private set; }
        public ColumnFooter ColumnFooter { get; private set; }
        public SheetCorner SheetCorner { get; private set; }

        public Cells Cells { get { return new Cells(this, Part.Body); } }
        public Rows Rows { get { return new Rows(this, Part.Body); } }
        public Columns Columns { get { return new Columns(this, Part.Body); } }
        public SheetModels Models { get { return _models; } }

        public int RowCount { get { return RowCountOf(Part.Body); } set { SetRowCountOf(Part.Body, value); } }
        public int ColumnCount { get { return ColumnCountOf(Part.Body); } set { SetColumnCountOf(Part.Body, value); } }

        public bool ColumnHeaderVisible { get { return _colHeaderVisible; } set { _colHeaderVisible = value; Changed(); } }
        public bool RowHeaderVisible { get { return _rowHeaderVisible; } set { _rowHeaderVisible = value; Changed(); } }
        public bool ColumnFooterVisible { get { return _footerVisible; } set { _footerVisible = value; Changed(); } }
        public int ColumnHeaderRowCount { get { return ColumnHeader.RowCount; } set { ColumnHeader.RowCount = value; } }
        public int RowHeaderColumnCount { get { return RowHeader.ColumnCount; } set { RowHeader.ColumnCount = value; } }
        public HeaderAutoText ColumnHeaderAutoText { get { return ColumnHeader.AutoText; } set { ColumnHeader.AutoText = value; Changed(); } }
        public HeaderAutoText RowHeaderAutoText { get { return RowHeader.AutoText; } set { RowHeader.AutoText = value; Changed(); } }

        public SelectionPolicy SelectionPolicy
        {
            get { return _models.Selection.SelectionPolicy; }
            set { _models.Selection.SelectionPolicy = value; }
        }

        public SelectionUnit SelectionUnit
        {
            get { return _models.Selection.SelectionUnit; }
            set { _models.Selection.SelectionUnit = value; }
        }

        #region active cell and selection

        public int ActiveRowIndex
        {
            get { return _activeRow; }
            set { _activeRow = value; Changed(); }
        }

        public int ActiveColumnIndex
        {
            get { return _activeCol; }
            set { _activeCol = value; Changed(); }
        }

        public Cell ActiveCell { get { return _activeRow < 0 || _activeCol < 0 ? null : Cells[_activeRow, _activeCol]; } }
        public Row ActiveRow { get { return _activeRow < 0 ? null : Rows[_activeRow]; } }
        public Column ActiveColumn { get { return _activeCol < 0 ? null : Columns[_activeCol]; } }

        public void SetActiveCell(int row, int column) { SetActiveCell(row, column, true); }

        /// <summary>Moves the active cell; clearSelection also makes it the only selection.</summary>
        public void SetActiveCell(int row, int column, bool clearSelection)
        {
            if (Owner != null && Owner.ActiveSheet == this) Owner.EndEdit(true);
            _activeRow = row; _activeCol = column;
            if (clearSelection)
            {
                _models.Selection.ClearSelection();
                if (row >= 0 && column >= 0 && OperationMode != OperationMode.Normal && OperationMode != OperationMode.ReadOnly)
                    _models.Selection.AddSelection(row, -1, 1, -1);
            }
            if (Owner != null && Owner.ActiveSheet == this) Owner.ShowActiveCell();
            Changed();
        }

        private void HookSelection()
        {
            _models.Selection.Changed -= SelectionModelChanged;
            _models.Selection.Changed += SelectionModelChanged;
        }

        private void SelectionModelChanged(object sender, EventArgs e) { Changed(); }

        public CellRange[] GetSelections() { return _models.Selection.GetSelections(); }

        public CellRange GetSelection(int index)
        {
            CellRange[] all = GetSelections();
            return index >= 0 && index < all.Length ? all[index] : null;
        }

        public int SelectionCount { get { return GetSelections().Length; } }

        public void AddSelection(int row, int column, int rowCount, int columnCount) { _models.Selection.AddSelection(row, column, rowCount, columnCount); }
        public void SetSelection(int row, int column, int rowCount, int columnCount) { _models.Selection.SetSelection(row, column, rowCount, columnCount); }
        public void ClearSelection() { _models.Selection.ClearSelection(); }

        public void RemoveSelection(int index)
        {
            BaseSheetSelectionModel m = _models.Selection as BaseSheetSelectionModel;
            if (m != null) m.RemoveSelection(index);
        }

        public bool IsSelected(int row, int column) { return _models.Selection.IsSelected(row, column); }

        #endregion

        #region spans

        public void AddSpanCell(int row, int column, int rowCount, int columnCount) { _body.AddSpan(row, column, rowCount, columnCount); Changed(); }
        public void RemoveSpanCell(int row, int column) { _body.Spans.RemoveAll(s => s.Row == row && s.Column == column); Changed(); }
        public CellRange GetSpanCell(int row, int column) { return _body.SpanAt(row, column); }
        public void AddColumnHeaderSpanCell(int row, int column, int rowCount, int columnCount) { _colHeader.AddSpan(row, column, rowCount, columnCount); Changed(); }
        public void RemoveColumnHeaderSpanCell(int row, int column) { _colHeader.Spans.RemoveAll(s => s.Row == row && s.Column == column); Changed(); }
        public void AddColumnFooterSpanCell(int row, int column, int rowCount, int columnCount) { _footer.AddSpan(row, column, rowCount, columnCount); Changed(); }
        public void AddRowHeaderSpanCell(int row, int column, int rowCount, int columnCount) { _rowHeader.AddSpan(row, column, rowCount, columnCount); Changed(); }

        #endregion

        #region rows and columns

        public void AddRows(int row, int count) { InsertRows(Part.Body, row, count); }
        public void RemoveRows(int row, int count) { RemoveRows(Part.Body, row, count); }
        public void AddColumns(int column, int count) { InsertColumns(Part.Body, column, count); }
        public void RemoveColumns(int column, int count) { RemoveColumns(Part.Body, column, count); }

        public void SetRowHeight(int row, float height) { Rows[row].Height = height; }
        public void SetColumnWidth(int column, float width) { Columns[column].Width = width; }
        public float GetRowHeight(int row) { return Rows[row].Height; }
        public float GetColumnWidth(int column) { return Columns[column].Width; }

        /// <summary>
        /// Empties the cells of a block: values only (dataOnly) or values and looks.
        /// </summary>
        public void ClearRange(int row, int column, int rowCount, int columnCount, bool dataOnly)
        {
            int rows = Math.Min(row + rowCount, RowCount), cols = Math.Min(column + columnCount, ColumnCount);
            for (int r = row; r < rows; r++)
                for (int c = column; c < cols; c++)
                {
                    if (dataOnly) SetValue(Part.Body, r, c, null);
                    else { SetValue(Part.Body, r, c, null); _body.Cells.Remove(Area.Key(r, c)); }
                }
            Changed();
        }

        internal int RowCountOf(Part p)
        {
            if (p == Part.Body || p == Part.RowHeader) return _view != null ? _view.Count : _body.RowCount;
            return AreaOf(p).RowCount;
        }

        internal int ColumnCountOf(Part p)
        {
            if (p == Part.Body || p == Part.ColumnHeader || p == Part.ColumnFooter) return _body.ColCount;
            return AreaOf(p).ColCount;
        }

        internal void SetRowCountOf(Part p, int value)
        {
            value = Math.Max(0, value);
            if (p == Part.Body || p == Part.RowHeader)
            {
                int n = RowCountOf(Part.Body);
                if (value > n) InsertRows(Part.Body, n, value - n);
                else if (value < n && _view != null) Unbind(value);
                else if (value < n) RemoveRows(Part.Body, value, n - value);
                return;
            }
            AreaOf(p).RowCount = value;
            Changed();
        }

        internal void SetColumnCountOf(Part p, int value)
        {
            value = Math.Max(0, value);
            if (p == Part.RowHeader || p == Part.Corner) { _rowHeader.ColCount = value; Changed(); return; }
            int n = _body.ColCount;
            if (value > n) _body.ColCount = value;
            else if (value < n) RemoveColumns(Part.Body, value, n - value);
            if (_activeCol >= _body.ColCount) _activeCol = _body.ColCount - 1;
            Changed();
        }

        internal void InsertRows(Part p, int index, int count)
        {
            if (count <= 0) return;
            if (p != Part.Body && p != Part.RowHeader) { AreaOf(p).Shift(true, index, count); AreaOf(p).RowCount += count; Changed(); return; }
            if (_view != null)
            {
                DataTable t = _view.Table;
                for (int i = 0; i < count; i++) t.Rows.Add(t.NewRow());
            }
            else
            {
                _body.Shift(true, index, count);
                _rowHeader.Shift(true, index, count);
                _body.RowCount += count;
            }
            Changed();
        }

        internal void RemoveRows(Part p, int index, int count)
        {
            if (count <= 0) return;
            if (p != Part.Body && p != Part.RowHeader)
            {
                AreaOf(p).Shift(true, index, -count); AreaOf(p).RowCount = Math.Max(0, AreaOf(p).RowCount - count); Changed(); return;
            }
            if (Owner != null && Owner.ActiveSheet == this) Owner.EndEdit(false);
            _body.Shift(true, index, -count);
            _rowHeader.Shift(true, index, -count);
            if (_view != null)
            {
                for (int i = Math.Min(index + count, _view.Count) - 1; i >= index; i--) _view[i].Delete();
            }
            else _body.RowCount = Math.Max(index, _body.RowCount - count);
            if (_activeRow >= RowCount) _activeRow = RowCount - 1;
            Changed();
        }

        internal void InsertColumns(Part p, int index, int count)
        {
            if (count <= 0) return;
            if (p == Part.RowHeader) { _rowHeader.Shift(false, index, count); _rowHeader.ColCount += count; Changed(); return; }
            _body.Shift(false, index, count);
            _colHeader.Shift(false, index, count);
            _footer.Shift(false, index, count);
            _body.ColCount += count;
            Changed();
        }

        internal void RemoveColumns(Part p, int index, int count)
        {
            if (count <= 0) return;
            if (p == Part.RowHeader) { _rowHeader.Shift(false, index, -count); _rowHeader.ColCount = Math.Max(0, _rowHeader.ColCount - count); Changed(); return; }
            if (Owner != null && Owner.ActiveSheet == this) Owner.EndEdit(false);
            _body.Shift(false, index, -count);
            _colHeader.Shift(false, index, -count);
            _footer.Shift(false, index, -count);
            _body.ColCount = Math.Max(index, _body.ColCount - count);
            if (_activeCol >= _body.ColCount) _activeCol = _body.ColCount - 1;
            Changed();
        }

        internal Area AreaOf(Part p)
        {
            switch (p)
            {
                case Part.ColumnHeader: return _colHeader;
                case Part.RowHeader: return _rowHeader;
                case Part.ColumnFooter: return _footer;
                case Part.Corner: return _corner;
                default: return _body;
            }
        }

        /// <summary>Where the sizes of a part's rows (or columns) are kept: headers share the data area's columns and rows.</summary>
        internal Area LineArea(Part p, bool rows)
        {
            if (rows) return p == Part.RowHeader ? _body : AreaOf(p);
            return p == Part.ColumnHeader || p == Part.ColumnFooter ? _body : AreaOf(p);
        }

        internal bool PartVisible(Part p)
        {
            switch (p)
            {
                case Part.ColumnHeader: return _colHeaderVisible;
                case Part.RowHeader: return _rowHeaderVisible;
                case Part.ColumnFooter: return _footerVisible;
                default: return true;
            }
        }

        internal void SetPartVisible(Part p, bool v)
        {
            if (p == Part.ColumnHeader) _colHeaderVisible = v;
            else if (p == Part.RowHeader) _rowHeaderVisible = v;
            else if (p == Part.ColumnFooter) _footerVisible = v;
            Changed();
        }

        #endregion

        #region values, text and looks

        private int BoundColumns { get { return _view == null ? 0 : _view.Table.Columns.Count; } }

        internal object GetValue(Part p, int r, int c)
        {
            if (p == Part.Body && _view != null && c < BoundColumns)
            {
                // An empty field of the data source reads as an empty cell: null.
                object o = r >= 0 && r < _view.Count ? _view[r][c] : null;
                return o is DBNull ? null : o;
            }
            CellData d = AreaOf(p).Cell(r, c, false);
            if (d != null && d.Value != null) return d.Value;
            return null;
        }

        internal void SetValue(Part p, int r, int c, object value)
        {
            if (p == Part.Body && _view != null && c < BoundColumns)
            {
                if (r < 0 || r >= _view.Count) return;
                DataColumn col = _view.Table.Columns[c];
                object v = value == null ? DBNull.Value : value;
                if (!(v is DBNull) && !col.DataType.IsInstanceOfType(v))
                {
                    try { v = Convert.ChangeType(v is string && ((string)v).Length == 0 ? null : v, col.DataType, CultureInfo.CurrentCulture) ?? DBNull.Value; }
                    catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException) { v = DBNull.Value; }
                }
                _view[r][c] = v;
                Changed();
                return;
            }
            if (p == Part.Body && (r >= RowCount || c >= ColumnCount) && _view == null)
            {
                if (r >= _body.RowCount) _body.RowCount = r + 1;
                if (c >= _body.ColCount) _body.ColCount = c + 1;
            }
            AreaOf(p).Cell(r, c, true).Value = value;
            Changed();
        }

        internal string GetText(Part p, int r, int c)
        {
            object v = GetValue(p, r, c);
            IFormatter f = EffectiveCellType(p, r, c) as IFormatter;
            if (f != null) return f.Format(v);
            return v == null || v is DBNull ? "" : Convert.ToString(v, CultureInfo.CurrentCulture);
        }

        internal void SetText(Part p, int r, int c, string text)
        {
            IFormatter f = EffectiveCellType(p, r, c) as IFormatter;
            SetValue(p, r, c, f != null ? f.Parse(text) : text);
        }

        /// <summary>The chain of styles a cell takes its looks from, nearest first.</summary>
        internal IEnumerable<StyleInfo> StyleChain(Part p, int r, int c)
        {
            Area a = AreaOf(p);
            CellData d = a.Cell(r, c, false);
            LineData row = LineArea(p, true).Line(LineArea(p, true).RowLines, r, false);
            LineData col = LineArea(p, false).Line(LineArea(p, false).ColLines, c, false);
            if (d != null && d.Style != null) yield return d.Style;
            if (p == Part.Body || p == Part.RowHeader)
            {
                if (row != null && row.Style != null && p == Part.Body) yield return row.Style;
            }
            else
            {
                LineData hr = a.Line(a.RowLines, r, false);
                if (hr != null && hr.Style != null) yield return hr.Style;
            }
            if (col != null && col.Style != null && p == Part.Body) yield return col.Style;
            NamedStyleCollection named = Owner != null ? Owner.NamedStyles : null;
            if (named != null)
            {
                foreach (string n in new[] { d != null ? d.StyleName : null, row != null && p == Part.Body ? row.StyleName : null, col != null && p == Part.Body ? col.StyleName : null })
                {
                    NamedStyle s = named.Find(n);
                    if (s != null) yield return s;
                }
            }
            yield return a.DefaultStyle;
            if (named != null)
            {
                NamedStyle s = named.Find(a.DefaultStyle.Parent);
                if (s != null) yield return s;
            }
        }

        internal T? Resolve<T>(Part p, int r, int c, Func<StyleInfo, T?> get) where T : struct
        {
            foreach (StyleInfo s in StyleChain(p, r, c))
            {
                T? v = get(s);
                if (v.HasValue) return v;
            }
            return null;
        }

        internal T ResolveRef<T>(Part p, int r, int c, Func<StyleInfo, T> get) where T : class
        {
            foreach (StyleInfo s in StyleChain(p, r, c))
            {
                T v = get(s);
                if (v != null) return v;
            }
            return null;
        }

        internal ICellType EffectiveCellType(Part p, int r, int c)
        {
            return ResolveRef(p, r, c, s => s.cellType);
        }

        internal bool IsLocked(int r, int c)
        {
            return Resolve(Part.Body, r, c, s => s.locked) ?? false;
        }

        internal bool CanFocus(int r, int c)
        {
            CellData d = _body.Cell(r, c, false);
            return d == null || d.CanFocus;
        }

        internal string ColumnLabel(int c)
        {
            int hr = Math.Max(0, _colHeader.RowCount - 1);
            object v = GetValue(Part.ColumnHeader, hr, c);
            return v == null ? null : v.ToString();
        }

        internal void SetColumnLabel(int c, string label)
        {
            int hr = Math.Max(0, _colHeader.RowCount - 1);
            SetValue(Part.ColumnHeader, hr, c, label);
        }

        /// <summary>Text a header cell shows: its value, or the automatic letter/number.</summary>
        internal string HeaderText(Part p, int r, int c)
        {
            object v = GetValue(p, r, c);
            if (v != null) return v.ToString();
            if (p == Part.ColumnHeader && r == Math.Max(0, _colHeader.RowCount - 1))
            {
                if (ColumnHeader.AutoText == HeaderAutoText.Numbers) return (c + 1).ToString(CultureInfo.InvariantCulture);
                if (ColumnHeader.AutoText == HeaderAutoText.Letters) return Letters(c);
            }
            if (p == Part.RowHeader && c == Math.Max(0, _rowHeader.ColCount - 1))
            {
                LineData d = _body.Line(_body.RowLines, r, false);
                if (d != null && d.Label != null) return d.Label;
                if (RowHeader.AutoText == HeaderAutoText.Numbers) return (r + 1).ToString(CultureInfo.InvariantCulture);
                if (RowHeader.AutoText == HeaderAutoText.Letters) return Letters(r);
            }
            return "";
        }

        private static string Letters(int c)
        {
            StringBuilder sb = new StringBuilder();
            for (int n = c + 1; n > 0; n = (n - 1) / 26) sb.Insert(0, (char)('A' + (n - 1) % 26));
            return sb.ToString();
        }

        internal float PreferredHeight(Part p, int r)
        {
            float h = LineArea(p, true).DefaultRow.Size;
            int cols = ColumnCountOf(p);
            using (Bitmap b = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(b))
            {
                for (int c = 0; c < cols; c++)
                {
                    string t = p == Part.Body ? GetText(p, r, c) : HeaderText(p, r, c);
                    if (string.IsNullOrEmpty(t)) continue;
                    Font f = ResolveRef(p, r, c, s => s.font) ?? (Owner != null ? Owner.Font : Control.DefaultFont);
                    SizeF s2 = g.MeasureString(t, f, Math.Max(1, (int)_body.ColWidth(c)));
                    h = Math.Max(h, s2.Height + 4);
                }
            }
            return h;
        }

        internal float PreferredWidth(int c)
        {
            float w = 20;
            using (Bitmap b = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(b))
            {
                Font f = Owner != null ? Owner.Font : Control.DefaultFont;
                for (int hr = 0; hr < _colHeader.RowCount; hr++) w = Math.Max(w, g.MeasureString(HeaderText(Part.ColumnHeader, hr, c), f).Width + 6);
                int n = Math.Min(RowCount, 200);
                for (int r = 0; r < n; r++) w = Math.Max(w, g.MeasureString(GetText(Part.Body, r, c), f).Width + 6);
            }
            return w;
        }

        #endregion

        #region binding and sorting

        /// <summary>
        /// A DataTable, DataView or DataSet (with DataMember) the sheet shows: one row per data
        /// row, one column per data column. Edits write through to the data rows.
        /// </summary>
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                if (Owner != null && Owner.ActiveSheet == this) Owner.EndEdit(false);
                if (_view != null) _view.ListChanged -= ViewChanged;
                _dataSource = value;
                _view = null;
                DataTable t = null;
                if (value is DataView)
                {
                    DataView v = (DataView)value;
                    _view = new DataView(v.Table, v.RowFilter, v.Sort, v.RowStateFilter);
                }
                else if (value is DataTable) t = (DataTable)value;
                else if (value is DataSet)
                {
                    DataSet ds = (DataSet)value;
                    t = !string.IsNullOrEmpty(DataMember) && ds.Tables.Contains(DataMember) ? ds.Tables[DataMember] : (ds.Tables.Count > 0 ? ds.Tables[0] : null);
                }
                if (t != null) _view = new DataView(t);
                if (_view == null)
                {
                    _body.Cells.Clear();
                    _body.RowCount = 0;
                }
                else
                {
                    _body.Cells.Clear();
                    _body.RowLines.Clear();
                    DataColumnCollection cols = _view.Table.Columns;
                    _body.ColCount = cols.Count;
                    for (int c = 0; c < cols.Count; c++)
                    {
                        if (DataAutoHeadings) SetColumnLabel(c, cols[c].Caption);
                        if (DataAutoCellTypes && Columns[c].CellType == null) Columns[c].CellType = AutoCellType(cols[c].DataType);
                    }
                    if (DataAutoSizeColumns)
                        for (int c = 0; c < cols.Count; c++) Columns[c].Width = PreferredWidth(c);
                    _view.ListChanged += ViewChanged;
                }
                _activeRow = RowCount > 0 ? Math.Min(Math.Max(0, _activeRow), RowCount - 1) : 0;
                _models.Selection.ClearSelection();
                Changed();
            }
        }

        /// <summary>
        /// Fewer rows than the data has: the sheet lets go of the data (which stays as it is)
        /// and keeps the values of the first rows as its own.
        /// </summary>
        private void Unbind(int keepRows)
        {
            if (Owner != null && Owner.ActiveSheet == this) Owner.EndEdit(false);
            DataView v = _view;
            int cols = BoundColumns;
            v.ListChanged -= ViewChanged;
            _view = null;
            _dataSource = null;
            for (int r = 0; r < keepRows; r++)
                for (int c = 0; c < cols; c++)
                {
                    object o = v[r][c];
                    _body.Cell(r, c, true).Value = o is DBNull ? null : o;
                }
            _body.Shift(true, keepRows, -(Math.Max(_body.RowCount, v.Count) - keepRows));
            _body.RowCount = keepRows;
            if (_activeRow >= keepRows) _activeRow = keepRows - 1;
            Changed();
        }

        private static ICellType AutoCellType(Type t)
        {
            if (t == typeof(bool)) return new CheckBoxCellType();
            if (t == typeof(DateTime)) return new DateTimeCellType();
            if (t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte)) return new NumberCellType { DecimalPlaces = 0 };
            if (t == typeof(double) || t == typeof(decimal) || t == typeof(float)) return new NumberCellType();
            return null;
        }

        private void ViewChanged(object sender, ListChangedEventArgs e) { Changed(); }

        /// <summary>Sorts the rows by a column's values (through the data view when bound).</summary>
        public bool SortRows(int column, bool ascending, bool showIndicator)
        {
            if (Owner != null && Owner.ActiveSheet == this) Owner.EndEdit(true);
            if (_view != null && column < BoundColumns)
            {
                _view.Sort = "[" + _view.Table.Columns[column].ColumnName + "] " + (ascending ? "ASC" : "DESC");
            }
            else
            {
                int n = RowCount;
                int[] order = new int[n];
                for (int i = 0; i < n; i++) order[i] = i;
                object[] keys = new object[n];
                for (int i = 0; i < n; i++) keys[i] = GetValue(Part.Body, i, column);
                Array.Sort(order, (a, b) =>
                {
                    int cmp = CompareValues(keys[a], keys[b]);
                    if (!ascending) cmp = -cmp;
                    return cmp != 0 ? cmp : a.CompareTo(b);
                });
                _body.Reorder(order);
            }
            if (showIndicator)
            {
                for (int c = 0; c < ColumnCount; c++)
                    if (_body.Line(_body.ColLines, c, false) != null) _body.ColLines[c].SortIndicator = SortIndicator.None;
                Columns[column].SortIndicator = ascending ? SortIndicator.Ascending : SortIndicator.Descending;
            }
            Changed();
            return true;
        }

        internal static int CompareValues(object x, object y)
        {
            bool nx = x == null || x is DBNull, ny = y == null || y is DBNull;
            if (nx || ny) return nx == ny ? 0 : (nx ? -1 : 1);
            if (x.GetType() == y.GetType() && x is IComparable) return ((IComparable)x).CompareTo(y);
            double dx, dy;
            if (NumberCellType.TryNumber(x, out dx) && NumberCellType.TryNumber(y, out dy)) return dx.CompareTo(dy);
            return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
        }

        #endregion

        /// <summary>Tells the grid showing this sheet to repaint.</summary>
        internal void Changed()
        {
            if (Owner != null) Owner.SheetChanged(this);
        }
    }

    public class SheetViewCollection : IEnumerable
    {
        private readonly FpSpread _owner;
        private readonly List<SheetView> _list = new List<SheetView>();
        internal SheetViewCollection(FpSpread owner) { _owner = owner; }

        public SheetView this[int index] { get { return _list[index]; } }
        public int Count { get { return _list.Count; } }

        public int Add(SheetView sheet)
        {
            sheet.Owner = _owner;
            _list.Add(sheet);
            _owner.SheetsChanged();
            return _list.Count - 1;
        }

        public void AddRange(SheetView[] sheets) { foreach (SheetView s in sheets) Add(s); }
        public void Remove(SheetView sheet) { _list.Remove(sheet); sheet.Owner = null; _owner.SheetsChanged(); }
        public void Clear() { foreach (SheetView s in _list) s.Owner = null; _list.Clear(); _owner.SheetsChanged(); }
        public int IndexOf(SheetView sheet) { return _list.IndexOf(sheet); }
        public IEnumerator GetEnumerator() { return _list.GetEnumerator(); }
    }
}
