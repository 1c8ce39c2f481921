/*
 * Builds the Return Due Date Information report for the modules in ModuleList. RunTool stops with
 * a message when processing data is absent. For each module it derives a return date from the
 * first transaction code 150 row and an extension date from the first transaction code 460 row,
 * preferring TranVal values when they exist. Each module adds one base row with sub_grp 1, and
 * withholding modules also add one sub_grp 2 row per abstract. The rows are sorted by a LINQ
 * query, converted to a DataTable, have DateTime.MinValue dates replaced with DBNull, and are
 * rendered through SetReportRun into PnlOpt.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DMICustomMessageBox;
using System.Linq;
using System.Data;
using ReportingUtils;
using TypedDataSets;

namespace InterestNet
{
    public class AATRDDRep : IDisposable
    {
        private bool disposed = false;
        private IntNetCtrls _IC;
       
        private InterestNetSingleton.IntNetAppObj _ind;
        private RunColumn _run;
        private Panel _pnlOpt;
        private List<int> _moduleList;
        private int _runTo;
        /// <summary>
        /// Rebuilt on every RunTool call.
        /// </summary>
        private AccAnalData.RDDReportDataTable _rdd;

        public AATRDDRep(IntNetCtrls IC)
        {
            _IC = IC;
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                // Indicate that the instance has been disposed.
                disposed = true;
            }
        }

        ~AATRDDRep()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }

        #region Properties

        // If call allows to be run for either Statements or general reports
        // Reports written for Statements must:
        // 1 - Have reports assigned to module with type code (rptType = 4)
        // 2 - Have 'AAS' in subtype code (xsubType)
        // See ReportUpd.aspx to assign subtype
        //------------------------------
        public RunColumn Run
        {
            get { return _run; }
            set { _run = value; }
        }
        public Panel PnlOpt
        {
            get { return _pnlOpt; }
            set { _pnlOpt = value; }
        }
        public List<int> ModuleList
        {
            get { return _moduleList; }
            set { _moduleList = value; }
        }
        public int RunTo
        {
            get { return _runTo; }
            set { _runTo = value; }
        }
        #endregion

        /// <summary>
        /// Returns false when processing data is missing or when no rows were produced, for example
        /// with an empty ModuleList. Returns true after the report has run.
        /// </summary>
        public bool RunTool()
        {
            _rdd = new AccAnalData.RDDReportDataTable();

            // Checked once up front, because the TranVal and Abstract lookups below dereference
            // DMIProc for every module.
            if (_IC.DMIProc == null)
            {
                DMIMessageBox.Show("Processing data required.", "Error:  Missing Data",
                                   MessageBoxButtons.OK, MessageBoxIcon.Information);
                
                return false;
            }
            foreach (int mNo in _moduleList)
            { 
                dsModule.ModuleRow aModrow = _IC.DMIModule.Module.FindByModNo(mNo);
              
                // Stays MinValue when there is no code 150 row, or when the TranVal string is
                // shorter than 8 characters.
                DateTime dTxn = DateTime.MinValue;
                dTxn = DateTime.MinValue; 
                DateTime adjDate = DateTime.MinValue;
                dsModule.TranscriptRow atrow = null;
                // Searches the whole Transcript table for this module, regardless of Added, and
                // takes the first match.
                var txnrows = _IC.DMIModule.Transcript.Select("ModNo=" + mNo.ToString() + " and TranCD=150");
                if (txnrows.Count() > 0)
                {
                    atrow = (dsModule.TranscriptRow)txnrows[0]; //assess file date
                }
                if (atrow != null)
                {
                    // The adjustment date uses AdjDT when it is non-zero and falls back to TxnDT
                    // when it is 0.
                    adjDate = atrow.AdjDT == 0 ? DataUtil.IntDateToDateTime(atrow.TxnDT) : DataUtil.IntDateToDateTime(atrow.AdjDT);
                    var trow = _IC.DMIProc.TranVal.Select("ModNo=" + mNo.ToString() + " and TxnNo="
                                                          + atrow.TxnNo.ToString() + " and ValCD in (5001, 6028)");
                    if (trow.Count() > 0)
                    {
                        // Characters 0 to 3 are read as the year, 4 to 5 as the month and 6 to 7
                        // as the day; anything past 8 characters is ignored. Non-digit text makes
                        // Convert.ToInt32 throw, and an impossible month or day makes the DateTime
                        // constructor throw.
                        string dt = trow[0]["sValue"].ToString();
                        if (dt.Length >= 8)
                        {
                            int yr = Convert.ToInt32(dt.Substring(0, 4));
                            int mo = Convert.ToInt32(dt.Substring(4, 2));
                            int day = Convert.ToInt32(dt.Substring(6, 2));
                            dTxn = new DateTime(yr, mo, day);
                        }
                    }
                    else
                    {
                        // Without a matching TranVal value, the transcript's own TxnDT is used as
                        // the return date.
                        dTxn = DataUtil.IntDateToDateTime(atrow.TxnDT);
                    }
                }


                // Stays MinValue unless a code 460 row exists and its TranVal value with ValCD
                // 5031 or 6269 is at least 8 characters long.
                DateTime extDate = DateTime.MinValue;
                dsModule.TranscriptRow xrow = null;
                var xrows = _IC.DMIModule.Transcript.Select("ModNo=" + mNo.ToString() + " and TranCD=460");
                if (xrows.Count() > 0)
                {
                    xrow = (dsModule.TranscriptRow)xrows[0]; //extension transaction
                }
                if (xrow != null)
                {
                    var trow = _IC.DMIProc.TranVal.Select("ModNo=" + mNo.ToString() + " and TxnNo="
                                                          + xrow.TxnNo.ToString() + " and ValCD in (5031, 6269)");
                    if (trow.Count() > 0)
                    {
                        string dt = trow[0]["sValue"].ToString();
                        if (dt.ToString().Length >= 8)
                        {
                            int yr = Convert.ToInt32(dt.Substring(0, 4));
                            int mo = Convert.ToInt32(dt.Substring(4, 2));
                            int day = Convert.ToInt32(dt.Substring(6, 2));
                            extDate = new DateTime(yr, mo, day);
                        }
                    }
                    else
                    {
                        extDate = DateTime.MinValue;
                    }
                }
                //
                //	Add NB Profiled Non-Filer to base table
                //
                _rdd.AddRDDReportRow(mNo, 1, aModrow.IDNo, aModrow.TaxType, _ind.StaticINData.TaxType.FindByTaxType(aModrow.TaxType).sDesc, 
                                        aModrow.TaxYear.ToString() + "/" + aModrow.TaxMonth.ToString().PadLeft(2, '0'), 
                                        aModrow.ModDesc, dTxn, extDate, 0, "", 0, adjDate);


                // If  Withholding then get abstract values to report those also
                if (aModrow.TaxType == (int)TaxType.Withholding)
                {
                    // Only for withholding modules: every Abstract row for the module adds a
                    // sub_grp 2 row after the base row. It carries the same return and extension
                    // dates, the abstract counter, number and amount, and MinValue as assign_rdd.
                    var drows = _IC.DMIProc.Abstract.Select("ModNo=" + mNo.ToString());
                   
                    foreach (DataRow drow in drows)
                    {
                        dsProc.AbstractRow arow = (dsProc.AbstractRow)drow;

                        _rdd.AddRDDReportRow(mNo, 2, aModrow.IDNo, aModrow.TaxType, _ind.StaticINData.TaxType.FindByTaxType(aModrow.TaxType).sDesc, aModrow.TaxYear.ToString() + "/" + aModrow.TaxMonth.ToString().PadLeft(2, '0'),
                                             aModrow.ModDesc, dTxn, extDate, arow.AbstCounter, arow.AbstNo, arow.AbstAMT, DateTime.MinValue);

                    }

                }
            }

            // Commits the added rows before they are queried.
            _rdd.AcceptChanges();
            // Sorting by id_no, taxtype, yrmon, moddesc and then sub_grp places each module's base
            // row ahead of its abstract rows. A null extdate is mapped to MinValue so the column
            // stays a plain DateTime. The query is deferred, so it runs once for Count and again
            // for the conversion.
            var qRdd = from rddrow in _rdd
                        orderby rddrow.id_no, rddrow.taxtype, rddrow.yrmon, rddrow.moddesc, rddrow.sub_grp
                        select new
                        {
                            rddrow_type = 1,  //Added for DepositDue Adjust category
                            rddrow.ModNo,rddrow.sub_grp,rddrow.id_no,rddrow.taxtype, rddrow.ctaxtype, rddrow.yrmon, rddrow.moddesc,
                            rddrow.retrcvdate, extdate = rddrow.IsextdateNull() ? DateTime.MinValue : rddrow.extdate, rddrow.abscnt, rddrow.absnum, rddrow.absamt, rddrow.assign_rdd
                        };
            // With no rows the method returns false without running a report or showing a message.
            if (qRdd.Count( )== 0)
            {
                return false;
            }
            DataTable dtRdd = new DataTable();
            using (var QU = new LinqHelper())
            {
                // The LinqHelper is disposed as soon as the query has been converted to a
                // DataTable.
                dtRdd = QU.LINQToDataTable(qRdd);
            }
            dtRdd.TableName = "1";
            // Every MinValue in extdate, retrcvdate and assign_rdd is turned into DBNull, so dates
            // that were never set print blank. For example, a module without a code 460 row shows
            // an empty extension date.
            foreach (DataRow drrd in dtRdd.Rows)
            {
                if ((DateTime)drrd["extdate"] == DateTime.MinValue)
                { drrd["extdate"] = DBNull.Value;}
                if ((DateTime)drrd["retrcvdate"] == DateTime.MinValue)
                { drrd["retrcvdate"] = DBNull.Value; }
                if ((DateTime)drrd["assign_rdd"] == DateTime.MinValue)
                { drrd["assign_rdd"] = DBNull.Value; }
            }
            SetReportRun runner = new SetReportRun(_IC.MainFrm);
            runner.ReleaseString = _ind.ExecutingAssemblyVersion;
            runner.GetHdrTable(); // get default values for heading constructs ClientName, AN, STATESEAL
            runner.dtDet = dtRdd;
            runner.ReportTitle = "Return Due Date Information Report";
            runner.ReportFileName = _ind.Root + "\\rdd_rep.rpt";
            runner.ReportOutPanel = _pnlOpt;
            // HDR1 is a fixed string here, while the penalties report takes its first heading from
            // the client name in FileInfo.
            runner.HDR1 = "Example Corp Account Analysis Service";
            runner.HDR2 = "Return Due Date Information Report";
            // The cutoff date in the heading comes from RunTo.
            runner.HDR3 = "(Computed Through " + DataUtil.IntDateToDateTime(_runTo).ToShortDateString();

            runner.SetCopyRight = ReportCopyright.RptDMI2003_2019;
            runner.RunReport();
            // The runner is disposed only after RunReport returns.
            runner.Dispose();

            return true;
           
        }

        private bool InList(int item, int[] list)
        {
            return list.Contains(item);
        }

    }
}
