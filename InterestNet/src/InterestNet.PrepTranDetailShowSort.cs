/*
 * Builds a DataTable of one module's transcript transactions. The rows are filtered by a show mode
 * and ordered by a sort mode, and each carries a running balance. A caller sets ModNo, ShowFilter
 * and SortCode through the properties, then calls PrepartData, which fills dtDet, or sets it to
 * null when nothing matches. Rows come from the transcript held by the IntNetCtrls passed to the
 * constructor, are joined to module and tax-type rows for header fields, and are converted by
 * LinqHelper. RepNo and JurCD are only stored.
 */
using System.Data;
using System.Linq;
using TypedDataSets;

namespace InterestNet
{
    public class PrepTranDetailShowSort : System.IDisposable
    {
        private bool disposed = false;

        private DataTable _rptDet;
        private int _modNo;
        private int _jurCD;
        private int _repNo;
        private InterestNetSingleton.IntNetAppObj _ind;
        private IntNetCtrls _IC;
        private int _nShow;
        private int _sortCode;

        public PrepTranDetailShowSort(IntNetCtrls IC)
        {
            _IC = IC;
            _ind = InterestNetSingleton.IntNetAppObj.Instance;

        }
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Holds no resources, so it only sets the flag; later calls and the finalizer do nothing
        /// more.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }

        ~PrepTranDetailShowSort()
        {
           Dispose(false); 
        }

        public int RepNo 
        { 
            get { return _repNo; } 
            set { _repNo = value; }
        }
        public int ShowFilter
        {
            get { return _nShow; }
            set { _nShow = value; }
        }
        public int SortCode
        {
            get { return _sortCode; }
            set { _sortCode = value; }
        }
        public int ModNo
        {
            get { return _modNo; }
            set { _modNo = value; }
        }
        public int JurCD
        {
            get { return _jurCD; }
            set { _jurCD = value; }
        }

        public System.Data.DataTable dtDet
        {
            get { return _rptDet; }
        }
        /// <summary>
        /// Returns false when LoadReportTable gives null, which happens when no transcript row
        /// passes the filter or the joins drop every row; dtDet is then null.
        /// </summary>
        public bool PrepartData()
        {
            _rptDet = LoadReportTable();
            if (_rptDet == (System.Data.DataTable)null)
                return false;
            return true;
        }

