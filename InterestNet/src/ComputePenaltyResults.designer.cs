namespace InterestNet {
    using System;
    public sealed partial class ComputePenaltyResults : System.IDisposable {
        bool disposed = false;

        #region member variables
        private TypedDataSets.PenaltyCompIn.RunPenDataTable _runPen;
        private TypedDataSets.PenaltyCompIn _lvcompIn;
        private TypedDataSets.PenaltyCompOut _compOut;
        private TypedDataSets.PenaltyCalcResults _calcResults;

        private InterestNetSingleton.IntNetAppObj _ind;
        private IntNetCtrls _IC;

        private int _modNo;
        private int _penNo;
        private DateTime _retduedate;
        private TypedDataSets.PenaltySystemData.CalcNosDataTable _calcNos;
        private TypedDataSets.dsModule.PenaltySummaryDataTable _penaltySummary;
        private bool intcomptest;
        private TypedDataSets.dsPenFTD.PenFTDNoticeDataTable _dtFTDNotice;
        private TypedDataSets.dsPenFTD.PenFTDDesgDataTable _dtFTDDesg;
        private System.Data.DataTable _dtCreditsGrid;
        private System.Data.DataTable _dtROFTGrid;
        private System.Data.DataTable _dtMakeupDates;
        private TypedDataSets.dsPenFTD.PenFTDCalcDataTable _dtFTDCalcs;
        private DateTime _periodEndFTD;
        private int _ftdOptimize;
        private DateTime _runToFTD;
        private int _shortType = 1;
        private int _expectedEarlyTerm;
        private int _success;
        #endregion

        public ComputePenaltyResults(ref IntNetCtrls IC) {
            _IC = IC;
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
        }

        public void Dispose() {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }
        private void Dispose(bool disposing) {
            if (!this.disposed) {
                this.disposed = true;
            }
        }
        ~ComputePenaltyResults() {
            // Do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of
            // readability and maintainability.
            Dispose(false);
        }

        #region public properties
        public int ModNo {
            get {
                return _modNo;
            }
            set { _modNo = value; }
        }
        public int PenNo {
            get {
                return _penNo;
            }
            set { _penNo = value; }
        }
        public bool InterestComponant {
            get {
                return intcomptest;
            }
            set { intcomptest = value; }
        }

        public TypedDataSets.PenaltyCompIn.RunPenDataTable RunPen {
            get {
                return _runPen;
            }
            set { _runPen = value; }
        }

        public TypedDataSets.PenaltySystemData.CalcNosDataTable CalcNos {
            set { _calcNos = value; }
            get { return _calcNos; }
        }
        public DateTime RetDueDate {
            get {
                return _retduedate;
            }
            set { _retduedate = value; }
        }
        public TypedDataSets.dsModule.PenaltySummaryDataTable PenaltySummary {
            get {
                return _penaltySummary;
            }
            set { _penaltySummary = value; }
        }
        public TypedDataSets.dsPenFTD.PenFTDNoticeDataTable dtFTDNotice {
            get {
                return _dtFTDNotice;
            }
            set { _dtFTDNotice = value; }
        }
        public TypedDataSets.dsPenFTD.PenFTDDesgDataTable dtFTDDesg {
            get {
                return _dtFTDDesg;
            }
            set { _dtFTDDesg = value; }
        }
        public System.Data.DataTable dtFTDCredits {
            get {
                return _dtCreditsGrid;
            }
            set { _dtCreditsGrid = value; }
        }
        public System.Data.DataTable dtFTDROFT {
            get {
                return _dtROFTGrid;
            }
            set { _dtROFTGrid = value; }
        }
        public System.Data.DataTable dtFTDMakeupDates {
            get {
                return _dtMakeupDates;
            }
            set { _dtMakeupDates = value; }
        }
        public TypedDataSets.dsPenFTD.PenFTDCalcDataTable dtFTDCalcs {
            get {
                return _dtFTDCalcs;
            }
            set { _dtFTDCalcs = value; }
        }
        public DateTime PeriodEndFTD {
            get {
                return _periodEndFTD;
            }
            set { _periodEndFTD = value; }
        }
        public int FTDOptimize {
            get {
                return _ftdOptimize;
            }
            set { _ftdOptimize = value; }
        }
        public DateTime RunToFTD {
            get {
                return _runToFTD;
            }
            set { _runToFTD = value; }
        }
        public int ShortType {
            get {
                return _shortType;
            }
            set { _shortType = value; }
        }
        public int ExpectedEarlyTerm {
            get {
                return _expectedEarlyTerm;
            }
            set { _expectedEarlyTerm = value; }
        }
        public int Success {
            get {
                return _success;
            }
        }
        public TypedDataSets.PenaltyCompOut CompOut {
            get {
                return _compOut;
            }
        }
        public TypedDataSets.PenaltyCalcResults CalcResults {
            get {
                return _calcResults;
            }
        }
        #endregion
    }
}
