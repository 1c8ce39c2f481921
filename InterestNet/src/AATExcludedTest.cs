/*
 * For each module number in the module list, this runs a set of checks over the module's
 * transcript rows and builds a single report table. Each module gets one summary row, with RepCode
 * 1 and five test columns that start as "Pass". Each check flips its column to "FAIL" and adds
 * detail rows (RepCode 2) through postdetails. Those detail rows are built in a cloned table and
 * merged in after the summary row. A final pass numbers the detail rows of each module. The table
 * then goes to SetReportRun along with header text and the report file path, and the report is
 * run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using System.Data;

using TypedDataSets;

using ReportingUtils;

namespace InterestNet
{
    /// <summary>
    /// Runs the AAT Excluded Transaction Test, writes the results to a Report object and displays the report. 
    /// </summary>
    public class AATExcludedTest : IDisposable
    {
        #region IDisposable Support
        /// <summary>
        /// Set by Dispose(bool) on its first call, so later calls to Dispose or the finalizer
        /// change nothing.
        /// </summary>
        private bool disposed = false;  // To detect redundant calls
        /// <summary>
        /// Supplies the module and transcript data (DMIModule), the file info used for the client
        /// name, and the main form handed to the report runner.
        /// </summary>
        private IntNetCtrls _IC;
        /// <summary>
        /// Application-wide singleton that provides the static lookup tables (TaxType, TranCode),
        /// the root folder for the report file and the version string.
        /// </summary>
        private InterestNetSingleton.IntNetAppObj _ind;
        private RunColumn _run;
        private Panel _pnlOpt;
        /// <summary>
        /// Module numbers are processed in list order. The list must be assigned before RunTool,
        /// because a null list makes its first foreach throw NullReferenceException.
        /// </summary>
        private List<int> _moduleList;
        private int _runTo;
        #endregion


        /// <summary>
        /// Keeps the caller's control object and fetches the singleton once, so RunTool can use
        /// both for every module.
        /// </summary>
        public AATExcludedTest(IntNetCtrls IC)
        {
            _IC = IC;
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
        }

        #region IDisposable Members

        // Counterpart (and called by) the Finalize method.
        public void Dispose()
        {
            // Runs the shared cleanup with disposing set to true, then suppresses finalization so
            // the finalizer does not repeat it.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// dispose of this class
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls harmless. The object owns no resources of its
            // own here, so the only work is setting the flag.
            if (!disposed)
            {
                // not neccessary to call dispose on the _IC.MainFrm.Parent as we do not own this object
                disposed = true;
            }
        }

        /// <summary>
        /// destructor for the AAT Excluded test object
        /// </summary>
        ~AATExcludedTest()
        {
            // Passes false because other managed objects may already be finalized at this point.
            // Dispose(bool) only sets the flag either way.
            Dispose(false);
        }
        #endregion


        /// <summary>
        /// define the getter/setter for the Run object
        /// </summary>
        public RunColumn Run
        {
            get { return _run; }
            set { _run = value; }
        }

        /// <summary>
        /// define the getter/setter for the Options panel object
        /// </summary>
        public Panel PnlOpt
        {
            get { return _pnlOpt; }
            set { _pnlOpt = value; }
        }

        /// <summary>
        /// define the getter/setter for the module list
        /// </summary>
        public List<int> ModuleList
        {
            // RunTool reads this list twice: once to run the checks and once to number the detail
            // rows.
            get { return _moduleList; }
            set { _moduleList = value; }
        }

        /// <summary>
        ///define the getter/setter for the _runTo of this class
        /// </summary>
        public int RunTo
        {
            get { return _runTo; }
            set { _runTo = value; }
        }

        /// <summary>
        /// Run the AAT Excluded Transaction Test.
        /// </summary>
        /// <returns>True for success, otherwise false</returns>
        public bool RunTool()
        {
            // Summary and detail rows share this one schema. Detail tables are cloned from it
            // (same columns, same TableName "1"), so Merge appends their rows back into this
            // table.
            DataTable dtResultsPrint = new DataTable();
            dtResultsPrint.TableName = "1";
            // RptLink is 1 on every row. RepCode separates module summary rows (1) from failure
            // detail rows (2).
            dtResultsPrint.Columns.Add("RptLink", typeof(int));
            dtResultsPrint.Columns.Add("RepCode", typeof(int));
            dtResultsPrint.Columns.Add("Code2Cnt", typeof(int));
            dtResultsPrint.Columns.Add("Code2Tot", typeof(int));
            dtResultsPrint.Columns.Add("rec_mod", typeof(int));
            dtResultsPrint.Columns.Add("id_no", typeof(string));
            dtResultsPrint.Columns.Add("taxtype", typeof(int));
            dtResultsPrint.Columns.Add("ctaxtype", typeof(string));
            dtResultsPrint.Columns.Add("yrmon", typeof(string));
            dtResultsPrint.Columns.Add("moddesc", typeof(string));
            dtResultsPrint.Columns.Add("zero_test", typeof(string));
            dtResultsPrint.Columns.Add("sameday_test", typeof(string));
            dtResultsPrint.Columns.Add("diffday_test", typeof(string));
            dtResultsPrint.Columns.Add("int_test", typeof(string));
            dtResultsPrint.Columns.Add("replaced_test", typeof(string));
            dtResultsPrint.Columns.Add("ErrCode", typeof(string));
            dtResultsPrint.Columns.Add("TranCode", typeof(int));
            dtResultsPrint.Columns.Add("IdNum", typeof(int));
            dtResultsPrint.Columns.Add("TranDate", typeof(int));
            dtResultsPrint.Columns.Add("Amount", typeof(double));
            dtResultsPrint.Columns.Add("SuspDate", typeof(int));
            dtResultsPrint.Columns.Add("AdjDate", typeof(int));
            dtResultsPrint.Columns.Add("Comment", typeof(string));

            dsModule.ModuleRow drMod;

            string idno;
            int taxtype;
            string ctaxtype;
            string yrmon;
            string moddesc;
            DataRow drToAdd;
            DataTable dtResultsDetail;
            dsModule.TranscriptRow dr;

            // Walk through the modules.
            foreach (int mod in _moduleList)
            {
                // An unknown module number stops the whole run: a message is shown and false is
                // returned, so no report is produced even if earlier modules were already checked.
                drMod = _IC.DMIModule.Module.FindByModNo(mod);
                if (drMod == null)
                {
                    MessageBox.Show("recmod = " + Convert.ToString(mod) + "NOT FOUND!");
                    return false;
                }
                idno = drMod.IDNo;
                taxtype = drMod.TaxType;
                ctaxtype = _ind.StaticINData.TaxType.FindByTaxType(taxtype).sDesc;
                // Builds the year and a two-digit month, for example year Y with TaxMonth 3 gives
                // "Y/03".
                yrmon = drMod.TaxYear.ToString() + "/" + drMod.TaxMonth.ToString().PadLeft(2, '0');
                moddesc = drMod.ModDesc;

                // The summary row starts with every test at "Pass" and zero or empty detail
                // fields. It is added to the table only after all checks for the module have run.
                drToAdd = dtResultsPrint.NewRow();
                drToAdd["RptLink"] = 1;
                drToAdd["RepCode"] = 1;
                drToAdd["Code2Cnt"] = 0;
                drToAdd["Code2Tot"] = 0;
                drToAdd["rec_mod"] = mod;
                drToAdd["id_no"] = idno;
                drToAdd["taxtype"] = taxtype;
                drToAdd["ctaxtype"] = ctaxtype;
                drToAdd["yrmon"] = yrmon;
                drToAdd["moddesc"] = moddesc;
                drToAdd["zero_test"] = "Pass";       // Result of zero exclusion test. 
                drToAdd["sameday_test"] = "Pass";    // Result of sameday exclusion test. 
                drToAdd["diffday_test"] = "Pass";    // Result of differentday exclusion test. 
                drToAdd["int_test"] = "Pass";        // Result of interest exclusion test. 
                drToAdd["replaced_test"] = "Pass";   // Result of replacement test.
                drToAdd["ErrCode"] = "";             // param for posting details: text descriptor of which check failed first
                drToAdd["TranCode"] = 0;             // param for posting details: transaction code 
                drToAdd["IdNum"] = 0;                // param for posting details: RefNo 
                drToAdd["TranDate"] = 0;             // param for posting details: tran date
                drToAdd["Amount"] = 0;               // param for posting details: transaction amount
                drToAdd["SuspDate"] = 0;             // param for posting details: suspend date
                drToAdd["AdjDate"] = 0;              //param for posting details: adjusted date
                drToAdd["Comment"] = "";             // param for more information about failure 
                dtResultsDetail = new DataTable();  //init to  empty table not null

                // Clone copies the columns and table name without any rows, so this module's
                // detail rows can be merged into dtResultsPrint later.
                dtResultsDetail = dtResultsPrint.Clone();
                // A module with no transcript rows gets its all-Pass summary row and no checks are
                // run.
                if (_IC.DMIModule.Transcript.Select("ModNo=" + mod.ToString()).Length == 0)
                {
                    dtResultsPrint.Rows.Add(drToAdd);
                }
                else
                {
                    // Copies only this module's transcript rows into a typed table, so every later
                    // Select, Compute and loop sees just this module.
                    dsModule.TranscriptDataTable dtTran = new dsModule.TranscriptDataTable();

                    foreach (DataRow trow in _IC.DMIModule.Transcript.Select("ModNo=" + mod.ToString()))
                    {
                        dr = (dsModule.TranscriptRow)trow;
                        dtTran.ImportRow(dr);
                    }
                    dtTran.AcceptChanges();


                    foreach (dsModule.TranscriptRow txnrow in dtTran)
                    {
                        // Test A: a row excluded with code 104 must have an amount that
                        // CompareDoubles treats as zero. Every offending row gets its own "[A]"
                        // detail row.
                        if (txnrow.Excluded == 1 && txnrow.ExcludeCD == 104 && DataUtil.CompareDoubles(txnrow.TxnAMT, 0) == false)
                        {
                            drToAdd["zero_test"] = "FAIL";
                            postdetails(ref dtResultsDetail, "[A]", txnrow, drToAdd, "Non-zero amount excluded with exclude code 104");
                        }

                    }
                    // Anonymous-type instances compare by property values, so Distinct leaves one
                    // entry per transaction date.
                    var distinctDates = dtTran.Select(txnrow => new
                    {
                        txnrow.TxnDT
                    })
                    .Distinct();

                    foreach (var item in distinctDates)
                    {
                        Int32 currDate = item.TxnDT;
                        // Test B, per date: the negative and positive amounts excluded with code
                        // 102 are summed separately.
                        object sum1 = dtTran.Compute("SUM(TxnAMT)", "TxnAMT<0 AND excluded = 1 AND excludeCD=102 AND TxnDT=" + item.TxnDT);
                        object sum2 = dtTran.Compute("SUM(TxnAMT)", "TxnAMT>0 AND Excluded = 1 AND ExcludeCD=102 AND TxnDT=" + item.TxnDT);
                        // Compute returns DBNull when no row matches its filter. A date is checked
                        // only when both a negative and a positive sum exist, so one-sided
                        // code-102 exclusions on a date are never flagged.
                        if (sum1.GetType() != Type.GetType("System.DBNull") && sum2.GetType() != Type.GetType("System.DBNull"))
                        {
                            double dbl1 = (double)sum1;
                            double dbl2 = (double)sum2;
                            // For example, -50 and +50 net to zero and pass, while -50 and +40
                            // leave -10 and fail. On failure, every code-102 row of that date is
                            // posted as a "[B]" detail row.
                            if (DataUtil.CompareDoubles(dbl1 + dbl2, 0) == false)
                            {
                                drToAdd["sameday_test"] = "FAIL";
                                foreach (dsModule.TranscriptRow txnrow in dtTran)
                                {
                                    if (txnrow.Excluded == 1 && txnrow.ExcludeCD == 102 && txnrow.TxnDT == currDate)
                                    {
                                        string sxDT = currDate.ToString();
                                        // Reorders the digits of the date integer as characters
                                        // 5–6, then 7–8, then 1–4, so a yyyymmdd value reads
                                        // mm/dd/yyyy. A value with fewer than eight digits makes
                                        // Substring throw.
                                        string sxDTFmt = sxDT.Substring(4, 2) + "/" + sxDT.Substring(6, 2) + "/" + sxDT.Substring(0, 4);
                                        postdetails(ref dtResultsDetail, "[B]", txnrow, drToAdd, "Same-date exclusions (code 102) do not net to zero (on " + sxDTFmt + ")");
                                    }
                                }
                            }
                        }
                    }

                    // Test C works like Test B for code 103, but across all dates at once. It is
                    // again skipped unless both a negative and a positive sum exist, and on
                    // failure every code-103 row is posted as "[C]".
                    object sum3 = dtTran.Compute("SUM(TxnAMT)", "TxnAMT<0 AND Excluded = 1 AND ExcludeCD=103");
                    object sum4 = dtTran.Compute("SUM(TxnAMT)", "TxnAMT>0 AND Excluded = 1 AND ExcludeCD=103");
                    if (sum3.GetType() != Type.GetType("System.DBNull") && sum4.GetType() != Type.GetType("System.DBNull"))
                    {
                        double dbl3 = (double)sum3;
                        double dbl4 = (double)sum4;

                        if (DataUtil.CompareDoubles(dbl3 + dbl4, 0) == false)
                        {
                            drToAdd["diffday_test"] = "FAIL";
                            foreach (dsModule.TranscriptRow txnrow in dtTran)
                            {
                                if (txnrow.Excluded == 1 && txnrow.ExcludeCD == 103)
                                {
                                    postdetails(ref dtResultsDetail, "[C]", txnrow, drToAdd, "Different-date exclusions (code 103) do not net to zero");
                                }
                            }
                        }
                    }

                    // Test D: a row excluded with 901 or 902 fails when its transaction code is
                    // missing from the TranCode table, or when that code's Interest value is
                    // neither 901 nor 902.
                    foreach (dsModule.TranscriptRow txnrow in dtTran)
                    {
                        bool bln = false;
                        if (txnrow.Excluded == 1)
                        {
                            if (txnrow.ExcludeCD == 901 || txnrow.ExcludeCD == 902)
                            {
                                StaticINData.TranCodeRow trancdrow = _ind.StaticINData.TranCode.FindByTranCD(txnrow.TranCD);
                                if (trancdrow != null)
                                {
                                    if (trancdrow.Interest != 901 && trancdrow.Interest != 902)
                                    {
                                        bln = true;
                                    }
                                }
                                else
                                {
                                    bln = true;
                                }
                                if (bln)
                                {
                                    drToAdd["int_test"] = "FAIL";
                                    postdetails(ref dtResultsDetail, "[D]", txnrow, drToAdd, "Transaction excluded with 'O' or 'D' is not an interest transaction");
                                }
                            }
                        }
                    }
                    if ((string)drToAdd["int_test"] == "Pass")
                    {   //'Only perform this test when the previous test test Passed, otherwise there can be errors
                        foreach (dsModule.TranscriptRow txnrow in dtTran)
                        {
                            // Test E checks the reverse of Test D. A non-zero row whose
                            // transaction code has Interest 901 must be excluded with 901, and one
                            // with Interest 902 must be excluded with 902. For example, Interest
                            // 901 with Excluded 1 and ExcludeCD 902 fails. Rows with an unknown
                            // transaction code, or with a zero amount, are not flagged.
                            bool bln = false;
                            int Exc = txnrow.Excluded;
                            int ExcCD = txnrow.ExcludeCD;
                            if (DataUtil.CompareDoubles(txnrow.TxnAMT, 0) == false)
                            {
                                StaticINData.TranCodeRow trancdrow = _ind.StaticINData.TranCode.FindByTranCD(txnrow.TranCD);
                                if (trancdrow != null)
                                {
                                    if (trancdrow.Interest == 901)
                                    {
                                        if (Exc == 0 || ExcCD != 901)
                                        {
                                            bln = true;
                                        }
                                    }
                                    if (trancdrow.Interest == 902)
                                    {
                                        if (Exc == 0 || ExcCD != 902)
                                        {
                                            bln = true;
                                        }
                                    }
                                }
                                else
                                {
                                    bln = false;
                                }

                                if (bln)
                                {
                                    drToAdd["int_test"] = "FAIL";
                                    postdetails(ref dtResultsDetail, "[E]", txnrow, drToAdd, "Interest transaction not excluded with corrrect code ('O' or 'D')");
                                }
                            }
                        }
                    }
                    dsModule.TranscriptDataTable dtTranSorted = new dsModule.TranscriptDataTable();
                    // The DataView orders the module's rows by RefNo, and ToTable materializes
                    // that order. Test F relies on the replacement rows following the row they
                    // replace in this order.
                    dtTranSorted.Merge(new DataView(dtTran, "", "RefNo", DataViewRowState.CurrentRows).ToTable());  // Sort by refno
                    int currenttxn;
                    int txnresultid;
                    int TotalTxns = dtTran.Count;
                    // Tracks the position of txnrow1 inside dtTranSorted, so currentIndex + 1 is
                    // the first candidate replacement. It lines up with indexing because
                    // dtTranSorted holds the same TotalTxns rows as dtTran.
                    int currentIndex = -1;
                    foreach (dsModule.TranscriptRow txnrow1 in dtTranSorted)
                    {
                        int currTran = txnrow1.TranCD;
                        double currAmt = txnrow1.TxnAMT;
                        double totalReplAmt = 0;
                        double totalActualReplAmt = 0;
                        currentIndex++;
                        // Test F: for a row excluded with code 105, the scan takes the unbroken
                        // run of following rows with Added == 1. It stops at the first row that is
                        // not added, or at the end of the table.
                        if (txnrow1.Excluded == 1 && txnrow1.ExcludeCD == 105)
                        {
                            for (currenttxn = currentIndex + 1; currenttxn < TotalTxns && dtTranSorted[currenttxn].Added == 1; currenttxn++)
                            {
                                bool bln;
                                txnresultid = dtTranSorted[currenttxn].TranCD;
                                // Despite its name, this holds only the current candidate's
                                // amount. The running total is kept in totalReplAmt.
                                totalActualReplAmt = dtTranSorted[currenttxn].TxnAMT;
                                //                    'ACCEPTABLE TRANSACTION replacements.  
                                //                    '1004 TP and 1003 TE:
                                if (((currTran == 840) || (currTran == 846) || (currTran == 849)) &&
                                    ((txnresultid == 840) || (txnresultid == 846) || (txnresultid == 849) || (txnresultid == 1003) || (txnresultid == 1004)))
                                {
                                    bln = true;
                                }
                                else if (currTran >= 290 && currTran <= 309 && txnresultid >= 290 && txnresultid <= 309)
                                {
                                    bln = true;
                                }
                                else if ((currTran == 160 || currTran == 163 || currTran == 166 || currTran == 170 || currTran == 176 || currTran == 180 || currTran == 186 ||
                                    currTran == 200 || currTran == 234 || currTran == 238 || currTran == 240 || currTran == 243 || currTran == 246 ||
                                    currTran == 270 || currTran == 276 || currTran == 280 || currTran == 286 || currTran == 310 || currTran == 320 || currTran == 350) &&
                                    (txnresultid != 160 && txnresultid != 163 && txnresultid != 166 && txnresultid != 170 && txnresultid != 176 &&
                                    txnresultid != 180 && txnresultid != 186 && txnresultid != 200 && txnresultid != 234 && txnresultid != 238 &&
                                    txnresultid != 240 && txnresultid != 243 && txnresultid != 246 && txnresultid != 270 && txnresultid != 276 &&
                                    txnresultid != 280 && txnresultid != 286 && txnresultid != 310 && txnresultid != 320 && txnresultid != 350))
                                {
                                    bln = true;
                                }
                                else if ((currTran == 610 || currTran == 611 || currTran == 620 || currTran == 621 || currTran == 630 || currTran == 632 ||
                                    currTran == 640 || currTran == 641 || currTran == 650 || currTran == 651 || currTran == 660 || currTran == 661 ||
                                    currTran == 670 || currTran == 671 || currTran == 680 || currTran == 681 || currTran == 690 || currTran == 691) && (txnresultid != 610 &&
                                    txnresultid != 611 && txnresultid != 620 && txnresultid != 621 && txnresultid != 630 && txnresultid != 632 && txnresultid != 640 &&
                                    txnresultid != 641 && txnresultid != 650 && txnresultid != 651 && txnresultid != 660 && txnresultid != 661 && txnresultid != 670 &&
                                    txnresultid != 671 && txnresultid != 680 && txnresultid != 681 && txnresultid != 690 && txnresultid != 691))
                                {
                                    bln = true;
                                    //                'Codes 700-768 are replaced with themselves only.
                                }
                                else if ((currTran >= 700 && currTran <= 768 && txnresultid >= 700 && txnresultid <= 768 && totalActualReplAmt < 0))
                                {
                                    bln = true;
                                    //                ' Codes 820-836 are replaced with themselves only.
                                }
                                else if ((currTran >= 820 && currTran <= 836 && txnresultid >= 820 && txnresultid <= 836 && totalActualReplAmt > 0))
                                {
                                    bln = true;
                                }
                                else if (currTran == txnresultid)
                                {
                                    bln = true;
                                }
                                else
                                {
                                    //Any other code replacement is unacceptable.
                                    bln = false;
                                }
                                // Only accepted replacements add to the total, so a replacement
                                // with a disallowed code leaves the sum short and makes the test
                                // fail.
                                if (bln)
                                {
                                    totalReplAmt = totalReplAmt + totalActualReplAmt;
                                }
                                if (currenttxn == TotalTxns - 1)
                                {
                                    break;
                                }
                            }

                            // For example, an original of 100 followed by accepted replacements of
                            // 60 and 40 passes. If the 40 has a disallowed code, the total is 60
                            // and the test fails. An original with no added rows after it totals 0
                            // and fails unless its own amount is zero.
                            if (DataUtil.CompareDoubles(currAmt, totalReplAmt) == false)
                            {
                                drToAdd["replaced_test"] = "FAIL";
                                // A new typed row carries the original's six fields, which are the
                                // only transcript fields postdetails reads. The row is not added
                                // to dtTran.
                                dsModule.TranscriptRow dsrow = dtTran.NewTranscriptRow();
                                dsrow.TranCD = txnrow1.TranCD;
                                dsrow.RefNo = txnrow1.RefNo;
                                dsrow.TxnDT = txnrow1.TxnDT;
                                dsrow.TxnAMT = txnrow1.TxnAMT;
                                dsrow.SuspDT = txnrow1.SuspDT;
                                dsrow.AdjDT = txnrow1.AdjDT;
                                postdetails(ref dtResultsDetail, "[F]", dsrow, drToAdd, "Replacement transactions do not sum up to the original transaction.");
                            }
                        }
                    }
                    // The summary row goes in first and its detail rows are merged after it, so
                    // each module's details follow its summary in table order.
                    dtResultsPrint.Rows.Add(drToAdd);
                    dtResultsPrint.Merge(dtResultsDetail);
                }
            }

            /* Add the record count to all detail recs */
            foreach (int mod in _moduleList)
            {
                int codecount = 0;
                foreach (DataRow dr1 in dtResultsPrint.Rows)
                {
                    if ((int)dr1["rec_mod"] == mod && (int)dr1["RepCode"] == 2)
                    {
                        codecount++;
                    }
                }
                int j = 1;
                foreach (DataRow dr1 in dtResultsPrint.Rows)
                {
                    if ((int)dr1["rec_mod"] == mod && (int)dr1["RepCode"] == 2)
                    {
                        dr1["Code2Cnt"] = j;
                        dr1["Code2Tot"] = codecount;
                        j++;
                    }
                }
            }


            // The report runner receives the finished table plus header text, the report file path
            // and the output panel. It is then run and disposed, and RunTool returns true.
            SetReportRun _SetReportRun = new SetReportRun(_IC.MainFrm);
            _SetReportRun.ReleaseString = _ind.ExecutingAssemblyVersion;

            _SetReportRun.GetHdrTable();

            // Set the main results table
            _SetReportRun.dtDet = dtResultsPrint;
            // Get the Header row and add
            AnalyzeReportsData.HdrDataTable hdrT = _SetReportRun.dtHdr;
            // Reading Rows[0] needs the header table filled by GetHdrTable to hold at least one
            // row. Otherwise indexing throws.
            AnalyzeReportsData.HdrRow dr2 = (AnalyzeReportsData.HdrRow)hdrT.Rows[0];

            // For report naming and reporting
            _SetReportRun.ReportTitle = "Excluded Transaction Test Report";
            // The report definition file is expected directly under the application root folder.
            _SetReportRun.ReportFileName = _ind.Root + @"\" + "crTool_15.rpt";
            _SetReportRun.ReportOutPanel = _pnlOpt;
            _SetReportRun.HDR1 = " Excluded Transaction Test Report";
            // The second header line is the client name from the first FileInfo row.
            _SetReportRun.HDR2 = (_IC.DMIGeneral.FileInfo[0]).ClientName;
            _SetReportRun.SetCopyRight = ReportingUtils.ReportCopyright.DIVISION_MGMT_INFO_2010;

            _SetReportRun.RunReport();
            _SetReportRun.Dispose();
            return true;
        }

        /// <summary>
        /// Helper function to post details of the AAT transaction.
        /// </summary>
        /// <param name="dtResultsDetail"> The results set.</param>
        /// <param name="errcode">The error code</param>
        /// <param name="dr">The DataRow representing this transaction.</param>
        /// <param name="drNewRow">The DataRow to add containing the data.</param>
        /// <param name="comm">A comment.</param>
        /// <returns>0.</returns>

        private int postdetails(ref DataTable dtResultsDetail, string errcode, dsModule.TranscriptRow dr, DataRow drNewRow, string comm)
        {

            // NewRow gives a row with the cloned schema, so the finished row can later be merged
            // into the main results table.
            DataRow drToAdd = dtResultsDetail.NewRow();

            drToAdd["RptLink"] = 1;
            // Detail rows use RepCode 2 and start with zero counters, which RunTool's numbering
            // pass fills in later. The identifying module fields are copied from the summary row
            // so each detail row can be matched back to its module.
            drToAdd["RepCode"] = 2;
            drToAdd["Code2Cnt"] = 0;
            drToAdd["Code2Tot"] = 0;
            drToAdd["rec_mod"] = drNewRow["rec_mod"];
            drToAdd["id_no"] = drNewRow["id_no"];
            drToAdd["taxtype"] = drNewRow["taxtype"];
            drToAdd["ctaxtype"] = drNewRow["ctaxtype"];
            drToAdd["yrmon"] = drNewRow["yrmon"];
            drToAdd["moddesc"] = drNewRow["moddesc"];
            // Test columns are left empty on detail rows, because the pass or fail result lives on
            // the summary row. ErrCode holds the bracketed tag of the check that posted the row.
            drToAdd["zero_test"] = "";
            drToAdd["sameday_test"] = "";
            drToAdd["diffday_test"] = "";
            drToAdd["int_test"] = "";
            drToAdd["replaced_test"] = "";
            drToAdd["ErrCode"] = errcode;
            drToAdd["TranCode"] = dr.TranCD;
            drToAdd["IdNum"] = dr.RefNo;
            drToAdd["TranDate"] = dr.TxnDT;
            drToAdd["Amount"] = dr.TxnAMT;
            drToAdd["SuspDate"] = dr.SuspDT;
            drToAdd["AdjDate"] = dr.AdjDT;
            drToAdd["Comment"] = comm;

            dtResultsDetail.Rows.Add(drToAdd);

            // Always returns 0, and the callers ignore the value.
            return 0;
        }



    }
}
