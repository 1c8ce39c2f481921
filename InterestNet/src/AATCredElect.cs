/*
 * Moves estimated-tax penalty activity for the selected 1120 modules (TaxType 2) onto a matching
 * later module of the same IDNo and ModDesc, then either posts the transcript changes or prints a
 * report. RunTool drives the work: it pairs each module with its partner and copies the selected
 * transcripts into a worker table. It then undoes earlier credit-elect edits with
 * PrepModForCredElect and runs the penalty engine once per pair through GetPenaltyForModule. The
 * engine's pen_res rows become adjusted, excluded, added and suspension transcript rows, and its
 * ce_params and ce_gridout results are kept per pair. Run1 merges the worker rows back after a
 * balance check, and Run2 feeds the kept results to the report; ModuleList and Run must be set
 * first, and RunTo, PnlOpt and SystemDefaults are read only on the Run2 path.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ServiceModel;
using System.Text;
using System.Reflection;
using System.Linq;

namespace InterestNet
{
    /// <summary>
    /// This tool moves penalties forward to the next available 710/716 suspension(s) in the 
    /// subsequent years module for the same editions.
    /// </summary>
    public class AATCredElect : IDisposable
    {
        /// <summary>
        /// Set once by Dispose(bool); no other member reads it.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Penalty engine input, rebuilt on each GetPenaltyForModule call from the partner module's
        /// data plus the original module's 830/836 rows.
        /// </summary>
        private TypedDataSets.PenaltyCompIn _lvcompIn;
        /// <summary>
        /// Engine output of the latest GetPenaltyForModule call; it is also published to
        /// _IC.CompPenOut, which RunTool reads right after the call.
        /// </summary>
        private TypedDataSets.PenaltyCompOut _compOut;
        /// <summary>
        /// Single-row calculation list (PenNo 101001, CalcNo 1) handed to the penalty loader.
        /// </summary>
        private TypedDataSets.PenaltySystemData.CalcNosDataTable _calcNos;
        /// <summary>
        /// Shared application controls: the module dataset, the penalty output slot, the main form
        /// and the general file info.
        /// </summary>
        private IntNetCtrls _IC;
        /// <summary>
        /// Application-wide singleton supplying static tax-type data, the root path and the version
        /// string.
        /// </summary>
        private InterestNetSingleton.IntNetAppObj _ind;
        private RunColumn _run;
        private Panel _pnlOpt;
        /// <summary>
        /// Module numbers chosen by the caller; only those whose module has TaxType 2 take part.
        /// </summary>
        private List<int> _moduleList;
        /// <summary>
        /// Selected TaxType 2 modules in ModuleList order; every later loop in RunTool walks this
        /// list.
        /// </summary>
        private List<int> _origMods;
        /// <summary>
        /// Integer-encoded date shown in the Run2 report heading after conversion with
        /// DataUtil.IntDateToDateTime.
        /// </summary>
        private int _runTo;
        /// <summary>
        /// One marker row per module role: 0 for an original that found a partner, 1 for that
        /// partner, -1 for an original with none.
        /// </summary>
        private TypedDataSets.AccAnalData.a11ModsTempDataTable _allModsTemp;
        /// <summary>
        /// Transcript keys (ModNo, TxnNo) queued for deletion by PrepModForCredElect; filled across
        /// all modules of one RunTool call.
        /// </summary>
        private TypedDataSets.AccAnalData.DelRecsDataTable _delRecs;
        /// <summary>
        /// One row per pair, keyed by original module number c_ModNo, holding the partner number
        /// n_ModNo, the 830/836 out and 710/716 in totals and the engine's ce_params values.
        /// </summary>
        private TypedDataSets.AccAnalData.CEParamsDataTable _CEParams;
        /// <summary>
        /// Per-period engine grid rows stored under the partner module number, used only by the
        /// Run2 report.
        /// </summary>
        private TypedDataSets.AccAnalData.CEGridOutDataTable _CEGridout;
        /// <summary>
        /// Worker copy of the selected modules' transcripts; all edits happen here, and only Run1
        /// merges it back.
        /// </summary>
        private TypedDataSets.dsModule.TranscriptDataTable _resultTxns;
        /// <summary>
        /// Display lines for modules lacking a partner or penalty data; any entry stops the run.
        /// </summary>
        private List<string> _modsNeedPendata;
        /// <summary>
        /// Read on the Run2 path for the report footer, so it must be set before a Run2.
        /// </summary>
        private TypedDataSets.AccAnalData.SystemDefaultsDataTable _systemDefaults;

        /// <summary>
        /// Only stores the controls and the singleton; RunTool builds every working table on each
        /// call, so one instance can be run repeatedly.
        /// </summary>
        public AATCredElect(IntNetCtrls IC)
        {
            this._IC = IC;
            this._ind = InterestNetSingleton.IntNetAppObj.Instance;
        }
        public void Dispose()
        {
            Dispose(true);
            // Stops the finalizer from running after an explicit Dispose.
            System.GC.SuppressFinalize(this);        
        }

        /// <summary>
        /// Sets the disposed flag on the first call; later calls do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if(!this.disposed)
            {                                
                this.disposed = true;
            }
        }

        // Use C# destructor syntax for finalization code.
        ~AATCredElect()      
        {
            // Call Dispose with false.  Since we're in the destructor call, the managed resources will be disposed of anyways.
            Dispose(false);
        }
       
        /// <summary>
        /// Run1 posts the results, Run2 prints the report; any other value lets RunTool compute
        /// everything and return 1 without either.
        /// </summary>
        public RunColumn Run
        {
            get { return this._run; }
            set { this._run = value; }
        }
        /// <summary>
        /// Panel that receives the Run2 report output.
        /// </summary>
        public Panel PnlOpt 
        {
            get { return this._pnlOpt; }
            set { this._pnlOpt = value; }
        }
        /// <summary>
        /// Must be non-null before RunTool, which enumerates it without a null check.
        /// </summary>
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
        /// Source of the ReportHdr2 string used as the report footer.
        /// </summary>
        public TypedDataSets.AccAnalData.SystemDefaultsDataTable SystemDefaults
        {
            get { return this._systemDefaults; }
            set { this._systemDefaults = value; }
        }


        /// <summary>
        /// Public funcation called to run the tool and either create a run report, or post the transactions.
        /// </summary>
        /// <returns>User did not setup 1120 modules - return 0 to fail run</returns>
        public int RunTool()
        {
            //---------------------------------------
            ///Get all the info that we need.
            ///Make sure there is more than 1 module selected
            ///see if there are any pentalties
            ///prep modules for run (where Credit Elect is not already setup);
            ///Save data to new temp tables
            ///if run 1, save to database
            ///---------------------------------------
            int modlistitems = 0;
            // Counts the selected 1120 modules; FindByModNo is dereferenced directly, so every
            // listed number must exist in the Module table.
            foreach (int cc in _moduleList)
            {
                if (_IC.DMIModule.Module.FindByModNo(cc).TaxType == 2)
                    modlistitems++;
            }
            // With no 1120 module selected the tool returns 0 before any working table is built.
            if (modlistitems == 0)
            {
                DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "1120 modules must be selected before running this analysis.", "Module Selection", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return 0;  //RunTool failed because 1120 modules were not present in the selected list. 
            }
            // All working tables are recreated per call so results of an earlier call never carry
            // over.
            _origMods = new List<int>();
            _allModsTemp = new TypedDataSets.AccAnalData.a11ModsTempDataTable();
            _delRecs = new TypedDataSets.AccAnalData.DelRecsDataTable();
            _CEParams = new TypedDataSets.AccAnalData.CEParamsDataTable();
            _CEGridout = new TypedDataSets.AccAnalData.CEGridOutDataTable();
            _resultTxns = new TypedDataSets.dsModule.TranscriptDataTable();
            _modsNeedPendata = new List<string>();

            //here we are collecting the selected 1120 modules and copying their transcripts.
            foreach (int id in _moduleList)
            {
                if (_IC.DMIModule.Module.FindByModNo(id).TaxType == 2)
                {
                    _origMods.Add(id);
                    // ImportRow copies each row with its values and row state into the worker
                    // table, so later edits leave the module transcript untouched until the Run1
                    // merge.
                    foreach (DataRow row in _IC.DMIModule.Transcript.Select("ModNo=" + id.ToString()))
                    {
                        TypedDataSets.dsModule.TranscriptRow tD = (TypedDataSets.dsModule.TranscriptRow)row;
                        _resultTxns.ImportRow(tD);  //Create a "worker" table for use to assemle data in, while checking.  
                    }
                }
            }

            TypedDataSets.dsModule.ModuleRow mrowo;
            TypedDataSets.dsModule.ModuleRow mrow;
            int year;
            int month;

            // Each original module looks for one partner; the first matching row is taken when
            // several qualify.
            foreach (int origMod in _origMods)
            {
                mrowo = _IC.DMIModule.Module.FindByModNo(origMod);
                mrow = null;

                // The first choice is the module exactly one tax year later with the same month,
                // IDNo, ModDesc and TaxType 2; single quotes are doubled because the filter uses
                // DataTable expression syntax.
                if (_IC.DMIModule.Module.Select("IDNo='" + mrowo.IDNo.Trim().Replace("'", "''") + "' and TaxYear=" +
                    (mrowo.TaxYear + 1).ToString() + " and TaxMonth=" + mrowo.TaxMonth.ToString() +
                    " and TaxType=2 and ModDesc='" + mrowo.ModDesc.Replace("'", "''") + "'").Length > 0)
                {
                    mrow = (TypedDataSets.dsModule.ModuleRow)_IC.DMIModule.Module.Select("IDNo='" + mrowo.IDNo.Replace("'", "''") +
                        "' and TaxYear=" + (mrowo.TaxYear + 1).ToString() + " and TaxMonth=" + mrowo.TaxMonth.ToString() +
                        " and TaxType=2 and ModDesc='" + mrowo.ModDesc.Replace("'", "''") + "'")[0];
                }

                if (mrow == null)
                {
                    // Otherwise the search steps forward one period at a time from the month after
                    // the module. Example: TaxYear Y, TaxMonth 6 checks Y/07 through Y+1/05, then
                    // advances to Y+1/06 and the stop test breaks; TaxMonth 12 checks Y+1/01
                    // through Y+1/11.
                    month = mrowo.TaxMonth == 12 ? 1 : mrowo.TaxMonth + 1;
                    year = mrowo.TaxMonth == 12 ? mrowo.TaxYear + 1 : mrowo.TaxYear;
                    do
                    {
                        if (_IC.DMIModule.Module.Select("IDNo='" + mrowo.IDNo.Trim().Replace("'", "''") + "' and TaxYear=" +
                        (year).ToString() + " and TaxMonth=" + month.ToString() +
                        " and TaxType=2 and ModDesc='" + mrowo.ModDesc.Replace("'", "''") + "'").Length > 0)
                        {
                            mrow = (TypedDataSets.dsModule.ModuleRow)_IC.DMIModule.Module.Select("IDNo='" + mrowo.IDNo.Replace("'", "''") +
                                "' and TaxYear=" + year + " and TaxMonth=" + month.ToString() +
                                " and TaxType=2 and ModDesc='" + mrowo.ModDesc.Replace("'", "''") + "'")[0];
                        }
                        // The year rolls over before the month changes, so the test still sees 12
                        // while on December.
                        year = month == 12 ? year + 1 : year;
                        month = month == 12 ? 1 : month + 1;
                        if (month == mrowo.TaxMonth && year >= mrowo.TaxYear + 1)  //Stop once a full year of periods after the module has been searched.
                        {
                            break;
                        }


                    } while (mrow == null);
                }

                // A paired module adds markers 0 and 1 and a zeroed CEParams row that later steps
                // fill; an unpaired one adds only a -1 marker.
                if (mrow != null)
                {
                    _allModsTemp.Adda11ModsTempRow(mrowo.ModNo, 00);
                    _allModsTemp.Adda11ModsTempRow(mrow.ModNo, 01);
                    _CEParams.AddCEParamsRow(mrowo.ModNo, mrow.ModNo, 00, 00, 0000.00, 0000.00, 0000.00, 0000.00,
                       0000.00, 0000.00, 0000.00, 0000.00, 0000.00, 0000.00, 0000.00, 0000.00, 0000.00,
                       0000.00, 0000.00, 0000.00, 0000, 0000);
                }
                else
                {
                    _allModsTemp.Adda11ModsTempRow(mrowo.ModNo, -1);
                }

            }

            
            // Summing the markers per module classifies it. Example: a partner of one original
            // gives 1; an unpaired original gives -1; a paired original that is also another's
            // partner gives 0 + 1 = 1; an unpaired original that is also a partner gives -1 + 1 =
            // 0 and is not flagged.
            var groups = from amrow in _allModsTemp
                         group amrow by amrow.ModNo into g
                         select new { ModNo = g.Key, SumPen = g.Sum(amrow => Convert.ToInt32(amrow.pendata)) };

            foreach (var v in groups)
            {
                // A positive sum means the module serves as a partner, so it needs an estimated
                // tax penalty (101001) row in DMIPenEstPayCorp.
                if (v.SumPen > 0)
                {
                    if (_IC.DMIPenEstPayCorp == null || _IC.DMIPenEstPayCorp.PenEstCorpCalc.FindByModNoPenNo(v.ModNo, 101001) == null)
                    {
                        string idd = _IC.DMIModule.Module.FindByModNo(v.ModNo).IDNo;
                        // The period shows the year, a slash and the month padded to two digits,
                        // so month 3 of year Y shows as Y/03.
                        string yypp = _IC.DMIModule.Module.FindByModNo(v.ModNo).TaxYear.ToString() + "/" + _IC.DMIModule.Module.FindByModNo(v.ModNo).TaxMonth.ToString().PadLeft(2, '0');
                        string moddesc = _IC.DMIModule.Module.FindByModNo(v.ModNo).ModDesc;
                        _modsNeedPendata.Add(idd + "    " + yypp + "   " + moddesc);
                    }
                }
                else if (v.SumPen < 0)
                {
                    // A negative sum means an original with no later module to receive the credit.
                    string idd = _IC.DMIModule.Module.FindByModNo(v.ModNo).IDNo;
                    string yypp = _IC.DMIModule.Module.FindByModNo(v.ModNo).TaxYear.ToString() + "/" + _IC.DMIModule.Module.FindByModNo(v.ModNo).TaxMonth.ToString().PadLeft(2, '0');
                    string moddesc = _IC.DMIModule.Module.FindByModNo(v.ModNo).ModDesc;
                    _modsNeedPendata.Add(idd + "    " + yypp + "   " + moddesc);
                }

            }
                
            // Any flagged module ends the run with 0 before the worker table is changed; up to
            // five are listed by name, and more get a general message.
            if (_modsNeedPendata.Count > 0)
            {
                if (_modsNeedPendata.Count <= 5)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Estimated Payment Penalty data or next year modules do not exist for the following:\n\n");
                    foreach (string str in _modsNeedPendata)
                    {
                        sb.Append(str + "\n");
                    }
                    DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, sb.ToString(), "Credit Elects", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "Estimated Payment Penalty data and/or next year modules were not found for many or all of the modules required.  Please make sure that the corresponding next tax year's modules that accept the Credit Elect transfers for all of the modules selected for analysis have had the correct Estimated Payment Penalty data entered.", "Credit Elects", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                return 0;
            }
            
            // Every original is reset first so that rows added and exclusions made by an earlier
            // credit-elect posting do not feed into this run's totals.
            foreach (int origModNo in _origMods)
            {
                PrepModForCredElect(origModNo);
            }

            foreach (int omn in _origMods)
            {
                // Only originals that found a partner have a CEParams row; the others get no
                // further processing.
                if (_CEParams.FindByc_ModNo(omn) != null)
                {
                    // Sums the original module's own active 830/836 rows; Added <> 1 leaves out
                    // rows this tool created. Compute returns DBNull when nothing matches, which
                    // the type test turns into 0.
                    object cced = _resultTxns.Compute("Sum(TxnAMT)", "ModNo=" + omn.ToString() + " and TranCD in (830,836) and Excluded=0 and Added <> 1");
                    double CEOut = cced.GetType() == typeof(double) ? Convert.ToDouble(cced) : 0;

                    // The same rows are copied into a small table that GetPenaltyForModule feeds
                    // to the engine as extra payments.
                    DataTable dt830836 = new DataTable();
                    dt830836.Columns.Add("TxnNo", typeof(int));
                    dt830836.Columns.Add("TxnDt", typeof(int));
                    dt830836.Columns.Add("TxnAmt", typeof(double));

                    foreach (DataRow dr in _resultTxns.Select("ModNo=" + omn.ToString() + " and TranCD in (830,836) and Excluded=0 and Added <> 1"))
                    {
                        TypedDataSets.dsModule.TranscriptRow tD = (TypedDataSets.dsModule.TranscriptRow)dr;
                        dt830836.Rows.Add(new object[] { tD.TxnNo, tD.TxnDT, tD.TxnAMT });
                    }
                    dt830836.AcceptChanges();

                    // The return due date comes from the original module (c_ModNo equals omn here)
                    // and becomes the run-to date for the partner's computation.
                    int rdd = 0;
                    if (_CEParams.Select("c_ModNo =" + omn).Length > 0)
                    {
                        rdd = FindModReturnDue((int)_CEParams.Select("c_ModNo =" + omn)[0]["c_ModNo"]);
                    }

                    // Only an outgoing total of at least 0.01 is processed; a zero or negative
                    // total leaves the pair's totals at zero.
                    if (!(CEOut < 0.01) && _IC.DMIModule.Module.FindByModNo(omn).TaxType == 2)
                    {
                        int nexmod = 0;
                        if (_CEParams.FindByc_ModNo(omn) != null)
                        {
                            nexmod = _CEParams.FindByc_ModNo(omn).n_ModNo;
                            double cIn = 0;
                            // The incoming 710/716 total is read from the live partner transcript,
                            // because the partner's rows are in the worker table only when the
                            // partner was selected itself.
                            foreach (DataRow dr in _IC.DMIModule.Transcript.Select("ModNo=" + nexmod.ToString() +
                                " and TranCD in (710,716)", "", DataViewRowState.CurrentRows))
                            {
                                TypedDataSets.dsModule.TranscriptRow tD = (TypedDataSets.dsModule.TranscriptRow)dr;
                                cIn += tD.TxnAMT;
                            }
                            // Both totals are stored on the pair's CEParams row for the Run1
                            // balance check and the report.
                            _CEParams.FindByc_ModNo(omn).c_ce_out = CEOut;
                            _CEParams.FindByc_ModNo(omn).n_ce_in = cIn;
                        }

                        //Run penalty routine for just this module comp and put result into .pen_res
                        bool penfound = GetPenaltyForModule(nexmod, dt830836, rdd);
                        // A failed engine run aborts the whole tool with 0; the module transcript
                        // is unchanged because nothing has been merged yet.
                        if (!penfound)
                        {
                            string ddd = _IC.DMIModule.Module.FindByModNo(omn).IDNo;
                            string zzd = _IC.DMIModule.Module.FindByModNo(omn).TaxYear.ToString() + "/" + _IC.DMIModule.Module.FindByModNo(omn).TaxMonth.ToString().PadLeft(2, '0');
                            string moddesc = _IC.DMIModule.Module.FindByModNo(omn).ModDesc;
                            DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "A problem was encountered while processing the penalty data for the following modules: " + ddd + "    " + zzd + "   " + moddesc, "Processing Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return 0;
                        }
                        else
                        {
                            // ncount carries the RefNo base across the rows added for this module;
                            // each new row takes the next RefNo not used in the module.
                            int ncount = 0;
                            // With no pen_res rows the transcript is left as it is, but the
                            // parameters and grid are still kept.
                            if (_IC.CompPenOut.pen_res.Count > 0)
                            {
                                // Holds the RefNo of the last pencode 1 row seen, which becomes
                                // the washout RefNo base when no excluded 836 exists.
                                int copy830 = 0;

                                //get adj date for 830/836s
                                foreach (DataRow dr in _IC.CompPenOut.pen_res.Select("pencode = 1"))
                                {
                                    TypedDataSets.PenaltyCompOut.pen_resRow prr = (TypedDataSets.PenaltyCompOut.pen_resRow)dr;
                                    // pnum is the TxnNo of a worker row in this module, matching a
                                    // TxnNo that GetPenaltyForModule passed to the engine, so it
                                    // must name an existing row.
                                    _resultTxns.FindByModNoTxnNo(omn, prr.pnum).AdjDT = prr.adj_date;
                                    copy830 = _resultTxns.FindByModNoTxnNo(omn, prr.pnum).RefNo;  //Holding the "largest" RefNo for later use, when creating RefNos for the "WashOut" transcript record.
                                }

                                //exclude existing penalties
                                foreach (DataRow dr in _IC.CompPenOut.pen_res.Select("pencode = 3"))
                                {
                                    TypedDataSets.PenaltyCompOut.pen_resRow prr = (TypedDataSets.PenaltyCompOut.pen_resRow)dr;
                                    // Exclude code 105 is the one PrepModForCredElect looks for
                                    // when it undoes this split on a later run.
                                    _resultTxns.FindByModNoTxnNo(omn, prr.pnum).Excluded = 1;
                                    _resultTxns.FindByModNoTxnNo(omn, prr.pnum).ExcludeCD = 105;
                                    _resultTxns.FindByModNoTxnNo(omn, prr.pnum).Comment = "Excluded - Split into multiple TC 836 transactions for Credit Elect";
                                }

                                //new penalties
                                foreach (DataRow dr in _IC.CompPenOut.pen_res.Select("pencode = 2"))
                                {
                                    TypedDataSets.PenaltyCompOut.pen_resRow prr = (TypedDataSets.PenaltyCompOut.pen_resRow)dr;
                                    // The RefNo base is the highest RefNo among excluded 836 rows
                                    // when any exist, otherwise the running ncount. Example:
                                    // excluded 836 RefNos 3 and 5, with RefNo 6 already taken,
                                    // give ncount 7.
                                    if (_resultTxns.Select("ModNo=" + omn.ToString() + " and TranCD=836 and Excluded=1").Length > 0)
                                    {
                                        ncount = (int)_resultTxns.Compute("Max(RefNo)", "ModNo=" + omn.ToString() + " and TranCD=836 and Excluded=1");
                                    }
                                    // The new TxnNo is one above the module's current maximum; the
                                    // module always has rows here because its 830/836 total was
                                    // positive.
                                    int txno = (int)_resultTxns.Compute("Max(TxnNo)", "ModNo=" + omn.ToString());
                                    txno++;
                                    do
                                    {
                                        ncount++;
                                    } while (_resultTxns.Select("ModNo=" + omn.ToString() + " and RefNo=" + ncount.ToString()).Length != 0);
                                    TypedDataSets.dsModule.TranscriptRow newTxn = _resultTxns.NewTranscriptRow();
                                    newTxn.ModNo = omn;
                                    newTxn.TxnNo = txno;
                                    // Added = 1 marks the row as tool-made, which keeps it out of
                                    // later 830/836 totals and lets PrepModForCredElect remove it
                                    // on a rerun.
                                    newTxn.Added = 1;
                                    newTxn.TranCD = prr.icode;
                                    newTxn.TxnDT = prr.pen_date;
                                    newTxn.TxnAMT = prr.pen_amt;
                                    newTxn.AdjDT = prr.adj_date;
                                    newTxn.RefNo = ncount;
                                    newTxn.TranType = 10;
                                    newTxn.SuspCD = 100;
                                    newTxn.Comment = "Added - see related Credit Elect suspension";

                                    // ReduceGATT is inherited from the transaction named by pnum
                                    // when that row exists.
                                    if (_resultTxns.FindByModNoTxnNo(omn, prr.pnum) != null)
                                    {
                                        int reduceGATT = _resultTxns.FindByModNoTxnNo(omn, prr.pnum).ReduceGATT;
                                        newTxn.ReduceGATT = reduceGATT;
                                    }

                                    _resultTxns.AddTranscriptRow(newTxn);
                                }


                                //process washouts
                                foreach (DataRow dr in _IC.CompPenOut.pen_res.Select("pencode = 4"))
                                {
                                    TypedDataSets.PenaltyCompOut.pen_resRow prr = (TypedDataSets.PenaltyCompOut.pen_resRow)dr;
                                    // A washout is written only when the suspension date differs
                                    // from the adjustment date; equal dates produce no row.
                                    if (prr.susp_date != prr.adj_date)
                                    {
                                        if (_resultTxns.Select("ModNo=" + omn.ToString() + " and TranCD=836 and Excluded=1").Length > 0)
                                        {
                                            ncount = (int)_resultTxns.Compute("Max(RefNo)", "ModNo=" + omn.ToString() + " and TranCD=836 and Excluded=1");
                                        }
                                        else
                                        {
                                            // With no excluded 836 rows the base falls back to the
                                            // RefNo held from the pencode 1 pass.
                                            ncount = copy830;
                                        }
                                        int txnno = (int)_resultTxns.Compute("Max(TxnNo)", "ModNo=" + omn.ToString());
                                        txnno++;
                                        do
                                        {
                                            ncount++;
                                        } while (_resultTxns.Select("ModNo=" + omn.ToString() + " and RefNo=" + ncount.ToString()).Length != 0);

                                        TypedDataSets.dsModule.TranscriptRow washOut = _resultTxns.NewTranscriptRow();
                                        washOut.ModNo = omn;
                                        washOut.TxnNo = txnno;
                                        washOut.Added = 1;
                                        washOut.TranCD = prr.icode;
                                        washOut.TxnDT = prr.pen_date;
                                        // The negated amount offsets the engine's penalty amount;
                                        // unlike added penalties, the row carries SuspDT and
                                        // TranType 60 instead of 10.
                                        washOut.TxnAMT = prr.pen_amt * -1;
                                        washOut.AdjDT = prr.adj_date;
                                        washOut.SuspDT = prr.susp_date;
                                        washOut.RefNo = ncount;
                                        washOut.TranType = 60;
                                        washOut.SuspCD = 100;
                                        washOut.Comment = "Credit Elect related suspension";
                                        _resultTxns.AddTranscriptRow(washOut);
                                    }
                                }
                            }
                            // The CEParams row made during pairing takes the engine's first
                            // ce_params row; n_ModNo, c_ce_out and n_ce_in keep the values set
                            // earlier.
                            TypedDataSets.AccAnalData.CEParamsRow newParm = _CEParams.FindByc_ModNo(omn);
                            newParm.c_ModNo = omn;
                            newParm.n_ModNo = newParm.n_ModNo;
                            newParm.n_Lcu = _IC.CompPenOut.ce_params[0].n_lcu;
                            newParm.n_except = _IC.CompPenOut.ce_params[0].n_exception;
                            newParm.n_tax = _IC.CompPenOut.ce_params[0].n_tax;
                            newParm.n_holdtax = _IC.CompPenOut.ce_params[0].n_holdtax;
                            newParm.n_fueloil = _IC.CompPenOut.ce_params[0].n_fueloil;
                            newParm.n_lookback = _IC.CompPenOut.ce_params[0].n_lookback;
                            newParm.n_subtot = _IC.CompPenOut.ce_params[0].n_subtotal;
                            newParm.n_safehard = _IC.CompPenOut.ce_params[0].n_safeharb;
                            newParm.n_perctax = _IC.CompPenOut.ce_params[0].n_perctax;
                            newParm.c_tax = _IC.CompPenOut.ce_params[0].c_tax;
                            newParm.n_due_pe = _IC.CompPenOut.ce_params[0].n_due_pe;
                            newParm.per_1_owed = _IC.CompPenOut.ce_params[0].period1_owed;
                            newParm.per_2_owed = _IC.CompPenOut.ce_params[0].period2_owed;
                            newParm.per_3_owed = _IC.CompPenOut.ce_params[0].period3_owed;
                            newParm.per_4_owed = _IC.CompPenOut.ce_params[0].period4_owed;
                            newParm.per_5_owed = _IC.CompPenOut.ce_params[0].period5_owed;
                            newParm.c_ce_out = newParm.c_ce_out;
                            newParm.n_ce_in = newParm.n_ce_in;
                            newParm.per_qty = _IC.CompPenOut.ce_params[0].instdateqty;
                            newParm.assbill = _IC.CompPenOut.ce_params[0].assbill;
                            _CEParams.AcceptChanges();

                            // Grid rows are stored under the partner number, which the report
                            // query joins back to CEParams through n_ModNo.
                            foreach (TypedDataSets.PenaltyCompOut.ce_gridoutRow gridrow in _IC.CompPenOut.ce_gridout)
                            {
                                _CEGridout.AddCEGridOutRow(_CEParams.FindByc_ModNo(omn).n_ModNo, gridrow.q_per, DataUtil.IntDateToDateTime(gridrow.pay_date),
                                    gridrow.per_paid, gridrow.per_owed, gridrow.cum_owed, gridrow.per_need, gridrow.ce_used,
                                    gridrow.cum_paid_and_ce, gridrow.next_yr, gridrow.next_mo);
                            }
                            dt830836.Dispose();
                        }
                    }
                }
            }

            // Posting path: check that each pair balances, then merge.
            if (_run == RunColumn.Run1)
            {
                bool allMods = true;
                StringBuilder mismatch = new StringBuilder();
                foreach (TypedDataSets.AccAnalData.CEParamsRow r in _CEParams)
                {
                    // The test passes only when the out and in totals cancel to under 0.01.
                    // Example: 500.00 out with -500.00 in gives 0 and passes; -499.00 in leaves
                    // 1.00 and is listed. Pairs skipped for a small outgoing total still hold 0
                    // and 0 and pass.
                    if (!(Math.Abs(r.c_ce_out + r.n_ce_in) < 0.01))
                    {
                        allMods = false;
                        TypedDataSets.dsModule.ModuleRow cM = _IC.DMIModule.Module.FindByModNo(r.c_ModNo);
                        TypedDataSets.dsModule.ModuleRow nM = _IC.DMIModule.Module.FindByModNo(r.n_ModNo);
                        // Each mismatch is listed by the original module's IDNo, tax type
                        // description and period.
                        string inconsitantMod = cM.IDNo + " " + _ind.StaticINData.TaxType.FindByTaxType(cM.TaxType).sDesc + " " + cM.TaxYear.ToString().PadLeft(4, '0') + "/" + cM.TaxMonth.ToString().PadLeft(2, '0');
                        mismatch.Append(inconsitantMod + "\n");
                    }
                }

                // Answering No returns 0 and leaves the module transcript unmerged; Yes posts
                // anyway.
                if (!allMods)
                {
                    DialogResult dr = DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "\nThe sum of original TC 830/836 transactions in the selected module(s) does not equal the sum of the TC 710/716 transaction in the subsequent year’s module(s).  Do you want to continue and post the results of the Credit Elect analysis? \n\n" + mismatch.ToString(),
                        "WARNING!", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

                    if(dr == DialogResult.No)
                        return 0;
                }

                // Merge applies the worker table's edited, added and deleted rows to the live
                // transcript by key; this is the only write back to the module data.
                _IC.DMIModule.Transcript.Merge(_resultTxns);

                DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "Processing completed successfully.", "Credit Elect Posting ", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (_run == RunColumn.Run2)
            {
                // An empty grid means no pair reached the engine, so no report is produced.
                if (_CEGridout.Count() == 0)
                {
                    DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "The required Estimated Tax Penalty data was not found or there were no matching TC 71X / 83X transactions for the module(s) selected.  Please make sure that all modules selected for the analysis (and the corresponding modules that accept the Credit Elect transfers) contain the correct Estimated Tax Penalty data and TC 71X / 83X transactions.", "Credit Elect", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return 0;
                }

                
                // Joins each grid row to its CEParams row by partner number, then to the original
                // module and its tax type description, ordered by IDNo, tax type, period, module
                // and q_per; CeOrNcred is the constant 1.
                var q = from gridrow in _CEGridout
                        from parmrow in _CEParams
                        where gridrow.ModNo == parmrow.n_ModNo
                        from modrow in _IC.DMIModule.Module
                        where parmrow.c_ModNo == modrow.ModNo
                        from ttrow in _ind.StaticINData.TaxType
                        where modrow.TaxType == ttrow.TaxType
                        orderby modrow.IDNo, modrow.TaxType, modrow.TaxYear, modrow.TaxMonth, modrow.ModNo, gridrow.q_per
                        select new
                        {
                            CeOrNcred = 1,
                            c_ModNo = parmrow.c_ModNo,
                            n_ModNo = parmrow.n_ModNo,
                            n_Lcu = parmrow.n_Lcu,
                            n_exception = parmrow.n_except,
                            n_tax = parmrow.n_tax,
                            n_holdtax = parmrow.n_holdtax,
                            n_fueloil = parmrow.n_fueloil,
                            n_lookback = parmrow.n_lookback,
                            n_subtot = parmrow.n_subtot,
                            n_safeharb = parmrow.n_safehard,
                            n_perctax = parmrow.n_perctax,
                            c_tax = parmrow.c_tax,
                            n_due_pe = parmrow.n_due_pe,
                            per1_owed = parmrow.per_1_owed,
                            per2_owed = parmrow.per_2_owed,
                            per3_owed = parmrow.per_3_owed,
                            per4_owed = parmrow.per_4_owed,
                            per5_owed = parmrow.per_5_owed,
                            c_ce_out = parmrow.c_ce_out,
                            n_ce_in = parmrow.n_ce_in,
                            per_qty = parmrow.per_qty,
                            assbill = parmrow.assbill,
                            IDNo = modrow.IDNo,
                            TaxType = modrow.TaxType,
                            TaxYear = modrow.TaxYear,
                            TaxMonth = modrow.TaxMonth,
                            sDesc = ttrow.sDesc,
                            q_per = gridrow.q_per,
                            pay_date = gridrow.pay_date,
                            per_paid = gridrow.per_paid,
                            per_owed = gridrow.per_owed,
                            cum_owed = gridrow.cum_owed,
                            per_need = gridrow.per_need,
                            ce_used = gridrow.ce_used,
                            cum_pdandce = gridrow.cum_pdandce,
                            next_yr = gridrow.next_yr,
                            next_mo = gridrow.next_mo
                        };

                DataTable dt = new DataTable();
                dt.TableName = "1";

                using (var lh = new LinqHelper())
                {
                    dt = lh.LINQToDataTable(q);
                }

                // The name is set again because LINQToDataTable returns a new table.
                dt.TableName = "1";


                // GetHdrTable must run before the first row of dtHdr is read; the footer goes into
                // that header row.
                SetReportRun rv = new SetReportRun(_IC.MainFrm);
                rv.ReleaseString = _ind.ExecutingAssemblyVersion;
                rv.GetHdrTable();
                rv.dtDet = dt;
                TypedDataSets.AnalyzeReportsData.HdrDataTable dtHdr = rv.dtHdr;
                TypedDataSets.AnalyzeReportsData.HdrRow hdr = (TypedDataSets.AnalyzeReportsData.HdrRow)dtHdr.Rows[0];
                rv.ReportTitle = "Credit Elect Analysis";
                rv.ReportFileName = _ind.Root + "\\cred_elect.rpt";
                rv.ReportOutPanel = this._pnlOpt;
                rv.HDR1 = _IC.DMIGeneral.FileInfo[0].ClientName;
                rv.HDR2 = "Credit Elect Analysis Report";
                // RunTo is an integer date converted for display in the heading.
                rv.HDR3 = "(Computed Through " + DataUtil.IntDateToDateTime(_runTo).ToShortDateString();
                hdr.Foot1 = _systemDefaults.FindByParameter((int)SysDefParams.ReportHdr2).StringValue;
                rv.SetCopyRight = ReportingUtils.ReportCopyright.Copyright0403;
                rv.RunReport();
                rv.Dispose();
            }

            // 1 is returned for Run1, Run2 and any other run value once no check has failed.
            return 1;
        }


        /// <summary>
        /// Runs the estimated tax penalty engine for partner module ModNo, with the original
        /// module's 830/836 rows as extra payments and FirstModReturnDue as run-to date. It returns
        /// false when the partner has no 101001 penalty summary row, when loading the input fails
        /// or when the engine returns a nonzero code; on true the output is in _compOut and
        /// _IC.CompPenOut.
        /// </summary>
        private bool GetPenaltyForModule(int ModNo, DataTable dt830836, int FirstModReturnDue)
        {
            // Progress window placed over the main form; its handler serves as the engine's
            // progress callback.
            CalcStatus frmOne = new CalcStatus(_IC.MainFrm.Top, _IC.MainFrm.Left, _IC.MainFrm.Height, _IC.MainFrm.Width);

            _lvcompIn = new TypedDataSets.PenaltyCompIn();

            // Works on a merged copy of the penalty summaries so that setting RunToDT below does
            // not change the module's own rows.
            TypedDataSets.dsModule.PenaltySummaryDataTable lvtblPenaltySummary = new TypedDataSets.dsModule.PenaltySummaryDataTable();
            lvtblPenaltySummary.Merge(_IC.DMIModule.PenaltySummary);
            _calcNos = new TypedDataSets.PenaltySystemData.CalcNosDataTable();
            TypedDataSets.PenaltySystemData.CalcNosRow lvrowCalcNosNew = _calcNos.NewCalcNosRow();
            lvrowCalcNosNew.PenNo = 101001; // Estimated Tax Penalty
            lvrowCalcNosNew.CalcNo = 1;
            _calcNos.AddCalcNosRow(lvrowCalcNosNew);

            bool lvIntCompText = false;
            DateTime lvRetDueDate = DateTime.MinValue;
            // RetDueDT of the partner's 101001 row supplies the return due date passed to the
            // loader.
            if (lvtblPenaltySummary.FindByModNoPenNo(ModNo, 101001)!= null)
                lvRetDueDate = DataUtil.IntDateToDateTime(lvtblPenaltySummary.FindByModNoPenNo(ModNo, 101001).RetDueDT);
            else
                return false;

            // The run-to date becomes the original module's return due date instead of the
            // partner's stored value.
            lvtblPenaltySummary.FindByModNoPenNo(ModNo, 101001).RunToDT = FirstModReturnDue;
            int ll_subrc = 0;

            // The loader fills _lvcompIn from the partner module; a nonzero code means failure.
            using (loadPenaltyIn lpi = new loadPenaltyIn(ref _IC))
            {
                lpi.ModNo = ModNo;
                lpi.IntCompText = lvIntCompText;
                lpi.RetDueDate = lvRetDueDate;
                lpi.CalcNos = _calcNos;
                lpi.PenaltySummary = lvtblPenaltySummary;
                ll_subrc = lpi.LoadPenCompIn(ref _lvcompIn);
            }

            //Get the penalty comp in loaded, check subrc
            if (ll_subrc != 0)
            {
                return false;
            }

            TypedDataSets.PenaltyCompIn.estcorp_otherRow etrow;
            //run the estcorp brick, check subrc
            foreach (DataRow row in dt830836.Rows)
            {
                // Each 830/836 row becomes an estcorp_other row of ntype 6 and nqtr 0, keeping its
                // TxnNo so engine results can refer back to it by pnum.
                etrow = _lvcompIn.estcorp_other.Newestcorp_otherRow();
                etrow.ntype = 6;
                etrow.nqtr = 0;
                etrow.txnNo = (int)row["TxnNo"];
                etrow.idate = (int)row["TxnDT"];
                etrow.namt = (Double)row["TxnAMT"];
                _lvcompIn.estcorp_other.Addestcorp_otherRow(etrow);
            }
            _lvcompIn.estcorp_other.AcceptChanges();

            PenaltyCompCSharpToC.ProgressCallbackDelegate pccCallBack = new PenaltyCompCSharpToC.ProgressCallbackDelegate(frmOne.ReportProgressEventHandler);
            int[] WhatBricks = new int[100];
            _compOut = new TypedDataSets.PenaltyCompOut();



            using (PenaltyCompCSharpToC objRun = new PenaltyCompCSharpToC())
            {
                // RunComps fills _compOut; any nonzero return counts as failure.
                ll_subrc = objRun.RunComps(_lvcompIn, WhatBricks, pccCallBack, _compOut, 4);
            }

            if (ll_subrc != 0)
            {
                return false;
            }
            else
            {
                // Each grid row is stamped with the partner's tax year and month before the output
                // is published.
                TypedDataSets.dsModule.ModuleRow nlvRow = _IC.DMIModule.Module.FindByModNo(ModNo);
                foreach (TypedDataSets.PenaltyCompOut.ce_gridoutRow gridRow in _compOut.ce_gridout)
                {
                    gridRow.next_yr = nlvRow.TaxYear;
                    gridRow.next_mo = nlvRow.TaxMonth;
                }
                _compOut.ce_gridout.AcceptChanges();

                // Publishing replaces the previous pair's output, so RunTool must read it before
                // the next call.
                _IC.CompPenOut = _compOut;
                return true;
            }
        }

        /// <summary>
        /// Returns one module's worker rows to their state before any credit-elect posting: it
        /// clears adjustment data on plain 830/836 rows, re-includes rows split earlier and deletes
        /// the rows such a posting added.
        /// </summary>
        private void PrepModForCredElect(int modNo)
        {
            TypedDataSets.dsModule.TranscriptDataTable dtmod = new TypedDataSets.dsModule.TranscriptDataTable();
            foreach (DataRow dr in _resultTxns.Select("ModNo = " + modNo.ToString(), "", DataViewRowState.CurrentRows))
            {
                TypedDataSets.dsModule.TranscriptRow tD = (TypedDataSets.dsModule.TranscriptRow)dr;
                dtmod.ImportRow(tD);
            }

            int i = 0;
            // Sorted by RefNo; the look-ahead below treats the rows directly after a transaction
            // in that order as belonging to it.
            TypedDataSets.dsModule.TranscriptRow[] dr_es = (TypedDataSets.dsModule.TranscriptRow[])_resultTxns.Select("ModNo = " + modNo.ToString(), "ModNo,RefNo");
            i = 0;
            // The loop stops one before the last row so dr_es[i + 1] is always in range; rows
            // already queued in _delRecs are skipped.
            for (; i < dr_es.Length - 1; i++)
            {
                if (InList(dr_es[i].TranCD, new int[] { 830, 836 }) && _delRecs.FindByModNoTxnNo(modNo, dr_es[i].TxnNo) == null)
                {
                    Double tstap = dr_es[i].TxnAMT;
                    // An untouched original has AdjDT, SuspDT and Comment cleared, and a directly
                    // following 1011 row is queued for deletion.
                    if (dr_es[i].Added == 0 && dr_es[i].Excluded == 0)
                    {
                        dr_es[i].AdjDT = 0;
                        dr_es[i].SuspDT = 0;
                        dr_es[i].Comment = "";

                        TypedDataSets.dsModule.TranscriptRow tstdelrow = dr_es[i + 1];
                        if (tstdelrow != null && tstdelrow.TranCD == 1011)
                        {
                            TypedDataSets.AccAnalData.DelRecsRow delrow = _delRecs.NewDelRecsRow();
                            delrow.ModNo = dr_es[i].ModNo;
                            delrow.TxnNo = tstdelrow.TxnNo;
                            _delRecs.AddDelRecsRow(delrow);
                        }

                    }
                    else if (dr_es[i].Added == 0 && dr_es[i].Excluded == 1 && dr_es[i].ExcludeCD == 105)
                    {
                        // An original excluded with code 105 was split by an earlier run: it is
                        // re-included, and each directly following added 836 or 1011 row is
                        // queued, stopping at the first other row or at the end of the array.
                        int ir = i + 1;
                        dr_es[i].Excluded = 0;
                        dr_es[i].ExcludeCD = 0;
                        dr_es[i].Comment = "";
                        while (true)
                        {
                            if (dr_es.Length <= ir)
                            {
                                break;
                            }
                            TypedDataSets.dsModule.TranscriptRow tstr = dr_es[ir];
                            if (tstr == null)
                            {
                                break;
                            }
                            if (!InList(tstr.TranCD, new int[] { 836, 1011 }) || tstr.Added != 1)
                            {
                                break;
                            }
                            TypedDataSets.AccAnalData.DelRecsRow delrow = _delRecs.NewDelRecsRow();
                            delrow.ModNo = dr_es[i].ModNo;
                            delrow.TxnNo = tstr.TxnNo;
                            _delRecs.AddDelRecsRow(delrow);
                            ir++;
                        }
                    }
                }
            }

            //delete rown in delrcds
            foreach (DataRow dr in _delRecs.Select("ModNo=" + modNo.ToString()))
            {
                // Queued rows are deleted only after the scan so the sorted array is not disturbed
                // while it is read; the Delete marks the worker row, which the Run1 merge carries
                // over.
                TypedDataSets.AccAnalData.DelRecsRow drwo = (TypedDataSets.AccAnalData.DelRecsRow)dr;
                _resultTxns.FindByModNoTxnNo(drwo.ModNo, drwo.TxnNo).Delete();
            }
        }


        /// <summary>
        /// Membership test used for the transaction code checks.
        /// </summary>
        private bool InList(int item, int[] list)
        {
            return list.Contains(item);
        }

        /// <summary>
        /// Supplies the run-to date for the partner's penalty computation.
        /// </summary>
        private int FindModReturnDue(int mod)
        {
            return DataUtil.GetModuleRDD(_IC, mod);
        }
    }
}
