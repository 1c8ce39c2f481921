/*
 * Saves and computes the single-module transcript screen, working on the shared _IC and _ind
 * state. A save merges grid edits into the module data with UpdateDMIModuleDataSet, checks them
 * with TranscriptDataTest, and only then writes the data file and reloads every transcript
 * control. SingleModule_Process follows the same merge and check steps, first reloading data
 * another user may have changed, then runs ComputeResults and fills the result boxes.
 * SingleModule_SaveRunToAndRunMeth separately stores the screen's run-to date, run method and
 * filter in the local FileDefaults table.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections;
using System.Data;
using TypedDataSets;
using DataVdb;
using LAP;
using DMICustomMessageBox;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using System.IO;
using System.Reflection;
using System.Collections.Concurrent;
using System.Data.SqlClient;
using InterestNetSingleton;
using System.Windows.Forms.VisualStyles;

namespace InterestNet
{
    public sealed partial class FormNav
    {
        /// <summary>
        /// Stores the run-to date, run method and transaction filter for the current file. The
        /// values are read from the _IC.SingleModule properties. If no FileDefaults row matches
        /// _IC.CurrentFileID, nothing is changed or written.
        /// </summary>
        private void SingleModule_SaveRunToAndRunMeth(int RunToDate, int rmNo)
        {
            InterestNetSingleton.IntNetAppObj IND = InterestNetSingleton.IntNetAppObj.Instance;
            var fileDef = IND.INLocalRW.FileDefaults.FindByIdentifier(_IC.CurrentFileID);

            if (fileDef != null)
            {
                // Each field is assigned only when its stored value differs from the screen's
                // value.
                if (fileDef.RunToSingle != _IC.SingleModule.RunToDate)
                    fileDef.RunToSingle = _IC.SingleModule.RunToDate;
                if (fileDef.RMSingle != _IC.SingleModule.RMNo)
                    fileDef.RMSingle = _IC.SingleModule.RMNo;
                if (fileDef.ShowFilter != _IC.SingleModule.TranFilter)
                    fileDef.ShowFilter = _IC.SingleModule.TranFilter;

                // The whole local dataset is copied and handed to UpdateIndexedTable, which writes
                // only its FileDefaults table to INLocalRW.dat under the SysData folder.
                System.Data.DataSet tmpDS = IND.INLocalRW.Copy();
                using (UpdateIndexedTable tableAdapter = new UpdateIndexedTable(_ind.SysData + @"\INLocalRW.dat", tmpDS, "FileDefaults"))
                {
                    // Update returns 0 on success, and any other value is shown to the user as the
                    // error code.
                    int ret = tableAdapter.Update(vdbDataLayer.IRPW, vdbDataLayer.OIRPW);
                    if (ret != 0)
                        DMICustomMessageBox.DMIMessageBox.Show(@"An error occurred in saving the current module selected to the local database file.  Please contact Support for assistance and provide the following error code: " + ret.ToString(),
                              @"Error Saving Changes", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                    // The copy replaces the in-memory dataset whether or not the write returned 0.
                    IND.INLocalRW = (dsLocalRW)tmpDS;
                }
            }

        }

        /// <summary>
        /// Returns true when validation stopped the save, and false once the save has run. Callers
        /// must therefore treat true as "not saved".
        /// </summary>
        private bool TransactionSaveButtonPressed(int checkModNo)
        {
            bool IsTranscriptDataTested = false;
            // Edits are merged into the module data first, so the validation reads the rows as the
            // user left them.
            UpdateDMIModuleDataSet();
            IsTranscriptDataTested = TranscriptDataTest(checkModNo);

            // When validation stops the save, the merged edits stay in memory but are not written
            // to the data file.
            if (IsTranscriptDataTested)
                return IsTranscriptDataTested;

            SingleModule_SaveTranscriptChanges();

            return IsTranscriptDataTested;
        }
      
        /// <summary>
        /// Clears stored multi-module results if the screen flagged it, writes any module changes
        /// to the client data file, then reloads every transcript control from the saved data.
        /// </summary>
        private void SingleModule_SaveTranscriptChanges()
        {
            if (_IC.SingleModule.ClearMultiResults)
            {
                // Results are cleared only when NetMods has a row for this file's identifier and
                // the selected module. The flag is reset in either case, so the clear is attempted
                // at most once per flag.
                if (_ind.INLocalRW.NetMods.FindByIdentifierModNo(_IC.DMIGeneral.FileInfo[0].Identifier, _IC.SingleModule.SelectedModule) != null)
                {
                    using (ComputeResultsControl mccalc = new ComputeResultsControl(_IC))
                    {
                        mccalc.Identifier = _IC.DMIGeneral.FileInfo[0].Identifier;
                        mccalc.ClearSavedResults();
                    }
                }
                _IC.SingleModule.ClearMultiResults = false;
            }

            // GetChanges returns null when nothing was added, changed or deleted, and then the
            // file write is skipped.
            if (_IC.DMIModule.GetChanges() != null)
            {
                DataSet tempModule = _IC.DMIModule;
                DataSet tempGeneral = _IC.DMIGeneral;

                // SaveDataChanges takes both datasets by ref. A non-zero result shows an error and
                // returns before the controls are reloaded, so the screen keeps its pre-save
                // state.
                int result = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref tempModule, ref tempGeneral);

                if (result != 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "Error updating Transcript Data.", "Save Data", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return;
                }
            }

            using (ControlDataUtils controlUtils = new ControlDataUtils(_IC, ControlGroup.SingleModule))
            {
                // Layout is suspended only while the main module control reloads. The other five
                // controls load after ResumeLayout.
                _IC.SingleModule.SuspendLayout();  
                controlUtils.LoadSingleModuleParent(_IC.SingleModule);
                _IC.SingleModule.ResumeLayout();
                controlUtils.LoadSingleModuleParent(_IC.TransExclude);
                controlUtils.LoadSingleModuleParent(_IC.TransComments);
                controlUtils.LoadSingleModuleParent(_IC.TransXRef);
                controlUtils.LoadSingleModuleParent(_IC.TransAdvanced);
                controlUtils.LoadSingleModuleParent(_IC.TransSOL);
                // The transcript dataset built by ControlDataUtils during these loads becomes the
                // shared one, replacing the previous _IC.TransDataSet.
                _IC.TransDataSet = controlUtils.TDS;    
            }
        }

        /// <summary>
        /// Pushes grid edits from the single-module grid and the five companion transcript tables
        /// into the module data. It then resets the change tracking, so the next GetChanges check
        /// starts clean.
        /// </summary>
        private void UpdateDMIModuleDataSet()
        {
            //If we have changes to transcript add them back in
            if (_IC.SingleModule.SelectedTranscripts.GetChanges() != null)
            {
                _IC.SingleModule.FileTranscripts.Merge(_IC.SingleModule.SelectedTranscripts);
                // Accepting the changes after the merge makes later GetChanges calls on
                // SelectedTranscripts return null until the user edits again.
                _IC.SingleModule.SelectedTranscripts.AcceptChanges();
                _IC.SingleModule.ResetGridFormat();
            }

            using (ControlDataUtils controlUtils = new ControlDataUtils(_IC, ControlGroup.SingleModule))
            {
                // FileTranscripts goes first, then the exclusion, comment, cross-reference, SOL
                // and advanced tables, each passed through UpdateModuleTransData.
                controlUtils.UpdateModuleTransData(_IC.SingleModule.FileTranscripts);
                controlUtils.UpdateModuleTransData(_IC.TransExclude.TransExcl);
                controlUtils.UpdateModuleTransData(_IC.TransComments.TransComm);
                controlUtils.UpdateModuleTransData(_IC.TransXRef.TransXRef);
                controlUtils.UpdateModuleTransData(_IC.TransSOL.TransSOL);
                controlUtils.UpdateModuleTransData(_IC.TransAdvanced.TransAdvanced);

            }

            // The shared dataset is marked unchanged. FileTranscripts then gets a separate copy of
            // its TransTable, so later edits to one do not touch the other.
            _IC.TransDataSet.AcceptChanges();
            _IC.SingleModule.FileTranscripts = (TransData.TransTableDataTable)_IC.TransDataSet.TransTable.Copy();
        }

        //Gets called after editing a mod in Transcripts and clicking process button
        //Also will call if data has been updated
        private void SingleModule_Process()
        {
            // A selected module number of 0 means no tax period is chosen. The results area is
            // cleared and nothing is computed.
            if (_IC.ModuleSelection.SelectedModNo == 0)
            {
                DMIMessageBox.Show(_IC.MainFrm, "Please select a tax period above prior to computing.", "Missing Selection", 
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                _IC.SingleModule.ClearResults(false);
                return;
            }

            // Computing is refused once the current date passes the license expiration date.
            // Earlier screens are left as they are.
            if (_ind.DateCurrent > _ind.DateExpiration)
            {
                DMIMessageBox.Show(_IC.MainFrm, "The license for this system has expired.  Please contact Support in order to obtain a valid system license.", 
                    "License Expired",System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                return;
            }

            // With no transcript rows loaded there is nothing to compute, and the method returns
            // without a message.
            if (_IC.SingleModule.SelectedTranscripts == null || _IC.SingleModule.SelectedTranscripts.Count == 0)
                return;

            //If any transactions have been added or changed merge them back into the module data
            if (SingleModule_CheckForChanges(true))
            {
                // Loading is true only while RefreshTrans rebuilds the grid in the current sort
                // column, and is reset right after.
                UpdateDMIModuleDataSet();
                _IC.SingleModule.Loading = true;
                _IC.SingleModule.RefreshTrans( _IC.SingleModule.SortColumn );
                _IC.SingleModule.Loading = false;
            }

            //Check that we have most recent data
            bool dataChanged = CheckAndReloaddsDMIModuleAndGeneral();

            //If data changed -- Refreshed the data with the most up to date data
            if (dataChanged)
            {
                //Asked the user if they want to process
                if (_IC.DMIModule.Module.FindByModNo(_IC.ModuleSelection.SelectedModNo) == null)
                    return;

                // The data was reloaded because another user changed it. Answering No ends here so
                // the user can review the refreshed rows before computing.
                if (DMIMessageBox.Show(_IC.MainFrm, "The data in this client file has been updated by another user and has been refreshed. \n You can continue and compute the module, or cancel the calculations and review the \n changes.  Continue with calculations?", @"DATA CHANGE", System.Windows.Forms.MessageBoxButtons.YesNo, 
                    System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.No)
                    return;
            }
            
            // Validation runs after any reload, so it checks the rows that will actually be
            // computed. A true result ends the process.
            if (TranscriptDataTest(_IC.ModuleSelection.SelectedModNo))
                return;

            // Configured for single-module analysis of the selected module, without a progress
            // bar. The run method, run-to date and jurisdiction are taken from the screen.
            using (ComputeResults compRes = new ComputeResults(_IC, _IC.DMIModule, _ind.StaticINData, _ind.JurInt, _ind.CustInt))
            {
                compRes.ModNo = _IC.ModuleSelection.SelectedModNo;
                compRes.CalcType = CalcTypes.SingleModAnal;
                compRes.ClientNumber = _IC.CurrentFileID;
                compRes.ProgressBarOn = false;
                compRes.RunMethId = _IC.SingleModule.RMNo;
                compRes.RunToDate = _IC.SingleModule.RunToDate;
                compRes.JurisdictionCode = _IC.SingleModule.JurCD;
                ArrayList DebugRR = null;

                // DebugRR starts null and is passed by reference to RunComps.
                compRes.RunComps(ref DebugRR, true);

                // Success of 0 means the run worked. Any other value marks the screen unprocessed
                // and clears its results.
                if (compRes.Success != 0)
                {
                    _IC.SingleModule.Processed = false;
                    _IC.SingleModule.ClearResults(false);
                    return;
                }
                else
                {
                    _IC.SingleModule.Processed = true;
                    // Each amount from ComputeResults goes to its matching text box: computed,
                    // transcript and adjustment figures for both DefInt and OvrInt, then principal
                    // and net result.
                    _IC.SingleModule.FormatAmountsInTextBox(_IC.SingleModule.txtComputedDefInt, compRes.ComputedDefInt);
                    _IC.SingleModule.FormatAmountsInTextBox(_IC.SingleModule.txtTranscriptDefInt, compRes.TranscriptDefInt);
                    _IC.SingleModule.FormatAmountsInTextBox(_IC.SingleModule.txtDefIntAdjustment, compRes.DefInt);
                    _IC.SingleModule.FormatAmountsInTextBox(_IC.SingleModule.txtComputedOvrInt, compRes.ComputedOvrInt);
                    _IC.SingleModule.FormatAmountsInTextBox(_IC.SingleModule.txtTranscriptOvrInt, compRes.TranscriptOvrInt);
                    _IC.SingleModule.FormatAmountsInTextBox(_IC.SingleModule.txtOvrIntAdjustment, compRes.OverInt);
                    _IC.SingleModule.FormatAmountsInTextBox(_IC.SingleModule.txtPrincipal, compRes.Principal);
                    _IC.SingleModule.FormatAmountsInTextBox(_IC.SingleModule.txtResult, compRes.NetResult);
                }
            }
        }

        /// <summary>
        /// Returns false and shows a message when the cross-reference control reports code -1 or
        /// 100; the messages describe a disallowed year or month and empty selections. Any other
        /// code, or no cross-reference control at all, passes.
        /// </summary>
        public bool xRefIsValidToSave()
        {
            if (_IC.TransXRef != null)
            {
                int xsTTP = _IC.TransXRef.codeXRef;
                if (xsTTP == -1)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "The Tax Type has not allowed that Tax Year or Tax Month.  " +
                        "Please verify that the Tax Year, Tax Month and Tax Type selections are valid and try again.",
                        "Invalid Selection", System.Windows.Forms.MessageBoxButtons.OK);
                    return false;
                }
                else if (xsTTP == 100)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "Tax Year, Tax Month or Tax Type are empty, Please check", "Invalid Selection", System.Windows.Forms.MessageBoxButtons.OK);
                    return false;
                }

            }
            return true;
        }

        /// <summary>
        /// Returns true when the caller must stop: either the cross-reference check failed, or
        /// problem rows were found and the user did not choose Ignore in the warning dialog.
        /// Returns false when nothing was found or the user ignored the warnings.
        /// </summary>
        private bool TranscriptDataTest(int modno)
        {
            bool IsvalidTransaction = xRefIsValidToSave();
            if (IsvalidTransaction == false)
                return true;

            // For these transaction types a row with SuspDT 0 counts as a problem and sets
            // BlankPK. Type 70 additionally sets BlankIP.
            int[] ttlist = { 50, 60, 62, 64, 66, 70 };

            dsModule.TranscriptDataTable checkDt = new dsModule.TranscriptDataTable();

            // Quick-calc mode checks its own transcript table. Otherwise only the module's current
            // rows for this module number are checked.
            if (currentMidTopCtrl is QuickCalcCtrl)
                checkDt.Merge(_IC.QuickCalc.QCTranscripts);
            else
                checkDt.Merge(new DataView(_IC.DMIModule.Transcript, "ModNo=" + modno.ToString()
                    , "", System.Data.DataViewRowState.CurrentRows).ToTable());
             
            // Rows are left-joined to the code and type tables. A row is reported when any listed
            // condition holds, with dates held as integers such as 19540101. For example, TxnDT
            // 19531231 is above 0 and outside the allowed range, so OutOfRange is true. A TranCD
            // missing from TranCode gives an empty CodeDesc, so the row is shown as UNKNOWN with
            // BlankTC set.
            var results = from TranscriptRow in checkDt
                          join TranCodeRow in _ind.StaticINData.TranCode
                          on TranscriptRow.TranCD equals TranCodeRow.TranCD
                            into LeftJoin1
                          from TranCodeRow in LeftJoin1.DefaultIfEmpty()
                          where TranscriptRow.ModNo == modno
                          select new
                          {
                              TranscriptRow,
                              CodeDesc = TranCodeRow != null ? TranCodeRow.sDesc : System.String.Empty,
                          } into Result
                          join TranTypeRow in _ind.StaticINData.TranType
                          on Result.TranscriptRow.TranType equals TranTypeRow.TranType
                            into LeftJoin2
                          from TranTypeRow in LeftJoin2.DefaultIfEmpty()
                          where (ttlist.Contains(Result.TranscriptRow.TranType) && Result.TranscriptRow.SuspDT == 0)
                            || (Result.TranscriptRow.SuspDT > 0 && Result.TranscriptRow.SuspDT >= Result.TranscriptRow.AdjDT)
                            || Result.CodeDesc == "" || Result.TranscriptRow.TxnDT == 0
                            || (Result.TranscriptRow.TxnDT > 0 && !DataUtil.Between(Result.TranscriptRow.TxnDT, 19540101, 20990101))
                            || (Result.TranscriptRow.AdjDT > 0 && !DataUtil.Between(Result.TranscriptRow.AdjDT, 19540101, 20990101))
                            || (Result.TranscriptRow.SuspDT > 0 && !DataUtil.Between(Result.TranscriptRow.SuspDT, 19540101, 20990101))
                          orderby Result.TranscriptRow.RefNo
                          select new
                          {
                              Result.TranscriptRow.RefNo,
                              TCDesc = Result.CodeDesc != "" ? Result.TranscriptRow.TranCD.ToString() + "  " +  Result.CodeDesc : "UNKNOWN" ,
                              TranType = TranTypeRow != null ? TranTypeRow.TypeDesc : System.String.Empty,
                              TxnDT = DataUtil.IntDateToDateTime(Result.TranscriptRow.TxnDT),
                              AdjDT = DataUtil.IntDateToDateTime(Result.TranscriptRow.AdjDT),
                              SuspDT = DataUtil.IntDateToDateTime(Result.TranscriptRow.SuspDT),
                              Result.TranscriptRow.TxnAMT,
                              Result.TranscriptRow.TxnNo,
                              BlankPK = (ttlist.Contains(Result.TranscriptRow.TranType) &&
                                    Result.TranscriptRow.SuspDT == 0 ? 1 : 0) != 0,
                              BadSDWarn = (Result.TranscriptRow.SuspDT > 0 && Result.TranscriptRow.SuspDT >= Result.TranscriptRow.AdjDT ? 1 : 0) != 0,
                              BlankTC = (Result.CodeDesc == "" ? 1 : 0) != 0,
                              BlankIP = (Result.TranscriptRow.TranType == 70 &&
                                    Result.TranscriptRow.SuspDT == 0 ? 1 : 0) != 0,
                              BlankDT = (Result.TranscriptRow.TxnDT == 0 ? 1 : 0) != 0,
                              OutOfRange = (((Result.TranscriptRow.TxnDT > 0 && !DataUtil.Between(Result.TranscriptRow.TxnDT, 19540101, 20990101)) ||
                                (Result.TranscriptRow.AdjDT > 0 && !DataUtil.Between(Result.TranscriptRow.AdjDT, 19540101, 20990101))) ||
                                (Result.TranscriptRow.SuspDT > 0 && !DataUtil.Between(Result.TranscriptRow.SuspDT, 19540101, 20990101)))
                          };    

            //Load the error list if any exist
            if (results.Count() > 0)
            {
                // The query is deferred, so Count and LINQToDataTable each run it again over the
                // same tables.
                using (WarnTranErrorsFrm errFrm = new WarnTranErrorsFrm(_IC))
                {
                    errFrm.ModNo = modno;                    
                    
                    TransData.TranErrorReportDataTable RD = new TransData.TranErrorReportDataTable();
                    using (LinqHelper LinqHelper = new LinqHelper())
                        RD.Merge(LinqHelper.LINQToDataTable(results));
                    // The tranErrors table holds only the reference number, description, type and
                    // three dates, copied row by row from the full report table.
                    TransData.tranErrorsDataTable txtErrs = new TransData.tranErrorsDataTable();
    
                    foreach (var row in RD)
                    {
                        TransData.tranErrorsRow re = txtErrs.NewtranErrorsRow();
                        re.RefNo = row.RefNo;
                        re.TCDesc = row.TCDesc;
                        re.TranType = row.TranTypeDesc;
                        re.TxnDT = row.TxnDate;
                        re.SuspDT = row.SuspDate;
                        re.AdjDT = row.AdjDate;
                        txtErrs.AddtranErrorsRow(re);
                    }

                    errFrm.TxnError = txtErrs;
                    errFrm.ErrorReport = RD;
                    errFrm.LoadErrors();
                    
                    errFrm.ShowDialog(_IC.MainFrm);

                    // Pending window messages are processed after the modal dialog closes and
                    // before its Ignore choice is read.
                    Application.DoEvents();
                    
                    if (errFrm.Ignore == false)
                        return true;
                }
            }
            return false;
        }


        private void SingleModule_Clicked(object sender)
        {
            // The cast throws InvalidCastException if sender is not a SingleModuleCtrl.
            SingleModuleCtrl SMC = (SingleModuleCtrl)sender;
        }
     }
}
