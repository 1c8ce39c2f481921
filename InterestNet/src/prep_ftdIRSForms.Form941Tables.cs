using System;
using System.Linq;
using System.Data;

namespace InterestNet
{
    partial class prep_ftdIRSForms
    {
        /// <summary>
        /// Builds the empty main-return table for a given form year. Columns are added or left out
        /// by year because the printed layout changed over time, so a field that is filled in must
        /// check that its column exists for that year.
        /// </summary>
        private DataTable Create941Main(int formYear)
        {
            DataTable dt = new DataTable();

            dt.Columns.Add("line1", Type.GetType("System.Int32")); //single quarter designation
            dt.Columns.Add("line2", Type.GetType("System.Double")); //total wages
            dt.Columns.Add("line3", Type.GetType("System.Double")); //total withheld income tax

            // Year-gated columns. Line 4 exists only before 2009, line 5 and Address2 only before
            // 2005, and line 6 only from 2005 on.
            if (formYear < 2009)
                dt.Columns.Add("line4", Type.GetType("System.Double")); //withheld but not remitted

            if (formYear < 2005)
                dt.Columns.Add("line5", Type.GetType("System.Double")); //total taxes

            dt.Columns.Add("line6a", Type.GetType("System.Double")); //wages and tips subject to withholding
            dt.Columns.Add("line6b", Type.GetType("System.Double")); //unreported tips
            dt.Columns.Add("line6c", Type.GetType("System.Double")); //(= line 6a + 6b)
            dt.Columns.Add("line6d", Type.GetType("System.Double")); //Adjustment

            if (formYear >= 2005)
                dt.Columns.Add("line6", Type.GetType("System.Double")); //total taxes before adjustments

            dt.Columns.Add("line7a", Type.GetType("System.Double")); //current quarter's adjustment for fractions
            dt.Columns.Add("line7b", Type.GetType("System.Double")); //current quarter's sick pay

            if (formYear >= 2013)
            {
                dt.Columns.Add("line7c", typeof(double)); // current quarter's adjustments for tips and group term life ins.
                dt.Columns.Add("line7d", typeof(double)); // qual small bus health plan premium
            }

            dt.Columns.Add("line8", Type.GetType("System.Double")); //total taxes after adjustments
            dt.Columns.Add("line8a", Type.GetType("System.String")); //x.x adjustment of business code
            dt.Columns.Add("line9", Type.GetType("System.Double")); //NET taxes (= line 8 + 8a) NOTE: 2005 is the last year NOT to include 8a
            dt.Columns.Add("line9sick", Type.GetType("System.Double")); //total taxes (see instructions)
            dt.Columns.Add("line9frac", Type.GetType("System.Double")); //total taxes (see instructions)


            if (formYear >= 2005)
                dt.Columns.Add("line7tips", Type.GetType("System.Double")); //total taxes (see instructions)

            if (formYear >= 2005 && formYear <= 2008)
            {
                dt.Columns.Add("line7pqtr", Type.GetType("System.Double"));  //partial qtr adj
                dt.Columns.Add("line7fit", Type.GetType("System.Double")); //+
                dt.Columns.Add("line7ssmd", Type.GetType("System.Double")); //+
            }

            if (formYear < 2005)
            {
                dt.Columns.Add("line9other", Type.GetType("System.Double")); // OTHER REFUNDABLE (see instructions)
                dt.Columns.Add("line10", Type.GetType("System.Double")); //TOTAL ADJUSTMENTS (see instructions)
            }

            dt.Columns.Add("line11", Type.GetType("System.Double")); //TOTAL TAXES AFTER ADJUSTMENTS (combine ln's 9 & 10)
            dt.Columns.Add("line12", Type.GetType("System.Double")); //TOTAL DEPOSITS FOR THIS QUARTER - Including overpayment applied last quarter
            dt.Columns.Add("line13", Type.GetType("System.Double")); //BALANCE DUE (if line 11 more than line 12)
            dt.Columns.Add("line14", Type.GetType("System.Double")); //OVERPAYMENT (if line 12 more than line 11)
            dt.Columns.Add("line15", Type.GetType("System.Double")); //overpayment refunded
            dt.Columns.Add("line16", Type.GetType("System.Double")); //overpayment applied to next return
            dt.Columns.Add("line16app", Type.GetType("System.String")); //overpayment applied?
            dt.Columns.Add("line16ref", Type.GetType("System.String")); //overpayment refunded?
            dt.Columns.Add("semiweekly", Type.GetType("System.String")); //semiweekly
            dt.Columns.Add("monthdep", Type.GetType("System.String")); //monthly
            dt.Columns.Add("line17a", Type.GetType("System.Double")); //monthly
            dt.Columns.Add("line17b", Type.GetType("System.Double")); //monthly
            dt.Columns.Add("line17c", Type.GetType("System.Double")); //monthly
            dt.Columns.Add("line17d", Type.GetType("System.Double")); //monthly
            dt.Columns.Add("cmpnyname", Type.GetType("System.String")); //employer name
            dt.Columns.Add("TradeName", Type.GetType("System.String"));  //Trade name if exists
            dt.Columns.Add("Address1", Type.GetType("System.String"));  //1st line of address
            if (formYear < 2005)
                dt.Columns.Add("Address2", Type.GetType("System.String"));  //2nd line of address
            dt.Columns.Add("City", Type.GetType("System.String"));  //city of employer
            dt.Columns.Add("State", Type.GetType("System.String"));  //state of employer
            dt.Columns.Add("ZIP", Type.GetType("System.String"));  //zip code of employer
            dt.Columns.Add("StateCodeA", Type.GetType("System.String"));
            dt.Columns.Add("StateCodeB", Type.GetType("System.String"));
            if (formYear <= 2008)
                dt.Columns.Add("DiffAddr", Type.GetType("System.String"));  //different address?
            dt.Columns.Add("LastFiling", Type.GetType("System.String"));  //last quarterly filing indicator
            dt.Columns.Add("DtLastWage", Type.GetType("System.DateTime"));  //date wages last paid
            dt.Columns.Add("Seasonal", Type.GetType("System.String"));  //seasonal employer (Q2/3 only)
            dt.Columns.Add("ThirdPrtDy", Type.GetType("System.String"));  //third party designee
            dt.Columns.Add("ThirdPrtDn", Type.GetType("System.String"));  //third party designee

            dt.Columns.Add("DesgName", Type.GetType("System.String"));  //designee name

            if (formYear < 2005)
                dt.Columns.Add("DesPhnArea", Type.GetType("System.String"));  //desig 3 digit phone ext

            dt.Columns.Add("DesPhn", Type.GetType("System.String"));  //desig 7 digit phone no

            dt.Columns.Add("DesPIN1", Type.GetType("System.String"));  //designee PIN #1
            dt.Columns.Add("DesPIN2", Type.GetType("System.String"));  //designee PIN #2
            dt.Columns.Add("DesPIN3", Type.GetType("System.String"));  //designee PIN #3
            dt.Columns.Add("DesPIN4", Type.GetType("System.String"));  //designee PIN #4
            dt.Columns.Add("DesPIN5", Type.GetType("System.String"));  //designee PIN #5

            // The signer is split into name and title outside 2005-2007, while those three years
            // use a single Signor column instead. For any one year exactly one of the two layouts
            // exists.
            if (formYear < 2005 || formYear > 2007)
            {
                dt.Columns.Add("SignorName", Type.GetType("System.String"));  //signer's name
                dt.Columns.Add("SignorTit", Type.GetType("System.String"));  //signer's title
            }
            if (formYear.Between(2005, 2007)) // only exists on 2005,2006,2007
                dt.Columns.Add("Signor", Type.GetType("System.String"));
            dt.Columns.Add("TodaysDate", Type.GetType("System.DateTime"));  //todays date
            dt.Columns.Add("EmpTaxID", Type.GetType("System.String"));  //employer tax ID
            dt.Columns.Add("DtQtrEnd", Type.GetType("System.DateTime"));  //give end date

            if (formYear >= 2005)
            {
                dt.Columns.Add("SigPhn", Type.GetType("System.String"));  //signers phn #
                dt.Columns.Add("PPFirm", Type.GetType("System.String"));  //paid prep firm
                dt.Columns.Add("ppaddr", Type.GetType("System.String"));  //paid prep addr
                dt.Columns.Add("ppcityst", Type.GetType("System.String"));  //paid prep cty, st
                dt.Columns.Add("ppzip", Type.GetType("System.String"));  //paid prep zip
                dt.Columns.Add("ppein", Type.GetType("System.String"));  //paid prep ein
                dt.Columns.Add("ppphone", Type.GetType("System.String"));  //paid prep tel no
                dt.Columns.Add("ppssn", Type.GetType("System.String"));  //paid prep ssn
                dt.Columns.Add("ppselfemp", Type.GetType("System.String"));  //paid self-employed?
                dt.Columns.Add("ppname", Type.GetType("System.String"));  //paid preparer name
            }
            // Columns for employee counts, excess wages and COBRA assistance exist only from 2009
            // on.
            if (formYear >= 2009)
            {
                dt.Columns.Add("noemfpe", typeof(int)); //number of employees for pay pd ending
                dt.Columns.Add("noempe", typeof(int)); //number of employees entitled to credit
                dt.Columns.Add("exwgspd", typeof(double)); //excess wages pd
                dt.Columns.Add("cbrpmts", typeof(double)); //COBRA premium assistance payments
                dt.Columns.Add("noemcbr", typeof(int)); //number of employees entitled to COBRA
                dt.Columns.Add("noqempd", typeof(int)); //number of qualified employees during pay period
                dt.Columns.Add("exwgpdm", typeof(double)); //excess wages for the pay period
            }


            // The table has no rows yet, so this only leaves a clean state for callers.
            dt.AcceptChanges();
            return dt;
        }

