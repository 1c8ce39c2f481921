// Stand-in for FarPoint Spread for WinForms: not the real library. Event arguments and
// handlers the grid raises.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Win.Spread
{
    /// <summary>
    /// Event argument classes and handler delegates that the grid uses to report clicks, cell entry
    /// and exit, edits, combo and button use, selection, column resizing, text tips, clipboard
    /// paste, drag fill and sub-editors. Most arguments hold the view, row and column as read-only
    /// values. Some have settable members (Cancel, Handled, NewRow and NewColumn, TipText and
    /// ShowTip), and FpSpread reads these back after its handlers return to decide what it does
    /// next.
    /// </summary>
    public enum FillDirection { Up, Down, Left, Right }

    /// <summary>Columns whose width the user changed.</summary>
    public class ColumnWidthChangeExtents
    {
        public ColumnWidthChangeExtents(int firstColumn, int lastColumn) { FirstColumn = firstColumn; LastColumn = lastColumn; }
        public int FirstColumn { get; private set; }
        public int LastColumn { get; private set; }
    }

    public class CellClickEventArgs : EventArgs
    {
        public CellClickEventArgs(SpreadView view, int row, int column, int x, int y, MouseButtons button, bool columnHeader, bool rowHeader)
        {
            View = view; Row = row; Column = column; X = x; Y = y; Button = button; ColumnHeader = columnHeader; RowHeader = rowHeader;
        }
        public CellClickEventArgs(SpreadView view, int row, int column, int x, int y, MouseButtons button, bool columnHeader, bool rowHeader, bool columnFooter)
            : this(view, row, column, x, y, button, columnHeader, rowHeader)
        {
            ColumnFooter = columnFooter;
        }
        public SpreadView View { get; private set; }
        public int Row { get; private set; }
        public int Column { get; private set; }
        public bool ColumnFooter { get; private set; }
        public int X { get; private set; }
        public int Y { get; private set; }
        public MouseButtons Button { get; private set; }
        public bool ColumnHeader { get; private set; }
        public bool RowHeader { get; private set; }
        public bool Cancel { get; set; }
    }

    public class ChangeEventArgs : EventArgs
    {
        public ChangeEventArgs(SpreadView view, int row, int column) { View = view; Row = row; Column = column; }
        public SpreadView View { get; private set; }
        public int Row { get; private set; }
        public int Column { get; private set; }
    }

    public class EditorNotifyEventArgs : EventArgs
    {
        public EditorNotifyEventArgs(SpreadView view, Control editingControl, int row, int column)
        {
            View = view; EditingControl = editingControl; Row = row; Column = column;
        }
        public SpreadView View { get; private set; }
        public Control EditingControl { get; private set; }
        public int Row { get; private set; }
        public int Column { get; private set; }
    }

    public class EnterCellEventArgs : EventArgs
    {
        public EnterCellEventArgs(SpreadView view, int row, int column) { View = view; Row = row; Column = column; }
        public SpreadView View { get; private set; }
        public int Row { get; private set; }
        public int Column { get; private set; }
    }

    public class LeaveCellEventArgs : EventArgs
    {
        public LeaveCellEventArgs(SpreadView view, int row, int column, int newRow, int newColumn)
        {
            View = view; Row = row; Column = column; NewRow = newRow; NewColumn = newColumn;
        }
        public SpreadView View { get; private set; }
        public int Row { get; private set; }
        public int Column { get; private set; }
        /// <summary>Where the active cell goes; a handler may change it.</summary>
        public int NewRow { get; set; }
        public int NewColumn { get; set; }
        public bool Cancel { get; set; }
    }

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(SpreadView view, CellRange range) { View = view; Range = range; }
        public SpreadView View { get; private set; }
        public CellRange Range { get; private set; }
    }

    public class ColumnWidthChangedEventArgs : EventArgs
    {
        public ColumnWidthChangedEventArgs(ArrayList columnList) { ColumnList = columnList; }
        public ArrayList ColumnList { get; private set; }
    }

    public class ColumnWidthChangingEventArgs : CancelEventArgs
    {
        public ColumnWidthChangingEventArgs(ArrayList columnList) { ColumnList = columnList; }
        public ArrayList ColumnList { get; private set; }
    }

    public class TextTipFetchEventArgs : EventArgs
    {
        public TextTipFetchEventArgs(SpreadView view, int row, int column, bool columnHeader, bool rowHeader)
        {
            View = view; Row = row; Column = column; ColumnHeader = columnHeader; RowHeader = rowHeader;
        }
        public SpreadView View { get; private set; }
        public int Row { get; private set; }
        public int Column { get; private set; }
        public bool ColumnHeader { get; private set; }
        public bool RowHeader { get; private set; }
        public string TipText { get; set; }
        public bool ShowTip { get; set; }
        public bool WrapText { get; set; }
        public int TipWidth { get; set; }
    }

    public class ClipboardPastingEventArgs : EventArgs
    {
        public ClipboardPastingEventArgs(CellRange cellRange) { CellRange = cellRange; }
        public CellRange CellRange { get; private set; }
        public bool Handled { get; set; }
    }

    public class ClipboardPastedEventArgs : EventArgs
    {
        public ClipboardPastedEventArgs(CellRange cellRange) { CellRange = cellRange; }
        public CellRange CellRange { get; private set; }
    }

    public class DragFillBlockEventArgs : EventArgs
    {
        public DragFillBlockEventArgs(CellRange range, FillDirection direction, int count) { Range = range; Direction = direction; NumberToCopy = count; }
        public CellRange Range { get; private set; }
        public FillDirection Direction { get; private set; }
        public int NumberToCopy { get; private set; }
        public bool Cancel { get; set; }
    }

    public class DragFillBlockCompletedEventArgs : EventArgs
    {
        public DragFillBlockCompletedEventArgs(int rowBegin, int columnBegin, int rowEnd, int columnEnd, FillDirection direction, int numberToCopy)
        {
            RowBegin = rowBegin; ColumnBegin = columnBegin; RowEnd = rowEnd; ColumnEnd = columnEnd; Direction = direction; NumberToCopy = numberToCopy;
        }
        public int RowBegin { get; private set; }
        public int ColumnBegin { get; private set; }
        public int RowEnd { get; private set; }
        public int ColumnEnd { get; private set; }
        public FillDirection Direction { get; private set; }
        public int NumberToCopy { get; private set; }
    }

    public class SubEditorOpeningEventArgs : CancelEventArgs
    {
        public SubEditorOpeningEventArgs(SpreadView view, int row, int column, ISubEditor subEditor)
        {
            View = view; Row = row; Column = column; SubEditor = subEditor;
        }
        public SpreadView View { get; private set; }
        public int Row { get; private set; }
        public int Column { get; private set; }
        public ISubEditor SubEditor { get; private set; }
    }

    public class SubEditorClosedEventArgs : EventArgs
    {
        public SubEditorClosedEventArgs(SpreadView view, int row, int column) { View = view; Row = row; Column = column; }
        public SpreadView View { get; private set; }
        public int Row { get; private set; }
        public int Column { get; private set; }
    }

    public class EditModeStartingEventArgs : CancelEventArgs
    {
        public EditModeStartingEventArgs(SpreadView view, int row, int column) { View = view; Row = row; Column = column; }
        public SpreadView View { get; private set; }
        public int Row { get; private set; }
        public int Column { get; private set; }
    }

    public delegate void CellClickEventHandler(object sender, CellClickEventArgs e);
    public delegate void ChangeEventHandler(object sender, ChangeEventArgs e);
    public delegate void EditorNotifyEventHandler(object sender, EditorNotifyEventArgs e);
    public delegate void EnterCellEventHandler(object sender, EnterCellEventArgs e);
    public delegate void LeaveCellEventHandler(object sender, LeaveCellEventArgs e);
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
    public delegate void ColumnWidthChangedEventHandler(object sender, ColumnWidthChangedEventArgs e);
    public delegate void ColumnWidthChangingEventHandler(object sender, ColumnWidthChangingEventArgs e);
    public delegate void TextTipFetchEventHandler(object sender, TextTipFetchEventArgs e);
    public delegate void ClipboardPastingEventHandler(object sender, ClipboardPastingEventArgs e);
    public delegate void ClipboardPastedEventHandler(object sender, ClipboardPastedEventArgs e);
    public delegate void DragFillBlockEventHandler(object sender, DragFillBlockEventArgs e);
    public delegate void DragFillBlockCompletedEventHandler(object sender, DragFillBlockCompletedEventArgs e);
    public delegate void SubEditorOpeningEventHandler(object sender, SubEditorOpeningEventArgs e);
    public delegate void SubEditorClosedEventHandler(object sender, SubEditorClosedEventArgs e);
    public delegate void EditModeStartingEventHandler(object sender, EditModeStartingEventArgs e);
}
