/*
 * Holds the settings for one account analysis run, asks the user to confirm when needed, then runs
 * the one analysis tool chosen by a string key, and can save edited module data back to the data
 * file. Callers set the properties first, then call ProcessTask; every tool branch except sol_rep
 * reads the options panel, so PnlOpt must be set before the call. Each tool object gets the shared
 * controls hub in its constructor and the run settings through properties, then runs and is
 * disposed in a finally block. A tool that reports a data change makes ProcessTask return 1 and
 * tells the account analysis view to refresh. SaveModuleChanges writes any pending module rows to
 * the current data file and, on success, reloads the single-module screens from the saved data.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using DMICustomMessageBox;
using DataVdb;
using TypedDataSets;
using InterestNetSingleton;

namespace InterestNet
{
    /// <summary>
    /// Carries the options for one analysis run between the form that gathers them and the tool
    /// classes that do the work. It owns no unmanaged resources, and each tool object it creates is
    /// disposed inside ProcessTask rather than kept in a field.
    /// </summary>
    public sealed class AccountAnalysisProcessing : IDisposable
    {
        // Flag: Has Dispose already been called?
        bool disposed = false;
        /// <summary>
        /// Application singleton, read for the cached SOL batch plug-in, the install root folder
        /// and the static data handed to that plug-in.
        /// </summary>
        private IntNetAppObj _ind;
        /// <summary>
        /// Controls hub passed to every tool constructor; it also supplies the module data sets,
        /// the main form and the views refreshed after a tool changes data.
        /// </summary>
        private IntNetCtrls _IC;
        /// <summary>
        /// Tool key matched against the branch literals in ProcessTask with a case-sensitive ==; a
        /// null key or one that matches no branch runs no tool, and ProcessTask then returns 0
        /// after any prompts.
        /// </summary>
        private string _runProgram;
        private int _taskNo;
        private Panel _pnlOpt;
        /// <summary>
        /// Module numbers handed to each tool, either as ModuleList or as a constructor argument,
        /// and to the SOL plug-in; this class never changes the list itself.
        /// </summary>
        private List<int> _selectedMods;
        private AccAnalData _accAnalData;
        /// <summary>
        /// Handed to only six tools (cred_elect, analysis_tax, new_xrefrep, stat_lim, mod_screen
        /// and compare_sol); the other branches leave their tool without it.
        /// </summary>
        private AccAnalData.SystemDefaultsDataTable _systemDefaults;
        /// <summary>
        /// Tells each tool which run column it is working in; for cred_elect, RunColumn.RunFinal is
        /// also the only case whose tool result is counted as a data change.
        /// </summary>
        private RunColumn _run;
        /// <summary>
        /// A value of 1 makes ProcessTask ask for confirmation before anything runs, because the
        /// warning text says the tool will change the data file; any other value skips that prompt.
        /// </summary>
        private int _progCode;
        /// <summary>
        /// Date stored as an int; most tools receive it as is, while the sol_rep branch converts it
        /// with DataUtil.IntDateToDateTime before calling the plug-in.
        /// </summary>
        private int _runTo;
        /// <summary>
        /// Date stored as an int, used only by sol_rep: it is shown in the confirmation prompt and
        /// passed to the plug-in as the window date.
        /// </summary>
        private int _solWindow;
        /// <summary>
        /// Read only by the post_statdate branch, which hands it to that tool.
        /// </summary>
        private int _reviewNo;

        /// <summary>
        /// Keeps the controls hub and takes the singleton; every other setting stays at its default
        /// (null or 0) until a caller sets it through the properties.
        /// </summary>
        public AccountAnalysisProcessing(IntNetCtrls IC)
        {
            _IC = IC;
            _ind = IntNetAppObj.Instance;
        }

        /// <summary>
        /// The properties below are plain pass-throughs with no checks. ProcessTask reads the
        /// fields when it runs, so changing a property afterwards does not affect a run that has
        /// already finished.
        /// </summary>
        public string RunProgram
        {
            get
            {
                return _runProgram;
            }
            set
            {
                _runProgram = value;
            }
        }

        public int TaskNo
        {
            get
            {
                return _taskNo;
            }
            set
            {
                _taskNo = value;
            }
        }

        public List<int> SelectedModules
        {
            get
            {
                return _selectedMods;
            }
            set
            {
                _selectedMods = value;
            }
        }

        public AccAnalData AccAnalData
        {
            get
            {
                return _accAnalData;
            }
            set
            {
                _accAnalData = value;
            }
        }

        public RunColumn Run
        {
            get
            {
                return _run;
            }
            set
            {
                _run = value;
            }
        }

        public Panel PnlOpt
        {
            get
            {
                return _pnlOpt;
            }
            set
            {
                _pnlOpt = value;
            }
        }

        public int RunTo
        {
            get
            {
                return _runTo;
            }
            set
            {
                _runTo = value;
            }
        }

        public int ProgCode
        {
            get
            {
                return _progCode;
            }
            set
            {
                _progCode = value;
            }
        }

        public AccAnalData.SystemDefaultsDataTable SystemDefaults
        {
            get
            {
                return _systemDefaults;
            }
            set
            {
                _systemDefaults = value;
            }
        }

        public int SolWindow
        {
            get
            {
                return _solWindow;
            }
            set
            {
                _solWindow = value;
            }
        }

        public int ReviewNo
        {
            get
            {
                return _reviewNo;
            }
            set
            {
                _reviewNo = value;
            }
        }

        // Public implementation of Dispose pattern callable by consumers.
        public void Dispose()
        {
            // The cleanup runs with disposing set to true, and the finalizer is then suppressed
            // because there is nothing left for it to do.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Private implementation of Dispose pattern.
        private void Dispose(bool disposing)
        {
            // Repeat calls return here at once; the first call only sets the flag, since this
            // class holds nothing of its own to release.
            if (disposed)
                return;

            disposed = true;
        }

        /// <summary>
        /// Runs only when Dispose was never called, and goes through the same path with disposing
        /// set to false.
        /// </summary>
        ~AccountAnalysisProcessing()
        {
            Dispose(false);
        }

        /// <summary>
        /// Returns 2 when the user declines the data-change warning, 3 when the user declines the
        /// SOL window date, 1 when a tool whose result is checked reports a change, and 0 in every
        /// other case. That includes every tool whose result is ignored, sol_rep, and a key that
        /// matches no branch. Exceptions from a tool or from the panel lookup are not caught here;
        /// they reach the caller after the tool has been disposed.
        /// </summary>
        public int ProcessTask()
        {
            // Stays 0 unless one of the branches that test the tool's result sets it to 1.
            int a = 0;

            // Checked before the tool key is looked at, so the warning appears for any tool when
            // _progCode is 1.
            if(_progCode == 1)
            {
                DialogResult dr = 
                    DMIMessageBox.Show("The selected analysis tool will make changes to the InterestNet data file, do you still want to execute the tool?", 
                                        "WARNING!", 
                                        MessageBoxButtons.YesNo, 
                                        MessageBoxIcon.Exclamation);

                // A No answer returns before any tool is created, so nothing is changed or
                // disposed. Yes falls through to the next check.
                if(dr == DialogResult.No)
                    return 2;
            }

            // This second prompt appears only for sol_rep. For example, with _progCode 1 and key
            // sol_rep, the user sees both dialogs in turn, and declining either one stops the run
            // with its own return code.
            if(_runProgram == "sol_rep")
            {
                // The int date is converted and shown as a short date in the current culture, so
                // the user confirms the real calendar date rather than the stored number.
                DialogResult dr = DMIMessageBox.Show("The calculated SOL window date is (" + DataUtil.IntDateToDateTime(_solWindow).ToShortDateString() + ").  Continue?",
                                                    "SOL Window Date",
                                                    MessageBoxButtons.YesNo,
                                                    MessageBoxIcon.Question);

                // 3 lets the caller tell a declined SOL date apart from a declined data-change
                // warning.
                if(dr == DialogResult.No)
                    return 3;
            }

            // Lets queued window messages, such as the repaint after the dialog closes, be handled
            // before a tool runs for a long time on the UI thread.
            Application.DoEvents();

            // Every tool branch below follows the same order: create the tool with _IC, select an
            // output radio button on the panel, copy the run settings to the tool, call RunTool,
            // and dispose the tool in finally. The branches differ only in which settings they
            // pass and whether the result is checked.
            if(_runProgram == "dev_xref")
            {
                var devRef = new AATDevXref(_IC);
                try
                {
                    // The panel must contain a RadioButton named rdoView. The string indexer of
                    // Controls returns null for a missing name, so the next line would throw
                    // before the tool runs, though finally still disposes the tool.
                    RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                    rdoView.Checked = true;

                    devRef.PnlOpt = _pnlOpt;
                    devRef.Run = _run;
                    devRef.ModuleList = _selectedMods;
                    devRef.RunTo = _runTo;

                    // A true result means the tool changed data: the return value becomes 1 and
                    // the account analysis view is told to refresh.
                    if(devRef.RunTool())
                    {
                        a = 1;
                        _IC.AccountAnalysis.DataChanged();
                    }
                }
                finally
                {
                    // Runs whether RunTool returns normally or throws. If it throws, the exception
                    // goes on to the caller after disposal.
                    if (devRef != null) devRef.Dispose();
                }
            }
            else if(_runProgram == "cesusp_720941")
            {
                // Same setup as dev_xref, and a true result from RunTool is counted as a data
                // change in the same way.
                var cesusp720941 = new AATCesup720941(_IC);
                try
                {
                    RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                    rdoView.Checked = true;

                    cesusp720941.PnlOpt = _pnlOpt;
                    cesusp720941.Run = _run;
                    cesusp720941.ModuleList = _selectedMods;
                    cesusp720941.RunTo = _runTo;

                    if(cesusp720941.RunTool())
                    {
                        a = 1;
                        _IC.AccountAnalysis.DataChanged();
                    }
                }
                finally
                {
                    if (cesusp720941 != null) cesusp720941.Dispose();
                }
            }
            else if(_runProgram == "excess_rev")
            {
                var excessRev = new AATExcessRev(_IC);
                try
                {
                    RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                    rdoView.Checked = true;

                    excessRev.PnlOpt = _pnlOpt;
                    excessRev.Run = _run;
                    excessRev.ModuleList = _selectedMods;
                    excessRev.RunTo = _runTo;

                    // The result is not read, so this branch always leaves the return value at 0.
                    excessRev.RunTool();
                }
                finally
                {
                    if (excessRev != null) excessRev.Dispose();
                }
            }
            else if(_runProgram == "freeze_codes")
            {
                var freezeCodes = new AATFreezeCodes(_IC);
                try
                {
                    RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                    rdoView.Checked = true;

                    freezeCodes.PnlOpt = _pnlOpt;
                    freezeCodes.Run = _run;
                    freezeCodes.ModuleList = _selectedMods;
                    freezeCodes.RunTo = _runTo;

                    // The result is ignored, as in excess_rev.
                    freezeCodes.RunTool();
                }
                finally
                {
                    if (freezeCodes != null) freezeCodes.Dispose();
                }
            }
            else if(_runProgram == "mod_sum")
            {
                var modSum = new AATModSum(_IC);
                try
                {
                    RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                    rdoView.Checked = true;

                    modSum.PnlOpt = _pnlOpt;
                    modSum.Run = _run;
                    modSum.ModuleList = _selectedMods;
                    modSum.RunTo = _runTo;

                    // The result is ignored, so this branch returns 0.
                    modSum.RunTool();
                }
                finally
                {
                    if (modSum != null) modSum.Dispose();
                }
            }
            else if(_runProgram == "mod_nettstat")
            {
                var modNetStat = new AATModNetStat(_IC);
                try
                {
                    RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                    rdoView.Checked = true;

                    modNetStat.PnlOpt = _pnlOpt;
                    modNetStat.Run = _run;
                    modNetStat.ModuleList = _selectedMods;
                    modNetStat.RunTo = _runTo;

                    // One of the few branches whose true result sets the return value to 1 and
                    // refreshes the analysis view.
                    if (modNetStat.RunTool())
                    {
                        a = 1;
                        _IC.AccountAnalysis.DataChanged();
                    }
                }
                finally
                {
                    if (modNetStat != null) modNetStat.Dispose();
                }
            }
            else if(_runProgram == "sol_rep")
            {
                // The three module, general and processing data sets go to the plug-in as an
                // object array in this fixed order.
                object[] args = new object[3];
                args[0] = _IC.DMIModule;
                args[1] = _IC.DMIGeneral;
                args[2] = _IC.DMIProc;

                // The plug-in is created only the first time and then cached on the singleton, so
                // later sol_rep runs in the same session reuse the same instance.
                if (_ind.BatchSOLInterface == null)
                {
                    _ind.INLocalRW.SystemOptions.FindByOptionCode(1020);
                    // The DLL is loaded from the application root folder. If loading throws,
                    // nothing is assigned, so the cache stays null and the next sol_rep run tries
                    // again.
                    System.Reflection.Assembly a1 = System.Reflection.Assembly.LoadFrom(_ind.Root + "\\SOLWin.dll");
                    // The named type is created from the loaded assembly, cast to the batch
                    // interface and stored in the cache.
                    _ind.BatchSOLInterface = (SOLTrackingPlugInLib.SOLBatchInterface)a1.CreateInstance("SolWin.SOLBatchRun");
                }

                // Both int dates are converted to DateTime before the call; the selected module
                // list and the main form go with them.
                bool selectedSols = _ind.BatchSOLInterface.RunSOLREP(args, _ind.StaticINData, _IC.MainFrm, DataUtil.IntDateToDateTime(_runTo), DataUtil.IntDateToDateTime(_solWindow), _selectedMods);

                // The report form is added only when the plug-in returns true and has built a
                // form. This branch never sets the return value, so sol_rep always returns 0.
                if (selectedSols && _ind.BatchSOLInterface.ReportFrm != null)
                {
                    _IC.MainFrm.Reports.Add(_ind.BatchSOLInterface.ReportFrm);
                }
            }
            else if(_runProgram == "IdentifyCreditElectMods")
            {
                // Plain tool run: the panel, run column, modules and run-to date are passed, and
                // the result is ignored.
                var IdnRprt = new AATIdentifyCreditElectMods(_IC);
                try
                {
                    RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                    rdoView.Checked = true;

                    IdnRprt.PnlOpt = _pnlOpt;
                    IdnRprt.Run = _run;
                    IdnRprt.ModuleList = _selectedMods;
                    IdnRprt.RunTo = _runTo;

                    IdnRprt.RunTool();
                }
                finally
                {
                    if (IdnRprt != null) IdnRprt.Dispose();
                }
            }
            else if(_runProgram == "cred_elect")
            {
                // A final run is the only cred_elect case whose result is checked.
                if(_run == RunColumn.RunFinal)
                {
                    var credElect = new AATCredElect(_IC);
                    try
                    {
                        RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                        rdoView.Checked = true;

                        credElect.PnlOpt = _pnlOpt;
                        credElect.Run = _run;
                        credElect.ModuleList = _selectedMods;
                        credElect.RunTo = _runTo;
                        credElect.SystemDefaults = _systemDefaults;

                        // RunTool returns an int here, and any nonzero value counts as a data
                        // change, so both 1 and -1 would make ProcessTask return 1.
                        if(credElect.RunTool() != 0)
                        {
                            a = 1;
                            _IC.AccountAnalysis.DataChanged();
                        }
                    }
                    finally
                    {
                        if (credElect != null) credElect.Dispose();
                    }
                }
                else
                {
                    // For a run that is not final, the tool gets the same settings, including
                    // SystemDefaults, but its result is ignored, so the branch returns 0.
                    var credElect = new AATCredElect(_IC);
                    try
                    {
                        RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                        rdoView.Checked = true;

                        credElect.PnlOpt = _pnlOpt;
                        credElect.Run = _run;
                        credElect.ModuleList = _selectedMods;
                        credElect.RunTo = _runTo;
                        credElect.SystemDefaults = _systemDefaults;

                        credElect.RunTool();
                    }
                    finally
                    {
                        if (credElect != null) credElect.Dispose();
                    }
                }
            }
            else if(_runProgram == "inst_priv")
            {
                var instPriv = new AATInstPriv(_IC);
                try
                {
                    RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                    rdoView.Checked = true;

                    instPriv.PnlOpt = _pnlOpt;
                    instPriv.Run = _run;
                    instPriv.ModuleList = _selectedMods;
                    instPriv.RunTo = _runTo;

                    instPriv.RunTool();
                }
                finally
                {
                    if (instPriv != null) instPriv.Dispose();
                }
            }
            else if(_runProgram == "analysis_tax")
            {
                // Both branches create and configure the tool the same way, with SystemDefaults,
                // and both ignore the result.
                if(_run == RunColumn.RunFinal)
                {
                    var analysisTax = new AATAnalysisTax(_IC);
                    try
                    {
                        RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                        rdoView.Checked = true;

                        analysisTax.PnlOpt = _pnlOpt;
                        analysisTax.Run = _run;
                        analysisTax.ModuleList = _selectedMods;
                        analysisTax.RunTo = _runTo;
                        analysisTax.SystemDefaults = _systemDefaults;

                        analysisTax.RunTool();
                    }
                    finally
                    {
                        if (analysisTax != null) analysisTax.Dispose();
                    }
                }
                else
                {
                    var analysisTax = new AATAnalysisTax(_IC);
                    try
                    {
                        RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                        rdoView.Checked = true;

                        analysisTax.PnlOpt = _pnlOpt;
                        analysisTax.Run = _run;
                        analysisTax.ModuleList = _selectedMods;
                        analysisTax.RunTo = _runTo;
                        analysisTax.SystemDefaults = _systemDefaults;

                        analysisTax.RunTool();
                    }
                    finally
                    {
                        if (analysisTax != null) analysisTax.Dispose();
                    }
                }
            }
            else if(_runProgram == "allow_nett")
            {
                // Plain tool run, with the result ignored.
                var allowNett = new AATAllowNett(_IC);
                try
                {
                    RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                    rdoView.Checked = true;

                    allowNett.PnlOpt = _pnlOpt;
                    allowNett.Run = _run;
                    allowNett.ModuleList = _selectedMods;
                    allowNett.RunTo = _runTo;

                    allowNett.RunTool();
                }
                finally
                {
                    if (allowNett != null) allowNett.Dispose();
                }
            }
            else if(_runProgram == "analyze_870_waivers")
            {
                // Plain tool run, with the result ignored.
                var analyze870waiver = new AATAnalyze870waiver(_IC);
                try
                {
                    RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                    rdoView.Checked = true;

                    analyze870waiver.PnlOpt = _pnlOpt;
                    analyze870waiver.Run = _run;
                    analyze870waiver.ModuleList = _selectedMods;
                    analyze870waiver.RunTo = _runTo;

                    analyze870waiver.RunTool();
                }
                finally
                {
                    if (analyze870waiver != null) analyze870waiver.Dispose();
                }
            }
            else if(_runProgram == "CashBond")
            {
                // Plain tool run, with the result ignored.
                var cashBond = new AATCashBond(_IC);
                try
                {
                    RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                    rdoView.Checked = true;

                    cashBond.PnlOpt = _pnlOpt;
                    cashBond.Run = _run;
                    cashBond.ModuleList = _selectedMods;
                    cashBond.RunTo = _runTo;

                    cashBond.RunTool();
                }
                finally
                {
                    if (cashBond != null) cashBond.Dispose();
                }
            }
            else if(_runProgram == "pay_backoff")
            {
                // Plain tool run, with the result ignored.
                var payBackOff = new AATPayBackOff(_IC);
                try
                {
                    RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                    rdoView.Checked = true;

                    payBackOff.PnlOpt = _pnlOpt;
                    payBackOff.Run = _run;
                    payBackOff.ModuleList = _selectedMods;
                    payBackOff.RunTo = _runTo;

                    payBackOff.RunTool();
                }
                finally
                {
                    if (payBackOff != null) payBackOff.Dispose();
                }
            }
            else if(_runProgram == "lcu_rep")
            {
                // The module list goes in through the constructor. Only the panel and the run-to
                // date are set afterwards, and no run column is passed.
                var lcuRep = new AATLCURep(_IC, _selectedMods);
                try
                {
                    RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                    rdoView.Checked = true;

                    lcuRep.PnlOpt = _pnlOpt;
                    lcuRep.RunTo = _runTo;

                    lcuRep.RunTool();
                }
                finally
                {
                    if (lcuRep != null) lcuRep.Dispose();
                }
            }
            else if(_runProgram == "oldnew_gatt")
            {
                // Plain tool run, with the result ignored.
                var oldnewGatt = new AATOldNewGATT(_IC);
                try
                {
                    RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                    rdoView.Checked = true;

                    oldnewGatt.PnlOpt = _pnlOpt;
                    oldnewGatt.Run = _run;
                    oldnewGatt.ModuleList = _selectedMods;
                    oldnewGatt.RunTo = _runTo;

                    oldnewGatt.RunTool();
                }
                finally
                {
                    if (oldnewGatt != null) oldnewGatt.Dispose();
                }
            }
            else if(_runProgram == "pre_1983")
            {
                // The module list goes in through the constructor, and only the panel is set; this
                // tool gets neither the run column nor the run-to date.
                var pre1983 = new AATPre1983(_IC, _selectedMods);
                try
                {
                    RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                    rdoView.Checked = true;

                    pre1983.PnlOpt = _pnlOpt;

                    pre1983.RunTool();
                }
                finally
                {
                    if (pre1983 != null) pre1983.Dispose();
                }
            }
            else if(_runProgram == "analyze_refund_dates")
            {
                // Plain tool run, with the result ignored.
                var analyzeRefund = new AATAnalyzeRefundDates(_IC);
                try
                {
                    RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                    rdoView.Checked = true;

                    analyzeRefund.PnlOpt = _pnlOpt;
                    analyzeRefund.Run = _run;
                    analyzeRefund.ModuleList = _selectedMods;
                    analyzeRefund.RunTo = _runTo;

                    analyzeRefund.RunTool();
                }
                finally
                {
                    if (analyzeRefund != null) analyzeRefund.Dispose();
                }
            }
            else if(_runProgram == "ref_backoff")
            {
                // Plain tool run, with the result ignored.
                var refBackOff = new AATRefBackOff(_IC);
                try
                {
                    RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                    rdoView.Checked = true;

                    refBackOff.PnlOpt = _pnlOpt;
                    refBackOff.Run = _run;
                    refBackOff.ModuleList = _selectedMods;
                    refBackOff.RunTo = _runTo;

                    refBackOff.RunTool();
                }
                finally
                {
                    if (refBackOff != null) refBackOff.Dispose();
                }
            }
            else if(_runProgram == "new_xrefrep")
            {
                // Also receives SystemDefaults; the result is ignored.
                var newXref = new AATNewXRefRep(_IC);
                try
                {
                    RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                    rdoView.Checked = true;

                    newXref.PnlOpt = _pnlOpt;
                    newXref.Run = _run;
                    newXref.ModuleList = _selectedMods;
                    newXref.RunTo = _runTo;
                    newXref.SystemDefaults = _systemDefaults;

                    newXref.RunTool();
                }
                finally
                {
                    if (newXref != null) newXref.Dispose();
                }
            }
            else if(_runProgram == "ExcludeTest")
            {
                // Plain tool run, with the result ignored.
                var excludedTest = new AATExcludedTest(_IC);
                try
                {
                    RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                    rdoView.Checked = true;

                    excludedTest.PnlOpt = _pnlOpt;
                    excludedTest.Run = _run;
                    excludedTest.ModuleList = _selectedMods;
                    excludedTest.RunTo = _runTo;

                    excludedTest.RunTool();
                }
                finally
                {
                    if (excludedTest != null) excludedTest.Dispose();
                }
            }
            else if(_runProgram == "full_analysis")
            {
                // Plain tool run, with the result ignored.
                var fullAnalysis = new AATFullAnalysis(_IC);
                try
                {
                    RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                    rdoView.Checked = true;

                    fullAnalysis.PnlOpt = _pnlOpt;
                    fullAnalysis.Run = _run;
                    fullAnalysis.ModuleList = _selectedMods;
                    fullAnalysis.RunTo = _runTo;

                    fullAnalysis.RunTool();
                }
                finally
                {
                    if (fullAnalysis != null) fullAnalysis.Dispose();
                }
            }
            else if(_runProgram == "src_use")
            {
                // Set up like pre_1983: the modules go in through the constructor and only the
                // panel is set.
                var scrUse = new AATScrUse(_IC, _selectedMods);
                try
                {
                    RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                    rdoView.Checked = true;

                    scrUse.PnlOpt = _pnlOpt;

                    scrUse.RunTool();
                }
                finally
                {
                    if (scrUse != null) scrUse.Dispose();
                }
            }
            else if(_runProgram == "rpt490_510_530_pdf")
            {
                var rpt = new AAT490n510n530PDF(_IC);
                try
                {
                    // This is the one branch that selects the control named rdoPDF instead of
                    // rdoView, even though the local variable keeps the rdoView name; the panel
                    // must contain that control.
                    RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoPDF"];
                    rdoView.Checked = true;

                    rpt.PnlOpt = _pnlOpt;
                    rpt.Run = _run;
                    rpt.ModuleList = _selectedMods;
                    rpt.RunTo = _runTo;

                    rpt.RunTool();
                }
                finally
                {
                    if (rpt != null) rpt.Dispose();
                }
            }
            else if(_runProgram == "rdd_rep")
            {
                // Plain tool run, with the result ignored.
                var rddRep = new AATRDDRep(_IC);
                try
                {
                    RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                    rdoView.Checked = true;

                    rddRep.PnlOpt = _pnlOpt;
                    rddRep.Run = _run;
                    rddRep.ModuleList = _selectedMods;
                    rddRep.RunTo = _runTo;

                    rddRep.RunTool();
                }
                finally
                {
                    if (rddRep != null) rddRep.Dispose();
                }
            }
            else if(_runProgram == "list_pen")
            {
                // Plain tool run, with the result ignored.
                var listPen = new AATListPen(_IC);
                try
                {
                    RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                    rdoView.Checked = true;

                    listPen.PnlOpt = _pnlOpt;
                    listPen.Run = _run;
                    listPen.ModuleList = _selectedMods;
                    listPen.RunTo = _runTo;

                    listPen.RunTool();
                }
                finally
                {
                    if (listPen != null) listPen.Dispose();
                }
            }
            else if(_runProgram == "stat_lim")
            {
                // Also receives SystemDefaults; the result is ignored.
                var statLim = new AATStatLim(_IC);
                try
                {
                    RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                    rdoView.Checked = true;

                    statLim.PnlOpt = _pnlOpt;
                    statLim.Run = _run;
                    statLim.ModuleList = _selectedMods;
                    statLim.RunTo = _runTo;
                    statLim.SystemDefaults = _systemDefaults;

                    statLim.RunTool();
                }
                finally
                {
                    if (statLim != null) statLim.Dispose();
                }
            }
            else if(_runProgram == "mod_screen")
            {
                // Also receives SystemDefaults; the result is ignored.
                var modScreen = new AATModScreen(_IC);
                try
                {
                    RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                    rdoView.Checked = true;

                    modScreen.PnlOpt = _pnlOpt;
                    modScreen.Run = _run;
                    modScreen.ModuleList = _selectedMods;
                    modScreen.RunTo = _runTo;
                    modScreen.SystemDefaults = _systemDefaults;

                    modScreen.RunTool();
                }
                finally
                {
                    if (modScreen != null) modScreen.Dispose();
                }
            }
            else if(_runProgram == "post_statdate")
            {
                var statDate = new AATPostStatDate(_IC);
                try
                {
                    RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                    rdoView.Checked = true;

                    statDate.PnlOpt = _pnlOpt;
                    statDate.Run = _run;
                    statDate.ModuleList = _selectedMods;
                    statDate.RunTo = _runTo;
                    // This is the only tool that receives the review number.
                    statDate.ReviewNo = _reviewNo;

                    // A true result is counted as a data change and refreshes the account analysis
                    // view.
                    if(statDate.RunTool())
                    {
                        a = 1;
                        _IC.AccountAnalysis.DataChanged();
                    }
                }
                finally
                {
                    if (statDate != null) statDate.Dispose();
                }
            }
            else if(_runProgram == "comp_bals")
            {
                var compBals = new AATCompBals(_IC);
                try
                {
                    RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                    rdoView.Checked = true;

                    compBals.PnlOpt = _pnlOpt;
                    compBals.Run = _run;
                    compBals.ModuleList = _selectedMods;
                    compBals.RunTo = _runTo;

                    // A true result is counted as a data change and refreshes the account analysis
                    // view.
                    if(compBals.RunTool())
                    {
                        a = 1;
                        _IC.AccountAnalysis.DataChanged();
                    }
                }
                finally
                {
                    if (compBals != null) compBals.Dispose();
                }
            }
            else if(_runProgram == "compare_sol")
            {
                // Also receives SystemDefaults; the result is ignored.
                var compSol = new AATCompNetStatusSOL(_IC);
                try
                {
                    RadioButton rdoView = (RadioButton)_pnlOpt.Controls["rdoView"];
                    rdoView.Checked = true;

                    compSol.PnlOpt = _pnlOpt;
                    compSol.Run = _run;
                    compSol.ModuleList = _selectedMods;
                    compSol.RunTo = _runTo;
                    compSol.SystemDefaults = _systemDefaults;

                    compSol.RunTool();
                }
                finally
                {
                    if (compSol != null) compSol.Dispose();
                }
            }
            else if(_runProgram == "useredited_procinfo")
            {
                // Plain tool run, with the result ignored.
                var rvwUsrEdt = new AATReviewUserEditProcInfo(_IC);
                try
                {
                    RadioButton rdo = (RadioButton)_pnlOpt.Controls["rdoView"];
                    rdo.Checked = true;

                    rvwUsrEdt.PnlOpt = _pnlOpt;
                    rvwUsrEdt.Run = _run;
                    rvwUsrEdt.ModuleList = _selectedMods;
                    rvwUsrEdt.RunTo = _runTo;

                    rvwUsrEdt.RunTool();
                }
                finally
                {
                    if (rvwUsrEdt != null) rvwUsrEdt.Dispose();
                }
            }
            else if(_runProgram == "analyze_gatt_methods")
            {
                // Last branch: a plain tool run with the result ignored.
                var analyzeGattMethods = new AATAnalyzeGattMethods(_IC);
                try
                {
                    RadioButton rdo = (RadioButton)_pnlOpt.Controls["rdoView"];
                    rdo.Checked = true;

                    analyzeGattMethods.PnlOpt = _pnlOpt;
                    analyzeGattMethods.Run = _run;
                    analyzeGattMethods.ModuleList = _selectedMods;
                    analyzeGattMethods.RunTo = _runTo;

                    analyzeGattMethods.RunTool();
                }
                finally
                {
                    if (analyzeGattMethods != null) analyzeGattMethods.Dispose();
                }
            }

            // Reaching this point means no prompt was declined; the value is 1 only if a checked
            // tool reported a change.
            return a;
        }

        /// <summary>
        /// Saves pending edits in the module data set to the current data file. After a successful
        /// save it reloads the single-module screens, the transaction views and the module
        /// selection grid, then selects the same module again. When there are no changes, or no
        /// module data set, it does nothing.
        /// </summary>
        public void SaveModuleChanges()
        {
            // The general data set goes to the save call by ref as the reference data, alongside
            // the module data.
            DataSet incomingRefTable = (DataSet)_IC.DMIGeneral;

            // With no module data set loaded there is nothing to save, so the method ends without
            // showing any message.
            if (_IC.DMIModule != null)
            {
                DataSet dmiDataTable = (DataSet)_IC.DMIModule;

                // DataSet.GetChanges returns null when no rows were added, changed or deleted, so
                // an unedited module skips both the save and the reload.
                if (dmiDataTable.GetChanges() != null)
                {
                    // Both data sets are passed by ref, so the save call may replace the local
                    // references. A return value of 0 means success, and any other value is an
                    // error code.
                    int err = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref dmiDataTable, ref incomingRefTable);

                    if(err != 0)
                    {
                        // On an error the code is shown to the user and nothing is reloaded, so
                        // the screens keep showing the unsaved edits.
                        MessageBox.Show("Error updating module data.  Please call support.  Error code: " + err.ToString());
                    }
                    else
                    {
                        // The loader is disposed when the using block ends, so anything needed
                        // from it, such as TDS, has to be read inside the block.
                        using(ControlDataUtils cdu = new ControlDataUtils(_IC, ControlGroup.SingleModule))
                        {
                            // Layout is paused while the main single-module control is refilled,
                            // so it lays itself out once at the end instead of after each change.
                            _IC.SingleModule.SuspendLayout();
                            cdu.LoadSingleModuleParent(_IC.SingleModule);
                            _IC.SingleModule.ResumeLayout();

                            // The five transaction views are refilled from the same freshly saved
                            // module data, so they match the main control.
                            cdu.LoadSingleModuleParent(_IC.TransExclude);
                            cdu.LoadSingleModuleParent(_IC.TransComments);
                            cdu.LoadSingleModuleParent(_IC.TransXRef);
                            cdu.LoadSingleModuleParent(_IC.TransAdvanced);
                            cdu.LoadSingleModuleParent(_IC.TransSOL);

                            _IC.ParentSingleModule.ModSelection.SuspendLayout();
                            // DataTable.Clone copies only the columns, not the rows. The result is
                            // an empty table with the grid's schema, which is then filled from the
                            // saved modules.
                            DataTable modList = (DataTable)_IC.ParentSingleModule.ModSelection.ModuleList.Clone();
                            cdu.PopulateModuleSelectionTable(_IC.DMIModule.Module, ref modList);
                            // The grid gets a new table instead of an edited one, and is then
                            // refreshed before layout resumes.
                            _IC.ParentSingleModule.ModSelection.ModuleList = modList;
                            _IC.ParentSingleModule.ModSelection.GridMods.Refresh();
                            _IC.ParentSingleModule.ModSelection.ResumeLayout();

                            // The transaction data set built during the reload is kept on the hub
                            // before the loader is disposed.
                            _IC.TransDataSet = cdu.TDS;
                        }

                        // Flags the single-module editor to refresh.
                        _IC.SingleModule.ModEditRefresh = true;
                        // The selection is taken from the main module selection and applied again,
                        // so the module that was just saved stays selected after the grid is
                        // rebuilt.
                        _IC.ParentSingleModule.ModSelection.SelectedModNo = _IC.ModuleSelection.SelectedModNo;
                        _IC.ParentSingleModule.ModSelection.SelectModule();
                    }
                }
            }
        }
    }
}
