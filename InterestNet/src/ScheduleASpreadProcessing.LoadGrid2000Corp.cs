/*
 * Builds the Schedule A grid for a corporate return by filling a FarPoint Spread sheet with form
 * line numbers, descriptions and four period columns of amounts. One method first resets every
 * row's height and background, then fills a single block of rows chosen by `_partNo`: part 1
 * (annualized income), part 2 (seasonal installments) or part 3 (required installments). Computed
 * amounts are read from the `_schASpreadLines` entry whose key matches the form line, and entered
 * amounts come from `_schACorp` properties. The method only displays values and sets formats; it
 * calculates nothing.
 */
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

namespace InterestNet
{
	#region CLASS ScheduleASpreadProcessing

	public sealed partial class ScheduleASpreadProcessing
	{
		#region "GRID" FUNCTIONS

        /// <summary>
        /// Lays out the shared `_scheduleA.sprdSchA_Sheet1` sheet in two passes. The first pass
        /// sets a base height and a white background on every row. The second pass writes only the
        /// rows of the part selected by `_partNo`, overriding heights and backgrounds where needed.
        /// Each part starts again at row 0, so the three parts share the same grid rows rather than
        /// being stacked. Any `_partNo` other than 1, 2 or 3 leaves the sheet with only the header
        /// labels and the reset from the first pass.
        /// </summary>
        private void LoadGrid2000Corp()
		{
			//Init Cell Types
			TextCellType cellDescription = new TextCellType();
			// Description cells need word wrap because their row heights are raised to two, three
			// or four times `_gridRowHeight` below. Without wrap, the longer line descriptions
			// would show as one clipped line however tall the row is.
			cellDescription.WordWrap = true;

			// A plain text type for the in-grid header rows ("First N Months", "1st Installment"
			// and so on), so those cells show labels and not numbers. It is created once and
			// assigned to the header cells of every part.
			TextCellType cellColumnHeader = new TextCellType();

			NumberCellType cellDecimalNumber = new NumberCellType();
			cellDecimalNumber.DecimalPlaces = 5;
			cellDecimalNumber.LeadingZero = LeadingZero.UseRegional;
			cellDecimalNumber.MaximumValue = 99999999.99999d;
			cellDecimalNumber.MinimumValue = -99999999.99999d;
			cellDecimalNumber.NegativeFormat = NegativeFormat.UseRegional;
			cellDecimalNumber.NegativeRed = true;

			NumberCellType cellDecimalNumber6 = new NumberCellType();
			cellDecimalNumber6.DecimalPlaces = 6;
			cellDecimalNumber6.LeadingZero = LeadingZero.UseRegional;
			cellDecimalNumber6.MaximumValue = 99999999.999999d;
			cellDecimalNumber6.MinimumValue = -99999999.999999d;
			cellDecimalNumber6.NegativeFormat = NegativeFormat.UseRegional;
			cellDecimalNumber6.NegativeRed = true;

			NumberCellType cellPosDecimalNumber2 = new NumberCellType();
			// Two-place money format with a thousands separator and a range of ±999999999999.99.
			// Despite its name, its minimum is negative, so negative amounts are accepted and
			// shown in red.
			cellPosDecimalNumber2.DecimalPlaces = 2;
			cellPosDecimalNumber2.LeadingZero = LeadingZero.UseRegional;
			cellPosDecimalNumber2.MaximumValue = 999999999999.99d;
			cellPosDecimalNumber2.MinimumValue = -999999999999.99d;
			cellPosDecimalNumber2.NegativeFormat = NegativeFormat.UseRegional;
			cellPosDecimalNumber2.NegativeRed = true;
			cellPosDecimalNumber2.ShowSeparator = true;
			
			PercentCellType cellPercentage = new PercentCellType();
			cellPercentage.PercentSign = "%";
			cellPercentage.PositiveFormat = PercentPositiveFormat.PercentAfter;

			// The four period columns (a)–(d) sit at sheet columns 3–6. Columns 0 and 2 both hold
			// the line label, and column 1 holds the description. Every per-row loop below runs
			// from `columnA` to `i < 7`, so it covers exactly `columnA` through `columnD`. The
			// hard-coded 7 must change if these indexes ever change.
			int columnA = 3;
			int columnB = 4;
			int columnC = 5;
			int columnD = 6;

			// Each part restarts `iRow` at 0 and then assigns it an absolute value before each
			// form line. A row therefore keeps its place even if another form line's block is
			// removed.
			int iRow = 0;

			//Load Header and Columns
            _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[iRow, 1].Value = GridHeaderObj.ToString();
            _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[iRow, columnA].Value = "(a)";
            _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[iRow, columnB].Value = "(b)";
            _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[iRow, columnC].Value = "(c)";
            _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[iRow, columnD].Value = "(d)";
            // The reset must run before the part blocks. Those blocks set `_color2Light` and
            // taller heights afterward, and running the reset later would wipe both. It covers
            // every row in `RowCount` and every column from `columnA` to the last one, so rows and
            // columns a part does not use are also reset to white and the base height.
            for (int i = 0; i < _scheduleA.sprdSchA_Sheet1.RowCount; i++)
			{
				//Set Row Hieghts
                _scheduleA.sprdSchA_Sheet1.Rows[i].Height = _gridRowHeight;

				//Set BackColors, Now set colors of COLUMNS
                for (int j = columnA; j < _scheduleA.sprdSchA_Sheet1.ColumnCount; j++)
                    _scheduleA.sprdSchA_Sheet1.Cells[i, j].BackColor = Color.FromArgb(255, 255, 255);
			}

			//'~~~~~~~~~~~~~~~~~~~~~~~~
			//'FORM 2220, pt1 schedule A rows
			//'~~~~~~~~~~~~~~~~~~~~~~~~

			iRow = 0;
			if (_partNo == 1) //part 1
			//======================================================================
			{
                // Column 0 and column 2 both receive the same line label, which puts the line
                // number on both sides of the description.
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "1";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Annualization periods (see page 3 of the instructions).";
                // Both line-number columns show "1" on this row, but no period cells are numeric
                // here. The header loop below turns this row into a header row.
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "1";
				//--------------
                for (int i = columnA; i < 7; i++)
                {
                    // These cells are blanked and locked, then overwritten with the "First N
                    // Months" labels a few lines down. The blanking therefore matters only if a
                    // label assignment is removed.
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Value = "";
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].HorizontalAlignment = CellHorizontalAlignment.Center;
				}
                // The text header type is set before the labels are written, so the concatenated
                // strings display as text in these cells.
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].CellType = cellColumnHeader;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].CellType = cellColumnHeader;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].CellType = cellColumnHeader;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].CellType = cellColumnHeader;
                // Each header reads the matching `Head…` value from the "line1" entry and wraps it
                // in "First … Months". For example, a `HeadOne` of 3 gives "First 3 Months" in
                // column (a). The lookup runs again for each of the four columns.
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = "First " + _schASpreadLines.FindByLineNum("line1").HeadOne + " Months";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = "First " + _schASpreadLines.FindByLineNum("line1").HeadTwo + " Months";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = "First " + _schASpreadLines.FindByLineNum("line1").HeadThree + " Months";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = "First " + _schASpreadLines.FindByLineNum("line1").HeadFour + " Months";
				//--------------

				iRow = 1;
                _scheduleA.sprdSchA_Sheet1.Rows[iRow].Height = _gridRowHeight * 2;

                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "2";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].CellType = cellDescription;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Enter taxable income for each annualization period (see page 3 of the instructions).";
                // This row is not shaded or locked here, unlike the computed rows around it, and
                // it sets no cell type. Its cells keep whatever type they already had.
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "2";

				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schACorp.ATaxIncP1;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schACorp.ATaxIncP2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schACorp.ATaxIncP3;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schACorp.ATaxIncP4;
				//--------------

				iRow = 2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "3";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Annualization amounts (see page 3 of the instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "3";

				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].CellType = cellDecimalNumber;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].CellType = cellDecimalNumber;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].CellType = cellDecimalNumber;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].CellType = cellDecimalNumber;

                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schASpreadLines.FindByLineNum("line3").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schASpreadLines.FindByLineNum("line3").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schASpreadLines.FindByLineNum("line3").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schASpreadLines.FindByLineNum("line3").ValueFour;

				//--------------
                for (int i = columnA; i < 7; i++)
                {
                    // Shading with `_color2Light` and locking the period cells marks computed
                    // lines. The same pattern follows every line filled from `_schASpreadLines`.
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                }

				iRow = 3;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "4";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Annualized taxable income.  Multiply line 2 by line 3.";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "4";

				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schASpreadLines.FindByLineNum("line4").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schASpreadLines.FindByLineNum("line4").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schASpreadLines.FindByLineNum("line4").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schASpreadLines.FindByLineNum("line4").ValueFour;
				//--------------
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                }


				iRow = 4;
                _scheduleA.sprdSchA_Sheet1.Rows[iRow].Height = _gridRowHeight * 3;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "5";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].CellType = cellDescription;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Figure the tax on the amount in each column on line 4 using the instructions for Form 1120, Schedule J, line 3 (or the comparable line of the tax return).";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "5";

				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schASpreadLines.FindByLineNum("line5").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schASpreadLines.FindByLineNum("line5").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schASpreadLines.FindByLineNum("line5").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schASpreadLines.FindByLineNum("line5").ValueFour;
				//--------------
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                }

                iRow = 5;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "6";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].CellType = cellDescription;
                // The height is set after the cell type, which has no effect on the result. Height
                // is a row property and can be set in either order before the text is written.
                _scheduleA.sprdSchA_Sheet1.Rows[iRow].Height = _gridRowHeight * 2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Enter other taxes for each payment period (see page 4 of the instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "6";

				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].CellType = cellPosDecimalNumber2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].CellType = cellPosDecimalNumber2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].CellType = cellPosDecimalNumber2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].CellType = cellPosDecimalNumber2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].HorizontalAlignment = CellHorizontalAlignment.Right;

                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schACorp.AAMTP1;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schACorp.AAMTP2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schACorp.AAMTP3;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schACorp.AAMTP4;
				//--------------

                iRow = 6;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "7";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Total tax.  Add lines 5 and 6.";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "7";

				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schASpreadLines.FindByLineNum("line7").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schASpreadLines.FindByLineNum("line7").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schASpreadLines.FindByLineNum("line7").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schASpreadLines.FindByLineNum("line7").ValueFour;
				//--------------
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                }

				iRow = 7;
                _scheduleA.sprdSchA_Sheet1.Rows[iRow].Height = _gridRowHeight * 2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "8";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].CellType = cellDescription;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "For each period, enter the same type of credits as allowed on Form 2220, lines 4 and 5c (see page 4 of the instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "8";

				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schACorp.ACredP1;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schACorp.ACredP2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schACorp.ACredP3;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schACorp.ACredP4;
				//--------------

                iRow = 8;
                _scheduleA.sprdSchA_Sheet1.Rows[iRow].Height = _gridRowHeight * 2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "9";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].CellType = cellDescription;
                // The "enter -0-" rule is part of the description text only. This method shows the
                // "line9" values as given and does not clamp them.
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Total tax after credits.  Subtract line 8 from line 7.  If zero or less, enter -0-.";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "9";

				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schASpreadLines.FindByLineNum("line9").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schASpreadLines.FindByLineNum("line9").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schASpreadLines.FindByLineNum("line9").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schASpreadLines.FindByLineNum("line9").ValueFour;
				//--------------
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                }

				iRow = 9;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "10";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Applicable percentage.";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "10";

				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].CellType = cellPercentage;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].CellType = cellPercentage;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].CellType = cellPercentage;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].CellType = cellPercentage;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].HorizontalAlignment = CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].HorizontalAlignment = CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].HorizontalAlignment = CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].HorizontalAlignment = CellHorizontalAlignment.Center;

                // The "line10" values are divided by 100.0 because the percent cell treats 1.0 as
                // 100%. A stored 25 becomes 0.25 and displays as 25%. The `d` suffix keeps the
                // division in floating point.
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schASpreadLines.FindByLineNum("line10").ValueOne / 100.0d;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schASpreadLines.FindByLineNum("line10").ValueTwo / 100.0d;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schASpreadLines.FindByLineNum("line10").ValueThree / 100.0d;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schASpreadLines.FindByLineNum("line10").ValueFour / 100.0d;
				//--------------
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                }

				iRow = 10;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "11";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Multiply line 9 by line 10.";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "11";

				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].CellType = cellPosDecimalNumber2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].CellType = cellPosDecimalNumber2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].CellType = cellPosDecimalNumber2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].CellType = cellPosDecimalNumber2;

                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schASpreadLines.FindByLineNum("line11").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schASpreadLines.FindByLineNum("line11").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schASpreadLines.FindByLineNum("line11").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schASpreadLines.FindByLineNum("line11").ValueFour;

				//--------------
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                }

				iRow = 11;
                _scheduleA.sprdSchA_Sheet1.Rows[iRow].Height = _gridRowHeight * 2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "12";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].CellType = cellDescription;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Add the amounts in all the preceding columns of line 41 (see page 4 of the instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "12";

				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = "";
                // Column (a) is left blank and gets no numeric type, since the first period has no
                // preceding columns to add. Only (b)–(d) are formatted and filled.
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].CellType = cellPosDecimalNumber2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].CellType = cellPosDecimalNumber2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].CellType = cellPosDecimalNumber2;

                // `ValueOne` of the "line12" entry is never read here. The three later columns map
                // to `ValueTwo`–`ValueFour`.
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schASpreadLines.FindByLineNum("line12").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schASpreadLines.FindByLineNum("line12").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schASpreadLines.FindByLineNum("line12").ValueFour;
				//--------------
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                }

				iRow = 12;
                _scheduleA.sprdSchA_Sheet1.Rows[iRow].Height = _gridRowHeight * 2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "13";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].CellType = cellDescription;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Annualized income installments.  Subtract line 12 from line 11.  If zero or less, enter -0-.";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "13";

				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].CellType = cellPosDecimalNumber2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].CellType = cellPosDecimalNumber2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].CellType = cellPosDecimalNumber2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].CellType = cellPosDecimalNumber2;

                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schASpreadLines.FindByLineNum("line13").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schASpreadLines.FindByLineNum("line13").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schASpreadLines.FindByLineNum("line13").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schASpreadLines.FindByLineNum("line13").ValueFour;
				//--------------
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                }
			}
			else if (_partNo == 2)
			//======================================================================
			{
				iRow = 0;
                // Row 0 is a header row, so all three label columns are cleared before the period
                // labels are written.
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].CellType = cellColumnHeader;
                // Unlike part 1, these labels are fixed strings and are not read from a lines
                // entry.
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].CellType = cellColumnHeader;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].CellType = cellColumnHeader;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].CellType = cellColumnHeader;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = "First 3 Months";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = "First 5 Months";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = "First 8 Months";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = "First 11 Months";
                // The same shading, locking and centering as part 1's header row, applied to the
                // four period columns.
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].HorizontalAlignment = CellHorizontalAlignment.Center;
				}

                iRow = 1;
                _scheduleA.sprdSchA_Sheet1.Rows[iRow].Height = _gridRowHeight * 2;
                // Column 0 shows "14a" while the sub-lines below show only an indented letter.
                // Column 2 carries the full "14b"/"14c" label so each row stays identifiable.
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "14a";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].CellType = cellDescription;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Enter taxable income for the following periods: Tax year beginning in 1997";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "14a";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schACorp.STaxIncA1;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schACorp.STaxIncA2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schACorp.STaxIncA3;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schACorp.STaxIncA4;
				//--------------

                iRow = 2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "    b";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Tax year beginning in 1998";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "14b";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].CellType = cellPosDecimalNumber2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].CellType = cellPosDecimalNumber2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].CellType = cellPosDecimalNumber2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].CellType = cellPosDecimalNumber2;

                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schACorp.STaxIncB1;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schACorp.STaxIncB2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schACorp.STaxIncB3;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schACorp.STaxIncB4;
				//--------------

                iRow = 3;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "    c";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Tax year beginning in 1999";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "14c";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schACorp.STaxIncC1;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schACorp.STaxIncC2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schACorp.STaxIncC3;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schACorp.STaxIncC4;
				//--------------

                iRow = 4;
                _scheduleA.sprdSchA_Sheet1.Rows[iRow].Height = _gridRowHeight * 2;
                // The label column of this row also gets the wrapping description type, unlike the
                // other rows of part 2.
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].CellType = cellDescription;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "15";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].CellType = cellDescription;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Enter taxable income for each period for the tax year beginning in 2000.";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "15";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schACorp.STaxIncD1;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schACorp.STaxIncD2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schACorp.STaxIncD3;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schACorp.STaxIncD4;
				//--------------

                iRow = 5;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = "First 4 Months";
                // These header strings differ from row 0's. The last column reads "Entire Year"
                // instead of a month count.
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = "First 6 Months";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = "First 9 Months";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = "Entire Year";
                // Here one loop sets the header cell type together with the shading, locking and
                // centering. In row 0 the type is set cell by cell before the labels.
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].CellType = cellColumnHeader;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].HorizontalAlignment = CellHorizontalAlignment.Center;
                }

                iRow = 6;
                _scheduleA.sprdSchA_Sheet1.Rows[iRow].Height = _gridRowHeight * 2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "16a";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].CellType = cellDescription;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Enter taxable income for the following periods: Tax year beginning in 1997";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "16a";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schACorp.STaxIncE1;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schACorp.STaxIncE2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schACorp.STaxIncE3;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schACorp.STaxIncE4;
				//--------------

                iRow = 7;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "    b";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Tax year beginning in 1998";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "16b";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schACorp.STaxIncF1;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schACorp.STaxIncF2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schACorp.STaxIncF3;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schACorp.STaxIncF4;
				//--------------

                iRow = 8;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "    c";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Tax year beginning in 1999";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "16c";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schACorp.STaxIncG1;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schACorp.STaxIncG2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schACorp.STaxIncG3;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schACorp.STaxIncG4;
				//--------------

                iRow = 9;
                _scheduleA.sprdSchA_Sheet1.Rows[iRow].Height = _gridRowHeight * 2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "17";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].CellType = cellDescription;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Divide the amount in each column on line 14a by the amount in column (d) on line 16a.";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "17";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].CellType = cellDecimalNumber6;
                // Six decimals keep small ratios readable. A quotient such as 0.123456 shows in
                // full instead of rounding to 0.12.
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].CellType = cellDecimalNumber6;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].CellType = cellDecimalNumber6;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].CellType = cellDecimalNumber6;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].HorizontalAlignment = CellHorizontalAlignment.Right;

                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schASpreadLines.FindByLineNum("line17").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schASpreadLines.FindByLineNum("line17").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schASpreadLines.FindByLineNum("line17").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schASpreadLines.FindByLineNum("line17").ValueFour;
				//--------------
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                }

                iRow = 10;
                _scheduleA.sprdSchA_Sheet1.Rows[iRow].Height = _gridRowHeight * 2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "18";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].CellType = cellDescription;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Divide the amount in each column on line 14b by the amount in column (d) on line 16b.";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "18";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].CellType = cellDecimalNumber6;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].CellType = cellDecimalNumber6;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].CellType = cellDecimalNumber6;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].CellType = cellDecimalNumber6;

                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schASpreadLines.FindByLineNum("line18").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schASpreadLines.FindByLineNum("line18").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schASpreadLines.FindByLineNum("line18").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schASpreadLines.FindByLineNum("line18").ValueFour;
				//--------------
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                }

                iRow = 11;
                _scheduleA.sprdSchA_Sheet1.Rows[iRow].Height = _gridRowHeight * 2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "19";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].CellType = cellDescription;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Divide the amount in each column on line 14c by the amount in column (d) on line 16c.";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "19";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].CellType = cellDecimalNumber6;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].CellType = cellDecimalNumber6;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].CellType = cellDecimalNumber6;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].CellType = cellDecimalNumber6;

                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schASpreadLines.FindByLineNum("line19").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schASpreadLines.FindByLineNum("line19").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schASpreadLines.FindByLineNum("line19").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schASpreadLines.FindByLineNum("line19").ValueFour;
				//--------------
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                }

                iRow = 12;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "20";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Add lines 17 through 19.";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "20";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].CellType = cellDecimalNumber6;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].CellType = cellDecimalNumber6;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].CellType = cellDecimalNumber6;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].CellType = cellDecimalNumber6;

                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schASpreadLines.FindByLineNum("line20").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schASpreadLines.FindByLineNum("line20").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schASpreadLines.FindByLineNum("line20").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schASpreadLines.FindByLineNum("line20").ValueFour;
				//--------------
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                }

                iRow = 13;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "21";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Divide line 20 by 3.";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "21";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].CellType = cellDecimalNumber6;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].CellType = cellDecimalNumber6;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].CellType = cellDecimalNumber6;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].CellType = cellDecimalNumber6;

                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schASpreadLines.FindByLineNum("line21").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schASpreadLines.FindByLineNum("line21").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schASpreadLines.FindByLineNum("line21").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schASpreadLines.FindByLineNum("line21").ValueFour;
				//--------------
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                }

                iRow = 14;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "22";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Divide line 15 by line 21.";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "22";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schASpreadLines.FindByLineNum("line22").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schASpreadLines.FindByLineNum("line22").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schASpreadLines.FindByLineNum("line22").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schASpreadLines.FindByLineNum("line22").ValueFour;
				//--------------
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                }

                iRow = 15;
                _scheduleA.sprdSchA_Sheet1.Rows[iRow].Height = _gridRowHeight * 3;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "23";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].CellType = cellDescription;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Figure the tax on the amount in each column on line 22 using the instructions for Form 1120, Schedule J, line 3 (or the comparable line of the return).";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "23";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schASpreadLines.FindByLineNum("line23").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schASpreadLines.FindByLineNum("line23").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schASpreadLines.FindByLineNum("line23").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schASpreadLines.FindByLineNum("line23").ValueFour;
				//--------------
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                }

                iRow = 16;
                _scheduleA.sprdSchA_Sheet1.Rows[iRow].Height = _gridRowHeight * 2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "24";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].CellType = cellDescription;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Divide the amount in columns (a) through (c) on line 16a by the amount in column (d) on line 16a.";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "24";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].CellType = cellDecimalNumber6;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].CellType = cellDecimalNumber6;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].CellType = cellDecimalNumber6;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].CellType = cellDecimalNumber6;

                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schASpreadLines.FindByLineNum("line24").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schASpreadLines.FindByLineNum("line24").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schASpreadLines.FindByLineNum("line24").ValueThree;
                // The (d) cell still gets the six-decimal type but holds an empty string, because
                // the ratio of column (d) to itself has no entry on this line.
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = "";
				//--------------
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                }

                iRow = 17;
                _scheduleA.sprdSchA_Sheet1.Rows[iRow].Height = _gridRowHeight * 2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "25";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].CellType = cellDescription;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Divide the amount in columns (a) through (c) on line 16b by the amount in column (d) on line 16b.";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "25";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].CellType = cellDecimalNumber6;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].CellType = cellDecimalNumber6;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].CellType = cellDecimalNumber6;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].CellType = cellDecimalNumber6;

                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schASpreadLines.FindByLineNum("line25").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schASpreadLines.FindByLineNum("line25").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schASpreadLines.FindByLineNum("line25").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = "";
				//--------------
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                }

                iRow = 18;
                _scheduleA.sprdSchA_Sheet1.Rows[iRow].Height = _gridRowHeight * 2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "26";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].CellType = cellDescription;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Divide the amount in columns (a) through (c) on line 16c by the amount in column (d) on line 16c.";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "26";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].CellType = cellDecimalNumber6;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].CellType = cellDecimalNumber6;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].CellType = cellDecimalNumber6;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].CellType = cellDecimalNumber6;

                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schASpreadLines.FindByLineNum("line26").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schASpreadLines.FindByLineNum("line26").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schASpreadLines.FindByLineNum("line26").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = "";
				//--------------
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                }

                iRow = 19;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "27";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Add lines 24 through 26.";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "27";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].CellType = cellDecimalNumber6;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].CellType = cellDecimalNumber6;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].CellType = cellDecimalNumber6;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].CellType = cellDecimalNumber6;

                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schASpreadLines.FindByLineNum("line27").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schASpreadLines.FindByLineNum("line27").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schASpreadLines.FindByLineNum("line27").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = "";
				//--------------
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                }

                iRow = 20;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "28";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Divide line 27 by 3.";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "28";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].CellType = cellDecimalNumber6;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].CellType = cellDecimalNumber6;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].CellType = cellDecimalNumber6;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].CellType = cellDecimalNumber6;

                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schASpreadLines.FindByLineNum("line28").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schASpreadLines.FindByLineNum("line28").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schASpreadLines.FindByLineNum("line28").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = "";
				//--------------
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                }

                iRow = 21;
                _scheduleA.sprdSchA_Sheet1.Rows[iRow].Height = _gridRowHeight * 3;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "29";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].CellType = cellDescription;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Multiply the amount in columns (a) through (c) of line 23 by columns (a) through (c) of line 28.  In column (d), enter the amount from line 23, column (d).";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "29";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schASpreadLines.FindByLineNum("line29").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schASpreadLines.FindByLineNum("line29").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schASpreadLines.FindByLineNum("line29").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schASpreadLines.FindByLineNum("line29").ValueFour;
				//--------------
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                }

                iRow = 22;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "30";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].CellType = cellDescription;
                _scheduleA.sprdSchA_Sheet1.Rows[iRow].Height = _gridRowHeight * 2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Enter other taxes for each payment period (see page 4 of the instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "30";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schACorp.SAMTP1;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schACorp.SAMTP2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schACorp.SAMTP3;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schACorp.SAMTP4;
				//--------------

                iRow = 23;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "31";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Total tax.  Add lines 29 and 30.";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "31";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schASpreadLines.FindByLineNum("line31").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schASpreadLines.FindByLineNum("line31").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schASpreadLines.FindByLineNum("line31").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schASpreadLines.FindByLineNum("line31").ValueFour;
				//--------------
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                }

                iRow = 24;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "32";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].CellType = cellDescription;
                _scheduleA.sprdSchA_Sheet1.Rows[iRow].Height = _gridRowHeight * 2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "For each period, enter the same type of credits as allowed on Form 2220, lines 4 and 5c (see instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "32";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schACorp.SCredP1;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schACorp.SCredP2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schACorp.SCredP3;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schACorp.SCredP4;
				//--------------

                iRow = 25;
                _scheduleA.sprdSchA_Sheet1.Rows[iRow].Height = _gridRowHeight * 2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "33";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].CellType = cellDescription;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Total tax after credits.  Subtract line 32 from line 31.  If zero or less, enter -0-.";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "33";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schASpreadLines.FindByLineNum("line33").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schASpreadLines.FindByLineNum("line33").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schASpreadLines.FindByLineNum("line33").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schASpreadLines.FindByLineNum("line33").ValueFour;
				//--------------
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                }

                iRow = 26;
                _scheduleA.sprdSchA_Sheet1.Rows[iRow].Height = _gridRowHeight * 2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "34";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].CellType = cellDescription;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Add the amounts in all preceding columns of line 41 (see page 4 of the instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "34";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schASpreadLines.FindByLineNum("line34").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schASpreadLines.FindByLineNum("line34").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schASpreadLines.FindByLineNum("line34").ValueFour;
				//--------------
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                }

                iRow = 27;
                _scheduleA.sprdSchA_Sheet1.Rows[iRow].Height = _gridRowHeight * 2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "35";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].CellType = cellDescription;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Adjusted seasonal installments.  Subtract line 34 from line 33.  If zero or less, enter -0-.";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "35";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schASpreadLines.FindByLineNum("line35").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schASpreadLines.FindByLineNum("line35").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schASpreadLines.FindByLineNum("line35").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schASpreadLines.FindByLineNum("line35").ValueFour;
				//--------------
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                }
			}
			else if (_partNo == 3)
			//======================================================================
			{
                iRow = 0;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 3].CellType = cellColumnHeader;
                // The header cells here use the literal indexes 3–6 rather than
                // `columnA`–`columnD`. They refer to the same columns and must be updated together
                // with those variables.
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 4].CellType = cellColumnHeader;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 5].CellType = cellColumnHeader;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 6].CellType = cellColumnHeader;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 3].Value = "1st Installment";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 4].Value = "2nd Installment";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 5].Value = "3rd Installment";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 6].Value = "4th Installment";
                // This loop's bounds also use the literals 3 and 7, covering the same four period
                // columns.
                for (int i = 3; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].HorizontalAlignment = CellHorizontalAlignment.Center;
				}

                iRow = 1;
                _scheduleA.sprdSchA_Sheet1.Rows[iRow].Height = _gridRowHeight * (_ind.LargeFont ? 4 : 3);
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "36";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].CellType = cellDescription;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "If only one of the above parts is completed, enter the amount in each column from line 13 or line 35.  If both parts are completed, enter the smaller of the amounts  in each column from line 13 or lne 35.";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "36";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schASpreadLines.FindByLineNum("line36").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schASpreadLines.FindByLineNum("line36").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schASpreadLines.FindByLineNum("line36").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schASpreadLines.FindByLineNum("line36").ValueFour;
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                }

                iRow = 2;
                _scheduleA.sprdSchA_Sheet1.Rows[iRow].Height = _gridRowHeight * 3;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "37";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].CellType = cellDescription;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Enter 25% of line 8 on page 1 of Form 2220 in each column.  (Note: \"Large Corporations,\"see the instructions for line 10 for the amounts to enter.";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "37";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].CellType = cellPosDecimalNumber2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].CellType = cellPosDecimalNumber2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].CellType = cellPosDecimalNumber2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].CellType = cellPosDecimalNumber2;

                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schACorp.SReqInstP1;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schACorp.SReqInstP2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schACorp.SReqInstP3;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schACorp.SReqInstP4;

				//--------------

				iRow = 3;
                _scheduleA.sprdSchA_Sheet1.Rows[iRow].Height = _gridRowHeight * 2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "38";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].CellType = cellDescription;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Enter the amount from line 40 of the preceding column.";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "38";

				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = "";
                // Column (a) is blanked and only (b)–(d) read from the "line38" entry, matching
                // `ValueTwo`–`ValueFour` to the 2nd–4th installments.
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schASpreadLines.FindByLineNum("line38").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schASpreadLines.FindByLineNum("line38").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schASpreadLines.FindByLineNum("line38").ValueFour;
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                }

                iRow = 4;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "39";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Add lines 37 and 38.";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "39";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schASpreadLines.FindByLineNum("line39").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schASpreadLines.FindByLineNum("line39").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schASpreadLines.FindByLineNum("line39").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schASpreadLines.FindByLineNum("line39").ValueFour;
				//--------------
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                }

				iRow = 5;
                _scheduleA.sprdSchA_Sheet1.Rows[iRow].Height = _gridRowHeight * 2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "40";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].CellType = cellDescription;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "If line 39 is more than line 36, subtract line 36 from line 39.  Otherwise, enter -0-.";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "40";

				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].CellType = cellPosDecimalNumber2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].CellType = cellPosDecimalNumber2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].CellType = cellPosDecimalNumber2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].CellType = cellPosDecimalNumber2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].HorizontalAlignment = CellHorizontalAlignment.Right;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].HorizontalAlignment = CellHorizontalAlignment.Right;

                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schASpreadLines.FindByLineNum("line40").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schASpreadLines.FindByLineNum("line40").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schASpreadLines.FindByLineNum("line40").ValueThree;
                // Column (d) is left empty even though it was given the money type, since no
                // column follows it to receive a carry-forward.
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = "";
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                }

                iRow = 6;
                _scheduleA.sprdSchA_Sheet1.Rows[iRow].Height = _gridRowHeight * 2;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 0].Value = "41";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].CellType = cellDescription;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 1].Value = "Required installments.  Enter the smaller of line 36 or line 39 here and on page 1 of Form 2220, line 10.";
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, 2].Value = "41";
				//--------------
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnA].Value = _schASpreadLines.FindByLineNum("line41").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnB].Value = _schASpreadLines.FindByLineNum("line41").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnC].Value = _schASpreadLines.FindByLineNum("line41").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[iRow, columnD].Value = _schASpreadLines.FindByLineNum("line41").ValueFour;
                for (int i = columnA; i < 7; i++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, i].Locked = true;
                }
			}
		}

		#endregion
	}

	#endregion

}
