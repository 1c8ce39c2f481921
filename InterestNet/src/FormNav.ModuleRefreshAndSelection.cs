/*
 * Reloads the active parent screen's controls after module data changes, and handles the
 * module-selection events of the main navigation form. RefreshControls and ResetParentData both
 * branch on the runtime type of currentParent. Each branch builds a ControlDataUtils for the
 * single- or multi-module group, reloads the matching controls held in the shared _IC context, and
 * then reselects a module so the dependent panes fill again. ResetParentData first turns a list of
 * altered tables into one flag per dataset and reloads only the parents whose data was touched.
 * The other methods copy penalty rows between modules, map transcript reduction flags to
 * transaction types, rebuild the filtered module list, and save view selections and the last
 * selected module.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TypedDataSets;
using DataVdb;
using DMICustomMessageBox;
using dmiZip;


using ReportingUtils;
using System.IO;



namespace InterestNet
{
    public sealed partial class FormNav
    {
        /// <summary>
        /// Reloads the controls of the current parent and selects module NewModNo. Each branch that
        /// has a module selector ends by setting SelectedModNo and calling SelectModule, so the
        /// selection handling fills the detail panes from the freshly loaded data. Each of these
        /// branches returns, so only one parent is handled per call. The multi-module branch
        /// instead reloads and reapplies the netting flag, and it never uses NewModNo.
        /// </summary>
        private void RefreshControls(int NewModNo)
        {
            // This is the fall-through case. Any parent that is none of the five listed types,
            // including a null currentParent, is handled with the single-module layout. A parent
            // type not named in this test would land here too.
            if ((currentParent is FailureToDepositParent) == false &&
                (currentParent is EstimatedPaymentParent) == false &&
                (currentParent is FTFPParentCtrl) == false &&
                (currentParent is AccuracyRelatedParent) == false &&
                (currentParent is MultiModuleParent) == false)
            {
                // The ControlDataUtils is disposed at the end of the using block, so anything
                // needed afterwards, such as its TDS transcript dataset, is copied into _IC before
                // the block closes.
                using (ControlDataUtils CDU = new ControlDataUtils(_IC, ControlGroup.SingleModule))
                {
                    // Layout is suspended around the main grid load so rows can be bound without
                    // repeated relayout.
                    _IC.SingleModule.SuspendLayout();
                    CDU.LoadSingleModuleParent(_IC.SingleModule);
                    _IC.SingleModule.ResumeLayout();

                    // Each transcript option control gets the same single-module load, so it
                    // matches the transcript grid loaded just above.
                    CDU.LoadSingleModuleParent(_IC.TransExclude);
                    CDU.LoadSingleModuleParent(_IC.TransComments);
                    CDU.LoadSingleModuleParent(_IC.TransXRef);
                    CDU.LoadSingleModuleParent(_IC.TransAdvanced);
                    CDU.LoadSingleModuleParent(_IC.TransSOL);

                    _IC.ParentSingleModule.ModSelection.SuspendLayout();
                    // Clone copies only the schema of the current module list.
                    // PopulateModuleSelectionTable fills that empty copy by ref, and the whole
                    // table is then swapped in rather than edited in place.
                    DataTable dtMods = _IC.ParentSingleModule.ModSelection.ModuleList.Clone();
                    CDU.PopulateModuleSelectionTable(_IC.DMIModule.Module, ref dtMods);
                    _IC.ParentSingleModule.ModSelection.ModuleList = dtMods;
                    _IC.ParentSingleModule.ModSelection.GridMods.Refresh();
                    _IC.ParentSingleModule.ModSelection.ResumeLayout();

                    // Processed is cleared so the freshly loaded transcripts count as not yet
                    // computed.
                    _IC.SingleModule.Processed = false;
                    _IC.TransDataSet = CDU.TDS;
                }

                // ModEditRefresh is set before SelectModule, so the selection handling sees the
                // flag while it runs.
                _IC.SingleModule.ModEditRefresh = true;
                _IC.ParentSingleModule.ModSelection.SelectedModNo = NewModNo;
                _IC.ParentSingleModule.ModSelection.SelectModule();
                // JurCD is read after SelectModule, so it takes the jurisdiction of the module
                // that was just selected.
                _IC.SingleModule.JurCD = _IC.ModuleSelection.JurSelected;
                return;
            }

            //
            // Failure to Deposit Penalties
            //
            if (currentParent is FailureToDepositParent)
            {
                using (ControlDataUtils CDU = new ControlDataUtils(_IC, ControlGroup.SingleModule))
                {
                    // A new PenaltySummaryDataTable is built and the module's penalty summary is
                    // merged into it, so the control gets its own table instead of the module's.
                    // AcceptChanges leaves the merged rows unchanged rather than added. If the
                    // module has no penalty summary, the control gets an empty table.
                    _IC.FTDPenaltyGeneralCtrl.Penalties = new dsModule.PenaltySummaryDataTable();
                    if (_IC.DMIModule.PenaltySummary != null)
                    {
                        _IC.FTDPenaltyGeneralCtrl.Penalties.Merge(_IC.DMIModule.PenaltySummary);
                        _IC.FTDPenaltyGeneralCtrl.Penalties.AcceptChanges();
                    }
                    // Active FTD calculations start from an empty table on each refresh.
                    _IC.FTDPenaltyGeneralCtrl.ActiveCalcs = new dsPenFTD.PenFTDCalcDataTable();

                    CDU.LoadFailureToDepositParent(_IC.PenaltyModuleSelection);
                }

                _IC.ParentFailureToDeposit.penModSelect.SelectedModNo = NewModNo;
                _IC.ParentFailureToDeposit.penModSelect.SelectModule();
                return;
            }

            //
            // Estimated Payment Penalties (Parts 1, 2, and 4)
            //
            if (currentParent is EstimatedPaymentParent)
            {
                using (ControlDataUtils CDU = new ControlDataUtils(_IC, ControlGroup.SingleModule))
                {
                    // Only the module selection for parts 1, 2 and 4 is reloaded here. NewModNo is
                    // then selected, and that drives the rest of the screen.
                    CDU.LoadEstimatedPaymentParent(_IC.EstimatedPayModuleSelection);
                }

                _IC.ParentEstimatedPayment.ModuleSelection.SelectedModNo = NewModNo;
                _IC.ParentEstimatedPayment.ModuleSelection.SelectModule();
                return;
            }

            //
            // Failure to File or Pay Penalties
            //
            if (currentParent is FTFPParentCtrl)
            {
                // The detail control is linked to the penalty selection and option controls before
                // the load runs.
                _IC.FTFPPenaltyDetail.FTFPSelPen = _IC.FTFPSelectPenalty;
                _IC.FTFPPenaltyDetail.ModOptFTFP = _IC.ModOptionFTFP;

                using (ControlDataUtils CDU = new ControlDataUtils(_IC, ControlGroup.SingleModule))
                {
                    // IC is assigned before LoadFailureToFilePayParent is called, so the selection
                    // control already holds the context during the load.
                    _IC.FTFPSelectPenalty.IC = _IC;
                    CDU.LoadFailureToFilePayParent(_IC.PenaltyModuleSelection);
                }

                _IC.ParentFailureToFilePay.penModSelect.SelectedModNo = NewModNo;
                _IC.ParentFailureToFilePay.penModSelect.SelectModule();
                return;
            }

            //
            // Accuracy-Related Penalties
            //
            if (currentParent is AccuracyRelatedParent)
            {
                _IC.AccRPenaltyDetail.AccRPenSel = _IC.AccRSelectPenalty;
                _IC.AccRPenaltyDetail.ModOption = _IC.ModOptionAccRelPenalty;
                // Results from the previous module are cleared before the reload, so none of them
                // stay on screen.
                _IC.AccRPenaltyDetail.ClearResults();

                using (ControlDataUtils CDU = new ControlDataUtils(_IC, ControlGroup.SingleModule))
                {
                    _IC.AccRSelectPenalty.IC = _IC;
                    CDU.LoadAccuracyRelatedParent(_IC.PenaltyModuleSelection);
                }

                _IC.ParentAccuracyRelated.penModSelect.SelectedModNo = NewModNo;
                _IC.ParentAccuracyRelated.penModSelect.SelectModule();
                return;
            }

            // The multi-module parent has no single module to select, so NewModNo plays no part
            // here.
            if (currentParent is MultiModuleParent)
            {
                MultiModuleLoad();
                // Netting is reapplied with the flag already stored on the processing control, so
                // the reloaded controls follow the current netting state.
                MultiModuleProcessing_SetNetting(_IC.MultiModuleProcessing.NettingOn);
            }
        }

        /// <summary>
        /// This method resets the forms to there original values, 
        /// if something changed as a result of alterations mad on the utilities 
        /// screens.  This logic will discard unsaved changes, but it reduces the
        /// need for processing, and unnecessairy complicated logic to avoid 
        /// unnecessairy loss of data.
        /// </summary>
        /// <param name="alttbls"></param>
        /// <returns>False means that there were no changes impacting the current form.</returns>
        private bool ResetParentData(List<AlterTables> alttbls)
        {
            // bolResults starts false. Only the branches that actually reload something set it to
            // true.
            bool bolResults = false;
            bool dataModule = false;
            bool dataPenEstPayCorp = false;
            bool dataPenEstPayInd = false;
            bool dataPenFraud = false;
            bool dataPenFTD = false;
            bool dataPenFTFP = false;
            bool dataProc = false;
            bool dataQuickCalc = false;
            bool dataAccountAnalysis = false;

            // Only DataSetName of each entry is used. A repeated name sets the same flag again,
            // and names not in the switch are ignored. An empty list leaves every flag false, so
            // nothing reloads and the method returns false. For example, a list holding dsModule
            // and dsQuickCalc on a single-module parent runs the module reload first and then the
            // quick calc reload.
            foreach (AlterTables at in alttbls)
            {
                switch (at.DataSetName)
                {
                    case "dsModule":
                        dataModule = true;
                        break;
                    case "dsPenEstPayCorp":
                        dataPenEstPayCorp = true;
                        break;
                    case "dsPenEstPayInd":
                        dataPenEstPayInd = true;
                        break;
                    case "dsPenFraud":
                        dataPenFraud = true;
                        break;
                    case "dsPenFTD":
                        dataPenFTD = true;
                        break;
                    case "dsPenFTFP":
                        dataPenFTFP = true;
                        break;
                    case "dsProc":
                        dataProc = true;
                        break;
                    case "dsQuickCalc":
                        dataQuickCalc = true;
                        break;
                    case "dsAcctAnal":
                        dataAccountAnalysis = true;
                        break;
                }
            }

            //
            // Process SingleModule parents
            //
            if (currentParent is SingleModuleParent)
            {
                // A single-module parent reacts to changes in module, quick calc, account analysis
                // or processing data. Fraud and penalty datasets are ignored here.
                if (dataModule == true || dataQuickCalc == true || dataAccountAnalysis == true || dataProc == true || dataProc == true)
                {
                    // A module data change runs the same reload as the single-module branch of
                    // RefreshControls. It then discards open edits and reselects the module that
                    // is already selected, rather than a new one.
                    if (dataModule == true)
                    {
                        // Reload module edit and SOL
                        if (_IC.ModuleSOL != null && _IC.ModuleSOL.IsDisposed == false)
                        {
                            // ResetSaveButton is called only on an SOL control that exists and has
                            // not been disposed.
                            _IC.ModuleSOL.ResetSaveButton();
                        }

                        // Reload Transcript grid / module selection
                        using (ControlDataUtils CDU = new ControlDataUtils(_IC, ControlGroup.SingleModule))
                        {
                            _IC.SingleModule.SuspendLayout();
                            CDU.LoadSingleModuleParent(_IC.SingleModule);
                            _IC.SingleModule.ResumeLayout();
                            CDU.LoadSingleModuleParent(_IC.TransExclude);
                            CDU.LoadSingleModuleParent(_IC.TransComments);
                            CDU.LoadSingleModuleParent(_IC.TransXRef);
                            CDU.LoadSingleModuleParent(_IC.TransAdvanced);
                            CDU.LoadSingleModuleParent(_IC.TransSOL);
                            _IC.ParentSingleModule.ModSelection.SuspendLayout();
                            DataTable dtMods = _IC.ParentSingleModule.ModSelection.ModuleList.Clone();
                            CDU.PopulateModuleSelectionTable(_IC.DMIModule.Module, ref dtMods);
                            _IC.ParentSingleModule.ModSelection.ModuleList = dtMods;
                            _IC.ParentSingleModule.ModSelection.GridMods.Refresh();
                            _IC.ParentSingleModule.ModSelection.ResumeLayout();
                            _IC.SingleModule.Processed = false;
                            _IC.TransDataSet = CDU.TDS;
                        }

                        _IC.SingleModule.ModEditRefresh = true;

                        // Module edit is reloaded only when it is the control shown in the options
                        // panel. DataChanged is cleared before loadModule(true) runs.
                        if (_IC.ModuleEdit != null && currentOptionControl is ModuleEditCtrl)
                        {
                            _IC.ModuleEdit.DataChanged = false;
                            _IC.ModuleEdit.loadModule(true);
                        }

                        if (_IC.ModuleSOL != null && currentOptionControl is ModuleSOLctrl)
                        {
                            // The SOL control is closed rather than reloaded.
                            ModuleSOL_Close(null);
                        }

                        // The order is: update the module dataset, cancel transcript changes,
                        // clear DataChanged, then reselect _IC.ModuleSelection.SelectedModNo. This
                        // keeps the user on the module they had selected.
                        UpdateDMIModuleDataSet();
                        SingleModule_CancelTranscriptChanges();
                        _IC.SingleModule.DataChanged = false;
                        _IC.ParentSingleModule.ModSelection.SelectedModNo = _IC.ModuleSelection.SelectedModNo;
                        _IC.ParentSingleModule.ModSelection.SelectModule();
                        _IC.SingleModule.JurCD = _IC.ModuleSelection.JurSelected;
                        bolResults = true;
                    }

                    // For quick calc changes, unsaved quick calc edits are cancelled and saving is
                    // disabled, but only when the quick calc is in the top middle panel. An open
                    // run-set editor is closed.
                    if (dataQuickCalc == true)
                    {
                        // Reload Quick Calc
                        if (_IC.QuickCalc != null && currentMidTopCtrl is QuickCalcCtrl)
                        {
                            QuickCalc_CancelChanges();
                            _IC.QuickCalc.SaveEnabled = false;
                        }

                        if (_IC.QCRunSetEdit != null && currentOptionControl is QuickCalcRunSetEditCtrl)
                        {
                            QCRunSetEdit_Close();
                        }

                        SingleModule_CancelTranscriptChanges();
                        _IC.SingleModule.DataChanged = false;
                        // SelectModule is called without changing SelectedModNo, so the current
                        // module is selected again after the transcript changes are cancelled.
                        _IC.ParentSingleModule.ModSelection.SelectModule();

                        if (_IC.QuickCalc != null && currentMidTopCtrl is QuickCalcCtrl)
                        {
                            // The quick calc is reloaded only after the transcripts were cancelled
                            // and the module reselected above. Processed is cleared and
                            // ResetLastMod is called before LoadModule(false).
                            _IC.QuickCalc.Processed = false;
                            _IC.QuickCalc.ResetLastMod();
                            _IC.QuickCalc.LoadModule(false);
                        }

                        bolResults = true;
                    }

                    if (dataAccountAnalysis == true)
                    {
                        if (_IC.AccountAnalysis != null && currentOptionControl is AccountAnalysisCtrl)
                        {
                            // GetChanges returns null when nothing is pending, so RejectChanges
                            // runs only when there are edits to roll back to the last accepted
                            // state.
                            if (_IC.DMIAcctAnal.GetChanges() != null)
                                _IC.DMIAcctAnal.RejectChanges();
                            _IC.AccountAnalysis.ClearSaveButton();
                            _IC.AccountAnalysis.LoadControl();
                        }

                        bolResults = true;
                    }

                    if (dataProc == true)
                    {
                        // reload processing info

                        if (_IC.TransProcessingInfo != null && currentOptionControl is TranProcInfoCtrl)
                        {
                            // ChangeData is cleared before the close, and the close is passed a
                            // null sender.
                            _IC.TransProcessingInfo.ChangeData = false;
                            TransProcessingInfo_Close(null);
                        }

                        bolResults = true;
                    }
                }
            }

            //
            // Process FailureToDepositParent
            //
            if (currentParent is FailureToDepositParent)
            {
                // The FTD parent reloads on a change to FTD penalty data or module data. It
                // rebuilds the same tables as the FTD branch of RefreshControls, but it reselects
                // the current module instead of a given one.
                if (dataPenFTD == true || dataModule == true)
                {
                    // Reload Penalty Module Selection and Failure to Deposit(FTD)
                    using (ControlDataUtils CDU = new ControlDataUtils(_IC, ControlGroup.SingleModule))
                    {
                        _IC.FTDPenaltyGeneralCtrl.Penalties = new dsModule.PenaltySummaryDataTable();
                        if (_IC.DMIModule.PenaltySummary != null)
                        {
                            _IC.FTDPenaltyGeneralCtrl.Penalties.Merge(_IC.DMIModule.PenaltySummary);
                            _IC.FTDPenaltyGeneralCtrl.Penalties.AcceptChanges();
                        }
                        _IC.FTDPenaltyGeneralCtrl.ActiveCalcs = new dsPenFTD.PenFTDCalcDataTable();

                        CDU.LoadFailureToDepositParent(_IC.PenaltyModuleSelection);
                    }
                    _IC.ParentFailureToDeposit.penModSelect.SelectModule();

                    // Only a module data change reaches the module edit and add-transaction
                    // controls.
                    if (dataModule == true)
                    {
                        if (_IC.ModuleEdit != null && currentOptionControl is ModuleEditCtrl)
                        {
                            _IC.ModuleEdit.DataChanged = false;
                            _IC.ModuleEdit.loadModule(true);
                        }

                        if (_IC.AddTxnToPenalty != null && currentOptionControl is AddTxnToPenaltyCtrl)
                        {
                            _IC.AddTxnToPenalty.btnSave.Enabled = false;
                            // Saving is disabled on the add-transaction control before
                            // FTDForm_Closed closes it.
                            FTDForm_Closed(_IC.AddTxnToPenalty, null);
                        }
                    }
                    bolResults = true;
                }
            }

            //
            // Process EstimatedPaymentParent
            //
            if (currentParent is EstimatedPaymentParent)
            {
                // A corporate or individual estimated-payment change, or a module data change,
                // triggers the reload.
                if (dataPenEstPayCorp == true || dataPenEstPayInd == true || dataModule == true)
                {
                    // Pending estimated-payment edits are cancelled before the module selection is
                    // reloaded and LastModule is reset to 0.
                    _IC.EstimatedPaymentParts124._epss.CancelChanges(false);

                    // Reload Penalty Module Selection and Parts 1, 2, and 4
                    using (ControlDataUtils CDU = new ControlDataUtils(_IC, ControlGroup.SingleModule))
                    {
                        CDU.LoadEstimatedPaymentParent(_IC.EstimatedPayModuleSelection);
                    }

                    _IC.EstimatedPaymentParts124._epss.LastModule = 0;
                    _IC.ParentEstimatedPayment.ModuleSelection.SelectModule();

                    // Decides whether saving is enabled. When the penalty is 101001 and corporate
                    // data changed, saving is enabled if there is no corporate dataset or no
                    // summary row for the selected module with 101001. Every other case takes the
                    // else branch instead. That branch enables saving if there is no individual
                    // dataset or no summary row with 101002.
                    if ((_IC.EstimatedPaymentParts124._epss.PenNo == 101001 && (dataPenEstPayCorp == true)))
                    {
                        if (_IC.DMIPenEstPayCorp == null || _IC.DMIModule.PenaltySummary.FindByModNoPenNo(_IC.ParentEstimatedPayment.ModuleSelection.SelectedModNo, 101001) == null)
                            _IC.EstimatedPaymentParts124.SaveEnabled = true;
                    }
                    else if (_IC.DMIPenEstPayInd == null || _IC.DMIModule.PenaltySummary.FindByModNoPenNo(_IC.ParentEstimatedPayment.ModuleSelection.SelectedModNo, 101002) == null)
                        _IC.EstimatedPaymentParts124.SaveEnabled = true;

                    if (dataModule == true)
                    {
                        if (_IC.ModuleEdit != null && currentOptionControl is ModuleEditCtrl)
                        {
                            _IC.ModuleEdit.DataChanged = false;
                            _IC.ModuleEdit.loadModule(true);
                        }

                        if (_IC.AddTxnToPenalty != null && currentOptionControl is AddTxnToPenaltyCtrl)
                        {
                            _IC.AddTxnToPenalty.btnSave.Enabled = false;
                            AddTxnToPenalty_Close(_IC.AddTxnToPenalty, null);
                        }
                    }

                    // The disaster relief and Schedule A panes are handled on any
                    // estimated-payment reload, not only on module changes. Pending disaster
                    // relief edits are rejected before that pane closes.
                    if (_IC.DisasterReliefPeriods != null && currentOptionControl is DisasterReliefPeriodsCtrl)
                    {
                        _IC.DisasterReliefPeriods.DisasterRelief.RejectChanges();
                        DisasterReliefPeriods_close(_IC.DisasterReliefPeriods);
                    }

                    if (_IC.ScheduleA != null && currentOptionControl is ScheduleACtrl)
                    {
                        ScheduleA_close(_IC.ScheduleA);
                    }
                    bolResults = true;
                }
            }

            //
            // Process FTFPParentCtrl
            //
            if (currentParent is FTFPParentCtrl)
            {
                // The same wiring as in RefreshControls is repeated here, and the penalty being
                // edited is cancelled before the reload.
                if (dataPenFTFP == true || dataModule == true)
                {
                    _IC.FTFPPenaltyDetail.FTFPSelPen = _IC.FTFPSelectPenalty;
                    _IC.FTFPPenaltyDetail.ModOptFTFP = _IC.ModOptionFTFP;
                    FTFPSelectPenalty_cancelPenalty();

                    // Reload Penalty Module Selection and Failure to File or Pay
                    using (ControlDataUtils CDU = new ControlDataUtils(_IC, ControlGroup.SingleModule))
                    {
                        _IC.FTFPSelectPenalty.IC = _IC;
                        CDU.LoadFailureToFilePayParent(_IC.PenaltyModuleSelection);
                    }
                    _IC.ParentFailureToFilePay.penModSelect.SelectModule();
                    if (dataModule == true)
                    {
                        if (_IC.ModuleEdit != null && currentOptionControl is ModuleEditCtrl)
                        {
                            _IC.ModuleEdit.DataChanged = false;
                            _IC.ModuleEdit.loadModule(true);
                        }

                        if (_IC.AddTxnToPenalty != null && currentOptionControl is AddTxnToPenaltyCtrl)
                        {
                            _IC.AddTxnToPenalty.btnSave.Enabled = false;
                            AddTxnToPenalty_Close(_IC.AddTxnToPenalty, null);
                        }
                    }
                    bolResults = true;
                }
            }

            //
            // Process AccuracyRelatedParent
            //
            if (currentParent is AccuracyRelatedParent)
            {
                // The accuracy-related parent reloads on a change to dsPenFraud data or module
                // data. Results and the penalty being edited are cleared before the load.
                if (dataPenFraud == true || dataModule == true)
                {
                    // Reload Penalty Module Selection and Accuracy-Related Penalty
                    _IC.AccRPenaltyDetail.AccRPenSel = _IC.AccRSelectPenalty;
                    _IC.AccRPenaltyDetail.ModOption = _IC.ModOptionAccRelPenalty;
                    _IC.AccRPenaltyDetail.ClearResults();
                    AccRSelectPenalty_cancelPenalty();

                    using (ControlDataUtils CDU = new ControlDataUtils(_IC, ControlGroup.SingleModule))
                    {
                        _IC.AccRSelectPenalty.IC = _IC;
                        CDU.LoadAccuracyRelatedParent(_IC.PenaltyModuleSelection);
                    }
                    _IC.ParentAccuracyRelated.penModSelect.SelectModule();

                    if (dataModule == true)
                    {
                        if (_IC.ModuleEdit != null && currentOptionControl is ModuleEditCtrl)
                        {
                            _IC.ModuleEdit.DataChanged = false;
                            _IC.ModuleEdit.loadModule(true);
                        }

                        if (_IC.AddTxnToPenalty != null && currentOptionControl is AddTxnToPenaltyCtrl)
                        {
                            _IC.AddTxnToPenalty.btnSave.Enabled = false;
                            AddTxnToPenalty_Close(_IC.AddTxnToPenalty, null);
                        }
                    }
                    bolResults = true;
                }
            }


            // EasyInterest Process here
            if (currentParent is EasyInterestParent)
            {
                // The easy interest module reloads only on module data changes, and saving is
                // disabled first.
                if (dataModule == true)
                {
                    _IC.EasyInterestModule.SaveEnabled = false;
                    _IC.EasyInterestModule.LoadControl();
                }
            }

            if (currentParent is MultiModuleParent)
            {
                if (dataModule)
                {
                    // The multi-module group loads all four multi-module controls. MMDS is copied
                    // into _IC before the ControlDataUtils is disposed.
                    using (ControlDataUtils CDU = new ControlDataUtils(_IC, ControlGroup.MultiModule))
                    {
                        CDU.LoadMultiModuleParent(_IC.MultiModuleProcessing);
                        CDU.LoadMultiModuleParent(_IC.MultiModuleSelection);
                        CDU.LoadMultiModuleParent(_IC.SelectedModulesNoNet);
                        CDU.LoadMultiModuleParent(_IC.SelectedModulesNetting);
                        _IC.MultiModuleDataSet = CDU.MMDS;
                    }

                    // Saved results are loaded only when at least one module has no netting. The
                    // file identifier is taken from the first FileInfo row.
                    if (_IC.MultiModuleDataSet.ModulesNoNet.Count() > 0)
                    {
                        using (ComputeResultsControl CRC = new ComputeResultsControl(_IC))
                        {
                            CRC.Identifier = _IC.DMIGeneral.FileInfo[0].Identifier;
                            CRC.NettingOn = _IC.MultiModuleProcessing.NettingOn;
                            bool boolLoadResults = CRC.LoadSavedResults();
                            _IC.SelectedModulesNoNet.RefreshModes(CRC.Resprenet);
                            _IC.SelectedModulesNetting.RefreshModes();
                            // RequireCompute is cleared only when LoadSavedResults returns true.
                            // Otherwise it keeps its earlier value.
                            if (boolLoadResults)
                            {
                                // OK to load data, results already available and up-to-date
                                _IC.MultiModuleProcessing.RequireCompute = false;
                            }

                            // The netting and net-benefit results are assigned whether or not the
                            // saved results loaded.
                            _IC.MultiModuleProcessing.NettingResult = CRC.Respostnet;
                            _IC.MultiModuleProcessing.NetBenResult = CRC.Resnetben;
                            _IC.AnalResultsNetBen.NettingBen = CRC.Resnetben;

                            EnableAnalResultsSourceReport();
                        }
                    }
                    bolResults = true;
                }
            }

            return bolResults;
        }

        /// <summary>
        /// Sets TranType from the ReduceGATT flag under method 1 or method 2. Method 1 maps FTDOnly
        /// or FTDAndFP to 12 and FPOnly to 10. Method 2 maps FPOnly or FTDAndFP to 12 and FTDOnly
        /// to 10. For example, an FTDOnly row gets 12 under method 1 and 10 under method 2. Any
        /// other ReduceGATT or GATTMeth value leaves TranType unchanged.
        /// </summary>
        private void ChangeTranType(ref dsModule.TranscriptRow drTranRow, int GATTMeth)
        {
            if (GATTMeth == 1) //IRS
            {
                if (drTranRow.ReduceGATT == (int)(dsModule.ReduceGATTEnum.FTDOnly) || drTranRow.ReduceGATT == (int)(dsModule.ReduceGATTEnum.FTDAndFP))
                {
                    drTranRow.TranType = 12; //Tax Payment
                }
                else if (drTranRow.ReduceGATT == (int)(dsModule.ReduceGATTEnum.FPOnly))
                {
                    drTranRow.TranType = 10; //Penalty Payment
                }
            }
            else if (GATTMeth == 2) //Virginia
            {
                if (drTranRow.ReduceGATT == (int)(dsModule.ReduceGATTEnum.FPOnly) || drTranRow.ReduceGATT == (int)(dsModule.ReduceGATTEnum.FTDAndFP))
                {
                    drTranRow.TranType = 12; //Tax Payment
                }
                else if (drTranRow.ReduceGATT == (int)(dsModule.ReduceGATTEnum.FTDOnly))
                {
                    drTranRow.TranType = 10; //Penalty Payment
                }
            }
        }

        /// <summary>
        /// Adds a copy of every current row of module modNoCopying to the same table, with ModNo
        /// set to newModNo. Returns true if at least one row was copied and false if none matched.
        /// CurrentRows leaves out deleted rows. The matches are gathered into an array before any
        /// row is added, so the copies are not visited again. For example, two rows for module 3
        /// copied to module 7 add two rows with ModNo 7 and return true.
        /// </summary>
        private bool CopyPenaltyRecords(DataTable dtPen, int modNoCopying, int newModNo)
        {
            bool bolCopySuccess = false;
            DataRow[] drPen = dtPen.Select("ModNo = " + modNoCopying.ToString(), "", DataViewRowState.CurrentRows);

            foreach (DataRow dr in drPen)
            {
                DataRow newrow = dtPen.NewRow();
                foreach (DataColumn col in dtPen.Columns)
                {
                    // The ModNo column is found by name, compared after ToUpper, so any casing of
                    // the name matches.
                    if (col.ColumnName.ToUpper() == ("MODNO"))
                    {
                        newrow[col] = newModNo;
                    }
                    else
                    {
                        newrow[col] = dr[col];
                    }

                }

                dtPen.Rows.Add(newrow);
                bolCopySuccess = true;

            }
            return bolCopySuccess;
        }

        #region moduleSelection control events        
        /// <summary>
        /// For a single-module parent, pending transcript changes are first written to the module
        /// dataset and the grid is refreshed. The method then returns false if TranscriptDataTest
        /// is true for the selected module. Any other parent returns true.
        /// </summary>
        private bool ModuleSelection_checkModTxnError()
        {
            if (currentParent is SingleModuleParent)
            {
                // Check for changes
                if (SingleModule_CheckForChanges(true))
                {
                    // The update here so module doesn't lose the notes and processed.
                    UpdateDMIModuleDataSet();
                    // need to reset selected modules in single module
                    _IC.SingleModule.Loading = true;
                    // Loading is set to true around RefreshTrans and cleared afterwards.
                    _IC.SingleModule.RefreshTrans(_IC.SingleModule.SortColumn);
                    _IC.SingleModule.Loading = false;
                }

                if (TranscriptDataTest(_IC.ModuleSelection.SelectedModNo))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Description: The user clicked the run tab in Module Selection.
        /// </summary>
        /// <param name="sender"></param>
        private void ModuleSelection_Click(object sender)
        {
            // The last run set is reset to 0 on every click.
            _moduleLastRunSet = 0;

            // The sender must be a ModuleSelectionCtrl; any other type makes the cast throw.
            ModuleSelectionCtrl ModSelect = (ModuleSelectionCtrl)sender;
            // The control in the top middle panel decides which view takes the new module: the
            // single-module grid or the quick calc. If neither is there, this step does nothing.
            if (_IC.ParentSingleModule.pnlMidTop.Controls.Count > 0 && _IC.ParentSingleModule.pnlMidTop.Controls[0] is SingleModuleCtrl)
            {
                _IC.SingleModule.SelectedModule = ModSelect.SelectedModNo;
                _IC.SingleModule.ButtonText = ModSelect.ButtonText;
                // A jurisdiction of 0 is passed as 1. For example, JurSelected 0 gives
                // SetRunMeths(1), and 2 gives SetRunMeths(2).
                _IC.SingleModule.SetRunMeths(ModSelect.JurSelected == 0 ? 1 : ModSelect.JurSelected);
                // Focus moves to the transcript grid unless account analysis is shown in the
                // bottom middle panel.
                if (!(_IC.ParentSingleModule.pnlMidBottom.Controls.Count > 0 && _IC.ParentSingleModule.pnlMidBottom.Controls[0] is AccountAnalysisCtrl))
                {
                    _IC.SingleModule.FocusTranGrid();
                }
            }
            else if (_IC.ParentSingleModule.pnlMidTop.Controls.Count > 0 && _IC.ParentSingleModule.pnlMidTop.Controls[0] is QuickCalcCtrl)
            {
                _IC.QuickCalc.SelectedModNo = ModSelect.SelectedModNo;
                // The single-module selection is updated only when the quick calc loads the
                // module. Focus still moves to the quick calc spreadsheet either way.
                if (_IC.QuickCalc.LoadModule(false))
                {
                    _IC.SingleModule.SelectedModule = ModSelect.SelectedModNo;
                    _IC.SingleModule.ButtonText = ModSelect.ButtonText;
                    _IC.SingleModule.SetRunMeths(ModSelect.JurSelected == 0 ? 1 : ModSelect.JurSelected);
                }
                _IC.QuickCalc.SetSpeadFocus();
            }

            // Check for contol in Options panel to process
            if ((currentOptionControl != null) || (IsControlFloating(_IC.ModuleEdit)) || (IsControlFloating(_IC.ModuleSOL)) || (IsControlFloating(_IC.ModuleProcessingInfo)))
            {
                // Nothing below runs when the module list has no rows.
                if (_IC.ModuleSelection.ModuleList.Rows.Count > 0)
                {
                    // Module SOL
                    if ((currentOptionControl is ModuleSOLctrl) || (IsControlFloating(_IC.ModuleSOL)))
                    {
                        _IC.ModuleSOL.ModNo = ModSelect.SelectedModNo;
                        _IC.ModuleSelection.FocusGrid();
                    }

                    // Module Edit
                    bool ctrlIsNonSingleModCtrl = !(currentOptionControl is ModuleViewCtrl);
                    if ((((currentOptionControl is ModuleEditCtrl) && ctrlIsNonSingleModCtrl)) || (IsControlFloating(_IC.ModuleEdit)))
                    {
                        _IC.ModuleEdit.loadModule(false);
                        _IC.ModuleSelection.FocusGrid();

                    }

                    // Module Processing Info
                    if ((currentOptionControl is ModProcInfoCtrl) || (IsControlFloating(_IC.ModuleProcessingInfo)))
                    {
                        _IC.ModuleProcessingInfo.ModNo = ModSelect.SelectedModNo;
                        _IC.ModuleProcessingInfo.LoadModule();
                        _IC.ModuleSelection.FocusGrid();

                    }

                    // Option selected but no data showing
                    if (_IC.SingleModule.SelectedTranscripts.Count == 0)
                    {
                        // When no transcripts are selected, a floating transcript processing info
                        // control is closed.
                        if (IsControlFloating(_IC.TransProcessingInfo))
                        {
                            TransProcessingInfo_Close(_IC.TransProcessingInfo);
                        }

                        // Trans options
                        if ((currentOptionControl is TransCommentsCtrl) ||
                            (currentOptionControl is TransExcludeCtrl) ||
                            (currentOptionControl is TransXRefCtrl) ||
                            (currentOptionControl is TransSOLCtrl) ||
                            (currentOptionControl is TransAdvancedCtrl) ||
                            (currentOptionControl is TranProcInfoCtrl) ||
                            (currentOptionControl is SOLCustomProfileCtrl))
                        {
                            // The control is removed from the panel but not disposed. The bottom
                            // panel and splitter are hidden and currentOptionControl is cleared,
                            // so no transcript pane is left showing without data.
                            _IC.ParentSingleModule.pnlMidBottom.Controls.Remove(currentOptionControl);
                            _IC.ParentSingleModule.pnlMidBottom.Visible = false;
                            _IC.ParentSingleModule.spltrMiddle.Visible = false;
                            currentOptionControl = null;
                        }
                    }
                }
            }

            // Penalty flags are updated for the clicked module on every click, whichever panel is
            // active.
            TurnOnPenaltyFlages(ModSelect.SelectedModNo);
        }

        //This just needs to return a refreshed table.
        private DataTable FilterModules_Refresh(object sender)
        {
            // Builds a new table from the module list, sorted by jurisdiction, ID number, tax
            // type, period, description and status. ViewAll 1 keeps every row, and ViewAll 0 keeps
            // only rows whose ViewSel converts to 1. Any other ViewAll value keeps none. For
            // example, with ViewAll 0 and three rows whose ViewSel is 1, 0 and 1, two rows are
            // returned.
            ModuleSelectionCtrl _ctrl = (ModuleSelectionCtrl)sender;

            DataTable dtModSelect = _ctrl.ModuleList.Clone();
            DataRow[] drMod = _ctrl.ModuleList.Select("", "Jurisdiction, IDNo, TaxType, Period, ModDesc, Status", DataViewRowState.CurrentRows);

            foreach (DataRow dr in drMod)
            {
                if (_ctrl.ViewAll == 1 || (_ctrl.ViewAll == 0 && Convert.ToInt32(dr["ViewSel"]) == 1))
                {
                    DataRow newrow = dtModSelect.NewRow();
                    newrow["ModNo"] = (int)dr["ModNo"];
                    newrow["ViewSel"] = (bool)dr["ViewSel"];
                    newrow["Jurisdiction"] = dr["Jurisdiction"].ToString();
                    newrow["IDNo"] = dr["IDNo"].ToString();
                    newrow["TaxType"] = dr["TaxType"].ToString();
                    newrow["Period"] = dr["Period"].ToString();
                    newrow["ModDesc"] = dr["ModDesc"].ToString();
                    newrow["Status"] = dr["Status"].ToString();
                    newrow["Gatt"] = dr["Gatt"].ToString();
                    newrow["Lcu"] = dr["Lcu"].ToString();
                    dtModSelect.Rows.Add(newrow);
                }
            }

            // The built rows are marked unchanged, so GetChanges on the returned table reports
            // only later edits.
            dtModSelect.AcceptChanges();
            // When no module is left, a docked SOL, module edit or processing info control is
            // disposed. Any docked option control is then removed and the bottom panel hidden.
            if (dtModSelect.Rows.Count == 0)
            {
                if (currentOptionControl != null && dtModSelect.Rows.Count == 0)
                {
                    if (currentOptionControl is ModuleSOLctrl || currentOptionControl is ModuleEditCtrl || currentOptionControl is ModProcInfoCtrl)
                        currentOptionControl.Dispose();

                    _IC.ParentSingleModule.pnlMidBottom.Controls.Remove(currentOptionControl);
                    _IC.ParentSingleModule.pnlMidBottom.Visible = false;
                    _IC.ParentSingleModule.spltrMiddle.Visible = false;
                    currentOptionControl = null;
                }
            }
            return dtModSelect;
        }

        /// <summary>
        /// Returns true only when the selection control and its filtered list both exist and the
        /// list has pending changes. A missing control or list gives false.
        /// </summary>
        private bool ModuleSelection_CheckForChanges()
        {
            //something has been changed
            bool Changed = false;

            //if there is a changes table it has been changed
            if (_IC.ModuleSelection != null && _IC.ModuleSelection.FilteredModList != null &&
                _IC.ModuleSelection.FilteredModList.GetChanges() != null)
            {
                Changed = true;
            }

            return Changed;
        }

        /// <summary>
        /// Copies ViewSel from each changed row of the module list to the matching module row.
        /// AcceptChanges then runs whenever there were changes, so the same rows are not looked at
        /// again. The database is written only if some ViewSel actually differed. A row edited and
        /// then set back to its old value still shows as changed, yet causes no write. A nonzero
        /// result from the save is shown to the user with its code.
        /// </summary>
        private void ModuleSelection_SaveChanges()
        {
            //this part is for saving
            DataTable dtModChanges = _IC.ModuleSelection.ModuleList.GetChanges();
            if (dtModChanges != null)
            {
                bool bolModuleChanged = false;
                foreach (DataRow dr in dtModChanges.Rows)
                {
                    dsModule.ModuleRow moduleRow = _IC.DMIModule.Module.FindByModNo(Convert.ToInt32(dr["ModNo"]));
                    if (moduleRow.ViewSel != Convert.ToInt32(dr["ViewSel"]))
                    {
                        bolModuleChanged = true;
                        moduleRow.ViewSel = Convert.ToInt32(dr["ViewSel"]);
                    }
                }

                // Check for other module changes first then update
                _IC.ModuleSelection.ModuleList.AcceptChanges();

                // compare results before updating the database
                if (bolModuleChanged)
                {
                    // The datasets are held in local DataSet variables so they can be passed by
                    // ref to SaveDataChanges.
                    DataSet DSGN = _IC.DMIGeneral;
                    DataSet DSMOD = _IC.DMIModule;

                    int intResult = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref DSMOD, ref DSGN);
                    if (intResult != 0)
                    {
                        DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "An error occurred in saving module selection changes.  Please contact Support for assistance and provide the following error code: " + intResult.ToString(), "Error Saving Changes", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Saves the selected module number and the ViewAll setting in the local file-defaults row
        /// for the current file. Nothing happens if no row exists for this file ID or if both
        /// values are already stored. If the update fails, an error is shown and the method returns
        /// before INLocalRW is reassigned.
        /// </summary>
        private void ModuleSelection_UpdateLastMod()
        {
            dsLocalRW.FileDefaultsRow fileRow = _ind.INLocalRW.FileDefaults.FindByIdentifier(_IC.CurrentFileID);

            if (fileRow != null)
            {
                // Check CurrModNo/ViewAll
                bool bolInlocRWChanged = false;

                if (fileRow.CurrModNo != _IC.ModuleSelection.SelectedModNo || fileRow.ViewAll != _IC.ModuleSelection.ViewAll)
                {
                    fileRow.CurrModNo = _IC.ModuleSelection.SelectedModNo;
                    fileRow.ViewAll = _IC.ModuleSelection.ViewAll;
                    bolInlocRWChanged = true;
                }

                if (bolInlocRWChanged)
                {
                    DataSet DSLocal = _ind.INLocalRW;

                    // Only the FileDefaults table of INLocalRW.dat in the SysData folder is
                    // updated.
                    using (UpdateIndexedTable UIT = new UpdateIndexedTable(_ind.SysData + "\\INLocalRW.dat", DSLocal, "FileDefaults"))
                    {
                        int intError = UIT.Update(vdbDataLayer.IRPW, vdbDataLayer.OIRPW);
                        if (intError != 0)
                        {
                            DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "An error occurred in saving the current module selected to the local database file.  Please contact Support for assistance and provide the following error code: " + intError.ToString(), "Error Saving Changes", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }

                    // After a successful update, the dataset is cast back and stored as INLocalRW
                    // again.
                    _ind.INLocalRW = (dsLocalRW)DSLocal;
                }
            }
        }

        #endregion

        #region Control specific and Toolbar Events

        /// <summary>
        /// Editing the taxpayer from the module selection control is passed on to the module edit
        /// handler unchanged.
        /// </summary>
        private void ModuleSelection_editTaxPayer()
        {

            ModuleEdit_taxPayerEdit();
        }

        #endregion //end region Control specific and Toolbar Events
    }


}
