/*
 * Lays out one of three parts of a four-column tax worksheet on the FarPoint Spread sheet
 * _scheduleA.sprdSchA_Sheet1, and _partNo (1, 2 or 3) picks the part. It first builds cell
 * formatters that many cells share. Then it labels the column header and resets the height of
 * every row and the background of columns 3 onward. The chosen branch then writes each row by
 * fixed index: the line label in columns 0 and 2, a description in column 1 and four period values
 * in columns 3 to 6. Values read from _schACorp fields are not shaded or locked, while values
 * looked up through _schASpreadLines.FindByLineNum are shaded with _color2Light and marked Locked.
 * Part 2 writes up to row 27, so the sheet needs at least 28 rows when that part is shown.
 */
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;

namespace InterestNet
{
    public sealed partial class ScheduleASpreadProcessing
    {
        /// <summary>
        /// Rebuilds the sheet for the current _partNo from fields of the class: _scheduleA,
        /// _schACorp, _schASpreadLines, _formYear, _gridRowHeight, _color2Light, GridHeaderObj and
        /// _ind. It writes to the sheet and its header alone, so calling it again after those
        /// fields change redraws the grid without carrying over the heights or shading that the
        /// branches below set.
        /// </summary>
        private void LoadGrid2002Corp()
        {
            // Text type with word wrap, assigned to column 1 of rows whose descriptions are long.
            // Those rows are also made two or three base heights tall so the wrapped sentence
            // fits. One instance is shared by every cell it is assigned to, so changing its
            // settings affects all of them at once.
            TextCellType text = new TextCellType();
            text.WordWrap = true;
            // Text type with default settings, used for the caption rows of each part. Assigning
            // it means the caption strings written next are held as text, whatever type an earlier
            // load of a different part left on those cells.
            TextCellType textCell = new TextCellType();
            NumberCellType numberCellTypeCurrency = new NumberCellType();
            numberCellTypeCurrency.DecimalPlaces = 5;
            numberCellTypeCurrency.LeadingZero = LeadingZero.Yes;
            numberCellTypeCurrency.MaximumValue = 99999999.99999;
            numberCellTypeCurrency.MinimumValue = -99999999.99999;
            numberCellTypeCurrency.NegativeFormat = NegativeFormat.SignLeft;
            numberCellTypeCurrency.NegativeRed = true;
            NumberCellType numberCellTypeRate = new NumberCellType();
            numberCellTypeRate.DecimalPlaces = 6;
            numberCellTypeRate.LeadingZero = LeadingZero.Yes;
            numberCellTypeRate.MaximumValue = 99999999.999999;
            numberCellTypeRate.MinimumValue = -99999999.999999;
            numberCellTypeRate.NegativeFormat = NegativeFormat.SignLeft;
            numberCellTypeRate.NegativeRed = true;
            NumberCellType numberCellTypeCurrencyNoDecPoint = new NumberCellType();
            numberCellTypeCurrencyNoDecPoint.DecimalPlaces = 2;
            numberCellTypeCurrencyNoDecPoint.LeadingZero = LeadingZero.Yes;
            numberCellTypeCurrencyNoDecPoint.MaximumValue = 999999999999.99;
            numberCellTypeCurrencyNoDecPoint.MinimumValue = -999999999999.99;
            numberCellTypeCurrencyNoDecPoint.NegativeFormat = NegativeFormat.SignLeft;
            numberCellTypeCurrencyNoDecPoint.NegativeRed = true;
            numberCellTypeCurrencyNoDecPoint.ShowSeparator = true;
            PercentCellType percentCellType = new PercentCellType();
            percentCellType.PercentSign = "%";
            percentCellType.PositiveFormat = PercentPositiveFormat.SignLeft;

            // Multipliers applied to the base _gridRowHeight for rows whose wrapped text needs
            // more room. For example, with a base height of 20, twoRows gives 40, threeRows gives
            // 60 and fourRows gives 80. Because the reset loop below first sets every row to the
            // base height, each multiplication starts from that base and does not compound across
            // loads.
            int twoRows = 2;
            int threeRows = 3;
            int fourRows = 4;
            // Header row 0 gets the sheet caption in column 1 and the letters (a) to (d) over the
            // four period columns 3 to 6. Columns 0 and 2 hold line labels in the body and receive
            // no header text here.
            int headerRowIndex = 0;

            // GridHeaderObj is converted with ToString each time the method runs, so whatever it
            // holds at that moment becomes the caption.
            _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[headerRowIndex, 1].Value = GridHeaderObj.ToString();
            _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[headerRowIndex, 3].Value = "(a)";
            _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[headerRowIndex, 4].Value = "(b)";
            _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[headerRowIndex, 5].Value = "(c)";
            _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[headerRowIndex, 6].Value = "(d)";

            //Resize rows and clear cell backgrounds
            int rowIndex;
            // Puts every row back to the base height and sets columns 3 onward to white before any
            // branch runs. Without this, tall rows and shading from an earlier load of another
            // part would remain, because the branches only raise heights and reshade the rows they
            // touch. Cell types, values, alignment and Locked flags are not reset here and stay
            // until a branch overwrites them.
            for (rowIndex = 0; rowIndex < _scheduleA.sprdSchA_Sheet1.RowCount; rowIndex++)
            {
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight;
                // Starts at column 3, so the label and description columns 0 to 2 keep their own
                // backgrounds. It runs to ColumnCount, which covers any columns beyond the four
                // period columns.
                for (int columnIndex2 = 3; columnIndex2 < _scheduleA.sprdSchA_Sheet1.ColumnCount; columnIndex2++)
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = Color.FromArgb(255, 255, 255);
            }

            //1120C Part I
            rowIndex = 0;


            if (_partNo == 1)
            {
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "1";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Annualization periods (see instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "1";
                for (int columnIndex = 3; columnIndex < 7; columnIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex].Value = "";
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex].Locked = true;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex].HorizontalAlignment = CellHorizontalAlignment.Center;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex].BackColor = _color2Light;
                }
                // The same textCell instance goes on all four cells. This replaces a number type
                // that a previous part-2 or part-3 load might have left on row 0.
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = textCell;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = textCell;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = textCell;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = textCell;

