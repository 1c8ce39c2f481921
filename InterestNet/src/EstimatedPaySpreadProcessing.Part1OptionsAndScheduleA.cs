/*
 * Turns a click on a Part 1 check box of the estimated payment form into stored calculation
 * settings, then refreshes the form's grids and buttons. When _penNo is 101001 the code works on
 * _penEstCompCalc and the PenEstCorp tables: the clicked box, read together with a partner box,
 * yields an exception code, and for form years from 2000 the Schedule A installments are
 * recalculated. Any other _penNo writes plain 0/1 flags to _penEstIndCalc. CalculateScheduleA runs
 * PenaltyPayFuncs over the Schedule A row for _modNo and leaves its result lines in
 * _schASpreadLines. The Schedule A paths return early when it sets _bailOut.
 */
using System;
using System.Windows.Forms;
using TypedDataSets;
using DMICustomMessageBox;

namespace InterestNet
{
    public sealed partial class EstimatedPaySpreadProcessing
    {
        /// <summary>
        /// Column 1 is the only column acted on; a click in any other column changes no stored
        /// value but still reloads the grids and enables Save and Cancel. Which rows mean what
        /// depends on _penNo and _formYear, and these branches must stay in step with the row
        /// layout the Load grid methods draw for that year.
        /// </summary>
        public void Part1OptionSelected(int row, int col)
        {
            // Set for the length of this handler. It is cleared only at the end of the method, so
            // the early returns after a failed Schedule A calculation leave it set.
            _callFromCheckBox = true;
            int firstCellVal = 0;
            int lastCellVal = 0;
            // Exception code built from the box states. Adding 10 records that _exceptionOverride
            // is on, so 2 becomes 12 under the override.
            int calCode = 0;
            // Set only by row 2 in form years from 1988. That row stores LargeCorp instead of a
            // code, and this flag later sends it down the installment recalculation path.
            bool indVis = false;

            // The cell's new state as 0 or 1. Convert.ToBoolean turns a null cell value into
            // false, so an empty cell counts as unticked.
            firstCellVal = Convert.ToBoolean(_estPayForm.sprPart1_Sheet1.Cells[row, col].Value) ? 1 : 0;

            if (_penNo == 101001)
            {
                if (_formYear >= 2003)
                {
                    // Rows 0 and 1 are read as a pair, each reading the other's current state. Row
                    // 0 alone gives 2 and row 1 alone gives 1, which is the reverse of the 1988 to
                    // 2002 mapping. Both give 5 and neither gives 0.
                    if (row == 0 && col == 1)
                    {
                        lastCellVal =
                            Convert.ToBoolean(_estPayForm.sprPart1_Sheet1.Cells[1, col].Value) ? 1 : 0;

                        if (firstCellVal == 1 && lastCellVal == 0)
                        {
                            // Example: row 0 ticked, row 1 unticked, override off gives 2. With
                            // the override on it gives 12.
                            calCode = 2 + (_exceptionOverride ? 10 : 0);
                        }
                        else if (firstCellVal == 1 && lastCellVal == 1)
                        {
                            calCode = 5 + (_exceptionOverride ? 10 : 0);
                        }
                        else if (firstCellVal == 0 && lastCellVal == 0)
                        {
                            calCode = 0 + (_exceptionOverride ? 10 : 0);
                        }
                        else if (firstCellVal == 0 && lastCellVal == 1)
                        {
                            calCode = 1 + (_exceptionOverride ? 10 : 0);
                        }

                        // _exceptioncode and ExcNo are kept equal. CalculateScheduleA passes
                        // _exceptioncode to PenaltyPayFuncs, while the grids and the Schedule A
                        // switch below read ExcNo.
                        _exceptioncode = calCode;
                        _penEstCompCalc.ExcNo = calCode;
                    }
                    else if (row == 1 && col == 1)
                    {
                        lastCellVal =
                            Convert.ToBoolean(_estPayForm.sprPart1_Sheet1.Cells[0, col].Value) ? 1 : 0;

                        if (firstCellVal == 1 && lastCellVal == 0)
                        {
                            calCode = 1 + (_exceptionOverride ? 10 : 0);
                        }
                        else if (firstCellVal == 1 && lastCellVal == 1)
                        {
                            calCode = 5 + (_exceptionOverride ? 10 : 0);
                        }
                        else if (firstCellVal == 0 && lastCellVal == 0)
                        {
                            calCode = 0 + (_exceptionOverride ? 10 : 0);
                        }
                        else if (firstCellVal == 0 && lastCellVal == 1)
                        {
                            calCode = 2 + (_exceptionOverride ? 10 : 0);
                        }

                        _exceptioncode = calCode;
                        _penEstCompCalc.ExcNo = calCode;
                    }
                    else if (row == 2 && col == 1)
                    {
                        indVis = true;
                        _penEstCompCalc.LargeCorp = firstCellVal;
                    }
                }
                else if (_formYear.Between(1988, 2002))
                {
                    // Same pairing as the 2003 branch, but row 0 alone gives 1 and row 1 alone
                    // gives 2.
                    if (row == 0 && col == 1)
                    {
                        lastCellVal =
                            Convert.ToBoolean(_estPayForm.sprPart1_Sheet1.Cells[1, col].Value) ? 1 : 0;

                        if (firstCellVal == 1 && lastCellVal == 0)
                        {
                            calCode = 1 + (_exceptionOverride ? 10 : 0);
                        }
                        else if (firstCellVal == 1 && lastCellVal == 1)
                        {
                            calCode = 5 + (_exceptionOverride ? 10 : 0);
                        }
                        else if (firstCellVal == 0 && lastCellVal == 0)
                        {
                            calCode = 0 + (_exceptionOverride ? 10 : 0);
                        }
                        else if (firstCellVal == 0 && lastCellVal == 1)
                        {
                            calCode = 2 + (_exceptionOverride ? 10 : 0);
                        }

                        _exceptioncode = calCode;
                        _penEstCompCalc.ExcNo = calCode;
                    }
                    else if (row == 1 && col == 1)
                    {
                        lastCellVal =
                            Convert.ToBoolean(_estPayForm.sprPart1_Sheet1.Cells[0, col].Value) ? 1 : 0;

                        if (firstCellVal == 1 && lastCellVal == 0)
                        {
                            calCode = 2 + (_exceptionOverride ? 10 : 0);
                        }
                        else if (firstCellVal == 1 && lastCellVal == 1)
                        {
                            calCode = 5 + (_exceptionOverride ? 10 : 0);
                        }
                        else if (firstCellVal == 0 && lastCellVal == 0)
                        {
                            calCode = 0 + (_exceptionOverride ? 10 : 0);
                        }
                        else if (firstCellVal == 0 && lastCellVal == 1)
                        {
                            calCode = 1 + (_exceptionOverride ? 10 : 0);
                        }

                        _exceptioncode = calCode;
                        _penEstCompCalc.ExcNo = calCode;
                    }
                    else if (row == 2 && col == 1)
                    {
                        indVis = true;
                        _penEstCompCalc.LargeCorp = firstCellVal;
                    }
                }
                else if (InList(_formYear, 1983, 1984, 1985, 1986, 1987))
                {
                    // From 1983 to 1987, rows 0, 1 and 2 each pair with row 3 instead of with each
                    // other. Row 0 gives 3, or 7 with row 3. Row 1 gives 4, or 8. Row 2 gives 1,
                    // or 5. Row 3 alone gives 2.
                    if (row == 0 && col == 1)
                    {
                        lastCellVal =
                            Convert.ToBoolean(_estPayForm.sprPart1_Sheet1.Cells[3, col].Value) ? 1 : 0;

                        if (firstCellVal == 1 && lastCellVal == 0)
                        {
                            calCode = 3 + (_exceptionOverride ? 10 : 0);
                        }
                        else if (firstCellVal == 1 && lastCellVal == 1)
                        {
                            calCode = 7 + (_exceptionOverride ? 10 : 0);
                        }
                        else if (firstCellVal == 0 && lastCellVal == 0)
                        {
                            calCode = 0 + (_exceptionOverride ? 10 : 0);
                        }
                        else if (firstCellVal == 0 && lastCellVal == 1)
                        {
                            calCode = 2 + (_exceptionOverride ? 10 : 0);
                        }

                        _exceptioncode = calCode;
                        _penEstCompCalc.ExcNo = calCode;
                    }
                    else if (row == 1 && col == 1)
                    {
                        lastCellVal =
                            Convert.ToBoolean(_estPayForm.sprPart1_Sheet1.Cells[3, col].Value) ? 1 : 0;

                        if (firstCellVal == 1 && lastCellVal == 0)
                        {
                            calCode = 4 + (_exceptionOverride ? 10 : 0);
                        }
                        else if (firstCellVal == 1 && lastCellVal == 1)
                        {
                            calCode = 8 + (_exceptionOverride ? 10 : 0);
                        }
                        else if (firstCellVal == 0 && lastCellVal == 0)
                        {
                            calCode = 0 + (_exceptionOverride ? 10 : 0);
                        }
                        else if (firstCellVal == 0 && lastCellVal == 1)
                        {
                            calCode = 2 + (_exceptionOverride ? 10 : 0);
                        }

                        _exceptioncode = calCode;
                        _penEstCompCalc.ExcNo = calCode;
                    }
                    else if (row == 2 && col == 1)
                    {
                        lastCellVal =
                            Convert.ToBoolean(_estPayForm.sprPart1_Sheet1.Cells[3, col].Value) ? 1 : 0;

                        if (firstCellVal == 1 && lastCellVal == 0)
                        {
                            calCode = 1 + (_exceptionOverride ? 10 : 0);
                        }
                        else if (firstCellVal == 1 && lastCellVal == 1)
                        {
                            calCode = 5 + (_exceptionOverride ? 10 : 0);
                        }
                        else if (firstCellVal == 0 && lastCellVal == 0)
                        {
                            calCode = 0 + (_exceptionOverride ? 10 : 0);
                        }
                        else if (firstCellVal == 0 && lastCellVal == 1)
                        {
                            calCode = 2 + (_exceptionOverride ? 10 : 0);
                        }

                        _exceptioncode = calCode;
                        _penEstCompCalc.ExcNo = calCode;
                    }
                    else if (row == 3 && col == 1)
                    {
                        // Row 3 changes the code already stored rather than reading a partner box.
                        // Ticking it adds 4 to a non-zero code, and ticking it with no code set
                        // gives 2. Unticking subtracts 4 from a paired code and turns 2 or 12 into
                        // 0 or 10. In every other case calCode stays 0.
                        lastCellVal = _penEstCompCalc.ExcNo;

                        // Example: ExcNo 4 with row 3 now ticked gives 8, the same code row 1
                        // reaches when row 3 is already ticked. This is why the lists below
                        // contain 5, 7 and 8 and their +10 forms.
                        if (firstCellVal == 1 && lastCellVal != 0)
                        {
                            calCode = lastCellVal + 4;
                        }
                        else if (firstCellVal == 1 && lastCellVal == 0)
                        {
                            calCode = 2;
                        }
                        else if (firstCellVal == 0)
                        {
                            if (InList(lastCellVal, 5, 7, 8, 15, 17, 18))
                            {
                                calCode = lastCellVal - 4;
                            }
                            else if (InList(lastCellVal, 2, 12))
                            {
                                calCode = lastCellVal - 2;
                            }
                            else if (firstCellVal == 0 && lastCellVal == 0)
                            {
                                calCode = 0 + (_exceptionOverride ? 10 : 0);
                            }
                        }

                        _exceptioncode = calCode;
                        _penEstCompCalc.ExcNo = calCode;
                    }
                }
                else if (_formYear <= 1982)
                {
                    // Up to 1982 there is no partner box. Each row sets its own code: row 0 gives
                    // 3, row 1 gives 4 and row 2 gives 1. Unticking any row resets the code to 0,
                    // or 10 with the override, whichever row set it.
                    if (row == 0 && col == 1)
                    {
                        if (firstCellVal == 1)
                        {
                            calCode = 3 + (_exceptionOverride ? 10 : 0);
                        }
                        else if (firstCellVal == 0)
                        {
                            calCode = 0 + (_exceptionOverride ? 10 : 0);
                        }

                        _exceptioncode = calCode;
                        _penEstCompCalc.ExcNo = calCode;
                    }
                    else if (row == 1 && col == 1)
                    {
                        if (firstCellVal == 1)
                        {
                            calCode = 4 + (_exceptionOverride ? 10 : 0);
                        }
                        else if (firstCellVal == 0)
                        {
                            calCode = 0 + (_exceptionOverride ? 10 : 0);
                        }

                        _exceptioncode = calCode;
                        _penEstCompCalc.ExcNo = calCode;
                    }
                    else if (row == 2 && col == 1)
                    {
                        if (firstCellVal == 1)
                        {
                            calCode = 1 + (_exceptionOverride ? 10 : 0);
                        }
                        else if (firstCellVal == 0)
                        {
                            calCode = 0 + (_exceptionOverride ? 10 : 0);
                        }

                        _exceptioncode = calCode;
                        _penEstCompCalc.ExcNo = calCode;
                    }
                }

                // Installment amounts are only recalculated for form years from 2000. Those years
                // fall in the 1988 and later branches, so only rows 0, 1 and 2 reach here. T5, T8,
                // T11, T14 and T29 start as the stored amounts and are written back only on the
                // Schedule A paths.
                if (_formYear >= 2000)
                {
                    var T5 = _penEstCompCalc.ExcAMT1;
                    var T8 = _penEstCompCalc.ExcAMT2;
                    var T11 = _penEstCompCalc.ExcAMT3;
                    var T14 = _penEstCompCalc.ExcAMT4;
                    var T29 = _penEstCompCalc.ExcAMT6;
                    
                    var wtRate = 0.0;
                    var i1 = 0.0;
                    var i2 = 0.0;
                    var i3 = 0.0;
                    var i4 = 0.0;
                    var d1 = 0.0;
                    var dv = 0.0;

                    // Row 2 (LargeCorp) path: split valueForSchedA into four required
                    // installments, store them on the Schedule A row, then rerun Schedule A if an
                    // exception code is in force.
                    if (indVis)
                    {
                        var ec = _penEstCompCalc.ExcNo;
                        // Nothing is recalculated when no Schedule A row exists for _modNo. The
                        // grids are still reloaded below.
                        if (ScheduleATableExists())
                        {
                            var pt = 0.0;
                            // The grids are reloaded before valueForSchedA is read for the split.
                            // Keep that order when moving these calls.
                            LoadPart1Grid();
                            LoadPart2Grid();

                            if (_penEstCompCalc.LargeCorp == 1)
                            {
                                // A zero PriorTax is treated as not given, so the first
                                // installment is then based on valueForSchedA itself.
                                if (DataUtil.CompareDoubles(_penEstCompCalc.PriorTax, 0.0))
                                {
                                    pt = valueForSchedA;
                                }
                                else
                                {
                                    pt = Math.Min(_penEstCompCalc.PriorTax, valueForSchedA);
                                }

                                // Example: valueForSchedA 1000, PriorTax 300 gives pt 300, i1 75,
                                // i2 500 - 75 = 425, i3 250 and i4 1000 - 75 - 425 - 250 = 250.
                                // Because i4 is taken as the remainder, the four always add back
                                // to the total.
                                i1 = DataUtil.RoundDouble(pt / 4.0, 2);
                                i2 = DataUtil.RoundDouble((valueForSchedA / 2.0) - i1, 2);
                                i3 = DataUtil.RoundDouble(valueForSchedA / 4.0, 2);
                                i4 = DataUtil.RoundDouble(valueForSchedA - i1 - i2 - i3, 2);
                            }
                            else
                            {
                                // Even quarters, with the rounding remainder in i4. Example:
                                // 1000.01 gives 250.00, 250.00, 250.00 and 250.01.
                                i1 = DataUtil.RoundDouble(valueForSchedA / 4.0, 2);
                                i2 = DataUtil.RoundDouble(valueForSchedA / 4.0, 2);
                                i3 = DataUtil.RoundDouble(valueForSchedA / 4.0, 2);
                                i4 = DataUtil.RoundDouble(valueForSchedA - i1 - i2 - i3, 2);
                            }

                            // The row is known to exist from the check above. Each line looks it
                            // up again by _modNo to set one installment.
                            _IC.DMIPenEstPayCorp.PenEstCorpSchedA.FindByModNo(_modNo).SReqInstP1 = i1;
                            _IC.DMIPenEstPayCorp.PenEstCorpSchedA.FindByModNo(_modNo).SReqInstP2 = i2;
                            _IC.DMIPenEstPayCorp.PenEstCorpSchedA.FindByModNo(_modNo).SReqInstP3 = i3;
                            _IC.DMIPenEstPayCorp.PenEstCorpSchedA.FindByModNo(_modNo).SReqInstP4 = i4;

                            // On this path _exceptioncode was not changed by the click, since row
                            // 2 stores only LargeCorp. The test therefore uses the code left by an
                            // earlier click or load. With the override on, the stored amounts are
                            // left as they are.
                            if (!_exceptionOverride && _exceptioncode != 0)
                            {
                                var rv = new SchedAReturnValues();
                                CalculateScheduleA();
                                // CalculateScheduleA has already shown the error message.
                                // Returning here skips the grid reload and button updates below.
                                if (_bailOut)
                                    return;

                                // From 2001 the per-installment results are read from line40. Only
                                // form year 2000 reaches the line41 branch here.
                                if (_formYear >= 2001)
                                {
                                    T5 = _schASpreadLines.FindByLineNum("line40").ValueOne;
                                    T8 = _schASpreadLines.FindByLineNum("line40").ValueTwo;
                                    T11 = _schASpreadLines.FindByLineNum("line40").ValueThree;
                                    T14 = _schASpreadLines.FindByLineNum("line40").ValueFour;
                                }
                                else
                                {
                                    T5 = _schASpreadLines.FindByLineNum("line41").ValueOne;
                                    T8 = _schASpreadLines.FindByLineNum("line41").ValueTwo;
                                    T11 = _schASpreadLines.FindByLineNum("line41").ValueThree;
                                    T14 = _schASpreadLines.FindByLineNum("line41").ValueFour;
                                }

                                rv.amt_1 = T5;
                                rv.amt_2 = T8;
                                rv.amt_3 = T11;
                                rv.amt_4 = T14;
                                rv.loadFlag = true;
                                // Share of one installment that is moved out into amt_6: 0.25 when
                                // _septYear is 2003, otherwise 0.2.
                                wtRate = _septYear == 2003 ? 0.25 : 0.2;
                                d1 = 0.0;
                                dv = 0.0;

                                if (_defper != 0)
                                {
                                    // The switch uses _defper minus one, so _defper 2 to 5 adjusts
                                    // installments 1 to 4. Example: _defper 3 and T8 800 at rate
                                    // 0.2 gives d1 160, amt_2 640 and amt_6 160. Any other
                                    // non-zero _defper leaves the four amounts and sets amt_6 to
                                    // 0.
                                    switch (_defper - 1)
                                    {
                                        case 1:
                                            d1 = (T5*wtRate);
                                            dv = T5 - d1;
                                            rv.amt_1 = dv;
                                            break;
                                        case 2:
                                            d1 = (T8*wtRate);
                                            dv = T8 - d1;
                                            rv.amt_2 = dv;
                                            break;
                                        case 3:
                                            d1 = (T11*wtRate);
                                            dv = T11 - d1;
                                            rv.amt_3 = dv;
                                            break;
                                        case 4:
                                            d1 = (T14*wtRate);
                                            dv = T14 - d1;
                                            rv.amt_4 = dv;
                                            break;
                                    }

                                    rv.amt_6 = d1;
                                }

                                T5 = rv.amt_1;
                                T8 = rv.amt_2;
                                T11 = rv.amt_3;
                                T14 = rv.amt_4;
                                T29 = rv.amt_6;

                                // The adjusted amounts are stored as ExcAMT1 to ExcAMT4 and
                                // ExcAMT6. The grids reloaded below show these values.
                                _penEstCompCalc.ExcAMT1 = T5;
                                _penEstCompCalc.ExcAMT2 = T8;
                                _penEstCompCalc.ExcAMT3 = T11;
                                _penEstCompCalc.ExcAMT4 = T14;
                                _penEstCompCalc.ExcAMT6 = T29;
                            }
                        }
                    }
                    else if (calCode != 0)
                    {
                        var T32 = _penEstCompCalc.ExcAMT1;
                        var T33 = _penEstCompCalc.ExcAMT2;
                        var T34 = _penEstCompCalc.ExcAMT3;
                        var T35 = _penEstCompCalc.ExcAMT4;
                        var T36 = _penEstCompCalc.ExcAMT6;
                        if (ScheduleATableExists())
                        {
                            if (_exceptionOverride == false)
                            {
                                SchedAReturnValues rv = new SchedAReturnValues();
                                CalculateScheduleA();
                                if (_bailOut)
                                    return;

                                // Same line choice as the row 2 path: line40 from 2001, line41 for
                                // 2000.
                                if (_formYear >= 2001)
                                {
                                    T5 = _schASpreadLines.FindByLineNum("line40").ValueOne;
                                    T8 = _schASpreadLines.FindByLineNum("line40").ValueTwo;
                                    T11 = _schASpreadLines.FindByLineNum("line40").ValueThree;
                                    T14 = _schASpreadLines.FindByLineNum("line40").ValueFour;
                                }
                                else
                                {
                                    T5 = _schASpreadLines.FindByLineNum("line41").ValueOne;
                                    T8 = _schASpreadLines.FindByLineNum("line41").ValueTwo;
                                    T11 = _schASpreadLines.FindByLineNum("line41").ValueThree;
                                    T14 = _schASpreadLines.FindByLineNum("line41").ValueFour;
                                }

                                rv.amt_1 = T5;
                                rv.amt_2 = T8;
                                rv.amt_3 = T11;
                                rv.amt_4 = T14;
                                rv.loadFlag = true;

                                // Same deferral adjustment as the row 2 path. A change to the rate
                                // or to the _defper mapping must be made in both places.
                                wtRate = _septYear == 2003 ? 0.25 : 0.2;
                                d1 = 0;
                                dv = 0;
                                if (_defper != 0)
                                {
                                    switch (_defper - 1)
                                    {
                                        case 1:
                                            {
                                                d1 = T5 * wtRate;
                                                dv = T5 - d1;
                                                rv.amt_1 = dv;
                                                break;
                                            }

                                        case 2:
                                            {
                                                d1 = T8 * wtRate;
                                                dv = T8 - d1;
                                                rv.amt_2 = dv;
                                                break;
                                            }

                                        case 3:
                                            {
                                                d1 = T11 * wtRate;
                                                dv = T11 - d1;
                                                rv.amt_3 = dv;
                                                break;
                                            }

                                        case 4:
                                            {
                                                d1 = T14 * wtRate;
                                                dv = T14 - d1;
                                                rv.amt_4 = dv;
                                                break;
                                            }
                                    }

                                    rv.amt_6 = d1;
                                }

                                T5 = rv.amt_1;
                                T8 = rv.amt_2;
                                T11 = rv.amt_3;
                                T14 = rv.amt_4;
                                T29 = rv.amt_6;

                                _penEstCompCalc.ExcAMT1 = T5;
                                _penEstCompCalc.ExcAMT2 = T8;
                                _penEstCompCalc.ExcAMT3 = T11;
                                _penEstCompCalc.ExcAMT4 = T14;
                                _penEstCompCalc.ExcAMT6 = T29;
                            }
                        }
                    }
                }

                // Runs after every Part 1 click on this branch, including clicks that changed
                // nothing. The grids therefore always show the values stored above.
                LoadPart1Grid();
                LoadPart2Grid();
                LoadPart2InstallmentGrid();

                // The override label shows only while the override is on and some box is ticked.
                // Code 10 means the override with nothing ticked, so it hides the label.
                _estPayProc.lblExceptionOverride.Visible = _exceptionOverride && _exceptioncode != 10;
                var ecr = _penEstCompCalc.ExcNo;
                // Schedule A is offered only for a real exception code (not 0 or 10), form years
                // from 2000 and a twelve-month period (_perMonths 12). Any other case disables it,
                // so unticking every box turns Schedule A off again.
                if (!InList(ecr, 0, 10)
                    && _formYear >= 2000
                    && _perMonths == 12)
                {
                    _modOpt.ScheduleAEnabled = true;
                }
                else
                {
                    _modOpt.ScheduleAEnabled = false;
                }

                // Any Part 1 click counts as an edit, so Save and Cancel are enabled even when the
                // value did not change.
                _estPayForm.SaveEnabled = true;
                _estPayForm.CancelEnabled = true;
            }
            else
            {
                // Other penalty numbers store each box as a 0/1 flag on _penEstIndCalc. The rows
                // that exist grow with the form year: row 0 from 2003, row 4 from 1994 and row 5
                // from 2009. Up to 1993 only rows 1 to 3 are handled.
                if (_formYear >= 2009)
                {
                    if (row == 0 && col == 1)
                    {
                        _penEstIndCalc.WaiveEntire = firstCellVal;
                    }
                    else if (row == 1 && col == 1)
                    {
                        _penEstIndCalc.WaivePart = firstCellVal;
                    }
                    else if (row == 2 && col == 1)
                    {
                        // Here row 2 alone makes the code: 1 when ticked, 0 when not, plus 10
                        // under the override. Unlike the 101001 path, no Schedule A recalculation
                        // follows.
                        _penEstIndCalc.ExcNo = firstCellVal + (_exceptionOverride ? 10 : 0);
                        _exceptioncode = _penEstIndCalc.ExcNo;
                    }
                    else if (row == 3 && col == 1)
                    {
                        _penEstIndCalc.WithPaidDT = firstCellVal;
                    }
                    else if (row == 4 && col == 1)
                    {
                        _penEstIndCalc.JointRet = firstCellVal;
                    }
                    else if (row == 5 && col == 1)
                    {
                        _penEstIndCalc.SmallBusiness = firstCellVal;
                    }
                    
                }
                else if (_formYear.Between(2003, 2008))
                {
                    if (row == 0 && col == 1)
                    {
                        _penEstIndCalc.WaiveEntire = firstCellVal;
                    }
                    else if (row == 1 && col == 1)
                    {
                        _penEstIndCalc.WaivePart = firstCellVal;
                    }
                    else if (row == 2 && col == 1)
                    {
                        _penEstIndCalc.ExcNo = firstCellVal + (_exceptionOverride ? 10 : 0);
                        _exceptioncode = _penEstIndCalc.ExcNo;
                    }
                    else if (row == 3 && col == 1)
                    {
                        _penEstIndCalc.WithPaidDT = firstCellVal;
                    }
                    else if (row == 4 && col == 1)
                    {
                        _penEstIndCalc.JointRet = firstCellVal;
                    }
                }
                else if (_formYear.Between(1994, 2002))
                {
                    if (row == 1 && col == 1)
                    {
                        _penEstIndCalc.WaivePart = firstCellVal;
                    }
                    else if (row == 2 && col == 1)
                    {
                        _penEstIndCalc.ExcNo = firstCellVal + (_exceptionOverride ? 10 : 0);
                        _exceptioncode = _penEstIndCalc.ExcNo;
                    }
                    else if (row == 3 && col == 1)
                    {
                        _penEstIndCalc.WithPaidDT = firstCellVal;
                    }
                    else if (row == 4 && col == 1)
                    {
                        _penEstIndCalc.JointRet = firstCellVal;
                    }
                }
                else if (_formYear <= 1993)
                {
                    if (row == 1 && col == 1)
                    {
                        _penEstIndCalc.WaivePart = firstCellVal;
                    }
                    else if (row == 2 && col == 1)
                    {
                        _penEstIndCalc.ExcNo = firstCellVal + (_exceptionOverride ? 10 : 0);
                        _exceptioncode = _penEstIndCalc.ExcNo;
                    }
                    else if (row == 3 && col == 1)
                    {
                        _penEstIndCalc.WithPaidDT = firstCellVal;
                    }
                }

                // Reloads the grids for this branch after the flag change. The override label and
                // Schedule A rules that follow match the 101001 path, but read
                // _penEstIndCalc.ExcNo.
                LoadPart1GridInd();
                LoadPart2GridInd();
                LoadPart2InstallmentGridInd();

                _estPayProc.lblExceptionOverride.Visible = _exceptionOverride && _exceptioncode != 10;
                var ecr = _penEstIndCalc.ExcNo;
                if (!InList(ecr, 0, 10)
                    && _formYear >= 2000
                    && _perMonths == 12)
                {
                    _modOpt.ScheduleAEnabled = true;
                }
                else
                {
                    _modOpt.ScheduleAEnabled = false;
                }

                _estPayForm.SaveEnabled = true;
                _estPayForm.CancelEnabled = true;
            }
            _callFromCheckBox = false;
        }

