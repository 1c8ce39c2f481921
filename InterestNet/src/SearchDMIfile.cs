/*
 * Searches a control object's module and transcript tables for transaction lines whose amount
 * falls within a variance of a target amount, then filters them by sign, date window, jurisdiction
 * and transaction code. Callers set the properties, call ProcessSearch, and read SearchResults
 * only when it returns 0. ProcessSearch picks the modules first, either all of them or those
 * matching the jurisdiction list. It then scans each module's transcript rows and joins the
 * survivors to the tax type, tran code and TIN tables. The ordered result is copied into a typed
 * DataTable.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using TypedDataSets;
using InterestNetSingleton;

namespace InterestNet {
    public sealed class SearchDMIfile : IDisposable {
        private bool disposed;
        
        /// <summary>
        /// Matching compares absolute values, so the sign of the target is ignored: with amount
        /// -100 and variance 5, any row with an absolute amount from 95 to 105 qualifies.
        /// </summary>
        private double _amount = 0;
        private double _variance = 0;
        /// <summary>
        /// At least one sign flag must be true, or every row is skipped by the sign check.
        /// </summary>
        private bool _positive = false;
        private bool _negitive = false;

        private bool _allDates;
        /// <summary>
        /// Dates are integers compared numerically; zero in either bound is widened inside
        /// ProcessSearch when AllDates is false.
        /// </summary>
        private int _fromDate;
        private int _toDate;
        private bool _adjustmentDateOnly = false;

        private bool _allTranCodes;
        private bool _allJurisdictions;

        /// <summary>
        /// Must be non-null whenever the jurisdiction branch is taken; an empty list makes
        /// ProcessSearch return -1.
        /// </summary>
        private List<int> _jurs;
        /// <summary>
        /// Must be non-null unless AllTranCodes is true.
        /// </summary>
        private List<int> _tranCodes;

        /// <summary>
        /// Stays null until a search finds matches; a later search returning -1 does not clear it.
        /// </summary>
        SearchTxnData.SearchResultsDataTable _searchResults;

        IntNetCtrls _IC;
        IntNetAppObj _ind;

        public SearchDMIfile(IntNetCtrls IC) {
            _IC = IC;
            // The singleton supplies the feature list and the static tax type and tran code lookup
            // tables used by the search.
            _ind = IntNetAppObj.Instance;
        }

        #region properties

        public double Amount {
            get { return _amount; }
            set { _amount = value; }
        }

        public double Variance {
            get { return _variance; }
            set { _variance = value; }
        }

        public bool Positve {
            get { return _positive; }
            set { _positive = value; }
        }

        public bool Negitive {
            get { return _negitive; }
            set { _negitive = value; }
        }

        public bool AllDates {
            get { return _allDates; }
            set { _allDates = value; }
        }

        public int FromDate {
            get { return _fromDate; }
            set { _fromDate = value; }
        }

        public int ToDate {
            get { return _toDate; }
            set { _toDate = value; }
        }

        public bool AdjustmentDateOnly {
            get { return _adjustmentDateOnly; }
            set { _adjustmentDateOnly = value; }
        }

        public bool AllTranCodes {
            get { return _allTranCodes; }
            set { _allTranCodes = value; }
        }

        public bool AllJurisdictions {
            get { return _allJurisdictions; }
            set { _allJurisdictions = value; }
        }

        public List<int> TranCodes {
            get { return _tranCodes; }
            set { _tranCodes = value; }
        }

        public List<int> Jurs {
            get { return _jurs; }
            set { _jurs = value; }
        }

        public SearchTxnData.SearchResultsDataTable SearchResults {
            get { return _searchResults; }
        }

        #endregion

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// No unmanaged resources are held, so disposing only sets the flag.
        /// </summary>
        private void Dispose(bool disposing) {
            if (!disposed) {

                // nothing but managed code is being used...do nothing?

            }
            disposed = true;
        }

        ~SearchDMIfile() {
            Dispose(false);
        }

        public int ProcessSearch() {

            #region "Filter the dates to sane values."

            // A zero bound becomes a far-past or far-future limit, and the change is written back
            // to the fields, so FromDate and ToDate read back altered afterwards.
            if (!_allDates) {
                if (_fromDate == 0) _fromDate = 19000101;
                if (_toDate == 0) _toDate = 21001231;
            }
            #endregion

            // create a table of my modules I need to look at based upon my selection
            dsModule.ModuleDataTable mods = new dsModule.ModuleDataTable();

            // All modules are taken only when AllJurisdictions is set and neither feature 102 nor
            // 104 is present; otherwise the explicit jurisdiction list decides.
            if (_allJurisdictions && !_ind.Features.Contains(102) && !_ind.Features.Contains(104)) {
                // Take all of the modules for this taxpayer.
                mods.Merge(_IC.DMIModule.Module);
            } else {
                if (_jurs.Count == 0) {
                    return -1;
                }

                foreach (int j in _jurs) {
                    // The filter string is built from an int, so no quoting is needed.
                    foreach (dsModule.ModuleRow mRow in _IC.DMIModule.Module.Select("JurCD=" + j.ToString())) {
                        mods.ImportRow(mRow);
                    }
                }
            }

            dsModule.TranscriptDataTable _selectTxns = new dsModule.TranscriptDataTable();

            foreach (dsModule.ModuleRow modrow in mods) {
                foreach (dsModule.TranscriptRow txnrow in _IC.DMIModule.Transcript.Select("ModNo=" + modrow.ModNo.ToString())) {

                    // Inclusive band around the target's absolute value.
                    if (Math.Abs(txnrow.TxnAMT) >= Math.Abs(_amount) - _variance &&
                        Math.Abs(txnrow.TxnAMT) <= Math.Abs(_amount) + _variance) {

                        // A zero amount counts as positive; a row survives only if its sign
                        // matches an enabled flag.
                        if (!(_positive && txnrow.TxnAMT >= 0.0)) {
                            if (!(_negitive && txnrow.TxnAMT < 0.0)) {
                                continue;
                            }
                        }

                        if (!_allDates) {

                            int compareDate;
                            if (_adjustmentDateOnly) {
                                // An adjustment date of zero or less falls back to the transaction
                                // date.
                                compareDate = (txnrow.AdjDT > 0)? txnrow.AdjDT : txnrow.TxnDT;
                                if (!compareDate.Between(_fromDate, _toDate)) {
                                    continue;
                                }
                            } else {
                                int maxDate = MaxValue(txnrow.TxnDT, txnrow.AdjDT, txnrow.SuspDT);
                                // The row is kept when its latest date is not before the start and
                                // at least one positive date is not after the end. For example, a
                                // transaction date before the window with an adjustment date
                                // inside it passes.
                                if (maxDate < _fromDate ||
                                    (txnrow.TxnDT <= 0 || txnrow.TxnDT > _toDate) &&
                                    (txnrow.AdjDT <= 0 || txnrow.AdjDT > _toDate) &&
                                    (txnrow.SuspDT <= 0 || txnrow.SuspDT > _toDate)) {
                                    continue;
                                }
                            }
                        }
                        // Qualifying rows are copied into a standalone table, so the join below
                        // works on copies.
                        if (_allTranCodes || _tranCodes.Contains(txnrow.TranCD)) {
                            _selectTxns.ImportRow(txnrow);
                        }
                    }
                }
            }

            // Rows without a matching tax type, tran code or TIN drop out of the join silently.
            var selection = from mRow in mods                                          // read each module
                            from txnrow in _selectTxns                                  // with each selected transcript line
                            where mRow.ModNo == txnrow.ModNo                            // that qualifies earlier
                            from ttrow in _ind.StaticINData.TaxType                     // and with teach tax type
                            where mRow.TaxType == ttrow.TaxType                         // that matches that tax type
                            from tcrow in _ind.StaticINData.TranCode                    // with each tran code
                            where txnrow.TranCD == tcrow.TranCD                         // that matches that trancode
                            from tinrow in _IC.DMIModule.TIN                            // and with each TIN
                            where mRow.IDNo == tinrow.IDNo                              // for that TIN
                            orderby mRow.IDNo, ttrow.sDesc, mRow.ModDesc, mRow.TaxYear, mRow.TaxMonth, txnrow.RefNo
                            select new {
                                IDNo = mRow.IDNo,
                                TaxPayerDesc = tinrow.TPName,
                                TaxType = ttrow.sDesc + (mRow.ModDesc.Length > 0 ? " - " + mRow.ModDesc : ""),
                                Period = mRow.TaxYear.ToString().PadLeft(4, '0') + "/" + mRow.TaxMonth.ToString().PadLeft(2, '0'),
                                Reference = txnrow.RefNo,
                                TranCD = txnrow.TranCD,
                                TranDesc = (tcrow.TranCD < 5000) ? (tcrow.TranCD.ToString().PadRight(6,' ') + tcrow.sDesc) : tcrow.sDesc,
                                Amount = (double)txnrow.TxnAMT,
                                TxnDT = DataUtil.IntDateToDateTime(txnrow.TxnDT),
                                AdjDT = DataUtil.IntDateToDateTime(txnrow.AdjDT),
                                SuspDT = DataUtil.IntDateToDateTime(txnrow.SuspDT),
                                TxnNo = (mRow.ModNo * 100000 + txnrow.TxnNo).ToString(),
                                ModNo = mRow.ModNo,
                                TranscriptRow = txnrow.TxnNo
                            };
            // Count runs the whole query, and LINQToDataTable runs it again.
            if (selection.Count() > 0) {
                _searchResults = new SearchTxnData.SearchResultsDataTable();

                // The helper is disposed right after converting the anonymous rows into a table.
                using (LinqHelper lh = new LinqHelper()) {
                    _searchResults.Merge(lh.LINQToDataTable(selection));
                }

                // proper values for date columns
                foreach (SearchTxnData.SearchResultsRow searchresultsrow in _searchResults) {
                    // DateTime.MinValue is treated as no date and stored as a null column.
                    if (searchresultsrow.AdjDT == DateTime.MinValue) { searchresultsrow.SetAdjDTNull(); }
                    if (searchresultsrow.TxnDT == DateTime.MinValue) { searchresultsrow.SetTxnDTNull(); }
                    if (searchresultsrow.SuspDT == DateTime.MinValue) { searchresultsrow.SetSuspDTNull(); }
                }

            } else {
                // -1 means no module selection or no matching rows.
                return -1;
            }

            return 0;
        }
        /// <summary>
        /// Returns the largest of three ints by comparing the first two, the last two, and then
        /// both results.
        /// </summary>
        private int MaxValue(int val1, int val2, int val3) {

            int max1 = Math.Max(val1, val2);
            int max2 = Math.Max(val2, val3);
            return Math.Max(max1, max2);
        }

    }
}