        /// <summary>
        /// Builds the liability schedule table and adds its single record: employer name, TIN
        /// digits, the quarter checkbox, the three monthly totals and one cell for each day of each
        /// month. The quarter is taken from TaxPeriodEnd, and formYear supplies the year used in
        /// the LiabDT filters.
        /// </summary>
        private DataTable Create941ROFTAndAddRec(int formYear)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("cmpnyname", typeof(string)); //employer name
            dt.Columns.Add("TaxId1", typeof(string)); //tax id digit
            dt.Columns.Add("TaxId2", typeof(string)); //tax id digit
            dt.Columns.Add("TaxId3", typeof(string)); //tax id digit
            dt.Columns.Add("TaxId4", typeof(string)); //tax id digit
            dt.Columns.Add("TaxId5", typeof(string)); //tax id digit
            dt.Columns.Add("TaxId6", typeof(string)); //tax id digit
            dt.Columns.Add("TaxId7", typeof(string)); //tax id digit
            dt.Columns.Add("TaxId8", typeof(string)); //tax id digit
            dt.Columns.Add("TaxId9", typeof(string)); //tax id digit
            dt.Columns.Add("Quarter1", typeof(string));
            dt.Columns.Add("Quarter2", typeof(string));
            dt.Columns.Add("Quarter3", typeof(string));
            dt.Columns.Add("Quarter4", typeof(string));
            dt.Columns.Add("Month1Tot", typeof(double));
            dt.Columns.Add("Month2Tot", typeof(double));
            dt.Columns.Add("Month3Tot", typeof(double));
            dt.Columns.Add("QuarterTot", typeof(double));
            dt.Columns.Add("QuarterEnd", typeof(DateTime));
            dt.Columns.Add("mn1day1", typeof(double));
            dt.Columns.Add("mn1day2", typeof(double));
            dt.Columns.Add("mn1day3", typeof(double));
            dt.Columns.Add("mn1day4", typeof(double));
            dt.Columns.Add("mn1day5", typeof(double));
            dt.Columns.Add("mn1day6", typeof(double));
            dt.Columns.Add("mn1day7", typeof(double));
            dt.Columns.Add("mn1day8", typeof(double));
            dt.Columns.Add("mn1day9", typeof(double));
            dt.Columns.Add("mn1day10", typeof(double));
            dt.Columns.Add("mn1day11", typeof(double));
            dt.Columns.Add("mn1day12", typeof(double));
            dt.Columns.Add("mn1day13", typeof(double));
            dt.Columns.Add("mn1day14", typeof(double));
            dt.Columns.Add("mn1day15", typeof(double));
            dt.Columns.Add("mn1day16", typeof(double));
            dt.Columns.Add("mn1day17", typeof(double));
            dt.Columns.Add("mn1day18", typeof(double));
            dt.Columns.Add("mn1day19", typeof(double));
            dt.Columns.Add("mn1day20", typeof(double));
            dt.Columns.Add("mn1day21", typeof(double));
            dt.Columns.Add("mn1day22", typeof(double));
            dt.Columns.Add("mn1day23", typeof(double));
            dt.Columns.Add("mn1day24", typeof(double));
            dt.Columns.Add("mn1day25", typeof(double));
            dt.Columns.Add("mn1day26", typeof(double));
            dt.Columns.Add("mn1day27", typeof(double));
            dt.Columns.Add("mn1day28", typeof(double));
            dt.Columns.Add("mn1day29", typeof(double));
            dt.Columns.Add("mn1day30", typeof(double));
            dt.Columns.Add("mn1day31", typeof(double));
            dt.Columns.Add("mn2day1", typeof(double));
            dt.Columns.Add("mn2day2", typeof(double));
            dt.Columns.Add("mn2day3", typeof(double));
            dt.Columns.Add("mn2day4", typeof(double));
            dt.Columns.Add("mn2day5", typeof(double));
            dt.Columns.Add("mn2day6", typeof(double));
            dt.Columns.Add("mn2day7", typeof(double));
            dt.Columns.Add("mn2day8", typeof(double));
            dt.Columns.Add("mn2day9", typeof(double));
            dt.Columns.Add("mn2day10", typeof(double));
            dt.Columns.Add("mn2day11", typeof(double));
            dt.Columns.Add("mn2day12", typeof(double));
            dt.Columns.Add("mn2day13", typeof(double));
            dt.Columns.Add("mn2day14", typeof(double));
            dt.Columns.Add("mn2day15", typeof(double));
            dt.Columns.Add("mn2day16", typeof(double));
            dt.Columns.Add("mn2day17", typeof(double));
            dt.Columns.Add("mn2day18", typeof(double));
            dt.Columns.Add("mn2day19", typeof(double));
            dt.Columns.Add("mn2day20", typeof(double));
            dt.Columns.Add("mn2day21", typeof(double));
            dt.Columns.Add("mn2day22", typeof(double));
            dt.Columns.Add("mn2day23", typeof(double));
            dt.Columns.Add("mn2day24", typeof(double));
            dt.Columns.Add("mn2day25", typeof(double));
            dt.Columns.Add("mn2day26", typeof(double));
            dt.Columns.Add("mn2day27", typeof(double));
            dt.Columns.Add("mn2day28", typeof(double));
            dt.Columns.Add("mn2day29", typeof(double));
            dt.Columns.Add("mn2day30", typeof(double));
            dt.Columns.Add("mn2day31", typeof(double));
            dt.Columns.Add("mn3day1", typeof(double));
            dt.Columns.Add("mn3day2", typeof(double));
            dt.Columns.Add("mn3day3", typeof(double));
            dt.Columns.Add("mn3day4", typeof(double));
            dt.Columns.Add("mn3day5", typeof(double));
            dt.Columns.Add("mn3day6", typeof(double));
            dt.Columns.Add("mn3day7", typeof(double));
            dt.Columns.Add("mn3day8", typeof(double));
            dt.Columns.Add("mn3day9", typeof(double));
            dt.Columns.Add("mn3day10", typeof(double));
            dt.Columns.Add("mn3day11", typeof(double));
            dt.Columns.Add("mn3day12", typeof(double));
            dt.Columns.Add("mn3day13", typeof(double));
            dt.Columns.Add("mn3day14", typeof(double));
            dt.Columns.Add("mn3day15", typeof(double));
            dt.Columns.Add("mn3day16", typeof(double));
            dt.Columns.Add("mn3day17", typeof(double));
            dt.Columns.Add("mn3day18", typeof(double));
            dt.Columns.Add("mn3day19", typeof(double));
            dt.Columns.Add("mn3day20", typeof(double));
            dt.Columns.Add("mn3day21", typeof(double));
            dt.Columns.Add("mn3day22", typeof(double));
            dt.Columns.Add("mn3day23", typeof(double));
            dt.Columns.Add("mn3day24", typeof(double));
            dt.Columns.Add("mn3day25", typeof(double));
            dt.Columns.Add("mn3day26", typeof(double));
            dt.Columns.Add("mn3day27", typeof(double));
            dt.Columns.Add("mn3day28", typeof(double));
            dt.Columns.Add("mn3day29", typeof(double));
            dt.Columns.Add("mn3day30", typeof(double));
            dt.Columns.Add("mn3day31", typeof(double));

