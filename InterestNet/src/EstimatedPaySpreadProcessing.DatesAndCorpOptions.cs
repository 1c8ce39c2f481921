/*
 * Maintains the installment schedule for a corporate estimated-payment penalty calculation and
 * keeps the screen and data tables in step with it. SetInstallmentDates derives up to four due
 * dates plus an optional sixth from _taxYearStart, _perMonths, _ShortType, _septYear and
 * _formYear. ChangeMonthsInPeriod and ChangeShortType react to user edits by recomputing those
 * dates and storing them as integers on _penEstCompCalc. They then count the installment periods,
 * delete and rebuild the payment-to-installment assignments from filtered transcript rows, and
 * reload the Part 2 grids. SetFormYearsCorp fills the form-year list. SetAssetsBillion toggles a
 * flag and can refresh exception amounts from Schedule A lines.
 */
using IxdaRix;
using DMICustomMessageBox;
using FarPoint.Win;
using FarPoint.Win.Spread.CellType;
using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using TypedDataSets;

namespace InterestNet
{
    public sealed partial class EstimatedPaySpreadProcessing
    {
        /// <summary>
        /// Exposes the flag that ctDate_dateChange sets to true; only the setter here clears it.
        /// </summary>
        public bool DateChange
        {
            get
            {
                return this._dateChange;
            }
            set
            {
                this._dateChange = value;
            }
        }

        #region event handlers
        /// <summary>
        /// The flag is raised first, so it is already true when sprdPart4Change reprocesses the
        /// active Part 4 cell; stale results are cleared afterwards.
        /// </summary>
        private void ctDate_dateChange()
        {
            this._dateChange = true;
            this.sprdPart4Change(this._estPayForm.sprPart4_Sheet1.ActiveRowIndex, this._estPayForm.sprPart4_Sheet1.ActiveColumnIndex);
            this._estPayForm.ClearResults();
        }
        /// <summary>
        /// Only records the error state passed by the date control; nothing else reacts to it here.
        /// </summary>
        private void ctDate_dateError(bool Error)
        {
            this._dateError = Error;
        }
        #endregion

