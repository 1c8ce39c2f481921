/*
 * Tears down whole module screens and closes, docks or floats the side panels that open inside the
 * single-module screen, and builds the list of reports offered for a calculation type. All of them
 * share state held by the _IC singleton: each panel's instance, the parent screens, and
 * DockExtender.Floaters, which tracks every panel that can float. The close methods follow one
 * order: find the matching floater, hide it, dispose its container, remove it and dispose it; if
 * the panel was docked, dispose it and collapse the bottom panel and splitter; dispose and null
 * the _IC reference; then give focus back to a grid. ReportSelection_GetReportList stores the
 * calculation type in _ct, and ReportSelection_CloseReport reads it later to find the panel the
 * report control was docked in, so the list must be built before the report is closed.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

using DataVdb;
using InterestNetSingleton;
using DMICustomMessageBox;
using reporting = ReportingUtils;
using ClientOption = InterestNet.Features;

namespace InterestNet
{
    public sealed partial class FormNav
    {
        #region nulling parents

        /// <summary>
        /// Fades the given parent screen out, waits for the fade to finish, then disposes and nulls
        /// the _IC reference that matches its type. Because uctrl is passed by ref, the caller's
        /// variable is cleared at the end. The cast throws an InvalidCastException if the control
        /// is not a ControlTemplate.
        /// </summary>
        void NullParents(ref UserControl uctrl)
        {
            //fade out
            ControlTemplate ubase = (ControlTemplate)uctrl;
            ubase.FadeOut(false);

            // Application.DoEvents keeps window messages flowing so the fade can move forward and
            // set Done. Other UI events can also run during this wait, and the loop only ends once
            // Done becomes true.
            while (!ubase.Done)
                Application.DoEvents();

            // Only the single-module screen owns floaters, so only this branch empties
            // DockExtender before the parent is disposed.
            if (uctrl is SingleModuleParent)//SingleModule
            {
                if (_IC.DockExtender != null && _IC.DockExtender.Floaters.Count > 0)
                {
                    // Takes the last floater on each pass and removes it, so the loop ends only
                    // when Remove shrinks the list to zero.
                    while (_IC.DockExtender.Floaters.Count > 0)
                    {
                        var floater = (ControlFloater)_IC.DockExtender.Floaters[_IC.DockExtender.Floaters.Count - 1];

                        // A floating quick factor panel gets a fresh QFState, which SaveQFState
                        // persists before the container is disposed. The next visit to the
                        // single-module screen then starts from an empty state.
                        if (floater.DockState.Container is QuckFactorCtrl)
                        {
                            //close/reset qf prior to leaving SingleModule Screen
                            _IC.QFState = null;//control will reset wizard and close upon dispose event, which we will capture
                            _IC.QFState = new QFState();
                            SaveQFState();
                        }

                        // The container is disposed first, then the floater is dropped from the
                        // list and disposed, so no list entry points at a disposed floater's
                        // container.
                        floater.DockState.Container.Dispose();
                        _IC.DockExtender.Floaters.Remove(floater);
                        floater.Dispose();
                    }
                }

                // After this, DockExtender is null. The close, float/dock and validate methods
                // below dereference it without a check, so they must not run until a new
                // single-module screen recreates it.
                _IC.DockExtender = null;
                // The transcript viewer process is killed only while it is still running.
                if (_ind.TranscriptView != null && !_ind.TranscriptView.HasExited)
                {
                    _ind.TranscriptView.Kill();
                }
                // Disposes the instance held by _IC, not uctrl directly; it is assumed to be the
                // same screen.
                _IC.ParentSingleModule.Dispose();
                _IC.ParentSingleModule = null;
                
                

            }
            // Each remaining check pairs a parent type with its own _IC slot and disposes that
            // slot. The checks are independent ifs, so the order does not matter for a control
            // that matches just one type.
            if (uctrl is MultiModuleParent)//MultiModule
            {
                _IC.ParentMultiModule.Dispose();
                _IC.ParentMultiModule = null;
            }
            if (uctrl is EstimatedPaymentParent)//Estimated Payment
            {
                _IC.ParentEstimatedPayment.Dispose();
                _IC.ParentEstimatedPayment = null;
            }

            if (uctrl is FTFPParentCtrl)//Failure To File Penalty
            {
                _IC.ParentFailureToFilePay.Dispose();
                _IC.ParentFailureToFilePay = null;
            }

            //---FTD Penalty---------------------//
            if (uctrl is FailureToDepositParent)//Failure To Deposit
            {
                _IC.ParentFailureToDeposit.Dispose();
                _IC.ParentFailureToDeposit = null;
            }
            //-----------------------------------//
            if (uctrl is AccuracyRelatedParent)// 6663
            {
                _IC.ParentAccuracyRelated.Dispose();
                _IC.ParentAccuracyRelated = null;
            }
            
            if (uctrl is EasyInterestParent)
            {
                _IC.ParentEasyInterest.Dispose();
                _IC.ParentEasyInterest = null;
            }

            if (uctrl is ImportModulesParent)
            {
                _IC.ParentImportModules.Dispose();
                _IC.ParentImportModules = null;
            }

            //IDRS Importer
            if (uctrl is ImportIDRSMasterFileParent)
            {
                _IC.ParentImportIDRSMasterFile.Dispose();
                _IC.ParentImportIDRSMasterFile = null;
            }

            //PriorNetting Importer
            if (uctrl is ImportPriorNettingAdjParent)
            {
                _IC.ParentImportPriorNettingAdj.Dispose();
                _IC.ParentImportPriorNettingAdj = null;
            }

            if (uctrl is ExportModulesParent)
            {
                _IC.ParentExportModules.Dispose();
                _IC.ParentExportModules = null;
            }

            //F48 Exporter
            if (uctrl is ExportF48BaseCaseParent)
            {
                _IC.ParentExportF48BaseCase.Dispose();
                _IC.ParentExportF48BaseCase = null;
            }

            if (uctrl is ExportModuleCSVParent)
            {
                _IC.ParentExportCSV.Dispose();
                _IC.ParentExportCSV = null;
            }

            if (uctrl is SearchParent)
            {
                _IC.ParentSearch.Dispose();
                _IC.ParentSearch = null;
            }

            if (uctrl is CompFilesParent)
            {
                _IC.ParentCompFiles.Dispose();
                _IC.ParentCompFiles = null;
            }



            this.lastParent = null;
            // Keeps the text form of the closed parent in lastParent, so the screen being left is
            // still known after the reference is gone.
            this.lastParent = uctrl.ToString();
            // Because the parameter is by ref, this clears the caller's own variable, not just a
            // local copy.
            uctrl = null;
        }
        #endregion

        #region Module Processing Info

        /// <summary>
        /// Closes the module processing info panel whether it is floating or docked, then disposes
        /// the _IC instance and moves focus to the transcript grid.
        /// </summary>
        void ModuleProcessingInfo_Close()
        {
            //find floating controls made by ModuleProcessingInfo
            for (int i = 0; i < _IC.DockExtender.Floaters.Count; i++)
            {
                ControlFloater floater = (ControlFloater)_IC.DockExtender.Floaters[i];
                if (floater.DockState.Container is ModProcInfoCtrl)
                {
                    // Stops at the first matching floater. Removing an entry while indexing
                    // forward is fine here only because the loop breaks right after.
                    floater.Hide(true);
                    floater.DockState.Container.Dispose();
                    _IC.DockExtender.Floaters.Remove(floater);
                    floater.Dispose();
                    
                    break;
                }
            }


            // When the panel is docked, it is the current option control in the bottom panel. That
            // panel and its splitter are hidden so the middle area takes back the space.
            if (currentOptionControl is ModProcInfoCtrl)
            {
                currentOptionControl.Dispose();
                _IC.ParentSingleModule.pnlMidBottom.Visible = false;
                _IC.ParentSingleModule.spltrMiddle.Visible = false;
                currentOptionControl = null;

                
                
            }
            // Dereferences _IC.ModuleProcessingInfo without a null check, so callers must only
            // close a panel that is open.
            _IC.ModuleProcessingInfo.Dispose();
            _IC.ModuleProcessingInfo = null;
            _IC.SingleModule.FocusTranGrid();

        }
        /// <summary>
        /// Toggles the panel between floating and docked through the floater's double-click
        /// handler. The handler gets a null sender when the panel is floating and "FloatIt" when it
        /// is docked. Returns 1 only when a docked panel was sent to float; returns 0 after
        /// docking, or when no floater is registered for the panel.
        /// </summary>
        int ModuleProcessingInfo_floatdock()
        {
            if (IsControlFloating(_IC.ModuleProcessingInfo) == true)
            {
                ControlFloater floater = (ControlFloater)_IC.DockExtender.Floaters.Find(_IC.ModuleProcessingInfo);//find the floater object
                if (floater != null)
                {
                    floater.Handle_DoubleClick(null, null);
                }
                return 0;
            }
            else
            {
                ControlFloater floater = (ControlFloater)_IC.DockExtender.Floaters.Find(_IC.ModuleProcessingInfo);//find the floater object
                if (floater != null)
                {
                    floater.Handle_DoubleClick("FloatIt", null);
                    return 1;
                }
                return 0;
            }
        }
        #endregion

        #region Transcript Processing Info

        /// <summary>
        /// Writes pending transcript value edits to the current data file. GetChanges returns null
        /// when TranVal has no added, changed or deleted rows, so there is nothing to save in that
        /// case. Returns 0 on success or when nothing was pending; otherwise returns the data
        /// layer's nonzero code after showing it to the user.
        /// </summary>
        int TransProcessingInfo_SaveTranVal()
        {
            //single module
            if (_IC.DMIProc != null && _IC.DMIProc.TranVal.GetChanges() != null)
            {
                // Properties cannot be passed by ref, so the data sets are copied into locals
                // first; the locals refer to the same DataSet objects.
                DataSet Proc = _IC.DMIProc;
                DataSet Gen = _IC.DMIGeneral;
                int retcode;
                retcode = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref Proc, ref Gen);
                if (retcode != 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "An error occurred saving Transcript Value edits.  Error Code: " + retcode, "Save Data Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return retcode;
                }
            }
            return 0;
        }

        void TransProcessingInfo_CancelExit(UserControl ctrl)
        {
            // Records the panel with unsaved edits on the single-module parent, so leaving it can
            // be refused or prompted later.
            _IC.ParentSingleModule.UnsavedControl = ctrl;
        }

        /// <summary>
        /// Closes the transcript processing info panel in the same way as the module panel. If a
        /// control is supplied, it then resumes that option's validation once the panel is gone.
        /// </summary>
        void TransProcessingInfo_Close(Control ctrl)
        {
            //find floating controls made by TransProcessingInfo
            for (int i = 0; i < _IC.DockExtender.Floaters.Count; i++)
            {
                ControlFloater floater = (ControlFloater)_IC.DockExtender.Floaters[i];
                if (floater.DockState.Container is TranProcInfoCtrl)
                {
                    {
                        floater.Hide(true);

                        (floater.DockState.Container).Dispose();

                        _IC.DockExtender.Floaters.Remove(floater);
                        floater.Dispose();
                    }
                    break;
                }
            }

            // Here the control is nulled before the panel is hidden. The order does not matter,
            // since the reference is not used between the two steps.
            if (currentOptionControl is TranProcInfoCtrl)
            {
                currentOptionControl.Dispose();
                currentOptionControl = null;
                _IC.ParentSingleModule.pnlMidBottom.Visible = false;
                _IC.ParentSingleModule.spltrMiddle.Visible = false;
            }

            _IC.TransProcessingInfo.Dispose();
            _IC.TransProcessingInfo = null;
            _IC.SingleModule.FocusTranGrid();

            // Called last so that AfterValidateClick sees the panel already disposed and
            // _IC.TransProcessingInfo already null.
            if (ctrl != null)
            {
                _IC.ModuleOptions.AfterValidateClick(ctrl);
            }
        }
        /// <summary>
        /// Same toggle as ModuleProcessingInfo_floatdock, applied to the processing codes panel: 1
        /// means it was floated, and 0 means it was docked or has no floater.
        /// </summary>
        int ProcessingCodes_floatdock()
        {
            if (IsControlFloating(_IC.ProcessingCodes) == true)
            {
                ControlFloater floater = (ControlFloater)_IC.DockExtender.Floaters.Find(_IC.ProcessingCodes);//find the floater object
                if (floater != null)
                {
                    floater.Handle_DoubleClick(null, null);
                }
                return 0;
            }
            else
            {
                ControlFloater floater = (ControlFloater)_IC.DockExtender.Floaters.Find(_IC.ProcessingCodes);//find the floater object
                if (floater != null)
                {
                    floater.Handle_DoubleClick("floatIt", null);
                    return 1;
                }
                return 0;
            }
        }

        /// <summary>
        /// Same toggle for the transcript processing info panel: 1 when it was floated, 0
        /// otherwise.
        /// </summary>
        int TransProcessingInfo_floatdock()
        {
            if (IsControlFloating(_IC.TransProcessingInfo) == true)
            {
                ControlFloater floater = (ControlFloater)_IC.DockExtender.Floaters.Find(_IC.TransProcessingInfo);//find the floater object
                if (floater != null)
                {
                    floater.Handle_DoubleClick(null, null);
                }
                return 0;
            }
            else
            {
                ControlFloater floater = (ControlFloater)_IC.DockExtender.Floaters.Find(_IC.TransProcessingInfo);//find the floater object
                if (floater != null)
                {
                    floater.Handle_DoubleClick("FloatIt", null);
                    return 1;
                }
                return 0;
            }
        }

        #endregion

        #region Floaters
        /// <summary>
        /// Check to see if control is floating
        /// </summary>
        /// <param name="_ctrl">Control</param>
        /// <returns>True/False</returns>
        /// <remarks></remarks>
        bool IsControlFloating(Control _ctrl)
        {
            bool rv = false;
            // Returns false for a null or disposed control, and for a control with no registered
            // floater, as well as for one that is docked.
            if (_ctrl != null && !_ctrl.IsDisposed)
            {
                var floatctl = (ControlFloater)_IC.DockExtender.Floaters.Find(_ctrl);
                if (floatctl != null && floatctl.IsFloating)
                    rv = true;
            }
            return rv; 
        }
        /// <summary>
        /// Runs the validation of the first floater that has a validater.  Note, may not get called by every control
        /// </summary>
        /// <param name="tag">Object</param>
        /// <returns>
        /// True/False
        /// </returns>
        /// <remarks></remarks>
        bool ValidateFloaters(object tag)
        {
            bool rv = false;
            // Only the first floater that has a validator and is not the caller gets validated;
            // the break ends the scan. For example, with floaters [A caller, B without validator,
            // C with validator, D with validator] and tag A, only C runs and D is never checked.
            for (int i = 0; i < _IC.DockExtender.Floaters.Count; i++)
            {
                var floater = (ControlFloater)_IC.DockExtender.Floaters[i];
                //ctl who called us, should not validate themselves
                if (tag == null || !tag.Equals(floater.DockState.Container))
                {
                    //check to see if floater has validater
                    if (floater.DockState.Validater != null)
                    {
                        var myargs = new CancelEventArgs(); //want to validate our floater
                        floater.DockState.Validater(floater.DockState.Container, myargs);
                        rv = myargs.Cancel;
                        if (rv == true)//cancel
                        {
                            // On cancel, focus moves to the floater that failed, so the user lands
                            // on the panel that needs correcting.
                            floater.Focus();
                        }
                        break;
                    }
                }
            }
           
            return rv;
        }

        #endregion

        #region Processing Codes
        /// <summary>
        /// Closes the processing codes panel. Focus then goes to the quick calc spread if quick
        /// calc is the top control, and to the transcript grid otherwise.
        /// </summary>
        void ProcessingCodes_Close()
        {
            //find floating controls made by ProcessingCodes
            for (int i = 0; i < _IC.DockExtender.Floaters.Count; i++)
            {
                ControlFloater floater = (ControlFloater)_IC.DockExtender.Floaters[i];
                if (floater.DockState.Container is ProcessingCodesCtrl)
                {
                    floater.Hide(true);
                    floater.DockState.Container.Dispose();
                    _IC.DockExtender.Floaters.Remove(floater);
                    floater.Dispose();
                    break;
                }
            }

            if (currentOptionControl is ProcessingCodesCtrl)
            {
                currentOptionControl.Dispose();
                currentOptionControl = null;
                _IC.ParentSingleModule.pnlMidBottom.Visible = false;
                _IC.ParentSingleModule.spltrMiddle.Visible = false;
            }

            _IC.ProcessingCodes.Dispose();
            _IC.ProcessingCodes = null;
            // Quick calc screens have no transcript grid in the top area, so focus is chosen from
            // whichever control sits there.
            if (currentMidTopCtrl is QuickCalcCtrl)
            {
                _IC.QuickCalc.SetSpeadFocus();
            }
            else
            {
                _IC.SingleModule.FocusTranGrid();
            }
        }
        #endregion

        #region Reporting
        /// <summary>
        /// Report formatting, control undocking can become messy.  Thus doing those normal/need-to steps we should all be doing.
        /// Undock the control, remove it from the panel etc.  That keep us awake at night, if we don't.
        /// </summary>
        /// <param name="ctrl"></param>
        void ReportSelection_CloseReport(Control ctrl)
        {
            // Both flags are taken before anything is disposed, because disposing the report
            // control would flip IsDisposed and change the later checks.
            bool bioctrl = (_IC.ReportSelection != null && !_IC.ReportSelection.IsDisposed);//is the rpt valid
            bool biscur = (currentOptionControl != null && !currentOptionControl.IsDisposed);//is the control objec valid

            // Only a docked report sits in a mid-bottom panel and needs to be removed from it. A
            // floating report is handled by the floater loop below.
            if (bioctrl && IsControlFloating(_IC.ReportSelection) == false)//should be docked, this is a 2-step (2-processes)
            {
                // _ct is the type last passed to ReportSelection_GetReportList. FTD penalty
                // reports dock into the failure-to-deposit parent, and every other type docks into
                // the single-module parent.
                if (_ct == CalcTypes.FTDPenalty)
                {
                    _IC.ParentFailureToDeposit.pnlMidBottom.Controls.Remove(_IC.ReportSelection);
                    _IC.ParentFailureToDeposit.pnlMidBottom.Visible = false;
                    _IC.ParentFailureToDeposit.spltrMiddle.Visible = false;
                }
                else //docked within single module control
                {
                    _IC.ParentSingleModule.pnlMidBottom.Controls.Remove((Control)_IC.ReportSelection);
                    _IC.ParentSingleModule.pnlMidBottom.Visible = false;
                    _IC.ParentSingleModule.spltrMiddle.Visible = false;
                    if (currentMidTopCtrl is QuickCalcCtrl)
                        _IC.QuickCalc.SetSpeadFocus();
                    else
                        _IC.SingleModule.FocusTranGrid();
                }
            }
            //we need to close
            for (int i = 0; i < _IC.DockExtender.Floaters.Count; i++)
            {
                ControlFloater floater = (ControlFloater)_IC.DockExtender.Floaters[i];
                if (floater.DockState.Container is ReportSelectionCtrl)
                {
                    floater.Hide(true);
                    floater.DockState.Container.Dispose();
                    _IC.DockExtender.Floaters.Remove(floater);
                    floater.Dispose();
                    break;
                }
            }
            //get rid of controls
            if (bioctrl)
            {
                _IC.ReportSelection.Dispose();
                _IC.ReportSelection = null;
            }

            //check to see if parent control was type of val in biscur
            if (biscur && currentOptionControl is ReportSelectionCtrl)
            {
                // Only the reference is cleared here. The report control itself was disposed
                // through _IC.ReportSelection above.
                currentOptionControl = null;
            }
        }

        DataTable ReportSelection_GetReportList(CalcTypes ct)
        {
            // Stored for ReportSelection_CloseReport, which uses it to pick the panel the report
            // was docked in.
            _ct = ct;
            var dt = new DataTable();

            // The seven columns are the shape the report selection list expects. Comments and
            // ShowSort are boolean flags whose labels are in ComText and SSText.
            dt.Columns.Add("RepRec", System.Type.GetType("System.Int32"));
            dt.Columns.Add("RepName", System.Type.GetType("System.String"));
            dt.Columns.Add("ComText", typeof(String));
            dt.Columns.Add("Comments", System.Type.GetType("System.Boolean"));
            dt.Columns.Add("SSText", typeof(String));
            dt.Columns.Add("ShowSort", System.Type.GetType("System.Boolean"));
            dt.Columns.Add("RepTitle", System.Type.GetType("System.String"));

            // True only when DMI data with TIN rows is loaded, the type is not FTD penalty, and
            // the module selection has JurSelected == 1. Only the non-quick-calc, non-FTD branches
            // use it.
            bool dmiprocessed = (_IC.DMIProc != null && _IC.DMIProc.TINVal.Count > 0 && _ct != CalcTypes.FTDPenalty && _IC.ModuleSelection != null && _IC.ModuleSelection.JurSelected == 1);

            if (ct == CalcTypes.QuickCalc)
            {
                // Quick calc offers a fixed set of report numbers. Labels stay empty and both
                // flags stay DBNull, so these rows show no comment or sort options.
                int[] standardlist = {102, 104, 490, 501, 510, 530, 5050};
                bool xrefrpt = _ind.Features.Contains(ClientOption.XRefSSA);
                bool credelectrpt = _ind.Features.Contains(ClientOption.CredElect);

                // Filters the static report list, so a number in standardlist that is missing from
                // StaticINData.ReportList produces no row. Sorting is by RepSort, with RepRec
                // breaking ties.
                var reportlist =
                    from rptrow in this._ind.StaticINData.ReportList.Where(
                    rptrow => 
                    (standardlist.Contains(rptrow.RepRec))//standard stuff 
                    ).OrderBy(rptrow => rptrow.RepSort).ThenBy(rptrow => rptrow.RepRec)
                    select new QuickCalcReportRow<int, string, string, string, string>(rptrow.RepRec, rptrow.RepName, "", "", rptrow.RepTitle);

                foreach (var rpt in reportlist)
                {
                    var row = dt.NewRow();
                    row["RepRec"] = rpt.RepRec;
                    row["RepName"] = rpt.RepName;
                    row["ComText"] = rpt.ComText;
                    row["Comments"] = DBNull.Value;
                    row["SSText"] = rpt.SSText;
                    row["ShowSort"] = DBNull.Value;
                    row["RepTitle"] = rpt.RepTitle;
                    dt.Rows.Add(row);
                }
            }
            else if (ct == CalcTypes.FTDPenalty)
            {
                // FTD penalty reports are built in code rather than taken from the static list.
                // Each Rows.Add passes values in column order, with DBNull for both flags.
                dt.Rows.Add(10, "Penalty Calculation", "", DBNull.Value, "", DBNull.Value, "");
                // The explanation, combined and letter reports are added when either of the two
                // client features is enabled.
                if (_ind.Features.Contains(ClientOption.Do11497) || _ind.Features.Contains(ClientOption.FTDLetters))
                {
                    dt.Rows.Add(20, "Explanation Codes List", "", DBNull.Value, "", DBNull.Value, "");
                    dt.Rows.Add(30, "Pen Calc & Codes List", "", DBNull.Value, "", DBNull.Value, "");
                    dt.Rows.Add(40, "CP 568 Letter", "", DBNull.Value, "", DBNull.Value, "");
                    dt.Rows.Add(50, "CP 207 Letter", "", DBNull.Value, "", DBNull.Value, "");
                }
                dt.Rows.Add(11, "Optimized Penalty Calculation", "", DBNull.Value, "", DBNull.Value, "");
                dt.Rows.Add(110, "Optimized Designation Report", "", DBNull.Value, "", DBNull.Value, "");
                dt.Rows.Add(100, "Optimized Designation Letter", "", DBNull.Value, "", DBNull.Value, "");
                // The form report is added only for tax periods ending in 2000 or later. PenaltyNo
                // 104001 gives "Form 941", 104002 gives "Form 943", and any other value gives
                // "Form 945".
                if (_IC.FTDPenaltyGeneralCtrl.TaxPeriodEnd.Year >= 2000) //not for 97 and prior
                    dt.Rows.Add(200, String.Format("Form {0}", _IC.FTDPenaltyGeneralCtrl.PenaltyNo == 104001 ? "941" : (_IC.FTDPenaltyGeneralCtrl.PenaltyNo == 104002 ? "943" : "945")), "", DBNull.Value, "", DBNull.Value, "");
                // Only this branch accepts changes, which marks the built rows as Unchanged. A
                // later GetChanges on this table then reports just the user's edits.
                dt.AcceptChanges();
            }
            else
            {
                if (_ct == CalcTypes.EasyInterest)
                {
                    // For easy interest, processlist is empty and both client flags are false, so
                    // only the four standard reports can appear, whatever the DMI data or
                    // features.
                    int[] processlist = {};
                    int[] standardlist = {490, 501, 510, 530}; 
                    bool xrefrpt = false; 
                    bool credelectrpt = false; 

                    // ComText is "Comments" for 2001, 2002, 490 and 104, and SSText is "Show Sort"
                    // for 2001 and "Detail" for 490. Of those, only 490 is in the easy interest
                    // list.
                    var reportlist =
                        from rptrow in this._ind.StaticINData.ReportList.Where(
                        rptrow => 
                        (dmiprocessed && processlist.Contains(rptrow.RepRec)) || //dmi stuff first
                        (credelectrpt && rptrow.RepRec == 5030) || //couldn't be both, so if client option tells us it's needed, display it
                        (xrefrpt && rptrow.RepRec == 5000) || //couldn't be both, so if client option tells us it's needed, display it
                        (standardlist.Contains(rptrow.RepRec))//standard stuff 
                        ).OrderBy(rptrow => rptrow.RepSort).ThenBy(rptrow => rptrow.RepRec)
                        select new ReportSelectionRow<int, string, string, bool, string, bool, string>(
                    rptrow.RepRec,
                    rptrow.RepName,
                    (rptrow.RepRec == 2001 || rptrow.RepRec == 2002 || rptrow.RepRec == 490 || rptrow.RepRec == 104) ? "Comments" : "",
                    false,
                   (rptrow.RepRec == 2001) ? "Show Sort" : (rptrow.RepRec == 490 ? "Detail" : ""),
                   false,
                   rptrow.RepTitle
                    );

                    foreach (var rpt in reportlist)
                    {
                        var row = dt.NewRow();
                        row["RepRec"] = rpt.RepRec;
                        row["RepName"] = rpt.RepName;
                        row["ComText"] = rpt.ComText;
                        row["Comments"] = DBNull.Value;
                        row["SSText"] = rpt.SSText;
                        row["ShowSort"] = DBNull.Value;
                        row["RepTitle"] = rpt.RepTitle;
                        dt.Rows.Add(row);
                    }
                    // A flag becomes false only where its label is non-empty, and stays DBNull
                    // otherwise. For example, 490 has both labels, so Comments and ShowSort are
                    // both false, while 510 keeps both as DBNull.
                    foreach (DataRow r in dt.Rows)
                    {
                        if (r["ComText"].ToString().Length > 0) r["Comments"] = false;
                        if (r["SSText"].ToString().Length > 0) r["ShowSort"] = false;
                    }
                }
                else
                {
                    // For other types, 5000 and 5020 are added when DMI data is processed, 5030
                    // when CredElect is enabled, and 5000 when XRefSSA is enabled. For example,
                    // XRefSSA on with no DMI data yields 5000 but not 5020.
                    int[] processlist = {5000, 5020};
                    int[] standardlist = {2001, 2002, 1, 104, 490, 510, 530}; 
                    bool xrefrpt = _ind.Features.Contains(ClientOption.XRefSSA); 
                    bool credelectrpt = _ind.Features.Contains(ClientOption.CredElect); 

                    // Each static row is tested once against the combined conditions, so a report
                    // that meets several of them, such as 5000 with both DMI data and XRefSSA,
                    // still appears only once.
                    var reportlist =
                        from rptrow in this._ind.StaticINData.ReportList.Where(
                        rptrow => 
                        (dmiprocessed && processlist.Contains(rptrow.RepRec)) || //dmi stuff first
                        (credelectrpt && rptrow.RepRec == 5030) || //couldn't be both, so if client option tells us it's needed, display it
                        (xrefrpt && rptrow.RepRec == 5000) || //couldn't be both, so if client option tells us it's needed, display it
                        (standardlist.Contains(rptrow.RepRec))//standard stuff 
                        ).OrderBy(rptrow => rptrow.RepSort).ThenBy(rptrow => rptrow.RepRec)
                        select new ReportSelectionRow<int, string, string, bool, string, bool, string>(
                    rptrow.RepRec,
                    rptrow.RepName,
                    (rptrow.RepRec == 2001 || rptrow.RepRec == 2002 || rptrow.RepRec == 490 || rptrow.RepRec == 104) ? "Comments" : "",
                    false,
                   (rptrow.RepRec == 2001) ? "Show Sort" : (rptrow.RepRec == 490 ? "Detail" : ""),
                   false,
                   rptrow.RepTitle
                    );

                    foreach (var rpt in reportlist)
                    {
                        var row = dt.NewRow();
                        row["RepRec"] = rpt.RepRec;
                        row["RepName"] = rpt.RepName;
                        row["ComText"] = rpt.ComText;
                        row["Comments"] = DBNull.Value;
                        row["SSText"] = rpt.SSText;
                        row["ShowSort"] = DBNull.Value;
                        row["RepTitle"] = rpt.RepTitle;
                        dt.Rows.Add(row);
                    }
                    // Same flag pass as the easy interest branch. Here 2001 ends up with both
                    // flags false, while 2002 and 104 get only Comments set to false.
                    foreach (DataRow r in dt.Rows)
                    {
                        if (r["ComText"].ToString().Length > 0) r["Comments"] = false;
                        if (r["SSText"].ToString().Length > 0) r["ShowSort"] = false;
                    }
                }
            }
            // For the quick calc and non-FTD branches, the rows are returned still marked as
            // Added.
            return dt;
        }


        #endregion

    }
}
