/*
 * Builds the data table for a credit elect transfer report on one tax module. PrepartData runs
 * LoadReportTable on a copy of the transcript rows. LoadReportTable checks that the module is a
 * type 2 return after 1982 and that a module for the next tax year exists. It then uses that next
 * module's owed amounts and quarterly payments to spread the module's credit over four
 * installments. The result holds numbered groups of rows: credit transfers (1), next-period
 * amounts owed (2), quarterly payments (3), one summary row (4) and two validation rows (5) that
 * check the split against code 1011 and 830/836 transactions.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using QUAMERACustomMessageBox;
using CredElectReportDataTable = TypedDataSets.AnalyzeReportsData.CredElectReportDataTable;
using CredElectReportRow = TypedDataSets.AnalyzeReportsData.CredElectReportRow;
using System.Globalization;

namespace InterestNet
{
    /// <summary>
    /// Holds the chosen module and the finished report table. An instance can be reused by setting
    /// ModNo and calling PrepartData again, which replaces dtDet.
    /// </summary>
    public class PrepCreditElectTrans : IDisposable
    {
        /// <summary>
        /// Set on the first Dispose call so later calls skip the body.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Keeps the controls object, which supplies the module and transcript tables and the owner
        /// form for message boxes, and takes the application instance from the singleton.
        /// </summary>
        public PrepCreditElectTrans(IntNetCtrls IC)
        {
            _IC = IC;
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
        }

        #region IDisposable Members

        /// <summary>
        /// Marks the object disposed and suppresses finalization, so an explicitly disposed object
        /// never reaches the finalizer.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// On both the explicit and the finalizer path the only work is setting the flag; the class
        /// holds nothing to release.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                this.disposed = true;
            }
        }

        /// <summary>
        /// The finalizer path enters the same method with disposing false.
        /// </summary>
        ~PrepCreditElectTrans()
        {
            Dispose(false);
        }
        #endregion

        /// <summary>
        /// The table built by the last PrepartData call; null before any call and after a run that
        /// ended with a message box.
        /// </summary>
        private DataTable _rptDet;
        /// <summary>
        /// Module whose credit transfers are reported; set it through ModNo before calling
        /// PrepartData, because every query below filters on it.
        /// </summary>
        private int _modNo;
        private int _jurCD;
        private int _repNo;
        private IntNetCtrls _IC;
        private InterestNetSingleton.IntNetAppObj _ind;

        public int ModNo
        {
            get { return _modNo; }
            set { _modNo = value; }
        }

        public int JurCD
        {
            get { return _jurCD; }
            set { _jurCD = value; }
        }

        public int RepNo
        {
            get { return _repNo; }
            set { _repNo = value; }
        }

        /// <summary>
        /// Exposes the result of the last PrepartData call without rebuilding it.
        /// </summary>
        public DataTable dtDet
        {
            get
            {
                return _rptDet;
            }
        }

        /// <summary>
        /// Returns false only when LoadReportTable returned null, and by then the user has already
        /// seen a message saying why, so callers need not show another.
        /// </summary>
        public bool PrepartData()
        {
            _rptDet = LoadReportTable();
            if (_rptDet == null)
                return false;
            return true;
        }

        /// <summary>
        /// Works in one pass: validate the module, find the next-year module, total credits and
        /// amounts owed, pick the percentage, split the credit by quarter, then emit rows and flag
        /// footers. Every early exit shows a message and returns null.
        /// </summary>
        private DataTable LoadReportTable()
        {
            TypedDataSets.dsModule.TranscriptDataTable newdt = new TypedDataSets.dsModule.TranscriptDataTable();
            // An empty filter and sort with CurrentRows leaves out deleted rows. ToTable makes a
            // detached copy, and merging it into a typed table gives typed rows for the LINQ
            // queries below without touching the shared Transcript table.
            newdt.Merge(new DataView(_IC.DMIModule.Transcript, "", "", DataViewRowState.CurrentRows).ToTable());
            bool note = false;

            int mod2 = 0;
            // The date is the last day of the tax month, for example TaxYear 2000, TaxMonth 12
            // gives Dec 31 2000. TaxYear 0 gives DateTime.MinValue. The query is deferred and
            // first runs at ElementAt below. DaysInMonth throws for a month outside 1 to 12.
            var b = _IC.DMIModule.Module.Where(mdrow => mdrow.ModNo == _modNo)
                .Select(mdrow => new {
                            ModNo = mdrow.ModNo,
                            TaxYear = mdrow.TaxYear,
                            IDNo = mdrow.IDNo,
                            TaxType = mdrow.TaxType,
                            ModDesc = mdrow.ModDesc,
                            BalSheet = false,
                            TaxMonth = mdrow.TaxMonth,
                            date = ((mdrow.TaxYear == 0) ? DateTime.MinValue :
                                new DateTime(mdrow.TaxYear, mdrow.TaxMonth, DateTime.DaysInMonth(mdrow.TaxYear, mdrow.TaxMonth)))
                        });

            // ModNo must name an existing module row; Enumerable.ElementAt throws
            // ArgumentOutOfRangeException when the sequence is empty.
            var Mdrow = b.ElementAt(0);
            // TaxYear 0 also fails this test, so the MinValue date from the projection never
            // reaches the month arithmetic below.
            if (Mdrow.TaxType != 2 || Mdrow.TaxYear <= 1982)
            {
                QUAMERAMessageBox.Show(_IC.MainFrm, "This report is available only for Tax Years after 1982 with Tax Type 1120.",
                    "Invalid Tax Year/Type", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }

            // Doubling single quotes keeps an apostrophe in IDNo or ModDesc from ending the string
            // literal in the DataTable filter expression. The first query finds next-year type 2
            // modules with the same ID and the same description. The second drops the description
            // test.
            var c = _IC.DMIModule.Module.Select("IDNo = '" + Mdrow.IDNo.Replace("'", "''") + "' and TaxType = 2 and TaxYear = " + (Mdrow.TaxYear + 1) + " and ModDesc = '" + Mdrow.ModDesc.Replace("'", "''") + "'");
            var d = _IC.DMIModule.Module.Select("IDNo = '" + Mdrow.IDNo.Replace("'", "''") + "' and TaxType = 2 and TaxYear = " + (Mdrow.TaxYear + 1));
            // A match on description is preferred. If several rows match, the first in Select's
            // result is used. Without any next-year module the report cannot compute amounts owed,
            // so it stops.
            if (c.Count() > 0)
            {
                TypedDataSets.dsModule.ModuleRow Mdrow2 = (TypedDataSets.dsModule.ModuleRow)c[0];
                mod2 = Mdrow2.ModNo;
            }
            else if (d.Count() > 0)
            {
                TypedDataSets.dsModule.ModuleRow Mdrow2 = (TypedDataSets.dsModule.ModuleRow)d[0];
                mod2 = Mdrow2.ModNo;
            }
            else
            {
                QUAMERAMessageBox.Show(_IC.MainFrm, "This report can only be run for tax periods that have the subsequent" +
                    " tax period entered in the system.  Add the subsequent tax module to the system and try again.",
                    "Missing Subsequent Module");
                return null;
            }

            // Installment due dates are the 15th of the months 4, 6, 9 and 12 months after the
            // period end. Example: Dec 31 2000 plus 4 months is Apr 30 2001, so Date1 is Apr 15
            // 2001, then Jun 15, Sep 15 and Dec 15 2001.
            DateTime Date1 = new DateTime(Mdrow.date.AddMonths(4).Year, Mdrow.date.AddMonths(4).Month, 15);
            DateTime Date2 = new DateTime(Mdrow.date.AddMonths(6).Year, Mdrow.date.AddMonths(6).Month, 15);
            DateTime Date3 = new DateTime(Mdrow.date.AddMonths(9).Year, Mdrow.date.AddMonths(9).Month, 15);
            DateTime Date4 = new DateTime(Mdrow.date.AddMonths(12).Year, Mdrow.date.AddMonths(12).Month, 15);
            // The 15th of the month three months after the period end; Mar 15 2001 in the example.
            DateTime DateSusp = new DateTime(Mdrow.date.AddMonths(3).Year, Mdrow.date.AddMonths(3).Month, 15);
            // One year after DateSusp, Mar 15 2002 in the example. It is always the same day as
            // the 15th of the month 15 months after the period end, which the leftover checks
            // below use.
            DateTime DateNAdj = DateSusp.AddMonths(12);
            double AmtCredit = 0;   //amount from the module specified
            double AmtOwedD = 0; //Amounts owed 5 or 4 yr carryback
            double AmtOwed = 0;  //Amounts owed 5 or 4 yr carryback
            double Percent = 0;
            double Total2 = 0;
            double Total3 = 0;
            double Total4 = 0;
            double Quarter = 0;
            double RemCredit = 0;
            double PayBQtr1 = 0, PayBQtr2 = 0, PayBQtr3 = 0, PayBQtr4 = 0;

            // First pass: totals all three credit codes in the module and codes 710, 712 and 716
            // in the next module. It is used only to set note; Added rows are skipped.
            foreach (DataRow drk in newdt.Select("ModNo=" + _modNo + " and Added = 0"))
            {
                TypedDataSets.dsModule.TranscriptRow dr = (TypedDataSets.dsModule.TranscriptRow)drk;
                if (dr.TranCD == 830 || dr.TranCD == 832 || dr.TranCD == 836)
                    AmtCredit += dr.TxnAMT;
            }
            foreach (DataRow drk in newdt.Select("ModNo=" + mod2 + " and Added = 0"))
            {
                TypedDataSets.dsModule.TranscriptRow dr = (TypedDataSets.dsModule.TranscriptRow)drk;
                if (dr.TranCD == 710 || dr.TranCD == 712 || dr.TranCD == 716)
                    AmtOwedD += dr.TxnAMT;
            }
            // Flipping the sign lets the two totals be compared directly. The comparison is exact
            // on doubles, so even a one-cent difference sets note.
            AmtOwedD *= -1;
            note = !(AmtCredit == AmtOwedD);
            // Reset so the second pass starts from zero rather than adding onto the first-pass
            // totals.
            AmtCredit = AmtOwedD = 0;

            // The credit actually spread over the quarters counts codes 830 and 836 only; 832 is
            // not included.
            foreach (DataRow drk in newdt.Select("ModNo=" + _modNo + " and Added = 0"))
            {
                TypedDataSets.dsModule.TranscriptRow dr = (TypedDataSets.dsModule.TranscriptRow)drk;
                if (dr.TranCD == 830 || dr.TranCD == 836)
                    AmtCredit += dr.TxnAMT;
            }
            // AmtOwed, the sum of codes 150 and 766 in the next module, is the base for every
            // installment amount below.
            foreach (DataRow drk in newdt.Select("ModNo=" + mod2 + " and Added = 0 "))
            {
                TypedDataSets.dsModule.TranscriptRow dr = (TypedDataSets.dsModule.TranscriptRow)drk;
                if (dr.TranCD == 150 || dr.TranCD == 766)
                    AmtOwed += dr.TxnAMT;
                if (dr.TranCD == 710 || dr.TranCD == 716)
                    AmtOwedD += dr.TxnAMT;
            }
            AmtOwedD *= -1;
            // The percentage depends on the date one year after the period end. Strings are parsed
            // as month/day/year. Example: Dec 31 2000 gives Dec 31 2001, on or after Dec 1 1994,
            // so Percent is 1. A date in no window leaves Percent at 0, which makes every
            // installment target 0.
            if (DataUtil.Between(Mdrow.date.AddMonths(12), DateTime.Parse("1/1/1983", CultureInfo.InvariantCulture), DateTime.Parse("11/30/1983", CultureInfo.InvariantCulture)))
                Percent = .8;
            else if (DataUtil.Between(Mdrow.date.AddMonths(12), DateTime.Parse("12/1/1983", CultureInfo.InvariantCulture), DateTime.Parse("11/30/1992", CultureInfo.InvariantCulture)))
                Percent = .9;
            else if (DataUtil.Between(Mdrow.date.AddMonths(12), DateTime.Parse("12/1/1992", CultureInfo.InvariantCulture), DateTime.Parse("5/31/1993", CultureInfo.InvariantCulture)))
                Percent = .93;
            else if (DataUtil.Between(Mdrow.date.AddMonths(12), DateTime.Parse("6/1/1993", CultureInfo.InvariantCulture), DateTime.Parse("11/30/1994", CultureInfo.InvariantCulture)))
                Percent = .97;
            else if (Mdrow.date.AddMonths(12) >= DateTime.Parse("12/1/1994", CultureInfo.InvariantCulture))
                Percent = 1;

            // One installment is a quarter of the required amount, rounded to cents. Example:
            // AmtOwed 1000 at Percent .9 gives 900, so Quarter is 225, Total2 450 and Total3 675.
            Quarter = DataUtil.RoundDouble((AmtOwed * Percent) / 4, 2);
            Total2 = Quarter * 2;
            Total3 = Quarter * 3;
            // The fourth cumulative target is the full unrounded amount, so any rounding left out
            // of Quarter falls into the last quarter.
            Total4 = (AmtOwed * Percent);
            // The final installment is the rounded full amount less three rounded quarters: 900 -
            // 675 = 225 in the example. It differs from Quarter only by the rounding remainder.
            RemCredit = ((DataUtil.RoundDouble((AmtOwed * Percent), 2)) - (DataUtil.RoundDouble(Total3, 2)));

            // Buckets next-module payments with codes 660 and 670 into four date windows. The
            // first window opens the day after the period end and closes three days after Date1.
            // Each later window opens four days after the previous due date, so with Date1 Apr 15
            // the first window closes Apr 18 and the second opens Apr 19.
            foreach (DataRow drk in newdt.Select("ModNo=" + mod2 + " and Added = 0 "))
            {
                TypedDataSets.dsModule.TranscriptRow dr = (TypedDataSets.dsModule.TranscriptRow)drk;
                if (dr.TranCD == 660 || dr.TranCD == 670)
                    if (DataUtil.Between(DataUtil.IntDateToDateTime(dr.TxnDT), Mdrow.date.AddDays(1), Date1.AddDays(3)))
                        PayBQtr1 += dr.TxnAMT;

                if (dr.TranCD == 660 || dr.TranCD == 670)
                    if (DataUtil.Between(DataUtil.IntDateToDateTime(dr.TxnDT), Date1.AddDays(4), Date2.AddDays(3)))
                        PayBQtr2 += dr.TxnAMT;

                if (dr.TranCD == 660 || dr.TranCD == 670)
                    if (DataUtil.Between(DataUtil.IntDateToDateTime(dr.TxnDT), Date2.AddDays(4), Date3.AddDays(3)))
                        PayBQtr3 += dr.TxnAMT;

                if (dr.TranCD == 660 || dr.TranCD == 670)
                    if (DataUtil.Between(DataUtil.IntDateToDateTime(dr.TxnDT), Date3.AddDays(4), Date4.AddDays(3)))
                        PayBQtr4 += dr.TxnAMT;
            }
            // Signs are flipped as with AmtOwedD, so the allocation below subtracts these sums
            // from each shortfall.
            PayBQtr1 *= -1;
            PayBQtr2 *= -1;
            PayBQtr3 *= -1;
            PayBQtr4 *= -1;

            double CreAssign1 = 0;
            double CreAssign2 = 0;
            double CreAssign3 = 0;
            double CreAssign4 = 0;
            double CreAssignleftover = 0;
            double Trelease1 = 0;
            double TRelease2 = 0;
            double TRelease3 = 0;

            // Credit goes to the quarters in order. Each shortfall is the cumulative target minus
            // what has been released so far and that quarter's payments. Example: Quarter 225,
            // Total4 900, credit 500, payments 100, 0, 300, 0. Q1 shortfall 125: assign 125,
            // leftover 375, released 225. Q2 450-225-0=225: assign 225, leftover 150, released
            // 450. Q3 675-450-300=-75: assign 0, released 750. Q4 900-750-0=150: assign 150,
            // leftover 0.
            if (AmtCredit >= ((Quarter - PayBQtr1)) && Quarter != 0 && (Quarter - PayBQtr1) > 0)
            {
                CreAssign1 = (Quarter - PayBQtr1);
                CreAssignleftover = AmtCredit - CreAssign1;
                Trelease1 = CreAssign1 + PayBQtr1;
            }
            else if ((Quarter - PayBQtr1) <= 0)
            {
                // Payments already meet the first installment, so the whole credit carries forward
                // and the amount released equals the payments.
                CreAssign1 = 0;
                CreAssignleftover = AmtCredit;
                Trelease1 = PayBQtr1;
            }
            else
            {
                // The credit cannot cover the first shortfall, so all of it goes to quarter 1 and
                // nothing is left for later quarters.
                CreAssign1 = AmtCredit;
                CreAssignleftover = 0;
                Trelease1 = CreAssign1 + PayBQtr1;
            }

            // The quarter 2 target is cumulative (two installments), so an overpayment or release
            // in quarter 1 reduces what quarter 2 still needs.
            if (CreAssignleftover >= ((Total2) - Trelease1 - PayBQtr2) && Quarter != 0 && (Total2) - Trelease1 - PayBQtr2 > 0)
            {
                CreAssign2 = (Total2 - Trelease1 - PayBQtr2);
                CreAssignleftover -= CreAssign2;
                TRelease2 = Trelease1 + CreAssign2 + PayBQtr2;
            }
            else if (((Total2) - Trelease1 - PayBQtr2) <= 0)
            {
                // No assignment, so CreAssignleftover is left unchanged for quarter 3.
                CreAssign2 = 0;
                TRelease2 = Trelease1 + PayBQtr2;
            }
            else
            {
                CreAssign2 = CreAssignleftover;
                CreAssignleftover = 0;
                TRelease2 = (Trelease1 + CreAssign2 + PayBQtr2);
            }

            // The same three cases for quarter 3 against three cumulative installments; TRelease3
            // feeds the quarter 4 shortfall.
            if (CreAssignleftover >= ((Total3) - TRelease2 - PayBQtr3) && Quarter != 0 && (Total3) - TRelease2 - PayBQtr3 > 0)
            {
                CreAssign3 = ((Total3) - TRelease2 - PayBQtr3);
                CreAssignleftover -= CreAssign3;
                TRelease3 = TRelease2 + CreAssign3 + PayBQtr3;
            }
            else if (((Total3) - TRelease2 - PayBQtr3) <= 0)
            {
                CreAssign3 = 0;
                TRelease3 = TRelease2 + PayBQtr3;
            }
            else
            {
                CreAssign3 = CreAssignleftover;
                CreAssignleftover = 0;
                TRelease3 = TRelease2 + CreAssign3 + PayBQtr3;
            }

            // Quarter 4 measures against the unrounded Total4. No release total is kept because
            // nothing follows, and whatever credit remains is reported as CreAssignleftover.
            if (CreAssignleftover >= ((Total4) - TRelease3 - PayBQtr4) && Quarter != 0 && (Total4) - TRelease3 - PayBQtr4 > 0)
            {
                CreAssign4 = (Total4 - TRelease3 - PayBQtr4);
                CreAssignleftover -= CreAssign4;
            }
            else if ((Total4 - TRelease3 - PayBQtr4) <= 0)
            {
                CreAssign4 = 0;
            }
            else
            {
                CreAssign4 = CreAssignleftover;
                CreAssignleftover = 0;
            }

            // credCodes are the credit transfer codes listed in group 1; exclCodes are the
            // exclusion codes that drop a credit row from the report.
            int[] credCodes = new int[] { 830, 832, 836 };
            int[] exclCodes = new int[] { 102, 103 };

            // Credit rows excluded with code 102 or 103 are dropped; rows excluded with any other
            // code are kept. This check leaves out Added rows, like the report query, and is used
            // only to stop when there is nothing to report.
            var newtb = newdt.Where(txnrow => txnrow.ModNo == _modNo && txnrow.Added == 0 && credCodes.Contains(txnrow.TranCD) &&
                ((txnrow.Excluded == 1) ? !exclCodes.Contains(txnrow.ExcludeCD) : true));
            // This check also makes sure q below has at least one row, so q.ElementAt(0) further
            // down has a row to take.
            if (newtb.Count() == 0)
            {
                QUAMERAMessageBox.Show(_IC.MainFrm, "There are no credit elect transfers in the selected module.",
                    "No Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return null;
            }
            // Group 1: the module's credit transfer rows in date order, carrying the note flag.
            // The query is deferred and is enumerated again by each later use.
            var q = newdt.Where(txnrow => txnrow.ModNo == _modNo && txnrow.Added == 0
                            && credCodes.Contains(txnrow.TranCD) && ((txnrow.Excluded == 1) ? !exclCodes.Contains(txnrow.ExcludeCD) : true))
                .OrderBy(txnrow => txnrow.TxnDT)
                .Select(txnrow => new
                {
                    ngroup = 1,
                    rec_mod = _modNo,
                    rec_tran = txnrow.TxnNo,
                    ddate = txnrow.TxnDT,
                    amount = (double)txnrow.TxnAMT,
                    id_no = Mdrow.IDNo,
                    taxtype = Mdrow.TaxType,
                    taxyear = Mdrow.TaxYear,
                    taxmonth = Mdrow.TaxMonth,
                    code = txnrow.TranCD,
                    code_desc = DataUtil.TranCodeFiter(txnrow.TranCD).sDesc,
                    lnote = note,
                    timestamp = "",
                    chdr1 = "",
                    chdr2 = "",
                    quarterly_tran = false,
                    percentage = (double)0.00,
                    quarter660 = 0
                });

            int[] AmtOwedSub = new int[] { 150, 766 };
            // Group 2: next-module rows with codes 150 and 766 that are not excluded, ordered by
            // code then date. They carry Percent, and rec_mod keeps the selected module number so
            // every group links to it.
            var s1 = newdt.Where(txnrow => txnrow.ModNo == mod2 && AmtOwedSub.Contains(txnrow.TranCD)
                && (txnrow.Excluded == 0))
                .OrderBy(txnrow => txnrow.TranCD)
                .ThenBy(txnrow => txnrow.TxnDT)
                .Select(txnrow => new
                {
                    ngroup = 2,
                    rec_mod = _modNo,
                    rec_tran = txnrow.TxnNo,
                    ddate = txnrow.TxnDT,
                    amount = (double)txnrow.TxnAMT,
                    id_no = Mdrow.IDNo,
                    taxtype = Mdrow.TaxType,
                    taxyear = Mdrow.TaxYear,
                    taxmonth = Mdrow.TaxMonth,
                    code = txnrow.TranCD,
                    code_desc = DataUtil.TranCodeFiter(txnrow.TranCD).sDesc,
                    lnote = note,
                    timestamp = "",
                    chdr1 = "",
                    chdr2 = "",
                    quarterly_tran = false,
                    percentage = (double)Percent,
                    quarter660 = 0
                });

            int[] payByQtr = new int[] { 660, 670 };
            // Group 3, quarter 1: non-excluded 660/670 payments in the first window. Tax fields
            // are zeroed, and quarter660 tags the quarter that the footer flag loops use.
            var q1 = newdt.Where(txnrow => txnrow.ModNo == mod2 && payByQtr.Contains(txnrow.TranCD)
                        && (txnrow.Excluded == 0)
                        && DataUtil.Between(DataUtil.IntDateToDateTime(txnrow.TxnDT), Mdrow.date.AddDays(1), Date1.AddDays(3)))
                .OrderBy(txnrow => txnrow.TxnDT)
                .Select(txnrow => new
                {
                    ngroup = 3,
                    rec_mod = _modNo,
                    rec_tran = txnrow.TxnNo,
                    ddate = txnrow.TxnDT,
                    amount = (double)txnrow.TxnAMT,
                    id_no = Mdrow.IDNo,
                    taxtype = 0,
                    taxyear = 0,
                    taxmonth = 0,
                    code = txnrow.TranCD,
                    code_desc = DataUtil.TranCodeFiter(txnrow.TranCD).sDesc,
                    lnote = note,
                    timestamp = "",
                    chdr1 = "",
                    chdr2 = "",
                    quarterly_tran = false,
                    percentage = (double)0.00,
                    quarter660 = 1
                });
            // Quarter 2 window, tagged 2; q3 and q4 repeat the pattern for windows 3 and 4.
            var q2 = newdt.Where(txnrow => txnrow.ModNo == mod2 && payByQtr.Contains(txnrow.TranCD)
                        && (txnrow.Excluded == 0)
                        && DataUtil.Between(DataUtil.IntDateToDateTime(txnrow.TxnDT), Date1.AddDays(4), Date2.AddDays(3)))
                .OrderBy(txnrow => txnrow.TxnDT)
                .Select(txnrow => new
                {
                    ngroup = 3,
                    rec_mod = _modNo,
                    rec_tran = txnrow.TxnNo,
                    ddate = txnrow.TxnDT,
                    amount = (double)txnrow.TxnAMT,
                    id_no = Mdrow.IDNo,
                    taxtype = 0,
                    taxyear = 0,
                    taxmonth = 0,
                    code = txnrow.TranCD,
                    code_desc = DataUtil.TranCodeFiter(txnrow.TranCD).sDesc,
                    lnote = note,
                    timestamp = "",
                    chdr1 = "",
                    chdr2 = "",
                    quarterly_tran = false,
                    percentage = (double)0.00,
                    quarter660 = 2
                });
            var q3 = newdt.Where(txnrow => txnrow.ModNo == mod2 && payByQtr.Contains(txnrow.TranCD)
                        && (txnrow.Excluded == 0)
                        && DataUtil.Between(DataUtil.IntDateToDateTime(txnrow.TxnDT), Date2.AddDays(4), Date3.AddDays(3)))
                .OrderBy(txnrow => txnrow.TxnDT)
                .Select(txnrow => new
                {
                    ngroup = 3,
                    rec_mod = _modNo,
                    rec_tran = txnrow.TxnNo,
                    ddate = txnrow.TxnDT,
                    amount = (double)txnrow.TxnAMT,
                    id_no = Mdrow.IDNo,
                    taxtype = 0,
                    taxyear = 0,
                    taxmonth = 0,
                    code = txnrow.TranCD,
                    code_desc = DataUtil.TranCodeFiter(txnrow.TranCD).sDesc,
                    lnote = note,
                    timestamp = "",
                    chdr1 = "",
                    chdr2 = "",
                    quarterly_tran = false,
                    percentage = (double)0.00,
                    quarter660 = 3
                });
            var q4 = newdt.Where(txnrow => txnrow.ModNo == mod2 && payByQtr.Contains(txnrow.TranCD)
                        && (txnrow.Excluded == 0)
                        && DataUtil.Between(DataUtil.IntDateToDateTime(txnrow.TxnDT), Date3.AddDays(4), Date4.AddDays(3)))
                .OrderBy(txnrow => txnrow.TxnDT)
                .Select(txnrow => new
                {
                    ngroup = 3,
                    rec_mod = _modNo,
                    rec_tran = txnrow.TxnNo,
                    ddate = txnrow.TxnDT,
                    amount = (double)txnrow.TxnAMT,
                    id_no = Mdrow.IDNo,
                    taxtype = 0,
                    taxyear = 0,
                    taxmonth = 0,
                    code = txnrow.TranCD,
                    code_desc = DataUtil.TranCodeFiter(txnrow.TranCD).sDesc,
                    lnote = note,
                    timestamp = "",
                    chdr1 = "",
                    chdr2 = "",
                    quarterly_tran = false,
                    percentage = (double)0.00,
                    quarter660 = 4
                });
            // The fixed group order: credits, amounts owed, then payments by quarter. All the
            // queries run lazily inside the loop that follows.
            var q11 = q.Concat(s1).Concat(q1).Concat(q2).Concat(q3).Concat(q4);

            CredElectReportDataTable newdt2 = new CredElectReportDataTable();

            // Copies each projected row into the typed report table. ddate goes from the stored
            // integer date to a DateTime. All footer and asterisk flags start false and are set
            // later. totalowed is filled only on group 2 rows.
            foreach (var r in q11)
            {
                CredElectReportRow newrow = newdt2.NewCredElectReportRow();
                newrow.ngroup = r.ngroup;
                newrow.rec_mod = r.rec_mod;
                newrow.rec_tran = r.rec_tran;
                newrow.ddate = DataUtil.IntDateToDateTime(r.ddate);
                newrow.amount = r.amount;
                newrow.id_no = r.id_no;
                newrow.taxtype = r.taxtype;
                newrow.taxyear = r.taxyear;
                newrow.taxmonth = r.taxmonth;
                newrow.code = r.code;
                newrow.code_desc = r.code_desc;
                newrow.lnote = r.lnote;
                newrow.timestamp = r.timestamp;
                newrow.chdr1 = r.chdr1;
                newrow.chdr2 = r.chdr2;
                newrow.percentage = r.percentage;
                newrow.quater660 = r.quarter660;
                newrow.lbnd1ftr = newrow.lbnd2ftr = newrow.lbnd3q1ftr = newrow.lbnd3q2ftr = newrow.lbnd3q3ftr = newrow.lbnd3q4ftr = newrow.lprintast = false;
                newrow.totalowed = (newrow.ngroup == 2) ? AmtOwed : 0;
                newdt2.AddCredElectReportRow(newrow);
            }

            // The earliest credit row's transaction number links the summary and validation rows
            // to the module's records.
            var t11 = q.ElementAt(0);
            CredElectReportRow newrowt1 = newdt2.NewCredElectReportRow();
            // Group 4 is the single summary row with due dates, payments, assignments, leftover
            // and the final installment.
            newrowt1.ngroup = 4;
            newrowt1.rec_mod = _modNo;
            newrowt1.rec_tran = t11.rec_tran;
            newrowt1.ddate1 = Date1;
            newrowt1.ddate2 = Date2;
            newrowt1.ddate3 = Date3;
            newrowt1.ddate4 = Date4;
            newrowt1.owecum = Quarter;
            newrowt1.pay1 = PayBQtr1;
            newrowt1.pay2 = PayBQtr2;
            newrowt1.pay3 = PayBQtr3;
            newrowt1.pay4 = PayBQtr4;
            newrowt1.ceassign1 = CreAssign1;
            newrowt1.ceassign2 = CreAssign2;
            newrowt1.ceassign3 = CreAssign3;
            newrowt1.ceassign4 = CreAssign4;
            newrowt1.leftover = CreAssignleftover;
            newrowt1.id_no = Mdrow.IDNo;
            newrowt1.taxtype = Mdrow.TaxType;
            newrowt1.taxyear = Mdrow.TaxYear;
            newrowt1.taxmonth = Mdrow.TaxMonth;
            newrowt1.nextadj = DateNAdj;
            newrowt1.timestamp = "";
            newrowt1.chdr1 = "";
            newrowt1.chdr2 = "";
            newrowt1.oweqtr4 = RemCredit;
            newrowt1.crelease = "";
            newdt2.AddCredElectReportRow(newrowt1);

            //validation step 1
            string c1 = "", c2 = "", c3 = "", c4 = "", c5 = "";

            // A 1011 row is a candidate when its amount cancels the assignment to within .01, or
            // when its adjustment date is Date1. Excluded candidates are skipped, and the first
            // candidate that is not excluded ends the search. The code starts as d and stays d if
            // no such candidate is found. a replaces it when the amount is off, and b or c is
            // added when the suspense or adjustment date differs. Example: assignment 125 and a
            // row of -125.50 with correct dates gives a.
            if (CreAssign1 > 0)
            {
                c1 = "d";   //Insufficient Data
                // This Select has no Added or Excluded filter, so added rows can also be
                // candidates.
                var valdtables = newdt.Select("ModNo = " + _modNo + " and TranCD = 1011");
                foreach (DataRow drk in valdtables)
                {
                    TypedDataSets.dsModule.TranscriptRow dr = (TypedDataSets.dsModule.TranscriptRow)drk;
                    if ((Math.Abs(dr.TxnAMT + CreAssign1) < .01) || DataUtil.IntDateToDateTime(dr.AdjDT) == Date1)
                    {
                        if (dr.Excluded == 0)
                        {
                            if (Math.Abs(dr.TxnAMT + CreAssign1) >= .01)
                                c1 = "a";   //Insufficient Data with Mismatch
                            if (DataUtil.IntDateToDateTime(dr.SuspDT) != DateSusp)
                                c1 += ((c1.Length == 0) ? "b" : ",b");  //with Susp Date Errors
                            if (DataUtil.IntDateToDateTime(dr.AdjDT) != Date1)
                                c1 += ((c1.Length == 0) ? "c" : ",c");  //with Adj Date Error
                            if (c1.Length != 0)
                                break;
                            c1 = "ok";  // Data is correct
                            break;
                        }
                    }
                }
            }

            // The same check for the second installment against Date2.
            if (CreAssign2 > 0)
            {
                c2 = "d";   //Insufficient Data
                var valdtables = newdt.Select("ModNo = " + _modNo + " and TranCD = 1011");
                foreach (DataRow drk in valdtables)
                {
                    TypedDataSets.dsModule.TranscriptRow dr = (TypedDataSets.dsModule.TranscriptRow)drk;
                    if ((Math.Abs(dr.TxnAMT + CreAssign2) < .01) || DataUtil.IntDateToDateTime(dr.AdjDT) == Date2)
                    {
                        if (dr.Excluded == 0)
                        {
                            if (Math.Abs(dr.TxnAMT + CreAssign2) >= .01)
                                c2 = "a";   //Insufficient Data with Mismatch
                            if (DataUtil.IntDateToDateTime(dr.SuspDT) != DateSusp)
                                c2 += ((c2.Length == 0) ? "b" : ",b");  //with Susp Date Errors
                            if (DataUtil.IntDateToDateTime(dr.AdjDT) != Date2)
                                c2 += ((c2.Length == 0) ? "c" : ",c");  //with Adj Date Error
                            if (c2.Length != 0)
                                break;
                            c2 = "ok";  // Data is correct
                            break;
                        }
                    }
                }
            }

            // The same check for the third installment against Date3.
            if (CreAssign3 > 0)
            {
                c3 = "d";   //Insufficient Data
                var valdtables = newdt.Select("ModNo = " + _modNo + " and TranCD = 1011");
                foreach (DataRow drk in valdtables)
                {
                    TypedDataSets.dsModule.TranscriptRow dr = (TypedDataSets.dsModule.TranscriptRow)drk;
                    if ((Math.Abs(dr.TxnAMT + CreAssign3) < .01) || DataUtil.IntDateToDateTime(dr.AdjDT) == Date3)
                    {
                        if (dr.Excluded == 0)
                        {
                            if (Math.Abs(dr.TxnAMT + CreAssign3) >= .01)
                                c3 = "a";   //Insufficient Data with Mismatch
                            if (DataUtil.IntDateToDateTime(dr.SuspDT) != DateSusp)
                                c3 += ((c3.Length == 0) ? "b" : ",b");  //with Susp Date Errors
                            if (DataUtil.IntDateToDateTime(dr.AdjDT) != Date3)
                                c3 += ((c3.Length == 0) ? "c" : ",c");  //with Adj Date Error
                            if (c3.Length != 0)
                                break;
                            c3 = "ok";  // Data is correct
                            break;
                        }
                    }
                }
            }

            // The same check for the fourth installment against Date4.
            if (CreAssign4 > 0)
            {
                c4 = "d";   //Insufficient Data
                var valdtables = newdt.Select("ModNo = " + _modNo + " and TranCD = 1011");
                foreach (DataRow drk in valdtables)
                {
                    TypedDataSets.dsModule.TranscriptRow dr = (TypedDataSets.dsModule.TranscriptRow)drk;
                    if ((Math.Abs(dr.TxnAMT + CreAssign4) < .01) || DataUtil.IntDateToDateTime(dr.AdjDT) == Date4)
                    {
                        if (dr.Excluded == 0)
                        {
                            if (Math.Abs(dr.TxnAMT + CreAssign4) >= .01)
                                c4 = "a";   //Insufficient Data
                            if (DataUtil.IntDateToDateTime(dr.SuspDT) != DateSusp)
                                c4 += ((c4.Length == 0) ? "b" : ",b");  //with Susp Date Errors
                            if (DataUtil.IntDateToDateTime(dr.AdjDT) != Date4)
                                c4 += ((c4.Length == 0) ? "c" : ",c");  //with Adj Date Error
                            if (c4.Length != 0)
                                break;
                            c4 = "ok";  // Data is correct
                            break;
                        }
                    }
                }
            }

            // The leftover credit is checked against an adjustment date on the 15th of the month
            // 15 months after the period end, Mar 15 2002 in the running example.
            if (CreAssignleftover > 0)
            {
                c5 = "d";   //Insufficient Data
                var valdtables = newdt.Select("ModNo = " + _modNo + " and TranCD = 1011");
                foreach (DataRow drk in valdtables)
                {
                    TypedDataSets.dsModule.TranscriptRow dr = (TypedDataSets.dsModule.TranscriptRow)drk;
                    if ((Math.Abs(dr.TxnAMT + CreAssignleftover) < .01) || (DataUtil.IntDateToDateTime(dr.AdjDT) == new DateTime(Mdrow.date.AddMonths(15).Year, Mdrow.date.AddMonths(15).Month, 15)))
                    {
                        if (dr.Excluded == 0)
                        {    // do the adjustment date - 15th of the month
                            if (Math.Abs(dr.TxnAMT + CreAssignleftover) >= .01)
                                c5 = "a";   //Insufficient Data
                            if (DataUtil.IntDateToDateTime(dr.SuspDT) != DateSusp)
                                c5 += ((c5.Length == 0) ? "b" : ",b");  //with Susp Date Errors
                            if (DataUtil.IntDateToDateTime(dr.AdjDT) != new DateTime(Mdrow.date.AddMonths(15).Year, Mdrow.date.AddMonths(15).Month, 15))
                                c5 += ((c5.Length == 0) ? "c" : ",c");  //with Adj Date Error
                            if (c5.Length != 0)
                                break;
                            c5 = "ok";  // Data is correct
                            break;
                        }
                    }
                }
            }
            // Codes that are neither empty nor ok get the Errors: prefix. An empty code means the
            // amount was not positive, so there was nothing to check.
            c1 = (c1.Length == 0 || c1 == "ok") ? c1 : "Errors: " + c1;
            c2 = (c2.Length == 0 || c2 == "ok") ? c2 : "Errors: " + c2;
            c3 = (c3.Length == 0 || c3 == "ok") ? c3 : "Errors: " + c3;
            c4 = (c4.Length == 0 || c4 == "ok") ? c4 : "Errors: " + c4;
            c5 = (c5.Length == 0 || c5 == "ok") ? c5 : "Errors: " + c5;

            // The first group 5 row carries the 1011 check results; nsubgrp 1011 tells it apart
            // from the 836 row. It also carries the suspense dates and the final installment.
            CredElectReportRow newrow1 = newdt2.NewCredElectReportRow();
            newrow1.ngroup = 5;
            newrow1.rec_mod = _modNo;
            newrow1.rec_tran = t11.rec_tran;
            newrow1.ddate1 = Date1;
            newrow1.ddate2 = Date2;
            newrow1.ddate3 = Date3;
            newrow1.ddate4 = Date4;
            newrow1.quarter = Quarter;
            newrow1.owecum = Quarter;
            newrow1.pay1 = PayBQtr1;
            newrow1.pay2 = PayBQtr2;
            newrow1.pay3 = PayBQtr3;
            newrow1.pay4 = PayBQtr4;
            newrow1.cetotal = AmtOwed;
            newrow1.ceassign1 = CreAssign1;
            newrow1.ceassign2 = CreAssign2;
            newrow1.ceassign3 = CreAssign3;
            newrow1.ceassign4 = CreAssign4;
            newrow1.leftover = CreAssignleftover;
            newrow1.id_no = Mdrow.IDNo;
            newrow1.taxtype = Mdrow.TaxType;
            newrow1.taxyear = Mdrow.TaxYear;
            newrow1.taxmonth = Mdrow.TaxMonth;
            newrow1.suspdate = DateSusp;
            newrow1.nextadj = DateNAdj;
            newrow1.nextsusp = DateSusp;
            newrow1.errcode1 = c1;
            newrow1.errcode2 = c2;
            newrow1.errcode3 = c3;
            newrow1.errcode4 = c4;
            newrow1.errcode5 = c5;
            newrow1.timestamp = "";
            newrow1.chdr1 = "";
            newrow1.chdr2 = "";
            newrow1.nsubgrp = 1011;
            newrow1.oweqtr4 = RemCredit;
            newrow1.crelease = "";
            newdt2.AddCredElectReportRow(newrow1);

            //validation step 2
            c1 = ""; c2 = ""; c3 = ""; c4 = ""; c5 = "";
            // The second check runs against the module's 830/836 rows. Here the amount must equal
            // the assignment with the same sign (TxnAMT minus the amount), and the suspense date
            // is not checked, so no b is ever added.
            if (CreAssign1 > 0)
            {
                c1 = "d";   //Insufficient Data
                // Matches every 830/836 row in the module, whatever its Added flag; excluded rows
                // are skipped inside the loop.
                var valdtables = newdt.Select("ModNo = " + _modNo + " and TranCD in (830,836)");
                foreach (DataRow drk in valdtables)
                {
                    TypedDataSets.dsModule.TranscriptRow dr = (TypedDataSets.dsModule.TranscriptRow)drk;
                    if ((Math.Abs(dr.TxnAMT - CreAssign1) < .01) || DataUtil.IntDateToDateTime(dr.AdjDT) == Date1)
                    {
                        if (dr.Excluded == 0)
                        {
                            if (Math.Abs(dr.TxnAMT - CreAssign1) >= .01)
                                c1 = "a";   //Insufficient Data with Mismatch
                            if (DataUtil.IntDateToDateTime(dr.AdjDT) != Date1)
                                c1 += ((c1.Length == 0) ? "c" : ",c");  //with Adj Date Error
                            if (c1.Length != 0)
                                break;
                            c1 = "ok";  // Data is correct
                            break;
                        }
                    }
                }
            }
            if (CreAssign2 > 0)
            {
                c2 = "d";   //Insufficient Data
                var valdtables = newdt.Select("ModNo = " + _modNo + " and TranCD in (830,836)");
                foreach (DataRow drk in valdtables)
                {
                    TypedDataSets.dsModule.TranscriptRow dr = (TypedDataSets.dsModule.TranscriptRow)drk;
                    if ((Math.Abs(dr.TxnAMT - CreAssign2) < .01) || DataUtil.IntDateToDateTime(dr.AdjDT) == Date2)
                    {
                        if (dr.Excluded == 0)
                        {
                            if (Math.Abs(dr.TxnAMT - CreAssign2) >= .01)
                                c2 = "a";   //Insufficient Data with Mismatch
                            if (DataUtil.IntDateToDateTime(dr.AdjDT) != Date2)
                                c2 += ((c2.Length == 0) ? "c" : ",c");  //with Adj Date Error
                            if (c2.Length != 0)
                                break;
                            c2 = "ok";  // Data is correct
                            break;
                        }
                    }
                }
            }

            if (CreAssign3 > 0)
            {
                c3 = "d";   //Insufficient Data
                var valdtables = newdt.Select("ModNo = " + _modNo + " and TranCD in (830,836)");
                foreach (DataRow drk in valdtables)
                {
                    TypedDataSets.dsModule.TranscriptRow dr = (TypedDataSets.dsModule.TranscriptRow)drk;
                    if ((Math.Abs(dr.TxnAMT - CreAssign3) < .01) || DataUtil.IntDateToDateTime(dr.AdjDT) == Date3)
                    {
                        if (dr.Excluded == 0)
                        {
                            if (Math.Abs(dr.TxnAMT - CreAssign3) >= .01)
                                c3 = "a";   //Insufficient Data with Mismatch
                            if (DataUtil.IntDateToDateTime(dr.AdjDT) != Date3)
                                c3 += ((c3.Length == 0) ? "c" : ",c");  //with Adj Date Error
                            if (c3.Length != 0)
                                break;
                            c3 = "ok";  // Data is correct
                            break;
                        }
                    }
                }
            }

            if (CreAssign4 > 0)
            {
                c4 = "d";   //Insufficient Data
                var valdtables = newdt.Select("ModNo = " + _modNo + " and TranCD in (830,836)");
                foreach (DataRow drk in valdtables)
                {
                    TypedDataSets.dsModule.TranscriptRow dr = (TypedDataSets.dsModule.TranscriptRow)drk;
                    if ((Math.Abs(dr.TxnAMT - CreAssign4) < .01) || DataUtil.IntDateToDateTime(dr.AdjDT) == Date4)
                    {
                        if (dr.Excluded == 0)
                        {
                            if (Math.Abs(dr.TxnAMT - CreAssign4) >= .01)
                                c4 = "a";   //Insufficient Data
                            if (DataUtil.IntDateToDateTime(dr.AdjDT) != Date4)
                                c4 += ((c4.Length == 0) ? "c" : ",c");  //with Adj Date Error
                            if (c4.Length != 0)
                                break;
                            c4 = "ok";  // Data is correct
                            break;
                        }
                    }
                }
            }

            if (CreAssignleftover > 0)
            {
                c5 = "d";   //Insufficient Data
                var valdtables = newdt.Select("ModNo = " + _modNo + " and TranCD in (830,836)");
                foreach (DataRow drk in valdtables)
                {
                    TypedDataSets.dsModule.TranscriptRow dr = (TypedDataSets.dsModule.TranscriptRow)drk;
                    if ((Math.Abs(dr.TxnAMT - CreAssignleftover) < .01) || (DataUtil.IntDateToDateTime(dr.AdjDT) == new DateTime(Mdrow.date.AddMonths(15).Year, Mdrow.date.AddMonths(15).Month, 15)))
                    {
                        if (dr.Excluded == 0)
                        {    // do the adjustment date - 15th of the month
                            if (Math.Abs(dr.TxnAMT - CreAssignleftover) >= .01)
                                c5 = "a";   //Insufficient Data
                            if (DataUtil.IntDateToDateTime(dr.AdjDT) != new DateTime(Mdrow.date.AddMonths(15).Year, Mdrow.date.AddMonths(15).Month, 15))
                                c5 += ((c5.Length == 0) ? "c" : ",c");  //with Adj Date Error
                            if (c5.Length != 0)
                                break;
                            c5 = "ok";  // Data is correct
                            break;
                        }
                    }
                }
            }
            c1 = (c1.Length == 0 || c1 == "ok") ? c1 : "Errors: " + c1;
            c2 = (c2.Length == 0 || c2 == "ok") ? c2 : "Errors: " + c2;
            c3 = (c3.Length == 0 || c3 == "ok") ? c3 : "Errors: " + c3;
            c4 = (c4.Length == 0 || c4 == "ok") ? c4 : "Errors: " + c4;
            c5 = (c5.Length == 0 || c5 == "ok") ? c5 : "Errors: " + c5;

            CredElectReportRow newrow2 = newdt2.NewCredElectReportRow();
            newrow2.ngroup = 5;
            newrow2.rec_mod = _modNo;
            newrow2.rec_tran = t11.rec_tran;
            newrow2.ddate1 = Date1;
            newrow2.ddate2 = Date2;
            newrow2.ddate3 = Date3;
            newrow2.ddate4 = Date4;
            newrow2.quarter = Quarter;
            newrow2.owecum = Quarter;
            newrow2.pay1 = PayBQtr1;
            newrow2.pay2 = PayBQtr2;
            newrow2.pay3 = PayBQtr3;
            newrow2.pay4 = PayBQtr4;
            newrow2.cetotal = AmtOwed;
            newrow2.ceassign1 = CreAssign1;
            newrow2.ceassign2 = CreAssign2;
            newrow2.ceassign3 = CreAssign3;
            newrow2.ceassign4 = CreAssign4;
            newrow2.leftover = CreAssignleftover;
            newrow2.id_no = Mdrow.IDNo;
            newrow2.taxtype = Mdrow.TaxType;
            newrow2.taxyear = Mdrow.TaxYear;
            newrow2.taxmonth = Mdrow.TaxMonth;
            newrow2.nextadj = DateNAdj;
            newrow2.errcode1 = c1;
            newrow2.errcode2 = c2;
            newrow2.errcode3 = c3;
            newrow2.errcode4 = c4;
            newrow2.errcode5 = c5;
            newrow2.timestamp = "";
            newrow2.chdr1 = "";
            newrow2.chdr2 = "";
            // Marks the second group 5 row. Unlike the 1011 row, it sets no suspdate, nextsusp or
            // oweqtr4.
            newrow2.nsubgrp = 836;
            newrow2.crelease = "";
            newdt2.AddCredElectReportRow(newrow2);

            // update group 1 report memberships with last and first flags and
            // the blank flag if needed..
            
            var grp1rows = newdt2.Where(grow => grow.ngroup == 1);
            // Group 1 always has at least one row, thanks to the earlier empty check, so the
            // indexing below is in range.
            int cnt1 = grp1rows.Count();
            int r1u = 0;
            foreach (DataRow rc in newdt2.Select("ngroup=1"))
            {
                CredElectReportRow grp1Row = (CredElectReportRow)rc;
                r1u++;
                // The last group 1 row in Select's order gets the band footer flag, plus the
                // asterisk flag when note is set.
                if (cnt1 == r1u)
                {
                    grp1Row.lbnd1ftr = true;
                    if (grp1Row.lnote)
                    {
                        grp1Row.lprintast = true;
                        break;
                    }
                }
            }
            // The first group 1 row always loses note and asterisk. With a single group 1 row,
            // this clears the asterisk just set on it.
            newdt2.Select("ngroup=1")[0]["lnote"] = false;
            newdt2.Select("ngroup=1")[0]["lprintast"] = false;

            // Ok do the same to group 2 (first and last)
            var grp2rows = newdt2.Where(grow => grow.ngroup == 2);
            // The footer flag is set only when group 2 has two or more rows; a single row gets
            // none.
            if (grp2rows.Count() > 1)
            {
                int cnt2 = grp2rows.Count();
                int r2u = 0;
                foreach (DataRow rc in newdt2.Select("ngroup=2"))
                {
                    CredElectReportRow grp2Row = (CredElectReportRow)rc;
                    r2u++;
                    if (cnt2 == r2u)
                        grp2Row.lbnd2ftr = true;
                }
            }

            // Ok do the same to group 3 for qtr 4 (first and last)
            var grp3q4rows = newdt2.Where(grow => grow.ngroup == 3 && grow.quater660 == 4);
            if (grp3q4rows.Count() > 1)
            {
                int cnt3q4 = grp3q4rows.Count();
                int r3u = 0;
                // Walks all group 3 rows but counts only quarter 4 ones; when the count reaches
                // the total, the current row is the last quarter 4 row and gets the footer flag.
                foreach (DataRow rc in newdt2.Select("ngroup=3"))
                {
                    CredElectReportRow grp3Row = (CredElectReportRow)rc;
                    if (grp3Row.quater660 == 4) r3u++;
                    if (cnt3q4 == r3u)
                    {
                        grp3Row.lbnd3q4ftr = true;
                        break;
                    }
                }
            }

            // Ok do the same to group 3 for qtr 3 (first and last)
            var grp3q3rows = newdt2.Where(grow => grow.ngroup == 3 && grow.quater660 == 3);
            // The same last-row flag for quarter 3 payments.
            if (grp3q3rows.Count() > 1)
            {
                int cnt3q3 = grp3q3rows.Count();
                int r3u = 0;
                foreach (DataRow rc in newdt2.Select("ngroup=3"))
                {
                    CredElectReportRow grp3Row = (CredElectReportRow)rc;
                    if (grp3Row.quater660 == 3) r3u++;
                    if (cnt3q3 == r3u)
                    {
                        grp3Row.lbnd3q3ftr = true;
                        break;
                    }
                }
            }
            // Ok do the same to group 3 for qtr 2 (first and last)
            var grp3q2rows = newdt2.Where(grow => grow.ngroup == 3 && grow.quater660 == 2);
            // The same last-row flag for quarter 2 payments.
            if (grp3q2rows.Count() > 1)
            {
                int cnt3q2 = grp3q2rows.Count();
                int r3u = 0;
                foreach (DataRow rc in newdt2.Select("ngroup=3"))
                {
                    CredElectReportRow grp3Row = (CredElectReportRow)rc;
                    if (grp3Row.quater660 == 2) r3u++;
                    if (cnt3q2 == r3u)
                    {
                        grp3Row.lbnd3q2ftr = true;
                        break;
                    }
                }
            }
            // Ok do the same to group 3 for qtr 1 (first and last)
            var grp3q1rows = newdt2.Where(grow => grow.ngroup == 3 && grow.quater660 == 1);
            // The same last-row flag for quarter 1 payments.
            if (grp3q1rows.Count() > 1)
            {
                int cnt3q1 = grp3q1rows.Count();
                int r3u = 0;
                foreach (DataRow rc in newdt2.Select("ngroup=3"))
                {
                    CredElectReportRow grp3Row = (CredElectReportRow)rc;
                    if (grp3Row.quater660 == 1) r3u++;
                    if (cnt3q1 == r3u)
                    {
                        grp3Row.lbnd3q1ftr = true;
                        break;
                    }
                }
            }
            // Sets RptLink to 1 on every row.
            foreach (CredElectReportRow rc in newdt2)
            {
                rc.RptLink = 1;
            }
            
            // Set data set to a common share
            newdt2.AcceptChanges();
            // AcceptChanges runs first so every copied row is in the Unchanged state. The copy
            // becomes dtDet under the table name "1".
            DataTable dt = newdt2.Copy();
            dt.TableName = "1";
            if (dt.Rows.Count == 0)
                return null;
            else
                return dt;
        }
    }
}
