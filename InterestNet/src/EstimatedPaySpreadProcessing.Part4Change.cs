/*
 * Applies one edited cell of the sprPart4_Sheet1 grid to the in-memory installment record. When
 * _penNo is 101001 it uses the _penEstCompCalc record and the DMIPenEstPayCorp tables; otherwise
 * it uses _penEstIndCalc and DMIPenEstPayInd. Row 1 holds installment due dates, which are checked
 * against the neighbouring columns and stored in InstDueDT1–4 or the deferred slot InstDueDT6. Row
 * 2 holds exception amounts, and rows 4, 5 and 6 hold sign-flipped overpayment, credit-elect and
 * withholding overrides; some of these edits delete matching detail rows for _modNo. After any
 * accepted edit, installmentperiods is recounted, the Part 2 grid is reloaded, and Save and Cancel
 * are enabled.
 */
namespace InterestNet
{
    using DMICustomMessageBox;
    using FarPoint.Win.Spread;
    using FarPoint.Win.Spread.CellType;
    using processINF;
    using System;
    using System.Data;
    using System.Globalization;
    using System.Windows.Forms;
    using TypedDataSets;

    public sealed partial class EstimatedPaySpreadProcessing
    {
        #region Spreadsheet Event Handlers

        /// <summary>
        /// Expects row and col to locate the edited cell, whose new value is already in the sheet.
        /// Installment columns start at grid column 3, so column col is installment position col -
        /// 2. Rows other than 1, 2, 4, 5 and 6 change nothing in the record, but they still reach
        /// the recount, the reload and the enabling of Save and Cancel at the end.
        /// </summary>
        public void sprdPart4Change(int row, int col)
        {
            // quarter is never reassigned. It is used only as the row index of the due-date row
            // when rows 2, 4 and 6 read the date above the edited amount.
            int quarter = 1;
            // quartertochange selects the field set to write. 1–4 mean InstDueDT1–4 and their
            // amounts, 6 means the deferred slot, 0 means no column matched, and -1 marks the row
            // 5 credit-elect edit, which has no quarter.
            int quartertochange = 0;
            // toWith is the quarter slot that the row 6 copy loop writes another column's
            // withholding into. It uses the same 1–4 and 6 numbering as quartertochange.
            int toWith = 0;
            // The date locals start at DateTime.MaxValue. Each one that is compared is first
            // assigned from the grid or from _taxYearEnd on the path that reads it.
            DateTime maxDate = DateTime.MaxValue;
            DateTime minDate = DateTime.MaxValue;
            DateTime input = DateTime.MaxValue;
            DateTime newval = DateTime.MaxValue;
            // ExcAmt briefly carries the deferred slot's exception amount while it is moved into
            // the quarter that absorbs it.
            double ExcAmt = 0;
            double amt = 0;
            // otherAmt holds the sign-flipped withholding of a column other than the edited one
            // during the row 6 copy loop.
            double otherAmt = 0;
            // The two branches are parallel. This one reads and writes _penEstCompCalc and the
            // DMIPenEstPayCorp tables and reloads through LoadPart2InstallmentGrid. The else
            // branch does the same with _penEstIndCalc, DMIPenEstPayInd and the Ind loaders, with
            // small differences noted there.
            if (_penNo == 101001)
            {
                // Row 1 is the due-date row. Changing a date there can also create or remove the
                // deferred installment kept in InstDueDT6.
                if (row == 1)
                {
                    // _defper == col - 2 means the edited column is the deferred one; for example,
                    // _defper 3 matches col 5. That date is derived from the others, so the cell
                    // is put back to InstDueDT6. The method then returns before the recount and
                    // reload.
                    if (_defper == (col + 1) - 3)
                    {
                        DMIMessageBox.Show(_estPayForm, "The " + DataUtil.IntDateToDateTime(this._penEstCompCalc.InstDueDT6).ToShortDateString() + " installment date is the deferred period and is a result of the other dates, it cannot be changed.", "DEFERRED INSTALLMENT PERIOD", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this._estPayForm.sprPart4_Sheet1.Cells[row, col].Value = DataUtil.IntDateToDateTime(this._penEstCompCalc.InstDueDT6);
                        return;
                    }
                    else
                    {
                        if (col == 3)
                        {
                            // The first installment column has no left neighbour. Its lower bound
                            // is one day after the point _perMonths months before _taxYearEnd.
                            // With _perMonths 12, maxDate is the day after the same calendar day a
                            // year before _taxYearEnd. Because input <= maxDate is rejected below,
                            // the earliest accepted date is one day later still.
                            DateTime setMax = this._taxYearEnd.AddMonths(_perMonths * -1);
                            maxDate = setMax.AddDays(1.0);
                        }
                        else
                        {
                            // Any later column is bounded below by the date now shown in the
                            // column to its left. This keeps the dates strictly increasing across
                            // the row.
                            maxDate = Convert.ToDateTime(this._estPayForm.sprPart4_Sheet1.Cells[row, col - 1].Value, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        // col + 1 == installmentperiods + 3 holds only for the last installment
                        // column, since the columns run from 3 to installmentperiods + 2. Its
                        // upper bound is the day after _taxYearEnd, so the last date may equal the
                        // year end itself.
                        if ((col + 1) == (installmentperiods + 3))
                        {
                            minDate = this._taxYearEnd.AddDays(1);
                        }
                        else
                        {
                            // Any other column is bounded above by the date currently in the
                            // column to its right.
                            minDate = Convert.ToDateTime(this._estPayForm.sprPart4_Sheet1.Cells[row, col + 1].Value, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        // input is the user's new value, read back from the edited cell.
                        input = Convert.ToDateTime(this._estPayForm.sprPart4_Sheet1.Cells[row, col].Value, System.Globalization.CultureInfo.InvariantCulture);
                        // Both bounds are exclusive: the date must be later than maxDate and
                        // earlier than minDate. The message shows them as the inclusive range
                        // maxDate + 1 day to minDate - 1 day.
                        if ((input <= maxDate) || (input >= minDate))
                        {
                            DMIMessageBox.Show(_estPayForm, "The input installment date does not fall within the allowable period of " + maxDate.AddDays(1).ToShortDateString() + " and " + minDate.AddDays(-1).ToShortDateString() + ".", "INVALID INSTALLMENT DATE", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            // A rejected cell is restored from the stored due date of the quarter
                            // its column represents. Columns 5 and 6 shift down one quarter when
                            // the deferred column lies to their left: col 5 with _defper 2 shows
                            // InstDueDT2, and col 6 with _defper 2 or 3 shows InstDueDT3.
                            if (col == 3)
                            {
                                this._estPayForm.sprPart4_Sheet1.Cells[row, col].Value = DataUtil.IntDateToDateTime(this._penEstCompCalc.InstDueDT1);
                            }
                            else if (col == 4)
                            {
                                this._estPayForm.sprPart4_Sheet1.Cells[row, col].Value = DataUtil.IntDateToDateTime(this._penEstCompCalc.InstDueDT2);
                            }
                            else if (col == 5)
                            {
                                this._estPayForm.sprPart4_Sheet1.Cells[row, col].Value = _defper == 2 ? DataUtil.IntDateToDateTime(this._penEstCompCalc.InstDueDT2) : DataUtil.IntDateToDateTime(this._penEstCompCalc.InstDueDT3);
                            }
                            else if (col == 6)
                            {
                                this._estPayForm.sprPart4_Sheet1.Cells[row, col].Value = _defper == 2 || _defper == 3 ?
                                    DataUtil.IntDateToDateTime(this._penEstCompCalc.InstDueDT3) : DataUtil.IntDateToDateTime(this._penEstCompCalc.InstDueDT4);
                            }
                            else if (col == 7)
                            {
                                this._estPayForm.sprPart4_Sheet1.Cells[row, col].Value = DataUtil.IntDateToDateTime(this._penEstCompCalc.InstDueDT4);
                            }
                            // Returning here skips the recount, the reload and the enabling of
                            // Save and Cancel. A rejected date therefore leaves the record and the
                            // buttons as they were.
                            return;
                        }
                        else
                        {
                            // _defper == col - 1 means the edited column sits just before the
                            // deferred one. Moving that date removes the deferred installment:
                            // InstDueDT6 and its overpayment and withholding overrides are
                            // cleared, and ExcAMT6 is added to the edited quarter. With _defper 3
                            // and col 4, quarter 2 takes the new date and ExcAMT2 grows by the old
                            // ExcAMT6.
                            if (_defper == (col + 1) - 2)
                            {
                                // Columns before the deferred one keep their own position number,
                                // so the quarter is simply col - 2.
                                if (col == 3)
                                {
                                    quartertochange = 1;
                                }
                                else if (col == 4)
                                {
                                    quartertochange = 2;
                                }
                                else if (col == 5)
                                {
                                    quartertochange = 3;
                                }
                                else if (col == 6)
                                {
                                    quartertochange = 4;
                                }
                                // Zeroing InstDueDT6 is what removes the deferred period from the
                                // installmentperiods recount at the end of the method.
                                this._penEstCompCalc.InstDueDT6 = 0;
                                this._penEstCompCalc.OverPayAMT6 = 0.0;
                                this._penEstCompCalc.OverWithAMT6 = 0.0;
                                // An exception amount is moved only when CompareDoubles does not
                                // report it equal to zero. It is added to the receiving quarter's
                                // ExcAMT rather than written over it, so both amounts are kept;
                                // for example, 100 already in ExcAMT2 plus 40 from ExcAMT6 gives
                                // 140.
                                if (DataUtil.CompareDoubles(this._penEstCompCalc.ExcAMT6, 0.0) == false)
                                {
                                    ExcAmt = this._penEstCompCalc.ExcAMT6;
                                    this._penEstCompCalc.ExcAMT6 = 0.0;
                                    if (col == 3)
                                    {
                                        this._penEstCompCalc.ExcAMT1 = this._penEstCompCalc.ExcAMT1 + ExcAmt;
                                    }
                                    else if (col == 4)
                                    {
                                        this._penEstCompCalc.ExcAMT2 = this._penEstCompCalc.ExcAMT2 + ExcAmt;
                                    }
                                    else if (col == 5)
                                    {
                                        this._penEstCompCalc.ExcAMT3 = this._penEstCompCalc.ExcAMT3 + ExcAmt;
                                    }
                                    else if (col == 6)
                                    {
                                        this._penEstCompCalc.ExcAMT4 = this._penEstCompCalc.ExcAMT4 + ExcAmt;
                                    }
                                }
                            }
                            else
                            {
                                // Here the quarter depends on whether the deferred column lies to
                                // the left. With _defper 2, col 5 is quarter 2 and col 6 is
                                // quarter 3. With _defper 3, col 6 is quarter 3. Col 7 is quarter
                                // 4 in every case.
                                if (col == 3)
                                {
                                    quartertochange = 1;
                                }
                                else if (col == 4)
                                {
                                    quartertochange = 2;
                                }
                                else if (col == 5)
                                {
                                    quartertochange = _defper == 2 ? 2 : 3;
                                }
                                else if (col == 6)
                                {
                                    quartertochange = _defper == 2 || _defper == 3 ? 3 : 4;
                                }
                                else if (col == 7)
                                {
                                    quartertochange = 4;
                                }
                                // A new date of month 9, day 15 in a year not below 0x7d3 also
                                // sets InstDueDT6 to day 1 of month 10 of that year. The recount
                                // below then includes that deferred period.
                                if ((((input.Month == 9) && (input.Day == 15)) && (input.Year >= 0x7d3)))
                                {
                                    DateTime change = new DateTime(input.Year, 10, 1);
                                    this._penEstCompCalc.InstDueDT6 = DataUtil.DateTimeToIntDate(change);
                                }
                            }
                            // The accepted date is stored in the integer form produced by
                            // DataUtil.DateTimeToIntDate, in the slot chosen above. A
                            // quartertochange of 0 matches no branch and writes nothing.
                            if (quartertochange == 1)
                            {
                                this._penEstCompCalc.InstDueDT1 = DataUtil.DateTimeToIntDate(input);
                            }
                            else if (quartertochange == 2)
                            {
                                this._penEstCompCalc.InstDueDT2 = DataUtil.DateTimeToIntDate(input);
                            }
                            else if (quartertochange == 3)
                            {
                                this._penEstCompCalc.InstDueDT3 = DataUtil.DateTimeToIntDate(input);
                            }
                            else if (quartertochange == 4)
                            {
                                this._penEstCompCalc.InstDueDT4 = DataUtil.DateTimeToIntDate(input);
                            }
                            else if (quartertochange == 6)
                            {
                                this._penEstCompCalc.InstDueDT6 = DataUtil.DateTimeToIntDate(input);
                            }
                        }
                    }
                }
                else
                {
                    // Rows 2, 4 and 6 find their quarter from the date in row 1 of the same
                    // column. That date is matched against InstDueDT1–4 in order; a date matching
                    // none of them is taken as the deferred slot 6.
                    if (row == 2)
                    {
                        // Exception amounts keep the sign shown in the grid, unlike the overrides
                        // in rows 4, 5 and 6.
                        amt = this.GetCellDouble(this._estPayForm.sprPart4_Sheet1.Cells[row, col].Value);
                        input = Convert.ToDateTime(this._estPayForm.sprPart4_Sheet1.Cells[quarter, col].Value, System.Globalization.CultureInfo.InvariantCulture);
                        // The first equal stored date wins. Two quarters holding the same date
                        // would therefore both resolve to the lower-numbered one.
                        if (DataUtil.IntDateToDateTime(this._penEstCompCalc.InstDueDT1) == input)
                        {
                            quartertochange = 1;
                        }
                        else if (DataUtil.IntDateToDateTime(this._penEstCompCalc.InstDueDT2) == input)
                        {
                            quartertochange = 2;
                        }
                        else if (DataUtil.IntDateToDateTime(this._penEstCompCalc.InstDueDT3) == input)
                        {
                            quartertochange = 3;
                        }
                        else if (DataUtil.IntDateToDateTime(this._penEstCompCalc.InstDueDT4) == input)
                        {
                            quartertochange = 4;
                        }
                        else
                        {
                            quartertochange = 6;
                        }
                        // Entering any exception amount marks the computation as overridden. The
                        // label is shown unless _exceptioncode is 10.
                        this._exceptionOverride = true;
                        this._estPayProc.lblExceptionOverride.Visible = this._exceptionOverride && (this._exceptioncode != 10);
                        // An ExcNo of 8 or less is raised by 10, and a value above 8 is kept, so
                        // repeated edits do not keep adding. For example, 3 becomes 13 and stays
                        // 13 on the next edit, 8 becomes 18, and 9 stays 9.
                        int tmpException = ((this._penEstCompCalc.ExcNo > 8) ? this._penEstCompCalc.ExcNo : (this._penEstCompCalc.ExcNo + 10));
                        this._penEstCompCalc.ExcNo = tmpException;
                        // The edited amount replaces the whole exception amount of the matched
                        // quarter; nothing is added to the previous value.
                        if (quartertochange == 1)
                        {
                            this._penEstCompCalc.ExcAMT1 = amt;
                        }
                        else if (quartertochange == 2)
                        {
                            this._penEstCompCalc.ExcAMT2 = amt;
                        }
                        else if (quartertochange == 3)
                        {
                            this._penEstCompCalc.ExcAMT3 = amt;
                        }
                        else if (quartertochange == 4)
                        {
                            this._penEstCompCalc.ExcAMT4 = amt;
                        }
                        else if (quartertochange == 6)
                        {
                            this._penEstCompCalc.ExcAMT6 = amt;
                        }
                    }
                    else if (row == 4)
                    {
                        // Overpayment amounts are stored with the opposite sign to the cell. A
                        // cell of -250 stores 250, and a cell of 75 stores -75.
                        amt = this.GetCellDouble(this._estPayForm.sprPart4_Sheet1.Cells[row, col].Value)* -1;
                        input = Convert.ToDateTime(this._estPayForm.sprPart4_Sheet1.Cells[quarter, col].Value, System.Globalization.CultureInfo.InvariantCulture);
                        if (DataUtil.IntDateToDateTime(this._penEstCompCalc.InstDueDT1) == input)
                        {
                            quartertochange = 1;
                        }
                        else if (DataUtil.IntDateToDateTime(this._penEstCompCalc.InstDueDT2) == input)
                        {
                            quartertochange = 2;
                        }
                        else if (DataUtil.IntDateToDateTime(this._penEstCompCalc.InstDueDT3) == input)
                        {
                            quartertochange = 3;
                        }
                        else if (DataUtil.IntDateToDateTime(this._penEstCompCalc.InstDueDT4) == input)
                        {
                            quartertochange = 4;
                        }
                        else
                        {
                            quartertochange = 6;
                        }
                        // Select returns an array snapshot, so each payment detail row can be
                        // deleted inside the loop without disturbing the iteration. Only rows for
                        // this _modNo whose Quarter equals the resolved quarter are removed, using
                        // 6 for the deferred slot.
                        foreach (dsPenEstPayCorp.PenEstCorpPaymentsRow PenEstCorpPaymentsRow in this._IC.DMIPenEstPayCorp.PenEstCorpPayments.Select("ModNo=" + this._modNo.ToString() + " and Quarter=" + quartertochange.ToString()))
                        {
                            ((DataRow)PenEstCorpPaymentsRow).Delete();
                        }
                        // The sign-flipped amount then goes to the matched quarter's OverPayAMT
                        // field; the other quarters' overpayment overrides are left as they were.
                        if (quartertochange == 1)
                        {
                            this._penEstCompCalc.OverPayAMT1 = amt;
                        }
                        else if (quartertochange == 2)
                        {
                            this._penEstCompCalc.OverPayAMT2 = amt;
                        }
                        else if (quartertochange == 3)
                        {
                            this._penEstCompCalc.OverPayAMT3 = amt;
                        }
                        else if (quartertochange == 4)
                        {
                            this._penEstCompCalc.OverPayAMT4 = amt;
                        }
                        else if (quartertochange == 6)
                        {
                            this._penEstCompCalc.OverPayAMT6 = amt;
                        }
                    }
                    else if (row == 5)
                    {
                        // Row 5 is one credit-elect figure for the whole record, not one per
                        // quarter. It is sign-flipped into OverCEAmt, and OverrideCE is set to 1.
                        // Every PenEstCorpCredElec row for _modNo is deleted, and quartertochange
                        // becomes -1 because no quarter applies.
                        amt = this.GetCellDouble(this._estPayForm.sprPart4_Sheet1.Cells[row, col].Value)* -1;
                        this._penEstCompCalc.OverCEAmt = amt;
                        this._penEstCompCalc.OverrideCE = 1;
                        quartertochange = -1;
                        foreach (dsPenEstPayCorp.PenEstCorpCredElecRow penEstCorpCredElecRow in this._IC.DMIPenEstPayCorp.PenEstCorpCredElec.Select("ModNo=" + this._modNo.ToString()))
                        {
                            ((DataRow)penEstCorpCredElecRow).Delete();
                        }
                    }
                    else if (row == 6)
                    {
                        // Withholding overrides are sign-flipped like overpayments. The quarter
                        // comes from the row 1 date in this column, as for rows 2 and 4.
                        amt = this.GetCellDouble(this._estPayForm.sprPart4_Sheet1.Cells[row, col].Value)* -1;
                        input = Convert.ToDateTime(this._estPayForm.sprPart4_Sheet1.Cells[quarter, col].Value, System.Globalization.CultureInfo.InvariantCulture);
                        if (DataUtil.IntDateToDateTime(this._penEstCompCalc.InstDueDT1) == input)
                        {
                            quartertochange = 1;
                        }
                        else if (DataUtil.IntDateToDateTime(this._penEstCompCalc.InstDueDT2) == input)
                        {
                            quartertochange = 2;
                        }
                        else if (DataUtil.IntDateToDateTime(this._penEstCompCalc.InstDueDT3) == input)
                        {
                            quartertochange = 3;
                        }
                        else if (DataUtil.IntDateToDateTime(this._penEstCompCalc.InstDueDT4) == input)
                        {
                            quartertochange = 4;
                        }
                        else
                        {
                            quartertochange = 6;
                        }
                        // When withholding detail rows exist for _modNo, they are all about to be
                        // deleted. Every other column's displayed withholding is copied first into
                        // its OverWithAMT field, so those columns keep the amounts they show.
                        if (this._IC.DMIPenEstPayCorp.PenEstCorpWith.Select("ModNo=" + this._modNo.ToString()).Length > 0)
                        {
                            // The loop uses the installmentperiods value from before this edit's
                            // recount. It covers columns 3 to installmentperiods + 2 and skips the
                            // edited column.
                            for (int i = 0; i < installmentperiods; i++)
                            {
                                int adj = i + 3;
                                if (col != adj)
                                {
                                    otherAmt = this.GetCellDouble(this._estPayForm.sprPart4_Sheet1.Cells[row, adj].Value) * -1;
                                    // With _defper 2 and five periods, positions 1 to 5 go to
                                    // slots 1, 6, 2, 3 and 4. With _defper 0, every position keeps
                                    // its own number, so positions 1 to 4 write OverWithAMT1 to
                                    // OverWithAMT4.
                                    if ((i + 1) == _defper)
                                    {
                                        toWith = 6;
                                    }
                                    else if ((i + 1) < _defper || _defper == 0)
                                    {
                                        toWith = i + 1;
                                    }
                                    else
                                    {
                                        toWith = i;
                                    }
                                    if (toWith == 1)
                                    {
                                        this._penEstCompCalc.OverWithAMT1 = otherAmt;
                                    }
                                    else if (toWith == 2)
                                    {
                                        this._penEstCompCalc.OverWithAMT2 = otherAmt;
                                    }
                                    else if (toWith == 3)
                                    {
                                        this._penEstCompCalc.OverWithAMT3 = otherAmt;
                                    }
                                    else if (toWith == 4)
                                    {
                                        this._penEstCompCalc.OverWithAMT4 = otherAmt;
                                    }
                                    else if (toWith == 6)
                                    {
                                        this._penEstCompCalc.OverWithAMT6 = otherAmt;
                                    }
                                }
                            }
                            // Only after the other columns are copied are the withholding rows
                            // deleted. All of them for _modNo go, not just one quarter's as with
                            // payments.
                            foreach (dsPenEstPayCorp.PenEstCorpWithRow PenEstCorpWithRow in this._IC.DMIPenEstPayCorp.PenEstCorpWith.Select("ModNo=" + this._modNo.ToString()))
                            {
                                ((DataRow)PenEstCorpWithRow).Delete();
                            }
                        }
                        // The edited column's own amount goes to the quarter resolved from its
                        // date. The copy loop skipped this column, so nothing overwrites it.
                        if (quartertochange == 1)
                        {
                            this._penEstCompCalc.OverWithAMT1 = amt;
                        }
                        else if (quartertochange == 2)
                        {
                            this._penEstCompCalc.OverWithAMT2 = amt;
                        }
                        else if (quartertochange == 3)
                        {
                            this._penEstCompCalc.OverWithAMT3 = amt;
                        }
                        else if (quartertochange == 4)
                        {
                            this._penEstCompCalc.OverWithAMT4 = amt;
                        }
                        else if (quartertochange == 6)
                        {
                            this._penEstCompCalc.OverWithAMT6 = amt;
                        }
                    }
                }
                // installmentperiods is rebuilt as the number of nonzero due dates among
                // InstDueDT1–4 and InstDueDT6, so it ranges from 0 to 5. Four quarterly dates plus
                // a deferred date give 5, and clearing InstDueDT6 above drops the count to 4. The
                // last-column bound and the row 6 loop read this count on the next edit.
                this.installmentperiods = 0;
                this.installmentperiods = this.installmentperiods + ((this._penEstCompCalc.InstDueDT1 == 0) ? 0 : 1);
                this.installmentperiods = this.installmentperiods + ((this._penEstCompCalc.InstDueDT2 == 0) ? 0 : 1);
                this.installmentperiods = this.installmentperiods + ((this._penEstCompCalc.InstDueDT3 == 0) ? 0 : 1);
                this.installmentperiods = this.installmentperiods + ((this._penEstCompCalc.InstDueDT4 == 0) ? 0 : 1);
                this.installmentperiods = this.installmentperiods + ((this._penEstCompCalc.InstDueDT6 == 0) ? 0 : 1);
                // The installment grid is redrawn from the updated record. Save and Cancel are
                // enabled after every edit that reaches this point, including one on a row that
                // changed nothing.
                this.LoadPart2InstallmentGrid();
                this._estPayForm.SaveEnabled = true;
                this._estPayForm.CancelEnabled = true;
            }
            else
            {
                // The same flow applies to _penEstIndCalc and the DMIPenEstPayInd tables. It
                // differs in the upper bound of the last date column and in an extra reload after
                // a row 6 edit.
                if (row == 1)
                {
                    // The deferred column cannot be edited here either; it is restored from
                    // _penEstIndCalc.InstDueDT6 before returning.
                    if (_defper == (col + 1) - 3)
                    {
                        DMIMessageBox.Show(_estPayForm, "The " + DataUtil.IntDateToDateTime(this._penEstIndCalc.InstDueDT6).ToShortDateString() + " installment date is the deferred period and is a result of the other dates, it cannot be changed.", "DEFERRED INSTALLMENT PERIOD", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this._estPayForm.sprPart4_Sheet1.Cells[row, col].Value = DataUtil.IntDateToDateTime(this._penEstIndCalc.InstDueDT6);
                        return;
                    }
                    else
                    {
                        if (col == 3)
                        {
                            // The first column's lower bound is built the same way as in the other
                            // branch, from _taxYearEnd and _perMonths.
                            DateTime setMax = this._taxYearEnd.AddMonths(_perMonths * -1);
                            maxDate = setMax.AddDays(1.0);
                        }
                        else
                        {
                            maxDate = Convert.ToDateTime(this._estPayForm.sprPart4_Sheet1.Cells[row, col - 1].Value, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        // Here the last column is found from the sheet's ColumnCount rather than
                        // from installmentperiods. Its upper bound is _taxYearEnd itself, so the
                        // last date must fall strictly before the year end.
                        if (col == (this._estPayForm.sprPart4_Sheet1.ColumnCount - 1))
                        {
                            minDate = this._taxYearEnd;
                        }
                        else
                        {
                            minDate = Convert.ToDateTime(this._estPayForm.sprPart4_Sheet1.Cells[row, col + 1].Value, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        input = Convert.ToDateTime(this._estPayForm.sprPart4_Sheet1.Cells[row, col].Value, System.Globalization.CultureInfo.InvariantCulture);
                        // These bounds are exclusive as well. With minDate equal to _taxYearEnd,
                        // the message's upper date is the day before the year end.
                        if ((input <= maxDate) || (input >= minDate))
                        {
                            DMIMessageBox.Show(_estPayForm, "The input installment date does not fall within the allowable period of " + maxDate.AddDays(1).ToShortDateString() + " and " + minDate.AddDays(-1).ToShortDateString() + ".", "INVALID INSTALLMENT DATE", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            // The rejected cell is restored from the matching _penEstIndCalc due
                            // date, using the same column-to-quarter shift as the other branch.
                            if (col == 3)
                            {
                                this._estPayForm.sprPart4_Sheet1.Cells[row, col].Value = DataUtil.IntDateToDateTime(this._penEstIndCalc.InstDueDT1);
                            }
                            else if (col == 4)
                            {
                                this._estPayForm.sprPart4_Sheet1.Cells[row, col].Value = DataUtil.IntDateToDateTime(this._penEstIndCalc.InstDueDT2);
                            }
                            else if (col == 5)
                            {
                                this._estPayForm.sprPart4_Sheet1.Cells[row, col].Value = _defper == 2 ? DataUtil.IntDateToDateTime(this._penEstIndCalc.InstDueDT2) : DataUtil.IntDateToDateTime(this._penEstIndCalc.InstDueDT3);
                            }
                            else if (col == 6)
                            {
                                this._estPayForm.sprPart4_Sheet1.Cells[row, col].Value = _defper == 2 || _defper == 3 ?
                                    DataUtil.IntDateToDateTime(this._penEstIndCalc.InstDueDT3) : DataUtil.IntDateToDateTime(this._penEstIndCalc.InstDueDT4);
                            }
                            else if (col == 7)
                            {
                                this._estPayForm.sprPart4_Sheet1.Cells[row, col].Value = DataUtil.IntDateToDateTime(this._penEstIndCalc.InstDueDT4);
                            }
                            // This return also skips the recount, the reloads and the button
                            // changes.
                            return;
                        }
                        else
                        {
                            // Editing the column just before the deferred one removes the deferred
                            // installment from _penEstIndCalc. It clears InstDueDT6 with its
                            // overrides and adds a nonzero ExcAMT6 to the edited quarter.
                            if (_defper == (col + 1) - 2)
                            {
                                if (col == 3)
                                {
                                    quartertochange = 1;
                                }
                                else if (col == 4)
                                {
                                    quartertochange = 2;
                                }
                                else if (col == 5)
                                {
                                    quartertochange = 3;
                                }
                                else if (col == 6)
                                {
                                    quartertochange = 4;
                                }
                                this._penEstIndCalc.InstDueDT6 = 0;
                                this._penEstIndCalc.OverPayAMT6 = 0.0;
                                this._penEstIndCalc.OverWithAMT6 = 0.0;
                                if (DataUtil.CompareDoubles(this._penEstIndCalc.ExcAMT6, 0.0) == false)
                                {
                                    ExcAmt = this._penEstIndCalc.ExcAMT6;
                                    this._penEstIndCalc.ExcAMT6 = 0.0;
                                    if (col == 3)
                                    {
                                        this._penEstIndCalc.ExcAMT1 = this._penEstIndCalc.ExcAMT1 + ExcAmt;
                                    }
                                    else if (col == 4)
                                    {
                                        this._penEstIndCalc.ExcAMT2 = this._penEstIndCalc.ExcAMT2 + ExcAmt;
                                    }
                                    else if (col == 5)
                                    {
                                        this._penEstIndCalc.ExcAMT3 = this._penEstIndCalc.ExcAMT3 + ExcAmt;
                                    }
                                    else if (col == 6)
                                    {
                                        this._penEstIndCalc.ExcAMT4 = this._penEstIndCalc.ExcAMT4 + ExcAmt;
                                    }
                                }
                            }
                            else
                            {
                                // With the deferred column to the left, columns 5 and 6 move down
                                // one quarter, exactly as for the other record.
                                if (col == 3)
                                {
                                    quartertochange = 1;
                                }
                                else if (col == 4)
                                {
                                    quartertochange = 2;
                                }
                                else if (col == 5)
                                {
                                    quartertochange = _defper == 2 ? 2 : 3;
                                }
                                else if (col == 6)
                                {
                                    quartertochange = _defper == 2 || _defper == 3 ? 3 : 4;
                                }
                                else if (col == 7)
                                {
                                    quartertochange = 4;
                                }
                                // The month 9, day 15 rule that creates a deferred date on day 1
                                // of month 10 applies to this record as well.
                                if ((((input.Month == 9) && (input.Day == 15)) && (input.Year >= 0x7d3)))
                                {
                                    DateTime change = new DateTime(input.Year, 10, 1);
                                    this._penEstIndCalc.InstDueDT6 = DataUtil.DateTimeToIntDate(change);
                                }
                            }
                            // The new date is written in integer form to the chosen _penEstIndCalc
                            // due-date field.
                            if (quartertochange == 1)
                            {
                                this._penEstIndCalc.InstDueDT1 = DataUtil.DateTimeToIntDate(input);
                            }
                            else if (quartertochange == 2)
                            {
                                this._penEstIndCalc.InstDueDT2 = DataUtil.DateTimeToIntDate(input);
                            }
                            else if (quartertochange == 3)
                            {
                                this._penEstIndCalc.InstDueDT3 = DataUtil.DateTimeToIntDate(input);
                            }
                            else if (quartertochange == 4)
                            {
                                this._penEstIndCalc.InstDueDT4 = DataUtil.DateTimeToIntDate(input);
                            }
                            else if (quartertochange == 6)
                            {
                                this._penEstIndCalc.InstDueDT6 = DataUtil.DateTimeToIntDate(input);
                            }
                        }
                    }
                }
                else
                {
                    // The quarter for rows 2, 4 and 6 again comes from matching the row 1 date of
                    // the same column against InstDueDT1–4, with 6 for no match.
                    if (row == 2)
                    {
                        amt = this.GetCellDouble(this._estPayForm.sprPart4_Sheet1.Cells[row, col].Value);
                        input = Convert.ToDateTime(this._estPayForm.sprPart4_Sheet1.Cells[quarter, col].Value, System.Globalization.CultureInfo.InvariantCulture);
                        if (DataUtil.IntDateToDateTime(this._penEstIndCalc.InstDueDT1) == input)
                        {
                            quartertochange = 1;
                        }
                        else if (DataUtil.IntDateToDateTime(this._penEstIndCalc.InstDueDT2) == input)
                        {
                            quartertochange = 2;
                        }
                        else if (DataUtil.IntDateToDateTime(this._penEstIndCalc.InstDueDT3) == input)
                        {
                            quartertochange = 3;
                        }
                        else if (DataUtil.IntDateToDateTime(this._penEstIndCalc.InstDueDT4) == input)
                        {
                            quartertochange = 4;
                        }
                        else
                        {
                            quartertochange = 6;
                        }
                        // Editing an exception amount sets the override flag, and the label shows
                        // unless _exceptioncode is 10.
                        this._exceptionOverride = true;
                        this._estPayProc.lblExceptionOverride.Visible = this._exceptionOverride && (this._exceptioncode != 10);
                        // The same plus-10 rule applies to _penEstIndCalc.ExcNo: 0 becomes 10, 5
                        // becomes 15, and 12 stays 12.
                        int tmpException = ((this._penEstIndCalc.ExcNo > 8) ? this._penEstIndCalc.ExcNo : (this._penEstIndCalc.ExcNo + 10));
                        this._penEstIndCalc.ExcNo = tmpException;
                        if (quartertochange == 1)
                        {
                            this._penEstIndCalc.ExcAMT1 = amt;
                        }
                        else if (quartertochange == 2)
                        {
                            this._penEstIndCalc.ExcAMT2 = amt;
                        }
                        else if (quartertochange == 3)
                        {
                            this._penEstIndCalc.ExcAMT3 = amt;
                        }
                        else if (quartertochange == 4)
                        {
                            this._penEstIndCalc.ExcAMT4 = amt;
                        }
                        else if (quartertochange == 6)
                        {
                            this._penEstIndCalc.ExcAMT6 = amt;
                        }
                    }
                    else if (row == 4)
                    {
                        // The overpayment cell is sign-flipped before storing, as in the other
                        // branch.
                        amt = this.GetCellDouble(this._estPayForm.sprPart4_Sheet1.Cells[row, col].Value) * -1;
                        input = Convert.ToDateTime(this._estPayForm.sprPart4_Sheet1.Cells[quarter, col].Value, System.Globalization.CultureInfo.InvariantCulture);
                        if (DataUtil.IntDateToDateTime(this._penEstIndCalc.InstDueDT1) == input)
                        {
                            quartertochange = 1;
                        }
                        else if (DataUtil.IntDateToDateTime(this._penEstIndCalc.InstDueDT2) == input)
                        {
                            quartertochange = 2;
                        }
                        else if (DataUtil.IntDateToDateTime(this._penEstIndCalc.InstDueDT3) == input)
                        {
                            quartertochange = 3;
                        }
                        else if (DataUtil.IntDateToDateTime(this._penEstIndCalc.InstDueDT4) == input)
                        {
                            quartertochange = 4;
                        }
                        else
                        {
                            quartertochange = 6;
                        }
                        // Payment rows for this _modNo and resolved quarter are deleted from
                        // PenEstIndPayments before the override is written.
                        foreach (dsPenEstPayInd.PenEstIndPaymentsRow PenEstIndPaymentsRow in this._IC.DMIPenEstPayInd.PenEstIndPayments.Select("ModNo=" + this._modNo.ToString() + " and Quarter=" + quartertochange.ToString()))
                        {
                            ((DataRow)PenEstIndPaymentsRow).Delete();
                        }
                        if (quartertochange == 1)
                        {
                            this._penEstIndCalc.OverPayAMT1 = amt;
                        }
                        else if (quartertochange == 2)
                        {
                            this._penEstIndCalc.OverPayAMT2 = amt;
                        }
                        else if (quartertochange == 3)
                        {
                            this._penEstIndCalc.OverPayAMT3 = amt;
                        }
                        else if (quartertochange == 4)
                        {
                            this._penEstIndCalc.OverPayAMT4 = amt;
                        }
                        else if (quartertochange == 6)
                        {
                            this._penEstIndCalc.OverPayAMT6 = amt;
                        }
                    }
                    else if (row == 5)
                    {
                        // The single credit-elect override is sign-flipped into OverCEAmt with
                        // OverrideCE set to 1, and all PenEstIndCredElec rows for _modNo are
                        // deleted.
                        amt = this.GetCellDouble(this._estPayForm.sprPart4_Sheet1.Cells[row, col].Value)* -1;
                        this._penEstIndCalc.OverCEAmt = amt;
                        this._penEstIndCalc.OverrideCE = 1;
                        quartertochange = -1;
                        foreach (dsPenEstPayInd.PenEstIndCredElecRow penEstIndCredElecRow in this._IC.DMIPenEstPayInd.PenEstIndCredElec.Select("ModNo=" + this._modNo.ToString()))
                        {
                            ((DataRow)penEstIndCredElecRow).Delete();
                        }
                    }
                    else if (row == 6)
                    {
                        // Withholding is sign-flipped, and its quarter is resolved from the row 1
                        // date.
                        amt = this.GetCellDouble(this._estPayForm.sprPart4_Sheet1.Cells[row, col].Value)* -1;
                        input = Convert.ToDateTime(this._estPayForm.sprPart4_Sheet1.Cells[quarter, col].Value, System.Globalization.CultureInfo.InvariantCulture);
                        if (DataUtil.IntDateToDateTime(this._penEstIndCalc.InstDueDT1) == input)
                        {
                            quartertochange = 1;
                        }
                        else if (DataUtil.IntDateToDateTime(this._penEstIndCalc.InstDueDT2) == input)
                        {
                            quartertochange = 2;
                        }
                        else if (DataUtil.IntDateToDateTime(this._penEstIndCalc.InstDueDT3) == input)
                        {
                            quartertochange = 3;
                        }
                        else if (DataUtil.IntDateToDateTime(this._penEstIndCalc.InstDueDT4) == input)
                        {
                            quartertochange = 4;
                        }
                        else
                        {
                            quartertochange = 6;
                        }
                        // As above, the other columns' displayed amounts are saved into
                        // OverWithAMT fields before all PenEstIndWith rows for _modNo are deleted.
                        if (this._IC.DMIPenEstPayInd.PenEstIndWith.Select("ModNo=" + this._modNo.ToString()).Length > 0)
                        {
                            // The loop bound is the count from before this edit. With four periods
                            // and the edited column at col 4, columns 3, 5 and 6 are copied.
                            for (int i = 0; i < installmentperiods; i++)
                            {
                                int adj = i + 3;
                                if (col != adj)
                                {
                                    otherAmt = this.GetCellDouble(this._estPayForm.sprPart4_Sheet1.Cells[row, adj].Value) * -1;
                                    // Maps a grid position to a quarter field as in the corporate
                                    // branch: the deferred position goes to 6, positions before it
                                    // keep their number, and positions after it move down one.
                                    if ((i + 1) == _defper)
                                    {
                                        toWith = 6;
                                    }
                                    else if ((i + 1) < _defper || _defper == 0)
                                    {
                                        toWith = i + 1;
                                    }
                                    else
                                    {
                                        toWith = i;
                                    }
                                    if (toWith == 1)
                                    {
                                        this._penEstIndCalc.OverWithAMT1 = otherAmt;
                                    }
                                    else if (toWith == 2)
                                    {
                                        this._penEstIndCalc.OverWithAMT2 = otherAmt;
                                    }
                                    else if (toWith == 3)
                                    {
                                        this._penEstIndCalc.OverWithAMT3 = otherAmt;
                                    }
                                    else if (toWith == 4)
                                    {
                                        this._penEstIndCalc.OverWithAMT4 = otherAmt;
                                    }
                                    else if (toWith == 6)
                                    {
                                        this._penEstIndCalc.OverWithAMT6 = otherAmt;
                                    }
                                }
                            }
                            // Deleting after the loop ensures every other column's amount was read
                            // and stored first.
                            foreach (dsPenEstPayInd.PenEstIndWithRow PenEstIndWithRow in this._IC.DMIPenEstPayInd.PenEstIndWith.Select("ModNo=" + this._modNo.ToString()))
                            {
                                ((DataRow)PenEstIndWithRow).Delete();
                            }
                        }
                        // The edited column's amount is stored last, in the quarter resolved from
                        // its date.
                        if (quartertochange == 1)
                        {
                            this._penEstIndCalc.OverWithAMT1 = amt;
                        }
                        else if (quartertochange == 2)
                        {
                            this._penEstIndCalc.OverWithAMT2 = amt;
                        }
                        else if (quartertochange == 3)
                        {
                            this._penEstIndCalc.OverWithAMT3 = amt;
                        }
                        else if (quartertochange == 4)
                        {
                            this._penEstIndCalc.OverWithAMT4 = amt;
                        }
                        else if (quartertochange == 6)
                        {
                            this._penEstIndCalc.OverWithAMT6 = amt;
                        }
                    }
                }
                // The period count is rebuilt from the nonzero _penEstIndCalc due dates in the
                // same way, giving 0 to 5.
                this.installmentperiods = 0;
                this.installmentperiods = this.installmentperiods + ((this._penEstIndCalc.InstDueDT1 == 0) ? 0 : 1);
                this.installmentperiods = this.installmentperiods + ((this._penEstIndCalc.InstDueDT2 == 0) ? 0 : 1);
                this.installmentperiods = this.installmentperiods + ((this._penEstIndCalc.InstDueDT3 == 0) ? 0 : 1);
                this.installmentperiods = this.installmentperiods + ((this._penEstIndCalc.InstDueDT4 == 0) ? 0 : 1);
                this.installmentperiods = this.installmentperiods + ((this._penEstIndCalc.InstDueDT6 == 0) ? 0 : 1);
                // Only a withholding edit also reloads through LoadPart2GridInd. The installment
                // grid below is reloaded for every edit that gets here.
                if (row == 6)
                {
                    this.LoadPart2GridInd();
                }
                this.LoadPart2InstallmentGridInd();
                this._estPayForm.SaveEnabled = true;
                this._estPayForm.CancelEnabled = true;
            }
        }
        #endregion
    }
}
