/*
 * Fills the Schedule A spreadsheet on _scheduleA for one part of the corporate worksheet, chosen
 * by _partNo. Each row gets its label text, values, cell formats and lock state. A first pass
 * resets every row to the base height and every value column to a white background. Each branch
 * then writes its rows top to bottom, one sheet row per form line. Columns 0 and 2 carry the line
 * number, column 1 the wording, and columns 3 to 6 the four periods (a) to (d). Entered amounts
 * come from _schACorp and stay editable; computed amounts come from _schASpreadLines by string key
 * and are shaded and locked.
 */
using System;
using System.Windows.Forms;
using InterestRatesPlugInLib;
using SOLTrackingPlugInLib;
using TPSPlugInLib;
using System.Drawing;
using InterestNet;
using System.Web;

namespace InterestNet
{
	public sealed partial class ScheduleASpreadProcessing
	{
		/// <summary>
		/// Reads members of _scheduleA, _schACorp and the results of _schASpreadLines.FindByLineNum
		/// directly, so those objects and every key asked for must be available before this runs.
		/// It writes to the sheet only and changes no data object. A _partNo other than 1, 2 or 3
		/// leaves the sheet with the reset heights, the white value columns and the column
		/// headings, and writes no rows.
		/// </summary>
		private void LoadGrid2003Corp()
		{
			// Wrapping text type for description cells in rows made two or more base heights tall,
			// so long wording flows onto the extra lines instead of being cut off. It is also used
			// in column 0 where a label holds a carriage return.
			var standardCell = new FarPoint.Win.Spread.CellType.TextCellType
			{
				WordWrap = true
			};
			// Plain text type without wrapping, used for the period captions so strings such as
			// "First 3 Months" are held as text rather than under any numeric type the cell may
			// carry.
			var standardCell2 = new FarPoint.Win.Spread.CellType.TextCellType();
			var estimateCell4 = new FarPoint.Win.Spread.CellType.NumberCellType
			{
				DecimalPlaces = 5,
				LeadingZero = default,
				MaximumValue = 99999999.99999d,
				MinimumValue = -99999999.99999d,
				NegativeFormat = default,
				NegativeRed = true
			};
			// Same bounds as the five-place type but with six decimal places. Part II uses it for
			// the ratio rows, where the quotient of one span over a full year needs more places
			// than a currency amount.
			var estimateCell6 = new FarPoint.Win.Spread.CellType.NumberCellType
			{
				DecimalPlaces = 6,
				LeadingZero = default,
				MaximumValue = 99999999.99999d,
				MinimumValue = -99999999.99999d,
				NegativeFormat = default,
				NegativeRed = true
			};

			// Currency-style type with two decimals, thousands separators and bounds of plus or
			// minus 999,999,999,999.99. Negatives show in red. Each formatting object here is
			// created once per call and assigned to many cells.
			var estimateCell = new FarPoint.Win.Spread.CellType.NumberCellType
			{
				DecimalPlaces = 2,
				LeadingZero = default,
				MaximumValue = 999999999999.99d,
				MinimumValue = -999999999999.99d,
				NegativeFormat = default,
				NegativeRed = true,
				ShowSeparator = true
			};
			// Percent type that places the sign after the number. It renders a fraction as a
			// percentage, which is why the applicable percentage row divides its stored values by
			// 100 before assigning them.
			var percentCell = new FarPoint.Win.Spread.CellType.PercentCellType
			{
				PercentSign = "%",
				PositiveFormat = FarPoint.Win.Spread.CellType.PercentPositiveFormat.PercentAfter
			};

			// Row height multipliers: a description that needs two, three or four text lines gets
			// _gridRowHeight times the matching value. With a base height of 20, a two-line row
			// becomes 40 tall.
			int pctRows = 2;
			// Three-line multiplier for the longest descriptions; with a base height of 20, such a
			// row is 60 tall.
			int pctMaxRows = 3;
            // Four-line multiplier, used only in Part III and only when _ind.LargeFont is true,
            // giving those rows one more line of room than the three-line height.
            int pctMaxRows2 = 4;
			// Sheet row being filled. Each block below assigns it an explicit number rather than
			// incrementing it, so blocks do not depend on one another's position, but two blocks
			// given the same number would write over the same row.
			int curRow = 0;

			_scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[curRow, 1].Value = GridHeaderObj.ToString();
			_scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[curRow, 3].Value = "(a)";
			_scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[curRow, 4].Value = "(b)";
			_scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[curRow, 5].Value = "(c)";
			_scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[curRow, 6].Value = "(d)";
			// Baseline pass over every row of the sheet, whichever part is being loaded, so any
			// row a branch does not resize or reshade shows the base height and white background.
			// Only height and background are reset here; values, cell types and Locked flags stay
			// as they are until a branch writes them.
			for (int r = 0; (r <= (_scheduleA.sprdSchA_Sheet1.RowCount - 1)); r++)
			{
				// Every row starts at one base height; branches then raise chosen rows to two,
				// three or four times this.
				_scheduleA.sprdSchA_Sheet1.Rows[r].Height = _gridRowHeight;
				// Starts at column 3 so the line-number and wording columns 0 to 2 keep their own
				// background, and runs to the sheet's last column rather than stopping at column
				// 6.
				for (int q = 3; (q <= (_scheduleA.sprdSchA_Sheet1.ColumnCount - 1)); q++)
				{
					// White marks an editable cell: rows filled from _schACorp are never reshaded
					// below, so they stay white, while every computed row switches to
					// _color2Light.
					_scheduleA.sprdSchA_Sheet1.Cells[r, q].BackColor = Color.FromArgb(255, 255, 255);
				}
			}

            // Resets the row cursor after the loop; every branch starts writing at sheet row 0.
            curRow = 0;
            // Column index shared by the shading loops of every branch. Each loop covers columns 3
            // through 6, the four period columns, and stops before 7.
            int q2;
			if (_partNo == 1)
			{
                // Row 0 doubles as the caption row. It still carries line number 20 in columns 0
                // and 2, but its period columns hold month spans rather than amounts.
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "20";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Annualization periods (see instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "20";
                // Blanks, shades, locks and centres the four caption cells before their text is
                // written, so the captions cannot be typed over.
                for (q2 = 3; q2 < 7; q2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Value = "";
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
                }
                // The text type is set before the captions are assigned, so the caption strings
                // are held as text.
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].CellType = standardCell2;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].CellType = standardCell2;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].CellType = standardCell2;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].CellType = standardCell2;
                // Captions are built from HeadOne to HeadFour of the line keyed "line1". If
                // HeadOne holds 2, column (a) reads "First 2 Months". The lookup is repeated once
                // per column.
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = "First " + _schASpreadLines.FindByLineNum("line1").HeadOne.ToString() + " Months";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = "First " + _schASpreadLines.FindByLineNum("line1").HeadTwo.ToString() + " Months";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = "First " + _schASpreadLines.FindByLineNum("line1").HeadThree.ToString() + " Months";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = "First " + _schASpreadLines.FindByLineNum("line1").HeadFour.ToString() + " Months";                

