using ProductLicensingForms;
using InterestNet;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

namespace InterestNet
{
    public sealed partial class ScheduleASpreadProcessing
    {
        #region LoadGrid2006Corp
        /// <summary>
        /// Writes into _scheduleA.sprdSchA_Sheet1 and never changes its RowCount or ColumnCount.
        /// The sheet must already hold enough rows for the chosen part: 12 for part 1, 27 for part
        /// 2 and 8 for part 3. It also needs at least 7 columns. Column 0 carries the line label,
        /// column 1 the description and column 2 the short line number. Columns 3 to 6 hold the
        /// four period values (a) to (d). If _partNo is not 1, 2 or 3, only the header and the
        /// reset pass run.
        /// </summary>
        private void LoadGrid2006Corp()
        {
            // Shared cursors reused by every block below. Each block assigns rowIndex explicitly,
            // so blocks do not depend on the value left by the block before them.
            int rowIndex = 0;
            int colIndex = 0;

            // Row heights are multiples of _gridRowHeight. If _gridRowHeight were 20, a two-line
            // row would be 40. A long-text row would be 60 with the standard font and 80 when
            // _ind.LargeFont is true.
            const int HEADER_ROW_HEIGHT_IN_COUNT = 2;
            const int HEADER_ROW_HEIGHT_IN_COUNT_LARGE = 4;
            const int STANDARD_ROW_HEIGHT_IN_COUNT = 3;

            // Wrapping text format for long descriptions and multi-part labels. With
            // StringTrimming.None the text is not cut off with an ellipsis, so the taller rows set
            // below can show all of it.
            TextCellType txtCT = new TextCellType();
            txtCT.WordWrap = true;
            txtCT.StringTrim = StringTrimming.None;

            // Plain text format with default settings. It is put on the header rows of the period
            // columns so that labels such as "First 3 Months" are not treated as numbers.
            TextCellType txtCT1 = new TextCellType();

            NumberCellType numCT6 = new NumberCellType();
            numCT6.DecimalPlaces = 5;
            numCT6.LeadingZero = LeadingZero.No;
            numCT6.MaximumValue = 99999999.99999;
            numCT6.MinimumValue = -99999999.99999;
            numCT6.NegativeFormat = NegativeFormat.Parentheses;
            numCT6.NegativeRed = true;

            NumberCellType numCT8 = new NumberCellType();
            numCT8.DecimalPlaces = 6;
            numCT8.LeadingZero = LeadingZero.No;
            numCT8.MaximumValue = 99999999.999999;
            numCT8.MinimumValue = -99999999.999999;
            numCT8.NegativeFormat = NegativeFormat.Parentheses;
            numCT8.NegativeRed = true;

            // Currency-style format with two decimal places and a thousands separator. Its limit
            // is plus or minus 999,999,999,999.99, so 1234.5 shows as 1,234.50. Negative values
            // are shown in red parentheses.
            NumberCellType numCT10 = new NumberCellType();
            numCT10.DecimalPlaces = 2;
            numCT10.LeadingZero = LeadingZero.No;
            numCT10.MaximumValue = 999999999999.99;
            numCT10.MinimumValue = -999999999999.99;
            numCT10.NegativeFormat = NegativeFormat.Parentheses;
            numCT10.NegativeRed = true;
            numCT10.ShowSeparator = true;

            PercentCellType pctCT10 = new PercentCellType();
            pctCT10.PercentSign = "%";
            pctCT10.PositiveFormat = PercentPositiveFormat.NumberWithinSpace;

            rowIndex = 0;
            // Header row 0, column 1 shows whatever GridHeaderObj.ToString() returns. Columns 3 to
            // 6 get the column letters (a) to (d), which the descriptions in the rows below refer
            // to.
            _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[rowIndex, 1].Value = GridHeaderObj.ToString();
            _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[rowIndex, 3].Value = "(a)";
            _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[rowIndex, 4].Value = "(b)";
            _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[rowIndex, 5].Value = "(c)";
            _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[rowIndex, 6].Value = "(d)";

            // Reset pass over every row of the sheet. It sets each row to the base height and
            // paints columns 3 onward white, so the branches below start from a uniform layout.
            // Without it, rows that a branch does not touch would keep their earlier height and
            // shading. It does not clear values, cell types or the Locked flag, so those carry
            // over unless a branch sets them.
            for (rowIndex = 0; rowIndex < _scheduleA.sprdSchA_Sheet1.RowCount; rowIndex++)
            {
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight;
                // Columns 0 to 2 hold labels and are not repainted here. Only the value columns
                // are reset, up to the sheet's last column.
                for (colIndex = 3; colIndex < _scheduleA.sprdSchA_Sheet1.ColumnCount; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = Color.FromArgb(255, 255, 255);
                }
            }

            rowIndex = 0;

            if (_partNo == 1)
            {
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "20";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Annualization periods (see instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "20";

                // Shades, blanks and locks the four period cells of row 0 before their text is
                // written. Later in this block the cells receive the month headings.
                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Value = "";
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                }

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = txtCT1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = txtCT1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = txtCT1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = txtCT1;

                // The month count for each column comes from the HeadOne to HeadFour fields of the
                // "line1" record. If HeadOne held 3, column (a) would read "First 3 Months". The
                // record is looked up again for every cell.
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = "First " + _schASpreadLines.FindByLineNum("line1").HeadOne + " Months";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = "First " + _schASpreadLines.FindByLineNum("line1").HeadTwo + " Months";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = "First " + _schASpreadLines.FindByLineNum("line1").HeadThree + " Months";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = "First " + _schASpreadLines.FindByLineNum("line1").HeadFour + " Months";

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].HorizontalAlignment = CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].HorizontalAlignment = CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].HorizontalAlignment = CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].HorizontalAlignment = CellHorizontalAlignment.Center;

                rowIndex = 1;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * HEADER_ROW_HEIGHT_IN_COUNT;

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "21";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = txtCT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Enter taxable income for each annualization period (see instructions)";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "21";
                // Taxable income for each period, read from _schACorp. The row is not shaded or
                // locked here, so it keeps whatever state the reset and earlier loads left.
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schACorp.ATaxIncP1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schACorp.ATaxIncP2;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schACorp.ATaxIncP3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schACorp.ATaxIncP4;

                rowIndex = 2;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "22";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Annualization amounts (see instructions)";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "22";

                // The five-decimal format is applied before the values are written, so the values
                // from the "line3" record display with that precision.
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numCT6;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numCT6;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numCT6;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numCT6;

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line3").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line3").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line3").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line3").ValueFour;

                // The same shade-and-lock loop follows every looked-up row. Covering columns 3 to
                // 6 marks all four period cells as computed and stops them being edited.
                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                }

                rowIndex = 3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "23";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Annualized taxable income.  Multiply line 21 by line 22.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "23";

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line4").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line4").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line4").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line4").ValueFour;

                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                }

                rowIndex = 4;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * (_ind.LargeFont ? HEADER_ROW_HEIGHT_IN_COUNT_LARGE : STANDARD_ROW_HEIGHT_IN_COUNT);

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "24";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = txtCT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Figure the tax on the amount in each column on line 23 using the instructions for Form 1120, Schedule J, line 3 (or the comparable line of the tax return).";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "24";

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line5").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line5").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line5").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line5").ValueFour;

                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                }

                rowIndex = 5;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "25";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = txtCT;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * HEADER_ROW_HEIGHT_IN_COUNT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Enter any alternative minimum tax for each payment period (see instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "25";

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numCT10;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numCT10;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numCT10;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numCT10;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].HorizontalAlignment = CellHorizontalAlignment.Right;

                // Alternative minimum tax for each period, read from _schACorp. The row is not
                // locked here.
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schACorp.AAMTP1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schACorp.AAMTP2;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schACorp.AAMTP3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schACorp.AAMTP4;

                rowIndex = 6;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "26";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = txtCT;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * HEADER_ROW_HEIGHT_IN_COUNT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Enter other taxes for each payment period (see instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "26";

                // Other taxes for each period, read from _schACorp. No cell type is set on this
                // row, so these cells keep the format they already had.
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schACorp.AOthTaxP1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schACorp.AOthTaxP2;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schACorp.AOthTaxP3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schACorp.AOthTaxP4;

                rowIndex = 7;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "27";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Total tax.  Add lines 24 through 26.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "27";

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line7").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line7").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line7").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line7").ValueFour;

                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                }

                rowIndex = 8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "28";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = txtCT;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * HEADER_ROW_HEIGHT_IN_COUNT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "For each period, enter the same type of credits as allowed on Form 2220, lines 1 and 2c (see instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "28";

                // Credits for each period, read from _schACorp. As with the other rows filled from
                // _schACorp, this row is not shaded or locked.
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schACorp.ACredP1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schACorp.ACredP2;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schACorp.ACredP3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schACorp.ACredP4;

                rowIndex = 9;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "29";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = txtCT;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * HEADER_ROW_HEIGHT_IN_COUNT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Total tax after credits.  Subtract line 28 from line 27.  If zero or less, enter -0-.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "29";

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numCT10;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numCT10;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numCT10;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numCT10;

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line9").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line9").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line9").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line9").ValueFour;
                
                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                }

                rowIndex = 10;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "30";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Applicable percentage.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "30";

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = pctCT10;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = pctCT10;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = pctCT10;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = pctCT10;

                // The "line10" values are divided by 100 before storage, because the percent cell
                // shows a fraction as a percentage. With a fractional value type, a stored 25
                // becomes 0.25 in the cell.
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line10").ValueOne / 100;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line10").ValueTwo / 100;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line10").ValueThree / 100;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line10").ValueFour / 100;

                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                    // The percentages are centred, unlike the amount rows.
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].HorizontalAlignment = CellHorizontalAlignment.Center;
                }


                rowIndex = 11;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "31";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Multiply line 29 by line 30.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "31";

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numCT10;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numCT10;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numCT10;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numCT10;

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line11").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line11").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line11").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line11").ValueFour;

                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                }
            }
            else if (_partNo == 2)
            {
                rowIndex = 0;
                // The label columns of row 0 are blanked so that text from an earlier layout does
                // not remain above the period headings.
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = txtCT1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = txtCT1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = txtCT1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = txtCT1;

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = "First 3 Months";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = "First 5 Months";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = "First 8 Months";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = "First 11 Months";

                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].HorizontalAlignment = CellHorizontalAlignment.Center;
                }

                rowIndex = 1;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * HEADER_ROW_HEIGHT_IN_COUNT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].CellType = txtCT;
                // Column 0 uses the wrapping format, and its label puts the line number and the
                // sub-letter in one cell. Column 2 holds the compact form "1a".
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "1    a";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = txtCT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Enter taxable income for the following periods: Tax year beginning in " + (_formYear - 3).ToString();
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "1a";
                // On tall rows the short line number in column 2 sits at the bottom, level with
                // the values.
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].VerticalAlignment = CellVerticalAlignment.Bottom;

                // Taxable income for the earliest prior year, one value per period, read from
                // _schACorp.
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schACorp.STaxIncA1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schACorp.STaxIncA2;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schACorp.STaxIncA3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schACorp.STaxIncA4;

                rowIndex = 2;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "    b";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Tax year beginning in " + (_formYear - 2).ToString();
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "1b";

                // The two-decimal money format is set on row 2 only. The other income rows in this
                // part keep whatever cell type they already had.
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numCT10;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numCT10;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numCT10;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numCT10;

                // Taxable income for the middle prior year, read from _schACorp.
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schACorp.STaxIncB1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schACorp.STaxIncB2;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schACorp.STaxIncB3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schACorp.STaxIncB4;

                rowIndex = 3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "    c";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Tax year beginning in " + (_formYear - 1).ToString();
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "1c";

                // Taxable income for the most recent prior year, read from _schACorp. No cell type
                // is set on this row.
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schACorp.STaxIncC1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schACorp.STaxIncC2;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schACorp.STaxIncC3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schACorp.STaxIncC4;

                rowIndex = 4;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].CellType = txtCT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "2";
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * HEADER_ROW_HEIGHT_IN_COUNT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = txtCT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Enter taxable income for each period for the tax year beginning in " + _formYear.ToString() + ".";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "2";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].VerticalAlignment = CellVerticalAlignment.Bottom;

                // Current-year taxable income for each period, read from _schACorp.
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schACorp.STaxIncD1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schACorp.STaxIncD2;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schACorp.STaxIncD3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schACorp.STaxIncD4;

                rowIndex = 5;

                // Row 5 is a second sub-header. Its label cells are blanked and its period cells
                // get plain text, like row 0.
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = txtCT1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = txtCT1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = txtCT1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = txtCT1;

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = "First 4 Months";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = "First 6 Months";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = "First 9 Months";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = "Entire Year";

                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].HorizontalAlignment = CellHorizontalAlignment.Center;
                }

                rowIndex = 6;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * HEADER_ROW_HEIGHT_IN_COUNT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].CellType = txtCT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "3    a";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = txtCT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Enter taxable income for the following periods: Tax year beginning in " + (_formYear - 3).ToString();
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "3a";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].VerticalAlignment = CellVerticalAlignment.Bottom;

                // Taxable income for the earliest prior year over the periods in row 5, read from
                // _schACorp.
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schACorp.STaxIncE1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schACorp.STaxIncE2;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schACorp.STaxIncE3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schACorp.STaxIncE4;

                rowIndex = 7;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "    b";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Tax year beginning in " + (_formYear - 2).ToString();
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "3b";

                // Taxable income for the middle prior year over the periods in row 5, read from
                // _schACorp.
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schACorp.STaxIncF1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schACorp.STaxIncF2;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schACorp.STaxIncF3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schACorp.STaxIncF4;

                rowIndex = 8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "    c";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Tax year beginning in " + (_formYear - 1).ToString();
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "3c";

                // Taxable income for the most recent prior year over the periods in row 5, read
                // from _schACorp.
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schACorp.STaxIncG1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schACorp.STaxIncG2;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schACorp.STaxIncG3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schACorp.STaxIncG4;

                rowIndex = 9;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * HEADER_ROW_HEIGHT_IN_COUNT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "4";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = txtCT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Divide the amount in each column on line 1a by the amount in column (d) on line 3a.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "4";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].VerticalAlignment = CellVerticalAlignment.Bottom;

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numCT8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numCT8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numCT8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numCT8;

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line17").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line17").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line17").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line17").ValueFour;

                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                }

                rowIndex = 10;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * HEADER_ROW_HEIGHT_IN_COUNT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "5";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = txtCT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Divide the amount in each column on line 1b by the amount in column (d) on line 3b.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "5";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].VerticalAlignment = CellVerticalAlignment.Bottom;

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numCT8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numCT8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numCT8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numCT8;

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].HorizontalAlignment = CellHorizontalAlignment.Right;

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line18").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line18").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line18").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line18").ValueFour;

                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                }

                rowIndex = 11;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * HEADER_ROW_HEIGHT_IN_COUNT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "6";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = txtCT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Divide the amount in each column on line 1c by the amount in column (d) on line 3c.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "6";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].VerticalAlignment = CellVerticalAlignment.Bottom;

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numCT8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numCT8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numCT8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numCT8;

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line19").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line19").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line19").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line19").ValueFour;

                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                }

                rowIndex = 12;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "7";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Add lines 4 through 6.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "7";

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numCT8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numCT8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numCT8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numCT8;

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line20").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line20").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line20").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line20").ValueFour;

                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                }

                rowIndex = 13;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "8";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Divide line 7 by 3.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "8";

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numCT8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numCT8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numCT8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numCT8;

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line21").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line21").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line21").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line21").ValueFour;

                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                }

                rowIndex = 14;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "9";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Divide line 2 by line 8.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "9";

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line22").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line22").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line22").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line22").ValueFour;

                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                }

                rowIndex = 15;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * (_ind.LargeFont ? HEADER_ROW_HEIGHT_IN_COUNT_LARGE : STANDARD_ROW_HEIGHT_IN_COUNT);
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "10";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = txtCT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Figure the tax on the amount in each column on line 9 using the instructions for Form 1120, Schedule J, line 2 (or the comparable line of the return).";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "10";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].VerticalAlignment = CellVerticalAlignment.Bottom;

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line23").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line23").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line23").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line23").ValueFour;

                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                }

                rowIndex = 16;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * HEADER_ROW_HEIGHT_IN_COUNT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "11a";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = txtCT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Divide the amount in columns (a) through (c) on line 3a by the amount in column (d) on line 3a.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "11a";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].VerticalAlignment = CellVerticalAlignment.Bottom;

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numCT8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numCT8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numCT8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numCT8;

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line24").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line24").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line24").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = "";

                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                }

                rowIndex = 17;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * HEADER_ROW_HEIGHT_IN_COUNT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "    b";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = txtCT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Divide the amount in columns (a) through (c) on line 3b by the amount in column (d) on line 3b.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "11b";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].VerticalAlignment = CellVerticalAlignment.Bottom;

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numCT8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numCT8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numCT8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numCT8;

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line25").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line25").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line25").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = "";

                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                }

                rowIndex = 18;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * HEADER_ROW_HEIGHT_IN_COUNT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "    c";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = txtCT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Divide the amount in columns (a) through (c) on line 3c by the amount in column (d) on line 3c.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "11c";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].VerticalAlignment = CellVerticalAlignment.Bottom;

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numCT8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numCT8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numCT8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numCT8;

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line26").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line26").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line26").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = "";

                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                }

                rowIndex = 19;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "12";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Add lines 11a through 11c.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "12";

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numCT8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numCT8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numCT8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numCT8;

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line27").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line27").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line27").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = "";

                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                }

                rowIndex = 20;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "13";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Divide line 12 by 3.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "13";

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numCT8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numCT8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numCT8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numCT8;

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line28").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line28").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line28").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = "";

                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                }

                rowIndex = 21;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * (_ind.LargeFont ? HEADER_ROW_HEIGHT_IN_COUNT_LARGE : STANDARD_ROW_HEIGHT_IN_COUNT);
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "14";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = txtCT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Multiply the amount in columns (a) through (c) of line 10 by columns (a) through (c) of line 13.  In column (d), enter the amount from line 10, column (d).";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "14";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].VerticalAlignment = CellVerticalAlignment.Bottom;

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line29").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line29").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line29").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line29").ValueFour;

                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                }

                rowIndex = 22;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "15";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = txtCT;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * HEADER_ROW_HEIGHT_IN_COUNT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Enter any alternative minimum tax for each payment period (see instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "15";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].VerticalAlignment = CellVerticalAlignment.Bottom;

                // Alternative minimum tax for each period in this part, read from _schACorp.
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schACorp.SAMTP1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schACorp.SAMTP2;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schACorp.SAMTP3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schACorp.SAMTP4;

                rowIndex = 23;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "16";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = txtCT;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * HEADER_ROW_HEIGHT_IN_COUNT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Enter other taxes for each payment period (see instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "16";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].VerticalAlignment = CellVerticalAlignment.Bottom;

                // Other taxes for each period in this part, read from _schACorp.
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schACorp.SOthTaxP1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schACorp.SOthTaxP2;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schACorp.SOthTaxP3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schACorp.SOthTaxP4;

                rowIndex = 24;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "17";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Add lines 14 and 16.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "17";

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line31").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line31").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line31").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line31").ValueFour;

                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                }

                rowIndex = 25;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "18";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = txtCT;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * HEADER_ROW_HEIGHT_IN_COUNT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "For each period, enter the same type of credits as allowed on Form 2220, lines 4 and 5c (see instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "18";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].VerticalAlignment = CellVerticalAlignment.Bottom;

                // Credits for each period in this part, read from _schACorp.
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schACorp.SCredP1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schACorp.SCredP2;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schACorp.SCredP3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schACorp.SCredP4;

                rowIndex = 26;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * HEADER_ROW_HEIGHT_IN_COUNT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "19";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = txtCT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Total tax after credits.  Subtract line 18 from line 17.  If zero or less, enter -0-.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "19";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].VerticalAlignment = CellVerticalAlignment.Bottom;

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line33").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line33").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line33").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line33").ValueFour;

                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                }
            }
            else if (_partNo == 3)
            {
                rowIndex = 0;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = txtCT1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = txtCT1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = txtCT1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = txtCT1;

                // Fixed installment headings replace the month headings used by parts 1 and 2.
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = "1st Installment";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = "2nd Installment";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = "3rd Installment";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = "4th Installment";

                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].HorizontalAlignment = CellHorizontalAlignment.Center;
                }

                rowIndex = 1;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * (_ind.LargeFont ? HEADER_ROW_HEIGHT_IN_COUNT_LARGE : STANDARD_ROW_HEIGHT_IN_COUNT);
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "32";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = txtCT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "If only Part I or Part II is completed, enter the amount in each column from line 19 or line 31.  If both parts are completed, enter the smaller of the amounts  in each column from line 19 or lne 31.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "32";

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line36").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line36").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line36").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line36").ValueFour;

                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                }

                rowIndex = 2;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * HEADER_ROW_HEIGHT_IN_COUNT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "33";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = txtCT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Add the amounts in all the preceding columns of line 38 (see instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "33";

                // Column (a) is blanked because the first installment has no preceding columns to
                // add. Only columns (b) to (d) get the money format and values.
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numCT10;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numCT10;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numCT10;

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line12").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line12").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line12").ValueFour;

                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                }

                rowIndex = 3;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * HEADER_ROW_HEIGHT_IN_COUNT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "34";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = txtCT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Adjusted seasonal or annualized income installments.  Subtract line 33 from line 32.  If zero or less, enter -0-";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "34";
                // Each installment column is chosen by _exceptionCode. Code 5 takes the smaller of
                // the "line13" and "line35" values, code 1 takes "line13" alone, and any other
                // code takes "line35". For example, with code 5, a "line13" value of 1200 and a
                // "line35" value of 950, the cell gets 950. The same rule is repeated for columns
                // (b), (c) and (d).
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _exceptionCode == 5 ? Math.Min(_schASpreadLines.FindByLineNum("line13").ValueOne, _schASpreadLines.FindByLineNum("line35").ValueOne) : _exceptionCode == 1 ? _schASpreadLines.FindByLineNum("line13").ValueOne : _schASpreadLines.FindByLineNum("line35").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _exceptionCode == 5 ? Math.Min(_schASpreadLines.FindByLineNum("line13").ValueTwo, _schASpreadLines.FindByLineNum("line35").ValueTwo) : _exceptionCode == 1 ? _schASpreadLines.FindByLineNum("line13").ValueTwo : _schASpreadLines.FindByLineNum("line35").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _exceptionCode == 5 ? Math.Min(_schASpreadLines.FindByLineNum("line13").ValueThree, _schASpreadLines.FindByLineNum("line35").ValueThree) : _exceptionCode == 1 ? _schASpreadLines.FindByLineNum("line13").ValueThree : _schASpreadLines.FindByLineNum("line35").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _exceptionCode == 5 ? Math.Min(_schASpreadLines.FindByLineNum("line13").ValueFour, _schASpreadLines.FindByLineNum("line35").ValueFour) : _exceptionCode == 1 ? _schASpreadLines.FindByLineNum("line13").ValueFour : _schASpreadLines.FindByLineNum("line35").ValueFour;

                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                }

                rowIndex = 4;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * STANDARD_ROW_HEIGHT_IN_COUNT;

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "35";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = txtCT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Enter 25% of line 5 on page 1 of Form 2220 in each column.  (Note: \"Large Corporations,\" see the instructions for line 10 for the amounts to enter.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "35";

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schACorp.SReqInstP1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schACorp.SReqInstP2;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schACorp.SReqInstP3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schACorp.SReqInstP4;

                rowIndex = 5;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * HEADER_ROW_HEIGHT_IN_COUNT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "36";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = txtCT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Subtract line 38 of the preceding column from line 37 of the preceding column. ";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "36";

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numCT10;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numCT10;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numCT10;

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].HorizontalAlignment = CellHorizontalAlignment.Right;

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line38").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line38").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line38").ValueFour;

                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                }

                rowIndex = 6;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "37";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Add lines 35 and 36.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "37";

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line39").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line39").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line39").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line39").ValueFour;

                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                }

                rowIndex = 7;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * HEADER_ROW_HEIGHT_IN_COUNT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "38";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = txtCT;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Required installments.  Enter the smaller of line 34 or line 37 here and on page 1 of Form 2220, line 10.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "38";

                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line40").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line40").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line40").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line40").ValueFour;

                for (colIndex = 3; colIndex < 7; colIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, colIndex].Locked = true;
                }
            }
        }
        #endregion
    }
}
