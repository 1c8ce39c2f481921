/*
 * Builds the navigation object for one main form and hooks it into that form's lifecycle. The
 * constructor loads application data and sets the form's FatalError flag on failure; otherwise it
 * creates the controls and starts a background update check. When a form is activated, one tagged
 * "Close Me" is closed. Otherwise the other open forms are flagged, and a flagged active form runs
 * a single multi-user data check on its file. After the first file load it may start the SOL auto
 * run, closes the form on a fatal error, and may switch to the EASYINT view; the update callback
 * and multi-module loading restore persisted settings and saved results.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using TPSPlugInLib;
using TypedDataSets;
using InterestRatesPlugInLib;
using SOLTrackingPlugInLib;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using IxdaRix;
using AutoUpdate;
using ReportingUtils;
using DMICustomMessageBox;
using DataVdb;
using ProductLicensingForms;
using System.Security.Cryptography;
using System.Security.Principal;
using InterestNetSingleton;

namespace InterestNet
{
    public sealed partial class FormNav
    {
        private bool compareViewAll = true;

		public FormNav(ref IntNetCtrls IC)
		{
			// _IC holds this form's controls, while _ind is the process-wide singleton, so
			// settings written to _ind are seen by every form instance.
			_IC=IC;
			_ind = IntNetAppObj.Instance;
            // KT-28, advertise presence of virtual environment.
            _ind.GTVirtualUser = DetectVirtualMachine();

			
			// On failure neither the controls nor the update processing are created, so later code
			// that uses _AutoUpdate must allow for it being null.
			if(!InitializeAppData()) 
			{
				_IC.MainFrm.FatalError = true;
			}
			else
			{
				InitControlObjects();	
				// The automatic update check waits in the background until a file is loaded and
				// then reports through MainformMenu_autoCheck.
				_AutoUpdate = new AutoUpdateProcessing(_IC);
				_AutoUpdate.autoCheck += MainformMenu_autoCheck;
				_AutoUpdate.CheckForUpdateAuto();
				// The text handed back by the splash callback is not used.
				string splashText = "";
				SplashCallBack.CallBack("Loading Global Objects", out splashText);
			}
			// Activated is subscribed in both branches, so a form tagged "Close Me" is still
			// closed on activation after a fatal error.
			_IC.MainFrm.Activated += new System.EventHandler(MainFrm_Activated);
			if(!_IC.MainFrm.FatalError)
			{
				// AfterFileLoad is attached only when no fatal error was raised.
				_IC.MainFrm.afterFirstFileLoad += new Mainform2.AfterFileLoadDlgt(AfterFileLoad);
			}
			ConvertVerticalFile=true;
		}

        /// <summary>
        /// Things that happen here need not be multi-instance safe, as a new Form NAV is created per instance.
        /// </summary>
        private void InitializeFormInstanceData()
        {


        }

        //VDI-5762
        public bool DetectVirtualMachine()
        {
            // if first 4 characters of the machine name are "VDI-", assert the virtual user flag.
            string myMachineName = Environment.MachineName;
            // For "vdi-ab12" the length check passes and "vdi-" becomes "VDI-", giving true; "VDI"
            // fails the length check first, so Substring never throws on short names.
            return ((myMachineName.Length >= 4 && myMachineName.Substring(0, 4).ToUpper() == "VDI-") ? true : false);
        }

        private void MainFrm_Activated(object sender, System.EventArgs e)
		{
			Form frm = (Form)sender;
			if (frm.Tag.ToString() == "Close Me")
			{
                if (_ind.SplashForm != null && !_ind.SplashForm.IsDisposed)
                {
                    _ind.SplashForm.Dispose();
                }
				frm.Close();
                return;
			}

			// Each form other than this one is flagged, so it runs its own multi-user check the
			// next time it is activated; this form's flag is left as it was.
			foreach (Mainform2 fm in MultiSDIApplication.Application.formCollection)
			{
				if (_IC.MainFrm.FormID != fm.FormID)
				{
					fm.OneTime = true;
				}
			}

			if (_IC.MainFrm.OneTime)
			{
				if (_IC.DMIGeneral != null)
				{

					// The flag is cleared before the check, so repeated activation of the same
					// form does not check again until another form has been activated.
					_IC.MainFrm.OneTime = false;
					if (_IC.CurrentDataFile.FilePath != null)
					{
						bool isChanging = false;
						bool refreshDone = false;
                        // CheckForChanges reports whether the file was altered, and
                        // ResetParentData is called through refreshAppData when the check reloads
                        // data; RefreshDone is read afterwards.
                        using (var mudc = new MultiUserDataCheck(_IC, _IC.CurrentDataFile.FilePath))
                        {
                            mudc.refreshAppData += ResetParentData;
                            isChanging = mudc.CheckForChanges();
                            refreshDone = mudc.RefreshDone;
                            if (isChanging)
                            {
                                StringBuilder sb = new StringBuilder();
                                StringBuilder sbOut = new StringBuilder();
                                string sName = null;
                                // Table names are grouped by dataset only while rows of the same
                                // dataset arrive next to each other. For example
                                // (A,t1),(A,t2),(B,t3) gives "A-t1,t2,\nB-t3,\n", keeping the
                                // trailing commas.
                                foreach (AlterTables s in mudc.AltTables)
                                {
                                    if (sName == null)
                                    {
                                        sName = s.DataSetName;
                                    }
                                    if (sName != s.DataSetName)
                                    {
                                        sbOut.Append(sName + "-" + sb.ToString() + "\n");
                                        sb.Clear();
                                        sName = s.DataSetName;
                                    }
                                    sb.Append(s.TableName + ",");
                                }
                                // The last group is flushed here. With no altered tables, sName
                                // stays null and the line is just "-".
                                sbOut.Append(sName + "-" + sb.ToString() + "\n");
                                // The user is told only when tables were reloaded. Feature 999
                                // shows the table list; otherwise the list goes only to the trace
                                // log.
                                if (refreshDone)
                                {
                                    if (_ind.Features.Contains(999))
                                    {
                                        DMIMessageBox.Show("Client Data has been altered by another user or instance." + "\n" + "\n" + sbOut.ToString() + "\n" + "These tables have been re-loaded, and any changes outstanding have been overwritten.  Please contact Support for clarification.", "Multi-User Data Warning");
                                    }
                                    else
                                    {
                                        DMIMessageBox.Show("Client Data has been altered by another user or instance." + "\n" + "\n" + "Please contact Support for clarification.", "Multi-User Data Warning");
                                        System.Exception ex = new System.Exception(sbOut.ToString());
                                        DataUtil.TraceWrite(ex);
                                    }
                                }
                            }
                        }
						
					}
				}
			}
		}
		private string MainformMenu_autoCheck(string selection)
		{
            Console.WriteLine("Auto check from menu click");
			string ret = "Ok";
			// "Abort" is returned when update checks are off, and also for a "CHECKFORUPDS"
			// selection (any case) while AutoUpdateRun is false.
			if (!_ind.DoAutoUpdateCheck)
			{
				return "Abort";
			}
			if (selection.ToUpper() == "CHECKFORUPDS")
			{
				if (!_ind.AutoUpdateRun)
				{
					return "Abort";
				}
			}
			// Otherwise the result is "CheckforUpds" when AutoUpdateRun is set and "Ok" when it is
			// not.
			if (_ind.AutoUpdateRun)
			{
				ret = "CheckforUpds";
			}
			if (_AutoUpdate!=null && _AutoUpdate.UpdateObj != null)
			{
				if (_AutoUpdate.UpdateObj.AutoCheck)
				{
					AutoUpdateSingleton updateInstance = AutoUpdateSingleton.Instance;
					// The prompt appears once, only after checking has finished and an update was
					// found. Further checks are disabled and a minimized window is restored first,
					// so the prompt is visible.
					if (_AutoUpdate.bUpdateAvailable && !_AutoUpdate.bStillChecking && _AutoUpdate.bshowOnce)
					{
						_ind.DoAutoUpdateCheck = false;
						if (_IC.MainFrm.WindowState == FormWindowState.Minimized) { _IC.MainFrm.WindowState = FormWindowState.Normal; }
						_AutoUpdate.bshowOnce = false;
						_AutoUpdate.UpdateObj.PromptUserForUpdates(1);
                        if (_AutoUpdate != null)
                        {
                            _AutoUpdate.Dispose();
                        }
					}
					else if (_AutoUpdate.bshowOnce && !_AutoUpdate.bStillChecking)
					{
						_ind.DoAutoUpdateCheck = false;
						_AutoUpdate.bshowOnce = false;
						string tempDir = _AutoUpdate.UpdateObj.GetTempDir();
						_AutoUpdate.UpdateObj.CleanUpTemp(tempDir);
					}
					// The startup table must contain an UpdateReminder row of ItemType 6; indexing
					// [0] throws when it is absent.
					if (updateInstance.TurnOnAutoChecking)
					{
						((DataTable)_ind.Startup.StartupData).Select("ItemType=6 and ItemDesc='UpdateReminder'")[0]["ItemData"] = "1";
					}
					else
					{
						((DataTable)_ind.Startup.StartupData).Select("ItemType=6 and ItemDesc='UpdateReminder'")[0]["ItemData"] = "0";
					}
					SetMessage();
				}
			}
			return ret;
		}

        private void AfterFileLoad()
        {
            // The SOL auto run starts only when no batch interface exists and feature 10 is
            // present without 102 or 104.
            if (_ind.BatchSOLInterface == null)
            {
                if (_ind.Features != null)
                {
                    if (_ind.Features.Contains(10) && !_ind.Features.Contains(102) && !_ind.Features.Contains(104))
                    {
                        SOLAutoRun();
                    }
                }
            }

            if (_IC.MainFrm.FatalError)
            {
                if (_ind.SplashForm != null && !_ind.SplashForm.IsDisposed)
                {
                    _ind.SplashForm.Dispose();
                }
                _IC.MainFrm.Close();
                // After closing, the splash executable under Root is started again when the reset
                // was caused by a version change.
                if (_resetDoToVersionChange)
                {
                    System.Diagnostics.Process.Start(_ind.Root + @"\InterestNetSplash.EXE");
                }
                return;
            }
			if (_ind.SplashForm != null && !_ind.SplashForm.IsDisposed)
			{
				_ind.SplashForm.Dispose();
			}			
			// With NVersion 0, a session with no file path, or a file whose first FileInfo row has
			// EasyInterestFile 1, opens on the EASYINT view.
			if (_ind.NVersion == 0)
			{
				if (_IC.CurrentDataFile.FilePath == null) 
				{
					MainformMenu_SelectionClick("EASYINT");
					_IC.MainformMenu.SetCurrentItem = "EASYINT";
					return;
				}	
				if (_IC.DMIGeneral.FileInfo[0].EasyInterestFile == 1)
				{
					MainformMenu_SelectionClick("EASYINT");							
					_IC.MainformMenu.SetCurrentItem = "EASYINT";
				}
			}
		}	
		
		private void cryload_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			// The cast assumes DoWork completed and stored a bool; if DoWork threw, reading
			// e.Result throws instead.
			if (!(bool)e.Result)
			{
				DMIMessageBox.Show(_IC.MainFrm, "A problem occurred initializing the reporting subsystem.  Please contact Support for assistance.", 
					"Unable to Launch System",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		private void cryload_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			// Runs on the background worker thread, so only the bool result crosses back to the UI
			// handler.
			e.Result = LoadCrystallObj.Load();
		}
        /// <summary>
        /// VDI-17308
        /// Allow managing of multi module and its own sandbox
        /// </summary>
        private void MultiModuleLoad()
        {
            // The module lists read the results of the last run as the single module screen keeps
            // them: empty until a run or the saved results fill them.
            _IC.RunCompsOut = new RunCompsOut();
            // Both result containers start empty and are filled only by a run or by the saved
            // results loaded below.
            _IC.RunCompsPrimaryOut = new RunCompsPrimaryOut();
            using (ControlDataUtils cd = new ControlDataUtils(_IC, ControlGroup.MultiModule))
            {
                // The four parent controls are loaded by the same ControlDataUtils instance, and
                // MMDS is captured before it is disposed.
                cd.LoadMultiModuleParent(_IC.MultiModuleProcessing);
                cd.LoadMultiModuleParent(_IC.MultiModuleSelection);
                cd.LoadMultiModuleParent(_IC.SelectedModulesNoNet);
                cd.LoadMultiModuleParent(_IC.SelectedModulesNetting);
                _IC.MultiModuleDataSet = cd.MMDS;
            }
            //some people have no saved modules. They will have nothing to load, and cause an exception here.
            if (_IC.MultiModuleDataSet.ModulesNoNet.Count() > 0)
            {
                // The count of selected no-net modules is stored as text.
                _IC.MultiModuleSelection.TotalModsSelected = _IC.SelectedModulesNoNet.SelectedModules.Count.ToString();
                using (ComputeResultsControl computeResults = new ComputeResultsControl(_IC))
                {
                    // Saved results are looked up by the identifier from the first FileInfo row
                    // and by the current netting setting.
                    computeResults.Identifier = _IC.DMIGeneral.FileInfo[0].Identifier;
                    computeResults.NettingOn = _IC.MultiModuleProcessing.NettingOn;

                    var resultsLoaded = computeResults.LoadSavedResults();

                    // The no-net list is refreshed with the pre-netting results; the netting list
                    // refreshes without arguments.
                    _IC.SelectedModulesNoNet.RefreshModes(computeResults.Resprenet);
                    _IC.SelectedModulesNetting.RefreshModes();
                    //this is just a check if results are loaded.  The message is handled in the loading method.
                    if (resultsLoaded)
                    {
                        // RequireCompute is cleared only when saved results loaded; otherwise it
                        // keeps its current value.
                        _IC.MultiModuleProcessing.RequireCompute = false;
                    }

                    // The netting and net-benefit results are copied even when nothing loaded,
                    // carrying whatever values computeResults holds.
                    _IC.MultiModuleProcessing.NettingResult = computeResults.Respostnet;
                    _IC.MultiModuleProcessing.NetBenResult = computeResults.Resnetben;
                    _IC.AnalResultsNetBen.NettingBen = computeResults.Resnetben;
                    // The source report is enabled only after the net-benefit results have been
                    // assigned.
                    EnableAnalResultsSourceReport();
                }
            }
            
        }
    }
}
