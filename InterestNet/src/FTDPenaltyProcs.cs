using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Data rules shared by the failure to deposit screens: the credit transaction codes, the
    /// deposit due date of a liability (monthly or semi-weekly depositor, moved past weekends and
    /// holidays), the working tables of the general screen and the write-back of its settings
    /// into the penalty summary and the calculation rows.
    /// </summary>
    public sealed class FTDPenaltyProcs : IDisposable
    {
        private bool disposed = false;
        private IntNetCtrls _IC;
        private InterestNetSingleton.IntNetAppObj _ind;

        /// <summary>
        /// Deposit, payment and credit transfer codes that can count as deposits.
        /// </summary>
        private static readonly int[] CreditCodes = { 610, 611, 612, 640, 641, 642, 650, 651, 652, 660, 661, 662, 670, 671, 672, 700, 701, 702, 706, 710, 712, 716, 760 };
        private static readonly int[] ShortCreditCodes = { 5010, 5020 };

        public FTDPenaltyProcs(IntNetCtrls IC)
        {
            _IC = IC;
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
        }

        public void Dispose()
        {
            if (!disposed)
            {
                _IC = null;
                disposed = true;
            }
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Transaction codes a failure to deposit credit may have; the short code list (TCList 1)
        /// uses the 5000 series.
        /// </summary>
        public int[] TranCodeList(PenTranType tranType, bool shortCodes)
        {
            if (tranType != PenTranType.ftdCredit)
                return new int[0];
            return (int[])(shortCodes ? ShortCreditCodes : CreditCodes).Clone();
        }

        #region Dates

        /// <summary>
        /// True for Saturdays, Sundays and the holidays of the federal calendar and of the
        /// deposit state.
        /// </summary>
        public bool IsNonBusinessDay(DateTime day, int stateJurCD)
        {
            if (day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday)
                return true;
            return IsHoliday(day, stateJurCD);
        }

        public bool IsHoliday(DateTime day, int stateJurCD)
        {
            if (_ind == null || _ind.StaticINData == null)
                return false;
            int d = DataUtil.DateTimeToIntDate(day);
            return _ind.StaticINData.Holidays.Select("HolidayDate = " + d + " and JurCD in (1," + stateJurCD + ")").Length > 0;
        }

        /// <summary>
        /// First business day on or after the date; holiday is set when a holiday moved it.
        /// </summary>
        public DateTime NextBusinessDay(DateTime day, int stateJurCD, out bool holiday)
        {
            holiday = false;
            while (IsNonBusinessDay(day, stateJurCD))
            {
                if (IsHoliday(day, stateJurCD))
                    holiday = true;
                day = day.AddDays(1);
            }
            return day;
        }

        /// <summary>
        /// Deposit due date of a liability. Monthly depositors deposit by the 15th of the next
        /// month; semi-weekly depositors deposit liabilities of Wednesday to Friday by the next
        /// Wednesday and those of Saturday to Tuesday by the next Friday (with at least three
        /// business days after the end of the semi-weekly period).
        /// </summary>
        public DateTime DepositDueDate(DateTime liabDate, int depositorStatus, int stateJurCD, out bool holiday)
        {
            DateTime due;
            if (depositorStatus == 1)
            {
                switch (liabDate.DayOfWeek)
                {
                    case DayOfWeek.Wednesday: due = liabDate.AddDays(7); break;
                    case DayOfWeek.Thursday: due = liabDate.AddDays(6); break;
                    case DayOfWeek.Friday: due = liabDate.AddDays(5); break;
                    case DayOfWeek.Saturday: due = liabDate.AddDays(6); break;
                    case DayOfWeek.Sunday: due = liabDate.AddDays(5); break;
                    case DayOfWeek.Monday: due = liabDate.AddDays(4); break;
                    default: due = liabDate.AddDays(3); break;
                }
            }
            else
            {
                DateTime next = new DateTime(liabDate.Year, liabDate.Month, 1).AddMonths(1);
                due = new DateTime(next.Year, next.Month, 15);
            }
            return NextBusinessDay(due, stateJurCD, out holiday);
        }

        public int StateJurCD(DataTable dtStates, string stateAbbr)
        {
            if (dtStates == null || string.IsNullOrEmpty(stateAbbr))
                return 1;
            DataRow[] r = dtStates.Select("sAbbr = '" + stateAbbr.Replace("'", "''") + "'");
            return r.Length > 0 ? Convert.ToInt32(r[0]["JurCD"]) : 1;
        }

        #endregion

        #region Working tables

        /// <summary>
        /// States a deposit can be made in (holiday calendars): federal as FD, then the states.
        /// </summary>
        public DataTable CreateStatesTable()
        {
            DataTable dt = new DataTable("States");
            dt.Columns.Add("sAbbr", typeof(string));
            dt.Columns.Add("sDesc", typeof(string));
            dt.Columns.Add("JurCD", typeof(int));
            dt.Rows.Add("FD", "Federal", 1);
            if (_ind != null && _ind.JurInt != null)
            {
                foreach (DataRow r in _ind.JurInt.JurisDef.Select("JurCD > 1 and JurCD < 500", "sDesc"))
                {
                    JurInt.JurisDefRow j = (JurInt.JurisDefRow)r;
                    dt.Rows.Add(j.Abbr, j.sDesc, j.JurCD);
                }
            }
            dt.AcceptChanges();
            return dt;
        }

        /// <summary>
        /// Base period codes of the deposit schedule (lookback period).
        /// </summary>
        public DataTable CreateBasePeriodTable()
        {
            DataTable dt = new DataTable("BasePeriodCode");
            dt.Columns.Add("PeriodCD", typeof(int));
            dt.Columns.Add("sDesc", typeof(string));
            dt.PrimaryKey = new DataColumn[] { dt.Columns["PeriodCD"] };
            dt.Rows.Add(0, "0 - Not determined");
            dt.Rows.Add(1, "1 - Monthly schedule depositor");
            dt.Rows.Add(2, "2 - Semi-weekly schedule depositor");
            dt.Rows.Add(3, "3 - $100,000 next-day deposit rule");
            dt.AcceptChanges();
            return dt;
        }

        /// <summary>
        /// Liabilities grid of the general screen: liability date, amount, deposit due date, type
        /// (1 monthly, 2 semi-weekly Wednesday, 3 semi-weekly Friday) and whether a holiday moved
        /// the due date.
        /// </summary>
        public DataTable CreateROFTTable()
        {
            DataTable dt = new DataTable("ROFT");
            dt.Columns.Add("PerEnd", typeof(DateTime));
            dt.Columns.Add("LiabAmt", typeof(double));
            dt.Columns.Add("DueDate", typeof(DateTime));
            dt.Columns.Add("LiabType", typeof(int));
            dt.Columns.Add("Holiday", typeof(int));
            dt.Columns.Add("ShortInd", typeof(int));
            return dt;
        }

        /// <summary>
        /// Credits grid of the general screen: the deposit transactions with their optional
        /// intended (override) date and avoidance flag.
        /// </summary>
        public DataTable CreateCreditsTable()
        {
            DataTable dt = new DataTable("Credits");
            dt.Columns.Add("TxnNo", typeof(int));
            dt.Columns.Add("TranCode", typeof(int));
            dt.Columns.Add("TxnDate", typeof(DateTime));
            dt.Columns.Add("TxnAmt", typeof(double));
            dt.Columns.Add("OverrideDate", typeof(DateTime));
            dt.Columns.Add("Avoidance", typeof(int));
            return dt;
        }

        /// <summary>
        /// Shortfall makeup dates of the period: for each month of the quarter the makeup date
        /// (first Wednesday or Friday after the 15th of the next month for monthly depositors, the
        /// return due date otherwise), moved past holidays.
        /// </summary>
        public DataTable CreateMakeupDatesTable(DateTime periodEnd, int returnDue, int depositorStatus, int stateJurCD)
        {
            DataTable dt = new DataTable("MakeupDates");
            dt.Columns.Add("LiabMonth", typeof(int));
            dt.Columns.Add("MakeUpDate", typeof(DateTime));
            dt.Columns.Add("MakeupType", typeof(int));
            dt.Columns.Add("Holiday", typeof(int));
            if (periodEnd == DateTime.MinValue)
                return dt;
            DateTime first = new DateTime(periodEnd.Year, periodEnd.Month, 1).AddMonths(-2);
            for (int m = 0; m < 3; m++)
            {
                DateTime month = first.AddMonths(m);
                DateTime makeup;
                bool holiday;
                if (depositorStatus == 1)
                {
                    DateTime d = new DateTime(month.Year, month.Month, 15).AddMonths(1);
                    while (d.DayOfWeek != DayOfWeek.Wednesday && d.DayOfWeek != DayOfWeek.Friday)
                        d = d.AddDays(1);
                    makeup = NextBusinessDay(d, stateJurCD, out holiday);
                }
                else
                {
                    makeup = returnDue > 0 ? NextBusinessDay(DataUtil.IntDateToDateTime(returnDue), stateJurCD, out holiday)
                                           : NextBusinessDay(periodEnd.AddMonths(1), stateJurCD, out holiday);
                }
                dt.Rows.Add(month.Year * 100 + month.Month, makeup, depositorStatus == 1 ? 2 : 1, holiday ? 1 : 0);
            }
            dt.AcceptChanges();
            return dt;
        }

        /// <summary>
        /// Fills the liabilities grid table from the saved liabilities of the calculation.
        /// </summary>
        public void PopulateROFTGrid(DataTable roft, dsPenFTD.PenFTDLiabilityDataTable liab, int modNo, int penNo, int calcNo, int depositorStatus, int stateJurCD)
        {
            roft.Clear();
            foreach (DataRow r in liab.Select("ModNo=" + modNo + " and PenNo=" + penNo + " and CalcNo=" + calcNo, "LiabDT", DataViewRowState.CurrentRows))
            {
                dsPenFTD.PenFTDLiabilityRow l = (dsPenFTD.PenFTDLiabilityRow)r;
                DateTime liabDate = DataUtil.IntDateToDateTime(l.LiabDT);
                bool holiday;
                DateTime due = DepositDueDate(liabDate, depositorStatus, stateJurCD, out holiday);
                int type = depositorStatus != 1 ? 1 : (due.DayOfWeek == DayOfWeek.Wednesday ? 2 : 3);
                roft.Rows.Add(liabDate, l.LiabAMT, due, type, holiday ? 1 : 0, 0);
            }
            roft.AcceptChanges();
        }

        /// <summary>
        /// Fills the credits grid table from the credits linked to the calculation.
        /// </summary>
        public void PopulateCreditsGrid(DataTable credits, dsPenFTD.PenFTDCreditDataTable cred, dsModule.TranscriptDataTable transcript, int modNo, int penNo, int calcNo)
        {
            credits.Clear();
            foreach (DataRow r in cred.Select("ModNo=" + modNo + " and PenNo=" + penNo + " and CalcNo=" + calcNo, "", DataViewRowState.CurrentRows))
            {
                dsPenFTD.PenFTDCreditRow c = (dsPenFTD.PenFTDCreditRow)r;
                dsModule.TranscriptRow t = transcript.FindByModNoTxnNo(modNo, c.TxnNo);
                if (t == null || t.Excluded != 0)
                    continue;
                DataRow n = credits.NewRow();
                n["TxnNo"] = t.TxnNo;
                n["TranCode"] = t.TranCD;
                n["TxnDate"] = DataUtil.IntDateToDateTime(t.AdjDT > 0 ? t.AdjDT : t.TxnDT);
                // Credits reduce the liability, so they are kept as positive deposit amounts.
                n["TxnAmt"] = Math.Abs(t.TxnAMT);
                if (c.OverDT > 0)
                    n["OverrideDate"] = DataUtil.IntDateToDateTime(c.OverDT);
                n["Avoidance"] = c.Avoidance;
                credits.Rows.Add(n);
            }
            credits.AcceptChanges();
        }

        /// <summary>
        /// Liabilities grid of the designations screen: one row per liability with its deposit
        /// due date, and the amount still to be met (AmtLeft) starting at the full liability.
        /// </summary>
        public void PopulateLiabGridTableForDesgCtrl(ref DataTable liabGrid, DataTable roft, int depositorStatus, DataTable makeupDates)
        {
            if (liabGrid == null)
            {
                liabGrid = new DataTable();
                liabGrid.Columns.Add("PerEnd", typeof(DateTime));
                liabGrid.Columns.Add("LiabAmt", typeof(double));
                liabGrid.Columns.Add("DateDue", typeof(DateTime));
                liabGrid.Columns.Add("AmtLeft", typeof(double));
                liabGrid.Columns.Add("ShortInd", typeof(int));
            }
            if (liabGrid.GetChanges() != null)
                liabGrid.RejectChanges();
            liabGrid.Clear();
            if (roft == null)
                return;
            foreach (DataRow r in roft.Select("", "DueDate, PerEnd", DataViewRowState.CurrentRows))
            {
                DataRow n = liabGrid.NewRow();
                n["PerEnd"] = r["PerEnd"];
                n["LiabAmt"] = r["LiabAmt"];
                n["DateDue"] = r["DueDate"];
                n["AmtLeft"] = r["LiabAmt"];
                n["ShortInd"] = 0;
                liabGrid.Rows.Add(n);
            }
            // A shortfall can be made up on the makeup dates; these rows carry no period end.
            if (makeupDates != null && depositorStatus == 1)
            {
                foreach (DataRow m in makeupDates.Rows)
                {
                    DataRow n = liabGrid.NewRow();
                    n["PerEnd"] = DateTime.MinValue;
                    n["LiabAmt"] = 0d;
                    n["DateDue"] = m["MakeUpDate"];
                    n["AmtLeft"] = 0d;
                    n["ShortInd"] = 1;
                    liabGrid.Rows.Add(n);
                }
            }
        }

        #endregion

        #region Write back

        /// <summary>
        /// Keeps the return due and compute through dates of the penalty in the summary rows.
        /// </summary>
        public void UpdatePenaltySummary(dsModule.PenaltySummaryDataTable penalties, int modNo, int penNo, int retDue, int runTo)
        {
            if (penalties == null)
                return;
            dsModule.PenaltySummaryRow r = penalties.FindByModNoPenNo(modNo, penNo);
            if (r == null)
            {
                r = penalties.NewPenaltySummaryRow();
                r.ModNo = modNo;
                r.PenNo = penNo;
                r.RetDueDT = retDue;
                r.RunToDT = runTo;
                penalties.AddPenaltySummaryRow(r);
                return;
            }
            if (r.RetDueDT != retDue) r.RetDueDT = retDue;
            if (r.RunToDT != runTo) r.RunToDT = runTo;
        }

        /// <summary>
        /// Writes the settings of the calculation shown into the calculation rows the computation
        /// reads (only fields that differ are written).
        /// </summary>
        public void UpdateActiveCalcs(dsPenFTD.PenFTDCalcDataTable active, DataTable dtStates, int modNo, int penNo, int calcNo,
                                      string calcDesc, bool elecDep, bool semiWeekly, string stateAbbr, double netTaxDue, int basePerCode, bool waive)
        {
            if (active == null)
                return;
            dsPenFTD.PenFTDCalcRow r = active.FindByModNoPenNoCalcNo(modNo, penNo, calcNo);
            if (r == null)
            {
                r = active.NewPenFTDCalcRow();
                r.ModNo = modNo;
                r.PenNo = penNo;
                r.CalcNo = calcNo;
                r.CalcDesc = calcDesc ?? "";
                r.ElecDep = elecDep ? 1 : 0;
                r.DepStat = semiWeekly ? 1 : 0;
                r.StateCD = stateAbbr ?? "";
                r.TotalTax = netTaxDue;
                r.PeriodCD = basePerCode;
                r.Waive = waive ? 1 : 0;
                active.AddPenFTDCalcRow(r);
                return;
            }
            if (r.CalcDesc != (calcDesc ?? "")) r.CalcDesc = calcDesc ?? "";
            if (r.ElecDep != (elecDep ? 1 : 0)) r.ElecDep = elecDep ? 1 : 0;
            if (r.DepStat != (semiWeekly ? 1 : 0)) r.DepStat = semiWeekly ? 1 : 0;
            if (r.StateCD != (stateAbbr ?? "")) r.StateCD = stateAbbr ?? "";
            if (!DataUtil.CompareDoubles(r.TotalTax, netTaxDue)) r.TotalTax = netTaxDue;
            if (r.PeriodCD != basePerCode) r.PeriodCD = basePerCode;
            if (r.Waive != (waive ? 1 : 0)) r.Waive = waive ? 1 : 0;
        }

        #endregion
    }
}
