/*
 * Converts two sets of typed DataSet tables, a current set and a new set, into arrays of
 * sequential-layout structs, hands them to a native cdecl function in one call, and reads that
 * function's text reply back into output tables. RunDMIGetData drives the order: Init records
 * section-name and table pairs, PrepareInputStructures fills the private array fields, the
 * IRSGetData step runs for call code 1, the native function runs once, and SetTableRowsCsv splits
 * the returned BSTR text into tab-separated rows. The arrays are instance state that the native
 * call reads, so preparation must run on the same instance just before the call. Each Prep method
 * builds an array one element longer than its table, and the last element keeps default values.
 */
using System;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;
using System.Security;
using System.Data;
using System.Windows.Forms;
using InterestNet;
using IxdaRix;
using DMICustomMessageBox;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Holds the marshalling state for one native call. The struct arrays are filled by
    /// PrepareInputStructures and read by RunDMIGetData, so calls on one instance must not overlap.
    /// Service and TinCnt are plain properties that feed that call.
    /// </summary>
    public class DMIGetDataCSharpToC : IDisposable
    {
        /// <summary>
        /// Set by the first Dispose(bool) call. The guard in Dispose(bool) is its only reader.
        /// </summary>
        private bool disposed = false;

        #region Global Variables
        
        /// <summary>
        /// Set through Service and copied to IRSGetData.ServiceSenter, but only on the call code 1
        /// path of RunDMIGetData.
        /// </summary>
        private string _service;
        /// <summary>
        /// Application singleton taken in the constructor. PrepValCodes reads StaticINData.ValCodes
        /// from it, so the value codes come from this shared object and not from either input
        /// DataSet.
        /// </summary>
        private InterestNetSingleton.IntNetAppObj _ind;
        IntNetCtrls _IC;
        /// <summary>
        /// Passed as the first argument, tin_cnt, of the native call. It stays 0 unless TinCnt is
        /// set first.
        /// </summary>
        private int _tinCnt;
        /// <summary>
        /// PrepareInputStructures clears this at its start and sets it in its catch. RunDMIGetData
        /// checks it right after preparation and returns -1 without calling the native library.
        /// </summary>
        private bool _prepFailed;

        /// <summary>
        /// The CURR arrays are built from the DSInCurr tables and the NEW arrays from the DSInNew
        /// tables. Each array has one element more than its source table has rows. All of them are
        /// replaced on every PrepareInputStructures call that gets that far.
        /// </summary>
        private pmodule[] CURRModule;
        private ptr000000[] CURRTr000000;
        private pmodval[] CURRModval;
        private ptranval[] CURRTranval;
        private pstatus[] CURRStatus;
        private pnotice[] CURRNotice;
        private pmfstat[] CURRMfstat;
        private pabstract[] CURRAbstract;
        private pliability[] CURRLiability;
        private pret11abstr[] CURRRet11abstr;
        private pstatered[] CURRStatered;
        private ptinval[] CURRTinval;
        private ptranproc[] CURRTranproc;
        private ptax_type[] CURRTaxType;
        private ptrancanc[] CURRTrancanc;
        private ptrancode[] CURRTrancode;
        private pcycles[] CURRCycles;
        private pestcorp_calc[] CURREstcorpCalc;
        private pestcorp_other[] CURREstcorpOther;
        private ppenmain[] CURRPenmain;
        private pmodule[] NEWModule;
        private ptr000000[] NEWTr000000;
        private pmodval[] NEWModval;
        private ptranval[] NEWTranval;
        private pstatus[] NEWStatus;
        private pnotice[] NEWNotice;
        private pmfstat[] NEWMfstat;
        private pabstract[] NEWAbstract;
        private pliability[] NEWLiability;
        private pret11abstr[] NEWRet11abstr;
        private pstatered[] NEWStatered;
        private ptinval[] NEWTinval;
        private ptranproc[] NEWTranproc;
        private ptax_type[] NEWTaxType;
        private ptrancanc[] NEWTrancanc;
        private ptrancode[] NEWTrancode;
        private pcycles[] NEWCycles;
        private pestcorp_calc[] NEWEstcorpCalc;
        private pestcorp_other[] NEWEstcorpOther;
        private ppenmain[] NEWPenmain;
        /// <summary>
        /// Built by PrepValCodes from the singleton's ValCodes table and passed as the last array
        /// argument of the native call.
        /// </summary>
        private pvalcodes[] ValCodes;

        /// <summary>
        /// The native function takes the call code, two byte buffers and 41 struct arrays in a
        /// fixed order that must match this declaration exactly. Arrays marked [In] are copied to
        /// unmanaged memory for the call, and nothing is copied back. OutFiles is passed by
        /// reference and receives a BSTR pointer, which RunDMIGetData reads and frees. String
        /// fields inside the structs follow each struct's own layout CharSet, which is Ansi by
        /// default, and not this CharSet.
        /// </summary>
        [DllImport("DMIGetData.dll", EntryPoint = "DMIGetData_func2", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int DMIGetData_func2 (
            [In]int tin_cnt, [In]int callcode, 
            byte[] ret_string_idrs, Byte[] ret_string_cfol,
            [In]pmodule[] CURRModule, [In]ptr000000[] CURRTr000000, [In]pmodval[] CURRModval, [In]ptranval[] CURRTranval,
            [In]pstatus[] CURRStatus, [In]pnotice[] CURRNotice, [In]pmfstat[] CURRMfstat, [In]pabstract[] CURRAbstract,
            [In]pliability[] CURRLiability, [In]pret11abstr[] CURRRet11abstr, [In]pstatered[] CURRStatered,[In]ptinval[] CURRTinval,
            [In]ptranproc[] CURRTranproc, [In]ptax_type[] CURRTaxType, [In]ptrancanc[] CURRTrancanc, [In]ptrancode[] CURRTrancode,
            [In]pcycles[] CURRCycles, [In]pestcorp_calc[] CURREstcorpCalc, [In]pestcorp_other[] CURREstcorpOther, [In]ppenmain[] CURRPenmain,
            [In]pmodule[] NEWModule, [In]ptr000000[] NEWTr000000, [In]pmodval[] NEWModval, [In]ptranval[] NEWTranval,
            [In]pstatus[] NEWStatus, [In]pnotice[] NEWNotice, [In]pmfstat[] NEWMfstat, [In]pabstract[] NEWAbstract, 
            [In]pliability[] NEWLiability, [In]pret11abstr[] NEWRet11abstr, [In]pstatered[] NEWStatered,[In]ptinval[] NEWTinval,
            [In]ptranproc[] NEWTranproc, [In]ptax_type[] NEWTaxType, [In]ptrancanc[] NEWTrancanc, [In]ptrancode[] NEWTrancode,
            [In]pcycles[] NEWCycles, [In]pestcorp_calc[] NEWEstcorpCalc, [In]pestcorp_other[] NEWEstcorpOther, [In]ppenmain[] NEWPenmain,
            [In]pvalcodes[] ValCodes,
            [In, Out]ref IntPtr OutFiles
            );

        #region File Mapiing
        /// <summary>
        /// Init appends twelve MapFileToTable entries on each RunDMIGetData call, and no member
        /// shown clears the list, so it grows with each run on the same instance.
        /// </summary>
        private ArrayList FileNamesCsv = new ArrayList();

        /// <summary>
        /// Pairs a section name, as it appears in the native reply, with the DataTable that Init
        /// links to it.
        /// </summary>
        public class MapFileToTable
        {
            private string _TheFileName;
            private DataTable _TheTable;

            public MapFileToTable(string filename, DataTable table)
            {
                _TheFileName = filename;
                _TheTable = table;
            }

            public string TheFileName
            {
                get { return _TheFileName; }
                set { _TheFileName = value; }
            }

            public DataTable TheTable
            {
                get { return _TheTable; }
                set { _TheTable = value; }
            }
        }
       
        #endregion
        
        // Set the Table Start and End Control Tags
        public string TABLE_START_EXPORT = "@|~";
        /// <summary>
        /// SetTableRowsCsv finds a section by the start tag followed by the table name and CRLF,
        /// and ends it at the end tag followed by the table name. For "module.csv" the opener is
        /// "@|~module.csv\r\n" and the closer is "~@|module.csv". Both fields are public and
        /// writable, so changing them before a run changes which text the parser matches.
        /// </summary>
        public string TABLE_END_EXPORT = "~@|";

        #endregion

        #region Constructor

        /// <summary>
        /// Only stores the control reference and fetches the singleton. Service and TinCnt must be
        /// assigned separately before RunDMIGetData, or they stay null and 0.
        /// </summary>
        public DMIGetDataCSharpToC(IntNetCtrls _ic)
        {
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
            _IC = _ic;
        }

        #endregion

        #region Dispose Methods

        /// <summary>
        /// Runs the disposal step and suppresses the finalizer so it does not repeat that step.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Disposing the standard way
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {

            // Makes repeated Dispose calls harmless. The only effect is setting the flag.
            if (!this.disposed)
            {
                this.disposed = true;
            }
        }

        /// <summary>
        ///  Free resources
        /// </summary>
        ~DMIGetDataCSharpToC()
        {
            // The finalizer runs the same step with disposing false. Because Dispose(bool) ignores
            // that argument, the result is identical to an explicit Dispose.
            Dispose(false);
        }

        #endregion
                
        #region Public Properties

        /// <summary>
        /// This is the service agency (Several Letters)
        /// </summary>
        public string Service
        {
            // Only read when pars.CallCode is 1, where it is copied into the IRSGetData request.
            get { return _service; }
            set { _service = value; }
        }

        /// <summary>
        /// Sent unchanged as tin_cnt to the native function. No range check is made here.
        /// </summary>
        public int TinCnt
        {
            get { return _tinCnt; }
            set { _tinCnt = value; }
        }

        #endregion

        /// <summary>
        /// Sequence: register the output tables, build every input array, optionally fetch remote
        /// data, call the native library once, then split the returned text into DSOut tables.
        /// Return values: 0 on success. A remote-service failure returns its code minus 10000. -1
        /// means the native call or the reading of its text threw. Any other nonzero value is the
        /// native result passed through. -1 is also returned, without calling the native library,
        /// when preparing the inputs threw. Rows are appended to DSOut, and nothing is cleared first.
        /// </summary>
        public int RunDMIGetData(PDMIMasterFileData DSInCurr, PDMIMasterFileData DSInNew, ImpPDMIMasterParams pars, PDMIMasterFileData DSOut)
        {
            // Stays 0 unless an IRSGetData or native call sets it. Every nonzero value leads to an
            // early return, so reaching the end means 0.
            int result = 0;
            // Init must run before the output is parsed, and it only records the pairs. The DSOut
            // tables themselves are not cleared, so repeated runs into the same DSOut add more
            // rows.
            this.Init(DSOut);
            // Any exception during preparation has already been shown to the user in a message
            // box. Only the flag tells this method to stop.
            PrepareInputStructures(DSInCurr, DSInNew);
            if (_prepFailed)
            {
                return -1;
            }

            // The three null checks write empty strings back into the caller's pars object, so the
            // caller sees these changes after the call. This happens before the call code branch,
            // so it applies to every call code.
            if (pars.IRSQuery == null)
            {
                pars.IRSQuery = "";
            }

            if (pars.EmployeeNumber == null)
            {
                pars.EmployeeNumber = "";
            }

            if (pars.TerminalSessionID == null)
            {
                pars.TerminalSessionID = "";
            }

            // Filled by the native call through the ref parameter. After a successful call it must
            // be turned into a string and freed exactly once, which the try block below does.
            IntPtr OutFiles = IntPtr.Zero;

            // Despite the name, this receives the whole reply text, which holds every table
            // section, not a file name.
            string sDMIGetDataFilename = "";

            // Call code 1 first fetches two text payloads through IRSGetData and passes them to
            // the native function. Every other call code skips that fetch and passes one-byte
            // empty buffers instead.
            if (pars.CallCode == 1)
            {
                // The using block disposes irsd on every exit from this branch, including the
                // early returns below.
                using (IRSGetData irsd = new IRSGetData())
                {
                    irsd.ServerCode = pars.ServerCode;
                    irsd.ServerEndpoint = pars.ServerEndpoint;
                    irsd.EmployeeNumber = pars.EmployeeNumber;
                    irsd.TermID = pars.TerminalSessionID;
                    irsd.SourceString = pars.IRSQuery;
                    irsd.ServiceSenter = this._service;

                    // A nonzero result here stops the run before the native library is called.
                    result = irsd.IRSLAPProcessing();

                    if (result != 0)
                    {
                        // The remote code is shifted down by 10000. For example, a remote result
                        // of 5 is returned as -9995, and a remote result of -3 as -10003.
                        return result - 10000;
                    }

                    // Encoding.ASCII replaces any character above 127 with '?'. The appended "\0"
                    // ends each byte buffer with a zero byte, so the native side receives
                    // null-terminated C strings.
                    byte[] byteIdrs = Encoding.ASCII.GetBytes(irsd.IDRS_AllData + "\0");
                    byte[] byteCFOL = Encoding.ASCII.GetBytes(irsd.CFOL_Alldata + "\0");

                    try
                    {
                        // Both branches make the same call with the same arrays. Only the two byte
                        // buffers and the call code differ between them.
                        result = DMIGetData_func2(_tinCnt, pars.CallCode, byteIdrs, byteCFOL,
                                                    CURRModule, CURRTr000000, CURRModval, CURRTranval,
                                                    CURRStatus, CURRNotice, CURRMfstat, CURRAbstract,
                                                    CURRLiability, CURRRet11abstr, CURRStatered, CURRTinval,
                                                    CURRTranproc, CURRTaxType, CURRTrancanc, CURRTrancode,
                                                    CURRCycles, CURREstcorpCalc, CURREstcorpOther, CURRPenmain,
                                                    NEWModule, NEWTr000000, NEWModval, NEWTranval,
                                                    NEWStatus, NEWNotice, NEWMfstat, NEWAbstract,
                                                    NEWLiability, NEWRet11abstr, NEWStatered, NEWTinval,
                                                    NEWTranproc, NEWTaxType, NEWTrancanc, NEWTrancode,
                                                    NEWCycles, NEWEstcorpCalc, NEWEstcorpOther, NEWPenmain,
                                                    ValCodes,
                                                    ref OutFiles);
                    }
                    catch (Exception ex)
                    {
                        // An exception thrown across the interop boundary is shown to the user,
                        // any BSTR already placed in OutFiles is released, and -1 is returned.
                        DMICustomMessageBox.DMIMessageBox.Show("Error calling DMIGetData_func2: " + ex.Message, "Processing Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        Marshal.FreeBSTR(OutFiles);
                        return -1;
                    }


                    // A nonzero native result is returned unchanged, and the reply text is not
                    // parsed into DSOut.
                    if (result != 0)
                    {
                        return result;
                    }
                }
            }
            else
            {
                // Create Dummy empty arrays
                byte[] byteIdrs = new byte[1];
                // Each new byte[1] holds a single zero byte, so the native side sees two empty
                // null-terminated strings.
                byte[] byteCFOL = new byte[1];

                try
                {
                    // The call without the IRSGetData fetch. Its array arguments are the same as
                    // in the call code 1 branch.
                    result = DMIGetData_func2(_tinCnt, pars.CallCode, byteIdrs, byteCFOL,
                                                    CURRModule, CURRTr000000, CURRModval, CURRTranval,
                                                    CURRStatus, CURRNotice, CURRMfstat, CURRAbstract,
                                                    CURRLiability, CURRRet11abstr, CURRStatered, CURRTinval,
                                                    CURRTranproc, CURRTaxType, CURRTrancanc, CURRTrancode,
                                                    CURRCycles, CURREstcorpCalc, CURREstcorpOther, CURRPenmain,
                                                    NEWModule, NEWTr000000, NEWModval, NEWTranval,
                                                    NEWStatus, NEWNotice, NEWMfstat, NEWAbstract,
                                                    NEWLiability, NEWRet11abstr, NEWStatered, NEWTinval,
                                                    NEWTranproc, NEWTaxType, NEWTrancanc, NEWTrancode,
                                                    NEWCycles, NEWEstcorpCalc, NEWEstcorpOther, NEWPenmain,
                                                    ValCodes,
                                                    ref OutFiles);
                }
                catch (Exception ex)
                {
                    // Same handling as the other branch: show the message, release OutFiles, and
                    // return -1.
                    DMICustomMessageBox.DMIMessageBox.Show("Error calling DMIGetData_func2: " + ex.Message, "Processing Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    Marshal.FreeBSTR(OutFiles);
                    return -1;
                }


                // As in the other branch, a nonzero native code is passed back without reading
                // OutFiles.
                if (result != 0)
                {
                    return result;
                }
            }

            // The string is copied out of the BSTR before the BSTR is freed. Reversing these two
            // steps would read memory that has already been released.
            try
            {
                // Convert the flat IntPtr to a String
                sDMIGetDataFilename = Marshal.PtrToStringBSTR(OutFiles);
                // After this line the managed string is the only copy of the reply.
                Marshal.FreeBSTR(OutFiles);
            }
            catch (Exception ex)
            {
                // If reading the BSTR fails, the user sees a message, the pointer is passed to
                // FreeBSTR, and -1 is returned before any table is filled.
                DMICustomMessageBox.DMIMessageBox.Show("Error returning data from DMIGetData_func2: " + ex.Message, "Processing Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                Marshal.FreeBSTR(OutFiles);
                return -1;
            }

            // Set the output to the datatable
            SetTableRowsCsv(DSOut.TranVal, @"tranval.csv", sDMIGetDataFilename);

            // Each call searches the whole reply on its own, so the order of these calls does not
            // matter. A section missing from the reply leaves its table unchanged. Only these
            // twelve tables are read back. The reference tables sent in, such as Tranproc, TaxType
            // or Cycles, get nothing from the reply.
            SetTableRowsCsv(DSOut.TR000000, "tr000000.csv", sDMIGetDataFilename);

            SetTableRowsCsv(DSOut.Tinval, "tinval.csv", sDMIGetDataFilename);

            SetTableRowsCsv(DSOut.Status, "status.csv", sDMIGetDataFilename);

            SetTableRowsCsv(DSOut.StateRed, "statered.csv", sDMIGetDataFilename);

            SetTableRowsCsv(DSOut.Ret11Abstr, "ret11abstr.csv", sDMIGetDataFilename);

            SetTableRowsCsv(DSOut.Notice, "notice.csv", sDMIGetDataFilename);

            SetTableRowsCsv(DSOut.ModVal, "modval.csv", sDMIGetDataFilename);

            SetTableRowsCsv(DSOut.Module, "module.csv", sDMIGetDataFilename);

            SetTableRowsCsv(DSOut.MFStat, "mfstat.csv", sDMIGetDataFilename);

            SetTableRowsCsv(DSOut.Liability, "liability.csv", sDMIGetDataFilename);

            SetTableRowsCsv(DSOut.Abstract, "abstract.csv", sDMIGetDataFilename);

            // Always 0 at this point, because each nonzero result has already been returned.
            return result;
        }

        /// <summary>
        /// Fills the private arrays in a fixed order: the CURR set from DSCurr, then the NEW set
        /// from DSNew, then ValCodes. If one step throws, the arrays built before it keep their new
        /// contents and the later ones keep whatever they held from an earlier run. RunDMIGetData
        /// does not call the native library in that case.
        /// </summary>
        private void PrepareInputStructures(PDMIMasterFileData DSCurr, PDMIMasterFileData DSNew)
        {
            // Cleared on every call so that a failure from an earlier run does not block this one.
            _prepFailed = false;
            // The catch below handles any failure in any Prep method. Possible causes include a
            // row that cannot be cast to the expected typed row class, a row property that throws,
            // a null ID string passed to ConvertToIntId, or a failing Convert call.
            try
            {
                #region Preparing Current Module Structure & Arrays
                // Preparing Current Module Structure
                CURRModule = PrepModule(DSCurr.Module);

                // Preparing Current Tr000000 Structure
                CURRTr000000 = PrepTr000000(DSCurr.TR000000);

                // Preparing Current ModVal Structure
                CURRModval = PrepModval(DSCurr.ModVal);

                // Preparing Current Tranval Structure
                CURRTranval = PrepTranval(DSCurr.TranVal);

                // Preparing Current status Structure
                CURRStatus = PrepStatus(DSCurr.Status);

                // Preparing Current Notice Structure
                CURRNotice = PrepNotice(DSCurr.Notice);

                // Preparing Current Mfstat Structure
                CURRMfstat = PrepMfstat(DSCurr.MFStat);

                // Preparing Current Abstract Structure
                CURRAbstract = PrepAbstract(DSCurr.Abstract);

                // Preparing Current Liability Structure
                CURRLiability = PrepLiability(DSCurr.Liability);

                // Preparing Current Ret11Abstr Structure
                CURRRet11abstr = PrepRet11abstr(DSCurr.Ret11Abstr);

                // Preparing Current StateRed Structure
                CURRStatered = PrepStatered(DSCurr.StateRed);

                // Preparing Current Tinval Structure
                CURRTinval = PrepTinval(DSCurr.Tinval);

                #endregion

                #region Prepping Structures and Arrays

                // Preparing Current Tranproc Structure
                CURRTranproc = PrepTranproc(DSCurr.Tranproc);

                // Preparing Current TaxType Structure
                CURRTaxType = PrepTaxType(DSCurr.TaxType);

                // Preparing Current Trancanc Structure
                CURRTrancanc = PrepTrancanc(DSCurr.Trancanc);

                // Preparing Current Trancode Structure
                CURRTrancode = PrepTrancode(DSCurr.Trancode);

                // Preparing Current Cycles Structure
                CURRCycles = PrepCycles(DSCurr.Cycles);

                // Preparing Current EstcorpCalc Structure
                CURREstcorpCalc = PrepEstcorpCalc(DSCurr.EstCorpCalc);

                // Preparing Current EstcorpOther Structure
                CURREstcorpOther = PrepEstcorpOther(DSCurr.EstCorpOther);

                // Preparing Current Penmain Structure
                CURRPenmain = PrepPenmain(DSCurr.PenMain);

                // Preparing NEW Module Structure
                NEWModule = PrepModule(DSNew.Module);

                // Preparing NEW Tr000000 Structure
                NEWTr000000 = PrepTr000000(DSNew.TR000000);

                // Preparing NEW ModVal Structure
                NEWModval = PrepModval(DSNew.ModVal);

                // Preparing NEW Tranval Structure 
                NEWTranval = PrepTranval(DSNew.TranVal);

                // Preparing NEW status Structure
                NEWStatus = PrepStatus(DSNew.Status);

                // Preparing NEW Notice Structure
                NEWNotice = PrepNotice(DSNew.Notice);

                // Preparing NEW Mfstat Structure
                NEWMfstat = PrepMfstat(DSNew.MFStat);

                // Preparing NEW Abstract Structure
                NEWAbstract = PrepAbstract(DSNew.Abstract);

                // Preparing NEW Liability Structure
                NEWLiability = PrepLiability(DSNew.Liability);

                // Preparing NEW Ret11Abstr Structure
                NEWRet11abstr = PrepRet11abstr(DSNew.Ret11Abstr);

                // Preparing NEW StateRed Structure
                NEWStatered = PrepStatered(DSNew.StateRed);

                // Preparing NEW Tinval Structure
                NEWTinval = PrepTinval(DSNew.Tinval);

                // Preparing NEW Tranproc Structure
                NEWTranproc = PrepTranproc(DSNew.Tranproc);

                // Preparing NEW TaxType Structure
                NEWTaxType = PrepTaxType(DSNew.TaxType);

                // Preparing NEW Trancanc Structure
                NEWTrancanc = PrepTrancanc(DSNew.Trancanc);

                // Preparing NEW Trancode Structure
                NEWTrancode = PrepTrancode(DSNew.Trancode);

                // Preparing NEW Cycles Structure
                NEWCycles = PrepCycles(DSNew.Cycles);

                // Preparing New EstcorpCalc Structure
                NEWEstcorpCalc = PrepEstcorpCalc(DSNew.EstCorpCalc);

                // Preparing New EstcorpOther Structure
                NEWEstcorpOther = PrepEstcorpOther(DSNew.EstCorpOther);

                // Preparing New Penmain Structure
                NEWPenmain = PrepPenmain(DSNew.PenMain);

                // Preparing Valcodes Structure
                ValCodes = PrepValCodes();

                #endregion
            }
            catch (Exception ex)
            {
                // The exception text is shown to the user and not rethrown. The flag is the only
                // signal back to the caller.
                DMICustomMessageBox.DMIMessageBox.Show("Error while preparing input structures for DMIGetData DLL... " + ex.Message, "Processing Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                // RunDMIGetData reads this flag right after PrepareInputStructures returns.
                _prepFailed = true;
            }
        }

        /// <summary>
        /// Copies each Module row into a pmodule by position. The array gets Rows.Count + 1
        /// elements, so with 3 rows the elements at index 0 to 2 hold the rows and index 3 keeps
        /// default values (zero numbers, null strings). An empty table gives a one-element array of
        /// defaults. No separate length is passed to the native call for this array.
        /// </summary>
        public pmodule[] PrepModule(DataTable DFT)
        {
            pmodule[] DFTmp = new pmodule[DFT.Rows.Count + 1];

            for (int i = 0; i < DFT.Rows.Count; i++)
            {
                // The cast needs the table's rows to be ModuleRow objects. A DataTable of another
                // row type throws here, and PrepareInputStructures catches it.
                PDMIMasterFileData.ModuleRow TableRow = (PDMIMasterFileData.ModuleRow)DFT.Rows[i];

                DFTmp[i].rec_mod = TableRow.ModNo;
                // The Idno text is reduced to at most nine digits and then parsed. See
                // ConvertToIntId for a worked example.
                DFTmp[i].id_no = ConvertToIntId(TableRow.Idno);
                DFTmp[i].taxtype = TableRow.taxtype;
                DFTmp[i].taxyear = TableRow.taxyear;
                DFTmp[i].taxmonth = TableRow.taxmonth;
                DFTmp[i].mod_status = TableRow.mod_status;
                // Only the exact string "T" becomes 1. Every other value becomes 0, and the same
                // rule applies to hot_int and viewsel.
                DFTmp[i].gatt_non = ConvertForTto0or1(TableRow.gatt_non);
                DFTmp[i].gatt_date = TableRow.gatt_date;
                DFTmp[i].gatt_amt = TableRow.gatt_amt;
                DFTmp[i].hot_int = ConvertForTto0or1(TableRow.hot_int);
                DFTmp[i].hot_date = TableRow.hot_date;
                DFTmp[i].hot_amt = TableRow.hot_amt;
                DFTmp[i].return_due = TableRow.return_due;
                DFTmp[i].retfiled = TableRow.retfiled;
                DFTmp[i].dnetover = TableRow.dnetover;
                DFTmp[i].dnetunder = TableRow.dnetunder;
                DFTmp[i].dnetsusp = TableRow.dnetsusp;
                DFTmp[i].viewsel = ConvertForTto0or1(TableRow.viewsel);
                DFTmp[i].viewstatcd = TableRow.viewstatcd;
                DFTmp[i].mstrclno = TableRow.mstrclno;
                DFTmp[i].modstat2 = TableRow.modstat2;
                DFTmp[i].dnetover2 = TableRow.dnetover2;
                DFTmp[i].dnetunder2 = TableRow.dnetunder2;
                DFTmp[i].dnetsusp2 = TableRow.dnetsusp2;
                DFTmp[i].juris = TableRow.juris;
                DFTmp[i].copyno = TableRow.copyno;
                DFTmp[i].otherdate = TableRow.otherdate;
                DFTmp[i].datasrce = TableRow.datasrce;
                // moddesc is a 25-character ByValTStr field, so at most 24 characters of the
                // description reach the native side, plus the terminating null.
                DFTmp[i].moddesc = TableRow.moddesc;
                // These two fields have no source column and are always sent as 0.
                DFTmp[i].idnum_code = 0;
                DFTmp[i].tmp_1 = 0;
            }

            return DFTmp;
        }

        /// <summary>
        /// Maps TR000000 rows by position, one struct per transaction row plus one trailing default
        /// element. The struct fields after xr_moddesc (xr_taxid_char, nongatt_redux, tmp_1 to
        /// tmp_3) are never assigned here, so they go out as zero or null.
        /// </summary>
        public ptr000000[] PrepTr000000(DataTable DFT)
        {
            ptr000000[] DFTmp = new ptr000000[DFT.Rows.Count + 1];

            for (int i = 0; i < DFT.Rows.Count; i++)
            {
                PDMIMasterFileData.TR000000Row TableRow = (PDMIMasterFileData.TR000000Row)DFT.Rows[i];

                DFTmp[i].rec_tran = TableRow.TxnNo;
                DFTmp[i].rec_mod = TableRow.ModNo;
                // rec_source and use_incl are stored as "T" or "F" text and sent as 1 only for
                // "T".
                DFTmp[i].rec_source = ConvertForTto0or1(TableRow.rec_source);
                DFTmp[i].code = TableRow.code;
                DFTmp[i].date = TableRow.date;
                DFTmp[i].amount = TableRow.amount;
                DFTmp[i].use_incl = ConvertForTto0or1(TableRow.use_incl);
                DFTmp[i].use_adjdat = TableRow.use_adjdat;
                DFTmp[i].use_blkdat = TableRow.use_blkdat;
                DFTmp[i].x_cancel = TableRow.x_cancel;
                DFTmp[i].id_num = TableRow.id_num;
                DFTmp[i].tran_type = TableRow.tran_type;
                DFTmp[i].x_recmod = TableRow.x_recmod;
                DFTmp[i].x_rectran = TableRow.x_rectran;
                // The comment column goes into rec_com, a 300-character field, so up to 299
                // characters are kept.
                DFTmp[i].rec_com = TableRow.comment;
                DFTmp[i].excl_code = TableRow.excl_code;
                DFTmp[i].carryback = TableRow.carryback;
                DFTmp[i].cb_year = TableRow.cb_year;
                DFTmp[i].susp_code = TableRow.susp_code;
                DFTmp[i].date_1 = TableRow.date_1;
                // The cross-reference tax id text is reduced to digits, and its first nine digits
                // become the integer xr_taxid.
                DFTmp[i].xr_taxid = ConvertToIntId(TableRow.xr_taxid);
                DFTmp[i].xr_year = TableRow.xr_year;
                DFTmp[i].xr_mo = TableRow.xr_mo;
                DFTmp[i].xr_typeno = TableRow.xr_typeno;
                // The column names and the struct field names differ here (statexpdt to
                // statexpdate, statover to stat_over, statunder to stat_under). The stat_over,
                // stat_under and dmiadded strings fit 4 characters each.
                DFTmp[i].statexpdate = TableRow.statexpdt;
                DFTmp[i].stat_over = TableRow.statover;
                DFTmp[i].stat_under = TableRow.statunder;
                DFTmp[i].dmiadded = TableRow.dmiadded;
                DFTmp[i].datasrce = TableRow.datasrce;
                DFTmp[i].xr_moddesc = TableRow.xr_moddesc;
            }

            return DFTmp;
        }

        /// <summary>
        /// Maps ModVal rows to pmodval. sValue goes into a 300-character field, so longer values
        /// lose their tail.
        /// </summary>
        public pmodval[] PrepModval(DataTable DFT)
        {
            pmodval[] DFTmp = new pmodval[DFT.Rows.Count + 1];

            for (int i = 0; i < DFT.Rows.Count; i++)
            {
                PDMIMasterFileData.ModValRow TableRow = (PDMIMasterFileData.ModValRow)DFT.Rows[i];

                DFTmp[i].rec_mod = TableRow.ModNo;
                DFTmp[i].F10valcd = TableRow.valcd;
                DFTmp[i].F11value = TableRow.sValue;
            }

            return DFTmp;
        }

        /// <summary>
        /// Maps TranVal rows. Both the value and the original value are limited by the
        /// 300-character struct fields.
        /// </summary>
        public ptranval[] PrepTranval(DataTable DFT)
        {
            ptranval[] DFTmp = new ptranval[DFT.Rows.Count + 1];

            for (int i = 0; i < DFT.Rows.Count; i++)
            {
                PDMIMasterFileData.TranValRow TableRow = (PDMIMasterFileData.TranValRow)DFT.Rows[i];

                DFTmp[i].rec_mod = TableRow.ModNo;
                DFTmp[i].F10rectran = TableRow.TxnNo;
                DFTmp[i].F11valcd = TableRow.valcd;
                DFTmp[i].F12value = TableRow.sValue;
                DFTmp[i].F13origval = TableRow.origval;
            }

            return DFTmp;
        }

        /// <summary>
        /// Maps Status rows. F17dpscd and F18tmiacd are 5-character fields, so each keeps 4
        /// characters. The nxtnotno column feeds the field spelled F15nxnotno.
        /// </summary>
        public pstatus[] PrepStatus(DataTable DFT)
        {
            pstatus[] DFTmp = new pstatus[DFT.Rows.Count + 1];

            for (int i = 0; i < DFT.Rows.Count; i++)
            {
                PDMIMasterFileData.StatusRow TableRow = (PDMIMasterFileData.StatusRow)DFT.Rows[i];

                DFTmp[i].rec_mod = TableRow.ModNo;
                DFTmp[i].F10statcd = TableRow.statcd;
                DFTmp[i].F11statcyc = TableRow.statcyc;
                DFTmp[i].F12statdt = TableRow.statdt;
                DFTmp[i].F13statamt = TableRow.statamt;
                DFTmp[i].F14cycdel = TableRow.cycdel;
                DFTmp[i].F15nxnotno = TableRow.nxtnotno;
                DFTmp[i].F16balcycd = TableRow.balcycd;
                DFTmp[i].F17dpscd = TableRow.dpscd;
                DFTmp[i].F18tmiacd = TableRow.tmiacd;
                DFTmp[i].F19counter = TableRow.counter;
            }

            return DFTmp;
        }
        /// <summary>
        /// Maps Notice rows. The string fields have sizes of 8, 5, 8, 12 and 5, so a source string
        /// is cut to one character less than its field size.
        /// </summary>
        public pnotice[] PrepNotice(DataTable DFT)
        {
            pnotice[] DFTmp = new pnotice[DFT.Rows.Count + 1];

            for (int i = 0; i < DFT.Rows.Count; i++)
            {
                PDMIMasterFileData.NoticeRow TableRow = (PDMIMasterFileData.NoticeRow)DFT.Rows[i];

                DFTmp[i].rec_mod = TableRow.ModNo;
                DFTmp[i].F10nottype = TableRow.nottype;
                DFTmp[i].F11notaocd = TableRow.notaocd;
                DFTmp[i].F12notcyc = TableRow.notcyc;
                DFTmp[i].F13notsccd = TableRow.notsccd;
                DFTmp[i].F14notamt = TableRow.notamt;
                DFTmp[i].F15notspcd = TableRow.notspcd;
                DFTmp[i].F16stdascd = TableRow.stdasscd;
                DFTmp[i].F17dckrcd = TableRow.dckrcd;
                DFTmp[i].F18unallcd = TableRow.unallcd;
                DFTmp[i].F19nonficd = TableRow.nonficd;
                DFTmp[i].F20counter = TableRow.counter;
            }

            return DFTmp;
        }
        /// <summary>
        /// Maps MFStat rows. mfstind and mfstacd keep 5 characters each, and mfother keeps 34.
        /// </summary>
        public pmfstat[] PrepMfstat(DataTable DFT)
        {
            pmfstat[] DFTmp = new pmfstat[DFT.Rows.Count + 1];

            for (int i = 0; i < DFT.Rows.Count; i++)
            {
                PDMIMasterFileData.MFStatRow TableRow = (PDMIMasterFileData.MFStatRow)DFT.Rows[i];

                DFTmp[i].rec_mod = TableRow.ModNo;
                DFTmp[i].F10mfstcd = TableRow.mfstcd;
                DFTmp[i].F11mfstcyc = TableRow.mfstcyc;
                DFTmp[i].F12mfstdt = TableRow.mfstdt;
                DFTmp[i].F13mfstamt = TableRow.mfstamt;
                DFTmp[i].F14mfstind = TableRow.mfstind;
                DFTmp[i].F15mfselcd = TableRow.mfselcd;
                DFTmp[i].F16mfstacd = TableRow.mfstacd;
                DFTmp[i].F17mfextdt = TableRow.mfextdt;
                DFTmp[i].F18counter = TableRow.counter;
                DFTmp[i].F19mfother = TableRow.mfother;
            }

            return DFTmp;
        }
        /// <summary>
        /// Maps Abstract rows. abstnum keeps at most 7 characters because its field size is 8.
        /// </summary>
        public pabstract[] PrepAbstract(DataTable DFT)
        {
            pabstract[] DFTmp = new pabstract[DFT.Rows.Count + 1];

            for (int i = 0; i < DFT.Rows.Count; i++)
            {
                PDMIMasterFileData.AbstractRow TableRow = (PDMIMasterFileData.AbstractRow)DFT.Rows[i];

                DFTmp[i].rec_mod = TableRow.ModNo;
                DFTmp[i].F10rectran = TableRow.TxnNo;
                DFTmp[i].F11abstnum = TableRow.abstnum;
                DFTmp[i].F12abstamt = TableRow.abstamt;
                DFTmp[i].F13counter = TableRow.counter;
            }

            return DFTmp;
        }

        /// <summary>
        /// Maps Liability rows. Every field is numeric, so no text is cut.
        /// </summary>
        public pliability[] PrepLiability(DataTable DFT)
        {
            pliability[] DFTmp = new pliability[DFT.Rows.Count + 1];

            for (int i = 0; i < DFT.Rows.Count; i++)
            {
                PDMIMasterFileData.LiabilityRow TableRow = (PDMIMasterFileData.LiabilityRow)DFT.Rows[i];

                DFTmp[i].rec_mod = TableRow.ModNo;
                DFTmp[i].F10rectran = TableRow.TxnNo;
                DFTmp[i].F11liabcnt = TableRow.liabcnt;
                DFTmp[i].F12liabdt = TableRow.liabdt;
                DFTmp[i].F13liabamt = TableRow.liabamt;
            }

            return DFTmp;
        }

        /// <summary>
        /// Maps Ret11Abstr rows. The num_loc column feeds F12numloc.
        /// </summary>
        public pret11abstr[] PrepRet11abstr(DataTable DFT)
        {
            pret11abstr[] DFTmp = new pret11abstr[DFT.Rows.Count + 1];

            for (int i = 0; i < DFT.Rows.Count; i++)
            {
                PDMIMasterFileData.Ret11AbstrRow TableRow = (PDMIMasterFileData.Ret11AbstrRow)DFT.Rows[i];

                DFTmp[i].rec_mod = TableRow.ModNo;
                DFTmp[i].F10rectran = TableRow.TxnNo;
                DFTmp[i].F11irsnum = TableRow.irsnum;
                DFTmp[i].F12numloc = TableRow.num_loc;
                DFTmp[i].F13irsamt = TableRow.irsamt;
                DFTmp[i].F14counter = TableRow.counter;
            }

            return DFTmp;
        }

        /// <summary>
        /// Maps StateRed rows. The crsamt column feeds F12cramt, and statecd and prseccd keep 5 and
        /// 4 characters.
        /// </summary>
        public pstatered[] PrepStatered(DataTable DFT)
        {
            pstatered[] DFTmp = new pstatered[DFT.Rows.Count + 1];

            for (int i = 0; i < DFT.Rows.Count; i++)
            {
                PDMIMasterFileData.StateRedRow TableRow = (PDMIMasterFileData.StateRedRow)DFT.Rows[i];

                DFTmp[i].rec_mod = TableRow.ModNo;
                DFTmp[i].F10rectran = TableRow.TxnNo;
                DFTmp[i].F11statecd = TableRow.statecd;
                DFTmp[i].F12cramt = TableRow.crsamt;
                DFTmp[i].F13prseccd = TableRow.prseccd;
                DFTmp[i].F14counter = TableRow.counter;
            }

            return DFTmp;
        }

        /// <summary>
        /// Maps Tinval rows. Tin keeps 24 characters and Value keeps 299.
        /// </summary>
        public ptinval[] PrepTinval(DataTable DFT)
        {
            ptinval[] DFTmp = new ptinval[DFT.Rows.Count + 1];

            for (int i = 0; i < DFT.Rows.Count; i++)
            {
                PDMIMasterFileData.TinvalRow TableRow = (PDMIMasterFileData.TinvalRow)DFT.Rows[i];

                DFTmp[i].recno = TableRow.RecNo;
                DFTmp[i].F10tin = TableRow.Tin;
                DFTmp[i].F11valcd = TableRow.ValCd;
                DFTmp[i].F12value = TableRow.Value;
                // A null Year is sent as 0. This is the only column in these Prep methods with a
                // null check before it is read.
                DFTmp[i].F13year = (TableRow.IsYearNull()) ? 0 : TableRow.Year;
            }

            return DFTmp;
        }

        /// <summary>
        /// Copies the transaction processing reference rows field by field. All eleven fields are
        /// 32-bit integers.
        /// </summary>
        public ptranproc[] PrepTranproc(DataTable DFT)
        {
            ptranproc[] DFTmp = new ptranproc[DFT.Rows.Count + 1];

            for (int i = 0; i < DFT.Rows.Count; i++)
            {
                PDMIMasterFileData.TranprocRow TableRow = (PDMIMasterFileData.TranprocRow)DFT.Rows[i]; ;

                DFTmp[i].code = TableRow.Code;
                DFTmp[i].eff_date = TableRow.EffDate;
                DFTmp[i].interest = TableRow.Interest;
                DFTmp[i].over_stat = TableRow.OverStat;
                DFTmp[i].over_base = TableRow.OverBase;
                DFTmp[i].und_stat = TableRow.UndStat;
                DFTmp[i].und_base = TableRow.UndBase;
                DFTmp[i].irs_asses = TableRow.IrsAsses;
                DFTmp[i].irs_a_base = TableRow.IrsABase;
                DFTmp[i].irs_ref = TableRow.IrsRef;
                DFTmp[i].irs_r_base = TableRow.IrsRBase;
            }

            return DFTmp;
        }

        /// <summary>
        /// Copies tax type rows with their due day and due month.
        /// </summary>
        public ptax_type[] PrepTaxType(DataTable DFT)
        {
            ptax_type[] DFTmp = new ptax_type[DFT.Rows.Count + 1];

            for (int i = 0; i < DFT.Rows.Count; i++)
            {
                PDMIMasterFileData.TaxTypeRow TableRow = (PDMIMasterFileData.TaxTypeRow)DFT.Rows[i]; ;

                DFTmp[i].taxtype = TableRow.TaxType;
                DFTmp[i].dueday = TableRow.DueDay;
                DFTmp[i].duemonth = TableRow.DueMonth;
            }

            return DFTmp;
        }

        /// <summary>
        /// Copies cancel and reverse code pairs.
        /// </summary>
        public ptrancanc[] PrepTrancanc(DataTable DFT)
        {
            ptrancanc[] DFTmp = new ptrancanc[DFT.Rows.Count + 1];

            for (int i = 0; i < DFT.Rows.Count; i++)
            {
                PDMIMasterFileData.TrancancRow TableRow = (PDMIMasterFileData.TrancancRow)DFT.Rows[i]; ;

                DFTmp[i].code = TableRow.Code;
                DFTmp[i].rev_code = TableRow.RevCode;
                // The table supplies no value for this flag, so it is always sent as 0.
                DFTmp[i].multi_flg = 0;
            }

            return DFTmp;
        }

        /// <summary>
        /// Copies transaction code reference rows. All six fields are 32-bit integers.
        /// </summary>
        public ptrancode[] PrepTrancode(DataTable DFT)
        {
            ptrancode[] DFTmp = new ptrancode[DFT.Rows.Count + 1];

            for (int i = 0; i < DFT.Rows.Count; i++)
            {
                PDMIMasterFileData.TrancodeRow TableRow = (PDMIMasterFileData.TrancodeRow)DFT.Rows[i]; ;

                DFTmp[i].code = TableRow.Code;
                DFTmp[i].dbcr_sign = TableRow.DbCrSign;
                DFTmp[i].tran_type = TableRow.TranType;
                DFTmp[i].susp_code = TableRow.SuspCode;
                DFTmp[i].prog_code = TableRow.ProgCode;
                DFTmp[i].gatt_wd = TableRow.GattWd;
            }

            return DFTmp;
        }

        /// <summary>
        /// Copies cycle numbers with their start and end dates as integers.
        /// </summary>
        public pcycles[] PrepCycles(DataTable DFT)
        {
            pcycles[] DFTmp = new pcycles[DFT.Rows.Count + 1];

            for (int i = 0; i < DFT.Rows.Count; i++)
            {
                PDMIMasterFileData.CyclesRow TableRow = (PDMIMasterFileData.CyclesRow)DFT.Rows[i]; ;

                DFTmp[i].cycle = TableRow.Cycle;
                DFTmp[i].start_date = TableRow.StartDate;
                DFTmp[i].end_date = TableRow.EndDate;
            }

            return DFTmp;
        }

        public pestcorp_calc[] PrepEstcorpCalc(DataTable DFT)
        {
            pestcorp_calc[] DFTmp = new pestcorp_calc[DFT.Rows.Count + 1];

            for (int i = 0; i < DFT.Rows.Count; i++)
            {
                PDMIMasterFileData.EstCorpCalcRow TableRow = (PDMIMasterFileData.EstCorpCalcRow)DFT.Rows[i]; ;

                DFTmp[i].PenCode = TableRow.PenCode;
                DFTmp[i].AssDate = TableRow.AssDate;
                DFTmp[i].AutoComp = TableRow.AutoComp;
                DFTmp[i].CurrTax = Convert.ToDouble(TableRow.CurrTax);
                DFTmp[i].LrgCorp = TableRow.LrgCorp;
                DFTmp[i].PhcTax = Convert.ToDouble(TableRow.PhcTax);
                DFTmp[i].OvrFuel = TableRow.OvrFuel;
                DFTmp[i].OfFuelAm = Convert.ToDouble(TableRow.OfFuelAm);
                DFTmp[i].FuelTb = TableRow.FuelTb;
                DFTmp[i].OthCred = Convert.ToDouble(TableRow.OthCred);
                DFTmp[i].PYrTax = Convert.ToDouble(TableRow.PYrTax);
                DFTmp[i].ExcNo = TableRow.ExcNo;
                DFTmp[i].ExcAmt1 = Convert.ToDouble(TableRow.ExcAmt1);
                DFTmp[i].ExcAmt2 = Convert.ToDouble(TableRow.ExcAmt2);
                DFTmp[i].ExcAmt3 = Convert.ToDouble(TableRow.ExcAmt3);
                DFTmp[i].ExcAmt4 = Convert.ToDouble(TableRow.ExcAmt4);
                DFTmp[i].OpyAmt1 = Convert.ToDouble(TableRow.OpyAmt1);
                DFTmp[i].OpyAmt2 = Convert.ToDouble(TableRow.OpyAmt2);
                DFTmp[i].OpyAmt3 = Convert.ToDouble(TableRow.OpyAmt3);
                DFTmp[i].OpyAmt4 = Convert.ToDouble(TableRow.OpyAmt4);
                DFTmp[i].Pay1Tb = TableRow.Pay1Tb;
                DFTmp[i].Pay2Tb = TableRow.Pay2Tb;
                DFTmp[i].Pay3Tb = TableRow.Pay3Tb;
                DFTmp[i].Pay4Tb = TableRow.Pay4Tb;
                DFTmp[i].Pay5Tb = TableRow.Pay5Tb;
                DFTmp[i].OverCe = TableRow.OverCe;
                DFTmp[i].oCeAmt = Convert.ToDouble(TableRow.oCeAmt);
                DFTmp[i].CETb = TableRow.CETb;
                DFTmp[i].ExistTb = TableRow.ExistTb;
                DFTmp[i].ExcptTbl = TableRow.ExcptTbl;
                DFTmp[i].WithTbl = TableRow.WithTbl;
                DFTmp[i].WithOvr1 = Convert.ToDouble(TableRow.WithOvr1);
                DFTmp[i].WithOvr2 = Convert.ToDouble(TableRow.WithOvr2);
                DFTmp[i].WithOvr3 = Convert.ToDouble(TableRow.WithOvr3);
                DFTmp[i].WithOvr4 = Convert.ToDouble(TableRow.WithOvr4);
                DFTmp[i].WithOvr6 = Convert.ToDouble(TableRow.WithOvr6);
                DFTmp[i].ExcAmt6 = Convert.ToDouble(TableRow.ExcAmt6);
                DFTmp[i].OpyAmt6 = Convert.ToDouble(TableRow.OpyAmt6);
                DFTmp[i].Pay6Tb = TableRow.Pay6Tb;
                DFTmp[i].MonPer = TableRow.MonPer;
                DFTmp[i].Per1Dt = TableRow.Per1Dt;
                DFTmp[i].Per2Dt = TableRow.Per2Dt;
                DFTmp[i].Per3Dt = TableRow.Per3Dt;
                DFTmp[i].Per4Dt = TableRow.Per4Dt;
                DFTmp[i].Per6Dt = TableRow.Per6Dt;
                DFTmp[i].DRTb = TableRow.DRTb;
                DFTmp[i].PerendDate = TableRow.PerendDate;
                DFTmp[i].AssBill = TableRow.AssBill;
            }

            return DFTmp;
        }

        /// <summary>
        /// Maps EstCorpOther rows. Only amt is a double, and the other four fields are integers.
        /// </summary>
        public pestcorp_other[] PrepEstcorpOther(DataTable DFT)
        {
            pestcorp_other[] DFTmp = new pestcorp_other[DFT.Rows.Count + 1];

            for (int i = 0; i < DFT.Rows.Count; i++)
            {
                PDMIMasterFileData.EstCorpOtherRow TableRow = (PDMIMasterFileData.EstCorpOtherRow)DFT.Rows[i]; ;

                DFTmp[i].type = TableRow.Type;
                DFTmp[i].qtr = TableRow.Qtr;
                DFTmp[i].rectran = TableRow.RecTran;
                DFTmp[i].date = TableRow.Date;
                DFTmp[i].amt = TableRow.Amt;

            }

            return DFTmp;
        }

        /// <summary>
        /// Maps PenMain rows. All six fields, including the four dates, are 32-bit integers.
        /// </summary>
        public ppenmain[] PrepPenmain(DataTable DFT)
        {
            ppenmain[] DFTmp = new ppenmain[DFT.Rows.Count + 1];

            for (int i = 0; i < DFT.Rows.Count; i++)
            {
                PDMIMasterFileData.PenMainRow TableRow = (PDMIMasterFileData.PenMainRow)DFT.Rows[i]; ;

                DFTmp[i].pencode = TableRow.PenCode;
                DFTmp[i].calcno = TableRow.CalcNo;
                DFTmp[i].duedate = TableRow.DueDate;
                DFTmp[i].thrudate = TableRow.ThruDate;
                DFTmp[i].extduedate = TableRow.ExtDueDate;
                DFTmp[i].retrecdate = TableRow.RetRecDate;
            }

            return DFTmp;
        }

        /// <summary>
        /// Builds the value code array from the singleton's static ValCodes table rather than from
        /// a DataSet parameter. It uses the same Rows.Count + 1 sizing as the other Prep methods.
        /// </summary>
        public pvalcodes[] PrepValCodes()
        {
            DataTable DF = new DataTable();
            // The new DataTable created on the previous line is replaced at once, so DF refers to
            // the shared static table itself, not a copy.
            DF = _ind.StaticINData.ValCodes;

            pvalcodes[] DFTmp = new pvalcodes[DF.Rows.Count + 1];

            for (int i = 0; i < DF.Rows.Count; i++)
            {
                // Convert.ToInt32 throws if ValCD holds DBNull or text that is not a number.
                // PrepareInputStructures catches that and marks preparation as failed.
                DFTmp[i].ValCD = Convert.ToInt32(DF.Rows[i]["ValCD"]);
                // ToString on DBNull gives an empty string. ValDesc keeps 63 characters because
                // its field size is 64.
                DFTmp[i].ValDesc = (DF.Rows[i]["ValDesc"].ToString());
            }

            return DFTmp;
        }

        #region Structures
        /// <summary>
        /// This and each struct below must match the native struct field for field, in the same
        /// order and with the same sizes. Reordering, adding or changing a MarshalAs type breaks
        /// the call. Sequential layout uses default packing, so padding may sit before each 8-byte
        /// double, and the native side must use the same alignment.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct pmodule
        {
            [MarshalAs(UnmanagedType.I4)]
            public int rec_mod;                               //** 10
            [MarshalAs(UnmanagedType.I4)]
            public int id_no;                                 //** 11
            [MarshalAs(UnmanagedType.I4)]
            public int taxtype;                               //** 21
            [MarshalAs(UnmanagedType.I4)]
            public int taxyear;                               //** 22
            [MarshalAs(UnmanagedType.I4)]
            public int taxmonth;                              //** 23
            [MarshalAs(UnmanagedType.I4)]
            public int mod_status;                            //** 24
            [MarshalAs(UnmanagedType.I4)]
            public int gatt_non;                              //** 25
            [MarshalAs(UnmanagedType.I4)]
            public int gatt_date;                             //** 26
            /// <summary>
            /// The R8 double fields are 8 bytes wide. The int fields around them are 4 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.R8)]
            public double gatt_amt;                           //** 27
            [MarshalAs(UnmanagedType.I4)]
            public int hot_int;                               //** 28
            [MarshalAs(UnmanagedType.I4)]
            public int hot_date;                              //** 29
            [MarshalAs(UnmanagedType.R8)]
            public double hot_amt;                            //** 30
            [MarshalAs(UnmanagedType.I4)]
            public int return_due;                            //** 31
            [MarshalAs(UnmanagedType.I4)]
            public int retfiled;                              //** 32
            [MarshalAs(UnmanagedType.I4)]
            public int dnetover;                              //** 33
            [MarshalAs(UnmanagedType.I4)]
            public int dnetunder;                             //** 34
            [MarshalAs(UnmanagedType.I4)]
            public int dnetsusp;                              //** 35
            [MarshalAs(UnmanagedType.I4)]
            public int viewsel;                               //** 36
            [MarshalAs(UnmanagedType.I4)]
            public int viewstatcd;                            //** 37
            [MarshalAs(UnmanagedType.I4)]
            public int mstrclno;                              //** 38
            [MarshalAs(UnmanagedType.I4)]
            public int modstat2;                              //** 39
            [MarshalAs(UnmanagedType.I4)]
            public int dnetover2;                             //** 40
            [MarshalAs(UnmanagedType.I4)]
            public int dnetunder2;                            //** 41
            [MarshalAs(UnmanagedType.I4)]
            public int dnetsusp2;                             //** 42
            [MarshalAs(UnmanagedType.I4)]
            public int juris;                                 //** 43
            [MarshalAs(UnmanagedType.I4)]
            public int copyno;                                //** 44
            [MarshalAs(UnmanagedType.I4)]
            public int otherdate;                             //** 48
            [MarshalAs(UnmanagedType.I4)]
            public int datasrce;                              //** 96
            /// <summary>
            /// ByValTStr embeds a fixed buffer of SizeConst characters in the struct. The
            /// marshaller writes at most SizeConst - 1 characters and a terminating null.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
            public string moddesc;                            //** 97 {MOD_MOD055} 
            [MarshalAs(UnmanagedType.I4)]
            public int idnum_code;                            //** 119 idnum_code from getri920
            [MarshalAs(UnmanagedType.I4)]
            public int tmp_1;                                 //** 120
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct pmodval
        {
            [MarshalAs(UnmanagedType.I4)]
            public int rec_mod;                               //** 10
            [MarshalAs(UnmanagedType.I4)]
            public int F10valcd;                              //** 11
            /// <summary>
            /// Fixed 300-character buffer inside each element, so the unmanaged size of every
            /// pmodval grows with SizeConst.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 300)]
            public string F11value; 	   	              //** 12
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct ptranval
        {
            [MarshalAs(UnmanagedType.I4)]
            public int rec_mod;                       //** 10
            [MarshalAs(UnmanagedType.I4)]
            public int F10rectran;                    //** 11
            [MarshalAs(UnmanagedType.I4)]
            public int F11valcd;                      //** 12
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 300)]
            public string F12value; 		          //** 13
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 300)]
            public string F13origval;                 //** 14
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct pstatus
        {
            [MarshalAs(UnmanagedType.I4)]
            public int rec_mod;                       //** 10
            [MarshalAs(UnmanagedType.I4)]
            public int F10statcd;                     //** 11
            [MarshalAs(UnmanagedType.I4)]
            public int F11statcyc;                    //** 12
            [MarshalAs(UnmanagedType.I4)]
            public int F12statdt;                     //** 13
            [MarshalAs(UnmanagedType.R8)]
            public double F13statamt;                 //** 14 {STATU013}
            [MarshalAs(UnmanagedType.I4)]
            public int F14cycdel;                     //** 15
            [MarshalAs(UnmanagedType.I4)]
            public int F15nxnotno;                    //** 16
            [MarshalAs(UnmanagedType.I4)]
            public int F16balcycd;                    //** 17
            /// <summary>
            /// Five-character fields keep four characters plus the terminating null.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
            public string F17dpscd;          //** 18 {STATU018}
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
            public string F18tmiacd;         //** 19 {STATU019}
            [MarshalAs(UnmanagedType.I4)]
            public int F19counter;                    //** 20
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct pnotice
        {
            [MarshalAs(UnmanagedType.I4)]
            public int rec_mod;               //** 10
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string F10nottype;          //** 11 {NOTIC011}
            [MarshalAs(UnmanagedType.I4)]
            public int F11notaocd;            //** 12
            [MarshalAs(UnmanagedType.I4)]
            public int F12notcyc;             //** 13
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
            public string F13notsccd;          //** 14 {NOTIC014}
            [MarshalAs(UnmanagedType.R8)]
            public double F14notamt;          //** 15
            [MarshalAs(UnmanagedType.I4)]
            public int F15notspcd;            //** 16
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string F16stdascd;         //** 17 {NOTIC017}
            [MarshalAs(UnmanagedType.I4)]
            public int F17dckrcd;             //** 18
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)]
            public string F18unallcd;          //** 19 {NOTIC019}
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
            public string F19nonficd;          //** 20 {NOTIC020}
            [MarshalAs(UnmanagedType.I4)]
            public int F20counter;            //** 21
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct pmfstat
        {
            [MarshalAs(UnmanagedType.I4)]
            public int rec_mod;                   //** 10
            [MarshalAs(UnmanagedType.I4)]
            public int F10mfstcd;                 //** 11
            [MarshalAs(UnmanagedType.I4)]
            public int F11mfstcyc;                //** 12
            [MarshalAs(UnmanagedType.I4)]
            public int F12mfstdt;                 //** 13
            [MarshalAs(UnmanagedType.R8)]
            public double F13mfstamt;             //** 14
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
            public string F14mfstind;              //** 15 {MFSTA015}
            [MarshalAs(UnmanagedType.I4)]
            public int F15mfselcd;                //** 16
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
            public string F16mfstacd;              //** 17 {MFSTA017}
            [MarshalAs(UnmanagedType.I4)]
            public int F17mfextdt;                //** 18
            [MarshalAs(UnmanagedType.I4)]
            public int F18counter;                //** 19
            /// <summary>
            /// The widest text field in pmfstat. A longer mfother is cut to 34 characters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 35)]
            public string F19mfother;              //** 20 {MFSTA020}
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct pabstract
        {
            [MarshalAs(UnmanagedType.I4)]
            public int rec_mod;               //** 10
            [MarshalAs(UnmanagedType.I4)]
            public int F10rectran;            //** 11
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
            public string F11abstnum;          //** 12 {ABSTR012}
            [MarshalAs(UnmanagedType.R8)]
            public double F12abstamt;         //** 13
            [MarshalAs(UnmanagedType.I4)]
            public int F13counter;            //** 14
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct pliability
        {
            [MarshalAs(UnmanagedType.I4)]
            public int rec_mod;               //** 10
            [MarshalAs(UnmanagedType.I4)]
            public int F10rectran;            //** 11
            [MarshalAs(UnmanagedType.I4)]
            public int F11liabcnt;            //** 12
            [MarshalAs(UnmanagedType.I4)]
            public int F12liabdt;             //** 13
            [MarshalAs(UnmanagedType.R8)]
            public double F13liabamt;         //** 14
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct pret11abstr
        {
            [MarshalAs(UnmanagedType.I4)]
            public int rec_mod;                   //** 10
            [MarshalAs(UnmanagedType.I4)]
            public int F10rectran;                //** 11
            [MarshalAs(UnmanagedType.I4)]
            public int F11irsnum;                 //** 12
            [MarshalAs(UnmanagedType.I4)]
            public int F12numloc;                 //** 13
            [MarshalAs(UnmanagedType.R8)]
            public double F13irsamt;              //** 14
            [MarshalAs(UnmanagedType.I4)]
            public int F14counter;                //** 15
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct pstatered
        {
            [MarshalAs(UnmanagedType.I4)]
            public int rec_mod;                   //** 10
            [MarshalAs(UnmanagedType.I4)]
            public int F10rectran;                //** 11
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
            public string F11statecd;              //** 12 {STATE012}
            [MarshalAs(UnmanagedType.R8)]
            public double F12cramt;               //** 13
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
            public string F13prseccd;              //** 14 {STATE014}
            [MarshalAs(UnmanagedType.I4)]
            public int F14counter;                //** 15
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct ptinval
        {
            [MarshalAs(UnmanagedType.I4)]
            public int recno;                   //** 10
            /// <summary>
            /// Holds the tin text inside a fixed 25-character buffer.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
            public string F10tin;                //** 11
            [MarshalAs(UnmanagedType.I4)]
            public int F11valcd;                //** 12
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 300)]
            public string F12value; 		    //** 13
            [MarshalAs(UnmanagedType.I4)]
            public int F13year;                 //** 14
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct ptranproc
        {
            [MarshalAs(UnmanagedType.I4)]
            public int code;              //** 10
            [MarshalAs(UnmanagedType.I4)]
            public int eff_date;          //** 11
            [MarshalAs(UnmanagedType.I4)]
            public int interest;          //** 12
            [MarshalAs(UnmanagedType.I4)]
            public int over_stat;         //** 13
            [MarshalAs(UnmanagedType.I4)]
            public int over_base;         //** 14
            [MarshalAs(UnmanagedType.I4)]
            public int und_stat;          //** 15
            [MarshalAs(UnmanagedType.I4)]
            public int und_base;          //** 16
            [MarshalAs(UnmanagedType.I4)]
            public int irs_asses;         //** 17
            [MarshalAs(UnmanagedType.I4)]
            public int irs_a_base;        //** 18
            [MarshalAs(UnmanagedType.I4)]
            public int irs_ref;           //** 19
            [MarshalAs(UnmanagedType.I4)]
            public int irs_r_base;        //** 20
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct ptax_type
        {
            [MarshalAs(UnmanagedType.I4)]
            public int taxtype;              //** 10
            [MarshalAs(UnmanagedType.I4)]
            public int dueday;               //** 11
            [MarshalAs(UnmanagedType.I4)]
            public int duemonth;             //** 12
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct ptrancanc
        {
            [MarshalAs(UnmanagedType.I4)]
            public int code;            //** 10
            [MarshalAs(UnmanagedType.I4)]
            public int rev_code;        //** 11
            [MarshalAs(UnmanagedType.I4)]
            public int multi_flg;       //** 12
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct ptrancode
        {
            [MarshalAs(UnmanagedType.I4)]
            public int code;               //** 10
            [MarshalAs(UnmanagedType.I4)]
            public int dbcr_sign;          //** 11
            [MarshalAs(UnmanagedType.I4)]
            public int tran_type;          //** 12
            [MarshalAs(UnmanagedType.I4)]
            public int susp_code;          //** 13
            [MarshalAs(UnmanagedType.I4)]
            public int prog_code;          //** 14
            [MarshalAs(UnmanagedType.I4)]
            public int gatt_wd;            //** 15
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct pcycles
        {
            [MarshalAs(UnmanagedType.I4)]
            public int cycle;             //** 10
            [MarshalAs(UnmanagedType.I4)]
            public int start_date;        //** 11
            [MarshalAs(UnmanagedType.I4)]
            public int end_date;          //** 12
        }

        /// <summary>
        /// Field order follows the assignments in PrepEstcorpCalc, with doubles mixed between
        /// integers. The native layout must match this field for field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct pestcorp_calc
        {
            [MarshalAs(UnmanagedType.I4)]
            public int PenCode;             //** 10
            [MarshalAs(UnmanagedType.I4)]
            public int AssDate;             //** 11
            [MarshalAs(UnmanagedType.I4)]
            public int AutoComp;            //** 12
            [MarshalAs(UnmanagedType.R8)]
            public double CurrTax;          //** 13
            [MarshalAs(UnmanagedType.I4)]
            public int LrgCorp;             //** 14
            [MarshalAs(UnmanagedType.R8)]
            public double PhcTax;           //** 15
            [MarshalAs(UnmanagedType.I4)]
            public int OvrFuel;             //** 16
            [MarshalAs(UnmanagedType.R8)]
            public double OfFuelAm;         //** 17
            [MarshalAs(UnmanagedType.I4)]
            public int FuelTb;              //** 18
            [MarshalAs(UnmanagedType.R8)]
            public double OthCred;          //** 19
            [MarshalAs(UnmanagedType.R8)]
            public double PYrTax;           //** 20
            [MarshalAs(UnmanagedType.I4)]
            public int ExcNo;               //** 21
            [MarshalAs(UnmanagedType.R8)]
            public double ExcAmt1;          //** 22
            [MarshalAs(UnmanagedType.R8)]
            public double ExcAmt2;          //** 23
            [MarshalAs(UnmanagedType.R8)]
            public double ExcAmt3;          //** 24
            [MarshalAs(UnmanagedType.R8)]
            public double ExcAmt4;          //** 25
            [MarshalAs(UnmanagedType.R8)]
            public double OpyAmt1;          //** 26
            [MarshalAs(UnmanagedType.R8)]
            public double OpyAmt2;          //** 27
            [MarshalAs(UnmanagedType.R8)]
            public double OpyAmt3;          //** 28
            [MarshalAs(UnmanagedType.R8)]
            public double OpyAmt4;          //** 29
            [MarshalAs(UnmanagedType.I4)]
            public int Pay1Tb;              //** 30
            [MarshalAs(UnmanagedType.I4)]
            public int Pay2Tb;              //** 31
            [MarshalAs(UnmanagedType.I4)]
            public int Pay3Tb;              //** 32
            [MarshalAs(UnmanagedType.I4)]
            public int Pay4Tb;              //** 33
            [MarshalAs(UnmanagedType.I4)]
            public int Pay5Tb;              //** 34
            [MarshalAs(UnmanagedType.I4)]
            public int OverCe;              //** 35
            [MarshalAs(UnmanagedType.R8)]
            public double oCeAmt;           //** 36
            [MarshalAs(UnmanagedType.I4)]
            public int CETb;                //** 37
            [MarshalAs(UnmanagedType.I4)]
            public int ExistTb;             //** 38
            [MarshalAs(UnmanagedType.I4)]
            public int ExcptTbl;            //** 39
            [MarshalAs(UnmanagedType.I4)]
            public int WithTbl;             //** 40
            [MarshalAs(UnmanagedType.R8)]
            public double WithOvr1;         //** 41
            [MarshalAs(UnmanagedType.R8)]
            public double WithOvr2;         //** 42
            [MarshalAs(UnmanagedType.R8)]
            public double WithOvr3;         //** 43
            [MarshalAs(UnmanagedType.R8)]
            public double WithOvr4;         //** 44
            [MarshalAs(UnmanagedType.R8)]
            public double WithOvr6;         //** 45
            [MarshalAs(UnmanagedType.R8)]
            public double ExcAmt6;          //** 46
            [MarshalAs(UnmanagedType.R8)]
            public double OpyAmt6;          //** 47
            [MarshalAs(UnmanagedType.I4)]
            public int Pay6Tb;              //** 48
            [MarshalAs(UnmanagedType.I4)]
            public int MonPer;              //** 49
            [MarshalAs(UnmanagedType.I4)]
            public int Per1Dt;              //** 50
            [MarshalAs(UnmanagedType.I4)]
            public int Per2Dt;              //** 51
            [MarshalAs(UnmanagedType.I4)]
            public int Per3Dt;              //** 52
            [MarshalAs(UnmanagedType.I4)]
            public int Per4Dt;              //** 53
            [MarshalAs(UnmanagedType.I4)]
            public int Per6Dt;              //** 54
            [MarshalAs(UnmanagedType.I4)]
            public int DRTb;                //** 55
            [MarshalAs(UnmanagedType.I4)]
            public int PerendDate;          //** 56
            [MarshalAs(UnmanagedType.I4)]
            public int AssBill;             //** 57
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct pestcorp_other
        {
            [MarshalAs(UnmanagedType.I4)]
            public int type;             //** 10
            [MarshalAs(UnmanagedType.I4)]
            public int qtr;              //** 11
            [MarshalAs(UnmanagedType.I4)]
            public int rectran;          //** 12
            [MarshalAs(UnmanagedType.I4)]
            public int date;             //** 13
            [MarshalAs(UnmanagedType.R8)]
            public double amt;           //** 14
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct ppenmain
        {
            [MarshalAs(UnmanagedType.I4)]
            public int pencode;              //** 10
            [MarshalAs(UnmanagedType.I4)]
            public int calcno;               //** 11
            [MarshalAs(UnmanagedType.I4)]
            public int duedate;              //** 12
            [MarshalAs(UnmanagedType.I4)]
            public int thrudate;             //** 13
            [MarshalAs(UnmanagedType.I4)]
            public int extduedate;           //** 14
            [MarshalAs(UnmanagedType.I4)]
            public int retrecdate;           //** 15
        }

        /// <summary>
        /// CharSet.Ansi is set explicitly here. It is also the default for the other structs, so
        /// all ByValTStr fields marshal as single-byte characters.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct ptr000000
        {
            [MarshalAs(UnmanagedType.I4)]
            public int rec_tran;                                    //** 10
            [MarshalAs(UnmanagedType.I4)]
            public int rec_mod;                                     //** 11
            [MarshalAs(UnmanagedType.I4)]
            public int rec_source;                                  //** 12
            [MarshalAs(UnmanagedType.I4)]
            public int code;                                        //** 13
            [MarshalAs(UnmanagedType.I4)]
            public int date;                                        //** 14
            [MarshalAs(UnmanagedType.R8)]
            public double amount;                                   //** 15
            [MarshalAs(UnmanagedType.I4)]
            public int use_incl;                                    //** 16
            [MarshalAs(UnmanagedType.I4)]
            public int use_adjdat;                                  //** 17
            [MarshalAs(UnmanagedType.I4)]
            public int use_blkdat;                                  //** 18
            [MarshalAs(UnmanagedType.I4)]
            public int x_cancel;                                    //** 19
            [MarshalAs(UnmanagedType.I4)]
            public int id_num;                                      //** 20
            [MarshalAs(UnmanagedType.I4)]
            public int tran_type;                                   //** 21
            [MarshalAs(UnmanagedType.I4)]
            public int x_recmod;                                    //** 22
            [MarshalAs(UnmanagedType.I4)]
            public int x_rectran;                                   //** 23
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 300)]
            public string rec_com;                                  //** 24
            [MarshalAs(UnmanagedType.I4)]
            public int excl_code;                                   //** 25
            [MarshalAs(UnmanagedType.I4)]
            public int carryback;                                   //** 26
            [MarshalAs(UnmanagedType.I4)]
            public int cb_year;                                     //** 27
            [MarshalAs(UnmanagedType.I4)]
            public int susp_code;                                   //** 28
            [MarshalAs(UnmanagedType.I4)]
            public int date_1;                                      //** 29
            [MarshalAs(UnmanagedType.I4)]
            public int xr_taxid;                                    //** 30
            [MarshalAs(UnmanagedType.I4)]
            public int xr_year;                                     //** 31
            [MarshalAs(UnmanagedType.I4)]
            public int xr_mo;                                       //** 32
            [MarshalAs(UnmanagedType.I4)]
            public int xr_typeno;                                   //** 33
            [MarshalAs(UnmanagedType.I4)]
            public int statexpdate;                                 //** 34
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
            public string stat_over;                                //** 35
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
            public string stat_under;                               //** 36
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst= 5)]
            public string dmiadded;                                 //** 37
            [MarshalAs(UnmanagedType.I4)]
            public int datasrce;                                    //** 38
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 25)]
            public string xr_moddesc;                               //** 39
            /// <summary>
            /// This field and those after it get no value in PrepTr000000 and are sent as null or
            /// 0. They still take up space in each element, so they must stay to keep the layout
            /// aligned with the native struct.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 15)]
            public string xr_taxid_char;
            [MarshalAs(UnmanagedType.I4)]
            public int nongatt_redux;
            [MarshalAs(UnmanagedType.I4)]
            public int tmp_1;                                       //** 40
            [MarshalAs(UnmanagedType.R8)]
            public double tmp_2;                                    //** 41
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
            public string tmp_3; //**42
        }

        /// <summary>
        /// Pairs a value code with its description. PrepValCodes fills it from the static ValCodes
        /// table.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct pvalcodes
        {
            [MarshalAs(UnmanagedType.I4)]
            public int ValCD;   // ** 10
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string ValDesc;   // ** 11
        }

        #endregion

        /// <summary>
        /// Records the twelve reply section names with the DSOut tables they correspond to. The
        /// names match the ones passed to SetTableRowsCsv in RunDMIGetData.
        /// </summary>
        private void Init(PDMIMasterFileData DSOut)
        {
            #region Unzipping files to dataset

            // Added again on each run. The entries before it stay in FileNamesCsv.
            FileNamesCsv.Add(new MapFileToTable("tranval.csv", DSOut.TranVal));
            FileNamesCsv.Add(new MapFileToTable("tr000000.csv", DSOut.TR000000));

            FileNamesCsv.Add(new MapFileToTable("tinval.csv", DSOut.Tinval));

            FileNamesCsv.Add(new MapFileToTable("status.csv", DSOut.Status));

            FileNamesCsv.Add(new MapFileToTable("statered.csv", DSOut.StateRed));

            FileNamesCsv.Add(new MapFileToTable("ret11abstr.csv", DSOut.Ret11Abstr));

            FileNamesCsv.Add(new MapFileToTable("notice.csv", DSOut.Notice));

            FileNamesCsv.Add(new MapFileToTable("modval.csv", DSOut.ModVal));

            FileNamesCsv.Add(new MapFileToTable("module.csv", DSOut.Module));

            FileNamesCsv.Add(new MapFileToTable("mfstat.csv", DSOut.MFStat));

            FileNamesCsv.Add(new MapFileToTable("liability.csv", DSOut.Liability));

            FileNamesCsv.Add(new MapFileToTable("abstract.csv", DSOut.Abstract));
            #endregion
        }

        /// <summary>
        /// Keeps only digit characters, in order, cuts the result to its first nine digits, and
        /// parses it. For example, "12-345-6789-01" gives "12345678901", which is cut to
        /// "123456789" and returns 123456789. Nine digits always fit in an int. A string with no
        /// digits returns 0. A null string throws when the loop starts.
        /// </summary>
        private int ConvertToIntId(string StringID)
        {
            // * reformat ID to remove all non-numeric characters and store as an integer
            StringBuilder ID_NUMBER = new StringBuilder();
            char cchar;
            foreach (char cchar1 in StringID)
            {
                cchar = cchar1;
                // The char.IsDigit test alone decides what is kept. '-' and '"' are not digits, so
                // they are never appended.
                if (cchar != '-' && cchar != '"' && (char.IsDigit(cchar)))
                {
                    ID_NUMBER.Append(cchar);
                }
            }
            // Cutting to nine digits keeps the largest possible value at 999999999, below
            // int.MaxValue, so Convert.ToInt32 cannot overflow here.
            StringID = (ID_NUMBER.Length > 9) ? ID_NUMBER.ToString().Substring(0, 9) : ID_NUMBER.ToString();
            if (StringID == "")
                return 0;
            else
                return Convert.ToInt32(StringID);
        }

        /// <summary>
        /// Case-sensitive. "T" returns 1, while "F", "t", an empty string, null and any other value
        /// return 0.
        /// </summary>
        private int ConvertForTto0or1(string TorF)
        {
            if (TorF == "T") 
                return 1;
            else if(TorF== "F")
                return 0;
            else
                return 0;
        }

        /// <summary>
        /// Finds one table's section in the reply and appends one row per line. For text
        /// "@|~module.csv\r\n1\t2\r\n~@|module.csv", the start tag is 15 characters long and found
        /// at 0, and the end tag is found at 20. The section body is the 5 characters "1\t2\r\n",
        /// which gives one row with values "1" and "2". Exceptions here are not caught by this
        /// method or by RunDMIGetData.
        /// </summary>
        public void SetTableRowsCsv(DataTable dt, string TableName, string ResultText)
        {
            string TableStart = TABLE_START_EXPORT + TableName + "\r\n";
            string TableEnd = TABLE_END_EXPORT + TableName;
            // Each tag is searched from the start of the whole reply, and the first match wins. A
            // name that appears twice in the reply uses only its first section.
            int start = ResultText.IndexOf(TableStart);
            int end = ResultText.IndexOf(TableEnd);
            // If either tag is missing, the method returns and the table is left unchanged.
            if (start == -1) return;
            if (end == -1) return;
            start = start + TableStart.Length;
            // end becomes the body length. If the end tag comes before the start tag, the length
            // is negative and Substring throws ArgumentOutOfRangeException.
            end = end - start;
            string TableText = ResultText.Substring(start, end); // Compacting Table String
            string[] separator = { "\r\n" };
            // Blank lines are dropped. The body is split only on "\r\n", so a lone "\n" stays
            // inside a row.
            string[] TableRowText = TableText.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            foreach (string row in TableRowText)
            {
                string RowText = row;
                // Split keeps empty fields, so "a\t\tb" gives three values with an empty middle
                // one.
                string[] RowValues = RowText.Split('\t'); // Tab Character is the Column data separator
                // DataRowCollection.Add receives the string array as its object values. Each value
                // is converted to its column's type in column order, and a bad value or more
                // values than columns throws.
                dt.Rows.Add(RowValues);
            }
        }
    }
}
