/*
 * Loads module and transcript data into WinForms controls and writes their edits back into the
 * module dataset. Each Load*Parent method checks the control's runtime type and reads the current
 * file's FileDefaults row and the rows of _IC.DMIModule. It copies those rows into a typed display
 * table and gives the control a copy. In the single-module group, LoadSingleModuleParent fills the
 * shared _tds tables. UpdateModuleTransData later merges an edited table back into _tds and, when
 * anything is pending, UpdateModuleTrans applies it to the Transcript and SOL profile tables. In
 * the multi-module group, each table given to a control is also merged into _mmds, and the
 * ControlGroup passed to the constructor decides whether _tds or _mmds exists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using InterestNetSingleton;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// One instance serves one ControlGroup. The loaders that need _tds or _mmds depend on the
    /// group chosen in the constructor, so a multi-module loader on a single-module instance, or
    /// the reverse, reaches a null dataset.
    /// </summary>
    public sealed class ControlDataUtils : IDisposable
    {
        /// <summary>
        /// Tracks whether Dispose has been called.
        /// </summary>
        private Boolean disposed = false;
        
        /// <summary>
        /// Set from _IC.DMIModule in the constructor. UpdateModuleTrans writes edits into its
        /// Transcript, SOLProfileExt and SOLProfileTxns tables, while the loaders read the same
        /// dataset through _IC.DMIModule.
        /// </summary>
        private dsModule _DMIds;
        /// <summary>
        /// Working transcript tables. They start as _IC.TransDataSet for the SingleModule group and
        /// are null otherwise. Loading a SingleModuleCtrl replaces them with a new TransData, and
        /// Dispose sets the field to null. The Trans* loaders append rows here, and
        /// UpdateModuleTransData merges edits into it.
        /// </summary>
        private TransData _tds;
        /// <summary>
        /// Created only for the MultiModule group. Every branch of LoadMultiModuleParent merges the
        /// table it hands to a control into this dataset, and MMDS exposes the result.
        /// </summary>
        private MultiModuleData _mmds;
        /// <summary>
        /// The shared IntNetAppObj.Instance, read for file defaults, NetMods, lookup tables,
        /// feature codes, tax-type filter strings and run methods.
        /// </summary>
        private IntNetAppObj _ind;
        /// <summary>
        /// Supplied by the constructor. Every loader reads CurrentFileID and DMIModule through it.
        /// </summary>
        public IntNetCtrls _IC;

        /// <summary>
        /// Fixed at construction and read only there, to choose between setting up _tds and _mmds.
        /// </summary>
        private ControlGroup _cg;

        /// <summary>
        /// Acts only when ctrl is a PenaltyModuleSelectionCtrl; any other control is ignored. It
        /// sets ViewAll, lists the modules that match AccRelTaxTypeString's filter, reselects the
        /// file's saved current module if that module is still listed, and hands over a copy of the
        /// list.
        /// </summary>
        public void LoadAccuracyRelatedParent(System.Windows.Forms.Control ctrl)
        {
            if (ctrl is PenaltyModuleSelectionCtrl)
            {
                PenaltyModuleSelectionCtrl moduleSelectionControl = (PenaltyModuleSelectionCtrl)ctrl;

                moduleSelectionControl.IND = _ind;

                // fd is null when the current file has no FileDefaults row. Both ViewAll and the
                // module selection below then take their fallback values.
                dsLocalRW.FileDefaultsRow fd = _ind.INLocalRW.FileDefaults.FindByIdentifier(_IC.CurrentFileID);

                if (fd != null)
                {
                    moduleSelectionControl.ViewAll = fd.ViewAll;
                }
                else
                {
                    // With no saved defaults, ViewAll is given the value 1.
                    moduleSelectionControl.ViewAll = 1;
                }

                // A fresh display table on every call, so rows from an earlier load do not carry
                // over.
                PenaltySystemData.ModulesSelectDataTable subsetModules = new PenaltySystemData.ModulesSelectDataTable();

                // Select applies the filter expression returned by _ind to the Module table and
                // returns an array of matching rows, which are cast back to the typed ModuleRow.
                foreach (DataRow dr in _IC.DMIModule.Module.Select(_ind.AccRelTaxTypeString()))
                {
                    dsModule.ModuleRow mr = (dsModule.ModuleRow)dr;

                    // A TaxType 1 module is kept only if it has a year or a month. A TaxType 1 row
                    // with TaxYear 0 and TaxMonth 0 is skipped, while any other tax type is kept
                    // even with a zero period.
                    if (mr.TaxType != 1 || (mr.TaxYear != 0 || mr.TaxMonth != 0))
                    {
                        PenaltySystemData.ModulesSelectRow selRow = subsetModules.NewModulesSelectRow();

                        selRow.ModNo = mr.ModNo;
                        selRow.ViewSel = mr.ViewSel == 1;
                        // Jurisdiction, tax type and status are shown as descriptions looked up by
                        // code. The found row is dereferenced directly, so each code must have a
                        // row in its lookup table.
                        selRow.Jurisdiction = _ind.JurInt.JurisDef.FindByJurCD(mr.JurCD).sDesc;
                        selRow.IDNo = mr.IDNo;
                        selRow.TaxType = _ind.StaticINData.TaxType.FindByTaxType(mr.TaxType).sDesc;
                        // The year is padded to four digits and the month to two. Year 2005 and
                        // month 3 give "2005/03", and a zero period shows as "0000/00".
                        selRow.Period = mr.TaxYear.ToString().PadLeft(4, '0') + "/" + mr.TaxMonth.ToString().PadLeft(2, '0');
                        selRow.ModDesc = mr.ModDesc;
                        // A module with TxnSOL 1 shows _ind.TxnSOLDesc in place of its ModStatus
                        // description.
                        selRow.Status = mr.TxnSOL == 1 ? _ind.TxnSOLDesc : _ind.StaticINData.ModStatus.FindByModStat(mr.ModStatus).StatDesc;
                        selRow.Gatt = mr.GattOn == 1 ? "GATT ON" : "GATT OFF";
                        // HotOn is displayed under the LCU label, and GattOn under the GATT label
                        // on the line above.
                        selRow.Lcu = mr.HotOn == 1 ? "LCU ON" : "LCU OFF";

                        subsetModules.AddModulesSelectRow(selRow);
                    }
                }

                // Marks the built rows Unchanged, so the control starts with no pending changes.
                subsetModules.AcceptChanges();

                // The saved CurrModNo is reselected only when fd exists, the module is still in
                // the Module table, and it passed the filter above. A module dropped by the
                // tax-type filter or by the period test is not preselected.
                if (fd != null && _IC.DMIModule.Module.FindByModNo(fd.CurrModNo) != null &&
                    subsetModules.FindByModNo(fd.CurrModNo) != null)
                {
                    moduleSelectionControl.SelectedModNo = fd.CurrModNo;
                }
                else
                {
                    // Any failed condition leaves the selection at 0.
                    moduleSelectionControl.SelectedModNo = 0;
                }

                // The control gets a copy, so edits made through the control do not reach
                // subsetModules.
                moduleSelectionControl.ModuleList = subsetModules.Copy();
            }
        }

        /// <summary>
        /// Handles an EstimatedPayModuleSelectionCtrl like LoadAccuracyRelatedParent, but takes
        /// rows from EstTaxTypeString's filter and skips no row for a zero period. Controls of
        /// other types are ignored.
        /// </summary>
        public void LoadEstimatedPaymentParent(System.Windows.Forms.Control ctrl)
        {
            if (ctrl is EstimatedPayModuleSelectionCtrl)
            {
                EstimatedPayModuleSelectionCtrl moduleSelectionControl = (EstimatedPayModuleSelectionCtrl)ctrl;

                moduleSelectionControl.IND = _ind;

                dsLocalRW.FileDefaultsRow fd = _ind.INLocalRW.FileDefaults.FindByIdentifier(_IC.CurrentFileID);

                if (fd != null)
                {
                    moduleSelectionControl.ViewAll = fd.ViewAll;
                }
                else
                {
                    moduleSelectionControl.ViewAll = 1;
                }

                PenaltySystemData.ModulesSelectDataTable subsetModules = new PenaltySystemData.ModulesSelectDataTable();

                // Every row matched by the filter is added here, including a TaxType 1 module with
                // a 0000/00 period.
                foreach (DataRow dr in this._IC.DMIModule.Module.Select(this._ind.EstTaxTypeString()))
                {
                    dsModule.ModuleRow mr = (dsModule.ModuleRow)dr;

                    PenaltySystemData.ModulesSelectRow selRow = subsetModules.NewModulesSelectRow();

                    selRow.ModNo = mr.ModNo;
                    selRow.ViewSel = mr.ViewSel == 1;
                    selRow.Jurisdiction = this._ind.JurInt.JurisDef.FindByJurCD(mr.JurCD).sDesc;
                    selRow.IDNo = mr.IDNo;
                    selRow.TaxType = this._ind.StaticINData.TaxType.FindByTaxType(mr.TaxType).sDesc;
                    selRow.Period = mr.TaxYear.ToString().PadLeft(4, '0') + "/" + mr.TaxMonth.ToString().PadLeft(2, '0');
                    selRow.ModDesc = mr.ModDesc;
                    selRow.Status = mr.TxnSOL == 1 ? this._ind.TxnSOLDesc : this._ind.StaticINData.ModStatus.FindByModStat(mr.ModStatus).StatDesc;
                    selRow.Gatt = mr.GattOn == 1 ? "GATT ON" : "GATT OFF";
                    selRow.Lcu = mr.HotOn == 1 ? "LCU ON" : "LCU OFF";

                    subsetModules.AddModulesSelectRow(selRow);
                }

                subsetModules.AcceptChanges();

                // The same reselection rule applies: the saved CurrModNo must exist both in the
                // Module table and in this filtered list.
                if (fd != null && _IC.DMIModule.Module.FindByModNo(fd.CurrModNo) != null &&
                    subsetModules.FindByModNo(fd.CurrModNo) != null)
                {
                    moduleSelectionControl.SelectedModNo = fd.CurrModNo;
                }
                else
                {
                    moduleSelectionControl.SelectedModNo = 0;
                }

                moduleSelectionControl.ModuleList = subsetModules.Copy();
            }
            else if (ctrl is EstimatedPaymentProcessing)
            {
                EstimatedPaymentProcessing processingCtrl = (EstimatedPaymentProcessing)ctrl;

                dsLocalRW.FileDefaultsRow fd = _ind.INLocalRW.FileDefaults.FindByIdentifier(_IC.CurrentFileID);
            }
        }

        /// <summary>
        /// Casts ctrl to PenaltyModuleSelectionCtrl without a type test, so it expects that control
        /// type; any other type throws InvalidCastException at the cast. Otherwise it follows
        /// LoadAccuracyRelatedParent with a narrower module filter.
        /// </summary>
        public void LoadFailureToDepositParent(System.Windows.Forms.Control ctrl)
        {
            PenaltyModuleSelectionCtrl moduleSelectionControl = (PenaltyModuleSelectionCtrl)ctrl;

            moduleSelectionControl.IND = _ind;

            // A missing FileDefaults row leaves fd null, and the fallbacks below apply.
            dsLocalRW.FileDefaultsRow fd = _ind.INLocalRW.FileDefaults.FindByIdentifier(_IC.CurrentFileID);

            if (fd != null)
            {
                moduleSelectionControl.ViewAll = fd.ViewAll;
            }
            else
            {
                moduleSelectionControl.ViewAll = 1;
            }

            PenaltySystemData.ModulesSelectDataTable subsetModules = new PenaltySystemData.ModulesSelectDataTable();

            // The literal year condition is joined to FTDTaxTypeString's expression with AND, so
            // that string must be a complete expression. Any module with TaxYear below 1994,
            // including a zero year, never reaches the list.
            foreach (DataRow dr in _IC.DMIModule.Module.Select(_ind.FTDTaxTypeString() + " AND TaxYear >= 1994"))
            {
                dsModule.ModuleRow mr = (dsModule.ModuleRow)dr;

                if (mr.TaxType != 1 || (mr.TaxYear != 0 || mr.TaxMonth != 0))
                {
                    PenaltySystemData.ModulesSelectRow selRow = subsetModules.NewModulesSelectRow();

                    selRow.ModNo = mr.ModNo;
                    selRow.ViewSel = mr.ViewSel == 1;
                    selRow.Jurisdiction = _ind.JurInt.JurisDef.FindByJurCD(mr.JurCD).sDesc;
                    selRow.IDNo = mr.IDNo;
                    selRow.TaxType = _ind.StaticINData.TaxType.FindByTaxType(mr.TaxType).sDesc;
                    selRow.Period = mr.TaxYear.ToString().PadLeft(4, '0') + "/" + mr.TaxMonth.ToString().PadLeft(2, '0');
                    selRow.ModDesc = mr.ModDesc;
                    selRow.Status = mr.TxnSOL == 1 ? _ind.TxnSOLDesc : _ind.StaticINData.ModStatus.FindByModStat(mr.ModStatus).StatDesc;
                    selRow.Gatt = mr.GattOn == 1 ? "GATT ON" : "GATT OFF";
                    selRow.Lcu = mr.HotOn == 1 ? "LCU ON" : "LCU OFF";

                    subsetModules.AddModulesSelectRow(selRow);
                }
            }

            subsetModules.AcceptChanges();

            // The saved module is preselected only if it also satisfies the 1994 year condition
            // and the period test, because it must be found in subsetModules.
            if (fd != null && _IC.DMIModule.Module.FindByModNo(fd.CurrModNo) != null &&
                subsetModules.FindByModNo(fd.CurrModNo) != null)
            {
                moduleSelectionControl.SelectedModNo = fd.CurrModNo;
            }
            else
            {
                moduleSelectionControl.SelectedModNo = 0;
            }

            // Like the other loaders, it hands over a copy, not the working table.
            moduleSelectionControl.ModuleList = subsetModules.Copy();
        }

        /// <summary>
        /// Handles a PenaltyModuleSelectionCtrl like LoadAccuracyRelatedParent, but the module
        /// filter comes from FTPFTaxTypeString. Other control types are ignored.
        /// </summary>
        public void LoadFailureToFilePayParent(System.Windows.Forms.Control ctrl)
        {
            if (ctrl is PenaltyModuleSelectionCtrl)
            {
                PenaltyModuleSelectionCtrl moduleSelectionControl = (PenaltyModuleSelectionCtrl)ctrl;

                moduleSelectionControl.IND = _ind;

                dsLocalRW.FileDefaultsRow fd = _ind.INLocalRW.FileDefaults.FindByIdentifier(_IC.CurrentFileID);

                if (fd != null)
                {
                    moduleSelectionControl.ViewAll = fd.ViewAll;
                }
                else
                {
                    moduleSelectionControl.ViewAll = 1;
                }

                PenaltySystemData.ModulesSelectDataTable subsetModules = new PenaltySystemData.ModulesSelectDataTable();

                // Only the filter string differs from the accuracy loader. The period test, the
                // lookups and the reselection rule are the same.
                foreach (DataRow dr in _IC.DMIModule.Module.Select(_ind.FTPFTaxTypeString()))
                {
                    dsModule.ModuleRow mr = (dsModule.ModuleRow)dr;

                    if (mr.TaxType != 1 || (mr.TaxYear != 0 || mr.TaxMonth != 0))
                    {
                        PenaltySystemData.ModulesSelectRow selRow = subsetModules.NewModulesSelectRow();

                        selRow.ModNo = mr.ModNo;
                        selRow.ViewSel = mr.ViewSel == 1;
                        selRow.Jurisdiction = _ind.JurInt.JurisDef.FindByJurCD(mr.JurCD).sDesc;
                        selRow.IDNo = mr.IDNo;
                        selRow.TaxType = _ind.StaticINData.TaxType.FindByTaxType(mr.TaxType).sDesc;
                        selRow.Period = mr.TaxYear.ToString().PadLeft(4, '0') + "/" + mr.TaxMonth.ToString().PadLeft(2, '0');
                        selRow.ModDesc = mr.ModDesc;
                        selRow.Status = mr.TxnSOL == 1 ? _ind.TxnSOLDesc : _ind.StaticINData.ModStatus.FindByModStat(mr.ModStatus).StatDesc;
                        selRow.Gatt = mr.GattOn == 1 ? "GATT ON" : "GATT OFF";
                        selRow.Lcu = mr.HotOn == 1 ? "LCU ON" : "LCU OFF";

                        subsetModules.AddModulesSelectRow(selRow);
                    }
                }

                subsetModules.AcceptChanges();

                if (fd != null && _IC.DMIModule.Module.FindByModNo(fd.CurrModNo) != null &&
                    subsetModules.FindByModNo(fd.CurrModNo) != null)
                {
                    moduleSelectionControl.SelectedModNo = fd.CurrModNo;
                }
                else
                {
                    moduleSelectionControl.SelectedModNo = 0;
                }

                moduleSelectionControl.ModuleList = subsetModules.Copy();
            }
        }

        /// <summary>
        /// Handles four control types and ignores others. The selection control gets jurisdictions,
        /// the saved module choice and a module list. The no-net and netting controls get the saved
        /// choice and module tables with zeroed money columns, and the processing control gets
        /// computation options. Each branch merges what it hands over into _mmds, so this needs an
        /// instance built for the MultiModule group.
        /// </summary>
        public void LoadMultiModuleParent(System.Windows.Forms.Control ctrl)
        {
            if (ctrl is MultModuleSelectionCtrl)
            {
                MultModuleSelectionCtrl moduleSelectionControl = (MultModuleSelectionCtrl)ctrl;

                // fd is used below without a null check, so this branch expects the current file
                // to have a FileDefaults row.
                dsLocalRW.FileDefaultsRow fd = _ind.INLocalRW.FileDefaults.FindByIdentifier(_IC.CurrentFileID);

                moduleSelectionControl.ViewAll = fd.ViewAll;

                // Collects the distinct jurisdiction descriptions offered by the selection
                // control.
                List<string> strCol = new List<string>();

                foreach (dsModule.ModuleRow mRow in _IC.DMIModule.Module.Rows)
                {
                    // When _ind.Features contains neither 102 nor 104, every module contributes
                    // its jurisdiction; otherwise only modules with JurCD 1 do. The same rule
                    // picks the module rows further down.
                    if (_ind.Features.Contains(102) == false &&
                        _ind.Features.Contains(104) == false)
                    {
                        // The Contains test keeps each description once, in the order in which its
                        // first module appears.
                        if (strCol.Contains(_ind.JurInt.JurisDef.FindByJurCD(mRow.JurCD).sDesc) == false)
                        {
                            strCol.Add(_ind.JurInt.JurisDef.FindByJurCD(mRow.JurCD).sDesc);
                        }
                    }
                        else if (mRow.JurCD == 1)
                    {
                        if (strCol.Contains(_ind.JurInt.JurisDef.FindByJurCD(mRow.JurCD).sDesc) == false)
                        {
                            strCol.Add(_ind.JurInt.JurisDef.FindByJurCD(mRow.JurCD).sDesc);
                        }
                    }
                }

                moduleSelectionControl.Jurisdictions = strCol;

                List<int> selNums = new List<int>();

                // The filter "Identifier=" plus the file id picks this file's NetMods rows. Select
                // returns an array, so deleting rows inside the loop does not disturb the
                // iteration.
                foreach (dsLocalRW.NetModsRow nmr in _ind.INLocalRW.NetMods.Select("Identifier=" + _IC.CurrentFileID))
                {
                    if (_IC.DMIModule.Module.FindByModNo(nmr.ModNo) != null)
                    {
                        selNums.Add(nmr.ModNo);
                    }
                    else
                    {
                        // A saved ModNo that no longer exists in the Module table is marked
                        // deleted in INLocalRW.NetMods, so stale entries are dropped from the
                        // local data and not passed to the control.
                        nmr.Delete();
                    }
                }

                // Only ModNos confirmed above reach the control.
                moduleSelectionControl.SelectedModules = selNums;

                // Built on every call and filled with the same feature rule as the jurisdiction
                // list, so the two stay consistent.
                MultiModuleData.ModulesSelectDataTable subsetModules = new MultiModuleData.ModulesSelectDataTable();

                foreach (dsModule.ModuleRow mr in _IC.DMIModule.Module)
                {
                    if (_ind.Features.Contains(102) == false &&
                        _ind.Features.Contains(104) == false)
                    {
                        // All modules are listed under this branch of the feature rule.
                        MultiModuleData.ModulesSelectRow selRow = subsetModules.NewModulesSelectRow();

                        selRow.ModNo = mr.ModNo;
                        selRow.ViewSel = mr.ViewSel == 1;
                        selRow.Jurisdiction = _ind.JurInt.JurisDef.FindByJurCD(mr.JurCD).sDesc;
                        selRow.IDNo = mr.IDNo;
                        selRow.TaxType = _ind.StaticINData.TaxType.FindByTaxType(mr.TaxType).sDesc;
                        selRow.Period = mr.TaxYear.ToString().PadLeft(4, '0') + "/" + mr.TaxMonth.ToString().PadLeft(2, '0');
                        selRow.ModDesc = mr.ModDesc;
                        selRow.Status = mr.TxnSOL == 1 ? _ind.TxnSOLDesc : _ind.StaticINData.ModStatus.FindByModStat(mr.ModStatus).StatDesc;
                        // GATT and LCU are combined into one text, for example "GATT ON/LCU OFF".
                        selRow.GattLcu = (mr.GattOn == 1 ? "GATT ON" : "GATT OFF") + "/" + (mr.HotOn == 1 ? "LCU ON" : "LCU OFF");
                        // A numeric period for ordering: TaxYear 2005 and TaxMonth 3 give 200503.
                        selRow.IPeriod = mr.TaxYear * 100 + mr.TaxMonth;
                        

                        subsetModules.AddModulesSelectRow(selRow);
                    }
                        else if (mr.JurCD == 1)
                    {
                        // With feature 102 or 104 present, only a JurCD 1 module gets a row, built
                        // the same way.
                        MultiModuleData.ModulesSelectRow selRow = subsetModules.NewModulesSelectRow();

                        selRow.ModNo = mr.ModNo;
                        selRow.ViewSel = mr.ViewSel == 1;
                        selRow.Jurisdiction = _ind.JurInt.JurisDef.FindByJurCD(mr.JurCD).sDesc;
                        selRow.IDNo = mr.IDNo;
                        selRow.TaxType = _ind.StaticINData.TaxType.FindByTaxType(mr.TaxType).sDesc;
                        selRow.Period = mr.TaxYear.ToString().PadLeft(4, '0') + "/" + mr.TaxMonth.ToString().PadLeft(2, '0');
                        selRow.ModDesc = mr.ModDesc;
                        selRow.Status = mr.TxnSOL == 1 ? _ind.TxnSOLDesc : _ind.StaticINData.ModStatus.FindByModStat(mr.ModStatus).StatDesc;
                        selRow.GattLcu = (mr.GattOn == 1 ? "GATT ON" : "GATT OFF") + "/" + (mr.HotOn == 1 ? "LCU ON" : "LCU OFF");
                        selRow.IPeriod = mr.TaxYear * 100 + mr.TaxMonth;
                        

                        subsetModules.AddModulesSelectRow(selRow);
                    }
                }

                // Accepted so the copy handed to the control has no pending rows.
                subsetModules.AcceptChanges();

                // Copy is declared to return DataTable, so the cast recovers the typed table. It
                // is the control's Modules that gets merged into _mmds next.
                moduleSelectionControl.Modules = (MultiModuleData.ModulesSelectDataTable)subsetModules.Copy();

                //Merge this control's module table with the data we created earlier
                _mmds.ModulesSelect.Merge(moduleSelectionControl.Modules);
            }
            else if (ctrl is SelectedModulesNoNetCtrl)
            {
                // fd is looked up in this branch but not used.
                SelectedModulesNoNetCtrl snn = (SelectedModulesNoNetCtrl)ctrl;
                dsLocalRW.FileDefaultsRow fd = _ind.INLocalRW.FileDefaults.FindByIdentifier(_IC.CurrentFileID);

                List<int> selNums = new List<int>();

                // Unlike the selection branch, the saved NetMods ModNos are passed as stored,
                // without checking that the module still exists.
                foreach (dsLocalRW.NetModsRow nmr in _ind.INLocalRW.NetMods.Select("Identifier=" + _IC.CurrentFileID))
                {
                    selNums.Add(nmr.ModNo);
                }

                snn.SelectedModules = selNums;

                // Same feature rule as the selection branch, with extra columns for amounts and
                // sorting.
                MultiModuleData.ModulesNoNetDataTable subsetModules = new MultiModuleData.ModulesNoNetDataTable();

                foreach (dsModule.ModuleRow mr in _IC.DMIModule.Module)
                {
                    if (_ind.Features.Contains(102) == false &&
                        _ind.Features.Contains(104) == false)
                    {
                        MultiModuleData.ModulesNoNetRow selRow = subsetModules.NewModulesNoNetRow();

                        selRow.ModNo = mr.ModNo;
                        selRow.ViewSel = mr.ViewSel == 1;
                        selRow.Jurisdiction = _ind.JurInt.JurisDef.FindByJurCD(mr.JurCD).sDesc;
                        selRow.IDNo = mr.IDNo;
                        // TaxType shows the description plus " - " and ModDesc when ModDesc has
                        // any characters. TTSort below keeps the bare description as a separate
                        // value.
                        selRow.TaxType = _ind.StaticINData.TaxType.FindByTaxType(mr.TaxType).sDesc + (mr.ModDesc.Length > 0? " - " + mr.ModDesc : "");
                        selRow.Period = mr.TaxYear.ToString().PadLeft(4, '0') + "/" + mr.TaxMonth.ToString().PadLeft(2, '0');
                        selRow.ModDesc = mr.ModDesc;
                        selRow.Status = mr.TxnSOL == 1 ? _ind.TxnSOLDesc : _ind.StaticINData.ModStatus.FindByModStat(mr.ModStatus).StatDesc;
                        selRow.GattLcu = (mr.GattOn == 1 ? "GATT ON" : "GATT OFF") + "/" + (mr.HotOn == 1 ? "LCU ON" : "LCU OFF");
                        // The principal, interest and net columns start at 0 in every row built
                        // here.
                        selRow.Principal = 0;
                        selRow.Overpayment_Interest = 0;
                        selRow.Deficiency_Interest = 0;
                        selRow._Net_Due__Refund_ = 0;
                        // The same YYYYMM integer as in the selection table, for example 200503.
                        selRow.IPeriod = mr.TaxYear * 100 + mr.TaxMonth;
                        selRow.TTSort = _ind.StaticINData.TaxType.FindByTaxType(mr.TaxType).sDesc;

                        subsetModules.AddModulesNoNetRow(selRow);
                    }
                        else if (mr.JurCD == 1)
                    {
                        MultiModuleData.ModulesNoNetRow selRow = subsetModules.NewModulesNoNetRow();

                        selRow.ModNo = mr.ModNo;
                        selRow.ViewSel = mr.ViewSel == 1;
                        selRow.Jurisdiction = _ind.JurInt.JurisDef.FindByJurCD(mr.JurCD).sDesc;
                        selRow.IDNo = mr.IDNo;
                        selRow.TaxType = _ind.StaticINData.TaxType.FindByTaxType(mr.TaxType).sDesc + (mr.ModDesc.Length > 0 ? " - " + mr.ModDesc : "");
                        selRow.Period = mr.TaxYear.ToString().PadLeft(4, '0') + "/" + mr.TaxMonth.ToString().PadLeft(2, '0');
                        selRow.ModDesc = mr.ModDesc;
                        selRow.Status = mr.TxnSOL == 1 ? _ind.TxnSOLDesc : _ind.StaticINData.ModStatus.FindByModStat(mr.ModStatus).StatDesc;
                        selRow.GattLcu = (mr.GattOn == 1 ? "GATT ON" : "GATT OFF") + "/" + (mr.HotOn == 1 ? "LCU ON" : "LCU OFF");
                        selRow.Principal = 0;
                        selRow.Overpayment_Interest = 0;
                        selRow.Deficiency_Interest = 0;
                        selRow._Net_Due__Refund_ = 0;
                        selRow.IPeriod = mr.TaxYear * 100 + mr.TaxMonth;
                        selRow.TTSort = _ind.StaticINData.TaxType.FindByTaxType(mr.TaxType).sDesc;

                        subsetModules.AddModulesNoNetRow(selRow);
                    }
                }

                // Accepted before the copy, so the control receives rows with no pending changes.
                subsetModules.AcceptChanges();

                // The jurisdiction is read from _IC.MultiModuleSelection at the moment this
                // control is loaded.
                snn.SelJur = _IC.MultiModuleSelection.SelectedJurisdiction;

                snn.Modules = (MultiModuleData.ModulesNoNetDataTable)subsetModules.Copy();

                // The rows given to the control are also merged into _mmds.ModulesNoNet, so MMDS
                // reflects what this control shows.
                _mmds.ModulesNoNet.Merge(snn.Modules);
            }
            else if (ctrl is SelectedModulesNettingCtrl)
            {
                // Mirrors the no-net branch row for row, but fills MultiModuleData's netting table
                // types and merges into _mmds.ModulesNetting.
                SelectedModulesNettingCtrl snn = (SelectedModulesNettingCtrl)ctrl;
                dsLocalRW.FileDefaultsRow fd = _ind.INLocalRW.FileDefaults.FindByIdentifier(_IC.CurrentFileID);

                List<int> selNums = new List<int>();

                // The saved selection is passed unchecked, as in the no-net branch.
                foreach (dsLocalRW.NetModsRow nmr in _ind.INLocalRW.NetMods.Select("Identifier=" + _IC.CurrentFileID))
                {
                    selNums.Add(nmr.ModNo);
                }

                snn.SelectedModules = selNums;

                MultiModuleData.ModulesNettingDataTable subsetModules = new MultiModuleData.ModulesNettingDataTable();

                foreach (dsModule.ModuleRow mr in _IC.DMIModule.Module)
                {
                    if (_ind.Features.Contains(102) == false &&
                        _ind.Features.Contains(104) == false)
                    {
                        MultiModuleData.ModulesNettingRow selRow = subsetModules.NewModulesNettingRow();

                        selRow.ModNo = mr.ModNo;
                        selRow.ViewSel = mr.ViewSel == 1;
                        selRow.Jurisdiction = _ind.JurInt.JurisDef.FindByJurCD(mr.JurCD).sDesc;
                        selRow.IDNo = mr.IDNo;
                        selRow.TaxType = _ind.StaticINData.TaxType.FindByTaxType(mr.TaxType).sDesc + (mr.ModDesc.Length > 0 ? " - " + mr.ModDesc : "");
                        selRow.Period = mr.TaxYear.ToString().PadLeft(4, '0') + "/" + mr.TaxMonth.ToString().PadLeft(2, '0');
                        selRow.ModDesc = mr.ModDesc;
                        selRow.Status = mr.TxnSOL == 1 ? _ind.TxnSOLDesc : _ind.StaticINData.ModStatus.FindByModStat(mr.ModStatus).StatDesc;
                        selRow.GattLcu = (mr.GattOn == 1 ? "GATT ON" : "GATT OFF") + "/" + (mr.HotOn == 1 ? "LCU ON" : "LCU OFF");
                        selRow.Principal = 0;
                        selRow.Overpayment_Interest = 0;
                        selRow.Deficiency_Interest = 0;
                        selRow._Net_Due__Refund_ = 0;
                        selRow.IPeriod = mr.TaxYear * 100 + mr.TaxMonth;
                        selRow.TTSort = _ind.StaticINData.TaxType.FindByTaxType(mr.TaxType).sDesc;

                        subsetModules.AddModulesNettingRow(selRow);
                    }
                    else if (mr.JurCD == 1)
                    {
                        MultiModuleData.ModulesNettingRow selRow = subsetModules.NewModulesNettingRow();

                        selRow.ModNo = mr.ModNo;
                        selRow.ViewSel = mr.ViewSel == 1;
                        selRow.Jurisdiction = _ind.JurInt.JurisDef.FindByJurCD(mr.JurCD).sDesc;
                        selRow.IDNo = mr.IDNo;
                        selRow.TaxType = _ind.StaticINData.TaxType.FindByTaxType(mr.TaxType).sDesc + (mr.ModDesc.Length > 0 ? " - " + mr.ModDesc : "");
                        selRow.Period = mr.TaxYear.ToString().PadLeft(4, '0') + "/" + mr.TaxMonth.ToString().PadLeft(2, '0');
                        selRow.ModDesc = mr.ModDesc;
                        selRow.Status = mr.TxnSOL == 1 ? _ind.TxnSOLDesc : _ind.StaticINData.ModStatus.FindByModStat(mr.ModStatus).StatDesc;
                        selRow.GattLcu = (mr.GattOn == 1 ? "GATT ON" : "GATT OFF") + "/" + (mr.HotOn == 1 ? "LCU ON" : "LCU OFF");
                        selRow.Principal = 0;
                        selRow.Overpayment_Interest = 0;
                        selRow.Deficiency_Interest = 0;
                        selRow._Net_Due__Refund_ = 0;
                        selRow.IPeriod = mr.TaxYear * 100 + mr.TaxMonth;
                        selRow.TTSort = _ind.StaticINData.TaxType.FindByTaxType(mr.TaxType).sDesc;

                        subsetModules.AddModulesNettingRow(selRow);
                    }
                }

                // Accepted before the copy, as in the other branches.
                subsetModules.AcceptChanges();

                snn.SelJur = _IC.MultiModuleSelection.SelectedJurisdiction;

                snn.Modules = (MultiModuleData.ModulesNettingDataTable)subsetModules.Copy();

                // Merged into _mmds.ModulesNetting, the table exposed for this control type.
                _mmds.ModulesNetting.Merge(snn.Modules);
            }
            else if (ctrl is MultiModuleProcessingCtrl)
            {
                // The processing control gets run methods, a single options row, the run-to date
                // and the run method number from the file defaults.
                MultiModuleProcessingCtrl moduleSelectionControl = (MultiModuleProcessingCtrl)ctrl;

                // fd is dereferenced below without a null check, so a FileDefaults row for the
                // current file is expected.
                dsLocalRW.FileDefaultsRow fd = _ind.INLocalRW.FileDefaults.FindByIdentifier(_IC.CurrentFileID);

                moduleSelectionControl.RunMeths = _ind.AvailableRunMeths;

                // RequireCompute is set to true on every load of this control.
                moduleSelectionControl.RequireCompute = true;

                // The options table holds exactly one row, built below.
                MultiModuleData.ComputationOptsDataTable computTable = new MultiModuleData.ComputationOptsDataTable();
                MultiModuleData.ComputationOptsRow cor = computTable.NewComputationOptsRow();

                // NettingOn 1 maps to true; any other value, including 0, maps to false.
                if (fd.NettingOn == 1)
                {
                    cor.NettingOn = true;
                }
                else
                {
                    cor.NettingOn = false;
                }

                // When fd.RMMulti is not among the available run methods, the description of run
                // method 1 is shown instead, so RMNo 1 must exist in that case.
                if (_ind.AvailableRunMeths.FindByRMNo(fd.RMMulti) == null)
                {
                    cor.RunMeth = _ind.AvailableRunMeths.FindByRMNo(1).sDesc;
                }
                else
                {
                    cor.RunMeth = _ind.AvailableRunMeths.FindByRMNo(fd.RMMulti).sDesc;
                }

                computTable.AddComputationOptsRow(cor);

                computTable.AcceptChanges();

                // RunToMulti is passed straight from the file defaults.
                moduleSelectionControl.RunToDate = fd.RunToMulti;

                moduleSelectionControl.CompOpts = computTable;

                // The same options table object given to the control is merged into
                // _mmds.ComputationOpts.
                _mmds.ComputationOpts.Merge(computTable);

                // RMNo gets fd.RMMulti unchanged, even when the description above fell back to run
                // method 1.
                moduleSelectionControl.RMNo = fd.RMMulti;
            }
        }

        /// <summary>
        /// Takes a Trans* table edited by a control and merges it into the matching _tds table. If
        /// _tds then has any pending change, it writes the changes into the module dataset through
        /// UpdateModuleTrans. This needs _tds to be set. Only the six table types tested below are
        /// merged; any other object merges nothing, though changes already pending in _tds are
        /// still applied.
        /// </summary>
        public void UpdateModuleTransData(Object dtObj)
        {
            if (dtObj is TransData.TransAdvancedDataTable)
            {
                TransData.TransAdvancedDataTable adv = (TransData.TransAdvancedDataTable)dtObj;

                // Merge carries the incoming rows and their row states into _tds.TransAdvanced, so
                // edited rows become pending changes there. AcceptChanges then marks the caller's
                // table Unchanged.
                _tds.TransAdvanced.Merge(adv);
                adv.AcceptChanges();
            }

            if (dtObj is TransData.TransCommDataTable)
            {
                TransData.TransCommDataTable comm = (TransData.TransCommDataTable)dtObj;

                // Same merge-then-accept sequence for comments, and in the four blocks below for
                // exclusions, SOL data, cross references and the main transcript table.
                _tds.TransComm.Merge(comm);
                comm.AcceptChanges();
            }

            if (dtObj is TransData.TransExclDataTable)
            {
                TransData.TransExclDataTable excl = (TransData.TransExclDataTable)dtObj;

                _tds.TransExcl.Merge(excl);
                excl.AcceptChanges();
            }

            if (dtObj is TransData.TransSOLDataTable)
            {
                TransData.TransSOLDataTable sol = (TransData.TransSOLDataTable)dtObj;

                _tds.TransSOL.Merge(sol);
                sol.AcceptChanges();
            }

            if (dtObj is TransData.TransXRefDataTable)
            {
                TransData.TransXRefDataTable xRef = (TransData.TransXRefDataTable)dtObj;

                _tds.TransXRef.Merge(xRef);
                xRef.AcceptChanges();
            }

            if (dtObj is TransData.TransTableDataTable)
            {
                TransData.TransTableDataTable tSheet = (TransData.TransTableDataTable)dtObj;

                // Deletions made in the control arrive here as deleted rows, which
                // UpdateModuleTrans turns into Transcript deletions.
                _tds.TransTable.Merge(tSheet);
                tSheet.AcceptChanges();
            }

            // GetChanges returns null when no table in _tds has pending changes, and the module
            // dataset is then left untouched.
            if (_tds.GetChanges() != null)
            {
                UpdateModuleTrans();
            }
        }

        /// <summary>
        /// Applies the pending changes of each _tds table to _DMIds, matched on ModNo and TxnNo,
        /// and accepts each table's changes afterwards. TransTable goes first because it adds and
        /// deletes Transcript rows and fills deleteList, which the two SOL profile passes at the
        /// end read. The passes in between only update Transcript rows that exist and are not in
        /// the Deleted state.
        /// </summary>
        private void UpdateModuleTrans()
        {
            // Holds ModNo and TxnNo pairs. The profile checks below match on both keys.
            List<KeyValuePair<int, int>> deleteList = new List<KeyValuePair<int, int>>();
            
            if (_tds.TransTable.GetChanges() != null)
            {
                // GetChanges returns a separate table holding only the changed rows, so the edits
                // to content below act on that copy. _tds.TransTable itself is settled by
                // AcceptChanges after the loop.
                foreach (TransData.TransTableRow content in _tds.TransTable.GetChanges())
                {
                    if (content.RowState == System.Data.DataRowState.Deleted)
                    {
                        // A deleted row's current values cannot be read, so RejectChanges restores
                        // the row long enough to read ModNo and TxnNo, and Delete marks it deleted
                        // again afterwards.
                        content.RejectChanges();
                        // The Transcript row is deleted only if it exists. The key goes on
                        // deleteList either way, so dependent profile rows are removed in the
                        // later passes.
                        if (_DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo) != null)
                        {
                            _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).Delete();
                        }
                        deleteList.Add(new KeyValuePair<int, int>(content.ModNo, content.TxnNo));
                        content.Delete();

                    }
                    else if (_DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo) == null)
                    {
                        // A row with no Transcript counterpart is added. A null date on the
                        // content row leaves that column at its default on the new row.
                        dsModule.TranscriptRow newRow = _DMIds.Transcript.NewTranscriptRow();

                        newRow.ModNo = content.ModNo;
                        newRow.TxnNo = content.TxnNo;

                        newRow.RefNo = content.RefNo;

                        newRow.TranCD = content.Code;

                        if (!content.IsTransDateNull())
                        {
                            // Dates are packed as year*10000 + month*100 + day, so the year fills
                            // the digits above 10000, the month the hundreds and the day the
                            // units. The same packing is used for every date written to Transcript
                            // in this method.
                            newRow.TxnDT = (content.TransDate.Year * 10000) + (content.TransDate.Month * 100) + content.TransDate.Day;
                        }

                        if (!content.IsStartDTNull())
                        {
                            newRow.SuspDT = (content.StartDT.Year * 10000) + (content.StartDT.Month * 100) + content.StartDT.Day;
                        }

                        if (!content.IsEndDTNull())
                        {
                            newRow.AdjDT = (content.EndDT.Year * 10000) + (content.EndDT.Month * 100) + content.EndDT.Day;
                        }

                        newRow.TxnAMT = content.Amount;
                        // TransAdd true becomes 1 and false becomes 0.
                        newRow.Added = content.TransAdd ? 1 : 0;
                        newRow.Excluded = content.ExclCode;
                        if (!content.IsSOLDTNull())
                        {
                            newRow.StatExpDT = (content.SOLDT.Year * 10000) + (content.SOLDT.Month * 100) + content.SOLDT.Day;
                        }

                        _DMIds.Transcript.AddTranscriptRow(newRow);
                    }
                    else if (_DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).RowState != System.Data.DataRowState.Deleted)
                    {
                        // An existing, non-deleted Transcript row has every edited field
                        // overwritten.
                        _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).RefNo = content.RefNo;
                        _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).TranCD = content.Code;

                        if (!content.IsTransDateNull())
                        {
                            _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).TxnDT = (content.TransDate.Year * 10000) + (content.TransDate.Month * 100) + content.TransDate.Day;
                        }
                        else
                        {
                            // On update, a null date is written as 0 rather than left unchanged,
                            // so clearing a date in the control clears it here.
                            _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).TxnDT = 0;
                        }

                        if (!content.IsStartDTNull())
                        {
                            _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).SuspDT = (content.StartDT.Year * 10000) + (content.StartDT.Month * 100) + content.StartDT.Day;
                        }
                        else
                        {
                            _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).SuspDT = 0;
                        }

                        if (!content.IsEndDTNull())
                        {
                            _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).AdjDT = (content.EndDT.Year * 10000) + (content.EndDT.Month * 100) + content.EndDT.Day;
                        }
                        else
                        {
                            _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).AdjDT = 0;
                        }

                        _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).TxnAMT = content.Amount;
                        // TransAdd is again stored as 1 or 0.
                        _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).Added = content.TransAdd ? 1 : 0;
                        _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).Excluded = content.ExclCode > 0 ? 1 : 0;
                        if (!content.IsSOLDTNull())
                        {
                            _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).StatExpDT = (content.SOLDT.Year * 10000) + (content.SOLDT.Month * 100) + content.SOLDT.Day;
                        }
                        else
                        {
                            _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).StatExpDT = 0;
                        }
                    }
                }

                // Accepts all TransTable changes in _tds, including the deletions, so they are not
                // applied twice.
                _tds.TransTable.AcceptChanges();
            }

            if (_tds.TransXRef.GetChanges() != null)
            {
                foreach (TransData.TransXRefRow content in _tds.TransXRef.GetChanges())
                {
                    // A cross-reference edit is applied only to a Transcript row that exists and
                    // is not Deleted. Edits for other rows are dropped when AcceptChanges runs
                    // below.
                    if (_DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo) != null &&
                        _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).RowState != System.Data.DataRowState.Deleted)
                    {
                        _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).XrefTaxID = content.XTaxID;
                        _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).XrefYR = content.XYr;
                        _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).XrefMO = content.XMo;
                        _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).XrefTaxType = content.XTypeNo;
                        _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).XrefModDesc = content.XModDesc;
                        _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).XrefTxnNo = content.XTxnNo;
                        
                        // A value of -1 in txnDT, AdjDT or SuspDT means leave that date unchanged.
                        // Any other value is written only when it differs from the Transcript row.
                        if (_DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).TxnDT != content.txnDT && 
                             content.txnDT != -1)
                        {
                            _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).TxnDT = content.txnDT;
                        }
                        if (_DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).AdjDT != content.AdjDT &&
                            content.AdjDT != -1)
                        {
                            _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).AdjDT = content.AdjDT;
                        }
                        if (_DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).SuspDT != content.SuspDT &&
                            content.SuspDT != -1)
                        {
                            _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).SuspDT = content.SuspDT;
                        }
                    }
                }
                // Accepted whether or not each row found a Transcript match.
                _tds.TransXRef.AcceptChanges();
            }

            if (_tds.TransSOL.GetChanges() != null)
            {
                foreach (TransData.TransSOLRow content in _tds.TransSOL.GetChanges())
                {
                    if (_DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo) != null &&
                        _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).RowState != System.Data.DataRowState.Deleted)
                    {
                        // Each null SOL field is written as 0, and a null comment as an empty
                        // string, so clearing a field in the control clears it in Transcript.
                        if (!content.IsIRSSOLNull())
                        {
                            _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).IRSSOL = (content.IRSSOL.Year * 10000) + (content.IRSSOL.Month * 100) + content.IRSSOL.Day;
                        }
                        else
                        {
                            _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).IRSSOL = 0;
                        }
                        if (!content.IsSOLCommentNull())
                        {
                            _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).SOLComment = content.SOLComment;
                        }
                        else
                        {
                            _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).SOLComment = "";
                        }
                        if (!content.IsSOLStartDTNull())
                        {
                            _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).SOLStartDT = (content.SOLStartDT.Year * 10000) + (content.SOLStartDT.Month * 100) + content.SOLStartDT.Day;
                        }
                        else
                        {
                            _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).SOLStartDT = 0;
                        }
                        if (!content.IsSOLSTartAmtNull())
                        {
                            _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).SOLStartAMT = content.SOLSTartAmt;
                        }
                        else
                        {
                            _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).SOLStartAMT = 0;
                        }
                        if (!content.IsPaymentRefundNull())
                        {
                            _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).PaymentRefund = content.PaymentRefund;
                        }
                        else
                        {
                            _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).PaymentRefund = 0;
                        }
                    }
                }
                // Accepted after every row has been applied.
                _tds.TransSOL.AcceptChanges();
            }

            if (_tds.TransExcl.GetChanges() != null)
            {
                foreach (TransData.TransExclRow content in _tds.TransExcl.GetChanges())
                {
                    if (_DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo) != null &&
                        _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).RowState != System.Data.DataRowState.Deleted)
                    {
                        // Only ExcludeCD is taken from the exclusion edits; the description and
                        // cancel columns are not written back.
                        _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).ExcludeCD = content.ExclCD;
                    }
                }
                _tds.TransExcl.AcceptChanges();
            }

            if (_tds.TransComm.GetChanges() != null)
            {
                foreach (TransData.TransCommRow content in _tds.TransComm.GetChanges())
                {
                    if (_DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo) != null &&
                        _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).RowState != System.Data.DataRowState.Deleted)
                    {
                        // Both the full and the abbreviated comment are copied.
                        _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).Comment = content.Comment;
                        _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).AbbrComment = content.AbbrComm;
                    }
                }
                _tds.TransComm.AcceptChanges();
            }

            if (_tds.TransAdvanced.GetChanges() != null)
            {
                foreach (TransData.TransAdvancedRow content in _tds.TransAdvanced.GetChanges())
                {
                    if (_DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo) != null &&
                        _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).RowState != System.Data.DataRowState.Deleted)
                    {
                        // GATT reduction, transaction type and suspension code are copied from the
                        // advanced edits.
                        _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).ReduceGATT = content.GattRed;
                        _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).TranType = content.TranTypeCD;
                        _DMIds.Transcript.FindByModNoTxnNo(content.ModNo, content.TxnNo).SuspCD = content.SuspCD;
                    }
                }
                _tds.TransAdvanced.AcceptChanges();
            }

            // Profile rows are matched on ModNo and TxnNo. Deleted rows, rows of deleted
            // transactions, new rows and edited rows are handled in that order of checks.
            if (_tds.TransSOLProExt.GetChanges() != null)
            {
                foreach (TransData.TransSOLProExtRow content in _tds.TransSOLProExt.GetChanges())
                {
                    if (content.RowState == System.Data.DataRowState.Deleted)
                    {
                        try
                        {
                            // RejectChanges restores the deleted row so its keys can be read. If
                            // _DMIds has no such profile row, the lookup returns null and the
                            // Delete call throws. That exception, like any other inside the try,
                            // is caught, and the row is skipped.
                            content.RejectChanges();
                            _DMIds.SOLProfileExt.FindByModNoTxnNo(content.ModNo, content.TxnNo).Delete();
                            content.Delete();
                        }
                        catch
                        {
                        }
                        // continue keeps a deleted row from being treated as an edit by the checks
                        // below.
                        continue;
                    }

                    // Profile rows of a transaction deleted in the TransTable pass are removed as
                    // well. The _DMIds profile row is deleted only if it exists.
                    if (deleteList.Contains(new KeyValuePair<int, int>(content.ModNo, content.TxnNo)) == true)
                    {

                        if (_DMIds.SOLProfileExt.FindByModNoTxnNo(content.ModNo, content.TxnNo) != null)
                        {
                            _DMIds.SOLProfileExt.FindByModNoTxnNo(content.ModNo, content.TxnNo).Delete();
                        }
                        content.Delete();
                    }
                    else if (_DMIds.SOLProfileExt.FindByModNoTxnNo(content.ModNo, content.TxnNo) == null)
                    {
                        // No matching profile row exists, so one is added. A null SPEndDT leaves
                        // that column at its default.
                        dsModule.SOLProfileExtRow newRow = _DMIds.SOLProfileExt.NewSOLProfileExtRow();

                        newRow.ModNo = content.ModNo;
                        newRow.TxnNo = content.TxnNo;
                        newRow.SPStatusCD = content.SPSTatusCD;
                        newRow.SPGATTAMT = content.SPGATTAMT;
                        if (!content.IsSPEndDTNull())
                        {
                            // Profile dates are converted by DataUtil.DateTimeToIntDate, not by
                            // the inline packing used for Transcript.
                            newRow.SPEndDT = DataUtil.DateTimeToIntDate(content.SPEndDT);
                        }

                        _DMIds.SOLProfileExt.AddSOLProfileExtRow(newRow);
                    }
                    else
                    {
                        // An existing profile row has its status, amount and end date overwritten.
                        // A null SPEndDT is written as 0.
                        _DMIds.SOLProfileExt.FindByModNoTxnNo(content.ModNo, content.TxnNo).SPStatusCD = content.SPSTatusCD;
                        _DMIds.SOLProfileExt.FindByModNoTxnNo(content.ModNo, content.TxnNo).SPGATTAMT = content.SPGATTAMT;
                        if (!content.IsSPEndDTNull())
                        {
                            _DMIds.SOLProfileExt.FindByModNoTxnNo(content.ModNo, content.TxnNo).SPEndDT = DataUtil.DateTimeToIntDate(content.SPEndDT);
                        }
                        else
                        {
                            _DMIds.SOLProfileExt.FindByModNoTxnNo(content.ModNo, content.TxnNo).SPEndDT = 0;
                        }
                    }
                }
                // Accepts the profile changes, including rows deleted because their transaction
                // was removed.
                _tds.TransSOLProExt.AcceptChanges();
            }

            // Profile transaction rows are keyed by ModNo, TxnNo and ProfileTxnNo, so one
            // transaction can own several of them.
            if (_tds.TransSOLProTxns.GetChanges() != null)
            {
                foreach (TransData.TransSOLProTxnsRow content in _tds.TransSOLProTxns.GetChanges())
                {
                    if (content.RowState == System.Data.DataRowState.Deleted)
                    {
                        try
                        {
                            // The same restore, delete, re-delete sequence as in the extension
                            // pass. A missing _DMIds row ends in the swallowed exception, and the
                            // row is skipped.
                            content.RejectChanges();
                            _DMIds.SOLProfileTxns.FindByModNoTxnNoProfileTxnNo(content.ModNo, content.TxnNo, content.ProfileTxnNo).Delete();
                            content.Delete();
                        }
                        catch
                        {
                        }
                        continue;
                    }

                    // Rows of a transaction deleted in the TransTable pass are removed. The _DMIds
                    // row is deleted only if it exists.
                    if (deleteList.Contains(new KeyValuePair<int, int>(content.ModNo, content.TxnNo)) == true)
                    {

                        if (_DMIds.SOLProfileTxns.FindByModNoTxnNoProfileTxnNo(content.ModNo, content.TxnNo, content.ProfileTxnNo) != null)
                        {
                            _DMIds.SOLProfileTxns.FindByModNoTxnNoProfileTxnNo(content.ModNo, content.TxnNo, content.ProfileTxnNo).Delete();
                        }
                        content.Delete();
                    }
                    else if (_DMIds.SOLProfileTxns.FindByModNoTxnNoProfileTxnNo(content.ModNo, content.TxnNo, content.ProfileTxnNo) == null)
                    {
                        // A missing row is added. A null amount is stored as 0, and a null
                        // suspension or adjustment date leaves that column at its default.
                        dsModule.SOLProfileTxnsRow newRow = _DMIds.SOLProfileTxns.NewSOLProfileTxnsRow();

                        newRow.ModNo = content.ModNo;
                        newRow.TxnNo = content.TxnNo;
                        newRow.ProfileTxnNo = content.ProfileTxnNo;
                        newRow.ProfileAMT = content.IsProFileAMTNull() ? 0 : content.ProFileAMT;
                        if (!content.IsProFileSuspDTNull())
                        {
                            newRow.ProfileSuspDT = DataUtil.DateTimeToIntDate(content.ProFileSuspDT);
                        }
                        if (!content.IsProFileAdjDTNull())
                        {
                            newRow.ProfileAdjDT = DataUtil.DateTimeToIntDate(content.ProFileAdjDT);
                        }

                        _DMIds.SOLProfileTxns.AddSOLProfileTxnsRow(newRow);
                    }
                    else
                    {
                        // On update, a null amount, suspension date or adjustment date is written
                        // as 0.
                        _DMIds.SOLProfileTxns.FindByModNoTxnNoProfileTxnNo(content.ModNo, content.TxnNo, content.ProfileTxnNo).ProfileAMT = content.IsProFileAMTNull() ? 0 : content.ProFileAMT;
                        if (!content.IsProFileSuspDTNull())
                        {
                            _DMIds.SOLProfileTxns.FindByModNoTxnNoProfileTxnNo(content.ModNo, content.TxnNo, content.ProfileTxnNo).ProfileSuspDT = DataUtil.DateTimeToIntDate(content.ProFileSuspDT);
                        }
                        else
                        {
                            _DMIds.SOLProfileTxns.FindByModNoTxnNoProfileTxnNo(content.ModNo, content.TxnNo, content.ProfileTxnNo).ProfileSuspDT = 0;
                        }

                        if (!content.IsProFileAdjDTNull())
                        {
                            _DMIds.SOLProfileTxns.FindByModNoTxnNoProfileTxnNo(content.ModNo, content.TxnNo, content.ProfileTxnNo).ProfileAdjDT = DataUtil.DateTimeToIntDate(content.ProFileAdjDT);
                        }
                        else
                        {
                            _DMIds.SOLProfileTxns.FindByModNoTxnNoProfileTxnNo(content.ModNo, content.TxnNo, content.ProfileTxnNo).ProfileAdjDT = 0;
                        }
                    }
                }
                // Accepted so these changes are not applied again on the next call.
                _tds.TransSOLProTxns.AcceptChanges();
            }
        }

        /// <summary>
        /// Handles seven control types and ignores others. ModuleSelectionCtrl gets the module
        /// list. SingleModuleCtrl gets a new _tds whose TransTable is filled from Transcript. The
        /// exclusion, comment, cross-reference, advanced and SOL controls each fill their own _tds
        /// table from Transcript and receive a copy. Those tables are appended to without being
        /// cleared, and loading a SingleModuleCtrl replaces _tds along with anything already
        /// appended.
        /// </summary>
        public void LoadSingleModuleParent(System.Windows.Forms.Control ctrl)
        {
            if (ctrl is ModuleSelectionCtrl)
            {
                ModuleSelectionCtrl moduleSelectionControl = (ModuleSelectionCtrl)ctrl;

                moduleSelectionControl.IND = _ind;

                // An untyped table named ModSel with the ten columns that
                // PopulateModuleSelectionTable writes by name.
                DataTable subsetModules = new DataTable("ModSel");

                subsetModules.Columns.Add("ModNo", typeof(Int32));
                subsetModules.Columns.Add("ViewSel", typeof(Boolean));
                subsetModules.Columns.Add("Jurisdiction", typeof(String));
                subsetModules.Columns.Add("IDNo", typeof(String));
                subsetModules.Columns.Add("TaxType", typeof(String));
                subsetModules.Columns.Add("Period", typeof(String));
                subsetModules.Columns.Add("ModDesc", typeof(String));
                subsetModules.Columns.Add("Status", typeof(String));
                subsetModules.Columns.Add("Gatt", typeof(String));
                subsetModules.Columns.Add("Lcu", typeof(String));

                // Makes ModNo the primary key, so a duplicate ModNo added by
                // PopulateModuleSelectionTable throws ConstraintException.
                subsetModules.Constraints.Add("pk", subsetModules.Columns["ModNo"], true);

                dsLocalRW.FileDefaultsRow fd = _ind.INLocalRW.FileDefaults.FindByIdentifier(_IC.CurrentFileID);

                if (fd != null)
                {
                    moduleSelectionControl.ViewAll = fd.ViewAll;
                }
                else
                {
                    // With no saved defaults, ViewAll again gets the value 1.
                    moduleSelectionControl.ViewAll = 1;
                }

                // Fills the table in place; it is passed by ref, and rows are added to this same
                // instance.
                PopulateModuleSelectionTable(_IC.DMIModule.Module, ref subsetModules);

                // Here the saved module only has to exist in the Module table; membership in
                // subsetModules is not checked.
                if (fd != null && _IC.DMIModule.Module.FindByModNo(fd.CurrModNo) != null)
                {
                    moduleSelectionControl.SelectedModNo = fd.CurrModNo;
                }
                else
                {
                    moduleSelectionControl.SelectedModNo = 0;
                }

                // The control receives a copy of the filled table.
                moduleSelectionControl.ModuleList = subsetModules.Copy();
            }
            else if (ctrl is SingleModuleCtrl)
            {
                SingleModuleCtrl singleModuleControl = (SingleModuleCtrl)ctrl;

                singleModuleControl._IC = _IC;

                // A new TransData replaces whatever _tds held, including the one taken from
                // _IC.TransDataSet in the constructor. TDS returns this new instance afterwards.
                _tds = new TransData();

                // Transcript rows are read in ModNo order.
                foreach (DataRow dr in _IC.DMIModule.Transcript.Select("", "ModNo"))
                {
                    dsModule.TranscriptRow t = (dsModule.TranscriptRow)dr;

                    TransData.TransTableRow tabRow = _tds.TransTable.NewTransTableRow();

                    tabRow.ModNo = t.ModNo;
                    tabRow.TxnNo = t.TxnNo;
                    tabRow.RefNo = t.RefNo;
                    tabRow.Code = t.TranCD;
                    // TranCD 0, or a code missing from the TranCode table, shows as "Unknown".
                    tabRow.TCDesc = t.TranCD == 0 || _ind.StaticINData.TranCode.FindByTranCD(t.TranCD) == null ? "Unknown" : _ind.StaticINData.TranCode.FindByTranCD(t.TranCD).sDesc;
                    // A zero date stays null in the display row; a positive one goes through
                    // IntToDate.
                    if (t.TxnDT > 0)
                    {
                        tabRow.TransDate = IntToDate(t.TxnDT);
                    }
                    tabRow.Amount = t.TxnAMT;
                    if (t.SuspDT > 0)
                    {
                        tabRow.StartDT = IntToDate(t.SuspDT);
                    }
                    if (t.AdjDT > 0)
                    {
                        tabRow.EndDT = IntToDate(t.AdjDT);
                    }

                    // Balance starts at 0 for every row.
                    tabRow.Balance = 0;
                    tabRow.TransAdd = t.Added == 1;
                    tabRow.ExclCode = t.Excluded;
                    // ExcludeCD 901, 902 and 903 show as D, O and P. Any other code shows E when
                    // Excluded is 1 and an empty string otherwise.
                    tabRow.ExclDesc = t.ExcludeCD == 901? "D" : t.ExcludeCD == 902? "O" : t.ExcludeCD == 903? "P" : (t.Excluded == 1? "E" : "");

                    tabRow.TranType = t.TranType;

                    if (t.StatExpDT > 0)
                    {
                        tabRow.SOLDT = IntToDate(t.StatExpDT);
                    }

                    _tds.TransTable.AddTransTableRow(tabRow);
                }

                // Marks the loaded rows Unchanged, so only later edits show up in GetChanges when
                // UpdateModuleTrans runs. Each loader below does the same for its own table.
                _tds.TransTable.AcceptChanges();

                // A copy is given to the control; edits come back through UpdateModuleTransData.
                singleModuleControl.FileTranscripts = (TransData.TransTableDataTable)_tds.TransTable.Copy();

                // These reads dereference the FileDefaults row directly, so the current file must
                // have one.
                Int32 runToDate = _ind.INLocalRW.FileDefaults.FindByIdentifier(_IC.CurrentFileID).RunToSingle;

                singleModuleControl.RunToDate = runToDate;
                singleModuleControl.RunMeths = _ind.AvailableRunMeths;

                singleModuleControl.RMNo = _ind.INLocalRW.FileDefaults.FindByIdentifier(_IC.CurrentFileID).RMSingle;

                singleModuleControl.TranFilter = _ind.INLocalRW.FileDefaults.FindByIdentifier(_IC.CurrentFileID).ShowFilter;
                singleModuleControl.LoadTranFilterCombo();
            }
            else if (ctrl is TransExcludeCtrl)
            {
                //load up excludes
                TransExcludeCtrl tEcl = (TransExcludeCtrl)ctrl;

                tEcl.IC = _IC;

                StaticINData.DecExcludeDataTable deTable = new StaticINData.DecExcludeDataTable();

                // Merging into a new table copies the lookup rows. The prefixing below therefore
                // changes deTable only, and the per-transaction descriptions further down still
                // read the unprefixed _ind.StaticINData.DecExclude.
                deTable.Merge(_ind.StaticINData.DecExclude);

                foreach (StaticINData.DecExcludeRow er in deTable)
                {
                    if (er.ExclCD != 0)
                    {
                        // Every nonzero code gets its number inside its description: code 7 with
                        // description X becomes "  7  X".
                        er.ExclDesc = "  " + er.ExclCD.ToString() + "  " + er.ExclDesc;
                    }
                }

                // Code 0 must exist in the lookup; its description is blanked.
                deTable.FindByExclCD(0).ExclDesc = "";

                tEcl.ExclStatus = deTable;

                // Rows are appended to _tds.TransExcl without clearing it first.
                foreach (dsModule.TranscriptRow dtR in _IC.DMIModule.Transcript.Rows)
                {
                    TransData.TransExclRow newRow = _tds.TransExcl.NewTransExclRow();

                    newRow.ModNo = dtR.ModNo;
                    newRow.TxnNo = dtR.TxnNo;
                    newRow.ExclCD = dtR.ExcludeCD;
                    // The lookup row is dereferenced, so every ExcludeCD used in Transcript must
                    // have a DecExclude row.
                    newRow.ExclDesc = _ind.StaticINData.DecExclude.FindByExclCD(dtR.ExcludeCD).ExclDesc;
                    newRow.Cancel = dtR.CancelTxnNo;

                    _tds.TransExcl.AddTransExclRow(newRow);
                }

                // Accepted as the baseline that later edits are compared against.
                _tds.TransExcl.AcceptChanges();

                tEcl.TransExcl = (TransData.TransExclDataTable)_tds.TransExcl.Copy();
            }
            else if (ctrl is TransCommentsCtrl)
            {
                //now comments
                TransCommentsCtrl comCl = (TransCommentsCtrl)ctrl;

                comCl.IC = _IC;

                // Comment rows are appended to _tds.TransComm in the same way, one per Transcript
                // row.
                foreach (dsModule.TranscriptRow dtR in _IC.DMIModule.Transcript.Rows)
                {
                    TransData.TransCommRow newRow = _tds.TransComm.NewTransCommRow();

                    newRow.ModNo = dtR.ModNo;
                    newRow.TxnNo = dtR.TxnNo;
                    newRow.Comment = dtR.Comment;
                    newRow.AbbrComm = dtR.AbbrComment;

                    _tds.TransComm.AddTransCommRow(newRow);
                }

                _tds.TransComm.AcceptChanges();

                comCl.TransComm = (TransData.TransCommDataTable)_tds.TransComm.Copy();
            }
            else if (ctrl is TransXRefCtrl)
            {
                TransXRefCtrl xRefCl = (TransXRefCtrl)ctrl;

                xRefCl.IC = _IC;

                // One cross-reference row is appended per Transcript row.
                foreach (dsModule.TranscriptRow dtR in _IC.DMIModule.Transcript.Rows)
                {
                    TransData.TransXRefRow newRow = _tds.TransXRef.NewTransXRefRow();

                    newRow.ModNo = dtR.ModNo;
                    newRow.TxnNo = dtR.TxnNo;
                    newRow.XTaxID = dtR.XrefTaxID;
                    newRow.XYr = dtR.XrefYR;
                    newRow.XMo = dtR.XrefMO;
                    newRow.XTypeNo = dtR.XrefTaxType;
                    newRow.XModDesc = dtR.XrefModDesc;
                    newRow.XTxnNo = dtR.XrefTxnNo;

                    _tds.TransXRef.AddTransXRefRow(newRow);
                }

                _tds.TransXRef.AcceptChanges();

                // The cross-reference control also receives copies of the current _tds.TransTable,
                // the TaxType lookup and the Module table.
                xRefCl.TransXRef = (TransData.TransXRefDataTable)_tds.TransXRef.Copy();
                xRefCl.TransTable = (TransData.TransTableDataTable)_tds.TransTable.Copy();
                xRefCl.TaxTypeData = (StaticINData.TaxTypeDataTable)_ind.StaticINData.TaxType.Copy();
                xRefCl.ModuleTbl = (dsModule.ModuleDataTable)_IC.DMIModule.Module.Copy();
            }
            else if (ctrl is TransAdvancedCtrl)
            {
                TransAdvancedCtrl advCl = (TransAdvancedCtrl)ctrl;

                advCl.IC = _IC;

                // One advanced row is appended per Transcript row, holding transaction type,
                // suspension code and GATT reduction.
                foreach (dsModule.TranscriptRow dtR in _IC.DMIModule.Transcript.Rows)
                {
                    TransData.TransAdvancedRow newRow = _tds.TransAdvanced.NewTransAdvancedRow();

                    newRow.ModNo = dtR.ModNo;
                    newRow.TxnNo = dtR.TxnNo;
                    newRow.TranTypeCD = dtR.TranType;
                    newRow.SuspCD = dtR.SuspCD;
                    newRow.GattRed = dtR.ReduceGATT;

                    _tds.TransAdvanced.AddTransAdvancedRow(newRow);
                }

                _tds.TransAdvanced.AcceptChanges();

                advCl.TransAdvanced = (TransData.TransAdvancedDataTable)_tds.TransAdvanced.Copy();
                advCl.TranTypeTable = (StaticINData.TranTypeDataTable)_ind.StaticINData.TranType.Copy();
                // The suspension and GATT reduction lookups come from _ind.HardCodedData; the
                // others come from StaticINData.
                advCl.SuspCodeTable = (HardCodedCentralData.SuspensionCDsDataTable)_ind.HardCodedData.SuspensionCDs.Copy();
                advCl.GATTRedTable = (HardCodedCentralData.GATTReductionCDsDataTable)_ind.HardCodedData.GATTReductionCDs.Copy();
                advCl.TranCodeTable = (StaticINData.TranCodeDataTable)_ind.StaticINData.TranCode.Copy();
            }
            else if (ctrl is TransSOLCtrl)
            {
                // Fills three _tds tables: TransSOL from Transcript, and the two profile tables
                // from SOLProfileExt and SOLProfileTxns.
                TransSOLCtrl solCl = (TransSOLCtrl)ctrl;

                solCl.IC = _IC;

                foreach (dsModule.TranscriptRow dtR in _IC.DMIModule.Transcript.Rows)
                {
                    TransData.TransSOLRow newRow = _tds.TransSOL.NewTransSOLRow();

                    newRow.ModNo = dtR.ModNo;
                    newRow.TxnNo = dtR.TxnNo;
                    // A zero SOL start date or IRS SOL date stays null; a positive one goes
                    // through IntToDate.
                    if (dtR.SOLStartDT > 0)
                    {
                        newRow.SOLStartDT = IntToDate(dtR.SOLStartDT);
                    }
                    newRow.SOLSTartAmt = dtR.SOLStartAMT;
                    if (dtR.IRSSOL > 0)
                    {
                        newRow.IRSSOL = IntToDate(dtR.IRSSOL);
                    }
                    newRow.SOLComment = dtR.SOLComment;
                    newRow.PaymentRefund = dtR.PaymentRefund;

                    _tds.TransSOL.AddTransSOLRow(newRow);
                }

                // Accepted before the copy, so the control's table starts with no pending rows.
                _tds.TransSOL.AcceptChanges();

                solCl.TransSOL = (TransData.TransSOLDataTable)_tds.TransSOL.Copy();

                foreach (dsModule.SOLProfileExtRow dtR in _IC.DMIModule.SOLProfileExt)
                {
                    TransData.TransSOLProExtRow newRow = _tds.TransSOLProExt.NewTransSOLProExtRow();

                    newRow.ModNo = dtR.ModNo;
                    newRow.TxnNo = dtR.TxnNo;
                    // Profile dates go through DataUtil.IntDateToDateTime with no positive-value
                    // check, unlike the transcript dates above.
                    newRow.SPEndDT = DataUtil.IntDateToDateTime(dtR.SPEndDT);
                    newRow.SPGATTAMT = dtR.SPGATTAMT;
                    newRow.SPSTatusCD = dtR.SPStatusCD;

                    _tds.TransSOLProExt.AddTransSOLProExtRow(newRow);
                }

                _tds.TransSOLProExt.AcceptChanges();

                    // One row is added per SOLProfileTxns row, keeping all three key values.
                    foreach (dsModule.SOLProfileTxnsRow dtR in _IC.DMIModule.SOLProfileTxns)
                {
                    TransData.TransSOLProTxnsRow newRow = _tds.TransSOLProTxns.NewTransSOLProTxnsRow();

                    newRow.ModNo = dtR.ModNo;
                    newRow.TxnNo = dtR.TxnNo;
                    newRow.ProfileTxnNo = dtR.ProfileTxnNo;
                    newRow.ProFileAMT = dtR.ProfileAMT;
                    newRow.ProFileSuspDT = DataUtil.IntDateToDateTime(dtR.ProfileSuspDT);
                    newRow.ProFileAdjDT = DataUtil.IntDateToDateTime(dtR.ProfileAdjDT);


                    _tds.TransSOLProTxns.AddTransSOLProTxnsRow(newRow);
                }

                // Both profile tables are accepted here, so only later edits reach
                // UpdateModuleTrans.
                _tds.TransSOLProTxns.AcceptChanges();

            }
        }

        /// <summary>
        /// Adds one row per module that passes the feature rule to dtModSel: all modules when
        /// neither feature 102 nor 104 is present, and only JurCD 1 modules otherwise. dtModSel
        /// must already have the ten named columns. Existing rows are kept, and all changes are
        /// accepted at the end.
        /// </summary>
        public void PopulateModuleSelectionTable(TypedDataSets.dsModule.ModuleDataTable dtMod, ref System.Data.DataTable dtModSel)
        {
            DataRow mRow;

            foreach (dsModule.ModuleRow mr in dtMod.Rows)
            {
                if (_ind.Features.Contains(102) == false &&
                        _ind.Features.Contains(104) == false)
                {
                    // NewRow gives a row with dtModSel's schema; the column names written below
                    // must match it exactly.
                    mRow = dtModSel.NewRow();

                    mRow["ModNo"] = mr.ModNo;
                    mRow["ViewSel"] = mr.ViewSel;
                    mRow["Jurisdiction"] = _ind.JurInt.JurisDef.FindByJurCD(mr.JurCD).sDesc;
                    mRow["IDNo"] = mr.IDNo;
                    mRow["TaxType"] = _ind.StaticINData.TaxType.FindByTaxType(mr.TaxType).sDesc;
                    // The period is formatted as in the other loaders, for example "2005/03".
                    mRow["Period"] = mr.TaxYear.ToString().PadLeft(4, '0') + "/" + mr.TaxMonth.ToString().PadLeft(2, '0');
                    mRow["ModDesc"] = mr.ModDesc;
                    mRow["Status"] = mr.TxnSOL == 1 ? _ind.TxnSOLDesc : _ind.StaticINData.ModStatus.FindByModStat(mr.ModStatus).StatDesc;
                    mRow["Gatt"] = mr.GattOn == 1 ? "GATT ON" : "GATT OFF";
                    mRow["Lcu"] = mr.HotOn == 1 ? "LCU ON" : "LCU OFF";

                    // A ModNo already in the table breaks the primary key set up by the caller.
                    dtModSel.Rows.Add(mRow);
                }
                    else if (mr.JurCD == 1)
                {
                    mRow = dtModSel.NewRow();

                    mRow["ModNo"] = mr.ModNo;
                    mRow["ViewSel"] = mr.ViewSel;
                    mRow["Jurisdiction"] = _ind.JurInt.JurisDef.FindByJurCD(mr.JurCD).sDesc;
                    mRow["IDNo"] = mr.IDNo;
                    mRow["TaxType"] = _ind.StaticINData.TaxType.FindByTaxType(mr.TaxType).sDesc;
                    mRow["Period"] = mr.TaxYear.ToString().PadLeft(4, '0') + "/" + mr.TaxMonth.ToString().PadLeft(2, '0');
                    mRow["ModDesc"] = mr.ModDesc;
                    mRow["Status"] = mr.TxnSOL == 1 ? _ind.TxnSOLDesc : _ind.StaticINData.ModStatus.FindByModStat(mr.ModStatus).StatDesc;
                    mRow["Gatt"] = mr.GattOn == 1 ? "GATT ON" : "GATT OFF";
                    mRow["Lcu"] = mr.HotOn == 1 ? "LCU ON" : "LCU OFF";

                    dtModSel.Rows.Add(mRow);
                }
            }

            // Accepts the added rows, so the caller's copy starts with no pending changes.
            dtModSel.AcceptChanges();
        }

        /// <summary>
        /// Reads an integer laid out as YYYYMMDD by taking the first four, the next two and the
        /// last two characters of its decimal text. Any failure returns new DateTime(0), which is
        /// DateTime.MinValue. A number with fewer than eight digits, such as 9999, makes Substring
        /// throw; so does a negative number, and so does an invalid month or day in the DateTime
        /// constructor.
        /// </summary>
        private DateTime IntToDate(int integerDate)
        {
            try
            {
                string yr = "", mt = "", dt = "";
                yr = integerDate.ToString().Substring(0, 4);
                mt = integerDate.ToString().Substring(4, 2);
                dt = integerDate.ToString().Substring(6, 2);

                // Each part is parsed separately; a month of 13 or a day past the month's end
                // throws here and is caught below.
                return new DateTime(Convert.ToInt32(yr), Convert.ToInt32(mt), Convert.ToInt32(dt));
            }
            catch {
                // The catch takes every exception and returns the minimum date instead of
                // rethrowing.
                return new DateTime(0);
            }
        }

        /// <summary>
        /// Builds an untyped DataSet named TransData with six tables: TransTable, TransExcl,
        /// TransComm, TransXRef, TransSOL and TransAdvanced. Each table is keyed on ModNo plus
        /// TxnNo, so rows of one transaction can be found or merged by that pair across tables.
        /// </summary>
        private DataSet BuildExtendedTransDataSet()
        {
            DataSet txnDS = new DataSet("TransData");

            DataTable tDtTa = new DataTable("TransTable");
            tDtTa.Columns.Add("ModNo", typeof(Int32));
            tDtTa.Columns.Add("TxnNo", typeof(Int32));
            tDtTa.Columns.Add("RefNo", typeof(Int32));
            tDtTa.Columns.Add("Code", typeof(Int32));
            tDtTa.Columns.Add("sDesc", typeof(String));
            tDtTa.Columns.Add("TransDate", typeof(DateTime));
            tDtTa.Columns.Add("Amount", typeof(Double));
            tDtTa.Columns.Add("StartDT", typeof(DateTime));
            tDtTa.Columns.Add("EndDT", typeof(DateTime));
            tDtTa.Columns.Add("Balance", typeof(Double));
            tDtTa.Columns.Add("TransAdd", typeof(Boolean));
            tDtTa.Columns.Add("ExclCode", typeof(Int32));
            tDtTa.Columns.Add("ExclDesc", typeof(String));
            tDtTa.Columns.Add("SOLDT", typeof(DateTime));

            // A composite primary key, so two rows with the same ModNo and TxnNo cannot coexist.
            tDtTa.PrimaryKey = new DataColumn[] { tDtTa.Columns["ModNo"], tDtTa.Columns["TxnNo"] };

            txnDS.Tables.Add(tDtTa);


            // Exclusion table: code, description and a Cancel value per transaction.
            DataTable tblTransExcl = new DataTable("TransExcl");
            tblTransExcl.Columns.Add("ModNo", typeof(Int32));
            tblTransExcl.Columns.Add("TxnNo", typeof(Int32));
            tblTransExcl.Columns.Add("ExclCD", typeof(Int32));
            tblTransExcl.Columns.Add("ExclDesc", typeof(String));
            tblTransExcl.Columns.Add("Cancel", typeof(Int32)); 

            tblTransExcl.PrimaryKey = new DataColumn[] { tblTransExcl.Columns["ModNo"], tblTransExcl.Columns["TxnNo"] };

            txnDS.Tables.Add(tblTransExcl);

            DataTable tblTransComm = new DataTable("TransComm");
            tblTransComm.Columns.Add("ModNo", typeof(Int32));
            tblTransComm.Columns.Add("TxnNo", typeof(Int32));
            tblTransComm.Columns.Add("Comment", typeof(String));
            tblTransComm.Columns.Add("AbbrComm", typeof(String));

            tblTransComm.PrimaryKey = new DataColumn[] { tblTransComm.Columns["ModNo"], tblTransComm.Columns["TxnNo"] };

            txnDS.Tables.Add(tblTransComm);

            DataTable tblTransXRef = new DataTable("TransXRef");
            tblTransXRef.Columns.Add("ModNo", typeof(Int32));
            tblTransXRef.Columns.Add("TxnNo", typeof(Int32));
            tblTransXRef.Columns.Add("XTaxID", typeof(String));
            tblTransXRef.Columns.Add("XYr", typeof(Int32));
            tblTransXRef.Columns.Add("XMo", typeof(Int32));
            tblTransXRef.Columns.Add("XTypeNo", typeof(Int32));
            tblTransXRef.Columns.Add("XModDesc", typeof(String));
            tblTransXRef.Columns.Add("XTxnNo", typeof(Int32));

            tblTransXRef.PrimaryKey = new DataColumn[] { tblTransXRef.Columns["ModNo"], tblTransXRef.Columns["TxnNo"] };

            txnDS.Tables.Add(tblTransXRef);

            // SOL table with start date, start amount, IRS SOL date and comment.
            DataTable tblTransSOL = new DataTable("TransSOL");
            tblTransSOL.Columns.Add("ModNo", typeof(Int32));
            tblTransSOL.Columns.Add("TxnNo", typeof(Int32));
            tblTransSOL.Columns.Add("SOLStartDT", typeof(DateTime));
            tblTransSOL.Columns.Add("SOLSTartAmt", typeof(Double));
            tblTransSOL.Columns.Add("IRSSOL", typeof(DateTime));
            tblTransSOL.Columns.Add("SOLComment", typeof(String));

            tblTransSOL.PrimaryKey = new DataColumn[] { tblTransSOL.Columns["ModNo"], tblTransSOL.Columns["TxnNo"] };

            txnDS.Tables.Add(tblTransSOL);

            // Advanced table: transaction type, GATT reduction and suspension codes, plus three
            // more columns.
            DataTable tblTransAdvanced = new DataTable("TransAdvanced");
            tblTransAdvanced.Columns.Add("ModNo", typeof(Int32));
            tblTransAdvanced.Columns.Add("TxnNo", typeof(Int32));
            tblTransAdvanced.Columns.Add("TranTypeCD", typeof(Int32));
            tblTransAdvanced.Columns.Add("GattRed", typeof(Int32));
            tblTransAdvanced.Columns.Add("SuspCD", typeof(Int32));
            tblTransAdvanced.Columns.Add("StartExpDT", typeof(DateTime));
            tblTransAdvanced.Columns.Add("StartOvCD", typeof(Int32));
            tblTransAdvanced.Columns.Add("DataSource", typeof(Int32));

            tblTransAdvanced.PrimaryKey = new DataColumn[] { tblTransAdvanced.Columns["ModNo"], tblTransAdvanced.Columns["TxnNo"] };

            txnDS.Tables.Add(tblTransAdvanced);

            return txnDS;
        }

        /// <summary>
        /// Stores the IntNetCtrls and group and takes the shared IntNetAppObj instance and the
        /// module dataset. SingleModule reuses _IC.TransDataSet as _tds. MultiModule creates an
        /// empty MultiModuleData. Any other group leaves both null.
        /// </summary>
        public ControlDataUtils(IntNetCtrls objIC, ControlGroup CG)
        {
            _IC = objIC;
            _ind = IntNetAppObj.Instance;
            _cg = CG;
            // Captured once; later loaders read _IC.DMIModule directly, while UpdateModuleTrans
            // writes through this field.
            _DMIds = _IC.DMIModule;

            if (_cg == ControlGroup.SingleModule)
            {
                // _tds refers to the same TransData object as _IC.TransDataSet until a
                // SingleModuleCtrl load replaces it.
                _tds = _IC.TransDataSet;
            }
            else if (_cg == ControlGroup.MultiModule)
            {
                // Starts empty and is filled only by LoadMultiModuleParent merges.
                _mmds = new MultiModuleData();
            }
        }

        /// <summary>
        /// Returns the current _tds. This is null for a multi-module instance, and also after
        /// Dispose.
        /// </summary>
        public TransData TDS
        {
            get { return _tds; }
        }

        /// <summary>
        /// Null unless the instance was built for the MultiModule group.
        /// </summary>
        public MultiModuleData MMDS
        {
            get { return _mmds; }
        }

        /// <summary>
        /// Runs the shared cleanup, then suppresses finalization so the finalizer does not run it
        /// again.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Sets the _tds reference to null without disposing the dataset, and disposes _mmds while
        /// keeping the reference. It then sets the disposed flag. The disposing argument is not
        /// read, so explicit disposal and finalization do the same work.
        /// </summary>
        private void Dispose(Boolean disposing)
        {
            if (_tds != null)
            {
                _tds = null;
            }
            if (_mmds != null)
            {
                _mmds.Dispose();
            }

            if (!disposed)
            {
                disposed = true;
            }
        }

        /// <summary>
        /// Runs only when Dispose was not called, since Dispose suppresses finalization.
        /// </summary>
        ~ControlDataUtils()
        {
            Dispose(false);
        }
    }
}
