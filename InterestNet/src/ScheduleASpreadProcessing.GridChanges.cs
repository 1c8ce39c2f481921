/*
 * Drives the Schedule A grid: it picks which part is shown, sizes the sheet for that part, writes
 * edited cells and side controls back into the corporate or individual record, reruns the
 * calculator and reloads the grid. ProcessingOptionSetting runs ResizeGrid, Calculate, LoadGrid
 * and SetSelection in that order. SchASpreadChange and ProcessingMiscSetting save a change, then
 * run Calculate and LoadGrid. PostChangesToCalc reads the quarterly totals out of _schASpreadLines
 * into _sarv. All of them share _partNo, _formYear, _penNo, _schACorp, _schAInd and
 * _schASpreadLines, so the lines must be recalculated before they are loaded or read.
 */
namespace InterestNet
{
    using FarPoint.Win.Spread;
    using FarPoint.Win.Spread.CellType;
    using FarPoint.Win.Spread.Model;
    using System;
    using System.Windows.Forms;
    using static TypedDataSets.PenaltySystemData;
    using InterestRatesPlugInLib;

    public sealed partial class ScheduleASpreadProcessing
    {
        /// <summary>
        /// Replaces the sheet's selection model with one that allows several ranges of single
        /// cells. It then selects the one cell at row 0, column 3, with a row count and column
        /// count of 1. The model is assigned to the sheet before SetSelection is called, so the
        /// selection is made on the model the sheet actually uses.
        /// </summary>
        private void SetSelection()
        {
            DefaultSheetSelectionModel tempSelection = new DefaultSheetSelectionModel();
            ((BaseSheetSelectionModel)tempSelection).SelectionPolicy = SelectionPolicy.MultiRange;
            ((BaseSheetSelectionModel)tempSelection).SelectionUnit = SelectionUnit.Cell;
            _scheduleA.sprdSchA_Sheet1.Models.Selection = tempSelection;
            ((BaseSheetSelectionModel)tempSelection).SetSelection(0, 3, 1, 1);            
        }

        /// <summary>
        /// Copies the current part, year, filer type and both records onto a fresh calculator and
        /// recomputes the grid lines from it. A result of -1 sets _bailOut and returns before
        /// _schASpreadLines and _flexData are touched, so they keep their previous contents.
        /// Callers that check _bailOut must clear it first.
        /// </summary>
        private void Calculate()
        {
            using (PenaltyPayFuncs p = new PenaltyPayFuncs())
            {
                p.IC = _IC;
                p.ExceptionCode = _exceptionCode;
                p.FormYear = _formYear;
                p.PenNo = _penNo;
                p.SchACorp = _schACorp;
                p.SchAInd = _schAInd;
                p.ExpectedEarlyTerm = _earlyTermExpected;

                // Only -1 is treated as failure. Any other return value counts as success.
                int r = p.CalcScheduleA(_IC.ScheduleA);
                if (r == -1)
                {
                    _bailOut = true;
                    return;
                }
                _schASpreadLines = null;
                _schASpreadLines = new TypedDataSets.PenaltySystemData.SchASpreadLinesDataTable();

                foreach (SchASpreadLinesRow tempRow in p.SchASpreadLines)
                {
                    _schASpreadLines.ImportRow(tempRow);
                }
                _schASpreadLines = p.SchASpreadLines;
                _flexData = p.FlexData;
            }
        }

