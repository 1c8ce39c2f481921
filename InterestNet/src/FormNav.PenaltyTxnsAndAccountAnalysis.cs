/*
 * Wires the main form to the penalty screens and the account analysis screen. The active parent
 * screen decides what gets refreshed, disposed, hidden and re-enabled when a child control closes
 * or saves. The parent is held in currentParent, and the open option control is held in
 * currentOptionControl. Custom interest tables are synchronised through a plug-in loaded from disk
 * at run time, and the in-memory datasets are then reloaded. Account analysis needs
 * AccountAnalysisInitializaion before AccountAnalysysLoad, because loading works on the
 * _IC.AccountAnalysis instance that initialisation creates and wires to this form's handlers.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;

using IxdaRix;
using DMICustomMessageBox;
using DataVdb;
using InterestRatesPlugInLib;

namespace InterestNet
{
    public sealed partial class FormNav
    {
        /// <summary>
        /// Builds an INObject with the current file and application context and hands it to the
        /// SyncInterestTables plug-in. If the plug-in returns 0, the custom interest data set and
        /// the file's module and interest tables are reloaded. The ConvertedFromIN6 flag is only
        /// passed through to the plug-in.
        /// </summary>
        private void SyncCustomInterestTables(bool ConvertedFromIN6)
        {
            if (_IC.parentIntRates != null)
            {
                _IC.parentIntRates.Dispose();
            }
            // The reference is cleared whether or not it existed, so no disposed rate object stays
            // reachable through _IC.
            _IC.parentIntRates = null;

            INObject CurrObj = new INObject();
            // Set up the inObj data object so that the Custom Interest Load or Registration will call the correct classes.
            CurrObj.CallSys = CallIngSystem.InterestNet;
            CurrObj.CurrentFileCustInt = _IC.DMICustInt;
            CurrObj.currentDMIfile = _IC.CurrentDataFile.FilePath;
            CurrObj.CurrentGeneral = _IC.DMIGeneral;
            CurrObj.CurrentModules = _IC.DMIModule;
            CurrObj.CustInt = _ind.CustInt;
            CurrObj.JurInt = _ind.JurInt;
            CurrObj.ProdNo = 100;
            CurrObj.sAppData = _ind.CommonData;
            CurrObj.sNRFile = "";
            CurrObj.sPathIN = _ind.CommonData;
            CurrObj.sRoot = _ind.Root;
            CurrObj.TaxTypes = _ind.StaticINData.TaxType;
            CurrObj.ExecutingAssemblyVersion = InterestNetSingleton.IntNetAppObj.Instance.ExecutingAssemblyVersion;
            // The licence counts as valid up to and including the expiration date itself.
            CurrObj.LicenseValid = _ind.DateCurrent <= _ind.DateExpiration;
            CurrObj.ConvertedFromIN6 = ConvertedFromIN6;
            CurrObj.NVersion = _ind.NVersion;

            Assembly ProductAssembly;
            // The path is joined with a backslash, so Root is expected without a trailing
            // separator. The DLL must expose a public type with exactly this full name and a
            // parameterless constructor, because that is what Assembly.CreateInstance uses.
            string assemblyPath = _ind.Root + "\\InterestRateControl.dll";
            ProductAssembly = System.Reflection.Assembly.LoadFrom(assemblyPath);
            _ind.SyncInterestRages = (InterestRatesPlugInLib.IInterestRates)ProductAssembly.CreateInstance("InterestRateControl.SyncInterestTables");
            // InitializeSyncTables has to run first, because SynCustomInterestTables works from
            // the context object and main form passed here.
            _ind.SyncInterestRages.InitializeSyncTables(CurrObj, _IC.MainFrm);

            // A return of 0 means success. Any other value is shown to the user as the support
            // error code and skips the reload below.
            int Error = _ind.SyncInterestRages.SynCustomInterestTables();
            if (Error != 0)
            {
                DMIMessageBox.Show(_IC.MainFrm, "An error occurred in synchronizing Interest Rate Tables.  Please contact Support an provide the following error code: " + Error.ToString(), "Sync Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CurrObj.sNRFile = "";
            }
            else
            {
                TypedDataSets.CustInt appDataTab = new TypedDataSets.CustInt();
                // If the common CustInt.VISF file is missing, appDataTab stays empty and
                // _ind.CustInt ends up as an empty copy.
                if (File.Exists(_ind.CommonData + "\\CustInt.VISF"))
                {
                    // The shared data layer is switched to read-only only for this one load of the
                    // common file, then put back so later saves still work.
                    vdbDataLayer.ReadOnly = true;
                    vdbDataLayer.LoadVDBtoDS(appDataTab, _ind.CommonData + "\\CustInt.VISF");
                    vdbDataLayer.ReadOnly = false;
                }
                // Only the Module table, and below only the two interest table tables, are
                // reloaded from the current data file, so these in-memory sets match the file
                // after the sync.
                Error = vdbDataLayer.LoadVDBtoDS(_IC.DMIModule, _IC.CurrentDataFile.FilePath, new string[] { "Module" });
                if (_IC.DMICustInt != null)
                {
                    Error = vdbDataLayer.LoadVDBtoDS(_IC.DMICustInt, _IC.CurrentDataFile.FilePath, new string[] { "DecIntTbls", "InterestTbls" });
                }
                if (_ind.CustInt != null)
                {
                    _ind.CustInt.Dispose();
                }
                _ind.CustInt = null;
                // A copy is stored because appDataTab is disposed straight after.
                _ind.CustInt = (TypedDataSets.CustInt)appDataTab.Copy();

                appDataTab.Dispose();
                appDataTab = null;
            }
            CurrObj = null;
            // Clearing these locals only drops the references; an assembly loaded with LoadFrom
            // stays loaded in the AppDomain.
            _ind.SyncInterestRages = null;
            ProductAssembly = null;
        }

        #region '||  Add/Edit Selected Payments (txn list) for Penalty Calculations'

        /// <summary>
        /// Closes the add-transaction editor for whichever penalty parent is active. Each branch
        /// first refreshes that parent's penalty view, then disposes the editor, clears
        /// _IC.AddTxnToPenalty and currentOptionControl, and hides the lower middle panel and its
        /// splitter. A parent type not listed here gets none of this.
        /// </summary>
        private void AddTxnToPenalty_Close(AddTxnToPenaltyCtrl ctrl, Control ctrl2)
        {

            if (currentParent is EstimatedPaymentParent)
            {
                _IC.EstimatedPaymentParts124._epss.ReloadSpread(true);
                
                // Disposal is limited to the editor type, so no other kind of option control is
                // disposed by this handler.
                if (currentOptionControl is AddTxnToPenaltyCtrl) { currentOptionControl.Dispose(); }
                _IC.AddTxnToPenalty = null;

                _IC.ParentEstimatedPayment.pnlMidBottom.Visible = false;
                _IC.ParentEstimatedPayment.spltrMiddle.Visible = false;
                currentOptionControl = null;
            }
            else if (currentParent is AccuracyRelatedParent)
            {
                // The accuracy-related edit view is reloaded before the editor is taken out of the
                // panel.
                _IC.AccRSelectPenalty._arp.LoadEditPenalty();

                // The control is detached from the panel before it is disposed.
                _IC.ParentAccuracyRelated.pnlMidBottom.Controls.Remove(currentOptionControl);
                if (currentOptionControl is AddTxnToPenaltyCtrl) { currentOptionControl.Dispose(); }
                _IC.AddTxnToPenalty = null;

                _IC.ParentAccuracyRelated.pnlMidBottom.Visible = false;
                _IC.ParentAccuracyRelated.spltrMiddle.Visible = false;

                // The penalty detail view and top panel are made usable again once the editor is
                // gone.
                _IC.ParentAccuracyRelated.spltrPenalty.Visible = true;
                _IC.AccRPenaltyDetail.Visible = true;
                _IC.ParentAccuracyRelated.pnlMidTop.Enabled = true;

                currentOptionControl = null;
            }
            else if (currentParent is FTFPParentCtrl)
            {
                // The penalty is updated first, and LoadEditPenalty then runs on the updated
                // penalty.
                _IC.FTFPSelectPenalty._ftfpp.UpdatePenalty();
                _IC.FTFPSelectPenalty._ftfpp.LoadEditPenalty();

                _IC.ParentFailureToFilePay.pnlMidBottom.Controls.Remove(currentOptionControl);
                if (currentOptionControl is AddTxnToPenaltyCtrl) { currentOptionControl.Dispose(); }
                _IC.AddTxnToPenalty = null;

                _IC.ParentFailureToFilePay.spltrPenalty.Visible = true;
                _IC.FTFPPenaltyDetail.Visible = true;
                _IC.ParentFailureToFilePay.pnlMidBottom.Visible = false;
                _IC.ParentFailureToFilePay.spltrMiddle.Visible = false;
                _IC.ParentFailureToFilePay.pnlMidTop.Enabled = true;

                // All four detail grids are formatted again now that the detail view is visible.
                _IC.FTFPPenaltyDetail.FormatGrids(_IC.FTFPPenaltyDetail.sprdBankrupt_Sheet1);
                _IC.FTFPPenaltyDetail.FormatGrids(_IC.FTFPPenaltyDetail.sprdInstallments_Sheet1);
                _IC.FTFPPenaltyDetail.FormatGrids(_IC.FTFPPenaltyDetail.sprdNotice_Sheet1);
                _IC.FTFPPenaltyDetail.FormatGrids(_IC.FTFPPenaltyDetail.sprdSusp_Sheet1);
                currentOptionControl = null;
            }

            // When a follow-on control is passed, it goes to the option bar of the same parent
            // type after the editor has closed. A failure-to-deposit parent has no branch here, so
            // nothing is forwarded for it.
            if (ctrl2 != null)
            {
                if (currentParent is EstimatedPaymentParent)
                {
                    _IC.ModOptionEstPenalty.AfterValidateClick(ctrl2);
                }
                else if (currentParent is FTFPParentCtrl)
                {
                    _IC.ModOptionFTFP.AfterValidateClick(ctrl2);
                }
                else if (currentParent is AccuracyRelatedParent)
                {
                    _IC.ModOptionAccRelPenalty.AfterValidateClick(ctrl2);
                }
            }

        }

        /// <summary>
        /// Does nothing unless the editor reports changed data. Module and general data are written
        /// to the current file only when the module set has pending changes. A write error only
        /// shows a message, and the screen refresh still follows. The penalty number then picks the
        /// screen to refresh. For example, 101001 refreshes estimated payments, 102500 refreshes
        /// accuracy-related, and 100002 refreshes failure-to-file/pay and also sets the due-date
        /// warning.
        /// </summary>
        private void AddTxnToPenalty_saveData(AddTxnToPenaltyCtrl ctrl, int modNo, int penNo)
        {
            if (ctrl.DataChanged)
            {
                if (_IC.DMIModule.GetChanges() != null)
                {
                    // Locals are used because SaveDataChanges takes both datasets by ref.
                    DataSet newModDS = _IC.DMIModule;
                    DataSet newGenDS = _IC.DMIGeneral;
                    int Error = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref newModDS, ref newGenDS);
                    if (Error != 0)
                    {
                        MessageBox.Show("Error Updating Transcript Data");
                    }
                }

                if (penNo == 101001 || penNo == 101002)
                {
                    if (ctrl.TranType == PenTranType.existingPen)
                    {
                        // "#,#.00" with the invariant culture turns 1234.5 into "1,234.50".
                        // Because # drops a lone zero digit, 0 shows as ".00" and 0.5 as ".50".
                        _IC.EstimatedPaymentProc.txtExistingPenalties.Text = ctrl.ExistingPenalties.ToString("#,#.00", CultureInfo.InvariantCulture);
                    }
                    // The spread reload gets false here, while closing the editor passes true.
                    _IC.EstimatedPaymentParts124._epss.ReloadSpread(false);
                    
                    _IC.EstimatedPaymentParts124.SaveEnabled = true;
                    _IC.EstimatedPaymentParts124.CancelEnabled = true;
                    // Save and Cancel are enabled and earlier results are cleared, so results from
                    // before the edit are not kept.
                    _IC.EstimatedPaymentParts124.ClearResults();
                }
                else if (penNo.Between(102001, 103005)) 
                {
                    _IC.AccRSelectPenalty.SaveEnabled = true;
                    _IC.AccRSelectPenalty.CancelEnabled = true;

                    _IC.AccRPenaltyDetail.ClearResults();
                    _IC.AccRSelectPenalty.ClearResults();
                }
                else if (penNo.Between(100001, 100003))
                {
                    _IC.FTFPSelectPenalty.SaveEnabled = true;
                    _IC.FTFPSelectPenalty.CancelEnabled = true;

                    _IC.FTFPPenaltyDetail.ClearResults();
                    _IC.FTFPSelectPenalty.ClearResults();

                    // The return due date is checked again for this penalty, using the current
                    // calculation number of the failure-to-file/pay penalty.
                    CheckReturnDueDate(penNo, _IC.FTFPSelectPenalty._ftfpp.CalcNo, modNo, false);
                    if (penNo == 100002)
                    {
                        // The warning is shown exactly when the due-date check left RetDueOk
                        // false.
                        _IC.FTFPPenaltyDetail.WarningVisible = !_IC.FTFPPenaltyDetail.RetDueOk;
                    }

                }
            }
        }

        /// <summary>
        /// Records the control that holds unsaved data on the active parent's UnsavedControl.
        /// Unlike the close handler, this also covers the failure-to-deposit parent. Any other
        /// parent type records nothing.
        /// </summary>
        private void AddTxnToPenalty_CancelExit(UserControl ctrl)
        {
            if (currentParent is EstimatedPaymentParent)
            {
                _IC.ParentEstimatedPayment.UnsavedControl = ctrl;
            }
            else if (currentParent is AccuracyRelatedParent)
            {
                _IC.ParentAccuracyRelated.UnsavedControl = ctrl;
            }
            else if (currentParent is FTFPParentCtrl)
            {
                _IC.ParentFailureToFilePay.UnsavedControl = ctrl;
            }
            else if (currentParent is FailureToDepositParent)
            {
                _IC.ParentFailureToDeposit.UnsavedControl = ctrl;
            }
        }

        #endregion


        #region '||  Penalty Results on Selected Penalty Calculations'

        /// <summary>
        /// Tears down the penalty results control for the active parent. Each branch disposes it,
        /// clears _IC.PenaltyResults and currentOptionControl, hides the lower middle panel and
        /// splitter, and re-enables the areas listed in that branch.
        /// </summary>
        private void PenaltyResults_Close()
        {
            if (currentParent is EstimatedPaymentParent)
            {
                // The null test allows this to run even when no option control is open.
                if (currentOptionControl != null) currentOptionControl.Dispose();
                _IC.PenaltyResults = null;

                _IC.ParentEstimatedPayment.pnlMidBottom.Visible = false;
                _IC.ParentEstimatedPayment.spltrMiddle.Visible = false;
                currentOptionControl = null;
                _IC.ParentEstimatedPayment.pnlMidTop.Enabled = true;
                _IC.ParentEstimatedPayment.pnlTop.Enabled = true;
                _IC.ParentEstimatedPayment.pnlBottom.Enabled = true;
            }
            else if (currentParent is AccuracyRelatedParent)
            {
                _IC.ParentAccuracyRelated.pnlMidBottom.Controls.Remove(currentOptionControl);
                if (currentOptionControl != null) currentOptionControl.Dispose();
                _IC.PenaltyResults = null;
                currentOptionControl = null;
                _IC.ParentAccuracyRelated.pnlMidBottom.Visible = false;
                _IC.ParentAccuracyRelated.spltrMiddle.Visible = false;
                // Module selection, the option bar, penalty selection and the bottom panel are
                // enabled again.
                _IC.PenaltyModuleSelection.Enabled = true;
                _IC.ModOptionAccRelPenalty.Enabled = true;
                _IC.AccRSelectPenalty.Enabled = true;
                _IC.ParentAccuracyRelated.pnlBottom.Enabled = true;
            }
            else if (currentParent is FTFPParentCtrl)
            {
                _IC.ParentFailureToFilePay.pnlMidBottom.Controls.Remove(currentOptionControl);
                if (currentOptionControl != null) currentOptionControl.Dispose();
                _IC.PenaltyResults = null;
                currentOptionControl = null;
                _IC.ParentFailureToFilePay.pnlMidBottom.Visible = false;
                _IC.ParentFailureToFilePay.spltrMiddle.Visible = false;
                _IC.PenaltyModuleSelection.Enabled = true;
                _IC.ModOptionFTFP.Enabled = true;
                _IC.FTFPSelectPenalty.Enabled = true;
                _IC.ParentFailureToFilePay.pnlBottom.Enabled = true;
                // The failure-to-file/pay detail grids are formatted again after the results panel
                // closes, just as after the transaction editor closes.
                _IC.FTFPPenaltyDetail.FormatGrids(_IC.FTFPPenaltyDetail.sprdBankrupt_Sheet1);
                _IC.FTFPPenaltyDetail.FormatGrids(_IC.FTFPPenaltyDetail.sprdInstallments_Sheet1);
                _IC.FTFPPenaltyDetail.FormatGrids(_IC.FTFPPenaltyDetail.sprdNotice_Sheet1);
                _IC.FTFPPenaltyDetail.FormatGrids(_IC.FTFPPenaltyDetail.sprdSusp_Sheet1);
            }
        }

        /// <summary>
        /// Creates a fresh results control on every call. Its Close event is routed to
        /// PenaltyResults_Close, which disposes this instance and clears the reference.
        /// </summary>
        private void PenaltyResultsInitialization()
        {
            _IC.PenaltyResults = null;
            _IC.PenaltyResults = new PenaltyResultsCtrl();
            _IC.PenaltyResults.Close += new PenaltyResultsCtrl.CloseDlgt(PenaltyResults_Close);
        }

        #endregion

        #region '|| Events and Support routines for _IC.AccountAnalysis '

        private void AccountAnalysis_Close(Control Ctrl)
        {
            // remove floating control, if added to _IC.DockExtender.Floaters
            for (int i = 0; i < _IC.DockExtender.Floaters.Count; i++)
            {
                // Every entry in Floaters is cast to ControlFloater, so the list is expected to
                // hold only that type.
                ControlFloater cf = (ControlFloater)_IC.DockExtender.Floaters[i];
                if (cf.DockState.Container is AccountAnalysisCtrl)
                {
                    // The floater is hidden, its hosted control is disposed, and the floater is
                    // taken off the list before the floater itself is disposed.
                    cf.Hide(true);
                    cf.DockState.Container.Dispose();
                    _IC.DockExtender.Floaters.Remove(cf);
                    cf.Dispose();
                    // Leaving at the first match removes at most one floater. It also means the
                    // loop never carries on over a list it has just changed.
                    break;
                }
            }

            // remove AccountAnalysis, if selected in IntNetContols 
            if (currentOptionControl is AccountAnalysisCtrl)
            {
                // dispose
                currentOptionControl.Dispose();
                // The single-module parent's lower panel and splitter are hidden only when account
                // analysis was the open option control.
                _IC.ParentSingleModule.pnlMidBottom.Visible = false;
                _IC.ParentSingleModule.spltrMiddle.Visible = false;
                currentOptionControl = null;
            }

            // dispose of AccountAnalysis control and set to null
            _IC.AccountAnalysis.Dispose();
            _IC.AccountAnalysis = null;

            // focus on transactions in single module
            _IC.SingleModule.FocusTranGrid();

            // if Control was passed on, connect the option bar
            if (Ctrl != null) { _IC.ModuleOptions.AfterValidateClick(Ctrl); }

        } // void AccountAnalysis_Close(Control Ctrl)


        // keep focus in AccountAnalysis
        private void AccountAnalysis_CancelExit(UserControl ctrl)
        {
            _IC.ParentSingleModule.UnsavedControl = ctrl;
        }


        // select a different module
        private void AccountAnalysis_setModuleSelect(int ModNo)
        {
            // The module number is set before SelectModule is called, so the selection works on
            // ModNo.
            _IC.ModuleSelection.SelectedModNo = ModNo;
            _IC.ModuleSelection.SelectModule();

        } // void AccountAnalysis_setModuleSelect(int ModNo)


        // resolve multi user changes
        
        private bool AccountAnalysis_multiUserDataTest()
        {
            // Stays false unless CheckForChanges reports otherwise.
            bool result = false;

            // A new checker is made for each call and disposed when the using block ends.
            // ResetParentData is attached only for the length of this one check.
            using (MultiUserDataCheck muchk = new MultiUserDataCheck(_IC, _IC.CurrentDataFile.FilePath))
            {
                // event passed to safeguard that any updates (in MultiUserDataCheck class) would reset data for this class
                muchk.refreshAppData += new MultiUserDataCheck.RefreshAppDataDlgt(ResetParentData);

                // check for changes
                result = muchk.CheckForChanges();

            }

            // return results
            return result;

        } // End of private bool AccountAnalysis_multiUserDataTest()


        // action to float or dock _IC.AccountAnalysis"
        private int AccountAnalysis_floatdock()
        {
            // If this control is floating, dock it
            if (IsControlFloating(_IC.AccountAnalysis))
            {
                // we find the floating control and use the small title label's DblClick event
                // there are no args to this event, so just pass nulls.
                ControlFloater cFloater = (ControlFloater)_IC.DockExtender.Floaters.Find(_IC.AccountAnalysis);
                // A floating control with no matching floater is left as it is, and the method
                // still returns 0.
                if (cFloater != null) cFloater.Handle_DoubleClick(null, null);
                // A return of 0 means the control was docked, or that nothing was done.
                return 0;
            }
            else
            {
                // we find the floating control and use the small title label's DblClick event
                // passing the String "FloatIt"
                ControlFloater cFloater = (ControlFloater)_IC.DockExtender.Floaters.Find(_IC.AccountAnalysis);
                // A return of 1 only happens when a floater exists and is asked to float. With no
                // floater found, the control stays docked and 0 is returned.
                if (cFloater != null)
                {
                    cFloater.Handle_DoubleClick("FloatIt", null);
                    return 1;
                }
                else
                    return 0;
            }

        } // End of private void AccountAnalysis_floatdock()

        #endregion

        #region '|| Support routines for displaying the AccountAnalysis Main Screen '
        /// <summary>
        /// Replaces any earlier account analysis control with a new one. All of its events,
        /// including find-option, close, cancel-exit, module select, multi-user check and
        /// float/dock, are routed to this form's handlers. This must run before
        /// AccountAnalysysLoad.
        /// </summary>
        private void AccountAnalysisInitializaion()
        {
            // checks to see if the control is in use anywhere
            CheckUserControl(_IC.AccountAnalysis);
            _IC.AccountAnalysis = null;
            _IC.AccountAnalysis = new AccountAnalysisCtrl();
            _IC.AccountAnalysis.findOpt += new AccountAnalysisCtrl.FindOptClicked(ModuleSOL_findOpt);
            _IC.AccountAnalysis.Close += new AccountAnalysisCtrl.CloseDlgt(AccountAnalysis_Close);
            _IC.AccountAnalysis.CancelExit += new AccountAnalysisCtrl.CancelExitDlgt(AccountAnalysis_CancelExit);
            // Filling its host lets the control take the full size of whichever panel or floater
            // holds it.
            _IC.AccountAnalysis.Dock = DockStyle.Fill;
            _IC.AccountAnalysis.setModuleSelect += new AccountAnalysisCtrl.SetModuleSelectDlgt(AccountAnalysis_setModuleSelect);
            _IC.AccountAnalysis.multiUserDataTest += new AccountAnalysisCtrl.MultiUserDataTestDlgt(AccountAnalysis_multiUserDataTest);
            _IC.AccountAnalysis.floatdock += new FloatDockDlgt(AccountAnalysis_floatdock);
            _IC.smh.SetHover(_IC.AccountAnalysis);
        }

        /// <summary>
        /// Fills an AccAnalData set and hands it to the account analysis control. Decode tables
        /// come from the common data folder, and system defaults come from a local read/write file.
        /// That file is created when missing. Any load or create error shows a message and returns
        /// before LoadControl, so the control is not set up by this call.
        /// </summary>
        private void AccountAnalysysLoad()
        {
            _IC.AccountAnalysis.IC = _IC;
            TypedDataSets.AccAnalData MyDataSet = new TypedDataSets.AccAnalData();

            //  Load the table decode values from SysData
            int Error = vdbDataLayer.LoadVDBtoDS(MyDataSet, _ind.CommonData + "\\SysDataAAS.dat",
                new string[] { "TaskOrder", "TaskDecode", "StatusDecode" });
            if (Error != 0)
            {
                DMIMessageBox.Show(_IC.MainFrm, "Error loading supporting data for Account Analysis System.", "Data Load Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            };

            // Make sure the local Read/Write file exists
            if (!File.Exists(_ind.SysDataAAS + "\\AASLocalRW.dat"))
            {
                // Only created when the file is missing, so an existing local file and its saved
                // defaults are never rebuilt.
                using (CreateAASLocalRW CAASRW = new CreateAASLocalRW(_ind.SysDataAAS + "\\AASLocalRW.dat"))
                {

                    // create the local read/write data file
                    Error = CAASRW.CreateAASLocalRWFile();
                    if (Error != 0)
                    {
                        DMIMessageBox.Show(_IC.MainFrm, "Error creating system defaults database for Account Analysis System.", "Data Load Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }; // End of using (CreateAASLocalRW CAASRW = new CreateAASLocalRW(SysDataAAS + "\\AASLocalRW.dat"))
            }; // End of if (!File.Exists(SysDataAAS + "\\AASLocalRW.dat"))

            // Get System Defaults Data..
            Error = vdbDataLayer.LoadVDBtoDS(MyDataSet, _ind.SysDataAAS + "\\AASLocalRW.dat", "SystemDefaults");
            if (Error != 0)
            {
                DMIMessageBox.Show(_IC.MainFrm, "Error loading system defaults for Account Analysis System.", "Data Load Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // find the new entries that need to be added to MyDataSet.SystemDefaults.
            bool updateTable = false;
            // Threshold Amount (Summary)
            if (MyDataSet.SystemDefaults.FindByParameter(1000) == null)
            {
                // Each parameter is added only when its key is missing, so values already stored
                // are kept. For example, a file holding 1000 to 1060 gets only the four rows 1070,
                // 1071, 1072 and 1080, and updateTable becomes true.
                MyDataSet.SystemDefaults.AddSystemDefaultsRow(1000, 10000.00, 0, "", "Threshold Amount", 350);
                updateTable = true;
            }
            // Threshold Amount (Open Item)
            if (MyDataSet.SystemDefaults.FindByParameter(1010) == null)
            {
                MyDataSet.SystemDefaults.AddSystemDefaultsRow(1010, 0.00, 0, "", "Threshold Amount", 230);
                updateTable = true;
            }
            // Additional Report Header (Exhibit I - Summary)
            if (MyDataSet.SystemDefaults.FindByParameter(1020) == null)
            {
                MyDataSet.SystemDefaults.AddSystemDefaultsRow(1020, 0.00, 0, "Exhibit I", "Additional Report Header", 270);
                updateTable = true;
            }
            // Module SOL Values (Summary)
            if (MyDataSet.SystemDefaults.FindByParameter(1030) == null)
            {
                MyDataSet.SystemDefaults.AddSystemDefaultsRow(1030, 0.00, 1, "", "Module SOL Values", 410);
                updateTable = true;
            }
            // Transcation SOL Values (Detail)
            if (MyDataSet.SystemDefaults.FindByParameter(1040) == null)
            {
                MyDataSet.SystemDefaults.AddSystemDefaultsRow(1040, 0.00, 1, "", "Transaction SOL Values", 410);
                updateTable = true;
            }
            // Report Selection Option
            if (MyDataSet.SystemDefaults.FindByParameter(1050) == null)
            {
                MyDataSet.SystemDefaults.AddSystemDefaultsRow(1050, 0.00, 0, "", "Report Selection Option", 340);
                updateTable = true;
            }
            // Additional Report Header (Exhibit II - Summary)
            if (MyDataSet.SystemDefaults.FindByParameter(1060) == null)
            {
                MyDataSet.SystemDefaults.AddSystemDefaultsRow(1060, 0.00, 0, "Exhibit II", "Additional Report Header", 90);
                updateTable = true;
            }
            // Additional Report Header (Exhibit III - Summary)
            if (MyDataSet.SystemDefaults.FindByParameter(1070) == null)
            {
                MyDataSet.SystemDefaults.AddSystemDefaultsRow(1070, 0.00, 0, "Exhibit III", "Additional Report Header", 110);
                updateTable = true;
            }
            // Prepared by Name
            if (MyDataSet.SystemDefaults.FindByParameter(1071) == null)
            {
                MyDataSet.SystemDefaults.AddSystemDefaultsRow(1071, 0.00, 0, "", "Prepared by Name", 110);
                updateTable = true;
            }
            // Prepared by Phone
            if (MyDataSet.SystemDefaults.FindByParameter(1072) == null)
            {
                MyDataSet.SystemDefaults.AddSystemDefaultsRow(1072, 0.00, 0, "", "Phone number", 110);
                updateTable = true;
            }
            // Module Netting Status Values (Detail)
            if (MyDataSet.SystemDefaults.FindByParameter(1080) == null)
            {
                MyDataSet.SystemDefaults.AddSystemDefaultsRow(1080, 0.00, 1, "", "Module Netting Status Values", 410);
                updateTable = true;
            }

            // see if we need to save any changes
            if (updateTable)
            {
                // create the change dataset
                DataSet changes = new DataSet();
                // A copy of the whole SystemDefaults table, stored rows as well as new ones, goes
                // into a separate DataSet that is passed to the update.
                changes.Tables.Add(MyDataSet.SystemDefaults.Copy());

                // create the update plugin
                using (UpdateIndexedTable mtUpd = new UpdateIndexedTable(_ind.SysDataAAS + "\\AASLocalRW.dat", changes, "SystemDefaults"))
                {
                    // do update
                    Error = mtUpd.Update(vdbDataLayer.IRPW, vdbDataLayer.OIRPW);
                    if (Error != 0)
                    {
                        DMIMessageBox.Show(_IC.MainFrm, "Error saving parameters.", "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }; // End of using (UpdateIndexedTable mtUpd = new UpdateIndexedTable(SysDataAAS + "\\AASLocalRW.dat", changes, "SystemDefaults"))

                changes.Dispose();
                // AcceptChanges runs whether or not the update succeeded. Either way, the added
                // rows count as unchanged in the set handed to the control.
                MyDataSet.SystemDefaults.AcceptChanges();
            };

            // assign the data object to the control
            _IC.AccountAnalysis.AccAnalData = MyDataSet;

            // setup screen data
            _IC.AccountAnalysis.LoadControl();

        } // End of private void AccountAnalysysLoad()

        #endregion

        #region '|| Events and Support routines for _IC.PenaltyModuleSelection &  _IC.AccRSelectPenalty'

        /// <summary>
        /// Stores the selected module number and the ViewAll setting in the FileDefaults row of the
        /// current file. The local INLocalRW.dat is written only when one of the two values
        /// differs. If the file has no FileDefaults row, nothing is saved.
        /// </summary>
        private void AccRPenaltyModuleSelection_SaveCurrMod()
        {
            // Save the current data file's current module info

            // get the data edit record
            TypedDataSets.dsLocalRW.FileDefaultsRow myFDR =
                _ind.INLocalRW.FileDefaults.FindByIdentifier(_IC.CurrentFileID);

            // if it exists..
            if (myFDR != null)
            {
                // clear in change flag
                bool fdChanged = false;

                // see if current module value changed
                if (myFDR.CurrModNo != _IC.PenaltyModuleSelection.SelectedModNo || myFDR.ViewAll != _IC.PenaltyModuleSelection.ViewAll)
                {
                    // save the current module number to it
                    myFDR.CurrModNo = _IC.PenaltyModuleSelection.SelectedModNo;
                    // Both values are written together, even when only one of them changed.
                    myFDR.ViewAll = _IC.PenaltyModuleSelection.ViewAll;
                    // set change flag
                    fdChanged = true;
                }

                // anything changed?
                if (fdChanged)
                {
                    // Save data changes
                    DataSet localRWds = _ind.INLocalRW;

                    // The whole local dataset is passed, but only its FileDefaults table is named
                    // for the update.
                    using (UpdateIndexedTable locRWfd = new UpdateIndexedTable(_ind.SysData + "\\INLocalRW.dat", localRWds, "FileDefaults"))
                    {

                        // All records have been updatated; so lets perfor the udpate...
                        int dbErr = locRWfd.Update(vdbDataLayer.IRPW, vdbDataLayer.OIRPW);

                        if (dbErr != 0)
                        {
                            DMIMessageBox.Show("An error occurred in saving the current module to the local database file.  " +
                            "Please contact Support for assistance and provide the following error code: " + dbErr.ToString(),
                            "Error Saving Changes", MessageBoxButtons.OK, MessageBoxIcon.Error);

                            // On a write error the method returns before the dataset is assigned
                            // back to _ind.INLocalRW.
                            return;
                        }
                    };

                    // save the dataset back to global
                    _ind.INLocalRW = (TypedDataSets.dsLocalRW)localRWds;
                };
            };

        } // End of AccRPenaltyModuleSelection_SaveCurrMod()

        /// <summary>
        /// Copies changed ViewSel values from the selection list into the matching Module rows,
        /// which are found by ModNo. The file is written only if at least one value really differs.
        /// For example, two changed list rows with only one new ViewSel still cause a single save.
        /// </summary>
        private void AccRPenaltyModuleSelection_SaveChanges()
        {
            System.Data.DataTable InChanges = _IC.PenaltyModuleSelection.ModuleList.GetChanges();
            if (InChanges != null)
            {
                bool DataChanged = false;

                foreach (DataRow dr in InChanges.Rows)
                {
                    TypedDataSets.dsModule.ModuleRow MyModRow = _IC.DMIModule.Module.FindByModNo(Convert.ToInt32(dr["ModNo"]));
                    if (MyModRow.ViewSel != Convert.ToInt32(dr["ViewSel"]))
                    {
                        DataChanged = true;
                        MyModRow.ViewSel = Convert.ToInt32(dr["ViewSel"]);
                    }
                }
                // The list's pending changes are accepted before the save is tried. After this,
                // GetChanges on the list returns null even if the save then fails.
                _IC.PenaltyModuleSelection.ModuleList.AcceptChanges();

                int Error;
                if (DataChanged)
                {
                    DataSet newModDS = _IC.DMIModule;
                    DataSet newGenDS = _IC.DMIGeneral;
                    Error = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref newModDS, ref newGenDS);
                    if (Error != 0)
                    {
                        DMIMessageBox.Show("An error occurred in saving module selection changes.  Please contact Support for assistance and provide the following error code: " + Error.ToString(), "Error Saving Changes", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the filtered module list has pending changes. It returns false
        /// when no selection control exists.
        /// </summary>
        private bool AccRPenaltyModuleSelection_CheckForChanges()
        {
            bool result = false;

            if (_IC.PenaltyModuleSelection != null)
            {
                // update changes on View any
                if (_IC.PenaltyModuleSelection.FilteredModList.GetChanges() != null)
                {
                    result = true;
                }
            };

            return result;
        }

        /// <summary>
        /// Builds a table with the same schema as the module list, sorted by jurisdiction, ID, tax
        /// type, period, description and status. All current rows are kept when ViewAll is 1. When
        /// ViewAll is 0, only rows with ViewSel equal to 1 are kept. Any other ViewAll value gives
        /// an empty table.
        /// </summary>
        private System.Data.DataTable AccRPenaltyModuleSelection_FilterMods(object sender)
        {
            PenaltyModuleSelectionCtrl pm = (PenaltyModuleSelectionCtrl)sender;
            System.Data.DataTable dt = pm.ModuleList.Clone();
            DataRow[] drc = pm.ModuleList.Select("", "Jurisdiction, IDNo, TaxType, Period, ModDesc, Status", DataViewRowState.CurrentRows);
            foreach (System.Data.DataRow dr in drc)
            {
                // Convert.ToInt32 turns a true ViewSel into 1. So with ViewAll 0, a row whose
                // ViewSel is true is included, and a false one is skipped.
                if ( pm.ViewAll == 1 || (pm.ViewAll == 0 && Convert.ToInt32(dr["ViewSel"]) == 1))
                {
                    // add basic module info to the record
                    DataRow nr = dt.NewRow();
                    nr["ModNo"] = (int)dr["ModNo"];    
                    nr["ViewSel"] = (bool)dr["ViewSel"];    
                    nr["Jurisdiction"] = dr["Jurisdiction"].ToString();    
                    nr["IDNo"] = dr["IDNo"].ToString(); ;    
                    nr["TaxType"] = dr["TaxType"].ToString();    
                    nr["Period"] = dr["Period"].ToString();    
                    nr["ModDesc"] = dr["ModDesc"].ToString();    
                    nr["Status"] = dr["Status"].ToString();
                    nr["Gatt"] = dr["Gatt"].ToString();
                    // lcu is copied as the raw value, while the text columns are copied through
                    // ToString.
                    nr["lcu"] = dr["lcu"];

                    dt.Rows.Add(nr);
                }
            }

            // The new rows are accepted, so the returned table starts with no pending changes.
            dt.AcceptChanges();

            // An empty result while an option control is open closes module editing and clears the
            // open-control reference.
            if (dt.Rows.Count == 0 && currentOptionControl != null && dt.Rows.Count == 0)
            {
                ModuleEdit_Closed(null);
                currentOptionControl = null;
            }

            return dt;
        }

        private void AccRPenaltyModuleSelection_GridClick(object sender)
        {
            if (sender is PenaltyModuleSelectionCtrl)
            {
                // get the incoming object as PenaltyModuleSelectionCtrl
                PenaltyModuleSelectionCtrl pm = (PenaltyModuleSelectionCtrl)sender;

                // The third control in the accuracy-related top panel is checked. This needs that
                // panel to have at least three child controls.
                if (_IC.ParentAccuracyRelated.pnlMidTop.Controls[2] is AccRSelectPenaltyCtrl)
                {
                    _IC.AccRSelectPenalty.ModNo = pm.SelectedModNo;
                    // If the penalty for the new module fails to load, the detail view is hidden,
                    // the sheet is cleared, and the penalty object is dropped.
                    if (!_IC.AccRSelectPenalty.LoadControl())
                    {
                        _IC.AccRPenaltyDetail.DetailVisible = false;
                        _IC.AccRSelectPenalty.ClearSheet();
                        _IC.AccRSelectPenalty._arp = null;
                    }
                }

                if (currentOptionControl is AddTxnToPenaltyCtrl)
                {
                    // An open transaction editor is closed with no follow-on control, so no option
                    // bar is called.
                    AddTxnToPenalty_Close((AddTxnToPenaltyCtrl)currentOptionControl, null);
                }

                TurnOnPenaltyFlages(pm.SelectedModNo);
            }
        }

        #endregion

        #region '|| ParentAccuracyRelated Disposal '
        /// <summary>
        /// Disposes every accuracy-related penalty object that exists, after clearing the current
        /// top and middle-top control references. It then drops the accuracy-related detail,
        /// selection and option bar references.
        /// </summary>
        private void ParentAccuracyRelated_Closing(object sender)
        {
            currentMidTopCtrl = null;
            currentTopCtrl = null;

            if (_IC.PenaltyData != null)
            {
                _IC.PenaltyData.Dispose();
            }
            if (_IC.CompPenIn != null)
            {
                _IC.CompPenIn.Dispose();
            }
            if (_IC.CompPenOut != null)
            {
                _IC.CompPenOut.Dispose();
            }
            if (_IC.PenaltyResults != null)
            {
                _IC.PenaltyResults.Dispose();
            }
            if (_IC.AddTxnToPenalty != null)
            {
                _IC.AddTxnToPenalty.Dispose();
            }
            if (_IC.ModuleEdit != null)
            {
                _IC.ModuleEdit.Dispose();
            }

            _IC.AccRPenaltyDetail = null;
            _IC.AccRSelectPenalty = null;
            _IC.ModOptionAccRelPenalty = null;
        }

        #endregion

    }
}
