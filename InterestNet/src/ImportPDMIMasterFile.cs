/*
 * Imports tax module data into an InterestNet project from one of three sources: a
 * password-protected zip of space-delimited .FTM text tables, an in-memory TPS data set, or an
 * IDRS/CFOL request built from the ImportMaster rows. ProcessPDMIMasterFile drives the run. It
 * settles the target file and parses incoming rows into MFINNew. It then copies the open project
 * into MFINCurr, adds the same decode tables to both sets, and hands them to DMIGetDataCSharpToC,
 * which fills MFOUT. ProcessImport rebuilds dsModule and dsProc tables from MFOUT, keeping earlier
 * rows and TIN names where keys match, then either rewrites the current file or creates and opens
 * a new one. Failures come back as nonzero return codes, and DMIGetDataFailureMessages turns the
 * get-data codes into message boxes.
 */
namespace InterestNet;

using ComponentAce.Compression.Archiver;
using ComponentAce.Compression.ZipForge;
using DataVdb;
using DMICustomMessageBox;
using InterestNetSingleton;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TypedDataSets;

public sealed class ImportPDMIMasterFile : IDisposable
{
    /// <summary>
    /// Set at the end of Dispose(bool); that method is the only place that reads or writes it.
    /// </summary>
    private bool disposed;
    /// <summary>
    /// Base name of the output .DMI file, without extension. The save dialog overwrites it with the
    /// chosen name, and ProcessImport tests the target path against it before writing a new file.
    /// </summary>
    private string _fileName = "";
    private string _clientName = "";
    private string _useInit = "";
    private string _userName = "";
    private string _userOffice = "";
    private string _userComments = "";
    /// <summary>
    /// Application singleton supplying the feature list, the SysData and data paths, the static
    /// decode tables, the jurisdiction list and the startup items.
    /// </summary>
    private InterestNetSingleton.IntNetAppObj _ind;
    /// <summary>
    /// Host controls: the main form used as message-box owner, the open file path and the in-memory
    /// project data sets. It must be set before ProcessPDMIMasterFile runs, because nearly every
    /// step dereferences it.
    /// </summary>
    private IntNetCtrls _IC;
    /// <summary>
    /// Archive path. When non-empty and no IDRS feature is on, the archive is the import source; it
    /// also seeds the save dialog's starting folder.
    /// </summary>
    private string _PDMIpath;
    /// <summary>
    /// Created anew on every UnZipPDMI call and closed before that method loads any rows.
    /// </summary>
    private ZipForge _zip;
    /// <summary>
    /// The open project translated into the get-data row layout, plus the decode tables.
    /// GetCurretFile and LoadDecodeTablesforImport fill it, and it is passed as the first input to
    /// RunDMIGetData.
    /// </summary>
    private PDMIMasterFileData MFINCurr;
    /// <summary>
    /// Incoming rows parsed from the archive or the TPS data set by the Load methods, plus the same
    /// decode tables as MFINCurr.
    /// </summary>
    private PDMIMasterFileData MFINNew;
    /// <summary>
    /// Output set filled by RunDMIGetData; ProcessImport reads every table of it to build the rows
    /// that are saved.
    /// </summary>
    private PDMIMasterFileData MFOUT;
    /// <summary>
    /// Holds two different things over a run: first the snapshot of the open project made by
    /// GetCurretFile, then the freshly built import result that ProcessImport saves and
    /// ImportModuleProc exposes.
    /// </summary>
    private ImpModProc _currentModProc;
    /// <summary>
    /// CurrentFile or NewFile. ProcessPDMIMasterFile forces NewFile when no data file is open, so
    /// callers should read Destination back afterwards.
    /// </summary>
    private ImportDestination _destination;
    /// <summary>
    /// Lookup of error descriptions keyed by group and code. DMIGetDataFailureMessages reads it for
    /// the -12xxx to -15xxx bands, so LoadErrorCodes must have run first.
    /// </summary>
    private PDMIMasterFileData.ErrCodesDataTable _errCodes;
    /// <summary>
    /// When true, imf_streamout.txt in SysData is recreated holding one empty line before the
    /// get-data call; otherwise the file is only deleted.
    /// </summary>
    private bool _exportToRaw;
    /// <summary>
    /// Cleared at the start of each import. It is set after a successful get-data call and by the
    /// failure bands for response, parsing, merging and transcript-processing errors. Exposed as
    /// DumpData.
    /// </summary>
    private bool lldumpdata;
    private int _nVersion;
    /// <summary>
    /// Target path of a new file, stored as an object and compared through ToString. The literal
    /// "Canceled" marks that no path was chosen.
    /// </summary>
    private object FileToCreate = "";
    private int _imfbmf;
    private string _LapService;
    /// <summary>
    /// Passed to the get-data call as the employee number. It is filled by SetEmployee or by the
    /// EmployeeNumber property.
    /// </summary>
    private string _empoyeeNumber;
    /// <summary>
    /// Passed to the get-data call with the employee number. SetEmployee sets "9999" when no IDRS
    /// feature is on.
    /// </summary>
    private string _terminalSessionID;
    /// <summary>
    /// Rows of taxid, taxtype, period range and imfbmf from which the IDRS request string is built;
    /// it must be non-null whenever an IDRS feature is on.
    /// </summary>
    private PDMIMasterFileData.ImpMasterDataTable _impMaster;
    /// <summary>
    /// Server settings row. "Production" is cast to int and used when plap.txt is absent, and
    /// "Endpoint" is read only for IDRS calls.
    /// </summary>
    private DataRowView _serverOptions;
    /// <summary>
    /// Alternative source whose string members hold the same space-delimited text as the archive's
    /// .FTM entries.
    /// </summary>
    private TPSPlugInLib.TPSData _ftmDataSet;
    /// <summary>
    /// True only when the last RunDMIGetData call returned nonzero; reset before each call.
    /// </summary>
    private bool _dmiGetDataError = false;

    /// <summary>
    /// Takes the application singleton and creates the three working data sets, so the instance is
    /// ready for property setup and ProcessPDMIMasterFile.
    /// </summary>
    public ImportPDMIMasterFile()
    {
        _ind = IntNetAppObj.Instance;

        // The fields are still null when the constructor body starts, so each dispose-and-null
        // pair leaves just a fresh data set behind.
        if (MFINCurr != null) MFINCurr.Dispose();
        MFINCurr = null;
        MFINCurr = new PDMIMasterFileData();
        if (MFINNew != null) MFINNew.Dispose();
        MFINNew = null;
        MFINNew = new PDMIMasterFileData();
        if (MFOUT != null) MFOUT.Dispose();
        MFOUT = null;
        MFOUT = new PDMIMasterFileData();
    }

    /// <summary>
    /// Standard dispose entry: releases the data sets, then tells the runtime the finalizer need
    /// not run.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Disposes and nulls the three data sets whatever the value of disposing, so the finalizer
    /// path releases them too. A second call finds the fields null and disposes nothing more.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (MFINCurr != null) MFINCurr.Dispose();
        MFINCurr = null;
        if (MFINNew != null) MFINNew.Dispose();
        MFINNew = null;
        if (MFOUT != null) MFOUT.Dispose();
        MFOUT = null;

