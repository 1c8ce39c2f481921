/*
 * Builds and shows a cross-reference development report from the loaded module transcripts.
 * RunTool gathers every module's transcript rows and hands them to XrefResearch for research
 * records. It joins those records back to their transactions and fills an XRefDev table in three
 * passes: tc_code_ 0 entries create rows, tc_code_ 1 entries with the same xref_recno fill the
 * counterpart columns, and a last pass writes readable module descriptions. The rows are sorted by
 * xref_recno and passed to SetReportRun, with header values taken from the client file and RunTo,
 * so PnlOpt and RunTo should be set before RunTool is called.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using InterestNetSingleton;

using TypedDataSets;






namespace InterestNet
{
    public class AATXRefDevRep : IDisposable
    {
        /// <summary>
        /// Set by Dispose(bool) so that later calls do nothing more.
        /// </summary>
        bool disposed = false;


        IntNetCtrls _IC;
        IntNetAppObj _ind;

        private RunColumn _run;
        private Panel _pnlOpt;
        private List<int> _moduleList;
        private int _runTo;



        /// <summary>
        /// Keeps the controls holder, whose module, general and form objects RunTool reads, and the
        /// application singleton that supplies the root path, version and tax type descriptions.
        /// </summary>
        public AATXRefDevRep(IntNetCtrls IC)
        {
            _IC = IC;
            _ind = IntNetAppObj.Instance;

        }   //  End Constructor


        #region    IDISPOSE STUFF

        // Implement IDisposable.
        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose()
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }


        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the
        // runtime from inside the finalizer and you should not reference
        // other objects. Only unmanaged resources can be disposed.
        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                // If disposing equals true, dispose all managed
                // and unmanaged resources.
                if (disposing)
                {

                }


                disposed = true;
            }
        }


        // Use C# destructor syntax for finalization code.
        // This destructor will run only if the Dispose method
        // does not get called.
        // It gives your base class the opportunity to finalize.
        // Do not provide destructors in types derived from this class.
        ~AATXRefDevRep()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }

        #endregion
        #region    PUBLIC PROPERTIES


        public RunColumn Run
        {
            get { return _run; }
            set { _run = value; }
        }

        /// <summary>
        /// Panel the report output is directed to.
        /// </summary>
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

        /// <summary>
        /// Integer date shown in the report header after conversion by IntDateToDateTime.
        /// </summary>
        public int RunTo
        {
            get { return _runTo; }
            set { _runTo = value; }
        }



        #endregion



        public bool RunTool()
        {
            #region    LOAD TRANS

            // Collects transcript rows for every module in the file, visiting modules in IDNo,
            // TaxType, TaxYear, TaxMonth, ModDesc order with each module's rows sorted by RefNo;
            // both XrefResearch and the join below read this merged table.
            dsModule.TranscriptDataTable _txns = new dsModule.TranscriptDataTable();

            foreach (System.Data.DataRow row in _IC.DMIModule.Module.Select("", "IDNo,TaxType,TaxYear,TaxMonth,ModDesc"))
            {
                dsModule.ModuleRow modrow = (dsModule.ModuleRow)row;
                _txns.Merge(new System.Data.DataView(_IC.DMIModule.Transcript, "ModNo=" + modrow.ModNo, "RefNo", DataViewRowState.CurrentRows).ToTable());
            }
            _txns.AcceptChanges();

            #endregion

   


            AccAnalData.XRefDevDataTable xref = new AccAnalData.XRefDevDataTable();
            AccAnalData.XRefResearchDataTable xrefdata = new AccAnalData.XRefResearchDataTable();


            // The using block disposes XrefResearch once its research table has been returned into
            // xrefdata.
            using (XrefResearch xr = new XrefResearch(_IC))
            {
                xr.SortedTrans = _txns;
                xrefdata = xr.GetXRefResearch();

            }   //  Using XrefResearch


            // Pairs each research record with the transcript row it names through rec_mod and
            // rec_txn. The query is deferred, so each foreach below runs the join again. Sorting
            // tc_code_ descending puts code 1 entries ahead of code 0 entries within one
            // xref_recno.
            var qr = from rsrow in xrefdata
                     from txnrow in _txns
                     where rsrow.rec_mod == txnrow.ModNo && rsrow.rec_txn == txnrow.TxnNo
                     orderby rsrow.xref_recno, rsrow.tc_code_ descending
                     select new
                     {
                         xref_recno = rsrow.xref_recno,
                         rep_code = rsrow.rep_code,
                         tc_code_ = rsrow.tc_code_,
                         ModNo = txnrow.ModNo,
                         TxnNo = txnrow.TxnNo,
                         Added = txnrow.Added,
                         TranCD = txnrow.TranCD,
                         TxnDT = txnrow.TxnDT,
                         TxnAMT = txnrow.TxnAMT,
                         Excluded = txnrow.Excluded,
                         AdjDT = txnrow.AdjDT,
                         SuspDT = txnrow.SuspDT,
                         CancelTxnNo = txnrow.CancelTxnNo,
                         RefNo = txnrow.RefNo,
                         TranType = txnrow.TranType,
                         XrefTaxID = txnrow.XrefTaxID,
                         XrefYR = txnrow.XrefYR,
                         XrefMO = txnrow.XrefMO,
                         XrefTaxType = txnrow.XrefTaxType,
                         XrefModDesc = txnrow.XrefModDesc,
                         XrefTxnNo = txnrow.XrefTxnNo,
                         ExcludeCD = txnrow.ExcludeCD,
                         ReduceGATT = txnrow.ReduceGATT,
                         SuspCD = txnrow.SuspCD,
                         StatExpDT = txnrow.StatExpDT,
                         DMIAdded = txnrow.DMIAdded,
                         Comment = txnrow.Comment,
                         AbbrComment = txnrow.AbbrComment,
                         DataSrce = txnrow.DataSrce,
                         SOLStartDT = txnrow.SOLStartDT,
                         SOLStartAMT = txnrow.SOLStartAMT,
                         IRSSOL = txnrow.IRSSOL,
                         SOLComment = txnrow.SOLComment,
                         PaymentRefund = txnrow.PaymentRefund
                     };

            #region    BUILD XREF_DEV ROWS


            // This pass only creates rows. For an xref_recno with one code 1 and one code 0 entry,
            // the code 1 entry comes first in qr, so a single pass would find no row to fill;
            // running the code 0 pass first makes the row exist.
            foreach (var r in qr)
            {
                #region    CASE 0

                if (r.tc_code_ == 0)
                {
                    AccAnalData.XRefDevRow row = xref.NewXRefDevRow();
                    row.xref_recno = r.xref_recno;
                    row.xrec_mod = r.ModNo;
                    row.xrec_tran = r.TxnNo;
                    row.xcode = r.TranCD;
                    // A zero integer date is not converted, and the date column stays null.
                    if (r.TxnDT > 0)
                    {
                        row.xdate = DataUtil.IntDateToDateTime(r.TxnDT);
                    }
                    if (r.AdjDT > 0)
                    {
                        row.xadjdt = DataUtil.IntDateToDateTime(r.AdjDT);
                    }
                    if (r.SuspDT > 0)
                    {
                        row.xsuspdt = DataUtil.IntDateToDateTime(r.SuspDT);
                    }
                    row.xamount = r.TxnAMT;
                    row.xrefNo = r.RefNo;
                    // An Excluded value of 1 becomes T; any other value becomes F.
                    row.xexclude = (r.Excluded == 1) ? "T" : "F";

                    xref.AddXRefDevRow(row);

                }   //  If r.TC = 0

                #endregion

            }   //  End For Each
            xref.AcceptChanges();
            #endregion
            #region    BUILD MOD ROWS

            foreach (var r in qr)
            {
                #region    CASE 1

                if (r.tc_code_ == 1)
                {
                    // A code 1 entry fills every row created for its xref_recno and is dropped
                    // when there is none. If several code 1 entries share a recno, the last one
                    // read overwrites the earlier values.
                    DataRow[] rows = xref.Select("xref_recno = " + r.xref_recno.ToString());
                    if (rows.Count() > 0)
                    {
                        for (int n = 0; n < rows.Count(); n++)
                        {
                            AccAnalData.XRefDevRow row = (AccAnalData.XRefDevRow)rows[n];

                            row.rep_code = r.rep_code;
                            row.ModNo = r.ModNo;
                            row.txnNo = r.TxnNo;
                            row.tranCD = r.TranCD;
                            if (r.TxnDT > 0)
                            {
                                row.txnDT = DataUtil.IntDateToDateTime(r.TxnDT);
                            }
                            if (r.AdjDT> 0)
                            {
                                row.AdjDT = DataUtil.IntDateToDateTime(r.AdjDT);
                            }
                            if (r.SuspDT > 0)
                            {
                                row.suspDT = DataUtil.IntDateToDateTime(r.SuspDT);
                            }
                            row.amount = r.TxnAMT;
                            row.RefNo = r.RefNo;
                            row.exclude = (r.Excluded == 1) ? "T" : "F";
                            row.xrefTxnNo = r.XrefTxnNo;

                            // FIND MOD NO

                            DataRow[] modrow = _IC.DMIModule.Module.Select("IDNo='" + (r.XrefTaxID ?? string.Empty).Replace("'", "''") + "' and  TaxType=" + r.XrefTaxType.ToString() + " and TaxYear=" + r.XrefYR.ToString() + " and TaxMonth=" + r.XrefMO.ToString() + " and ModDesc='" + (r.XrefModDesc ?? string.Empty).Replace("'", "''") + "'");
                            // The counterpart module is matched on tax ID, tax type, year, month
                            // and description, with single quotes doubled so the filter expression
                            // parses. With no match xrefModNo is 0; with several matches the first
                            // one's ModNo is used.
                            if (modrow.Count() > 0)
                            {
                                row.xrefModNo = (int)modrow[0]["ModNo"];
                            }
                            else
                            {
                                row.xrefModNo = 0;
                            }

                        }   //  For n = 0..Count
                    }   //  If Count > 0
                }   //  If r.TC = 1

                #endregion

            }   //  Each Query
            xref.AcceptChanges();
            #endregion
            #region    BUILD MOD STRINGS
            foreach (AccAnalData.XRefDevRow row in xref)
            {
                dsModule.ModuleRow modrow;
                // ModNo stays null on rows that no code 1 entry reached, so only those rows skip
                // cmod.
                if (!row.IsNull("ModNo"))
                {
                    modrow = _IC.DMIModule.Module.FindByModNo(row.ModNo);
                    // The month is left-padded to two digits, so TaxMonth 3 shows as 03 after the
                    // year.
                    row.cmod = "Tax ID: " + modrow.IDNo + "   Period: " + modrow.TaxYear.ToString() + "/" + modrow.TaxMonth.ToString().PadLeft(2, '0') + "   Tax Type: " + _ind.StaticINData.TaxType.FindByTaxType(modrow.TaxType).sDesc + "   Mod Desc: " + modrow.ModDesc;
                }

                // xrec_mod was set on every row in the first pass, so xcmod is built for all rows.
                modrow = _IC.DMIModule.Module.FindByModNo(row.xrec_mod);
                row.xcmod = "Tax ID: " + modrow.IDNo + "   Period: " + modrow.TaxYear.ToString() + "/" + modrow.TaxMonth.ToString().PadLeft(2, '0') + "   Tax Type: " + _ind.StaticINData.TaxType.FindByTaxType(modrow.TaxType).sDesc + "   Mod Desc: " + modrow.ModDesc;

            }   //  Each XRefTable
            xref.AcceptChanges();
            #endregion



            AccAnalData.XRefDevDataTable xrefrpt = new AccAnalData.XRefDevDataTable();
            // Copies the rows, sorted by xref_recno, into a fresh typed table that becomes the
            // report detail.
            xrefrpt.Merge(new System.Data.DataView(xref, "", "xref_recno", DataViewRowState.CurrentRows).ToTable());

            // Every detail row gets the same RptLink value of 1, and the table is named 1 before
            // it is handed to the report.
            xrefrpt.Columns.Add("RptLink", typeof(System.Int32));

            foreach (System.Data.DataRow row in xrefrpt)
            {
                row["RptLink"] = 1;
            }

            xrefrpt.TableName = "1";


            // GetHdrTable is called before RunReport, and the output goes to the panel held in
            // PnlOpt.
            SetReportRun run = new SetReportRun(_IC.MainFrm);
            run.ReleaseString = _ind.ExecutingAssemblyVersion;
            run.GetHdrTable();
            run.dtDet = xrefrpt;
            run.ReportTitle = "Cross Reference Development Report";
            run.ReportFileName = _ind.Root + "\\xref_devrep.rpt";
            run.ReportOutPanel = _pnlOpt;
            run.HDR1 = _IC.DMIGeneral.FileInfo[0].ClientName;
            run.HDR2 = "Cross Reference Development Report";
            run.HDR3 = "(Computed Through " + DataUtil.IntDateToDateTime(_runTo).ToShortDateString();
            run.SetCopyRight = ReportingUtils.ReportCopyright.Corp_2003;

            run.RunReport();
            run.Dispose();

            // Returns true on every path, even when the detail table has no rows.
            return true;

        }   //  End Run



        /// <summary>
        /// Reports whether item appears in list, using a linear search.
        /// </summary>
        private bool InList(int item, int[] list)
        {
            return ((IList<int>)list).Contains(item);
        }


    }   //  End Class (AATXRefDevRep)
}   //  End Namespace (InterestNet)
