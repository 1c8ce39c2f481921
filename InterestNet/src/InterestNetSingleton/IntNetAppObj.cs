using System;
using FarPoint.Win.Spread;
using SystemSizingControl;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Win32;
using System.Globalization;
using AutoUpdate;
using System.Collections.Generic;
using IxdaRix;
using TypedDataSets;
using System.Linq;
using System.Security.Principal;
using System.Text;
using ProductLicensingForms;


namespace InterestNetSingleton
{
	/// <summary>
	/// Interest.NET Singleton
	/// Provides basic functions for Interest.NET and accesss to 
	/// the connection pools and Datasources
	/// </summary>
	public sealed class IntNetAppObj
	{
        #region Singleton Client Implementation
        // Singletons must be instantiated in their own class to prevent
        // the static initilizers from getting weird.
		static IntNetAppObj() {}

		// Singleton explicit default constructor
		IntNetAppObj() {}

		/// <summary>
		/// Every caller shares this one object. None of the setters below take a lock, so writes
		/// from more than one thread are not coordinated here.
		/// </summary>
		public static IntNetAppObj Instance 
		{
			get 
			{ 
				// Never null: the field is readonly and is set once during static initialization.
				return _instance; 
			}
		}

		/// <summary>
		/// The same object, under the name the Account Analysis panel gives the user (INNUser).
		/// </summary>
		public static IntNetAppObj GetInstance()
		{
			return _instance;
		}

		/// <summary>
		/// No style sheet is kept for dialogs: they take the program's own look.
		/// </summary>
		public string GetCss()
		{
			return null;
		}

		/// <summary>
		/// Created by the static initializer before the first use of Instance. The explicit static
		/// constructor keeps the type from being marked beforefieldinit, so this runs when the
		/// class is first touched.
		/// </summary>
		private static readonly IntNetAppObj _instance = new IntNetAppObj();
		#endregion

		#region Instance Variables

        // Datasets loaded at startup.
        private TypedDataSets.Startup _startup;                       // Startup dataset with Datasources
        private TypedDataSets.CommonSettings _commonSettings;         // Common Settings Dataset
        // Paths to the various datasources
        private string _sysData, _commonData, _usrData, _sysDataAAS;
        private string _root;
        private TypedDataSets.JurInt _jurInt;                         // Static Jurisdictional data
        private TypedDataSets.CustInt _custInt;                       // Static Customer database
        private TypedDataSets.StaticINData _staticINData;              // Static data that requires update distribution
        private TypedDataSets.HardCodedCentralData _hardCodedData;    // Hard Coded data as a Dataset
        private TypedDataSets.dsLocalRW _inLocalRW;                   // Local Read/Write Datasource with Directory and User Info
        private TypedDataSets.dsRunMethTxt _runMethods;               // Central Office Run Methodologies
        private TypedDataSets.dsRunMethods _runMeths;                 // Local Run Methods
        private TypedDataSets.dsRunMethods.DecRunMethDataTable _availableRunMeths;  // Available CO Run Methodologies for DMI Clients
        private TypedDataSets.NetLicData _netlicdata;                 // NetLicDataset stored as datatable - may need conversion to dataset with multiple tables

        // Extrainfo
        private List<int> _features;                                //  List of features for entitlement.
        private int[] _taxTranCodes;                                  // Tax Type Transaction Codes
        private int _nVersion;                                        // Interest.NET Version
        private int _nVer2;                                           // Interest.NET Version
        private string _serial;                                       // Serial
        private int _dateCurrent, _dateExpiration;                    // Dates
        private string _callWho;                                      // Account that is calling the application.
        private System.Windows.Forms.Form _dayCounteFrm;              // Day Counter Form
        private CultureInfo _cultureInfo;                             // Interest Net Culture Info Info.
        private string _executingAssemblyName;                        // Interest.NET Assembly Name.
        private string _executingAssemblyVersion;                     // Interest.NET Assembly Versin.
        private bool _autoUpdateRun;
        private bool _noFilesSelected;

