/*
 * Builds a report table for the module numbers in ModuleList and shows it through SetReportRun in
 * the PnlOpt panel. Each module whose tax type is 2 or 30 gets one row: its own identity, the sum
 * of its non-excluded 830 and 836 transcript amounts, and a value from TranVal tied to its first
 * non-excluded 150 transaction. Callers set ModuleList and PnlOpt before calling RunTool. The
 * dispose pattern only sets a flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using TypedDataSets;
using Microsoft.VisualBasic;

namespace InterestNet
{
    /// <summary>
    /// locate PT and FID Modules with AAT Credit Elect on taxpayer account
    /// </summary>
    public class AATIdentifyCreditElectMods : IDisposable
    {
        /// <summary>
        /// Set by Dispose(bool) so its body runs once; no resources are held or released.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// Supplies the module, transcript, TranVal and file data read by RunTool, plus the main
        /// form that owns the report.
        /// </summary>
        private IntNetCtrls _IC;
        /// <summary>
        /// Shared singleton that provides static tax type descriptions, the release string and the
        /// Root folder for the report file.
        /// </summary>
        private InterestNetSingleton.IntNetAppObj _ind;
        private RunColumn _run;
        private Panel _pnlOpt;
        /// <summary>
        /// Module numbers that RunTool walks in list order; it must be assigned before RunTool,
        /// since foreach over a null list throws.
        /// </summary>
        private List<int> _moduleList;
        private int _runTo;

        public AATIdentifyCreditElectMods(IntNetCtrls IC)
        {
            this._IC = IC;
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
        }
        #region Implement IDisposable
        /// <summary>
        /// This code added to correctly implement the disposable pattern.
        /// </summary>
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) below.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                // Note disposing has been done.
                disposed = true;
            }
        }
        /// <summary>
        /// Use C# destructor syntax for finalization code.
        /// </summary>
        ~AATIdentifyCreditElectMods()
        {
            // Simply call Dispose(false).
            Dispose(false);
        }
        #endregion

        //calling properties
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
        /// <summary>
        /// runs the Identify Credit Elect Mods Tool
        /// creates a datatable of
        /// rec_mod,
        /// recouping rec_mod's id_no,
        /// taxtype,
        /// yrmon
        /// sum_ce
        /// </summary>
        /// <returns>false if a module is not found</returns>
        public bool RunTool()
        {
            //create datatable and columns for report
            DataTable dt = new DataTable();
            // Every detail row gets RptLink 1, so all rows share a single link value in the
            // report.
            dt.TableName = "1";
            dt.Columns.Add("RptLink", typeof(Int32));
            dt.Columns.Add("rec_mod", typeof(Int32));
            dt.Columns.Add("id_no", typeof(string));
            dt.Columns.Add("taxtype", typeof(Int32));
            dt.Columns.Add("ctaxtype", typeof(string));
            dt.Columns.Add("yrmon", typeof(string));
            dt.Columns.Add("moddesc", typeof(string));
            dt.Columns.Add("sum_ce", typeof(double));
            dt.Columns.Add("ce_id_no", typeof(string));
            dt.Columns.Add("ce_ctaxtype", typeof(string));
            dt.Columns.Add("ce_yrmon", typeof(string));
            dt.Columns.Add("ce_moddesc", typeof(string));
            dt.Columns.Add("rcc", typeof(string));

            foreach (int i in _moduleList)
            {
                // The first module number that is not found shows a message and returns false. No
                // report is produced, and the rows built so far are discarded.
                dsModule.ModuleRow mr = this._IC.DMIModule.Module.FindByModNo(i);
                if (mr == null)
                {
                    MessageBox.Show("recmod = " + Convert.ToString(i) + "NOT FOUND!");
                    return false;
                }
                string id_no = mr.IDNo;
                int taxType = mr.TaxType;
                // The result is dereferenced directly, so the module's tax type must exist in the
                // static tax type table.
                string ctaxType = this._ind.StaticINData.TaxType.FindByTaxType(taxType).sDesc;
                // The month is padded to two digits: for example, TaxYear 2019 and TaxMonth 6 give
                // "2019/06".
                string yrmon = mr.TaxYear + "/" + mr.TaxMonth.ToString().PadLeft(2, Convert.ToChar("0"));
                string modDesc = mr.ModDesc;
                // Modules with any other tax type add no row and are skipped without a message.
                if (taxType == 2 || taxType == 30)
                {
                    DataRow row = dt.NewRow();
                    row["RptLink"] = 1;
                    row["rec_mod"] = i;
                    row["id_no"] = id_no;
                    row["taxtype"] = taxType;
                    row["ctaxtype"] = ctaxType;
                    row["yrmon"] = yrmon;
                    row["moddesc"] = modDesc;
                    row["sum_ce"] = 0;
                    row["ce_id_no"] = "";
                    row["ce_ctaxtype"] = "";
                    row["ce_yrmon"] = "";
                    row["ce_moddesc"] = "";
                    row["rcc"] = "";
                    // A module with no transcript rows is still listed, with sum_ce 0 and blank
                    // credit elect and rcc fields.
                    if (this._IC.DMIModule.Transcript.Select("ModNo=" + i.ToString()).Length == 0)
                    {
                        dt.Rows.Add(row);
                        continue;
                    }
                    else
                    {
                        //copy transcript into temp DT so we can do a compute
                        dsModule.TranscriptDataTable dtTrans = new dsModule.TranscriptDataTable();
                        foreach (DataRow dr in this._IC.DMIModule.Transcript.Select("ModNo=" + i.ToString()))
                        {
                            dsModule.TranscriptRow tr = (dsModule.TranscriptRow)dr;
                            dtTrans.ImportRow(tr);
                        }
                        // Marks the imported rows Unchanged so that Compute sees them as current
                        // rows.
                        dtTrans.AcceptChanges();

                        // Compute returns DBNull when no rows match the filter.
                        object tmp = dtTrans.Compute("SUM(TxnAMT)", "(TranCD = 830 OR TranCD = 836) AND Excluded = 0");
                        // Only a nonzero sum fills the credit elect columns. For example, amounts
                        // 500 and -500 sum to 0 and take the else branch, just like no matching
                        // rows.
                        if (tmp.GetType() != System.Type.GetType("System.DBNull")
                            && !DataUtil.CompareDoubles((double)tmp, 0))
                        {
                            row["sum_ce"] = (double)tmp;
                            row["ce_id_no"] = id_no;
                            row["ce_ctaxtype"] = ctaxType;
                            // The credit elect period is one year later with the same month:
                            // 2019/06 becomes 2020/06.
                            row["ce_yrmon"] = ((int)mr.TaxYear + 1).ToString() + "/" + mr.TaxMonth.ToString().PadLeft(2, Convert.ToChar("0"));
                            row["ce_moddesc"] = modDesc;
                        }
                        else
                        {
                            // The zero or empty case shows "n/a" for the period, and the other
                            // credit elect fields stay blank.
                            row["ce_yrmon"] = "n/a";
                        }

                        //find the first non-excluded 150 transaction for the rcc lookup
                        int rccTxnNo = 0;
                        foreach (dsModule.TranscriptRow tr in dtTrans)
                        {
                            if (tr.TranCD == 150 && tr.Excluded == 0)
                            {
                                rccTxnNo = tr.TxnNo;
                                break;
                            }
                        }
                        // Without processed data, or with an empty TranVal table, rcc stays blank.
                        if ((this._IC.DMIProc != null) && (this._IC.DMIProc.TranVal.Count > 0))
                        {
                            string sExpr = "TxnNo=" + rccTxnNo.ToString() + " AND (ValCD = 5005 OR ValCD = 6031)";
                            if (this._IC.DMIProc.TranVal.Select(sExpr, "", DataViewRowState.CurrentRows).Length > 0)
                            {
                                // When several rows match, the first one returned by Select
                                // supplies rcc.
                                dsProc.TranValRow rccTVR = (dsProc.TranValRow)this._IC.DMIProc.TranVal.Select(sExpr, "", DataViewRowState.CurrentRows)[0];
                                row["rcc"] = rccTVR.sValue;
                            }
                        }

                        dt.Rows.Add(row);
                    }
                }
            }
            //do report stuff
            SetReportRun rptRun;
            // The report needs a header table from GetHdrTable before the detail table and titles
            // are applied.
            rptRun = new SetReportRun(this._IC.MainFrm);
            rptRun.ReleaseString = this._ind.ExecutingAssemblyVersion;
            rptRun.GetHdrTable();
            rptRun.dtDet = dt;
            AnalyzeReportsData.HdrDataTable dtHdr = rptRun.dtHdr;
            AnalyzeReportsData.HdrRow hr = (AnalyzeReportsData.HdrRow)dtHdr.Rows[0];
            rptRun.ReportTitle = "Credit Elect Modules Report";
            rptRun.ReportFileName = _ind.Root + @"\crTool_18.rpt";
            rptRun.ReportOutPanel = this._pnlOpt;
            rptRun.HDR1 = " Credit Elect Modules Test Report";
            // Takes the client name from the first FileInfo row, so at least one row must exist.
            rptRun.HDR2 = this._IC.DMIGeneral.FileInfo[0].ClientName;
            rptRun.SetCopyRight = ReportingUtils.ReportCopyright.IntNetToolsIRS2010;
            // The report renders into the panel given by PnlOpt, and the runner is disposed once
            // rendering returns.
            rptRun.RunReport();
            rptRun.Dispose();
            //end report stuff
            return true;
        }
    }
}
