using System;
using System.Data;
using System.Drawing;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using TypedDataSets;
using IxdaRix;

namespace InterestNet
{
    /// <summary>
    /// The corporate (Form 2220, penalty 101001) Part 2 and installment grids.
    /// </summary>
    public sealed partial class EstimatedPaySpreadProcessing
    {
        /// <summary>
        /// Form line number of the required annual payment, the last line of Part 2. The
        /// installment section numbers its lines on from it.
        /// </summary>
        private int _part2LastLine;

        /// <summary>
        /// Builds the corporate required annual payment section on sprPart2_Sheet1 for _formYear.
        /// Rows (1994 on): total tax; personal holding company tax, look-back interest (other
        /// credit) and fuel credit in column 3 with their total; current tax less that total; the
        /// prior year's tax; the required annual payment. 1991-1993 add the current year
        /// percentage line before the prior year's tax, 1987-1990 have no other-credit row, and
        /// 1987 and earlier have no prior year's tax (<=1986 lists the fuel credit before the other
        /// credit). Editable amounts are written back by sprdPart2Change. On return _totalDue
        /// holds the required annual payment: the smaller of the current year amount and the prior
        /// year's tax, or the current year amount for a large corporation or without a prior
        /// year's tax.
        /// </summary>
        public void LoadPart2Grid()
        {
            SheetView sheet = _estPayForm.sprPart2_Sheet1;
            int first = _formYear >= 2005 ? 1 : (DataUtil.Between(_formYear, 1983, 1987) ? 5 : 4);
            bool hasOther = _formYear >= 1991 || _formYear <= 1986;
            bool hasPercent = _formYear <= 1993;
            bool hasPrior = _formYear >= 1988;

            // Cells keep their types, colours and locks between loads, so the layout of an earlier
            // form year is cleared first.
            foreach (Row row in sheet.Rows)
            {
                sheet.Rows[row.Index].Height = (float)gridrowheight;
                for (int c = 0; c < sheet.ColumnCount; c++)
                {
                    sheet.Cells[row.Index, c].CellType = null;
                    sheet.Cells[row.Index, c].BackColor = Color.FromArgb(255, 255, 255);
                    sheet.Cells[row.Index, c].Value = null;
                }
                sheet.Cells[row.Index, 3].Locked = false;
                sheet.Cells[row.Index, 5].Locked = false;
                sheet.Cells[row.Index, 6].Locked = true;
            }

            // Fuel credit: linked fuel transactions win over the override amount.
            double fuel = 0;
            if (_penEstCompCalc.OverrideFuel == 1 && _IC.DMIPenEstPayCorp.PenEstCorpFuel.Select("ModNo=" + _modNo).Length == 0)
            {
                fuel = _penEstCompCalc.OverFuelAMT * -1;
            }
            else
            {
                _penEstCompCalc.OverrideFuel = 0;
                _penEstCompCalc.OverFuelAMT = 0;
                foreach (DataRow r in _IC.DMIPenEstPayCorp.PenEstCorpFuel.Select("ModNo=" + _modNo))
                {
                    dsPenEstPayCorp.PenEstCorpFuelRow fr = (dsPenEstPayCorp.PenEstCorpFuelRow)r;
                    fuel += TxnFiltered.FindByModNoTxnNo(_modNo, fr.TxnNo).TxnAMT * -1;
                }
            }
            double phc = _penEstCompCalc.PHCTax * -1;
            double other = hasOther ? _penEstCompCalc.OtherCredit * -1 : 0;
            double credits = phc + other + PositiveOrZero(fuel);

            int row0 = 0;
            Part2Line(row0++, first.ToString(), "Total tax (see instructions).", _penEstCompCalc.CurrentTax);
            Part2SubLine(row0++, first + 1, "a", "Personal holding company tax included on line " + first + ".", phc);
            string[] letters = { "b", "c", "d" };
            int letter = 0;
            int fuelRow;
            if (_formYear >= 1991)
            {
                Part2SubLine(row0++, first + 1, letters[letter++], "Look-back interest included on line " + first + " (long-term contracts, income forecast method).", other);
                fuelRow = row0;
                Part2SubLine(row0++, first + 1, letters[letter++], "Credit for federal tax paid on fuels.", PositiveOrZero(fuel));
            }
            else
            {
                fuelRow = row0;
                Part2SubLine(row0++, first + 1, letters[letter++], "Credit for federal tax paid on fuels.", PositiveOrZero(fuel));
                if (hasOther)
                {
                    Part2SubLine(row0++, first + 1, letters[letter++], "Other credits included on line " + first + ".", other);
                }
            }
            ButtonCellType bt = new ButtonCellType();
            bt.Text = "...";
            sheet.Cells[fuelRow, 6].CellType = bt;
            sheet.Cells[fuelRow, 6].Font = new Font("Arial", 9, FontStyle.Bold);
            sheet.Cells[fuelRow, 6].Locked = false;

            string totalLabel = (first + 1) + letters[letter];
            Part2Line(row0, totalLabel, "Total. Add lines " + (first + 1) + "a through " + (first + 1) + letters[letter - 1] + ".", credits);
            sheet.Cells[row0++, 5].BackColor = _color2Light;

            int line = first + 2;
            double current = _penEstCompCalc.CurrentTax - credits;
            Part2Line(row0, line.ToString(), "Subtract line " + totalLabel + " from line " + first + ". If less than $500, no penalty is due.", current);
            sheet.Cells[row0++, 5].BackColor = _color2Light;
            int currentLine = line++;

            if (hasPercent)
            {
                current = DataUtil.RoundDouble(current * _curryrpercent, 2);
                Part2Line(row0, line.ToString(), "Multiply line " + currentLine + " by " + Math.Round(_curryrpercent * 100, 1) + "% (" + _curryrpercent.ToString("#.00") + ").", current);
                sheet.Cells[row0++, 5].BackColor = _color2Light;
                currentLine = line++;
            }
            _percsubtotal = current;

            double required = current;
            if (hasPrior)
            {
                int priorLine = line++;
                Part2Line(row0++, priorLine.ToString(), "Enter the tax shown on the corporation's prior year return (see instructions).", _penEstCompCalc.PriorTax);
                // A large corporation may base only its first installment on the prior year's tax,
                // so its annual payment stays the current year amount.
                if (_penEstCompCalc.LargeCorp != 1 && !DataUtil.CompareDoubles(_penEstCompCalc.PriorTax, 0.0))
                {
                    required = Math.Min(current, _penEstCompCalc.PriorTax);
                }
                Part2Line(row0, line.ToString(), "Required annual payment. Enter the smaller of line " + currentLine + " or line " + priorLine + ".", required);
                sheet.Cells[row0++, 5].BackColor = _color2Light;
            }
            else
            {
                // Without a prior year line the percentage line is itself the required payment.
                line = currentLine;
            }
            _part2LastLine = line;

            _totalDue = PositiveOrZero(GetCellDouble(sheet.Cells[row0 - 1, 5].Value));
            valueForSchedA = _totalDue;

            // Grey cells in the amount columns are results, not entries.
            foreach (Row row in sheet.Rows)
            {
                if (sheet.Cells[row.Index, 3].BackColor == _color2Light)
                    sheet.Cells[row.Index, 3].Locked = true;
                if (sheet.Cells[row.Index, 5].BackColor == _color2Light)
                    sheet.Cells[row.Index, 5].Locked = true;
            }
            _estPayForm.sprPart2.Update();
        }

