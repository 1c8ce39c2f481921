/*
 * Builds three ADO.NET DataTables with fixed column names for Form 943 output.
 * Create943VoucherAndAddRec is the only method that adds data: it reads the
 * _IC.FTDPenaltyGeneralCtrl settings and the _drFormGen and _drFormDet rows and returns a table
 * holding one voucher row. Create943Main and Create943ROFT1 return empty tables with columns only,
 * so whatever fills and binds them must use the exact column names given here. The three methods
 * share no state and can be called in any order, but the voucher method needs its source fields
 * set first. Every table has an Int32 rpt_link column, which the voucher row sets to 1.
 */
using System;
using FarPoint.Win.Spread;
using System.Windows.Forms;
using System.Drawing.Printing;
using Microsoft.VisualBasic;
using System.Data;
using TypedDataSets;
using processINF;
using FarPoint.Win;



namespace InterestNet
{
    internal partial class prep_ftdIRSForms : IDisposable
    {
        /// <summary>
        /// Builds the payment voucher table and fills its single row. The amount is split into
        /// whole dollars and cents, and the TIN and the company name are split into fixed pieces.
        /// The result always has exactly one row, and AcceptChanges leaves that row in the
        /// Unchanged state. TIN is read through .Length, so it must not be null or the method
        /// throws before any row is added.
        /// </summary>
        private DataTable Create943VoucherAndAddRec()
        {
            // PayDollar and TotPayment are double columns, and all the other data columns are
            // strings, so the split pieces are stored as text.
            DataTable TblVoucher = new DataTable();
            TblVoucher.Columns.Add("rpt_link", typeof(Int32));
            TblVoucher.Columns.Add("TaxId1", typeof(string));
            TblVoucher.Columns.Add("TaxId2", typeof(string));
            TblVoucher.Columns.Add("PayDollar", typeof(double));
            TblVoucher.Columns.Add("PaymtCents", typeof(string));
            TblVoucher.Columns.Add("BusName", typeof(string));
            TblVoucher.Columns.Add("addr1", typeof(string));
            TblVoucher.Columns.Add("addr2", typeof(string));
            TblVoucher.Columns.Add("CmpyNm4L1", typeof(string));
            TblVoucher.Columns.Add("CmpyNm4L2", typeof(string));
            TblVoucher.Columns.Add("CmpyNm4L3", typeof(string));
            TblVoucher.Columns.Add("CmpyNm4L4", typeof(string));
            TblVoucher.Columns.Add("TotPayment", typeof(double));
            TblVoucher.AcceptChanges();
            // Only the year of TaxPeriodEnd is used, and it decides the layout of the second
            // address line further down.
            int calendaryear = this._IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Year;
            DataRow dr = TblVoucher.NewRow();
            // The row is built in full before Rows.Add, so the table never holds a row that is
            // only partly set.
            dr["rpt_link"] = 1;

            {
                // EIN1 and 2
                if (this._IC.FTDPenaltyGeneralCtrl.TIN.Length > 2)
                    dr["TaxId1"] = this._IC.FTDPenaltyGeneralCtrl.TIN.Substring(0, 2);
                // The two parts do not overlap and the character at index 2 is in neither. For
                // "123456789", TaxId1 is "12" and TaxId2 is "456789". With a 3-character TIN only
                // TaxId1 is set, and with 2 or fewer characters both columns stay DBNull.
                if (this._IC.FTDPenaltyGeneralCtrl.TIN.Length > 3)
                    dr["TaxId2"] = this._IC.FTDPenaltyGeneralCtrl.TIN.Substring(3);

                // The size of the amount is formatted with exactly two decimals and thousands
                // separators, so the cents are the last two characters of this text, also for a
                // negative amount.
                string VoucherAmt = Math.Abs(this._drFormDet.VoucherAMT).ToString("#,#0.00;(#,#0.00)");
                // The cents come from the formatted text and not from arithmetic, so they are
                // always two digits, and "05" keeps its leading zero. The format rounds to two
                // decimals before the cents are cut off.
                string PaymtCents = VoucherAmt.Substring(VoucherAmt.Length - 2, 2);
                // Medicare holds the cents as a fraction of a dollar, with the amount's sign. For
                // 1234.56 the text is "1,234.56", PaymtCents is "56" and Medicare is 0.56.
                double Medicare = Math.Sign(this._drFormDet.VoucherAMT) * (Convert.ToDouble(PaymtCents) / 100);
                // PayDollar is the amount with the signed cents removed. For 1234.56 it is 1234.56
                // - 0.56 = 1234.00. For -1234.56 the text is still "1,234.56" and Medicare is
                // -0.56, so PayDollar is -1234.00. For 0, Math.Sign gives 0, so Medicare is 0,
                // PaymtCents is "00" and PayDollar is 0. The subtraction uses double arithmetic,
                // so the result can carry tiny binary fractions.
                dr["PayDollar"] = this._drFormDet.VoucherAMT - Medicare;
                // The cents are stored as text, so PaymtCents keeps two digits while PayDollar
                // holds a number.
                dr["PaymtCents"] =PaymtCents;
                dr["BusName"] = this._drFormGen.CompanyName;
                // The two street lines are joined with one space. A null part concatenates as
                // empty, and an empty Addr2 leaves a trailing space.
                dr["addr1"] = this._drFormGen.Addr1 + " " + this._drFormGen.Addr2;
                // Years from 2013 on insert Country between state and ZIP. Earlier years leave it
                // out. TaxPeriodEnd ending in 2012 gives "City, ST 12345", and in 2013 it gives
                // "City, ST US 12345" when Country is "US".
                if (calendaryear >= 2013)
                {
                    dr["addr2"] = this._drFormGen.City + ", " + this._drFormGen.State + " " + this._drFormGen.Country + " " + this._drFormGen.Zip;
                }
                else
                {
                    dr["addr2"] = this._drFormGen.City + ", " + this._drFormGen.State + " " + this._drFormGen.Zip; ;
                }

                // Each of the four columns holds a single character of the company name, taken
                // from positions 0 through 3. A missing or shorter name is padded with spaces, so
                // the positions it lacks are left blank.
                string CmpyNm4 = (this._drFormGen.CompanyName ?? "").PadRight(4);
                // With the four-character padding, Substring(3, 1) cannot run past the end. A name
                // longer than four characters keeps all its characters in CmpyNm4, but only the
                // first four are used.
                dr["CmpyNm4L1"] = CmpyNm4.Substring(0, 1);
                dr["CmpyNm4L2"] = CmpyNm4.Substring(1, 1);
                dr["CmpyNm4L3"] = CmpyNm4.Substring(2, 1);
                dr["CmpyNm4L4"] = CmpyNm4.Substring(3, 1);
                // TotPayment holds the whole unsplit amount, unlike PayDollar and PaymtCents. For
                // 1234.56 it stores 1234.56, while the split columns hold 1234.00 and "56".
                dr["TotPayment"] = this._drFormDet.VoucherAMT;
                TblVoucher.Rows.Add(dr);
                // After AcceptChanges the single row counts as original data and not as an added
                // row, so GetChanges on this table returns nothing.
                TblVoucher.AcceptChanges();

            }
            // The table is returned with its one row. Its values come from the source fields as
            // they were when the method ran, and later changes to those fields do not reach it.
            return TblVoucher;
        }

