// Stand-in for FarPoint Spread for WinForms: not the real library. Styles, enums and small
// value types of the grid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread.CellType;

namespace FarPoint.Win.Spread
{
    public enum CellHorizontalAlignment { General, Left, Center, Right }
    public enum CellVerticalAlignment { General, Top, Center, Bottom }
    public enum GridLineType { None, Flat, Raised, Lowered }
    public enum ScrollBarPolicy { AsNeeded, Always, Never }
    public enum ScrollBarTrackPolicy { Off, Vertical, Horizontal, Both }
    public enum SplitBoxPolicy { AsNeeded, Always, Never }
    public enum SplitBoxAlignment { Leading, Trailing }
    public enum OperationMode { Normal, ReadOnly, RowMode, SingleSelect, MultiSelect, ExtendedSelect }
    [Flags] public enum SelectionBlockOptions { None = 0, Cells = 1, Rows = 2, Columns = 4, Sheet = 8 }
    [Flags] public enum SelectionStyles { None = 0, SelectionNone = 0, SelectionColors = 1, SelectionRenderer = 2, Both = 3 }
    public enum TextTipPolicy { Off, Fixed, Floating, FixedFocus, FloatingFocus }
    public enum HeaderAutoText { Blank, Numbers, Letters }
    [Flags] public enum ButtonDrawModes { Always = 0, CurrentCell = 1, CurrentColumn = 2, CurrentRow = 4, AlwaysPrimaryButton = 8 }
    public enum InputMapMode { WhenFocused, WhenAncestorOfFocused }
    public enum CursorType { Normal, ColumnHeader, RowHeader, Corner, ColumnResize, RowResize, LockedCell, ColumnSplitBox, RowSplitBox }

    public class GridLine
    {
        public GridLine(GridLineType type) : this(type, Color.LightGray) { }
        public GridLine(GridLineType type, Color color) { Type = type; Color = color; }
        public GridLineType Type { get; private set; }
        public Color Color { get; private set; }
    }

    /// <summary>
    /// A set of looks and behaviour for cells, rows, columns, headers or a whole sheet. A
    /// property that was never set is taken from the next level (row, column, named style,
    /// sheet default).
    /// </summary>
    public class StyleInfo
    {
        internal Color? back, fore;
        internal Font font;
        internal CellHorizontalAlignment? hAlign;
        internal CellVerticalAlignment? vAlign;
        internal ICellType cellType;
        internal bool? locked;
        internal IRenderer renderer;
        internal Border border;

        public StyleInfo() { }

        public Color BackColor { get { return back ?? Color.Empty; } set { back = value; } }
        public Color ForeColor { get { return fore ?? Color.Empty; } set { fore = value; } }
        public Font Font { get { return font; } set { font = value; } }
        public CellHorizontalAlignment HorizontalAlignment { get { return hAlign ?? CellHorizontalAlignment.General; } set { hAlign = value; } }
        public CellVerticalAlignment VerticalAlignment { get { return vAlign ?? CellVerticalAlignment.General; } set { vAlign = value; } }
        public ICellType CellType { get { return cellType; } set { cellType = value; } }
        public bool Locked { get { return locked ?? false; } set { locked = value; } }
        public IRenderer Renderer { get { return renderer; } set { renderer = value; } }
        public Border Border { get { return border; } set { border = value; } }
        /// <summary>Name of a named style this one takes unset properties from.</summary>
        public string Parent { get; set; }
        public Color NoteIndicatorColor { get; set; }
        public VisualStyles VisualStyles { get; set; }
    }

    public class NamedStyle : StyleInfo
    {
        public NamedStyle() { }
        public NamedStyle(string name) { Name = name; }
        public string Name { get; set; }
    }

    public class NamedStyleCollection : IEnumerable
    {
        private readonly List<NamedStyle> _list = new List<NamedStyle>();

        public int Add(NamedStyle style)
        {
            _list.RemoveAll(s => s.Name == style.Name);
            _list.Add(style);
            return _list.Count - 1;
        }

        public NamedStyle Find(string name)
        {
            if (name == null) return null;
            return _list.Find(s => s.Name == name);
        }