        /// <summary>A numbered line: its amount in column 5, the sub-line columns greyed.</summary>
        private void Part2Line(int row, string number, string text, double amount)
        {
            SheetView sheet = _estPayForm.sprPart2_Sheet1;
            sheet.Cells[row, 0].Value = number;
            TextCellType wrap = new TextCellType();
            wrap.WordWrap = true;
            sheet.Cells[row, 1].CellType = wrap;
            sheet.Cells[row, 1].Value = text;
            if (text.Length > 70)
                sheet.Rows[row].Height = (float)(gridrowheight * doublespace);
            sheet.Cells[row, 2].BackColor = _color2Light;
            sheet.Cells[row, 3].BackColor = _color2Light;
            sheet.Cells[row, 4].Value = number;
            sheet.Cells[row, 5].Value = amount;
            sheet.Cells[row, 6].BackColor = _color2Light;
        }

        /// <summary>A lettered sub-line: its amount in column 3, the line columns greyed.</summary>
        private void Part2SubLine(int row, int number, string letter, string text, double amount)
        {
            SheetView sheet = _estPayForm.sprPart2_Sheet1;
            sheet.Cells[row, 0].Value = number + letter;
            TextCellType wrap = new TextCellType();
            wrap.WordWrap = true;
            sheet.Cells[row, 1].CellType = wrap;
            sheet.Cells[row, 1].Value = text;
            if (text.Length > 70)
                sheet.Rows[row].Height = (float)(gridrowheight * doublespace);
            sheet.Cells[row, 2].Value = number + letter;
            sheet.Cells[row, 3].Value = amount;
            sheet.Cells[row, 4].BackColor = _color2Light;
            sheet.Cells[row, 5].BackColor = _color2Light;
            sheet.Cells[row, 6].BackColor = _color2Light;
        }

