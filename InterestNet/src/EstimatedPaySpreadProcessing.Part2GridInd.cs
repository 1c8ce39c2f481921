/*
 * Fills the Part 2 grid of the individual estimated-payment form, picking one of four layouts by
 * _formYear: 2003 and later, 2002, 1998 through 2001, and 1997 and earlier. Every integer year
 * falls into exactly one of them. Each layout writes labels, form line numbers and amounts into
 * sheet columns 0 through 6. Figures come from _penEstIndCalc and from fuel and withholding
 * transactions linked to _modNo. Intermediate results are written to a cell and read back through
 * GetCellDouble, so later lines build on what the grid holds. The required annual payment ends in
 * _totalDue, and a last pass locks the shaded amount cells once every layout has set its colors.
 */
using System;
using System.Data;
using System.Drawing;
using TypedDataSets;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

namespace InterestNet
{
    /// <summary>
    /// This class holds methods related to entering and calculating 
    /// Estimated Pay Individual data
    /// </summary>
    public sealed partial class EstimatedPaySpreadProcessing
    {
        /// <summary>
        /// Rebuilds the Part 2 sheet in place. It takes no arguments and returns nothing; the form
        /// year, module number, calculation object and data tables all come from fields. It writes
        /// cell contents and types, _totalDue and (except in the oldest layout) valueForSchedA. In
        /// the 2003+ layout it can also reset the fuel override on _penEstIndCalc. It writes every
        /// row a layout uses, so calling it again after inputs change refreshes that layout. Cells
        /// a layout never touches keep whatever they held before.
        /// </summary>
        public void LoadPart2GridInd()
        {
            // Zero-based sheet row. It is set to an explicit constant before each block rather
            // than incremented, so a block always lands on its fixed row. The farmer relabelling
            // further down depends on that: it addresses the same rows by number.
            int nextrow = 0;
            // Running values carried from one block to the next. The names follow the 2003+ form
            // numbering. In the older layouts line4 is reassigned to successive subtotals, line6
            // holds the percentage line and line9 holds the required annual payment.
            double line4 = 0, line6 = 0, line9 = 0;

            // Cleared first. Each of the four year layouts then assigns it the required annual
            // payment.
            _totalDue = 0;

            // One NumberCellType instance is shared by every cell it is assigned to: two decimals,
            // regional leading zero and negative format, negatives in red, thousands separators,
            // range 0 to 999,999,999,999.99. A property changed on it after assignment affects all
            // of those cells at once.
            NumberCellType numbercell = new NumberCellType();
            numbercell.DecimalPlaces = 2;
            numbercell.LeadingZero = LeadingZero.UseRegional;
            numbercell.MaximumValue = 999999999999.99;
            numbercell.MinimumValue = 0;
            numbercell.NegativeFormat = NegativeFormat.UseRegional;
            numbercell.NegativeRed = true;
            numbercell.ShowSeparator = true;

            // Sets every row to the base height before any layout runs. This must come first: rows
            // that later get triple or quadruple height would otherwise be flattened by this loop.
            // It also clears taller heights left by an earlier load of a different year's layout.
            foreach (Row row in _estPayForm.sprPart2_Sheet1.Rows)
            {
                _estPayForm.sprPart2_Sheet1.Rows[row.Index].Height = (float)gridrowheight;
            }
            //=============================
            //For Individuals
            //1. Net Tax entered manually

            if (_formYear >= 2003)
            {
                nextrow = 0;
                // Column conventions used by every block: 0 holds the form line label with a
                // trailing space, 1 the description, 2 and 3 an inner line label and amount, 4 and
                // 5 the outer line label and amount, 6 a spare cell or a "..." button. Unused
                // cells get the light shade and a blank value, which also overwrites anything left
                // from an earlier load.
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "1 ";
                // The year is concatenated into the text, so a 2005 form reads "Enter your 2005
                // tax after credits."
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Enter your " + _formYear + @" tax after credits.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = "";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "1";
                // CurrentTax is written raw, with no NumberCellType assigned in this block. Its
                // display depends on whatever cell type column 5 already carries.
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = _penEstIndCalc.CurrentTax;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @" ";
                //2. Other Tax
                nextrow = 1;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "2 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Other taxes, including self-employment tax.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = "";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "2";
                // Other tax uses the shared numeric cell type, so entry is limited to two decimals
                // between 0 and the configured maximum.
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].CellType = numbercell;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = _penEstIndCalc.OtherTax;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @" ";
                //3. Refundable Credits
                nextrow = 2;
                // Row 2 gets triple height so the long refundable-credits description can wrap
                // inside a word-wrapping text cell instead of being cut off.
                _estPayForm.sprPart2_Sheet1.Rows[nextrow].Height = (float)(gridrowheight * tripplespace);
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "3 ";
                TextCellType textcell = new TextCellType();
                textcell.WordWrap = true;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].CellType = textcell;
                // Only the description text changes with the year: before 2007, 2007 through 2012,
                // 2013 and 2014, and 2015 onward. The amount for this line is computed the same
                // way in every case.
                if (_formYear < 2007)
                {
                    _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Refundable credits " + @"(earned income, child tax, fuel tax and health coverage tax credits).";
                }
                else if (_formYear < 2013)
                {
                    _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Refundable credits " + @"(earned income, child, fuel, health coverage, and prior year min. tax credits).";
                }
                else if (_formYear < 2015)
                {
                    _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Refundable credits " + @"(earned income, child, fuel, premium, and prior year minimum tax credits).";
                }
                else
                {
                    _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Refundable credits " + @"(earned income, child, fuel, premium, prior year minimum tax, health coverage credits).";
                }
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "3";
                //3a
                double dblEstTotal = 0;
                // The manual override is used only when OverrideFuel is 1 and no fuel rows are
                // linked to this module. For example, OverFuelAMT of -500 gives dblEstTotal 500.
                // The filter string is built by concatenating _modNo into a DataTable.Select
                // expression.
                if (_penEstIndCalc.OverrideFuel == 1 && _IC.DMIPenEstPayInd.PenEstIndFuel.Select("ModNo=" + _modNo).Length == 0)
                {
                    dblEstTotal = _penEstIndCalc.OverFuelAMT * -1;
                }
                else
                {
                    // In every other case the override is cleared on the calculation object
                    // itself. Loading the grid therefore resets a manual fuel override whenever
                    // linked fuel rows exist or the flag is not 1, and any later reader of
                    // OverrideFuel or OverFuelAMT sees 0.
                    _penEstIndCalc.OverrideFuel = 0;
                    _penEstIndCalc.OverFuelAMT = 0;
                    // Adds the negated TxnAMT of each transaction linked through a fuel row for
                    // this module. Every linked TxnNo is expected to exist in TxnFiltered under
                    // the same ModNo, because the amount is read straight off the lookup result.
                    foreach (DataRow r in _IC.DMIPenEstPayInd.PenEstIndFuel.Select("ModNo=" + _modNo))
                    {
                        dsPenEstPayInd.PenEstIndFuelRow tpidr = (dsPenEstPayInd.PenEstIndFuelRow)r;
                        dblEstTotal += TxnFiltered.FindByModNoTxnNo(_modNo, tpidr.TxnNo).TxnAMT * -1;
                    }
                }
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = PositiveOrZero(dblEstTotal);
                // A "..." button in column 6 is unlocked so it stays clickable after the final
                // pass locks the shaded cells around it.
                ButtonCellType bt = new ButtonCellType();
                bt.Text = "...";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].CellType = bt;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Font = new System.Drawing.Font("MS Cornic", 9, System.Drawing.FontStyle.Bold);
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Locked = false;

