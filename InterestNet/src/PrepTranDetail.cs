/*
 * Builds a one-module transcript detail report as a DataTable. A caller sets ModNo, ShowSort,
 * ShowFilter, SortCode, AscSort and Comments, calls PrepartData, then reads dtDet. LoadReportTable
 * copies the module's transcript rows and filters them. It then keeps a running balance and joins
 * each row to its module and tax-type description. LinqHelper turns the joined query into a table.
 * With ShowSort set, ShowFilter and SortCode control the filter and order, and the table is
 * re-sorted by a chosen column; otherwise only rows with a transaction or adjustment date are
 * kept, ordered by reference and transaction number.
 */
using System;
using System.Linq;
using System.Data;
using System.IO;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Linq.Expressions;
using InterestNetSingleton;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Holds the report settings between calls; the settings must be assigned before PrepartData
    /// because LoadReportTable reads them directly from the fields.
    /// </summary>
    public class PrepTranDetail : IDisposable
    {
        #region Variables
        /// <summary>
        /// Set by Dispose; nothing else in the class reads it.
        /// </summary>
        bool disposed;
        /// <summary>
        /// Result of the last PrepartData call, or null when that call produced no rows.
        /// </summary>
        System.Data.DataTable _rptDet;
        int _modNo;
        int _jurCD;
        int _repNo;
        IntNetAppObj _ind;
         IntNetCtrls _IC;

        /// <summary>
        /// Backs ShowFilter; read only in the ShowSort path.
        /// </summary>
        int _nShow;
        /// <summary>
        /// Backs SortCode; picks both the query order key and the final DataView sort column.
        /// </summary>
        int _sortCode;
        /// <summary>
        /// Chooses which of the two query paths LoadReportTable takes.
        /// </summary>
        bool _showSort;
        /// <summary>
        /// Written into every report row as 1 or 0 in the comments column.
        /// </summary>
        bool _comments;
        /// <summary>
        /// Chooses asc or desc for the final DataView sort in the ShowSort path.
        /// </summary>
        bool _asc;
        #endregion

        /// <summary>
        /// Only stores references; no data is read until PrepartData runs.
        /// </summary>
        public PrepTranDetail(IntNetCtrls IC)
        {
            _IC = IC;
            _ind = IntNetAppObj.Instance;
        }
        #region Dispose
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only sets the flag, so a second call, or the finalizer after Dispose, does nothing more.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (!disposed)
                disposed = true;
        }
        ~PrepTranDetail()
        {
            Dispose(false);
        }

        #endregion
        #region Properties
        /// <summary>
        /// Stored for callers; LoadReportTable writes repno 1 into every row whatever this holds.
        /// </summary>
        public int RepNo
        {
            get { return _repNo; }
            set { _repNo = value; }
        }
        public bool ShowSort
        {
            get { return _showSort; }
            set { _showSort = value; }
        }
        public bool Comments
        {
            get { return _comments; }
            set { _comments = value; }
        }
        public bool AscSort
        {
            get { return _asc; }
            set { _asc = value; }
        }
        /// <summary>
        /// Has no effect unless ShowSort is true.
        /// </summary>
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
        /// <summary>
        /// Selects which transcript rows are read and which Module row they are joined to.
        /// </summary>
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
        /// <summary>
        /// Read-only; replaced on every PrepartData call.
        /// </summary>
        public System.Data.DataTable dtDet
        {
            get { return _rptDet; }
        }
        #endregion
        #region MethodsOne

        /// <summary>
        /// Returns false and leaves dtDet null when no rows survive filtering and joining.
        /// </summary>
        public bool PrepartData()
		{
            // Each call rebuilds the table from the current transcript data instead of reusing the
            // earlier result.
            _rptDet = LoadReportTable();
            if (_rptDet == null)
                return false;
            return true;

        }

        System.Data.DataTable LoadReportTable()
        {
            dsModule.TranscriptDataTable txntbl = new dsModule.TranscriptDataTable();
             // Copying through a DataView with CurrentRows leaves out deleted rows. Merging into
             // the typed table lets the query use typed columns.
             txntbl.Merge(new DataView(_IC.DMIModule.Transcript, "", "", DataViewRowState.CurrentRows).ToTable());
          // Both branches merge into this table, so its columns come from the projected fields of
          // the join.
          var report = new DataTable("1");
           // Requires at least one FileInfo row. Every report row carries this name.
           var taxpayer = _IC.DMIGeneral.FileInfo[0].ClientName;
            if (_showSort)
            {
                var exc = new[] { 901, 902 };
                // Transactions whose TranType is in this list do not change the running balance;
                // those rows show the total reached so far.
                var balst = new[] { 50, 60, 62, 64, 66, 70 };
                // ShowFilter 2 keeps rows with Added 0. 3 keeps rows with Excluded 0. 4 also keeps
                // excluded rows whose ExcludeCD is 901 or 902. 5 keeps only codes in
                // TaxTransCodes. Any other value keeps every row of the module.
                var txnquery =
                             from txnrow in txntbl.Where(txnrow => txnrow.ModNo == _modNo 
                             && (_nShow == 2 ? txnrow.Added == 0 :
                              _nShow == 3 ? txnrow.Excluded == 0 :
                              _nShow == 4 ? (txnrow.Excluded == 0 || exc.Contains(txnrow.ExcludeCD) )
                              : _nShow == 5 ? _ind.TaxTransCodes.Contains(txnrow.TranCD)
                              : true ))
                             select new
                             {
                                 // code_desc is empty when TranCD is 0. The comment gets
                                 // AbbrComment appended in parentheses, so "Note" with "AB" gives
                                 // "Note(AB)". xrefinfo is empty when XrefYR is 0. Otherwise it
                                 // holds "XR: ", the masked tax ID, the year and a two-digit
                                 // month, then the tax type and module descriptions when present.
                                 id_num = txnrow.RefNo,
                                 rec_mod = _modNo,
                                 code = txnrow.TranCD,
                                 date = txnrow.TxnDT,
                                 use_adjdat = txnrow.AdjDT,
                                 tran_type = txnrow.TranType,
                                 rec_tran = txnrow.TxnNo,
                                 amount = txnrow.TxnAMT,
                                code_desc = (txnrow.TranCD == 0 ? "" : DataUtil.TranCodeFiter(txnrow.TranCD).sDesc),
                                 comment = txnrow.Comment + (txnrow.AbbrComment.Length == 0 ? "" : "(" + txnrow.AbbrComment + ")"),
                                 addedsort = txnrow.Added,
                                 xrefinfo = (txnrow.XrefYR == 0 ? "" : "XR: " + DataUtil.MaskTin(txnrow.XrefTaxID) + " " + txnrow.XrefYR.ToString() + "/" + txnrow.XrefMO.ToString().PadLeft(2, '0')
                                  + " " + (txnrow.XrefTaxType == 0 ? "" : _ind.StaticINData.TaxType.FindByTaxType(txnrow.XrefTaxType).sDesc) + (txnrow.XrefModDesc.Length == 0 ? "" : " - " + txnrow.XrefModDesc)),
                                 nbalance = 0,
                                 adjsort = (txnrow.AdjDT > 0 ? txnrow.AdjDT : txnrow.TxnDT),
                                 txnrow.SuspDT,
                                 txnrow.IRSSOL
                           };
                // An empty filter result ends with null rather than an empty table.
                if (txnquery.Count() == 0)
                    return null;
                // The projection below captures this total and adds to it while sortquery is
                // enumerated, so each nbalance depends on the rows before it in this order.
                var baltotal = 0.0;
                // Sort code 1 orders by id_num, 2 by date, and any other code by adjsort, with
                // id_num and rec_tran breaking ties. Example: amounts 100 (type 10), 40 (type 50)
                // and -30 (type 20) in that order give balances 100, 100 and 70.
                var sortquery =
                              from txnrow in txnquery
                              orderby (_sortCode == 1 ? txnrow.id_num :
                              _sortCode == 2 ? txnrow.date :
                              txnrow.adjsort)
                              , txnrow.id_num, txnrow.rec_tran
                              select new
                              {
                                  // An empty description, including every TranCD of 0, is shown as
                                  // "Unknown".
                                  txnrow.id_num,
                                  txnrow.rec_mod,
                                  txnrow.code,
                                  txnrow.date,
                                  txnrow.use_adjdat,
                                  txnrow.tran_type,
                                  txnrow.rec_tran,
                                  txnrow.amount,
                                  code_desc = (txnrow.code_desc.Length == 0 ? "Unknown" : txnrow.code_desc),
                                 txnrow.comment,
                                 txnrow.addedsort,
                                  txnrow.xrefinfo,
                                  nbalance = (!balst.Contains(txnrow.tran_type) ? baltotal = baltotal + txnrow.amount : baltotal),
                                  txnrow.adjsort,
                                  txnrow.SuspDT,
                                  txnrow.IRSSOL
                              };
                // Rows are kept only when the module and its tax type both match. A row with no
                // match is dropped, and duplicate module or tax-type rows repeat the transaction.
                // The balance was already fixed before this join.
                var txntable =  from t1 in sortquery
                                from mdrow in _IC.DMIModule.Module
                                where t1.rec_mod == mdrow.ModNo
                                from ttrow in  _ind.StaticINData.TaxType
                                where mdrow.TaxType == ttrow.TaxType
                                orderby (_sortCode == 1 ? t1.id_num :
                                _sortCode == 2 ? t1.date :
                                t1.adjsort)
                                , t1.id_num, t1.rec_tran
       select new
                                {
                                    // Adds module and tax-type columns. The integer date is
                                    // converted to DateTime, and taxyr pads the month, so TaxMonth
                                    // 3 becomes "03" after the year and a slash.
                                    repno = 1,
                                    id_num = t1.id_num,
                                    code = t1.code,
                                    code_desc = t1.code_desc,
                                    tran_type = t1.tran_type,
                                    date = DataUtil.IntDateToDateTime(t1.date),
                                    amount = t1.amount,
                                    rec_mod = t1.rec_mod,
                                    comment = t1.comment,
                                    addedsort = t1.addedsort,
                                    idno = mdrow.IDNo,
                                    taxpayer = taxpayer,
                                    rec_tran = t1.rec_tran,
                                    taxyr = mdrow.TaxYear.ToString() + "/" + mdrow.TaxMonth.ToString().PadLeft(2, '0'),
                                    taxtype = mdrow.TaxType,
                                    taxtypedesc = ttrow.sDesc,
                                    xrefinfo = t1.xrefinfo,
                                    t1.nbalance,
                                    t1.adjsort,
                                    comments = _comments ? 1 : 0,
                                     t1.SuspDT,
                                     t1.IRSSOL

                                };
                // A separate table is built first so that it can be re-sorted through a DataView
                // before its rows go into report.
                var rpt = new DataTable("1");
                using (var lh = new LinqHelper())
                {
                    // The query runs here; this enumeration is where the running balances are
                    // actually computed.
                    rpt.Merge(lh.LINQToDataTable(txntable));
                }
                // Sort codes 2, 9 and 12 all sort by id_num. Any code not listed gives an empty
                // column name.
                var sortcol = (_sortCode == 2 ? "id_num" : _sortCode == 3 ? "code" : _sortCode == 4 ? "code_desc" : _sortCode == 5 ? "date" : _sortCode == 6 ? "amount" : _sortCode == 7 ? "SuspDT" : _sortCode == 9 ? "id_num" : _sortCode == 10 ? "addedsort" : _sortCode == 12 ? "id_num" : _sortCode == 13 ? "IRSSOL" : _sortCode == 14 ? "adjsort": "");
                // Marks the merged rows Unchanged before the view reads them as current rows.
                rpt.AcceptChanges();
                // This re-sort by the user's column does not recompute nbalance, so the balance
                // column is cumulative only in the order it was built in.
                report.Merge(new DataView(rpt, "", sortcol.Length == 0 ? "" : sortcol
                                + (_asc ? " asc " : " desc "), DataViewRowState.CurrentRows).ToTable()); 
            }
            else
            {
                // Same list of non-balance transaction types as the ShowSort path uses.
                var balst = new[] { 50, 60, 62, 64, 66, 70 };
                var addon = true;
                // Keeps rows of the module that have an AdjDT or a TxnDT above zero. Example:
                // AdjDT 0 and TxnDT 5 passes, and adjsort becomes 5. The RefNo then TxnNo order
                // fixes the order in which the balance adds up.
                var txnquery =
                             from txnrow in txntbl.Where(txnrow => 
                             (txnrow.ModNo == _modNo && (addon || txnrow.Added==0) && (txnrow.AdjDT > 0 || txnrow.TxnDT>0)))
                             orderby txnrow.RefNo, txnrow.TxnNo
                             select new
                             {
                                 id_num = txnrow.RefNo,
                                 rec_mod = _modNo,
                                 code = txnrow.TranCD,
                                 date = txnrow.TxnDT,
                                 use_adjdat = txnrow.AdjDT,
                                 tran_type = txnrow.TranType,
                                 rec_tran = txnrow.TxnNo,
                                 amount = txnrow.TxnAMT,
                                 code_desc = (txnrow.TranCD == 0 ? "" : DataUtil.TranCodeFiter(txnrow.TranCD).sDesc),
                                 comment = txnrow.Comment + (txnrow.AbbrComment.Length == 0 ? "" : "(" + txnrow.AbbrComment + ")"),
                                 addedsort = txnrow.Added,
                                 xrefinfo = (txnrow.XrefYR == 0 ? "" : "XR: " + DataUtil.MaskTin(txnrow.XrefTaxID) + " " + txnrow.XrefYR.ToString() + "/" + txnrow.XrefMO.ToString().PadLeft(2, '0')
                                  + " " + (txnrow.XrefTaxType == 0 ? "" : _ind.StaticINData.TaxType.FindByTaxType(txnrow.XrefTaxType).sDesc) + (txnrow.XrefModDesc.Length == 0 ? "" : " - " + txnrow.XrefModDesc)),
                                 adjsort = (txnrow.AdjDT > 0 ? txnrow.AdjDT : txnrow.TxnDT),
                                 txnrow.SuspDT,
                                 txnrow.IRSSOL
                             };
                // As in the other path, no matching rows returns null before any join.
                if (txnquery.Count() == 0)
                    return null;
                // Accumulated during enumeration of sortquery, in txnquery's RefNo and TxnNo
                // order.
                var baltotal = 0.0;
                // No reordering happens here, so each balance follows the filtered order exactly.
                var sortquery =
                              from txnrow in txnquery
                              select new
                              {
                                  txnrow.id_num,
                                  txnrow.rec_mod,
                                  txnrow.code,
                                  txnrow.date,
                                  txnrow.use_adjdat,
                                  txnrow.tran_type,
                                  txnrow.rec_tran,
                                  txnrow.amount,
                                  code_desc = (txnrow.code_desc.Length == 0 ? "Unknown" : txnrow.code_desc),
                                  txnrow.comment,
                                  txnrow.addedsort,
                                  txnrow.xrefinfo,
                                  nbalance = (!balst.Contains(txnrow.tran_type) ? baltotal = baltotal + txnrow.amount : baltotal),
                                  txnrow.adjsort,
                                  txnrow.SuspDT,
                                  txnrow.IRSSOL
                              };

                // Joins to Module and TaxType in the same way as the other path. Because the
                // ordering matches txnquery's, the balance column reads cumulatively down the
                // finished report.
                var txntable =
                             from t1 in sortquery
                             from mdrow in _IC.DMIModule.Module
                             where t1.rec_mod == mdrow.ModNo
                             from ttrow in _ind.StaticINData.TaxType
                             where mdrow.TaxType == ttrow.TaxType
                             orderby t1.id_num, t1.rec_tran
                             select new
                             {
                                 repno = 1,
                                 id_num = t1.id_num,
                                 code = t1.code,
                                 code_desc = t1.code_desc,
                                 tran_type = t1.tran_type,
                                 date = DataUtil.IntDateToDateTime(t1.date),
                                 amount = t1.amount,
                                 rec_mod = t1.rec_mod,
                                 comment = t1.comment,
                                 addedsort = t1.addedsort,
                                 idno = mdrow.IDNo,
                                 taxpayer = taxpayer,
                                 rec_tran = t1.rec_tran,
                                 taxyr = mdrow.TaxYear.ToString() + "/" + mdrow.TaxMonth.ToString().PadLeft(2, '0'),
                                 taxtype = mdrow.TaxType,
                                 taxtypedesc = ttrow.sDesc,
                                 xrefinfo = t1.xrefinfo,
                                 t1.nbalance,
                                 t1.adjsort,
                                 comments = _comments ? 1 : 0,
                                 t1.SuspDT,
                                 t1.IRSSOL
                             };
                // Rows go straight into report with no later re-sort, unlike the ShowSort path.
                using (var lh = new LinqHelper())
                {
                    report.Merge(lh.LINQToDataTable(txntable));
                }
            }
            // This still returns null when the join dropped every row.
            if (report.Rows.Count == 0)
            return null;

			// Holds at least one row here; every row shares the same taxpayer and comments values.
			return report;
        }

        #endregion
    }
}
