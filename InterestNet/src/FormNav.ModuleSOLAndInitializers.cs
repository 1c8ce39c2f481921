/*
 * Holds FormNav members that check a module's LCU setting, handle the Module SOL panel, and create
 * the side-panel controls. checklcu decides whether a module's HotOn flag disagrees with its
 * header LCU and its early transaction total, then passes the result to ModuleSelection. The
 * ModuleSOL_* handlers float or dock the Module SOL control, save its Module table, close it, and
 * find the option link under a screen point. Each *Initialization method first passes the old
 * instance to CheckUserControl, then creates a new control, wires its events and, for most,
 * registers hover.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using System.Data;
using System.Drawing;

using TypedDataSets;
using DataVdb;
using LAP;
using dmiZip;
using ReportingUtils;
using DMICustomMessageBox;
using System.Runtime.CompilerServices;
using FarPoint.Win.Spread;

namespace InterestNet
{
	public sealed partial class FormNav
	{
		/// <summary>
		/// Does nothing when modno has no Module row. Otherwise it computes hasHdrLCU and
		/// amountTotal and reports one flag. The flag is an error when HotOn is 1 without a header
		/// LCU, when HotOn is 1 with a header and the total is at most 100000, or when HotOn is 0
		/// with a header and the total is above 100000.
		/// </summary>
		private void checklcu(int modno)
		{
			bool hasHdrLCU = false;
			bool lcuError = false;
			TypedDataSets.dsModule.ModuleRow moduleRow = this._IC.DMIModule.Module.FindByModNo(modno);
			if (moduleRow != null)
			{
				// CustInt is checked only when JurInt has no row for IntNo. A JurInt row with an
				// empty HdrLCU leaves hasHdrLCU false even if CustInt has a value.
				if (this._ind.JurInt.DecIntTbls.FindByIntNo(moduleRow.IntNo) != null)
				{
					if (this._ind.JurInt.DecIntTbls.FindByIntNo(moduleRow.IntNo).HdrLCU != null && this._ind.JurInt.DecIntTbls.FindByIntNo(moduleRow.IntNo).HdrLCU.Length > 0)
					{
						hasHdrLCU = true;
					}
				}
				else if (this._ind.CustInt.DecIntTbls.FindByIntNo(moduleRow.IntNo) != null && this._ind.CustInt.DecIntTbls.FindByIntNo(moduleRow.IntNo).HdrLCU != null && this._ind.CustInt.DecIntTbls.FindByIntNo(moduleRow.IntNo).HdrLCU.Length > 0)
				{
					hasHdrLCU = true;
				}
				double amountTotal = 0;
				if (this.currentParent is InterestNet.SingleModuleParent)
				{
					// Rows with a non-empty ExclDesc are dropped, and so are the listed TranTypes.
					// Selected transcripts are imported before file transcripts so that, for a
					// shared key, the selected row is the one kept.
					DataTable dataTables = new DataView(this._IC.SingleModule.SelectedTranscripts, string.Concat("ModNo=", modno.ToString(), " and ExclDesc = '' and TranType not in (50, 60, 62, 64, 66, 70) "), "", DataViewRowState.CurrentRows).ToTable();
					DataTable dataTables1 = new DataView(this._IC.SingleModule.FileTranscripts, string.Concat("ModNo=", modno.ToString(), " and ExclDesc = '' and TranType not in (50, 60, 62, 64, 66, 70) "), "", DataViewRowState.CurrentRows).ToTable();
					TypedDataSets.TransData.TransTableDataTable transTableDataTable = new TypedDataSets.TransData.TransTableDataTable();
					foreach (DataRow row in dataTables.Rows)
					{
						if (row["TransDate"] == DBNull.Value)
						{
							continue;
						}
						transTableDataTable.ImportRow(row);
					}
					foreach (DataRow row1 in dataTables1.Rows)
					{
						int item = (int)row1["txnNo"];
						// A file row is skipped if its (ModNo, TxnNo) is already imported or if it
						// has no TransDate.
						if (transTableDataTable.FindByModNoTxnNo(modno, item) != null || row1["TransDate"] == DBNull.Value)
						{
							continue;
						}
						transTableDataTable.ImportRow(row1);
					}
					if (transTableDataTable.Count > 0)
					{
						DataTable dataTable = new DataTable();
						var nums = transTableDataTable.Select<TypedDataSets.TransData.TransTableRow, TxnDateAmountRow<int, DateTime, double>>(delegate(TypedDataSets.TransData.TransTableRow dr)
						{
							// The date used for a row is EndDT when it is set, and TransDate
							// otherwise.
							return new TxnDateAmountRow<int, DateTime, double>(dr.TxnNo, (dr.IsEndDTNull() ? dr.TransDate : dr.EndDT), dr.Amount);
						});
						using (LinqHelper linqHelper = new LinqHelper())
						{
							dataTable.Merge(linqHelper.LINQToDataTable<TxnDateAmountRow<int, DateTime, double>>(nums));
						}
						// DateTime.MinValue means no date has been seen yet. The first row sets
						// the current date.
						DateTime currentDate = DateTime.MinValue;
						foreach (DataRow row2 in dataTable.Select("", "Date asc"))
						{
							if (DateTime.MinValue == currentDate)
							{
								currentDate = (DateTime)row2["Date"];
							}
							// The 100000 check runs only when the date changes, so every amount on
							// one date is counted together. Example: amounts 60000 on D1, 50000 on
							// D2 and 10000 on D3 give 60000, then 110000, then a stop at D3, so
							// amountTotal is 110000.
							if (currentDate != (DateTime)row2["Date"])
							{
								if (amountTotal > 100000)
								{
									break;
								}
								currentDate = (DateTime)row2["Date"];
							}
							amountTotal = amountTotal + (double)row2["Amount"];
						}
					}
				}
				else
				{
					// Other parent screens read DMIModule.Transcript, filter on excluded=0, and
					// use integer dates.
					DataTable dataTables2 = new DataView(this._IC.DMIModule.Transcript, string.Concat("ModNo=", modno.ToString(), " and excluded=0 and TranType not in (50, 60, 62, 64, 66, 70) "), "", DataViewRowState.CurrentRows).ToTable();
					TypedDataSets.dsModule.TranscriptDataTable transcriptDataTable = new TypedDataSets.dsModule.TranscriptDataTable();
					transcriptDataTable.Merge(dataTables2);
					if (transcriptDataTable.Count > 0)
					{
						DataTable dataTable1 = new DataTable();
						var kVPs = transcriptDataTable.Select<TypedDataSets.dsModule.TranscriptRow, DateAmountRow<int, double>>(delegate(TypedDataSets.dsModule.TranscriptRow dr)
						{
							// AdjDT is used when it is positive; otherwise TxnDT is used.
							return new DateAmountRow<int, double>((dr.AdjDT <= 0 ? dr.TxnDT : dr.AdjDT), dr.TxnAMT);
						});
						using (LinqHelper linqHelper1 = new LinqHelper())
						{
							dataTable1.Merge(linqHelper1.LINQToDataTable<DateAmountRow<int, double>>(kVPs));
						}
						// Zero marks that no date has been read yet, like MinValue in the branch
						// above.
						int currentDate = 0;
						foreach (DataRow row3 in dataTable1.Select("", "Date asc"))
						{
							if (currentDate == 0)
							{
								currentDate = (int)row3["Date"];
							}
							if (currentDate != (int)row3["Date"])
							{
								if (amountTotal > 100000)
								{
									break;
								}
								currentDate = (int)row3["Date"];
							}
							amountTotal = amountTotal + (double)row3["Amount"];
						}
					}
				}
				// A module with HotOn 0 and no header LCU never gets an error.
				if (moduleRow.HotOn == 1 && !hasHdrLCU)
				{
					lcuError = true;
				}
				if (moduleRow.HotOn == 1 && hasHdrLCU && amountTotal <= 100000)
				{
					lcuError = true;
				}
				if (moduleRow.HotOn == 0 && hasHdrLCU && amountTotal > 100000)
				{
					lcuError = true;
				}
				this._IC.ModuleSelection.LCUError(lcuError);
			}
		}
		/// <summary>
		/// When the control is floating, the floater's double-click handler runs with a null sender
		/// and the method returns 0. When it is docked and has a floater, the handler runs with
		/// "FloatIt" and the method returns 1. With no floater it returns 0.
		/// </summary>
		private int ModuleSOL_floatdock()
		{
			if (this.IsControlFloating(this._IC.ModuleSOL))
			{
				ControlFloater controlFloater = (ControlFloater)this._IC.DockExtender.Floaters.Find(this._IC.ModuleSOL);
				if (controlFloater != null)
				{
					controlFloater.Handle_DoubleClick(null, null);
				}
				return 0;
			}
			if ((ControlFloater)this._IC.DockExtender.Floaters.Find(this._IC.ModuleSOL) == null)
			{
				return 0;
			}
			((ControlFloater)this._IC.DockExtender.Floaters.Find(this._IC.ModuleSOL)).Handle_DoubleClick("FloatIt", null);
			return 1;
		}	
		/// <summary>
		/// Records the control as the parent's unsaved control.
		/// </summary>
		private void ModuleSOL_CancelExit(UserControl ctrl)
		{
			this._IC.ParentSingleModule.UnsavedControl = ctrl;
		}
		/// <summary>
		/// Closes the Module SOL control and everything attached to it. Then it focuses the
		/// transaction grid and, if ctrl is given, passes it to ModuleOptions.AfterValidateClick.
		/// </summary>
		private void ModuleSOL_Close(System.Windows.Forms.Control ctrl)
		{
			// Only the first floater holding a ModuleSOLctrl is removed. The break stops the index
			// loop right after Floaters.Remove changes the list.
			for (int i = 0; i < this._IC.DockExtender.Floaters.Count; i++)
			{
				ControlFloater controlFloater = (ControlFloater)this._IC.DockExtender.Floaters[i];
				if (controlFloater.DockState.Container as ModuleSOLctrl != null)
				{
					controlFloater.Hide(true);
					controlFloater.DockState.Container.Dispose();
					this._IC.DockExtender.Floaters.Remove(controlFloater);
					controlFloater.Dispose();
					break;
				}
			}
			// When Module SOL is also the current option control, it is disposed and the bottom
			// panel and splitter are hidden.
			if (this.currentOptionControl as ModuleSOLctrl != null)
			{
				this.currentOptionControl.Dispose();
				this.currentOptionControl = null;
				this._IC.ParentSingleModule.pnlMidBottom.Visible = false;
				this._IC.ParentSingleModule.spltrMiddle.Visible = false;
			}
			this._IC.ModuleSOL.Dispose();
			this._IC.ModuleSOL = null;
			this._IC.SingleModule.FocusTranGrid();
			if (ctrl != null)
			{
				this._IC.ModuleOptions.AfterValidateClick(ctrl);
			}
		}
		/// <summary>
		/// Runs only when the control's Module table has changes. It merges them into DMIModule,
		/// then writes DMIModule and DMIGeneral to the current data file.
		/// </summary>
		private void ModuleSOL_Save()
		{
			if (this._IC.ModuleSOL.Module.GetChanges() != null)
			{
				this._IC.DMIModule.Module.Merge(this._IC.ModuleSOL.Module);
				// Locals are needed because SaveDataChanges takes its datasets by ref, and
				// properties cannot be passed by ref.
				DataSet dMIModule = this._IC.DMIModule;
				DataSet dMIGeneral = this._IC.DMIGeneral;
				int errorCode = vdbDataLayer.SaveDataChanges(this._IC.CurrentDataFile.FilePath, ref dMIModule, ref dMIGeneral);
				// A nonzero errorCode is shown to the user with the code appended.
				if (errorCode != 0)
				{
					DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm, "An error occurred saving changes to Module SOL Data.  Please contact Support and provide error code:"
						+ errorCode.ToString(), "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
			}
		}
		/// <summary>
		/// Returns the enabled, visible LinkLabel under screen point mp, or null. The option
		/// control is chosen by the type of currentParent.
		/// </summary>
		private Control ModuleSOL_findOpt(Point mp)
		{
			ModuleOptionsCtrl moduleOptionsCtrl = null;
			if (this.currentParent as InterestNet.SingleModuleParent != null)
			{
				moduleOptionsCtrl = this._IC.ModuleOptions;
			}
			else if (this.currentParent as InterestNet.EstimatedPaymentParent != null)
			{
				moduleOptionsCtrl = this._IC.ModOptionEstPenalty;
			}
			else if (this.currentParent as InterestNet.FTFPParentCtrl != null)
			{
				moduleOptionsCtrl = this._IC.ModOptionFTFP;
			}
			else if (this.currentParent as InterestNet.AccuracyRelatedParent != null)
			{
				moduleOptionsCtrl = this._IC.ModOptionAccRelPenalty;
			}
			else if (this.currentParent as InterestNet.FailureToDepositParent != null)
			{
				moduleOptionsCtrl = this._IC.ModOptionFTDPenalty;
			}
			Control control = null;
			// mp is in screen coordinates. It is converted to panel client coordinates, and the
			// bounds test then uses the option control's width and height.
			Point point = moduleOptionsCtrl.pnlModTranOptions.PointToClient(mp);
			if (point.X > 0 && point.X < moduleOptionsCtrl.Width && point.Y > 0 && point.Y < moduleOptionsCtrl.Height)
			{
				foreach (Control control2 in moduleOptionsCtrl.pnlModTranOptions.Controls)
				{
					if (control2 as LinkLabel == null)
					{
						continue;
					}
					Point point2 = control2.PointToClient(mp);
					// The tests are strict, so a point exactly on a left or top edge (0) is
					// outside. Example: (5,3) inside an 80×15 link is a hit.
					if (point2.X > 0 && point2.X < control2.Width && point2.Y > 0 && point2.Y < control2.Height)
					{
						// The first link hit ends the search even when it is disabled or hidden.
						// In that case null is returned instead of looking further.
						if (!control2.Enabled || !control2.Visible)
						{
							break;
						}
						control = control2;
						break;
					}
				}
			}
			return control;
		}
		private void TaxPayerEdit_CancelExit(UserControl ctrl)
		{
		}
		/// <summary>
		/// After a taxpayer edit is saved, the controls are refreshed for the module currently
		/// selected.
		/// </summary>
		private void TaxPayerEdit_saveModuleEdit()
		{
			this.RefreshControls(this._IC.ModuleSelection.SelectedModNo);
		}
		private void ModuleProcInfoIntialization()
		{
			this.CheckUserControl(this._IC.ModuleProcessingInfo);
			// The processing-info control is created hidden before it is stored.
			ModProcInfoCtrl modProcInfoCtrl = new ModProcInfoCtrl();
			modProcInfoCtrl.Visible = false;
			this._IC.ModuleProcessingInfo = modProcInfoCtrl;
			this._IC.ModuleProcessingInfo.Close += new ModProcInfoCtrl.CloseDlgt(this.ModuleProcessingInfo_Close);
			this._IC.ModuleProcessingInfo.floatdock += new FloatDockDlgt(this.ModuleProcessingInfo_floatdock);
			this._IC.smh.SetHover(this._IC.ModuleProcessingInfo);
		}
		
		private void TransProcInfoInitialIization()
		{
			this.CheckUserControl(this._IC.TransProcessingInfo);
			this._IC.TransProcessingInfo = new TranProcInfoCtrl();
			this._IC.TransProcessingInfo.findOpt += new TranProcInfoCtrl.FindOptClicked(this.ModuleSOL_findOpt);
			this._IC.TransProcessingInfo.Close += new TranProcInfoCtrl.CloseDlgt(this.TransProcessingInfo_Close);
			this._IC.TransProcessingInfo.CancelExit += new TranProcInfoCtrl.CancelExitDlgt(this.TransProcessingInfo_CancelExit);
			this._IC.TransProcessingInfo.SaveTranVal += new TranProcInfoCtrl.SaveTanValDlgt(this.TransProcessingInfo_SaveTranVal);
			this._IC.TransProcessingInfo.floatdock += new FloatDockDlgt(this.TransProcessingInfo_floatdock);
			this._IC.smh.SetHover(this._IC.TransProcessingInfo);
		}
		private void ProcessingCodeInitialization()
		{
			this.CheckUserControl(this._IC.ProcessingCodes);
			this._IC.ProcessingCodes = new ProcessingCodesCtrl();
			this._IC.ProcessingCodes.Close += new ProcessingCodesCtrl.CloseDlgt(this.ProcessingCodes_Close);
			this._IC.ProcessingCodes.floatdock += new FloatDockDlgt(this.ProcessingCodes_floatdock);
			this._IC.smh.SetHover(this._IC.ProcessingCodes);
		}
		private void ModuleSOLInitialization()
		{
			this.CheckUserControl(this._IC.ModuleSOL);
			this._IC.ModuleSOL = new ModuleSOLctrl();
			this._IC.ModuleSOL.Save += new ModuleSOLctrl.SaveDltg(this.ModuleSOL_Save);
			this._IC.ModuleSOL.Close += new ModuleSOLctrl.CloseDlgt(this.ModuleSOL_Close);
			this._IC.ModuleSOL.CancelExit += new ModuleSOLctrl.CancelExitDlgt(this.ModuleSOL_CancelExit);
			this._IC.ModuleSOL.findOpt += new ModuleSOLctrl.FindOptClicked(this.ModuleSOL_findOpt);
			this._IC.ModuleSOL.floatdock += new FloatDockDlgt(this.ModuleSOL_floatdock);
			this._IC.smh.SetHover(this._IC.ModuleSOL);
		}
		/// <summary>
		/// QuickCalc and TaxPayerEdit are not registered with smh.SetHover, unlike the other
		/// controls.
		/// </summary>
		private void QuickCalcInitialization()
		{
			this.CheckUserControl(this._IC.QuickCalc);
			this._IC.QuickCalc = new QuickCalcCtrl();
			this._IC.QuickCalc.Close += new QuickCalcCtrl.CloseDlgt(this.QuickCalc_Close);
			this._IC.QuickCalc.SaveRunSet += new QuickCalcCtrl.SaveRunSetDltg(this.QuickCalc_SaveRunSet);
			this._IC.QuickCalc.EditRunSet += new QuickCalcCtrl.AddCopyEditRunSetDlgt(this.QuickCalc_EditRunSet);
			this._IC.QuickCalc.Process += new QuickCalcCtrl.ProcessBtnClickDlgt(this.QuickCalc_Process);
		}
		private void TaxPayerEditInitialization()
		{
			this.CheckUserControl(this._IC.TaxPayerEdit);
			this._IC.TaxPayerEdit = new TaxPayerEditCtrl();
			// TaxPayerEdit is given the shared IC instance directly.
			this._IC.TaxPayerEdit.IC = this._IC;
			this._IC.TaxPayerEdit.CancelExit += new TaxPayerEditCtrl.CancelExitDlgt(this.TaxPayerEdit_CancelExit);
			this._IC.TaxPayerEdit.saveModuleEdit += new TaxPayerEditCtrl.SaveModuleEditDlgt(this.TaxPayerEdit_saveModuleEdit);
		}

		/// <summary>
		/// Disposes a control that is still live, together with any floater for it. The floater's
		/// container is disposed and the floater is removed from Floaters before the floater itself
		/// is disposed.
		/// </summary>
		private void CheckUserControl(UserControl uc)
		{
			if (uc != null && !uc.IsDisposed)
			{
				ControlFloater controlFloater = (ControlFloater)this._IC.DockExtender.Floaters.Find(uc);
				if (controlFloater != null)
				{
					controlFloater.DockState.Container.Dispose();
					this._IC.DockExtender.Floaters.Remove(controlFloater);
					controlFloater.Dispose();
				}
				uc.Dispose();
			}
			// This only clears the parameter, so the caller's field still points at the disposed
			// control. Each initializer replaces that field right after the call.
			uc = null;
		}
	}
}
