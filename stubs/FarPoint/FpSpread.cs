// Stand-in for FarPoint Spread for WinForms: not the real library. FpSpread is a plain grid
// control: it paints the active sheet (headers, cells through their cell types, grid lines,
// selection, focus), lets the user select cells, edit a cell through its cell type's editor,
// resize columns, copy/paste, and raises the events the project's screens subscribe.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Win.Spread
{
    /// <summary>
    /// A single-pane grid control. It paints the active sheet's body, column header, footer, row
    /// header and corner through each cell's renderer, scrolled to a tracked top row and left
    /// column, and maps mouse points back to cells. Keys go through two chained input maps into
    /// Perform, which moves the active cell via MoveActive (LeaveCell, then EnterCell) and Select.
    /// Editing starts in StartEdit, which lays a cell type's editor control over the cell. It ends
    /// through EndEdit, or through the editor's own stop or cancel events, in Finish, which writes
    /// the value via Store and raises Change. While Finish runs, the _ending flag stops those
    /// editor callbacks from re-entering it, and _held and _before let a value stored when the
    /// editor loses focus be put back. SpreadView wraps the control for event handlers.
    /// </summary>
    public class FpScrollBarButtonCollection
    {
        public FpScrollBarButtonCollection(string buttons) { Buttons = buttons; }
        public string Buttons { get; private set; }
    }

    /// <summary>A scroll bar of the grid (a window scroll bar inside).</summary>
    public class FpScrollBar : Control
    {
        internal readonly ScrollBar Bar;

        internal FpScrollBar(bool vertical)
        {
            Bar = vertical ? new VScrollBar() : new HScrollBar();
            Bar.Dock = DockStyle.Fill;
            Controls.Add(Bar);
            Size = vertical ? new Size(SystemInformation.VerticalScrollBarWidth, 100) : new Size(100, SystemInformation.HorizontalScrollBarHeight);
            TabStop = false;
        }

        public object Renderer { get; set; }
        public FpScrollBarButtonCollection Buttons { get; set; }
        public int Value { get { return Bar.Value; } set { Bar.Value = Math.Max(Bar.Minimum, Math.Min(Bar.Maximum, value)); } }
        public int Minimum { get { return Bar.Minimum; } set { Bar.Minimum = value; } }
        public int Maximum { get { return Bar.Maximum; } set { Bar.Maximum = value; } }
        public int PageSize { get { return Bar.LargeChange; } set { Bar.LargeChange = Math.Max(1, value); } }
    }

    /// <summary>Keys and the action the grid takes for them.</summary>
    public class Keystroke
    {
        public Keystroke(Keys keyCode, Keys modifiers) { KeyCode = keyCode; Modifiers = modifiers; }
        public Keys KeyCode { get; private set; }
        public Keys Modifiers { get; private set; }
        public override bool Equals(object obj) { Keystroke k = obj as Keystroke; return k != null && k.KeyCode == KeyCode && k.Modifiers == Modifiers; }
        public override int GetHashCode() { return (int)KeyCode ^ ((int)Modifiers << 3); }
    }

    /// <summary>Names of the grid actions an InputMap can bind keys to.</summary>
    public static class SpreadActions
    {
        public static readonly object None = "None";
        public static readonly object MoveToNextRow = "MoveToNextRow";
        public static readonly object MoveToPreviousRow = "MoveToPreviousRow";
        public static readonly object MoveToNextColumn = "MoveToNextColumn";
        public static readonly object MoveToPreviousColumn = "MoveToPreviousColumn";
        public static readonly object MoveToNextRowWrap = "MoveToNextRowWrap";
        public static readonly object MoveToPreviousRowWrap = "MoveToPreviousRowWrap";
        public static readonly object MoveToNextColumnWrap = "MoveToNextColumnWrap";
        public static readonly object MoveToPreviousColumnWrap = "MoveToPreviousColumnWrap";
        public static readonly object MoveToFirstColumn = "MoveToFirstColumn";
        public static readonly object MoveToLastColumn = "MoveToLastColumn";
        public static readonly object MoveToNextPageOfRows = "MoveToNextPageOfRows";
        public static readonly object MoveToPreviousPageOfRows = "MoveToPreviousPageOfRows";
        public static readonly object StartEditing = "StartEditing";
        public static readonly object StopEditing = "StopEditing";
        public static readonly object CancelEditing = "CancelEditing";
        public static readonly object ClipboardCopy = "ClipboardCopy";
        public static readonly object ClipboardCut = "ClipboardCut";
        public static readonly object ClipboardPaste = "ClipboardPaste";
        public static readonly object ClearCell = "ClearCell";
    }

    public class InputMap
    {
        private readonly Dictionary<Keystroke, object> _map = new Dictionary<Keystroke, object>();
        public InputMap Parent { get; set; }

        public void Put(Keystroke k, object action) { _map[k] = action; }
        public void Remove(Keystroke k) { _map.Remove(k); }
        public void Clear() { _map.Clear(); }

        public object Get(Keystroke k)
        {
            object a;
            if (_map.TryGetValue(k, out a)) return a;
            return Parent != null ? Parent.Get(k) : null;
        }
    }

    /// <summary>The grid as event handlers see it (e.View).</summary>
    public class SpreadView
    {
        public SpreadView(FpSpread spread) { Owner = spread; }
        public FpSpread Owner { get; private set; }
        public SheetViewCollection Sheets { get { return Owner.Sheets; } }
        public int ActiveSheetIndex { get { return Owner.ActiveSheetIndex; } set { Owner.ActiveSheetIndex = value; } }
        public SheetView GetSheetView() { return Owner.ActiveSheet; }
        public bool EditMode { get { return Owner.EditMode; } set { Owner.EditMode = value; } }
        public void CancelCellEditing() { Owner.CancelCellEditing(); }
        public void StopCellEditing() { Owner.StopCellEditing(); }
        public Control EditingControl { get { return Owner.EditingControl; } }
        public int GetViewportTopRow(int rowViewportIndex) { return Owner.GetViewportTopRow(rowViewportIndex); }
        public int GetViewportLeftColumn(int columnViewportIndex) { return Owner.GetViewportLeftColumn(columnViewportIndex); }
    }

    /// <summary>Looks of the whole grid (accepted, not drawn).</summary>
    public class SpreadSkin
    {
        public StyleInfo DefaultStyle { get; set; } = new StyleInfo();
    }

    [ToolboxItem(true)]
    public class FpSpread : Control, ISupportInitialize
    {
        private readonly SheetViewCollection _sheets;
        private int _activeSheet;
        private readonly FpScrollBar _vbar = new FpScrollBar(true), _hbar = new FpScrollBar(false);
        private int _topRow, _leftCol;
        private readonly InputMap _focused = new InputMap(), _ancestor = new InputMap();
        private readonly ToolTip _tip = new ToolTip();
        private readonly GeneralCellType _general = new GeneralCellType();
        private readonly ColumnHeaderRenderer _headerRenderer = new ColumnHeaderRenderer();
        private BorderStyle _border = BorderStyle.Fixed3D;

        // editing
        private Control _editor;
        private IEditor _editType;
        private int _editRow = -1, _editCol = -1;
        private bool _ending, _editorSaidStop, _editorSaidCancel, _stored, _held;
        private object _before;

        // mouse
        private int _resizeCol = -1, _resizeStartX;
        private float _resizeStartWidth;
        private int _anchorRow = -1, _anchorCol = -1;
        private bool _dragSelect;
        private int _fillFromRow = -1;
        private int _tipRow = -2, _tipCol = -2;

        public FpSpread()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor, true);
            _sheets = new SheetViewCollection(this);
            BackColor = SystemColors.Window;
            Controls.Add(_vbar);
            Controls.Add(_hbar);
            _vbar.Bar.Scroll += (s, e) => { _topRow = ToVisibleRow(_vbar.Bar.Value); PlaceEditor(); Invalidate(); };
            _hbar.Bar.Scroll += (s, e) => { _leftCol = ToVisibleCol(_hbar.Bar.Value); PlaceEditor(); Invalidate(); };
            _focused.Put(new Keystroke(Keys.Enter, Keys.None), SpreadActions.MoveToNextRow);
            _focused.Put(new Keystroke(Keys.Tab, Keys.None), SpreadActions.MoveToNextColumnWrap);
            _focused.Put(new Keystroke(Keys.Tab, Keys.Shift), SpreadActions.MoveToPreviousColumnWrap);
            _focused.Put(new Keystroke(Keys.Down, Keys.None), SpreadActions.MoveToNextRow);
            _focused.Put(new Keystroke(Keys.Up, Keys.None), SpreadActions.MoveToPreviousRow);
            _focused.Put(new Keystroke(Keys.Right, Keys.None), SpreadActions.MoveToNextColumn);
            _focused.Put(new Keystroke(Keys.Left, Keys.None), SpreadActions.MoveToPreviousColumn);
            _focused.Put(new Keystroke(Keys.Home, Keys.None), SpreadActions.MoveToFirstColumn);
            _focused.Put(new Keystroke(Keys.End, Keys.None), SpreadActions.MoveToLastColumn);
            _focused.Put(new Keystroke(Keys.PageDown, Keys.None), SpreadActions.MoveToNextPageOfRows);
            _focused.Put(new Keystroke(Keys.PageUp, Keys.None), SpreadActions.MoveToPreviousPageOfRows);
            _focused.Put(new Keystroke(Keys.F2, Keys.None), SpreadActions.StartEditing);
            _focused.Put(new Keystroke(Keys.Escape, Keys.None), SpreadActions.CancelEditing);
            _focused.Put(new Keystroke(Keys.C, Keys.Control), SpreadActions.ClipboardCopy);
            _focused.Put(new Keystroke(Keys.X, Keys.Control), SpreadActions.ClipboardCut);
            _focused.Put(new Keystroke(Keys.V, Keys.Control), SpreadActions.ClipboardPaste);
            _ancestor.Parent = _focused;
            NamedStyles = new NamedStyleCollection();
            Skin = new SpreadSkin();
            TextTipAppearance = new TipAppearance();
            FocusRenderer = new DefaultFocusIndicatorRenderer();
            AutoClipboard = true;
            EditModeReplace = true;
            ScrollBarTrackPolicy = ScrollBarTrackPolicy.Both;
            Size = new Size(200, 100);
        }

        public void BeginInit() { }
        public void EndInit() { LayoutBars(); Invalidate(); }

        #region properties

        public SheetViewCollection Sheets { get { return _sheets; } }

        public SheetView ActiveSheet
        {
            get { return _activeSheet >= 0 && _activeSheet < _sheets.Count ? _sheets[_activeSheet] : null; }
            set { int i = _sheets.IndexOf(value); if (i >= 0) ActiveSheetIndex = i; }
        }

        public int ActiveSheetIndex
        {
            get { return _activeSheet; }
            set { EndEdit(true); _activeSheet = value; _topRow = 0; _leftCol = 0; LayoutBars(); Invalidate(); }
        }

        /// <summary>Binds the active sheet (see SheetView.DataSource).</summary>
        public object DataSource
        {
            get { return ActiveSheet == null ? null : ActiveSheet.DataSource; }
            set { if (ActiveSheet == null) _sheets.Add(new SheetView()); ActiveSheet.DataSource = value; }
        }

        public string DataMember
        {
            get { return ActiveSheet == null ? null : ActiveSheet.DataMember; }
            set { if (ActiveSheet != null) ActiveSheet.DataMember = value; }
        }

        public NamedStyleCollection NamedStyles { get; private set; }
        public SpreadSkin Skin { get; set; }
        public FpScrollBar VerticalScrollBar { get { return _vbar; } }
        public FpScrollBar HorizontalScrollBar { get { return _hbar; } }
        public ScrollBarPolicy VerticalScrollBarPolicy { get; set; }
        public ScrollBarPolicy HorizontalScrollBarPolicy { get; set; }
        public ScrollBarTrackPolicy ScrollBarTrackPolicy { get; set; }
        /// <summary>
        /// The split box settings are only stored, and no split boxes are drawn, unlike Spread,
        /// where split boxes let the user divide the sheet into several viewports.
        /// </summary>
        public SplitBoxPolicy RowSplitBoxPolicy { get; set; }
        public SplitBoxPolicy ColumnSplitBoxPolicy { get; set; }
        public SplitBoxAlignment RowSplitBoxAlignment { get; set; }
        public SplitBoxAlignment ColumnSplitBoxAlignment { get; set; }
        public TextTipPolicy TextTipPolicy { get; set; }
        public int TextTipDelay { get { return _tip.InitialDelay; } set { _tip.InitialDelay = Math.Max(1, value); } }
        /// <summary>
        /// TextTipAppearance is stored but never read, so tips use the default ToolTip look, unlike
        /// Spread, which applies this appearance to its text tips.
        /// </summary>
        public TipAppearance TextTipAppearance { get; set; }
        public IFocusIndicatorRenderer FocusRenderer { get; set; }
        public object InterfaceRenderer { get; set; }
        public SelectionBlockOptions SelectionBlockOptions { get; set; } = SelectionBlockOptions.Cells | SelectionBlockOptions.Rows | SelectionBlockOptions.Columns | SelectionBlockOptions.Sheet;
        public bool AllowDragFill { get; set; }
        /// <summary>
        /// AllowRowMove, AllowColumnMove and AllowDragDrop are stored but nothing reads them, so no
        /// row or column can be dragged to a new place, unlike Spread, where these settings enable
        /// such moves.
        /// </summary>
        public bool AllowRowMove { get; set; }
        public bool AllowColumnMove { get; set; }
        public bool AllowDragDrop { get; set; }
        public bool AllowEditorReservedLocations { get; set; } = true;
        public bool AutoClipboard { get; set; }
        /// <summary>
        /// ButtonDrawMode is stored but never consulted, so buttons paint as their cell types draw
        /// them, unlike Spread, which uses it to choose which cells show buttons.
        /// </summary>
        public ButtonDrawModes ButtonDrawMode { get; set; }
        public bool EditModeReplace { get; set; }
        public bool EditModePermanent { get; set; }

        public BorderStyle BorderStyle
        {
            get { return _border; }
            set { _border = value; LayoutBars(); Invalidate(); }
        }

        /// <summary>True while a cell is being edited; setting it starts or ends editing of the active cell.</summary>
        public bool EditMode
        {
            get { return _editor != null; }
            set
            {
                if (value && _editor == null && ActiveSheet != null) StartEdit(ActiveSheet.ActiveRowIndex, ActiveSheet.ActiveColumnIndex, null, true);
                else if (!value) EndEdit(true);
            }
        }

        public Control EditingControl { get { return _editor; } }

        #endregion

        #region events

        public event CellClickEventHandler CellClick;
        public event CellClickEventHandler CellDoubleClick;
        public event ChangeEventHandler Change;
        public event EditorNotifyEventHandler ButtonClicked;
        public event EditorNotifyEventHandler ComboCloseUp;
        public event EditorNotifyEventHandler ComboDropDown;
        public event EditorNotifyEventHandler ComboSelChange;
        public event EditorNotifyEventHandler EditChange;
        public event EnterCellEventHandler EnterCell;
        public event LeaveCellEventHandler LeaveCell;
        public event SelectionChangedEventHandler SelectionChanged;
        public event ColumnWidthChangedEventHandler ColumnWidthChanged;
        public event ColumnWidthChangingEventHandler ColumnWidthChanging;
        public event TextTipFetchEventHandler TextTipFetch;
        public event ClipboardPastingEventHandler ClipboardPasting;
        public event ClipboardPastedEventHandler ClipboardPasted;
        public event DragFillBlockEventHandler DragFillBlock;
        public event DragFillBlockCompletedEventHandler DragFillBlockCompleted;
        public event SubEditorOpeningEventHandler SubEditorOpening;
        public event SubEditorClosedEventHandler SubEditorClosed;
        public event EditModeStartingEventHandler EditModeStarting;
        public event EventHandler EditModeOn;
        public event EventHandler EditModeOff;

        private SpreadView View { get { return new SpreadView(this); } }

        #endregion

        #region methods the callers use

        public InputMap GetInputMap(InputMapMode mode) { return mode == InputMapMode.WhenFocused ? _focused : _ancestor; }

        /// <summary>
        /// Both overloads do nothing, because this stub has a single pane, unlike Spread, which
        /// switches the active pane among split viewports.
        /// </summary>
        public void SetActiveViewport(int rowViewportIndex, int columnViewportIndex) { }
        public void SetActiveViewport(int sheetIndex, int rowViewportIndex, int columnViewportIndex) { }

        /// <summary>
        /// The viewport index is ignored and the one pane's top row comes back for any index,
        /// unlike Spread, where each viewport keeps its own top row; GetViewportLeftColumn and the
        /// SetViewport overloads with an index behave the same way.
        /// </summary>
        public int GetViewportTopRow(int rowViewportIndex) { return _topRow; }
        public int GetViewportLeftColumn(int columnViewportIndex) { return _leftCol; }

        public int GetViewportBottomRow(int rowViewportIndex)
        {
            Rectangle d = DataRect();
            SheetView s = ActiveSheet;
            if (s == null) return -1;
            int y = d.Top, r = _topRow, last = _topRow;
            while (r < s.RowCount && y < d.Bottom) { y += RowH(r); if (RowH(r) > 0) last = r; r++; }
            return last;
        }

        public void SetViewportTopRow(int rowViewportIndex, int row) { SetViewportTopRow(row); }
        public void SetViewportTopRow(int row)
        {
            SheetView s = ActiveSheet;
            if (s == null) return;
            _topRow = Math.Max(0, Math.Min(row, Math.Max(0, s.RowCount - 1)));
            LayoutBars(); PlaceEditor(); Invalidate();
        }

        public void SetViewportLeftColumn(int columnViewportIndex, int column) { SetViewportLeftColumn(column); }
        public void SetViewportLeftColumn(int column)
        {
            SheetView s = ActiveSheet;
            if (s == null) return;
            _leftCol = Math.Max(0, Math.Min(column, Math.Max(0, s.ColumnCount - 1)));
            LayoutBars(); PlaceEditor(); Invalidate();
        }

        /// <summary>
        /// The position arguments are ignored by ShowRow, ShowColumn and ShowCell. The grid scrolls
        /// only as far as needed: a row above the view becomes the top row, and a row below it is
        /// brought up until its bottom fits. Spread instead places the row or column at the
        /// requested top, center or bottom position.
        /// </summary>
        public void ShowRow(int rowViewportIndex, int row, VerticalPosition position) { ShowCellRow(row); }
        public void ShowColumn(int columnViewportIndex, int column, HorizontalPosition position) { ShowCellCol(column); }
        public void ShowCell(int rowViewportIndex, int columnViewportIndex, int row, int column, VerticalPosition v, HorizontalPosition h) { ShowCellRow(row); ShowCellCol(column); }

        /// <summary>Scrolls the active cell into view.</summary>
        public void ShowActiveCell()
        {
            SheetView s = ActiveSheet;
            if (s == null) return;
            ShowCellRow(s.ActiveRowIndex);
            ShowCellCol(s.ActiveColumnIndex);
        }

        /// <summary>
        /// The position arguments are dropped here as well, so the active cell is scrolled into
        /// view in the minimal way rather than to the given position, as Spread does.
        /// </summary>
        public void ShowActiveCell(VerticalPosition v, HorizontalPosition h) { ShowActiveCell(); }

        /// <summary>
        /// Only CursorType.Normal has any effect, setting the control's own cursor; every other
        /// cursor type is ignored, unlike Spread, which keeps a separate cursor for each area of
        /// the grid.
        /// </summary>
        public void SetCursor(CursorType type, Cursor cursor) { if (type == CursorType.Normal) Cursor = cursor; }

        public void CancelCellEditing() { EndEdit(false); }
        public void StopCellEditing() { EndEdit(true); }
        public void StartCellEditing() { EditMode = true; }

        #endregion

        #region layout helpers

        private int RowH(int r) { SheetView s = ActiveSheet; return s == null ? 0 : (int)Math.Round(s.AreaOf(SheetView.Part.Body).RowHeight(r)); }
        private int ColW(int c) { SheetView s = ActiveSheet; return s == null ? 0 : (int)Math.Round(s.AreaOf(SheetView.Part.Body).ColWidth(c)); }

        private int HeaderHeight()
        {
            SheetView s = ActiveSheet;
            if (s == null || !s.ColumnHeaderVisible) return 0;
            Area a = s.AreaOf(SheetView.Part.ColumnHeader);
            int h = 0;
            for (int r = 0; r < a.RowCount; r++) h += (int)Math.Round(a.RowHeight(r));
            return h;
        }

        private int FooterHeight()
        {
            SheetView s = ActiveSheet;
            if (s == null || !s.ColumnFooterVisible) return 0;
            Area a = s.AreaOf(SheetView.Part.ColumnFooter);
            int h = 0;
            for (int r = 0; r < a.RowCount; r++) h += (int)Math.Round(a.RowHeight(r));
            return h;
        }

        private int RowHeaderWidth()
        {
            SheetView s = ActiveSheet;
            if (s == null || !s.RowHeaderVisible) return 0;
            Area a = s.AreaOf(SheetView.Part.RowHeader);
            int w = 0;
            for (int c = 0; c < a.ColCount; c++) w += (int)Math.Round(a.ColWidth(c));
            return w;
        }

        private Rectangle Inner()
        {
            Rectangle r = ClientRectangle;
            int b = _border == BorderStyle.None ? 0 : (_border == BorderStyle.FixedSingle ? 1 : 2);
            return Rectangle.Inflate(r, -b, -b);
        }

        /// <summary>The part of the control that shows data cells.</summary>
        private Rectangle DataRect()
        {
            Rectangle i = Inner();
            int right = i.Right - (_vbar.Visible ? _vbar.Width : 0);
            int bottom = i.Bottom - (_hbar.Visible ? _hbar.Height : 0) - FooterHeight();
            int left = i.Left + RowHeaderWidth(), top = i.Top + HeaderHeight();
            return new Rectangle(left, top, Math.Max(0, right - left), Math.Max(0, bottom - top));
        }

        private int RowTop(int r)
        {
            Rectangle d = DataRect();
            int y = d.Top;
            if (r >= _topRow) for (int i = _topRow; i < r; i++) y += RowH(i);
            else for (int i = r; i < _topRow; i++) y -= RowH(i);
            return y;
        }

        private int ColLeft(int c)
        {
            Rectangle d = DataRect();
            int x = d.Left;
            if (c >= _leftCol) for (int i = _leftCol; i < c; i++) x += ColW(i);
            else for (int i = c; i < _leftCol; i++) x -= ColW(i);
            return x;
        }

        /// <summary>Client rectangle of a data cell, covering its whole span.</summary>
        internal Rectangle CellRect(int r, int c)
        {
            SheetView s = ActiveSheet;
            CellRange sp = s == null ? null : s.GetSpanCell(r, c);
            int r0 = r, c0 = c, rc = 1, cc = 1;
            if (sp != null) { r0 = sp.Row; c0 = sp.Column; rc = sp.RowCount; cc = sp.ColumnCount; }
            int x = ColLeft(c0), y = RowTop(r0), w = 0, h = 0;
            for (int i = 0; i < cc; i++) w += ColW(c0 + i);
            for (int i = 0; i < rc; i++) h += RowH(r0 + i);
            return new Rectangle(x, y, w, h);
        }

        private int ToVisibleRow(int v) { return Math.Max(0, v); }
        private int ToVisibleCol(int v) { return Math.Max(0, v); }

        private void LayoutBars()
        {
            SheetView s = ActiveSheet;
            Rectangle i = Inner();
            int rows = s == null ? 0 : s.RowCount, cols = s == null ? 0 : s.ColumnCount;
            int contentH = 0, contentW = 0;
            for (int r = 0; r < rows && contentH <= i.Height; r++) contentH += RowH(r);
            for (int c = 0; c < cols && contentW <= i.Width; c++) contentW += ColW(c);
            bool v = VerticalScrollBarPolicy == ScrollBarPolicy.Always || (VerticalScrollBarPolicy == ScrollBarPolicy.AsNeeded && contentH > i.Height - HeaderHeight() - FooterHeight());
            bool h = HorizontalScrollBarPolicy == ScrollBarPolicy.Always || (HorizontalScrollBarPolicy == ScrollBarPolicy.AsNeeded && contentW > i.Width - RowHeaderWidth());
            _vbar.Visible = v;
            _hbar.Visible = h;
            if (v) _vbar.Bounds = new Rectangle(i.Right - _vbar.Width, i.Top, _vbar.Width, Math.Max(0, i.Height - (h ? _hbar.Height : 0)));
            if (h) _hbar.Bounds = new Rectangle(i.Left, i.Bottom - _hbar.Height, Math.Max(0, i.Width - (v ? _vbar.Width : 0)), _hbar.Height);
            _vbar.Bar.Minimum = 0; _vbar.Bar.Maximum = Math.Max(0, rows - 1); _vbar.Bar.LargeChange = Math.Max(1, VisibleRows()); _vbar.Bar.Value = Math.Min(_topRow, _vbar.Bar.Maximum);
            _hbar.Bar.Minimum = 0; _hbar.Bar.Maximum = Math.Max(0, cols - 1); _hbar.Bar.LargeChange = 1; _hbar.Bar.Value = Math.Min(_leftCol, _hbar.Bar.Maximum);
        }

        private int VisibleRows()
        {
            Rectangle d = DataRect();
            SheetView s = ActiveSheet;
            int n = 0, y = d.Top;
            if (s == null) return 1;
            for (int r = _topRow; r < s.RowCount && y + RowH(r) <= d.Bottom; r++) { y += RowH(r); n++; }
            return Math.Max(1, n);
        }

        private void ShowCellRow(int row)
        {
            SheetView s = ActiveSheet;
            if (s == null || row < 0 || row >= s.RowCount) return;
            Rectangle d = DataRect();
            if (row < _topRow) _topRow = row;
            else
            {
                while (_topRow < row && RowTop(row) + RowH(row) > d.Bottom) _topRow++;
            }
            LayoutBars(); PlaceEditor(); Invalidate();
        }

        private void ShowCellCol(int col)
        {
            SheetView s = ActiveSheet;
            if (s == null || col < 0 || col >= s.ColumnCount) return;
            Rectangle d = DataRect();
            if (col < _leftCol) _leftCol = col;
            else
            {
                while (_leftCol < col && ColLeft(col) + ColW(col) > d.Right) _leftCol++;
            }
            LayoutBars(); PlaceEditor(); Invalidate();
        }

        internal void SheetChanged(SheetView sheet)
        {
            if (sheet != ActiveSheet) return;
            if (IsHandleCreated) LayoutBars();
            Invalidate();
        }

        internal void SheetsChanged()
        {
            if (_activeSheet >= _sheets.Count) _activeSheet = Math.Max(0, _sheets.Count - 1);
            LayoutBars();
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutBars();
            PlaceEditor();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            LayoutBars();
        }

        #endregion

        #region painting

        /// <summary>Looks a data cell is painted and edited with.</summary>
        internal Appearance CellAppearance(SheetView s, SheetView.Part p, int r, int c)
        {
            Appearance a = new Appearance();
            a.BackColor = s.Resolve(p, r, c, x => x.back) ?? (p == SheetView.Part.Body ? BackColor : SystemColors.Control);
            if (p == SheetView.Part.Body && s.LockBackColor != Color.Empty && s.Protect && s.IsLocked(r, c) && !(s.Resolve(p, r, c, x => x.back).HasValue))
                a.BackColor = s.LockBackColor;
            a.ForeColor = s.Resolve(p, r, c, x => x.fore) ?? (p == SheetView.Part.Body ? ForeColor : SystemColors.ControlText);
            a.Font = s.ResolveRef(p, r, c, x => x.font) ?? Font;
            a.HorizontalAlignment = s.Resolve(p, r, c, x => x.hAlign) ?? CellHorizontalAlignment.General;
            a.VerticalAlignment = s.Resolve(p, r, c, x => x.vAlign) ?? CellVerticalAlignment.General;
            a.SelectionBackColor = s.SelectionBackColor;
            return a;
        }

        private IRenderer RendererOf(SheetView s, int r, int c)
        {
            IRenderer rd = s.ResolveRef(SheetView.Part.Body, r, c, x => x.renderer);
            if (rd != null) return rd;
            return s.EffectiveCellType(SheetView.Part.Body, r, c) as IRenderer ?? _general;
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics g = pe.Graphics;
            SheetView s = ActiveSheet;
            Rectangle inner = Inner();
            using (SolidBrush b = new SolidBrush(s != null ? s.GrayAreaBackColor : SystemColors.ControlDark)) g.FillRectangle(b, inner);
            if (s != null)
            {
                Rectangle d = DataRect();
                PaintBody(g, s, d);
                PaintHeaders(g, s, d);
            }
            if (_border == BorderStyle.Fixed3D) ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.Sunken);
            else if (_border == BorderStyle.FixedSingle) ControlPaint.DrawBorder(g, ClientRectangle, Color.Black, ButtonBorderStyle.Solid);
            base.OnPaint(pe);
        }

        private void PaintBody(Graphics g, SheetView s, Rectangle d)
        {
            Region old = g.Clip;
            g.SetClip(d);
            int rows = s.RowCount, cols = s.ColumnCount;
            var painted = new HashSet<CellRange>();
            int y = d.Top;
            for (int r = _topRow; r < rows && y < d.Bottom; r++)
            {
                int h = RowH(r);
                if (h <= 0) continue;
                int x = d.Left;
                for (int c = _leftCol; c < cols && x < d.Right; c++)
                {
                    int w = ColW(c);
                    if (w <= 0) continue;
                    CellRange sp = s.GetSpanCell(r, c);
                    if (sp != null)
                    {
                        if (painted.Contains(sp)) { x += w; continue; }
                        painted.Add(sp);
                        PaintCell(g, s, sp.Row, sp.Column, CellRect(sp.Row, sp.Column));
                    }
                    else PaintCell(g, s, r, c, new Rectangle(x, y, w, h));
                    x += w;
                }
                y += h;
            }
            // focus indicator around the active cell
            if (s.ActiveRowIndex >= 0 && s.ActiveColumnIndex >= 0 && s.ActiveRowIndex < rows && s.ActiveColumnIndex < cols && _editor == null
                && s.OperationMode != OperationMode.RowMode && s.OperationMode != OperationMode.ExtendedSelect && s.OperationMode != OperationMode.MultiSelect && s.OperationMode != OperationMode.SingleSelect)
            {
                Rectangle f = CellRect(s.ActiveRowIndex, s.ActiveColumnIndex);
                if (FocusRenderer != null && f.Width > 0 && f.Height > 0) FocusRenderer.Paint(g, f.X, f.Y, f.Width, f.Height, true, true, true, true);
            }
            g.Clip = old;
        }

        private bool Selected(SheetView s, int r, int c)
        {
            if (s.IsSelected(r, c)) return true;
            if ((s.OperationMode == OperationMode.RowMode || s.OperationMode == OperationMode.SingleSelect) && r == s.ActiveRowIndex) return true;
            return false;
        }

        private void PaintCell(Graphics g, SheetView s, int r, int c, Rectangle rect)
        {
            if (rect.Width <= 0 || rect.Height <= 0) return;
            Appearance a = CellAppearance(s, SheetView.Part.Body, r, c);
            bool sel = Selected(s, r, c) && s.SelectionStyle != SelectionStyles.None;
            bool locked = s.IsLocked(r, c);
            object v = s.GetValue(SheetView.Part.Body, r, c);
            if (a.BackColor != Color.Empty) using (SolidBrush b = new SolidBrush(a.BackColor)) g.FillRectangle(b, rect);
            Rectangle inner = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            System.Drawing.Drawing2D.GraphicsState st = g.Save();
            g.IntersectClip(inner);
            try { RendererOf(s, r, c).PaintCell(g, inner, a, v, sel, locked, 1f); }
            finally { g.Restore(st); }
            if (sel) using (SolidBrush b = new SolidBrush(Color.FromArgb(80, SystemColors.Highlight))) g.FillRectangle(b, inner);
            Border border = s.ResolveRef(SheetView.Part.Body, r, c, x => x.border);
            if (border != null) border.Paint(g, rect);
            GridLine hl = s.HorizontalGridLine, vl = s.VerticalGridLine;
            if (hl != null && hl.Type != GridLineType.None) using (Pen p = new Pen(hl.Color)) g.DrawLine(p, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
            if (vl != null && vl.Type != GridLineType.None) using (Pen p = new Pen(vl.Color)) g.DrawLine(p, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);
        }

        private IRenderer HeaderRenderer(SheetView s, SheetView.Part p, int r, int c)
        {
            return s.ResolveRef(p, r, c, x => x.renderer) ?? _headerRenderer;
        }

        private void PaintHeaderCell(Graphics g, SheetView s, SheetView.Part p, int r, int c, Rectangle rect)
        {
            if (rect.Width <= 0 || rect.Height <= 0) return;
            Appearance a = CellAppearance(s, p, r, c);
            ICellType ct = s.EffectiveCellType(p, r, c);
            IRenderer rd = ct as IRenderer;
            if (rd != null && !(ct is ColumnHeaderRenderer))
            {
                CellPainter.Header(g, rect, a, "");
                rd.PaintCell(g, Rectangle.Inflate(rect, -1, -1), a, s.GetValue(p, r, c), false, true, 1f);
            }
            else HeaderRenderer(s, p, r, c).PaintCell(g, rect, a, s.HeaderText(p, r, c), false, true, 1f);
        }

        private void PaintHeaders(Graphics g, SheetView s, Rectangle d)
        {
            Rectangle inner = Inner();
            Region old = g.Clip;
            int hh = HeaderHeight(), rw = RowHeaderWidth();
            // column header
            if (s.ColumnHeaderVisible)
            {
                Area a = s.AreaOf(SheetView.Part.ColumnHeader);
                g.SetClip(new Rectangle(d.Left, inner.Top, d.Width, hh));
                PaintBand(g, s, SheetView.Part.ColumnHeader, a.RowCount, inner.Top, d);
            }
            // footer
            if (s.ColumnFooterVisible)
            {
                Area a = s.AreaOf(SheetView.Part.ColumnFooter);
                g.SetClip(new Rectangle(d.Left, d.Bottom, d.Width, FooterHeight()));
                PaintBand(g, s, SheetView.Part.ColumnFooter, a.RowCount, d.Bottom, d);
            }
            // row header
            if (s.RowHeaderVisible)
            {
                Area a = s.AreaOf(SheetView.Part.RowHeader);
                g.SetClip(new Rectangle(inner.Left, d.Top, rw, d.Height));
                int y = d.Top;
                for (int r = _topRow; r < s.RowCount && y < d.Bottom; r++)
                {
                    int h = RowH(r);
                    if (h <= 0) continue;
                    int x = inner.Left;
                    for (int c = 0; c < a.ColCount; c++)
                    {
                        int w = (int)Math.Round(a.ColWidth(c));
                        PaintHeaderCell(g, s, SheetView.Part.RowHeader, r, c, new Rectangle(x, y, w, h));
                        x += w;
                    }
                    y += h;
                }
            }
            // corner
            if (s.RowHeaderVisible && s.ColumnHeaderVisible && rw > 0 && hh > 0)
            {
                g.SetClip(new Rectangle(inner.Left, inner.Top, rw, hh));
                Appearance ca = new Appearance(SystemColors.ControlText, s.SheetCornerStyle.BackColor, Font);
                IRenderer cr = s.SheetCornerStyle.Renderer ?? _headerRenderer;
                cr.PaintCell(g, new Rectangle(inner.Left, inner.Top, rw, hh), ca, "", false, true, 1f);
            }
            g.Clip = old;
        }

        private void PaintBand(Graphics g, SheetView s, SheetView.Part p, int bandRows, int top, Rectangle d)
        {
            Area a = s.AreaOf(p);
            var painted = new HashSet<CellRange>();
            int y = top;
            for (int hr = 0; hr < bandRows; hr++)
            {
                int h = (int)Math.Round(a.RowHeight(hr));
                int x = d.Left;
                for (int c = _leftCol; c < s.ColumnCount && x < d.Right; c++)
                {
                    int w = ColW(c);
                    if (w <= 0) continue;
                    CellRange sp = a.SpanAt(hr, c);
                    if (sp != null)
                    {
                        if (!painted.Contains(sp))
                        {
                            painted.Add(sp);
                            int sx = ColLeft(sp.Column), sy = top, sw = 0, sh = 0;
                            for (int i = 0; i < sp.Row; i++) sy += (int)Math.Round(a.RowHeight(i));
                            for (int i = 0; i < sp.ColumnCount; i++) sw += ColW(sp.Column + i);
                            for (int i = 0; i < sp.RowCount; i++) sh += (int)Math.Round(a.RowHeight(sp.Row + i));
                            PaintHeaderCell(g, s, p, sp.Row, sp.Column, new Rectangle(sx, sy, sw, sh));
                        }
                    }
                    else PaintHeaderCell(g, s, p, hr, c, new Rectangle(x, y, w, h));
                    x += w;
                }
                y += h;
            }
        }

        #endregion

        #region hit testing and mouse

        private enum Hit { None, Cell, ColumnHeader, RowHeader, Corner, ColumnBorder, FillHandle }

        private Hit HitTest(Point pt, out int row, out int col)
        {
            row = -1; col = -1;
            SheetView s = ActiveSheet;
            if (s == null) return Hit.None;
            Rectangle d = DataRect(), inner = Inner();
            int hh = HeaderHeight(), rw = RowHeaderWidth();
            if (pt.X >= d.Left && pt.X < d.Right)
            {
                int x = d.Left;
                for (int c = _leftCol; c < s.ColumnCount && x < d.Right; c++)
                {
                    int w = ColW(c);
                    if (pt.X >= x && pt.X < x + w) { col = c; break; }
                    x += w;
                }
            }
            if (pt.Y >= d.Top && pt.Y < d.Bottom)
            {
                int y = d.Top;
                for (int r = _topRow; r < s.RowCount && y < d.Bottom; r++)
                {
                    int h = RowH(r);
                    if (pt.Y >= y && pt.Y < y + h) { row = r; break; }
                    y += h;
                }
            }
            if (pt.Y >= inner.Top && pt.Y < inner.Top + hh)
            {
                if (pt.X < d.Left) return Hit.Corner;
                // near the right edge of a column: resize
                int x = d.Left;
                for (int c = _leftCol; c < s.ColumnCount && x < d.Right; c++)
                {
                    x += ColW(c);
                    if (Math.Abs(pt.X - x) <= 3 && ColW(c) > 0 && s.Columns[c].Resizable) { col = c; return Hit.ColumnBorder; }
                }
                Area a = s.AreaOf(SheetView.Part.ColumnHeader);
                int y = inner.Top;
                for (int hr = 0; hr < a.RowCount; hr++) { int h = (int)Math.Round(a.RowHeight(hr)); if (pt.Y < y + h) { row = hr; break; } y += h; }
                return col >= 0 ? Hit.ColumnHeader : Hit.None;
            }
            if (pt.X >= inner.Left && pt.X < inner.Left + rw && row >= 0) return Hit.RowHeader;
            if (row >= 0 && col >= 0)
            {
                if (AllowDragFill && IsFillHandle(s, pt, row, col)) return Hit.FillHandle;
                return Hit.Cell;
            }
            return Hit.None;
        }

        private bool IsFillHandle(SheetView s, Point pt, int row, int col)
        {
            CellRange[] sel = s.GetSelections();
            CellRange block = sel.Length > 0 ? sel[sel.Length - 1] : new CellRange(s.ActiveRowIndex, s.ActiveColumnIndex, 1, 1);
            if (block.Row < 0 || block.Column < 0) return false;
            Rectangle last = CellRect(block.Row + Math.Max(1, block.RowCount) - 1, block.Column + Math.Max(1, block.ColumnCount) - 1);
            return Math.Abs(pt.X - (last.Right - 1)) <= 3 && Math.Abs(pt.Y - (last.Bottom - 1)) <= 3;
        }

        /// <summary>Moves the active cell, raising LeaveCell (which can cancel) and EnterCell.</summary>
        private bool MoveActive(int row, int col)
        {
            SheetView s = ActiveSheet;
            if (s == null) return false;
            if (row == s.ActiveRowIndex && col == s.ActiveColumnIndex) return true;
            if (!EndEdit(true)) return false;
            if (LeaveCell != null)
            {
                LeaveCellEventArgs le = new LeaveCellEventArgs(View, s.ActiveRowIndex, s.ActiveColumnIndex, row, col);
                LeaveCell(this, le);
                if (le.Cancel) return false;
                row = Math.Max(0, Math.Min(le.NewRow, s.RowCount - 1));
                col = Math.Max(0, Math.Min(le.NewColumn, s.ColumnCount - 1));
            }
            s.ActiveRowIndex = row;
            s.ActiveColumnIndex = col;
            ShowActiveCell();
            if (EnterCell != null) EnterCell(this, new EnterCellEventArgs(View, row, col));
            return true;
        }

        private void Select(int row, int col, bool extend, bool add)
        {
            SheetView s = ActiveSheet;
            bool rows = s.OperationMode == OperationMode.RowMode || s.OperationMode == OperationMode.SingleSelect
                || s.OperationMode == OperationMode.MultiSelect || s.OperationMode == OperationMode.ExtendedSelect
                || s.Models.Selection.SelectionUnit == SelectionUnit.Row;
            if (s.OperationMode == OperationMode.SingleSelect || s.OperationMode == OperationMode.RowMode) { extend = false; add = false; }
            if (s.OperationMode == OperationMode.MultiSelect) { add = !extend || add; extend = false; }
            if (extend && _anchorRow >= 0)
            {
                int r0 = Math.Min(_anchorRow, row), r1 = Math.Max(_anchorRow, row);
                int c0 = Math.Min(_anchorCol, col), c1 = Math.Max(_anchorCol, col);
                CellRange[] cur = s.GetSelections();
                if (!add && cur.Length > 0) s.RemoveSelection(cur.Length - 1);
                s.Models.Selection.AddSelection(r0, rows ? -1 : c0, r1 - r0 + 1, rows ? -1 : c1 - c0 + 1);
            }
            else
            {
                if (!add) s.Models.Selection.ClearSelection();
                if (add || rows || (SelectionBlockOptions & SelectionBlockOptions.Cells) != 0)
                    s.Models.Selection.AddSelection(row, rows ? -1 : col, 1, rows ? -1 : 1);
                _anchorRow = row; _anchorCol = col;
            }
            RaiseSelectionChanged();
        }

        private void RaiseSelectionChanged()
        {
            SheetView s = ActiveSheet;
            if (SelectionChanged == null || s == null) return;
            CellRange[] all = s.GetSelections();
            CellRange r = all.Length > 0 ? all[all.Length - 1] : new CellRange(s.ActiveRowIndex, s.ActiveColumnIndex, 1, 1);
            SelectionChanged(this, new SelectionChangedEventArgs(View, r));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            SheetView s = ActiveSheet;
            if (s == null) return;
            int row, col;
            Hit hit = HitTest(e.Location, out row, out col);
            if (hit != Hit.None && !ContainsFocus) Focus();
            switch (hit)
            {
                case Hit.ColumnBorder:
                    if (!EndEdit(true)) return;
                    _resizeCol = col; _resizeStartX = e.X; _resizeStartWidth = s.Columns[col].Width;
                    Capture = true;
                    return;
                case Hit.ColumnHeader:
                    if (!EndEdit(true)) return;
                    if (CellClick != null) CellClick(this, new CellClickEventArgs(View, row, col, e.X, e.Y, e.Button, true, false));
                    return;
                case Hit.RowHeader:
                    if (!MoveActive(row, Math.Max(0, s.ActiveColumnIndex))) return;
                    if ((SelectionBlockOptions & SelectionBlockOptions.Rows) != 0 && e.Button == MouseButtons.Left)
                    {
                        if ((ModifierKeys & Keys.Control) == 0) s.Models.Selection.ClearSelection();
                        s.Models.Selection.AddSelection(row, -1, 1, -1);
                        RaiseSelectionChanged();
                    }
                    if (CellClick != null) CellClick(this, new CellClickEventArgs(View, row, col, e.X, e.Y, e.Button, false, true));
                    return;
                case Hit.FillHandle:
                    _fillFromRow = row;
                    Capture = true;
                    return;
                case Hit.Cell:
                    CellRange sp = s.GetSpanCell(row, col);
                    if (sp != null) { row = sp.Row; col = sp.Column; }
                    if (_editor != null && row == _editRow && col == _editCol) return;
                    if (!s.CanFocus(row, col)) return;
                    bool moved = row != s.ActiveRowIndex || col != s.ActiveColumnIndex;
                    if (!MoveActive(row, col)) return;
                    if (e.Button == MouseButtons.Left)
                    {
                        Select(row, col, (ModifierKeys & Keys.Shift) != 0, (ModifierKeys & Keys.Control) != 0);
                        _dragSelect = true;
                    }
                    if (CellClick != null)
                    {
                        CellClickEventArgs ce = new CellClickEventArgs(View, row, col, e.X, e.Y, e.Button, false, false);
                        CellClick(this, ce);
                        if (ce.Cancel) return;
                    }
                    if (e.Button == MouseButtons.Left) ReservedClick(s, row, col, e.Location);
                    return;
            }
        }

        /// <summary>A click on a check box, button or combo button, or a reserved spot of an editor.</summary>
        private void ReservedClick(SheetView s, int row, int col, Point pt)
        {
            ICellType ct = s.EffectiveCellType(SheetView.Part.Body, row, col);
            IEditor ed = ct as IEditor;
            if (ed == null || !AllowEditorReservedLocations) return;
            Rectangle rect = CellRect(row, col);
            Appearance a = CellAppearance(s, SheetView.Part.Body, row, col);
            object v = s.GetValue(SheetView.Part.Body, row, col);
            object reserved;
            using (Graphics g = CreateGraphics())
            {
                reserved = ed.IsReservedLocation(g, pt.X, pt.Y, rect, a, v, 1f);
            }
            if (reserved == null) return;
            if (ct is CheckBoxCellType)
            {
                if (!Editable(s, row, col)) return;
                bool now = !CheckBoxCellType.IsChecked(v);
                s.SetValue(SheetView.Part.Body, row, col, now);
                FpCheckBox cb = new FpCheckBox();
                cb.Checked = now;
                if (ButtonClicked != null) ButtonClicked(this, new EditorNotifyEventArgs(View, cb, row, col));
                if (Change != null) Change(this, new ChangeEventArgs(View, row, col));
            }
            else if (ct is ButtonCellType)
            {
                if (s.Protect && s.IsLocked(row, col)) return;
                if (ButtonClicked != null) ButtonClicked(this, new EditorNotifyEventArgs(View, null, row, col));
            }
            else
            {
                if (StartEdit(row, col, null, true) && _editor is ComboBox)
                    ((ComboBox)_editor).DroppedDown = true;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            SheetView s = ActiveSheet;
            if (s == null) return;
            if (_resizeCol >= 0)
            {
                s.Columns[_resizeCol].Width = Math.Max(0, _resizeStartWidth + e.X - _resizeStartX);
                return;
            }
            int row, col;
            Hit hit = HitTest(e.Location, out row, out col);
            if (_dragSelect && e.Button == MouseButtons.Left && hit == Hit.Cell && _anchorRow >= 0 && (row != s.ActiveRowIndex || col != s.ActiveColumnIndex)
                && s.OperationMode != OperationMode.SingleSelect && s.OperationMode != OperationMode.RowMode)
            {
                Select(row, col, true, false);
            }
            Cursor = hit == Hit.ColumnBorder ? Cursors.VSplit : hit == Hit.FillHandle ? Cursors.Cross : Cursors.Default;
            if (TextTipPolicy != TextTipPolicy.Off && (row != _tipRow || col != _tipCol))
            {
                _tipRow = row; _tipCol = col;
                string tip = null;
                if (TextTipFetch != null && (hit == Hit.Cell || hit == Hit.ColumnHeader || hit == Hit.RowHeader))
                {
                    TextTipFetchEventArgs te = new TextTipFetchEventArgs(View, row, col, hit == Hit.ColumnHeader, hit == Hit.RowHeader);
                    TextTipFetch(this, te);
                    // Only ShowTip and TipText are read back from the handler; WrapText and
                    // TipWidth are ignored, unlike Spread, which wraps the tip text to the given
                    // width.
                    if (te.ShowTip) tip = te.TipText;
                }
                _tip.SetToolTip(this, tip);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _dragSelect = false;
            SheetView s = ActiveSheet;
            if (_resizeCol >= 0)
            {
                int c = _resizeCol;
                _resizeCol = -1;
                Capture = false;
                ArrayList list = new ArrayList { new ColumnWidthChangeExtents(c, c) };
                if (ColumnWidthChanging != null)
                {
                    ColumnWidthChangingEventArgs ce = new ColumnWidthChangingEventArgs(list);
                    ColumnWidthChanging(this, ce);
                    if (ce.Cancel) { s.Columns[c].Width = _resizeStartWidth; return; }
                }
                if (ColumnWidthChanged != null) ColumnWidthChanged(this, new ColumnWidthChangedEventArgs(list));
                return;
            }
            if (_fillFromRow >= 0 && s != null)
            {
                Capture = false;
                int row, col;
                HitTest(e.Location, out row, out col);
                DragFill(s, row);
                _fillFromRow = -1;
            }
        }

        /// <summary>Copies the selected block's values up or down to the row the fill handle was dragged to.</summary>
        private void DragFill(SheetView s, int toRow)
        {
            CellRange[] sel = s.GetSelections();
            CellRange b = sel.Length > 0 ? sel[sel.Length - 1] : new CellRange(s.ActiveRowIndex, s.ActiveColumnIndex, 1, 1);
            int r0 = Math.Max(0, b.Row), rc = Math.Max(1, b.RowCount), c0 = Math.Max(0, b.Column), cc = b.ColumnCount < 0 ? s.ColumnCount : b.ColumnCount;
            if (toRow < 0 || (toRow >= r0 && toRow < r0 + rc)) return;
            FillDirection dir = toRow < r0 ? FillDirection.Up : FillDirection.Down;
            int count = dir == FillDirection.Up ? r0 - toRow : toRow - (r0 + rc - 1);
            if (DragFillBlock != null)
            {
                DragFillBlockEventArgs de = new DragFillBlockEventArgs(b, dir, count);
                DragFillBlock(this, de);
                if (de.Cancel) return;
            }
            for (int i = 1; i <= count; i++)
            {
                int target = dir == FillDirection.Up ? r0 - i : r0 + rc - 1 + i;
                int source = dir == FillDirection.Up ? r0 + (rc - 1 - (i - 1) % rc) : r0 + (i - 1) % rc;
                for (int c = c0; c < c0 + cc; c++)
                    if (!(s.Protect && s.IsLocked(target, c)))
                        s.SetValue(SheetView.Part.Body, target, c, s.GetValue(SheetView.Part.Body, source, c));
            }
            if (DragFillBlockCompleted != null)
                DragFillBlockCompleted(this, new DragFillBlockCompletedEventArgs(dir == FillDirection.Up ? r0 : r0 + rc - 1, c0, dir == FillDirection.Up ? r0 - count : r0 + rc - 1 + count, c0 + cc - 1, dir, count));
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            SheetView s = ActiveSheet;
            if (s == null) return;
            int row, col;
            Hit hit = HitTest(e.Location, out row, out col);
            if (hit == Hit.Cell || hit == Hit.ColumnHeader || hit == Hit.RowHeader)
            {
                if (hit == Hit.Cell)
                {
                    CellRange sp = s.GetSpanCell(row, col);
                    if (sp != null) { row = sp.Row; col = sp.Column; }
                }
                CellClickEventArgs ce = new CellClickEventArgs(View, row, col, e.X, e.Y, e.Button, hit == Hit.ColumnHeader, hit == Hit.RowHeader);
                if (CellDoubleClick != null) CellDoubleClick(this, ce);
                if (hit == Hit.Cell && !ce.Cancel && _editor == null && e.Button == MouseButtons.Left
                    && !(s.EffectiveCellType(SheetView.Part.Body, row, col) is CheckBoxCellType) && !(s.EffectiveCellType(SheetView.Part.Body, row, col) is ButtonCellType))
                    StartEdit(row, col, null, false);
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            SheetView s = ActiveSheet;
            if (s == null) return;
            SetViewportTopRow(_topRow - Math.Sign(e.Delta) * 3);
        }

        #endregion

        #region keyboard

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right: case Keys.Enter: case Keys.Tab: case Keys.Escape:
                case Keys.Home: case Keys.End: case Keys.PageUp: case Keys.PageDown:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            SheetView s = ActiveSheet;
            Keys code = keyData & Keys.KeyCode, mods = keyData & Keys.Modifiers;
            if (s != null && (Focused || ContainsFocus))
            {
                if (_editor != null)
                {
                    if (_editType != null && _editType.IsReservedKey(new KeyEventArgs(keyData))) return base.ProcessCmdKey(ref msg, keyData);
                    bool combo = _editor is ComboBox && ((ComboBox)_editor).DroppedDown;
                    if (code == Keys.Escape) { EndEdit(false); return true; }
                    if (!combo && (code == Keys.Enter || code == Keys.Tab || ((code == Keys.Up || code == Keys.Down) && !(_editor is ComboBox) && !(_editor is TextBoxBase && ((TextBoxBase)_editor).Multiline))))
                    {
                        object action = GetInputMap(InputMapMode.WhenAncestorOfFocused).Get(new Keystroke(code, mods)) ?? _focused.Get(new Keystroke(code, mods));
                        if (!EndEdit(true)) return true;
                        Perform(action);
                        return true;
                    }
                    return base.ProcessCmdKey(ref msg, keyData);
                }
                if (Focused)
                {
                    object act = GetInputMap(InputMapMode.WhenFocused).Get(new Keystroke(code, mods));
                    if (act == null && mods == Keys.Shift && code == Keys.Tab) act = SpreadActions.MoveToPreviousColumnWrap;
                    if (act != null && !ReferenceEquals(act, SpreadActions.None)) { Perform(act); return true; }
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            SheetView s = ActiveSheet;
            if (e.Handled || s == null || _editor != null || char.IsControl(e.KeyChar)) return;
            if (StartEdit(s.ActiveRowIndex, s.ActiveColumnIndex, e.KeyChar, false)) e.Handled = true;
        }

        /// <summary>Carries out an input-map action.</summary>
        private void Perform(object action)
        {
            SheetView s = ActiveSheet;
            if (s == null || action == null) return;
            int r = s.ActiveRowIndex, c = s.ActiveColumnIndex, rows = s.RowCount, cols = s.ColumnCount;
            string a = action.ToString();
            switch (a)
            {
                case "MoveToNextRow": Go(NextRow(r, 1), c); break;
                case "MoveToPreviousRow": Go(NextRow(r, -1), c); break;
                case "MoveToNextColumn": Go(r, NextCol(c, 1)); break;
                case "MoveToPreviousColumn": Go(r, NextCol(c, -1)); break;
                case "MoveToFirstColumn": Go(r, NextCol(-1, 1)); break;
                case "MoveToLastColumn": Go(r, NextCol(cols, -1)); break;
                case "MoveToNextPageOfRows": Go(Math.Min(rows - 1, r + VisibleRows()), c); break;
                case "MoveToPreviousPageOfRows": Go(Math.Max(0, r - VisibleRows()), c); break;
                case "MoveToNextColumnWrap":
                    {
                        int nc = NextCol(c, 1);
                        if (nc == c || nc < c) { int nr = NextRow(r, 1); if (nr != r) Go(nr, NextCol(-1, 1)); }
                        else Go(r, nc);
                        break;
                    }
                case "MoveToPreviousColumnWrap":
                    {
                        int nc = NextCol(c, -1);
                        if (nc == c || nc > c) { int nr = NextRow(r, -1); if (nr != r) Go(nr, NextCol(cols, -1)); }
                        else Go(r, nc);
                        break;
                    }
                case "MoveToNextRowWrap":
                    {
                        int nr = NextRow(r, 1);
                        if (nr == r) { int nc = NextCol(c, 1); if (nc != c) Go(NextRow(-1, 1), nc); }
                        else Go(nr, c);
                        break;
                    }
                case "MoveToPreviousRowWrap":
                    {
                        int nr = NextRow(r, -1);
                        if (nr == r) { int nc = NextCol(c, -1); if (nc != c) Go(NextRow(rows, -1), nc); }
                        else Go(nr, c);
                        break;
                    }
                case "StartEditing": StartEdit(r, c, null, false); break;
                case "StopEditing": EndEdit(true); break;
                case "CancelEditing": EndEdit(false); break;
                case "ClipboardCopy": if (AutoClipboard) CopySelection(false); break;
                case "ClipboardCut": if (AutoClipboard) CopySelection(true); break;
                case "ClipboardPaste": if (AutoClipboard) Paste(); break;
                case "ClearCell": if (Editable(s, r, c)) { s.SetValue(SheetView.Part.Body, r, c, null); if (Change != null) Change(this, new ChangeEventArgs(View, r, c)); } break;
            }
        }

        private int NextRow(int r, int step)
        {
            SheetView s = ActiveSheet;
            for (int n = r + step; n >= 0 && n < s.RowCount; n += step)
                if (RowH(n) > 0) return n;
            return r;
        }

        private int NextCol(int c, int step)
        {
            SheetView s = ActiveSheet;
            for (int n = c + step; n >= 0 && n < s.ColumnCount; n += step)
                if (ColW(n) > 0) return n;
            return c;
        }

        private void Go(int r, int c)
        {
            SheetView s = ActiveSheet;
            if (r < 0 || c < 0 || r >= s.RowCount || c >= s.ColumnCount) return;
            if (MoveActive(r, c))
            {
                Select(r, c, false, false);
                if (EditModePermanent) StartEdit(r, c, null, true);
            }
        }

        private void CopySelection(bool cut)
        {
            SheetView s = ActiveSheet;
            CellRange[] sel = s.GetSelections();
            CellRange b = sel.Length > 0 ? sel[sel.Length - 1] : new CellRange(s.ActiveRowIndex, s.ActiveColumnIndex, 1, 1);
            int r0 = Math.Max(0, b.Row), c0 = Math.Max(0, b.Column);
            int rc = b.RowCount < 0 ? s.RowCount : b.RowCount, cc = b.ColumnCount < 0 ? s.ColumnCount : b.ColumnCount;
            StringBuilder sb = new StringBuilder();
            for (int r = r0; r < r0 + rc; r++)
            {
                for (int c = c0; c < c0 + cc; c++)
                {
                    if (c > c0) sb.Append('\t');
                    sb.Append(s.GetText(SheetView.Part.Body, r, c));
                    if (cut && Editable(s, r, c)) s.SetValue(SheetView.Part.Body, r, c, null);
                }
                sb.Append("\r\n");
            }
            try { Clipboard.SetText(sb.ToString()); } catch (Exception ex) when (ex is System.Runtime.InteropServices.ExternalException || ex is ThreadStateException) { }
        }

        private void Paste()
        {
            SheetView s = ActiveSheet;
            string text;
            try { text = Clipboard.GetText(); } catch (Exception ex) when (ex is System.Runtime.InteropServices.ExternalException || ex is ThreadStateException) { return; }
            if (string.IsNullOrEmpty(text)) return;
            string[] lines = text.Replace("\r\n", "\n").TrimEnd('\n').Split('\n');
            int r0 = s.ActiveRowIndex, c0 = s.ActiveColumnIndex;
            int width = 0;
            foreach (string l in lines) width = Math.Max(width, l.Split('\t').Length);
            CellRange range = new CellRange(r0, c0, lines.Length, width);
            if (ClipboardPasting != null)
            {
                ClipboardPastingEventArgs pe = new ClipboardPastingEventArgs(range);
                ClipboardPasting(this, pe);
                if (pe.Handled) return;
            }
            for (int i = 0; i < lines.Length && r0 + i < s.RowCount; i++)
            {
                string[] parts = lines[i].Split('\t');
                for (int j = 0; j < parts.Length && c0 + j < s.ColumnCount; j++)
                    if (Editable(s, r0 + i, c0 + j)) s.SetText(SheetView.Part.Body, r0 + i, c0 + j, parts[j]);
            }
            if (ClipboardPasted != null) ClipboardPasted(this, new ClipboardPastedEventArgs(range));
        }

        #endregion

        #region editing

        private bool Editable(SheetView s, int row, int col)
        {
            if (!Enabled || !s.Enabled) return false;
            if (s.Protect && s.IsLocked(row, col)) return false;
            if (!s.CanFocus(row, col)) return false;
            switch (s.OperationMode)
            {
                case OperationMode.ReadOnly: case OperationMode.SingleSelect: case OperationMode.MultiSelect: case OperationMode.ExtendedSelect: return false;
            }
            return true;
        }

        /// <summary>
        /// Puts the cell type's editor over the cell with the cell's value. A typed character
        /// replaces the text.
        /// </summary>
        internal bool StartEdit(int row, int col, char? typed, bool selectAll)
        {
            SheetView s = ActiveSheet;
            if (s == null || _editor != null || row < 0 || col < 0 || row >= s.RowCount || col >= s.ColumnCount) return false;
            if (!Editable(s, row, col)) return false;
            ICellType ct = s.EffectiveCellType(SheetView.Part.Body, row, col) ?? _general;
            IEditor ed = ct as IEditor;
            if (ed == null || ct is CheckBoxCellType || ct is ButtonCellType) return false;
            if (EditModeStarting != null)
            {
                EditModeStartingEventArgs se = new EditModeStartingEventArgs(View, row, col);
                EditModeStarting(this, se);
                if (se.Cancel) return false;
            }
            Appearance a = CellAppearance(s, SheetView.Part.Body, row, col);
            BaseCellType bct = ct as BaseCellType;
            if (bct != null) bct.EditingSpread = this;
            Control c = ed.GetEditorControl(a, 1f);
            if (c == null) return false;
            _editType = ed; _editor = c; _editRow = row; _editCol = col;
            _editorSaidStop = _editorSaidCancel = _stored = _held = false;
            ed.EditingStopped += EditorStopped;
            ed.EditingCanceled += EditorCanceled;
            ed.SetEditorValue(s.GetValue(SheetView.Part.Body, row, col));
            if (typed.HasValue && c is TextBoxBase)
            {
                TextBoxBase tb = (TextBoxBase)c;
                tb.Text = typed.Value.ToString();
                tb.SelectionStart = tb.Text.Length;
            }
            PlaceEditor();
            if (!Controls.Contains(c)) Controls.Add(c);
            c.Visible = true;
            c.BringToFront();
            c.Focus();
            FpCombo combo = c as FpCombo;
            if (combo != null)
            {
                combo.DropDown += ComboDroppedDown;
                combo.DropDownClosed += ComboClosed;
                combo.SelectedIndexChanged += ComboSelected;
            }
            c.TextChanged += EditorTextChanged;
            c.Leave += EditorLeave;
            ed.StartEditing(EventArgs.Empty, selectAll && !typed.HasValue, AutoClipboard);
            Invalidate();
            if (EditModeOn != null && _editor != null) EditModeOn(this, EventArgs.Empty);
            return _editor != null;
        }

        private void PlaceEditor()
        {
            if (_editor == null) return;
            Rectangle r = CellRect(_editRow, _editCol);
            Rectangle d = DataRect();
            if (!d.IntersectsWith(r)) { _editor.Bounds = new Rectangle(-1000, -1000, r.Width, r.Height); return; }
            Rectangle b = new Rectangle(r.X, r.Y, Math.Max(1, r.Width - 1), Math.Max(1, r.Height - 1));
            if (_editor is ComboBox) _editor.SetBounds(b.X, b.Y, b.Width, 0, BoundsSpecified.X | BoundsSpecified.Y | BoundsSpecified.Width);
            else _editor.Bounds = b;
        }

        private void ComboDroppedDown(object sender, EventArgs e) { if (ComboDropDown != null) ComboDropDown(this, new EditorNotifyEventArgs(View, (Control)sender, _editRow, _editCol)); }
        private void ComboClosed(object sender, EventArgs e) { if (ComboCloseUp != null) ComboCloseUp(this, new EditorNotifyEventArgs(View, (Control)sender, _editRow, _editCol)); }
        private void ComboSelected(object sender, EventArgs e) { if (ComboSelChange != null) ComboSelChange(this, new EditorNotifyEventArgs(View, (Control)sender, _editRow, _editCol)); }
        private void EditorTextChanged(object sender, EventArgs e) { if (EditChange != null && _editor != null) EditChange(this, new EditorNotifyEventArgs(View, _editor, _editRow, _editCol)); }

        private void EditorStopped(object sender, EventArgs e)
        {
            // An editor that says it stopped while it is asked to stop has its value in the cell
            // before its own handlers go on (they read and may set the cell).
            if (_ending) { _editorSaidStop = true; if (!_stored) _stored = Store(); return; }
            Finish(true, false);
        }

        // An editor losing focus has its value in the cell before its own leave handling stops the edit
        // (its handlers read the cell) or cancels it (the cell gets its former value back).
        private void EditorLeave(object sender, EventArgs e)
        {
            if (_held) return;
            _before = ActiveSheet.GetValue(SheetView.Part.Body, _editRow, _editCol);
            _held = Store();
        }

        private void EditorCanceled(object sender, EventArgs e)
        {
            if (_ending) { _editorSaidCancel = true; return; }
            Finish(false, false);
        }

        /// <summary>
        /// Ends editing: commit asks the editor to stop (it may refuse, keeping the edit open)
        /// and stores its value in the cell; otherwise the edit is cancelled.
        /// </summary>
        internal bool EndEdit(bool commit)
        {
            if (_editor == null) return true;
            if (_ending) return true;
            // A committed edit first takes the focus off the editor, so the editor's own leave handling
            // (which may stop or cancel the edit) runs before it is asked to stop, as with a click elsewhere;
            // an editor refusing to stop gets the focus back, its cell the value it had.
            bool left = commit && _editor.ContainsFocus && Focus();
            if (_editor == null || Finish(commit, true)) return true;
            if (_held) { ActiveSheet.SetValue(SheetView.Part.Body, _editRow, _editCol, _before); _held = false; }
            if (left) _editor.Focus();
            return false;
        }

        private bool Finish(bool commit, bool askEditor)
        {
            if (_editor == null) return true;
            IEditor ed = _editType;
            _ending = true;
            try
            {
                if (askEditor)
                {
                    if (commit)
                    {
                        if (!ed.StopEditing()) return false;
                    }
                    else
                    {
                        ed.CancelEditing();
                        if (_editorSaidStop) commit = true;
                    }
                }
                SheetView s = ActiveSheet;
                int row = _editRow, col = _editCol;
                bool changed = commit && s != null && ((_stored || Store()) | _held);
                if (!commit && _held) s.SetValue(SheetView.Part.Body, row, col, _before);
                Control c = _editor;
                bool hadFocus = askEditor && c.ContainsFocus;
                ed.EditingStopped -= EditorStopped;
                ed.EditingCanceled -= EditorCanceled;
                c.TextChanged -= EditorTextChanged;
                c.Leave -= EditorLeave;
                FpCombo combo = c as FpCombo;
                if (combo != null)
                {
                    combo.DropDown -= ComboDroppedDown;
                    combo.DropDownClosed -= ComboClosed;
                    combo.SelectedIndexChanged -= ComboSelected;
                }
                _editor = null; _editType = null; _editRow = -1; _editCol = -1;
                if (hadFocus) Focus();
                Controls.Remove(c);
                BaseCellType bct = ed as BaseCellType;
                if (bct != null) bct.EditingSpread = null;
                Invalidate();
                if (EditModeOff != null) EditModeOff(this, EventArgs.Empty);
                if (changed && Change != null) Change(this, new ChangeEventArgs(View, row, col));
                return true;
            }
            finally
            {
                _ending = false;
            }
        }

        /// <summary>Stores the editor's value in the cell being edited; true when it changed the cell.</summary>
        private bool Store()
        {
            SheetView s = ActiveSheet;
            object val = _editType.GetEditorValue();
            if (SameValue(s.GetValue(SheetView.Part.Body, _editRow, _editCol), val)) return false;
            s.SetValue(SheetView.Part.Body, _editRow, _editCol, val);
            return true;
        }

        private static bool SameValue(object a, object b)
        {
            bool na = a == null || a is DBNull, nb = b == null || b is DBNull;
            if (na || nb) return na == nb;
            return a.Equals(b) || a.ToString() == b.ToString() && a.GetType() == b.GetType();
        }

        /// <summary>Opens a cell type's SubEditor for the cell being edited and stores what it returns.</summary>
        internal void RunSubEditor(EditBaseCellType ct, ISubEditor sub)
        {
            SheetView s = ActiveSheet;
            int row = _editRow >= 0 ? _editRow : s.ActiveRowIndex, col = _editCol >= 0 ? _editCol : s.ActiveColumnIndex;
            if (SubEditorOpening != null)
            {
                SubEditorOpeningEventArgs oe = new SubEditorOpeningEventArgs(View, row, col, sub);
                SubEditorOpening(this, oe);
                if (oe.Cancel) return;
            }
            Control c = sub.GetSubEditorControl();
            if (c == null) return;
            Rectangle cell = RectangleToScreen(CellRect(row, col));
            Form f = c as Form;
            if (f != null)
            {
                f.StartPosition = FormStartPosition.Manual;
                f.Location = sub.GetLocation(cell);
                f.ShowDialog(FindForm());
            }
            else
            {
                using (Form host = new Form())
                {
                    host.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                    host.StartPosition = FormStartPosition.Manual;
                    host.Location = sub.GetLocation(cell);
                    host.ClientSize = sub.GetPreferredSize();
                    c.Dock = DockStyle.Fill;
                    host.Controls.Add(c);
                    EventHandler close = (o, e) => host.Close();
                    sub.CloseUp += close;
                    host.ShowDialog(FindForm());
                    sub.CloseUp -= close;
                    host.Controls.Remove(c);
                }
            }
            object v = sub.GetValue();
            ct.SetEditorValue(v);
            bool changed = !SameValue(s.GetValue(SheetView.Part.Body, row, col), v);
            s.SetValue(SheetView.Part.Body, row, col, v);
            if (_editor != null && _editRow == row && _editCol == col) Finish(false, false);
            if (changed && Change != null) Change(this, new ChangeEventArgs(View, row, col));
            if (SubEditorClosed != null) SubEditorClosed(this, new SubEditorClosedEventArgs(View, row, col));
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void OnLeave(EventArgs e)
        {
            EndEdit(true);
            base.OnLeave(e);
        }

        #endregion
    }

    public enum VerticalPosition { Nearest, Top, Center, Bottom }
    public enum HorizontalPosition { Nearest, Left, Center, Right }
}
