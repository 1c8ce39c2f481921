using System;
using System.Data;
using System.Windows.Forms;
using IxdaRix;


namespace InterestNet
{
    #region PrepActivitySummary
    public partial class PrepActivitySummary : System.IDisposable
    {

        #region Constructors and Destructor


        public PrepActivitySummary(ReportRequester rr, IntNetCtrls IC)
        {
            // The application instance is captured once here. Neither rr nor IC is checked, so
            // null arguments are stored as given.
            this._ind = InterestNetSingleton.IntNetAppObj.Instance;
            this._IC = IC;
            this._rr = rr;
        }

        // Implement IDisposable.
        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose()
        {
            // Dispose(bool) only sets the disposed flag, so calling Dispose again has no further
            // effect.
            Dispose(true);
            // Take yourself off the Finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code.
        // If disposing equals false, the method has been called by the 
        // runtime from inside the finalizer and you should not reference 
        // other objects.
        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                // Note disposing has been done.
                disposed = true;
            }
        }

        // Use C# destructor syntax for finalization code.
        // This destructor will run only if the Dispose method 
        // does not get called.
        // It gives your base class the opportunity to finalize.
        // Do not provide destructors in types derived from this class.
        ~PrepActivitySummary()
        {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }

        #endregion

        #region Public Properties

        public int JurCD
        {
            get { return this._jurCD; }
            set { this._jurCD = value; }
        }
        public int RepNo
        {
            get { return this._repNo; }
            set { this._repNo = value; }
        }
        public int ModNo
        {
            get { return this._modNo; }
            set { this._modNo = value; }
        }
        public bool NettingOn
        {
            get { return this._nettingOn; }
            set { this._nettingOn = value; }
        }
        public bool ConsolidatedOn
        {
            get { return this._consolidatedOn; }
            set { this._consolidatedOn = value; }
        }
        /// <summary>
        /// This is kept apart from ConsolidatedOn, so setting one never changes the other.
        /// </summary>
        public bool ConsolidateError
        {
            get { return this._consolidateError; }
            set { this._consolidateError = value; }
        }
        public bool CommentsOn
        {
            get { return this._commentsOn; }
            set { this._commentsOn = value; }
        }
        public Control Caller
        {
            get { return this._caller; }
            set { this._caller = value; }
        }
        /// <summary>
        /// If never set, this holds DateTime.MinValue, the default for a DateTime field.
        /// </summary>
        public System.DateTime RunTo
        {
            get { return this._runTo; }
            set { this._runTo = value; }
        }
        public bool SubFactors
        {
            get { return this._subFactors; }
            set { this._subFactors = value; }
        }
        /// <summary>
        /// These totals are read-only from outside. Each reads 0 until code inside the class
        /// assigns its field.
        /// </summary>
        public double RrevUnder
        {
            get { return this._revUnder; }
        }
        public double TrnUnder
        {
            get { return this._trnUnder; }
        }
        public double DefInt
        {
            get { return this._defInt; }
        }
        public double RevOver
        {
            get { return this._revOver; }
        }
        public double TrnOver
        {
            get { return this._trnOver; }
        }
        public double OverInt
        {
            get { return this._ovrInt; }
        }
        public double Principal
        {
            get { return this._princ; }
        }
        public double RefundAmt
        {
            get { return this._refund; }
        }
        public double RevTotal
        {
            get { return this._revTot; }
        }
        public double TranTotal
        {
            get { return this._trnTot; }
        }
        /// <summary>
        /// Stays null until PrepartData loads a table, and becomes null again if a later load
        /// returns null, so callers should check PrepartData's result first.
        /// </summary>
        public System.Data.DataTable dtDet
        {
            get { return this._rptDet; }
        }
        #endregion

        #region My Methods
        /// <summary>
        /// Replaces any earlier table on every call. Returns false only when LoadReportTable gives
        /// back null, and in that case dtDet is left null too.
        /// </summary>
        public bool PrepartData()
        {
            this._rptDet = this.LoadReportTable();
            if (_rptDet == null)
                return false;
            return true;
        }

        #endregion
    }
    #endregion
}