        /// <summary>
        /// Sets the sheet's row count, the panel height and the header text from the form year, the
        /// filer type and _partNo. _penNo 101001 gives corpInd 1 and any other value gives 2. For
        /// example, corpInd 1 in 2005 with part 2 gives 27 rows, a height of 413 and the
        /// seasonal-method header. Combinations that match no branch, such as any year before 2000
        /// or _partNo 3 with corpInd 2, leave rWorking at 0, so the sheet ends up with no rows.
        /// </summary>
        private void ResizeGrid()
        {
            int corpInd = (_penNo == 101001) ? 1 : 2;
            int rWorking = 0;

            if (_formYear >= 2007 && corpInd == 1)
            {
                if (_partNo == 1)
                {
                    rWorking = 14;
                    _scheduleA.panel3.Height = 352;
                    GridHeaderObj = "Part II - Annualized Income Installment Method"; 
                }
                else if (_partNo == 2)
                {
                    rWorking = 29;
                    _scheduleA.panel3.Height = 416;
                    GridHeaderObj = "Part I - Adjusted Seasonal Installment Method";
                }
                else if (_partNo == 3)
                {
                    rWorking = 8;
                    _scheduleA.panel3.Height = 285;
                    GridHeaderObj = "Part III - Required Installments"; 
                }
            }
            else if (DataUtil.Between(_formYear, 2003, 2006) && corpInd == 1)
            {
                if (_partNo == 1)
                {
                    rWorking = 12;
                    _scheduleA.panel3.Height = 319;
                    GridHeaderObj = "Part II - Annualized Income Installment Method";                    
                }
                else if (_partNo == 2)
                {
                    rWorking = 27;
                    _scheduleA.panel3.Height = 413;
                    GridHeaderObj = "Part I - Adjusted Seasonal Installment Method";
                }
                else if (_partNo == 3)
                {
                    rWorking = 8;
                    _scheduleA.panel3.Height = 285;
                    GridHeaderObj = "Part III - Required Installments";    
                }
            }
            else if (DataUtil.Between(_formYear, 2001, 2002) && corpInd == 1)
            {
                // For 2001 and 2002, part 1 has the same row count in both years, but the 2002
                // panel is taller (365 against 350).
                if (_partNo == 1)
                {
                    rWorking = 13;
                    if (_formYear == 2002)
                    {
                        _scheduleA.panel3.Height = 365;
                    }
                    else
                    {
                        _scheduleA.panel3.Height = 350;
                    }
                    GridHeaderObj = "Part I - Annualized Income Installment Method";    
                }
                else if (_partNo == 2)
                {
                    rWorking = 28;
                    _scheduleA.panel3.Height = 413;
                    GridHeaderObj = "Part II - Adjusted Seasonal Installment Method";
                }
                else if (_partNo == 3)
                {
                    rWorking = 6;
                    _scheduleA.panel3.Height = 223;
                    GridHeaderObj = "Part III - Required Installments";     
                }
            }
            else if (_formYear == 2000 && corpInd == 1)
            {
                if (_partNo == 1)
                {
                    rWorking = 13;
                    _scheduleA.panel3.Height = 365;
                    GridHeaderObj = "Part I - Annualized Income Installment Method";    
                }
                else if (_partNo == 2)
                {
                    rWorking = 28;
                    _scheduleA.panel3.Height = 413;
                    GridHeaderObj = "Part II - Adjusted Seasonal Installment Method";
                }
                else if (_partNo == 3)
                {
                    rWorking = 7;
                    _scheduleA.panel3.Height = 270;
                    GridHeaderObj = "Part III - Required Installments";     
                }
            }
            else if (_formYear >= 2018 && corpInd == 2)
            {
                if (_partNo == 1)
                {
                    rWorking = 27;
                    _scheduleA.panel3.Height = 414;
                    GridHeaderObj = "Part I - Annualized Income Installments"; 
                }
                else if (_partNo == 2)
                {
                    rWorking = 9;
                    _scheduleA.panel3.Height = 227;
                    GridHeaderObj = "Part II - Annualized Self-Employment Tax";
                }
            }
            else if (_formYear >= 2001 && _formYear < 2018 && corpInd == 2)
            {
                if (_partNo == 1)
                {
                    rWorking = 25;
                    _scheduleA.panel3.Height = 414;
                    GridHeaderObj = "Part I - Annualized Income Installments"; 
                }
                else if (_partNo == 2)
                {
                    rWorking = 9;
                    _scheduleA.panel3.Height = 227;
                    GridHeaderObj = "Part II - Annualized Self-Employment Tax";
                }
            }
            else if (_formYear == 2000 && corpInd == 2)
            {
                if (_partNo == 1)
                {
                    rWorking = 26;
                    _scheduleA.panel3.Height = 414;
                    GridHeaderObj = "Part I - Annualized Income Installments"; 
                }
                else if (_partNo == 2)
                {
                    rWorking = 9;
                    _scheduleA.panel3.Height = 227;
                    GridHeaderObj = "Part II - Annualized Self-Employment Tax";
                } 
            }
            _scheduleA.sprdSchA_Sheet1.Rows.Count = rWorking;
        }

        /// <summary>
        /// Handles an edit to one grid cell. It writes the cell's current value into the record,
        /// then recalculates and redraws. It returns false without recalculating when the cell has
        /// no field mapping, so the grid still shows the rejected value until the next reload.
        /// </summary>
        public bool SchASpreadChange(int row, int col)
        {
            object newValue = _scheduleA.sprdSchA_Sheet1.Cells[row, col].Value;

            if (!SaveData(_partNo, row, col, newValue)) return false;

            Calculate();
            LoadGrid();
            return true;
        }

