/*
 * Builds the installment grid on the form's sprPart4_Sheet1 sheet, one column per installment
 * period, for the individual estimated-payment penalty calculation. It clears the sheet and writes
 * the header and due-date rows. Required installments come either from the stored exception
 * amounts or from fractions of _totalDue. Payments, credit elect transfers and withholdings are
 * summed from the DMIPenEstPayInd tables through TxnFiltered, falling back to the override amounts
 * on _penEstIndCalc. Those rows feed a running carry-forward of underpayment and overpayment from
 * column to column. The method reads form-level fields such as _formYear, _modNo and
 * installmentperiods, writes OverrideCE back, and ends by relabelling and hiding rows for farmers.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Data;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using TypedDataSets;
using IxdaRix;

namespace InterestNet
{
    public sealed partial class EstimatedPaySpreadProcessing
    {
        /// <summary>
        /// Lays the sheet out by column: column 0 and column 2 carry the line number, column 1 the
        /// label, columns 3 to 6 installments (a) to (d), and column 7 the "..." buttons.
        /// Installment column k is column k+2, so only columns 3 to installmentperiods+2 get
        /// computed values. Sheet rows 0 to 14 are addressed by fixed index throughout, so the
        /// sheet must already have at least 15 rows and 8 columns.
        /// </summary>
        public void LoadPart2InstallmentGridInd()
        {
            int cntRow;
            double balDue;
            double credElec;
            double withholding;
            double totalDue;
            double totalUnderPay;
            double payments;
            // r is the line number printed for the required-installments row. Rows 3 and 7 to 13
            // are numbered r+1 to r+8, so every label below shifts with the form year.
            int r = 0;


            // Resets every row's height. For rows below the header it blanks columns 1 onward and
            // paints them white. Column 0, row 0, lock state and row visibility are not reset
            // here, so later steps set Locked per cell and the farmer branch at the end restores
            // hidden rows explicitly.
            foreach (Row rw in _estPayForm.sprPart4_Sheet1.Rows)
            {
                _estPayForm.sprPart4_Sheet1.Rows[rw.Index].Height = (float)gridrowheight;
                if (rw.Index > 0)
                {
                    for (int i = 1; i < _estPayForm.sprPart4_Sheet1.Columns.Count; i++)
                    {
                        _estPayForm.sprPart4_Sheet1.Cells[rw.Index, i].BackColor = Color.FromArgb(255, 255, 255);
                        _estPayForm.sprPart4_Sheet1.Cells[rw.Index, i].Value = "";
                    }
                }
            }

            if (_formYear >= 2003)
            {
                r = 18;
            }
            else if (_formYear == 2002)
            {
                r = 23;
            }
            else if (DataUtil.Between(_formYear, 1998, 2001))
            {
                r = 22;
            }
            else if (_formYear <= 1997)
            {
                r = 21;
            }

            // Row 0 is the column header: a dark band across all eight columns with the labels (a)
            // to (d) centred over the installment columns.
            cntRow = 0;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = " ";
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 1].Value = " ";
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = " ";
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].BackColor = _color2dark;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 1].BackColor = _color2dark;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].BackColor = _color2dark;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 3].BackColor = _color2dark;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 4].BackColor = _color2dark;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 5].BackColor = _color2dark;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 6].BackColor = _color2dark;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 7].BackColor = _color2dark;
            // One text cell type instance, capped at 20 characters, is shared by the four header
            // cells.
            TextCellType sprctTextNonZero = new TextCellType();
            sprctTextNonZero.MaxLength = 20;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 3].CellType = sprctTextNonZero;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 3].HorizontalAlignment = CellHorizontalAlignment.Center;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 3].Value = "(a)";
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 4].CellType = sprctTextNonZero;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 4].HorizontalAlignment = CellHorizontalAlignment.Center;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 4].Value = "(b)";
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 5].CellType = sprctTextNonZero;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 5].HorizontalAlignment = CellHorizontalAlignment.Center;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 5].Value = "(c)";
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 6].CellType = sprctTextNonZero;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 6].HorizontalAlignment = CellHorizontalAlignment.Center;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 6].Value = "(d)";
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 7].Value = " ";

            // Row 1 holds the section title and the four installment due dates.
            cntRow = 1;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = " ";
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 1].Font = new Font("Arial", 9, FontStyle.Bold);
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 1].Value = "Section A - Figure Your Underpayment.";
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = " ";
            // A single date cell type with a fixed MM/dd/yyyy format and four-digit years is
            // shared by all four date cells. Its dateError and dateChange events are wired to this
            // class's handlers, so an edit in any of those cells raises them. A new instance is
            // created and wired on every call.
            DMIDateTimeCellType ctDate = new DMIDateTimeCellType();
            ctDate.DateTimeFormat = FarPoint.Win.Spread.CellType.DateTimeFormat.UserDefined;
            ctDate.UserDefinedFormat = "MM/dd/yyyy";
            ctDate.ShortYear = false;
            ctDate.dateError += ctDate_dateError;
            ctDate.dateChange += ctDate_dateChange;
            for (int i = 3; i < 7; i++)
            {
                _estPayForm.sprPart4_Sheet1.Cells[cntRow, i].CellType = ctDate;
                _estPayForm.sprPart4_Sheet1.Cells[cntRow, i].HorizontalAlignment = CellHorizontalAlignment.Center;
                // Each date comes from the matching InstDueDT field through IntToDate. When
                // IntToDate yields an empty string, the cell is left locked so no date can be
                // typed into that column.
                if (i == 3)
                {
                    string dt0 = IntToDate(_penEstIndCalc.InstDueDT1);
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, i].Value = dt0; 
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, i].Locked = (dt0 == "");
                }
                if (i == 4)
                {
                    string dt0 = IntToDate(_penEstIndCalc.InstDueDT2);
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, i].Value = dt0; 
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, i].Locked = (dt0 == "");
                }
                if (i == 5)
                {
                    string dt0 = IntToDate(_penEstIndCalc.InstDueDT3);
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, i].Value = dt0; 
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, i].Locked = (dt0 == "");
                }
                if (i == 6)
                {
                    string dt0 = IntToDate(_penEstIndCalc.InstDueDT4);
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, i].Value = dt0;  
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, i].Locked = (dt0 == "");
                }
            }
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 7].Value = " ";

            // Row 2 is line r, the required installment for each period. Its values are read back
            // later as the basis of the underpayment and overpayment rows.
            cntRow = 2;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = r;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 1].Value = "Required Installments (see instructions).";
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = r;
            // Exception codes 0 and 10 mean the installments are computed here and shown locked
            // and shaded. Any other code loads the stored ExcAMT1 to ExcAMT4 amounts into white,
            // editable cells.
            int amt = _exceptioncode;
            if (!InList(amt, new int[] { 0, 10 }))
            {
                _estPayForm.sprPart4_Sheet1.Cells[cntRow, 3].Value = _penEstIndCalc.ExcAMT1;
                _estPayForm.sprPart4_Sheet1.Cells[cntRow, 3].BackColor = Color.FromArgb(255, 255, 255);
                _estPayForm.sprPart4_Sheet1.Cells[cntRow, 3].Locked = false;
            }
            else
            {
                _estPayForm.sprPart4_Sheet1.Cells[cntRow, 3].Locked = true;
                _estPayForm.sprPart4_Sheet1.Cells[cntRow, 3].BackColor = _color2Light;
                // Sets the share of _totalDue due with installment (a), checked in this order: 4
                // for _perMonths gives the full amount, a farm or fishing flag gives the full
                // amount, the NRAlian flag gives half, and anything else a quarter.
                if (_perMonths == 4)
                {
                    balDue = 1;
                }
                else if (_farmFish == 1)
                {
                    balDue = 1;
                }
                else if (_NRAlian == 1)
                {
                    balDue = .5;
                }
                else
                {
                    balDue = .25;
                }
                // Example: with _totalDue of 1000 and none of the flags set, the share is .25, so
                // the cell shows 250. Math.Max keeps a negative _totalDue from producing a
                // negative installment.
                totalUnderPay = DataUtil.RoundDouble(_totalDue * balDue, 2);
                _estPayForm.sprPart4_Sheet1.Cells[cntRow, 3].Value = Math.Max(0, totalUnderPay);
            }
            // A set date of death, that is any value other than DateTime.MinValue, falling on or
            // before this installment's due date blanks the cell. The same test is repeated for
            // each of the four columns against its own due date.
            if (_dateOfDeath != DateTime.MinValue && _dateOfDeath <= DataUtil.IntDateToDateTime(_penEstIndCalc.InstDueDT1))
            {
                _estPayForm.sprPart4_Sheet1.Cells[cntRow, 3].Value = "";
            }
            // The amount is read back from the cell instead of reusing totalUnderPay, so stored
            // exception amounts, computed amounts and cells blanked for death all feed the running
            // total the same way.
            balDue = GetCellDouble(_estPayForm.sprPart4_Sheet1.Cells[cntRow, 3].Value);
            totalDue = balDue;
            // Installment (b) exists only when there are at least two periods. Otherwise the cell
            // is blanked.
            if (installmentperiods > 1)
            {
                if (!InList(amt, new int[] { 0, 10 }))
                {
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 4].Value = _penEstIndCalc.ExcAMT2;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 4].Locked = false;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 4].BackColor = Color.FromArgb(255, 255, 255);
                }
                else
                {
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 4].Locked = true;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 4].BackColor = _color2Light;
                    // For 5 or 6 months the second installment is everything not already due in
                    // (a). Otherwise it is half of _totalDue minus (a), or a flat quarter for the
                    // NRAlian case. Example: 1000 with (a) = 250 gives 500 - 250 = 250. With 4
                    // months, (a) is already 1000, so 500 - 1000 clamps to 0.
                    if (InList(_perMonths, new int[] {5, 6}))
                    {
                        totalUnderPay = DataUtil.RoundDouble(_totalDue, 2) - balDue;
                    }
                    else
                    {
                        if (_NRAlian == 1)
                        {
                            // The NRAlian share here is not reduced by column (a). With 1000 due,
                            // (a) is 500 and (b) is 250.
                            totalUnderPay = DataUtil.RoundDouble(_totalDue / 4, 2);
                        }
                        else
                        {
                            totalUnderPay = DataUtil.RoundDouble(_totalDue / 2, 2) - balDue;
                        }
                    }
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 4].Value = Math.Max(0, totalUnderPay);
                }   
            }
            else
            {
                // A single-period return leaves columns (b) onward empty.
                _estPayForm.sprPart4_Sheet1.Cells[cntRow, 4].Value = "";
            }
            if (_dateOfDeath != DateTime.MinValue && _dateOfDeath <= DataUtil.IntDateToDateTime(_penEstIndCalc.InstDueDT2))
            {
                _estPayForm.sprPart4_Sheet1.Cells[cntRow, 4].Value = "";
            }
            balDue = GetCellDouble(_estPayForm.sprPart4_Sheet1.Cells[cntRow, 4].Value);
            totalDue += balDue;
            // totalDue now holds (a) + (b), which the 7 to 9 month case below subtracts from the
            // rounded total.
            if (installmentperiods > 2)
            {
                if (!InList(amt, new int[] { 0, 10 }))
                {
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 5].Value = _penEstIndCalc.ExcAMT3;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 5].Locked = false;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 5].BackColor = Color.FromArgb(255, 255, 255);
                }
                else
                {
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 5].Locked = true;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 5].BackColor = _color2Light;
                    // Example: 9 months, 1000 due, with (a) 250 and (b) 250 gives 1000 - 500 = 500
                    // in (c). Any other period count gets a flat quarter, 250.
                    if (InList(_perMonths, new int[] { 7, 8, 9 }))
                    {
                        totalUnderPay = DataUtil.RoundDouble(_totalDue,2) - totalDue;
                    }
                    else
                    {
                        totalUnderPay = DataUtil.RoundDouble(_totalDue / 4, 2);
                    }
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 5].Value = Math.Max(0, totalUnderPay);
                }
            }
            else
            {
                _estPayForm.sprPart4_Sheet1.Cells[cntRow, 5].Value = "";
            }
            if (_dateOfDeath != DateTime.MinValue && _dateOfDeath <= DataUtil.IntDateToDateTime(_penEstIndCalc.InstDueDT3))
            {
                _estPayForm.sprPart4_Sheet1.Cells[cntRow, 5].Value = "";
            }
            balDue = GetCellDouble(_estPayForm.sprPart4_Sheet1.Cells[cntRow, 5].Value);
            totalDue += balDue;
            // Installment (d) is always the remainder after (a) to (c) when computed. Default
            // case: 1000 - 750 = 250. NRAlian case: 1000 - (500 + 250 + 250) = 0.
            if (installmentperiods > 3)
            {
                if (!InList(amt, new int[] { 0, 10 }))
                {
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 6].Value = _penEstIndCalc.ExcAMT4;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 6].Locked = false;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 6].BackColor = Color.FromArgb(255, 255, 255);
                }
                else
                {
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 6].Locked = true;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 6].BackColor = _color2Light;
                    totalUnderPay = DataUtil.RoundDouble(_totalDue - totalDue,2);
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 6].Value = Math.Max(0, totalUnderPay);
                }
            }
            else
            {
                // With fewer than four periods, column (d) is blanked and locked.
                _estPayForm.sprPart4_Sheet1.Cells[cntRow, 6].Locked = true;
                _estPayForm.sprPart4_Sheet1.Cells[cntRow, 6].Value = "";
            }
            if (_dateOfDeath != DateTime.MinValue && _dateOfDeath <= DataUtil.IntDateToDateTime(_penEstIndCalc.InstDueDT4))
            {
                _estPayForm.sprPart4_Sheet1.Cells[cntRow, 6].Value = "";
            }
            balDue = GetCellDouble(_estPayForm.sprPart4_Sheet1.Cells[cntRow, 6].Value);
            totalDue += balDue;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 7].Value = " ";

            // Row 4 lists estimated tax paid per period. Quarter k is written to column k+2 and
            // unlocked, so only active periods become editable.
            cntRow = 4;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = " ";
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 1].Value = "Estimated tax paid:";
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 1].HorizontalAlignment = CellHorizontalAlignment.Right;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = " ";
            // Columns (b) to (d) are locked first. The loop below then unlocks only those within
            // installmentperiods, leaving unused columns read-only.
            for (int i = 4; i < 7; i++)
            {
                _estPayForm.sprPart4_Sheet1.Cells[cntRow, i].Locked = true;
            }
            int quarter = 1;
            for (int i = 1; i <= installmentperiods; i++)
            {
                // Payment rows are matched by a filter on ModNo and quarter. When any exist, their
                // transactions are summed. Otherwise the stored override amount for that quarter
                // is used.
                if (_IC.DMIPenEstPayInd.PenEstIndPayments.Select("ModNo = " + _modNo + " and quarter = " + quarter).Length > 0)
                {
                    payments = 0;
                    foreach (DataRow prow in _IC.DMIPenEstPayInd.PenEstIndPayments.Select("ModNo = " + _modNo + " and quarter = " + quarter))
                    {
                        TypedDataSets.dsPenEstPayInd.PenEstIndPaymentsRow rowPayment = (TypedDataSets.dsPenEstPayInd.PenEstIndPaymentsRow)prow;
                        // The amount comes from the TxnFiltered transaction found by ModNo and the
                        // row's TxnNo, not from the payment row itself.
                        payments += TxnFiltered.FindByModNoTxnNo(_modNo, rowPayment.TxnNo).TxnAMT;
                    }
                }
                else
                {
                    // The default branch, OverPayAMT6, is reached only when installmentperiods
                    // exceeds 4.
                    switch (quarter)
                    {
                        case 1:
                            payments = _penEstIndCalc.OverPayAMT1;
                            break;
                        case 2:
                            payments = _penEstIndCalc.OverPayAMT2;
                            break;
                        case 3:
                            payments = _penEstIndCalc.OverPayAMT3;
                            break;
                        case 4:
                            payments = _penEstIndCalc.OverPayAMT4;
                            break;
                        default:
                            payments = _penEstIndCalc.OverPayAMT6;
                            break;
                    }
                }
                // The sum is negated before going through PositiveOrZero, so transaction amounts
                // and overrides are shown with their sign flipped.
                _estPayForm.sprPart4_Sheet1.Cells[cntRow, i + 2].Value = PositiveOrZero(payments * -1);
                _estPayForm.sprPart4_Sheet1.Cells[cntRow, i + 2].Locked = false;
                quarter++;
            }
            // One button cell type instance is shared by the "..." cells of rows 4, 5 and 6.
            ButtonCellType ctPayButton = new ButtonCellType();
            ctPayButton.Text = "...";
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 7].CellType = ctPayButton;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 7].Font = new Font("Arial", 9, FontStyle.Bold);
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 7].Locked = false;

            // Row 5 is credit elect transfers. Only installment (a) gets an amount. The later
            // columns are locked and shaded.
            cntRow = 5;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = "";
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 1].Value = "Credit elect transfers:";
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 1].HorizontalAlignment = CellHorizontalAlignment.Right;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = "";
            // When credit elect transaction rows exist for this ModNo, they are summed and
            // OverrideCE on _penEstIndCalc is reset to 0. Otherwise the stored OverCEAmt override
            // is shown.
            if (_IC.DMIPenEstPayInd.PenEstIndCredElec.Select("ModNo=" + _modNo).Length > 0)
            {
                credElec = 0;
                foreach (DataRow crow in _IC.DMIPenEstPayInd.PenEstIndCredElec.Select("ModNo=" + _modNo))
                {
                    TypedDataSets.dsPenEstPayInd.PenEstIndCredElecRow rowCredElec = (TypedDataSets.dsPenEstPayInd.PenEstIndCredElecRow)crow;
                    credElec += TxnFiltered.FindByModNoTxnNo(_modNo, rowCredElec.TxnNo).TxnAMT;
                }
                _penEstIndCalc.OverrideCE = 0;
            }
            else
            {
                credElec = _penEstIndCalc.OverCEAmt;
            }
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 3].Value = PositiveOrZero(credElec * -1);
            for (int i = 4; i < 7; i++)
            {
                _estPayForm.sprPart4_Sheet1.Cells[cntRow, i].Locked = true;
            }
            // Shading runs from column (b) up to the last active column, installmentperiods+2.
            for (int i = 4; i < installmentperiods + 3; i++)
            {
                _estPayForm.sprPart4_Sheet1.Cells[cntRow, i].BackColor = _color2Light;
            }
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 7].CellType = ctPayButton;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 7].Font = new Font("Arial", 9, FontStyle.Bold);
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 7].Locked = false;

            // Row 6 is withholdings, filled for every active period.
            cntRow = 6;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = "";
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 1].Value = "Withholdings:";
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 1].HorizontalAlignment = CellHorizontalAlignment.Right;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = "";
            for (int i = 4; i < 7; i++)
            {
                _estPayForm.sprPart4_Sheet1.Cells[cntRow, i].Locked = true;
            }
            if (_IC.DMIPenEstPayInd.PenEstIndWith.Select("ModNo=" + _modNo).Length > 0)
            {
                withholding = 0;
                foreach (DataRow wrow in _IC.DMIPenEstPayInd.PenEstIndWith.Select("ModNo=" + _modNo))
                {
                    TypedDataSets.dsPenEstPayInd.PenEstIndWithRow rowWith = (TypedDataSets.dsPenEstPayInd.PenEstIndWithRow)wrow;
                    withholding += TxnFiltered.FindByModNoTxnNo(_modNo, rowWith.TxnNo).TxnAMT;
                }
                // Withholding from transactions is spread evenly over the periods. Example:
                // transactions totalling -400 over 4 periods give -100 each, shown as
                // PositiveOrZero(100) in columns (a) to (d).
                withholding /= installmentperiods;
                for (int i = 1; i <= installmentperiods; i++)
                {
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, i + 2].Value = PositiveOrZero(withholding * -1);
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, i + 2].Locked = false;
                }
            }
            else
            {
                // Without withholding transactions, each period takes its own OverWithAMT
                // override. The value is shown as the plain negation, without passing through
                // PositiveOrZero.
                for (int i = 1; i <= installmentperiods; i++)
                {
                    switch (i)
                    {
                        case 1:
                            withholding = _penEstIndCalc.OverWithAMT1;
                            break;
                        case 2:
                            withholding = _penEstIndCalc.OverWithAMT2;
                            break;
                        case 3:
                            withholding = _penEstIndCalc.OverWithAMT3;
                            break;
                        case 4:
                            withholding = _penEstIndCalc.OverWithAMT4;
                            break;
                        default:
                            withholding = _penEstIndCalc.OverWithAMT6;
                            break;
                    }
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, i + 2].Value = withholding * -1;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, i + 2].Locked = false;
                }
            }
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 7].CellType = ctPayButton;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 7].Font = new Font("Arial", 9, FontStyle.Bold);
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 7].Locked = false;

            // Row 3, line r+1, is filled only now because it totals rows 4, 5 and 6, which must
            // already hold their values.
            cntRow = 3;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = (r + 1);
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 1].Value = "Estimated tax paid and tax withheld (see instructions).";
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = (r + 1);

            for (int i = 4; i <= 7; i++)
            {
                _estPayForm.sprPart4_Sheet1.Cells[cntRow, i - 1].Locked = true;
            }
            // For column i-1, j runs over sheet rows 4 to 6. Example: payments 300, credit elect 0
            // and withholding 100 give 400 on line r+1.
            for (int i = 4; i <= installmentperiods + 3; i++)
            {
                totalUnderPay = 0;
                for (int j = 5; j <= 7; j++)
                {
                    totalUnderPay += GetCellDouble(_estPayForm.sprPart4_Sheet1.Cells[j - 1, i - 1].Value);
                }
                _estPayForm.sprPart4_Sheet1.Cells[cntRow, i - 1].Value = totalUnderPay;
                _estPayForm.sprPart4_Sheet1.Cells[cntRow, i - 1].Locked = true;
                _estPayForm.sprPart4_Sheet1.Cells[cntRow, i - 1].BackColor = _color2Light;
            }

            cntRow = 7;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = (r + 2);
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 1].Value = "Enter the amount, if any, from line " + (r + 8) + " of previous column.";
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = (r + 2);

            cntRow = 8;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = (r + 3);
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 1].Value = "Add lines " + (r + 1) + " and " + (r + 2);
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = (r + 3);

            cntRow = 9;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = (r + 4);
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 1].Value = "Add amounts on lines " + (r + 6) + " and " + (r + 7);
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = (r + 4);

            cntRow = 10;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = (r + 5);
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 1].Value = "Subtract line " + (r + 4) + " and line " + (r + 3) + ". If zero or less, enter -0-.";
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = (r + 5);

            cntRow = 11;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = (r + 6);
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 1].Value = "If line " + (r + 5) + " is zero, subtract line " + (r + 3) + " from line " + (r + 4) + ", else enter -0-.";
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = (r + 6);

            cntRow = 12;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = (r + 7);
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 1].Font = new Font("Arial", 9, FontStyle.Bold);
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 1].Value = "Underpayment.";
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = (r + 7);

            cntRow = 13;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = (r + 8);
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 1].Font = new Font("Arial", 9, FontStyle.Bold);
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 1].Value = "Overpayment.";
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = (r + 8);

            // All cells of rows 7 to 13 in columns 3 to 7 are locked before the loop below fills
            // the active columns.
            for (int i = 3; i < 8; i++)
            {
                _estPayForm.sprPart4_Sheet1.Cells[7, i].Locked = true;
                _estPayForm.sprPart4_Sheet1.Cells[8, i].Locked = true;
                _estPayForm.sprPart4_Sheet1.Cells[9, i].Locked = true;
                _estPayForm.sprPart4_Sheet1.Cells[10, i].Locked = true;
                _estPayForm.sprPart4_Sheet1.Cells[11, i].Locked = true;
                _estPayForm.sprPart4_Sheet1.Cells[12, i].Locked = true;
                _estPayForm.sprPart4_Sheet1.Cells[13, i].Locked = true;
            }
            // Walks the active columns left to right. Rows 7 and 9 of each column read rows 11, 12
            // and 13 of the previous column, so that column must already be finished. Reversing
            // the order would read stale or empty cells.
            for (int i = 3; i < installmentperiods + 3; i++)
            {
                int j = i;
                // Line r+2 carries the previous column's overpayment (row 13) forward. The first
                // column has no predecessor and is only shaded.
                if (i == 3)
                {
                    _estPayForm.sprPart4_Sheet1.Cells[7, j].BackColor = _color2Light;
                }
                else
                {
                    balDue = GetCellDouble(_estPayForm.sprPart4_Sheet1.Cells[13, i - 1].Value);
                    _estPayForm.sprPart4_Sheet1.Cells[7, i].Value = balDue;
                    _estPayForm.sprPart4_Sheet1.Cells[7, i].BackColor = _color2Light;
                }
                _estPayForm.sprPart4_Sheet1.Cells[7, i].Locked = true;
                if (i == 3)
                {
                    _estPayForm.sprPart4_Sheet1.Cells[8, j].BackColor = _color2Light;
                }
                else
                {
                    // Line r+3 is this column's line r+1 (row 3) plus the carried overpayment (row
                    // 7).
                    payments = GetCellDouble(_estPayForm.sprPart4_Sheet1.Cells[3, i].Value);
                    totalUnderPay = GetCellDouble(_estPayForm.sprPart4_Sheet1.Cells[7, i].Value);
                    _estPayForm.sprPart4_Sheet1.Cells[8, i].Value = (payments + totalUnderPay);
                    _estPayForm.sprPart4_Sheet1.Cells[8, i].BackColor = _color2Light;
                }
                _estPayForm.sprPart4_Sheet1.Cells[8, i].Locked = true;
                if (i == 3)
                {
                    _estPayForm.sprPart4_Sheet1.Cells[9, j].BackColor = _color2Light;
                }
                else
                {
                    // Line r+4 adds the previous column's lines r+6 and r+7 (rows 11 and 12).
                    balDue = GetCellDouble(_estPayForm.sprPart4_Sheet1.Cells[11, i - 1].Value);
                    credElec = GetCellDouble(_estPayForm.sprPart4_Sheet1.Cells[12, i - 1].Value);
                    _estPayForm.sprPart4_Sheet1.Cells[9, i].Value = (balDue + credElec);
                    _estPayForm.sprPart4_Sheet1.Cells[9, i].BackColor = _color2Light;
                }
                _estPayForm.sprPart4_Sheet1.Cells[9, i].Locked = true;
                // In the first column, line r+5 is simply line r+1. In later columns it is line
                // r+3 minus line r+4, floored at 0.
                if (i == 3)
                {
                    payments = GetCellDouble(_estPayForm.sprPart4_Sheet1.Cells[3, j].Value);
                    _estPayForm.sprPart4_Sheet1.Cells[10, i].Value = payments;

                }
                else
                {
                    payments = GetCellDouble(_estPayForm.sprPart4_Sheet1.Cells[8, i].Value);
                    totalUnderPay = GetCellDouble(_estPayForm.sprPart4_Sheet1.Cells[9, i].Value);
                    // Example: line r+3 of 250 and line r+4 of 300 give -50, so 0 is entered.
                    _estPayForm.sprPart4_Sheet1.Cells[10, i].Value = payments - totalUnderPay < 0 ? 0 : payments - totalUnderPay;
                }
                _estPayForm.sprPart4_Sheet1.Cells[10, i].BackColor = _color2Light;
                _estPayForm.sprPart4_Sheet1.Cells[10, i].Locked = true;
                // Line r+6 is skipped in the first column and in the last active column, whose
                // index is installmentperiods+2. In the other columns it is line r+4 minus line
                // r+3, but only when line r+5 is zero.
                if (i == 3 ||  i + 1 == installmentperiods + 3)
                {
                    _estPayForm.sprPart4_Sheet1.Cells[11, i].BackColor = _color2Light;
                }
                else
                {
                    payments = GetCellDouble(_estPayForm.sprPart4_Sheet1.Cells[8, i].Value);
                    totalUnderPay = GetCellDouble(_estPayForm.sprPart4_Sheet1.Cells[9, j].Value);
                    credElec = GetCellDouble(_estPayForm.sprPart4_Sheet1.Cells[10, j].Value);
                    // DataUtil.CompareDoubles is applied to line r+5 and 0 with a precision
                    // argument of 2.
                    _estPayForm.sprPart4_Sheet1.Cells[11, j].Value = DataUtil.CompareDoubles(credElec,0,2) ? totalUnderPay - payments : 0;
                    _estPayForm.sprPart4_Sheet1.Cells[11, j].BackColor = _color2Light;
                }
                _estPayForm.sprPart4_Sheet1.Cells[11, i].Locked = true;
                // Line r+7, the underpayment, is the required installment (row 2) minus line r+5
                // (row 10), or 0 when line r+5 is larger. Example: required 250 and line r+5 of
                // 300 give 0.
                payments = GetCellDouble(_estPayForm.sprPart4_Sheet1.Cells[2, i].Value);
                totalUnderPay = GetCellDouble(_estPayForm.sprPart4_Sheet1.Cells[10, i].Value);
                _estPayForm.sprPart4_Sheet1.Cells[12, i].Value = totalUnderPay <= payments ? payments - totalUnderPay : 0;
                _estPayForm.sprPart4_Sheet1.Cells[12, i].BackColor = _color2Light;
                _estPayForm.sprPart4_Sheet1.Cells[12, i].Locked = true;
                // Line r+8, the overpayment, is left blank in the last active column for 1998 and
                // later forms. Elsewhere it is line r+5 minus the required installment when
                // positive. Example: 300 - 250 = 50, which the next column carries into line r+2.
                if (i + 1 == installmentperiods + 3 && _formYear >= 1998)
                {
                    _estPayForm.sprPart4_Sheet1.Cells[13, i].BackColor = _color2Light;
                }
                else
                {
                    _estPayForm.sprPart4_Sheet1.Cells[13, i].Value = payments < totalUnderPay ? totalUnderPay - payments : 0;
                    _estPayForm.sprPart4_Sheet1.Cells[13, i].BackColor = _color2Light;
                }
                _estPayForm.sprPart4_Sheet1.Cells[13, i].Locked = true;

            }
            // Row 14 shows payments made after the last installment date. All four installment
            // columns are shaded and locked, and only column (d) gets a value.
            cntRow = 14;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = " ";
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 1].Value = "Payments after last installment date. ";
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = " ";
            for (int i = 3; i < 7; i++)
            { 
                _estPayForm.sprPart4_Sheet1.Cells[cntRow, i].BackColor = _color2Light;
                _estPayForm.sprPart4_Sheet1.Cells[cntRow, i].Locked = true;
            }
            payments = 0;
            // Payments recorded under quarter 5 are the post-deadline ones, summed through
            // TxnFiltered the same way as the quarterly payments.
            if (_IC.DMIPenEstPayInd.PenEstIndPayments.Select("ModNo=" + _modNo + " and Quarter = 5").Length > 0)
            {
                foreach (DataRow erow in _IC.DMIPenEstPayInd.PenEstIndPayments.Select("ModNo=" + _modNo + " and Quarter = 5"))
                {
                    TypedDataSets.dsPenEstPayInd.PenEstIndPaymentsRow rowAfter = (TypedDataSets.dsPenEstPayInd.PenEstIndPaymentsRow)erow;
                    payments += TxnFiltered.FindByModNoTxnNo(_modNo, rowAfter.TxnNo).TxnAMT;
                }
             }   
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 6].Value = PositiveOrZero(payments * -1);
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 6].Locked = true;
            // Row 14's button has its own cell type instance, separate from the one shared by rows
            // 4 to 6.
            ButtonCellType ctButton = new ButtonCellType();
            ctButton.Text = "...";
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 7].CellType = ctButton;
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 7].Font = new Font("Arial", 9, FontStyle.Bold);
            _estPayForm.sprPart4_Sheet1.Cells[cntRow, 7].Locked = false;


            // For farmers, rows 2, 3 and 12 are renumbered to fixed line numbers by form year, and
            // rows 7 to 11, 13 and 14 are hidden. Their values are still computed above, only not
            // shown.
            if (_penEstIndCalc.Farmer == 1)
            {
                // Each year band sets three consecutive numbers on rows 2, 3 and 12: for example
                // 13, 14 and 15 up to 1997, or 11, 12 and 13 from 2009 on.
                if (_formYear <= 1997)
                {
                    cntRow = 2;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = 13;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = 13;

                    cntRow = 3;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = 14;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = 14;

                    _estPayForm.sprPart4_Sheet1.Rows[7].Visible = false;
                    _estPayForm.sprPart4_Sheet1.Rows[8].Visible = false;
                    _estPayForm.sprPart4_Sheet1.Rows[9].Visible = false;
                    _estPayForm.sprPart4_Sheet1.Rows[10].Visible = false;
                    _estPayForm.sprPart4_Sheet1.Rows[11].Visible = false;

                    cntRow = 12;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = 15;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = 15;
                    _estPayForm.sprPart4_Sheet1.Rows[13].Visible = false;
                    _estPayForm.sprPart4_Sheet1.Rows[14].Visible = false;
                }
                else if (DataUtil.Between(_formYear, 1998, 2001))
                {
                    cntRow = 2;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = 14;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = 14;

                    cntRow = 3;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = 15;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = 15;

                    _estPayForm.sprPart4_Sheet1.Rows[7].Visible = false;
                    _estPayForm.sprPart4_Sheet1.Rows[8].Visible = false;
                    _estPayForm.sprPart4_Sheet1.Rows[9].Visible = false;
                    _estPayForm.sprPart4_Sheet1.Rows[10].Visible = false;
                    _estPayForm.sprPart4_Sheet1.Rows[11].Visible = false;

                    cntRow = 12;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = 16;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = 16;
                    _estPayForm.sprPart4_Sheet1.Rows[13].Visible = false;
                    _estPayForm.sprPart4_Sheet1.Rows[14].Visible = false;
                }
                else if (DataUtil.Between(_formYear, 2002, 2006))
                {
                    cntRow = 2;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = 15;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = 15;

                    cntRow = 3;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = 16;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = 16;

                    _estPayForm.sprPart4_Sheet1.Rows[7].Visible = false;
                    _estPayForm.sprPart4_Sheet1.Rows[8].Visible = false;
                    _estPayForm.sprPart4_Sheet1.Rows[9].Visible = false;
                    _estPayForm.sprPart4_Sheet1.Rows[10].Visible = false;
                    _estPayForm.sprPart4_Sheet1.Rows[11].Visible = false;

                    cntRow = 12;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = 17;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = 17;
                    _estPayForm.sprPart4_Sheet1.Rows[13].Visible = false;
                    _estPayForm.sprPart4_Sheet1.Rows[14].Visible = false;

                }
                else if (_formYear == 2007)
                {
                    cntRow = 2;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = 16;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = 16;

                    cntRow = 3;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = 17;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = 17;

                    _estPayForm.sprPart4_Sheet1.Rows[7].Visible = false;
                    _estPayForm.sprPart4_Sheet1.Rows[8].Visible = false;
                    _estPayForm.sprPart4_Sheet1.Rows[9].Visible = false;
                    _estPayForm.sprPart4_Sheet1.Rows[10].Visible = false;
                    _estPayForm.sprPart4_Sheet1.Rows[11].Visible = false;

                    cntRow = 12;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = 18;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = 18;
                    _estPayForm.sprPart4_Sheet1.Rows[13].Visible = false;
                    _estPayForm.sprPart4_Sheet1.Rows[14].Visible = false;

                }
                else if (_formYear == 2008)
                {
                    cntRow = 2;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = 18;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = 18;

                    cntRow = 3;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = 19;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = 19;

                    _estPayForm.sprPart4_Sheet1.Rows[7].Visible = false;
                    _estPayForm.sprPart4_Sheet1.Rows[8].Visible = false;
                    _estPayForm.sprPart4_Sheet1.Rows[9].Visible = false;
                    _estPayForm.sprPart4_Sheet1.Rows[10].Visible = false;
                    _estPayForm.sprPart4_Sheet1.Rows[11].Visible = false;

                    cntRow = 12;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = 20;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = 20;
                    _estPayForm.sprPart4_Sheet1.Rows[13].Visible = false;
                    _estPayForm.sprPart4_Sheet1.Rows[14].Visible = false;
                }
                else if (_formYear >= 2009)
                {
                    cntRow = 2;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = 11;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = 11;

                    cntRow = 3;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = 12;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = 12;

                    _estPayForm.sprPart4_Sheet1.Rows[7].Visible = false;
                    _estPayForm.sprPart4_Sheet1.Rows[8].Visible = false;
                    _estPayForm.sprPart4_Sheet1.Rows[9].Visible = false;
                    _estPayForm.sprPart4_Sheet1.Rows[10].Visible = false;
                    _estPayForm.sprPart4_Sheet1.Rows[11].Visible = false;

                    cntRow = 12;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 0].Value = 13;
                    _estPayForm.sprPart4_Sheet1.Cells[cntRow, 2].Value = 13;
                    _estPayForm.sprPart4_Sheet1.Rows[13].Visible = false;
                    _estPayForm.sprPart4_Sheet1.Rows[14].Visible = false;
                }
            }
            else
            {
                // The initial reset never restores row visibility, so a non-farmer load must
                // re-show the rows a previous farmer load may have hidden.
                _estPayForm.sprPart4_Sheet1.Rows[7].Visible = true;
                _estPayForm.sprPart4_Sheet1.Rows[8].Visible = true;
                _estPayForm.sprPart4_Sheet1.Rows[9].Visible = true;
                _estPayForm.sprPart4_Sheet1.Rows[10].Visible = true;
                _estPayForm.sprPart4_Sheet1.Rows[11].Visible = true;
                _estPayForm.sprPart4_Sheet1.Rows[13].Visible = true;
                _estPayForm.sprPart4_Sheet1.Rows[14].Visible = true;
            }
        }
    }
}
