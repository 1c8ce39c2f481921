/*
 * Computes a netting status and a set of dated status values for each selected module from its
 * transcript rows and processing values, then writes them back into the module and transcript
 * tables. RunTool drives the run: for each module it fills working tables through f_nettstat
 * (under and over status strings) and f_SolFunc (module-level status, dates and archive flag, plus
 * per-transaction dates). It then maps each status pair to a numeric code and copies the results
 * into the DMIModule tables. ModuleList and RunTo must be set before RunTool, since the cutoff
 * date derived from RunTo is shared by every calculation. Modules that already carry a review date
 * get fewer updates and are reported in a message.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using FCDU;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// The working tables are fields rather than locals because f_SolFunc and f_nettstat fill them
    /// and RunTool reads them afterwards; each RunTool call creates fresh tables.
    /// </summary>
    public class AATModNetStat : IDisposable
    {
        private bool disposed = false;
        /// <summary>
        /// Supplies DMIModule (module and transcript rows that get updated), DMIProc (ModVal and
        /// TranVal processing values that are only read) and the main form used as the owner of
        /// messages.
        /// </summary>
        private IntNetCtrls _IC;
        /// <summary>
        /// Shared application object that supplies the static lookup tables (tax types, cycles) and
        /// the Features set that switches some date rules.
        /// </summary>
        private InterestNetSingleton.IntNetAppObj _ind;
        private RunColumn _run;
        private System.Windows.Forms.Panel _pnlOpt;
        /// <summary>
        /// Module numbers to process; RunTool iterates this list directly, so it must be set first.
        /// </summary>
        private List<int> _moduleList;
        /// <summary>
        /// Integer date converted by DataUtil.IntDateToDateTime at the start of RunTool.
        /// </summary>
        private int _runTo;
        /// <summary>
        /// Stays DateTime.MinValue until RunTool sets it, so a direct call to f_nettstat before any
        /// RunTool compares against MinValue.
        /// </summary>
        private DateTime _runToDt = DateTime.MinValue;
        /// <summary>
        /// One row per processed module: its review date, the under and over status strings, and
        /// later the numeric ModStatus.
        /// </summary>
        private AccAnalData.NettStatDataTable _netStat;
        /// <summary>
        /// One row per processed module keyed by ModNo; f_SolFunc writes TaxStat, ASED, RDD and
        /// ArcStat into it.
        /// </summary>
        private AccAnalData.SOLDataTable _sol;
        /// <summary>
        /// Per-transaction rows built by f_SolFunc; a row is added only when at least one of its
        /// dates was computed.
        /// </summary>
        private AccAnalData.SOL2DataTable _sol2;
        private AccAnalData.ASEDsDataTable _aseds;
        /// <summary>
        /// Replaced on every f_nettstat call, so NetStatRet exposes only the latest call's rows,
        /// and holds a row only when that call passed RetCursor true.
        /// </summary>
        private AccAnalData.NetStatRetDataTable _netStatRet;

        public AATModNetStat(IntNetCtrls IC)
        {
            this._IC = IC;
            this._ind = InterestNetSingleton.IntNetAppObj.Instance;
        }

        /// <summary>
        /// Dispose(bool) only sets the disposed flag, so repeated calls have no further effect;
        /// SuppressFinalize keeps the finalizer from running it again.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                this.disposed = true;
            }
        }

        ~AATModNetStat()
        {
            this.Dispose(false);
        }

        public RunColumn Run
        {
            get { return this._run; }
            set { this._run = value; }
        }

        public System.Windows.Forms.Panel PnlOpt
        {
            get { return this._pnlOpt; }
            set { this._pnlOpt = value; }
        }

        public List<int> ModuleList
        {
            get { return this._moduleList; }
            set { this._moduleList = value; }
        }

        public int RunTo
        {
            get { return this._runTo; }
            set { this._runTo = value; }
        }

        /// <summary>
        /// Null until f_nettstat has run at least once.
        /// </summary>
        public AccAnalData.NetStatRetDataTable NetStatRet
        {
            get { return this._netStatRet; }
        }

        /// <summary>
        /// Returns false after showing a message when processing data is missing, when f_SolFunc
        /// returns a nonzero code, or when a status pair has no mapping. Each of these checks comes
        /// before any write to the module or transcript tables, so a false return leaves those
        /// tables unchanged.
        /// </summary>
        public bool RunTool()
        {
            if ((this._IC.DMIProc == (object)null))
            {
                DMICustomMessageBox.DMIMessageBox.Show("Processing data required.", "Error: Missing Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            this._netStat = new AccAnalData.NettStatDataTable();
            this._sol = new AccAnalData.SOLDataTable();
            this._sol2 = new AccAnalData.SOL2DataTable();
            this._aseds = new AccAnalData.ASEDsDataTable();
            // Set before the loop because f_nettstat and f_SolFunc compare their dates against
            // _runToDt.
            this._runToDt = DataUtil.IntDateToDateTime(this._runTo);

            string undStat;
            string ovStat;
            int retCode;
            // The status strings are reset per module so a reviewed module keeps empty strings
            // instead of the previous module's values.
            foreach (var mod in this._moduleList)
            {
                undStat = "";
                ovStat = "";
                retCode = 0;

                TypedDataSets.dsModule.ModuleRow modRow = this._IC.DMIModule.Module.FindByModNo(mod);
                // Modules that are missing from the module table or have TaxYear below 1900 are
                // skipped and get no rows in any working table.
                if ((modRow != null && modRow.TaxYear >= 1900))
                {
                    AccAnalData.NettStatRow newRow = this._netStat.NewNettStatRow();
                    newRow.ModNo = mod;
                    newRow.AARevDt = DataUtil.IntDateToDateTime(modRow.AAReviewDT);
                    this._netStat.AddNettStatRow(newRow);

                    // The SOL row must exist before f_SolFunc runs, because it looks the row up by
                    // ModNo and writes its results into it.
                    AccAnalData.SOLRow solRow = this._sol.NewSOLRow();
                    solRow.ModNo = mod;
                    solRow.AARevDT = DataUtil.IntDateToDateTime(modRow.AAReviewDT);
                    this._sol.AddSOLRow(solRow);

                    
                    // Netting status is computed only when the converted review date equals
                    // DateTime.MinValue; reviewed modules keep empty strings and later get no
                    // ModStatus.
                    if (newRow.AARevDt == DateTime.MinValue)
                    {
                        // RetCursor is false because only the status string is needed here.
                        undStat = f_nettstat(mod, "Under", false);
                        ovStat = f_nettstat(mod, "Over", false);
                    }

                    // Runs for every accepted module, reviewed or not, because tax status and ASED
                    // are updated for both.
                    retCode = f_SolFunc(mod);

                    // A nonzero code stops the whole run before anything is written to the module
                    // table; rows built for earlier modules stay only in the working tables.
                    if (retCode != 0)
                    {
                        DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm, "There is an issue running the f_SOLfunc program in step3 of the mod_nettstat program - call support. The results have NOT been loaded into the module.dbf table.", "Processing Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return false;
                    }

                    newRow.NetUndStat = undStat;
                    newRow.NetOvState = ovStat;
                }
            }

            this._netStat.AcceptChanges();
                        
            bool isErrorFoundInStatusCodes = false;
            // Maps the under/over pair to a code, e.g. under Closed with over Open gives 4, and
            // Closed with Use gives 9. Any pair not listed gets 99 and sets the error flag.
            foreach (AccAnalData.NettStatRow ns in this._netStat)
            {
                // Reviewed modules are skipped, so their rows carry no ModStatus.
                if (!(ns.AARevDt != DateTime.MinValue))
                {
                    int ModStatus;
                    TypedDataSets.dsModule.ModuleRow modRow = this._IC.DMIModule.Module.FindByModNo(ns.ModNo);

                    if (ns.NetUndStat == "Closed" && ns.NetOvState == "Closed") { ModStatus = 0; }
                    else if (ns.NetUndStat == "Unsettled" && ns.NetOvState == "Unsettled") { ModStatus = 1; }
                    else if (ns.NetUndStat == "Open" && ns.NetOvState == "Open") { ModStatus = 3; }
                    else if (ns.NetUndStat == "Closed" && ns.NetOvState == "Open") { ModStatus = 4; }
                    else if (ns.NetUndStat == "Open" && ns.NetOvState == "Closed") { ModStatus = 5; }
                    else if (ns.NetUndStat == "Use" && ns.NetOvState == "Open") { ModStatus = 6; }
                    else if (ns.NetUndStat == "Open" && ns.NetOvState == "Use") { ModStatus = 7; }
                    else if (ns.NetUndStat == "Use" && ns.NetOvState == "Use") { ModStatus = 8; }
                    else if (ns.NetUndStat == "Closed" && ns.NetOvState == "Use") { ModStatus = 9; }
                    else if (ns.NetUndStat == "Use" && ns.NetOvState == "Closed") { ModStatus = 10; }
                    else { ModStatus = 99; isErrorFoundInStatusCodes = true; }

                    ns.ModStatus = ModStatus;

                }
            }

            this._netStat.AcceptChanges();

            // Checked only after the loop, so every row is classified first; the run still stops
            // before any module row is written.
            if (isErrorFoundInStatusCodes == true)
            {
                DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm, "There is an issue with the status codes in step4 of the mod_nettstat program - call  support. The results have NOT been loaded into the module.dbf table.", "Processing Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            // Collects one display line per reviewed module for the closing message.
            List<string> reviewFound = new List<string>();
            foreach (AccAnalData.NettStatRow ns in this._netStat)
            {
                if ((ns.AARevDt == DateTime.MinValue))
                {

                    this._IC.DMIModule.Module.FindByModNo(ns.ModNo).ModStatus = ns.ModStatus;
                    
                }
            }

            // Unreviewed modules receive tax status, ASED, RDD and archive status; reviewed ones
            // receive only tax status and ASED. Dates go back to integer form through
            // DataUtil.DateTimeToIntDate.
            foreach (AccAnalData.SOLRow sol in this._sol)
            {
                if (sol.AARevDT == DateTime.MinValue)
                {
                    this._IC.DMIModule.Module.FindByModNo(sol.ModNo).TaxStatus = sol.TaxStat;
                    this._IC.DMIModule.Module.FindByModNo(sol.ModNo).ASED = DataUtil.DateTimeToIntDate(sol.ASED);
                    this._IC.DMIModule.Module.FindByModNo(sol.ModNo).RDD = DataUtil.DateTimeToIntDate(sol.RDD);
                    this._IC.DMIModule.Module.FindByModNo(sol.ModNo).ArchiveStatus = sol.ArcStat;
                    
                }
                else
                {
                    this._IC.DMIModule.Module.FindByModNo(sol.ModNo).TaxStatus = sol.TaxStat;
                    this._IC.DMIModule.Module.FindByModNo(sol.ModNo).ASED = DataUtil.DateTimeToIntDate(sol.ASED);

                    // The line joins IDNo, the tax-type description from the static table,
                    // year/month (e.g. 2010/12) and ModDesc, separated by two spaces.
                    reviewFound.Add(this._IC.DMIModule.Module.FindByModNo(sol.ModNo).IDNo + "  " + this._ind.StaticINData.TaxType.FindByTaxType(this._IC.DMIModule.Module.FindByModNo(sol.ModNo).TaxType).sDesc + "  " + this._IC.DMIModule.Module.FindByModNo(sol.ModNo).TaxYear.ToString() + "/" + this._IC.DMIModule.Module.FindByModNo(sol.ModNo).TaxMonth.ToString() + "  " + this._IC.DMIModule.Module.FindByModNo(sol.ModNo).ModDesc);
                }
            }

            // Transcript rows are written only when ProcInfo is set and DataSrce is below 10.
            // Adding 10 to DataSrce moves it out of that range, so a later run leaves rows already
            // written here unchanged.
            foreach (AccAnalData.SOL2Row sol2 in this._sol2)
            {
                if (sol2.ProcInfo && this._IC.DMIModule.Transcript.FindByModNoTxnNo(sol2.ModNo, sol2.TxnNo).DataSrce < 10)
                {
                    this._IC.DMIModule.Transcript.FindByModNoTxnNo(sol2.ModNo, sol2.TxnNo).StatExpDT = DataUtil.DateTimeToIntDate(sol2.SOLDT);
                    // SOLStartDT takes the module's RDD from its SOL row only when SOLDT is set;
                    // otherwise it becomes 0.
                    this._IC.DMIModule.Transcript.FindByModNoTxnNo(sol2.ModNo, sol2.TxnNo).SOLStartDT = (sol2.SOLDT != DateTime.MinValue ? DataUtil.DateTimeToIntDate(this._sol.FindByModNo(sol2.ModNo).RDD) : 0);
                    this._IC.DMIModule.Transcript.FindByModNoTxnNo(sol2.ModNo, sol2.TxnNo).IRSSOL = DataUtil.DateTimeToIntDate(sol2.IRSSOLDT);
                    this._IC.DMIModule.Transcript.FindByModNoTxnNo(sol2.ModNo, sol2.TxnNo).DataSrce = (sol2.DataSrc + 10);
                }
            }
            // Up to five reviewed modules are listed one per line; above five only their count is
            // shown.
            if (reviewFound.Count != 0)
            {
                System.Text.StringBuilder db2 = new System.Text.StringBuilder();

                if (reviewFound.Count <= 5)
                {
                    db2.Append("         MODULES ALREADY REVIEWED - LIMITED UPDATES PERFORMED\n");
                    db2.Append("----------------------------------------------------------------------------------------------      \n");
                    db2.Append("The following modules already have DMI Review Dates assigned to them, and \n");
                    db2.Append("the updates from this tool will be limited to the 'Tax Status' and 'ASED' fields \n");
                    db2.Append("on the module-level fields and NEW TRANSACTIONS on transaction-level SOL\n");
                    db2.Append("fields.  In addition, the 'Module Netting Status' settings for these modules will\n");
                    db2.Append("not be updated:\n\n");
                    foreach (string rev in reviewFound)
                    {
                        db2.Append(rev + "\n");
                    }

                    DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm, db2.ToString(), "Assign Module Netting Status / SOL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    db2.Append("         MODULES ALREADY REVIEWED - LIMITED UPDATES PERFORMED\n");
                    db2.Append("----------------------------------------------------------------------------------------------      \n");
                    db2.Append("A 'Review Date' was found for " + reviewFound.Count.ToString() + " of the modules selected.  For these modules,\n");
                    db2.Append("the updates from this tool will be limited to the 'Tax Status' and 'ASED' fields \n");
                    db2.Append("on the module-level fields and NEW TRANSACTIONS on transaction-level SOL\n");
                    db2.Append("fields.  In addition, the 'Module Netting Status' settings for these modules will\n");
                    db2.Append("not be updated.");

                    DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm, db2.ToString(), "Assign Module Netting Status / SOL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }


            // Shown whether or not any reviewed modules were reported; reached only when no
            // earlier check returned false.
            DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,"Processing completed successfully", "Assign Module Netting Status / SOL", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return true;
        
        }

        /// <summary>
        /// Fills the SOL row for modNo with review date, ASED, RDD, tax status and archive flag,
        /// and adds SOL2 rows holding per-transaction dates. It works on a copy of the module's
        /// transcript rows, so it does not edit them, and requires the SOL row for modNo to exist
        /// already.
        /// </summary>
        private int f_SolFunc(int modNo)
        {
            bool modInOpen = false;

            AccAnalData.SOLRow sr = this._sol.FindByModNo(modNo);
            TypedDataSets.dsModule.ModuleRow modRow = this._IC.DMIModule.Module.FindByModNo(modNo);

            TypedDataSets.dsModule.TranscriptDataTable t = new TypedDataSets.dsModule.TranscriptDataTable();
            // The copy is built from a DataView of the module's current rows sorted by RefNo; the
            // claim and assessment searches below walk it in sequence.
            t.Merge(new DataView(this._IC.DMIModule.Transcript, "ModNo=" + modNo.ToString(), "RefNo", DataViewRowState.CurrentRows).ToTable());

            DateTime aaRevDt = DataUtil.IntDateToDateTime(modRow.AAReviewDT);
            DateTime aased = DateTime.MinValue;
            DateTime rdd = DateTime.MinValue;
            DateTime filedDt = DateTime.MinValue;
            DateTime asedInWindow = DateTime.MinValue;

            sr.AARevDT = aaRevDt;

            // Uses the first ModVal row with either code. Its sValue is read as yyyyMMdd only when
            // it is all digits and at least the numeric floor; otherwise ASED stays MinValue.
            if (this._IC.DMIProc.ModVal.Select("ModNo=" + modNo.ToString() + " and ValCD in (6023,4035)").Length > 0)
            {
                TypedDataSets.dsProc.ModValRow mv = (TypedDataSets.dsProc.ModValRow)this._IC.DMIProc.ModVal.Select("ModNo=" + modNo.ToString() + " and ValCD in (6023,4035)")[0];
                if (this.IsNumeric(mv.sValue) && Convert.ToInt32(mv.sValue) >= 19540101)
                {
                    aased = new DateTime(Convert.ToInt32(mv.sValue.Substring(0, 4)), Convert.ToInt32(mv.sValue.Substring(4, 2)), Convert.ToInt32(mv.sValue.Substring(6, 2)));
                }
            }
            sr.ASED = aased;

            rdd = DataUtil.IntDateToDateTime(DataUtil.GetModuleRDD(this._IC, modNo));
            sr.RDD = rdd;

            // The module counts as open when ASED plus six months falls after the run-to date,
            // e.g. an ASED four months before the run-to date gives true and eight months before
            // gives false. A module with no ASED is never open.
            if (aased != DateTime.MinValue)
            {
                if (aased.AddMonths(6) > this._runToDt) { modInOpen = true; }
                else { modInOpen = false; }
            }
            else
            { modInOpen = false; }



            // lastDocClaim becomes the TxnNo of the last row the select returns with TranCD 420 or
            // 424, or stays -1 when there is none.
            int lastDocClaim = -1;
            int lastPayment = -1;

            bool isClaim = false;
            foreach (System.Data.DataRow r in t.Select("TranCD in (420,424)"))
            {
                TypedDataSets.dsModule.TranscriptRow tr = (TypedDataSets.dsModule.TranscriptRow)r;
                lastDocClaim = tr.TxnNo;
            }

            // Once the claim row is passed, the first TranCD 421 after it becomes lastPayment. The
            // flag is set after the 421 test, so the claim row itself never matches.
            if (lastDocClaim != -1)
            {
                foreach (TypedDataSets.dsModule.TranscriptRow tr in t)
                {
                    if (isClaim && tr.TranCD == 421)
                    {
                        lastPayment = tr.TxnNo;
                        break;
                    }

                    if (tr.TxnNo == lastDocClaim)
                    {
                        isClaim = true;
                    }
                }
            }

            // True when a 420/424 row exists with no 421 after it.
            bool isDoc = (lastDocClaim != -1 && lastPayment == -1);

            int lastJepAssessment = -1;
            int lastJepPayment = -1;

            isClaim = false;

            // Same pattern for TranCD 976 followed by a code that DataUtil.Between accepts for 290
            // and 309. isJepPostAssessment means a 976 row with no such row after it.
            foreach (System.Data.DataRow r in t.Select("TranCD in (976)"))
            {
                TypedDataSets.dsModule.TranscriptRow tr = (TypedDataSets.dsModule.TranscriptRow)r;
                lastJepAssessment = tr.TxnNo;
            }

            if (lastJepAssessment != -1)
            {
                foreach (TypedDataSets.dsModule.TranscriptRow tr in t)
                {
                    if (isClaim && DataUtil.Between<int>(tr.TranCD, 290, 309))
                    {
                        lastJepPayment = tr.TxnNo;
                        break;
                    }

                    if (tr.TxnNo == lastJepAssessment)
                    {
                        isClaim = true;
                    }
                }
            }


            bool isJepPostAssessment = (lastJepAssessment != -1 && lastJepPayment == -1);

            int lastAssessment = -1;
            isClaim = false;
            int appealCode = 0;
            // Only when isDoc: the first TranCD 300 after the claim row whose amount passes
            // DataUtil.CompareDoubles against 0 supplies the TxnNo whose code 5053 value becomes
            // appealCode. A missing or non-numeric value leaves it at 0.
            if (isDoc)
            {
                foreach (TypedDataSets.dsModule.TranscriptRow tr in t)
                {
                    if (isClaim && tr.TranCD == 300 && DataUtil.CompareDoubles(tr.TxnAMT, 0))
                    {
                        lastAssessment = tr.TxnNo;
                        break;
                    }

                    if (tr.TxnNo == lastDocClaim)
                    {
                        isClaim = true;
                    }
                }

                if (lastAssessment != -1)
                {
                    if (this._IC.DMIProc.TranVal.Select("ModNo=" + modNo.ToString() + " and TxnNo=" + lastAssessment.ToString() + " and ValCD=5053").Length > 0)
                    {
                        TypedDataSets.dsProc.TranValRow av = (TypedDataSets.dsProc.TranValRow)this._IC.DMIProc.TranVal.Select("ModNo=" + modNo.ToString() + " and TxnNo=" + lastAssessment.ToString() + " and ValCD=5053")[0];
                        if (this.IsNumeric(av.sValue))
                        {
                            appealCode = Convert.ToInt32(av.sValue);
                        }
                    }
                }
            }

            // filedDt comes from the first non-excluded TranCD 150 row: its TranVal value (6028 or
            // 5001) parsed as yyyyMMdd if present, else its TxnDT. With no such row filedDt stays
            // MinValue.
            if (t.Select("ModNo=" + modNo.ToString() + " and TranCD=150 and Excluded = 0").Length > 0)
            {
                TypedDataSets.dsModule.TranscriptRow fr = (TypedDataSets.dsModule.TranscriptRow)t.Select("ModNo=" + modNo.ToString() + " and TranCD=150 and Excluded = 0")[0];
                if (this._IC.DMIProc.TranVal.Select("ModNo=" + modNo.ToString() + " and TxnNo=" + fr.TxnNo.ToString() + " and ValCD in (6028,5001)").Length > 0)
                {
                    TypedDataSets.dsProc.TranValRow fv = (TypedDataSets.dsProc.TranValRow)this._IC.DMIProc.TranVal.Select("ModNo=" + modNo.ToString() + " and TxnNo=" + fr.TxnNo.ToString() + " and ValCD in (6028,5001)")[0];
                    filedDt = new DateTime(Convert.ToInt32(fv.sValue.Substring(0, 4)), Convert.ToInt32(fv.sValue.Substring(4, 2)), Convert.ToInt32(fv.sValue.Substring(6, 2)));
                }
                else
                {
                    filedDt = DataUtil.IntDateToDateTime(fr.TxnDT);
                }
            }

            string taxStat;
            // The first matching branch wins. A filed date or RDD less than 36 months before the
            // run-to date gives Open; MinValue plus 36 months lies far in the past, so a missing
            // date never triggers this branch. After that: open window with neither flag is Open,
            // neither flags nor window is Closed, isDoc with appealCode 7 or 11 gives Appeal or
            // Tax Ct, the post-assessment flag gives Claim, and anything else (e.g. isDoc with
            // appealCode 0) is Unknown.
            if (filedDt.AddMonths(36) > this._runToDt || rdd.AddMonths(36) > this._runToDt) { taxStat = "Open"; }
            else if (modInOpen && !isDoc && !isJepPostAssessment) { taxStat = "Open"; }
            else if (!isDoc && !isJepPostAssessment && !modInOpen) { taxStat = "Closed"; }
            else if (isDoc && InList(appealCode, new int[] { 7, 11 })) { taxStat = (appealCode == 7 ? "Appeal" : "Tax Ct"); }
            else if (isJepPostAssessment) { taxStat = "Claim"; }
            else { taxStat = "Unknown"; }
            sr.TaxStat = taxStat;

            // Sums row amounts separately for ExcludeCD 901 and 902; either total beyond 1000 in
            // absolute value sets isLateNODSusp.
            double nodSusp901 = 0;
            double nodSusp902 = 0;
            foreach (System.Data.DataRow r in t.Select("ExcludeCD<>0"))
            {
                TypedDataSets.dsModule.TranscriptRow tr = (TypedDataSets.dsModule.TranscriptRow)r;
                if (tr.ExcludeCD == 901)
                {
                    nodSusp901 += tr.TxnAMT;
                }
                else if (tr.ExcludeCD == 902)
                {
                    nodSusp902 += tr.TxnAMT;
                }
            }


            bool isLateNODSusp = (Math.Abs(nodSusp901) > 1000 || Math.Abs(nodSusp902) > 1000);

            double lastPay = 0;
            double lastDoc = 0;


            // Among non-excluded rows whose code DataUtil.TranCodeFiter reports as TranType 40,
            // positive amounts add to lastPay and the rest to lastDoc. Either sum beyond 100 in
            // absolute value sets the flag, e.g. payments of 60 and 50 total 110.
            foreach (System.Data.DataRow r in t.Select("Excluded = 0"))
            {
                TypedDataSets.dsModule.TranscriptRow tr = (TypedDataSets.dsModule.TranscriptRow)r;
                if (DataUtil.TranCodeFiter(tr.TranCD).TranType == 40)
                {
                    if (tr.TxnAMT > 0)
                    {
                        lastPay += tr.TxnAMT;
                    }
                    else
                    {
                        lastDoc += tr.TxnAMT;
                    }
                }
            }

            bool isBalLateSuspCrd = (Math.Abs(lastPay) > 100 || Math.Abs(lastDoc) > 100);

            double penAmt = 0;
            if (this._IC.DMIProc.ModVal.Select("ModNo=" + modNo.ToString() + " and ValCD in (6015,4025)").Length > 0)
            {
                TypedDataSets.dsProc.ModValRow mv = (TypedDataSets.dsProc.ModValRow)this._IC.DMIProc.ModVal.Select("ModNo=" + modNo.ToString() + " and ValCD in (6015,4025)")[0];
                penAmt = Convert.ToDouble(mv.sValue);
            }
            bool hasPenaltyBalance = (Math.Abs(penAmt) > .01);
            bool isAffordRlf = (modRow.TaxType == 2);


            // ArcStat is 1 only when none of the four conditions holds; TaxType 2, a balance above
            // 0.01, or either late flag gives 0.
            int arcStat = (isBalLateSuspCrd || isLateNODSusp || hasPenaltyBalance || isAffordRlf ? 0 : 1);
            sr.ArcStat = arcStat;

            // For each transcript row: choose the TxnNo that supplies processing values, find a
            // base date, then compute dates by transaction-code group.
            foreach (TypedDataSets.dsModule.TranscriptRow tr in t)
            {
                DateTime claimDT = DateTime.MinValue;
                DateTime rr = DateTime.MinValue;
                DateTime dlnDt = DateTime.MinValue;
                bool lookFurther = false;
                int txnNo = 0;
                DateTime base20 = DateTime.MinValue;

                // A row with its own TranVal entries uses its own TxnNo and sets lookFurther,
                // which is stored in the SOL2 row.
                if (this._IC.DMIProc.TranVal.Select("ModNo=" + modNo.ToString() + " and TxnNo=" + tr.TxnNo.ToString()).Length > 0)
                {
                    txnNo = tr.TxnNo;
                    lookFurther = true;
                }
                else
                {
                    bool findnext = false;
                    // Otherwise the copy is scanned by descending RefNo, starting after the
                    // current row. Added, non-excluded rows are skipped; the first unadded row
                    // excluded with code 105 supplies txnNo, with lookFurther true only if that
                    // TxnNo has TranVal entries; an unadded non-excluded row ends the scan with
                    // lookFurther false. If nothing is chosen, txnNo stays 0.
                    foreach (System.Data.DataRow dr in t.Select("", "RefNo desc"))
                    {
                        TypedDataSets.dsModule.TranscriptRow tr1 = (TypedDataSets.dsModule.TranscriptRow)dr;
                        if (findnext)
                        {
                            if (tr1.Added == 0 && tr1.Excluded == 1 && tr1.ExcludeCD == 105)
                            {
                                txnNo = tr1.TxnNo;
                                //look for this txnno
                                if (this._IC.DMIProc.TranVal.Select("ModNo=" + modNo.ToString() + " and TxnNo=" + txnNo.ToString()).Length > 0)
                                {
                                    lookFurther = true;
                                    break;
                                }
                                //else we are done with this tr row
                                lookFurther = false;
                                break;
                            }
                            else if (tr1.Added == 1 && tr1.Excluded == 0) { continue; }
                            else if (tr1.Added == 0 && (tr1.Excluded == 0 || (tr1.Excluded == 1 && tr1.ExcludeCD == 105))) { lookFurther = false; break; }
                        }

                        if (tr1.TxnNo == tr.TxnNo) { findnext = true; }
                    }
                }

                // base20 is the start date of the cycle named by the chosen TxnNo's 6026 or 4000
                // value when that cycle exists in the static table, else the row's own TxnDT.
                // Convert.ToInt32 throws on a non-numeric cycle value.
                int cycleNo = 0;
                if (this._IC.DMIProc.TranVal.Select("ModNo=" + modNo.ToString() + " and TxnNo=" + txnNo.ToString() + " and ValCD in (6026,4000)").Length > 0)
                {
                    TypedDataSets.dsProc.TranValRow tpv = (TypedDataSets.dsProc.TranValRow)this._IC.DMIProc.TranVal.Select("ModNo=" + modNo.ToString() + " and TxnNo=" + txnNo.ToString() + " and ValCD in (6026,4000)")[0];
                    cycleNo = (tpv != null ? Convert.ToInt32(tpv.sValue) : 0);
                }
                if ((cycleNo != 0) && this._ind.StaticINData.Cycles.FindByCycleNo(cycleNo) != null)
                {
                    base20 = DataUtil.IntDateToDateTime(this._ind.StaticINData.Cycles.FindByCycleNo(cycleNo).StartDate);
                }
                if ((base20 == DateTime.MinValue))
                {
                    base20 = DataUtil.IntDateToDateTime(tr.TxnDT);
                }

                // Read under the same rules as ASED. The variable is declared at method level, so
                // once set it stays set for later rows.
                if (this._IC.DMIProc.ModVal.Select("ModNo=" + modNo.ToString() + " and ValCD in (6022,4034)").Length > 0)
                {
                    TypedDataSets.dsProc.ModValRow mv = (TypedDataSets.dsProc.ModValRow)this._IC.DMIProc.ModVal.Select("ModNo=" + modNo.ToString() + " and ValCD in (6022,4034)")[0];
                    if (this.IsNumeric(mv.sValue) && Convert.ToInt32(mv.sValue) >= 19540101)
                    {
                        asedInWindow = new DateTime(Convert.ToInt32(mv.sValue.Substring(0, 4)), Convert.ToInt32(mv.sValue.Substring(4, 2)), Convert.ToInt32(mv.sValue.Substring(6, 2)));
                    }
                }

                DateTime asedPlus = base20;
                DateTime base20Plus15 = base20.AddDays(15);
                // Falls back to RDD plus 36 months when no asedInWindow was found; asedPlus is
                // simply base20.
                DateTime asedPlus3Yrs = (asedInWindow != DateTime.MinValue ? asedInWindow : rdd.AddMonths(36));

                // Each TranCD group sets claimDT, rr or both, and the first matching group wins.
                // Here claimDT is the later of TxnDT plus 24 months and asedPlus3Yrs.
                if (InList(tr.TranCD, new int[] { 610, 620, 640, 650, 660, 670, 678, 680, 690, 694, 800, 806 }))
                {
                    DateTime txtYrPlus2 = DataUtil.IntDateToDateTime(tr.TxnDT).AddMonths(24);
                    claimDT = (asedPlus3Yrs > txtYrPlus2 ? asedPlus3Yrs : txtYrPlus2);
                }
                else if (InList(tr.TranCD, new int[] { 700, 710, 730, 790 }))
                {
                    // With either installment-agreement feature enabled, the candidate is base20
                    // plus 15 days plus 24 months; without them it is the f_dlnDate result plus 24
                    // months. In both cases claimDT is the later of the candidate and
                    // asedPlus3Yrs.
                    if ((this._ind.Features.Contains(Features.PeriodicInstallmentAgreement)) || (this._ind.Features.Contains(Features.StreamlinedInstallmentAgreement)))
                    {
                        DateTime dbase20plus24 = base20Plus15.AddMonths(24);
                        claimDT = (dbase20plus24 > asedPlus3Yrs ? dbase20plus24 : asedPlus3Yrs);
                    }
                    else
                    {
                        dlnDt = f_dlnDate(this._IC.DMIProc.TranVal, modNo, tr.TxnNo, DataUtil.IntDateToDateTime(tr.TxnDT), base20);

                        DateTime dlnDtPlus24 = dlnDt.AddMonths(24);
                        claimDT = (dlnDtPlus24 > asedPlus3Yrs ? dlnDtPlus24 : asedPlus3Yrs);
                    }
                }
                else if (InList(tr.TranCD, new int[] { 706, 716, 736, 756, 796 }))
                {
                    if ((this._ind.Features.Contains(Features.PeriodicInstallmentAgreement)) || (this._ind.Features.Contains(Features.StreamlinedInstallmentAgreement)))
                    {
                        DateTime dbase20plus24 = base20Plus15.AddMonths(24);
                        claimDT = (dbase20plus24 > asedPlus3Yrs ? dbase20plus24 : asedPlus3Yrs);
                    }
                    else
                    {
                        DateTime dbase20plus24 = asedPlus.AddMonths(24);
                        claimDT = (dbase20plus24 > asedPlus3Yrs ? dbase20plus24 : asedPlus3Yrs);
                    }
                }
                else if (InList(tr.TranCD, new int[] { 150, 290, 294, 298, 300, 304, 308 }) || InList(tr.TranCD, new int[] { 160, 163, 166, 170, 176, 180, 186, 200, 234, 238, 240, 243, 246, 270, 276, 280, 286, 310, 320, 350, 360 }))
                {
                    // This group sets only rr, at TxnDT plus 120 months, so claimDT stays
                    // MinValue.
                    rr = DataUtil.IntDateToDateTime(tr.TxnDT).AddMonths(120);
                }
                else if (InList(tr.TranCD, new int[] { 840, 846, 849, 1003, 1004 }))
                {
                    // This group sets both dates: claimDT at TxnDT plus 72 months and rr at TxnDT
                    // plus 24 months.
                    claimDT = DataUtil.IntDateToDateTime(tr.TxnDT).AddMonths(72);
                    rr = DataUtil.IntDateToDateTime(tr.TxnDT).AddMonths(24);
                }
                else if (InList(tr.TranCD, new int[] { 820, 824, 850, 890 }))
                {
                    if ((this._ind.Features.Contains(Features.PeriodicInstallmentAgreement)) || (this._ind.Features.Contains(Features.StreamlinedInstallmentAgreement)))
                    {
                        claimDT = base20Plus15.AddMonths(72);
                    }
                    else
                    {
                        dlnDt = f_dlnDate(this._IC.DMIProc.TranVal, modNo, tr.TxnNo, DataUtil.IntDateToDateTime(tr.TxnDT), base20);
                        // Without the feature flags, claimDT is set only when f_dlnDate returns a
                        // date other than MinValue; otherwise this row gets no SOL2 entry.
                        if (dlnDt != DateTime.MinValue)
                        {
                            claimDT = dlnDt.AddMonths(72);
                        }
                    }
                }
                else if (InList(tr.TranCD, new int[] { 826, 856, 876, 896, 898 }))
                {
                    if ((this._ind.Features.Contains(Features.PeriodicInstallmentAgreement)) || (this._ind.Features.Contains(Features.StreamlinedInstallmentAgreement)))
                    {
                        claimDT = base20Plus15.AddMonths(72);
                    }
                    else
                    {
                        claimDT = asedPlus.AddMonths(72);
                    }
                }

                // A row whose code is in no group keeps both dates at MinValue and is not
                // recorded.
                if ((claimDT != DateTime.MinValue || rr != DateTime.MinValue))
                {
                    this._sol2.AddSOL2Row(modNo, tr.TxnNo, 0, claimDT, rr, tr.DataSrce, lookFurther);
                }
            }

            // Commits the SOL edits and new SOL2 rows, which RunTool reads afterwards.
            this._sol.AcceptChanges();
            this._sol2.AcceptChanges();

            return 0;
        }



        /// <summary>
        /// Returns Unsettled, Closed, Use or Open for one side of a module. OverUnder must equal
        /// "Under" exactly for the under path; any other value takes the over path. With RetCursor
        /// true, one row explaining the result is left in _netStatRet.
        /// </summary>
        public string f_nettstat(int modNo, string OverUnder, bool RetCursor)
        {
            this._netStatRet = new AccAnalData.NetStatRetDataTable();
            object RetCd = "Test Value";

            TypedDataSets.dsModule.TranscriptDataTable t = new TypedDataSets.dsModule.TranscriptDataTable();
            t.Merge(new DataView(this._IC.DMIModule.Transcript, "ModNo=" + modNo.ToString(), "", DataViewRowState.CurrentRows).ToTable());

            double modBal = 0;
            if (this._IC.DMIProc.ModVal.Select("ModNo=" + modNo.ToString() + " and ValCD in (6015,4025)").Length > 0)
            {
                TypedDataSets.dsProc.ModValRow mv = (TypedDataSets.dsProc.ModValRow)this._IC.DMIProc.ModVal.Select("ModNo=" + modNo.ToString() + " and ValCD in (6015,4025)")[0];
                modBal = Convert.ToDouble(mv.sValue);
            }


            // A balance above 0.01 in absolute value returns Unsettled at once, with a RefNo 0 and
            // TranCD 0 row when requested; e.g. 0.005 falls through to the date checks.
            if (Math.Abs(modBal) > 0.01)
            {
                RetCd = "Unsettled";
                if (RetCursor)
                {
                    TypedDataSets.AccAnalData.NetStatRetRow nr = this._netStatRet.NewNetStatRetRow();
                    nr.ModNo = modNo;
                    nr.RefNo = 0;
                    nr.TranCD = 0;
                    this._netStatRet.AddNetStatRetRow(nr);
                }
                return RetCd.ToString();
            }

            int lastTranRefNo = 0;
            int lastPayRefNo = 0;
            // lastPayRefNo gets the highest RefNo of the first code set and lastTranRefNo that of
            // the second set, or keeps the first if the second set is empty; the Max then takes
            // the later. E.g. 12 from the first set and 9 from the second give 12, and no matching
            // rows leave 0.
            if (OverUnder == "Under")
            {

                object y = t.Compute("Max(RefNo)", "TranCD in (640,650,660,670,680) and Excluded=0");
                if (y != DBNull.Value)
                {
                    lastTranRefNo = Convert.ToInt32(y);
                }
                lastPayRefNo = lastTranRefNo;

                y = t.Compute("Max(RefNo)", "TranCD in (700,703,706,710,716,730,736,756,790,796) and Excluded=0");
                if (y != DBNull.Value)
                {
                    lastTranRefNo = Convert.ToInt32(y);
                }
            }
            else
            {
                object y = t.Compute("Max(RefNo)", "TranCD in (840,846,849) and Excluded=0");
                if (y != DBNull.Value)
                {
                    lastTranRefNo = Convert.ToInt32(y);
                }
                lastPayRefNo = lastTranRefNo;

                y = t.Compute("Max(RefNo)", "TranCD in (820,824,826,830,836,850,856,876,890,898) and Excluded=0");
                if (y != DBNull.Value)
                {
                    lastTranRefNo = Convert.ToInt32(y);
                }
            }

            lastPayRefNo = Math.Max(lastTranRefNo, lastPayRefNo);


            DateTime base20 = DateTime.MinValue;
            DateTime txtDate = DateTime.MinValue;
            DateTime dlnDate = DateTime.MinValue;
            DateTime solDt = DateTime.MinValue;

            // When no row has that RefNo, the side is Closed.
            if (t.Select("RefNo=" + lastPayRefNo.ToString()).Length > 0)
            {
                TypedDataSets.dsModule.TranscriptRow tr = (TypedDataSets.dsModule.TranscriptRow)t.Select("RefNo=" + lastPayRefNo.ToString())[0];
                // Same cycle lookup as f_SolFunc, but only the deciding row's own TranVal values
                // are used.
                if (this._IC.DMIProc.TranVal.Select("ModNo=" + modNo.ToString() + " and TxnNo=" + tr.TxnNo.ToString() + " and ValCD in (4000,6026)").Length > 0)
                {
                    TypedDataSets.dsProc.TranValRow tpv = (TypedDataSets.dsProc.TranValRow)this._IC.DMIProc.TranVal.Select("ModNo=" + modNo.ToString() + " and TxnNo=" + tr.TxnNo.ToString() + " and ValCD in (4000,6026)")[0];
                    int CycleNbr = Convert.ToInt32(tpv.sValue);
                    if (this._ind.StaticINData.Cycles.FindByCycleNo(CycleNbr) != null)
                    {
                        base20 = DataUtil.IntDateToDateTime(this._ind.StaticINData.Cycles.FindByCycleNo(CycleNbr).StartDate);
                    }
                }

                base20 = (base20 != DateTime.MinValue ? base20 : DataUtil.IntDateToDateTime(tr.TxnDT));

                dlnDate = f_dlnDate(this._IC.DMIProc.TranVal, modNo, tr.TxnNo, DataUtil.IntDateToDateTime(tr.TxnDT), base20);

                // solDt is TxnDT for the first code list, base20 for the second, and otherwise the
                // f_dlnDate result, falling back to TxnDT when that is MinValue.
                if (InList(tr.TranCD, new int[] { 640, 650, 660, 670, 680, 840, 846, 849 }))
                {
                    solDt = DataUtil.IntDateToDateTime(tr.TxnDT);
                }
                else if (InList(tr.TranCD, new int[] { 703, 756, 790, 796, 876, 890, 898 }))
                {
                    solDt = (base20 != DateTime.MinValue ? base20 : DataUtil.IntDateToDateTime(tr.TxnDT));
                }
                else
                {
                    solDt = (dlnDate != DateTime.MinValue ? dlnDate : DataUtil.IntDateToDateTime(tr.TxnDT));
                }

                // Under adds 24 months and Over adds 72. The result before the fixed cutoff date
                // is Closed, from the cutoff up to the run-to date is Use, and on or after the
                // run-to date is Open.
                if (OverUnder == "Under")
                {
                    txtDate = solDt.AddMonths(24);
                }
                else
                {
                    txtDate = solDt.AddMonths(72);
                }



                if (txtDate < new DateTime(1998, 7, 22))
                {
                    RetCd = "Closed";
                }
                else if (txtDate >= new DateTime(1998, 7, 22) && txtDate < this._runToDt)
                {
                    RetCd = "Use";
                }
                else if (txtDate >= this._runToDt)
                {
                    RetCd = "Open";
                }

                if (RetCursor)
                {
                    // Records RefNo, TranCD, solDt and txtDate of the deciding row.
                    this._netStatRet.AddNetStatRetRow(modNo, tr.RefNo, tr.TranCD, solDt, txtDate);
                }
                
            }
            else
            {
                RetCd = "Closed";
                if (RetCursor)
                {
                    TypedDataSets.AccAnalData.NetStatRetRow tr = this._netStatRet.NewNetStatRetRow();
                    tr.ModNo = modNo;
                    tr.RefNo = 0;
                    tr.TranCD = 0;
                    this._netStatRet.AddNetStatRetRow(tr);
                }

                return RetCd.ToString();
            }

            return RetCd.ToString();
        }

        /// <summary>
        /// Builds a date from the transaction's TranVal value with code 4001 or 6027: characters
        /// 5-7 (zero-based) give a day count and character 13 a single year digit, so the value
        /// must have at least 14 characters. The year used is the one nearest strtDt's year whose
        /// last digit matches; the result is that many days after December 31 of the year before.
        /// Returns txnDt when no numeric value exists.
        /// </summary>
        private DateTime f_dlnDate(TypedDataSets.dsProc.TranValDataTable tv, int modNo, int txnNo, DateTime txnDt, DateTime strtDt)
        {
            DateTime ad6402date = DateTime.MinValue;
            DateTime dlndate = DateTime.MinValue;

            DataRow[] trx = tv.Select("ModNo=" + modNo.ToString() + " and TxnNo=" + txnNo.ToString() + " and ValCD in (4001,6027)");

            if ((trx.Count() > 0) && IsNumeric(trx[0]["sValue"].ToString()))
            {
                TypedDataSets.dsProc.TranValRow tro = (TypedDataSets.dsProc.TranValRow)trx[0];
                int d = Convert.ToInt32(tro.sValue.Substring(5, 3));
                int onlyDecade = Convert.ToInt32(tro.sValue.Substring(13, 1));

                int sYear = strtDt.Year;

                if (onlyDecade.ToString() == sYear.ToString().Substring(3, 1))
                {
                    // Day counts of 400 or more lose 400, e.g. 410 becomes 10, while 045 stays 45
                    // and gives the 45th day of the year.
                    d = ((d >= 400) ? (d - 400) : d);
                    ad6402date = new DateTime((sYear - 1), 12, 31);
                    dlndate = ad6402date.AddDays(d);
                }
                else
                {
                    int pDate = 0;
                    // Example: start year 2013 and digit 5: 2014 and 2012 fail, then 2015 matches.
                    // Eleven consecutive years are checked, so every digit finds a year, and at
                    // equal distance the later year is tried first.
                    for (int x = 1; x <= 5; x++)
                    {
                        pDate = sYear + x;
                        if (onlyDecade.ToString() == pDate.ToString().Substring(3, 1))
                        {
                            d = ((d >= 400) ? (d - 400) : d);
                            ad6402date = new DateTime((pDate - 1), 12, 31);
                            dlndate = ad6402date.AddDays(d);
                            break;
                        }

                        pDate = sYear - x;
                        if (onlyDecade.ToString() == pDate.ToString().Substring(3, 1))
                        {
                            d = ((d >= 400) ? (d - 400) : d);
                            ad6402date = new DateTime((pDate - 1), 12, 31);
                            dlndate = ad6402date.AddDays(d);
                            break;
                        }
                    }
                }

                return dlndate;
            }

            return txnDt;

        }

        /// <summary>
        /// Strips one leading minus sign, then returns false if any character is not a digit 0-9;
        /// an empty string is false, and so is a decimal such as 12.5.
        /// </summary>
        private bool IsNumeric(string str)
        {
            Regex rgx = new Regex("[^0-9]");
            if (str.Length == 0) { return false; }

            return (rgx.IsMatch(str.Substring(0, 1) == "-" ? str.Substring(1) : str) ? false : true);
        }

        private bool InList(int item, int[] list)
        {
            return list.Contains(item);
        }

        /// <summary>
        /// Returns false with dt at MinValue when the parts do not form a real date, e.g. month 13
        /// or 30 February, so callers avoid the DateTime constructor's exception.
        /// </summary>
        private bool ValidDate(int Year, int Month, int Day, out DateTime dt)
        {
            dt = DateTime.MinValue;
            try
            {
                dt = new DateTime(Year, Month, Day);
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
