/*
 * Handles the accuracy-related penalty screens of the main navigation form: printing penalty
 * reports, saving or discarding penalty edits, opening the add-transaction panel, and running the
 * penalty calculation. Every method works through the shared `_IC` context, which holds the
 * module, fraud-penalty and computed-output datasets as well as the screen controls. Edits made in
 * `_IC.AccRSelectPenalty._arp` are pushed into its tables by `UpdatePenalty` and then merged into
 * the shared datasets before they are saved or computed. The report method reads the `frdacc` and
 * `pen_tran*` tables of `_IC.CompPenOut`, and the processing method reads its `pen_res` table to
 * fill the suggested-transaction rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DMICustomMessageBox;
using ReportingUtils;
using DataVdb;
using TypedDataSets;

namespace InterestNet
{

    partial class FormNav
    {

         /// <summary>
         /// Builds one detail report for each `frdacc` output row that matches the penalty code and
         /// calculation number. When that penalty has an interest component, it also runs report
         /// 510 once for run 1 and once for run 2. Each report gets its own `SetReportRun`, which
         /// is disposed after that report.
         /// </summary>
         private void AccRSelectPenalty_report(Int32 ModNo, int PenNo, int CalcNo, Panel _reportOption)
         {
             // The filter is built by concatenating integers, so no quoting is needed; when no row
             // matches, no report runs at all.
             foreach (DataRow dr in _IC.CompPenOut.frdacc.Select("pencode=" + PenNo.ToString() + " and pnum=" + CalcNo.ToString()))
             {
                 PenaltyCompOut.frdaccRow rw = dr as PenaltyCompOut.frdaccRow;
                 bool Interest = false;
                 SetReportRun srr = new SetReportRun(_IC.MainFrm);
                 srr.ReleaseString = _ind.ExecutingAssemblyVersion;
                 // `GetHdrTable` fills `dtHdr`; the cast of `Rows[0]` below needs at least one
                 // header row, or it throws.
                 srr.GetHdrTable();
                 // get the Header Data
                 AnalyzeReportsData.HdrDataTable dtHdr = srr.dtHdr;
                 AnalyzeReportsData.HdrRow rwHdr = (AnalyzeReportsData.HdrRow)dtHdr.Rows[0];

                 PrepFraudAccuracy pf = new PrepFraudAccuracy(_IC);
                 try
                 {
                     // The row's `pencode` and `pnum` equal `PenNo` and `CalcNo` because of the
                     // `Select` filter above.
                     pf.ModNo = ModNo;
                     pf.PenNo = rw.pencode;
                     pf.CalcNo = rw.pnum;
                     pf.RMNo = _IC.AccRSelectPenalty._arp.RMNo;
                     pf.Penalties = _IC.AccRSelectPenalty._arp.Penalties;
                     // `PrepartData` runs only after all inputs are set; it supplies `dtDet`,
                     // `Ctitle1` and the interest flag read below.
                     pf.PrepartData();
                     Interest = pf.InterestComponant;
                     srr.dtDet = pf.dtDet;

                     // An empty detail table skips the main report, but the interest reports
                     // further down can still run.
                     if (srr.dtDet != null && srr.dtDet.Rows.Count > 0)
                     {
                         srr.ReportTitle = pf.Ctitle1 + " Penalty";
                         srr.ReportFileName = _ind.Root + "\\" + @"rpt_penfrdacc.rpt";
                         srr.ReportOutPanel = _reportOption;
                         srr.SetCopyRight = ReportingUtils.ReportCopyright.PenaltyWork;
                         srr.RunReport();
                     }

                     if (Interest)
                     {
                         // `i` takes the values 1 and 2, matching `Run_No` in the three
                         // `pen_tran*` output tables.
                         for (Int32 i = 1; i < 3; i++)
                         {
                             // A fresh report dataset is created per run so that rows imported for
                             // run 1 do not appear in the run 2 report. Interest rows are copied
                             // only when `PenFraudIntComp` has a row for this module, penalty and
                             // calculation.
                             AccuracyRelateReport ar = new AccuracyRelateReport();
                             // check if interest exists
                             if (_IC.DMIPenFraud.PenFraudIntComp.Select("ModNo=" + ModNo.ToString() + " and PenNo=" + rw.pencode.ToString() +
                                 " and CalcNo=" + rw.pnum.ToString()).Length > 0)
                             {
                                 // `ImportRow` copies each matching row, with its values and row
                                 // state, into the matching table of `ar`.
                                 foreach (DataRow xdr in _IC.CompPenOut.pen_tranres.Select("Run_No=" + i.ToString() + " and pencode =" + rw.pencode.ToString() +
                                     " and pnum=" + rw.pnum.ToString()))
                                 {
                                     PenaltyCompOut.pen_tranresRow xrw = xdr as PenaltyCompOut.pen_tranresRow;
                                     ar.pen_tranres.ImportRow(xrw);
                                 }
                                 foreach (DataRow xdr in _IC.CompPenOut.pen_trandata.Select("Run_No=" + i.ToString() + " and pencode =" + rw.pencode.ToString() +
                                     " and pnum=" + rw.pnum.ToString()))
                                 {
                                     PenaltyCompOut.pen_trandataRow xrw = xdr as PenaltyCompOut.pen_trandataRow;
                                     ar.pen_trandata.ImportRow(xrw);
                                 }
                                 foreach (DataRow xdr in _IC.CompPenOut.pen_trantest.Select("Run_No=" + i.ToString() + " and pencode =" + rw.pencode.ToString() +
                                     " and pnum=" + rw.pnum.ToString()))
                                 {
                                     PenaltyCompOut.pen_trantestRow xrw = xdr as PenaltyCompOut.pen_trantestRow;
                                     ar.pen_trantest.ImportRow(xrw);
                                 }

                                 // A separate report runner, with its own header table, is used
                                 // for report 510.
                                 SetReportRun srr2 = new SetReportRun(_IC.MainFrm);
                                 srr2.ReleaseString = _ind.ExecutingAssemblyVersion;
                                 srr2.GetHdrTable();
                                 // get the Header Data
                                 AnalyzeReportsData.HdrDataTable dtHdr2 = srr2.dtHdr;
                                 AnalyzeReportsData.HdrRow rwHdr2 = (AnalyzeReportsData.HdrRow)dtHdr2.Rows[0];
                                 List<String> col2 = new List<string>();
                                 GetReportDataUtil _dtr2 = new GetReportDataUtil(ReportRequester.PenalyReports, _IC);
                                 try
                                 {
                                     _dtr2.Caller = _IC.ParentAccuracyRelated;
                                     _dtr2.RptFlds = rwHdr2;
                                     // Report number 510 also selects the title and report file
                                     // name set below, so these three values must stay in step.
                                     _dtr2.RepNo = 510;
                                     _dtr2.ModNo = _IC.AccRSelectPenalty._arp.ModNo;
                                     _dtr2.PrintParams = true;
                                     // The jurisdiction is fixed to code 1; if `JurisDef` has no
                                     // row for code 1, reading `sDesc` throws.
                                     _dtr2.JurCD = 1;
                                     _dtr2.SelJur = _ind.JurInt.JurisDef.FindByJurCD(1).sDesc;
                                     _dtr2.AccR = ar;
                                     // `GetData` builds the detail rows from `ar`, and may update
                                     // `RptFlds`, which is read back afterwards.
                                     srr2.dtDet = _dtr2.GetData();
                                     rwHdr2 = _dtr2.RptFlds;
                                     srr2.ReportTitle = _ind.StaticINData.ReportList.FindByRepRec(510).RepTitle;
                                     srr2.ReportFileName = _ind.Root + "\\" + _dtr2.SetReportName(510);
                                     srr2.ReportOutPanel = _reportOption;
                                     srr2.RunReport();
                                 }
                                 finally
                                 {
                                     // Disposing in `finally` releases the data utility even when
                                     // building or running the report throws.
                                     if (_dtr2 != null) ((IDisposable)_dtr2).Dispose();
                                 }
                                 srr2.Dispose();
                             }
                         }
                     }
                 }
                 finally
                 {
                     // The prep object is disposed in `finally` so an exception from any report
                     // still releases it.
                     if (pf != null) ((IDisposable)pf).Dispose();
                 }
                 srr.Dispose();
             }
         }
         /// <summary>
         /// Records on the parent screen which control holds unsaved edits when the user cancels
         /// out.
         /// </summary>
         private void AccRSelectPenalty_CancelExit(UserControl ctrl)
         {
             _IC.ParentAccuracyRelated.UnsavedControl = ctrl;
         }
        /// <summary>
        /// Restores the previously selected module; the number and the `FromCancel` flag are set
        /// before `SelectModule` so that call sees them.
        /// </summary>
        private void AccRSelectPenalty_cancelNewModule(Int32 oldModNo)
        {
            _IC.PenaltyModuleSelection.SelectedModNo = oldModNo;
            _IC.PenaltyModuleSelection.FromCancel = true;
            _IC.PenaltyModuleSelection.SelectModule();
        }
        /// <summary>
        /// Commits the editor's changes to the shared datasets and writes them to the data file:
        /// module data first, then fraud-penalty data. A failed module save only shows a message,
        /// while a failed fraud save or dataset setup returns early.
        /// </summary>
        private void AccRSelectPenalty_savePenalty()
        {
            // `UpdatePenalty` must run first so that pending edits are in the tables before
            // `GetChanges` is checked.
            _IC.AccRSelectPenalty._arp.UpdatePenalty();
            // `GetChanges` returns null when no row was added, changed or deleted, so only real
            // changes are merged.
            if (_IC.AccRSelectPenalty._arp.PenaltyFraud.GetChanges() != null)
                _IC.DMIPenFraud.Merge(_IC.AccRSelectPenalty._arp.PenaltyFraud.PenFraudCalc);
            if (_IC.AccRSelectPenalty._arp.Penalties.GetChanges() != null)
                _IC.DMIModule.PenaltySummary.Merge(_IC.AccRSelectPenalty._arp.Penalties);
            // Local tables are accepted after the merge so the next save sees only new edits. The
            // merged rows in the shared datasets keep their changed state for the checks below.
            _IC.AccRSelectPenalty._arp.PenaltyFraud.AcceptChanges();
            _IC.AccRSelectPenalty._arp.Penalties.AcceptChanges();
            // The same `dsGeneral` is passed by reference to every data-layer call below.
            DataSet dsGeneral = _IC.DMIGeneral;
            if (_IC.DMIModule != null && _IC.DMIModule.GetChanges() != null)
            {
                DataSet dsM = _IC.DMIModule;
                // A return of 0 means success; any other value shows an error but still goes on to
                // the fraud data.
                int ret = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref dsM, ref dsGeneral);
                if (ret != 0)
                    DMIMessageBox.Show(_IC.MainFrm, "Error updating Penalty Summary Data.", "Saving Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (_IC.DMIPenFraud != null && _IC.DMIPenFraud.GetChanges() != null)
            {
                // A result of 0 leads to adding the `dsPenFraud` dataset to the file and then
                // reloading `TblInfo` into `dsGeneral` before saving.
                int rt = vdbDataLayer.CheckTableExists(_IC.CurrentDataFile.FilePath, _IC.DMIPenFraud.PenFraudCalc.TableName, false);
                if (rt == 0)
                {
                    System.Collections.ArrayList aNewTables = new System.Collections.ArrayList();
                    aNewTables.Add("dsPenFraud");
                    rt = vdbDataLayer.AddDataSetToVDB(_IC.CurrentDataFile.FilePath, aNewTables);
                    if (rt != 0)
                    {
                        DMIMessageBox.Show(_IC.MainFrm, "Error initializing Accuracy Related Penalty - error code: " + rt.ToString(), "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // Returning here leaves the shared fraud changes unsaved and the menu flag
                        // unset.
                        return;
                    }
                    rt = vdbDataLayer.LoadVDBtoDS(dsGeneral, _IC.CurrentDataFile.FilePath, "TblInfo");
                    if (rt != 0)
                    {
                        // A failed `TblInfo` reload only warns; the save below still runs.
                        DMIMessageBox.Show(_IC.MainFrm, "Data file error: " + rt.ToString() + " Call Support.",
                            "Saving Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                DataSet ds = _IC.DMIPenFraud;
                int ret = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref ds, ref dsGeneral);
                if (ret != 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "Error updating Fraud Penalty Data.", "Saving Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // The menu's accuracy-related flag is set only after a successful fraud-data save;
                // a save that changes only module data does not set it.
                _IC.MainformMenu.PenaltyFlag(InterestNetMenu.Penalties.AccRelated, true);
            }
        }
        /// <summary>
        /// Discards pending fraud-calculation edits in both the editor's copy and the shared
        /// dataset; the `Penalties` table is not touched here.
        /// </summary>
        private void AccRSelectPenalty_cancelPenalty()
        {
            if (_IC.AccRSelectPenalty._arp.PenaltyFraud.GetChanges() != null)
                _IC.AccRSelectPenalty._arp.PenaltyFraud.RejectChanges();
            if (_IC.DMIPenFraud.GetChanges() != null)
                _IC.DMIPenFraud.RejectChanges();
        }
        /// <summary>
        /// Returns true only when the user picks Cancel, which tells the caller to stop. Yes saves
        /// and No discards through the cancel button handler; after either, or when nothing is
        /// pending, both buttons are disabled and false is returned.
        /// </summary>
        private bool CheckForAccRelPenaltyChangeChanges()
        {
            if (_IC.AccRSelectPenalty.SaveEnabled)
            {
                DialogResult rslt = DMIMessageBox.Show(_IC.MainFrm, "Unsaved changes exists.  Save?", "Unsaved Changes",
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (rslt == DialogResult.Yes)
                    AccRSelectPenalty_savePenalty();
                else if (rslt == DialogResult.No)
                    _IC.AccRSelectPenalty.btnCancel_Click("ModOptCheck", null);
                else // cancel
                    return true;
            }
            _IC.AccRSelectPenalty.SaveEnabled = false;
            _IC.AccRSelectPenalty.CancelEnabled = false;
            return false;
        }
        /// <summary>
        /// Replaces the penalty detail in the lower panel with the add-transaction control, set up
        /// for the current module, penalty, calculation number and the code list of the chosen
        /// transaction group.
        /// </summary>
        private void AccRPenaltyDetail_addTxn(PenTranType txnGrp)
        {
            // Pending edits are committed first so that `CalcNo`, `TCList` and the code list read
            // below are current.
            _IC.AccRSelectPenalty._arp.UpdatePenalty();
            // save current panel height
            AccRPenaltyDetailHeight = _IC.ParentAccuracyRelated.pnlMidBottom.Height;
            // The control is initialised before any of its properties are set.
            AddTxnToPenaltyInitialization();
            _IC.AddTxnToPenalty.ModNo = _IC.AccRSelectPenalty.ModNo;
            _IC.AddTxnToPenalty.PenNo = _IC.AccRPenaltyDetail.PenNo;
            _IC.AddTxnToPenalty.CalcNo = _IC.AccRSelectPenalty._arp.CalcNo;
            _IC.AddTxnToPenalty.IC = _IC;
            _IC.AddTxnToPenalty.TranCodeList = _IC.AccRSelectPenalty._arp.TranCodeList(txnGrp);
            _IC.AddTxnToPenalty.TranType = txnGrp;
            _IC.AddTxnToPenalty.QuarterSelect = 0;
            // The proposed new transaction code comes from `GetNewTranCode`, using the group, the
            // code list setting and the penalty number.
            _IC.AddTxnToPenalty.NewTxnCode = new GetNewTranCode(txnGrp, _IC.AccRSelectPenalty._arp.TCList, _IC.AccRPenaltyDetail.PenNo).TranCode;
            _IC.AddTxnToPenalty.TCList = _IC.AccRSelectPenalty._arp.TCList;
            // `LoadControl` is called only after every input above has been assigned.
            _IC.AddTxnToPenalty.LoadControl();
            _IC.ParentAccuracyRelated.pnlMidBottom.Height = _IC.AddTxnToPenalty.Height;
            _IC.ParentAccuracyRelated.pnlMidBottom.Controls.Add(_IC.AddTxnToPenalty);
            _IC.AddTxnToPenalty.Visible = true;
            _IC.AddTxnToPenalty.Dock = DockStyle.Top;
            // The add control is shown and the detail hidden, and the top panel is disabled so the
            // selection cannot change while a transaction is being added.
            _IC.ParentAccuracyRelated.pnlMidBottom.Visible = true;
            _IC.ParentAccuracyRelated.spltrMiddle.Visible = true;
            _IC.ParentAccuracyRelated.spltrPenalty.Visible = false;
            _IC.AccRPenaltyDetail.Visible = false;
            _IC.ParentAccuracyRelated.pnlMidTop.Enabled = false;
            _IC.AddTxnToPenalty.Focus();
            currentOptionControl = _IC.AddTxnToPenalty;
        }
        /// <summary>
        /// Checks the inputs, computes the active penalties and writes each amount and their total
        /// to the screen. Unless `LoadCalc` is set, it then builds side-by-side tables of suggested
        /// and current transactions and shows them in the results control.
        /// </summary>
        private void AccRPenaltyProcessing_process(bool LoadCalc)
        {
            // Nothing happens when no penalty editor data is loaded.
            if (_IC.AccRSelectPenalty._arp == null) return;
            Int32 ModNo = _IC.AccRSelectPenalty._arp.ModNo;
            _IC.AccRSelectPenalty._arp.UpdatePenalty();
            // Stops with a message when no row in `ActivePenalties` is marked active.
            if ((int)_IC.AccRSelectPenalty.ActivePenalties.Compute("count(CalcNo)", "active=true") == 0)
            {
                DMIMessageBox.Show(_IC.MainFrm, "All current penalties are set to off.  Please select at least one penalty prior to pressing the process button.",
                    "No Penalties Selected", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // An expired license blocks the calculation.
            if (_ind.DateCurrent > _ind.DateExpiration)
            {
                DMIMessageBox.Show(_IC.MainFrm, "The license for this system has expired.  Please contact Support in order to obtain a valid system license.", "License Expired", 
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Merges the editor's calculation rows into the shared dataset so the `On` flags read
            // below are current.
            _IC.DMIPenFraud.Merge(_IC.AccRSelectPenalty._arp.PenaltyFraud.PenFraudCalc);
            DateTime dtb = DataUtil.IntDateToDateTime(_IC.AccRPenaltyDetail.ReturnDue);
            PenaltySystemData.PenSuggestDataTable dtSuggest = new PenaltySystemData.PenSuggestDataTable();
            PenaltySystemData.PenCurrentDataTable dtCurrent = new PenaltySystemData.PenCurrentDataTable();
            PenaltySystemData.CalcNosDataTable dtCalc = new PenaltySystemData.CalcNosDataTable();
            TypedDataSets.PenaltyCompIn.RunPenDataTable rpd = new TypedDataSets.PenaltyCompIn.RunPenDataTable();
            // A single run row is added: run 1, with 1 as its second value when the module's
            // `TCList` is 0 and 2 otherwise. A missing module row would throw here.
            rpd.AddRunPenRow(1, (_IC.DMIModule.Module.FindByModNo(ModNo).TCList == 0 ? 1 : 2));
            foreach (DataRow r in _IC.DMIPenFraud.PenFraudCalc.Select("ModNo=" + ModNo.ToString()))
            {
                TypedDataSets.dsPenFraud.PenFraudCalcRow rw = r as TypedDataSets.dsPenFraud.PenFraudCalcRow;
                // Only rows with `On` equal to 1 become calculation numbers for the run.
                if (rw.On == 1)
                {
                    PenaltySystemData.CalcNosRow _r = dtCalc.NewCalcNosRow();
                    _r.CalcNo = rw.CalcNo;
                    _r.PenNo = rw.PenNo;
                    dtCalc.AddCalcNosRow(_r);
                }
            }
            List<String> col = new List<string>();
            // `using` disposes the computation object even on the early return.
            using (var results = new ComputePenaltyResults(ref _IC))
            {
                results.ModNo = ModNo;
                results.PenNo = 1030000;
                results.RetDueDate = dtb;
                results.RunPen = rpd;
                results.CalcNos = dtCalc;
                // The interest flag is set only when the detail screen reports at least one
                // interest component; otherwise the object's default is kept.
                if (_IC.AccRPenaltyDetail.IntCompCount > 0)
                    results.InterestComponant = true;
                results.PenaltySummary = _IC.AccRSelectPenalty._arp.Penalties;
                System.Collections.ArrayList comps = null;
                // `comps` starts as null and is passed by reference; the second argument is the
                // inverse of `LoadCalc`.
                results.RunComps(ref comps, !LoadCalc);
                // A nonzero `Success` clears the results on both controls and stops, leaving the
                // reports setting unchanged.
                if (results.Success != 0)
                {
                    _IC.AccRSelectPenalty.ClearResults();
                    _IC.AccRPenaltyDetail.ClearResults();
                    return;
                }
                double _tot = 0;
                // Each result row sets `Result` and `Report` on its active-penalty row, where a
                // missing row would throw. For example, amounts of 120.50 and 79.50 give a `_tot`
                // of 200.00 in `txtResult`.
                foreach (PenaltyCalcResults.FraudAccResultsRow r in results.CalcResults.FraudAccResults)
                {
                    _IC.AccRSelectPenalty.ActivePenalties.FindByModNoPenNoCalcNo(ModNo, r.penCode, r.pNum).Result = r.penAmount;
                    _IC.AccRSelectPenalty.ActivePenalties.FindByModNoPenNoCalcNo(ModNo, r.penCode, r.pNum).Report = true;
                    _tot += r.penAmount;
                }
                _IC.AccRSelectPenalty.FormatSpread();
                _IC.AccRPenaltyDetail.FormatAmountsInTextBox(_IC.AccRPenaltyDetail.txtResult, (double)_tot);
                _IC.AccRPenaltyDetail.Processed = true;
            }
            // Reports are enabled after any successful computation, including a `LoadCalc` run.
            _IC.ModOptionAccRelPenalty.ReportsEnabled = true;
            // With `LoadCalc` set, only the amounts are refreshed and no results panel is shown.
            if (LoadCalc) return;
            // `col` always gets three entries, so indexes 0 to 2 used below exist in both
            // branches. With `TCList` 0 they describe codes 240, 320 and 350; otherwise they hold
            // the description of code 5060 three times.
            if ((Int32)_IC.AccRSelectPenalty._arp.TCList == 0)
            {
                if (_ind.StaticINData.TranCode.FindByTranCD(240) != null) 
                    col.Add("240 = " + _ind.StaticINData.TranCode.FindByTranCD(240).sDesc);
                else
                    col.Add("240 = (Description Not Found)");
                if (_ind.StaticINData.TranCode.FindByTranCD(320) != null)
                    col.Add("320 = " + _ind.StaticINData.TranCode.FindByTranCD(320).sDesc);
                else
                    col.Add("320 = (Description Not Found)");
                if (_ind.StaticINData.TranCode.FindByTranCD(350) != null)
                    col.Add("350 = " + _ind.StaticINData.TranCode.FindByTranCD(350).sDesc);
                else
                    col.Add("350 = (Description Not Found)");
            }
            else
            {
                if (_ind.StaticINData.TranCode.FindByTranCD(5060) != null)
                {
                    col.Add("5060 = " + _ind.StaticINData.TranCode.FindByTranCD(5060).sDesc);
                    col.Add("5060 = " + _ind.StaticINData.TranCode.FindByTranCD(5060).sDesc);
                    col.Add("5060 = " + _ind.StaticINData.TranCode.FindByTranCD(5060).sDesc);
                }
                else
                {
                    col.Add("5060 = (Description Not Found)");
                    col.Add("5060 = (Description Not Found)");
                    col.Add("5060 = (Description Not Found)");
                }
            }
            PenaltySystemData.PenaltyActiveDataTable dtActive = new PenaltySystemData.PenaltyActiveDataTable();
            dtActive.Merge(_IC.AccRSelectPenalty.ActivePenalties);
            foreach (PenaltySystemData.PenaltyActiveRow rw in (System.Data.TypedTableBase<PenaltySystemData.PenaltyActiveRow>)dtActive)
            {
                if (rw.Active)
                {
                    StringBuilder sb = new StringBuilder();
                    // Penalty 102001 takes `col[1]`, 103001 takes `col[2]`, and every other
                    // penalty takes `col[0]`.
                    if (rw.PenNo == 102001)
                        sb.Append(col[1].ToString());
                    else if (rw.PenNo == 103001)
                        sb.Append(col[2].ToString());
                    else
                        sb.Append(col[0].ToString());
                    // Each active penalty starts with three heading rows: a 160-dash line, the
                    // penalty description and another dash line. These go into both tables so
                    // their sections line up.
                    Object obj = new String('-', 160);
                    dtSuggest.AddPenSuggestRow(obj.ToString(), DateTime.MinValue, 0, DateTime.MinValue, DateTime.MinValue);
                    dtCurrent.AddPenCurrentRow(obj.ToString(), DateTime.MinValue, 0, DateTime.MinValue, DateTime.MinValue);
                    
                    obj = rw.PenDesc;
                    dtSuggest.AddPenSuggestRow(obj.ToString(), DateTime.MinValue, 0, DateTime.MinValue, DateTime.MinValue);
                    dtCurrent.AddPenCurrentRow(obj.ToString(), DateTime.MinValue, 0, DateTime.MinValue, DateTime.MinValue);
                    obj = new String('-', 160);
                    dtSuggest.AddPenSuggestRow(obj.ToString(), DateTime.MinValue, 0, DateTime.MinValue, DateTime.MinValue);
                    dtCurrent.AddPenCurrentRow(obj.ToString(), DateTime.MinValue, 0, DateTime.MinValue, DateTime.MinValue);
                    // Suggested rows come from `pen_res` for this penalty code and calculation
                    // number. Codes are right-aligned to five characters, so 240 becomes "  240",
                    // and suspension or adjustment dates of 0 leave those columns unset.
                    foreach (DataRow r in _IC.CompPenOut.pen_res.Select("pencode=" + rw.PenNo.ToString() + " and pnum=" + rw.CalcNo.ToString()))
                    {
                        PenaltyCompOut.pen_resRow res = r as PenaltyCompOut.pen_resRow;
                        PenaltySystemData.PenSuggestRow wr = dtSuggest.NewPenSuggestRow();
                        wr.TranCode = res.icode.ToString().PadLeft(5, ' ');
                        wr.TranDate = DataUtil.IntDateToDateTime(res.pen_date);
                        wr.TranAmount = (double)res.pen_amt;
                        if (res.susp_date > 0)
                            wr.SuspDate = DataUtil.IntDateToDateTime(res.susp_date);                        
                        if (res.adj_date > 0)
                            wr.AdjDate = DataUtil.IntDateToDateTime(res.adj_date);
                        dtSuggest.AddPenSuggestRow(wr);
                    }
                    int cnt = 0;
                    double dtrTot = 0;
                    // Current rows come from the `PenFraudExist` links, each looked up in
                    // `Transcript` by module and transaction number; a missing transcript row
                    // would throw.
                    foreach (DataRow dr in _IC.DMIPenFraud.PenFraudExist.Select("ModNo = " + ModNo.ToString() + " and PenNo=" + rw.PenNo.ToString() + " and CalcNo=" + rw.CalcNo.ToString()))
                    {
                        TypedDataSets.dsPenFraud.PenFraudExistRow rwe = dr as TypedDataSets.dsPenFraud.PenFraudExistRow;
                        TypedDataSets.dsModule.TranscriptRow ptr = _IC.DMIModule.Transcript.FindByModNoTxnNo(ModNo, rwe.TxnNo);
                        PenaltySystemData.PenCurrentRow wr = dtCurrent.NewPenCurrentRow();
                        wr.TranCode = ptr.TranCD.ToString().PadLeft(5, ' ');
                        wr.TranDate = DataUtil.IntDateToDateTime(ptr.TxnDT);
                        wr.TranAmount = ptr.TxnAMT;
                        if (ptr.SuspDT > 0)
                            wr.SuspDate = DataUtil.IntDateToDateTime(ptr.SuspDT);
                        if (ptr.AdjDT > 0)
                            wr.AdjDate = DataUtil.IntDateToDateTime(ptr.AdjDT);
                        dtCurrent.AddPenCurrentRow(wr);
                        dtrTot += ptr.TxnAMT;
                        cnt++;
                    }
                    // Total rows are added only for more than one transaction. For example,
                    // amounts of 100 and -25 add a `totalheader` row and then a `total` row of 75.
                    if (cnt > 1)
                    {
                        dtCurrent.AddPenCurrentRow("totalheader", DateTime.MinValue, 0, DateTime.MinValue, DateTime.MinValue);
                        dtCurrent.AddPenCurrentRow("total", DateTime.MinValue, dtrTot, DateTime.MinValue, DateTime.MinValue);
                    }
                }
            }
            // The shared tables are cleared before merging so rows from an earlier run are not
            // kept.
            if (_IC.PenaltyData == null)
                _IC.PenaltyData = new PenaltySystemData();
            _IC.PenaltyData.PenCurrent.Clear();
            _IC.PenaltyData.PenSuggest.Clear();
            _IC.PenaltyData.PenCurrent.Merge(dtCurrent);
            _IC.PenaltyData.PenSuggest.Merge(dtSuggest);
            // Heading rows count too, so any active penalty makes this true; the message below is
            // shown only when no active penalty exists.
            if (_IC.PenaltyData.PenCurrent.Count() > 0 || _IC.PenaltyData.PenSuggest.Count() > 0)
            {
                PenaltyResultsInitialization();
                _IC.PenaltyResults.IC = _IC;
                _IC.PenaltyResults.ModNo = _IC.AccRSelectPenalty._arp.ModNo;
                _IC.PenaltyResults.PenNo = 102000;
                _IC.PenaltyResults.RMNo = _IC.AccRSelectPenalty._arp.RMNo;
                _IC.PenaltyResults.LoadControl();
                // The current panel height is saved before the panel is resized to fit the results
                // control.
                AccRPenaltyDetailHeight = _IC.ParentAccuracyRelated.pnlMidBottom.Height;
                _IC.ParentAccuracyRelated.pnlMidBottom.Height = _IC.PenaltyResults.Height;
                _IC.ParentAccuracyRelated.pnlMidBottom.Controls.Add(_IC.PenaltyResults);
                _IC.PenaltyResults.Visible = true;
                _IC.PenaltyResults.Dock = DockStyle.Top;
                _IC.ParentAccuracyRelated.pnlMidBottom.Visible = true;
                _IC.ParentAccuracyRelated.spltrMiddle.Visible = true;
                // Module selection, the option panel and the penalty selector are disabled while
                // the results are shown.
                _IC.PenaltyModuleSelection.Enabled = false;
                _IC.ModOptionAccRelPenalty.Enabled = false;
                _IC.AccRSelectPenalty.Enabled = false;
                _IC.PenaltyResults.Focus();
                currentOptionControl = _IC.PenaltyResults;
                return;
            }
            // Reached only when both result tables are empty.
            DMIMessageBox.Show(_IC.MainFrm, "No penalties selected for calculation.", "No Data", 
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
