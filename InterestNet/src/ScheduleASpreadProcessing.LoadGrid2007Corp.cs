using System;
using System.Drawing;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

namespace InterestNet {
    public sealed partial class ScheduleASpreadProcessing {
        private void LoadGrid2007Corp() {
            // Used for label text in column 1, and in column 0 as well for some Part II rows, on
            // rows made two to four times the base height so that long instructions wrap.
            // StringTrimming.None keeps the wrapped text from being cut short with trimming.
            var wrapTextCell = new TextCellType();
            wrapTextCell.WordWrap   = true;
            wrapTextCell.StringTrim = StringTrimming.None;
            // Plain text type for the caption rows that hold period names such as "First 3 Months"
            // or "1st Installment" in place of numbers.
            var textCell = new TextCellType();

            var fiveDecimalCell = new NumberCellType();
            fiveDecimalCell.DecimalPlaces  = 5;
            fiveDecimalCell.LeadingZero    = LeadingZero.UseRegional;
            fiveDecimalCell.MaximumValue   = 9.999999999999e+07;
            fiveDecimalCell.MinimumValue   = -9.999999999999e+07;
            fiveDecimalCell.NegativeFormat = NegativeFormat.UseRegional;
            fiveDecimalCell.NegativeRed    = true;

            var sixDecimalCell = new NumberCellType();
            sixDecimalCell.DecimalPlaces  = 6;
            sixDecimalCell.LeadingZero    = LeadingZero.UseRegional;
            sixDecimalCell.MaximumValue   = 9.9999999999999e+07;
            sixDecimalCell.MinimumValue   = -9.9999999999999e+07;
            sixDecimalCell.NegativeFormat = NegativeFormat.UseRegional;
            sixDecimalCell.NegativeRed    = true;

            // Type for money amounts: two decimals, a thousands separator, negatives in red, and a
            // range just under 1e12 in magnitude.
            var amountCell = new NumberCellType();
            amountCell.DecimalPlaces  = 2;
            amountCell.LeadingZero    = LeadingZero.UseRegional;
            amountCell.MaximumValue   = 9.9999999999999e+11;
            amountCell.MinimumValue   = -9.9999999999999e+11;
            amountCell.NegativeFormat = NegativeFormat.UseRegional;
            amountCell.NegativeRed    = true;
            amountCell.ShowSeparator  = true;

            var percentCell = new PercentCellType();
            percentCell.PercentSign    = "%";
            percentCell.PositiveFormat = PercentPositiveFormat.PercentAfterWithSpace;

            // Height multipliers applied to _gridRowHeight for rows whose wrapped labels need more
            // than one line. quadRow is used only by Part III row 1, and only when _ind.LargeFont
            // is set.
            int doubleRow = 2;
            int tripleRow = 3;
            int quadRow   = 4;

            // Row indices below are absolute rows of this sheet, and each part starts again at row
            // 0. Columns 3–6 hold the four period values, which the header labels (a) to (d).
            var sheet = _scheduleA.sprdSchA_Sheet1;
            int row   = 0;

            // Header row 0 of the column header: column 1 takes GridHeaderObj's text and columns
            // 3–6 take (a) to (d). Columns 0 and 2 of the header are not written here.
            sheet.ColumnHeader.Cells.Get(row, 1).Value = GridHeaderObj.ToString();
            sheet.ColumnHeader.Cells.Get(row, 3).Value = "(a)";
            sheet.ColumnHeader.Cells.Get(row, 4).Value = "(b)";
            sheet.ColumnHeader.Cells.Get(row, 5).Value = "(c)";
            sheet.ColumnHeader.Cells.Get(row, 6).Value = "(d)";

            // Runs before any part-specific code. Every row drops back to the base height, and
            // every column from 3 to the sheet's last column turns white, so that only rows shaded
            // by LockCorpRow in this pass end up colored. Taller rows are then set per row below
            // and override this base height.
            for (int gridRow = 0; gridRow < sheet.RowCount; gridRow++) {
                sheet.Rows[gridRow].Height = _gridRowHeight;
                for (int col = 3; col < sheet.ColumnCount; col++) {
                    sheet.Cells[gridRow, col].BackColor = Color.FromArgb(255, 255, 255);
                }
            }

            row = 0;
            if (_partNo == 1) {
                SetCorpLabels(sheet, row, "20", "Annualization periods (see instructions).", "20");
                // Row 0 here is cleared and locked directly rather than through LockCorpRow, so
                // unlike the caption rows of Parts II and III it stays white.
                for (int col = 3; col < 7; col++) {
                    sheet.Cells[row, col].Value  = "";
                    sheet.Cells[row, col].Locked = true;
                }
                SetCorpCellTypes(sheet, row, textCell);
                // The captions are built from the Head fields of the "line1" record. For example,
                // a HeadOne of 3 gives "First 3 Months" in column 3.
                var periods = _schASpreadLines.FindByLineNum("line1");
                SetCorpValues(sheet, row,
                    "First " + periods.HeadOne.ToString() + " Months",
                    "First " + periods.HeadTwo.ToString() + " Months",
                    "First " + periods.HeadThree.ToString() + " Months",
                    "First " + periods.HeadFour.ToString() + " Months");
                SetCorpAlignment(sheet, row, CellHorizontalAlignment.Center);

                row = 1;
                sheet.Rows[row].Height          = _gridRowHeight * doubleRow;
                sheet.Cells[row, 1].CellType    = wrapTextCell;
                SetCorpLabels(sheet, row, "21", "Enter taxable income for each annualization period (see instructions)", "21");
                // An input row: values come straight from _schACorp and the row is not passed to
                // LockCorpRow. The same holds for rows 4, 7 and 8.
                SetCorpValues(sheet, row, _schACorp.ATaxIncP1, _schACorp.ATaxIncP2, _schACorp.ATaxIncP3, _schACorp.ATaxIncP4);

                row = 2;
                SetCorpLabels(sheet, row, "22", "Annualization amounts (see instructions)", "22");
                // The five-decimal type is set only on this row. Row 3, which follows, sets no
                // cell type of its own.
                SetCorpCellTypes(sheet, row, fiveDecimalCell);
                SetCorpLineValues(sheet, row, "line3");
                LockCorpRow(sheet, row);

                row = 3;
                SetCorpLabels(sheet, row, "23", "Annualized taxable income.  Multiply line 21 by line 22.", "23");
                SetCorpLineValues(sheet, row, "line4");
                LockCorpRow(sheet, row);

                row = 4;
                sheet.Cells[row, 1].CellType = wrapTextCell;
                // The label number is spaced as a sub-item under 23, while column 2 carries the
                // full line code "23b".
                SetCorpLabels(sheet, row, "   b", "Extraordinary items (see instructions)", "23b");
                SetCorpValues(sheet, row, _schACorp.AExtraP1, _schACorp.AExtraP2, _schACorp.AExtraP3, _schACorp.AExtraP4);

                row = 5;
                sheet.Cells[row, 1].CellType = wrapTextCell;
                SetCorpLabels(sheet, row, "23c", "Add lines 23a and 23b.", "23c");
                SetCorpCellTypes(sheet, row, amountCell);
                SetCorpAlignment(sheet, row, CellHorizontalAlignment.Right);
                SetCorpLineValues(sheet, row, "line23c");
                LockCorpRow(sheet, row);

                row = 6;
                sheet.Rows[row].Height       = _gridRowHeight * tripleRow;
                sheet.Cells[row, 1].CellType = wrapTextCell;
                SetCorpLabels(sheet, row, "24", "Figure the tax on the amount in each column on line 23 using the instructions for Form 1120, Schedule J, line 2 (or the comparable line of the tax return).", "24");
                SetCorpLineValues(sheet, row, "line5");
                LockCorpRow(sheet, row);

                row = 7;
                sheet.Cells[row, 1].CellType = wrapTextCell;
                sheet.Rows[row].Height       = _gridRowHeight * doubleRow;
                SetCorpLabels(sheet, row, "25", "Enter any alternative minimum tax for each payment period (see instructions).", "25");
                SetCorpValues(sheet, row, _schACorp.AAMTP1, _schACorp.AAMTP2, _schACorp.AAMTP3, _schACorp.AAMTP4);

                row = 8;
                sheet.Cells[row, 1].CellType = wrapTextCell;
                sheet.Rows[row].Height       = _gridRowHeight * doubleRow;
                SetCorpLabels(sheet, row, "26", "Enter other taxes for each payment period (see instructions).", "26");
                SetCorpValues(sheet, row, _schACorp.AOthTaxP1, _schACorp.AOthTaxP2, _schACorp.AOthTaxP3, _schACorp.AOthTaxP4);

                row = 9;
                SetCorpLabels(sheet, row, "27", "Total tax.  Add lines 24 through 26.", "27");
                SetCorpCellTypes(sheet, row, amountCell);
                SetCorpLineValues(sheet, row, "line7");
                LockCorpRow(sheet, row);

                row = 10;
                sheet.Rows[row].Height       = _gridRowHeight * doubleRow;
                sheet.Cells[row, 1].CellType = wrapTextCell;
                SetCorpLabels(sheet, row, "28", "For each period, enter the same type of credits as allowed on Form 2220, lines 1 and 2c (see instructions).", "28");
                // Credits are entered by the user but still get the amount type, so the input
                // follows the same two-decimal format as the computed rows.
                SetCorpCellTypes(sheet, row, amountCell);
                SetCorpValues(sheet, row, _schACorp.ACredP1, _schACorp.ACredP2, _schACorp.ACredP3, _schACorp.ACredP4);

                row = 11;
                sheet.Rows[row].Height       = _gridRowHeight * doubleRow;
                sheet.Cells[row, 1].CellType = wrapTextCell;
                SetCorpLabels(sheet, row, "29", "Total tax after credits.  Subtract line 28 from line 27.  If zero or less, enter -0-.", "29");
                SetCorpCellTypes(sheet, row, amountCell);
                SetCorpLineValues(sheet, row, "line9");
                LockCorpRow(sheet, row);

                row = 12;
                SetCorpLabels(sheet, row, "30", "Applicable percentage.", "30");
                SetCorpCellTypes(sheet, row, percentCell);
                SetCorpAlignment(sheet, row, CellHorizontalAlignment.Center);
                // The "line10" record stores whole percentages. Each value is divided by 100 so
                // the percent cell type shows it correctly, e.g. 45 → 0.45 → shown as 45 %.
                var percentages = _schASpreadLines.FindByLineNum("line10");
                SetCorpValues(sheet, row,
                    percentages.ValueOne / 100d,
                    percentages.ValueTwo / 100d,
                    percentages.ValueThree / 100d,
                    percentages.ValueFour / 100d);
                LockCorpRow(sheet, row);

                row = 13;
                SetCorpLabels(sheet, row, "31", "Multiply line 29 by line 30.", "31");
                SetCorpCellTypes(sheet, row, amountCell);
                SetCorpLineValues(sheet, row, "line11");
                LockCorpRow(sheet, row);
                return;
            }

            if (_partNo == 2) {
                row = 0;
                SetCorpLabels(sheet, row, "", "", "");
                SetCorpCellTypes(sheet, row, textCell);
                SetCorpValues(sheet, row, "First 3 Months", "First 5 Months", "First 8 Months", "First 11 Months");
                // Caption rows in Parts II and III go through LockCorpRow, so they are shaded as
                // well as locked. Alignment is applied afterwards and is independent of the lock.
                LockCorpRow(sheet, row);
                SetCorpAlignment(sheet, row, CellHorizontalAlignment.Center);

                row = 1;
                sheet.Rows[row].Height       = _gridRowHeight * doubleRow;
                // Column 0 also wraps on this row because its number label "1    a" is padded with
                // spaces.
                sheet.Cells[row, 0].CellType = wrapTextCell;
                sheet.Cells[row, 1].CellType = wrapTextCell;
                SetCorpLabels(sheet, row, "1    a", "Enter taxable income for the following periods: Tax year beginning in " + (_formYear - 3).ToString(), "1a");
                // In a double-height row, column 2's line code is pushed to the bottom so it lines
                // up with the last line of the wrapped label.
                sheet.Cells[row, 2].VerticalAlignment = CellVerticalAlignment.Bottom;
                SetCorpValues(sheet, row, _schACorp.STaxIncA1, _schACorp.STaxIncA2, _schACorp.STaxIncA3, _schACorp.STaxIncA4);

                row = 2;
                SetCorpLabels(sheet, row, "    b", "Tax year beginning in " + (_formYear - 2).ToString(), "1b");
                SetCorpCellTypes(sheet, row, amountCell);
                SetCorpValues(sheet, row, _schACorp.STaxIncB1, _schACorp.STaxIncB2, _schACorp.STaxIncB3, _schACorp.STaxIncB4);

                row = 3;
                SetCorpLabels(sheet, row, "    c", "Tax year beginning in " + (_formYear - 1).ToString(), "1c");
                SetCorpValues(sheet, row, _schACorp.STaxIncC1, _schACorp.STaxIncC2, _schACorp.STaxIncC3, _schACorp.STaxIncC4);

                row = 4;
                sheet.Rows[row].Height       = _gridRowHeight * doubleRow;
                sheet.Cells[row, 0].CellType = wrapTextCell;
                sheet.Cells[row, 1].CellType = wrapTextCell;
                SetCorpLabels(sheet, row, "2", "Enter taxable income for each period for the tax year beginning in " + _formYear.ToString() + ".", "2");
                sheet.Cells[row, 2].VerticalAlignment = CellVerticalAlignment.Bottom;
                SetCorpValues(sheet, row, _schACorp.STaxIncD1, _schACorp.STaxIncD2, _schACorp.STaxIncD3, _schACorp.STaxIncD4);

                row = 5;
                SetCorpLabels(sheet, row, "", "", "");
                SetCorpCellTypes(sheet, row, textCell);
                SetCorpValues(sheet, row, "First 4 Months", "First 6 Months", "First 9 Months", "Entire Year");
                LockCorpRow(sheet, row);
                SetCorpAlignment(sheet, row, CellHorizontalAlignment.Center);

                row = 6;
                sheet.Rows[row].Height       = _gridRowHeight * doubleRow;
                sheet.Cells[row, 0].CellType = wrapTextCell;
                sheet.Cells[row, 1].CellType = wrapTextCell;
                SetCorpLabels(sheet, row, "3    a", "Enter taxable income for the following periods: Tax year beginning in " + (_formYear - 3).ToString(), "3a");
                sheet.Cells[row, 2].VerticalAlignment = CellVerticalAlignment.Bottom;
                SetCorpValues(sheet, row, _schACorp.STaxIncE1, _schACorp.STaxIncE2, _schACorp.STaxIncE3, _schACorp.STaxIncE4);

                row = 7;
                SetCorpLabels(sheet, row, "    b", "Tax year beginning in " + (_formYear - 2).ToString(), "3b");
                SetCorpValues(sheet, row, _schACorp.STaxIncF1, _schACorp.STaxIncF2, _schACorp.STaxIncF3, _schACorp.STaxIncF4);

                row = 8;
                SetCorpLabels(sheet, row, "    c", "Tax year beginning in " + (_formYear - 1).ToString(), "3c");
                SetCorpValues(sheet, row, _schACorp.STaxIncG1, _schACorp.STaxIncG2, _schACorp.STaxIncG3, _schACorp.STaxIncG4);

                row = 9;
                sheet.Rows[row].Height       = _gridRowHeight * doubleRow;
                sheet.Cells[row, 1].CellType = wrapTextCell;
                SetCorpLabels(sheet, row, "4", "Divide the amount in each column on line 1a by the amount in column (d) on line 3a.", "4");
                sheet.Cells[row, 2].VerticalAlignment = CellVerticalAlignment.Bottom;
                // The ratio rows 9–13 all use six decimals and are filled from "line17" through
                // "line21".
                SetCorpCellTypes(sheet, row, sixDecimalCell);
                SetCorpLineValues(sheet, row, "line17");
                LockCorpRow(sheet, row);

                row = 10;
                sheet.Rows[row].Height       = _gridRowHeight * doubleRow;
                sheet.Cells[row, 1].CellType = wrapTextCell;
                SetCorpLabels(sheet, row, "5", "Divide the amount in each column on line 1b by the amount in column (d) on line 3b.", "5");
                sheet.Cells[row, 2].VerticalAlignment = CellVerticalAlignment.Bottom;
                SetCorpCellTypes(sheet, row, sixDecimalCell);
                SetCorpLineValues(sheet, row, "line18");
                LockCorpRow(sheet, row);

                row = 11;
                sheet.Rows[row].Height       = _gridRowHeight * doubleRow;
                sheet.Cells[row, 1].CellType = wrapTextCell;
                SetCorpLabels(sheet, row, "6", "Divide the amount in each column on line 1c by the amount in column (d) on line 3c.", "6");
                sheet.Cells[row, 2].VerticalAlignment = CellVerticalAlignment.Bottom;
                SetCorpCellTypes(sheet, row, sixDecimalCell);
                SetCorpLineValues(sheet, row, "line19");
                LockCorpRow(sheet, row);

                row = 12;
                SetCorpLabels(sheet, row, "7", "Add lines 4 through 6.", "7");
                SetCorpCellTypes(sheet, row, sixDecimalCell);
                SetCorpAlignment(sheet, row, CellHorizontalAlignment.Right);
                SetCorpLineValues(sheet, row, "line20");
                LockCorpRow(sheet, row);

                row = 13;
                SetCorpLabels(sheet, row, "8", "Divide line 7 by 3.0.", "8");
                SetCorpCellTypes(sheet, row, sixDecimalCell);
                SetCorpLineValues(sheet, row, "line21");
                LockCorpRow(sheet, row);

                row = 14;
                SetCorpLabels(sheet, row, "9a", "Divide line 2 by line 8.", "9a");
                SetCorpLineValues(sheet, row, "line22");
                LockCorpRow(sheet, row);

                row = 15;
                SetCorpLabels(sheet, row, "    b", "Extraordinary items (see instructions).", "9b");
                SetCorpValues(sheet, row, _schACorp.SExtraP1, _schACorp.SExtraP2, _schACorp.SExtraP3, _schACorp.SExtraP4);

                row = 16;
                sheet.Cells[row, 1].CellType = wrapTextCell;
                SetCorpLabels(sheet, row, "   c", "Add lines 9a and 9b.", "9c");
                SetCorpLineValues(sheet, row, "line9c");
                LockCorpRow(sheet, row);

                row = 17;
                sheet.Rows[row].Height       = _gridRowHeight * tripleRow;
                sheet.Cells[row, 1].CellType = wrapTextCell;
                SetCorpLabels(sheet, row, "10", "Figure the tax on the amount in on line 9c using the instructions for Form 1120, Schedule J, line 2 (or the comparable line of the return).", "10");
                sheet.Cells[row, 2].VerticalAlignment = CellVerticalAlignment.Bottom;
                SetCorpLineValues(sheet, row, "line23");
                LockCorpRow(sheet, row);

                row = 18;
                sheet.Rows[row].Height       = _gridRowHeight * doubleRow;
                sheet.Cells[row, 1].CellType = wrapTextCell;
                SetCorpLabels(sheet, row, "11a", "Divide the amount in columns (a) through (c) on line 3a by the amount in column (d) on line 3a.", "11a");
                sheet.Cells[row, 2].VerticalAlignment = CellVerticalAlignment.Bottom;
                SetCorpCellTypes(sheet, row, sixDecimalCell);
                SetCorpFirstThreeLineValues(sheet, row, "line24");
                LockCorpRow(sheet, row);

                row = 19;
                sheet.Rows[row].Height       = _gridRowHeight * doubleRow;
                sheet.Cells[row, 1].CellType = wrapTextCell;
                SetCorpLabels(sheet, row, "    b", "Divide the amount in columns (a) through (c) on line 3b by the amount in column (d) on line 3b.", "11b");
                sheet.Cells[row, 2].VerticalAlignment = CellVerticalAlignment.Bottom;
                SetCorpCellTypes(sheet, row, sixDecimalCell);
                SetCorpFirstThreeLineValues(sheet, row, "line25");
                LockCorpRow(sheet, row);

                row = 20;
                sheet.Rows[row].Height       = _gridRowHeight * doubleRow;
                sheet.Cells[row, 1].CellType = wrapTextCell;
                SetCorpLabels(sheet, row, "    c", "Divide the amount in columns (a) through (c) on line 3c by the amount in column (d) on line 3c.", "11c");
                sheet.Cells[row, 2].VerticalAlignment = CellVerticalAlignment.Bottom;
                SetCorpCellTypes(sheet, row, sixDecimalCell);
                SetCorpFirstThreeLineValues(sheet, row, "line26");
                LockCorpRow(sheet, row);

                row = 21;
                SetCorpLabels(sheet, row, "12", "Add lines 11a through 11c.", "12");
                SetCorpCellTypes(sheet, row, sixDecimalCell);
                SetCorpFirstThreeLineValues(sheet, row, "line27");
                LockCorpRow(sheet, row);

                row = 22;
                SetCorpLabels(sheet, row, "13", "Divide line 12 by 3.", "13");
                SetCorpCellTypes(sheet, row, sixDecimalCell);
                SetCorpFirstThreeLineValues(sheet, row, "line28");
                LockCorpRow(sheet, row);

                row = 23;
                sheet.Rows[row].Height       = _gridRowHeight * tripleRow;
                sheet.Cells[row, 1].CellType = wrapTextCell;
                SetCorpLabels(sheet, row, "14", "Multiply the amount in columns (a) through (c) of line 10 by columns (a) through (c) of line 13.  In column (d), enter the amount from line 10, column (d).", "14");
                sheet.Cells[row, 2].VerticalAlignment = CellVerticalAlignment.Bottom;
                SetCorpLineValues(sheet, row, "line29");
                LockCorpRow(sheet, row);

                row = 24;
                sheet.Cells[row, 1].CellType = wrapTextCell;
                sheet.Rows[row].Height       = _gridRowHeight * doubleRow;
                SetCorpLabels(sheet, row, "15", "Enter any alternative minimum tax for each payment period (see instructions).", "15");
                SetCorpValues(sheet, row, _schACorp.SAMTP1, _schACorp.SAMTP2, _schACorp.SAMTP3, _schACorp.SAMTP4);

                row = 25;
                sheet.Cells[row, 1].CellType = wrapTextCell;
                sheet.Rows[row].Height       = _gridRowHeight * doubleRow;
                SetCorpLabels(sheet, row, "16", "Enter other taxes for each payment period (see instructions).", "16");
                sheet.Cells[row, 2].VerticalAlignment = CellVerticalAlignment.Bottom;
                SetCorpValues(sheet, row, _schACorp.SOthTaxP1, _schACorp.SOthTaxP2, _schACorp.SOthTaxP3, _schACorp.SOthTaxP4);

                row = 26;
                SetCorpLabels(sheet, row, "17", "Add lines 14 and 16.", "17");
                SetCorpLineValues(sheet, row, "line31");
                LockCorpRow(sheet, row);

                row = 27;
                sheet.Cells[row, 1].CellType = wrapTextCell;
                sheet.Rows[row].Height       = _gridRowHeight * doubleRow;
                SetCorpLabels(sheet, row, "18", "For each period, enter the same type of credits as allowed on Form 2220, lines 1 and 2c (see instructions).", "18");
                sheet.Cells[row, 2].VerticalAlignment = CellVerticalAlignment.Bottom;
                SetCorpValues(sheet, row, _schACorp.SCredP1, _schACorp.SCredP2, _schACorp.SCredP3, _schACorp.SCredP4);

                row = 28;
                sheet.Rows[row].Height       = _gridRowHeight * doubleRow;
                sheet.Cells[row, 1].CellType = wrapTextCell;
                SetCorpLabels(sheet, row, "19", "Total tax after credits.  Subtract line 18 from line 17.  If zero or less, enter -0-.", "19");
                sheet.Cells[row, 2].VerticalAlignment = CellVerticalAlignment.Bottom;
                SetCorpLineValues(sheet, row, "line33");
                LockCorpRow(sheet, row);
                return;
            }

            // Part III fills rows 0–7. It is the last block, so it needs no return.
            if (_partNo == 3) {
                row = 0;
                SetCorpLabels(sheet, row, "", "", "");
                SetCorpCellTypes(sheet, row, textCell);
                SetCorpValues(sheet, row, "1st Installment", "2nd Installment", "3rd Installment", "4th Installment");
                LockCorpRow(sheet, row);
                SetCorpAlignment(sheet, row, CellHorizontalAlignment.Center);

                row = 1;
                sheet.Rows[row].Height       = _gridRowHeight * (_ind.LargeFont ? quadRow : tripleRow);
                sheet.Cells[row, 1].CellType = wrapTextCell;
                SetCorpLabels(sheet, row, "32", "If only Part I or Part II is completed, enter the amount in each column from line 19 or line 31.  If both parts are completed, enter the smaller of the amounts  in each column from line 19 or lne 31.", "32");
                SetCorpLineValues(sheet, row, "line36");
                LockCorpRow(sheet, row);

                row = 2;
                sheet.Rows[row].Height       = _gridRowHeight * doubleRow;
                sheet.Cells[row, 1].CellType = wrapTextCell;
                SetCorpLabels(sheet, row, "33", "Add the amounts in all the preceding columns of line 38 (see instructions).", "33");
                sheet.Cells[row, 3].Value = "";
                SetCorpCellTypes(sheet, row, amountCell, 4);
                SetCorpLastThreeLineValues(sheet, row, "line12");
                LockCorpRow(sheet, row);

                row = 3;
                sheet.Rows[row].Height       = _gridRowHeight * doubleRow;
                sheet.Cells[row, 1].CellType = wrapTextCell;
                SetCorpLabels(sheet, row, "34", "Adjusted seasonal or annualized income installments.  Subtract line 33 from line 32.  If zero or less, enter -0-", "34");
                // Each column's value depends on _exceptionCode. Code 5 takes the smaller of the
                // "line13" and "line35" values per column, code 1 takes "line13", and any other
                // code takes "line35". For example, with code 5, ValueOne 400 from line13 and 350
                // from line35 gives 350 in column 3.
                var line13Values = _schASpreadLines.FindByLineNum("line13");
                var line35Values = _schASpreadLines.FindByLineNum("line35");
                SetCorpValues(sheet, row,
                    _exceptionCode == 5 ? Math.Min(line13Values.ValueOne, line35Values.ValueOne) : _exceptionCode == 1 ? line13Values.ValueOne : line35Values.ValueOne,
                    _exceptionCode == 5 ? Math.Min(line13Values.ValueTwo, line35Values.ValueTwo) : _exceptionCode == 1 ? line13Values.ValueTwo : line35Values.ValueTwo,
                    _exceptionCode == 5 ? Math.Min(line13Values.ValueThree, line35Values.ValueThree) : _exceptionCode == 1 ? line13Values.ValueThree : line35Values.ValueThree,
                    _exceptionCode == 5 ? Math.Min(line13Values.ValueFour, line35Values.ValueFour) : _exceptionCode == 1 ? line13Values.ValueFour : line35Values.ValueFour);
                LockCorpRow(sheet, row);

                row = 4;
                sheet.Rows[row].Height       = _gridRowHeight * tripleRow;
                sheet.Cells[row, 1].CellType = wrapTextCell;
                SetCorpLabels(sheet, row, "35", "Enter 25% of line 5 on page 1 of Form 2220 in each column.  (Note: \"Large Corporations,\" see the instructions for line 10 for the amounts to enter.", "35");
                SetCorpValues(sheet, row, _schACorp.SReqInstP1, _schACorp.SReqInstP2, _schACorp.SReqInstP3, _schACorp.SReqInstP4);

                row = 5;
                sheet.Rows[row].Height       = _gridRowHeight * doubleRow;
                sheet.Cells[row, 1].CellType = wrapTextCell;
                SetCorpLabels(sheet, row, "36", "Subtract line 38 of the preceding column from line 37 of the preceding column. ", "36");
                sheet.Cells[row, 3].Value = "";
                SetCorpCellTypes(sheet, row, amountCell, 4);
                SetCorpAlignment(sheet, row, CellHorizontalAlignment.Right, 4);
                SetCorpLastThreeLineValues(sheet, row, "line38");
                LockCorpRow(sheet, row);

                row = 6;
                SetCorpLabels(sheet, row, "37", "Add lines 35 and 36.", "37");
                SetCorpLineValues(sheet, row, "line39");
                LockCorpRow(sheet, row);

                row = 7;
                sheet.Rows[row].Height       = _gridRowHeight * doubleRow;
                sheet.Cells[row, 1].CellType = wrapTextCell;
                SetCorpLabels(sheet, row, "38", "Required installments.  Enter the smaller of line 34 or line 37 here and on page 1 of Form 2220, line 10.", "38");
                SetCorpLineValues(sheet, row, "line40");
                LockCorpRow(sheet, row);
            }
        }