        /// <summary>
        /// Reports whether a Schedule A row keyed by _modNo exists in the table that matches
        /// _penNo: PenEstCorpSchedA for 101001, PenEstIndSchedAI otherwise. Callers use it before
        /// any lookup on that row.
        /// </summary>
        private bool ScheduleATableExists()
        {
            if (_penNo == 101001)
            {
                if (_IC.DMIPenEstPayCorp.PenEstCorpSchedA.FindByModNo(_modNo) == null)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                if (_IC.DMIPenEstPayInd.PenEstIndSchedAI.FindByModNo(_modNo) == null)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Copies the handler's state into a PenaltyPayFuncs instance, runs its Schedule A
        /// calculation and keeps the result lines in _schASpreadLines for the caller to read. Set
        /// _exceptioncode before calling, because that value is what the calculation receives.
        /// </summary>
        public void CalculateScheduleA()
        {
            using (var ppf = new PenaltyPayFuncs())
            {
                ppf.IC = _IC;
                ppf.ExceptionCode = _exceptioncode;
                ppf.FormYear = _formYear;
                ppf.PenNo = _penNo;
                // Early termination is flagged when either _ExpectedEarlyTerm or _ShortType equals
                // 1.
                ppf.ExpectedEarlyTerm = _ExpectedEarlyTerm == 1 || _ShortType == 1;
                // Only the Schedule A row that matches _penNo is supplied. The other property is
                // left unset.
                if (_penNo == 101001)
                {
                    ppf.SchACorp = _IC.DMIPenEstPayCorp.PenEstCorpSchedA.FindByModNo(_modNo);
                }
                else
                {
                    ppf.SchAInd = _IC.DMIPenEstPayInd.PenEstIndSchedAI.FindByModNo(_modNo);
                }

                // A result of -1 is the only failure case checked. It sets _bailOut, which the
                // callers test right after this call before they read _schASpreadLines.
                var calcResult = ppf.CalcScheduleA(_IC.EstimatedPaymentParts124);
                if (calcResult == -1)
                {
                    _bailOut = true;
                    DMIMessageBox.Show(_estPayForm, "A problem was encountered while performing the Schedule A calculations.  Please call support for assistance.", "Calculation Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The field ends up holding the table taken from ppf.SchASpreadLines, which is
                // read inside the using block while ppf is still in scope. The empty table created
                // just before is replaced at once.
                _schASpreadLines = null;
                _schASpreadLines = new TypedDataSets.PenaltySystemData.SchASpreadLinesDataTable();

                _schASpreadLines = ppf.SchASpreadLines;
            }
        }
    }
}
