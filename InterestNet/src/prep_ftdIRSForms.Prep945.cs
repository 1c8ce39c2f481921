using System;
using System.Data;
using System.Windows.Forms;
using DMICustomMessageBox;
using TypedDataSets;

namespace InterestNet
{
    internal partial class prep_ftdIRSForms
    {
        #region 945 TAX PREPARATION

        /// <summary>
        /// Returns false only when the form is out of balance and the user answers No, and in that
        /// case no report table is built. Every other path returns true. formYear supplies the year
        /// part of every LiabDT filter and picks the schedule threshold.
        /// </summary>
        private bool Prep945(int formYear)
        {
            double chkTotTax = (_drFormDet.TaxWithheld + _drFormDet.BackupWith + _drFormDet.AdjOther);

            // Differences up to 1.0 are tolerated, so small rounding gaps do not trigger the
            // warning. For example, 10000.40 against 10001.00 passes, while 10000.00 against
            // 10001.50 asks the user.
            if (Math.Abs(chkTotTax - TotLiab) > 1.0)
            {
                DialogResult res = DMIMessageBox.Show
                    ("The Net Taxes that will appear on the Form, " + chkTotTax.ToString("#,#0.00;(#,#0.00)") + ", are the result of the information entered via the IRS Form Info link.  This amount is not equal to the total liability entered on the ROFTL screen of " +
                    TotLiab.ToString("#,#0.00;(#,#0.00)") + ".  As a result, the form will be out of balance and should not be submitted.\n\nPrint form anyway?",
                    "Out of Balance Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                // Answering Yes falls through, and the form is still prepared even though it is
                // out of balance.
                if (res == DialogResult.No)
                    return false;
            }

            // The schedule pages are only prepared when DepType is "S" and net taxes exceed the
            // threshold. The threshold is 1000 when formYear is 2000 and 2500 for any other year.
            // With DepType "M", no schedule is built whatever the amount.
            _printSchedule = (chkTotTax > (formYear == 2000 ? 1000 : 2500) &&
                                DepType == "S");

            // TotCred is negated, so a credit stored as a negative number becomes a positive
            // payment amount here.
            double totOverpmt = -TotCred;
            double chkOverPay = (chkTotTax >= totOverpmt ? 
                                    chkTotTax - totOverpmt : 0.0);       // chk.8
            double chkBalDue = (chkTotTax < totOverpmt ?
                                    totOverpmt - chkTotTax : 0.0);       // chk.7

            // When chkBalDue is positive, exactly one of the apply and refund boxes is marked.
            // ApplyOverpay equal to 1 marks apply, and any other value marks refund. When
            // chkBalDue is 0, neither box is marked.
            string overPayApply = (chkBalDue > 0 && _drFormDet.ApplyOverpay == 1 ? "X" : "");
            string overPayRefund = (chkBalDue > 0 && _drFormDet.ApplyOverpay != 1 ? "X" : "");

            double line8a = 0;
            double line8b = 0;
            double line8c = 0;
            double line8d = 0;
            double line8e = 0;
            double line8f = 0;
            double line8g = 0;
            double line8h = 0;
            double line8i = 0;
            double line8j = 0;
            double line8k = 0;
            double line8l = 0;
            double line8m = 0;

            // Holds each Compute result. Compute returns DBNull when no row matches the filter,
            // which is why every month is checked before conversion.
            object SumAmt;

            // Jan =.m1
            SumAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)",
                "LiabDT >= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-11).Month.ToString().PadLeft(2, '0') +
                "01 AND LiabDT <= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-11).Month.ToString().PadLeft(2, '0') +
                "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo + " AND PenNo = " + _penNo + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo);
            // Each monthly filter compares LiabDT as a yyyyMMdd number. The year is always
            // formYear, and only the month is taken from TaxPeriodEnd shifted back 11 to 0 months.
            // With TaxPeriodEnd in December, this first window becomes LiabDT >= formYear0101 and
            // <= formYear0131. Using 31 as the upper day covers every day of any month. ModNo,
            // _penNo and CalcNo limit the sum to the current calculation.
            if (SumAmt != DBNull.Value)
                line8a = Convert.ToDouble(SumAmt);

            // Feb =.m2
            SumAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)",
                "LiabDT >= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-10).Month.ToString().PadLeft(2, '0') +
                "01 AND LiabDT <= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-10).Month.ToString().PadLeft(2, '0') +
                "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo + " AND PenNo = " + _penNo + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo);
            // The same pattern as the first month, shifted back 10 months. A month with no
            // matching rows leaves line8b at 0.
            if (SumAmt != DBNull.Value)
                line8b = Convert.ToDouble(SumAmt);