        /// <summary>
        /// Writes the form's printed line number, the instruction text and the line code into
        /// columns 0, 1 and 2. Passing "" for all three clears a caption row's labels.
        /// </summary>
        private static void SetCorpLabels(SheetView sheet, int row, string number, string text, string line) {
            sheet.Cells[row, 0].Value = number;
            sheet.Cells[row, 1].Value = text;
            sheet.Cells[row, 2].Value = line;
        }

        /// <summary>
        /// Applies one cell type to columns firstCol through 6; the bound 7 is exclusive. With the
        /// default of 3 all four period columns are covered, and passing 4 skips the first one.
        /// </summary>
        private static void SetCorpCellTypes(SheetView sheet, int row, ICellType cellType, int firstCol = 3) {
            for (int col = firstCol; col < 7; col++) {
                sheet.Cells[row, col].CellType = cellType;
            }
        }

        /// <summary>
        /// Same column range rule as SetCorpCellTypes, applied to horizontal alignment.
        /// </summary>
        private static void SetCorpAlignment(SheetView sheet, int row, CellHorizontalAlignment alignment, int firstCol = 3) {
            for (int col = firstCol; col < 7; col++) {
                sheet.Cells[row, col].HorizontalAlignment = alignment;
            }
        }

        /// <summary>
        /// Writes four values into columns 3–6 in order. The parameters are object, so callers pass
        /// numbers, strings or "" alike.
        /// </summary>
        private static void SetCorpValues(SheetView sheet, int row, object one, object two, object three, object four) {
            sheet.Cells[row, 3].Value = one;
            sheet.Cells[row, 4].Value = two;
            sheet.Cells[row, 5].Value = three;
            sheet.Cells[row, 6].Value = four;
        }

