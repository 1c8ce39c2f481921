#region Header
// ReSharper disable InconsistentNaming
// ReSharper disable SuggestUseVarKeywordEvident
#endregion
using System;
using System.Drawing;
using System.Windows.Forms;
using QUAMERACustomMessageBox;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;

namespace InterestNet
{
    public sealed partial class ScheduleASpreadProcessing
    {
        #region Setup Grid
        private void SetupGrid()
        {
            // Typing into a cell replaces its contents instead of appending to them, and the cell
            // leaves edit mode once editing ends.
            _scheduleA.sprdSchA.EditModeReplace = true;
            _scheduleA.sprdSchA.EditModePermanent = false;
            _scheduleA.sprdSchA_Sheet1.RowHeader.Visible = false;
            _scheduleA.sprdSchA_Sheet1.ColumnHeader.Visible = true;
            _scheduleA.sprdSchA_Sheet1.ReferenceStyle = ReferenceStyle.R1C1;

            InputMap im = new InputMap();

            // Return is bound in both the WhenAncestorOfFocused and WhenFocused maps, so Enter
            // moves to the next column and wraps at the row end. This works both while a cell
            // editor is active and when the grid itself has focus.
            im = _scheduleA.sprdSchA.GetInputMap(InputMapMode.WhenAncestorOfFocused);
            im.Put(new Keystroke(Keys.Return, Keys.None), SpreadActions.MoveToNextColumnWrap);

            im = _scheduleA.sprdSchA.GetInputMap(InputMapMode.WhenFocused);
            im.Put(new Keystroke(Keys.Return, Keys.None), SpreadActions.MoveToNextColumnWrap);

            _scheduleA.sprdSchA_Sheet1.GrayAreaBackColor = Color.FromArgb(255, 255, 255);
            _scheduleA.sprdSchA_Sheet1.Rows[0].BackColor = Color.FromArgb(255, 255, 255);

            _scheduleA.sprdSchA.HorizontalScrollBarPolicy = ScrollBarPolicy.Never;
            _scheduleA.sprdSchA.VerticalScrollBarPolicy = ScrollBarPolicy.Always;

            // The body starts with a single row, so the height loop further down only sets the
            // height of the rows that exist at that point.
            _scheduleA.sprdSchA_Sheet1.Columns.Count = 7;
            _scheduleA.sprdSchA_Sheet1.Rows.Count = 1;

            _scheduleA.sprdSchA_Sheet1.ColumnHeader.DefaultStyle.Font = new Font("Arial", (float)(9), FontStyle.Bold);
            _scheduleA.sprdSchA_Sheet1.ColumnHeader.DefaultStyle.HorizontalAlignment = CellHorizontalAlignment.Center;

            // _penNo 101001 gets one header row and every other value gets two. For example,
            // 101002 gives two.
            _scheduleA.sprdSchA_Sheet1.ColumnHeader.Rows.Count = _penNo == 101001 ? 1 : 2;

            // For 101002, each of the seven columns gets a span of two header rows and one column
            // starting at header row 0, so every heading fills one double-height cell. Other
            // values apart from 101001 get two header rows but no spans.
            if (_penNo == 101002)
            {
                _scheduleA.sprdSchA_Sheet1.AddColumnHeaderSpanCell(0, 0, 2, 1);
                _scheduleA.sprdSchA_Sheet1.AddColumnHeaderSpanCell(0, 1, 2, 1);
                _scheduleA.sprdSchA_Sheet1.AddColumnHeaderSpanCell(0, 2, 2, 1);
                _scheduleA.sprdSchA_Sheet1.AddColumnHeaderSpanCell(0, 3, 2, 1);
                _scheduleA.sprdSchA_Sheet1.AddColumnHeaderSpanCell(0, 4, 2, 1);
                _scheduleA.sprdSchA_Sheet1.AddColumnHeaderSpanCell(0, 5, 2, 1);
                _scheduleA.sprdSchA_Sheet1.AddColumnHeaderSpanCell(0, 6, 2, 1);
            }
            // Columns 0 and 2 share the Col350Width value and columns 3 to 6 share Col1500Width.
            _scheduleA.sprdSchA_Sheet1.Columns[0].Width = _scheduleA.Col350Width;
            _scheduleA.sprdSchA_Sheet1.Columns[1].Width = _scheduleA.Col4950Width;
            _scheduleA.sprdSchA_Sheet1.Columns[2].Width = _scheduleA.Col350Width;
            _scheduleA.sprdSchA_Sheet1.Columns[3].Width = _scheduleA.Col1500Width;
            _scheduleA.sprdSchA_Sheet1.Columns[4].Width = _scheduleA.Col1500Width;
            _scheduleA.sprdSchA_Sheet1.Columns[5].Width = _scheduleA.Col1500Width;
            _scheduleA.sprdSchA_Sheet1.Columns[6].Width = _scheduleA.Col1500Width;

            foreach (Row r in _scheduleA.sprdSchA_Sheet1.Rows)
            {
                _scheduleA.sprdSchA_Sheet1.Rows[r.Index].Height = _gridRowHeight;
            }

            // Columns 0 to 2 are locked text columns. Column 0 accepts at most 12 characters and
            // is centred.
            var tct = new TextCellType { MaxLength = 12 };
            _scheduleA.sprdSchA_Sheet1.Columns[0].HorizontalAlignment = CellHorizontalAlignment.Center;
            _scheduleA.sprdSchA_Sheet1.Columns[0].CellType = tct;
            _scheduleA.sprdSchA_Sheet1.Columns[0].Locked = true;

            tct = new TextCellType { MaxLength = 50 };
            _scheduleA.sprdSchA_Sheet1.Columns[1].CellType = tct;
            _scheduleA.sprdSchA_Sheet1.Columns[1].Locked = true;

            _scheduleA.sprdSchA_Sheet1.Columns[2].HorizontalAlignment = CellHorizontalAlignment.Center;
            // Column 2 reuses the same 50-character TextCellType instance assigned to column 1.
            _scheduleA.sprdSchA_Sheet1.Columns[2].CellType = tct;
            _scheduleA.sprdSchA_Sheet1.Columns[2].Locked = true;

            // One NumberCellType instance is shared by columns 3 to 6. It shows two decimals and
            // thousands separators, limits values to ±999999999999.99 and shows negatives in red,
            // so 1234.5 displays as 1,234.50 under a comma-grouping regional format.
            var tc = new NumberCellType { DecimalPlaces = 2, LeadingZero = LeadingZero.UseRegional, MaximumValue = 999999999999.99, MinimumValue = -999999999999.99, NegativeFormat = NegativeFormat.UseRegional, NegativeRed = true, ShowSeparator = true };
            _scheduleA.sprdSchA_Sheet1.Columns[3].CellType = tc;
            _scheduleA.sprdSchA_Sheet1.Columns[4].CellType = tc;
            _scheduleA.sprdSchA_Sheet1.Columns[5].CellType = tc;
            _scheduleA.sprdSchA_Sheet1.Columns[6].CellType = tc;
            _scheduleA.sprdSchA_Sheet1.Columns[3].VerticalAlignment = CellVerticalAlignment.Bottom;
            _scheduleA.sprdSchA_Sheet1.Columns[4].VerticalAlignment = CellVerticalAlignment.Bottom;
            _scheduleA.sprdSchA_Sheet1.Columns[5].VerticalAlignment = CellVerticalAlignment.Bottom;
            _scheduleA.sprdSchA_Sheet1.Columns[6].VerticalAlignment = CellVerticalAlignment.Bottom;
        }
        #endregion
        #region Worker Area
        /// <summary>
        /// The checked option button sets _partNo to 1 or 2, or to 3 when neither of the first two
        /// is checked. The method then resizes the grid and runs Calculate, and loads the grid and
        /// sets the selection only if _bailOut is still false. Last, it shows the two adjustment
        /// warning labels only for _penNo 101001.
        /// </summary>
        private void ProcessingParts()
        {
            _partNo = _scheduleA.rbOption1.Checked ? 1 : (_scheduleA.rbOption2.Checked ? 2 : 3);
            // due to code changes, this must be swapped to use back at the library
            if (_formYear >= 2003 && _penNo == 101001)
            {
                // Parts 1 and 2 are exchanged and part 3 is kept, so option 1 yields _partNo 2 and
                // option 2 yields 1.
                _partNo = _partNo == 1 ? 2 : (_partNo == 2 ? 1 : _partNo);
            }

            ResizeGrid();
            // _bailOut is reset here so that only a true value raised during this Calculate call
            // skips LoadGrid and SetSelection.
            _bailOut = false;

            Calculate();
            if (_bailOut) return;
            LoadGrid();
            SetSelection();

            if (_penNo == 101001)
            {
                _scheduleA.lblAdjustmentwarning.Visible = true;
                _scheduleA.lblAdjustmentwarning2.Visible = true;
            }
            else
            {
                _scheduleA.lblAdjustmentwarning.Visible = false;
                _scheduleA.lblAdjustmentwarning2.Visible = false;
            }
        }

