/*
 * Builds the detail table and header fields for one report run, and maps a report number to an
 * .rpt file name. A caller first sets the request properties: report number, module, flags, header
 * row and caller control. GetData then runs four steps in order. It validates the requester's data
 * and the computation output the report needs, converting empty output tables from
 * RunCompsPrimaryOut. It reads the run method and run-to date, and fills titles and run settings
 * on the shared header row. Last, it hands the settings to one per-report preparation object,
 * whose detail table becomes the result. AbortReport, hotenabled and gattenabled carry state
 * between these steps.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TypedDataSets;
using InterestNetSingleton;

namespace InterestNet
{
    /// <summary>
    /// Each instance serves the requester and data source given at construction. The request
    /// properties can change between GetData calls, but _rpt and the FTD output tables keep their
    /// previous values until a branch overwrites them.
    /// </summary>
    public class GetReportDataUtil : IDisposable
    {
        /// <summary>
        /// Set by the first Dispose call; later calls, including the one from the finalizer, find
        /// it true and do nothing more.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// Failure flag for the current GetData run. CheckReportData clears it first and sets it
        /// when inputs or computed tables are absent. PrepData sets it when a preparer's
        /// PrepareData or PrepartData returns false. GetData returns null whenever it ends true.
        /// </summary>
        private bool AbortReport = false;
        /// <summary>
        /// True when the module's interest table has a non-empty HdrLCU header. prep_modinfo and
        /// each UpdateFields variant reset it and recompute it, checking the CustInt tables first
        /// and the JurInt tables second. PrepFacts receives it as Lcu for report 1.
        /// </summary>
        private bool hotenabled = false;
        /// <summary>
        /// Same rule as hotenabled, but read from HdrGATT. It switches the GATT method text to
        /// "N/A" and the GATT date text to "Gatt is OFF" when false.
        /// </summary>
        private bool gattenabled = false;
        /// <summary>
        /// Picks the branch in CheckReportData, SetReportVariables, PrepData and SetReportName. A
        /// number can mean a different report for the FTDPenalty requester than for the others: 110
        /// is a designations report for FTD and a component report elsewhere.
        /// </summary>
        private int _repNo;
        private int _modNo;
        private int _qcNo;
        /// <summary>
        /// Together with _consolidate, picks the family of computed tables. Netting off uses the
        /// plain tables. Netting on without consolidation uses the 9-suffixed tables, and netting
        /// on with consolidation uses the 10-suffixed ones.
        /// </summary>
        private bool _nettingOn;
        private bool _comments;
        private bool _printParams;
        private bool _consolidate;
        private bool _showSort;
        /// <summary>
        /// Run-to date held as an integer whose digits run year, month, day, as SetReportVariables'
        /// substring parsing expects. Set by GetRunMethodAndRunToDate.
        /// </summary>
        private int _runToDate;
        /// <summary>
        /// Run method number; SetReportVariables looks up its description in AvailableRunMeths.
        /// FTDPenalty runs set it to 1.
        /// </summary>
        private int _runMeth;
        private int _jurCD;
        private string _selJur;
        /// <summary>
        /// Application-wide singleton that supplies the CustInt and JurInt tables, the static
        /// lookup lists, available run methods and local file defaults read in this class.
        /// </summary>
        private InterestNetSingleton.IntNetAppObj _ind;
        /// <summary>
        /// Every module, transcript, quick calc, easy interest and computation output read here
        /// comes through this object. CheckReportData passes its RunCompsOut by ref, so a
        /// conversion call may replace that object.
        /// </summary>
        private IntNetCtrls _IC;
        /// <summary>
        /// Detail table returned by GetData. PrepData sets it from the chosen preparer's dtDet, or
        /// RptDet for reports 1001 and 2010.
        /// </summary>
        private DataTable _rpt;
        /// <summary>
        /// These three tables and the two print flags below are written only by the report 200
        /// branch of PrepData, and only when that preparer succeeds.
        /// </summary>
        private DataTable _rptFTDROFT;
        private DataTable _rptFTDROFT2;
        private DataTable _rptFTDVoucher;
        private bool _ftdPrintSchedule;
        private bool _ftdPrintVoucher;
        private AccuracyRelateReport _accR;
        /// <summary>
        /// Header row shared with the caller. SetReportVariables writes titles and run settings,
        /// and the header routines write identifiers and method text. Several PrepData branches
        /// copy totals, section headers and the consolidation error back into it.
        /// </summary>
        private AnalyzeReportsData.HdrRow _rf;
        private AnalyzeReportsData.ReportsToPrintRow _rtp;
        /// <summary>
        /// Which screen asked for the report. It selects the validation rules, the source of the
        /// run method and run-to date, the module table used for header text, and the header
        /// layout.
        /// </summary>
        private ReportRequester _rr;
        /// <summary>
        /// Control the request came from. Its runtime type decides which header routine PrepData
        /// calls, and reports 490, 510 and 530 also pass it to their preparer.
        /// </summary>
        private Control _caller;

        /// <summary>
        /// Captures the singleton, the requester and the data source. Every other setting arrives
        /// through properties before GetData is called.
        /// </summary>
        public GetReportDataUtil(ReportRequester rr, InterestNet.IntNetCtrls IC)
        {
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
            _rr = rr;
            _IC = IC;
        }

        /// <summary>
        /// Runs the shared disposal path and then tells the runtime the finalizer need not run for
        /// this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {

                disposed = true;
            }
        }

        /// <summary>
        /// Finalizer path; it reaches Dispose(false) only when Dispose was never called.
        /// </summary>
        ~GetReportDataUtil()
        {
            Dispose(false);
        }

        public AnalyzeReportsData.ReportsToPrintRow Rtp
        {
            get { return _rtp; }
            set { _rtp = value; }
        }

        /// <summary>
        /// Null until a report 200 FTD run succeeds. If the instance is reused, a later report
        /// leaves the earlier tables in place.
        /// </summary>
        public DataTable rptFTDROFT
        {
            get { return _rptFTDROFT; }
        }

        public DataTable rptFTDROFT2
        {
            get { return _rptFTDROFT2; }
        }

        public DataTable rptFTDVoucher
        {
            get { return _rptFTDVoucher; }
        }

        /// <summary>
        /// Copied from prep_ftdIRSForms.PrintROFT after a successful report 200 run, and false
        /// before any such run.
        /// </summary>
        public bool FTDPrintSchedule
        {
            get { return _ftdPrintSchedule; }
        }

        public bool FTDPrintVoucher
        {
            get { return _ftdPrintVoucher; }
        }

        /// <summary>
        /// Set this before GetData. SetReportVariables skips all header work when it is null, but
        /// the header routines and several PrepData branches write to it directly. FTD preparers
        /// also receive it as HdrInfo.
        /// </summary>
        public AnalyzeReportsData.HdrRow RptFlds
        {
            get { return _rf; }
            set { _rf = value; }
        }
        
        /// <summary>
        /// Changing the number does not clear old results; the next GetData call reruns validation
        /// for the new number.
        /// </summary>
        public int RepNo
        {
            get { return _repNo; }
            set { _repNo = value; }
        }
        
        /// <summary>
        /// Key for every FindByModNo lookup in the header routines. CheckReportData's transcript
        /// filters and most preparers use it too.
        /// </summary>
        public int ModNo
        {
            get { return _modNo; }
            set { _modNo = value; }
        }
        
        public int QuickCalcNo
        {
            get { return _qcNo; }
            set { _qcNo = value; }
        }
        
        /// <summary>
        /// Combined with Consolidate to choose the plain, 9 or 10 table family. It is also copied
        /// to the header row as NettingOn for every requester except FTDPenalty.
        /// </summary>
        public bool NettingOn
        {
            get { return _nettingOn; }
            set { _nettingOn = value; }
        }
        
        /// <summary>
        /// Copied to the header row as CommentsOn, and passed to PrepModComp, PrepActivitySummary
        /// and PrepTranDetail.
        /// </summary>
        public bool Comments
        {
            get { return _comments; }
            set { _comments = value; }
        }

        /// <summary>
        /// Passed to PrepActivitySummary as SubFactors and to PrepTranDetail as ShowSort.
        /// </summary>
        public bool ShowSort
        {
            get { return _showSort; }
            set { _showSort = value; }
        }

        /// <summary>
        /// Copied to the header row's PrintHead for every requester except FTDPenalty.
        /// </summary>
        public bool PrintParams
        {
            get { return _printParams; }
            set { _printParams = value; }
        }
        
        /// <summary>
        /// Besides choosing the table family, it picks between the two .rpt names for report 220 in
        /// SetReportName and goes to most preparers as ConsolidateOn.
        /// </summary>
        public bool Consolidate
        {
            get { return _consolidate; }
            set { _consolidate = value; }
        }

        /// <summary>
        /// For report 510 from PenalyReports without netting, CheckReportData counts this object's
        /// pen_ tables instead of the computation output. PrepSupportRevisedComp also receives it.
        /// </summary>
        public AccuracyRelateReport AccR
        {
            get { return _accR; }
            set { _accR = value; }
        }
        
        public string SelJur
        {
            get { return _selJur; }
            set { _selJur = value; }
        }
        
        /// <summary>
        /// Used for the JurisDef abbreviation in every header routine and passed to most preparers.
        /// Setting it does not change the module row's own JurCD.
        /// </summary>
        public int JurCD
        {
            get { return _jurCD; }
            set { _jurCD = value; }
        }

        /// <summary>
        /// A QuickCalcCtrl routes header filling to UpdateFieldsQC and an EasyInterestTransCtrl to
        /// UpdateFieldsEI. Any other control, or null, uses UpdateFields.
        /// </summary>
        public Control Caller
        {
            get { return _caller; }
            set { _caller = value; }
        }


        #region public
        /// <summary>
        /// The step order matters. CheckReportData fills the computed tables the preparers read.
        /// GetRunMethodAndRunToDate sets _runMeth and _runToDate, which SetReportVariables formats.
        /// SetReportVariables fills the header row before PrepData hands it to FTD preparers as
        /// HdrInfo. Returns null when any step fails; otherwise returns _rpt, which stays unchanged
        /// for report numbers with no PrepData branch.
        /// </summary>
        public DataTable GetData()
        {
            //Precheck
            if (CheckReportData() == false) return null;

            //Get the run method and run to date
            if (GetRunMethodAndRunToDate() == false) return null;

            //Set variables used in Report
            if (SetReportVariables() == false) return null;

            // PrepData signals failure only through AbortReport, so the flag is tested after it
            // returns.
            this.PrepData();

            if (AbortReport) return null;
 
            return _rpt;
        }

        /// <summary>
        /// Maps a report number to an .rpt file name without changing any run state, so it can be
        /// called before or after GetData. The FTDPenalty requester has its own number table. An
        /// unmapped number in either table yields an empty string.
        /// </summary>
        public string SetReportName(int repNo)
        {
            if (_rr == ReportRequester.FTDPenalty)
            {
                // For 201, 202 and 203 the file depends on the FTD penalty number and on the year
                // of TaxPeriodEnd. A year without its own case returns that table's default name.
                switch (repNo)
                {
                    case 10:   //0010-FTD Penalty
                    case 11:   //0011-FTD Penalty Optimized
                        return "Rpt_PenFTDCalc.rpt";
                    case 20:   //0020-Pen Code/Decode Descriptions
                        return "Rpt_PenFTDecodes.rpt";
                    case 40:    //CP 568 letter
                    case 50:    //207 letter
                        return "Rpt_PenFTDCP568.rpt";
                    case 100:    //Designation Letter
                        return "Rpt_PenFTDDesgLetter.rpt";
                    case 110:    //Designation
                        return "Rpt_PenFTDDesg.rpt";
                    // Report 201 has three tables. Penalty numbers 104001 and 104002 each have
                    // their own, and every other penalty number uses the third.
                    case 201:
                        if (_IC.FTDPenaltyGeneralCtrl.PenaltyNo == 104001)       // 941 IRS form
                        {
                            switch (_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Year)
                            {
                                case 2000: return "rpt_941_10-00.rpt";
                                case 2001: return "rpt_941_1001.rpt";
                                case 2002: return "rpt_941_0102.rpt";
                                case 2003: return "rpt_941_0103.rpt";
                                case 2004: return "rpt_941_0104.rpt";
                                case 2005: return "rpt_941_0105.rpt";
                                case 2006: return "rpt_941_0106.rpt";
                                case 2007: return "rpt_941_0107.rpt";
                                case 2008: return "rpt_941_1008.rpt";
                                case 2009: return "rpt_941_0409.rpt";
                                case 2010: return "rpt_941_0410.rpt";
                                case 2011: return "rpt_941_0111.rpt";
                                case 2012: return "rpt_941_0112.rpt";
                                default: return "rpt_941_0113.rpt";
                            }
                        }
                        else if (_IC.FTDPenaltyGeneralCtrl.PenaltyNo == 104002)   // 943 IRS form 
                        {
                            switch (_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Year)
                            {
                                case 2000: return "rpt_943withV_00.rpt";
                                case 2001: return "rpt_943withV_01.rpt";
                                case 2002: return "rpt_943withV_02.rpt";
                                case 2003: return "rpt_943withV_03.rpt";
                                case 2004: return "rpt_943withV_04.rpt";
                                case 2005: return "rpt_943withV_05.rpt";
                                case 2006: return "rpt_943withV_06.rpt";
                                case 2007: return "rpt_943withV_07.rpt";
                                case 2008: return "rpt_943withV_08.rpt";
                                case 2009: return "rpt_943withV_09.rpt";
                                case 2010: return "rpt_943withV_10.rpt";
                                case 2011: return "rpt_943withV_11.rpt";
                                case 2012: return "rpt_943withV_12.rpt";
                                default: return "rpt_943withV_13.rpt";
                            }
                        }
                        else
                        {
                            switch (_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Year)
                            {
                                case 2000: return "rpt_945_00.rpt";
                                case 2001: return "rpt_945_01.rpt";
                                case 2002: return "rpt_945_02.rpt";
                                case 2003: return "rpt_945_03.rpt";
                                case 2004: return "rpt_945_04.rpt";
                                case 2005: return "rpt_945_05.rpt";
                                case 2006: return "rpt_945_06.rpt";
                                case 2007: return "rpt_945_07.rpt";
                                case 2008: return "rpt_945_08.rpt";
                                case 2009: return "rpt_945_09.rpt";
                                case 2010: return "rpt_945_10.rpt";
                                case 2011: return "rpt_945_11.rpt";
                                case 2012: return "rpt_945_12.rpt";
                                default: return "rpt_945_13.rpt";
                            }
                        }
                    case 202:
                        if(_IC.FTDPenaltyGeneralCtrl.PenaltyNo == 104001)       // 941B IRS form
                        {
                            // Several consecutive years map to the same file in this table, and
                            // one case label has no return, so it falls through to the next label.
                            switch(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Year) 
                            {
                                case 2000: return "rpt_941B_1198.rpt";
                                case 2001: return "rpt_941B_1198.rpt";
                                case 2002: return "rpt_941B_0102.rpt";
                                case 2003: return "rpt_941B_0102.rpt";
                                case 2004: return "rpt_941B_0102.rpt";
                                case 2005: return "rpt_941B_0105.rpt";
                                case 2006: return "rpt_941B_0106.rpt";
                                case 2007: return "rpt_941B_0106.rpt";
                                case 2008: return "rpt_941B_0106.rpt";
                                case 2009: 
                                case 2010: return "rpt_941B_0209.rpt";
                                default: return "rpt_941B_0611.rpt";
                            }
                        }
                        else if(_IC.FTDPenaltyGeneralCtrl.PenaltyNo == 104002)   // 943 IRS form 
                        {
                            switch(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Year) 
                            {
                                case 2000: return "rpt_943A_0700.rpt";
                                case 2001: return "rpt_943A_0701.rpt";
                                case 2002: return "rpt_943A_0701.rpt";
                                case 2003: return "rpt_943A_0701.rpt";
                                case 2004: return "rpt_943A_0701.rpt";
                                case 2005: return "rpt_943A_0701.rpt";
                                case 2006: return "rpt_943A_0506.rpt";
                                case 2007: return "rpt_943A_0506.rpt";
                                case 2008: return "rpt_943A_0506.rpt";
                                case 2009: 
                                case 2010: return "rpt_943A_0609.rpt";
                                case 2011: return "rpt_943A_1011.rpt";
                                case 2012: return "rpt_943A_1012.rpt";
                                default: return "rpt_943A_1213.rpt";
                            }
                        }
                        else
                        {
                            switch(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Year) 
                            {
                                case 2000: return "rpt_945A_1097.rpt";
                                case 2001: return "rpt_945A_1097.rpt";
                                case 2002: return "rpt_945A_1097.rpt";
                                case 2003: return "rpt_945A_0803.rpt";
                                case 2004: return "rpt_945A_0803.rpt";
                                case 2005: return "rpt_945A_0803.rpt";
                                case 2006: return "rpt_945A_0906.rpt";
                                case 2007: return "rpt_945A_0906.rpt";
                                case 2008: return "rpt_945A_0906.rpt";
                                case 2009: 
                                case 2010: return "rpt_945A_1209.rpt";
                                case 2011: return "rpt_945A_1011.rpt";
                                default: return "rpt_945A_1012.rpt";
                            }
                        }
                    // Report 203 has two tables: 104001 uses the first, and any other penalty
                    // number uses the second.
                    case 203:
                        if(_IC.FTDPenaltyGeneralCtrl.PenaltyNo == 104001)       // 941 Voucher IRS form
                        {
                            switch(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Year) 
                            {
                                case 2000: return "rpt_941V_10-00.rpt";
                                case 2001: return "rpt_941V_1001.rpt";
                                case 2002: return "rpt_941V_0102.rpt";
                                case 2003: return "rpt_941V_0103.rpt";
                                case 2004: return "rpt_941V_0104.rpt";
                                case 2005: return "rpt_941V_0105.rpt";
                                case 2006: return "rpt_941V_0106.rpt";
                                case 2007: return "rpt_941V_0107.rpt";
                                case 2008: return "rpt_941V_1008.rpt";
                                case 2009: return "rpt_941V_0409.rpt";
                                case 2010: return "rpt_941V_0410.rpt";
                                case 2011: return "rpt_941V_0111.rpt";
                                case 2012: return "rpt_941V_0112.rpt";
                                default: return "rpt_941V_0113.rpt";
                            }
                        }
                        else
                        {
                            switch(_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Year) 
                            {
                                case 2000: return "rpt_945V_00.rpt";
                                case 2001: return "rpt_945V_01.rpt";
                                case 2002: return "rpt_945V_02.rpt";
                                case 2003: return "rpt_945V_03.rpt";
                                case 2004: return "rpt_945V_04.rpt";
                                case 2005: return "rpt_945V_05.rpt";
                                case 2006: return "rpt_945V_06.rpt";
                                case 2007: return "rpt_945V_07.rpt";
                                case 2008: return "rpt_945V_08.rpt";
                                case 2009: return "rpt_945V_09.rpt";
                                case 2010: return "rpt_945V_10.rpt";
                                case 2011: return "rpt_945V_11.rpt";
                                case 2012: return "rpt_945V_12.rpt";
                                default: return "rpt_945V_13.rpt";
                            }
                        }
                    // Unmapped FTD numbers return here and never reach the general table below.
                    // General numbers such as 1 therefore yield an empty name for this requester.
                    default:
                        return "";
                }
            }

            // General table, used by every requester except FTDPenalty.
            switch (repNo)
            {
                case 1:    //0001-Summary of Pooled Results
                    return "Rpt_0001.rpt";
                    
				// Both numbers print through one file. PrepData passes RepNo to PrepModComp so the
				// two can be told apart in the data.
				case 104:  //0104-All Components of Interest
				case 110:    //0110-Net of Each Component of Interest
				    return "Rpt_0104.rpt";

				case 220:    //0220-Tax Payment Moves Summary
                	// Consolidate picks the 220 file here, and PrepData passes the same flag to
                	// PrepMoves as ConsolidateOn.
                	if (Consolidate) {
						return "Rpt_0220.rpt";
                   } else {
    					return "Rpt_0222.rpt";
                   }

                case 101:  // 0101-Summary Results
                    return "Rpt_0101.rpt";

                case 102:  // 0102-Transcript Detail
                    return "Rpt_0102.rpt";

                case 490:  // 0490-Activity Summary Report
                    return "Rpt_0490.rpt";

                case 500:  //0500-Transcript Test Report
                case 501:  //0500-Transcript Test Report
                    return "Rpt_0500.rpt";

                case 510:  //0510-Supporting Schedules for Revised Computations
                    return "Rpt_0510.rpt";

                case 530:  //0530-Adjustments/Positions
                    return "Rpt_0530.rpt";

                // 2002 and 2006 share one file, and PrepData sends both to PrepIncludeExclude.
                case 2002: //2002-Transcripts Detail
                case 2006: //2006-Included/Excluded Transcripts
                    return "Rpt_2002.rpt";

                case 2001: //2001-Transcripts Customer Report
                    return "Rpt_2001.rpt";

                case 2010: //2010-Module Comments
                    return "Rpt_2010.rpt";

                case 1001: //1001-Transcript Status
                    return "Rpt_1001.rpt";

                case 5000: //5000-Cross Reference Report
                    return "Rpt_5000.rpt";

                case 5020: //5020-Excess Reversal Codes Report
                    return "Rpt_5020.rpt";

                case 5030: //5030-Credit Electing Transactions Report
                    return "Rpt_5030.rpt";

                case 5050: //5050-Quick Calc Detail Report
                    return "Rpt_5050.rpt";

                // Numbers with no entry, including FTD-only numbers such as 10, return an empty
                // string.
                default:
                    return "";
            }
        }
        #endregion

        #region private
        /// <summary>
        /// Dispatches on _rr and _repNo to one preparer and copies the request settings into it. On
        /// success the preparer's detail table becomes _rpt; on failure AbortReport is set. Most
        /// branches run header routines first, so _rf carries identifiers before preparation. A
        /// number with no branch, such as 500, leaves _rpt and AbortReport as they were.
        /// </summary>
        private void PrepData()
        {
            // FTD numbers are handled entirely in this block, which always returns. They never
            // reach the general numbers below, even where the numbers overlap, as with 110.
            if(_rr == ReportRequester.FTDPenalty)
            {
                if(_repNo == 10 || _repNo == 11) //0010
                {
                    // The using block disposes the preparer at its end, but _rpt keeps the
                    // reference to its dtDet.
                    using(prep_ftdCalcRpt a = new prep_ftdCalcRpt(_IC))
                    {
                        a.PenNo = _IC.FTDPenaltyGeneralCtrl.PenaltyNo;
                        a.HdrInfo = _rf;
                        a.CalcDesc = _IC.FTDPenaltyGeneralCtrl.CalcDesc;
                        // Report 10 takes CompRegularResults and report 11 takes
                        // CompOptimizedResults. CheckReportData has already required the matching
                        // one to be non-null.
                        a.dsPenCompOut = _repNo == 10 ? _IC.FTDPenaltyGeneralCtrl.CompRegularResults : _IC.FTDPenaltyGeneralCtrl.CompOptimizedResults;

                        if(a.PrepareData()  == true)
                            _rpt = a.dtDet;
                        else
                            AbortReport = true;
                    }
                }
                else if(_repNo == 20)  //0020
                {
                    _rpt = new DataTable();//Create simple table used for desciptive purposes only and so the Retrieve Function can test the parent parameter.
                    _rpt.Columns.Add("timestamp", System.Type.GetType("System.String"));
                
                    // The single row holds the current time formatted with the culture's general
                    // short date and time pattern "g".
                    _rpt.Rows.Add(new object[]{System.DateTime.Now.ToString("g")});                  
                    _rpt.TableName = "1";
                    // AcceptChanges marks the added row Unchanged, so the table carries no pending
                    // insert.
                    _rpt.AcceptChanges();
                }
                else if(_repNo == 40 || _repNo == 50)
                {
                    // Reports 40 and 50 get an empty table with no columns. They still need
                    // regular results with rows to pass CheckReportData.
                    _rpt = new DataTable();
                }
                else if (_repNo == 100)
                {
                    using (prep_ftdDesgLtrRpt a = new prep_ftdDesgLtrRpt(_IC))
                    {
                        if (a.PrepareData() == true)
                            _rpt = a.dtDet;
                        else
                            AbortReport = true;
                    }
                }

                // 110 and 200 are tested by separate if statements after the chain. A number
                // matches at most one test, so at most one preparer runs.
                if(_repNo == 110)
                {
                    using(prep_ftdDesgRpt a = new prep_ftdDesgRpt(_IC))
                    {
                        a.PenNo = _IC.FTDPenaltyGeneralCtrl.PenaltyNo;
                        a.HdrInfo = _rf;
                        a.CalcDesc = _IC.FTDPenaltyGeneralCtrl.CalcDesc;
                        // Designations always read the regular results, which CheckReportData
                        // checked for 110.
                        a.dsPenCompOut = _IC.FTDPenaltyGeneralCtrl.CompRegularResults;

                        if(a.PrepareData()  == true)
                            _rpt = a.dtDet;
                        else
                            AbortReport = true;
                    }
                }

                if (_repNo == 200)
                {
                    // Report 200 yields four tables and two print flags. They are copied only when
                    // PrepareData succeeds, so a failed run keeps the previous values.
                    using (prep_ftdIRSForms a = new prep_ftdIRSForms(_IC))
                    {
                        a.PenNo = _IC.FTDPenaltyGeneralCtrl.PenaltyNo;
                        if (a.PrepareData() == true)
                        {
                            _rpt = a.dtDet;
                            _rptFTDROFT = a.dtROFT;
                            _rptFTDROFT2 = a.dtROFT2;
                            _rptFTDVoucher = a.dtVoucher;
                            _ftdPrintSchedule = a.PrintROFT;
                            _ftdPrintVoucher = a.PrintVoucher;
                        }
                        else
                            AbortReport = true;
                    }
                } 
                return;
            }
            
            // Report 1: prep_modinfo fills the GATT and LCU date text. UpdateFields then resets
            // and recomputes hotenabled and gattenabled from the DMIModule row before PrepFacts
            // receives them.
            if(_repNo == 1)
            {
                this.prep_modinfo();
                // Report 1 always uses UpdateFields, whatever Caller is, so its module must exist
                // in DMIModule.Module.
                this.UpdateFields();

                using(PrepFacts a = new PrepFacts(_IC))
                {
                    a.JurCD = _jurCD;
                    a.ModNo = _modNo;
                    a.NettingOn = _nettingOn;
                    a.Lcu = hotenabled;
                    a.Gatt = gattenabled;
			        a.ConsolidateOn = _consolidate;

                    if(a.PrepartData() == true)
                        _rpt = a.dtDet;
                    else
                        AbortReport = true;
                }

                return;
            }
            
            if(_repNo == 104 || _repNo == 110)
            {
                // prep_modinfo runs before the header routine. Each routine starts by resetting
                // hotenabled and gattenabled and recomputing them from its own module source, and
                // it is not given the date text that prep_modinfo writes.
                this.prep_modinfo();
                if (Caller is QuickCalcCtrl)
                {
                    UpdateFieldsQC();
                }
                else if (Caller is EasyInterestTransCtrl)
                {
                    UpdateFieldsEI();
                }
                else
                {
                    this.UpdateFields();
                }

                // PrepModComp also receives the requester, and RepNo so that 104 and 110 can be
                // told apart.
                using(PrepModComp a = new PrepModComp(_rr, _IC))
                {
                    a.RepNo = _repNo;
                    a.JurCD = _jurCD;
                    a.ModNo = _modNo;
                    a.NettingOn = _nettingOn;
                    a.CommentOn = _comments;
                    a.ConsolidateOn = _consolidate;

                    if(a.PrepartData() == true)
                    {
                        // The consolidation error is copied to the header row only on success; on
                        // failure _rf keeps its previous value.
                        _rf.ConsolidateError = a.ConsolidateError;
                        _rpt = a.dtDet;
                    }
                    else
                        AbortReport = true;
                }

                return;
            }
            
            // Report 220 runs no UpdateFields variant. Hdr2, Hdr3 and the method text stay as an
            // earlier run left them, and only prep_modinfo's date and netting fields are
            // refreshed.
            if(_repNo == 220)
            {
                this.prep_modinfo();

                using(PrepMoves a = new PrepMoves(_IC))
                {
                    a.ConsolidateOn = _consolidate;

                    if(a.PrepartData() == true)
                    {
                        _rf.ConsolidateError = a.ConsolidationError;
                        _rpt = a.dtDet;
                    }
                    else
                        AbortReport = true;
                }

                return;
            }

            // 101 and 102 skip prep_modinfo, so GattDate, HotDate and the netting dates are not
            // refreshed for these reports.
            if(_repNo == 101 || _repNo == 102)
            {
                if (Caller is QuickCalcCtrl)
                {
                    UpdateFieldsQC();
                }
                else if (Caller is EasyInterestTransCtrl)
                {
                    UpdateFieldsEI();
                }
                else
                {
                    this.UpdateFields();
                }

                using(PrepSumRes a = new PrepSumRes(_rr, _IC))
                {
                    a.JurCD = _jurCD;
                    a.NettingOn = _nettingOn;
                    a.RepNo = _repNo;// used to determine if it is a summary or detail report

                    if(a.PrepartData() == true)
                        _rpt = a.dtDet;
                    else
                        AbortReport = true;
                }

                return;
            }

            // Report 490 gets the most settings. Besides the usual flags it receives the caller,
            // comments, sort flag, consolidation flag and the converted run-to date.
            if(_repNo == 490)
            {
                this.prep_modinfo();
                if (Caller is QuickCalcCtrl)
                {
                    UpdateFieldsQC();
                }
                else if (Caller is EasyInterestTransCtrl)
                {
                    UpdateFieldsEI();
                }
                else
                {
                    this.UpdateFields();
                }

                using(PrepActivitySummary a = new PrepActivitySummary(_rr, _IC))
                {
                    a.JurCD = _jurCD;
                    a.NettingOn = _nettingOn;
                    a.RepNo = _repNo;
                    a.Caller = _caller;
                    a.ModNo = _modNo;
                    a.CommentsOn = _comments;
		            a.ConsolidatedOn = _consolidate;
                    a.SubFactors = ShowSort;
                    // _runToDate was set by GetRunMethodAndRunToDate earlier in GetData, so this
                    // line depends on that call order.
                    a.RunTo = DataUtil.IntDateToDateTime(_runToDate);
                    if(a.PrepartData() == true)
                    {
                        // After success the consolidation error and ten totals from the preparer
                        // are copied onto the header row. The property names differ between the
                        // two sides, for example RrevUnder becomes RevisedUnder.
                        _rf.ConsolidateError = a.ConsolidateError;
                        _rf.RevisedUnder = a.RrevUnder;
                        _rf.TransUnder =  a.TrnUnder;
                        _rf.DefInterest = a.DefInt;
                        _rf.RevisedOver = a.RevOver;
                        _rf.TransOver = a.TrnOver;
                        _rf.OverInterest = a.OverInt;
                        _rf.Principle = a.Principal;
                        _rf.Refund = a.RefundAmt;
                        _rf.RevisedTotal = a.RevTotal;
                        _rf.TransTotal = a.TranTotal;

                        _rpt = a.dtDet;
                        // RptTitle is written only on success. For requesters other than
                        // FTDPenalty, SetReportVariables never writes RptTitle, so a failed run
                        // keeps whatever title the row already had.
                        _rf.RptTitle = "490 Activity Summary";
                    }
                    else
                        AbortReport = true;
                }

                return;
            }

            if(_repNo == 510)
            {
                this.prep_modinfo();
                if (Caller is QuickCalcCtrl)
                {
                    UpdateFieldsQC();
                }
                else if (Caller is EasyInterestTransCtrl)
                {
                    UpdateFieldsEI();
                }
                else
                {
                    this.UpdateFields();
                }

                using(PrepSupportRevisedComp a = new PrepSupportRevisedComp(_IC))
                {
                    a.JurCD = _jurCD;
                    a.NettingOn = _nettingOn;
                    a.Caller = _caller;
		            a.ModNo = _modNo;
					a.ConsolidateOn = _consolidate;
                    // AccR is passed through unchanged. For PenalyReports without netting,
                    // CheckReportData validated it in place of the computed tables.
                    a.AccuracyRelatedReport = AccR;
                    // The 510 and 530 titles are written before PrepartData runs, so they are set
                    // even when preparation fails; 490 sets its title only on success.
                    _rf.RptTitle = "510 Support of Revised Comps";

                    if(a.PrepartData() == true)
                    {
                        _rf.ConsolidateError = a.ConsolidateError;
                        _rpt = a.dtDet;
                    }
                    else
                        AbortReport = true;
                }

                return;
            }

            if(_repNo == 530)
            {
                this.prep_modinfo();
                if (Caller is QuickCalcCtrl)
                {
                    UpdateFieldsQC();
                }
                else if (Caller is EasyInterestTransCtrl)
                {
                    UpdateFieldsEI();
                }
                else
                {
                    this.UpdateFields();
                }

                using(PrepAdjustPosition a = new PrepAdjustPosition(_IC))
                {
                    a.JurCD = _jurCD;
                    a.NettingOn = _nettingOn;
                    a.Caller = _caller;
					a.ModNo = _modNo;
					a.ConsolidateOn = _consolidate;

                    //titles here
                    _rf.RptTitle = "530 Adjustments / Positions";

                    if(a.PrepartData() == true)
                    {
                        _rf.ConsolidateError = a.ConsolidateError;
                        // The two section header texts come from the preparer and are copied only
                        // on success.
                        _rf.Sec1_Hdr = a.Sect1_Hdr;
                        _rf.Sec2_Hdr = a.Sect2_Hdr;
                        _rpt = a.dtDet;
                    }
                    else
                        AbortReport = true;
                }

                return;
            }

            // Transcript reports 2002 and 2006 always use UpdateFields and skip prep_modinfo.
            // Whatever the caller, the module must be in DMIModule.Module.
            if(_repNo == 2002 || _repNo == 2006)
            {
                this.UpdateFields();

                using(PrepIncludeExclude a = new PrepIncludeExclude(_IC))
                {
                    a.ModNo = _modNo;
                    a.JurCD = _jurCD;

                    if(a.PrepartData() == true)
                        _rpt = a.dtDet;
                    else
                        AbortReport = true;
                }

                return;
            }

            if(_repNo == 2001)
            {
                this.UpdateFields();

                using(PrepTranDetail a = new PrepTranDetail(_IC))
                {
                    a.ModNo = _modNo;
                    a.JurCD = _jurCD;
                    a.RepNo = _repNo;

                    // ShowFilter comes from the local file defaults row for CurrentFileID, so that
                    // row must exist. The sort column and direction come from SingleModule.
                    a.ShowFilter = _ind.INLocalRW.FileDefaults.FindByIdentifier(_IC.CurrentFileID).ShowFilter;
                    a.SortCode = _IC.SingleModule.SortColumn;
                    a.Comments = _comments;
                    a.ShowSort = ShowSort;
                    a.AscSort = _IC.SingleModule.SortAsc;

                    if(a.PrepartData() == true)
                        _rpt = a.dtDet;
                    else
                        AbortReport = true;
                }

                return;
            }

            // Reports 5000, 5020, 5030 and 5050 run no header routine. Their preparers receive
            // only module, jurisdiction code and report number, and 5020 gets just the module.
            if(_repNo == 5000)
            {
                using(PrepCrossRefReport a = new PrepCrossRefReport(_IC))
                {
                    a.ModNo = _modNo;
                    a.JurCD = _jurCD;
                    a.RepNo = _repNo;

                    if(a.PrepartData() == true)
                        _rpt = a.dtDet;
                    else
                        AbortReport = true;
                }

                return;
            }

            if(_repNo == 5020)
            {
                using(PrepExcessReversalCodes a = new PrepExcessReversalCodes(_IC))
                {
                    a.ModNo = _modNo;
                    if(a.PrepartData() == true)
                        _rpt = a.dtDet;
                    else
                        AbortReport = true;
                }

                return;
            }

            if(_repNo == 5030)
            {
                using(PrepCreditElectTrans a = new PrepCreditElectTrans(_IC))
                {
                    a.ModNo = _modNo;
                    a.JurCD = _jurCD;
                    a.RepNo = _repNo;

                    if(a.PrepartData() == true)
                        _rpt = a.dtDet;
                    else
                        AbortReport = true;
                }

                return;
            }

            if(_repNo == 5050)
            {
                using(PrepQuickCalc a = new PrepQuickCalc(_IC))
                {
                    a.ModNo = _modNo;
                    a.JurCD = _jurCD;
                    a.RepNo = _repNo;

                    if(a.PrepartData() == true)
                        _rpt = a.dtDet;
                    else
                        AbortReport = true;
                }

                return;
            }

            // 2010 and 1001 read RptDet rather than dtDet. Their preparers get no settings from
            // this class; only prep_modinfo's fields on _rf are refreshed.
            if(_repNo == 2010)
            {
                this.prep_modinfo();

                using(PrepModuleComments a = new PrepModuleComments(_IC))
                {
                    if(a.PrepartData() == true)
                        _rpt = a.RptDet;
                    else
                        AbortReport = true;
                }

                return;
            }

            if(_repNo == 1001)
            {
                //Prep Module information.  1001 should have 1 module selected.
                this.prep_modinfo();
                using(PrepTranscriptStatus a = new PrepTranscriptStatus(_IC))
                {
                    if(a.PrepartData() == true)
                        _rpt = a.RptDet;
                    else
                        AbortReport = true;
                }

                return;
            }
        }

        /// <summary>
        ///  This function prepares information for header identifiers.
        /// </summary>
        public void UpdateFields()
        {
            // Both flags are reset first, so a module whose IntNo is in neither interest table
            // shows both features as off.
            hotenabled = false;
            gattenabled = false;

            // Every value is fetched by a fresh FindByModNo call. If no row matches _modNo, the
            // first property access throws NullReferenceException.
            var IntNo = _IC.DMIModule.Module.FindByModNo(_modNo).IntNo;
            var jurCD = _IC.DMIModule.Module.FindByModNo(_modNo).JurCD;

            // The CustInt tables take priority. When an IntNo exists there, the JurInt table is
            // not consulted, even if it also has that number.
            if(_ind.CustInt.DecIntTbls.FindByIntNo(IntNo) != null)
            {
                hotenabled = _ind.CustInt.DecIntTbls.FindByIntNo(IntNo).HdrLCU.Length > 0;
                gattenabled = _ind.CustInt.DecIntTbls.FindByIntNo(IntNo).HdrGATT.Length > 0;
            }
            else if(_ind.JurInt.DecIntTbls.FindByIntNo(IntNo) != null)
            {
                hotenabled = _ind.JurInt.DecIntTbls.FindByIntNo(IntNo).HdrLCU.Length > 0;
                gattenabled = _ind.JurInt.DecIntTbls.FindByIntNo(IntNo).HdrGATT.Length > 0;
            }

            var taxType = _IC.DMIModule.Module.FindByModNo(_modNo).TaxType;
            var modStatus = _IC.DMIModule.Module.FindByModNo(_modNo).ModStatus;
            var gattMeth = _IC.DMIModule.Module.FindByModNo(_modNo).GattMeth;
            var hotMeth = _IC.DMIModule.Module.FindByModNo(_modNo).HotMeth;
            var hotResetMeth = _IC.DMIModule.Module.FindByModNo(_modNo).ResetHot;
            var hotDate = _IC.DMIModule.Module.FindByModNo(_modNo).Hot2DT;
            var txnSOL = _IC.DMIModule.Module.FindByModNo(_modNo).TxnSOL;
            // IDNo and TPName pass through DataUtil masking before they enter Hdr2; the name is
            // found through the TIN table keyed by the module's IDNo.
            var MaskedTin = DataUtil.MaskTin(_IC.DMIModule.Module.FindByModNo(_modNo).IDNo);
            var sJurAbbr = _ind.JurInt.JurisDef.FindByJurCD(_jurCD).Abbr;
            var MaskedTpName = DataUtil.MaskTPName(_IC.DMIModule.TIN.FindByIDNo(_IC.DMIModule.Module.FindByModNo(_modNo).IDNo).TPName);
            // The year is padded to four digits and the month to two, joined by a slash, so month
            // 3 prints as 03.
            var Taxperiod = _IC.DMIModule.Module.FindByModNo(_modNo).TaxYear.ToString().PadLeft(4, '0') + "/" + _IC.DMIModule.Module.FindByModNo(_modNo).TaxMonth.ToString().PadLeft(2, '0');
            var ModDesc = _IC.DMIModule.Module.FindByModNo(_modNo).ModDesc;
            // Example: abbreviation AB, masked ID X and masked name Y give "AB - X Y".
            _rf.Hdr2 = sJurAbbr + " - " + MaskedTin + " " + MaskedTpName;
            // Hdr3 joins the tax type description, then " - " plus ModDesc only when ModDesc is
            // non-empty, then " Tax Period: " and the period text.
            _rf.Hdr3 = _ind.StaticINData.TaxType.FindByTaxType(taxType).sDesc + (ModDesc.Length> 0 ? " - " + ModDesc  : "") +  " Tax Period: " + Taxperiod;
            // Codes map to text only when the feature is enabled. Codes 3 and 2 have their own
            // labels, and every other code, 0 or 1 included, shows the retain-character label. A
            // disabled feature shows N/A whatever the code.
            _rf.GattMeth = gattenabled ? (gattMeth == 3 ? "Super GATT" : gattMeth == 2 ? "Do Not Retain Character (Old)" : "Retain Character (New)") : "N/A";
            _rf.HotMeth = hotenabled ? (hotMeth == 3 ? "Default IRS" : hotMeth == 2 ? "Do Not Retain Character" : "Retain Character") : "N/A";
            // Any reset method other than 1 prints the short date of DateTime.MinValue; only 1
            // converts Hot2DT.
            _rf.Hot2Date = (hotResetMeth != 1 ? DateTime.MinValue.ToShortDateString() : DataUtil.IntDateToDateTime(hotDate).ToShortDateString());
            // TxnSOL equal to 1 replaces the status lookup with fixed text; the QC and EI variants
            // have no such override.
            _rf.ModStat = txnSOL == 1 ? "Txn SOL Control" : _ind.StaticINData.ModStatus.FindByModStat(modStatus).StatDesc;
        }

        /// <summary>
        ///  This function prepares information for header identifiers.
        /// </summary>
        public void UpdateFieldsQC()
        {
            // QuickCalc variant: module fields come from QCModule rows keyed by _modNo. The masked
            // name is still looked up in the DMIModule TIN table by the QC module's IDNo.
            hotenabled = false;
            gattenabled = false;
            
            // When no QCModule table is loaded, it returns with only the flags cleared, leaving
            // the previous header text in _rf.
            if(_IC.QuickCalc.QCModule == null)
                return;
            
            var IntNo = _IC.QuickCalc.QCModule.FindByModNo(_modNo).IntNo; 
            var jurCD = _IC.QuickCalc.QCModule.FindByModNo(_modNo).JurCD;

            if(_ind.CustInt.DecIntTbls.FindByIntNo(IntNo) != null)
            {
                hotenabled = _ind.CustInt.DecIntTbls.FindByIntNo(IntNo).HdrLCU.Length > 0;
                gattenabled = _ind.CustInt.DecIntTbls.FindByIntNo(IntNo).HdrGATT.Length > 0;
            }
            else if(_ind.JurInt.DecIntTbls.FindByIntNo(IntNo) != null)
            {
                hotenabled = _ind.JurInt.DecIntTbls.FindByIntNo(IntNo).HdrLCU.Length > 0;
                gattenabled = _ind.JurInt.DecIntTbls.FindByIntNo(IntNo).HdrGATT.Length > 0;
            }

            var taxType = _IC.QuickCalc.QCModule.FindByModNo(_modNo).TaxType;
            var modStatus = _IC.QuickCalc.QCModule.FindByModNo(_modNo).ModStatus;
            var gattMeth = _IC.QuickCalc.QCModule.FindByModNo(_modNo).GattMeth;
            var hotMeth = _IC.QuickCalc.QCModule.FindByModNo(_modNo).HotMeth;
            var hotResetMeth = _IC.QuickCalc.QCModule.FindByModNo(_modNo).ResetHot;
            var hotDate = _IC.QuickCalc.QCModule.FindByModNo(_modNo).Hot2DT;
            var MaskedTin = DataUtil.MaskTin(_IC.QuickCalc.QCModule.FindByModNo(_modNo).IDNo);
            var sJurAbbr = _ind.JurInt.JurisDef.FindByJurCD(_jurCD).Abbr;
            var MaskedTpName = DataUtil.MaskTPName(_IC.DMIModule.TIN.FindByIDNo(_IC.QuickCalc.QCModule.FindByModNo(_modNo).IDNo).TPName);
            var Taxperiod = _IC.QuickCalc.QCModule.FindByModNo(_modNo).TaxYear.ToString().PadLeft(4, '0') + "/" + _IC.DMIModule.Module.FindByModNo(_modNo).TaxMonth.ToString().PadLeft(2, '0');
            var ModDesc = _IC.DMIModule.Module.FindByModNo(_modNo).ModDesc;
            _rf.Hdr2 = sJurAbbr + " - " + MaskedTin + " " + MaskedTpName;
            _rf.Hdr3 = _ind.StaticINData.TaxType.FindByTaxType(taxType).sDesc + (ModDesc.Length> 0 ? " - " + ModDesc  : "") +  " Tax Period: " + Taxperiod;
            _rf.GattMeth = gattenabled ? (gattMeth == 3 ? "Super GATT" : gattMeth == 2 ? "Do Not Retain Character (Old)" : "Retain Character (New)") : "N/A";
            _rf.HotMeth = hotenabled ? (hotMeth == 3 ? "Default IRS" : hotMeth == 2 ? "Do Not Retain Character" : "Retain Character") : "N/A";
            _rf.Hot2Date = (hotResetMeth != 1 ? DateTime.MinValue.ToShortDateString() : DataUtil.IntDateToDateTime(hotDate).ToShortDateString());
            _rf.ModStat = _ind.StaticINData.ModStatus.FindByModStat(modStatus).StatDesc;
        }

        /// <summary>
        /// Easy interest variant. It reads CalcModule and leaves the name out of Hdr2. Hdr3 is
        /// built from the interest table description instead of a tax type, and ModStat always
        /// comes from the status lookup.
        /// </summary>
        private void UpdateFieldsEI()
        {
            hotenabled = false;
            gattenabled = false;
            
            // This tests the row itself, so a module absent from CalcModule returns early, with
            // the flags cleared, instead of throwing.
            if(_IC.EasyInterestTrans.CalcModule.FindByModNo(_modNo) == null)
                return;
            
            var IntNo = _IC.EasyInterestTrans.CalcModule.FindByModNo(_modNo).IntNo; 
            var jurCD = _IC.EasyInterestTrans.CalcModule.FindByModNo(_modNo).JurCD;

            if(_ind.CustInt.DecIntTbls.FindByIntNo(IntNo) != null)
            {
                hotenabled = _ind.CustInt.DecIntTbls.FindByIntNo(IntNo).HdrLCU.Length > 0;
                gattenabled = _ind.CustInt.DecIntTbls.FindByIntNo(IntNo).HdrGATT.Length > 0;
            }
            else if(_ind.JurInt.DecIntTbls.FindByIntNo(IntNo) != null)
            {
                hotenabled = _ind.JurInt.DecIntTbls.FindByIntNo(IntNo).HdrLCU.Length > 0;
                gattenabled = _ind.JurInt.DecIntTbls.FindByIntNo(IntNo).HdrGATT.Length > 0;
            }

            var taxType = _IC.EasyInterestTrans.CalcModule.FindByModNo(_modNo).TaxType;
            var modStatus = _IC.EasyInterestTrans.CalcModule.FindByModNo(_modNo).ModStatus;
            var gattMeth = _IC.EasyInterestTrans.CalcModule.FindByModNo(_modNo).GattMeth;
            var hotMeth = _IC.EasyInterestTrans.CalcModule.FindByModNo(_modNo).HotMeth;
            var hotResetMeth = _IC.EasyInterestTrans.CalcModule.FindByModNo(_modNo).ResetHot;
            var hotDate = _IC.EasyInterestTrans.CalcModule.FindByModNo(_modNo).Hot2DT;
            var MaskedTin = DataUtil.MaskTin(_IC.EasyInterestTrans.CalcModule.FindByModNo(_modNo).IDNo);
            var sJurAbbr = _ind.JurInt.JurisDef.FindByJurCD(_jurCD).Abbr;
            var Taxperiod = _IC.EasyInterestTrans.CalcModule.FindByModNo(_modNo).TaxYear.ToString().PadLeft(4, '0') + "/" + _IC.EasyInterestTrans.CalcModule.FindByModNo(_modNo).TaxMonth.ToString().PadLeft(2, '0');
            var ModDesc = _IC.EasyInterestTrans.CalcModule.FindByModNo(_modNo).ModDesc;
            _rf.Hdr2 = sJurAbbr + " - " + MaskedTin;
            // The description source is chosen by number, not by the existence test above. IntNo
            // 100001 reads CustInt and 100000 reads JurInt. If the chosen table lacks that number,
            // the sDesc access throws.
            if (IntNo > 100000)
            {
                _rf.Hdr3 = _ind.CustInt.DecIntTbls.FindByIntNo(IntNo).sDesc + " " + (ModDesc.Length > 0 ? " - " + ModDesc : "") + " Tax Period: " + Taxperiod;
            }
            else
            {
                _rf.Hdr3 = _ind.JurInt.DecIntTbls.FindByIntNo(IntNo).sDesc + " " + (ModDesc.Length > 0 ? " - " + ModDesc : "") + " Tax Period: " + Taxperiod;
            }
            _rf.GattMeth = gattenabled ? (gattMeth == 3 ? "Super GATT" : gattMeth == 2 ? "Do Not Retain Character (Old)" : "Retain Character (New)") : "N/A";
            _rf.HotMeth = hotenabled ? (hotMeth == 3 ? "Default IRS" : hotMeth == 2 ? "Do Not Retain Character" : "Retain Character") : "N/A";
            _rf.Hot2Date = (hotResetMeth != 1 ? DateTime.MinValue.ToShortDateString() : DataUtil.IntDateToDateTime(hotDate).ToShortDateString());
            _rf.ModStat = _ind.StaticINData.ModStatus.FindByModStat(modStatus).StatDesc;
        }

        /// <summary>
        /// Fills GattDate and HotDate, and the netting dates for every requester except
        /// EasyInterest. It recomputes hotenabled and gattenabled from the module source that
        /// matches the requester.
        /// </summary>
        private void prep_modinfo()
        {
            hotenabled = false;
            gattenabled = false;

            // Each requester has its own module source: QuickCalc reads DMIModule with an optional
            // override from its header row, EasyInterest reads CalcModule, and all others read
            // DMIModule.
            if (_rr == ReportRequester.QuickCalc)
            {
                var IntNo = _IC.DMIModule.Module.FindByModNo(_modNo).IntNo;

                if (_ind.CustInt.DecIntTbls.FindByIntNo(IntNo) != null)
                {
                    hotenabled = _ind.CustInt.DecIntTbls.FindByIntNo(IntNo).HdrLCU.Length > 0;
                    gattenabled = _ind.CustInt.DecIntTbls.FindByIntNo(IntNo).HdrGATT.Length > 0;
                }
                else if (_ind.JurInt.DecIntTbls.FindByIntNo(IntNo) != null)
                {
                    hotenabled = _ind.JurInt.DecIntTbls.FindByIntNo(IntNo).HdrLCU.Length > 0;
                    gattenabled = _ind.JurInt.DecIntTbls.FindByIntNo(IntNo).HdrGATT.Length > 0;
                }
                // The QuickCalc header row is keyed by _modNo and _IC.QuickCalc.CurrentQCNo. When
                // its OverHG is 1, that row's GATT and LCU settings are shown instead of the
                // module's.
                if (_IC.QuickCalc.QuickCalcHdr.FindByModNoQCNo(_modNo, _IC.QuickCalc.CurrentQCNo).OverHG == 1)
                {
                    // Text is "Gatt is OFF" when GattOn is 0 or the feature is disabled. Otherwise
                    // it is the converted date plus the amount. The format $###,###,##0 rounds to
                    // whole units, so 1234567.4 shows as $1,234,567.
                    _rf.GattDate = _IC.QuickCalc.QuickCalcHdr.FindByModNoQCNo(_modNo, _IC.QuickCalc.CurrentQCNo).GattOn == 0 || !gattenabled ? "Gatt is OFF" : DataUtil.IntDateToDateTime(_IC.QuickCalc.QuickCalcHdr.FindByModNoQCNo(_modNo, _IC.QuickCalc.CurrentQCNo).GattDT).ToShortDateString() + " Amount:  " + _IC.QuickCalc.QuickCalcHdr.FindByModNoQCNo(_modNo, _IC.QuickCalc.CurrentQCNo).GattAmount.ToString("$###,###,##0");
                    _rf.HotDate = _IC.QuickCalc.QuickCalcHdr.FindByModNoQCNo(_modNo, _IC.QuickCalc.CurrentQCNo).HotOn == 0 || !hotenabled ? "LCU Interest is OFF" : DataUtil.IntDateToDateTime(_IC.QuickCalc.QuickCalcHdr.FindByModNoQCNo(_modNo, _IC.QuickCalc.CurrentQCNo).HotDT).ToShortDateString() + " Amount:  " + _IC.QuickCalc.QuickCalcHdr.FindByModNoQCNo(_modNo, _IC.QuickCalc.CurrentQCNo).HotAmount.ToString("$###,###,##0");
                }
                else
                {
                    _rf.GattDate = _IC.DMIModule.Module.FindByModNo(_modNo).GattOn == 0 || !gattenabled ? "Gatt is OFF" : DataUtil.IntDateToDateTime(_IC.DMIModule.Module.FindByModNo(_modNo).GattDT).ToShortDateString() + " Amount:  " + _IC.DMIModule.Module.FindByModNo(_modNo).GattAmount.ToString("$###,###,##0");
                    _rf.HotDate = _IC.DMIModule.Module.FindByModNo(_modNo).HotOn == 0 || !hotenabled ? "LCU Interest is OFF" : DataUtil.IntDateToDateTime(_IC.DMIModule.Module.FindByModNo(_modNo).HotDT).ToShortDateString() + " Amount:  " + _IC.DMIModule.Module.FindByModNo(_modNo).HotAmount.ToString("$###,###,##0");
                }

            }
            else if(_rr == ReportRequester.EasyInterest)
            {
                // Easy interest requests have no override row and read directly from the
                // CalcModule row, which must exist here.
                var IntNo = _IC.EasyInterestTrans.CalcModule.FindByModNo(_modNo).IntNo;

                if(_ind.CustInt.DecIntTbls.FindByIntNo(IntNo) != null)
                {
                    hotenabled = _ind.CustInt.DecIntTbls.FindByIntNo(IntNo).HdrLCU.Length > 0;
                    gattenabled = _ind.CustInt.DecIntTbls.FindByIntNo(IntNo).HdrGATT.Length > 0;
                }
                else if(_ind.JurInt.DecIntTbls.FindByIntNo(IntNo) != null)
                {
                    hotenabled = _ind.JurInt.DecIntTbls.FindByIntNo(IntNo).HdrLCU.Length > 0;
                    gattenabled = _ind.JurInt.DecIntTbls.FindByIntNo(IntNo).HdrGATT.Length > 0;
                }

                _rf.GattDate = _IC.EasyInterestTrans.CalcModule.FindByModNo(_modNo).GattOn == 0 || !gattenabled ? "Gatt is OFF" : DataUtil.IntDateToDateTime(_IC.EasyInterestTrans.CalcModule.FindByModNo(_modNo).GattDT).ToShortDateString() + " Amount:  " + _IC.EasyInterestTrans.CalcModule.FindByModNo(_modNo).GattAmount.ToString("$###,###,##0");
                _rf.HotDate = _IC.EasyInterestTrans.CalcModule.FindByModNo(_modNo).HotOn == 0 || !hotenabled ? "LCU Interest is OFF" : DataUtil.IntDateToDateTime(_IC.EasyInterestTrans.CalcModule.FindByModNo(_modNo).HotDT).ToShortDateString() + " Amount:  " + _IC.EasyInterestTrans.CalcModule.FindByModNo(_modNo).HotAmount.ToString("$###,###,##0");
            }
            else
            {
                // Every requester other than QuickCalc and EasyInterest reads the DMIModule row.
                var IntNo = _IC.DMIModule.Module.FindByModNo(_modNo).IntNo;

                if(_ind.CustInt.DecIntTbls.FindByIntNo(IntNo) != null)
                {
                    hotenabled = _ind.CustInt.DecIntTbls.FindByIntNo(IntNo).HdrLCU.Length > 0;
                    gattenabled = _ind.CustInt.DecIntTbls.FindByIntNo(IntNo).HdrGATT.Length > 0;
                }
                else if (_ind.JurInt.DecIntTbls.FindByIntNo(IntNo) != null)
                {
                    hotenabled = _ind.JurInt.DecIntTbls.FindByIntNo(IntNo).HdrLCU.Length > 0;
                    gattenabled = _ind.JurInt.DecIntTbls.FindByIntNo(IntNo).HdrGATT.Length > 0;
                }

                _rf.GattDate = _IC.DMIModule.Module.FindByModNo(_modNo).GattOn == 0 || !gattenabled ? "Gatt is OFF" : DataUtil.IntDateToDateTime(_IC.DMIModule.Module.FindByModNo(_modNo).GattDT).ToShortDateString() + " Amount:  " + _IC.DMIModule.Module.FindByModNo(_modNo).GattAmount.ToString("$###,###,##0");
                _rf.HotDate = _IC.DMIModule.Module.FindByModNo(_modNo).HotOn == 0 || !hotenabled ? "LCU Interest is OFF" : DataUtil.IntDateToDateTime(_IC.DMIModule.Module.FindByModNo(_modNo).HotDT).ToShortDateString() + " Amount:  " + _IC.DMIModule.Module.FindByModNo(_modNo).HotAmount.ToString("$###,###,##0");
            }

            // Netting dates come from DMIModule for every requester except EasyInterest, QuickCalc
            // included.
            if(_rr != ReportRequester.EasyInterest)
            {
                _rf.NetOver = DataUtil.IntDateToDateTime(_IC.DMIModule.Module.FindByModNo(_modNo).NetOverDT);
                _rf.NetUnder = DataUtil.IntDateToDateTime(_IC.DMIModule.Module.FindByModNo(_modNo).NetUnderDT);
            }
        }

        /// <summary>
        /// Validates in two phases. First it checks that the requester's source tables exist and
        /// are non-empty. Then, for the chosen report, it makes sure the computation output tables
        /// exist, converting them from RunCompsPrimaryOut when empty. Returns false, with
        /// AbortReport set, if either phase fails.
        /// </summary>
        private bool CheckReportData()
        {
            // Cleared on entry, so a failure from an earlier run does not block this one.
            AbortReport = false;
            // Report numbers that, in the branch for the remaining requesters, also need
            // transcripts for the selected module.
            int[] repList = new int[] { 104, 110, 490, 501, 530 };
            int VbResult;
            ComputationCSharpToC _RunComputationCSharpToCObj;

            if(_rr == ReportRequester.QuickCalc)
            {   
                // QuickCalc needs the QC module and transcript tables, at least one DMIModule
                // module and QuickCalc header row, and DMIModule transcripts for every report
                // except 102.
                if(_IC.QuickCalc.QCModule == null ||
                   _IC.QuickCalc.QCTranscripts == null ||
                   _IC.DMIModule.Module.Rows.Count == 0 ||
                   (_repNo != 102 && _IC.DMIModule.Transcript.Rows.Count == 0) ||
                   _IC.QuickCalc.QuickCalcHdr.Rows.Count == 0)
                {
                    AbortReport = true;
                }
            }
            else if(_rr == ReportRequester.EasyInterest)
            {   
                // EasyInterest needs loaded CalcModule and CalcTrans tables, at least one
                // CalcTrans row, and a RunCompsOut object.
                if(_IC.EasyInterestTrans.CalcModule == null ||
                   _IC.EasyInterestTrans.CalcTrans == null ||
                   _IC.EasyInterestTrans.CalcTrans.Count == 0 ||
                   _IC.RunCompsOut == null)
                {
                    AbortReport = true;
                }
            }
            else if(_rr == ReportRequester.MainModule || _rr == ReportRequester.PenalyReports)
            {
                // MainModule and PenalyReports need at least one transcript and one module in
                // DMIModule.
                if(_IC.DMIModule.Transcript.Rows.Count == 0 || _IC.DMIModule.Module.Rows.Count == 0)
                {
                    AbortReport = true;
                }
                    
            }
            else if(_rr == ReportRequester.FTDPenalty)
            {
                // The FTD results each report reads must be non-null: 10, 40, 50 and 110 need
                // regular results and 11 needs optimized results. Other FTD numbers pass this
                // phase and are judged in phase two.
                if(InList(_repNo, new int[] {10,40,50,110} ) && _IC.FTDPenaltyGeneralCtrl.CompRegularResults == null)
                {
                    AbortReport = true;
                }
                else if(_repNo == 11 && _IC.FTDPenaltyGeneralCtrl.CompOptimizedResults == null)
                {
                     AbortReport = true;
                }
                else if(_repNo == 20 || _repNo == 100 || _repNo == 200)
                {
                    //These reports don't require data.
                    AbortReport = false;
                }
            }
            else //Analyze mode
            {
                // The remaining requesters, AccountAnalysis among them, need at least one module
                // row before the per-file checks run.
                if(_IC.DMIModule.Module.Rows.Count == 0)
                {
                    AbortReport = true;
                }

                if(AbortReport == false)
                {
                    //Testing regardless of repNo.
                    foreach(DataRow row in _ind.INLocalRW.NetMods.Select(string.Format("Identifier={0}", _IC.CurrentFileID)))
                    {
                        // The Select filter is built as "Identifier=" plus CurrentFileID, and each
                        // matching row is cast to the typed NetModsRow to read its ModNo.
                        var item = (dsLocalRW.NetModsRow)row;

                        //Abort if one module in the file is missing.
                        if (_IC.DMIModule.Module.FindByModNo(item.ModNo) == null)
                        {
                            AbortReport = true;
                            break;
                        }
                    }     

                    // For example, report 104 with no transcript rows for _modNo aborts here,
                    // while report 1 does not.
                    if(repList.Contains(_repNo) && _IC.DMIModule.Transcript.Select("ModNo = " + _modNo.ToString()).Length == 0)
                        AbortReport = true;
                }
            }

            if(AbortReport)
            {
                return false;
            }

            //Determine whether transcripts are missing.
            bool HasData = false;
            // Phase two: HasData starts false and each branch sets it. A number with no branch, or
            // an FTD number outside the listed ones such as 30, leaves it false and aborts.
            if(_rr == ReportRequester.FTDPenalty)
            {
                if(InList(_repNo, new int[] {10,40,50,110}))
                {
                    // Only the ftdtst_mn row count decides; phase one already ensured the results
                    // object is not null.
                    if(_IC.FTDPenaltyGeneralCtrl.CompRegularResults.ftdtst_mn.Rows.Count == 0)
                        HasData = false;
                    else
                        HasData = true;
                }
                else if(_repNo == 11)
                {
                    if(_IC.FTDPenaltyGeneralCtrl.CompOptimizedResults.ftdtst_mn.Rows.Count == 0)
                        HasData = false;
                    else
                        HasData = true;                    
                }
                else if(_repNo == 20 || _repNo == 100 || _repNo == 200)
                {
                    //These reports should run regardless of data
                    HasData = true;
                }
            }
            else if(_repNo == 1)
            {
                //Turn the RunCompsPrimaryOut cache into DataTables if necessary.
                if(!_nettingOn)
                {
                    // Conversion runs only when the target table is empty, so tables filled by an
                    // earlier report are reused. HasData is then taken from the table itself after
                    // any conversion.
                    if (_IC.RunCompsOut.TRFact.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            // The last argument names the output section to convert. RunCompsOut
                            // is passed by ref, so the call may replace the object held by _IC.
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TRFactOut");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }
                    HasData = _IC.RunCompsOut.TRFact.Rows.Count > 0;
                }
                else if(_nettingOn && _consolidate == false)
                {
                    if (_IC.RunCompsOut.TRFact.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TRFactOut");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }
                    // With netting on, the TRFact table object only has to exist; its row count is
                    // not tested.
                    HasData = _IC.RunCompsOut.TRFact != null;
                }
                else if(_nettingOn && _consolidate)
                {
                    // Consolidated netting reads the 10-suffixed fact table in place of TRFact.
                    if (_IC.RunCompsOut.TRFact10.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TRFact10Out");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }
                    HasData = _IC.RunCompsOut.TRFact10 != null;
                }
            }
            else if(_repNo == 104 || _repNo == 110)
            {
                //Turn the RunCompsPrimaryOut cache into DataTables if necessary.
                if(!_nettingOn)
                {
                    // Reports 104 and 110 without netting need TranRes, TranData and TranTest,
                    // each converted when empty.
                    if (_IC.RunCompsOut.TranRes.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranResOut");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    if (_IC.RunCompsOut.TranData.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranDataOut");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    if (_IC.RunCompsOut.TranTest.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranTestOut");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    // All three tables must have rows; one empty table fails the report.
                    HasData =  _IC.RunCompsOut.TranRes.Count > 0 && _IC.RunCompsOut.TranData.Count > 0 && _IC.RunCompsOut.TranTest.Count > 0;
                }
                else if(_nettingOn && !_consolidate)
                {
                    // The same three tables from the 9 family, for netting without consolidation;
                    // the branch below uses the 10 family for consolidated netting.
                    if (_IC.RunCompsOut.TranRes9.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranRes9Out");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }
                
                    if (_IC.RunCompsOut.TranData9.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranData9Out");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    if (_IC.RunCompsOut.TranTest9.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranTest9Out");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    HasData = _IC.RunCompsOut.TranRes9.Count > 0 && _IC.RunCompsOut.TranData9.Count > 0 && _IC.RunCompsOut.TranTest9.Count > 0;
                }
                else if(_nettingOn && _consolidate)
                {
                    if (_IC.RunCompsOut.TranRes10.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranRes10Out");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    if (_IC.RunCompsOut.TranData10.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranData10Out");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    if (_IC.RunCompsOut.TranTest10.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranTest10Out");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    HasData = _IC.RunCompsOut.TranRes10.Count > 0 && _IC.RunCompsOut.TranData10.Count > 0 && _IC.RunCompsOut.TranTest10.Count > 0;
                }
            }
            else if(_repNo == 101 || _repNo == 102)
            {
                // Summaries live in QSum for QuickCalc and EasyInterest and in TranSum for other
                // requesters. Neither is converted here, so it must already hold rows.
                if(_rr == ReportRequester.QuickCalc || _rr == ReportRequester.EasyInterest)
                    HasData = _IC.RunCompsOut != null && _IC.RunCompsOut.QSum.Rows.Count > 0;
                else
                    HasData = _IC.RunCompsOut != null && _IC.RunCompsOut.TranSum.Rows.Count > 0;

            }
            else if(_repNo == 220)
            {
                //Turn the RunCompsPrimaryOut cache into DataTables if necessary.
                if(!_consolidate)
                {
                    // Report 220 depends only on Consolidate, not on netting. Without
                    // consolidation it reads Moves9; with it, it reads Moves10 and also needs
                    // SumTest.
                    if (_IC.RunCompsOut.Moves9.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "Moves9Out");
                            if (VbResult != 0) HasData = false;
                        }
                    }

                    HasData = _IC.RunCompsOut.Moves9 != null;
                }
                else if(_consolidate)
                {
                    if (_IC.RunCompsOut.Moves10.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "Moves10Out");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }
                    HasData =_IC.RunCompsOut.Moves10 != null && _IC.RunCompsOut.SumTest != null;
                }
            }
            else if(_repNo == 490)
            {
                //Turn the RunCompsPrimaryOut cache into DataTables if necessary.
                if(!_nettingOn)
                {
                    // For 490 without netting, QuickCalc and EasyInterest convert the same four
                    // tables as other requesters. They differ only in whether QSum or TranSum must
                    // exist.
                    if(_rr == ReportRequester.QuickCalc || _rr == ReportRequester.EasyInterest)
                    {
                        if (_IC.RunCompsOut.TranRes.Rows.Count == 0)
                        {
                            using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                            {
                                VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranResOut");
                                if (VbResult != 0)
                                    HasData = false;
                            }
                        }

                        if (_IC.RunCompsOut.TranTest.Rows.Count == 0)
                        {
                            using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                            {
                                VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranTestOut");
                                if (VbResult != 0)
                                    HasData = false;
                            }
                        }

                        if (_IC.RunCompsOut.ModInfo.Rows.Count == 0)
                        {
                            using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                            {
                                VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "ModInfoOut");
                                if (VbResult != 0)
                                    HasData = false;
                            }
                        }
                        // TRFact is converted here as well, though the HasData test below does not
                        // include it.
                        if (_IC.RunCompsOut.TRFact.Count == 0)
                        {
                            using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                            {
                                VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TRFactOut");
                                if (VbResult != 0)
                                    HasData = false;
                            }
                        }

                        HasData = _IC.RunCompsOut.TranRes != null && _IC.RunCompsOut.TranTest != null && _IC.RunCompsOut.QSum != null && _IC.RunCompsOut.ModInfo != null;
                    }
                    else
                    {
                        if (_IC.RunCompsOut.TranRes.Rows.Count == 0)
                        {
                            using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                            {
                                VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranResOut");
                                if (VbResult != 0)
                                    HasData = false;
                            }
                        }

                        if (_IC.RunCompsOut.TranTest.Rows.Count == 0)
                        {
                            using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                            {
                                VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranTestOut");
                                if (VbResult != 0)
                                    HasData = false;
                            }
                        }

                        if (_IC.RunCompsOut.ModInfo.Rows.Count == 0)
                        {
                            using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                            {
                                VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "ModInfoOut");
                                if (VbResult != 0)
                                    HasData = false;
                            }
                        }
                        if (_IC.RunCompsOut.TRFact.Count == 0)
                        {
                            using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                            {
                                VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TRFactOut");
                                if (VbResult != 0)
                                    HasData = false;
                            }
                        }

                        HasData = _IC.RunCompsOut.TranRes != null && _IC.RunCompsOut.TranTest != null && _IC.RunCompsOut.TranSum != null && _IC.RunCompsOut.ModInfo != null;
                    }
                }
                else if(_nettingOn && !_consolidate)
                {
                    // Netting without consolidation uses the 9 tables plus Moves9, and converts
                    // the plain ModInfo and TRFact as well.
                    if (_IC.RunCompsOut.TranRes9.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranRes9Out");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    if (_IC.RunCompsOut.TranTest9.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranTest9Out");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    if (_IC.RunCompsOut.Moves9.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "Moves9Out");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    if (_IC.RunCompsOut.ModInfo.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "ModInfoOut");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }
                    if (_IC.RunCompsOut.TRFact.Count == 0)
                    { 
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TRFactOut");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    HasData = _IC.RunCompsOut.TranRes9 != null && _IC.RunCompsOut.TranTest9 != null && _IC.RunCompsOut.Moves9 != null && _IC.RunCompsOut.ModInfo != null;
                }
                else if(_nettingOn && _consolidate)
                {
                    // Consolidated netting mixes families: TranRes10, TranTest10 and Moves10
                    // alongside TranSum9, plus the plain ModInfo and TRFact.
                    if (_IC.RunCompsOut.TranRes10.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranRes10Out");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    if (_IC.RunCompsOut.TranTest10.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranTest10Out");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    if (_IC.RunCompsOut.TranSum9.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranSum9Out");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    if (_IC.RunCompsOut.Moves10.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "Moves10Out");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    if (_IC.RunCompsOut.ModInfo.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "ModInfoOut");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }
                    if (_IC.RunCompsOut.TRFact.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TRFactOut");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    HasData = _IC.RunCompsOut.TranRes10 != null && _IC.RunCompsOut.TranTest10 != null && _IC.RunCompsOut.TranSum9 != null && _IC.RunCompsOut.Moves10 != null && _IC.RunCompsOut.ModInfo != null;
                }
            }
            else if(_repNo == 500 || _repNo == 501)
            {
                //Turn the RunCompsPrimaryOut cache into DataTables if necessary
                if(!_nettingOn)
                {
                    // For reports 500 and 501 without netting, QuickCalc needs QSum. Every other
                    // requester, EasyInterest included, needs TranSum.
                    if(_rr == ReportRequester.QuickCalc)
                    {
                        if (_IC.RunCompsOut.TranRes.Rows.Count == 0)
                        {
                            using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                            {
                                VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranResOut");
                                if (VbResult != 0)
                                    HasData = false;
                            }
                        }

                        if (_IC.RunCompsOut.TranTest.Rows.Count == 0)
                        {
                            using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                            {
                                VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranTestOut");
                                if (VbResult != 0)
                                    HasData = false;
                            }
                        }

                        if (_IC.RunCompsOut.ModInfo.Rows.Count == 0)
                        {
                            using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                            {
                                VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "ModInfoOut");
                                if (VbResult != 0)
                                    HasData = false;
                            }
                        }

                        HasData = _IC.RunCompsOut.TranRes != null && _IC.RunCompsOut.TranTest != null && _IC.RunCompsOut.QSum != null && _IC.RunCompsOut.ModInfo != null;
                    }
                    else
                    {
                        if (_IC.RunCompsOut.TranRes.Rows.Count == 0)
                        {
                            using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                            {
                                VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranResOut");
                                if (VbResult != 0)
                                    HasData = false;
                            }
                        }

                        if (_IC.RunCompsOut.TranTest.Rows.Count == 0)
                        {
                            using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                            {
                                VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranTestOut");
                                if (VbResult != 0)
                                    HasData = false;
                            }
                        }

                        if (_IC.RunCompsOut.ModInfo.Rows.Count == 0)
                        {
                            using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                            {
                                VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "ModInfoOut");
                                if (VbResult != 0)
                                    HasData = false;
                            }
                        }

                        HasData = _IC.RunCompsOut.TranRes != null && _IC.RunCompsOut.TranTest != null && _IC.RunCompsOut.TranSum != null && _IC.RunCompsOut.ModInfo != null;
                    }
                }
                else if(_nettingOn && !_consolidate)
                {
                    // With netting, no summary table is converted in this report's branches.
                    // TranSum9, and SumTest for consolidation, must already exist for the check to
                    // pass.
                    if (_IC.RunCompsOut.TranRes9.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranRes9Out");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    if (_IC.RunCompsOut.TranTest9.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranTest9Out");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    if (_IC.RunCompsOut.ModInfo.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "ModInfoOut");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    HasData = _IC.RunCompsOut.TranRes9 != null && _IC.RunCompsOut.TranTest9 != null && _IC.RunCompsOut.TranSum9 != null && _IC.RunCompsOut.ModInfo != null;
                }
                else if(_nettingOn && _consolidate)
                {
                    if (_IC.RunCompsOut.TranRes10.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranRes10Out");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    if (_IC.RunCompsOut.TranTest10.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranTest10Out");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    if (_IC.RunCompsOut.ModInfo.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "ModInfoOut");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    HasData = _IC.RunCompsOut.TranRes10 != null && _IC.RunCompsOut.TranTest10 != null && _IC.RunCompsOut.SumTest != null && _IC.RunCompsOut.TranSum9 != null && _IC.RunCompsOut.ModInfo != null;
                }
            }
            else if(_repNo == 510)
            {
                //Turn the RunCompsPrimaryOut cache into DataTables if necessary
                if(!_nettingOn)
                {
                    // PenalyReports without netting takes its data from AccR, so AccR must be set.
                    // The LINQ Count() calls also need each pen_ source to be non-null.
                    if (_rr == ReportRequester.PenalyReports)
                    {
                        HasData = _accR.pen_tranres.Count() > 0 && _accR.pen_trandata.Count() > 0 && _accR.pen_trantest.Count() > 0;
                    }
                    else
                    {
                        if (_IC.RunCompsOut.TranRes.Rows.Count == 0)
                        {
                            using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                            {
                                VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranResOut");
                                if (VbResult != 0)
                                    HasData = false;
                            }
                        }

                        if (_IC.RunCompsOut.TranData.Rows.Count == 0)
                        {
                            using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                            {
                                VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranDataOut");
                                if (VbResult != 0)
                                    HasData = false;
                            }
                        }

                        if (_IC.RunCompsOut.TranTest.Rows.Count == 0)
                        {
                            using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                            {
                                VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranTestOut");
                                if (VbResult != 0)
                                    HasData = false;
                            }
                        }
                        HasData = _IC.RunCompsOut.TranRes != null && _IC.RunCompsOut.TranData != null && _IC.RunCompsOut.TranTest != null;
                    }
                }
                // This is a separate if rather than else-if. The netting conditions do not
                // overlap, so at most one of these blocks runs.
                if(_nettingOn && !_consolidate)
                {
                    if (_IC.RunCompsOut.TranRes9.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranRes9Out");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    if (_IC.RunCompsOut.TranData9.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranData9Out");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    if (_IC.RunCompsOut.TranTest9.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranTest9Out");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    HasData = _IC.RunCompsOut.TranRes9 != null && _IC.RunCompsOut.TranData9 != null && _IC.RunCompsOut.TranTest9 != null;
                }
                else if(_nettingOn && _consolidate)
                {
                    if (_IC.RunCompsOut.TranRes10.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranRes10Out");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    if (_IC.RunCompsOut.TranData10.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranData10Out");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    if (_IC.RunCompsOut.TranTest10.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranTest10Out");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    HasData = _IC.RunCompsOut.TranRes10 != null && _IC.RunCompsOut.TranData10 != null && _IC.RunCompsOut.TranTest10 != null && _IC.RunCompsOut.SumTest != null;
                }
            }
            else if(_repNo == 530)
            {
                //Turn the RunCompsPrimaryOut cache into DataTables if necessary
                if(!_nettingOn)
                {
                    // Report 530 without netting needs only TranRes and ModInfo.
                    if (_IC.RunCompsOut.TranRes.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranResOut");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    if (_IC.RunCompsOut.ModInfo.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "ModInfoOut");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    HasData = _IC.RunCompsOut.TranRes != null && _IC.RunCompsOut.ModInfo != null;
                }
                if(_nettingOn && !_consolidate)
                {
                    if (_IC.RunCompsOut.TranRes9.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranRes9Out");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    if (_IC.RunCompsOut.Moves9.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "Moves9Out");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    if (_IC.RunCompsOut.ModInfo.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "ModInfoOut");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }
                    HasData = _IC.RunCompsOut.TranSum9 != null && _IC.RunCompsOut.Moves9 != null && _IC.RunCompsOut.ModInfo != null;
                }
                else if(_nettingOn && _consolidate)
                {
                    if (_IC.RunCompsOut.TranRes10.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "TranRes10Out");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    if (_IC.RunCompsOut.Moves10.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "Moves10Out");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    if (_IC.RunCompsOut.ModInfo.Rows.Count == 0)
                    {
                        using (_RunComputationCSharpToCObj = new ComputationCSharpToC())
                        {
                            VbResult = _RunComputationCSharpToCObj.ConvertStringToTable(_IC.RunCompsPrimaryOut, ref _IC.RunCompsOut, "ModInfoOut");
                            if (VbResult != 0)
                                HasData = false;
                        }
                    }

                    HasData = _IC.RunCompsOut.TranRes10 != null && _IC.RunCompsOut.Moves10 != null && _IC.RunCompsOut.SumTest != null && _IC.RunCompsOut.ModInfo != null;
                }
            }
            else if(_repNo == 2001 || _repNo == 2002 || _repNo == 2006)
            {
                // These transcript reports need at least one transcript row for the module; the
                // filter is built as "ModNo=" plus the number.
                if(_IC.DMIModule.Transcript.Select("ModNo=" + _modNo.ToString()).Length > 0)
                    HasData = true;
            }
            else if(_repNo == 5000 || _repNo == 5020 || _repNo == 5030)
            {
                if(_IC.DMIModule.Transcript.Select("ModNo=" + _modNo.ToString()).Length > 0)
                    HasData = true;
            }
            else if (_repNo == 5050)
            {
                // Report 5050 reads quick calc transcripts and tests the table for null first, so
                // an unloaded QC set fails the check without throwing.
                if (_IC.QuickCalc.QCTranscripts != null && _IC.QuickCalc.QCTranscripts.Select("ModNo=" + _modNo.ToString()).Length > 0)
                    HasData = true;
            }
            else if(_repNo == 1001 || _repNo == 2010)
            {
                // Reports 1001 and 2010 need only some module row to be loaded.
                if(_IC.DMIModule.Module.Count > 0)
                    HasData = true;
            }

            if(!HasData)
            {
                AbortReport = true;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies the run method number and the integer run-to date from the requester's own
        /// settings. Every path returns true, so GetData never stops at this step.
        /// </summary>
        private bool GetRunMethodAndRunToDate()
        {
            if(_rr == ReportRequester.QuickCalc)
            {
                _runMeth = _IC.QuickCalc.RunMethod;
                _runToDate = _IC.QuickCalc.RunToDate;
            }
            else if(_rr == ReportRequester.MainModule)
            {
                _runMeth = _IC.SingleModule.RMNo;
                _runToDate = _IC.SingleModule.RunToDate;
            }
            else if(_rr == ReportRequester.EasyInterest)
            {
                _runMeth = _IC.EasyInterestModule.RMNo;
                _runToDate = _IC.EasyInterestTrans.RunToDate;
            }
            else if(_rr == ReportRequester.PenalyReports)
            {
                 // PenalyReports reads the method from AccRSelectPenalty and the date from
                 // AccRPenaltyDetail.
                 _runMeth = _IC.AccRSelectPenalty._arp.RMNo;
                 _runToDate = _IC.AccRPenaltyDetail.IntRunTo;
            }
            else if(_rr == ReportRequester.AccountAnalysis)
            {
                // AccountAnalysis takes the method from the JurisDef row for the module's own
                // JurCD, not from the JurCD property.
                _runMeth = _ind.JurInt.JurisDef.FindByJurCD(_IC.DMIModule.Module.FindByModNo(_modNo).JurCD).RMNo;
                _runToDate = _IC.AccountAnalysis.RunToDate;
            }
            else if(_rr == ReportRequester.FTDPenalty)
            {
                // FTDPenalty has no method setting and uses 1. SetReportVariables does not look up
                // a description for FTD runs.
                _runMeth = 1;
                _runToDate = _IC.FTDPenaltyGeneralCtrl.RunToDate;
            }
            else
            {
                // Every requester not named above uses the MultiModuleProcessing settings.
                _runMeth = _IC.MultiModuleProcessing.RMNo;
                _runToDate = _IC.MultiModuleProcessing.RunToDate;
            }

            return true;
        }

        /// <summary>
        /// Writes the report title, Hdr1 and run settings onto _rf, and Hdr2 for FTD. The client
        /// name comes from the FileInfo row for the file's version. When _rf is null it only
        /// determines the version. Returns true on every path.
        /// </summary>
        private bool SetReportVariables()
        {
            int major;
            // Only DMIGeneral may be null here; when it is, or FileInfo has no rows, major falls
            // back to the singleton's NVersion.
            var FIRow = _IC.DMIGeneral?.FileInfo.Rows;

            if (null != FIRow && FIRow.Count > 0)
            {
                // The first FileInfo row's nVersion becomes the key for the FindBynVersion lookups
                // of ClientName below.
                major = (int)FIRow[0]["nVersion"];
            }
            else
            {
                major = _ind.NVersion;
            }

            if (null != _rf)
            {
                _rf.RepNo = _repNo;
                _rf.ModNo = _modNo;
                if (_rr == ReportRequester.FTDPenalty)
                {
                    // FTD titles are fixed strings per report number; numbers without a case, such
                    // as 201, get an empty title.
                    switch (_repNo)
                    {
                        case 10:
                            _rf.RptTitle = "Failure to Deposit Penalty";
                            break;
                        case 11:
                            _rf.RptTitle = "Optimized FTD Penalty Calculation";
                            break;
                        case 20:
                            _rf.RptTitle = "Explanation Codes List";
                            break;
                        case 30:
                            _rf.RptTitle = "Pen Calc & Codes List";
                            break;
                        case 40:
                            _rf.RptTitle = "CP 568 Letter";
                            break;
                        case 50:
                            _rf.RptTitle = "CP 207 Letter";
                            break;
                        case 100:
                            _rf.RptTitle = "Optimized Designation Letter";
                            break;
                        case 110:
                            _rf.RptTitle = "FTD Credit Designations Report";
                            break;
                        case 200:
                            _rf.RptTitle = "IRS Form";
                            break;
                        default:
                            _rf.RptTitle = "";
                            break;
                    }

                    // Example: title "CP 568 Letter" with client name C becomes "CP 568 Letter -
                    // C", or just the title when the name is empty. Report 110 adds a "Form"
                    // prefix with the number chosen from PenaltyNo.
                    if (_repNo != 110)
                        _rf.Hdr1 = _rf.RptTitle + (_IC.DMIGeneral.FileInfo.FindBynVersion(major).ClientName.Length > 0 ? " - " + _IC.DMIGeneral.FileInfo.FindBynVersion(major).ClientName : "");
                    else
                        _rf.Hdr1 = "Form " + (_IC.FTDPenaltyGeneralCtrl.PenaltyNo == 104001 ? "941 " : (_IC.FTDPenaltyGeneralCtrl.PenaltyNo == 104002 ? "943 " : "945 ")) + _rf.RptTitle + (_IC.DMIGeneral.FileInfo.FindBynVersion(major).ClientName.Length > 0 ? " - " + _IC.DMIGeneral.FileInfo.FindBynVersion(major).ClientName : "");

                    // The module row comes from ModNo and must exist, because the tax period text
                    // reads its year, month and description.
                    var mod = _IC.DMIModule.Module.FindByModNo(ModNo);

                    // Both layouts use the masked TIN and TINDesc, the year with a two-digit
                    // month, and a trimmed ModDesc when non-empty. Only reports other than 110
                    // insert the form label here, since 110 already carries it in Hdr1.
                    if (_repNo == 110)
                        _rf.Hdr2 = DataUtil.MaskTin(_IC.FTDPenaltyGeneralCtrl.TIN).Trim() + " " + DataUtil.MaskTPName(_IC.FTDPenaltyGeneralCtrl.TINDesc).Trim() +
                                   " Tax Period: " + mod.TaxYear + "/" + mod.TaxMonth.ToString().PadLeft(2, '0') + (mod.ModDesc.Trim().Length > 0 ? " - " + mod.ModDesc.Trim() : "");
                    else
                        _rf.Hdr2 = DataUtil.MaskTin(_IC.FTDPenaltyGeneralCtrl.TIN).Trim() + " " + DataUtil.MaskTPName(_IC.FTDPenaltyGeneralCtrl.TINDesc).Trim() +
                                   "  " + (_IC.FTDPenaltyGeneralCtrl.PenaltyNo == 104001 ? "Form 941" : (_IC.FTDPenaltyGeneralCtrl.PenaltyNo == 104002 ? "Form 943" : "Form 945")) +
                                   " Tax Period: " + mod.TaxYear + "/" + mod.TaxMonth.ToString().PadLeft(2, '0') + (mod.ModDesc.Trim().Length > 0 ? " - " + mod.ModDesc.Trim() : "");

                    // FTD converts the run-to date through DataUtil; the other requesters parse
                    // its digits directly.
                    _rf.RunTo = DataUtil.IntDateToDateTime(_runToDate);
                }
                else if (_rr == ReportRequester.EasyInterest)
                {
                    // EasyInterest appends its own ReportHeader text instead of the client name.
                    _rf.Hdr1 = _ind.StaticINData.ReportList.FindByRepRec(_repNo).RepName + (_IC.EasyInterestModule.ReportHeader.Length > 0 ? " - " + _IC.EasyInterestModule.ReportHeader : "");
                    _rf.NettingOn = _nettingOn;
                    _rf.CommentsOn = _comments;
                    // The integer is parsed as digits: the first four give the year, the next two
                    // the month and the last two the day. Fewer than eight digits makes Substring
                    // throw.
                    _rf.RunTo = new System.DateTime(Convert.ToInt32(_runToDate.ToString().Substring(0, 4)), Convert.ToInt32(_runToDate.ToString().Substring(4, 2)), Convert.ToInt32(_runToDate.ToString().Substring(6, 2)));
                    // FindByRMNo must find the method set by GetRunMethodAndRunToDate, or the
                    // sDesc access throws.
                    _rf.RunMeth = _ind.AvailableRunMeths.FindByRMNo(_runMeth).sDesc;
                    _rf.PrintHead = _printParams;
                }
                else if (_rr == ReportRequester.QuickCalc)
                {
                    string sRunSetDesc = _IC.QuickCalc.QuickCalcHdr.FindByModNoQCNo(_modNo, _IC.QuickCalc.CurrentQCNo).RunSetDesc;
                    // QuickCalc titles begin with the bracketed run set description, except for
                    // report 5050. Run set R, report name N and client C give "[QCalcs: R] N - C".
                    _rf.Hdr1 = (_repNo != 5050 ? "[QCalcs: " + sRunSetDesc + "] " : "") + _ind.StaticINData.ReportList.FindByRepRec(_repNo).RepName + (_IC.DMIGeneral.FileInfo.FindBynVersion(major).ClientName.Length > 0 ? " - " + _IC.DMIGeneral.FileInfo.FindBynVersion(major).ClientName : "");
                    _rf.NettingOn = _nettingOn;
                    _rf.CommentsOn = _comments;
                    _rf.RunTo = new System.DateTime(Convert.ToInt32(_runToDate.ToString().Substring(0, 4)), Convert.ToInt32(_runToDate.ToString().Substring(4, 2)), Convert.ToInt32(_runToDate.ToString().Substring(6, 2)));
                    _rf.RunMeth = _ind.AvailableRunMeths.FindByRMNo(_runMeth).sDesc;
                    _rf.PrintHead = _printParams;
                }
                else
                {
                    // Reports 2001 and 2002 put only the client name in Hdr1. Every other report,
                    // 2006 included, uses the report name, plus " - " and the client name when
                    // that name is non-empty.
                    _rf.Hdr1 = (_repNo == 2002 || _repNo == 2001 ? _IC.DMIGeneral.FileInfo.FindBynVersion(major).ClientName : _ind.StaticINData.ReportList.FindByRepRec(_repNo).RepName + (_IC.DMIGeneral.FileInfo.FindBynVersion(major).ClientName.Length > 0 ? " - " + _IC.DMIGeneral.FileInfo.FindBynVersion(major).ClientName : ""));
                    _rf.NettingOn = _nettingOn;
                    _rf.CommentsOn = _comments;
                    _rf.RunTo = new System.DateTime(Convert.ToInt32(_runToDate.ToString().Substring(0, 4)), Convert.ToInt32(_runToDate.ToString().Substring(4, 2)), Convert.ToInt32(_runToDate.ToString().Substring(6, 2)));
                    _rf.RunMeth = _ind.AvailableRunMeths.FindByRMNo(_runMeth).sDesc;
                    _rf.PrintHead = _printParams;
                }
            }
            return true;
        }

        /// <summary>
        /// Membership test through the array's IList view; it gives the same answer as the LINQ
        /// Contains used for repList.
        /// </summary>
        private bool InList(int item, int[] list)
        {
            return ((System.Collections.IList)list).Contains(item);
        }

        #endregion
    }
}