        /// <summary>
        /// Looks up the record for lineNum in _schASpreadLines and copies its four values across
        /// the period columns. This is the path for every computed row.
        /// </summary>
        private void SetCorpLineValues(SheetView sheet, int row, string lineNum) {
            var line = _schASpreadLines.FindByLineNum(lineNum);
            SetCorpValues(sheet, row, line.ValueOne, line.ValueTwo, line.ValueThree, line.ValueFour);
        }

        /// <summary>
        /// Uses the same lookup but writes "" into column 6, so any earlier contents of column (d)
        /// are cleared as well.
        /// </summary>
        private void SetCorpFirstThreeLineValues(SheetView sheet, int row, string lineNum) {
            var line = _schASpreadLines.FindByLineNum(lineNum);
            SetCorpValues(sheet, row, line.ValueOne, line.ValueTwo, line.ValueThree, "");
        }

        /// <summary>
        /// Writes only columns 4–6 from the record's second to fourth values. Column 3 is left as
        /// it was, which is why callers blank it first.
        /// </summary>
        private void SetCorpLastThreeLineValues(SheetView sheet, int row, string lineNum) {
            var line = _schASpreadLines.FindByLineNum(lineNum);
            sheet.Cells[row, 4].Value = line.ValueTwo;
            sheet.Cells[row, 5].Value = line.ValueThree;
            sheet.Cells[row, 6].Value = line.ValueFour;
        }

        /// <summary>
        /// Shades columns 3–6 with _color2Light and locks them. Label columns 0–2 are not touched.
        /// The shading survives until the reset loop in LoadGrid2007Corp turns those columns white
        /// again.
        /// </summary>
        private void LockCorpRow(SheetView sheet, int row) {
            for (int col = 3; col < 7; col++) {
                sheet.Cells[row, col].BackColor = _color2Light;
                sheet.Cells[row, col].Locked    = true;
            }
        }
    }
}
