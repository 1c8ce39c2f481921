/*
 * Runs the multi-module analysis screen of the main form: building its controls, running the
 * calculation, clearing and posting results, and keeping panel sizes in step.
 * MultiModuleInitialization creates the parent container, stores its child controls in the shared
 * _IC context and subscribes the handlers below to their events, so most methods here run as event
 * callbacks. MultiModuleProcessing_Process passes a chain of guards before it builds
 * ComputeResults, then pushes the results to the controls and saves them;
 * SelectedModulesNoNet_clearResults undoes that. RequireCompute and PostEnable on the processing
 * control carry state from a compute to a later post, and _IC and _ind hold the data every handler
 * reads.
 */
namespace InterestNet
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using DataVdb;

    using DMICustomMessageBox;

    using dmiZip;
    using ProductLicensingForms;

    using static InterestNet.ComputeResultsControl;


    // processes related to the navigation and formatting of the main/child forms
    public sealed partial class FormNav
    {
        /// <summary>
        /// Subscribed to the processing control's Process event. The guards run in a fixed order
        /// and each can return early: empty selection, capacity warning, license expiry, data
        /// refresh, transcript checks, then netting-only checks. Only when all of them pass are the
        /// calculation parameters set and RunComps called.
        /// </summary>
        private void MultiModuleProcessing_Process()
        {
            // An empty selection stops before the system sizing or license checks run.
            if (_IC.SelectedModulesNoNet.SelectedModules.Count == 0)
            {
                DMIMessageBox.Show(_IC.MainFrm, "Select a module to analyze before processing.", "Missing Modules", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The module-count limit depends on the system level, on the OS for realTimePlus, and
            // on whether netting is on. Limits are attended 75/250, attendedPlus 100/500,
            // attendedPlusPlus 125/750 (netting on/off). Under realTimePlus, notSupported uses
            // 75/250, coreStandard uses 100/500 and any other OS uses 125/750. Any other level
            // leaves the flag false. The comparisons are strict: with attendedPlus and netting on,
            // 100 modules pass quietly and 101 raise the warning.
            bool SystemSpecOn = false;
            // SysLevel is disposed at the end of this block, so its PCL and OS values are read
            // only inside it.
            using (var SysInfo = new SystemSizingControl.SysLevel())
            {
                SysInfo.GetSystemLevel();
                if (SysInfo.PCL == SystemSizingControl.PCLevel.attended)
                {
                    if (_IC.MultiModuleProcessing.NettingOn == true && _IC.SelectedModulesNoNet.SelectedModules.Count > 75)
                    {
                        SystemSpecOn = true;
                    }
                    else
                    {
                        if (_IC.MultiModuleProcessing.NettingOn == false && _IC.SelectedModulesNoNet.SelectedModules.Count > 250)
                        {
                            SystemSpecOn = true;
                        }
                    }
                }
                else
                {
                    if (SysInfo.PCL == SystemSizingControl.PCLevel.attendedPlus)
                    {
                        if (_IC.MultiModuleProcessing.NettingOn == true && _IC.SelectedModulesNoNet.SelectedModules.Count > 100)
                        {
                            SystemSpecOn = true;
                        }
                        else
                        {
                            if (_IC.MultiModuleProcessing.NettingOn == false && _IC.SelectedModulesNoNet.SelectedModules.Count > 500)
                            {
                                SystemSpecOn = true;
                            }
                        }
                    }
                    else
                    {
                        if (SysInfo.PCL == SystemSizingControl.PCLevel.attendedPlusPlus)
                        {
                            if (_IC.MultiModuleProcessing.NettingOn == true && _IC.SelectedModulesNoNet.SelectedModules.Count > 125)
                            {
                                SystemSpecOn = true;
                            }
                            else
                            {
                                if (_IC.MultiModuleProcessing.NettingOn == false && _IC.SelectedModulesNoNet.SelectedModules.Count > 750)
                                {
                                    SystemSpecOn = true;
                                }
                            }
                        }
                        else
                        {
                            if (SysInfo.PCL == SystemSizingControl.PCLevel.realTimePlus)
                            {
                                if (SysInfo.OS == SystemSizingControl.OS.notSupported)
                                {
                                    if (_IC.MultiModuleProcessing.NettingOn == true && _IC.SelectedModulesNoNet.SelectedModules.Count > 75)
                                    {
                                        SystemSpecOn = true;
                                    }
                                    else
                                    {
                                        if (_IC.MultiModuleProcessing.NettingOn == false && _IC.SelectedModulesNoNet.SelectedModules.Count > 250)
                                        {
                                            SystemSpecOn = true;
                                        }
                                    }
                                }
                                else
                                {
                                    if (SysInfo.OS == SystemSizingControl.OS.coreStandard)
                                    {
                                        if (_IC.MultiModuleProcessing.NettingOn == true && _IC.SelectedModulesNoNet.SelectedModules.Count > 100)
                                        {
                                            SystemSpecOn = true;
                                        }
                                        else
                                        {
                                            if (_IC.MultiModuleProcessing.NettingOn == false && _IC.SelectedModulesNoNet.SelectedModules.Count > 500)
                                            {
                                                SystemSpecOn = true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Reached only when the OS is neither notSupported nor
                                        // coreStandard, so every remaining OS gets the highest
                                        // limits.
                                        if (SysInfo.OS != SystemSizingControl.OS.notSupported && SysInfo.OS != SystemSizingControl.OS.coreStandard)
                                        {
                                            if (_IC.MultiModuleProcessing.NettingOn == true && _IC.SelectedModulesNoNet.SelectedModules.Count > 125)
                                            {
                                                SystemSpecOn = true;
                                            }
                                            else
                                            {
                                                if (_IC.MultiModuleProcessing.NettingOn == false && _IC.SelectedModulesNoNet.SelectedModules.Count > 750)
                                                {
                                                    SystemSpecOn = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The capacity warning only advises. Yes continues and No returns, with nothing
            // changed.
            if (SystemSpecOn == true)
            {
                DialogResult result = DMIMessageBox.Show(_IC.MainFrm, "The current analysis may contain too much data for this computer to process.  You may elect to continue with the analysis, or you can consider reducing the number of modules selected and try again.  Continue with analysis?", "Possible System Resource Conflict", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (result == DialogResult.No)
                {
                    return;
                }
            }

            // The license date is checked after the capacity prompt, so a user can answer that
            // prompt and then be stopped here.
            if (_ind.DateCurrent > _ind.DateExpiration)
            {
                DMIMessageBox.Show(_IC.MainFrm, "The license for this system has expired.  Please contact Support in order to obtain a valid system license.", "License Expired", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // A true return is taken to mean the client data was reloaded. The user can then
            // cancel to review the changes before anything is computed.
            bool dataRefresh = CheckAndReloaddsDMIModuleAndGeneral();
            if (dataRefresh == true)
            {
                if (DMIMessageBox.Show("The data in this client file has been updated by another user and has been refreshed. \n You can continue and compute the module, or cancel the calculations and review the \n changes.  Continue with calculations?",
                    "DATA CHANGE", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return;
                }
            }

            // Check the transcript on both the specified and current selected modules.
            int TotTran = 0;
            bool ModAdministrative = false;
            // Modules with no transcript rows are skipped, and TranscriptDataTest runs only for
            // modules that have rows. A true result from it returns at once, so later modules are
            // not checked. The same filter is run twice per module, once to test and once to
            // count.
            foreach (int SelMod in _IC.SelectedModulesNoNet.SelectedModules)
            {
                if (_IC.DMIModule.Transcript.Select("ModNo=" + SelMod.ToString()).Length > 0)
                {
                    TotTran += _IC.DMIModule.Transcript.Select("ModNo=" + SelMod.ToString()).Length;
                    ModAdministrative = TranscriptDataTest(SelMod);
                    if (ModAdministrative == true)
                    {
                        return;  // stop because user has elected not to continue with calc for specified module
                    }
                }
            }
            // The stop happens only when every selected module has zero rows. Modules with 0, 0
            // and 4 rows give TotTran 4, and processing continues.
            if (TotTran == 0)
            {
                DMIMessageBox.Show(_IC.MainFrm, "The selected modules have no transactions.  A calculation is not possible.", "Missing Transactions", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The using block disposes ComputeResults on every path out, including the early
            // returns in the netting checks below.
            using (ComputeResults calc = new ComputeResults(_IC, _IC.DMIModule, _ind.StaticINData, _ind.JurInt, _ind.CustInt))
            {
                if (_IC.MultiModuleProcessing.NettingOn == true)
                {
                    // These checks run only with netting on. They read the run-method rows of
                    // comptype 120 for the chosen run method. The interest-table query below does
                    // not use the row itself; the bucket test only decides whether the check runs.
                    foreach (DataRow rw in _ind.RumMethods.RunMeths.Select("comptype=120 and RMNo=" + _IC.MultiModuleProcessing.RMNo))
                    {
                        TypedDataSets.dsRunMethods.RunMethsRow drw = (TypedDataSets.dsRunMethods.RunMethsRow)rw;
                        if ((int)drw["Bucket"] == 3002 || (int)drw["Bucket"] == 3003)  // Credits
                        {
                            // Deleted rows are filtered from both sides of the join, because
                            // reading column values of a deleted DataRow throws. Only NetMods rows
                            // for the current file are kept.
                            var Query = (from nmrow in _ind.INLocalRW.NetMods.Where(nmrow => nmrow.RowState != DataRowState.Deleted)
                                         join mdrow in _IC.DMIModule.Module.Where(a => a.RowState != DataRowState.Deleted) on nmrow.ModNo equals mdrow.ModNo
                                         select new
                                         {
                                             nmrow,
                                             mdrow
                                         }).Where(a => a.nmrow.Identifier == _IC.CurrentFileID);
                            var ansQ = (from a in Query select new
                            {
                                IntNo = a.mdrow.IntNo
                            }).Distinct();
                            // Each module in the netting set must use the same interest table.
                            // Modules with IntNo 1, 1 and 2 give two distinct values, and the
                            // analysis is refused.
                            if (ansQ.Count() > 1)
                            {
                                DMIMessageBox.Show(_IC.MainFrm, "The Netting Analysis cannot be performed.  The selected modules are of different tax types that use different interest tables which prohibits net rate equalization calculations.  Select a different set of modules to analyze or adjust the settings of the current modules before proceeding.", "Invalid Tax Type Combination", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                    }

                    // Used to test if one of the three selected modules is using TSOL.  If so verify all TSOL records have a SOL date
                    //          ...assigned to them (Refunds/Payments/Credits).
                    foreach (DataRow rw in _ind.INLocalRW.NetMods.Select("Identifier = " + _IC.CurrentFileID.ToString()))
                    {
                        TypedDataSets.dsLocalRW.NetModsRow NMRW = (TypedDataSets.dsLocalRW.NetModsRow)rw;
                        // Each NetMods row of this file is expected to have a matching module row,
                        // because the FindByModNo result is used without a null check.
                        TypedDataSets.dsModule.ModuleRow _ModuleRow = _IC.DMIModule.Module.FindByModNo(NMRW.ModNo);
                        if (_ModuleRow.TxnSOL == 1)
                        {
                            int TxnRecs = 0;
                            // Counts non-excluded transcript rows whose StatExpDT is later than
                            // TxnDT. Only a zero count matters. A module with one excluded row and
                            // one row whose StatExpDT is before its TxnDT counts 0 and blocks the
                            // analysis.
                            foreach (DataRow rw2 in _IC.DMIModule.Transcript.Select("ModNo=" + _ModuleRow.ModNo + " and Excluded=0 and StatExpDT > TxnDT "))
                            {
                                TypedDataSets.dsModule.TranscriptRow Txn = (TypedDataSets.dsModule.TranscriptRow)rw2;
                                TxnRecs++;
                            }
                            if (TxnRecs == 0)
                            {
                                DMIMessageBox.Show(_IC.MainFrm, "The Netting Analysis cannot be performed.  There exists at least one module that has Transactional SOL Control enabled, but does not have the required SOL data associated with it (i.e. SOL Date assigned to Refunds/Payments/Credits).  Review the modules in the analysis that are set to use Transactional SOL Control before proceeding.", "Missing/Incomplete SOL Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                    }
                }
                // The calculation parameters are set only after every guard has passed, and they
                // come from the processing control's current settings.
                calc.CalcType = CalcTypes.MainAnaly;
                calc.ClientNumber = _IC.CurrentFileID;
                calc.NettingOn = _IC.MultiModuleProcessing.NettingOn;
                calc.ProgressBarOn = true;
                calc.RunMethId = _IC.MultiModuleProcessing.RMNo;
                calc.RunToDate = _IC.MultiModuleProcessing.RunToDate;
                // Finds the jurisdiction code by its description. Single quotes are doubled to
                // escape them inside the DataTable filter, so "Prince's" becomes "Prince''s", and
                // a null selection becomes an empty string. Indexing [0] means the description
                // must match a row, otherwise an IndexOutOfRangeException is thrown.
                calc.JurisdictionCode = (int)_ind.JurInt.JurisDef.Select("sDesc='" + (_IC.MultiModuleSelection.SelectedJurisdiction ?? string.Empty).Replace("'", "''") + "'")[0]["JurCD"];

                // Passed by reference as null; the list is not read again in this method.
                ArrayList modsToCompute = null;

                calc.RunComps(ref modsToCompute, true);
                // A Success of zero means the run worked. Any other value forces a recompute and
                // disables posting, and nothing is saved.
                if (calc.Success != 0)
                {
                    _IC.MultiModuleProcessing.RequireCompute = true;
                    _IC.MultiModuleProcessing.PostEnable = false;
                }
                else
                {
                    _IC.MultiModuleProcessing.RequireCompute = false;
                    _IC.MultiModuleProcessing.PostEnable = true;

                    // After a successful run the pre-net result goes to the no-net list, and the
                    // post-net and benefit values go to the processing and benefit controls. The
                    // source report flag is then recomputed, and the results are saved under the
                    // first FileInfo row's identifier.
                    _IC.SelectedModulesNoNet.RefreshModes(calc.ResPreNet);
                    _IC.SelectedModulesNetting.RefreshModes();
                    _IC.MultiModuleProcessing.NettingResult = calc.Respostnet;
                    _IC.MultiModuleProcessing.NetBenResult = calc.ResNetBen;
                    this._IC.AnalResultsNetBen.NettingBen = calc.ResNetBen;
                    this.EnableAnalResultsSourceReport();

                    using (var computeResultsCtrl = new ComputeResultsControl(this._IC))
                    {
                        // Save the results to the client file.
                        computeResultsCtrl.Identifier = _IC.DMIGeneral.FileInfo[0].Identifier;
                        computeResultsCtrl.SaveResults();
                    }
                }
            }
        }

        /// <summary>
        /// Shared handler for clearResults events from the processing control, the no-net list and
        /// the post and remove dialogs. It deletes the saved results first, then sets
        /// RequireCompute so that posting refuses until a new successful compute. Last, it zeroes
        /// the values shown on the controls.
        /// </summary>
        private void SelectedModulesNoNet_clearResults()
        {
            using (ComputeResultsControl compRes = new ComputeResultsControl(_IC))
            {
                compRes.Identifier = _IC.DMIGeneral.FileInfo[0].Identifier;
                compRes.ClearSavedResults();
            }
            _IC.MultiModuleProcessing.RequireCompute = true;

            // clear out results...
            _IC.SelectedModulesNoNet.RefreshModes(0);
            _IC.SelectedModulesNetting.RefreshModes();
            _IC.MultiModuleProcessing.NettingResult = 0;
            _IC.MultiModuleProcessing.NetBenResult = 0;
            _IC.AnalResultsNetBen.ClearBen();
        }

        /// <summary>
        /// Shows the remove-netting dialog modally. If the dialog raises clearResults, the saved
        /// and shown results are cleared. The dialog is disposed once it closes.
        /// </summary>
        private void MultiModuleProcessing_removeNetting()
        {
            using (RemoveNettingFrm removeNetPop = new RemoveNettingFrm(_IC))
            {
                removeNetPop.clearResults += new RemoveNettingFrm.ClearResultsDlgt(SelectedModulesNoNet_clearResults);
                removeNetPop.ShowDialog(_IC.MainFrm);
            }
        }

        /// <summary>
        /// Posting needs a successful compute since the last clear. Only a successful Process run
        /// sets RequireCompute to false, and every clear sets it back to true.
        /// </summary>
        private void MultiModuleProcessing_postNetting()
        {
            if (_IC.MultiModuleProcessing.RequireCompute == true)
            {
                DMIMessageBox.Show(_IC.MainFrm, "No results calulated.", "Calculate Results", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                using (PostNettingFrm postNetPop = new PostNettingFrm(_IC))
                {
                    postNetPop.clearResults += new PostNettingFrm.ClearResultsDlgt(SelectedModulesNoNet_clearResults);
                    postNetPop.ShowDialog(_IC.MainFrm);
                }
            }
        }

        /// <summary>
        /// Stores the run-to date and run method as the current file's multi-module defaults. The
        /// run method is taken from the processing control's RMNo. This local _ind is the singleton
        /// instance and hides the field of the same name inside this method.
        /// </summary>
        private void MultiModuleProcessing_SaveRunToAndRunMeth(int RunToDate, string RunMeth)
        {
            InterestNetSingleton.IntNetAppObj _ind = InterestNetSingleton.IntNetAppObj.Instance;

            TypedDataSets.dsLocalRW.FileDefaultsRow Foundrow = _ind.INLocalRW.FileDefaults.FindByIdentifier(_IC.CurrentFileID);
            // If the current file has no FileDefaults row, nothing is changed or saved.
            if (Foundrow != null)
            {
                // Each field is written only when its value differs from the stored one.
                if (Foundrow.RunToMulti != RunToDate)
                {
                    Foundrow.RunToMulti = RunToDate;
                }
                if (Foundrow.RMMulti != _IC.MultiModuleProcessing.RMNo)
                {
                    Foundrow.RMMulti = _IC.MultiModuleProcessing.RMNo;
                }
                // A copy of the whole local dataset is handed to UpdateIndexedTable for the
                // FileDefaults table in INLocalRW.dat under SysData. A nonzero status only shows
                // its code in a message, and the copy replaces _ind.INLocalRW in either case.
                var tempDataSet = _ind.INLocalRW.Copy();
                string[] sTableArr = new string[] { "FileDefaults" };
                using (UpdateIndexedTable UIT = new UpdateIndexedTable(this._ind.SysData + "\\INLocalRW.dat", tempDataSet, sTableArr[0]))
                {
                    int UpdtStatus = UIT.Update(vdbDataLayer.IRPW, vdbDataLayer.OIRPW);
                    if (UpdtStatus != 0)
                    {
                        DMIMessageBox.Show("An error occurred in saving the current module selected to the local database file.  Please contact Support for assistance and provide the following error code: " + UpdtStatus.ToString(), "Error Saving Changes", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    _ind.INLocalRW = (TypedDataSets.dsLocalRW)tempDataSet;
                }
            }
        }

        // Enable the source report based on the minimum assignment criteria to generate a report for net rate equalization
        //      fund (i.e. the modules assigned to the netting analysis must have at least two unique TINs).
        private void EnableAnalResultsSourceReport()
        {
            // Does nothing when the benefit control is missing or disposed. Otherwise it collects
            // the distinct IDNo values of the modules in the current file's netting set. Modules
            // with IDNo X, X and Y give two values and enable the source report; if all share one
            // value, it is disabled.
            if (this._IC.AnalResultsNetBen != null && !this._IC.AnalResultsNetBen.IsDisposed)
            {
                List<string> tins = new List<string>();
                foreach (DataRow rw in _ind.INLocalRW.NetMods.Select("Identifier = " + this._IC.CurrentFileID.ToString()))
                {
                    TypedDataSets.dsLocalRW.NetModsRow NMRW = (TypedDataSets.dsLocalRW.NetModsRow)rw;
                    // As in the netting check, each NetMods row is expected to have a module row,
                    // because the result is used without a null check.
                    TypedDataSets.dsModule.ModuleRow _ModuleRow = this._IC.DMIModule.Module.FindByModNo(NMRW.ModNo);
                    if (!tins.Contains(_ModuleRow.IDNo))
                    {
                        tins.Add(_ModuleRow.IDNo);
                    }
                }

                if (tins.Count > 1)
                {
                    this._IC.AnalResultsNetBen.EnableNettingSource = true;
                }
                else
                {
                    this._IC.AnalResultsNetBen.EnableNettingSource = false;
                }
            }
        }

        /// <summary>
        /// Runs the netting source report into the options panel it is given. The report object is
        /// disposed once RunReport returns.
        /// </summary>
        private void AnalResultsNetBen_netSrcRpt(Panel pnlOpt)
        {
            using (NettingSrouceReport rpt = new NettingSrouceReport(_IC))
            {
                rpt.pnlOpt = pnlOpt;
                rpt.RunReport();
            }
        }

        /// <summary>
        /// Handles licIDs from both the processing control and the benefit control. IC and the
        /// license status are set before LoadData and ShowDialog. Netting is applied again with
        /// true only when the dialog reports that a license was assigned.
        /// </summary>
        private void AnalResultsNetBen_licIDs()
        {
            using (var licIDsFrm = new AssignPurchasedLicFrm())
            {
                licIDsFrm.IC = _IC;
                licIDsFrm.AnalTINLicStatus = _IC.AnalResultsNetBen.AnalTINLicStatus;
                licIDsFrm.LoadData();
                licIDsFrm.ShowDialog(_IC.MainFrm);
                if (licIDsFrm.LicAssigned == true)
                {
                    // Apply the netting analysis based on the assigned identifiers.
                    MultiModuleProcessing_SetNetting(true);
                }
            }
        }

        //Initialize the MultiModule user control
        private void MultiModuleInitialization()
        {
            // Builds a new parent container on each call. Its events are wired before it is added
            // to pnlRight, and it starts hidden.
            _IC.ParentMultiModule = null;
            _IC.ParentMultiModule = new MultiModuleParent();

            _IC.ParentMultiModule.Closing += new ControlTemplate.ParentClosingDlgt(ParentMultiModule_Closing);
            _IC.ParentMultiModule.sizeControl += new ControlTemplate.SizeControlDlgt(ParentSingleModule_sizeControl);
            _IC.ParentMultiModule.Location = new Point(0, 0);
            _IC.ParentMultiModule.Dock = DockStyle.Fill;
            _IC.ParentMultiModule.Visible = false;
            _IC.MainFrm.pnlRight.Controls.Add(_IC.ParentMultiModule);
            //add form sizing handlers
            _IC.ParentMultiModule.Resize += new EventHandler(ParentMultiModule_Resize);
            _IC.ParentMultiModule.spltrMiddle.MouseMove += new MouseEventHandler(spltrMiddle_MouseMove);

            // The child control references are cleared and then taken from the new parent, so they
            // point to its controls. Each child gets the context through IC or LoadControl before
            // its events are subscribed; on the no-net list, editModule is wired before
            // LoadControl runs.
            _IC.MultiModuleProcessing = null;
            _IC.MultiModuleSelection = null;
            _IC.SelectedModulesNoNet = null;
            _IC.SelectedModulesNetting = null;

            _IC.MultiModuleProcessing = _IC.ParentMultiModule.MultiModProc;
            _IC.MultiModuleProcessing.IC = _IC;
            _IC.MultiModuleSelection = _IC.ParentMultiModule.MultiModeSel;
            _IC.MultiModuleSelection.LoadControl(_IC);
            _IC.SelectedModulesNoNet = _IC.ParentMultiModule.SelectNoNet;
            _IC.SelectedModulesNoNet.editModule += new SelectedModulesNoNetCtrl.EditModuleDlgt(SelectedModulesNoNet_editModule);
            _IC.SelectedModulesNoNet.LoadControl(_IC);
            _IC.SelectedModulesNetting = _IC.ParentMultiModule.SelectedNet;
            _IC.SelectedModulesNetting.LoadControl(_IC);

            _IC.MultiModuleSelection.FilterMods += new MultModuleSelectionCtrl.RefreshModList(MultiModuleSelection_FilterMods);
            _IC.MultiModuleSelection.UpdateMods += new MultModuleSelectionCtrl.SelectedModes(MultiModuleSelection_UpdateMods);
            _IC.SelectedModulesNoNet.UpdateMods += new SelectedModulesNoNetCtrl.SelectedModes(SelectedModulesNoNet_UpdateMods);
            _IC.SelectedModulesNoNet.GetCalcData += new SelectedModulesNoNetCtrl.GetCalcDataDlgt(SelectedModulesNoNet_GetCalcData);
            _IC.SelectedModulesNoNet.clearResults += new SelectedModulesNoNetCtrl.ClearResultsDlgt(SelectedModulesNoNet_clearResults);
            // Both positionNettingBen events, from the no-net and the netting lists, go to the
            // same handler.
            _IC.SelectedModulesNoNet.positionNettingBen += new SelectedModulesNoNetCtrl.PositionNettingBenDlgt(SelectedModulesNoNet_positionNettingBen);

            _IC.SelectedModulesNetting.GetCalcData += new SelectedModulesNettingCtrl.GetCalcDataDlgt(SelectedModulesNetting_GetCalcData);
            _IC.SelectedModulesNetting.positionNettingBen += new SelectedModulesNettingCtrl.PositionNettingBenDlgt(SelectedModulesNoNet_positionNettingBen);

            _IC.MultiModuleSelection.SetRunMeth += new MultModuleSelectionCtrl.SetRunMethDlgt(MultiModuleSelection_SetRunMeth);
            _IC.MultiModuleProcessing.SetNetting += new MultiModuleProcessingCtrl.SetNettingDglt(MultiModuleProcessing_SetNetting);
            _IC.MultiModuleProcessing.RestrictedModule += new MultiModuleProcessingCtrl.RestrictedModuleDlgt(MultiModuleProcessing_RestrictedModule);
            _IC.MultiModuleProcessing.Process += new MultiModuleProcessingCtrl.ProcessCalcDlgt(MultiModuleProcessing_Process);
            _IC.MultiModuleProcessing.RunReports += new MultiModuleProcessingCtrl.RunReportsDlgt(MultiModuleProcessing_RunReports);

            // clearResults from the processing control uses the same handler as the no-net list
            // and the post and remove dialogs.
            _IC.MultiModuleProcessing.clearResults += new MultiModuleProcessingCtrl.ClearResultsDlgt(SelectedModulesNoNet_clearResults);
            _IC.MultiModuleProcessing.postNetting += new MultiModuleProcessingCtrl.PostNettingDlgt(MultiModuleProcessing_postNetting);
            _IC.MultiModuleProcessing.removeNetting += new MultiModuleProcessingCtrl.RemoveNettingDlgt(MultiModuleProcessing_removeNetting);
            _IC.MultiModuleProcessing.licIDs += new MultiModuleProcessingCtrl.LicIDsDlgt(AnalResultsNetBen_licIDs);

            // Initialize an instance of the AnalResultsNetBenCtrl class along with its associated events.
            this.AnalResultsNetBenInit();
        }

        /// <summary>
        /// Handles editModule from the no-net list, and returns without changes for an unknown
        /// ModNo. Only one control is removed from the bottom panel, with the netting list tried
        /// before the benefit control. Then it either builds a module view in edit mode or reloads
        /// the existing one. currentOptionControl records which case applies next time.
        /// </summary>
        private void SelectedModulesNoNet_editModule(int ModNo)
        {
            TypedDataSets.dsModule.ModuleRow _ModuleRow = _IC.DMIModule.Module.FindByModNo(ModNo);
            if (_ModuleRow == null) return;

            if (_IC.ParentMultiModule.pnlMidBottom.Controls.Count > 0)
            {
                if (_IC.ParentMultiModule.pnlMidBottom.Controls.Contains(_IC.SelectedModulesNetting) == true)
                {
                    _IC.ParentMultiModule.pnlMidBottom.Controls.Remove(_IC.SelectedModulesNetting);
                }
                else if (_IC.ParentMultiModule.pnlMidBottom.Controls.Contains(_IC.AnalResultsNetBen) == true)
                {
                    _IC.ParentMultiModule.pnlMidBottom.Controls.Remove(_IC.AnalResultsNetBen);
                }
            }

            // Layout is suspended while controls are swapped and resized, and resumed at the end
            // of the method.
            this._IC.ParentMultiModule.SuspendLayout();

            if (!(currentOptionControl is ModuleViewCtrl))
            {
                // A new view sets the bottom panel height to its own height before docking Fill.
                // Its Closed event goes to ModuleView_Closed, which tears it down.
                ModuleViewCtrl tmp = new ModuleViewCtrl();
                tmp.Action = "E";
                tmp.IC = _IC;
                _IC.ModuleView = tmp;
                _IC.ModuleView.SelectedMod = ModNo;
                _IC.ModuleView.pnlHandle.BorderStyle = BorderStyle.None;
                _IC.ModuleView.lblFloat.Visible = false;
                _IC.ModuleView.CallerParent = _IC.ParentMultiModule;
                _IC.ModuleView.loadModule(true);
                _IC.ModuleView.Closed += new ModuleEditCtrl.CloseDlgt(ModuleView_Closed);
                _IC.ParentMultiModule.pnlMidBottom.Height = _IC.ModuleView.Height;
                _IC.ParentMultiModule.pnlMidBottom.Controls.Add(tmp);
                _IC.ModuleView.Visible = true;
                _IC.ModuleView.Dock = DockStyle.Fill;
				_IC.ParentMultiModule.pnlMidBottom.Visible = true;
                _IC.ParentMultiModule.spltrMiddle.Visible = true;
                _IC.ModuleView.Focus();
            }
            else
            {
                // The view already exists, so only the selected module changes, loaded with false
                // rather than the true used on first creation.
                _IC.ModuleView.SelectedMod = ModNo;
                _IC.ModuleView.loadModule(false);
            }
            currentOptionControl = _IC.ModuleView;

            _IC.ParentMultiModule.ResumeLayout();
        }
        /// <summary>
        /// Clears the tracking field so the next edit builds a new view, then disposes the view and
        /// drops its reference. If the multi-module parent is current, the current NettingOn value
        /// is applied again through MultiModuleProcessing_SetNetting.
        /// </summary>
        private void ModuleView_Closed(Control ctrl)
        {
            currentOptionControl = null;
            _IC.ModuleView.Dispose();
            _IC.ModuleView = null;
            if (currentParent is MultiModuleParent)
            {
                MultiModuleProcessing_SetNetting(_IC.MultiModuleProcessing.NettingOn);
            }
        }

        /// <summary>
        /// Records the bottom panel's share of the two middle panels, in doubles to avoid integer
        /// division. A top of 300 and a bottom of 100 give 100 / 400 = 0.25.
        /// </summary>
        private void spltrMiddle_MouseMove(object sender, MouseEventArgs e)
        {
            if (_IC != null)
            {
                double totalHeight = (_IC.ParentMultiModule.pnlMidTop.Height + _IC.ParentMultiModule.pnlMidBottom.Height);
                double pnlBottomHeight = _IC.ParentMultiModule.pnlMidBottom.Height;
                _IC.SelectedModulesNetting.PanelRatio = pnlBottomHeight / totalHeight;
            }
        }
        /// <summary>
        /// bottomHeight holds the sum of both middle panels. The stored ratio is applied to that
        /// sum and truncated: a total of 601 with ratio 0.25 gives 150.25, set as 150.
        /// </summary>
        private void ParentMultiModule_Resize(object sender, EventArgs e)
        {
            if (_IC != null)
            {
                int bottomHeight = _IC.ParentMultiModule.pnlMidBottom.Height + _IC.ParentMultiModule.pnlMidTop.Height;
                double newHeight = bottomHeight * _IC.SelectedModulesNetting.PanelRatio;
                _IC.ParentMultiModule.pnlMidBottom.Height = Convert.ToInt32(Math.Truncate(newHeight));
            }
        }

        /// <summary>
        /// Replaces the reports control with a new one bound to the context, and wires its
        /// CheckModules and Report events to handlers in this form.
        /// </summary>
        private void AnalyzeReportsInitialize()
        {
            _IC.AnalyzeReports = null;
            _IC.AnalyzeReports = new AnalyzeReportsCtrl(_IC);
            _IC.AnalyzeReports.CheckModules += new AnalyzeReportsCtrl.CheckModulesDlgt(AnalyzeReports_CheckModules);
            _IC.AnalyzeReports.Report += new AnalyzeReportsCtrl.ReportDlgt(AnalyzeReports_Report);
        }

        /// <summary>
        /// Replaces the netting restrictions control and wires its five events (save, cancel,
        /// report, cancel exit, close) to handlers in this form.
        /// </summary>
        private void ModuleNettingRstInit()
        {
            _IC.RestrictedModuleRng = null;
            _IC.RestrictedModuleRng = new ModuleNettingRestrictionsCtrl();
            _IC.RestrictedModuleRng.SaveModuleRestrictions += new ModuleNettingRestrictionsCtrl.SaveModuleRestrictionDlgt(RestrictedModuleRng_SaveModuleRestrictions);
            _IC.RestrictedModuleRng.CancelModuleRestrictions += new ModuleNettingRestrictionsCtrl.CancelModuleRestrictionDlgt(RestrictedModuleRng_CancelModuleRestrictions);
            _IC.RestrictedModuleRng.RestrictedModulesReport += new ModuleNettingRestrictionsCtrl.RestrictedModulesReportDlgt(RestrictedModuleRng_RestrictedModulesReport);
            _IC.RestrictedModuleRng.CancelExit += new ModuleNettingRestrictionsCtrl.CancelExitDlgt(RestrictedModuleRng_CancelExit);
            _IC.RestrictedModuleRng.Close += new ModuleNettingRestrictionsCtrl.CloseDlgt(RestrictedModuleRng_Close);
        }

        /// <summary>
        /// Initialize an instance of the <c>AnalResultsNetBenCtrl</c> class along with its associated events.
        /// </summary>
        private void AnalResultsNetBenInit()
        {
            _IC.AnalResultsNetBen = null;
            _IC.AnalResultsNetBen = new AnalResultsNetBenCtrl();
            // The benefit control's licIDs event uses the same handler as the processing
            // control's, so both paths run the same license dialog and netting refresh.
            _IC.AnalResultsNetBen.licIDs += new AnalResultsNetBenCtrl.LicIDsDlgt(AnalResultsNetBen_licIDs);
            _IC.AnalResultsNetBen.netSrcRpt += new AnalResultsNetBenCtrl.NetSrcRptDlgt(this.AnalResultsNetBen_netSrcRpt);
        }
    }
}