        // Path and information for files in the InterestNetPath.BIN directory.
        private string _irsDataPath;                // IRSData that is loaded to HelpInterestData and EditInterestData
        private TypedDataSets.Startup.SysF1LinkDataTable _sysF1Link;      // F1 Link
        private Process _helpSystem;                // Form processes
        private Process _LanteVio;               // LanteVio process
        private Process _transcriptViewer;          // Transcript view.
        private TypedDataSets.Startup.F1DecScreensDataTable _f1DecScreens;    //  Local F1 Screens.

        // Misc
        private bool _maskTaxpayer;             // Mask Taxpayer
        private bool _crystalLoad;              // Attempt to load Crystal Report Engine as Crystal reports are issued
        private bool _customDictionaryExists = false;           // Determines if we have a custom dictionary is the local machine
        /// <summary>
        /// Starts true. Callers switch it off while reports run, so transactions added then are not
        /// marked.
        /// </summary>
        private bool _markAddedTxns = true;                     // Mark Txns as they are added in the application.  Turned off with reports.

        // SOL Tracking
        private string _TxnSOLDesc = "Txn SOL Control";  // Description in splash form
        private SOLTrackingPlugInLib.SOLBatchInterface _batchSOLInterface; // Batch COnversion interface and methods
        /// <summary>
        /// Starts false. The batch loop reads it through SOLBatchRunning to decide whether to keep
        /// going.
        /// </summary>
        private bool _SOLBatchRunning = false;                  // Should the batch be halted?

        // Central Office Data
        private InterestRatesPlugInLib.IInterestRates _syncRates;   // Central Office Rates Plugin

        // Employee/Terminal ID
        private string _empoyeeNumber = "";      // Employee number is the three character thing at the front of the name.  Used for
                                            // in-house printing for starters.
        private string _terminalSessionID = ""; // Serial number of the computer on which Interest.Net has been launched


        // First Launch -- bool to launch form after loadnetfiles.
        private bool _firstLaunch = false;

        // Startup splashform
        private System.Windows.Forms.Form _splashForm = null;

        // Pack results flag.
        private bool _packResults = false;

        // Instance count -- count the instances of Interest.Net.
        private int _instanceCount;

        // Flag to recreate arrays for sizes on the fly.
        private bool _resetSizing = false;

        // Use Large Font on Help Forms
        private bool _LargeFont = false;

        // Allow DMI Backups
        private bool _DMIbackups = false;

        // Proxy Server flag to determine whether or not to use the proxy server.
        private bool _userProxy;

        // Virtual user -- used for testing screen scaling/selection issues.
        private bool _gtvirtualUser = false;

        // do Auto Update Checks
        private bool _doAutoUpdateCheck = true;

        // Characters to filter out for debugging
        private int[] _illchar = {34,60,62,124,
                                     /* dec 14-31 */
				      14,15,16,17,18,19,20,21,23,24,25, 26, 27, 28, 29,
				      30, 31, 58, 42, 63, 92, 47};

        // Estimated Tax types -- This tax type list replaces the individual
        // arrays associated with each taxtype.  This one array will be processed
        // using a LinQ query.
        private int[] EstTaxTypes = { 2, 5, 8, 30, 33, 34, 44, 67 };
        
        // FTD Tax Types
        private int[] FTDTaxTypes = { 1, 11, 16 };

		#endregion

		#region Properties

        public bool illegalchar(char checkChar)
        {
           // Compares the character's UTF-16 code against the _illchar list. Only codes listed
           // there return true; code 22 and all codes below 14 pass as legal, because they are not
           // listed.
           return _illchar.Contains((int)checkChar);
        }

