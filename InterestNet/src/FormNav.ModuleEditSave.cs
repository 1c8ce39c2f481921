/*
 * Validates the module edit form, writes its values to the open data file, and returns zero on
 * success or a nonzero status code otherwise. ModuleEdit_Save takes the active module number from
 * whichever parent control is current and rejects entries that are incomplete or duplicated. It
 * then follows one of three paths. Action "A" and action "C" build a new Module row under the
 * lowest free module number, and "C" also clones the source module's transcript, SOL profile,
 * penalty and related rows. Action "E" rewrites the existing row in place. Changes are staged in
 * the typed datasets held by _IC and pushed through DataVdb.vdbDataLayer, with the module dataset,
 * file info and custom interest tables saved last, before the controls are refreshed for the
 * resulting module number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DMICustomMessageBox;

namespace InterestNet
{
    public sealed partial class FormNav
    {
        /// <summary>
        /// Return codes: 100 means no taxpayer or period, 140 means a period was given for a type
        /// that takes none, and 141 means only half a period was given for type 1. 110 is a
        /// duplicate on "A"/"C", 120 a duplicate on "E", and 130 means the user cancelled the
        /// penalty-removal prompt. Any other nonzero value is passed up unchanged from the data
        /// layer.
        /// </summary>
        private int ModuleEdit_Save()
        {
            // Holds the status of the most recent data-layer call. It stays 0 unless a batch or
            // save call runs, and the final return hands back whatever the last call produced.
            int result = 0;

            // This is checked before the ToString call below, so a blank taxpayer selection
            // returns 100 instead of throwing.
            if (this._IC.ModuleEdit.cmbTaxpayer.SelectedValue == null)
                return 100;

            // The ID is trimmed, so surrounding spaces cannot create a different key in the
            // duplicate queries below.
            string sIDNo = this._IC.ModuleEdit.cmbTaxpayer.SelectedValue.ToString().Trim();
            // Year goes through Convert.ToInt32, so a null selection becomes 0 and is then judged
            // by the period rules below. Month and type use direct unboxing casts and need an int
            // selection.
            int iTaxYr = Convert.ToInt32(this._IC.ModuleEdit.cmbYear.SelectedValue);
            int iTaxMo = (int)this._IC.ModuleEdit.cmbMonth.SelectedValue;
            // The jurisdiction comes from the edit control rather than from a combo box, and on
            // "E" it is only written back when NewFile is set.
            int iJur = _IC.ModuleEdit.JurCD;
            int iTaxType = (int)_IC.ModuleEdit.cmbType.SelectedValue;
            string sDesc = _IC.ModuleEdit.txtDesc.Text.Trim();
            // Only "A", "C" and "E" lead to the duplicate checks and save branches. Any other
            // value skips them but still saves the datasets and refreshes the controls at the end.
            string sAction = _IC.ModuleEdit.Action.Trim();
            // This is the module the action works from: the row to change for "E", the source row
            // for "C", and for "A" the selected module whose TCList may be inherited. It stays 0
            // when the current parent matches none of the types below.
            int currModNo = 0;

            // Each parent type keeps its module selection in a different child control, so the
            // branch must match the parent actually shown. MultiModuleParent instead reads the
            // number held by the edit control itself.
            if (this.currentParent is SingleModuleParent)
            {
                currModNo = _IC.ParentSingleModule.ModSelection.SelectedModNo;
            }
            else if (this.currentParent is EstimatedPaymentParent)
            {
                currModNo = _IC.ParentEstimatedPayment.ModuleSelection.SelectedModNo;
            }
            else if (this.currentParent is FailureToDepositParent)
            {
                currModNo = _IC.ParentFailureToDeposit.penModSelect.SelectedModNo;
            }
            else if (this.currentParent is FTFPParentCtrl)
            {
                currModNo = _IC.ParentFailureToFilePay.penModSelect.SelectedModNo;
            }
            else if (this.currentParent is AccuracyRelatedParent)
            {
                currModNo = _IC.ParentAccuracyRelated.penModSelect.SelectedModNo;
            }
            else if (this.currentParent is MultiModuleParent)
            {
                currModNo = _IC.ModuleEdit.SelectedMod;
            }

            int iModStatus = _IC.ModuleEdit.GetSetModStatus(false, 0);
            int iTxnSOL = _IC.ModuleEdit.TxnSOL;
            // iModNo starts as the current module so that "E" refreshes the same module at the
            // end. "A" and "C" overwrite it with the newly assigned number.
            int iModNo = currModNo;
            // dr is null when currModNo is 0 or no row has that number. The "C" and "E" paths read
            // dr without a null check, so they depend on a valid selected module.
            TypedDataSets.dsModule.ModuleRow dr = _IC.DMIModule.Module.FindByModNo(currModNo);

            // This also catches a selection whose value is only whitespace, because the ID was
            // trimmed above.
            if (sIDNo.Length == 0)
            {
                return 100;
            }

            // A zero year or month is allowed only for tax types 1, 52, 77, 78 and 53. For
            // example, type 52 with both zero passes, while any other type with month 0 returns
            // 100.
            if (iTaxMo == 0 || iTaxYr == 0)
            {
                if (!DataUtil.InList(iTaxType, 1, 52, 77, 78, 53))
                    return 100;
            }

            // Types 52, 77, 78 and 53 must have no period at all; for example, type 77 with a
            // nonzero year returns 140.
            if (DataUtil.InList(iTaxType, 52, 77, 78, 53))
            {
                if (iTaxYr != 0 || iTaxMo != 0)
                {
                    return 140;
                }
            }

            // Type 1 may have a full period or none, but not half of one. A year with month 0, or
            // a month with year 0, returns 141.
            if (DataUtil.InList(iTaxType, 1))
            {
                if ((iTaxYr != 0 && iTaxMo == 0) || (iTaxYr == 0 && iTaxMo != 0))
                {
                    return 141;
                }
            }

            //check for duplicate modules
            if (sAction == "A" || sAction == "C")
            {
                // The "A"/"C" lookup matches the full key of jurisdiction, ID, type, year, month
                // and description without excluding any module number. On "C" the source module
                // itself therefore matches when none of those fields changed, and the copy is
                // refused with 110. Single quotes in the description are doubled so the filter
                // expression parses, and only current rows count.
                DataRow[] rows = this._IC.DMIModule.Module.Select("JurCD = " + iJur + " AND IDNo = '" + sIDNo + "' AND TaxType = " + iTaxType + " AND TaxYear = " + iTaxYr.ToString().PadLeft(4, '0') + " AND TaxMonth = " + iTaxMo.ToString().PadLeft(4, '0') + " AND ModDesc = '" + sDesc.Replace("'", "''") + "'", "", DataViewRowState.CurrentRows);

                if (rows.Length > 0)
                {
                    return 110;
                }
            }

            if (sAction == "E")
            {
                // On "E" the module being edited is excluded by ModNo, so saving it unchanged is
                // not a duplicate. Another module with the same key returns 120. Year and month
                // are not padded in this query.
                DataRow[] rows = this._IC.DMIModule.Module.Select("JurCD = " + iJur + " AND IDNo = '" + sIDNo + "' AND TaxType = " + iTaxType + " AND TaxYear = " + iTaxYr + " AND TaxMonth = " + iTaxMo + " AND ModDesc = '" + sDesc.Replace("'", "''") + "' AND ModNo <> " + currModNo, "", DataViewRowState.CurrentRows);

                if (rows.Length > 0)
                {
                    return 120;
                }
            }

            //check mod for penalty data conflict
            //if conflict, ask to delete penalty data entries for this module
            bool removePenalties = false;
            // Only a change of tax type, year or month triggers the penalty prompt. dr still holds
            // the stored values at this point, so the comparison is against what was saved.
            if (sAction == "E" || sAction == "C")
            {
                if (dr.TaxType != iTaxType || dr.TaxYear != iTaxYr || dr.TaxMonth != iTaxMo)
                {
                    // If the module has no PenaltySummary rows, there is nothing to remove and no
                    // prompt is shown.
                    DataRow[] rows = this._IC.DMIModule.PenaltySummary.Select("ModNo = " + currModNo, "", DataViewRowState.CurrentRows);

                    if (rows.Length > 0)
                    {
                        // The prompt offers OK or Cancel, and only Cancel stops the save.
                        DialogResult dr2 = DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm, "Changing the tax period or tax type of the module mandates that ALL penalty data be removed from the module.  Click OK to accept this or CANCEL to return without saving the changes.", "Module Parameters Changed", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

                        // Despite the indentation, each else binds to the nearest if. Cancel
                        // returns 130. For "C" only removePenalties is set, so the copy leaves
                        // penalty data out while the source keeps it. The braced block below runs
                        // only for "E" and deletes the penalty data from the module itself.
                        if (dr2 == DialogResult.Cancel)
                            return 130;
                        else
                            if (sAction == "C")
                            removePenalties = true;
                        else
                        {
                            // Gathers each penalty dataset that had rows deleted, once apiece, so
                            // each is written a single time even when several summary rows lead to
                            // the same dataset.
                            List<DataSet> saveDS = new List<DataSet>();

                            foreach (DataRow row in rows)
                            {
                                TypedDataSets.dsModule.PenaltySummaryRow psRow = (TypedDataSets.dsModule.PenaltySummaryRow)row;

                                // PenNo selects the dataset holding the detail rows: 104001-104003
                                // go to DMIPenFTD, 101001 to DMIPenEstPayCorp, 101002 to
                                // DMIPenEstPayInd, 102001 and 103001-103005 to DMIPenFraud, and
                                // 100001-100003 to DMIPenFTFP. A summary row with any other number
                                // is deleted without touching a detail dataset.
                                if (psRow.PenNo == 104001 || psRow.PenNo == 104002 || psRow.PenNo == 104003)
                                {
                                    // A dataset that is null is skipped, but its summary row is
                                    // still deleted below.
                                    if (this._IC.DMIPenFTD != null)
                                    {
                                        foreach (DataTable table in this._IC.DMIPenFTD.Tables)
                                        {
                                            bool wasChanged = false;

                                            // Select returns an array snapshot, so deleting rows
                                            // inside the loop does not disturb the iteration.
                                            // Every table in the dataset must carry an int ModNo
                                            // column for the cast to succeed.
                                            foreach (DataRow trow in table.Select("", "", DataViewRowState.CurrentRows))
                                            {
                                                if (trow.RowState != DataRowState.Deleted && (int)trow["ModNo"] == currModNo)
                                                {
                                                    // Delete marks the row, which stays in the table as
                                                    // a pending change for the batch save below.
                                                    trow.Delete();
                                                    wasChanged = true;
                                                }
                                            }

                                            if (wasChanged && !saveDS.Contains(this._IC.DMIPenFTD))
                                                saveDS.Add(this._IC.DMIPenFTD);
                                        }
                                    }
                                }
                                else if (psRow.PenNo == 101001)
                                {
                                    if (this._IC.DMIPenEstPayCorp != null)
                                    {
                                        // When the estimated-payment control exists and is not
                                        // disposed, its LastModule field is set to 0 before this
                                        // module's rows are removed.
                                        if (this._IC.EstimatedPaymentParts124 != null && this._IC.EstimatedPaymentParts124.IsDisposed == false)
                                        {
                                            this._IC.EstimatedPaymentParts124._epss.LastModule = 0;
                                        }

                                        foreach (DataTable table in this._IC.DMIPenEstPayCorp.Tables)
                                        {
                                            bool wasChanged = false;

                                            foreach (DataRow trow in table.Select("", "", DataViewRowState.CurrentRows))
                                            {
                                                if (trow.RowState != DataRowState.Deleted && (int)trow["ModNo"] == currModNo)
                                                {
                                                    trow.Delete();
                                                    wasChanged = true;
                                                }
                                            }

                                            if (wasChanged && !saveDS.Contains(this._IC.DMIPenEstPayCorp))
                                                saveDS.Add(this._IC.DMIPenEstPayCorp);
                                        }
                                    }
                                }
                                else if (psRow.PenNo == 101002)
                                {
                                    if (this._IC.DMIPenEstPayInd != null)
                                    {
                                        if (this._IC.EstimatedPaymentParts124 != null && this._IC.EstimatedPaymentParts124.IsDisposed == false)
                                        {
                                            this._IC.EstimatedPaymentParts124._epss.LastModule = 0;
                                        }

                                        foreach (DataTable table in this._IC.DMIPenEstPayInd.Tables)
                                        {
                                            bool wasChanged = false;

                                            foreach (DataRow trow in table.Select("", "", DataViewRowState.CurrentRows))
                                            {
                                                if (trow.RowState != DataRowState.Deleted && (int)trow["ModNo"] == currModNo)
                                                {
                                                    trow.Delete();
                                                    wasChanged = true;
                                                }
                                            }

                                            if (wasChanged && !saveDS.Contains(this._IC.DMIPenEstPayInd))
                                                saveDS.Add(this._IC.DMIPenEstPayInd);
                                        }
                                    }
                                }
                                else if (psRow.PenNo == 102001 || psRow.PenNo == 103001 || psRow.PenNo == 103002 || psRow.PenNo == 103003 || psRow.PenNo == 103004 || psRow.PenNo == 103005)
                                {
                                    if (this._IC.DMIPenFraud != null)
                                    {
                                        foreach (DataTable table in this._IC.DMIPenFraud.Tables)
                                        {
                                            bool wasChanged = false;

                                            foreach (DataRow trow in table.Select("", "", DataViewRowState.CurrentRows))
                                            {
                                                if (trow.RowState != DataRowState.Deleted && (int)trow["ModNo"] == currModNo)
                                                {
                                                    trow.Delete();
                                                    wasChanged = true;
                                                }
                                            }

                                            if (wasChanged && !saveDS.Contains(this._IC.DMIPenFraud))
                                                saveDS.Add(this._IC.DMIPenFraud);
                                        }
                                    }
                                }
                                else if(psRow.PenNo == 100001 || psRow.PenNo == 100002 || psRow.PenNo == 100003)
                                {
                                    if (this._IC.DMIPenFTFP != null)
                                    {
                                        foreach (DataTable table in this._IC.DMIPenFTFP.Tables)
                                        {
                                            bool wasChanged = false;

                                            foreach (DataRow trow in table.Select("", "", DataViewRowState.CurrentRows))
                                            {
                                                if (trow.RowState != DataRowState.Deleted && (int)trow["ModNo"] == currModNo)
                                                {
                                                    trow.Delete();
                                                    wasChanged = true;
                                                }
                                            }

                                            if (wasChanged && !saveDS.Contains(this._IC.DMIPenFTFP))
                                                saveDS.Add(this._IC.DMIPenFTFP);
                                        }
                                    }
                                }

                                // The summary row lives in DMIModule, which is saved with the rest
                                // of the module dataset at the end of the method rather than in
                                // the batch below.
                                psRow.Delete();
                            }

                            // saveGen is true exactly when saveDS is non-empty, because only
                            // non-null datasets are ever added to it.
                            bool saveGen = false;
                            foreach (DataSet ds in saveDS)
                            {
                                if (ds != null)
                                {
                                    saveGen = true;
                                    break;
                                }
                            }

                            if (saveGen)
                            {
                                // The batch is opened only when some penalty dataset changed. A
                                // nonzero status from open, save or close ends the whole method
                                // with that code.
                                DataVdb.vdbDataLayer.ReadOnly = false;
                                result = DataVdb.vdbDataLayer.OpenVDBBatch(_IC.CurrentDataFile.FilePath);
                                if (result != 0) return result;

                                // The same general dataset instance is passed by reference with
                                // every save in this batch.
                                DataSet addGeneral = _IC.DMIGeneral;

                                foreach(DataSet ds in saveDS)
                                {
                                    if(ds != null)
                                    {
                                        DataSet sendDS = ds;
                                        result = DataVdb.vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref sendDS, ref addGeneral);
                                        if (result != 0) return result;
                                    }
                                }

                                result = DataVdb.vdbDataLayer.CloseVDBBatch();
                                if (result != 0) return result;
                            }
                        }
                    }
                }
            }

            bool badData1 = false;
            bool badData2 = false;
            bool resetResults = false;

            // Comment text is taken only from the comment boxes that are visible. A hidden box
            // contributes nothing on "A"/"C" and an empty string on "E".
            badData1 = this._IC.ModuleEdit.rtbComments.Visible;
            badData2 = this._IC.ModuleEdit.rtbInternalComments.Visible;

            //save everything
            if (sAction == "A" || sAction == "C")
            {
                // Finds the lowest unused module number by probing upward from 1. With modules 1,
                // 2 and 4 present, the new module gets 3, so gaps in the numbering are reused.
                iModNo = 1;

                while (true)
                {
                    TypedDataSets.dsModule.ModuleRow row = this._IC.DMIModule.Module.FindByModNo(iModNo);

                    if (row == null)
                        break;

                    iModNo++;
                }

                // TCList for the new row. "C" keeps the source's value unless the source is
                // jurisdiction 1 with TCList 1 and the convert box is ticked; that forces 0 and
                // also triggers code conversion further down. "A" uses 0 outside jurisdiction 1.
                int TCList = 0;

                if (sAction == "C")
                {
                    if (dr.JurCD == 1 && dr.TCList == 1 && _IC.ModuleEdit.cbConvertTranCodes.Checked)
                    {
                        TCList = 0;
                    }
                    else
                    {
                        TCList = dr.TCList;
                    }
                }
                else 
                {
                    if (iJur == 1)
                    {
                        if (currModNo == 0)
                        {
                            // With no module selected, TCList is 0 when the application's NVersion
                            // is 3, 5 or 7, and 1 otherwise.
                            TCList = (InterestNetSingleton.IntNetAppObj.Instance.NVersion == 3 || InterestNetSingleton.IntNetAppObj.Instance.NVersion == 5 || InterestNetSingleton.IntNetAppObj.Instance.NVersion == 7) ? 0 : 1;
                        }
                        else if (dr != null && dr.JurCD == 1)
                        {
                            // Adding next to a selected jurisdiction-1 module inherits that
                            // module's TCList, except that a ticked convert box turns 1 into 0.
                            // For example, a source with TCList 1 gives 0 with the box ticked and
                            // 1 with it unticked.
                            TCList = (this._IC.ModuleEdit.cbConvertTranCodes.Checked && dr.TCList == 1) ? 0 : dr.TCList;
                        }
                        else
                        {
                            // The same NVersion rule applies when no row was found for the
                            // selected number or that row belongs to another jurisdiction.
                            TCList = (InterestNetSingleton.IntNetAppObj.Instance.NVersion == 3 || InterestNetSingleton.IntNetAppObj.Instance.NVersion == 5 || InterestNetSingleton.IntNetAppObj.Instance.NVersion == 7) ? 0 : 1;
                        }
                    }
                    else
                    {
                        TCList = 0;
                    }
                }

                // The new row takes its values from the form. When the GATT or LCU option is off,
                // the related fields get fixed defaults instead of form values.
                TypedDataSets.dsModule.ModuleRow dr2 = _IC.DMIModule.Module.NewModuleRow();
                dr2.ModNo = iModNo;
                dr2.JurCD = iJur;
                dr2.IDNo = sIDNo;
                dr2.TaxType = iTaxType;
                dr2.TaxYear = iTaxYr;
                dr2.TaxMonth = iTaxMo;
                dr2.ModStatus = iModStatus;
                dr2.ViewSel = 1;

                dr2.IntNo = (int)_IC.ModuleEdit.cmbIntTbls.SelectedValue;
                dr2.DataSrc = 0;
                dr2.ModDesc = sDesc;
                dr2.TCList = TCList;
                dr2.TCConverted = 0;
                dr2.GattOn = _IC.ModuleEdit.cbGATT.Checked ? 1 : 0;
                // CheckForValidDate is called twice, once to test for a positive result and once
                // to get the value. A non-positive result, or GATT being off, stores the default
                // date.
                dr2.GattDT = dr2.GattOn == 1 && _IC.ModuleEdit.CheckForValidDate(_IC.ModuleEdit.mskGATTDate.Text) > 0 ? _IC.ModuleEdit.CheckForValidDate(_IC.ModuleEdit.mskGATTDate.Text) : 19950101;
                // When GATT is on, the amount comes from the first row of DTHotGattAmts, which
                // must exist and hold a double; otherwise 10000.00 is stored.
                dr2.GattAmount = dr2.GattOn == 1 ? (double)_IC.ModuleEdit.DTHotGattAmts.Rows[0]["GattAMT"] : 10000.00;
                dr2.HotOn = _IC.ModuleEdit.cbLCU.Checked ? 1 : 0;
                // With LCU off or no valid date, the default depends on jurisdiction: codes 7 and
                // 4 each have their own date, and every other code shares a third.
                dr2.HotDT = dr2.HotOn == 1 && _IC.ModuleEdit.CheckForValidDate(_IC.ModuleEdit.mskLCUDate.Text) > 0 ? _IC.ModuleEdit.CheckForValidDate(_IC.ModuleEdit.mskLCUDate.Text) : (iJur == 7 ? 19920101 : (iJur == 4 ? 19990216 : 19910101));
                dr2.HotAmount = dr2.HotOn == 1 ? (double)_IC.ModuleEdit.DTHotGattAmts.Rows[0]["HotAMT"] : 100000.00;
                dr2.GattMeth = dr2.GattOn == 1 ? (int)_IC.ModuleEdit.cmbGATTMeth.SelectedValue : 1;
                dr2.HotMeth = dr2.HotOn == 1 ? (int)_IC.ModuleEdit.cmbLCUmeth.SelectedValue : 3;
                // The reset flag and second LCU date are kept only while LCU is on and the reset
                // box is ticked; otherwise both are 0.
                dr2.ResetHot = (dr2.HotOn == 1 && _IC.ModuleEdit.cbResetLCU.Checked) ? 1 : 0;
                dr2.Hot2DT = (dr2.HotOn == 1 && _IC.ModuleEdit.cbResetLCU.Checked && _IC.ModuleEdit.CheckForValidDate(_IC.ModuleEdit.mskLCUDate2.Text) > 0) ? _IC.ModuleEdit.CheckForValidDate(_IC.ModuleEdit.mskLCUDate2.Text) : 0;
                // The over and under start dates have a floor. When the "all dates" box is ticked,
                // or the entered date checks to anything below the floor, the floor value is
                // stored.
                dr2.NetOverDT = _IC.ModuleEdit.cbAllDateOver.Checked || _IC.ModuleEdit.CheckForValidDate(_IC.ModuleEdit.mskStartDateOver.Text) < 19540101 ? 19540101 : _IC.ModuleEdit.CheckForValidDate(_IC.ModuleEdit.mskStartDateOver.Text);
                dr2.NetUnderDT = _IC.ModuleEdit.cbAllDateUnd.Checked || _IC.ModuleEdit.CheckForValidDate(_IC.ModuleEdit.mskStartDateUnder.Text) < 19540101 ? 19540101 : _IC.ModuleEdit.CheckForValidDate(_IC.ModuleEdit.mskStartDateUnder.Text);
                // The court date is kept only while its masked box is visible and checks to a
                // positive value; otherwise 0 is stored.
                dr2.OtherDT = (_IC.ModuleEdit.mskCourtDT.Visible && _IC.ModuleEdit.CheckForValidDate(_IC.ModuleEdit.mskCourtDT.Text) > 0) ? _IC.ModuleEdit.CheckForValidDate(_IC.ModuleEdit.mskCourtDT.Text) : 0;
                dr2.TxnSOL = iTxnSOL;

                // For "C", changeAlloc records whether the GATT method differs from the source
                // module. When it does, copied transcript rows with a nonzero ReduceGATT go
                // through ChangeTranType below. "A" leaves changeAlloc false.
                bool changeAlloc = false;
                if (sAction == "C")
                {
                    changeAlloc = dr.GattMeth != dr2.GattMeth;
                }

                int newGattMeth = dr2.GattMeth;

                // A new module under "A" starts with "Unknown" status, "n/a" claim fields and zero
                // dates and balances. "C" carries over the source's status, dates, balances and
                // claim fields unchanged.
                if (sAction == "A")
                {
                    dr2.TaxStatus = "Unknown";
                    dr2.ASED = 0;
                    dr2.RDD = 0;
                    dr2.AAReviewDT = 0;
                    dr2.ArchiveStatus = 0;
                    dr2.NetPotUnder = 0.00;
                    dr2.NetPotOver = 0.00;
                    dr2.ComputedBal = 0.00;
                    dr2.LastRunDT = 0;
                    dr2.ClaimDT = 0;
                    dr2.ClaimOf = "n/a";
                    dr2.ClaimAllowedDT = 0;
                    dr2.ClaimStatus = "n/a";
                    dr2.IRSTaxStatus = "";

                    // A file whose nVersion is 0 is raised to 8 when the application's NVersion is
                    // positive and the new module uses TCList 0. A file already at another version
                    // is left as it is.
                    if (this._IC.DMIGeneral.FileInfo[0].nVersion == 0 && this._ind.NVersion > 0 && TCList == 0)
                        this._IC.DMIGeneral.FileInfo[0].nVersion = 8;
                }
                else
                {
                    dr2.TaxStatus = dr.TaxStatus;
                    dr2.ASED = dr.ASED;
                    dr2.RDD = dr.RDD;
                    dr2.AAReviewDT = dr.AAReviewDT;
                    dr2.ArchiveStatus = dr.ArchiveStatus;
                    dr2.NetPotUnder = dr.NetPotUnder;
                    dr2.NetPotOver = dr.NetPotOver;
                    dr2.ComputedBal = dr.ComputedBal;
                    dr2.LastRunDT = dr.LastRunDT;
                    dr2.ClaimDT = dr.ClaimDT;
                    dr2.ClaimOf = dr.ClaimOf;
                    dr2.ClaimAllowedDT = dr.ClaimAllowedDT;
                    dr2.ClaimStatus = dr.ClaimStatus;
                    dr2.IRSTaxStatus = dr.IRSTaxStatus;
                }

                // The row is only staged here; it reaches the file when DMIModule is saved near
                // the end.
                this._IC.DMIModule.Module.Rows.Add(dr2);

                // A comment row is written only when a visible box holds non-blank text. The part
                // from a hidden box is stored as an empty string.
                if ((badData1 && this._IC.ModuleEdit.rtbComments.Text.Trim().Length > 0) || (badData2 && this._IC.ModuleEdit.rtbInternalComments.Text.Trim().Length > 0))
                {
                    TypedDataSets.dsModule.ModCommRow bdr = _IC.DMIModule.ModComm.NewModCommRow();

                    bdr.ModNo = iModNo;
                    bdr.ExternalComm = badData1 ? this._IC.ModuleEdit.rtbComments.Text.Trim() : "";
                    bdr.InternalComm = badData2 ? this._IC.ModuleEdit.rtbInternalComments.Text.Trim() : "";

                    this._IC.DMIModule.ModComm.Rows.Add(bdr);
                }

                //check to see if we need to add an interest table -- detect user added tables
                if ((int)_IC.ModuleEdit.cmbIntTbls.SelectedValue >= 100000)
                {
                    // The file's custom-interest dataset is created on first use.
                    if (this._IC.DMICustInt == null)
                        this._IC.DMICustInt = new TypedDataSets.CustInt();

                    var custRow = this._IC.DMICustInt.DecIntTbls.FindByIntNo((int)_IC.ModuleEdit.cmbIntTbls.SelectedValue);
                    // If the file already holds this table, no copy is made, so several modules
                    // can share one copy.
                    if (custRow == null)
                    {
                        // The source is the application's CustInt in _ind. If the number is not
                        // found there, nothing is copied, but nVersion may still be raised below.
                        var sourceRow = _ind.CustInt.DecIntTbls.FindByIntNo((int)_IC.ModuleEdit.cmbIntTbls.SelectedValue);
                        if (sourceRow != null)
                        {
                            //copy data
                            var newRow = this._IC.DMICustInt.DecIntTbls.NewDecIntTblsRow();
                            newRow.JurCD = sourceRow.JurCD;
                            newRow.IntNo = sourceRow.IntNo;
                            newRow.HdrUnd = sourceRow.HdrUnd;
                            newRow.HdrLCU = sourceRow.HdrLCU;
                            newRow.HdrOvr = sourceRow.HdrOvr;
                            newRow.HdrGATT = sourceRow.HdrGATT;
                            newRow.CalcOff = sourceRow.CalcOff;
                            newRow.Diff1 = sourceRow.Diff1;
                            newRow.Diff2 = sourceRow.Diff2;
                            newRow.Diff3 = sourceRow.Diff3;
                            newRow.Diff4 = sourceRow.Diff4;
                            newRow.ByQtr = sourceRow.ByQtr;
                            newRow.sDesc = sourceRow.sDesc;
                            newRow.Comm = sourceRow.Comm;
                            newRow.SpecCDs = sourceRow.SpecCDs;
                            newRow.IntFileDate = sourceRow.IntFileDate;
                            newRow.IntFileTime = sourceRow.IntFileTime;
                            this._IC.DMICustInt.DecIntTbls.AddDecIntTblsRow(newRow);

                            // Rate rows are read in BegDate order and copied field by field. Each
                            // source column must hold the exact boxed type, int or double, that
                            // its cast expects.
                            DataRow[] srcRates = this._ind.CustInt.InterestTbls.Select("IntNo = " + _IC.ModuleEdit.cmbIntTbls.SelectedValue.ToString(), "BegDate", DataViewRowState.CurrentRows);
                            foreach (DataRow drSrc in srcRates)
                            {
                                var ratesRow = this._IC.DMICustInt.InterestTbls.NewInterestTblsRow();
                                ratesRow.IntNo = (int)drSrc["IntNo"];
                                ratesRow.BegDate = (int)drSrc["BegDate"];
                                ratesRow.EndDate = (int)drSrc["EndDate"];
                                ratesRow.Est = (int)drSrc["Est"];
                                ratesRow.RUnder = (double)drSrc["RUnder"];
                                ratesRow.RLCU = (double)drSrc["RLCU"];
                                ratesRow.ROver = (double)drSrc["ROver"];
                                ratesRow.RGATT = (double)drSrc["RGATT"];
                                ratesRow.CompCD = (int)drSrc["CompCD"];
                                ratesRow.DaysCD = (int)drSrc["DaysCD"];
                                ratesRow.CompOP = (int)drSrc["CompOP"];
                                this._IC.DMICustInt.InterestTbls.AddInterestTblsRow(ratesRow);
                            }
                        }
                    }

                    // Using a custom table also raises a version-0 file to 8 when the
                    // application's NVersion is positive.
                    if (this._IC.DMIGeneral.FileInfo[0].nVersion == 0 && this._ind.NVersion > 0)
                        this._IC.DMIGeneral.FileInfo[0].nVersion = 8;
                }

                //get transcript entry records, add penalty summary records and change the module nos to the newly created one
                //if necessary, convert tran codes to v8 from v7
                if (sAction == "C")
                {
                    // Conversion applies only to a jurisdiction-1 source with TCList 1 and the
                    // convert box ticked. This is the same test that set the new row's TCList to 0
                    // above, so the codes and the flag change together.
                    bool convertTCs = false;

                    if (dr.JurCD == 1 && dr.TCList == 1 && _IC.ModuleEdit.cbConvertTranCodes.Checked)
                    {
                        convertTCs = true;
                    }

                    // Every current transcript row of the source is duplicated under the new
                    // number, and the source rows stay as they were.
                    DataRow[] rows = this._IC.DMIModule.Transcript.Select("ModNo = " + currModNo, "", DataViewRowState.CurrentRows);

                    foreach (DataRow row in rows)
                    {
                        TypedDataSets.dsModule.TranscriptRow dr3 = _IC.DMIModule.Transcript.NewTranscriptRow();

                        // Columns are copied generically over the table schema, so every column
                        // carries over; only ModNo and TranCD are handled specially.
                        foreach (DataColumn dc in this._IC.DMIModule.Transcript.Columns)
                        {
                            if (dc.ColumnName.ToUpper() == "MODNO")
                            {
                                dr3[dc] = iModNo;
                            }
                            else if (dc.ColumnName.ToUpper() == "TRANCD")
                            {
                                if (convertTCs)
                                {
                                    // A code with a matching ShortCD in TCShortLong is replaced by
                                    // that row's LongCD. A code with no row in that table is
                                    // copied unchanged.
                                    DataRow[] rows2 = _ind.StaticINData.TCShortLong.Select("ShortCD = " + row[dc].ToString(), "", DataViewRowState.CurrentRows);
                                    if (rows2.Length > 0)
                                    {
                                        dr3[dc] = (int)rows2[0]["LongCD"];
                                    }
                                    else
                                    {
                                        dr3[dc] = row[dc];
                                    }
                                }
                                else
                                {
                                    dr3[dc] = row[dc];
                                }
                            }
                            else
                            {
                                dr3[dc] = row[dc];
                            }
                        }

                        //udpate the filedata to v8 if no other version was used -- much easier 
                        if (convertTCs && this._IC.DMIGeneral.FileInfo[0].nVersion == 0 && this._ind.NVersion > 0)
                            this._IC.DMIGeneral.FileInfo[0].nVersion = 8;

                        // The ReduceGATT test reads the source row. Matching copies are passed to
                        // ChangeTranType with the new method before they are added.
                        if (changeAlloc && (int)row["ReduceGATT"] != 0)
                        {
                            ChangeTranType(ref dr3, newGattMeth);
                        }

                        this._IC.DMIModule.Transcript.Rows.Add(dr3);
                    }

                    //get new rows from solprofileext
                    rows = this._IC.DMIModule.SOLProfileExt.Select("ModNo = " + currModNo, "", DataViewRowState.CurrentRows);
                    // The source's SOLProfileExt rows are cloned under the new module number, with
                    // all other columns carried over.
                    foreach (DataRow row in rows)
                    {
                        TypedDataSets.dsModule.SOLProfileExtRow dr4 = _IC.DMIModule.SOLProfileExt.NewSOLProfileExtRow();

                        foreach (DataColumn dc in this._IC.DMIModule.SOLProfileExt.Columns)
                        {
                            if (dc.ColumnName.ToUpper() == "MODNO")
                            {
                                dr4[dc] = iModNo;
                            }
                            else
                            {
                                dr4[dc] = row[dc];
                            }
                        }

                        this._IC.DMIModule.SOLProfileExt.Rows.Add(dr4);
                    }

                    //get new rows from solprofiletxns
                    rows = this._IC.DMIModule.SOLProfileTxns.Select("ModNo = " + currModNo, "", DataViewRowState.CurrentRows);
                    // The source's SOLProfileTxns rows are cloned the same way.
                    foreach (DataRow row in rows)
                    {
                        TypedDataSets.dsModule.SOLProfileTxnsRow dr5 = _IC.DMIModule.SOLProfileTxns.NewSOLProfileTxnsRow();

                        foreach (DataColumn dc in this._IC.DMIModule.SOLProfileTxns.Columns)
                        {
                            if (dc.ColumnName.ToUpper() == "MODNO")
                            {
                                dr5[dc] = iModNo;
                            }
                            else
                            {
                                dr5[dc] = row[dc];
                            }
                        }

                        this._IC.DMIModule.SOLProfileTxns.Rows.Add(dr5);
                    }

                    // When the user accepted penalty removal for a changed period or type, neither
                    // penalty summary nor detail rows are copied, so the new module starts without
                    // penalty data.
                    if (!removePenalties)
                    {
                        // The source summary rows are selected before any copies are added, so the
                        // loop below sees only the original module's rows.
                        rows = this._IC.DMIModule.PenaltySummary.Select("ModNo = " + currModNo, "", DataViewRowState.CurrentRows);
                        foreach (DataRow row in rows)
                        {
                            TypedDataSets.dsModule.PenaltySummaryRow dr5 = _IC.DMIModule.PenaltySummary.NewPenaltySummaryRow();

                            foreach (DataColumn dc in this._IC.DMIModule.PenaltySummary.Columns)
                            {
                                if (dc.ColumnName.ToUpper() == "MODNO")
                                {
                                    dr5[dc] = iModNo;
                                }
                                else
                                {
                                    dr5[dc] = row[dc];
                                }
                            }

                            this._IC.DMIModule.PenaltySummary.Rows.Add(dr5);
                        }

                        List<DataSet> saveDS = new List<DataSet>();
                        // Each flag makes its penalty dataset's tables copy once, even if several
                        // summary rows map to that dataset. With PenNo 104001 and 104003 both
                        // present, DMIPenFTD is copied a single time.
                        bool exclusive = false;
                        bool failToFile = false;
                        bool correctPay = false;
                        bool frivolous = false;
                        bool fraudPen = false;

                        foreach (DataRow row in rows)
                        {
                            TypedDataSets.dsModule.PenaltySummaryRow psRow = (TypedDataSets.dsModule.PenaltySummaryRow)row;

                            if (psRow.PenNo == 104001 || psRow.PenNo == 104002 || psRow.PenNo == 104003)
                            {
                                if (!exclusive)
                                {
                                    exclusive = true;

                                    foreach (DataTable table in this._IC.DMIPenFTD.Tables)
                                    {
                                        // CopyPenaltyRecords receives the source and new module
                                        // numbers. Its bool result decides whether the dataset is
                                        // queued for saving.
                                        bool insertRec = CopyPenaltyRecords(table, currModNo, iModNo);

                                        if (insertRec && !saveDS.Contains(this._IC.DMIPenFTD))
                                            saveDS.Add(this._IC.DMIPenFTD);
                                    }
                                }
                            }
                            else if (psRow.PenNo == 101001)
                            {
                                if (!failToFile)
                                {
                                    failToFile = true;
                                    foreach (DataTable table in this._IC.DMIPenEstPayCorp.Tables)
                                    {
                                        bool insertRec = CopyPenaltyRecords(table, currModNo, iModNo);

                                        if (insertRec && !saveDS.Contains(this._IC.DMIPenEstPayCorp))
                                            saveDS.Add(this._IC.DMIPenEstPayCorp);
                                    }
                                }
                            }
                            else if (psRow.PenNo == 101002)
                            {
                                if (!correctPay)
                                {
                                    correctPay = true;

                                    foreach (DataTable table in this._IC.DMIPenEstPayInd.Tables)
                                    {
                                        bool insertRec = CopyPenaltyRecords(table, currModNo, iModNo);

                                        if (insertRec && !saveDS.Contains(this._IC.DMIPenEstPayInd))
                                            saveDS.Add(this._IC.DMIPenEstPayInd);
                                    }
                                }
                            }
                            else if (psRow.PenNo == 102001 || psRow.PenNo == 103001 || psRow.PenNo == 103002 || psRow.PenNo == 103003 || psRow.PenNo == 103004 || psRow.PenNo == 103005)
                            {
                                if (!frivolous)
                                {
                                    frivolous = true;

                                    foreach (DataTable table in this._IC.DMIPenFraud.Tables)
                                    {
                                        bool insertRec = CopyPenaltyRecords(table, currModNo, iModNo);

                                        if (insertRec && !saveDS.Contains(this._IC.DMIPenFraud))
                                            saveDS.Add(this._IC.DMIPenFraud);
                                    }
                                }
                            }
                            else if(psRow.PenNo == 100001 || psRow.PenNo == 100002 || psRow.PenNo == 100003)
                            {
                                if (!fraudPen)
                                {
                                    fraudPen = true;

                                    foreach (DataTable table in this._IC.DMIPenFTFP.Tables)
                                    {
                                        bool insertRec = CopyPenaltyRecords(table, currModNo, iModNo);

                                        if (insertRec && !saveDS.Contains(this._IC.DMIPenFTFP))
                                            saveDS.Add(this._IC.DMIPenFTFP);
                                    }
                                }
                            }
                        }

                        //update tables here
                        
                        bool saveGen = false;
                        foreach (DataSet ds in saveDS)
                        {
                            if (ds != null)
                            {
                                saveGen = true;
                                break;
                            }
                        }

                        if (saveGen)
                        {
                            DataVdb.vdbDataLayer.ReadOnly = false;
                            result = DataVdb.vdbDataLayer.OpenVDBBatch(_IC.CurrentDataFile.FilePath);
                            if (result != 0) return result;

                            DataSet addGeneral = _IC.DMIGeneral;

                            foreach (DataSet ds in saveDS)
                            {
                                if (ds != null)
                                {
                                    DataSet sendDS = ds;
                                    result = DataVdb.vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref sendDS, ref addGeneral);
                                    if (result != 0) return result;
                                }
                            }

                            // Pending FileInfo changes, such as an nVersion raised above, are
                            // written in the same batch by passing the table name "FileInfo".
                            if (_IC.DMIGeneral.FileInfo.GetChanges() != null)
                            {
                                DataSet sendInfo = _IC.DMIGeneral;
                                result = DataVdb.vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref sendInfo, ref addGeneral, "FileInfo");
                                if (result != 0) return result;
                            }

                            result = DataVdb.vdbDataLayer.CloseVDBBatch();
                            if (result != 0) return result;
                        }
                    }

                    //update tables -- moduletin
                    if (this._IC.DMIProc != null && this._IC.DMIProc.TINVal.Rows.Count > 1)
                    {
                        // The processing dataset is handled only when it is loaded and its TINVal
                        // table has more than one row. TINVal itself is skipped; every other table
                        // goes through CopyPenaltyRecords.
                        bool okSave = false;
                        foreach (DataTable dt in _IC.DMIProc.Tables)
                        {
                            if (dt.TableName.ToUpper() == "TINVAL")
                                continue;

                            bool copied = CopyPenaltyRecords(dt, currModNo, iModNo);

                            // okSave stays true once any table reports a copy, so one table with
                            // new rows is enough to save the whole dataset.
                            okSave = okSave ? okSave : copied;
                        }

                        if (okSave)
                        {
                            DataVdb.vdbDataLayer.ReadOnly = false;
                            result = DataVdb.vdbDataLayer.OpenVDBBatch(_IC.CurrentDataFile.FilePath);
                            if (result != 0) return result;

                            DataSet addGeneral = _IC.DMIGeneral;
                            DataSet sendDS = _IC.DMIProc;

                            result = DataVdb.vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref sendDS, ref addGeneral);
                            if (result != 0) return result;
                        }

                        result = DataVdb.vdbDataLayer.CloseVDBBatch();
                        if (result != 0) return result;
                    }

                    //update tables -- quick calc
                    if (this._IC.DMIQuickCalc != null && this._IC.DMIQuickCalc.QuickCalcsHdr.Rows.Count > 1)
                    {
                        // Quick-calc tables follow the same pattern, but only when there is more
                        // than one header row, and every table takes part.
                        bool okSave = false;
                        foreach (DataTable dt in _IC.DMIQuickCalc.Tables)
                        {
                            bool copied = CopyPenaltyRecords(dt, currModNo, iModNo);

                            okSave = okSave ? okSave : copied;
                        }

                        if (okSave)
                        {
                            DataVdb.vdbDataLayer.ReadOnly = false;
                            result = DataVdb.vdbDataLayer.OpenVDBBatch(_IC.CurrentDataFile.FilePath);
                            if (result != 0) return result;

                            DataSet addGeneral = _IC.DMIGeneral;
                            DataSet sendDS = _IC.DMIQuickCalc;

                            result = DataVdb.vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref sendDS, ref addGeneral);
                            if (result != 0) return result;
                        }

                        result = DataVdb.vdbDataLayer.CloseVDBBatch();
                        if (result != 0) return result;
                    }
                }
                else if (sAction == "A")
                {
                    // Only a single-module parent gets a starting transcript row for a new module;
                    // under other parents the new module's transcript starts empty.
                    if (this.currentParent is SingleModuleParent)
                    {
                        // The starting row has TxnNo 1, RefNo 10, TranType 10, SuspCD 100, and
                        // zero dates and amount. Added is 1 only when the application marks added
                        // transactions.
                        TypedDataSets.dsModule.TranscriptRow dr3 = _IC.DMIModule.Transcript.NewTranscriptRow();
                        dr3.ModNo = iModNo;
                        dr3.TxnNo = 1;
                        dr3.RefNo = 10;
                        dr3.TranCD = 0;
                        dr3.TxnDT = 0;
                        dr3.TxnAMT = 0;
                        dr3.SuspDT = 0;
                        dr3.AdjDT = 0;
                        dr3.Added = _ind.MarkAddTxns ? 1 : 0;
                        dr3.SOLStartDT = 0;
                        dr3.TranType = 10;
                        dr3.ReduceGATT = 0;
                        dr3.SuspCD = 100;
                        dr3.DataSrce = 0;

                        _IC.DMIModule.Transcript.AddTranscriptRow(dr3);
                    }
                    
                }
            }

            //edit stuff
            else if (sAction == "E")
            {
                // ImportRow copies dr into a new table with the same schema. boldEditRow therefore
                // keeps the stored values while dr is overwritten below, and the two are compared
                // column by column at the end.
                TypedDataSets.dsModule.ModuleDataTable ablTableTemp = new TypedDataSets.dsModule.ModuleDataTable();
                ablTableTemp.ImportRow(dr);
                TypedDataSets.dsModule.ModuleRow boldEditRow = ablTableTemp[0];

                dr.IDNo = sIDNo;
                // The jurisdiction changes only for a new file; otherwise the stored JurCD stays,
                // even if the form shows another one.
                if (_IC.ModuleEdit.NewFile)
                {
                    dr.JurCD = iJur;
                }
                dr.TaxType = iTaxType;
                dr.TaxYear = iTaxYr;
                dr.TaxMonth = iTaxMo;
                dr.ModStatus = iModStatus;
                dr.ModDesc = sDesc;


                // Switching interest tables can both remove the old custom table and bring in the
                // new one. Numbers below 100000 skip the matching step.
                if ((int)_IC.ModuleEdit.cmbIntTbls.SelectedValue != dr.IntNo)
                {
                    if (dr.IntNo >= 100000)
                    {
                        // The old custom table is removed only when no other current module refers
                        // to it. For example, if modules 2 and 5 both use table 100003, moving
                        // module 2 to another table leaves 100003 in place.
                        DataRow[] intNoCheck = this._IC.DMIModule.Module.Select(@"IntNo = " + dr.IntNo + " AND ModNo <> " + dr.ModNo, "", DataViewRowState.CurrentRows);

                        if (intNoCheck.Length == 0 && this._IC.DMICustInt != null)
                        {
                            //get custint rows
                            var custRow = this._IC.DMICustInt.DecIntTbls.FindByIntNo(dr.IntNo);
                            if (custRow != null)
                            {
                                custRow.Delete();
                            }

                            // Its rate rows are deleted too, so the header and its rates leave the
                            // file together on the next CustInt save.
                            DataRow[] delRows = this._IC.DMICustInt.InterestTbls.Select(@"IntNo = " + dr.IntNo, "", DataViewRowState.CurrentRows);
                            foreach (DataRow row in delRows)
                            {
                                row.Delete();
                            }
                        }
                    }

                    if ((int)_IC.ModuleEdit.cmbIntTbls.SelectedValue >= 100000)
                    {
                        // This check is against modules, not against DMICustInt: if any current
                        // module already uses the new table, nothing is copied. dr still holds the
                        // old IntNo here, so it does not count.
                        DataRow[] intNoCheck = this._IC.DMIModule.Module.Select(@"IntNo = " + _IC.ModuleEdit.cmbIntTbls.SelectedValue, "", DataViewRowState.CurrentRows);

                        if (intNoCheck.Length == 0)
                        {
                            var intSourceRow = _ind.CustInt.DecIntTbls.FindByIntNo((int)_IC.ModuleEdit.cmbIntTbls.SelectedValue);
                            if (intSourceRow != null)
                            {
                                // The dataset is created only when a source row exists.
                                if (this._IC.DMICustInt == null)
                                    this._IC.DMICustInt = new TypedDataSets.CustInt();

                                //copy data
                                var newRow = this._IC.DMICustInt.DecIntTbls.NewDecIntTblsRow();
                                newRow.JurCD = intSourceRow.JurCD;
                                newRow.IntNo = intSourceRow.IntNo;
                                newRow.HdrUnd = intSourceRow.HdrUnd;
                                newRow.HdrLCU = intSourceRow.HdrLCU;
                                newRow.HdrOvr = intSourceRow.HdrOvr;
                                newRow.HdrGATT = intSourceRow.HdrGATT;
                                newRow.CalcOff = intSourceRow.CalcOff;
                                newRow.Diff1 = intSourceRow.Diff1;
                                newRow.Diff2 = intSourceRow.Diff2;
                                newRow.Diff3 = intSourceRow.Diff3;
                                newRow.Diff4 = intSourceRow.Diff4;
                                newRow.ByQtr = intSourceRow.ByQtr;
                                newRow.sDesc = intSourceRow.sDesc;
                                newRow.Comm = intSourceRow.Comm;
                                newRow.SpecCDs = intSourceRow.SpecCDs;
                                newRow.IntFileDate = intSourceRow.IntFileDate;
                                newRow.IntFileTime = intSourceRow.IntFileTime;
                                this._IC.DMICustInt.DecIntTbls.AddDecIntTblsRow(newRow);

                                DataRow[] srcRates = this._ind.CustInt.InterestTbls.Select("IntNo = " + _IC.ModuleEdit.cmbIntTbls.SelectedValue.ToString(), "BegDate", DataViewRowState.CurrentRows);
                                foreach (DataRow drSrc in srcRates)
                                {
                                    var ratesRow = this._IC.DMICustInt.InterestTbls.NewInterestTblsRow();
                                    ratesRow.IntNo = (int)drSrc["IntNo"];
                                    ratesRow.BegDate = (int)drSrc["BegDate"];
                                    ratesRow.EndDate = (int)drSrc["EndDate"];
                                    ratesRow.Est = (int)drSrc["Est"];
                                    ratesRow.RUnder = (double)drSrc["RUnder"];
                                    ratesRow.RLCU = (double)drSrc["RLCU"];
                                    ratesRow.ROver = (double)drSrc["ROver"];
                                    ratesRow.RGATT = (double)drSrc["RGATT"];
                                    ratesRow.CompCD = (int)drSrc["CompCD"];
                                    ratesRow.DaysCD = (int)drSrc["DaysCD"];
                                    ratesRow.CompOP = (int)drSrc["CompOP"];
                                    this._IC.DMICustInt.InterestTbls.AddInterestTblsRow(ratesRow);
                                }
                            }
                        }

                        // The same version rule applies: a version-0 file is raised to 8 when the
                        // application's NVersion is positive.
                        if (this._IC.DMIGeneral.FileInfo[0].nVersion == 0 && this._ind.NVersion > 0)
                            this._IC.DMIGeneral.FileInfo[0].nVersion = 8;
                    }
                }

                // IntNo is written only after both checks, because they rely on dr.IntNo still
                // holding the old value.
                dr.IntNo = (int)_IC.ModuleEdit.cmbIntTbls.SelectedValue;

                //perform a code change here -- done everytime a file is converted because saving a mod requires we do this step
                //that is why the test below only looks at nVersion of 0
                if (dr.JurCD == 1 && dr.TCList == 1 && _IC.ModuleEdit.cbConvertTranCodes.Checked)
                {
                    // Conversion happens in place: each of this module's transcript rows whose
                    // TranCD appears in TCShortLong gets the LongCD, and unmatched codes stay.
                    // Setting TCList to 0 afterwards means the test above no longer matches, so
                    // the conversion cannot run twice.
                    DataRow[] trCols = this._IC.DMIModule.Tables["Transcript"].Select("ModNo = " + currModNo, "", DataViewRowState.CurrentRows);
                    foreach (DataRow row in trCols)
                    {
                        TypedDataSets.dsModule.TranscriptRow dr3 = (TypedDataSets.dsModule.TranscriptRow)row;

                        DataRow[] rows = _ind.StaticINData.TCShortLong.Select("ShortCD = " + dr3.TranCD.ToString(), "", DataViewRowState.CurrentRows);
                        if (rows.Length > 0)
                        {
                            dr3.TranCD = (int)rows[0]["LongCD"];
                        }
                    }

                    dr.TCList = 0;

                    if (this._IC.DMIGeneral.FileInfo[0].nVersion == 0 && this._ind.NVersion > 0)
                        this._IC.DMIGeneral.FileInfo[0].nVersion = 8;
                }

                // The old method is kept before the overwrite, so a change can be detected and
                // passed on through changeAlloc.
                int oldGattMeth = dr.GattMeth;
                bool changeAlloc = false;
                dr.GattOn = _IC.ModuleEdit.cbGATT.Checked ? 1 : 0;
                // On "E" this date is read from IntDateYYYYMMDD, with 0 falling back to the
                // default. Unlike "A"/"C", GattDT, GattAmount, HotDT, HotMeth, ResetHot and Hot2DT
                // are set here regardless of whether the GATT or LCU box is on.
                dr.GattDT = _IC.ModuleEdit.mskGATTDate.IntDateYYYYMMDD == 0 ? 19950101 : _IC.ModuleEdit.mskGATTDate.IntDateYYYYMMDD;
                dr.GattAmount = (double)_IC.ModuleEdit.DTHotGattAmts.Rows[0]["GattAMT"];
                dr.HotOn = _IC.ModuleEdit.cbLCU.Checked ? 1 : 0;
                dr.HotDT = _IC.ModuleEdit.mskLCUDate.IntDateYYYYMMDD > 0 ? _IC.ModuleEdit.mskLCUDate.IntDateYYYYMMDD : (iJur == 7 ? 19920101 : (iJur == 4 ? 19990216 : 19910101));
                dr.HotAmount = (dr.HotOn == 1 ? (double)_IC.ModuleEdit.DTHotGattAmts.Rows[0]["HotAMT"] : 100000.00);
                // Turning GATT off forces method 1, which counts as a change whenever the stored
                // method was different.
                dr.GattMeth = dr.GattOn == 1 ? (int)_IC.ModuleEdit.cmbGATTMeth.SelectedValue : 1;

                if (dr.GattMeth != oldGattMeth)
                {
                    changeAlloc = true;
                }

                dr.HotMeth = (int)_IC.ModuleEdit.cmbLCUmeth.SelectedValue;
                dr.ResetHot = _IC.ModuleEdit.cbResetLCU.Checked ? 1 : 0;
                dr.Hot2DT = (_IC.ModuleEdit.cbResetLCU.Checked && _IC.ModuleEdit.CheckForValidDate(_IC.ModuleEdit.mskLCUDate2.Text) > 0) ? _IC.ModuleEdit.CheckForValidDate(_IC.ModuleEdit.mskLCUDate2.Text) : 0;
                dr.NetOverDT = _IC.ModuleEdit.cbAllDateOver.Checked || _IC.ModuleEdit.CheckForValidDate(_IC.ModuleEdit.mskStartDateOver.Text) < 19540101 ? 19540101 : _IC.ModuleEdit.CheckForValidDate(_IC.ModuleEdit.mskStartDateOver.Text);
                dr.NetUnderDT = _IC.ModuleEdit.cbAllDateUnd.Checked || _IC.ModuleEdit.CheckForValidDate(_IC.ModuleEdit.mskStartDateUnder.Text) < 19540101 ? 19540101 : _IC.ModuleEdit.CheckForValidDate(_IC.ModuleEdit.mskStartDateUnder.Text);
                dr.OtherDT = (_IC.ModuleEdit.mskCourtDT.Visible && _IC.ModuleEdit.CheckForValidDate(_IC.ModuleEdit.mskCourtDT.Text) > 0) ? _IC.ModuleEdit.CheckForValidDate(_IC.ModuleEdit.mskCourtDT.Text) : 0;
                
                dr.TxnSOL = iTxnSOL;

                //save mod comments if needed
                if (badData1 || badData2)
                {
                    // An existing comment row is overwritten, and one is created when none exists.
                    // A hidden box writes an empty string, and blank text is stored too, unlike on
                    // "A"/"C".
                    TypedDataSets.dsModule.ModCommRow bdr = this._IC.DMIModule.ModComm.FindByModNo(dr.ModNo);

                    if (bdr != null)
                    {
                        bdr.ExternalComm = badData1 ? this._IC.ModuleEdit.rtbComments.Text.Trim() : "";
                        bdr.InternalComm = badData2 ? this._IC.ModuleEdit.rtbInternalComments.Text.Trim() : "";
                    }
                    else
                    {
                        bdr = this._IC.DMIModule.ModComm.NewModCommRow();

                        bdr.ModNo = dr.ModNo;
                        bdr.ExternalComm = badData1 ? this._IC.ModuleEdit.rtbComments.Text.Trim() : "";
                        bdr.InternalComm = badData2 ? this._IC.ModuleEdit.rtbInternalComments.Text.Trim() : "";

                        this._IC.DMIModule.ModComm.AddModCommRow(bdr);
                    }
                }

                if (changeAlloc)
                {
                    // Only this module's transcript rows with a nonzero ReduceGATT are affected,
                    // and each one is passed to ChangeTranType with the new method.
                    DataRow[] rows = this._IC.DMIModule.Transcript.Select("ModNo = " + currModNo + " AND ReduceGATT <> 0", "", DataViewRowState.CurrentRows);

                    foreach (DataRow row in rows)
                    {
                        TypedDataSets.dsModule.TranscriptRow dr3 = (TypedDataSets.dsModule.TranscriptRow)row;

                        ChangeTranType(ref dr3, dr.GattMeth);
                    }
                }

                // A change to any of these columns sets resetResults. ModNo, ViewSel and ModDesc
                // are not listed, so renaming a module alone keeps its results.
                List<string> headColNames = new List<string>();

                headColNames.Add("JurCD");
                headColNames.Add("IDNo");
                headColNames.Add("TaxType");
                headColNames.Add("TaxYear");
                headColNames.Add("TaxMonth");
                headColNames.Add("ModStatus");
                headColNames.Add("IntNo");
                headColNames.Add("DataSrc");
                headColNames.Add("TCList");
                headColNames.Add("TCConverted");
                headColNames.Add("GattOn");
                headColNames.Add("GattDT");
                headColNames.Add("GattAmount");
                headColNames.Add("HotOn");
                headColNames.Add("HotDT");
                headColNames.Add("HotAmount");
                headColNames.Add("GattMeth");
                headColNames.Add("HotMeth");
                headColNames.Add("ResetHot");
                headColNames.Add("Hot2DT");
                headColNames.Add("NetOverDT");
                headColNames.Add("NetUnderDT");
                headColNames.Add("OtherDT");
                headColNames.Add("TaxStatus");
                headColNames.Add("ASED");
                headColNames.Add("RDD");
                headColNames.Add("AAReviewDT");
                headColNames.Add("ArchiveStatus");
                headColNames.Add("NetPotUnder");
                headColNames.Add("NetPotOver");
                headColNames.Add("ComputedBal");
                headColNames.Add("LastRunDT");
                headColNames.Add("ClaimDT");
                headColNames.Add("ClaimOf");
                headColNames.Add("ClaimAllowedDT");
                headColNames.Add("ClaimStatus");
                headColNames.Add("IRSTaxStatus");
                headColNames.Add("TxnSOL");

                // Columns are compared by index, which lines up because boldEditRow's table has
                // the module schema. Boxed values are compared with Equals, so HotMeth going from
                // 3 to 1 sets resetResults, while equal values do not. The loop stops at the first
                // listed column that differs.
                for (int ii = 0; ii < _IC.DMIModule.Module.Columns.Count; ii++)
                {
                    if (!boldEditRow[ii].Equals(dr[ii]))
                    {
                        if (headColNames.Contains(_IC.DMIModule.Module.Columns[ii].ColumnName))
                        {
                            resetResults = true;
                            break;
                        }
                    }
                }
            }

            // All paths end here. The module dataset, holding any new or edited Module, ModComm,
            // Transcript, SOL profile and PenaltySummary rows, is saved in one call.
            DataSet sendDataSet = _IC.DMIModule;
            DataSet addGeneralDataSet = _IC.DMIGeneral;
            result = DataVdb.vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref sendDataSet, ref addGeneralDataSet);
            if (result != 0) return result;

            // FileInfo is saved separately when any of its fields, such as nVersion, changed
            // during this run.
            if (_IC.DMIGeneral.FileInfo.GetChanges() != null)
            {
                //this change was made so save it to the data base
                sendDataSet = _IC.DMIGeneral;
                result = DataVdb.vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref sendDataSet, ref addGeneralDataSet, "FileInfo");
                if (result != 0) return result;
            }

            // Custom interest data is written only when the dataset exists and has pending
            // changes, which covers both copied tables and deleted ones.
            if (this._IC.DMICustInt != null && this._IC.DMICustInt.GetChanges() != null)
            {
                ArrayList tables = new ArrayList();
                // When the check returns 0, the CustInt tables are first added to the file and
                // table info is reloaded. Either failure shows a message and returns its code.
                int exists = DataVdb.vdbDataLayer.CheckTableExists(_IC.CurrentDataFile.FilePath, this._IC.DMICustInt.DecIntTbls.TableName, false);
                if (exists == 0)
                {
                    tables.Add("CustInt");
                    result = DataVdb.vdbDataLayer.AddDataSetToVDB(_IC.CurrentDataFile.FilePath, tables);
                    if (result != 0)
                    {
                        DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm, "Error initializing Custom Interest Tables - error code: " + result, "Data Write Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return result;
                    }

                    // This refreshes the "TblInfo" part of the general dataset, which the save
                    // below receives.
                    result = DataVdb.vdbDataLayer.LoadVDBtoDS(addGeneralDataSet, _IC.CurrentDataFile.FilePath, "TblInfo");
                    if (result != 0)
                    {
                        DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm, "Data file error: " + result + "  Call Support.", "Data Read Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return result;
                    }
                }

                // After the existence check, the pending CustInt changes are saved with the
                // general dataset.
                DataSet sendCust = this._IC.DMICustInt;
                result = DataVdb.vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref sendCust, ref addGeneralDataSet);
            }

            // Catches a failed CustInt save. When that block was skipped, result is still 0 from
            // the earlier successful saves.
            if (result != 0) return result;

            // This point is reached only when every save succeeded, so the form is marked clean
            // just then.
            this._IC.ModuleEdit.DataChanged = false;
            // Results are cleared only for "E" with a listed column changed, and never under the
            // failure-to-deposit parent.
            if (sAction == "E" && !(this.currentParent is FailureToDepositParent))
            {
                if (resetResults)
                {
                    if (this.currentParent is SingleModuleParent)
                    {
                        this._IC.SingleModule.ClearResults(true);
                    }

                    // Saved results are cleared only when NetMods lists this file identifier with
                    // this module. The temporary control is disposed by the using block.
                    if (this._ind.INLocalRW.NetMods.FindByIdentifierModNo(this._IC.DMIGeneral.FileInfo[0].Identifier, currModNo) != null)
                    {
                        using (ComputeResultsControl computeCtrl = new ComputeResultsControl(this._IC))
                        {
                            computeCtrl.Identifier = this._IC.DMIGeneral.FileInfo[0].Identifier;
                            computeCtrl.ClearSavedResults();
                        }
                    }
                }
            }

            // iModNo is the new number for "A"/"C" and the edited number for "E", so the controls
            // and penalty flags follow the module just saved.
            RefreshControls(iModNo);
            TurnOnPenaltyFlages(iModNo);

            // result is 0 here, since every failing call returned earlier.
            return result;
        }
    }
}
