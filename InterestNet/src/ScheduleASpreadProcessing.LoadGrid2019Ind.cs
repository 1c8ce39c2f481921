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

        /// <summary>
        /// Reads _formYear, drMod.TaxType, _partNo, _schAInd, _schASpreadLines, _flexData and
        /// _ind.LargeFont, and writes only to sprdSchA_Sheet1. Derived rows show whatever the named
        /// records hold at the time of the call. Most rows are copied straight from those records
        /// rather than recomputed. If _partNo is neither 1 nor 2, only the header text, the base
        /// row heights and the white backgrounds are set.
        /// </summary>
        private void LoadGrid2019Ind()
        {
            double dblLineNum27;
            // Six number cell types, one for each count of decimal places from 0 to 5. They are
            // built on every call and each is assigned to several cells in the rows below.
            NumberCellType _dollarDecPlaces0_CellType = new NumberCellType();
            _dollarDecPlaces0_CellType.DecimalPlaces = 0;
            _dollarDecPlaces0_CellType.LeadingZero = LeadingZero.UseRegional;
            // The allowed range narrows as decimals grow. Zero and one decimal allow twelve
            // integer digits, two and three allow eleven, four allows ten, and five allows nine.
            _dollarDecPlaces0_CellType.MaximumValue = 999999999999;
            _dollarDecPlaces0_CellType.MinimumValue = -999999999999;
            // Negative amounts follow the regional format and are drawn in red. The same two
            // settings repeat on every number type below.
            _dollarDecPlaces0_CellType.NegativeFormat = NegativeFormat.UseRegional;
            _dollarDecPlaces0_CellType.NegativeRed = true;
            _dollarDecPlaces0_CellType.ShowSeparator = true;

            NumberCellType _dollarDecPlaces1_CellType = new NumberCellType();
            _dollarDecPlaces1_CellType.DecimalPlaces = 1;
            _dollarDecPlaces1_CellType.LeadingZero = LeadingZero.UseRegional;
            _dollarDecPlaces1_CellType.MaximumValue = 999999999999.9;
            _dollarDecPlaces1_CellType.MinimumValue = -999999999999.9;
            _dollarDecPlaces1_CellType.NegativeFormat = NegativeFormat.UseRegional;
            _dollarDecPlaces1_CellType.NegativeRed = true;
            _dollarDecPlaces1_CellType.ShowSeparator = true;

            NumberCellType _dollarDecPlaces2_CellType = new NumberCellType();
            _dollarDecPlaces2_CellType.DecimalPlaces = 2;
            _dollarDecPlaces2_CellType.LeadingZero = LeadingZero.UseRegional;
            _dollarDecPlaces2_CellType.ShowSeparator = true;
            _dollarDecPlaces2_CellType.MaximumValue = 99999999999.99;
            _dollarDecPlaces2_CellType.MinimumValue = -99999999999.99;
            _dollarDecPlaces2_CellType.NegativeFormat = NegativeFormat.UseRegional;
            _dollarDecPlaces2_CellType.NegativeRed = true;
            _dollarDecPlaces2_CellType.ShowSeparator = true;

            NumberCellType _dollarDecPlaces3_CellType = new NumberCellType();
            _dollarDecPlaces3_CellType.DecimalPlaces = 3;
            _dollarDecPlaces3_CellType.LeadingZero = LeadingZero.UseRegional;
            _dollarDecPlaces3_CellType.MaximumValue = 99999999999.999;
            _dollarDecPlaces3_CellType.MinimumValue = -99999999999.999;
            _dollarDecPlaces3_CellType.NegativeFormat = NegativeFormat.UseRegional;
            _dollarDecPlaces3_CellType.NegativeRed = true;

            NumberCellType _dollarDecPlaces4_CellType = new NumberCellType();
            _dollarDecPlaces4_CellType.DecimalPlaces = 4;
            _dollarDecPlaces4_CellType.LeadingZero = LeadingZero.UseRegional;
            _dollarDecPlaces4_CellType.MaximumValue = 9999999999.9999;
            _dollarDecPlaces4_CellType.MinimumValue = -9999999999.9999;
            _dollarDecPlaces4_CellType.NegativeFormat = NegativeFormat.UseRegional;
            _dollarDecPlaces4_CellType.NegativeRed = true;

            NumberCellType _dollarDecPlaces5_CellType = new NumberCellType();
            _dollarDecPlaces5_CellType.DecimalPlaces = 5;
            _dollarDecPlaces5_CellType.LeadingZero = LeadingZero.UseRegional;
            _dollarDecPlaces5_CellType.MaximumValue = 999999999.99999;
            _dollarDecPlaces5_CellType.MinimumValue = -999999999.99999;
            _dollarDecPlaces5_CellType.NegativeFormat = NegativeFormat.UseRegional;
            _dollarDecPlaces5_CellType.NegativeRed = true;

            TextCellType _textWordWrapCell = new TextCellType();
            _textWordWrapCell.WordWrap = true;

            // Height multipliers for rows whose wording wraps: 2 doubles the base row height and 3
            // triples it. For example, a _gridRowHeight of 20 gives rows of 40 or 60.
            int intGridRowHeightMultiplier = 2;
            int intGridRowHeightMultiplier2 = 3;
            // Index of the sheet row being filled. It is set explicitly before each form line, so
            // every line's row position is fixed rather than counted.
            int intRowNum = 0;

            // Takes characters 2–3 of the four-digit year, so 2019 gives "19". The estate and
            // trust headers below parse this text back to an int for DaysInMonth.
            string strYear = _formYear.ToString().Substring(2, 2);                      // e.g. 08

            // Column-header row 0, column 1 shows the text of GridHeaderObj. Columns 3–6 of the
            // same header row get the period labels next.
            _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[intRowNum, 1].Value = GridHeaderObj.ToString();

            // Period end dates depend on filer type. Estates and trusts use periods ending in
            // February, April, July and November; every other filer uses March, May, August and
            // December.
            if (drMod.TaxType == OptionType.ESTATES_OR_TRUSTS)
            {
                // The month end is computed here. DaysInMonth receives the two-digit year as the
                // year itself, so "19" becomes year 19, which is not a leap year. February then
                // gives 28, and the label reads (a), a line break, then 1/1/19-2/28/19. For 2020
                // the parsed value 20 is a leap year, so February gives 29.
                _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[intRowNum, 3].Value = "(a)\n1/1/" + strYear + "-2/" + System.DateTime.DaysInMonth(int.Parse(strYear), 2) + "/" + strYear;
                // April, July and November have fixed lengths in every year, so these calls always
                // give 30, 31 and 30.
                _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[intRowNum, 4].Value = "(b)\n1/1/" + strYear + "-4/" + System.DateTime.DaysInMonth(int.Parse(strYear), 4) + "/" + strYear;
                _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[intRowNum, 5].Value = "(c)\n1/1/" + strYear + "-7/" + System.DateTime.DaysInMonth(int.Parse(strYear), 7) + "/" + strYear;
                _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[intRowNum, 6].Value = "(d)\n1/1/" + strYear + "-11/" + System.DateTime.DaysInMonth(int.Parse(strYear), 11) + "/" + strYear;
            }
            else
            {
                // Non-estate periods use fixed month-end days, so no lookup is needed. For 2019
                // the first label is (a), a line break, then 1/1/19-3/31/19.
                _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[intRowNum, 3].Value = "(a)\n1/1/" + strYear + "-3/31/" + strYear;
                _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[intRowNum, 4].Value = "(b)\n1/1/" + strYear + "-5/31/" + strYear;
                _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[intRowNum, 5].Value = "(c)\n1/1/" + strYear + "-8/31/" + strYear;
                _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[intRowNum, 6].Value = "(d)\n1/1/" + strYear + "-12/31/" + strYear;
            }

            // Sets every row to the base height and turns columns 3 onward white before any form
            // line is written. The per-line shading and taller heights below then overwrite these
            // defaults. Columns 0–2 keep their colour. Cell types, alignment, Locked flags and
            // values are not reset here, so they keep any earlier setting unless a line below sets
            // them again.
            for (int intTmpRowCt = 0; intTmpRowCt < _scheduleA.sprdSchA_Sheet1.RowCount; intTmpRowCt++)
            {
                _scheduleA.sprdSchA_Sheet1.Rows[intTmpRowCt].Height = _gridRowHeight;

                // Starts at column 3, so the label columns 0–2 are skipped.
                for (int intTmpColCt = 3; intTmpColCt < _scheduleA.sprdSchA_Sheet1.ColumnCount; intTmpColCt++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[intTmpRowCt, intTmpColCt].BackColor = Color.FromArgb(255, 255, 255);
                }
            }

            // --------------------------------------------- Part I -----------------------------------------------------
            if (_partNo == 1)
            {
                // Line 1
                intRowNum = 0;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "1";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Enter adjusted gross income for each period (see instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "1";
                // Period 1 to 4 of the entered figures map to columns 3 to 6. The same order holds
                // for every row below.
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = _schAInd.TaxIncP1;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = _schAInd.TaxIncP2;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = _schAInd.TaxIncP3;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = _schAInd.TaxIncP4;

                // Line 2
                intRowNum = 1;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "2";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Annualization amounts (Estates and trusts, see instructions)";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "2";
                // Column 3 of the annualization row always uses zero decimals, whatever the filer
                // type.
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].CellType = _dollarDecPlaces0_CellType;

                // Columns 4–6 switch format on EstateTrust. When it is 0 they show 1, 1 and 0
                // decimals; any other value gives 0, 5 and 5. Only the display changes: the values
                // come from the stored line2 record either way.
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].CellType = _schAInd.EstateTrust == 0 ? _dollarDecPlaces1_CellType : _dollarDecPlaces0_CellType;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].CellType = _schAInd.EstateTrust == 0 ? _dollarDecPlaces1_CellType : _dollarDecPlaces5_CellType;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].CellType = _schAInd.EstateTrust == 0 ? _dollarDecPlaces0_CellType : _dollarDecPlaces5_CellType;

                // The four factor cells are centred. The Part II annualization rows are
                // right-aligned instead.
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].HorizontalAlignment = CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].HorizontalAlignment = CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].HorizontalAlignment = CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].HorizontalAlignment = CellHorizontalAlignment.Center;

                // Each column reads one of the four period values of the "line2" record.
                // FindByLineNum is called once per column, here and in every row that follows this
                // pattern.
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = _schASpreadLines.FindByLineNum("line2").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = _schASpreadLines.FindByLineNum("line2").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = _schASpreadLines.FindByLineNum("line2").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = _schASpreadLines.FindByLineNum("line2").ValueFour;

                // Columns 3 to 6 (indexes 3 up to but not including 7) are shaded and locked
                // because the row shows derived figures rather than input. The same loop closes
                // every derived row below.
                for (int intIndex = 3; intIndex < 7; intIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].Locked = true;
                }



                // Line 3
                intRowNum = 2;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "3";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Annualized taxable income.  Multiply line 1 by line 2.";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "3";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = _schASpreadLines.FindByLineNum("line3").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = _schASpreadLines.FindByLineNum("line3").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = _schASpreadLines.FindByLineNum("line3").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = _schASpreadLines.FindByLineNum("line3").ValueFour;

                for (int intIndex = 3; intIndex < 7; intIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].Locked = true;
                }

                // Line 4
                intRowNum = 3;
                _scheduleA.sprdSchA_Sheet1.Rows[intRowNum].Height = _gridRowHeight * intGridRowHeightMultiplier;

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "4";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].CellType = _textWordWrapCell;
                // The wording depends on the form year. 2007 and earlier say "If you do not
                // itemize"; later years say "All others".
                if (_formYear <= 2007)
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Enter your itemized deductions for the period shown in each column.  If you do not itemize, enter -0- and skip to line 7.";
                else
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Enter your itemized deductions for the period shown in each column.  All others enter -0- and skip to line 7.";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "4";
                // Itemized deductions are entered per period from DedP1–P4 and left editable.
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = _schAInd.DedP1;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = _schAInd.DedP2;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = _schAInd.DedP3;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = _schAInd.DedP4;


                // Line 5
                intRowNum = 4;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "5";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Annualization amounts (Estates and trusts, see instructions)";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "5";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].CellType = _dollarDecPlaces0_CellType;

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].CellType = _schAInd.EstateTrust == 0 ? _dollarDecPlaces1_CellType : _dollarDecPlaces0_CellType;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].CellType =
                _schAInd.EstateTrust == 0 ? _dollarDecPlaces1_CellType : _dollarDecPlaces5_CellType;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].CellType = _schAInd.EstateTrust == 0 ? _dollarDecPlaces0_CellType : _dollarDecPlaces5_CellType;

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].HorizontalAlignment = CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].HorizontalAlignment = CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].HorizontalAlignment = CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].HorizontalAlignment = CellHorizontalAlignment.Center;

                // Values come from the stored "line5" record, one period per column.
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = _schASpreadLines.FindByLineNum("line5").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = _schASpreadLines.FindByLineNum("line5").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = _schASpreadLines.FindByLineNum("line5").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = _schASpreadLines.FindByLineNum("line5").ValueFour;

                for (int intIndex = 3; intIndex < 7; intIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].Locked = true;
                }



                // Line 6
                intRowNum = 5;

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "6";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].CellType = _textWordWrapCell;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Multiply line 4 by line 5.";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "6";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = _schASpreadLines.FindByLineNum("line6").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = _schASpreadLines.FindByLineNum("line6").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = _schASpreadLines.FindByLineNum("line6").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = _schASpreadLines.FindByLineNum("line6").ValueFour;

                // Line 7
                intRowNum = 6;

                // Looks up the form line number for this year, using the key (year, 7, 1). The
                // number is only placed in the wording and never in an amount.
                dblLineNum27 = _flexData.FindByYearlinecount(_formYear, 7, 1).value;

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "7";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].CellType = _textWordWrapCell;
                // The number is formatted with "#,#", which gives group separators and no decimal
                // places; for example, 12 prints as "12".
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Enter the full amount of your standard deduction from Form 1040, line " + dblLineNum27.ToString("#,#");
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "7";
                // Two decimal places for the four standard deduction cells.
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].CellType = _dollarDecPlaces2_CellType;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].CellType = _dollarDecPlaces2_CellType;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].CellType = _dollarDecPlaces2_CellType;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].CellType = _dollarDecPlaces2_CellType;
                // Standard deduction amounts are entered per period from StanDedP1–P4 and left
                // editable.
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = _schAInd.StanDedP1;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = _schAInd.StanDedP2;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = _schAInd.StanDedP3;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = _schAInd.StanDedP4;

                // Line 8
                intRowNum = 7;

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "8";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Enter the larger of line 6 or line 7.";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "8";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = Math.Max(_schASpreadLines.FindByLineNum("line6").ValueOne, _schAInd.StanDedP1);
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = Math.Max(_schASpreadLines.FindByLineNum("line6").ValueTwo, _schAInd.StanDedP2);
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = Math.Max(_schASpreadLines.FindByLineNum("line6").ValueThree, _schAInd.StanDedP3);
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = Math.Max(_schASpreadLines.FindByLineNum("line6").ValueFour, _schAInd.StanDedP4);

                for (int intIndex = 3; intIndex < 7; intIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].Locked = true;
                }

                intRowNum = 8;

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "9";
                // Triple height because the estates and trusts instruction wraps over several
                // lines.
                _scheduleA.sprdSchA_Sheet1.Rows[intRowNum].Height = _gridRowHeight * intGridRowHeightMultiplier2;

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].CellType = _textWordWrapCell;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value =
                    "Deduction for qualified business income. Estates and trusts: Subtract this amount from the amount on line 3, skip line 10, and enter the result on line 11";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "9";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = _schAInd.QualBusIncDedP1;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = _schAInd.QualBusIncDedP2;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = _schAInd.QualBusIncDedP3;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = _schAInd.QualBusIncDedP4;

                if (_formYear >= 2019 && drMod.TaxType == OptionType.ESTATES_OR_TRUSTS)
                {
                    intRowNum = 9;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "10";
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Add lines 8 and 9.";
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "10";
                    // 0d stores a double zero in each column, so the row still shows numbers even
                    // though it is skipped for this filer type.
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = 0d;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = 0d;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = 0d;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = 0d;

                    for (int intIndex = 3; intIndex < 7; intIndex++)
                    {
                        _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].BackColor = _color2Light;
                        _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].Locked = true;
                    }

                    // Line 11
                    intRowNum = 10;

                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "11";
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Subtract line 10 from line 3.";
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "11";
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value =
                        (double)_schASpreadLines.FindByLineNum("line3").ValueOne - (double)_scheduleA.sprdSchA_Sheet1.Cells[intRowNum - 2, 3].Value;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value =
                        (double)_schASpreadLines.FindByLineNum("line3").ValueTwo - (double)_scheduleA.sprdSchA_Sheet1.Cells[intRowNum - 2, 4].Value;
                        _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value =
                                   (double)_schASpreadLines.FindByLineNum("line3").ValueThree - (double)_scheduleA.sprdSchA_Sheet1.Cells[intRowNum - 2, 5].Value;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value =
                        (double)_schASpreadLines.FindByLineNum("line3").ValueFour - (double)_scheduleA.sprdSchA_Sheet1.Cells[intRowNum - 2, 6].Value;

                    for (int intIndex = 3; intIndex < 7; intIndex++)
                    {
                        _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].BackColor = _color2Light;
                        _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].Locked = true;
                    }


                }
                else
                {
                    // Line 10
                    intRowNum = 9;

                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "10";
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Add lines 8 and 9.";
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "10";
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = _schASpreadLines.FindByLineNum("line10").ValueOne;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = _schASpreadLines.FindByLineNum("line10").ValueTwo;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = _schASpreadLines.FindByLineNum("line10").ValueThree;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = _schASpreadLines.FindByLineNum("line10").ValueFour;

                    for (int intIndex = 3; intIndex < 7; intIndex++)
                    {
                        _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].BackColor = _color2Light;
                        _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].Locked = true;
                    }

                    // Line 11
                    intRowNum = 10;

                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "11";
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Subtract line 10 from line 3.";
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "11";
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = (double)_schASpreadLines.FindByLineNum("line3").ValueOne - (double)_scheduleA.sprdSchA_Sheet1.Cells[intRowNum - 1, 3].Value;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = (double)_schASpreadLines.FindByLineNum("line3").ValueTwo - (double)_scheduleA.sprdSchA_Sheet1.Cells[intRowNum - 1, 4].Value;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = (double)_schASpreadLines.FindByLineNum("line3").ValueThree - (double)_scheduleA.sprdSchA_Sheet1.Cells[intRowNum - 1, 5].Value;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = (double)_schASpreadLines.FindByLineNum("line3").ValueFour - (double)_scheduleA.sprdSchA_Sheet1.Cells[intRowNum - 1, 6].Value;

                    for (int intIndex = 3; intIndex < 7; intIndex++)
                    {
                        _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].BackColor = _color2Light;
                        _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].Locked = true;
                    }

                }



                /// Line 12
                intRowNum = 11;

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "12";
                // Double height for the wrapped filer instruction.
                _scheduleA.sprdSchA_Sheet1.Rows[intRowNum].Height = _gridRowHeight * intGridRowHeightMultiplier;

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].CellType = _textWordWrapCell;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Form 1040, 1040NR, or 1040NR-EZ filers, enter -0- in each column. (Estates and trusts, see instructions.)";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "12";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = _schAInd.ExOverP1;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = _schAInd.ExOverP2;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = _schAInd.ExOverP3;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = _schAInd.ExOverP4;

                // Line 13
                intRowNum = 12;

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "13";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Subtract line 12 from line 11.";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "13";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = (double)_scheduleA.sprdSchA_Sheet1.Cells[intRowNum - 2, 3].Value - (double)_schAInd.ExOverP1;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = (double)_scheduleA.sprdSchA_Sheet1.Cells[intRowNum - 2, 4].Value - (double)_schAInd.ExOverP2;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = (double)_scheduleA.sprdSchA_Sheet1.Cells[intRowNum - 2, 5].Value - (double)_schAInd.ExOverP3;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = (double)_scheduleA.sprdSchA_Sheet1.Cells[intRowNum - 2, 6].Value - (double)_schAInd.ExOverP4;

                for (int intIndex = 3; intIndex < 7; intIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].Locked = true;
                }

                // Line 14
                intRowNum = 13;

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "14";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Figure your tax on the amount on line 13 (see instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "14";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = _schASpreadLines.FindByLineNum("line14").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = _schASpreadLines.FindByLineNum("line14").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = _schASpreadLines.FindByLineNum("line14").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = _schASpreadLines.FindByLineNum("line14").ValueFour;

                for (int intIndex = 3; intIndex < 7; intIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].Locked = true;
                }

                // Line 15
                intRowNum = 14;


                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "15";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Self-employment tax from line 36 below (complete Part II).";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "15";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = _schASpreadLines.FindByLineNum("line15").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = _schASpreadLines.FindByLineNum("line15").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = _schASpreadLines.FindByLineNum("line15").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = _schASpreadLines.FindByLineNum("line15").ValueFour;

                for (int intIndex = 3; intIndex < 7; intIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].Locked = true;
                }



                // Line 16
                intRowNum = 15;

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "16";
                // Triple height for the long wording about other taxes.
                _scheduleA.sprdSchA_Sheet1.Rows[intRowNum].Height = _gridRowHeight * intGridRowHeightMultiplier2;

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].CellType = _textWordWrapCell;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Enter other taxes for each payment period including, if applicable, Additional Medicare Tax and/or Net Investment Income Tax (see instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "16";
                // Other taxes are entered per period from OthTaxP1–P4 and left editable.
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = _schAInd.OthTaxP1;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = _schAInd.OthTaxP2;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = _schAInd.OthTaxP3;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = _schAInd.OthTaxP4;

                // Line 17
                intRowNum = 16;

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "17";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Total tax.  Add lines 14, 15 and 16.";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "17";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = (double)_schASpreadLines.FindByLineNum("line14").ValueOne + _schASpreadLines.FindByLineNum("line15").ValueOne + _schAInd.OthTaxP1;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = (double)_schASpreadLines.FindByLineNum("line14").ValueTwo + _schASpreadLines.FindByLineNum("line15").ValueTwo + _schAInd.OthTaxP2;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = (double)_schASpreadLines.FindByLineNum("line14").ValueThree + _schASpreadLines.FindByLineNum("line15").ValueThree + _schAInd.OthTaxP3;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = (double)_schASpreadLines.FindByLineNum("line14").ValueFour + _schASpreadLines.FindByLineNum("line15").ValueFour + _schAInd.OthTaxP4;

                for (int intIndex = 3; intIndex < 7; intIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].Locked = true;
                }

                // Line 18
                intRowNum = 17;

                // Two form line numbers for the credits wording, looked up with the keys (year,
                // 18, 1) and (year, 18, 2). Both are printed with default formatting.
                var line18Val1 = _flexData.FindByYearlinecount(_formYear, 18, 1).value;
                var line18Val2 = _flexData.FindByYearlinecount(_formYear, 18, 2).value;

                _scheduleA.sprdSchA_Sheet1.Rows[intRowNum].Height = _gridRowHeight * intGridRowHeightMultiplier;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "18";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].CellType = _textWordWrapCell;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "For each period, enter the same type of credits as allowed on Form 2210, lines " + line18Val1.ToString() + " and " + line18Val2.ToString();
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "18";
                // Credits are entered per period from CredP1–P4 and left editable.
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = _schAInd.CredP1;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = _schAInd.CredP2;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = _schAInd.CredP3;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = _schAInd.CredP4;

                // Line 19
                intRowNum = 18;

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "19";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Subtract line 18 from line 17.  If zero or less enter, -0-.";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "19";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = _schASpreadLines.FindByLineNum("line19").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = _schASpreadLines.FindByLineNum("line19").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = _schASpreadLines.FindByLineNum("line19").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = _schASpreadLines.FindByLineNum("line19").ValueFour;

                for (int intIndex = 3; intIndex < 7; intIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].Locked = true;
                }



                // Line 20
                intRowNum = 19;

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "20";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Applicable percentage.";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "20";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].HorizontalAlignment = CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].HorizontalAlignment = CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].HorizontalAlignment = CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].HorizontalAlignment = CellHorizontalAlignment.Center;

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].CellType = _textWordWrapCell;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].CellType = _textWordWrapCell;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].CellType = _textWordWrapCell;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].CellType = _textWordWrapCell;

                // The rates rise by 22.5 points per period, giving one, two, three and four
                // quarters of 90%.
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = "22.5%";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = "45%";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = "67.5%";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = "90%";

                for (int intIndex = 3; intIndex < 7; intIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].Locked = true;
                }


                // Line 21
                intRowNum = 20;

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "21";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Multiply line 19 by line 20.";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "21";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = _schASpreadLines.FindByLineNum("line21").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = _schASpreadLines.FindByLineNum("line21").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = _schASpreadLines.FindByLineNum("line21").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = _schASpreadLines.FindByLineNum("line21").ValueFour;

                for (int intIndex = 3; intIndex < 7; intIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].Locked = true;
                }



                // Line 22
                intRowNum = 21;

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "22";

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Enter the total of the amounts in all previous columns of line 27.";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "22";
                // The first period has no earlier columns to total, so column 3 is set to an empty
                // string. Columns 4–6 show the stored line22 values.
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = _schASpreadLines.FindByLineNum("line22").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = _schASpreadLines.FindByLineNum("line22").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = _schASpreadLines.FindByLineNum("line22").ValueFour;

                for (int intIndex = 3; intIndex < 7; intIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].Locked = true;
                }



                // Line 23
                intRowNum = 22;

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "23";

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Substract line 22 from line 21.  If zero or less, enter -0-.";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "23";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = _schASpreadLines.FindByLineNum("line23").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = _schASpreadLines.FindByLineNum("line23").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = _schASpreadLines.FindByLineNum("line23").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = _schASpreadLines.FindByLineNum("line23").ValueFour;

                for (int intIndex = 3; intIndex < 7; intIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].Locked = true;
                }



                // Line 24
                intRowNum = 23;
                // Looks up the Form 2210 line number for the required-installment wording, using
                // the key (year, 24, 1).
                var line24Val = _flexData.FindByYearlinecount(_formYear, 24, 1).value;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "24";

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Enter 25% of line " + line24Val.ToString() + " on page 1 of Form 2210 in each column.";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "24";
                // Required installments are entered per period from ReqInstP1–P4 and left
                // editable.
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = _schAInd.ReqInstP1;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = _schAInd.ReqInstP2;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = _schAInd.ReqInstP3;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = _schAInd.ReqInstP4;


                // Line 25
                intRowNum = 24;

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "25";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].CellType = _textWordWrapCell;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Subtract line 27 of the previous column from line 26 of that column.";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "25";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = _schASpreadLines.FindByLineNum("line25").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = _schASpreadLines.FindByLineNum("line25").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = _schASpreadLines.FindByLineNum("line25").ValueFour;

                for (int intIndex = 3; intIndex < 7; intIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].Locked = true;
                }

                // Line 26
                intRowNum = 25;

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "26";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Add lines 24 and 25.";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "26";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = _schASpreadLines.FindByLineNum("line26").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = _schASpreadLines.FindByLineNum("line26").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = _schASpreadLines.FindByLineNum("line26").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = _schASpreadLines.FindByLineNum("line26").ValueFour;

                for (int intIndex = 3; intIndex < 7; intIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].Locked = true;
                }



                // Line 27
                intRowNum = 26;
                _scheduleA.sprdSchA_Sheet1.Rows[intRowNum].Height = _gridRowHeight * intGridRowHeightMultiplier;
                dblLineNum27 = _flexData.FindByYearlinecount(_formYear, 27, 1).value;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "27";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].CellType = _textWordWrapCell;
                // Years after 2009 insert ", Part IV " into the wording; 2009 and earlier insert
                // nothing.
                var partIvMsg = _formYear > 2009 ? ", Part IV " : "";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Enter the smaller of line 23 or line 26 here and on Form 2210" + partIvMsg + ", line " + dblLineNum27.ToString() + ".";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "27";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = _schASpreadLines.FindByLineNum("line27").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = _schASpreadLines.FindByLineNum("line27").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = _schASpreadLines.FindByLineNum("line27").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = _schASpreadLines.FindByLineNum("line27").ValueFour;

                for (int intIndex = 3; intIndex < 7; intIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].Locked = true;
                }

            }
            // --------------------------------------------------- End Part I -------------------------------------------

            // --------------------------------------------------- Part II ----------------------------------------------

            else if (_partNo == 2)
            {
                intRowNum = 0;

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "28";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].CellType = _textWordWrapCell;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Net earnings from self-employment for the period (see instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "28";
                // Net earnings from self-employment are entered per period from SelfP1–P4 and left
                // editable.
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = _schAInd.SelfP1;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = _schAInd.SelfP2;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = _schAInd.SelfP3;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = _schAInd.SelfP4;


                // Line 29
                intRowNum = 1;

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "29";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Prorated social security tax limit.";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "29";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].CellType = _dollarDecPlaces2_CellType;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].CellType = _dollarDecPlaces2_CellType;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].CellType = _dollarDecPlaces2_CellType;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].CellType = _dollarDecPlaces2_CellType;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = _schASpreadLines.FindByLineNum("line29").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = _schASpreadLines.FindByLineNum("line29").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = _schASpreadLines.FindByLineNum("line29").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = _schASpreadLines.FindByLineNum("line29").ValueFour;

                // Shaded, locked and right-aligned, unlike the centred annualization rows of Part
                // I.
                for (int intIndex = 3; intIndex < 7; intIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].Locked = true;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].HorizontalAlignment = CellHorizontalAlignment.Right;
                }

                // Line 30
                intRowNum = 2;

                // Row height depends on _ind.LargeFont: triple when it is set, otherwise double,
                // so the long wrapped wording still fits at the larger font.
                _scheduleA.sprdSchA_Sheet1.Rows[intRowNum].Height = _gridRowHeight * (_ind.LargeFont ? intGridRowHeightMultiplier2 : intGridRowHeightMultiplier);

                // These two percentages are literal strings inserted only into the wording. No
                // amount on this row is derived from them.
                string strSSTaxLimitPrcnt = "6.2%";
                string strSSTaxWageLimitPrcnt = "7.65%";

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "30";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].CellType = _textWordWrapCell;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Enter actual wages for the period subject to social security tax or the " + strSSTaxLimitPrcnt + " portion of the " + strSSTaxWageLimitPrcnt + " railroad retirement (tier 1) tax.";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "30";
                // Wages are entered per period from SSWageP1–P4 and left editable.
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = _schAInd.SSWageP1;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = _schAInd.SSWageP2;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = _schAInd.SSWageP3;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = _schAInd.SSWageP4;


                // Line 31
                intRowNum = 3;

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "31";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Subtract line 30 from line 29.  If zero or less, enter -0-.";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "31";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].CellType = _dollarDecPlaces2_CellType;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].CellType = _dollarDecPlaces2_CellType;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].CellType = _dollarDecPlaces2_CellType;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].CellType = _dollarDecPlaces2_CellType;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = _schASpreadLines.FindByLineNum("line31").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = _schASpreadLines.FindByLineNum("line31").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = _schASpreadLines.FindByLineNum("line31").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = _schASpreadLines.FindByLineNum("line31").ValueFour;

                for (int intIndex = 3; intIndex < 7; intIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].Locked = true;
                }

                // Line 32
                intRowNum = 4;

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "32";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Annualization amounts.";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "32";

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].CellType = _dollarDecPlaces3_CellType;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].CellType = _dollarDecPlaces4_CellType;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].CellType = _dollarDecPlaces3_CellType;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].CellType = _dollarDecPlaces3_CellType;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = _schASpreadLines.FindByLineNum("line32").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = _schASpreadLines.FindByLineNum("line32").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = _schASpreadLines.FindByLineNum("line32").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = _schASpreadLines.FindByLineNum("line32").ValueFour;

                for (int intIndex = 3; intIndex < 7; intIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].Locked = true;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].HorizontalAlignment = CellHorizontalAlignment.Right;
                }


                // Line 33
                intRowNum = 5;

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "33";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Multiply line 32 by the smaller of line 28 or 31.";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "33";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = _schASpreadLines.FindByLineNum("line33").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = _schASpreadLines.FindByLineNum("line33").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = _schASpreadLines.FindByLineNum("line33").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = _schASpreadLines.FindByLineNum("line33").ValueFour;

                for (int intIndex = 3; intIndex < 7; intIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].Locked = true;
                }

                // Line 34
                intRowNum = 6;

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "34";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Annualization amounts.";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "34";

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].CellType = _dollarDecPlaces3_CellType;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].CellType = _dollarDecPlaces4_CellType;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].CellType = _dollarDecPlaces4_CellType;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].CellType = _dollarDecPlaces3_CellType;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = _schASpreadLines.FindByLineNum("line34").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = _schASpreadLines.FindByLineNum("line34").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = _schASpreadLines.FindByLineNum("line34").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = _schASpreadLines.FindByLineNum("line34").ValueFour;


                for (int intIndex = 3; intIndex < 7; intIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].Locked = true;
                }

                // Line 35
                intRowNum = 7;

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "35";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Multiply line 28 by line 34.";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "35";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = _schASpreadLines.FindByLineNum("line35").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = _schASpreadLines.FindByLineNum("line35").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = _schASpreadLines.FindByLineNum("line35").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = _schASpreadLines.FindByLineNum("line35").ValueFour;

                for (int intIndex = 3; intIndex < 7; intIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].Locked = true;
                }

                // Line 36
                intRowNum = 8;

                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 0].Value = "36";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 1].Value = "Add lines 33 and 35.  Enter here and on line 15 above.";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 2].Value = "36";
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 3].Value = _schASpreadLines.FindByLineNum("line36").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 4].Value = _schASpreadLines.FindByLineNum("line36").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 5].Value = _schASpreadLines.FindByLineNum("line36").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, 6].Value = _schASpreadLines.FindByLineNum("line36").ValueFour;

                for (int intIndex = 3; intIndex < 7; intIndex++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[intRowNum, intIndex].Locked = true;
                }
            }

        }
    }
}