            dt.AcceptChanges();

            //add main record
            DataRow drNew = dt.NewRow();
            drNew["cmpnyname"] = _drFormGen.CompanyName;

            int part, i;
            string colName;
            // Only digits are copied, one per column, so a TIN written as 12-3456789 fills TaxId1
            // through TaxId9 with the dash skipped. Fewer than nine digits leaves the remaining
            // columns null.
            if (_IC.FTDPenaltyGeneralCtrl.TIN.Length > 0) //TIN exists?
            {
                part = 0;
                for (i = 0; i < _IC.FTDPenaltyGeneralCtrl.TIN.Length; i++)
                {
                    if (Char.IsDigit(_IC.FTDPenaltyGeneralCtrl.TIN, i))
                    {
                        part++;
                        colName = "TaxId" + part.ToString();
                        drNew[colName] = _IC.FTDPenaltyGeneralCtrl.TIN.Substring(i, 1); //search for next digit
                        if (part == 9)
                            break; //max of 9 digits in a TIN
                    }
                }
            }

            string pp;
            // Quarter is taken from the month of TaxPeriodEnd: months 1-3 give 1, 4-6 give 2, 7-9
            // give 3 and 10-12 give 4. The resulting name "quarter2" still matches the "Quarter2"
            // column because DataTable column lookup ignores case when there is no exact match.
            pp = "quarter" + (_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Month <= 3 ? 1 :
                                (_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Month <= 6 ? 2 :
                                (_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Month <= 9 ? 3 : 4)
                                )).ToString();
            drNew[pp] = "X";

