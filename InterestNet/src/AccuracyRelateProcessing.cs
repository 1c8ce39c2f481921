/*
 * Loads one module's accuracy-related and fraud penalty data into an AccRPenaltyDetailCtrl and
 * writes the edited values back into the penalty summary and fraud-calculation tables. Callers set
 * ModNo, PenNo, CalcNo and TCList. They run CalCDueDateAndExtendedDueDate so the extended due
 * date, received date and module due date are cached. LoadEditPenalty then fills the detail
 * control, adding any missing summary or calc row. SetPenaltyActive checks the due dates of other
 * active penalties before switching a penalty on, Valid spreads the return due date to the other
 * active penalties, and UpdatePenalty copies control values back into the rows. All transcript
 * lookups go through TxnFiltered, which rebuilds a filtered copy on every read.
 */
namespace InterestNet
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows.Forms;
    using DMICustomMessageBox;
    using TypedDataSets;

    /// <summary>
    /// Holds the current module, penalty and calculation keys plus cached dates, so the methods
    /// below act on the row selected by those keys at the time of the call.
    /// </summary>
    public sealed class AccuracyRelateProcessing
    {
        /// <summary>
        /// Supplies the module transcript, the processing tables read by
        /// CalCDueDateAndExtendedDueDate, and the main form that owns the message boxes.
        /// </summary>
        private IntNetCtrls _IC;
        private InterestNetSingleton.IntNetAppObj _ind;
        public AccRPenaltyDetailCtrl _penaltyDetail;
        public AccRSelectPenaltyCtrl _penaltySelect; 
        /// <summary>
        /// Penalty summary rows keyed by ModNo and PenNo; LoadEditPenalty adds a row here when the
        /// current penalty has none.
        /// </summary>
        private dsModule.PenaltySummaryDataTable _penalties;
        /// <summary>
        /// Summary row for the current ModNo/PenNo, cached by LoadEditPenalty and reused by
        /// UpdatePenalty.
        /// </summary>
        private dsModule.PenaltySummaryRow _penalty;
        /// <summary>
        /// Fraud-calculation tables keyed by ModNo, PenNo and CalcNo; the PenFraudCalc row for the
        /// current keys holds rate, dates, override flags and the On switch.
        /// </summary>
        private dsPenFraud _penaltyFraud;
        /// <summary>
        /// Fixed at 1; it is only exposed through the read-only RMNo property.
        /// </summary>
        private int _rmNo = 1;
        /// <summary>
        /// Selects between two transaction-code sets: 0 picks the codes in the 100s–300s range and
        /// 1 the codes in the 5000s range, both in LoadEditPenalty's fallback due date and in
        /// TranCodeList.
        /// </summary>
        private int _tclist;
        private int _monNo;
        private int _penNo;
        private int _calcNo;
        private int _intNo;
        /// <summary>
        /// Dates in this class are integers of the form year*10000 + month*100 + day, so they
        /// compare in calendar order and 0 means unset.
        /// </summary>
        private int _extendedDueDate;
        private int _dueDate;
        private int _recievedDate;
        /// <summary>
        /// Only the value 1 counts as active in SetPenaltyActive; any other value is forced to 0
        /// there.
        /// </summary>
        private int _penaltyActive;
        private double _currentRate; 

        /// <summary>
        /// Takes the shared controls and the app singleton, starts with empty penalty and fraud
        /// tables, and hides the detail panel until a penalty is loaded.
        /// </summary>
        public AccuracyRelateProcessing(IntNetCtrls IC, AccRPenaltyDetailCtrl penaltyDetail, AccRSelectPenaltyCtrl penaltySelect)
        {
            this._IC = IC;
            this._ind = InterestNetSingleton.IntNetAppObj.Instance;
            this._penaltyDetail = penaltyDetail;
            this._penaltySelect = penaltySelect;
            this._penalties = new dsModule.PenaltySummaryDataTable();
            this._penaltyFraud = new dsPenFraud();
            this._penaltyDetail.DetailVisible = false;
        }

        /// <summary>
        /// Drops the references to the controls and tables. Any later call that reaches these
        /// fields, such as LoadEditPenalty or UpdatePenalty, throws a NullReferenceException.
        /// </summary>
        public void SetObjectNull()
        {
            this._penaltyDetail = null;
            this._penaltySelect = null;
            this._penalties = null;
            this._penalty = null;
            this._penaltyFraud = null;
        }

        /// <summary>
        /// Module number that keys every lookup; it reads and writes the _monNo field.
        /// </summary>
        public int ModNo
        {
            get
            {
                return this._monNo;
            }
            set
            {
                this._monNo = value;
            }
        }

        public int PenNo
        {
            get
            {
                return this._penNo;
            }
            set
            {
                this._penNo = value;
            }
        }

        public int CalcNo
        {
            get
            {
                return this._calcNo;
            }
            set
            {
                this._calcNo = value;
            }
        }

        public int IntNo
        {
            get
            {
                return this._intNo;
            }
            set
            {
                this._intNo = value;
            }
        }

        public int TCList
        {
            get
            {
                return this._tclist;
            }
            set
            {
                this._tclist = value;
            }
        }

        public dsModule.PenaltySummaryDataTable Penalties
        {
            get
            {
                return this._penalties;
            }
            set
            {
                this._penalties = value;
            }
        }

        public dsPenFraud PenaltyFraud
        {
            get
            {
                return this._penaltyFraud;
            }
            set
            {
                this._penaltyFraud = value;
            }
        }

        public int PenaltyActive
        {
            get
            {
                return this._penaltyActive;
            }
            set
            {
                this._penaltyActive = value;
            }
        }

        public int RecievedDate
        {
            get
            {
                return this._recievedDate;
            }
        }

        public int ExtendedDueDate
        {
            get
            {
                return this._extendedDueDate;
            }
        }

        /// <summary>
        /// Module return due date, set by CalCDueDateAndExtendedDueDate, LoadEditPenalty and
        /// UpdatePenalty, and read by SetDefaultRate and TestDueDates.
        /// </summary>
        public int DueDete
        {
            get
            {
                return this._dueDate;
            }
            set
            {
                this._dueDate = value;
            }
        }

        public int RMNo
        {
            get
            {
                return this._rmNo;
            }
        }

        /// <summary>
        /// Each read builds a new table from the module transcript holding only this module's rows
        /// with Excluded=0. Edits to the returned table do not reach the transcript, and every call
        /// inside a loop repeats the filtering.
        /// </summary>
        public dsModule.TranscriptDataTable TxnFiltered
        {
            get
            {
                dsModule.TranscriptDataTable repTranscript = new dsModule.TranscriptDataTable();
                // The filter string is built from _monNo only, so a change to ModNo is seen on the
                // next read.
                System.Data.DataView aDataView = new System.Data.DataView(this._IC.DMIModule.Transcript, "ModNo=" + this._monNo.ToString() + " and Excluded=0", "", System.Data.DataViewRowState.CurrentRows);
                repTranscript.Merge(aDataView.ToTable());
                return repTranscript;
            }
        }

        /// <summary>
        /// Fills the detail control for the current keys and returns true when it added a summary
        /// or calc row or changed a stored due date, telling the caller the data set now has
        /// changes. PenNo 0 hides the panel and returns false without touching any row.
        /// </summary>
        public bool LoadEditPenalty()
        {
            this._penaltyDetail.InitDateControls();
            bool activeChanged = false;
            // Loading marks the control as being filled by code rather than by the user while the
            // values below are pushed in.
            this._penaltyDetail.Loading = true;
            if (this._penNo == 0)
            {
                this._penaltyDetail.DetailVisible = false;
                return activeChanged;
            }
            else
            {
                this._penaltyDetail.DetailVisible = true;
                this._penalty = this._penalties.FindByModNoPenNo(this._monNo, this._penNo);
                this._penaltyDetail.PenNo = this._penNo;
                // The rate list depends on PenNo, so it is rebound before the stored rate is
                // shown.
                LoadRateCombo();
                // Makes sure a PenFraudCalc row exists for the current keys; every later
                // FindByModNoPenNoCalcNo call in this method dereferences the result without a
                // null check.
                if (this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(this._monNo, this._penNo, this._calcNo) == null)
                {
                    dsPenFraud.PenFraudCalcRow row = this._penaltyFraud.PenFraudCalc.NewPenFraudCalcRow();
                    row.ModNo = this._monNo;
                    row.PenNo = this._penNo;
                    row.CalcNo = this._calcNo;
                    _penaltyFraud.PenFraudCalc.AddPenFraudCalcRow(row);
                    activeChanged = true;
                }
                // Return due date comes from the summary row if there is one; otherwise from the
                // cached module due date when that is positive.
                if (this._penalty != null)
                {
                    this._penaltyDetail.ReturnDue = this._penalty.RetDueDT;
                }
                else
                {
                    if (this._dueDate > 0)
                        this._penaltyDetail.ReturnDue = this._dueDate;
                }
                //Default to due date based on transaction 150 or 5000 activity date
                if (this._penaltyDetail.ReturnDue == 0)
                {
                    int TranCdToUse;
                    // TCList 1 looks for transaction code 5000, anything else for 150, matching
                    // the two code sets in TranCodeList.
                    TranCdToUse = this._tclist == 1 ? 5000 : 150;

                    // Uses the first matching filtered transcript row, preferring its adjusted
                    // date when positive over its transaction date; with no match it falls back to
                    // today as year*10000 + month*100 + day.
                    if (this.TxnFiltered.Select("ModNo=" + this._monNo.ToString() + " and TranCD=" + TranCdToUse.ToString()).Length > 0)
                    {
                        dsModule.TranscriptRow tranRow = (dsModule.TranscriptRow)this.TxnFiltered.Select("ModNo=" + _monNo.ToString() + " and TranCD=" + TranCdToUse.ToString())[0];
                        this._penaltyDetail.ReturnDue = (tranRow.AdjDT > 0) ? tranRow.AdjDT : tranRow.TxnDT;
                    }
                    else
                    {
                        this._penaltyDetail.ReturnDue = DateTime.Now.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day;
                    }
                    // An existing summary row that had a zero due date is updated at once, which
                    // counts as a change.
                    if (this._penalty != null)
                    {
                        this._penalty.RetDueDT = this._penaltyDetail.ReturnDue;
                        activeChanged = true;
                    }
                }
                // A new summary row takes the resolved return due date so later lookups by
                // ModNo/PenNo find it.
                if (this._penalty == null)
                {
                    this._penalty = this._penalties.NewPenaltySummaryRow();
                    this._penalty.ModNo = this._monNo;
                    this._penalty.PenNo = this._penNo;
                    this._penalty.RetDueDT = this._penaltyDetail.ReturnDue;
                    _penalties.AddPenaltySummaryRow(this._penalty);
                    activeChanged = true;
                }
                // Only fills a zero extended due date, so a value already stored on the row wins
                // over the one derived by CalCDueDateAndExtendedDueDate.
                if (this._penalty.ExtRetDueDT == 0)
                {
                    this._penalty.ExtRetDueDT = this._extendedDueDate;
                }
                this._penaltyDetail.ExtReturnDue = this._penalty.ExtRetDueDT;
                // _dueDate and PenAssDate must be set before SetDefaultRate runs below, because it
                // reads both to pick the default.
                this._dueDate = this._penalty.RetDueDT;
                this._penaltyDetail.PenAssDate = this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(this._monNo, this._penNo, this._calcNo).AssessDT;
                this._currentRate = this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(this._monNo, this._penNo, this._calcNo).PenRate;
                // A stored rate equal to zero gets the default rate, which is also written back to
                // the calc row. Example: PenNo 102001 with a due date of 19870101 gets 75, while a
                // due date below 19870101 gets 50.
                if (DataUtil.CompareDoubles(this._currentRate, 0))
                {
                    this._penaltyDetail.Rate = SetDefaultRate();
                    _penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(_monNo, _penNo, _calcNo).PenRate = _penaltyDetail.Rate;
                }
                else
                {
                    this._penaltyDetail.Rate = this._currentRate;
                }
                this._penaltyDetail.chkTaxOver.Checked = this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(this._monNo, this._penNo, this._calcNo).OverAdj == 1;
                this._penaltyDetail.OverrideDate = this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(this._monNo, this._penNo, this._calcNo).OverAdjDT;
                this._penaltyDetail.TaxOverrideAmount = this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(this._monNo, this._penNo, this._calcNo).OverAdjAMT;
                this._penaltyDetail.IntRunTo = this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(this._monNo, this._penNo, this._calcNo).IntCompDT;
                this._penaltyDetail.chkTotTaxOverride.Checked = this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(this._monNo, this._penNo, this._calcNo).OverTax == 1;
                this._penaltyDetail.TotalTaxOverrideAmount = this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(this._monNo, this._penNo, this._calcNo).OverTaxAMT;
                this._penaltyDetail.OverRate = this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(this._monNo, this._penNo, this._calcNo).OverRate;
                this._penaltyDetail.chkPenRateOverride.Checked = this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(this._monNo, this._penNo, this._calcNo).OverrideRate == 1;
                // Shows the loaded values, then runs each checkbox's changed handler once with the
                // loaded state, so the work done on a user toggle also happens for stored data.
                this._penaltyDetail.DisplayObject();
                this._penaltyDetail.chkPenRateOverride_CheckedChanged(null, null);
                this._penaltyDetail.chkTaxOver_CheckedChanged(null, null);
                this._penaltyDetail.chkTotTaxOverride_CheckedChanged(null, null);
                // Sums TxnAMT over the transactions linked to this calculation in PenFraudTaxAdj.
                // Links whose transaction is missing from TxnFiltered, including excluded ones,
                // add nothing.
                double amt = 0;
                foreach (DataRow row in this._penaltyFraud.PenFraudTaxAdj.Select("ModNo=" + this._monNo.ToString() + " and PenNo=" + this._penNo.ToString() + " and CalcNo=" + this._calcNo.ToString()))
                {
                    dsPenFraud.PenFraudTaxAdjRow taTaxAdjRow = (dsPenFraud.PenFraudTaxAdjRow)row;
                    if (this.TxnFiltered.FindByModNoTxnNo(this._monNo, taTaxAdjRow.TxnNo) != null)
                    {
                        amt += this.TxnFiltered.FindByModNoTxnNo(this._monNo, taTaxAdjRow.TxnNo).TxnAMT;
                    }
                }
                this._penaltyDetail.TaxSubToPen = amt;
                amt = 0;
                // Same summing rule as above, applied to the total-tax links.
                foreach (DataRow row in this._penaltyFraud.PenFraudTotalTax.Select("ModNo=" + this._monNo.ToString() + " and PenNo=" + this._penNo.ToString() + " and CalcNo=" + this._calcNo.ToString()))
                {
                    dsPenFraud.PenFraudTotalTaxRow taTaxAdjRow = (dsPenFraud.PenFraudTotalTaxRow)row;
                    if (this.TxnFiltered.FindByModNoTxnNo(this._monNo, taTaxAdjRow.TxnNo) != null)
                    {
                        amt += this.TxnFiltered.FindByModNoTxnNo(this._monNo, taTaxAdjRow.TxnNo).TxnAMT;
                    }
                }
                this._penaltyDetail.TotalTax = amt;
                // Counts the interest-computation links whose transaction is still in the filtered
                // transcript; amounts are not summed here.
                int cnt = 0;
                foreach (DataRow row in this._penaltyFraud.PenFraudIntComp.Select("ModNo=" + this._monNo.ToString() + " and PenNo=" + this._penNo.ToString() + " and CalcNo=" + this._calcNo.ToString()))
                {
                    dsPenFraud.PenFraudIntCompRow intCompRow = (dsPenFraud.PenFraudIntCompRow)row;

                    if (this.TxnFiltered.FindByModNoTxnNo(this._monNo, intCompRow.TxnNo) != null)
                    {
                        cnt++;
                    }
                }
                this._penaltyDetail.IntCompCount = cnt;

                amt = 0;
                // Sums amounts of linked existing-penalty transactions, skipping links whose
                // transaction is no longer in the filtered transcript.
                foreach (DataRow row in this._penaltyFraud.PenFraudExist.Select("ModNo=" + this._monNo.ToString() + " and PenNo=" + this._penNo.ToString() + " and CalcNo=" + this._calcNo.ToString()))
                {
                    dsPenFraud.PenFraudExistRow fraudExistRow = (dsPenFraud.PenFraudExistRow)row;
                    if (this.TxnFiltered.FindByModNoTxnNo(this._monNo, fraudExistRow.TxnNo) != null)
                    {
                        amt += this.TxnFiltered.FindByModNoTxnNo(this._monNo, fraudExistRow.TxnNo).TxnAMT;
                    }
                }
                this._penaltyDetail.ExistingPenalty = amt;
                // Loading is cleared only after UpdateControls so the refresh is still treated as
                // code-driven.
                this._penaltyDetail.UpdateControls();
                this._penaltyDetail.Loading = false;
                return activeChanged;
            }

        }

        /// <summary>
        /// Writes the On flag of the current calc row. It stays 1 only when PenaltyActive is 1 and
        /// TestDueDates passes; otherwise both PenaltyActive and On become 0. The calc row must
        /// already exist, as LoadEditPenalty ensures.
        /// </summary>
        public void SetPenaltyActive()
        {
            if ((this._penaltyActive == 1) && (TestDueDates()))
            {
                this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(this._monNo, this._penNo, this._calcNo).On = this._penaltyActive;
            }
            else
            {
                this._penaltyActive = 0;
                this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(this._monNo, this._penNo, this._calcNo).On = this._penaltyActive;
            }
        }

        /// <summary>
        /// Returns false, after showing a message, when another penalty turned on has a different
        /// return due date and one of this penalty's visible dates falls before that due date. A
        /// different due date alone does not block activation.
        /// </summary>
        private bool TestDueDates()
        {
            string Message = "";
            DateTime Dt = DateTime.MinValue;
            int RetDueDt = 0;
            int Count = 0;

            // Scans this module's summary rows for the six listed penalty numbers; a row counts
            // when any of its calc rows has On = 1 and its return due date differs from _dueDate.
            foreach (DataRow row in this._penalties.Select("ModNo=" + this._monNo.ToString() + " and PenNo in (102001,103001,103002,103003,103004,103005)"))
            {
                dsModule.PenaltySummaryRow penRow = (dsModule.PenaltySummaryRow)row;

                if (this._penaltyFraud.PenFraudCalc.Select("ModNo=" + penRow.ModNo.ToString() + " and PenNo=" + penRow.PenNo.ToString() + " and On = 1").Length > 0)
                {
                    if (penRow.RetDueDT != this._dueDate)
                    {
                        Count ++;
                    }
                }
                // The first counted row ends the scan, so its return due date D is the one every
                // check below compares against.
                if (Count > 0)
                {
                    Dt = DataUtil.IntDateToDateTime(penRow.RetDueDT);
                    RetDueDt = penRow.RetDueDT;
                    break;
                }
            }
            if (Count > 0)
            {
                Message = "The Return Due Date must be the same for all penalties turned ON.  The penalty just activated has a different due date.  The other penalties turned ON have a due date of " + Dt.ToShortDateString() + ".  Changing this penalty's Return Due Date will cause it to have ";
                
                // A hidden assessment date is zeroed on the control; the check below also requires
                // visibility, so a hidden field never blocks activation.
                if (!_penaltyDetail.AssessmentDateVisible)
                {
                    _penaltyDetail.PenAssDate = 0;
                }
                // Test assessment date
                if (this._penaltyDetail.PenAssDate < RetDueDt && this._penaltyDetail.AssessmentDateVisible)
                {
                    DMIMessageBox.Show(this._IC.MainFrm, Message + "a Penalty Assessment Date prior to the Return Due Date.  The penalty may not be activated until the data is corrected.", "Cannot Activate Penalty", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }

                if (!_penaltyDetail.OverDateVisible)
                {
                    _penaltyDetail.OverrideDate = 0;
                }
                // The override date is checked only while the tax override box is both checked and
                // visible.
                if (this._penaltyDetail.chkTaxOver.Checked && this._penaltyDetail.chkTaxOver.Visible)
                {
                    if ( this._penaltyDetail.OverrideDate < RetDueDt)
                    {
                        DMIMessageBox.Show(this._IC.MainFrm, Message + "a Tax Adjustment Override Date prior to the Return Due Date.  The penalty may not be activated until the data is corrected.", "Cannot Activate Penalty", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                }
                
                // The interest run-to date is checked only while its field is visible.
                if (this._penaltyDetail.RunToVisible && this._penaltyDetail.IntRunTo < RetDueDt)
                {
                    DMIMessageBox.Show(this._IC.MainFrm, Message + "an Interest Compute Date prior to the Return Due Date.  The penalty may not be activated until the data is corrected.", "Cannot Activate Penalty", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// When the current penalty is marked active in the select control, copies the detail
        /// control's return due date to the summary row of every other active entry. The active row
        /// for the current keys and a summary row for each active PenNo must exist, since neither
        /// lookup is null-checked.
        /// </summary>
        public void Valid()
        {
            PenaltySystemData.PenaltyActiveRow actRow = this._penaltySelect.ActivePenalties.FindByModNoPenNoCalcNo(this._monNo, this._penNo, this._calcNo);
            if (actRow.Active == true)
            {
                foreach (PenaltySystemData.PenaltyActiveRow activeRow in this._penaltySelect.ActivePenalties)
                {
                    if (activeRow.Active == true)
                    {
                        // An entry is skipped only when both PenNo and CalcNo match the current
                        // ones; summary rows are keyed by PenNo alone, so another calc of the same
                        // penalty writes to the current summary row.
                        if ((activeRow.PenNo != this._penNo) || (activeRow.CalcNo != this._calcNo))
                        {
                            this._penalties.FindByModNoPenNo(this._monNo, activeRow.PenNo).RetDueDT = this._penaltyDetail.ReturnDue; ;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Derives the extended due date and received date from this module's filtered transcript
        /// and the processing value tables, then takes the module due date from
        /// DataUtil.GetModuleRDD. Without processing data both derived dates stay 0, but the due
        /// date is still set.
        /// </summary>
        public void CalCDueDateAndExtendedDueDate()
        {
            this._extendedDueDate = 0;
            this._recievedDate = 0;
            if (this._IC.DMIProc != null)
            {
                // For each code-460 transaction, value code 5031 is tried before 6228. A later
                // matching transaction overwrites an earlier one, so the last one in row order
                // wins.
                foreach (DataRow row in this.TxnFiltered.Select("ModNo=" + this._monNo.ToString() + " and TranCD in (460)"))
                {
                    dsModule.TranscriptRow transcriptRow = (dsModule.TranscriptRow)row;
                    if (this._IC.DMIProc.TranVal.Select("ModNo=" + this._monNo.ToString() + " and TxnNo=" + transcriptRow.TxnNo.ToString() + " and ValCD=5031").Length > 0)
                    {
                        string tdate = this._IC.DMIProc.TranVal.Select("ModNo=" + this._monNo.ToString() + " and TxnNo=" + transcriptRow.TxnNo.ToString() + " and ValCD=5031")[0]["sValue"].ToString();
                        this._extendedDueDate = DateFromString(tdate);
                    }
                    else if (this._IC.DMIProc.TranVal.Select("ModNo=" + this._monNo.ToString() + " and TxnNo=" + transcriptRow.TxnNo.ToString() + " and ValCD=6228").Length > 0)
                    {
                        string tdate = this._IC.DMIProc.TranVal.Select("ModNo=" + this._monNo.ToString() + " and TxnNo=" + transcriptRow.TxnNo.ToString() + " and ValCD=6228")[0]["sValue"].ToString();
                        this._extendedDueDate = DateFromString(tdate);
                    }
                }
                // Falls back to the first module-level value with code 5009 or 6025 only when no
                // transaction supplied an extended date.
                if (this._extendedDueDate == 0)
                {
                    DataRow[] mrows = _IC.DMIProc.ModVal.Select("ModNo=" + this._monNo.ToString() + " and ValCD in (5009,6025)");
                    if (mrows.Length > 0)
                    {
                        this._extendedDueDate = DateFromString(mrows[0]["sValue"].ToString());
                    }
                }
                // Received date follows the same pattern over code-150 transactions, trying value
                // code 5001 before 6028.
                foreach (DataRow row in this.TxnFiltered.Select("ModNo=" + this._monNo.ToString() + " and TranCD in (150)"))
                {
                    dsModule.TranscriptRow transcriptRow = (dsModule.TranscriptRow)row;
                    if (_IC.DMIProc.TranVal.Select("ModNo=" + _monNo.ToString() + " and TxnNo=" + transcriptRow.TxnNo.ToString() + " and ValCD=5001").Length > 0)
                    {
                        string tdate = _IC.DMIProc.TranVal.Select("ModNo=" + _monNo.ToString() + " and TxnNo=" + transcriptRow.TxnNo.ToString() + " and ValCD=5001")[0]["sValue"].ToString();
                        this._recievedDate = DateFromString(tdate);
                    }
                    else if (_IC.DMIProc.TranVal.Select("ModNo=" + _monNo.ToString() + " and TxnNo=" + transcriptRow.TxnNo.ToString() + " and ValCD=6028").Length > 0)
                    {
                        string tdate = _IC.DMIProc.TranVal.Select("ModNo=" + _monNo.ToString() + " and TxnNo=" + transcriptRow.TxnNo.ToString() + " and ValCD=6028")[0]["sValue"].ToString();
                        this._recievedDate = DateFromString(tdate);
                    }
                }

            }
            this._dueDate = DataUtil.GetModuleRDD(_IC, this._monNo);
        }

        /// <summary>
        /// Reports whether the three parts form a real calendar date by constructing a DateTime,
        /// whose constructor throws for out-of-range parts.
        /// </summary>
        private bool DateOk(int Year, int Month, int Day)
        {
            try
            {
                DateTime aDateTime = new DateTime(Year, Month, Day);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Accepts only an 8-character string and returns its integer value, or 0 when the length
        /// differs or parsing fails. Calendar validity is not checked, so any 8-digit string such
        /// as 99999999 is returned as is.
        /// </summary>
        private int DateFromString(string tdate)
        {
            if (tdate.Length != 8)
            {
                return 0;
            }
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
        /// Binds the rate combo to a small table of display labels and percentage values chosen by
        /// PenNo; any other PenNo binds an empty list.
        /// </summary>
        private void LoadRateCombo()
        {
            DataTable table = new DataTable("rates");
            table.Columns.Add("DisplayRate", typeof(string));
            table.Columns.Add("Rate", typeof(double));
            if (this._penNo == 102001)
            {
                table.Rows.Add(new object[] { "50%", 50 });
                table.Rows.Add(new object[] { "75%", 75 });
            }
            else if (this._penNo == 103001)
            {
                table.Rows.Add(new object[] { "5%", 5 });
                table.Rows.Add(new object[] { "20%", 20 });
            }
            else if (this._penNo == 103002)
            {
                table.Rows.Add(new object[] { "10%", 10 });
                table.Rows.Add(new object[] { "20%", 20 });
                table.Rows.Add(new object[] { "25%", 25 });
            }
            else if (this._penNo == 103003)
            {
                table.Rows.Add(new object[] { "10% (pre-1990)", 10 });
                table.Rows.Add(new object[] { "20% (Substantial)", 20 });
                table.Rows.Add(new object[] { "30% (pre-1990 Gross or Charitable Contribution)", 30 });
                table.Rows.Add(new object[] { "40% (Gross)", 40 });
            }
            else if (this._penNo == 103004)
            {
                table.Rows.Add(new object[] { "10% (pre-1990)", 10 });
                table.Rows.Add(new object[] { "20% (Substantial)", 20 });
                table.Rows.Add(new object[] { "30% (pre-1990 Gross)", 30 });
                table.Rows.Add(new object[] { "40% (Gross)", 40 });
            }
            else if (this._penNo == 103005)
            {
                table.Rows.Add(new object[] { "10% (pre-1990)", 10 });
                table.Rows.Add(new object[] { "20% (Substantial)", 20 });
                table.Rows.Add(new object[] { "30% (pre-1990 Gross)", 30 });
                table.Rows.Add(new object[] { "40% (Gross)", 40 });
            }
            // AcceptChanges leaves the rows Unchanged before binding.
            table.AcceptChanges();
            // ValueMember is Rate, so the selected value is the numeric percentage while the label
            // is displayed.
            this._penaltyDetail.cmbRates.DataSource = table;
            this._penaltyDetail.cmbRates.ValueMember = "Rate";
            this._penaltyDetail.cmbRates.DisplayMember = "DisplayRate"; 
           
        }

        /// <summary>
        /// Picks the default percentage from PenNo and the cached due date, plus the assessment
        /// date for one case. Returns 0 for any other PenNo, which LoadEditPenalty then stores, so
        /// the default is tried again on the next load.
        /// </summary>
        public double SetDefaultRate()
        {
            // This branch is tested before the general 103002 rules, so a due date inside the
            // window takes 10 or 25 depending on the assessment date. Example: an assessment date
            // below 19861022 gives 10.
            if (_penNo == 103002 && DataUtil.Between(_dueDate, 19830101, 19861231))
            {
                if (this._penaltyDetail.PenAssDate < 19861022)
                {
                    return 10;
                }
                return 25;
            }
            else if (_penNo == 102001 && _dueDate < 19870101)
            {
                return 50;
            }
            else if (_penNo == 102001 && _dueDate >= 19870101)
            {
                return 75;
            }
            else if (_penNo == 103001 && _dueDate < 19900101)
            {
                return 5;
            }
            else if (_penNo == 103001 && _dueDate >= 19900101)
            {
                return 20;
            }
            else if (_penNo == 103002 && _dueDate < 19900101)
            {
                return 25;
            }
            else if (_penNo == 103002 && _dueDate >= 19900101)
            {
                return 20;
            }
            else if (_penNo == 103003 && _dueDate < 19900101)
            {
                return 10;
            }
            else if (_penNo == 103003 && _dueDate >= 19900101)
            {
                return 20;
            }
            else if (_penNo == 103004 && _dueDate < 19900101)
            {
                return 10;
            }
            else if (_penNo == 103004 && _dueDate >= 19900101)
            {
                return 20;
            }
            else if (_penNo == 103005 && _dueDate < 19900101)
            {
                return 10;
            }
            else if (_penNo == 103005 && _dueDate >= 19900101)
            {
                return 20;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns the transaction codes a link type may use, chosen by link type and TCList, with
        /// fraudExist also keyed by PenNo when TCList is 0. Any combination not listed returns an
        /// empty array.
        /// </summary>
        public int[] TranCodeList(PenTranType tranType)
        {
            List<int> cdlist = new List<int>();

            if (tranType == PenTranType.fraudTaxAdj && this._tclist == 0)
            {
                cdlist.Add(290);
                cdlist.Add(291);
                cdlist.Add(294);
                cdlist.Add(295);
                cdlist.Add(298);
                cdlist.Add(299);
                cdlist.Add(300);
                cdlist.Add(301);
                cdlist.Add(304);
                cdlist.Add(305);
                cdlist.Add(308);
                cdlist.Add(309);
            }
            else if (tranType == PenTranType.fraudTaxAdj && this._tclist == 1)
            {
                cdlist.Add(5000);
                cdlist.Add(5070);
                cdlist.Add(5080);
                cdlist.Add(5090);
                cdlist.Add(5100);
                cdlist.Add(5110);
            }
            else if (tranType == PenTranType.fraudTotalTax && this._tclist == 0)
            {
                cdlist.Add(150);
                cdlist.Add(151);
                cdlist.Add(294);
                cdlist.Add(290);
                cdlist.Add(291);
                cdlist.Add(294);
                cdlist.Add(295);
                cdlist.Add(298);
                cdlist.Add(299);
                cdlist.Add(300);
                cdlist.Add(301);
                cdlist.Add(304);
                cdlist.Add(305);
                cdlist.Add(308);
                cdlist.Add(309);
            }
            else if (tranType == PenTranType.fraudTotalTax && this._tclist == 1)
            {
                cdlist.Add(5000);
                cdlist.Add(5070);
                cdlist.Add(5080);
                cdlist.Add(5090);
                cdlist.Add(5100);
                cdlist.Add(5110);
            }
            else if (tranType == PenTranType.fraudExist && this._penNo == 102001 && this._tclist == 0)
            {
                cdlist.Add(320);
                cdlist.Add(321);
            }
            else if (tranType == PenTranType.fraudExist && this._penNo == 103001 && this._tclist == 0)
            {
                cdlist.Add(350);
                cdlist.Add(351);
            }
            else if (tranType == PenTranType.fraudExist && this._tclist == 0)
            {
                cdlist.Add(240);
                cdlist.Add(243);
                cdlist.Add(241);
            }
            else if (tranType == PenTranType.fraudExist && this._tclist == 1)
            {
                cdlist.Add(5060);
                cdlist.Add(5065);
            }
            else if (tranType == PenTranType.fraudIntComp && this._tclist == 0)
            {
                foreach(StaticINData.TranCodeRow tranCode in this._ind.StaticINData.TranCode)
                {
                    cdlist.Add(tranCode.TranCD);
                }
            }
            else if (tranType == PenTranType.fraudIntComp && this._tclist == 1)
            {
                foreach (StaticINData.TranCodeRow tranCode in this._ind.StaticINData.TranCode)
                {
                    cdlist.Add(tranCode.TranCD);
                }
            }
            int[] cdArray = new int[cdlist.Count];
            for (int ix = 0; ix < cdlist.Count; ix++)
            {
                cdArray[ix] = cdlist[ix];
            }
            return cdArray;
        }

        /// <summary>
        /// Copies the detail control's values back into the summary row and the calc row, assigning
        /// each field only when it differs. It also refreshes the cached extended and return due
        /// dates.
        /// </summary>
        public void UpdatePenalty()
        {
            // A detached cached row, which belongs to no table, is replaced by the row found in
            // the select control's Penalties table.
            if (this._penalty != null && this._penalty.RowState == DataRowState.Detached)
            {
                this._penalty = this._penaltySelect.Penalties.FindByModNoPenNo(this._monNo, this._penNo);   
            }
           
            // Nothing is written when no calc row exists for the current keys; inside this block
            // the summary row is dereferenced without a null check.
            if (this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(_monNo, _penNo, _calcNo) != null)
            {
                if (this._penalty.ExtRetDueDT != this._penaltyDetail.ExtReturnDue)
                {
                    this._penalty.ExtRetDueDT = this._penaltyDetail.ExtReturnDue;
                    this._extendedDueDate = this._penaltyDetail.ExtReturnDue;
                }
                if (this._penalty.RetDueDT != this._penaltyDetail.ReturnDue)
                {
                    this._penalty.RetDueDT = this._penaltyDetail.ReturnDue;
                    this._dueDate = this._penaltyDetail.ReturnDue;
                }
                if (this._penalty.RunToDT != this._penaltyDetail.IntRunTo)
                {
                    this._penalty.RunToDT = this._penaltyDetail.IntRunTo;
                }
                if (this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(_monNo, _penNo, _calcNo).IntCompDT != this._penaltyDetail.IntRunTo)
                {
                    this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(_monNo, _penNo, _calcNo).IntCompDT = this._penaltyDetail.IntRunTo;
                }
                if (this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(_monNo, _penNo, _calcNo).PenRate != this._penaltyDetail.Rate)
                {
                    this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(_monNo, _penNo, _calcNo).PenRate = this._penaltyDetail.Rate;
                }
                if (this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(_monNo, _penNo, _calcNo).AssessDT != this._penaltyDetail.PenAssDate)
                {
                    this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(_monNo, _penNo, _calcNo).AssessDT = this._penaltyDetail.PenAssDate;
                }

                // Checkbox states are stored as 1 or 0 and compared in that form.
                if (this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(_monNo, _penNo, _calcNo).OverAdj != (this._penaltyDetail.chkTaxOver.Checked ? 1 : 0))
                {
                    this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(_monNo, _penNo, _calcNo).OverAdj = (this._penaltyDetail.chkTaxOver.Checked ? 1 : 0);
                }
                if (this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(_monNo, _penNo, _calcNo).OverAdjAMT != this._penaltyDetail.TaxOverrideAmount)
                {
                    this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(_monNo, _penNo, _calcNo).OverAdjAMT = this._penaltyDetail.TaxOverrideAmount;
                }
                if (this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(_monNo, _penNo, _calcNo).OverAdjDT != this._penaltyDetail.OverrideDate)
                {
                    this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(_monNo, _penNo, _calcNo).OverAdjDT = this._penaltyDetail.OverrideDate; ;
                }
                if (this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(_monNo, _penNo, _calcNo).IntCompDT != this._penaltyDetail.IntRunTo)
                {
                    this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(_monNo, _penNo, _calcNo).IntCompDT = this._penaltyDetail.IntRunTo;
                }
                if (this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(_monNo, _penNo, _calcNo).OverTax != (this._penaltyDetail.chkTotTaxOverride.Checked ? 1 : 0))
                {
                    this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(_monNo, _penNo, _calcNo).OverTax = (this._penaltyDetail.chkTotTaxOverride.Checked ? 1 : 0);
                }
                if (this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(_monNo, _penNo, _calcNo).OverTaxAMT != this._penaltyDetail.TotalTaxOverrideAmount)
                {
                    this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(_monNo, _penNo, _calcNo).OverTaxAMT = this._penaltyDetail.TotalTaxOverrideAmount;
                }
                if (this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(_monNo, _penNo, _calcNo).OverrideRate != (this._penaltyDetail.chkPenRateOverride.Checked ? 1 : 0))
                {
                    this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(_monNo, _penNo, _calcNo).OverrideRate = (this._penaltyDetail.chkPenRateOverride.Checked ? 1 : 0);
                }
                if (this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(_monNo, _penNo, _calcNo).OverRate != this._penaltyDetail.OverRate)
                {
                    this._penaltyFraud.PenFraudCalc.FindByModNoPenNoCalcNo(_monNo, _penNo, _calcNo).OverRate = this._penaltyDetail.OverRate;
                }
            }
        }


    }
}