                curRow = 1;
                // Two base heights so the wrapped wording fits on two lines.
                _scheduleA.sprdSchA_Sheet1.Rows[curRow].Height = _gridRowHeight * pctRows;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "21";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].CellType = standardCell;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Enter taxable income for each annualization period (see instructions)";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "21";
                // No cell type is set for columns 3 to 6 on this row, so the amounts show in
                // whatever format those cells already carry.
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schACorp.ATaxIncP1;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schACorp.ATaxIncP2;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schACorp.ATaxIncP3;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schACorp.ATaxIncP4;

                curRow = 2;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "22";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Annualization amounts (see instructions)";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "22";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].CellType = estimateCell4;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].CellType = estimateCell4;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].CellType = estimateCell4;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].CellType = estimateCell4;
                // Columns (a) to (d) map one to one onto ValueOne through ValueFour. Every keyed
                // line in this method uses the same mapping.
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schASpreadLines.FindByLineNum("line3").ValueOne; 
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schASpreadLines.FindByLineNum("line3").ValueTwo; 
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schASpreadLines.FindByLineNum("line3").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schASpreadLines.FindByLineNum("line3").ValueFour;
                // Shades and locks the factors. The same loop follows every computed row below and
                // is what separates read-only rows from the white entry rows.
                for (q2 = 3; q2 < 7; q2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
                }

                curRow = 3;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "23";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Annualized taxable income.  Multiply line 21 by line 22.";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "23";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schASpreadLines.FindByLineNum("line4").ValueOne; ;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schASpreadLines.FindByLineNum("line4").ValueTwo; ;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schASpreadLines.FindByLineNum("line4").ValueThree; ;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schASpreadLines.FindByLineNum("line4").ValueFour; ;
                for (q2 = 3; q2 < 7; q2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
                }

                curRow = 4;
                // Three base heights because this wording is the longest in Part I.
                _scheduleA.sprdSchA_Sheet1.Rows[curRow].Height = _gridRowHeight * pctMaxRows;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "24";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].CellType = standardCell;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Figure the tax on the amount in each column on line 23 using the instructions for Form 1120, Schedule J, line 3 (or the comparable line of the tax return).";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "24";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schASpreadLines.FindByLineNum("line5").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schASpreadLines.FindByLineNum("line5").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schASpreadLines.FindByLineNum("line5").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schASpreadLines.FindByLineNum("line5").ValueFour;
                for (q2 = 3; q2 < 7; q2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
                }

                curRow = 5;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "25";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].CellType = standardCell;
                _scheduleA.sprdSchA_Sheet1.Rows[curRow].Height = _gridRowHeight * pctRows;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Enter any alternative minimum tax for each payment period (see instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "25";
                // Two-decimal currency format with right alignment, so typed amounts line up at
                // the right edge of each period column.
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].CellType = estimateCell;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].CellType = estimateCell;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].CellType = estimateCell;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].CellType = estimateCell;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schACorp.AAMTP1;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schACorp.AAMTP2;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schACorp.AAMTP3;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schACorp.AAMTP4;

                curRow = 6;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "26";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].CellType = standardCell;
                _scheduleA.sprdSchA_Sheet1.Rows[curRow].Height = _gridRowHeight * pctRows;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Enter other taxes for each payment period (see instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "26";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schACorp.AOthTaxP1;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schACorp.AOthTaxP2;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schACorp.AOthTaxP3;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schACorp.AOthTaxP4;

                curRow = 7;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "27";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Total tax.  Add lines 24 through 26.";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "27";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schASpreadLines.FindByLineNum("line7").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schASpreadLines.FindByLineNum("line7").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schASpreadLines.FindByLineNum("line7").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schASpreadLines.FindByLineNum("line7").ValueFour;
                for (q2 = 3; q2 < 7; q2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
                }

                curRow = 8;
                _scheduleA.sprdSchA_Sheet1.Rows[curRow].Height = _gridRowHeight * pctRows;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "28";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].CellType = standardCell;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "For each period, enter the same type of credits as allowed on Form 2220, lines 4 and 5c (see instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "28";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schACorp.ACredP1;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schACorp.ACredP2;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schACorp.ACredP3;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schACorp.ACredP4;

                curRow = 9;
                _scheduleA.sprdSchA_Sheet1.Rows[curRow].Height = _gridRowHeight * pctRows;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "29";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].CellType = standardCell;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Total tax after credits.  Subtract line 28 from line 27.  If zero or less, enter -0-.";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "29";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].CellType = estimateCell;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].CellType = estimateCell;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].CellType = estimateCell;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].CellType = estimateCell;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schASpreadLines.FindByLineNum("line9").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schASpreadLines.FindByLineNum("line9").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schASpreadLines.FindByLineNum("line9").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schASpreadLines.FindByLineNum("line9").ValueFour;
                for (q2 = 3; q2 < 7; q2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
                }

                curRow = 10;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "30";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Applicable percentage.";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "30";
                // Percent type so each value shows with a trailing % sign.
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].CellType = percentCell;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].CellType = percentCell;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].CellType = percentCell;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].CellType = percentCell;
                // Each stored value is divided by 100 because the percent type renders a fraction;
                // the division turns a whole percentage into the fraction the cell displays.
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schASpreadLines.FindByLineNum("line10").ValueOne / 100; ;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schASpreadLines.FindByLineNum("line10").ValueTwo / 100; ;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schASpreadLines.FindByLineNum("line10").ValueThree / 100; ;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schASpreadLines.FindByLineNum("line10").ValueFour / 100; ;
                for (q2 = 3; q2 < 7; q2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
                    // Percentages are centred, unlike the currency rows, and locked like every
                    // computed row.
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
                }

                curRow = 11;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "31";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Multiply line 29 by line 30.";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "31";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].CellType = estimateCell;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].CellType = estimateCell;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].CellType = estimateCell;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].CellType = estimateCell;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schASpreadLines.FindByLineNum("line11").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schASpreadLines.FindByLineNum("line11").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schASpreadLines.FindByLineNum("line11").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schASpreadLines.FindByLineNum("line11").ValueFour;
                for (q2 = 3; q2 < 7; q2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
                }
            }
			else if (_partNo == 2)
			{
				curRow = 0;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "";
				// Text type so the fixed captions are held as text. Unlike Part I, these spans are
				// constant strings and are not read from the line collection.
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].CellType = standardCell2;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].CellType = standardCell2;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].CellType = standardCell2;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].CellType = standardCell2;
				// Fixed month spans for the first block: 3, 5, 8 and 11 months.
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = "First 3 Months";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = "First 5 Months";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = "First 8 Months";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = "First 11 Months";
				for (q2 = 3; q2 < 7; q2++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
				}

				curRow = 1;
				_scheduleA.sprdSchA_Sheet1.Rows[curRow].Height = _gridRowHeight * pctRows;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].CellType = standardCell;
				// The carriage return splits the label across two lines, "1" above an indented
				// "a". The wrapping text type and the doubled height make both lines visible, and
				// column 2 carries the short form "1a".
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "1\r      a";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].CellType = standardCell;
				// The year is computed from _formYear each time the grid loads, so the wording
				// follows the form year with no stored text.
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Enter taxable income for the following periods: Tax year beginning in " + (_formYear - 3).ToString();
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "1a";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schACorp.STaxIncA1;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schACorp.STaxIncA2;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schACorp.STaxIncA3;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schACorp.STaxIncA4;

				curRow = 2;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "    b";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Tax year beginning in " + (_formYear - 2).ToString();
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "1b";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].CellType = estimateCell;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].CellType = estimateCell;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].CellType = estimateCell;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].CellType = estimateCell;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schACorp.STaxIncB1;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schACorp.STaxIncB2;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schACorp.STaxIncB3;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schACorp.STaxIncB4;

				curRow = 3;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "    c";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Tax year beginning in " + (_formYear - 1).ToString();
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "1c";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schACorp.STaxIncC1;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schACorp.STaxIncC2;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schACorp.STaxIncC3;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schACorp.STaxIncC4;

				curRow = 4;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].CellType = standardCell;
				_scheduleA.sprdSchA_Sheet1.Rows[curRow].Height = _gridRowHeight * pctRows;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "2";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].CellType = standardCell;
				// The wording ends with _formYear followed by a period so it reads as a full
				// sentence.
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Enter taxable income for each period for the tax year beginning in " + _formYear.ToString() + ".";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "2";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schACorp.STaxIncD1;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schACorp.STaxIncD2;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schACorp.STaxIncD3;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schACorp.STaxIncD4;
 
				curRow = 5;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].CellType = standardCell2;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].CellType = standardCell2;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].CellType = standardCell2;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].CellType = standardCell2;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = "First 4 Months";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = "First 6 Months";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = "First 9 Months";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = "Entire Year";
				for (q2 = 3; q2 < 7; q2++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
				}

				curRow = 6;
				_scheduleA.sprdSchA_Sheet1.Rows[curRow].Height = _gridRowHeight * pctRows;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].CellType = standardCell;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "3\r      a";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].CellType = standardCell;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Enter taxable income for the following periods: Tax year beginning in " + (_formYear - 3).ToString();
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "3a";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schACorp.STaxIncE1;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schACorp.STaxIncE2;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schACorp.STaxIncE3;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schACorp.STaxIncE4;

				curRow = 7;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "    b";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Tax year beginning in " + (_formYear - 2).ToString();
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "3b";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schACorp.STaxIncF1;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schACorp.STaxIncF2;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schACorp.STaxIncF3;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schACorp.STaxIncF4;

				curRow = 8;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "    c";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Tax year beginning in " + (_formYear - 1).ToString();
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "3c";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schACorp.STaxIncG1;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schACorp.STaxIncG2;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schACorp.STaxIncG3;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schACorp.STaxIncG4;

				curRow = 9;
				_scheduleA.sprdSchA_Sheet1.Rows[curRow].Height = _gridRowHeight * pctRows;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "4";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].CellType = standardCell;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Divide the amount in each column on line 1a by the amount in column (d) on line 3a.";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "4";
				// The six-place type lets ratios such as 0.416667 show in full rather than
				// rounding to two places.
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].CellType = estimateCell6;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].CellType = estimateCell6;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].CellType = estimateCell6;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].CellType = estimateCell6;
				//'"line17" is the data order based doed on the database table1
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schASpreadLines.FindByLineNum("line17").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schASpreadLines.FindByLineNum("line17").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schASpreadLines.FindByLineNum("line17").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schASpreadLines.FindByLineNum("line17").ValueFour;
				for (q2 = 3; q2 < 7; q2++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
				}

				curRow = 10;
				_scheduleA.sprdSchA_Sheet1.Rows[curRow].Height = _gridRowHeight * pctRows;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "5";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].CellType = standardCell;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Divide the amount in each column on line 1b by the amount in column (d) on line 3b.";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "5";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].CellType = estimateCell6;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].CellType = estimateCell6;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].CellType = estimateCell6;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].CellType = estimateCell6;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Right;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Right;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Right;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Right;
				//'"line18" is the data order based doed on the database table1
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schASpreadLines.FindByLineNum("line18").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schASpreadLines.FindByLineNum("line18").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schASpreadLines.FindByLineNum("line18").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schASpreadLines.FindByLineNum("line18").ValueFour;
				
				for (q2 = 3; q2 < 7; q2++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
				}

				curRow = 11;
				_scheduleA.sprdSchA_Sheet1.Rows[curRow].Height = _gridRowHeight * pctRows;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "6";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].CellType = standardCell;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Divide the amount in each column on line 1c by the amount in column (d) on line 3c.";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "6";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].CellType = estimateCell6;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].CellType = estimateCell6;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].CellType = estimateCell6;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].CellType = estimateCell6;
				//'line19" is the data order based doed on the database table1
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schASpreadLines.FindByLineNum("line19").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schASpreadLines.FindByLineNum("line19").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schASpreadLines.FindByLineNum("line19").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schASpreadLines.FindByLineNum("line19").ValueFour;
				for (q2 = 3; q2 < 7; q2++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
				}

				curRow = 12;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "7";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Add lines 4 through 6.";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "7";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].CellType = estimateCell6;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].CellType = estimateCell6;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].CellType = estimateCell6;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].CellType = estimateCell6;
				//'line20" is the data order based doed on the database table1
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schASpreadLines.FindByLineNum("line20").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schASpreadLines.FindByLineNum("line20").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schASpreadLines.FindByLineNum("line20").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schASpreadLines.FindByLineNum("line20").ValueFour;
				for (q2 = 3; q2 < 7; q2++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
				}

				curRow = 13;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "8";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Divide line 7 by 3.";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "8";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].CellType = estimateCell6;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].CellType = estimateCell6;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].CellType = estimateCell6;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].CellType = estimateCell6;
				//'line21" is the data order based doed on the database table1
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schASpreadLines.FindByLineNum("line21").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schASpreadLines.FindByLineNum("line21").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schASpreadLines.FindByLineNum("line21").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schASpreadLines.FindByLineNum("line21").ValueFour;
				for (q2 = 3; q2 < 7; q2++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
				}

				curRow = 14;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "9";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Divide line 2 by line 8.";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "9";
				//'line22" is the data order based doed on the database table1
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schASpreadLines.FindByLineNum("line22").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schASpreadLines.FindByLineNum("line22").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schASpreadLines.FindByLineNum("line22").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schASpreadLines.FindByLineNum("line22").ValueFour;
                for (q2 = 3; q2 < 7; q2++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
				}

				curRow = 15;
				_scheduleA.sprdSchA_Sheet1.Rows[curRow].Height = _gridRowHeight * pctMaxRows;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "10";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].CellType = standardCell;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Figure the tax on the amount in each column on line 9 using the instructions for Form 1120, Schedule J, line 3 (or the comparable line of the return).";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "10";
				//'line23" is the data order based doed on the database table1
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schASpreadLines.FindByLineNum("line23").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schASpreadLines.FindByLineNum("line23").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schASpreadLines.FindByLineNum("line23").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schASpreadLines.FindByLineNum("line23").ValueFour;
				for (q2 = 3; q2 < 7; q2++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
				}

				curRow = 16;
				_scheduleA.sprdSchA_Sheet1.Rows[curRow].Height = _gridRowHeight * pctRows;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "11a";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].CellType = standardCell;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Divide the amount in columns (a) through (c) on line 3a by the amount in column (d) on line 3a.";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "11a";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].CellType = estimateCell6;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].CellType = estimateCell6;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].CellType = estimateCell6;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].CellType = estimateCell6;
				//'line24" is the data order based doed on the database table1
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schASpreadLines.FindByLineNum("line24").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schASpreadLines.FindByLineNum("line24").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schASpreadLines.FindByLineNum("line24").ValueThree;
				// An empty string rather than zero, so the cell shows nothing at all.
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = "";
				for (q2 = 3; q2 < 7; q2++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
				}

				curRow = 17;
				_scheduleA.sprdSchA_Sheet1.Rows[curRow].Height = _gridRowHeight * pctRows;
				// Column 0 shows an indented "b" under the "11a" label above it, while column 2
				// gives the full "11b".
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "    b";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].CellType = standardCell;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Divide the amount in columns (a) through (c) on line 3b by the amount in column (d) on line 3b.";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "11b";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].CellType = estimateCell6;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].CellType = estimateCell6;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].CellType = estimateCell6;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].CellType = estimateCell6;
				//'line25" is the data order based doed on the database table1
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schASpreadLines.FindByLineNum("line25").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schASpreadLines.FindByLineNum("line25").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schASpreadLines.FindByLineNum("line25").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = "";
				for (q2 = 3; q2 < 7; q2++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
				}

				curRow = 18;
				_scheduleA.sprdSchA_Sheet1.Rows[curRow].Height = _gridRowHeight * pctRows;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "    c";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].CellType = standardCell;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Divide the amount in columns (a) through (c) on line 3c by the amount in column (d) on line 3c.";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "11c";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].CellType = estimateCell6;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].CellType = estimateCell6;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].CellType = estimateCell6;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].CellType = estimateCell6;
				//'line26" is the data order based doed on the database table1
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schASpreadLines.FindByLineNum("line26").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schASpreadLines.FindByLineNum("line26").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schASpreadLines.FindByLineNum("line26").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = "";
				for (q2 = 3; q2 < 7; q2++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
				}

				curRow = 19;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "12";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Add lines 11a through 11c.";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "12";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].CellType = estimateCell6;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].CellType = estimateCell6;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].CellType = estimateCell6;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].CellType = estimateCell6;
				//'line27" is the data order based doed on the database table1
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schASpreadLines.FindByLineNum("line27").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schASpreadLines.FindByLineNum("line27").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schASpreadLines.FindByLineNum("line27").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = "";
				for (q2 = 3; q2 < 7; q2++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
				}

				curRow = 20;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "13";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Divide line 12 by 3.";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "13";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].CellType = estimateCell6;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].CellType = estimateCell6;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].CellType = estimateCell6;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].CellType = estimateCell6;
				//'line28" is the data order based doed on the database table1
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schASpreadLines.FindByLineNum("line28").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schASpreadLines.FindByLineNum("line28").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schASpreadLines.FindByLineNum("line28").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = "";
				for (q2 = 3; q2 < 7; q2++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
				}

				curRow = 21;
				_scheduleA.sprdSchA_Sheet1.Rows[curRow].Height = _gridRowHeight * pctMaxRows;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "14";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].CellType = standardCell;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Multiply the amount in columns (a) through (c) of line 10 by columns (a) through (c) of line 13.  In column (d), enter the amount from line 10, column (d).";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "14";
				//'line29" is the data order based doed on the database table1
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schASpreadLines.FindByLineNum("line29").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schASpreadLines.FindByLineNum("line29").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schASpreadLines.FindByLineNum("line29").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schASpreadLines.FindByLineNum("line29").ValueFour;
				for (q2 = 3; q2 < 7; q2++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
				}

				curRow = 22;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "15";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].CellType = standardCell;
				_scheduleA.sprdSchA_Sheet1.Rows[curRow].Height = _gridRowHeight * pctRows;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Enter any alternative minimum tax and other taxes for each payment period (see instructions).";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "15";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schACorp.SAMTP1;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schACorp.SAMTP2;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schACorp.SAMTP3;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schACorp.SAMTP4;

				curRow = 23;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "16";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].CellType = standardCell;
				_scheduleA.sprdSchA_Sheet1.Rows[curRow].Height = _gridRowHeight * pctRows;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Enter other taxes for each payment period (see instructions).";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "16";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schACorp.SOthTaxP1;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schACorp.SOthTaxP2;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schACorp.SOthTaxP3;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schACorp.SOthTaxP4;

				curRow = 24;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "17";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Add lines 14 and 16.";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "17";
				//'line31" is the data order based doed on the database table1
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schASpreadLines.FindByLineNum("line31").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schASpreadLines.FindByLineNum("line31").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schASpreadLines.FindByLineNum("line31").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schASpreadLines.FindByLineNum("line31").ValueFour;
				for (q2 = 3; q2 < 7; q2++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
				}

				curRow = 25;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "18";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].CellType = standardCell;
				_scheduleA.sprdSchA_Sheet1.Rows[curRow].Height = _gridRowHeight * pctRows;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "For each period, enter the same type of credits as allowed on Form 2220, lines 4 and 5c (see instructions).";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "18";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schACorp.SCredP1;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schACorp.SCredP2;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schACorp.SCredP3;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schACorp.SCredP4;

				curRow = 26;
				_scheduleA.sprdSchA_Sheet1.Rows[curRow].Height = _gridRowHeight * pctRows;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "19";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].CellType = standardCell;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Total tax after credits.  Subtract line 18 from line 17.  If zero or less, enter -0-.";
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "19";
				//'line33" is the data order based doed on the database table1
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schASpreadLines.FindByLineNum("line33").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schASpreadLines.FindByLineNum("line33").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schASpreadLines.FindByLineNum("line33").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schASpreadLines.FindByLineNum("line33").ValueFour;
				for (q2 = 3; q2 < 7; q2++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
				}
			}
			else if (_partNo == 3)
			{
                // Part III writes the required installment rows labelled 32 through 38 to sheet
                // rows 0 through 7, under a caption row naming the four installments.
                curRow = 0;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].CellType = standardCell2;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].CellType = standardCell2;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].CellType = standardCell2;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].CellType = standardCell2;
                // Installment names replace month spans here, one payment per period column.
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = "1st Installment";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = "2nd Installment";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = "3rd Installment";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = "4th Installment";
                for (q2 = 3; q2 < 7; q2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
                }

                curRow = 1;
                // Uses the four-line multiplier when _ind.LargeFont is true and the three-line one
                // otherwise. With a base of 20, that is 80 or 60.
                _scheduleA.sprdSchA_Sheet1.Rows[curRow].Height = _gridRowHeight * (_ind.LargeFont ? pctMaxRows2 : pctMaxRows);
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "32";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].CellType = standardCell;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "If only Part I or Part II is completed, enter the amount in each column from line 19 or line 31.  If both parts are completed, enter the smaller of the amounts  in each column from line 19 or lne 31.";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "32";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schASpreadLines.FindByLineNum("line36").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schASpreadLines.FindByLineNum("line36").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schASpreadLines.FindByLineNum("line36").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schASpreadLines.FindByLineNum("line36").ValueFour;
                for (q2 = 3; q2 < 7; q2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
                }

                curRow = 2;
                _scheduleA.sprdSchA_Sheet1.Rows[curRow].Height = _gridRowHeight * pctRows;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "33";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].CellType = standardCell;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Add the amounts in all the preceding columns of line 38 (see instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "33";
                // Only columns (b) to (d) get the currency type, matching the three columns that
                // receive values.
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].CellType = estimateCell;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].CellType = estimateCell;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].CellType = estimateCell;
                //'line12" is the data order based doed on the database table1
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = "";
                // Columns (b) to (d) read ValueTwo to ValueFour of "line12"; ValueOne is not
                // shown.
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schASpreadLines.FindByLineNum("line12").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schASpreadLines.FindByLineNum("line12").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schASpreadLines.FindByLineNum("line12").ValueFour;
                for (q2 = 3; q2 < 7; q2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
                }

                curRow = 3;
                _scheduleA.sprdSchA_Sheet1.Rows[curRow].Height = _gridRowHeight * pctRows;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "34";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].CellType = standardCell;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Adjusted seasonal or annualized income installments.  Subtract line 33 from line 32.  If zero or less, enter -0-";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "34";
                // With _exceptionCode 5, the cell takes the smaller of keys "line13" and "line35";
                // with 1 it takes "line13"; with any other code it takes "line35". For example,
                // with "line13" at 1,500 and "line35" at 1,200, code 5 shows 1,200, code 1 shows
                // 1,500, and code 3 shows 1,200.
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _exceptionCode == 5 ? Math.Min(_schASpreadLines.FindByLineNum("line13").ValueOne, _schASpreadLines.FindByLineNum("line35").ValueOne) : _exceptionCode == 1 ? _schASpreadLines.FindByLineNum("line13").ValueOne : _schASpreadLines.FindByLineNum("line35").ValueOne;
                // The same three-way choice repeats for columns (b) to (d) using ValueTwo to
                // ValueFour. Each column is decided on its own values, so with code 5 different
                // columns can come from different keys.
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _exceptionCode == 5 ? Math.Min(_schASpreadLines.FindByLineNum("line13").ValueTwo, _schASpreadLines.FindByLineNum("line35").ValueTwo) : _exceptionCode == 1 ? _schASpreadLines.FindByLineNum("line13").ValueTwo : _schASpreadLines.FindByLineNum("line35").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _exceptionCode == 5 ? Math.Min(_schASpreadLines.FindByLineNum("line13").ValueThree, _schASpreadLines.FindByLineNum("line35").ValueThree) : _exceptionCode == 1 ? _schASpreadLines.FindByLineNum("line13").ValueThree : _schASpreadLines.FindByLineNum("line35").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _exceptionCode == 5 ? Math.Min(_schASpreadLines.FindByLineNum("line13").ValueFour, _schASpreadLines.FindByLineNum("line35").ValueFour) : _exceptionCode == 1 ? _schASpreadLines.FindByLineNum("line13").ValueFour : _schASpreadLines.FindByLineNum("line35").ValueFour;

                for (q2 = 3; q2 < 7; q2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
                }

                curRow = 4;
                _scheduleA.sprdSchA_Sheet1.Rows[curRow].Height = _gridRowHeight * (_ind.LargeFont ? pctMaxRows2 : pctMaxRows);
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "35";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].CellType = standardCell;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Enter 25% of line 8 on page 1 of Form 2220 in each column.  (Note: \"Large Corporations,\" see the instructions for line 10 for the amounts to enter.)";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "35";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schACorp.SReqInstP1;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schACorp.SReqInstP2;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schACorp.SReqInstP3;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schACorp.SReqInstP4;

                curRow = 5;
                _scheduleA.sprdSchA_Sheet1.Rows[curRow].Height = _gridRowHeight * pctRows;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "36";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].CellType = standardCell;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Subtract line 38 of the preceding column from line 37 of the preceding column. ";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "36";
                // Column (a) is set to empty text and gets no number format.
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].CellType = estimateCell;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].CellType = estimateCell;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].CellType = estimateCell;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schASpreadLines.FindByLineNum("line38").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schASpreadLines.FindByLineNum("line38").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schASpreadLines.FindByLineNum("line38").ValueFour;
                for (q2 = 3; q2 < 7; q2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
                }

                curRow = 6;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "37";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Add lines 35 and 36.";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "37";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schASpreadLines.FindByLineNum("line39").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schASpreadLines.FindByLineNum("line39").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schASpreadLines.FindByLineNum("line39").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schASpreadLines.FindByLineNum("line39").ValueFour;
                for (q2 = 3; q2 < 7; q2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
                }

                curRow = 7;
                _scheduleA.sprdSchA_Sheet1.Rows[curRow].Height = _gridRowHeight * pctRows;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 0].Value = "38";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].CellType = standardCell;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 1].Value = "Required installments.  Enter the smaller of line 34 or line 37 here and on page 1 of Form 2220, line 10.";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 2].Value = "38";
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 3].Value = _schASpreadLines.FindByLineNum("line40").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 4].Value = _schASpreadLines.FindByLineNum("line40").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 5].Value = _schASpreadLines.FindByLineNum("line40").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[curRow, 6].Value = _schASpreadLines.FindByLineNum("line40").ValueFour;
                for (q2 = 3; q2 < 7; q2++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[curRow, q2].Locked = true;
                }
            }
		}
	}
}
