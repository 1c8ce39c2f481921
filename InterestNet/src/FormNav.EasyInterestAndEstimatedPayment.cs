/*
 * Handles the Easy Interest and Estimated Payment screens of the main navigation form. It builds
 * the Easy Interest parent control and wires its child controls' events to handlers here, saves
 * module selection state to the local and data files, filters the module grid, and opens option
 * controls in the Estimated Payment parent's lower middle panel. The shared field
 * currentOptionControl records which option control occupies pnlMidBottom; handlers check it
 * before adding another and clear or replace it when closing. The penalty run checks the license
 * date and module, runs the penalty computation, and builds suggested and current result tables.
 * It then stores those tables in _IC.PenaltyData and shows the results control while disabling the
 * other panels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataVdb;
using DMICustomMessageBox;
using FarPoint.Win;
using FarPoint.Win.Spread;
using TypedDataSets;
using static InterestNet.DataUtil;
using static DataVdb.vdbDataLayer;
using Convert = System.Convert;
using DBNull = System.DBNull;
using Exception = System.Exception;

namespace InterestNet
{
    public sealed partial class FormNav
    {
        #region Interest Net
        #region Easy Interest

        /// <summary>
        /// Returns the Easy Interest report list as a DataTable. Report records are kept only when
        /// their RepRec is in the fixed list below, ordered by RepSort and then RepRec, and
        /// projected to name, record number and title before LinqHelper converts the sequence to a
        /// table.
        /// </summary>
        private DataTable EasyInterestReports_GetReportList(CalcTypes ct)
        {
            var reptbl = new DataTable();
            // Only ReportList rows with one of these four RepRec values pass the filter.
            var standardlist = new[] {
                    490,
                    501,
                    510,
                    530
                };

            // ThenBy on RepRec breaks ties when two reports share a RepSort, so their order is
            // deterministic.
            EnumerableRowCollection<EasyInterestReportRow<string, int, string>> queryreps = _ind.StaticINData.ReportList.Where(rptrow => standardlist.Contains(rptrow.RepRec)).OrderBy(rptrow => rptrow.RepSort).ThenBy(rptrow => rptrow.RepRec).Select(rptrow => new EasyInterestReportRow<string, int, string>(rptrow.RepName, rptrow.RepRec, rptrow.RepTitle) );

            // The using declaration disposes the helper when the method exits, after the table has
            // been built.
            using var dbconn = new LinqHelper();
            reptbl = dbconn.LINQToDataTable(queryreps);
            return reptbl;
        }
        /// <summary>
        /// Stores the control that raised the module control's CancelExit event on the Easy
        /// Interest parent's UnsavedControl.
        /// </summary>
        private void EasyInterestModule_CancelExit(UserControl ctrl)
        {
            _IC.ParentEasyInterest.UnsavedControl = ctrl;
        }

        /// <summary>
        /// Builds a new Easy Interest parent, docks it hidden into the main form's right panel, and
        /// subscribes this form's handlers to events of the parent and its three child controls.
        /// Every call creates a new parent control and adds it to pnlRight.
        /// </summary>
        private void EasyInterestInitialization()
        {
            _IC.ParentEasyInterest = null;
            _IC.ParentEasyInterest = new EasyInterestParent();
            _IC.ParentEasyInterest.Closing += ParentEasyInterest_Closing;
            _IC.ParentEasyInterest.sizeControl += new ControlTemplate.SizeControlDlgt(ParentSingleModule_sizeControl);
            _IC.ParentEasyInterest.Location = new Point(0, 0);
            _IC.ParentEasyInterest.Dock = DockStyle.Fill;
            // The parent starts hidden and fills the panel once shown.
            _IC.ParentEasyInterest.Visible = false;
            _IC.MainFrm.pnlRight.Controls.Add(_IC.ParentEasyInterest);
            _IC.EasyInterestModule = null;
            // The child controls are taken from the new parent rather than created here, so the
            // _IC references point at the controls the parent hosts.
            _IC.EasyInterestModule = _IC.ParentEasyInterest.easyInterestModule;
            _IC.EasyInterestModule.saveEasyInterest += new EasyInterestModuleCtrl.SaveEasyInterest(EasyInterestModule_saveEasyInterest);
            _IC.EasyInterestModule.CancelExit += new EasyInterestModuleCtrl.CancelExitDlgt(EasyInterestModule_CancelExit);
            // Both the module control and the reports control route their convert request to the
            // same EasyInterestReports_convertToStandardDMI handler.
            _IC.EasyInterestModule.convertToStandardDMI += new EasyInterestModuleCtrl.ConvertToStandardDMIDlgt(EasyInterestReports_convertToStandardDMI);

            _IC.EasyInterestTrans = null;
            _IC.EasyInterestTrans = _IC.ParentEasyInterest.easyInterestTrans;
            _IC.EasyInterestTrans.process += new EasyInterestTransCtrl.ProcessDlgt(EasyInterestTrans_process);

            _IC.EasyInterestReports = null;
            _IC.EasyInterestReports = _IC.ParentEasyInterest.easyInterestReports;
            _IC.EasyInterestReports.GetReportList += new EasyInterestReportsCtrl.GetReportListDlgt(ReportSelection_GetReportList);
            _IC.EasyInterestReports.Report += new EasyInterestReportsCtrl.ReportDlgt(EasyInterestReports_Report);
            _IC.EasyInterestReports.convertToStandardDMI += new EasyInterestReportsCtrl.ConvertToStandardDMIDlgt(EasyInterestReports_convertToStandardDMI);
        }

        /// <summary>
        /// Uses the controls stored in _IC by EasyInterestInitialization, so it runs after it. IC
        /// is assigned to the module control ahead of LoadControl, and the reports control gets
        /// CalcType EasyInterest ahead of InitializeReportList.
        /// </summary>
        private void EasyInterestLoad()
        {
            _IC.EasyInterestModule.IC = _IC;
            _IC.EasyInterestModule.LoadControl();
            _IC.EasyInterestReports.CalcType = CalcTypes.EasyInterest;
            _IC.EasyInterestReports.InitializeReportList();
        }
        #endregion
        #region Estimated Payment
        #region Module Selection (Estimated Payment)
        /// <summary>
        /// Persists the selected module number and ViewAll flag into the FileDefaults row for the
        /// current file ID in the local INLocalRW.dat store. Nothing happens when no row exists for
        /// the file or when both values already match.
        /// </summary>
        private void EstimatedPayModuleSelection_SaveCurrMod()
        {
            dsLocalRW.FileDefaultsRow row = _ind.INLocalRW.FileDefaults.FindByIdentifier(_IC.CurrentFileID);
            if (row != null)
            {
                bool changed = false;
                if (row.CurrModNo != _IC.EstimatedPayModuleSelection.SelectedModNo || row.ViewAll != _IC.EstimatedPayModuleSelection.ViewAll)
                {
                    row.CurrModNo = _IC.EstimatedPayModuleSelection.SelectedModNo;
                    row.ViewAll = _IC.EstimatedPayModuleSelection.ViewAll;
                    changed = true;
                }
                if (changed)
                {
                    var ds = _ind.INLocalRW;
                    // Writes the FileDefaults table of the local dataset back to INLocalRW.dat
                    // under the SysData folder, passing IRPW and OIRPW to the update.
                    using (var vdb = new UpdateIndexedTable(_ind.SysData + "\\INLocalRW.dat", ds, "FileDefaults"))
                    {
                        var vdberr = vdb.Update(IRPW, OIRPW);
                        // A nonzero code from Update is shown to the user, and the method returns
                        // without reassigning _ind.INLocalRW.
                        if (vdberr != 0)
                        {
                            DMIMessageBox.Show("An error occurred in saving the current module selected to the local database file." + "  Please contact Support for assistance and provide the following error code: " + vdberr.ToString(), "Error Saving Changes", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                    _ind.INLocalRW = (dsLocalRW)ds;
                }
            }
        }

        /// <summary>
        /// Copies ViewSel edits from the module list grid into the module table and saves the
        /// module data file when any value really changed. GetChanges returns null when the list
        /// has no added, edited or deleted rows, and nothing is done then.
        /// </summary>
        private void EstimatedPayModuleSelection_SaveChanges()
        {
            DataTable change = _IC.EstimatedPayModuleSelection.ModuleList.GetChanges();

            if (change is not null)
            {
                bool neededtosave = false;
                foreach (DataRow tr in change.Rows)
                {
                    // Each changed row is matched to its module by ModNo. A row toggled back to
                    // its saved ViewSel still counts as changed in the list, but it leaves
                    // neededtosave false.
                    dsModule.ModuleRow mr = _IC.DMIModule.Module.FindByModNo(Convert.ToInt32(tr["ModNo"]));
                    if (mr.ViewSel != Convert.ToInt32(tr["ViewSel"]))
                    {
                        neededtosave = true;
                        mr.ViewSel = Convert.ToInt32(tr["ViewSel"]);
                    }
                }
                // Accepting here clears the grid list's pending changes before the save is
                // attempted, so the list reads as unchanged whatever SaveDataChanges returns.
                _IC.EstimatedPayModuleSelection.ModuleList.AcceptChanges();

                if (neededtosave)
                {
                    DataSet ds = _IC.DMIModule;
                    DataSet del = _IC.DMIGeneral;
                    {
                        // Saves the module dataset together with the general dataset to the
                        // current data file; both are passed by reference.
                        int vdberr = SaveDataChanges(_IC.CurrentDataFile.FilePath, ref ds, ref del);
                        if (vdberr != 0)
                            DMIMessageBox.Show("An error occurred in saving module selection changes." + "  Please contact Support for assistance and provide the following error code: " + vdberr.ToString(), "Error Saving Changes", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }

        }

        /// <summary>
        /// Returns true only when _IC.EstimatedPayModuleSelection exists and the filtered module list
        /// has pending changes.
        /// </summary>
        private bool EstimatedPayModuleSelection_CheckForChanges()
        {
            bool changes = false;
            if (_IC.EstimatedPayModuleSelection is not null && _IC.EstimatedPayModuleSelection.FilteredModList.GetChanges() != null)
            {
                changes = true;
            }
            return changes;
        }

        /// <summary>
        /// Builds the rows the module grid shows. The schema is cloned from the control's
        /// ModuleList, and current rows are copied across in Jurisdiction, IDNo, TaxType, Period,
        /// ModDesc, Status order. With ViewAll 1 every row is copied, with ViewAll 0 only rows
        /// whose ViewSel converts to 1, and with any other ViewAll value none.
        /// </summary>
        private DataTable EstimatedPayModuleSelection_FilterMods(object sender)
        {
            var ctrl = (EstimatedPayModuleSelectionCtrl)sender;
            var ft = ctrl.ModuleList.Clone();
            // The empty filter with CurrentRows keeps unchanged, added and modified rows but skips
            // deleted ones.
            DataRow[] fr = ctrl.ModuleList.Select("", "Jurisdiction, IDNo, TaxType, Period, ModDesc, Status", DataViewRowState.CurrentRows);
            foreach (var sr in fr)
            {
                if (ctrl.ViewAll == 1 || (ctrl.ViewAll == 0 && Convert.ToInt32(sr["ViewSel"]) == 1))
                {
                    var dr = ft.NewRow();
                    dr["ModNo"] = (int)sr["ModNo"];
                    dr["ViewSel"] = (bool)sr["ViewSel"];
                    dr["Jurisdiction"] = sr["Jurisdiction"].ToString();
                    dr["IDNo"] = sr["IDNo"].ToString();
                    dr["TaxType"] = sr["TaxType"].ToString();
                    dr["Period"] = sr["Period"].ToString();
                    dr["ModDesc"] = sr["ModDesc"].ToString();
                    dr["Status"] = sr["Status"].ToString();
                    dr["Gatt"] = sr["Gatt"].ToString();
                    dr["lcu"] = sr["lcu"];
                    ft.Rows.Add(dr);
                }
            }
            // Accepting the built rows leaves the returned table with no pending changes, so
            // GetChanges on it returns null until the user edits it.
            ft.AcceptChanges();
            // When no rows are visible, any open option control is removed from the lower middle
            // panel, and the panel and splitter are hidden. Only the three listed control types
            // are disposed before removal, while currentOptionControl is cleared in every case.
            if (ft.Rows.Count == 0)
            {
                if (currentOptionControl is not null)
                {
                    if (ft.Rows.Count == 0)
                    {
                        if (currentOptionControl is ModuleSOLctrl || currentOptionControl is ModuleEditCtrl || currentOptionControl is ModProcInfoCtrl)
                        {
                            currentOptionControl.Dispose();
                        }
                        _IC.ParentEstimatedPayment.pnlMidBottom.Controls.Remove(currentOptionControl);
                        _IC.ParentEstimatedPayment.pnlMidBottom.Visible = false;
                        _IC.ParentEstimatedPayment.spltrMiddle.Visible = false;
                        currentOptionControl = null;
                    }
                }
            }
            return ft;
        }

        /// <summary>
        /// Handles a click on the module grid. When the parts control is the first control in the
        /// upper middle panel, the chosen module is loaded into it, and the form is hidden if
        /// LoadData returns false. An open AddTxnToPenaltyCtrl is then closed, a
        /// DisasterReliefPeriodsCtrl triggers EstimatedPaymentProc_disasterRelief, and the selected
        /// module number goes to TurnOnPenaltyFlages.
        /// </summary>
        private void EstimatedPayModuleSelection_GridClick(object sender)
        {
            if (sender is EstimatedPayModuleSelectionCtrl)
            {
                var ctrl = (EstimatedPayModuleSelectionCtrl)sender;
                if (_IC.ParentEstimatedPayment.pnlMidTop.Controls[0] is EstimatedPaymentParts124Ctrl)
                {
                    _IC.EstimatedPaymentParts124.CurrModuleDesc = ctrl.ButtonText;
                    _IC.EstimatedPaymentParts124.CurrentModuleNo = ctrl.SelectedModNo;
                    // The description, module number and IC are all assigned before LoadData runs.
                    _IC.EstimatedPaymentParts124.IC = _IC;
                    if (!_IC.EstimatedPaymentParts124.LoadData())
                        _IC.EstimatedPaymentParts124.HideForm(true);
                    else
                        _IC.EstimatedPaymentParts124.HideForm(false);
                }
                if (currentOptionControl is AddTxnToPenaltyCtrl)
                    AddTxnToPenalty_Close((AddTxnToPenaltyCtrl)currentOptionControl, null);
                if (currentOptionControl is DisasterReliefPeriodsCtrl) EstimatedPaymentProc_disasterRelief();
                TurnOnPenaltyFlages(ctrl.SelectedModNo);
            }
        }
        #endregion
        #region Estimated Payment Parts 124
        /// <summary>
        /// Resolves pending edits in the parts control before leaving it. Returns true only when
        /// the user picks Cancel at the prompt, so callers can stop; saving, discarding, or having
        /// nothing pending returns false.
        /// </summary>
        private bool CheckForEstPayPenaltyChanges()
        {
            if (_IC.EstimatedPaymentParts124.SaveEnabled && _IC.EstimatedPaymentParts124.CancelEnabled)
            {
                var result = DMIMessageBox.Show(_IC.MainFrm, "Unsaved changes exist.  Save?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                    _IC.EstimatedPaymentParts124._epss.SaveChanges();
                else if (result == DialogResult.No)
                    _IC.EstimatedPaymentParts124._epss.CancelChanges(false);
                else
                    return true;
            }
            else if (_IC.EstimatedPaymentParts124.SaveEnabled && !_IC.EstimatedPaymentParts124.CancelEnabled)
            {
                // With Save enabled but Cancel disabled, the pending edits are discarded without
                // asking.
                _IC.EstimatedPaymentParts124._epss.CancelChanges(false);
            }
            return false;
        }

        /// <summary>
        /// Restores the previously selected module after a new module is cancelled. FromCancel is
        /// set before SelectModule runs, so the selection control already carries the flag during
        /// the reselect.
        /// </summary>
        private void EstimatedPaymentParts124_cancelNewModule(int oldModNo)
        {
            _IC.EstimatedPayModuleSelection.SelectedModNo = oldModNo;
            _IC.EstimatedPayModuleSelection.FromCancel = true;
            _IC.EstimatedPayModuleSelection.SelectModule();
        }
        /// <summary>
        /// Stores the control that raised CancelExit on the Estimated Payment parent's
        /// UnsavedControl.
        /// </summary>
        private void EstimatedPaymentParts124_CancelExit(UserControl ctrl)
        {
            _IC.ParentEstimatedPayment.UnsavedControl = ctrl;
        }

        /// <summary>
        /// Opens the AddTxnToPenaltyCtrl in the lower middle panel for a Part 4 grid row, docked to
        /// fill the panel, with transaction codes from Part4TxnFilter(row). Layout is suspended
        /// while the control is added and configured, and LoadControl runs after all its properties
        /// are set.
        /// </summary>
        private void EstimatedPaymentParts124_Part4AddTxn(int row)
        {
            if (_IC.ParentEstimatedPayment.pnlMidBottom.Controls.Count > 0)
            {
                // close semi-open control
                if (currentOptionControl is not null && !(currentOptionControl is AddTxnToPenaltyCtrl))
                {
                    _IC.ParentEstimatedPayment.pnlMidBottom.Controls.Remove(currentOptionControl);
                }
            }

            // Only one AddTxnToPenaltyCtrl may be open at a time. A second request shows its
            // header in a message and stops before AddTxnToPenaltyInitialization runs again.
            if (currentOptionControl is AddTxnToPenaltyCtrl)
            {
                DMIMessageBox.Show(_IC.MainFrm, _IC.AddTxnToPenalty.AvailableTxnHeader + " is open.  Close the option and try again. ", "Available Transactions", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            AddTxnToPenaltyInitialization();
            _IC.ParentEstimatedPayment.SuspendLayout();

            _IC.ParentEstimatedPayment.pnlMidBottom.Height = _IC.AddTxnToPenalty.Height;
            _IC.ParentEstimatedPayment.pnlMidBottom.Controls.Add(_IC.AddTxnToPenalty);

            _IC.AddTxnToPenalty.Visible = true;
            _IC.AddTxnToPenalty.Dock = DockStyle.Fill;

            _IC.ParentEstimatedPayment.pnlMidBottom.Visible = true;
            _IC.ParentEstimatedPayment.spltrMiddle.Visible = true;
            _IC.AddTxnToPenalty.Focus();
            // store open control
            currentOptionControl = _IC.AddTxnToPenalty;
            // The control takes the module, penalty number, transaction type, quarter selection
            // and TcList from the current _epss state, so it matches whatever module the parts
            // control has loaded.
            _IC.AddTxnToPenalty.ModNo = _IC.EstimatedPaymentParts124._epss.ModNo;
            _IC.AddTxnToPenalty.PenNo = _IC.EstimatedPaymentParts124._epss.PenNo;
            _IC.AddTxnToPenalty.IC = _IC;
            _IC.AddTxnToPenalty.TranCodeList = _IC.EstimatedPaymentParts124._epss.Part4TxnFilter(row);
            _IC.AddTxnToPenalty.TranType = _IC.EstimatedPaymentParts124._epss.TxnType;
            _IC.AddTxnToPenalty.QuarterSelect = _IC.EstimatedPaymentParts124._epss.QuarterSelect;
            // The proposed new transaction code is computed from the transaction type and TcList,
            // with 0 as the third argument.
            _IC.AddTxnToPenalty.NewTxnCode = new GetNewTranCode(_IC.EstimatedPaymentParts124._epss.TxnType, _IC.EstimatedPaymentParts124._epss.TcList, 0).TranCode;
            _IC.AddTxnToPenalty.TCList = _IC.EstimatedPaymentParts124._epss.TcList;
            _IC.AddTxnToPenalty.Focus();
            _IC.AddTxnToPenalty.LoadControl();
            _IC.ParentEstimatedPayment.ResumeLayout();
        }

        /// <summary>
        /// Follows the same flow as the Part 4 handler but for a Part 2 cell. Codes come from
        /// Part2TxnFilter(row, col), LoadControl runs before the control is sized and added, and
        /// the control is docked to the top rather than filling the panel.
        /// </summary>
        private void EstimatedPaymentParts124_Part2AddTxn(int row, int col)
        {
            // close semi-open control
            if (_IC.ParentEstimatedPayment.pnlMidBottom.Controls.Count > 0)
            {
                if (currentOptionControl is not null && !(currentOptionControl is AddTxnToPenaltyCtrl))
                {
                    _IC.ParentEstimatedPayment.pnlMidBottom.Controls.Remove(currentOptionControl);
                }
            }

            if (currentOptionControl is AddTxnToPenaltyCtrl)
            {
                DMIMessageBox.Show(_IC.MainFrm, _IC.AddTxnToPenalty.AvailableTxnHeader + " is open.  Close the option and try again.", "Available Transactions", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            AddTxnToPenaltyInitialization();
            _IC.AddTxnToPenalty.ModNo = _IC.EstimatedPaymentParts124._epss.ModNo;
            _IC.AddTxnToPenalty.PenNo = _IC.EstimatedPaymentParts124._epss.PenNo;
            _IC.AddTxnToPenalty.IC = _IC;
            _IC.AddTxnToPenalty.TranCodeList = _IC.EstimatedPaymentParts124._epss.Part2TxnFilter(row, col);
            _IC.AddTxnToPenalty.TranType = _IC.EstimatedPaymentParts124._epss.TxnType;
            _IC.AddTxnToPenalty.QuarterSelect = _IC.EstimatedPaymentParts124._epss.QuarterSelect;
            _IC.AddTxnToPenalty.NewTxnCode = new GetNewTranCode(_IC.EstimatedPaymentParts124._epss.TxnType, _IC.EstimatedPaymentParts124._epss.TcList, 0).TranCode;
            _IC.AddTxnToPenalty.TCList = _IC.EstimatedPaymentParts124._epss.TcList;
            // Because the control is loaded first, the panel height below is read from the control
            // after LoadControl has run.
            _IC.AddTxnToPenalty.LoadControl();
            _IC.ParentEstimatedPayment.pnlMidBottom.Height = _IC.AddTxnToPenalty.Height;
            _IC.ParentEstimatedPayment.pnlMidBottom.Controls.Add(_IC.AddTxnToPenalty);

            _IC.AddTxnToPenalty.Visible = true;
            _IC.AddTxnToPenalty.Dock = DockStyle.Top;

            _IC.ParentEstimatedPayment.pnlMidBottom.Visible = true;
            _IC.ParentEstimatedPayment.spltrMiddle.Visible = true;
            _IC.AddTxnToPenalty.Focus();
            // store open control
            currentOptionControl = _IC.AddTxnToPenalty;
        }

        /// <summary>
        /// Delegates run-to date validation and saving to the _epss object and returns its
        /// RunToErrors result unchanged.
        /// </summary>
        private RunToErrors EstimatedPaymentParts124_validateAndSaveRunTo()
        {
            return _IC.EstimatedPaymentParts124._epss.ValidateAndSaveRunToDate();
        }

        /// <summary>
        /// Runs the estimated payment penalty computation for the current module and fills the
        /// summary result. With OnLoad true it stops after updating the result text box and the
        /// Reports and Forms flags. Otherwise it also gathers the module's existing penalty
        /// transactions, stores the suggested and current tables in _IC.PenaltyData, and opens the
        /// penalty results control.
        /// </summary>
        private void EstimatedPaymentParts124_process(bool OnLoad)
        {
            // A current date later than the expiration date blocks the run; on the expiration date
            // itself the run still proceeds.
            if (_ind.DateCurrent > _ind.DateExpiration)
            {
                DMIMessageBox.Show(_IC.MainFrm, "The license for this system has expired.  Please contact Support in order to obtain a valid system license.", "License Expired", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // A ModNo of 0 ends the run without any message.
            if (_IC.EstimatedPaymentParts124._epss.ModNo == 0)
            {
                return;
            }
            int modno = _IC.EstimatedPaymentParts124._epss.ModNo;
            int pennumber = _IC.EstimatedPaymentParts124._epss.PenNo;
            DateTime retduedate = _IC.EstimatedPaymentParts124._epss.DueDate;
            TypedDataSets.PenaltySystemData.PenSuggestDataTable pendt = new TypedDataSets.PenaltySystemData.PenSuggestDataTable();
            TypedDataSets.PenaltySystemData.PenCurrentDataTable pencn = new TypedDataSets.PenaltySystemData.PenCurrentDataTable();
            TypedDataSets.PenaltySystemData.CalcNosDataTable calcnos = new TypedDataSets.PenaltySystemData.CalcNosDataTable();
            TypedDataSets.PenaltyCompIn.RunPenDataTable runpen = new TypedDataSets.PenaltyCompIn.RunPenDataTable();

            // The single RunPen row gets 1 as its second value when the module's TCList is 0, and
            // 2 otherwise. CalcNos holds one row with 101001 for that penalty number and 101002
            // for any other.
            runpen.AddRunPenRow(1, _IC.DMIModule.Module.FindByModNo(modno).TCList == 0 ? 1 : 2);
            if (pennumber == 101001)
                calcnos.AddCalcNosRow(101001, 0);
            else
                calcnos.AddCalcNosRow(101002, 0);

            ArrayList peners;
            using (var pencomp = new ComputePenaltyResults(ref _IC))
            {
                pencomp.ModNo = modno;
                pencomp.PenNo = pennumber;
                pencomp.RetDueDate = retduedate;
                pencomp.RunPen = runpen;
                pencomp.CalcNos = calcnos;
                pencomp.PenaltySummary = _IC.EstimatedPaymentParts124._epss.PenaltySummary;
                pencomp.ShortType = _IC.EstimatedPaymentProc.chkInitShortYear.Checked ? 1 : 0;
                pencomp.ExpectedEarlyTerm = _IC.EstimatedPaymentProc.chkExpEarlyTerm.Checked ? 1 : 0;
                peners = null;
                // The second argument is the negation of OnLoad. A nonzero Success leaves the
                // method before any result rows or controls are touched.
                pencomp.RunComps(ref peners, !OnLoad);
                if (pencomp.Success != 0)
                    return;
            }

            // Both tables start with the same three header rows: a line of 160 dashes, the
            // corporate or individual label chosen by penalty number, and another dash line, each
            // with MinValue dates and a zero amount.
            object line = "".PadRight(160, '-');
            pendt.AddPenSuggestRow(line.ToString(), DateTime.MinValue, 0, DateTime.MinValue, DateTime.MinValue);
            pencn.AddPenCurrentRow(line.ToString(), DateTime.MinValue, 0, DateTime.MinValue, DateTime.MinValue);
            if (pennumber == 101001)
                line = "Corporate Income Estimated Payments     ".PadRight(29, ' ');
            else
                line = "Estimated Payments (Individual)         ".PadRight(29, ' ');
            pendt.AddPenSuggestRow(line.ToString(), DateTime.MinValue, 0, DateTime.MinValue, DateTime.MinValue);
            pencn.AddPenCurrentRow(line.ToString(), DateTime.MinValue, 0, DateTime.MinValue, DateTime.MinValue);
            line = "".PadRight(160, '-');
            pendt.AddPenSuggestRow(line.ToString(), DateTime.MinValue, 0, DateTime.MinValue, DateTime.MinValue);
            pencn.AddPenCurrentRow(line.ToString(), DateTime.MinValue, 0, DateTime.MinValue, DateTime.MinValue);

            double currpenamt = 0;
            // Suggested rows come from pen_res entries with pencode 101001 or 101002. Each code is
            // right-aligned to five characters, integer dates are converted, and suspension and
            // adjustment dates are set only when positive, so a 0 leaves them unset. Amounts are
            // summed as they are copied; for example 120.00 and 30.50 give 150.50.
            foreach (DataRow drp in _IC.CompPenOut.pen_res.Select("pencode in (101001,101002)"))
            {
                TypedDataSets.PenaltyCompOut.pen_resRow pr = (TypedDataSets.PenaltyCompOut.pen_resRow)drp;
                var pnr = pendt.NewPenSuggestRow();
                pnr.TranCode = pr.icode.ToString().PadLeft(5, ' ');
                pnr.TranDate = IntDateToDateTime(pr.pen_date);
                pnr.TranAmount = pr.pen_amt;
                if (pr.susp_date > 0)
                    pnr.SuspDate = IntDateToDateTime(pr.susp_date);
                if (pr.adj_date > 0)
                    pnr.AdjDate = IntDateToDateTime(pr.adj_date);
                pendt.AddPenSuggestRow(pnr);
                currpenamt += pr.pen_amt;
            }

            // Reports are enabled after every computation that reaches this point.
            _IC.ModOptionEstPenalty.ReportsEnabled = true;
            // Forms are enabled only for penalty 101001 or 101002 with a form year of 2000 to
            // 2020.
            if (_IC.EstimatedPaymentParts124._epss.PenNo == 101001 || _IC.EstimatedPaymentParts124._epss.PenNo == 101002)
            {
                if (_IC.EstimatedPaymentParts124._epss.FormYear >= 2000 && _IC.EstimatedPaymentParts124._epss.FormYear <= 2020)
                    _IC.ModOptionEstPenalty.FormsEnabled = true;
                else
                    _IC.ModOptionEstPenalty.FormsEnabled = false;
            }
            else
            {
                _IC.ModOptionEstPenalty.FormsEnabled = false;
            }

            // The text box shows the summed suggested amount; this and the flags above are the
            // only output when OnLoad is true.
            _IC.EstimatedPaymentParts124.FormatAmountsInTextBox(_IC.EstimatedPaymentParts124.txtResult, currpenamt);

            if (OnLoad)
                return;
            int cur_trancd;
            double currtrantotal = 0;
            int numrows = 0;
            // Existing penalty transactions come from the corporate table for penalty 101001 and
            // from the individual table otherwise. Each listed TxnNo is looked up in the module
            // transcript and copied with the same formatting as the suggested rows, while numrows
            // counts the rows and currtrantotal sums their amounts.
            if (pennumber == 101001)
            {
                foreach (DataRow drr in _IC.DMIPenEstPayCorp.PenEstCorpExistPen.Select("ModNo = " + modno.ToString()))
                {
                    TypedDataSets.dsPenEstPayCorp.PenEstCorpExistPenRow pen = (TypedDataSets.dsPenEstPayCorp.PenEstCorpExistPenRow)drr;
                    cur_trancd = pen.TxnNo;
                    TypedDataSets.dsModule.TranscriptRow curr_tran = _IC.DMIModule.Transcript.FindByModNoTxnNo(modno, cur_trancd);
                    var cnr = pencn.NewPenCurrentRow();
                    cnr.TranCode = curr_tran.TranCD.ToString().PadLeft(5, ' ');
                    cnr.TranDate = IntDateToDateTime(curr_tran.TxnDT);
                    cnr.TranAmount = curr_tran.TxnAMT;
                    if (curr_tran.SuspDT > 0)
                        cnr.SuspDate = IntDateToDateTime(curr_tran.SuspDT);
                    if (curr_tran.AdjDT > 0)
                        cnr.AdjDate = IntDateToDateTime(curr_tran.AdjDT);
                    pencn.AddPenCurrentRow(cnr);
                    currtrantotal += curr_tran.TxnAMT;
                    numrows += 1;
                }
            }
            else
            {
                foreach (DataRow drr in _IC.DMIPenEstPayInd.PenEstIndExistPen.Select("ModNo = " + modno.ToString()))
                {
                    TypedDataSets.dsPenEstPayInd.PenEstIndExistPenRow peni = (TypedDataSets.dsPenEstPayInd.PenEstIndExistPenRow)drr;
                    cur_trancd = peni.TxnNo;
                    TypedDataSets.dsModule.TranscriptRow curr_tran = _IC.DMIModule.Transcript.FindByModNoTxnNo(modno, cur_trancd);
                    var cnr = pencn.NewPenCurrentRow();
                    cnr.TranCode = curr_tran.TranCD.ToString().PadLeft(5, ' ');
                    cnr.TranDate = IntDateToDateTime(curr_tran.TxnDT);
                    cnr.TranAmount = curr_tran.TxnAMT;
                    if (curr_tran.SuspDT > 0)
                        cnr.SuspDate = IntDateToDateTime(curr_tran.SuspDT);
                    if (curr_tran.AdjDT > 0)
                        cnr.AdjDate = IntDateToDateTime(curr_tran.AdjDT);
                    pencn.AddPenCurrentRow(cnr);
                    currtrantotal += curr_tran.TxnAMT;
                    numrows += 1;
                }
            }

            // total the amounts if necessary
            if (numrows > 1)
            {
                // With two or more current rows, a totalheader marker row and a total row carrying
                // the sum are appended. For example, rows of 10, 20 and 30 add a total of 60,
                // while a single row gets no total.
                pencn.AddPenCurrentRow("totalheader", DateTime.MinValue, 0, DateTime.MinValue, DateTime.MinValue);
                pencn.AddPenCurrentRow("total", DateTime.MinValue, currtrantotal, DateTime.MinValue, DateTime.MinValue);
            }

            // PenaltyData is created on first use, and both tables are cleared before merging, so
            // each run replaces the previous results rather than adding to them.
            if (_IC.PenaltyData is null)
            {
                _IC.PenaltyData = new TypedDataSets.PenaltySystemData();
            }

            _IC.PenaltyData.PenCurrent.Clear();
            _IC.PenaltyData.PenSuggest.Clear();
            _IC.PenaltyData.PenCurrent.Merge(pencn);
            _IC.PenaltyData.PenSuggest.Merge(pendt);

            // The results control receives IC, module, penalty number, form year and tax year end
            // before LoadControl, and is then docked at the top of the lower middle panel.
            PenaltyResultsInitialization();
            _IC.PenaltyResults.IC = _IC;
            _IC.PenaltyResults.ModNo = _IC.EstimatedPaymentParts124._epss.ModNo;
            _IC.PenaltyResults.PenNo = _IC.EstimatedPaymentParts124._epss.PenNo;
            _IC.PenaltyResults.FormYear = _IC.EstimatedPaymentParts124._epss.FormYear;
            _IC.PenaltyResults.TaxYearEnd = _IC.EstimatedPaymentParts124._epss.TaxYearEnd;
            _IC.PenaltyResults.LoadControl();

            _IC.ParentEstimatedPayment.pnlMidBottom.Height = _IC.PenaltyResults.Height;
            _IC.ParentEstimatedPayment.pnlMidBottom.Controls.Add(_IC.PenaltyResults);
            _IC.PenaltyResults.Visible = true;
            _IC.PenaltyResults.Dock = DockStyle.Top;
            _IC.ParentEstimatedPayment.pnlMidBottom.Visible = true;
            _IC.ParentEstimatedPayment.spltrMiddle.Visible = true;
            // The upper middle, bottom and top panels are disabled while the results are shown,
            // and the results control is recorded as the open option in currentOptionControl.
            _IC.ParentEstimatedPayment.pnlMidTop.Enabled = false;
            _IC.ParentEstimatedPayment.pnlBottom.Enabled = false;
            _IC.ParentEstimatedPayment.pnlTop.Enabled = false;
            _IC.PenaltyResults.Focus();
            currentOptionControl = _IC.PenaltyResults;
        }
        #endregion
        #endregion
        #endregion
    }
}