            // Mar =.m3
            SumAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)",
                "LiabDT >= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-9).Month.ToString().PadLeft(2, '0') +
                "01 AND LiabDT <= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-9).Month.ToString().PadLeft(2, '0') +
                "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo + " AND PenNo = " + _penNo + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo);
            if (SumAmt != DBNull.Value)
                line8c = Convert.ToDouble(SumAmt);

            // Apr =.m4
            SumAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)",
                "LiabDT >= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-8).Month.ToString().PadLeft(2, '0') +
                "01 AND LiabDT <= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-8).Month.ToString().PadLeft(2, '0') +
                "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo + " AND PenNo = " + _penNo + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo);
            if (SumAmt != DBNull.Value)
                line8d = Convert.ToDouble(SumAmt);

            // May =.m5
            SumAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)",
                "LiabDT >= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-7).Month.ToString().PadLeft(2, '0') +
                "01 AND LiabDT <= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-7).Month.ToString().PadLeft(2, '0') +
                "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo + " AND PenNo = " + _penNo + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo);
            if (SumAmt != DBNull.Value)
                line8e = Convert.ToDouble(SumAmt);

            // Jun =.m6
            SumAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)",
                "LiabDT >= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-6).Month.ToString().PadLeft(2, '0') +
                "01 AND LiabDT <= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-6).Month.ToString().PadLeft(2, '0') +
                "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo + " AND PenNo = " + _penNo + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo);
            if (SumAmt != DBNull.Value)
                line8f = Convert.ToDouble(SumAmt);

            // Jul =.m7
            SumAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)",
                "LiabDT >= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-5).Month.ToString().PadLeft(2, '0') +
                "01 AND LiabDT <= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-5).Month.ToString().PadLeft(2, '0') +
                "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo + " AND PenNo = " + _penNo + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo);
            // The seventh window, shifted back 5 months. Its sum later becomes the first month
            // total on the second schedule page.
            if (SumAmt != DBNull.Value)
                line8g = Convert.ToDouble(SumAmt);

            // Aug =.m8
            SumAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)",
                "LiabDT >= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-4).Month.ToString().PadLeft(2, '0') +
                "01 AND LiabDT <= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-4).Month.ToString().PadLeft(2, '0') +
                "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo + " AND PenNo = " + _penNo + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo);
            if (SumAmt != DBNull.Value)
                line8h = Convert.ToDouble(SumAmt);

            // Sep =.m9
            SumAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)",
                "LiabDT >= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-3).Month.ToString().PadLeft(2, '0') +
                "01 AND LiabDT <= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-3).Month.ToString().PadLeft(2, '0') +
                "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo + " AND PenNo = " + _penNo + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo);
            if (SumAmt != DBNull.Value)
                line8i = Convert.ToDouble(SumAmt);

            // Oct =.m10
            SumAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)",
                "LiabDT >= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-2).Month.ToString().PadLeft(2, '0') +
                "01 AND LiabDT <= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-2).Month.ToString().PadLeft(2, '0') +
                "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo + " AND PenNo = " + _penNo + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo);
            if (SumAmt != DBNull.Value)
                line8j = Convert.ToDouble(SumAmt);

            // Nov =.m11
            SumAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)",
                "LiabDT >= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-1).Month.ToString().PadLeft(2, '0') +
                "01 AND LiabDT <= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.AddMonths(-1).Month.ToString().PadLeft(2, '0') +
                "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo + " AND PenNo = " + _penNo + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo);
            if (SumAmt != DBNull.Value)
                line8k = Convert.ToDouble(SumAmt);

            // Dec =.m12
            SumAmt = _IC.DMIPenFTD.PenFTDLiability.Compute("SUM(LiabAMT)",
                "LiabDT >= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Month.ToString().PadLeft(2, '0') +
                "01 AND LiabDT <= " + formYear.ToString() + _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Month.ToString().PadLeft(2, '0') +
                "31 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo + " AND PenNo = " + _penNo + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo);
            // The last window uses the TaxPeriodEnd month itself, with no shift.
            if (SumAmt != DBNull.Value)
                line8l = Convert.ToDouble(SumAmt);

            // Total
            line8m = line8a + line8b + line8c + line8d + line8e + line8f + line8g + line8h + line8i + line8j + line8k + line8l;

            // The main table gets a single row. Its rpt_link value of 1 is also set on both
            // schedule rows, which lets the report pages link to the same record.
            _rptDet = Create945Main();
            DataRow drDet = _rptDet.NewRow();
            drDet["rpt_link"] = 1;
            drDet["line1"] = _drFormDet.TaxWithheld;
            drDet["line2"] = _drFormDet.BackupWith;
            drDet["line3"] = _drFormDet.AdjOther;
            drDet["line4"] = chkTotTax;
            drDet["line5"] = totOverpmt;
            drDet["line6"] = chkOverPay;
            drDet["line7"] = chkBalDue;
            drDet["line7apply"] = overPayApply;
            drDet["line7ref"] = overPayRefund;
            // Only "S" and "M" mark a depositor box. Any other DepType leaves both boxes blank.
            drDet["semiweekly"] = (DepType == "S" ? "X" : "");
            drDet["monthdep"] = (DepType == "M" ? "X" : "");
            drDet["line8a"] = line8a;
            drDet["line8b"] = line8b;
            drDet["line8c"] = line8c;
            drDet["line8d"] = line8d;
            drDet["line8e"] = line8e;
            drDet["line8f"] = line8f;
            drDet["line8g"] = line8g;
            drDet["line8h"] = line8h;
            drDet["line8i"] = line8i;
            drDet["line8j"] = line8j;
            drDet["line8k"] = line8k;
            // The column name is spelled line8L with a capital L, and it must match the column
            // created by Create945Main.
            drDet["line8L"] = line8l;
            drDet["line8m"] = line8m;

            drDet["cmpnyname"] = _drFormGen.CompanyName;
            drDet["TradeName"] = _drFormGen.TradeName;
            drDet["Country"] = _drFormGen.Country;
            drDet["Address1"] = _drFormGen.Addr1;
            drDet["Address2"] = _drFormGen.Addr2;
            drDet["City"] = _drFormGen.City;
            drDet["State"] = _drFormGen.State;
            drDet["ZIP"] = _drFormGen.Zip;

            drDet["StateCodeA"] = StateCD1;
            drDet["StateCodeB"] = StateCD2;
            // Flag fields print as "X" for any non-zero value and blank for 0.
            drDet["DiffAddr"] = (_drFormGen.DiffAddr == 0 ? "" : "X");
            drDet["LastFiling"] = (_drFormGen.LastFiling == 0 ? "" : "X");
            // A FinalWageDT of zero or less stores DateTime.MinValue instead of converting the
            // integer date.
            drDet["DtLastWage"] = (_drFormGen.FinalWageDT > 0 ? DataUtil.IntDateToDateTime(_drFormGen.FinalWageDT) : DateTime.MinValue);
            // The designee yes and no boxes are complementary, so exactly one of the two is always
            // marked.
            drDet["ThirdPrtDy"] = (_drFormGen.Designee == 0 ? "" : "X");
            drDet["ThirdPrtDn"] = (_drFormGen.Designee == 0 ? "X" : "");

            drDet["DesgName"] = DesgName;
            drDet["DesPhnArea"] = DesgPhoneAreaCode;
            drDet["DesPhn"] = DesgPhoneMain;
            drDet["DesPIN1"] = DesgPin1;
            drDet["DesPIN2"] = DesgPin2;
            drDet["DesPIN3"] = DesgPin3;
            drDet["DesPIN4"] = DesgPin4;
            drDet["DesPIN5"] = DesgPin5;

            drDet["SignorName"] = _drFormGen.SignName;
            drDet["SignorTit"] = _drFormGen.SignTitle;
            // The signing date is the moment of preparation, not a stored value.
            drDet["TodaysDate"] = DateTime.Now;

            drDet["EmpTaxID"] = _IC.FTDPenaltyGeneralCtrl.TIN;
            // The calendar year comes from TaxPeriodEnd, while the liability filters use formYear.
            drDet["calendaryr"] = _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Year;

            // PREP INFO
            drDet["PPFirm"] = PPFirm;
            drDet["ppaddr"] = PPAddr;
            drDet["ppcityst"] = PPCityState;
            drDet["ppzip"] = PPZip;
            drDet["ppein"] = PPEIN;
            drDet["ppphone"] = PPPhone;
            drDet["ppssn"] = PPSSN;
            drDet["ppselfemp"] = (_drFormGen.PPSelfEmp == 1 ? "X" : "");
            drDet["ppname"] = PPName;

            _rptDet.Rows.Add(drDet);
            // The table name is set before AcceptChanges. AcceptChanges then leaves the added row
            // in the Unchanged state.
            _rptDet.TableName = "1";
            _rptDet.AcceptChanges();


            // SCHEDULE B
            if (_printSchedule)
            {
                _rptROFT = Create943ROFT1();
                DataRow drROFT = _rptROFT.NewRow();

                drROFT["rpt_link"] = 1;
                drROFT["cmpnyname"] = _drFormGen.CompanyName;
                drROFT["TaxId"] = _IC.FTDPenaltyGeneralCtrl.TIN;
                // These two assignments store the TIN split around its third character, skipping
                // index 2. Whenever the TIN contains digits, the loop below overwrites TaxId1 and
                // TaxId2 with single digits.
                if (_IC.FTDPenaltyGeneralCtrl.TIN.Length > 2)
                    drROFT["TaxId1"] = _IC.FTDPenaltyGeneralCtrl.TIN.Substring(0, 2);
                if (_IC.FTDPenaltyGeneralCtrl.TIN.Length > 3)
                    drROFT["TaxId2"] = _IC.FTDPenaltyGeneralCtrl.TIN.Substring(3);
                if (_IC.FTDPenaltyGeneralCtrl.TIN.Length > 0)
                {
                    int vals = 0;
                    // The loop places each digit into TaxId1 through TaxId9 and ignores
                    // separators. For TIN "12-3456789", TaxId1 becomes "1", TaxId3 becomes "3" and
                    // TaxId9 becomes "9". Digits after the ninth are not copied.
                    for (int ndx = 0; ndx < _IC.FTDPenaltyGeneralCtrl.TIN.Length; ndx++)
                        if (char.IsDigit(_IC.FTDPenaltyGeneralCtrl.TIN, ndx))
                        {
                            vals++;
                            drROFT["TaxId" + vals.ToString()] = _IC.FTDPenaltyGeneralCtrl.TIN.Substring(ndx, 1);
                            if (vals == 9)
                                break;
                        }
                }
                // The month totals reuse the TaxPeriodEnd-based sums. The daily cells below use
                // fixed first-half dates of formYear.
                drROFT["Month1Tot"] = line8a;
                drROFT["Month2Tot"] = line8b;
                drROFT["Month3Tot"] = line8c;
                drROFT["Month4Tot"] = line8d;
                drROFT["Month5Tot"] = line8e;
                drROFT["Month6Tot"] = line8f;
                drROFT["YearTot"] = line8m;

                // This selects every liability from the first day of January through June 30 of
                // formYear, under the same ModNo, PenNo and CalcNo filter as the monthly sums.
                DataRow[] dr = _IC.DMIPenFTD.PenFTDLiability.Select(
                    "LiabDT >= " + formYear.ToString() + "0101 AND LiabDT <= " +
                    formYear.ToString() + "0630 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo +
                    " AND PenNo = " + _penNo + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo);
                foreach (DataRow dm1 in dr)
                {
                    // Characters 4–5 of LiabDT are the month and 6–7 are the day. Parsing them
                    // drops leading zeros, so a LiabDT ending in 0315 fills column mn3day15. When
                    // several rows share a date, the last one assigned wins, because cells are
                    // overwritten rather than added together.
                    int ndx = Convert.ToInt32(dm1["LiabDT"].ToString().Substring(4, 2));
                    int val = Convert.ToInt32(dm1["LiabDT"].ToString().Substring(6, 2));
                    string colum = "mn" + ndx.ToString() + "day" + val.ToString();
                    drROFT[colum] = Convert.ToDouble(dm1["LiabAMT"]);
                }

                _rptROFT.Rows.Add(drROFT);
                _rptROFT.TableName = "1";
                _rptROFT.AcceptChanges();


                // The second schedule page carries months 7 to 12. It is named "2" so it can be
                // told apart from the first page, which is named "1".
                _rptROFT2 = Create943ROFT2();
                DataRow drROFT2 = _rptROFT2.NewRow();

                drROFT2["rpt_link"] = 1;
                drROFT2["Month7Tot"] = line8g;
                drROFT2["Month8Tot"] = line8h;
                drROFT2["Month9Tot"] = line8i;
                drROFT2["Month10Tot"] = line8j;
                drROFT2["Month11Tot"] = line8k;
                drROFT2["Month12Tot"] = line8l;
                drROFT2["cal_year"] = _IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Year;

                // This covers July 1 through December 31 of formYear, with the same ModNo, PenNo
                // and CalcNo filter.
                DataRow[] dr2 = _IC.DMIPenFTD.PenFTDLiability.Select(
                    "LiabDT >= " + formYear.ToString() + "0701 AND LiabDT <= " +
                    formYear.ToString() + "1231 AND ModNo = " + _IC.FTDPenaltyGeneralCtrl.ModNo +
                    " AND PenNo = " + _penNo + " AND CalcNo = " + _IC.FTDPenaltyGeneralCtrl.CalcNo);
                foreach (DataRow dm2 in dr2)
                {
                    // The date is decoded the same way as on the first page. For example, a LiabDT
                    // ending in 1105 fills column mn11day5.
                    int ndx = Convert.ToInt32(dm2["LiabDT"].ToString().Substring(4, 2));
                    int val = Convert.ToInt32(dm2["LiabDT"].ToString().Substring(6, 2));
                    string colum = "mn" + ndx.ToString() + "day" + val.ToString();
                    drROFT2[colum] = Convert.ToDouble(dm2["LiabAMT"]);
                }

                _rptROFT2.Rows.Add(drROFT2);
                _rptROFT2.TableName = "2";
                _rptROFT2.AcceptChanges();
            }


            // PAYMENT VOUCHER
            if (_drFormDet.VoucherAMT > .001)
            {
                // The flag is only set to true here, and the caller reads it to decide whether to
                // print the voucher.
                _printVoucher = true;

                // Create945VoucherAndAddRec supplies the voucher table. Only its name and accepted
                // state are set here.
                _rptVoucher = Create945VoucherAndAddRec();
                _rptVoucher.TableName = "1";
                _rptVoucher.AcceptChanges();
            }

            // Reaching this point means the main table exists. The schedule and voucher tables
            // exist only if their conditions above were met.
            return true;
        }
        #endregion
    }
}