        // Build and return a string representation of the Estimated TaxType Array.
        public string EstTaxTypeString()
        { 
            StringBuilder st = new StringBuilder();
            // The result is a filter expression that compares against a column named TaxType. The
            // values are joined without spaces, and each comes from int.ToString().
            st.Append("TaxType in (");

            // Count() is the LINQ extension. On an array it returns the same value as Length.
            for (int i = 0;  i < EstTaxTypes.Count(); i++)
            {
                // Each value is written from int.ToString() using the current culture. Plain
                // positive integers like these format as bare digits.
                st.Append(EstTaxTypes[i].ToString() + ",");
            }

            // Truncate the last comma and add the parenthesis.
            String x = st.ToString();
            // Drops the trailing comma left by the loop. With EstTaxTypes { 2, 5, 8 } the buffer
            // holds "TaxType in (2,5,8," and this returns "TaxType in (2,5,8)". If the array were
            // empty, the lone "(" would be cut off and the result would be "TaxType in )", so the
            // array must keep at least one entry.
            return (x.Substring(0, x.Length - 1) + ")");
        }

        public bool EstTaxTypeValid(int taxtype)
        {
            // Must agree with EstTaxTypeString: both read the same array, so a type added to
            // EstTaxTypes is accepted here and appears in the filter at once.
            return EstTaxTypes.Contains(taxtype);
        }

        public string FTDTaxTypeString()
        {
            StringBuilder st = new StringBuilder();
            st.Append("TaxType in (");

            for (int i = 0; i < FTDTaxTypes.Count(); i++)
            {
                st.Append(FTDTaxTypes[i].ToString() + ",");
            }

            // Truncate the last comma and add the parenthesis.
            String x = st.ToString();
            // Same trim as the estimated list. FTDTaxTypes { 1, 11, 16 } gives "TaxType in
            // (1,11,16)". An empty array would produce "TaxType in )", which is not a valid
            // filter.
            return (x.Substring(0, x.Length - 1) + ")");
        }

        public bool FTDTaxTypeValid(int taxtype)
        {
            // Reads the same array as FTDTaxTypeString, so the membership check and the filter
            // string cannot drift apart.
            return FTDTaxTypes.Contains(taxtype);
        }

        public string AccRelTaxTypeString()
        {
            // Accruals and Crediitforms do not have a specific tax type list -- any
            // employment tax type (1-99) is valid for processing.
            return "TaxType >= 1 and TaxType <= 99";
        }

        public bool AccRelTaxTypeValid(int taxtype)
        {
            // Keep the same inclusive bounds as AccRelTaxTypeString, 1 through 99. Zero, negatives
            // and 100 or more are rejected here and are also excluded by the filter.
            return ((taxtype >= 1) && (taxtype <= 99));
        }

        public string FTPFTaxTypeString()
        {
            // FTF Form can now accommodate FICA Taxes as well.
            return "TaxType >= 1 and TaxType <= 99";
        }

        public bool FTPFTaxTypeValid(int taxtype)
        {
            // Same inclusive 1 to 99 range as FTPFTaxTypeString. If one changes, the other has to
            // change with it, or rows the filter selects would fail this check.
            return ((taxtype >= 1) && (taxtype <= 99));
        }

        public bool AutoUpdateRun
        {
            get {return _autoUpdateRun;}
            set {_autoUpdateRun = value;}
        }

        public bool DoAutoUpdateCheck
        {
            get { return _doAutoUpdateCheck; }
            set { _doAutoUpdateCheck = value; }
        }

        public Form DayCounterForm
        {
            get { return _dayCounteFrm; }
            set { _dayCounteFrm = value; }
        }
        public int NVersion
        {
            get {return _nVersion;}
            set {_nVersion = value;}
        }

        public int NVer2
        {
            get {return _nVer2;}
            set {_nVer2 = value;}
        }

        /// <summary>
        /// Stored as a plain int. This class does not parse or check its date format.
        /// </summary>
        public int DateCurrent
        {
            get {return _dateCurrent;}
            set {_dateCurrent = value;}
        }

        public int DateExpiration
        {
            get {return _dateExpiration;}
            set {_dateExpiration = value;}
        }

        public bool NoFileSelected
        {
            get {return _noFilesSelected;}
            set {_noFilesSelected = value;}
        }

        public TypedDataSets.Startup Startup
		{
			get { return _startup;} 
			set { _startup = value;} 
		}