        /// <summary>
        /// Maps the selected option to _partNo. Only part1 or part2 with On true give 1 or 2. Every
        /// other combination, including part1 with On false, gives 3. The steps that follow need
        /// _partNo set first, because ResizeGrid, Calculate and LoadGrid all read it.
        /// </summary>
        public void ProcessingOptionSetting(OptionParts op, bool On)
        {
            if (op == OptionParts.part1 && On != false)
            {
                _partNo = 1;
            }
            else if (op == OptionParts.part2 && On != false)
            {
                _partNo = 2;
            }
            else
            {
                _partNo = 3;
            }

            if (_formYear >= 2003 && _penNo == 101001)
            {   //corporations
                if (_partNo == 1)
                {
                    _partNo = 2;
                }
                else if (_partNo == 2)
                {
                    _partNo = 1;
                }
            }

            ResizeGrid();
                     
            // _bailOut is cleared before Calculate so that only a failure from this run stops the
            // grid from being loaded and the selection from being set.
            _bailOut = false;
            Calculate();
            if (_bailOut) { return; }
            LoadGrid();
            SetSelection();
 
            // Both warning labels are shown only when filer 101001 is on part 3 and the asset
            // checkbox on the estimated payment screen is both checked and visible. In every other
            // case they are hidden.
            if (_penNo == 101001 && _IC.EstimatedPaymentProc.chkAssetsBillion.Checked
                && _IC.EstimatedPaymentProc.chkAssetsBillion.Visible 
                && _partNo == 3)
            {
                _scheduleA.lblAdjustmentwarning.Visible = true;
                _scheduleA.lblAdjustmentwarning2.Visible = true;
            }
            else
            {
                _scheduleA.lblAdjustmentwarning.Visible = false;
                _scheduleA.lblAdjustmentwarning2.Visible = false;
            }
        }

