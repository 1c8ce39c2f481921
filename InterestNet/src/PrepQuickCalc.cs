/*
 * Builds the data table for a quick-calculation transaction report on one module. A caller sets
 * ModNo and RepNo, then calls PrepartData, which stores LoadReportTable's result for dtDet.
 * LoadReportTable projects the module's QCTranscripts rows into report fields, adds heading values
 * and totals from the QuickCalc data and the static tables, flags questionable rows with BadData
 * and ranks exclusions with GetMainSort, then orders on those values and flattens the rows into an
 * untyped table. The run-selection description is looked up with the QuickCalc object's
 * CurrentQCNo.
 */
#region

using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DMICustomMessageBox;

#endregion

namespace InterestNet
{
    public class PrepQuickCalc : IDisposable
    {
        #region Instance Variables

        /// <summary>
        /// Set by the first Dispose call; Dispose releases nothing else.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Result of the last PrepartData run; null before any run and after a run with no rows.
        /// </summary>
        private DataTable _rptDet;
        private int _modNo;
        private int _jurCD;
        private int _repNo;
        private int _qcNo;
        private IntNetCtrls _IC;
        private InterestNetSingleton.IntNetAppObj _ind;

        #endregion

        #region

        public PrepQuickCalc(IntNetCtrls IC)
        {
            _IC = IC;
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
        }

        #endregion

        #region Dispose Interface Properties

        ///<summary>
        /// Implementation of Dispose according to .Net framework
        ///</summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ///<summary>
        /// To be called from Dispose and Destructor.
        ///</summary>
        ///<param name="disposing">true if called from Dispose, otherwise false.
        /// Determines whether to dispose managed resources or not.</param>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }

        ///<summary>
        /// Destructor
        ///</summary>
        ~PrepQuickCalc()
        {
            Dispose(false);
        }

        #endregion

        #region Public Properties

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

        public int RepNo
        {
            get { return _repNo; }
            set { _repNo = value; }
        }

        public int QCNo
        {
            get { return _qcNo; }
            set { _qcNo = value; }
        }

