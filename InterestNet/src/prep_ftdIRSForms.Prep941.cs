/*
 * Prepares the data for one Form 941 print run. It picks a calculation layout by form year,
 * derives the form's line amounts from the detail row _drFormDet and the header row _drFormGen,
 * and compares the resulting net tax with TotLiab. When the two differ by more than one unit, the
 * user must confirm before anything is built. It then fills a single row in the table returned by
 * Create941Main and stores it in _rptDet. Depending on DepType, the computed tax and VoucherAMT,
 * it also builds _rptROFT and _rptVoucher, leaving _printSchedule, _printVoucher and a reformatted
 * DesgPhoneMain on the instance for later steps.
 */
using System;
using System.Data;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using System.Windows.Forms;

using TypedDataSets;
using DMICustomMessageBox;
#pragma warning disable 219

namespace InterestNet
{
    /// <summary>
    /// <para>Filename    : prep_ftdIRSForms.cs</para>
    /// <para>Revised     : 02/02/2012 11:17:58 MST</para>    
    /// </summary>
    partial class prep_ftdIRSForms
    {
        /// <summary>
        /// Returns false only when the out-of-balance prompt is answered No. The paths that build a
        /// report row all return true after filling _rptDet. Each year branch below repeats the
        /// same sequence: compute the lines, check balance, set the schedule flag, compare
        /// deposits, sum monthly liabilities, then fill one row.
        /// </summary>
        private bool Prep941(int formYear)
        {
            // Locals named after form lines. A variable's line number and the report column it is
            // written to do not always agree, and the meaning shifts between year branches, so
            // each branch's own arithmetic defines them. The 2009–2010, 2011–2012 and 2013
            // branches also declare branch-local doubles of their own.
            double taxWithheld_Line3;
            double SSWages_Line6a;
            double SSTips_Line6b;
            double MedWages_Line7a;
            double MedTxblWages_Line7c;
            double TaxableSSMedWagesTips_Line8;
            double TaxableRegEEROSSEtc_Line9;
            double TaxTotalTax_Line10;
            double TotalTaxesBeforeEICComp_Line11;
            double TotalTaxAfterEIC_Line13;
            double DepoVsLiab_Line14;
            double DepoVsLiab_Line15;
            double DepoVsLiab_Line16;
            string DepoVsLiabApp_Line16;
            string DepoVsLiabRef_Line16;
            double tDeposits;
            // The month sums start at zero so that line17a–line17c and the total in line17d are
            // written as zero for depositors who are not monthly and for months with no liability
            // rows.
            double monthLine17a = 0, monthLine17b = 0, monthLine17c = 0, monthLine17d = 0;
            object o;

            // Layout for form years before 2005: the withholding total includes AdjWithheld,
            // Social Security and Medicare tax are summed on their own line, and the adjustments
            // line holds sick pay, fractions of cents and other adjustments.
            if (formYear < 2005)
            {
                // This total is withheld tax plus its adjustment. It is written to column line5
                // below, while the two inputs go to line3 and line4.
                taxWithheld_Line3 = _drFormDet.TaxWithheld + _drFormDet.AdjWithheld;
                // Each tax amount is the wage base times a fixed rate, rounded to cents through
                // DataUtil.RoundDouble. For example, TaxableWages of 10,000.00 gives 10,000 × .124
                // = 1,240.00, and MedWages of 10,000.00 at .029 gives 290.00.
                SSWages_Line6a = DataUtil.RoundDouble(_drFormDet.TaxableWages * .124, 2);
                SSTips_Line6b = DataUtil.RoundDouble(_drFormDet.SSTips * .124, 2);
                MedWages_Line7a = DataUtil.RoundDouble(_drFormDet.MedWages * .029, 2);
                // Sum of the three already rounded amounts, so the result can differ by a cent
                // from rounding one combined product. With the figures above and no tips, this is
                // 1,240.00 + 0 + 290.00 = 1,530.00.
                TaxableSSMedWagesTips_Line8 = SSWages_Line6a + SSTips_Line6b + MedWages_Line7a;
                // Adjustments are added as stored, without rounding, so a negative AdjSick,
                // AdjFraction or AdjOther lowers the total.
                TaxableRegEEROSSEtc_Line9 = _drFormDet.AdjSick + _drFormDet.AdjFraction + _drFormDet.AdjOther;
                TaxTotalTax_Line10 = TaxableSSMedWagesTips_Line8 + TaxableRegEEROSSEtc_Line9;
                TotalTaxesBeforeEICComp_Line11 = taxWithheld_Line3 + TaxTotalTax_Line10;
                // Net tax after EICPayments. This one value feeds the balance check, the schedule
                // threshold and the deposit comparison, so a change to any formula above moves all
                // three.
                TotalTaxAfterEIC_Line13 = TotalTaxesBeforeEICComp_Line11 - _drFormDet.EICPayments;

                // The one-unit tolerance absorbs cent-level rounding. A net of 2,530.40 against a
                // TotLiab of 2,531.20 differs by 0.80 and passes silently, while a TotLiab of
                // 2,533.00 differs by 2.60 and raises the prompt. Math.Abs makes an excess in
                // either direction count.
                if (Math.Abs(TotalTaxAfterEIC_Line13 - TotLiab) > 1.0)
                {
                    // The custom format prints thousands separators and two decimals, with
                    // negatives in parentheses instead of a minus sign: -1234.5 becomes
                    // (1,234.50). Answering Yes continues and builds the form as computed even
                    // though it does not balance.
                    if (DialogResult.No == DMIMessageBox.Show("The Net Taxes that will appear on the Form " +
                        TotalTaxAfterEIC_Line13.ToString("#,#0.00;(#,#0.00)") + " are the result of information entered via the IRS Form Info link.  This amount is not equal to the total liability entered on the ROFTL screen of " +
                        TotLiab.ToString("#,#0.00;(#,#0.00)") + ".  As a result, the form will be out of balance and should not be submitted.\n\nPrint form anyway?", "Out of Balance Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        // Leaving here skips every assignment below, so _rptDet, _rptROFT,
                        // _rptVoucher and both print flags are untouched by this call.
                        return false;
                    }
                }

                // The schedule is flagged only for semiweekly depositors (DepType "S") whose net
                // tax exceeds the threshold: 1,000 for form year 2000 and 2,500 for other years in
                // this branch. The example net of 2,530.00 sets the flag for a semiweekly filer.
                // Exactly 2,500.00 does not, because the comparison is strict.
                _printSchedule = (TotalTaxAfterEIC_Line13 > ((formYear == 2000) ? 1000 : 2500) && DepType == "S") ? true : false;

                DepoVsLiab_Line14 = -TotCred;
                DepoVsLiab_Line15 = TotalTaxAfterEIC_Line13 >= DepoVsLiab_Line14 ? TotalTaxAfterEIC_Line13 - DepoVsLiab_Line14 : 0;
                DepoVsLiab_Line16 = TotalTaxAfterEIC_Line13 < DepoVsLiab_Line14 ? DepoVsLiab_Line14 - TotalTaxAfterEIC_Line13 : 0;
                DepoVsLiabApp_Line16 = DepoVsLiab_Line16 > 0.0 && _drFormDet.ApplyOverpay == 1 ? "X" : "";
                DepoVsLiabRef_Line16 = DepoVsLiab_Line16 > 0.0 && _drFormDet.ApplyOverpay != 1 ? "X" : "";

                tDeposits = 0;
                monthLine17a = monthLine17b = monthLine17c = monthLine17d = 0;
                // Month-by-month liabilities are summed only for monthly depositors (DepType "M").
                // Other deposit types keep the zeros set just above.
                if (DepType == "M")
                {
                    // DataTable.Compute sums LiabAMT over rows whose LiabDT falls in the first
                    // month of the quarter, limited to the current ModNo, _penNo and CalcNo. The
                    // bounds are yyyyMMdd numbers built from formYear and the month two before
                    // TaxPeriodEnd. For a June TaxPeriodEnd and formYear 2004, AddMonths(-2) gives
                    // month 4, PadLeft makes "04", and the filter reads LiabDT >= 20040401 AND
                    // LiabDT <= 20040431.
                    o = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)",
                        "LiabDT >= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-2).Month.ToString().PadLeft(2, '0') +
                        "01 AND LiabDT <= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-2).Month.ToString().PadLeft(2, '0') +
                        "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo + " AND PenNo = " + _penNo + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo); ;
                    if (o != DBNull.Value) monthLine17a = Convert.ToDouble(o);

                    // Second month of the quarter: the same query built from the month one before
                    // TaxPeriodEnd.
                    o = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)",
                        "LiabDT >= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-1).Month.ToString().PadLeft(2, '0') +
                        "01 AND LiabDT <= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-1).Month.ToString().PadLeft(2, '0') +
                        "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo + " AND PenNo = " + _penNo + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo);
                    if (o != DBNull.Value) monthLine17b = Convert.ToDouble(o);

                    // Third month: TaxPeriodEnd's own month. Together the three queries cover the
                    // quarter that ends in TaxPeriodEnd's month.
                    o = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)",
                        "LiabDT >= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Month.ToString().PadLeft(2, '0') +
                        "01 AND LiabDT <= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Month.ToString().PadLeft(2, '0') +
                        "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo + " AND PenNo = " + _penNo + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo);
                    if (o != DBNull.Value) monthLine17c = Convert.ToDouble(o);

                    // The quarter total of the three months, e.g. 800.00 + 900.00 + 830.00 =
                    // 2,530.00. It is written to column line17d, and monthLine17d plays no part in
                    // it.
                    tDeposits = monthLine17a + monthLine17b + monthLine17c;
                }

