/*
 * Builds the one detail table behind the corporate estimated-payment penalty statement. A caller
 * sets ModNo, PenNo, FormYear and TaxYearEnd, then calls PrepartData. PrepartData runs the
 * estimate-payment report builder with those values and the shared control object, and merges the
 * builder's calculation table into a typed report table. It then appends one row for each penalty
 * result whose pencode is 101001, and turns placeholder minimum dates into nulls. The finished
 * table, named "1", is read through dtDet, which stays null until PrepartData has run and is null
 * after a failed build.
 */
using System;
using System.Data;
using TypedDataSets;
using InterestNetSingleton;

namespace InterestNet
{
    /// <summary>
    /// create the base on Corp-type Estimated Payment Penalty Statement
    /// All the calculation should be based on the Penalty module server
    /// </summary>
    public class PrepEstPayCorp : IDisposable
    {
        /// <summary>
        /// Set by the first Dispose call, so later calls change nothing.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// Holds the result of the most recent PrepartData call and is returned by dtDet.
        /// </summary>
        private DataTable _rptDet;

        private int _modNo;
        private int _penNo;
        private int _formYear;
        private DateTime _taxYearEnd;
        /// <summary>
        /// Passed to the report builder and also read directly for the penalty results that
        /// LoadReportTable appends.
        /// </summary>
        private IntNetCtrls _IC;
        private IntNetAppObj _ind;

        #region ----   construct/Dispose methods   ----
        /// <summary>
        /// Only the control object is taken here; the report inputs must be set through the
        /// properties before PrepartData is called.
        /// </summary>
        public PrepEstPayCorp(IntNetCtrls IC)
        {
            this._IC = IC;
            this._ind = IntNetAppObj.Instance;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The disposing flag does not change what happens; the call only marks the instance as
        /// disposed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                this.disposed = true;
            }
        }

        ~PrepEstPayCorp()
        {
            Dispose(false);
        }
        #endregion

        #region ----   properties   ----
        public int ModNo
        {
            get { return _modNo; }
            set { _modNo = value; }
        }
        public int PenNo
        {
            get { return _penNo; }
            set { _penNo = value; }
        }
        public int FormYear
        {
            get { return _formYear; }
            set { _formYear = value; }
        }
        public DateTime TaxYearEnd
        {
            get { return _taxYearEnd; }
            set { _taxYearEnd = value; }
        }
        public DataTable dtDet
        {
            get { return this._rptDet; }
        } 
        #endregion

        #region ----  member functions ----
        /// <summary>
        /// Intialize the report data
        /// </summary>
        public bool PrepartData()
        {
            // The result is stored even when it is null, so a failed build clears any table left
            // by an earlier successful call.
            this._rptDet = this.LoadReportTable();
            if (this._rptDet == null)
            {
                return false;
            }
            return true;
        }
        #endregion
        #region  ----  private functions  ----

