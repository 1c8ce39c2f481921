/*
 * Measures, for each refund in the listed modules, how the computed net result changes when a copy
 * of the refund is added with an adjusted date one day and then five days after it, and sends the
 * figures to a report. RunTool first runs a baseline ComputeResults pass for a module. Then, for
 * each refund, it inserts a temporary transcript row with TxnNo 999888, recomputes, moves that
 * row's date to five days and recomputes again. The temporary row sits in the Transcript table
 * shared through IntNetCtrls. It is therefore removed before each new refund, after the module
 * loop, and by RemoveTempRows when a computation fails. ModuleList and RunTo must be set before
 * RunTool is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using InterestNetSingleton;
using TypedDataSets;

using System.Linq;

namespace InterestNet
{
	/// <summary>
	/// Holds settings supplied through properties and builds one AnalyzeRefundDates row per
	/// analysed refund, plus one bare row for each listed module that has none.
	/// </summary>
	public class AATAnalyzeRefundDates : IDisposable
    {
        /// <summary>
        /// Guards Dispose so that repeated calls, and the finalizer after an explicit Dispose, do
        /// nothing more.
        /// </summary>
        private bool disposed = false;
        ///Create field for shared instances
        private IntNetCtrls _IC;
        /// <summary>
        /// Application-wide IntNetAppObj instance; supplies static data, jurisdiction and customer
        /// interest tables, the root folder and the version string used by RunTool.
        /// </summary>
        private IntNetAppObj _ind;
        //Create field for properties
        private RunColumn _run;
        private Panel _pnlOpt;
        /// <summary>
        /// Module numbers to analyse; read by both passes of RunTool and by RemoveTempRows, so it
        /// must not be null and should not change during a run.
        /// </summary>
        private List<int> _moduleList;
        /// <summary>
        /// Integer date used as the computation end date and, converted to a DateTime, in every
        /// report row and in the header.
        /// </summary>
        private int _runTo;
        //Create field to anchor main collection
        private AccAnalData.AnalyzeRefundDatesDataTable _analRefundDates;
        //Initiate class
		public AATAnalyzeRefundDates(IntNetCtrls IC)
		{
            _IC = IC;
            _ind = IntNetAppObj.Instance;
        }
        public void Dispose()
        {
            //This does the real work.
            Dispose(true);

            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only records that disposal happened; nothing is released, so the disposing argument
        /// makes no difference.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                //Dispose resources.
                disposed = true;
            }
        }
        ~AATAnalyzeRefundDates()
        {
            //Do not re-create Dispose clean-up code here.
            //Calling Dispose(false) is optimal for readability and maintainability.

            Dispose(false);
        }
        #region Properties
        public RunColumn Run
        {
            get { return (_run); }
            set { _run = value; }
        }
        /// <summary>
        /// Panel the report is shown in; handed to SetReportRun as ReportOutPanel.
        /// </summary>
        public Panel PnlOpt
        {
            set { _pnlOpt = value; }
            get { return (_pnlOpt); }
        }
        public List<int> ModuleList    // Property MODULELIST
        {
            get { return _moduleList; }
            set { _moduleList = value;  }
        }
        public int RunTo
        {
            get { return _runTo; }
            set { _runTo = value; }
        }
        #endregion Properties
        /// Run the Tool
        public bool RunTool()
        {
            //Initialize collection used for data fed to report.
            _analRefundDates = new AccAnalData.AnalyzeRefundDatesDataTable();
            // Baseline, one-day and five-day results, each rounded to two decimals. resBase is
            // computed once per module and shared by all of that module's refunds.
            double resBase;
            double res1Day;
            double res5Day;

            foreach (int modToProcess in _moduleList)
            {
                // Pertinent module variables
                dsModule.ModuleRow module = _IC.DMIModule.Module.FindByModNo(modToProcess);
                
                //Cannot work pre-1900.
                if (module.TaxYear >= 1900)
                {
                    // Keeps only this module's rows with the listed TranCD values that are not
                    // excluded and have a nonzero amount, ordered by TxnNo. Working on a copy
                    // means the loop below does not iterate the Transcript table it adds rows to
                    // and deletes rows from.
                    dsModule.TranscriptDataTable modifiedTrans = new dsModule.TranscriptDataTable();
                    //Isolate refunds from module
                    modifiedTrans.Merge(new DataView(_IC.DMIModule.Transcript, "ModNo=" + modToProcess + " and TranCD in (840,846,849,1003,1004) and Excluded=0 and TxnAMT <> 0", "TxnNo", DataViewRowState.CurrentRows).ToTable());
                    // Reset per module so figures from one module never carry into the next.
                    resBase = 0;
                    res1Day = 0;
                    res5Day = 0;
                    //Are there refunds
                    if (modifiedTrans.Count != 0)
                    {
                        //  Baseline calc - no interest remuneration on refunds
                        using (ComputeResults computeResults = new ComputeResults(_IC, _IC.DMIModule, _ind.StaticINData, _ind.JurInt, _ind.CustInt))
                        {
                            // Every ComputeResults run in this method uses the same settings:
                            // single-module analysis of this module, no progress bar, the run
                            // method of the module's jurisdiction, and RunTo as end date. Only the
                            // Transcript contents differ between runs.
                            computeResults.ModNo = modToProcess;
                            computeResults.CalcType = CalcTypes.SingleModAnal;
                            computeResults.ClientNumber = _IC.CurrentFileID;
                            computeResults.ProgressBarOn = false;
                            computeResults.RunMethId = _ind.JurInt.JurisDef.FindByJurCD(_IC.DMIModule.Module.FindByModNo(modToProcess).JurCD).RMNo;
                            computeResults.RunToDate = _runTo;
                            computeResults.JurisdictionCode = _IC.DMIModule.Module.FindByModNo(modToProcess).JurCD;
                            ArrayList crResults = null;

                            // A Success value other than 0 is treated as failure; the only figure
                            // read afterwards is NetResult.
                            computeResults.RunComps(ref crResults, false);
                            // A failed computation returns false at once. Rows gathered so far are
                            // not reported, and any 999888 row already added is removed from
                            // Transcript first.
                            if (computeResults.Success != 0) { RemoveTempRows(); return false; }
                            // Baseline on the transcript as it stands, without any 999888 row
                            // added in this pass. Example: a NetResult of 1234.567 becomes
                            // 1234.57.
                            resBase = DataUtil.RoundDouble(computeResults.NetResult, 2);
                        }
                        // Refunds are handled one at a time, so each one-day and five-day figure
                        // reflects the transcript plus a single 999888 row built from that refund
                        // alone.
                        foreach (dsModule.TranscriptRow transWork in modifiedTrans)
                        {
                            //Remove any residual 999888 records
                            if (_IC.DMIModule.Transcript.FindByModNoTxnNo(modToProcess, 999888) != null)
                            {
                                // Every refund of a module reuses TxnNo 999888, so the previous
                                // refund's row is deleted and committed first. This leaves at most
                                // one such row when the next is added.
                                _IC.DMIModule.Transcript.FindByModNoTxnNo(modToProcess, 999888).Delete();
                                _IC.DMIModule.Transcript.AcceptChanges();
                            }
                            //  Create 999888.  Refund Date +1 Day
                            dsModule.TranscriptRow newRow = _IC.DMIModule.Transcript.NewTranscriptRow();
                            // The row copies the refund's date, amount and Excluded flag and takes
                            // TranCD 1010, TranType 50 and SuspCD 100. SuspDT keeps the refund
                            // date while AdjDT carries the shifted one. AddDays works on calendar
                            // dates, so a refund on the last day of a month gets an AdjDT on the
                            // first of the next month.
                            newRow.ModNo = modToProcess;
                            newRow.TxnNo = 999888;
                            newRow.Added = 1;
                            newRow.TranCD = 1010;
                            newRow.TxnDT = transWork.TxnDT;
                            newRow.TxnAMT = transWork.TxnAMT;
                            newRow.Excluded = transWork.Excluded;
                            newRow.AdjDT = DataUtil.DateTimeToIntDate(DataUtil.IntDateToDateTime(transWork.TxnDT).AddDays(1));
                            newRow.SuspDT = transWork.TxnDT;
                            newRow.TranType = 50;
                            newRow.SuspCD = 100;
                            _IC.DMIModule.Transcript.AddTranscriptRow(newRow);
                            // The insert is committed at once so the row is part of the table's
                            // current state when the computation reads it.
                            _IC.DMIModule.Transcript.AcceptChanges();
                            using (ComputeResults computeResults = new ComputeResults(_IC, _IC.DMIModule, _ind.StaticINData, _ind.JurInt, _ind.CustInt))
                            {
                                computeResults.ModNo = modToProcess;
                                computeResults.CalcType = CalcTypes.SingleModAnal;
                                computeResults.ClientNumber = _IC.CurrentFileID;
                                computeResults.ProgressBarOn = false;
                                computeResults.RunMethId = _ind.JurInt.JurisDef.FindByJurCD(_IC.DMIModule.Module.FindByModNo(modToProcess).JurCD).RMNo;
                                computeResults.RunToDate = _runTo;
                                computeResults.JurisdictionCode = _IC.DMIModule.Module.FindByModNo(modToProcess).JurCD;
                                ArrayList crResults = null;

                                computeResults.RunComps(ref crResults, false);
                                if (computeResults.Success != 0) { RemoveTempRows(); return false; }
                                res1Day = DataUtil.RoundDouble(computeResults.NetResult, 2);
                            }

                            // Redo 999888, now it is refund date +5 days
                            _IC.DMIModule.Transcript.FindByModNoTxnNo(modToProcess, 999888).AdjDT = DataUtil.DateTimeToIntDate(DataUtil.IntDateToDateTime(transWork.TxnDT).AddDays(5));
                            _IC.DMIModule.Transcript.AcceptChanges();
                            using (ComputeResults computeResults = new ComputeResults(_IC, _IC.DMIModule, _ind.StaticINData, _ind.JurInt, _ind.CustInt))
                            {
                                computeResults.ModNo = modToProcess;
                                computeResults.CalcType = CalcTypes.SingleModAnal;
                                computeResults.ClientNumber = _IC.CurrentFileID;
                                computeResults.ProgressBarOn = false;
                                computeResults.RunMethId = _ind.JurInt.JurisDef.FindByJurCD(_IC.DMIModule.Module.FindByModNo(modToProcess).JurCD).RMNo;
                                computeResults.RunToDate = _runTo;
                                computeResults.JurisdictionCode = _IC.DMIModule.Module.FindByModNo(modToProcess).JurCD;
                                ArrayList crResults = null;

                                computeResults.RunComps(ref crResults, false);
                                if (computeResults.Success != 0) { RemoveTempRows(); return false; }
                                res5Day = DataUtil.RoundDouble(computeResults.NetResult, 2);
                            }

                            //Add the record to the collection, with computed amounts
                            AccAnalData.AnalyzeRefundDatesRow analRefundDatesRow = _analRefundDates.NewAnalyzeRefundDatesRow();
                            // One report row per refund holds module identity, the refund itself,
                            // the three results and the gains over the baseline. Example: resBase
                            // 500.00, res1Day 502.35 and res5Day 511.75 give ben_1day 2.35 and
                            // ben_5day 11.75; the differences are not rounded again after
                            // subtraction.
                            analRefundDatesRow.IDNo = module.IDNo;
                            analRefundDatesRow.taxtype = module.TaxType;
                            analRefundDatesRow.ctaxtype = _ind.StaticINData.TaxType.FindByTaxType(module.TaxType).sDesc;
                            // dmoddate is the first day of the module's tax month; a TaxMonth
                            // outside 1 to 12 makes the DateTime constructor throw.
                            analRefundDatesRow.dmoddate = new DateTime(module.TaxYear, module.TaxMonth, 1);
                            analRefundDatesRow.ModNo = modToProcess;
                            analRefundDatesRow.TxnNo = transWork.TxnNo;
                            analRefundDatesRow.RefNo = transWork.RefNo;
                            analRefundDatesRow.TranCD = transWork.TranCD;
                            analRefundDatesRow.TxnDT = DataUtil.IntDateToDateTime(transWork.TxnDT);
                            analRefundDatesRow.TxnAMT = transWork.TxnAMT;
                            analRefundDatesRow.res_base = resBase;
                            analRefundDatesRow.res_1day = res1Day;
                            analRefundDatesRow.res_5day = res5Day;
                            analRefundDatesRow.ben_1day = res1Day - resBase;
                            analRefundDatesRow.ben_5day = res5Day - resBase;
                            analRefundDatesRow.runTo = DataUtil.IntDateToDateTime(_runTo);
                            analRefundDatesRow.moddesc = module.ModDesc;
                            _analRefundDates.AddAnalyzeRefundDatesRow(analRefundDatesRow);
                        } //--- For Each transWork
                    }  //--- If.Count<> 0
                }  //--- If.module
            }  //--- For Each modToProcess

            _analRefundDates.AcceptChanges();

            // Second pass over the same modules. Those with report rows get their leftover 999888
            // row removed. Pre-1900 modules and modules without matching refunds get one row with
            // only identifying fields set.
            foreach (int modToProcess in _moduleList)
            {
                // Remove any residual 999888 records in selected modules
                if (_analRefundDates.Select("ModNo=" + modToProcess).Length > 0)
                {
                    if (_IC.DMIModule.Transcript.FindByModNoTxnNo(modToProcess, 999888) != null)
                    {
                        _IC.DMIModule.Transcript.FindByModNoTxnNo(modToProcess, 999888).Delete();
                        _IC.DMIModule.Transcript.AcceptChanges();
                    }
                }
                else
                {
                    dsModule.ModuleRow module = _IC.DMIModule.Module.FindByModNo(modToProcess);
                    //Add a record for modules without refunds
                    AccAnalData.AnalyzeRefundDatesRow analRefundDatesRow = _analRefundDates.NewAnalyzeRefundDatesRow();
                    analRefundDatesRow.IDNo = module.IDNo;
                    analRefundDatesRow.taxtype = module.TaxType;
                    analRefundDatesRow.ctaxtype = _ind.StaticINData.TaxType.FindByTaxType(module.TaxType).sDesc;
                    analRefundDatesRow.dmoddate = new DateTime(module.TaxYear, module.TaxMonth, 1);
                    analRefundDatesRow.ModNo = modToProcess;
                    analRefundDatesRow.moddesc = module.ModDesc;
                    _analRefundDates.AddAnalyzeRefundDatesRow(analRefundDatesRow);
                }
            }
            _analRefundDates.AcceptChanges();
            // Each listed module ends up with at least one row from one of the two passes, so this
            // branch is reached only when the list is empty.
            if (_analRefundDates.Count == 0)
            {
                QUAMERACustomMessageBox.QUAMERAMessageBox.Show(_IC.MainFrm, "There are no records to analyze in the selected modules.", "No Data",
                     MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            //Merge is to prepare for RptLink. 
            AccAnalData.AnalyzeRefundDatesDataTable rawData = new AccAnalData.AnalyzeRefundDatesDataTable();
            // The copy is sorted by IDNo, tax type, module date and RefNo, so rawData holds the
            // rows in that order.
            rawData.Merge(new DataView(_analRefundDates, "", "IDNo,taxtype,dmoddate,RefNo", DataViewRowState.CurrentRows).ToTable());
            // RptLink exists only on the copy and is set to 1 on every row below.
            rawData.Columns.Add("RptLink", typeof(int));

            // Clear empty dates
            foreach (AccAnalData.AnalyzeRefundDatesRow analRefundDatesRow in rawData)
            {
                analRefundDatesRow["RptLink"] = 1;
                // A date equal to DateTime.MinValue is turned into null so the report receives an
                // empty field instead.
                if (!analRefundDatesRow.IsdmoddateNull())
                {
                    if (analRefundDatesRow.dmoddate == DateTime.MinValue)
                        analRefundDatesRow.SetdmoddateNull();
                }
                if (!analRefundDatesRow.IsTxnDTNull())
                {
                    if (analRefundDatesRow.TxnDT == DateTime.MinValue)
                        analRefundDatesRow.SetTxnDTNull();
                }
            }
            rawData.TableName = "1";
            rawData.AcceptChanges();

            // SetReportRun is set up, run and disposed here, and true is returned once RunReport
            // returns.
            SetReportRun RptTool = new SetReportRun(_IC.MainFrm);
            RptTool.ReleaseString = _ind.ExecutingAssemblyVersion;
            RptTool.GetHdrTable();   //  Doesn't matter here.  Just using it to get the version to InterestNet
            RptTool.dtDet = rawData;
            {

                var withBlock = RptTool;
                withBlock.ReportTitle = "Refund Date Analysis Report";
                withBlock.ReportFileName = _ind.Root + "\\Refund_analysis.rpt";
                withBlock.ReportOutPanel = _pnlOpt;

                withBlock.HDR1 = _IC.DMIGeneral.FileInfo[0].ClientName;
                withBlock.HDR2 = "Refund Date Analysis Report";
                withBlock.HDR3 = "(Computed Through " + DataUtil.IntDateToDateTime(_runTo).ToShortDateString();
                withBlock.SetCopyRight = ReportingUtils.ReportCopyright.QUAMERA;
                withBlock.RunReport();
                withBlock.Dispose();
                return true;
            }

        }
        /// <summary>
        /// Called before each failure return. It deletes any 999888 row of every listed module and
        /// commits the change, so the shared Transcript keeps no temporary rows.
        /// </summary>
        private void RemoveTempRows()
        {
            foreach (int modNo in _moduleList)
            {
                dsModule.TranscriptRow tempRow = _IC.DMIModule.Transcript.FindByModNoTxnNo(modNo, 999888);
                if (tempRow != null)
                {
                    tempRow.Delete();
                    _IC.DMIModule.Transcript.AcceptChanges();
                }
            }
        }
        /// <summary>
        /// Returns whether item occurs in list, using LINQ Contains; a null list would throw.
        /// </summary>
        bool InList(int item, int[] list)
        {
            return (list.Contains<int>(item));
        }

	} //--- Public class end 
}