        if (disposed) return;
        disposed = true;
    }

    /// <summary>
    /// Runs only when Dispose was never called, because Dispose suppresses finalization.
    /// </summary>
    ~ImportPDMIMasterFile()
    {
        Dispose(false);
    }

    public int NVersion
    {
        get { return _nVersion; }
        set { _nVersion = value; }
    }

    public string FileName
    {
        get { return _fileName; }
        set { _fileName = value; }
    }

    /// <summary>
    /// Client name for a new file. When empty, ProcessImport uses the new file's name instead.
    /// </summary>
    public string ClienName
    {
        get { return _clientName; }
        set { _clientName = value; }
    }

    /// <summary>
    /// UserInit, UserName, UserOffice and UserComments are copied onto the new file's header only
    /// on the new-file path of ProcessImport.
    /// </summary>
    public string UserInit
    {
        get { return _useInit; }
        set { _useInit = value; }
    }

    public string UserName
    {
        get { return _userName; }
        set { _userName = value; }
    }

    public string UserOffice
    {
        get { return _userOffice; }
        set { _userOffice = value; }
    }

    public string UserComments
    {
        get { return _userComments; }
        set { _userComments = value; }
    }

    /// <summary>
    /// Must supply a "Production" value convertible to int and, for IDRS calls, an "Endpoint"
    /// value.
    /// </summary>
    public DataRowView ServerOption
    {
        get { return _serverOptions; }
        set { _serverOptions = value; }
    }

    public IntNetCtrls IC
    {
        get { return _IC; }
        set { _IC = value; }
    }

    /// <summary>
    /// Non-empty selects the archive as the import source when no IDRS feature is on; its folder
    /// also becomes the save dialog's initial directory.
    /// </summary>
    public string PDMIPath
    {
        get { return _PDMIpath; }
        set { _PDMIpath = value; }
    }

    /// <summary>
    /// May be changed to NewFile by ProcessPDMIMasterFile when no data file is open.
    /// </summary>
    public ImportDestination Destination
    {
        get { return _destination; }
        set { _destination = value; }
    }

    /// <summary>
    /// Must hold at least one complete row when an IDRS feature is on, or the import stops with -5
    /// or -6.
    /// </summary>
    public PDMIMasterFileData.ImpMasterDataTable ImportMasterQuery
    {
        get { return _impMaster; }
        set { _impMaster = value; }
    }

    /// <summary>
    /// Used only when PDMIPath is empty and no IDRS feature is on; each of its twelve strings is
    /// parsed into the matching MFINNew table.
    /// </summary>
    public TPSPlugInLib.TPSData FtmDataSet
    {
        get { return _ftmDataSet; }
        set { _ftmDataSet = value; }
    }

    public bool ExportToRaw
    {
        get { return _exportToRaw; }
        set { _exportToRaw = value; }
    }

    /// <summary>
    /// Handed to DMIGetDataCSharpToC as its Service before the get-data call.
    /// </summary>
    public string LapService
    {
        get { return _LapService; }
        set { _LapService = value; }
    }

    /// <summary>
    /// Null until ProcessPDMIMasterFile reaches GetCurretFile. After a successful import it holds
    /// the module and proc sets that were written.
    /// </summary>
    public ImpModProc ImportModuleProc
    {
        get { return _currentModProc; }
    }

    public string EmployeeNumber
    {
        get
        {
            return _empoyeeNumber;
        }

        set
        {
            _empoyeeNumber = value;
        }
    }

    public string TerminalSessionID
    {
        get
        {
            return _terminalSessionID;
        }

        set
        {
            _terminalSessionID = value;
        }
    }

    /// <summary>
    /// Returns the backing field, which no code in this class assigns, so it keeps its default of 0
    /// here.
    /// </summary>
    public int Imfbmf
    {
        get
        {
            return _imfbmf;
        }
    }

    /// <summary>
    /// Lets the caller decide whether to keep the get-data output. True after a successful get-data
    /// call and after the failure bands that set lldumpdata.
    /// </summary>
    public bool DumpData
    {
        get
        {
            return lldumpdata;
        }
    }

    /// <summary>
    /// Rebuilds the description table each time, in three groups. Group 1 holds the negative
    /// call_lap return codes -1 to -7, group 2 the IDRS RESPONSE-CD values 1 to 61, and group 3 the
    /// CFOL SCAP-ERROR-CD values 1 to 43. DMIGetDataFailureMessages finds rows with
    /// FindByerrRecerrCode(group, code).
    /// </summary>
    public void LoadErrorCodes()
    {
        _errCodes = new PDMIMasterFileData.ErrCodesDataTable();
        // Group 1 codes are stored negative because the -12xxx and -13xxx bands add 12000 or 13000
        // without taking the absolute value; for example -13005 maps to -5 here.
        _errCodes.AddErrCodesRow(1, -1, "Host unreachable (LAP not running) or Host file not found");
        _errCodes.AddErrCodesRow(1, -2, "Cmd_str or file has bad format");
        _errCodes.AddErrCodesRow(1, -3, "No data found (in test mode--no matching command code or file or file empty).  Also returned when argument given to function invalid pointer.");
        _errCodes.AddErrCodesRow(1, -4, "Buffer given for data too small");
        _errCodes.AddErrCodesRow(1, -5, "malloc() failed");
        _errCodes.AddErrCodesRow(1, -6, "User does not have proper authorization to run command (not a known user).");
        _errCodes.AddErrCodesRow(1, -7, "Creating or writing a file in call_lapf() failed, or no LAP functionality installed.);");

        // Group 2 is reached from the -14xxx band by taking the absolute value; for example -14007
        // maps to code 7.
        _errCodes.AddErrCodesRow(2, 1, "DEFINER INVALID");
        _errCodes.AddErrCodesRow(2, 2, "TIN INVALID");
        _errCodes.AddErrCodesRow(2, 3, "MFT INVALID");
        _errCodes.AddErrCodesRow(2, 4, "TAX PERIOD INVALID");
        _errCodes.AddErrCodesRow(2, 5, "PLAN NUMBER INVALID");
        _errCodes.AddErrCodesRow(2, 6, "TIN INCONSISTENT WITH DISPLAY-FILE-SOURCE-CD");
        _errCodes.AddErrCodesRow(2, 7, "MFT INCONSISTENT WITH TIN");
        _errCodes.AddErrCodesRow(2, 8, "TAX PERIOD INCONSISTENT WITH MFT");
        _errCodes.AddErrCodesRow(2, 9, "TIN-AND-DISP-FILE-SOURCE-CD IS INVALID");
        _errCodes.AddErrCodesRow(2, 10, "TYPE OF DATA REQUESTED IS INVALID");
        _errCodes.AddErrCodesRow(2, 11, "INVALID RECORD REQUESTED");
        _errCodes.AddErrCodesRow(2, 12, "INVALID ROUTING REQUEST - R/FOF REQUEST CAN ONLY BE ROUTED TO ONE OF TCC'S FIVE CONSOLIDATED SERVICE CENTERS (ATSC(07), KCSC(09), CSC(17), MSC(49) OR  FSC(89)");
        _errCodes.AddErrCodesRow(2, 13, "INVALID REQUEST - R/FOF REQUEST MUST HAVE HAVE VALID IMF TIN-AND-DISPL-FILE-SOURCE-CD");
        _errCodes.AddErrCodesRow(2, 14, "MFT AND TAX PRD NOT SPECIFIED");
        _errCodes.AddErrCodesRow(2, 15, "TIF 50/80 NOT REQUESTED");
        _errCodes.AddErrCodesRow(2, 16, "NAP ERROR FOR ENTCK");
        _errCodes.AddErrCodesRow(2, 17, "NAP ERROR TIF ACCOUNT PRESENT");
        _errCodes.AddErrCodesRow(2, 18, "NAP RECORD FOUND, INSIGNIFICANT ADDRESS DATA");
        _errCodes.AddErrCodesRow(2, 19, "NAP NOT AVAILABLE FOR ADDRS");
        _errCodes.AddErrCodesRow(2, 20, "INVALID NAP REQUEST FOR ADDRS");
        _errCodes.AddErrCodesRow(2, 21, "INVALID LDI-REQ-IND");
        _errCodes.AddErrCodesRow(2, 22, "INVALID LDI-GROUP-IND");
        _errCodes.AddErrCodesRow(2, 23, "INVALID REQUESTER-ID");
        _errCodes.AddErrCodesRow(2, 24, "TIN REQUIRED");
        _errCodes.AddErrCodesRow(2, 25, "UNISYS SYSTEM ERROR (SIR/Initialization/Get Input error)");
        _errCodes.AddErrCodesRow(2, 26, "INVALID NAME CONTROL");
        _errCodes.AddErrCodesRow(2, 27, "IHXFER TIMEOUT");
        _errCodes.AddErrCodesRow(2, 28, "IHXFER ERROR");
        _errCodes.AddErrCodesRow(2, 29, "IHXFER IBM ABEND");
        _errCodes.AddErrCodesRow(2, 30, "SYSTEM ERROR ON ACCESS/UPDATE");
        _errCodes.AddErrCodesRow(2, 31, "ACCESS TEMPORARILY DENIED RETRY");
        _errCodes.AddErrCodesRow(2, 32, "xTIFn AREA NOT AVAILABLE");
        _errCodes.AddErrCodesRow(2, 33, "INVALID AMOUNT");
        _errCodes.AddErrCodesRow(2, 34, "INVALID CONTROL-NUMBER");
        _errCodes.AddErrCodesRow(2, 35, "INVALID DO-SC-CD");
        _errCodes.AddErrCodesRow(2, 36, "IHXFER MCC CICS NOT AVAILABLE");
        _errCodes.AddErrCodesRow(2, 37, "INVALID GUF UNPOSTABLE AMOUNT");
        _errCodes.AddErrCodesRow(2, 38, "NO GUF DATA AVAILABLE");
        _errCodes.AddErrCodesRow(2, 39, "NO DATA REVERSE VALIDITY ON REF");
        _errCodes.AddErrCodesRow(2, 40, "NO TIF DATA AVAILABLE");
        _errCodes.AddErrCodesRow(2, 41, "NO DATA REVERSE VALIDITY ON ITIF");
        _errCodes.AddErrCodesRow(2, 42, "NO DATA REVERSE VALIDITY ON BTIF");
        _errCodes.AddErrCodesRow(2, 43, "NO DATA REVERSE VALIDITY ON IRAF");
        _errCodes.AddErrCodesRow(2, 44, "ONLY TIF ENTITY DATA AVAILABLE");
        _errCodes.AddErrCodesRow(2, 45, "NO AIMS DATA AVAILABLE");
        _errCodes.AddErrCodesRow(2, 46, "TBD");
        _errCodes.AddErrCodesRow(2, 47, "TBD");
        _errCodes.AddErrCodesRow(2, 48, "TBD");
        _errCodes.AddErrCodesRow(2, 49, "NO NAP DATA AVAILABLE");
        _errCodes.AddErrCodesRow(2, 50, "IHXFER DCC CICS NOT AVAILABLE");
        _errCodes.AddErrCodesRow(2, 51, "NO REF/SREF/FOF DATA AVAILABLE");
        _errCodes.AddErrCodesRow(2, 52, "INVALID REQUEST - R/FOF REQUEST MUST NOT BE COMBINED WITH ANY OTHER DATA REQUEST");
        _errCodes.AddErrCodesRow(2, 53, "NO URF/XSF DATA AVAILABLE");
        _errCodes.AddErrCodesRow(2, 54, "NO DCF DATA AVAILABLE");
        _errCodes.AddErrCodesRow(2, 55, "NO 100 % PENALTY DATA AVAILABLE");
        _errCodes.AddErrCodesRow(2, 56, "INVALID REQUEST - ONLY 100% PENALTY DATA CAN BE REQUESTED USING 'SIAPN'");
        _errCodes.AddErrCodesRow(2, 57, "CONTROL NUMBER/NAME CONTROL MISMATCH");
        _errCodes.AddErrCodesRow(2, 58, "CONTROL NUMBER/AMOUNT MISMATCH");
        _errCodes.AddErrCodesRow(2, 59, "CONTROL NUMBER/BOTH NC & AMT MISMATCH");
        _errCodes.AddErrCodesRow(2, 60, "INVALID REQUEST  - NO DATA REQUEST CAN BE COMINED EXCEPT TIF, AIMS, AND NAP");
        _errCodes.AddErrCodesRow(2, 61, "IHXFER TEMPORARILY DOWN, RESUBMIT REQUEST");

        // Group 3 is reached from the -15xxx band the same way; for example -15002 maps to code 2.
        _errCodes.AddErrCodesRow(3, 1, "Input Length Error");
        _errCodes.AddErrCodesRow(3, 2, "Requested Record Not On File");
        _errCodes.AddErrCodesRow(3, 3, "Abnormal Condition - Contact Programmer");
        _errCodes.AddErrCodesRow(3, 4, "Incorrect Spacing Between Transaction ID and TIN");
        _errCodes.AddErrCodesRow(3, 5, "TIN Not Numeric");
        _errCodes.AddErrCodesRow(3, 6, "Files Not Available");
        _errCodes.AddErrCodesRow(3, 7, "NUMBER-OF-DOCUMENTS in Case Major Incorrect");
        _errCodes.AddErrCodesRow(3, 8, "Output Length Error");
        _errCodes.AddErrCodesRow(3, 9, "TAX-YEAR/TAX-PERIOD Invalid");
        _errCodes.AddErrCodesRow(3, 10, "DOC-CD Invalid");
        _errCodes.AddErrCodesRow(3, 11, "Communication Area Not Properly Passed - Contact Programmer");
        _errCodes.AddErrCodesRow(3, 12, "TIN-TYPE Invalid");
        _errCodes.AddErrCodesRow(3, 13, "Case Major Found - No Case Minors");
        _errCodes.AddErrCodesRow(3, 14, "COMMAND-CODE-DEFINER Invalid");
        _errCodes.AddErrCodesRow(3, 15, "MRS Request Generated");
        _errCodes.AddErrCodesRow(3, 16, "MRS Request Unsuccessful - Contact Programmer");
        _errCodes.AddErrCodesRow(3, 17, "MFT-CD, FILE-SOURCE-CD and TIN-TYPE Inconsistent");
        _errCodes.AddErrCodesRow(3, 18, "COMMAND-CODE-DEFINER Not Available At This Time");
        _errCodes.AddErrCodesRow(3, 19, "PY2008 File Closed or Disabled - Contact Programmer");
        _errCodes.AddErrCodesRow(3, 20, "DUPLICATE-AMENDMENT-NUM and DUPLICATE-SEQUENCE-NUMBER Out of Balance");
        _errCodes.AddErrCodesRow(3, 21, "PY2006 File Closed or Disabled - Contact Programmer");
        _errCodes.AddErrCodesRow(3, 22, "PY2007 File Closed or Disabled - Contact Programmer");
        _errCodes.AddErrCodesRow(3, 23, "MFT-CD Invalid");
        _errCodes.AddErrCodesRow(3, 24, "MFT-CD and TAX-PERIOD Inconsistent");
        _errCodes.AddErrCodesRow(3, 25, "IRMF-DOC-CD and TAX-PERIOD-YEAR are Inconsistent");
        _errCodes.AddErrCodesRow(3, 26, "Not Enough Space - GETMAIN");
        _errCodes.AddErrCodesRow(3, 27, "No Space Acquired - FREEMAIN");
        _errCodes.AddErrCodesRow(3, 28, "BRTF-DOC-CD and MFT-CD are Inconsistent");
        _errCodes.AddErrCodesRow(3, 29, "Reserved for SCOP");
        _errCodes.AddErrCodesRow(3, 30, "Reserved for SCOP");
        _errCodes.AddErrCodesRow(3, 31, "Reserved for SCOP");
        _errCodes.AddErrCodesRow(3, 32, "Reserved for SCOP");
        _errCodes.AddErrCodesRow(3, 33, "Reserved for SCOP");
        _errCodes.AddErrCodesRow(3, 34, "PLAN-NUMBER Invalid");
        _errCodes.AddErrCodesRow(3, 35, "Module requested is on the recoverable retention register and is being retrieved.  Resubmit request in 20 minutes.");
        _errCodes.AddErrCodesRow(3, 36, "This record was previously requested from the recoverable retention register, but could not be processed.  Please contact SCAP programmers.");
        _errCodes.AddErrCodesRow(3, 37, "DB2 not available");
        _errCodes.AddErrCodesRow(3, 38, "SCAPDR (CAF) Requests:  NOTICE-REFUND-INDICATOR is not \"N\" or \"R\" OR SCAP-RECORD-TYPE is not \"D\" or \"S\".");
        _errCodes.AddErrCodesRow(3, 39, "A program that is called by a SCAP program has not been defined in production. Please call On-Line Systems Software on (555)555-0100 and tell them which SCAPD command code definer you were requesting.");
        _errCodes.AddErrCodesRow(3, 40, "CHECK-NUMBER/CHECK-SYMBOL not numeric and greater than zero.");
        _errCodes.AddErrCodesRow(3, 41, "PY2019 File Closed or Disabled - Contact Programmer.");
        _errCodes.AddErrCodesRow(3, 42, "PY2011 File Closed or Disabled - Contact Programmer.");
        _errCodes.AddErrCodesRow(3, 43, "PY2012 File Closed or Disabled - Contact Programmer.");
    }

    /// <summary>
    /// Fills the employee number and terminal session ID that ProcessPDMIMasterFile passes to the
    /// get-data call.
    /// </summary>
    public void SetEmployee()
    {
        // With either IDRS feature the values come from gina.txt in SysData. If that file is
        // missing, both fields keep whatever they held before.
        if (_ind.Features.Contains((int)Features.IDRSSpecialInit) || _ind.Features.Contains((int)Features.IDRS))
        {
            if (File.Exists(_ind.SysData + "\\gina.txt"))
            {
                using (StreamReader reader = new StreamReader(_ind.SysData + "\\gina.txt"))
                {
                    char[] charSeparators = new char[] { ',' };
                    string line;

                    // Only the first line is read, and it must contain at least one comma, because
                    // result[1] is indexed unconditionally. For example "12345,TS7" gives employee
                    // "12345" and session "TS7"; any fields after the second are ignored.
                    if ((line = reader.ReadLine()) != null)
                    {
                        var result = line.Split(charSeparators);

                        _empoyeeNumber = result[0];
                        _terminalSessionID = result[1];
                    }
                }
            }
        }
        else
        {
            // Without an IDRS feature there is no employee, and the fixed session ID "9999" is
            // used.
            _empoyeeNumber = "";
            _terminalSessionID = "9999";
        }
    }

    /// <summary>
    /// Runs one complete import and returns 0 on success or when the user cancels the save dialog.
    /// Its own failure codes are -4 (data path missing), -5 (no ImportMaster rows), -6 (no complete
    /// row) and -9 (get-data produced no modules). Codes from UnZipPDMI, LoadProcessData,
    /// RunDMIGetData and ProcessImport are returned unchanged. The steps must run in the order
    /// shown, because each fills a data set the next one reads.
    /// </summary>
    public int ProcessPDMIMasterFile()
    {
        SaveFileDialog SaveFile;

        // A new file is needed when one is requested or when no data file is open; in the second
        // case Destination is switched to NewFile so ProcessImport takes the new-file path.
        if (_destination == ImportDestination.NewFile || _IC.CurrentDataFile.FilePath == null)
        {
            _destination = ImportDestination.NewFile;
            // The sentinel stays in place unless a path is chosen, and the check after this block
            // turns it into a silent return of 0.
            FileToCreate = "Canceled";
            // IDRS users get no dialog: the file always goes to the configured data folder, named
            // after _fileName.
            if (_ind.Features.Contains((int)Features.IDRSSpecialInit) || _ind.Features.Contains((int)Features.IDRS))
            {
                if (Directory.Exists(_ind.IRSDataPath))
                {
                    FileToCreate = _ind.IRSDataPath + "\\" + _fileName + ".DMI";
                }
                else
                {
                    DMIMessageBox.Show(_IC.MainFrm, "The default user directory '" + _ind.IRSDataPath + "' does not exist or is not accessible.  " +
                        "This directory must be in place for IRS users to save data.", "Data Path Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Without that folder nothing can be saved, so the import stops before any
                    // data is fetched.
                    return -4;
                }
            }
            else
            {
                SaveFile = new SaveFileDialog();
                // Starts in the archive's folder when an archive path is set; otherwise in the
                // open file's folder, or in no particular folder when that file does not exist.
                if (_PDMIpath != null && _PDMIpath.Length > 0)
                    SaveFile.InitialDirectory = Path.GetDirectoryName(_PDMIpath);
                else
                    SaveFile.InitialDirectory = File.Exists(_IC.CurrentDataFile.FilePath) ? Path.GetDirectoryName(_IC.CurrentDataFile.FilePath) : "";
                SaveFile.FileName = _fileName + ".DMI";
                SaveFile.Filter = "Save as InterestNet File (*.DMI)|*.DMI";
                SaveFile.Title = "Save DMI File";
                if (SaveFile.ShowDialog(_IC.MainFrm) == DialogResult.OK)
                {
                    // The extension check is case-sensitive and looks anywhere in the name; for
                    // example "Case1" becomes "Case1.DMI".
                    if (!SaveFile.FileName.Contains(".DMI"))
                    {
                        FileToCreate = SaveFile.FileName + ".DMI";
                    }
                    else
                    {
                        FileToCreate = SaveFile.FileName;
                    }

                    // Keeps _fileName in step with the chosen path so that ProcessImport's
                    // Contains test and the new file's name agree.
                    _fileName = Path.GetFileNameWithoutExtension(FileToCreate.ToString());
                }
            }

            // A cancelled dialog ends the run before error codes, inputs or the status screen are
            // touched.
            if (FileToCreate.ToString() == "Canceled")
                return 0;
        }

        // Loaded here so that DMIGetDataFailureMessages can resolve descriptions if the get-data
        // call fails later.
        LoadErrorCodes();
        lldumpdata = false;

        ArrayList TinArray = null; ;
        bool ReturnToTranProc = true;
        var parms = new ImpPDMIMasterParams();
        var tinList = new List<string>();

        // Handle IDRS Call
        if (_ind.Features.Contains((int)Features.IDRSSpecialInit) || _ind.Features.Contains((int)Features.IDRS))
        {
            // IDRS imports are driven entirely by the ImportMaster rows, so an empty table stops
            // the run with -5.
            if (_impMaster.Count() == 0)
            {
                DMIMessageBox.Show(_IC.MainFrm, "No required fields have been entered.", "Import Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -5;
            }

            // Each usable row adds one caret-delimited group. For example, taxid "ab12", taxtype
            // 30, perFrom "2019/12", perTo null and imfbmf 1 give "AB12^30^2019/12^2019/12^1^".
            // Periods must be at least 7 characters with the year in positions 0 to 3 and the
            // month in 5 to 6, or Substring throws. Rows lacking taxid, taxtype or perFrom are
            // skipped.
            var requestQueryPart = new System.Text.StringBuilder();

            // Build request query from number of rows in data set
            foreach (PDMIMasterFileData.ImpMasterRow row in _impMaster)
            {
                // Skip over invalid / incomplete records
                if (row.IstaxidNull() || row.IstaxtypeNull() || row.IsperFromNull())
                    continue;

                // Set perTo and perFrom together as required
                if (row.IsperToNull() || row.perTo.Length == 0 || row.perTo == "0000/00")
                {
                    // A blank, null or "0000/00" end period becomes the start period, so a
                    // single-period request still sends both bounds.
                    row.perTo = row.perFrom;
                }

                // Append to query and fill string placeholders
                // Use caret symbol "^" as a delimiter between columns
                requestQueryPart.Append(
                    row.taxid.ToUpper() +
                    "^" + row.taxtype.ToString() +
                    "^" + (!row.IsperFromNull() ? row.perFrom.Substring(0, 4).PadLeft(4, '0') + "/" + row.perFrom.Substring(5, 2).PadLeft(2, '0') : "") +
                    "^" + (!row.IsperToNull() ? row.perTo.Substring(0, 4).ToString().PadLeft(4, '0') + "/" + row.perTo.Substring(5, 2).PadLeft(2, '0') : "") +
                    "^" + row.imfbmf.ToString() + "^");

                // Collects distinct tax IDs exactly as entered (case-sensitive, before
                // upper-casing). The count becomes TinCnt on the get-data interface.
                if (!tinList.Contains(row.taxid))
                {
                    tinList.Add(row.taxid);
                }
            }

            // Every row was skipped as incomplete, so there is nothing to request.
            if (requestQueryPart.Length == 0)
            {
                DMIMessageBox.Show(_IC.MainFrm, "All required fields have not been entered.", "Import Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -6;
            }

            parms.IRSQuery = requestQueryPart.ToString();
        }

        // Either IDRS feature selects the IDRS call code; otherwise the call is a CFOL call.
        parms.CallCode = _ind.Features.Contains((int)Features.IDRSSpecialInit) || _ind.Features.Contains((int)Features.IDRS) ? (int)CallCode.LAPIDRS : (int)CallCode.LAPCFOL;
        // The mere presence of plap.txt in SysData switches to the test server code; otherwise the
        // Production value from the server options row is used.
        parms.ServerCode = File.Exists(_ind.SysData + "\\plap.txt") ? (int)LAPServer.TestAA : (int)_serverOptions["Production"];
        // Only IDRS calls carry an endpoint; CFOL calls send an empty string.
        parms.ServerEndpoint = parms.CallCode == (int)CallCode.LAPIDRS ? _serverOptions["Endpoint"].ToString() : string.Empty;
        parms.EmployeeNumber = _empoyeeNumber;
        parms.TerminalSessionID = _terminalSessionID;

        string message = parms.CallCode == (int)CallCode.LAPIDRS ? "Importing MasterFile Data...\n\n      Please Wait" : "Importing Processed Transcript Data...\n\n      Please Wait";

        // Lets pending window messages run before the parent window is hidden and the status
        // screen appears.
        Application.DoEvents();
        if (_IC.ParentTranProc != null && !_IC.ParentTranProc.IsDisposed)
            _IC.ParentTranProc.Visible = false;

        // The status screen is positioned over the main form using its current bounds.
        CalcStatus cs = new CalcStatus(_IC.MainFrm.Top, _IC.MainFrm.Left, _IC.MainFrm.Height, _IC.MainFrm.Width);
        // TinArray is still null and ReturnToTranProc still true, as set above, so the wait screen
        // is shown on every run that gets this far.
        if (TinArray == null)
        {
            if (ReturnToTranProc)
            {
                cs.Show();
                cs.launchPrepScreen(message, false);
            }
        }

        // The archive is the source only for non-IDRS imports with a path set. Its parse errors
        // return here, before the open project is copied.
        if (_PDMIpath != null && _PDMIpath.Length > 0 && !_ind.Features.Contains((int)Features.IDRSSpecialInit) && !_ind.Features.Contains((int)Features.IDRS))
        {
            int rc = UnZipPDMI();
            if (rc != 0)
                return rc;
        }
        else if (_ftmDataSet != null && !_ind.Features.Contains((int)Features.IDRSSpecialInit) && !_ind.Features.Contains((int)Features.IDRS))
        {
            // Used only when no archive path is set but a TPS data set was supplied.
            int rc = LoadProcessData();
            if (rc != 0)
                return rc;
        }

        // Copies the open project (or nothing, for a new file) into MFINCurr. It runs after
        // MFINNew is filled and before the decode tables are appended to both sets.
        int result = GetCurretFile();
        if (result != 0)
            return result;

        // Both input sets must carry the decode tables before the get-data call reads them.
        LoadDecodeTablesforImport();

        _dmiGetDataError = false;
        // Removed on every run and recreated only when ExportToRaw is set, so the file exists
        // afterwards only for raw-export runs.
        if (File.Exists(_ind.SysData + "\\imf_streamout.txt"))
            File.Delete(_ind.SysData + "\\imf_streamout.txt");

        // Import IMF from CFOL
        if (_exportToRaw)
        {
            String line = "";
            System.IO.StreamWriter file = new StreamWriter(_ind.SysData + "\\imf_streamout.txt");
            file.WriteLine(line);

            file.Close();
        }

        // The interface is disposed as soon as the call returns. Its result code is kept in result
        // for the checks below.
        using (DMIGetDataCSharpToC oInterface = new DMIGetDataCSharpToC(_IC))
        {
            oInterface.Service = _LapService;
            oInterface.TinCnt = tinList.Count;
            // Reads the current and incoming sets and the request parameters, and writes the
            // merged tables into MFOUT; a nonzero return means MFOUT is not used.
            result = oInterface.RunDMIGetData(MFINCurr, MFINNew, parms, MFOUT);
        }

        // The status screen is closed before the failure message so the message box is not hidden
        // behind it.
        if (result != 0)
        {
            cs.Dispose();
            _dmiGetDataError = true;
            DMIGetDataFailureMessages(result);
            return result;
        }

        // Marks that get-data output exists, for callers that read DumpData.
        this.lldumpdata = true;

        // A successful call that yields no modules is treated as a failure with -9 and no message.
        if (MFOUT.Module.Count == 0)
        {
            cs.Dispose();
            return -9;
        }

        // Any nonzero code from ProcessImport is returned as is; the status screen is closed on
        // both paths.
        result = ProcessImport();

        if (result != 0)
        {
            cs.Dispose();
            return result;
        }

        cs.Dispose();

        return 0;
    }

    public bool DMIGetDataError
    {
        get
        {
            return _dmiGetDataError;
        }
    }

    /// <summary>
    /// Shows one message for a get-data failure code. The bands are tested in the order written and
    /// the first match wins. Some bands also set lldumpdata so the caller can keep the output.
    /// </summary>
    public void DMIGetDataFailureMessages(int lnretval)
    {
        // ************** Pass Through Error Messages *********************/
        if ((lnretval <= -1 && lnretval >= -999) ||
            (lnretval <= -16001 && lnretval >= -16999))
        {
            DMIMessageBox.Show(_IC.MainFrm, "The data import could not be performed.  DMI Error code: "
                + lnretval + ".", "Data Import Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }

        // ************** No Data Error Messages **************************/
        if (lnretval == -11001)
        {
            DMIMessageBox.Show(_IC.MainFrm, "The data import could not be performed.  None of the specified module data " +
                "was located on either the IDRS or CFOL archives.  DMI Error code: " + lnretval + ".", "Data Import Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }

        // ************** Split Record Error Messages *********************/
        if (lnretval == -11003)
        {
            DMIMessageBox.Show(_IC.MainFrm, "The data import could not be performed.  The module data returned contains IDRS split" +
                " records, which are not currently handled.  DMI Error code: " + lnretval + ".", "Data Import Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }

        // ************** No Service Cannot Be Obtained *********************/
        if (lnretval == -12001)
        {
            DMIMessageBox.Show(_IC.MainFrm, "The data import could not be performed.  Neither using the web service or the call_lap( ) function", "Data Import Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }

        // ************** IDRS Call_LAP Error Messages ********************/
        if (lnretval <= -12002 && lnretval >= -12999)
        {
            lnretval = -12002;
            int errorCodeLocal = lnretval + 12000;
            PDMIMasterFileData.ErrCodesRow eRow = _errCodes.FindByerrRecerrCode(1, errorCodeLocal);
            string errorDescLocal = ((eRow != null) ? (eRow.errDesc) : "<<ERROR CODE NOT FOUND>>");

            DMIMessageBox.Show(_IC.MainFrm, "The data import could not be performed.  The call_lap( ) function has returned " +
                "an error code of " + errorCodeLocal + " which corresponds to the following error description:" +
                "\n\n \"" + errorDescLocal + "\"" + "\n\nDMI Error code: " +
                lnretval + ".", "Data Import Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }

        // ************** IDRS Call_LAP Error Messages ********************/
        if (lnretval <= -13001 && lnretval >= -13999)
        {
            int errorCodeLocal = lnretval + 13000;
            PDMIMasterFileData.ErrCodesRow eRow = _errCodes.FindByerrRecerrCode(1, errorCodeLocal);
            String errorDescLocal = ((eRow != null) ? (eRow.errDesc) : "<<ERROR CODE NOT FOUND>>");

            DMIMessageBox.Show(_IC.MainFrm, "The data import could not be performed.  The call_lap( ) function has returned " +
                "an error code of " + errorCodeLocal + " which corresponds to the following error description:" +
                "\n\n\"" + errorDescLocal + "\"" + "\n\nDMI Error code: " + lnretval + ".", "Data Import Failed",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }

        // ************** IDRS Response Error Messages ********************/
        if (lnretval <= -14001 && lnretval >= -14999)
        {
            int errorCodeLocal = System.Math.Abs(lnretval + 14000);
            PDMIMasterFileData.ErrCodesRow eRow = _errCodes.FindByerrRecerrCode(2, errorCodeLocal);
            String errorDescLocal = ((eRow != null) ? (eRow.errDesc) : "<<ERROR CODE NOT FOUND>>");

            DMIMessageBox.Show(_IC.MainFrm, "The data import could not be performed.  The IDRS string returned by the call_lap( ) function " +
                "contains a RESPONSE-CD value of " + System.Math.Abs(lnretval + 14000) + " which corresponds to the following \n" +
                "error description:\n\n\"" + errorDescLocal + "\"" + "\n\nDMI Error code: " +
                lnretval + ".", "Data Import Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            // Response errors still produced returned data, so the caller is told it may keep that
            // data.
            lldumpdata = true;
            return;
        }

        // ************** CFOL Call_LAP Error Messages ********************/
        if (lnretval <= -15001 && lnretval >= -15999)
        {
            int errorCodeLocal = System.Math.Abs(lnretval + 15000);
            PDMIMasterFileData.ErrCodesRow eRow = _errCodes.FindByerrRecerrCode(3, errorCodeLocal);
            String errorDescLocal = ((eRow != null) ? (eRow.errDesc) : "<<ERROR CODE NOT FOUND>>");

            DMIMessageBox.Show(_IC.MainFrm, "The data import could not be performed.  The CFOL string returned by the call_lap( ) function " +
                "contains a SCAP-ERROR-CD value of " + System.Math.Abs(lnretval + 15000) + " which corresponds to the following \n" +
                "error description:\n\n\"" + errorDescLocal + "\"" + "\n\nDMI Error code: " +
                lnretval + ".", "Data Import Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            lldumpdata = true;
            return;
        }

        // ************** File Search Error Messages **********************/
        if (lnretval <= -16001 && lnretval >= -16999)
        {
            DMIMessageBox.Show("The data import could not be performed because one of the data files could not be found or was corrupt.  " +
                "DMI Error code: " + lnretval + ".", "Data Import Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }

        // ************** LAP Server Table Error Messages *****************/
        if (DataUtil.Between(lnretval, -17001, -17004))
        {
            DMIMessageBox.Show("The data import could not be performed because the environmental variable SERVERTABLE" +
                " could not be established in the DMIGetData.dll.  DMI Error code: " + lnretval + ".", "Data Import Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }
        // -17005 means the server table file is missing from the installation root.
        if (lnretval == -17005)
        {
            DMIMessageBox.Show("The data import could not be performed because the \"servertable\" file could not be found in the root " +
                "of the installation.  Please report this error to Support.  Error code: " + lnretval + ".", "Data Import Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }
        // -17006 and -17007 mean the server code could not be mapped from the server table.
        if (DataUtil.InList(lnretval, -17006, -17007))
        {
            DMIMessageBox.Show("The data import could not be performed because the correct LAP server code could not be mapped from the " +
                "\"servertable\" file.  Please report this error to Support.  DMI Error code: " +
                lnretval + ".", "Data Import Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }
        // -17008 flags the employee number and -17009 the terminal session ID; the message names
        // whichever one applies.
        if (DataUtil.InList(lnretval, -17008, -17009))
        {
            String userId = (lnretval == -17008) ? "IDRS Employee Number" : "Terminal Session ID";

            DMIMessageBox.Show("The data import could not be performed because the " + userId + " was not in the correct format.  " +
                "Please re-enter the value and try again.  If the error re-occurs, report it to Support.  DMI Error code: " +
                lnretval + ".", "Data Import Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }

        // ************** MFUIRU Errors ***********************************/
        if (DataUtil.InList(lnretval, -18001, -18002))
        {
            if (File.Exists(_ind.SysData + "\\mfuiru_error.txt"))
            {
                String errorDescLocal = "";
                using (StreamReader file = File.OpenText(_ind.SysData + "\\mfuiru_error.txt"))
                {
                    errorDescLocal = file.ReadToEnd();
                }

                // The file is deleted once read, so a later failure cannot show its text again.
                File.Delete(_ind.SysData + "\\mfuiru_error.txt");

                DMIMessageBox.Show("The data import could not be performed because there was a MFUIRU wrapper function error.  The specific \n" +
                    " error description returned was: \n\n          " + errorDescLocal + "\n\nDMI error code: " +
                    lnretval + ".", "Data Import Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DMIMessageBox.Show("The data import could not be performed because there was a MFUIRU wrapper function error.  " +
                "Please report this error to Support.\n\n" + "DMI error code " + lnretval + ".", "Data Import Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }

        // ************** DMIGETData Parsing Error Messages ***************/
        if (lnretval <= -20000 && lnretval >= -29999)
        {
            DMIMessageBox.Show("The data import could not be performed.  There has been an error in the Data Parsing function.  DMI Error code: "
                + lnretval + ".", "Data Import Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            this.lldumpdata = true;
            return;
        }

        // ************** DMIGETData Merging Error Messages ***************/
        if (lnretval <= -30000 && lnretval >= -39999)
        {
            DMIMessageBox.Show("The data import could not be performed.  There has been an error in the Data Merging function.  DMI Error code: "
                + lnretval + ".", "Data Import Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            this.lldumpdata = true;
            return;
        }

        // ************** Transcript Processing Error Messages ************/
        if (lnretval <= -40000 && lnretval >= -49999)
        {
            DMIMessageBox.Show("The data import could not be performed.  There has been an error in the Transcript Processing function.  DMI Error code: "
                + lnretval + ".", "Data Import Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            this.lldumpdata = true;
            return;
        }

        // ************** Default Error Message ***************************/
        DMIMessageBox.Show("The data import could not be performed.  DMI Error code: " + lnretval + ".", "Data Import Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    /// <summary>
    /// Builds the final module and proc data sets from MFOUT and writes them to the current file or
    /// a new file. Only modules and transcripts present in MFOUT end up in the result; snapshot
    /// rows merely supply a prior version. Returns 0, a save error code, or a new-file error offset
    /// by -4000 or -5000.
    /// </summary>
    private int ProcessImport()
    {
        // Copies the snapshot's TIN, Module and Transcript tables before _currentModProc is
        // replaced, because the loops below look up earlier rows in these copies.
        dsModule.TINDataTable tempTIN = new dsModule.TINDataTable();
        tempTIN.Merge(_currentModProc.module.TIN);
        dsModule.ModuleDataTable tempmodule = new dsModule.ModuleDataTable();
        tempmodule.Merge(_currentModProc.module.Module);
        dsModule.TranscriptDataTable temptran = new dsModule.TranscriptDataTable();
        temptran.Merge(_currentModProc.module.Transcript);
        // From here _currentModProc is the empty result being built, not the snapshot.
        _currentModProc = null;
        _currentModProc = new ImpModProc();
        _currentModProc.module = new dsModule();
        _currentModProc.proc = new dsProc();
        foreach (PDMIMasterFileData.ModuleRow r in MFOUT.Module)
        {
            // A module not in the snapshot is built from MFOUT's fields. The "T" flags become 1
            // and any other value becomes 0.
            if (tempmodule.FindByModNo(r.ModNo) == null)
            {
                dsModule.ModuleRow tempNewModuleRow = _currentModProc.module.Module.NewModuleRow();
                tempNewModuleRow.ModNo = r.ModNo;
                tempNewModuleRow.IDNo = r.Idno;
                tempNewModuleRow.TaxType = r.taxtype;
                tempNewModuleRow.TaxYear = r.taxyear;
                tempNewModuleRow.TaxMonth = r.taxmonth;
                tempNewModuleRow.ModStatus = r.mod_status;
                tempNewModuleRow.GattOn = r.gatt_non == "T" ? 1 : 0;
                tempNewModuleRow.GattDT = r.gatt_date;
                tempNewModuleRow.GattAmount = r.gatt_amt;
                tempNewModuleRow.HotOn = r.hot_int == "T" ? 1 : 0;
                tempNewModuleRow.HotDT = r.hot_date;
                tempNewModuleRow.HotAmount = r.hot_amt;
                tempNewModuleRow.RDD = r.return_due;
                tempNewModuleRow.Hot2DT = r.retfiled;
                tempNewModuleRow.NetOverDT = r.dnetover;
                tempNewModuleRow.NetUnderDT = r.dnetunder;
                tempNewModuleRow.ViewSel = r.viewsel == "T" ? 1 : 0;
                tempNewModuleRow.JurCD = r.juris;
                tempNewModuleRow.IntNo = r.copyno;
                tempNewModuleRow.OtherDT = r.otherdate;
                tempNewModuleRow.DataSrc = r.datasrce;
                tempNewModuleRow.ModDesc = r.moddesc;
                _currentModProc.module.Module.AddModuleRow(tempNewModuleRow);
            }
            else//This module exists in the current project.  This is most likely from a rerun of the import, so wipe it out and replace it with the new version
            {
                // A module already in the snapshot keeps the snapshot's row rather than MFOUT's.
                // AcceptChanges makes the row Unchanged, which SetAdded requires, and the Added
                // state lets ImportRow carry it over as an insert once the file's tables are
                // emptied.
                dsModule.ModuleRow TempRow = tempmodule.FindByModNo(r.ModNo);
                TempRow.AcceptChanges();
                TempRow.SetAdded();
                _currentModProc.module.Module.ImportRow(TempRow);
            }
        }
        foreach (PDMIMasterFileData.TR000000Row r in MFOUT.TR000000)
        {
            // Transcripts are matched on ModNo and TxnNo. New ones are mapped from MFOUT; existing
            // ones reuse the snapshot row the same way modules do.
            if (temptran.FindByModNoTxnNo(r.ModNo, r.TxnNo) == null)
            {
                dsModule.TranscriptRow tempNewTranscriptRow = _currentModProc.module.Transcript.NewTranscriptRow();
                tempNewTranscriptRow.TxnNo = r.TxnNo;
                tempNewTranscriptRow.ModNo = r.ModNo;
                tempNewTranscriptRow.Added = r.rec_source == "T" ? 1 : 0;
                tempNewTranscriptRow.TranCD = r.code;
                tempNewTranscriptRow.TxnDT = r.date;
                tempNewTranscriptRow.TxnAMT = r.amount;
                tempNewTranscriptRow.Excluded = r.use_incl == "F" ? 0 : 1;
                tempNewTranscriptRow.AdjDT = r.use_adjdat;
                tempNewTranscriptRow.SuspDT = r.use_blkdat;
                tempNewTranscriptRow.CancelTxnNo = r.x_cancel;
                tempNewTranscriptRow.RefNo = r.id_num;
                tempNewTranscriptRow.TranType = r.tran_type;
                tempNewTranscriptRow.XrefMO = r.x_recmod;
                tempNewTranscriptRow.XrefTxnNo = r.x_rectran;
                tempNewTranscriptRow.Comment = r.comment;
                tempNewTranscriptRow.ExcludeCD = r.excl_code;
                tempNewTranscriptRow.ReduceGATT = r.carryback;
                tempNewTranscriptRow.SuspCD = r.susp_code;
                tempNewTranscriptRow.XrefTaxID = r.xr_taxid;
                tempNewTranscriptRow.XrefYR = r.xr_year;
                tempNewTranscriptRow.XrefMO = r.xr_mo;
                tempNewTranscriptRow.XrefTaxType = r.xr_typeno;
                tempNewTranscriptRow.StatExpDT = r.statexpdt;
                tempNewTranscriptRow.DMIAdded = r.dmiadded == "T" ? 1 : 0;
                tempNewTranscriptRow.DataSrce = r.datasrce;
                tempNewTranscriptRow.XrefModDesc = r.xr_moddesc;
                _currentModProc.module.Transcript.AddTranscriptRow(tempNewTranscriptRow);
            }
            else//This transcript exists in the current project.  This is most likely from a rerun of the import, so wipe it out and replace it with the new version
            {
                dsModule.TranscriptRow TempRow = temptran.FindByModNoTxnNo(r.ModNo, r.TxnNo);
                TempRow.AcceptChanges();
                TempRow.SetAdded();
                _currentModProc.module.Transcript.ImportRow(TempRow);
            }
        }
        // Proc tables are taken only from MFOUT. Each row is added only if its key is not already
        // present, so the first MFOUT row with a given key wins; Abstract, for example, is keyed
        // by ModNo, TxnNo and counter.
        foreach (PDMIMasterFileData.AbstractRow r in MFOUT.Abstract)
        {
            dsProc.AbstractRow tempNewAbstractRow = _currentModProc.proc.Abstract.NewAbstractRow();
            tempNewAbstractRow.ModNo = r.ModNo;
            tempNewAbstractRow.TxnNo = r.TxnNo;
            tempNewAbstractRow.AbstNo = r.abstnum;
            tempNewAbstractRow.AbstAMT = r.abstamt;
            tempNewAbstractRow.AbstCounter = r.counter;
            if (_currentModProc.proc.Abstract.FindByModNoTxnNoAbstCounter(r.ModNo, r.TxnNo, r.counter) == null)
            {
                _currentModProc.proc.Abstract.AddAbstractRow(tempNewAbstractRow);
            }
        }
        // Liability rows are keyed by ModNo, TxnNo and liabcnt.
        foreach (PDMIMasterFileData.LiabilityRow r in MFOUT.Liability)
        {
            dsProc.LiabilityRow tempNewLiabilityRow = _currentModProc.proc.Liability.NewLiabilityRow();
            tempNewLiabilityRow.ModNo = r.ModNo;
            tempNewLiabilityRow.TxnNo = r.TxnNo;
            tempNewLiabilityRow.LiabCNT = r.liabcnt;
            tempNewLiabilityRow.LiabDT = r.liabdt;
            tempNewLiabilityRow.LiabAMT = r.liabamt;
            if (_currentModProc.proc.Liability.FindByModNoTxnNoLiabCNT(r.ModNo, r.TxnNo, r.liabcnt) == null)
            {
                _currentModProc.proc.Liability.AddLiabilityRow(tempNewLiabilityRow);
            }
        }
        // MFStat rows are keyed by ModNo and counter only, so two rows for one module with the
        // same counter but different status codes keep just the first.
        foreach (PDMIMasterFileData.MFStatRow r in MFOUT.MFStat)
        {
            dsProc.MFStatRow TempNewMFStatRow = _currentModProc.proc.MFStat.NewMFStatRow();
            TempNewMFStatRow.ModNo = r.ModNo;
            TempNewMFStatRow.MFStatCD = r.mfstcd;
            TempNewMFStatRow.MFStatCYC = r.mfstcyc;
            TempNewMFStatRow.MFStatDT = r.mfstdt;
            TempNewMFStatRow.MFStatAMT = r.mfstamt;
            TempNewMFStatRow.MFStatIND = r.mfstind;
            TempNewMFStatRow.MFSelCD = r.mfselcd;
            TempNewMFStatRow.MFStatAOCD = r.mfstacd;
            TempNewMFStatRow.MFExtDT = r.mfextdt;
            TempNewMFStatRow.MFStatCDCounter = r.counter;
            TempNewMFStatRow.MFOther = r.mfother;
            if (_currentModProc.proc.MFStat.FindByModNoMFStatCDCounter(r.ModNo, r.counter) == null)
            {
                _currentModProc.proc.MFStat.AddMFStatRow(TempNewMFStatRow);
            }
        }
        // ModVal is keyed by module, value code and value, so the same code may repeat with
        // different values.
        foreach (PDMIMasterFileData.ModValRow r in MFOUT.ModVal)
        {
            if (_currentModProc.proc.ModVal.FindByModNoValCDsValue(r.ModNo, r.valcd, r.sValue) == null)
            {
                dsProc.ModValRow NewTempModValRow = _currentModProc.proc.ModVal.NewModValRow();
                NewTempModValRow.ModNo = r.ModNo;
                NewTempModValRow.ValCD = r.valcd;
                NewTempModValRow.sValue = r.sValue;
                _currentModProc.proc.ModVal.AddModValRow(NewTempModValRow);
            }
        }
        // Notice rows are keyed by ModNo and counter.
        foreach (PDMIMasterFileData.NoticeRow r in MFOUT.Notice)
        {
            dsProc.ModNoticeRow TempNewModNoticeRow = _currentModProc.proc.ModNotice.NewModNoticeRow();
            TempNewModNoticeRow.ModNo = r.ModNo;
            TempNewModNoticeRow.NotType = r.nottype;
            TempNewModNoticeRow.NotAOCD = r.notaocd;
            TempNewModNoticeRow.NotCYC = r.notcyc;
            TempNewModNoticeRow.NotSrceCD = r.notsccd;
            TempNewModNoticeRow.NotAMT = r.notamt;
            TempNewModNoticeRow.NotSuppCD = r.notspcd;
            TempNewModNoticeRow.SecTDASelCD = r.stdasscd;
            TempNewModNoticeRow.DisChkReasCD = r.dckrcd;
            TempNewModNoticeRow.UnallowCD = r.unallcd;
            TempNewModNoticeRow.NonFilerCD = r.nonficd;
            TempNewModNoticeRow.NotCDCounter = r.counter;
            if (_currentModProc.proc.ModNotice.FindByModNoNotCDCounter(r.ModNo, r.counter) == null)
            {
                _currentModProc.proc.ModNotice.AddModNoticeRow(TempNewModNoticeRow);
            }
        }
        // Ret11Abstract rows are keyed by ModNo, TxnNo and counter.
        foreach (PDMIMasterFileData.Ret11AbstrRow r in MFOUT.Ret11Abstr)
        {
            dsProc.Ret11AbstractRow TempNewRet11AbstractRow = _currentModProc.proc.Ret11Abstract.NewRet11AbstractRow();
            TempNewRet11AbstractRow.ModNo = r.ModNo;
            TempNewRet11AbstractRow.TxnNo = r.TxnNo;
            TempNewRet11AbstractRow.IRSNo = r.irsnum;
            TempNewRet11AbstractRow.NumLoc = r.num_loc;
            TempNewRet11AbstractRow.IRSAMT = r.irsamt;
            TempNewRet11AbstractRow.TxnCounter = r.counter;
            if (_currentModProc.proc.Ret11Abstract.FindByModNoTxnNoTxnCounter(r.ModNo, r.TxnNo, r.counter) == null)
            {
                _currentModProc.proc.Ret11Abstract.AddRet11AbstractRow(TempNewRet11AbstractRow);
            }
        }
        // StateRed rows are keyed by ModNo, TxnNo and counter.
        foreach (PDMIMasterFileData.StateRedRow r in MFOUT.StateRed)
        {
            dsProc.StateRedRow TempNewStateRedRow = _currentModProc.proc.StateRed.NewStateRedRow();
            TempNewStateRedRow.ModNo = r.ModNo;
            TempNewStateRedRow.TxnNo = r.TxnNo;
            TempNewStateRedRow.StateCD = r.statecd;
            TempNewStateRedRow.CredRedAMT = r.crsamt;
            TempNewStateRedRow.PrimSecCD = r.prseccd;
            TempNewStateRedRow.TxnCounter = r.counter;
            if (_currentModProc.proc.StateRed.FindByModNoTxnNoTxnCounter(r.ModNo, r.TxnNo, r.counter) == null)
            {
                _currentModProc.proc.StateRed.AddStateRedRow(TempNewStateRedRow);
            }
        }
        // ModStatus rows are keyed by ModNo and counter.
        foreach (PDMIMasterFileData.StatusRow r in MFOUT.Status)
        {
            dsProc.ModStatusRow TempNewModStatusRow = _currentModProc.proc.ModStatus.NewModStatusRow();
            TempNewModStatusRow.ModNo = r.ModNo;
            TempNewModStatusRow.StatCD = r.statcd;
            TempNewModStatusRow.StatCYC = r.statcyc;
            TempNewModStatusRow.StatDT = r.statdt;
            TempNewModStatusRow.StatAMT = r.statamt;
            TempNewModStatusRow.CycleDelay = r.cycdel;
            TempNewModStatusRow.NextNoticeNo = r.nxtnotno;
            TempNewModStatusRow.BalCycleDelay = r.balcycd;
            TempNewModStatusRow.DPSCD = r.dpscd;
            TempNewModStatusRow.TMIACD = r.tmiacd;
            TempNewModStatusRow.StatCDCounter = r.counter;
            if (_currentModProc.proc.ModStatus.FindByModNoStatCDCounter(r.ModNo, r.counter) == null)
            {
                _currentModProc.proc.ModStatus.AddModStatusRow(TempNewModStatusRow);
            }
        }
        // TINVal rows belong to a tax ID rather than a module and are keyed by ID, value code,
        // value and period.
        foreach (PDMIMasterFileData.TinvalRow r in MFOUT.Tinval)
        {
            dsProc.TINValRow TempNewTinValRow = _currentModProc.proc.TINVal.NewTINValRow();
            TempNewTinValRow.IDNo = r.Tin;
            TempNewTinValRow.ValCD = r.ValCd;
            TempNewTinValRow.sValue = r.Value;
            TempNewTinValRow.Period = r.Year;
            if (_currentModProc.proc.TINVal.FindByIDNoValCDsValuePeriod(r.Tin, r.ValCd, r.Value, r.Year) == null)
            {
                _currentModProc.proc.TINVal.AddTINValRow(TempNewTinValRow);
            }
        }
        // TranVal rows are keyed by ModNo, TxnNo, value code and value.
        foreach (PDMIMasterFileData.TranValRow r in MFOUT.TranVal)
        {
            dsProc.TranValRow TempNewTranValRow = _currentModProc.proc.TranVal.NewTranValRow();
            TempNewTranValRow.ModNo = r.ModNo;
            TempNewTranValRow.TxnNo = r.TxnNo;
            TempNewTranValRow.ValCD = r.valcd;
            TempNewTranValRow.sValue = r.sValue;
            TempNewTranValRow.OrigVal = r.origval;
            if (_currentModProc.proc.TranVal.FindByModNoTxnNoValCDsValue(r.ModNo, r.TxnNo, r.valcd, r.sValue) == null)
            {
                _currentModProc.proc.TranVal.AddTranValRow(TempNewTranValRow);
            }
        }
        // Gathers each distinct ID used by the rebuilt modules, because every module's ID needs a
        // TIN row.
        List<string> IDList = new List<string>();
        foreach (dsModule.ModuleRow r in _currentModProc.module.Module)
        {
            if (IDList.Contains(r.IDNo) == false)
                IDList.Add(r.IDNo);
        }
        foreach (String id in IDList)
        {
            dsModule.TINRow TempNewTINRow = _currentModProc.module.TIN.NewTINRow();
            TempNewTINRow.IDNo = id;
            // The taxpayer name comes from the first TINVal row with value code 6000 for the ID.
            // Single quotes are doubled so the filter string stays valid. Names longer than 64
            // characters are cut; a 70-character name keeps its first 64.
            if (_currentModProc.proc.TINVal.Select("IDNo='" + id.Replace("'", "''") + "' and ValCD=6000").Length > 0)
            {
                String holder = (String)(_currentModProc.proc.TINVal.Select("IDNo='" + id.Replace("'", "''") + "' and ValCD=6000")[0]["sValue"]);
                TempNewTINRow.TPName = holder.Length <= 64 ? holder : holder.Substring(0, 64);
            }
            else
            {
                // IDs with no name row get a placeholder that the user is expected to replace.
                TempNewTINRow.TPName = "<user add description>";
            }
            TempNewTINRow.UserAdded = 0;
            _currentModProc.module.TIN.AddTINRow(TempNewTINRow);
        }
        // A name already stored in the open project overrides the one just derived, so edited
        // names survive a re-import.
        foreach (dsModule.TINRow TempImportTINRow in _currentModProc.module.TIN)
        {
            dsModule.TINRow TempExistingTINRow = tempTIN.FindByIDNo(TempImportTINRow.IDNo);
            if (TempExistingTINRow != null)
            {
                TempImportTINRow.TPName = TempExistingTINRow.TPName;
            }
        }
        // Tax IDs from the open project that no imported module uses are added back, so they are
        // not lost when the file's TIN table is emptied.
        foreach (dsModule.TINRow TempTINRow in tempTIN)
        {
            if (_currentModProc.module.TIN.FindByIDNo(TempTINRow.IDNo) == null)
            {
                _currentModProc.module.TIN.AddTINRow(TempTINRow.IDNo, TempTINRow.TPName, TempTINRow.UserAdded);
            }
        }

        // Current-file path: the file's module and proc tables are emptied, and the in-memory sets
        // are replaced with the rebuilt ones and saved.
        if (_destination == ImportDestination.CurrentFile)
        {
            DataSet NewFIA = this._IC.DMIModule;
            DataSet NewGeneral = this._IC.DMIGeneral;
            string[] TablesToDeleteAndUpdateFromModDB = new string[] { "Module", "Transcript", "TIN" };
            // Deletes all rows of these tables in the data file. The proc tables are emptied in a
            // second call that uses the processing data set.
            int rc = vdbDataLayer.DeleteAllRows(_IC.CurrentDataFile.FilePath, ref NewFIA, ref NewGeneral, TablesToDeleteAndUpdateFromModDB);
            DataSet NewPIA = this._IC.DMIProc;
            NewGeneral = this._IC.DMIGeneral;
            TablesToDeleteAndUpdateFromModDB = new string[] { "TINVal", "TranVal", "ModVal", "ModStatus", "ModNotice", "MFStat", "Abstract", "Liability", "Ret11Abstract", "StateRed" };
            rc = vdbDataLayer.DeleteAllRows(_IC.CurrentDataFile.FilePath, ref NewPIA, ref NewGeneral, TablesToDeleteAndUpdateFromModDB);
            // The in-memory tables are cleared, then the rebuilt rows are merged in with
            // preserveChanges, so they keep their Added state and SaveImportModule finds them
            // through GetChanges.
            _IC.DMIModule.Module.Clear();
            _IC.DMIModule.Transcript.Clear();
            _IC.DMIModule.TIN.Clear();
            _IC.DMIModule.Module.Merge(_currentModProc.module.Module, true);
            _IC.DMIModule.Transcript.Merge(_currentModProc.module.Transcript, true);
            _IC.DMIModule.TIN.Merge(_currentModProc.module.TIN, true);
            // A project opened without processing tables gets an empty dsProc so the merge has a
            // target.
            if (this._IC.DMIProc == null) this._IC.DMIProc = new dsProc();
            this._IC.DMIProc.Clear();
            this._IC.DMIProc.Merge((this._currentModProc).proc, true);
            // A failed save returns its code here, before the module count is touched.
            rc = SaveImportModule();
            if (rc != 0)
                return rc;

            //Update Module Count
            TypedDataSets.dsGeneral.FileInfoRow ofi = (TypedDataSets.dsGeneral.FileInfoRow)(_IC.DMIGeneral.FileInfo[0]);

            if (ofi != null)
            {
                // The count is assigned only when it differs, so an unchanged count leaves
                // FileInfo without changes and the save below is skipped.
                if (ofi.ModCount != this._IC.DMIModule.Module.Count)
                {
                    ofi.ModCount = this._IC.DMIModule.Module.Count;
                }

                if (_IC.DMIGeneral.FileInfo.GetChanges() != null)
                {
                    DataSet generalData = this._IC.DMIGeneral;
                    DataSet generalInfo = _IC.DMIGeneral;
                    rc = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath,
                        ref generalData, ref generalInfo);

                    // A failure here is only reported; ProcessImport still returns 0.
                    if (rc != 0)
                    {
                        DMIMessageBox.Show(_IC.MainFrm, "Error saving module count.  Error Code: " + rc.ToString()
                            + "Call support.", "Conversion Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                }
            }
        }
        else if (FileToCreate.ToString().Contains(_fileName))
        {
            // New-file path: the file is created first, then the rebuilt sets are attached and
            // saved into it.
            using (CreateDMIFileFromE48 savenew = new CreateDMIFileFromE48(FileToCreate.ToString()))
            {
                savenew.NVersion = _ind.NVersion;
                savenew.ClienName = _clientName;
                savenew.FileName = Path.GetFileNameWithoutExtension(FileToCreate.ToString());

                // Without a client name, the file name stands in for it.
                if (savenew.ClienName.Length == 0)
                    savenew.ClienName = savenew.FileName;

                savenew.UserInit = _useInit;
                savenew.UserName = _userName;
                savenew.UserOffice = _userOffice;
                savenew.UserComments = _userComments;
                savenew.ModCount = _currentModProc.module.Module.Count;

                // Creation errors are shifted by -4000, so a CreateFile code of 2 comes back as
                // -3998.
                int rc = savenew.CreateFile();
                if (rc != 0)
                    return rc - 4000;

                savenew.TmpModule = _currentModProc.module;
                savenew.TmpProc = _currentModProc.proc;

                // Save errors are shifted by -5000 to tell them apart from creation errors.
                rc = savenew.SaveNewFile();
                if (rc != 0)
                    return rc - 5000;
            }

            int retval = 0;
            String fileName = FileToCreate.ToString();

            // Opens the new file in a top-level window. A nonzero retval means it did not open,
            // and the code falls back to another file.
            Mainform2.CreateTopLevelWindow(ref fileName, true, _IC.MainFrm, out retval);

            if (retval != 0)
            {
                String localDataFile = "";

                // The fallback is the first startup item of type 5 in ItemSortOrder, or an empty
                // path when there is none; the window is then opened on that.
                if (_ind.Startup.StartupData.Select("ItemType=5", "ItemSortOrder").Length > 0)
                {
                    localDataFile = _ind.Startup.StartupData.Select("ItemType=5", "ItemSortOrder")[0]["ItemData"].ToString();

                    _IC.CurrentDataFile.FilePath = localDataFile;
                }
                else
                    _IC.CurrentDataFile.FilePath = "";

                retval = 0;
                fileName = _IC.CurrentDataFile.FilePath;
                Mainform2.CreateTopLevelWindow(ref fileName, true, _IC.MainFrm, out retval);
            }
            else
            {
                // When the new file opened, it becomes the current data file.
                _IC.CurrentDataFile.FilePath = FileToCreate.ToString();
            }
        }

        return 0;
    }

    /// <summary>
    /// Snapshots the project into _currentModProc, either empty for a new file or as copies of the
    /// open sets, and translates every table into MFINCurr's row layout for the get-data call. It
    /// always returns 0.
    /// </summary>
    private int GetCurretFile()
    {
        _currentModProc = new ImpModProc();

        // A new file starts from nothing, so MFINCurr receives no project rows, only the decode
        // tables added later.
        if (_destination == ImportDestination.NewFile)
        {
            _currentModProc.module = new dsModule();
            _currentModProc.proc = new dsProc();
        }
        else
        {
            _currentModProc.module = new dsModule();
            _currentModProc.proc = new dsProc();
            // Merge copies the open project's rows into fresh data sets, so ProcessImport can read
            // the snapshot after the open sets are cleared.
            _currentModProc.module.Merge(_IC.DMIModule);
            if (_IC.DMIProc != null)
            {
                _currentModProc.proc.Merge(_IC.DMIProc);
            }
        }
        // Module flags equal to 1 become "T" and any other value "F". Fields with no project
        // equivalent are set to 0.
        foreach (dsModule.ModuleRow r in _currentModProc.module.Module)
        {
            PDMIMasterFileData.ModuleRow TempNewModuleRow = MFINCurr.Module.NewModuleRow();

            TempNewModuleRow.ModNo = r.ModNo;
            TempNewModuleRow.Idno = r.IDNo;
            TempNewModuleRow.taxtype = r.TaxType;
            TempNewModuleRow.taxyear = r.TaxYear;
            TempNewModuleRow.taxmonth = r.TaxMonth;
            TempNewModuleRow.mod_status = r.ModStatus;
            TempNewModuleRow.gatt_non = r.GattOn == 1 ? "T" : "F";
            TempNewModuleRow.gatt_date = r.GattDT;
            TempNewModuleRow.gatt_amt = r.GattAmount;
            TempNewModuleRow.hot_int = r.HotOn == 1 ? "T" : "F";
            TempNewModuleRow.hot_date = r.HotDT;
            TempNewModuleRow.hot_amt = r.HotAmount;
            TempNewModuleRow.return_due = r.RDD;
            // The get-data retfiled field is filled from the project's ClaimDT.
            TempNewModuleRow.retfiled = r.ClaimDT;
            TempNewModuleRow.dnetover = r.NetOverDT;
            TempNewModuleRow.dnetunder = r.NetUnderDT;
            TempNewModuleRow.dnetsusp = 0;
            TempNewModuleRow.viewsel = r.ViewSel == 1 ? "T" : "F";
            TempNewModuleRow.viewstatcd = 0;
            TempNewModuleRow.mstrclno = 0;
            TempNewModuleRow.modstat2 = 0;
            TempNewModuleRow.dnetover2 = 0;
            TempNewModuleRow.dnetunder2 = 0;
            TempNewModuleRow.dnetsusp2 = 0;
            TempNewModuleRow.juris = r.JurCD;
            TempNewModuleRow.copyno = r.IntNo;
            TempNewModuleRow.otherdate = r.OtherDT;
            TempNewModuleRow.datasrce = r.DataSrc;
            TempNewModuleRow.moddesc = r.ModDesc;
            MFINCurr.Module.AddModuleRow(TempNewModuleRow);
        }
        // Only current rows (not deleted ones) are copied, ordered by module, reference number,
        // date and amount.
        foreach (dsModule.TranscriptRow r in _currentModProc.module.Transcript.Select("", "ModNo, RefNo, TxnDT, TxnAMT", System.Data.DataViewRowState.CurrentRows))
        {
            PDMIMasterFileData.TR000000Row TempNewTR000000Row = MFINCurr.TR000000.NewTR000000Row();
            TempNewTR000000Row.TxnNo = r.TxnNo;
            TempNewTR000000Row.ModNo = r.ModNo;
            TempNewTR000000Row.rec_source = "";
            TempNewTR000000Row.code = r.TranCD;
            TempNewTR000000Row.date = r.TxnDT;
            TempNewTR000000Row.amount = r.TxnAMT;
            // An Excluded value of 0 is sent as "T", anything else as "F".
            TempNewTR000000Row.use_incl = r.Excluded == 0 ? "T" : "F";
            TempNewTR000000Row.use_adjdat = r.AdjDT;
            TempNewTR000000Row.use_blkdat = r.SuspDT;
            TempNewTR000000Row.x_cancel = r.CancelTxnNo;
            TempNewTR000000Row.id_num = r.RefNo;
            TempNewTR000000Row.tran_type = r.TranType;
            TempNewTR000000Row.x_recmod = r.XrefMO;
            TempNewTR000000Row.x_rectran = r.XrefTxnNo;
            TempNewTR000000Row.comment = r.Comment;
            TempNewTR000000Row.excl_code = r.ExcludeCD;
            TempNewTR000000Row.carryback = 0;
            TempNewTR000000Row.cb_year = 0;
            TempNewTR000000Row.susp_code = r.SuspCD;
            TempNewTR000000Row.date_1 = 0;
            TempNewTR000000Row.xr_taxid = r.XrefTaxID;
            TempNewTR000000Row.xr_year = r.XrefYR;
            TempNewTR000000Row.xr_mo = r.XrefMO;
            TempNewTR000000Row.xr_typeno = r.XrefTaxType;
            TempNewTR000000Row.statexpdt = r.StatExpDT;
            TempNewTR000000Row.statover = "";
            TempNewTR000000Row.statunder = "";
            TempNewTR000000Row.dmiadded = r.DMIAdded == 1 ? "T" : "F";
            TempNewTR000000Row.datasrce = r.DataSrce;
            TempNewTR000000Row.xr_moddesc = r.XrefModDesc;
            MFINCurr.TR000000.AddTR000000Row(TempNewTR000000Row);
        }
        // The remaining proc tables are copied field for field, with only the names changed to the
        // get-data layout.
        foreach (dsProc.AbstractRow r in _currentModProc.proc.Abstract)
        {
            PDMIMasterFileData.AbstractRow TempNewAbstractRow = MFINCurr.Abstract.NewAbstractRow();
            TempNewAbstractRow.ModNo = r.ModNo;
            TempNewAbstractRow.TxnNo = r.TxnNo;
            TempNewAbstractRow.abstnum = r.AbstNo;
            TempNewAbstractRow.abstamt = r.AbstAMT;
            TempNewAbstractRow.counter = r.AbstCounter;
            MFINCurr.Abstract.AddAbstractRow(TempNewAbstractRow);
        }
        foreach (dsProc.LiabilityRow r in _currentModProc.proc.Liability)
        {
            PDMIMasterFileData.LiabilityRow TempNewLiabilityRow = MFINCurr.Liability.NewLiabilityRow();
            TempNewLiabilityRow.ModNo = r.ModNo;
            TempNewLiabilityRow.TxnNo = r.TxnNo;
            TempNewLiabilityRow.liabcnt = r.LiabCNT;
            TempNewLiabilityRow.liabdt = r.LiabDT;
            TempNewLiabilityRow.liabamt = r.LiabAMT;
            MFINCurr.Liability.AddLiabilityRow(TempNewLiabilityRow);
        }
        foreach (dsProc.MFStatRow r in _currentModProc.proc.MFStat)
        {
            PDMIMasterFileData.MFStatRow TempNewMFstatRow = MFINCurr.MFStat.NewMFStatRow();
            TempNewMFstatRow.ModNo = r.ModNo;
            TempNewMFstatRow.mfstcd = r.MFStatCD;
            TempNewMFstatRow.mfstcyc = r.MFStatCYC;
            TempNewMFstatRow.mfstdt = r.MFStatDT;
            TempNewMFstatRow.mfstamt = r.MFStatAMT;
            TempNewMFstatRow.mfstind = r.MFStatIND;
            TempNewMFstatRow.mfselcd = r.MFSelCD;
            TempNewMFstatRow.mfstacd = r.MFStatAOCD;
            TempNewMFstatRow.mfextdt = r.MFExtDT;
            TempNewMFstatRow.counter = r.MFStatCDCounter;
            TempNewMFstatRow.mfother = r.MFOther;
            MFINCurr.MFStat.AddMFStatRow(TempNewMFstatRow);
        }
        foreach (dsProc.ModValRow r in _currentModProc.proc.ModVal)
        {
            PDMIMasterFileData.ModValRow TempNewModValRow = MFINCurr.ModVal.NewModValRow();
            TempNewModValRow.ModNo = r.ModNo;
            TempNewModValRow.valcd = r.ValCD;
            TempNewModValRow.sValue = r.sValue;
            MFINCurr.ModVal.AddModValRow(TempNewModValRow);
        }
        foreach (dsProc.ModNoticeRow r in _currentModProc.proc.ModNotice)
        {
            PDMIMasterFileData.NoticeRow TempNewNoticeRow = MFINCurr.Notice.NewNoticeRow();
            TempNewNoticeRow.ModNo = r.ModNo;
            TempNewNoticeRow.nottype = r.NotType;
            TempNewNoticeRow.notaocd = r.NotAOCD;
            TempNewNoticeRow.notcyc = r.NotCYC;
            TempNewNoticeRow.notsccd = r.NotSrceCD;
            TempNewNoticeRow.notamt = r.NotAMT;
            TempNewNoticeRow.notspcd = r.NotSuppCD;
            TempNewNoticeRow.stdasscd = r.SecTDASelCD;
            TempNewNoticeRow.dckrcd = r.DisChkReasCD;
            TempNewNoticeRow.unallcd = r.UnallowCD;
            TempNewNoticeRow.nonficd = r.NonFilerCD;
            TempNewNoticeRow.counter = r.NotCDCounter;
            MFINCurr.Notice.AddNoticeRow(TempNewNoticeRow);
        }
        foreach (dsProc.Ret11AbstractRow r in _currentModProc.proc.Ret11Abstract)
        {
            PDMIMasterFileData.Ret11AbstrRow TempNewRet11abstrRow = MFINCurr.Ret11Abstr.NewRet11AbstrRow();
            TempNewRet11abstrRow.ModNo = r.ModNo;
            TempNewRet11abstrRow.TxnNo = r.TxnNo;
            TempNewRet11abstrRow.irsnum = r.IRSNo;
            TempNewRet11abstrRow.num_loc = r.NumLoc;
            TempNewRet11abstrRow.irsamt = r.IRSAMT;
            TempNewRet11abstrRow.counter = r.TxnCounter;
            MFINCurr.Ret11Abstr.AddRet11AbstrRow(TempNewRet11abstrRow);
        }
        foreach (dsProc.StateRedRow r in _currentModProc.proc.StateRed)
        {
            PDMIMasterFileData.StateRedRow TempNewStateredRow = MFINCurr.StateRed.NewStateRedRow();
            TempNewStateredRow.ModNo = r.ModNo;
            TempNewStateredRow.TxnNo = r.TxnNo;
            TempNewStateredRow.statecd = r.StateCD;
            TempNewStateredRow.crsamt = r.CredRedAMT;
            TempNewStateredRow.prseccd = r.PrimSecCD;
            TempNewStateredRow.counter = r.TxnCounter;
            MFINCurr.StateRed.AddStateRedRow(TempNewStateredRow);
        }
        foreach (dsProc.ModStatusRow r in _currentModProc.proc.ModStatus)
        {
            PDMIMasterFileData.StatusRow TempNewStatusRow = MFINCurr.Status.NewStatusRow();
            TempNewStatusRow.ModNo = r.ModNo;
            TempNewStatusRow.statcd = r.StatCD;
            TempNewStatusRow.statcyc = r.StatCYC;
            TempNewStatusRow.statdt = r.StatDT;
            TempNewStatusRow.statamt = r.StatAMT;
            TempNewStatusRow.cycdel = r.CycleDelay;
            TempNewStatusRow.nxtnotno = r.NextNoticeNo;
            TempNewStatusRow.balcycd = r.BalCycleDelay;
            TempNewStatusRow.dpscd = r.DPSCD;
            TempNewStatusRow.tmiacd = r.TMIACD;
            TempNewStatusRow.counter = r.StatCDCounter;
            MFINCurr.Status.AddStatusRow(TempNewStatusRow);
        }
        // TINVal rows get record numbers 1, 2, 3 and so on, in table order, because the project
        // table has no such column.
        int count1 = 1;
        foreach (dsProc.TINValRow r in _currentModProc.proc.TINVal)
        {
            PDMIMasterFileData.TinvalRow TempNewTinvalRow = MFINCurr.Tinval.NewTinvalRow();
            TempNewTinvalRow.RecNo = count1;
            TempNewTinvalRow.Tin = r.IDNo;
            TempNewTinvalRow.ValCd = r.ValCD;
            TempNewTinvalRow.Value = r.sValue;
            TempNewTinvalRow.Year = r.Period;
            count1++;
            MFINCurr.Tinval.AddTinvalRow(TempNewTinvalRow);
        }
        foreach (dsProc.TranValRow r in _currentModProc.proc.TranVal)
        {
            PDMIMasterFileData.TranValRow TempNewTranValRow = MFINCurr.TranVal.NewTranValRow();
            TempNewTranValRow.ModNo = r.ModNo;
            TempNewTranValRow.TxnNo = r.TxnNo;
            TempNewTranValRow.valcd = r.ValCD;
            TempNewTranValRow.sValue = r.sValue;
            TempNewTranValRow.origval = r.OrigVal;
            MFINCurr.TranVal.AddTranValRow(TempNewTranValRow);
        }

        return 0;
    }

    /// <summary>
    /// Copies the static transaction code, tax type, cancellation and cycle tables into both
    /// MFINCurr and MFINNew, so the get-data call sees the same decode data on each side. Rows are
    /// appended; nothing here clears earlier ones.
    /// </summary>
    private void LoadDecodeTablesforImport()
    {
        foreach (TypedDataSets.StaticINData.TranCodeRow r in _ind.StaticINData.TranCode)
        {
            // Only the code, effective date and interest come from the static table; all the other
            // Tranproc amounts start at 0.
            PDMIMasterFileData.TranprocRow TempTranprocRow = MFINCurr.Tranproc.NewTranprocRow();
            TempTranprocRow.Code = r.TranCD;
            TempTranprocRow.EffDate = r.EffDate;
            TempTranprocRow.Interest = r.Interest;
            TempTranprocRow.OverBase = 0;
            TempTranprocRow.OverStat = 0;
            TempTranprocRow.UndBase = 0;
            TempTranprocRow.UndStat = 0;
            TempTranprocRow.UndBase = 0;
            TempTranprocRow.UndStat = 0;
            TempTranprocRow.IrsAsses = 0;
            TempTranprocRow.IrsABase = 0;
            TempTranprocRow.IrsRef = 0;
            TempTranprocRow.IrsRBase = 0;
            MFINCurr.Tranproc.AddTranprocRow(TempTranprocRow);

            // Trancode keeps the debit/credit sign, type, suspense code and GATT value; ProgCode
            // is always 0.
            PDMIMasterFileData.TrancodeRow TempTrancodeRow = MFINCurr.Trancode.NewTrancodeRow();
            TempTrancodeRow.Code = r.TranCD;
            TempTrancodeRow.DbCrSign = r.DBCR;
            TempTrancodeRow.TranType = r.TranType;
            TempTrancodeRow.SuspCode = r.SuspCD;
            TempTrancodeRow.ProgCode = 0;
            TempTrancodeRow.GattWd = r.GATTWD;
            MFINCurr.Trancode.AddTrancodeRow(TempTrancodeRow);

            PDMIMasterFileData.TranprocRow TempTranprocRow2 = MFINNew.Tranproc.NewTranprocRow();
            TempTranprocRow2.Code = r.TranCD;
            TempTranprocRow2.EffDate = r.EffDate;
            TempTranprocRow2.Interest = r.Interest;
            TempTranprocRow2.OverBase = 0;
            TempTranprocRow2.OverStat = 0;
            TempTranprocRow2.UndBase = 0;
            TempTranprocRow2.UndStat = 0;
            TempTranprocRow2.UndBase = 0;
            TempTranprocRow2.UndStat = 0;
            TempTranprocRow2.IrsAsses = 0;
            TempTranprocRow2.IrsABase = 0;
            TempTranprocRow2.IrsRef = 0;
            TempTranprocRow2.IrsRBase = 0;
            MFINNew.Tranproc.AddTranprocRow(TempTranprocRow2);

            PDMIMasterFileData.TrancodeRow TempTrancodeRow2 = MFINNew.Trancode.NewTrancodeRow();
            TempTrancodeRow2.Code = r.TranCD;
            TempTrancodeRow2.DbCrSign = r.DBCR;
            TempTrancodeRow2.TranType = r.TranType;
            TempTrancodeRow2.SuspCode = r.SuspCD;
            TempTrancodeRow2.ProgCode = 0;
            TempTrancodeRow2.GattWd = r.GATTWD;
            MFINNew.Trancode.AddTrancodeRow(TempTrancodeRow2);
        }
        // Tax type rows carry the due day and month for each tax type.
        foreach (TypedDataSets.StaticINData.TaxTypeRow r in _ind.StaticINData.TaxType)
        {
            PDMIMasterFileData.TaxTypeRow TempTaxTypeRow = MFINCurr.TaxType.NewTaxTypeRow();
            TempTaxTypeRow.TaxType = r.TaxType;
            TempTaxTypeRow.DueDay = r.DueDay;
            TempTaxTypeRow.DueMonth = r.DueMonth;
            MFINCurr.TaxType.AddTaxTypeRow(TempTaxTypeRow);

            PDMIMasterFileData.TaxTypeRow TempTaxTypeRow2 = MFINNew.TaxType.NewTaxTypeRow();
            TempTaxTypeRow2.TaxType = r.TaxType;
            TempTaxTypeRow2.DueDay = r.DueDay;
            TempTaxTypeRow2.DueMonth = r.DueMonth;
            MFINNew.TaxType.AddTaxTypeRow(TempTaxTypeRow2);
        }
        // Each transaction code is paired with its reversing code.
        foreach (TypedDataSets.StaticINData.TranCancRow r in _ind.StaticINData.TranCanc)
        {
            PDMIMasterFileData.TrancancRow TempTrancancRow = MFINCurr.Trancanc.NewTrancancRow();
            TempTrancancRow.Code = r.TranCD;
            TempTrancancRow.RevCode = r.RevCD;
            MFINCurr.Trancanc.AddTrancancRow(TempTrancancRow);

            PDMIMasterFileData.TrancancRow TempTrancancRow2 = MFINNew.Trancanc.NewTrancancRow();
            TempTrancancRow2.Code = r.TranCD;
            TempTrancancRow2.RevCode = r.RevCD;
            MFINNew.Trancanc.AddTrancancRow(TempTrancancRow2);
        }
        // Cycle rows copy the cycle number with its start and end dates.
        foreach (TypedDataSets.StaticINData.CyclesRow r in _ind.StaticINData.Cycles)
        {
            PDMIMasterFileData.CyclesRow TempCyclesRow = MFINCurr.Cycles.NewCyclesRow();
            TempCyclesRow.Cycle = r.CycleNo;
            TempCyclesRow.StartDate = r.StartDate;
            TempCyclesRow.EndDate = r.EndDate;
            MFINCurr.Cycles.AddCyclesRow(TempCyclesRow);

            PDMIMasterFileData.CyclesRow TempCyclesRow2 = MFINNew.Cycles.NewCyclesRow();
            TempCyclesRow2.Cycle = r.CycleNo;
            TempCyclesRow2.StartDate = r.StartDate;
            TempCyclesRow2.EndDate = r.EndDate;
            MFINNew.Cycles.AddCyclesRow(TempCyclesRow2);
        }
    }

    /// <summary>
    /// Opens the archive at PDMIPath, extracts twelve .FTM entries as strings and parses them into
    /// MFINNew. The first password is tried before a second one. It returns -1 after showing a
    /// message if the archive cannot be opened or read, or if the module entry is empty or has an
    /// unknown jurisdiction.
    /// </summary>
    private int UnZipPDMI()
    {
        _zip = new ZipForge();

        // Entries are stored without paths and read straight into memory, so nothing is written to
        // disk.
        _zip.CompressionLevel = CompressionLevel.None;
        _zip.CompressionMode = 0;
        _zip.Options.CreateDirs = false;
        _zip.Options.Overwrite = OverwriteMode.Always;
        _zip.Options.Recurse = false;
        _zip.Options.ReplaceReadOnly = true;
        _zip.Options.SetAttributes = false;
        _zip.Options.StorePath = StorePathMode.NoPath;
        _zip.SpanningMode = SpanningMode.None;

        int tries = 0;
        bool arcopen;
        // The first password is tried first; both failure paths below switch to the second one.
        _zip.FileName = _PDMIpath;
        _zip.Password = vdbDataLayer.IRPW;
        String ABSTRACT;
        String LIABILITY;
        String MFSTAT;
        String MODULE;
        String MODVAL;
        String NOTICE;
        String RET11ABSTR;
        String STATERED;
        String STATUS;
        String TINVAL;
        String TR000000;
        String TRANVAL;
        // The outer loop restarts the open-and-extract sequence after a password switch. It exits
        // through the break after a successful extraction, or through a return -1.
        while (true)
        {
            int rc = 0;
            bool restart = false;
            arcopen = false;
            // If an open throws, the code waits a second and tries once more at once. If that
            // second attempt also throws and no switch has happened yet, it changes to the second
            // password and restarts the outer loop; otherwise it reports and returns -1.
            while (rc < 20)
            {
                try
                {
                    _zip.OpenArchive(FileMode.Open, FileAccess.Read, FileShare.None);
                    arcopen = true;
                    break;
                }
                catch (Exception)
                {
                    rc++;
                    Thread.Sleep(1000);
                }
                if (!arcopen)
                {
                    try
                    {
                        _zip.OpenArchive(FileMode.Open, FileAccess.Read, FileShare.None);
                    }
                    catch (Exception ex)
                    {
                        DataUtil.LogZipForgeEx(ex);
                        if (tries == 0)
                        {
                            tries++;
                            _zip.Password = vdbDataLayer.OBCPW;
                            restart = true;
                            break;
                        }
                        else
                        {
                            DMIMessageBox.Show(_IC.MainFrm, "An error occurred unzipping the PDMI file.", "Unzip Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return -1;
                        }
                    }
                }
            }
            // A restart reopens the archive with the second password.
            if (restart)
                continue;

            arcopen = true;
            ABSTRACT = "";
            LIABILITY = "";
            MFSTAT = "";
            MODULE = "";
            MODVAL = "";
            NOTICE = "";
            RET11ABSTR = "";
            STATERED = "";
            STATUS = "";
            TINVAL = "";
            TR000000 = "";
            TRANVAL = "";
            ArchiveItem item = new ArchiveItem();
            try
            {

                string abstractName = "ABSTRACT.FTM";
                string liabilityName = "LIABILITY.FTM";
                string mfstatName = "MFSTAT.FTM";
                string moduleName = "MODULE.FTM";
                string modvalName = "MODVAL.FTM";
                string noticeName = "NOTICE.FTM";
                string ret11abstraName = "RET11ABSTR.FTM";
                string statuseredName = "STATERED.FTM";
                string statusName = "STATUS.FTM";
                string tinvalName = "TINVAL.FTM";
                string tr000000Name = "TR000000.FTM";
                string tranvalName = "TRANVAL.FTM";

                // Extraction happens only when ABSTRACT.FTM is present. Without it every string
                // stays empty, and LoadModule("") makes the method return -1.
                if (_zip.FindFirst(abstractName, ref item))
                {
                    _zip.ExtractToString(abstractName, out ABSTRACT);
                    _zip.ExtractToString(liabilityName, out LIABILITY);
                    _zip.ExtractToString(mfstatName, out MFSTAT);
                    _zip.ExtractToString(moduleName, out MODULE);
                    _zip.ExtractToString(modvalName, out MODVAL);
                    _zip.ExtractToString(noticeName, out NOTICE);
                    _zip.ExtractToString(ret11abstraName, out RET11ABSTR);
                    _zip.ExtractToString(statuseredName, out STATERED);
                    _zip.ExtractToString(statusName, out STATUS);
                    _zip.ExtractToString(tinvalName, out TINVAL);
                    _zip.ExtractToString(tr000000Name, out TR000000);
                    _zip.ExtractToString(tranvalName, out TRANVAL);
                }
            }
            catch (Exception ex)
            {
                // A wrong password is recognised by the exception message text; only other errors
                // are logged.
                if (ex.Message != "Incorrect password is specified for the encrypted archive.")
                    DataUtil.LogZipForgeEx(ex);

                _zip.CloseArchive();
                // With a wrong password the code retries under the second password, with tries
                // going 0 to 1 and then 1 to 2. A third wrong-password failure, or any other
                // error, ends with the message and -1.
                if (ex.Message != "Incorrect password is specified for the encrypted archive." || tries > 1)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "An error occurred in extracting from the following file: \n\n" + _zip.FileName + "\n\n" +
                        "The file could not be locked.  Please contact support for assistance.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return -1;
                }
                else
                {
                    arcopen = false;
                    _zip.Password = vdbDataLayer.OBCPW;
                    tries++;
                    continue;
                }
            }
            break;
        }
        // The archive is closed before parsing, since the strings already hold the content.
        _zip.CloseArchive();

        if (arcopen)
        {
            LoadAbstract(ABSTRACT);
            LoadLiabliity(LIABILITY);
            LoadMfstat(MFSTAT);
            // The module entry is required; the other entries may be empty and then add no rows.
            if (!LoadModule(MODULE))
                return -1;
            LoadModval(MODVAL);
            LoadNotice(NOTICE);
            LoadRet11abstrt(RET11ABSTR);
            LoadStatRed(STATERED);
            LoadStatus(STATUS);
            LoadTinVal(TINVAL);
            LoadTr000000(TR000000);
            LoadTranVal(TRANVAL);
        }

        return 0;
    }

    /// <summary>
    /// Parses the TPS data set's twelve text members into MFINNew in the same order and with the
    /// same rules as the archive path. It returns -1 when the set is missing or its module text is
    /// empty or invalid.
    /// </summary>
    private int LoadProcessData()
    {
        if (_ftmDataSet == null)
            return -1;

        LoadAbstract(_ftmDataSet.stdabstract);
        LoadLiabliity(_ftmDataSet.sliability);
        LoadMfstat(_ftmDataSet.stdmfstat);
        if (!LoadModule(_ftmDataSet.smodule))
            return -1;
        LoadModval(_ftmDataSet.smodata);
        LoadNotice(_ftmDataSet.snotice);
        LoadRet11abstrt(_ftmDataSet.sret11abstr);
        LoadStatRed(_ftmDataSet.stdcredred);
        LoadStatus(_ftmDataSet.sstatus);
        LoadTinVal(_ftmDataSet.stinval);
        LoadTr000000(_ftmDataSet.str000000);
        LoadTranVal(_ftmDataSet.strdata);

        return 0;
    }

    /// <summary>
    /// Parses ABSTRACT text. Each line holds ModNo, TxnNo, quoted abstract number, amount and
    /// counter, separated by single spaces. For example "7 3 \"A1\" 125.5 1" gives module 7,
    /// transaction 3, "A1", 125.5 and counter 1. Empty input adds nothing.
    /// </summary>
    private void LoadAbstract(string fileString)
    {
        if (fileString.Length == 0)
            return;

        char[] charSeparators = new char[] { '\r' };
        char[] charSeparators2 = new char[] { ' ' };
        // Splitting on carriage returns leaves the line feed at the start of every following line
        // and a lone "\n" after the last one. For example "a\r\nb\r\n" gives "a", "\nb" and "\n".
        string[] result = fileString.Split(charSeparators);
        foreach (string temp in result)
        {
            // Skips the one-character "\n" piece left after a trailing line break; every other
            // piece is parsed as a row.
            if ((temp.Length != 1) || ((temp.Length == 1) && !temp.Contains('\n')))
            {
                PDMIMasterFileData.AbstractRow TempAbstractRow = MFINNew.Abstract.NewAbstractRow();
                string[] result2 = temp.Split(charSeparators2);
                // Columns are assigned by position. Missing trailing columns keep their defaults
                // and extra ones are ignored. String fields must not contain spaces, since the
                // split does not honour quotes.
                for (int x = 0; x < result2.Count(); x++)
                {
                    if (x == 0)
                        TempAbstractRow.ModNo = Convert.ToInt32(result2[x]);
                    if (x == 1)
                        TempAbstractRow.TxnNo = Convert.ToInt32(result2[x]);
                    if (x == 2)
                        TempAbstractRow.abstnum = result2[x].Replace("\"", "");
                    // Amounts are parsed with the current culture's number format.
                    if (x == 3)
                        TempAbstractRow.abstamt = Convert.ToDouble(result2[x]);
                    if (x == 4)
                        TempAbstractRow.counter = Convert.ToInt32(result2[x]);
                }
                MFINNew.Abstract.AddAbstractRow(TempAbstractRow);
            }
        }
    }

    /// <summary>
    /// Parses LIABILITY lines: ModNo, TxnNo, liability count, date and amount.
    /// </summary>
    private void LoadLiabliity(string fileString)
    {
        if (fileString.Length == 0)
            return;

        char[] charSeparators = new char[] { '\r' };
        char[] charSeparators2 = new char[] { ' ' };
        string[] result = fileString.Split(charSeparators);
        foreach (string temp in result)
        {
            if ((temp.Length != 1) || ((temp.Length == 1) && !temp.Contains('\n')))
            {
                PDMIMasterFileData.LiabilityRow TempLiabilityRow = MFINNew.Liability.NewLiabilityRow();
                string[] result2 = temp.Split(charSeparators2);
                for (int x = 0; x < result2.Count(); x++)
                {
                    if (x == 0)
                        TempLiabilityRow.ModNo = Convert.ToInt32(result2[x]);
                    if (x == 1)
                        TempLiabilityRow.TxnNo = Convert.ToInt32(result2[x]);
                    if (x == 2)
                        TempLiabilityRow.liabcnt = Convert.ToInt32(result2[x]);
                    if (x == 3)
                        TempLiabilityRow.liabdt = Convert.ToInt32(result2[x]);
                    if (x == 4)
                        TempLiabilityRow.liabamt = Convert.ToDouble(result2[x]);

                }
                MFINNew.Liability.AddLiabilityRow(TempLiabilityRow);
            }
        }
    }

    /// <summary>
    /// Parses MFSTAT lines of eleven fields. Quotes are stripped from the two text codes.
    /// </summary>
    private void LoadMfstat(string fileString)
    {
        if (fileString.Length == 0)
            return;

        char[] charSeparators = new char[] { '\r' };
        char[] charSeparators2 = new char[] { ' ' };
        string[] result = fileString.Split(charSeparators);
        foreach (string temp in result)
        {
            if ((temp.Length != 1) || ((temp.Length == 1) && !temp.Contains('\n')))
            {
                PDMIMasterFileData.MFStatRow TempMFStatRow = MFINNew.MFStat.NewMFStatRow();
                string[] result2 = temp.Split(charSeparators2);
                for (int x = 0; x < result2.Count(); x++)
                {
                    if (x == 0)
                        TempMFStatRow.ModNo = Convert.ToInt32(result2[x]);
                    if (x == 1)
                        TempMFStatRow.mfstcd = Convert.ToInt32(result2[x]);
                    if (x == 2)
                        TempMFStatRow.mfstcyc = Convert.ToInt32(result2[x]);
                    if (x == 3)
                        TempMFStatRow.mfstdt = Convert.ToInt32(result2[x]);
                    if (x == 4)
                        TempMFStatRow.mfstamt = Convert.ToDouble(result2[x]);
                    if (x == 5)
                        TempMFStatRow.mfstind = result2[x].Replace("\"", "");
                    if (x == 6)
                        TempMFStatRow.mfselcd = Convert.ToInt32(result2[x]);
                    if (x == 7)
                        TempMFStatRow.mfstacd = result2[x].Replace("\"", "");
                    if (x == 8)
                        TempMFStatRow.mfextdt = Convert.ToInt32(result2[x]);
                    if (x == 9)
                        TempMFStatRow.counter = Convert.ToInt32(result2[x]);
                    // The last field is cut to 30 characters; a longer value keeps only its first
                    // 30.
                    if (x == 10)
                        TempMFStatRow.mfother = result2[x].Length > 30 ? result2[x].Substring(0, 30) : result2[x];
                }
                MFINNew.MFStat.AddMFStatRow(TempMFStatRow);
            }
        }
    }

    /// <summary>
    /// Parses MODVAL lines: module, value code and quoted value.
    /// </summary>
    private void LoadModval(string fileString)
    {
        if (fileString.Length == 0)
            return;

        char[] charSeparators = new char[] { '\r' };
        char[] charSeparators2 = new char[] { ' ' };
        string[] result = fileString.Split(charSeparators);
        foreach (string temp in result)
        {
            if ((temp.Length != 1) || ((temp.Length == 1) && !temp.Contains('\n')))
            {
                PDMIMasterFileData.ModValRow TempModValRow = MFINNew.ModVal.NewModValRow();
                string[] result2 = temp.Split(charSeparators2);
                for (int x = 0; x < result2.Count(); x++)
                {
                    if (x == 0)
                        TempModValRow.ModNo = Convert.ToInt32(result2[x]);
                    if (x == 1)
                        TempModValRow.valcd = Convert.ToInt32(result2[x]);
                    if (x == 2)
                        TempModValRow.sValue = result2[x].Replace("\"", "");
                }
                MFINNew.ModVal.AddModValRow(TempModValRow);
            }
        }
    }

    /// <summary>
    /// Parses MODULE lines of 29 fields. It returns false for empty text or for a jurisdiction
    /// abbreviation missing from the jurisdiction table, and true otherwise; the callers turn false
    /// into -1.
    /// </summary>
    private bool LoadModule(string fileString)
    {
        if (fileString.Length == 0)
            return false;

        char[] charSeparators = new char[] { '\r' };
        char[] charSeparators2 = new char[] { ' ' };
        string[] result = fileString.Split(charSeparators);
        foreach (string temp in result)
        {
            if ((temp.Length != 1) || ((temp.Length == 1) && !temp.Contains('\n')))
            {
                PDMIMasterFileData.ModuleRow TempModuleRow = MFINNew.Module.NewModuleRow();
                string[] result2 = temp.Split(charSeparators2);
                for (int x = 0; x < result2.Count(); x++)
                {
                    if (x == 0)
                        TempModuleRow.ModNo = Convert.ToInt32(result2[x]);
                    if (x == 1)
                        TempModuleRow.Idno = result2[x].Replace("\"", "");
                    if (x == 2)
                        TempModuleRow.taxtype = Convert.ToInt32(result2[x]);
                    if (x == 3)
                        TempModuleRow.taxyear = Convert.ToInt32(result2[x]);
                    if (x == 4)
                        TempModuleRow.taxmonth = Convert.ToInt32(result2[x]);
                    if (x == 5)
                        TempModuleRow.mod_status = Convert.ToInt32(result2[x]);
                    if (x == 6)
                        TempModuleRow.gatt_non = result2[x].Replace("\"", "");
                    if (x == 7)
                        TempModuleRow.gatt_date = Convert.ToInt32(result2[x]);
                    if (x == 8)
                        TempModuleRow.gatt_amt = Convert.ToDouble(result2[x]);
                    if (x == 9)
                        TempModuleRow.hot_int = result2[x].Replace("\"", "");
                    if (x == 10)
                        TempModuleRow.hot_date = Convert.ToInt32(result2[x]);
                    if (x == 11)
                        TempModuleRow.hot_amt = Convert.ToDouble(result2[x]);
                    if (x == 12)
                        TempModuleRow.return_due = Convert.ToInt32(result2[x]);
                    if (x == 13)
                        TempModuleRow.retfiled = Convert.ToInt32(result2[x]);
                    if (x == 14)
                        TempModuleRow.dnetover = Convert.ToInt32(result2[x]);
                    if (x == 15)
                        TempModuleRow.dnetunder = Convert.ToInt32(result2[x]);
                    if (x == 16)
                        TempModuleRow.dnetsusp = Convert.ToInt32(result2[x]);
                    if (x == 17)
                        TempModuleRow.viewsel = result2[x].Replace("\"", "");
                    if (x == 18)
                        TempModuleRow.viewstatcd = Convert.ToInt32(result2[x]);
                    if (x == 19)
                        TempModuleRow.mstrclno = Convert.ToInt32(result2[x]);
                    if (x == 20)
                        TempModuleRow.modstat2 = Convert.ToInt32(result2[x]);
                    if (x == 21)
                        TempModuleRow.dnetover2 = Convert.ToInt32(result2[x]);
                    if (x == 22)
                        TempModuleRow.dnetunder2 = Convert.ToInt32(result2[x]);
                    if (x == 23)
                        TempModuleRow.dnetsusp2 = Convert.ToInt32(result2[x]);
                    // A jurisdiction made only of digits is read as the code itself. At the first
                    // non-digit character (a quote or minus sign counts), the whole token, with
                    // quotes removed, is looked up as an abbreviation in JurisDef. For example
                    // "\"XY\"" is looked up as XY.
                    if (x == 24)
                    {
                        bool found = false;
                        int foundjur = 0;
                        for (int y = 0; y < result2[x].Length; y++)
                        {
                            if (char.IsNumber(result2[x][y]) == false)
                            {
                                string temps = result2[x].Replace("\"", "");
                                DataRow[] foundRows = _ind.JurInt.JurisDef.Select("Abbr='" + temps.Replace("'", "''") + "'");
                                if (foundRows.Count() > 0)
                                {
                                    foundjur = (int)foundRows[0]["JurCD"];
                                    found = true;
                                    break;
                                }
                                else
                                {
                                    // An unknown abbreviation stops the whole parse. Rows added
                                    // before this line stay in MFINNew.
                                    return false;
                                }
                            }
                        }
                        if (found == true)
                            TempModuleRow.juris = foundjur;
                        else
                            TempModuleRow.juris = Convert.ToInt32(result2[x]);
                    }
                    // The copy number may arrive quoted, so quotes are removed before converting.
                    if (x == 25)
                        TempModuleRow.copyno = Convert.ToInt32(result2[x].Replace("\"", ""));
                    if (x == 26)
                        TempModuleRow.otherdate = Convert.ToInt32(result2[x]);
                    if (x == 27)
                        TempModuleRow.datasrce = Convert.ToInt32(result2[x]);
                    if (x == 28)
                        TempModuleRow.moddesc = result2[x].Replace("\"", "");
                }
                MFINNew.Module.AddModuleRow(TempModuleRow);
            }
        }
        return true;
    }

    /// <summary>
    /// Parses NOTICE lines of twelve fields. Quotes are stripped from the text codes.
    /// </summary>
    private void LoadNotice(string fileString)
    {
        if (fileString.Length == 0)
            return;

        char[] charSeparators = new char[] { '\r' };
        char[] charSeparators2 = new char[] { ' ' };
        string[] result = fileString.Split(charSeparators);
        foreach (string temp in result)
        {
            if ((temp.Length != 1) || ((temp.Length == 1) && !temp.Contains('\n')))
            {
                PDMIMasterFileData.NoticeRow TempNoticeRow = MFINNew.Notice.NewNoticeRow();
                string[] result2 = temp.Split(charSeparators2);
                for (int x = 0; x < result2.Count(); x++)
                {
                    if (x == 0)
                        TempNoticeRow.ModNo = Convert.ToInt32(result2[x]);
                    if (x == 1)
                        TempNoticeRow.nottype = result2[x].Replace("\"", "");
                    if (x == 2)
                        TempNoticeRow.notaocd = Convert.ToInt32(result2[x]);
                    if (x == 3)
                        TempNoticeRow.notcyc = Convert.ToInt32(result2[x]);
                    if (x == 4)
                        TempNoticeRow.notsccd = result2[x].Replace("\"", "");
                    if (x == 5)
                        TempNoticeRow.notamt = Convert.ToDouble(result2[x]);
                    if (x == 6)
                        TempNoticeRow.notspcd = Convert.ToInt32(result2[x]);
                    if (x == 7)
                        TempNoticeRow.stdasscd = result2[x].Replace("\"", "");
                    if (x == 8)
                        TempNoticeRow.dckrcd = Convert.ToInt32(result2[x]);
                    if (x == 9)
                        TempNoticeRow.unallcd = result2[x].Replace("\"", "");
                    if (x == 10)
                        TempNoticeRow.nonficd = result2[x].Replace("\"", "");
                    if (x == 11)
                        TempNoticeRow.counter = Convert.ToInt32(result2[x]);
                }
                MFINNew.Notice.AddNoticeRow(TempNoticeRow);
            }
        }
    }

    /// <summary>
    /// Parses RET11ABSTR lines: ModNo, TxnNo, number, location, amount and counter.
    /// </summary>
    private void LoadRet11abstrt(string fileString)
    {
        if (fileString.Length == 0)
            return;

        char[] charSeparators = new char[] { '\r' };
        char[] charSeparators2 = new char[] { ' ' };
        string[] result = fileString.Split(charSeparators);
        foreach (string temp in result)
        {
            if ((temp.Length != 1) || ((temp.Length == 1) && !temp.Contains('\n')))
            {
                PDMIMasterFileData.Ret11AbstrRow TempRet11Row = MFINNew.Ret11Abstr.NewRet11AbstrRow();
                string[] result2 = temp.Split(charSeparators2);
                for (int x = 0; x < result2.Count(); x++)
                {
                    if (x == 0)
                        TempRet11Row.ModNo = Convert.ToInt32(result2[x]);
                    if (x == 1)
                        TempRet11Row.TxnNo = Convert.ToInt32(result2[x]);
                    if (x == 2)
                        TempRet11Row.irsnum = Convert.ToInt32(result2[x]);
                    if (x == 3)
                        TempRet11Row.num_loc = Convert.ToInt32(result2[x]);
                    if (x == 4)
                        TempRet11Row.irsamt = Convert.ToDouble(result2[x]);
                    if (x == 5)
                        TempRet11Row.counter = Convert.ToInt32(result2[x]);
                }
                MFINNew.Ret11Abstr.AddRet11AbstrRow(TempRet11Row);
            }
        }
    }

    /// <summary>
    /// Parses STATERED lines: ModNo, TxnNo, quoted state code, amount, quoted primary/secondary
    /// code and counter.
    /// </summary>
    private void LoadStatRed(string fileString)
    {
        if (fileString.Length == 0)
            return;

        char[] charSeparators = new char[] { '\r' };
        char[] charSeparators2 = new char[] { ' ' };
        string[] result = fileString.Split(charSeparators);
        foreach (string temp in result)
        {
            if ((temp.Length != 1) || ((temp.Length == 1) && !temp.Contains('\n')))
            {
                PDMIMasterFileData.StateRedRow TempStateRedRow = MFINNew.StateRed.NewStateRedRow();
                string[] result2 = temp.Split(charSeparators2);
                for (int x = 0; x < result2.Count(); x++)
                {
                    if (x == 0)
                        TempStateRedRow.ModNo = Convert.ToInt32(result2[x]);
                    if (x == 1)
                        TempStateRedRow.TxnNo = Convert.ToInt32(result2[x]);
                    if (x == 2)
                        TempStateRedRow.statecd = result2[x].Replace("\"", "");
                    if (x == 3)
                        TempStateRedRow.crsamt = Convert.ToDouble(result2[x]);
                    if (x == 4)
                        TempStateRedRow.prseccd = result2[x].Replace("\"", "");
                    if (x == 5)
                        TempStateRedRow.counter = Convert.ToInt32(result2[x]);
                }
                MFINNew.StateRed.AddStateRedRow(TempStateRedRow);
            }
        }
    }

    /// <summary>
    /// Parses STATUS lines of eleven fields, with two quoted codes near the end.
    /// </summary>
    private void LoadStatus(string fileString)
    {
        if (fileString.Length == 0)
            return;

        char[] charSeparators = new char[] { '\r' };
        char[] charSeparators2 = new char[] { ' ' };
        string[] result = fileString.Split(charSeparators);
        foreach (string temp in result)
        {
            if ((temp.Length != 1) || ((temp.Length == 1) && !temp.Contains('\n')))
            {
                PDMIMasterFileData.StatusRow TempStatus = MFINNew.Status.NewStatusRow();
                string[] result2 = temp.Split(charSeparators2);
                for (int x = 0; x < result2.Count(); x++)
                {
                    if (x == 0)
                        TempStatus.ModNo = Convert.ToInt32(result2[x]);
                    if (x == 1)
                        TempStatus.statcd = Convert.ToInt32(result2[x]);
                    if (x == 2)
                        TempStatus.statcyc = Convert.ToInt32(result2[x]);
                    if (x == 3)
                        TempStatus.statdt = Convert.ToInt32(result2[x]);
                    if (x == 4)
                        TempStatus.statamt = Convert.ToDouble(result2[x]);
                    if (x == 5)
                        TempStatus.cycdel = Convert.ToInt32(result2[x]);
                    if (x == 6)
                        TempStatus.nxtnotno = Convert.ToInt32(result2[x]);
                    if (x == 7)
                        TempStatus.balcycd = Convert.ToInt32(result2[x]);
                    if (x == 8)
                        TempStatus.dpscd = result2[x].Replace("\"", "");
                    if (x == 9)
                        TempStatus.tmiacd = result2[x].Replace("\"", "");
                    if (x == 10)
                        TempStatus.counter = Convert.ToInt32(result2[x]);
                }
                MFINNew.Status.AddStatusRow(TempStatus);
            }
        }
    }

    /// <summary>
    /// Parses TINVAL lines. Unlike GetCurretFile, which numbers these rows itself, the record
    /// number here is taken from the first field.
    /// </summary>
    private void LoadTinVal(string fileString)
    {
        if (fileString.Length == 0)
            return;

        char[] charSeparators = new char[] { '\r' };
        char[] charSeparators2 = new char[] { ' ' };
        string[] result = fileString.Split(charSeparators);
        foreach (string temp in result)
        {
            if ((temp.Length != 1) || ((temp.Length == 1) && !temp.Contains('\n')))
            {
                PDMIMasterFileData.TinvalRow TempTinval = MFINNew.Tinval.NewTinvalRow();
                string[] result2 = temp.Split(charSeparators2);
                for (int x = 0; x < result2.Count(); x++)
                {
                    if (x == 0)
                        TempTinval.RecNo = Convert.ToInt32(result2[x]);
                    if (x == 1)
                        TempTinval.Tin = result2[x].Replace("\"", "");
                    if (x == 2)
                        TempTinval.ValCd = Convert.ToInt32(result2[x]);
                    if (x == 3)
                        TempTinval.Value = result2[x].Replace("\"", "");
                    if (x == 4)
                        TempTinval.Year = Convert.ToInt32(result2[x]);
                }
                MFINNew.Tinval.AddTinvalRow(TempTinval);
            }
        }
    }

    /// <summary>
    /// Parses TR000000 transaction lines of 30 fields. The transaction number comes before the
    /// module number.
    /// </summary>
    private void LoadTr000000(string fileString)
    {
        if (fileString.Length == 0)
            return;

        char[] charSeparators = new char[] { '\r' };
        char[] charSeparators2 = new char[] { ' ' };
        string[] result = fileString.Split(charSeparators);
        foreach (string temp in result)
        {
            if ((temp.Length != 1) || ((temp.Length == 1) && !temp.Contains('\n')))
            {
                PDMIMasterFileData.TR000000Row TempTR000000 = MFINNew.TR000000.NewTR000000Row();
                string[] result2 = temp.Split(charSeparators2);
                for (int x = 0; x < result2.Count(); x++)
                {
                    if (x == 0)
                        TempTR000000.TxnNo = Convert.ToInt32(result2[x]);
                    if (x == 1)
                        TempTR000000.ModNo = Convert.ToInt32(result2[x]);
                    if (x == 2)
                        TempTR000000.rec_source = result2[x].Replace("\"", "");
                    if (x == 3)
                        TempTR000000.code = Convert.ToInt32(result2[x]);
                    if (x == 4)
                        TempTR000000.date = Convert.ToInt32(result2[x]);
                    if (x == 5)
                        TempTR000000.amount = Convert.ToDouble(result2[x]);
                    if (x == 6)
                        TempTR000000.use_incl = result2[x].Replace("\"", "");
                    if (x == 7)
                        TempTR000000.use_adjdat = Convert.ToInt32(result2[x]);
                    if (x == 8)
                        TempTR000000.use_blkdat = Convert.ToInt32(result2[x]);
                    if (x == 9)
                        TempTR000000.x_cancel = Convert.ToInt32(result2[x]);
                    if (x == 10)
                        TempTR000000.id_num = Convert.ToInt32(result2[x]);
                    if (x == 11)
                        TempTR000000.tran_type = Convert.ToInt32(result2[x]);
                    if (x == 12)
                        TempTR000000.x_recmod = Convert.ToInt32(result2[x]);
                    if (x == 13)
                        TempTR000000.x_rectran = Convert.ToInt32(result2[x]);
                    if (x == 14)
                        TempTR000000.comment = result2[x].Replace("\"", "");
                    if (x == 15)
                        TempTR000000.excl_code = Convert.ToInt32(result2[x]);
                    if (x == 16)
                        TempTR000000.carryback = Convert.ToInt32(result2[x]);
                    if (x == 17)
                        TempTR000000.cb_year = Convert.ToInt32(result2[x]);
                    if (x == 18)
                        TempTR000000.susp_code = Convert.ToInt32(result2[x]);
                    if (x == 19)
                        TempTR000000.date_1 = Convert.ToInt32(result2[x]);
                    if (x == 20)
                        TempTR000000.xr_taxid = result2[x].Replace("\"", "");
                    if (x == 21)
                        TempTR000000.xr_year = Convert.ToInt32(result2[x]);
                    if (x == 22)
                        TempTR000000.xr_mo = Convert.ToInt32(result2[x]);
                    if (x == 23)
                        TempTR000000.xr_typeno = Convert.ToInt32(result2[x]);
                    if (x == 24)
                        TempTR000000.statexpdt = Convert.ToInt32(result2[x]);
                    if (x == 25)
                        TempTR000000.statover = result2[x].Replace("\"", "");
                    if (x == 26)
                        TempTR000000.statunder = result2[x].Replace("\"", "");
                    if (x == 27)
                        TempTR000000.dmiadded = result2[x].Replace("\"", "");
                    if (x == 28)
                        TempTR000000.datasrce = Convert.ToInt32(result2[x]);
                    if (x == 29)
                        TempTR000000.xr_moddesc = result2[x].Replace("\"", "");
                }
                MFINNew.TR000000.AddTR000000Row(TempTR000000);
            }
        }
    }

    /// <summary>
    /// Parses TRANVAL lines: ModNo, TxnNo, value code, quoted value and quoted original value.
    /// </summary>
    private void LoadTranVal(string fileString)
    {
        if (fileString.Length == 0)
            return;

        char[] charSeparators = new char[] { '\r' };
        char[] charSeparators2 = new char[] { ' ' };
        string[] result = fileString.Split(charSeparators);
        foreach (string temp in result)
        {
            if ((temp.Length != 1) || ((temp.Length == 1) && !temp.Contains('\n')))
            {
                PDMIMasterFileData.TranValRow TempTranVal = MFINNew.TranVal.NewTranValRow();
                string[] result2 = temp.Split(charSeparators2);
                for (int x = 0; x < result2.Count(); x++)
                {
                    if (x == 0)
                        TempTranVal.ModNo = Convert.ToInt32(result2[x]);
                    if (x == 1)
                        TempTranVal.TxnNo = Convert.ToInt32(result2[x]);
                    if (x == 2)
                        TempTranVal.valcd = Convert.ToInt32(result2[x]);
                    if (x == 3)
                        TempTranVal.sValue = result2[x].Replace("\"", "");
                    if (x == 4)
                        TempTranVal.origval = result2[x].Replace("\"", "");
                }
                MFINNew.TranVal.AddTranValRow(TempTranVal);
            }
        }
    }

    /// <summary>
    /// Writes pending module and processing changes to the current data file. It returns the first
    /// nonzero save code, or 0 when nothing failed or nothing changed.
    /// </summary>
    private int SaveImportModule()
    {
        int rc = 0;

        DataSet flinfo = this._IC.DMIGeneral;

        // Nothing is written for modules unless the set has pending changes.
        if (this._IC.DMIModule != null && this._IC.DMIModule.GetChanges() != null)
        {
            DataSet NewImp = this._IC.DMIModule;
            rc = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref NewImp, ref flinfo);

            if (rc != 0)
            {
                DMIMessageBox.Show(_IC.MainFrm, "Error updating Module Data - return code: " + rc, "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return rc;
            }
        }

        if (this._IC.DMIProc != null && this._IC.DMIProc.GetChanges() != null)
        {
            //  first check to see if the processing tables even exist
            int intrc = vdbDataLayer.CheckTableExists(_IC.CurrentDataFile.FilePath, this._IC.DMIProc.TINVal.TableName, false);
            // A result of 0 is taken to mean the processing tables do not exist yet in the file,
            // so they are created before saving.
            if (intrc == 0)
            { //does not exist.  fix this
                ArrayList alNewProcTables = new ArrayList();
                alNewProcTables.Add("dsProc");
                // Adds every table of dsProc to the file in a single call.
                rc = vdbDataLayer.AddDataSetToVDB(_IC.CurrentDataFile.FilePath, alNewProcTables);
                if (rc != 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "Error initializing Processing Tables - return code: " + rc, "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return rc;
                }
                // Reloads TblInfo into flinfo so that the save below sees the tables just added. A
                // failure is only reported, and the save still runs.
                int rc2 = vdbDataLayer.LoadVDBtoDS(flinfo, _IC.CurrentDataFile.FilePath, "TblInfo");
                if (rc2 != 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "Data file error: " + rc2 + " Call support.", "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            DataSet NewPro = this._IC.DMIProc;
            rc = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref NewPro, ref flinfo);
            if (rc != 0)
            {
                DMIMessageBox.Show(_IC.MainFrm, "Error updating Processing Data - return code: " + rc, "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        // Returns the processing save code, which is 0 when no processing changes were pending.
        return rc;
    }
}