        /// <summary>
        /// Quarter of installment column position (1-based): the deferred position (_defper) is
        /// quarter 6, and the positions after it move down one.
        /// </summary>
        private int CorpQuarter(int position)
        {
            if (_defper == 0 || position < _defper)
                return position;
            if (position == _defper)
                return 6;
            return position - 1;
        }

        private int CorpDueDate(int quarter)
        {
            switch (quarter)
            {
                case 1: return _penEstCompCalc.InstDueDT1;
                case 2: return _penEstCompCalc.InstDueDT2;
                case 3: return _penEstCompCalc.InstDueDT3;
                case 4: return _penEstCompCalc.InstDueDT4;
                default: return _penEstCompCalc.InstDueDT6;
            }
        }

        private double CorpQuarterAmount(int quarter, double a1, double a2, double a3, double a4, double a6)
        {
            switch (quarter)
            {
                case 1: return a1;
                case 2: return a2;
                case 3: return a3;
                case 4: return a4;
                default: return a6;
            }
        }

        /// <summary>
        /// Fills the corporate installment grid (sprPart4_Sheet1): row 0 the column headings, row 1
        /// the due dates (the deferred October 1 installment in its own column), row 2 the required
        /// installments, rows 4-6 payments, credit elect transfers and withholdings with their
        /// total in row 3, rows 7-13 the running lines carried from column to column, and row 14
        /// payments after the last installment date. The last column holds the "..." buttons.
        /// Unless an exception sets its own amounts (ExcNo other than 0 or 10), the required
        /// installments split _totalDue evenly over the quarterly installments; a large
        /// corporation may base the first on the prior year's tax and makes up the difference in
        /// the second; corporations with assets of $1 billion or more adjust the 2006 installments
        /// by 105%/95% (adj_inst_amount); a deferred installment takes its share from the
        /// installment before it.
        /// </summary>
        public void LoadPart2InstallmentGrid()
        {
            SheetView sheet = _estPayForm.sprPart4_Sheet1;
            int btnCol = sheet.ColumnCount - 1;
            int lastCol = btnCol - 1;
            int cols = Math.Min(installmentperiods, lastCol - 2);
            double payments;
            double credElec;
            double withholding;
            double due;
            double paid;

            foreach (Row rw in sheet.Rows)
            {
                sheet.Rows[rw.Index].Height = (float)gridrowheight;
                if (rw.Index > 0)
                {
                    for (int i = 1; i < sheet.ColumnCount; i++)
                    {
                        sheet.Cells[rw.Index, i].BackColor = Color.FromArgb(255, 255, 255);
                        sheet.Cells[rw.Index, i].Value = "";
                    }
                }
            }

            int r = _part2LastLine + 2;

            // Row 0: headings.
            for (int i = 0; i < sheet.ColumnCount; i++)
            {
                sheet.Cells[0, i].BackColor = _color2dark;
            }
            TextCellType heading = new TextCellType();
            heading.MaxLength = 20;
            string[] letters = { "(a)", "(b)", "(c)", "(d)", "(e)" };
            for (int i = 3; i <= lastCol; i++)
            {
                sheet.Cells[0, i].CellType = heading;
                sheet.Cells[0, i].HorizontalAlignment = CellHorizontalAlignment.Center;
                sheet.Cells[0, i].Value = letters[i - 3];
            }

            // Row 1: due dates.
            sheet.Cells[1, 0].Value = r - 1;
            sheet.Cells[1, 1].Value = "Installment due dates.";
            sheet.Cells[1, 2].Value = r - 1;
            DMIDateTimeCellType ctDate = new DMIDateTimeCellType();
            ctDate.DateTimeFormat = DateTimeFormat.UserDefined;
            ctDate.UserDefinedFormat = "MM/dd/yyyy";
            ctDate.ShortYear = false;
            ctDate.dateError += ctDate_dateError;
            ctDate.dateChange += ctDate_dateChange;
            for (int i = 3; i <= lastCol; i++)
            {
                sheet.Cells[1, i].CellType = ctDate;
                sheet.Cells[1, i].HorizontalAlignment = CellHorizontalAlignment.Center;
                string dt = i - 3 < cols ? IntToDate(CorpDueDate(CorpQuarter(i - 2))) : "";
                sheet.Cells[1, i].Value = dt;
                sheet.Cells[1, i].Locked = dt == "";
            }

            // Row 2: required installments.
            sheet.Cells[2, 0].Value = r;
            sheet.Cells[2, 1].Value = "Required installments (see instructions).";
            sheet.Cells[2, 2].Value = r;
            double[] required = new double[cols];
            if (!InList(_exceptioncode, 0, 10))
            {
                for (int p = 1; p <= cols; p++)
                {
                    required[p - 1] = CorpQuarterAmount(CorpQuarter(p), _penEstCompCalc.ExcAMT1, _penEstCompCalc.ExcAMT2, _penEstCompCalc.ExcAMT3, _penEstCompCalc.ExcAMT4, _penEstCompCalc.ExcAMT6);
                }
            }
            else
            {
                CorpRequiredInstallments(required);
            }
            for (int p = 1; p <= cols; p++)
            {
                sheet.Cells[2, p + 2].Value = Math.Max(0, required[p - 1]);
                sheet.Cells[2, p + 2].Locked = InList(_exceptioncode, 0, 10);
                sheet.Cells[2, p + 2].BackColor = InList(_exceptioncode, 0, 10) ? _color2Light : Color.FromArgb(255, 255, 255);
            }
            for (int i = cols + 3; i <= lastCol; i++)
            {
                sheet.Cells[2, i].Locked = true;
            }

            ButtonCellType ctPayButton = new ButtonCellType();
            ctPayButton.Text = "...";

            // Row 4: estimated tax payments by quarter.
            sheet.Cells[4, 1].Value = "Estimated tax paid:";
            sheet.Cells[4, 1].HorizontalAlignment = CellHorizontalAlignment.Right;
            for (int i = 3; i <= lastCol; i++)
            {
                sheet.Cells[4, i].Locked = true;
            }
            for (int p = 1; p <= cols; p++)
            {
                int quarter = CorpQuarter(p);
                DataRow[] linked = _IC.DMIPenEstPayCorp.PenEstCorpPayments.Select("ModNo = " + _modNo + " and Quarter = " + quarter);
                if (linked.Length > 0)
                {
                    payments = 0;
                    foreach (DataRow prow in linked)
                    {
                        payments += TxnFiltered.FindByModNoTxnNo(_modNo, ((dsPenEstPayCorp.PenEstCorpPaymentsRow)prow).TxnNo).TxnAMT;
                    }
                }
                else
                {
                    payments = CorpQuarterAmount(quarter, _penEstCompCalc.OverPayAMT1, _penEstCompCalc.OverPayAMT2, _penEstCompCalc.OverPayAMT3, _penEstCompCalc.OverPayAMT4, _penEstCompCalc.OverPayAMT6);
                }
                sheet.Cells[4, p + 2].Value = PositiveOrZero(payments * -1);
                sheet.Cells[4, p + 2].Locked = false;
            }
            sheet.Cells[4, btnCol].CellType = ctPayButton;
            sheet.Cells[4, btnCol].Font = new Font("Arial", 9, FontStyle.Bold);
            sheet.Cells[4, btnCol].Locked = false;

            // Row 5: credit elect transfers, all in the first column.
            sheet.Cells[5, 1].Value = "Credit elect transfers:";
            sheet.Cells[5, 1].HorizontalAlignment = CellHorizontalAlignment.Right;
            if (_IC.DMIPenEstPayCorp.PenEstCorpCredElec.Select("ModNo=" + _modNo).Length > 0)
            {
                credElec = 0;
                foreach (DataRow crow in _IC.DMIPenEstPayCorp.PenEstCorpCredElec.Select("ModNo=" + _modNo))
                {
                    credElec += TxnFiltered.FindByModNoTxnNo(_modNo, ((dsPenEstPayCorp.PenEstCorpCredElecRow)crow).TxnNo).TxnAMT;
                }
                _penEstCompCalc.OverrideCE = 0;
            }
            else
            {
                credElec = _penEstCompCalc.OverCEAmt;
            }
            sheet.Cells[5, 3].Value = PositiveOrZero(credElec * -1);
            sheet.Cells[5, 3].Locked = false;
            for (int i = 4; i <= lastCol; i++)
            {
                sheet.Cells[5, i].Locked = true;
                if (i < cols + 3)
                    sheet.Cells[5, i].BackColor = _color2Light;
            }
            sheet.Cells[5, btnCol].CellType = ctPayButton;
            sheet.Cells[5, btnCol].Font = new Font("Arial", 9, FontStyle.Bold);
            sheet.Cells[5, btnCol].Locked = false;

            // Row 6: withholdings, linked ones spread evenly over the installments.
            sheet.Cells[6, 1].Value = "Withholdings:";
            sheet.Cells[6, 1].HorizontalAlignment = CellHorizontalAlignment.Right;
            for (int i = 3; i <= lastCol; i++)
            {
                sheet.Cells[6, i].Locked = true;
            }
            bool linkedWith = _IC.DMIPenEstPayCorp.PenEstCorpWith.Select("ModNo=" + _modNo).Length > 0;
            withholding = 0;
            if (linkedWith)
            {
                foreach (DataRow wrow in _IC.DMIPenEstPayCorp.PenEstCorpWith.Select("ModNo=" + _modNo))
                {
                    withholding += TxnFiltered.FindByModNoTxnNo(_modNo, ((dsPenEstPayCorp.PenEstCorpWithRow)wrow).TxnNo).TxnAMT;
                }
                withholding /= Math.Max(1, cols);
            }
            for (int p = 1; p <= cols; p++)
            {
                double w = linkedWith ? withholding : CorpQuarterAmount(CorpQuarter(p), _penEstCompCalc.OverWithAMT1, _penEstCompCalc.OverWithAMT2, _penEstCompCalc.OverWithAMT3, _penEstCompCalc.OverWithAMT4, _penEstCompCalc.OverWithAMT6);
                sheet.Cells[6, p + 2].Value = PositiveOrZero(w * -1);
                sheet.Cells[6, p + 2].Locked = false;
            }
            sheet.Cells[6, btnCol].CellType = ctPayButton;
            sheet.Cells[6, btnCol].Font = new Font("Arial", 9, FontStyle.Bold);
            sheet.Cells[6, btnCol].Locked = false;

            // Row 3: the total of rows 4 to 6.
            sheet.Cells[3, 0].Value = r + 1;
            sheet.Cells[3, 1].Value = "Estimated tax paid or credited for each period (see instructions).";
            sheet.Cells[3, 2].Value = r + 1;
            for (int i = 3; i <= lastCol; i++)
            {
                sheet.Cells[3, i].Locked = true;
            }
            for (int p = 1; p <= cols; p++)
            {
                paid = GetCellDouble(sheet.Cells[4, p + 2].Value) + GetCellDouble(sheet.Cells[5, p + 2].Value) + GetCellDouble(sheet.Cells[6, p + 2].Value);
                sheet.Cells[3, p + 2].Value = paid;
                sheet.Cells[3, p + 2].BackColor = _color2Light;
            }

            sheet.Cells[7, 0].Value = r + 2;
            sheet.Cells[7, 1].Value = "Enter the amount, if any, from line " + (r + 8) + " of the preceding column.";
            sheet.Cells[7, 2].Value = r + 2;
            sheet.Cells[8, 0].Value = r + 3;
            sheet.Cells[8, 1].Value = "Add lines " + (r + 1) + " and " + (r + 2) + ".";
            sheet.Cells[8, 2].Value = r + 3;
            sheet.Cells[9, 0].Value = r + 4;
            sheet.Cells[9, 1].Value = "Add amounts on lines " + (r + 6) + " and " + (r + 7) + " of the preceding column.";
            sheet.Cells[9, 2].Value = r + 4;
            sheet.Cells[10, 0].Value = r + 5;
            sheet.Cells[10, 1].Value = "Subtract line " + (r + 4) + " from line " + (r + 3) + ". If zero or less, enter -0-.";
            sheet.Cells[10, 2].Value = r + 5;
            sheet.Cells[11, 0].Value = r + 6;
            sheet.Cells[11, 1].Value = "If line " + (r + 5) + " is zero, subtract line " + (r + 3) + " from line " + (r + 4) + ". Otherwise, enter -0-.";
            sheet.Cells[11, 2].Value = r + 6;
            sheet.Cells[12, 0].Value = r + 7;
            sheet.Cells[12, 1].Font = new Font("Arial", 9, FontStyle.Bold);
            sheet.Cells[12, 1].Value = "Underpayment.";
            sheet.Cells[12, 2].Value = r + 7;
            sheet.Cells[13, 0].Value = r + 8;
            sheet.Cells[13, 1].Font = new Font("Arial", 9, FontStyle.Bold);
            sheet.Cells[13, 1].Value = "Overpayment.";
            sheet.Cells[13, 2].Value = r + 8;
            for (int i = 3; i <= lastCol; i++)
            {
                for (int row = 7; row <= 13; row++)
                {
                    sheet.Cells[row, i].Locked = true;
                }
            }

            // The running lines are worked column by column, each reading the one before it.
            for (int i = 3; i < cols + 3; i++)
            {
                for (int row = 7; row <= 13; row++)
                {
                    sheet.Cells[row, i].BackColor = _color2Light;
                }
                paid = GetCellDouble(sheet.Cells[3, i].Value);
                double available;
                if (i == 3)
                {
                    available = paid;
                }
                else
                {
                    double carried = GetCellDouble(sheet.Cells[13, i - 1].Value);
                    sheet.Cells[7, i].Value = carried;
                    sheet.Cells[8, i].Value = carried + paid;
                    double shortfall = GetCellDouble(sheet.Cells[11, i - 1].Value) + GetCellDouble(sheet.Cells[12, i - 1].Value);
                    sheet.Cells[9, i].Value = shortfall;
                    available = Math.Max(0, carried + paid - shortfall);
                    if (i + 1 < cols + 3)
                    {
                        sheet.Cells[11, i].Value = DataUtil.CompareDoubles(available, 0, 2) ? shortfall - (carried + paid) : 0;
                    }
                }
                sheet.Cells[10, i].Value = available;
                due = GetCellDouble(sheet.Cells[2, i].Value);
                sheet.Cells[12, i].Value = available <= due ? due - available : 0;
                if (i + 1 < cols + 3)
                {
                    sheet.Cells[13, i].Value = due < available ? available - due : 0;
                }
            }

            // Row 14: payments after the last installment date (quarter 5), in the last column.
            sheet.Cells[14, 1].Value = "Payments after last installment date.";
            for (int i = 3; i <= lastCol; i++)
            {
                sheet.Cells[14, i].BackColor = _color2Light;
                sheet.Cells[14, i].Locked = true;
            }
            payments = 0;
            foreach (DataRow erow in _IC.DMIPenEstPayCorp.PenEstCorpPayments.Select("ModNo=" + _modNo + " and Quarter = 5"))
            {
                payments += TxnFiltered.FindByModNoTxnNo(_modNo, ((dsPenEstPayCorp.PenEstCorpPaymentsRow)erow).TxnNo).TxnAMT;
            }
            sheet.Cells[14, lastCol].Value = PositiveOrZero(payments * -1);
            sheet.Cells[14, btnCol].CellType = ctPayButton;
            sheet.Cells[14, btnCol].Font = new Font("Arial", 9, FontStyle.Bold);
            sheet.Cells[14, btnCol].Locked = false;
        }

