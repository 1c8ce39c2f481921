/*
 * Builds and wires the module export, prior-netting import and PDMI or master-file import screens
 * inside FormNav, and reacts to their events. Each Initialization method creates a hidden parent
 * control docked into the main form's right panel, stores its child controls in _IC and subscribes
 * the handlers here. The matching Closing handler drops those references again. Load methods fill
 * the selection controls with typed ModulesSelect rows built from the current module data. Enable
 * handlers recompute whether processing may start, partly from the shared fields fileNameEntered
 * and validPDMIPath, and process handlers hand the screen's settings to an import or export worker
 * and report its integer result code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using DataVdb;
using DMICustomMessageBox;

namespace InterestNet
{
    public sealed partial class FormNav
    {
        /// <summary>
        /// Fills the export selection control for the base-case screen from the current file's
        /// modules, resets the selection to an empty list and leaves processing disabled. Unlike
        /// ExportModuleLoad it applies no feature check and lists only module rows that match the
        /// ModDesc filter expression.
        /// </summary>
        private void ExportF48BaseCaseLoad()
        {
            List<int> ModuleSelection = new List<int>();
            // A fresh empty list replaces any earlier selection, so nothing is preselected after a
            // reload.
            _IC.ExportModuleSelect.SelectedModules = ModuleSelection;
            TypedDataSets.MultiModuleData.ModulesSelectDataTable selectionTable = new TypedDataSets.MultiModuleData.ModulesSelectDataTable();

            // DataTable.Select returns plain DataRow objects, so each one is cast back to the
            // typed module row to read its columns.
            foreach (DataRow row in _IC.DMIModule.Module.Select("ModDesc=''"))
            {
                var r = (TypedDataSets.dsModule.ModuleRow)row;
                var newRow = selectionTable.NewModulesSelectRow();
                newRow.ModNo = r.ModNo;
                // The stored integer flag becomes the checkbox value: 1 gives true, and any other
                // value, including 0, gives false.
                newRow.ViewSel = r.ViewSel == 1 ? true : false;
                // Jurisdiction and tax type codes are replaced by their descriptions from the
                // lookup tables, so the grid shows text rather than codes.
                newRow.Jurisdiction = _ind.JurInt.JurisDef.FindByJurCD(r.JurCD).sDesc;
                newRow.IDNo = r.IDNo;
                newRow.TaxType = _ind.StaticINData.TaxType.FindByTaxType(r.TaxType).sDesc;
                // Year and month are zero-padded and joined, so TaxYear 12 with TaxMonth 3 gives
                // "0012/03". The padding keeps a text sort on Period in numeric order for years of
                // up to four digits.
                newRow.Period = r.TaxYear.ToString().PadLeft(4, '0') + "/" + r.TaxMonth.ToString().PadLeft(2, '0');
                newRow.ModDesc = r.ModDesc;
                // A row whose TxnSOL is 1 shows the fixed TxnSOLDesc text in place of its
                // ModStatus description.
                newRow.Status = r.TxnSOL == 1 ? _ind.TxnSOLDesc : _ind.StaticINData.ModStatus.FindByModStat(r.ModStatus).StatDesc;
                // Two flags are folded into one text column; for example, GattOn 1 and HotOn 0
                // give "GATT ON/LCU OFF".
                newRow.GattLcu = (r.GattOn == 1 ? "GATT ON" : "GATT OFF") + "/" + (r.HotOn == 1 ? "LCU ON" : "LCU OFF");
                selectionTable.AddModulesSelectRow(newRow);
            }

            // Committing the added rows marks them Unchanged before the table is copied into the
            // control.
            selectionTable.AcceptChanges();

            // The control receives a copy, so later edits made there do not change selectionTable.
            _IC.ExportModuleSelect.Modules = (TypedDataSets.MultiModuleData.ModulesSelectDataTable)selectionTable.Copy();
            _IC.ExportModuleSelect.SetJurWidth = 140;

            // The base-case screen starts with processing turned off, whatever the selection
            // holds.
            _IC.ExportF48BaseCaseProcessing.EnableProcessing = false;
        }
        /// <summary>
        /// Handles the processing control's processExport event. It copies the file definition and
        /// the selected modules into a new export worker, runs the worker and reports the outcome.
        /// A result of 0 means success; any other value is shown to the user as an error code
        /// together with ExportFilePath.
        /// </summary>
        private void ExportModuleProcessing_processExport()
        {
            // The using block disposes the worker whether the export succeeds, fails or throws.
            using (ImportExportModules moduleExport = new ImportExportModules())
            {
                moduleExport.IC = _IC;
                // LoadChanges runs before any file-definition property is read, so every value
                // copied below is taken after that call.
                _IC.ExportModuleFileDef.LoadChanges();
                moduleExport.FileName = _IC.ExportModuleFileDef.FileName;
                moduleExport.NVersion = _IC.ExportModuleFileDef.NVersion;
                moduleExport.ClienName = _IC.ExportModuleFileDef.ClienName;
                moduleExport.UserInit = _IC.ExportModuleFileDef.UserInit;
                moduleExport.UserName = _IC.ExportModuleFileDef.UserName;
                moduleExport.UserOffice = _IC.ExportModuleFileDef.UserOffice;
                moduleExport.UserComments = _IC.ExportModuleFileDef.UserComments;
                // ModulesSelected comes from the selection control, while PurgeComments and
                // DeleteModulesFromCurrent come from the processing control's options.
                moduleExport.SelectedModules = _IC.ExportModuleSelect.ModulesSelected;
                moduleExport.RemoveCommentsFromExport = _IC.ExportModuleProcessing.PurgeComments;
                moduleExport.RemoveExportModulesFromCurrent = _IC.ExportModuleProcessing.DeleteModulesFromCurrent;
                int result = moduleExport.ProcessModulesExport();
                if (result == 0)
                {
                    // The list is rebuilt after success because the worker may have removed the
                    // exported modules from the current file when DeleteModulesFromCurrent was
                    // set.
                    ExportModuleLoad();
                    DMIMessageBox.Show(_IC.MainFrm, "File: " + moduleExport.ExportFilePath + " has been exported successfully.", "Module Export");
                }
                else
                    DMIMessageBox.Show(_IC.MainFrm, "An error occurred creating the file: " + moduleExport.ExportFilePath + " Error code: " + result + "  Please call Support for assistance.", "Module Export", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Handles the file definition's enableProcessing event. Processing is allowed only when
        /// the file name box has text and at least one module is selected for export; an empty name
        /// or an empty selection turns it off again.
        /// </summary>
        private void ExportModuleFileDef_enableProcessing()
        {
            if (_IC.ExportModuleFileDef.txtFileName.Text.Length > 0 && _IC.ExportModuleSelect.SelectedExportModules.Count > 0)
            {
                _IC.ExportModuleProcessing.EnableProcessing = true;
            }
            else
            {
                _IC.ExportModuleProcessing.EnableProcessing = false;
            }
        }
        /// <summary>
        /// Handles the selection control's checkToEnableProcess event. Ready comes from that
        /// control, and a non-empty file name is still required, so both enable handlers apply the
        /// same rule from either side.
        /// </summary>
        private void ExportModuleSelect_checkToEnableProcess(bool Ready)
        {
            if (Ready && _IC.ExportModuleFileDef.txtFileName.Text.Length > 0)
            {
                _IC.ExportModuleProcessing.EnableProcessing = true;
            }
            else
            {
                _IC.ExportModuleProcessing.EnableProcessing = false;
            }
        }
        /// <summary>
        /// Supplies the export selection control with the rows it should show. It sorts a copy of
        /// the control's modules by jurisdiction, ID, tax type, period, description and status,
        /// then keeps rows according to the ViewModules mode. ViewAll keeps every row, ViewSel
        /// keeps only checked rows and ViewUnSel keeps only unchecked ones; any other mode yields
        /// an empty table.
        /// </summary>
        private DataTable ExportModuleSelect_FilterMods(object sender, string currentJur, out int currentJurCD)
        {
            // currentJurCD is always returned as 0 from this handler.
            currentJurCD = 0;
            MultModuleSelectionCtrl exportModuleSelect = (MultModuleSelectionCtrl)sender;
            // Working on a copy leaves the control's own table and its row states untouched while
            // sorting.
            TypedDataSets.MultiModuleData.ModulesSelectDataTable currentsortedTable = (TypedDataSets.MultiModuleData.ModulesSelectDataTable)exportModuleSelect.Modules.Copy();
            TypedDataSets.MultiModuleData.ModulesSelectDataTable filteredTable = new TypedDataSets.MultiModuleData.ModulesSelectDataTable();
            string sortExpression = "Jurisdiction, IDNo, TaxType, Period, ModDesc, Status";

            // An empty filter combined with the sort expression returns all rows in sorted order,
            // so the filtered table is built in that order.
            foreach (DataRow row in currentsortedTable.Select("", sortExpression))
            {
                var r = (TypedDataSets.MultiModuleData.ModulesSelectRow)row;
                if (_IC.ExportModuleSelect.ViewModules == ViewMods.ViewAll)
                {
                    // ImportRow copies the row together with its current row state and original
                    // values.
                    filteredTable.ImportRow(r);
                }
                else if (_IC.ExportModuleSelect.ViewModules == ViewMods.ViewSel && r.ViewSel == true)
                {
                    // For the two filtered modes, new rows are built field by field and stay in
                    // the Added state until the final commit.
                    TypedDataSets.MultiModuleData.ModulesSelectRow newRow = filteredTable.NewModulesSelectRow();
                    newRow.ModNo = r.ModNo;
                    newRow.ViewSel = r.ViewSel;
                    newRow.Jurisdiction = r.Jurisdiction;
                    newRow.IDNo = r.IDNo;
                    newRow.TaxType = r.TaxType;
                    newRow.Period = r.Period;
                    newRow.ModDesc = r.ModDesc;
                    newRow.Status = r.Status;
                    newRow.GattLcu = r.GattLcu;
                    filteredTable.AddModulesSelectRow(newRow);
                }
                else if (_IC.ExportModuleSelect.ViewModules == ViewMods.ViewUnSel && r.ViewSel == false)
                {
                    TypedDataSets.MultiModuleData.ModulesSelectRow newRow = filteredTable.NewModulesSelectRow();
                    newRow.ModNo = r.ModNo;
                    newRow.ViewSel = r.ViewSel;
                    newRow.Jurisdiction = r.Jurisdiction;
                    newRow.IDNo = r.IDNo;
                    newRow.TaxType = r.TaxType;
                    newRow.Period = r.Period;
                    newRow.ModDesc = r.ModDesc;
                    newRow.Status = r.Status;
                    newRow.GattLcu = r.GattLcu;
                    filteredTable.AddModulesSelectRow(newRow);
                }
            }
            // Committing leaves every returned row Unchanged, whichever branch added it.
            filteredTable.AcceptChanges();
            return filteredTable;
        }
        /// <summary>
        /// Handles the export parent's Closing event. Clearing the top-control fields and the three
        /// _IC child references means ExportModulesInitialization must run again before any handler
        /// here touches those controls.
        /// </summary>
        private void ParentExportModules_Closing(object sender)
        {
            currentMidTopCtrl = null;
            currentTopCtrl = null;
            _IC.ExportModuleFileDef = null;
            _IC.ExportModuleSelect = null;
            _IC.ExportModuleProcessing = null;
        }
        /// <summary>
        /// Builds the export screen. A new parent control is created hidden, docked to fill the
        /// main form's right panel and added to it; its three child controls are then stored in
        /// _IC, and their events are tied to the handlers in this file. It must run before
        /// ExportModuleLoad or ExportF48BaseCaseLoad, because both read _IC.ExportModuleSelect.
        /// </summary>
        private void ExportModulesInitialization()
        {
            _IC.ParentExportModules = null;
            _IC.ParentExportModules = new ExportModulesParent();
            _IC.ParentExportModules.Closing += ParentExportModules_Closing;
            // Sizing reuses the single-module screen's handler.
            _IC.ParentExportModules.sizeControl += ParentSingleModule_sizeControl;
            _IC.ParentExportModules.Location = new Point(0, 0);
            _IC.ParentExportModules.Dock = DockStyle.Fill;
            _IC.ParentExportModules.Visible = false;
            _IC.MainFrm.pnlRight.Controls.Add((Control)_IC.ParentExportModules);

            _IC.ExportModuleSelect = null;
            _IC.ExportModuleSelect = _IC.ParentExportModules.exportModuleSelect;
            // LoadControl receives _IC before any handler is subscribed, so events raised during
            // LoadControl do not reach the handlers below.
            _IC.ExportModuleSelect.LoadControl(_IC);
            _IC.ExportModuleSelect.FilterMods += ExportModuleSelect_FilterMods;
            _IC.ExportModuleSelect.checkToEnableProcess += ExportModuleSelect_checkToEnableProcess;

            _IC.ExportModuleProcessing = null;
            _IC.ExportModuleProcessing = _IC.ParentExportModules.exportModuleProcessing;
            _IC.ExportModuleProcessing.processExport += ExportModuleProcessing_processExport;

            _IC.ExportModuleFileDef = null;
            _IC.ExportModuleFileDef = _IC.ParentExportModules.exportModuleFileDef;
            _IC.ExportModuleFileDef.enableProcessing += ExportModuleFileDef_enableProcessing;
        }
        /// <summary>
        /// Fills the export selection control from the rows of the current module table and resets
        /// the selection to an empty list. When feature 102 or 104 is present, only rows with JurCD
        /// 1 are listed; otherwise every row is. With no module rows, the control gets an empty
        /// table.
        /// </summary>
        private void ExportModuleLoad()
        {
            List<int> ModuleSelection = new List<int>();
            _IC.ExportModuleSelect.SelectedModules = ModuleSelection;
            TypedDataSets.MultiModuleData.ModulesSelectDataTable selectionTable = new TypedDataSets.MultiModuleData.ModulesSelectDataTable();

            foreach (TypedDataSets.dsModule.ModuleRow r in _IC.DMIModule.Module)
            {
                // For example, with feature 104 present a row with JurCD 2 is skipped and a row
                // with JurCD 1 is kept; with neither feature present, both rows are kept.
                if (((_ind.Features.Contains(102) == false) && (_ind.Features.Contains(104) == false)) || r.JurCD == 1)
                {
                    var newRow = selectionTable.NewModulesSelectRow();
                    newRow.ModNo = r.ModNo;
                    newRow.ViewSel = r.ViewSel == 1 ? true : false;
                    newRow.Jurisdiction = _ind.JurInt.JurisDef.FindByJurCD(r.JurCD).sDesc;
                    newRow.IDNo = r.IDNo;
                    newRow.TaxType = _ind.StaticINData.TaxType.FindByTaxType(r.TaxType).sDesc;
                    newRow.Period = r.TaxYear.ToString().PadLeft(4, '0') + "/" + r.TaxMonth.ToString().PadLeft(2, '0');
                    newRow.ModDesc = r.ModDesc;
                    newRow.Status = r.TxnSOL == 1 ? _ind.TxnSOLDesc : _ind.StaticINData.ModStatus.FindByModStat(r.ModStatus).StatDesc;
                    newRow.GattLcu = (r.GattOn == 1 ? "GATT ON" : "GATT OFF") + "/" + (r.HotOn == 1 ? "LCU ON" : "LCU OFF");
                    selectionTable.AddModulesSelectRow(newRow);
                }
            }

            selectionTable.AcceptChanges();

            _IC.ExportModuleSelect.Modules = (TypedDataSets.MultiModuleData.ModulesSelectDataTable)selectionTable.Copy();
            _IC.ExportModuleSelect.SetJurWidth = 140;
        }
        /// <summary>
        /// Handles the file list's SelectFile event. The chosen file's module table is copied into
        /// the import selection control and the previous selection is cleared, so picking another
        /// file never carries over checked modules.
        /// </summary>
        private void ImportFileListNet_SelectFile(TypedDataSets.MultiModuleData.ModulesSelectDataTable moduleSelection)
        {
            _IC.ImportModuleSelection.SelectedModules = new List<int>();
            _IC.ImportModuleSelection.Modules = (TypedDataSets.MultiModuleData.ModulesSelectDataTable)moduleSelection.Copy();
            _IC.ImportModuleSelection.SetJurWidth = 130;
        }
        /// <summary>
        /// Handles processSelectedModules for a prior-netting import. It refuses to import from the
        /// file that is currently open and may ask to raise the current file's version first. It
        /// then runs the import worker for selectedMods and refreshes the file list on success.
        /// </summary>
        private void ImportModuleSelectionNet_processSelectedModules(List<int> selectedMods)
        {
            // The paths are compared with the string equality operator, so they must match
            // exactly, including case, for the import to be refused.
            if (_IC.ImportFileList.SelectedFile.filePath == _IC.CurrentDataFile.FilePath)
            {
                DMIMessageBox.Show(_IC.MainFrm, "Importing modules from the currently selected file is not permitted.  Please select modules from a different file.", "File Selection Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // The prompt appears only when the current file's FileInfo nVersion is 0 and
            // _ind.NVersion is above 0. Answering No stops the import before anything is changed.
            if (_IC.DMIGeneral.FileInfo[0].nVersion == 0 && _ind.NVersion > 0)
            {
                if (DMIMessageBox.Show(_IC.MainFrm, "This data file was created by InterestNet Free.  Importing prior netting data will make this file inaccessible to InterestNet Free.  Do you wish to continue?", "Custom Interest Table Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    return;
                else
                {
                    // Setting the version marks FileInfo as modified, so GetChanges returns rows
                    // and the table is written back to the current file before the import starts.
                    _IC.DMIGeneral.FileInfo[0].nVersion = 8;
                    if (_IC.DMIGeneral.FileInfo.GetChanges() != null)
                    {
                        DataSet oldData = _IC.DMIGeneral;
                        DataSet newData = _IC.DMIGeneral;
                        // Only the FileInfo table is named for saving. Any nonzero result shows
                        // its code and stops before the import worker is created.
                        int result = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref newData, ref oldData, "FileInfo");
                        if (result != 0)
                        {
                            DMIMessageBox.Show(_IC.MainFrm, "An error occurred while updating the current data file.  Please contact Support.  Error code: " + result, "File Update Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                    }
                }
            }
            using (ImportExportModules moduleImport = new ImportExportModules())
            {
                moduleImport.SelectedModules = selectedMods;
                moduleImport.IC = _IC;
                // The worker reads the selected file and its release from the file list control,
                // so a file must have been chosen there first.
                moduleImport.FileData = _IC.ImportFileList.SelectedFile;
                moduleImport.FileRelease = _IC.ImportFileList.SelectedFileRelease;
                int result = moduleImport.ProcessNettingImport();
                if (result != 0)
                {
                    // Codes -1 to -3 end the import without a message here. Code -4 gets the
                    // message about opening the file first, and every other nonzero code is shown
                    // as an error number.
                    if (result != -1 && result != -2 && result != -3 && result != -4)
                    {
                        DMIMessageBox.Show(_IC.MainFrm, "An error occurred importing prior netting data.  Code: " + result + " Please contact Support for assistance.", "Prior Netting", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    if (result == -4)
                    {
                        DMIMessageBox.Show(_IC.MainFrm, "The selected file must be opened in InterestNet prior to being imported.", "Import Module", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    return;
                }
                // After success, the file list is reloaded and the current file is selected again
                // by its file name without extension, together with CurrentFileID.
                _IC.ImportFileList.LoadControl();
                string sTitle = System.IO.Path.GetFileNameWithoutExtension(_IC.CurrentDataFile.FilePath);
                _IC.ImportFileList.SetSelectedFile(sTitle, _IC.CurrentFileID);
                DMIMessageBox.Show(_IC.MainFrm, "Import Successful");
            }
        }
        /// <summary>
        /// Supplies the import selection control's rows. Unlike the export filter, it applies no
        /// view mode and returns every current row sorted by the same six columns. The control's
        /// table is committed first, so all its rows are Unchanged and the DataView, which keeps
        /// CurrentRows, includes each of them. currentJurCD is set to 0.
        /// </summary>
        private DataTable ImportModuleSelectionNet_FilterMods(object sender, string currentJur, out int currentJurCD)
        {
            MultModuleSelectionCtrl moduleSelect = (MultModuleSelectionCtrl)sender;
            TypedDataSets.MultiModuleData.ModulesSelectDataTable filteredTable = new TypedDataSets.MultiModuleData.ModulesSelectDataTable();
            moduleSelect.Modules.AcceptChanges();
            // ToTable produces an untyped table in sort order; merging it into the empty typed
            // table brings the rows back into the typed schema.
            filteredTable.Merge(new DataView(moduleSelect.Modules, "", "Jurisdiction, IDNo, TaxType, Period, ModDesc, Status", DataViewRowState.CurrentRows).ToTable());
            currentJurCD = 0;
            return (DataTable)filteredTable.Copy();
        }
        /// <summary>
        /// Handles the file list's Close event by returning to the file-selection screen and
        /// marking that menu item as current.
        /// </summary>
        private void ImportModuleNet_Close(object sender)
        {
            MainformMenu_SelectionClick("SELECTFILE");
            _IC.MainformMenu.SetCurrentItem = "SELECTFILE";
        }
        /// <summary>
        /// Clears the prior-netting screen's child references, so
        /// ImportPriorNettingAdjInitialization has to run again before these controls are used.
        /// </summary>
        private void ParentImportPriorNettingAdj_Closing(object sender)
        {
            currentMidTopCtrl = null;
            currentTopCtrl = null;
            _IC.ImportFileList = null;
            _IC.ImportModuleSelection = null;
        }
        /// <summary>
        /// Builds the prior-netting import screen the same way as the export screen: a hidden,
        /// fill-docked parent in the right panel whose file list and module selection controls are
        /// stored in _IC and tied to the handlers above.
        /// </summary>
        private void ImportPriorNettingAdjInitialization()
        {
            _IC.ParentImportPriorNettingAdj = null;
            _IC.ParentImportPriorNettingAdj = new ImportPriorNettingAdjParent();
            _IC.ParentImportPriorNettingAdj.Closing += ParentImportPriorNettingAdj_Closing;
            _IC.ParentImportPriorNettingAdj.sizeControl += ParentSingleModule_sizeControl;
            _IC.ParentImportPriorNettingAdj.Location = new Point(0, 0);
            _IC.ParentImportPriorNettingAdj.Dock = DockStyle.Fill;
            _IC.ParentImportPriorNettingAdj.Visible = false;
            _IC.MainFrm.pnlRight.Controls.Add((Control)_IC.ParentImportPriorNettingAdj);

            _IC.ImportFileList = null;
            _IC.ImportFileList = _IC.ParentImportPriorNettingAdj.ImportFileList;
            // OldNetting is set here, before ImportPriorNettingAdjLoad calls LoadControl, so the
            // list loads with this flag already on.
            _IC.ImportFileList.OldNetting = true;
            _IC.ImportFileList.Close += ImportModuleNet_Close;
            _IC.ImportFileList.SelectFile += ImportFileListNet_SelectFile;


            _IC.ImportModuleSelection = null;
            _IC.ImportModuleSelection = _IC.ParentImportPriorNettingAdj.ImportModuleSelection;
            // The selection control gets _IC before its handlers are attached, so events raised
            // during LoadControl do not reach them.
            _IC.ImportModuleSelection.LoadControl(_IC);
            _IC.ImportModuleSelection.FilterMods += ImportModuleSelectionNet_FilterMods;
            _IC.ImportModuleSelection.processSelectedModules += ImportModuleSelectionNet_processSelectedModules;
        }
        /// <summary>
        /// Passes _IC to the file list before it loads and sets the selection control's
        /// jurisdiction width to 130. It relies on ImportPriorNettingAdjInitialization having
        /// filled _IC.ImportFileList and _IC.ImportModuleSelection.
        /// </summary>
        private void ImportPriorNettingAdjLoad()
        {
            _IC.ImportFileList.IC = _IC;
            _IC.ImportFileList.LoadControl();
            _IC.ImportModuleSelection.SetJurWidth = 130;
        }


        /// <summary>
        /// Handles a change of import destination. Choosing the current file disables the new-file
        /// fields; any other destination enables them and rechecks the file name. The process
        /// button is then recomputed, from the query count when feature 102 or 104 is present or
        /// from the PDMI path otherwise, and focus moves to the first field the user still needs to
        /// fill.
        /// </summary>
        private void ImportPDMIMasterProcess_destinationChange()
        {
            if (_IC.ImportPDMIFileDef.Destination == ImportDestination.CurrentFile)
            {
                _IC.ImportPDMIFileDef.EnableFileFields = false;
            }
            else
            {
                _IC.ImportPDMIFileDef.EnableFileFields = true;
                // This call refreshes fileNameEntered, which the checks below read.
                ImportPDMIFileDef_enableProcessing(FileDefSender.FileName);
            }
            if (_ind.Features.Contains(102) || _ind.Features.Contains(104))
                ImportIRSQueryDef_enableProcess(_IC.ImportIRSQueryDef.ImpQuery.Count());
            else
            {
                // With file fields disabled, only the path decides; with them enabled, both the
                // path and the stored file-name flag must hold.
                ImportPDMIFileDef_enableProcessing(FileDefSender.PDMIPath);
            }
            // Focus goes to the query definition or the find-file button when there is no file
            // name to type, and otherwise to the file name box.
            if (_IC.ImportPDMIFileDef.EnableFileFields == false)
            {
                if (_ind.Features.Contains(102) || _ind.Features.Contains(104))
                    _IC.ImportIRSQueryDef.Focus();
                else
                    _IC.ImportPDMIFileDef.btnFindFile.Focus();
            }
            else
            {
                _IC.ImportPDMIFileDef.txtFileName.Focus();
            }
        }

        /// <summary>
        /// Opens the help PDF from the system data folder when it exists. If the file is missing
        /// nothing happens, and any error from starting the process is only written to the trace.
        /// </summary>
        private void ImportPDMIMasterProcess_showHelpDoc()
        {
            if (System.IO.File.Exists(_ind.SysData + @"\SINON.pdf"))
            {
                try
                {
                    System.Diagnostics.Process PDF = new System.Diagnostics.Process();
                    PDF.StartInfo.FileName = _ind.SysData + @"\SINON.pdf";
                    PDF.EnableRaisingEvents = false;
                    PDF.Start();
                }
                catch (Exception Ex)
                {
                    DataUtil.TraceWrite(Ex);
                }
            }
        }

        /// <summary>
        /// Runs the PDMI or master-file import with the current screen settings and returns whether
        /// it succeeded. It copies the file definition, the query definition and the process
        /// control's options into the _ipdmi worker, then runs ProcessPDMIMasterFile and reports
        /// the outcome. It may bundle instrumentation files into a zip, and it reloads the process
        /// control last.
        /// </summary>
        private bool ImportPDMIMasterProcess_process()
        {

            bool success = true;

            _IC.ImportPDMIFileDef.LoadChanges();
            _IC.ImportPDMIMasterProcess._ipdmi.NVersion = _IC.ImportPDMIFileDef.NVersion;
            _IC.ImportPDMIMasterProcess._ipdmi.FileName = _IC.ImportPDMIFileDef.FileName;
            _IC.ImportPDMIMasterProcess._ipdmi.ClienName = _IC.ImportPDMIFileDef.ClienName;
            _IC.ImportPDMIMasterProcess._ipdmi.UserName = _IC.ImportPDMIFileDef.UserName;
            _IC.ImportPDMIMasterProcess._ipdmi.UserInit = _IC.ImportPDMIFileDef.UserInit;
            _IC.ImportPDMIMasterProcess._ipdmi.UserComments = _IC.ImportPDMIFileDef.UserComments;
            _IC.ImportPDMIMasterProcess._ipdmi.Destination = _IC.ImportPDMIFileDef.Destination;
            _IC.ImportPDMIMasterProcess._ipdmi.IC = _IC;
            _IC.ImportPDMIMasterProcess._ipdmi.PDMIPath = _IC.ImportPDMIFileDef.PDMIFilePath;
            _IC.ImportPDMIMasterProcess._ipdmi.EmployeeNumber = _IC.ImportPDMIMasterProcess.EmployeeNumber;
            _IC.ImportPDMIMasterProcess._ipdmi.TerminalSessionID = _IC.ImportPDMIMasterProcess.TerminalSessionID;
            _IC.ImportPDMIMasterProcess._ipdmi.ServerOption = _IC.ImportPDMIMasterProcess.Server;
            _IC.ImportPDMIMasterProcess._ipdmi.ImportMasterQuery = _IC.ImportIRSQueryDef.ImpQuery;
            _IC.ImportPDMIMasterProcess._ipdmi.ExportToRaw = _IC.ImportPDMIMasterProcess.ExportToRaw;
            // The service-center combo's SelectedValue is turned into text, so a value is expected
            // to be selected when this runs.
            _IC.ImportPDMIMasterProcess._ipdmi.LapService = _IC.ImportPDMIMasterProcess.cmbServiceCenters.SelectedValue.ToString();
            _IC.ImportIRSQueryDef.DataChange = false;
            int result = _IC.ImportPDMIMasterProcess._ipdmi.ProcessPDMIMasterFile();
            if (result != 0)
            {
                // No error message is shown when the worker reports DMIGetDataError or returns -6,
                // but the method still returns false in those cases.
                if (!_IC.ImportPDMIMasterProcess._ipdmi.DMIGetDataError && result != -6)
                {
                    string error;
                    // Messages say "Master file" when feature 102 or 104 is present and "PDMI
                    // file" otherwise; the success title makes the same choice.
                    if (_ind.Features.Contains(102) || _ind.Features.Contains(104))
                        error = "processing Master file import.";
                    else
                        error = "processing PDMI file import. ";

                    string str = "Error." + error 
                        + "\n\n Error code: " + result;

                    DMIMessageBox.Show(_IC.MainFrm, str, "Processing Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                success = false;
            }
            if (success)
            {
                string error;
                if (_ind.Features.Contains(102) || _ind.Features.Contains(104))
                    error = "Master file import.";
                else
                    error = "PDMI file import.";
                DMIMessageBox.Show(_IC.MainFrm, "The Data has been successfully imported.", error, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // The instrumentation step runs whenever ExportToRaw is set and the worker's DumpData
            // is true, whether or not the import succeeded.
            if (_IC.ImportPDMIMasterProcess.ExportToRaw && _IC.ImportPDMIMasterProcess._ipdmi.DumpData)
            {
                if (System.IO.File.Exists(_ind.SysData + @"\send_to_dmi.zip"))
                {
                    System.IO.File.Delete(_ind.SysData + @"\send_to_dmi.zip");
                }
                if (System.IO.File.Exists(_ind.SysData + @"\TRACER.ftm"))
                {
                    // File.Copy without an overwrite flag throws when the target exists, so older
                    // text copies are deleted first. Copying to IMF_-prefixed .txt names lets both
                    // files match the IMF_*.txt mask used for the zip.
                    if (System.IO.File.Exists(_ind.SysData + @"\IMF_TRACER.txt"))
                    {
                        System.IO.File.Delete(_ind.SysData + @"\IMF_TRACER.txt");
                    }
                    System.IO.File.Copy(_ind.SysData + @"\TRACER.ftm", _ind.SysData + @"\IMF_TRACER.txt");
                }
                if (System.IO.File.Exists(_ind.SysData + @"\IMF_ERRORS.csv"))
                {
                    if (System.IO.File.Exists(_ind.SysData + @"\IMF_ERRORS.txt"))
                    {
                        System.IO.File.Delete(_ind.SysData + @"\IMF_ERRORS.txt");
                    }
                    System.IO.File.Copy(_ind.SysData + @"\IMF_ERRORS.csv", _ind.SysData + @"\IMF_ERRORS.txt");
                }

                string filemask = "IMF_*.txt";
                const string ZIPFILENAME = @"\TESTDATA.zip";
                string zipfilename = _ind.SysData + ZIPFILENAME;
                // TESTDATA.zip is created fresh in the system data folder, and BaseDir is set to
                // that same folder before the mask is added.
                ComponentAce.Compression.ZipForge.ZipForge zip = new ComponentAce.Compression.ZipForge.ZipForge();
                bool zipped = true;
                try
                {
                    zip.FileName = zipfilename;
                    zip.OpenArchive(System.IO.FileMode.Create);
                    zip.BaseDir = _ind.SysData;
                    zip.AddFiles(filemask);
                    zip.CloseArchive();
                }
                catch (Exception ex)
                {
                    // A failure is traced and reported. The instrumentation files are then left in
                    // place, because the cleanup below runs only after a successful zip.
                    DataUtil.TraceWrite(ex);
                    DMIMessageBox.Show(_IC.MainFrm, "The instrumentation files could not be zipped up.  Message: " + ex.Message + "  Please report message to Support.", "Zip Unsuccesful", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    zipped = false;
                }
                if (zipped)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "The instrumentation data for this run has been zipped up into a file named \"TESTDATA.zip\" at location:\n\n" + _ind.SysData + @"\TESTDATA.zip", "Instrumentation File Successfully Produced", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    //Clean Up files
                    System.IO.DirectoryInfo CurrentDi = new System.IO.DirectoryInfo(_ind.SysData);
                    // Every IMF_*.txt file, including the two copies made above, is deleted, and
                    // so are the source files TRACER.ftm and IMF_ERRORS.csv.
                    System.IO.FileInfo[] ss = CurrentDi.GetFiles("IMF_*.txt");
                    foreach (var s in ss)
                    {
                        s.Delete();
                    }
                    if (System.IO.File.Exists(_ind.SysData + @"\TRACER.ftm"))
                    {
                        System.IO.File.Delete(_ind.SysData + @"\TRACER.ftm");
                    }
                    if (System.IO.File.Exists(_ind.SysData + @"\IMF_ERRORS.csv"))
                    {
                        System.IO.File.Delete(_ind.SysData + @"\IMF_ERRORS.csv");
                    }
                }
            }

            // The process control is reloaded on every path before the result is returned.
            _IC.ImportPDMIMasterProcess.LoadControl();
            return success;
        }

        /// <summary>
        /// Moves to the single-module screen and marks that menu item as current.
        /// </summary>
        private void ImportPDMIMasterProcess_closeAndOpenSingleMod()
        {
            MainformMenu_SelectionClick("SINGLEMOD");
            _IC.MainformMenu.SetCurrentItem = "SINGLEMOD";
        }

        /// <summary>
        /// Recomputes the process button from one of two senders. A FileName call reloads the file
        /// definition and updates fileNameEntered; a PDMIPath call updates validPDMIPath. Because
        /// each call refreshes only one of the two fields, the result also depends on the flag
        /// stored by an earlier call.
        /// </summary>
        private void ImportPDMIFileDef_enableProcessing(FileDefSender sentFrom)
        {
            if (sentFrom == FileDefSender.FileName)
            {
                _IC.ImportPDMIFileDef.LoadChanges();
                // With feature 102 or 104, the file name is paired with the count of valid queries
                // instead of the PDMI path. For example, a name with two valid queries enables the
                // button, while a name with no valid queries disables it.
                if (_ind.Features.Contains(102) || _ind.Features.Contains(104))
                {
                    if (_IC.ImportPDMIFileDef.FileName.Length > 0)
                    {
                        fileNameEntered = true;
                    }
                    else
                    {
                        fileNameEntered = false;
                    }
                    if (_IC.ImportIRSQueryDef.GetValidQueries(false) > 0 && fileNameEntered)
                    {
                        _IC.ImportPDMIMasterProcess.EnableProcessButton = true;
                    }
                    else
                    {
                        _IC.ImportPDMIMasterProcess.EnableProcessButton = false;
                    }


                }
                else
                {
                    if (_IC.ImportPDMIFileDef.FileName.Length > 0)
                    {
                        fileNameEntered = true;
                    }
                    else
                    {
                        fileNameEntered = false;
                    }
                    // Without those features, validPDMIPath is read as it was last stored by a
                    // PDMIPath call.
                    if (validPDMIPath && fileNameEntered)
                    {
                        _IC.ImportPDMIMasterProcess.EnableProcessButton = true;
                    }
                    else
                    {
                        _IC.ImportPDMIMasterProcess.EnableProcessButton = false;
                    }
                }
            }
            else
            {
                if (_IC.ImportPDMIFileDef.PDMIFilePath.Length > 0)
                {
                    validPDMIPath = true;
                }
                else
                {
                    validPDMIPath = false;
                }
                // When the file fields are enabled, both flags must be true. When they are
                // disabled, as for the current-file destination, a non-empty PDMI path alone
                // enables processing.
                if (_IC.ImportPDMIFileDef.EnableFileFields)
                {
                    if (validPDMIPath && fileNameEntered)
                    {
                        _IC.ImportPDMIMasterProcess.EnableProcessButton = true;
                    }
                    else
                    {
                        _IC.ImportPDMIMasterProcess.EnableProcessButton = false;
                    }
                }
                else
                {
                    if (validPDMIPath)
                    {
                        _IC.ImportPDMIMasterProcess.EnableProcessButton = true;
                    }
                    else
                    {
                        _IC.ImportPDMIMasterProcess.EnableProcessButton = false;
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes the process button from the number of query rows. With file fields enabled it
        /// needs at least one row and a stored file name; otherwise at least one row is enough. For
        /// example, rowCount 3 with fileNameEntered false turns the button off only when the file
        /// fields are enabled.
        /// </summary>
        private void ImportIRSQueryDef_enableProcess(int rowCount)
        {
            if (_IC.ImportPDMIFileDef.EnableFileFields)
            {
                if (rowCount > 0 && fileNameEntered)
                {
                    _IC.ImportPDMIMasterProcess.EnableProcessButton = true;
                }
                else
                {
                    _IC.ImportPDMIMasterProcess.EnableProcessButton = false;
                }
            }
            else
            {
                if (rowCount > 0)
                {
                    _IC.ImportPDMIMasterProcess.EnableProcessButton = true;
                }
                else
                {
                    _IC.ImportPDMIMasterProcess.EnableProcessButton = false;
                }
            }
        }

        /// <summary>
        /// Clears the import screen's three child references in _IC and the current top controls,
        /// so they must be rebuilt before these handlers use them again.
        /// </summary>
        private void ParentImportIDRSMasterFile_Closing(object sender)
        {
            currentMidTopCtrl = null;
            currentTopCtrl = null;
            _IC.ImportPDMIFileDef = null;
            _IC.ImportIRSQueryDef = null;
            _IC.ImportPDMIMasterProcess = null;
        }
    }
}
