/*
 * Builds the data table behind a penalty report for one module and calculation, or returns null
 * after telling the user why it cannot. The caller sets ModNo, PenNo and CalcNo, calls
 * PrepartData, and then reads dtDet and Ctitle1. The build reads the computed penalty tables held
 * by the IntNetCtrls object, using rows grouped by month_code, and builds two title strings. It
 * then fills an ftfReport table in sections: suspensions (-1), assessments or an override plus
 * payments (0), monthly penalty rows (1) and result rows (2). Dates equal to DateTime.MinValue
 * become nulls. The rows are copied in section order into a new table tagged with an RptLink
 * column.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;

namespace InterestNet
{
    public class PrepFTFa1 : IDisposable
    {
        private bool disposed = false;
        /// <summary>
        /// Table from the last successful build; PrepartData sets it to null when a data check
        /// fails.
        /// </summary>
        private DataTable _rptDet;
        /// <summary>
        /// Each of the three selection keys must be set before PrepartData runs. _penNo picks the
        /// pen_res rows, the title description and the suspension rows. Lookups in the calculation,
        /// assessment and payment tables use _modNo and _calcNo with the fixed code 100001 instead.
        /// </summary>
        private int _modNo;
        private int _penNo;
        private int _calcNo;
        private TypedDataSets.dsModule.PenaltySummaryDataTable _pensum;
        /// <summary>
        /// Supplies every input table and the owner window for the message boxes.
        /// </summary>
        private IntNetCtrls _IC;
        /// <summary>
        /// Filled in during the build, so it stays null until a build gets past both data checks.
        /// </summary>
        private string _ctitle1;
        /// <summary>
        /// Shared singleton whose static tables give descriptions for penalty codes, tax types and
        /// suspension range types.
        /// </summary>
        private InterestNetSingleton.IntNetAppObj _ind;

        public PrepFTFa1(IntNetCtrls IC)
        {
            _IC = IC;
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
        }

        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose and the finalizer both come here. The flag makes repeat calls do nothing, and
        /// there is nothing else to release.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                this.disposed = true;
            }
        }

        ~PrepFTFa1()
        {
            Dispose(false);
        }

        #region Properties
        public int PenNo
        {
            get { return _penNo; }
            set { _penNo = value; }
        }

        public int ModNo
        {
            get { return _modNo; }
            set { _modNo = value; }
        }

        public int CalcNo
        {
            get { return _calcNo; }
            set { _calcNo = value; }
        }

        public TypedDataSets.dsModule.PenaltySummaryDataTable PenSum
        {
            get { return _pensum; }
            set { _pensum = value; }
        }

        /// <summary>
        /// Read-only. It holds the penalty description plus the client name when one exists, and
        /// matches ctitle1 on every report row.
        /// </summary>
        public string Ctitle1
        {
            get { return _ctitle1; }

        }

        /// <summary>
        /// Same table that PrepartData stores; null after a failed build.
        /// </summary>
        public DataTable dtDet
        {
            get { return _rptDet; }
        }
        #endregion

        /// <summary>
        /// Returns true only when LoadReportTable produced a table. When it returns false, the user
        /// has already seen a message box.
        /// </summary>
        public bool PrepartData()
        {

            _rptDet = LoadReportTable();
            if (_rptDet == null)
            {
                return false;
            }

            return true;

        }
        /// <summary>
        /// Needs pen_res to contain at least one row matching pencode and pnum, and ftf_a1 to hold
        /// rows. The other lookups below index into result arrays or dereference found rows without
        /// checks. So the month_code 0, 1 and 2 rows and the module and calculation rows must all
        /// exist, or the build throws.
        /// </summary>
        private DataTable LoadReportTable()
        {
            // Example: with _penNo 5 and _calcNo 2, the filter is "pencode=5 and pnum=2". No match
            // means the report data is treated as missing.
            if (_IC.CompPenOut == null || _IC.CompPenOut.pen_res.Count() == 0 || _IC.CompPenOut.pen_res.Select("pencode=" + _penNo.ToString() + " and pnum=" + _calcNo.ToString()).Length == 0)
            {
                DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "The data tables necessary to run this report do not exist.", "Missing Data Tables", MessageBoxButtons.OK, MessageBoxIcon.Information);

                return null;
            }
            else if (_IC.CompPenOut.ftf_a1.Count() == 0)
            {

                DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "There is no computed penalty to view.", "No Penalty Computed", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return null;
            }
            // Module row that supplies the ID number, tax type, description and tax period for the
            // second title.
            TypedDataSets.dsModule.ModuleRow dr = _IC.DMIModule.Module.FindByModNo(_modNo);

            //build report title
            StringBuilder sbctitle1 = new StringBuilder();
            sbctitle1.Append(_ind.StaticINData.DecPenalty.FindByPenCD(_penNo).sDesc);
            // Only the first FileInfo row is read. The client name is appended only when it is
            // non-empty.
            if (_IC.DMIGeneral.FileInfo[0].ClientName.Length > 0)
            {
                sbctitle1.Append(" - " + _IC.DMIGeneral.FileInfo[0].ClientName);
            }
            _ctitle1 = sbctitle1.ToString();

            // Second title: masked ID, masked taxpayer name when the TIN table has the ID, tax
            // type description, optional module description, then the tax period.
            StringBuilder sctitle2 = new StringBuilder();

            sctitle2.Append(DataUtil.MaskTin(dr.IDNo) + " ");
            if (_IC.DMIModule.TIN.FindByIDNo(dr.IDNo) != null)
            {
                sctitle2.Append(DataUtil.MaskTPName(_IC.DMIModule.TIN.FindByIDNo(dr.IDNo).TPName) + " ");
            }

            sctitle2.Append(_ind.StaticINData.TaxType.FindByTaxType(dr.TaxType).sDesc + " ");
            if (dr.ModDesc.Length > 0)
            {
                sctitle2.Append(" - " + dr.ModDesc);
            }

            // PadLeft keeps the month two digits wide, so a month value of 3 prints as 03.
            sctitle2.Append(" Tax Period: " + dr.TaxYear + "/" + dr.TaxMonth.ToString().PadLeft(2, '0'));


            // Each of these three flags becomes "Yes" only when the stored value is exactly 1; any
            // other value prints "No".
            string Cincomeret = _IC.DMIPenFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, 100001, _calcNo).IncTaxReturn == 1 ? "Yes" : "No";
            string cfraud = _IC.DMIPenFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, 100001, _calcNo).FraudInd == 1 ? "Yes" : "No";
            string csuspend = _IC.DMIPenFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, 100001, _calcNo).PenSusp == 1 ? "Yes" : "No";

            TypedDataSets.PenaltyCompOut.ftf_a1Row dr0;
            // The first month_code 0 row supplies the rate, scaled to a percentage; a rate of
            // 0.045 becomes 4.5.
            dr0 = (TypedDataSets.PenaltyCompOut.ftf_a1Row)_IC.CompPenOut.ftf_a1.Select("month_code=0")[0];
            double nRate = (dr0.rate * 100);

            // The first month_code 2 row supplies the start and end dates, both due dates, the
            // penalty total and the balance used for the minimum.
            TypedDataSets.PenaltyCompOut.ftf_a1Row drUnd2 = (TypedDataSets.PenaltyCompOut.ftf_a1Row)_IC.CompPenOut.ftf_a1.Select("month_code=2")[0];
            DateTime dcompute = DataUtil.IntDateToDateTime(drUnd2.startdate);
            DateTime dcalcend = DataUtil.IntDateToDateTime(drUnd2.enddate);
            DateTime dretduewo = DataUtil.IntDateToDateTime(drUnd2.ustartdate);
            DateTime dretduewth = DataUtil.IntDateToDateTime(drUnd2.uenddate);
            double mnthpen2 = drUnd2.penalty;
            double nmin;
            // The minimum threshold depends only on which of two cutoff dates the first due date
            // (ustartdate) falls before. Earlier due dates get the smaller amounts.
            if (dretduewo < new DateTime(2009, 1, 1))
            {
                nmin = 100;
            }
            else if (dretduewo < new DateTime(2016, 1, 1))
            {
                nmin = 135;
            }
            else
            {
                nmin = 205;
            }


            // The minimum cannot exceed the balance. With a threshold of 135 and a balance of 80,
            // nminpen is 80.
            double nminpen = Math.Min(nmin, drUnd2.balance);

            // Takes the later of the two due dates and adds five months. Each month's end date is
            // capped at this limit in the monthly rows.
            DateTime dmonthlimit = dretduewo > dretduewth ? dretduewo.AddMonths(5) : dretduewth.AddMonths(5);

            double undpenAmt = (double)_IC.CompPenOut.ftf_a1.Compute("Max(init_pen)", "month_code=1");
            // Opening balance comes from the first month_code 1 row only.
            TypedDataSets.PenaltyCompOut.ftf_a1Row drUndpenAmt = (TypedDataSets.PenaltyCompOut.ftf_a1Row)_IC.CompPenOut.ftf_a1.Select("month_code=1")[0];
            double initbal = drUndpenAmt.balance;

            // Every row summed here has month_code 1, so the sum equals the number of monthly
            // rows.
            object otmp_int = _IC.CompPenOut.ftf_a1.Compute("Sum(month_code)", "month_code=1");
            double initpen;
            object otmp_dbl;

            otmp_dbl = _IC.CompPenOut.ftf_a1.Compute("Sum(init_pen)", "month_code=1");
            initpen = Convert.ToDouble(otmp_dbl);

            double ftfpPen;
            otmp_dbl = _IC.CompPenOut.ftf_a1.Compute("Sum(a2_pen)", "month_code=1");
            ftfpPen = Convert.ToDouble(otmp_dbl);

            // Caps the month count at five: seven monthly rows give nmonths 5.
            otmp_int = Math.Min(Convert.ToInt32(otmp_int), 5);

            TypedDataSets.FTFPData.ftfReportDataTable dtOutput = new TypedDataSets.FTFPData.ftfReportDataTable();

            // Section 1 gets one report row per month_code 1 row. Each row repeats the same header
            // totals and carries its own monthly penalty and date range.
            foreach (DataRow dr1 in _IC.CompPenOut.ftf_a1.Select("month_code=1"))
            {
                TypedDataSets.PenaltyCompOut.ftf_a1Row dr2 = (TypedDataSets.PenaltyCompOut.ftf_a1Row)dr1;

                TypedDataSets.FTFPData.ftfReportRow drout1 = dtOutput.NewftfReportRow();
                drout1.ctitle1 = sbctitle1.ToString();
                drout1.ctitle2 = sctitle2.ToString();
                drout1.dretduewo = dretduewo;
                drout1.dretdeuwth = dretduewth;
                drout1.dretrec = dcompute;
                drout1.nmonths = Convert.ToInt32(otmp_int);
                drout1.nrate = nRate;
                drout1.cincomeret = Cincomeret;
                drout1.cfraud = cfraud;
                drout1.dcompute = dcalcend;
                drout1.initbal = initbal;
                drout1.mnthpen = dr2.init_pen;
                drout1.initpen = initpen;
                drout1.ftppen = ftfpPen;
                // Difference of the two monthly sums: an init_pen total of 500 and an a2_pen total
                // of 120 give 380.
                drout1.preminpen = initpen - ftfpPen;
                drout1.nmin = nminpen;
                drout1.totpen = mnthpen2;

                drout1.section = 1;
                drout1.period = dr2.MONTH;
                drout1.csuspend = csuspend;
                // Example: with a cap of the limit date, a month whose uenddate falls after it
                // shows the limit date as its end instead.
                DateTime uendDT = DataUtil.IntDateToDateTime(dr2.uenddate) > dmonthlimit ? dmonthlimit : DataUtil.IntDateToDateTime(dr2.uenddate) ;
                // Produces text such as "Month 2  (start - end)", with two spaces before the
                // parenthesis and both dates in short date format.
                drout1.daterange = "Month " + dr2.MONTH.ToString() + "  (" + DataUtil.IntDateToDateTime(dr2.ustartdate).ToShortDateString() + " - " + uendDT.ToShortDateString() + ")";
                drout1.nminthreshamt = nmin;
                dtOutput.AddftfReportRow(drout1);
            }

            // Section 2 copies every pen_res row with pencode 100001, including its transaction
            // description and its penalty, suspension and adjustment dates.
            foreach (DataRow drRes in _IC.CompPenOut.pen_res.Select("pencode = 100001"))
            {
                TypedDataSets.PenaltyCompOut.pen_resRow dr1 = (TypedDataSets.PenaltyCompOut.pen_resRow)drRes;

                TypedDataSets.FTFPData.ftfReportRow drout = dtOutput.NewftfReportRow();
                drout.ctitle1 = sbctitle1.ToString();
                drout.ctitle2 = sctitle2.ToString();
                drout.dretduewo = dretduewo;
                drout.dretdeuwth = dretduewth;
                drout.dretrec = dcompute;

                drout.cincomeret = Cincomeret;
                drout.cfraud = cfraud;
                drout.dcompute = dcalcend;
                drout.section = 2;
                drout.icode = dr1.icode;
                drout.cdesc = DataUtil.TranCodeFiter(dr1.icode).sDesc;
                drout.trandate = DataUtil.IntDateToDateTime(dr1.pen_date);

                drout.amount = dr1.pen_amt;
                drout.suspdate = DataUtil.IntDateToDateTime(dr1.susp_date);
                drout.adjdate = DataUtil.IntDateToDateTime(dr1.adj_date);
                drout.nminthreshamt = nmin;
                drout.csuspend = csuspend;
                dtOutput.AddftfReportRow(drout);
            }

            // When the override flag is 1, a single section 0 row with the override date and
            // amount replaces all the assessment rows.
            if (_IC.DMIPenFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, 100001, _calcNo).OverAssess == 1) {
                TypedDataSets.FTFPData.ftfReportRow drout2 = dtOutput.NewftfReportRow();
                drout2.ctitle1 = sbctitle1.ToString();
                drout2.ctitle2 = sctitle2.ToString();
                drout2.dretduewo = dretduewo;
                drout2.dretdeuwth = dretduewth;
                drout2.dretrec = dcompute;

                drout2.cincomeret = Cincomeret;
                drout2.cfraud = cfraud;
                drout2.dcompute = dcalcend;
                drout2.section = 0;
                drout2.icode = 0;
                drout2.cdesc = "Manual Assessment Override";
                drout2.trandate = DataUtil.IntDateToDateTime(_IC.DMIPenFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, 100001, _calcNo).OverAssessDT);

                drout2.amount = _IC.DMIPenFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, 100001, _calcNo).OverAssessAMT;
                drout2.nminthreshamt = nmin;
                drout2.csuspend = csuspend;
                dtOutput.AddftfReportRow(drout2);
            }
            else {
                // Otherwise each assessment row is matched to its transcript row by TxnNo. The
                // transcript supplies the code, date, amount and suspension and adjustment dates.
                foreach (DataRow drAssess in _IC.DMIPenFTFP.PenFTFPAssess.Select("ModNo=" + _modNo.ToString() + " and PenNo=100001 and CalcNo=" + _calcNo.ToString()))
                {
                    TypedDataSets.dsPenFTFP.PenFTFPAssessRow dr1 = (TypedDataSets.dsPenFTFP.PenFTFPAssessRow)drAssess;
                    TypedDataSets.dsModule.TranscriptRow drt = _IC.DMIModule.Transcript.FindByModNoTxnNo(_modNo, dr1.TxnNo);

                    TypedDataSets.FTFPData.ftfReportRow drout = dtOutput.NewftfReportRow();
                    drout.ctitle1 = sbctitle1.ToString();
                    drout.ctitle2 = sctitle2.ToString();
                    drout.dretduewo = dretduewo;
                    drout.dretdeuwth = dretduewth;
                    drout.dretrec = dcompute;

                    drout.cincomeret = Cincomeret;
                    drout.cfraud = cfraud;
                    drout.dcompute = dcalcend;
                    drout.section = 0;
                    drout.icode = drt.TranCD;
                    drout.cdesc = DataUtil.TranCodeFiter(drt.TranCD).sDesc;
                    drout.trandate = DataUtil.IntDateToDateTime(drt.TxnDT);

                    drout.amount = drt.TxnAMT;
                    drout.suspdate = DataUtil.IntDateToDateTime(drt.SuspDT);
                    drout.adjdate = DataUtil.IntDateToDateTime(drt.AdjDT);
                    drout.nminthreshamt = nmin;
                    drout.csuspend = csuspend;
                    dtOutput.AddftfReportRow(drout);
                }
            }

            // Payment rows are added in either case, in section 0 beside the assessments or the
            // override row.
            foreach (DataRow drPay in _IC.DMIPenFTFP.PenFTFPPay.Select("ModNo=" + _modNo.ToString() + " and PenNo=100001 and CalcNo=" + _calcNo.ToString()))
            {
                TypedDataSets.dsPenFTFP.PenFTFPPayRow dr1 = (TypedDataSets.dsPenFTFP.PenFTFPPayRow)drPay;
                TypedDataSets.dsModule.TranscriptRow drt = _IC.DMIModule.Transcript.FindByModNoTxnNo(_modNo, dr1.TxnNo);

                TypedDataSets.FTFPData.ftfReportRow drout = dtOutput.NewftfReportRow();
                drout.ctitle1 = sbctitle1.ToString();
                drout.ctitle2 = sctitle2.ToString();
                drout.dretduewo = dretduewo;
                drout.dretdeuwth = dretduewth;
                drout.dretrec = dcompute;

                drout.cincomeret = Cincomeret;
                drout.cfraud = cfraud;
                drout.dcompute = dcalcend;
                drout.section = 0;
                drout.icode = drt.TranCD;
                drout.cdesc = DataUtil.TranCodeFiter(drt.TranCD).sDesc;
                drout.trandate = DataUtil.IntDateToDateTime(drt.TxnDT);

                drout.amount = drt.TxnAMT;
                drout.suspdate = DataUtil.IntDateToDateTime(drt.SuspDT);
                drout.adjdate = DataUtil.IntDateToDateTime(drt.AdjDT);
                drout.nminthreshamt = nmin;
                drout.csuspend = csuspend;
                dtOutput.AddftfReportRow(drout);
            }

            // Suspension rows are added only when the calculation's suspension flag is 1. They are
            // copied into a separate table first, so the deletions below leave the module's own
            // table untouched.
            if (_IC.DMIPenFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, 100001, _calcNo).PenSusp == 1) {
                TypedDataSets.dsPenFTFP.PenFTFPSuspensionsDataTable dtSusp = new TypedDataSets.dsPenFTFP.PenFTFPSuspensionsDataTable();
                DataRow[] drs = _IC.DMIPenFTFP.PenFTFPSuspensions.Select("ModNo=" + _modNo.ToString() + " and PenNo=" + _penNo + " and CalcNo=" + _calcNo);
                for (int x = 0; x < drs.Length; x++) {
                    TypedDataSets.dsPenFTFP.PenFTFPSuspensionsRow drSusp = (TypedDataSets.dsPenFTFP.PenFTFPSuspensionsRow)drs[x];
                    dtSusp.ImportRow(drSusp);
                }

                foreach (TypedDataSets.dsPenFTFP.PenFTFPSuspensionsRow drSusp in dtSusp)
                {
                    // Drops ranges with a zero begin or end date, and ranges whose begin date
                    // comes after their end date.
                    if (drSusp.BegDT == 0 || drSusp.EndDT == 0)
                    {
                        drSusp.Delete();
                    }
                    else if (drSusp.BegDT > drSusp.EndDT)
                    {
                        drSusp.Delete();
                    }
                }
                // add rows to report for suspensions

                foreach (DataRow drSusp in dtSusp.Select("", "BegDT"))
                {
                    TypedDataSets.dsPenFTFP.PenFTFPSuspensionsRow dr1 = (TypedDataSets.dsPenFTFP.PenFTFPSuspensionsRow)drSusp;

                    TypedDataSets.FTFPData.ftfReportRow drout = dtOutput.NewftfReportRow();
                    drout.ctitle1 = sbctitle1.ToString();
                    drout.ctitle2 = sctitle2.ToString();
                    drout.dretduewo = dretduewo;
                    // Suspension rows keep only the first due date. The second one is set to null,
                    // and the suspension range goes into suspdate and adjdate.
                    drout.SetdretdeuwthNull();

                    drout.suspdate = DataUtil.IntDateToDateTime(dr1.BegDT);
                    drout.adjdate = DataUtil.IntDateToDateTime(dr1.EndDT);
                    drout.cdesc = _ind.StaticINData.MiscPenDateRngTypes.FindByDateRngNo(dr1.SusType).DateRngDesc;
                    // Section -1 places suspension rows ahead of all the others once the table is
                    // sorted by section.
                    drout.section = -1;
                    drout.dcompute = dcalcend;
                    drout.csuspend = csuspend;
                    dtOutput.AddftfReportRow(drout);
                }

            }

            // Any date column holding DateTime.MinValue is stored as null instead, whether the
            // value came from a conversion or from a column left unset.
            foreach (TypedDataSets.FTFPData.ftfReportRow drRpt in dtOutput)
            {
                if (!drRpt.IsdretduewoNull() && drRpt.dretduewo == DateTime.MinValue)
                {
                    drRpt.SetdretduewoNull();
                }
                if (!drRpt.IsdretdeuwthNull() && drRpt.dretdeuwth == DateTime.MinValue)
                {
                    drRpt.SetdretdeuwthNull();
                }
                if (!drRpt.IsdretrecNull() && drRpt.dretrec == DateTime.MinValue)
                {
                    drRpt.SetdretrecNull();
                }
                if (!drRpt.IsdcomputeNull() && drRpt.dcompute == DateTime.MinValue)
                {
                    drRpt.SetdcomputeNull();
                }
                if (!drRpt.IstrandateNull() && drRpt.trandate == DateTime.MinValue)
                {
                    drRpt.SettrandateNull();
                }
                if (!drRpt.IssuspdateNull() && drRpt.suspdate == DateTime.MinValue)
                {
                    drRpt.SetsuspdateNull();
                }
                if (!drRpt.IsadjdateNull() && drRpt.adjdate == DateTime.MinValue)
                {
                    drRpt.SetadjdateNull();
                }
            }

            // Commits the null changes so the rows copied below are plain unchanged rows.
            dtOutput.AcceptChanges();


            TypedDataSets.FTFPData.ftfReportDataTable outputdt = new TypedDataSets.FTFPData.ftfReportDataTable();


            // Rebuilds the table in ascending section order: suspensions, then assessments and
            // payments, then months, then results.
            foreach (DataRow dcrow in dtOutput.Select("", "section"))
            {
                TypedDataSets.FTFPData.ftfReportRow row = (TypedDataSets.FTFPData.ftfReportRow)dcrow;

                outputdt.ImportRow(row);
            }

            // RptLink is added only to the returned copy and set to 1 on every row. The table name
            // is also set to "1".
            outputdt.Columns.Add("RptLink", typeof(int));

            foreach (TypedDataSets.FTFPData.ftfReportRow dr2 in outputdt)
            {
                dr2["RptLink"] = 1;
            }
            outputdt.TableName = 1.ToString();
            return outputdt;

        }

    }
}