        /// <summary>
        /// Splits _totalDue into the required installments of the column positions in required.
        /// </summary>
        private void CorpRequiredInstallments(double[] required)
        {
            int quarters = required.Length - (_defper != 0 ? 1 : 0);
            if (quarters <= 0)
            {
                return;
            }
            double[] amounts = new double[quarters];
            double each = DataUtil.RoundDouble(_totalDue / quarters, 2);
            _priorTaxUsedLCU = false;
            unadjustedamt = each;
            increaseamount = 0;
            for (int q = 0; q < quarters; q++)
            {
                amounts[q] = each;
            }
            // A large corporation may base its first installment on the prior year's tax, and then
            // makes up the difference in the second.
            if (_penEstCompCalc.LargeCorp == 1 && quarters > 1 && _formYear >= 1988
                && !DataUtil.CompareDoubles(_penEstCompCalc.PriorTax, 0.0) && _penEstCompCalc.PriorTax < _totalDue)
            {
                _priorTaxUsedLCU = true;
                amounts[0] = DataUtil.RoundDouble(_penEstCompCalc.PriorTax / quarters, 2);
                increaseamount = each - amounts[0];
                amounts[1] = each + increaseamount;
            }
            double sum = 0;
            for (int q = 0; q < quarters - 1; q++)
            {
                sum += amounts[q];
            }
            amounts[quarters - 1] = DataUtil.RoundDouble(_totalDue - sum, 2);

            // Corporations with assets of $1 billion or more pay 105% of an installment due in
            // July to September 2006 and 95% of the next one.
            inst_per_105_percent = 0;
            for (int q = 0; q < quarters; q++)
            {
                adj_inst_amount(q + 1);
                amounts[q] = DataUtil.RoundDouble(amounts[q] * inst_Multi, 2);
            }

            // The deferred installment takes its share from the installment before it: 25% for a
            // 2003 September installment, 20% otherwise.
            double rate = _septYear == 2003 ? 0.25 : 0.20;
            for (int p = 1; p <= required.Length; p++)
            {
                int quarter = CorpQuarter(p);
                if (quarter == 6)
                {
                    double moved = DataUtil.RoundDouble(amounts[p - 2] * rate, 2);
                    required[p - 2] = amounts[p - 2] - moved;
                    required[p - 1] = moved;
                }
                else
                {
                    required[p - 1] = amounts[quarter - 1];
                }
            }
        }
    }
}