        /// <summary>
        /// Returns an empty table that defines the columns of the main form page, and adds no rows.
        /// Each line number of the form maps to one column. Most hold amounts as double, but line1
        /// is Int32, and several fields are strings or dates. Any caller must add and fill its own
        /// rows with the names exactly as written here, including their letter suffixes such as
        /// line7a and line13a.
        /// </summary>
        private DataTable Create943Main()
        {
            DataTable TblPay = new DataTable();

            // rpt_link is the same Int32 column name used in the voucher table and in the monthly
            // table.
            TblPay.Columns.Add("rpt_link", typeof(Int32));
            // line1 is the only numbered line typed Int32. An amount with a fraction cannot be
            // stored in it.
            TblPay.Columns.Add("line1", typeof(Int32));
            TblPay.Columns.Add("line2", typeof(double));
            TblPay.Columns.Add("line3", typeof(double));
            TblPay.Columns.Add("line4", typeof(double));
            TblPay.Columns.Add("line5", typeof(double));
            TblPay.Columns.Add("line6", typeof(double));
            TblPay.Columns.Add("line7", typeof(double));
            // line7a and line13a sit between the numbered lines as separate double columns, so
            // they are looked up by their own names and not by position.
            TblPay.Columns.Add("line7a", typeof(double));
            TblPay.Columns.Add("line8", typeof(double));
            TblPay.Columns.Add("line9", typeof(double));
            TblPay.Columns.Add("line10", typeof(double));
            TblPay.Columns.Add("line11", typeof(double));
            TblPay.Columns.Add("line12", typeof(double));
            TblPay.Columns.Add("line13", typeof(double));
            TblPay.Columns.Add("line13a", typeof(double));
            TblPay.Columns.Add("line14", typeof(double));
            TblPay.Columns.Add("line14app", typeof(string));
            TblPay.Columns.Add("line14ref", typeof(string));
            // semiweekly and monthdep are strings and not booleans, so each holds whatever text is
            // written into it.
            TblPay.Columns.Add("semiweekly", typeof(string));
            TblPay.Columns.Add("monthdep", typeof(string));
            // line15a through line15m are thirteen double columns, one for each letter from a to
            // m.
            TblPay.Columns.Add("line15a", typeof(double));
            TblPay.Columns.Add("line15b", typeof(double));
            TblPay.Columns.Add("line15c", typeof(double));
            TblPay.Columns.Add("line15d", typeof(double));
            TblPay.Columns.Add("line15e", typeof(double));
            TblPay.Columns.Add("line15f", typeof(double));
            TblPay.Columns.Add("line15g", typeof(double));
            TblPay.Columns.Add("line15h", typeof(double));
            TblPay.Columns.Add("line15i", typeof(double));
            TblPay.Columns.Add("line15j", typeof(double));
            TblPay.Columns.Add("line15k", typeof(double));
            TblPay.Columns.Add("line15l", typeof(double));
            TblPay.Columns.Add("line15m", typeof(double));
            // The company and address fields are separate string columns here. The voucher table
            // instead joins City, State and ZIP into one string.
            TblPay.Columns.Add("cmpnyname", typeof(string));
            TblPay.Columns.Add("TradeName", typeof(string));
            TblPay.Columns.Add("Country", typeof(string));
            TblPay.Columns.Add("Address1", typeof(string));
            TblPay.Columns.Add("Address2", typeof(string));
            TblPay.Columns.Add("City", typeof(string));
            TblPay.Columns.Add("State", typeof(string));
            TblPay.Columns.Add("ZIP", typeof(string));
            TblPay.Columns.Add("StateCodeA", typeof(string));
            TblPay.Columns.Add("StateCodeB", typeof(string));
            TblPay.Columns.Add("DiffAddr", typeof(string));
            TblPay.Columns.Add("LastFiling", typeof(string));
            // DtLastWage and TodaysDate are DateTime columns, so they only accept date values or
            // DBNull and no formatted text.
            TblPay.Columns.Add("DtLastWage", typeof(DateTime));
            TblPay.Columns.Add("ThirdPrtDy", typeof(string));
            TblPay.Columns.Add("ThirdPrtDn", typeof(string));
            TblPay.Columns.Add("DesgName", typeof(string));
            TblPay.Columns.Add("DesPhnArea", typeof(string));
            TblPay.Columns.Add("DesPhn", typeof(string));
            // The PIN is split into five single-string columns, DesPIN1 through DesPIN5. Whatever
            // fills them does the splitting, and nothing here checks the length.
            TblPay.Columns.Add("DesPIN1", typeof(string));
            TblPay.Columns.Add("DesPIN2", typeof(string));
            TblPay.Columns.Add("DesPIN3", typeof(string));
            TblPay.Columns.Add("DesPIN4", typeof(string));
            TblPay.Columns.Add("DesPIN5", typeof(string));
            TblPay.Columns.Add("SignorName", typeof(string));
            TblPay.Columns.Add("SignorTit", typeof(string));
            TblPay.Columns.Add("TodaysDate", typeof(DateTime));
            TblPay.Columns.Add("EmpTaxID", typeof(string));
            // calendaryr is Int32. The voucher method takes its year from TaxPeriodEnd.Year, but
            // nothing here sets this column.
            TblPay.Columns.Add("calendaryr", typeof(Int32));
            // The pp columns are all strings, so EIN, SSN and phone numbers are kept as text with
            // any leading zeros intact.
            TblPay.Columns.Add("PPFirm", typeof(string));
            TblPay.Columns.Add("ppaddr", typeof(string));
            TblPay.Columns.Add("ppcityst", typeof(string));
            TblPay.Columns.Add("ppzip", typeof(string));
            TblPay.Columns.Add("ppein", typeof(string));
            TblPay.Columns.Add("ppphone", typeof(string));
            TblPay.Columns.Add("ppssn", typeof(string));
            TblPay.Columns.Add("ppselfemp", typeof(string));
            TblPay.Columns.Add("ppname", typeof(string));
            // cbrpmts and the two wage amounts are double, while noemcbr, EmpPExNo and QQEmpPExNo
            // are int counts.
            TblPay.Columns.Add("cbrpmts", typeof(double));
            TblPay.Columns.Add("noemcbr", typeof(int));
            TblPay.Columns.Add("EmpPExNo", typeof(int));
            TblPay.Columns.Add("ExWagesPd", typeof(double));
            TblPay.Columns.Add("QQEmpPExNo", typeof(int));
            TblPay.Columns.Add("QQExWagesPd", typeof(double));
            // AcceptChanges runs on a table that has no rows, so the returned table is just the
            // schema.
            TblPay.AcceptChanges();
            return TblPay;

        }

