/*
 * Computes a computed balance and two netting potentials for each listed module that has a TC 150
 * transaction, and writes them back to the shared module table. RunTool first calls
 * CreateVirtualModule, which picks an unused module number and builds a working module with one
 * transcript row. Each qualifying module is copied into the working tables beside that virtual
 * module. ProcessNettingPotential then runs twice per module, and each pass reloads _npDs from the
 * working tables before handing it to ComputeResults. Successful modules are removed from the
 * working tables before the next module is added, and ModuleList and RunTo must be set before
 * RunTool is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using InterestNetSingleton;
using QUAMERACustomMessageBox;
namespace InterestNet
{
    public class AATCompBals : IDisposable
    {
        //These variables are used to implement the IDisposable pattern.
        private bool disposed = false;
        /// <summary>
        /// Supplies the shared module and transcript tables, current file ID, data file path and
        /// main form used by the methods here.
        /// </summary>
        private IntNetCtrls _IC;
        /// <summary>
        /// Application singleton providing the interest data, jurisdiction and custom interest
        /// settings, and the run methods checked before computing.
        /// </summary>
        private IntNetAppObj _ind; 
        private RunColumn _run;
        private Panel _pnlOpt;
        /// <summary>
        /// Module numbers to process; RunTool enumerates this list without a null check, so it must
        /// be assigned first.
        /// </summary>
        private List<int> _moduleList;
        /// <summary>
        /// Working module rows: the virtual module plus the module being processed; ComputeResults
        /// never sees this table, only the _npDs copy merged from it.
        /// </summary>
        private TypedDataSets.dsModule.ModuleDataTable _mods;
        /// <summary>
        /// Working transcript rows matching _mods; the virtual module's single row, TxnNo 1, is
        /// rewritten before each pass.
        /// </summary>
        private TypedDataSets.dsModule.TranscriptDataTable _txns;
        /// <summary>
        /// One row per module in _mods, tagged with the current file ID; it lives inside _npDs and
        /// selects the modules that ProcessNettingPotential checks.
        /// </summary>
        private TypedDataSets.dsLocalRW.NetModsDataTable _netMods;
        /// <summary>
        /// Data set handed to ComputeResults; its Module and Transcript tables are cleared and
        /// refilled from _mods and _txns on every pass.
        /// </summary>
        private TypedDataSets.dsModule _npDs;
        /// <summary>
        /// Run-to date passed to ComputeResults as RunToDate and stored as each updated module's
        /// LastRunDT.
        /// </summary>
        private int _runTo;
        /// <summary>
        /// Number of the virtual module, chosen so it does not collide with any ModNo already in
        /// the shared module table, whose rows share the ModNo key used by FindByModNo.
        /// </summary>
        private int _virtualModNo;
        
        public AATCompBals(IntNetCtrls IC)
        {
            this._IC = IC;
            _ind = IntNetAppObj.Instance;
        }
        public void Dispose()
        {
            // Dispose of unmanaged resources
            Dispose(true);
            // Stops the finalizer from running once Dispose has been called explicitly.
            GC.SuppressFinalize(this);
        }
        
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                // Disposing equals true: 
                //  generally speaking, the method was called directly or indirectly by user’s code
                //  and managed and unmanaged resources can be disposed.

                // Disposing equals false:
                //  generally, the method was called by the runtime from inside the finalizer
                //  and should not reference other objects - only unmanaged resources can be disposed
            }

            disposed = true;

        }
        //Finializer
        ~AATCompBals()
        {
            Dispose(false);
        }
        //Property procedures...
        #region Properties

        public RunColumn Run
        {
            get { return _run; }
            set { _run = value; }
        }

        public Panel PnlOpt
        {
            get { return _pnlOpt; }
            set { _pnlOpt = value; }
        }

        public List<int> ModuleList
        {
            get { return _moduleList; }
            set { _moduleList = value; }
        }

        public int RunTo
        {
            set { _runTo = value; }
            get { return _runTo;}

        }

        #endregion
        /// <summary>
        /// Returns true only when every listed module was updated; returns false if the virtual
        /// module cannot be created, or after reporting how many modules were not updated.
        /// </summary>
        public bool RunTool()
        {
            _npDs = new TypedDataSets.dsModule();
            //For computed balance and net potentials to work, we must have
            //a virtual module to represent the start of the calculation period
            if (!CreateVirtualModule())
                return false;
            //process each module
            int successCnt=0;
            foreach (int m in _moduleList)
            {
                //Only process modules if they have a TC 150
                if (_IC.DMIModule.Transcript.Select("ModNo=" + m.ToString() + " and TranCD=150").Length > 0)
                {
                    // The computed fields and the temporary IntNo are set on these working copies,
                    // so the shared rows change only after both passes succeed.
                    _mods.ImportRow(_IC.DMIModule.Module.FindByModNo(m));
                    foreach (DataRow tr in _IC.DMIModule.Transcript.Select("ModNo=" + m.ToString()))
                    {
                        TypedDataSets.dsModule.TranscriptRow tRow=(TypedDataSets.dsModule.TranscriptRow)tr;
                        _txns.ImportRow(tRow);
                    }
                    //create a netmods datatable
                     if(!_npDs.Tables.Contains("NetMods"))
                     {
                         // Created and added to _npDs once per RunTool call, then reused for every
                         // later module.
                         _netMods = new TypedDataSets.dsLocalRW.NetModsDataTable();
                         _npDs.Tables.Add(_netMods);
                     }
                    // Rebuilt for each module from whatever rows are currently in _mods, so the
                    // virtual module always gets a row too.
                    _netMods.Clear();
                    //populate the netmods
                    foreach (TypedDataSets.dsModule.ModuleRow m1 in _mods)
                    {
                        _netMods.AddNetModsRow(_IC.CurrentFileID, m1.ModNo);
                        m1.IntNo = 1001; //temporary interest set for calculation
                    }
                    //run comps twice, make the virtual TC 660 1 Bil - and the virtual
                    //TC 150 to 1 Bil
                    bool success = true;
                    // Pass 0 makes the virtual row a TC 150 of +1,000,000,000 and records
                    // NetPotOver and ComputedBal; pass 1 makes it a TC 660 of -1,000,000,000 and
                    // records NetPotUnder. A failure in either pass leaves success false, and the
                    // module is not updated.
                    for (int x = 0; x < 2; x++)
                    {
                        if (x == 0)
                        {
                            _txns.FindByModNoTxnNo(_virtualModNo,1).TranCD = 150;
                            _txns.FindByModNoTxnNo(_virtualModNo,1).TxnAMT = 1000000000d;
                        }
                        else
                        {
                            _txns.FindByModNoTxnNo(_virtualModNo,1).TranCD = 660;
                            _txns.FindByModNoTxnNo(_virtualModNo,1).TxnAMT = -1000000000d;
                        }
                        double preNetting = 0;
                        double postNetting = 0;
                        // Merge only adds and updates rows, so without clearing, rows from an
                        // earlier pass or from modules already removed from _mods would stay in
                        // _npDs.
                        _npDs.Module.Clear();
                        _npDs.Transcript.Clear();
                        _npDs.Transcript.Merge(_txns);
                        _npDs.Module.Merge(_mods);
                        success = ProcessNettingPotential(out preNetting, out postNetting,m);
                        if (!success)
                            break;
                        if (x == 0)
                        {
                            // ComputedBal is the module's own pre-netting ResNet from the first
                            // pass; the second pass keeps only its post-netting figure.
                            _mods.FindByModNo(m).NetPotOver = postNetting;
                            _mods.FindByModNo(m).ComputedBal = preNetting;
                        }
                        else
                            _mods.FindByModNo(m).NetPotUnder = postNetting;
                    }
                    //if the analysis was successfull, update the module net potential
                    //comp bal, and runtodate
                    if (success)
                    {
                        successCnt += 1;
                        // Results reach the shared module row only here, after both passes have
                        // succeeded.
                        _IC.DMIModule.Module.FindByModNo(m).NetPotUnder = _mods.FindByModNo(m).NetPotUnder;
                        _IC.DMIModule.Module.FindByModNo(m).NetPotOver = _mods.FindByModNo(m).NetPotOver;
                        _IC.DMIModule.Module.FindByModNo(m).ComputedBal = _mods.FindByModNo(m).ComputedBal;
                        _IC.DMIModule.Module.FindByModNo(m).LastRunDT = _runTo;
                        //Remove the transcript rows
                        foreach (DataRow tr in _txns.Select("ModNo=" + m.ToString()))
                        {
                            TypedDataSets.dsModule.TranscriptRow tRow = (TypedDataSets.dsModule.TranscriptRow)tr;
                            tRow.Delete();
                        }
                        _mods.FindByModNo(m).Delete();
                        _txns.AcceptChanges();
                        _mods.AcceptChanges();
                    }
                }
            }
            if (successCnt < _moduleList.Count)
            {
                // Counts every listed module that was not updated; for example, 5 listed and 3
                // updated gives 2.
                int cnt=_moduleList.Count - successCnt;
                QUAMERAMessageBox.Show(_IC.MainFrm, "There were " + cnt.ToString() + " modules that did not have an included TC 150 transaction,\nthese modules did not have the computed balance and netting potentials \nposted to them.","Compute Bal. / Net Potential", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            else
            {
                QUAMERAMessageBox.Show(_IC.MainFrm, "Processing completed successfully.", "Compute Bal. / Net Potential", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return true;
            }
        }

        /// <summary>
        /// Resets _mods and _txns and fills them with the virtual module and its one transcript
        /// row; returns false when no module number can be chosen.
        /// </summary>
        private bool CreateVirtualModule()
        {
            
            bool failMesg=false;
            _mods = new TypedDataSets.dsModule.ModuleDataTable();
            _txns = new TypedDataSets.dsModule.TranscriptDataTable();
            
            //First determine what modnos are available and create a virtual modno
            object temp = _IC.DMIModule.Module.Compute("max(ModNo)","");
            // Compute returns DBNull for max over an empty table, so an empty module table ends
            // here with false and no message.
            if (temp.GetType() != typeof(Int32))
                return false;
            else
            {
                _virtualModNo = (int)temp + 1;
            }
            //if the virtual no is too big, try to find a modno between 1-9000
            if (_virtualModNo > 8999)
            {
                bool found = false;
                for (int x = 1; x < 8999; x++)
                {
                    if (_IC.DMIModule.Module.FindByModNo(x) == null)
                    {
                        _virtualModNo = x;
                        found = true;
                        break;
                    }
                }
                if (!found)
                    failMesg = true;
            }
            if (failMesg)
            {
                QUAMERAMessageBox.Show(_IC.MainFrm, "Netting comps cannot be run, there is no room for the virtual module.", "Virtual Module Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            //Create a temporary module to compute from the beginning of time
            TypedDataSets.dsModule.ModuleRow mRow = _mods.NewModuleRow();
            mRow.ModNo = _virtualModNo;
            mRow.IDNo = "12-3456789";
            mRow.TaxType = 1;
            mRow.TaxYear = 1970;
            mRow.TaxMonth = 12;
            mRow.ModStatus = 3;
            mRow.ViewSel = 1;
            mRow.IntNo = 1001;
            mRow.DataSrc = 0;
            mRow.ModDesc = "";
            mRow.TCList = 0;
            mRow.JurCD = 1;
            mRow.TxnSOL = 0;
            mRow.GattOn = 1;
            mRow.GattDT = 19950101;
            mRow.GattAmount = 10000;
            mRow.HotOn = 0;
            mRow.HotDT = 19910101;
            mRow.HotAmount = 100000;
            mRow.GattMeth = 1;
            mRow.HotMeth = 3;
            mRow.ResetHot = 0;
            mRow.Hot2DT = 0;
            mRow.NetOverDT = 19540101;
            mRow.NetUnderDT = 19540101;
            mRow.OtherDT = 0;
            _mods.AddModuleRow(mRow);
            // RunTool overwrites TranCD and TxnAMT before each pass, and TxnNo 1 is the key it
            // uses to find this row.
            TypedDataSets.dsModule.TranscriptRow tRow = _txns.NewTranscriptRow();
            tRow.ModNo = _virtualModNo;
            tRow.TxnNo = 1;
            tRow.Added = (byte)0; //false;
            tRow.TranCD = 660;
            tRow.TxnDT = 19700101;
            tRow.TxnAMT = 1000000000;
            tRow.ExcludeCD = (short)0; // false;
            tRow.AdjDT = 0;
            tRow.SuspDT = 0;
            tRow.RefNo = 10; //used for analysis to TRANS_TYPE_SEED field
            tRow.TranType = 10; //used for analysis to INTEREST_SEG field
            tRow.SuspCD = 100; //used for analysis to SUSP_CD
            _txns.AddTranscriptRow(tRow);
            _mods.AcceptChanges();
            _txns.AcceptChanges();
            return true;
        }
        /// <summary>
        /// Runs one netting-potential computation over _npDs, returning module Mod's ResNet as
        /// preNetting and ResNetBen as PostNetting. Returns false, with both outputs at 0, when the
        /// user stops after another user's change, a check fails, or ComputeResults reports a
        /// nonzero Success.
        /// </summary>
        private bool ProcessNettingPotential(out double preNetting, out double PostNetting, int Mod)
        {
            preNetting = 0;
            PostNetting = 0;
            using (MultiUserDataCheck MU = new MultiUserDataCheck(_IC, _IC.CurrentDataFile.FilePath))
            {
                MU.CheckForChanges();

                // Only a No answer stops the run; Yes continues with the refreshed data.
                if (MU.AlteredTableCount > 0)
                    if (QUAMERAMessageBox.Show("The data in this client file has been updated by another user and has been refreshed. \n You may continue and compute the module, or cancel the calculations and review the \n changes.  Continue with calculations?", "DATA CHANGE", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        return false;
            }

            //Run comps to determine the unrounded interest due to net creditor before netting
            //using a * runs based,  
            using (ComputeResults rc = new ComputeResults(_IC, _npDs, _ind.StaticINData, _ind.JurInt, _ind.CustInt))
            {
                //check whether equalization is being performed and abort the potentials analysis
                //if multiple tax types are involved
                foreach (var drm in _ind.RumMethods.RunMeths.Select("comptype=120 and RMNo=1"))
                {
                    TypedDataSets.dsRunMethods.RunMethsRow rmr = (TypedDataSets.dsRunMethods.RunMethsRow)drm;
                    //only abort when both interest is equalized and payment netting is done

                    //equalize bucket indicators 3000-3003
                    if ((int)rmr["Bucket"] == (int)BucketType.Bkt3002_RateEqualizationWithNetting || (int)rmr["Bucket"] == (int)BucketType.Bkt3003_RateEqualizationWithNettingAndInterimPayments)
                    {
                        // Joins against the shared module table, so the virtual module drops out
                        // and the stored IntNo is compared rather than the temporary 1001. For
                        // example, two modules with IntNo 1001 and 1002 give a count of 2, and the
                        // analysis stops.
                        var comb = (from nmrow in _netMods
                                    join mdrow in _IC.DMIModule.Module on nmrow.ModNo equals mdrow.ModNo
                                    where nmrow.Identifier == _IC.CurrentFileID
                                    select new { IntNo = mdrow.IntNo }).Distinct();
                        if (comb.Count() > 1)
                        {
                            QUAMERAMessageBox.Show(_IC.MainFrm, "The netting analysis cannot be performed.  The selected modules are of different tax types, which use different interest tables, and prohibits net rate equalization calculations.  Select a different set of modules to analyze or adjust the module settings of the current modules before proceeding.", "Invalid Tax Type Combination", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                }
                foreach (var drm in _netMods)
                {
                    TypedDataSets.dsModule.ModuleRow mdrow = _npDs.Module.FindByModNo(drm.ModNo);
                    // A module using transactional SOL needs at least one included transcript row
                    // in the shared table with StatExpDT later than TxnDT; otherwise the analysis
                    // stops.
                    if (mdrow.TxnSOL == 1)
                    {
                        int cnt = 0;
                        foreach (DataRow dr in _IC.DMIModule.Transcript.Select("ModNo=" + mdrow.ModNo + " and Excluded=0 and StatExpDT > TxnDT " ))
                        {
                            TypedDataSets.dsModule.TranscriptRow txnRow;
                            txnRow = (TypedDataSets.dsModule.TranscriptRow)dr;
                            cnt++;
                        }
                        if (cnt == 0)
                        {
                            QUAMERAMessageBox.Show(_IC.MainFrm, "The netting analysis cannot be performed.  There exists at least one module that has Transactional SOL Control enabled but does not have the required SOL data associated with it (i.e. SOL Date assigned to Refunds/Payments/Credits).  Review the modules in the analysis that are set to use Transactional SOL Control before proceeding.", "Missing / Incomplete SOL Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;

                        }
                    }
                }
                rc.CalcType = CalcTypes.NettingPotential;
                rc.ClientNumber = _IC.CurrentFileID;
                rc.NettingOn = true;
                rc.ProgressBarOn = false;
                rc.RunMethId = 1;
                rc.RunToDate = _runTo;
                rc.JurisdictionCode = 1; //Per the US Seminar, always assume Federal
                ArrayList wkmods=null;
                rc.RunComps(ref wkmods, false);
                // Any nonzero Success is treated as failure, and the outputs stay at 0.
                if (rc.Success != 0)
                    return false;
                else
                {
                    DataRow[] selRows = rc.TranSum.Select("ModNo=" + Mod.ToString());
                    // If TranSum has no row for this module, preNetting stays 0 while PostNetting
                    // is still set from ResNetBen.
                    if (selRows.Count() > 0)
                    {
                        preNetting = (double)selRows[0]["ResNet"];                        
                    }
                    PostNetting = rc.ResNetBen;
                }
            }
            return true;
        }
  }
}
