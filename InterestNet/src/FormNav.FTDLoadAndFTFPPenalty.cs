/*
 * Builds and runs the Failure To Deposit penalty screen and handles the Failure To File/Pay
 * penalty screen, both hosted in the main form's right panel. FailureToDepositInitialization
 * creates the hidden parent control and routes its child controls' events to handlers in this
 * form; FailureToDepositLoad then fills the general control from the loaded module data. The
 * module-selection handlers filter the module list by the ViewAll and ViewSel flags and write the
 * selection settings either to INLocalRW.dat or to the current data file. The FTF/FTP handlers
 * save, cancel and report penalty calculations by moving data between the working set in
 * FTFPSelectPenalty._ftfpp and the shared DMIPenFTFP and DMIModule datasets on _IC, and then
 * writing those datasets through vdbDataLayer.
 */
#region Using

using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DataVdb;
using DMICustomMessageBox;
using InterestNetSingleton;
using ReportingUtils;
using TypedDataSets;

#endregion

namespace InterestNet
{
    public sealed partial class FormNav
    {

        #region Failure To Deposit Penalty Code

        /// <summary>
        /// Initializes and loads the Failure To Deposit Penalty user controls.
        /// </summary>
        private void FailureToDepositInitialization() {
            // A new parent control replaces any earlier reference. It starts hidden and docked to
            // fill pnlRight, so later code only has to make it visible.
            this._IC.ParentFailureToDeposit = null;
            this._IC.ParentFailureToDeposit = new FailureToDepositParent();
            this._IC.ParentFailureToDeposit.Closing += ParentFailureToDeposit_Closing;
            this._IC.ParentFailureToDeposit.sizeControl += ParentSingleModule_sizeControl;
            this._IC.ParentFailureToDeposit.Location = new Point(0, 0);
            this._IC.ParentFailureToDeposit.Dock = DockStyle.Fill;
            this._IC.ParentFailureToDeposit.Visible = false;
            this._IC.MainFrm.pnlRight.Controls.Add(this._IC.ParentFailureToDeposit);

            // The selection control is the one already embedded in the parent. LoadControl runs
            // before any handler below is attached, so events raised while it loads reach none of
            // these handlers.
            this._IC.PenaltyModuleSelection = null;
            this._IC.PenaltyModuleSelection = this._IC.ParentFailureToDeposit.penModSelect;
            this._IC.PenaltyModuleSelection.LoadControl(this._IC, this._IC.ParentFailureToDeposit);
            this._IC.PenaltyModuleSelection.GridClick += new ModuleSelectionCtrl.BeenClicked(FTDPenaltyModuleSelection_GridClick);
            this._IC.PenaltyModuleSelection.FilterMods += new ModuleSelectionCtrl.RefreshModList(FTDPenaltyModuleSelection_FilterMods);
            this._IC.PenaltyModuleSelection.CheckForChanges += new ModuleSelectionCtrl.CheckForChangesDlgt(FTDPenaltyModuleSelection_CheckForChanges);
            this._IC.PenaltyModuleSelection.SaveChanges += new ModuleSelectionCtrl.SaveChangesDlgt(FTDPenaltyModuleSelection_SaveChanges);
            this._IC.PenaltyModuleSelection.SaveCurrMod += new ModuleSelectionCtrl.SaveCurrModDlgt(FTDPenaltyModuleSelection_SaveCurrMod);
            this._IC.PenaltyModuleSelection.checkModTxnError += new ModuleSelectionCtrl.CheckModTxnErrorsDlgt(PenaltyModuleSelection_checkModTxnError);
            this._IC.PenaltyModuleSelection.verifyModuleChanges += FTD_verifyModuleChanges;
            this._IC.PenaltyModuleSelection.editTaxPayer += new ModuleSelectionCtrl.EditTaxpayerDlgt(ModuleSelection_editTaxPayer);

            // The general control is also taken from the parent. Its cancel, module-select, save
            // and process events are routed to this form.
            this._IC.FTDPenaltyGeneralCtrl = this._IC.ParentFailureToDeposit.ftdGeneral1;
            this._IC.FTDPenaltyGeneralCtrl.CancelExit += new FTDGeneral.CancelExitDlgt(FTDForm_CancelExit);
            this._IC.FTDPenaltyGeneralCtrl.setModuleSelect += new FTDGeneral.SetModuleSelectDlgt(FTDPenaltyGeneralCtrl_setModuleSelect);
            this._IC.FTDPenaltyGeneralCtrl.savePenalty += new FTDGeneral.SavePenaltyDlgt(FTDPenaltyGeneralCtrl_savePenalty);
            this._IC.FTDPenaltyGeneralCtrl.process += new FTDGeneral.ProcessDlgt(FTDPenaltyGeneralCtrl_process);
            // The other FTD child controls and the report selection are only reset to null here;
            // none of them is created in this method.
            this._IC.FTDPenaltyDesgCtrl = null;
            this._IC.FTDPenaltyFormInfo = null;
            this._IC.FTDPenaltyHolidayCtrl = null;
            this._IC.FTDPenaltyNoticeCtrl = null;
            this._IC.ReportSelection = null;
            this._IC.FTDPenaltyRoftCtrl = null;

            // The options control comes from the parent, and its Clicked event is routed to
            // ModOptionFTD_Clicked.
            this._IC.ModOptionFTDPenalty = null;
            this._IC.ModOptionFTDPenalty = this._IC.ParentFailureToDeposit.ModOptionFTDPenalty;
            this._IC.ModOptionFTDPenalty.Clicked += new ModuleOptionsCtrl.OptionClickedDlgt(ModOptionFTD_Clicked);

        } // END FailureToDepositInitialization

