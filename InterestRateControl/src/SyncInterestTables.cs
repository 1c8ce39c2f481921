/*
 * Reconciles custom interest tables between a system-wide store, saved as CustInt.VISF under the
 * app data path, and the copy inside the currently open DMI file, together with the module rows
 * that reference those tables. InitializeSyncTables copies the caller's datasets into a SysWide
 * holder and loads serial values into vdbDataLayer once. SynCustomInterestTables then reads that
 * holder and reloads the file's tables if their update counts have moved. It adds, overwrites or
 * deletes rows so that the newer side wins, then saves each dataset that has pending changes. The
 * sync disposes and clears the holder on every return, so InitializeSyncTables must run again
 * before the next sync. It returns 0 on success or when there is nothing to do, and -1 to -6 for
 * the step that failed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using InterestRatesPlugInLib;
using InterestRateControl.DataSets;
using DMICustomMessageBox;
using processINF;

namespace InterestRateControl
{
    /// <summary>
    /// The two public steps share state only through _sysWide and _form, which is why they must be
    /// called in order: initialize first, then sync.
    /// </summary>
    public sealed class SyncInterestTables : IInterestRates, IDisposable
    {
        /// <summary>
        /// Set by Dispose(bool), and read only by that method's own guard.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// Stays null until InitializeSyncTables builds it or a caller assigns SysWide;
        /// SynCustomInterestTables disposes it and resets it to null before it returns.
        /// </summary>
        private SysWide _sysWide = null;
        /// <summary>
        /// Owner window for every error box the sync shows.
        /// </summary>
        private Form _form = null;

        public SyncInterestTables()
        {
        }

        /// <summary>
        /// Assigning a non-null holder here makes InitializeSyncTables skip building one from its
        /// INObject; it then only stores the form and loads the serials.
        /// </summary>
        public SysWide SysWide
        {
            get
            {
                return _sysWide;
            }
            set
            {
                _sysWide = value;
            }
        }

        /// <summary>
        /// Builds the holder only when none exists, merging each dataset from IN into a new typed
        /// dataset so later row edits land in these copies.
        /// </summary>
        public void InitializeSyncTables(INObject IN,Form frm)
        {
            if (_sysWide == null)
            {
                _sysWide = new SysWide();
                _sysWide.CallSys = IN.CallSys;
                _sysWide.JurInt = new JurInt();

                // JurInt and CustInt are merged unconditionally, so IN must supply both;
                // CurrentFileCustInt is left as an empty dataset when IN has none.
                _sysWide.JurInt.Merge((DataSet)IN.JurInt);
                _sysWide.CustInt = new JurInt();
                _sysWide.CustInt.Merge((DataSet)IN.CustInt);
                _sysWide.CurrentFileCustInt = new JurInt();
                if (IN.CurrentFileCustInt != null)
                    _sysWide.CurrentFileCustInt.Merge((DataSet)IN.CurrentFileCustInt);
                // Modules, general settings and tax types are copied only for cisDMI48 callers,
                // and SynCustomInterestTables reads CurrentGeneral and CurrentModules, so the sync
                // depends on this branch having run.
                if (_sysWide.CallSys == CallIngSystem.cisDMI48)
                {
                    _sysWide.CurrentModules = new dsModule();
                    if (IN.CurrentModules != null)
                        _sysWide.CurrentModules.Merge((DataSet)IN.CurrentModules);
                    _sysWide.CurrentGeneral = new dsGeneral();
                    if (IN.CurrentGeneral != null)
                        _sysWide.CurrentGeneral.Merge((DataSet)IN.CurrentGeneral);
                    _sysWide.TaxTypes = new JurInt.TaxTypeDataTable();
                    _sysWide.TaxTypes.Merge((DataTable)IN.TaxTypes);
                }
                _sysWide.ProdNo = IN.ProdNo;
                _sysWide.sAppData = IN.sAppData;
                // sNRFile is always reset to an empty string here rather than taken from IN.
                _sysWide.sNRFile = "";
                _sysWide.sPathIN = IN.sPathIN;
                _sysWide.sRoot = IN.sRoot;
                _sysWide.ExecutingAssemblyVersion = IN.ExecutingAssemblyVersion;
                _sysWide.currentDMIfile = IN.currentDMIfile;
                _sysWide.LicenseValid = IN.LicenseValid;
                _sysWide.ConvertedFromIN6 = IN.ConvertedFromIN6;
            }
            // The form is replaced on every call, even when the holder already existed.
            _form = frm;

            // Get the serial numbers.
            if (vdbDataLayer.IRPW == null)
            {
                // IRPW acts as the already-loaded marker: once it is set, later calls skip the
                // loader, and if Unload returns false nothing is assigned and the next call tries
                // again.
                SerialLoaderRO serialLoader = new SerialLoaderRO();
                if (serialLoader.Unload())
                {
                    vdbDataLayer.OldDMI = serialLoader.ODMI;
                    vdbDataLayer.CRPW = serialLoader.s;
                    vdbDataLayer.OPW = serialLoader.os;
                    vdbDataLayer.IRPW = serialLoader.sIR;
                    vdbDataLayer.OIRPW = serialLoader.osIR;
                    vdbDataLayer.BCPW = serialLoader.sBC;
                    vdbDataLayer.OBCPW = serialLoader.osBC;
                    serialLoader = null;
                }
            }
        }

        /// <summary>
        /// Each failure shows a message and then jumps straight to finish, skipping every later
        /// step: -1 means the file's table info could not be read, -2 that the reload failed, -3
        /// and -4 that the system save or pack failed, -5 the file's interest save, -6 the module
        /// save.
        /// </summary>
        public int SynCustomInterestTables()
        {
            int iRet = 0;

            // Both table names must be registered in the cached general table info; if either is
            // missing, nothing is synced, but the holder is still cleared at finish.
            if (_sysWide.CurrentGeneral.TblInfo.FindByTblName("DecIntTbls") == null ||
                _sysWide.CurrentGeneral.TblInfo.FindByTblName("InterestTbls") == null)
            {
                iRet = 0; //no tables exist in the current system
            }
            else if (_sysWide.CurrentFileCustInt == null)
            {
                iRet = 0;
            }
            else
            {
                // Only TblInfo is read from disk, into a scratch dataset, so its UpdateCnt values
                // can be compared with the ones cached when the holder was built.
                dsGeneral dsSys = new dsGeneral();
                int iResult = vdbDataLayer.LoadVDBtoDS(dsSys, _sysWide.currentDMIfile, "TblInfo");
                if (iResult != 0)
                {
                    DMIMessageBox.Show(_form, "Error reading current DMI file");
                    iRet = -1;
                }
                else
                {
                    // A difference in either table's UpdateCnt reloads both tables into
                    // CurrentFileCustInt, so the merge below works on what the file holds now.
                    if (dsSys.TblInfo.FindByTblName("DecIntTbls").UpdateCnt != _sysWide.CurrentGeneral.TblInfo.FindByTblName("DecIntTbls").UpdateCnt ||
                        dsSys.TblInfo.FindByTblName("InterestTbls").UpdateCnt != _sysWide.CurrentGeneral.TblInfo.FindByTblName("InterestTbls").UpdateCnt)
                    {
                        string[] tables = {"DecIntTbls", "InterestTbls" };
                        iResult = vdbDataLayer.LoadVDBtoDS(_sysWide.CurrentFileCustInt, _sysWide.currentDMIfile,tables);
                        if (iResult != 0)
                        {
                            DMIMessageBox.Show(_form, "Error reloading Custom Interest tables from current DMI file");
                            iRet = -2;
                            goto finish;
                        }
                    }
                    //to catch changes activated by act opt
                    var distinctJrMdI = _sysWide.CurrentModules.Module.Select(modrow => new { JurCD = modrow.JurCD, ModNo = modrow.ModNo, IntNo = modrow.IntNo }).Distinct();
                    // The anonymous type compares all three fields. A JurCD, ModNo and IntNo
                    // triple is therefore visited once, but an IntNo used by two modules is
                    // visited twice, and on the second visit the table is already in CustInt, so
                    // the else branch runs.
                    JurInt.DecIntTblsRow sysRow;
                    JurInt.InterestTblsRow intRow;
                    //process the changes to modules to add new interest tables
                    foreach (var modTable in distinctJrMdI)
                    {
                        // Only IntNo values of 100000 or more are handled as custom tables here.
                        if (modTable.IntNo < 100000)
                            continue;
                        // The file has this table but the system store does not, so the header and
                        // its rate rows are copied from the file into CustInt.
                        if (_sysWide.CustInt.DecIntTbls.FindByIntNo(modTable.IntNo) == null)
                        {
                            //add to system if not there
                            sysRow = (JurInt.DecIntTblsRow)_sysWide.CurrentFileCustInt.DecIntTbls.FindByIntNo(modTable.IntNo);
                            //fix jurcd if in6
                            if (modTable.JurCD == 1 && _sysWide.ConvertedFromIN6)
                            {
                                // Applies only when the store was converted from IN6 and the
                                // module uses JurCD 1: the header and module move to JurCD 2, and
                                // the module TaxType is remapped 2 to 52001, 3 to 52002, 1 to
                                // 52003, and anything else to 52099.
                                sysRow.JurCD = 2;
                                _sysWide.CurrentModules.Module.FindByModNo(modTable.ModNo).JurCD = 2;
                                int taxtype = _sysWide.CurrentModules.Module.FindByModNo(modTable.ModNo).TaxType;
                                if (taxtype == 2)
                                    _sysWide.CurrentModules.Module.FindByModNo(modTable.ModNo).TaxType = 52001;
                                else if (taxtype == 3)
                                    _sysWide.CurrentModules.Module.FindByModNo(modTable.ModNo).TaxType = 52002;
                                else if (taxtype == 1)
                                    _sysWide.CurrentModules.Module.FindByModNo(modTable.ModNo).TaxType = 52003;
                                else
                                    _sysWide.CurrentModules.Module.FindByModNo(modTable.ModNo).TaxType = 52099;
                                // Makes the file header Unchanged, so its JurCD edit no longer
                                // shows as pending in CurrentFileCustInt while the module edits
                                // do; SetAdded below also requires an Unchanged row.
                                sysRow.AcceptChanges();
                            }
                            _sysWide.CustInt.DecIntTbls.ImportRow(sysRow);
                            // ImportRow keeps the source row's state, so the copy is forced to
                            // Added to make GetChanges report it and the save treat it as a new
                            // row.
                            _sysWide.CustInt.DecIntTbls.FindByIntNo(sysRow.IntNo).SetAdded();
                            // Select with only a filter returns current rows, so rate rows already
                            // deleted in the file are not copied.
                            foreach (DataRow r in _sysWide.CurrentFileCustInt.InterestTbls.Select("IntNo=" + modTable.IntNo.ToString()))
                            {
                                intRow = (JurInt.InterestTblsRow)r;
                                _sysWide.CustInt.InterestTbls.ImportRow(intRow);
                                // Each rate row is looked up again by its IntNo and BegDate key so
                                // that the copy, not the file's source row, is marked Added.
                                _sysWide.CustInt.InterestTbls.FindByIntNoBegDate(intRow.IntNo, intRow.BegDate).SetAdded();
                            }
                        }
                        else
                        {
                            //both files have the Int so figure out which is latest updated

                            //test to see if it was previously changed from jurcd 2 to 1
                            JurInt.DecIntTblsRow sysRow2;
                            // sysRow is the system-store header and sysRow2 is the file's header,
                            // both found by IntNo.
                            sysRow = _sysWide.CustInt.DecIntTbls.FindByIntNo(modTable.IntNo);
                            sysRow2 = _sysWide.CurrentFileCustInt.DecIntTbls.FindByIntNo(modTable.IntNo);

                            // The reverse case, where the system is already at JurCD 2 and the
                            // file still has 1: the file header and module move to 2 with the same
                            // TaxType remap, and here the edits stay pending for the save.
                            if (sysRow.JurCD == 2 && sysRow2.JurCD == 1)
                            {
                                //change the jurcd in the system file
                                _sysWide.CurrentModules.Module.FindByModNo(modTable.ModNo).JurCD = 2;
                                sysRow2.JurCD = 2;
                                int taxtype = _sysWide.CurrentModules.Module.FindByModNo(modTable.ModNo).TaxType;
                                if (taxtype == 2)
                                    _sysWide.CurrentModules.Module.FindByModNo(modTable.ModNo).TaxType = 52001;
                                else if (taxtype == 3)
                                    _sysWide.CurrentModules.Module.FindByModNo(modTable.ModNo).TaxType = 52002;
                                else if (taxtype == 1)
                                    _sysWide.CurrentModules.Module.FindByModNo(modTable.ModNo).TaxType = 52003;
                                else
                                    _sysWide.CurrentModules.Module.FindByModNo(modTable.ModNo).TaxType = 52099;
                            }

                            // Nothing is copied when both date and time stamps match.
                            if (sysRow2.IntFileDate != sysRow.IntFileDate || sysRow2.IntFileTime != sysRow.IntFileTime)
                            {
                                //see which is more up to date
                                int iSysDt = sysRow.IntFileDate;
                                int iSysTm = sysRow.IntFileTime;
                                int iCusDt = sysRow2.IntFileDate;
                                int iCusTm = sysRow2.IntFileTime;
                                bool bCust = false;
                                bool bSys = false;
                                // Compares date first, then time. For example, system 5/900
                                // against file 5/1000 has equal dates and 900 < 1000, so bSys is
                                // set and the system copy takes the file's values. Because the
                                // stamps differ, exactly one flag ends up true.
                                if ((iSysDt < iCusDt) || (iSysDt == iCusDt && iSysTm < iCusTm))
                                    bSys = true;
                                else if ((iCusDt < iSysDt) || (iCusDt == iSysDt && iCusTm < iSysTm))
                                    bCust = true;
                                if (bCust || bSys)
                                {
                                    //which is latest
                                    if (bCust)
                                    {
                                        //  but first accept the changes to this table's header row
                                        sysRow2.AcceptChanges();
                                        // Only this header row is accepted, so earlier passes' changes
                                        // stay pending for the save. The overwrite below marks it
                                        // Modified and the deletes mark rate rows Deleted. Copying by
                                        // ordinal holds because both sides are JurInt tables with one
                                        // column order.
                                        foreach (DataColumn clmn in _sysWide.CustInt.DecIntTbls.Columns)
                                        {
                                            sysRow2[clmn.Ordinal] = sysRow[clmn.Ordinal];
                                        }

                                        foreach (DataRow r in _sysWide.CurrentFileCustInt.InterestTbls.Select("IntNo = " + modTable.IntNo.ToString(), "", DataViewRowState.CurrentRows))
                                        {
                                            r.Delete();
                                        }
                                        // ToTable makes a detached copy of the system's rate rows
                                        // for this IntNo, ordered by BegDate, so merging it into
                                        // the file's table leaves CustInt's own rows as they are.
                                        DataTable dt = new DataView(_sysWide.CustInt.InterestTbls, "IntNo = " + modTable.IntNo.ToString(), "BegDate", DataViewRowState.CurrentRows).ToTable();
                                        _sysWide.CurrentFileCustInt.InterestTbls.Merge(dt);
                                    }
                                    if (bSys)
                                    {
                                        // but first accept the changes to this table's header row
                                        sysRow.AcceptChanges();
                                        // Mirror of the branch above with the roles swapped: the
                                        // file copy is newer, so the system header takes the
                                        // file's values by ordinal, and the system's rate rows for
                                        // this IntNo are replaced by the file's.
                                        foreach (DataColumn clmn in _sysWide.CustInt.DecIntTbls.Columns)
                                        {
                                            sysRow[clmn.Ordinal] = sysRow2[clmn.Ordinal];
                                        }
                                        foreach (DataRow r in _sysWide.CustInt.InterestTbls.Select("IntNo = " + modTable.IntNo.ToString(), "", DataViewRowState.CurrentRows))
                                        {
                                            r.Delete();
                                        }
                                        DataTable dt = new DataView(_sysWide.CurrentFileCustInt.InterestTbls, "IntNo = " + modTable.IntNo.ToString(), "BegDate", DataViewRowState.CurrentRows).ToTable();
                                        _sysWide.CustInt.InterestTbls.Merge(dt);
                                    }
                                }
                            }
                        }
                    }

                    //now deal with deleted custom tables accounting for turning it off with in6 act opts
                    List<int> toDelete = new List<int>();
                    // Collects file headers whose IntNo no module row references any more. Deleted
                    // rows are skipped first because reading a field from a deleted DataRow
                    // throws.
                    foreach (JurInt.DecIntTblsRow r in _sysWide.CurrentFileCustInt.DecIntTbls)
                    {
                        if (r.RowState == DataRowState.Deleted)
                            continue;
                        if (_sysWide.CurrentModules.Module.Select("IntNo=" + r.IntNo.ToString()).Length <= 0)
                        {
                            if (!toDelete.Contains(r.IntNo))
                                toDelete.Add(r.IntNo);
                        }
                    }
                    // Each collected table is removed from the file only, rate rows first and then
                    // the header; the system store keeps its copy.
                    foreach (int intNo in toDelete)
                    {
                        foreach (DataRow r in _sysWide.CurrentFileCustInt.InterestTbls.Select("IntNo=" + intNo.ToString()))
                        {
                            intRow = (JurInt.InterestTblsRow)r;
                            intRow.Delete();
                        }
                        _sysWide.CurrentFileCustInt.DecIntTbls.FindByIntNo(intNo).Delete();
                    }
                    //Save it all
                    string[] systables = {"DecIntTbls", "InterestTbls"};
                    // Saves run in order: system store, then the file's interest tables, then
                    // modules. Each runs only when its dataset reports pending changes, and a
                    // failure stops the later ones.
                    if (_sysWide.CustInt.GetChanges() != null)
                    {
                        if (_sysWide.CallSys == CallIngSystem.cisDMI48)
                        {
                            // Before saving, the first VersionControl row records the running
                            // assembly version in a field chosen by caller: IntNet for cisDMI48,
                            // DMI48 for cisNetwork, and neither otherwise.
                            _sysWide.CustInt.VersionControl[0].IntNet = _sysWide.ExecutingAssemblyVersion;
                        }
                        else if (_sysWide.CallSys == CallIngSystem.cisNetwork)
                        {
                            _sysWide.CustInt.VersionControl[0].DMI48 = _sysWide.ExecutingAssemblyVersion;
                        }
                        DataSet dsCustInt = _sysWide.CustInt;
                        // Only the two named tables are passed to the save of the system store
                        // file under sAppData.
                        iResult = vdbDataLayer.SaveVISFDataChanges(_sysWide.sAppData + "\\CustInt.VISF",ref dsCustInt, systables);
                        if (iResult != 0)
                        {
                            DMIMessageBox.Show(_form, "Error updating system Custom Interest tables.", "Update Error");
                            iRet = -3;
                            goto finish;
                        }
                        if (iResult == 0)
                            iResult = vdbDataLayer.PackVistaDB(_sysWide.sAppData + "\\CustInt.VISF");
                        if (iResult != 0)
                        {
                            DMIMessageBox.Show(_form, "Error packing system Custom Interest tables.", "Packing Error");
                            iRet = -4;
                            goto finish;
                        }
                    }

                    // Holds the file-side header and rate edits from the overwrite, JurCD and
                    // delete paths.
                    if (_sysWide.CurrentFileCustInt.GetChanges() != null)
                    {
                        DataSet dsCurrentFile = _sysWide.CurrentFileCustInt;
                        iResult = vdbDataLayer.SaveVISFDataChanges(_sysWide.currentDMIfile, ref dsCurrentFile, systables);
                        if (iResult != 0)
                        {
                            DMIMessageBox.Show(_form, "Error udating current DMI file custom interest tables.", "Update Error");
                            iRet = -5;
                            goto finish;
                        }
                    }
                    // Module JurCD and TaxType edits are saved to the current file together with
                    // CurrentGeneral; a failure here sets -6 and, being the last step, falls
                    // through to finish.
                    if (_sysWide.CurrentModules.GetChanges() != null)
                    {
                        DataSet dsGeneralSet = _sysWide.CurrentGeneral;
                        DataSet dsModules = _sysWide.CurrentModules;
                        iResult = vdbDataLayer.SaveDataChanges(_sysWide.currentDMIfile, ref dsModules, ref dsGeneralSet);
                        if (iResult != 0)
                        {
                            DMIMessageBox.Show(_form, "Error udating current DMI file module  table.", "Update Error");
                            iRet = -6;
                        }
                    }
                }
            }
// Every return, including the early 0 results, passes here: the holder is disposed and cleared, so
// the next sync needs InitializeSyncTables or a new SysWide assignment to rebuild it.
finish:
            _sysWide.Dispose();
            _sysWide = null;
            return iRet;
        }

        /// <summary>
        /// GC.SuppressFinalize stops the finalizer from running once Dispose has been called
        /// explicitly.
        /// </summary>
        public void Dispose()
        {
            Dispose(true); 
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only sets the disposed flag, once; the holder is disposed by SynCustomInterestTables,
        /// not here.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                // Note disposing has been done.
                disposed = true;
            }
        }

        // This finalizer is called when Garbage collection occurs, but only if
        // the IDisposable.Dispose method wasn't already called.
        ~SyncInterestTables()
        {
           Dispose(false);//it will not dispose managed
        }
    }
}
