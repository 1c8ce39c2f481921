/*
 * Deletes one module, chosen by ModNo, from each per-file dataset held by the controls object,
 * then from the shared NetMods table. DeleteModule runs nine dataset helpers in a fixed order.
 * Each helper marks its set's existing changes accepted, deletes that module's rows, and saves the
 * set at once through UpdateDateSet, so steps that finished stay saved if a later step stops the
 * chain. A helper returns 86 when its dataset is not loaded, and that counts as success; any other
 * nonzero code ends the run. The outcome is left in ReturnCode and ClearResults, and each run ends
 * by matching the file's stored module count to the Module table.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.CodeDom.Compiler;
using TypedDataSets;


namespace InterestNet
{
    /// <summary>
    /// Callers set IC and ModNo, call DeleteModule, then read ReturnCode and ClearResults. Between
    /// calls the instance keeps only its fields.
    /// </summary>
    public sealed class DeleteModuleUtil : IDisposable
    {

        #region Private Declarations

        /// <summary>
        /// Set once by Dispose; there is nothing else to release, because the class only holds
        /// references to objects it does not own.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Application singleton, fetched at the start of DeleteModule. NetModsDelete reads and
        /// replaces its INLocalRW set, so that helper depends on DeleteModule having filled this
        /// field first.
        /// </summary>
        private InterestNetSingleton.IntNetAppObj _ind;
        /// <summary>
        /// Supplies every dataset, the current file id and data file path, and the owner window for
        /// error boxes. DeleteModule dereferences it on its first lookup, so it must be set before
        /// the call.
        /// </summary>
        private IntNetCtrls _IC;
        private int _modNo;
        /// <summary>
        /// 0 after a full run, 99 when no Module row has this ModNo, -1 when a helper's catch block
        /// ran, and otherwise the nonzero code a save returned.
        /// </summary>
        private int _returnCode;
        /// <summary>
        /// True when the current file had a NetMods row for this module at the start of
        /// DeleteModule, before that row is deleted as the last step.
        /// </summary>
        private bool _clearResults;

        #endregion


        #region IDisposable methods

        /// <summary>
        /// Standard dispose pattern; SuppressFinalize stops the finalizer from running again for an
        /// object that is already disposed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposing argument makes no difference here, because both paths only set the flag.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                disposed = true;
            }
        }

        /// <summary>
        /// Runs only when Dispose was never called, and then does the same thing as Dispose.
        /// </summary>
        ~DeleteModuleUtil()
        {
            Dispose(false);
        }

        #endregion


        #region Instance methods

        /// <summary>
        /// Must be assigned before DeleteModule. Every helper reads its dataset from this object at
        /// call time.
        /// </summary>
        public IntNetCtrls IC
        {
            get { return _IC; }
            set { _IC = value; }
        }


        /// <summary>
        /// Module number used in every ModNo= row filter and in both key lookups.
        /// </summary>
        public int ModNo
        {
            get { return _modNo; }
            set { _modNo = value; }
        }


        /// <summary>
        /// Read-only. Only DeleteModule writes it, and only on the paths described at its field.
        /// </summary>
        public int ReturnCode
        {
            get { return _returnCode; }
        }


        /// <summary>
        /// Read-only. DeleteModule resets it to false and sets it to true again only when a NetMods
        /// row exists.
        /// </summary>
        public bool ClearResults
        {
            get { return _clearResults; }
        }


        /// <summary>
        /// Calls the dataset helpers in order, stops at the first code other than 0 or 86, then
        /// always falls through to locReturn. There it syncs FileInfo.ModCount and saves the
        /// general set. Failures inside helpers appear to the user as message boxes and to the
        /// caller through ReturnCode; nothing is thrown on purpose.
        /// </summary>
        public void DeleteModule()
        {
            int ret = 0;
            // Each value is the code returned by one helper's catch block: ModuleDelete returns 1,
            // PenEstPayCorpDelete 2, and so on up to AcctAnalDelete 9. A save code that happens to
            // fall in this range is mapped to -1 in the same way.
            int[] originalTableErrors = { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
            _clearResults = false;
            // Fetched on each call because NetModsDelete works through this field.
            _ind = InterestNetSingleton.IntNetAppObj.Instance;

            // Primary key lookup on the Module table. When it fails, no dataset is touched, but
            // the jump still reaches the module count sync at locReturn.
            if (_IC.DMIModule.Module.FindByModNo(_modNo) == null)
            {
                _returnCode = 99;
                ret = _returnCode;
                goto locReturn;
            };

            // Checked before any deletion, because NetModsDelete removes this row at the end of a
            // successful chain.
            if (_ind.INLocalRW.NetMods.FindByIdentifierModNo(_IC.CurrentFileID, _modNo) != null)
            {
                _clearResults = true;
            };

            // Every step below is handled the same way. 0 and 86 move on. Codes 1 to 9 become -1.
            // Any other code is kept as is. The goto skips the remaining steps. For example, if
            // ProcDelete's catch returns 7, ReturnCode is -1 and QuickCalc, AcctAnal and NetMods
            // keep their rows; if its save returns 12, ReturnCode is 12.
            ret = ModuleDelete();
            switch (ret)  //ModuleDelete
            {
                case 0:
                case 86:
                    break;
                default:
                    if (originalTableErrors.Contains(ret))
                    {
                        _returnCode = -1;
                    }
                    else
                    {
                        _returnCode = ret;
                    }

                    goto locReturn;
            }

            // Runs only after the Module set and its tables have been saved, so a failure from
            // here on leaves the module already gone from that set.
            ret = PenEstPayCorpDelete();
            switch (ret)   //PenEstPayCorpDelete
            {
                case 0:
                case 86:
                    break;
                default:
                    if (originalTableErrors.Contains(ret))
                    {
                        _returnCode = -1;
                    }
                    else
                    {
                        _returnCode = ret;
                    }

                    goto locReturn;
            }

            // A throw inside this helper returns 3, which is reported as -1.
            ret = PenEstPayIndDelete();
            switch (ret)   //PenEstPayIndDelete
            {
                case 0:
                case 86:
                    break;
                default:
                    if (originalTableErrors.Contains(ret))
                    {
                        _returnCode = -1;
                    }
                    else
                    {
                        _returnCode = ret;
                    }

                    goto locReturn;
            }

            // A throw inside this helper returns 4, which is reported as -1.
            ret = PenFraudDelete();
            switch (ret)   //PenFraudDelete
            {
                case 0:
                case 86:
                    break;
                default:
                    if (originalTableErrors.Contains(ret))
                    {
                        _returnCode = -1;
                    }
                    else
                    {
                        _returnCode = ret;
                    }

                    goto locReturn;
            }

            // A throw inside this helper returns 5, which is reported as -1.
            ret = PenFTDDelete();
            switch (ret)   //PenFTDDelete
            {
                case 0:
                case 86:
                    break;
                default:
                    if (originalTableErrors.Contains(ret))
                    {
                        _returnCode = -1;
                    }
                    else
                    {
                        _returnCode = ret;
                    }

                    goto locReturn;
            }

            // A throw inside this helper returns 6, which is reported as -1.
            ret = PenFTFPDelete();
            switch (ret)   //PenFTFPDelete
            {
                case 0:
                case 86:
                    break;
                default:
                    if (originalTableErrors.Contains(ret))
                    {
                        _returnCode = -1;
                    }
                    else
                    {
                        _returnCode = ret;
                    }

                    goto locReturn;
            }

            // A throw inside this helper returns 7, which is reported as -1.
            ret = ProcDelete();
            switch (ret)   //ProcDelete
            {
                case 0:
                case 86:
                    break;
                default:
                    if (originalTableErrors.Contains(ret))
                    {
                        _returnCode = -1;
                    }
                    else
                    {
                        _returnCode = ret;
                    }

                    goto locReturn;
            }

            // A throw inside this helper returns 8, which is reported as -1.
            ret = QuickCalcDelete();
            switch (ret)   //QuickCalcDelete
            {
                case 0:
                case 86:
                    break;
                default:
                    if (originalTableErrors.Contains(ret))
                    {
                        _returnCode = -1;
                    }
                    else
                    {
                        _returnCode = ret;
                    }

                    goto locReturn;
            }

            // A throw inside this helper returns 9, which is reported as -1.
            ret = AcctAnalDelete();
            switch (ret)   //AcctAnalDelete
            {
                case 0:
                case 86:
                    break;
                default:
                    if (originalTableErrors.Contains(ret))
                    {
                        _returnCode = -1;
                    }
                    else
                    {
                        _returnCode = ret;
                    }

                    goto locReturn;
            }

            // Last step. NetModsDelete returns 0 both when it deletes and when there is no row,
            // and otherwise the Update code. Its default branch uses break instead of goto because
            // locReturn comes next.
            ret = NetModsDelete();
            switch (ret)   //NetModsDelete
            {
                case 0:
                case 86:
                    break;
                default:
                    if (originalTableErrors.Contains(ret))
                    {
                        _returnCode = -1;
                    }
                    else
                    {
                        _returnCode = ret;
                    }

                    break;
            }

         locReturn:
            if (ret == 0)
            {
                // After a full run, ret holds NetModsDelete's result, so 0 here records success.
                // After an early jump, ret is already nonzero, and the code set before the jump
                // stands. For example, a missing module leaves ret and ReturnCode at 99.
                _returnCode = ret;
            }

            // Takes the first FileInfo row. This runs after success, failure and the
            // missing-module case alike, so the stored count follows whatever deletions were made.
            dsGeneral.FileInfoRow drFileInfo = _IC.DMIGeneral.FileInfo[0];
            if (drFileInfo != null)
            {
                // The row is assigned only on a mismatch. When the count already agrees and no
                // other FileInfo edits are pending, GetChanges stays null and the save below is
                // skipped.
                if (drFileInfo.ModCount != _IC.DMIModule.Module.Count)
                {
                    drFileInfo.ModCount = _IC.DMIModule.Module.Count;
                }
                if (_IC.DMIGeneral.FileInfo.GetChanges() != null)
                {
                    DataSet dsMain = _IC.DMIGeneral;
                    DataSet dsODB = _IC.DMIGeneral;
                    // DMIGeneral is passed as both data sets. ret is reused here after ReturnCode
                    // has already been set, so a failure of this save is only shown to the user
                    // and does not change ReturnCode.
                    ret = DataVdb.vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref dsMain, ref dsODB);
                    if (ret != 0)
                    {
                        // Reports the code from the module count save. The caller can only learn
                        // of this failure through the message box.
                        DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "Error saving module count.  Error Code: " + ret.ToString() + "Please contact support.", "Conversion Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }


        #endregion


        #region Private methods

        /// <summary>
        /// Removes the current file's row for this module from the local NetMods table and writes
        /// that table to INLocalRW.dat under the system data folder. Returns 0 when there is no row
        /// or the write succeeds, or the nonzero Update code otherwise.
        /// </summary>
        private int NetModsDelete()
        {
            // The row is keyed by the pair of current file id and module number, so the same
            // module number under another file is not touched.
            if (_ind.INLocalRW.NetMods.FindByIdentifierModNo(_IC.CurrentFileID, _modNo) != null)
            {
                _ind.INLocalRW.NetMods.FindByIdentifierModNo(_IC.CurrentFileID, _modNo).Delete();
                // After the Delete above this is non-null, so the write runs whenever a row was
                // found.
                if (_ind.INLocalRW.NetMods.GetChanges() != null)
                {
                    // DataSet.Copy carries row states, so the copy still holds the row in Deleted
                    // state for UpdateIndexedTable to write. The live INLocalRW is replaced by
                    // this copy only after Update returns 0.
                    var newDataSet = (dsLocalRW)_ind.INLocalRW.Copy();
                    string[] parts = { "NetMods" };

                    int intRetVal = 0;
                    // Only the NetMods table is named for the update. The using block disposes the
                    // updater on the early return as well.
                    using (DataVdb.UpdateIndexedTable objTables = new DataVdb.UpdateIndexedTable(_ind.SysData + @"\INLocalRW.dat", newDataSet, "NetMods"))
                    {
                        // Both arguments are static values taken from vdbDataLayer, passed through
                        // unchanged.
                        intRetVal = objTables.Update(DataVdb.vdbDataLayer.IRPW, DataVdb.vdbDataLayer.OIRPW);
                        if (intRetVal != 0)
                        {
                            // An early return skips the replacement below, so the singleton's
                            // INLocalRW keeps its in-memory Deleted row pending.
                            return intRetVal;
                        }
                    }

                    //set local instance to save variables
                    _ind.INLocalRW = (dsLocalRW)newDataSet;
                }
            }

            // Unlike the dataset helpers, this method has no 86 case; a missing row counts as
            // success.
            return 0;
        }

        /// <summary>
        /// Returns 86 when the Module set is not loaded, 1 when a delete throws, or the result of a
        /// save. A failed save of pending edits is returned before anything is deleted.
        /// </summary>
        private int ModuleDelete()
        {
            if (_IC.DMIModule != null)
            {
                // Edits already pending in this set are saved first. Every change is then marked
                // accepted, so the save below sends only the deletes made here.
                if (_IC.DMIModule.HasChanges())
                {
                    int pendingRet = UpdateDateSet(_IC.DMIModule);
                    if (pendingRet != 0)
                    {
                        return pendingRet;
                    }
                }
                _IC.DMIModule.AcceptChanges();
                try
                {
                    // Select returns an array of the matching rows, so calling Delete inside the
                    // loop does not change the collection being enumerated. The filter is numeric,
                    // so a module with no rows just produces an empty array.
                    foreach (DataRow dr in _IC.DMIModule.PenaltySummary.Select("ModNo=" + _modNo.ToString()))
                    {
                        dsModule.PenaltySummaryRow drPenaltySummary = (dsModule.PenaltySummaryRow)dr;
                        drPenaltySummary.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIModule.SOLProfileTxns.Select("ModNo=" + _modNo.ToString()))
                    {
                        dsModule.SOLProfileTxnsRow drSolProfileTxns = (dsModule.SOLProfileTxnsRow)dr;
                        drSolProfileTxns.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIModule.SOLProfileExt.Select("ModNo=" + _modNo.ToString()))
                    {
                        dsModule.SOLProfileExtRow drSolProfileExt = (dsModule.SOLProfileExtRow)dr;
                        drSolProfileExt.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIModule.Transcript.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsModule.TranscriptRow drTranscript = (TypedDataSets.dsModule.TranscriptRow)dr;
                        drTranscript.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIModule.ModComm.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsModule.ModCommRow drModComm = (TypedDataSets.dsModule.ModCommRow)dr;
                        drModComm.Delete();
                    }
                    // Module rows are deleted last, after every other table in this set that is
                    // keyed by ModNo.
                    foreach (DataRow dr in _IC.DMIModule.Module.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsModule.ModuleRow drModule = (TypedDataSets.dsModule.ModuleRow)dr;
                        drModule.Delete();
                    }
                }
                catch (System.Exception ex)
                {
                    DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "An error occurred while deleting a module: " + ex.Message, "Delete Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Rows already marked deleted in this set before the throw stay marked in
                    // memory. They are not saved, because the method returns before UpdateDateSet.
                    return 1;
                }

                // Sends only the deletes made above, because the earlier AcceptChanges left them
                // as the set's only changes. The save code goes straight back to DeleteModule.
                return UpdateDateSet(_IC.DMIModule);
            }

            return 86;
        }

        /// <summary>
        /// Same pattern as ModuleDelete for the corporate estimated payment tables, with code 2 on
        /// a throw. Unlike ModuleDelete, pending edits are not saved first.
        /// </summary>
        private int PenEstPayCorpDelete()
        {
            if (_IC.DMIPenEstPayCorp != null)
            {
                // When that estimated payment form is open, not disposed, and has unsaved edits
                // enabled for saving, those edits are rolled back to their original values so they
                // are not written with the deletes.
                if (_IC.EstimatedPaymentParts124 != null && !_IC.EstimatedPaymentParts124.IsDisposed && _IC.EstimatedPaymentParts124.SaveEnabled)
                {
                    _IC.DMIPenEstPayCorp.RejectChanges();
                }

                // Marks whatever is left as accepted, so the change set saved below holds only the
                // deletes that follow.
                _IC.DMIPenEstPayCorp.AcceptChanges();
                try
                {
                    foreach (DataRow dr in _IC.DMIPenEstPayCorp.PenEstCorpCalc.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenEstPayCorp.PenEstCorpCalcRow drPenEstCorpCalc = (TypedDataSets.dsPenEstPayCorp.PenEstCorpCalcRow)dr;
                        drPenEstCorpCalc.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIPenEstPayCorp.PenEstCorpFuel.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenEstPayCorp.PenEstCorpFuelRow drPenEstCorpFuel = (TypedDataSets.dsPenEstPayCorp.PenEstCorpFuelRow)dr;
                        drPenEstCorpFuel.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIPenEstPayCorp.PenEstCorpPayments.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenEstPayCorp.PenEstCorpPaymentsRow drPenEstCorpPayments = (TypedDataSets.dsPenEstPayCorp.PenEstCorpPaymentsRow)dr;
                        drPenEstCorpPayments.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIPenEstPayCorp.PenEstCorpCredElec.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenEstPayCorp.PenEstCorpCredElecRow drPenEstCorpCredElec = (TypedDataSets.dsPenEstPayCorp.PenEstCorpCredElecRow)dr;
                        drPenEstCorpCredElec.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIPenEstPayCorp.PenEstCorpExistPen.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenEstPayCorp.PenEstCorpExistPenRow drPenEstCorpExistPen = (TypedDataSets.dsPenEstPayCorp.PenEstCorpExistPenRow)dr;
                        drPenEstCorpExistPen.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIPenEstPayCorp.PenEstCorpWith.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenEstPayCorp.PenEstCorpWithRow drPenEstCorpWith = (TypedDataSets.dsPenEstPayCorp.PenEstCorpWithRow)dr;
                        drPenEstCorpWith.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIPenEstPayCorp.PenEstCorpDisRelief.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenEstPayCorp.PenEstCorpDisReliefRow drPenEstCorpDisRelief = (TypedDataSets.dsPenEstPayCorp.PenEstCorpDisReliefRow)dr;
                        drPenEstCorpDisRelief.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIPenEstPayCorp.PenEstCorpSchedA.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenEstPayCorp.PenEstCorpSchedARow drPenEstCorpSchedA = (TypedDataSets.dsPenEstPayCorp.PenEstCorpSchedARow)dr;
                        drPenEstCorpSchedA.Delete();
                    }
                }
                catch (Exception ex)
                {
                    DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "An error occurred while deleting a module from Corporate Estimated Tax Penalty data: " + ex.Message, "Delete Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Code 2 is mapped to -1 by DeleteModule.
                    return 2;
                }

                // Saves this set against the current data file; a nonzero result stops the chain.
                return UpdateDateSet(_IC.DMIPenEstPayCorp);
            }

            return 86;
        }

        /// <summary>
        /// Individual estimated payment tables. Unlike the corporate helper, nothing is rolled back
        /// first: AcceptChanges keeps current in-memory values but clears their changed state, so
        /// only the deletes below are left as changes.
        /// </summary>
        private int PenEstPayIndDelete()
        {
            if (_IC.DMIPenEstPayInd != null)
            {
                _IC.DMIPenEstPayInd.AcceptChanges();
                try
                {
                    foreach (DataRow dr in _IC.DMIPenEstPayInd.PenEstIndCalc.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenEstPayInd.PenEstIndCalcRow drPenEstIndCalc = (TypedDataSets.dsPenEstPayInd.PenEstIndCalcRow)dr;
                        drPenEstIndCalc.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIPenEstPayInd.PenEstIndFuel.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenEstPayInd.PenEstIndFuelRow drPenEstIndFuel = (TypedDataSets.dsPenEstPayInd.PenEstIndFuelRow)dr;
                        drPenEstIndFuel.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIPenEstPayInd.PenEstIndPayments.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenEstPayInd.PenEstIndPaymentsRow drPenEstIndPayments = (TypedDataSets.dsPenEstPayInd.PenEstIndPaymentsRow)dr;
                        drPenEstIndPayments.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIPenEstPayInd.PenEstIndCredElec.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenEstPayInd.PenEstIndCredElecRow drPenEstIndCredElec = (TypedDataSets.dsPenEstPayInd.PenEstIndCredElecRow)dr;
                        drPenEstIndCredElec.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIPenEstPayInd.PenEstIndExistPen.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenEstPayInd.PenEstIndExistPenRow drPenEstIndExistPen = (TypedDataSets.dsPenEstPayInd.PenEstIndExistPenRow)dr;
                        drPenEstIndExistPen.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIPenEstPayInd.PenEstIndWith.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenEstPayInd.PenEstIndWithRow drPenEstIndWith = (TypedDataSets.dsPenEstPayInd.PenEstIndWithRow)dr;
                        drPenEstIndWith.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIPenEstPayInd.PenEstIndDisRelief.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenEstPayInd.PenEstIndDisReliefRow drPenEstIndDisRelief = (TypedDataSets.dsPenEstPayInd.PenEstIndDisReliefRow)dr;
                        drPenEstIndDisRelief.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIPenEstPayInd.PenEstIndSchedAI.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenEstPayInd.PenEstIndSchedAIRow drPenEstIndSchedAI = (TypedDataSets.dsPenEstPayInd.PenEstIndSchedAIRow)dr;
                        drPenEstIndSchedAI.Delete();
                    }
                }
                catch (Exception ex)
                {
                    DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "An error occurred while deleting a module from Individual Estimated Tax Penalty data: " + ex.Message, "Delete Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Code 3 is mapped to -1 by DeleteModule.
                    return 3;
                }

                return UpdateDateSet(_IC.DMIPenEstPayInd);
            }

            return 86;
        }

        /// <summary>
        /// Fraud penalty tables, same pattern; returns 86 when the set is not loaded and 4 when a
        /// delete throws.
        /// </summary>
        private int PenFraudDelete()
        {
            if (_IC.DMIPenFraud != null)
            {
                _IC.DMIPenFraud.AcceptChanges();
                try
                {
                    foreach (DataRow dr in _IC.DMIPenFraud.PenFraudCalc.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenFraud.PenFraudCalcRow drPenFraudCalc = (TypedDataSets.dsPenFraud.PenFraudCalcRow)dr;
                        drPenFraudCalc.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIPenFraud.PenFraudTaxAdj.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenFraud.PenFraudTaxAdjRow drPenFraudTaxAdj = (TypedDataSets.dsPenFraud.PenFraudTaxAdjRow)dr;
                        drPenFraudTaxAdj.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIPenFraud.PenFraudTotalTax.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenFraud.PenFraudTotalTaxRow drPenFraudTotalTax = (TypedDataSets.dsPenFraud.PenFraudTotalTaxRow)dr;
                        drPenFraudTotalTax.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIPenFraud.PenFraudIntComp.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenFraud.PenFraudIntCompRow drPenFraudIntComp = (TypedDataSets.dsPenFraud.PenFraudIntCompRow)dr;
                        drPenFraudIntComp.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIPenFraud.PenFraudExist.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenFraud.PenFraudExistRow drPenFraudExist = (TypedDataSets.dsPenFraud.PenFraudExistRow)dr;
                        drPenFraudExist.Delete();
                    }
                }
                catch (Exception ex)
                {
                    DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "An error occurred while deleting a module from Fraudulent Penalty data: " + ex.Message, "Delete Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Code 4 is mapped to -1 by DeleteModule.
                    return 4;
                }

                return UpdateDateSet(_IC.DMIPenFraud);
            }

            return 86;
        }

        /// <summary>
        /// Failure-to-deposit tables, same pattern; returns 86 when the set is not loaded and 5
        /// when a delete throws.
        /// </summary>
        private int PenFTDDelete()
        {
            if (_IC.DMIPenFTD != null)
            {
                _IC.DMIPenFTD.AcceptChanges();
                try
                {
                    foreach (DataRow dr in _IC.DMIPenFTD.PenFTDCalc.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenFTD.PenFTDCalcRow drPenFTDCalc = (TypedDataSets.dsPenFTD.PenFTDCalcRow)dr;
                        drPenFTDCalc.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIPenFTD.PenFTDNotice.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenFTD.PenFTDNoticeRow drPenFTDNotice = (TypedDataSets.dsPenFTD.PenFTDNoticeRow)dr;
                        drPenFTDNotice.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIPenFTD.PenFTDCredit.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenFTD.PenFTDCreditRow drPenFTDCredit = (TypedDataSets.dsPenFTD.PenFTDCreditRow)dr;
                        drPenFTDCredit.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIPenFTD.PenFTDLiability.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenFTD.PenFTDLiabilityRow drPenFTDLiability = (TypedDataSets.dsPenFTD.PenFTDLiabilityRow)dr;
                        drPenFTDLiability.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIPenFTD.PenFTDDesg.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenFTD.PenFTDDesgRow drPenFTDDesg = (TypedDataSets.dsPenFTD.PenFTDDesgRow)dr;
                        drPenFTDDesg.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIPenFTD.PenFTDFormDetail.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenFTD.PenFTDFormDetailRow drPenFTDFormDetail = (TypedDataSets.dsPenFTD.PenFTDFormDetailRow)dr;
                        drPenFTDFormDetail.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIPenFTD.PenFTDFormGeneral.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenFTD.PenFTDFormGeneralRow drPenFTDFormGeneral = (TypedDataSets.dsPenFTD.PenFTDFormGeneralRow)dr;
                        drPenFTDFormGeneral.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIPenFTD.PenFTDDesgLetter.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenFTD.PenFTDDesgLetterRow drPenFTDDesgLetter = (TypedDataSets.dsPenFTD.PenFTDDesgLetterRow)dr;
                        drPenFTDDesgLetter.Delete();
                    }
                }
                catch (Exception ex)
                {
                    DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "An error occurred while deleting a module from Failure To Deposit Penalty data: " + ex.Message, "Delete Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Code 5 is mapped to -1 by DeleteModule.
                    return 5;
                }

                return UpdateDateSet(_IC.DMIPenFTD);
            }

            return 86;
        }

        /// <summary>
        /// Failure-to-file tables, same pattern; returns 86 when the set is not loaded and 6 when a
        /// delete throws.
        /// </summary>
        private int PenFTFPDelete()
        {
            if (_IC.DMIPenFTFP != null)
            {
                _IC.DMIPenFTFP.AcceptChanges();
                try
                {
                    foreach (DataRow dr in _IC.DMIPenFTFP.PenFTFPCalc.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenFTFP.PenFTFPCalcRow drPenFTFPCalc = (TypedDataSets.dsPenFTFP.PenFTFPCalcRow)dr;
                        drPenFTFPCalc.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIPenFTFP.PenFTFPAssess.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenFTFP.PenFTFPAssessRow drPenFTFPAssess = (TypedDataSets.dsPenFTFP.PenFTFPAssessRow)dr;
                        drPenFTFPAssess.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIPenFTFP.PenFTFPPay.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenFTFP.PenFTFPPayRow drPenFTFPPay = (TypedDataSets.dsPenFTFP.PenFTFPPayRow)dr;
                        drPenFTFPPay.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIPenFTFP.PenFTFPExist.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenFTFP.PenFTFPExistRow drPenFTFPExist = (TypedDataSets.dsPenFTFP.PenFTFPExistRow)dr;
                        drPenFTFPExist.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIPenFTFP.PenFTFPNotice.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenFTFP.PenFTFPNoticeRow drPenFTFPNotice = (TypedDataSets.dsPenFTFP.PenFTFPNoticeRow)dr;
                        drPenFTFPNotice.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIPenFTFP.PenFTFPInstall.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenFTFP.PenFTFPInstallRow drPenFTFPInstall = (TypedDataSets.dsPenFTFP.PenFTFPInstallRow)dr;
                        drPenFTFPInstall.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIPenFTFP.PenFTFPBankrupt.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsPenFTFP.PenFTFPBankruptRow drPenFTFPBankrupt = (TypedDataSets.dsPenFTFP.PenFTFPBankruptRow)dr;
                        drPenFTFPBankrupt.Delete();
                    }
                }
                catch (Exception ex)
                {
                    DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "An error occurred while deleting a module from Failure To File Penalty data: " + ex.Message, "Delete Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Code 6 is mapped to -1 by DeleteModule.
                    return 6;
                }

                return UpdateDateSet(_IC.DMIPenFTFP);
            }

            return 86;
        }

        /// <summary>
        /// Processing tables, same pattern; returns 86 when the set is not loaded and 7 when a
        /// delete throws.
        /// </summary>
        private int ProcDelete()
        {
            if (_IC.DMIProc != null)
            {
                _IC.DMIProc.AcceptChanges();
                try
                {
                    foreach (DataRow dr in _IC.DMIProc.TranVal.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsProc.TranValRow drTranVal = (TypedDataSets.dsProc.TranValRow)dr;
                        drTranVal.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIProc.ModVal.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsProc.ModValRow drModVal = (TypedDataSets.dsProc.ModValRow)dr;
                        drModVal.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIProc.ModStatus.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsProc.ModStatusRow drModStatus = (TypedDataSets.dsProc.ModStatusRow)dr;
                        drModStatus.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIProc.ModNotice.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsProc.ModNoticeRow drModNotice = (TypedDataSets.dsProc.ModNoticeRow)dr;
                        drModNotice.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIProc.MFStat.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsProc.MFStatRow drMFStat = (TypedDataSets.dsProc.MFStatRow)dr;
                        drMFStat.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIProc.Abstract.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsProc.AbstractRow drAbstract = (TypedDataSets.dsProc.AbstractRow)dr;
                        drAbstract.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIProc.Liability.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsProc.LiabilityRow drLiability = (TypedDataSets.dsProc.LiabilityRow)dr;
                        drLiability.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIProc.Ret11Abstract.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsProc.Ret11AbstractRow drRet11Abstract = (TypedDataSets.dsProc.Ret11AbstractRow)dr;
                        drRet11Abstract.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIProc.StateRed.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsProc.StateRedRow drStateRed = (TypedDataSets.dsProc.StateRedRow)dr;
                        drStateRed.Delete();
                    }
                }
                catch (Exception ex)
                {
                    DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "An error occurred while deleting a module from Processing Information data: " + ex.Message, "Delete Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Code 7 is mapped to -1 by DeleteModule.
                    return 7;
                }

                return UpdateDateSet(_IC.DMIProc);
            }

            return 86;
        }

        /// <summary>
        /// Quick calc tables, same pattern. Header rows are deleted before detail rows, and the
        /// method returns 86 when the set is not loaded and 8 when a delete throws.
        /// </summary>
        private int QuickCalcDelete()
        {
            if (_IC.DMIQuickCalc != null)
            {
                _IC.DMIQuickCalc.AcceptChanges();
                try
                {
                    foreach (DataRow dr in _IC.DMIQuickCalc.QuickCalcsHdr.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsQuickCalc.QuickCalcsHdrRow drQuickCalcsHdr = (TypedDataSets.dsQuickCalc.QuickCalcsHdrRow)dr;
                        drQuickCalcsHdr.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIQuickCalc.QuickCalcsDet.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsQuickCalc.QuickCalcsDetRow drQuickCalcsDet = (TypedDataSets.dsQuickCalc.QuickCalcsDetRow)dr;
                        drQuickCalcsDet.Delete();
                    }
                }
                catch (Exception ex)
                {
                    DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "An error occurred while deleting a module from Quick Calcs data: " + ex.Message, "Delete Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Code 8 is mapped to -1 by DeleteModule.
                    return 8;
                }

                return UpdateDateSet(_IC.DMIQuickCalc);
            }

            return 86;
        }

        /// <summary>
        /// Account analysis tables, same pattern; returns 86 when the set is not loaded and 9 when
        /// a delete throws.
        /// </summary>
        private int AcctAnalDelete()
        {
            if (_IC.DMIAcctAnal != null)
            {
                _IC.DMIAcctAnal.AcceptChanges();
                try
                {
                    foreach (DataRow dr in _IC.DMIAcctAnal.PeriodList.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsAcctAnal.PeriodListRow drPeriodList = (TypedDataSets.dsAcctAnal.PeriodListRow)dr;
                        drPeriodList.Delete();
                    }
                    foreach (DataRow dr in _IC.DMIAcctAnal.ModuleTasks.Select("ModNo=" + _modNo.ToString()))
                    {
                        TypedDataSets.dsAcctAnal.ModuleTasksRow drModuleTasks = (TypedDataSets.dsAcctAnal.ModuleTasksRow)dr;
                        drModuleTasks.Delete();
                    }
                }
                catch (Exception ex)
                {
                    DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "An error occurred while deleting a module from Account Analysis data: " + ex.Message, "Delete Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Code 9 is mapped to -1 by DeleteModule.
                    return 9;
                }

                return UpdateDateSet(_IC.DMIAcctAnal);
            }

            return 86;
        }

        /// <summary>
        /// Shared save used by every dataset helper. It writes the given set to the current data
        /// file, always with DMIGeneral as the second set, and returns SaveDataChanges' code, which
        /// callers treat as success only when it is 0.
        /// </summary>
        private int UpdateDateSet(System.Data.DataSet ds)
        {
            // The ref parameters need variables. If SaveDataChanges reassigns them, only these
            // locals change, not the fields of _IC.
            DataSet dsMain = ds;
            DataSet dsODB = _IC.DMIGeneral;

            int intRetVal = 0;

            intRetVal = DataVdb.vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref dsMain, ref dsODB);
            return intRetVal;

        }

        #endregion

    }
}
