/*
 * Turns interest figures, dates and method choices held in properties into a single-row DataTable
 * for a report. The caller fills the properties, calls PrepartData and reads dtDet. Nothing is
 * computed here beyond mapping the method numbers to labels, adding a few fixed columns and
 * blanking unset dates. Values are read when PrepartData runs, so later property changes need
 * another call.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlTypes;
using TypedDataSets;
using DataVdb;
using InterestNetSingleton;

namespace InterestNet
{
    public class PrepQuickFactor : IDisposable
    {
        private bool disposed;// Track whether Dispose has been called.

        /// <summary>
        /// Holds the table from the last PrepartData call; it is null until that call succeeds.
        /// </summary>
        private DataTable _rptDet;                          //	Full table for individual report

        private double _taxAmount;
        private double _total;
        private double _overInt;
        private double _defInt;
        private double _principle;
        private double _regUnder;
        private double _hotUnder;
        private double _regOver;
        private double _hotOver;
        private double _taxMot;
        private double _hotTaxMot;
        /// <summary>
        /// Date fields left unset keep default(DateTime), which equals DateTime.MinValue and
        /// reaches the table as DBNull.
        /// </summary>
        private DateTime _hotdate2;
        private DateTime _gattDate;
        private DateTime _hotDate;
        /// <summary>
        /// Codes that LoadReportTable turns into text labels; only the values it tests (2 and 3)
        /// change the label chosen.
        /// </summary>
        private int _gattmeth;
        private int _hotmeth;
        private double _gattamt;
        private double _hotamt;
        private bool _gatton;
        private bool _hoton;
        private DateTime _startdate;
        private DateTime _enddate;
        private int _jurCD;
        private int _intNo;
        /// <summary>
        /// Copied into the tablename2 column; the tablename column itself is always written as an
        /// empty string.
        /// </summary>
        private string _intTableName;

        private IntNetAppObj _ind;

        // Constructors
        public PrepQuickFactor()
        {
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
            // The flag makes repeated Dispose calls, including the one from the finalizer, do
            // nothing further.
            if (disposed == false)
            {
                disposed = true;
            }
        }

        //This destructor will run only if the Dispose method does not get called.
        // It gives your base class the opportunity to finalize.
        // Do not provide destructors in types derived from this class.
        ~PrepQuickFactor()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }

        #region "Properties"

        public double TaxAmount
        {
            get { return _taxAmount; }
            set { _taxAmount = value; }
        }

        public double Total
        {
            get { return _total; }
            set { _total = value; }
        }

        public double DefInt
        {
            get { return _defInt; }
            set { _defInt = value; }
        }

        public double OverInt
        {
            get { return _overInt; }
            set { _overInt = value; }
        }

        public double Principle
        {
            get { return _principle; }
            set { _principle = value; }
        }

        public double RegUnder
        {
            get { return _regUnder; }
            set { _regUnder = value; }
        }

        public double HotUnder
        {
            get { return _hotUnder; }
            set { _hotUnder = value; }
        }

        public double RegOver
        {
            get { return _regOver; }
            set { _regOver = value; }
        }

        public double HotOver
        {
            get { return _hotOver; }
            set { _hotOver = value; }
        }
        public double TaxMot
        {
            get { return _taxMot; }
            set { _taxMot = value; }
        }

        public double HotTaxMot
        {
            get { return _hotTaxMot; }
            set { _hotTaxMot = value; }
        }

        public DateTime HotDate2
        {
            get { return _hotdate2; }
            set { _hotdate2 = value; }
        }

        public DateTime GATTDate
        {
            get { return _gattDate; }
            set { _gattDate = value; }
        }

        public DateTime HotDate
        {
            get { return _hotDate; }
            set { _hotDate = value; }
        }

        public int GATTMeth
        {
            get { return _gattmeth; }
            set { _gattmeth = value; }
        }

        public int HotMeth
        {
            get { return _hotmeth; }
            set { _hotmeth = value; }
        }

        public double GATTAmount
        {
            get { return _gattamt; }
            set { _gattamt = value; }
        }

        public double HotAmount
        {
            get { return _hotamt; }
            set { _hotamt = value; }
        }

        public bool GATTOn
        {
            get { return _gatton; }
            set { _gatton = value; }
        }

        public bool HotOn
        {
            get { return _hoton; }
            set { _hoton = value; }
        }

        public DateTime StartDate
        {
            get { return _startdate; }
            set { _startdate = value; }
        }

        public DateTime EndDate
        {
            get { return _enddate; }
            set { _enddate = value; }
        }

        public int JurCD
        {
            get { return _jurCD; }
            set { _jurCD = value; }
        }

        public int IntNo
        {
            get { return _intNo; }
            set { _intNo = value; }
        }

        public string IntTableName
        {
            get { return _intTableName; }
            set { _intTableName = value; }
        }

        //the returned dataset... load the reports rdlc with this
        public DataTable dtDet
        {
            get { return _rptDet; }
        }

        #endregion

        /// <summary>
        /// Returns false only if LoadReportTable yields null; otherwise the one-row table can be
        /// read through dtDet.
        /// </summary>
        public bool PrepartData()
        {
            _rptDet = LoadReportTable();
            if (_rptDet == null) return false;
            return true;
        }

        private DataTable LoadReportTable()
        {
            // A one-element array drives the query so that it yields exactly one row; the
            // element's value is never read.
            int[] badtxty = { 1 };


            var qaDetail = from qarow in badtxty
                           select new
                           {
                               // gattmth maps 3 to "SuperGATT", 2 to the "(Old)" label and any
                               // other value, including an unset 0, to the "(New)" label. hotmth
                               // maps 3 to its first label and everything else to "Retain
                               // Character". ry80 is fixed false, and qarow is a constant 1. grace
                               // takes today's date when the call runs, so the same inputs give
                               // different rows on different days.
                               qarow = 1,
                               regunder = _regUnder,
                               hotunder = _hotUnder,
                               regover = _regOver,
                               hotover = _hotOver,
                               regtaxmot = _taxMot,
                               hottaxmot = _hotTaxMot,
                               startdate = _startdate,
                               enddate = _enddate,
                               taxamount = _taxAmount,
                               total = _total,
                               gattdate = _gattDate,
                               hotdate = _hotDate,
                               gattamt = _gattamt,
                               hotamt = _hotamt,
                               gattmth = _gattmeth == 3 ? "SuperGATT" : (_gattmeth == 2 ? "Do Not Retain Character (Old)" : "Retain Character (New)"),
                               hotmth = _hotmeth == 3 ? "Default IRS" : "Retain Character",
                               gatton = _gatton,
                               hoton = _hoton,
                               ry80 = false,
                               grace = DateTime.Today,
                               deferint = _defInt,
                               overint = _overInt,
                               principle = _principle,
                               hotdate2 = _hotdate2,
                               tablename = "",
                               tablename2 = _intTableName
                           };

            DataTable dtable = new DataTable();
            // The helper is disposed right after the conversion; the returned table is what the
            // rest of the method edits.
            using (LinqHelper ls = new LinqHelper())
            {
                dtable = ls.LINQToDataTable(qaDetail);
            }

            // Row 0 is read directly because the query yields one row. Each of the five date
            // columns holding DateTime.MinValue, as an unset property does, becomes DBNull.
            if ((DateTime)dtable.Rows[0]["startdate"] == DateTime.MinValue)
            {
                dtable.Rows[0]["startdate"] = System.DBNull.Value;
            }
            if ((DateTime)dtable.Rows[0]["enddate"] == DateTime.MinValue)
            {
                dtable.Rows[0]["enddate"] = System.DBNull.Value;
            }
            if ((DateTime)dtable.Rows[0]["gattdate"] == DateTime.MinValue)
            {
                dtable.Rows[0]["gattdate"] = System.DBNull.Value;
            }
            if ((DateTime)dtable.Rows[0]["hotdate"] == DateTime.MinValue)
            {
                dtable.Rows[0]["hotdate"] = System.DBNull.Value;
            }
            if ((DateTime)dtable.Rows[0]["hotdate2"] == DateTime.MinValue)
            {
                dtable.Rows[0]["hotdate2"] = System.DBNull.Value;
            }

            // Named "1", the same table name PrepIncludeExclude gives its output.
            dtable.TableName = "1";
            return dtable;

        }
    }
}
