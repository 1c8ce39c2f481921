/*
 * Loads the estimated-tax penalty for the module in _modNo into the form, then fills the screen
 * from the Corp or Ind penalty datasets. LoadPenalty first settles pending edits from the previous
 * module and takes its own copy of the penalty summary. It then works out the return due date,
 * run-to date and tax-year end. When no stored penalty exists, it builds a default one and enables
 * Save. It hands off to LoadPenaltyCorp for penalty code 101001 and to LoadPenaltyInd otherwise,
 * and finally invokes processOnLoad. LoadPenaltyCorp prunes rows whose transactions are gone,
 * derives the tax-year start, form year and installment dates, and validates stored options before
 * building three grids that PositionGridCorp arranges by form year.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using System.Globalization;
using InterestNet;

namespace InterestNet

{
    public sealed partial class EstimatedPaySpreadProcessing
    {
        /// <summary>
        /// Packs a date into an int as year*10000 + month*100 + day, so month 7, day 5 of year Y
        /// gives Y*10000 + 705.
        /// </summary>
        int DateTimeToIntDate(System.DateTime dt)
        {
            // MinValue becomes 0, the same value LoadPenaltyCorp treats as an empty installment
            // slot when it checks InstDueDT1 and counts dates above 0.
            if (dt == System.DateTime.MinValue)
            {
                return 0;
            }
            return dt.Year * 10000 + dt.Month * 100 + dt.Day;
        }
        /// <summary>
        /// Returns false only when the user picks Cancel on the unsaved-changes prompt; passing
        /// ReloadCurrent true skips the prompt entirely.
        /// </summary>
        public bool LoadPenalty(bool ReloadCurrent)
        {
            _callFromCheckBox = false;

            if (!ReloadCurrent)
            {
                // The prompt appears only when Save and Cancel are both enabled, the module has
                // changed, and the previous module still exists in the Module table.
                if (_estPayForm.SaveEnabled && _estPayForm.CancelEnabled && _modNo != _lastModNo && (_IC.DMIModule.Module.FindByModNo(_lastModNo) != null))
                {
                    DialogResult result = QUAMERACustomMessageBox.QUAMERAMessageBox.Show(_IC.MainFrm, "Save changes in Estimated Tax Penalty data?",
                                                                                  "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);


                    if (result == System.Windows.Forms.DialogResult.Yes)
                        SaveChanges();
                    else if (result == System.Windows.Forms.DialogResult.No)
                        CancelChanges(true);
                    else
                    {
                        // Restoring _modNo keeps the previous module current, so nothing below
                        // runs and the pending edits stay in place.
                        _modNo = _lastModNo;
                        return false;
                    }
                }
                else if (_estPayForm.SaveEnabled && !_estPayForm.CancelEnabled && _modNo != _lastModNo && (_IC.DMIModule.Module.FindByModNo(_lastModNo) != null))
                    CancelChanges(true);
            }

            // Works on its own table, filled by Merge from the shared PenaltySummary, for the
            // lookups below.
            _penaltySummary = new TypedDataSets.dsModule.PenaltySummaryDataTable();
            _penaltySummary.Merge(_IC.DMIModule.PenaltySummary);

            // Both buttons start disabled for a freshly loaded penalty; only the default-building
            // branch turns Save back on.
            _estPayForm.SaveEnabled = false;
            _estPayForm.CancelEnabled = false;

            // The result is used without a null check, so _modNo must name a row in the Module
            // table.
            _module = _IC.DMIModule.Module.FindByModNo(_modNo);
            _tcList = _module.TCList;

            // A code of 101001 routes all later work to the Corp dataset; any other value goes to
            // the Ind dataset.
            _penNo = DeterminPenaltyCode();

            if (_penaltySummary.FindByModNoPenNo(_modNo, _penNo) != null)
                _penalty = _penaltySummary.FindByModNoPenNo(_modNo, _penNo);
            else
            {
                // Without a summary row, every detail row for this module is removed from each
                // table of the matching dataset, so the defaults built below start from nothing.
                _penalty = null;
                //clear the next section

                if (_penNo == 101001)
                {
                    if (_IC.DMIPenEstPayCorp != null)
                    {
                        foreach (DataTable t in _IC.DMIPenEstPayCorp.Tables)
                        {
                            // The filter is built from the integer module number, e.g. "ModNo=12".
                            foreach (DataRow r in t.Select("ModNo=" + _modNo.ToString()))
                            {
                                r.Delete();
                            }
                        }


                        // AcceptChanges removes the rows marked Deleted, so they do not linger as
                        // pending deletions when defaults are added.
                        _IC.DMIPenEstPayCorp.AcceptChanges();
                    }

                }
                else if (_IC.DMIPenEstPayInd != null)
                {
                    foreach (DataTable t in _IC.DMIPenEstPayInd.Tables)
                    {
                        foreach (DataRow r in t.Select("ModNo=" + _modNo.ToString()))
                        {
                            r.Delete();
                        }
                    }

                    _IC.DMIPenEstPayInd.AcceptChanges();
                }

            }

            // SetDueDate must run before the next lines, because _returnDue is the fallback run-to
            // date when no penalty row exists.
            SetDueDate();

            // Stored dates are yyyymmdd ints; IntToDate turns them into text that is parsed with
            // the invariant culture.
            if (_penalty != null)
                _runTo = DateTime.Parse(IntToDate(_penalty.RunToDT), CultureInfo.InvariantCulture);
            else
                _runTo = _returnDue;

            if (_penalty != null)
                _estPayForm.ddbRunTo.IntDateYYYYMMDD = _penalty.RunToDT;

            // The stored return due date replaces the one from SetDueDate, but only after _runTo
            // has already been chosen.
            if (_penalty != null)
                _returnDue = DateTime.Parse(IntToDate(_penalty.RetDueDT), CultureInfo.InvariantCulture);

            // Days in the tax year's closing month. February gets 29 whenever TaxYear % 4 == 0, so
            // a TaxYear of 2024 gives 29 and 2023 gives 28.
            int taxMonthDays = 0;

            if (InList(_module.TaxMonth, 1, 3, 5, 7, 8, 10, 12))
                taxMonthDays = 31;
            else if (InList(_module.TaxMonth, 4, 6, 9, 11))
                taxMonthDays = 30;
            else if (_module.TaxYear % 4 == 0)
                taxMonthDays = 29;
            else
                taxMonthDays = 28;

            // A TaxYear of 0 falls back to December 31 of the current calendar year.
            if (_module.TaxYear == 0)
                _taxYearEnd = new DateTime(DateTime.Now.Year, 12, 31);
            else
                _taxYearEnd = new DateTime(_module.TaxYear, _module.TaxMonth, taxMonthDays);


            // Defaults are built when there is no summary row, or when the calc row for this
            // module is absent from the dataset that matches the penalty code.
            if (_penalty == null || ((_IC.DMIPenEstPayCorp != null && _IC.DMIPenEstPayCorp.PenEstCorpCalc.FindByModNoPenNo(_modNo, _penNo) == null && _penNo == 101001) ||
               (_IC.DMIPenEstPayInd != null && _IC.DMIPenEstPayInd.PenEstIndCalc.FindByModNoPenNo(_modNo, _penNo) == null && _penNo == 101002)))
            {
                _estPayForm.SaveEnabled = true;

                // The prior-year tax is fetched before the default setters run.
                GetPriorYearTax();

                if (_penNo == 101001)
                    SetDefualPenaltyCorp();
                else
                    SetDefaultPenaltyInd();

                // The default setter must have added a summary row for this module, since _penalty
                // is dereferenced right away.
                _penalty = _penaltySummary.FindByModNoPenNo(_modNo, PenNo);
                _estPayForm.ddbRunTo.IntDateYYYYMMDD = _penalty.RunToDT;
            }

            if (_penNo == 101001)
                LoadPenaltyCorp();
            else
                LoadPenaltyInd();

            // The delegate runs last, after the Corp or Ind loader has filled the screen.
            processOnLoad.Invoke();

            return true;
            
        }

        /// <summary>
        /// Requires a PenEstCorpCalc row for this module and penalty, since its fields are read
        /// without a null check.
        /// </summary>
        public void LoadPenaltyCorp()
        {
            _penEstCompCalc = _IC.DMIPenEstPayCorp.PenEstCorpCalc.FindByModNoPenNo(_modNo, _penNo);

            // Each detail table is pruned the same way: rows whose TxnNo no longer appears in
            // TxnFiltered for this module are marked Deleted. They are not accepted here, so they
            // stay pending until changes are saved or cancelled.
            foreach (DataRow r in _IC.DMIPenEstPayCorp.PenEstCorpFuel.Select("ModNo = " + _modNo.ToString()))
            {
                TypedDataSets.dsPenEstPayCorp.PenEstCorpFuelRow rr = (TypedDataSets.dsPenEstPayCorp.PenEstCorpFuelRow)r;

                if (TxnFiltered.FindByModNoTxnNo(_modNo, rr.TxnNo) == null)
                    rr.Delete();
            }

            // Payment rows are pruned quarter by quarter, for Quarter values 1 through 6.
            foreach (DataRow r in _IC.DMIPenEstPayCorp.PenEstCorpPayments.Select("ModNo = " + _modNo.ToString() + " and Quarter=1"))
            {
                TypedDataSets.dsPenEstPayCorp.PenEstCorpPaymentsRow rr = (TypedDataSets.dsPenEstPayCorp.PenEstCorpPaymentsRow)r;

                if (TxnFiltered.FindByModNoTxnNo(_modNo, rr.TxnNo) == null)
                    rr.Delete();
            }

            foreach (DataRow r in _IC.DMIPenEstPayCorp.PenEstCorpPayments.Select("ModNo = " + _modNo.ToString() + " and Quarter=2"))
            {
                TypedDataSets.dsPenEstPayCorp.PenEstCorpPaymentsRow rr = (TypedDataSets.dsPenEstPayCorp.PenEstCorpPaymentsRow)r;

                if (TxnFiltered.FindByModNoTxnNo(_modNo, rr.TxnNo) == null)
                    rr.Delete();
            }

            foreach (DataRow r in _IC.DMIPenEstPayCorp.PenEstCorpPayments.Select("ModNo = " + _modNo.ToString() + " and Quarter=3"))
            {
                TypedDataSets.dsPenEstPayCorp.PenEstCorpPaymentsRow rr = (TypedDataSets.dsPenEstPayCorp.PenEstCorpPaymentsRow)r;

                if (TxnFiltered.FindByModNoTxnNo(_modNo, rr.TxnNo) == null)
                    rr.Delete();
            }
            foreach (DataRow r in _IC.DMIPenEstPayCorp.PenEstCorpPayments.Select("ModNo = " + _modNo.ToString() + " and Quarter=4"))
            {
                TypedDataSets.dsPenEstPayCorp.PenEstCorpPaymentsRow rr = (TypedDataSets.dsPenEstPayCorp.PenEstCorpPaymentsRow)r;

                if (TxnFiltered.FindByModNoTxnNo(_modNo, rr.TxnNo) == null)
                    rr.Delete();
            }

            foreach (DataRow r in _IC.DMIPenEstPayCorp.PenEstCorpPayments.Select("ModNo = " + _modNo.ToString() + " and Quarter=5"))
            {
                TypedDataSets.dsPenEstPayCorp.PenEstCorpPaymentsRow rr = (TypedDataSets.dsPenEstPayCorp.PenEstCorpPaymentsRow)r;

                if (TxnFiltered.FindByModNoTxnNo(_modNo, rr.TxnNo) == null)
                    rr.Delete();
            }

            foreach (DataRow r in _IC.DMIPenEstPayCorp.PenEstCorpPayments.Select("ModNo = " + _modNo.ToString() + " and Quarter=6"))
            {
                TypedDataSets.dsPenEstPayCorp.PenEstCorpPaymentsRow rr = (TypedDataSets.dsPenEstPayCorp.PenEstCorpPaymentsRow)r;

                if (TxnFiltered.FindByModNoTxnNo(_modNo, rr.TxnNo) == null)
                    rr.Delete();
            }

            foreach (DataRow r in _IC.DMIPenEstPayCorp.PenEstCorpCredElec.Select("ModNo = " + _modNo.ToString()))
            {
                TypedDataSets.dsPenEstPayCorp.PenEstCorpCredElecRow rr = (TypedDataSets.dsPenEstPayCorp.PenEstCorpCredElecRow)r;

                if (TxnFiltered.FindByModNoTxnNo(_modNo, rr.TxnNo) == null)
                    rr.Delete();
            }

            foreach (DataRow r in _IC.DMIPenEstPayCorp.PenEstCorpExistPen.Select("ModNo = " + _modNo.ToString()))
            {
                TypedDataSets.dsPenEstPayCorp.PenEstCorpExistPenRow rr = (TypedDataSets.dsPenEstPayCorp.PenEstCorpExistPenRow)r;

                if (TxnFiltered.FindByModNoTxnNo(_modNo, rr.TxnNo) == null)
                    rr.Delete();
            }

            foreach (DataRow r in _IC.DMIPenEstPayCorp.PenEstCorpWith.Select("ModNo = " + _modNo.ToString()))
            {
                TypedDataSets.dsPenEstPayCorp.PenEstCorpWithRow rr = (TypedDataSets.dsPenEstPayCorp.PenEstCorpWithRow)r;

                if (TxnFiltered.FindByModNoTxnNo(_modNo, rr.TxnNo) == null)
                    rr.Delete();
            }

            _perMonths = _penEstCompCalc.MonthsInPeriod;
            _estPayProc.txtMonthsInPeriod.Text = _perMonths.ToString();

            // Steps back _perMonths from the year end, then moves forward day by day until the
            // month held in day changes. This lands on the first day of the next month. From a
            // December 31 year end with 6 months, AddMonths gives June 30, and the loop stops at
            // July 1.
            _taxYearStart = _taxYearEnd.AddMonths(_perMonths * -1);

            int day = _taxYearStart.Month;

            do
            {
                _taxYearStart = _taxYearStart.AddDays(1.0);
            }
            while (day == _taxYearStart.Month);

            // SetSeptYear runs only once _taxYearStart is known.
            SetSeptYear();

            // A FormYR of 0 means none is stored yet. The start year is used, capped at
            // _maxFormYear, and written back to the calc row.
            if (_penEstCompCalc.FormYR == 0)
            {
                int diff = _taxYearStart.Year;
                _formYear = Math.Min(_maxFormYear, diff);
                _penEstCompCalc.FormYR = _formYear;
            }
            else
            {
                // A stored form year above _maxFormYear sets _noFiles, shows an error and returns
                // before any grid is built.
                if (_penEstCompCalc.FormYR > _maxFormYear)
                {
                    _noFiles = true;
                    QUAMERACustomMessageBox.QUAMERAMessageBox.Show(_IC.MainFrm, "The stored form year in the penalty file (" + _penEstCompCalc.FormYR.ToString() + ") is later than the most recent form year that the current system is set up for (" + _maxFormYear.ToString() +
                        ").  Please contact QUAMERA for assistance in obtaining an upgrade for the system in order to use it on this data file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                _formYear = _penEstCompCalc.FormYR;
            }


            // The form-year list is rebuilt before it is bound to the combo box below.
            SetFormYearsCorp(2);

            // Every programmatic change to a control is wrapped by setting SetByMethodCode true
            // and then false. The DataSource is nulled first so the list is bound again.
            _estPayProc.SetByMethodCode = true;
            _estPayProc.cmbFormYears.DataSource = null;
            _estPayProc.cmbFormYears.DataSource = _formYears;
            _estPayProc.cmbFormYears.Text = _formYear.ToString();
            _estPayProc.SetByMethodCode = false;

            _ShortType = _penEstCompCalc.ShortType;
            _IC.EstimatedPaymentProc.SetByMethodCode = true;
            _estPayProc.chkInitShortYear.Checked = _ShortType == 1;
            _IC.EstimatedPaymentProc.SetByMethodCode = false;
            _ExpectedEarlyTerm = _penEstCompCalc.ExpectedEarlyTerm;
            _IC.EstimatedPaymentProc.SetByMethodCode = true;
            _estPayProc.chkExpEarlyTerm.Checked = _ExpectedEarlyTerm == 1;
            _IC.EstimatedPaymentProc.SetByMethodCode = false;

            // Both check boxes appear only for a tax year starting after the fixed cutoff and a
            // period under 12 months; early termination also needs ShortType 0.
            _IC.EstimatedPaymentProc.chkInitShortYear.Visible = ((_taxYearStart > new DateTime(2007, 9, 6)) && (_perMonths < 12));
            _IC.EstimatedPaymentProc.chkExpEarlyTerm.Visible = ((_ShortType == 0) && ((_taxYearStart > new DateTime(2007, 9, 6)) && (_perMonths < 12)));

            // SetInstallmentDates fills _calcInstDate1 through _calcInstDate6, which are compared
            // below.
            SetInstallmentDates();

            // A zero first slot means no dates are stored, so slots 1–4 and 6 are filled from the
            // computed dates. Otherwise any mismatch in those slots only warns, and the stored
            // dates are kept.
            if (_penEstCompCalc.InstDueDT1 == 0)
            {
                _penEstCompCalc.InstDueDT1 = DateTimeToIntDate(_calcInstDate1);
                _penEstCompCalc.InstDueDT2 = DateTimeToIntDate(_calcInstDate2);
                _penEstCompCalc.InstDueDT3 = DateTimeToIntDate(_calcInstDate3);
                _penEstCompCalc.InstDueDT4 = DateTimeToIntDate(_calcInstDate4);
                _penEstCompCalc.InstDueDT6 = DateTimeToIntDate(_calcInstDate6);

            }
            else if (_penEstCompCalc.InstDueDT1 != DateTimeToIntDate(_calcInstDate1) || _penEstCompCalc.InstDueDT2 != DateTimeToIntDate(_calcInstDate2) || _penEstCompCalc.InstDueDT3 != DateTimeToIntDate(_calcInstDate3) ||
                    _penEstCompCalc.InstDueDT4 != DateTimeToIntDate(_calcInstDate4) || _penEstCompCalc.InstDueDT6 != DateTimeToIntDate(_calcInstDate6))
            {
                QUAMERACustomMessageBox.QUAMERAMessageBox.Show(_IC.MainFrm, "Differences exist between the installment dates that are stored with the penalty data and those that are computed from the current module parameters.   " +
                    "Please review and make any changes to the dates to ensure the penalty is computed correctly.", "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            _assetsBillion = _penEstCompCalc.AssetsBillion;
            _IC.EstimatedPaymentProc.SetByMethodCode = true;
            _estPayProc.chkAssetsBillion.Checked = _assetsBillion == 1;
            _IC.EstimatedPaymentProc.SetByMethodCode = false;

            // The pre-edit value is set before the int date on each date box.
            _estPayProc.txtDueDate.DmiDateTimePreEdit = _returnDue;
            _estPayProc.txtDueDate.IntDateYYYYMMDD = DataUtil.DateTimeToIntDate(_returnDue);

            _estPayProc.txtAssementDate.DmiDateTimePreEdit = DateTime.MinValue;
            _estPayProc.txtAssementDate.IntDateYYYYMMDD = _penEstCompCalc.AssessDT;

            _estPayProc.txtReturnYear.Text = _taxYearStart.ToShortDateString() + " - " + _taxYearEnd.ToShortDateString();

            // The current-year percentage is chosen by which date band the tax-year start falls
            // in. A start before the first band gives 0.8; a start in the second half of 1992
            // gives 0.97; anything after the last band gives 1.0.
            if (_taxYearStart < DateTime.Parse("01/01/1983", CultureInfo.InvariantCulture))
                _curryrpercent = 0.8;
            else if (_taxYearStart.Between(DateTime.Parse("01/01/1983", CultureInfo.InvariantCulture), DateTime.Parse("12/31/1991", CultureInfo.InvariantCulture)))
                _curryrpercent = 0.9;
            else if (_taxYearStart.Between(DateTime.Parse("01/01/1992", CultureInfo.InvariantCulture), DateTime.Parse("06/30/1992", CultureInfo.InvariantCulture)))
                _curryrpercent = 0.93;
            else if (_taxYearStart.Between(DateTime.Parse("07/01/1992", CultureInfo.InvariantCulture), DateTime.Parse("12/31/1993", CultureInfo.InvariantCulture)))
                _curryrpercent = 0.97;
            else
                _curryrpercent = 1.0;

            // LargeCorp, OtherCredit and PriorTax are cleared when the start or form year is
            // outside the range in which they apply.
            if (_taxYearStart.Year < 1988 && _penEstCompCalc.LargeCorp == 1)
                _penEstCompCalc.LargeCorp = 0;

            if (_taxYearStart.Year.Between(1987, 1990) && !DataUtil.CompareDoubles(_penEstCompCalc.OtherCredit, 0, 2))
                _penEstCompCalc.OtherCredit = 0;

            if (_formYear < 1988 && !DataUtil.CompareDoubles(_penEstCompCalc.PriorTax, 0))
                _penEstCompCalc.PriorTax = 0;

            // Codes above 9 count as an override. The label shows for every override except code
            // 10.
            _exceptioncode = _penEstCompCalc.ExcNo;
            _exceptionOverride = _penEstCompCalc.ExcNo > 9;

            _estPayProc.lblExceptionOverride.Visible = (_exceptionOverride && _exceptioncode != 10);

            bool exFlag = false;

            // Each list names exception codes that do not fit the chosen form year. Any match
            // resets ExcNo to 0 after _exceptioncode and _exceptionOverride have already been
            // read.
            if (InList(_penEstCompCalc.ExcNo, 2, 5, 7, 8, 12, 15, 17, 18) && _formYear < 1983)
                exFlag = true;

            if (InList(_penEstCompCalc.ExcNo, 3, 7, 13, 17) && _formYear > 1987)
                exFlag = true;

            if (InList(_penEstCompCalc.ExcNo, 4, 8, 14, 18) && _formYear > 1987)
                exFlag = true;

            if (exFlag)
            {
                QUAMERACustomMessageBox.QUAMERAMessageBox.Show(_IC.MainFrm, "The penalty data contains exceptions that are not valid with the current form year selected.  All exceptions have been turned off for the penalty.",
                    "WARNING", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _penEstCompCalc.ExcNo = 0;
            }

            // Two Schedule A flags are set. The module option depends only on the form year.
            // _modOpt also needs an exception other than 0 or 10, a form year of 2000 or later,
            // and a 12-month period.
            _IC.ModOptionEstPenalty.ScheduleAEnabled = _formYear >= 2000;

            if (!InList(_penEstCompCalc.ExcNo, 0, 10) && _formYear >= 2000 && _perMonths == 12)
                _modOpt.ScheduleAEnabled = true;
            else
                _modOpt.ScheduleAEnabled = false;

            // Fuel rows that survived pruning are added to PenaltyFuelCredits, with amounts taken
            // from TxnFiltered.
            foreach (DataRow r in _IC.DMIPenEstPayCorp.PenEstCorpFuel.Select("ModNo=" + _modNo.ToString()))
            {
                TypedDataSets.dsPenEstPayCorp.PenEstCorpFuelRow rr = (TypedDataSets.dsPenEstPayCorp.PenEstCorpFuelRow)r;

                if (TxnFiltered.FindByModNoTxnNo(_modNo, rr.TxnNo) != null)
                    _estPayData.PenaltyFuelCredits.AddPenaltyFuelCreditsRow(rr.TxnNo, TxnFiltered.FindByModNoTxnNo(_modNo, rr.TxnNo).TxnAMT);
            }

            penexist.Clear();

            // Select skips rows marked Deleted, so every TxnNo gathered here passed the pruning
            // above and has a TxnFiltered row to dereference.
            foreach (DataRow r in _IC.DMIPenEstPayCorp.PenEstCorpExistPen.Select("ModNo=" + _modNo.ToString()))
            {
                TypedDataSets.dsPenEstPayCorp.PenEstCorpExistPenRow rr = (TypedDataSets.dsPenEstPayCorp.PenEstCorpExistPenRow)r;
                penexist.Add(rr.TxnNo);
            }
            double cofp = 0;
            foreach (int pe in penexist)
            {
                cofp = cofp + TxnFiltered.FindByModNoTxnNo(_modNo, pe).TxnAMT;
            }

            penaltiyExistsSum = cofp;

            // Negative totals show in parentheses, e.g. -1234.5 becomes (1,234.50).
            _estPayProc.txtExistingPenalties.Text = penaltiyExistsSum.ToString("#,#0.00;(#,#0.00)");

            _estPayForm.ddbRunTo.ReadOnly = false;

            // Counts the non-zero installment dates among slots 1–4 and 6, so the result runs from
            // 0 to 5.
            installmentperiods = 0;

            if (_penEstCompCalc.InstDueDT1 > 0)
                installmentperiods = installmentperiods + 1;

            if (_penEstCompCalc.InstDueDT2 > 0)
                installmentperiods = installmentperiods + 1;

            if (_penEstCompCalc.InstDueDT3 > 0)
                installmentperiods = installmentperiods + 1;

            if (_penEstCompCalc.InstDueDT4 > 0)
                installmentperiods = installmentperiods + 1;
            if (_penEstCompCalc.InstDueDT6 > 0)
                installmentperiods = installmentperiods + 1;

            // Each grid is set up, resized and loaded in that order. Positioning comes last, after
            // all three grids exist.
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

        /// <summary>
        /// For form year 2005 and later, sprPart2 goes in pnlSp1 and sprPart1 in pnlSp2; earlier
        /// years use the reverse. The Contains check swaps only when the current layout is wrong,
        /// so repeated calls leave the panels alone.
        /// </summary>
        private void PositionGridCorp()
        {

            if (_formYear >= 2005)
            {
                if (_estPayForm.pnlSp1.Controls.Contains(_estPayForm.sprPart1))
                {
                    _estPayForm.pnlSp1.Controls.Remove(_estPayForm.sprPart1);
                    _estPayForm.pnlSp2.Controls.Remove(_estPayForm.sprPart2);
                    _estPayForm.pnlSp1.Controls.Add(_estPayForm.sprPart2);
                    _estPayForm.pnlSp2.Controls.Add(_estPayForm.sprPart1);
                }
            }
            else
            {
                if (_estPayForm.pnlSp1.Controls.Contains(_estPayForm.sprPart2))
                {
                    _estPayForm.pnlSp1.Controls.Remove(_estPayForm.sprPart2);
                    _estPayForm.pnlSp2.Controls.Remove(_estPayForm.sprPart1);
                    _estPayForm.pnlSp1.Controls.Add(_estPayForm.sprPart1);
                    _estPayForm.pnlSp2.Controls.Add(_estPayForm.sprPart2);


                }

            }


        }
    }
}
