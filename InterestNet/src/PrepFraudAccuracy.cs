/*
 * Builds the data table behind an accuracy-related penalty report for one module, penalty and
 * calculation. A caller sets ModNo, PenNo, CalcNo and Penalties, then calls PrepartData, which
 * runs LoadReportTable and keeps its result for dtDet; InterestComponant and Ctitle1 are filled in
 * during that run, so read them only afterwards. LoadReportTable gathers rows from the computed
 * penalty output (frdacc, pen_res), the fraud-penalty override and selection tables and the
 * transcript into one typed table, tagging each row with a section number. It then copies shared
 * headings and dates onto every row, orders by section, flattens to an untyped table and turns
 * DateTime.MinValue dates into DBNull.
 */
#region

using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DMICustomMessageBox;
using TypedDataSets;

#endregion

namespace InterestNet
{
    public class PrepFraudAccuracy : IDisposable
    {
        #region Instance Variables

        /// <summary>
        /// Set by the first Dispose call; Dispose releases nothing else.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Result of the last PrepartData run; null before any run and after a run that found
        /// nothing to report.
        /// </summary>
        private DataTable _rptDet;
        private int _modNo;
        private int _penNo;
        private int _calcNo;
        private int _rmNo;
        /// <summary>
        /// Report heading set in LoadReportTable: the penalty description, plus " - " and the
        /// client name when one exists.
        /// </summary>
        private string _ctitle1;
        /// <summary>
        /// Set to true in LoadReportTable when the penalty code and the last due date fall in one
        /// of its date ranges; nothing in this class sets it back to false.
        /// </summary>
        private bool _interestComponant;
        private IntNetCtrls _IC;
        private InterestNetSingleton.IntNetAppObj _ind;
        /// <summary>
        /// Supplied by the caller; LoadReportTable looks up RetDueDT and RunToDT in it by (ModNo,
        /// PenNo), so it must be set before PrepartData.
        /// </summary>
        private dsModule.PenaltySummaryDataTable _penalties;

        #endregion

        #region

        /// <summary>
        /// Keeps the controls object whose data sets supply every report input, and the application
        /// singleton used for the static description tables.
        /// </summary>
        public PrepFraudAccuracy(IntNetCtrls IC)
        {
            _IC = IC;
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
        }

        #endregion

        #region Dispose Interface Properties

        ///<summary>
        /// Implementation of Dispose according to .Net framework
        ///</summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ///<summary>
        /// To be called from Dispose and Destructor.
        ///</summary>
        ///<param name="disposing">true if called from Dispose, otherwise false.
        /// Determines whether to dispose managed resources or not.</param>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }

        ///<summary>
        /// Destructor
        ///</summary>
        ~PrepFraudAccuracy()
        {
            Dispose(false);
        }

        #endregion

        #region Public Properties

        public int ModNo
        {
            get { return _modNo; }
            set { _modNo = value; }
        }

        public int PenNo
        {
            get { return _penNo; }
            set { _penNo = value; }
        }

        public int CalcNo
        {
            get { return _calcNo; }
            set { _calcNo = value; }
        }

        public int RMNo
        {
            get { return _rmNo; }
            set { _rmNo = value; }
        }

        public dsModule.PenaltySummaryDataTable Penalties
        {
            get { return _penalties; }
            set { _penalties = value; }
        }

        public DataTable dtDet
        {
            get { return _rptDet; }
        }

        public bool InterestComponant
        {
            get { return _interestComponant; }
        }

