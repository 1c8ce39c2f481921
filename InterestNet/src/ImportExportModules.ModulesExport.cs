/*
 * Exports the user's selected modules from the open data file into a new .DMI file in a folder the
 * user picks. ProcessModulesExport checks the license, the chosen folder and the target name in
 * that order, then sets up a CreateDMIFileExport and a progress screen. For each selected module
 * it copies the module's rows from _IC.DMIModule into a temporary dsModule and its custom interest
 * table into a temporary CustInt. It also merges the datasets built by the Load helpers into the
 * exporter's Tmp datasets. Every copied row is first marked Added so that ImportRow, GetChanges
 * and the save treat it as new data. After the file is saved, the method can rebuild transcript
 * comments and delete the exported modules from the open file, and the local ret records which
 * stage an exception came from.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TypedDataSets;
using QUAMERACustomMessageBox;

#endregion Using

namespace InterestNet
{
    public sealed partial class ImportExportModules : IDisposable
    {
        /// <summary>
        /// Returns 0 on success, -1 when the folder dialog is cancelled, -2 for an expired license
        /// or missing custom interest table, -4 when an IRS version picks a folder outside the IRS
        /// data path or the export would replace the open file, -10 when a delete fails, and other
        /// negatives as noted below.
        /// </summary>
        public int ProcessModulesExport()
        {
            var quameraUser = (List<int>)null;
            var showProgress = true;

            //Check the expiration date of the application.

            if (_ind.DateCurrent > _ind.DateExpiration)
            {
                // The test is strictly greater than, so the expiration day itself still passes.
                // The -2 returned here is the same code used later for a missing custom interest
                // table.
                QUAMERACustomMessageBox.QUAMERAMessageBox.Show(this._IC.MainFrm, "The license for this system has expired.  Please contact support in order to obtain a valid system license.", "License Expired", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return -2;
            }

            //Have the user select a destination folder to save the export files.

            //More recent changes adding new features break the IRS usage of this application.
            //One objective of the exort function is to add only the selected modules to another data file.
            //However, new features reference data that is stored in the IRSUserData path.
            //To avoid all this back-and-forth, we'll limit the IRS version to save the export files to the IRS data path. 
            //They can create the files in the user data pathm manually move them to another location. 

            FolderBrowserDialog FBD = new FolderBrowserDialog();
            FBD.Description = "Select destination folder";
            // The dialog opens on the folder that holds the currently open data file, which is
            // also the folder most likely to trip the same-file check below.
            FBD.SelectedPath = Path.GetDirectoryName(_IC.CurrentDataFile.FilePath);
            var dlgRes = FBD.ShowDialog();

            if (dlgRes == DialogResult.Cancel)
            {
                return -1;
            }

            // Only the folder is checked here; the export file name is appended and checked
            // afterwards. Non-IRS versions skip this block and may save anywhere.
            if (_ind.Features.Contains(102) || _ind.Features.Contains(104))  //IRS Versions
            {
                // Ignoring case, the IRS data path and its subfolders pass.
                if (!_ind.InIRSDataPath(FBD.SelectedPath))
                {
                    QUAMERACustomMessageBox.QUAMERAMessageBox.Show(this._IC.MainFrm,
                        "The selected data path: " + FBD.SelectedPath.ToUpper() + "\n\n" +
                        "    does not reside in the default user data path: \n\n" +
                         _ind.IRSDataPath.ToUpper() +
                        "    IRS users can only save data in their user data path.",
                        "Data Path Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return -4;
                }
            }

            // The export is named after _fileName with a .DMI extension; an existing file
            // with that name is replaced by CreateDMIFileExport, so the open file itself is refused.
            var quameraFilePath = FBD.SelectedPath + "\\" + _fileName + ".DMI";
            // Both sides are expanded with GetFullPath and compared ignoring case, so relative
            // segments and letter case do not hide a match. For example, with folder C:\Data,
            // _fileName Client1 and open file c:\data\client1.dmi, the two paths are equal and the
            // export is refused with -4.
            if (string.Equals(Path.GetFullPath(Path.Combine(FBD.SelectedPath, _fileName + ".DMI")), Path.GetFullPath(_IC.CurrentDataFile.FilePath), StringComparison.OrdinalIgnoreCase))
            {
                QUAMERACustomMessageBox.QUAMERAMessageBox.Show(this._IC.MainFrm,
                    "The export file: " + quameraFilePath.ToUpper() + "\n\n" +
                    "    is the file currently open.  Please choose a different file name or folder.",
                    "Data Path Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return -4;
            }
            // This is reached only after every path check has passed, so a cancelled or refused
            // export leaves _exportFilePath as it was.
            _exportFilePath = quameraFilePath;   //Set this so it can be used in the Remove Export Modules operations

            //Setup the Calc Status screen.

            CS = new CalcStatus(
                _IC.MainFrm.Top,
                _IC.MainFrm.Left,
                _IC.MainFrm.Height,
                _IC.MainFrm.Width);

            if (quameraUser == null)
            {
                if (showProgress)
                {
                    // The status screen is shown before any data is touched, and later exits
                    // dispose CS so the screen closes along with the export.
                    CS.Show();
                    CS.launchPrepScreen("Exporting Data ... Please Wait", false);
                }
            }

            PenaltyCompCSharpToC.ProgressCallbackDelegate _progCB = new PenaltyCompCSharpToC.ProgressCallbackDelegate(CS.ReportProgressEventHandler);

            //Finally, perform the export.

            int ret = 0;

            // Every exception inside this block is caught below and turned into the current value
            // of ret, so the order of the ret assignments decides what the caller sees.
            try
            {
                // Create Temporary Local File
                //     Create File on Local Drive

                using (var quameraFileExport = new CreateDMIFileExport(quameraFilePath))
                {
                    // ret records the stage reached, so an exception is returned as -5 (file
                    // setup), -6 (copying), -7 (comment rebuild), -9 (save) or -8 (module
                    // removal); a save that fails returns -9 as well.
                    ret = -5;

                    // These header values are copied onto the exporter before CreateFile, which is
                    // the first step that touches the disk.
                    quameraFileExport.NVersion = _ind.NVersion;
                    quameraFileExport.ClienName = _clientName;
                    quameraFileExport.FileName = _fileName;
                    quameraFileExport.UserInit = _useInit;
                    quameraFileExport.UserName = _userName;
                    quameraFileExport.UserOffice = _userOffice;
                    quameraFileExport.UserComments = _userComments;

                    // ModCount is the size of the selection list and is set before any module row
                    // has been copied.
                    quameraFileExport.ModCount = _selectedModules.Count;
                    // CreateFile returns zero on success.
                    int retCode = quameraFileExport.CreateFile();

                    //Check for data file creation error.  Do not continue.
                    if (retCode != 0)
                    {
                        // A nonzero creation code is shifted down by 5000, so a creation code of 3
                        // comes back as -4997 and stays apart from the small stage codes. The
                        // using block still disposes the exporter on this path.
                        return (retCode - 5000);
                    }

                    // Copy Modules and All Related Elements into New Data File
                    //     Module Info
                    //     Transcript, IntNet Comments, TIN Info, NetTINs, SOL Tran, Penalty Summ
                    //     Interest Rates, Copy Payments, 

                    TypedDataSets.dsModule dsTmpModule = new dsModule();
                    // Only custom interest tables go into this dataset. Tables found in the
                    // jurisdiction set are not copied.
                    TypedDataSets.CustInt dsTmpCustInt = new CustInt();

                    ret = -6;

                    // The loop walks the whole module table and filters by _selectedModules, so
                    // exported modules appear in table order, not selection order. A selected
                    // number with no module row is simply skipped.
                    foreach (dsModule.ModuleRow moduleRow in _IC.DMIModule.Module)
                    {
                        if (_selectedModules.Contains(moduleRow.ModNo))
                        {
                            //    * Add Module
                            moduleRow.AcceptChanges();
                            // SetAdded only works on a row in the Unchanged state, so
                            // AcceptChanges comes first. ImportRow keeps the Added state in the
                            // copy, and the AcceptChanges after it returns the source row to
                            // Unchanged so the open file does not treat it as new. As a side
                            // effect, any pending edit on the source row is committed.
                            moduleRow.SetAdded();
                            dsTmpModule.Module.ImportRow(moduleRow);
                            moduleRow.AcceptChanges();

                            //    * Add Module Transcript
                            foreach (var r in _IC.DMIModule.Transcript.Select("ModNo=" + moduleRow.ModNo))
                            {
                                // The filter has no quotes because ModNo is numeric. Each related
                                // child table below is copied with the same four-step pattern.
                                var transcriptRow = (dsModule.TranscriptRow)r;

                                transcriptRow.AcceptChanges();
                                transcriptRow.SetAdded();
                                dsTmpModule.Transcript.ImportRow(transcriptRow);
                                transcriptRow.AcceptChanges();
                            }

                            //    * Add Module IntNet Comments
                            foreach (var r in _IC.DMIModule.ModComm.Select("ModNo=" + moduleRow.ModNo))
                            {
                                var modCommRow = (dsModule.ModCommRow)r;

                                modCommRow.AcceptChanges();
                                modCommRow.SetAdded();
                                dsTmpModule.ModComm.ImportRow(modCommRow);
                                modCommRow.AcceptChanges();

                                // The comment text is blanked in the copy only, so the exported row
                                // carries empty strings and the current file's row keeps its text.
                                if (_removeCommentsFromExport)
                                {
                                    //Clear the data and keep the row.
                                    dsTmpModule.ModComm.FindByModNo(modCommRow.ModNo).ExternalComm = "";
                                    // FindByModNo looks rows up by ModNo, so there is at most one
                                    // comment row per module, and the just-imported copy is the
                                    // row that gets blanked.
                                    dsTmpModule.ModComm.FindByModNo(modCommRow.ModNo).InternalComm = "";
                                }
                            }

                            //    * Add Module TIN Info (Don't duplicate TIN row)
                            if (dsTmpModule.TIN.FindByIDNo(moduleRow.IDNo) == null)
                            {
                                // Several modules can belong to the same taxpayer, so the TIN row
                                // is imported only for the first of them and later modules reuse
                                // it.
                                dsModule.TINRow tinRow = _IC.DMIModule.TIN.FindByIDNo(moduleRow.IDNo);

                                tinRow.AcceptChanges();
                                tinRow.SetAdded();
                                dsTmpModule.TIN.ImportRow(tinRow);
                                tinRow.AcceptChanges();
                            }

                            //    * Add Module NetTIN Info (Don't duplicate NetTIN row)


                            if (_IC.DMIModule.NetTINs.Select("cTIN='" + moduleRow.IDNo + "'").Length > 0)
                            {
                                // cTIN is quoted because it is a string column. When several
                                // NetTINs rows share the TIN, only the SerialNo of the first match
                                // is used, so only that row is exported.
                                var netTINSerialNo = _IC.DMIModule.NetTINs.Select("cTIN='" + moduleRow.IDNo + "'")[0]["SerialNo"].ToString();

                                // The NetTINs key is the pair of SerialNo and cTIN, and the lookup
                                // prevents a second import when another module has the same TIN.
                                if (dsTmpModule.NetTINs.FindBySerialNocTIN(netTINSerialNo, moduleRow.IDNo) == null)
                                {
                                    dsModule.NetTINsRow netTINRow = _IC.DMIModule.NetTINs.FindBySerialNocTIN(netTINSerialNo, moduleRow.IDNo);

                                    netTINRow.AcceptChanges();
                                    netTINRow.SetAdded();
                                    dsTmpModule.NetTINs.ImportRow(netTINRow);
                                    netTINRow.AcceptChanges();
                                }
                            }
                            //    * Add Module SOL Profile Extensions
                            foreach (var r in _IC.DMIModule.SOLProfileExt.Select("ModNo=" + moduleRow.ModNo))
                            {
                                var rSOLProfileExtRow = (dsModule.SOLProfileExtRow)r;

                                rSOLProfileExtRow.AcceptChanges();
                                rSOLProfileExtRow.SetAdded();
                                dsTmpModule.SOLProfileExt.ImportRow(rSOLProfileExtRow);
                                rSOLProfileExtRow.AcceptChanges();
                            }
                            //    * Add Module SOL Profile Transactions
                            foreach (var r in _IC.DMIModule.SOLProfileTxns.Select("ModNo=" + moduleRow.ModNo))
                            {
                                var rSOLProfileTxnsRow = (dsModule.SOLProfileTxnsRow)r;

                                rSOLProfileTxnsRow.AcceptChanges();
                                rSOLProfileTxnsRow.SetAdded();
                                dsTmpModule.SOLProfileTxns.ImportRow(rSOLProfileTxnsRow);
                                rSOLProfileTxnsRow.AcceptChanges();
                            }
                            //    * Add Module Penalty Summary Info
                            foreach (var r in _IC.DMIModule.PenaltySummary.Select("ModNo=" + moduleRow.ModNo))
                            {
                                var penaltySummaryRow = (dsModule.PenaltySummaryRow)r;

                                penaltySummaryRow.AcceptChanges();
                                penaltySummaryRow.SetAdded();
                                dsTmpModule.PenaltySummary.ImportRow(penaltySummaryRow);
                                penaltySummaryRow.AcceptChanges();
                            }

                            //    * Add Module Interest Table (If it's a Custom Table Only, check if already in file and if so don't duplicate
                            if (_ind.JurInt.DecIntTbls.FindByIntNo(moduleRow.IntNo) == null)
                            {
                                // A table found in _ind.JurInt is not written to the export at
                                // all. Any other IntNo must exist in the custom set, or the export
                                // stops here with -2.
                                if (_ind.CustInt.DecIntTbls.FindByIntNo(moduleRow.IntNo) == null)
                                {
                                    QUAMERAMessageBox.Show(this._IC.MainFrm, "Custom Interest Table missing #" + moduleRow.IntNo + ".  Please call support for assisntance.", "Interest Table Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                                    return -2;
                                }

                                // The header row of the custom table is copied first, followed by
                                // every InterestTbls row that has the same IntNo.
                                CustInt.DecIntTblsRow decIntTblRow = _ind.CustInt.DecIntTbls.FindByIntNo(moduleRow.IntNo);

                                decIntTblRow.AcceptChanges();
                                decIntTblRow.SetAdded();
                                dsTmpCustInt.DecIntTbls.ImportRow(decIntTblRow);
                                decIntTblRow.AcceptChanges();

                                foreach (var r in _ind.CustInt.InterestTbls.Select("IntNo = " + moduleRow.IntNo))
                                {
                                    var interestTblsRow = (CustInt.InterestTblsRow)r;

                                    interestTblsRow.AcceptChanges();
                                    interestTblsRow.SetAdded();
                                    dsTmpCustInt.InterestTbls.ImportRow(interestTblsRow);
                                    interestTblsRow.AcceptChanges();
                                }
                            }

                            //    * Add Module Payment Info
                            //      * Corporation

                            DataSet dsPenEstPayCorp = LoadPenEstPayCorp(moduleRow.ModNo);
                            // Every row a Load helper imports is in the Added state, so GetChanges
                            // is null only when the module had no rows in that dataset; in that
                            // case nothing is merged. Merge adds to the exporter's Tmp dataset, so
                            // rows from all selected modules build up there.
                            if (dsPenEstPayCorp.GetChanges() != null)
                                quameraFileExport.TmpPenEstPayCorp.Merge(dsPenEstPayCorp);

                            //        * Add the row if it is created, edited or has an existing row

                            //      * Individual
                            DataSet dsPenEstPayInd = LoadPenEstPayInd(moduleRow.ModNo);
                            if (dsPenEstPayInd.GetChanges() != null)
                                quameraFileExport.TmpPenEstPayInd.Merge(dsPenEstPayInd);

                            //      * Federal Income Tax Fraud
                            DataSet dsPenFraud = LoadPenFraud(moduleRow.ModNo);
                            if (dsPenFraud.GetChanges() != null)
                                quameraFileExport.TmpPenFraud.Merge(dsPenFraud);

                            //      * Failure to Deposit
                            DataSet dsPenFTD = LoadPenFTD(moduleRow.ModNo);
                            if (dsPenFTD.GetChanges() != null)
                                quameraFileExport.TmpPenFTD.Merge(dsPenFTD);

                            //      * Failure to File and Pay
                            DataSet dsPenFTFP = LoadPenFTFP(moduleRow.ModNo);
                            if (dsPenFTFP.GetChanges() != null)
                                quameraFileExport.TmpPenFTFP.Merge(dsPenFTFP);

                            //    * Add Module Procedural History
                            DataSet dsProc = LoadProc(moduleRow.ModNo, moduleRow.IDNo);
                            // The procedural history loader takes the taxpayer IDNo as well as the
                            // module number, and the merged TmpProc is what the comment rebuild
                            // below reads.
                            if (dsProc.GetChanges() != null)
                                quameraFileExport.TmpProc.Merge(dsProc);

                            //    * Add Quick Calculator Info
                            DataSet dsQuickCalc = LoadQuickCalc(moduleRow.ModNo);
                            if (dsQuickCalc.GetChanges() != null)
                                quameraFileExport.TmpQuickCalc.Merge(dsQuickCalc);
                        }
                    }

                    // Exceptions from this point up to the save are returned as -7.
                    ret = -7;

                    //Use this loop to clean out the comments in the Transcript.Comment field.
                    //Feature suggested by IRS and added to 12/08 release.

                    if (_removeCommentsFromExport)
                    {
                        // Only transcript rows that already have a comment are rewritten, and the
                        // original text is thrown away. Each rewritten comment becomes a summary
                        // of that transaction's TranVal values from TmpProc. This relies on the
                        // copy loop having already merged the procedural data, and rows with an
                        // empty comment stay empty.
                        foreach (var item in _selectedModules)
                        {
                            foreach (dsModule.TranscriptRow r in dsTmpModule.Transcript.Select("ModNo=" + item))
                            {
                                System.Text.StringBuilder commentBuilder = new System.Text.StringBuilder();
                                if (r.Comment.Length > 0)
                                {
                                    // The value rows are matched on both ModNo and TxnNo, so only
                                    // the values of this transcript transaction contribute. If
                                    // there are none, the comment ends up as an empty string.
                                    DataRow[] vals = quameraFileExport.TmpProc.TranVal.Select("ModNo=" + item + " and TxnNo=" + r.TxnNo);
                                    for (int i = 0; i < vals.Length; i++)
                                    {
                                        var val = (TypedDataSets.dsProc.TranValRow)vals[i];
                                        int[] dates = { 5001, 5030, 5031, 5033, 5034, 5035, 5036, 5037, 5039, 5046, 5054, 5058, 5077, 5080, 5088, 5117, 5118 };
                                        int[] amounts = { 6028, 6251, 6269, 6190, 6201, 6200, 6202, 6203, 6148, 6178, 6192, 6191, 6169, 6187, 6236, 6233, 6234 };

                                        // Only value codes in one of these two arrays add text.
                                        // Each code then takes exactly one of the formatting
                                        // branches below.
                                        if (InList((int)val.ValCD, dates) || InList((int)val.ValCD, amounts))
                                        {
                                            //Check for bond payments
                                            if (InList((int)val.ValCD, new int[] { 4001, 6027 }))
                                            {
                                                if (val.sValue.Substring(8, 3) == "999")
                                                {
                                                    commentBuilder.Append("CASH BOND PAYMENT");
                                                }
                                            }

                                            // Codes in this list are formatted as dates. The first
                                            // four characters of sValue are the year, the next two
                                            // the month and the next two the day, written as
                                            // month/day/year, so an eight-digit value YYYYMMDD
                                            // under description PAID becomes "PAID MM/DD/YYYY; ".
                                            // A non-empty sValue shorter than eight characters
                                            // makes Substring throw, and the catch returns -7.
                                            if (InList((int)val.ValCD, new int[] { 5001, 5031, 5034, 5035, 5036, 5037, 5039, 5046, 5054, 5058, 6028, 6269, 6201, 6200, 6202, 6203, 6148, 6178, 6192, 6191 }))
                                            {
                                                String valDesc = _ind.StaticINData.ValCodes.FindByValCD(val.ValCD).ValDesc;
                                                commentBuilder.Append(valDesc);
                                                // No space is added after a description that ends in
                                                // a hyphen, so the value runs straight on. An empty
                                                // ValDesc makes this Substring throw.
                                                if (valDesc.Substring(valDesc.Length - 1, 1) != "-")
                                                    commentBuilder.Append(" ");
                                                if (val.sValue.Length > 0)
                                                    commentBuilder.Append(val.sValue.Substring(4, 2) + "/" + val.sValue.Substring(6, 2) + "/" + val.sValue.Substring(0, 4));
                                                if (commentBuilder.Length > 0)
                                                    commentBuilder.Append("; ");
                                            }

                                            // Codes in this list are formatted as amounts. sValue
                                            // is parsed as a double with the current culture and
                                            // shown with thousands separators and up to two
                                            // decimals, so "1234.5" becomes "1,234.5". Text that
                                            // does not parse throws and ends the export with -7.
                                            if (InList((int)val.ValCD, new int[] { 5030, 5033, 5080, 5088, 5117, 5118, 6251, 6190, 6187, 6236, 6233, 6234 }))
                                            {
                                                String valDesc = _ind.StaticINData.ValCodes.FindByValCD(val.ValCD).ValDesc;
                                                commentBuilder.Append(valDesc);
                                                if (valDesc.Substring(valDesc.Length - 1, 1) != "-")
                                                    commentBuilder.Append(" ");
                                                commentBuilder.Append(Convert.ToDouble(val.sValue).ToString("#,#.##"));
                                                if (commentBuilder.Length > 0)
                                                    commentBuilder.Append("; ");
                                            }

                                            // This code and 5077 below are appended as raw text,
                                            // with the same description and separator handling as
                                            // the other branches.
                                            if (val.ValCD == 6169)
                                            {
                                                String valDesc = _ind.StaticINData.ValCodes.FindByValCD(val.ValCD).ValDesc;
                                                commentBuilder.Append(valDesc);
                                                if (valDesc.Substring(valDesc.Length - 1, 1) != "-")
                                                    commentBuilder.Append(" ");
                                                commentBuilder.Append(val.sValue);
                                                if (commentBuilder.Length > 0)
                                                    commentBuilder.Append("; ");
                                            }

                                            if (val.ValCD == 5077)
                                            {
                                                String valDesc = _ind.StaticINData.ValCodes.FindByValCD(val.ValCD).ValDesc;
                                                commentBuilder.Append(valDesc);
                                                if (valDesc.Substring(valDesc.Length - 1, 1) != "-")
                                                    commentBuilder.Append(" ");
                                                commentBuilder.Append(val.sValue);
                                                if (commentBuilder.Length > 0)
                                                    commentBuilder.Append("; ");
                                            }
                                        }
                                    }

                                    // The rewritten row is reset to Added, in the same state as
                                    // every other exported row, so the save picks up the new
                                    // comment.
                                    r.Comment = commentBuilder.ToString();
                                    r.AcceptChanges();
                                    r.SetAdded();
                                }
                            }
                        }
                    }

                    // From here until the file is written, both exceptions and a failed save
                    // return -9.
                    ret = -9;

                    //We are now checking to see if any modules were exported before writing the file.
                    if (dsTmpModule.GetChanges() != null)
                        quameraFileExport.TmpModule = dsTmpModule;

                    // The custom interest dataset is handed over even when it is empty, while
                    // TmpModule is assigned only when at least one module row was copied.
                    quameraFileExport.TmpCustInt = dsTmpCustInt;

                    // A file that was not written stops the export here, before any module is removed.
                    if (quameraFileExport.SaveNewFile() != 0)
                    {
                        // A failed save returns before the deletion step, so the open file keeps
                        // all of its modules.
                        CS.Dispose();
                        return ret;
                    }

                    // Exceptions during module deletion return -8, while a delete that reports a
                    // nonzero ReturnCode returns -10 below.
                    ret = -8;

                    //We don't delete the module until the export file has been written.
                    //Check the Remove Export Modules option.  If selected then delete the selected modules.
                    if (_removeExportModulesFromCurrent)
                    {
                        // A single DeleteModuleUtil is reused for every selected module. Its
                        // ClearResults flag is read only after the loop has finished.
                        using (DeleteModuleUtil QUAMERAModuleDel = new DeleteModuleUtil())
                        {
                            QUAMERAModuleDel.IC = _IC;

                            foreach (var item in _selectedModules)
                            {
                                QUAMERAModuleDel.ModNo = item;
                                QUAMERAModuleDel.DeleteModule();

                                // Stops at the first failed delete. Modules already deleted stay
                                // deleted; the export file has already been saved.
                                if (QUAMERAModuleDel.ReturnCode != 0)
                                {
                                    // The return code is appended directly after the period, with
                                    // no space between them.
                                    QUAMERAMessageBox.Show(this._IC.MainFrm, "An error occurred performing module delete." + QUAMERAModuleDel.ReturnCode, "Delete Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    CS.Dispose();
                                    return -10;
                                }
                            }

                            //The ClearResults return value isn't available outside this class scope
                            //until "After" the last module in the _selectedModules collection has been removed.
                            //The results file needs to be purged and the results tables need to be purged to remove the old results.

                            if (QUAMERAModuleDel.ClearResults)
                            {
                                using (ComputeResultsControl RC = new ComputeResultsControl(_IC))
                                {
                                    // The results to clear are identified by the Identifier in the
                                    // open file's first FileInfo row.
                                    RC.Identifier = _IC.DMIGeneral.FileInfo[0].Identifier;
                                    RC.ClearSavedResults();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                //Output unexpected Exceptions.
                DataUtil.TraceWrite(e);
                CS.Dispose();
                return ret;
            }

            //Close the status screen.
            CS.Dispose();

            // Zero is returned only after the file has been saved and, if requested, every
            // selected module has been deleted.
            return 0;
        }

        /// <summary>
        /// This is a linear search through the array. The comment rebuild calls it several times
        /// for each value row.
        /// </summary>
        private bool InList(int item, int[] list)
        {
            return list.Contains(item);
        }

        /// <summary>
        /// Builds a fresh dsPenEstPayCorp that holds only this module's rows from all seven
        /// corporate estimated-payment tables, each marked Added. When _IC.DMIPenEstPayCorp is
        /// null, the result is an empty dataset whose GetChanges is null, so the caller merges
        /// nothing.
        /// </summary>
        private dsPenEstPayCorp LoadPenEstPayCorp(int ModNo)
        {
            TypedDataSets.dsPenEstPayCorp tmpDS = new dsPenEstPayCorp();

            if (_IC.DMIPenEstPayCorp != null)
            {
                // The whole source dataset is accepted, not just this module's rows, because
                // SetAdded needs each row to be Unchanged. This also commits pending edits in the
                // open file for every module.
                _IC.DMIPenEstPayCorp.AcceptChanges();

                foreach (var r in _IC.DMIPenEstPayCorp.PenEstCorpCalc.Select("ModNo=" + ModNo))
                {
                    var penEstCorpCalcRow = (dsPenEstPayCorp.PenEstCorpCalcRow)r;
                    penEstCorpCalcRow.SetAdded();
                    tmpDS.PenEstCorpCalc.ImportRow(penEstCorpCalcRow);
                }
                foreach (var r in _IC.DMIPenEstPayCorp.PenEstCorpPayments.Select("ModNo=" + ModNo))
                {
                    var penEstCorpPaymentsRow = (dsPenEstPayCorp.PenEstCorpPaymentsRow)r;
                    penEstCorpPaymentsRow.SetAdded();
                    tmpDS.PenEstCorpPayments.ImportRow(penEstCorpPaymentsRow);
                }
                foreach (var r in _IC.DMIPenEstPayCorp.PenEstCorpCredElec.Select("ModNo=" + ModNo))
                {
                    var rPenEstCorpCredElecRow = (dsPenEstPayCorp.PenEstCorpCredElecRow)r;
                    rPenEstCorpCredElecRow.SetAdded();
                    tmpDS.PenEstCorpCredElec.ImportRow(rPenEstCorpCredElecRow);
                }
                foreach (var r in _IC.DMIPenEstPayCorp.PenEstCorpExistPen.Select("ModNo=" + ModNo))
                {
                    var rPenEstCorpExistPenRow = (dsPenEstPayCorp.PenEstCorpExistPenRow)r;
                    rPenEstCorpExistPenRow.SetAdded();
                    tmpDS.PenEstCorpExistPen.ImportRow(rPenEstCorpExistPenRow);
                }
                foreach (var r in _IC.DMIPenEstPayCorp.PenEstCorpWith.Select("ModNo=" + ModNo))
                {
                    var rPenEstCorpWithRow = (dsPenEstPayCorp.PenEstCorpWithRow)r;
                    rPenEstCorpWithRow.SetAdded();
                    tmpDS.PenEstCorpWith.ImportRow(rPenEstCorpWithRow);
                }
                foreach (var r in _IC.DMIPenEstPayCorp.PenEstCorpDisRelief.Select("ModNo=" + ModNo))
                {
                    var rPenEstCorpDisReliefRow = (dsPenEstPayCorp.PenEstCorpDisReliefRow)r;
                    rPenEstCorpDisReliefRow.SetAdded();
                    tmpDS.PenEstCorpDisRelief.ImportRow(rPenEstCorpDisReliefRow);
                }
                foreach (var r in _IC.DMIPenEstPayCorp.PenEstCorpSchedA.Select("ModNo=" + ModNo))
                {
                    var rPenEstCorpSchedARow = (dsPenEstPayCorp.PenEstCorpSchedARow)r;
                    rPenEstCorpSchedARow.SetAdded();
                    tmpDS.PenEstCorpSchedA.ImportRow(rPenEstCorpSchedARow);
                }
            }

            // Every row in tmpDS was imported in the Added state, which is what the caller's
            // GetChanges test and Merge rely on.
            return tmpDS;
        }

        /// <summary>
        /// Works like LoadPenEstPayCorp on the seven individual estimated-payment tables. It
        /// returns an empty dataset when _IC.DMIPenEstPayInd is null.
        /// </summary>
        private dsPenEstPayInd LoadPenEstPayInd(int ModNo)
        {
            TypedDataSets.dsPenEstPayInd tmpDS = new dsPenEstPayInd();

            if (_IC.DMIPenEstPayInd != null)
            {
                // The source must be accepted before SetAdded can be called on its rows. This
                // commits pending edits for all modules in the individual dataset.
                _IC.DMIPenEstPayInd.AcceptChanges();

                foreach (var r in _IC.DMIPenEstPayInd.PenEstIndCalc.Select("ModNo=" + ModNo))
                {
                    var penEstIndCalcRow = (dsPenEstPayInd.PenEstIndCalcRow)r;
                    penEstIndCalcRow.SetAdded();
                    tmpDS.PenEstIndCalc.ImportRow(penEstIndCalcRow);
                }
                foreach (var r in _IC.DMIPenEstPayInd.PenEstIndPayments.Select("ModNo=" + ModNo))
                {
                    var penEstIndPaymentsRow = (dsPenEstPayInd.PenEstIndPaymentsRow)r;
                    penEstIndPaymentsRow.SetAdded();
                    tmpDS.PenEstIndPayments.ImportRow(penEstIndPaymentsRow);
                }
                foreach (var r in _IC.DMIPenEstPayInd.PenEstIndCredElec.Select("ModNo=" + ModNo))
                {
                    var rPenEstIndCredElecRow = (dsPenEstPayInd.PenEstIndCredElecRow)r;
                    rPenEstIndCredElecRow.SetAdded();
                    tmpDS.PenEstIndCredElec.ImportRow(rPenEstIndCredElecRow);
                }
                foreach (var r in _IC.DMIPenEstPayInd.PenEstIndExistPen.Select("ModNo=" + ModNo))
                {
                    var rPenEstIndExistPenRow = (dsPenEstPayInd.PenEstIndExistPenRow)r;
                    rPenEstIndExistPenRow.SetAdded();
                    tmpDS.PenEstIndExistPen.ImportRow(rPenEstIndExistPenRow);
                }
                foreach (var r in _IC.DMIPenEstPayInd.PenEstIndWith.Select("ModNo=" + ModNo))
                {
                    var rPenEstIndWithRow = (dsPenEstPayInd.PenEstIndWithRow)r;
                    rPenEstIndWithRow.SetAdded();
                    tmpDS.PenEstIndWith.ImportRow(rPenEstIndWithRow);
                }
                foreach (var r in _IC.DMIPenEstPayInd.PenEstIndDisRelief.Select("ModNo=" + ModNo))
                {
                    var rPenEstIndDisReliefRow = (dsPenEstPayInd.PenEstIndDisReliefRow)r;
                    rPenEstIndDisReliefRow.SetAdded();
                    tmpDS.PenEstIndDisRelief.ImportRow(rPenEstIndDisReliefRow);
                }
                foreach (var r in _IC.DMIPenEstPayInd.PenEstIndSchedAI.Select("ModNo=" + ModNo))
                {
                    dsPenEstPayInd.PenEstIndSchedAIRow rPenEstIndSchedAIRow = (dsPenEstPayInd.PenEstIndSchedAIRow)r;
                    rPenEstIndSchedAIRow.SetAdded();
                    tmpDS.PenEstIndSchedAI.ImportRow(rPenEstIndSchedAIRow);
                }
            }

            return tmpDS;
        }

        /// <summary>
        /// Works like the other loaders on the five fraud penalty tables, collecting this module's
        /// rows as Added. When _IC.DMIPenFraud is null it returns an empty dataset, which the
        /// caller skips because GetChanges is null.
        /// </summary>
        private dsPenFraud LoadPenFraud(int ModNo)
        {
            TypedDataSets.dsPenFraud tmpDS = new dsPenFraud();

            if (_IC.DMIPenFraud != null)
            {
                // As in the other loaders, the whole fraud dataset is accepted so that SetAdded is
                // allowed on each selected row.
                _IC.DMIPenFraud.AcceptChanges();

                foreach (var r in _IC.DMIPenFraud.PenFraudCalc.Select("ModNo=" + ModNo))
                {
                    var penFraudCalcRow = (dsPenFraud.PenFraudCalcRow)r;
                    penFraudCalcRow.SetAdded();
                    tmpDS.PenFraudCalc.ImportRow(penFraudCalcRow);
                }
                foreach (var r in _IC.DMIPenFraud.PenFraudTaxAdj.Select("ModNo=" + ModNo))
                {
                    var penFraudTaxAdjRow = (dsPenFraud.PenFraudTaxAdjRow)r;
                    penFraudTaxAdjRow.SetAdded();
                    tmpDS.PenFraudTaxAdj.ImportRow(penFraudTaxAdjRow);
                }
                foreach (var r in _IC.DMIPenFraud.PenFraudTotalTax.Select("ModNo=" + ModNo))
                {
                    var rPenFraudTotalTaxRow = (dsPenFraud.PenFraudTotalTaxRow)r;
                    rPenFraudTotalTaxRow.SetAdded();
                    tmpDS.PenFraudTotalTax.ImportRow(rPenFraudTotalTaxRow);
                }
                foreach (var r in _IC.DMIPenFraud.PenFraudIntComp.Select("ModNo=" + ModNo))
                {
                    var rPenFraudIntCompRow = (dsPenFraud.PenFraudIntCompRow)r;
                    rPenFraudIntCompRow.SetAdded();
                    tmpDS.PenFraudIntComp.ImportRow(rPenFraudIntCompRow);
                }
                foreach (var r in _IC.DMIPenFraud.PenFraudExist.Select("ModNo=" + ModNo))
                {
                    var rPenFraudExistRow = (dsPenFraud.PenFraudExistRow)r;
                    rPenFraudExistRow.SetAdded();
                    tmpDS.PenFraudExist.ImportRow(rPenFraudExistRow);
                }
            }

            // The returned dataset is separate from the open file, so merging it into the exporter
            // does not add rows back to the open file's tables.
            return tmpDS;
        }
    }
}
