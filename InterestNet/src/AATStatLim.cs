/*
 * Builds and runs a statute-of-limitations report for a list of modules. For each module it adds
 * an RDD row (rep_code 1) and a "From 872" row (rep_code 1), plus one row for each transcript
 * transaction whose code is in one of three fixed lists (rep_code 2 or 3). For those transaction
 * rows, the nested processCyclDate computes cycle and close dates and a highlight flag. RunTool
 * then filters the rows by a system default and adds placeholder rows for modules lacking rep_code
 * 2 or 3 rows. It turns MinValue dates into nulls and hands the table to SetReportRun. The caller
 * sets SystemDefaults, ModuleList, RunTo and PnlOpt before calling RunTool.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ReportingUtils;
using TypedDataSets;
using static TypedDataSets.AccAnalData;

namespace InterestNet
{
    public class AATStatLim : IDisposable
    {
        /// <summary>
        /// Stores the controls object, which supplies module, transcript and TranVal data. Also
        /// captures the singleton instance used for tax-type descriptions, the report root path and
        /// the version string.
        /// </summary>
        public AATStatLim(IntNetCtrls IC)
        {
            _IC = IC;
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
        }

        private bool disposed;
        private IntNetCtrls _IC;
        private InterestNetSingleton.IntNetAppObj _ind;
        private RunColumn _run;
        private Panel _pnlOpt;
        private List<int> _moduleList;
        private int _runTo;
        /// <summary>
        /// Rebuilt from scratch at the start of every RunTool call, so rows never carry over
        /// between runs.
        /// </summary>
        private StatLimTaxDataTable _tax;
        private SystemDefaultsDataTable _systemDefaults;

        #region Disposable Code

        #region IDisposable Members
        public void Dispose()
        {
            //Perform actual dispose
            Dispose(true);

            //Turn off finalization
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Only sets the disposed flag the first time it runs; it releases nothing and does the
        /// same whether called from Dispose or the finalizer.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }

        //Finalize will call Dispose(false)
        ~AATStatLim()
        {
            Dispose(false);
        }
        #endregion

        public RunColumn Run
        {
            get
            {
                return _run;
            }

            set
            {
                _run = value;
            }
        }

        public Panel PnlOpt
        {
            get
            {
                return _pnlOpt;
            }

            set
            {
                _pnlOpt = value;
            }
        }

        public List<int> ModuleList
        {
            get
            {
                return _moduleList;
            }

            set
            {
                _moduleList = value;
            }
        }

        /// <summary>
        /// Integer date converted with DataUtil.IntDateToDateTime wherever it is used: the
        /// runtodate column, the highlight window in processCyclDate and the report header.
        /// </summary>
        public int RunTo
        {
            get
            {
                return _runTo;
            }

            set
            {
                _runTo = value;
            }
        }

        /// <summary>
        /// Must be set before RunTool, whose first line reads the SOLSelectOpt parameter from this
        /// table.
        /// </summary>
        public SystemDefaultsDataTable SystemDefaults
        {
            get
            {
                return _systemDefaults;
            }

            set
            {
                _systemDefaults = value;
            }
        }

        /// <summary>
        /// Returns true once the report has run; failures surface as exceptions rather than a false
        /// result.
        /// </summary>
        public bool RunTool()
        {
            // Zero keeps all rows in the report; any other value keeps only highlighted rows and
            // rep_code 1 rows.
            int IncludeASSD = _systemDefaults.FindByParameter((int)SysDefParams.SOLSelectOpt).IntValue;

            _tax = new StatLimTaxDataTable();

            // Counts modules in list order, so mod_sort preserves the order of ModuleList; a
            // module number listed twice gets two sort values and two sets of rows.
            int Sort = 0;
            foreach (int mod in _moduleList)
            {
                int RepCode = 0;
                // The module number must exist in DMIModule.Module, because modrow is used without
                // a null check.
                dsModule.ModuleRow modrow = _IC.DMIModule.Module.FindByModNo(mod);
                Sort += 1;

                string T = _ind.StaticINData.TaxType.FindByTaxType(modrow.TaxType).sDesc;
                // The month is padded to two digits, so TaxYear 2019 with TaxMonth 3 reads
                // "2019/03".
                string Desc = modrow.IDNo + "  " + modrow.TaxYear + "/" + modrow.TaxMonth.ToString().PadLeft(2, '0') + "   " + T + "  " + modrow.ModDesc;

                //RDD
                dsModule.TranscriptDataTable tab2 = new dsModule.TranscriptDataTable();
                // A copy of this module's transcript rows sorted by RefNo, so every loop below
                // visits transactions in RefNo order.
                tab2.Merge(new DataView(_IC.DMIModule.Transcript, "ModNo=" + mod, "RefNo", DataViewRowState.CurrentRows).ToTable());
                DateTime MaxDtRD = DateTime.MinValue;

                // Only the first TC150 row is used; with none, MaxDtRD stays MinValue and the RDD
                // dates become null later.
                DataRow[] rowsRD = tab2.Select("TranCD=150");
                if (rowsRD.Count() > 0)
                {
                    dsModule.TranscriptRow tran2 = (dsModule.TranscriptRow)rowsRD[0];

                    // An AdjDT of 0 means no adjusted date, so the transaction date is used
                    // instead.
                    if (tran2.AdjDT == 0)
                    {
                        MaxDtRD = DataUtil.IntDateToDateTime(tran2.TxnDT);
                    }
                    else
                    {
                        MaxDtRD = DataUtil.IntDateToDateTime(tran2.AdjDT);
                    }

                    DateTime MaxDt = DateTime.MinValue;
                    if (_IC.DMIProc != null)
                    {
                        // Looks for a TranVal value with code 5001 or 6028 on that TC150
                        // transaction; only the first match counts.
                        DataRow[] rows = _IC.DMIProc.TranVal.Select("ModNo=" + mod + " and TxnNo=" + tran2.TxnNo + " and ValCD in (5001,6028)");
                        // The value must be an eight-digit string read as yyyymmdd; anything else
                        // leaves MaxDt at MinValue, so it cannot win the comparison below.
                        if (rows.Count() > 0 && IsNumeric(rows[0]["sValue"].ToString()) && rows[0]["sValue"].ToString().Length == 8)
                        {
                            string ss = rows[0]["sValue"].ToString();
                            MaxDt = new DateTime(Convert.ToInt32(ss.Substring(0, 4)), Convert.ToInt32(ss.Substring(4, 2)), Convert.ToInt32(ss.Substring(6, 2)));
                        }
                    }

                    // Keeps the later of the TC150 date and the TranVal date.
                    if (MaxDt > MaxDtRD)
                    {
                        MaxDtRD = MaxDt;
                    }
                }

                // On the RDD row, the under and over close dates are the same date.
                RepCode = 1;
                StatLimTaxRow rowTax = _tax.NewStatLimTaxRow();
                rowTax.ModNo = modrow.ModNo;
                rowTax.mod_sort = Sort;
                rowTax.moddesc = Desc;
                rowTax.rep_code = RepCode;
                rowTax.cTitle = "RDD";
                rowTax.under_close_date = MaxDtRD;
                rowTax.over_close_date = MaxDtRD;
                rowTax.runtodate = DataUtil.IntDateToDateTime(_runTo);
                rowTax.title_desc = "(Later of the Return Due Date or the Return Received Date.)";
                _tax.AddStatLimTaxRow(rowTax);

                // Only the first TC560 transaction is examined because of the break, even when it
                // has no usable value.
                DateTime ASSED = DateTime.MinValue;
                if (_IC.DMIProc != null)
                {
                    foreach (dsModule.TranscriptRow row in tab2)
                    {
                        if (row.TranCD == 560)
                        {
                            DataRow[] rows = _IC.DMIProc.TranVal.Select("ModNo=" + mod + " and TxnNo=" + row.TxnNo + " and ValCD in (5039,6023)");
                            if (rows.Count() > 0 && IsNumeric(rows[0]["sValue"].ToString()) && rows[0]["sValue"].ToString().Length == 8)
                            {
                                string ss = rows[0]["sValue"].ToString();
                                // TryParseExact sets ASSED to DateTime.MinValue on a parse
                                // failure, which the next step treats as no date.
                                DateTime.TryParseExact(ss, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out ASSED);
                            }
                            break;
                        }
                    }
                }

                // AddMonths clamps to the last day of the month, so a day 31 moved six months into
                // a 30-day month lands on the 30th.
                DateTime MaxDt872 = ASSED != DateTime.MinValue ? ASSED.AddMonths(6) : DateTime.MinValue;
                RepCode = 1;
                rowTax = _tax.NewStatLimTaxRow();
                rowTax.ModNo = modrow.ModNo;
                rowTax.mod_sort = Sort;
                rowTax.moddesc = Desc;
                rowTax.rep_code = RepCode;
                rowTax.cTitle = "From 872";
                // Only under_close_date is set here, so this row's over_close_date stays null.
                rowTax.under_close_date = MaxDt872;
                rowTax.runtodate = DataUtil.IntDateToDateTime(_runTo);
                rowTax.title_desc = "(ASED Date of TC560 plus six months.)";
                _tax.AddStatLimTaxRow(rowTax);
                int tab1 = 0;
                int tab2A = 0;

                foreach (dsModule.TranscriptRow mrow in tab2)
                {
                    // First rep_code 2 list. Because only rows with Added equal to 0 get in,
                    // rec_source is false on every row built here.
                    if (InList(mrow.TranCD, new int[] { 610, 620, 630, 636, 640, 650, 660, 666, 670, 678, 680, 690, 694, 700, 703, 706 }) && mrow.Added == 0)
                    {
                        tab1++;
                        RepCode = 2;
                        // A new processCyclDate is made per transaction. ProcessDates must run
                        // before UnderClDate, HighLight and CyclDate are read, or they stay
                        // MinValue and 0.
                        processCyclDate p = new processCyclDate(_IC, RepCode, mrow.TxnNo, mod, _runTo);
                        p.ProcessDates();
                        rowTax = _tax.NewStatLimTaxRow();
                        rowTax.ModNo = modrow.ModNo;
                        rowTax.mod_sort = Sort;
                        rowTax.moddesc = Desc;
                        rowTax.rep_code = RepCode;
                        rowTax.TxnNo = mrow.TxnNo;
                        rowTax.rec_source = mrow.Added == 1 ? true : false;
                        rowTax.TranCD = mrow.TranCD;
                        rowTax.tcdesc = DataUtil.TranCodeFiter(mrow.TranCD).sDesc;
                        rowTax.TxnDT = DataUtil.IntDateToDateTime(mrow.TxnDT);
                        rowTax.TxnAMT = mrow.TxnAMT;
                        rowTax.use_incl = mrow.Excluded == 1 ? true : false;
                        rowTax.use_adjdat = DataUtil.IntDateToDateTime(mrow.AdjDT);
                        rowTax.use_blkdat = DataUtil.IntDateToDateTime(mrow.SuspDT);
                        rowTax.RefNo = mrow.RefNo;
                        rowTax.ExcludeCD = mrow.ExcludeCD;
                        // The RefNo text serves as the row title for transaction rows.
                        rowTax.cTitle = mrow.RefNo.ToString();
                        rowTax.under_close_date = p.UnderClDate;
                        rowTax.highlight = p.HighLight;
                        rowTax.runtodate = DataUtil.IntDateToDateTime(_runTo);
                        rowTax.cycle_date = p.CyclDate;
                        _tax.AddStatLimTaxRow(rowTax);
                    }
                    // Second rep_code 2 list, with the same field mapping as above; the two lists
                    // share no codes, so no transaction yields two rows.
                    if (InList(mrow.TranCD, new int[] { 710, 716, 720, 730, 736, 740, 756, 760, 764, 766, 768, 790, 796 }) && mrow.Added == 0)
                    {
                        tab1++;
                        RepCode = 2;
                        processCyclDate p = new processCyclDate(_IC, RepCode, mrow.TxnNo, mod, _runTo);
                        p.ProcessDates();
                        rowTax = _tax.NewStatLimTaxRow();
                        rowTax.ModNo = modrow.ModNo;
                        rowTax.mod_sort = Sort;
                        rowTax.moddesc = Desc;
                        rowTax.rep_code = RepCode;
                        rowTax.TxnNo = mrow.TxnNo;
                        rowTax.rec_source = mrow.Added == 1 ? true : false;
                        rowTax.TranCD = mrow.TranCD;
                        rowTax.tcdesc = DataUtil.TranCodeFiter(mrow.TranCD).sDesc;
                        rowTax.TxnDT = DataUtil.IntDateToDateTime(mrow.TxnDT);
                        rowTax.TxnAMT = mrow.TxnAMT;
                        rowTax.use_incl = mrow.Excluded == 1 ? true : false;
                        rowTax.use_adjdat = DataUtil.IntDateToDateTime(mrow.AdjDT);
                        rowTax.use_blkdat = DataUtil.IntDateToDateTime(mrow.SuspDT);
                        rowTax.RefNo = mrow.RefNo;
                        rowTax.ExcludeCD = mrow.ExcludeCD;
                        rowTax.cTitle = mrow.RefNo.ToString();
                        rowTax.under_close_date = p.UnderClDate;
                        rowTax.highlight = p.HighLight;
                        rowTax.runtodate = DataUtil.IntDateToDateTime(_runTo);
                        rowTax.cycle_date = p.CyclDate;
                        _tax.AddStatLimTaxRow(rowTax);
                    }
                    // rep_code 3 rows carry the 72-month result in over_close_date instead of
                    // under_close_date.
                    if (InList(mrow.TranCD, new int[] { 820, 824, 826, 840, 846, 849, 850, 856, 876, 890, 896, 1003, 1004 }) && mrow.Added == 0)
                    {
                        tab2A++;
                        RepCode = 3;
                        processCyclDate p = new processCyclDate(_IC, RepCode, mrow.TxnNo, mod, _runTo);
                        p.ProcessDates();
                        rowTax = _tax.NewStatLimTaxRow();
                        rowTax.ModNo = modrow.ModNo;
                        rowTax.mod_sort = Sort;
                        rowTax.moddesc = Desc;
                        rowTax.rep_code = RepCode;
                        rowTax.TxnNo = mrow.TxnNo;
                        rowTax.rec_source = mrow.Added == 1 ? true : false;
                        rowTax.TranCD = mrow.TranCD;
                        rowTax.tcdesc = DataUtil.TranCodeFiter(mrow.TranCD).sDesc;
                        rowTax.TxnDT = DataUtil.IntDateToDateTime(mrow.TxnDT);
                        rowTax.TxnAMT = mrow.TxnAMT;
                        rowTax.use_incl = mrow.Excluded == 1 ? true : false;
                        rowTax.use_adjdat = DataUtil.IntDateToDateTime(mrow.AdjDT);
                        rowTax.use_blkdat = DataUtil.IntDateToDateTime(mrow.SuspDT);
                        rowTax.RefNo = mrow.RefNo;
                        rowTax.ExcludeCD = mrow.ExcludeCD;
                        rowTax.cTitle = mrow.RefNo.ToString();
                        rowTax.over_close_date = p.Overcldate;
                        rowTax.highlight = p.HighLight;
                        rowTax.runtodate = DataUtil.IntDateToDateTime(_runTo);
                        rowTax.cycle_date = p.CyclDate;
                        _tax.AddStatLimTaxRow(rowTax);
                    }
                }
            }
            // Commits the added rows so the CurrentRows DataView below sees them as unchanged
            // rows.
            _tax.AcceptChanges();
            StatLimTaxDataTable dataView3 = new StatLimTaxDataTable();
            if (IncludeASSD == 0)
            {
                dataView3.Merge(new DataView(_tax, "", "mod_sort,rep_code,RefNo,TxnDT", DataViewRowState.CurrentRows).ToTable());
            }
            else
            {
                // Filtered mode: highlighted transaction rows and all rep_code 1 rows, in the same
                // sort order as the unfiltered branch.
                dataView3.Merge(new DataView(_tax, "highlight=1 or rep_code=1", "mod_sort,rep_code,RefNo,TxnDT", DataViewRowState.CurrentRows).ToTable());
                foreach (StatLimTaxRow row3 in dataView3)
                {
                    // Highlight is cleared on the kept rows, so in this mode no row is flagged in
                    // the report.
                    row3.highlight = 0;
                }
            }
            StatLimStartDataTable table2 = new StatLimStartDataTable();
            // Each module's RDD row is checked once; its "From 872" row is the module's other
            // rep_code 1 row, so the placeholders are not added twice.
            foreach (DataRow row5 in dataView3.Select("rep_code=1 and cTitle='RDD'", "mod_sort"))
            {
                StatLimTaxRow row2 = (StatLimTaxRow)row5;
                if (dataView3.Select("ModNo=" + row2.ModNo + " and rep_code=2").Length == 0)
                {
                    // A module with no rep_code 2 row after filtering gets a placeholder for that
                    // section; TxnNo falls back to 0 when the RDD row has none.
                    table2.AddStatLimStartRow(row2.ModNo, row2.mod_sort, 2, row2.IsTxnNoNull() ? 0 : row2.TxnNo);
                }
                if (dataView3.Select("ModNo=" + row2.ModNo + " and rep_code=3").Length == 0)
                {
                    table2.AddStatLimStartRow(row2.ModNo, row2.mod_sort, 3, row2.IsTxnNoNull() ? 0 : row2.TxnNo);
                }
            }
            dataView3.AcceptChanges();
            // Placeholder rows are added with empty text, zeros and MinValue dates, differing only
            // in the "-998" or "-999" string chosen by IncludeASSD.
            foreach (StatLimStartRow row4 in table2)
            {
                if (IncludeASSD == 0)
                {
                    dataView3.AddStatLimTaxRow(row4.ModNo, row4.mod_sort, "", row4.rep_code, 0, false, 0, "", DateTime.MinValue, 0L, false, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, 0, 0, "-998", DateTime.MinValue, DateTime.MinValue, 0, 0, DataUtil.IntDateToDateTime(_runTo), DateTime.MinValue, "");
                }
                else
                {
                    dataView3.AddStatLimTaxRow(row4.ModNo, row4.mod_sort, "", row4.rep_code, 0, false, 0, "", DateTime.MinValue, 0L, false, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, 0, 0, "-999", DateTime.MinValue, DateTime.MinValue, 0, 0, DataUtil.IntDateToDateTime(_runTo), DateTime.MinValue, "");
                }
            }
            dataView3.AcceptChanges();
            StatLimTaxDataTable dataView = new StatLimTaxDataTable();
            // Re-sorts after the placeholders are appended, so they sit inside their module and
            // rep_code group.
            dataView.Merge(new DataView(dataView3, "", "mod_sort,rep_code,RefNo,TxnDT", DataViewRowState.CurrentRows).ToTable());
            // RptLink is set to 1 on every row.
            dataView.Columns.Add("RptLink", typeof(int));
            foreach (StatLimTaxRow row in dataView)
            {
                row["RptLink"] = 1;
                // MinValue serves as the "no date" marker throughout and is turned into DBNull
                // here. For example, a module without a TC150 gets null RDD dates rather than the
                // minimum date.
                if (!row.IsTxnDTNull() && row.TxnDT == DateTime.MinValue)
                {
                    row.SetTxnDTNull();
                }
                if (!row.Isuse_adjdatNull() && row.use_adjdat == DateTime.MinValue)
                {
                    row.Setuse_adjdatNull();
                }
                if (!row.Isuse_blkdatNull() && row.use_blkdat == DateTime.MinValue)
                {
                    row.Setuse_blkdatNull();
                }
                if (!row.Isint_dateNull() && row.int_date == DateTime.MinValue)
                {
                    row.Setint_dateNull();
                }
                if (!row.Isunder_close_dateNull() && row.under_close_date == DateTime.MinValue)
                {
                    row.Setunder_close_dateNull();
                }
                if (!row.Isover_close_dateNull() && row.over_close_date == DateTime.MinValue)
                {
                    row.Setover_close_dateNull();
                }
                if (!row.IsruntodateNull() && row.runtodate == DateTime.MinValue)
                {
                    row.SetruntodateNull();
                }
                if (!row.Iscycle_dateNull() && row.cycle_date == DateTime.MinValue)
                {
                    row.Setcycle_dateNull();
                }
            }
            // The table is named "1" before it is handed to the report as dtDet.
            dataView.TableName = "1";
            dataView.AcceptChanges();
            SetReportRun report = new SetReportRun(_IC.MainFrm)
            {
                ReleaseString = _ind.ExecutingAssemblyVersion
            };
            report.GetHdrTable();
            report.dtDet = dataView;
            report.ReportTitle = "Basic Statute of Limitations Report";
            report.ReportFileName = _ind.Root + @"\stat_lim.rpt";
            report.ReportOutPanel = _pnlOpt;
            // Takes the client name from the first FileInfo row, so that table must hold at least
            // one row.
            report.HDR1 = _IC.DMIGeneral.FileInfo[0].ClientName;
            report.HDR2 = "Basic Statute of Limitations Report";
            report.HDR3 = "(Computed Through " + DataUtil.IntDateToDateTime(_runTo).ToShortDateString();
            report.SetCopyRight = ReportingUtils.ReportCopyright.Basic;

            // The report object is disposed right after RunReport returns.
            report.RunReport();
            report.Dispose();
            return true;
        }

        /// <summary>
        /// Linear membership test over the small transaction-code arrays.
        /// </summary>
        private bool InList(int item, int[] list)
        {
            return list.Contains(item);
        }

        /// <summary>
        /// Accepts only digits with an optional leading minus sign. "2019" and "-5" pass, "12a" and
        /// "" fail, and a lone "-" passes because its remainder is empty.
        /// </summary>
        private bool IsNumeric(string str)
        {
            System.Text.RegularExpressions.Regex oRegEx = new System.Text.RegularExpressions.Regex("[^0-9]");
            if (str.Length > 0)
            {
                if (str.Substring(0, 1) == "-")
                {
                    return !oRegEx.IsMatch(str.Substring(1));
                }
                return !oRegEx.IsMatch(str);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Computes the dates for one transcript transaction. Results are read through the
        /// properties after ProcessDates; before that, dates are MinValue and HighLight is 0.
        /// </summary>
        private class processCyclDate
        {
            private IntNetCtrls _IC;
            private int _repCode;
            private int _txnNo;
            private int _modNo;
            private int _highlight;
            private DateTime _runTo;
            private DateTime _cyclDate = DateTime.MinValue;
            private DateTime _underClDate = DateTime.MinValue;
            private DateTime _overClDate = DateTime.MinValue;

            public processCyclDate(IntNetCtrls IC, int repCode, int TxnNo, int ModNo, int runTo)
            {
                _repCode = repCode;
                _IC = IC;
                _txnNo = TxnNo;
                _modNo = ModNo;
                _runTo = DataUtil.IntDateToDateTime(runTo);
            }

            public DateTime CyclDate
            {
                get
                {
                    return _cyclDate;
                }
            }

            public DateTime UnderClDate
            {
                get
                {
                    return _underClDate;
                }
            }

            public DateTime Overcldate
            {
                get
                {
                    return _overClDate;
                }
            }

            public int HighLight
            {
                get
                {
                    return _highlight;
                }
            }

            /// <summary>
            /// Returns false and leaves all results at their defaults when DMIProc is absent;
            /// otherwise fills them according to _repCode and returns true.
            /// </summary>
            public bool ProcessDates()
            {
                if (_IC.DMIProc == null)
                {
                    return false;
                }
                // The transaction must exist in the full transcript table, because row is
                // dereferenced below without a check.
                dsModule.TranscriptRow row = _IC.DMIModule.Transcript.FindByModNoTxnNo(_modNo, _txnNo);

                DateTime StrtCyl = DateTime.MinValue;
                DateTime AstdCyl = DateTime.MinValue;
                DateTime MaxDt = DateTime.MinValue;
                string sCycl = "";

                // The cycle number comes from the first TranVal value with code 4000 or 6026; with
                // none, sCycl stays empty.
                DataRow[] rows = _IC.DMIProc.TranVal.Select("ModNo=" + _modNo + " and TxnNo=" + _txnNo + " and ValCD in (4000,6026) ");
                if (rows.Count() > 0)
                {
                    sCycl = rows[0]["sValue"].ToString();
                }
                StaticINData.CyclesRow cycl = null;
                // The lookup is repeated only when a matching cycle row exists; the start date
                // then seeds both dates.
                if (InterestNetSingleton.IntNetAppObj.Instance.StaticINData.Cycles.FindByCycleNo(convertCycl(sCycl)) != null)
                {
                    cycl = InterestNetSingleton.IntNetAppObj.Instance.StaticINData.Cycles.FindByCycleNo(convertCycl(sCycl));
                    StrtCyl = DataUtil.IntDateToDateTime(cycl.StartDate);
                    AstdCyl = DataUtil.IntDateToDateTime(cycl.StartDate);
                }
                // With no matching cycle, the transaction date is used as the cycle start.
                StrtCyl = StrtCyl > DateTime.MinValue ? StrtCyl : DataUtil.IntDateToDateTime(row.TxnDT);
                // AstdCyl is reassigned here, so the reported cycle date always equals the start
                // date actually used, including the fallback.
                AstdCyl = StrtCyl;

                int[] cycl1 = new int[] { 610, 620, 630, 640, 650, 660, 670, 680, 690 };
                int[] cycl2 = new int[] { 840, 846, 849 };

                // For rep_code 2, codes in cycl1 count 24 months from their own transaction date;
                // all other codes count 24 months from the cycle start.
                if (_repCode == 2)
                {
                    if (cycl1.Contains(row.TranCD))
                    {
                        DateTime dub = DataUtil.IntDateToDateTime(row.TxnDT);
                        MaxDt = dub.AddMonths(24);
                    }
                    else
                    {
                        MaxDt = StrtCyl.AddMonths(24);
                    }
                    _cyclDate = AstdCyl;
                    _underClDate = MaxDt;
                    // The highlight window runs from one month before to six months after the
                    // run-to date. With a run-to in month M, close dates from M−1 through M+6 are
                    // flagged, subject to how DataUtil.Between treats the ends.
                    if (DataUtil.Between(_underClDate, _runTo.AddMonths(-1), _runTo.AddMonths(6)))
                    {
                        _highlight = 1;
                    }
                }
                else if (_repCode == 3)
                {
                    // For rep_code 3, codes 840, 846 and 849 count 72 months from their
                    // transaction date; the rest count 72 months from the cycle start.
                    if (cycl2.Contains(row.TranCD))
                    {
                        MaxDt = DataUtil.IntDateToDateTime(row.TxnDT).AddMonths(72);
                    }
                    else
                    {
                        MaxDt = StrtCyl.AddMonths(72);
                    }
                    _cyclDate = AstdCyl;
                    _overClDate = MaxDt;
                    if (DataUtil.Between(_overClDate, _runTo.AddMonths(-1), _runTo.AddMonths(6)))
                    {
                        _highlight = 1;
                    }
                }
                return true;
            }

            /// <summary>
            /// Any string Convert.ToInt32 rejects, such as empty, non-numeric or out-of-range,
            /// becomes 0.
            /// </summary>
            private int convertCycl(string cycl)
            {
                try
                {
                    return Convert.ToInt32(cycl);
                }
                catch
                {
                    return 0;
                }
            }
        }
    }
}
