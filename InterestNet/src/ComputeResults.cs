/*
 * Runs one interest computation and turns its outputs into summary figures. Callers set the inputs
 * through the properties, then call RunComps. RunComps validates them with CheckInput and builds a
 * RunCompsIn data set in LoadRunCompsIn, choosing the modules, transcript rows, interest tables
 * and run-method rows by CalcType. It passes that set, with a 100-slot integer array, to
 * ComputationCSharpToC.RunComps, and LoadResults reduces the returned tables into fields read
 * through the getters. A nonzero code from any stage goes to CompError, which shows a message box;
 * outputs are also merged into the RunCompsOut and RunCompsPrimaryOut sets held by the shared
 * IntNetCtrls object.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DMICustomMessageBox;
using TypedDataSets;
using InterestNetSingleton;

namespace InterestNet
{
    /// <summary>
    /// Holds the inputs, the intermediate data sets and the results of a single run in instance
    /// fields, so one instance reflects only the most recent RunComps call. It owns the progress
    /// form and three data sets that Dispose releases.
    /// </summary>
    public sealed class ComputeResults : IDisposable
    {
        #region Disposable Pattern

        /// <summary>
        /// Becomes true after the first Dispose call so that later calls do not dispose the owned
        /// objects a second time.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Releases the owned progress form and data sets, then tells the garbage collector not to
        /// run the finalizer, because its work is already done.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Managed objects are touched only when disposing is true, that is, on the explicit
        /// Dispose path; on the finalizer path they may already have been collected, so only the
        /// flag is set. The IntNetCtrls data sets are not released here, because RunComps hands
        /// them to the shared object.
        /// </summary>
        private void Dispose(bool disposing)
        {
            // Guards against a second release of CS and the data sets when Dispose is called more
            // than once.
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Each owned object may still be null if RunComps never reached the point that
                    // creates it, so every one is null-checked before it is disposed.
                    if (CS != null) CS.Dispose();
                    if (_runCompIn != null) _runCompIn.Dispose();
                    if (_runCompsOut != null) _runCompsOut.Dispose();
                    if (_runCompsPrimaryOut != null) _runCompsPrimaryOut.Dispose();
                }
            }
            // Placed outside the check so the flag is also set when the finalizer calls with false
            // and nothing is released.
            disposed = true;
        }

        /// <summary>
        /// Destructor - automatically called by GC when instance is garbage collected.
        /// </summary>
        ~ComputeResults()
        {
            // Passes false so that the finalizer never touches other managed objects whose
            // finalization order is not defined.
            Dispose(false);
        }

        #endregion

        /// <summary>
        /// Returns the TranSum table built by LoadResults. It stays null until a run reaches
        /// LoadResults, because _runCompsOut is only created there.
        /// </summary>
        public RunCompsOut.TranSumDataTable TranSum
        {
            get
            {
                // Guards both levels so callers get null instead of an exception when no
                // successful run has filled the output set yet.
                if (_runCompsOut == null || _runCompsOut.TranSum == null)
                    return null;

                return _runCompsOut.TranSum;
            }
        }

        /// <summary>
        /// The three netting figures are filled by the MainAnaly, StatuteOfLimitations and
        /// NettingPotential branches of LoadResults; resnetben is the post-netting total minus the
        /// pre-netting total.
        /// </summary>
        public double ResPreNet => resprenet;
        public double Respostnet => respostnet;
        public double ResNetBen => resnetben;

        /// <summary>
        /// DefInt, OverInt, NetResult and Principal are set by the QSum branch (SingleModAnal,
        /// QuickCalc, CustomProfile) and by the QuickFactor branch of LoadResults; every other type
        /// leaves them at the 0.0 reset.
        /// </summary>
        public double DefInt => defint;
        public double NetResult => netresult;
        public double OverInt => overint;
        /// <summary>
        /// Principal is derived, not read: it is NetResult minus DefInt minus OverInt, so it moves
        /// whenever either interest difference changes.
        /// </summary>
        public double Principal => principal;
        /// <summary>
        /// The six factor getters are meaningful only after a QuickFactor run. LoadResults resets
        /// them to 1.0 for every type, but the backing fields start at 0 before the first run.
        /// </summary>
        public double Qfregunder => qfregunder;
        /// <summary>
        /// Qhotunder reads qfhotunder; the property name and field name differ in their middle
        /// letter, so search both spellings when tracing this value.
        /// </summary>
        public double Qhotunder => qfhotunder;
        public double Qfregover => qfregover;
        public double Qfhotover => qfhotover;
        public double Qfregtm => qfregtm;
        public double Qfhottm => qfhottm;

        /// <summary>
        /// For QuickFactor, LoadRunCompsIn overwrites RMNo with the jurisdiction default from
        /// JurisDef, so reading this after such a run can return a different value than was set.
        /// </summary>
        public int RunMethId { get => RMNo; set => RMNo = value; }


        /// <summary>
        /// Holds the outcome of the last RunComps: 0 on success, -1 when CheckInput failed, a
        /// LoadRunCompsIn code (201, 202, 205 or 209) or the engine's own return value. It keeps
        /// its previous value when RunComps returns early because the engine DLL is missing.
        /// </summary>
        public int Success => success;

        /// <summary>
        /// Selects every branch in CheckInput, LoadRunCompsIn and LoadResults, so it must be set
        /// before RunComps; its numeric value must lie between 1 and 13 to pass validation.
        /// </summary>
        public CalcTypes CalcType
        {
            get => _calctype;
            set => _calctype = value;
        }

        /// <summary>
        /// Must be nonzero for MainAnaly, FullBreakReport and StatuteOfLimitations. It is matched
        /// against NetMods Identifier values to pick the modules of a multi-module run, and written
        /// as text into the ClDefaults and CurrAnal Identifier columns.
        /// </summary>
        public int ClientNumber
        {
            get => clno;
            set => clno = value;
        }


        /// <summary>
        /// CheckInput forces this to false for SingleModAnal, QuickFactor and QuickCalc, so the
        /// setter's value does not survive validation for those types. LoadRunCompsIn also sends 0
        /// for CustomProfile and DumpFiles regardless of this value.
        /// </summary>
        public bool NettingOn
        {
            get => nettingon;
            set => nettingon = value;
        }

        public bool ProgressBarOn
        {
            get => progbaron;
            set => progbaron = value;
        }

        /// <summary>
        /// Read only by CheckInput for StatuteOfLimitations, as the last of three tables of which
        /// at least one must have rows.
        /// </summary>
        public dsLocalRW.FileDefaultsDataTable TmpRunSet
        {
            get => _tmprunset;
            set => _tmprunset = value;
        }

        /// <summary>
        /// Supplies the module list for a StatuteOfLimitations run in place of the shared NetMods
        /// table; only rows whose Identifier equals ClientNumber are used.
        /// </summary>
        public dsLocalRW.NetModsDataTable TmpRsMods
        {
            get => _tmprsmods;
            set => _tmprsmods = value;
        }

        /// <summary>
        /// StatuteOfLimitations reads its module rows from this table; a CurrAnal module that is
        /// missing here makes LoadRunCompsIn return 201.
        /// </summary>
        public dsModule.ModuleDataTable SOLModule
        {
            get => _SOLModule;
            set => _SOLModule = value;
        }

        /// <summary>
        /// StatuteOfLimitations reads transcript rows from here by ModNo instead of from the shared
        /// module data set.
        /// </summary>
        public dsModule.TranscriptDataTable SOLTranscript
        {
            get => _SOLTranscript;
            set => _SOLTranscript = value;
        }

        /// <summary>
        /// QuickCalc filters this table by ModNo, using the ModNo property rather than the ModNo of
        /// the QuickModule row, so the two must agree or no transcript rows are found.
        /// </summary>
        public dsModule.TranscriptDataTable Quick2Trans
        {
            get => _quick2Trans;
            set => _quick2Trans = value;
        }

        /// <summary>
        /// QuickCalc always takes row 0 of this table as its module; CheckInput returns 9 when it
        /// is null or empty.
        /// </summary>
        public dsModule.ModuleDataTable QuickModule
        {
            get => _quickModule;
            set => _quickModule = value;
        }

        public string ModuleTableName
        {
            get => modsumfile;
            set => modsumfile = value;
        }

        /// <summary>
        /// An integer date in yyyymmdd form, as the 19540101–21001231 range check in CheckInput and
        /// the date arithmetic elsewhere show. Setting it also refreshes runtodate, the DateTime
        /// form used in the code-6 error message.
        /// </summary>
        public int RunToDate
        {
            get => _runToDate;
            set
            {
                _runToDate = value;
                // Keeps the DateTime copy in step with the integer, so the two are never set
                // separately.
                runtodate = DataUtil.IntDateToDateTime(_runToDate);
            }
        }

        public int SelectedModule
        {
            get => _selectedModule;
            set => _selectedModule = value;
        }

        /// <summary>
        /// Filters the RestrictedModRng rows for multi-module runs and is written as JurCD on the
        /// copied interest-rate rows for every type except CustomProfile and QuickFactor/DumpFiles,
        /// which take JurCD from the decision table.
        /// </summary>
        public int JurisdictionCode
        {
            get => _jurCD;
            set => _jurCD = value;
        }

        /// <summary>
        /// The module for SingleModAnal, QuickCalc, FullBreakReport and DumpFiles; CheckInput
        /// rejects 0 for the first three. It is also copied into the CurrAnal and transcript ModNo
        /// columns.
        /// </summary>
        public int ModNo
        {
            get => modno;
            set => modno = value;
        }

        /// <summary>
        /// The single transaction amount for QuickFactor. Zero is rejected with code 13, and its
        /// sign picks the transaction code and thus the debit or credit direction of the generated
        /// row.
        /// </summary>
        public double Amount
        {
            get => amount;
            set => amount = value;
        }

        /// <summary>
        /// GattOn, GattDate, GattAmount and GattMeth feed the module detail row only for
        /// QuickFactor and DumpFiles; the other types take these values from the module row. When
        /// on, CheckInput requires a date no earlier than 1 January 1995 and a method of 1, 2 or 3.
        /// </summary>
        public bool GattOn
        {
            get => gatton;
            set => gatton = value;
        }

        /// <summary>
        /// Converted to an integer date with DataUtil.DateTimeToIntDate before it is passed to the
        /// engine.
        /// </summary>
        public DateTime GattDate
        {
            get => gattdt;
            set => gattdt = value;
        }

        /// <summary>
        /// Copied directly into the GattAmount column of the synthetic module detail row;
        /// CheckInput does not range-check it.
        /// </summary>
        public double GattAmount
        {
            get => gattamt;
            set => gattamt = value;
        }

        /// <summary>
        /// When on, CheckInput requires HotDate no earlier than 1 January 1991 and HotMeth equal to
        /// 3; these values feed the engine only for QuickFactor and DumpFiles.
        /// </summary>
        public bool HotOn
        {
            get => hoton;
            set => hoton = value;
        }

        /// <summary>
        /// Passed as an integer date in the HotDT column of the QuickFactor or DumpFiles module
        /// detail row.
        /// </summary>
        public DateTime HotDate
        {
            get => hotdt;
            set => hotdt = value;
        }

        public double HotAmount
        {
            get => hotamt;
            set => hotamt = value;
        }

        /// <summary>
        /// TaxYear and TaxMonth are validated (1950–2100, 1–12) only for DumpFiles, but they are
        /// written into the QuickFactor module summary row, where DumpFiles uses the module's own
        /// values instead.
        /// </summary>
        public int TaxYear
        {
            get => taxyear;
            set => taxyear = value;
        }

        public int TaxMonth
        {
            get => taxmonth;
            set => taxmonth = value;
        }

        /// <summary>
        /// Written straight to the GattMeth column for QuickFactor and DumpFiles; CheckInput limits
        /// it to 1, 2 or 3 only when GattOn is true.
        /// </summary>
        public int GattMeth
        {
            get => gattmeth;
            set => gattmeth = value;
        }

        /// <summary>
        /// Must equal 3 whenever HotOn is true, or CheckInput returns 21.
        /// </summary>
        public int HotMeth
        {
            get => hotmeth;
            set => hotmeth = value;
        }

        /// <summary>
        /// Sent as ResetHot 1 only when both HotOn and this flag are true; on its own it has no
        /// effect.
        /// </summary>
        public bool HotReset
        {
            get => hotreset;
            set => hotreset = value;
        }

        /// <summary>
        /// The default DateTime.MinValue passes CheckInput, and any date that converts to less than
        /// 19980101 is sent to the engine as 99991231; a set value before 1 January 1998 with
        /// HotReset on is rejected with 23.
        /// </summary>
        public DateTime HotDate2
        {
            get => hotdt2;
            set => hotdt2 = value;
        }

        /// <summary>
        /// The interest table for QuickFactor and DumpFiles; CheckInput returns 24 when neither the
        /// jurisdiction nor the custom decision table holds it. CustomProfile overwrites it with
        /// the module's IntNo, so its value after a run can differ from what was set.
        /// </summary>
        public int IntNo
        {
            get => _intNo;
            set => _intNo = value;
        }

        /// <summary>
        /// Converted and sent as OtherDT only for QuickFactor and DumpFiles; it also appears in the
        /// code-25 message.
        /// </summary>
        public DateTime OtherDate
        {
            get => otherdate;
            set => otherdate = value;
        }

        /// <summary>
        /// QuickFactor dates its single transaction here, and LoadResults counts only factor rows
        /// dated strictly after this day.
        /// </summary>
        public DateTime StartDate
        {
            get => startdate;
            set => startdate = value;
        }

        /// <summary>
        /// For QuickFactor this date, not RunToDate, goes into slot 14 of the engine parameters;
        /// CheckInput requires 1954–2100.
        /// </summary>
        public DateTime EndDate
        {
            get => enddate;
            set => enddate = value;
        }

        public int TestDate
        {
            get => _testDate;
            set
            {
                _testDate = value;
                testdate = DataUtil.IntDateToDateTime(_testDate);
            }
        }

        /// <summary>
        /// The six transcript/computed interest fields are written only by the QSum branch of
        /// LoadResults. LoadResults resets TranscriptInterest and ComputedInterest, but not the
        /// four split values, which keep their previous contents for the other types.
        /// </summary>
        public double TranscriptInterest
        {
            get => transcriptInterest;
            set => transcriptInterest = value;
        }

        public double ComputedInterest
        {
            get => computedInterest;
            set => computedInterest = value;
        }

        /// <summary>
        /// Holds T901 of the first QSum row; ComputedDefInt holds R901, and DefInt is their
        /// difference.
        /// </summary>
        public double TranscriptDefInt
        {
            get => transcriptDefInt;
            set => transcriptDefInt = value;
        }

        public double ComputedDefInt
        {
            get => computedDefInt;
            set => computedDefInt = value;
        }

        public double TranscriptOvrInt
        {
            get => transcriptOvrInt;
            set => transcriptOvrInt = value;
        }

        public double ComputedOvrInt
        {
            get => computedOvrInt;
            set => computedOvrInt = value;
        }

        #region Private Variables

        /// <summary>
        /// Backing fields for the properties. Each holds only the latest value set or computed, and
        /// RunComps reads them at call time rather than copying them.
        /// </summary>
        private double amount;
        private CalcTypes _calctype;
        private int clno;
        private DateTime enddate;
        /// <summary>
        /// Initialised to 0 explicitly like several others; numeric fields without an initialiser
        /// also start at 0, so the explicit zeroes change nothing.
        /// </summary>
        private double gattamt = 0;
        private DateTime gattdt;
        private int gattmeth;
        private bool gatton;
        private double hotamt;
        private DateTime hotdt;
        private DateTime hotdt2;
        private int hotmeth;
        private bool hoton;
        private bool hotreset;
        private int _intNo;
        private int modno;
        private bool nettingon;
        private DateTime otherdate;
        private bool progbaron;
        private int RMNo;
        private DateTime runtodate;
        private DateTime startdate;
        private int taxmonth;
        private int taxyear;
        private DateTime testdate;
        private string modsumfile;
        private double defint;
        private double netresult;
        /// <summary>
        /// overint and the transcript/computed fields start at 0; LoadResults rewrites most of them
        /// for every type before any branch runs.
        /// </summary>
        private double overint = 0;
        private double transcriptInterest = 0;
        private double computedInterest = 0;
        private double transcriptDefInt = 0;
        private double computedDefInt = 0;
        private double transcriptOvrInt = 0;
        private double computedOvrInt = 0;
        private double principal;
        /// <summary>
        /// The six factor fields have no initialiser and so read 0 until LoadResults resets them to
        /// 1.0.
        /// </summary>
        private double qfhotover;
        private double qfhotunder;
        private double qfhottm;
        private double qfregover;
        private double qfregunder;
        private double qfregtm;
        /// <summary>
        /// Netting totals, reset to 0.0 at the start of every LoadResults call.
        /// </summary>
        private double resprenet = 0;
        private double respostnet = 0;
        private double resnetben = 0;

        /// <summary>
        /// Starts at 0, so Success reports 0 before any run as well as after a successful one.
        /// </summary>
        private int success = 0;
        private int _jurCD;
        private dsLocalRW.NetModsDataTable _tmprsmods;
        private dsLocalRW.FileDefaultsDataTable _tmprunset;
        private dsModule.ModuleDataTable _SOLModule;
        private dsModule.TranscriptDataTable _SOLTranscript;
        private dsModule.TranscriptDataTable _quick2Trans;
        private dsModule.ModuleDataTable _quickModule;
        /// <summary>
        /// Built anew by every LoadRunCompsIn call and passed by reference to the engine.
        /// </summary>
        private RunCompsIn _runCompIn;
        /// <summary>
        /// Created only in LoadResults; its contents are merged into the shared IntNetCtrls output
        /// set after a successful run.
        /// </summary>
        private RunCompsOut _runCompsOut;
        /// <summary>
        /// Replaced by a fresh instance just before each engine call, which fills it with the
        /// primary output tables.
        /// </summary>
        private RunCompsPrimaryOut _runCompsPrimaryOut;
        /// <summary>
        /// The application-wide singleton instance. Decision tables, interest tables, tran codes,
        /// NetMods and run methods are all read through it.
        /// </summary>
        private IntNetAppObj _ind;
        /// <summary>
        /// Shared control object supplying the main form, the module data, the custom profile and
        /// the RunComps* data sets that callers read after the run.
        /// </summary>
        private IntNetCtrls _IC;
        /// <summary>
        /// Module data set passed to the constructor; CheckInput and the NettingPotential path read
        /// it, while the other load paths read the module data through _IC.DMIModule.
        /// </summary>
        private dsModule _dsDMI;
        /// <summary>
        /// Stored at construction; the tran code copy in LoadRunCompsIn reads the singleton's
        /// StaticINData instead.
        /// </summary>
        private StaticINData _sINdata;
        /// <summary>
        /// The only use is the QuickFactor run-method lookup in JurisDef.
        /// </summary>
        private JurInt _dsJurInt;
        private int _runToDate;
        private int _selectedModule;
        private int _testDate;
        /// <summary>
        /// The progress form. RunComps creates one for the computation and a second one for result
        /// loading, and Dispose releases whichever is current.
        /// </summary>
        private CalcStatus CS;

        #endregion Private Variables

        #region Constructors and Destructors

        /// <summary>
        /// Stores references only; no data is copied. Custom interest tables are reached through
        /// the singleton rather than through the dsCustInt argument.
        /// </summary>
        public ComputeResults(IntNetCtrls IC, dsModule dsDMI, StaticINData dsStatic, JurInt dsJurInt,
            CustInt dsCustInt)
        {
            // Taken from the singleton so all lookups see the same application-wide data sets.
            _ind = IntNetAppObj.Instance;
            _dsJurInt = dsJurInt;
            _IC = IC;
            _dsDMI = dsDMI;
            _sINdata = dsStatic;
        }

        #endregion Constructors and Destructors

        #region Private Methods

        /// <summary>
        /// Builds a stand-alone table of the rate rows for intNo. The custom set is checked first,
        /// so a number defined in both sources takes its rows from the custom set, and an unknown
        /// number yields an empty table, not null.
        /// </summary>
        private TypedDataSets.JurInt.InterestTblsDataTable GetIntTable(int intNo)
        {
            var dt = new TypedDataSets.JurInt.InterestTblsDataTable();

            // The decision-table row only decides which source to use; the rate rows themselves
            // are taken from InterestTbls by a Select on IntNo.
            if (_ind.CustInt.DecIntTbls.FindByIntNo(intNo) != null)
            {
                foreach (DataRow dr in _ind.CustInt.InterestTbls.Select("IntNo=" + intNo))
                {
                    var idr = (TypedDataSets.CustInt.InterestTblsRow) dr;
                    dt.ImportRow(idr);
                }
            }
            else if (_ind.JurInt.DecIntTbls.FindByIntNo(intNo) != null)
            {
                foreach (DataRow dr in _ind.JurInt.InterestTbls.Select("IntNo=" + intNo))
                {
                    var idr = (TypedDataSets.JurInt.InterestTblsRow) dr;
                    dt.ImportRow(idr);
                }
            }

            // ImportRow copies values by column name, so rows from either source fit the
            // jurisdiction-typed table provided the columns match.
            return dt;
        }

        /// <summary>
        /// Returns the SpecCDs text of the decision row for intNo, custom set first, then
        /// jurisdiction set.
        /// </summary>
        private string GetSpecCodes(int intNo)
        {
            if (_ind.CustInt.DecIntTbls.FindByIntNo(intNo) != null)
                return _ind.CustInt.DecIntTbls.FindByIntNo(intNo).SpecCDs;
            else if (_ind.JurInt.DecIntTbls.FindByIntNo(intNo) != null)
                return _ind.JurInt.DecIntTbls.FindByIntNo(intNo).SpecCDs;

            // An unknown table number yields an empty string rather than null, so callers can test
            // Length safely.
            return "";
        }

        /// <summary>
        /// Copies the primary output tables into a new RunCompsOut, resets every result field, then
        /// fills the fields in the way CalcType calls for. The QuickFactor, TranFact and
        /// FullBreakReport paths also call ComputationCSharpToC.ConvertStringToTable; a nonzero
        /// return ends the method silently with the fields left at their reset values.
        /// </summary>
        private void LoadResults()
        {
            // A new output set per call means no rows from an earlier run can leak into the sums
            // below.
            _runCompsOut = new RunCompsOut();

            // The five imports copy row values into same-named tables, so TranSum, TranSum9,
            // TranSum10, QSum and SumTest mirror the primary output before any reduction.
            foreach (RunCompsPrimaryOut.TranSumOutRow tsoRow in _runCompsPrimaryOut.TranSumOut)
                _runCompsOut.TranSum.ImportRow(tsoRow);

            foreach (RunCompsPrimaryOut.TranSum9OutRow ts9Row in _runCompsPrimaryOut.TranSum9Out)
                _runCompsOut.TranSum9.ImportRow(ts9Row);

            foreach (RunCompsPrimaryOut.TranSum10OutRow ts10Row in _runCompsPrimaryOut.TranSum10Out)
                _runCompsOut.TranSum10.ImportRow(ts10Row);

            foreach (RunCompsPrimaryOut.QSumOutRow qRow in _runCompsPrimaryOut.QSumOut)
                _runCompsOut.QSum.ImportRow(qRow);

            foreach (RunCompsPrimaryOut.SumTestOutRow stRow in _runCompsPrimaryOut.SumTestOut)
                _runCompsOut.SumTest.ImportRow(stRow);

            #region CALCULATION RESULTS/AMOUNTS SET-UP

            // Reset before branching so that a type that fills only some fields reports zero or
            // neutral values for the rest.
            resprenet = 0.0;
            respostnet = 0.0;
            resnetben = 0.0;
            defint = 0.0;
            overint = 0.0;
            transcriptInterest = 0.0;
            computedInterest = 0.0;
            netresult = 0.0;
            principal = 0.0;
            // Factor accumulators start at 1.0 because the QuickFactor loop multiplies into them
            // or adds each factor minus one; a zero start would keep every product at 0.
            qfregunder = 1.0;
            qfhotunder = 1.0;
            qfregover = 1.0;
            qfhotover = 1.0;
            qfregtm = 1.0;
            qfhottm = 1.0;

            #region Quick Sum Out Table Setup and Import

            // TranSumOut rows are appended to QSum after the QSumOut rows, so QSum holds both
            // sets; the QSum branch reads only Rows[0], which is the first QSumOut row when one
            // exists.
            foreach (RunCompsPrimaryOut.TranSumOutRow tsoRow in _runCompsPrimaryOut.TranSumOut)
                _runCompsOut.QSum.ImportRow(tsoRow);

            #endregion Quick Sum Out Table Setup and Import

            // Sums ResNet over every TranSum row into resprenet. With netting on and TranSum9 rows
            // present, it also sums TranSum9 into respostnet and records the difference: pre
            // 1200.00 and post 900.00 give resnetben -300.00.
            if (CalcType == CalcTypes.MainAnaly || CalcType == CalcTypes.StatuteOfLimitations)
            {
                // With no TranSum rows all three netting figures stay 0.0.
                if (_runCompsOut.TranSum.Rows.Count > 0)
                {
                    var resnet = (from modr in _runCompsOut.TranSum
                        select modr.ResNet);

                    resprenet = resnet.Sum();

                    // Netting totals need both the flag and output rows; otherwise respostnet and
                    // resnetben stay 0.0 even though resprenet is set.
                    if (nettingon && _runCompsOut.TranSum9.Rows.Count > 0)
                    {
                        var respostnetsum = from modr in _runCompsOut.TranSum9
                            select modr.ResNet;

                        respostnet = respostnetsum.Sum();

                        // Negative when netting lowers the net result, positive when it raises it.
                        resnetben = respostnet - resprenet;
                    }
                }
            }
            else if (CalcType == CalcTypes.SingleModAnal || CalcType == CalcTypes.QuickCalc ||
                     CalcType == CalcTypes.CustomProfile)
            {
                // Reads only the first QSum row; with no rows every figure stays at its reset
                // value.
                if (_runCompsOut.QSum.Rows.Count > 0)
                {
                    // The cast is valid because QSum is the typed RunCompsOut table.
                    var qRow = (RunCompsOut.QSumRow) _runCompsOut.QSum.Rows[0];

                    // Interest differences are computed minus transcript values. Example: R901
                    // 150, T901 100 give defint 50; R902 20, T902 30 give overint -10.
                    defint = qRow.R901 - qRow.T901;
                    overint = qRow.R902 - qRow.T902;
                    netresult = qRow.ResNet;
                    // Principal is what remains of the net after both interest differences: with
                    // ResNet 1000, defint 50 and overint -10 it is 960.
                    principal = netresult - defint - overint;

                    // Totals and per-kind values are kept alongside the differences so callers can
                    // show both sides.
                    transcriptInterest = qRow.T901 + qRow.T902;
                    computedInterest = qRow.R901 + qRow.R902;
                    transcriptDefInt = qRow.T901;
                    transcriptOvrInt = qRow.T902;
                    computedDefInt = qRow.R901;
                    computedOvrInt = qRow.R902;
                }
            }
            else if (CalcType == CalcTypes.QuickFactor)
            {
                // Groups TranSum rows by ModNo and totals each column within a group. QuickFactor
                // runs build a single module numbered 1, so one group is expected.
                var res = from srrow in _runCompsOut.TranSum
                    group srrow by srrow.ModNo
                    into grp
                    select new
                    {
                        modno = grp.Key,
                        totalresprinc = grp.Sum(srrow => srrow.ResPrinc),
                        totalresint = grp.Sum(srrow => srrow.ResInter),
                        totalnet = grp.Sum(srrow => srrow.ResNet),
                        totalt_901 = grp.Sum(srrow => srrow.T901),
                        totalt_902 = grp.Sum(srrow => srrow.T902),
                        totalr_901 = grp.Sum(srrow => srrow.R901),
                        totalr_902 = grp.Sum(srrow => srrow.R902)
                    };

                // Only the first group is read; the break stops after it, so later groups, if any,
                // do not affect the results.
                foreach (var x in res)
                {
                    // Same derivation as the QSum branch, but from group totals: principal equals
                    // totalnet minus both interest differences.
                    netresult = x.totalnet;

                    defint = x.totalr_901 - x.totalt_901;
                    overint = x.totalr_902 - x.totalt_902;
                    principal = netresult - defint - overint;

                    break;
                }

                #region Convert the Transcript information into TranFactOut and ModInfoOut

                // Each conversion uses its own wrapper instance, disposed by using; a nonzero
                // return ends LoadResults with the factors still at 1.0 and no message shown.
                using (ComputationCSharpToC computationCsToC = new ComputationCSharpToC())
                {
                    if (
                        computationCsToC.ConvertStringToTable(_runCompsPrimaryOut, ref _runCompsOut, "TranFactOut") !=
                        0) return;
                }

                // Fills the ModInfo table that the factor loop scans for compounding changes.
                using (ComputationCSharpToC computationCsToC = new ComputationCSharpToC())
                {
                    if (
                        computationCsToC.ConvertStringToTable(_runCompsPrimaryOut, ref _runCompsOut, "ModInfoOut") != 0)
                        return;
                }

                #endregion Convert the Transcript information into TranFactOut and ModInfoOut

                // Walks the TranFact rows in table order and folds each row's factors into the six
                // accumulators.
                foreach (var fRow in _runCompsOut.TranFact)
                {
                    // Compares integer dates: a start of 15 March 2020 becomes 2020*10000 + 3*100
                    // + 15 = 20200315, and only rows with GregDT above it contribute, so a row
                    // dated on the start day is skipped.
                    if (fRow.GregDT > this.startdate.Year * 10000 + this.startdate.Month * 100 + this.startdate.Day)
                    {
                        // cd stays 0 when no ModInfo row with code 1 or 2 applies, which selects
                        // the multiplying branch below.
                        int cd = 0;

                        // Keeps the code of the last row with Ccode 1 or 2 whose CompoundDT is on
                        // or before this factor date, stopping at the first later one; the result
                        // therefore depends on ModInfo row order.
                        foreach (var iRow in _runCompsOut.ModInfo)
                        {
                            if (iRow.Ccode == 1 || iRow.Ccode == 2)
                            {
                                // A CompoundDT equal to GregDT still counts as in force, because
                                // only a strictly later date stops the scan.
                                if (iRow.CompoundDT > fRow.GregDT)
                                    break;
                                else
                                    cd = iRow.Ccode;
                            }
                        }

                        // Code 2 combines the underpayment factors by adding each factor's excess
                        // over one; otherwise they are multiplied. From 1.0, factors 1.02 then
                        // 1.03 give 1.05 by adding and 1.0506 by multiplying.
                        if (cd == 2)
                        {
                            // Adding f - 1.0 keeps the accumulator in the same form as a product,
                            // so both modes can follow one another within one run.
                            qfregunder = qfregunder + fRow.FactDebit - 1.0;
                            qfhotunder = qfhotunder + fRow.FactHot - 1.0;
                            qfregtm = qfregtm + fRow.FactMot - 1.0;
                            qfhottm = qfhottm + fRow.FactMtHt - 1.0;
                        }
                        else
                        {
                            // The multiplying branch also covers cd 1 and cd 0.
                            qfregunder *= fRow.FactDebit;
                            qfhotunder *= fRow.FactHot;
                            qfregtm *= fRow.FactMot;
                            qfhottm *= fRow.FactMtHt;
                        }

                        // Reset so the overpayment scan does not inherit the underpayment code.
                        cd = 0;

                        // The same scan for codes 3 and 4, which govern only the two overpayment
                        // factors.
                        foreach (var iRow in _runCompsOut.ModInfo)
                        {
                            if (iRow.Ccode == 3 || iRow.Ccode == 4)
                            {
                                if (iRow.CompoundDT > fRow.GregDT)
                                    break;
                                else
                                    cd = iRow.Ccode;
                            }
                        }

                        // Code 4 selects the adding mode for the overpayment factors; codes 3 and
                        // 0 multiply.
                        if (cd == 4)
                        {
                            // FactCred feeds the regular overpayment factor and FactGATT the other
                            // overpayment factor.
                            qfregover = qfregover + fRow.FactCred - 1.0;
                            qfhotover = qfhotover + fRow.FactGATT - 1.0;
                        }
                        else
                        {
                            // The multiplying branch for the overpayment factors, matching the
                            // underpayment branch above.
                            qfregover *= fRow.FactCred;
                            qfhotover *= fRow.FactGATT;
                        }
                    }
                }

                // Rounds every factor to nine decimal places through DataUtil.RoundDouble before
                // the getters expose them.
                qfregunder = DataUtil.RoundDouble(qfregunder, 9);
                qfhotunder = DataUtil.RoundDouble(qfhotunder, 9);
                qfregover = DataUtil.RoundDouble(qfregover, 9);
                qfhotover = DataUtil.RoundDouble(qfhotover, 9);
                qfregtm = DataUtil.RoundDouble(qfregtm, 9);
                qfhottm = DataUtil.RoundDouble(qfhottm, 9);

                // Returns here; the remaining branches are else-ifs in any case, so this has the
                // same effect as falling through to the end.
                return;
            }
            else if (CalcType == CalcTypes.NettingPotential && nettingon)
            {
                // Same reduction as the MainAnaly branch, entered only when NettingPotential runs
                // with nettingon true; the inner flag test is already satisfied here.
                if (_runCompsOut.TranSum.Rows.Count > 0)
                {
                    var resnet = (from modr in _runCompsOut.TranSum
                        select modr.ResNet);

                    resprenet = resnet.Sum();

                    // Only the TranSum9 row count matters here, because the branch condition
                    // already required nettingon.
                    if (nettingon && _runCompsOut.TranSum9.Rows.Count > 0)
                    {
                        var respostnetsum = from modr in _runCompsOut.TranSum9
                            select modr.ResNet;

                        respostnet = respostnetsum.Sum();

                        resnetben = respostnet - resprenet;
                    }
                }
            }
            else if (CalcType == CalcTypes.FullBreakReport)
            {
                // FullBreakReport only converts TranResOut; no figure fields are filled, and a
                // nonzero return ends the method silently.
                using (ComputationCSharpToC computationCsToC = new ComputationCSharpToC())
                {
                    if (
                        computationCsToC.ConvertStringToTable(_runCompsPrimaryOut, ref _runCompsOut, "TranResOut") !=
                        0) return;
                }
            }

            #endregion
        }

        /// <summary>
        /// Returns 1 or 0. It is 0 when amt is zero or negative, excl is 1 or trntyp is in the
        /// listed set; otherwise redgatt 3 always gives 1, and redgatt 1 or 2 gives 1 only when it
        /// matches Meth. Example: amt 50, excl 0, trntyp 12, redgatt 2 gives 0 with Meth 1 and 1
        /// with Meth 2.
        /// </summary>
        private int SetGattRed(double amt, int excl, int trntyp, int redgatt, int Meth)
        {
            // Transaction types that can never give 1, whatever the method or flag.
            int[] tt = {14, 50, 60, 62, 64, 66, 70};
            int GattRed = 0;

            // The exclusion tests come first, so a listed type or excluded row returns 0 even when
            // redgatt is 3.
            if (amt <= 0 || excl == 1 || tt.Contains(trntyp))
            {
                GattRed = 0;
            }
            else
            {
                // The early returns give 1 for a match; a non-match falls through to the redgatt 3
                // test, which gives the same answer for 3 as the early returns, so only the
                // redgatt-to-Meth match adds a case.
                if (Meth == 1)
                {
                    if (redgatt == 1 || redgatt == 3)
                    {
                        return 1;
                    }
                }

                // Method 2 accepts redgatt 2 or 3.
                if (Meth == 2)
                {
                    if (redgatt == 2 || redgatt == 3)
                    {
                        return 1;
                    }
                }

                // Reached when Meth is neither 1 nor 2, or redgatt did not match; only 3 gives 1.
                if (redgatt == 3)
                {
                    GattRed = 1;
                }
                else
                {
                    GattRed = 0;
                }
            }

            return GattRed;
        }

        /// <summary>
        /// Validates the properties for the current CalcType and returns the first failing code, 0
        /// when all pass. The order matters because only the first failure is reported; each code
        /// has its own text in CompError. It also changes state: for SingleModAnal, QuickFactor and
        /// QuickCalc it sets nettingon to false, but only if no earlier check has returned.
        /// </summary>
        private int CheckInput()
        {
            // VERIFY ANALYSIS TYPE
            if ((int)_calctype < 1 || (int)_calctype > 13)
            {
                // The enum's numeric value is tested, so any integer cast into CalcTypes outside 1
                // to 13 is rejected here.
                return 1;
            }

            // VERIFY CLIENT FOR MAIN ANALYSIS
            if (_calctype == CalcTypes.MainAnaly || _calctype == CalcTypes.FullBreakReport ||
                _calctype == CalcTypes.StatuteOfLimitations)
            {
                // A client is required only for these three types; single-module and quick types
                // can run with clno 0.
                if (clno == 0)
                {
                    return 2;
                }
            }

            // VERIFY RUN METHOD
            if (_calctype == CalcTypes.MainAnaly || _calctype == CalcTypes.SingleModAnal ||
                _calctype == CalcTypes.QuickCalc || _calctype == CalcTypes.FullBreakReport ||
                _calctype == CalcTypes.DumpFiles || _calctype == CalcTypes.StatuteOfLimitations)
            {
                // Every type that supplies its own run method through RunMethId needs a nonzero
                // value; QuickFactor takes its run method from the jurisdiction default instead.
                if (RMNo == 0)
                {
                    return 5;
                }
            }

            // VERIFY RUN DATE
            if (_calctype != CalcTypes.ComparisonSystem && _calctype != CalcTypes.QuickFactor)
            {
                // Compares the raw integer, so 20250615 passes while a mistyped 2025615 falls
                // below the lower bound and returns 6.
                if (RunToDate < 19540101 || RunToDate > 21001231)
                {
                    return 6;
                }
            }

            //VERIFY MODULE FOR SINGLE MODULE ANALYSIS
            if (_calctype == CalcTypes.SingleModAnal || _calctype == CalcTypes.QuickCalc ||
                _calctype == CalcTypes.FullBreakReport)
            {
                // These types name one module through ModNo, so 0 is rejected.
                if (modno == 0)
                {
                    return 10;
                }
            }

            // VERIFY QUICK FACTOR DATES AND AMOUNTS
            if (_calctype == CalcTypes.QuickFactor || _calctype == CalcTypes.DumpFiles)
            {
                // The dates and methods of these blocks are checked only when the matching feature
                // is switched on, so an unused feature may hold any value.
                if (gatton)
                {
                    // Parsing follows the current culture, but day and month are both 01, so the
                    // result is 1 January 1995 in either day-month order.
                    if (gattdt < DateTime.Parse("01/01/1995"))
                    {
                        return 16;
                    }

                    // GattMeth must be exactly 1, 2 or 3.
                    if (gattmeth != 1 && gattmeth != 2 && gattmeth != 3)
                    {
                        return 17;
                    }
                }

                // LCU settings are checked only when HotOn is true.
                if (hoton)
                {
                    // Earliest accepted LCU date is 1 January 1991.
                    if (hotdt < DateTime.Parse("01/01/1991"))
                    {
                        return 20;
                    }

                    // 3 is the only method accepted when HotOn is true.
                    if (hotmeth != 3)
                    {
                        return 21;
                    }

                    // The second date is checked only when a reset is requested.
                    if (hotreset)
                    {
                        // MinValue means no second date was set and is allowed; any other date
                        // must be on or after 1 January 1998.
                        if (hotdt2 > DateTime.MinValue && hotdt2 < DateTime.Parse("01/01/1998"))
                        {
                            return 23;
                        }
                    }
                }

                // Interest table must exist in at least one of the two decision tables; the lookup
                // order does not matter for this test.
                if (_ind.JurInt.DecIntTbls.FindByIntNo(_intNo) == null && _ind.CustInt.DecIntTbls.FindByIntNo(_intNo) == null)
                {
                    return 24;
                }
            }

            // Checks used only by QuickFactor.
            if (_calctype == CalcTypes.QuickFactor)
            {
                // Zero is rejected; any nonzero amount, negative included, passes.
                if (amount == 0)
                {
                    return 13;
                }

                // Both QuickFactor dates must fall from 1954 to 2100 inclusive, the same span the
                // RunToDate test uses.
                if (enddate < new DateTime(1954, 1, 1) || enddate > new DateTime(2100, 12, 31))
                {
                    return 11;
                }

                // StartDate is not required to precede EndDate.
                if (startdate < new DateTime(1954, 1, 1) || startdate > new DateTime(2100, 12, 31))
                {
                    return 12;
                }
            }

            // DumpFiles alone checks the tax period properties.
            if (_calctype == CalcTypes.DumpFiles)
            {
                // Month must be 1 to 12.
                if (taxmonth < 1 || taxmonth > 12)
                {
                    return 29;
                }

                // Year must be 1950 to 2100.
                if (taxyear < 1950 || taxyear > 2100)
                {
                    return 30;
                }
            }

            // verify the existence of the different tables and their lengths
            if (_calctype == CalcTypes.MainAnaly)
            {
                // Returns 8 only when NetMods, Module and FileDefaults are all null or empty; rows
                // in any one of them pass.
                if (_ind.INLocalRW.NetMods == null || _ind.INLocalRW.NetMods.Rows.Count == 0)
                {
                    if (_dsDMI.Module == null || _dsDMI.Module.Rows.Count == 0)
                    {
                        if (_ind.INLocalRW.FileDefaults == null || _ind.INLocalRW.FileDefaults.Rows.Count == 0)
                        {
                            return 8;
                        }
                    }
                }
            }

            // Single module analysis needs both module and transcript rows in the module data set
            // passed to the constructor.
            if (_calctype == CalcTypes.SingleModAnal)
            {
                // An empty module table returns 9, the same code QuickCalc uses for an empty
                // QuickModule.
                if (_dsDMI.Module == null || _dsDMI.Module.Rows.Count == 0)
                {
                    return 9;
                }

                // An empty transcript table returns 32.
                if (_dsDMI.Transcript == null || _dsDMI.Transcript.Rows.Count == 0)
                {
                    return 32;
                }
            }

            // QuickCalc checks its own tables, not the shared module data set.
            if (_calctype == CalcTypes.QuickCalc)
            {
                // Empty QuickModule returns 9; the load step later reads its row 0, so this check
                // keeps that index valid.
                if (_quickModule == null || _quickModule.Count == 0)
                {
                    return 9;
                }

                if (_quick2Trans == null || _quick2Trans.Count == 0)
                {
                    return 26;
                }
            }

            // Returns 28 only when both NetMods and the module table are empty.
            if (_calctype == CalcTypes.FullBreakReport)
            {
                if (_ind.INLocalRW.NetMods == null || _ind.INLocalRW.NetMods.Rows.Count == 0)
                {
                    if (_dsDMI.Module == null || _dsDMI.Module.Rows.Count == 0)
                    {
                        return 28;
                    }
                }
            }

            // Same rule and code as FullBreakReport.
            if (_calctype == CalcTypes.ComparisonSystem)
            {
                if (_ind.INLocalRW.NetMods == null || _ind.INLocalRW.NetMods.Rows.Count == 0)
                {
                    if (_dsDMI.Module == null || _dsDMI.Module.Rows.Count == 0)
                    {
                        return 28;
                    }
                }
            }

            // StatuteOfLimitations uses the temporary module and run-setting tables, with the
            // shared module table as a middle fallback; all three empty gives 8.
            if (_calctype == CalcTypes.StatuteOfLimitations)
            {
                if (_tmprsmods == null || _tmprsmods.Rows.Count == 0)
                {
                    if (_dsDMI.Module == null || _dsDMI.Module.Rows.Count == 0)
                    {
                        if (_tmprunset == null || _tmprunset.Rows.Count == 0)
                        {
                            return 8;
                        }
                    }
                }
            }

            // Placed after nearly every check, so a failure above leaves nettingon unchanged.
            if (_calctype == CalcTypes.SingleModAnal || _calctype == CalcTypes.QuickFactor ||
                _calctype == CalcTypes.QuickCalc)
            {
                // Forces netting off for these types so later steps never see it on.
                nettingon = false;
            }

            // Custom profile runs need at least one profile transaction; this is the last check,
            // after the netting reset.
            if (_calctype == CalcTypes.CustomProfile)
            {
                // The Count extension enumerates the profile rows; none gives 34.
                if (_IC.SOLCustomProfile.CurrentSOLProfileTxns.Count() == 0)
                {
                    return 34;
                }
            }

            // 0 tells RunComps to continue to the load step.
            return 0;
        }

        /// <summary>
        /// Selects which flag VerifyGattAndLCU checks.
        /// </summary>
        private enum ModChk
        {
            GATT,
            LCU
        }

        /// <summary>
        /// Returns the GATT or LCU flag to send to the engine for a module. The flag is cleared
        /// when the module's interest table has an empty header for that feature, for GATT only
        /// when JurCD is 1; otherwise the module's own flag is passed on. The jurisdiction decision
        /// table is consulted before the custom one, and a table in neither gives 0.
        /// </summary>
        private int VerifyGattAndLCU(dsModule.ModuleRow drMod, ModChk mc)
        {
            // Stays 0 when the IntNo is in neither decision table, so the flag is then off
            // whatever the module holds.
            int retVal = 0;

            // Every header lookup repeats FindByIntNo rather than caching the row, so each call
            // searches the table again.
            if (mc == ModChk.GATT)
            {
                // The jurisdiction table wins when both define the number, the reverse of
                // GetIntTable's order.
                if (_ind.JurInt.DecIntTbls.FindByIntNo(drMod.IntNo) != null)
                {
                    // All three conditions must hold to clear the flag: JurCD 1, an empty HdrGATT
                    // and GattOn 1. A module with JurCD 2 and an empty header keeps GattOn 1.
                    if (drMod.JurCD == 1 && _ind.JurInt.DecIntTbls.FindByIntNo(drMod.IntNo).HdrGATT.Length == 0 &&
                        drMod.GattOn == 1)
                    {
                        retVal = 0;
                    }
                    else
                    {
                        retVal = drMod.GattOn;
                    }
                }
                else if (_ind.CustInt.DecIntTbls.FindByIntNo(drMod.IntNo) != null)
                {
                    // Same rule applied to the custom decision row.
                    if (drMod.JurCD == 1 && _ind.CustInt.DecIntTbls.FindByIntNo(drMod.IntNo).HdrGATT.Length == 0 &&
                        drMod.GattOn == 1)
                    {
                        retVal = 0;
                    }
                    else
                    {
                        retVal = drMod.GattOn;
                    }
                }
            }
            else if (mc == ModChk.LCU)
            {
                // The LCU rule has no jurisdiction condition: any module whose table has an empty
                // HdrLCU and HotOn 1 is sent with HotOn 0.
                if (_ind.JurInt.DecIntTbls.FindByIntNo(drMod.IntNo) != null)
                {
                    // When the header has text, or HotOn is already 0, the module's HotOn is
                    // passed through unchanged.
                    if (_ind.JurInt.DecIntTbls.FindByIntNo(drMod.IntNo).HdrLCU.Length == 0 && drMod.HotOn == 1)
                    {
                        retVal = 0;
                    }
                    else
                    {
                        retVal = drMod.HotOn;
                    }
                }
                else if (_ind.CustInt.DecIntTbls.FindByIntNo(drMod.IntNo) != null)
                {
                    // Same LCU rule for custom tables.
                    if (_ind.CustInt.DecIntTbls.FindByIntNo(drMod.IntNo).HdrLCU.Length == 0 && drMod.HotOn == 1)
                    {
                        retVal = 0;
                    }
                    else
                    {
                        retVal = drMod.HotOn;
                    }
                }
            }

            // Returns the module's own flag in every case not cleared above, including values
            // other than 0 and 1.
            return retVal;
        }

        /// <summary>
        /// Turns a nonzero code into a message box owned by the main form; it only informs and does
        /// not change state. Codes 1–199 are validation errors, 200–299 load errors, 300 a load
        /// message, negatives engine errors, and anything else gets a generic text with the number.
        /// </summary>
        private void CompError(int rtn)
        {
            // The detail text is gathered here and wrapped in a fixed header and footer by each
            // range.
            StringBuilder sb = new StringBuilder();

            // Validation range; codes not listed fall to the unknown-error text.
            if (rtn >= 1 && rtn <= 199)
            {
                #region PROPERTIES ERROR MESSAGE

                // Each case builds the detail text by appending the offending property value to a
                // fixed message.
                switch (rtn)
                {
                    case 1:
                        // Appending the enum shows its name, or the bare number when the value is
                        // not a defined member.
                        sb.Append("Invalid calculation type - current value is " + CalcType);
                        break;
                    case 2:
                        sb.Append("Invalid Client Number - current value is " + ClientNumber);
                        break;
                    case 3:
                        sb.Append("Invalid Netting Property - current value is " + NettingOn);
                        break;
                    case 4:
                        // Reports the progbaron field directly.
                        sb.Append("Invalid Progress Bar Property - current value is " + progbaron);
                        break;
                    case 5:
                        sb.Append("Invalid Run Method - current value is " + RunMethId);
                        break;
                    case 6:
                        // Shows the DateTime copy made by the RunToDate setter in short-date form;
                        // an unparsed integer date would show whatever that conversion produced.
                        sb.Append("Run To Date is invalid or unreasonable - current value is " +
                                  (runtodate.ToShortDateString()));
                        break;
                    // Several table-missing codes share one text and are told apart only by the
                    // number appended.
                    case 8:
                        sb.Append("Required Table not Available - Error Code is " + rtn);
                        break;
                    case 9:
                        sb.Append("Required Table not Available - Error Code is " + rtn);
                        break;
                    case 10:
                        sb.Append("Invalid Module Number - current value is " + modno);
                        break;
                    case 11:
                        sb.Append("End Date is invalid or unreasonable - current value is " +
                                  (enddate.ToShortDateString()));
                        break;
                    case 12:
                        sb.Append("Start Date is invalid or unreasonable - current value is " +
                                  (startdate.ToShortDateString()));
                        break;
                    case 13:
                        sb.Append("Invalid amount - current value is " + amount);
                        break;
                    case 14:
                        sb.Append("Invalid GATT Setting - current value is " + gatton);
                        break;
                    case 15:
                        sb.Append("Invalid GATT Amount - current value is " + gattamt);
                        break;
                    case 16:
                        sb.Append("Invalid GATT Date - current value is " + (gattdt.ToShortDateString()));
                        break;
                    case 17:
                        sb.Append("Invalid GATT Method - current value is " + gattmeth);
                        break;
                    case 18:
                        sb.Append("Invalid LCU Setting - current value is " + hoton);
                        break;
                    case 19:
                        sb.Append("Invalid LCU Amount - current value is " + hotamt);
                        break;
                    case 20:
                        sb.Append("Invalid LCU Date - current value is " + (hotdt.ToShortDateString()));
                        break;
                    case 21:
                        sb.Append("Invalid LCU Method - current value is " + hotmeth);
                        break;
                    case 22:
                        sb.Append("Invalid LCU Reset Value - current value is " + hotreset);
                        break;
                    case 23:
                        sb.Append("Invalid 2nd LCU Date - current value is " + (hotdt2.ToShortDateString()));
                        break;
                    case 24:
                        sb.Append("Invalid Interest Table - current value is " + IntNo);
                        break;
                    case 25:
                        sb.Append("Invalid Court Order/Assessment Date - current value is " +
                                  (otherdate.ToShortDateString()));
                        break;
                    case 26:
                        sb.Append("Unable to access QuickCalc transactions");
                        break;
                    case 27:
                        sb.Append("Invalid Test Date - current value is " + (testdate.ToShortDateString()));
                        break;
                    case 28:
                        sb.Append("Required Table not Available - Error Code is " + rtn);
                        break;
                    case 29:
                        sb.Append("Invalid Tax Month - current value is " + taxmonth);
                        break;
                    case 30:
                        sb.Append("Invalid Tax Year - current value is " + taxyear);
                        break;
                    case 31:
                        sb.Append("Required Table not Available - Error Code is " + rtn);
                        break;
                    case 32:
                        sb.Append("Required Table not Available - Error Code is " + rtn);
                        break;
                    case 33:
                        sb.Append("Required Table not Available - Error Code is " + rtn);
                        break;
                    case 34:
                        sb.Append("Required Table not Available for SOL - Custom Profile - Error Code is " + rtn);
                        break;
                    // Covers codes in range with no case, such as 7.
                    default:
                        sb.Append("Unknown Error - Error Code is " + rtn);
                        break;
                }

                // The detail sits between a fixed header and a request to contact support,
                // separated by blank lines.
                DMIMessageBox.Show(_IC.MainFrm,
                    "An error occurred in the pre-computation data check." + Environment.NewLine +
                    Environment.NewLine + sb + Environment.NewLine + Environment.NewLine +
                    "Please contact support for assistance.", "Error in Setting Computation Properties",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                #endregion
            }
            else if (rtn >= 200 && rtn <= 299)
            {
                #region ERROR MESSAGE IN getRuncompsIn

                // Load-step codes. 205, returned when no transcript rows were built, has no case
                // here and so shows the default text with its number.
                switch (rtn)
                {
                    case 201:
                        sb.Append("The module number, " + modno + ", was not found in the module table.");
                        break;
                    case 202:
                        sb.Append("The interest table, " + IntNo + ", could not be found.");
                        break;
                    // 209 comes from the QuickFactor path when the jurisdiction definitions table
                    // is null or empty.
                    case 209:
                        sb.Append("The Run Method could not be found in the Default Table.");
                        break;
                    // Default text for other load codes in this range.
                    default:
                        sb.Append("Unknown Error - Error Code: " + rtn);
                        break;
                }

                // Titled differently from the validation message so the two stages can be told
                // apart.
                DMIMessageBox.Show(_IC.MainFrm,
                    "An error occurred in the Computation Preparation." + Environment.NewLine + Environment.NewLine +
                    sb + Environment.NewLine + Environment.NewLine + "Please contact support for assistance.",
                    "Error in Preparing Data for Computation", MessageBoxButtons.OK, MessageBoxIcon.Error);

                #endregion
            }
            else if (rtn == 300)
            {
                // Code 300 uses the plain WinForms MessageBox without an owner window, unlike the
                // other branches.
                MessageBox.Show("Error In Load");
            }
            else if (rtn < 0)
            {
                #region CALCULATION ERROR MESSAGES

                // Engine codes are negative; each listed one gets specific guidance, and the rest
                // show only the number.
                switch (rtn)
                {
                    // The engine found nothing to compute, for example when every transaction is
                    // excluded or dated after the run-to date.
                    case -10001:
                        sb.Append(
                            "No transaction records were found to pass to the computations." + Environment.NewLine +
                            Environment.NewLine +
                            "This is usually due to either no transactions entered, all transactions set to excluded, or no included transactions prior to the compute to date.  Check the module transactions for any of these conditions.");
                        break;
                    case -1003:
                        sb.Append(
                            "An error has occurred while running the computations.  This error was caused by an invalid date associated with the module information of one of the modules included in the current analysis.  Check the module dates (i.e., GATT Date, LCU Date, 1st Netting Date, etc.) and run the computations again.  Error Code: " +
                            rtn);
                        break;
                    case -1004:
                        sb.Append(
                            "An error has occurred while running the computations.  This error was caused by an invalid date associated with an interest table used by one of the modules included in the current analysis.  Error Code: " +
                            rtn);
                        break;
                    case -1005:
                        sb.Append(
                            "This error was caused by an invalid date associated with the transcript detail lines of one of the modules included in the current analysis.  Check the transaction dates (i.e., Date, Adjustment Date, Suspension Date, etc.) and run the computations again.  Error Code: " +
                            rtn);
                        break;
                    case -1006:
                        sb.Append(
                            "This error was caused by an invalid run to date in the current analysis.  Correct the run to date and run the computations again.  Error Code: " +
                            rtn);
                        break;
                    case -11007:
                        sb.Append(
                            "This error was caused by a date associated with a transaction line in one of the modules in the current analysis that is prior to the beginning date range in the associated interest table.  Check the dates on the module transaction lines against the interest table associated with the module and correct any dates that are not within a valid range.  Error Code: " +
                            rtn);
                        break;
                    case -1008:
                        sb.Append(
                            "This error was caused by running a netting analysis with a mixture of modules with the method set to SuperGATT and modules with the method set to something other than SuperGATT.  This combination is not allowed.  If SuperGATT is used for one module, it must be used for all modules within a netting analysis.  Change the module GATT methods to conform to this warning and try again.  Error Code: " +
                            rtn);
                        break;
                    case -11019:
                        sb.Append(
                            "The netting analysis cannot be run as it is currently configured.  Consider reducing the number of modules selected and try again.   Error Code: " +
                            rtn);
                        break;
                    default:
                        sb.Append("Error Code: " + rtn);
                        break;
                }

                // -11019 is shown without the shared header and footer and under its own title.
                if (rtn == -11019)
                {
                    DMIMessageBox.Show(_IC.MainFrm, sb.ToString(), "System Resource Limits Exceeded",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // Other engine codes get the shared wrapper and a request to quote the code.
                    DMIMessageBox.Show(_IC.MainFrm,
                        "An error occurred in computing the results." + Environment.NewLine + Environment.NewLine +
                        sb + Environment.NewLine + Environment.NewLine +
                        "If the problem persists, contact support for assistance and provide the error code.",
                        "Error in Computing Results", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                #endregion
            }
            else
            {
                // Reached for 0 and for positive codes above 300; RunComps only calls CompError
                // with nonzero codes.
                DMIMessageBox.Show(_IC.MainFrm,
                    "An error occurred in computing the results." + Environment.NewLine + Environment.NewLine +
                    "Please contact support for assistance and provide the following error code:  " + rtn,
                    "Error in Computing Results", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Maps a calculation type to display text; any type not listed, CustomProfile included,
        /// returns "Unknown Calc Type".
        /// </summary>
        public string CalcTypesDesc(CalcTypes ct)
        {
            if (ct == CalcTypes.MainAnaly)
            {
                return "Main Analysis";
            }
            else if (ct == CalcTypes.SingleModAnal)
            {
                return "Single Module Analysis";
            }
            else if (ct == CalcTypes.QuickFactor)
            {
                return "Quick Factor";
            }
            else if (ct == CalcTypes.QuickCalc)
            {
                return "Quick Calc";
            }
            else if (ct == CalcTypes.NettingPotential)
            {
                return "Netting Potential";
            }
            else if (ct == CalcTypes.FullBreakReport)
            {
                return "Full Break Report";
            }
            else if (ct == CalcTypes.ComparisonSystem)
            {
                return "Comparison System";
            }
            else if (ct == CalcTypes.DumpFiles)
            {
                return "Dump Files";
            }
            else if (ct == CalcTypes.StatuteOfLimitations)
            {
                return "Statute Of Limitations";
            }
            else
            {
                // Any type not named above ends here.
                return "Unknown Calc Type";
            }
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Main entry point. It checks that the engine DLL exists, swaps in fresh shared data sets,
        /// validates with CheckInput, builds the input with LoadRunCompsIn, runs the engine and
        /// calls LoadResults. On failure it shows the error and nulls the shared sets; on success
        /// it merges the outputs into them. alDevelopmentTables is only tested for null, which
        /// decides with showProgressForm whether the progress form appears.
        /// </summary>
        public void RunComps(ref ArrayList alDevelopmentTables, Boolean showProgressForm)
        {
            // Allocated on every call.
            ArrayList alDTs = new ArrayList();

            // Looks for INCalc.dll under the singleton's Root folder; when it is missing the
            // method returns before any state changes, so Success keeps its previous value.
            if (!File.Exists(_ind.Root + @"\INCalc.dll"))
            {
                DMIMessageBox.Show(this._IC.MainFrm, "The computation engine cannot be found.  Please contact support for assistance.",
                    "Unable to Locate Engine", MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Returns before the shared sets are touched, so earlier results on _IC survive
                // this path.
                return;
            }

            // Old shared sets are disposed before validation, so even a run that fails CheckInput
            // clears the previous results from _IC.
            if (_IC.RunCompsIn != null)
                _IC.RunCompsIn.Dispose();

            if (_IC.RunCompsOut != null)
                _IC.RunCompsOut.Dispose();

            if (_IC.RunCompsPrimaryOut != null)
                _IC.RunCompsPrimaryOut.Dispose();

            // Nulling before reassigning keeps no reference to a disposed set if a constructor
            // below throws.
            _IC.RunCompsIn = null;
            _IC.RunCompsOut = null;
            _IC.RunCompsPrimaryOut = null;

            // Fresh empty sets; after a validation failure they stay in place empty, since that
            // path returns before the failure cleanup below.
            _IC.RunCompsIn = new RunCompsIn();
            _IC.RunCompsOut = new RunCompsOut();
            _IC.RunCompsPrimaryOut = new RunCompsPrimaryOut();

            // Validation runs after the shared sets are reset but before the form is locked, so
            // its early return needs no unlock.
            int ok = CheckInput();

            if (ok != 0)
            {
                CompError(ok);
                // Validation failures report -1 through Success; the specific code is only shown
                // in the message.
                success = -1;
                return;
            }


            // The engine's integer parameter block. LoadRunCompsIn fills slots 0, 11, 14 and 15,
            // and every other slot stays 0.
            int[] intsIn = new int[100];

            // Only MainAnaly locks the main form; the unlock at the end carries the same
            // condition.
            if (CalcType == CalcTypes.MainAnaly)
                _IC.MainFrm.LockMe();

            // Positioned from the main form's bounds. It is created even when not shown, because
            // the engine's progress callback is bound to it.
            CS = new CalcStatus(_IC.MainFrm.Top, _IC.MainFrm.Left, _IC.MainFrm.Height, _IC.MainFrm.Width);

            // Development-table runs never show the progress form.
            if (alDevelopmentTables == null)
            {
                // Progress form shown only when explicitly requested.
                if (showProgressForm)
                {
                    CS.Show();
                    CS.launchPrepScreen("Computations Running....Please Wait", true);
                }
            }

            #region LoadRunCompsIn and Invocation of the Computations

            // A load failure skips the engine entirely and goes straight to the shared failure
            // path below.
            success = LoadRunCompsIn(ref intsIn);

            // Engine and result loading run only when the input built without error.
            if (success == 0)
            {
                // The engine reports progress through this delegate into the status form's
                // handler.
                var progressDelegating =
                    new ComputationCSharpToC.ProgressCallbackDelegate(CS.ReportProgressEventHandler);

                // A new primary output set for each run; the engine fills it and LoadResults reads
                // it.
                _runCompsPrimaryOut = new RunCompsPrimaryOut();

                // The wrapper is disposed as soon as the engine call returns.
                using (ComputationCSharpToC computationCsToC = new ComputationCSharpToC())
                {
                    // _runCompIn goes by reference and intsIn carries the run settings; the
                    // engine's return code replaces success.
                    success = computationCsToC.RunComps(ref _runCompIn, intsIn, progressDelegating, _runCompsPrimaryOut);
                }

                // The computation progress form is closed straight after the engine returns,
                // before results are processed, whatever the return code.
                CS.Dispose();
                progressDelegating = null;

                // Lets pending window messages run so the closed form disappears before result
                // loading starts.
                Application.DoEvents();

                // Results are loaded only when the engine returned 0.
                if (success == 0)
                {
                    #region Load And Show Calculation Results On Main Screen

                    // A second status form for the result phase; it is kept in CS, so the class's
                    // Dispose releases it.
                    CS = new CalcStatus(_IC.MainFrm.Top, _IC.MainFrm.Left, _IC.MainFrm.Height, _IC.MainFrm.Width);

                    // Shown under the same conditions as the first form.
                    if (alDevelopmentTables == null)
                    {
                        if (showProgressForm)
                        {
                            CS.Show();
                            CS.launchPrepScreen("Processing Results....Please Wait", false);
                        }
                    }

                    // A LoadResults exception is reported but success is left at 0, so the merge
                    // below still runs with whatever the output set holds.
                    try
                    {
                        LoadResults();
                    }
                    catch (Exception ex)
                    {
                        // The message includes the full exception text.
                        DMIMessageBox.Show(this._IC.MainFrm,
                            "An error was encountered while loading calculation results: " + ex.ToString(),
                            "Calculation Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }


                    #endregion
                }
            }


            // One failure path for load and engine codes: report, then dispose and null the shared
            // sets so callers see null rather than partial data.
            if (success != 0)
            {
                // Shows the load or engine error before the shared sets are released.
                CompError(success);

                // Each shared set is disposed only if present.
                if (_IC.RunCompsIn != null)
                    _IC.RunCompsIn.Dispose();

                if (_IC.RunCompsOut != null)
                    _IC.RunCompsOut.Dispose();

                if (_IC.RunCompsPrimaryOut != null)
                    _IC.RunCompsPrimaryOut.Dispose();

                // Nulled after disposal so callers test for null rather than using disposed sets.
                _IC.RunCompsIn = null;
                _IC.RunCompsOut = null;
                _IC.RunCompsPrimaryOut = null;
            }
            else
            {
                // On success the input set is not kept on _IC, only the outputs.
                if (_IC.RunCompsIn != null)
                    _IC.RunCompsIn.Dispose();

                // Nulled after disposal so nothing refers to the released input set.
                _IC.RunCompsIn = null;

                // Merge copies the run's rows into the fresh shared sets, so _IC keeps results
                // while this object retains its own copies until disposed.
                _IC.RunCompsOut.Merge(_runCompsOut);
                _IC.RunCompsPrimaryOut.Merge(_runCompsPrimaryOut);
            }

            #endregion

            // Releases the lock taken above. Both load and engine failures reach this line, so the
            // form is unlocked either way.
            if (CalcType == CalcTypes.MainAnaly)
                _IC.MainFrm.UnLockMe();
        }

        /// <summary>
        /// Fills _runCompIn with one client-defaults row, every tran code and, by CalcType, the
        /// module summary, detail, current-analysis, transcript, decision and interest-rate rows,
        /// plus run-method rows. It also sets intsIn slots. It returns 0 on success, or 201 (module
        /// missing), 202 (interest table missing), 209 (no jurisdiction definitions) or 205 (no
        /// transcript rows). A failure can stop part-way, leaving a partly filled set.
        /// </summary>
        private int LoadRunCompsIn(ref int[] intsIn)
        {
            // Slot 0 is set to 1 for every type.
            intsIn[0] = 1;

            // Slot 11 carries the netting flag; single-module and quick types always send 0 here,
            // whatever NettingOn holds.
            if ((CalcType == CalcTypes.SingleModAnal || CalcType == CalcTypes.QuickCalc ||
                 CalcType == CalcTypes.QuickFactor || CalcType == CalcTypes.DumpFiles ||
                 CalcType == CalcTypes.CustomProfile))
            {
                // Netting forced off for the types listed above.
                intsIn[11] = 0;
            }
            else
            {
                // Netting flag converted to 1 or 0 for the multi-module and remaining types.
                intsIn[11] = NettingOn ? 1 : 0;
            }


            // Slot 14 is the run-to date as yyyymmdd: EndDate for QuickFactor, RunToDate for every
            // other type.
            if (CalcType == CalcTypes.QuickFactor)
            {
                // EndDate converted to the same integer form as RunToDate.
                intsIn[14] = DataUtil.DateTimeToIntDate(EndDate);
            }
            else
            {
                // RunToDate is already an integer date, so it is copied as is.
                intsIn[14] = RunToDate;
            }

            // Each call starts from an empty input set, so nothing from a previous run reaches the
            // engine.
            _runCompIn = null;

            // DIM LOCAL VARIABLE TABLES
            _runCompIn = new RunCompsIn();

            #region Main Client Defaults Table Setup and Import

            RunCompsIn.ClDefaultsRow cDR;

            // One client defaults row per run, carrying the client number as text with every other
            // column zero or empty.
            cDR = _runCompIn.ClDefaults.NewClDefaultsRow();
            // Converted to text, because the Identifier column is a string.
            cDR.Identifier = (ClientNumber).ToString();
            cDR.JurCD = "";
            cDR.ModNo = 0;
            cDR.ViewAll = 0;
            cDR.TxnShow = 0;
            cDR.TxnSort = 0;
            cDR.NettingOn = 0;
            cDR.RmMulti = 0;
            cDR.RmSingle = 0;
            cDR.DOriginal = 0;
            cDR.AccessCnt = 0;
            cDR.DRunMulti = 0;
            cDR.DRunSingle = 0;

            _runCompIn.ClDefaults.AddClDefaultsRow(cDR);

            #endregion Main Client Defaults Table Setup and Import

            #region Tran Codes Table Setup and Import

            RunCompsIn.TranCodesRow trowin;
            // Tran codes come from the singleton's StaticINData, not the dsStatic given to the
            // constructor.
            StaticINData.TranCodeDataTable transcodedattable = _ind.StaticINData.TranCode;

            // Every tran code row is copied, with ProgCode blanked.
            foreach (var transrow in transcodedattable.Rows)
            {
                trowin = _runCompIn.TranCodes.NewTranCodesRow();
                trowin.TranCD = ((StaticINData.TranCodeRow) transrow).TranCD;
                trowin.sDesc = ((StaticINData.TranCodeRow) transrow).sDesc;
                trowin.DBCR = ((StaticINData.TranCodeRow) transrow).DBCR;
                trowin.TranType = ((StaticINData.TranCodeRow) transrow).TranType;
                trowin.SuspCD = ((StaticINData.TranCodeRow) transrow).SuspCD;
                // ProgCode is always blank in the engine input.
                trowin.ProgCode = "";
                trowin.GATTWD = ((StaticINData.TranCodeRow) transrow).GATTWD;
                trowin.UsedFor = ((StaticINData.TranCodeRow) transrow).UsedFor;

                _runCompIn.TranCodes.AddTranCodesRow(trowin);
            }

            #endregion Tran Codes Table Setup and Import

            #region Module Summary, Module Detail and Transcript (of Current Modules in Use) Tables Setup and Import

            RunCompsIn.ModSummRow secondmsrowin;
            RunCompsIn.ModDetailRow secondmdrowin;
            RunCompsIn.TranscriptRow transrowin;
            DataRow[] transrows;

            // Each case fills the module, transcript and interest tables from a different source.
            // Switch sections share one scope, so locals such as mrow, intno and intno2 declared
            // in an earlier section are reused in later ones.
            switch (CalcType)
            {
                #region CalcTypes.SingleModAnal, CalcTypes.QuickCalc, CalcTypes.FullBreakReport

                // Single-module types share one path; QuickCalc differs only in where it reads its
                // module and transcripts.
                case CalcTypes.SingleModAnal:
                case CalcTypes.QuickCalc:
                case CalcTypes.FullBreakReport:

                    dsModule.ModuleRow mrow;

                    #region Extract Modules

                    // QuickCalc takes row 0 of QuickModule whatever ModNo holds; the others look
                    // up ModNo in the shared module table.
                    if (CalcType == CalcTypes.QuickCalc)
                        mrow = _quickModule[0];
                    else
                        mrow = _IC.DMIModule.Module.FindByModNo(modno);

                    // Returns 201 when ModNo is not in the shared module table; for QuickCalc,
                    // CheckInput has already ensured row 0 exists.
                    if (mrow == null)
                    {
                        return 201;
                    }

                    // Set from the module below and used to choose the interest table.
                    int intno = 0;

                    #endregion Extract Modules

                    #region Module Summary Setup and Import

                    // The module summary copies the module's identifying columns unchanged.
                    secondmsrowin = _runCompIn.ModSumm.NewModSummRow();
                    secondmsrowin.ModNo = mrow.ModNo;
                    secondmsrowin.TaxType = mrow.TaxType;
                    secondmsrowin.TaxYear = mrow.TaxYear;
                    secondmsrowin.TaxMonth = mrow.TaxMonth;
                    secondmsrowin.ModStatus = mrow.ModStatus;
                    secondmsrowin.JurCD = mrow.JurCD;
                    secondmsrowin.IDNo = mrow.IDNo;
                    secondmsrowin.IntNo = mrow.IntNo;
                    secondmsrowin.TCList = mrow.TCList;

                    _runCompIn.ModSumm.AddModSummRow(secondmsrowin);

                    // The module's interest table, not the IntNo property, is used for
                    // single-module types.
                    intno = mrow.IntNo;

                    #endregion Module Summary Setup and Import

                    #region Module Detail Setup and Import

                    // Detail values come from the module row; only GattOn and HotOn pass through
                    // VerifyGattAndLCU.
                    secondmdrowin = _runCompIn.ModDetail.NewModDetailRow();
                    secondmdrowin.ModNo = mrow.ModNo;
                    // May be sent as 0 even when the module has the feature on, as
                    // VerifyGattAndLCU's header rule decides.
                    secondmdrowin.GattOn = VerifyGattAndLCU(mrow, ModChk.GATT);
                    secondmdrowin.GattDT = mrow.GattDT;
                    secondmdrowin.GattAmount = mrow.GattAmount;
                    secondmdrowin.HotOn = VerifyGattAndLCU(mrow, ModChk.LCU);
                    secondmdrowin.HotDT = mrow.HotDT;
                    secondmdrowin.HotAmount = mrow.HotAmount;
                    secondmdrowin.GattMeth = mrow.GattMeth;
                    secondmdrowin.HotMeth = mrow.HotMeth;
                    secondmdrowin.ResetHot = mrow.ResetHot;
                    secondmdrowin.Hot2DT = mrow.Hot2DT;
                    secondmdrowin.NetOverDT = mrow.NetOverDT;
                    secondmdrowin.NetUnderDT = mrow.NetUnderDT;
                    // DNetSu is always 19540101, the earliest date CheckInput accepts.
                    secondmdrowin.DNetSu = 19540101;
                    secondmdrowin.OtherDT = mrow.OtherDT;

                    _runCompIn.ModDetail.AddModDetailRow(secondmdrowin);

                    #endregion Module Detail Setup and Import

                    #region Current Analysis Table Setup and Import

                    RunCompsIn.CurrAnalRow cagrowin;

                    // One current-analysis row naming the client and module.
                    cagrowin = _runCompIn.CurrAnal.NewCurrAnalRow();
                    cagrowin.Identifier = (ClientNumber).ToString();
                    // Uses the ModNo property; for QuickCalc this may differ from the ModNo of
                    // QuickModule row 0 used in the summary.
                    cagrowin.ModNo = modno;

                    _runCompIn.CurrAnal.AddCurrAnalRow(cagrowin);

                    #endregion Current Analysis Table Setup and Import

                    #region Module Transcript Setup and Import

                    // Cleared so each type path assigns its own result.
                    transrows = null;

                    // CurrentRows leaves out deleted rows, so removed transactions never reach the
                    // engine.
                    if (CalcType == CalcTypes.QuickCalc)
                        transrows = _quick2Trans.Select("ModNo = " + modno, "", DataViewRowState.CurrentRows);
                    else
                        transrows =
                            _IC.DMIModule.Transcript.Select("ModNo = " + modno, "", DataViewRowState.CurrentRows);

                    // Each matching transcript row is copied column by column into the engine's
                    // transcript table.
                    foreach (DataRow dr in transrows)
                    {
                        var transrow = (dsModule.TranscriptRow) dr;

                        transrowin = _runCompIn.Transcript.NewTranscriptRow();
                        // ModNo is written from the property, so every copied row carries that
                        // number.
                        transrowin.ModNo = modno;
                        transrowin.TxnNo = transrow.TxnNo;
                        transrowin.Added = transrow.Added;
                        transrowin.TranCD = transrow.TranCD;
                        transrowin.TxnDT = transrow.TxnDT;
                        transrowin.TxnAMT = transrow.TxnAMT;
                        transrowin.Excluded = transrow.Excluded;
                        transrowin.AdjDT = transrow.AdjDT;
                        transrowin.SuspDT = transrow.SuspDT;
                        transrowin.CancelTxnNo = transrow.CancelTxnNo;
                        transrowin.RefNo = transrow.RefNo;
                        transrowin.TranType = transrow.TranType;
                        transrowin.XrefTaxID = transrow.XrefTaxID;
                        transrowin.XrefYR = transrow.XrefYR;
                        transrowin.XrefMO = transrow.XrefMO;
                        transrowin.XrefTaxType = transrow.XrefTaxType;
                        transrowin.XrefModDesc = transrow.XrefModDesc;
                        transrowin.XrefTxnNo = transrow.XrefTxnNo;
                        transrowin.ExcludeCD = transrow.ExcludeCD;
                        transrowin.ReduceGATT = transrow.ReduceGATT;
                        transrowin.SuspCD = transrow.SuspCD;
                        transrowin.StatExpDT = transrow.StatExpDT;
                        transrowin.Comment = transrow.Comment;
                        transrowin.AbbrComment = transrow.AbbrComment;
                        transrowin.DataSrce = transrow.DataSrce;
                        transrowin.SOLStartDT = transrow.SOLStartDT;
                        transrowin.SOLStartAMT = transrow.SOLStartAMT;
                        transrowin.IRSSOL = transrow.IRSSOL;
                        transrowin.SOLComment = transrow.SOLComment;
                        transrowin.PaymentRefund = transrow.PaymentRefund;

                        // Negative dates are stored as 0 in the copy; the source rows are left
                        // unchanged.
                        if (transrow.AdjDT < 0)
                            transrowin.AdjDT = 0;
                        if (transrow.SuspDT < 0)
                            transrowin.SuspDT = 0;
                        if (transrowin.TxnDT < 0)
                            transrowin.TxnDT = 0;

                        _runCompIn.Transcript.AddTranscriptRow(transrowin);
                    }

                    #endregion Module Transcript Setup and Import

                    #region Decicion and Interest Table Setup and Import

                    // Exactly one decision row is added for the single-module table.
                    RunCompsIn.DecRateRow drowin;

                    // Numbers of 100000 or more come from the custom tables, lower ones from the
                    // jurisdiction tables: 100005 uses CustInt and 42 uses JurInt. A missing
                    // header row returns 202.
                    if (intno >= 100000)
                    {
                        var drrow = _ind.CustInt.DecIntTbls.FindByIntNo(intno);

                        // Returns before any rate rows are added.
                        if (drrow == null)
                        {
                            return 202;
                        }

                        drowin = _runCompIn.DecRate.NewDecRateRow();
                        drowin.JurCD = drrow.JurCD;
                        drowin.IntNo = drrow.IntNo;
                        drowin.SpecCDs = drrow.SpecCDs;
                        drowin.HdrLCU = drrow.HdrLCU;
                        drowin.HdrGATT = drrow.HdrGATT;

                        _runCompIn.DecRate.AddDecRateRow(drowin);
                    }
                    else
                    {
                        var drrow = _ind.JurInt.DecIntTbls.FindByIntNo(intno);

                        if (drrow == null)
                        {
                            return 202;
                        }

                        drowin = _runCompIn.DecRate.NewDecRateRow();
                        drowin.JurCD = drrow.JurCD;
                        drowin.IntNo = drrow.IntNo;
                        drowin.SpecCDs = drrow.SpecCDs;
                        drowin.HdrLCU = drrow.HdrLCU;
                        drowin.HdrGATT = drrow.HdrGATT;

                        _runCompIn.DecRate.AddDecRateRow(drowin);
                    }

                    // Every rate row of the chosen table is copied; an existing header with no
                    // rate rows adds nothing and raises no error.
                    RunCompsIn.IntTblsRow inTblsRowin;

                    // Same split point as the decision lookup, so the header and its rates come
                    // from the same source.
                    if (intno >= 100000)
                    {
                        DataRow[] rows =
                            _ind.CustInt.InterestTbls.Select("IntNo = " + intno, "", DataViewRowState.CurrentRows);

                        foreach (DataRow dr in rows)
                        {
                            CustInt.InterestTblsRow intTblsRow = (CustInt.InterestTblsRow) dr;

                            inTblsRowin = _runCompIn.IntTbls.NewIntTblsRow();
                            // JurCD on each rate row comes from JurisdictionCode, not from the
                            // decision row.
                            inTblsRowin.JurCD = _jurCD;
                            inTblsRowin.IntNo = intTblsRow.IntNo;
                            inTblsRowin.BegDate = intTblsRow.BegDate;
                            inTblsRowin.EndDate = intTblsRow.EndDate;
                            inTblsRowin.Est = intTblsRow.Est;
                            inTblsRowin.RUnder = intTblsRow.RUnder;
                            inTblsRowin.RLCU = intTblsRow.RLCU;
                            inTblsRowin.ROver = intTblsRow.ROver;
                            inTblsRowin.RGATT = intTblsRow.RGATT;
                            inTblsRowin.CompCD = intTblsRow.CompCD;
                            inTblsRowin.DaysCD = intTblsRow.DaysCD;
                            inTblsRowin.CompOP = intTblsRow.CompOP;

                            _runCompIn.IntTbls.AddIntTblsRow(inTblsRowin);
                        }
                    }
                    else
                    {
                        DataRow[] rows =
                            _ind.JurInt.InterestTbls.Select("IntNo = " + intno, "", DataViewRowState.CurrentRows);

                        foreach (DataRow dr in rows)
                        {
                            JurInt.InterestTblsRow intTblsRow = (JurInt.InterestTblsRow) dr;

                            inTblsRowin = _runCompIn.IntTbls.NewIntTblsRow();
                            inTblsRowin.JurCD = _jurCD;
                            inTblsRowin.IntNo = intTblsRow.IntNo;
                            inTblsRowin.BegDate = intTblsRow.BegDate;
                            inTblsRowin.EndDate = intTblsRow.EndDate;
                            inTblsRowin.Est = intTblsRow.Est;
                            inTblsRowin.RUnder = intTblsRow.RUnder;
                            inTblsRowin.RLCU = intTblsRow.RLCU;
                            inTblsRowin.ROver = intTblsRow.ROver;
                            inTblsRowin.RGATT = intTblsRow.RGATT;
                            inTblsRowin.CompCD = intTblsRow.CompCD;
                            inTblsRowin.DaysCD = intTblsRow.DaysCD;
                            inTblsRowin.CompOP = intTblsRow.CompOP;

                            _runCompIn.IntTbls.AddIntTblsRow(inTblsRowin);
                        }
                    }

                    #endregion Decicion and Interest Table Setup and Import

                    // Ends the single-module case; the run-method setup below still runs, except
                    // for FullBreakReport.
                    break;
                #endregion

                // Builds one module from the custom profile's ModNo, replacing its transcript with
                // the profile's adjusted transactions. The ModNo property still goes into the
                // current-analysis row.
                case CalcTypes.CustomProfile:

                    #region Module Summary Setup and Import

                    // The result of FindByModNo is used directly in the lines below, without a
                    // null test.
                    dsModule.ModuleRow mrowCP = _IC.DMIModule.Module.FindByModNo(_IC.SOLCustomProfile.ModNo);
                    RunCompsIn.ModSummRow secondmsrowinCP = _runCompIn.ModSumm.NewModSummRow();
                    secondmsrowinCP.ModNo = mrowCP.ModNo;
                    secondmsrowinCP.TaxType = mrowCP.TaxType;
                    secondmsrowinCP.TaxYear = mrowCP.TaxYear;
                    secondmsrowinCP.TaxMonth = mrowCP.TaxMonth;
                    secondmsrowinCP.ModStatus = mrowCP.ModStatus;
                    secondmsrowinCP.JurCD = mrowCP.JurCD;
                    secondmsrowinCP.IDNo = mrowCP.IDNo;
                    secondmsrowinCP.IntNo = mrowCP.IntNo;
                    secondmsrowinCP.TCList = mrowCP.TCList;

                    _runCompIn.ModSumm.AddModSummRow(secondmsrowinCP);

                    #endregion Module Summary Setup and Import

                    #region Module Detail Setup and Import

                    RunCompsIn.ModDetailRow secondmdrowinCP = _runCompIn.ModDetail.NewModDetailRow();
                    secondmdrowinCP.ModNo = mrowCP.ModNo;
                    secondmdrowinCP.GattOn = VerifyGattAndLCU(mrowCP, ModChk.GATT);
                    secondmdrowinCP.GattDT = mrowCP.GattDT;
                    // GATT amount comes from the profile extension rather than the module.
                    secondmdrowinCP.GattAmount = _IC.SOLCustomProfile.TranProfileExt.SPGATTAMT;
                    secondmdrowinCP.HotOn = VerifyGattAndLCU(mrowCP, ModChk.LCU);
                    secondmdrowinCP.HotDT = mrowCP.HotDT;
                    secondmdrowinCP.HotAmount = mrowCP.HotAmount;
                    secondmdrowinCP.GattMeth = mrowCP.GattMeth;
                    secondmdrowinCP.HotMeth = mrowCP.HotMeth;
                    // ResetHot is 1 only when the module has both HotOn and ResetHot at 1.
                    secondmdrowinCP.ResetHot = (mrowCP.HotOn == 1 && mrowCP.ResetHot == 1) ? 1 : 0;
                    // Dates below 19980101 are replaced by 99991231: 19970630 becomes 99991231,
                    // while 19990101 is kept.
                    secondmdrowinCP.Hot2DT = mrowCP.Hot2DT < 19980101 ? 99991231 : mrowCP.Hot2DT;
                    // Netting dates are fixed to 19540101 here instead of the module's own.
                    secondmdrowinCP.NetOverDT = 19540101;
                    secondmdrowinCP.NetUnderDT = 19540101;
                    secondmdrowinCP.DNetSu = 19540101;
                    secondmdrowinCP.OtherDT = mrowCP.OtherDT;

                    _runCompIn.ModDetail.AddModDetailRow(secondmdrowinCP);

                    #endregion Module Detail Setup and Import

                    #region Current Analysis Table Setup and Import

                    // One current-analysis row naming the client and module.
                    RunCompsIn.CurrAnalRow CurrentAnalysisRow = _runCompIn.CurrAnal.NewCurrAnalRow();
                    CurrentAnalysisRow.Identifier = ClientNumber.ToString();
                    // Uses the ModNo property, not the profile's module number.
                    CurrentAnalysisRow.ModNo = modno;

                    _runCompIn.CurrAnal.AddCurrAnalRow(CurrentAnalysisRow);

                    #endregion Current Analysis Table Setup and Import

                    #region Module Transcript Setup and Import

                    RunCompsIn.TranscriptRow transRowInCP;

                    // One transcript row per profile transaction, with most columns fixed to
                    // neutral values.
                    foreach (TransData.TransSOLProTxnsRow row in _IC.SOLCustomProfile.CurrentSOLProfileTxns)
                    {
                        transRowInCP = _runCompIn.Transcript.NewTranscriptRow();

                        transRowInCP.ModNo = row.ModNo;
                        // The profile transaction number becomes the transcript TxnNo.
                        transRowInCP.TxnNo = row.ProfileTxnNo;
                        transRowInCP.Added = 0;
                        // The code depends only on the sign: a positive amount gives 840, zero or
                        // negative gives 295.
                        transRowInCP.TranCD = row.ProFileAMT > 0 ? 840 : 295;
                        // Uses the profile's adjusted date when present; otherwise the original
                        // transcript date from SingleModule.SelectedTranscripts, found by ModNo
                        // and TxnNo.
                        transRowInCP.TxnDT = row.IsProFileAdjDTNull()
                            ? DataUtil.DateTimeToIntDate(_IC.SingleModule.SelectedTranscripts.FindByModNoTxnNo(row.ModNo, row.TxnNo).TransDate)
                            : DataUtil.DateTimeToIntDate(row.ProFileAdjDT);
                        transRowInCP.TxnAMT = row.ProFileAMT;
                        transRowInCP.Excluded = 0;
                        // AdjDT follows the same choice, so both dates are equal for every
                        // generated row.
                        transRowInCP.AdjDT = row.IsProFileAdjDTNull()
                            ? DataUtil.DateTimeToIntDate(_IC.SingleModule.SelectedTranscripts.FindByModNoTxnNo(row.ModNo, row.TxnNo).TransDate)
                            : DataUtil.DateTimeToIntDate(row.ProFileAdjDT);
                        // A missing suspension date is sent as 0.
                        transRowInCP.SuspDT = row.IsProFileSuspDTNull() ? 0 : DataUtil.DateTimeToIntDate(row.ProFileSuspDT);
                        transRowInCP.CancelTxnNo = 0;
                        transRowInCP.RefNo = 0;
                        // Type follows the amount's sign: 12 for positive, 10 otherwise.
                        transRowInCP.TranType = row.ProFileAMT > 0 ? 12 : 10;
                        transRowInCP.XrefTaxID = "";
                        transRowInCP.XrefYR = 0;
                        transRowInCP.XrefMO = 0;
                        transRowInCP.XrefTaxType = 0;
                        transRowInCP.XrefModDesc = "";
                        transRowInCP.XrefTxnNo = 0;
                        transRowInCP.ExcludeCD = 0;
                        transRowInCP.ReduceGATT = 0;
                        // SuspCD is fixed to 100 for every generated row.
                        transRowInCP.SuspCD = 100;
                        transRowInCP.StatExpDT = 0;
                        transRowInCP.Comment = "";
                        transRowInCP.AbbrComment = "";
                        transRowInCP.DataSrce = 0;
                        transRowInCP.SOLStartDT = 0;
                        transRowInCP.SOLStartAMT = 0;
                        transRowInCP.IRSSOL = 0;
                        transRowInCP.SOLComment = "";
                        transRowInCP.PaymentRefund = 0;

                        // The same clamp as the other paths, in case a conversion gives a negative
                        // value.
                        if (transRowInCP.AdjDT < 0) transRowInCP.AdjDT = 0;
                        if (transRowInCP.SuspDT < 0) transRowInCP.SuspDT = 0;
                        if (transRowInCP.TxnDT < 0) transRowInCP.TxnDT = 0;

                        _runCompIn.Transcript.AddTranscriptRow(transRowInCP);
                    }

                    #endregion Module Transcript Setup and Import

                    #region Decicion and Interest Table Setup and Import

                    RunCompsIn.IntTblsRow inTblsRow;

                    // Starts at 1 and is replaced by the decision row's JurCD, which then goes on
                    // every rate row, unlike the other paths, which use JurisdictionCode.
                    int jurCode = 1;
                    // Writes the module's table into the IntNo property, so IntNo keeps this value
                    // after the run.
                    IntNo = mrowCP.IntNo;
                    RunCompsIn.DecRateRow drowinCP;

                    // Same 100000 split as the single-module path.
                    if (IntNo >= 100000)
                    {
                        var drrow = _ind.CustInt.DecIntTbls.FindByIntNo(IntNo);

                        if (drrow == null)
                        {
                            return 202;
                        }

                        drowinCP = _runCompIn.DecRate.NewDecRateRow();
                        drowinCP.JurCD = drrow.JurCD;
                        drowinCP.IntNo = drrow.IntNo;
                        drowinCP.SpecCDs = drrow.SpecCDs;
                        drowinCP.HdrLCU = drrow.HdrLCU;
                        drowinCP.HdrGATT = drrow.HdrGATT;

                        _runCompIn.DecRate.AddDecRateRow(drowinCP);

                        // Keeps the custom table's own jurisdiction for the rate rows below.
                        jurCode = drrow.JurCD;
                    }
                    else
                    {
                        var drrow = _ind.JurInt.DecIntTbls.FindByIntNo(IntNo);

                        if (drrow == null)
                        {
                            return 202;
                        }

                        drowinCP = _runCompIn.DecRate.NewDecRateRow();
                        drowinCP.JurCD = drrow.JurCD;
                        drowinCP.IntNo = drrow.IntNo;
                        drowinCP.SpecCDs = drrow.SpecCDs;
                        drowinCP.HdrLCU = drrow.HdrLCU;
                        drowinCP.HdrGATT = drrow.HdrGATT;

                        _runCompIn.DecRate.AddDecRateRow(drowinCP);

                        jurCode = drrow.JurCD;
                    }

                    // Rates come from the same source as the decision row.
                    if (IntNo >= 100000)
                    {
                        DataRow[] rows = _ind.CustInt.InterestTbls.Select("IntNo = " + IntNo, "", DataViewRowState.CurrentRows);

                        foreach (DataRow dr in rows)
                        {
                            CustInt.InterestTblsRow intTblsRow = (CustInt.InterestTblsRow)dr;

                            inTblsRow = _runCompIn.IntTbls.NewIntTblsRow();
                            // Uses the decision row's jurisdiction.
                            inTblsRow.JurCD = jurCode;
                            inTblsRow.IntNo = intTblsRow.IntNo;
                            inTblsRow.BegDate = intTblsRow.BegDate;
                            inTblsRow.EndDate = intTblsRow.EndDate;
                            inTblsRow.Est = intTblsRow.Est;
                            inTblsRow.RUnder = intTblsRow.RUnder;
                            inTblsRow.RLCU = intTblsRow.RLCU;
                            inTblsRow.ROver = intTblsRow.ROver;
                            inTblsRow.RGATT = intTblsRow.RGATT;
                            inTblsRow.CompCD = intTblsRow.CompCD;
                            inTblsRow.DaysCD = intTblsRow.DaysCD;
                            inTblsRow.CompOP = intTblsRow.CompOP;

                            _runCompIn.IntTbls.AddIntTblsRow(inTblsRow);
                        }
                    }
                    else
                    {
                        DataRow[] rows = _ind.JurInt.InterestTbls.Select("IntNo = " + IntNo, "", DataViewRowState.CurrentRows);

                        foreach (DataRow dr in rows)
                        {
                            JurInt.InterestTblsRow intTblsRow = (JurInt.InterestTblsRow)dr;

                            inTblsRow = _runCompIn.IntTbls.NewIntTblsRow();
                            inTblsRow.JurCD = jurCode;
                            inTblsRow.IntNo = intTblsRow.IntNo;
                            inTblsRow.BegDate = intTblsRow.BegDate;
                            inTblsRow.EndDate = intTblsRow.EndDate;
                            inTblsRow.Est = intTblsRow.Est;
                            inTblsRow.RUnder = intTblsRow.RUnder;
                            inTblsRow.RLCU = intTblsRow.RLCU;
                            inTblsRow.ROver = intTblsRow.ROver;
                            inTblsRow.RGATT = intTblsRow.RGATT;
                            inTblsRow.CompCD = intTblsRow.CompCD;
                            inTblsRow.DaysCD = intTblsRow.DaysCD;
                            inTblsRow.CompOP = intTblsRow.CompOP;

                            _runCompIn.IntTbls.AddIntTblsRow(inTblsRow);
                        }
                    }

                    #endregion Decicion and Interest Table Setup and Import

                    break;

                #region CalcTypes.QuickFactor, CalcTypes.DumpFiles

                // Both types build one synthetic module from the properties. QuickFactor uses
                // fixed identity values and a single generated transaction, and DumpFiles copies
                // the identity of the module named by ModNo.
                case CalcTypes.QuickFactor:
                case CalcTypes.DumpFiles:

                    // Stays null for QuickFactor; the conditionals below read it only when the
                    // type is DumpFiles.
                    dsModule.ModuleRow dumprow = null;
                    // Only DumpFiles needs a real module row.
                    if (CalcType == CalcTypes.DumpFiles)
                    {
                        dumprow = _IC.DMIModule.Module.FindByModNo(modno);

                        // DumpFiles returns 201 when ModNo is not in the shared module table.
                        if (dumprow == null)
                        {
                            return 201;
                        }
                    }

                    #region Module Summary Setup and Import

                    // One summary row, filled from the module row for DumpFiles and from fixed
                    // values for QuickFactor.
                    RunCompsIn.ModSummRow thirdmsrowin = _runCompIn.ModSumm.NewModSummRow();
                    // QuickFactor uses ModNo 1, TaxType 2, ModStatus 3, TCList 1 and a fixed IDNo,
                    // with the tax period from the properties; DumpFiles copies the module row.
                    thirdmsrowin.ModNo = (CalcType == CalcTypes.DumpFiles ? dumprow.ModNo : 1);
                    thirdmsrowin.TaxType = (CalcType == CalcTypes.DumpFiles ? dumprow.TaxType : 2);
                    thirdmsrowin.TaxYear = (CalcType == CalcTypes.DumpFiles ? dumprow.TaxYear : taxyear);
                    thirdmsrowin.TaxMonth = (CalcType == CalcTypes.DumpFiles ? dumprow.TaxMonth : taxmonth);
                    thirdmsrowin.ModStatus = (CalcType == CalcTypes.DumpFiles ? dumprow.ModStatus : 3);
                    thirdmsrowin.JurCD = (CalcType == CalcTypes.DumpFiles ? dumprow.JurCD : _jurCD);
                    thirdmsrowin.IDNo = (CalcType == CalcTypes.DumpFiles ? dumprow.IDNo : "99-9999999");
                    // Both types use the IntNo property; CheckInput already ensured it exists in a
                    // decision table.
                    thirdmsrowin.IntNo = IntNo;
                    thirdmsrowin.TCList = (CalcType == CalcTypes.DumpFiles ? dumprow.TCList : 1);

                    _runCompIn.ModSumm.AddModSummRow(thirdmsrowin);

                    #endregion Module Summary Setup and Import

                    #region Module Detail Setup and Import

                    // Detail values come from the properties, not the module row, even for
                    // DumpFiles, and do not pass through VerifyGattAndLCU.
                    RunCompsIn.ModDetailRow thirdmdrowin = _runCompIn.ModDetail.NewModDetailRow();
                    thirdmdrowin.ModNo = (CalcType == CalcTypes.DumpFiles ? dumprow.ModNo : 1);
                    // Boolean properties become 1 or 0.
                    thirdmdrowin.GattOn = GattOn ? 1 : 0;
                    thirdmdrowin.GattDT = DataUtil.DateTimeToIntDate(GattDate);
                    thirdmdrowin.GattAmount = GattAmount;
                    thirdmdrowin.HotOn = HotOn ? 1 : 0;
                    thirdmdrowin.HotDT = DataUtil.DateTimeToIntDate(HotDate);
                    thirdmdrowin.HotAmount = HotAmount;
                    thirdmdrowin.GattMeth = GattMeth;
                    thirdmdrowin.HotMeth = HotMeth;
                    // Reset is sent only when both HotOn and HotReset are true.
                    thirdmdrowin.ResetHot = (HotOn && HotReset) ? 1 : 0;
                    // A HotDate2 before 19980101, including the unset default, goes to the engine
                    // as 99991231.
                    thirdmdrowin.Hot2DT = (DataUtil.DateTimeToIntDate(HotDate2) < 19980101 ? 99991231 : DataUtil.DateTimeToIntDate(HotDate2));
                    thirdmdrowin.NetOverDT = 19540101;
                    thirdmdrowin.NetUnderDT = 19540101;
                    thirdmdrowin.DNetSu = 19540101;
                    // Other date converted to an integer date.
                    thirdmdrowin.OtherDT = DataUtil.DateTimeToIntDate(OtherDate);

                    _runCompIn.ModDetail.AddModDetailRow(thirdmdrowin);

                    #endregion Module Detail Setup and Import

                    #region Current Analysis Table Setup and Import

                    // QuickFactor uses fixed identifier text and ModNo 1; DumpFiles uses the
                    // client number and ModNo.
                    RunCompsIn.CurrAnalRow cagrowin2 = _runCompIn.CurrAnal.NewCurrAnalRow();
                    // The client number is sent only for DumpFiles.
                    cagrowin2.Identifier = (CalcType == CalcTypes.DumpFiles ? ((ClientNumber).ToString()) : "12345678");
                    cagrowin2.ModNo = (CalcType == CalcTypes.DumpFiles ? modno : 1);

                    _runCompIn.CurrAnal.AddCurrAnalRow(cagrowin2);

                    #endregion Current Analysis Table Setup and Import

                    #region Module Transcript Setup and Import

                    RunCompsIn.TranscriptRow trmsrowin2;

                    // QuickFactor builds a single transaction on StartDate for Amount; slot 14
                    // already holds EndDate as the run-to date.
                    if (CalcType == CalcTypes.QuickFactor)
                    {
                        trmsrowin2 = _runCompIn.Transcript.NewTranscriptRow();
                        trmsrowin2.ModNo = 1;
                        trmsrowin2.TxnNo = 1;
                        trmsrowin2.Added = 0;
                        // Code by sign: positive amounts use 5000, others 5010, and since
                        // CheckInput rejects 0, 5010 means a negative amount.
                        trmsrowin2.TranCD = (Amount > 0 ? 5000 : 5010);
                        // Transaction date from StartDate, the day LoadResults later uses as the
                        // lower bound of the factor period.
                        trmsrowin2.TxnDT = DataUtil.DateTimeToIntDate(StartDate);
                        trmsrowin2.TxnAMT = Amount;
                        trmsrowin2.Excluded = 0;
                        trmsrowin2.AdjDT = 0;
                        trmsrowin2.SuspDT = 0;
                        trmsrowin2.CancelTxnNo = 0;
                        trmsrowin2.RefNo = 0;
                        trmsrowin2.TranType = 10;
                        trmsrowin2.XrefTaxID = "";
                        trmsrowin2.XrefYR = 0;
                        trmsrowin2.XrefMO = 0;
                        trmsrowin2.XrefTaxType = 0;
                        trmsrowin2.XrefModDesc = "";
                        trmsrowin2.XrefTxnNo = 0;
                        trmsrowin2.ExcludeCD = 0;
                        trmsrowin2.ReduceGATT = 0;
                        trmsrowin2.SuspCD = 100;
                        trmsrowin2.StatExpDT = 0;
                        trmsrowin2.Comment = "";
                        trmsrowin2.AbbrComment = "";
                        trmsrowin2.DataSrce = 0;
                        trmsrowin2.SOLStartDT = 0;
                        trmsrowin2.SOLStartAMT = 0;
                        trmsrowin2.IRSSOL = 0;
                        trmsrowin2.SOLComment = "";
                        trmsrowin2.PaymentRefund = 0;

                        _runCompIn.Transcript.AddTranscriptRow(trmsrowin2);
                    }
                    else
                    {
                        MessageBox.Show("What do we dump here for Transcript?");
                    }

                    #endregion Module Transcript Setup and Import

                    #region Decicion and Interest Table Setup and Import

                    // Same decision and rate copy as the single-module path, except that the rate
                    // rows take JurCD from the decision row.
                    RunCompsIn.DecRateRow trowin2;
                    RunCompsIn.IntTblsRow inTblsRow2;

                    // Starts at 1 and takes the decision row's JurCD below.
                    int jc = 1;

                    // Numbers of 100000 or more are looked up in the custom tables; 202 when
                    // missing.
                    if (IntNo >= 100000)
                    {
                        CustInt.DecIntTblsRow trrow = _ind.CustInt.DecIntTbls.FindByIntNo(IntNo);

                        if (trrow == null)
                        {
                            return 202;
                        }

                        trowin2 = _runCompIn.DecRate.NewDecRateRow();
                        trowin2.JurCD = trrow.JurCD;
                        trowin2.IntNo = trrow.IntNo;
                        trowin2.SpecCDs = trrow.SpecCDs;
                        trowin2.HdrLCU = trrow.HdrLCU;
                        trowin2.HdrGATT = trrow.HdrGATT;

                        _runCompIn.DecRate.AddDecRateRow(trowin2);

                        // Keeps the custom table's jurisdiction for the summary and rate rows.
                        jc = trrow.JurCD;
                    }
                    else
                    {
                        JurInt.DecIntTblsRow trrow = _ind.JurInt.DecIntTbls.FindByIntNo(IntNo);

                        if (trrow == null)
                        {
                            return 202;
                        }

                        trowin2 = _runCompIn.DecRate.NewDecRateRow();
                        trowin2.JurCD = trrow.JurCD;
                        trowin2.IntNo = trrow.IntNo;
                        trowin2.SpecCDs = trrow.SpecCDs;
                        trowin2.HdrLCU = trrow.HdrLCU;
                        trowin2.HdrGATT = trrow.HdrGATT;

                        _runCompIn.DecRate.AddDecRateRow(trowin2);

                        jc = trrow.JurCD;
                    }

                    // For QuickFactor the summary row built above with JurisdictionCode is updated
                    // to the decision table's jurisdiction; DumpFiles keeps the module's.
                    if (CalcType == CalcTypes.QuickFactor)
                    {
                        // ModNo 1 exists because the QuickFactor summary row above was given that
                        // number.
                        _runCompIn.ModSumm.FindByModNo(1).JurCD = jc;
                    }

                    // Rate rows come from the same source as the decision row.
                    if (IntNo >= 100000)
                    {
                        DataRow[] rows = _ind.CustInt.InterestTbls.Select("IntNo = " + IntNo, "", DataViewRowState.CurrentRows);

                        foreach (DataRow dr in rows)
                        {
                            CustInt.InterestTblsRow intTblsRow = (CustInt.InterestTblsRow)dr;

                            inTblsRow2 = _runCompIn.IntTbls.NewIntTblsRow();
                            // JurCD from the decision row, as in the CustomProfile path.
                            inTblsRow2.JurCD = jc;
                            inTblsRow2.IntNo = intTblsRow.IntNo;
                            inTblsRow2.BegDate = intTblsRow.BegDate;
                            inTblsRow2.EndDate = intTblsRow.EndDate;
                            inTblsRow2.Est = intTblsRow.Est;
                            inTblsRow2.RUnder = intTblsRow.RUnder;
                            inTblsRow2.RLCU = intTblsRow.RLCU;
                            inTblsRow2.ROver = intTblsRow.ROver;
                            inTblsRow2.RGATT = intTblsRow.RGATT;
                            inTblsRow2.CompCD = intTblsRow.CompCD;
                            inTblsRow2.DaysCD = intTblsRow.DaysCD;
                            inTblsRow2.CompOP = intTblsRow.CompOP;

                            _runCompIn.IntTbls.AddIntTblsRow(inTblsRow2);
                        }
                    }
                    else
                    {
                        DataRow[] rows = _ind.JurInt.InterestTbls.Select("IntNo = " + IntNo, "", DataViewRowState.CurrentRows);

                        foreach (DataRow dr in rows)
                        {
                            JurInt.InterestTblsRow intTblsRow = (JurInt.InterestTblsRow)dr;

                            inTblsRow2 = _runCompIn.IntTbls.NewIntTblsRow();
                            inTblsRow2.JurCD = jc;
                            inTblsRow2.IntNo = intTblsRow.IntNo;
                            inTblsRow2.BegDate = intTblsRow.BegDate;
                            inTblsRow2.EndDate = intTblsRow.EndDate;
                            inTblsRow2.Est = intTblsRow.Est;
                            inTblsRow2.RUnder = intTblsRow.RUnder;
                            inTblsRow2.RLCU = intTblsRow.RLCU;
                            inTblsRow2.ROver = intTblsRow.ROver;
                            inTblsRow2.RGATT = intTblsRow.RGATT;
                            inTblsRow2.CompCD = intTblsRow.CompCD;
                            inTblsRow2.DaysCD = intTblsRow.DaysCD;
                            inTblsRow2.CompOP = intTblsRow.CompOP;

                            _runCompIn.IntTbls.AddIntTblsRow(inTblsRow2);
                        }
                    }

                    #endregion Decicion and Interest Table Setup and Import

                    break;

                #endregion CalcTypes.QuickFactor, CalcTypes.DumpFiles

                #region CalcTypes.MainAnaly, CalcTypes.ComparisonSystem, CalcTypes.StatuteOfLimitations

                // Multi-module types build one set of module rows for each NetMods entry belonging
                // to the client. StatuteOfLimitations reads its modules, transcripts and module
                // list from the SOL tables, the others from the shared data. Interest tables are
                // added once each after all modules.
                case CalcTypes.MainAnaly:
                case CalcTypes.ComparisonSystem:
                case CalcTypes.StatuteOfLimitations:

                    #region Modules - Statute Of Limitations

                    // StatuteOfLimitations uses TmpRsMods as the module list; the others use the
                    // singleton's NetMods.
                    if (CalcType == CalcTypes.StatuteOfLimitations)
                    {
                        foreach (DataRow dr in _tmprsmods.Rows)
                        {
                            dsLocalRW.NetModsRow row = (dsLocalRW.NetModsRow) dr;

                            // Only modules whose Identifier equals ClientNumber join the analysis,
                            // in table order.
                            if (row.Identifier == ClientNumber)
                            {
                                var currentrowin = _runCompIn.CurrAnal.NewCurrAnalRow();
                                currentrowin.Identifier = (row.Identifier).ToString();
                                currentrowin.ModNo = row.ModNo;

                                _runCompIn.CurrAnal.AddCurrAnalRow(currentrowin);
                            }
                        }
                    }
                    else
                    {
                        // MainAnaly and ComparisonSystem take the client's modules from the
                        // singleton's NetMods.
                        foreach (DataRow dr in _ind.INLocalRW.NetMods.Rows)
                        {
                            dsLocalRW.NetModsRow row = (dsLocalRW.NetModsRow) dr;

                            if (row.Identifier == ClientNumber)
                            {
                                var currentrowin = _runCompIn.CurrAnal.NewCurrAnalRow();
                                currentrowin.Identifier = (row.Identifier).ToString();
                                currentrowin.ModNo = row.ModNo;

                                _runCompIn.CurrAnal.AddCurrAnalRow(currentrowin);
                            }
                        }
                    }

                    #endregion Modules - Statute Of Limitations

                    // Collects each distinct IntNo once, so shared tables are copied once: modules
                    // using 7, 7 and 100003 give the list 7, 100003.
                    var intno2 = new ArrayList();

                    // One pass per current-analysis row; a module missing from its source table
                    // returns 201 and leaves the rows added so far in place.
                    foreach (RunCompsIn.CurrAnalRow currentrow in _runCompIn.CurrAnal.Rows)
                    {
                        if (CalcType == CalcTypes.StatuteOfLimitations)
                        {
                            // Reads the SOL module copy, not the shared module table.
                            mrow = SOLModule.FindByModNo(currentrow.ModNo);

                            if (mrow == null)
                            {
                                return 201;
                            }

                            #region Module Summary Setup and Import

                            // The summary copies the module's identity unchanged; only the non-SOL
                            // path adjusts ModStatus.
                            secondmsrowin = _runCompIn.ModSumm.NewModSummRow();
                            secondmsrowin.ModNo = mrow.ModNo;
                            secondmsrowin.TaxType = mrow.TaxType;
                            secondmsrowin.TaxYear = mrow.TaxYear;
                            secondmsrowin.TaxMonth = mrow.TaxMonth;
                            secondmsrowin.ModStatus = mrow.ModStatus;
                            secondmsrowin.JurCD = mrow.JurCD;
                            secondmsrowin.IDNo = mrow.IDNo;
                            secondmsrowin.IntNo = mrow.IntNo;
                            secondmsrowin.TCList = mrow.TCList;

                            _runCompIn.ModSumm.AddModSummRow(secondmsrowin);

                            // Only new table numbers are added, keeping intno2 free of duplicates.
                            if (!intno2.Contains(mrow.IntNo))
                            {
                                intno2.Add(mrow.IntNo);
                            }

                            #endregion Module Summary Setup and Import

                            #region Module Detail Setup and Import

                            // Same detail mapping as the single-module path, with GattOn and HotOn
                            // filtered by VerifyGattAndLCU.
                            secondmdrowin = _runCompIn.ModDetail.NewModDetailRow();
                            secondmdrowin.ModNo = mrow.ModNo;
                            secondmdrowin.GattOn = VerifyGattAndLCU(mrow, ModChk.GATT);
                            secondmdrowin.GattDT = mrow.GattDT;
                            secondmdrowin.GattAmount = mrow.GattAmount;
                            secondmdrowin.HotOn = VerifyGattAndLCU(mrow, ModChk.LCU);
                            secondmdrowin.HotDT = mrow.HotDT;
                            secondmdrowin.HotAmount = mrow.HotAmount;
                            secondmdrowin.GattMeth = mrow.GattMeth;
                            secondmdrowin.HotMeth = mrow.HotMeth;
                            secondmdrowin.ResetHot = mrow.ResetHot;
                            secondmdrowin.Hot2DT = mrow.Hot2DT;
                            secondmdrowin.NetOverDT = mrow.NetOverDT;
                            secondmdrowin.NetUnderDT = mrow.NetUnderDT;
                            secondmdrowin.DNetSu = 19540101;
                            secondmdrowin.OtherDT = mrow.OtherDT;

                            _runCompIn.ModDetail.AddModDetailRow(secondmdrowin);

                            #endregion Module Detail Setup and Import

                            #region Module Transcript Setup and Import

                            // Transcript rows come from SOLTranscript rather than the shared
                            // transcript table.
                            transrows = SOLTranscript.Select("ModNo = " + currentrow.ModNo, "", DataViewRowState.CurrentRows);

                            foreach (DataRow dr in transrows)
                            {
                                dsModule.TranscriptRow transrow = (dsModule.TranscriptRow) dr;

                                transrowin = _runCompIn.Transcript.NewTranscriptRow();
                                transrowin.ModNo = currentrow.ModNo;
                                transrowin.TxnNo = transrow.TxnNo;
                                transrowin.Added = transrow.Added;
                                transrowin.TranCD = transrow.TranCD;
                                transrowin.TxnDT = transrow.TxnDT;
                                transrowin.TxnAMT = transrow.TxnAMT;
                                transrowin.Excluded = transrow.Excluded;
                                transrowin.AdjDT = transrow.AdjDT;
                                transrowin.SuspDT = transrow.SuspDT;
                                transrowin.CancelTxnNo = transrow.CancelTxnNo;
                                transrowin.RefNo = transrow.RefNo;
                                transrowin.TranType = transrow.TranType;
                                transrowin.XrefTaxID = transrow.XrefTaxID;
                                transrowin.XrefYR = transrow.XrefYR;
                                transrowin.XrefMO = transrow.XrefMO;
                                transrowin.XrefTaxType = transrow.XrefTaxType;
                                transrowin.XrefModDesc = transrow.XrefModDesc;
                                transrowin.XrefTxnNo = transrow.XrefTxnNo;
                                transrowin.ExcludeCD = transrow.ExcludeCD;
                                transrowin.ReduceGATT = transrow.ReduceGATT;
                                transrowin.SuspCD = transrow.SuspCD;
                                transrowin.StatExpDT = transrow.StatExpDT;
                                transrowin.Comment = transrow.Comment;
                                transrowin.AbbrComment = transrow.AbbrComment;
                                transrowin.DataSrce = transrow.DataSrce;
                                transrowin.SOLStartDT = transrow.SOLStartDT;
                                transrowin.SOLStartAMT = transrow.SOLStartAMT;
                                transrowin.IRSSOL = transrow.IRSSOL;
                                transrowin.SOLComment = transrow.SOLComment;
                                transrowin.PaymentRefund = transrow.PaymentRefund;

                                if (transrowin.AdjDT < 0) transrowin.AdjDT = 0;
                                if (transrowin.SuspDT < 0) transrowin.SuspDT = 0;
                                if (transrowin.TxnDT < 0) transrowin.TxnDT = 0;

                                _runCompIn.Transcript.AddTranscriptRow(transrowin);
                            }

                            #endregion Module Transcript Setup and Import

                            #region SOL Profile Tables Setup and Import

                            // SOL profile transactions and extensions are still read from the
                            // shared module data set, not from SOL tables.
                            DataRow[] solrows = _IC.DMIModule.SOLProfileTxns.Select("ModNo = " + currentrow.ModNo, "", DataViewRowState.CurrentRows);

                            foreach (DataRow dr in solrows)
                            {
                                dsModule.SOLProfileTxnsRow row = (dsModule.SOLProfileTxnsRow)dr;

                                RunCompsIn.SOLProfileTxnsRow solRowIn = _runCompIn.SOLProfileTxns.NewSOLProfileTxnsRow();

                                solRowIn.ModNo = row.ModNo;
                                solRowIn.TxnNo = row.TxnNo;
                                solRowIn.ProfileTxnNo = row.ProfileTxnNo;
                                solRowIn.ProfileAMT = row.ProfileAMT;
                                solRowIn.ProfileSuspDT = row.ProfileSuspDT;
                                solRowIn.ProfileAdjDT = row.ProfileAdjDT;

                                _runCompIn.SOLProfileTxns.AddSOLProfileTxnsRow(solRowIn);
                            }

                            // Profile extension rows are copied for the same module.
                            DataRow[] solrows2 = _IC.DMIModule.SOLProfileExt.Select("ModNo = " + currentrow.ModNo, "", DataViewRowState.CurrentRows);

                            foreach (DataRow dr in solrows2)
                            {
                                dsModule.SOLProfileExtRow row = (dsModule.SOLProfileExtRow)dr;

                                RunCompsIn.SOLProfileExtRow solRowIn = _runCompIn.SOLProfileExt.NewSOLProfileExtRow();

                                solRowIn.ModNo = row.ModNo;
                                solRowIn.TxnNo = row.TxnNo;
                                solRowIn.SPGATTAMT = row.SPGATTAMT;
                                solRowIn.SPStatusCD = row.SPStatusCD;
                                solRowIn.SPEndDT = row.SPEndDT;

                                _runCompIn.SOLProfileExt.AddSOLProfileExtRow(solRowIn);
                            }

                            #endregion SOL Profile Tables Setup and Import
                        }
                        else
                        {
                            // MainAnaly and ComparisonSystem read the shared module table.
                            mrow = _IC.DMIModule.Module.FindByModNo(currentrow.ModNo);

                            if (mrow == null)
                            {
                                return 201;
                            }

                            #region Module Summary Setup and Import

                            secondmsrowin = _runCompIn.ModSumm.NewModSummRow();
                            secondmsrowin.ModNo = mrow.ModNo;
                            secondmsrowin.TaxType = mrow.TaxType;
                            secondmsrowin.TaxYear = mrow.TaxYear;
                            secondmsrowin.TaxMonth = mrow.TaxMonth;

                            // SPECIAL DATA LOAD FOR SOL/IRA NETTING ANALYSIS
                            if (_IC.MultiModuleProcessing.NettingOn)
                            {
                                // Applied only when _IC.MultiModuleProcessing.NettingOn is true, a
                                // separate flag from this class's NettingOn: a module with TxnSOL
                                // 1 and status 2 is sent as status 102.
                                if (mrow.TxnSOL == 1)
                                    secondmsrowin.ModStatus = mrow.ModStatus + 100;
                                else
                                    secondmsrowin.ModStatus = mrow.ModStatus;
                            }
                            else
                            {
                                secondmsrowin.ModStatus = mrow.ModStatus;
                            }

                            secondmsrowin.JurCD = mrow.JurCD;
                            secondmsrowin.IDNo = mrow.IDNo;
                            secondmsrowin.IntNo = mrow.IntNo;
                            secondmsrowin.TCList = mrow.TCList;

                            _runCompIn.ModSumm.AddModSummRow(secondmsrowin);

                            // Records each interest table only the first time it appears.
                            if (!intno2.Contains(mrow.IntNo))
                            {
                                intno2.Add(mrow.IntNo);
                            }

                            #endregion Module Summary Setup and Import

                            #region Module Detail Setup and Import

                            secondmdrowin = _runCompIn.ModDetail.NewModDetailRow();
                            secondmdrowin.ModNo = mrow.ModNo;
                            secondmdrowin.GattOn = VerifyGattAndLCU(mrow, ModChk.GATT);
                            secondmdrowin.GattDT = mrow.GattDT;
                            secondmdrowin.GattAmount = mrow.GattAmount;
                            secondmdrowin.HotOn = VerifyGattAndLCU(mrow, ModChk.LCU);
                            secondmdrowin.HotDT = mrow.HotDT;
                            secondmdrowin.HotAmount = mrow.HotAmount;
                            secondmdrowin.GattMeth = mrow.GattMeth;
                            secondmdrowin.HotMeth = mrow.HotMeth;
                            secondmdrowin.ResetHot = mrow.ResetHot;
                            secondmdrowin.Hot2DT = mrow.Hot2DT;
                            secondmdrowin.NetOverDT = mrow.NetOverDT;
                            secondmdrowin.NetUnderDT = mrow.NetUnderDT;
                            secondmdrowin.DNetSu = 19540101;
                            secondmdrowin.OtherDT = mrow.OtherDT;

                            _runCompIn.ModDetail.AddModDetailRow(secondmdrowin);

                            #endregion Module Detail Setup and Import

                            #region Module Transcript Setup and Import

                            // Transcripts come from the shared module data set for the non-SOL
                            // path.
                            transrows = _IC.DMIModule.Transcript.Select("ModNo = " + currentrow.ModNo, "", DataViewRowState.CurrentRows);

                            foreach (DataRow dr in transrows)
                            {
                                dsModule.TranscriptRow transrow = (dsModule.TranscriptRow) dr;

                                transrowin = _runCompIn.Transcript.NewTranscriptRow();
                                transrowin.ModNo = currentrow.ModNo;
                                transrowin.TxnNo = transrow.TxnNo;
                                transrowin.Added = transrow.Added;
                                transrowin.TranCD = transrow.TranCD;
                                transrowin.TxnDT = transrow.TxnDT;
                                transrowin.TxnAMT = transrow.TxnAMT;
                                transrowin.Excluded = transrow.Excluded;
                                transrowin.AdjDT = transrow.AdjDT;
                                transrowin.SuspDT = transrow.SuspDT;
                                transrowin.CancelTxnNo = transrow.CancelTxnNo;
                                transrowin.RefNo = transrow.RefNo;
                                transrowin.TranType = transrow.TranType;
                                transrowin.XrefTaxID = transrow.XrefTaxID;
                                transrowin.XrefYR = transrow.XrefYR;
                                transrowin.XrefMO = transrow.XrefMO;
                                transrowin.XrefTaxType = transrow.XrefTaxType;
                                transrowin.XrefModDesc = transrow.XrefModDesc;
                                transrowin.XrefTxnNo = transrow.XrefTxnNo;
                                transrowin.ExcludeCD = transrow.ExcludeCD;
                                transrowin.ReduceGATT = transrow.ReduceGATT;
                                transrowin.SuspCD = transrow.SuspCD;
                                transrowin.StatExpDT = transrow.StatExpDT;
                                transrowin.Comment = transrow.Comment;
                                transrowin.AbbrComment = transrow.AbbrComment;
                                transrowin.DataSrce = transrow.DataSrce;
                                transrowin.SOLStartDT = transrow.SOLStartDT;
                                transrowin.SOLStartAMT = transrow.SOLStartAMT;
                                transrowin.IRSSOL = transrow.IRSSOL;
                                transrowin.SOLComment = transrow.SOLComment;
                                transrowin.PaymentRefund = transrow.PaymentRefund;

                                if (transrowin.AdjDT < 0) transrowin.AdjDT = 0;
                                if (transrowin.SuspDT < 0) transrowin.SuspDT = 0;
                                if (transrowin.TxnDT < 0) transrowin.TxnDT = 0;

                                _runCompIn.Transcript.AddTranscriptRow(transrowin);
                            }

                            #endregion Module Transcript Setup and Import

                            #region SOL Profile Tables Setup and Import

                            // Profile rows are copied for every module in these runs, whether or
                            // not netting is on.
                            DataRow[] solrows = _IC.DMIModule.SOLProfileTxns.Select("ModNo = " + currentrow.ModNo, "", DataViewRowState.CurrentRows);

                            foreach (DataRow dr in solrows)
                            {
                                dsModule.SOLProfileTxnsRow row = (dsModule.SOLProfileTxnsRow)dr;

                                RunCompsIn.SOLProfileTxnsRow solRowIn = _runCompIn.SOLProfileTxns.NewSOLProfileTxnsRow();

                                solRowIn.ModNo = row.ModNo;
                                solRowIn.TxnNo = row.TxnNo;
                                solRowIn.ProfileTxnNo = row.ProfileTxnNo;
                                solRowIn.ProfileAMT = row.ProfileAMT;
                                solRowIn.ProfileSuspDT = row.ProfileSuspDT;
                                solRowIn.ProfileAdjDT = row.ProfileAdjDT;

                                _runCompIn.SOLProfileTxns.AddSOLProfileTxnsRow(solRowIn);
                            }

                            DataRow[] solrows2 = _IC.DMIModule.SOLProfileExt.Select("ModNo = " + currentrow.ModNo, "", DataViewRowState.CurrentRows);

                            foreach (DataRow dr in solrows2)
                            {
                                dsModule.SOLProfileExtRow row = (dsModule.SOLProfileExtRow) dr;

                                RunCompsIn.SOLProfileExtRow solRowIn = _runCompIn.SOLProfileExt.NewSOLProfileExtRow();

                                solRowIn.ModNo = row.ModNo;
                                solRowIn.TxnNo = row.TxnNo;
                                solRowIn.SPGATTAMT = row.SPGATTAMT;
                                solRowIn.SPStatusCD = row.SPStatusCD;
                                solRowIn.SPEndDT = row.SPEndDT;

                                _runCompIn.SOLProfileExt.AddSOLProfileExtRow(solRowIn);
                            }

                            #endregion SOL Profile Tables Setup and Import
                        }

                        // END SPECIAL CHANGES FOR NET MOD SOL/IRA
                    }

                    #region GET RESTRICTED MOD RANGES TABLE

                    // Adds every restricted range row whose JurCD equals JurisdictionCode, for all
                    // three multi-module types.
                    foreach (DataRow dr in _IC.DMIModule.RestrictedModRng.Select("JurCD = " + JurisdictionCode, "", DataViewRowState.CurrentRows))
                    {
                        dsModule.RestrictedModRngRow row = (dsModule.RestrictedModRngRow) dr;

                        RunCompsIn.RestrictedModRngRow rmrRowIn = _runCompIn.RestrictedModRng.NewRestrictedModRngRow();

                        rmrRowIn.GroupNo = row.GroupNo;
                        rmrRowIn.Tin1 = row.Tin1;
                        rmrRowIn.Type1 = row.Type1;
                        rmrRowIn.StartPer1 = row.StartPer1;
                        rmrRowIn.EndPer1 = row.EndPer1;
                        rmrRowIn.Status1 = row.Status1;
                        rmrRowIn.Tin2 = row.Tin2;
                        rmrRowIn.Type2 = row.Type2;
                        rmrRowIn.StartPer2 = row.StartPer2;
                        rmrRowIn.EndPer2 = row.EndPer2;
                        rmrRowIn.Status2 = row.Status2;
                        rmrRowIn.JurCD = row.JurCD;

                        _runCompIn.RestrictedModRng.AddRestrictedModRngRow(rmrRowIn);
                    }

                    #endregion GET RESTRICTED MOD RANGES TABLE

                    #region Decicion and Interest Table Setup and Import

                    // Each distinct table gets its decision row followed by its rate rows; a
                    // missing decision row returns 202 part-way through.
                    foreach (object j in intno2)
                    {
                        // The list holds boxed IntNo values; the null test ends the loop early if
                        // a null entry is ever met.
                        if (j == null) break;

                        // Convert.ToInt32 unboxes the stored value.
                        intno = Convert.ToInt32(j);

                        // The same 100000 split as the other paths.
                        if (intno >= 100000)
                        {
                            var drrow = _ind.CustInt.DecIntTbls.FindByIntNo(intno);

                            if (drrow == null)
                            {
                                return 202;
                            }

                            drowin = _runCompIn.DecRate.NewDecRateRow();
                            drowin.JurCD = drrow.JurCD;
                            drowin.IntNo = drrow.IntNo;
                            drowin.SpecCDs = drrow.SpecCDs;
                            drowin.HdrLCU = drrow.HdrLCU;
                            drowin.HdrGATT = drrow.HdrGATT;

                            _runCompIn.DecRate.AddDecRateRow(drowin);
                        }
                        else
                        {
                            var drrow = _ind.JurInt.DecIntTbls.FindByIntNo(intno);

                            if (drrow == null)
                            {
                                return 202;
                            }

                            drowin = _runCompIn.DecRate.NewDecRateRow();
                            drowin.JurCD = drrow.JurCD;
                            drowin.IntNo = drrow.IntNo;
                            drowin.SpecCDs = drrow.SpecCDs;
                            drowin.HdrLCU = drrow.HdrLCU;
                            drowin.HdrGATT = drrow.HdrGATT;

                            _runCompIn.DecRate.AddDecRateRow(drowin);
                        }

                        if (intno >= 100000)
                        {
                            DataRow[] rows = _ind.CustInt.InterestTbls.Select("IntNo = " + intno, "", DataViewRowState.CurrentRows);

                            foreach (DataRow dr in rows)
                            {
                                CustInt.InterestTblsRow intTblsRow = (CustInt.InterestTblsRow)dr;

                                inTblsRowin = _runCompIn.IntTbls.NewIntTblsRow();
                                // Rate rows here use JurisdictionCode for every table, whatever
                                // jurisdiction the table's decision row holds.
                                inTblsRowin.JurCD = _jurCD;
                                inTblsRowin.IntNo = intTblsRow.IntNo;
                                inTblsRowin.BegDate = intTblsRow.BegDate;
                                inTblsRowin.EndDate = intTblsRow.EndDate;
                                inTblsRowin.Est = intTblsRow.Est;
                                inTblsRowin.RUnder = intTblsRow.RUnder;
                                inTblsRowin.RLCU = intTblsRow.RLCU;
                                inTblsRowin.ROver = intTblsRow.ROver;
                                inTblsRowin.RGATT = intTblsRow.RGATT;
                                inTblsRowin.CompCD = intTblsRow.CompCD;
                                inTblsRowin.DaysCD = intTblsRow.DaysCD;
                                inTblsRowin.CompOP = intTblsRow.CompOP;

                                _runCompIn.IntTbls.AddIntTblsRow(inTblsRowin);
                            }
                        }
                        else
                        {
                            DataRow[] rows = _ind.JurInt.InterestTbls.Select("IntNo = " + intno, "", DataViewRowState.CurrentRows);

                            foreach (DataRow dr in rows)
                            {
                                JurInt.InterestTblsRow intTblsRow = (JurInt.InterestTblsRow)dr;

                                inTblsRowin = _runCompIn.IntTbls.NewIntTblsRow();
                                inTblsRowin.JurCD = _jurCD;
                                inTblsRowin.IntNo = intTblsRow.IntNo;
                                inTblsRowin.BegDate = intTblsRow.BegDate;
                                inTblsRowin.EndDate = intTblsRow.EndDate;
                                inTblsRowin.Est = intTblsRow.Est;
                                inTblsRowin.RUnder = intTblsRow.RUnder;
                                inTblsRowin.RLCU = intTblsRow.RLCU;
                                inTblsRowin.ROver = intTblsRow.ROver;
                                inTblsRowin.RGATT = intTblsRow.RGATT;
                                inTblsRowin.CompCD = intTblsRow.CompCD;
                                inTblsRowin.DaysCD = intTblsRow.DaysCD;
                                inTblsRowin.CompOP = intTblsRow.CompOP;

                                _runCompIn.IntTbls.AddIntTblsRow(inTblsRowin);
                            }
                        }
                    }

                    #endregion Decicion and Interest Table Setup and Import

                    // The run-method setup below uses RunMethId for these three types.
                    break;
                #endregion CalcTypes.MainAnaly, CalcTypes.ComparisonSystem, CalcTypes.StatuteOfLimitations

                #region CalcTypes.NettingPotential

                // Handles NettingPotential; any other type reaching here adds no modules and then
                // fails the transcript check with 205.
                default:
                    // NettingPotential reads everything from the module data set passed to the
                    // constructor.
                    if (CalcType == CalcTypes.NettingPotential)
                    {
                        // NetMods is taken by name from that data set and cast to the dsLocalRW
                        // row type, so the table there must be of that type.
                        foreach (DataRow dr in _dsDMI.Tables["NetMods"].Rows)
                        {
                            // Only rows whose Identifier equals the client number become
                            // current-analysis rows.
                            dsLocalRW.NetModsRow row = (dsLocalRW.NetModsRow) dr;

                            if (row.Identifier == ClientNumber)
                            {
                                var currentrowin = _runCompIn.CurrAnal.NewCurrAnalRow();
                                currentrowin.Identifier = (row.Identifier).ToString();
                                currentrowin.ModNo = row.ModNo;

                                _runCompIn.CurrAnal.AddCurrAnalRow(currentrowin);
                            }
                        }

                        // intno2 was declared in the earlier switch section; sections share one
                        // scope, so it is given a fresh list here.
                        intno2 = new ArrayList();

                        // Module, detail and transcript rows are built as in the multi-module
                        // path, without the status change or profile tables.
                        foreach (RunCompsIn.CurrAnalRow currentrow in _runCompIn.CurrAnal.Rows)
                        {
                            // Returns 201 when a listed module is missing from the constructor's
                            // module table.
                            mrow = _dsDMI.Module.FindByModNo(currentrow.ModNo);

                            if (mrow == null)
                            {
                                return 201;
                            }

                            #region Module Summary Setup and Import

                            secondmsrowin = _runCompIn.ModSumm.NewModSummRow();
                            secondmsrowin.ModNo = mrow.ModNo;
                            secondmsrowin.TaxType = mrow.TaxType;
                            secondmsrowin.TaxYear = mrow.TaxYear;
                            secondmsrowin.TaxMonth = mrow.TaxMonth;
                            secondmsrowin.ModStatus = mrow.ModStatus;
                            secondmsrowin.JurCD = mrow.JurCD;
                            secondmsrowin.IDNo = mrow.IDNo;
                            secondmsrowin.IntNo = mrow.IntNo;
                            secondmsrowin.TCList = mrow.TCList;

                            _runCompIn.ModSumm.AddModSummRow(secondmsrowin);

                            if (!intno2.Contains(mrow.IntNo))
                            {
                                intno2.Add(mrow.IntNo);
                            }

                            #endregion Module Summary Setup and Import

                            #region Module Detail Setup and Import

                            secondmdrowin = _runCompIn.ModDetail.NewModDetailRow();
                            secondmdrowin.ModNo = mrow.ModNo;
                            secondmdrowin.GattOn = VerifyGattAndLCU(mrow, ModChk.GATT);
                            secondmdrowin.GattDT = mrow.GattDT;
                            secondmdrowin.GattAmount = mrow.GattAmount;
                            secondmdrowin.HotOn = VerifyGattAndLCU(mrow, ModChk.LCU);
                            secondmdrowin.HotDT = mrow.HotDT;
                            secondmdrowin.HotAmount = mrow.HotAmount;
                            secondmdrowin.GattMeth = mrow.GattMeth;
                            secondmdrowin.HotMeth = mrow.HotMeth;
                            secondmdrowin.ResetHot = mrow.ResetHot;
                            secondmdrowin.Hot2DT = mrow.Hot2DT;
                            secondmdrowin.NetOverDT = mrow.NetOverDT;
                            secondmdrowin.NetUnderDT = mrow.NetUnderDT;
                            secondmdrowin.DNetSu = 19540101;
                            secondmdrowin.OtherDT = mrow.OtherDT;

                            _runCompIn.ModDetail.AddModDetailRow(secondmdrowin);

                            #endregion Module Detail Setup and Import

                            #region Module Transcript Setup and Import

                            // Transcripts come from the constructor's data set.
                            transrows = _dsDMI.Transcript.Select("ModNo = " + currentrow.ModNo, "", DataViewRowState.CurrentRows);

                            foreach (DataRow dr in transrows)
                            {
                                dsModule.TranscriptRow transrow = (dsModule.TranscriptRow)dr;

                                transrowin = _runCompIn.Transcript.NewTranscriptRow();
                                transrowin.ModNo = currentrow.ModNo;
                                transrowin.TxnNo = transrow.TxnNo;
                                transrowin.Added = transrow.Added;
                                transrowin.TranCD = transrow.TranCD;
                                transrowin.TxnDT = transrow.TxnDT;
                                transrowin.TxnAMT = transrow.TxnAMT;
                                transrowin.Excluded = transrow.Excluded;
                                transrowin.AdjDT = transrow.AdjDT;
                                transrowin.SuspDT = transrow.SuspDT;
                                transrowin.CancelTxnNo = transrow.CancelTxnNo;
                                transrowin.RefNo = transrow.RefNo;
                                transrowin.TranType = transrow.TranType;
                                transrowin.XrefTaxID = transrow.XrefTaxID;
                                transrowin.XrefYR = transrow.XrefYR;
                                transrowin.XrefMO = transrow.XrefMO;
                                transrowin.XrefTaxType = transrow.XrefTaxType;
                                transrowin.XrefModDesc = transrow.XrefModDesc;
                                transrowin.XrefTxnNo = transrow.XrefTxnNo;
                                transrowin.ExcludeCD = transrow.ExcludeCD;
                                transrowin.ReduceGATT = transrow.ReduceGATT;
                                transrowin.SuspCD = transrow.SuspCD;
                                transrowin.StatExpDT = transrow.StatExpDT;
                                transrowin.Comment = transrow.Comment;
                                transrowin.AbbrComment = transrow.AbbrComment;
                                transrowin.DataSrce = transrow.DataSrce;
                                transrowin.SOLStartDT = transrow.SOLStartDT;
                                transrowin.SOLStartAMT = transrow.SOLStartAMT;
                                transrowin.IRSSOL = transrow.IRSSOL;
                                transrowin.SOLComment = transrow.SOLComment;
                                transrowin.PaymentRefund = transrow.PaymentRefund;

                                if (transrowin.AdjDT < 0) transrowin.AdjDT = 0;
                                if (transrowin.SuspDT < 0) transrowin.SuspDT = 0;
                                if (transrowin.TxnDT < 0) transrowin.TxnDT = 0;

                                _runCompIn.Transcript.AddTranscriptRow(transrowin);
                            }

                            #endregion Module Transcript Setup and Import
                        }

                        #region Decicion and Interest Table Setup and Import

                        // Interest tables are added once each, with JurCD from JurisdictionCode.
                        foreach (object j in intno2)
                        {
                            if (j == null) break;

                            intno = Convert.ToInt32(j);

                            if (intno >= 100000)
                            {
                                var drrow = _ind.CustInt.DecIntTbls.FindByIntNo(intno);

                                if (drrow == null)
                                {
                                    return 202;
                                }

                                drowin = _runCompIn.DecRate.NewDecRateRow();
                                drowin.JurCD = drrow.JurCD;
                                drowin.IntNo = drrow.IntNo;
                                drowin.SpecCDs = drrow.SpecCDs;
                                drowin.HdrLCU = drrow.HdrLCU;
                                drowin.HdrGATT = drrow.HdrGATT;

                                _runCompIn.DecRate.AddDecRateRow(drowin);
                            }
                            else
                            {
                                var drrow = _ind.JurInt.DecIntTbls.FindByIntNo(intno);

                                if (drrow == null)
                                {
                                    return 202;
                                }

                                drowin = _runCompIn.DecRate.NewDecRateRow();
                                drowin.JurCD = drrow.JurCD;
                                drowin.IntNo = drrow.IntNo;
                                drowin.SpecCDs = drrow.SpecCDs;
                                drowin.HdrLCU = drrow.HdrLCU;
                                drowin.HdrGATT = drrow.HdrGATT;

                                _runCompIn.DecRate.AddDecRateRow(drowin);
                            }

                            if (intno >= 100000)
                            {
                                DataRow[] rows = _ind.CustInt.InterestTbls.Select("IntNo = " + intno, "", DataViewRowState.CurrentRows);

                                foreach (DataRow dr in rows)
                                {
                                    CustInt.InterestTblsRow intTblsRow = (CustInt.InterestTblsRow) dr;

                                    inTblsRowin = _runCompIn.IntTbls.NewIntTblsRow();
                                    inTblsRowin.JurCD = _jurCD;
                                    inTblsRowin.IntNo = intTblsRow.IntNo;
                                    inTblsRowin.BegDate = intTblsRow.BegDate;
                                    inTblsRowin.EndDate = intTblsRow.EndDate;
                                    inTblsRowin.Est = intTblsRow.Est;
                                    inTblsRowin.RUnder = intTblsRow.RUnder;
                                    inTblsRowin.RLCU = intTblsRow.RLCU;
                                    inTblsRowin.ROver = intTblsRow.ROver;
                                    inTblsRowin.RGATT = intTblsRow.RGATT;
                                    inTblsRowin.CompCD = intTblsRow.CompCD;
                                    inTblsRowin.DaysCD = intTblsRow.DaysCD;
                                    inTblsRowin.CompOP = intTblsRow.CompOP;

                                    _runCompIn.IntTbls.AddIntTblsRow(inTblsRowin);
                                }
                            }
                            else
                            {
                                DataRow[] rows = _ind.JurInt.InterestTbls.Select("IntNo = " + intno, "", DataViewRowState.CurrentRows);

                                foreach (DataRow dr in rows)
                                {
                                    JurInt.InterestTblsRow intTblsRow = (JurInt.InterestTblsRow) dr;

                                    inTblsRowin = _runCompIn.IntTbls.NewIntTblsRow();
                                    inTblsRowin.JurCD = _jurCD;
                                    inTblsRowin.IntNo = intTblsRow.IntNo;
                                    inTblsRowin.BegDate = intTblsRow.BegDate;
                                    inTblsRowin.EndDate = intTblsRow.EndDate;
                                    inTblsRowin.Est = intTblsRow.Est;
                                    inTblsRowin.RUnder = intTblsRow.RUnder;
                                    inTblsRowin.RLCU = intTblsRow.RLCU;
                                    inTblsRowin.ROver = intTblsRow.ROver;
                                    inTblsRowin.RGATT = intTblsRow.RGATT;
                                    inTblsRowin.CompCD = intTblsRow.CompCD;
                                    inTblsRowin.DaysCD = intTblsRow.DaysCD;
                                    inTblsRowin.CompOP = intTblsRow.CompOP;

                                    _runCompIn.IntTbls.AddIntTblsRow(inTblsRowin);
                                }
                            }
                        }

                        #endregion Decicion and Interest Table Setup and Import

                        #region NetMods Potential Setup

                        // NettingPotential always uses run method 1, whatever RunMethId holds.
                        foreach (DataRow dr in _ind.RumMethods.RunMeths.Select("RMNo=1"))
                        {
                            dsRunMethods.RunMethsRow s = (dsRunMethods.RunMethsRow)dr;

                            // Each matching run-method row becomes one NMRec row numbered 1.
                            _runCompIn.NMRec.AddNMRecRow(1, s.CompMeth, s.CompType, s.Order, s.Bucket, s.Excess, s.SubBuck);

                        }

                        // Slot 15 tells the engine which run method was loaded.
                        intsIn[15] = 1;

                        #endregion NetMods Potential Setup
                    }

                    // Ends the default section; the run-method block below skips NettingPotential.
                    break;
                #endregion CalcTypes.NettingPotential
            }

            #endregion Module Summary, Module Detail and Transcript (of Current Modules in Use) Tables Setup and Import

            #region Run Method Setup

            // FullBreakReport and NettingPotential skip this block; FullBreakReport therefore
            // sends no run-method rows and slot 15 stays 0.
            if (CalcType != CalcTypes.NettingPotential && CalcType != CalcTypes.FullBreakReport)
            {
                // QuickFactor does not use RunMethId.
                if (CalcType == CalcTypes.QuickFactor)
                {
                    // 209 when the jurisdiction definitions table is null or empty.
                    if (_dsJurInt.JurisDef == null || _dsJurInt.JurisDef.Rows.Count == 0)
                    {
                        return 209;
                    }

                    // Overwrites RMNo, and therefore RunMethId, with the default run method for
                    // JurisdictionCode.
                    RMNo = _dsJurInt.JurisDef.FindByJurCD(_jurCD).RMNo;
                }

                // Copies every RunMeths row with this RMNo; none matching adds nothing and raises
                // no error.
                foreach (DataRow dr in _ind.RumMethods.RunMeths.Select("RMNo=" + RMNo))
                {
                    dsRunMethods.RunMethsRow s = (dsRunMethods.RunMethsRow)dr;

                    // NMRec rows carry RMNo and the run method's computation columns in the order
                    // shown.
                    _runCompIn.NMRec.AddNMRecRow(RMNo, s.CompMeth, s.CompType, s.Order, s.Bucket, s.Excess, s.SubBuck);

                }

                // Slot 15 carries the run method number for every type handled here.
                intsIn[15] = RMNo;
            }

            #endregion Run Method Setup

            // Marks every added row as unchanged before the set goes to the engine.
            _runCompIn.AcceptChanges();

            // Returns 205 when no transcript rows were built, except for DumpFiles; CompError
            // shows its default text for this code.
            if (CalcType != CalcTypes.DumpFiles && _runCompIn.Transcript.Rows.Count < 1)
            {
                return 205;
            }

            // Input set complete; RunComps proceeds to the engine.
            return 0;
        }

        #endregion Public Methods
    }
}
