/*
 * Builds a detail table for one module that lists its current transcript transactions whose codes
 * appear as RevCD in TranCanc, for use in a report. ModNo must be set before PrepartData runs,
 * because every query filters on it. PrepartData stores the result of LoadReportTable in _rptDet,
 * which dtDet exposes read-only. Each row combines module header data (masked ID and tax
 * description) with the transaction, its code description and a page number.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace InterestNet
{
    public class PrepExcessReversalCodes : IDisposable
    {
        private bool disposed;

        private DataTable _rptDet;

        private int _modNo;

        IntNetCtrls _IC;

        private readonly InterestNetSingleton.IntNetAppObj _ind;

        public PrepExcessReversalCodes(IntNetCtrls IC) { _IC = IC; _ind = InterestNetSingleton.IntNetAppObj.Instance; }

        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }

        ~PrepExcessReversalCodes() { Dispose(false); }

        public int ModNo { get { return _modNo; } set { _modNo = value; } }

        public DataTable dtDet => _rptDet; // getter only, no setter

        /// <summary>
        /// Returns false when LoadReportTable gives null, meaning no rows matched. _rptDet is
        /// overwritten either way, so a failed call also clears any earlier table.
        /// </summary>
        public bool PrepartData()
        {
            _rptDet = LoadReportTable();
            if (_rptDet == null) { return false; }
            return true;
        }

        public DataTable LoadReportTable()
        {
            // Creates an empty dataset when none exists so the TranVal join below has a source. In
            // that case every page number comes out as 0.
            if (_IC.DMIProc == null) { _IC.DMIProc = new TypedDataSets.dsProc(); }

            // This is a left join, so a module whose TaxType has no lookup row gets "Unknown".
            // ModDesc is appended after " - " only when it is non-empty.
            var ModQry =
                from mdrow in _IC.DMIModule.Module
                join ttrow in _ind.StaticINData.TaxType on mdrow.TaxType equals ttrow.TaxType into taxTypes
                from ttrow in taxTypes.DefaultIfEmpty()
                where mdrow.ModNo == _modNo
                select new { mdrow.ModNo, IDNo = DataUtil.MaskTin(mdrow.IDNo), mdrow.TaxType, mdrow.TaxYear, mdrow.TaxMonth, mdrow.ModDesc, taxdesc = (ttrow == null ? "Unknown" : ttrow.sDesc) + (mdrow.ModDesc.Length == 0 ? "" : " - " + mdrow.ModDesc) };

            // RevCD values with no matching TranCode row are dropped. Repeated codes do not change
            // the Contains test below.
            var tcQry =
                from tcnrow in _ind.StaticINData.TranCanc
                from transcode in _ind.StaticINData.TranCode
                where tcnrow.RevCD == transcode.TranCD
                select new { tcnrow.RevCD, transcode.sDesc };

            List<int> tranCanCodes = new List<int>();
            foreach (var trcd in tcQry) { tranCanCodes.Add(trcd.RevCD); }

            TypedDataSets.dsModule.TranscriptDataTable sqlTranscript = new TypedDataSets.dsModule.TranscriptDataTable();

            // Passing CurrentRows to the DataView copies only current row versions, so deleted
            // rows never reach the filter.
            sqlTranscript.Merge(new DataView(_IC.DMIModule.Transcript, string.Empty, string.Empty, DataViewRowState.CurrentRows).ToTable());

            var txnQry =
                from txnrow in sqlTranscript
                where txnrow.ModNo == _modNo && tranCanCodes.Contains(txnrow.TranCD) && txnrow.ExcludeCD == 0 && txnrow.Excluded == 0
                select new { txnrow.ModNo, txnrow.TxnNo, txnrow.TranCD, txnrow.TxnDT, txnrow.TxnAMT, txnrow.ExcludeCD, code_desc = DataUtil.TranCodeFiter(txnrow.TranCD).sDesc };

            if (txnQry.Count() == 0) { return null; } // report is empty 

            // This is a left join on ModNo, TxnNo and ValCD 4004. A missing row or an empty sValue
            // gives page 0; otherwise sValue is parsed with Int32.Parse.
            var pageQry =
                from txnrow in txnQry
                join tvrow in _IC.DMIProc.TranVal
                    on new { txnrow.ModNo, txnrow.TxnNo, ValCD = 4004 }
                    equals new { tvrow.ModNo, tvrow.TxnNo, tvrow.ValCD } into pages
                from tvrow in pages.DefaultIfEmpty()
                select new { txnrow.ModNo, txnrow.TxnNo, txnrow.TranCD, txnrow.TxnDT, txnrow.TxnAMT, txnrow.ExcludeCD, pageno = tvrow == null ? 0 : tvrow.sValue.Length == 0 ? 0 : Int32.Parse(tvrow.sValue), txnrow.code_desc };

            // Each transaction is paired with the module row that has the same ModNo. RunDT
            // records the time at which the query is enumerated.
            var detQry =
                from txnrow in pageQry
                from mdrow in ModQry
                where txnrow.ModNo == mdrow.ModNo
                select new { no = 1, txnrow.ModNo, txnrow.TxnNo, txnrow.TranCD, txnDT = DataUtil.IntDateToDateTime(txnrow.TxnDT), txnrow.TxnAMT, txnrow.ExcludeCD, txnrow.pageno, txnrow.code_desc, IDNo = DataUtil.MaskTin(mdrow.IDNo), mdrow.TaxType, TaxDesc = mdrow.taxdesc, mdrow.TaxYear, mdrow.TaxMonth, RunDT = DateTime.Now.ToString() };

            DataTable rtnTable = new DataTable("1");
            // Distinct removes rows whose anonymous-type fields are all equal before they are
            // merged into the table.
            using (var ctx = new LinqHelper()) { rtnTable.Merge(ctx.LINQToDataTable(detQry.Distinct())); }
            if (rtnTable.Rows.Count == 0) { return null; }
            return rtnTable;
        }
    }
}
