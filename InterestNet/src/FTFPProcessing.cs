/*
 * Edits failure to file and failure to pay penalties for one module at a time, using in-memory
 * tables: penalty summary rows keyed by ModNo and PenNo, and a penalty dataset of calc,
 * assessment, pay, existing, notice, bankrupt, installment and suspension rows keyed by ModNo,
 * PenNo and CalcNo. The caller sets ModNo, PenNo, CalcNo and TCList through properties.
 * CalCDueDateAndExtendedDueDate then reads dates from the module transcript and value tables,
 * LoadEditPenalty copies one penalty into the detail control, and UpdatePenalty writes the
 * control's edits back. SetPenaltyActive lets a penalty turn on only when TestDueDates passes, and
 * TranCodeList gives the transaction codes that count for each penalty and transaction type. The
 * cached dates _dueDate, _extendedDueDate, _recievedDate and _runTo carry values between these
 * methods, so call order changes the result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using TypedDataSets;
using System.Linq;
using DMICustomMessageBox;

namespace InterestNet
{
    /// <summary>
    /// One instance is tied to one IntNetCtrls and one pair of detail and selection controls given
    /// at construction. Every method works on the current ModNo, PenNo and CalcNo, so set all three
    /// before loading, updating or activating.
    /// </summary>
    public sealed class FTFPProcessing
    {
        #region Properties

        /// <summary>
        /// Detail control that LoadEditPenalty fills and UpdatePenalty and TestDueDates read back.
        /// Every method that touches it expects it to be non-null, so none of them may run after
        /// SetObjectsNull.
        /// </summary>
        public FTFPPenaltyDetailCtrl _penaltyDetail;
        /// <summary>
        /// Selection control: Valid reads its ActivePenalties, and UpdatePenalty falls back to its
        /// Penalties table when the cached summary row is detached.
        /// </summary>
        public FTFPSelectPenaltyCtrl _penaltySelect;
        /// <summary>
        /// Gives access to the module transcript, the DMIProc value tables, the DMIPenFTFP set and
        /// the main form used as the parent of message boxes.
        /// </summary>
        private IntNetCtrls _IC = null;
        /// <summary>
        /// Application singleton, used only to map suspension type numbers to their descriptions
        /// and back.
        /// </summary>
        private InterestNetSingleton.IntNetAppObj _ind;

        /// <summary>
        /// Summary rows are keyed by ModNo and PenNo without CalcNo, so all calcs of one penalty
        /// share one return due date, extended date, received date and RunTo.
        /// </summary>
        private dsModule.PenaltySummaryDataTable _penalties;
        /// <summary>
        /// Summary row of the penalty last loaded by LoadEditPenalty; UpdatePenalty writes the
        /// control's dates into it.
        /// </summary>
        private dsModule.PenaltySummaryRow _penalty;
        /// <summary>
        /// Dataset whose calc row (one per ModNo, PenNo, CalcNo) holds the flags and override
        /// values, with child tables for linked transactions and date ranges.
        /// </summary>
        private dsPenFTFP _penaltyFTFP;
        /// <summary>
        /// Starts at 1, and nothing in this class changes it.
        /// </summary>
        private int _rmNo = 1;
        /// <summary>
        /// Selects the transaction code list: 0 uses the FTFPTranCodes values and 1 the 5000-series
        /// codes. No other value is tested.
        /// </summary>
        private int _tclist;

        /// <summary>
        /// Key of the penalty being edited; the values are only stored, so changing them does not
        /// reload anything.
        /// </summary>
        private int _modNo, _penNo, _calcNo, _intNo;
        /// <summary>
        /// Integer dates in yyyymmdd form, where 0 means not set. _runTo holds the RunTo given to
        /// newly created summary rows.
        /// </summary>
        private int _extendedDueDate, _dueDate, _recievedDate, _runTo;
        /// <summary>
        /// Set to 1 to ask SetPenaltyActive to turn the penalty on; any other value turns it off.
        /// </summary>
        private int _penaltyActive;

        #endregion

        #region - Constructors -

        /// <summary>
        /// Starts with empty penalty tables, so the caller must fill them or replace them through
        /// Penalties and PenaltyFTFP before loading a penalty.
        /// </summary>
        public FTFPProcessing(IntNetCtrls IC, FTFPPenaltyDetailCtrl penaltyDetail, FTFPSelectPenaltyCtrl penaltySelect)
        {
            _IC = IC;
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
            _penaltyDetail = penaltyDetail;
            _penaltySelect = penaltySelect;
            _penalties = new dsModule.PenaltySummaryDataTable();
            _penaltyFTFP = new dsPenFTFP();
        }

        /// <summary>
        /// Only the controls and tables are released; _IC and _ind stay set. Afterwards the
        /// instance cannot load or update penalties.
        /// </summary>
        public void SetObjectsNull()
        {
            _penaltyDetail = null;
            _penaltySelect = null;
            _penalties = null;
            _penalty = null;
            _penaltyFTFP = null;
        }

        #endregion



        #region - Override Properties -

        /// <summary>
        /// ModNo, PenNo and CalcNo only store the key. After changing any of them, LoadEditPenalty
        /// must run again so that _penalty and the control match the new key.
        /// </summary>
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

        public int CalcNo
        {
            get { return _calcNo; }
            set { _calcNo = value; }
        }

        public int IntNo
        {
            get { return _intNo; }
            set { _intNo = value; }
        }


        /// <summary>
        /// Values other than 0 and 1 make every TranCodeList block miss, except the Pay and Exist
        /// blocks that test for 1.
        /// </summary>
        public int TCList
        {
            get { return _tclist; }
            set { _tclist = value; }
        }

        /// <summary>
        /// Replacing the table does not update _penalty, which still points at a row of the old
        /// table until LoadEditPenalty runs again.
        /// </summary>
        public dsModule.PenaltySummaryDataTable Penalties
        {
            get { return _penalties; }
            set { _penalties = value; }
        }

        /// <summary>
        /// The calc row lookups in every method read this dataset, so replacing it switches all of
        /// them to the new data.
        /// </summary>
        public dsPenFTFP PenaltyFTFP
        {
            get { return _penaltyFTFP; }
            set { _penaltyFTFP = value; }
        }

        /// <summary>
        /// After SetPenaltyActive this reads 0 when activation was refused, so the caller can check
        /// whether the penalty actually turned on.
        /// </summary>
        public int PenaltyActive
        {
            get { return _penaltyActive; }
            set { _penaltyActive = value; }
        }

        /// <summary>
        /// Set by CalCDueDateAndExtendedDueDate from the transcript and by UpdatePenalty from the
        /// control.
        /// </summary>
        public int RecievedDate
        {
            get { return _recievedDate; }
        }

        /// <summary>
        /// Set the same way as RecievedDate; LoadEditPenalty uses it to fill a summary row whose
        /// extended date is 0.
        /// </summary>
        public int ExtendedDueDate
        {
            get { return _extendedDueDate; }
        }

        /// <summary>
        /// Unlike the other dates it can be set from outside. LoadEditPenalty uses it when no
        /// summary row exists, and TestDueDates compares it with the other active penalties.
        /// </summary>
        public int DueDate
        {
            get { return _dueDate; }
            set { _dueDate = value; }
        }

        public int RMNo
        {
            get
            {
                return _rmNo;
            }
        }

        #endregion


        #region - Transcript Filtering -

        public dsModule.TranscriptDataTable TxnFiltered
        {
            get
            {
                dsModule.TranscriptDataTable transcript = new dsModule.TranscriptDataTable();
                // Rows flagged Excluded are left out; every amount and date read through this
                // property ignores them. A new table is built on each access, so repeated calls
                // inside loops rebuild it every time.
                DataView view = new DataView(_IC.DMIModule.Transcript, "ModNo=" + _modNo.ToString() + " and Excluded=0", "", DataViewRowState.CurrentRows);
                // ToTable returns an untyped table, so the rows are merged into a typed
                // TranscriptDataTable; this lets callers cast rows to TranscriptRow and look them
                // up with FindByModNoTxnNo.
                transcript.Merge(view.ToTable());

                return transcript;
            }
        }
        #endregion


        #region - Penalties -

        /// <summary>
        /// Add the default penalties 100002 and 100003 for the module when they do not exist yet.
        /// </summary>
        public void AddPen2and3()
        {
            // The calc row is built first and added only when no row with the same key exists, so
            // calling this twice adds no duplicates.
            dsPenFTFP.PenFTFPCalcRow _newrow = _penaltyFTFP.PenFTFPCalc.NewPenFTFPCalcRow();
            // The calc key uses the current module and a fixed CalcNo of 1.
            _newrow.ModNo = _modNo;
            _newrow.PenNo = 100002;
            _newrow.CalcNo = 1;
            if (_penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_newrow.ModNo, _newrow.PenNo, _newrow.CalcNo) == null)
                _penaltyFTFP.PenFTFPCalc.AddPenFTFPCalcRow(_newrow);

            // This runs even when the calc row already existed, so a second call can add a second
            // default bankrupt range for the same penalty.
            SetDefaultPenalty(_newrow.ModNo, _newrow.PenNo, _newrow.CalcNo);

            // The return due date is taken from the detail control at call time, so the control
            // should already hold the intended date.
            dsModule.PenaltySummaryRow _penrow = _penalties.NewPenaltySummaryRow();
            _penrow.ModNo = _modNo;
            _penrow.PenNo = 100002;
            _penrow.RetDueDT = _penaltyDetail.ReturnDue;
            // A RunTo of 0 means none has been loaded yet, so today's date is used.
            _penrow.RunToDT = (_runTo == 0 ? DataUtil.DateTimeToIntDate(DateTime.Now) : _runTo);

            // A summary row that already exists is left as it is, and its dates are not refreshed.
            if (_penalties.FindByModNoPenNo(_penrow.ModNo, _penrow.PenNo) == null)
                _penalties.AddPenaltySummaryRow(_penrow);

            // The same steps repeat for penalty 100003 with CalcNo 1.
            _newrow = _penaltyFTFP.PenFTFPCalc.NewPenFTFPCalcRow();
            _newrow.ModNo = _modNo;
            _newrow.PenNo = 100003;
            _newrow.CalcNo = 1;
            if (_penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_newrow.ModNo, _newrow.PenNo, _newrow.CalcNo) == null)
                _penaltyFTFP.PenFTFPCalc.AddPenFTFPCalcRow(_newrow);

            SetDefaultPenalty(_newrow.ModNo, _newrow.PenNo, _newrow.CalcNo);

            _penrow = _penalties.NewPenaltySummaryRow();
            _penrow.ModNo = _modNo;
            _penrow.PenNo = 100003;
            _penrow.RetDueDT = _penaltyDetail.ReturnDue;
            _penrow.RunToDT = (_runTo == 0 ? DataUtil.DateTimeToIntDate(DateTime.Now) : _runTo);

            if (_penalties.FindByModNoPenNo(_penrow.ModNo, _penrow.PenNo) == null)
                _penalties.AddPenaltySummaryRow(_penrow);
        }

        /// <summary>
        /// Load Penalty details from the database and load them into the Edit Penalty Detail control
        /// </summary>
        public bool LoadEditPenalty()
        {
            // True when a calc or summary row had to be created or the return due date was filled
            // in, telling the caller there is unsaved data.
            bool _newpen = false;

            // Loading stays true while the control is filled so its change handlers can tell
            // loading from user edits; the early return below leaves it set.
            _penaltyDetail.Loading = true;

            // PenNo 0 means no penalty is selected, so the detail panel is hidden and nothing is
            // created.
            if (_penNo == 0)
            {
                _penaltyDetail.DetailVisible = false;
                return _newpen;
            }


            _penaltyDetail.DetailVisible = true;

            // Null when the penalty has no summary row yet; one is created further down.
            _penalty = _penalties.FindByModNoPenNo(_modNo, _penNo);

            _penaltyDetail.CheckReturnDueDateGap(false);
            _penaltyDetail.PenNo = _penNo;
            _penaltyDetail.CaclNo = _calcNo;

            // A calc row with default values is created when none exists. Because of this, the
            // calc lookups later in this method always find a row.
            if (_penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, _penNo, _calcNo) == null)
            {
                dsPenFTFP.PenFTFPCalcRow _newrow = _penaltyFTFP.PenFTFPCalc.NewPenFTFPCalcRow();
                _newrow.ModNo = _modNo;
                _newrow.PenNo = _penNo;
                _newrow.CalcNo = _calcNo;
                _penaltyFTFP.PenFTFPCalc.AddPenFTFPCalcRow(_newrow);
                _newpen = true;
            }

            // The return due date is taken from the first source that has one: the summary row,
            // then the cached _dueDate, then the transcript, then today. For example, with no
            // summary row and _dueDate 0, the transcript or today decides.
            if (_penalty != null)
            {
                _penaltyDetail.ReturnDue = _penalty.RetDueDT;
            }
            else if (_dueDate > 0)
            {
                _penaltyDetail.ReturnDue = _dueDate;
            }

            // Set the Return Due Date if it is 0

            if (_penaltyDetail.ReturnDue == 0)
            {
                // With TCList 1 the alternate code list is used, so the return due date comes from
                // transaction 5000 instead of ftfp150.
                int _txnCode = _tclist == 1 ? 5000 : (int)FTFPTranCodes.ftfp150;
                // The filtered transcript is built twice here, once to test for a match and once
                // to read it; the first matching row is used.
                if (TxnFiltered.Select("ModNo=" + _modNo + " and TranCD=" + _txnCode).Length > 0)
                {
                    dsModule.TranscriptRow _row = (dsModule.TranscriptRow)TxnFiltered.Select("ModNo=" + _modNo + " and TranCD=" + _txnCode)[0];
                    // An adjusted date wins over the transaction date when one is set.
                    _penaltyDetail.ReturnDue = (_row.AdjDT > 0 ? _row.AdjDT : _row.TxnDT);
                }
                else
                    _penaltyDetail.ReturnDue = (DateTime.Now.Year * 10000) + (DateTime.Now.Month * 100) + DateTime.Now.Day;    // Use today's date

                // A summary row that existed with a 0 date gets the date just found, and the
                // method reports that there is new data.
                if (_penalty != null)
                {
                    _penalty.RetDueDT = _penaltyDetail.ReturnDue;
                    _newpen = true;
                }
            }

            // New summary row: RunTo is the cached _runTo, or today when none has been loaded.
            if (_penalty == null)
            {
                _penalty = _penalties.NewPenaltySummaryRow();
                _penalty.ModNo = _modNo;
                _penalty.PenNo = _penNo;
                _penalty.RetDueDT = _penaltyDetail.ReturnDue;
                _penalty.RunToDT = (_runTo == 0 ? DataUtil.DateTimeToIntDate(DateTime.Now) : _runTo);
                _penalties.AddPenaltySummaryRow(_penalty);
                _newpen = true;
            }

            // An extended due date of 0 means unset, so the one read from the transcript is used.
            if (_penalty.ExtRetDueDT == 0)
            {
                _penalty.ExtRetDueDT = _extendedDueDate;
            }

            // The cached _dueDate is replaced with this penalty's return due date, which later
            // TestDueDates and SetDefaultRate calls use.
            _penaltyDetail.ExtendedDue = _penalty.ExtRetDueDT;
            _dueDate = _penalty.RetDueDT;

            // A flag of 1 turns the checkbox on, and any other stored value shows it off.
            _penaltyDetail.Bankrupts = _penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, _penNo, _calcNo).BankAgrmt == 1;
            _penaltyDetail.Installments = _penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, _penNo, _calcNo).InstAgrmt == 1;
            _penaltyDetail.Override = _penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, _penNo, _calcNo).OverAssess == 1;
            _penaltyDetail.IncomeTaxReturn = _penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, _penNo, _calcNo).IncTaxReturn == 1;
            _penaltyDetail.FTFRelatedFraud = _penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, _penNo, _calcNo).FraudInd == 1;
            _penaltyDetail.PenaltySuspensions = _penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, _penNo, _calcNo).PenSusp == 1;

            // The control is reloaded from the cached due date and the summary row's extended date.
            _penaltyDetail.ReturnDue = _dueDate;
            _penaltyDetail.ExtendedDue = _penalty.ExtRetDueDT;
            _penaltyDetail.ReturnReceived = _penalty.RetRecDT;
            _penaltyDetail.RunTo = _penalty.RunToDT;
            // The cached RunTo now follows this penalty, so summary rows created later by
            // AddPen2and3 or another load take the same RunTo.
            _runTo = _penalty.RunToDT;

            // The override date and amount are copied without checking them; the date stays an
            // integer date.
            _penaltyDetail.OverrideDate = _penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, _penNo, _calcNo).OverAssessDT;
            _penaltyDetail.OverrideAmount = _penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, _penNo, _calcNo).OverAssessAMT;

            // Sums TxnAMT over the transactions linked to this calc. For example, two links to
            // amounts 100 and 50 where the 50 row is excluded give 100.
            double _amt = 0.0D;
            // Only linked transactions still present in the unexcluded transcript add to the
            // total; a link to an excluded row adds nothing.
            foreach (dsPenFTFP.PenFTFPAssessRow _rw in _penaltyFTFP.PenFTFPAssess.Select("ModNo=" + _modNo + " and PenNo=" + _penNo + " and CalcNo=" + _calcNo))
            {
                if (TxnFiltered.FindByModNoTxnNo(_modNo, _rw.TxnNo) != null)
                {
                    _amt = _amt + TxnFiltered.FindByModNoTxnNo(_modNo, _rw.TxnNo).TxnAMT;
                }
            }

            _penaltyDetail.AssessmentAmount = _amt;

            // The same summing rule applies to the payment links.
            _amt = 0.0D;
            foreach (dsPenFTFP.PenFTFPPayRow _rw in _penaltyFTFP.PenFTFPPay.Select("ModNo=" + _modNo + " and PenNo=" + _penNo + " and CalcNo=" + _calcNo))
            {
                if (TxnFiltered.FindByModNoTxnNo(_modNo, _rw.TxnNo) != null)
                {
                    _amt = _amt + TxnFiltered.FindByModNoTxnNo(_modNo, _rw.TxnNo).TxnAMT;
                }
            }
            _penaltyDetail.PaymentAmount = _amt;

            // The same summing rule applies to the existing-penalty links.
            _amt = 0.0D;
            foreach (dsPenFTFP.PenFTFPExistRow _rw in _penaltyFTFP.PenFTFPExist.Select("ModNo=" + _modNo + " and PenNo=" + _penNo + " and CalcNo=" + _calcNo))
            {
                if (TxnFiltered.FindByModNoTxnNo(_modNo, _rw.TxnNo) != null)
                {
                    _amt = _amt + TxnFiltered.FindByModNoTxnNo(_modNo, _rw.TxnNo).TxnAMT;
                }
            }
            _penaltyDetail.ExistingPenaltiesAmount = _amt;

            TypedDataSets.FTFPData.NoticeDataTable _nt = new TypedDataSets.FTFPData.NoticeDataTable();

            // Rows are copied sorted by assessment date and accepted so the grid starts with no
            // pending changes; GetChanges in UpdatePenalty then sees only user edits.
            foreach (dsPenFTFP.PenFTFPNoticeRow _rw in _penaltyFTFP.PenFTFPNotice.Select("ModNo = " + _modNo + " and PenNo=" + _penNo + " and CalcNo=" + _calcNo, "AssessDT"))
            {
                TypedDataSets.FTFPData.NoticeRow _row = _nt.NewNoticeRow();
                _row.ModNo = _rw.ModNo;
                _row.PenNo = _rw.PenNo;
                _row.CalcNo = _rw.CalcNo;
                // Stored integer dates become DateTime values for the grid; Levy and Jeopardy
                // flags of 1 become true.
                _row.AssessDate = DataUtil.IntDateToDateTime(_rw.AssessDT);
                _row.Levy = _rw.Levy == 1;
                _row.Jeopardy = _rw.Jeopardy == 1;
                _row.PenAmount = _rw.PenAMT;
                // Counter is copied so that UpdatePenalty can find the stored row again by its
                // full key.
                _row.Counter = _rw.Counter;

                _nt.AddNoticeRow(_row);
            }
            _nt.AcceptChanges();
            _penaltyDetail.LoadNotice(_nt);

            // Bankrupt ranges are listed by begin date. Their Counter is copied for the same key
            // lookup as the notices.
            TypedDataSets.FTFPData.BankruptDataTable _bk = new TypedDataSets.FTFPData.BankruptDataTable();

            foreach (dsPenFTFP.PenFTFPBankruptRow _rw in _penaltyFTFP.PenFTFPBankrupt.Select("ModNo = " + _modNo + " and PenNo=" + _penNo + " and CalcNo=" + _calcNo, "BegDT"))
            {
                TypedDataSets.FTFPData.BankruptRow _row = _bk.NewBankruptRow();
                _row.ModNo = _rw.ModNo;
                _row.PenNo = _rw.PenNo;
                _row.CalcNo = _rw.CalcNo;
                _row.BegDate = DataUtil.IntDateToDateTime(_rw.BegDT);
                // An end date of 0 means open-ended, and the grid cell is left null.
                if (_rw.EndDT > 0)
                {
                    _row.EndDate = DataUtil.IntDateToDateTime(_rw.EndDT);
                }
                _row.Counter = _rw.Counter;

                _bk.AddBankruptRow(_row);
            }
            _bk.AcceptChanges();
            _penaltyDetail.LoadBankrupt(_bk);


            // Installment ranges follow the same copy rules as the bankrupt ranges, including a
            // null EndDate for 0.
            TypedDataSets.FTFPData.InstallmentsDataTable _in = new TypedDataSets.FTFPData.InstallmentsDataTable();

            foreach (dsPenFTFP.PenFTFPInstallRow _rw in _penaltyFTFP.PenFTFPInstall.Select("ModNo = " + _modNo + " and PenNo=" + _penNo + " and CalcNo=" + _calcNo, "BegDT"))
            {
                TypedDataSets.FTFPData.InstallmentsRow _row = _in.NewInstallmentsRow();
                _row.ModNo = _rw.ModNo;
                _row.PenNo = _rw.PenNo;
                _row.CalcNo = _rw.CalcNo;
                _row.BegDate = DataUtil.IntDateToDateTime(_rw.BegDT);
                if (_rw.EndDT > 0)
                {
                    _row.EndDate = DataUtil.IntDateToDateTime(_rw.EndDT);
                }
                _row.Counter = _rw.Counter;

                _in.AddInstallmentsRow(_row);
            }
            _in.AcceptChanges();
            _penaltyDetail.LoadInstall(_in);


            // Suspensions are stored with a numeric type but shown with its description text,
            // which UpdatePenalty turns back into a number.
            TypedDataSets.FTFPData.PenSuspDataTable _ps = new TypedDataSets.FTFPData.PenSuspDataTable();

            foreach (dsPenFTFP.PenFTFPSuspensionsRow _rw in _penaltyFTFP.PenFTFPSuspensions.Select("ModNo = " + _modNo + " and PenNo=" + _penNo + " and CalcNo=" + _calcNo, "BegDT"))
            {
                TypedDataSets.FTFPData.PenSuspRow _row = _ps.NewPenSuspRow();
                _row.ModNo = _rw.ModNo;
                _row.PenNo = _rw.PenNo;
                _row.CalcNo = _rw.CalcNo;
                // FindByDateRngNo returns null for an unknown type number, which makes this line
                // throw.
                _row.SusType = _ind.StaticINData.MiscPenDateRngTypes.FindByDateRngNo(_rw.SusType).DateRngDesc;
                _row.BegDate = DataUtil.IntDateToDateTime(_rw.BegDT);
                if (_rw.EndDT > 0)
                {
                    _row.EndDate = DataUtil.IntDateToDateTime(_rw.EndDT);
                }
                _row.Counter = _rw.Counter;

                _ps.AddPenSuspRow(_row);
            }
            _ps.AcceptChanges();
            _penaltyDetail.LoadPenSusp(_ps);

            // Loading is cleared only after UpdateControls, so control updates made while filling
            // are not treated as user edits.
            _penaltyDetail.UpdateControls();
            _penaltyDetail.Loading = false;

            // False means nothing was created or filled in; true tells the caller that the penalty
            // dataset or summary table holds new data.
            return _newpen;
        }

        /// <summary>
        /// Set a default bankrupt date range for the penalty when both bankrupt Txns exist
        /// </summary>
        private void SetDefaultPenalty(int modno, int penNo, int calcno)
        {
            // MinValue and MaxValue act as "not found"; a range is added only when both 520 and
            // 521 exist and the end is not before the begin.
            DateTime _bkbdt = DateTime.MinValue;          // Default begin date
            DateTime _bkedt = DateTime.MaxValue;          // Default end date

            // When several 520 or 521 rows exist, the last one read wins.
            foreach (DataRow r in _IC.DMIModule.Transcript.Select("ModNo=" + modno + " and TranCD in (520,521)"))
            {
                // The full _IC.DMIModule.Transcript is read here instead of TxnFiltered, so rows
                // flagged Excluded also count.
                dsModule.TranscriptRow _txr = (dsModule.TranscriptRow)r;
                if (_txr.TranCD == 520)
                {
                    _bkbdt = DataUtil.IntDateToDateTime(_txr.TxnDT);
                }
                if (_txr.TranCD == 521)
                {
                    _bkedt = DataUtil.IntDateToDateTime(_txr.TxnDT);
                }
            }
            // If only 520 exists, the end stays MaxValue and no range is added. If the 521 date is
            // before the 520 date, no range is added either.
            if (_bkbdt > DateTime.MinValue // Both bankrupt trans exist so set penalty bankrupt date range
            &&  _bkedt < DateTime.MaxValue && _bkedt >= _bkbdt)
            {
                dsPenFTFP.PenFTFPBankruptRow _bkrow = _penaltyFTFP.PenFTFPBankrupt.NewPenFTFPBankruptRow();
                _bkrow.ModNo = modno;
                _bkrow.PenNo = penNo;
                _bkrow.CalcNo = calcno;
                // Both dates go back to the integer form used by the stored rows; the end is never
                // 0 here.
                _bkrow.BegDT = DataUtil.DateTimeToIntDate(_bkbdt);
                _bkrow.EndDT = DataUtil.DateTimeToIntDate(_bkedt);
                _penaltyFTFP.PenFTFPBankrupt.AddPenFTFPBankruptRow(_bkrow);
                // Assumes the calc row for this key already exists, as the callers guarantee.
                _penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(modno, penNo, calcno).BankAgrmt = 1;
            }
        }

        /// <summary>
        /// Validate that the return due date is the same for all activated penalties.
        /// </summary>
        public void Valid()
        {
            // Assumes the current penalty has a row in ActivePenalties; every other active penalty
            // gets this penalty's return due date.
            PenaltySystemData.PenaltyActiveRow _row = _penaltySelect.ActivePenalties.FindByModNoPenNoCalcNo(_modNo, _penNo, _calcNo);
            // Nothing happens unless the current penalty is marked active in the selection
            // control.
            if (_row.Active)
            {
                foreach (PenaltySystemData.PenaltyActiveRow _actrow in _penaltySelect.ActivePenalties)
                {
                    if (_actrow.Active)
                    {
                        // Another calc of the same penalty also passes this test. Since summary
                        // rows are keyed by ModNo and PenNo, it writes to the current penalty's
                        // own summary row. Every other active penalty must have a summary row in
                        // _penalties.
                        if (_actrow.PenNo != _penNo || _actrow.CalcNo != _calcNo)
                            _penalties.FindByModNoPenNo(_modNo, _actrow.PenNo).RetDueDT = _penaltyDetail.ReturnDue;
                    }
                }
            }
        }

        /// <summary>
        /// Determine if the penalty is to be turned on or off, the process it accordingly
        /// </summary>
        public void SetPenaltyActive()
        {
            // Activation is kept only when the due-date checks pass; otherwise the penalty is
            // forced off and PenaltyActive reads back 0.
            if (_penaltyActive == 1)
            {
                // TestDueDates may show a message box explaining the refusal before it returns
                // false.
                if (TestDueDates())
                {
                    // On is written even when it already equals the new value.
                    _penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, _penNo, _calcNo).On = _penaltyActive;
                }
                else
                {
                    _penaltyActive = 0;
                    _penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, _penNo, _calcNo).On = _penaltyActive;
                }
                
            }
            else
            {
                // Any request other than 1 is turned into 0 before it is stored.
                _penaltyActive = 0;
                _penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, _penNo, _calcNo).On = _penaltyActive;
            }
        }

        /// <summary>
        /// Ensure all penalties have the same duedate and the Pen Assess date is after the due date
        /// and the Extended Due Date is less than the due date
        /// </summary>
        /// <returns></returns>
        private bool TestDueDates()
        {
            string _msg = "";
            DateTime _havedate = DateTime.MinValue;
            int _havedueintdate = 0, _errors = 0;

            // Only 100001 to 100003 are compared, and only those with a calc row turned On. The
            // loop stops at the first mismatch, and that penalty's date is the one reported.
            foreach (DataRow r in _penalties.Select("ModNo=" + _modNo + " and PenNo in (100001,100002,100003)"))
            {
                dsModule.PenaltySummaryRow _pen = (dsModule.PenaltySummaryRow)r;
                // A penalty takes part if any of its calcs is On. Its RetDueDT is compared with
                // the cached _dueDate of the penalty being activated. For example, if 100001 is On
                // with due date A and the current _dueDate is B, _errors becomes 1 and A is
                // reported.
                if ((_penaltyFTFP.PenFTFPCalc.Select("ModNo=" + _pen.ModNo + " and PenNo=" + _pen.PenNo + " and On = 1").Length > 0)
                    && _pen.RetDueDT != _dueDate)
                {
                    _errors++;
                }
                // _havedate and _havedueintdate are set only on error, so the checks below always
                // compare against the mismatching penalty's date.
                if (_errors > 0)
                {
                    _havedate = DataUtil.IntDateToDateTime(_pen.RetDueDT);
                    _havedueintdate = _pen.RetDueDT;
                    break;
                }
            }
            // With no mismatch the method returns true straight away, so the override, extended
            // date and notice checks run only when due dates differ.
            if (_errors > 0)
            {
                // The message prefix is shared, and each failing check below appends its own
                // ending.
                _msg = "The Return Due Date must be the same for all penalties turned ON.  "
                       + "The penalty just activated has a different due date.  "
                       + "The other penalties turned ON have a due date of "
                       + _havedate.ToShortDateString() + "\n" +
                       "\nChanging this penalty's Return Due Date will cause it to have ";


                // When the override is on, verify that the date is greater or equal to the due date

                if (_penaltyDetail.Override && _penaltyDetail.OverrideDate < _havedueintdate)
                {
                    // The override date is compared with the other penalties' due date, which is
                    // the date this penalty would have to take.
                    DMIMessageBox.Show(_IC.MainFrm, _msg + "a Penalty Assessment Date prior to the Return Due Date.\n" +
                                       "\nThe penalty may not be activated until the data is corrected.", "Cannot Activate Penalty",
                                       MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }


                // a set extended due date must not be before the due date, only relevant for penalty 100001

                if (_penaltyDetail.ExtendedDue > 0 && _havedueintdate > _penaltyDetail.ExtendedDue && _penaltyDetail.PenNo == 100001)
                {
                    // Uses the control's PenNo and ExtendedDue, so the check covers only penalty
                    // 100001 as shown in the detail control.
                    DMIMessageBox.Show(_IC.MainFrm, _msg + "a Return Due Date after the Extended Due Date.\n" +
                                       "\nThe penalty may not be activated until the data is corrected.", "Cannot Activate Penalty",
                                       MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }


                // Test if any assessment dates are less than the due date

                if (_penaltyDetail.PenNo == 100003)
                {
                    // Notices are filtered by module and penalty only, so every calc of 100003 is
                    // checked.
                    foreach (DataRow _fr in _penaltyFTFP.PenFTFPNotice.Select("ModNo=" + _modNo + " and PenNo=" + _penaltyDetail.PenNo))
                    {
                        // Stored notices in the dataset are checked, not the grid, so grid edits
                        // not yet saved by UpdatePenalty are not seen.
                        dsPenFTFP.PenFTFPNoticeRow _dr = (dsPenFTFP.PenFTFPNoticeRow)_fr;
                        if (_dr.AssessDT < _havedueintdate)
                        {
                            DMIMessageBox.Show(_IC.MainFrm, _msg + "Assessment Notices prior to the Return Due Date.\n" +
                                              "\nNotice Dates prior to activating this penalty.", "Cannot Activate Penalty",
                                              MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return false;
                        }
                    }
                }
            }
            // Reached when no mismatch was found or when every check passed.
            return true;
        }

        /// <summary>
        /// Calculate the return due date and extended due dates for the module during initial
        /// loade of penalties
        /// </summary>
        public void CalCDueDateAndExtendedDueDate()
        {
            // Both dates are cleared first so that values from an earlier module do not remain
            // when this one has none.
            _extendedDueDate = 0;
            _recievedDate = 0;
            // Without DMIProc both dates stay 0, and only the return due date below is refreshed.
            if (_IC.DMIProc != null)
            {
                // For each return transaction the pre-1996 value code is tried before the
                // post-1996 one, and the last matching transaction sets the date.
                foreach (DataRow r in TxnFiltered.Select("ModNo=" + _modNo + " and TranCD in (" + (int)FTFPTranCodes.ftfp460 + ")"))
                {
                    dsModule.TranscriptRow _row = (dsModule.TranscriptRow)r;
                    if (_IC.DMIProc.TranVal.Select("ModNo=" + _modNo + " and TxnNo=" + _row.TxnNo + " and ValCD=" + (int)FTFPTranValue.ftfp5031).Length > 0)
                    {
                        // date valid pre 1996
                        string _extenddate = _IC.DMIProc.TranVal.Select("ModNo=" + _modNo + " and TxnNo=" + _row.TxnNo + " and ValCD=" + (int)FTFPTranValue.ftfp5031)[0]["sValue"].ToString();
                        // DateFromString gives 0 for a malformed value, so a later transaction
                        // with a bad value resets the date to 0, and the module-level fallback
                        // then applies.
                        _extendedDueDate = DateFromString(_extenddate);
                    }
                    else if (_IC.DMIProc.TranVal.Select("ModNo=" + _modNo + " and TxnNo=" + _row.TxnNo + " and ValCD=" + (int)FTFPTranValue.ftfp6228).Length > 0)
                    {
                        // date valid post 1996
                        string _extenddate = _IC.DMIProc.TranVal.Select("ModNo=" + _modNo + " and TxnNo=" + _row.TxnNo + " and ValCD=" + (int)FTFPTranValue.ftfp6228)[0]["sValue"].ToString();
                        _extendedDueDate = DateFromString(_extenddate);
                    }
                }

                // Module-level values are used only when no transaction gave an extended due date;
                // the first match found is taken.
                if (_extendedDueDate == 0)
                {
                    // Value codes 5009 and 6025 are selected together, and whichever row Select
                    // returns first is used.
                    DataRow[] _valrow = _IC.DMIProc.ModVal.Select("ModNo=" + _modNo + " and ValCD in (" + (int)FTFPModValue.ftfp5009 + "," + (int)FTFPModValue.ftfp6025 + ")");
                    if (_valrow.Length > 0)
                    {
                        _extendedDueDate = DateFromString(_valrow[0]["sValue"].ToString());
                    }
                }

                // The received date comes from ftfp150 transactions, with the same order of value
                // codes, and has no module-level fallback.
                foreach (DataRow r in TxnFiltered.Select("ModNo=" + _modNo + " and TranCD in (" + (int)FTFPTranCodes.ftfp150 + ")"))
                {
                    dsModule.TranscriptRow _row = (dsModule.TranscriptRow)r;
                    if (_IC.DMIProc.TranVal.Select("ModNo=" + _modNo + " and TxnNo=" + _row.TxnNo + " and ValCD=" + (int)FTFPTranValue.ftfp5001).Length > 0) // pre 1996 date was valid
                    {
                        string _reciveddate = _IC.DMIProc.TranVal.Select("ModNo=" + _modNo + " and TxnNo=" + _row.TxnNo + " and ValCD=" + (int)FTFPTranValue.ftfp5001)[0]["sValue"].ToString();
                        _recievedDate = DateFromString(_reciveddate);
                    }
                    else if (_IC.DMIProc.TranVal.Select("ModNo=" + _modNo + " and TxnNo=" + _row.TxnNo + " and ValCD=" + (int)FTFPTranValue.ftfp6028).Length > 0)  // post 1996 date was valid
                    {
                        string _reciveddate = _IC.DMIProc.TranVal.Select("ModNo=" + _modNo + " and TxnNo=" + _row.TxnNo + " and ValCD=" + (int)FTFPTranValue.ftfp6028)[0]["sValue"].ToString();
                        _recievedDate = DateFromString(_reciveddate);
                    }
                }
            }
            // This is set even when DMIProc is null, so the due date is always refreshed.
            _dueDate = DataUtil.GetModuleRDD(_IC, _modNo);
        }

        /// <summary>
        /// Deterine if a valid date
        /// </summary>
        /// <param name="Year"></param>
        /// <param name="Month"></param>
        /// <param name="Day"></param>
        /// <returns></returns>
        private bool DateOk(int Year, int Month, int Day)
        {
            // The DateTime constructor decides validity. For example, month 13, or day 31 in a
            // 30-day month, throws and gives false.
            bool success;
            try
            {
                DateTime newDate = new DateTime(Year, Month, Day);
                success = true;
            }
            catch
            {
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Convert an 8 character date string into an Interest Net Integer Date
        /// </summary>
        /// <param name="tdate"></param>
        /// <returns>Integer date, or 0 when not valid</returns>
        private int DateFromString(string tdate)
        {
            // Only 8-character strings in yyyymmdd form are accepted; anything else, or
            // non-numeric text, gives 0. The date itself is not checked for being a real calendar
            // date.
            if (tdate.Length != 8)
                return 0;

            // A null string throws before the try block. Any 8-character string that
            // Convert.ToInt32 rejects gives 0; for example "12ab5678" gives 0 and "20001301" gives
            // 20001301.
            try
            {
                return Convert.ToInt32(tdate);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Build a DataTable of Penalty Rates
        /// </summary>
        private void LoadRateCombo()
        {
            // Rates are stored as whole percents (50 means 50%) next to their display text. A
            // penalty number not listed gives an empty table.
            DataTable _Rates = new DataTable("rates");
            _Rates.Columns.Add("DisplayRate", typeof(string));
            _Rates.Columns.Add("Rate", typeof(double));
            if (_penNo == (int)FTFPPenalty.ftfp102001)
            {
                _Rates.Rows.Add(new object[] { ("50%"), 50d });
                _Rates.Rows.Add(new object[] { ("75%"), 75d });
            }
            else if (_penNo == (int)FTFPPenalty.ftfp103001)
            {
                _Rates.Rows.Add(new object[] { ("5%"), 5d });
                _Rates.Rows.Add(new object[] { ("20%"), 20d });
            }
            else if (_penNo == (int)FTFPPenalty.ftfp103002)
            {
                _Rates.Rows.Add(new object[] { ("10%"), 10d });
                _Rates.Rows.Add(new object[] { ("20%"), 20d });
                _Rates.Rows.Add(new object[] { ("25%"), 25d });
            }
            else if (_penNo == (int)FTFPPenalty.ftfp103003)
            {
                _Rates.Rows.Add(new object[] { ("10% (pre-1990)"), 10d });
                _Rates.Rows.Add(new object[] { ("20% (Substantial)"), 20d });
                _Rates.Rows.Add(new object[] { ("30% (pre-1990 Gross or Charitable Contribution)"), 30d });
                _Rates.Rows.Add(new object[] { ("40% (Gross)"), 40d });
            }
            else if (_penNo == (int)FTFPPenalty.ftfp103004)
            {
                _Rates.Rows.Add(new object[] { ("10% (pre-1990)"), 10d });
                _Rates.Rows.Add(new object[] { ("20% (Substantial)"), 20d });
                _Rates.Rows.Add(new object[] { ("30% (pre-1990 Gross)"), 30d });
                _Rates.Rows.Add(new object[] { ("40% (Gross)"), 40d });
            }
            else if (_penNo == (int)FTFPPenalty.ftfp103005)
            {
                _Rates.Rows.Add(new object[] { ("10% (pre-1990)"), 10d });
                _Rates.Rows.Add(new object[] { ("20% (Substantial)"), 20d });
                _Rates.Rows.Add(new object[] { ("30% (pre-1990 Gross)"), 30d });
                _Rates.Rows.Add(new object[] { ("40% (Gross)"), 40d });
            }
            // AcceptChanges leaves every row in the Unchanged state.
            _Rates.AcceptChanges();
        }

        /// <summary>
        /// Set the default Rate depeninding upon Penalty
        /// </summary>
        /// <returns></returns>
        private double SetDefaultRate()
        {
            // This check comes first, so for 103002 a due date from 1983-01-01 through 1996-12-31
            // gives 10 before the 25/20 rules below; for example 19891231 gives 10, not 25.
            if (_penNo == (int)FTFPPenalty.ftfp103002 && DataUtil.Between<int>(_dueDate, 19830101, 19961231))
            {
                return 10;
            }
            // Each penalty splits at one cutoff date on the cached _dueDate. For 102001, a due
            // date of 19861231 gives 50 and 19870101 gives 75.
            if (_penNo == (int)FTFPPenalty.ftfp102001 && _dueDate < 19870101)
            {
                return 50;
            }
            if (_penNo == (int)FTFPPenalty.ftfp102001 && _dueDate >= 19870101)
            {
                return 75;
            }
            // For 103001 the cutoff is 19900101: 5 before it and 20 from it on.
            if (_penNo == (int)FTFPPenalty.ftfp103001 && _dueDate < 19900101)
            {
                return 5;
            }
            if (_penNo == (int)FTFPPenalty.ftfp103001 && _dueDate >= 19900101)
            {
                return 20;
            }
            // For 103002 this applies only before 19830101, because the earlier range check
            // already caught 19830101 through 19961231; from 19970101 on, the rate is 20.
            if (_penNo == (int)FTFPPenalty.ftfp103002 && _dueDate < 19900101)
            {
                return 25;
            }
            if (_penNo == (int)FTFPPenalty.ftfp103002 && _dueDate >= 19900101)
            {
                return 20;
            }
            // Penalties 103003, 103004 and 103005 all give 10 before 19900101 and 20 from it on.
            if (_penNo == (int)FTFPPenalty.ftfp103003 && _dueDate < 19900101)
            {
                return 10;
            }
            if (_penNo == (int)FTFPPenalty.ftfp103003 && _dueDate >= 19900101)
            {
                return 20;
            }
            if (_penNo == (int)FTFPPenalty.ftfp103004 && _dueDate < 19900101)
            {
                return 10;
            }
            if (_penNo == (int)FTFPPenalty.ftfp103004 && _dueDate >= 19900101)
            {
                return 20;
            }
            if (_penNo == (int)FTFPPenalty.ftfp103005 && _dueDate < 19900101)
            {
                return 10;
            }
            if (_penNo == (int)FTFPPenalty.ftfp103005 && _dueDate >= 19900101)
            {
                return 20;
            }
            // Any other penalty number gets a rate of 0.
            return 0;
        }

        /// <summary>
        /// Gives false for an empty list; each block below passes a one- or two-element list.
        /// </summary>
        private bool InList(int code, int[] intList)
        {
            return intList.Contains(code);
        }

        /// <summary>
        /// Build the list of transaction codes for the penalty and transaction type
        /// </summary>
        /// <param name="tranType"></param>
        /// <returns></returns>
        public int[] TranCodeList(PenTranType tranType)
        {
            // TCList 0 selects the ftfp transcript codes and 1 the alternate 5000-series codes;
            // the blocks can add to one list, so order follows block order.
            List<int> _codelist = new List<int>();
            // Example: Assess with PenNo 100001 and TCList 0 gives 14 codes, ftfp150 through
            // ftfp309. For PenNo 100002 the next block gives the same list.
            if (tranType == PenTranType.ftfpAssess && InList(_penNo, new int[] { (int)FTFPPenalty.ftfp100001 }) && _tclist == 0)
            {
                _codelist.Add((int)FTFPTranCodes.ftfp150);
                _codelist.Add((int)FTFPTranCodes.ftfp151);
                _codelist.Add((int)FTFPTranCodes.ftfp290);
                _codelist.Add((int)FTFPTranCodes.ftfp291);
                _codelist.Add((int)FTFPTranCodes.ftfp294);
                _codelist.Add((int)FTFPTranCodes.ftfp295);
                _codelist.Add((int)FTFPTranCodes.ftfp298);
                _codelist.Add((int)FTFPTranCodes.ftfp299);
                _codelist.Add((int)FTFPTranCodes.ftfp300);
                _codelist.Add((int)FTFPTranCodes.ftfp301);
                _codelist.Add((int)FTFPTranCodes.ftfp304);
                _codelist.Add((int)FTFPTranCodes.ftfp305);
                _codelist.Add((int)FTFPTranCodes.ftfp308);
                _codelist.Add((int)FTFPTranCodes.ftfp309);
            }
            if (tranType == PenTranType.ftfpAssess && InList(_penNo, new int[] { (int)FTFPPenalty.ftfp100002 }) && _tclist == 0)
            {
                _codelist.Add((int)FTFPTranCodes.ftfp150);
                _codelist.Add((int)FTFPTranCodes.ftfp151);
                _codelist.Add((int)FTFPTranCodes.ftfp290);
                _codelist.Add((int)FTFPTranCodes.ftfp291);
                _codelist.Add((int)FTFPTranCodes.ftfp294);
                _codelist.Add((int)FTFPTranCodes.ftfp295);
                _codelist.Add((int)FTFPTranCodes.ftfp298);
                _codelist.Add((int)FTFPTranCodes.ftfp299);
                _codelist.Add((int)FTFPTranCodes.ftfp300);
                _codelist.Add((int)FTFPTranCodes.ftfp301);
                _codelist.Add((int)FTFPTranCodes.ftfp304);
                _codelist.Add((int)FTFPTranCodes.ftfp305);
                _codelist.Add((int)FTFPTranCodes.ftfp308);
                _codelist.Add((int)FTFPTranCodes.ftfp309);
            }
            // With TCList 1, penalty 100001 takes only code 5000 as an assessment.
            if (tranType == PenTranType.ftfpAssess && InList(_penNo, new int[] { (int)FTFPPenalty.ftfp100001 }) && _tclist == 1)
            {
                _codelist.Add(5000);
            }
            // Penalty 100003 uses the 100001 assessment list without ftfp150 and ftfp151, which
            // makes 12 codes.
            if (tranType == PenTranType.ftfpAssess && InList(_penNo, new int[]{(int)FTFPPenalty.ftfp100003}) && _tclist == 0)
            {
                _codelist.Add((int)FTFPTranCodes.ftfp290);
                _codelist.Add((int)FTFPTranCodes.ftfp291);
                _codelist.Add((int)FTFPTranCodes.ftfp294);
                _codelist.Add((int)FTFPTranCodes.ftfp295);
                _codelist.Add((int)FTFPTranCodes.ftfp298);
                _codelist.Add((int)FTFPTranCodes.ftfp299);
                _codelist.Add((int)FTFPTranCodes.ftfp300);
                _codelist.Add((int)FTFPTranCodes.ftfp301);
                _codelist.Add((int)FTFPTranCodes.ftfp304);
                _codelist.Add((int)FTFPTranCodes.ftfp305);
                _codelist.Add((int)FTFPTranCodes.ftfp308);
                _codelist.Add((int)FTFPTranCodes.ftfp309);
            }
            // Penalties 100002 and 100003 with TCList 1 get six codes, 5000 through 5110.
            if (tranType == PenTranType.ftfpAssess && InList(_penNo, new int[] { (int)FTFPPenalty.ftfp100002, (int)FTFPPenalty.ftfp100003 })
                                                 && _tclist == 1)
            {
                _codelist.Add(5000);
                _codelist.Add(5070);
                _codelist.Add(5080);
                _codelist.Add(5090);
                _codelist.Add(5100);
                _codelist.Add(5110);
            }
            // Pay with TCList 0 gives 41 codes for 100001 and 100002, ftfp610 through ftfp842.
            if (tranType == PenTranType.ftfpPay && InList(_penNo, new int[] { (int)FTFPPenalty.ftfp100001, (int)FTFPPenalty.ftfp100002 })
                                              && _tclist == 0)
            {
                    _codelist.Add((int)FTFPTranCodes.ftfp610);
                    _codelist.Add((int)FTFPTranCodes.ftfp611);
                    _codelist.Add((int)FTFPTranCodes.ftfp612);
                    _codelist.Add((int)FTFPTranCodes.ftfp620);
                    _codelist.Add((int)FTFPTranCodes.ftfp621);
                    _codelist.Add((int)FTFPTranCodes.ftfp622);
                    _codelist.Add((int)FTFPTranCodes.ftfp640);
                    _codelist.Add((int)FTFPTranCodes.ftfp641);
                    _codelist.Add((int)FTFPTranCodes.ftfp642);
                    _codelist.Add((int)FTFPTranCodes.ftfp643);
                    _codelist.Add((int)FTFPTranCodes.ftfp650);
                    _codelist.Add((int)FTFPTranCodes.ftfp651);
                    _codelist.Add((int)FTFPTranCodes.ftfp652);
                    _codelist.Add((int)FTFPTranCodes.ftfp660);
                    _codelist.Add((int)FTFPTranCodes.ftfp661);
                    _codelist.Add((int)FTFPTranCodes.ftfp662);
                    _codelist.Add((int)FTFPTranCodes.ftfp666);
                    _codelist.Add((int)FTFPTranCodes.ftfp667);
                    _codelist.Add((int)FTFPTranCodes.ftfp670);
                    _codelist.Add((int)FTFPTranCodes.ftfp671);
                    _codelist.Add((int)FTFPTranCodes.ftfp672);
                    _codelist.Add((int)FTFPTranCodes.ftfp700);
                    _codelist.Add((int)FTFPTranCodes.ftfp701);
                    _codelist.Add((int)FTFPTranCodes.ftfp702);
                    _codelist.Add((int)FTFPTranCodes.ftfp703);
                    _codelist.Add((int)FTFPTranCodes.ftfp706);
                    _codelist.Add((int)FTFPTranCodes.ftfp710);
                    _codelist.Add((int)FTFPTranCodes.ftfp712);
                    _codelist.Add((int)FTFPTranCodes.ftfp716);
                    _codelist.Add((int)FTFPTranCodes.ftfp764);
                    _codelist.Add((int)FTFPTranCodes.ftfp765);
                    _codelist.Add((int)FTFPTranCodes.ftfp766);
                    _codelist.Add((int)FTFPTranCodes.ftfp767);
                    _codelist.Add((int)FTFPTranCodes.ftfp768);
                    _codelist.Add((int)FTFPTranCodes.ftfp796);
                    _codelist.Add((int)FTFPTranCodes.ftfp800);
                    _codelist.Add((int)FTFPTranCodes.ftfp802);
                    _codelist.Add((int)FTFPTranCodes.ftfp806);
                    _codelist.Add((int)FTFPTranCodes.ftfp807);
                    _codelist.Add((int)FTFPTranCodes.ftfp840);
                    _codelist.Add((int)FTFPTranCodes.ftfp842);
            }
            // Penalty 100003 takes the same payment list without ftfp610, ftfp611 and ftfp612,
            // which makes 38 codes.
            if (tranType == PenTranType.ftfpPay && InList(_penNo, new int[] { (int)FTFPPenalty.ftfp100003 }) && _tclist == 0)
            {
                    _codelist.Add((int)FTFPTranCodes.ftfp620);
                    _codelist.Add((int)FTFPTranCodes.ftfp621);
                    _codelist.Add((int)FTFPTranCodes.ftfp622);
                    _codelist.Add((int)FTFPTranCodes.ftfp640);
                    _codelist.Add((int)FTFPTranCodes.ftfp641);
                    _codelist.Add((int)FTFPTranCodes.ftfp642);
                    _codelist.Add((int)FTFPTranCodes.ftfp643);
                    _codelist.Add((int)FTFPTranCodes.ftfp650);
                    _codelist.Add((int)FTFPTranCodes.ftfp651);
                    _codelist.Add((int)FTFPTranCodes.ftfp652);
                    _codelist.Add((int)FTFPTranCodes.ftfp660);
                    _codelist.Add((int)FTFPTranCodes.ftfp661);
                    _codelist.Add((int)FTFPTranCodes.ftfp662);
                    _codelist.Add((int)FTFPTranCodes.ftfp666);
                    _codelist.Add((int)FTFPTranCodes.ftfp667);
                    _codelist.Add((int)FTFPTranCodes.ftfp670);
                    _codelist.Add((int)FTFPTranCodes.ftfp671);
                    _codelist.Add((int)FTFPTranCodes.ftfp672);
                    _codelist.Add((int)FTFPTranCodes.ftfp700);
                    _codelist.Add((int)FTFPTranCodes.ftfp701);
                    _codelist.Add((int)FTFPTranCodes.ftfp702);
                    _codelist.Add((int)FTFPTranCodes.ftfp703);
                    _codelist.Add((int)FTFPTranCodes.ftfp706);
                    _codelist.Add((int)FTFPTranCodes.ftfp710);
                    _codelist.Add((int)FTFPTranCodes.ftfp712);
                    _codelist.Add((int)FTFPTranCodes.ftfp716);
                    _codelist.Add((int)FTFPTranCodes.ftfp764);
                    _codelist.Add((int)FTFPTranCodes.ftfp765);
                    _codelist.Add((int)FTFPTranCodes.ftfp766);
                    _codelist.Add((int)FTFPTranCodes.ftfp767);
                    _codelist.Add((int)FTFPTranCodes.ftfp768);
                    _codelist.Add((int)FTFPTranCodes.ftfp796);
                    _codelist.Add((int)FTFPTranCodes.ftfp800);
                    _codelist.Add((int)FTFPTranCodes.ftfp802);
                    _codelist.Add((int)FTFPTranCodes.ftfp806);
                    _codelist.Add((int)FTFPTranCodes.ftfp807);
                    _codelist.Add((int)FTFPTranCodes.ftfp840);
                    _codelist.Add((int)FTFPTranCodes.ftfp842);
            }
            // This else-if chain means Exist codes are added only when the type is not Pay with
            // TCList 1, which never overlaps anyway.
            if (tranType == PenTranType.ftfpPay && _tclist == 1)
            {
                            // Any penalty number, including one not in FTFPPenalty, gets 5010 for
                            // payments with TCList 1.
                            _codelist.Add(5010);
                }
            else if (tranType == PenTranType.ftfpExist && InList(_penNo, new int[] { (int)FTFPPenalty.ftfp100001 })
                                                     && _tclist == 0)
            {
                // Existing penalty codes for 100001 are ftfp160, 161, 166 and 167.
                _codelist.Add((int)FTFPTranCodes.ftfp160);
                _codelist.Add((int)FTFPTranCodes.ftfp161);
                _codelist.Add((int)FTFPTranCodes.ftfp166);
                _codelist.Add((int)FTFPTranCodes.ftfp167);
            }
            else if (tranType == PenTranType.ftfpExist && InList(_penNo, new int[] { (int)FTFPPenalty.ftfp100002, (int)FTFPPenalty.ftfp100003 })
                                                     && _tclist == 0)
            {
                // Penalties 100002 and 100003 share the existing penalty codes ftfp270, 271, 276
                // and 277.
                _codelist.Add((int)FTFPTranCodes.ftfp270);
                _codelist.Add((int)FTFPTranCodes.ftfp271);
                _codelist.Add((int)FTFPTranCodes.ftfp276);
                _codelist.Add((int)FTFPTranCodes.ftfp277);
            }
            else if (tranType == PenTranType.ftfpExist && _tclist == 1)
            {
                // With TCList 1, every penalty number gets 5060 and 5065 as existing penalty
                // codes.
                _codelist.Add(5060);
                _codelist.Add(5065);
            }
            // Copies the list into an array; an empty array is returned when no block matches.
            int[] _txncodes = new int[_codelist.Count];
            // The copy keeps the order in which the blocks added the codes.
            for (int i = 0; i < _codelist.Count; i++)
            {
                _txncodes[i] = _codelist[i];
            }

            return _txncodes;
        }

        /// <summary>
        /// Add new / update existing penalties
        /// </summary>
        public void UpdatePenalty()
        {
            // A summary row that was created but never added to a table is swapped for the one in
            // the selection control's table, so edits below land on an attached row.
            if (_penalty != null && _penalty.RowState == DataRowState.Detached)
            {
                // This becomes null when the selection table has no row for the key.
                // LoadEditPenalty must have set _penalty for this key, since the block below reads
                // it without a null check.
                _penalty = _penaltySelect.Penalties.FindByModNoPenNo(_modNo, _penNo);
            }
            // With no calc row for the current key, nothing is written back at all.
            if (_penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, _penNo, _calcNo) != null)
            {
                // Each field is written only when it differs, so unchanged values never mark the
                // row Modified; the matching cached field is kept in step for later due-date
                // checks.
                if (_penalty.ExtRetDueDT != _penaltyDetail.ExtendedDue)
                {
                    // These fields live on the summary row, so the change applies to every calc of
                    // this penalty.
                    _penalty.ExtRetDueDT = _penaltyDetail.ExtendedDue;
                    _extendedDueDate = _penaltyDetail.ExtendedDue;
                }
                if (_penalty.RetDueDT != _penaltyDetail.ReturnDue)
                {
                    _penalty.RetDueDT = _penaltyDetail.ReturnDue;
                    _dueDate = _penaltyDetail.ReturnDue;
                }
                if (_penalty.RetRecDT != _penaltyDetail.ReturnReceived)
                {
                    _penalty.RetRecDT = _penaltyDetail.ReturnReceived;
                    _recievedDate = _penaltyDetail.ReturnReceived;
                }
                if (_penalty.RunToDT != _penaltyDetail.RunTo)
                {
                    // Unlike the other dates, the cached _runTo is not updated here.
                    _penalty.RunToDT = _penaltyDetail.RunTo;
                }

                // update the penalty flags from the detail control

                if (_penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, _penNo, _calcNo).InstAgrmt != (_penaltyDetail.Installments ? 1 : 0))
                {
                    // Each checkbox is stored as 1 when checked and 0 otherwise, the reverse of
                    // the mapping used when loading.
                    _penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, _penNo, _calcNo).InstAgrmt = _penaltyDetail.Installments ? 1 : 0;
                }

                if (_penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, _penNo, _calcNo).FraudInd != (_penaltyDetail.FTFRelatedFraud ? 1 : 0))
                {
                    _penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, _penNo, _calcNo).FraudInd = _penaltyDetail.FTFRelatedFraud ? 1 : 0;
                }
                if (_penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, _penNo, _calcNo).IncTaxReturn != (_penaltyDetail.IncomeTaxReturn?1:0))
                {
                    _penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, _penNo, _calcNo).IncTaxReturn = _penaltyDetail.IncomeTaxReturn ? 1 : 0;
                }
                if (_penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, _penNo, _calcNo).OverAssess != (_penaltyDetail.Override?1:0))
                {
                    _penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, _penNo, _calcNo).OverAssess = _penaltyDetail.Override ? 1 : 0;
                }
                if (_penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, _penNo, _calcNo).OverAssessAMT != _penaltyDetail.OverrideAmount)
                {
                    _penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, _penNo, _calcNo).OverAssessAMT = _penaltyDetail.OverrideAmount;
                }
                if (_penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, _penNo, _calcNo).OverAssessDT != _penaltyDetail.OverrideDate)
                {
                    _penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, _penNo, _calcNo).OverAssessDT = _penaltyDetail.OverrideDate;
                }
                if (_penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, _penNo, _calcNo).BankAgrmt != (_penaltyDetail.Bankrupts?1:0))
                {
                    _penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, _penNo, _calcNo).BankAgrmt = _penaltyDetail.Bankrupts ? 1 : 0;
                }
                if (_penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, _penNo, _calcNo).PenSusp != (_penaltyDetail.PenaltySuspensions ? 1 : 0))
                {
                    _penaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(_modNo, _penNo, _calcNo).PenSusp = _penaltyDetail.PenaltySuspensions ? 1 : 0;
                }

                // Notices are synced back only when the grid holds pending edits; AcceptChanges
                // below clears them, so a second call with no new edits skips this block.
                if (_penaltyDetail.Notice.GetChanges() != null) // there have been changes in the notice table
                {
                    int _old, _new;
                    foreach (TypedDataSets.FTFPData.NoticeRow _nt in _penaltyDetail.Notice)
                    {
                        // Deleted rows and rows with no assessment date are skipped, so a
                        // half-entered grid row is never written to the stored notices.
                        if (_nt.RowState != DataRowState.Deleted && !_nt.IsAssessDateNull())
                        {
                            _old = (_nt.IsOldAssessDateNull() ? 0 : DataUtil.DateTimeToIntDate(_nt.OldAssessDate));
                            _new = DataUtil.DateTimeToIntDate(_nt.AssessDate);
                            // _old takes the new date when no earlier date was recorded; it is not
                            // read after this point in the shown code.
                            if (_old == 0) _old = _new;

                            // A notice is matched by its full key including Counter. A grid row
                            // whose Counter is not stored yet is added as a new notice.
                            if (_penaltyFTFP.PenFTFPNotice.FindByModNoPenNoCalcNoCounter(_nt.ModNo, _nt.PenNo, _nt.CalcNo, _nt.Counter) == null)
                            {
                                // The arguments follow the table's column order: keys, integer
                                // assess date, Levy, Jeopardy, amount, Counter.
                                _penaltyFTFP.PenFTFPNotice.AddPenFTFPNoticeRow(_nt.ModNo, _nt.PenNo, _nt.CalcNo, _new, (_nt.Levy?1:0), (_nt.Jeopardy?1:0), _nt.PenAmount, _nt.Counter);
                            }
                            else
                            {
                                // The stored row is found again for each field; only fields that
                                // differ are written.
                                if (_penaltyFTFP.PenFTFPNotice.FindByModNoPenNoCalcNoCounter(_nt.ModNo, _nt.PenNo, _nt.CalcNo, _nt.Counter).AssessDT != _new)
                                {
                                    _penaltyFTFP.PenFTFPNotice.FindByModNoPenNoCalcNoCounter(_nt.ModNo, _nt.PenNo, _nt.CalcNo, _nt.Counter).AssessDT = _new;
                                    _old = _new;
                                }
                                if (_penaltyFTFP.PenFTFPNotice.FindByModNoPenNoCalcNoCounter(_nt.ModNo, _nt.PenNo, _nt.CalcNo, _nt.Counter).Levy != (_nt.Levy?1:0))
                                {
                                    _penaltyFTFP.PenFTFPNotice.FindByModNoPenNoCalcNoCounter(_nt.ModNo, _nt.PenNo, _nt.CalcNo, _nt.Counter).Levy = _nt.Levy?1:0;
                                }
                                if (_penaltyFTFP.PenFTFPNotice.FindByModNoPenNoCalcNoCounter(_nt.ModNo, _nt.PenNo, _nt.CalcNo, _nt.Counter).Jeopardy != (_nt.Jeopardy?1:0))
                                {
                                    _penaltyFTFP.PenFTFPNotice.FindByModNoPenNoCalcNoCounter(_nt.ModNo, _nt.PenNo, _nt.CalcNo, _nt.Counter).Jeopardy = _nt.Jeopardy?1:0;
                                }
                                if (_penaltyFTFP.PenFTFPNotice.FindByModNoPenNoCalcNoCounter(_nt.ModNo, _nt.PenNo, _nt.CalcNo, _nt.Counter).PenAMT != _nt.PenAmount)
                                {
                                    _penaltyFTFP.PenFTFPNotice.FindByModNoPenNoCalcNoCounter(_nt.ModNo, _nt.PenNo, _nt.CalcNo, _nt.Counter).PenAMT = _nt.PenAmount;
                                }
                            }
                            // OldAssessDate records the date just saved so the next sync compares
                            // against it.
                            _nt.OldAssessDate = DataUtil.IntDateToDateTime(_new);
                        }
                    }
                    // Accepting the grid's changes also removes rows the user deleted, so they no
                    // longer match in the removal pass below.
                    _penaltyDetail.Notice.AcceptChanges();
                }

                // Remove stored notices that no longer exist in the notice table
                foreach (dsPenFTFP.PenFTFPNoticeRow _rw in _penaltyFTFP.PenFTFPNotice.Select("ModNo=" + _modNo + " and PenNo=" + _penNo + " and CalcNo=" + _calcNo))
                {
                    bool _nonew = false;
                    // A notice absent from the DMIPenFTFP set is marked by _nonew so that, once
                    // deleted, its AcceptChanges removes it outright instead of leaving a Deleted
                    // row to be sent to the database.
                    if (_IC.DMIPenFTFP.PenFTFPNotice.FindByModNoPenNoCalcNoCounter(_rw.ModNo, _rw.PenNo, _rw.CalcNo, _rw.Counter) == null)
                    {
                        _nonew = true;
                    }
                    // Stored notices are matched to grid rows by module, penalty, calc and
                    // assessment date only, without Counter. Two stored notices with the same date
                    // are both kept if one grid row has that date.
                    DataRow[] _nr = _penaltyDetail.Notice.Select("ModNo=" + _rw.ModNo + " and PenNo=" + _rw.PenNo + " and CalcNo=" + _rw.CalcNo);
                    bool _delete = true;
                    foreach (DataRow _r in _nr)
                    {
                        TypedDataSets.FTFPData.NoticeRow _d = (TypedDataSets.FTFPData.NoticeRow)_r;
                        // The stored integer date is turned into a DateTime so it can be compared
                        // with the grid value; a grid row without a date never keeps a stored
                        // notice.
                        if (!_d.IsAssessDateNull() && _d.AssessDate == DataUtil.IntDateToDateTime(_rw.AssessDT))
                        {
                            _delete = false;
                            break;
                        }
                    }

                    if (_delete)
                    {
                        // The notice is marked deleted, which removes it from later Selects on
                        // this table.
                        _rw.Delete();
                        if (_nonew)
                            _rw.AcceptChanges();
                    }
                }

                // any changes to the bankrupt in form, update DMI
                if (_penaltyDetail.Bankrupt.GetChanges() != null)
                {
                    // Bankrupt grid rows are synced the same way as notices, matched by full key
                    // including Counter.
                    int _old, _new;
                    foreach (TypedDataSets.FTFPData.BankruptRow _bk in _penaltyDetail.Bankrupt)
                    {
                        if (_bk.RowState != DataRowState.Deleted && !_bk.IsBegDateNull())
                        {
                            _old = (_bk.IsOldBegDateNull() ? 0 : DataUtil.DateTimeToIntDate(_bk.OldBegDate));
                            _new = DataUtil.DateTimeToIntDate(_bk.BegDate);
                            if (_old == 0) _old = _new;

                            if (_penaltyFTFP.PenFTFPBankrupt.FindByModNoPenNoCalcNoCounter(_bk.ModNo, _bk.PenNo, _bk.CalcNo, _bk.Counter) == null)
                            {
                                // A null EndDate is stored as 0, the same open-ended value that
                                // loading turns back into a null cell.
                                _penaltyFTFP.PenFTFPBankrupt.AddPenFTFPBankruptRow(_bk.ModNo, _bk.PenNo, _bk.CalcNo, _new, (_bk.IsEndDateNull() ? 0 : DataUtil.DateTimeToIntDate(_bk.EndDate)), _bk.Counter);
                            }
                            else
                            {
                                if (_penaltyFTFP.PenFTFPBankrupt.FindByModNoPenNoCalcNoCounter(_bk.ModNo, _bk.PenNo, _bk.CalcNo, _bk.Counter).BegDT != _new)
                                {
                                    _penaltyFTFP.PenFTFPBankrupt.FindByModNoPenNoCalcNoCounter(_bk.ModNo, _bk.PenNo, _bk.CalcNo, _bk.Counter).BegDT = _new;
                                    _old = _new;
                                }
                                // The end date is compared in integer form, so a null end in the
                                // grid matches a stored 0.
                                if (_penaltyFTFP.PenFTFPBankrupt.FindByModNoPenNoCalcNoCounter(_bk.ModNo, _bk.PenNo, _bk.CalcNo, _bk.Counter).EndDT != (_bk.IsEndDateNull() ? 0 : DataUtil.DateTimeToIntDate(_bk.EndDate)))
                                {
                                    _penaltyFTFP.PenFTFPBankrupt.FindByModNoPenNoCalcNoCounter(_bk.ModNo, _bk.PenNo, _bk.CalcNo, _bk.Counter).EndDT = (_bk.IsEndDateNull() ? 0 : DataUtil.DateTimeToIntDate(_bk.EndDate));
                                }
                            }
                            _bk.OldBegDate = DataUtil.IntDateToDateTime(_new);
                        }
                    }
                    // Clears the grid's pending edits, so the next call skips this block unless
                    // the user edits again.
                    _penaltyDetail.Bankrupt.AcceptChanges();
                }
                // Same date-based removal as for notices, but without the DMIPenFTFP check, so a
                // deleted bankrupt row stays in the Deleted state until the set is saved or
                // accepted.
                foreach (dsPenFTFP.PenFTFPBankruptRow _rw in _penaltyFTFP.PenFTFPBankrupt.Select("ModNo=" + _modNo + " and PenNo=" + _penNo + " and CalcNo=" + _calcNo))
                {
                    DataRow[] _bk = _penaltyDetail.Bankrupt.Select("ModNo=" + _rw.ModNo + " and PenNo=" + _rw.PenNo + " and CalcNo=" + _rw.CalcNo);
                    bool _delete = true;
                    foreach (DataRow r in _bk)
                    {
                        TypedDataSets.FTFPData.BankruptRow _d = (TypedDataSets.FTFPData.BankruptRow)r;
                        // Only the begin date decides whether a stored range is kept; its end date
                        // is not compared.
                        if (!_d.IsBegDateNull() && _d.BegDate == DataUtil.IntDateToDateTime(_rw.BegDT))
                        {
                            _delete = false;
                            break;
                        }
                    }
                    if (_delete)
                    {
                        _rw.Delete();
                    }
                }

                // any changes to the installment

                if (_penaltyDetail.Install.GetChanges() != null)
                {
                    // Installment grid rows are synced the same way as bankrupt rows.
                    int _new, _old;
                    foreach (TypedDataSets.FTFPData.InstallmentsRow _in in _penaltyDetail.Install)
                    {
                        if (_in.RowState != DataRowState.Deleted && !_in.IsBegDateNull())
                        {
                            _old = (_in.IsOldBegDateNull() ? 0 : DataUtil.DateTimeToIntDate(_in.OldBegDate));
                            _new = DataUtil.DateTimeToIntDate(_in.BegDate);
                            if (_old == 0) _old = _new;

                            if (_penaltyFTFP.PenFTFPInstall.FindByModNoPenNoCalcNoCounter(_in.ModNo, _in.PenNo, _in.CalcNo, _in.Counter) == null)
                            {
                                // As with bankrupt ranges, a missing end date is stored as 0.
                                _penaltyFTFP.PenFTFPInstall.AddPenFTFPInstallRow(_in.ModNo, _in.PenNo, _in.CalcNo, _new, (_in.IsEndDateNull() ? 0 : DataUtil.DateTimeToIntDate(_in.EndDate)), _in.Counter);
                            }
                            else
                            {
                                if (_penaltyFTFP.PenFTFPInstall.FindByModNoPenNoCalcNoCounter(_in.ModNo, _in.PenNo, _in.CalcNo, _in.Counter).BegDT != _new)
                                {
                                    _penaltyFTFP.PenFTFPInstall.FindByModNoPenNoCalcNoCounter(_in.ModNo, _in.PenNo, _in.CalcNo, _in.Counter).BegDT = _new;
                                    _old = _new;
                                }
                                if (_penaltyFTFP.PenFTFPInstall.FindByModNoPenNoCalcNoCounter(_in.ModNo, _in.PenNo, _in.CalcNo, _in.Counter).EndDT != (_in.IsEndDateNull() ? 0 : DataUtil.DateTimeToIntDate(_in.EndDate)))
                                {
                                    _penaltyFTFP.PenFTFPInstall.FindByModNoPenNoCalcNoCounter(_in.ModNo, _in.PenNo, _in.CalcNo, _in.Counter).EndDT = (_in.IsEndDateNull() ? 0 : DataUtil.DateTimeToIntDate(_in.EndDate));
                                }
                            }
                            _in.OldBegDate = DataUtil.IntDateToDateTime(_new);
                        }
                    }
                    _penaltyDetail.Install.AcceptChanges();
                }
                // Stored installments whose begin date matches no grid row for the same calc are
                // marked deleted.
                foreach (dsPenFTFP.PenFTFPInstallRow _rw in _penaltyFTFP.PenFTFPInstall.Select("ModNo=" + _modNo + " and PenNo=" + _penNo + " and CalcNo=" + _calcNo))
                {
                    bool _delete = true;
                    DataRow[] _in = _penaltyDetail.Install.Select("ModNo=" + _rw.ModNo.ToString() + " and PenNo=" + _rw.PenNo + " and CalcNo=" + _rw.CalcNo);
                    foreach (DataRow r in _in)
                    {
                        TypedDataSets.FTFPData.InstallmentsRow _d = (TypedDataSets.FTFPData.InstallmentsRow)r;
                        if (!_d.IsBegDateNull() && _d.BegDate == DataUtil.IntDateToDateTime(_rw.BegDT))
                        {
                            _delete = false;
                            break;
                        }
                    }

                    if (_delete)
                    {
                        _rw.Delete();
                    }
                }

                // Check if any changes
                if (_penaltyDetail.PenSusp.GetChanges() != null)
                {
                    // Suspension rows add the type to the key, so the description is turned into a
                    // number before any lookup.
                    int _old, _new;
                    foreach (TypedDataSets.FTFPData.PenSuspRow _ps in _penaltyDetail.PenSusp)
                    {
                        if (_ps.RowState != DataRowState.Deleted && !_ps.IsBegDateNull())
                        {
                            _old = (_ps.IsOldBegDateNull() ? 0 : DataUtil.DateTimeToIntDate(_ps.OldBegDate));
                            _new = DataUtil.DateTimeToIntDate(_ps.BegDate);
                            if (_old == 0) _old = _new;

                            // The grid holds the suspension type as its description text; it is
                            // turned back into DateRngNo here, and Select(...)[0] throws when the
                            // description is not in MiscPenDateRngTypes.
                            TypedDataSets.StaticINData.MiscPenDateRngTypesRow _dr = (TypedDataSets.StaticINData.MiscPenDateRngTypesRow)_ind.StaticINData.MiscPenDateRngTypes.Select("DateRngDesc='" + _ps.SusType + "'")[0];

                            // Because the type is part of the key, changing a row's type in the
                            // grid adds a new stored row. The row with the old type is then
                            // removed in the pass below, since no grid row has that description
                            // and begin date.
                            if (_penaltyFTFP.PenFTFPSuspensions.FindByModNoPenNoCalcNoSusTypeCounter(_ps.ModNo, _ps.PenNo, _ps.CalcNo, _dr.DateRngNo, _ps.Counter) == null)
                            {
                                _penaltyFTFP.PenFTFPSuspensions.AddPenFTFPSuspensionsRow(_ps.ModNo, _ps.PenNo, _ps.CalcNo, _dr.DateRngNo, _new, (_ps.IsEndDateNull() ? 0 : DataUtil.DateTimeToIntDate(_ps.EndDate)), _ps.Counter);
                            }
                            else
                            {
                                if (_penaltyFTFP.PenFTFPSuspensions.FindByModNoPenNoCalcNoSusTypeCounter(_ps.ModNo, _ps.PenNo, _ps.CalcNo, _dr.DateRngNo, _ps.Counter).BegDT != _new)
                                {
                                    _penaltyFTFP.PenFTFPSuspensions.FindByModNoPenNoCalcNoSusTypeCounter(_ps.ModNo, _ps.PenNo, _ps.CalcNo, _dr.DateRngNo, _ps.Counter).BegDT = _new;
                                    _old = _new;
                                }
                                if (_penaltyFTFP.PenFTFPSuspensions.FindByModNoPenNoCalcNoSusTypeCounter(_ps.ModNo, _ps.PenNo, _ps.CalcNo, _dr.DateRngNo, _ps.Counter).EndDT != (_ps.IsEndDateNull() ? 0 : DataUtil.DateTimeToIntDate(_ps.EndDate)))
                                {
                                    _penaltyFTFP.PenFTFPSuspensions.FindByModNoPenNoCalcNoSusTypeCounter(_ps.ModNo, _ps.PenNo, _ps.CalcNo, _dr.DateRngNo, _ps.Counter).EndDT = (_ps.IsEndDateNull() ? 0 : DataUtil.DateTimeToIntDate(_ps.EndDate));
                                }
                            }
                            // Records the saved begin date on the grid row, as for the other range
                            // grids.
                            _ps.OldBegDate = DataUtil.IntDateToDateTime(_new);
                        }
                    }
                    // Clears pending edits so the removal pass and later calls see the grid as
                    // saved.
                    _penaltyDetail.PenSusp.AcceptChanges();
                }
                dsPenFTFP.PenFTFPSuspensionsDataTable _sus = _penaltyFTFP.PenFTFPSuspensions;
                foreach (var _sr in _sus.Select("ModNo=" + _modNo + " and PenNo=" + _penNo + " and CalcNo=" + _calcNo))
                {
                    dsPenFTFP.PenFTFPSuspensionsRow _s = (dsPenFTFP.PenFTFPSuspensionsRow)_sr;
                    // The stored type number is turned into its description so it can be compared
                    // with the grid's text column.
                    string _sustype = _ind.StaticINData.MiscPenDateRngTypes.FindByDateRngNo(_s.SusType).DateRngDesc;
                    // Suspensions are matched on type description as well as begin date, so the
                    // same begin date under another type does not keep a stored row.
                    DataRow[] _susrw = _penaltyDetail.PenSusp.Select("ModNo=" + _s.ModNo + " and PenNo=" + _s.PenNo + " and CalcNo=" + _s.CalcNo
                                                                   + " and SusType='" + _sustype + "'");
                    bool _del = true;

                    foreach (DataRow r in _susrw)
                    {
                        TypedDataSets.FTFPData.PenSuspRow _susr = (TypedDataSets.FTFPData.PenSuspRow)r;
                        if (!_susr.IsBegDateNull() && _susr.BegDate == DataUtil.IntDateToDateTime(_s.BegDT))
                        {
                            _del = false;
                            break;
                        }
                    }
                    if (_del)
                    {
                        // Marks the stored suspension deleted when no grid row has both its type
                        // and its begin date.
                        _s.Delete();
                    }
                }
            }
        }
        /// <summary>
        /// Clearing RunTo makes the next new summary row default its RunTo to today.
        /// </summary>
        public void ResetRunTo()
        {
            // Existing summary rows keep their RunToDT; only rows created later are affected.
            _runTo = 0;
        }

    }
    #endregion
}
