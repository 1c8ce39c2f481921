// Stand-in for FarPoint Spread for WinForms: not the real library. Ranges and the selection
// model of a sheet.
using System;
using System.Collections.Generic;

namespace FarPoint.Win.Spread.Model
{
    public enum ReferenceStyle { A1, R1C1 }
    public enum SortIndicator { None, Ascending, Descending }
    public enum SelectionUnit { Cell, Row, Column }
    public enum SelectionPolicy { Single, Range, MultiRange }

    /// <summary>A block of cells. A RowCount or ColumnCount of -1 means the whole column or row.</summary>
    [Serializable]
    public class CellRange
    {
        public CellRange(int row, int column, int rowCount, int columnCount)
        {
            Row = row; Column = column; RowCount = rowCount; ColumnCount = columnCount;
        }
        public int Row { get; private set; }
        public int Column { get; private set; }
        public int RowCount { get; private set; }
        public int ColumnCount { get; private set; }

        public bool Contains(int row, int column)
        {
            return (Row < 0 || RowCount < 0 || (row >= Row && row < Row + RowCount))
                && (Column < 0 || ColumnCount < 0 || (column >= Column && column < Column + ColumnCount));
        }

        public override string ToString() { return string.Format("{0},{1} {2}x{3}", Row, Column, RowCount, ColumnCount); }
    }

    public interface ISheetSelectionModel
    {
        SelectionPolicy SelectionPolicy { get; set; }
        SelectionUnit SelectionUnit { get; set; }
        void SetSelection(int row, int column, int rowCount, int columnCount);
        void AddSelection(int row, int column, int rowCount, int columnCount);
        void ClearSelection();
        CellRange[] GetSelections();
        bool IsSelected(int row, int column);
        event EventHandler Changed;
    }

    /// <summary>The selected blocks of a sheet; the policy decides how many there may be.</summary>
    public class BaseSheetSelectionModel : ISheetSelectionModel
    {
        private readonly List<CellRange> _ranges = new List<CellRange>();

        public event EventHandler Changed;

        public SelectionPolicy SelectionPolicy { get; set; } = SelectionPolicy.MultiRange;
        public SelectionUnit SelectionUnit { get; set; }

        private CellRange Widen(int row, int column, int rowCount, int columnCount)
        {
            if (SelectionUnit == SelectionUnit.Row) return new CellRange(row, -1, rowCount, -1);
            if (SelectionUnit == SelectionUnit.Column) return new CellRange(-1, column, -1, columnCount);
            return new CellRange(row, column, rowCount, columnCount);
        }

        public virtual void SetSelection(int row, int column, int rowCount, int columnCount)
        {
            _ranges.Clear();
            AddSelection(row, column, rowCount, columnCount);
        }

        public virtual void AddSelection(int row, int column, int rowCount, int columnCount)
        {
            if (SelectionPolicy != SelectionPolicy.MultiRange) _ranges.Clear();
            if (SelectionPolicy == SelectionPolicy.Single)
            {
                if (rowCount > 1) rowCount = 1;
                if (columnCount > 1) columnCount = 1;
            }
            _ranges.Add(Widen(row, column, rowCount, columnCount));
            OnChanged();
        }

        public virtual void ClearSelection()
        {
            if (_ranges.Count == 0) return;
            _ranges.Clear();
            OnChanged();
        }

        public void RemoveSelection(int index)
        {
            if (index >= 0 && index < _ranges.Count) { _ranges.RemoveAt(index); OnChanged(); }
        }

        public CellRange[] GetSelections() { return _ranges.ToArray(); }

        public bool IsSelected(int row, int column)
        {
            foreach (CellRange r in _ranges) if (r.Contains(row, column)) return true;
            return false;
        }

        protected void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }
    }

    public class DefaultSheetSelectionModel : BaseSheetSelectionModel
    {
        public DefaultSheetSelectionModel() { }
    }

    /// <summary>The models of a sheet the callers replace.</summary>
    public class SheetModels
    {
        private ISheetSelectionModel _selection = new DefaultSheetSelectionModel();
        internal event EventHandler SelectionReplaced;

        public ISheetSelectionModel Selection
        {
            get { return _selection; }
            set
            {
                _selection = value ?? new DefaultSheetSelectionModel();
                if (SelectionReplaced != null) SelectionReplaced(this, EventArgs.Empty);
            }
        }
    }
}