        /// <summary>
        /// Returns true when the module change may go ahead. If btnSave is enabled, the user is
        /// asked Yes/No/Cancel. Yes runs the save handler and No runs the cancel handler; both then
        /// disable Save and Cancel and return true. Cancel returns false and leaves both buttons
        /// unchanged. With Save disabled, both buttons are disabled and the method returns true.
        /// </summary>
        private bool FTD_verifyModuleChanges() {
            if (this._IC.FTDPenaltyGeneralCtrl.btnSave.Enabled) {
                DialogResult r = DMIMessageBox.Show(_IC.MainFrm, "Save Changes?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (r == DialogResult.Yes) {
                    // The click handlers are called directly with a null sender and null event
                    // args.
                    this._IC.FTDPenaltyGeneralCtrl.btnSave_Click(null, null);
                    this._IC.FTDPenaltyGeneralCtrl.btnSave.Enabled = false;
                    this._IC.FTDPenaltyGeneralCtrl.btnCancel.Enabled = false;
                    return true;
                }
                else if (r == DialogResult.No) {
                    this._IC.FTDPenaltyGeneralCtrl.btnCancel_Click(null, null);
                    this._IC.FTDPenaltyGeneralCtrl.btnSave.Enabled = false;
                    this._IC.FTDPenaltyGeneralCtrl.btnCancel.Enabled = false;
                    return true;
                }
                else {
                    return false;
                }
            }
            this._IC.FTDPenaltyGeneralCtrl.btnSave.Enabled = false;
            this._IC.FTDPenaltyGeneralCtrl.btnCancel.Enabled = false;
            return true;

        }
        /// <summary>
        /// Loads the data into the controls for f2d penalty.
        /// </summary>
        private void FailureToDepositLoad() {
            // cdu is disposed when the using block ends, which is before the grids are formatted.
            using (ControlDataUtils cdu = new ControlDataUtils(this._IC, ControlGroup.SingleModule)) {
                this._IC.FTDPenaltyGeneralCtrl.IC = this._IC;
                // Penalties starts as a new empty table. Merged rows are accepted right away, so a
                // later GetChanges reports only the edits made after loading.
                this._IC.FTDPenaltyGeneralCtrl.Penalties = new dsModule.PenaltySummaryDataTable();
                if (this._IC.DMIModule.PenaltySummary != null) {
                    this._IC.FTDPenaltyGeneralCtrl.Penalties.Merge(this._IC.DMIModule.PenaltySummary);
                    this._IC.FTDPenaltyGeneralCtrl.Penalties.AcceptChanges();
                }
                // ActiveCalcs always starts empty; no calculations are merged into it here.
                this._IC.FTDPenaltyGeneralCtrl.ActiveCalcs = new dsPenFTD.PenFTDCalcDataTable();
                cdu.LoadFailureToDepositParent(this._IC.PenaltyModuleSelection);
            }
            this._IC.FTDPenaltyGeneralCtrl.FormatCreditsGrid();
            this._IC.FTDPenaltyGeneralCtrl.FormatROFTGrid();
        }