                // Each caption is built from a month count on the "line1" entry. For example, a
                // HeadOne of 3 gives "First 3 Months". FindByLineNum is called once per column and
                // its result is used directly, so an entry for "line1" must exist or the member
                // access throws.
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = "First " + _schASpreadLines.FindByLineNum("line1").HeadOne.ToString() + " Months";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = "First " + _schASpreadLines.FindByLineNum("line1").HeadTwo.ToString() + " Months";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = "First " + _schASpreadLines.FindByLineNum("line1").HeadThree.ToString() + " Months";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = "First " + _schASpreadLines.FindByLineNum("line1").HeadFour.ToString() + " Months";


                rowIndex = 1;
                // The height is doubled so the wrapped description fits. Because the reset loop
                // set the base height first, this always yields exactly two base heights.
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * twoRows;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "2";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = text;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Enter taxable income for each annualization period (see instructions)";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "2";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schACorp.ATaxIncP1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schACorp.ATaxIncP2;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schACorp.ATaxIncP3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schACorp.ATaxIncP4;

                rowIndex = 2;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "3";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Annualization amounts (see instructions)";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "3";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numberCellTypeCurrency;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numberCellTypeCurrency;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numberCellTypeCurrency;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numberCellTypeCurrency;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line3").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line3").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line3").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line3").ValueFour;
                // Shading with _color2Light and setting Locked is how every row read from
                // _schASpreadLines is marked as a computed result. The same four-column loop
                // repeats after each such row below.
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                }

                rowIndex = 3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "4";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Annualized taxable income.  Multiply line 2 by line 3.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "4";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line4").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line4").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line4").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line4").ValueFour;
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                }

                rowIndex = 4;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * threeRows;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "5";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = text;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Figure the tax on the amount in each column on line 4 using the instructions for Form 1120, Schedule J, line 3 (or the comparable line of the tax return).";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "5";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line5").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line5").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line5").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line5").ValueFour;
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                }

                rowIndex = 5;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "6";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = text;
                if (_formYear == 2001)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Enter other taxes for each payment period (see instructions).";
                }
                else
                {
                    _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * twoRows;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Enter any alternative minimum tax and other taxes for each payment period (see instructions).";
                }
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "6";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numberCellTypeCurrencyNoDecPoint;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numberCellTypeCurrencyNoDecPoint;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numberCellTypeCurrencyNoDecPoint;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numberCellTypeCurrencyNoDecPoint;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schACorp.AAMTP1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schACorp.AAMTP2;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schACorp.AAMTP3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schACorp.AAMTP4;

                rowIndex = 6;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "7";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Total tax.  Add lines 5 and 6.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "7";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line7").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line7").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line7").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line7").ValueFour;
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                }

                rowIndex = 7;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * twoRows;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "8";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = text;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "For each period, enter the same type of credits as allowed on Form 2220, lines 4 and 5c (see instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "8";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schACorp.ACredP1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schACorp.ACredP2;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schACorp.ACredP3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schACorp.ACredP4;

                rowIndex = 8;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * twoRows;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "9";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = text;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Total tax after credits.  Subtract line 8 from line 7.  If zero or less, enter -0-.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "9";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line9").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line9").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line9").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line9").ValueFour;
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                }

                rowIndex = 9;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "10";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Applicable percentage.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "10";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = percentCellType;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = percentCellType;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = percentCellType;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = percentCellType;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].HorizontalAlignment = CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].HorizontalAlignment = CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].HorizontalAlignment = CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].HorizontalAlignment = CellHorizontalAlignment.Center;
                // Each stored percentage is divided by 100d because the percent type displays a
                // fraction; a ValueOne of 25 becomes 0.25 and shows as 25%. The d suffix makes
                // this a floating-point division, so it cannot truncate to zero if the source
                // value is an integer type.
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line10").ValueOne / 100d;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line10").ValueTwo / 100d;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line10").ValueThree / 100d;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line10").ValueFour / 100d;
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                }

                rowIndex = 10;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "11";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Multiply line 9 by line 10.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "11";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numberCellTypeCurrencyNoDecPoint;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numberCellTypeCurrencyNoDecPoint;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numberCellTypeCurrencyNoDecPoint;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numberCellTypeCurrencyNoDecPoint;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line11").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line11").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line11").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line11").ValueFour;
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                }

                rowIndex = 11;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * twoRows;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "12";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = text;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Add the amounts in all the preceding columns of line 40 (see instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "12";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numberCellTypeCurrencyNoDecPoint;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numberCellTypeCurrencyNoDecPoint;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numberCellTypeCurrencyNoDecPoint;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line12").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line12").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line12").ValueFour;
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                }

                rowIndex = 12;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * twoRows;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "13";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = text;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Annualized income installments.  Subtract line 12 from line 11.  If zero or less, enter -0-.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "13";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numberCellTypeCurrencyNoDecPoint;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numberCellTypeCurrencyNoDecPoint;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numberCellTypeCurrencyNoDecPoint;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numberCellTypeCurrencyNoDecPoint;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line13").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line13").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line13").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line13").ValueFour;
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                }

            }
            //If 1120C Part II
            else if (_partNo == 2)
            {
                rowIndex = 0;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = textCell;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = textCell;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = textCell;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = textCell;
                // These month captions are fixed strings, unlike part 1, where the month counts
                // are read from the "line1" entry.
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = "First 3 Months";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = "First 5 Months";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = "First 8 Months";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = "First 11 Months";
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].HorizontalAlignment = CellHorizontalAlignment.Center;
                }

                rowIndex = 1;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * twoRows;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "14a";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = text;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Enter taxable income for the following periods: Tax year beginning in " + (_formYear - 3).ToString();
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "14a";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schACorp.STaxIncA1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schACorp.STaxIncA2;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schACorp.STaxIncA3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schACorp.STaxIncA4;

                rowIndex = 2;
                // Sub-lines b and c indent the letter in column 0 with leading spaces, while
                // column 2 keeps the full label such as "14b".
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "    b";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Tax year beginning in " + (_formYear - 2).ToString();
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "14b";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numberCellTypeCurrencyNoDecPoint;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numberCellTypeCurrencyNoDecPoint;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numberCellTypeCurrencyNoDecPoint;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numberCellTypeCurrencyNoDecPoint;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schACorp.STaxIncB1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schACorp.STaxIncB2;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schACorp.STaxIncB3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schACorp.STaxIncB4;

                rowIndex = 3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "    c";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Tax year beginning in " + (_formYear - 1).ToString();
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "14c";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schACorp.STaxIncC1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schACorp.STaxIncC2;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schACorp.STaxIncC3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schACorp.STaxIncC4;

                rowIndex = 4;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * twoRows;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].CellType = text;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "15";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = text;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Enter taxable income for each period for the tax year beginning in " + _formYear.ToString() + ".";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "15";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schACorp.STaxIncD1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schACorp.STaxIncD2;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schACorp.STaxIncD3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schACorp.STaxIncD4;

                rowIndex = 5;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = textCell;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = textCell;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = textCell;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = textCell;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = "First 4 Months";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = "First 6 Months";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = "First 9 Months";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = "Entire Year";
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].HorizontalAlignment = CellHorizontalAlignment.Center;
                }

                rowIndex = 6;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * twoRows;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "16a";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = text;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Enter taxable income for the following periods: Tax year beginning in " + (_formYear - 3).ToString();
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "16a";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schACorp.STaxIncE1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schACorp.STaxIncE2;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schACorp.STaxIncE3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schACorp.STaxIncE4;

                rowIndex = 7;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "    b";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Tax year beginning in " + (_formYear - 2).ToString();
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "16b";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schACorp.STaxIncF1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schACorp.STaxIncF2;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schACorp.STaxIncF3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schACorp.STaxIncF4;

                rowIndex = 8;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "    c";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Tax year beginning in " + (_formYear - 1).ToString();
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "16c";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schACorp.STaxIncG1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schACorp.STaxIncG2;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schACorp.STaxIncG3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schACorp.STaxIncG4;

                rowIndex = 9;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * twoRows;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "17";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = text;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Divide the amount in each column on line 14a by the amount in column (d) on line 16a.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "17";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line17").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line17").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line17").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line17").ValueFour;
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                }

                rowIndex = 10;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * twoRows;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "18";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = text;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Divide the amount in each column on line 14b by the amount in column (d) on line 16b.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "18";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line18").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line18").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line18").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line18").ValueFour;
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                }

                rowIndex = 11;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * twoRows;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "19";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = text;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Divide the amount in each column on line 14c by the amount in column (d) on line 16c.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "19";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line19").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line19").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line19").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line19").ValueFour;
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                }

                rowIndex = 12;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "20";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Add lines 17 through 19.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "20";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line20").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line20").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line20").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line20").ValueFour;
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                }

                rowIndex = 13;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "21";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Divide line 20 by 3.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "21";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line21").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line21").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line21").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line21").ValueFour;
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                }

                rowIndex = 14;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "22";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Divide line 15 by line 21.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "22";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line22").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line22").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line22").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line22").ValueFour;
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                }

                rowIndex = 15;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * threeRows;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "23";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = text;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Figure the tax on the amount in each column on line 22 using the instructions for Form 1120, Schedule J, line 3 (or the comparable line of the return).";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "23";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line23").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line23").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line23").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line23").ValueFour;
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                }

                rowIndex = 16;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * twoRows;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "24";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = text;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Divide the amount in columns (a) through (c) on line 16a by the amount in column (d) on line 16a.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "24";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line24").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line24").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line24").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = "";
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                }

                rowIndex = 17;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * twoRows;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "25";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = text;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Divide the amount in columns (a) through (c) on line 16b by the amount in column (d) on line 16b.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "25";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line25").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line25").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line25").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = "";
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                }

                rowIndex = 18;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * twoRows;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "26";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = text;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Divide the amount in columns (a) through (c) on line 16c by the amount in column (d) on line 16c.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "26";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line26").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line26").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line26").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = "";
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                }

                rowIndex = 19;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "27";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Add lines 24 through 26.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "27";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line27").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line27").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line27").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = "";
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                }

                rowIndex = 20;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "28";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Divide line 27 by 3.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "28";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numberCellTypeRate;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line28").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line28").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line28").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = "";
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                }

                rowIndex = 21;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * threeRows;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "29";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = text;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Multiply the amount in columns (a) through (c) of line 23 by columns (a) through (c) of line 28.  In column (d), enter the amount from line 23, column (d).";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "29";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line29").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line29").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line29").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line29").ValueFour;
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                }

                rowIndex = 22;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "30";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = text;
                if (_formYear == 2001)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Enter other taxes for each payment period (see instructions).";
                }
                else
                {
                    _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * twoRows;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Enter any alternative minimum tax and other taxes for each payment period (see instructions).";
                }
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "30";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schACorp.SAMTP1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schACorp.SAMTP2;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schACorp.SAMTP3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schACorp.SAMTP4;


                rowIndex = 23;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "31";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Add lines 29 and 30.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "31";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line31").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line31").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line31").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line31").ValueFour;
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                }

                rowIndex = 24;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "32";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = text;
                // The height is set after the cell type here, while other rows set it first. The
                // order has no effect, since each is an independent property.
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * twoRows;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "For each period, enter the same type of credits as allowed on Form 2220, lines 4 and 5c (see instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "32";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schACorp.SCredP1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schACorp.SCredP2;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schACorp.SCredP3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schACorp.SCredP4;

                rowIndex = 25;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * twoRows;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "33";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = text;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Total tax after credits.  Subtract line 32 from line 31.  If zero or less, enter -0-.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "33";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line33").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line33").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line33").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line33").ValueFour;
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                }

                rowIndex = 26;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * twoRows;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "34";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = text;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Add the amounts in all preceding columns of line 40 (see instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "34";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numberCellTypeCurrencyNoDecPoint;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numberCellTypeCurrencyNoDecPoint;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numberCellTypeCurrencyNoDecPoint;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line34").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line34").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line34").ValueFour;
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                    // This loop also right-aligns all four cells, including the blank column (a).
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].HorizontalAlignment = CellHorizontalAlignment.Right;
                }

                rowIndex = 27;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * twoRows;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "35";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = text;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Adjusted seasonal installments.  Subtract line 34 from line 33.  If zero or less, enter -0-.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "35";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line35").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line35").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line35").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line35").ValueFour;
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                }
            }
            else if (_partNo == 3)
            {
                rowIndex = 0;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = textCell;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = textCell;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = textCell;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = textCell;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = "1st Installment";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = "2nd Installment";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = "3rd Installment";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = "4th Installment";
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                }

                rowIndex = 1;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * (this._ind.LargeFont ? fourRows : threeRows);
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "36";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = text;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "If only one of the above parts is completed, enter the amount in each column from line 13 or line 35.  If both parts are completed, enter the smaller of the amounts  in each column from line 13 or lne 35.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "36";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line36").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line36").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line36").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line36").ValueFour;
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                }

                rowIndex = 2;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * threeRows;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "37";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = text;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Enter 25% of line 8 on page 1 of Form 2220 in each column.  (Note: \"Large Corporations,\"see the instructions for line 10 for the amounts to enter.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "37";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numberCellTypeCurrencyNoDecPoint;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numberCellTypeCurrencyNoDecPoint;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numberCellTypeCurrencyNoDecPoint;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numberCellTypeCurrencyNoDecPoint;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schACorp.SReqInstP1;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schACorp.SReqInstP2;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schACorp.SReqInstP3;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schACorp.SReqInstP4;

                rowIndex = 3;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * twoRows;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "38";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = text;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Subtract line 40 of the preceding column from line 39 of the preceding column. ";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "38";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line38").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line38").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line38").ValueFour;
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                }

                rowIndex = 4;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "39";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Add lines 37 and 38.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "39";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line39").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line39").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line39").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line39").ValueFour;
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                }

                rowIndex = 5;
                _scheduleA.sprdSchA_Sheet1.Rows[rowIndex].Height = _gridRowHeight * twoRows;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 0].Value = "40";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].CellType = text;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 1].Value = "Required installments.  Enter the smaller of line 36 or line 39 here and on page 1 of Form 2220, line 10.";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 2].Value = "40";
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].CellType = numberCellTypeCurrencyNoDecPoint;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].CellType = numberCellTypeCurrencyNoDecPoint;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].CellType = numberCellTypeCurrencyNoDecPoint;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].CellType = numberCellTypeCurrencyNoDecPoint;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 3].Value = _schASpreadLines.FindByLineNum("line40").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 4].Value = _schASpreadLines.FindByLineNum("line40").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 5].Value = _schASpreadLines.FindByLineNum("line40").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, 6].Value = _schASpreadLines.FindByLineNum("line40").ValueFour;
                for (int columnIndex2 = 3; columnIndex2 < 7; columnIndex2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[rowIndex, columnIndex2].Locked = true;
                }
            }
        }
    }
}
