/*
 * Routes main-menu choices either to a work panel in the right-hand pane or to a modal action, and
 * keeps the shared module and general datasets current with the data file. StandardMenuProcess
 * handles the panel options. Each option runs its own guards, then initializes its panel in _IC,
 * reloads the datasets, loads the panel and calls Begin. Any guard that fails falls back to the
 * file-selection view through ResetCurrentFile and returns false. StandardMenuFormProcess does the
 * same for dialogs and one-shot actions, while TurnOnPenaltyFlages and MainMenuInitialization set
 * up the left-hand menu that raises these choices.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using AutoUpdate;
using DataVdb;
using DMICustomMessageBox;
using InterestNetSingleton;
using InterestRatesPlugInLib;
using LAP;
using ReportingUtils;
using TPSPlugInLib;
using SOLTrackingPlugInLib;
using TypedDataSets;

namespace InterestNet
{
    public sealed partial class FormNav
    {
        /// <summary>
        /// Suspends layout of the right panel, then runs only the block for mo. A guard that fails
        /// calls ResetCurrentFile, resumes layout and returns false, so the caller sees that
        /// nothing new was shown. A block that passes sets NewParent, and the shared tail after the
        /// blocks commits it, tags it and shows it. If mo matches no block, NewParent keeps
        /// whatever it held before and the tail still runs. ReturnValue is never changed, so
        /// reaching the end returns true.
        /// </summary>
        private bool StandardMenuProcess(MainMenuOptions mo, string ItemName)
        {
            bool ReturnValue = true;

            // The form path in StandardMenuFormProcess sets this flag to true; this panel path
            // clears it before any switch.
            _IC.MainformMenu.ModalReturn = false;
            //Suspend all graphics cal;culations while switching panels.
            _IC.MainFrm.pnlRight.SuspendLayout();
            // EasyInt is the only penalty panel here that skips both the EZ conversion and the
            // data-file check. Its sequence (initialize, reload datasets, load, copy background,
            // Begin) is the template the other panel blocks follow.
            if (mo == MainMenuOptions.EasyInt)
            {
                EasyInterestInitialization();
                // The reload runs after initialization and before the load step, so a panel loads
                // against _IC.DMIModule and _IC.DMIGeneral as replaced by
                // CheckAndReloaddsDMIModuleAndGeneral when the file changed on disk.
                CheckAndReloaddsDMIModuleAndGeneral();
                NewParent = (EasyInterestParent)_IC.ParentEasyInterest;
                EasyInterestLoad();
                // The panel takes the right pane's current back colour before Begin runs.
                _IC.ParentEasyInterest.ParentBackGround = _IC.MainFrm.pnlRight.BackColor;
                _IC.ParentEasyInterest.Begin();
            }

            if (mo == MainMenuOptions.EstPay)
            {
                // The conversion must succeed before anything else. A false result aborts the
                // switch before the data-file check is reached, so the user sees no "No Current
                // Data File" message in that case.
                if (!ConvertEZtoStandard(ItemName))
                {
                    ResetCurrentFile();

                    //resuem graphics and calculations.
                    _IC.MainFrm.pnlRight.ResumeLayout();
                    return false;
                }
                // A null or empty FilePath is how this code detects that no client data file is
                // open. The same test guards every option that needs a file.
                if (_IC.CurrentDataFile.FilePath == null || _IC.CurrentDataFile.FilePath.Length == 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "This function is only available if there is a client data file loaded.  Please either create or open an existing one before continuing.", "No Current Data File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ResetCurrentFile();

                    //resuem graphics and calculations.
                    _IC.MainFrm.pnlRight.ResumeLayout();
                    return false;
                }

                // Only after both guards pass does the panel get created and started, so a refused
                // option never builds its panel.
                EstimatedPaymentInitialization();
                CheckAndReloaddsDMIModuleAndGeneral();
                NewParent = (EstimatedPaymentParent)_IC.ParentEstimatedPayment;
                EstimatedPaymentLoad();
                _IC.ParentEstimatedPayment.ParentBackGround = _IC.MainFrm.pnlRight.BackColor;
                _IC.ParentEstimatedPayment.Begin();
            }

            // Same two guards, in the same order, as EstPay.
            if (mo == MainMenuOptions.FailPF)
            {
                if (!ConvertEZtoStandard(ItemName))
                {
                    ResetCurrentFile();

                    //resuem graphics and calculations.
                    _IC.MainFrm.pnlRight.ResumeLayout();
                    return false;
                }
                if (_IC.CurrentDataFile.FilePath == null || _IC.CurrentDataFile.FilePath.Length == 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "This function is only available if there is a client data file loaded.  Please either create or open an existing one before continuing.", "No Current Data File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ResetCurrentFile();

                    //resuem graphics and calculations.
                    _IC.MainFrm.pnlRight.ResumeLayout();
                    return false;
                }

                FailureToFilePayInitialization();
                CheckAndReloaddsDMIModuleAndGeneral();
                NewParent = (FTFPParentCtrl)_IC.ParentFailureToFilePay;
                FailureToFilePay();
                _IC.ParentFailureToFilePay.ParentBackGround = _IC.MainFrm.pnlRight.BackColor;
                _IC.ParentFailureToFilePay.Begin();
            }

            // Same two guards as EstPay; the tail later moves focus to _IC.FTDPenaltyGeneralCtrl
            // for this panel.
            if (mo == MainMenuOptions.FailDPT)
            {
                if (!ConvertEZtoStandard(ItemName))
                {
                    ResetCurrentFile();

                    //resuem graphics and calculations.
                    _IC.MainFrm.pnlRight.ResumeLayout();
                    return false;
                }
                if (_IC.CurrentDataFile.FilePath == null || _IC.CurrentDataFile.FilePath.Length == 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "This function is only available if there is a client data file loaded.  Please either create or open an existing one before continuing.", "No Current Data File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ResetCurrentFile();

                    //resuem graphics and calculations.
                    _IC.MainFrm.pnlRight.ResumeLayout();
                    return false;
                }

                FailureToDepositInitialization();
                CheckAndReloaddsDMIModuleAndGeneral();
                NewParent = (FailureToDepositParent)_IC.ParentFailureToDeposit;
                FailureToDepositLoad();
                _IC.ParentFailureToDeposit.ParentBackGround = _IC.MainFrm.pnlRight.BackColor;
                _IC.ParentFailureToDeposit.Begin();
            }

            // Same two guards as EstPay.
            if (mo == MainMenuOptions.AccRelated)
            {
                if (!ConvertEZtoStandard(ItemName))
                {
                    ResetCurrentFile();
                    //resuem graphics and calculations.
                    _IC.MainFrm.pnlRight.ResumeLayout();
                    return false;
                }
                if (_IC.CurrentDataFile.FilePath == null || _IC.CurrentDataFile.FilePath.Length == 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "This function is only available if there is a client data file loaded.  Please either create or open an existing one before continuing.", "No Current Data File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ResetCurrentFile();
                    //resuem graphics and calculations.
                    _IC.MainFrm.pnlRight.ResumeLayout();
                    return false;
                }

                AccuracyRelatedInitialization();
                CheckAndReloaddsDMIModuleAndGeneral();
                NewParent = (AccuracyRelatedParent)_IC.ParentAccuracyRelated;
                AccuracyRelatedLoad();
                _IC.ParentAccuracyRelated.ParentBackGround = _IC.MainFrm.pnlRight.BackColor;
                _IC.ParentAccuracyRelated.Begin();
            }

            // Same two guards as EstPay.
            if (mo == MainMenuOptions.ImpMod)
            {
                if (!ConvertEZtoStandard(ItemName))
                {
                    ResetCurrentFile();

                    //resuem graphics and calculations.
                    _IC.MainFrm.pnlRight.ResumeLayout();
                    return false;
                }
                if (_IC.CurrentDataFile.FilePath == null || _IC.CurrentDataFile.FilePath.Length == 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "This function is only available if there is a client data file loaded.  Please either create or open an existing one before continuing.", "No Current Data File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ResetCurrentFile();

                    //resuem graphics and calculations.
                    _IC.MainFrm.pnlRight.ResumeLayout();
                    return false;
                }


                ImportModulesInitialization();
                CheckAndReloaddsDMIModuleAndGeneral();
                NewParent = (ImportModulesParent)_IC.ParentImportModules;
                ImportModuleLoad();
                _IC.ParentImportModules.ParentBackGround = _IC.MainFrm.pnlRight.BackColor;
                _IC.ParentImportModules.Begin();
            }

            // ImpIDRS has no guards at all. It opens without a converted file or a loaded data
            // file, and the tail then focuses the file-name box of _IC.ImportPDMIFileDef.
            if (mo == MainMenuOptions.ImpIDRS)
            {
                ImportIDRSMasterFileInitialization();
                CheckAndReloaddsDMIModuleAndGeneral();
                NewParent = (ImportIDRSMasterFileParent)_IC.ParentImportIDRSMasterFile;
                ImportIDRSMasterLoad();
                _IC.ParentImportIDRSMasterFile.ParentBackGround = _IC.MainFrm.pnlRight.BackColor;
                _IC.ParentImportIDRSMasterFile.Begin();
            }

            // ImpNet checks only for a loaded data file and does not run the EZ conversion.
            if (mo == MainMenuOptions.ImpNet)
            {
                if (_IC.CurrentDataFile.FilePath == null || _IC.CurrentDataFile.FilePath.Length == 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "This function is only available if there is a client data file loaded.  Please either create or open an existing one before continuing.", "No Current Data File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ResetCurrentFile();

                    //resuem graphics and calculations.
                    _IC.MainFrm.pnlRight.ResumeLayout();
                    return false;
                }

                ImportPriorNettingAdjInitialization();
                CheckAndReloaddsDMIModuleAndGeneral();
                NewParent = (ImportPriorNettingAdjParent)_IC.ParentImportPriorNettingAdj;
                ImportPriorNettingAdjLoad();
                _IC.ParentImportPriorNettingAdj.ParentBackGround = _IC.MainFrm.pnlRight.BackColor;
                _IC.ParentImportPriorNettingAdj.Begin();
            }

            // ExpMod adds a third guard after conversion and the file check: the module table of
            // the loaded file must not be empty.
            if (mo == MainMenuOptions.ExpMod)
            {
                if (!ConvertEZtoStandard(ItemName))
                {
                    ResetCurrentFile();

                    //resuem graphics and calculations.
                    _IC.MainFrm.pnlRight.ResumeLayout();
                    return false;
                }
                if (_IC.CurrentDataFile.FilePath == null || _IC.CurrentDataFile.FilePath.Length == 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "This function is only available if there is a client data file loaded.  Please either create or open an existing one before continuing.", "No Current Data File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ResetCurrentFile();

                    //resuem graphics and calculations.
                    _IC.MainFrm.pnlRight.ResumeLayout();
                    return false;
                }

                // With zero rows in _IC.DMIModule.Module there is nothing to act on, so the option
                // is refused with its own message. The tests run in order, so this one is reached
                // only when a file is loaded.
                if (_IC.DMIModule.Module.Count == 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "There are no modules available in the current file.", "No Modules Available", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ResetCurrentFile();

                    //resume graphics and calculations.
                    _IC.MainFrm.pnlRight.ResumeLayout();
                    return false;
                }

                ExportModulesInitialization();
                CheckAndReloaddsDMIModuleAndGeneral();
                NewParent = (ExportModulesParent)_IC.ParentExportModules;
                ExportModuleLoad();
                _IC.ParentExportModules.ParentBackGround = _IC.MainFrm.pnlRight.BackColor;
                _IC.ParentExportModules.Begin();
            }

            // ExpF48 checks the file and the module count but skips the EZ conversion.
            if (mo == MainMenuOptions.ExpF48)
            {
                if (_IC.CurrentDataFile.FilePath == null || _IC.CurrentDataFile.FilePath.Length == 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "This function is only available if there is a client data file loaded.  Please either create or open an existing one before continuing.", "No Current Data File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ResetCurrentFile();

                    //resuem graphics and calculations.
                    _IC.MainFrm.pnlRight.ResumeLayout();
                    return false;
                }
                if (_IC.DMIModule.Module.Count == 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "There are no modules available in the current file.", "No Modules Available", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ResetCurrentFile();

                    //resuem graphics and calculations.
                    _IC.MainFrm.pnlRight.ResumeLayout();
                    return false;
                }

                ExportF48BaseCaseInitialization();
                CheckAndReloaddsDMIModuleAndGeneral();
                NewParent = (ExportF48BaseCaseParent)_IC.ParentExportF48BaseCase;
                ExportF48BaseCaseLoad();
                _IC.ParentExportF48BaseCase.ParentBackGround = _IC.MainFrm.pnlRight.BackColor;
                _IC.ParentExportF48BaseCase.Begin();
            }

            // ExpCSV uses the same two guards as ExpF48 and no conversion.
            if (mo == MainMenuOptions.ExpCSV)
            {
                if (_IC.CurrentDataFile.FilePath == null || _IC.CurrentDataFile.FilePath.Length == 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "This function is only available if there is a client data file loaded.  Please either create or open an existing one before continuing.", "No Current Data File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ResetCurrentFile();

                    //resuem graphics and calculations.
                    _IC.MainFrm.pnlRight.ResumeLayout();
                    return false;
                }
                if (_IC.DMIModule.Module.Count == 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "There are no modules available in the current file.", "No Modules Available", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ResetCurrentFile();

                    //resuem graphics and calculations.
                    _IC.MainFrm.pnlRight.ResumeLayout();
                    return false;
                }

                ExportModuleCSVInitialization();
                CheckAndReloaddsDMIModuleAndGeneral();
                NewParent = (ExportModuleCSVParent)_IC.ParentExportCSV;
                ExportModuleLoadCSV();
                _IC.ParentExportCSV.ParentBackGround = _IC.MainFrm.pnlRight.BackColor;
                _IC.ParentExportCSV.Begin();
            }

            // Search uses all three guards: conversion, loaded file and at least one module.
            if (mo == MainMenuOptions.Search)
            {
                if (!ConvertEZtoStandard(ItemName))
                {
                    ResetCurrentFile();

                    //resuem graphics and calculations.
                    _IC.MainFrm.pnlRight.ResumeLayout();
                    return false;
                }
                if (_IC.CurrentDataFile.FilePath == null || _IC.CurrentDataFile.FilePath.Length == 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "This function is only available if there is a client data file loaded.  Please either create or open an existing one before continuing.", "No Current Data File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ResetCurrentFile();

                    //resuem graphics and calculations.
                    _IC.MainFrm.pnlRight.ResumeLayout();
                    return false;
                }
                if (_IC.DMIModule.Module.Count == 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "There are no modules available in the current file.", "No Modules Available", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ResetCurrentFile();

                    //resuem graphics and calculations.
                    _IC.MainFrm.pnlRight.ResumeLayout();
                    return false;
                }

                SearchInitialization();
                CheckAndReloaddsDMIModuleAndGeneral();
                NewParent = (SearchParent)_IC.ParentSearch;
                SearchLoad();
                _IC.ParentSearch.ParentBackGround = _IC.MainFrm.pnlRight.BackColor;
                _IC.ParentSearch.Begin();
            }

            // CompFile needs only the conversion. It does not require a loaded data file or any
            // modules.
            if (mo == MainMenuOptions.CompFile)
            {
                if (!ConvertEZtoStandard(ItemName))
                {
                    ResetCurrentFile();

                    //resuem graphics and calculations.
                    _IC.MainFrm.pnlRight.ResumeLayout();
                    return false;
                }

                CompFilesInitialization();
                CheckAndReloaddsDMIModuleAndGeneral();
                NewParent = (CompFilesParent)_IC.ParentCompFiles;
                CompFilesLoad();
                _IC.ParentCompFiles.ParentBackGround = _IC.MainFrm.pnlRight.BackColor;
                _IC.ParentCompFiles.Begin();
            }

            // The three plug-in options (TranProc, SolWin, IntRates) first test for a required
            // library under _ind.Root. They set NewParent but call no Load or Begin here; TranProc
            // and SolWin are loaded in the tail, once currentParent has been tested by type.
            if (mo == MainMenuOptions.TranProc)
            {
                // The path is built by plain concatenation, so _ind.Root is expected without a
                // trailing separator.
                if (!File.Exists(_ind.Root + "\\GALDANEX.dll"))
                {
                    DMIMessageBox.Show(_IC.MainFrm, "Transcript Processing system files not found.  Contact Support for assistance.", "TPS Missing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ResetCurrentFile();

                    //resuem graphics and calculations.
                    _IC.MainFrm.pnlRight.ResumeLayout();
                    return false;
                }
                TranProcInitialization();
                CheckAndReloaddsDMIModuleAndGeneral();
                NewParent = (TPSPlugIn)_IC.ParentTranProc;
            }

            if (mo == MainMenuOptions.SolWin)
            {
                if (!File.Exists(_ind.Root + "\\SOLWin.dll"))
                {
                    DMIMessageBox.Show(_IC.MainFrm, "SOL Tracking system files not found.  Contact Support for assistance.", "SOL Tracking Missing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ResetCurrentFile();

                    //resuem graphics and calculations.
                    _IC.MainFrm.pnlRight.ResumeLayout();
                    return false;
                }
                // While _ind.SOLBatchRunning is set, the panel is refused and the user is told to
                // try later, even though the library is present.
                if (!_ind.SOLBatchRunning)
                {
                    SOLWinInitialization();
                    CheckAndReloaddsDMIModuleAndGeneral();
                    NewParent = (SOLTrackingPlugIn)_IC.ParentSOLWin;
                }
                else
                {
                    DMIMessageBox.Show(_IC.MainFrm, "SOL Tracking batch processing currently running.  Please try again later.", "SOL Tracking Missing", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ResetCurrentFile();

                    //resuem graphics and calculations.
                    _IC.MainFrm.pnlRight.ResumeLayout();
                    return false;
                }
            }

            if (mo == MainMenuOptions.IntRates)
            {
                // Same file-presence guard as the other plug-ins, against a different library
                // name.
                if (!File.Exists(_ind.Root + "\\InterestRateControl.dll"))
                {
                    DMIMessageBox.Show(_IC.MainFrm, "Interset Rates system files not found.  Contact Support for assistance.", "Interest Rates Missing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ResetCurrentFile();

                    //resuem graphics and calculations.
                    _IC.MainFrm.pnlRight.ResumeLayout();
                    return false;
                }
                // Passes true only when a previous panel exists and its ToString text contains
                // "SingleModule". With no previous panel, or any other text, it passes false.
                InterestRatesSystem((lastParent != null && lastParent.ToString().Contains("SingleModule")) ? true : false);
                CheckAndReloaddsDMIModuleAndGeneral();
                NewParent = (InterestRatePlugIn)_IC.parentIntRates;
            }

            // Neither flag is set in this method. When the menu was not cancelled, the panel built
            // above becomes current, and the option and mid-top control references are cleared so
            // the new panel starts without them.
            if (!menuCancel)
            {
                currentParent = NewParent;
                currentOptionControl = null;
                currentMidTopCtrl = null;
            }
            else if (!ChildCancel)
            {
                // When the menu was cancelled but the child was not, the old panel stays current
                // and is marked "canceled", and focus goes back to the menu.
                currentParent.Tag = "canceled";
                _IC.MainformMenu.Focus();
            }

            // The type test runs on currentParent. After a cancel, that is still the old panel,
            // not NewParent. Every branch stores ItemName in ItemTag, and only the TPS and SOL
            // plug-ins get their Load call here.
            if (currentParent is TPSPlugIn)
            {
                TPSPlugIn TP = (TPSPlugIn)currentParent;
                TranProcLoad();
                TP.ItemTag = ItemName;
            }
            else if (currentParent is SOLTrackingPlugIn)
            {
                SOLTrackingPlugIn SOLPlugIn = (SOLTrackingPlugIn)currentParent;
                SOLWinLoad();
                SOLPlugIn.ItemTag = ItemName;
            }
            else if (currentParent is InterestRatePlugIn)
            {
                InterestRatePlugIn IntRatesPlugIn = (InterestRatePlugIn)currentParent;
                IntRatesPlugIn.ItemTag = ItemName;
            }
            else if (currentParent is CurrentDataFileCtrl)
            {
                CurrentDataFileCtrl cdf = (CurrentDataFileCtrl)currentParent;
                cdf.ItemTag = ItemName;
            }
            else
            {
                // Any panel that is not one of the four types above is cast to ControlTemplate. A
                // panel of another type would throw InvalidCastException at this cast.
                ControlTemplate ct = (ControlTemplate)currentParent;
                ct.ItemTag = ItemName;
                ct.SetPnlTop(); //..so that we have graph on 1st enter to right cell

                // Focus is placed on a specific control only for these two panel types; all other
                // panels keep default focus.
                if (currentParent is ImportIDRSMasterFileParent)
                {
                    _IC.ImportPDMIFileDef.txtFileName.Focus();
                }

                if (currentParent is FailureToDepositParent)
                {
                    _IC.FTDPenaltyGeneralCtrl.Focus();
                }
            }

            // Every path that reaches this point shows the current panel, whether new or kept
            // after a cancel.
            currentParent.Visible = true;

            //resume graphics and calculations.
            _IC.MainFrm.pnlRight.ResumeLayout();
            return ReturnValue;
        }

        /// <summary>
        /// Handles options that run as dialogs or one-shot actions rather than right-pane panels.
        /// If mo is not one of the listed options, HandleForm stays false and the method returns
        /// true at once, doing nothing. Unlike StandardMenuProcess it does not suspend layout, so
        /// its early returns skip ResumeLayout. ReturnValue stays true; false comes only from a
        /// failed data-file check or an update already in progress.
        /// </summary>
        private bool StandardMenuFormProcess(MainMenuOptions mo, string ItemName)
        {
            bool ReturnValue = true;
            bool HandleForm = false;
            // Marks this as the modal path; StandardMenuProcess clears the same flag.
            _IC.MainformMenu.ModalReturn = true;

            // Both file-import options share one data-file guard, and each selected option records
            // ItemName as currentModalForm.
            if (mo == MainMenuOptions.ImpF48 || mo == MainMenuOptions.ImpB48)
            {
                if (_IC.CurrentDataFile.FilePath == null || _IC.CurrentDataFile.FilePath.Length == 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "This function is only available if there is a client data file loaded.  Please either create or open an existing one before continuing.", "No Current Data File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ResetCurrentFile();
                    return false;
                }
                HandleForm = true;
                currentModalForm = ItemName;
            }

            if (mo == MainMenuOptions.PWCurrent)
            {
                if (_IC.CurrentDataFile.FilePath == null || _IC.CurrentDataFile.FilePath.Length == 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "This function is only available if there is a client data file loaded.  Please either create or open an existing one before continuing.", "No Current Data File", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ResetCurrentFile();
                    return false;
                }
                HandleForm = true;
                currentModalForm = ItemName;
            }

            // CheckForUpds, SysOpt, LicRenew and About need no data file, so they only mark the
            // form as handled.
            if (mo == MainMenuOptions.CheckForUpds)
            {
                HandleForm = true;
                currentModalForm = ItemName;
            }

            if (mo == MainMenuOptions.SysOpt)
            {
                HandleForm = true;
                currentModalForm = ItemName;
            }

            if (mo == MainMenuOptions.LicRenew)
            {
                HandleForm = true;
                currentModalForm = ItemName;
            }

            if (mo == MainMenuOptions.About)
            {
                HandleForm = true;
                currentModalForm = ItemName;
            }

            // Unlisted options end here with true and no side effects beyond ModalReturn.
            if (!HandleForm)
            {
                return ReturnValue;
            }

            // Cancel handling mirrors the panel path. Here the modal item name is recorded instead
            // of a new panel, and after a menu-only cancel the existing panel is marked
            // "canceled".
            if (!menuCancel)
            {
                currentModalForm = ItemName;
                currentOptionControl = null;
                currentMidTopCtrl = null;
            }
            else if (!ChildCancel)
            {
                currentParent.Tag = "canceled";
                _IC.MainformMenu.Focus();
            }

            // The actions below run only when neither cancel flag is set. The menuCancel test
            // appears twice, which has the same result as testing it once.
            if ((!menuCancel) && (!menuCancel) && (!ChildCancel))
            {
                if (mo == MainMenuOptions.ImpF48)
                {
                    ImportModulesFromE48File();
                }

                if (mo == MainMenuOptions.ImpB48)
                {
                    ImportModulesFromB48File();
                }

                if (mo == MainMenuOptions.PWCurrent)
                {
                    EditFilePassword();
                }

                if (mo == MainMenuOptions.CheckForUpds)
                {
                    // When automatic update checking is enabled but has not yet run, the manual
                    // check is refused with a message. Otherwise the method checks whether an FTP
                    // link already exists.
                    if (_ind.DoAutoUpdateCheck && !_ind.AutoUpdateRun)
                    {
                        DMIMessageBox.Show(_IC.MainFrm, "Auto Update in progress, please try again later.", "Auto Update", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        //if FTPLnk is not null then auto update in progress.
                        if ((AutoUpdateSingleton.Instance.FtpLnk != null) && (!AutoUpdateSingleton.Instance.FtpLnk.IsDisposed))
                        {
                            // An existing, undisposed FTP link on the singleton ends the method
                            // with false and no message, and it skips the panel restore at the
                            // end.
                            return false;
                        }
                        AutoUpdateSingleton aus = AutoUpdateSingleton.Instance;
                        // A HelpSystemControl is created only to ask whether the knowledge base is
                        // installed. The answer is stored on the singleton before the manual check
                        // runs, and the using blocks dispose both helpers.
                        using (HelpSystemControl hs = new HelpSystemControl(0, _IC.MainFrm))
                        {
                            aus.KBPresent = hs.KnowledgeBaseInstalled();
                        }
                        using (AutoUpdateProcessing au = new AutoUpdateProcessing(_IC))
                        {
                            au.CheckForUpdatesManual();
                        }
                        SetMessage();
                    }
                }

                if (mo == MainMenuOptions.SysOpt)
                {
                    RunSystemOptions();
                }


                if (mo == MainMenuOptions.LicRenew)
                {
                    using (LicenseProcessing lp = new LicenseProcessing(_IC))
                    {
                        // The version is read before renewal and compared after it. For example,
                        // LastVer 3 and NVersion still 3 only refreshes the status message, while
                        // NVersion 4 closes the main form and starts the splash executable from
                        // _ind.Root to restart.
                        int LastVer = _ind.NVersion;
                        lp.RenewLicense(false);
                        if (_ind.NVersion == LastVer)
                        {
                            SetMessage();
                        }
                        else
                        {
                            DMIMessageBox.Show(_IC.MainFrm, "The system version has been changed.  InterestNet will now restart.", "InterestNet Restarting", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            _IC.MainFrm.Close();
                            System.Diagnostics.Process.Start(_ind.Root + "\\InterestNetSplash.EXE");
                        }
                    }
                }

                if (mo == MainMenuOptions.About)
                {
                    using (LicenseProcessing lp = new LicenseProcessing(_IC))
                    {
                        lp.ShowAbout(false);
                    }
                }
            }

            // About and CheckForUpds leave the right pane as it was. For every other option,
            // including unlisted ones, this block makes sure a panel is visible afterwards.
            if ((mo != MainMenuOptions.About) && (mo != MainMenuOptions.CheckForUpds))
            {
                if (currentParent is CurrentDataFileCtrl)
                {
                    currentParent.Visible = true;
                }
                else if (currentParent == null || currentParent.IsDisposed)
                {
                    currentParent = _IC.CurrentDataFile;
                    currentParent.Visible = true;
                    _IC.MainformMenu.SetCurrentItem = "SELECTFILE";
                }
                // The expiration and help-description labels are made visible only when they hold
                // text, so empty labels stay hidden.
                if (_IC.MainFrm.edtexpiration.Text.Length > 0)
                {
                    _IC.MainFrm.edtexpiration.Visible = true;
                }
                if (_IC.MainFrm.IrsHelpDesc.Text.Length > 0)
                {
                    _IC.MainFrm.IrsHelpDesc.Visible = true;
                }
            }

            return ReturnValue;
        }

        /// <summary>
        /// Asks the data layer whether the file on disk has changed and installs fresh copies of
        /// the module and general datasets when it has. Returns true only when the datasets were
        /// replaced. It returns false when no file path is set, when nothing changed, or after a
        /// reported error.
        /// </summary>
        public bool CheckAndReloaddsDMIModuleAndGeneral()
        {
            if (_IC.CurrentDataFile.FilePath != null && _IC.CurrentDataFile.FilePath.Length > 0)
            {
                bool ReturnValue = false;
                DataSet NewModule = new DataSet();
                DataSet NewGeneral = new DataSet();
                NewModule = _IC.DMIModule;
                NewGeneral = _IC.DMIGeneral;
                // The datasets go in by ref, so the data layer can hand back different instances.
                // A negative result is an error code that is shown to the user, a positive result
                // means changes were found, and zero means no change.
                int retVal = vdbDataLayer.CheckAndReloadDataSet(_IC.CurrentDataFile.FilePath, ref NewModule, ref NewGeneral);
                if (retVal < 0)
                {
                    DMIMessageBox.Show("An error occurred while determining changes made to the data file by other users.  Please contact Support and provide the following error code: " + retVal + ".", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _IC.MainFrm.ResumeLayout();
                    NewModule.Dispose();
                    NewGeneral.Dispose();
                    return false;
                }
                else if (retVal > 0)
                {
                    ReturnValue = true;
                    // Copy() builds new DataSet instances, and the casts require those copies to
                    // be the typed dsModule and dsGeneral.
                    _IC.DMIModule = (dsModule)NewModule.Copy();
                    _IC.DMIGeneral = (dsGeneral)NewGeneral.Copy();
                }
                NewModule.Dispose();
                NewGeneral.Dispose();
                return ReturnValue;
            }
            return false;
        }

        /// <summary>
        /// Opens another top-level window on the current file path. SplashCallBack.NoServer is set
        /// true only for the duration of the call. A null window means the request was refused, and
        /// the message states the limit of two instances per file.
        /// </summary>
        private void MainformMenu_NewInstSamefile()
        {
            int Instance = 0;
            SplashCallBack.NoServer = true;
            Form mdiChild = Mainform2.CreateCopyOfTopLevelWindow(_IC.CurrentDataFile.FilePath, false, _IC.MainFrm, out Instance);
            SplashCallBack.NoServer = false;

            if (mdiChild == null)
            {
                DMIMessageBox.Show(_IC.MainFrm, "No more than two instances of a file allowed.");
            }
        }

        /// <summary>
        /// Returns the right pane to the file-selection view. If that view is already current, it
        /// is simply shown again, with each label shown only if it has text. Otherwise the
        /// selection handler is run as if SELECTFILE had been clicked, and the menu highlight is
        /// set to match.
        /// </summary>
        private void ResetCurrentFile()
        {
            if (currentParent is CurrentDataFileCtrl)
            {
                currentParent.Visible = true;
                if (_IC.MainFrm.edtexpiration.Text.Length > 0)
                {
                    _IC.MainFrm.edtexpiration.Visible = true;
                }
                if (_IC.MainFrm.IrsHelpDesc.Text.Length > 0)
                {
                    _IC.MainFrm.IrsHelpDesc.Visible = true;
                }
            }
            else
            {
                MainformMenu_SelectionClick("SELECTFILE");
                //Set the selection that was
                //unselected to this now.
                _IC.MainformMenu.SetCurrentItem = "SELECTFILE";
            }
        }

        /// <summary>
        /// Clears all four penalty flags first, so after each call only penalties found for ModNo
        /// are flagged. A ModNo of -1 leaves them all off, as do a missing file path, a null module
        /// dataset or an empty PenaltySummary.
        /// </summary>
        private void TurnOnPenaltyFlages(int ModNo)
        {
            _IC.MainformMenu.PenaltyFlag(InterestNetMenu.Penalties.EstPay, false);
            _IC.MainformMenu.PenaltyFlag(InterestNetMenu.Penalties.FailPF, false);
            _IC.MainformMenu.PenaltyFlag(InterestNetMenu.Penalties.FailDpt, false);
            _IC.MainformMenu.PenaltyFlag(InterestNetMenu.Penalties.AccRelated, false);

            if (ModNo == -1)
                return;

            if (_IC == null || _IC.CurrentDataFile.FilePath == null || (_IC.DMIModule == null) || (_IC.DMIModule.PenaltySummary.Count == 0))
            {
                return;
            }

            DataRow[] FoundRows;
            // The filter is built from the integer, for example "ModNo=5", and returns only the
            // summary rows for that module.
            FoundRows = _IC.DMIModule.PenaltySummary.Select("ModNo=" + ModNo);

            dsModule.PenaltySummaryRow dr;
            // Each row sets at most one flag, and continue skips the remaining tests for that row.
            // For example, rows with PenNo 100002 and 102500 turn on FailPF and AccRelated and
            // leave EstPay and FailDpt off.
            foreach (DataRow drcurr in FoundRows)
            {
                dr = (dsModule.PenaltySummaryRow)drcurr;

                //Est Payments
                if ((dr.PenNo == 101001) || (dr.PenNo == 101002))
                {
                    _IC.MainformMenu.PenaltyFlag(InterestNetMenu.Penalties.EstPay, true);
                    continue;
                }
                //Fail To File Payments
                if ((dr.PenNo == 100001) || (dr.PenNo == 100002) || (dr.PenNo == 100003))
                {
                    _IC.MainformMenu.PenaltyFlag(InterestNetMenu.Penalties.FailPF, true);
                    continue;
                }
                //Fail To Deposit
                if ((dr.PenNo == 104001) || (dr.PenNo == 104002) || (dr.PenNo == 104003))
                {
                    _IC.MainformMenu.PenaltyFlag(InterestNetMenu.Penalties.FailDpt, true);
                    continue;
                }
                //Accuracy Related
                if (DataUtil.Between<int>(dr.PenNo, 102001, 103005))
                {
                    _IC.MainformMenu.PenaltyFlag(InterestNetMenu.Penalties.AccRelated, true);
                    continue;
                }
            }
        }

        /// <summary>
        /// Builds the left-hand menu control, adds it to pnlLeft and stores it in _IC.MainformMenu.
        /// This must run before the process methods above, which all read _IC.MainformMenu. It also
        /// hooks the form's closing and load events.
        /// </summary>
        private void MainMenuInitialization()
        {
            _IC.MainFrm.FormClosing += new FormClosingEventHandler(MainFrm_FormClosing);
            InterestNetMenu mm = new InterestNetMenu();
            _IC.MainFrm.pnlLeft.Controls.Add(mm);
            _IC.MainformMenu = mm;
            _IC.MainformMenu.Location = new System.Drawing.Point(0, 91);
            _IC.MainformMenu.Name = "TopMenu";
            _IC.MainformMenu.FileSelect = true;
            _IC.MainformMenu.Dock = System.Windows.Forms.DockStyle.Left;
            // Menu selections go to MainformMenu_SelectionClick, the same handler ResetCurrentFile
            // calls directly with "SELECTFILE".
            _IC.MainformMenu.ItemSelected += new InterestNetMenu.ItemSelectedDlgt(MainformMenu_SelectionClick);
            _IC.MainformMenu.NewInstSamefile += new InterestNetMenu.NewInstSameFileDlgt(MainformMenu_NewInstSamefile);
            _IC.MainformMenu.autoCheck += new InterestNetMenu.AutoCheckForUpdatesDlgt(MainformMenu_autoCheck);
            _IC.MainFrm.Load += new EventHandler(mf_Load);
        }
    }
}
