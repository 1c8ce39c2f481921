/*
 * Handles clicks on the three task grids of the account-analysis control, and the button that
 * moves chosen modules into the review. A task grid click does one of two things. A status cell
 * becomes a status drop-down, with the old value kept in preStatus. A run cell runs Run1 or Run2
 * of the row's task through AccountAnalysisProcessing for the modules picked in the shared
 * _reviewModSelect; its icon shows the plain image during the run and the shaded image afterward.
 * When a data file path is set, a change by another instance triggers a reload instead of a run.
 * Tab changes move the two shared selector controls into the panels of the tab being shown.
 * btnAdd_Click copies modules into the selected table, loads their task results and can write
 * those results onto the module tasks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using Microsoft.VisualBasic;
using TypedDataSets;
namespace InterestNet
{
	public partial class AccountAnalysisCtrl
	{
		/// <summary>
		/// Lays out a module grid. Columns 0, 1, 3, 6, 8 and 9 are hidden, and the visible columns
		/// 2, 4, 5 and 7 are locked so they cannot be edited in the grid. The row loop at the end
		/// only reaches rows that exist when it runs, so callers format after the rows have
		/// changed.
		/// </summary>
		private void FormatModGrids(SheetView sprdView)
		{
			sprdView.Columns[0].Visible = false;
			sprdView.Columns[1].Visible = false;
			sprdView.Columns[2].HorizontalAlignment = CellHorizontalAlignment.Left;
			sprdView.Columns[3].Visible = false;
			sprdView.Columns[4].HorizontalAlignment = CellHorizontalAlignment.Center;
			sprdView.Columns[5].HorizontalAlignment = CellHorizontalAlignment.Center;
			sprdView.Columns[6].Visible = false;
			sprdView.Columns[7].HorizontalAlignment = CellHorizontalAlignment.Left;
			sprdView.Columns[8].Visible = false;
			sprdView.Columns[9].Visible = false;
			// Widths and heights are taken from the sizer controls rather than fixed numbers, so
			// resizing a sizer changes these columns.
			sprdView.Columns[2].Width = col70h20sizer.Width;
			sprdView.Columns[4].Width = col40sizer.Width;
			sprdView.Columns[5].Width = col50h19499sizer.Width;
			sprdView.Columns[7].Width = col30sizer.Width;
			// The user-defined format shows column 5 values as a four-digit year, a slash and a
			// two-digit month.
			FarPoint.Win.Spread.CellType.DateTimeCellType dtCellType = new FarPoint.Win.Spread.CellType.DateTimeCellType();
			dtCellType.DateTimeFormat = FarPoint.Win.Spread.CellType.DateTimeFormat.UserDefined;
			dtCellType.UserDefinedFormat = "yyyy/MM";
			sprdView.Columns[5].CellType = dtCellType;
			sprdView.Columns[2].Locked = true;
			sprdView.Columns[4].Locked = true;
			sprdView.Columns[5].Locked = true;
			sprdView.Columns[7].Locked = true;
			// The header row and every data row get the same height, taken from col70h20sizer.
			sprdView.ColumnHeader.Rows[0].Height = col70h20sizer.Height;
			foreach (Row oRow in sprdView.Rows)
			{
				oRow.VerticalAlignment = CellVerticalAlignment.Center;
				oRow.Height = col70h20sizer.Height;
				// Column 4 was centered at the column level above; this sets left alignment on
				// each existing row's column 4 cell after that.
				sprdView.Cells[oRow.Index, 4].HorizontalAlignment = CellHorizontalAlignment.Left;
			}
		}
		/// <summary>
		/// Hides btnCheckAll on the ReviewParams and Utilities tabs and shows it on every other
		/// tab.
		/// </summary>
		private void tbAAS_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			if (tbAAS.SelectedTab == ReviewParams || tbAAS.SelectedTab == Utilities)
			{
				btnCheckAll.Visible = false;
			}
			else
			{
				btnCheckAll.Visible = true;
			}
			// This refresh runs on every tab except ReviewParams, and it runs before the selector
			// controls are moved below.
			if (tbAAS.SelectedTab != ReviewParams)
			{
				UpdateOtherText();
				SetReviewSelect();
			}
			// _reviewSelect and _reviewModSelect are single control instances shared by three
			// tabs. Adding a control to another panel's Controls takes it out of its previous
			// parent, so each switch moves both into the panels of the tab now shown. On
			// ReviewParams and Utilities they stay where they last were.
			if (tbAAS.SelectedTab == SetUpTasks)
			{
				pnlReviewSelect.Controls.Add((Control)_reviewSelect);
				pnlModSelect.Controls.Add((Control)_reviewModSelect);
			}
			else if (tbAAS.SelectedTab == ModuleTasks)
			{
				pnlRvwSelModTsk.Controls.Add((Control)_reviewSelect);
				pnlMdSlModTsk.Controls.Add((Control)_reviewModSelect);
			}
			else if (tbAAS.SelectedTab == WrapUpTasks)
			{
				pnlRvwSlWP.Controls.Add((Control)_reviewSelect);
				pnlMdSlWP.Controls.Add((Control)_reviewModSelect);
			}
		}
		/// <summary>
		/// Handles clicks in the start-task grid. Column 0 holds the task number, column 2 the
		/// status, and columns 4 and 5 the Run1 and Run2 buttons; header clicks are ignored.
		/// </summary>
		private void sprdStrtTasks_CellClick(System.Object sender, FarPoint.Win.Spread.CellClickEventArgs e)
		{
			if (e.ColumnHeader)
			{
				return;
			}
			if (e.Column == 2)
			{
				// The current status is saved in preStatus before the cell is turned into a
				// drop-down built from StatusList, with StatusData as its item data.
				preStatus = sprdStrtTasks_Sheet1.Cells[e.Row, e.Column].Value;
				FarPoint.Win.Spread.CellType.ComboBoxCellType cbct = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
				cbct.ItemData = StatusData;
				cbct.Items = StatusList;
				sprdStrtTasks_Sheet1.Cells[e.Row, e.Column].CellType = cbct;
			}

			if (e.Column == 4 || e.Column == 5)
			{
				// col5Locked is true when the row's Run2 cell is not locked; the clicked column's
				// icon is then set. When Run2 is locked, only the Run1 icon is touched, and only
				// if Run1 is unlocked. The image is document when that run's program code is 0 and
				// data_replace otherwise, and Update repaints it before the run starts.
				bool col5Locked = !sprdStrtTasks_Sheet1.Cells[e.Row, 5].Locked;
				if (col5Locked)
				{
					if (e.Column == 4)
					{
						//Pick Run1 icon
						if (_accAnalData.TaskDecode.FindByTaskNo(Convert.ToInt32(sprdStrtTasks_Sheet1.Cells[e.Row, 0].Value)).Prog1Cd == 0)
						{
							sprdStrtTasks_Sheet1.Cells[e.Row, 4].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.document);
						}
						else
						{
							sprdStrtTasks_Sheet1.Cells[e.Row, 4].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.data_replace);
						}
					}
					else
					{
						//Pick Run2 icon
						if (_accAnalData.TaskDecode.FindByTaskNo(Convert.ToInt32(sprdStrtTasks_Sheet1.Cells[e.Row, 0].Value)).Prog2Cd == 0)
						{
							sprdStrtTasks_Sheet1.Cells[e.Row, 5].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.document);
						}
						else
						{
							sprdStrtTasks_Sheet1.Cells[e.Row, 5].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.data_replace);
						}
					}
				}
				else
				{
					//Pick Run1 icon
					if (sprdStrtTasks_Sheet1.Cells[e.Row, 4].Locked == false)
					{
						if (_accAnalData.TaskDecode.FindByTaskNo(Convert.ToInt32(sprdStrtTasks_Sheet1.Cells[e.Row, 0].Value)).Prog1Cd == 0)
						{
							sprdStrtTasks_Sheet1.Cells[e.Row, 4].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.document);
						}
						else
						{
							sprdStrtTasks_Sheet1.Cells[e.Row, 4].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.data_replace);
						}
					}
				}
				//redraw the column with new icon
				sprdStrtTasks.Update();
				// The task number is read from column 0 of the clicked row. It drives both the
				// TaskDecode lookups and the processor's TaskNo.
				int iTaskNo = Convert.ToInt32(sprdStrtTasks.ActiveSheet.Cells[e.Row, 0].Value);
				// multiUserDataTest is only consulted when a file path is set. If it returns true,
				// the user is warned, interalLoad reloads, and no task runs for this click.
				if (_IC.CurrentDataFile.FilePath != null && multiUserDataTest())
				{
					MessageBox.Show("Client data has been altered by another instance.  Any outstanding changes will have to be re-entered.");
					interalLoad();
				}
				else
				{

					// Selected modules are gathered in SortKey order, keeping only rows whose
					// Selected flag is set. An empty list shows a message and nothing runs.
					List<int> oSelectedMods = new List<int>();
                    foreach (DataRow iRow in _reviewModSelect.SelectedModules.Select("", "SortKey"))
                    {
                        TypedDataSets.AccAnalData.SelectedModulesRow cSlmods = (TypedDataSets.AccAnalData.SelectedModulesRow)iRow;
                        if (cSlmods.Selected)
                        {
                            oSelectedMods.Add(cSlmods.ModNo);
                        }
                    }
					if (oSelectedMods.Count == 0)
					{
						DMICustomMessageBox.DMIMessageBox.Show(this, "Select one or more modules in order to run an Anaysis Tool.", "No Modules Selected", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					else
					{
                        TypedDataSets.AccAnalData.TaskResultsDataTable cAT;
                        AASFuncs oAssF;
                        ComputeResultsControl oCompRes;
                        // The processor receives all of its context through properties before
                        // ProcessTask is called. Only this start-task handler passes SolWindow.
                        using (AccountAnalysisProcessing oAcctAnalProc = new AccountAnalysisProcessing(_IC))
						{
							// set module statuses based on module method
							oAcctAnalProc.AccAnalData = _accAnalData;
							oAcctAnalProc.TaskNo = iTaskNo;
							oAcctAnalProc.SelectedModules = oSelectedMods;
							oAcctAnalProc.PnlOpt = pnlOpt;
							oAcctAnalProc.RunTo = ddbRunTo.IntDateYYYYMMDD;
							oAcctAnalProc.SolWindow = ddbSOLWindow.IntDateYYYYMMDD;
							oAcctAnalProc.ReviewNo = _currentReviewNo; // current review number
							// Column 4 selects Run1 with the task's Program and Prog1Cd, and
							// column 5 selects Run2 with Prog2 and Prog2Cd. Both come from the
							// TaskDecode row for the task number.
							if (e.Column == 4)
							{
								oAcctAnalProc.Run = RunColumn.Run1;
								oAcctAnalProc.RunProgram = _accAnalData.TaskDecode.FindByTaskNo(Convert.ToInt32(iTaskNo)).Program;
								oAcctAnalProc.ProgCode = _accAnalData.TaskDecode.FindByTaskNo(Convert.ToInt32(iTaskNo)).Prog1Cd;
							}
							else
							{
								oAcctAnalProc.Run = RunColumn.Run2;
								oAcctAnalProc.RunProgram = _accAnalData.TaskDecode.FindByTaskNo(Convert.ToInt32(iTaskNo)).Prog2;
								oAcctAnalProc.ProgCode = _accAnalData.TaskDecode.FindByTaskNo(Convert.ToInt32(iTaskNo)).Prog2Cd;
							}
							oAcctAnalProc.SystemDefaults = _systemDefaults;
							int iProcessResult = oAcctAnalProc.ProcessTask();
							// A result of 1 saves module changes, refreshes module 0's status for
							// this task and clears saved tally results. A result of 3 switches to
							// the Utilities tab. For any other result this handler does nothing
							// more.
							if (iProcessResult == 1)
							{
								oAcctAnalProc.SaveModuleChanges();
								// get the latest computed results for all modules in selected section
								// to see if status changed or debts were added
								cAT = new TypedDataSets.AccAnalData.TaskResultsDataTable();
                                using (oAssF = new AASFuncs(_IC))
								{
									// Module 0 results from SetModeTasks modes 2 and 3 are merged
									// into one table, so the lookup below finds the task's row
									// from either mode.
									oAssF.SetModeTasks(0, 2);
									cAT.Merge(oAssF.TaskResults);
									oAssF.SetModeTasks(0, 3);
									cAT.Merge(oAssF.TaskResults);
								}
								// set the mod #0 status (client returned from issue version)
								if (cAT.FindByModNoTaskNo(0, iTaskNo) != null)
								{
									// Only StatusCD 2 is acted on: the grid cell reads Done, the
									// GeneralTasks row gets StatCD 2 and StatSource 1, and
									// SetCellFont is called with true. Any other code leaves the
									// status as it was.
									if (Convert.ToInt32(cAT.FindByModNoTaskNo(0, iTaskNo).StatusCD) == 2)
									{
										sprdStrtTasks_Sheet1.Cells[e.Row, 2].Value = "Done";
										_IC.DMIAcctAnal.GeneralTasks.FindByReviewNoTaskNo(_currentReviewNo, iTaskNo).StatCD = 2;
										_IC.DMIAcctAnal.GeneralTasks.FindByReviewNoTaskNo(_currentReviewNo, iTaskNo).StatSource = 1;
										SetCellFont(this.sprdStrtTasks.ActiveSheet.Cells[e.Row, 2], true);
									}
								}
								// now clear the tally saved info
								using (oCompRes = new ComputeResultsControl(_IC))
								{
									// Saved results for the first FileInfo row's identifier are
									// cleared after every result of 1, whether or not module 0
									// changed.
									oCompRes.Identifier = _IC.DMIGeneral.FileInfo[0].Identifier;
									oCompRes.ClearSavedResults();
								}
							}
							if (iProcessResult == 3)
							{
								// Open Utilities section
								tbAAS.SelectedTab = Utilities;
								// After the switch to Utilities, focus is placed on the SOL window
								// date box.
								ddbSOLWindow.Focus();
							}
						}
					}
				}
				//need second update call to update the unlocking of column 5 properly with icons
				if (col5Locked)
				{
					// After the run, the same cell chosen by the same rules gets the shaded
					// version of its image. This also happens after a reload or the no-modules
					// message, so the icon never stays plain once the click is handled.
					if (e.Column == 4)
					{
						//Pick Run1 icon
						if (_accAnalData.TaskDecode.FindByTaskNo(Convert.ToInt32(sprdStrtTasks_Sheet1.Cells[e.Row, 0].Value)).Prog1Cd == 0)
						{
							sprdStrtTasks_Sheet1.Cells[e.Row, 4].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.documentShaded);
						}
						else
						{
							sprdStrtTasks_Sheet1.Cells[e.Row, 4].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.data_replaceShaded);
						}
					}
					else
					{
						//Pick Run2 icon
						if (_accAnalData.TaskDecode.FindByTaskNo(Convert.ToInt32(sprdStrtTasks_Sheet1.Cells[e.Row, 0].Value)).Prog2Cd == 0)
						{
							sprdStrtTasks_Sheet1.Cells[e.Row, 5].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.documentShaded);
						}
						else
						{
							sprdStrtTasks_Sheet1.Cells[e.Row, 5].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.data_replaceShaded);
						}
					}
				}
				else
				{
					//Pick Run1 icon
					if (sprdStrtTasks_Sheet1.Cells[e.Row, 4].Locked == false)
					{
						if (_accAnalData.TaskDecode.FindByTaskNo(Convert.ToInt32(sprdStrtTasks_Sheet1.Cells[e.Row, 0].Value)).Prog1Cd == 0)
						{
							sprdStrtTasks_Sheet1.Cells[e.Row, 4].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.documentShaded);
						}
						else
						{
							sprdStrtTasks_Sheet1.Cells[e.Row, 4].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.data_replaceShaded);
						}
					}
				}
			}
		}
		/// <summary>
		/// Module-task grid version of the same flow, with each column shifted by one: task number
		/// in column 1, status in column 3, Run1 and Run2 in columns 5 and 6. It differs in how
		/// modules are chosen, passes no SolWindow, and only clears saved results when a selected
		/// module has a NetMods row.
		/// </summary>
		private void sprdModTasks_CellClick(System.Object sender, FarPoint.Win.Spread.CellClickEventArgs e)
		{
			if (e.ColumnHeader)
			{
				return;
			}
			// The clicked row is recorded for any non-header click, before the column checks.
			_currentModTaskRow = e.Row;
			if (e.Column == 3)
			{
				// As in the start-task grid, the old status is kept in preStatus before the status
				// drop-down replaces the cell type.
				preStatus = sprdModTasks_Sheet1.Cells[e.Row, e.Column].Value;
				FarPoint.Win.Spread.CellType.ComboBoxCellType cbct = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
				cbct.ItemData = StatusData;
				cbct.Items = StatusList;
				sprdModTasks_Sheet1.Cells[e.Row, e.Column].CellType = cbct;
			}
			if (e.Column == 5 || e.Column == 6)
			{
				// col6Locked is true when the row's Run2 cell is unlocked. Icons follow the same
				// document or data_replace choice by program code as in the start-task grid.
				bool col6Locked = !sprdModTasks_Sheet1.Cells[e.Row, 6].Locked;
				if (col6Locked)
				{
					if (e.Column == 5)
					{
						//Pick Run1 icon
						if (_accAnalData.TaskDecode.FindByTaskNo(Convert.ToInt32(sprdModTasks_Sheet1.Cells[e.Row, 1].Value)).Prog1Cd == 0)
						{
							sprdModTasks_Sheet1.Cells[e.Row, 5].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.document);
						}
						else
						{
							sprdModTasks_Sheet1.Cells[e.Row, 5].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.data_replace);
						}
					}
					else
					{
						//Pick Run2 icon
						if (_accAnalData.TaskDecode.FindByTaskNo(Convert.ToInt32(sprdModTasks_Sheet1.Cells[e.Row, 1].Value)).Prog2Cd == 0)
						{
							sprdModTasks_Sheet1.Cells[e.Row, 6].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.document);
						}
						else
						{
							sprdModTasks_Sheet1.Cells[e.Row, 6].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.data_replace);
						}
					}
				}
				else
				{
					//Pick Run1 icon
					if (sprdModTasks_Sheet1.Cells[e.Row, 5].Locked == false)
					{
						if (_accAnalData.TaskDecode.FindByTaskNo(Convert.ToInt32(sprdModTasks_Sheet1.Cells[e.Row, 1].Value)).Prog1Cd == 0)
						{
							sprdModTasks_Sheet1.Cells[e.Row, 5].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.document);
						}
						else
						{
							sprdModTasks_Sheet1.Cells[e.Row, 5].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.data_replace);
						}
					}
				}
				//redraw the column with new icon
				sprdModTasks.Update();
				// Here the task number comes from column 1.
				int iTaskNo = Convert.ToInt32(sprdModTasks.ActiveSheet.Cells[e.Row, 1].Value);
				if (_IC.CurrentDataFile.FilePath != null && multiUserDataTest())
				{
					MessageBox.Show("Client data has been altered by another instance.  Any outstanding changes will have to be re-entered.");
					interalLoad();
				}
				else
				{
					List<int> oSelectedMods = new List<int>();
					// With rdoALLMods checked, every selected module runs in SortKey order.
					// Otherwise only the selector's CurrentMod is used, so that list always holds
					// one entry and the empty-list message can only come from the all-modules
					// path.
					if (rdoALLMods.Checked)
					{
                        foreach (DataRow iRow in _reviewModSelect.SelectedModules.Select("", "SortKey"))
                        {
                            TypedDataSets.AccAnalData.SelectedModulesRow cSlmods = (TypedDataSets.AccAnalData.SelectedModulesRow)iRow;
                            if (cSlmods.Selected)
                            {
                                oSelectedMods.Add(cSlmods.ModNo);
                            }
                        }
					}
					else
					{
						oSelectedMods.Add(_reviewModSelect.CurrentMod);
					}
					if (oSelectedMods.Count == 0)
					{
						DMICustomMessageBox.DMIMessageBox.Show(this, "Select one or more modules in order to run an Anaysis Tool.", "No Modules Selected", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					else
					{
						using (AccountAnalysisProcessing oAcctAnalProc = new AccountAnalysisProcessing(_IC))
						{
							// set module statuses based on module method
							oAcctAnalProc.AccAnalData = _accAnalData;
							oAcctAnalProc.SelectedModules = oSelectedMods;
							oAcctAnalProc.TaskNo = iTaskNo;
							oAcctAnalProc.PnlOpt = pnlOpt;
							oAcctAnalProc.RunTo = ddbRunTo.IntDateYYYYMMDD;
							oAcctAnalProc.ReviewNo = _currentReviewNo; // current review number
							if (e.Column == 5)
							{
								oAcctAnalProc.Run = RunColumn.Run1;
								oAcctAnalProc.RunProgram = _accAnalData.TaskDecode.FindByTaskNo(Convert.ToInt32(iTaskNo)).Program;
								oAcctAnalProc.ProgCode = _accAnalData.TaskDecode.FindByTaskNo(Convert.ToInt32(iTaskNo)).Prog1Cd;
							}
							else
							{
								oAcctAnalProc.Run = RunColumn.Run2;
								oAcctAnalProc.RunProgram = _accAnalData.TaskDecode.FindByTaskNo(Convert.ToInt32(iTaskNo)).Prog2;
								oAcctAnalProc.ProgCode = _accAnalData.TaskDecode.FindByTaskNo(Convert.ToInt32(iTaskNo)).Prog2Cd;
							}
							oAcctAnalProc.SystemDefaults = _systemDefaults;
							int iProcessResult = oAcctAnalProc.ProcessTask();
							// On a result of 1, changes are saved; this grid has no Utilities
							// branch for other results.
							if (iProcessResult == 1)
							{
								oAcctAnalProc.SaveModuleChanges();
								// now clear the tally saved info - once, if any selected module has saved results
								foreach (int iModNo in oSelectedMods)
								{
									if (_ind.INLocalRW.NetMods.FindByIdentifierModNo(_IC.DMIGeneral.FileInfo[0].Identifier, iModNo) != null)
									{
										using (ComputeResultsControl oCompRes = new ComputeResultsControl(_IC))
										{
											oCompRes.Identifier = _IC.DMIGeneral.FileInfo[0].Identifier;
											oCompRes.ClearSavedResults();
										}
										break;
                                    }
                                }
							}
						}
					}
				}
				//need second update call to update the unlocking of column 6 properly with icons
				if (col6Locked)
				{
					// Same shaded-icon swap after the run as in the start-task grid, on columns 5
					// and 6.
					if (e.Column == 5)
					{
						//Pick Run1 icon
						if (_accAnalData.TaskDecode.FindByTaskNo(Convert.ToInt32(sprdModTasks_Sheet1.Cells[e.Row, 1].Value)).Prog1Cd == 0)
						{
							sprdModTasks_Sheet1.Cells[e.Row, 5].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.documentShaded);
						}
						else
						{
							sprdModTasks_Sheet1.Cells[e.Row, 5].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.data_replaceShaded);
						}
					}
					else
					{
						//Pick Run2 icon
						if (_accAnalData.TaskDecode.FindByTaskNo(Convert.ToInt32(sprdModTasks_Sheet1.Cells[e.Row, 1].Value)).Prog2Cd == 0)
						{
							sprdModTasks_Sheet1.Cells[e.Row, 6].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.documentShaded);
						}
						else
						{
							sprdModTasks_Sheet1.Cells[e.Row, 6].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.data_replaceShaded);
						}
					}
				}
				else
				{
					//Pick Run1 icon
					if (sprdModTasks_Sheet1.Cells[e.Row, 5].Locked == false)
					{
						if (_accAnalData.TaskDecode.FindByTaskNo(Convert.ToInt32(sprdModTasks_Sheet1.Cells[e.Row, 1].Value)).Prog1Cd == 0)
						{
							sprdModTasks_Sheet1.Cells[e.Row, 5].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.documentShaded);
						}
						else
						{
							sprdModTasks_Sheet1.Cells[e.Row, 5].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.data_replaceShaded);
						}
					}
				}
			}
		}
		/// <summary>
		/// Wrap-up task grid version of the start-task flow, with the same layout: task in column
		/// 0, status in column 2, runs in columns 4 and 5. It passes no SolWindow, does not read
		/// module 0 results and has no branch for a result of 3. Its other-instance warning uses
		/// DMIMessageBox with a title.
		/// </summary>
		private void sprdWPTasks_CellClick(System.Object sender, FarPoint.Win.Spread.CellClickEventArgs e)
		{
			if (e.ColumnHeader)
			{
				return;
			}
			if (e.Column == 2)
			{
				// preStatus keeps the status from before the drop-down is applied.
				preStatus = sprdWPTasks_Sheet1.Cells[e.Row, e.Column].Value;
				FarPoint.Win.Spread.CellType.ComboBoxCellType cbct = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
				cbct.ItemData = StatusData;
				cbct.Items = StatusList;
				sprdWPTasks_Sheet1.Cells[e.Row, e.Column].CellType = cbct;
			}

			if (e.Column == 4 || e.Column == 5)
			{
				// col5Locked is true when the Run2 cell is unlocked. That decides whether the
				// clicked column's icon is set or only the Run1 icon.
				bool col5Locked = !sprdWPTasks_Sheet1.Cells[e.Row, 5].Locked;
				if (col5Locked)
				{
					if (e.Column == 4)
					{
						//Pick Run1 icon
						if (_accAnalData.TaskDecode.FindByTaskNo(Convert.ToInt32(sprdWPTasks_Sheet1.Cells[e.Row, 0].Value)).Prog1Cd == 0)
						{
							sprdWPTasks_Sheet1.Cells[e.Row, 4].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.document);
						}
						else
						{
							sprdWPTasks_Sheet1.Cells[e.Row, 4].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.data_replace);
						}
					}
					else
					{
						//Pick Run2 icon
						if (_accAnalData.TaskDecode.FindByTaskNo(Convert.ToInt32(sprdWPTasks_Sheet1.Cells[e.Row, 0].Value)).Prog2Cd == 0)
						{
							sprdWPTasks_Sheet1.Cells[e.Row, 5].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.document);
						}
						else
						{
							sprdWPTasks_Sheet1.Cells[e.Row, 5].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.data_replace);
						}
					}
				}
				else
				{
					//Pick Run1 icon
					if (sprdWPTasks_Sheet1.Cells[e.Row, 4].Locked == false)
					{
						if (_accAnalData.TaskDecode.FindByTaskNo(Convert.ToInt32(sprdWPTasks_Sheet1.Cells[e.Row, 0].Value)).Prog1Cd == 0)
						{
							sprdWPTasks_Sheet1.Cells[e.Row, 4].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.document);
						}
						else
						{
							sprdWPTasks_Sheet1.Cells[e.Row, 4].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.data_replace);
						}
					}
				}
				//redraw the column with new icon
				sprdWPTasks.Update();
				// Task number from column 0 of the clicked row.
				int iTaskNo = Convert.ToInt32(sprdWPTasks.ActiveSheet.Cells[e.Row, 0].Value);
				if (_IC.CurrentDataFile.FilePath != null && multiUserDataTest())
				{
					DMICustomMessageBox.DMIMessageBox.Show(this, "Client data has been altered by another instance.  Any outstanding changes will have to be re-entered.", "Unsaved Changes", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					interalLoad();
				}
				else
				{
					List<int> oSelectedMods = new List<int>();
                    foreach (DataRow iRow in _reviewModSelect.SelectedModules.Select("", "SortKey"))
                    {
                        TypedDataSets.AccAnalData.SelectedModulesRow cSlmods = (TypedDataSets.AccAnalData.SelectedModulesRow)iRow;
                        if (cSlmods.Selected)
                        {
                            oSelectedMods.Add(cSlmods.ModNo);
                        }
                    }
					// No checked module means only a message is shown; the icon is still shaded
					// afterward.
					if (oSelectedMods.Count == 0)
					{
						DMICustomMessageBox.DMIMessageBox.Show(this, "Select one or more modules in order to run an Anaysis Tool.", "No Modules Selected", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					else
					{
						using (AccountAnalysisProcessing oAcctAnalProc = new AccountAnalysisProcessing(_IC))
						{
							// set module statuses based on module method
							oAcctAnalProc.AccAnalData = _accAnalData;
							oAcctAnalProc.SelectedModules = oSelectedMods;
							oAcctAnalProc.TaskNo = iTaskNo;
							oAcctAnalProc.PnlOpt = pnlOpt;
							oAcctAnalProc.RunTo = ddbRunTo.IntDateYYYYMMDD;
							oAcctAnalProc.ReviewNo = _currentReviewNo; // current review number
							if (e.Column == 4)
							{
								oAcctAnalProc.Run = RunColumn.Run1;
								oAcctAnalProc.RunProgram = _accAnalData.TaskDecode.FindByTaskNo(Convert.ToInt32(iTaskNo)).Program;
								oAcctAnalProc.ProgCode = _accAnalData.TaskDecode.FindByTaskNo(Convert.ToInt32(iTaskNo)).Prog1Cd;
							}
							else
							{
								oAcctAnalProc.Run = RunColumn.Run2;
								oAcctAnalProc.RunProgram = _accAnalData.TaskDecode.FindByTaskNo(Convert.ToInt32(iTaskNo)).Prog2;
								oAcctAnalProc.ProgCode = _accAnalData.TaskDecode.FindByTaskNo(Convert.ToInt32(iTaskNo)).Prog2Cd;
							}
							oAcctAnalProc.SystemDefaults = _systemDefaults;
							int iProcessResult = oAcctAnalProc.ProcessTask();
							// A result of 1 saves module changes, then clears saved results for
							// the first FileInfo identifier every time.
							if (iProcessResult == 1)
							{
								oAcctAnalProc.SaveModuleChanges();
								// now clear the tally saved info
								using (ComputeResultsControl oCompRes = new ComputeResultsControl(_IC))
								{
									oCompRes.Identifier = _IC.DMIGeneral.FileInfo[0].Identifier;
									oCompRes.ClearSavedResults();
								}
							}
						}
					}
				}
				//need second update call to update the unlocking of column 5 properly with icons
				if (col5Locked)
				{
					// Shaded-icon swap after the run, by the same rules used before it.
					if (e.Column == 4)
					{
						//Pick Run1 icon
						if (_accAnalData.TaskDecode.FindByTaskNo(Convert.ToInt32(sprdWPTasks_Sheet1.Cells[e.Row, 0].Value)).Prog1Cd == 0)
						{
							sprdWPTasks_Sheet1.Cells[e.Row, 4].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.documentShaded);
						}
						else
						{
							sprdWPTasks_Sheet1.Cells[e.Row, 4].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.data_replaceShaded);
						}
					}
					else
					{
						//Pick Run2 icon
						if (_accAnalData.TaskDecode.FindByTaskNo(Convert.ToInt32(sprdWPTasks_Sheet1.Cells[e.Row, 0].Value)).Prog2Cd == 0)
						{
							sprdWPTasks_Sheet1.Cells[e.Row, 5].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.documentShaded);
						}
						else
						{
							sprdWPTasks_Sheet1.Cells[e.Row, 5].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.data_replaceShaded);
						}
					}
				}
				else
				{
					//Pick Run1 icon
					if (sprdWPTasks_Sheet1.Cells[e.Row, 4].Locked == false)
					{
						if (_accAnalData.TaskDecode.FindByTaskNo(Convert.ToInt32(sprdWPTasks_Sheet1.Cells[e.Row, 0].Value)).Prog1Cd == 0)
						{
							sprdWPTasks_Sheet1.Cells[e.Row, 4].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.documentShaded);
						}
						else
						{
							sprdWPTasks_Sheet1.Cells[e.Row, 4].Value = ButtonIconsizer.Resizer(InterestNet.Properties.Resources.data_replaceShaded);
						}
					}
				}
			}
		}
		/// <summary>
		/// Lists the modules that btnAdd_Click skipped because their TCList is 1. When
		/// simpleCodeMods is empty, nothing is shown.
		/// </summary>
		private void SimpleModeMessage()
		{
			if (simpleCodeMods.Count > 0)
			{
				StringBuilder oSb = new StringBuilder();
				oSb.Append("The following modules do not have IRS transaction codes and cannot be analyzed by the Analysis System. \n");
				foreach (int iModNo in simpleCodeMods)
				{
                    TypedDataSets.dsModule.ModuleRow cModule = _IC.DMIModule.Module.FindByModNo(iModNo);
                    // Each line is indented and gives IDNo, the jurisdiction and tax type
                    // descriptions looked up by code, then year and month. The month is
                    // left-padded to two digits, so a TaxMonth of 3 shows as 03.
                    oSb.Append("        " + cModule.IDNo + " " + _ind.JurInt.JurisDef.FindByJurCD(cModule.JurCD).sDesc + " " + _ind.StaticINData.TaxType.FindByTaxType(cModule.TaxType).sDesc + "  " + cModule.TaxYear.ToString() + "/" + cModule.TaxMonth.ToString().PadLeft(2, '0') + "\n");
				}
				DMICustomMessageBox.DMIMessageBox.Show(this, oSb.ToString(), "Non-IRS Transaction Code Modules Present.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}
		/// <summary>
		/// Moves modules chosen in selectMod into the selected list for the current review.
		/// _taskResults and simpleCodeMods are rebuilt on each click, so they only describe this
		/// click's modules.
		/// </summary>
		private void btnAdd_Click(System.Object sender, System.EventArgs e)
		{
			_taskResults = new TypedDataSets.AccAnalData.TaskResultsDataTable();
			simpleCodeMods = new List<int>();
			foreach (int iModNo in selectMod)
			{
				// Modules with TCList 1 are only recorded for the later message; they are neither
				// moved nor queried for tasks.
				if (1 == _IC.DMIModule.Module.FindByModNo(iModNo).TCList)
				{
					//list module number in list to ignore
					simpleCodeMods.Add(iModNo);
				}
				else
				{
					TypedDataSets.AccAnalData.SelectModulesRow cSModules = _selectMods.FindByReviewNoModNo(_currentReviewNo, iModNo);
					// A module moves only when chkViewAll is checked or its View value is nonzero.
					// Otherwise it stays in the select table untouched and loads no tasks.
					if (chkViewAll.Checked || cSModules.View != 0)
					{
						//add columns to the selected table
						_selectedMods.AddSelectedModulesRow(cSModules.ReviewNo, cSModules.ModNo, cSModules.IDNo, cSModules.SortKey, cSModules.TaxType.Trim(), cSModules.Period, cSModules.IsStatusNull() ? "" : cSModules.Status, cSModules.ModDesc, cSModules.Selected, cSModules.View);
						// retrieve the module tasks
						using (var oAssF = new AASFuncs(_IC))
						{
							// Mode 1 task results for this module are merged into _taskResults,
							// which the status step below reads.
							oAssF.SetModeTasks(iModNo, 1);
							_taskResults.Merge(oAssF.TaskResults);
						}
						//delete from selected from module select list
						cSModules.Delete();
					}
				}
			}
			// Delete only marks rows as deleted, so AcceptChanges on _selectMods removes them and
			// AcceptChanges on _selectedMods commits the added rows. This happens before selectMod
			// is emptied and the grids are sorted and formatted.
			_selectMods.AcceptChanges();
			_selectedMods.AcceptChanges();
			selectMod.Clear();
			this.sprdSelect_Sheet1.ClearSelection();
			// The selected grid is sorted on column 3 in ascending order without a sort indicator.
			this.sprdSelected_Sheet1.SortRows(3, true, false);
			btnAdd.Enabled = false;
			DataChanged();
			// Formatting runs after the rows change because it sets height and alignment on each
			// existing row.
			FormatModGrids(sprdSelected_Sheet1);
			FormatModGrids(sprdSelect_Sheet1);
			UpdateAccAnalTables();
			// When chkSetTaskStatus is checked, each loaded result is written to both the
			// _modTasks row and the DMIAcctAnal ModuleTasks row, each with StatSource 1.
			if (chkSetTaskStatus.Checked)
			{
				int iLastMod = -1;
				foreach (DataRow iRow in _taskResults.Select("", "ModNo"))
				{
					TypedDataSets.AccAnalData.TaskResultsRow cTaskResult = (TypedDataSets.AccAnalData.TaskResultsRow)iRow;
					// StatusCD 2 becomes Done, 4 becomes N/A, and any other code becomes Issue.
					// The numeric code itself is copied as Int16 into StatCD.
					_modTasks.FindByModNoTaskNo(cTaskResult.ModNo, cTaskResult.TaskNo).Status = cTaskResult.StatusCD == 2 ? "Done" : cTaskResult.StatusCD == 4 ? "N/A" : "Issue";
					_modTasks.FindByModNoTaskNo(cTaskResult.ModNo, cTaskResult.TaskNo).StatSource = 1;
					_IC.DMIAcctAnal.ModuleTasks.FindByReviewNoTaskNoModNo(_currentReviewNo, cTaskResult.TaskNo, cTaskResult.ModNo).StatCD = (Int16)cTaskResult.StatusCD;
					_IC.DMIAcctAnal.ModuleTasks.FindByReviewNoTaskNoModNo(_currentReviewNo, cTaskResult.TaskNo, cTaskResult.ModNo).StatSource = 1;
					// Rows come sorted by ModNo, so a change of ModNo means all of the previous
					// module's rows are written. CheckModuleStatus then runs once for that module,
					// with CurrentMod set to it first. For ModNo values 5, 5, 7, the check for 5
					// runs when 7 is reached, and the check for 7 runs after the loop.
					if (cTaskResult.ModNo != iLastMod)
					{
						//only look one time
						if (iLastMod != -1)
						{
							_reviewModSelect.CurrentMod = iLastMod;
							CheckModuleStatus(iLastMod);
						}
						iLastMod = cTaskResult.ModNo;
					}
				}
				// The last module has no later ModNo change to trigger its check, so it is checked
				// here; -1 means no results were loaded.
				if (iLastMod != -1)
				{
					_reviewModSelect.CurrentMod = iLastMod;
					CheckModuleStatus(iLastMod);
				}
				_modTasks.AcceptChanges();
			}
			// The selector is refreshed and the change flagged before SimpleModeMessage, so the
			// skipped-module message appears after the grids are updated.
			SetRviewModSelect();
			DataChanged();
			SimpleModeMessage();
		}
	}
}
