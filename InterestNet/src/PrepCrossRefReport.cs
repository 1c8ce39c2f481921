/*
 * Builds the data table behind a cross-reference transaction report for the module whose number is
 * set in ModNo before PrepartData is called. LoadReportTable chains LINQ queries over that
 * module's transcript rows. It keeps rows with a nonzero amount that carry cross-reference fields
 * or a listed code, finds the module and transaction each one points to, and adds cycle start
 * dates from value rows. Each row is then given a link category by GetLinkCat, sorted, masked and
 * formatted, and the result is exposed through dtDet. When nothing qualifies, a warning box is
 * shown and dtDet is null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Holds the shared controls object and the application singleton for one report build; the
    /// caller sets ModNo, calls PrepartData, then reads dtDet.
    /// </summary>
    public class PrepCrossRefReport : IDisposable
    {
        /// <summary>
        /// Guards Dispose(bool) so its body runs once; that body only sets this flag.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Result of the last PrepartData call; null before the first call or when no rows
        /// qualified.
        /// </summary>
        private DataTable _rptDet;
        /// <summary>
        /// Module number that LoadReportTable restricts transcript rows to; it must be set before
        /// PrepartData.
        /// </summary>
        private int _modNo;
        private int _jurCD;
        private int _repNo;

        /// <summary>
        /// Application-wide singleton, used here for the cycle, tax-type and cross-reference code
        /// lookup tables.
        /// </summary>
        InterestNetSingleton.IntNetAppObj _ind;
        /// <summary>
        /// Supplies the transcript, module and value tables the queries read, and the main form
        /// that owns the warning boxes; it is given a new empty dsProc if it has none.
        /// </summary>
        IntNetCtrls _IC;

        /// <summary>
        /// Stores the controls object and caches the singleton instance; no data is read until
        /// PrepartData.
        /// </summary>
        public PrepCrossRefReport(IntNetCtrls IC)
        {
            _IC = IC;
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
        }
        /// <summary>
        /// Dispose pattern in which disposing only marks the instance as disposed and suppresses
        /// the finalizer; the cached table is not cleared.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                this.disposed = true;
            }
        }

        /// <summary>
        /// Finalizer takes the same path with disposing false, which again only sets the flag.
        /// </summary>
        ~PrepCrossRefReport()
        {
            Dispose(false);
        }
        public int RepNo
        {
            get { return _repNo; }
            set { _repNo = value; }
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
        /// <summary>
        /// Null until PrepartData succeeds; its columns come from the anonymous type in the final
        /// query, so renaming a property there renames the matching column.
        /// </summary>
        public DataTable dtDet
        {
            get { return _rptDet; }
        }

        /// <summary>
        /// Rebuilds dtDet from current data; returns false when LoadReportTable found nothing, in
        /// which case the user has already seen a warning.
        /// </summary>
        public bool PrepartData()
        {
            _rptDet = LoadReportTable();
            if (_rptDet == null)
                return false;

            return true;
        }
        /// <summary>
        /// Treats sValue as a cycle number and returns that cycle's start date from the static
        /// cycle table; a non-numeric value, an overflow or any exception in the lookup yields 0
        /// instead of throwing, so one bad value row cannot stop the report.
        /// </summary>
        private int GetCycleDate(string sValue)
        {
            try
            {
                return _ind.StaticINData.Cycles.FindByCycleNo(Convert.ToInt32(sValue)).StartDate;
            }
            catch { return 0; }
        }

        /// <summary>
        /// Runs the whole pipeline and returns the formatted table, or null after showing a
        /// warning. The LINQ queries are deferred and are enumerated again by Count and by
        /// LINQToDataTable, so the source tables are read more than once; changes in between would
        /// make the count and the rows disagree.
        /// </summary>
        private DataTable LoadReportTable()
        {
          // Transaction codes that qualify a row on their own, even when its four cross-reference
          // fields are not all filled in.
          int[] rptCodes = { 700, 703, 706, 710, 716, 730, 736, 756, 790, 796, 820, 824, 826, 830, 836, 850, 856, 876, 890, 898 };
          string IDNO = _IC.DMIGeneral.FileInfo[0].ClientName; //The taxpayer for the subject module
          // Copies only current rows of the module's transcript into a fresh typed table, so
          // deleted rows are dropped; the joins below read this copy rather than the live table.
          TypedDataSets.dsModule.TranscriptDataTable transxTable = new TypedDataSets.dsModule.TranscriptDataTable();
          transxTable.Merge(new DataView(_IC.DMIModule.Transcript, "", "", DataViewRowState.CurrentRows).ToTable());

          //JOIN TO the client's modules.

          var LoadClVisReportQuery =
          from txnrow in transxTable
          from mdrow in _IC.DMIModule.Module
          where ((txnrow.TxnAMT != 0) &&
          ((txnrow.XrefTaxID.Length > 0 && txnrow.XrefYR > 0 && txnrow.XrefMO > 0 && txnrow.XrefTaxType > 0)
          || rptCodes.Contains(txnrow.TranCD)) && txnrow.ModNo == mdrow.ModNo && txnrow.ModNo == _modNo)
          select new
          {
            // Yields one row per qualifying transcript row of the selected module. The cross join
            // with Module is narrowed by ModNo equality, so each transaction pairs with its own
            // module row and picks up IDNo, tax period and description. A row qualifies with a
            // nonzero amount and either all four cross-reference fields set or a code from
            // rptCodes. Excluded and Added become booleans, with any nonzero value meaning true.
            ModNo = mdrow.ModNo,
            TxnNo = txnrow.TxnNo,
            IDNum = mdrow.IDNo,
            TaxType = mdrow.TaxType,
            TaxYear = mdrow.TaxYear,
            TaxMonth = mdrow.TaxMonth,
            TranCD = txnrow.TranCD,
            TxnDT = txnrow.TxnDT,
            TxnAMT = txnrow.TxnAMT,
            AdjDT = txnrow.AdjDT,
            Excluded = txnrow.Excluded == 0 ? false : true,
            ExcludeCD = txnrow.ExcludeCD,
            RefNo = txnrow.RefNo,
            Added = txnrow.Added == 0 ? false : true,
            XrefTxnNo = txnrow.XrefTxnNo,
            XrefTaxID = txnrow.XrefTaxID.Length > 0 ? txnrow.XrefTaxID : "",
            XrefYR = txnrow.XrefYR,
            XrefMO = txnrow.XrefMO,
            XrefTaxType = txnrow.XrefTaxType,
            ModDesc = mdrow.ModDesc,
            XrefModDesc = txnrow.XrefModDesc
          };


          // Left outer join that looks for the module the cross-reference points to: taxpayer id
          // and module description are compared after trimming, while year, month and tax type
          // must match exactly. xr_recmod holds the matched module number, or 0 when no module in
          // the client matches, which GetLinkCat later reports as category 2. Several matching
          // modules would repeat the transaction row.
          var LoadCrossRefQuery =
          from clRow in LoadClVisReportQuery
          join txnrow in _IC.DMIModule.Module
          on new { xr_taxid = clRow.XrefTaxID.Trim(), xr_moddesc = clRow.XrefModDesc.Trim(), xr_year = clRow.XrefYR, xr_month = clRow.XrefMO, xr_typeno = clRow.XrefTaxType }
          equals new { xr_taxid = txnrow.IDNo.Trim(), xr_moddesc = txnrow.ModDesc.Trim(), xr_year = txnrow.TaxYear, xr_month = txnrow.TaxMonth, xr_typeno = txnrow.TaxType } into outer
          from a in outer.DefaultIfEmpty()
          select new
          {
              rec_mod = clRow.ModNo,
              rec_tran = clRow.TxnNo, //rec_tran; rec_tran;RecNo in db;Xtran['C'];0
              id_no = clRow.IDNum,//id_no; id_no;; taxpayer id;X;0
              tax_type = clRow.TaxType,
              taxyear = clRow.TaxYear,
              taxmonth = clRow.TaxMonth,
              code = clRow.TranCD,//code; code; transaction code;X
              date = clRow.TxnDT,//date; int; ; Date of a Transaction, if (year > 1901) months = ((year - 1900) * 12) + m; else months = month (absolute months);X;""
              amount = clRow.TxnAMT, //amount; amount; Transaction amount;X;0
              use_adjdat = clRow.AdjDT,//use_adjdate;AdjDT; Adjust Data Transaction interest date for tax;X;""
              use_incl = clRow.Excluded,//use_inc;Y=true;"N" if use_incl = false; "" if use_incl = true; 1 bit; "Y" : "N"; Include in interest toggle;X;""
              excl_code = clRow.ExcludeCD,//excl_code;"" if exclude_code(0) = 0 or <=96; al_left(rs!ExcludeCD,1); Exclude code;X
              id_num = clRow.RefNo, //id_num; RefNo; Reference number;X;""
              rec_source = clRow.Added,//rec_source; rec_source; source of recording: 0=resident, 5=combine, 7=splitl;X;""
              x_rectran = clRow.XrefTxnNo,//x_rectran; x_rectran; cross reference transaction 0 = none;X;0
              xr_taxid = clRow.XrefTaxID.Length > 0 ? clRow.XrefTaxID : "",// xr_taxid
              xr_year = clRow.XrefYR,//xr_year;xr_year;X;0
              xr_month = clRow.XrefMO,//xr_month;xr_month;X;0
              xr_typeno = clRow.XrefTaxType,//xr_typeno;xr_typeno;X;0
              xr_recmod = (a != null) ? a.ModNo : 0,
              moddesc = clRow.ModDesc, //Filename;Y
              xr_moddesc = clRow.XrefModDesc,//xr_moddesc X;X;""
          };

            //END OF JOIN
            if (LoadCrossRefQuery.Count() == 0)
            {
              // The count enumerates the full join once; an empty result ends the build with a
              // warning owned by the main form, and PrepartData then returns false.
              DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm, "There are no cross reference transactions in the selected module to report.", "No Data to Report", MessageBoxButtons.OK, MessageBoxIcon.Warning);
              return null;
            }
            // An empty dsProc has no value rows, so both cycle-date joins below then find nothing
            // and every cycle date stays 0.
            if (_IC.DMIProc == null)
                _IC.DMIProc = new TypedDataSets.dsProc();
            // Value codes whose rows carry the cycle number in sValue; only rows with one of these
            // codes take part in the cycle-date joins.
            int[] vallst = new int[]{ 4000, 6026 };

          // Left join of each row to its value rows by transaction and module number. Anonymous
          // types compare all their members, so the constant true members on the left force the
          // right side to have a listed ValCD and a non-empty sValue; other value rows never
          // match. With no match cycdate is 0, and more than one match repeats the row once per
          // cycle date.
          var LoadCrossRefValQuery = from txnrow in LoadCrossRefQuery
                                     join xyrow in _IC.DMIProc.TranVal
                                     on new { rec_tran = txnrow.rec_tran, rec_mod = txnrow.rec_mod, isValid = true, hasData = true } equals new { rec_tran = xyrow.TxnNo, rec_mod = xyrow.ModNo, isValid = vallst.Contains(xyrow.ValCD), hasData = (xyrow.sValue.Length > 0) } into outJoinOne
                                     from xyrow in outJoinOne.DefaultIfEmpty()
                                     select new
                                     {
                                       rec_mod = txnrow.rec_mod,
                                       rec_tran = txnrow.rec_tran, //rec_tran; rec_tran;RecNo in db;Xtran['C'];0
                                       id_no = txnrow.id_no,//id_no; id_no;; taxpayer id;X;0
                                       tax_type = txnrow.tax_type,
                                       taxyear = txnrow.taxyear,
                                       taxmonth = txnrow.taxmonth,
                                       code = txnrow.code,//code; code; transaction code;X
                                       date = txnrow.date,//date; int; ; Date of a Transaction, if (year > 1901) months = ((year - 1900) * 12) + m; else months = month (absolute months);X;""
                                       amount = txnrow.amount, //amount; amount; Transaction amount;X;0
                                       use_adjdat = txnrow.use_adjdat,//use_adjdate;AdjDT; Adjust Data Transaction interest date for tax;X;""
                                       use_incl = txnrow.use_incl,//use_inc;Y=true;"N" if use_incl = false; "" if use_incl = true; 1 bit; "Y" : "N"; Include in interest toggle;X;""
                                       excl_code = txnrow.excl_code,//excl_code;"" if exclude_code(0) = 0 or <=96; al_left(rs!ExcludeCD,1); Exclude code;X
                                       id_num = txnrow.id_num, //id_num; RefNo; Reference number;X;""
                                       rec_source = txnrow.rec_source,//rec_source; rec_source; source of recording: 0=resident, 5=combine, 7=splitl;X;""
                                       x_rectran = txnrow.x_rectran,
                                       xr_taxid = txnrow.xr_taxid,
                                       xr_year = txnrow.xr_year,
                                       xr_month = txnrow.xr_month,
                                       xr_typeno = txnrow.xr_typeno,
                                       xr_recmod = txnrow.xr_recmod,
                                       cycdate = xyrow==null?0:GetCycleDate(xyrow.sValue),
                                       moddesc = txnrow.moddesc, //Filename;Y
                                       xr_moddesc = txnrow.xr_moddesc,//xr_moddesc X;X;""
                                     };
          // Left join on the pointed-to module and transaction number that copies the partner
          // transaction's code, dates, amount, flags and reference number into the xr_ fields.
          // Without a partner, because xr_recmod or x_rectran is 0 or no such transcript row
          // exists, these fields fall back to 0 or false, and a zero xr_code is what GetLinkCat
          // reads as category 3. xr_useind is true only when the partner's Excluded equals 1,
          // while xr_source treats any nonzero Added as true.
          var LoadCrossRefQueryWithCat = from txnrow in LoadCrossRefValQuery
                                         join xtrow in transxTable
                                         on new { rec_mod = txnrow.xr_recmod, rec_tran = txnrow.x_rectran } equals new { rec_mod = xtrow.ModNo, rec_tran = xtrow.TxnNo } into outerj
                                         from a in outerj.DefaultIfEmpty()
                                         select new
                                         {
                                           rec_mod = txnrow.rec_mod,
                                           rec_tran = txnrow.rec_tran, //rec_tran; rec_tran;RecNo in db;Xtran['C'];0
                                           id_no = txnrow.id_no,//id_no; id_no;; taxpayer id;X;0
                                           tax_type = txnrow.tax_type,
                                           taxyear = txnrow.taxyear,
                                           taxmonth = txnrow.taxmonth,
                                           code = txnrow.code,//code; code; transaction code;X
                                           date = txnrow.date,//date; int; ; Date of a Transaction, if (year > 1901) months = ((year - 1900) * 12) + m; else months = month (absolute months);X;""
                                           amount = txnrow.amount, //amount; amount; Transaction amount;X;0
                                           use_adjdat = txnrow.use_adjdat,//use_adjdate;AdjDT; Adjust Data Transaction interest date for tax;X;""
                                           use_incl = txnrow.use_incl,//use_inc;Y=true;"N" if use_incl = false; "" if use_incl = true; 1 bit; "Y" : "N"; Include in interest toggle;X;""
                                           excl_code = txnrow.excl_code,//excl_code;"" if exclude_code(0) = 0 or <=96; al_left(rs!ExcludeCD,1); Exclude code;X
                                           id_num = txnrow.id_num, //id_num; RefNo; Reference number;X;""
                                           rec_source = txnrow.rec_source,//rec_source; rec_source; source of recording: 0=resident, 5=combine, 7=splitl;X;""
                                           x_rectran = txnrow.x_rectran,
                                           xr_taxid = txnrow.xr_taxid,
                                           xr_year = txnrow.xr_year,
                                           xr_month = txnrow.xr_month,
                                           xr_typeno = txnrow.xr_typeno,
                                           xr_recmod = txnrow.xr_recmod,
                                           xr_code = a == null ? 0 : a.TranCD,
                                           xr_date = a == null ? 0 : a.TxnDT,
                                           xr_amount = a == null ? 0.00 : a.TxnAMT,
                                           xr_adjdate = a == null ? 0 : a.AdjDT,
                                           xr_useind = a == null ? false : (a.Excluded == 1 ? true : false),
                                           xr_exccode = a == null ? 0 : a.ExcludeCD,
                                           xr_idnum = a == null ? 0 : a.RefNo,
                                           xr_source = a == null ? false : (a.Added == 0 ? false : true),
                                           cycdate = txnrow.cycdate,
                                           moddesc = txnrow.moddesc, //Filename;Y
                                           xr_moddesc = txnrow.xr_moddesc,//xr_moddesc X;X;""
                                         };
          // Same value-row join as for cycdate, now keyed on the partner transaction, giving
          // xrcycdate. The category, its description and both tax-type descriptions start as 0 and
          // empty strings so the columns exist in the table; the loop below fills them.
          var LoadCrossRefQueryWithXrefCycle = from txnrow in LoadCrossRefQueryWithCat
                                               join xyrow in _IC.DMIProc.TranVal
                                               on new { rec_tran = txnrow.x_rectran, rec_mod = txnrow.xr_recmod, isValid = true, hasData = true } equals new { rec_tran = xyrow.TxnNo, rec_mod = xyrow.ModNo, isValid = vallst.Contains(xyrow.ValCD), hasData = (xyrow.sValue.Length > 0) } into outJoinOne
                                               from xyrow in outJoinOne.DefaultIfEmpty()
                                               select new
                                               {
                                                 rec_mod = txnrow.rec_mod,
                                                 rec_tran = txnrow.rec_tran,
                                                 id_no = txnrow.id_no,
                                                 tax_type = txnrow.tax_type,
                                                 taxyear = txnrow.taxyear,
                                                 taxmonth = txnrow.taxmonth,
                                                 code = txnrow.code,
                                                 date = txnrow.date,
                                                 amount = txnrow.amount,
                                                 use_adjdat = txnrow.use_adjdat,
                                                 use_incl = txnrow.use_incl,
                                                 excl_code = txnrow.excl_code,
                                                 id_num = txnrow.id_num,
                                                 rec_source = txnrow.rec_source,
                                                 x_rectran = txnrow.x_rectran,
                                                 xr_taxid = txnrow.xr_taxid,
                                                 xr_year = txnrow.xr_year,
                                                 xr_month = txnrow.xr_month,
                                                 xr_typeno = txnrow.xr_typeno,
                                                 xr_recmod = txnrow.xr_recmod,
                                                 xr_code = txnrow.xr_code,
                                                 xr_date = txnrow.xr_date,
                                                 xr_amount = txnrow.xr_amount,
                                                 xr_adjdate = txnrow.xr_adjdate,
                                                 xr_useind = txnrow.xr_useind,
                                                 xr_exccode = txnrow.xr_exccode,
                                                 xr_idnum = txnrow.xr_idnum,
                                                 xr_source = txnrow.xr_source,
                                                 cycdate = txnrow.cycdate,
                                                 xrcycdate = xyrow == null ? 0 : GetCycleDate(xyrow.sValue),
                                                 prt_cat = 0,
                                                 cat_desc = "",
                                                 moddesc = txnrow.moddesc,
                                                 xr_moddesc = txnrow.xr_moddesc,
                                                 type_desc = "",
                                                 xr_tdesc = "",
                                               };
          // Flattens each allowed code pair into one integer, the first code times 10000 plus the
          // second; for example codes 12 and 34 give 120034. GetLinkCat builds the same key in
          // both orders, and keys stay distinct only while the second code is below 10000.
          List<int> validRefCodes = new List<int>();
          foreach (TypedDataSets.StaticINData.XRefCodesRow t in _ind.StaticINData.XRefCodes)
            validRefCodes.Add(t.Code1 * 10000 + t.Code2);

          GetLinkCat bb;
          // Typed report table; Merge maps the query's properties onto its columns by name.
          AnalyzeReportsData.TranXRefReportDataTable dt1 = new AnalyzeReportsData.TranXRefReportDataTable();
          using (var ctx = new LinqHelper())
            dt1.Merge(ctx.LINQToDataTable(LoadCrossRefQueryWithXrefCycle));
          // Fills the placeholder columns row by row: the link category from GetLinkCat, and
          // tax-type descriptions from the static TaxType table. The partner's description is
          // looked up only for a positive xr_typeno, so rows without cross-reference data keep an
          // empty string.
          foreach (TypedDataSets.AnalyzeReportsData.TranXRefReportRow t in dt1)
          {
            bb = new GetLinkCat(t.use_adjdat, t.xr_adjdate, t.xr_taxid, t.xr_year, t.xr_month, t.xr_typeno, t.xr_recmod, t.xr_code, t.amount, t.xr_amount, t.date, t.xr_date, t.code, validRefCodes);
            t.prt_cat = bb.CatInfo.LinkNo;
            t.cat_desc = bb.CatInfo.LinkDesc;
            if (!t.Istax_typeNull())
              t.type_desc = _ind.StaticINData.TaxType.FindByTaxType(t.tax_type).sDesc;
            if (!t.Isxr_typenoNull() && t.xr_typeno > 0)
              t.xr_tdesc = _ind.StaticINData.TaxType.FindByTaxType(t.xr_typeno).sDesc;
          }
          // Marks the in-place edits as unchanged before the rows are projected again.
          dt1.AcceptChanges();
          // Orders by taxpayer, tax type and period, then link category and transaction number, so
          // rows of one period are grouped by category. Ids are masked and integer dates are
          // turned into DateTime here, and string columns are added for display.
          var tran_query = from c in dt1
                           orderby c.id_no, c.tax_type, c.taxyear, c.taxmonth, c.prt_cat, c.rec_tran
                           select new
                             {
                               // supt is 1 on every row. In the trailing string columns, tyear
                               // joins year and zero-padded month with a slash (month 3 gives
                               // "03"), and txryear does the same without a slash and is empty
                               // when xr_year is 0. xr_idnum1 is empty when there is no partner
                               // transaction number, and the two check columns hold " X  " for
                               // true.
                               supt = 1,
                               rec_mod = c.rec_mod, //rec_mod; rec_mod; file number
                               rec_tran = c.rec_tran, //rec_tran; rec_tran;RecNo in db;Xtran['C'];0
                               id_no = DataUtil.MaskTin(c.id_no),//id_no; id_no;; taxpayer id;X;0
                               tax_type = c.tax_type,
                               taxyear = c.taxyear,
                               taxmonth = c.taxmonth,
                               code = c.code,//code; code; transaction code;X
                               date = DataUtil.IntDateToDateTime(c.date),//date; int; ; Date of a Transaction, if (year > 1901) months = ((year - 1900) * 12) + m; else months = month (absolute months);X;""
                               amount = c.amount, //amount; amount; Transaction amount;X;0
                               use_adjdat = DataUtil.IntDateToDateTime(c.use_adjdat),//use_adjdate;AdjDT; Adjust Data Transaction interest date for tax;X;""
                               use_incl = c.use_incl,//use_inc;Y=true;"N" if use_incl = false; "" if use_incl = true; 1 bit; "Y" : "N"; Include in interest toggle;X;""
                               excl_code = c.excl_code,//excl_code;"" if exclude_code(0) = 0 or <=96; al_left(rs!ExcludeCD,1); Exclude code;X
                               id_num = c.id_num, //id_num; RefNo; Reference number;X;""
                               rec_source = c.rec_source,//rec_source; rec_source; source of recording: 0=resident, 5=combine, 7=splitl;X;""
                               x_rectran = c.x_rectran,
                               xr_taxid = DataUtil.MaskTin(c.xr_taxid),
                               xr_year = c.xr_year,
                               xr_month = c.xr_month,
                               xr_typeno = c.xr_typeno,
                               xr_recmod = c.xr_recmod,
                               xr_code = c.xr_code,
                               xr_date = DataUtil.IntDateToDateTime(c.xr_date),
                               xr_amount = c.xr_amount,
                               xr_adjdate = DataUtil.IntDateToDateTime(c.xr_adjdate),
                               xr_useind = c.xr_useind,
                               xr_exccode = c.xr_exccode,
                               xr_idnum = c.xr_idnum,
                               xr_source = c.xr_source,
                               cycdate = DataUtil.IntDateToDateTime(c.cycdate),
                               xrcycdate = DataUtil.IntDateToDateTime(c.xrcycdate),
                               prt_cat = c.prt_cat,
                               cat_desc = c.cat_desc,
                               moddesc = c.moddesc, //Filename;Y
                               xr_moddesc = c.xr_moddesc,//xr_moddesc X;X;""
                               type_desc = c.type_desc,
                               xr_tdesc = c.xr_tdesc,
                               id_num1 = c.id_num.ToString(),
                               xr_idnum1 = c.x_rectran == 0 ? "" : c.xr_idnum.ToString(),
                               use_incl1 = c.use_incl == true ? " X  " : "",
                               xr_useind1 = c.xr_useind == true ? " X  " : "",
                               tyear = c.taxyear.ToString() + @"/" + c.taxmonth.ToString().PadLeft(2, '0'),
                               txryear = c.xr_year > 0 ? c.xr_year.ToString() + c.xr_month.ToString().PadLeft(2, '0') : "",
                               taxtdesc = c.type_desc,
                               xr_tdesc1 = c.xr_tdesc,
                             };
            // Second, untyped table built from the formatted query; its columns are those of the
            // anonymous type above.
            DataTable dt = new DataTable("1");
            using (var ctx = new LinqHelper())
                dt.Merge(ctx.LINQToDataTable(tran_query));
            // Replaces DateTime.MinValue in the six date columns with DBNull so those dates are
            // stored as missing rather than as a real date; the DBNull check comes first because
            // casting DBNull to DateTime would throw.
            foreach (DataRow j in dt.Rows)
            {
              if (j["date"] != System.DBNull.Value)
                if ((DateTime)j["date"] == DateTime.MinValue)
                  j["date"] = System.DBNull.Value;
              if (j["use_adjdat"] != System.DBNull.Value)
                if ((DateTime)j["use_adjdat"] == DateTime.MinValue)
                  j["use_adjdat"] = System.DBNull.Value;
              if (j["xr_date"] != System.DBNull.Value)
                if ((DateTime)j["xr_date"] == DateTime.MinValue)
                  j["xr_date"] = System.DBNull.Value;
              if (j["xr_adjdate"] != System.DBNull.Value)
                if ((DateTime)j["xr_adjdate"] == DateTime.MinValue)
                  j["xr_adjdate"] = System.DBNull.Value;
              if (j["cycdate"] != System.DBNull.Value)
                if ((DateTime)j["cycdate"] == DateTime.MinValue)
                  j["cycdate"] = System.DBNull.Value;
              if (j["xrcycdate"] != System.DBNull.Value)
                if ((DateTime)j["xrcycdate"] == DateTime.MinValue)
                  j["xrcycdate"] = System.DBNull.Value;
            }
            // Second empty check on the final table, with the same warning and null result as the
            // earlier one.
            if (dt.Rows.Count == 0)
            {
              DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm, "There are no cross reference transactions in the selected module to report.", "No Data to Report", MessageBoxButtons.OK, MessageBoxIcon.Warning);
              return null;
            }
            return dt;
        }

        /// <summary>
        /// Category number and text returned by GetLinkCat; it is a value type, so CatInfo hands
        /// out a copy.
        /// </summary>
        private struct XCat
        {
            public int LinkNo;
            public string LinkDesc;
        }
        /// <summary>
        /// Assigns one link category to a row by testing its cross-reference against its partner.
        /// The checks run in a fixed order and the first one that fails decides the category; 10
        /// means every check passed.
        /// </summary>
        private class GetLinkCat
        {
            private int linkNo = 0;
            private string linkDesc = "";
            /// <summary>
            /// Dates compared in check 5: the adjusted date when it is positive, otherwise the
            /// transaction date, for the row and for its partner.
            /// </summary>
            private int date1;
            private int date2;
            private XCat _xcat;
            /// <summary>
            /// Transaction codes of the row that are exempt from the date comparison.
            /// </summary>
            int[] tclist = { 863, 830, 710, 716 };

            public GetLinkCat(int adjdate, int xadjdate, string xtaxid, int xyear, int xmonth, int xtypeno, int xmdcd, int xtrncd, double amt, double xamt, int txndt, int xtxndt, int tranCD, List<int> xrefcodes)
            {
              linkNo = 0;
              linkDesc = "";
              date1 = adjdate > 0 ? adjdate : txndt;
              date2 = xadjdate > 0 ? xadjdate : xtxndt;
              // Check 1: any of the four cross-reference fields is missing. Every later line
              // assigns only while linkNo is still 0, so the earliest failing check wins.
              linkNo = (linkNo == 0 && ((xtaxid.Length == 0) || xyear == 0 || xmonth == 0 || xtypeno == 0)) ? 1 : linkNo;
              // Check 2: no module matched the cross-reference, so the module number is 0.
              linkNo = (linkNo == 0 && xmdcd == 0) ? 2 : linkNo;
              // Check 3: no partner transaction was found, shown by a zero partner code.
              linkNo = (linkNo == 0 && xtrncd == 0) ? 3 : linkNo;
              // Check 4: the partner amount must be the exact negation of this amount; 150.0
              // against -150.0 passes, while 150.0 against 150.0 or -149.99 fails. The doubles are
              // compared without tolerance.
              linkNo = (linkNo == 0 && (amt * -1) != xamt) ? 4 : linkNo;
              // Check 5: the two dates must agree unless this row's code is in tclist.
              linkNo = (linkNo == 0 && date1 != date2 && !tclist.Contains(tranCD)) ? 5 : linkNo;
              // Check 6: the pair of codes must appear in xrefcodes in either order; with codes
              // 700 and 12 the keys 7000012 and 120700 are tried.
              linkNo = (linkNo == 0 && (!xrefcodes.Contains(tranCD * 10000 + xtrncd) && !xrefcodes.Contains(xtrncd * 10000 + tranCD))) ? 6 : linkNo;
              linkNo = (linkNo == 0) ? 10 : linkNo;
              // Maps the category number to the text that ends up in cat_desc on the report row.
              switch (linkNo)
              {
                  case 1:
                      {
                          linkDesc = "Incomplete or Non-Existant X-Rref Data";
                          break;
                      }
                  case 2:
                      {
                          linkDesc = "X-Ref Module is Not in the Client";
                          break;
                      }
                  case 3:
                      {
                          linkDesc = "Transaction is Not Found in X-Ref Module";
                          break;
                      }
                  case 4:
                      {
                          linkDesc = "Amount Inconsistancy Between X-Ref Transactions";
                          break;
                      }
                  case 5:
                      {
                          linkDesc = "Date Inconsistancy Between X-Ref Transactions";
                          break;
                      }
                  case 6:
                      {
                          linkDesc = "Code Inconsistancy Between X-Ref Transactions";
                          break;
                      }
                  case 10:
                      {
                          linkDesc = "Valid Link";
                          break;
                      }
                  default:
                      {
                          linkDesc = "Error in Category Assignment";
                          break;
                      }
              }
              // Packs the result for CatInfo; an instance is built for each row and read once.
              _xcat = new XCat();
              _xcat.LinkNo = linkNo;
              _xcat.LinkDesc = linkDesc;
            }
            public XCat CatInfo
            {
                get { return _xcat; }
            }
        }
    }
}