        #region private procedures
        /// <summary>
        /// Shows the checkbox when one of the first three due dates (stored as yyyymmdd integers)
        /// lies between 20060701 and 20060930 by DataUtil.Between, and enough periods exist: date N
        /// needs installmentperiods &gt; N. Example: InstDueDT2 = 20060915 with installmentperiods
        /// = 4 makes it visible; with installmentperiods = 2 the checkbox stays hidden unless date
        /// 3 qualifies.
        /// </summary>
        private void setchkbillionviibility()
        {
            if (DataUtil.Between(this._penEstCompCalc.InstDueDT1, 20060701, 20060930) && this.installmentperiods > 1)
                this._estPayProc.chkAssetsBillion.Visible = true;
            else if (DataUtil.Between(this._penEstCompCalc.InstDueDT2, 20060701, 20060930) && this.installmentperiods > 2)
                this._estPayProc.chkAssetsBillion.Visible = true;
            else if (DataUtil.Between(this._penEstCompCalc.InstDueDT3, 20060701, 20060930) && this.installmentperiods > 3)
                this._estPayProc.chkAssetsBillion.Visible = true;
            else
                this._estPayProc.chkAssetsBillion.Visible = false;
        }
        /// <summary>
        /// Converts a yyyymmdd integer to "yyyy/mm/dd", e.g. 20060915 gives "2006/09/15". A value
        /// with fewer than eight digits, such as 0, makes Substring throw, and the catch returns an
        /// empty string.
        /// </summary>
        private string IntToDate(int intdate)
        {
            try
            {
                string str = intdate.ToString();
                return str.Substring(0, 4).PadLeft(4, '0') + "/" + str.Substring(4, 2).PadLeft(2, '0') + "/" + str.Substring(6, 2).PadLeft(2, '0');
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Scans the months of the period from its start and takes the year of the first September
        /// found. Example: start 2003-04-01 over 12 months reaches September at index 5, giving
        /// 2003. A period with no September, such as January to June, falls back to the year of
        /// _taxYearEnd.
        /// </summary>
        private void SetSeptYear()
        {
            this._septYear = 0;
            for (int index = 0; index < this._perMonths; ++index)
            {
                DateTime dateTime = this._taxYearStart.AddMonths(index);
                if (dateTime.Month == 9)
                {
                    this._septYear = dateTime.Year;
                    break;
                }
            }
            if (this._septYear != 0)
                return;
            this._septYear = this._taxYearEnd.Year;
        }
        /// <summary>
        /// Only unboxes: null makes the unbox throw, and a boxed int, decimal or string makes the
        /// cast fail. All of these come back as 0 rather than an error.
        /// </summary>
        private double GetCellDouble(object val)
        {
            try
            {
                return (double)val;
            }
            catch
            {
                return 0;
            }
        }
        #endregion
        /// <summary>
        /// Rebuilds _formYears from scratch. A 12-month period ending in December uses the end
        /// year; any other 12-month period, and every short period, uses the start year. The year
        /// is capped at _maxFormYear, while _defaultFormYear keeps the uncapped value. Example: 12
        /// months ending 2004-06-30 start 2003-07-01, so 2003 is offered. With code 1 the selected
        /// _formYear also follows a 12-month period. With code 2 the list is widened and sorted. A
        /// _perMonths above 12 matches no branch and leaves the list empty at that point.
        /// </summary>
        private void SetFormYearsCorp(int code)
        {
            int cappedYear = 0;
            this._formYears.Clear();
            if (_perMonths == 12 && _taxYearEnd.Month == 12)
            {
                _defaultFormYear = _taxYearEnd.Year;
                cappedYear = Math.Min(_maxFormYear, this._defaultFormYear);
                _formYears.Add(cappedYear);
                if (code == 1)
                    this._formYear = cappedYear;
            }
            if (_perMonths == 12 && this._taxYearEnd.Month != 12)
            {
                _defaultFormYear = _taxYearStart.Year;
                cappedYear = Math.Min(_maxFormYear, this._defaultFormYear);
                _formYears.Add(cappedYear);
                if (code == 1)
                    _formYear = cappedYear;
            }
            // Only consulted by the code 2 step below, to offer the year before the default for a
            // short period inside one calendar year.
            bool shortPeriodInOneYear = false;
            if (_perMonths < 12 && _taxYearEnd.Year == _taxYearStart.Year)
            {
                _defaultFormYear = _taxYearStart.Year;
                cappedYear = Math.Min(_maxFormYear, _defaultFormYear);
                _formYears.Add(cappedYear);
                shortPeriodInOneYear = true;
            }
            if (_perMonths < 12 && this._taxYearStart.Year != this._taxYearEnd.Year)
            {
                _defaultFormYear = _taxYearStart.Year;
                cappedYear = Math.Min(_maxFormYear, _defaultFormYear);
                _formYears.Add(cappedYear);
            }
            // Codes other than 2 stop here with the single year added above.
            if (code != 2)
                return;
            // Keeps the year already stored on the calculation selectable even when the period
            // would no longer default to it.
            if (!_formYears.Contains(_penEstCompCalc.FormYR))
                _formYears.Add(_penEstCompCalc.FormYR);
            if (shortPeriodInOneYear && this._formYear == this._defaultFormYear)
                _formYears.Add(_formYear - 1);
            _formYears.Sort();
        }


        /// <summary>
        /// Stores the flag as 1 or 0. When a Schedule A table exists, no exception override is set
        /// and the exception code is nonzero, it recalculates Schedule A and copies its four
        /// amounts into ExcAMT1 to ExcAMT4. The grids are then reloaded and Save and Cancel
        /// enabled.
        /// </summary>
        public void SetAssetsBillion(bool On)
        {
            _penEstCompCalc.AssetsBillion = On ? 1 : 0;
            _assetsBillion = _penEstCompCalc.AssetsBillion;
            // Snapshot of the stored amounts taken before CalculateScheduleA, so a change can be
            // detected afterwards.
            double excAmt1 = _penEstCompCalc.ExcAMT1;
            double excAmt2 = _penEstCompCalc.ExcAMT2;
            double excAmt3 = _penEstCompCalc.ExcAMT3;
            double excAmt4 = _penEstCompCalc.ExcAMT4;
            double excAmt6 = _penEstCompCalc.ExcAMT6;
            double valueOne = 0.0;
            double valueTwo = 0.0;
            double valueThree = 0.0;
            double valueFour = 0.0;
            if (ScheduleATableExists() && !_exceptionOverride && _exceptioncode != 0)
            {
                SchedAReturnValues schedAReturnValues = new SchedAReturnValues();
                CalculateScheduleA();
                // When the Schedule A calculation raises _bailOut, the method leaves with the flag
                // already changed but without reloading grids or enabling Save and Cancel.
                if (_bailOut) return;
                // Form years 2001 and later read the four amounts from "line40"; earlier years
                // read "line41".
                if (_formYear >= 2001)
                {
                    valueOne = _schASpreadLines.FindByLineNum("line40").ValueOne;
                    valueTwo = _schASpreadLines.FindByLineNum("line40").ValueTwo;
                    valueThree = _schASpreadLines.FindByLineNum("line40").ValueThree;
                    valueFour = _schASpreadLines.FindByLineNum("line40").ValueFour;
                }
                else
                {
                    valueOne = _schASpreadLines.FindByLineNum("line41").ValueOne;
                    valueTwo = _schASpreadLines.FindByLineNum("line41").ValueTwo;
                    valueThree = _schASpreadLines.FindByLineNum("line41").ValueThree;
                    valueFour = _schASpreadLines.FindByLineNum("line41").ValueFour;
                }
                schedAReturnValues.amt_1 = valueOne;
                schedAReturnValues.amt_2 = valueTwo;
                schedAReturnValues.amt_3 = valueThree;
                schedAReturnValues.amt_4 = valueFour;
                // The calculation's amounts are rewritten only when at least one of the four
                // differs from the snapshot.
                if (excAmt1 != schedAReturnValues.amt_1 || excAmt2 != schedAReturnValues.amt_2 || excAmt3 != schedAReturnValues.amt_3 || excAmt4 != schedAReturnValues.amt_4)
                {
                    this._penEstCompCalc.ExcAMT1 = schedAReturnValues.amt_1;
                    this._penEstCompCalc.ExcAMT2 = schedAReturnValues.amt_2;
                    this._penEstCompCalc.ExcAMT3 = schedAReturnValues.amt_3;
                    this._penEstCompCalc.ExcAMT4 = schedAReturnValues.amt_4;
                    this._penEstCompCalc.ExcAMT6 = schedAReturnValues.amt_6;
                }
            }
            LoadPart2Grid();
            LoadPart2InstallmentGrid();
            _IC.EstimatedPaymentParts124.SaveEnabled = true;
            _IC.EstimatedPaymentParts124.CancelEnabled = true;
        }

        /// <summary>
        /// Every slot is first reset to DateTime.MinValue, so a slot the period does not use stays
        /// MinValue, and that later becomes a zero integer date. Full years, and short periods
        /// starting on or before 2007-09-06, follow one pattern. Later short periods follow a
        /// pattern chosen by _ShortType. Every computed date is the 15th of its month.
        /// </summary>
        private void SetInstallmentDates()
        {
            this._calcInstDate1 = DateTime.MinValue;
            this._calcInstDate2 = DateTime.MinValue;
            this._calcInstDate3 = DateTime.MinValue;
            this._calcInstDate4 = DateTime.MinValue;
            this._calcInstDate6 = DateTime.MinValue;
            if (_perMonths == 12 || (_perMonths < 12 && _taxYearStart <= new DateTime(2007, 9, 6)))
            {
                int monthsAfterStart;
                // First installment: the 15th of the month three months after the start, e.g.
                // start 2004-01-01 gives 2004-04-15.
                this._calcInstDate1 = new DateTime(this._taxYearStart.AddMonths(3).Year, this._taxYearStart.AddMonths(3).Month, 15);
                if (this._perMonths == 4)
                {
                    this._calcInstDate2 = DateTime.MinValue;
                }
                else
                {
                    // A 4-month period has no second installment; a 5-month period takes month 4,
                    // and longer ones take month 5 (2004-06-15 for a January start).
                    monthsAfterStart = this._perMonths == 5 ? 4 : 5;
                    this._calcInstDate2 = new DateTime(this._taxYearStart.AddMonths(monthsAfterStart).Year, this._taxYearStart.AddMonths(monthsAfterStart).Month, 15);
                }
                if (this._perMonths < 7)
                {
                    this._calcInstDate3 = DateTime.MinValue;
                }
                else
                {
                    // No third installment under 7 months; 7 months maps to 6 months after the
                    // start, 8 to 7, and anything longer to 8 (2004-09-15 for a full calendar
                    // year).
                    monthsAfterStart = this._perMonths != 7 ? (this._perMonths != 8 ? 8 : 7) : 6;
                    this._calcInstDate3 = new DateTime(this._taxYearStart.AddMonths(monthsAfterStart).Year, this._taxYearStart.AddMonths(monthsAfterStart).Month, 15);
                }
                if (this._perMonths < 10)
                {
                    this._calcInstDate4 = DateTime.MinValue;
                }
                else
                {
                    // The fourth installment, present from 10 months up, falls in the last month
                    // of the period: 12 months from January give December 15.
                    monthsAfterStart = this._perMonths - 1;
                    this._calcInstDate4 = new DateTime(this._taxYearStart.AddMonths(monthsAfterStart).Year, this._taxYearStart.AddMonths(monthsAfterStart).Month, 15);
                }
                // The sixth date, October 1 of _septYear, is added only when one of dates 1 to 4
                // is September 15 of that year and both _septYear and _formYear are 2003 or 2004.
                if ((this._calcInstDate1 == new DateTime(this._septYear, 9, 15) ||
                    this._calcInstDate2 == new DateTime(this._septYear, 9, 15) ||
                    this._calcInstDate3 == new DateTime(this._septYear, 9, 15) ||
                    this._calcInstDate4 == new DateTime(this._septYear, 9, 15)) &&
                    InList(this._septYear, new int[2] { 2003, 2004 }) && InList(this._formYear, new int[2] { 2003, 2004 }))
                    this._calcInstDate6 = new DateTime(this._septYear, 10, 1);
                // _defper records after which slot the sixth date comes: 2 when date 1 is
                // September 15, 3 for date 2, 4 for date 3, 5 for date 4. The payment windows use
                // it to start the following window after the sixth date instead of after September
                // 15. Without a sixth date it is 0.
                if (this._calcInstDate6 != DateTime.MinValue)
                {
                    if (this._calcInstDate1 == new DateTime(this._septYear, 9, 15))
                        this._defper = 2;
                    if (this._calcInstDate2 == new DateTime(this._septYear, 9, 15))
                        this._defper = 3;
                    if (this._calcInstDate3 == new DateTime(this._septYear, 9, 15))
                        this._defper = 4;
                    if (this._calcInstDate4 == new DateTime(this._septYear, 9, 15))
                        this._defper = 5;
                }
                else
                    this._defper = 0;
            }
            else
            {
                // For later short periods with _ShortType 1, the first date shifts with the period
                // length: 4, 7 or 10 months use 3 months after the start, 5, 8 or 11 use 4, and
                // other lengths use 5. _ShortType 0 always uses 3.
                if (this._ShortType == 1)
                {
                    if (this.InList(this._perMonths, new int[3] { 4, 7, 10 }))
                        this._calcInstDate1 = new DateTime(this._taxYearStart.AddMonths(3).Year, this._taxYearStart.AddMonths(3).Month, 15);
                    else if (this.InList(this._perMonths, new int[3] { 5, 8, 11 }))
                        this._calcInstDate1 = new DateTime(this._taxYearStart.AddMonths(4).Year, this._taxYearStart.AddMonths(4).Month, 15);
                    else
                        this._calcInstDate1 = new DateTime(this._taxYearStart.AddMonths(5).Year, this._taxYearStart.AddMonths(5).Month, 15);
                }
                else
                    this._calcInstDate1 = new DateTime(this._taxYearStart.AddMonths(3).Year, this._taxYearStart.AddMonths(3).Month, 15);
                // Second date under _ShortType 1: none for 4 to 6 months, the last month for 7 to
                // 9, and _perMonths - 4 months after the start for longer periods (10 months gives
                // month 6). Under _ShortType 0: none for 4, month 4 for 5, month 5 otherwise.
                if (this._ShortType == 1)
                {
                    if (this.InList(this._perMonths, new int[3] { 4, 5, 6 }))
                        this._calcInstDate2 = DateTime.MinValue;
                    else if (this.InList(this._perMonths, new int[3] { 7, 8, 9 }))
                    {
                        int monthsAfterStart = this._perMonths - 1;
                        this._calcInstDate2 = new DateTime(this._taxYearStart.AddMonths(monthsAfterStart).Year, this._taxYearStart.AddMonths(monthsAfterStart).Month, 15);
                    }
                    else
                    {
                        int monthsAfterStart = this._perMonths - 4;
                        this._calcInstDate2 = new DateTime(this._taxYearStart.AddMonths(monthsAfterStart).Year, this._taxYearStart.AddMonths(monthsAfterStart).Month, 15);
                    }
                }
                else
                {
                    if (this._perMonths == 4)
                        this._calcInstDate2 = DateTime.MinValue;
                    else if (this._perMonths == 5)
                        this._calcInstDate2 = new DateTime(this._taxYearStart.AddMonths(4).Year, this._taxYearStart.AddMonths(4).Month, 15);
                    else
                        this._calcInstDate2 = new DateTime(this._taxYearStart.AddMonths(5).Year, this._taxYearStart.AddMonths(5).Month, 15);
                }
                // Third date under _ShortType 1 exists only above 9 months and sits in the last
                // month. Under _ShortType 0 it exists above 5 months and is always 8 months after
                // the start.
                if (this._ShortType == 1)
                {
                    if (this._perMonths <= 9)
                        this._calcInstDate3 = DateTime.MinValue;
                    else
                    {
                        int monthsAfterStart = this._perMonths - 1;
                        this._calcInstDate3 = new DateTime(this._taxYearStart.AddMonths(monthsAfterStart).Year, this._taxYearStart.AddMonths(monthsAfterStart).Month, 15);
                    }
                }
                else
                {
                    if (this._perMonths <= 5)
                        this._calcInstDate3 = DateTime.MinValue;
                    else
                        this._calcInstDate3 = new DateTime(this._taxYearStart.AddMonths(8).Year, this._taxYearStart.AddMonths(8).Month, 15);
                }
                // _ShortType 1 never has a fourth date; _ShortType 0 has one above 9 months,
                // always 11 months after the start.
                if (_ShortType == 1)
                    _calcInstDate4 = DateTime.MinValue;
                else
                {
                    if (_perMonths <= 9)
                        _calcInstDate4 = DateTime.MinValue;
                    else
                        _calcInstDate4 = new DateTime(_taxYearStart.AddMonths(11).Year, this._taxYearStart.AddMonths(11).Month, 15);
                }
                // This branch never sets a sixth date, so no slot precedes one.
                this._defper = 0;
            }
            // Applied after both branches: any slot landing on 2001-09-15 is moved to 2001-10-01.
            if (this._calcInstDate1 == new DateTime(2001, 9, 15))
                this._calcInstDate1 = new DateTime(2001, 10, 1);
            if (this._calcInstDate2 == new DateTime(2001, 9, 15))
                this._calcInstDate2 = new DateTime(2001, 10, 1);
            if (this._calcInstDate3 == new DateTime(2001, 9, 15))
                this._calcInstDate3 = new DateTime(2001, 10, 1);
            if (this._calcInstDate4 == new DateTime(2001, 9, 15))
                this._calcInstDate4 = new DateTime(2001, 10, 1);
            if (this._calcInstDate6 == new DateTime(2001, 9, 15))
                this._calcInstDate6 = new DateTime(2001, 10, 1);

            //Move dates from 4-1-2020 up to 07-15-2020 to 07-15-2020
            DateTime covidStartDate = new DateTime(2020, 4, 1);
            DateTime covidEndDate = new DateTime(2020, 7, 15);

            // Start is inclusive and end exclusive: 2020-04-15 or 2020-06-15 becomes 2020-07-15,
            // while a date already on 2020-07-15 or before April 1 is left as is.
            if (this._calcInstDate1 >= covidStartDate && this._calcInstDate1 < covidEndDate)
                this._calcInstDate1 = covidEndDate;

            if (this._calcInstDate2 >= covidStartDate && this._calcInstDate2 < covidEndDate)
                this._calcInstDate2 = covidEndDate;

            if (this._calcInstDate3 >= covidStartDate && this._calcInstDate3 < covidEndDate)
                this._calcInstDate3 = covidEndDate;

            if (this._calcInstDate4 >= covidStartDate && this._calcInstDate4 < covidEndDate)
                this._calcInstDate4 = covidEndDate;

            if (this._calcInstDate6 >= covidStartDate && this._calcInstDate6 < covidEndDate)
                this._calcInstDate6 = covidEndDate;
        }
        /// <summary>
        /// Text that is not a whole number makes Convert.ToInt32 throw here, and an unchanged value
        /// returns at once. After a No, the text box is restored to the current months.
        /// </summary>
        public void ChangeMonthsInPeriod()
        {
            int intnew = Convert.ToInt32(_estPayProc.txtMonthsInPeriod.Text);
            if (intnew == _perMonths)
                return;
            DialogResult dialogResult = DMIMessageBox.Show(_IC.MainFrm, "Changing the number of months in the period will cause the installment dates to change and will delete most of the payment, exception, and withholdings assignments made to linked transactions and overrides.  Proceed with change?", "WARNING", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
            if (dialogResult == DialogResult.No)
            {
                _estPayProc.txtMonthsInPeriod.Text = _perMonths.ToString();
                return;
            }
            else
            {
                _estPayForm.CancelEnabled = true;
                _estPayForm.SaveEnabled = true;
                // _penNo 101001 updates the corporate calculation; any other value updates the
                // individual one and, further down, gets only the new start date and return-year
                // text.
                if (_penNo == 101001)
                    _penEstCompCalc.MonthsInPeriod = intnew;
                else
                    this._penEstIndCalc.MonthsInPeriod = intnew;
                _perMonths = intnew;
                // The start is the end minus the period length, then moved forward day by day to
                // the first day of the next month. Example: end 2004-12-31 with 6 months gives
                // 2004-06-30, then 2004-07-01. An end of 2004-12-15 also gives 2004-07-01.
                _taxYearStart = _taxYearEnd.AddMonths(_perMonths * -1);
                int month = _taxYearStart.Month;
                do
                {
                    _taxYearStart = _taxYearStart.AddDays(1.0);
                }
                while (month == _taxYearStart.Month);
                this._estPayProc.txtReturnYear.Text = this._taxYearStart.ToShortDateString() + " - " + this._taxYearEnd.ToShortDateString();
                int code = 0;
                switch (_penNo)
                {
                    case 101001:
                        SetInstallmentDates();

                        _estPayProc.txtReturnYear.Text = _taxYearStart.ToShortDateString() + " - " + _taxYearEnd.ToShortDateString();
                        // Dates are parsed with the invariant culture, so "MM/dd/yyyy" reads the
                        // same on any locale. The percentage steps by start date: before 1983
                        // gives 0.8, 1983 to 1991 gives 0.9, the first half of 1992 gives 0.93,
                        // July 1992 to 1993 gives 0.97, and later gives 1.0.
                        if (_taxYearStart < DateTime.Parse("01/01/1983", CultureInfo.InvariantCulture))
                            _curryrpercent = 0.8;
                        else if (DataUtil.Between(_taxYearStart, DateTime.Parse("01/01/1983", CultureInfo.InvariantCulture), DateTime.Parse("12/31/1991", CultureInfo.InvariantCulture)))
                            _curryrpercent = 0.9;
                        else if (DataUtil.Between(_taxYearStart, DateTime.Parse("01/01/1992", CultureInfo.InvariantCulture), DateTime.Parse("06/30/1992", CultureInfo.InvariantCulture)))
                            _curryrpercent = 0.93;
                        else if (DataUtil.Between(_taxYearStart, DateTime.Parse("07/01/1992", CultureInfo.InvariantCulture), DateTime.Parse("12/31/1993", CultureInfo.InvariantCulture)))
                            _curryrpercent = 0.97;
                        else _curryrpercent = 1.0;
                        _penEstCompCalc.InstDueDT1 = DateTimeToIntDate(_calcInstDate1);
                        _penEstCompCalc.InstDueDT2 = DateTimeToIntDate(_calcInstDate2);
                        _penEstCompCalc.InstDueDT3 = DateTimeToIntDate(_calcInstDate3);
                        _penEstCompCalc.InstDueDT4 = DateTimeToIntDate(_calcInstDate4);
                        _penEstCompCalc.InstDueDT6 = DateTimeToIntDate(_calcInstDate6);
                        // A slot counts as a period only when its converted integer date is
                        // nonzero; for a plain 12-month year without a sixth date this gives 4.
                        installmentperiods = 0;
                        installmentperiods += _penEstCompCalc.InstDueDT1 == 0 ? 0 : 1;
                        installmentperiods += _penEstCompCalc.InstDueDT2 == 0 ? 0 : 1;
                        installmentperiods += _penEstCompCalc.InstDueDT3 == 0 ? 0 : 1;
                        installmentperiods += _penEstCompCalc.InstDueDT4 == 0 ? 0 : 1;
                        installmentperiods += _penEstCompCalc.InstDueDT6 == 0 ? 0 : 1;
                        // All overpayment, exception and withholding amounts for the five slots
                        // are cleared, as the confirmation message warns.
                        _penEstCompCalc.OverPayAMT1 = _penEstCompCalc.OverPayAMT2 = _penEstCompCalc.OverPayAMT3 = _penEstCompCalc.OverPayAMT4 = _penEstCompCalc.OverPayAMT6 = 0;
                        _penEstCompCalc.ExcAMT1 = _penEstCompCalc.ExcAMT2 = _penEstCompCalc.ExcAMT3 = _penEstCompCalc.ExcAMT4 = _penEstCompCalc.ExcAMT6 = 0;
                        _penEstCompCalc.OverWithAMT1 = _penEstCompCalc.OverWithAMT2 = _penEstCompCalc.OverWithAMT3 = _penEstCompCalc.OverWithAMT4 = _penEstCompCalc.OverWithAMT6 = 0;

                        // Every existing payment assignment row is marked deleted before the
                        // assignments are rebuilt for the new dates.
                        foreach (DataRow dataRow in _IC.DMIPenEstPayCorp.PenEstCorpPayments.Select())
                        {
                            dsPenEstPayCorp.PenEstCorpPaymentsRow estCorpPaymentsRow = (dsPenEstPayCorp.PenEstCorpPaymentsRow)dataRow;
                            estCorpPaymentsRow.Delete();
                        }
                        // Only when _tcList is 0 are payments assigned automatically. Each
                        // non-excluded transaction with code 430, 660, 610 or 5010 goes to the
                        // first window that holds its date. Slot 1 runs from 1954-01-01 to date 1
                        // + 7 days. Each later slot runs from 8 days after the date before it to 7
                        // days after its own date. Slot 5 runs from date 4 + 8 days to _returnDue.
                        // Example: with dates 2004-04-15 and 2004-06-15, a payment on 2004-04-20
                        // goes to slot 1 and one on 2004-04-25 to slot 2. A date outside every
                        // window gets no row.
                        if (_tcList == 0)
                        {
                            foreach (DataRow dataRow in this.TxnFiltered.Select("ModNo =" + this._modNo.ToString() + " and TranCD in (430,660,610,5010) and Excluded=0"))
                            {
                                dsModule.TranscriptRow transcriptRow = (dsModule.TranscriptRow)dataRow;
                                if (DataUtil.Between(DataUtil.IntDateToDateTime(transcriptRow.TxnDT), DateTime.Parse("01/01/1954", CultureInfo.InvariantCulture), this._calcInstDate1.AddDays(7.0)))
                                    this._IC.DMIPenEstPayCorp.PenEstCorpPayments.AddPenEstCorpPaymentsRow(this._modNo, 1, transcriptRow.TxnNo);
                                else if (DataUtil.Between(DataUtil.IntDateToDateTime(transcriptRow.TxnDT), this._defper == 2 ? this._calcInstDate6.AddDays(8.0) : this._calcInstDate1.AddDays(8.0), this._calcInstDate2.AddDays(7.0)))
                                    this._IC.DMIPenEstPayCorp.PenEstCorpPayments.AddPenEstCorpPaymentsRow(this._modNo, 2, transcriptRow.TxnNo);
                                else if (DataUtil.Between(DataUtil.IntDateToDateTime(transcriptRow.TxnDT), this._defper == 3 ? this._calcInstDate6.AddDays(8.0) : this._calcInstDate2.AddDays(8.0), this._calcInstDate3.AddDays(7.0)))
                                    this._IC.DMIPenEstPayCorp.PenEstCorpPayments.AddPenEstCorpPaymentsRow(this._modNo, 3, transcriptRow.TxnNo);
                                else if (DataUtil.Between(DataUtil.IntDateToDateTime(transcriptRow.TxnDT), this._defper == 4 ? this._calcInstDate6.AddDays(8.0) : this._calcInstDate3.AddDays(8.0), this._calcInstDate4.AddDays(7.0)))
                                    this._IC.DMIPenEstPayCorp.PenEstCorpPayments.AddPenEstCorpPaymentsRow(this._modNo, 4, transcriptRow.TxnNo);
                                else if (DataUtil.Between(DataUtil.IntDateToDateTime(transcriptRow.TxnDT), this._calcInstDate4.AddDays(8.0), this._returnDue))
                                    this._IC.DMIPenEstPayCorp.PenEstCorpPayments.AddPenEstCorpPaymentsRow(this._modNo, 5, transcriptRow.TxnNo);
                                else if (DataUtil.Between(DataUtil.IntDateToDateTime(transcriptRow.TxnDT), this._defper == 2 ? this._calcInstDate1.AddDays(8.0) : (this._defper == 3 ? this._calcInstDate2.AddDays(8.0) : (this._defper == 4 ? this._calcInstDate3.AddDays(8.0) : (this._defper == 5 ? this._calcInstDate4.AddDays(8.0) : DateTime.MinValue))), this._calcInstDate6.AddDays(7.0)))
                                    this._IC.DMIPenEstPayCorp.PenEstCorpPayments.AddPenEstCorpPaymentsRow(this._modNo, 6, transcriptRow.TxnNo);
                            }
                        }
                        // Credit-election rows are not deleted above, so a row is added only when
                        // no row with this ModNo and TxnNo exists yet.
                        foreach (DataRow dataRow in this.TxnFiltered.Select("ModNo =" + this._modNo.ToString() + " and TranCD in (710,716) and Excluded=0"))
                        {
                            dsModule.TranscriptRow transcriptRow = (dsModule.TranscriptRow)dataRow;
                            if (this._IC.DMIPenEstPayCorp.PenEstCorpCredElec.FindByModNoTxnNo(this._modNo, transcriptRow.TxnNo) == null)
                                this._IC.DMIPenEstPayCorp.PenEstCorpCredElec.AddPenEstCorpCredElecRow(this._modNo, transcriptRow.TxnNo);
                        }
                        // A withholding row is added for each non-excluded transaction with code
                        // 806.
                        foreach (DataRow dataRow in this.TxnFiltered.Select("ModNo =" + this._modNo.ToString() + " and TranCD in (806) and Excluded=0"))
                        {
                            dsModule.TranscriptRow transcriptRow = (dsModule.TranscriptRow)dataRow;
                            this._IC.DMIPenEstPayCorp.PenEstCorpWith.AddPenEstCorpWithRow(this._modNo, transcriptRow.TxnNo);
                        }
                        LoadPart2Grid();
                        LoadPart2InstallmentGrid();
                        // The override label shows only when an exception override is set and the
                        // exception code is not 10.
                        this._estPayProc.lblExceptionOverride.Visible = this._exceptionOverride && this._exceptioncode != 10;
                        code = this._penEstCompCalc.ExcNo;
                        // Schedule A is offered only for a 12-month period with form year 2000 or
                        // later whose exception number is neither 0 nor 10.
                        if (!this.InList(code, new int[2] { 0, 10 }) && this._formYear >= 2000 && this._perMonths == 12)
                            this._modOpt.ScheduleAEnabled = true;
                        else
                            this._modOpt.ScheduleAEnabled = false;
                        // SetByMethodCode is raised around the rebind and text change and cleared
                        // afterwards. The data source is first set to null so the combo box
                        // rebinds to the same list object.
                        this.SetFormYearsCorp(2);
                        this._estPayProc.SetByMethodCode = true;
                        this._estPayProc.cmbFormYears.DataSource = (object)null;
                        this._estPayProc.cmbFormYears.DataSource = (object)this._formYears;
                        this._estPayProc.cmbFormYears.Text = this._formYear.ToString();
                        this._estPayProc.SetByMethodCode = false;
                        // For short periods starting after 2007-09-06, ChangeShortType(false)
                        // forces _ShortType to 1 and redoes the dates and assignments. While
                        // SetShortTypeDefault is true, any call to ChangeShortType returns at
                        // once, so ticking the box here cannot run it again.
                        if (_perMonths < 12 && _taxYearStart > new DateTime(2007, 9, 6))
                        {
                            _estPayProc.chkInitShortYear.Visible = true;
                            _estPayProc.chkExpEarlyTerm.Visible = false;
                            this.ChangeShortType(false);
                            this.SetShortTypeDefault = true;
                            this._estPayProc.chkInitShortYear.Checked = true;
                            this._estPayProc.chkExpEarlyTerm.Checked = false;
                            this.SetShortTypeDefault = false;
                            break;
                        }
                        else
                        {
                            this._estPayProc.chkInitShortYear.Visible = false;
                            this._estPayProc.chkExpEarlyTerm.Visible = false;
                            this.SetShortTypeDefault = true;
                            this._estPayProc.chkInitShortYear.Checked = false;
                            _estPayProc.chkExpEarlyTerm.Checked = false;
                            this.SetShortTypeDefault = false;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Acts only on a form click: it stores the checkbox as 1 or 0, enables Save and Cancel,
        /// and reloads the installment grid without recomputing any due date.
        /// </summary>
        public void ExpectedEarlyTerm(bool formClick)
        {
            if (formClick)
            {
                _ExpectedEarlyTerm = _estPayProc.chkExpEarlyTerm.Checked ? 1 : 0;
                _estPayForm.CancelEnabled = true;
                _estPayForm.SaveEnabled = true;

                LoadPart2InstallmentGrid();
            }
        }
        /// <summary>
        /// A click proceeds only when the checkbox differs from _ShortType; a call with fromClick
        /// false always proceeds and forces _ShortType to 1 without asking. After the type is set,
        /// it repeats the rebuild done by ChangeMonthsInPeriod: dates, period count, payment
        /// windows, credit elections, withholding rows and grids. Unlike ChangeMonthsInPeriod, it
        /// does not clear the stored amounts.
        /// </summary>
        public void ChangeShortType(bool fromClick)
        {
            if (SetShortTypeDefault)
                return;
            if (_ShortType != (_IC.EstimatedPaymentProc.chkInitShortYear.Checked ? 1 : 0) || !fromClick)
            {
                DialogResult dialogResult;
                if (fromClick)
                {
                    // The warning text depends on the current type: InitShortUnChecked when
                    // _ShortType is 1, InitShortChecked otherwise.
                    dialogResult = DMIMessageBox.Show(_IC.MainFrm, _ShortType == 1 ? InitShortUnChecked : InitShortChecked, "WARNING", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                    if (dialogResult == DialogResult.No)
                    {
                        // The checkbox goes back to match _ShortType. If this re-enters
                        // ChangeShortType with fromClick true, the two now agree and nothing is
                        // asked again.
                        _estPayProc.chkInitShortYear.Checked = _ShortType == 1;
                        return;
                    }
                    _ShortType = _estPayProc.chkInitShortYear.Checked ? 1 : 0;
                    // The expected-early-termination checkbox is offered only when _ShortType is
                    // 0.
                    _estPayProc.chkExpEarlyTerm.Visible = _ShortType == 0;
                }
                else
                    this._ShortType = 1;
                this._estPayForm.CancelEnabled = true;
                this._estPayForm.SaveEnabled = true;
                this._penEstCompCalc.ShortType = this._ShortType;

                SetInstallmentDates();
                this._penEstCompCalc.InstDueDT1 = this.DateTimeToIntDate(this._calcInstDate1);
                this._penEstCompCalc.InstDueDT2 = this.DateTimeToIntDate(this._calcInstDate2);
                this._penEstCompCalc.InstDueDT3 = this.DateTimeToIntDate(this._calcInstDate3);
                this._penEstCompCalc.InstDueDT4 = this.DateTimeToIntDate(this._calcInstDate4);
                this._penEstCompCalc.InstDueDT6 = this.DateTimeToIntDate(this._calcInstDate6);
                this.installmentperiods = 0;
                this.installmentperiods += this._penEstCompCalc.InstDueDT1 == 0 ? 0 : 1;
                this.installmentperiods += this._penEstCompCalc.InstDueDT2 == 0 ? 0 : 1;
                this.installmentperiods += this._penEstCompCalc.InstDueDT3 == 0 ? 0 : 1;
                this.installmentperiods += this._penEstCompCalc.InstDueDT4 == 0 ? 0 : 1;
                this.installmentperiods += this._penEstCompCalc.InstDueDT6 == 0 ? 0 : 1;

                // Only current rows are selected, so rows already marked deleted are skipped while
                // every live assignment is marked deleted.
                foreach (DataRow dataRow in this._IC.DMIPenEstPayCorp.PenEstCorpPayments.Select("", "", DataViewRowState.CurrentRows))
                {
                    dsPenEstPayCorp.PenEstCorpPaymentsRow estCorpPaymentsRow = (dsPenEstPayCorp.PenEstCorpPaymentsRow)dataRow;
                    estCorpPaymentsRow.Delete();
                }
                // Same windows as in ChangeMonthsInPeriod, built from the dates and _defper just
                // recomputed.
                if (this._tcList == 0)
                {
                    foreach (DataRow dataRow in this.TxnFiltered.Select("ModNo =" + this._modNo.ToString() + " and TranCD in (430,660,610,5010) and Excluded=0"))
                    {
                        dsModule.TranscriptRow transcriptRow = (dsModule.TranscriptRow)dataRow;
                        if (DataUtil.Between(DataUtil.IntDateToDateTime(transcriptRow.TxnDT), DateTime.Parse("01/01/1954", CultureInfo.InvariantCulture), this._calcInstDate1.AddDays(7.0)))
                            this._IC.DMIPenEstPayCorp.PenEstCorpPayments.AddPenEstCorpPaymentsRow(this._modNo, 1, transcriptRow.TxnNo);
                        else if (DataUtil.Between(DataUtil.IntDateToDateTime(transcriptRow.TxnDT), this._defper == 2 ? this._calcInstDate6.AddDays(8.0) : this._calcInstDate1.AddDays(8.0), this._calcInstDate2.AddDays(7.0)))
                            this._IC.DMIPenEstPayCorp.PenEstCorpPayments.AddPenEstCorpPaymentsRow(this._modNo, 2, transcriptRow.TxnNo);
                        else if (DataUtil.Between(DataUtil.IntDateToDateTime(transcriptRow.TxnDT), this._defper == 3 ? this._calcInstDate6.AddDays(8.0) : this._calcInstDate2.AddDays(8.0), this._calcInstDate3.AddDays(7.0)))
                            this._IC.DMIPenEstPayCorp.PenEstCorpPayments.AddPenEstCorpPaymentsRow(this._modNo, 3, transcriptRow.TxnNo);
                        else if (DataUtil.Between(DataUtil.IntDateToDateTime(transcriptRow.TxnDT), this._defper == 4 ? this._calcInstDate6.AddDays(8.0) : this._calcInstDate3.AddDays(8.0), this._calcInstDate4.AddDays(7.0)))
                            this._IC.DMIPenEstPayCorp.PenEstCorpPayments.AddPenEstCorpPaymentsRow(this._modNo, 4, transcriptRow.TxnNo);
                        else if (DataUtil.Between(DataUtil.IntDateToDateTime(transcriptRow.TxnDT), this._calcInstDate4.AddDays(8.0), this._returnDue))
                            this._IC.DMIPenEstPayCorp.PenEstCorpPayments.AddPenEstCorpPaymentsRow(this._modNo, 5, transcriptRow.TxnNo);
                        else if (DataUtil.Between(DataUtil.IntDateToDateTime(transcriptRow.TxnDT), this._defper == 2 ? this._calcInstDate1.AddDays(8.0) : (this._defper == 3 ? this._calcInstDate2.AddDays(8.0) : (this._defper == 4 ? this._calcInstDate3.AddDays(8.0) : (this._defper == 5 ? this._calcInstDate4.AddDays(8.0) : DateTime.MinValue))), this._calcInstDate6.AddDays(7.0)))
                            this._IC.DMIPenEstPayCorp.PenEstCorpPayments.AddPenEstCorpPaymentsRow(this._modNo, 6, transcriptRow.TxnNo);
                    }
                }
                // As above, a credit-election row is added only if none exists for this ModNo and
                // TxnNo.
                foreach (DataRow dataRow in this.TxnFiltered.Select("ModNo =" + this._modNo.ToString() + " and TranCD in (710,716) and Excluded=0"))
                {
                    dsModule.TranscriptRow transcriptRow = (dsModule.TranscriptRow)dataRow;
                    if (this._IC.DMIPenEstPayCorp.PenEstCorpCredElec.FindByModNoTxnNo(this._modNo, transcriptRow.TxnNo) == null)
                        this._IC.DMIPenEstPayCorp.PenEstCorpCredElec.AddPenEstCorpCredElecRow(this._modNo, transcriptRow.TxnNo);
                }
                foreach (DataRow dataRow in this.TxnFiltered.Select("ModNo =" + this._modNo.ToString() + " and TranCD in (806) and Excluded=0"))
                {
                    dsModule.TranscriptRow transcriptRow = (dsModule.TranscriptRow)dataRow;
                    this._IC.DMIPenEstPayCorp.PenEstCorpWith.AddPenEstCorpWithRow(this._modNo, transcriptRow.TxnNo);
                }
                // The grids are reloaded last, so they show the rebuilt assignments and new dates.
                LoadPart2Grid();
                LoadPart2InstallmentGrid();
            }
        }
    }
}