        public NamedStyle this[string name] { get { return Find(name); } }
        public NamedStyle this[int index] { get { return _list[index]; } }
        public int Count { get { return _list.Count; } }
        public void Clear() { _list.Clear(); }
        public IEnumerator GetEnumerator() { return _list.GetEnumerator(); }
    }

    /// <summary>The looks a renderer or editor is given for one cell.</summary>
    public class Appearance
    {
        public Appearance() { }
        public Appearance(Color foreColor, Color backColor, Font font)
        {
            ForeColor = foreColor; BackColor = backColor; Font = font;
        }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
        public CellHorizontalAlignment HorizontalAlignment { get; set; }
        public CellVerticalAlignment VerticalAlignment { get; set; }
        public Color SelectionBackColor { get; set; }
        public Color SelectionForeColor { get; set; }
    }

    public class TipAppearance
    {
        public TipAppearance() { BackColor = SystemColors.Info; ForeColor = SystemColors.InfoText; Font = SystemFonts.DefaultFont; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
    }

    /// <summary>Draws the focus rectangle around the active cell.</summary>
    public interface IFocusIndicatorRenderer
    {
        void Paint(Graphics g, int x, int y, int width, int height, bool left, bool top, bool right, bool bottom);
    }

    public class DefaultFocusIndicatorRenderer : IFocusIndicatorRenderer
    {
        public DefaultFocusIndicatorRenderer() { }
        /// <summary>
        /// This stub ignores the left, top, right and bottom flags and always draws a full
        /// rectangle, two pixels wide, inset by one pixel. In the library, the renderer uses those
        /// flags to choose which edges of the indicator to paint.
        /// </summary>
        public virtual void Paint(Graphics g, int x, int y, int width, int height, bool left, bool top, bool right, bool bottom)
        {
            using (Pen p = new Pen(Color.Black, 2))
                g.DrawRectangle(p, x + 1, y + 1, width - 2, height - 2);
        }
    }

    public class SolidFocusIndicatorRenderer : IFocusIndicatorRenderer
    {
        public SolidFocusIndicatorRenderer() : this(Color.Black, 2) { }
        public SolidFocusIndicatorRenderer(Color color, int thickness) { Color = color; Thickness = thickness; }
        public Color Color { get; set; }
        public int Thickness { get; set; }
        /// <summary>
        /// The side flags are ignored here as well, so all four edges are always drawn, in Color
        /// and Thickness.
        /// </summary>
        public void Paint(Graphics g, int x, int y, int width, int height, bool left, bool top, bool right, bool bottom)
        {
            using (Pen p = new Pen(Color, Thickness))
                g.DrawRectangle(p, x + 1, y + 1, width - 2, height - 2);
        }
    }

    /// <summary>Paints one cell.</summary>
    public interface IRenderer
    {
        void PaintCell(Graphics g, Rectangle r, Appearance appearance, object value, bool isSelected, bool isLocked, float zoomFactor);
        Size GetPreferredSize(Graphics g, Size size, Appearance appearance, object value, float zoomFactor);
        bool CanOverflow();
        bool CanBeOverflown();
    }

    /// <summary>Edits one cell through a control the grid places over it.</summary>
    public interface IEditor
    {
        event EventHandler EditingCanceled;
        event EventHandler EditingStopped;
        Control GetEditorControl(Appearance appearance, float zoomFactor);
        void SetEditorValue(object value);
        object GetEditorValue();
        void StartEditing(EventArgs e, bool selectAll, bool autoClipboard);
        bool StopEditing();
        void CancelEditing();
        bool IsValid(object value);
        Size GetPreferredSize(Control editor);
        Cursor GetReservedCursor(object o);
        bool IsReservedKey(KeyEventArgs e);
        object IsReservedLocation(Graphics g, int x, int y, Rectangle rc, Appearance appearance, object value, float zoomFactor);
        void ShowSubEditor();
    }

    /// <summary>Turns cell values into text and back.</summary>
    public interface IFormatter
    {
        string Format(object o);
        object Parse(string s);
    }

    /// <summary>A pop-up editor a cell type can open (ShowSubEditor).</summary>
    public interface ISubEditor
    {
        event EventHandler ValueChanged;
        event EventHandler CloseUp;
        Point GetLocation(Rectangle rect);
        Control GetSubEditorControl();
        object GetValue();
        void SetValue(object value);
        Size GetPreferredSize();
    }
}
