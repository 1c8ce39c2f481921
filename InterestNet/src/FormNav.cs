/*
 * Builds, shows and tears down the screens hosted in the main form's right panel: module CSV
 * export, the SOL tracking plug-in and its background batch run, the transaction processing
 * plug-in, and the interest rate control. The plug-in screens are loaded at run time from DLLs
 * under the application root with Assembly.LoadFrom and CreateInstance. Each is docked to fill,
 * hidden, and added to MainFrm.pnlRight, and a separate Load method later makes it visible. An
 * Initialization method must run before its matching Load method, because Load uses the control
 * that the initializer stored in _IC. Shared state lives in _IC (hosted controls, the current data
 * file and its tables) and _ind (the application object with reference tables, options and paths).
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using DataVdb;
using System.Data;
using System.Drawing;
using TPSPlugInLib;
using System.Linq;
using System.IO;
using System.ComponentModel;
using InterestNetSingleton;
using featureList = InterestNet.Features;
using DMICustomMessageBox;

namespace InterestNet
{
    public sealed partial class FormNav
    {
        #region variables

        private int _solAutoRunInterval;
        private bool _solRunOk;
        private int AccRPenaltyDetailHeight;
        private int FTFPPenaltyDetailHeight;

        private bool fileNameEntered;

        private bool validPDMIPath;
        private int _moduleLastRunSet;
        private UserControl _currMidTop;

        private UserControl _currTop;
        private IntNetAppObj _ind;
        private IntNetCtrls _IC;
        private AutoUpdateProcessing _AutoUpdate;
        private bool _resetDoToVersionChange;

        private bool IrsSplashTrigger;

        private UserControl currentParent;

        private object lastParent;
        private UserControl NewParent;
        private bool menuCancel;
        private bool ChildCancel;
        private object currentModalForm;
        private CalcTypes _ct;
        private UserControl FileMaintUnSaved;
        private bool ConvertVerticalFile;
        private bool newFile;
        private UserControl _cOC;

        #endregion        

        /// <summary>
        /// Handler for the selection control's checkToEnableProcess event, wired in
        /// ExportModuleCSVInitialization. It copies the Ready flag onto the processing control, so
        /// export can run only while the selection reports ready.
        /// </summary>
        private void ExportModuleCSVSelect_checkToEnableProcess(bool Ready)
        {
            if (Ready)
            {
                _IC.ExportModuleCSVProcessing.EnableProcessing = true;
            }
            else
            {
                _IC.ExportModuleCSVProcessing.EnableProcessing = false;
            }
        }

        /// <summary>
        /// Runs the export for the modules selected in ExportModuleSelect and writes it to
        /// fileName. A return code of 0 counts as success; any other value is shown in an error box
        /// together with the export path. The ImportExportModules instance is disposed when the
        /// using block ends.
        /// </summary>
        private void ExportModuleCSVProcessing_processCSVExport(string fileName)
        {
            using (ImportExportModules ProcessModuleCSV = new ImportExportModules())
            {
                ProcessModuleCSV.IC = _IC;
                ProcessModuleCSV.FileName = fileName;
                // The selection is read when the export runs, so changes made in the selection
                // grid after loading are included.
                ProcessModuleCSV.SelectedModules = _IC.ExportModuleSelect.ModulesSelected;
                int RetValue = ProcessModuleCSV.ProcessModuleCSVExport();
                if (RetValue == 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm,
                        $"File: {ProcessModuleCSV.ExportFilePath} has been exported successfully.", "CSV Export",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    DMIMessageBox.Show(_IC.MainFrm,
                        $"An error occurred creating the file: {ProcessModuleCSV.ExportFilePath} Error code: {RetValue} Please call Support for assistance.",
                        "CSV Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Clears the current top and mid-top controls and drops the two child control references
        /// in _IC, so the next ExportModuleCSVInitialization starts from new instances.
        /// </summary>
        private void ParentExportCSV_Closing(object sender)
        {
            currentMidTopCtrl = null;
            currentTopCtrl = null;
            _IC.ExportModuleSelect = null;
            _IC.ExportModuleCSVProcessing = null;
        }

        /// <summary>
        /// Creates a fresh export parent control and hooks its closing and size events, then docks
        /// it hidden in the right panel. It then takes the parent's selection and processing child
        /// controls into _IC and wires their events. ExportModuleLoadCSV depends on this having
        /// run, because it uses _IC.ExportModuleSelect.
        /// </summary>
        private void ExportModuleCSVInitialization()
        {
            _IC.ParentExportCSV = null;
            _IC.ParentExportCSV = new ExportModuleCSVParent();
            _IC.ParentExportCSV.Closing += ParentExportCSV_Closing;
            _IC.ParentExportCSV.sizeControl += ParentSingleModule_sizeControl;
            _IC.ParentExportCSV.Location = new System.Drawing.Point(0, 0);
            _IC.ParentExportCSV.Dock = DockStyle.Fill;
            _IC.ParentExportCSV.Visible = false;
            _IC.MainFrm.pnlRight.Controls.Add(_IC.ParentExportCSV);
            _IC.ExportModuleSelect = null;
            _IC.ExportModuleSelect = _IC.ParentExportCSV.exportModuleSelect;
            // LoadControl runs before the FilterMods and checkToEnableProcess handlers are
            // attached, so events it raises while loading do not reach them.
            _IC.ExportModuleSelect.LoadControl(_IC);
            _IC.ExportModuleSelect.FilterMods += ExportF48ModukeSelect_FilterMods;
            _IC.ExportModuleSelect.checkToEnableProcess += ExportModuleCSVSelect_checkToEnableProcess;
            _IC.ExportModuleCSVProcessing = null;
            _IC.ExportModuleCSVProcessing = _IC.ParentExportCSV.exportModuleCSVProcessing;
            _IC.ExportModuleCSVProcessing.processCSVExport += ExportModuleCSVProcessing_processCSVExport;
        }

        /// <summary>
        /// Fills the export selection grid from the current file's Module table, starting with an
        /// empty selection list.
        /// </summary>
        private void ExportModuleLoadCSV()
        {
            List<int> SelectedModules = new List<int> { };
            _IC.ExportModuleSelect.SelectedModules = SelectedModules;
            var dataTableallModules = new TypedDataSets.MultiModuleData.ModulesSelectDataTable();
            foreach (TypedDataSets.dsModule.ModuleRow modRow in _IC.DMIModule.Module)
            {
                // When neither the FIRS nor the NJIRS feature is present, every module is listed.
                // When either one is present, only modules with JurCD 1 are listed.
                if ((!_ind.Features.Contains(featureList.FIRS) &&
                     !_ind.Features.Contains(featureList.NJIRS)) || modRow.JurCD == 1)
                {
                    var modrow = dataTableallModules.NewModulesSelectRow();
                    modrow.ModNo = modRow.ModNo;
                    modrow.ViewSel = (modRow.ViewSel == 1) ? true : false;
                    modrow.Jurisdiction = _ind.JurInt.JurisDef.FindByJurCD(modRow.JurCD).sDesc;
                    modrow.IDNo = modRow.IDNo;
                    modrow.TaxType = _ind.StaticINData.TaxType.FindByTaxType(modRow.TaxType).sDesc;
                    // The year is padded to four digits and the month to two: TaxYear 2019 with
                    // TaxMonth 3 gives "2019/03".
                    modrow.Period = modRow.TaxYear.ToString().PadLeft(4, '0') + "/" + modRow.TaxMonth.ToString().PadLeft(2, '0');
                    modrow.ModDesc = modRow.ModDesc;
                    // Modules with TxnSOL set to 1 show the application's TxnSOLDesc text instead
                    // of the status description looked up from ModStatus.
                    modrow.Status = (modRow.TxnSOL == 1) ? _ind.TxnSOLDesc : _ind.StaticINData.ModStatus.FindByModStat(modRow.ModStatus).StatDesc;
                    // Combines two flags in one column; for example, GattOn 1 with HotOn 0 gives
                    // "GATT ON/LCU OFF".
                    modrow.GattLcu = ((modRow.GattOn == 1) ? "GATT ON" : "GATT OFF") + "/" + ((modRow.HotOn == 1) ? "LCU ON" : "LCU OFF");
                    dataTableallModules.AddModulesSelectRow(modrow);
                }
            }
            // AcceptChanges marks the new rows as unchanged, and the control then receives a copy
            // of the table rather than the local instance.
            dataTableallModules.AcceptChanges();
            _IC.ExportModuleSelect.Modules = (TypedDataSets.MultiModuleData.ModulesSelectDataTable)dataTableallModules.Copy();
            _IC.ExportModuleSelect.SetJurWidth = 140;
        }

        /// <summary>
        /// Reads the run interval from system option row 1020 and loads SOLWin.dll from the
        /// application root to create its batch interface. It sets SOLBatchRunning and then runs
        /// ProcessSOLData on a worker thread. If no option row 1020 exists, sysOpt is null and
        /// reading OptionValue throws.
        /// </summary>
        private void SOLAutoRun()
        {
            TypedDataSets.dsLocalRW.SystemOptionsRow sysOpt = _ind.INLocalRW.SystemOptions.FindByOptionCode(1020);
            _solAutoRunInterval = sysOpt.OptionValue;

            Assembly SOLWinAsm = Assembly.LoadFrom(_ind.Root + @"\SOLWin.dll");
            _ind.BatchSOLInterface = (SOLTrackingPlugInLib.SOLBatchInterface)SOLWinAsm.CreateInstance("SolWin.SOLBatchRun");
            _ind.SOLBatchRunning = true;
            using (BackgroundWorker bgw = new BackgroundWorker())
            {
                bgw.DoWork += bgw_DoWork;
                bgw.RunWorkerCompleted += bgw_RunWorkerCompleted;
                bgw.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Runs when the worker finishes: it clears the running flag that SOLAutoRun set and then
        /// hands off to report printing.
        /// </summary>
        private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _ind.SOLBatchRunning = false;
            PrintAutoSOLReport();
        }

        /// <summary>
        /// The report runs only when the last batch processing returned true and the status text is
        /// not the no-data message. _solRunOk is then reset, so a later call does not run the
        /// report again unless processing succeeds again. Any ReportFrm the interface holds is
        /// added to MainFrm.Reports.
        /// </summary>
        private void PrintAutoSOLReport()
        {
            if (_solRunOk && _ind.BatchSOLInterface.RunStatus != "No data is currently available for this report.  Please process your data files.")
            {
                _ind.BatchSOLInterface.RunReport();
                _solRunOk = false;
            }
            if (_ind.BatchSOLInterface != null)
            {
                if (_ind.BatchSOLInterface.ReportFrm != null)
                {
                    _IC.MainFrm.Reports.Add(_ind.BatchSOLInterface.ReportFrm);
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread. The result is stored in _solRunOk, which PrintAutoSOLReport
        /// reads after completion.
        /// </summary>
        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            _solRunOk = _ind.BatchSOLInterface.ProcessSOLData(_solAutoRunInterval);
        }

        /// <summary>
        /// Clears _IC.ParentTranProc, then creates the SOL tracking screen from SOLWin.dll. It
        /// passes the screen the main form and the current data file path, calls LoadThis, and adds
        /// the screen hidden to the right panel. SOLWinLoad shows it later.
        /// </summary>
        private void SOLWinInitialization()
        {
            _IC.ParentTranProc = null;
            Assembly SOLWinAsm = Assembly.LoadFrom(_ind.Root + @"\SOLWin.dll");
            _IC.ParentSOLWin = (SOLTrackingPlugInLib.SOLTrackingPlugIn)SOLWinAsm.CreateInstance("SolWin.Mainform");
            _IC.ParentSOLWin.Location = new System.Drawing.Point(0, 0);
            _IC.ParentSOLWin.Dock = DockStyle.Fill;
            _IC.ParentSOLWin.Visible = false;
            _IC.ParentSOLWin.MainForm = _IC.MainFrm;
            _IC.ParentSOLWin.FileName = _IC.CurrentDataFile.FilePath;
            _IC.ParentSOLWin.LoadThis();
            _IC.MainFrm.pnlRight.Controls.Add(_IC.ParentSOLWin);
        }

        /// <summary>
        /// Shows the control created by SOLWinInitialization and notifies it that the main form is
        /// shown. If called first, ParentSOLWin would not be set.
        /// </summary>
        private void SOLWinLoad()
        {
            _IC.ParentSOLWin.Visible = true;
            _IC.ParentSOLWin.MainFormShown();
        }

        /// <summary>
        /// Handler for the transaction processing plug-in's createDMIFile event. It imports the
        /// plug-in's data strings either into a new data file or into the current one.
        /// </summary>
        private void ParentTranProc_createDMIFile(bool AddToCurrentFile)
        {
            if (_IC.DMIGeneral != null)
            {
                // Confirmation is asked only when the open file has nVersion 0, this build has
                // NVersion above 0, and data goes into the current file. Answering No cancels the
                // import.
                if (_IC.DMIGeneral.FileInfo[0].nVersion == 0 && _ind.NVersion > 0)
                {
                    if (AddToCurrentFile == true)
                    {
                        if (DMIMessageBox.Show(_IC.MainFrm, "This data file was created by InterestNet Free.  Importing module data will make this file inaccessible to InterestNet Free.  Do you wish to continue?", "Custom Interest Table Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        {
                            return;
                        }
                        // The version is first changed in memory and then saved at once through
                        // SaveDataChanges on the FileInfo table. A nonzero result shows an error
                        // and stops before any import.
                        _IC.DMIGeneral.FileInfo[0].nVersion = 8;
                        if (_IC.DMIGeneral.FileInfo.GetChanges() != null)
                        {
                            //update version
                            DataSet dsDataChanged = _IC.DMIGeneral;
                            // Both variables refer to the same DMIGeneral DataSet, passed by ref
                            // as both the saved set and the changed set.
                            DataSet saved = _IC.DMIGeneral;
                            int Result = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref saved, ref dsDataChanged, "FileInfo");
                            if (Result != 0)
                            {
                                DMIMessageBox.Show(_IC.MainFrm, "An error occurred while updating the current data file.  Please contact Support.  Error code: " + Result, "File Update Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                    }
                }
            }
            // The file name and data strings come from the plug-in; the client and user fields are
            // passed blank.
            using (ImportPDMIMasterFile ImportPDMI = new ImportPDMIMasterFile())
            {
                ImportPDMI.NVersion = _ind.NVersion;
                ImportPDMI.FileName = _IC.ParentTranProc.FileName;
                ImportPDMI.ClienName = "";
                ImportPDMI.UserName = "";
                ImportPDMI.UserInit = "";
                ImportPDMI.UserComments = "";
                ImportPDMI.FtmDataSet = _IC.ParentTranProc.TPSDataStrings;
                // The first production endpoint row, as the master-file import screen selects it.
                ImportPDMI.ServerOption = new IRSGetData.IRSWebServiceCenter().GetEndpoints().DefaultView.Cast<DataRowView>().FirstOrDefault(s => s["Production"].ToString() == "1");
                // AddToCurrentFile false sends the import to a new file; true adds it to the open
                // file.
                if (AddToCurrentFile == false)
                {
                    ImportPDMI.Destination = ImportDestination.NewFile;
                }
                else
                {
                    ImportPDMI.Destination = ImportDestination.CurrentFile;
                }
                ImportPDMI.IC = _IC;
                int RetValue = ImportPDMI.ProcessPDMIMasterFile();
                // On a return code of 0, navigation switches to file selection and the menu's
                // current item is set to match. Any other code leaves the screen as it is.
                if (RetValue == 0)
                {
                    MainformMenu_SelectionClick("SELECTFILE");
                    _IC.MainformMenu.SetCurrentItem = "SELECTFILE";
                }
            }
        }

        /// <summary>
        /// Creates Form1Main from GALDANEX.dll as a TPSPlugIn and subscribes to its createDMIFile
        /// event. It passes the main form and the data layer's IRPW value, turns off TPS screen
        /// formatting, loads the plug-in, and adds it hidden to the right panel. TranProcLoad only
        /// makes it visible.
        /// </summary>
        private void TranProcInitialization()
        {
            _IC.ParentTranProc = null;
            Assembly SOLWinAsm = Assembly.LoadFrom(_ind.Root + @"\GALDANEX.dll");
            _IC.ParentTranProc = (TPSPlugIn)SOLWinAsm.CreateInstance("GALDANEX.Form1Main");
            _IC.ParentTranProc.createDMIFile += ParentTranProc_createDMIFile;
            _IC.ParentTranProc.Location = new System.Drawing.Point(0, 0);
            _IC.ParentTranProc.Dock = DockStyle.Fill;
            _IC.ParentTranProc.Visible = false;
            _IC.ParentTranProc.MainForm = _IC.MainFrm;
            _IC.ParentTranProc.PW = vdbDataLayer.IRPW;
            _IC.ParentTranProc.TPSScreenFormating = false;
            _IC.ParentTranProc.LoadControl();
            _IC.MainFrm.pnlRight.Controls.Add(_IC.ParentTranProc);
        }

        private void TranProcLoad()
        {
            _IC.ParentTranProc.Visible = true;
        }

        /// <summary>
        /// Saves the interest rate report size and position when the inter rate report is closing
        /// </summary>
        private void SetReportSizeOnClose()
        {
            // Each Select takes row [0], so all four ItemType 2 startup rows must exist; a missing
            // row throws. The control is disposed and its reference cleared afterward, so this
            // must be the last step that uses parentIntRates.
            _ind.Startup.StartupData.Select("ItemType = 2 and ItemDesc='ScreenHeight'")[0]["ItemData"] = _IC.parentIntRates.ReportSize.Height;
            _ind.Startup.StartupData.Select("ItemType = 2 and ItemDesc='ScreenWidth'")[0]["ItemData"] = _IC.parentIntRates.ReportSize.Width;
            _ind.Startup.StartupData.Select("ItemType = 2 and ItemDesc='ScreenLeft'")[0]["ItemData"] = _IC.parentIntRates.RepPoint.X;
            _ind.Startup.StartupData.Select("ItemType = 2 and ItemDesc='ScreenTop'")[0]["ItemData"] = _IC.parentIntRates.RepPoint.Y;
            _IC.parentIntRates.Dispose();
            _IC.parentIntRates = null;
        }

        /// <summary>
        /// Reloads custom and jurisdiction interest tables changed in the interest rate control, then saves the report size and position.
        /// </summary>
        private void InterestRatePostProcessing()
        {
            // MainformClosing is called before the CustIntModified and bIntRatesImported flags are
            // read.
            _IC.parentIntRates.MainformClosing();
            if (_IC.parentIntRates.CustIntModified)
            {
                var CustIntTDS = new TypedDataSets.CustInt();
                //reload CustInt
                if (File.Exists(_ind.CommonData + @"\CustInt.VISF"))
                {
                    // ReadOnly is set only for this load and is switched off again afterward.
                    vdbDataLayer.ReadOnly = true;
                    vdbDataLayer.LoadVDBtoDS(CustIntTDS, _ind.CommonData + @"\CustInt.VISF");
                    vdbDataLayer.ReadOnly = false;
                }

                if (_ind.CustInt != null)
                {
                    _ind.CustInt.Dispose();
                }
                _ind.CustInt = null;
                // A copy is stored and the temporary dataset is disposed, so _ind.CustInt does not
                // share that instance.
                _ind.CustInt = (TypedDataSets.CustInt)CustIntTDS.Copy();
                CustIntTDS.Dispose();
                CustIntTDS = null;
                // When a data file is open, its Module table is re-read from disk. The DecIntTbls
                // and InterestTbls tables are re-read too, but only if DMICustInt is loaded.
                if (_IC.CurrentDataFile.FilePath != null && _IC.CurrentDataFile.FilePath.Length > 0)
                {
                    vdbDataLayer.LoadVDBtoDS(_IC.DMIModule, _IC.CurrentDataFile.FilePath, "Module");
                    if (_IC.DMICustInt != null)
                    {
                        vdbDataLayer.LoadVDBtoDS(_IC.DMICustInt, _IC.CurrentDataFile.FilePath, "DecIntTbls", "InterestTbls");
                    }
                }
            }
            // Jurisdiction rates are reloaded from JurInt.VISF only after rates were imported in
            // the control. The same copy-then-dispose pattern as CustInt is used.
            if (_IC.parentIntRates.bIntRatesImported)
            {
                var JurRatesTbl = new TypedDataSets.JurInt();
                vdbDataLayer.ReadOnly = true;
                vdbDataLayer.LoadVDBtoDS(JurRatesTbl, _ind.CommonData + @"\JurInt.VISF");
                vdbDataLayer.ReadOnly = false;
                if (_ind.JurInt != null)
                {
                    _ind.JurInt.Dispose();
                }
                _ind.JurInt = null;
                _ind.JurInt = (TypedDataSets.JurInt)JurRatesTbl.Copy();
                JurRatesTbl.Dispose();
                JurRatesTbl = null;
            }
            // SetReportSizeOnClose disposes parentIntRates, so it runs after every read of the
            // control's flags.
            SetReportSizeOnClose();
            SetMessage();
        }

        /// <summary>
        /// Creates and initializes the parent interest rate user control. Passes information to it such as current DMI file, MainForm, etc.
        /// </summary>
        /// <param name="fromSingleMod"></param>
        private void InterestRatesSystem(bool fromSingleMod)
        {
            // Any previous control is disposed before a new one is created, so only one instance
            // is hosted at a time.
            if (_IC.parentIntRates != null)
            {
                _IC.parentIntRates.Dispose();
            }
            _IC.parentIntRates = null;
            var PCObj = new InterestRatesPlugInLib.INObject();
            PCObj.CallSys = InterestRatesPlugInLib.CallIngSystem.InterestRates;
            PCObj.CurrentFileCustInt = _IC.DMICustInt;
            PCObj.currentDMIfile = _IC.CurrentDataFile.FilePath;
            PCObj.CurrentGeneral = _IC.DMIGeneral;
            PCObj.CurrentModules = _IC.DMIModule;
            PCObj.CustInt = _ind.CustInt;
            PCObj.JurInt = _ind.JurInt;
            PCObj.ProdNo = 100;
            PCObj.sAppData = _ind.CommonData;
            PCObj.sNRFile = "";
            PCObj.sPathIN = _ind.CommonData;
            PCObj.sRoot = _ind.Root;
            PCObj.TaxTypes = _ind.StaticINData.TaxType;
            PCObj.ExecutingAssemblyVersion = IntNetAppObj.Instance.ExecutingAssemblyVersion;
            PCObj.ConvertedFromIN6 = false;
            // From a single module, the interest table number comes from the module recorded as
            // current in the file defaults for CurrentFileID. If no defaults row exists,
            // CurrentIntNo is not set. Otherwise it is fixed at 1001.
            if (fromSingleMod)
            {
                var adFile = _ind.INLocalRW.FileDefaults.FindByIdentifier(_IC.CurrentFileID);
                if (adFile != null)
                {
                    PCObj.CurrentIntNo = _IC.DMIModule.Module.FindByModNo(adFile.CurrModNo).IntNo;
                }
            }
            else
            {
                PCObj.CurrentIntNo = 1001;
            }
            // The license counts as valid through the expiration date itself, because equal dates
            // pass the comparison.
            PCObj.LicenseValid = (_ind.DateCurrent <= _ind.DateExpiration);
            PCObj.NVersion = _ind.NVersion;
            Assembly IntRatesAsm;
            string fileCheck = _ind.Root + @"\InterestRateControl.dll";
            IntRatesAsm = Assembly.LoadFrom(fileCheck);
            _IC.parentIntRates = (InterestRatesPlugInLib.InterestRatePlugIn)IntRatesAsm.CreateInstance("InterestRateControl.InterestRates");
            _IC.parentIntRates.Dock = System.Windows.Forms.DockStyle.Fill;

            _IC.parentIntRates.MainForm = _IC.MainFrm;
            int Width = 0;
            int Height = 0;
            int X = 0;
            int Y = 0;
            // ScreenHeight goes into the local Width and ScreenWidth into Height. Size(Height,
            // Width) then takes the width first, so stored ScreenWidth 800 and ScreenHeight 600
            // give a size 800 wide and 600 high. Missing rows leave 0.
            foreach (TypedDataSets.Startup.StartupDataRow DR in _ind.Startup.StartupData.Select("ItemType= 2").Cast<TypedDataSets.Startup.StartupDataRow>())
            {
                if (DR.ItemDesc == "ScreenHeight")
                {
                    Width = Convert.ToInt32(DR.ItemData);
                }
                if (DR.ItemDesc == "ScreenWidth")
                {
                    Height = Convert.ToInt32(DR.ItemData);
                }
                if (DR.ItemDesc == "ScreenLeft")
                {
                    X = Convert.ToInt32(DR.ItemData);
                }
                if (DR.ItemDesc == "ScreenTop")
                {
                    Y = Convert.ToInt32(DR.ItemData);
                }
            }
            _IC.parentIntRates.ReportSize = new Size(Height, Width);
            _IC.parentIntRates.RepPoint = new Point(X, Y);
            // IRS mode is on when either the FIRS or the NJIRS feature is present, the same test
            // that narrows the export module list.
            _IC.parentIntRates.IRS = _ind.Features.Contains(featureList.FIRS) || _ind.Features.Contains(featureList.NJIRS);
            _IC.parentIntRates.MainForm = _IC.MainFrm;
            _IC.parentIntRates.LoadThis(PCObj);
            // Layout is suspended while the control is added, so the panel lays out once when it
            // resumes.
            _IC.MainFrm.pnlRight.SuspendLayout();
            _IC.MainFrm.pnlRight.Controls.Add(_IC.parentIntRates);
            _IC.MainFrm.pnlRight.ResumeLayout();
            PCObj = null;
            IntRatesAsm=null;
        }
    }
}
