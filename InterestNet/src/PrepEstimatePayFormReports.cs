/*
 * Turns the results of an estimated-payment penalty computation into the data tables a report
 * viewer reads: a one-row summary (Rep1), a table of per-payment calculation rows (Rep1Calc) and
 * an optional one-row period schedule (Rep2). A caller sets IC, ModNo, PenNo, FormYear, TaxPeriod
 * and Release, then calls BuildReportTables. That method picks one of two layouts by PenNo, reads
 * module, taxpayer and computed rows out of the shared IC context, and fills a fresh EstRep typed
 * data set. The finished tables are copied out and tagged with a common RptLink column, and each
 * report produced is also listed in IC.PenaltyData.EstimatedPayReports.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using DMICustomMessageBox;


namespace InterestNet
{
    /// <summary>
    /// Holds its inputs in plain properties and keeps no connection or handle of its own. Its
    /// working state is replaced on each BuildReportTables call, so one instance can build for
    /// another module after ModNo and PenNo are changed.
    /// </summary>
    public sealed class PrepEstimatePayFormReports : IDisposable
    {
        /// <summary>
        /// Set once by Dispose(bool), which is the only place that reads it; a second call finds it
        /// already set and does nothing more.
        /// </summary>
        bool disposed = false;

        #region fields

        /// <summary>
        /// Only its year and month are used, to print the period in the calculation-table titles as
        /// the year, a slash and the month padded to two digits.
        /// </summary>
        private DateTime _taxPeriod;
        private int _callCode;
        /// <summary>
        /// Chooses between layouts: it decides which checkbox columns are used, how many
        /// installment columns take part in the running balance, which Rep2 template is cloned and
        /// which schedule lines are filled.
        /// </summary>
        private int _formYear;
        /// <summary>
        /// The value 101001 sends BuildReportTables down the branch that reads PenEstCorpCalc and
        /// p_est_pay; any other value takes the branch that reads PenEstIndCalc and pi_estpay. In
        /// the first branch it is also half of the key that finds the calculation row.
        /// </summary>
        private int _penNo;
        /// <summary>
        /// Module key used for every lookup of the module, calculation and schedule rows.
        /// </summary>
        private int _modNo;

        /// <summary>
        /// Copied unchanged into the crelease column of every calculation row.
        /// </summary>
        private string _release;

        /// <summary>
        /// Copy of the summary table from the last build; it holds the single summary row that
        /// build added.
        /// </summary>
        private DataTable _rep1;
        /// <summary>
        /// Copy of the per-payment calculation rows from the last build, kept in the order the
        /// computed rows were sorted when selected.
        /// </summary>
        private DataTable _rep1Calc;

        /// <summary>
        /// Copy of the schedule table. It has no rows when the schedule is not built, and when no
        /// template was cloned it has no columns apart from RptLink.
        /// </summary>
        private DataTable _rep2;

        /// <summary>
        /// Working typed data set, created anew at the start of each build, so rows from an earlier
        /// build never carry over into the copies.
        /// </summary>
        private TypedDataSets.EstRep _rep;

        /// <summary>
        /// Shared application context. It supplies the main-form check, the stored module and
        /// penalty data sets, the computed output tables, the schedule calculator, a screen
        /// checkbox and the report list that this class appends to.
        /// </summary>
        private IntNetCtrls _IC;

        #endregion

        #region Region - Public Properties

        public DateTime TaxPeriod
        {
            get { return _taxPeriod; }
            set { _taxPeriod = value; }
        }

        public int CallCode
        {
            get { return _callCode; }
            set { _callCode = value; }
        }

        /// <summary>
        /// Must be set before building. It is compared against 2000, 2002, 2003, 2005, 2006, 2007,
        /// 2009 and 2018 to choose flags, columns and templates.
        /// </summary>
        public int FormYear
        {
            get { return _formYear; }
            set { _formYear = value; }
        }

        /// <summary>
        /// Must be set before building, because BuildReportTables reads IC.MainFrm as its first
        /// step.
        /// </summary>
        public IntNetCtrls IC
        {
            get { return _IC; }
            set { _IC = value; }
        }

        /// <summary>
        /// Key for every module, calculation and schedule lookup; a value with no stored rows makes
        /// the build throw.
        /// </summary>
        public int ModNo
        {
            get { return _modNo; }
            set { _modNo = value; }
        }

        /// <summary>
        /// Compared with 101001 to choose the layout.
        /// </summary>
        public int PenNo
        {
            get { return _penNo; }
            set { _penNo = value; }
        }

        public string Release
        {
            get { return _release; }
            set { _release = value; }
        }

        /// <summary>
        /// Null until a build reaches its copy step; read-only because only a build replaces it.
        /// </summary>
        public DataTable Rep1
        {
	        get { return _rep1; }
        }

        public DataTable Rep1Calc
        {
	        get { return _rep1Calc; }
        }

        public DataTable Rep2
        {
	        get { return _rep2; }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Standard dispose pattern: marks the instance disposed and tells the runtime the
        /// finalizer need not run.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The explicit path and the finalizer path both end here; on either path the only effect
        /// is setting the flag.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                this.disposed = true;
            }
        }

        #endregion

        #region Finalize

        // Use C# finalize syntax for finalization code.
        // This finalizer will run only if the Dispose method
        // does not get called. 
        ~PrepEstimatePayFormReports()
        {
            // Passes false, as the pattern expects when other managed objects may already have
            // been finalized.
            Dispose(false);
        }

        #endregion

        #region - Private Methods -

        /// <summary>
        /// Adds an integer RptLink column to each of the three output tables and sets it to 1 on
        /// every row, so the tables share one matching key value. It must run after the copies are
        /// made and only once per copy, because adding a second column named RptLink to the same
        /// table throws DuplicateNameException. On a Rep2 table with no rows the column is still
        /// added, but no rows are touched.
        /// </summary>
        private void AddRptLink()
        {
            _rep1.Columns.Add("RptLink", typeof(int));
            _rep1Calc.Columns.Add("RptLink", typeof(int));
            _rep2.Columns.Add("RptLink", typeof(int));
            foreach (DataRow dr in _rep1.Rows)
            {
                dr["RptLink"] = 1;
            }
            foreach (DataRow dr in _rep1Calc.Rows)
            {
                dr["RptLink"] = 1;
            }
            foreach (DataRow dr in _rep2.Rows)
            {
                dr["RptLink"] = 1;
            }
        }

        #endregion

        #region - Public Methods -

        /// <summary>
        /// Builds all report tables for the current module. It returns -1 when the context has no
        /// main form, -2 when the summary copy is empty, -3 when no calculation rows were produced,
        /// and 0 otherwise. It expects a calculation row for the module, a rectype=0 row in the
        /// computed output, and a module and taxpayer record; if one of these is missing the build
        /// throws instead of returning a code.
        /// </summary>
        public int BuildReportTables()
        {
		// Sequence number for the rows added to EstimatedPayReports, counting 1, 2 and then 3 as
		// the summary, calculation and schedule entries are listed.
		int a = 1;
		
		// Masked TIN and name, declared outside the branches because both branches later use them
		// in titles.
		object objTin = "";
		object objTPName = "";

            // Checked before anything is cleared, so this early return leaves the previous report
            // list and tables as they were.
            if (_IC.MainFrm == null )
            {
                DMIMessageBox.Show("Error.  IC not set.", "System Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return -1;
            }

            _rep = new TypedDataSets.EstRep();

                // The text is the four-digit year, a slash and the month padded to two digits:
                // month 3 becomes '03' and month 11 stays '11'. Only the first branch uses this
                // value; the other branch builds the same text inline.
                object oTaxPeriod = _taxPeriod.Year + @"/" + _taxPeriod.Month.ToString().PadLeft(2, '0');

                // Empties the shared report list so it describes only this build. AcceptChanges
                // leaves the list with no pending changes before the new entries are added.
                _IC.PenaltyData.EstimatedPayReports.Clear();
                _IC.PenaltyData.EstimatedPayReports.AcceptChanges();

                // Entry 1 with kind 1 registers the summary report, before the summary is filled.
                _IC.PenaltyData.EstimatedPayReports.AddEstimatedPayReportsRow(a, 1);
                a++;

                DataTable dtRep2;

                // Placeholder with no columns. It is replaced by a cloned template only when the
                // schedule is built, so without a schedule Rep2 ends up as this empty table.
                dtRep2 = new DataTable("Rep2");

                // 101001 selects the branch based on the Corp typed set and the p_est_pay output;
                // every other penalty number takes the else branch.
                if (_penNo == 101001)
                {
                    TypedDataSets.dsPenEstPayCorp.PenEstCorpCalcRow estCorpCalc;
                    TypedDataSets.dsPenEstPayCorp.PenEstCorpSchedARow estCorpSchedA;

                    // Both lookups use the module key. The calculation row is dereferenced at once
                    // and must exist, while the schedule row may be null; it is checked only
                    // before the schedule section.
                    estCorpCalc = _IC.DMIPenEstPayCorp.PenEstCorpCalc.FindByModNoPenNo(_modNo, _penNo);
                    estCorpSchedA = _IC.DMIPenEstPayCorp.PenEstCorpSchedA.FindByModNo(_modNo);

                    TypedDataSets.EstRep.EstPayReport1Row rep1;

                    rep1 = _rep.EstPayReport1.NewEstPayReport1Row();

	                // The module row supplies the ID number that keys the taxpayer record and is
	                // passed to MaskTin.
	                string idNo = _IC.DMIModule.Module.FindByModNo(_modNo).IDNo;

	                // The name and TIN are masked before they reach any report column or title.
	                objTPName = DataUtil.MaskTPName(_IC.DMIModule.TIN.FindByIDNo(idNo).TPName);
                    objTin = DataUtil.MaskTin(idNo);

                    rep1.TPname = objTPName.ToString();


                    // The masked TIN is split on dashes: the first piece fills tin1, the second
                    // fills tin2, and any further pieces are appended to tin2. For example
                    // 'AB-CD-EF' gives tin1 'AB' and tin2 'CDEF'; text with no dash fills only
                    // tin1 and leaves tin2 unset.
                    string[] arrTin = objTin.ToString().Split(new char[]{'-'});


                    for (int  i=0;i< arrTin.Count<string>();i++)
                    {
                        if (i == 0)
                        {
                            rep1.tin1 = arrTin[i];
                        }
                        if (i == 1)
                        {
                            rep1.tin2 = arrTin[i];
                        }
                        if (i > 1)
                        {
                            rep1.tin2 = rep1.tin2 + arrTin[i];
                        }
                    }

                    if (_formYear < 2003)
                    {
                        rep1.line1 = InList(estCorpCalc.ExcNo, new int[] { 1, 5, 11, 15 }) ? "X" : "";
                        rep1.line2 = InList(estCorpCalc.ExcNo, new int[] { 2, 5, 12, 15 }) ? "X" : "";
                    }
                    else
                    {
                        rep1.line1 = InList(estCorpCalc.ExcNo, new int[] { 2, 5, 12, 15 }) ? "X" : "";
                        rep1.line2 = InList(estCorpCalc.ExcNo, new int[] { 1, 5, 11, 15 }) ? "X" : "";
                    }

                    // Checked only when LargeCorp is exactly 1; any other value leaves the box
                    // empty.
                    rep1.line3 = estCorpCalc.LargeCorp == 1 ? "X" : "";

                    // The rectype=0 row holds the yearly totals; indexing with [0] expects at
                    // least one such row.
                    TypedDataSets.PenaltyCompOut.p_est_payRow estPay = (TypedDataSets.PenaltyCompOut.p_est_payRow)(_IC.CompPenOut.p_est_pay.Select("rectype=0")[0]);

                    rep1.line4 = estPay.curryrtax;

                    // Credits are shown negated, so a credit of 250 prints as -250. Line5d is the
                    // negated sum of all three credits, added in the order 1, 3, 2 that lines a to
                    // c use.
                    rep1.line5a = estPay.taxcred1 * -1;
                    rep1.line5b = estPay.taxcred3 * -1;
                    rep1.line5c = estPay.taxcred2 * -1;
                    rep1.line5d = (estPay.taxcred1 + estPay.taxcred3 + estPay.taxcred2) * -1;

                    rep1.line6 = estPay.taxlesscrd;

                    rep1.line7 = estPay.prioryrtax;
                    rep1.line8 = DataUtil.CompareDoubles(rep1.line7, 0) ? rep1.line6 : Math.Min(rep1.line6, rep1.line7);

                    // Each installment from 1 to 5 is looked up on its own, and a missing
                    // installment leaves its column unset. Only installment 1 adds credelect to
                    // the payment amount.
                    if (_IC.CompPenOut.p_est_pay.Select("rectype=1 and inst_no=1").Length > 0)
                    {
                        estPay = (TypedDataSets.PenaltyCompOut.p_est_payRow)_IC.CompPenOut.p_est_pay.Select("rectype=1 and inst_no=1")[0];
                        rep1.line9a = DataUtil.IntDateToDateTime(estPay.inst_due);
                        rep1.line10a = estPay.instamtdue;
                        rep1.line11a = estPay.inst_pymnt + estPay.credelect;
                    }


                    // Installments 2 to 4 fill columns b to d in the same way, using the plain
                    // payment amount.
                    if (_IC.CompPenOut.p_est_pay.Select("rectype=1 and inst_no=2").Length > 0)
                    {
                        estPay = (TypedDataSets.PenaltyCompOut.p_est_payRow)_IC.CompPenOut.p_est_pay.Select("rectype=1 and inst_no=2")[0];
                        rep1.line9b = DataUtil.IntDateToDateTime(estPay.inst_due);
                        rep1.line10b = estPay.instamtdue;
                        rep1.line11b = estPay.inst_pymnt;
                    }

                    if (_IC.CompPenOut.p_est_pay.Select("rectype=1 and inst_no=3").Length > 0)
                    {
                        estPay = (TypedDataSets.PenaltyCompOut.p_est_payRow)_IC.CompPenOut.p_est_pay.Select("rectype=1 and inst_no=3")[0];
                        rep1.line9c = DataUtil.IntDateToDateTime(estPay.inst_due);
                        rep1.line10c = estPay.instamtdue;
                        rep1.line11c = estPay.inst_pymnt;
                    }

                    if (_IC.CompPenOut.p_est_pay.Select("rectype=1 and inst_no=4").Length > 0)
                    {
                        estPay = (TypedDataSets.PenaltyCompOut.p_est_payRow)_IC.CompPenOut.p_est_pay.Select("rectype=1 and inst_no=4")[0];
                        rep1.line9d = DataUtil.IntDateToDateTime(estPay.inst_due);
                        rep1.line10d = estPay.instamtdue;
                        rep1.line11d = estPay.inst_pymnt;
                    }

                    // Installment 5 fills column e, which the running balance below uses only for
                    // form years from 2003.
                    if (_IC.CompPenOut.p_est_pay.Select("rectype=1 and inst_no=5").Length > 0)
                    {
                        estPay = (TypedDataSets.PenaltyCompOut.p_est_payRow)_IC.CompPenOut.p_est_pay.Select("rectype=1 and inst_no=5")[0];
                        rep1.line9e = DataUtil.IntDateToDateTime(estPay.inst_due);
                        rep1.line10e = estPay.instamtdue;
                        rep1.line11e = estPay.inst_pymnt;
                    }


                    // A running balance over the installments. Each column compares what was paid
                    // (line15) with what was due (line10): line17 holds the shortfall and line18
                    // the excess, and at least one of them is zero. For column a, due 1000 and
                    // paid 700 give line17a 300 and line18a 0; paid 1200 gives line17a 0 and
                    // line18a 200, which then carries into line12b.
                    rep1.line15a = rep1.line11a;
                    rep1.line17a = (rep1.line15a <= rep1.line10a) ? rep1.line10a - rep1.line15a : 0;
                    rep1.line18a = (rep1.line10a <= rep1.line15a) ? rep1.line15a - rep1.line10a : 0;

                    // Column b adds the carried excess to this installment's payment (line13b) and
                    // takes off the carried shortfall (line14b). When the result is negative,
                    // line15b is 0 and line16b holds what is still owed: line13b 200 with line14b
                    // 300 gives line15b 0 and line16b 100. Line16 is set only when line15 compares
                    // equal to zero, so an exact zero result also leaves line16b at 0.
                    rep1.line12b = rep1.line18a;
                    rep1.line13b = rep1.line11b + rep1.line12b;
                    rep1.line14b = rep1.line17a;
                    rep1.line15b = (rep1.line13b - rep1.line14b < 0 ? 0 : rep1.line13b - rep1.line14b);
                    rep1.line16b = DataUtil.CompareDoubles(rep1.line15b, 0) ? rep1.line14b - rep1.line13b : 0;
                    rep1.line17b = (rep1.line15b <= rep1.line10b) ? rep1.line10b - rep1.line15b : 0;
                    rep1.line18b = (rep1.line10b <= rep1.line15b) ? rep1.line15b - rep1.line10b : 0;

                    // Column c carries both the remaining shortfall from line16b and the new
                    // shortfall from line17b into line14c, so an unpaid amount keeps moving
                    // forward until a later payment covers it.
                    rep1.line12c = rep1.line18b;
                    rep1.line13c = rep1.line11c + rep1.line12c;
                    rep1.line14c = rep1.line16b + rep1.line17b;
                    rep1.line15c = (rep1.line13c - rep1.line14c < 0 ? 0 : rep1.line13c - rep1.line14c);
                    rep1.line16c = DataUtil.CompareDoubles(rep1.line15c, 0) ? rep1.line14c - rep1.line13c : 0;
                    rep1.line17c = (rep1.line15c <= rep1.line10c) ? rep1.line10c - rep1.line15c : 0;
                    rep1.line18c = (rep1.line10c <= rep1.line15c) ? rep1.line15c - rep1.line10c : 0;

                    // Form years through 2002 stop at column d: line16d and line18d are not set,
                    // and column e is not computed because the next block runs only from 2003.
                    if (_formYear <= 2002)
                    {
                        rep1.line12d = rep1.line18c;
                        rep1.line13d = rep1.line11d + rep1.line12d;
                        rep1.line14d = rep1.line16c + rep1.line17c;
                        rep1.line15d = (rep1.line13d - rep1.line14d < 0 ? 0 : rep1.line13d - rep1.line14d);
                        rep1.line17d = (rep1.line15d <= rep1.line10d) ? rep1.line10d - rep1.line15d : 0;
                    }
                    else
                    {
                        rep1.line12d = rep1.line18c;
                        rep1.line13d = rep1.line11d + rep1.line12d;
                        rep1.line14d = rep1.line16c + rep1.line17c;
                        rep1.line15d = (rep1.line13d - rep1.line14d < 0 ? 0 : rep1.line13d - rep1.line14d);
                        rep1.line16d = DataUtil.CompareDoubles(rep1.line15d, 0) ? rep1.line14d - rep1.line13d : 0;
                        rep1.line17d = (rep1.line15d <= rep1.line10d) ? rep1.line10d - rep1.line15d : 0;
                        rep1.line18d = (rep1.line10d <= rep1.line15d) ? rep1.line15d - rep1.line10d : 0;
                    }

                    // Column e exists only for form years from 2003 and ends at line17e; no
                    // line16e or line18e is produced.
                    if (_formYear >= 2003)
                    {
                        rep1.line12e = rep1.line18d;
                        rep1.line13e = rep1.line11e + rep1.line12e;
                        rep1.line14e = rep1.line16d + rep1.line17d;
                        rep1.line15e = (rep1.line13e - rep1.line14e < 0 ? 0 : rep1.line13e - rep1.line14e);
                        rep1.line17e = (rep1.line15e <= rep1.line10e) ? rep1.line10e - rep1.line15e : 0;
                    }


                    // Accepting changes leaves the summary row in the Unchanged state before it is
                    // copied out.
                    _rep.EstPayReport1.AddEstPayReport1Row(rep1);
                    _rep.EstPayReport1.AcceptChanges();

                    // Entry kind 2 registers the calculation table.
                    _IC.PenaltyData.EstimatedPayReports.AddEstimatedPayReportsRow(a, 2);
                    a++;

                    // The title names Part IV from form year 2005 and Part III before that; the
                    // trailing spaces are part of the printed text. The second title reads masked
                    // TIN, ' - ', name, then the period; the TIN and dash are dropped when the
                    // masked TIN is empty.
                    string ctitle1 = @"Supplemental Form 2220 Calculations " + (_formYear >= 2005 ? "(Part IV)           " : "(Part III)           ");
                    string ctitle2 = ((objTin.ToString().Length == 0 ? "" : objTin.ToString() + " - ") + objTPName.ToString() + "   Tax Period: " + oTaxPeriod.ToString());

                    // Only rectype=2 rows become calculation rows, sorted by due date, payment
                    // date, payment number and quarter start. The heading passes below depend on
                    // this order, because they compare each row with the one before it.
                    foreach (DataRow dr in _IC.CompPenOut.p_est_pay.Select("rectype=2", "inst_due,inst_pdate,pymntno,qtrstart"))
                    {
                        TypedDataSets.PenaltyCompOut.p_est_payRow iResult = (TypedDataSets.PenaltyCompOut.p_est_payRow)dr;

                        // Every row repeats both titles so each printed group can show them. The
                        // heading flags start at 0 and are set by the passes below.
                        TypedDataSets.EstRep.EstPayReport1CalcsRow calcsRow = _rep.EstPayReport1Calcs.NewEstPayReport1CalcsRow();
                        calcsRow.ctitle1 = ctitle1;
                        calcsRow.ctitle2 = ctitle2;

                        calcsRow.inst_no = iResult.inst_no;
                        calcsRow.date_head = 0;
                        // Integer dates from the computed output are converted here; perstart and
                        // perend are left unset until the third pass.
                        calcsRow.inst_due = DataUtil.IntDateToDateTime(iResult.inst_due);
                        calcsRow.instamtdue = iResult.instamtdue;
                        calcsRow.inst_pdate = DataUtil.IntDateToDateTime(iResult.inst_pdate);

                        calcsRow.pymntno = iResult.pymntno;
                        calcsRow.pdate_head = 0;
                        calcsRow.inst_pymnt = iResult.inst_pymnt;
                        calcsRow.qtrstart = DataUtil.IntDateToDateTime(iResult.qtrstart);
                        calcsRow.qtrend = DataUtil.IntDateToDateTime(iResult.qtrend);

                        calcsRow.daysinyr = iResult.daysinyr;
                        calcsRow.daysinqtr = iResult.daysinqtr;
                        calcsRow.apr = iResult.apr;
                        calcsRow.nresult = iResult.nresult;

                        // The remaining columns get fixed defaults; only formyear and crelease
                        // vary from build to build.
                        calcsRow.formyear = _formYear;
                        calcsRow.icode = 0;
                        calcsRow.txnamt = 0;
                        calcsRow.cdesc = "";
                        calcsRow.crelease = _release;
                        _rep.EstPayReport1Calcs.AddEstPayReport1CalcsRow(calcsRow);
                    }

                    //' build heading if new installment date and new period
                    int iInstNo = 0;
                    int iPeriodCount = 1;
                    // First pass: sets date_head to 1 on the first row of each run of equal
                    // inst_no, comparing each row with the previous one. With inst_no 1, 1, 2, 2
                    // the flags become 1, 0, 1, 0.
                    foreach (TypedDataSets.EstRep.EstPayReport1CalcsRow drow in _rep.EstPayReport1Calcs)
                    {
                        if (iInstNo != drow.inst_no)
                        {
                            drow.date_head = 1;
                            iInstNo = drow.inst_no;
                        }
                    }

                    //' determine additional headings for dates or period payment/refund

                    iInstNo = 0;
                    iPeriodCount = 1;
                    // Second pass: numbers the payment groups. The counter starts at 1 and goes up
                    // whenever pymntno differs from the previous row's, so the first row already
                    // gets 2 unless its pymntno is 0. With pymntno 1, 1, 2, pdate_head becomes 2,
                    // 2, 3.
                    foreach (TypedDataSets.EstRep.EstPayReport1CalcsRow drow1 in _rep.EstPayReport1Calcs)
                    {
                        if (iInstNo != drow1.pymntno || drow1.pdate_head == 1)
                        {
                            iInstNo = drow1.pymntno;
                            iPeriodCount = iPeriodCount + 1;
                        }

                        drow1.pdate_head = iPeriodCount;

                    }

                    iInstNo = 0;
                    // Third pass: each row's interest period runs from the later of its due date
                    // and quarter start to the earlier of its payment date and quarter end. A due
                    // date after the quarter start becomes perstart, and a payment date before the
                    // quarter end becomes perend. A row whose quarter start converted to
                    // DateTime.MinValue gets null period dates instead.
                    DateTime wPerDate = DateTime.MinValue;
                    foreach (TypedDataSets.EstRep.EstPayReport1CalcsRow rowEstPayReport1Calcs in _rep.EstPayReport1Calcs)
                    {
                        if (rowEstPayReport1Calcs.qtrstart == DateTime.MinValue)
                        {
                            rowEstPayReport1Calcs.SetperstartNull();
                            rowEstPayReport1Calcs.SetperendNull();
                        }
                        else
                        {
                            wPerDate = rowEstPayReport1Calcs.inst_due > rowEstPayReport1Calcs.qtrstart ?
                                        rowEstPayReport1Calcs.inst_due : rowEstPayReport1Calcs.qtrstart;
                            rowEstPayReport1Calcs.perstart = wPerDate;

                            wPerDate = rowEstPayReport1Calcs.inst_pdate < rowEstPayReport1Calcs.qtrend ?
                                        rowEstPayReport1Calcs.inst_pdate : rowEstPayReport1Calcs.qtrend;
                            rowEstPayReport1Calcs.perend = wPerDate;
                        }
                    }

                    // Commits the edits from all three passes before the table is copied.
                    _rep.EstPayReport1Calcs.AcceptChanges();

                    //'build schedule for part 4 of form 2220
                    if (estCorpCalc.ExcNo != 0 && _IC.EstimatedPaymentParts124._epss.ExceptionOverride == false &&
                        estCorpSchedA != null)
                    {
                        // Reached only when ExcNo is nonzero, the calculator's ExceptionOverride
                        // is false and a schedule row exists for the module. Otherwise Rep2 stays
                        // the empty placeholder and no kind-3 entry is listed.
                        _IC.PenaltyData.EstimatedPayReports.AddEstimatedPayReportsRow(a, 3);
                        a++;

                        // The template depends on the form year: 2000 uses EstPayRep2for2000, any
                        // other year up to 2006 uses EstPayRep2for2006, and later years use
                        // EstPayRep2for2007. Clone copies only the columns, so the template tables
                        // inside the data set stay empty.
                        if (_formYear == 2000)
                        {
                            dtRep2 = _rep.EstPayRep2for2000.Clone();
                        }
                        else if (_formYear <= 2006)
                        {
                            dtRep2 = _rep.EstPayRep2for2006.Clone();
                        }
                        else
                        {
                            dtRep2 = _rep.EstPayRep2for2007.Clone();
                        }

                        // The spread lines are recalculated before they are read, because every
                        // lookup below reads the calculator's SchASpreadLines.
                        _IC.EstimatedPaymentParts124._epss.CalculateScheduleA();

                        // Merging into a new typed table gives FindByLineNum lookups keyed on
                        // LineNum, and each line name used below is expected to be present.
                        TypedDataSets.PenaltySystemData.SchASpreadLinesDataTable dtSchASpreadLines = new TypedDataSets.PenaltySystemData.SchASpreadLinesDataTable();
                        dtSchASpreadLines.Merge(_IC.EstimatedPaymentParts124._epss.SchASpreadLines);

                        // Columns are named by line number followed by a period letter from a to
                        // d; the column-blanking method called later relies on that last letter.
                        DataRow dr = dtRep2.NewRow();

                        dr["line1a"] = dtSchASpreadLines.FindByLineNum("line1").HeadOne;
                        dr["line1b"] = dtSchASpreadLines.FindByLineNum("line1").HeadTwo;
                        dr["line1c"] = dtSchASpreadLines.FindByLineNum("line1").HeadThree;
                        dr["line1d"] = dtSchASpreadLines.FindByLineNum("line1").HeadFour;

                        // Lines taken from the stored schedule row, such as these ATaxInc fields,
                        // are stored entries; lines read from the spread table are computed
                        // values.
                        dr["line2a"] = estCorpSchedA.ATaxIncP1;
                        dr["line2b"] = estCorpSchedA.ATaxIncP2;
                        dr["line2c"] = estCorpSchedA.ATaxIncP3;
                        dr["line2d"] = estCorpSchedA.ATaxIncP4;

                        // Spread-table lines use ValueOne to ValueFour for periods a to d; the
                        // lookup is repeated for each column and reads the same row each time.
                        dr["line3a"] = dtSchASpreadLines.FindByLineNum("line3").ValueOne;
                        dr["line3b"] = dtSchASpreadLines.FindByLineNum("line3").ValueTwo;
                        dr["line3c"] = dtSchASpreadLines.FindByLineNum("line3").ValueThree;
                        dr["line3d"] = dtSchASpreadLines.FindByLineNum("line3").ValueFour;

                        dr["line4a"] = dtSchASpreadLines.FindByLineNum("line4").ValueOne;
                        dr["line4b"] = dtSchASpreadLines.FindByLineNum("line4").ValueTwo;
                        dr["line4c"] = dtSchASpreadLines.FindByLineNum("line4").ValueThree;
                        dr["line4d"] = dtSchASpreadLines.FindByLineNum("line4").ValueFour;

                        if (_formYear >= 2007)
                        {
                            dr["line23ba"] = estCorpSchedA.AExtraP1;
                            dr["line23bb"] = estCorpSchedA.AExtraP2;
                            dr["line23bc"] = estCorpSchedA.AExtraP3;
                            dr["line23bd"] = estCorpSchedA.AExtraP4;

                            dr["line23ca"] = dtSchASpreadLines.FindByLineNum("line23c").ValueOne;
                            dr["line23cb"] = dtSchASpreadLines.FindByLineNum("line23c").ValueTwo;
                            dr["line23cc"] = dtSchASpreadLines.FindByLineNum("line23c").ValueThree;
                            dr["line23cd"] = dtSchASpreadLines.FindByLineNum("line23c").ValueFour;
                        }

                        dr["line5a"] = dtSchASpreadLines.FindByLineNum("line5").ValueOne;
                        dr["line5b"] = dtSchASpreadLines.FindByLineNum("line5").ValueTwo;
                        dr["line5c"] = dtSchASpreadLines.FindByLineNum("line5").ValueThree;
                        dr["line5d"] = dtSchASpreadLines.FindByLineNum("line5").ValueFour;

                        dr["line6a"] = estCorpSchedA.AAMTP1;
                        dr["line6b"] = estCorpSchedA.AAMTP2;
                        dr["line6c"] = estCorpSchedA.AAMTP3;
                        dr["line6d"] = estCorpSchedA.AAMTP4;

                        dr["line7a"] = dtSchASpreadLines.FindByLineNum("line7").ValueOne;
                        dr["line7b"] = dtSchASpreadLines.FindByLineNum("line7").ValueTwo;
                        dr["line7c"] = dtSchASpreadLines.FindByLineNum("line7").ValueThree;
                        dr["line7d"] = dtSchASpreadLines.FindByLineNum("line7").ValueFour;

                        dr["line8a"] = estCorpSchedA.ACredP1;
                        dr["line8b"] = estCorpSchedA.ACredP2;
                        dr["line8c"] = estCorpSchedA.ACredP3;
                        dr["line8d"] = estCorpSchedA.ACredP4;

                        dr["line9a"] = dtSchASpreadLines.FindByLineNum("line9").ValueOne;
                        dr["line9b"] = dtSchASpreadLines.FindByLineNum("line9").ValueTwo;
                        dr["line9c"] = dtSchASpreadLines.FindByLineNum("line9").ValueThree;
                        dr["line9d"] = dtSchASpreadLines.FindByLineNum("line9").ValueFour;

                        if (_formYear >= 2007)
                        {
                            dr["line10a"] = dtSchASpreadLines.FindByLineNum("line10").ValueOne;
                            dr["line10b"] = dtSchASpreadLines.FindByLineNum("line10").ValueTwo;
                            dr["line10c"] = dtSchASpreadLines.FindByLineNum("line10").ValueThree;
                            dr["line10d"] = dtSchASpreadLines.FindByLineNum("line10").ValueFour;
                        }

                        dr["line11a"] = dtSchASpreadLines.FindByLineNum("line11").ValueOne;
                        dr["line11b"] = dtSchASpreadLines.FindByLineNum("line11").ValueTwo;
                        dr["line11c"] = dtSchASpreadLines.FindByLineNum("line11").ValueThree;
                        dr["line11d"] = dtSchASpreadLines.FindByLineNum("line11").ValueFour;

                        dr["line12a"] = dtSchASpreadLines.FindByLineNum("line12").ValueOne;
                        dr["line12b"] = dtSchASpreadLines.FindByLineNum("line12").ValueTwo;
                        dr["line12c"] = dtSchASpreadLines.FindByLineNum("line12").ValueThree;
                        dr["line12d"] = dtSchASpreadLines.FindByLineNum("line12").ValueFour;

                        dr["line13a"] = dtSchASpreadLines.FindByLineNum("line13").ValueOne;
                        dr["line13b"] = dtSchASpreadLines.FindByLineNum("line13").ValueTwo;
                        dr["line13c"] = dtSchASpreadLines.FindByLineNum("line13").ValueThree;
                        dr["line13d"] = dtSchASpreadLines.FindByLineNum("line13").ValueFour;

                        dr["line14aa"] = estCorpSchedA.STaxIncA1;
                        dr["line14ab"] = estCorpSchedA.STaxIncA2;
                        dr["line14ac"] = estCorpSchedA.STaxIncA3;
                        dr["line14ad"] = estCorpSchedA.STaxIncA4;

                        dr["line14ba"] = estCorpSchedA.STaxIncB1;
                        dr["line14bb"] = estCorpSchedA.STaxIncB2;
                        dr["line14bc"] = estCorpSchedA.STaxIncB3;
                        dr["line14bd"] = estCorpSchedA.STaxIncB4;

                        dr["line14ca"] = estCorpSchedA.STaxIncC1;
                        dr["line14cb"] = estCorpSchedA.STaxIncC2;
                        dr["line14cc"] = estCorpSchedA.STaxIncC3;
                        dr["line14cd"] = estCorpSchedA.STaxIncC4;

                        dr["line15a"] = estCorpSchedA.STaxIncD1;
                        dr["line15b"] = estCorpSchedA.STaxIncD2;
                        dr["line15c"] = estCorpSchedA.STaxIncD3;
                        dr["line15d"] = estCorpSchedA.STaxIncD4;

                        dr["line16aa"] = estCorpSchedA.STaxIncE1;
                        dr["line16ab"] = estCorpSchedA.STaxIncE2;
                        dr["line16ac"] = estCorpSchedA.STaxIncE3;
                        dr["line16ad"] = estCorpSchedA.STaxIncE4;

                        dr["line16ba"] = estCorpSchedA.STaxIncF1;
                        dr["line16bb"] = estCorpSchedA.STaxIncF2;
                        dr["line16bc"] = estCorpSchedA.STaxIncF3;
                        dr["line16bd"] = estCorpSchedA.STaxIncF4;

                        dr["line16ca"] = estCorpSchedA.STaxIncG1;
                        dr["line16cb"] = estCorpSchedA.STaxIncG2;
                        dr["line16cc"] = estCorpSchedA.STaxIncG3;
                        dr["line16cd"] = estCorpSchedA.STaxIncG4;

                        dr["line17a"] = dtSchASpreadLines.FindByLineNum("line17").ValueOne;
                        dr["line17b"] = dtSchASpreadLines.FindByLineNum("line17").ValueTwo;
                        dr["line17c"] = dtSchASpreadLines.FindByLineNum("line17").ValueThree;
                        dr["line17d"] = dtSchASpreadLines.FindByLineNum("line17").ValueFour;

                        dr["line18a"] = dtSchASpreadLines.FindByLineNum("line18").ValueOne;
                        dr["line18b"] = dtSchASpreadLines.FindByLineNum("line18").ValueTwo;
                        dr["line18c"] = dtSchASpreadLines.FindByLineNum("line18").ValueThree;
                        dr["line18d"] = dtSchASpreadLines.FindByLineNum("line18").ValueFour;

                        dr["line19a"] = dtSchASpreadLines.FindByLineNum("line19").ValueOne;
                        dr["line19b"] = dtSchASpreadLines.FindByLineNum("line19").ValueTwo;
                        dr["line19c"] = dtSchASpreadLines.FindByLineNum("line19").ValueThree;
                        dr["line19d"] = dtSchASpreadLines.FindByLineNum("line19").ValueFour;

                        dr["line20a"] = dtSchASpreadLines.FindByLineNum("line20").ValueOne;
                        dr["line20b"] = dtSchASpreadLines.FindByLineNum("line20").ValueTwo;
                        dr["line20c"] = dtSchASpreadLines.FindByLineNum("line20").ValueThree;
                        dr["line20d"] = dtSchASpreadLines.FindByLineNum("line20").ValueFour;

                        dr["line21a"] = dtSchASpreadLines.FindByLineNum("line21").ValueOne;
                        dr["line21b"] = dtSchASpreadLines.FindByLineNum("line21").ValueTwo;
                        dr["line21c"] = dtSchASpreadLines.FindByLineNum("line21").ValueThree;
                        dr["line21d"] = dtSchASpreadLines.FindByLineNum("line21 ").ValueFour;

                        dr["line22a"] = dtSchASpreadLines.FindByLineNum("line22").ValueOne;
                        dr["line22b"] = dtSchASpreadLines.FindByLineNum("line22").ValueTwo;
                        dr["line22c"] = dtSchASpreadLines.FindByLineNum("line22").ValueThree;
                        dr["line22d"] = dtSchASpreadLines.FindByLineNum("line22").ValueFour;

                        if (_formYear >= 2007)
                        {
                            dr["line9ba"] = estCorpSchedA.SExtraP1;
                            dr["line9bb"] = estCorpSchedA.SExtraP2;
                            dr["line9bc"] = estCorpSchedA.SExtraP3;
                            dr["line9bd"] = estCorpSchedA.SExtraP4;


                            dr["line9ca"] = dtSchASpreadLines.FindByLineNum("line9c").ValueOne;
                            dr["line9cb"] = dtSchASpreadLines.FindByLineNum("line9c").ValueTwo;
                            dr["line9cc"] = dtSchASpreadLines.FindByLineNum("line9c").ValueThree;
                            dr["line9cd"] = dtSchASpreadLines.FindByLineNum("line9c").ValueFour;
                        }

                        dr["line23a"] = dtSchASpreadLines.FindByLineNum("line23").ValueOne;
                        dr["line23b"] = dtSchASpreadLines.FindByLineNum("line23").ValueTwo;
                        dr["line23c"] = dtSchASpreadLines.FindByLineNum("line23").ValueThree;
                        dr["line23d"] = dtSchASpreadLines.FindByLineNum("line23").ValueFour;

                        dr["line24a"] = dtSchASpreadLines.FindByLineNum("line24").ValueOne;
                        dr["line24b"] = dtSchASpreadLines.FindByLineNum("line24").ValueTwo;
                        dr["line24c"] = dtSchASpreadLines.FindByLineNum("line24").ValueThree;

                        dr["line25a"] = dtSchASpreadLines.FindByLineNum("line25").ValueOne;
                        dr["line25b"] = dtSchASpreadLines.FindByLineNum("line25").ValueTwo;
                        dr["line25c"] = dtSchASpreadLines.FindByLineNum("line25").ValueThree;

                        dr["line26a"] = dtSchASpreadLines.FindByLineNum("line26").ValueOne;
                        dr["line26b"] = dtSchASpreadLines.FindByLineNum("line26").ValueTwo;
                        dr["line26c"] = dtSchASpreadLines.FindByLineNum("line26").ValueThree;

                        dr["line27a"] = dtSchASpreadLines.FindByLineNum("line27").ValueOne;
                        dr["line27b"] = dtSchASpreadLines.FindByLineNum("line27").ValueTwo;
                        dr["line27c"] = dtSchASpreadLines.FindByLineNum("line27").ValueThree;

                        dr["line28a"] = dtSchASpreadLines.FindByLineNum("line28").ValueOne;
                        dr["line28b"] = dtSchASpreadLines.FindByLineNum("line28").ValueTwo;
                        dr["line28c"] = dtSchASpreadLines.FindByLineNum("line28").ValueThree;

                        dr["line29a"] = dtSchASpreadLines.FindByLineNum("line29").ValueOne;
                        dr["line29b"] = dtSchASpreadLines.FindByLineNum("line29").ValueTwo;
                        dr["line29c"] = dtSchASpreadLines.FindByLineNum("line29").ValueThree;
                        dr["line29d"] = dtSchASpreadLines.FindByLineNum("line29").ValueFour;

                        dr["line30a"] = estCorpSchedA.SAMTP1;
                        dr["line30b"] = estCorpSchedA.SAMTP2;
                        dr["line30c"] = estCorpSchedA.SAMTP3;
                        dr["line30d"] = estCorpSchedA.SAMTP4;

                        dr["line31a"] = dtSchASpreadLines.FindByLineNum("line31").ValueOne;
                        dr["line31b"] = dtSchASpreadLines.FindByLineNum("line31").ValueTwo;
                        dr["line31c"] = dtSchASpreadLines.FindByLineNum("line31").ValueThree;
                        dr["line31d"] = dtSchASpreadLines.FindByLineNum("line31").ValueFour;

                        dr["line32a"] = estCorpSchedA.SCredP1;
                        dr["line32b"] = estCorpSchedA.SCredP2;
                        dr["line32c"] = estCorpSchedA.SCredP3;
                        dr["line32d"] = estCorpSchedA.SCredP4;

                        dr["line33a"] = dtSchASpreadLines.FindByLineNum("line33").ValueOne;
                        dr["line33b"] = dtSchASpreadLines.FindByLineNum("line33").ValueTwo;
                        dr["line33c"] = dtSchASpreadLines.FindByLineNum("line33").ValueThree;
                        dr["line33d"] = dtSchASpreadLines.FindByLineNum("line33").ValueFour;

                        dr["line34b"] = dtSchASpreadLines.FindByLineNum("line34").ValueTwo;
                        dr["line34c"] = dtSchASpreadLines.FindByLineNum("line34").ValueThree;
                        dr["line34d"] = dtSchASpreadLines.FindByLineNum("line34").ValueFour;

                        dr["line35a"] = dtSchASpreadLines.FindByLineNum("line35").ValueOne;
                        dr["line35b"] = dtSchASpreadLines.FindByLineNum("line35").ValueTwo;
                        dr["line35c"] = dtSchASpreadLines.FindByLineNum("line35").ValueThree;
                        dr["line35d"] = dtSchASpreadLines.FindByLineNum("line35").ValueFour;

                        dr["line36a"] = dtSchASpreadLines.FindByLineNum("line36").ValueOne;
                        dr["line36b"] = dtSchASpreadLines.FindByLineNum("line36").ValueTwo;
                        dr["line36c"] = dtSchASpreadLines.FindByLineNum("line36").ValueThree;
                        dr["line36d"] = dtSchASpreadLines.FindByLineNum("line36").ValueFour;

                        dr["line37a"] = estCorpSchedA.SReqInstP1;
                        dr["line37b"] = estCorpSchedA.SReqInstP2;
                        dr["line37c"] = estCorpSchedA.SReqInstP3;
                        dr["line37d"] = estCorpSchedA.SReqInstP4;

                        dr["line38b"] = dtSchASpreadLines.FindByLineNum("line38").ValueTwo;
                        dr["line38c"] = dtSchASpreadLines.FindByLineNum("line38").ValueThree;
                        dr["line38d"] = dtSchASpreadLines.FindByLineNum("line38").ValueFour;

                        dr["line39a"] = dtSchASpreadLines.FindByLineNum("line39").ValueOne;
                        dr["line39b"] = dtSchASpreadLines.FindByLineNum("line39").ValueTwo;
                        dr["line39c"] = dtSchASpreadLines.FindByLineNum("line39").ValueThree;
                        dr["line39d"] = dtSchASpreadLines.FindByLineNum("line39").ValueFour;


                        if (_formYear == 2000)
                        {
                            dr["line40a"] = dtSchASpreadLines.FindByLineNum("line40").ValueOne;
                            dr["line40b"] = dtSchASpreadLines.FindByLineNum("line40").ValueTwo;
                            dr["line40c"] = dtSchASpreadLines.FindByLineNum("line40").ValueThree;
                            dr["line40d"] = dtSchASpreadLines.FindByLineNum("line40").ValueFour;

                            dr["line41a"] = dtSchASpreadLines.FindByLineNum("line41").ValueOne;
                            dr["line41b"] = dtSchASpreadLines.FindByLineNum("line41").ValueTwo;
                            dr["line41c"] = dtSchASpreadLines.FindByLineNum("line41").ValueThree;
                            dr["line41d"] = dtSchASpreadLines.FindByLineNum("line41").ValueFour;
                        }
                        else
                        {
                            dr["line40a"] = dtSchASpreadLines.FindByLineNum("line40").ValueOne;
                            dr["line40b"] = dtSchASpreadLines.FindByLineNum("line40").ValueTwo;
                            dr["line40c"] = dtSchASpreadLines.FindByLineNum("line40").ValueThree;
                            dr["line40d"] = dtSchASpreadLines.FindByLineNum("line40").ValueFour;
                        }

                        // The other-tax amounts for both sets of periods use their own aothtax and
                        // sothtax column names, whose last letter still marks the period.
                        dr["aothtaxa"] = estCorpSchedA.AOthTaxP1;
                        dr["aothtaxb"] = estCorpSchedA.AOthTaxP2;
                        dr["aothtaxc"] = estCorpSchedA.AOthTaxP3;
                        dr["aothtaxd"] = estCorpSchedA.AOthTaxP4;

                        dr["sothtaxa"] = estCorpSchedA.SOthTaxP1;
                        dr["sothtaxb"] = estCorpSchedA.SOthTaxP2;
                        dr["sothtaxc"] = estCorpSchedA.SOthTaxP3;
                        dr["sothtaxd"] = estCorpSchedA.SOthTaxP4;

                        double dbl = (_IC.EstimatedPaymentParts124._epss.ExcptionCode == 5) ? Math.Min(dtSchASpreadLines.FindByLineNum("line13").ValueOne, dtSchASpreadLines.FindByLineNum("line35").ValueOne) : _IC.EstimatedPaymentParts124._epss.ExcptionCode == 1 ? dtSchASpreadLines.FindByLineNum("line13").ValueOne : dtSchASpreadLines.FindByLineNum("line35").ValueOne;
                        dr["adjinsta"] = dbl;

                        dbl = (_IC.EstimatedPaymentParts124._epss.ExcptionCode == 5) ? Math.Min(dtSchASpreadLines.FindByLineNum("line13").ValueTwo, dtSchASpreadLines.FindByLineNum("line35").ValueTwo) : _IC.EstimatedPaymentParts124._epss.ExcptionCode == 1 ? dtSchASpreadLines.FindByLineNum("line13").ValueTwo : dtSchASpreadLines.FindByLineNum("line35").ValueTwo;
                        dr["adjinstb"] = dbl;

                        dbl = (_IC.EstimatedPaymentParts124._epss.ExcptionCode == 5) ? Math.Min(dtSchASpreadLines.FindByLineNum("line13").ValueThree, dtSchASpreadLines.FindByLineNum("line35").ValueThree) : _IC.EstimatedPaymentParts124._epss.ExcptionCode == 1 ? dtSchASpreadLines.FindByLineNum("line13").ValueThree : dtSchASpreadLines.FindByLineNum("line35").ValueThree;
                        dr["adjinstc"] = dbl;

                        dbl = (_IC.EstimatedPaymentParts124._epss.ExcptionCode == 5) ? Math.Min(dtSchASpreadLines.FindByLineNum("line13").ValueFour, dtSchASpreadLines.FindByLineNum("line35").ValueFour) : _IC.EstimatedPaymentParts124._epss.ExcptionCode == 1 ? dtSchASpreadLines.FindByLineNum("line13").ValueFour : dtSchASpreadLines.FindByLineNum("line35").ValueFour;
                        dr["adjinstd"] = dbl;

                        // The single schedule row is committed, so the table holds one Unchanged
                        // row.
                        dtRep2.Rows.Add(dr);
                        dtRep2.AcceptChanges();
                    }

                    // Blanks the period columns beyond the number of installments. It is skipped
                    // when no schedule row was added, because the blanking reads row 0.
                    if (dtRep2.Rows.Count > 0)
                    {
                        ShortPeriodsColumnFix(dtRep2);
                    }

                    // The copies separate the outputs from the working data set; RptLink is then
                    // added to the copies and never to the EstRep tables.
                    _rep1 = _rep.EstPayReport1.Copy();
                    _rep1Calc = _rep.EstPayReport1Calcs.Copy();
                    _rep2 = dtRep2.Copy();

                    AddRptLink();
                }
                else
                {
                    // Branch for every penalty number other than 101001, using the Ind typed set,
                    // the pi_estpay output and EstPayRep1Ind.
                    TypedDataSets.dsPenEstPayInd.PenEstIndCalcRow estIndCalc;
                    TypedDataSets.dsPenEstPayInd.PenEstIndSchedAIRow estIndSchedAI;

                    estIndCalc = _IC.DMIPenEstPayInd.PenEstIndCalc.FindByModNoPenNo(_modNo, _penNo);
                    estIndSchedAI = _IC.DMIPenEstPayInd.PenEstIndSchedAI.FindByModNo(_modNo);

                    TypedDataSets.EstRep.EstPayRep1IndRow rep1Ind;


                    rep1Ind = _rep.EstPayRep1Ind.NewEstPayRep1IndRow();


	                // Same masking as the other branch, but the masked TIN goes into a single tin
	                // column without splitting.
	                string wMod = _IC.DMIModule.Module.FindByModNo(_modNo).IDNo;

                    objTPName = DataUtil.MaskTPName(_IC.DMIModule.TIN.FindByIDNo(wMod).TPName);
                    objTin = DataUtil.MaskTin(wMod);

                    rep1Ind.TPname = objTPName.ToString();
                    rep1Ind.tin =  objTin.ToString();

                    // The checkbox layout depends on the form year. Through 2002, four boxes show
                    // WaivePart, ExcNo 1 or 11, WithPaidDT and JointRet. From 2003, WaiveEntire is
                    // added first and the rest move down one box, and from 2009 a sixth box shows
                    // SmallBusiness. Each box is 'X' only when its flag equals 1, or for ExcNo
                    // when the value is 1 or 11.
                    if (_formYear <= 2002)
                    {
                        rep1Ind.check1 = estIndCalc.WaivePart == 1 ? "X" : "";
                        rep1Ind.check2 = InList(estIndCalc.ExcNo, new int[] { 1, 11 }) ? "X" : "";
                        rep1Ind.check3 = estIndCalc.WithPaidDT == 1 ? "X" : "";
                        rep1Ind.check4 = estIndCalc.JointRet == 1 ? "X" : "";
                    }
                    else
                    {
                        rep1Ind.check1 = estIndCalc.WaiveEntire == 1 ? "X" : "";
                        rep1Ind.check2 = estIndCalc.WaivePart == 1 ? "X" : "";
                        rep1Ind.check3 = InList(estIndCalc.ExcNo, new int[] { 1, 11 }) ? "X" : "";
                        rep1Ind.check4 = estIndCalc.WithPaidDT == 1 ? "X" : "";
                        rep1Ind.check5 = estIndCalc.JointRet == 1 ? "X" : "";
                        if (_formYear >= 2009)
                        {
                            rep1Ind.check6 = estIndCalc.SmallBusiness == 1 ? "X" : "";
                        }
                    }

                    TypedDataSets.PenaltyCompOut.pi_estpayRow estPay = (TypedDataSets.PenaltyCompOut.pi_estpayRow)(_IC.CompPenOut.pi_estpay.Select("rectype=0")[0]);

                    rep1Ind.line1 = estPay.curryrtax;
                    rep1Ind.line2 = estPay.othtax;

                    // Through 2002, four credits are shown separately and summed; from 2003, only
                    // credits 3 and 4 are summed and the per-credit columns are left unset. All
                    // are negated, so line3tot is zero or negative for non-negative credits.
                    if (_formYear <= 2002)
                    {
                        rep1Ind.line3a = estPay.taxcred1 * -1;
                        rep1Ind.line3b = estPay.taxcred2 * -1;
                        rep1Ind.line3c = estPay.taxcred3 * -1;
                        rep1Ind.line3d = estPay.taxcred4 * -1;
                        rep1Ind.line3tot = (estPay.taxcred1 + estPay.taxcred2 + estPay.taxcred3 + estPay.taxcred4) * -1;
                    }
                    else
                    {
                        rep1Ind.line3tot = (estPay.taxcred3 + estPay.taxcred4) * -1;
                    }

                    rep1Ind.line4 = rep1Ind.line1 + rep1Ind.line2 + rep1Ind.line3tot;
                    rep1Ind.line5 = estPay.sh_subtot;
                    rep1Ind.line6 = estPay.withhold;
                    rep1Ind.line7 = rep1Ind.line4 - estPay.withhold;
                    rep1Ind.line8 = estPay.prioryrtax;
                    rep1Ind.line9 = estPay.totpaydue;

                    // When NRAlien is 1, the installments shift one column to the right. Column a
                    // is zeroed, installment 1 fills b with credelect added, 2 fills c and 3 fills
                    // d; installments 4 and 5 are not read. Otherwise installments 1 to 5 fill
                    // columns a to e, and credelect is added only to installment 1.
                    if (estIndCalc.NRAlien == 1)
                    {
                        //'-------FOREIGN----------
                        if (_IC.CompPenOut.pi_estpay.Select("rectype=1 and inst_no=1").Length > 0)
                        {
                            estPay = (TypedDataSets.PenaltyCompOut.pi_estpayRow)(_IC.CompPenOut.pi_estpay.Select("rectype=1 and inst_no=1")[0]);
                            double wCredits = estPay.credelect;
                            rep1Ind.line18a = 0;
                            rep1Ind.line19a = 0;
                            rep1Ind.line18b = estPay.instamtdue;
                            rep1Ind.line19b = estPay.inst_pymnt + wCredits;
                        }

                        if (_IC.CompPenOut.pi_estpay.Select("rectype=1 and inst_no=2").Length > 0)
                        {
                            estPay = (TypedDataSets.PenaltyCompOut.pi_estpayRow)(_IC.CompPenOut.pi_estpay.Select("rectype=1 and inst_no=2")[0]);
                            rep1Ind.line18c = estPay.instamtdue;
                            rep1Ind.line19c = estPay.inst_pymnt;
                        }

                        if (_IC.CompPenOut.pi_estpay.Select("rectype=1 and inst_no=3").Length > 0)
                        {
                            estPay = (TypedDataSets.PenaltyCompOut.pi_estpayRow)(_IC.CompPenOut.pi_estpay.Select("rectype=1 and inst_no=3")[0]);
                            rep1Ind.line18d = estPay.instamtdue;
                            rep1Ind.line19d = estPay.inst_pymnt;
                        }
                    }
                    else
                    {
                        //'-------NOT FOREIGN---------
                        if (_IC.CompPenOut.pi_estpay.Select("rectype=1 and inst_no=1").Length > 0)
                        {
                            estPay = (TypedDataSets.PenaltyCompOut.pi_estpayRow)(_IC.CompPenOut.pi_estpay.Select("rectype=1 and inst_no=1")[0]);
                            rep1Ind.line18a = estPay.instamtdue;
                            rep1Ind.line19a = estPay.inst_pymnt + estPay.credelect;
                        }
                        if (_IC.CompPenOut.pi_estpay.Select("rectype=1 and inst_no=2").Length > 0)
                        {
                            estPay = (TypedDataSets.PenaltyCompOut.pi_estpayRow)(_IC.CompPenOut.pi_estpay.Select("rectype=1 and inst_no=2")[0]);
                            rep1Ind.line18b = estPay.instamtdue;
                            rep1Ind.line19b = estPay.inst_pymnt;
                        }
                        if (_IC.CompPenOut.pi_estpay.Select("rectype=1 and inst_no=3").Length > 0)
                        {
                            estPay = (TypedDataSets.PenaltyCompOut.pi_estpayRow)(_IC.CompPenOut.pi_estpay.Select("rectype=1 and inst_no=3")[0]);
                            rep1Ind.line18c = estPay.instamtdue;
                            rep1Ind.line19c = estPay.inst_pymnt;
                        }
                        if (_IC.CompPenOut.pi_estpay.Select("rectype=1 and inst_no=4").Length > 0)
                        {
                            estPay = (TypedDataSets.PenaltyCompOut.pi_estpayRow)(_IC.CompPenOut.pi_estpay.Select("rectype=1 and inst_no=4")[0]);
                            rep1Ind.line18d = estPay.instamtdue;
                            rep1Ind.line19d = estPay.inst_pymnt;
                        }
                        if (_IC.CompPenOut.pi_estpay.Select("rectype=1 and inst_no=5").Length > 0)
                        {
                            estPay = (TypedDataSets.PenaltyCompOut.pi_estpayRow)(_IC.CompPenOut.pi_estpay.Select("rectype=1 and inst_no=5")[0]);
                            rep1Ind.line18e = estPay.instamtdue;
                            rep1Ind.line19e = estPay.inst_pymnt;
                        }
                    }

                    if (estIndCalc.NRAlien == 1)
                    {
                        //'---FOREIGN----------

                        rep1Ind.line23a = 0;
                        // Column a has no installment in the shifted layout, so its results are
                        // zero.
                        rep1Ind.line25a = 0;
                        rep1Ind.line26a = 0;


                        rep1Ind.line20b = 0;
                        rep1Ind.line21b = 0;
                        rep1Ind.line22b = 0;
                        rep1Ind.line23b = rep1Ind.line19b;
                        rep1Ind.line25b = (rep1Ind.line23b <= rep1Ind.line18b) ? rep1Ind.line18b - rep1Ind.line23b : 0;
                        rep1Ind.line26b = (rep1Ind.line18b <= rep1Ind.line23b) ? rep1Ind.line23b - rep1Ind.line18b : 0;

                        rep1Ind.line20c = rep1Ind.line26b;
                        rep1Ind.line21c = rep1Ind.line19c + rep1Ind.line20c;
                        rep1Ind.line22c = rep1Ind.line25b;
                        rep1Ind.line23c = (rep1Ind.line21c - rep1Ind.line22c < 0 ? 0 : rep1Ind.line21c - rep1Ind.line22c);
                        rep1Ind.line24c = DataUtil.CompareDoubles(rep1Ind.line23c, 0) ? rep1Ind.line22c - rep1Ind.line21c : 0;

                        rep1Ind.line25c = (rep1Ind.line23c <= rep1Ind.line18c) ? rep1Ind.line18c - rep1Ind.line23c : 0;
                        rep1Ind.line26c = (rep1Ind.line18c <= rep1Ind.line23c) ? rep1Ind.line23c - rep1Ind.line18c : 0;

                        rep1Ind.line20d = rep1Ind.line26c;
                        rep1Ind.line21d = rep1Ind.line19d + rep1Ind.line20d;
                        rep1Ind.line22d = rep1Ind.line24c + rep1Ind.line25c;
                        rep1Ind.line23d = (rep1Ind.line21d - rep1Ind.line22d < 0 ? 0 : rep1Ind.line21d - rep1Ind.line22d);
                        rep1Ind.line24d = DataUtil.CompareDoubles(rep1Ind.line23d, 0) ? rep1Ind.line22d - rep1Ind.line21d : 0;

                        rep1Ind.line25d = (rep1Ind.line23d <= rep1Ind.line18d) ? rep1Ind.line18d - rep1Ind.line23d : 0;
                        rep1Ind.line26d = (rep1Ind.line18d <= rep1Ind.line23d) ? rep1Ind.line23d - rep1Ind.line18d : 0;

                    }
                    else
                    {
                        //'--- NOT FOREIGN---------

                        rep1Ind.line23a = rep1Ind.line19a;
                        // Column a compares due with paid directly: due 600 and paid 450 give
                        // line25a 150 and line26a 0, and the 150 becomes line22b for the next
                        // column.
                        rep1Ind.line25a = (rep1Ind.line23a <= rep1Ind.line18a) ? rep1Ind.line18a - rep1Ind.line23a: 0;
                        rep1Ind.line26a = (rep1Ind.line18a <= rep1Ind.line23a) ? rep1Ind.line23a - rep1Ind.line18a : 0;

                        rep1Ind.line20b = rep1Ind.line26a;
                        rep1Ind.line21b = rep1Ind.line19b + rep1Ind.line20b;
                        rep1Ind.line22b = rep1Ind.line25a;
                        rep1Ind.line23b = (rep1Ind.line21b - rep1Ind.line22b < 0 ? 0 : rep1Ind.line21b - rep1Ind.line22b);
                        rep1Ind.line24b = DataUtil.CompareDoubles(rep1Ind.line23b, 0) ? rep1Ind.line22b - rep1Ind.line21b : 0;

                        rep1Ind.line25b = (rep1Ind.line23b <= rep1Ind.line18b) ? rep1Ind.line18b - rep1Ind.line23b : 0;
                        rep1Ind.line26b = (rep1Ind.line18b <= rep1Ind.line23b) ? rep1Ind.line23b - rep1Ind.line18b : 0;

                        rep1Ind.line20c = rep1Ind.line26b;
                        rep1Ind.line21c = rep1Ind.line19c + rep1Ind.line20c;
                        rep1Ind.line22c = rep1Ind.line24b + rep1Ind.line25b;
                        rep1Ind.line23c = (rep1Ind.line21c - rep1Ind.line22c < 0 ? 0 : rep1Ind.line21c - rep1Ind.line22c);
                        rep1Ind.line24c = DataUtil.CompareDoubles(rep1Ind.line23c, 0) ? rep1Ind.line22c - rep1Ind.line21c : 0;

                        rep1Ind.line25c = (rep1Ind.line23c <= rep1Ind.line18c )? rep1Ind.line18c - rep1Ind.line23c : 0;
                        rep1Ind.line26c = (rep1Ind.line18c <= rep1Ind.line23c) ? rep1Ind.line23c - rep1Ind.line18c : 0;

                        // Column d ends at line25d here. The column e amounts from installment 5
                        // are shown but do not enter the balance.
                        rep1Ind.line20d = rep1Ind.line26c;

                        rep1Ind.line21d = rep1Ind.line19d + rep1Ind.line20d;
                        rep1Ind.line22d = rep1Ind.line24c + rep1Ind.line25c;
                        rep1Ind.line23d = (rep1Ind.line21d - rep1Ind.line22d < 0 ? 0 : rep1Ind.line21d - rep1Ind.line22d);

                        rep1Ind.line25d = (rep1Ind.line23d <= rep1Ind.line18d) ? rep1Ind.line18d - rep1Ind.line23d : 0;
                    }

                    _rep.EstPayRep1Ind.AddEstPayRep1IndRow(rep1Ind);
                    _rep.EstPayRep1Ind.AcceptChanges();

                    // Entry kind 2 registers this branch's calculation table.
                    _IC.PenaltyData.EstimatedPayReports.AddEstimatedPayReportsRow(a, 2);
                    a++;

                    // The title gains '-F' when the chkFarmFish box on the EstimatedPaymentProc
                    // screen is checked, and the same box sets the farmer column on each row. The
                    // second title is the masked TIN (passed through MaskTin when not empty), then
                    // the name, then the period as the year, a slash and the two-digit month.
                    string ctitle1 = @"Supplemental Form 2210" + (_IC.EstimatedPaymentProc.chkFarmFish.Checked ? "-F" : "") + " Calculations";
                    string ctitle2 = ((objTin.ToString().Length == 0 ? "" : DataUtil.MaskTin(objTin.ToString())) + objTPName.ToString() + @"   Tax Period: " + _taxPeriod.Year + @"/" + _taxPeriod.Month.ToString().PadLeft(2, '0'));

                    // Same sorted rectype=2 selection as the other branch; the heading passes
                    // below rely on this sort.
                    foreach (DataRow dr in _IC.CompPenOut.pi_estpay.Select("rectype=2", "inst_due,inst_pdate,pymntno,qtrstart"))
                    {
                        TypedDataSets.PenaltyCompOut.pi_estpayRow iResult = (TypedDataSets.PenaltyCompOut.pi_estpayRow)dr;

                        TypedDataSets.EstRep.EstPayReport1CalcsIndRow calcsRow = _rep.EstPayReport1CalcsInd.NewEstPayReport1CalcsIndRow();
                        calcsRow.ctitle1 = ctitle1;
                        calcsRow.ctitle2 = ctitle2;

                        calcsRow.inst_no = iResult.inst_no;
                        calcsRow.date_head = 0;
                        calcsRow.inst_due = DataUtil.IntDateToDateTime(iResult.inst_due);
                        calcsRow.instamtdue = iResult.instamtdue;
                        calcsRow.inst_pdate = DataUtil.IntDateToDateTime(iResult.inst_pdate);

                        calcsRow.pymntno = iResult.pymntno;
                        calcsRow.pdate_head = 0;
                        calcsRow.inst_pymnt = iResult.inst_pymnt;
                        calcsRow.qtrstart = DataUtil.IntDateToDateTime(iResult.qtrstart);
                        calcsRow.qtrend = DataUtil.IntDateToDateTime(iResult.qtrend);

                        // Dates the output does not supply start as DateTime.MinValue; perstart
                        // and perend are then overwritten or set to null by the third pass.
                        calcsRow.perstart = DateTime.MinValue;

                        calcsRow.perend = DateTime.MinValue;

                        calcsRow.daysinyr = iResult.daysinyr;
                        calcsRow.daysinqtr = iResult.daysinqtr;
                        calcsRow.apr = iResult.apr;
                        calcsRow.nresult = iResult.nresult;

                        calcsRow.formyear = _formYear;
                        calcsRow.icode = 0;
                        calcsRow.trandate = DateTime.MinValue;
                        calcsRow.txnamt = 0;
                        calcsRow.suspdate = DateTime.MinValue;
                        calcsRow.adjdate = DateTime.MinValue;
                        calcsRow.cdesc = "";
                        calcsRow.farmer = (_IC.EstimatedPaymentProc.chkFarmFish.Checked) ? 1 : 0;
                        calcsRow.crelease = _release;
                        _rep.EstPayReport1CalcsInd.AddEstPayReport1CalcsIndRow(calcsRow);
                    }

                    //' build heading if new installment date and new period
                    int iInstNo = 0;
                    int iPeriodCount = 1;
                    // Sets date_head on each change of inst_no, as in the other branch.
                    foreach (TypedDataSets.EstRep.EstPayReport1CalcsIndRow drow in _rep.EstPayReport1CalcsInd)
                    {
                        if (iInstNo != drow.inst_no)
                        {
                            drow.date_head = 1;
                            iInstNo = drow.inst_no;
                        }
                    }

                    //' determine additional headings for dates or period payment/refund

                    iInstNo = 0;
                    iPeriodCount = 1;
                    // Unlike the other branch, a new payment group also starts at every row
                    // flagged by the first pass. With inst_no 1, 2 and pymntno 1, 1, pdate_head
                    // becomes 2, 3, so the first row of each installment begins a new group.
                    foreach (TypedDataSets.EstRep.EstPayReport1CalcsIndRow drow1 in _rep.EstPayReport1CalcsInd)
                    {
                        if (iInstNo != drow1.pymntno || drow1.date_head == 1)
                        {
                            iInstNo = drow1.pymntno;
                            iPeriodCount = iPeriodCount + 1;
                        }

                        drow1.pdate_head = iPeriodCount;

                    }

                    iInstNo = 0;
                    DateTime wPerDate = DateTime.MinValue;

                    // Same period clamping as the other branch: the later of due date and quarter
                    // start, and the earlier of payment date and quarter end.
                    foreach (TypedDataSets.EstRep.EstPayReport1CalcsIndRow rowEstPayReport1Calcs in _rep.EstPayReport1CalcsInd)
                    {
                        if (rowEstPayReport1Calcs.qtrstart == DateTime.MinValue)
                        {
                            rowEstPayReport1Calcs.SetperstartNull();
                            rowEstPayReport1Calcs.SetperendNull();
                        }
                        else
                        {
                            wPerDate = rowEstPayReport1Calcs.inst_due > rowEstPayReport1Calcs.qtrstart ?
                                        rowEstPayReport1Calcs.inst_due : rowEstPayReport1Calcs.qtrstart;
                            rowEstPayReport1Calcs.perstart = wPerDate;

                            wPerDate = rowEstPayReport1Calcs.inst_pdate < rowEstPayReport1Calcs.qtrend ?
                                        rowEstPayReport1Calcs.inst_pdate : rowEstPayReport1Calcs.qtrend;
                            rowEstPayReport1Calcs.perend = wPerDate;
                        }
                    }

                    _rep.EstPayReport1CalcsInd.AcceptChanges();

                    // The same three conditions as in the other branch decide whether the schedule
                    // is built and listed as kind 3.
                    if (estIndCalc.ExcNo != 0 && _IC.EstimatedPaymentParts124._epss.ExceptionOverride == false && estIndSchedAI != null)
                    {
                        _IC.PenaltyData.EstimatedPayReports.AddEstimatedPayReportsRow(a, 3);
                        a++;

                        TypedDataSets.dsPenEstPayInd.PenEstIndSchedAIRow dr  = _IC.DMIPenEstPayInd.PenEstIndSchedAI.FindByModNo(_modNo);

                        // Templates: 2018 and later use EstPayRep2for2018Ind, 2000 uses
                        // EstPayRep2for2000Ind, and all other years use EstPayRep2for2001Ind. The
                        // 2018 check comes first.
                        if (_formYear >= 2018)
                        {
                            dtRep2 = _rep.EstPayRep2for2018Ind.Clone();
                        }
                        else if (_formYear == 2000)
                        {
                            dtRep2 = _rep.EstPayRep2for2000Ind.Clone();
                        }
                        else
                        {
                            dtRep2 = _rep.EstPayRep2for2001Ind.Clone();
                        }

                        // Recalculated right before reading, as in the other branch; the results
                        // are read through SchASpreadLines.
                        _IC.EstimatedPaymentParts124._epss.CalculateScheduleA();

                        // When the calculator leaves SchASpreadLines null, no row is added, and
                        // Rep2 keeps the cloned columns with no rows.
                        if (_IC.EstimatedPaymentParts124._epss.SchASpreadLines != null)
                        {
                            TypedDataSets.PenaltySystemData.SchASpreadLinesDataTable dtSchASpreadLines = new TypedDataSets.PenaltySystemData.SchASpreadLinesDataTable();
                            dtSchASpreadLines.Merge(_IC.EstimatedPaymentParts124._epss.SchASpreadLines);

                            DataRow dr1 = dtRep2.NewRow();

                            if (_formYear >= 2018)
                            {
                                dr1["line1a"] = estIndSchedAI.TaxIncP1;
                                dr1["line1b"] = estIndSchedAI.TaxIncP2;
                                dr1["line1c"] = estIndSchedAI.TaxIncP3;
                                dr1["line1d"] = estIndSchedAI.TaxIncP4;
                                dr1["line2a"] = dtSchASpreadLines.FindByLineNum("line2").ValueOne;
                                dr1["line2b"] = dtSchASpreadLines.FindByLineNum("line2").ValueTwo;
                                dr1["line2c"] = dtSchASpreadLines.FindByLineNum("line2").ValueThree;
                                dr1["line2d"] = dtSchASpreadLines.FindByLineNum("line2").ValueFour;
                                dr1["line3a"] = dtSchASpreadLines.FindByLineNum("line3").ValueOne;
                                dr1["line3b"] = dtSchASpreadLines.FindByLineNum("line3").ValueTwo;
                                dr1["line3c"] = dtSchASpreadLines.FindByLineNum("line3").ValueThree;
                                dr1["line3d"] = dtSchASpreadLines.FindByLineNum("line3").ValueFour;

                                dr1["line4a"] = estIndSchedAI.DedP1;
                                dr1["line4b"] = estIndSchedAI.DedP2;
                                dr1["line4c"] = estIndSchedAI.DedP3;
                                dr1["line4d"] = estIndSchedAI.DedP4;

                                dr1["line5a"] = dtSchASpreadLines.FindByLineNum("line5").ValueOne;
                                dr1["line5b"] = dtSchASpreadLines.FindByLineNum("line5").ValueTwo;
                                dr1["line5c"] = dtSchASpreadLines.FindByLineNum("line5").ValueThree;
                                dr1["line5d"] = dtSchASpreadLines.FindByLineNum("line5").ValueFour;
                                dr1["line6a"] = dtSchASpreadLines.FindByLineNum("line6").ValueOne;
                                dr1["line6b"] = dtSchASpreadLines.FindByLineNum("line6").ValueTwo;
                                dr1["line6c"] = dtSchASpreadLines.FindByLineNum("line6").ValueThree;
                                dr1["line6d"] = dtSchASpreadLines.FindByLineNum("line6").ValueFour;

                                dr1["line7a"] = estIndSchedAI.StanDedP1;
                                dr1["line7b"] = estIndSchedAI.StanDedP2;
                                dr1["line7c"] = estIndSchedAI.StanDedP3;
                                dr1["line7d"] = estIndSchedAI.StanDedP4;

                                dr1["line8a"] = dtSchASpreadLines.FindByLineNum("line8").ValueOne;
                                dr1["line8b"] = dtSchASpreadLines.FindByLineNum("line8").ValueTwo;
                                dr1["line8c"] = dtSchASpreadLines.FindByLineNum("line8").ValueThree;
                                dr1["line8d"] = dtSchASpreadLines.FindByLineNum("line8").ValueFour;
                                dr1["line9a"] = estIndSchedAI.QualBusIncDedP1;
                                dr1["line9b"] = estIndSchedAI.QualBusIncDedP2;
                                dr1["line9c"] = estIndSchedAI.QualBusIncDedP3;
                                dr1["line9d"] = estIndSchedAI.QualBusIncDedP4;
                                dr1["line10a"] = dtSchASpreadLines.FindByLineNum("line10").ValueOne;
                                dr1["line10b"] = dtSchASpreadLines.FindByLineNum("line10").ValueTwo;
                                dr1["line10c"] = dtSchASpreadLines.FindByLineNum("line10").ValueThree;
                                dr1["line10d"] = dtSchASpreadLines.FindByLineNum("line10").ValueFour;
                                dr1["line11a"] = dtSchASpreadLines.FindByLineNum("line11").ValueOne;
                                dr1["line11b"] = dtSchASpreadLines.FindByLineNum("line11").ValueTwo;
                                dr1["line11c"] = dtSchASpreadLines.FindByLineNum("line11").ValueThree;
                                dr1["line11d"] = dtSchASpreadLines.FindByLineNum("line11").ValueFour;
                                dr1["line12a"] = estIndSchedAI.ExOverP1;
                                dr1["line12b"] = estIndSchedAI.ExOverP2;
                                dr1["line12c"] = estIndSchedAI.ExOverP3;
                                dr1["line12d"] = estIndSchedAI.ExOverP4;
                                dr1["line13a"] = dtSchASpreadLines.FindByLineNum("line13").ValueOne;
                                dr1["line13b"] = dtSchASpreadLines.FindByLineNum("line13").ValueTwo;
                                dr1["line13c"] = dtSchASpreadLines.FindByLineNum("line13").ValueThree;
                                dr1["line13d"] = dtSchASpreadLines.FindByLineNum("line13").ValueFour;
                                dr1["line14a"] = dtSchASpreadLines.FindByLineNum("line14").ValueOne;
                                dr1["line14b"] = dtSchASpreadLines.FindByLineNum("line14").ValueTwo;
                                dr1["line14c"] = dtSchASpreadLines.FindByLineNum("line14").ValueThree;
                                dr1["line14d"] = dtSchASpreadLines.FindByLineNum("line14").ValueFour;
                                dr1["line15a"] = dtSchASpreadLines.FindByLineNum("line15").ValueOne;
                                dr1["line15b"] = dtSchASpreadLines.FindByLineNum("line15").ValueTwo;
                                dr1["line15c"] = dtSchASpreadLines.FindByLineNum("line15").ValueThree;
                                dr1["line15d"] = dtSchASpreadLines.FindByLineNum("line15").ValueFour;

                                dr1["line16a"] = estIndSchedAI.OthTaxP1;
                                dr1["line16b"] = estIndSchedAI.OthTaxP2;
                                dr1["line16c"] = estIndSchedAI.OthTaxP3;
                                dr1["line16d"] = estIndSchedAI.OthTaxP4;

                                dr1["line17a"] = dtSchASpreadLines.FindByLineNum("line17").ValueOne;
                                dr1["line17b"] = dtSchASpreadLines.FindByLineNum("line17").ValueTwo;
                                dr1["line17c"] = dtSchASpreadLines.FindByLineNum("line17").ValueThree;
                                dr1["line17d"] = dtSchASpreadLines.FindByLineNum("line17").ValueFour;

                                dr1["line18a"] = estIndSchedAI.CredP1;
                                dr1["line18b"] = estIndSchedAI.CredP2;
                                dr1["line18c"] = estIndSchedAI.CredP3;
                                dr1["line18d"] = estIndSchedAI.CredP4;

                                dr1["line19a"] = dtSchASpreadLines.FindByLineNum("line19").ValueOne;
                                dr1["line19b"] = dtSchASpreadLines.FindByLineNum("line19").ValueTwo;
                                dr1["line19c"] = dtSchASpreadLines.FindByLineNum("line19").ValueThree;
                                dr1["line19d"] = dtSchASpreadLines.FindByLineNum("line19").ValueFour;
                                dr1["line21a"] = dtSchASpreadLines.FindByLineNum("line21").ValueOne;
                                dr1["line21b"] = dtSchASpreadLines.FindByLineNum("line21").ValueTwo;
                                dr1["line21c"] = dtSchASpreadLines.FindByLineNum("line21").ValueThree;
                                dr1["line21d"] = dtSchASpreadLines.FindByLineNum("line21").ValueFour;
                                dr1["line22b"] = dtSchASpreadLines.FindByLineNum("line22").ValueTwo;
                                dr1["line22c"] = dtSchASpreadLines.FindByLineNum("line22").ValueThree;
                                dr1["line22d"] = dtSchASpreadLines.FindByLineNum("line22").ValueFour;
                                dr1["line23a"] = dtSchASpreadLines.FindByLineNum("line23").ValueOne;
                                dr1["line23b"] = dtSchASpreadLines.FindByLineNum("line23").ValueTwo;
                                dr1["line23c"] = dtSchASpreadLines.FindByLineNum("line23").ValueThree;
                                dr1["line23d"] = dtSchASpreadLines.FindByLineNum("line23").ValueFour;

                                dr1["line24a"] = estIndSchedAI.ReqInstP1;
                                dr1["line24b"] = estIndSchedAI.ReqInstP2;
                                dr1["line24c"] = estIndSchedAI.ReqInstP3;
                                dr1["line24d"] = estIndSchedAI.ReqInstP4;

                                dr1["line25b"] = dtSchASpreadLines.FindByLineNum("line25").ValueTwo;
                                dr1["line25c"] = dtSchASpreadLines.FindByLineNum("line25").ValueThree;
                                dr1["line25d"] = dtSchASpreadLines.FindByLineNum("line25").ValueFour;

                                dr1["line26a"] = dtSchASpreadLines.FindByLineNum("line26").ValueOne;
                                dr1["line26b"] = dtSchASpreadLines.FindByLineNum("line26").ValueTwo;
                                dr1["line26c"] = dtSchASpreadLines.FindByLineNum("line26").ValueThree;
                                dr1["line26d"] = dtSchASpreadLines.FindByLineNum("line26").ValueFour;

                                dr1["line27a"] = dtSchASpreadLines.FindByLineNum("line27").ValueOne;
                                dr1["line27b"] = dtSchASpreadLines.FindByLineNum("line27").ValueTwo;
                                dr1["line27c"] = dtSchASpreadLines.FindByLineNum("line27").ValueThree;
                                dr1["line27d"] = dtSchASpreadLines.FindByLineNum("line27").ValueFour;

                                dr1["line28a"] = estIndSchedAI.SelfP1;
                                dr1["line28b"] = estIndSchedAI.SelfP2;
                                dr1["line28c"] = estIndSchedAI.SelfP3;
                                dr1["line28d"] = estIndSchedAI.SelfP4;

                                dr1["line29a"] = dtSchASpreadLines.FindByLineNum("line29").ValueOne;
                                dr1["line29b"] = dtSchASpreadLines.FindByLineNum("line29").ValueTwo;
                                dr1["line29c"] = dtSchASpreadLines.FindByLineNum("line29").ValueThree;
                                dr1["line29d"] = dtSchASpreadLines.FindByLineNum("line29").ValueFour;

                                dr1["line30a"] = estIndSchedAI.SSWageP1;
                                dr1["line30b"] = estIndSchedAI.SSWageP2;
                                dr1["line30c"] = estIndSchedAI.SSWageP3;
                                dr1["line30d"] = estIndSchedAI.SSWageP4;

                                dr1["line31a"] = dtSchASpreadLines.FindByLineNum("line31").ValueOne;
                                dr1["line31b"] = dtSchASpreadLines.FindByLineNum("line31").ValueTwo;
                                dr1["line31c"] = dtSchASpreadLines.FindByLineNum("line31").ValueThree;
                                dr1["line31d"] = dtSchASpreadLines.FindByLineNum("line31").ValueFour;

                                dr1["line32a"] = dtSchASpreadLines.FindByLineNum("line32").ValueOne;
                                dr1["line32b"] = dtSchASpreadLines.FindByLineNum("line32").ValueTwo;
                                dr1["line32c"] = dtSchASpreadLines.FindByLineNum("line32").ValueThree;
                                dr1["line32d"] = dtSchASpreadLines.FindByLineNum("line32").ValueFour;

                                dr1["line33a"] = dtSchASpreadLines.FindByLineNum("line33").ValueOne;
                                dr1["line33b"] = dtSchASpreadLines.FindByLineNum("line33").ValueTwo;
                                dr1["line33c"] = dtSchASpreadLines.FindByLineNum("line33").ValueThree;
                                dr1["line33d"] = dtSchASpreadLines.FindByLineNum("line33").ValueFour;

                                dr1["line34a"] = dtSchASpreadLines.FindByLineNum("line34").ValueOne;
                                dr1["line34b"] = dtSchASpreadLines.FindByLineNum("line34").ValueTwo;
                                dr1["line34c"] = dtSchASpreadLines.FindByLineNum("line34").ValueThree;
                                dr1["line34d"] = dtSchASpreadLines.FindByLineNum("line34").ValueFour;

                                dr1["line35a"] = dtSchASpreadLines.FindByLineNum("line35").ValueOne;
                                dr1["line35b"] = dtSchASpreadLines.FindByLineNum("line35").ValueTwo;
                                dr1["line35c"] = dtSchASpreadLines.FindByLineNum("line35").ValueThree;
                                dr1["line35d"] = dtSchASpreadLines.FindByLineNum("line35").ValueFour;

                                dr1["line36a"] = dtSchASpreadLines.FindByLineNum("line36").ValueOne;
                                dr1["line36b"] = dtSchASpreadLines.FindByLineNum("line36").ValueTwo;
                                dr1["line36c"] = dtSchASpreadLines.FindByLineNum("line36").ValueThree;
                                dr1["line36d"] = dtSchASpreadLines.FindByLineNum("line36").ValueFour;
                            }
                            else if (_formYear == 2000)
                            {
                                dr1["line1a"] = estIndSchedAI.TaxIncP1;
                                dr1["line1b"] = estIndSchedAI.TaxIncP2;
                                dr1["line1c"] = estIndSchedAI.TaxIncP3;
                                dr1["line1d"] = estIndSchedAI.TaxIncP4;
                                dr1["line2a"] = dtSchASpreadLines.FindByLineNum("line2").ValueOne;
                                dr1["line2b"] = dtSchASpreadLines.FindByLineNum("line2").ValueTwo;
                                dr1["line2c"] = dtSchASpreadLines.FindByLineNum("line2").ValueThree;
                                dr1["line2d"] = dtSchASpreadLines.FindByLineNum("line2").ValueFour;
                                dr1["line3a"] = dtSchASpreadLines.FindByLineNum("line3").ValueOne;
                                dr1["line3b"] = dtSchASpreadLines.FindByLineNum("line3").ValueTwo;
                                dr1["line3c"] = dtSchASpreadLines.FindByLineNum("line3").ValueThree;
                                dr1["line3d"] = dtSchASpreadLines.FindByLineNum("line3").ValueFour;

                                dr1["line4a"] = estIndSchedAI.DedP1;
                                dr1["line4b"] = estIndSchedAI.DedP2;
                                dr1["line4c"] = estIndSchedAI.DedP3;
                                dr1["line4d"] = estIndSchedAI.DedP4;

                                dr1["line5a"] = dtSchASpreadLines.FindByLineNum("line5").ValueOne;
                                dr1["line5b"] = dtSchASpreadLines.FindByLineNum("line5").ValueTwo;
                                dr1["line5c"] = dtSchASpreadLines.FindByLineNum("line5").ValueThree;
                                dr1["line5d"] = dtSchASpreadLines.FindByLineNum("line5").ValueFour;
                                dr1["line6a"] = dtSchASpreadLines.FindByLineNum("line6").ValueOne;
                                dr1["line6b"] = dtSchASpreadLines.FindByLineNum("line6").ValueTwo;
                                dr1["line6c"] = dtSchASpreadLines.FindByLineNum("line6").ValueThree;
                                dr1["line6d"] = dtSchASpreadLines.FindByLineNum("line6").ValueFour;

                                dr1["line7a"] = estIndSchedAI.StanDedP1;
                                dr1["line7b"] = estIndSchedAI.StanDedP2;
                                dr1["line7c"] = estIndSchedAI.StanDedP3;
                                dr1["line7d"] = estIndSchedAI.StanDedP4;

                                dr1["line8a"] = dtSchASpreadLines.FindByLineNum("line8").ValueOne;
                                dr1["line8b"] = dtSchASpreadLines.FindByLineNum("line8").ValueTwo;
                                dr1["line8c"] = dtSchASpreadLines.FindByLineNum("line8").ValueThree;
                                dr1["line8d"] = dtSchASpreadLines.FindByLineNum("line8").ValueFour;
                                dr1["line9a"] = dtSchASpreadLines.FindByLineNum("line9").ValueOne;
                                dr1["line9b"] = dtSchASpreadLines.FindByLineNum("line9").ValueTwo;
                                dr1["line9c"] = dtSchASpreadLines.FindByLineNum("line9").ValueThree;
                                dr1["line9d"] = dtSchASpreadLines.FindByLineNum("line9").ValueFour;
                                dr1["line10a"] = dtSchASpreadLines.FindByLineNum("line10").ValueOne;
                                dr1["line10b"] = dtSchASpreadLines.FindByLineNum("line10").ValueTwo;
                                dr1["line10c"] = dtSchASpreadLines.FindByLineNum("line10").ValueThree;
                                dr1["line10d"] = dtSchASpreadLines.FindByLineNum("line10").ValueFour;
                                dr1["line11a"] = dtSchASpreadLines.FindByLineNum("line11").ValueOne;
                                dr1["line11b"] = dtSchASpreadLines.FindByLineNum("line11").ValueTwo;
                                dr1["line11c"] = dtSchASpreadLines.FindByLineNum("line11").ValueThree;
                                dr1["line11d"] = dtSchASpreadLines.FindByLineNum("line11").ValueFour;
                                dr1["line12a"] = dtSchASpreadLines.FindByLineNum("line12").ValueOne;
                                dr1["line12b"] = dtSchASpreadLines.FindByLineNum("line12").ValueTwo;
                                dr1["line12c"] = dtSchASpreadLines.FindByLineNum("line12").ValueThree;
                                dr1["line12d"] = dtSchASpreadLines.FindByLineNum("line12").ValueFour;
                                dr1["line13a"] = dtSchASpreadLines.FindByLineNum("line13").ValueOne;
                                dr1["line13b"] = dtSchASpreadLines.FindByLineNum("line13").ValueTwo;
                                dr1["line13c"] = dtSchASpreadLines.FindByLineNum("line13").ValueThree;
                                dr1["line13d"] = dtSchASpreadLines.FindByLineNum("line13").ValueFour;

                                dr1["line14a"] = estIndSchedAI.OthTaxP1;
                                dr1["line14b"] = estIndSchedAI.OthTaxP2;
                                dr1["line14c"] = estIndSchedAI.OthTaxP3;
                                dr1["line14d"] = estIndSchedAI.OthTaxP4;

                                dr1["line15a"] = dtSchASpreadLines.FindByLineNum("line15").ValueOne;
                                dr1["line15b"] = dtSchASpreadLines.FindByLineNum("line15").ValueTwo;
                                dr1["line15c"] = dtSchASpreadLines.FindByLineNum("line15").ValueThree;
                                dr1["line15d"] = dtSchASpreadLines.FindByLineNum("line15").ValueFour;

                                dr1["line16a"] = estIndSchedAI.CredP1;
                                dr1["line16b"] = estIndSchedAI.CredP2;
                                dr1["line16c"] = estIndSchedAI.CredP3;
                                dr1["line16d"] = estIndSchedAI.CredP4;

                                dr1["line17a"] = dtSchASpreadLines.FindByLineNum("line17").ValueOne;
                                dr1["line17b"] = dtSchASpreadLines.FindByLineNum("line17").ValueTwo;
                                dr1["line17c"] = dtSchASpreadLines.FindByLineNum("line17").ValueThree;
                                dr1["line17d"] = dtSchASpreadLines.FindByLineNum("line17").ValueFour;

                                dr1["line19a"] = dtSchASpreadLines.FindByLineNum("line19").ValueOne;
                                dr1["line19b"] = dtSchASpreadLines.FindByLineNum("line19").ValueTwo;
                                dr1["line19c"] = dtSchASpreadLines.FindByLineNum("line19").ValueThree;
                                dr1["line19d"] = dtSchASpreadLines.FindByLineNum("line19").ValueFour;

                                dr1["line20b"] = dtSchASpreadLines.FindByLineNum("line20").ValueTwo;
                                dr1["line20c"] = dtSchASpreadLines.FindByLineNum("line20").ValueThree;
                                dr1["line20d"] = dtSchASpreadLines.FindByLineNum("line20").ValueFour;

                                dr1["line21a"] = dtSchASpreadLines.FindByLineNum("line21").ValueOne;
                                dr1["line21b"] = dtSchASpreadLines.FindByLineNum("line21").ValueTwo;
                                dr1["line21c"] = dtSchASpreadLines.FindByLineNum("line21").ValueThree;
                                dr1["line21d"] = dtSchASpreadLines.FindByLineNum("line21").ValueFour;

                                dr1["line22a"] = estIndSchedAI.ReqInstP1;
                                dr1["line22b"] = estIndSchedAI.ReqInstP2;
                                dr1["line22c"] = estIndSchedAI.ReqInstP3;
                                dr1["line22d"] = estIndSchedAI.ReqInstP4;

                                dr1["line23b"] = dtSchASpreadLines.FindByLineNum("line23").ValueTwo;
                                dr1["line23c"] = dtSchASpreadLines.FindByLineNum("line23").ValueThree;
                                dr1["line23d"] = dtSchASpreadLines.FindByLineNum("line23").ValueFour;

                                dr1["line24a"] = dtSchASpreadLines.FindByLineNum("line24").ValueOne;
                                dr1["line24b"] = dtSchASpreadLines.FindByLineNum("line24").ValueTwo;
                                dr1["line24c"] = dtSchASpreadLines.FindByLineNum("line24").ValueThree;
                                dr1["line24d"] = dtSchASpreadLines.FindByLineNum("line24").ValueFour;

                                dr1["line25a"] = dtSchASpreadLines.FindByLineNum("line25").ValueOne;
                                dr1["line25b"] = dtSchASpreadLines.FindByLineNum("line25").ValueTwo;
                                dr1["line25c"] = dtSchASpreadLines.FindByLineNum("line25").ValueThree;
                                dr1["line25d"] = dtSchASpreadLines.FindByLineNum("line25").ValueFour;

                                dr1["line26a"] = dtSchASpreadLines.FindByLineNum("line26").ValueOne;
                                dr1["line26b"] = dtSchASpreadLines.FindByLineNum("line26").ValueTwo;
                                dr1["line26c"] = dtSchASpreadLines.FindByLineNum("line26").ValueThree;
                                dr1["line26d"] = dtSchASpreadLines.FindByLineNum("line26").ValueFour;

                                dr1["line27a"] = estIndSchedAI.SelfP1;
                                dr1["line27b"] = estIndSchedAI.SelfP2;
                                dr1["line27c"] = estIndSchedAI.SelfP3;
                                dr1["line27d"] = estIndSchedAI.SelfP4;

                                dr1["line28a"] = dtSchASpreadLines.FindByLineNum("line28").ValueOne;
                                dr1["line28b"] = dtSchASpreadLines.FindByLineNum("line28").ValueTwo;
                                dr1["line28c"] = dtSchASpreadLines.FindByLineNum("line28").ValueThree;
                                dr1["line28d"] = dtSchASpreadLines.FindByLineNum("line28").ValueFour;
                                dr1["line29a"] = estIndSchedAI.SSWageP1;
                                dr1["line29b"] = estIndSchedAI.SSWageP2;
                                dr1["line29c"] = estIndSchedAI.SSWageP3;
                                dr1["line29d"] = estIndSchedAI.SSWageP4;

                                dr1["line30a"] = dtSchASpreadLines.FindByLineNum("line30").ValueOne;
                                dr1["line30b"] = dtSchASpreadLines.FindByLineNum("line30").ValueTwo;
                                dr1["line30c"] = dtSchASpreadLines.FindByLineNum("line30").ValueThree;
                                dr1["line30d"] = dtSchASpreadLines.FindByLineNum("line30").ValueFour;
                                dr1["line31a"] = dtSchASpreadLines.FindByLineNum("line31").ValueOne;
                                dr1["line31b"] = dtSchASpreadLines.FindByLineNum("line31").ValueTwo;
                                dr1["line31c"] = dtSchASpreadLines.FindByLineNum("line31").ValueThree;
                                dr1["line31d"] = dtSchASpreadLines.FindByLineNum("line31").ValueFour;
                                dr1["line32a"] = dtSchASpreadLines.FindByLineNum("line32").ValueOne;
                                dr1["line32b"] = dtSchASpreadLines.FindByLineNum("line32").ValueTwo;
                                dr1["line32c"] = dtSchASpreadLines.FindByLineNum("line32").ValueThree;
                                dr1["line32d"] = dtSchASpreadLines.FindByLineNum("line32").ValueFour;
                                dr1["line33a"] = dtSchASpreadLines.FindByLineNum("line33").ValueOne;
                                dr1["line33b"] = dtSchASpreadLines.FindByLineNum("line33").ValueTwo;
                                dr1["line33c"] = dtSchASpreadLines.FindByLineNum("line33").ValueThree;
                                dr1["line33d"] = dtSchASpreadLines.FindByLineNum("line33").ValueFour;
                                dr1["line34a"] = dtSchASpreadLines.FindByLineNum("line34").ValueOne;
                                dr1["line34b"] = dtSchASpreadLines.FindByLineNum("line34").ValueTwo;
                                dr1["line34c"] = dtSchASpreadLines.FindByLineNum("line34").ValueThree;
                                dr1["line34d"] = dtSchASpreadLines.FindByLineNum("line34").ValueFour;
                                dr1["line35a"] = dtSchASpreadLines.FindByLineNum("line35").ValueOne;
                                dr1["line35b"] = dtSchASpreadLines.FindByLineNum("line35").ValueTwo;
                                dr1["line35c"] = dtSchASpreadLines.FindByLineNum("line35").ValueThree;
                                dr1["line35d"] = dtSchASpreadLines.FindByLineNum("line35").ValueFour;

                            }
                            else
                            {
                                dr1["line1a"] = estIndSchedAI.TaxIncP1;
                                dr1["line1b"] = estIndSchedAI.TaxIncP2;
                                dr1["line1c"] = estIndSchedAI.TaxIncP3;
                                dr1["line1d"] = estIndSchedAI.TaxIncP4;

                                dr1["line2a"] = dtSchASpreadLines.FindByLineNum("line2").ValueOne;
                                dr1["line2b"] = dtSchASpreadLines.FindByLineNum("line2").ValueTwo;
                                dr1["line2c"] = dtSchASpreadLines.FindByLineNum("line2").ValueThree;
                                dr1["line2d"] = dtSchASpreadLines.FindByLineNum("line2").ValueFour;

                                dr1["line3a"] = dtSchASpreadLines.FindByLineNum("line3").ValueOne;
                                dr1["line3b"] = dtSchASpreadLines.FindByLineNum("line3").ValueTwo;
                                dr1["line3c"] = dtSchASpreadLines.FindByLineNum("line3").ValueThree;
                                dr1["line3d"] = dtSchASpreadLines.FindByLineNum("line3").ValueFour;

                                dr1["line4a"] = estIndSchedAI.DedP1;
                                dr1["line4b"] = estIndSchedAI.DedP2;
                                dr1["line4c"] = estIndSchedAI.DedP3;
                                dr1["line4d"] = estIndSchedAI.DedP4;

                                dr1["line5a"] = dtSchASpreadLines.FindByLineNum("line5").ValueOne;
                                dr1["line5b"] = dtSchASpreadLines.FindByLineNum("line5").ValueTwo;
                                dr1["line5c"] = dtSchASpreadLines.FindByLineNum("line5").ValueThree;
                                dr1["line5d"] = dtSchASpreadLines.FindByLineNum("line5").ValueFour;

                                dr1["line6a"] = dtSchASpreadLines.FindByLineNum("line6").ValueOne;
                                dr1["line6b"] = dtSchASpreadLines.FindByLineNum("line6").ValueTwo;
                                dr1["line6c"] = dtSchASpreadLines.FindByLineNum("line6").ValueThree;
                                dr1["line6d"] = dtSchASpreadLines.FindByLineNum("line6").ValueFour;

                                dr1["line7a"] = estIndSchedAI.StanDedP1;
                                dr1["line7b"] = estIndSchedAI.StanDedP2;
                                dr1["line7c"] = estIndSchedAI.StanDedP3;
                                dr1["line7d"] = estIndSchedAI.StanDedP4;

                                dr1["line8a"] = dtSchASpreadLines.FindByLineNum("line8").ValueOne;
                                dr1["line8b"] = dtSchASpreadLines.FindByLineNum("line8").ValueTwo;
                                dr1["line8c"] = dtSchASpreadLines.FindByLineNum("line8").ValueThree;
                                dr1["line8d"] = dtSchASpreadLines.FindByLineNum("line8").ValueFour;

                                dr1["line9a"] = dtSchASpreadLines.FindByLineNum("line9").ValueOne;
                                dr1["line9b"] = dtSchASpreadLines.FindByLineNum("line9").ValueTwo;
                                dr1["line9c"] = dtSchASpreadLines.FindByLineNum("line9").ValueThree;
                                dr1["line9d"] = dtSchASpreadLines.FindByLineNum("line9").ValueFour;

                                dr1["line10a"] = dtSchASpreadLines.FindByLineNum("line10").ValueOne;
                                dr1["line10b"] = dtSchASpreadLines.FindByLineNum("line10").ValueTwo;
                                dr1["line10c"] = dtSchASpreadLines.FindByLineNum("line10").ValueThree;
                                dr1["line10d"] = dtSchASpreadLines.FindByLineNum("line10").ValueFour;

                                dr1["line11a"] = dtSchASpreadLines.FindByLineNum("line11").ValueOne;
                                dr1["line11b"] = dtSchASpreadLines.FindByLineNum("line11").ValueTwo;
                                dr1["line11c"] = dtSchASpreadLines.FindByLineNum("line11").ValueThree;
                                dr1["line11d"] = dtSchASpreadLines.FindByLineNum("line11").ValueFour;

                                dr1["line12a"] = dtSchASpreadLines.FindByLineNum("line12").ValueOne;
                                dr1["line12b"] = dtSchASpreadLines.FindByLineNum("line12").ValueTwo;
                                dr1["line12c"] = dtSchASpreadLines.FindByLineNum("line12").ValueThree;
                                dr1["line12d"] = dtSchASpreadLines.FindByLineNum("line12").ValueFour;

                                dr1["line13a"] = dtSchASpreadLines.FindByLineNum("line13").ValueOne;
                                dr1["line13b"] = dtSchASpreadLines.FindByLineNum("line13").ValueTwo;
                                dr1["line13c"] = dtSchASpreadLines.FindByLineNum("line13").ValueThree;
                                dr1["line13d"] = dtSchASpreadLines.FindByLineNum("line13").ValueFour;

                                dr1["line14a"] = estIndSchedAI.OthTaxP1;
                                dr1["line14b"] = estIndSchedAI.OthTaxP2;
                                dr1["line14c"] = estIndSchedAI.OthTaxP3;
                                dr1["line14d"] = estIndSchedAI.OthTaxP4;

                                dr1["line15a"] = dtSchASpreadLines.FindByLineNum("line15").ValueOne;
                                dr1["line15b"] = dtSchASpreadLines.FindByLineNum("line15").ValueTwo;
                                dr1["line15c"] = dtSchASpreadLines.FindByLineNum("line15").ValueThree;
                                dr1["line15d"] = dtSchASpreadLines.FindByLineNum("line15").ValueFour;

                                dr1["line16a"] = estIndSchedAI.CredP1;
                                dr1["line16b"] = estIndSchedAI.CredP2;
                                dr1["line16c"] = estIndSchedAI.CredP3;
                                dr1["line16d"] = estIndSchedAI.CredP4;

                                dr1["line17a"] = dtSchASpreadLines.FindByLineNum("line17").ValueOne;
                                dr1["line17b"] = dtSchASpreadLines.FindByLineNum("line17").ValueTwo;
                                dr1["line17c"] = dtSchASpreadLines.FindByLineNum("line17").ValueThree;
                                dr1["line17d"] = dtSchASpreadLines.FindByLineNum("line17").ValueFour;

                                dr1["line19a"] = dtSchASpreadLines.FindByLineNum("line19").ValueOne;
                                dr1["line19b"] = dtSchASpreadLines.FindByLineNum("line19").ValueTwo;
                                dr1["line19c"] = dtSchASpreadLines.FindByLineNum("line19").ValueThree;
                                dr1["line19d"] = dtSchASpreadLines.FindByLineNum("line19").ValueFour;

                                dr1["line20b"] = dtSchASpreadLines.FindByLineNum("line20").ValueTwo;
                                dr1["line20c"] = dtSchASpreadLines.FindByLineNum("line20").ValueThree;
                                dr1["line20d"] = dtSchASpreadLines.FindByLineNum("line20").ValueFour;

                                dr1["line21a"] = dtSchASpreadLines.FindByLineNum("line21").ValueOne;
                                dr1["line21b"] = dtSchASpreadLines.FindByLineNum("line21").ValueTwo;
                                dr1["line21c"] = dtSchASpreadLines.FindByLineNum("line21").ValueThree;
                                dr1["line21d"] = dtSchASpreadLines.FindByLineNum("line21").ValueFour;

                                dr1["line22a"] = estIndSchedAI.ReqInstP1;
                                dr1["line22b"] = estIndSchedAI.ReqInstP2;
                                dr1["line22c"] = estIndSchedAI.ReqInstP3;
                                dr1["line22d"] = estIndSchedAI.ReqInstP4;

                                dr1["line23b"] = dtSchASpreadLines.FindByLineNum("line23").ValueTwo;
                                dr1["line23c"] = dtSchASpreadLines.FindByLineNum("line23").ValueThree;
                                dr1["line23d"] = dtSchASpreadLines.FindByLineNum("line23").ValueFour;

                                dr1["line24a"] = dtSchASpreadLines.FindByLineNum("line24").ValueOne;
                                dr1["line24b"] = dtSchASpreadLines.FindByLineNum("line24").ValueTwo;
                                dr1["line24c"] = dtSchASpreadLines.FindByLineNum("line24").ValueThree;
                                dr1["line24d"] = dtSchASpreadLines.FindByLineNum("line24").ValueFour;

                                dr1["line25a"] = dtSchASpreadLines.FindByLineNum("line25").ValueOne;
                                dr1["line25b"] = dtSchASpreadLines.FindByLineNum("line25").ValueTwo;
                                dr1["line25c"] = dtSchASpreadLines.FindByLineNum("line25").ValueThree;
                                dr1["line25d"] = dtSchASpreadLines.FindByLineNum("line25").ValueFour;

                                dr1["line26a"] = estIndSchedAI.SelfP1;
                                dr1["line26b"] = estIndSchedAI.SelfP2;
                                dr1["line26c"] = estIndSchedAI.SelfP3;
                                dr1["line26d"] = estIndSchedAI.SelfP4;

                                dr1["line27a"] = dtSchASpreadLines.FindByLineNum("line27").ValueOne;
                                dr1["line27b"] = dtSchASpreadLines.FindByLineNum("line27").ValueTwo;
                                dr1["line27c"] = dtSchASpreadLines.FindByLineNum("line27").ValueThree;
                                dr1["line27d"] = dtSchASpreadLines.FindByLineNum("line27").ValueFour;

                                dr1["line28a"] = estIndSchedAI.SSWageP1;
                                dr1["line28b"] = estIndSchedAI.SSWageP2;
                                dr1["line28c"] = estIndSchedAI.SSWageP3;
                                dr1["line28d"] = estIndSchedAI.SSWageP4;

                                dr1["line29a"] = dtSchASpreadLines.FindByLineNum("line29").ValueOne;
                                dr1["line29b"] = dtSchASpreadLines.FindByLineNum("line29").ValueTwo;
                                dr1["line29c"] = dtSchASpreadLines.FindByLineNum("line29").ValueThree;
                                dr1["line29d"] = dtSchASpreadLines.FindByLineNum("line29").ValueFour;

                                dr1["line30a"] = dtSchASpreadLines.FindByLineNum("line30").ValueOne;
                                dr1["line30b"] = dtSchASpreadLines.FindByLineNum("line30").ValueTwo;
                                dr1["line30c"] = dtSchASpreadLines.FindByLineNum("line30").ValueThree;
                                dr1["line30d"] = dtSchASpreadLines.FindByLineNum("line30").ValueFour;

                                dr1["line31a"] = dtSchASpreadLines.FindByLineNum("line31").ValueOne;
                                dr1["line31b"] = dtSchASpreadLines.FindByLineNum("line31").ValueTwo;
                                dr1["line31c"] = dtSchASpreadLines.FindByLineNum("line31").ValueThree;
                                dr1["line31d"] = dtSchASpreadLines.FindByLineNum("line31").ValueFour;

                                dr1["line32a"] = dtSchASpreadLines.FindByLineNum("line32").ValueOne;
                                dr1["line32b"] = dtSchASpreadLines.FindByLineNum("line32").ValueTwo;
                                dr1["line32c"] = dtSchASpreadLines.FindByLineNum("line32").ValueThree;
                                dr1["line32d"] = dtSchASpreadLines.FindByLineNum("line32").ValueFour;

                                dr1["line33a"] = dtSchASpreadLines.FindByLineNum("line33").ValueOne;
                                dr1["line33b"] = dtSchASpreadLines.FindByLineNum("line33").ValueTwo;
                                dr1["line33c"] = dtSchASpreadLines.FindByLineNum("line33").ValueThree;
                                dr1["line33d"] = dtSchASpreadLines.FindByLineNum("line33").ValueFour;

                                dr1["line34a"] = dtSchASpreadLines.FindByLineNum("line34").ValueOne;
                                dr1["line34b"] = dtSchASpreadLines.FindByLineNum("line34").ValueTwo;
                                dr1["line34c"] = dtSchASpreadLines.FindByLineNum("line34").ValueThree;
                                dr1["line34d"] = dtSchASpreadLines.FindByLineNum("line34").ValueFour;

                            }

                            dtRep2.Rows.Add(dr1);
                            dr1.AcceptChanges();
                        }
                    }

                    // As in the other branch, copies are taken and RptLink is added; the column
                    // blanking is not applied in this branch, so every period column keeps its
                    // value.
                    _rep1 = _rep.EstPayRep1Ind.Copy();
                    _rep1Calc = _rep.EstPayReport1CalcsInd.Copy();

                    _rep2 = dtRep2.Copy();
                    AddRptLink();
                }

                // Checked after both branches: an empty summary returns -2 before the calculation
                // table is checked.
                if (_rep1.Rows.Count == 0)
                {
                    return -2;
                }

                // When the computed output has no rectype=2 rows, the calculation copy is empty
                // and the result is -3. The tables are still copied, and the report list still
                // holds entries 1 and 2.
                if (_rep1Calc.Rows.Count == 0)
                {
                    return -3;
                }

            return 0;
        }

        /// <summary>
        /// Clears schedule columns for periods beyond the installment count read from the schedule
        /// calculator, setting them to DBNull in row 0 only. With 1 installment, columns ending in
        /// b, c or d are cleared; with 2, those ending in c or d; with 3, those ending in d. Any
        /// other count changes nothing. The table must have at least one row.
        /// </summary>
        private void ShortPeriodsColumnFix(DataTable dtShort)
        {
	        //' blank the columns of the periods beyond the number of installments
	
	        string[] cols = dtShort.Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToArray();
            int colCount = cols.Count();
	        DataRow dr = dtShort.Rows[0];
	
	        // Only the last character of each column name is tested, so any column ending in a
	        // matching letter is cleared, for example line23bc, aothtaxd or adjinstb.
	        for (int i=0;i<colCount;i++)
	        {
		        if (_IC.EstimatedPaymentParts124._epss.NumberOfInstallments == 1 )
		        {
			        string colName = cols[i];
			        int len = colName.Length;
			        if (colName[len - 1] == 'b' || colName[len - 1] == 'c' || colName[len - 1] == 'd' )
			        {
				        dtShort.Rows[0][i] = DBNull.Value;
			        }
		        }
		
		        if (_IC.EstimatedPaymentParts124._epss.NumberOfInstallments == 2 )
		        {
			        string colName = cols[i];
			        int len=colName.Length;
			        if (colName[len - 1] == 'c' || colName[len - 1] == 'd' )
			        {
				        dtShort.Rows[0][i] = DBNull.Value;
			        }
		        }

		        if (_IC.EstimatedPaymentParts124._epss.NumberOfInstallments == 3 )
		        {
			        string colName = cols[i];
			        int len = colName.Length;
			        if (colName[len - 1] == 'd' )
			        {
                        dtShort.Rows[0][i] = DBNull.Value;
			        }
		        }
	
	        }
        }

        /// <summary>
        /// Linear search through Enumerable.Contains, used for the ExcNo checkbox tests, whose
        /// lists hold two or four values.
        /// </summary>
        private bool InList(int item, int[] list)
        {
            return list.Contains(item);
        }

        #endregion
        
    }
}