            //find 3 months of liabilitites
            double totAmt;
            // The total only adds months that had rows, so QuarterTot is 0 when the quarter has no
            // liability at all.
            totAmt = 0; //total amount penalty is based on
            // 1st month
            object o;
            // LiabDT is compared as an eight-digit yyyymmdd number built from formYear and the
            // month two before TaxPeriodEnd, so for a quarter ending in June the range is
            // formYear0401 to formYear0431. Using day 31 for every month is harmless because no
            // real date has a larger day, and it keeps one pattern for all months.
            o = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)",
                "LiabDT >= " + formYear.ToString() +
                _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-2).Month.ToString().PadLeft(2, '0') + "01" +
                " AND LiabDT <= " + formYear.ToString() +
                _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-2).Month.ToString().PadLeft(2, '0') + "31" +
                " AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() +
                " AND PenNo = " + _penNo.ToString() +
                 " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
            // SUM over zero matching rows returns DBNull rather than 0, so a month with no
            // liability leaves Month1Tot null on the form instead of printing zero.
            if (o != DBNull.Value) // something was found
            {
                drNew["Month1Tot"] = Convert.ToDouble(o);
                totAmt += Convert.ToDouble(o);
            }
            // 2nd month
            o = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)",
                "LiabDT >= " + formYear.ToString() +
                _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-1).Month.ToString().PadLeft(2, '0') + "01" +
                " AND LiabDT <= " + formYear.ToString() +
                _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-1).Month.ToString().PadLeft(2, '0') + "31" +
                " AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() +
                " AND PenNo = " + _penNo.ToString() +
                " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString()
                );
            if (o != DBNull.Value) // something was found
            {
                drNew["Month2Tot"] = Convert.ToDouble(o);
                totAmt += Convert.ToDouble(o);
            }
            // 3rd month
            o = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)",
                "LiabDT >= " + formYear.ToString() +
                _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Month.ToString().PadLeft(2, '0') + "01" +
                " AND LiabDT <= " + formYear.ToString() +
                _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Month.ToString().PadLeft(2, '0') + "31" +
                " AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() +
                " AND PenNo = " + _penNo.ToString() +
                 " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
            if (o != DBNull.Value) // something was found
            {
                drNew["Month3Tot"] = Convert.ToDouble(o);
                totAmt += Convert.ToDouble(o);
            }
            drNew["QuarterTot"] = totAmt;
            drNew["QuarterEnd"] = _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd;


            //now go put it there and also find
            string partnm;
            DataRow[] drs;
            int dy, mn;
            // One query covers the whole quarter, from day 01 of the first month through day 31 of
            // the last month, with the same ModNo, PenNo and CalcNo filter as the three monthly
            // sums, so the daily cells add up to QuarterTot.
            drs = _IC.DMIPenFTD.PenFTDLiability.Select("LiabDT >= " + formYear.ToString() +
               _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-2).Month.ToString().PadLeft(2, '0') + "01" +
               " AND LiabDT <= " + formYear.ToString() +
               _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Month.ToString().PadLeft(2, '0') + "31" +
               " AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() +
               " AND PenNo = " + _penNo.ToString() +
               " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString()
               );
            foreach (DataRow dr in drs)
            {
                // LiabDT text is read as yyyymmdd: characters 4-5 are the month and 6-7 the day,
                // so 20240517 gives month 5, day 17. A value shorter than eight characters would
                // throw here.
                mn = Convert.ToInt32(dr["LiabDT"].ToString().Substring(4, 2)); //get month

                dy = Convert.ToInt32(dr["LiabDT"].ToString().Substring(6, 2)); //get day
                //get mnth 1 2 or 3 based on last month of qtr
                if (mn.InList(4, 7, 10))
                    mn = 1;
                else if (mn.InList(5, 8, 11))
                    mn = 2;
                else if (mn.InList(6, 9, 12))
                    mn = 3;

                // If two liability rows fall on the same day, the later one overwrites the cell
                // rather than being added, so a day cell then holds only one amount even though
                // the monthly totals include both.
                partnm = "mn" + mn.ToString() + "day" + dy.ToString();
                drNew[partnm] = Convert.ToDouble(dr["LiabAMT"]);
            }

            dt.Rows.Add(drNew);

            dt.AcceptChanges();
            return dt;
        }

        /// <summary>
        /// Builds the payment voucher table with one record, splitting the voucher amount into
        /// dollars and cents and marking the quarter checkbox from TaxPeriodEnd.
        /// </summary>
        DataTable Create941VoucherAndAddRec()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("TaxId1", Type.GetType("System.String")); //tax id part 1
            dt.Columns.Add("TaxId2", Type.GetType("System.String")); //tax id part 2
            dt.Columns.Add("PayDollar", Type.GetType("System.Double")); //amt Dollars
            dt.Columns.Add("PaymtCents", Type.GetType("System.String")); //amt cents
            dt.Columns.Add("TaxPeriod", Type.GetType("System.String")); //tax period
            dt.Columns.Add("quarter1", Type.GetType("System.String")); //checkbox for 1st 3 months
            dt.Columns.Add("quarter2", Type.GetType("System.String")); //checkbox for 2nd 3 months
            dt.Columns.Add("quarter3", Type.GetType("System.String")); //checkbox for 3rd 3 months
            dt.Columns.Add("quarter4", Type.GetType("System.String")); //checkbox for 4th 3 months
            dt.Columns.Add("BusName", Type.GetType("System.String")); //business name
            dt.Columns.Add("addr1", Type.GetType("System.String"));  //addr line 1
            dt.Columns.Add("addr2", Type.GetType("System.String"));  //addr line 2
            dt.Columns.Add("FullAmt", Type.GetType("System.Double"));   //full amount

            dt.AcceptChanges();

            //load it up
            DataRow drNew = dt.NewRow();
            // TaxId1 takes the first two characters and TaxId2 everything from index 3 on, which
            // skips the character at index 2. This assumes a TIN of the form 12-3456789.
            if (_IC.FTDPenaltyGeneralCtrl.TIN.Length > 2)
                drNew["TaxId1"] = _IC.FTDPenaltyGeneralCtrl.TIN.Substring(0, 2); //part1 tin

            if (_IC.FTDPenaltyGeneralCtrl.TIN.Length > 3)
                drNew["TaxId2"] = _IC.FTDPenaltyGeneralCtrl.TIN.Substring(3); //part 2

            //dollar amt vs cents   2315.36
            string measureCents, cents;
            double doubleCents;
            // The amount is formatted with two decimals so the last two characters are always the
            // cents, even for a negative amount in parentheses. For 2315.36 this gives "2,315.36",
            // cents "36" and PayDollar 2315.00.
            measureCents = _drFormDet.VoucherAMT.ToString("#,#0.00;(#,#0.00)");
            cents = measureCents.Substring(measureCents.Length - 2, 2);
            doubleCents = Convert.ToDouble(cents) / 100.0; //makes it easier to do math
            //print voucher amount
            drNew["PayDollar"] = _drFormDet.VoucherAMT - doubleCents;
            drNew["PaymtCents"] = cents;
            drNew["TaxPeriod"] = _IC.FTDPenaltyGeneralCtrl.TaxPeriodRange;
            //mark correct quarter by date
            if (_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Month <= 3)
                drNew["quarter1"] = "X";
            else if (_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Month <= 6)
                drNew["quarter2"] = "X";
            else if (_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Month <= 9)
                drNew["quarter3"] = "X";
            else
                drNew["quarter4"] = "X";

            //employer name, addr etc
            drNew["BusName"] = _drFormGen.CompanyName;
            // Both address lines are joined with a space, so an empty Addr2 leaves a trailing
            // space.
            drNew["addr1"] = _drFormGen.Addr1 + " " + _drFormGen.Addr2;
            drNew["addr2"] = _drFormGen.City + ", " + _drFormGen.State + " " + _drFormGen.Zip;
            drNew["FullAmt"] = _drFormDet.VoucherAMT;

            dt.Rows.Add(drNew);

            dt.AcceptChanges();
            return dt;
        }
    }
}
