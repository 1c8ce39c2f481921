/*
 * Handles the main window's lifecycle and its help, support and e-mail links. On load, the
 * window's saved position and size are read from the startup table and checked against the
 * attached screens, and then the saved grid and control sizing is loaded. On close, each visible
 * editing area is asked to save or discard unsaved work; any of them can cancel the close. Once
 * the close goes ahead, the window geometry, sizing and menu state are written back, and open
 * reports and floating windows are disposed. The other methods show license and rate-update
 * notices, compress the results database on a background worker, build the main controls and
 * create the shared local data folders.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using Microsoft.Win32;

using ReportingUtils;
using DMICustomMessageBox;
using System.Diagnostics;
using System.ComponentModel;

namespace InterestNet {
	public sealed partial class FormNav {

		private void lnkGTIT_Click(object sender, EventArgs e)
		{
			// Starts whatever target the GTIT resource holds, using the shell's handling for that
			// kind of target.
			Process.Start(Properties.Resources.GTIT);
		}

		private void lnktutorials_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The shared help state is passed into a short-lived control. After the request it is
			// copied back, so changes made during the request outlast the control's disposal.
			using (HelpSystemControl hsc = new HelpSystemControl(1500, _IC.MainFrm) { HelpSystem = _ind.HelpSystem })
			{
				hsc.ProcessHelpRequest();
				_ind.HelpSystem = hsc.HelpSystem;
			}
		}

		private void pbYouTube_Click(object sender, EventArgs e)
		{
			PictureBox pb = (PictureBox)sender;

			// The clicked picture box's Tag holds the target to start; a box with a null Tag would
			// throw here.
			Process.Start(pb.Tag.ToString());
		}

		private void lnkDMIsupport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The default value of the mail clients key names the registered mail program.
			// GetValue returns "none" when the key exists but has no default value, and null when
			// the key is missing, so both mean no client.
			object dflt = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Clients\Mail", "", "none");

			if (dflt != null && dflt.ToString() != "none")
			{
				LinkLabel ll = (LinkLabel)sender;

				try
				{
					// A mailto target is handed to the shell, which opens a message with the
					// subject filled in; failures are traced and reported, not thrown.
					Process.Start("mailto:Support@vendor.example?subject=FenvoZo user support question");
				}
				catch (Exception exc)
				{
					DataUtil.TraceWrite(exc);
					DMIMessageBox.Show(_IC.MainFrm, "Unable to open E-mail Client.", "E-mail Client Unavailable", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			else
				DMIMessageBox.Show(_IC.MainFrm, "No E-mail Client exits.", "E-mail Client Missing", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		private void llEmailLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Uses the same mail client test as the support link; the recipient comes from the
			// GTEmail resource.
			object dflt = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Clients\Mail", "", "none");

			if (dflt != null && dflt.ToString() != "none")
			{
				LinkLabel ll = (LinkLabel)sender;

				try
				{
					Process.Start("mailto:" + Properties.Resources.GTEmail + "?subject=Generated DMI InterestNet Inquiry");
				}
				catch (Exception ex)
				{
					DataUtil.TraceWrite(ex);
					DMIMessageBox.Show(_IC.MainFrm, "Unable to open E-mail Client.", "E-mail Client Unavailable", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			else
				DMIMessageBox.Show(_IC.MainFrm, "No E-mail Client exits.", "E-mail Client Missing", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		private void bgwPackIt_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{

			// Result holds the boxed int set in bgwPackIt_DoWork; zero means the pack succeeded.
			if (e.Result.ToString() != "0")
			{
				int errorCode = Convert.ToInt32(e.Result);
				int x = _IC.MainFrm.Left;
				int y = _IC.MainFrm.Top;
				int ht = _IC.MainFrm.Height;
				int wid = _IC.MainFrm.Width;
				// Places the message box near the centre of the main window. For example, Left
				// 100, Width 1000, Top 50 and Height 700 give xx = 100 + 500 - 50 = 550 and yy =
				// 50 + 350 - 20 = 380.
				int xx = (x + (wid / 2)) - 50;
				int yy = (y + (ht / 2)) - 20;

				DMIMessageBox.Show(xx, yy, "An error occurred compressing results database.  \n\n\tError code: " + errorCode.ToString() + "\n\nPlease contact Support and provide this error code.", "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}

			// Set whatever the outcome, so the flag records that the pack attempt has finished
			// rather than that it succeeded.
			_ind.PackResults = true;
		}

		private void bgwPackIt_DoWork(object sender, DoWorkEventArgs e)
		{
			// Runs on the worker thread, so it touches no controls. It only returns the pack
			// command's code for the completion handler.
			int cmdReturn = DataVdb.vdbDataLayer.PackVistaDB(_ind.SysData + @"\LocalResultRW.dat");

			e.Result = cmdReturn;
		}

		#region "Utility Methods"

		/// <summary>
		/// Builds the notice text from two checks: license expiry and stale interest rates. When
		/// called off the UI thread, each control access is marshalled through Invoke. The text is
		/// gathered in a StringBuilder and written in one call. On the UI thread, the label is
		/// written directly.
		/// </summary>
		public void SetMessage()
		{
			if (_IC.MainFrm.InvokeRequired)
			{
				_IC.MainFrm.edtexpiration.Invoke((MethodInvoker)delegate () { _IC.MainFrm.edtexpiration.Text = ""; });
				DateTime exp = DataUtil.IntDateToDateTime(_ind.DateExpiration);
				DateTime curr = DataUtil.IntDateToDateTime(_ind.DateCurrent);
				StringBuilder sb = new StringBuilder();
				// A notice appears only when expiry is less than a month away or already past, and
				// neither feature 102 nor feature 104 is licensed. For example, an expiry 20 days
				// ahead minus one month falls before the current date, which gives the one-month
				// message.
				if (exp.AddMonths(-1) < curr && !_ind.Features.Contains(102) && !_ind.Features.Contains(104))
				{
					if (exp < curr)
						sb.Append((Convert.ToChar(8226)) + " The license for this system has expired (" + exp.ToShortDateString() + ") - call DMI to renew.");
					else if (exp.AddMonths(-1) < curr)
						sb.Append((Convert.ToChar(8226)) + " The license for this system expires within one month (" + exp.ToShortDateString() + ") - call DMI to renew.");
					else
						sb.Append((Convert.ToChar(8226)) + " The license for this system expires within two months (" + exp.ToShortDateString() + ") - call DMI to renew.");
				}
				// DataTable.Compute returns DBNull when no row matches. The type test below lets
				// the int conversion run only when rate 1001 has at least one begin date.
				object maxDef = _ind.JurInt.InterestTbls.Compute("max(BegDate)", "IntNo=1001");      //Default 365 Day Rate
				if (maxDef.GetType() == typeof(int))
				{
					DateTime defBeg = DataUtil.IntDateToDateTime((int)maxDef);
					// Rates count as stale when the newest begin date of the default rate is more
					// than three months before the current date.
					if (defBeg.AddMonths(3) < curr)
					{
						// The rate notice goes on its own bulleted line when a license notice is
						// already present.
						if (sb.Length > 0)
							sb.Append("\n" + (Convert.ToChar(8226)) + " Updated interest rates are available for download.");
						else
							sb.Append((Convert.ToChar(8226)) + " Updated interest rates are available for download.");
					}
				}
				if (sb.Length > 0)
				{
					_IC.MainFrm.edtexpiration.Invoke((MethodInvoker)delegate () { _IC.MainFrm.edtexpiration.Text = sb.ToString(); });
					_IC.MainFrm.edtexpiration.Invoke((MethodInvoker)delegate () { _IC.MainFrm.edtexpiration.Visible = true; });

				}
				else
					_IC.MainFrm.edtexpiration.Invoke((MethodInvoker)delegate () { _IC.MainFrm.edtexpiration.Visible = false; });

			}
			else
			{
				// Cleared first so each call rebuilds the notice instead of adding to earlier
				// text.
				_IC.MainFrm.edtexpiration.Text = "";
				DateTime exp = DataUtil.IntDateToDateTime(_ind.DateExpiration);
				DateTime curr = DataUtil.IntDateToDateTime(_ind.DateCurrent);
				if (exp.AddMonths(-1) < curr && !_ind.Features.Contains(102) && !_ind.Features.Contains(104))
				{
					if (exp < curr)
						_IC.MainFrm.edtexpiration.Text = (Convert.ToChar(8226)) + " The license for this system has expired (" + exp.ToShortDateString() + ") - call DMI to renew.";
					else if (exp.AddMonths(-1) < curr)
						_IC.MainFrm.edtexpiration.Text = (Convert.ToChar(8226)) + " The license for this system expires within one month (" + exp.ToShortDateString() + ") - call DMI to renew.";
					else
						_IC.MainFrm.edtexpiration.Text = (Convert.ToChar(8226)) + " The license for this system expires within two months (" + exp.ToShortDateString() + ") - call DMI to renew.";
				}
				object maxDef = _ind.JurInt.InterestTbls.Compute("max(BegDate)", "IntNo=1001");      //Default 365 Day Rate
				if (maxDef.GetType() == typeof(int))
				{
					DateTime defBeg = DataUtil.IntDateToDateTime((int)maxDef);
					if (defBeg.AddMonths(3) < curr)
					{
						if (_IC.MainFrm.edtexpiration.Text.Length > 0)
							_IC.MainFrm.edtexpiration.Text = _IC.MainFrm.edtexpiration.Text + "\n" + (Convert.ToChar(8226)) + " Updated interest rates are available for download.";
						else
							_IC.MainFrm.edtexpiration.Text = (Convert.ToChar(8226)) + " Updated interest rates are available for download.";
					}
				}
				// The label is hidden when both checks leave it empty.
				if (_IC.MainFrm.edtexpiration.Text.Length == 0 && _IC.MainFrm.edtexpiration.Visible == true)
					_IC.MainFrm.edtexpiration.Visible = false;
			}
		}

		/// <summary>
		/// Builds the main window's controls with layout suspended, so the menu, release label and
		/// data file control are arranged in a single pass on ResumeLayout.
		/// </summary>
		public void InitControlObjects()
		{
			_IC.MainFrm.SuspendLayout();
			// The minimum size of the area beyond the splitter is tied to the form width minus 180
			// pixels. It is computed once, from the width at startup.
			_IC.MainFrm.SpltrMenu.MinExtra = _IC.MainFrm.Width - 180;
			MainMenuInitialization();
			// Feature 102 or 104 switches the release label to the restricted wording. Otherwise
			// it shows the product name and the assembly version.
			if (_ind.Features.Contains(102) || _ind.Features.Contains(104))
				_IC.MainformMenu.ReleaseLable = "InterestNet-IRS - Rel " + _ind.ExecutingAssemblyVersion + "\nThis system is licensed for use by IRS employees ONLY.";
			else
				_IC.MainformMenu.ReleaseLable = "InterestNet - Release " + _ind.ExecutingAssemblyVersion;
			CurrentDataFileInitialization();
			// The hover helper's validateFloaters event is wired to ValidateFloaters, the same
			// check the closing handler runs for floating windows.
			_IC.smh = new SetMouseHover(_IC);
			_IC.smh.validateFloaters += ValidateFloaters;
			// currentParent is the active area that the closing handler inspects and tags, so it
			// must be set before the window can close.
			currentParent = _IC.CurrentDataFile;        //Sets the Database Control as the current control
			_IC.CurrentDataFile.BringToFront();
			_IC.MainFrm.ResumeLayout();
		}

		#endregion

		#region "form events"

		/// <summary>
		/// Restores the window from startup table rows, keeps it on a visible screen, and then
		/// loads the saved grid and control sizes.
		/// </summary>
		private void mf_Load(object sender, EventArgs e)
		{
			int DFH = _IC.MainFrm.Height;
			int DFW = _IC.MainFrm.Width;

			// Each Select assumes its row exists; a missing row makes the [0] index throw before
			// the form is shown.
			int FormLeft = Convert.ToInt32(_ind.Startup.StartupData.Select("ItemType=1 and ItemDesc ='ScreenLeft'")[0]["ItemData"]);
			int FormTop = Convert.ToInt32(_ind.Startup.StartupData.Select("ItemType=1 and ItemDesc ='ScreenTop'")[0]["ItemData"]);
			int ht = Convert.ToInt32(_ind.Startup.StartupData.Select("ItemType=4 and ItemDesc ='ScreenHeight'")[0]["ItemData"]);
			int wd = Convert.ToInt32(_ind.Startup.StartupData.Select("ItemType=4 and ItemDesc ='ScreenWidth'")[0]["ItemData"]);
			Point NewPoint = new Point(FormLeft, FormTop);
			_IC.MainFrm.Location = NewPoint;
			bool validSize = true;
			try
			{
				// If the stored size cannot be applied, the designer size is restored. validSize
				// then stops saved sizing from being loaded onto a window with the wrong size.
				_IC.MainFrm.Size = new Size(wd, ht);
			}
			catch
			{
				_IC.MainFrm.Size = new Size(DFW, DFH);
				validSize = false;
			}
			//Need to ensure we have valid screen values (no runoff form over multiple screens or another screen)
			Screen[] sc = Screen.AllScreens;
			int maxs = sc.GetUpperBound(0);
			bool found = false;
			bool foundPrimary = false;
			int primaryIndex = 0;
			// A screen matches when the window's top-left corner lies in its working area with at
			// least 200 pixels to spare on the right and bottom. For example, Left 1900 on a
			// screen whose area ends at 1920 fails, because 1900 > 1720.
			for (int si = 0; si <= maxs; si++)
			{
				if (found)
				{
					if (foundPrimary)
						break;
				}
				if (sc[si].Primary)
					primaryIndex = si;
				if (!found)
				{
					if (_IC.MainFrm.Left >= sc[si].WorkingArea.Left)
					{
						if (_IC.MainFrm.Left <= sc[si].WorkingArea.Right - 200)
						{
							if (_IC.MainFrm.Top >= sc[si].WorkingArea.Top)
							{
								if (_IC.MainFrm.Top <= sc[si].WorkingArea.Bottom - 200)
									found = true;
							}
						}
					}
				}
			}
			if (!found)
			{
				// If no screen passes, the window moves to the top-left of the primary screen's
				// working area, so a window saved on a screen that has since been removed stays
				// reachable.
				_IC.MainFrm.Left = sc[primaryIndex].WorkingArea.Left;
				_IC.MainFrm.Top = sc[primaryIndex].WorkingArea.Top;
			}

			// Every sizing holder is created before LoadClasses runs, so each has an object to
			// fill and the closing code has one to save, even when loading is skipped.
			_IC.MainFrm.SH.txnWidths = new SystemSizingControl.TranGridColumnsWidths();
			_IC.MainFrm.SH.modWidths = new SystemSizingControl.ModGridColumnWidths();
			_IC.MainFrm.SH.multiWiths = new SystemSizingControl.MultiGridColumnWidths();
			_IC.MainFrm.SH.calcWiths = new SystemSizingControl.CalcGridColumnWidths();
			_IC.MainFrm.SH.MatchWidths = new SystemSizingControl.CompareFilesMatch();
			_IC.MainFrm.SH.OneWidths = new SystemSizingControl.CompareFilesOne();
			_IC.MainFrm.SH.TwoWidths = new SystemSizingControl.CompareFilesTwo();
			_IC.MainFrm.SH.compSpltPos = new SystemSizingControl.CompSplitterPos();
			_IC.MainFrm.SH.TopWidths = new SystemSizingControl.ModResTop();
			_IC.MainFrm.SH.BotWidths = new SystemSizingControl.ModResBot();
			_IC.MainFrm.SH.TopQCGrid = new SystemSizingControl.QCGridsTop();
			_IC.MainFrm.SH.BotQCGrid = new SystemSizingControl.QCGridsBot();
			_IC.MainFrm.SH.EstPayGridSize = new SystemSizingControl.EstPayGrids();
			_IC.MainFrm.SH.SearchRsltWs = new SystemSizingControl.SearchRsltWidths();
			_IC.MainFrm.SH.EasyGridWidths = new SystemSizingControl.EasyGridColumnWidths();
			_IC.MainFrm.SH.controlSizer = new SystemSizingControl.ControlSizes();
			//Getting the widths from the database since the form and control are loaded
			if (validSize)
			{
				using (SystemSizingControl.SizeClassMaint ScMaint = new SystemSizingControl.SizeClassMaint(_IC.MainFrm.SH))
				{
					ScMaint.SysData = _ind.SysData;
					ScMaint.Startup = _ind.Startup;
					ScMaint.LoadClasses();
				}
			}


		}

		/// <summary>
		/// Asks the active area to save or discard unsaved work, and sets e.Cancel to keep the
		/// window open when the user cancels or saving fails. Only after that are geometry, sizing
		/// and menu state persisted and child windows disposed.
		/// </summary>
		private void MainFrm_FormClosing(object sender, FormClosingEventArgs e)
		{
			bool upd = false;

			if (_IC.DockExtender != null)
			{
				// ReSharper disable once RedundantAssignment
				bool cancel = ValidateFloaters(null);   //Check for unsaved changes in floating windows
				// A true result from ValidateFloaters means a floating window kept unsaved changes
				// open, so closing stops here.
				if (cancel)
				{
					e.Cancel = true;
					return;
				}
			}

			// Only the first matching branch runs: the transcript module, then the quick
			// calculation, then the transaction, SOL and interest rate windows, and finally the
			// scan of the right panel.
			if (_IC.SingleModule != null && _IC.SingleModule.DataChanged && _IC.ParentSingleModule.Visible == true)
			{
				DialogResult result = DMIMessageBox.Show(_IC.MainFrm, "Unsaved Transcript exists.  Save?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (result == DialogResult.Yes)
				{
					UpdateDMIModuleDataSet();
					// A true result from the transcript test means the data failed validation. The
					// editor then stays marked as unsaved and the close is cancelled, the same as
					// choosing Cancel.
					bool error = TranscriptDataTest(_IC.SingleModule.SelectedModule);
					if (error)
					{
						_IC.ParentSingleModule.UnsavedControl = _IC.SingleModule;
						currentParent.Tag = "Cancel Closing";
						upd = true;     //Changed for any error condition, this test forces a null tag to complete the closing operation
					}
					else
						SingleModule_SaveTranscriptChanges();
				}
				else if (result == DialogResult.No)
				{
					UpdateDMIModuleDataSet();
					SingleModule_CancelTranscriptChanges();
				}
				else
				{
					_IC.ParentSingleModule.UnsavedControl = _IC.SingleModule;
					currentParent.Tag = "Cancel Closing";
					upd = true;
				}
				if (currentParent.Tag != null && currentParent.Tag.ToString() == "Cancel Closing")
				{
					if (upd)
						currentParent.Tag = "";     //Data was updated, so the intrant now has the changes
					else
						currentParent.Tag = "canceled";     //Intrant does not have the changes
					ControlTemplate t0 = (ControlTemplate)currentParent;
					t0.UnsavedControl = null;
					currentParent.Visible = true;
					e.Cancel = true;
					return;
				}
			}
			else if (_IC.QuickCalc != null && _IC.QuickCalc.SaveEnabled == true && _IC.ParentSingleModule.Visible == true)
			{
				DialogResult result = DMIMessageBox.Show(_IC.MainFrm, "Unsaved Transcript exists.  Save?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (result == DialogResult.Yes)
				{
					// Here the flag has the opposite sense: false means the base tables were not
					// updated, so the close is cancelled.
					bool pass = _IC.QuickCalc.UpdateBaseTbls();
					if (!pass)
					{
						_IC.ParentSingleModule.UnsavedControl = _IC.QuickCalc;
						currentParent.Tag = "Cancel Closing";
						upd = true;
					}
					else
						QuickCalc_SaveRunSet();
				}
				else if (result == DialogResult.No)
				{
					QuickCalc_CancelChanges();
				}
				else
				{
					_IC.ParentSingleModule.UnsavedControl = _IC.QuickCalc;
					currentParent.Tag = "Cancel Closing";
					upd = true;
				}
				if (currentParent.Tag != null && currentParent.Tag.ToString() == "Cancel Closing")
				{
					if (upd)
						currentParent.Tag = "";     //Data was updated, so the intrant now has the changes
					else
						currentParent.Tag = "canceled";     //Intrant does not have the changes
					ControlTemplate t1 = (ControlTemplate)currentParent;
					t1.UnsavedControl.Focus();
					t1.UnsavedControl = null;
					currentParent.Visible = true;
					e.Cancel = true;
					return;
				}
			}
			else if (_IC.ParentTranProc != null && !_IC.ParentTranProc.IsDisposed && _IC.ParentTranProc.Visible)
			{
				bool transpferr = false;

				if (_IC.ParentTranProc.DataChanged)
					transpferr = _IC.ParentTranProc.SaveChanges();

				if (transpferr)
				{
					e.Cancel = transpferr;
					return;
				}
			}
			else if (_IC.ParentSOLWin != null && !_IC.ParentSOLWin.IsDisposed && _IC.ParentSOLWin.Visible)
			{
				bool transpferr = false;

				if (_IC.ParentSOLWin.DataChanged)
					transpferr = _IC.ParentSOLWin.SaveChanges();

				if (transpferr)
				{
					e.Cancel = transpferr;
					return;
				}
				// The SOL window gets its own closing notice after its data is saved.
				_IC.ParentSOLWin.MainformClosing();
			}
			else if (_IC.parentIntRates != null && !_IC.parentIntRates.IsDisposed && _IC.parentIntRates.Visible)
			{
				InterestRatePostProcessing();
			}
			else
			{
				// Every visible right-panel control is checked except the data file, plug-in and
				// customer info panels. Controls with nothing unsaved are focused and then hidden;
				// the first one holding unsaved work stops the loop and cancels the close.
				foreach (Control cntrl in _IC.MainFrm.pnlRight.Controls)
				{
					if (!(cntrl is CurrentDataFileCtrl || cntrl is TPSPlugInLib.TPSPlugIn
								|| cntrl is CustInfoPanelCtrl))
					{
						if (cntrl.Visible)
						{
							// Only controls whose Tag is empty, null or already "Cancel Closing"
							// are checked; any other tag value skips the control.
							if (cntrl.Tag == null || cntrl.Tag.ToString().Length == 0 || cntrl.Tag.ToString() == "Cancel Closing")
							{
								if (cntrl is FileInfoMaintenanceCtrl)
								{
									if (FileMaintUnSaved != null)
									{
										cntrl.Tag = "Cancel Closing";
										upd = true;
									}
									else
									{
										cntrl.Focus();
										cntrl.Visible = false;
									}
								}
								else if (cntrl is Label)     //||= Not relavent info
									continue;
								else
								{
									ControlTemplate t2 = (ControlTemplate)cntrl;
									if (t2.UnsavedControl != null)
									{
										currentParent.Tag = "Cancel Closing";
										upd = true;
									}
									else
									{
										cntrl.Focus();
										cntrl.Visible = false;
									}
								}
								if (cntrl.Tag != null && cntrl.Tag.ToString() == "Cancel Closing")
								{
									if (upd)
										cntrl.Tag = "";     //Data was updated, so the intrant now has the changes
									else
										cntrl.Tag = "canceled";     //Intrant does not have the changes

									if (cntrl is FileInfoMaintenanceCtrl)
										FileMaintUnSaved.Focus();
									else
									{
										ControlTemplate t3 = (ControlTemplate)cntrl;
										t3.UnsavedControl.Focus();
										t3.UnsavedControl = null;
									}

									cntrl.Visible = true;
									e.Cancel = true;
									return;
								}

							}
						}
					}
				}
			}

			// Geometry is saved only in the normal state, so maximized or minimized bounds never
			// replace the restored position and size.
			if (_IC.MainFrm.WindowState == FormWindowState.Normal)
			{
				if (_ind.ResetSizing)
				{
					// With ResetSizing set, 1024 by 752 is stored instead of the current size, so
					// the next load starts at that size.
					_IC.MainFrm.Height = 752;
					_IC.MainFrm.Width = 1024;
				}

				_ind.Startup.StartupData.Select("ItemType=1 and ItemDesc ='ScreenLeft'")[0]["ItemData"] = _IC.MainFrm.Left.ToString();
				_ind.Startup.StartupData.Select("ItemType=1 and ItemDesc ='ScreenTop'")[0]["ItemData"] = _IC.MainFrm.Top.ToString();
				_ind.Startup.StartupData.Select("ItemType=4 and ItemDesc ='ScreenHeight'")[0]["ItemData"] = _IC.MainFrm.Height.ToString();
				_ind.Startup.StartupData.Select("ItemType=4 and ItemDesc ='ScreenWidth'")[0]["ItemData"] = _IC.MainFrm.Width.ToString();
				int cmdReturn = 0;
				// Writes the changed startup rows back to the startup file. A nonzero return code
				// is shown to the user but does not stop the close.
				using (DataVdb.UpdateIndexedTable upd0 = new DataVdb.UpdateIndexedTable(_ind.SysData + @"\IntNetStartup.dat", _ind.Startup, "StartupData"))
				{
					cmdReturn = upd0.Update(DataVdb.vdbDataLayer.IRPW, DataVdb.vdbDataLayer.BCPW);
					if (cmdReturn != 0)
						DMIMessageBox.Show(_IC.MainFrm, "Error updating startup database.", "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}

			// For each kind of parent control that may be active, the top panel height is stored
			// under the control's name, so the next session can restore the split.
			if (currentParent is ImportModulesParent && !currentParent.IsDisposed)
			{
				ImportModulesParent p0 = (ImportModulesParent)currentParent;
				_IC.MainFrm.SH.controlSizer.SetContolSize(p0.Name, p0.pnlTop.Size);
			}
			if (currentParent is ImportPriorNettingAdjParent && !currentParent.IsDisposed)
			{
				ImportPriorNettingAdjParent p0 = (ImportPriorNettingAdjParent)currentParent;
				_IC.MainFrm.SH.controlSizer.SetContolSize(p0.Name, p0.pnlTop.Size);
			}
			if (currentParent is ExportF48BaseCaseParent && !currentParent.IsDisposed)
			{
				ExportF48BaseCaseParent p0 = (ExportF48BaseCaseParent)currentParent;
				_IC.MainFrm.SH.controlSizer.SetContolSize(p0.Name, p0.pnlTop.Size);
			}
			if (currentParent is ExportModulesParent && !currentParent.IsDisposed)
			{
				ExportModulesParent p0 = (ExportModulesParent)currentParent;
				_IC.MainFrm.SH.controlSizer.SetContolSize(p0.Name, p0.pnlTop.Size);
			}
			if (currentParent is AccuracyRelatedParent && !currentParent.IsDisposed)
			{
				AccuracyRelatedParent p0 = (AccuracyRelatedParent)currentParent;
				_IC.MainFrm.SH.controlSizer.SetContolSize(p0.Name, p0.pnlTop.Size);
			}
			if (currentParent is FailureToDepositParent && !currentParent.IsDisposed)
			{
				FailureToDepositParent p0 = (FailureToDepositParent)currentParent;
				_IC.MainFrm.SH.controlSizer.SetContolSize(p0.Name, p0.pnlTop.Size);
			}
			if (currentParent is FTFPParentCtrl && !currentParent.IsDisposed)
			{
				FTFPParentCtrl p0 = (FTFPParentCtrl)currentParent;
				_IC.MainFrm.SH.controlSizer.SetContolSize(p0.Name, p0.pnlTop.Size);
			}
			if (currentParent is EstimatedPaymentParent && !currentParent.IsDisposed)
			{
				EstimatedPaymentParent p0 = (EstimatedPaymentParent)currentParent;
				_IC.MainFrm.SH.controlSizer.SetContolSize(p0.Name, p0.pnlTop.Size);
			}
			if (currentParent is MultiModuleParent && !currentParent.IsDisposed)
			{
				MultiModuleParent p0 = (MultiModuleParent)currentParent;
				_IC.MainFrm.SH.controlSizer.SetContolSize(p0.Name, p0.pnlTop.Size);
			}
			if (currentParent is SingleModuleParent && !currentParent.IsDisposed)
			{
				SingleModuleParent p0 = (SingleModuleParent)currentParent;
				_IC.MainFrm.SH.controlSizer.SetContolSize(p0.Name, p0.pnlTop.Size);

				// When the transcript area shows the account analysis control, its panel size is
				// stored under that control's name as well.
				if (p0.pnlMidBottom.Controls.Count > 0 && p0.pnlMidBottom.Controls[0] is AccountAnalysisCtrl)
				{
					_IC.MainFrm.SH.controlSizer.SetContolSize(p0.pnlMidBottom.Controls[0].Name, p0.pnlMidBottom.Size);
				}
			}

			using (SystemSizingControl.SizeClassMaint ScMaint = new SystemSizingControl.SizeClassMaint(_IC.MainFrm.SH))
			{
				ScMaint.SysData = _ind.SysData;
				ScMaint.Startup = _ind.Startup;
				// Sizing is persisted after the per-control sizes above are recorded. ResetSizing
				// is passed along so the stored values can go back to defaults.
				ScMaint.UpdateClasses(_ind.ResetSizing);
			}

			using (SystemSizingControl.MenuStateMaint ScMaint = new SystemSizingControl.MenuStateMaint(_IC.MainformMenu.SH))
			{
				ScMaint.SysData = _ind.SysData;
				ScMaint.Startup = _ind.Startup;
				ScMaint.UpdateClasses(_ind.ResetSizing);
			}

			//close possibly unclosed reports

			int reportsCount = _IC.MainFrm.Reports.Count;
			// The count is read once before the loop, so the loop covers the reports that were
			// open when closing began.
			for (int i = 0; i < reportsCount; i++)
			{
				Form f = _IC.MainFrm.Reports[i];
				if (f != null && !f.IsDisposed)
				{
					f.Close();
					f.Dispose();
				}
			}

			if (_IC.DockExtender != null && _IC.DockExtender.Floaters.Count > 0)
			{
				for (int i = 0; i < _IC.DockExtender.Floaters.Count; i++)
				{
					ControlFloater cf = (ControlFloater)_IC.DockExtender.Floaters[i];
					// Each floater's docking container is disposed along with the floater. The
					// list is then cleared and the extender dropped, so nothing refers to disposed
					// windows.
					cf.DockState.Container.Dispose();
					cf.Dispose();
				}
				_IC.DockExtender.Floaters.Clear();
				_IC.DockExtender = null;
			}
		}

		/// <summary>
		/// Returns true once all four folders exist under the common application data folder. On
		/// failure it returns the caught exception instead of throwing, so callers must test the
		/// returned object's type.
		/// </summary>
		public object CreateCommonLocalFolders()
		{
			string localCmnFldr = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
			try
			{
				if (!Directory.Exists(localCmnFldr + @"\MimeLix\CommonLocalData\DMI48"))
				{
					// CreateDirectory also creates any missing parent folders, so the first call
					// builds the shared parent path.
					Directory.CreateDirectory(localCmnFldr + @"\MimeLix\CommonLocalData\DMI48");
				}
				if (!Directory.Exists(localCmnFldr + @"\MimeLix\CommonLocalData\DMIAA"))
				{
					Directory.CreateDirectory(localCmnFldr + @"\MimeLix\CommonLocalData\DMIAA");
				}
				if (!Directory.Exists(localCmnFldr + @"\MimeLix\CommonLocalData\GALDANEX"))
				{
					Directory.CreateDirectory(localCmnFldr + @"\MimeLix\CommonLocalData\GALDANEX");
				}
				if (!Directory.Exists(localCmnFldr + @"\MimeLix\CommonLocalData\IntNet"))
				{
					Directory.CreateDirectory(localCmnFldr + @"\MimeLix\CommonLocalData\IntNet");
				}
				return true;
			}
			catch (Exception ex)
			{
				return ex;
			}

		}

		#endregion

	}

}
