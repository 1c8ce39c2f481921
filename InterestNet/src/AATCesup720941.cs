/*
 * Adds credit elect suspension rows to the transcripts of tax type 1 and 3 modules. PopDueDate
 * first builds a due date for each such module whose year or month is nonzero. RunTool then scans
 * those modules' TC 830 and 836 rows. A row lacking an adjustment or suspension date that posted
 * after the due date, but within two months of it, gets a TC 1011 row with the negated amount
 * unless a matching one already exists. Each scanned module's RefNo values are then renumbered in
 * steps of 10, and a message reports how many rows were added.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using System.Text.RegularExpressions;

using DataUtil = InterestNet.DataUtil;
using InterestNetSingleton;
using TypedDataSets;

namespace InterestNet
{
    public class AATCesup720941 : IDisposable
    {
        private bool disposed = false;
        private IntNetCtrls _IC;
        private IntNetAppObj _ind;

        private RunColumn _run;
        private Panel _pnlOpt;
        private List<int> _moduleList;
        private int _runTo;
        /// <summary>
        /// Due dates keyed by module number and filled by PopDueDate; RunTool reads it without a
        /// null check, so PopDueDate must run first.
        /// </summary>
        private TypedDataSets.AccAnalData.DueDatesDataTable _dueDates;

        public AATCesup720941(IntNetCtrls IC)
        {
            this._IC = IC;
            this._ind = IntNetAppObj.Instance;
        }

        // Public implementation of Dispose pattern callable by consumers.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Private implementation of Dispose pattern.
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            disposed = true;
        }
        ~AATCesup720941()
        {
            Dispose(false);
        }
        #region Property Set and Get
        public RunColumn Run
        {
            set { _run = value; }
            get { return _run; }
        }
        public Panel PnlOpt
        {
             set { _pnlOpt = value; }
             get { return _pnlOpt; }
        }
        public List<int> ModuleList
        {
            get { return _moduleList;}
            set { _moduleList = value; }
        }
        public int RunTo
        { 
            get { return _runTo;}
            set { _runTo = value;}
        }
        #endregion

        /// <summary>
        /// The codes for which AbsTester returns 1.
        /// </summary>
        private enum AbsTestCodes
        {
            TelephoneService = 22,
            Transportationofpersonsbyair = 26,
            Useofinternationalairfacilities = 27,
            Transportationofpropertybyair = 28,
            Cruiseshippassengertax = 29,
            WindfallProfitRepealed8231988 = 50,
            WindfallProfitAnnualfilerrepealed8231988 = 52,
            WPTwithheldfromproducerrepealed111984 = 56
        }

        #region Code to Run the Tool

        public bool RunTool()
        {
            // PopDueDate uses the same module filter as the loop below, so FindByModNo finds a row
            // for every module reached there.
            PopDueDate();
            int susps = 0;
            foreach (TypedDataSets.dsModule.ModuleRow drMod in _IC.DMIModule.Module.Select("TaxType in (1,3)"))
            {
                // Modules whose year and month are both zero are skipped entirely, so they are
                // neither checked nor renumbered.
                if (drMod.TaxYear != 0 || drMod.TaxMonth != 0)
                {

                    int rdd = DataUtil.DateTimeToIntDate(_dueDates.FindByModNo(drMod.ModNo).DueDate);
                    int adjdate = 0;
                    int suspdate = 0;
                    int suspcheckmax = 0;

                    // Select returns an array, so a TC 1011 row added inside this loop is not
                    // among the rows it visits.
                    foreach (TypedDataSets.dsModule.TranscriptRow drTran in _IC.DMIModule.Transcript.Select("ModNo=" + drMod.ModNo.ToString() + " and TranCD in (836,830)"))                        
                    {
                        // A row is a candidate when either its adjustment date or its suspension
                        // date is zero or negative.
                        if (drTran.AdjDT <= 0 || drTran.SuspDT <= 0)
                        {

                            // The new suspension takes the transaction's posting date as its
                            // adjustment date and the module's due date as its suspension date;
                            // the duplicate check below compares against these same values.
                            adjdate = drTran.TxnDT;
                            suspdate = rdd;

                            suspcheckmax = DataUtil.DateTimeToIntDate(DataUtil.IntDateToDateTime(rdd).AddMonths(2));
                            
                            // Difference between 2 months past RDD and RDD (cannot be zero, or else would be covered in reconcile creation)
                            if (drTran.TxnDT <= suspcheckmax && drTran.TxnDT > rdd) 
                            {
                                int suspfound = 0;
                                foreach (TypedDataSets.dsModule.TranscriptRow existingSusp in _IC.DMIModule.Transcript.Select("ModNo=" + drMod.ModNo.ToString() + " and TranCD = 1011"))
                                {
                                    // A row counts as already suspended when a 1011 row has the
                                    // same posting date, AdjDT equal to that date, SuspDT equal to
                                    // the due date, and an amount that cancels this one's magnitude
                                    // to within 0.01.
                                    if (Math.Abs(existingSusp.TxnAMT + Math.Abs(drTran.TxnAMT)) < 0.01 && existingSusp.TxnDT == drTran.TxnDT && existingSusp.AdjDT == adjdate && existingSusp.SuspDT == suspdate)
                                    {
                                        suspfound = 1;
                                        break;
                                    }
                                }
                                // Rows with an absolute amount under 0.01 are skipped, as is any
                                // row already matched by an existing suspension.
                                if (suspfound != 1 && Math.Abs(drTran.TxnAMT) >= 0.01)
                                {
                                    // Generate unique txnno and refno for transaction to be added
                                    object tmpTxnNo = _IC.DMIModule.Transcript.Compute("max(TxnNo)", "ModNo=" + drMod.ModNo.ToString());
                                    int newtxnno = 0;

                                    // The module holds at least drTran, so max(TxnNo) is not
                                    // DBNull, and the new TxnNo is one above the module's highest.
                                    newtxnno = (int)tmpTxnNo + 1;

                                    object tmpRefNo = _IC.DMIModule.Transcript.Compute("Max(RefNo)", "ModNo=" + drMod.ModNo.ToString());

                                    // newrefno starts just after drTran.RefNo and steps past each
                                    // following RefNo already taken. With RefNo values 10, 20, 21,
                                    // 22, 30 and drTran at 20, the walk gives 23. With drTran at
                                    // 30, the highest value, it gives 31, which exceeds the
                                    // maximum and becomes 40.
                                    int newrefno = drTran.RefNo + 1;
                                    int saveref = 0;

                                    foreach (TypedDataSets.dsModule.TranscriptRow drt in _IC.DMIModule.Transcript.Select("ModNo=" + drMod.ModNo.ToString(), "RefNo"))
                                    {
                                        if (drt.RefNo > drTran.RefNo)
                                        {
                                            if (drt.RefNo > newrefno)
                                            {
                                                break;
                                            }
                                            else
                                            {
                                                newrefno = newrefno + 1;
                                            }
                                        }
                                    }

                                    if (newrefno > (int)tmpRefNo)
                                    {
                                        newrefno = (int)tmpRefNo + 10;
                                    }

                                    saveref = newrefno;

                                    // Build Suspension Transaction

                                    TypedDataSets.dsModule.TranscriptRow newTrans = _IC.DMIModule.Transcript.NewTranscriptRow();

                                    newTrans.ModNo = drMod.ModNo;
                                    newTrans.TxnNo = newtxnno;
                                    newTrans.RefNo = saveref;
                                    newTrans.TranCD = 1011;
                                    newTrans.TxnDT = drTran.TxnDT;
                                    newTrans.Excluded = 0;
                                    // The suspension amount is always negative, matching the
                                    // duplicate test above, which looks for an amount that cancels
                                    // the magnitude of drTran.TxnAMT.
                                    newTrans.TxnAMT = -Math.Abs(drTran.TxnAMT);
                                    newTrans.AdjDT = adjdate;
                                    newTrans.SuspDT = suspdate;
                                    newTrans.Added = 1;
                                    newTrans.TranType = 60;
                                    newTrans.SuspCD = 100;
                                    newTrans.DataSrce = 0;
                                    newTrans.Comment = "Credit Elect related suspension";
                                    _IC.DMIModule.Transcript.AddTranscriptRow(newTrans);

                                    // The source row's comment gains a pointer to the suspension,
                                    // appended after a semicolon when it already has text.
                                    drTran.Comment = drTran.Comment.Length > 0 ? drTran.Comment + "; See related Credit Elect suspension" : "See related Credit Elect suspension";

                                    susps++;

                                }
                            }
                        }
                    }
                    // Renumber Tran refno's
                    int newnum = 10;
                    // Renumbering runs for each scanned module whether or not a row was added,
                    // giving 10, 20, 30 and so on in existing RefNo order. The sorted array is
                    // taken before any change, so assigning new values while iterating does not
                    // reorder it.
                    foreach (TypedDataSets.dsModule.TranscriptRow drTrans in _IC.DMIModule.Transcript.Select("ModNo=" + drMod.ModNo.ToString(), "RefNo"))
                    {

                        drTrans.RefNo = newnum;
                        newnum = newnum + 10;
                    }

                }
            }
            if (susps > 0)
            {
                DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm, "The system has added " + susps.ToString() + " overpayment suspension records to the client.  The ref # values have also been re-numbered.", "Add CE Susp. for 720/941", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            }
            else
            {
                DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,"The system has added no overpayment suspension records to the client.", "Add CE Susp. for 720/941", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            // Returns true only when at least one suspension row was added.
            if (susps == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Rebuilds _dueDates on each call, converting each module's integer due date from
        /// DataUtil.GetModuleRDD into a DateTime row; it always returns true.
        /// </summary>
        private bool PopDueDate()
        {
            int duedate = 0;

            _dueDates = new TypedDataSets.AccAnalData.DueDatesDataTable();
            foreach (TypedDataSets.dsModule.ModuleRow drMod in _IC.DMIModule.Module.Select("TaxType in (1,3)"))
            {
                if (drMod.TaxYear != 0 || drMod.TaxMonth != 0)
                {
                    duedate = 0;
                    duedate = DataUtil.GetModuleRDD(_IC, drMod.ModNo);

                    TypedDataSets.AccAnalData.DueDatesRow newRow = _dueDates.NewDueDatesRow();
                    newRow.ModNo = drMod.ModNo;

                    newRow.DueDate = DataUtil.IntDateToDateTime(duedate);

                    _dueDates.AddDueDatesRow(newRow);
                }

            }
        return true;
        }

        /// <summary>
        /// Returns 1 when abNo equals one of the AbsTestCodes values and 0 for any other number,
        /// since an unlisted int cast to the enum falls to the default case.
        /// </summary>
        private int AbsTester(int abNo)
        {

            AbsTestCodes request = (AbsTestCodes)abNo;
            switch (request)
            {

                case AbsTestCodes.Cruiseshippassengertax:
                    return 1;

                case AbsTestCodes.TelephoneService:
                    return 1;

                case AbsTestCodes.Transportationofpersonsbyair:
                    return 1;

                case AbsTestCodes.Transportationofpropertybyair:
                    return 1;

                case AbsTestCodes.Useofinternationalairfacilities:
                    return 1;

                case AbsTestCodes.WindfallProfitAnnualfilerrepealed8231988:
                    return 1;

                case AbsTestCodes.WindfallProfitRepealed8231988:
                    return 1;

                case AbsTestCodes.WPTwithheldfromproducerrepealed111984:
                    return 1;

                default:
                    return 0;
            }
        }

        private bool InList(int item, int[] list)
        {
            return list.Contains(item);
        }

        /// <summary>
        /// Returns false for an empty string. Otherwise it strips one leading minus sign and
        /// returns true only when no character outside 0 to 9 remains, so "-12" gives true while
        /// "1.5" and "+3" give false. A lone "-" leaves an empty string and so returns true.
        /// </summary>
        private bool IsNumeric(string str)
        {

            Regex isNumberRegex = new Regex("[^0-9]");
            if (str.Length == 0)
            {
                return false;
            }
            else
            {
                return !isNumberRegex.IsMatch(str.Substring(0, 1) == "-" ? str.Substring(1) : str);
            }
        }

        #endregion
    }
}