        /// <summary>
        /// Returns an empty table for a record of liability across up to six months. It has month
        /// totals, a year total, TIN pieces, and 31 day columns for each month. No rows are added.
        /// Every month gets 31 day columns whatever its real length, so days that do not exist in a
        /// month stay DBNull unless the filler writes them.
        /// </summary>
        private DataTable Create943ROFT1()
        {

            DataTable TblPayr = new DataTable();
            TblPayr.Columns.Add("rpt_link", typeof(Int32));
            TblPayr.Columns.Add("cmpnyname", typeof(string));
            // TaxId holds the whole value, and TaxId1 through TaxId9 are nine separate string
            // columns for single pieces. Nothing here splits the value.
            TblPayr.Columns.Add("TaxId", typeof(string));
            TblPayr.Columns.Add("TaxId1", typeof(string));
            TblPayr.Columns.Add("TaxId2", typeof(string));
            TblPayr.Columns.Add("TaxId3", typeof(string));
            TblPayr.Columns.Add("TaxId4", typeof(string));
            TblPayr.Columns.Add("TaxId5", typeof(string));
            TblPayr.Columns.Add("TaxId6", typeof(string));
            TblPayr.Columns.Add("TaxId7", typeof(string));
            TblPayr.Columns.Add("TaxId8", typeof(string));
            TblPayr.Columns.Add("TaxId9", typeof(string));
            // There are six month total columns, Month1Tot through Month6Tot, and YearTot further
            // down holds the yearly figure. Nothing in this table computes the totals.
            TblPayr.Columns.Add("Month1Tot", typeof(double));
            TblPayr.Columns.Add("Month2Tot", typeof(double));
            TblPayr.Columns.Add("Month3Tot", typeof(double));
            TblPayr.Columns.Add("Month4Tot", typeof(double));
            TblPayr.Columns.Add("Month5Tot", typeof(double));
            TblPayr.Columns.Add("Month6Tot", typeof(double));
            // TaxIda is a plain name, but the next column name starts with a space.
            // DataColumnCollection does not trim names, so readers and report bindings must use "
            // TaxIdb" with the leading space.
            TblPayr.Columns.Add("TaxIda", typeof(string));
            TblPayr.Columns.Add(" TaxIdb", typeof(string));
            // YearTot is added after the TIN pieces. That only changes column position and does
            // not affect lookup by name.
            TblPayr.Columns.Add("YearTot", typeof(double));
            // Day columns are named mn{month}day{day}, with month 1 to 6 and day 1 to 31, for 186
            // double columns. For example mn2day15 is day 15 of month 2. A loop building the same
            // names would give the same schema.
            TblPayr.Columns.Add("mn1day1", typeof(double));
            TblPayr.Columns.Add("mn1day2", typeof(double));
            TblPayr.Columns.Add("mn1day3", typeof(double));
            TblPayr.Columns.Add("mn1day4", typeof(double));
            TblPayr.Columns.Add("mn1day5", typeof(double));
            TblPayr.Columns.Add("mn1day6", typeof(double));
            TblPayr.Columns.Add("mn1day7", typeof(double));
            TblPayr.Columns.Add("mn1day8", typeof(double));
            TblPayr.Columns.Add("mn1day9", typeof(double));
            TblPayr.Columns.Add("mn1day10", typeof(double));
            TblPayr.Columns.Add("mn1day11", typeof(double));
            TblPayr.Columns.Add("mn1day12", typeof(double));
            TblPayr.Columns.Add("mn1day13", typeof(double));
            TblPayr.Columns.Add("mn1day14", typeof(double));
            TblPayr.Columns.Add("mn1day15", typeof(double));
            TblPayr.Columns.Add("mn1day16", typeof(double));
            TblPayr.Columns.Add("mn1day17", typeof(double));
            TblPayr.Columns.Add("mn1day18", typeof(double));
            TblPayr.Columns.Add("mn1day19", typeof(double));
            TblPayr.Columns.Add("mn1day20", typeof(double));
            TblPayr.Columns.Add("mn1day21", typeof(double));
            TblPayr.Columns.Add("mn1day22", typeof(double));
            TblPayr.Columns.Add("mn1day23", typeof(double));
            TblPayr.Columns.Add("mn1day24", typeof(double));
            TblPayr.Columns.Add("mn1day25", typeof(double));
            TblPayr.Columns.Add("mn1day26", typeof(double));
            TblPayr.Columns.Add("mn1day27", typeof(double));
            TblPayr.Columns.Add("mn1day28", typeof(double));
            TblPayr.Columns.Add("mn1day29", typeof(double));
            TblPayr.Columns.Add("mn1day30", typeof(double));
            TblPayr.Columns.Add("mn1day31", typeof(double));
            // Month 2 also runs to day 31, so mn2day29 through mn2day31 exist even when that month
            // is shorter.
            TblPayr.Columns.Add("mn2day1", typeof(double));
            TblPayr.Columns.Add("mn2day2", typeof(double));
            TblPayr.Columns.Add("mn2day3", typeof(double));
            TblPayr.Columns.Add("mn2day4", typeof(double));
            TblPayr.Columns.Add("mn2day5", typeof(double));
            TblPayr.Columns.Add("mn2day6", typeof(double));
            TblPayr.Columns.Add("mn2day7", typeof(double));
            TblPayr.Columns.Add("mn2day8", typeof(double));
            TblPayr.Columns.Add("mn2day9", typeof(double));
            TblPayr.Columns.Add("mn2day10", typeof(double));
            TblPayr.Columns.Add("mn2day11", typeof(double));
            TblPayr.Columns.Add("mn2day12", typeof(double));
            TblPayr.Columns.Add("mn2day13", typeof(double));
            TblPayr.Columns.Add("mn2day14", typeof(double));
            TblPayr.Columns.Add("mn2day15", typeof(double));
            TblPayr.Columns.Add("mn2day16", typeof(double));
            TblPayr.Columns.Add("mn2day17", typeof(double));
            TblPayr.Columns.Add("mn2day18", typeof(double));
            TblPayr.Columns.Add("mn2day19", typeof(double));
            TblPayr.Columns.Add("mn2day20", typeof(double));
            TblPayr.Columns.Add("mn2day21", typeof(double));
            TblPayr.Columns.Add("mn2day22", typeof(double));
            TblPayr.Columns.Add("mn2day23", typeof(double));
            TblPayr.Columns.Add("mn2day24", typeof(double));
            TblPayr.Columns.Add("mn2day25", typeof(double));
            TblPayr.Columns.Add("mn2day26", typeof(double));
            TblPayr.Columns.Add("mn2day27", typeof(double));
            TblPayr.Columns.Add("mn2day28", typeof(double));
            TblPayr.Columns.Add("mn2day29", typeof(double));
            TblPayr.Columns.Add("mn2day30", typeof(double));
            TblPayr.Columns.Add("mn2day31", typeof(double));
            // Month 3 continues the same pattern, 31 columns from mn3day1 to mn3day31.
            TblPayr.Columns.Add("mn3day1", typeof(double));
            TblPayr.Columns.Add("mn3day2", typeof(double));
            TblPayr.Columns.Add("mn3day3", typeof(double));
            TblPayr.Columns.Add("mn3day4", typeof(double));
            TblPayr.Columns.Add("mn3day5", typeof(double));
            TblPayr.Columns.Add("mn3day6", typeof(double));
            TblPayr.Columns.Add("mn3day7", typeof(double));
            TblPayr.Columns.Add("mn3day8", typeof(double));
            TblPayr.Columns.Add("mn3day9", typeof(double));
            TblPayr.Columns.Add("mn3day10", typeof(double));
            TblPayr.Columns.Add("mn3day11", typeof(double));
            TblPayr.Columns.Add("mn3day12", typeof(double));
            TblPayr.Columns.Add("mn3day13", typeof(double));
            TblPayr.Columns.Add("mn3day14", typeof(double));
            TblPayr.Columns.Add("mn3day15", typeof(double));
            TblPayr.Columns.Add("mn3day16", typeof(double));
            TblPayr.Columns.Add("mn3day17", typeof(double));
            TblPayr.Columns.Add("mn3day18", typeof(double));
            TblPayr.Columns.Add("mn3day19", typeof(double));
            TblPayr.Columns.Add("mn3day20", typeof(double));
            TblPayr.Columns.Add("mn3day21", typeof(double));
            TblPayr.Columns.Add("mn3day22", typeof(double));
            TblPayr.Columns.Add("mn3day23", typeof(double));
            TblPayr.Columns.Add("mn3day24", typeof(double));
            TblPayr.Columns.Add("mn3day25", typeof(double));
            TblPayr.Columns.Add("mn3day26", typeof(double));
            TblPayr.Columns.Add("mn3day27", typeof(double));
            TblPayr.Columns.Add("mn3day28", typeof(double));
            TblPayr.Columns.Add("mn3day29", typeof(double));
            TblPayr.Columns.Add("mn3day30", typeof(double));
            TblPayr.Columns.Add("mn3day31", typeof(double));
            // Month 4 follows, mn4day1 to mn4day31.
            TblPayr.Columns.Add("mn4day1", typeof(double));
            TblPayr.Columns.Add("mn4day2", typeof(double));
            TblPayr.Columns.Add("mn4day3", typeof(double));
            TblPayr.Columns.Add("mn4day4", typeof(double));
            TblPayr.Columns.Add("mn4day5", typeof(double));
            TblPayr.Columns.Add("mn4day6", typeof(double));
            TblPayr.Columns.Add("mn4day7", typeof(double));
            TblPayr.Columns.Add("mn4day8", typeof(double));
            TblPayr.Columns.Add("mn4day9", typeof(double));
            TblPayr.Columns.Add("mn4day10", typeof(double));
            TblPayr.Columns.Add("mn4day11", typeof(double));
            TblPayr.Columns.Add("mn4day12", typeof(double));
            TblPayr.Columns.Add("mn4day13", typeof(double));
            TblPayr.Columns.Add("mn4day14", typeof(double));
            TblPayr.Columns.Add("mn4day15", typeof(double));
            TblPayr.Columns.Add("mn4day16", typeof(double));
            TblPayr.Columns.Add("mn4day17", typeof(double));
            TblPayr.Columns.Add("mn4day18", typeof(double));
            TblPayr.Columns.Add("mn4day19", typeof(double));
            TblPayr.Columns.Add("mn4day20", typeof(double));
            TblPayr.Columns.Add("mn4day21", typeof(double));
            TblPayr.Columns.Add("mn4day22", typeof(double));
            TblPayr.Columns.Add("mn4day23", typeof(double));
            TblPayr.Columns.Add("mn4day24", typeof(double));
            TblPayr.Columns.Add("mn4day25", typeof(double));
            TblPayr.Columns.Add("mn4day26", typeof(double));
            TblPayr.Columns.Add("mn4day27", typeof(double));
            TblPayr.Columns.Add("mn4day28", typeof(double));
            TblPayr.Columns.Add("mn4day29", typeof(double));
            TblPayr.Columns.Add("mn4day30", typeof(double));
            TblPayr.Columns.Add("mn4day31", typeof(double));
            // Month 5 follows, mn5day1 to mn5day31.
            TblPayr.Columns.Add("mn5day1", typeof(double));
            TblPayr.Columns.Add("mn5day2", typeof(double));
            TblPayr.Columns.Add("mn5day3", typeof(double));
            TblPayr.Columns.Add("mn5day4", typeof(double));
            TblPayr.Columns.Add("mn5day5", typeof(double));
            TblPayr.Columns.Add("mn5day6", typeof(double));
            TblPayr.Columns.Add("mn5day7", typeof(double));
            TblPayr.Columns.Add("mn5day8", typeof(double));
            TblPayr.Columns.Add("mn5day9", typeof(double));
            TblPayr.Columns.Add("mn5day10", typeof(double));
            TblPayr.Columns.Add("mn5day11", typeof(double));
            TblPayr.Columns.Add("mn5day12", typeof(double));
            TblPayr.Columns.Add("mn5day13", typeof(double));
            TblPayr.Columns.Add("mn5day14", typeof(double));
            TblPayr.Columns.Add("mn5day15", typeof(double));
            TblPayr.Columns.Add("mn5day16", typeof(double));
            TblPayr.Columns.Add("mn5day17", typeof(double));
            TblPayr.Columns.Add("mn5day18", typeof(double));
            TblPayr.Columns.Add("mn5day19", typeof(double));
            TblPayr.Columns.Add("mn5day20", typeof(double));
            TblPayr.Columns.Add("mn5day21", typeof(double));
            TblPayr.Columns.Add("mn5day22", typeof(double));
            TblPayr.Columns.Add("mn5day23", typeof(double));
            TblPayr.Columns.Add("mn5day24", typeof(double));
            TblPayr.Columns.Add("mn5day25", typeof(double));
            TblPayr.Columns.Add("mn5day26", typeof(double));
            TblPayr.Columns.Add("mn5day27", typeof(double));
            TblPayr.Columns.Add("mn5day28", typeof(double));
            TblPayr.Columns.Add("mn5day29", typeof(double));
            TblPayr.Columns.Add("mn5day30", typeof(double));
            TblPayr.Columns.Add("mn5day31", typeof(double));
            // Month 6 is the last group, so the last column of the table is mn6day31.
            TblPayr.Columns.Add("mn6day1", typeof(double));
            TblPayr.Columns.Add("mn6day2", typeof(double));
            TblPayr.Columns.Add("mn6day3", typeof(double));
            TblPayr.Columns.Add("mn6day4", typeof(double));
            TblPayr.Columns.Add("mn6day5", typeof(double));
            TblPayr.Columns.Add("mn6day6", typeof(double));
            TblPayr.Columns.Add("mn6day7", typeof(double));
            TblPayr.Columns.Add("mn6day8", typeof(double));
            TblPayr.Columns.Add("mn6day9", typeof(double));
            TblPayr.Columns.Add("mn6day10", typeof(double));
            TblPayr.Columns.Add("mn6day11", typeof(double));
            TblPayr.Columns.Add("mn6day12", typeof(double));
            TblPayr.Columns.Add("mn6day13", typeof(double));
            TblPayr.Columns.Add("mn6day14", typeof(double));
            TblPayr.Columns.Add("mn6day15", typeof(double));
            TblPayr.Columns.Add("mn6day16", typeof(double));
            TblPayr.Columns.Add("mn6day17", typeof(double));
            TblPayr.Columns.Add("mn6day18", typeof(double));
            TblPayr.Columns.Add("mn6day19", typeof(double));
            TblPayr.Columns.Add("mn6day20", typeof(double));
            TblPayr.Columns.Add("mn6day21", typeof(double));
            TblPayr.Columns.Add("mn6day22", typeof(double));
            TblPayr.Columns.Add("mn6day23", typeof(double));
            TblPayr.Columns.Add("mn6day24", typeof(double));
            TblPayr.Columns.Add("mn6day25", typeof(double));
            TblPayr.Columns.Add("mn6day26", typeof(double));
            TblPayr.Columns.Add("mn6day27", typeof(double));
            TblPayr.Columns.Add("mn6day28", typeof(double));
            TblPayr.Columns.Add("mn6day29", typeof(double));
            TblPayr.Columns.Add("mn6day30", typeof(double));
            TblPayr.Columns.Add("mn6day31", typeof(double));
            // The columns are committed with no rows, and 207 columns are defined in total,
            // counting the two TaxIda and TaxIdb variants and rpt_link.
            TblPayr.AcceptChanges();
            return TblPayr;
        }
    }

}