		public TypedDataSets.CommonSettings CommonSettings
		{
			get { return _commonSettings;} 
			set { _commonSettings = value;}
		}
		public string Root
		{
			get { return _root;} 
			set { _root = value;}
		}

		public string SysData
		{
			get { return _sysData;} 
			set { _sysData = value;}
		}

		public string SysDataAAS
		{
			get { return _sysDataAAS;} 
			set { _sysDataAAS = value;}
		}

		public string CommonData
		{
			get { return _commonData;} 
			set { _commonData = value;}
		}
		public string UserData
		{
			get { return _usrData;} 
			set { _usrData = value;}
		}

		public TypedDataSets.JurInt JurInt
		{
			get { return _jurInt;} 
			set { _jurInt = value;}
        }
		public TypedDataSets.CustInt CustInt
		{
			get { return _custInt;} 
			set { _custInt = value;}
        }

        public TypedDataSets.StaticINData StaticINData
		{
			get { return _staticINData;} 
			set { _staticINData = value;}
		}

		public TypedDataSets.HardCodedCentralData HardCodedData
		{
			get { return _hardCodedData;} 
			set { _hardCodedData = value;}
		}

		public TypedDataSets.dsLocalRW INLocalRW
		{
			get { return _inLocalRW;} 
			set { _inLocalRW = value;}
		}

		public TypedDataSets.dsRunMethTxt DMIRunMethods
		{
			get { return _runMethods;}
			set { _runMethods = value;}
		}

		/// <summary>
		/// The property name RumMethods is what callers reference for the local run methods.
		/// Renaming it means updating those callers.
		/// </summary>
		public TypedDataSets.dsRunMethods RumMethods
		{
			get { return _runMeths;}
			set { _runMeths = value;}
		}

		public TypedDataSets.dsRunMethods.DecRunMethDataTable AvailableRunMeths
		{
			get { return _availableRunMeths;}
			set { _availableRunMeths = value;}
		}

		public TypedDataSets.NetLicData NettingLicData
		{
			get { return _netlicdata;}
			set { _netlicdata = value;}
		}

		public string Serial
		{
			get { return _serial;} 
			set { _serial = value;}
		}

        public string CallWho
        {
            get { return _callWho; }
            set { _callWho = value; }
        }

        /// <summary>
        /// Hands out the array itself, so a caller can change its elements in place, and every
        /// other caller will see the change.
        /// </summary>
        public int [] TaxTransCodes
        {
            get { return _taxTranCodes;}
            set { _taxTranCodes = value;}
        }

        /// <summary>
        /// Returns the shared list. Entries a caller adds or removes show up for everyone, and the
        /// value stays null until something assigns it.
        /// </summary>
        public List<int> Features
        {
            get { return _features;}
            set { _features = value;}
        }

        public bool MaskTaxPayerInfo
        {
            get { return _maskTaxpayer;}
            set { _maskTaxpayer = value;}
        }

        public bool MarkAddTxns
        {
            get { return _markAddedTxns;}
            set { _markAddedTxns = value;}
        }


        // Users language and culture info to determine date/number format.
        public CultureInfo DMICultureInfo
        {
            get { return _cultureInfo;}
            set { _cultureInfo = value;}
        }

        // Executing Assembly.
        public string ExecutingAssemblyName
        {
            get { return _executingAssemblyName;}
            set { _executingAssemblyName = value;}

        }
        public string ExecutingAssemblyVersion
        {
            get { return _executingAssemblyVersion;}
            set { _executingAssemblyVersion = value;}
        }

        // Path to IRSData -- loaded into a dataset in EditInterestData and a string in HelpInterestData.
        public string IRSDataPath
        {
            get { return _irsDataPath;}
            set { _irsDataPath = value;}
        }

        // True when path is IRSDataPath or lies beneath it. Full paths are compared, ignoring case,
        // each ended by a separator, so a sibling folder whose name starts with the data folder's
        // name, or a path that climbs out with "..", does not pass.
        public bool InIRSDataPath(string path)
        {
            char sep = Path.DirectorySeparatorChar;
            return (Path.GetFullPath(path).TrimEnd(sep) + sep).StartsWith(Path.GetFullPath(_irsDataPath).TrimEnd(sep) + sep, StringComparison.OrdinalIgnoreCase);
        }

