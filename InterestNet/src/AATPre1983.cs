/*
 * Builds a report of interest-bearing transactions dated before 1983 for the selected modules
 * whose tax year is before 1983. RunTool joins each such module's transcript rows with the
 * transaction codes whose Interest value is nonzero and keeps those dated before 19830101. It
 * collects them in a crstmppre83 table, adding one placeholder row for a module with no match. It
 * then sorts the rows, turns integer dates into short date strings and hands the result to
 * SetReportRun for display in PnlOpt. It returns 1 after the report runs, or 0 after a message
 * when no selected module is before 1983.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using InterestNetSingleton;
using TypedDataSets;

using FarPoint.Win.Spread;
using System.Linq;

namespace InterestNet
{
    public class AATPre1983 : IDisposable
    {
        private bool disposed = false;
        //Create field for properties
        private List<int> _selectedMods;
        private Panel _pnlOpt;
        //Create field for shared instances
        private IntNetAppObj _ind;
        private IntNetCtrls _IC;

		public AATPre1983(IntNetCtrls IC, List<int> SelectedMods)
		{
            _IC = IC;
            _ind = IntNetAppObj.Instance;
            _selectedMods = SelectedMods;
        }
        public void Dispose()
        {
            //This does the real work.
            Dispose(true);

            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only records that disposal happened; nothing is released.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                //Dispose resources.
                disposed = true;
            }
        }
        ~AATPre1983()
        {
            //Do not re-create Dispose clean-up code here.
            //Calling Dispose(false) is optimal for readability and maintainability.

            Dispose(false);
        }
        #region Properties
        public Panel PnlOpt
        {
            set { _pnlOpt = value; }
            get { return(_pnlOpt); }
        }
        #endregion Properties
        /// Run the Tool
		public int RunTool()
        {
            string b;
            AccAnalData.crstmppre83DataTable crstmp;
            EnumerableRowCollection<dsModule.TranscriptRow> tranCollection;
            DataTable dt83copy;
            SetReportRun rpt;
            AnalyzeReportsData.HdrRow masterHdrRow;
            // Per-module values copied from the module row. The query below is deferred and
            // captures these locals, so it must be materialised before the next module overwrites
            // them.
            int lnrecmod = 0;
            int lntaxyr = 0;
            int lntaxmo = 0;
            string lctid = "";
            string lctaxdesc = "";
            string lcyrmo = "";
            string lcmoddesc = "";
            // Today's date as a short string, stamped on every row as TIMESTAMP.
            string lcdatetime = System.DateTime.Now.ToShortDateString();

            b = "";

            crstmp = new AccAnalData.crstmppre83DataTable();
            // Transaction codes with a nonzero Interest value; only transcript rows whose TranCD
            // matches one of them are kept.
            StaticINData.TranCodeRow[] crstmpcodes = (StaticINData.TranCodeRow[])_ind.StaticINData.TranCode.Select("Interest <> 0");
            
            foreach (int modToFetch in _selectedMods)
            {
                dsModule.ModuleRow selectedMod = _IC.DMIModule.Module.FindByModNo(modToFetch);
                // Modules from 1983 on are skipped entirely and produce no row.
                if (selectedMod.TaxYear < 1983)
                {
                    lnrecmod = selectedMod.ModNo;
                    lctid = selectedMod.IDNo;
                    lctaxdesc = _ind.StaticINData.TaxType.FindByTaxType(selectedMod.TaxType).sDesc;
                    lntaxyr = selectedMod.TaxYear;
                    lntaxmo = selectedMod.TaxMonth;
                    // Year and zero-padded month: TaxYear 1981 with TaxMonth 6 gives "1981/06",
                    // and TaxMonth 11 gives "1981/11".
                    lcyrmo = selectedMod.TaxYear + "/" + (selectedMod.TaxMonth < 10 ? "0" : "") + selectedMod.TaxMonth;
                    lcmoddesc = selectedMod.ModDesc;
                    
                    //Get the transactions of the selected module
                    dsModule.TranscriptDataTable tempTran1899 = _IC.DMIModule.Transcript;
                    tranCollection = tempTran1899.Where(trow => trow.ModNo == lnrecmod);

                    // Cross join with the interest codes that keeps pairs with equal TranCD and an
                    // integer date below 19830101. A transcript row appears once for each matching
                    // code row.
                    var crmp1983 = from a in tranCollection 
                               from c in crstmpcodes 
                               where a.TranCD == c.TranCD && a.TxnDT < 19830101 
                               select new
                               {
                                   ctid = lctid, 
                                   taxtype = selectedMod.TaxType, 
                                   ctaxtype = lctaxdesc, 
                                   nyr = lntaxyr, 
                                   nmo = lntaxmo, 
                                   cyrmo = lcyrmo, 
                                   cmoddesc = lcmoddesc, 
                                   rec_mod = lnrecmod, 
                                   rec_tran = a.TxnNo, 
                                   refno = a.RefNo, 
                                   trancode = a.TranCD, 
                                   ctrandesc = DataUtil.TranCodeFiter(a.TranCD).sDesc,
                                   trandate = a.TxnDT, 
                                   namt = a.TxnAMT,
                                   cnegconf = "",
                                   rpttitle = "Pre-1983 Interest Transactions Report",
                                   filename = "",
                                   TIMESTAMP = lcdatetime
                               };

                    // LINQToDataTable runs the deferred query here, while the per-module locals
                    // still hold this module's values.
                    using (LinqHelper LINQH = new LinqHelper())
                    {
                        dt83copy = new AccAnalData.crstmppre83DataTable();
                        dt83copy = LINQH.LINQToDataTable(crmp1983, "1");
                        // Matches are merged in. Otherwise one placeholder row is added by
                        // position, following the field order of the anonymous rows above, with
                        // zeros for transaction number, RefNo, code, date and amount and the
                        // no-transactions text where cnegconf falls.
                        if (dt83copy.Rows.Count > 0)
                            crstmp.Merge(dt83copy);
                        else
                            crstmp.Rows.Add(lctid,selectedMod.TaxType,lctaxdesc,lntaxyr,lntaxmo,lcyrmo,lcmoddesc,lnrecmod,0,0,0,"",0,0.00,"No Pre-1983 Interest Transactions Found","Pre-1983 Interest Transactions Report",b,lcdatetime);
                    }
                }
            }
            // Each pre-1983 module adds at least one row, so the table is empty only when no
            // selected module is before 1983.
            if (crstmp.Rows.Count == 0)
            {
                QUAMERACustomMessageBox.QUAMERAMessageBox.Show(_IC.MainFrm, "Pre-1983 modules must be selected before running this analysis.", "Module Selection",
                     MessageBoxButtons.OK, MessageBoxIcon.Information);
                return 0;
            }
            
            // Sorts by ID, tax type, year, month, module description and RefNo, adds os = 1 to
            // every row, and converts trandate from an integer date to a short date string.
            var newstmp = (from crstmp_OBJ in crstmp    
                           orderby crstmp_OBJ.ctid, crstmp_OBJ.taxtype, crstmp_OBJ.nyr, crstmp_OBJ.nmo, crstmp_OBJ.cmoddesc, crstmp_OBJ.refno
                           select new
                           {
                                os = 1,
                                ctid = crstmp_OBJ.ctid, 
                                taxtype = crstmp_OBJ.taxtype, 
                                ctaxtype = crstmp_OBJ.ctaxtype, 
                                nyr = crstmp_OBJ.nyr,
                                nmo = crstmp_OBJ.nmo, 
                                cyrmo = crstmp_OBJ.cyrmo, 
                                cmoddesc = crstmp_OBJ.cmoddesc, 
                                rec_mod = crstmp_OBJ.rec_mod, 
                                rec_tran = crstmp_OBJ.rec_tran, 
                                refno = crstmp_OBJ.refno, 
                                trancode = crstmp_OBJ.trancode, 
                                ctrandesc = crstmp_OBJ.ctrandesc, 
                                trandate = DataUtil.IntDateToDateTime(crstmp_OBJ.trandate).ToShortDateString(), 
                                namt = crstmp_OBJ.namt, 
                                cnegconf = crstmp_OBJ.cnegconf,
                                rpttitle = crstmp_OBJ.rpttitle, 
                                filename = crstmp_OBJ.filename, 
                                TIMESTAMP = crstmp_OBJ.TIMESTAMP
                           }
                          );

            //  Enumerable.  Get back to a table using a LinqHelper
            DataTable returnTable;
            using (LinqHelper LINQH = new LinqHelper())
            {
                returnTable = new AccAnalData.crstmppre83DataTable();
                returnTable = LINQH.LINQToDataTable(newstmp, "1");
            }

            rpt = new SetReportRun(_IC.MainFrm);
            rpt.ReleaseString = _ind.ExecutingAssemblyVersion;
            rpt.GetHdrTable();   //  Doesn't matter here.  Just using it to get the version to InterestNet
            rpt.dtDet = returnTable;
            {
            	// dtHdr is filled by GetHdrTable above; taking Rows[0] needs it to hold at least
            	// one row.
            	AnalyzeReportsData.HdrDataTable withBlock = rpt.dtHdr;
                masterHdrRow = (AnalyzeReportsData.HdrRow)withBlock.Rows[0];
                {
                	
                	var withBlock1 = rpt;
                    withBlock1.ReportTitle = "Pre-1983 Interest Transactions Analysis";
                    withBlock1.ReportFileName = _ind.Root + "\\pre_1983.rpt";
                    withBlock1.ReportOutPanel = _pnlOpt;

                    withBlock1.HDR1 = "QUAMERA Account Analysis Service";
                    withBlock1.HDR2 = "Pre-1983 Interest Transactions Analysis";
                    withBlock1.HDR3 = ""; 

                    withBlock1.SetCopyRight = ReportingUtils.ReportCopyright.QUAMERA;
                    // The report runs with returnTable as detail data, then SetReportRun is
                    // disposed before 1 is returned.
                    withBlock1.RunReport();
                    withBlock1.Dispose();
                    return 1;
                }

            }
                       
        }
	} 
}
