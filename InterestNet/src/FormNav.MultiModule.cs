/*
 * Switches the multi-module screen's middle panel between the module list, the analysis reports
 * control and the module restrictions control. It also runs reports and saves the settings behind
 * that screen. The toggling methods share currentMidTopCtrl: each one takes it from the panel if
 * it is null, tells which view is showing by the control's type, swaps controls in pnlMidTop, and
 * shows or hides the netting panels and splitters. Restriction edits are made on copies of the
 * DMIModule tables and reach the data file only through the save handler. Local per-file settings
 * are written to INLocalRW.dat by copying the whole dataset, updating one table and then adopting
 * the copy; closing writes these settings and the run-to date, then disposes and clears the shared
 * multi-module objects.
 */
using System;
using System.Linq;

namespace InterestNet
{
    public sealed partial class FormNav
    {
        /// <summary>
        /// Toggles the reports view. When an AnalyzeReportsCtrl is showing, it is torn down and the
        /// module list comes back. Otherwise the list is replaced by a newly initialized reports
        /// control filled with this file's netted modules. Returns false only when another user's
        /// changes forced a reload, and true after either switch.
        /// </summary>
        public bool MultiModuleProcessing_RunReports(bool calcsRun)
        {
            bool modData;

            // Must run before any view change: if the file was reloaded, the method stops here, so
            // no report is built on data the user has not yet seen.
            modData = this.CheckAndReloaddsDMIModuleAndGeneral();

            if (modData == true)
            {
                // Marks that a compute is required, because the reloaded data may no longer match
                // earlier results.
                _IC.MultiModuleProcessing.RequireCompute = true;
                QUAMERACustomMessageBox.QUAMERAMessageBox.Show("The data in this client file has been updated by another user and has been refreshed. \n You can continue and compute the module, or cancel the calculations and review the \n changes.  Continue with calculations?", "DATA CHANGE", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return false;
            }

            // Falls back to the first control in pnlMidTop; this throws if the panel is empty.
            if (this.currentMidTopCtrl == null)
                currentMidTopCtrl = (System.Windows.Forms.UserControl)_IC.ParentMultiModule.pnlMidTop.Controls[0];

            if (this.currentMidTopCtrl is AnalyzeReportsCtrl)
            {
                // Validate is called before the reports control is removed and later disposed.
                this.currentMidTopCtrl.Validate();
                _IC.ParentMultiModule.pnlTop.Controls.Remove(this.currentMidTopCtrl);
                ControlTemplate cParent = (ControlTemplate)currentParent;
                cParent.SetPnlTop();
                // Worked example: a 600-pixel reports control and a 100-pixel selection control
                // give viewHeight 500; with PanelRatio 0.4 the bottom gets 200 and the top 300.
                // The height is read from the outgoing control, so this must come before
                // currentMidTopCtrl is reassigned.
                double viewHeight = currentMidTopCtrl.Height - _IC.MultiModuleSelection.Height;
                double bottomHeight = viewHeight * _IC.SelectedModulesNetting.PanelRatio;
                double topHeight = viewHeight - bottomHeight;

                // The netting panel and middle splitter come back only when netting is on;
                // otherwise they stay hidden from when reports were opened.
                if (_IC.MultiModuleProcessing.NettingOn == true)
                {
                    _IC.ParentMultiModule.pnlMidBottom.Visible = true;
                    _IC.ParentMultiModule.spltrMiddle.Visible = true;
                }
                _IC.ParentMultiModule.spltrTop.Visible = true;
                _IC.ParentMultiModule.pnlTop.Visible = true;
                // The list's own height is set first; the branch below then overrides it with
                // either the split height or the full view height.
                _IC.ParentMultiModule.pnlMidTop.Height = _IC.SelectedModulesNoNet.Height;
                _IC.ParentMultiModule.pnlMidTop.Controls.Add(_IC.SelectedModulesNoNet);
                this.currentMidTopCtrl = _IC.SelectedModulesNoNet;

                if (_IC.MultiModuleProcessing.NettingOn == true)
                {
                    // Truncate drops fractions, so 300.6 becomes 300, and the two heights can add
                    // up to one less than viewHeight.
                    _IC.ParentMultiModule.pnlMidTop.Height = Convert.ToInt32(Math.Truncate(topHeight));
                    _IC.ParentMultiModule.pnlMidBottom.Height = Convert.ToInt32(Math.Truncate(bottomHeight));
                }
                else
                {
                    _IC.ParentMultiModule.pnlMidTop.Height = Convert.ToInt32(Math.Truncate(viewHeight));
                }

                // The reports control is disposed and its reference cleared, so the next call
                // builds a new one through AnalyzeReportsInitialize.
                _IC.AnalyzeReports.Dispose();
                _IC.AnalyzeReports = null;

                return true;
            }
            // Records the parent's top panel size under the parent's name before that panel is
            // hidden.
            MultiModuleParent pParent = (MultiModuleParent)currentParent;
            _IC.MainFrm.SH.controlSizer.SetContolSize(pParent.Name, pParent.pnlTop.Size);
            // The module list is only removed, not disposed, because _IC still holds it and it is
            // added back when reports are left.
            _IC.ParentMultiModule.pnlMidTop.Controls.Remove(this.currentMidTopCtrl);

            _IC.ParentMultiModule.pnlMidBottom.Visible = false;
            _IC.ParentMultiModule.spltrMiddle.Visible = false;
            _IC.ParentMultiModule.spltrTop.Visible = false;
            _IC.ParentMultiModule.pnlTop.Visible = false;

            // Reports get the whole middle area, because every other panel and splitter was hidden
            // above.
            this.AnalyzeReportsInitialize();
            _IC.ParentMultiModule.pnlMidTop.Height = _IC.AnalyzeReports.Height;
            _IC.ParentMultiModule.pnlMidTop.Controls.Add(_IC.AnalyzeReports);
            _IC.AnalyzeReports.Dock = System.Windows.Forms.DockStyle.Fill;
            _IC.AnalyzeReports.Visible = true;
            this.currentMidTopCtrl = _IC.AnalyzeReports;

            // Inner join: only modules that have a NetMods row with the same ModNo survive, so
            // modules without one are left out of the reports list.
            var joinedResult = from modrow in _IC.DMIModule.Module
                               join netmodrow in _ind.INLocalRW.NetMods on modrow.ModNo equals netmodrow.ModNo
                               select new { modrow, netmodrow };

            // Keeps only NetMods rows for the current file, then sorts by ID number, tax type
            // description, year, month and module description. The query is deferred, so these
            // lookups run only when the helper below enumerates it.
            var orderedResult = from a in joinedResult
                                where a.netmodrow.Identifier == _IC.CurrentFileID
                                orderby a.modrow.IDNo, _ind.StaticINData.TaxType.FindByTaxType(a.modrow.TaxType).sDesc, a.modrow.TaxYear, a.modrow.TaxMonth, a.modrow.ModDesc
                                select new
                                {
                                    // Examples: ViewSel 1 gives Sel true and any other value gives
                                    // false. TaxYear 2019 with TaxMonth 3 gives YrPd "2019/03".
                                    // GattOn 1 with HotOn 0 gives "GATT ON/LCU OFF". Status uses
                                    // the TxnSOL description when TxnSOL is 1, and the module
                                    // status description otherwise.
                                    ModNo = a.modrow.ModNo,
                                    Sel = a.modrow.ViewSel == 1 ? true : false,
                                    Juris = _ind.JurInt.JurisDef.FindByJurCD(a.modrow.JurCD).sDesc,
                                    ModIDNo = a.modrow.IDNo,
                                    TaxDesc = _ind.StaticINData.TaxType.FindByTaxType(a.modrow.TaxType).sDesc,
                                    YrPd = a.modrow.TaxYear.ToString() + "/" + a.modrow.TaxMonth.ToString().PadLeft(2, '0'),
                                    ModDesc = a.modrow.ModDesc,
                                    Status = a.modrow.TxnSOL == 1 ? _ind.TxnSOLDesc : _ind.StaticINData.ModStatus.FindByModStat(a.modrow.ModStatus).StatDesc,
                                    GATTHOT = (a.modrow.GattOn == 1 ? "GATT ON" : "GATT OFF") + "/" + (a.modrow.HotOn == 1 ? "LCU ON" : "LCU OFF"),
                                    IntNo = a.modrow.IntNo,
                                    TaxType = a.modrow.TaxType
                                };

            LinqHelper hlp = new LinqHelper();

            System.Data.DataTable modDataTable;
            TypedDataSets.AnalyzeReportsData.ModulesSelectDataTable modSelectTable;
            // The helper is disposed as soon as the query has been turned into a DataTable.
            using (hlp)
            {
                modDataTable = hlp.LINQToDataTable(orderedResult);
            }
            // Merge copies the untyped rows into the typed ModulesSelect table, matching columns
            // by name, so each anonymous property lands in the typed column of the same name.
            modSelectTable = new TypedDataSets.AnalyzeReportsData.ModulesSelectDataTable();
            modSelectTable.Merge(modDataTable);

            _IC.AnalyzeReports.Modules = modSelectTable;
            _IC.AnalyzeReports.NettingOn = _IC.MultiModuleProcessing.NettingOn;

            // InfoReportsOnly is set to the inverse of calcsRun.
            if (calcsRun == false)
                _IC.AnalyzeReports.InfoReportsOnly = true;
            else
                _IC.AnalyzeReports.InfoReportsOnly = false;
            // LoadControls comes last so that it sees Modules, NettingOn and InfoReportsOnly
            // already set.
            _IC.AnalyzeReports.LoadControls();
            return true;
        }

        /// <summary>
        /// Saves the view and computation settings for the current file and the run-to date. It
        /// then disposes and clears the multi-module objects held in _IC.
        /// </summary>
        private void ParentMultiModule_Closing(object sender)
        {
            if (_IC.RestrictedModuleRng != null)
            {
                _IC.RestrictedModuleRng.Dispose();
            }

            currentMidTopCtrl = null;
            currentTopCtrl = null;
            // The FileDefaults row for the current file must exist; if it is missing, the next
            // line throws.
            TypedDataSets.dsLocalRW.FileDefaultsRow FD = InterestNetSingleton.IntNetAppObj.Instance.INLocalRW.FileDefaults.FindByIdentifier(_IC.CurrentFileID);

            FD.ViewAll = _IC.MultiModuleSelection.ViewAll;

            // Computation options are copied only when the options table has pending changes.
            // RMMulti first takes the first row's RMNo and is then overwritten below whenever
            // MultiModuleProcessing.RMNo differs, so the processing value wins. NettingOn is
            // stored as an int, with true becoming 1.
            if (_IC.MultiModuleProcessing.CompOpts.GetChanges() != null)
            {
                TypedDataSets.MultiModuleData.ComputationOptsRow CompOptsRow = (TypedDataSets.MultiModuleData.ComputationOptsRow)_IC.MultiModuleProcessing.CompOpts.Rows[0];
                FD.RMMulti = CompOptsRow.RMNo;
                FD.NettingOn = CompOptsRow.NettingOn ? 1 : 0;
                if (FD.RunToMulti != _IC.MultiModuleProcessing.RunToDate)
                {
                    FD.RunToMulti = _IC.MultiModuleProcessing.RunToDate;
                }
                if (FD.RMMulti != _IC.MultiModuleProcessing.RMNo)
                {
                    FD.RMMulti = _IC.MultiModuleProcessing.RMNo;
                }
            }
            // The whole local dataset is copied and only FileDefaults is written to INLocalRW.dat.
            // The copy then replaces _ind.INLocalRW even when Update returned a nonzero error
            // code.
            System.Data.DataSet iDataSet = _ind.INLocalRW.Copy();
            string[] strTableNames = { "FileDefaults" };
            int iRet = 0;
            using (DataVdb.UpdateIndexedTable utable = new DataVdb.UpdateIndexedTable(_ind.SysData + @"\INLocalRW.dat", iDataSet, strTableNames[0]))
            {
                iRet = utable.Update(DataVdb.vdbDataLayer.IRPW, DataVdb.vdbDataLayer.OIRPW);
                if (iRet != 0)
                {
                    QUAMERACustomMessageBox.QUAMERAMessageBox.Show("An error occurred in saving the current module selected to the local database file." +
                                                            "  Please contact Support for assistance and provide the following error code: " + iRet.ToString(), "Error Saving Changes",
                                                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                _ind.INLocalRW = (TypedDataSets.dsLocalRW)iDataSet;
            }
            // The multi-module run-to date is copied into the file's FileInfo row, and that row is
            // saved only when FileInfo has changes.
            TypedDataSets.dsGeneral.FileInfoRow FIR = _IC.DMIGeneral.FileInfo[0];
            if (FIR != null)
            {
                if (FIR.RunToNet != _IC.MultiModuleProcessing.RunToDate)
                {
                    FIR.RunToNet = _IC.MultiModuleProcessing.RunToDate;
                }

                if (_IC.DMIGeneral.FileInfo.GetChanges() != null)
                {
                    // DMIGeneral is passed as both datasets to SaveDataChanges.
                    System.Data.DataSet DS = _IC.DMIGeneral;
                    System.Data.DataSet DS2 = _IC.DMIGeneral;
                    int iRtn = DataVdb.vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref DS, ref DS2);

                    if (iRtn != 0)
                    {
                        QUAMERACustomMessageBox.QUAMERAMessageBox.Show(_IC.MainFrm, "Error saving Multi-Module run to date.  Error Code:" + iRtn.ToString() + "Call Support.", "Conversion Error",
                                                              System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        // When the save fails, the method returns here, so none of the disposal
                        // and clearing below runs.
                        return;
                    }
                }
            }

            // These three datasets are disposed and cleared. RestrictedModuleRng, AnalyzeReports
            // and ModuleView below are disposed, but their references stay set.
            if (_IC.MultiModuleDataSet != null)
            {
                _IC.MultiModuleDataSet.Dispose();
                _IC.MultiModuleDataSet = null;
            }

            if (_IC.RunCompsIn != null)
            {
                _IC.RunCompsIn.Dispose();
                _IC.RunCompsIn = null;
            }

            if (_IC.RunCompsOut != null)
            {
                _IC.RunCompsOut.Dispose();
                _IC.RunCompsOut = null;
            }

            if (_IC.RunCompsPrimaryOut != null)
            {
                _IC.RunCompsPrimaryOut.Dispose();
                _IC.RunCompsPrimaryOut = null;
            }

            if (_IC.RestrictedModuleRng != null)
            {
                _IC.RestrictedModuleRng.Dispose();
            }

            if (_IC.AnalyzeReports != null)
            {
                _IC.AnalyzeReports.Dispose();
            }

            // The netting, list, selection and processing references are dropped without calling
            // Dispose.
            _IC.SelectedModulesNetting = null;
            _IC.SelectedModulesNoNet = null;

            _IC.MultiModuleSelection = null;
            _IC.MultiModuleProcessing = null;

            if (_IC.ModuleView != null)
            {
                _IC.ModuleView.Dispose();
            }
        }

        //MultiModule Restricted Module Ranges Methods
        private bool MultiModuleProcessing_RestrictedModule()
        {
            // Toggles between the module list and the restrictions control. Returns true after
            // opening restrictions and false after going back to the list.
            bool result = false;

            if (this.currentMidTopCtrl == null)
                currentMidTopCtrl = (System.Windows.Forms.UserControl)_IC.ParentMultiModule.pnlMidTop.Controls[0];

            // Any view other than restrictions, including reports, is replaced by the restrictions
            // control.
            if (this.currentMidTopCtrl is ModuleNettingRestrictionsCtrl == false)
            {
                // Initialization runs before the current control is removed; the restrictions
                // control then gets the whole middle area.
                this.ModuleNettingRstInit();
                _IC.ParentMultiModule.pnlMidTop.Controls.Remove(this.currentMidTopCtrl);
                _IC.ParentMultiModule.pnlMidBottom.Visible = false;
                _IC.ParentMultiModule.spltrMiddle.Visible = false;
                _IC.ParentMultiModule.spltrTop.Visible = false;
                _IC.ParentMultiModule.pnlTop.Visible = false;
                _IC.ParentMultiModule.pnlMidTop.Height = _IC.RestrictedModuleRng.Height;
                _IC.ParentMultiModule.pnlMidTop.Controls.Add(_IC.RestrictedModuleRng);
                _IC.RestrictedModuleRng.Visible = true;
                _IC.RestrictedModuleRng.Dock = System.Windows.Forms.DockStyle.Fill;
                // The jurisdiction and the table copies must be set before LoadControls runs, and
                // LoadControls also receives _IC.
                _IC.RestrictedModuleRng.SelJur = _IC.MultiModuleSelection.SelectedJurisdiction;
                // The control works on copies. Edits stay out of DMIModule until
                // RestrictedModuleRng_SaveModuleRestrictions merges them.
                _IC.RestrictedModuleRng.Modules = (TypedDataSets.dsModule.ModuleDataTable)_IC.DMIModule.Module.Copy();
                _IC.RestrictedModuleRng.RestrictedModRng = (TypedDataSets.dsModule.RestrictedModRngDataTable)_IC.DMIModule.RestrictedModRng.Copy();
                _IC.RestrictedModuleRng.LoadControls(_IC);
                this.currentMidTopCtrl = _IC.RestrictedModuleRng;
                result = true;

                // Module selection stays disabled until the restrictions view is left through the
                // branch below or through RestrictedModuleRng_Close.
                _IC.MultiModuleSelection.Enabled = false;
                _IC.MultiModuleProcessing.DisableForRestrict();

            }
            else
            {
                // Heights are measured from the restrictions control before it is disposed, using
                // the same split as the reports path: for example, 500 view pixels at ratio 0.4
                // give 200 to the bottom and 300 to the top.
                double viewHeight = this.currentMidTopCtrl.Height - _IC.MultiModuleSelection.Height;
                double bottomHeight = viewHeight * _IC.SelectedModulesNetting.PanelRatio;
                double topHeight = viewHeight - bottomHeight;

                _IC.ParentMultiModule.pnlMidTop.Controls.Remove(this.currentMidTopCtrl);
                // Unlike the module list, the restrictions control is disposed on leaving; the
                // _IC.RestrictedModuleRng reference is not cleared here.
                this.currentMidTopCtrl.Dispose();

                if (_IC.MultiModuleProcessing.NettingOn == true)
                {
                    _IC.ParentMultiModule.pnlMidBottom.Visible = true;
                    _IC.ParentMultiModule.spltrMiddle.Visible = true;
                }
                _IC.ParentMultiModule.spltrTop.Visible = true;
                _IC.ParentMultiModule.pnlTop.Visible = true;
                _IC.ParentMultiModule.pnlMidTop.Height = _IC.SelectedModulesNoNet.Height;
                _IC.ParentMultiModule.pnlMidTop.Controls.Add(_IC.SelectedModulesNoNet);

                if (_IC.MultiModuleProcessing.NettingOn == true)
                {
                    _IC.ParentMultiModule.pnlMidTop.Height = Convert.ToInt32(Math.Truncate(topHeight));
                    _IC.ParentMultiModule.pnlMidBottom.Height = Convert.ToInt32(Math.Truncate(bottomHeight));
                }
                else
                {
                    _IC.ParentMultiModule.pnlMidTop.Height = Convert.ToInt32(Math.Truncate(viewHeight));
                }
                this.currentMidTopCtrl = _IC.SelectedModulesNoNet;
                result = false;

                _IC.MultiModuleSelection.Enabled = true;
                _IC.MultiModuleProcessing.DisableForRestrict();
            }

            return result;
        }

        /// <summary>
        /// Clears computed results in the module list first, even when there is nothing to save.
        /// Only when the control's copy has changes are they merged into DMIModule, and then
        /// DMIModule and DMIGeneral are saved to the data file. A nonzero code is shown in a plain
        /// message box. When leave is true, the view toggles back to the module list.
        /// </summary>
        private void RestrictedModuleRng_SaveModuleRestrictions(bool leave)
        {
            this.SelectedModulesNoNet_clearResults();
            if (_IC.RestrictedModuleRng.RestrictedModRng.GetChanges() != null)
            {
                // Merge brings the copy's rows back into the live table; DataTable.Merge matches
                // rows by primary key when one is defined.
                _IC.DMIModule.RestrictedModRng.Merge(_IC.RestrictedModuleRng.RestrictedModRng);
                System.Data.DataSet DS = _IC.DMIModule;
                System.Data.DataSet DS2 = _IC.DMIGeneral;
                int iRtn = DataVdb.vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref DS, ref DS2);
                if (iRtn != 0)
                {
                    System.Windows.Forms.MessageBox.Show("Error Code: " + iRtn.ToString());
                }
            }
            if (leave)
            {
                // Because restrictions are showing, this call takes the returning branch and
                // disposes the restrictions control.
                MultiModuleProcessing_RestrictedModule();
            }
        }

        /// <summary>
        /// Records on the parent which control holds unsaved edits.
        /// </summary>
        private void RestrictedModuleRng_CancelExit(System.Windows.Forms.UserControl ctrl)
        {
            _IC.ParentMultiModule.UnsavedControl = ctrl;
        }

        /// <summary>
        /// Leaves restrictions without saving and without measuring a netting split. Whatever
        /// control is current is removed and disposed, and pnlMidTop is sized to the list's
        /// MaximumSize. The netting checkbox is re-enabled and given focus.
        /// </summary>
        private void RestrictedModuleRng_Close()
        {
            if (this.currentMidTopCtrl == null)
                currentMidTopCtrl = (System.Windows.Forms.UserControl)_IC.ParentMultiModule.pnlMidTop.Controls[0];

            _IC.ParentMultiModule.pnlMidTop.Controls.Remove(this.currentMidTopCtrl);
            this.currentMidTopCtrl.Dispose();

            if (_IC.MultiModuleProcessing.NettingOn == true)
            {
                _IC.ParentMultiModule.pnlMidBottom.Visible = true;
                _IC.ParentMultiModule.spltrMiddle.Visible = true;
            }

            _IC.ParentMultiModule.spltrTop.Visible = true;
            _IC.ParentMultiModule.pnlTop.Visible = true;
            _IC.ParentMultiModule.pnlMidTop.Size = _IC.SelectedModulesNoNet.MaximumSize;
            _IC.ParentMultiModule.pnlMidTop.Controls.Add(_IC.SelectedModulesNoNet);
            this.currentMidTopCtrl = _IC.SelectedModulesNoNet;

            _IC.MultiModuleSelection.Enabled = true;
            _IC.MultiModuleProcessing.DisableForRestrict();
            _IC.MultiModuleProcessing.chkNettingOn.Enabled = true;
            _IC.MultiModuleProcessing.chkNettingOn.Focus();
        }

        /// <summary>
        /// Reloading fresh copies from DMIModule discards every edit made since the last save.
        /// </summary>
        private void RestrictedModuleRng_CancelModuleRestrictions(bool leave)
        {
            // The jurisdiction and fresh copies are set in the same order as when the view opened,
            // and then LoadControls refreshes the control.
            _IC.RestrictedModuleRng.SelJur = _IC.MultiModuleSelection.SelectedJurisdiction;
            _IC.RestrictedModuleRng.Modules = (TypedDataSets.dsModule.ModuleDataTable)_IC.DMIModule.Module.Copy();
            _IC.RestrictedModuleRng.RestrictedModRng = (TypedDataSets.dsModule.RestrictedModRngDataTable)_IC.DMIModule.RestrictedModRng.Copy();
            _IC.RestrictedModuleRng.LoadControls(_IC);

            // When leave is true, this toggles back to the module list and disposes the
            // restrictions control.
            if (leave)
            {
                this.MultiModuleProcessing_RestrictedModule();
            }
        }

        //Save the NetMods table to the local file.
        private void SaveNetMods()
        {
            // Writes only when NetMods has pending changes. It uses the same copy, update and
            // adopt steps as closing, so the copy replaces _ind.INLocalRW even after a nonzero
            // error code.
            if (_ind.INLocalRW.NetMods.GetChanges() != null)
            {
                System.Data.DataSet DataLocalRW = _ind.INLocalRW.Copy();
                string[] dataTableNames = { "NetMods" };
                int iRtn = 0;
                using (DataVdb.UpdateIndexedTable utable = new DataVdb.UpdateIndexedTable(_ind.SysData + @"\INLocalRW.dat", DataLocalRW, dataTableNames[0]))
                {
                    iRtn = utable.Update(DataVdb.vdbDataLayer.IRPW, DataVdb.vdbDataLayer.OIRPW);
                }
                if (iRtn != 0)
                {
                    QUAMERACustomMessageBox.QUAMERAMessageBox.Show("An error occurred in saving the current module selected to the local database file." +
                                                            "  Please contact Support for assistance and provide the following error code: " + iRtn.ToString(), "Error Saving Changes",
                                                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                _ind.INLocalRW = (TypedDataSets.dsLocalRW)DataLocalRW;
            }
        }

        /// <summary>
        /// Runs each requested report in turn and sends its output to the given panel. More than
        /// one row makes it a batch run.
        /// </summary>
        private void AnalyzeReports_Report(System.Windows.Forms.Control _reportOptions, TypedDataSets.AnalyzeReportsData.ReportsToPrintDataTable _reportsToPrint)
        {
            bool bBatchRun = false;
            // The view-dialog setting carries from one report to the next: after each run it takes
            // the value that RTR ended with.
            bool bViewDlgOnce = false;

            if (_reportsToPrint.Count > 1)
                bBatchRun = true;
            else
                bBatchRun = false;

            foreach (TypedDataSets.AnalyzeReportsData.ReportsToPrintRow rptRow in _reportsToPrint)
            {
                SetReportRun RTR;
                TypedDataSets.AnalyzeReportsData.HdrDataTable Hdr;
                TypedDataSets.AnalyzeReportsData.HdrRow Hrow;
                System.Collections.Generic.List<string> headerData;

                // A ModNo of 0 is replaced, and the new value written back to the row. It becomes
                // the first NetMods module for the current file, or the first module in DMIModule
                // when the file has no NetMods rows.
                if (rptRow.ModNo == 0)
                {
                    if (_ind.INLocalRW.NetMods.Count > 0 && _ind.INLocalRW.NetMods.Select("Identifier=" + _IC.CurrentFileID.ToString()).Length > 0)
                        rptRow.ModNo = (int)_ind.INLocalRW.NetMods.Select("Identifier=" + _IC.CurrentFileID.ToString())[0]["ModNo"];
                    else
                        rptRow.ModNo = _IC.DMIModule.Module[0].ModNo;
                }
                RTR = new SetReportRun(_IC.MainFrm);
                RTR.BatchRun = bBatchRun;
                RTR.ViewDialogOnce = bViewDlgOnce;
                RTR.ReleaseString = _ind.ExecutingAssemblyVersion;
                // The header row is the first row of RTR's header table after GetHdrTable.
                // GetReportDataUtil receives it and the row is read back from RptFlds after
                // GetData.
                RTR.GetHdrTable();
                Hdr = RTR.dtHdr;
                Hrow = (TypedDataSets.AnalyzeReportsData.HdrRow)Hdr.Rows[0];
                headerData = new System.Collections.Generic.List<string>();

                using (GetReportDataUtil RU = new GetReportDataUtil(ReportRequester.AnalyzeReports, _IC))
                {
                    RU.RptFlds = Hrow;
                    RU.Caller = _IC.MultiModuleProcessing;
                    RU.RepNo = rptRow.RepNo;
                    RU.ModNo = rptRow.ModNo;
                    RU.NettingOn = _IC.MultiModuleProcessing.NettingOn;
                    RU.Comments = _IC.AnalyzeReports.IncludeComments;
                    RU.PrintParams = _IC.AnalyzeReports.IncludeRunParams;
                    RU.Consolidate = _IC.AnalyzeReports.PrintConsolidated;
                    RU.JurCD = _IC.MultiModuleSelection.SelectedJurCD;
                    RU.SelJur = _IC.MultiModuleSelection.SelectedJurisdiction;
                    RU.ShowSort = _IC.AnalyzeReports.SubFactors;

                    // A null detail table skips this report: continue leaves the using block,
                    // which disposes RU, and moves on to the next row.
                    RTR.dtDet = RU.GetData();

                    if (RTR.dtDet == null)
                        continue;

                    Hrow = RU.RptFlds;

                    // The title comes from the report list by RepNo, and the file path is the
                    // application root plus the name SetReportName returns.
                    RTR.ReportTitle = _ind.StaticINData.ReportList.FindByRepRec(rptRow.RepNo).RepName;
                    RTR.ReportFileName = _ind.Root + "\\" + RU.SetReportName(rptRow.RepNo);

                    // The options control must be a Panel; any other control type makes this cast
                    // throw.
                    RTR.ReportOutPanel = (System.Windows.Forms.Panel)_reportOptions;

                    if (rptRow.RepNo == 102)
                        RTR.SetCopyRight = ReportingUtils.ReportCopyright.InterestNet;
                    if (rptRow.RepNo == 490)
                        RTR.SetCopyRight = ReportingUtils.ReportCopyright.InterestNetCanadaLap;
                    if (rptRow.RepNo == 220)
                        RTR.SetCopyRight = ReportingUtils.ReportCopyright.InterestNet;
                    if (rptRow.RepNo == 222)
                        RTR.SetCopyRight = ReportingUtils.ReportCopyright.InterestNet;
                    if (rptRow.RepNo == 510)
                        RTR.SetCopyRight = ReportingUtils.ReportCopyright.InterestNet;
                    if (rptRow.RepNo == 530)
                        RTR.SetCopyRight = ReportingUtils.ReportCopyright.InterestNet;
                    if (rptRow.RepNo == 104)
                        RTR.SetCopyRight = ReportingUtils.ReportCopyright.InterestNet;
                    if (rptRow.RepNo == 1)
                        RTR.SetCopyRight = ReportingUtils.ReportCopyright.InterestNet;
                    if (rptRow.RepNo == 2010)
                        RTR.SetCopyRight = ReportingUtils.ReportCopyright.InterestNetUSAandLAP;
                    if (rptRow.RepNo == 1001)
                        RTR.SetCopyRight = ReportingUtils.ReportCopyright.InterestNetUSAandLAP;

                    RTR.RunReport();

                    // A cancel during a batch disposes this run and stops all remaining reports.
                    if (RTR.BatchCancel == true)
                    {
                        RTR.Dispose();
                        break;
                    }
                    bViewDlgOnce = RTR.ViewDialogOnce;
                }
                RTR.Dispose();
                RTR = null;
                Hrow = null;
            }
        }

        /// <summary>
        /// Runs the restricted-modules report from the restrictions control's ModPairs for the
        /// selected jurisdiction and sends output to the given panel.
        /// </summary>
        private void RestrictedModuleRng_RestrictedModulesReport(System.Windows.Forms.Control pnlOpt)
        {
            SetReportRun RTR = new SetReportRun(_IC.MainFrm);
            RTR.ReleaseString = _ind.ExecutingAssemblyVersion;
            RTR.GetHdrTable();
            TypedDataSets.AnalyzeReportsData.HdrDataTable Hdr = RTR.dtHdr;
            TypedDataSets.AnalyzeReportsData.HdrRow Hrow = (TypedDataSets.AnalyzeReportsData.HdrRow)Hdr.Rows[0];
            System.Collections.Generic.List<string> headerData = new System.Collections.Generic.List<string>();

            using (RestrictedModRpt RRU = new RestrictedModRpt(_IC.RestrictedModuleRng.ModPairs, _IC,
                                                                    headerData,
                                                                    _IC.CurrentDataFile.FilePath, _IC.MultiModuleSelection.SelectedJurisdiction))
            {
                RRU.RptFlds = Hrow;

                // The detail table is taken from GetReport while the helper is still alive and is
                // renamed "1" before the report runs.
                RTR.dtDet = RRU.GetReport();
                RTR.dtDet.TableName = "1";

                Hrow = RRU.RptFlds;
            }

            // The title is read from the header row as RestrictedModRpt left it; the report file
            // name is fixed.
            RTR.ReportTitle = Hrow.RptTitle;
            RTR.ReportFileName = _ind.Root + "\\" + "rpt_restrictmods.rpt";
            RTR.ReportOutPanel = (System.Windows.Forms.Panel)pnlOpt;
            RTR.SetCopyRight = ReportingUtils.ReportCopyright.InterestNetRestrictedMods;
            RTR.RunReport();
            RTR.Dispose();
        }
    }
}