        /// <summary>
        /// using report class to prepare the src tables
        /// Current only populate the first part tables
        /// </summary>
        /// <returns></returns>
        private DataTable LoadReportTable()
        {
            DataTable dt = new DataTable();

            bool isPIT;
            isPIT = _penNo == 101002;
            DataTable dtCalcs = new DataTable();
            DataTable dtRep2 = new DataTable();

            int stat;
            using (PrepEstimatePayFormReports frep =
                               new PrepEstimatePayFormReports())
            {
                frep.IC = this._IC;
                frep.ModNo = this._modNo;
                frep.PenNo = this._penNo;
                frep.TaxPeriod = _taxYearEnd;
                frep.FormYear = this._formYear;
                frep.Release = "";

                // Any non-zero status from the builder counts as failure, and the method returns
                // null before anything is merged.
                stat = frep.BuildReportTables();
                if (stat != 0)
                {
                    return null;
                }

                DataTable dtRep1 = frep.Rep1;
                // The tables are read while the builder is still inside its using block, before it
                // is disposed.
                dtCalcs = frep.Rep1Calc;
                dtRep2 = frep.Rep2;
            }
            if (stat == 0) // all ok
            {
                EstRep.EstPayReport1CalcsDataTable rpt1Calcs = new EstRep.EstPayReport1CalcsDataTable();
                // Merge brings the builder's calculation rows into the typed schema, matching
                // columns by name, so the typed accessors below can read them.
                rpt1Calcs.Merge(dtCalcs);

                // The titles and form year are read from the first merged row and copied onto
                // every appended row, so the calculation table must contain at least one row.
                string customTitle1 = rpt1Calcs[0].ctitle1;
                string customTitle2 = rpt1Calcs[0].ctitle2;
                int formYear = rpt1Calcs[0].formyear;

                // Every penalty result with pencode 101001 adds a report row, whatever value PenNo
                // holds.
                foreach (PenaltyCompOut.pen_resRow rp in _IC.CompPenOut.pen_res.Select(
                                                            "pencode=" + 101001))
                {
                    string trDesc = DataUtil.TranCodeFiter(rp.icode).sDesc;

                    EstRep.EstPayReport1CalcsRow rpt1R = rpt1Calcs.NewEstPayReport1CalcsRow();
                    rpt1R.ctitle1 = customTitle1;
                    rpt1R.ctitle2 = customTitle2;
                    rpt1R.formyear = formYear;
                    rpt1R.icode = rp.icode;
                    rpt1R.trandate = DataUtil.IntDateToDateTime(rp.pen_date);
                    rpt1R.txnamt = rp.pen_amt;
                    rpt1R.suspdate = DataUtil.IntDateToDateTime(rp.susp_date);
                    rpt1R.adjdate = DataUtil.IntDateToDateTime(rp.adj_date);
                    rpt1R.cdesc = trDesc;

                    // RptLink is set through the column-name indexer, and every appended row gets
                    // the value 1.
                    rpt1R["RptLink"] = 1;
                    rpt1Calcs.AddEstPayReport1CalcsRow(rpt1R);
                }

                // Copy gives a separate DataTable with the same schema and rows, including the
                // rows appended above.
                dt = rpt1Calcs.Copy();

                /// Set datetime field with DBNull.Value instead of (1/1/0001 12:00:00 AM) 
                foreach (DataRow dr in dt.Rows)
                {
                    // Any of the nine date columns holding DateTime.MinValue is set to DBNull, so
                    // the report shows an empty cell instead of 1/1/0001. The DBNull test comes
                    // first because casting DBNull to DateTime would throw. For example, trandate
                    // 1/1/0001 becomes null, while a real date is left as it is.
                    if (dr["inst_due"] != DBNull.Value && (DateTime)dr["inst_due"] == DateTime.MinValue)
                    {
                        dr["inst_due"] = DBNull.Value;
                    }
                    if (dr["inst_pdate"] != DBNull.Value && (DateTime)dr["inst_pdate"] == DateTime.MinValue)
                    {
                        dr["inst_pdate"] = DBNull.Value;
                    }
                    if (dr["qtrstart"] != DBNull.Value && (DateTime)dr["qtrstart"] == DateTime.MinValue)
                    {
                        dr["qtrstart"] = DBNull.Value;
                    }
                    if (dr["qtrend"] != DBNull.Value && (DateTime)dr["qtrend"] == DateTime.MinValue)
                    {
                        dr["qtrend"] = DBNull.Value;
                    }
                    if (dr["perstart"] != DBNull.Value && (DateTime)dr["perstart"] == DateTime.MinValue)
                    {
                        dr["perstart"] = DBNull.Value;
                    }
                    if (dr["perend"] != DBNull.Value && (DateTime)dr["perend"] == DateTime.MinValue)
                    {
                        dr["perend"] = DBNull.Value;
                    }
                    if (dr["trandate"] != DBNull.Value && (DateTime)dr["trandate"] == DateTime.MinValue)
                    {
                        dr["trandate"] = DBNull.Value;
                    }
                    if (dr["suspdate"] != DBNull.Value && (DateTime)dr["suspdate"] == DateTime.MinValue)
                    {
                        dr["suspdate"] = DBNull.Value;
                    }
                    if (dr["adjdate"] != DBNull.Value && (DateTime)dr["adjdate"] == DateTime.MinValue)
                    {
                        dr["adjdate"] = DBNull.Value;
                    }
                }
                // The returned table is always named "1", including when every row has been
                // cleaned.
                dt.TableName = "1";
            }
            return dt;
        }
        #endregion
    }
}