        #region FTD Penalty Module Selection
        /// <summary>
        /// Looks up the FileDefaults row of the current file; if there is none, nothing is saved.
        /// The row values change in memory before the file write, and they stay changed even if the
        /// write returns an error code.
        /// </summary>
        private void FailurToPayFileModuleSelection_SaveCurrMod() {
            dsLocalRW.FileDefaultsRow fdRow = this._ind.INLocalRW.FileDefaults.FindByIdentifier(this._IC.CurrentFileID);
            if (fdRow != null) {
                bool hasChanges = false;
                // For example, stored CurrModNo 3 with selection 5 overwrites both fields and
                // writes the file. If CurrModNo and ViewAll already match, the file is not
                // written.
                if (fdRow.CurrModNo != this._IC.PenaltyModuleSelection.SelectedModNo || fdRow.ViewAll != this._IC.PenaltyModuleSelection.ViewAll) {
                    fdRow.CurrModNo = this._IC.PenaltyModuleSelection.SelectedModNo;
                    fdRow.ViewAll = this._IC.PenaltyModuleSelection.ViewAll;
                    hasChanges = true;
                }
                if (hasChanges) {
                    DataSet ds = this._ind.INLocalRW;
                    // Only the FileDefaults table is written. A nonzero result shows the code and
                    // returns before INLocalRW is reassigned.
                    using (UpdateIndexedTable utLocal = new UpdateIndexedTable(this._ind.SysData + "\\INLocalRW.dat", ds, "FileDefaults")) {
                        long outValLocal = utLocal.Update(vdbDataLayer.IRPW, vdbDataLayer.OIRPW);
                        if (outValLocal != 0) {
                            DMIMessageBox.Show("An error occurred in saving the current module selected to the local database file.  Please contact Support for assistance and provide the following error code: " + outValLocal.ToString(), "Error Saving Changes", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                    // ds is the same object as INLocalRW, so this assignment hands back the same
                    // updated dataset.
                    this._ind.INLocalRW = (dsLocalRW)ds;
                }
            }
        }
        /// <summary>
        /// GetChanges returns null when ModuleList has no edits, and then nothing is done. Each
        /// changed row's ViewSel is copied onto the module with the same ModNo, but only when the
        /// value differs.
        /// </summary>
        private void FailurToPayFileModuleSelection_SaveChanges() {
            DataTable changes = this._IC.PenaltyModuleSelection.ModuleList.GetChanges();
            if (changes != null) {
                bool hasChanges = false;
                foreach (DataRow r in changes.Rows) {
                    dsModule.ModuleRow mRow = this._IC.DMIModule.Module.FindByModNo(Convert.ToInt32(r["ModNo"]));
                    if (mRow.ViewSel != Convert.ToInt32(r["ViewSel"])) {
                        hasChanges = true;
                        mRow.ViewSel = Convert.ToInt32(r["ViewSel"]);
                    }
                }
                // The list edits are accepted whether or not the file save below succeeds, so the
                // same edits are not reported again.
                this._IC.PenaltyModuleSelection.ModuleList.AcceptChanges();
                if (hasChanges) {
                    DataSet ds = this._IC.DMIModule;
                    DataSet ds2 = this._IC.DMIGeneral;
                    // DMIModule and DMIGeneral are passed by ref to the data-file save. A nonzero
                    // result is shown to the user as an error code.
                    int rslt = vdbDataLayer.SaveDataChanges(this._IC.CurrentDataFile.FilePath, ref ds, ref ds2);
                    if (rslt != 0) {
                        DMIMessageBox.Show("An error occurred in saving module selection changes.  Please contact Support for assistance and provide the following error code: " + rslt.ToString(), "Error Saving Changes", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the selection control exists and its FilteredModList, not
        /// ModuleList, has pending changes.
        /// </summary>
        private bool FailurToPayFileModuleSelection_CheckForChanges() {
            bool rslt = false;
            if (this._IC.PenaltyModuleSelection != null && this._IC.PenaltyModuleSelection.FilteredModList.GetChanges() != null) {
                rslt = true;
            }
            return rslt;
        }

        /// <summary>
        /// Builds a new table with ModuleList's schema and no rows. It copies the rows that pass
        /// the view filter, in sorted order. With ViewAll 1 every current row is copied. With
        /// ViewAll 0 only rows with ViewSel 1 are copied; for example, ViewSel 1, 0, 1 gives two
        /// rows. Any other ViewAll value gives an empty list.
        /// </summary>
        private DataTable FailurToPayFileModuleSelection_FilterMods(object sender) {
            PenaltyModuleSelectionCtrl msCtrl = (PenaltyModuleSelectionCtrl)sender;
            DataTable modList = msCtrl.ModuleList.Clone();
            // The empty filter string matches all rows, and CurrentRows leaves out deleted rows.
            // The sort is by Jurisdiction, IDNo, TaxType, Period, ModDesc and Status.
            DataRow[] dr = msCtrl.ModuleList.Select("", "Jurisdiction, IDNo, TaxType, Period, ModDesc, Status", DataViewRowState.CurrentRows);
            foreach (DataRow mRow in dr) {
                if (msCtrl.ViewAll == 1 || (msCtrl.ViewAll == 0 && Convert.ToInt32(mRow["ViewSel"]) == 1)) {
                    DataRow nRow = modList.NewRow();
                    nRow["ModNo"] = (int)mRow["ModNo"];
                    nRow["ViewSel"] = (bool)mRow["ViewSel"];
                    nRow["Jurisdiction"] = mRow["Jurisdiction"].ToString();
                    nRow["IDNo"] = mRow["IDNo"].ToString();
                    nRow["TaxType"] = mRow["TaxType"].ToString();
                    nRow["Period"] = mRow["Period"].ToString();
                    nRow["ModDesc"] = mRow["ModDesc"].ToString();
                    nRow["Status"] = mRow["Status"].ToString();
                    nRow["Gatt"] = mRow["Gatt"].ToString();
                    nRow["lcu"] = mRow["lcu"];
                    modList.Rows.Add(nRow);
                }
            }
            // The rows are accepted so the returned table starts with no pending changes.
            modList.AcceptChanges();
            // When the filter leaves no modules, any open option control is closed and
            // currentOptionControl is cleared.
            if (modList.Rows.Count == 0 && currentOptionControl != null && modList.Rows.Count == 0) {
                ModuleEdit_Closed(null);
                currentOptionControl = null;
            }
            return modList;
        }

        /// <summary>
        /// Acts only when the sender is a ModuleSelectionCtrl, and then casts it to
        /// PenaltyModuleSelectionCtrl.
        /// </summary>
        private void FailurToPayFileModuleSelection_GridClick(object sender) {
            if (sender is ModuleSelectionCtrl) {
                PenaltyModuleSelectionCtrl ModCtrl = (PenaltyModuleSelectionCtrl)sender;
                // Only when the third control in pnlMidTop is the FTF/FTP select control does it
                // load the selected module. If that load returns false, the detail is hidden, the
                // sheet is cleared and _ftfpp is set to null.
                if (this._IC.ParentFailureToFilePay.pnlMidTop.Controls[2] is FTFPSelectPenaltyCtrl) {
                    this._IC.FTFPSelectPenalty.ModNo = ModCtrl.SelectedModNo;
                    if (this._IC.FTFPSelectPenalty.LoadControl() == false) {
                        this._IC.FTFPPenaltyDetail.DetailVisible = false;
                        this._IC.FTFPSelectPenalty.ClearSheet();
                        this._IC.FTFPSelectPenalty._ftfpp = null;
                    }
                }
                // An open add-transaction panel is closed before the penalty flags are set for the
                // newly selected module.
                if (currentOptionControl is AddTxnToPenaltyCtrl) {
                    AddTxnToPenalty_Close((AddTxnToPenaltyCtrl)currentOptionControl, null);
                }
                TurnOnPenaltyFlages(ModCtrl.SelectedModNo);
            }
        }

        #endregion

        #region Failure To Pay/File Penalty
        /// <summary>
        /// Clears the current control references and saves ViewAll into the FileDefaults table of
        /// INLocalRW.dat. It then disposes every child control that exists and clears the FTF/FTP
        /// references.
        /// </summary>
        private void ParentFailureToFilePay_Closing(object sender) {
            this.currentMidTopCtrl = null;
            this.currentTopCtrl = null;

            dsLocalRW.FileDefaultsRow fdr = InterestNetSingleton.IntNetAppObj.Instance.INLocalRW.FileDefaults.FindByIdentifier(this._IC.CurrentFileID);
            fdr.ViewAll = this._IC.PenaltyModuleSelection.ViewAll;
            DataSet ds = this._ind.INLocalRW.Copy(); // make a copy of the singleton dataset
            // use copy of ds because it throws errors with ILPW use overlay instead
            int rslt = vdbDataLayer.OverWriteTables(_ind.SysData + "\\INLocalRW.dat", ref ds, new string[] { "FileDefaults" });
            if (rslt != 0) {
                DMIMessageBox.Show("An error occurred in saving the current module selected to the local database file.  Please contact Support for assistance and provide the following error code: " + rslt.ToString(), "Error Saving Changes", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // The copy replaces INLocalRW even when OverWriteTables returned an error code.
            this._ind.INLocalRW = (dsLocalRW)ds;

            // Each child control is disposed only when it is not null. These references are not
            // cleared, unlike the three set to null below.
            if (this._IC.PenaltyData != null) {
                this._IC.PenaltyData.Dispose();
            }
            if (this._IC.CompPenIn != null) {
                this._IC.CompPenIn.Dispose();
            }
            if (this._IC.CompPenOut != null) {
                this._IC.CompPenOut.Dispose();
            }
            if (this._IC.ModuleEdit != null) {
                this._IC.ModuleEdit.Dispose();
            }
            if (this._IC.AddTxnToPenalty != null) {
                this._IC.AddTxnToPenalty.Dispose();
            }
            if (this._IC.PenaltyResults != null) {
                this._IC.PenaltyResults.Dispose();
            }
            this._IC.FTFPPenaltyDetail = null;
            this._IC.FTFPSelectPenalty = null;
            this._IC.ModOptionFTFP = null;
        } // END ParentFailureToFilePay_Closing


        #region FTF/FTP Penalty
        /// <summary>
        /// Runs a report only for PenNo 100001, which uses PrepFTFa1 and rpt_penftfa1.rpt, or for
        /// 100002 and 100003, which both use PrepFTP and rpt_penftp.rpt with their own PenNo. Other
        /// PenNo values produce nothing. Each branch reads _ftfpp.Penalties and runs the report
        /// only when the prepared detail table has rows. The report title is Ctitle1 followed by "
        /// Penalty".
        /// </summary>
        private void FTFPSelectPenalty_report(int ModNo, int PenNo, int CalcNo, Panel _reportOption) {
            if (PenNo == 100001) { // FTF
                SetReportRun srr = new SetReportRun(this._IC.MainFrm);
                srr.ReleaseString = this._ind.ExecutingAssemblyVersion;
                srr.GetHdrTable();
                AnalyzeReportsData.HdrDataTable dtHdr = srr.dtHdr;
                AnalyzeReportsData.HdrRow HdrRow = (AnalyzeReportsData.HdrRow)dtHdr.Rows[0];

                // The preparer is disposed by the using block; srr is disposed afterwards with an
                // explicit call.
                using (PrepFTFa1 pftfa1 = new PrepFTFa1(this._IC)) {
                    pftfa1.ModNo = ModNo;
                    pftfa1.PenNo = 100001;
                    pftfa1.CalcNo = CalcNo;
                    pftfa1.PenSum = this._IC.FTFPSelectPenalty._ftfpp.Penalties;
                    pftfa1.PrepartData();
                    srr.dtDet = pftfa1.dtDet;
                    if (srr.dtDet != null && srr.dtDet.Rows.Count > 0) {
                        srr.ReportTitle = pftfa1.Ctitle1 + " Penalty";
                        srr.ReportFileName = this._ind.Root + "\\rpt_penftfa1.rpt";
                        srr.ReportOutPanel = _reportOption;
                        srr.SetCopyRight = ReportCopyright.penaltyReports;
                        srr.RunReport();
                    }
                }
                srr.Dispose();
            }
            // This branch and the next differ only in the PenNo passed to PrepFTP, for example
            // 100002 here and 100003 below.
            if (PenNo == 100002) { // FTP non-discretionary
                SetReportRun srr = new SetReportRun(this._IC.MainFrm);
                srr.ReleaseString = this._ind.ExecutingAssemblyVersion;
                srr.GetHdrTable();
                AnalyzeReportsData.HdrDataTable dtHdr = srr.dtHdr;
                AnalyzeReportsData.HdrRow HdrRow = (AnalyzeReportsData.HdrRow)dtHdr.Rows[0];

                using (PrepFTP pftp = new PrepFTP(this._IC)) {
                    pftp.ModNo = ModNo;
                    pftp.PenNo = 100002;
                    pftp.CalcNo = CalcNo;
                    pftp.PenSum = this._IC.FTFPSelectPenalty._ftfpp.Penalties;
                    pftp.PrepartData();
                    srr.dtDet = pftp.dtDet;
                    if (srr.dtDet != null && srr.dtDet.Rows.Count > 0) {
                        srr.ReportTitle = pftp.Ctitle1 + " Penalty";
                        srr.ReportFileName = this._ind.Root + "\\rpt_penftp.rpt";
                        srr.ReportOutPanel = _reportOption;
                        srr.SetCopyRight = ReportCopyright.penaltyReports;
                        srr.RunReport();
                    }
                }
                srr.Dispose();
            }
            if (PenNo == 100003) { // FTP discretionary
                SetReportRun srr = new SetReportRun(this._IC.MainFrm);
                srr.ReleaseString = this._ind.ExecutingAssemblyVersion;
                srr.GetHdrTable();
                AnalyzeReportsData.HdrDataTable dtHdr = srr.dtHdr;
                AnalyzeReportsData.HdrRow HdrRow = (AnalyzeReportsData.HdrRow)dtHdr.Rows[0];

                using (PrepFTP pftp = new PrepFTP(this._IC)) {
                    pftp.ModNo = ModNo;
                    pftp.PenNo = 100003;
                    pftp.CalcNo = CalcNo;
                    pftp.PenSum = this._IC.FTFPSelectPenalty._ftfpp.Penalties;
                    pftp.PrepartData();
                    srr.dtDet = pftp.dtDet;
                    if (srr.dtDet != null && srr.dtDet.Rows.Count > 0) {
                        srr.ReportTitle = pftp.Ctitle1 + " Penalty";
                        srr.ReportFileName = this._ind.Root + "\\rpt_penftp.rpt";
                        srr.ReportOutPanel = _reportOption;
                        srr.SetCopyRight = ReportCopyright.penaltyReports;
                        srr.RunReport();
                    }
                }
                srr.Dispose();
            }
        } //END FTFPSelectPenalty_report

        /// <summary>
        /// Records the control that holds unsaved edits on the FTF/FTP parent.
        /// </summary>
        private void FTFPSelectPenalty_CancelExit(System.Windows.Forms.UserControl ctrl) {
            this._IC.ParentFailureToFilePay.UnsavedControl = ctrl;
        }

        /// <summary>
        /// Reverts the selection to oldModNo. FromCancel is set before SelectModule, so the flag is
        /// already set while the reselection runs.
        /// </summary>
        private void FTFPSelectPenalty_cancelNewModule(int oldModNo) {
            this._IC.PenaltyModuleSelection.SelectedModNo = oldModNo;
            this._IC.PenaltyModuleSelection.FromCancel = true;
            this._IC.PenaltyModuleSelection.SelectModule();
        }

        /// <summary>
        /// UpdatePenalty runs first so the working set is current. Its five tables are then merged
        /// into DMIPenFTFP, but only when the working set has changes.
        /// </summary>
        private void FTFPSelectPenalty_savePenalty() {
            this._IC.FTFPSelectPenalty._ftfpp.UpdatePenalty();

            if (this._IC.FTFPSelectPenalty._ftfpp.PenaltyFTFP.GetChanges() != null) {
                this._IC.DMIPenFTFP.Merge(this._IC.FTFPSelectPenalty._ftfpp.PenaltyFTFP.PenFTFPCalc);
                this._IC.DMIPenFTFP.Merge(this._IC.FTFPSelectPenalty._ftfpp.PenaltyFTFP.PenFTFPNotice);
                this._IC.DMIPenFTFP.Merge(this._IC.FTFPSelectPenalty._ftfpp.PenaltyFTFP.PenFTFPInstall);
                this._IC.DMIPenFTFP.Merge(this._IC.FTFPSelectPenalty._ftfpp.PenaltyFTFP.PenFTFPBankrupt);
                this._IC.DMIPenFTFP.Merge(this._IC.FTFPSelectPenalty._ftfpp.PenaltyFTFP.PenFTFPSuspensions);
                // Merge adds and updates rows but does not remove them, so any notice in
                // DMIPenFTFP with no matching ModNo, PenNo, CalcNo and Counter in the working set
                // is deleted. For example, stored counters 1, 2, 3 against working counters 1, 3
                // deletes counter 2. The check covers every notice row in DMIPenFTFP, not only
                // those of the current ModNo.
                foreach (dsPenFTFP.PenFTFPNoticeRow notice in this._IC.DMIPenFTFP.PenFTFPNotice) {
                    if (notice.RowState != DataRowState.Deleted) {
                        if (this._IC.FTFPSelectPenalty._ftfpp.PenaltyFTFP.PenFTFPNotice.FindByModNoPenNoCalcNoCounter(notice.ModNo, notice.PenNo, notice.CalcNo, notice.Counter) == null) {
                            notice.Delete();
                        }
                    }
                }
                this._IC.FTFPSelectPenalty._ftfpp.PenaltyFTFP.AcceptChanges();
            }
            // Penalty summary edits are merged into DMIModule and then accepted in the working
            // table.
            if (this._IC.FTFPSelectPenalty._ftfpp.Penalties.GetChanges() != null) {
                this._IC.DMIModule.PenaltySummary.Merge(this._IC.FTFPSelectPenalty._ftfpp.Penalties);
                this._IC.FTFPSelectPenalty._ftfpp.Penalties.AcceptChanges();
            }
            // ds2 is passed by ref to both saves below, and TblInfo may be reloaded into it.
            DataSet ds2 = this._IC.DMIGeneral;

            // A failed summary save shows a plain message, but saving the FTF/FTP data still goes
            // ahead.
            if (this._IC.DMIModule != null && this._IC.DMIModule.GetChanges() != null) {
                DataSet ds = this._IC.DMIModule;
                long outVal = vdbDataLayer.SaveDataChanges(this._IC.CurrentDataFile.FilePath, ref ds, ref ds2);
                if (outVal != 0) {
                    MessageBox.Show("Error Updating Penalty Summary Data");
                }
            }
            if (this._IC.DMIPenFTFP != null && this._IC.DMIPenFTFP.GetChanges() != null) {
                // A result of 0 makes the code add the dsPenFTFP dataset to the file and reload
                // TblInfo before saving. If adding the dataset fails, the method returns before
                // saving and before the grids are formatted.
                long outVal = vdbDataLayer.CheckTableExists(this._IC.CurrentDataFile.FilePath, this._IC.DMIPenFTFP.PenFTFPCalc.TableName, false); // check for existence of table in data file
                if (outVal == 0) {
                    ArrayList InDataFile = new ArrayList();
                    InDataFile.Add("dsPenFTFP");
                    outVal = vdbDataLayer.AddDataSetToVDB(this._IC.CurrentDataFile.FilePath, InDataFile);
                    if (outVal != 0) {
                        DMIMessageBox.Show(this._IC.MainFrm, "Error initializing FTF/FTP Penalty - error code: " + outVal, "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    outVal = vdbDataLayer.LoadVDBtoDS(ds2, this._IC.CurrentDataFile.FilePath, "TblInfo");
                    if (outVal != 0) {
                        DMIMessageBox.Show(this._IC.MainFrm, "Data file error: " + outVal + " Call Support.", "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                DataSet ds = this._IC.DMIPenFTFP;
                // On success the FailPF menu flag is turned on. Notice changes are accepted
                // whether or not the save succeeded.
                outVal = vdbDataLayer.SaveDataChanges(this._IC.CurrentDataFile.FilePath, ref ds, ref ds2);
                if (outVal != 0) {
                    DMIMessageBox.Show(this._IC.MainFrm, "Error updating FTF/FTP Data.", "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else {
                    this._IC.MainformMenu.PenaltyFlag(InterestNetMenu.Penalties.FailPF, true);
                }
                this._IC.FTFPPenaltyDetail.Notice.AcceptChanges();
            }
            // The four detail grids are formatted again on every path that does not return early.
            this._IC.FTFPPenaltyDetail.FormatGrids(this._IC.FTFPPenaltyDetail.sprdBankrupt_Sheet1);
            this._IC.FTFPPenaltyDetail.FormatGrids(this._IC.FTFPPenaltyDetail.sprdInstallments_Sheet1);
            this._IC.FTFPPenaltyDetail.FormatGrids(this._IC.FTFPPenaltyDetail.sprdNotice_Sheet1);
            this._IC.FTFPPenaltyDetail.FormatGrids(this._IC.FTFPPenaltyDetail.sprdSusp_Sheet1);
        }
        /// <summary>
        /// Rejects pending changes in both the working and the shared datasets. It then rebuilds
        /// the working PenaltyFTFP as a new dataset merged from DMIPenFTFP, so the working copy
        /// matches the shared data again.
        /// </summary>
        private void FTFPSelectPenalty_cancelPenalty() {
            if (this._IC.FTFPSelectPenalty._ftfpp != null && this._IC.FTFPSelectPenalty._ftfpp.PenaltyFTFP.GetChanges() != null) {
                this._IC.FTFPSelectPenalty._ftfpp.PenaltyFTFP.RejectChanges();
            }
            if (this._IC.DMIPenFTFP != null && this._IC.DMIPenFTFP.GetChanges() != null) {
                this._IC.DMIPenFTFP.RejectChanges();
            }
            if (this._IC.FTFPSelectPenalty._ftfpp != null) {
                this._IC.FTFPSelectPenalty._ftfpp.PenaltyFTFP = new dsPenFTFP();
                this._IC.FTFPSelectPenalty._ftfpp.PenaltyFTFP.Merge(this._IC.DMIPenFTFP);
            }
            // Without a working penalty there is nothing to recheck. Otherwise the return due date
            // is checked again, and for PenNo 100002 the warning is shown when RetDueOk is false.
            if (this._IC.FTFPSelectPenalty._ftfpp == null) {
                return;
            }
            CheckReturnDueDate(this._IC.FTFPSelectPenalty._ftfpp.PenNo, this._IC.FTFPSelectPenalty._ftfpp.CalcNo, this._IC.FTFPSelectPenalty._ftfpp.ModNo, false);
            if (this._IC.FTFPSelectPenalty._ftfpp.PenNo == 100002) {
                this._IC.FTFPPenaltyDetail.WarningVisible = !this._IC.FTFPPenaltyDetail.RetDueOk;
            }
        }
        /// <summary>
        /// Returns true only when the user chooses Cancel, which is the opposite sense to
        /// FTD_verifyModuleChanges. When both Save and Cancel are enabled, Yes saves and No
        /// discards. When only Save is enabled, the edits are discarded without asking. Every path
        /// that returns false disables both flags.
        /// </summary>
        private bool CheckForFTFPPenaltyChangeChanges() {
            if (this._IC.FTFPSelectPenalty.SaveEnabled && this._IC.FTFPSelectPenalty.CancelEnabled) {
                DialogResult result = DMIMessageBox.Show(this._IC.MainFrm, "Unsaved changes exist.  Save?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Yes) {
                    this._IC.FTFPSelectPenalty.btnSave_Click(null, null);
                }
                else if (result == DialogResult.No) {
                    this._IC.FTFPSelectPenalty.btnCancel_Click(null, null);
                }
                else {
                    return true;
                }
            }
            else if (this._IC.FTFPSelectPenalty.SaveEnabled && !this._IC.FTFPSelectPenalty.CancelEnabled) {
                FTFPSelectPenalty_cancelPenalty();
            }
            this._IC.FTFPSelectPenalty.SaveEnabled = false;
            this._IC.FTFPSelectPenalty.CancelEnabled = false;
            return false;
        }


        #region Add Transaction to Penalty
        /// <summary>
        /// Opens the add-transaction panel for the penalty being shown. The detail height is
        /// recorded before the detail is hidden.
        /// </summary>
        private void FTFPPenaltyDetail_addTxn(PenTranType txnGrp) {
            FTFPPenaltyDetailHeight = _IC.ParentFailureToFilePay.ftfpPenaltyDetail.Height;
            AddTxnToPenaltyInitialization();

            // All properties, including the transaction codes for txnGrp and a new code taken from
            // TCList, are set before LoadControl runs.
            this._IC.AddTxnToPenalty.ModNo = this._IC.FTFPSelectPenalty.ModNo;
            this._IC.AddTxnToPenalty.PenNo = this._IC.FTFPPenaltyDetail.PenNo;
            this._IC.AddTxnToPenalty.CalcNo = this._IC.FTFPSelectPenalty._ftfpp.CalcNo;
            this._IC.AddTxnToPenalty.IC = this._IC;
            this._IC.AddTxnToPenalty.TranCodeList = this._IC.FTFPSelectPenalty._ftfpp.TranCodeList(txnGrp);
            this._IC.AddTxnToPenalty.TranType = txnGrp;
            this._IC.AddTxnToPenalty.QuarterSelect = 0;
            this._IC.AddTxnToPenalty.NewTxnCode = new GetNewTranCode(txnGrp, this._IC.FTFPSelectPenalty._ftfpp.TCList, this._IC.FTFPPenaltyDetail.PenNo).TranCode;
            this._IC.AddTxnToPenalty.TCList = this._IC.FTFPSelectPenalty._ftfpp.TCList;
            this._IC.AddTxnToPenalty.LoadControl();

            // The bottom panel is sized to the new control, and the top panel is disabled while
            // the panel is open. Setting currentOptionControl lets a module grid click close this
            // panel through AddTxnToPenalty_Close.
            this._IC.ParentFailureToFilePay.pnlMidBottom.Height = this._IC.AddTxnToPenalty.Height;
            this._IC.ParentFailureToFilePay.pnlMidBottom.Controls.Add(this._IC.AddTxnToPenalty);
            this._IC.AddTxnToPenalty.Visible = true;
            this._IC.AddTxnToPenalty.Dock = DockStyle.Top;
            this._IC.ParentFailureToFilePay.pnlMidBottom.Visible = true;
            this._IC.ParentFailureToFilePay.spltrMiddle.Visible = true;
            this._IC.ParentFailureToFilePay.pnlMidTop.Enabled = false;
            this._IC.ParentFailureToFilePay.spltrPenalty.Visible = false;

            this._IC.FTFPPenaltyDetail.Visible = false;

            this._IC.AddTxnToPenalty.Focus();
            currentOptionControl = this._IC.AddTxnToPenalty;
        }
        #endregion //Add Transaction to Penalty
        #endregion //FTF/FTP Penalty
        #endregion
        #endregion //Failure To Deposit Penalty Code
    }
}
