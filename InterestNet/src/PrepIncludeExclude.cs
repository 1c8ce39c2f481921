/*
 * Builds the flat DataTable behind the include/exclude adjustment report for one module. A caller
 * passes the controls object to the constructor, sets ModNo, calls PrepartData and then reads
 * dtDet, which is null when no usable rows were found. LoadReportTable copies the module
 * transcript and filters it to ModNo. It shapes each row through several LINQ projections, joins
 * the module and tax type tables, and flags suspect rows. It then sorts the rows and converts them
 * to a table in which empty dates become DBNull. Description lookups come from the shared
 * IntNetAppObj singleton, and the client name comes from the controls object.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlTypes;
using System.IO;
using TypedDataSets;
using DataVdb;
using InterestNetSingleton;

namespace InterestNet
{
    public class PrepIncludeExclude : IDisposable
    {
        // This class is used to assemble the data for the MOT-separate include/exclude adjustment report

        private bool disposed;// Track whether Dispose has been called.

        /// <summary>
        /// Set only by PrepartData; it holds the last built table, or null when the module gave no
        /// usable rows.
        /// </summary>
        private DataTable _rptDet;                          //	Full table for individual report

        // inputs
        private int _modNo;
        private int _jurCD;

        /// <summary>
        /// Shared application singleton; its StaticINData supplies the tax type and exclusion
        /// descriptions used in the projections.
        /// </summary>
        private IntNetAppObj _ind;
        /// <summary>
        /// Source of the file info, transcript and module tables, read again on each PrepartData
        /// call.
        /// </summary>
        private IntNetCtrls _IC;

        // Constructors
        public PrepIncludeExclude(IntNetCtrls IC)
        {
            _IC = IC;
            _ind = IntNetAppObj.Instance;
        }

        //Implement IDisposable.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Implementation of Dispose pattern.
        private void Dispose(bool disposing)
        {
            if (disposed == false)
            {
                disposed = true;
            }
        }

        //This destructor will run only if the Dispose method does not get called.
        // It gives your base class the opportunity to finalize.
        // Do not provide destructors in types derived from this class.
        ~PrepIncludeExclude()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }

        #region "Properties"

        /// <summary>
        /// Module number whose transcript rows are reported; set it before PrepartData, otherwise
        /// the default 0 is used as the filter.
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

        //the returned dataset... load the reports rdlc with this
        public DataTable dtDet
        {
            get { return _rptDet; }
        }

        #endregion

        /// <summary>
        /// Rebuilds the table on every call and reports whether any rows came out; a false result
        /// leaves dtDet null.
        /// </summary>
        public bool PrepartData()
        {
            _rptDet = LoadReportTable();
            if (_rptDet == null) return false;
            return true;
        }

        private DataTable LoadReportTable()
        {
            // Reads the first FileInfo row, so FileInfo must hold at least one row or the indexer
            // throws; this name is stamped on every output row as comp_nam.
            var taxpayer = _IC.DMIGeneral.FileInfo[0].ClientName;

            dsModule.TranscriptDataTable txnTableX = new dsModule.TranscriptDataTable();
            // Copies the transcript through a DataView into a fresh typed table, so the queries
            // run on typed columns and leave the source table alone.
            txnTableX.Merge(new DataView(_IC.DMIModule.Transcript).ToTable());

            // Keeps only the rows of ModNo and precomputes the display values. UseIncl is true
            // when Excluded is 1. A zero TranCD gives an empty TranDesc, and that empty text later
            // marks the row as bad data.
            var clientDetail = from txnrow in txnTableX
                               where txnrow.ModNo == _modNo
                               select new
                               {
                                   // A non-empty AbbrComment is appended in parentheses with no
                                   // space, so "Paid" and "PD" give "Paid(PD)". Debit and Credit
                                   // split TxnAMT by sign and keep the sign: -25 gives Debit 0 and
                                   // Credit -25, and 0 counts as a debit of 0. XrefInfo stays
                                   // empty when XrefYR is 0. Otherwise it joins the masked tax id,
                                   // the year and the month padded to two digits (3 becomes "03").
                                   // It also adds the tax type description when XrefTaxType is
                                   // nonzero, and " - " plus XrefModDesc when that text is
                                   // non-empty.
                                   txnrow.TxnNo,
                                   txnrow.RefNo,
                                   RecMod = _modNo,
                                   txnrow.TranCD,
                                   txnrow.TxnDT,
                                   txnrow.TxnAMT,
                                   txnrow.TranType,
                                   TranDesc = txnrow.TranCD == 0 ? "" : DataUtil.TranCodeFiter(txnrow.TranCD).sDesc,
                                   UseIncl = txnrow.Excluded == 1,
                                   txnrow.AdjDT,
                                   txnrow.SuspDT,
                                   Comment = txnrow.Comment + (txnrow.AbbrComment.Length == 0 ? "" : "(" + txnrow.AbbrComment + ")"),
                                   Debit = txnrow.TxnAMT >= 0 ? txnrow.TxnAMT : 0,
                                   Credit = txnrow.TxnAMT < 0 ? txnrow.TxnAMT : 0,
                                   Source = txnrow.Added == 1,
                                   txnrow.ExcludeCD,
                                   XrefInfo = txnrow.XrefYR == 0 ? "" : "XR: " + DataUtil.MaskTin(txnrow.XrefTaxID) + " " + txnrow.XrefYR.ToString() + "/" + txnrow.XrefMO.ToString().PadLeft(2, '0') + " " + (txnrow.XrefTaxType == 0 ? "" : _ind.StaticINData.TaxType.FindByTaxType(txnrow.XrefTaxType).sDesc) + (txnrow.XrefModDesc.Length == 0 ? "" : " - " + txnrow.XrefModDesc),
                               };

            // Count runs the deferred query here, and it runs again when dataDetail is enumerated;
            // with no rows for the module the method stops with null.
            if (clientDetail.Count() == 0)
            {
                return null;
            }

            // Renames the columns to the report's field names and adds the exclusion description,
            // which is left empty when ExcludeCD is 0.
            var dataDetail = from txnrow in clientDetail
                             select new
                             {
                                 rec_tran = txnrow.TxnNo,
                                 id_num = txnrow.RefNo,
                                 rec_mod = txnrow.RecMod,
                                 code = txnrow.TranCD,
                                 date = txnrow.TxnDT,
                                 amount = txnrow.TxnAMT,
                                 tran_type = txnrow.TranType,
                                 code_desc = txnrow.TranDesc,
                                 use_includ = txnrow.UseIncl,
                                 use_adjdat = txnrow.AdjDT,
                                 use_blkdat = txnrow.SuspDT,
                                 comment = txnrow.Comment,
                                 debit = txnrow.Debit,
                                 credit = txnrow.Credit,
                                 rec_source = txnrow.Source,
                                 exclcode = txnrow.ExcludeCD,
                                 xrefinfo = txnrow.XrefInfo,
                                 excldesc = txnrow.ExcludeCD == 0 ? "" : _ind.StaticINData.DecExclude.FindByExclCD(txnrow.ExcludeCD).ExclDesc
                             };


            // Tran types that count as bad data when use_blkdat is 0; lsuspequal also flags them.
            int[] badtxty = { 50, 60, 62, 64, 66, 70 };

            // The nested from/where clauses act as inner joins. A row whose module number has no
            // Module row, or whose module tax type has no TaxType row, is dropped, and a row that
            // matches several rows appears once per match.
            var listdetail = from rrow in
                                 (from txnrow in dataDetail
                                  from mdrow in _IC.DMIModule.Module
                                  where txnrow.rec_mod == mdrow.ModNo
                                  from ttrow in _ind.StaticINData.TaxType
                                  where (mdrow.TaxType == ttrow.TaxType)
                                  select new { txnrow, mdrow, ttrow })
                             select new
                             {
                                 // bad_data is true in four cases: a listed tran type has a zero
                                 // use_blkdat; use_blkdat is later than the effective date
                                 // (use_adjdat if nonzero, else date); code_desc is empty; or date
                                 // and use_adjdat are both 0. Example: date 5, use_adjdat 0 and
                                 // use_blkdat 7 give 7 <= 5, which is false, so the row is bad.
                                 // mainsort is 888888888 when use_includ is false, 999999999 when
                                 // it is true and exclcode is 0, and exclcode otherwise.
                                 rec_tran = rrow.txnrow.rec_tran,
                                 id_num = rrow.txnrow.id_num,
                                 rec_mod = rrow.txnrow.rec_mod,
                                 code = rrow.txnrow.code,
                                 date = rrow.txnrow.date,
                                 amount = rrow.txnrow.amount,
                                 tran_type = rrow.txnrow.tran_type,
                                 code_desc = rrow.txnrow.code_desc,
                                 use_includ = rrow.txnrow.use_includ,
                                 use_adjdat = rrow.txnrow.use_adjdat,
                                 use_blkdat = rrow.txnrow.use_blkdat,
                                 comment = rrow.txnrow.comment,
                                 debit = rrow.txnrow.debit,
                                 credit = rrow.txnrow.credit,
                                 rec_source = rrow.txnrow.rec_source,
                                 exclcode = rrow.txnrow.exclcode,
                                 xrefinfo = rrow.txnrow.xrefinfo,
                                 excldesc = rrow.txnrow.excldesc,
                                 id_no = rrow.mdrow.IDNo,
                                 comp_nam = taxpayer,
                                 yrmom = rrow.mdrow.TaxYear.ToString() + "/" + rrow.mdrow.TaxMonth.ToString().PadLeft(2, '0'),
                                 taxtype = rrow.mdrow.TaxType,
                                 type_desc = rrow.ttrow.sDesc,
                                 bad_data = (badtxty.Contains(rrow.txnrow.tran_type) && rrow.txnrow.use_blkdat == 0) || !(rrow.txnrow.use_blkdat <= (rrow.txnrow.use_adjdat == 0 ? rrow.txnrow.date : rrow.txnrow.use_adjdat) && rrow.txnrow.code_desc.Length != 0) || (rrow.txnrow.date == 0 && rrow.txnrow.use_adjdat == 0),
                                 mainsort = rrow.txnrow.use_includ == false ? 888888888 : rrow.txnrow.exclcode == 0 ? 999999999 : rrow.txnrow.exclcode,
                                 lsuspequal = badtxty.Contains(rrow.txnrow.tran_type)
                             };

            // Puts rows with bad_data false before true, then use_includ false before true, then
            // sorts by mainsort and id_num. In the use_includ true group, rows with an exclusion
            // code come first by code, and code 0 rows follow while codes stay below 999999999.
            // The false group shares 888888888 and so falls back to id_num.
            var sortdetail = from rrow in listdetail
                             orderby rrow.bad_data, rrow.use_includ, rrow.mainsort, rrow.id_num
                             select new
                             {
                                 // qarow is a constant 1 column; the three integer dates become
                                 // DateTime values here, so those table columns hold DateTime.
                                 qarow = 1,
                                 rrow.rec_tran,
                                 rrow.id_num,
                                 rrow.code,
                                 date = DataUtil.IntDateToDateTime(rrow.date),
                                 rrow.amount,
                                 rrow.tran_type,
                                 rrow.code_desc,
                                 rrow.use_includ,
                                 use_adjdat = DataUtil.IntDateToDateTime(rrow.use_adjdat),
                                 use_blkdat = DataUtil.IntDateToDateTime(rrow.use_blkdat),
                                 rrow.comment,
                                 rrow.debit,
                                 rrow.credit,
                                 rrow.rec_source,
                                 rrow.exclcode,
                                 rrow.xrefinfo,
                                 rrow.excldesc,
                                 rrow.id_no,
                                 rrow.yrmom,
                                 rrow.taxtype,
                                 rrow.type_desc,
                                 rrow.bad_data,
                                 rrow.mainsort,
                                 rrow.lsuspequal
                             };
            // this is to clean up dates and get them to correspond with original DB schema
            DataTable dtable = new DataTable("1");
            // Merging into an empty table named "1" brings over the converted table's columns as
            // well as its rows.
            using (LinqHelper ls = new LinqHelper())
            {
                dtable.Merge(ls.LINQToDataTable(sortdetail));
            }
            // Any date equal to DateTime.MinValue is stored as DBNull so the report shows a blank;
            // the DBNull check comes first because casting DBNull to DateTime would throw.
            foreach (DataRow qrow in dtable.Rows)
            {
                if (qrow["date"] != System.DBNull.Value)
                    if ((DateTime)qrow["date"] == DateTime.MinValue)
                    {
                        qrow["date"] = System.DBNull.Value;
                    }
                if (qrow["use_adjdat"] != System.DBNull.Value)
                    if ((DateTime)qrow["use_adjdat"] == DateTime.MinValue)
                    {
                        qrow["use_adjdat"] = System.DBNull.Value;
                    }
                if (qrow["use_blkdat"] != System.DBNull.Value)
                    if ((DateTime)qrow["use_blkdat"] == DateTime.MinValue)
                    {
                        qrow["use_blkdat"] = System.DBNull.Value;
                    }
            }

            // The joins can drop every row even after the earlier count check passed, so an empty
            // result also returns null.
            if (dtable.Rows.Count == 0)
            {
                return null;
            }
            return dtable;
        }
    }
}