                // Create941Main(formYear) supplies the report table whose columns this branch
                // fills. The row must come from that table's NewRow so its schema matches, and
                // writing to a column the table lacks throws an ArgumentException. Keep the column
                // names below in step with that method when changing either.
                _rptDet = Create941Main(formYear);
                DataRow drNewRec = _rptDet.NewRow();

                // Column names follow the printed form's layout for these years, not the local
                // variable names. Computed locals and raw inputs from _drFormDet and _drFormGen
                // are interleaved line by line.
                drNewRec["line1"] = _drFormGen.NumEmp;
                drNewRec["line2"] = _drFormDet.TotalWages;
                drNewRec["line3"] = _drFormDet.TaxWithheld;
                drNewRec["line4"] = _drFormDet.AdjWithheld;
                drNewRec["line5"] = taxWithheld_Line3;
                drNewRec["line6a"] = _drFormDet.TaxableWages;
                drNewRec["line6b"] = SSWages_Line6a;
                drNewRec["line6c"] = _drFormDet.SSTips;
                drNewRec["line6d"] = SSTips_Line6b;
                drNewRec["line7a"] = _drFormDet.MedWages;
                drNewRec["line7b"] = MedWages_Line7a;
                drNewRec["line8"] = TaxableSSMedWagesTips_Line8;
                drNewRec["line8a"] = (_drFormDet.NonTaxWages == 1 ? "X" : "");
                drNewRec["line9"] = TaxableRegEEROSSEtc_Line9;
                drNewRec["line9sick"] = _drFormDet.AdjSick;
                drNewRec["line9frac"] = _drFormDet.AdjFraction;
                drNewRec["line9other"] = _drFormDet.AdjOther;
                drNewRec["line10"] = TaxTotalTax_Line10;
                drNewRec["line11"] = TotalTaxesBeforeEICComp_Line11;
                drNewRec["line12"] = _drFormDet.EICPayments;
                drNewRec["line13"] = TotalTaxAfterEIC_Line13;
                drNewRec["line14"] = DepoVsLiab_Line14;
                drNewRec["line15"] = DepoVsLiab_Line15;
                drNewRec["line16"] = DepoVsLiab_Line16;
                drNewRec["line16app"] = DepoVsLiabApp_Line16;
                drNewRec["line16ref"] = DepoVsLiabRef_Line16;
                drNewRec["semiweekly"] = (DepType == "S" ? "X" : "");
                drNewRec["monthdep"] = (DepType == "M" ? "X" : "");
                drNewRec["line17a"] = monthLine17a;
                drNewRec["line17b"] = monthLine17b;
                drNewRec["line17c"] = monthLine17c;
                drNewRec["line17d"] = tDeposits;
                drNewRec["cmpnyname"] = _drFormGen.CompanyName;
                drNewRec["TradeName"] = _drFormGen.TradeName;
                drNewRec["Address1"] = _drFormGen.Addr1;
                drNewRec["Address2"] = _drFormGen.Addr2;
                drNewRec["City"] = _drFormGen.City;
                drNewRec["State"] = _drFormGen.State;
                drNewRec["ZIP"] = _drFormGen.Zip;
                drNewRec["StateCodeA"] = StateCD1;
                drNewRec["StateCodeB"] = StateCD2;
                // DiffAddr, LastFiling and Seasonal are tested against zero, so any nonzero value
                // marks the box, unlike NonTaxWages and PPSelfEmp, which need exactly 1.
                drNewRec["DiffAddr"] = (_drFormGen.DiffAddr == 0 ? "" : "X");
                drNewRec["LastFiling"] = (_drFormGen.LastFiling == 0 ? "" : "X");
                // FinalWageDT is an integer date. Zero or less means no final wage date, and
                // DateTime.MinValue is stored instead of a converted date.
                drNewRec["DtLastWage"] = (_drFormGen.FinalWageDT > 0 ? DataUtil.IntDateToDateTime(_drFormGen.FinalWageDT) : DateTime.MinValue);
                drNewRec["Seasonal"] = (_drFormGen.Seasonal == 0 ? "" : "X");
                // The two third-party designee boxes are complementary: Designee 0 marks only
                // ThirdPrtDn, and any other value marks only ThirdPrtDy.
                drNewRec["ThirdPrtDy"] = (_drFormGen.Designee == 0 ? "" : "X");
                drNewRec["ThirdPrtDn"] = (_drFormGen.Designee == 0 ? "X" : "");
                drNewRec["DesgName"] = DesgName;
                // In this layout the designee phone is written as two unformatted columns, area
                // code and number. The later branches combine them into DesPhn instead.
                drNewRec["DesPhnArea"] = DesgPhoneAreaCode;
                drNewRec["DesPhn"] = DesgPhoneMain;
                drNewRec["DesPIN1"] = DesgPin1;
                drNewRec["DesPIN2"] = DesgPin2;
                drNewRec["DesPIN3"] = DesgPin3;
                drNewRec["DesPIN4"] = DesgPin4;
                drNewRec["DesPIN5"] = DesgPin5;
                drNewRec["SignorName"] = _drFormGen.SignName;
                drNewRec["SignorTit"] = _drFormGen.SignTitle;
                // The signature date is the moment the row is built, not a stored value.
                drNewRec["TodaysDate"] = DateTime.Now;
                drNewRec["EmpTaxID"] = _IC.FTDPenaltyGeneralCtrl.TIN;
                drNewRec["DtQtrEnd"] = _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd;

