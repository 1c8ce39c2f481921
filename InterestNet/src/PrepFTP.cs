/*
 * Builds the flat DataTable behind a penalty report for one module, one penalty code and one
 * calculation number. A caller sets ModNo, PenNo, CalcNo and PenSum, calls PrepartData, and then
 * reads dtDet and Ctitle1. LoadReportTable copies the computed monthly rows into one ftp_a2-shaped
 * table and builds two title strings. It writes report rows for installment, bankruptcy,
 * suspension and notice records, then a condensed penalty schedule and the computed transactions,
 * each tagged with a section number. A final pass replaces zero rates and DateTime.MinValue dates,
 * and the table is returned as a copy named "1".
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;

namespace InterestNet
{
    public class PrepFTP : IDisposable
    {
        #region Dispose Stuff
        /// <summary>
        /// Disposal only sets this flag; no field is released or cleared.
        /// </summary>
        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose the finalizer is skipped, so Dispose(false) runs only for
            // instances that were never disposed.
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }

        ~PrepFTP()
        {
            Dispose(false);
        }
        #endregion
        #region Private Variables

        /// <summary>
        /// Holds the result of the last PrepartData call: the report table on success, or null when
        /// LoadReportTable showed a message and gave up.
        /// </summary>
        private DataTable _rptDet;
        /// <summary>
        /// These select the module, the penalty code and the calculation. They must be set before
        /// PrepartData, because LoadReportTable uses them in Select filter strings and Find calls.
        /// </summary>
        private int _modNo, _penNo, _calcNo;
        /// <summary>
        /// Must contain a row for (_modNo, _penNo); LoadReportTable reads RetDueDT and RunToDT from
        /// it directly.
        /// </summary>
        private TypedDataSets.dsModule.PenaltySummaryDataTable _pensum;

        private IntNetCtrls _IC;
        /// <summary>
        /// Assigned only on the success path of LoadReportTable, so after a failed call it keeps
        /// its previous value, or null.
        /// </summary>
        private string _ctitle1;

        private InterestNetSingleton.IntNetAppObj _ind;
        #endregion
        #region Public Members

        /// <summary>
        /// Stores the shared controls object and the application singleton; no data is read until
        /// PrepartData.
        /// </summary>
        public PrepFTP(IntNetCtrls IC)
        {
            _IC = IC;
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
        }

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

        public string Ctitle1
        {
            get { return _ctitle1; }
        }

        public DataTable dtDet
        {
            get { return _rptDet; }
        }

        /// <summary>
        /// Rebuilds dtDet on every call and reports whether LoadReportTable produced a table. In
        /// the false case the user has already been shown a message box.
        /// </summary>
        public bool PrepartData()
        {
            _rptDet = LoadReportTable();

            if (_rptDet == null)
                return false;
            else
                return true;
        }
        #endregion

        #region FTFP
        /// <summary>
        /// Returns null after a message box when required output is missing; otherwise returns a
        /// new table. Every report row repeats the title, due-date, compute-date and Yes/No flag
        /// columns. The section column tells row kinds apart: 1 installment, 2 bankruptcy, 3
        /// notice, 4 penalty schedule, 5 computed transaction, 6 suspension.
        /// </summary>
        private DataTable LoadReportTable()
        {
            // The first test catches a missing CompPenOut or pen_res. The second requires computed
            // rows for the chosen code: any ftp_a2 row for 100002, or ftp_a3 rows whose pnum
            // equals CalcNo for 100003. Any other code passes straight to the build.
            if ((_IC.CompPenOut == null) || 
                (_IC.CompPenOut.pen_res == null))
                DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "The data tables necessary to run this " +
            "report do not exist.", "Missing Data Tables", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            else if ((_penNo == 100002 && _IC.CompPenOut.ftp_a2.Count() == 0) ||
                (_penNo == 100003 && _IC.CompPenOut.ftp_a3.Select("pnum=" + _calcNo.ToString()).Length == 0))
                DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "There is no computed penalty to view.",
            "No Penalty Computed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            else
            {
                // A fresh local table, so the merge or copy below leaves the CompPenOut tables
                // untouched. Code 100002 merges all of ftp_a2; every other code copies the ftp_a3
                // rows for _calcNo field by field. The schedule code therefore reads one shape
                // either way.
                TypedDataSets.PenaltyCompOut.ftp_a2DataTable ftp_a2 = new TypedDataSets.PenaltyCompOut.ftp_a2DataTable();
                
                if (_penNo == 100002)
                    ftp_a2.Merge(_IC.CompPenOut.ftp_a2);
                else
                    //load in ftp_a3 into ftp_a2
                    foreach (DataRow dr2 in _IC.CompPenOut.ftp_a3.Select("pnum=" + _calcNo.ToString()))
                    {
                        TypedDataSets.PenaltyCompOut.ftp_a3Row dr3 = (TypedDataSets.PenaltyCompOut.ftp_a3Row)dr2;

                        TypedDataSets.PenaltyCompOut.ftp_a2Row row = ftp_a2.Newftp_a2Row();
                        row.startdate = dr3.startdate;
                        row.enddate = dr3.enddate;
                        row.ustartdate = dr3.ustartdate;
                        row.uenddate = dr3.uenddate;
                        row.MONTH = dr3.MONTH;
                        row.month_code = dr3.month_code;
                        row.tax = dr3.tax;
                        row.cum_tax = dr3.cum_tax;
                        row.payments = dr3.payments;
                        row.cum_pmts = dr3.cum_pmts;
                        row.balance = dr3.balance;
                        row.rate = dr3.rate;
                        row.tot_rate = dr3.tot_rate;
                        row.penalty = dr3.penalty;
                        row.cum_pen = dr3.cum_pen;

                        ftp_a2.Addftp_a2Row(row);
                    }
                // Marks the copied rows Unchanged before the table is sorted and indexed by
                // position below.
                ftp_a2.AcceptChanges();

                // modRow is used without a null check, so ModNo must name an existing module row.
                TypedDataSets.dsModule.ModuleRow modRow = _IC.DMIModule.Module.FindByModNo(_modNo);
                StringBuilder ctitle1 = new StringBuilder();
                // Title line one is the penalty description, plus " - " and the client name when
                // FileInfo[0] has a non-empty one.
                ctitle1.Append(_ind.StaticINData.DecPenalty.FindByPenCD(_penNo).sDesc);
                if (_IC.DMIGeneral.FileInfo[0].ClientName.Length > 0)
                    ctitle1.Append(" - " + _IC.DMIGeneral.FileInfo[0].ClientName);
                _ctitle1 = ctitle1.ToString();

                StringBuilder ctitle2 = new StringBuilder();
                // Title line two joins the masked TIN, the masked taxpayer name when a TIN row
                // exists, the tax type text, an optional module description and the tax period.
                // The period month is zero-padded, so TaxMonth 3 prints as "03".
                ctitle2.Append(DataUtil.MaskTin(modRow.IDNo) + " ");

                if (_IC.DMIModule.TIN.FindByIDNo(modRow.IDNo) != null)
                    ctitle2.Append(DataUtil.MaskTPName(_IC.DMIModule.TIN.FindByIDNo(modRow.IDNo).TPName) + " ");
                ctitle2.Append(_ind.StaticINData.TaxType.FindByTaxType(modRow.TaxType).sDesc + " ");

                if (modRow.ModDesc.Length > 0)
                    ctitle2.Append(" - " + modRow.ModDesc);

                ctitle2.Append(" Tax Period: " + modRow.TaxYear + "/" + modRow.TaxMonth.ToString().PadLeft(2, '0'));
                
                // Both dates start from the PenSum row. For code 100002 the due date is then
                // replaced by the uenddate of the month_code 0 row of ftp_a2. For other codes the
                // same row of the selected ftp_a3 rows fills dfinalPay instead, and the [0] index
                // requires that such a row exists.
                DateTime dretduewo = DataUtil.IntDateToDateTime(_pensum.FindByModNoPenNo(_modNo, _penNo).RetDueDT);
                DateTime dcompute = DataUtil.IntDateToDateTime(_pensum.FindByModNoPenNo(_modNo, _penNo).RunToDT);
                // Stays DateTime.MinValue for code 100002; only the opening-balance text for other
                // codes reads it.
                DateTime dfinalPay = DateTime.MinValue;
                if (_penNo == 100002)
                    dretduewo = DataUtil.IntDateToDateTime((int)_IC.CompPenOut.ftp_a2.Select("Month_code=0")[0]["uenddate"]);
                else
                    dfinalPay = DataUtil.IntDateToDateTime((int)_IC.CompPenOut.ftp_a3.Select("pnum=" + _calcNo.ToString() + " and Month_code=0")[0]["uenddate"]);

                TypedDataSets.FTFPData.ftpReportDataTable dtRpt = new TypedDataSets.FTFPData.ftpReportDataTable();

                TypedDataSets.dsPenFTFP.PenFTFPCalcRow CalcRow = _IC.DMIPenFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, _penNo, _calcNo);
                // csusp is computed once. The install and bankrupt strings are recomputed for each
                // row from CalcRow, using the same rule that 1 means "Yes".
                string csusp = CalcRow.PenSusp == 1 ? "Yes" : "No";

                // Empty tables that receive imported copies of the matching rows, so the deletions
                // and sorts below do not touch the PenFTFP source tables.
                TypedDataSets.dsPenFTFP.PenFTFPInstallDataTable dtInstal = new TypedDataSets.dsPenFTFP.PenFTFPInstallDataTable();
                TypedDataSets.dsPenFTFP.PenFTFPBankruptDataTable dtBankrupt = new TypedDataSets.dsPenFTFP.PenFTFPBankruptDataTable();
                TypedDataSets.dsPenFTFP.PenFTFPNoticeDataTable dtNotice = new TypedDataSets.dsPenFTFP.PenFTFPNoticeDataTable();
                TypedDataSets.dsPenFTFP.PenFTFPSuspensionsDataTable dtSusp = new TypedDataSets.dsPenFTFP.PenFTFPSuspensionsDataTable();
                // Installment, bankruptcy and suspension rows are imported only when their CalcRow
                // flag is 1; notice rows are always imported.
                if (CalcRow.InstAgrmt == 1)
                    foreach (DataRow r in _IC.DMIPenFTFP.PenFTFPInstall.Select("ModNo=" + _modNo + " and PenNo=" + _penNo + " and CalcNo=" + _calcNo))
                    {
                        TypedDataSets.dsPenFTFP.PenFTFPInstallRow Ir = (TypedDataSets.dsPenFTFP.PenFTFPInstallRow)r;
                        dtInstal.ImportRow(Ir);
                    }
                if (CalcRow.BankAgrmt == 1)
                    foreach (DataRow r in _IC.DMIPenFTFP.PenFTFPBankrupt.Select("ModNo=" + _modNo + " and PenNo=" + _penNo + " and CalcNo=" + _calcNo))
                    {
                        TypedDataSets.dsPenFTFP.PenFTFPBankruptRow Br = (TypedDataSets.dsPenFTFP.PenFTFPBankruptRow)r;
                        dtBankrupt.ImportRow(Br);
                    }
                if (CalcRow.PenSusp == 1)
                    foreach (DataRow r in _IC.DMIPenFTFP.PenFTFPSuspensions.Select("ModNo=" + _modNo + " and PenNo=" + _penNo + " and CalcNo=" + _calcNo))
                    {
                        TypedDataSets.dsPenFTFP.PenFTFPSuspensionsRow susp = (TypedDataSets.dsPenFTFP.PenFTFPSuspensionsRow)r;
                        dtSusp.ImportRow(susp);
                    }
                foreach (DataRow r in _IC.DMIPenFTFP.PenFTFPNotice.Select("ModNo=" + _modNo + " and PenNo=" + _penNo + " and CalcNo=" + _calcNo))
                {
                    TypedDataSets.dsPenFTFP.PenFTFPNoticeRow Nr = (TypedDataSets.dsPenFTFP.PenFTFPNoticeRow)r;
                    dtNotice.ImportRow(Nr);
                }

                foreach (TypedDataSets.dsPenFTFP.PenFTFPInstallRow r in dtInstal)
                {
                    // Trims installment periods to the 20000101 cutoff: BegDT 19990601 with EndDT
                    // 20010101 becomes BegDT 20000101. A period lying wholly before the cutoff is
                    // dropped, as is any row with a zero date or a start after its end. The
                    // branches are exclusive, so a clamped row is not tested again.
                    if (r.BegDT < 20000101 && r.EndDT > 20000101)
                        r.BegDT = 20000101;
                    else if (r.BegDT < r.EndDT && r.EndDT < 20000101)
                        r.Delete();
                    else if (r.BegDT == 0 || r.EndDT == 0)
                        r.Delete();
                    else if (r.BegDT > r.EndDT)
                        r.Delete();
                }
                // Removes the rows marked Deleted above, before the table is read.
                dtInstal.AcceptChanges();

                // Writes one section 1 row per remaining installment, in BegDT order; installst
                // and installend hold the period bounds.
                foreach (DataRow r in dtInstal.Select("","BegDT"))
                {
                    TypedDataSets.dsPenFTFP.PenFTFPInstallRow Ir = (TypedDataSets.dsPenFTFP.PenFTFPInstallRow)r;
                    TypedDataSets.FTFPData.ftpReportRow dr = dtRpt.NewftpReportRow();
                    dr.ctitle1 = ctitle1.ToString();
                    dr.ctitle2 = ctitle2.ToString();
                    dr.dretduewo = dretduewo;
                    dr.install = CalcRow.InstAgrmt == 1 ? "Yes" : "No";
                    dr.installst = DataUtil.IntDateToDateTime(Ir.BegDT);
                    dr.installend = DataUtil.IntDateToDateTime(Ir.EndDT);
                    dr.section = 1;
                    dr.dcompute = dcompute;
                    dr.bankrupt = CalcRow.BankAgrmt == 1 ? "Yes" : "No";
                    dr.csuspend = csusp;
                    dtRpt.AddftpReportRow(dr);
                }

                // Bankruptcy periods drop only zero-date and reversed rows; no cutoff applies
                // here.
                foreach (TypedDataSets.dsPenFTFP.PenFTFPBankruptRow r in dtBankrupt)
                    if (r.BegDT == 0 || r.EndDT == 0)
                        r.Delete();
                    else if (r.BegDT > r.EndDT)
                        r.Delete();
                dtBankrupt.AcceptChanges();

                // Section 2 rows reuse the installst and installend columns for the bankruptcy
                // period.
                foreach (DataRow r in dtBankrupt.Select("", "BegDT"))
                {
                    TypedDataSets.dsPenFTFP.PenFTFPBankruptRow br = (TypedDataSets.dsPenFTFP.PenFTFPBankruptRow)r;
                    TypedDataSets.FTFPData.ftpReportRow dr = dtRpt.NewftpReportRow();
                    dr.ctitle1 = ctitle1.ToString();
                    dr.ctitle2 = ctitle2.ToString();
                    dr.dretduewo = dretduewo;
                    dr.install = CalcRow.InstAgrmt == 1 ? "Yes" : "No";
                    dr.installst = DataUtil.IntDateToDateTime(br.BegDT);
                    dr.installend = DataUtil.IntDateToDateTime(br.EndDT);
                    dr.section = 2;
                    dr.dcompute = dcompute;
                    dr.bankrupt = CalcRow.BankAgrmt == 1 ? "Yes" : "No";
                    dr.csuspend = csusp;
                    dtRpt.AddftpReportRow(dr);
                }

                foreach (TypedDataSets.dsPenFTFP.PenFTFPSuspensionsRow r in dtSusp)
                    if (r.BegDT == 0 || r.EndDT == 0)
                        r.Delete();
                    else if (r.BegDT > r.EndDT)
                        r.Delete();
                // No AcceptChanges is done here, but Select returns only current rows, so
                // suspensions deleted above still do not appear.
                foreach (DataRow r in dtSusp.Select("", "BegDT"))
                {
                    TypedDataSets.dsPenFTFP.PenFTFPSuspensionsRow susp = (TypedDataSets.dsPenFTFP.PenFTFPSuspensionsRow)r;
                    TypedDataSets.FTFPData.ftpReportRow dr = dtRpt.NewftpReportRow();
                    dr.ctitle1 = ctitle1.ToString();
                    dr.ctitle2 = ctitle2.ToString();
                    dr.dretduewo = dretduewo;
                    dr.install = CalcRow.InstAgrmt == 1 ? "Yes" : "No";
                    dr.installst = DataUtil.IntDateToDateTime(susp.BegDT);
                    dr.installend = DataUtil.IntDateToDateTime(susp.EndDT);
                    // Section 6 rows also carry the suspension type text in cdesc, looked up by
                    // SusType.
                    dr.cdesc = _ind.StaticINData.MiscPenDateRngTypes.FindByDateRngNo(susp.SusType).DateRngDesc;
                    dr.section = 6;
                    dr.dcompute = dcompute;
                    dr.bankrupt = CalcRow.BankAgrmt == 1 ? "Yes" : "No";
                    dr.csuspend = csusp;
                    dtRpt.AddftpReportRow(dr);
                }

                // Notices become section 3 rows in AssessDT order. The 1/0 Levy and Jeopardy flags
                // become booleans, and the row carries the notice penalty amount.
                foreach (DataRow r in dtNotice.Select("", "AssessDT"))
                {
                    TypedDataSets.dsPenFTFP.PenFTFPNoticeRow Nr = (TypedDataSets.dsPenFTFP.PenFTFPNoticeRow)r;
                    TypedDataSets.FTFPData.ftpReportRow dr = dtRpt.NewftpReportRow();
                    dr.ctitle1 = ctitle1.ToString();
                    dr.ctitle2 = ctitle2.ToString();
                    dr.dretduewo = dretduewo;
                    dr.install = CalcRow.InstAgrmt == 1 ? "Yes" : "No";
                    dr.section = 3;
                    dr.noticedt = DataUtil.IntDateToDateTime(Nr.AssessDT);
                    dr.llevy = Nr.Levy == 1 ? true : false;
                    dr.ljeopardy = Nr.Jeopardy == 1 ? true : false;
                    dr.notpenamt = Nr.PenAMT;
                    dr.dcompute = dcompute;
                    dr.bankrupt = CalcRow.BankAgrmt == 1 ? "Yes" : "No";
                    dr.csuspend = csusp;
                    dtRpt.AddftpReportRow(dr);
                }

                // The section 4 schedule collapses consecutive months into runs that share a
                // balance, compared at two decimals, and a rate. mms counts the months in the
                // current run and mpst and mpend bound it. mpens sums its penalty, and mbalance
                // and orate hold its balance and rate.
                if (_penNo == 100002 || _penNo == 100003)
                {
                    int mms = 0;
                    double mpens = 0, mbalance = 0;
                    DateTime mpst = DateTime.MinValue, mpend = DateTime.MinValue;
                    double orate = 0, prevbalance = 0;
                    DateTime prevEnd = DateTime.MinValue, pEnd1 = DateTime.MinValue;
                    // ictr is the row count and jctr the 1-based position in month_code order. So
                    // jctr == ictr marks the last row, and ftp_a2[jctr - 2] is read as the
                    // preceding row by table position.
                    int ictr = ftp_a2.Count(), jctr = 0;
                    bool treatAsnewPenStart = false;

                    foreach (DataRow r in ftp_a2.Select("", "month_code"))
                    {
                        TypedDataSets.PenaltyCompOut.ftp_a2Row FTdr = (TypedDataSets.PenaltyCompOut.ftp_a2Row)r;
                        jctr++;

                        // The month_code 0 row opens the schedule. For example, tax 1000 and
                        // payments -200 give an opening balance of 800, and the first run starts
                        // the day after this row's uenddate.
                        if (FTdr.month_code == 0)
                        {
                            prevbalance = FTdr.tax + FTdr.payments;
                            mbalance = prevbalance;
                            orate = FTdr.rate;
                            mpst = DataUtil.IntDateToDateTime(FTdr.uenddate).AddDays(1);
                            TypedDataSets.FTFPData.ftpReportRow dr = dtRpt.NewftpReportRow();
                            dr.ctitle1 = ctitle1.ToString();
                            dr.ctitle2 = ctitle2.ToString();
                            dr.dretduewo = dretduewo;
                            dr.install = CalcRow.InstAgrmt == 1 ? "Yes" : "No";
                            dr.section = 4;
                            dr.balance = prevbalance;
                            dr.SetmonthsNull();
                            dr.SetrateNull();
                            dr.amount = prevbalance;
                            dr.SetpenbalanceNull();
                            // The label names the return due date (dretduewo) for 100002 and the
                            // end of the grace period (dfinalPay) otherwise.
                            dr.cdesc = "Balance as of " + (_penNo == 100002 ? "Return Due Date (" : "End of Grace Period (") + (_penNo == 100002 ? dretduewo.ToShortDateString() : dfinalPay.ToShortDateString()) + ")";
                            dr.dcompute = dcompute;
                            dr.subsection = 1;
                            dr.bankrupt = CalcRow.BankAgrmt == 1 ? "Yes" : "No";
                            dr.csuspend = csusp;
                            dtRpt.AddftpReportRow(dr);
                        }
                        else
                        {
                            // Every later row is first counted into the current run.
                            mms++;
                            // The last row gets extra handling when its rate is non-zero. If its
                            // uenddate is one month after the preceding row's, or the run has only
                            // this month, its end date and penalty fold into the current run.
                            // treatAsnewPenStart then forces that run to be written below.
                            if (jctr == ictr && FTdr.rate != 0)
                            {
                                prevEnd = DataUtil.IntDateToDateTime(ftp_a2[jctr - 2].uenddate);
                                pEnd1 = prevEnd.AddMonths(1);

                                if ((DataUtil.IntDateToDateTime(FTdr.uenddate) == pEnd1) || mms <= 1)
                                {
                                    mpend = DataUtil.IntDateToDateTime(FTdr.uenddate);
                                    mpens += FTdr.penalty;
                                }
                                treatAsnewPenStart = true;
                            }

                            // Closes the current run when the balance or rate changes, or when the
                            // last-row flag is set. mms is decremented because the current row
                            // starts the next run. With three equal months and a fourth at a new
                            // balance, mms reaches 4 and the written row shows 3 months.
                            if ((Math.Round(mbalance,2) != Math.Round(FTdr.balance,2)) ||
                                (FTdr.rate != orate) || treatAsnewPenStart)
                            {
                                mms--;

                                TypedDataSets.FTFPData.ftpReportRow dr = dtRpt.NewftpReportRow();
                                dr.ctitle1 = ctitle1.ToString();
                                dr.ctitle2 = ctitle2.ToString();
                                dr.dretduewo = dretduewo;
                                dr.install = CalcRow.InstAgrmt == 1 ? "Yes" : "No";
                                dr.section = 4;
                                dr.balance = mbalance;
                                dr.months = mms;
                                // Rates are held as fractions and shown times 100, so 0.005
                                // appears as 0.5.
                                dr.rate = orate * 100;
                                dr.amount = 0;
                                dr.penbalance = mpens;
                                dr.cdesc = "Penalty (" + mpst.ToShortDateString() + "-" + mpend.ToShortDateString() + ")";
                                dr.dcompute = dcompute;
                                dr.subsection = 2;
                                dr.bankrupt = CalcRow.BankAgrmt == 1 ? "Yes" : "No";
                                dr.csuspend = csusp;
                                dtRpt.AddftpReportRow(dr);

                                // The new run starts at this row's startdate, with one month and
                                // this row's rate.
                                mpst = DataUtil.IntDateToDateTime(FTdr.startdate);
                                mms = 1;
                                orate = FTdr.rate;
                                // When the balance itself changed, the preceding row's tax and
                                // payments explain the step. Each non-zero amount adds a
                                // subsection 3 or 4 row with months 0 and a rate of .00001, and
                                // raises mbalance. When no preceding row exists, the guard yields
                                // zeros and DateTime.MinValue.
                                if (FTdr.balance != mbalance)
                                {
                                    double tax = (jctr - 2 >= 0) ? ftp_a2[jctr - 2].tax : 0.0;
                                    double payments = (jctr - 2 >= 0) ? ftp_a2[jctr - 2].payments : 0.0;
                                    DateTime PrevDate = jctr - 2 >= 0 ? DataUtil.IntDateToDateTime(ftp_a2[jctr - 2].uenddate) : DateTime.MinValue;

                                    if (tax != 0)
                                    {
                                        mbalance += tax;
                                        TypedDataSets.FTFPData.ftpReportRow dr2 = dtRpt.NewftpReportRow();
                                        dr2.ctitle1 = ctitle1.ToString();
                                        dr2.ctitle2 = ctitle2.ToString();
                                        dr2.dretduewo = dretduewo;
                                        dr2.install = CalcRow.InstAgrmt == 1 ? "Yes" : "No";
                                        dr2.section = 4;
                                        dr2.balance = mbalance;
                                        dr2.months = 0;
                                        dr2.rate = .00001;
                                        dr2.amount = tax;
                                        dr2.cdesc = "Taxes (through " + PrevDate.ToShortDateString() + ")";
                                        dr2.dcompute = dcompute;
                                        dr2.subsection = 3;
                                        dr2.bankrupt = CalcRow.BankAgrmt == 1 ? "Yes" : "No";
                                        dr2.csuspend = csusp;
                                        dtRpt.AddftpReportRow(dr2);
                                    }

                                    if (payments != 0)
                                    {
                                        mbalance += payments;
                                        TypedDataSets.FTFPData.ftpReportRow dr2 = dtRpt.NewftpReportRow();
                                        dr2.ctitle1 = ctitle1.ToString();
                                        dr2.ctitle2 = ctitle2.ToString();
                                        dr2.dretduewo = dretduewo;
                                        dr2.install = CalcRow.InstAgrmt == 1 ? "Yes" : "No";
                                        dr2.section = 4;
                                        dr2.balance = mbalance;
                                        dr2.months = 0;
                                        dr2.rate = .00001;
                                        dr2.amount = payments;
                                        // mpend still holds the end of the run just closed, so the
                                        // payments label uses that date.
                                        dr2.cdesc = "Payments (through " + mpend.ToShortDateString() + ")";
                                        dr2.dcompute = dcompute;
                                        dr2.subsection = 4;
                                        dr2.bankrupt = CalcRow.BankAgrmt == 1 ? "Yes" : "No";
                                        dr2.csuspend = csusp;
                                        dtRpt.AddftpReportRow(dr2);
                                    }
                                }

                                // The penalty total restarts; the current row's penalty is added
                                // at the bottom of the loop.
                                mpens = 0;
                            }

                            // pEnd1 is set only on the last-row path, so treatAsnewPenStart can be
                            // true here only for the last row. If that row is not the month after
                            // the preceding one, it gets its own one-month section 4 row from
                            // ustartdate to uenddate.
                            if ((DataUtil.IntDateToDateTime(FTdr.uenddate) != pEnd1)
                                && mms > 0)
                            {
                                if (treatAsnewPenStart)
                                {
                                    mpst = DataUtil.IntDateToDateTime(FTdr.ustartdate);
                                    mpend = DataUtil.IntDateToDateTime(FTdr.uenddate);
                                    mpens = FTdr.penalty;
                                    orate = FTdr.rate;
                                    TypedDataSets.FTFPData.ftpReportRow dr = dtRpt.NewftpReportRow();
                                    dr.ctitle1 = ctitle1.ToString();
                                    dr.ctitle2 = ctitle2.ToString();
                                    dr.dretduewo = dretduewo;
                                    dr.install = CalcRow.InstAgrmt == 1 ? "Yes" : "No";
                                    dr.section = 4;
                                    dr.balance = mbalance;
                                    dr.months = 1;
                                    dr.rate = orate * 100;
                                    dr.amount = 0;
                                    dr.penbalance = mpens;
                                    dr.cdesc = "Penalty (" + mpst.ToShortDateString() + "-" + mpend.ToShortDateString() + ")";
                                    dr.dcompute = dcompute;
                                    dr.subsection = 2;
                                    dr.bankrupt = CalcRow.BankAgrmt == 1 ? "Yes" : "No";
                                    dr.csuspend = csusp;
                                    dtRpt.AddftpReportRow(dr);
                                }
                            }

                            // Extends the current run with this row. Nothing is written after the
                            // loop, so a run that no later row closes does not appear, for example
                            // one ending in a zero-rate last month.
                            mpend = DataUtil.IntDateToDateTime(FTdr.uenddate);
                            mpens += FTdr.penalty;
                            mbalance = FTdr.balance;
                        }
                    }

                    // Section 5 lists the pen_res rows for this code and calculation, each with
                    // its transaction code, date, amount, and description from TranCodeFiter.
                    foreach (DataRow r in _IC.CompPenOut.pen_res.Select("pencode=" + _penNo.ToString() + " and pnum = " + _calcNo.ToString()))
                    {
                        TypedDataSets.PenaltyCompOut.pen_resRow dr = (TypedDataSets.PenaltyCompOut.pen_resRow)r;
                        TypedDataSets.FTFPData.ftpReportRow nr = dtRpt.NewftpReportRow();
                        nr.ctitle1 = ctitle1.ToString();
                        nr.ctitle2 = ctitle2.ToString();
                        nr.dretduewo = dretduewo;
                        nr.install = CalcRow.InstAgrmt == 1 ? "Yes" : "No";
                        nr.section = 5;
                        nr.icode = dr.icode;
                        nr.trandate = DataUtil.IntDateToDateTime(dr.pen_date);
                        nr.amount = dr.pen_amt;
                        nr.cdesc = DataUtil.TranCodeFiter(dr.icode).sDesc;
                        nr.suspdate = DataUtil.IntDateToDateTime(dr.susp_date);
                        nr.adjdate = DataUtil.IntDateToDateTime(dr.adj_date);
                        nr.dcompute = dcompute;
                        nr.bankrupt = CalcRow.BankAgrmt == 1 ? "Yes" : "No";
                        nr.csuspend = csusp;
                        dtRpt.AddftpReportRow(nr);
                    }

                }

                // Commits the rows before the RptLink column is added; the AcceptChanges after the
                // loop commits the edits made there.
                dtRpt.AcceptChanges();
                dtRpt.Columns.Add("RptLink", typeof(System.Int32));

                foreach (TypedDataSets.FTFPData.ftpReportRow r in dtRpt)
                {
                    // A non-null zero rate becomes .000001, so opening-balance rows keep a null
                    // rate while zero-rate runs carry a tiny non-zero value.
                    if (!r.IsrateNull() && r.rate == 0)
                        r.rate = .000001;
                    // Date columns holding DateTime.MinValue become DBNull, so the report gets no
                    // date rather than the minimum date.
                    if (!r.IsadjdateNull() && r.adjdate == DateTime.MinValue)
                        r.SetadjdateNull();
                    if (!r.IsdretduewoNull() && r.dretduewo == DateTime.MinValue)
                        r.SetdretduewoNull();
                    if (!r.IsinstallstNull() && r.installst == DateTime.MinValue)
                        r.SetinstallstNull();
                    if (!r.IsinstallendNull() && r.installend == DateTime.MinValue)
                        r.SetinstallendNull();
                    if (!r.IsnoticedtNull() && r.noticedt == DateTime.MinValue)
                        r.SetnoticedtNull();
                    if (!r.IsdcomputeNull() && r.dcompute == DateTime.MinValue)
                        r.SetdcomputeNull();
                    if (!r.IstrandateNull() && r.trandate == DateTime.MinValue)
                        r.SettrandateNull();
                    if (!r.IssuspdateNull() && r.suspdate == DateTime.MinValue)
                        r.SetsuspdateNull();

                    // Every row gets RptLink 1.
                    r["RptLink"] = 1;
                }
                dtRpt.AcceptChanges();

                // The caller receives a copy named "1"; dtRpt itself goes out of scope.
                DataTable RptDT = dtRpt.Copy();
                RptDT.TableName = "1";
                return RptDT;
            }
            // Reached only after one of the message boxes above.
            return null;
        }
        #endregion
    }                                                                      
}