        /// <summary>
        /// The method unlocks columns 3 and above in every current row, while columns 0 to 2 stay
        /// locked by their column setting. It then hands the filling of the grid to exactly one
        /// loader chosen by _formYear and _penNo; the first matching branch runs and returns.
        /// </summary>
        private void LoadGrid()
        {
            foreach (Row r in _scheduleA.sprdSchA_Sheet1.Rows)
            {
                foreach (Column c in _scheduleA.sprdSchA_Sheet1.Columns)
                {
                    if (c.Index != 0 && c.Index != 1 && c.Index != 2)
                    {
                        _scheduleA.sprdSchA_Sheet1.Cells[r.Index, c.Index].Locked = false;
                    }
                }
            }

            // For 101001 the year tests run from newest to oldest. A year of 2010 is caught by the
            // >= 2007 test before the >= 2006 test, so only 2006 itself reaches LoadGrid2006Corp.
            if (_formYear >= 2007 && _penNo == 101001)
            {
                LoadGrid2007Corp();
                return;
            }
            if (_formYear >= 2006 && _penNo == 101001)
            {
                LoadGrid2006Corp();
                return;
            }
            // InList tests membership of _formYear in the given array. Years 2003 to 2005 share
            // one loader and 2001 to 2002 share another.
            if (InList(_formYear, new[] { 2003, 2004, 2005 }) && _penNo == 101001)
            {
                LoadGrid2003Corp();
                return;
            }
            if (InList(_formYear, new[] { 2001, 2002 }) && _penNo == 101001)
            {
                LoadGrid2002Corp();
                return;
            }
            if (_formYear == 2000 && _penNo == 101001)
            {
                LoadGrid2000Corp();
                return;
            }
            // For 101002, years 2001 through 2017 all use LoadGrid2002Ind, 2018 and 2000 each have
            // their own loader, and 2019 or later uses LoadGrid2019Ind.
            if (_formYear >= 2001 && _formYear < 2018 && _penNo == 101002)
            {
                LoadGrid2002Ind();
                return;
            }
            if (_formYear == 2018 && _penNo == 101002)
            {
                LoadGrid2018Ind();
                return;
            }
            if (_formYear >= 2019 && _penNo == 101002)
            {
                LoadGrid2019Ind();
                return;
            }
            if (_formYear == 2000 && _penNo == 101002)
            {
                LoadGrid2000Ind();
                return;
            }

            // This point is reached by years before 2000 or by any _penNo other than 101001 and
            // 101002. The form label depends only on whether _penNo is 101001, so every other
            // value gets the second label. The box is modal and owned by _scheduleA, and no loader
            // runs.
            var _iMsg = "Form year " + _formYear + " is not available for the form " + (_penNo == 101001 ? "2220 Schedule A" : "2210 Schedule AI") + ".  Please contact support for assistance in obtaining a program update.";
            QUAMERAMessageBox.Show(_scheduleA, _iMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion
    }
}