                // After the row is added, the table is named "1" and AcceptChanges marks the row
                // Unchanged, leaving _rptDet with exactly one committed row.
                _rptDet.Rows.Add(drNewRec);
                _rptDet.TableName = "1";
                _rptDet.AcceptChanges();
            }
            else if (formYear >= 2005 && formYear <= 2008)
            {
                // Layout for form years 2005 through 2008. Social Security and Medicare tax is
                // computed first, because the combined withholding line just below depends on it.
                SSWages_Line6a = DataUtil.RoundDouble(_drFormDet.TaxableWages * .124, 2);
                SSTips_Line6b = DataUtil.RoundDouble(_drFormDet.SSTips * .124, 2);
                MedWages_Line7a = DataUtil.RoundDouble(_drFormDet.MedWages * .029, 2);
                TaxableSSMedWagesTips_Line8 = SSWages_Line6a + SSTips_Line6b + MedWages_Line7a;
                // From 2005 to 2008 the withheld line carries TaxWithheld plus the SS and Medicare
                // tax. AdjWithheld and the other adjustments are added through line 9 instead.
                taxWithheld_Line3 = _drFormDet.TaxWithheld + TaxableSSMedWagesTips_Line8;
                // Seven fields are summed as stored. AdjTips, AdjSSMed, AddFedTax and AddSSMed are
                // also written to their own columns below (line7tips, line7pqtr, line7fit,
                // line7ssmd), so the printed parts add up to this total.
                TaxableRegEEROSSEtc_Line9 = _drFormDet.AdjSick + _drFormDet.AdjFraction + _drFormDet.AdjTips + _drFormDet.AdjWithheld + _drFormDet.AdjSSMed + _drFormDet.AddFedTax + _drFormDet.AddSSMed;
                TaxTotalTax_Line10 = taxWithheld_Line3 + TaxableRegEEROSSEtc_Line9;
                TotalTaxAfterEIC_Line13 = TaxTotalTax_Line10 - _drFormDet.EICPayments;

                if (Math.Abs(TotalTaxAfterEIC_Line13 - TotLiab) > 1.0)
                {
                    if (DialogResult.No == DMIMessageBox.Show("The Net Taxes that will appear on the Form, " +
                        TotalTaxAfterEIC_Line13.ToString("#,#0.00;(#,#0.00)") + ", are the result of information entered via the IRS Form Info link.  This amount is not equal to the total liability entered on the ROFTL screen of " +
                        TotLiab.ToString("#,#0.00;(#,#0.00)") + ".  As a result, the form will be out of balance and should not be submitted.\n\nPrint form anyway?", "Out of Balance Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        return false;
                    }
                }

                // From 2005 the schedule threshold is a flat 2,500 for semiweekly depositors. The
                // net of 2,500.00 from the example above would not set the flag, because the
                // comparison is strict.
                _printSchedule = (TotalTaxAfterEIC_Line13 > 2500 && DepType == "S") ? true : false;

                DepoVsLiab_Line14 = -TotCred;
                DepoVsLiab_Line15 = TotalTaxAfterEIC_Line13 >= DepoVsLiab_Line14 ? TotalTaxAfterEIC_Line13 - DepoVsLiab_Line14 : 0;
                DepoVsLiab_Line16 = TotalTaxAfterEIC_Line13 < DepoVsLiab_Line14 ? DepoVsLiab_Line14 - TotalTaxAfterEIC_Line13 : 0;
                DepoVsLiabApp_Line16 = DepoVsLiab_Line16 > 0.0 && _drFormDet.ApplyOverpay == 1 ? "X" : "";
                DepoVsLiabRef_Line16 = DepoVsLiab_Line16 > 0.0 && _drFormDet.ApplyOverpay != 1 ? "X" : "";

                tDeposits = 0;
                monthLine17a = monthLine17b = monthLine17c = monthLine17d = 0;
                if (DepType == "M")
                {
                    o = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)",
                        "LiabDT >= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-2).Month.ToString().PadLeft(2, '0') +
                        "01 AND LiabDT <= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-2).Month.ToString().PadLeft(2, '0') +
                        "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo + " AND PenNo = " + _penNo + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo);
                    if (o != DBNull.Value) monthLine17a = Convert.ToDouble(o);

                    o = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)",
                        "LiabDT >= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-1).Month.ToString().PadLeft(2, '0') +
                        "01 AND LiabDT <= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-1).Month.ToString().PadLeft(2, '0') +
                        "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo + " AND PenNo = " + _penNo + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo);
                    if (o != DBNull.Value) monthLine17b = Convert.ToDouble(o);

                    o = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)",
                        "LiabDT >= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Month.ToString().PadLeft(2, '0') +
                        "01 AND LiabDT <= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Month.ToString().PadLeft(2, '0') +
                        "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo + " AND PenNo = " + _penNo + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo);
                    if (o != DBNull.Value) monthLine17c = Convert.ToDouble(o);
                    