        /// <summary>
        /// Applies one side control to the record, then runs LoadMiscData, Calculate and LoadGrid
        /// and enables Save and Cancel. While _loadMis is set, the call returns at once, so changes
        /// made to the controls during that time don't save or recalculate. Both rejection paths
        /// (option 2 with the exemption box, or a bad number) return before the recalculation, so
        /// the record keeps its earlier value.
        /// </summary>
        public void ProcessingMiscSetting(MiscData md)
        {
            if (_loadMis) return;
            
            if (md == MiscData.chkData1)
            {
                bool ateChecked = _scheduleA.chkData1.Checked;

                if (_formYear >= 2000 && _penNo == 101001)
                { //corporations
                    // Checking the box while the combo holds option 2 is refused. _checkReset is
                    // true only while the box is flipped back, so code that reads it can tell this
                    // Checked change came from the reset and not from the user.
                    if (ateChecked == true && (int)_scheduleA.cmbData2.SelectedValue == 2)
                    {
                        DMICustomMessageBox.DMIMessageBox.Show(_scheduleA,
                            "Option 2 is not a valid selection if the Tax Exempt Organization is \rselected."
                            + "  Please select a different option before changing this setting."                            
                            , "Invalid Selection"
                            , MessageBoxButtons.OK
                            , MessageBoxIcon.Asterisk);
                        _checkReset = true;
                        _scheduleA.chkData1.Checked = !ateChecked;
                        _checkReset = false;
                        return;
                    }
                    else
                    {
                        // The record stores the checkbox as 1 or 0, not as a bool.
                        _schACorp.ATaxEx = ((ateChecked == true) ? 1 : 0);
                    }
                }
                else if (_formYear >= 2000 && _penNo == 101002)
                { //individuals
                    _schAInd.EstateTrust = (ateChecked == true ? 1 : 0);
                }
            }
            else if (md == MiscData.txtData3)
            { //individuals only
                // This input is used only when the filer is not 101001. For 101001 the branch does
                // nothing, but the recalculation below still runs.
                if (_penNo != 101001)
                {
                    int r = -1;

                    try
                    {
                        // A parse failure leaves r at -1, which is outside 0–99 and so leads to
                        // the message below. For example, "abc" shows the message, while "12" sets
                        // ExemQty to 12.
                        r = Convert.ToInt32(_scheduleA.txtData3.Text);
                    }
                    catch
                    {
                        //if not a valid number will be left at -1 and following if will show invalid input
                    }
                    if (DataUtil.Between(r, 0, 99))
                    {
                        _schAInd.ExemQty = Convert.ToInt32(_scheduleA.txtData3.Text);
                        // A new count clears the four per-period override values, so the
                        // calculator goes back to using the count.
                        _schAInd.ExemOverIndP1 = 0;
                        _schAInd.ExemOverIndP2 = 0;
                        _schAInd.ExemOverIndP3 = 0;
                        _schAInd.ExemOverIndP4 = 0;
                    }
                    else
                    {
                        DMICustomMessageBox.DMIMessageBox.Show(_scheduleA, "Invalid entry.  Enter a number between 0 and 99."
                            , "Invalid Entry", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
            }
            else if (md == MiscData.chkData3)
            {
                if (_formYear >= 2000 && _penNo == 101001)
                {  //corporations only
                    bool apsCorp = _scheduleA.chkData3.Checked;
                    _schACorp.APSCorp = (apsCorp == true ? 1 : 0);
                }
            }
            else if (md == MiscData.cmbData2)
            {
                if (_penNo == 101001)
                {
                    // The same combo feeds AOptSel for filer 101001 and FileStatus for everyone
                    // else. The cast to int assumes the combo's SelectedValue holds an int.
                    _schACorp.AOptSel = (int)_scheduleA.cmbData2.SelectedValue;
                }
                else
                {
                    _schAInd.FileStatus = (int)_scheduleA.cmbData2.SelectedValue;
                }
            }

            LoadMiscData();
            Calculate();

            LoadGrid();

            _IC.EstimatedPaymentParts124.SaveEnabled = true;
            _IC.EstimatedPaymentParts124.CancelEnabled = true;
        }

        /// <summary>
        /// Rebuilds _sarv from scratch with the four column values of one total line, then sets
        /// loadFlag. It reads _schASpreadLines as it stands, so Calculate must have filled it
        /// first. The line is chosen by filer type and year. Filer 101001 uses line40 from 2001 on
        /// and line41 before that.
        /// </summary>
        public void PostChangesToCalc()
        {
            _sarv = new SchedAReturnValues();

            if (_penNo == 101001) //corporations only
            {
                if (_formYear >= 2007)
                {
                    // From 2007 on, columns past the installment count are zeroed first, so the
                    // amounts read below come out 0 for those quarters.
                    SuppressNoVisibleColumns();
                }
               
                if (_formYear >= 2001)
                {// this is in ABT 2001 Also but there is only one field
                    _sarv.amt_1 = _schASpreadLines.FindByLineNum("line40").ValueOne;
                    _sarv.amt_2 = _schASpreadLines.FindByLineNum("line40").ValueTwo;
                    _sarv.amt_3 = _schASpreadLines.FindByLineNum("line40").ValueThree;
                    _sarv.amt_4 = _schASpreadLines.FindByLineNum("line40").ValueFour;
                }
                else
                {
                    _sarv.amt_1 = _schASpreadLines.FindByLineNum("line41").ValueOne;
                    _sarv.amt_2 = _schASpreadLines.FindByLineNum("line41").ValueTwo;
                    _sarv.amt_3 = _schASpreadLines.FindByLineNum("line41").ValueThree;
                    _sarv.amt_4 = _schASpreadLines.FindByLineNum("line41").ValueFour;

                }
            }
            else //individuals
            {
                // The three year tests don't overlap, so only one of them runs. 2018 and later
                // read line27, 2001–2017 read line25, and earlier years read line26.
                if (_formYear >= 2018)
                {
                    _sarv.amt_1 = _schASpreadLines.FindByLineNum("line27").ValueOne;
                    _sarv.amt_2 = _schASpreadLines.FindByLineNum("line27").ValueTwo;
                    _sarv.amt_3 = _schASpreadLines.FindByLineNum("line27").ValueThree;
                    _sarv.amt_4 = _schASpreadLines.FindByLineNum("line27").ValueFour;
                }
                if (_formYear >= 2001 && _formYear <= 2017)
                {
                    _sarv.amt_1 = _schASpreadLines.FindByLineNum("line25").ValueOne;
                    _sarv.amt_2 = _schASpreadLines.FindByLineNum("line25").ValueTwo;
                    _sarv.amt_3 = _schASpreadLines.FindByLineNum("line25").ValueThree;
                    _sarv.amt_4 = _schASpreadLines.FindByLineNum("line25").ValueFour;
                }
                if(_formYear < 2001)
                {
                    _sarv.amt_1 = _schASpreadLines.FindByLineNum("line26").ValueOne;
                    _sarv.amt_2 = _schASpreadLines.FindByLineNum("line26").ValueTwo;
                    _sarv.amt_3 = _schASpreadLines.FindByLineNum("line26").ValueThree;
                    _sarv.amt_4 = _schASpreadLines.FindByLineNum("line26").ValueFour;
                }
            }
            _sarv.loadFlag = true;
        }

        /// <summary>
        /// Zeroes every column past the number of installments, in both the grid lines and the
        /// matching per-period fields of _schACorp. For example, 2 installments clears columns
        /// three and four, and their Head flags are set to 0. The fields are zeroed but the rows
        /// are not removed. Any count other than 1, 2 or 3 leaves everything as it is.
        /// </summary>
        private void SuppressNoVisibleColumns()
        {
            if (_IC.EstimatedPaymentParts124._epss.NumberOfInstallments == 1)
            {
                foreach (SchASpreadLinesRow tempRow in _schASpreadLines)
                {
                    tempRow.ValueTwo = 0.00;
                    tempRow.HeadTwo = 0;
                    tempRow.ValueThree = 0.00;
                    tempRow.HeadThree = 0;
                    tempRow.ValueFour = 0.00;
                    tempRow.HeadFour = 0;
                }
                // and all the fields in corporation table
                _schACorp.AAMTP2 = _schACorp.AAMTP3 = _schACorp.AAMTP4 = 0.00;
                _schACorp.ACredP2 = _schACorp.ACredP3 = _schACorp.ACredP4 = 0.00;
                _schACorp.AExtraP2 = _schACorp.AExtraP3 = _schACorp.AExtraP4 = 0.00;
                _schACorp.AOthTaxP2 = _schACorp.AOthTaxP3 = _schACorp.AOthTaxP4 = 0.00;
                _schACorp.ATaxIncP2 = _schACorp.ATaxIncP3 = _schACorp.ATaxIncP4 = 0.00;
                _schACorp.SAMTP2 = _schACorp.SAMTP3 = _schACorp.SAMTP4 = 0.00;
                _schACorp.SCredP2 = _schACorp.SCredP3 = _schACorp.SCredP4 = 0.00;
                _schACorp.SExtraP2 = _schACorp.SExtraP3 = _schACorp.SExtraP4 = 0.00;
                _schACorp.SOthTaxP2 = _schACorp.SOthTaxP3 = _schACorp.SOthTaxP4 = 0.00;
                _schACorp.SReqInstP2 = _schACorp.SReqInstP3 = _schACorp.SReqInstP4 = 0.00;
                _schACorp.STaxIncA2 = _schACorp.STaxIncA3 = _schACorp.STaxIncA4 = 0.00;
                _schACorp.STaxIncB2 = _schACorp.STaxIncB3 = _schACorp.STaxIncB4 = 0.00;
                _schACorp.STaxIncC2 = _schACorp.STaxIncC3 = _schACorp.STaxIncC4 = 0.00;
                _schACorp.STaxIncD2 = _schACorp.STaxIncD3 = _schACorp.STaxIncD4 = 0.00;
                _schACorp.STaxIncE2 = _schACorp.STaxIncE3 = _schACorp.STaxIncE4 = 0.00;
                _schACorp.STaxIncF2 = _schACorp.STaxIncF3 = _schACorp.STaxIncF4 = 0.00;
                _schACorp.STaxIncG2 = _schACorp.STaxIncG3 = _schACorp.STaxIncG4 = 0.00;
            }
            else if (_IC.EstimatedPaymentParts124._epss.NumberOfInstallments == 2)
            {
                foreach (SchASpreadLinesRow tempRow in _schASpreadLines)
                {
                    tempRow.ValueThree = 0.00;
                    tempRow.HeadThree = 0;
                    tempRow.ValueFour = 0.00;
                    tempRow.HeadFour = 0;
                }
                _schACorp.AAMTP3 = _schACorp.AAMTP4 = 0.00;
                _schACorp.ACredP3 = _schACorp.ACredP4 = 0.00;
                _schACorp.AExtraP3 = _schACorp.AExtraP4 = 0.00;
                _schACorp.AOthTaxP3 = _schACorp.AOthTaxP4 = 0.00;
                _schACorp.ATaxIncP3 = _schACorp.ATaxIncP4 = 0.00;
                _schACorp.SAMTP3 = _schACorp.SAMTP4 = 0.00;
                _schACorp.SCredP3 = _schACorp.SCredP4 = 0.00;
                _schACorp.SExtraP3 = _schACorp.SExtraP4 = 0.00;
                _schACorp.SOthTaxP3 = _schACorp.SOthTaxP4 = 0.00;
                _schACorp.SReqInstP3 = _schACorp.SReqInstP4 = 0.00;
                _schACorp.STaxIncA3 = _schACorp.STaxIncA4 = 0.00;
                _schACorp.STaxIncB3 = _schACorp.STaxIncB4 = 0.00;
                _schACorp.STaxIncC3 = _schACorp.STaxIncC4 = 0.00;
                _schACorp.STaxIncD3 = _schACorp.STaxIncD4 = 0.00;
                _schACorp.STaxIncE3 = _schACorp.STaxIncE4 = 0.00;
                _schACorp.STaxIncF3 = _schACorp.STaxIncF4 = 0.00;
                _schACorp.STaxIncG3 = _schACorp.STaxIncG4 = 0.00;
            }
            else if (_IC.EstimatedPaymentParts124._epss.NumberOfInstallments == 3)
            {
                foreach (SchASpreadLinesRow tempRow in _schASpreadLines)
                {
                    tempRow.ValueFour = 0.00;
                    tempRow.HeadFour = 0;
                }
                _schACorp.AAMTP4 = 0.00;
                _schACorp.ACredP4 = 0.00;
                _schACorp.AExtraP4 = 0.00;
                _schACorp.AOthTaxP4 = 0.00;
                _schACorp.ATaxIncP4 = 0.00;
                _schACorp.SAMTP4 = 0.00;
                _schACorp.SCredP4 = 0.00;
                _schACorp.SExtraP4 = 0.00;
                _schACorp.SOthTaxP4 = 0.00;
                _schACorp.SReqInstP4 = 0.00;
                _schACorp.STaxIncA4 = 0.00;
                _schACorp.STaxIncB4 = 0.00;
                _schACorp.STaxIncC4 = 0.00;
                _schACorp.STaxIncD4 = 0.00;
                _schACorp.STaxIncE4 = 0.00;
                _schACorp.STaxIncF4 = 0.00;
                _schACorp.STaxIncG4 = 0.00;
            }
        }

        /// <summary>
        /// Looks up the field behind a grid cell in _fieldMaps using the part, year, corpInd and
        /// one-based row and column. For example, grid cell (0, 3) is looked up as row 1, column 4.
        /// On a match it writes the value into that named field of the corporate or individual
        /// record and enables Save and Cancel. Without a match it shows the cell's details and
        /// returns false, and nothing is written.
        /// </summary>
        private bool SaveData(int partNo, int row, int col, object newValue)
        {
            int corpInd = (_penNo == 101001) ? 1 : 2;

            // The grid's indexes start at 0 but the map's start at 1, hence the +1 on both.
            if (_fieldMaps.FindByPartNoYearCorpIndRowCol(partNo, _formYear, corpInd, row + 1, col + 1) != null)
            {
                string fieldName = _fieldMaps.FindByPartNoYearCorpIndRowCol(partNo, _formYear, corpInd, row + 1, col + 1).FieldName;

                if (_penNo == 101001)
                {
                    _schACorp[fieldName] = newValue;
                }
                else
                {
                    _schAInd[fieldName] = newValue;
                }

                _IC.EstimatedPaymentParts124.CancelEnabled = true;
                _IC.EstimatedPaymentParts124.SaveEnabled = true;
            }
            else
            {
                DMICustomMessageBox.DMIMessageBox.Show(_scheduleA
                    , "There is a problem mapping the updated cell to" +
                    " the underlying field in the data table, " +
                    " please contact support for assistance in" +
                    " resolving this issue and provide the following data: " +
                    "\n\nPart No = " + _partNo.ToString() +
                    "\nRow = " + (row + 1).ToString() +
                    "\nCol = " + (col + 1).ToString() +
                    "\nTax Year" + _formYear.ToString() +
                    "\nCorp. or Ind" + corpInd.ToString() + "."
                    , "Error Saving Record"
                    , MessageBoxButtons.OK
                    , MessageBoxIcon.Asterisk);
                return false;
            }

            return true;
        }
    }
}
