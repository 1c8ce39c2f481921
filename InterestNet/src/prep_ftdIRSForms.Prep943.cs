/*
 * Builds the report tables for one employer tax return from the form detail and general rows,
 * choosing a calculation path by form year. Each path computes line amounts from wages and fixed
 * rates, compares the resulting net tax with TotLiab, and on a gap above 1.00 asks the user
 * whether to go on. Declining returns false before any table is built. Otherwise it sums
 * liabilities month by month from PenFTDLiability for the current ModNo, PenNo and CalcNo and
 * fills one row in the main table. For deposit type "S" above the threshold it also fills two
 * daily liability schedules split at June 30, then builds the voucher. The results stay in
 * _rptDet, _rptROFT, _rptROFT2, _rptVoucher and _printSchedule.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DMICustomMessageBox;

namespace InterestNet
{
    internal partial class prep_ftdIRSForms
    {
        /// <summary>
        /// Returns false only when the user answers No to the out-of-balance prompt. Every other
        /// path ends at the final return true. The branches are exclusive, and each reads the same
        /// shared inputs: _drFormDet for amounts, _drFormGen for names and flags, _IC for the
        /// liability table and control values, and the fields TotLiab, TotCred and DepType. The
        /// prompt comes before any assignment to a report field, so a No leaves those fields as
        /// they were.
        /// </summary>
        private bool Prep943(int formYear)
        {
            // The dblAmt locals change meaning from branch to branch. dblAmt7, for example, is a
            // running subtotal up to 2009, an amount subtracted in 2010 and a rate-based addition
            // from 2013. Check which branch you are in before reading one.
            double dblAmt1;
            double dblAmt3;
            double dblAmt7;
            double dblAmt9;
            double dblAmt10;
            double dblAmt12;
            double dblAmt13;
            double dblAmt15;
            double dblAmt16;
            object objAmt;
            DataRow row;
            DataRow[] dr;
            // mnumb and daynumb hold the month and day parsed from each LiabDT in the schedule
            // code. Before that, daynumb also counts TIN digits.
            int mnumb;
            int daynumb;
            string colname;
            // taxOff is a double used only as the character index of the TIN loop, and it is cast
            // to int at each use.
            double taxOff;
            // dblAmt28a through dblAmt28l hold twelve monthly liability sums, and dblAmt28m holds
            // their total, in the branches up to 2012. The 2013 branch uses the dblAmt29 set
            // instead, with dblAmt29 as the total.
            double dblAmt28a;
            double dblAmt28b;
            double dblAmt28c;
            double dblAmt28d;
            double dblAmt28e;
            double dblAmt28f;
            double dblAmt28g;
            double dblAmt28h;
            double dblAmt28i;
            double dblAmt28j;
            double dblAmt28k;
            double dblAmt28l;
            double dblAmt28m;
            double dblAmt29;
            // refAmt and appAmt are either "X" or empty. At most one is "X", because both test the
            // same overpayment under opposite ApplyOverpay conditions.
            string refAmt;
            string appAmt;
            double dblAmt29a;
            double dblAmt29b;
            double dblAmt29c;
            double dblAmt29d;
            double dblAmt29e;
            double dblAmt29f;
            double dblAmt29g;
            double dblAmt29h;
            double dblAmt29i;
            double dblAmt29j;
            double dblAmt29k;
            double dblAmt29l;
            // dblAmt10a is used only from 2010 on: as the subtotal plus AdjOther in 2010 and
            // 2011–2012, and as AdjOther alone from 2013.
            double dblAmt10a;


            if (formYear <= 2009)
            {
                // Each product goes through DataUtil.RoundDouble, with a second argument of 2,
                // before it enters any sum. The later totals therefore build on that result, not
                // on the raw product.
                dblAmt1 = DataUtil.RoundDouble(_drFormDet.TaxableWages * 0.124, 2);
                dblAmt3 = DataUtil.RoundDouble(_drFormDet.MedWages * 0.029, 2);
                // dblAmt7 here is the sum of the two rate amounts and the withheld tax. Both
                // dblAmt9 and dblAmt12 build on it in sequence.
                dblAmt7 = dblAmt1 + dblAmt3 + _drFormDet.TaxWithheld;
                dblAmt9 = dblAmt7 + _drFormDet.AdjOther;
                dblAmt12 = dblAmt9 - _drFormDet.EICPayments;
                // The tolerance is 1.00 in either direction. A net of 8,150.00 against a TotLiab
                // of 8,149.50 passes silently; against 8,148.90 the gap is 1.10 and the prompt
                // appears.
                if (Math.Abs(dblAmt12 - TotLiab) > 1.00)
                {
                    // The format string adds thousands separators and two decimals and shows
                    // negative values in parentheses without a minus sign, so -250 prints as
                    // (250.00).
                    System.Windows.Forms.DialogResult res = DMIMessageBox.Show("The Net Taxes that will appear on the Form, " + dblAmt12.ToString("#,#0.00;(#,#0.00)") + ", are the result of the information entered via the IRS Form Info link.  This amount is not equal to the total liability entered on the ROFTL screen of " + TotLiab.ToString("#,#0.00;(#,#0.00)") +
                        ".  As a result, the form will be out of balance and should not be submitted.\n\nPrint form anyway?",
                        "Out of Balance Warning", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                    // Only No stops the work. Yes carries on and builds the out-of-balance form in
                    // full.
                    if (res == DialogResult.No)
                    {
                        return false;
                    }
                }
                // The schedule flag needs both a net above the threshold and DepType "S". The
                // threshold is 1000 only when formYear is 2000, otherwise 2500. A net of exactly
                // 2,500.00 does not qualify and 2,500.01 does. A DepType of "M" never gets the
                // schedule tables.
                _printSchedule = ((dblAmt12 > (formYear == 2000 ? 1000 : 2500)) && (DepType == "S"));
                // dblAmt13 is TotCred with its sign flipped, so a TotCred of -9,000.00 becomes
                // 9,000.00 here.
                dblAmt13 = -TotCred;
                // This line and the next split the difference between net tax and dblAmt13 so that
                // at most one result is nonzero. A net of 8,150.00 against 9,000.00 gives dblAmt15
                // = 0 and dblAmt16 = 850.00. Against 8,000.00 it gives dblAmt15 = 150.00 and
                // dblAmt16 = 0. Equal values leave both at zero.
                dblAmt15 = dblAmt12 >= dblAmt13 ? dblAmt12 - dblAmt13 : 0;
                dblAmt16 = dblAmt12 < dblAmt13 ? dblAmt13 - dblAmt12 : 0;
                // An ApplyOverpay of 1 marks the apply box, and any other value, 0 included, marks
                // the refund box. Neither box is marked when dblAmt16 is zero.
                appAmt = (dblAmt16 > 0) && (_drFormDet.ApplyOverpay == 1) ? "X" : "";
                refAmt = (dblAmt16 > 0) && (_drFormDet.ApplyOverpay != 1) ? "X" : "";

                // All thirteen monthly values start at zero, so a month whose Compute finds no
                // rows keeps 0.
                dblAmt28a = dblAmt28b = dblAmt28c = dblAmt28d = dblAmt28e = dblAmt28f = dblAmt28g = dblAmt28h = dblAmt28i = dblAmt28j = dblAmt28k = dblAmt28l = dblAmt28m = 0;
                // Compute sums LiabAMT over the matching rows and returns DBNull when none match;
                // the check below then leaves the value at 0. The filter compares LiabDT as a
                // number in year, month, day order, from day 01 to day 31 of one month, and 31
                // covers the last day of every month. The month comes from
                // TaxPeriodEnd.AddMonths(-11). When TaxPeriodEnd falls in December that is
                // January, and the following calls step forward to December.
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-11).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-11).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28a = Convert.ToDouble(objAmt);
                }
                // Only the month number moves between these calls; the year part is always
                // formYear. When TaxPeriodEnd is not in December, the months wrap within formYear.
                // For example, with TaxPeriodEnd in June, AddMonths(-10) gives August, and the
                // filter reads August of formYear.
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-10).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-10).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28b = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-9).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-9).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28c = Convert.ToDouble(objAmt);
                }
                // The fourth slot, dblAmt28d, is the month eight months before TaxPeriodEnd,
                // following the same pattern and DBNull rule.
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-8).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-8).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28d = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-7).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-7).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28e = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-6).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-6).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28f = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-5).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-5).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28g = Convert.ToDouble(objAmt);
                }
                // Slot h is four months back. From here on these sums fill the second half of the
                // monthly lines and the second schedule table.
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-4).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-4).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28h = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-3).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-3).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28i = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-2).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-2).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28j = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-1).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-1).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28k = Convert.ToDouble(objAmt);
                }
                // The last month uses TaxPeriodEnd.Month itself, with no offset, and fills the
                // twelfth slot, dblAmt28l.
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28l = Convert.ToDouble(objAmt);
                }
                // dblAmt28m is the plain sum of the twelve monthly values. It is not compared with
                // dblAmt12 here, so the two can differ without any prompt.
                dblAmt28m = dblAmt28a + dblAmt28b + dblAmt28c + dblAmt28d + dblAmt28e + dblAmt28f + dblAmt28g + dblAmt28h + dblAmt28i + dblAmt28j + dblAmt28k + dblAmt28l;

                // Create943Main supplies the table this row goes into. Every column named below
                // must exist in it, because the DataRow indexer throws for an unknown column name.
                _rptDet = Create943Main();
                row = _rptDet.NewRow();
                // rpt_link is set to 1 in this row and in each schedule row below.
                row["rpt_link"] = 1;
                // The line columns do not follow the variable suffixes: dblAmt12 goes to line11,
                // dblAmt13 to line12, dblAmt15 to line13 and dblAmt16 to line14.
                row["line1"] = _drFormGen.NumEmp;
                row["line2"] = _drFormDet.TaxableWages;
                row["line3"] = dblAmt1;
                row["line4"] = _drFormDet.MedWages;
                row["line5"] = dblAmt3;
                row["line6"] = _drFormDet.TaxWithheld;
                row["line7"] = dblAmt7;
                row["line8"] = _drFormDet.AdjOther;
                row["line9"] = dblAmt9;
                row["line10"] = _drFormDet.EICPayments;
                row["line11"] = dblAmt12;
                row["line12"] = dblAmt13;
                row["line13"] = dblAmt15;
                row["line14"] = dblAmt16;
                // The apply and refund marks computed above go beside line14, the overpayment
                // amount.
                row["line14app"] = appAmt;
                row["line14ref"] = refAmt;
                // Only "S" and "M" produce a mark. Any other DepType leaves both boxes empty.
                row["semiweekly"] = (DepType == "S" ? "X" : "");
                row["monthdep"] = (DepType == "M" ? "X" : "");
                // The twelve monthly sums go to line15a through line15L in the order they were
                // computed, starting eleven months before TaxPeriodEnd. line15L uses a capital L,
                // which must match the column name exactly.
                row["line15a"] = dblAmt28a;
                row["line15b"] = dblAmt28b;
                row["line15c"] = dblAmt28c;
                row["line15d"] = dblAmt28d;
                row["line15e"] = dblAmt28e;
                row["line15f"] = dblAmt28f;
                row["line15g"] = dblAmt28g;
                row["line15h"] = dblAmt28h;
                row["line15i"] = dblAmt28i;
                row["line15j"] = dblAmt28j;
                row["line15k"] = dblAmt28k;
                row["line15L"] = dblAmt28l;
                row["line15m"] = dblAmt28m;
                row["cmpnyname"] = _drFormGen.CompanyName;
                row["TradeName"] = _drFormGen.TradeName;
                row["Address1"] = _drFormGen.Addr1;
                row["Address2"] = _drFormGen.Addr2;
                row["City"] = _drFormGen.City;
                row["State"] = _drFormGen.State;
                row["ZIP"] = _drFormGen.Zip;
                // StateCD1 and StateCD2 are class values copied as they are, with no check here.
                row["StateCodeA"] = StateCD1;
                row["StateCodeB"] = StateCD2;
                // DiffAddr and LastFiling become "X" for any nonzero value and empty for zero.
                row["DiffAddr"] = (_drFormGen.DiffAddr == 0 ? "" : "X");
                row["LastFiling"] = (_drFormGen.LastFiling == 0 ? "" : "X");
                // A FinalWageDT of zero or less stores DateTime.MinValue instead of a date. A
                // positive value is converted by DataUtil.IntDateToDateTime.
                row["DtLastWage"] = (_drFormGen.FinalWageDT > 0 ? DataUtil.IntDateToDateTime(_drFormGen.FinalWageDT) : System.DateTime.MinValue);
                // ThirdPrtDy and ThirdPrtDn are complements. A Designee of 0 marks only the "n"
                // column, any other value marks only the "y" column, so exactly one of the two is
                // always "X".
                row["ThirdPrtDy"] = (_drFormGen.Designee == 0 ? "" : "X");
                row["ThirdPrtDn"] = (_drFormGen.Designee == 0 ? "X" : "");
                row["DesgName"] = DesgName;
                row["DesPhnArea"] = DesgPhoneAreaCode;
                row["DesPhn"] = DesgPhoneMain;
                row["DesPIN1"] = DesgPin1;
                row["DesPIN2"] = DesgPin2;
                row["DesPIN3"] = DesgPin3;
                row["DesPIN4"] = DesgPin4;
                row["DesPIN5"] = DesgPin5;
                row["SignorName"] = _drFormGen.SignName;
                row["SignorTit"] = _drFormGen.SignTitle;
                // TodaysDate takes the machine clock at build time, so rebuilding the same return
                // on another day changes this field.
                row["TodaysDate"] = DateTime.Now;
                // EmpTaxID gets the TIN exactly as stored, separators included. The schedule table
                // below splits the same value into single digits.
                row["EmpTaxID"] = _IC.FTDPenaltyGeneralCtrl.TIN;
                // calendaryr comes from TaxPeriodEnd.Year, not from formYear. The two are read
                // separately and are not compared here.
                row["calendaryr"] = _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Year;
                row["PPFirm"] = PPFirm;
                row["ppaddr"] = PPAddr;
                row["ppcityst"] = PPCityState;
                row["ppzip"] = PPZip;
                row["ppein"] = PPEIN;
                row["ppphone"] = PPPhone;
                row["ppssn"] = PPSSN;
                // ppselfemp is marked only when PPSelfEmp equals 1, whereas DiffAddr and
                // LastFiling accept any nonzero value.
                row["ppselfemp"] = (_drFormGen.PPSelfEmp == 1 ? "X" : "");
                row["ppname"] = PPName;
                // The two Cobra fields are copied straight from _drFormDet and take no part in any
                // total computed here.
                row["cbrpmts"] = _drFormDet.CobraPd;
                row["noemcbr"] = _drFormDet.CobraNo;
                _rptDet.Rows.Add(row);
                // The main table is named "1". The first schedule table is also named "1", and the
                // second schedule and the voucher are both named "2".
                _rptDet.TableName = "1";
                // AcceptChanges commits the added row, so the table holds it as Unchanged rather
                // than Added.
                _rptDet.AcceptChanges();

                // The schedule tables are built only when _printSchedule is true. Otherwise
                // _rptROFT and _rptROFT2 are not assigned here and keep whatever they held before.
                if (_printSchedule)
                {
                    _rptROFT = Create943ROFT1();
                    row = _rptROFT.NewRow();
                    row["rpt_link"] = 1;
                    row["cmpnyname"] = _drFormGen.CompanyName;
                    row["TaxId"] = _IC.FTDPenaltyGeneralCtrl.TIN;
                    // An empty TIN skips the digit loop and leaves TaxId1 through TaxId9 unset,
                    // though the whole value is still stored in TaxId.
                    if (_IC.FTDPenaltyGeneralCtrl.TIN.Length > 0)
                    {
                        daynumb = 0;
                        // Walks the TIN, skips every non-digit character and writes each digit to
                        // the next numbered TaxId column. With a hyphen after the second digit,
                        // the third digit still lands in TaxId3. The loop stops after the ninth
                        // digit, so any further digits are ignored and a shorter TIN fills fewer
                        // columns.
                        for (taxOff = 0; taxOff < _IC.FTDPenaltyGeneralCtrl.TIN.Length; taxOff++)
                        {
                            if (char.IsDigit(_IC.FTDPenaltyGeneralCtrl.TIN, (int)taxOff))
                            {
                                daynumb++;
                                colname = "TaxId" + daynumb.ToString();
                                row[colname] = _IC.FTDPenaltyGeneralCtrl.TIN.Substring((int)taxOff, 1);
                                if (daynumb == 9)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    // The first schedule table carries the first six monthly sums and the yearly
                    // total. The last six months go to the second table.
                    row["Month1Tot"] = dblAmt28a;
                    row["Month2Tot"] = dblAmt28b;
                    row["Month3Tot"] = dblAmt28c;
                    row["Month4Tot"] = dblAmt28d;
                    row["Month5Tot"] = dblAmt28e;
                    row["Month6Tot"] = dblAmt28f;
                    row["YearTot"] = dblAmt28m;
                    // Selects current rows dated 1 January through 30 June of formYear for the
                    // same ModNo, PenNo and CalcNo. This range is fixed by calendar, while
                    // Month1Tot to Month6Tot follow TaxPeriodEnd. The two line up when
                    // TaxPeriodEnd is in December.
                    dr = _IC.DMIPenFTD.PenFTDLiability.Select("LiabDT >= " + Convert.ToString(formYear) + "0101 AND LiabDT <= " + Convert.ToString(formYear) + "0630 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString(), "", DataViewRowState.CurrentRows);
                    foreach (DataRow r in dr)
                    {
                        // LiabDT is read as text. Zero-based positions 4 and 5 give the month and
                        // 6 and 7 give the day. Converting to int drops leading zeros, so 20090305
                        // becomes column "mn3day5", which must exist in the table from
                        // Create943ROFT1. A later row with the same date replaces the earlier
                        // amount instead of adding to it.
                        mnumb = Convert.ToInt32(r["LiabDT"].ToString().Substring(4, 2));
                        daynumb = Convert.ToInt32(r["LiabDT"].ToString().Substring(6, 2));
                        colname = "mn" + mnumb.ToString() + "day" + daynumb.ToString();
                        row[colname] = Convert.ToDouble(r["LiabAMT"]);
                    }
                    _rptROFT.Rows.Add(row);
                    _rptROFT.TableName = "1";
                    _rptROFT.AcceptChanges();

                    // The second schedule table holds months seven to twelve and cal_year. No
                    // company name or TIN columns are set on it here.
                    _rptROFT2 = Create943ROFT2();
                    row = _rptROFT2.NewRow();
                    row["rpt_link"] = 1;
                    row["Month7Tot"] = dblAmt28g;
                    row["Month8Tot"] = dblAmt28h;
                    row["Month9Tot"] = dblAmt28i;
                    row["Month10Tot"] = dblAmt28j;
                    row["Month11Tot"] = dblAmt28k;
                    row["Month12Tot"] = dblAmt28l;
                    row["cal_year"] = _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Year;
                    // This is the same daily fill as above, for 1 July through 31 December, with
                    // the same "mnMdayD" column naming and the same overwrite on a repeated date.
                    dr = _IC.DMIPenFTD.PenFTDLiability.Select("LiabDT >= " + Convert.ToString(formYear) + "0701" + " AND LiabDT <= " + Convert.ToString(formYear) + "1231" + " AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString(), "", DataViewRowState.CurrentRows);
                    foreach (DataRow r in dr)
                    {
                        mnumb = Convert.ToInt32(r["LiabDT"].ToString().Substring(4, 2));
                        daynumb = Convert.ToInt32(r["LiabDT"].ToString().Substring(6, 2));
                        colname = "mn" + mnumb.ToString() + "day" + daynumb.ToString();
                        row[colname] = Convert.ToDouble(r["LiabAMT"]);
                    }
                    _rptROFT2.Rows.Add(row);
                    _rptROFT2.TableName = "2";
                    _rptROFT2.AcceptChanges();
                }
                // Create943VoucherAndAddRec builds the voucher table whether or not the schedule
                // was built. It is then named "2" and committed like the other tables.
                _rptVoucher = Create943VoucherAndAddRec();
                _rptVoucher.TableName = "2";
                _rptVoucher.AcceptChanges();
            }
            else if (formYear == 2010)
            {
                // The 2010 branch adds two amounts at 0.062. dblAmt7, from ExWagesPd, is
                // subtracted from the subtotal. dblAmt9, from QQExWagesPd, goes only to line13a
                // and enters no total. With TaxableWages and MedWages of 50,000.00, ExWagesPd of
                // 10,000.00 and 500.00 withheld, dblAmt10 is 6,200.00 + 1,450.00 + 500.00 − 620.00
                // = 7,530.00.
                dblAmt1 = DataUtil.RoundDouble(_drFormDet.TaxableWages * 0.124, 2);
                dblAmt3 = DataUtil.RoundDouble(_drFormDet.MedWages * 0.029, 2);
                dblAmt7 = DataUtil.RoundDouble(_drFormDet.ExWagesPd * 0.062, 2);
                dblAmt9 = DataUtil.RoundDouble(_drFormDet.QQExWagesPd * 0.062, 2);
                dblAmt10 = dblAmt1 + dblAmt3 + _drFormDet.TaxWithheld - dblAmt7;
                // dblAmt10a adds AdjOther to the subtotal, and the next line subtracts EICPayments
                // to give the net tax that is checked against TotLiab.
                dblAmt10a = dblAmt10 + _drFormDet.AdjOther;
                dblAmt12 = dblAmt10a - _drFormDet.EICPayments;
                // The same 1.00 tolerance applies as in the earlier branch, and the prompt shows
                // dblAmt12.
                if (Math.Abs(dblAmt12 - TotLiab) > 1.00)
                {
                    System.Windows.Forms.DialogResult res = DMIMessageBox.Show("The Net Taxes that will appear on the Form, " + dblAmt12.ToString("#,#0.00;(#,#0.00)") + ", are the result of the information entered via the IRS Form Info link.  This amount is not equal to the total liability entered on the ROFTL screen of " + TotLiab.ToString("#,#0.00;(#,#0.00)") +
                        ".  As a result, the form will be out of balance and should not be submitted.\n\nPrint form anyway?",
                        "Out of Balance Warning", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                    if (res == DialogResult.No)
                    {
                        return false;
                    }
                }
                // formYear is 2010 in this branch, so the threshold here always resolves to 2500.
                _printSchedule = ((dblAmt12 > (formYear == 2000 ? 1000 : 2500)) && (DepType == "S"));
                dblAmt13 = -TotCred;
                // The net-versus-dblAmt13 split works as before, based on dblAmt12. ApplyOverpay
                // decides between the apply mark and the refund mark only when dblAmt16 is
                // positive.
                dblAmt15 = dblAmt12 >= dblAmt13 ? dblAmt12 - dblAmt13 : 0;
                dblAmt16 = dblAmt12 < dblAmt13 ? dblAmt13 - dblAmt12 : 0;
                appAmt = (dblAmt16 > 0) && (_drFormDet.ApplyOverpay == 1) ? "X" : "";
                refAmt = (dblAmt16 > 0) && (_drFormDet.ApplyOverpay != 1) ? "X" : "";

                // The monthly values are reset so that a month with no matching rows stays 0.
                dblAmt28a = dblAmt28b = dblAmt28c = dblAmt28d = dblAmt28e = dblAmt28f = dblAmt28g = dblAmt28h = dblAmt28i = dblAmt28j = dblAmt28k = dblAmt28l = dblAmt28m = 0;
                // Each of the twelve Compute calls below filters one month of formYear, stepping
                // from eleven months before TaxPeriodEnd up to TaxPeriodEnd's own month.
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-11).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-11).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28a = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-10).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-10).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28b = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-9).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-9).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28c = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-8).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-8).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28d = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-7).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-7).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28e = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-6).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-6).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28f = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-5).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-5).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28g = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-4).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-4).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28h = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-3).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-3).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28i = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-2).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-2).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28j = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-1).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-1).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28k = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28l = Convert.ToDouble(objAmt);
                }
                // The monthly total is summed from the twelve slots only and is not compared with
                // the net tax.
                dblAmt28m = dblAmt28a + dblAmt28b + dblAmt28c + dblAmt28d + dblAmt28e + dblAmt28f + dblAmt28g + dblAmt28h + dblAmt28i + dblAmt28j + dblAmt28k + dblAmt28l;

                // The 2010 row differs from the earlier layout. line7 holds the subtotal dblAmt10,
                // line7a holds the subtracted dblAmt7, line9 holds dblAmt10a and line13a holds
                // dblAmt9.
                _rptDet = Create943Main();
                row = _rptDet.NewRow();
                row["rpt_link"] = 1;
                row["line1"] = _drFormGen.NumEmp;
                row["line2"] = _drFormDet.TaxableWages;
                row["line3"] = dblAmt1;
                row["line4"] = _drFormDet.MedWages;
                row["line5"] = dblAmt3;
                row["line6"] = _drFormDet.TaxWithheld;
                row["line7"] = dblAmt10;
                // line7a shows the amount subtracted from line7. For ExWagesPd of 10,000.00 it
                // reads 620.00.
                row["line7a"] = dblAmt7;
                row["line8"] = _drFormDet.AdjOther;
                row["line9"] = dblAmt10a;
                row["line10"] = _drFormDet.EICPayments;
                row["line11"] = dblAmt12;
                row["line12"] = dblAmt13;
                row["line13"] = dblAmt15;
                // line13a shows the QQExWagesPd amount. It is printed only and does not change
                // line13 or line14.
                row["line13a"] = dblAmt9;
                row["line14"] = dblAmt16;
                row["line14app"] = appAmt;
                row["line14ref"] = refAmt;
                row["semiweekly"] = (DepType == "S" ? "X" : "");
                row["monthdep"] = (DepType == "M" ? "X" : "");
                row["line15a"] = dblAmt28a;
                row["line15b"] = dblAmt28b;
                row["line15c"] = dblAmt28c;
                row["line15d"] = dblAmt28d;
                row["line15e"] = dblAmt28e;
                row["line15f"] = dblAmt28f;
                row["line15g"] = dblAmt28g;
                row["line15h"] = dblAmt28h;
                row["line15i"] = dblAmt28i;
                row["line15j"] = dblAmt28j;
                row["line15k"] = dblAmt28k;
                row["line15L"] = dblAmt28l;
                row["line15m"] = dblAmt28m;
                row["cmpnyname"] = _drFormGen.CompanyName;
                row["TradeName"] = _drFormGen.TradeName;
                row["Address1"] = _drFormGen.Addr1;
                row["Address2"] = _drFormGen.Addr2;
                row["City"] = _drFormGen.City;
                row["State"] = _drFormGen.State;
                row["ZIP"] = _drFormGen.Zip;
                row["StateCodeA"] = StateCD1;
                row["StateCodeB"] = StateCD2;
                row["DiffAddr"] = (_drFormGen.DiffAddr == 0 ? "" : "X");
                row["LastFiling"] = (_drFormGen.LastFiling == 0 ? "" : "X");
                row["DtLastWage"] = (_drFormGen.FinalWageDT > 0 ? DataUtil.IntDateToDateTime(_drFormGen.FinalWageDT) : System.DateTime.MinValue);
                row["ThirdPrtDy"] = (_drFormGen.Designee == 0 ? "" : "X");
                row["ThirdPrtDn"] = (_drFormGen.Designee == 0 ? "X" : "");
                row["DesgName"] = DesgName;
                row["DesPhnArea"] = DesgPhoneAreaCode;
                row["DesPhn"] = DesgPhoneMain;
                row["DesPIN1"] = DesgPin1;
                row["DesPIN2"] = DesgPin2;
                row["DesPIN3"] = DesgPin3;
                row["DesPIN4"] = DesgPin4;
                row["DesPIN5"] = DesgPin5;
                row["SignorName"] = _drFormGen.SignName;
                row["SignorTit"] = _drFormGen.SignTitle;
                row["TodaysDate"] = DateTime.Now;
                row["EmpTaxID"] = _IC.FTDPenaltyGeneralCtrl.TIN;
                row["calendaryr"] = _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Year;
                row["PPFirm"] = PPFirm;
                row["ppaddr"] = PPAddr;
                row["ppcityst"] = PPCityState;
                row["ppzip"] = PPZip;
                row["ppein"] = PPEIN;
                row["ppphone"] = PPPhone;
                row["ppssn"] = PPSSN;
                row["ppselfemp"] = (_drFormGen.PPSelfEmp == 1 ? "X" : "");
                row["ppname"] = PPName;
                row["cbrpmts"] = _drFormDet.CobraPd;
                row["noemcbr"] = _drFormDet.CobraNo;
                // Four extra columns copy counts and wages straight from _drFormDet. They must
                // exist in the table that Create943Main returns for this year.
                row["EmpPExNo"] = _drFormDet.EmpPExNo;
                row["ExWagesPd"] = _drFormDet.ExWagesPd;
                row["QQEmpPExNo"] = _drFormDet.QQEmpPExNo;
                row["QQExWagesPd"] = _drFormDet.QQExWagesPd;
                _rptDet.Rows.Add(row);
                _rptDet.TableName = "1";
                _rptDet.AcceptChanges();

                // This schedule block mirrors the one for earlier years. It is reached only with
                // DepType "S" and a net above 2500.
                if (_printSchedule)
                {
                    _rptROFT = Create943ROFT1();
                    row = _rptROFT.NewRow();
                    row["rpt_link"] = 1;
                    row["cmpnyname"] = _drFormGen.CompanyName;
                    row["TaxId"] = _IC.FTDPenaltyGeneralCtrl.TIN;
                    // The TIN digits are spread over TaxId1 to TaxId9, skipping non-digits and
                    // stopping at nine.
                    if (_IC.FTDPenaltyGeneralCtrl.TIN.Length > 0)
                    {
                        daynumb = 0;
                        for (taxOff = 0; taxOff < _IC.FTDPenaltyGeneralCtrl.TIN.Length; taxOff++)
                        {
                            if (char.IsDigit(_IC.FTDPenaltyGeneralCtrl.TIN, (int)taxOff))
                            {
                                daynumb++;
                                colname = "TaxId" + daynumb.ToString();
                                row[colname] = _IC.FTDPenaltyGeneralCtrl.TIN.Substring((int)taxOff, 1);
                                if (daynumb == 9)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    row["Month1Tot"] = dblAmt28a;
                    row["Month2Tot"] = dblAmt28b;
                    row["Month3Tot"] = dblAmt28c;
                    row["Month4Tot"] = dblAmt28d;
                    row["Month5Tot"] = dblAmt28e;
                    row["Month6Tot"] = dblAmt28f;
                    row["YearTot"] = dblAmt28m;
                    // Daily rows for January to June of formYear fill the first schedule table by
                    // their LiabDT month and day.
                    dr = _IC.DMIPenFTD.PenFTDLiability.Select("LiabDT >= " + Convert.ToString(formYear) + "0101 AND LiabDT <= " + Convert.ToString(formYear) + "0630 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString(), "", DataViewRowState.CurrentRows);
                    foreach (DataRow r in dr)
                    {
                        // Position 4 starts the month and position 6 the day, so a LiabDT of
                        // 20101231 would give "mn12day31". Only January to June reach this loop.
                        mnumb = Convert.ToInt32(r["LiabDT"].ToString().Substring(4, 2));
                        daynumb = Convert.ToInt32(r["LiabDT"].ToString().Substring(6, 2));
                        colname = "mn" + mnumb.ToString() + "day" + daynumb.ToString();
                        row[colname] = Convert.ToDouble(r["LiabAMT"]);
                    }
                    _rptROFT.Rows.Add(row);
                    _rptROFT.TableName = "1";
                    _rptROFT.AcceptChanges();

                    _rptROFT2 = Create943ROFT2();
                    row = _rptROFT2.NewRow();
                    row["rpt_link"] = 1;
                    row["Month7Tot"] = dblAmt28g;
                    row["Month8Tot"] = dblAmt28h;
                    row["Month9Tot"] = dblAmt28i;
                    row["Month10Tot"] = dblAmt28j;
                    row["Month11Tot"] = dblAmt28k;
                    row["Month12Tot"] = dblAmt28l;
                    row["cal_year"] = _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Year;
                    // The July to December rows fill the second table. A month value above 6 is
                    // expected here.
                    dr = _IC.DMIPenFTD.PenFTDLiability.Select("LiabDT >= " + Convert.ToString(formYear) + "0701" + " AND LiabDT <= " + Convert.ToString(formYear) + "1231" + " AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString(), "", DataViewRowState.CurrentRows);
                    foreach (DataRow r in dr)
                    {
                        mnumb = Convert.ToInt32(r["LiabDT"].ToString().Substring(4, 2));
                        daynumb = Convert.ToInt32(r["LiabDT"].ToString().Substring(6, 2));
                        colname = "mn" + mnumb.ToString() + "day" + daynumb.ToString();
                        row[colname] = Convert.ToDouble(r["LiabAMT"]);
                    }
                    _rptROFT2.Rows.Add(row);
                    _rptROFT2.TableName = "2";
                    _rptROFT2.AcceptChanges();
                }

                // The voucher is built after the schedules and named "2", the same name as the
                // second schedule table.
                _rptVoucher = Create943VoucherAndAddRec();
                _rptVoucher.TableName = "2";
                _rptVoucher.AcceptChanges();
            }
            else if (DataUtil.Between(formYear, 2011, 2012))
            {
                // For 2011 and 2012 the first rate is 0.104 and no EIC amount is subtracted, so
                // the net checked against TotLiab is dblAmt10a. Example: 50,000.00 of TaxableWages
                // gives 5,200.00. With 1,450.00 from MedWages, 500.00 withheld and an AdjOther of
                // -100.00, dblAmt10a is 7,050.00.
                dblAmt1 = DataUtil.RoundDouble(_drFormDet.TaxableWages * 0.104, 2);
                dblAmt3 = DataUtil.RoundDouble(_drFormDet.MedWages * 0.029, 2);
                dblAmt10 = dblAmt1 + dblAmt3 + _drFormDet.TaxWithheld;
                dblAmt10a = dblAmt10 + _drFormDet.AdjOther;
                // The tolerance test and the prompt use dblAmt10a here instead of dblAmt12.
                if (Math.Abs(dblAmt10a - TotLiab) > 1.00)
                {
                    System.Windows.Forms.DialogResult res = DMIMessageBox.Show("The Net Taxes that will appear on the Form, " + dblAmt10a.ToString("#,#0.00;(#,#0.00)") + ", are the result of the information entered via the IRS Form Info link.  This amount is not equal to the total liability entered on the ROFTL screen of " + TotLiab.ToString("#,#0.00;(#,#0.00)") +
                        ".  As a result, the form will be out of balance and should not be submitted.\n\nPrint form anyway?",
                        "Out of Balance Warning", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                    if (res == DialogResult.No)
                    {
                        return false;
                    }
                }
                // The threshold resolves to 2500 for both years in this branch.
                _printSchedule = ((dblAmt10a > (formYear == 2000 ? 1000 : 2500)) && (DepType == "S"));
                dblAmt13 = -TotCred;
                // The split runs against dblAmt10a. A net of 7,050.00 against a dblAmt13 of
                // 7,000.00 gives dblAmt15 = 50.00 and no overpayment mark.
                dblAmt15 = dblAmt10a >= dblAmt13 ? dblAmt10a - dblAmt13 : 0;
                dblAmt16 = dblAmt10a < dblAmt13 ? dblAmt13 - dblAmt10a : 0;
                appAmt = (dblAmt16 > 0) && (_drFormDet.ApplyOverpay == 1) ? "X" : "";
                refAmt = (dblAmt16 > 0) && (_drFormDet.ApplyOverpay != 1) ? "X" : "";

                // The monthly values are cleared before the twelve Compute calls, as in the other
                // branches.
                dblAmt28a = dblAmt28b = dblAmt28c = dblAmt28d = dblAmt28e = dblAmt28f = dblAmt28g = dblAmt28h = dblAmt28i = dblAmt28j = dblAmt28k = dblAmt28l = dblAmt28m = 0;
                // The month filters here are built the same way as in the other branches, with
                // formYear as the year and a month offset from TaxPeriodEnd.
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-11).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-11).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28a = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-10).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-10).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28b = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-9).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-9).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28c = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-8).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-8).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28d = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-7).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-7).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28e = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-6).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-6).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28f = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-5).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-5).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28g = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-4).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-4).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28h = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-3).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-3).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28i = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-2).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-2).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28j = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-1).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-1).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28k = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt28l = Convert.ToDouble(objAmt);
                }
                // dblAmt28m feeds both line15m and YearTot.
                dblAmt28m = dblAmt28a + dblAmt28b + dblAmt28c + dblAmt28d + dblAmt28e + dblAmt28f + dblAmt28g + dblAmt28h + dblAmt28i + dblAmt28j + dblAmt28k + dblAmt28l;

                // In this layout the net amount dblAmt10a goes to line9, and the row sets no
                // line10 or line11 value.
                _rptDet = Create943Main();
                row = _rptDet.NewRow();
                row["rpt_link"] = 1;
                row["line1"] = _drFormGen.NumEmp;
                row["line2"] = _drFormDet.TaxableWages;
                row["line3"] = dblAmt1;
                row["line4"] = _drFormDet.MedWages;
                row["line5"] = dblAmt3;
                row["line6"] = _drFormDet.TaxWithheld;
                row["line7"] = dblAmt10;
                row["line8"] = _drFormDet.AdjOther;
                row["line9"] = dblAmt10a;
                // line12 to line14 carry dblAmt13 and the balance or overpayment computed from
                // dblAmt10a.
                row["line12"] = dblAmt13;
                row["line13"] = dblAmt15;
                row["line14"] = dblAmt16;
                row["line14app"] = appAmt;
                row["line14ref"] = refAmt;
                row["semiweekly"] = (DepType == "S" ? "X" : "");
                row["monthdep"] = (DepType == "M" ? "X" : "");
                row["line15a"] = dblAmt28a;
                row["line15b"] = dblAmt28b;
                row["line15c"] = dblAmt28c;
                row["line15d"] = dblAmt28d;
                row["line15e"] = dblAmt28e;
                row["line15f"] = dblAmt28f;
                row["line15g"] = dblAmt28g;
                row["line15h"] = dblAmt28h;
                row["line15i"] = dblAmt28i;
                row["line15j"] = dblAmt28j;
                row["line15k"] = dblAmt28k;
                row["line15L"] = dblAmt28l;
                row["line15m"] = dblAmt28m;
                row["cmpnyname"] = _drFormGen.CompanyName;
                row["TradeName"] = _drFormGen.TradeName;
                row["Address1"] = _drFormGen.Addr1;
                row["Address2"] = _drFormGen.Addr2;
                row["City"] = _drFormGen.City;
                row["State"] = _drFormGen.State;
                row["ZIP"] = _drFormGen.Zip;
                row["StateCodeA"] = StateCD1;
                row["StateCodeB"] = StateCD2;
                row["DiffAddr"] = (_drFormGen.DiffAddr == 0 ? "" : "X");
                row["LastFiling"] = (_drFormGen.LastFiling == 0 ? "" : "X");
                row["DtLastWage"] = (_drFormGen.FinalWageDT > 0 ? DataUtil.IntDateToDateTime(_drFormGen.FinalWageDT) : System.DateTime.MinValue);
                row["ThirdPrtDy"] = (_drFormGen.Designee == 0 ? "" : "X");
                row["ThirdPrtDn"] = (_drFormGen.Designee == 0 ? "X" : "");
                row["DesgName"] = DesgName;
                row["DesPhnArea"] = DesgPhoneAreaCode;
                row["DesPhn"] = DesgPhoneMain;
                row["DesPIN1"] = DesgPin1;
                row["DesPIN2"] = DesgPin2;
                row["DesPIN3"] = DesgPin3;
                row["DesPIN4"] = DesgPin4;
                row["DesPIN5"] = DesgPin5;
                row["SignorName"] = _drFormGen.SignName;
                row["SignorTit"] = _drFormGen.SignTitle;
                row["TodaysDate"] = DateTime.Now;
                row["EmpTaxID"] = _IC.FTDPenaltyGeneralCtrl.TIN;
                row["calendaryr"] = _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Year;
                row["PPFirm"] = PPFirm;
                row["ppaddr"] = PPAddr;
                row["ppcityst"] = PPCityState;
                row["ppzip"] = PPZip;
                row["ppein"] = PPEIN;
                row["ppphone"] = PPPhone;
                row["ppssn"] = PPSSN;
                row["ppselfemp"] = (_drFormGen.PPSelfEmp == 1 ? "X" : "");
                row["ppname"] = PPName;
                row["cbrpmts"] = _drFormDet.CobraPd;
                row["noemcbr"] = _drFormDet.CobraNo;
                _rptDet.Rows.Add(row);
                _rptDet.TableName = "1";
                _rptDet.AcceptChanges();

                // The schedule tables depend on _printSchedule, which this branch set from
                // dblAmt10a.
                if (_printSchedule)
                {
                    _rptROFT = Create943ROFT1();
                    row = _rptROFT.NewRow();
                    row["rpt_link"] = 1;
                    row["cmpnyname"] = _drFormGen.CompanyName;
                    row["TaxId"] = _IC.FTDPenaltyGeneralCtrl.TIN;
                    // The TIN digit split matches the other branches, filling at most nine TaxId
                    // columns.
                    if (_IC.FTDPenaltyGeneralCtrl.TIN.Length > 0)
                    {
                        daynumb = 0;
                        for (taxOff = 0; taxOff < _IC.FTDPenaltyGeneralCtrl.TIN.Length; taxOff++)
                        {
                            if (char.IsDigit(_IC.FTDPenaltyGeneralCtrl.TIN, (int)taxOff))
                            {
                                daynumb++;
                                colname = "TaxId" + daynumb.ToString();
                                row[colname] = _IC.FTDPenaltyGeneralCtrl.TIN.Substring((int)taxOff, 1);
                                if (daynumb == 9)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    row["Month1Tot"] = dblAmt28a;
                    row["Month2Tot"] = dblAmt28b;
                    row["Month3Tot"] = dblAmt28c;
                    row["Month4Tot"] = dblAmt28d;
                    row["Month5Tot"] = dblAmt28e;
                    row["Month6Tot"] = dblAmt28f;
                    row["YearTot"] = dblAmt28m;
                    // The first half-year of daily rows fills the "mnMdayD" columns of the first
                    // schedule table.
                    dr = _IC.DMIPenFTD.PenFTDLiability.Select("LiabDT >= " + Convert.ToString(formYear) + "0101 AND LiabDT <= " + Convert.ToString(formYear) + "0630 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString(), "", DataViewRowState.CurrentRows);
                    foreach (DataRow r in dr)
                    {
                        // The parsed month and day build the column name directly, so a LiabDT
                        // whose text is shorter than eight characters fails in Substring before
                        // reaching the column.
                        mnumb = Convert.ToInt32(r["LiabDT"].ToString().Substring(4, 2));
                        daynumb = Convert.ToInt32(r["LiabDT"].ToString().Substring(6, 2));
                        colname = "mn" + mnumb.ToString() + "day" + daynumb.ToString();
                        row[colname] = Convert.ToDouble(r["LiabAMT"]);
                    }
                    _rptROFT.Rows.Add(row);
                    _rptROFT.TableName = "1";
                    _rptROFT.AcceptChanges();

                    _rptROFT2 = Create943ROFT2();
                    row = _rptROFT2.NewRow();
                    row["rpt_link"] = 1;
                    row["Month7Tot"] = dblAmt28g;
                    row["Month8Tot"] = dblAmt28h;
                    row["Month9Tot"] = dblAmt28i;
                    row["Month10Tot"] = dblAmt28j;
                    row["Month11Tot"] = dblAmt28k;
                    row["Month12Tot"] = dblAmt28l;
                    row["cal_year"] = _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Year;
                    // The second half-year fills the second schedule table the same way.
                    dr = _IC.DMIPenFTD.PenFTDLiability.Select("LiabDT >= " + Convert.ToString(formYear) + "0701" + " AND LiabDT <= " + Convert.ToString(formYear) + "1231" + " AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString(), "", DataViewRowState.CurrentRows);
                    foreach (DataRow r in dr)
                    {
                        mnumb = Convert.ToInt32(r["LiabDT"].ToString().Substring(4, 2));
                        daynumb = Convert.ToInt32(r["LiabDT"].ToString().Substring(6, 2));
                        colname = "mn" + mnumb.ToString() + "day" + daynumb.ToString();
                        row[colname] = Convert.ToDouble(r["LiabAMT"]);
                    }
                    _rptROFT2.Rows.Add(row);
                    _rptROFT2.TableName = "2";
                    _rptROFT2.AcceptChanges();
                }

                // The voucher is built regardless of the schedule flag and named "2".
                _rptVoucher = Create943VoucherAndAddRec();
                _rptVoucher.TableName = "2";
                _rptVoucher.AcceptChanges();
            }
            else if (formYear >= 2013)
            {
                // From 2013 a third rate-based amount, 0.009 of TxblWagTipAddMed, joins the
                // subtotal, and withheld tax is held as dblAmt9. With TaxableWages and MedWages of
                // 50,000.00, 20,000.00 of TxblWagTipAddMed and 3,070.00 withheld, dblAmt10 is
                // 6,200.00 + 1,450.00 + 180.00 + 3,070.00 = 10,900.00.
                dblAmt1 = DataUtil.RoundDouble(_drFormDet.TaxableWages * 0.124, 2);
                dblAmt3 = DataUtil.RoundDouble(_drFormDet.MedWages * 0.029, 2);
                dblAmt7 = DataUtil.RoundDouble(_drFormDet.TxblWagTipAddMed * 0.009, 2);
                dblAmt9 = _drFormDet.TaxWithheld;
                dblAmt10 = dblAmt1 + dblAmt3 + dblAmt7 + dblAmt9;
                // dblAmt10a holds AdjOther by itself in this branch, not a running total, and
                // there is no EIC step after it.
                dblAmt10a = _drFormDet.AdjOther;
                // A negative AdjOther therefore lowers the net tax here. For example, 10,900.00 +
                // (-400.00) = 10,500.00.
                dblAmt12 = dblAmt10 + dblAmt10a;
                // The prompt compares the net dblAmt12 with TotLiab under the same 1.00 tolerance.
                if (Math.Abs(dblAmt12 - TotLiab) > 1.00)
                {
                    System.Windows.Forms.DialogResult res = DMIMessageBox.Show("The Net Taxes that will appear on the Form, " + dblAmt12.ToString("#,#0.00;(#,#0.00)") + ", are the result of the information entered via the IRS Form Info link.  This amount is not equal to the total liability entered on the ROFTL screen of " + TotLiab.ToString("#,#0.00;(#,#0.00)") +
                        ".  As a result, the form will be out of balance and should not be submitted.\n\nPrint form anyway?",
                        "Out of Balance Warning", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                    if (res == DialogResult.No)
                    {
                        return false;
                    }
                }
                // The threshold here always resolves to 2500.
                _printSchedule = ((dblAmt12 > (formYear == 2000 ? 1000 : 2500)) && (DepType == "S"));
                dblAmt13 = -TotCred;
                // The split uses dblAmt12. For a net of 10,500.00 against a dblAmt13 of 11,000.00,
                // dblAmt16 is 500.00 and one of the two marks is set.
                dblAmt15 = dblAmt12 >= dblAmt13 ? dblAmt12 - dblAmt13 : 0;
                dblAmt16 = dblAmt12 < dblAmt13 ? dblAmt13 - dblAmt12 : 0;
                appAmt = (dblAmt16 > 0) && (_drFormDet.ApplyOverpay == 1) ? "X" : "";
                refAmt = (dblAmt16 > 0) && (_drFormDet.ApplyOverpay != 1) ? "X" : "";

                // This branch keeps its monthly sums in the dblAmt29 set, and dblAmt29 itself
                // holds the total. All thirteen start at zero.
                dblAmt29 = dblAmt29a = dblAmt29b = dblAmt29c = dblAmt29d = dblAmt29e = dblAmt29f = dblAmt29g = dblAmt29h = dblAmt29i = dblAmt29j = dblAmt29k = dblAmt29l = 0;
                // The Compute filter is the same as in the earlier branches. A DBNull result
                // leaves the month at 0.
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-11).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-11).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt29a = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-10).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-10).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt29b = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-9).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-9).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt29c = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-8).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-8).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt29d = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-7).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-7).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt29e = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-6).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-6).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt29f = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-5).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-5).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt29g = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-4).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-4).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt29h = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-3).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-3).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt29i = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-2).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-2).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt29j = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-1).Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-1).Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt29k = Convert.ToDouble(objAmt);
                }
                objAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)", "LiabDT >= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Month) + "01 AND LiabDT <= " + Convert.ToString(formYear) + DataUtil.MonthDigit(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Month) + "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString());
                if (objAmt != System.DBNull.Value)
                {
                    dblAmt29l = Convert.ToDouble(objAmt);
                }
                // The total is the sum of the twelve dblAmt29 monthly values and goes to line15m
                // and YearTot.
                dblAmt29 = dblAmt29a + dblAmt29b + dblAmt29c + dblAmt29d + dblAmt29e + dblAmt29f + dblAmt29g + dblAmt29h + dblAmt29i + dblAmt29j + dblAmt29k + dblAmt29l;

                // Row mapping here: line7 is dblAmt7, line8 is the withheld tax held in dblAmt9,
                // line9 is the subtotal dblAmt10, line10 is AdjOther and line11 is the net
                // dblAmt12.
                _rptDet = Create943Main();
                row = _rptDet.NewRow();
                row["rpt_link"] = 1;
                row["line1"] = _drFormGen.NumEmp;
                row["line2"] = _drFormDet.TaxableWages;
                row["line3"] = dblAmt1;
                row["line4"] = _drFormDet.MedWages;
                row["line5"] = dblAmt3;
                row["line6"] = _drFormDet.TaxWithheld;
                row["line7"] = dblAmt7;
                row["line8"] = dblAmt9;
                row["line9"] = dblAmt10;
                row["line10"] = dblAmt10a;
                row["line11"] = dblAmt12;
                row["line12"] = dblAmt13;
                row["line13"] = dblAmt15;
                row["line14"] = dblAmt16;
                row["line14app"] = appAmt;
                row["line14ref"] = refAmt;
                row["semiweekly"] = (DepType == "S" ? "X" : "");
                row["monthdep"] = (DepType == "M" ? "X" : "");
                // The dblAmt29 monthly values fill the same line15a to line15L columns that
                // dblAmt28 uses in the earlier branches.
                row["line15a"] = dblAmt29a;
                row["line15b"] = dblAmt29b;
                row["line15c"] = dblAmt29c;
                row["line15d"] = dblAmt29d;
                row["line15e"] = dblAmt29e;
                row["line15f"] = dblAmt29f;
                row["line15g"] = dblAmt29g;
                row["line15h"] = dblAmt29h;
                row["line15i"] = dblAmt29i;
                row["line15j"] = dblAmt29j;
                row["line15k"] = dblAmt29k;
                row["line15L"] = dblAmt29l;
                row["line15m"] = dblAmt29;
                row["cmpnyname"] = _drFormGen.CompanyName;
                row["TradeName"] = _drFormGen.TradeName;
                // Country is set only in this branch, so the column must exist in the table that
                // Create943Main returns for these years.
                row["Country"] = _drFormGen.Country;
                row["Address1"] = _drFormGen.Addr1;
                row["Address2"] = _drFormGen.Addr2;
                row["City"] = _drFormGen.City;
                row["State"] = _drFormGen.State;
                row["ZIP"] = _drFormGen.Zip;
                row["StateCodeA"] = StateCD1;
                row["StateCodeB"] = StateCD2;
                row["DiffAddr"] = (_drFormGen.DiffAddr == 0 ? "" : "X");
                row["LastFiling"] = (_drFormGen.LastFiling == 0 ? "" : "X");
                row["DtLastWage"] = (_drFormGen.FinalWageDT > 0 ? DataUtil.IntDateToDateTime(_drFormGen.FinalWageDT) : System.DateTime.MinValue);
                row["ThirdPrtDy"] = (_drFormGen.Designee == 0 ? "" : "X");
                row["ThirdPrtDn"] = (_drFormGen.Designee == 0 ? "X" : "");
                row["DesgName"] = DesgName;
                row["DesPhnArea"] = DesgPhoneAreaCode;
                row["DesPhn"] = DesgPhoneMain;
                row["DesPIN1"] = DesgPin1;
                row["DesPIN2"] = DesgPin2;
                row["DesPIN3"] = DesgPin3;
                row["DesPIN4"] = DesgPin4;
                row["DesPIN5"] = DesgPin5;
                row["SignorName"] = _drFormGen.SignName;
                row["SignorTit"] = _drFormGen.SignTitle;
                row["TodaysDate"] = DateTime.Now;
                row["EmpTaxID"] = _IC.FTDPenaltyGeneralCtrl.TIN;
                row["calendaryr"] = _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Year;
                row["PPFirm"] = PPFirm;
                row["ppaddr"] = PPAddr;
                row["ppcityst"] = PPCityState;
                row["ppzip"] = PPZip;
                row["ppein"] = PPEIN;
                row["ppphone"] = PPPhone;
                row["ppssn"] = PPSSN;
                row["ppselfemp"] = (_drFormGen.PPSelfEmp == 1 ? "X" : "");
                row["ppname"] = PPName;
                row["cbrpmts"] = _drFormDet.CobraPd;
                row["noemcbr"] = _drFormDet.CobraNo;
                _rptDet.Rows.Add(row);
                _rptDet.TableName = "1";
                _rptDet.AcceptChanges();

                // The schedule is built when DepType is "S" and dblAmt12 is above 2500.
                if (_printSchedule)
                {
                    _rptROFT = Create943ROFT1();
                    row = _rptROFT.NewRow();
                    row["rpt_link"] = 1;
                    row["cmpnyname"] = _drFormGen.CompanyName;
                    row["TaxId"] = _IC.FTDPenaltyGeneralCtrl.TIN;
                    // The TIN is spread into single digit columns, up to nine, with non-digits
                    // skipped.
                    if (_IC.FTDPenaltyGeneralCtrl.TIN.Length > 0)
                    {
                        daynumb = 0;
                        for (taxOff = 0; taxOff < _IC.FTDPenaltyGeneralCtrl.TIN.Length; taxOff++)
                        {
                            if (char.IsDigit(_IC.FTDPenaltyGeneralCtrl.TIN, (int)taxOff))
                            {
                                daynumb++;
                                colname = "TaxId" + daynumb.ToString();
                                row[colname] = _IC.FTDPenaltyGeneralCtrl.TIN.Substring((int)taxOff, 1);
                                if (daynumb == 9)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    // Month1Tot to Month6Tot come from dblAmt29a to dblAmt29f, counted from eleven
                    // months before TaxPeriodEnd.
                    row["Month1Tot"] = dblAmt29a;
                    row["Month2Tot"] = dblAmt29b;
                    row["Month3Tot"] = dblAmt29c;
                    row["Month4Tot"] = dblAmt29d;
                    row["Month5Tot"] = dblAmt29e;
                    row["Month6Tot"] = dblAmt29f;
                    row["YearTot"] = dblAmt29;
                    // The daily rows for January to June of formYear go to the first schedule
                    // table.
                    dr = _IC.DMIPenFTD.PenFTDLiability.Select("LiabDT >= " + Convert.ToString(formYear) + "0101 AND LiabDT <= " + Convert.ToString(formYear) + "0630 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString(), "", DataViewRowState.CurrentRows);
                    foreach (DataRow r in dr)
                    {
                        // The column name uses unpadded month and day numbers. A repeated date
                        // overwrites the earlier amount.
                        mnumb = Convert.ToInt32(r["LiabDT"].ToString().Substring(4, 2));
                        daynumb = Convert.ToInt32(r["LiabDT"].ToString().Substring(6, 2));
                        colname = "mn" + mnumb.ToString() + "day" + daynumb.ToString();
                        row[colname] = Convert.ToDouble(r["LiabAMT"]);
                    }
                    _rptROFT.Rows.Add(row);
                    _rptROFT.TableName = "1";
                    _rptROFT.AcceptChanges();

                    _rptROFT2 = Create943ROFT2();
                    row = _rptROFT2.NewRow();
                    row["rpt_link"] = 1;
                    row["Month7Tot"] = dblAmt29g;
                    row["Month8Tot"] = dblAmt29h;
                    row["Month9Tot"] = dblAmt29i;
                    row["Month10Tot"] = dblAmt29j;
                    row["Month11Tot"] = dblAmt29k;
                    row["Month12Tot"] = dblAmt29l;
                    row["cal_year"] = _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Year;
                    // The daily rows for July to December go to the second table.
                    dr = _IC.DMIPenFTD.PenFTDLiability.Select("LiabDT >= " + Convert.ToString(formYear) + "0701" + " AND LiabDT <= " + Convert.ToString(formYear) + "1231" + " AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo.ToString() + " AND PenNo = " + _penNo.ToString() + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo.ToString(), "", DataViewRowState.CurrentRows);
                    foreach (DataRow r in dr)
                    {
                        mnumb = Convert.ToInt32(r["LiabDT"].ToString().Substring(4, 2));
                        daynumb = Convert.ToInt32(r["LiabDT"].ToString().Substring(6, 2));
                        colname = "mn" + mnumb.ToString() + "day" + daynumb.ToString();
                        row[colname] = Convert.ToDouble(r["LiabAMT"]);
                    }
                    _rptROFT2.Rows.Add(row);
                    _rptROFT2.TableName = "2";
                    _rptROFT2.AcceptChanges();
                }

                // The voucher comes last and is named "2", like the second schedule table.
                _rptVoucher = Create943VoucherAndAddRec();
                _rptVoucher.TableName = "2";
                _rptVoucher.AcceptChanges();
            }
            // Reached once any branch finishes without a No answer. A formYear that matches no
            // branch also arrives here, with no report field assigned.
            return true;
        }
    }
}