                //4. Current year tax
                nextrow = 3;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "4 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Current year tax. Combine lines 1, 2 and 3.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "4";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Locked = true;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                // Multiplying by -1 undoes the negation used for display, so the sum is CurrentTax
                // + OtherTax + OverFuelAMT (or the raw TxnAMT total). Example: 10,000 + 2,000 +
                // (-500) = 11,500.
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = _penEstIndCalc.CurrentTax + _penEstIndCalc.OtherTax + (dblEstTotal * -1);
                // Read back from the cell, so the later lines use the value the grid actually
                // holds rather than a separately recomputed figure.
                line4 = GetCellDouble(_estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value);
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @"";
                //5. Multiply line 4 by %
                nextrow = 4;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "5 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Multiply line 4 by " + (Math.Round((_curryrpercent * 100), 1)).ToString("#,#") + @"% (" + _curryrpercent.ToString("#,#.00") + @")";
                // This line's amount sits in the inner column 3, so its line label goes in column
                // 2 and columns 4 and 5 are shaded.
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @"5 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                // Example: 11,500 × 0.9 = 10,350. The cell is locked, and the result is read back
                // into line6 for the required-payment comparison.
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = line4 * _curryrpercent;
                line6 = GetCellDouble(_estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value);
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Locked = true;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = @" ";
                // Column 5 on this row is shaded and given a plain text cell type with a
                // 20-character limit. The final pass then locks it.
                TextCellType tc5 = new TextCellType();
                tc5.MaxLength = 20;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].CellType = tc5;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @"";

                //6: Withholding Taxes
                nextrow = 5;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "6 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Withholding taxes.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                TextCellType tc4 = new TextCellType();
                tc4.MaxLength = 20;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].CellType = tc4;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "6";

                // Withholding total, kept without negation in this layout; the sign is flipped
                // where it is displayed and compared.
                double dblEstTotal2 = 0;
                // Without linked withholding rows for this module, the five override fields
                // OverWithAMT1 to OverWithAMT4 and OverWithAMT6 are summed. Unlike fuel, there is
                // no flag to test and nothing is reset. With linked rows, the raw TxnAMT of each
                // linked transaction is summed instead.
                if (_IC.DMIPenEstPayInd.PenEstIndWith.Select("ModNo= " + _modNo).Length == 0)
                {
                    dblEstTotal2 = _penEstIndCalc.OverWithAMT1 + _penEstIndCalc.OverWithAMT2 + _penEstIndCalc.OverWithAMT3 + _penEstIndCalc.OverWithAMT4 + _penEstIndCalc.OverWithAMT6;
                }
                else
                {
                    foreach (DataRow r in _IC.DMIPenEstPayInd.PenEstIndWith.Select("ModNo= " + _modNo))
                    {
                        dsPenEstPayInd.PenEstIndWithRow tpidr = (dsPenEstPayInd.PenEstIndWithRow)r;
                        dblEstTotal2 += TxnFiltered.FindByModNoTxnNo(_modNo, tpidr.TxnNo).TxnAMT;
                    }
                }
                // Displayed as the negated total passed through PositiveOrZero. If the override
                // fields sum to -6,000, the cell shows 6,000.
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = PositiveOrZero(dblEstTotal2 * -1);
                ButtonCellType btprocess = new ButtonCellType();
                btprocess.Text = "...";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].CellType = btprocess;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Font = new System.Drawing.Font("Arial", 9, System.Drawing.FontStyle.Bold);
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Locked = false;

                //7: Subtract line 6 from 4 (<1000 no penalty)
                nextrow = 6;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "7 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Subtract line 6 from 4 (<1000 no penalty).";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                TextCellType tc7 = new TextCellType();
                tc7.MaxLength = 20;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].CellType = tc7;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "7";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Locked = true;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = (line4 - PositiveOrZero(dblEstTotal2 * -1));
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @"";
                //8: Annual Payment based on prior year's tax
                nextrow = 7;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "8 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Annual payment based on prior year's tax.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "8";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = _penEstIndCalc.PriorTax;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @"";
                //9. Required annual payment, smaller of 5 or 8
                nextrow = 8;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "9 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Required annual payment, smaller of 5 or 8.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                TextCellType tc8 = new TextCellType();
                tc8.MaxLength = 20;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].CellType = tc8;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "9";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Locked = true;
                if (_noPriorRet == 1)
                {
                    _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = line6;
                }
                else
                {
                    _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = System.Math.Min(line6, _penEstIndCalc.PriorTax);
                }
                // Read back from the cell. The same figure goes to _totalDue and valueForSchedA,
                // which are the values this method leaves for the rest of the class.
                line9 = GetCellDouble(_estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value);
                _totalDue = line9;
                valueForSchedA = line9;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @"";
                //10. Is line 9 more than line 6?
                nextrow = 9;
                myRenderer crenderer = new myRenderer();
                crenderer.AddLeft = 3;
                crenderer.AddTop = 1;
                // Compares against the raw negated withholding total, not the PositiveOrZero
                // display. Example: 9,000 > 6,000 gives a checked mark; withholding of 10,000
                // leaves it unchecked.
                crenderer.CheckOn = (line9 > (dblEstTotal2 * -1));
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Renderer = crenderer;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].HorizontalAlignment = CellHorizontalAlignment.Center;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].VerticalAlignment = CellVerticalAlignment.Center;
                // Only the question text is written here. The answer is shown through the
                // renderer's check state, and the remaining cells of the row are blanked and
                // shaded.
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Next: Is line 9 more than line 6? ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                TextCellType tc9 = new TextCellType();
                tc9.MaxLength = 20;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].CellType = tc9;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = @" ";
                TextCellType tc10 = new TextCellType();
                tc10.MaxLength = 20;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].CellType = tc10;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @"";
                //Farmers
                if (_penEstIndCalc.Farmer == 1)
                {
                    if (DataUtil.Between(_formYear, 2003, 2006))
                    {
                        nextrow = 0;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "2 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "2";
                        nextrow = 1;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "3 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "3";
                        nextrow = 2;
                        // The refundable-credit row is renumbered to 9, but its description keeps
                        // the text chosen earlier for the year.
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "9 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "9";
                        //10. Current year tax
                        nextrow = 3;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "10 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "10";
                        // Descriptions are rewritten only where they cite line numbers. Rows such
                        // as withholding keep their earlier text.
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Current year tax. Combine lines 2, 3 and 9.";
                        //11. Multiply line 10 by %
                        nextrow = 4;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "11 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @"11 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Multiply line 10 by " + (Math.Round((_curryrpercent * 100), 1)).ToString("#,#") + @"% (" + _curryrpercent.ToString("#,#.00") + @")";
                        //12. Withholding Taxes
                        nextrow = 5;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "12 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "12";
                        //13. Subtract line 12 from 10
                        nextrow = 6;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "13 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "13";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Subtract line 12 from 10 (<1000 no penalty).";
                        //14. Annual payment based on prior year tax
                        nextrow = 7;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "14 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "14";
                        //15. Required annual payment
                        nextrow = 8;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "15 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "15";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Required annual payment, smaller of 11or14.";
                        nextrow = 9;
                        // The question row keeps its renderer and check state; only the text
                        // changes to the farmer numbering.
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Next: Is line 15 more than line 12? ";
                    }
                    else if (_formYear == 2007)
                    {
                        // For 2007 the farmer numbering runs one higher from the refundable-credit
                        // row on, so that row becomes 10 and the required payment becomes 16.
                        nextrow = 0;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "2 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "2";
                        nextrow = 1;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "3 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "3";
                        nextrow = 2;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "10 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "10";
                        //11. Current year tax
                        nextrow = 3;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "11 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "11";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Current year tax. Combine lines 2, 3 and 10.";
                        //12. Multiply line 11 by %
                        nextrow = 4;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "12 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @"12 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Multiply line 11 by " + (Math.Round((_curryrpercent * 100), 1)).ToString("#,#") + @"% (" + _curryrpercent.ToString("#,#.00") + @")";
                        //13. Withholding Taxes
                        nextrow = 5;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "13 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "13";
                        //14. Subtract line 13 from 11
                        nextrow = 6;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "14 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "14";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Subtract line 13 from 11 (<1000 no penalty).";
                        //15. Annual payment based on prior year tax
                        nextrow = 7;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "15 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "15";
                        //16. Required annual payment
                        nextrow = 8;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "16 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "16";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Required annual payment, smaller of 12or15.";
                        nextrow = 9;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Next: Is line 16 more than line 13? ";
                    }
                    else if (_formYear == 2008)
                    {
                        // For 2008 the refundable-credit row becomes 12, and the rest follow
                        // through 18 for the required payment.
                        nextrow = 0;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "2 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "2";
                        nextrow = 1;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "3 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "3";
                        nextrow = 2;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "12 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "12";
                        //13. Current year tax
                        nextrow = 3;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "13 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "13";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Current year tax. Combine lines 2, 3 and 12.";
                        //14. Multiply line 13 by %
                        nextrow = 4;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "14 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @"14 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Multiply line 13 by " + (Math.Round((_curryrpercent * 100), 1)).ToString("#,#") + @"% (" + _curryrpercent.ToString("#,#.00") + @")";
                        //15. Withholding Taxes
                        nextrow = 5;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "15 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "15";
                        //16. Subtract line 15 from 13
                        nextrow = 6;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "16 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "16";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Subtract line 15 from 13 (<1000 no penalty).";
                        //17. Annual payment based on prior year tax
                        nextrow = 7;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "17 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "17";
                        //18. Required annual payment
                        nextrow = 8;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "18 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "18";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Required annual payment, smaller of 14or17.";
                        nextrow = 9;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Next: Is line 18 more than line 15? ";
                    } //fy2008
                    else if (_formYear >= 2009)
                    {
                        // From 2009 on, rows 0 and 1 keep labels 1 and 2. The refundable-credit
                        // row becomes 5 and the rest shift by two, ending at 11 for the required
                        // payment.
                        nextrow = 0;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "1 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "1";
                        nextrow = 1;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "2 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "2";
                        nextrow = 2;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "5 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "5";
                        //6. Current year tax
                        nextrow = 3;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "6 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "6";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Current year tax. Combine lines 1, 2 and 5.";
                        //7. Multiply line 6 by %
                        nextrow = 4;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "7 ";
                        // On this row the amount sits in the inner column, so column 2 is the
                        // label that must change here rather than column 4.
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @"7 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Multiply line 6 by " + (Math.Round((_curryrpercent * 100), 1)).ToString("#,#") + @"% (" + _curryrpercent.ToString("#,#.00") + @")";
                        //8. Withholding Taxes
                        nextrow = 5;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "8 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "8";
                        //9. Subtract line 8 from 6
                        nextrow = 6;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "9 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "9";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Subtract line 8 from 6 (<1000 no penalty).";
                        //10. Annual payment based on prior year's tax.
                        nextrow = 7;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "10 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "10";
                        //11. Required annual payment
                        nextrow = 8;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "11 ";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "11";
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Required annual payment, smaller of 7 or 10.";
                        nextrow = 9;
                        _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Next: Is line 11 more than line 8? ";
                    }
                }
            } //fy2003

            //===============================================================================
            if (_formYear == 2002)
            {
                nextrow = 0;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "2 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Enter your " + _formYear + @" tax after credits.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                // Column 3 gets a text cell type and shading but no value on this row. It keeps
                // any value already present until the final pass locks it.
                TextCellType tc = new TextCellType();
                tc.MaxLength = 20;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].CellType = tc;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "2 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = _penEstIndCalc.CurrentTax;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @" ";
                //2
                nextrow = 1;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "3 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Other taxes (see page 2 of the instructions).";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                TextCellType tc3 = new TextCellType();
                tc.MaxLength = 20;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].CellType = tc3;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = "";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "3";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = _penEstIndCalc.OtherTax;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @" ";
                //3
                nextrow = 2;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "4 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Add lines 2 and 3.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "4";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Locked = true;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = _penEstIndCalc.CurrentTax + _penEstIndCalc.OtherTax;
                line4 = GetCellDouble(_estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value);
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @" ";
                //4
                nextrow = 3;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "5 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Earned income credit.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @"5 ";
                // Credits are negated for display in the inner column. An EICredit of -1,000 shows
                // as 1,000; a positive stored credit would show as negative.
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = _penEstIndCalc.EICredit * -1;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = @"";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @"";
                //5
                nextrow = 4;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "6 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Additional child tax credit.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @"6 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = _penEstIndCalc.CTCredit * -1;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @"";
                //6
                nextrow = 5;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "7 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Credit for Federal tax paid on fuels.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @"7 ";
                double dblEstTotal = 0;
                // For 2002 the fuel override wins whenever OverFuelAMT differs from 0 under
                // DataUtil.CompareDoubles with 2 as its precision argument, even if fuel rows are
                // linked. The OverrideFuel flag is not read and nothing is reset.
                if (!DataUtil.CompareDoubles(_penEstIndCalc.OverFuelAMT, 0, 2))
                {
                    dblEstTotal = _penEstIndCalc.OverFuelAMT * -1;
                }
                else
                {
                    // Otherwise the total is the negated TxnAMT of each linked fuel transaction,
                    // the same as in the other layouts.
                    foreach (DataRow r in _IC.DMIPenEstPayInd.PenEstIndFuel.Select("ModNo= " + _modNo))
                    {
                        dsPenEstPayInd.PenEstIndFuelRow tpidr = (dsPenEstPayInd.PenEstIndFuelRow)r;
                        dblEstTotal += TxnFiltered.FindByModNoTxnNo(_modNo, tpidr.TxnNo).TxnAMT * -1;
                    }
                }
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = PositiveOrZero(dblEstTotal);
                ButtonCellType bt = new ButtonCellType();
                bt.Text = @"...";
                // The fuel button sits in column 4 here because this line's amount uses inner
                // column 3.
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].CellType = bt;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Font = new System.Drawing.Font("Arial", 9, System.Drawing.FontStyle.Bold);
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Locked = false;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = @"";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @"";
                //7
                nextrow = 6;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "8 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Health insurance credit for eligable recipients.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @"8 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = _penEstIndCalc.HealthCredit * -1;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = @" ";
                TextCellType tc7 = new TextCellType();
                tc7.MaxLength = 20;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].CellType = tc7;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @"";
                //8
                nextrow = 7;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "9 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Add lines 5 through 8.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                TextCellType tc9 = new TextCellType();
                tc9.MaxLength = 20;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].CellType = tc9;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "9 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Locked = true;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = (_penEstIndCalc.EICredit + _penEstIndCalc.CTCredit - PositiveOrZero(dblEstTotal) + _penEstIndCalc.HealthCredit) * -1;
                double check9 = GetCellDouble(_estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value);
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @"";
                //9 Current year tax. Subtract line 9 from line 4.
                nextrow = 8;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "10 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Current year tax. Subtract line 9 from line 4.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                TextCellType tc10 = new TextCellType();
                tc10.MaxLength = 20;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].CellType = tc10;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "10";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Locked = true;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = line4 - check9;
                line4 = GetCellDouble(_estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value);
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @"";
                //11
                nextrow = 9;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "11 ";
                // This label uses the default ToString for the rounded percent and "#.00" for the
                // fraction. For 0.9 that gives "90% (.90)"; the default ToString follows the
                // current culture.
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Multiply line 10 by " + (Math.Round((_curryrpercent * 100), 1)).ToString() + @"% (" + _curryrpercent.ToString("#.00") + @")";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @"11";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Locked = true;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = line4 * _curryrpercent;
                line6 = GetCellDouble(_estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value);
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @"";
                //9: Withholding Taxes
                nextrow = 10;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "12 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Withholding taxes.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "12 ";
                double dblEstTotal2 = 0;
                // Here the negation is applied inside the total for both the override fields and
                // the transactions. A -6,000 override sum becomes 6,000 before PositiveOrZero.
                if (_IC.DMIPenEstPayInd.PenEstIndWith.Select("ModNo= " + _modNo).Length == 0)
                {
                    dblEstTotal2 = (_penEstIndCalc.OverWithAMT1 + _penEstIndCalc.OverWithAMT2 + _penEstIndCalc.OverWithAMT3 + _penEstIndCalc.OverWithAMT4 + _penEstIndCalc.OverWithAMT6) * -1;
                }
                else
                {
                    foreach (DataRow r in _IC.DMIPenEstPayInd.PenEstIndWith.Select("ModNo= " + _modNo))
                    {
                        dsPenEstPayInd.PenEstIndWithRow tpidr = (dsPenEstPayInd.PenEstIndWithRow)r;
                        dblEstTotal2 += TxnFiltered.FindByModNoTxnNo(_modNo, tpidr.TxnNo).TxnAMT * -1;
                    }
                }
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = PositiveOrZero(dblEstTotal2);
                ButtonCellType btprocess = new ButtonCellType();
                btprocess.Text = "...";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].CellType = btprocess;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Font = new System.Drawing.Font("Arial", 9, System.Drawing.FontStyle.Bold);
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Locked = false;
                //10
                nextrow = 11;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "13 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Subtract line 12 from 10 (<1000 no penalty).";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                TextCellType tc13 = new TextCellType();
                tc13.MaxLength = 20;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].CellType = tc13;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "13";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Locked = true;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = line4 - PositiveOrZero(dblEstTotal2);
                line4 = GetCellDouble(_estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value);
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @"";
                //8-12
                nextrow = 12;
                // Triple height gives room for the wrapped prior-year description. The year 2001
                // is written literally because this layout is reached only for 2002.
                _estPayForm.sprPart2_Sheet1.Rows[nextrow].Height = (float)(gridrowheight * tripplespace);
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "14 ";
                TextCellType lc = new TextCellType();
                lc.WordWrap = true;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].CellType = lc;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Enter the tax shown on your 2001 tax return (adjusted for filing status and adjusted gross income, see pg. 2 of instructions).";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "14";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = _penEstIndCalc.PriorTax;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @" ";
                //11
                nextrow = 13;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "15";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Req. annual payment, smaller of 11 or 14.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                TextCellType tc15 = new TextCellType();
                tc15.MaxLength = 20;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].CellType = tc15;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "15";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Locked = true;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                // Same rule as the 2003+ layout: the percentage line alone when _noPriorRet is 1,
                // otherwise the smaller of it and PriorTax.
                if (_noPriorRet == 1) //noretprior
                {
                    _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = line6;
                }
                else
                {
                    _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = System.Math.Min(line6, _penEstIndCalc.PriorTax);
                }
                line9 = GetCellDouble(_estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value);
                _totalDue = line9;
                // Both outputs receive the required payment, matching the 2003+ layout.
                valueForSchedA = line9;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @"";
            }
            else if (_formYear <= 2001 && _formYear >= 1998)
            {
                //Years 1998-2001
                nextrow = 0;
                // The 1998–2001 layout uses sheet rows 0 through 12. It is the 2002 layout without
                // the health-credit row, so every later form line moves up by one.
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "2 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Enter your " + _formYear + @" tax after credits.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                TextCellType tc = new TextCellType();
                tc.MaxLength = 20;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].CellType = tc;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "2";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = _penEstIndCalc.CurrentTax;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @" ";
                //2
                nextrow = 1;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "3 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Other taxes (see page 2 of the instructions).";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = "";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "3";
                // Other tax gets the shared numeric cell type here, as in the 2003+ layout; the
                // 2002 layout does not assign it.
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].CellType = numbercell;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = _penEstIndCalc.OtherTax;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @" ";
                //3
                nextrow = 2;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "4 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Add lines 2 and 3.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "4";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = _penEstIndCalc.CurrentTax + _penEstIndCalc.OtherTax;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                line4 = GetCellDouble(_estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value);
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @" ";
                //4
                nextrow = 3;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "5 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Earned income credit.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @"5 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = _penEstIndCalc.EICredit * -1;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @"";
                //5
                nextrow = 4;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "6 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Additional child tax credit.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @"6 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = _penEstIndCalc.CTCredit * -1;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = @" ";
                TextCellType tc5 = new TextCellType();
                tc5.MaxLength = 20;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].CellType = tc5;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @"";
                //6
                nextrow = 5;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "7 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Credit for Federal tax paid on fuels.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @"7 ";
                double dblEstTotal = 0;
                // Fuel override rule for this layout: the override is used only when no fuel rows
                // are linked to this module. OverrideFuel is not read and nothing is reset.
                if (_IC.DMIPenEstPayInd.PenEstIndFuel.Select("ModNo= " + _modNo).Length == 0)
                {
                    dblEstTotal = _penEstIndCalc.OverFuelAMT * -1;
                }
                else
                {
                    foreach (DataRow r in _IC.DMIPenEstPayInd.PenEstIndFuel.Select("ModNo= " + _modNo))
                    {
                        dsPenEstPayInd.PenEstIndFuelRow tpidr = (dsPenEstPayInd.PenEstIndFuelRow)r;
                        dblEstTotal += TxnFiltered.FindByModNoTxnNo(_modNo, tpidr.TxnNo).TxnAMT * -1;
                    }
                }
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = PositiveOrZero(dblEstTotal);
                ButtonCellType bt = new ButtonCellType();
                bt.Text = @"...";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].CellType = bt;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Font = new System.Drawing.Font("Arial", 9, System.Drawing.FontStyle.Bold);
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Locked = false;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = @"";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @"";
                //7
                nextrow = 6;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "8 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Add lines 5,6 and 7.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "8 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Locked = true;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = (_penEstIndCalc.EICredit + _penEstIndCalc.CTCredit - PositiveOrZero(dblEstTotal) + _penEstIndCalc.HealthCredit) * -1;
                double check9 = GetCellDouble(_estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value);
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @"";
                //8
                nextrow = 7;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "9 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Current year tax. Subtract line 8 from line 4.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                TextCellType tc9 = new TextCellType();
                tc9.MaxLength = 20;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].CellType = tc9;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "9";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = line4 - check9;
                line4 = GetCellDouble(_estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value);
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @"";
                //10
                nextrow = 8;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "10 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Multiply line 9 by " + (Math.Round((_curryrpercent * 100), 1)).ToString() + @"% (" + _curryrpercent.ToString("#.00") + @")";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @"10";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Locked = true;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = line4 * _curryrpercent;
                line6 = GetCellDouble(_estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value);
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = @" ";
                TextCellType tc10 = new TextCellType();
                tc10.MaxLength = 20;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].CellType = tc10;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @" ";
                //11: Withholding Taxes
                nextrow = 9;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "11 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Withholding taxes.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                TextCellType tc11 = new TextCellType();
                tc11.MaxLength = 20;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].CellType = tc11;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "11 ";
                double dblEstTotal2 = 0;
                // Withholding with the negation applied inside the total, the same as the 2002
                // layout.
                if (_IC.DMIPenEstPayInd.PenEstIndWith.Select("ModNo= " + _modNo).Length == 0)
                {
                    dblEstTotal2 = (_penEstIndCalc.OverWithAMT1 + _penEstIndCalc.OverWithAMT2 + _penEstIndCalc.OverWithAMT3 + _penEstIndCalc.OverWithAMT4 + _penEstIndCalc.OverWithAMT6) * -1;
                }
                else
                {
                    foreach (DataRow r in _IC.DMIPenEstPayInd.PenEstIndWith.Select("ModNo= " + _modNo))
                    {
                        dsPenEstPayInd.PenEstIndWithRow tpidr = (dsPenEstPayInd.PenEstIndWithRow)r;
                        dblEstTotal2 += TxnFiltered.FindByModNoTxnNo(_modNo, tpidr.TxnNo).TxnAMT * -1;
                    }
                }
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = PositiveOrZero(dblEstTotal2);
                ButtonCellType btprocess = new ButtonCellType();
                btprocess.Text = "...";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].CellType = btprocess;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Font = new System.Drawing.Font("Arial", 9, System.Drawing.FontStyle.Bold);
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Locked = false;
                //12
                nextrow = 10;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "12 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Subtract line 11 from 9 (<1000 no penalty).";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                TextCellType tc12 = new TextCellType();
                tc12.MaxLength = 20;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].CellType = tc12;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "12";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Locked = true;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = line4 - PositiveOrZero(dblEstTotal2);
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @"";
                //8-12
                nextrow = 11;
                // Quadruple height for the wrapped prior-year description, which is longer here
                // because the year is computed.
                _estPayForm.sprPart2_Sheet1.Rows[nextrow].Height = (float)(gridrowheight * fourspace);
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "13 ";
                TextCellType lc = new TextCellType();
                lc.WordWrap = true;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].CellType = lc;
                // The prior year is _formYear - 1, so a 2000 form asks for the 1999 return.
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Enter the tax shown on your " + (_formYear - 1) + @" tax return (adjusted for filing status and adjusted gross income, see pg. 2 of instructions).";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                TextCellType tc13 = new TextCellType();
                tc13.MaxLength = 20;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].CellType = tc13;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "13";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = _penEstIndCalc.PriorTax;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @"";
                //14
                nextrow = 12;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "14";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Req. annual payment, smaller of 10 or 13.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                TextCellType tc14 = new TextCellType();
                tc14.MaxLength = 20;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].CellType = tc14;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "14 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Locked = true;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                // The required payment follows the same _noPriorRet rule as the other layouts.
                if (_noPriorRet == 1)
                {
                    _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = line6;
                }
                else
                {
                    _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = System.Math.Min(line6, _penEstIndCalc.PriorTax);
                }
                line9 = GetCellDouble(_estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value);
                _totalDue = line9;
                valueForSchedA = line9;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @"";
            }
            else if (_formYear <= 1997)
            {
                //Years 1997 and earlier
                nextrow = 0;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "2 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Enter your " + _formYear + @" tax after credits.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                TextCellType tc = new TextCellType();
                tc.MaxLength = 20;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].CellType = tc;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "2";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = _penEstIndCalc.CurrentTax;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @" ";
                //2
                nextrow = 1;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "3 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Other taxes (see page 2 of the instructions).";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                // A new text cell type is created for column 3 of this row with no length limit
                // set on it.
                TextCellType tc2 = new TextCellType();
                tc.MaxLength = 20;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].CellType = tc2;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = "";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "3";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].CellType = numbercell;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = _penEstIndCalc.OtherTax;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @" ";
                //3
                nextrow = 2;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "4 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Add lines 2 and 3.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "4";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = _penEstIndCalc.CurrentTax + _penEstIndCalc.OtherTax;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @" ";
                line4 = GetCellDouble(_estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value);
                //4
                nextrow = 3;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "5 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Earned income credit.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @"5 ";
                // The earned income credit cell uses the shared numeric cell type, whose minimum
                // is 0.
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].CellType = numbercell;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = _penEstIndCalc.EICredit * -1;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @"";
                //5
                nextrow = 4;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "6 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Credit for Federal tax paid on fuels.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @"6 ";
                double dblEstTotal = 0;
                // Same fuel rule as 1998–2001: the override is used only when no fuel rows are
                // linked, with no flag check and no reset.
                if (_IC.DMIPenEstPayInd.PenEstIndFuel.Select("ModNo= " + _modNo).Length == 0)
                {
                    dblEstTotal = _penEstIndCalc.OverFuelAMT * -1;
                }
                else
                {
                    foreach (DataRow r in _IC.DMIPenEstPayInd.PenEstIndFuel.Select("ModNo= " + _modNo))
                    {
                        dsPenEstPayInd.PenEstIndFuelRow tpidr = (dsPenEstPayInd.PenEstIndFuelRow)r;
                        dblEstTotal += TxnFiltered.FindByModNoTxnNo(_modNo, tpidr.TxnNo).TxnAMT * -1;
                    }
                }
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = PositiveOrZero(dblEstTotal);
                ButtonCellType bt = new ButtonCellType();
                bt.Text = @"...";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].CellType = bt;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Font = new System.Drawing.Font("Arial", 9, System.Drawing.FontStyle.Bold);
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Locked = false;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = @"";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @"";
                //6
                nextrow = 5;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "7 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Add lines 5 and 6.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                TextCellType tc7 = new TextCellType();
                tc7.MaxLength = 20;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].CellType = tc7;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = @"";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "7";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Locked = true;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                // The same four-term formula as the later layouts, so CTCredit and HealthCredit
                // enter this total as well as the two credits displayed.
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = (_penEstIndCalc.EICredit + _penEstIndCalc.CTCredit - PositiveOrZero(dblEstTotal) + _penEstIndCalc.HealthCredit) * -1;
                double check9 = GetCellDouble(_estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value);
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @"";
                //7
                nextrow = 6;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "8 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Current year tax. Subtract line 7 from line 4.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "8";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Locked = true;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = line4 - check9;
                line4 = GetCellDouble(_estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value);
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @"";
                //9
                nextrow = 7;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "9 ";
                // Built like the other percentage labels, but the fraction uses the "#" format.
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Multiply line 8 by " + (Math.Round((_curryrpercent * 100), 1)).ToString() + @"% (" + _curryrpercent.ToString("#") + @")";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @"9 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Locked = true;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = line4 * _curryrpercent;
                line6 = GetCellDouble(_estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value);
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = @"";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @"";
                //10: Withholding Taxes
                nextrow = 8;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "10 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Withholding taxes.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                TextCellType tc10 = new TextCellType();
                tc10.MaxLength = 20;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].CellType = tc10;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "10 ";
                double dblEstTotal2 = 0;
                if (_IC.DMIPenEstPayInd.PenEstIndWith.Select("ModNo= " + _modNo).Length == 0)
                {
                    dblEstTotal2 = (_penEstIndCalc.OverWithAMT1 + _penEstIndCalc.OverWithAMT2 + _penEstIndCalc.OverWithAMT3 + _penEstIndCalc.OverWithAMT4 + _penEstIndCalc.OverWithAMT6) * -1;
                }
                else
                {
                    foreach (DataRow r in _IC.DMIPenEstPayInd.PenEstIndWith.Select("ModNo= " + _modNo))
                    {
                        dsPenEstPayInd.PenEstIndWithRow tpidr = (dsPenEstPayInd.PenEstIndWithRow)r;
                        dblEstTotal2 += TxnFiltered.FindByModNoTxnNo(_modNo, tpidr.TxnNo).TxnAMT * -1;
                    }
                }
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = PositiveOrZero(dblEstTotal2);
                ButtonCellType btprocess = new ButtonCellType();
                btprocess.Text = "...";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].CellType = btprocess;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Font = new System.Drawing.Font("Arial", 9, System.Drawing.FontStyle.Bold);
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Locked = false;
                //11
                nextrow = 9;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "11 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Subtract line 10 from 8 (<1000 no penalty).";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                TextCellType tc11 = new TextCellType();
                tc11.MaxLength = 20;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].CellType = tc11;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "11";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Locked = true;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = line4 - PositiveOrZero(dblEstTotal2);
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @"";
                //8-12
                nextrow = 10;
                _estPayForm.sprPart2_Sheet1.Rows[nextrow].Height = (float)(gridrowheight * fourspace);
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "12 ";
                TextCellType lc = new TextCellType();
                lc.WordWrap = true;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].CellType = lc;
                // Asks for the prior year's return, computed as _formYear - 1.
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Enter the tax shown on your " + (_formYear - 1) + @" tax return (adjusted for filing status and adjusted gross income, see pg. 2 of instructions).";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                TextCellType tc12 = new TextCellType();
                tc12.MaxLength = 20;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].CellType = tc12;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "12";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = _penEstIndCalc.PriorTax;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @"";
                //13
                nextrow = 11;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 0].Value = "13";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 1].Value = @"Req. annual payment, smaller of 9 or 12.";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 2].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 3].Value = @" ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 4].Value = "13 ";
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Locked = true;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].BackColor = _color2Light;
                if (_noPriorRet == 1)
                {
                    _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = line6;
                }
                else
                {
                    _estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value = System.Math.Min(line6, _penEstIndCalc.PriorTax);
                }
                // Only _totalDue is assigned in this layout. valueForSchedA is not written here
                // and keeps the value it held before the call.
                line9 = GetCellDouble(_estPayForm.sprPart2_Sheet1.Cells[nextrow, 5].Value);
                _totalDue = line9;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].BackColor = _color2Light;
                _estPayForm.sprPart2_Sheet1.Cells[nextrow, 6].Value = @"";
            }
            // Runs after all layouts so it sees their final shading. Any amount cell in column 3
            // or 5 that carries _color2Light becomes read-only. Unshaded entry cells, such as
            // current tax, other tax and prior tax, keep whatever Locked state they already had.
            foreach (Row row in _estPayForm.sprPart2_Sheet1.Rows)
            {
                // Matching is by BackColor alone, so a cell that kept the shade from an earlier
                // load is locked too. Columns 2, 4 and 6 are not checked here, which is why the
                // button cells' Locked = false settings survive.
                if (_estPayForm.sprPart2_Sheet1.Cells[row.Index, 3].BackColor == _color2Light)
                {
                    _estPayForm.sprPart2_Sheet1.Cells[row.Index, 3].Locked = true;
                }
                if (_estPayForm.sprPart2_Sheet1.Cells[row.Index, 5].BackColor == _color2Light)
                {
                    _estPayForm.sprPart2_Sheet1.Cells[row.Index, 5].Locked = true;
                }
            }
        }
    }
}
