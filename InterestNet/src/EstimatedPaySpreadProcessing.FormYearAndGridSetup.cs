/*
 * Reacts to a form-year change on the estimated-payment screen by rebuilding the penalty's
 * installment data and its spreadsheet grids. It also supplies helpers for the return due date,
 * the installment multiplier and the penalty kind. ChangeFormYear branches on _penNo: 101001 works
 * on _penEstCompCalc with the corporate resize and load methods, and any other value works on
 * _penEstIndCalc with the Ind variants. Both paths recompute installment dates, drop exceptions
 * that conflict with the new year, recount installmentperiods, and then set up, resize and load
 * each grid in that order. adj_inst_amount reads installmentperiods and keeps inst_per_105_percent
 * between calls, so it relies on a current count and on periods being requested in ascending
 * order.
 */
using System;
using System.Globalization;

using DataVdb;

namespace InterestNet
{
    public sealed partial class EstimatedPaySpreadProcessing
    {
        #region Event Handler Methods
        public void ChangeFormYear()
        {
            // Nothing happens when the combo box still shows the current year, so reselecting the
            // same year leaves the grids and the Save/Cancel state untouched.
            if (_formYear != (int)_estPayProc.cmbFormYears.SelectedValue)
            {
                if (_penNo == 101001)
                {
                    // The new year is stored before any checks, because every validity test and
                    // the Schedule A decision below compare against _formYear.
                    _formYear = (int)_estPayProc.cmbFormYears.SelectedValue;
                    SetInstallmentDates();
                    // Each of the three tests can mark the year invalid on its own. A code that
                    // sits in two lists, such as 7 (first and second) or 8 (first and third), is
                    // checked against both the lower and the upper year threshold.
                    bool formYearIsInvalid = false;
                    if (InList(_penEstCompCalc.ExcNo, 2, 5, 7, 8, 12, 15, 17, 18) && _formYear < 1983)
                    {
                        formYearIsInvalid = true;
                    }
                    if (InList(_penEstCompCalc.ExcNo, 3, 7, 13, 17) && _formYear > 1987)
                    {
                        formYearIsInvalid = true;
                    }
                    if (InList(_penEstCompCalc.ExcNo, 4, 8, 14, 18) && _formYear > 1987)
                    {
                        formYearIsInvalid = true;
                    }
                    if (formYearIsInvalid)
                    {
                        DMICustomMessageBox.DMIMessageBox.Show("The penalty data contains exceptions that are not valid with the current form year selected.  All exceptions have been turned off for the penalty.",
                            "WARNING", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        // Setting ExcNo to 0 clears every exception at once, not only the
                        // conflicting one. A value of 0 also makes the _modOpt Schedule A test
                        // below come out false.
                        _penEstCompCalc.ExcNo = 0;
                    }

                    // The module option depends on the year alone, while _modOpt also needs an
                    // exception other than 0 or 10 and a 12-month period. For example, after the
                    // reset above ExcNo is 0, so _modOpt.ScheduleAEnabled is false in any year.
                    _IC.ModOptionEstPenalty.ScheduleAEnabled = _formYear >= 2000;
                    if (!InList(_penEstCompCalc.ExcNo, 0, 10) && _formYear >= 2000 && _perMonths == 12)
                        _modOpt.ScheduleAEnabled = true;
                    else
                        _modOpt.ScheduleAEnabled = false;

                    // Copies the chosen year onto the corporate calculation record.
                    _penEstCompCalc.FormYR = _formYear;

                    // Counts the due-date fields DT1, DT2, DT3, DT4 and DT6 that hold a positive
                    // value, treating 0 as no date. For example, DT1 to DT3 set with DT4 and DT6
                    // at 0 gives 3. The count follows SetInstallmentDates so that it matches the
                    // recomputed dates, and adj_inst_amount compares period numbers against it.
                    installmentperiods = 0;
                    if (_penEstCompCalc.InstDueDT1 > 0)
                    {
                        installmentperiods = installmentperiods + 1;
                    }
                    if (_penEstCompCalc.InstDueDT2 > 0)
                    {
                        installmentperiods = installmentperiods + 1;
                    }
                    if (_penEstCompCalc.InstDueDT3 > 0)
                    {
                        installmentperiods = installmentperiods + 1;
                    }
                    if (_penEstCompCalc.InstDueDT4 > 0)
                    {
                        installmentperiods = installmentperiods + 1;
                    }
                    if (_penEstCompCalc.InstDueDT6 > 0)
                    {
                        installmentperiods = installmentperiods + 1;
                    }

                    // Each grid is set up, then resized, then loaded. Setup clears the rows after
                    // initial startup and redefines the columns, so loading before setup would be
                    // wiped out.
                    SetUpPart1Grid();
                    ResizePart1Grid();
                    LoadPart1Grid();
                    SetUpPart2Grid();
                    ResizePart2Grid();
                    LoadPart2Grid();
                    SetUpPart2InstallmentGrid();
                    ResizePart2InstallmentGrid();
                    LoadPart2InstallmentGrid();
                    PositionGridCorp();
                }
                else
                {
                    // Same sequence as the corporate branch, applied to _penEstIndCalc with
                    // SetInstallmentDatesInd and the Ind resize and load methods. The three setup
                    // methods are shared by both branches.
                    _formYear = (int)_estPayProc.cmbFormYears.SelectedValue;
                    SetInstallmentDatesInd();
                    bool formYearIsInvalid = false;
                    if (InList(_penEstIndCalc.ExcNo, 2, 5, 7, 8, 12, 15, 17, 18) && _formYear < 1983)
                    {
                        formYearIsInvalid = true;
                    }
                    if (InList(_penEstIndCalc.ExcNo, 3, 7, 13, 17) && _formYear > 1987)
                    {
                        formYearIsInvalid = true;
                    }
                    if (InList(_penEstIndCalc.ExcNo, 4, 8, 14, 18) && _formYear > 1987)
                    {
                        formYearIsInvalid = true;
                    }
                    if (formYearIsInvalid)
                    {
                        DMICustomMessageBox.DMIMessageBox.Show("The penalty data contains exceptions that are not valid with the current form year selected.  All exceptions have been turned off for the penalty.",
                            "WARNING", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        _penEstIndCalc.ExcNo = 0;
                    }

                    _IC.ModOptionEstPenalty.ScheduleAEnabled = _formYear >= 2000;
                    if (!InList(_penEstIndCalc.ExcNo, 0, 10) && _formYear >= 2000 && _perMonths == 12)
                        _modOpt.ScheduleAEnabled = true;
                    else
                        _modOpt.ScheduleAEnabled = false;

                    installmentperiods = 0;
                    if (_penEstIndCalc.InstDueDT1 > 0)
                    {
                        installmentperiods = installmentperiods + 1;
                    }
                    if (_penEstIndCalc.InstDueDT2 > 0)
                    {
                        installmentperiods = installmentperiods + 1;
                    }
                    if (_penEstIndCalc.InstDueDT3 > 0)
                    {
                        installmentperiods = installmentperiods + 1;
                    }
                    if (_penEstIndCalc.InstDueDT4 > 0)
                    {
                        installmentperiods = installmentperiods + 1;
                    }
                    if (_penEstIndCalc.InstDueDT6 > 0)
                    {
                        installmentperiods = installmentperiods + 1;
                    }

                    SetUpPart1Grid();
                    ResizePart1GridInd();
                    LoadPart1GridInd();
                    SetUpPart2Grid();
                    ResizePart2GridInd();
                    LoadPart2GridInd();
                    SetUpPart2InstallmentGrid();
                    ResizePart2InstallmentGridInd();
                    LoadPart2InstallmentGridInd();
                    PositionGridsInd();
                }
                // Save and Cancel are enabled only after an actual year change, letting the user
                // keep or discard the rebuilt data.
                _estPayForm.CancelEnabled = true;
                _estPayForm.SaveEnabled = true;
            }
        }
        #endregion

        #region Determine the Due Date
        public void SetDueDate()
        {
            // GetModuleRDD gives an integer-encoded date for module _modNo, and IntDateToDateTime
            // converts it before it is stored in _returnDue.
            _returnDue = DataUtil.IntDateToDateTime(DataUtil.GetModuleRDD(_IC, _modNo));
        }
        #endregion

        #region Determine Adjusted Installment Amounts
        /// <summary>
        /// Sets inst_Multi for the 1-based installment ninstallperiod and returns nothing. The
        /// result is 1.0 when _assetsBillion is 0. It is 1.05 for the first period whose corporate
        /// due date falls in the fixed window and that is not the last period. It is 0.95 for the
        /// period right after one that received 1.05, and 1.0 otherwise.
        /// </summary>
        public void adj_inst_amount(int ninstallperiod)
        {
            if (_assetsBillion == 0)
            {
                inst_Multi = 1.0;
                return;
            }

            // inst_per_105_percent remembers which period received 1.05 on an earlier call, so the
            // following period is lowered to 0.95. These checks run before the window checks.
            // Example: DT1 is in the window and there are four periods. Period 1 gives 1.05 and
            // sets the marker to 1, period 2 then gives 0.95, and periods 3 and 4 give 1.0 unless
            // their own dates qualify.
            if (inst_per_105_percent == 1 && ninstallperiod == 2)
            {
                inst_Multi = 0.95;
                return;
            }
            if (inst_per_105_percent == 2 && ninstallperiod == 3)
            {
                inst_Multi = 0.95;
                return;
            }
            if (inst_per_105_percent == 3 && ninstallperiod == 4)
            {
                inst_Multi = 0.95;
                return;
            }

            // The window bounds are parsed with the invariant culture, so the month/day order does
            // not depend on the machine's regional settings. Only _penEstCompCalc's DT1 to DT3 are
            // read here. The installmentperiods > n test keeps the 1.05 off the last installment,
            // so a later period always exists to take the 0.95 step.
            if (DataUtil.Between(DataUtil.IntDateToDateTime(_penEstCompCalc.InstDueDT1), DateTime.Parse("07/01/2006", CultureInfo.InvariantCulture), DateTime.Parse("09/30/2006", CultureInfo.InvariantCulture)))
            {
                if (ninstallperiod == 1 && installmentperiods > 1)
                {
                    inst_per_105_percent = 1.0;
                    inst_Multi = 1.05;
                    return;
                }
            }
            if (DataUtil.Between(DataUtil.IntDateToDateTime(_penEstCompCalc.InstDueDT2), DateTime.Parse("07/01/2006", CultureInfo.InvariantCulture), DateTime.Parse("09/30/2006", CultureInfo.InvariantCulture)))
            {
                if (ninstallperiod == 2 && installmentperiods > 2)
                {
                    inst_per_105_percent = 2.0;
                    inst_Multi = 1.05;
                    return;
                }
            }
            if (DataUtil.Between(DataUtil.IntDateToDateTime(_penEstCompCalc.InstDueDT3), DateTime.Parse("07/01/2006", CultureInfo.InvariantCulture), DateTime.Parse("09/30/2006", CultureInfo.InvariantCulture)))
            {
                if (ninstallperiod == 3 && installmentperiods > 3)
                {
                    inst_per_105_percent = 3.0;
                    inst_Multi = 1.05;
                    return;
                }
            }
            // Reached when no reduction, uplift or zero-assets case applies, which leaves the
            // installment unadjusted.
            inst_Multi = 1.0;
        }
        #endregion

        #region Determine if Ind or Corp Penalty
        /// <summary>
        /// Looks up the tax type of module _modNo. Types 5, 30, 52 and 53 clear CorpPenalty and
        /// return 101002, and every other type sets it and returns 101001. ChangeFormYear treats a
        /// _penNo of 101001 as the corporate path.
        /// </summary>
        public int DeterminPenaltyCode()
        {
            int modtype = _IC.DMIModule.Module.FindByModNo(_modNo).TaxType;
            switch (modtype)
            {
                case 5:
                case 30:
                case 52:
                case 53:
                    // make it individual penalty
                    _estPayProc.CorpPenalty = false;
                    return 101002;
                default:
                    // make it corporate penalty
                    _estPayProc.CorpPenalty = true;
                    return 101001;
            }
        }
        #endregion

        #region Grid Setups
        #region Part 1 Grid Setup
        /// <summary>
        /// Generate and format part 1 spread sheet
        /// </summary>
        private void SetUpPart1Grid()
        {
            // On later rebuilds all rows are cleared first, so stale cells and their settings are
            // dropped before the single row is recreated. During initial startup the existing rows
            // are kept.
            if (!initialstartup)
                _estPayForm.sprPart1_Sheet1.RowCount = 0;

            // Typing replaces a cell's content instead of appending to it, and a cell does not
            // stay permanently in edit mode.
            _estPayForm.sprPart1.EditModeReplace = true;
            _estPayForm.sprPart1.EditModePermanent = false;

            // remove the header column
            _estPayForm.sprPart1_Sheet1.RowHeader.Visible = false;
            _estPayForm.sprPart1_Sheet1.ColumnHeader.Visible = false;

            // make enter work as tab
            FarPoint.Win.Spread.InputMap im;
            // Enter is remapped in both input maps so it moves to the next column and wraps to the
            // next row. The WhenAncestorOfFocused map covers a cell editor inside the spread
            // holding focus, and the WhenFocused map covers the spread itself.
            im = (FarPoint.Win.Spread.InputMap)(_estPayForm.sprPart1.GetInputMap(FarPoint.Win.Spread.InputMapMode.WhenAncestorOfFocused));
            im.Put(new FarPoint.Win.Spread.Keystroke(System.Windows.Forms.Keys.Enter, System.Windows.Forms.Keys.None), FarPoint.Win.Spread.SpreadActions.MoveToNextColumnWrap);

            im = (FarPoint.Win.Spread.InputMap)_estPayForm.sprPart1.GetInputMap(FarPoint.Win.Spread.InputMapMode.WhenFocused);
            im.Put(new FarPoint.Win.Spread.Keystroke(System.Windows.Forms.Keys.Enter, System.Windows.Forms.Keys.None), FarPoint.Win.Spread.SpreadActions.MoveToNextColumnWrap);

            // Set the # of columns and # of rows
            _estPayForm.sprPart1_Sheet1.Columns.Count = 3;
            // Exactly one row is created whatever the startup state. Its height and white
            // background are set further down.
            _estPayForm.sprPart1_Sheet1.Rows.Count = 1;

            // prevent resizing of rows/cols
            _estPayForm.sprPart1_Sheet1.Columns[0].Resizable = false;
            _estPayForm.sprPart1_Sheet1.Rows[0].Resizable = false;

            // Set appearance
            _estPayForm.sprPart1_Sheet1.GrayAreaBackColor = System.Drawing.Color.Gainsboro;
            _estPayForm.sprPart1_Sheet1.Rows[0].BackColor = System.Drawing.Color.FromArgb(255, 255, 255);

            // scroll bar settings
            _estPayForm.sprPart1.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            // The horizontal bar is never shown, so the three fixed widths set below must fit the
            // control. The vertical bar is always present.
            _estPayForm.sprPart1.VerticalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Always;

            // Preset cells as needed
            _estPayForm.sprPart1_Sheet1.Cells[0, 0].CellType = null;
            // Clearing the per-cell types lets the column-level cell types assigned below take
            // effect for row 0.
            _estPayForm.sprPart1_Sheet1.Cells[0, 1].CellType = null;
            _estPayForm.sprPart1_Sheet1.Cells[0, 2].CellType = null;

            // Set Column Widths
            _estPayForm.sprPart1_Sheet1.Columns[0].Width = (float)_estPayForm.Col325Width;
            _estPayForm.sprPart1_Sheet1.Columns[1].Width = (float)_estPayForm.Col325Width;
            _estPayForm.sprPart1_Sheet1.Columns[2].Width = (float)_estPayForm.Col7200Width;

            // Set Row Heights
            _estPayForm.sprPart1_Sheet1.Rows[0].Height = (float)gridrowheight;

            // Columns 0 and 2 become locked text, and column 1 becomes a checkbox, the only column
            // this method leaves unlocked.
            FarPoint.Win.Spread.CellType.TextCellType tctd;
            FarPoint.Win.Spread.CellType.CheckBoxCellType cbd;
            // Initialize Columns:
            tctd = new FarPoint.Win.Spread.CellType.TextCellType();
            // Create and Initialize a TextCellType object

            tctd.MaxLength = 12;
            // Column 0 holds up to 12 characters, centred both ways and read-only.
            _estPayForm.sprPart1_Sheet1.Columns[0].CellType = tctd;
            _estPayForm.sprPart1_Sheet1.Columns[0].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            _estPayForm.sprPart1_Sheet1.Columns[0].VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            _estPayForm.sprPart1_Sheet1.Columns[0].Locked = true;

            // The checkbox column has no Locked setting here, so the user can toggle it.
            cbd = new FarPoint.Win.Spread.CellType.CheckBoxCellType();
            _estPayForm.sprPart1_Sheet1.Columns[1].CellType = cbd;

            tctd = new FarPoint.Win.Spread.CellType.TextCellType();
            // Column 2 is a wide read-only text column of up to 120 characters, vertically centred
            // and left at the default horizontal alignment.
            tctd.MaxLength = 120;
            _estPayForm.sprPart1_Sheet1.Columns[2].CellType = tctd;

            _estPayForm.sprPart1_Sheet1.Columns[2].VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            _estPayForm.sprPart1_Sheet1.Columns[2].Locked = true;
        }
        #endregion

        #region Part 2 Grid Setup
        /// <summary>
        /// Generate and format part 2 spread sheet
        /// </summary>
        private void SetUpPart2Grid()
        {
            // Same reset rule as the part 1 grid: rows are cleared on rebuilds but kept during
            // initial startup.
            if (!initialstartup)
                _estPayForm.sprPart2_Sheet1.RowCount = 0;

            _estPayForm.sprPart2.EditModeReplace = true;
            _estPayForm.sprPart2.EditModePermanent = false;

            // remove the header column
            _estPayForm.sprPart2_Sheet1.RowHeader.Visible = false;
            _estPayForm.sprPart2_Sheet1.ColumnHeader.Visible = false;

            // make enter work as tab
            FarPoint.Win.Spread.InputMap im;
            // Enter moves to the next column with wrap, whether focus is in the spread or in one
            // of its cell editors.
            im = (FarPoint.Win.Spread.InputMap)(_estPayForm.sprPart2.GetInputMap(FarPoint.Win.Spread.InputMapMode.WhenAncestorOfFocused));
            im.Put(new FarPoint.Win.Spread.Keystroke(System.Windows.Forms.Keys.Enter, System.Windows.Forms.Keys.None), FarPoint.Win.Spread.SpreadActions.MoveToNextColumnWrap);

            im = (FarPoint.Win.Spread.InputMap)_estPayForm.sprPart2.GetInputMap(FarPoint.Win.Spread.InputMapMode.WhenFocused);
            im.Put(new FarPoint.Win.Spread.Keystroke(System.Windows.Forms.Keys.Enter, System.Windows.Forms.Keys.None), FarPoint.Win.Spread.SpreadActions.MoveToNextColumnWrap);

            // Set the # of columns and # of rows
            _estPayForm.sprPart2_Sheet1.Columns.Count = 7;
            // Seven columns and one row. As in part 1, only column 0 and row 0 are made
            // non-resizable.
            _estPayForm.sprPart2_Sheet1.Rows.Count = 1;

            // prevent resizing of rows/cols
            _estPayForm.sprPart2_Sheet1.Columns[0].Resizable = false;
            _estPayForm.sprPart2_Sheet1.Rows[0].Resizable = false;

            // Set appearance
            _estPayForm.sprPart2_Sheet1.GrayAreaBackColor = System.Drawing.Color.Gainsboro;
            _estPayForm.sprPart2_Sheet1.Rows[0].BackColor = System.Drawing.Color.FromArgb(255, 255, 255);

            // scroll bar settings
            _estPayForm.sprPart2.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            _estPayForm.sprPart2.VerticalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Always;

            // Set Column Widths
            _estPayForm.sprPart2_Sheet1.Columns[0].Width = (float)_estPayForm.Col325Width;
            // Narrow Col325Width columns sit at 0, 2, 4 and 6, between a wide Col3200Width text
            // column at 1 and two Col1500Width amount columns at 3 and 5.
            _estPayForm.sprPart2_Sheet1.Columns[1].Width = (float)_estPayForm.Col3200Width;
            _estPayForm.sprPart2_Sheet1.Columns[2].Width = (float)_estPayForm.Col325Width;
            _estPayForm.sprPart2_Sheet1.Columns[3].Width = (float)_estPayForm.Col1500Width;
            _estPayForm.sprPart2_Sheet1.Columns[4].Width = (float)_estPayForm.Col325Width;
            _estPayForm.sprPart2_Sheet1.Columns[5].Width = (float)_estPayForm.Col1500Width;
            _estPayForm.sprPart2_Sheet1.Columns[6].Width = (float)_estPayForm.Col325Width;

            // Set Row Heights
            _estPayForm.sprPart2_Sheet1.Rows[0].Height = (float)gridrowheight;

            // Columns 0, 2, 4 and 6 are short, centred, locked text. Column 1 is long locked text,
            // and columns 3 and 5 are number cells that are not locked here and so stay editable.
            FarPoint.Win.Spread.CellType.TextCellType tctd;
            FarPoint.Win.Spread.CellType.NumberCellType numd;
            // Initialize Columns:
            tctd = new FarPoint.Win.Spread.CellType.TextCellType();
            // Create and Initialize a TextCellType object
            tctd.MaxLength = 12;
            _estPayForm.sprPart2_Sheet1.Columns[0].CellType = tctd;
            _estPayForm.sprPart2_Sheet1.Columns[0].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            _estPayForm.sprPart2_Sheet1.Columns[0].VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            _estPayForm.sprPart2_Sheet1.Columns[0].Locked = true;

            tctd = new FarPoint.Win.Spread.CellType.TextCellType();
            // Create and Initialize a TextCellType object
            tctd.MaxLength = 200;
            // Column 1 allows up to 200 characters, vertically centred and read-only.
            _estPayForm.sprPart2_Sheet1.Columns[1].CellType = tctd;
            _estPayForm.sprPart2_Sheet1.Columns[1].VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            _estPayForm.sprPart2_Sheet1.Columns[1].Locked = true;

            tctd = new FarPoint.Win.Spread.CellType.TextCellType();
            // Create and Initialize a TextCellType object
            tctd.MaxLength = 12;
            _estPayForm.sprPart2_Sheet1.Columns[2].CellType = tctd;
            _estPayForm.sprPart2_Sheet1.Columns[2].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            _estPayForm.sprPart2_Sheet1.Columns[2].VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            _estPayForm.sprPart2_Sheet1.Columns[2].Locked = true;

            // Column 3 accepts values from 0 up to 999,999,999,999.99, shown with two decimals and
            // thousands separators. With LeadingZero.No a value of 0.5 displays as .50. Its
            // MinimumValue of 0 keeps entries from going negative.
            numd = new FarPoint.Win.Spread.CellType.NumberCellType();
            // Create and Initialize a NumberCellType object
            numd.DecimalPlaces = 2;
            numd.LeadingZero = FarPoint.Win.Spread.CellType.LeadingZero.No;
            numd.MaximumValue = 999999999999.99;
            numd.MinimumValue = 0;
            numd.NegativeFormat = FarPoint.Win.Spread.CellType.NegativeFormat.Parentheses;
            numd.NegativeRed = true;
            numd.ShowSeparator = true;
            _estPayForm.sprPart2_Sheet1.Columns[3].CellType = numd;
            _estPayForm.sprPart2_Sheet1.Columns[3].VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;

            tctd = new FarPoint.Win.Spread.CellType.TextCellType();
            // Create and Initialize a TextCellType object
            tctd.MaxLength = 12;
            _estPayForm.sprPart2_Sheet1.Columns[4].CellType = tctd;
            _estPayForm.sprPart2_Sheet1.Columns[4].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            _estPayForm.sprPart2_Sheet1.Columns[4].VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            _estPayForm.sprPart2_Sheet1.Columns[4].Locked = true;

            // Column 5 accepts the same magnitude on either side of zero. Negative values appear
            // red in parentheses, so -1234.5 displays as (1,234.50).
            numd = new FarPoint.Win.Spread.CellType.NumberCellType();
            // Create and Initialize a NumberCellType object
            numd.DecimalPlaces = 2;
            numd.LeadingZero = FarPoint.Win.Spread.CellType.LeadingZero.No;
            numd.MaximumValue = 999999999999.99;
            numd.MinimumValue = -999999999999.99;
            numd.NegativeFormat = FarPoint.Win.Spread.CellType.NegativeFormat.Parentheses;
            numd.NegativeRed = true;
            numd.ShowSeparator = true;
            _estPayForm.sprPart2_Sheet1.Columns[5].CellType = numd;
            _estPayForm.sprPart2_Sheet1.Columns[5].VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;

            tctd = new FarPoint.Win.Spread.CellType.TextCellType();
            // Create and Initialize a TextCellType object
            tctd.MaxLength = 12;
            // The last narrow column repeats the centred, locked 12-character text format used for
            // columns 0, 2 and 4.
            _estPayForm.sprPart2_Sheet1.Columns[6].CellType = tctd;
            _estPayForm.sprPart2_Sheet1.Columns[6].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            _estPayForm.sprPart2_Sheet1.Columns[6].VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
            _estPayForm.sprPart2_Sheet1.Columns[6].Locked = true;
            // End Initialize Columns:
        }
        #endregion
        #endregion
    }

}