        // SOL Description Define ad baove at the top of the page.
        public string TxnSOLDesc
        {
            // There is no setter, and the field is only assigned at its declaration, so this
            // always returns "Txn SOL Control".
            get { return _TxnSOLDesc;}
            // read-only....
        }

        public Process HelpSystem
        {
            get { return _helpSystem;}
            set { _helpSystem = value;}
        }

        public Process LanteVio
        {
            get { return _LanteVio; }
            set { _LanteVio = value; }
        }

        public Process TranscriptView
        {
            get { return _transcriptViewer; }
            set { _transcriptViewer = value; }
        }


        public TypedDataSets.Startup.F1DecScreensDataTable F1DecScreens
        {
            get { return _f1DecScreens;}
            set { _f1DecScreens = value;}
        }

        public TypedDataSets.Startup.SysF1LinkDataTable SysF1Link
        {
            get { return _sysF1Link; }
            set { _sysF1Link = value; }
        }

        // Load Crystal Report Engine?
        public bool CrystalLoad
        {
            get {return _crystalLoad;}
            set { _crystalLoad = value;}
        }

        // Custom Dictioinary Exists.
        public bool CustomDictionaryExists
        {
            get { return _customDictionaryExists; }
            set { _customDictionaryExists = value; }
        }


        // SOL Plugin Interface and methods
        public SOLTrackingPlugInLib.SOLBatchInterface BatchSOLInterface
        {
            get { return _batchSOLInterface;}
            set { _batchSOLInterface = value;}
        }

        // Should the SOL Batch convesion be halted?
        public bool SOLBatchRunning
        {
            get { return _SOLBatchRunning; }
            set { _SOLBatchRunning = value; }
        }

        // InterestRates Plugin Interface and methods -- Sync Rates.
        public InterestRatesPlugInLib.IInterestRates SyncInterestRages
        {
            get { return _syncRates;}
            set { _syncRates = value;}
        }


        // EmployeeNumber -- used in determining the charref tax register signatory.
        public string EmployeeNumber
        {
            get { return _empoyeeNumber; }
            set { _empoyeeNumber = value; }
        }

        // Serial number of the machine on which Interest.Net is open.
        public string TerminalSessionID
        {
            get { return _terminalSessionID; }
            set { _terminalSessionID = value; }
        }


        // Is this the first time Interest.NET is launched.
        public bool FirstLaunch
        {
            get { return _firstLaunch; }
            set { _firstLaunch = value; }
        }

        // Splash Screen -- sometimes it doesn't come down.  I don't know why.
        public Form SplashForm
        {
            get { return _splashForm;}
            set { _splashForm = value;}
        }

        // Pack Results -- pack or not to pack?
        public bool PackResults
        {
            get { return _packResults; }
            set { _packResults = value; }
        }

        // Instance count -- add and subtract in Load new Files.
        public int InstanceCount
        {
            get { return _instanceCount; }
            set { _instanceCount = value; }
        }

        // Resize arrays on the fly -- hopefully no code change is needed for this to work....
        public bool ResetSizing
        {
            get { return _resetSizing; }
            set { _resetSizing = value; }
        }

        // Use Large Font on Help Forms
        public bool LargeFont
        {
            get { return _LargeFont; }
            set { _LargeFont = value; }
        }

        // Allow DMI Backups
        public bool DMIBackups
        {
            get { return _DMIbackups; }
            set { _DMIbackups = value; }
        }

        // Should we use Proxy Servers?
        public bool UseProxy
        {
            get { return _userProxy; }
            set { _userProxy = value; }
        }

        // Virtual User Flag
        public bool GTVirtualUser
        {
            get { return _gtvirtualUser; }
            set { _gtvirtualUser = value; }
        }

        #endregion
	}
}
