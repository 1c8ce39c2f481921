/*
 * Wires up and drives three pages shown in the main form's right panel: master-file import, module
 * import and Easy Interest. It also imports single E48 and B48 files. Each Initialization method
 * creates a parent control, docks it hidden into pnlRight, copies its child controls into _IC
 * properties and subscribes their events to handlers here; the matching Load method then
 * configures those children, so Initialization must run first. Import handlers run an
 * ImportExportModules instance, turn its integer return code into a message, and resync custom
 * interest tables on success. Easy Interest handlers compute with ComputeResults, save changed
 * datasets through vdbDataLayer.SaveDataChanges, convert the file to a standard file and build
 * reports, while Closing handlers save defaults and clear the _IC references the pages share.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Linq;

using DMICustomMessageBox;

using FarPoint.Win.Spread.CellType;

using DataVdb;



using TypedDataSets;

using Microsoft.Win32;

using INDB = InterestNetSingleton;

namespace InterestNet
{
    public sealed partial class FormNav
    {
        #region ImportIDRSMasterFile page
        #region Initialization
        /// <summary>
        /// Builds the master-file import page. A new parent is docked hidden into pnlRight, and its
        /// three child controls are copied into _IC and bound to this form's handlers.
        /// ImportIDRSMasterLoad dereferences these _IC references, so this must run before it.
        /// </summary>
        private void ImportIDRSMasterFileInitialization()
        {
            _IC.ParentImportIDRSMasterFile = null;

            _IC.ParentImportIDRSMasterFile = new ImportIDRSMasterFileParent();
            _IC.ParentImportIDRSMasterFile.Closing += new ControlTemplate.ParentClosingDlgt(ParentImportIDRSMasterFile_Closing);
            _IC.ParentImportIDRSMasterFile.Location = new System.Drawing.Point(0, 0);
            _IC.ParentImportIDRSMasterFile.Dock = DockStyle.Fill;
            _IC.ParentImportIDRSMasterFile.Visible = false;
            _IC.MainFrm.pnlRight.Controls.Add(_IC.ParentImportIDRSMasterFile);

            _IC.ImportPDMIFileDef = null;
            _IC.ImportPDMIFileDef = _IC.ParentImportIDRSMasterFile.importPDMIFileDef;
            _IC.ImportPDMIFileDef.enableProcessing += new ImportPDMIFileDefCtrl.EnableProcessingDlgt(ImportPDMIFileDef_enableProcessing);
            _IC.ImportPDMIFileDef.destinationChange += new ImportPDMIFileDefCtrl.DestinationChangeDlgt(ImportPDMIMasterProcess_destinationChange);

            _IC.ImportIRSQueryDef = null;
            _IC.ImportIRSQueryDef = _IC.ParentImportIDRSMasterFile.importIRSQueryDef;
            _IC.ImportIRSQueryDef.enableProcess += new ImportIRSQueryDefCtrl.EnableProcessDlgt(ImportIRSQueryDef_enableProcess);

            _IC.ImportPDMIMasterProcess = null;
            _IC.ImportPDMIMasterProcess = _IC.ParentImportIDRSMasterFile.importPDMIMasterProcess;
            _IC.ImportPDMIMasterProcess.process += new ImportPDMIMasterProcessCtrl.ProcessDlgt(ImportPDMIMasterProcess_process);
            _IC.ImportPDMIMasterProcess.showHelpDoc += new ImportPDMIMasterProcessCtrl.ShowHelpDocDlgt(ImportPDMIMasterProcess_showHelpDoc);
            _IC.ImportPDMIMasterProcess.closeAndOpenSingleMod += new ImportPDMIMasterProcessCtrl.CloseAndOpenSingleModDlgt(ImportPDMIMasterProcess_closeAndOpenSingleMod);
        }//ImportIDRSMasterFileInitialization
        #endregion

        #region Load/Refresh
        /// <summary>
        /// Configures the master-file page from the user's feature set. Feature 102 or 104 shows
        /// the middle panel and splitter, hides the path field and loads both the query and process
        /// controls. Otherwise the extra controls are hidden and only the process control is
        /// loaded.
        /// </summary>
        private void ImportIDRSMasterLoad()
        {
            // Processing starts disabled on every load, whichever branch runs below.
            _IC.ImportPDMIMasterProcess.EnableProcessButton = false;
            // The child controls get _IC before LoadControl is called on them below.
            _IC.ImportPDMIFileDef.IC = _IC;
            _IC.ImportPDMIMasterProcess.IC = _IC;

            //First we are going to determine if this is a secret feature, if there are secret features unavailable
            //in the InterestNewtWorkData row for this user, or if this is a regular control that just needs to be shown
            if (_ind.Features.Contains(102) || _ind.Features.Contains(104))
            {
                _IC.ImportIRSQueryDef.IC = _IC;

                //if they are telling the program that this is a secret feature then show the extra controls
                _IC.ParentImportIDRSMasterFile.pnlMidTop.Visible = true;
                _IC.ParentImportIDRSMasterFile.spltrMiddle.Visible = true;

                //set the properties on the controls to enable showing review code, id, irs query, enable fields in the parent container
                _IC.ImportPDMIFileDef.EnableFileFields = true;
                _IC.ImportPDMIFileDef.PDMIPathVisible = false;
                _IC.ImportPDMIMasterProcess.ShowIRSControls = true;
                // Development options need feature 104; a user with only 102 gets the extended
                // controls without them.
                if (_ind.Features.Contains(104))
                {
                    _IC.ImportPDMIMasterProcess.ShowDevelopmentOptions = true;
                }
                else
                {
                    _IC.ImportPDMIMasterProcess.ShowDevelopmentOptions = false;
                }
                _IC.ImportPDMIMasterProcess.ShowExportRaw = true;

                //assign the tax ids to the irs query def control so that we have a list of all the ids in the company
                List<string> taxIds = new List<string>();
                if (_IC.DMIModule != null)
                {
                    foreach (dsModule.ModuleRow r in _IC.DMIModule.Module)
                    {
                        if (!taxIds.Contains(r.IDNo))
                        {
                            taxIds.Add(r.IDNo);
                        }
                    }
                }

                // TaxIds and TaxTypes are assigned before LoadControl is called on the query
                // control.
                _IC.ImportIRSQueryDef.TaxIds = taxIds;
                _IC.ImportIRSQueryDef.TaxTypes = _ind.StaticINData.TaxType;


                //load the controls now that when the indiviual .dat files used for inserts are checked then
                //the pnlCustImp will be visible because ImportIRSQueryDef will be visible
                _IC.ImportIRSQueryDef.LoadControl();
                _IC.ImportPDMIMasterProcess.LoadControl();

            }
            else //the previous logic shows the bulk of the controls that show now that these are secret features compony wide, this is standard functionality so hide the extra controls
            {
                //first hide the secret controls and set these properties so that it doesn't try pulling irs import files so that the startup time is as fast as possible
                _IC.ParentImportIDRSMasterFile.pnlMidTop.Visible = false;
                _IC.ParentImportIDRSMasterFile.spltrMiddle.Visible = false;
                // Unlike the extended branch, the path field stays visible. ShowDevelopmentOptions
                // is not set here, so it keeps whatever value it already had.
                _IC.ImportPDMIFileDef.EnableFileFields = true;
                _IC.ImportPDMIFileDef.PDMIPathVisible = true;
                _IC.ImportPDMIMasterProcess.ShowIRSControls = false;
                _IC.ImportPDMIMasterProcess.ShowExportRaw = false;

                //then load the control when the parent form loads form which this is called
                _IC.ImportPDMIMasterProcess.LoadControl();
            }
        }//ImportIDRSMasterLoad
        #endregion

        #region File I/O
        #region Import FIN48 Module File
        /// <summary>
        /// Lets the user pick one .E48 file and imports it; a cancelled dialog does nothing. Return
        /// code 0 shows a success message. Code -9 gets no message here because the import has
        /// already shown one. Any other code shows an error with the code and returns before the
        /// resync.
        /// </summary>
        private void ImportModulesFromE48File()
        {
            using (ImportExportModules import = new ImportExportModules())
            {
                OpenFileDialog openFile = new OpenFileDialog();
                openFile.AddExtension = true;
                openFile.CheckPathExists = true;
                openFile.CheckFileExists = true;
                openFile.DefaultExt = "E48";
                openFile.Filter = "DMI TPM InterestNet Export Files (*.E48)|*.E48";
                openFile.Title = "Open DMI TPM InterestNet Export File";
                DialogResult result = openFile.ShowDialog();

                if (result == DialogResult.OK)
                {
                    import.IC = _IC;
                    // IC must be set on the importer before ProcessE48Import runs.
                    Int32 e = import.ProcessE48Import(openFile.FileName);
                    if (e == 0)
                    {
                        DMIMessageBox.Show(_IC.MainFrm, "File: " + openFile.FileName + " successfully imported.");
                    }
                    else if (e != -9) //handle this error as a warning, but don't display message as it has already been displayed
                    {
                        DMIMessageBox.Show(_IC.MainFrm, "An error occurred importing file: " + openFile.FileName + ".  Error: " + e.ToString() + "  Please contact Support for assistance.", "FIN48 Import", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // Reached only for return codes 0 and -9.
                    SyncCustomInterestTables(false);
                }
            }
        }
        #endregion

        #region Import B-48 Module File
        /// <summary>
        /// Same flow as the E48 import, with more return codes. For example, -6 gives the
        /// settlement warning and -7 the nothing-imported warning, and both return without a
        /// resync. -9 shows nothing and falls through to the resync; any other nonzero code such as
        /// -1 shows the error and returns.
        /// </summary>
        private void ImportModulesFromB48File()
        {
            using (ImportExportModules import = new ImportExportModules())
            {
                OpenFileDialog openFile = new OpenFileDialog();
                openFile.AddExtension = true;
                openFile.CheckPathExists = true;
                openFile.CheckFileExists = true;
                openFile.DefaultExt = "B48";
                openFile.Filter = "DMI TPM InterestNet BaseCase Files (*.B48)|*.B48";
                openFile.Title = "Open DMI TPM InterestNet BaseCase File";
                DialogResult result = openFile.ShowDialog();

                if (result == DialogResult.OK)
                {
                    import.IC = _IC;
                    Int32 e = import.ProcessB48Import(openFile.FileName);
                    if (e == 0)
                    {
                        DMIMessageBox.Show(_IC.MainFrm, "File: " + openFile.FileName + " successfully imported.");
                    }
                    else
                    {
                        if (e == -6)
                        {
                            DMIMessageBox.Show(_IC.MainFrm, "TPM Settlement transactions exist in module(s) in the B48 file: \n\n     " + openFile.FileName + "  \n\nthat do not exist in the current data file.  Please check to make sure your current data file, and the .B48 file you selected, are correct.  No transactions have been imported.", "B48 Import", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        if (e == -7)
                        {
                            DMIMessageBox.Show(_IC.MainFrm, "No transactions were imported from the B48 file: \n\n     " + openFile.FileName + "  \n\nPlease check to make sure your current data file, and the .B48 file you selected, are correct.", "B48 Import", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        if (e != -9) //handle this error as a warning, but don't display message as it has already been displayed
                        {
                            DMIMessageBox.Show(_IC.MainFrm, "An error occurred importing transactions from the file: " + openFile.FileName + ".  Error: " + e.ToString() + "  Please contact Support for assistance.", "B48 Import", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                    SyncCustomInterestTables(false);
                }
            }
        }
        #endregion
        #endregion
        #endregion

        #region Import Module List
        /// <summary>
        /// Runs when a file is picked in the file list. It clears the selected module numbers and
        /// hands the selection control a copy of the file's module table, so edits there leave the
        /// file list's table untouched.
        /// </summary>
        private void ImportFileList_SelectFile(MultiModuleData.ModulesSelectDataTable moduleSelection)
        {
            _IC.ImportModuleSelection.SelectedModules = new List<int>();
            _IC.ImportModuleSelection.Modules = (MultiModuleData.ModulesSelectDataTable)moduleSelection.Copy();
            _IC.ImportModuleSelection.SetJurWidth = 130;
        }
        #endregion

        #region Import Module Selection
        /// <summary>
        /// Imports the chosen modules from the file selected in the file list into the current data
        /// file. Importing from the current file itself is refused by an exact string comparison of
        /// the two paths.
        /// </summary>
        private void ImportModuleSelection_processSelectedModules(List<int> selectedMods)
        {
            if (_IC.ImportFileList.SelectedFile.filePath == _IC.CurrentDataFile.FilePath)
            {
                DMIMessageBox.Show(_IC.MainFrm, "Importing modules from the currently selected file is not permitted.  Please select modules from a different file.", "File Selection Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Applies when the current file has nVersion 0 and the running program's NVersion is
            // above 0. On Yes, the file is stamped with nVersionId.DMIImport and FileInfo is saved
            // before the import runs, so the stamp stays on disk even if the import then fails.
            if (_IC.DMIGeneral.FileInfo[0].nVersion == 0 && _ind.NVersion > 0)
            {
                if (DMIMessageBox.Show(_IC.MainFrm, "This data file was created by InterestNet Free.  Importing module data will make this file inaccessible to InterestNet Free.  Do you wish to continue?", "Custom Interest Table Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return;
                }
                else
                {
                    _IC.DMIGeneral.FileInfo[0].nVersion = (int)nVersionId.DMIImport;
                    if (_IC.DMIGeneral.FileInfo.GetChanges() != null)
                    {
                        DataSet copyChanges = _IC.DMIGeneral;
                        DataSet updatedChanges = _IC.DMIGeneral;
                        // Both ref arguments point to the same DMIGeneral instance. A nonzero
                        // result aborts before any module data is imported.
                        Int32 k = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref copyChanges, ref updatedChanges, "FileInfo");
                        if (k != 0)
                        {
                            DMIMessageBox.Show(_IC.MainFrm, "An error occurred while updating the current data file.  Please contact Support.  Error code: " + k, "File Update Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }
            }
            using (ImportExportModules import = new ImportExportModules())
            {
                import.SelectedModules = selectedMods;
                import.IC = _IC;
                import.FileData = _IC.ImportFileList.SelectedFile;
                import.FileRelease = _IC.ImportFileList.SelectedFileRelease;
                // Return 0 continues to the refresh. -2 and -3 show nothing here, and -4 shows
                // only the open-first message. Any other nonzero code shows the generic error with
                // its number. Every nonzero code returns without a resync.
                Int32 r = import.ProcessModulesImport();
                if (r != 0)
                {
                    //The -2 and -3 errors have already been handled and don't need an additional message
                    if (r != -2 && r != -3 && r != -4)
                    {
                        DMIMessageBox.Show(_IC.MainFrm, "An error occurred importing modules.  Error Code: " + r + " Please contact Support for assistance.", "Import Module Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    if (r == -4)
                    {
                        DMIMessageBox.Show(_IC.MainFrm, "The selected file must be opened in InterestNet prior to being imported.", "Import Module", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    return;
                }

                // On success, the tables are resynced and the file list is reloaded. The current
                // file is then reselected by its name without extension and its file ID, so a path
                // ending in Q1.dat selects "Q1".
                SyncCustomInterestTables(false);

                _IC.ImportFileList.LoadControl();

                string fileName = System.IO.Path.GetFileNameWithoutExtension(_IC.CurrentDataFile.FilePath);
                _IC.ImportFileList.SetSelectedFile(fileName, _IC.CurrentFileID);
                DMIMessageBox.Show(_IC.MainFrm, "Import Successful.");
            }
        }

        /// <summary>
        /// Handler for the selection control's FilterMods event. The sender must be a
        /// MultModuleSelectionCtrl, or the cast throws. No jurisdiction filter is applied:
        /// currentJur is ignored and currentJurCD is always 0, so the result is every module row,
        /// sorted.
        /// </summary>
        private DataTable ImportModuleSelection_FilterMods(object sender, string currentJur, out Int32 currentJurCD)
        {
            MultModuleSelectionCtrl selectionCtrl = (MultModuleSelectionCtrl)sender;
            MultiModuleData.ModulesSelectDataTable distinctMods = new MultiModuleData.ModulesSelectDataTable();

            // AcceptChanges commits the sender's pending edits and drops its deleted rows, so the
            // CurrentRows view below sees every remaining row.
            selectionCtrl.Modules.AcceptChanges();
            // ToTable keeps every row of the view in its sort order of jurisdiction, ID, tax type,
            // period, description and status. Merge then copies them into the new typed table.
            distinctMods.Merge(new DataView(selectionCtrl.Modules, "", "Jurisdiction, IDNo, TaxType, Period, ModDesc, Status", DataViewRowState.CurrentRows).ToTable());
            currentJurCD = 0;

            return distinctMods.Copy();
        }
        #endregion

        /// <summary>
        /// Closing the file list sends the user back to the file selection page and marks that menu
        /// item as current.
        /// </summary>
        private void ImportModule_Close(object sender)
        {
            MainformMenu_SelectionClick("SELECTFILE");
            _IC.MainformMenu.SetCurrentItem = "SELECTFILE";
        }

        #region import Modules page
        #region Closing
        /// <summary>
        /// Clears the tracked top and mid-top controls and the two child references. After this,
        /// ImportModuleLoad would hit a null _IC.ImportFileList until ImportModulesInitialization
        /// runs again.
        /// </summary>
        private void ParentImportModules_Closing(object sender)
        {
            currentMidTopCtrl = null;
            currentTopCtrl = null;
            _IC.ImportFileList = null;
            _IC.ImportModuleSelection = null;
        }//ParentImportModules_Closing
        #endregion

        #region Initialization
        /// <summary>
        /// Builds the module import page the same way as the master-file page. It shares the
        /// ParentSingleModule_sizeControl sizing handler. The selection control is loaded once
        /// here, while the file list is loaded in ImportModuleLoad.
        /// </summary>
        private void ImportModulesInitialization()
        {
            _IC.ParentImportModules = null;

            _IC.ParentImportModules = new ImportModulesParent();
            _IC.ParentImportModules.Closing += new ControlTemplate.ParentClosingDlgt(ParentImportModules_Closing);
            _IC.ParentImportModules.sizeControl += new ControlTemplate.SizeControlDlgt(ParentSingleModule_sizeControl);
            _IC.ParentImportModules.Location = new System.Drawing.Point(0, 0);
            _IC.ParentImportModules.Dock = DockStyle.Fill;
            _IC.ParentImportModules.Visible = false;
            _IC.MainFrm.pnlRight.Controls.Add(_IC.ParentImportModules);
            
            _IC.ImportFileList = null;
            _IC.ImportFileList = _IC.ParentImportModules.ImportFileList;
            _IC.ImportFileList.Close += new ImportFileListCtrl.CloseDlgt(ImportModule_Close);
            _IC.ImportFileList.SelectFile += new ImportFileListCtrl.SelectFileDlgt(ImportFileList_SelectFile);

            _IC.ImportModuleSelection = null;
            _IC.ImportModuleSelection = _IC.ParentImportModules.ImportModuleSelection;
            _IC.ImportModuleSelection.LoadControl(_IC);
            _IC.ImportModuleSelection.FilterMods += new MultModuleSelectionCtrl.RefreshModList(ImportModuleSelection_FilterMods);
            _IC.ImportModuleSelection.processSelectedModules += new ImportModuleSelectionCtrl.ProcessSelectedModulesDlgt(ImportModuleSelection_processSelectedModules);
        }//ImportModulesInitialization
        #endregion

        #region Load/Refresh
        /// <summary>
        /// Gives the file list _IC, then loads it, on each visit to the page.
        /// </summary>
        private void ImportModuleLoad()
        {
            _IC.ImportFileList.IC = _IC;
            _IC.ImportFileList.LoadControl();
            _IC.ImportModuleSelection.SetJurWidth = 130;
        }//ImportModuleLoad
        #endregion
        #endregion

        #region Easy Interest page
        #region Process/Save
        /// <summary>
        /// Runs a quick calculation for the single Easy Interest module. An expired license stops
        /// before any computation. A nonzero Success marks the page unprocessed and clears its
        /// results; zero marks it processed and fills the four result boxes. The Processed flag is
        /// what EasyInterestReports_Report checks in its retry loop.
        /// </summary>
        private void EasyInterestTrans_process()
        {
            if (_ind.DateCurrent > _ind.DateExpiration)
            {
                DMIMessageBox.Show(_IC.MainFrm, "The license for this system has expired.  Please contact Support in order to obtain a valid system license.", "License Expired", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            using (ComputeResults rslt = new ComputeResults(_IC, _IC.DMIModule, _ind.StaticINData, _ind.JurInt, _ind.CustInt))
            {
                // Module number, run method, run-to date, jurisdiction and the quick transaction
                // and module data all come from the two Easy Interest controls.
                rslt.ModNo = _IC.EasyInterestModule.ModNo;
                rslt.CalcType = CalcTypes.QuickCalc;
                rslt.ClientNumber = _IC.CurrentFileID;
                rslt.ProgressBarOn = false;
                rslt.RunMethId = _IC.EasyInterestModule.RMNo;
                rslt.RunToDate = _IC.EasyInterestTrans.RunToDate;
                rslt.JurisdictionCode = _IC.EasyInterestModule.JurCD;
                rslt.Quick2Trans = _IC.EasyInterestTrans.CalcTrans;
                rslt.QuickModule = _IC.EasyInterestTrans.CalcModule;

                // Passed by ref into RunComps; this method does not read it afterwards.
                ArrayList calcDailyInts = null;

                rslt.RunComps(ref calcDailyInts, true);

                if (rslt.Success != 0)
                {
                    _IC.EasyInterestTrans.Processed = false;
                    _IC.EasyInterestTrans.ClearResults();
                    return;
                }

                _IC.EasyInterestTrans.Processed = true;
                _IC.EasyInterestTrans.FormatAmountsInTextBox(_IC.EasyInterestTrans.txtDeferralInterest, rslt.DefInt);
                _IC.EasyInterestTrans.FormatAmountsInTextBox(_IC.EasyInterestTrans.txtOverpayInterest, rslt.OverInt);
                _IC.EasyInterestTrans.FormatAmountsInTextBox(_IC.EasyInterestTrans.txtPrincipal, rslt.Principal);
                _IC.EasyInterestTrans.FormatAmountsInTextBox(_IC.EasyInterestTrans.txtTotal, rslt.NetResult);

            }

        }//EasyInterestTrans_process

        /// <summary>
        /// Saves the general and module datasets to filePath, each only when it has pending
        /// changes. A failed first save shows its code and does not stop the second.
        /// </summary>
        private void EasyInterestModule_saveEasyInterest(string filePath)
        {
            if (_IC.DMIGeneral.GetChanges() != null)
            {
                DataSet copyChanges = _IC.DMIGeneral;
                DataSet updatedChanges = _IC.DMIGeneral;
                Int32 d = vdbDataLayer.SaveDataChanges(filePath, ref copyChanges, ref updatedChanges);
                if (d != 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "Error saving data to file: " + d.ToString(), "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            if (_IC.DMIModule.GetChanges() != null)
            {
                DataSet copyChanges = _IC.DMIModule;
                DataSet updatedChanges = _IC.DMIGeneral;
                Int32 x = vdbDataLayer.SaveDataChanges(filePath, ref copyChanges, ref updatedChanges);
                if (x != 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "Error saving data to file: " + x.ToString(), "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }//EasyInterestModule_saveEasyInterest
        #endregion

        #region Closing
        /// <summary>
        /// Tracked controls are cleared first. If no file is loaded (DMIGeneral null), all saving
        /// is skipped. For an Easy Interest file, the run-to date, run method and module number go
        /// into the file's local defaults row and then into FileInfo. Then the page's data and
        /// control references are released.
        /// </summary>
        private void ParentEasyInterest_Closing(object sender)
        {
            currentMidTopCtrl = null;
            currentTopCtrl = null;

            //if there is not a data file loaded, then skip the remaining save processing.  This can occur if the
            //open file fails to load properly.
            if (_IC.DMIGeneral != null)
            {
                if (_IC.DMIGeneral.FileInfo[0].EasyInterestFile == 1)
                {
                    _ind.INLocalRW.FileDefaults.FindByIdentifier(_IC.CurrentFileID).RunToSingle = _IC.EasyInterestTrans.RunToDate;
                    _ind.INLocalRW.FileDefaults.FindByIdentifier(_IC.CurrentFileID).RMSingle = _IC.EasyInterestModule.RMNo;
                    _ind.INLocalRW.FileDefaults.FindByIdentifier(_IC.CurrentFileID).CurrModNo = _IC.EasyInterestModule.ModNo;
                    // The update works on a copy of the local dataset. The copy then replaces
                    // _ind.INLocalRW even when the update returned an error code.
                    DataSet copyLocalRW = _ind.INLocalRW.Copy();
                    using (UpdateIndexedTable updateLocalRW = new UpdateIndexedTable(_ind.SysData + "\\INLocalRW.dat", copyLocalRW, "FileDefaults"))
                    {
                        Int32 f = updateLocalRW.Update(vdbDataLayer.IRPW, vdbDataLayer.OIRPW);
                        if (f != 0)
                        {
                            DMIMessageBox.Show("An error occurred in saving the current module selected to the local database file.  Please contact Support for assistance and provide the following error code: " + f.ToString(), "Error Saving Changes", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        _ind.INLocalRW = (dsLocalRW)copyLocalRW;
                    }

                    // RunToMod is assigned only when it differs from the page's date. FileInfo is
                    // saved if it has any pending changes, including changes made elsewhere.
                    dsGeneral.FileInfoRow fileInfo = _IC.DMIGeneral.FileInfo[0];
                    if (fileInfo != null)
                    {
                        if (fileInfo.RunToMod != _IC.EasyInterestTrans.RunToDate)
                        {
                            fileInfo.RunToMod = _IC.EasyInterestTrans.RunToDate;
                        }

                        if (_IC.DMIGeneral.FileInfo.GetChanges() != null)
                        {
                            DataSet copyChanges = _IC.DMIGeneral;
                            DataSet updatedChanges = _IC.DMIGeneral;
                            Int32 d = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref copyChanges, ref updatedChanges);
                            if (d != 0)
                            {
                                DMIMessageBox.Show(_IC.MainFrm, "Error saving Run To Date and Module Count.  Error Code: " + d + "Call Support.", "Conversion Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                // This early return skips the disposal and clearing below, so the
                                // Easy Interest references stay set after a failed save.
                                return;
                            }
                        }
                    }
                }
            }
            // On every other path, the Easy Interest data is disposed and the three control
            // references are set to null.
            if (_IC.EasyInterestData != null)
            {
                _IC.EasyInterestData.Dispose();
            }
            _IC.EasyInterestModule = null;
            _IC.EasyInterestTrans = null;
            _IC.EasyInterestReports = null;
        }//ParentEasyInterest_Closing
        #endregion

        #region Convert to DMI version
        /// <summary>
        /// Converts the Easy Interest file to a standard file, working only on module number 1.
        /// Unsaved page edits are saved first, or the conversion is cancelled. Then the module gets
        /// a tax type, month and year, a TIN row is added if missing, and transaction types are
        /// derived. Module data is saved before the Easy Interest flag is cleared, and the page is
        /// finally swapped for the current data file control.
        /// </summary>
        private void EasyInterestReports_convertToStandardDMI()
        {
            if (_IC.EasyInterestModule != null && !_IC.EasyInterestModule.IsDisposed && _IC.EasyInterestModule.SaveEnabled == true)
            {
                DialogResult save = DMIMessageBox.Show(_IC.MainFrm, "Changes to Easy Interest Data must be saved prior to conversion.  Save now and continue?", "Unsaved Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (save != DialogResult.Yes)
                {
                    return;
                }
                // Calls the module control's save click handler directly, then turns off its save
                // and cancel buttons so the page no longer reports unsaved changes.
                _IC.EasyInterestModule.btnSave_Click(null, null);
                _IC.EasyInterestModule.SaveEnabled = false;
                _IC.EasyInterestModule.CancelEnabled = false;
            }

            dsModule.ModuleRow module = _IC.DMIModule.Module.FindByModNo(1);
            // Tax type rows for the module's jurisdiction are sorted by TaxType. JurCD 1 takes the
            // Sales tax type, and any other JurCD takes the lowest-numbered row. A DueMonth of 0
            // falls back to 3 months.
            DataRow[] taxTypeRows = _ind.StaticINData.TaxType.Select("JurCD=" + module.JurCD, "TaxType");
            TypedDataSets.StaticINData.TaxTypeRow taxType = null;
            if (taxTypeRows.Count() > 0)
            {
                if (module.JurCD != 1)
                {
                    taxType = (TypedDataSets.StaticINData.TaxTypeRow)taxTypeRows[0];
                }
                else
                {
                    taxType = _ind.StaticINData.TaxType.FindByTaxType((int)TpType.Sales);
                }
            }
            int taxMonth = taxType.DueMonth == 0 ? 3 : taxType.DueMonth;

            // Takes the earliest TxnDT among module 1's transactions. If there are none, or that
            // date is not positive, the current date is used.
            var txnRows = _IC.DMIModule.Transcript.Select("ModNo=1", "TxnDT");
            DateTime firstTxnDate = DateTime.MinValue;
            if (txnRows.Count() > 0)
            {
                dsModule.TranscriptRow firstTxn = (dsModule.TranscriptRow)txnRows[0];
                int intDate = firstTxn.TxnDT;
                if (intDate > 0)
                {
                    firstTxnDate = DataUtil.IntDateToDateTime(intDate);
                }
            }

            if (firstTxnDate == DateTime.MinValue)
            {
                firstTxnDate = DateTime.Now;
            }

            // The tax period is the first transaction date moved back by the due-month offset. A
            // first transaction in June with DueMonth 4 gives TaxMonth 2 in the same year. One in
            // February with the default 3 gives TaxMonth 11 of the previous year.
            DateTime taxDate = firstTxnDate.AddMonths(taxMonth * -1);

            module.TaxType = (Int16)taxType.TaxType;
            module.TaxMonth = (Int16)taxDate.Month;
            module.TaxYear = (Int16)taxDate.Year;

            // Adds a user-added TIN row named after the file when the module's IDNo has none, so
            // the converted module has a taxpayer entry.
            if (_IC.DMIModule.TIN.FindByIDNo(module.IDNo) == null)
            {
                dsModule.TINRow newTIN = _IC.DMIModule.TIN.NewTINRow();
                newTIN.IDNo = module.IDNo;
                newTIN.TPName = _IC.DMIGeneral.FileInfo[0].FileName;
                newTIN.UserAdded = 1;
                _IC.DMIModule.TIN.AddTINRow(newTIN);
            }

            // Each module 1 transaction copies TranType, SuspCD and ReduceGATT from its tran code;
            // unknown codes are left as they are. When GATT is on with method 1, and the code's
            // TranType is not 80 and its GATTWD is 1 or Both, the type is then overridden to
            // Payment.
            foreach (DataRow txn in _IC.DMIModule.Transcript.Select("ModNo=1"))
            {
                dsModule.TranscriptRow txnRow = (dsModule.TranscriptRow)txn;

                TypedDataSets.StaticINData.TranCodeRow tranCode = _ind.StaticINData.TranCode.FindByTranCD((Int16)txnRow.TranCD);
                if (tranCode != null)
                {
                    txnRow.TranType = tranCode.TranType;
                    txnRow.SuspCD = tranCode.SuspCD;
                    txnRow.ReduceGATT = tranCode.GATTWD;
                }

                if (tranCode != null && module.GattOn == (int)CalcOnSw.On && module.GattMeth == 1 && tranCode.TranType != 80)
                {
                    if (tranCode.GATTWD == 1 || tranCode.GATTWD == (int)GattRedType.Both)
                    {
                        txnRow.TranType = (int)TranType.Payment;
                    }
                }
            }

            // Module data is saved first. If that fails, the return below leaves EasyInterestFile
            // at 1, so the file is still an Easy Interest file.
            DataSet copyChanges = _IC.DMIModule;
            DataSet updatedChanges = _IC.DMIGeneral;
            Int32 e = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref copyChanges, ref updatedChanges);
            if (e != 0)
            {
                DMIMessageBox.Show(_IC.MainFrm, "Error converting Easy Interest module data.  Error Code: " + e.ToString() + "Call Support.", "Conversion Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Only after the module save succeeds is the flag cleared and the general dataset
            // saved, again reusing DMIGeneral as updatedChanges.
            _IC.DMIGeneral.FileInfo[0].EasyInterestFile = 0;
            copyChanges = _IC.DMIGeneral;
            e = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref copyChanges, ref updatedChanges);
            if (e != 0)
            {
                DMIMessageBox.Show(_IC.MainFrm, "Error converting Easy Interest file to standard file.  Error Code: " + e.ToString() + "Call Support.", "Conversion Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Int32 retCode = 0;
            string dataFilePath = _IC.CurrentDataFile.FilePath;
            // Opens the converted file in a top-level window. The menu is switched out of Easy
            // Interest mode only when NVersion is above 0.
            Mainform2.CreateTopLevelWindow(ref dataFilePath, true, _IC.MainFrm, out retCode);
            if (_ind.NVersion > 0)
            {
                _IC.MainformMenu.SetForEasyInterest(false);
            }
            _IC.MainformMenu.SetCurrentItem = "none";
            // Replaces the shown page with the current data file control, unless that control is
            // already shown or the page is gone.
            if (currentParent != null && !currentParent.IsDisposed && !(currentParent is CurrentDataFileCtrl))
            {
                currentParent.Dispose();
                currentParent = _IC.CurrentDataFile;
                currentParent.Visible = true;
                _IC.CurrentDataFile.IND = _ind;
            }
        }//EasyInterestReports_convertToStandardDMI
        #endregion

        #region Reports
        /// <summary>
        /// Builds and runs one Easy Interest report into the given options panel. The header
        /// table's first row supplies the report fields, and GetReportDataUtil is configured with
        /// the module, jurisdiction and sort settings before data is fetched.
        /// </summary>
        private void EasyInterestReports_Report(Control _reportOptions, int repNo)
        {
            SetReportRun reports = new SetReportRun(_IC.MainFrm);
            reports.ReleaseString = _ind.ExecutingAssemblyVersion;
            reports.GetHdrTable();
            AnalyzeReportsData.HdrDataTable hdrTable = reports.dtHdr;
            AnalyzeReportsData.HdrRow r = (AnalyzeReportsData.HdrRow)hdrTable.Rows[0];

            using (GetReportDataUtil getData = new GetReportDataUtil(ReportRequester.EasyInterest, _IC))
            {
                getData.Caller = _IC.ParentEasyInterest.pnlMidTop.Controls[0];
                getData.RptFlds = r;
                getData.RepNo = repNo;
                getData.ModNo = _IC.EasyInterestModule.ModNo;
                getData.PrintParams = true;
                getData.JurCD = _IC.EasyInterestModule.JurCD;
                getData.SelJur = _ind.JurInt.JurisDef.FindByJurCD((Int16)_IC.EasyInterestModule.JurCD).sDesc;
                getData.ShowSort = _IC.EasyInterestReports.ShowSortOn;

                // If no data comes back and the page is unprocessed, processing runs and the fetch
                // is retried while Processed stays true. Null data then a successful process loops
                // and fetches again. A failed process ends the loop, and the check below returns.
                // Null data on an already processed page breaks out and the report still runs.
                do
                {
                    reports.dtDet = getData.GetData();
                    if (reports.dtDet == null && _IC.EasyInterestTrans.Processed == false)
                    {
                        _IC.EasyInterestTrans.btnProcess_Click(null, null);
                    }
                    else
                    {
                        break;
                    }
                } while (_IC.EasyInterestTrans.Processed == true);

                if (reports.dtDet == null && _IC.EasyInterestTrans.Processed == false)
                {
                    return;
                }

                // The title is taken from getData.RptFlds after GetData has run, not from the
                // header row read earlier.
                r = getData.RptFlds;

                // IRSAccuralsReport uses Cpr2002 and the other four listed reports use Cpr1999.
                // Any other report number leaves SetCopyRight unchanged.
                if (repNo == (int)Report.InterestTransactionListing)
                {
                    reports.SetCopyRight = ReportingUtils.ReportCopyright.Cpr1999;   // Copyright Info
                }
                if (repNo == (int)Report.InterestTransactionDetail)
                {
                    reports.SetCopyRight = ReportingUtils.ReportCopyright.Cpr1999;   // Copyright Info
                }
                if (repNo == (int)Report.IRSAccuralsReport)
                {
                    reports.SetCopyRight = ReportingUtils.ReportCopyright.Cpr2002;   // Copyright Info
                }
                if (repNo == (int)Report.QuickInterestCalculations)
                {
                    reports.SetCopyRight = ReportingUtils.ReportCopyright.Cpr1999;
                }
                if (repNo == (int)Report.PenaltyInterestModuleDebugSingle)
                {
                    reports.SetCopyRight = ReportingUtils.ReportCopyright.Cpr1999;
                }

                reports.ReportTitle = r.RptTitle;
                // The output file is the name from SetReportName placed under _ind.Root.
                reports.ReportFileName = _ind.Root + "\\" + getData.SetReportName(repNo);
                reports.ReportOutPanel = (Panel)_reportOptions;
            }
            // The report runs after getData has been disposed by the using block, and reports is
            // disposed only if RunReport returns normally.
            reports.RunReport();
            reports.Dispose();
        }//EasyInterestReports_Report
        #endregion
        #endregion
    }
}
