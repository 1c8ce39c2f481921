using System;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

namespace InterestNet
{
    public sealed partial class ScheduleASpreadProcessing
    {
        /// <summary>
        /// This fills the Schedule A grid for an individual from _schAInd (entered amounts) and
        /// _schASpreadLines (computed lines). _partNo selects lines 1 to 27 or lines 28 to 36.
        /// Every FindByLineNum call assumes its line exists in _schASpreadLines.
        /// </summary>
        private void LoadGrid2018Ind()
        {
            double num, num1;

            // Number formats used by the amount rows: this one shows zero decimals, with regional
            // leading zero and negative styles, negatives in red, and thousands separators. Its
            // range is ±9.99999999999E+11.
            NumberCellType MoneyCell8961 = new NumberCellType();
            MoneyCell8961.DecimalPlaces = 0;
            MoneyCell8961.LeadingZero = LeadingZero.UseRegional;
            // The limits equal twelve nines, 999,999,999,999, so the largest whole amount this
            // type is set up for has twelve integer digits.
            MoneyCell8961.MaximumValue = 9.99999999999E+11;
            MoneyCell8961.MinimumValue = -9.99999999999E+11;
            MoneyCell8961.NegativeFormat = NegativeFormat.UseRegional;
            MoneyCell8961.NegativeRed = true;
            MoneyCell8961.ShowSeparator = true;
            // One decimal place, range ±9.999999999999E+11.
            NumberCellType MoneyCell8962 = new NumberCellType();
            MoneyCell8962.DecimalPlaces = 1;
            MoneyCell8962.LeadingZero = LeadingZero.UseRegional;
            // With one decimal place the upper limit is 999,999,999,999.9: twelve integer digits
            // plus the tenth, thirteen significant digits in all.
            MoneyCell8962.MaximumValue = 9.999999999999E+11;
            MoneyCell8962.MinimumValue = -9.999999999999E+11;
            MoneyCell8962.NegativeFormat = NegativeFormat.UseRegional;
            MoneyCell8962.NegativeRed = true;
            MoneyCell8962.ShowSeparator = true;
            // Two decimal places, with the range narrowed to ±9.999999999999E+10.
            NumberCellType MoneyCell8963 = new NumberCellType();
            MoneyCell8963.DecimalPlaces = 2;
            MoneyCell8963.LeadingZero = LeadingZero.UseRegional;
            MoneyCell8963.ShowSeparator = true;
            // This limit is 99,999,999,999.99. Eleven integer digits plus two decimals keeps the
            // total at thirteen digits, the same as the one-decimal type above.
            MoneyCell8963.MaximumValue = 9.999999999999E+10;
            MoneyCell8963.MinimumValue = -9.999999999999E+10;
            MoneyCell8963.NegativeFormat = NegativeFormat.UseRegional;
            MoneyCell8963.NegativeRed = true;
            MoneyCell8963.ShowSeparator = true;
            // Three decimal places, and no thousands separator is set on this one.
            NumberCellType MoneyCell8964 = new NumberCellType();
            MoneyCell8964.DecimalPlaces = 3;
            MoneyCell8964.LeadingZero = LeadingZero.UseRegional;
            // The three-decimal limit is 99,999,999,999.999: eleven integer digits and three
            // decimals, fourteen digits in total.
            MoneyCell8964.MaximumValue = 9.9999999999999E+10;
            MoneyCell8964.MinimumValue = -9.9999999999999E+10;
            MoneyCell8964.NegativeFormat = NegativeFormat.UseRegional;
            MoneyCell8964.NegativeRed = true;
            // Four decimal places, range ±9.9999999999999E+9, and no separator is set.
            NumberCellType MoneyCell8965 = new NumberCellType();
            MoneyCell8965.DecimalPlaces = 4;
            MoneyCell8965.LeadingZero = LeadingZero.UseRegional;
            // The four-decimal limit works out to 9,999,999,999.9999: ten integer digits and four
            // decimals, fourteen digits in all. From here on, each added decimal place costs one
            // integer digit.
            MoneyCell8965.MaximumValue = 9.9999999999999E+9;
            MoneyCell8965.MinimumValue = -9.9999999999999E+9;
            MoneyCell8965.NegativeFormat = NegativeFormat.UseRegional;
            MoneyCell8965.NegativeRed = true;
            // Five decimal places, range ±9.9999999999999E+8, and no separator is set.
            NumberCellType MoneyCell8966 = new NumberCellType();
            MoneyCell8966.DecimalPlaces = 5;
            MoneyCell8966.LeadingZero = LeadingZero.UseRegional;
            MoneyCell8966.MaximumValue = 9.9999999999999E+8;
            MoneyCell8966.MinimumValue = -9.9999999999999E+8;
            MoneyCell8966.NegativeFormat = NegativeFormat.UseRegional;
            MoneyCell8966.NegativeRed = true;
            // Word-wrapping text cell used for long descriptions and for the percentage row.
            TextCellType TextCell8967 = new TextCellType();
            TextCell8967.WordWrap = true;
            // Row height multipliers: row gives double height and row1 gives triple height.
            int row = 2;
            int row1 = 3;
            int pos = 0;

            string strYear;
            // This keeps the last two digits of the form year for the column headers; for example,
            // 2018 becomes "18". It assumes a four-digit year, because Substring(2, 2) throws on
            // anything shorter.
            strYear = _formYear.ToString().Substring(2, 2);

            // The header label for the description column is written on header row 0, the same
            // index as the first data row.
            _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value =
            GridHeaderObj.ToString();
            // Tax type 5 gets period ends at the last day of February, April, July and November.
            // The day count comes from DateTime.DaysInMonth on the parsed two-digit year. All
            // other types use the fixed ends 3/31, 5/31, 8/31 and 12/31.
            if (drMod.TaxType == OptionType.ESTATES_OR_TRUSTS)
            {
                // For a form year of 2018, strYear is "18" and int.Parse gives 18. DaysInMonth
                // then returns 28 for February, 30 for April, 31 for July and 30 for November, so
                // column (a) reads "(a)", a line break, then "1/1/18-2/28/18".
                _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value ="(a)\n1/1/" + strYear + "-2/" + DateTime.DaysInMonth(int.Parse(strYear), 2) + "/" + strYear;
                _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value = "(b)\n1/1/" + strYear + "-4/" + DateTime.DaysInMonth(int.Parse(strYear), 4) + "/" + strYear;
                _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value = "(c)\n1/1/" + strYear + "-7/" + DateTime.DaysInMonth(int.Parse(strYear), 7) + "/" + strYear;
                _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value = "(d)\n1/1/" + strYear + "-11/" + DateTime.DaysInMonth(int.Parse(strYear), 11) + "/" + strYear;
            }
            else
            {
                // Every period starts on 1/1 of the form year, so each header shows a cumulative
                // range. For 2018, column (b) reads "(b)", a line break, then "1/1/18-5/31/18";
                // the embedded "\n" puts the column letter and the range on separate header lines.
                _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value ="(a)" + "\n" + "1/1/" + strYear + "-3/31/" + strYear;
                _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value = "(b)" + "\n" + "1/1/" + strYear + "-5/31/" + strYear;
                _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value = "(c)" + "\n" + "1/1/" + strYear + "-8/31/" + strYear;
                _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value = "(d)" + "\n" + "1/1/" + strYear + "-12/31/" + strYear;
            }


            // Every row first gets the default height, and every amount cell gets a white back
            // color. This gives the part-specific shading below a clean base, so that shading left
            // over from the other part does not remain.
            for (int i = 0; i < _scheduleA.sprdSchA_Sheet1.RowCount; i++)
            {
                // Part 1 doubles rows 3, 11, 17 and 26 and triples row 15, while part 2 resizes
                // only row 2. Without this reset those heights would carry over into the other
                // part's lines.
                _scheduleA.sprdSchA_Sheet1.Rows[i].Height = _gridRowHeight;
                // Only columns from AmountOne on are reset, so the line number and description
                // columns keep their own colors.
                for (int j = (int)ScheduleA_eFF8961XG.AmountOne; j < _scheduleA.sprdSchA_Sheet1.ColumnCount; j++)
                {
                    // The inner loop runs to ColumnCount, so columns past DateFilerFour are
                    // whitened as well, even though the shading loops below stop before
                    // DateFilerFour.
                    _scheduleA.sprdSchA_Sheet1.Cells[i, j].BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
                }
            }
            //set up the grid
            if (_partNo == 1)
            {
                // Line 1 holds the entered adjusted gross income for each period and stays
                // editable.
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "1";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value ="Enter adjusted gross income for each period (see instructions).";
                // LineNum2 repeats the line number in a second column. Each block writes it with
                // the same string as LineNum, so the two columns must be changed together if a
                // line is renumbered.
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "1";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value = _schAInd.TaxIncP1;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value = _schAInd.TaxIncP2;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value = _schAInd.TaxIncP3;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value = _schAInd.TaxIncP4;

                pos = 1;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "2";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value =
                "Annualization amounts (Estates and trusts, see instructions)";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "2";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].CellType = MoneyCell8961;
                // When EstateTrust is TrustType.Other, this column uses one decimal place.
                // Otherwise column (c) uses five decimals and column (d) uses five decimals, while
                // columns (a) and (b) stay whole numbers. The value's precision shown therefore
                // depends on the filer type. The same choice is repeated for line 5 below, so the
                // two rows must be changed together.
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].CellType =
                    _schAInd.EstateTrust == (int)TrustType.Other ? MoneyCell8962 : MoneyCell8961;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].CellType =
                    _schAInd.EstateTrust == (int)TrustType.Other ? MoneyCell8962 : MoneyCell8966;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].CellType =
                    _schAInd.EstateTrust == (int)TrustType.Other ? MoneyCell8961 : MoneyCell8966;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].HorizontalAlignment =
                CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].HorizontalAlignment = 
                CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].HorizontalAlignment =
                CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].HorizontalAlignment =
                CellHorizontalAlignment.Center;
                // Line 2 amounts come from the computed "line2" entry, one value for each of the
                // four period columns.
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value = _schASpreadLines.FindByLineNum("line2").ValueOne;
                // Each column calls FindByLineNum again with the same key, so all four period
                // values come from one entry in period order, with the lookup run once per column.
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value = _schASpreadLines.FindByLineNum("line2").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value = _schASpreadLines.FindByLineNum("line2").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value = _schASpreadLines.FindByLineNum("line2").ValueFour;
                // Shading and locking run from AmountOne up to, but not including, DateFilerFour,
                // so they cover the four period columns. Any column at or after DateFilerFour is
                // left editable.
                // Computed rows are shaded and locked so the user cannot type over a figure taken
                // from _schASpreadLines. Rows that hold entered amounts from _schAInd skip this
                // loop and stay editable.
                for (int columnLoop = (int)ScheduleA_eFF8961XG.AmountOne; columnLoop < (int)ScheduleA_eFF8961XG.DateFilerFour; columnLoop++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].Locked = true;
                }

                pos = 2;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "3";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value = "Annualized taxable income.  Multiply line 1 by line 2.";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "3";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value = _schASpreadLines.FindByLineNum("line3").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value = _schASpreadLines.FindByLineNum("line3").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value = _schASpreadLines.FindByLineNum("line3").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value = _schASpreadLines.FindByLineNum("line3").ValueFour;
                for (int columnLoop = (int)ScheduleA_eFF8961XG.AmountOne; columnLoop < (int)ScheduleA_eFF8961XG.DateFilerFour; columnLoop++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].Locked = true;
                }

                pos = 3;
                // The wrapped description for line 4 needs a taller row; row holds 2, so this row
                // is twice the default height.
                _scheduleA.sprdSchA_Sheet1.Rows[pos].Height = _gridRowHeight * row;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "4";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].CellType = TextCell8967;
                // Forms up to 2007 use the "If you do not itemize" wording, and later years use
                // "All others".
                if (_formYear <= 2007)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value ="Enter your itemized deductions for the period shown in each column.  If you do not itemize, enter -0- and skip to line 7.";
                }
                else
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value = "Enter your itemized deductions for the period shown in each column.  All others enter -0- and skip to line 7.";
                }
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "4";
                // Line 4 deductions are entered values and stay editable.
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value = _schAInd.DedP1;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value = _schAInd.DedP2;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value = _schAInd.DedP3;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value = _schAInd.DedP4;

                pos = 4;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "5";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value ="Annualization amounts (Estates and trusts, see instructions)";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "5";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].CellType = MoneyCell8961;
                // This repeats the line 2 cell type choice; keep both rows the same when changing
                // either one.
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].CellType =
                    _schAInd.EstateTrust == (int)TrustType.Other ? MoneyCell8962 : MoneyCell8961;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].CellType =
                    _schAInd.EstateTrust == (int)TrustType.Other ? MoneyCell8962 : MoneyCell8966;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].CellType =
                    _schAInd.EstateTrust == (int)TrustType.Other ? MoneyCell8961 : MoneyCell8966;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].HorizontalAlignment =
               CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].HorizontalAlignment =
                    CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].HorizontalAlignment =
                CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].HorizontalAlignment =
                CellHorizontalAlignment.Center;
                // Values come from the "line5" entry in period order, with ValueOne in column (a)
                // through ValueFour in column (d).
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value = _schASpreadLines.FindByLineNum("line5").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value = _schASpreadLines.FindByLineNum("line5").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value = _schASpreadLines.FindByLineNum("line5").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value = _schASpreadLines.FindByLineNum("line5").ValueFour;
                for (int columnLoop = (int)ScheduleA_eFF8961XG.AmountOne; columnLoop < (int)ScheduleA_eFF8961XG.DateFilerFour; columnLoop++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].Locked = true;
                }

                pos = 5;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "6";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].CellType = TextCell8967;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value = "Multiply line 4 by line 5.";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "6";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value =
                _schASpreadLines.FindByLineNum("line6").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value =
                _schASpreadLines.FindByLineNum("line6").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value =
                _schASpreadLines.FindByLineNum("line6").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value =
                _schASpreadLines.FindByLineNum("line6").ValueFour;

                pos = 6;
                // The standard-deduction line reference in the description comes from _flexData
                // for this form year, so that the text follows the year's form. The "#,#" format
                // prints an empty string when the value is 0.
                num = _flexData.FindByYearlinecount(_formYear, 7, 1).value;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "7";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].CellType = TextCell8967;
                // The description is built from the year-dependent line number fetched just above.
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value ="Enter the full amount of your standard deduction from Form 1040, line " + num.ToString("#,#");
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "7";
                // Line 7 shows two decimal places in every column, unlike the whole-number amounts
                // in most rows.
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].CellType = MoneyCell8963;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].CellType = MoneyCell8963;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].CellType = MoneyCell8963;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].CellType = MoneyCell8963;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value = _schAInd.StanDedP1;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value =_schAInd.StanDedP2;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value = _schAInd.StanDedP3;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value =_schAInd.StanDedP4;

                pos = 7;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "8";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value = "Enter the larger of line 6 or line 7.";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "8";
                // Line 8 takes the larger of line 6 and the entered standard deduction for each
                // period. For example, itemized 9,000 against standard 12,000 gives 12,000. The
                // row shows only the result, and neither input is written back.
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value =System.Math.Max(_schASpreadLines.FindByLineNum("line6").ValueOne, _schAInd.StanDedP1);
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value =System.Math.Max(_schASpreadLines.FindByLineNum("line6").ValueTwo, _schAInd.StanDedP2);
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value = System.Math.Max(_schASpreadLines.FindByLineNum("line6").ValueThree, _schAInd.StanDedP3);
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value = System.Math.Max(_schASpreadLines.FindByLineNum("line6").ValueFour, _schAInd.StanDedP4);
                for (int columnLoop = (int)ScheduleA_eFF8961XG.AmountOne; columnLoop < (int)ScheduleA_eFF8961XG.DateFilerFour; columnLoop++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].Locked = true;
                }

                pos = 8;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "9";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].CellType = TextCell8967;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value = "Deduction for qualified business income";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "9";
                // Line 9 holds the entered qualified business income deduction for each period.
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value =
                _schAInd.QualBusIncDedP1;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value =
                _schAInd.QualBusIncDedP2;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value =
                _schAInd.QualBusIncDedP3;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value =
                _schAInd.QualBusIncDedP4;

                pos = 9;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "10";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value = "Add lines 8 and 9.";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "10";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value = _schASpreadLines.FindByLineNum("line10").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value = _schASpreadLines.FindByLineNum("line10").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value = _schASpreadLines.FindByLineNum("line10").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value = _schASpreadLines.FindByLineNum("line10").ValueFour;
                for (int columnLoop = (int)ScheduleA_eFF8961XG.AmountOne; columnLoop < (int)ScheduleA_eFF8961XG.DateFilerFour; columnLoop++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].Locked = true;
                }

                pos = 10;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "11";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value = "Subtract line 10 from line 3.";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "11";
                // Line 11 reads line 10 back out of the row just written above (pos - 1), so row 9
                // must be filled before this row. A blank cell counts as 0 through the null
                // fallback. For example, line 3 of 80,000 less line 10 of 24,000 gives 56,000.
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value = _schASpreadLines.FindByLineNum("line3").ValueOne -(double)(_scheduleA.sprdSchA_Sheet1.Cells[pos - 1, (int)ScheduleA_eFF8961XG.AmountOne].Value ?? 0d);
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value =_schASpreadLines.FindByLineNum("line3").ValueTwo -(double)(_scheduleA.sprdSchA_Sheet1.Cells[pos - 1, (int)ScheduleA_eFF8961XG.DateFilerOne].Value ?? 0d);
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value =_schASpreadLines.FindByLineNum("line3").ValueThree -(double)(_scheduleA.sprdSchA_Sheet1.Cells[pos - 1, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value ?? 0d);
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value =_schASpreadLines.FindByLineNum("line3").ValueFour -(double)(_scheduleA.sprdSchA_Sheet1.Cells[pos - 1, (int)ScheduleA_eFF8961XG.DateFilerThree].Value ?? 0d);
                for (int columnLoop = (int)ScheduleA_eFF8961XG.AmountOne; columnLoop < (int)ScheduleA_eFF8961XG.DateFilerFour; columnLoop++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].Locked = true;
                }

                pos = 11;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "12";
                // The line 12 wording wraps onto two lines, so the row gets double height.
                _scheduleA.sprdSchA_Sheet1.Rows[pos].Height = _gridRowHeight * row;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].CellType = TextCell8967;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value =
                "Form 1040, 1040NR, or 1040NR-EZ filers, enter -0- in each column. (Estates and trusts, see instructions.)";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "12";
                // Line 12 holds the entered amounts and is not shaded, so the user can change
                // them.
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value = _schAInd.ExOverP1;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value = _schAInd.ExOverP2;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value = _schAInd.ExOverP3;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value = _schAInd.ExOverP4;

                pos = 12;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "13";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value = "Subtract line 12 from line 11.";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "13";
                // Line 13 takes line 11 from two rows up (pos - 2), skipping the line 12 row, and
                // subtracts the line 12 entries from _schAInd rather than reading them back from
                // row 11. Moving rows 10 or 11 would change which cells this reads. For example,
                // 56,000 less 0 stays 56,000.
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value = ((double)(_scheduleA.sprdSchA_Sheet1.Cells[pos - 2, (int)ScheduleA_eFF8961XG.AmountOne].Value ?? 0d)) - _schAInd.ExOverP1;
                // Each column pairs the same grid column two rows up with the matching ExOver
                // field: column (b) uses ExOverP2, column (c) ExOverP3, and column (d) ExOverP4.
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value = ((double)(_scheduleA.sprdSchA_Sheet1.Cells[pos - 2, (int)ScheduleA_eFF8961XG.DateFilerOne].Value ?? 0d)) - _schAInd.ExOverP2;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value = ((double)(_scheduleA.sprdSchA_Sheet1.Cells[pos - 2, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value ?? 0d)) - _schAInd.ExOverP3;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value = ((double)(_scheduleA.sprdSchA_Sheet1.Cells[pos - 2, (int)ScheduleA_eFF8961XG.DateFilerThree].Value ?? 0d)) - _schAInd.ExOverP4;
                for (int columnLoop = (int)ScheduleA_eFF8961XG.AmountOne; columnLoop < (int)ScheduleA_eFF8961XG.DateFilerFour; columnLoop++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].Locked = true;
                }

                pos = 13;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "14";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value = "Figure your tax on the amount on line 13 (see instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "14";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value =_schASpreadLines.FindByLineNum("line14").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value =_schASpreadLines.FindByLineNum("line14").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value =_schASpreadLines.FindByLineNum("line14").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value =_schASpreadLines.FindByLineNum("line14").ValueFour;
                for (int columnLoop = (int)ScheduleA_eFF8961XG.AmountOne; columnLoop < (int)ScheduleA_eFF8961XG.DateFilerFour; columnLoop++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].Locked = true;
                }

                pos = 14;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "15";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value = "Self-employment tax from line 36 below (complete Part II).";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "15";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value = _schASpreadLines.FindByLineNum("line15").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value = _schASpreadLines.FindByLineNum("line15").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value = _schASpreadLines.FindByLineNum("line15").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value = _schASpreadLines.FindByLineNum("line15").ValueFour;
                for (int columnLoop = (int)ScheduleA_eFF8961XG.AmountOne; columnLoop < (int)ScheduleA_eFF8961XG.DateFilerFour; columnLoop++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].Locked = true;
                }

                pos = 15;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "16";
                // The line 16 description is long, so the row gets triple height (row1 holds 3).
                _scheduleA.sprdSchA_Sheet1.Rows[pos].Height = _gridRowHeight * row1;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].CellType = TextCell8967;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value =
                "Enter other taxes for each payment period including, if applicable, Additional Medicare Tax and/or Net Investment Income Tax (see instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "16";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value = _schAInd.OthTaxP1;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value = _schAInd.OthTaxP2;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value = _schAInd.OthTaxP3;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value = _schAInd.OthTaxP4;

                pos = 16;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "17";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value = "Total tax.  Add lines 14, 15 and 16.";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "17";
                // Line 17 adds lines 14 and 15 from the stored lines to the entered other taxes in
                // each column, rather than reading rows 13 to 15 back from the grid. For example,
                // 8,000 + 1,500 + 200 gives 9,700.
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value = _schASpreadLines.FindByLineNum("line14").ValueOne +_schASpreadLines.FindByLineNum("line15").ValueOne +_schAInd.OthTaxP1;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value = _schASpreadLines.FindByLineNum("line14").ValueTwo +_schASpreadLines.FindByLineNum("line15").ValueTwo +_schAInd.OthTaxP2;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value = _schASpreadLines.FindByLineNum("line14").ValueThree +_schASpreadLines.FindByLineNum("line15").ValueThree +_schAInd.OthTaxP3;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value =_schASpreadLines.FindByLineNum("line14").ValueFour +_schASpreadLines.FindByLineNum("line15").ValueFour +_schAInd.OthTaxP4;
                for (int columnLoop = (int)ScheduleA_eFF8961XG.AmountOne; columnLoop < (int)ScheduleA_eFF8961XG.DateFilerFour; columnLoop++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].Locked = true;
                }
                

                pos = 17;
                // Both credit line numbers quoted in the line 18 text come from _flexData for this
                // form year. They are printed with a plain ToString, so no digit grouping is
                // applied.
                num = _flexData.FindByYearlinecount(_formYear, 18, 1).value;
                num1 = _flexData.FindByYearlinecount(_formYear, 18, 2).value;
                _scheduleA.sprdSchA_Sheet1.Rows[pos].Height = _gridRowHeight * row;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "18";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].CellType = TextCell8967;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value ="For each period, enter the same type of credits as allowed on Form 2210, lines " + num.ToString() + " and " + num1.ToString();
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "18";
                // Line 18 credits are entered per period and stay editable.
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value = _schAInd.CredP1;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value = _schAInd.CredP2;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value = _schAInd.CredP3;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value = _schAInd.CredP4;

                pos = 18;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "19";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value = "Subtract line 18 from line 17.  If zero or less enter, -0-.";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "19";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value =_schASpreadLines.FindByLineNum("line19").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value =_schASpreadLines.FindByLineNum("line19").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value =_schASpreadLines.FindByLineNum("line19").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value =_schASpreadLines.FindByLineNum("line19").ValueFour;
                for (int columnLoop = (int)ScheduleA_eFF8961XG.AmountOne; columnLoop < (int)ScheduleA_eFF8961XG.DateFilerFour; columnLoop++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].Locked = true;
                }

                pos = 19;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "20";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value = "Applicable percentage.";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "20";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].HorizontalAlignment =
                CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].HorizontalAlignment =
                CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].HorizontalAlignment =
                CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].HorizontalAlignment =
                CellHorizontalAlignment.Center;
                // The applicable percentages are shown as text, not numbers, so the cells carry
                // the "%" sign. They are fixed, not computed: 22.5, 45, 67.5 and 90 percent rise
                // by 22.5 points per column.
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].CellType = TextCell8967;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].CellType = TextCell8967;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].CellType = TextCell8967;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].CellType = TextCell8967;
                // Each value is a string with a percent sign, so code that reads these cells back
                // gets text, not a number.
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value = "22.5%";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value = "45%";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value = "67.5%";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value = "90%";
                // Shading and locking keep the fixed percentage text from being edited in the
                // grid.
                for (int columnLoop = (int)ScheduleA_eFF8961XG.AmountOne; columnLoop < (int)ScheduleA_eFF8961XG.DateFilerFour; columnLoop++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].Locked = true;
                }            

                pos = 20;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "21";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value = "Multiply line 19 by line 20.";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "21";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value = _schASpreadLines.FindByLineNum("line21").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value = _schASpreadLines.FindByLineNum("line21").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value = _schASpreadLines.FindByLineNum("line21").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value = _schASpreadLines.FindByLineNum("line21").ValueFour;
                for (int columnLoop = (int)ScheduleA_eFF8961XG.AmountOne; columnLoop < (int)ScheduleA_eFF8961XG.DateFilerFour; columnLoop++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].Locked = true;
                }

                pos = 21;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "22";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value = "Enter the total of the amounts in all previous columns of line 27.";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "22";
                // Column (a) of line 22 is blanked, because there are no previous columns of line
                // 27 to total in the first period.
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value ="";
                // Columns (b) to (d) start from ValueTwo. ValueOne of "line22" is not read, so
                // whatever it holds is not shown.
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value =_schASpreadLines.FindByLineNum("line22").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value =_schASpreadLines.FindByLineNum("line22").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value =_schASpreadLines.FindByLineNum("line22").ValueFour;
                // The blanked column (a) is still shaded and locked, because the loop starts at
                // AmountOne.
                for (int columnLoop = (int)ScheduleA_eFF8961XG.AmountOne; columnLoop < (int)ScheduleA_eFF8961XG.DateFilerFour; columnLoop++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].Locked = true;
                }

                pos = 22;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "23";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value = "Substract line 22 from line 21.  If zero or less, enter -0-.";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "23";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value =_schASpreadLines.FindByLineNum("line23").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value =_schASpreadLines.FindByLineNum("line23").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value =_schASpreadLines.FindByLineNum("line23").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value =_schASpreadLines.FindByLineNum("line23").ValueFour;
                for (int columnLoop = (int)ScheduleA_eFF8961XG.AmountOne; columnLoop < (int)ScheduleA_eFF8961XG.DateFilerFour; columnLoop++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].Locked = true;
                }

                pos = 23;
                // The Form 2210 line number for the 25 percent instruction comes from _flexData
                // for this form year.
                num = _flexData.FindByYearlinecount(_formYear, 24, 1).value;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "24";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value ="Enter 25% of line " + num.ToString() + " on page 1 of Form 2210 in each column.";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "24";
                // Line 24 takes the entered required installment amounts.
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value = _schAInd.ReqInstP1;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value = _schAInd.ReqInstP2;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value = _schAInd.ReqInstP3;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value = _schAInd.ReqInstP4;

                pos = 24;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "25";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].CellType = TextCell8967;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value = "Subtract line 27 of the previous column from line 26 of that column.";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "25";
                // Column (a) of line 25 is blanked for the same reason: there is no previous
                // column to subtract from.
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value = _schASpreadLines.FindByLineNum("line25").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value =_schASpreadLines.FindByLineNum("line25").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value =_schASpreadLines.FindByLineNum("line25").ValueFour;
                for (int columnLoop = (int)ScheduleA_eFF8961XG.AmountOne; columnLoop < (int)ScheduleA_eFF8961XG.DateFilerFour; columnLoop++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].Locked = true;
                }

                pos = 25;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "26";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value = "Add lines 24 and 25.";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "26";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value =_schASpreadLines.FindByLineNum("line26").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value =_schASpreadLines.FindByLineNum("line26").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value =_schASpreadLines.FindByLineNum("line26").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value = _schASpreadLines.FindByLineNum("line26").ValueFour;
                for (int columnLoop = (int)ScheduleA_eFF8961XG.AmountOne; columnLoop < (int)ScheduleA_eFF8961XG.DateFilerFour; columnLoop++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].Locked = true;
                }

                pos = 26;
                _scheduleA.sprdSchA_Sheet1.Rows[pos].Height = _gridRowHeight * row;
                // The Form 2210 line number that line 27 carries to is read per form year.
                num = _flexData.FindByYearlinecount(_formYear, 27, 1).value;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "27";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].CellType = TextCell8967;
                // Years after 2009 add ", Part IV" to the reference. This string already ends in a
                // space, and the text that follows begins with ", line", so both pieces are joined
                // without an extra separator.
                var strYearMid = _formYear > 2009 ? ", Part IV " : "";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value ="Enter the smaller of line 23 or line 26 here and on Form 2210" + strYearMid + ", line " + num.ToString() + ".";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "27";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value = _schASpreadLines.FindByLineNum("line27").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value = _schASpreadLines.FindByLineNum("line27").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value = _schASpreadLines.FindByLineNum("line27").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value = _schASpreadLines.FindByLineNum("line27").ValueFour;
                for (int columnLoop = (int)ScheduleA_eFF8961XG.AmountOne; columnLoop < (int)ScheduleA_eFF8961XG.DateFilerFour; columnLoop++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, columnLoop].Locked = true;
                }
            }

            // Part 2 writes rows 0 to 8 over the same sheet rows that part 1 uses for lines 1 to
            // 9, so _partNo picks which set of lines the grid shows. Any other value of _partNo
            // leaves only the headers, the row heights and the white reset.
            if (_partNo == 2)
            {
                // Part 2 rows reuse sheet rows 0 to 8, and the reset at the top changes only
                // heights and back colors. Cell types, alignment and Locked flags set by one part
                // stay on a row until code for the other part assigns them again.
                pos = 0;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "28";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].CellType = TextCell8967;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value = "Net earnings from self-employment for the period (see instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "28";
                // Line 28 holds the entered net self-employment earnings for each period.
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value = _schAInd.SelfP1;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value = _schAInd.SelfP2;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value = _schAInd.SelfP3;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value = _schAInd.SelfP4;

                pos = 1;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "29";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value = "Prorated social security tax limit.";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "29";
                // Line 29 shows two decimal places in every column.
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].CellType = MoneyCell8963;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].CellType = MoneyCell8963;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].CellType = MoneyCell8963;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].CellType = MoneyCell8963;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value =_schASpreadLines.FindByLineNum("line29").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value =_schASpreadLines.FindByLineNum("line29").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value =_schASpreadLines.FindByLineNum("line29").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value =_schASpreadLines.FindByLineNum("line29").ValueFour;
                // columnLoop holds only the start column for the next loop. Because it is declared
                // in this block, the later part 2 loops name their counter loop; a for variable
                // named columnLoop here would clash with it and not compile.
                int columnLoop = (int)ScheduleA_eFF8961XG.AmountOne;
                // Line 29 is the only part 2 row besides line 32 that also right-aligns its
                // amounts while shading and locking them.
                for (int loop = columnLoop; loop < (int)ScheduleA_eFF8961XG.DateFilerFour; loop++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, loop].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, loop].Locked = true;
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, loop].HorizontalAlignment =
                    CellHorizontalAlignment.Right;
                }

                pos = 2;
                // The line 30 description wraps more under a large font, so the row grows from
                // double height (row, 2) to triple height (row1, 3).
                _scheduleA.sprdSchA_Sheet1.Rows[pos].Height = _gridRowHeight * (!_ind.LargeFont ? row : row1);
                // The percentages are kept as separate strings and joined into the line 30
                // wording, so a rate change only needs these two values.
                string seSocPercent = "6.2%";
                string seMedicPercent = "7.65%";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "30";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].CellType = TextCell8967;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value ="Enter actual wages for the period subject to social security tax or the " + seSocPercent + " portion of the " + seMedicPercent + " railroad retirement (tier 1) tax.";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "30";
                // Line 30 holds the entered wages for each period.
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value = _schAInd.SSWageP1;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value = _schAInd.SSWageP2;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value = _schAInd.SSWageP3;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value = _schAInd.SSWageP4;

                pos = 3;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "31";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value = "Subtract line 30 from line 29.  If zero or less, enter -0-.";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "31";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].CellType = MoneyCell8963;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].CellType = MoneyCell8963;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].CellType = MoneyCell8963;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].CellType = MoneyCell8963;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value = _schASpreadLines.FindByLineNum("line31").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value = _schASpreadLines.FindByLineNum("line31").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value = _schASpreadLines.FindByLineNum("line31").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value =_schASpreadLines.FindByLineNum("line31").ValueFour;
                for (int loop = (int)ScheduleA_eFF8961XG.AmountOne; loop < (int)ScheduleA_eFF8961XG.DateFilerFour; loop++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, loop].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, loop].Locked = true;
                }

                pos = 4;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "32";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value = "Annualization amounts.";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "32";
                // Line 32 uses three decimals in columns (a), (c) and (d), and four decimals in
                // column (b).
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].CellType = MoneyCell8964;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].CellType = MoneyCell8965;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].CellType = MoneyCell8964;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].CellType = MoneyCell8964;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value = _schASpreadLines.FindByLineNum("line32").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value = _schASpreadLines.FindByLineNum("line32").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value = _schASpreadLines.FindByLineNum("line32").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value =
                _schASpreadLines.FindByLineNum("line32").ValueFour;
                // Line 32 also right-aligns its amounts, overriding the default alignment of the
                // number cell type.
                for (int loop = (int)ScheduleA_eFF8961XG.AmountOne; loop < (int)ScheduleA_eFF8961XG.DateFilerFour; loop++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, loop].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, loop].Locked = true;
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, loop].HorizontalAlignment =
                    CellHorizontalAlignment.Right;
                }

                pos = 5;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "33";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value = "Multiply line 32 by the smaller of line 28 or 31.";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "33";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value =_schASpreadLines.FindByLineNum("line33").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value =_schASpreadLines.FindByLineNum("line33").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value =_schASpreadLines.FindByLineNum("line33").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value = _schASpreadLines.FindByLineNum("line33").ValueFour;
                for (int loop = (int)ScheduleA_eFF8961XG.AmountOne; loop < (int)ScheduleA_eFF8961XG.DateFilerFour; loop++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, loop].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, loop].Locked = true;
                }

                pos = 6;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "34";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value = "Annualization amounts.";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "34";
                // Line 34 uses three decimals in columns (a) and (d), and four decimals in columns
                // (b) and (c), which differs from line 32.
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].CellType = MoneyCell8964;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].CellType = MoneyCell8965;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].CellType = MoneyCell8965;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].CellType = MoneyCell8964;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value = _schASpreadLines.FindByLineNum("line34").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value = _schASpreadLines.FindByLineNum("line34").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value = _schASpreadLines.FindByLineNum("line34").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value =_schASpreadLines.FindByLineNum("line34").ValueFour;
                for (int loop = (int)ScheduleA_eFF8961XG.AmountOne; loop < (int)ScheduleA_eFF8961XG.DateFilerFour; loop++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, loop].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, loop].Locked = true;
                }

                pos = 7;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "35";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value = "Multiply line 28 by line 34.";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "35";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value =_schASpreadLines.FindByLineNum("line35").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value =_schASpreadLines.FindByLineNum("line35").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value =_schASpreadLines.FindByLineNum("line35").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value =_schASpreadLines.FindByLineNum("line35").ValueFour;
                for (int loop = (int)ScheduleA_eFF8961XG.AmountOne; loop < (int)ScheduleA_eFF8961XG.DateFilerFour; loop++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, loop].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, loop].Locked = true;
                }

                pos = 8;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum].Value = "36";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineDesc].Value = "Add lines 33 and 35.  Enter here and on line 15 above.";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.LineNum2].Value = "36";
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.AmountOne].Value = _schASpreadLines.FindByLineNum("line36").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerOne].Value =_schASpreadLines.FindByLineNum("line36").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerTwo].Value =_schASpreadLines.FindByLineNum("line36").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[pos, (int)ScheduleA_eFF8961XG.DateFilerThree].Value =_schASpreadLines.FindByLineNum("line36").ValueFour;
                for (int loop = (int)ScheduleA_eFF8961XG.AmountOne; loop < (int)ScheduleA_eFF8961XG.DateFilerFour; loop++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, loop].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[pos, loop].Locked = true;
                }
            }
        }
    }
}