        private System.Data.DataTable LoadReportTable()
        {

            // Every output row carries the client name of the first FileInfo row.
            string taxpayer = _IC.DMIGeneral.FileInfo[0].ClientName;

            int[] excd = new[] { 901, 902 };

            // Show modes: 2 keeps rows with Added == 0, 3 keeps rows with Excluded == 0, 4 also
            // keeps excluded rows whose ExcludeCD is 901 or 902, and 5 keeps rows whose TranCD is
            // in the app's TaxTransCodes; any other value keeps every row of the module.
            var srcrp1 = _IC.DMIModule.Transcript.Where(txnrow =>
                                        txnrow.ModNo == _modNo 
                                        && (_nShow == 2 ? txnrow.Added == 0 : _nShow == 3 ? txnrow.Excluded == 0 : _nShow == 4 ?  txnrow.Excluded == 0 || excd.Contains(txnrow.ExcludeCD) : _nShow == 5 ?  _ind.TaxTransCodes.Contains(txnrow.TranCD) : 1 == 1));

            // code_desc is empty for code 0; comment appends AbbrComment in parentheses when
            // present; xrefinfo is built only when XrefYR is nonzero, with the month padded to two
            // digits (3 becomes "03"); adjsort falls back to TxnDT when AdjDT is not positive.
            var srcrp2 = srcrp1.Select(txnrow => new { 
                id_num = txnrow.RefNo,
                rec_mod = _modNo,
                code = txnrow.TranCD,
                date = txnrow.TxnDT,
                use_adjdat = txnrow.AdjDT,
                tran_type = txnrow.TranType,
                rec_tran = txnrow.TxnNo,
                amount = txnrow.TxnAMT,
                code_desc = txnrow.TranCD == 0 ? "" : DataUtil.TranCodeFiter(txnrow.TranCD).sDesc,
                comment = txnrow.Comment + (txnrow.AbbrComment.Length == 0 ? "" : "(" + txnrow.AbbrComment + ")"),
                addedsort = txnrow.Added,
                xrefinfo = txnrow.XrefYR == 0 ? "" : "XR: " + DataUtil.MaskTin(txnrow.XrefTaxID) + " " + txnrow.XrefYR.ToString() + "/" + txnrow.XrefMO.ToString().PadLeft(2, '0') + " " + (txnrow.XrefTaxType == 0 ? "" : _ind.StaticINData.TaxType.FindByTaxType(txnrow.XrefTaxType).sDesc) + (txnrow.XrefModDesc.Length == 0 ? "" : " - " + txnrow.XrefModDesc),
                balance = 0,
                adjsort = txnrow.AdjDT > 0 ? txnrow.AdjDT : txnrow.TxnDT
            });

            // Count() runs the deferred query; an empty result yields null.
            if (srcrp2.Count() == 0)
                return null;

            // Transactions whose tran_type is in this list leave the running total unchanged and
            // show the total so far.
            int[] ballst = new[] { 50, 60, 62, 64, 66, 70 };
            double baltotal = 0;

            // The lambda adds to baltotal as rows are enumerated, so balances follow this order.
            // For example, amounts 100 (type 1), 40 (type 50) and -30 (type 1) give balances 100,
            // 100 and 70. The primary key is RefNo for sort code 1, TxnDT for 2, and adjsort
            // otherwise; ties break by RefNo, then TxnNo.
            var srcrp3 = srcrp2.OrderBy(txnrow => _sortCode == 1 ? txnrow.id_num : _sortCode == 2 ? txnrow.date : txnrow.adjsort)
                               .ThenBy(txnrow => txnrow.id_num)
                               .ThenBy(txnrow => txnrow.rec_tran)
                               .Select(txnrow => new
            {
                id_num = txnrow.id_num,
                rec_mod = txnrow.rec_mod,
                code = txnrow.code,
                date = txnrow.date,
                use_adjdat = txnrow.use_adjdat,
                tran_type = txnrow.tran_type,
                rec_tran = txnrow.rec_tran,
                amount = txnrow.amount,
                code_desc = txnrow.code_desc.Length == 0 ? "Unknown" : txnrow.code_desc,
                comment = txnrow.comment,
                addedsort = txnrow.addedsort,
                xrefinfo = txnrow.xrefinfo,
                balance = ballst.Contains(txnrow.tran_type) ? baltotal : baltotal += txnrow.amount,
                adjsort = txnrow.adjsort
            });

            // Rows with no matching Module or TaxType row drop out; the same three sort keys are
            // applied again.
            var srcii = from c in srcrp3
                        from e in _IC.DMIModule.Module
                        where c.rec_mod == e.ModNo
                        from f in _ind.StaticINData.TaxType
                        where
                            e.TaxType == f.TaxType
                        orderby (_sortCode == 1 ? c.id_num : _sortCode == 2 ? c.date : c.adjsort), c.id_num, c.rec_tran
                        select new
                        {
                            cc = 1,
                            id_num = c.id_num,
                            code = c.code,
                            code_desc = c.code_desc,
                            tran_type = c.tran_type,
                            date = DataUtil.IntDateToDateTime(c.date),
                            amount = c.amount,
                            rec_mod = c.rec_mod,
                            comment = c.comment,
                            addedsort = c.addedsort,
                            taxpayerid = e.IDNo,
                            taxpayer = taxpayer,
                            rec_tran = c.rec_tran,
                            taxyrmo = e.TaxYear.ToString() + "/" + e.TaxMonth.ToString().PadLeft(2, '0'),
                            taxtype = e.TaxType,
                            sdesc = f.sDesc,
                            xrinfo = c.xrefinfo,
                            nbalance = c.balance,
                            adjsort = c.adjsort
                        };

            // Merge copies the converted table's columns and rows into this table named "1".
            DataTable rptdet = new DataTable("1");

            using (LinqHelper helper = new LinqHelper())
            {
                rptdet.Merge(helper.LINQToDataTable(srcii));
            }

            // The joins can remove every row even when the filter found some.
            if (rptdet.Rows.Count == 0)
                return null;

            return rptdet;
        }
   }
}