                    tDeposits = monthLine17a + monthLine17b + monthLine17c;
                }

                // The designee phone becomes one display string, written back into the
                // DesgPhoneMain field, so code reading it after this call sees the formatted text.
                // Area code 123 with number 456-7890 becomes " (123) 456-7890". An empty number
                // yields the blank template " (    )     -" and ignores the area code.
                DesgPhoneMain = (DesgPhoneMain.Length == 0 ? " (    )     -" : " (" + DesgPhoneAreaCode + ") " + DesgPhoneMain);

                _rptDet = Create941Main(formYear);
                DataRow drNewRec = _rptDet.NewRow();

                drNewRec["line1"] = _drFormGen.NumEmp;
                drNewRec["line2"] = _drFormDet.TotalWages;
                drNewRec["line3"] = _drFormDet.TaxWithheld;
                drNewRec["line4"] = _drFormDet.AdjWithheld;
                drNewRec["line6a"] = _drFormDet.TaxableWages;
                drNewRec["line6b"] = SSWages_Line6a;
                drNewRec["line6c"] = _drFormDet.SSTips;
                drNewRec["line6d"] = SSTips_Line6b;
                drNewRec["line6"] = taxWithheld_Line3;
                drNewRec["line7a"] = _drFormDet.MedWages;
                drNewRec["line7b"] = MedWages_Line7a;
                drNewRec["line8"] = TaxableSSMedWagesTips_Line8;
                drNewRec["line8a"] = (_drFormDet.NonTaxWages == 1 ? "X" : "");
                drNewRec["line9"] = TaxableRegEEROSSEtc_Line9;
                drNewRec["line9sick"] = _drFormDet.AdjSick;
                drNewRec["line9frac"] = _drFormDet.AdjFraction;
                // Each component of the seven-part adjustment is printed in its own column in
                // addition to the summed line9.
                drNewRec["line7tips"] = _drFormDet.AdjTips;
                drNewRec["line7pqtr"] = _drFormDet.AdjSSMed;
                drNewRec["line7fit"] = _drFormDet.AddFedTax;
                drNewRec["line7ssmd"] = _drFormDet.AddSSMed;
                drNewRec["line11"] = TaxTotalTax_Line10;
                drNewRec["line12"] = _drFormDet.EICPayments;
                drNewRec["line13"] = TotalTaxAfterEIC_Line13;
                drNewRec["line14"] = DepoVsLiab_Line14;
                drNewRec["line15"] = DepoVsLiab_Line15;
                drNewRec["line16"] = DepoVsLiab_Line16;
                drNewRec["line16app"] = DepoVsLiabApp_Line16;
                drNewRec["line16ref"] = DepoVsLiabRef_Line16;
                drNewRec["semiweekly"] = (DepType == "S" ? "X" : "");
                drNewRec["monthdep"] = (DepType == "M" ? "X" : "");
                drNewRec["line17a"] = monthLine17a;
                drNewRec["line17b"] = monthLine17b;
                drNewRec["line17c"] = monthLine17c;
                drNewRec["line17d"] = tDeposits;
                drNewRec["cmpnyname"] = _drFormGen.CompanyName;
                drNewRec["TradeName"] = _drFormGen.TradeName;
                // This layout writes a single address line and leaves Address2 and the separate
                // area-code column unset.
                drNewRec["Address1"] = _drFormGen.Addr1;
                drNewRec["City"] = _drFormGen.City;
                drNewRec["State"] = _drFormGen.State;
                drNewRec["ZIP"] = _drFormGen.Zip;
                drNewRec["StateCodeA"] = StateCD1;
                drNewRec["StateCodeB"] = StateCD2;
                drNewRec["DiffAddr"] = (_drFormGen.DiffAddr == 0 ? "" : "X");
                drNewRec["LastFiling"] = (_drFormGen.LastFiling == 0 ? "" : "X");
                drNewRec["DtLastWage"] = (_drFormGen.FinalWageDT > 0 ? DataUtil.IntDateToDateTime(_drFormGen.FinalWageDT) : DateTime.MinValue);
                drNewRec["Seasonal"] = (_drFormGen.Seasonal == 0 ? "" : "X");
                drNewRec["ThirdPrtDy"] = (_drFormGen.Designee == 0 ? "" : "X");
                drNewRec["ThirdPrtDn"] = (_drFormGen.Designee == 0 ? "X" : "");
                drNewRec["DesgName"] = DesgName;
                drNewRec["DesPhn"] = DesgPhoneMain;
                drNewRec["DesPIN1"] = DesgPin1;
                drNewRec["DesPIN2"] = DesgPin2;
                drNewRec["DesPIN3"] = DesgPin3;
                drNewRec["DesPIN4"] = DesgPin4;
                drNewRec["DesPIN5"] = DesgPin5;
                // Forms before 2008 print signer name and title in one Signor column joined by " -
                // ", for example "NAME - TITLE". From 2008 they go to separate SignorName and
                // SignorTit columns, which Create941Main must supply for those years.
                if (formYear < 2008)
                {
                    drNewRec["Signor"] = _drFormGen.SignName + " - " + _drFormGen.SignTitle;
                }
                else
                {
                    drNewRec["SignorName"] = _drFormGen.SignName;
                    drNewRec["SignorTit"] = _drFormGen.SignTitle;
                }
                drNewRec["TodaysDate"] = DateTime.Now;
                drNewRec["EmpTaxID"] = _IC.FTDPenaltyGeneralCtrl.TIN;
                drNewRec["DtQtrEnd"] = _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd;
                // Signer phone and paid-preparer fields first appear in this layout. The
                // self-employed preparer box needs PPSelfEmp equal to exactly 1.
                drNewRec["SigPhn"] = SigPhone;
                drNewRec["PPFirm"] = PPFirm;
                drNewRec["ppaddr"] = PPAddr;
                drNewRec["ppcityst"] = PPCityState;
                drNewRec["ppzip"] = PPZip;
                drNewRec["ppein"] = PPEIN;
                drNewRec["ppphone"] = PPPhone;
                drNewRec["ppssn"] = PPSSN;
                drNewRec["ppselfemp"] = (_drFormGen.PPSelfEmp == 1 ? "X" : "");
                drNewRec["ppname"] = PPName;

                _rptDet.Rows.Add(drNewRec);
                _rptDet.TableName = "1";
                _rptDet.AcceptChanges();
            }
            else if (formYear.Between(2009, 2010))
            {
                // Layout for form years 2009 and 2010. It adds the ExWagesPd reduction to the
                // withholding total and the CobraPd credit to the deposit comparison.
                SSWages_Line6a = DataUtil.RoundDouble(_drFormDet.TaxableWages * .124, 2);
                SSTips_Line6b = DataUtil.RoundDouble(_drFormDet.SSTips * .124, 2);
                MedWages_Line7a = DataUtil.RoundDouble(_drFormDet.MedWages * .029, 2);
                TaxableSSMedWagesTips_Line8 = SSWages_Line6a + SSTips_Line6b + MedWages_Line7a;
                taxWithheld_Line3 = _drFormDet.TaxWithheld + TaxableSSMedWagesTips_Line8 - _drFormDet.ExWagesPd * .062;
                TaxableRegEEROSSEtc_Line9 = _drFormDet.AdjSick + _drFormDet.AdjFraction + _drFormDet.AdjTips;
                TaxTotalTax_Line10 = taxWithheld_Line3 + TaxableRegEEROSSEtc_Line9;
                TotalTaxAfterEIC_Line13 = TaxTotalTax_Line10 - _drFormDet.EICPayments;

                if (Math.Abs(TotalTaxAfterEIC_Line13 - TotLiab) > 1.0)
                {
                    if (DialogResult.No == DMIMessageBox.Show("The Net Taxes that will appear on the Form, " +
                        TotalTaxAfterEIC_Line13.ToString("#,#0.00;(#,#0.00)") + ", are the result of information entered via the IRS Form Info link.  This amount is not equal to the total liability entered on the ROFTL screen of " +
                        TotLiab.ToString("#,#0.00;(#,#0.00)") + ".  As a result, the form will be out of balance and should not be submitted.\n\nPrint form anyway?", "Out of Balance Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        return false;
                    }
                }

                _printSchedule = (TotalTaxAfterEIC_Line13 > 2500 && DepType == "S") ? true : false;

                DepoVsLiab_Line14 = -TotCred;
                double DepoVsLiabCobra_Line14 = DepoVsLiab_Line14 + _drFormDet.CobraPd;
                DepoVsLiab_Line15 = TotalTaxAfterEIC_Line13 >= DepoVsLiabCobra_Line14 ? TotalTaxAfterEIC_Line13 - DepoVsLiabCobra_Line14 : 0;
                DepoVsLiab_Line16 = TotalTaxAfterEIC_Line13 < DepoVsLiabCobra_Line14 ? DepoVsLiabCobra_Line14 - TotalTaxAfterEIC_Line13 : 0;
                DepoVsLiabApp_Line16 = DepoVsLiab_Line16 > 0.0 && _drFormDet.ApplyOverpay == 1 ? "X" : "";
                DepoVsLiabRef_Line16 = DepoVsLiab_Line16 > 0.0 && _drFormDet.ApplyOverpay != 1 ? "X" : "";

                tDeposits = 0;
                monthLine17a = monthLine17b = monthLine17c = monthLine17d = 0;
                if (DepType == "M")
                {
                    o = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)",
                        "LiabDT >= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-2).Month.ToString().PadLeft(2, '0') +
                        "01 AND LiabDT <= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-2).Month.ToString().PadLeft(2, '0') +
                        "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo + " AND PenNo = " + _penNo + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo);
                    if (o != DBNull.Value) monthLine17a = Convert.ToDouble(o);

                    o = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)",
                        "LiabDT >= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-1).Month.ToString().PadLeft(2, '0') +
                        "01 AND LiabDT <= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-1).Month.ToString().PadLeft(2, '0') +
                        "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo + " AND PenNo = " + _penNo + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo);
                    if (o != DBNull.Value) monthLine17b = Convert.ToDouble(o);

                    o = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)",
                        "LiabDT >= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Month.ToString().PadLeft(2, '0') +
                        "01 AND LiabDT <= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Month.ToString().PadLeft(2, '0') +
                        "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo + " AND PenNo = " + _penNo + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo);
                    if (o != DBNull.Value) monthLine17c = Convert.ToDouble(o);
                    
                    tDeposits = monthLine17a + monthLine17b + monthLine17c;
                }

                // Same one-string designee phone format as the 2005–2008 branch, again overwriting
                // the field.
                DesgPhoneMain = (DesgPhoneMain.Length == 0 ? " (    )     -" : " (" + DesgPhoneAreaCode + ") " + DesgPhoneMain);

                _rptDet = Create941Main(formYear);
                DataRow drNewRec = _rptDet.NewRow();

                drNewRec["line1"] = _drFormGen.NumEmp;
                drNewRec["line2"] = _drFormDet.TotalWages;
                drNewRec["line3"] = _drFormDet.TaxWithheld;
                // No line4 column is written in this layout; withholding adjustments are not part
                // of its arithmetic.
                drNewRec["line6a"] = _drFormDet.TaxableWages;
                drNewRec["line6b"] = SSWages_Line6a;
                drNewRec["line6c"] = _drFormDet.SSTips;
                drNewRec["line6d"] = SSTips_Line6b;
                drNewRec["line6"] = taxWithheld_Line3;
                drNewRec["line7a"] = _drFormDet.MedWages;
                drNewRec["line7b"] = MedWages_Line7a;
                drNewRec["line8"] = TaxableSSMedWagesTips_Line8;
                drNewRec["line8a"] = (_drFormDet.NonTaxWages == 1 ? "X" : "");
                drNewRec["line9"] = TaxableRegEEROSSEtc_Line9;
                drNewRec["line9sick"] = _drFormDet.AdjSick;
                drNewRec["line9frac"] = _drFormDet.AdjFraction;
                drNewRec["line7tips"] = _drFormDet.AdjTips;
                drNewRec["line11"] = TaxTotalTax_Line10;
                drNewRec["line12"] = _drFormDet.EICPayments;
                drNewRec["line13"] = TotalTaxAfterEIC_Line13;
                drNewRec["line14"] = DepoVsLiab_Line14;
                drNewRec["line15"] = DepoVsLiab_Line15;
                drNewRec["line16"] = DepoVsLiab_Line16;
                drNewRec["line16app"] = DepoVsLiabApp_Line16;
                drNewRec["line16ref"] = DepoVsLiabRef_Line16;
                drNewRec["semiweekly"] = (DepType == "S" ? "X" : "");
                drNewRec["monthdep"] = (DepType == "M" ? "X" : "");
                drNewRec["line17a"] = monthLine17a;
                drNewRec["line17b"] = monthLine17b;
                drNewRec["line17c"] = monthLine17c;
                drNewRec["line17d"] = tDeposits;
                drNewRec["cmpnyname"] = _drFormGen.CompanyName;
                drNewRec["TradeName"] = _drFormGen.TradeName;
                drNewRec["Address1"] = _drFormGen.Addr1;
                drNewRec["City"] = _drFormGen.City;
                drNewRec["State"] = _drFormGen.State;
                drNewRec["ZIP"] = _drFormGen.Zip;
                drNewRec["StateCodeA"] = StateCD1;
                drNewRec["StateCodeB"] = StateCD2;
                drNewRec["LastFiling"] = (_drFormGen.LastFiling == 0 ? "" : "X");
                drNewRec["DtLastWage"] = (_drFormGen.FinalWageDT > 0 ? DataUtil.IntDateToDateTime(_drFormGen.FinalWageDT) : DateTime.MinValue);
                drNewRec["Seasonal"] = (_drFormGen.Seasonal == 0 ? "" : "X");
                drNewRec["ThirdPrtDy"] = (_drFormGen.Designee == 0 ? "" : "X");
                drNewRec["ThirdPrtDn"] = (_drFormGen.Designee == 0 ? "X" : "");
                drNewRec["DesgName"] = DesgName;
                drNewRec["DesPhn"] = DesgPhoneMain;
                drNewRec["DesPIN1"] = DesgPin1;
                drNewRec["DesPIN2"] = DesgPin2;
                drNewRec["DesPIN3"] = DesgPin3;
                drNewRec["DesPIN4"] = DesgPin4;
                drNewRec["DesPIN5"] = DesgPin5;
                drNewRec["SignorName"] = _drFormGen.SignName;
                drNewRec["SignorTit"] = _drFormGen.SignTitle;
                drNewRec["TodaysDate"] = DateTime.Now;
                drNewRec["EmpTaxID"] = _IC.FTDPenaltyGeneralCtrl.TIN;
                drNewRec["DtQtrEnd"] = _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd;
                drNewRec["SigPhn"] = SigPhone;
                drNewRec["PPFirm"] = PPFirm;
                drNewRec["ppaddr"] = PPAddr;
                drNewRec["ppcityst"] = PPCityState;
                drNewRec["ppzip"] = PPZip;
                drNewRec["ppein"] = PPEIN;
                drNewRec["ppphone"] = PPPhone;
                drNewRec["ppssn"] = PPSSN;
                drNewRec["ppselfemp"] = (_drFormGen.PPSelfEmp == 1 ? "X" : "");
                drNewRec["ppname"] = PPName;
                // These counts and amounts are copied straight from _drFormDet for display. Only
                // ExWagesPd and CobraPd also enter the calculations above.
                drNewRec["noemfpe"] = _drFormDet.EmpFPExNo;
                drNewRec["noempe"] = _drFormDet.EmpPExNo;
                drNewRec["exwgspd"] = _drFormDet.ExWagesPd;
                drNewRec["cbrpmts"] = _drFormDet.CobraPd;
                drNewRec["noemcbr"] = _drFormDet.CobraNo;
                drNewRec["noqempd"] = _drFormDet.QQEmpPExNo;
                drNewRec["exwgpdm"] = _drFormDet.QQExWagesPd;

                _rptDet.Rows.Add(drNewRec);
                _rptDet.TableName = "1";
                _rptDet.AcceptChanges();
            }
            else if (formYear.Between(2011, 2012))
            {
                // Layout for form years 2011 and 2012. TaxableWages and SSTips are multiplied by
                // .104 instead of .124, so TaxableWages of 10,000.00 gives 1,040.00. Unreported
                // tips get a line of their own.
                double SSMedTips_Line6d = DataUtil.RoundDouble(_drFormDet.TaxableWages * .104, 2);
                double SSTips_Line6e = DataUtil.RoundDouble(_drFormDet.SSTips * .104, 2);
                double MedWages_Line7b = DataUtil.RoundDouble(_drFormDet.MedWages * .029, 2);
                double TaxableMed_Line8 = SSMedTips_Line6d + SSTips_Line6e + MedWages_Line7b;
                // UnrepTips is taken as an amount already computed: it is only rounded to cents,
                // not multiplied by any rate here.
                double UnrepTips_Line9 = DataUtil.RoundDouble(_drFormDet.UnrepTips, 2);
                double TotalSSMedTips_Line10 = _drFormDet.TaxWithheld + TaxableMed_Line8 + UnrepTips_Line9;
                double TaxTotalTax_Line11 = _drFormDet.AdjSick + _drFormDet.AdjFraction + _drFormDet.AdjTips + TotalSSMedTips_Line10;

                if (Math.Abs(TaxTotalTax_Line11 - TotLiab) > 1.0)
                {
                    if (DialogResult.No == DMIMessageBox.Show("The Net Taxes that will appear on the Form, " +
                        TaxTotalTax_Line11.ToString("#,#0.00;(#,#0.00)") + ", are the result of information entered via the IRS Form Info link.  This amount is not equal to the total liability entered on the ROFTL screen of " +
                        TotLiab.ToString("#,#0.00;(#,#0.00)") + ".  As a result, the form will be out of balance and should not be submitted.\n\nPrint form anyway?", "Out of Balance Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        return false;
                    }
                }

                _printSchedule = (TaxTotalTax_Line11 > 2500 && DepType == "S") ? true : false;

                DepoVsLiab_Line14 = -TotCred;
                double DepoVsLiabCobra_Line14 = DepoVsLiab_Line14 + _drFormDet.CobraPd;
                DepoVsLiab_Line15 = TaxTotalTax_Line11 >= DepoVsLiabCobra_Line14 ? TaxTotalTax_Line11 - DepoVsLiabCobra_Line14 : 0;
                DepoVsLiab_Line16 = TaxTotalTax_Line11 < DepoVsLiabCobra_Line14 ? DepoVsLiabCobra_Line14 - TaxTotalTax_Line11 : 0;
                DepoVsLiabApp_Line16 = DepoVsLiab_Line16 > 0.0 && _drFormDet.ApplyOverpay == 1 ? "X" : "";
                DepoVsLiabRef_Line16 = DepoVsLiab_Line16 > 0.0 && _drFormDet.ApplyOverpay != 1 ? "X" : "";

                tDeposits = 0;
                monthLine17a = monthLine17b = monthLine17c = monthLine17d = 0;
                if (DepType == "M")
                {
                    o = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)",
                        "LiabDT >= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-2).Month.ToString().PadLeft(2, '0') +
                        "01 AND LiabDT <= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-2).Month.ToString().PadLeft(2, '0') +
                        "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo + " AND PenNo = " + _penNo + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo);
                    if (o != DBNull.Value) monthLine17a = Convert.ToDouble(o);

                    o = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)",
                        "LiabDT >= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-1).Month.ToString().PadLeft(2, '0') +
                        "01 AND LiabDT <= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-1).Month.ToString().PadLeft(2, '0') +
                        "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo + " AND PenNo = " + _penNo + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo);
                    if (o != DBNull.Value) monthLine17b = Convert.ToDouble(o);

                    o = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)",
                        "LiabDT >= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Month.ToString().PadLeft(2, '0') +
                        "01 AND LiabDT <= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Month.ToString().PadLeft(2, '0') +
                        "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo + " AND PenNo = " + _penNo + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo);
                    if (o != DBNull.Value) monthLine17c = Convert.ToDouble(o);
                    
                    tDeposits = monthLine17a + monthLine17b + monthLine17c;
                }

                // Designee phone is formatted and written back into DesgPhoneMain as in the
                // earlier branches.
                DesgPhoneMain = (DesgPhoneMain.Length == 0 ? " (    )     -" : " (" + DesgPhoneAreaCode + ") " + DesgPhoneMain);

                _rptDet = Create941Main(formYear);
                DataRow drNewRec = _rptDet.NewRow();

                drNewRec["line1"] = _drFormGen.NumEmp;
                drNewRec["line2"] = _drFormDet.TotalWages;
                drNewRec["line3"] = _drFormDet.TaxWithheld;
                drNewRec["line6a"] = _drFormDet.TaxableWages;
                drNewRec["line6b"] = SSMedTips_Line6d;
                drNewRec["line6c"] = _drFormDet.SSTips;
                drNewRec["line6d"] = SSTips_Line6e;
                drNewRec["line6"] = TotalSSMedTips_Line10;
                drNewRec["line7a"] = _drFormDet.MedWages;
                drNewRec["line7b"] = MedWages_Line7b;
                drNewRec["line8"] = TaxableMed_Line8;
                drNewRec["line8a"] = (_drFormDet.NonTaxWages == 1 ? "X" : "");
                drNewRec["line9"] = UnrepTips_Line9;
                drNewRec["line9sick"] = _drFormDet.AdjSick;
                drNewRec["line9frac"] = _drFormDet.AdjFraction;
                drNewRec["line7tips"] = _drFormDet.AdjTips;
                drNewRec["line11"] = TaxTotalTax_Line11;
                // No line12 or line13 column is filled in this layout; the row goes from line11
                // straight to the deposit lines.
                drNewRec["line14"] = DepoVsLiab_Line14;
                drNewRec["line15"] = DepoVsLiab_Line15;
                drNewRec["line16"] = DepoVsLiab_Line16;
                drNewRec["line16app"] = DepoVsLiabApp_Line16;
                drNewRec["line16ref"] = DepoVsLiabRef_Line16;
                drNewRec["semiweekly"] = (DepType == "S" ? "X" : "");
                drNewRec["monthdep"] = (DepType == "M" ? "X" : "");
                drNewRec["line17a"] = monthLine17a;
                drNewRec["line17b"] = monthLine17b;
                drNewRec["line17c"] = monthLine17c;
                drNewRec["line17d"] = tDeposits;
                drNewRec["cmpnyname"] = _drFormGen.CompanyName;
                drNewRec["TradeName"] = _drFormGen.TradeName;
                drNewRec["Address1"] = _drFormGen.Addr1;
                drNewRec["City"] = _drFormGen.City;
                drNewRec["State"] = _drFormGen.State;
                drNewRec["ZIP"] = _drFormGen.Zip;
                drNewRec["StateCodeA"] = StateCD1;
                drNewRec["StateCodeB"] = StateCD2;
                drNewRec["LastFiling"] = (_drFormGen.LastFiling == 0 ? "" : "X");
                drNewRec["DtLastWage"] = (_drFormGen.FinalWageDT > 0 ? DataUtil.IntDateToDateTime(_drFormGen.FinalWageDT) : DateTime.MinValue);
                drNewRec["Seasonal"] = (_drFormGen.Seasonal == 0 ? "" : "X");
                drNewRec["ThirdPrtDy"] = (_drFormGen.Designee == 0 ? "" : "X");
                drNewRec["ThirdPrtDn"] = (_drFormGen.Designee == 0 ? "X" : "");
                drNewRec["DesgName"] = DesgName;
                drNewRec["DesPhn"] = DesgPhoneMain;
                drNewRec["DesPIN1"] = DesgPin1;
                drNewRec["DesPIN2"] = DesgPin2;
                drNewRec["DesPIN3"] = DesgPin3;
                drNewRec["DesPIN4"] = DesgPin4;
                drNewRec["DesPIN5"] = DesgPin5;
                drNewRec["SignorName"] = _drFormGen.SignName;
                drNewRec["SignorTit"] = _drFormGen.SignTitle;
                drNewRec["TodaysDate"] = DateTime.Now;
                drNewRec["EmpTaxID"] = _IC.FTDPenaltyGeneralCtrl.TIN;
                drNewRec["DtQtrEnd"] = _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd;
                drNewRec["SigPhn"] = SigPhone;
                drNewRec["PPFirm"] = PPFirm;
                drNewRec["ppaddr"] = PPAddr;
                drNewRec["ppcityst"] = PPCityState;
                drNewRec["ppzip"] = PPZip;
                drNewRec["ppein"] = PPEIN;
                drNewRec["ppphone"] = PPPhone;
                drNewRec["ppssn"] = PPSSN;
                drNewRec["ppselfemp"] = (_drFormGen.PPSelfEmp == 1 ? "X" : "");
                drNewRec["ppname"] = PPName;
                drNewRec["noemfpe"] = _drFormDet.EmpFPExNo;
                drNewRec["noempe"] = _drFormDet.EmpPExNo;
                drNewRec["exwgspd"] = _drFormDet.ExWagesPd;
                drNewRec["cbrpmts"] = _drFormDet.CobraPd;
                drNewRec["noemcbr"] = _drFormDet.CobraNo;
                drNewRec["noqempd"] = _drFormDet.QQEmpPExNo;
                drNewRec["exwgpdm"] = _drFormDet.QQExWagesPd;

                _rptDet.Rows.Add(drNewRec);
                _rptDet.TableName = "1";
                _rptDet.AcceptChanges();
            }
            else if (formYear >= 2013)
            {
                SSWages_Line6a = DataUtil.RoundDouble(_drFormDet.TaxableWages * .124, 2);
                SSTips_Line6b = DataUtil.RoundDouble(_drFormDet.SSTips * .124, 2);
                MedWages_Line7a = DataUtil.RoundDouble(_drFormDet.MedWages * .029, 2);
                // TxblWagTipAddMed times .009, rounded to cents: 250,000.00 gives 2,250.00. The
                // base goes to column line7c and the tax to line7d below.
                double AddMedWages_Line7c = DataUtil.RoundDouble(_drFormDet.TxblWagTipAddMed * .009, 2);
                TaxableSSMedWagesTips_Line8 = SSWages_Line6a + SSTips_Line6b + MedWages_Line7a + AddMedWages_Line7c;
                double UnrepTips_Line9 = DataUtil.RoundDouble(_drFormDet.UnrepTips, 2);
                taxWithheld_Line3 = _drFormDet.TaxWithheld + TaxableSSMedWagesTips_Line8 + UnrepTips_Line9;
                // As in 2011–2012 there is no EIC step. This sum is the figure checked against
                // TotLiab, tested for the schedule and matched against deposits, and it is written
                // to column line11.
                TaxTotalTax_Line10 = _drFormDet.AdjSick + _drFormDet.AdjFraction + _drFormDet.AdjTips + taxWithheld_Line3;

                if (Math.Abs(TaxTotalTax_Line10 - TotLiab) > 1.0)
                {
                    if (DialogResult.No == DMIMessageBox.Show("The Net Taxes that will appear on the Form, " +
                        TaxTotalTax_Line10.ToString("#,#0.00;(#,#0.00)") + ", are the result of the information entered via the IRS Form Info link.  This amount is not equal to the total liability entered on the ROFTL screen of " +
                        TotLiab.ToString("#,#0.00;(#,#0.00)") + ".  As a result, the form will be out of balance and should not be submitted.\n\nPrint form anyway?", "Out of Balance Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        return false;
                    }
                }

                _printSchedule = (TaxTotalTax_Line10 > 2500 && DepType == "S") ? true : false;

                DepoVsLiab_Line14 = -TotCred;
                double DepoVsLiabCobra_Line14 = DepoVsLiab_Line14 + _drFormDet.CobraPd;
                // Deposits include CobraPd, as in the two preceding layouts, while column line14
                // keeps the unadjusted figure.
                DepoVsLiab_Line15 = TaxTotalTax_Line10 >= DepoVsLiabCobra_Line14 ? TaxTotalTax_Line10 - DepoVsLiabCobra_Line14 : 0;
                DepoVsLiab_Line16 = TaxTotalTax_Line10 < DepoVsLiabCobra_Line14 ? DepoVsLiabCobra_Line14 - TaxTotalTax_Line10 : 0;
                DepoVsLiabApp_Line16 = DepoVsLiab_Line16 > 0.0 && _drFormDet.ApplyOverpay == 1 ? "X" : "";
                DepoVsLiabRef_Line16 = DepoVsLiab_Line16 > 0.0 && _drFormDet.ApplyOverpay != 1 ? "X" : "";

                tDeposits = 0;
                monthLine17a = monthLine17b = monthLine17c = monthLine17d = 0;
                if (DepType == "M")
                {
                    o = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)",
                        "LiabDT >= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-2).Month.ToString().PadLeft(2, '0') +
                        "01 AND LiabDT <= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-2).Month.ToString().PadLeft(2, '0') +
                        "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo + " AND PenNo = " + _penNo + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo);
                    if (o != DBNull.Value) monthLine17a = Convert.ToDouble(o);

                    o = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)",
                        "LiabDT >= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-1).Month.ToString().PadLeft(2, '0') +
                        "01 AND LiabDT <= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-1).Month.ToString().PadLeft(2, '0') +
                        "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo + " AND PenNo = " + _penNo + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo);
                    if (o != DBNull.Value) monthLine17b = Convert.ToDouble(o);

                    o = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)",
                        "LiabDT >= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Month.ToString().PadLeft(2, '0') +
                        "01 AND LiabDT <= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Month.ToString().PadLeft(2, '0') +
                        "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo + " AND PenNo = " + _penNo + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo);
                    if (o != DBNull.Value) monthLine17c = Convert.ToDouble(o);

                    tDeposits = monthLine17a + monthLine17b + monthLine17c;
                }

                // Designee phone is formatted into one string and overwrites DesgPhoneMain, as in
                // the other branches from 2005 on.
                DesgPhoneMain = (DesgPhoneMain.Length == 0 ? " (    )     -" : " (" + DesgPhoneAreaCode + ") " + DesgPhoneMain);

                _rptDet = Create941Main(formYear);
                DataRow drNewRec = _rptDet.NewRow();

                drNewRec["line1"] = _drFormGen.NumEmp;
                drNewRec["line2"] = _drFormDet.TotalWages;
                drNewRec["line3"] = _drFormDet.TaxWithheld;
                drNewRec["line6a"] = _drFormDet.TaxableWages;
                drNewRec["line6b"] = SSWages_Line6a;
                drNewRec["line6c"] = _drFormDet.SSTips;
                drNewRec["line6d"] = SSTips_Line6b;
                drNewRec["line6"] = taxWithheld_Line3;
                drNewRec["line7a"] = _drFormDet.MedWages;
                drNewRec["line7b"] = MedWages_Line7a;
                // Column line7c carries the raw wage base entered for the additional amount, and
                // line7d the rounded tax computed from it.
                drNewRec["line7c"] = _drFormDet.TxblWagTipAddMed;
                drNewRec["line7d"] = AddMedWages_Line7c;
                drNewRec["line8"] = TaxableSSMedWagesTips_Line8;
                drNewRec["line9"] = UnrepTips_Line9;
                drNewRec["line8a"] = (_drFormDet.NonTaxWages == 1 ? "X" : "");
                drNewRec["line9sick"] = _drFormDet.AdjSick;
                drNewRec["line9frac"] = _drFormDet.AdjFraction;
                drNewRec["line7tips"] = _drFormDet.AdjTips;
                drNewRec["line11"] = TaxTotalTax_Line10;
                drNewRec["line14"] = DepoVsLiab_Line14;
                drNewRec["line15"] = DepoVsLiab_Line15;
                drNewRec["line16"] = DepoVsLiab_Line16;
                drNewRec["line16app"] = DepoVsLiabApp_Line16;
                drNewRec["line16ref"] = DepoVsLiabRef_Line16;
                drNewRec["semiweekly"] = (DepType == "S" ? "X" : "");
                drNewRec["monthdep"] = (DepType == "M" ? "X" : "");
                drNewRec["line17a"] = monthLine17a;
                drNewRec["line17b"] = monthLine17b;
                drNewRec["line17c"] = monthLine17c;
                drNewRec["line17d"] = tDeposits;
                drNewRec["cmpnyname"] = _drFormGen.CompanyName;
                drNewRec["TradeName"] = _drFormGen.TradeName;
                drNewRec["Address1"] = _drFormGen.Addr1;
                drNewRec["City"] = _drFormGen.City;
                drNewRec["State"] = _drFormGen.State;
                drNewRec["ZIP"] = _drFormGen.Zip;
                drNewRec["StateCodeA"] = StateCD1;
                drNewRec["StateCodeB"] = StateCD2;
                drNewRec["LastFiling"] = (_drFormGen.LastFiling == 0 ? "" : "X");
                drNewRec["DtLastWage"] = (_drFormGen.FinalWageDT > 0 ? DataUtil.IntDateToDateTime(_drFormGen.FinalWageDT) : DateTime.MinValue);
                drNewRec["Seasonal"] = (_drFormGen.Seasonal == 0 ? "" : "X");
                drNewRec["ThirdPrtDy"] = (_drFormGen.Designee == 0 ? "" : "X");
                drNewRec["ThirdPrtDn"] = (_drFormGen.Designee == 0 ? "X" : "");
                drNewRec["DesgName"] = DesgName;
                drNewRec["DesPhn"] = DesgPhoneMain;
                drNewRec["DesPIN1"] = DesgPin1;
                drNewRec["DesPIN2"] = DesgPin2;
                drNewRec["DesPIN3"] = DesgPin3;
                drNewRec["DesPIN4"] = DesgPin4;
                drNewRec["DesPIN5"] = DesgPin5;
                drNewRec["SignorName"] = _drFormGen.SignName;
                drNewRec["SignorTit"] = _drFormGen.SignTitle;
                drNewRec["TodaysDate"] = DateTime.Now;
                drNewRec["EmpTaxID"] = _IC.FTDPenaltyGeneralCtrl.TIN;
                drNewRec["DtQtrEnd"] = _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd;
                drNewRec["SigPhn"] = SigPhone;
                drNewRec["PPFirm"] = PPFirm;
                drNewRec["ppaddr"] = PPAddr;
                drNewRec["ppcityst"] = PPCityState;
                drNewRec["ppzip"] = PPZip;
                drNewRec["ppein"] = PPEIN;
                drNewRec["ppphone"] = PPPhone;
                drNewRec["ppssn"] = PPSSN;
                drNewRec["ppselfemp"] = (_drFormGen.PPSelfEmp == 1 ? "X" : "");
                drNewRec["ppname"] = PPName;
                drNewRec["noemfpe"] = _drFormDet.EmpFPExNo;
                drNewRec["noempe"] = _drFormDet.EmpPExNo;
                drNewRec["exwgspd"] = _drFormDet.ExWagesPd;
                drNewRec["cbrpmts"] = _drFormDet.CobraPd;
                drNewRec["noemcbr"] = _drFormDet.CobraNo;
                drNewRec["noqempd"] = _drFormDet.QQEmpPExNo;
                drNewRec["exwgpdm"] = _drFormDet.QQExWagesPd;

                _rptDet.Rows.Add(drNewRec);
                _rptDet.TableName = "1";
                _rptDet.AcceptChanges();
            }

            // Runs after whichever year branch built the row. _printSchedule was set in that
            // branch, so the schedule follows from the same figure that was balance-checked.
            if (_printSchedule)
            {
                // Create941ROFTAndAddRec builds and fills the schedule table for formYear, which
                // is named "1" like the main table.
                _rptROFT = Create941ROFTAndAddRec(formYear);
                _rptROFT.TableName = "1";
            }

            // A voucher is produced only when VoucherAMT exceeds .001, so zero and negative
            // amounts skip it. This method only ever sets _printVoucher to true and never clears
            // it.
            if (_drFormDet.VoucherAMT > .001)
            {
                _printVoucher = true;
                _rptVoucher = Create941VoucherAndAddRec();
                _rptVoucher.TableName = "1";
            }

            // Reached whenever the out-of-balance prompt was not declined.
            return true;
        }
    }
}