        public string Ctitle1
        {
            get { return _ctitle1; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns false only when LoadReportTable returned null, which it does after showing its
        /// own message box, so callers need not report the failure again.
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

        #endregion

        #region Private Methods And Functions
        /// <summary>
        /// Rows are added in source order (section 2, then 3, then 0 and 1) and only put in section
        /// order by the final query.
        /// </summary>
        private DataTable LoadReportTable()
        {
            AccuracyRelateReport.AccRelReportDataTable rptData =
                new AccuracyRelateReport.AccRelReportDataTable();
            AccuracyRelateReport.AccRelReportRow drNew;
            PenaltyCompOut.frdaccRow accdr;
            PenaltyCompOut.pen_resRow calcresdr;
            // Ends up holding the due date of the last frdacc row copied; it is the date tested
            // against the interest-component ranges.
            DateTime penloop = DateTime.MinValue;

            // Both checks look at the whole output tables, not just rows for this penalty; a
            // filled table with no row for this PenNo and CalcNo passes.
            if (_IC.CompPenOut.frdacc.Count() == 0)
            {

                DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm,
                    "There is no computed penalty to view.", "No Penalty Computed",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return null;
            }

            if (_IC.CompPenOut.pen_res.Count() == 0)
            {

                DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm,
                    "The data files necessary to run this report do not exist." +
                    "  Try running the computations again.",
                    "Missing Files", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return null;
            }

            // Each frdacc row matching PenNo and CalcNo becomes a section 2 row carrying the due,
            // extension, notice, through and assessment dates plus the rate and interest figures;
            // integer dates are converted by DataUtil.IntDateToDateTime.
            foreach (DataRow dr in _IC.CompPenOut.frdacc
                .Select("pencode=" + _penNo.ToString() + " and pnum=" +
                        _calcNo.ToString()))
            {
                accdr = (PenaltyCompOut.frdaccRow)dr;
                drNew = rptData.NewAccRelReportRow();
                drNew.pencode = accdr.pencode;
                drNew.pnum = accdr.pnum;
                drNew.section = 2;

                drNew.due_date = DataUtil.IntDateToDateTime(accdr.due_date);

                drNew.ext_date = DataUtil.IntDateToDateTime(accdr.ext_date);
                drNew.not_date = DataUtil.IntDateToDateTime(accdr.not_date);
                drNew.thru_date = DataUtil.IntDateToDateTime(accdr.thru_date);
                drNew.taxassdate =
                    DataUtil.IntDateToDateTime(accdr.taxassdate);
                drNew.rate = accdr.rate;
                drNew.adj_tot = accdr.adj_tot;
                drNew.tot_tax = accdr.tot_tax;
                drNew.rate_comp = accdr.rate_comp;
                drNew.int_pre = accdr.int_pre;
                drNew.int_post = accdr.int_post;
                drNew.int_rate = accdr.int_rate;
                drNew.int_comp = accdr.int_comp;
                drNew.penres = accdr.penres;
                drNew.timestamp = "";
                drNew.crelease = "";
                rptData.AddAccRelReportRow(drNew);

                // Overwritten on each pass, so the due date of the last matching row is the one
                // kept.
                penloop = drNew.due_date;

            }

            // Each matching pen_res row becomes a section 3 row with its code, penalty date,
            // amount, code description and suspension and adjustment dates.
            foreach (DataRow dr in _IC.CompPenOut.pen_res
                .Select("pencode=" + _penNo.ToString() + " and pnum=" +
                        _calcNo.ToString()))
            {
                calcresdr = (PenaltyCompOut.pen_resRow)dr;
                drNew = rptData.NewAccRelReportRow();
                drNew.pencode = calcresdr.pencode;
                drNew.pnum = calcresdr.pnum;
                // Section 3 holds the per-transaction penalty results. Section 0 holds the tax
                // adjustments and section 1 the total tax, so sorting by section lists
                // adjustments first.
                drNew.section = 3;
                drNew.icode = calcresdr.icode;
                drNew.trandate =
                    DataUtil.IntDateToDateTime(calcresdr.pen_date);
                drNew.amount = calcresdr.pen_amt;
                drNew.cdesc =
                    DataUtil.TranCodeFiter(calcresdr.icode).sDesc;
                drNew.suspdate =
                    DataUtil.IntDateToDateTime(calcresdr.susp_date);
                drNew.adjdate =
                    DataUtil.IntDateToDateTime(calcresdr.adj_date);
                drNew.timestamp = "";
                drNew.crelease = "";
                rptData.AddAccRelReportRow(drNew);
            }

            // The calculation row keyed by ModNo, PenNo and CalcNo decides whether sections 0 and
            // 1 come from a single override amount or from the selected transcript rows.
            TypedDataSets.dsPenFraud.PenFraudCalcRow calcrow =
                _IC.DMIPenFraud.PenFraudCalc.FindByModNoPenNoCalcNo(_modNo, _penNo,
                    _calcNo);

            // OverAdj of 1 replaces all selected adjustments with one row coded 0, dated OverAdjDT
            // and carrying OverAdjAMT.
            if (calcrow.OverAdj == 1)
            {
                drNew = rptData.NewAccRelReportRow();
                drNew.pencode = calcrow.PenNo;
                drNew.pnum = calcrow.CalcNo;
                drNew.section = 0;
                drNew.icode = 0;
                drNew.trandate = DataUtil.IntDateToDateTime(calcrow.OverAdjDT);
                drNew.amount = calcrow.OverAdjAMT;
                drNew.cdesc = "Tax Adjustments Subject to Penalty Override";
                drNew.timestamp = "";
                drNew.crelease = "";
                rptData.AddAccRelReportRow(drNew);
            }
            else
            {
                // Otherwise each PenFraudTaxAdj row for this calculation names a TxnNo, and the
                // Transcript row with that ModNo and TxnNo supplies the code, date, amount and
                // suspension and adjustment dates.
                var taxadj = _IC.DMIPenFraud.PenFraudTaxAdj.Select("ModNo=" + _modNo.ToString() + " and PenNo=" + _penNo.ToString() + " and CalCNo=" + _calcNo.ToString());
                for (int i = 0; i < taxadj.Length; i++)
                {
                    TypedDataSets.dsPenFraud.PenFraudTaxAdjRow taxadjrow =
                        (TypedDataSets.dsPenFraud.PenFraudTaxAdjRow)
                        taxadj[i];
                    TypedDataSets.dsModule.TranscriptRow tranrow =
                        _IC.DMIModule.Transcript.FindByModNoTxnNo(_modNo,
                            taxadjrow.TxnNo);
                    drNew = rptData.NewAccRelReportRow();
                    drNew.pencode = taxadjrow.PenNo;
                    drNew.pnum = taxadjrow.CalcNo;
                    drNew.section = 0;
                    drNew.icode = tranrow.TranCD;
                    drNew.trandate = DataUtil.IntDateToDateTime(tranrow.TxnDT);
                    drNew.amount = tranrow.TxnAMT;
                    drNew.cdesc =
                        DataUtil.TranCodeFiter(tranrow.TranCD).sDesc;
                    drNew.suspdate = DataUtil.IntDateToDateTime(tranrow.SuspDT);
                    drNew.adjdate = DataUtil.IntDateToDateTime(tranrow.AdjDT);
                    drNew.timestamp = "";
                    drNew.crelease = "";
                    rptData.AddAccRelReportRow(drNew);
                }
            }

            // OverTax of 1 gives one total-tax row dated with the return due date from Penalties
            // instead of the selected transcript rows.
            if (calcrow.OverTax == 1)
            {
                drNew = rptData.NewAccRelReportRow();
                drNew.pencode = calcrow.PenNo;
                drNew.pnum = calcrow.CalcNo;
                drNew.section = 1;
                drNew.icode = 0;
                drNew.trandate = DataUtil.IntDateToDateTime(_penalties.FindByModNoPenNo(_modNo,_penNo).RetDueDT);
                drNew.amount = calcrow.OverTaxAMT;
                drNew.cdesc = "Total Tax Override";
                drNew.timestamp = "";
                drNew.crelease = "";
                rptData.AddAccRelReportRow(drNew);
            }
            else
            {
                // These transcript rows are put in section 1, like the total tax override.
                var taxadj = _IC.DMIPenFraud.PenFraudTotalTax.Select("ModNo=" + _modNo.ToString() + " and PenNo=" + _penNo.ToString() + " and CalCNo=" + _calcNo.ToString());
                for (int i = 0; i < taxadj.Length; i++)
                {
                    TypedDataSets.dsPenFraud.PenFraudTotalTaxRow taxadjrow =
                        (TypedDataSets.dsPenFraud.PenFraudTotalTaxRow)
                        taxadj[i];
                    TypedDataSets.dsModule.TranscriptRow tranrow =
                        _IC.DMIModule.Transcript.FindByModNoTxnNo(_modNo,
                            taxadjrow.TxnNo);
                    drNew = rptData.NewAccRelReportRow();
                    drNew.pencode = taxadjrow.PenNo;
                    drNew.pnum = taxadjrow.CalcNo;
                    drNew.section = 1;
                    drNew.icode = tranrow.TranCD;
                    drNew.trandate = DataUtil.IntDateToDateTime(tranrow.TxnDT);
                    drNew.amount = tranrow.TxnAMT;
                    drNew.cdesc =
                        DataUtil.TranCodeFiter(tranrow.TranCD).sDesc;
                    drNew.suspdate = DataUtil.IntDateToDateTime(tranrow.SuspDT);
                    drNew.adjdate = DataUtil.IntDateToDateTime(tranrow.AdjDT);
                    drNew.timestamp = "";
                    drNew.crelease = "";
                    rptData.AddAccRelReportRow(drNew);
                }
            }

            // Run-to date of this penalty; copied onto every row as taxassdate only when the
            // interest component applies.
            DateTime assdate = DataUtil.IntDateToDateTime(_penalties.FindByModNoPenNo(_modNo,_penNo).RunToDT);

            // && binds tighter than ||, so this reads (102001 and date in the first range) or
            // (103001 and date in the second). Invariant culture parses the literals as
            // month/day/year whatever the user locale. Example: PenNo 103001 with a last due date
            // of 6/15/1985 sets the flag.
            if (_penNo == 102001 &&
                DataUtil.Between<DateTime>(penloop,
                    DateTime.Parse("9/3/1982", CultureInfo.InvariantCulture),
                    DateTime.Parse("9/3/1989", CultureInfo.InvariantCulture)) ||
                _penNo == 103001 &&
                DataUtil.Between<DateTime>(penloop,
                    DateTime.Parse("12/31/1980", CultureInfo.InvariantCulture),
                    DateTime.Parse("1/1/1989", CultureInfo.InvariantCulture)))
            {
                _interestComponant = true;
            }

            // Module row that supplies the ID number, tax type, description and tax period for the
            // second heading.
            dsModule.ModuleRow modrow = _IC.DMIModule.Module.FindByModNo(_modNo);
            _ctitle1 = _ind.StaticINData.DecPenalty.FindByPenCD(_penNo).sDesc;

            // Only the first FileInfo row's client name is used.
            string clientname = _IC.DMIGeneral.FileInfo[0].ClientName;

            if (clientname.Length > 0)
            {
                _ctitle1 += " - " + clientname;
            }

            // Second heading: masked ID, masked taxpayer name, tax type description, an optional "
            // - " module description and the period as year/month. Example: TaxYear 2019 and
            // TaxMonth 3 give "Tax Period: 2019/03".
            string temp = DataUtil.MaskTin(modrow.IDNo) + " " +
                          DataUtil.MaskTPName(_IC.DMIModule.TIN.FindByIDNo(modrow.IDNo)
                              .TPName) + "  " +
                          _ind.StaticINData.TaxType.FindByTaxType(modrow.TaxType).sDesc +
                              (modrow.ModDesc.Length > 0
                                  ? " - " + modrow.ModDesc
                                  : "") +
                          " Tax Period: " + modrow.TaxYear.ToString().PadLeft(4, '0') +
                              "/" + modrow.TaxMonth.ToString().PadLeft(2, '0');

            // The first section 2 row supplies the shared dates, so at least one frdacc row must
            // match PenNo and CalcNo or the [0] index throws.
            AccuracyRelateReport.AccRelReportRow dr0 =
                (AccuracyRelateReport.AccRelReportRow)rptData.Select("section=2")[0];
            // Rows from sections 0, 1 and 3 have no due, extension, notice or through dates of
            // their own, so every row gets the section 2 values and both headings.
            foreach (var dr in rptData)
            {
                dr.ctitle1 = _ctitle1;
                dr.ctitle2 = temp;
                dr.due_date = dr0.due_date;
                dr.ext_date = dr0.ext_date;
                dr.not_date = dr0.not_date;
                dr.thru_date = dr0.thru_date;

                if (_interestComponant)
                {
                    dr.taxassdate = assdate;
                }
            }

            // Marks all added rows unchanged before they are read out.
            rptData.AcceptChanges();

            // OrderBy is stable, so rows in one section keep the order they were added. Each
            // nullable typed column is read only after its Is...Null check, because reading a null
            // typed column throws; nulls become 0, "" or DateTime.MinValue.
            var query = from reprow in rptData
                        orderby reprow.section
                        select new
                        {
                            // Every row gets the same constant title value 1.
                            title = 1,
                            pencode = reprow.pencode,
                            pnum = reprow.pnum,
                            section = reprow.section,
                            ctitle1 = reprow.ctitle1,
                            ctitle2 = reprow.ctitle2,
                            due_date = reprow.due_date,
                            ext_date = reprow.ext_date,
                            not_date = reprow.not_date,
                            thru_date = reprow.thru_date,
                            taxassdate = reprow.IstaxassdateNull()
                                ? DateTime.MinValue
                                : reprow.taxassdate,
                            rate = reprow.IsrateNull()
                                ? 0
                                : reprow.rate,
                            adj_tot = reprow.Isadj_totNull()
                                ? 0
                                : reprow.adj_tot,
                            tot_tax = reprow.Istot_taxNull() ? 0 : reprow.tot_tax,
                            rate_comp = reprow.Israte_compNull()
                                ? 0
                                : reprow.rate_comp,
                            int_pre = reprow.Isint_preNull()
                                ? 0
                                : reprow.int_pre,
                            int_post = reprow.Isint_postNull()
                                ? 0
                                : reprow.int_post,
                            int_rate = reprow.Isint_rateNull()
                                ? 0
                                : reprow.int_rate,
                            int_comp = reprow.Isint_compNull()
                                ? 0
                                : reprow.int_comp,
                            penres = reprow.IspenresNull()
                                ? 0
                                : reprow.penres,
                            icode = reprow.IsicodeNull()
                                ? 0
                                : reprow.icode,
                            trandate = reprow.IstrandateNull()
                                ? DateTime.MinValue
                                : reprow.trandate,
                            amount = reprow.IsamountNull()
                                ? 0
                                : reprow.amount,
                            cdesc = reprow.IscdescNull() ? "" : reprow.cdesc,
                            suspdate = reprow.IssuspdateNull()
                                ? DateTime.MinValue
                                : reprow.suspdate,
                            adjdate = reprow.IsadjdateNull()
                                ? DateTime.MinValue
                                : reprow.adjdate,
                            timestamp = "",
                            crelease = ""
                        };

            // LINQToDataTable supplies the table actually returned; this instance is replaced.
            DataTable dtAccRelRep = new DataTable();
            using (LinqHelper lh = new LinqHelper())
            {
                dtAccRelRep = lh.LINQToDataTable(query);
            }

            // Every DateTime column equal to DateTime.MinValue, including the values substituted
            // for nulls in the query, is set to DBNull.
            dtAccRelRep.TableName = "1";
            foreach (DataRow row in dtAccRelRep.Rows)
            {
                if ((DateTime)row["due_date"] == DateTime.MinValue)
                {
                    row["due_date"] = DBNull.Value;
                }

                if ((DateTime)row["ext_date"] == DateTime.MinValue)
                {
                    row["ext_date"] = DBNull.Value;
                }

                if ((DateTime)row["not_date"] == DateTime.MinValue)
                {
                    row["not_date"] = DBNull.Value;
                }

                if ((DateTime)row["thru_date"] == DateTime.MinValue)
                {
                    row["thru_date"] = DBNull.Value;
                }

                if ((DateTime)row["taxassdate"] == DateTime.MinValue)
                {
                    row["taxassdate"] = DBNull.Value;
                }

                if ((DateTime)row["trandate"] == DateTime.MinValue)
                {
                    row["trandate"] = DBNull.Value;
                }

                if ((DateTime)row["suspdate"] == DateTime.MinValue)
                {
                    row["suspdate"] = DBNull.Value;
                }

                if ((DateTime)row["adjdate"] == DateTime.MinValue)
                {
                    row["adjdate"] = DBNull.Value;
                }
            }
            // Marks the DBNull edits unchanged so the returned table has no pending changes.
            dtAccRelRep.AcceptChanges();
            return dtAccRelRep;
        }
        #endregion
    }
}