        public DataTable dtDet
        {
            get { return _rptDet; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns false only when the module has no transcript rows, after LoadReportTable has
        /// already shown a message.
        /// </summary>
        public bool PrepartData()
        {
            _rptDet = LoadReportTable();

            if (_rptDet == null)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Private Methods And Functions
        private DataTable LoadReportTable()
        {
            //for quick calc
            //separate the needed dataset column values from each module
            //inject report heading variable values along with each module's records (text transactions)

            var query = from trow in _IC.QuickCalc.QCTranscripts
                        where trow.ModNo == _modNo
                        select new
                        {
                            // Amounts of 0 or more go to debit and negative ones stay negative in
                            // credit; example: -250 gives debit 0 and credit -250. Code 0 and
                            // exclusion code 0 get an empty description without a lookup, and
                            // included is true only when Excluded is 0.
                            rec_tran = trow.TxnNo,
                            id_num = trow.RefNo,
                            rec_mod = trow.ModNo,
                            code = trow.TranCD,
                            date = DataUtil.IntDateToDateTime(trow.TxnDT),
                            amount = trow.TxnAMT,
                            tran_Type = trow.TranType,
                            code_desc = trow.TranCD == 0
                                ? ""
                                : DataUtil.TranCodeFiter(trow.TranCD)
                                    .sDesc,
                            included = trow.Excluded == 0,
                            use_adjdat = DataUtil.IntDateToDateTime(trow.AdjDT),
                            use_blkdat = DataUtil.IntDateToDateTime(trow.SuspDT),
                            debit = trow.TxnAMT >= 0
                                ? trow.TxnAMT
                                : 0,
                            credit = trow.TxnAMT < 0
                                ? trow.TxnAMT
                                : 0,
                            exclcode = trow.ExcludeCD,
                            excldesc = trow.ExcludeCD == 0 ? "" :
                                _ind.StaticINData.DecExclude
                                .FindByExclCD(trow.ExcludeCD).ExclDesc
                        };

            // The query is deferred, so Count runs it once here and query2 runs it again.
            if (query.Count() == 0)
            {
                DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm,
                    "There is no data available for the selected report.", "No Data",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return null;
            }

            //insert data for deb/cred/bad_data/mainsort columns
            string clname = _IC.DMIGeneral.FileInfo[0].ClientName;

            var query2 = from trow in query
                         select new
                         {
                             // Module name, report name, run-selection name, totals and run-to
                             // date are looked up for each row but are the same for all rows of
                             // the module.
                             title = 1,
                             trow.rec_tran,
                             trow.id_num,
                             trow.rec_mod,
                             trow.code,
                             trow.date,
                             trow.amount,
                             trow.tran_Type,
                             trow.code_desc,
                             trow.included,
                             trow.use_adjdat,
                             trow.use_blkdat,
                             trow.debit,
                             trow.credit,
                             trow.exclcode,
                             trow.excldesc,
                             modulename = _IC.QuickCalc.QCModule
                                     .FindByModNo(_modNo).ModDesc,
                             bad_data = BadData(trow.code, trow.use_blkdat, trow.use_adjdat,
                                 trow.date, trow.code_desc),
                             mainsort = GetMainSort(trow.included,
                                 trow.exclcode),
                             //orginal module variables
                             clientname = clname,

                             system_date = DateTime.Now,
                             report_header =
                                     _ind.StaticINData.ReportList
                                     .FindByRepRec(_repNo).RepName,
                             runsel_name = _IC.QuickCalc.QuickCalcHdr.FindByModNoQCNo(_modNo, _IC.QuickCalc.CurrentQCNo).RunSetDesc,

                             DefInt = _IC.QuickCalc.DefInt,
                             OverInt = _IC.QuickCalc.OverInt,
                             Principle = _IC.QuickCalc.Principle,
                             NetResult = _IC.QuickCalc.NetResult,
                             runto_date = DataUtil.IntDateToDateTime(_IC.QuickCalc.RunToDate),
                             name = ""
                         };

            // false sorts before true, so good rows come before bad ones and excluded rows before
            // included ones. Included rows all share one mainsort value, so mainsort orders only
            // excluded rows: by exclusion code, with no-code rows at 999999999 last. Example: an
            // excluded row with code 3 precedes one with no code.
            var q = from reprow in query2
                    orderby reprow.bad_data, reprow.included, reprow.mainsort,
                            reprow.id_num
                    select reprow;

            //convert IENumerable to DataTable
            DataTable dtRptTranData = new DataTable();
            // LinqHelper turns the anonymous rows into a DataTable, one column per property.
            using (LinqHelper lh = new LinqHelper())
            {
                dtRptTranData = lh.LINQToDataTable(q);
            }
            dtRptTranData.TableName = "1";

            return dtRptTranData;
        }

        /// <summary>
        /// Included rows share 888888888 so they sort together. Excluded rows sort by their own
        /// exclusion code, or by 999999999 when no code is given.
        /// </summary>
        private int GetMainSort(bool include, int exclcode)
        {
            if (include)
            {
                return 888888888;
                /*Include transactions*/
            }
            else if (exclcode == 0)
            {
                return 999999999; /*excluded but no reason given*/
            }
            else
            {
                return exclcode;
            }
        }

        /// <summary>
        /// Receives the transaction code (trow.code), not tran_Type. Only codes 50, 60, 62, 64, 66
        /// and 70 can be flagged, when the suspension date is missing, is later than the adjustment
        /// date (or the transaction date when there is no adjustment date), the description is
        /// empty, or both transaction and adjustment dates are missing. Example: code 50,
        /// suspension 3/1, no adjustment date, date 2/1 gives true.
        /// </summary>
        private bool BadData(int tranType, DateTime susp, DateTime adjd, DateTime ddate, string code_desc)
        {
            if ((InList(tranType, new[] { 50, 60, 62, 64, 66, 70 }))
                    &&
                    ((susp == DateTime.MinValue) ||
                     (susp > (adjd == DateTime.MinValue ? ddate : adjd))
                     || code_desc.Length == 0 ||
                     ((ddate == DateTime.MinValue) && (adjd == DateTime.MinValue))))
            {
                return true; /* bad data */
            }

            return false;
        }

        /// <summary>
        /// True when item equals any element of list.
        /// </summary>
        private bool InList(int item, int[] list)
        {
            return list.Contains(item);
        }
        #endregion
    }
}
