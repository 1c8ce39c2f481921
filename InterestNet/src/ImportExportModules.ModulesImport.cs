/*
 * Imports the modules chosen in _selectedModules from an export file into the data file open in
 * _IC, while a progress screen is shown. ProcessModulesImport reloads the file through
 * OpenDMIFileForImport and rejects it when _fileRelease is newer on its first two release parts.
 * For each chosen module it adds a missing TIN row, settles description clashes with the user,
 * takes a module number from GetNextModNo, and copies the module's interest tables and child rows
 * under that number. SaveImportModule then persists the result, and FileInfo.ModCount is brought
 * in line with the module count. Negative return codes name the stage that stopped.
 */
#define LAP // uncomment when building lap, comment when building TPS 

using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;

using DataVdb;
using IxdaRix;
using DMICustomMessageBox;
using TypedDataSets;
using TPSPlugInLib;
using SOLTrackingPlugInLib;
using InterestRatesPlugInLib;
using ReportingUtils;
using AutoUpdate;



namespace InterestNet
{
    public sealed partial class ImportExportModules : IDisposable
    {
        /// <summary>
        /// Returns 0 when SaveImportModule reports success, and the opener's ErrorCode when the
        /// file cannot be reopened. It returns -2 when the user cancels at a duplicate description
        /// and -3 when the release check rejects the file. After a caught exception it returns
        /// whatever returnVal holds: -1 up to the release check, -4 inside the module loop, and -6
        /// or 0 once saving has begun. Every return inside the try, and the one after it, disposes
        /// the progress screen CS first.
        /// </summary>
        public int ProcessModulesImport()
        {
            // Both locals are fixed here, so the null-and-licensable test below always passes and
            // the prep screen is shown before the import starts.
            List<int> listOfSelectedModules = null;
            bool isLicensable = true;
            // CS is a field; it is placed and sized from the main form's bounds and is disposed on
            // every return path below.
            CS = new CalcStatus(_IC.MainFrm.Top, _IC.MainFrm.Left, _IC.MainFrm.Height, _IC.MainFrm.Width);
            // if no passed in counter, then calc status loop returns before rundatacalcs is actually being done, so set visible in this
            // case only.
            if (listOfSelectedModules == null)
            {
                if (isLicensable)
                {
                    CS.Show();
                    CS.launchPrepScreen("Importing Data ... Please Wait", false);
                }
            }
            PenaltyCompCSharpToC.ProgressCallbackDelegate progress = CS.ReportProgressEventHandler;
 
            int returnVal = 0;
            try
            {
                // From here until the release check, a caught exception returns -1.
                returnVal = -1;
                // The opener is built over the path already held in _fileData and is disposed by
                // the using block. With LoadForFileSelection false, ProcessOpen returns the loaded
                // file data, which replaces _fileData for the rest of the method.
                using (OpenDMIFileForImport fop = new OpenDMIFileForImport(_IC, _fileData.filePath))
                {
                    fop.LoadForFileSelection = false;
                    _fileData = fop.ProcessOpen();

                    // A null result means the open failed, so the opener's own ErrorCode is
                    // returned instead of -1.
                    if (_fileData == null)
                    {
                        CS.Dispose();
                        return fop.ErrorCode;
                    }

                }

                // This is the highest ModNo in the open file, found by sorting descending and
                // taking the first row, or 0 when the table is empty. It is handed by reference to
                // GetNextModNo for each imported module.
                int prefECounter = (_IC.DMIModule.Module.Count == 0) ? 0 : (int)_IC.DMIModule.Module.Select("", "ModNo desc")[0]["ModNo"];
                int _tinCount = _IC.DMIModule.TIN.Count();
                int intRel = 0;
                int midRel = 0;
                int minerrRel = 0;
                // The import file's release comes from the first FileInfo row's nRelease,
                // converted by DataUtil.FIN48ConvertRelease and split on dots into up to three
                // numeric parts. A non-numeric part makes Convert.ToInt32 throw, and the catch
                // then returns -1.
                string rel = DataUtil.FIN48ConvertRelease(_fileData.genaral.FileInfo.Select("")[0]["nRelease"].ToString());
                string[] relArr = rel.Split('.');
                intRel = Convert.ToInt32(relArr[0]);
                if (relArr.Length > 1)
                {
                    midRel = Convert.ToInt32(relArr[1]);
                }
                else
                {
                    midRel = 0;
                }
                if (relArr.Length > 2)
                {
                    minerrRel = Convert.ToInt32(relArr[2]);
                }
                else
                {
                    minerrRel = 0;
                }
                // Packs the parts into one number with three decimal digits for each lower part:
                // "5.12.3" gives 5*1000000 + 12*1000 + 3 = 5012003, and "5.12" gives 5012000. Each
                // lower part keeps its own three digits only while it is below 1000.
                int impFileRel = (intRel * 1000000) + (midRel * 1000) + minerrRel;
                if (_fileData == null)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "File Data and Id object not set.", "Missing Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                // The same packing is applied to _fileRelease, with missing parts again counted as
                // 0.
                relArr = _fileRelease.Split('.');
                intRel = Convert.ToInt32(relArr[0]);
                if (relArr.Length > 1)
                {
                    midRel = Convert.ToInt32(relArr[1]);
                }
                else
                {
                    midRel = 0;
                }
                if (relArr.Length > 2)
                {
                    minerrRel = Convert.ToInt32(relArr[2]);
                }
                else
                {
                    minerrRel = 0;
                }
                int fileRel = (intRel * 1000000) + (midRel * 1000) + minerrRel;


                // Integer division by 1000 drops the third part, so only the first two parts are
                // compared. A _fileRelease of "5.13.0" (5013) against an import file at "5.12.9"
                // (5012) stops the import with -3, while "5.12.9" against "5.12.1" passes.
                if ((int)(fileRel / 1000) > (int)(impFileRel / 1000))
                {
                    DMIMessageBox.Show(_IC.MainFrm, "The module file chosen to be imported was exported from a system with a later version than this system.  As a result, the modules may not be compatible with this system.  The system must be updated to the latest release before this file can be imported.", "Incompatible System Version", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    CS.Dispose();
                    return returnVal = -3;
                }

                // Any exception raised while modules are copied, including inside the Import
                // helpers, returns -4.
                returnVal = -4;
                
                // Every module row in the export file is visited, but only those whose original
                // ModNo is in _selectedModules are imported; the others are skipped.
                foreach (dsModule.ModuleRow rModule in _fileData.module.Module)
                {
                    if (this._selectedModules.Contains(rModule.ModNo))
                    {
                        // fda gathers per-module staging copies of the module and proc rows, and
                        // it is passed to the Import helpers at the end of the iteration.
                        FileDataAndID fda = null;
                        fda = new FileDataAndID();

                        // see if TIN already exists
                        if (this._IC.DMIModule.TIN.FindByIDNo(rModule.IDNo) == null)
                        {
                            // When the module's IDNo has no TIN row in the open file, one is added
                            // with UserAdded = 1. Its name comes from the export file's TIN row
                            // when present, or "n/a" otherwise. This runs before the duplicate
                            // check, so the TIN row stays even if the module is then skipped.
                            dsModule.TINRow rNewTIN = this._IC.DMIModule.TIN.NewTINRow();
                            rNewTIN.IDNo = rModule.IDNo;
                            // create taxpayer name
                            if (this._fileData.module.TIN.FindByIDNo(rModule.IDNo) != null)
                                rNewTIN.TPName = this._fileData.module.TIN.FindByIDNo(rModule.IDNo).TPName;
                            else
                                rNewTIN.TPName = "n/a";
                            rNewTIN.UserAdded = 1;
                            this._IC.DMIModule.TIN.AddTINRow(rNewTIN);
                        }


                        // see if a module by this name, tin, tax type exists
                        if (this._IC.DMIModule.Module.Select("IDNo = '" + rModule.IDNo.ToString() + "' and TaxType = " + rModule.TaxType + " and ModDesc = '" + rModule.ModDesc.Replace("'", "''") + "' and TaxYear = " + rModule.TaxYear + " and TaxMonth = " + rModule.TaxMonth + " and JurCD = " + rModule.JurCD).Length > 0)
                        {
                            // then give the module a different name (that doesn't exists) and give user message
                            bool loopagain = false;
                            // cancel ends the whole import after the loop, while loopagain skips
                            // only this module; neither is set when the user accepts the new
                            // description.
                            bool cancel = false;
                            // Suffixes start at _2 and count up until no module with the same
                            // IDNo, TaxType, TaxYear, TaxMonth and JurCD has that description.
                            int descInc = 2;
                            string newDesc = "";
                            while (true)
                            {
                                // The candidate keeps at most the first 16 characters of the
                                // description: "Quarterly Return Adjust" becomes "Quarterly
                                // Return_2", then "Quarterly Return_3" if that is taken too. A
                                // description of 16 characters or fewer is kept whole before the
                                // suffix.
                                newDesc = rModule.ModDesc.Substring(0, (rModule.ModDesc.Length > 16 ? 16 : rModule.ModDesc.Length)) + "_" + descInc.ToString();
                                // This uses the same six-column match as the duplicate test, with
                                // single quotes doubled so the filter's string literal stays
                                // valid. The loop exits only through one of the three dialog
                                // answers below.
                                if (this._IC.DMIModule.Module.Select("IDNo = '" + rModule.IDNo.ToString() + "' and TaxType = " + rModule.TaxType + " and ModDesc = '" + newDesc.Replace("'", "''") + "' and TaxYear = " + rModule.TaxYear + " and TaxMonth = " + rModule.TaxMonth + " and JurCD = " + rModule.JurCD).Length == 0)
                                {
                                    // The dialog shows the IDNo, the tax type description looked
                                    // up in _ind.StaticINData, the year with a zero-padded month,
                                    // and the current description. Yes renames, No skips and
                                    // Cancel stops.
                                    DialogResult dr = DMIMessageBox.Show(_IC.MainFrm, "The selected transcript: \n\n" +
                                        rModule.IDNo + "\n" +
                                        _ind.StaticINData.TaxType.FindByTaxType(rModule.TaxType).sDesc + "\n" +
                                        rModule.TaxYear + "/" +
                                         rModule.TaxMonth.ToString().PadLeft(2, '0') +
                                        " Module Description - " + rModule.ModDesc +
                                        "\n\nalready exists in this file.  The module will be imported with a description of  " + newDesc +
                                        " in order to make it unique if desired. \n\nClick the Yes button to import the module with the new description OR \nclick the No button to skip this module and continue importing others OR \nClick the Cancel button to exit module import.", "Module Exists", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                                    if (dr == DialogResult.Yes)
                                    {
                                        // The rename is written to the export file's own row, so
                                        // the ImportRow copy below carries the new description.
                                        rModule.ModDesc = newDesc;
                                        break;
                                    }
                                    else if (dr == DialogResult.No)
                                    {
                                        // The continue below skips the module before GetNextModNo
                                        // is called, so no module number is used up for it.
                                        loopagain = true;
                                        break;
                                    }
                                    else
                                    {
                                        cancel = true;
                                        break;
                                    }
                                }
                                else
                                {
                                    descInc++;
                                }
                            }

                            if (cancel)
                            {
                                CS.Dispose();
                                // This returns before SaveImportModule runs, so this method does
                                // not save rows already copied into _IC's tables for earlier
                                // modules.
                                return returnVal = -2;
                            }

                            if (loopagain)
                            {
                                continue;
                            }
                        }

                        //18CMR-7677/power6  - must create new mod no if existing module no isn't the next sequential.
                        int prefLModNo = this.GetNextModNo(ref prefECounter);

                        // This is set only when the module's declared interest table is missing
                        // from both _ind.JurInt and _ind.CustInt but present in the export file;
                        // that table is then copied in below.
                        bool addDecInt = false;
                        // see if Jur's Declared Int Table Exists or CO's Dec Int Table exists
                        if (this._ind.JurInt.DecIntTbls.FindByIntNo(rModule.IntNo) == null && this._ind.CustInt.DecIntTbls.FindByIntNo(rModule.IntNo) == null)
                        {
                            // if exists, then use it.
                            if (this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo) != null)
                            {
                                addDecInt = true;
                            }
                            // otherwise use 1.  
                            else
                            {
                                // With no table anywhere, the module is pointed at table 1 of its
                                // jurisdiction, so JurCD 3 gives IntNo 3001. The change is made on
                                // the source row before it is copied, so the imported module
                                // carries it.
                                rModule.IntNo = (rModule.JurCD * 1000) + 1;
                            }

                        }

                        // The export file's child rows are still keyed by this original number, so
                        // each filter below selects with prefELModNo and each copy is re-keyed to
                        // prefLModNo.
                        int prefELModNo = rModule.ModNo; //18CMR-7677/power6  - keep this one; it will be used as a filter on the proc tables
                        // The module row is first copied into a fresh staging dsModule, so its key
                        // can change without altering the export file's row.
                        fda.module = new dsModule();
                        fda.module.Module.ImportRow(rModule);
                        dsModule.ModuleRow newMod = fda.module.Module.FindByModNo(rModule.ModNo);
                        // Changing ModNo changes the row's primary key, which is why the row had
                        // to be found by the old number first.
                        newMod.ModNo = prefLModNo;
                        // AcceptChanges makes the row Unchanged, which SetAdded requires. The row
                        // then reaches _IC as a new Added row under the new number, with no
                        // original version holding the old one.
                        newMod.AcceptChanges();
                        newMod.SetAdded();
                        // ImportRow keeps the row state, so the module arrives in _IC.DMIModule as
                        // Added.
                        this._IC.DMIModule.Module.ImportRow(newMod);

                        // transcripts are now by module and only have bound rows when the module is 
                        // imported, and there is valid inter data.  Once we have this row the strings in the 
                        // row are saved based on language preference when WG1 is opened - so, they don't need 
                        // handled here.

                        if (addDecInt)
                        {
                            // The declared interest header is copied field by field from the
                            // export file into _ind.CustInt, and again below into _IC.DMICustInt,
                            // so both hold the table.
                            TypedDataSets.CustInt.DecIntTblsRow dRow = this._ind.CustInt.DecIntTbls.NewDecIntTblsRow();
                            dRow.JurCD = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).JurCD;
                            dRow.IntNo = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).IntNo;
                            dRow.HdrUnd = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).HdrUnd;
                            dRow.HdrLCU = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).HdrLCU;
                            dRow.HdrOvr = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).HdrOvr;
                            dRow.HdrGATT = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).HdrGATT;
                            dRow.CalcOff = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).CalcOff;
                            dRow.Diff1 = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).Diff1;
                            dRow.Diff2 = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).Diff2;
                            dRow.Diff3 = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).Diff3;
                            dRow.Diff4 = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).Diff4;
                            dRow.ByQtr = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).ByQtr;
                            dRow.sDesc = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).sDesc;
                            dRow.Comm = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).Comm;
                            dRow.SpecCDs = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).SpecCDs;
                            dRow.IntFileDate = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).IntFileDate;
                            dRow.IntFileTime = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).IntFileTime;
                            this._ind.CustInt.DecIntTbls.AddDecIntTblsRow(dRow);

                            TypedDataSets.CustInt.InterestTblsRow iRow = null;
                            // Every interest rate row for the IntNo is copied into _ind.CustInt,
                            // then looked up by IntNo and BegDate to be marked Added.
                            foreach (DataRow iRowOrg in this._fileData.CustIn.InterestTbls.Select("IntNo=" + rModule.IntNo))
                            {
                                iRow = (TypedDataSets.CustInt.InterestTblsRow)iRowOrg;
                                this._ind.CustInt.InterestTbls.ImportRow(iRow);
                                // SetAdded throws unless the row is Unchanged, so the export
                                // file's rate rows must be Unchanged for this step to succeed.
                                this._ind.CustInt.InterestTbls.FindByIntNoBegDate(iRow.IntNo, iRow.BegDate).SetAdded();
                            }




                            // DMICustInt is created on demand so that the second copy has a
                            // target.
                            if (this._IC.DMICustInt == null)
                            {
                                this._IC.DMICustInt = new TypedDataSets.CustInt();
                            }

                            // This is a second, identical copy of the header, made for
                            // _IC.DMICustInt.
                            dRow = this._IC.DMICustInt.DecIntTbls.NewDecIntTblsRow();
                            dRow.JurCD = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).JurCD;
                            dRow.IntNo = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).IntNo;
                            dRow.HdrUnd = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).HdrUnd;
                            dRow.HdrLCU = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).HdrLCU;
                            dRow.HdrOvr = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).HdrOvr;
                            dRow.HdrGATT = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).HdrGATT;
                            dRow.CalcOff = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).CalcOff;
                            dRow.Diff1 = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).Diff1;
                            dRow.Diff2 = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).Diff2;
                            dRow.Diff3 = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).Diff3;
                            dRow.Diff4 = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).Diff4;
                            dRow.ByQtr = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).ByQtr;
                            dRow.sDesc = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).sDesc;
                            dRow.Comm = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).Comm;
                            dRow.SpecCDs = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).SpecCDs;
                            dRow.IntFileDate = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).IntFileDate;
                            dRow.IntFileTime = this._fileData.CustIn.DecIntTbls.FindByIntNo(rModule.IntNo).IntFileTime;
                            this._IC.DMICustInt.DecIntTbls.AddDecIntTblsRow(dRow);

                            iRow = null;
                            // Rate rows are copied to _IC.DMICustInt in the same way as to
                            // _ind.CustInt above.
                            foreach (DataRow iRowOrg in this._fileData.CustIn.InterestTbls.Select("IntNo=" + rModule.IntNo))
                            {
                                iRow = (TypedDataSets.CustInt.InterestTblsRow)iRowOrg;
                                this._IC.DMICustInt.InterestTbls.ImportRow(iRow);
                                this._IC.DMICustInt.InterestTbls.FindByIntNoBegDate(iRow.IntNo, iRow.BegDate).SetAdded();
                            }

                        }

                        // TINVal rows are matched on IDNo rather than module number, so they carry
                        // no ModNo. proc can be null, hence the separate null test before
                        // filtering.
                        if (this._fileData.proc != null)
                            if (this._fileData.proc.TINVal.Select("IDNo='" + rModule.IDNo + "'").Length > 0) // proc is null when fed 990 update year is over - so check for null before checking size
                            {
                                // The view limits the export file's TINVal rows to this IDNo,
                                // sorted by Period and ValCD. ToTable(true, ...) then reduces them
                                // to distinct ValCD and Period pairs.
                                System.Data.DataView vQuery = new System.Data.DataView(this._fileData.proc.TINVal, "IDNo='" + rModule.IDNo + "'", "Period, ValCD", System.Data.DataViewRowState.CurrentRows);
                                DataTable vTable = vQuery.ToTable(true, new string[] { "ValCD", "Period" });

                                // If we don't already have an instance of _IC.DMIProc, create new instance
                                if (_IC.DMIProc == null)
                                {
                                    // DMIProc is created on demand so that the lookups and copies
                                    // below have a table.
                                    this._IC.DMIProc = new TypedDataSets.dsProc();
                                }

                                // Copy TINVal data across local storage and _IC.DMIProc if the TIN doesn't already exist in _IC
                                foreach (DataRow row in vTable.Rows)
                                {
                                    int vALCD = (int)row["ValCD"];
                                    int Period = (int)row["Period"];
                                    // A pair is copied only when the open file has no TINVal row
                                    // for this IDNo, Period and ValCD, so existing values are kept
                                    // over imported ones.
                                    DataRow[] resultRows = _IC.DMIProc.TINVal.Select("IDNo='" + rModule.IDNo + "' AND Period = " + row["Period"].ToString() + " AND ValCD = " + row["ValCD"].ToString());
                                    if (resultRows.Length == 0)
                                    {
                                        // All export rows for the pair are copied, so a pair with
                                        // several sValue entries arrives complete.
                                        DataRow[] TRows = _fileData.proc.TINVal.Select("IDNo='" + rModule.IDNo + "' AND Period = " + row["Period"].ToString() + " AND ValCD = " + row["ValCD"].ToString());
                                        foreach (var trow in TRows)
                                        {
                                            dsProc.TINValRow rTINValRow = this._IC.DMIProc.TINVal.NewTINValRow();
                                            rTINValRow.IDNo = rModule.IDNo.ToString();
                                            rTINValRow.ValCD = (int)trow["ValCD"];
                                            rTINValRow.sValue = trow["sValue"].ToString();
                                            rTINValRow.Period = (int)trow["Period"];
                                            this._IC.DMIProc.TINVal.AddTINValRow(rTINValRow);
                                        }
                                    }
                                }
                                vTable.Dispose();
                            }


                        // Calc result tables are copied only when the export file has proc data.
                        // fda.proc is created in this block, and the later proc tables in the same
                        // iteration reuse that staging set.
                        if (this._fileData.proc != null)
                        {
                            //***********************************************************************
                            //Add all the module calc results
                            //***********************************************************************
                            // If we don't already have an instance of _IC.DMIProc, create new instance
                            if (this._IC.DMIProc == null)
                            {
                                this._IC.DMIProc = new TypedDataSets.dsProc();
                            }

                            fda.proc = new dsProc();

                            // Copy ModVal data across local storage and _IC.DMIProc if the TIN doesn't already exist in _IC
                            if (this._fileData.proc.ModVal.Select("ModNo = " + prefELModNo.ToString()).Length > 0)
                            {
                                // Each ModVal row follows the steps used for every per-module
                                // table below. Any earlier staged row is deleted and removed by
                                // AcceptChanges, then the source row is imported and found by its
                                // old key. It gets the new ModNo, is found again by the new key,
                                // is made Unchanged and marked Added, and is then imported into
                                // _IC.DMIProc.
                                foreach (DataRow rOrg in this._fileData.proc.ModVal.Select("ModNo = " + prefELModNo.ToString()))
                                {
                                    dsProc.ModValRow rModVal = (dsProc.ModValRow)rOrg;
                                    // Clearing before each import keeps at most one row in the
                                    // staging table at any time.
                                    if (fda.proc.ModVal.Count() > 0)
                                        fda.proc.ModVal[0].Delete(); //this is to get around a prob with the input of 1 record and then having the backend stored procedures to not like having a new record added.
                                    fda.proc.ModVal.AcceptChanges();
                                    fda.proc.ModVal.ImportRow(rModVal);


                                    // ModNo is part of the key together with ValCD and sValue, so
                                    // the lookup by prefLModNo on the next line succeeds only
                                    // after this assignment.
                                    fda.proc.ModVal.FindByModNoValCDsValue(rModVal.ModNo, rModVal.ValCD, rModVal.sValue).ModNo = prefLModNo;
                                    dsProc.ModValRow dRow = fda.proc.ModVal.FindByModNoValCDsValue(prefLModNo, rModVal.ValCD, rModVal.sValue);
                                    dRow.AcceptChanges();
                                    dRow.SetAdded();

                                    this._IC.DMIProc.ModVal.ImportRow(dRow);
                                }
                            }

                            // Copy ModNotice data across local storage and _IC.DMIProc if the TIN doesn't already exist in _IC
                            if (this._fileData.proc.ModNotice.Select("ModNo = " + prefELModNo.ToString()).Length > 0)
                            {
                                // ModNotice rows are re-keyed the same way, using ModNo and
                                // NotCDCounter as the key.
                                foreach (DataRow rOrg in this._fileData.proc.ModNotice.Select("ModNo = " + prefELModNo.ToString()))
                                {
                                    dsProc.ModNoticeRow rModNotice = (dsProc.ModNoticeRow)rOrg;
                                    if (fda.proc.ModNotice.Count() > 0)
                                        fda.proc.ModNotice[0].Delete(); //this is to get around a prob with the input of 1 record and then having the backend stored procedures to not like having a new record added.
                                    fda.proc.ModNotice.AcceptChanges();
                                    fda.proc.ModNotice.ImportRow(rModNotice);

                                    fda.proc.ModNotice.FindByModNoNotCDCounter(rModNotice.ModNo, rModNotice.NotCDCounter).ModNo = prefLModNo;
                                    dsProc.ModNoticeRow dRow = fda.proc.ModNotice.FindByModNoNotCDCounter(prefLModNo, rModNotice.NotCDCounter);
                                    dRow.AcceptChanges();
                                    dRow.SetAdded();



                                    this._IC.DMIProc.ModNotice.ImportRow(dRow);
                                }
                            }


                            // Copy ModStatus data across local storage and _IC.DMIProc if the TIN doesn't already exist in _IC
                            if (this._fileData.proc.ModStatus.Select("ModNo = " + prefELModNo.ToString()).Length > 0)
                            {
                                // ModStatus rows are re-keyed using ModNo and StatCDCounter.
                                foreach (DataRow rOrg in this._fileData.proc.ModStatus.Select("ModNo = " + prefELModNo.ToString()))
                                {
                                    dsProc.ModStatusRow rModStat = (dsProc.ModStatusRow)rOrg;
                                    if (fda.proc.ModStatus.Count() > 0)
                                    {
                                        fda.proc.ModStatus[0].Delete();
                                    }
                                    fda.proc.ModStatus.AcceptChanges();
                                    fda.proc.ModStatus.ImportRow(rModStat);
                                    fda.proc.ModStatus.FindByModNoStatCDCounter(rModStat.ModNo, rModStat.StatCDCounter).ModNo = prefLModNo;
                                    dsProc.ModStatusRow dRow = fda.proc.ModStatus.FindByModNoStatCDCounter(prefLModNo, rModStat.StatCDCounter);
                                    dRow.AcceptChanges();
                                    dRow.SetAdded();

                                    this._IC.DMIProc.ModStatus.ImportRow(dRow);
                                }
                            }


                            // Copy MFStat data across local storage and _IC.DMIProc if the TIN doesn't already exist in _IC
                            if (this._fileData.proc.MFStat.Select("ModNo = " + prefELModNo.ToString()).Length > 0)
                            {
                                // MFStat rows are re-keyed using ModNo and MFStatCDCounter.
                                foreach (DataRow rOrg in this._fileData.proc.MFStat.Select("ModNo = " + prefELModNo.ToString()))
                                {
                                    dsProc.MFStatRow rMFStat = (dsProc.MFStatRow)rOrg;
                                    if (fda.proc.MFStat.Count() > 0)
                                        fda.proc.MFStat[0].Delete(); //this is to get around a prob with the input of 1 record and then having the backend stored procedures to not like having a new record added.
                                    fda.proc.MFStat.AcceptChanges();
                                    fda.proc.MFStat.ImportRow(rMFStat);
                                    fda.proc.MFStat.FindByModNoMFStatCDCounter(rMFStat.ModNo, rMFStat.MFStatCDCounter).ModNo = prefLModNo;
                                    dsProc.MFStatRow dRow = fda.proc.MFStat.FindByModNoMFStatCDCounter(prefLModNo, rMFStat.MFStatCDCounter);
                                    dRow.AcceptChanges();
                                    dRow.SetAdded();

                                    this._IC.DMIProc.MFStat.ImportRow(dRow);
                                }
                            }
                        }
                        

                        // Transcript rows sit outside the proc null test, so they are copied even
                        // when the export file has no proc data. They are staged in fda.module and
                        // imported into _IC.DMIModule.
                        if (this._fileData.module.Transcript.Select("ModNo=" + prefELModNo.ToString()).Length > 0)
                        {
                            foreach (DataRow rOrg in this._fileData.module.Transcript.Select("ModNo=" + prefELModNo.ToString()))
                            {
                                dsModule.TranscriptRow rTrans = (dsModule.TranscriptRow)rOrg;
                                if (fda.module.Transcript.Count() > 0)
                                    fda.module.Transcript[0].Delete(); //this is to get around a prob with the input of 1 record and then having the backend stored procedures to not like having a new record added.
                                fda.module.Transcript.AcceptChanges();
                                fda.module.Transcript.ImportRow(rTrans);
                                fda.module.Transcript.FindByModNoTxnNo(rTrans.ModNo, rTrans.TxnNo).ModNo = prefLModNo;
                                dsModule.TranscriptRow dRow = fda.module.Transcript.FindByModNoTxnNo(prefLModNo, rTrans.TxnNo);
                                dRow.AcceptChanges();
                                dRow.SetAdded();

                                this._IC.DMIModule.Transcript.ImportRow(dRow);
                            }
                        }

                        // SOLProfileExt rows, keyed by ModNo and TxnNo, follow the same steps into
                        // _IC.DMIModule.
                        if (this._fileData.module.SOLProfileExt.Select("ModNo=" + prefELModNo.ToString()).Length > 0)
                        {
                            foreach (DataRow rOrg in this._fileData.module.SOLProfileExt.Select("ModNo=" + prefELModNo.ToString()))
                            {
                                dsModule.SOLProfileExtRow rSExt = (dsModule.SOLProfileExtRow)rOrg;
                                if (fda.module.SOLProfileExt.Count() > 0)
                                    fda.module.SOLProfileExt[0].Delete(); //this is to get around a prob with the input of 1 record and then having the backend stored procedures to not like having a new record added.
                                fda.module.SOLProfileExt.AcceptChanges();
                                fda.module.SOLProfileExt.ImportRow(rSExt);
                                fda.module.SOLProfileExt.FindByModNoTxnNo(rSExt.ModNo, rSExt.TxnNo).ModNo = prefLModNo;
                                dsModule.SOLProfileExtRow dRow = fda.module.SOLProfileExt.FindByModNoTxnNo(prefLModNo, rSExt.TxnNo);
                                dRow.AcceptChanges();
                                dRow.SetAdded();

                                this._IC.DMIModule.SOLProfileExt.ImportRow(dRow);
                            }
                        }

                        // SOLProfileTxns rows are keyed by ModNo, TxnNo and ProfileTxnNo.
                        if (this._fileData.module.SOLProfileTxns.Select("ModNo=" + prefELModNo.ToString()).Length > 0)
                        {
                            foreach (DataRow rOrg in this._fileData.module.SOLProfileTxns.Select("ModNo=" + prefELModNo.ToString()))
                            {
                                dsModule.SOLProfileTxnsRow rSTxn = (dsModule.SOLProfileTxnsRow)rOrg;
                                if (fda.module.SOLProfileTxns.Count > 0)
                                    fda.module.SOLProfileTxns[0].Delete(); //this is to get around a prob with the input of 1 record and then having the backend stored procedures to not like having a new record added.
                                fda.module.SOLProfileTxns.AcceptChanges();
                                fda.module.SOLProfileTxns.ImportRow(rSTxn);
                                fda.module.SOLProfileTxns.FindByModNoTxnNoProfileTxnNo(rSTxn.ModNo, rSTxn.TxnNo, rSTxn.ProfileTxnNo).ModNo = prefLModNo;
                                dsModule.SOLProfileTxnsRow dRow = fda.module.SOLProfileTxns.FindByModNoTxnNoProfileTxnNo(prefLModNo, rSTxn.TxnNo, rSTxn.ProfileTxnNo);
                                dRow.AcceptChanges();
                                dRow.SetAdded();

                                this._IC.DMIModule.SOLProfileTxns.ImportRow(dRow);
                            }
                        }

                        // PenaltySummary rows are keyed by ModNo and PenNo.
                        if (this._fileData.module.PenaltySummary.Select("ModNo=" + prefELModNo.ToString()).Length > 0)
                        {
                            foreach (DataRow rOrg in this._fileData.module.PenaltySummary.Select("ModNo=" + prefELModNo.ToString()))
                            {
                                dsModule.PenaltySummaryRow rPS = (dsModule.PenaltySummaryRow)rOrg;
                                if (fda.module.PenaltySummary.Count() > 0)
                                    fda.module.PenaltySummary[0].Delete(); //this is to get around a prob with the input of 1 record and then having the backend stored procedures to not like having a new record added.
                                fda.module.PenaltySummary.AcceptChanges();
                                fda.module.PenaltySummary.ImportRow(rPS);
                                fda.module.PenaltySummary.FindByModNoPenNo(rPS.ModNo, rPS.PenNo).ModNo = prefLModNo;
                                dsModule.PenaltySummaryRow dRow = fda.module.PenaltySummary.FindByModNoPenNo(prefLModNo, rPS.PenNo);
                                dRow.AcceptChanges();
                                dRow.SetAdded();

                                this._IC.DMIModule.PenaltySummary.ImportRow(dRow);
                            }
                        }

                        // This block repeats the earlier proc null test, so the fda.proc created
                        // there is set whenever these tables are reached.
                        if (this._fileData.proc != null)
                        {
                            // TranVal rows carry a four-part key of ModNo, TxnNo, ValCD and
                            // sValue, all of which are needed to find the staged row.
                            if (this._fileData.proc.TranVal.Select("ModNo=" + prefELModNo.ToString()).Length > 0)
                            {
                                foreach (DataRow rOrg in this._fileData.proc.TranVal.Select("ModNo=" + prefELModNo.ToString()))
                                {
                                    dsProc.TranValRow rTVal = (dsProc.TranValRow)rOrg;
                                    if (fda.proc.TranVal.Count() > 0)
                                        fda.proc.TranVal[0].Delete(); //this is to get around a prob with the input of 1 record and then having the backend stored procedures to not like having a new record added.
                                    fda.proc.TranVal.AcceptChanges();
                                    fda.proc.TranVal.ImportRow(rTVal);
                                    fda.proc.TranVal.FindByModNoTxnNoValCDsValue(rTVal.ModNo, rTVal.TxnNo, rTVal.ValCD,
                                        rTVal.sValue).ModNo = prefLModNo;
                                    dsProc.TranValRow dRow = fda.proc.TranVal.FindByModNoTxnNoValCDsValue(prefLModNo, rTVal.TxnNo, rTVal.ValCD,
                                        rTVal.sValue);
                                    dRow.AcceptChanges();
                                    dRow.SetAdded();

                                    this._IC.DMIProc.TranVal.ImportRow(dRow);
                                }
                            }

                            // Abstract rows are keyed by ModNo, TxnNo and AbstCounter.
                            if (this._fileData.proc.Abstract.Select("ModNo=" + prefELModNo.ToString()).Length > 0)
                            {
                                foreach (DataRow rOrg in this._fileData.proc.Abstract.Select("ModNo=" + prefELModNo.ToString()))
                                {
                                    dsProc.AbstractRow rAbst = (dsProc.AbstractRow)rOrg;
                                    if (fda.proc.Abstract.Count() > 0)
                                        fda.proc.Abstract[0].Delete(); //this is to get around a prob with the input of 1 record and then having the backend stored procedures to not like having a new record added.
                                    fda.proc.Abstract.AcceptChanges();
                                    fda.proc.Abstract.ImportRow(rAbst);
                                    fda.proc.Abstract.FindByModNoTxnNoAbstCounter(rAbst.ModNo, rAbst.TxnNo, rAbst.AbstCounter).ModNo = prefLModNo;
                                    dsProc.AbstractRow dRow = fda.proc.Abstract.FindByModNoTxnNoAbstCounter(prefLModNo, rAbst.TxnNo, rAbst.AbstCounter);
                                    dRow.AcceptChanges();
                                    dRow.SetAdded();

                                    this._IC.DMIProc.Abstract.ImportRow(dRow);
                                }
                            }

                            // Liability rows are keyed by ModNo, TxnNo and LiabCNT.
                            if (this._fileData.proc.Liability.Select("ModNo=" + prefELModNo.ToString()).Length > 0)
                            {
                                foreach (DataRow rOrg in this._fileData.proc.Liability.Select("ModNo=" + prefELModNo.ToString()))
                                {
                                    dsProc.LiabilityRow rLia = (dsProc.LiabilityRow)rOrg;
                                    if (fda.proc.Liability.Count() > 0)
                                        fda.proc.Liability[0].Delete(); //this is to get around a prob with the input of 1 record and then having the backend stored procedures to not like having a new record added.
                                    fda.proc.Liability.AcceptChanges();
                                    fda.proc.Liability.ImportRow(rLia);
                                    fda.proc.Liability.FindByModNoTxnNoLiabCNT(rLia.ModNo, rLia.TxnNo, rLia.LiabCNT).ModNo = prefLModNo;
                                    dsProc.LiabilityRow dRow = fda.proc.Liability.FindByModNoTxnNoLiabCNT(prefLModNo, rLia.TxnNo, rLia.LiabCNT);
                                    dRow.AcceptChanges();
                                    dRow.SetAdded();

                                    this._IC.DMIProc.Liability.ImportRow(dRow);
                                }
                            }

                            // Ret11Abstract rows are keyed by ModNo, TxnNo and TxnCounter.
                            if (this._fileData.proc.Ret11Abstract.Select("ModNo=" + prefELModNo.ToString()).Length > 0)
                            {
                                foreach (DataRow rOrg in this._fileData.proc.Ret11Abstract.Select("ModNo=" + prefELModNo.ToString()))
                                {
                                    dsProc.Ret11AbstractRow rR11Abst = (dsProc.Ret11AbstractRow)rOrg;
                                    if (fda.proc.Ret11Abstract.Count() > 0)
                                        fda.proc.Ret11Abstract[0].Delete(); //this is to get around a prob with the input of 1 record and then having the backend stored procedures to not like having a new record added.
                                    fda.proc.Ret11Abstract.AcceptChanges();
                                    fda.proc.Ret11Abstract.ImportRow(rR11Abst);
                                    fda.proc.Ret11Abstract.FindByModNoTxnNoTxnCounter(rR11Abst.ModNo, rR11Abst.TxnNo, rR11Abst.TxnCounter).ModNo = prefLModNo;
                                    dsProc.Ret11AbstractRow dRow = fda.proc.Ret11Abstract.FindByModNoTxnNoTxnCounter(prefLModNo, rR11Abst.TxnNo, rR11Abst.TxnCounter);
                                    dRow.AcceptChanges();
                                    dRow.SetAdded();

                                    this._IC.DMIProc.Ret11Abstract.ImportRow(dRow);
                                }
                            }

                            // Copy StateRed data across local storage and _IC.DMIProc if the TIN doesn't already exist in _IC
                            if (this._fileData.proc.StateRed.Select("ModNo=" + prefELModNo.ToString()).Length > 0)
                            {
                                // StateRed rows use the same ModNo, TxnNo and TxnCounter key as
                                // Ret11Abstract.
                                foreach (DataRow rOrg in this._fileData.proc.StateRed.Select("ModNo=" + prefELModNo.ToString()))
                                {
                                    dsProc.StateRedRow rSR = (dsProc.StateRedRow)rOrg;
                                    if (fda.proc.StateRed.Count() > 0)
                                        fda.proc.StateRed[0].Delete(); //this is to get around a prob with the input of 1 record and then having the backend stored procedures to not like having a new record added.
                                    fda.proc.StateRed.AcceptChanges();
                                    fda.proc.StateRed.ImportRow(rSR);
                                    
                                    fda.proc.StateRed.FindByModNoTxnNoTxnCounter(rSR.ModNo, rSR.TxnNo, rSR.TxnCounter).ModNo = prefLModNo;
                                    dsProc.StateRedRow dRow = fda.proc.StateRed.FindByModNoTxnNoTxnCounter(prefLModNo, rSR.TxnNo, rSR.TxnCounter);
                                    dRow.AcceptChanges();
                                    dRow.SetAdded();

                                    this._IC.DMIProc.StateRed.ImportRow(dRow);
                                }
                            }

                        }

                        // The remaining tables are handed to these helpers with the original
                        // number, the new number and the staging sets. This happens after the
                        // module row and the tables above are in place.
                        this.ImportPenFTD(prefELModNo, prefLModNo, fda);
                        this.ImportEstPayCorp(prefELModNo, prefLModNo, fda);
                        this.ImportEstPayInd(prefELModNo, prefLModNo, fda);
                        this.ImportPenFTFP(prefELModNo, prefLModNo, fda);
                        this.ImportPenFraud(prefELModNo, prefLModNo, fda);
                        this.ImportQuickCalc(prefELModNo, prefLModNo, fda);
                    }
                }

                // From here a caught exception returns -6 unless SaveImportModule has already
                // returned 0.
                returnVal = -6;
                // Only a zero result sets the success code. A non-zero result leaves -6, and the
                // module count below is still updated.
                if (SaveImportModule() == 0)
                {
                    returnVal = 0;
                }

                // keep the module count correct after an import
                dsGeneral.FileInfoRow rf = this._IC.DMIGeneral.FileInfo[0];
                if (rf != null)
                {

                    // ModCount is set to the number of module rows in the open file, which now
                    // includes the imported ones.
                    if (rf.ModCount != this._IC.DMIModule.Module.Count)
                    {
                        rf.ModCount = this._IC.DMIModule.Module.Count;
                    }

                    // This writes only when FileInfo has pending edits, such as the ModCount
                    // change, so nothing is saved when the count was already right.
                    if ((this._IC.DMIGeneral.FileInfo.GetChanges() != null))
                    {
                        // Both references point to the whole DMIGeneral dataset, and both are
                        // passed by ref to SaveDataChanges together with the current data file's
                        // path.
                        DataSet pChanges = this._IC.DMIGeneral;
                        DataSet pAdjustedData = this._IC.DMIGeneral;
                        int retCode = vdbDataLayer.SaveDataChanges(this._IC.CurrentDataFile.FilePath, ref pChanges, ref pAdjustedData);
                        // A non-zero code only shows a message; returnVal keeps the value set by
                        // the save step above.
                        if (retCode != 0)
                            _ = DMIMessageBox.Show(_IC.MainFrm, "Error saving module count.  Error Code:" + retCode + "Call support.", "Conversion Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }

                }

            }
            catch (System.Exception ex)
            {
                // The exception is traced, the progress screen is closed, and the stage code
                // reached so far is returned.
                DataUtil.TraceWrite(ex);
                CS.Dispose();
                return returnVal;
            }
            // On a normal exit the screen is closed and the code set by the save step is returned.
            CS.Dispose();
            return returnVal;
        }
    }

}
