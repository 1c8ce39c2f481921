/*
 * Checks a remote update site for newer interest-rate files, system-data files, application and
 * training install packages and a block-list file, then offers and applies them. The constructor
 * reads site settings from the DMI.SAC and Sys.DLK data. CheckForUpdates calls chkFileDate, which
 * downloads and parses DirListing.csv, sets the availability flags and picks packages through
 * SetupOrPatch, and returns 1 when something can be downloaded. PromptUserForUpdates then shows an
 * FtpUpdate form whose process event calls ProcessUpdates to download files. Unpacking and
 * applying is left to handlers of the Update, UpdateSD, GetDir, GetAuto and UpdBlockList events,
 * which must be attached before the methods that raise them run.
 */
namespace AutoUpdate
{
    #region Namespaces

    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Windows.Forms;

    using DataVdb;

    using QUAMERACustomMessageBox;

    #endregion

    /// <summary>
    /// The ftp updates.
    /// </summary>
    public class FTPUpdates
    {
        #region Delegates

        /// <summary>
        /// The upd int tbls.
        /// </summary>
        /// <param name="localPath">
        /// The local path.
        /// </param>
        /// <param name="fileName">
        /// The file name.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        public delegate int UpdIntTbls(string localPath, string fileName);

        /// <summary>
        /// The upd blck lst.
        /// </summary>
        public delegate int UpdBlckLst(string localPath, string fileName);

        /// <summary>
        /// The get auto lib.
        /// </summary>
        public delegate int GetAutoLib(string localPath, string fileName);

        /// <summary>
        /// The get dir listing.
        /// </summary>
        /// <param name="localPath">
        /// The local path.
        /// </param>
        /// <param name="fileName">
        /// The file name.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        public delegate int GetDirListing(string localPath, string fileName);

        #endregion

        #region Events

        /// <summary>
        /// The update.
        /// </summary>
        public event UpdIntTbls Update;

        /// <summary>
        /// The update blk lst.
        /// </summary>
        public event UpdBlckLst UpdBlockList;

        /// <summary>
        /// The get auto.
        /// </summary>
        public event GetAutoLib GetAuto;

        /// <summary>
        /// The get dir.
        /// </summary>
        public event GetDirListing GetDir;

        /// <summary>
        /// The update sd.
        /// </summary>
        public event UpdIntTbls UpdateSD;

        #endregion

        #region Fields

        /// <summary>
        /// The _frm main.
        /// </summary>
        private Form _frmMain;

        /// <summary>
        /// The b auto check status.
        /// </summary>
        private bool bAutoCheckStatus;

        /// <summary>
        /// The b valid license.
        /// </summary>
        private bool bValidLicense;

        /// <summary>
        /// The b int upd rel notes.
        /// </summary>
        private bool bIntUpdRelNotes;

        /// <summary>
        /// The b patch.
        /// </summary>
        private bool bPatch;

        /// <summary>
        /// The b setup.
        /// </summary>
        private bool bSetup;

        /// <summary>
        /// The b int upd.
        /// </summary>
        private bool bIntUpd;

        /// <summary>
        /// The b irs upd.
        /// </summary>
        private bool bIRSUpd;

        /// <summary>
        /// The b goy.
        /// </summary>
        private bool bGoy;

        /// <summary>
        /// The b setup 64.
        /// </summary>
        private bool bSetup64;

        /// <summary>
        /// The b patch 64.
        /// </summary>
        private bool bPatch64;

        /// <summary>
        /// The b setup train.
        /// </summary>
        private bool bSetupTrain;

        /// <summary>
        /// The b patch train.
        /// </summary>
        private bool bPatchTrain;

        /// <summary>
        /// The b 64 os.
        /// </summary>
        private bool b64OS;

        /// <summary>
        /// The b train installed.
        /// </summary>
        private bool bTrainInstalled;

        /// <summary>
        /// The ds sac.
        /// </summary>
        private DataSet dsSAC;

        /// <summary>
        /// The _rootpath.
        /// </summary>
        private string _rootpath;

        /// <summary>
        /// The uri.
        /// </summary>
        private string Uri;

        /// <summary>
        /// The un.
        /// </summary>
        private string Un;

        /// <summary>
        /// The pw.
        /// </summary>
        private string Pw;

        /// <summary>
        /// The dl dir.
        /// </summary>
        private string DLDir;

        /// <summary>
        /// The ul dir.
        /// </summary>
        private string ULDir;

        /// <summary>
        /// The ftp lnk.
        /// </summary>
        private FtpUpdate ftpLnk;

        /// <summary>
        /// The chkdt.
        /// </summary>
        private DateTime chkdt;

        /// <summary>
        /// The chk irs datadt.
        /// </summary>
        private DateTime chkIRSDatadt;

        /// <summary>
        /// The fl dt.
        /// </summary>
        private DateTime flDt;

        /// <summary>
        /// The irsfl dt.
        /// </summary>
        private DateTime irsflDt;

        /// <summary>
        /// The ts.
        /// </summary>
        private DataRow ts;

        /// <summary>
        /// The file name.
        /// </summary>
        private string fileName;

        /// <summary>
        /// The temp path.
        /// </summary>
        private string tempPath;

        /// <summary>
        /// The yr.
        /// </summary>
        private int Yr;

        /// <summary>
        /// The mt.
        /// </summary>
        private int mt;

        /// <summary>
        /// The dy.
        /// </summary>
        private int dy;

        /// <summary>
        /// The hr.
        /// </summary>
        private int hr;

        /// <summary>
        /// The mi.
        /// </summary>
        private int mi;

        /// <summary>
        /// The sc.
        /// </summary>
        private int sc;

        /// <summary>
        /// The sd yr.
        /// </summary>
        private int sdYr;

        /// <summary>
        /// The sdmt.
        /// </summary>
        private int sdmt;

        /// <summary>
        /// The sddy.
        /// </summary>
        private int sddy;

        /// <summary>
        /// The sdhr.
        /// </summary>
        private int sdhr;

        /// <summary>
        /// The sdmi.
        /// </summary>
        private int sdmi;

        /// <summary>
        /// The sdsc.
        /// </summary>
        private int sdsc;

        /// <summary>
        /// The b dev.
        /// </summary>
        private bool bDev;

        /// <summary>
        /// The file size.
        /// </summary>
        private long fileSize;

        /// <summary>
        /// The sufilesize.
        /// </summary>
        private long sufilesize;

        /// <summary>
        /// The sd file size.
        /// </summary>
        private long sdFileSize;

        /// <summary>
        /// The sufilename.
        /// </summary>
        private string sufilename;

        /// <summary>
        /// The sd file name.
        /// </summary>
        private string sdFileName;

        /// <summary>
        /// The hlpfilesize.
        /// </summary>
        private long hlpfilesize;

        /// <summary>
        /// File name for the training install
        /// </summary>
        private string hlpfileame;

        /// <summary>
        /// The _sv 1.
        /// </summary>
        private int _sv1;

        /// <summary>
        /// The _sv 2.
        /// </summary>
        private int _sv2;

        /// <summary>
        /// The _sv 3.
        /// </summary>
        private int _sv3;

        /// <summary>
        /// The _tv 1.
        /// </summary>
        private int _tv1;

        /// <summary>
        /// The _tv 2.
        /// </summary>
        private int _tv2;

        /// <summary>
        /// The _tv 3.
        /// </summary>
        private int _tv3;

        /// <summary>
        /// Gets/Sets available free disk size.
        /// </summary>
        private long _freeSpace;

        /// <summary>
        /// Whether the free disk size could not be determined.
        /// </summary>
        private bool _privilegesError;

        /// <summary>
        /// When false, every WebClient this class creates gets its Proxy set to null, so requests
        /// go straight to the site instead of through the system default proxy; when true the
        /// WebClient default is kept.
        /// </summary>
        private bool _useProxy;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FTPUpdates"/> class.
        /// </summary>
        /// <param name="rootpath">
        /// The rootpath.
        /// </param>
        /// <param name="Dev">
        /// The dev.
        /// </param>
        public FTPUpdates(string rootpath, bool Dev, Form frmMain)
        {
            // The root path must be stored before LoadSetting runs, because LoadSetting builds the
            // DMI.SAC, Sys.DLK and IRSAutoUpdate.txt paths from it.
            this._rootpath = rootpath;
            this.bDev = Dev;
            this._frmMain = frmMain;
            // Settings, site credentials and the cached free-space figure are all read once here.
            // A missing table or an empty UserLicenseData table throws from the constructor rather
            // than at a later call.
            this.LoadSetting();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets a value indicating whether the auto check is on/off
        /// </summary>
        public bool AutoCheck => this.bAutoCheckStatus;

        /// <summary>
        /// Gets/Sets the int setup major version number.
        /// </summary>
        public int SV1
        {
            // SV1 to SV3 are the installed application version. chkFileDate folds them into one
            // number as SV1*1000000 + SV2*1000 + SV3, so 4, 2, 17 gives 4002017. They must be set
            // before CheckForUpdates, and each part must stay below 1000 for the ordering to hold.
            get
            {
                return this._sv1;
            }

            set
            {
                this._sv1 = value;
            }
        }

        /// <summary>
        /// Gets/Sets the int setup minor version number.
        /// </summary>
        public int SV2
        {
            get
            {
                return this._sv2;
            }

            set
            {
                this._sv2 = value;
            }
        }

        /// <summary>
        /// Gets/Sets the int setup bug fix version number
        /// </summary>
        public int SV3
        {
            get
            {
                return this._sv3;
            }

            set
            {
                this._sv3 = value;
            }
        }

        /// <summary>
        /// Gets/Sets the int setup major version number.
        /// </summary>
        public int TV1
        {
            // chkFileDate overwrites the backing field of TV1 with -1 on every check, so a value
            // set here does not survive a call to CheckForUpdates; TV2 and TV3 are not touched
            // there.
            get
            {
                return this._tv1;
            }

            set
            {
                this._tv1 = value;
            }
        }

        /// <summary>
        /// Gets/Sets the int setup minor version number.
        /// </summary>
        public int TV2
        {
            get
            {
                return this._tv2;
            }

            set
            {
                this._tv2 = value;
            }
        }

        /// <summary>
        /// Gets/Sets the int setup bug fix version number
        /// </summary>
        public int TV3
        {
            get
            {
                return this._tv3;
            }

            set
            {
                this._tv3 = value;
            }
        }

        /// <summary>
        /// DownLoadAuto, DownLoadFile, chkFileDate and the release-notes download each read this
        /// when they build a WebClient, so a change takes effect on the next download.
        /// </summary>
        public bool UseProxy
        {
            get { return this._useProxy; }

            set { this._useProxy = value; }
        }
        /// <summary>
        /// Gets a value indicating whether the free disk space of the temp drive could not be determined.
        /// </summary>
        public bool PrivilegesError => this._privilegesError;

        /// <summary>
        /// Gets or sets a value indicating whether irs auto udate.
        /// </summary>
        public bool IrsAutoUdate { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// The load setting.
        /// </summary>
        private void LoadSetting()
        {
            // get connection info if it is there
            this.dsSAC = new DataSet();
            // Loads the DMI.SAC tables into the shared dataset. Later reads expect it to hold
            // Security_Access_Codes, with a primary key so that Rows.Find works, and optionally
            // the timestamp tables used by CheckForUpdates.
            vdbDataLayer.LoadVDBtoDS(this.dsSAC, this._rootpath + "\\DMI.SAC");

            string dev;
            string live;

            // The singleton carries state shared with the rest of the update code. The auto-check
            // switch and the license flag are read from it here, and the chosen download URL and
            // directory are written back to it below.
            var status = AutoUpdateSingleton.Instance;
            this.bAutoCheckStatus = status.TurnOnAutoChecking;
            this.bValidLicense = status.ValidLicense;
            // Sys.DLK is loaded into the same dataset, adding its tables beside the DMI.SAC ones;
            // the first UserLicenseData row must exist or the indexer below throws.
            vdbDataLayer.LoadVDBtoDS(this.dsSAC, this._rootpath + "\\Sys.DLK");
            var serialNumber = this.dsSAC.Tables["UserLicenseData"].Rows[0]["SerialNumber"].ToString().Trim();
            // The serial number selects the key prefix: a site license uses DVSL or LVSL, and any
            // other serial uses DVIN or LVIN.
            var isSiteLicense = this.checkIsSiteLicense(serialNumber);
            if (isSiteLicense)
            {
                dev = "DVSL";
                live = "LVSL";
            }
            else
            {
                dev = "DVIN";
                live = "LVIN";
            }

            // Rows.Find looks up the primary key, using the dev code when bDev is set and the live
            // code otherwise; for example, a non-site license in live mode reads row LVIN. Find
            // returns null when no row has that key, and the column indexer then throws. The same
            // row is looked up once for each field.
            this.Uri = this.dsSAC.Tables["Security_Access_Codes"].Rows.Find((this.bDev ? dev : live))["Site_Uri"].ToString().Trim();
            this.Un = this.dsSAC.Tables["Security_Access_Codes"].Rows.Find((this.bDev ? dev : live))["Site_UserName"].ToString().Trim();
            this.Pw = this.dsSAC.Tables["Security_Access_Codes"].Rows.Find((this.bDev ? dev : live))["Site_PW"].ToString().Trim();
            this.DLDir = this.dsSAC.Tables["Security_Access_Codes"].Rows.Find((this.bDev ? dev : live))["Site_DownLoad_Dir"].ToString().Trim();
            this.ULDir = this.dsSAC.Tables["Security_Access_Codes"].Rows.Find((this.bDev ? dev : live))["Site_DownLoad_Dir"].ToString().Trim();

            // Published so that other parts of the program see which site and directory this
            // instance uses.
            status.DownloadUrl = this.Uri;
            status.DownLoadDir = this.DLDir;

            // IRS mode turns on when the site Uri contains IRS in any letter case, or when an
            // IRSAutoUpdate.txt file sits in the root path; either one is enough. In this mode
            // chkFileDate skips the library-zip check, and ProcessUpdates returns 99 instead of
            // launching a setup.
            this.IrsAutoUdate = this.Uri.ToUpper().Contains("IRS");
            if (File.Exists(this._rootpath + "\\IRSAutoUpdate.txt"))
            {
                this.IrsAutoUdate = true;
            }

            // A new DateTime is DateTime.MinValue, so until a check runs every stored or remote
            // date compares as later than these.
            this.chkdt = new DateTime();
            this.flDt = new DateTime();
            this.irsflDt = new DateTime();
            this.ts = null;
            // Free space on the drive holding the temp folder is measured once, in millions of
            // bytes, and cached. ProcessUpdates compares package sizes against this figure without
            // measuring again.
            this._freeSpace = this.GetAvailableSpeceMB(this.GetTempDir());
        }

        /// <summary>
        /// check if serialnumber is site License serial number
        /// </summary>
        /// <param name="serialNumber">
        /// serial number of the system
        /// </param>
        /// <returns>
        /// boolean indicating if it is site license or not
        /// </returns>
        private bool checkIsSiteLicense(string serialNumber)
        {
            // An exact, case-sensitive comparison against one fixed serial. Callers trim the value
            // first, so surrounding spaces do not matter, but any other difference gives false.
            return serialNumber.Equals("963813683700");
        }

        /// <summary>
        /// The check for updates.
        /// </summary>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        public int CheckForUpdates(bool basync)
        {
            // Set when chkFileDate reports a failure code; it sends the method to the branch that
            // marks every size -1.
            var bDisableUpdates = false;

            // variables for interest update
            this.Yr = 0;
            // Yr to sc hold the remote interest file date split into parts, for UpdateTimeStamp;
            // they stay 0 unless an interest file is found.
            this.mt = 0;
            this.dy = 0;
            this.hr = 0;
            this.mi = 0;
            this.sc = 0;
            this.fileSize = 0;
            this.chkdt = new DateTime();
            this.chkIRSDatadt = new DateTime();
            this.flDt = new DateTime();

            // variables same for both
            this.ts = null;

            // The stored interest stamp is read from the first row only. Its Year to Sec columns
            // are cast straight to int, so they must hold boxed ints, and an invalid combination
            // such as month 13 throws from the DateTime constructor.
            if (this.dsSAC.Tables["Interest_Update_TimeStamp"].Rows.Count > 0)
            {
                this.ts = this.dsSAC.Tables["Interest_Update_TimeStamp"].Rows[0];
                this.chkdt = new DateTime(
                    (int)this.ts["Year"], 
                    (int)this.ts["Month"], 
                    (int)this.ts["Day"], 
                    (int)this.ts["Hour"], 
                    (int)this.ts["Min"], 
                    (int)this.ts["Sec"]);
            }
            else
            {
                // A null argument makes Convert.ToDateTime return DateTime.MinValue, so with no
                // stored stamp any remote interest file counts as newer.
                this.chkdt = Convert.ToDateTime(null);
            }

            // The IRS data stamp table is optional. ts ends up pointing at the last row read here:
            // the IRS stamp row when that table has rows, otherwise the interest stamp row, or
            // null when neither has one.
            if (this.dsSAC.Tables.Contains("IRSData_Update_TimeStamp"))
            {
                if (this.dsSAC.Tables["IRSData_Update_TimeStamp"].Rows.Count > 0)
                {
                    this.ts = this.dsSAC.Tables["IRSData_Update_TimeStamp"].Rows[0];
                    this.chkIRSDatadt = new DateTime(
                        (int)this.ts["Year"], 
                        (int)this.ts["Month"], 
                        (int)this.ts["Day"], 
                        (int)this.ts["Hour"], 
                        (int)this.ts["Min"], 
                        (int)this.ts["Sec"]);
                }
                else
                {
                    this.chkIRSDatadt = Convert.ToDateTime(null);
                }
            }
            else
            {
                this.chkIRSDatadt = Convert.ToDateTime(null);
            }

            // Allow UI to repaint
            Application.DoEvents();

            // Get Folder with dates
            var datecheck = this.chkFileDate(
                "int", 
                this.Uri, 
                this.Un, 
                this.Pw, 
                this.DLDir, 
                out this.flDt, 
                out this.irsflDt, 
                out this.fileSize, 
                out this.fileName, 
                out this.sufilename, 
                out this.sufilesize, 
                out this.sdFileName, 
                out this.sdFileSize);

            // Codes -2, -404 and -3 to -6 are failures. -1 is not in this list because chkFileDate
            // also uses it for nothing to update, and in that case the dates and sizes below are
            // still usable.
            if (datecheck == -2 || datecheck == -404 || datecheck == -3 || datecheck == -4 || datecheck == -5 || datecheck == -6)
            {
                bDisableUpdates = true;
                // A background check stays silent and reports only through the return value and
                // the -1 sizes; an interactive check explains which failure happened. -404 means
                // the listing was not found on the server, -3 to -6 are listing problems, and any
                // other failure (-2) is shown as a lost connection.
                if (!basync)
                {
                    if (datecheck == -404)
                    {
                        QUAMERAMessageBox.Show(
                            "Update services are currently unavailable, please try again later.", 
                            "Service Unavailable", 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Asterisk);
                    }
                    else if (datecheck == -3 || datecheck == -4 || datecheck == -5 || datecheck == -6)
                    {
                        QUAMERAMessageBox.Show(
                            "Unable to process updates.  Please contact Support for assistance and provide the following error code: (" + datecheck + ").", 
                            "Update Services Error", 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Error);
                    }
                    else
                    {
                        // When called off the UI thread, the message box is owned by the update
                        // form held in ftpLnk instead of the main form, whose handle belongs to
                        // the UI thread.
                        QUAMERAMessageBox.Show(
                            this._frmMain.InvokeRequired ? ftpLnk : (IWin32Window)this._frmMain, 
                            "The connection was lost or could not be established.  Please make certain that the internet is accessible from this computer and try again.  If the problem persists, it may be that there is a Firewall (or similar network security measure) preventing this program from connecting directly to an external IP address.  This can only be resolved by your IT technician.\n\nInterest Rates are available for download from www.rates-download.example and may be manually applied to the system if the connection cannot be established.",
                            "Connection Unavailable",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }
                }
            }

            // Runs whether or not the check failed. chkFileDate clears bSetup and bSetupTrain
            // before it downloads anything, so after a failure both the suTemp and hlpTemp folders
            // are emptied. After a success, a folder is kept only while its package is still
            // offered.
            this.CheckForCleanUp();

            if (!bDisableUpdates)
            {
                // Remote date parts are saved only when an interest file exists on the site; they
                // are what UpdateTimeStamp later writes back as the stored stamp.
                if (this.bIntUpd)
                {
                    this.Yr = this.flDt.Year;
                    this.mt = this.flDt.Month;
                    this.dy = this.flDt.Day;
                    this.hr = this.flDt.Hour;
                    this.mi = this.flDt.Minute;
                    this.sc = this.flDt.Second;
                }
                else
                {
                    // With no remote interest file, the remote date is set equal to the stored
                    // one, so the newer test below is false for interest rates and the interest
                    // size is cleared.
                    this.flDt = this.chkdt;
                }

                // The same split for system data, into the sd fields; with no remote system-data
                // file the stored IRS stamp is copied in for the same reason.
                if (this.bIRSUpd)
                {
                    this.sdYr = this.irsflDt.Year;
                    this.sdmt = this.irsflDt.Month;
                    this.sddy = this.irsflDt.Day;
                    this.sdhr = this.irsflDt.Hour;
                    this.sdmi = this.irsflDt.Minute;
                    this.sdsc = this.irsflDt.Second;
                }
                else
                {
                    this.irsflDt = this.chkIRSDatadt;
                }

                // Something is offered when either remote date is newer than its stored stamp, or
                // when a setup package was chosen for the application or for training. Example: a
                // stored interest stamp older than the listing date with no setups makes the first
                // test true, and the interest size is kept.
                if (this.flDt > this.chkdt || this.irsflDt > this.chkIRSDatadt || this.bSetup || this.bSetupTrain)
                {
                    // The training size is only offered when training counts as installed;
                    // otherwise it is cleared here.
                    if (!this.bTrainInstalled)
                    {
                        this.hlpfilesize = 0;
                    }

                    // Each size whose date is not newer is cleared, so a return of 1 never asks to
                    // download a file whose stamp is already current.
                    if (this.flDt <= this.chkdt)
                    {
                        this.fileSize = 0;
                    }

                    if (this.irsflDt <= this.chkIRSDatadt)
                    {
                        this.sdFileSize = 0;
                    }

                    // Returns 0 when every size ended up zero. For example, if only bSetupTrain
                    // was set, hlpfilesize was just cleared because training is not installed, so
                    // nothing remains. Otherwise the method returns 1 so the caller opens the
                    // update prompt.
                    if (this.fileSize == 0 && this.sufilesize == 0 && this.hlpfilesize == 0
                        && this.sdFileSize == 0)
                    {
                        return 0;
                    }

                    return 1; // prompt for initial auto udpates
                }
                else
                {
                    // Nothing is newer and no setup was chosen, so every size is cleared and a
                    // later prompt shows nothing to download.
                    this.fileSize = 0;
                    this.sufilesize = 0;
                    this.hlpfilesize = 0;
                    this.sdFileSize = 0;

                    return 0;
                }
            }
            else
            {
                // A failed check sets every size to -1, which keeps it apart from the 0 of a check
                // that found nothing.
                this.sufilesize = -1;
                this.fileSize = -1;
                this.hlpfilesize = -1;
                this.sdFileSize = -1;
                // Only an interactive check that found no listing returns -404; background checks
                // and every other failure return -1. Example: basync false with datecheck -2 gives
                // -1, basync false with -404 gives -404, and basync true with -404 gives -1.
                return basync || datecheck != -404 ? -1 : datecheck;
            }
        }

        /// <summary>
        /// The check for clean up.
        /// </summary>
        private void CheckForCleanUp()
        {
            // Both branches go through the shared tempPath field, so afterwards it holds whichever
            // folder was cleaned last. A folder is left untouched while its setup package is
            // offered.
            if (!this.bSetup)
            {
                this.tempPath = this.GetUpdTempDir();
                this.CleanUpTemp();
            }

            if (!this.bSetupTrain)
            {
                this.tempPath = this.GetHlpTempDir();
                this.CleanUpTemp();
            }
        }

        /// <summary>
        /// The prompt user for updates.
        /// </summary>
        /// <param name="iPromptForUpdates">
        /// The i prompt for updates.
        /// </param>
        public void PromptUserForUpdates(int iPromptForUpdates)
        {
            // 0 - Show updates availbile message
            // 1 - Show how to update message
            // 2 - Connection Lost
            if (iPromptForUpdates == 1)
            {
                // Mode 1 is the only branch that hooks the form's process event to ProcessUpdates,
                // so only this dialog can start downloads from here.
                using (var ftpfrm = new FtpUpdate(this._rootpath, this._frmMain, this.IrsAutoUdate))
                {
                    // The form is kept in ftpLnk and on the singleton because ProcessUpdates, the
                    // closing handler and message-box ownership all reach it through these
                    // references while the dialog is open.
                    this.ftpLnk = ftpfrm;
                    var instance = AutoUpdateSingleton.Instance;
                    instance.FtpLnk = ftpfrm;
                    ftpfrm.FormClosing += this.Ftpfrm_FormClosing;
                    ftpfrm.ValidLic = this.bValidLicense;
                    ftpfrm.IntFileSize = this.fileSize;
                    ftpfrm.UpdFileSize = this.sufilesize;
                    ftpfrm.UpdSdFileSize = this.sdFileSize;
                    // The training size is passed only when the singleton reports KBPresent;
                    // otherwise the form gets 0 for it.
                    ftpfrm.HldFileSize = instance.KBPresent ? this.hlpfilesize : 0;
                    ftpfrm.process += this.ProcessUpdates;
                    ftpfrm.ProcessMsg = "Connection Successful";
                    ftpfrm.AutoChecking = this.bAutoCheckStatus;
                    ftpfrm.TrainingIstalled = this.bTrainInstalled;
                    // Off the UI thread, the main form is disabled and re-enabled through Invoke
                    // around the modal dialog, because its properties may only be changed on its
                    // own thread. On the UI thread, ShowDialog is called directly.
                    if (this._frmMain.InvokeRequired)
                    {
                        this._frmMain.Invoke(new MethodInvoker(() => { this._frmMain.Enabled = false; }));
                        this.ftpLnk.ShowDialog();
                        this._frmMain.Invoke(new MethodInvoker(() => { this._frmMain.Enabled = true; }));
                    }
                    else
                    {
                        ftpfrm.ShowDialog();
                    }
                }
            }
            else if (iPromptForUpdates == 0)
            {
                // Mode 0 fills the form with the same sizes as mode 1, but no ProcessUpdates
                // handler is attached to its process event.
                using (var ftpfrm = new FtpUpdate(this._rootpath, this._frmMain, this.IrsAutoUdate))
                {
                    this.ftpLnk = ftpfrm;
                    var instance = AutoUpdateSingleton.Instance;
                    instance.FtpLnk = ftpfrm;
                    ftpfrm.FormClosing += this.Ftpfrm_FormClosing;
                    ftpfrm.ValidLic = this.bValidLicense;
                    ftpfrm.IntFileSize = this.fileSize;
                    ftpfrm.UpdFileSize = this.sufilesize;
                    ftpfrm.UpdSdFileSize = this.sdFileSize;
                    ftpfrm.HldFileSize = instance.KBPresent ? this.hlpfilesize : 0;
                    ftpfrm.ProcessMsg = "Connection Successful";
                    ftpfrm.AutoChecking = this.bAutoCheckStatus;
                    ftpfrm.TrainingIstalled = this.bTrainInstalled;
                    if (this._frmMain.InvokeRequired)
                    {
                        this._frmMain.Invoke(new MethodInvoker(() => { this._frmMain.Enabled = false; }));
                        this.ftpLnk.ShowDialog();
                        this._frmMain.Invoke(new MethodInvoker(() => { this._frmMain.Enabled = true; }));
                    }
                    else
                    {
                        ftpfrm.ShowDialog();
                    }
                }
            }
            else
            {
                // Any other value is shown as a failed connection. All sizes are sent as 0
                // whatever the last check left behind, and the message reports the failure.
                using (var ftpfrm = new FtpUpdate(this._rootpath, this._frmMain, this.IrsAutoUdate))
                {
                    this.ftpLnk = ftpfrm;

                    var instance = AutoUpdateSingleton.Instance;
                    instance.FtpLnk = ftpfrm;
                    ftpfrm.FormClosing += this.Ftpfrm_FormClosing;
                    ftpfrm.ValidLic = this.bValidLicense;
                    ftpfrm.IntFileSize = 0;
                    ftpfrm.UpdFileSize = 0;
                    ftpfrm.HldFileSize = 0;
                    ftpfrm.UpdSdFileSize = 0;
                    ftpfrm.ProcessMsg = "Connection Failed/Lost";
                    ftpfrm.AutoChecking = this.bAutoCheckStatus;
                    ftpfrm.TrainingIstalled = this.bTrainInstalled;
                    if (this._frmMain.InvokeRequired)
                    {
                        this._frmMain.Invoke(new MethodInvoker(() => { this._frmMain.Enabled = false; }));
                        this.ftpLnk.ShowDialog();
                        this._frmMain.Invoke(new MethodInvoker(() => { this._frmMain.Enabled = true; }));
                    }
                    else
                    {
                        ftpfrm.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// The process updates.
        /// </summary>
        /// <param name="IntUpd">
        /// The int upd.
        /// </param>
        /// <param name="suUpd">
        /// The su upd.
        /// </param>
        /// <param name="hldUpd">
        /// The hld upd.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        private int ProcessUpdates(bool IntUpd, bool suUpd, bool hldUpd, bool sdUpd)
        {
            // Each later step overwrites retVal. The result is the outcome of the last interest or
            // system-data step that ran, 0 when none ran, or 99 in IRS mode when a setup is
            // requested.
            var retVal = 0;

            // Release notes are fetched only when the listing contained the notes PDF and the user
            // chose the interest update.
            if (this.bIntUpdRelNotes && IntUpd)
            {
                this.ftpLnk.ProcessMsg = "View Interest Rate Release Notes";
                // The notes go to the ReleaseNotes folder under the user's Documents folder, not
                // the temp folder, so later temp clean-ups leave them in place.
                this.tempPath = this.GetDocDir();
                var successDownload = false;
                try
                {
                    using (var client = new WebClient())
                    {
                        // The same proxy rule applies as for every other download here: no proxy
                        // unless UseProxy is set.
                        if (!this.UseProxy)
                        {
                            client.Proxy = null;
                        }

                        // The remote path is Uri/DLDir/Interest_Update.pdf, and any earlier local
                        // copy of that name is overwritten.
                        client.DownloadFile(this.Uri + "/" + this.DLDir + "/Interest_Update.pdf", this.tempPath + "\\Interest_Update.pdf");
                        successDownload = true;
                    }
                }
                catch
                {
                    QUAMERAMessageBox.Show(
                        this._frmMain.InvokeRequired ? ftpLnk : (IWin32Window)this._frmMain, 
                        "There is a problem reading the release notes.  Please contact Support for assistance.", 
                        "Error", 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Error);
                }

                // Any failure above has already shown an error, so the offer to open the notes
                // only follows a successful download.
                if (successDownload)
                {
                    var answer = QUAMERAMessageBox.Show(
                        this._frmMain.InvokeRequired ? ftpLnk : (IWin32Window)this._frmMain, 
                        "Interest rate release notes have been saved to the QUAMERA\\ReleaseNotes folder in your Documents folder.  Would you like to review them now?",
                        "View Release Notes",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);

                    if (answer == DialogResult.Yes)
                    {
                        try
                        {
                            // Process.Start with a file path opens it with the program associated
                            // with PDF files; if no association exists it throws and lands in the
                            // catch.
                            Process.Start(this.tempPath + "\\Interest_Update.pdf");
                        }
                        catch
                        {
                            QUAMERAMessageBox.Show(
                                this._frmMain.InvokeRequired ? ftpLnk : (IWin32Window)this._frmMain, 
                                "There is a problem loading the PDF file (Interest_Update.pdf). A PDF reader may not be installed.", 
                                "PDF Reader", 
                                MessageBoxButtons.OK, 
                                MessageBoxIcon.Asterisk);
                        }
                    }
                }
            }

            // The interest step needs both a remote interest file (bIntUpd from the last check)
            // and the user's choice.
            if (this.bIntUpd)
            {
                if (IntUpd)
                {
                    this.ftpLnk.ProcessMsg = "Downloading Interest Rates";
                    // DownLoadFile also points tempPath at the Temp folder, and the Update call
                    // and CleanUpTemp below rely on that. Any nonzero result (-1 for no temp
                    // folder, -2 for a download error) is reported as a lost connection.
                    if (this.DownLoadFile(this.Uri, this.Un, this.Pw, this.DLDir, this.fileName) != 0)
                    {
                        this.ftpLnk.ProcessMsg = "Connection Lost";
                        retVal = -1;
                    }
                    else
                    {
                        this.ftpLnk.ProcessMsg = "Interest Rates Successfully Download";
                        // The Update handler applies the downloaded file, and its return becomes
                        // the result. An event with no handler is null and invoking it throws, so
                        // a handler must be attached before this runs.
                        retVal = this.Update(this.tempPath, this.fileName);
                        // Only 0 cleans the temp folder and only -1 shows an error; any other
                        // return is passed back silently with the downloaded file left in place.
                        if (retVal == 0)
                        {
                            this.ftpLnk.ProcessMsg = "Successful Update";
                            this.CleanUpTemp();
                        }
                        else if (retVal == -1)
                        {
                            QUAMERAMessageBox.Show(
                                "An error occurred processing the update file.  \nPlease contact Support for assistance, and provide the following error code: " +
                                retVal, 
                                "Update Processing Error", 
                                MessageBoxButtons.OK, 
                                MessageBoxIcon.Error);
                        }
                    }
                }
            }

            // System data follows the same pattern as interest rates, using sdFileName and the
            // UpdateSD handler.
            if (this.bIRSUpd)
            {
                if (sdUpd)
                {
                    this.ftpLnk.ProcessMsg = "Downloading System Data Updates";
                    if (this.DownLoadFile(this.Uri, this.Un, this.Pw, this.DLDir, this.sdFileName) != 0)
                    {
                        this.ftpLnk.ProcessMsg = "Connection Lost";
                        retVal = -1;
                    }
                    else
                    {
                        this.ftpLnk.ProcessMsg = "System Data Successfully Download";
                        // This overwrites retVal from the interest step, so when both steps run
                        // only the system-data result is returned.
                        retVal = this.UpdateSD(this.tempPath, this.sdFileName);
                        if (retVal == 0)
                        {
                            this.ftpLnk.ProcessMsg = "Successful Update";
                            this.CleanUpTemp();
                        }
                        else if (retVal == -1)
                        {
                            QUAMERAMessageBox.Show(
                                "An error occurred processing the update file.  \nPlease contact Support for assistance, and provide the following error code: " +
                                retVal, 
                                "Update Processing Error", 
                                MessageBoxButtons.OK, 
                                MessageBoxIcon.Error);
                        }
                    }
                }
            }

            // An application setup or patch package is launched only when SetupOrPatch kept bSetup
            // and the user chose it.
            if (this.bSetup)
            {
                if (suUpd)
                {
                    // IRS mode returns 99 at once, skipping the package launch and the training
                    // step below; the interest and system-data results gathered so far are not
                    // returned.
                    if (this.IrsAutoUdate)
                    {
                        return 99;
                    }

                    var tmp = this.GetUpdTempDir();
                    // Twice the package size must be free, counted in whole millions of bytes with
                    // the remainder dropped. Example: 150,400,000 bytes gives 150, so 300 is
                    // required; with 250 free, the message shows and nothing launches. A package
                    // under 1,000,000 bytes needs 0 and always passes, while a failed space
                    // reading (cached as 0) blocks any larger package.
                    if (((this.sufilesize / 1000000) * 2) > this._freeSpace)
                    {
                        QUAMERAMessageBox.Show(
                            this._frmMain,
                            "Insufficient disk space ("
                                + this._freeSpace
                                + "MB).  This process requires at least ("
                                + ((this.sufilesize / 1000000) * 2)
                                + "MB) to run.",
                            "Insufficient Disk Space",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                    }
                    else
                    {
                        try
                        {
                            var passParams = new StringBuilder();


                            // Arguments for the updater, separated by spaces: the full package
                            // URL, the package name, the quoted target folder, the package size,
                            // the main form's Left, Top, Height and Width, a mode flag, and
                            // finally a license flag. Only the folder is quoted, so the other
                            // values must contain no spaces.
                            passParams.Append(this.Uri + "/" + this.DLDir + "/" + this.sufilename + " ");
                            passParams.Append(this.sufilename + " ");
                            passParams.Append("\"" + tmp + "\" ");
                            passParams.Append(this.sufilesize + " ");
                            passParams.Append(this._frmMain.Left + " ");
                            passParams.Append(this._frmMain.Top + " ");
                            passParams.Append(this._frmMain.Height + " ");
                            // Mode flag 0 marks the application package; the training branch
                            // passes 1 in the same position.
                            passParams.Append(this._frmMain.Width + " 0");

                            // Sys.DLK is loaded again into the shared dataset before the serial is
                            // read, rather than using the value read at construction.
                            vdbDataLayer.LoadVDBtoDS(this.dsSAC, this._rootpath + "\\Sys.DLK");
                            var serialNumber = this.dsSAC.Tables["UserLicenseData"].Rows[0]["SerialNumber"].ToString().Trim();
                            // The same fixed serial as in checkIsSiteLicense: that serial passes 2
                            // and any other passes 1. For a normal license with width 800 the
                            // arguments end with 800 0 1.
                            var license = serialNumber.Equals("963813683700") ? " 2" : " 1";
                            passParams.Append(license);

                            // The library zip must download (0), and the GetAuto handler must then
                            // return 0 for the same folder, before the updater starts. When the
                            // download fails, its message shows and download stays -1, so the
                            // loading message below appears as well.
                            var download = this.DownLoadAuto(tmp);
                            if (download == 0)
                            {
                                download = this.GetAuto(tmp, "DaltaVelLib.zip");
                            }
                            else
                            {
                                QUAMERAMessageBox.Show(
                                    this._frmMain.InvokeRequired ? ftpLnk : (IWin32Window)this._frmMain, 
                                    "An error occurred downloading the QUAMERA Auto Update.  Please contact Support for assistance.");
                            }

                            if (download == 0)
                            {
                                // The updater executable is started from the root path, not from
                                // the temp folder the zip went to, with the arguments built above;
                                // this method does not wait for it.
                                var autoUpdtPath = Path.Combine(this._rootpath, "DaltaVel.exe");
                                var psInfo = new ProcessStartInfo(autoUpdtPath, passParams.ToString());
                                Process.Start(psInfo);
                            }
                            else
                            {
                                QUAMERAMessageBox.Show(
                                    this._frmMain.InvokeRequired ? ftpLnk : (IWin32Window)this._frmMain, 
                                    "An error occurred loading the QUAMERA Auto Update.  Please contact Support for assistance.");
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any exception from building the arguments, loading data or starting
                            // the process is written to the trace log and shown with its full
                            // text.
                            vdbDataLayer.TraceWrite(ex);
                            QUAMERAMessageBox.Show(
                                this._frmMain.InvokeRequired ? ftpLnk : (IWin32Window)this._frmMain, 
                                "An error occurred releasing the QUAMERA Auto Update: " + ex, 
                                "System Update", 
                                MessageBoxButtons.OK, 
                                MessageBoxIcon.Error);
                        }
                    }
                }
            }

            // The training package follows the same launch path as the application package, using
            // the hlpTemp folder, hlpfilesize and hlpfileame, and no IRS-mode return.
            if (this.bSetupTrain)
            {
                if (hldUpd)
                {
                    var tmp = this.GetHlpTempDir();
                    // The same rule as above: twice the size in whole millions of bytes must not
                    // exceed the cached free space.
                    if (((this.hlpfilesize / 1000000) * 2) > this._freeSpace)
                    {
                        QUAMERAMessageBox.Show(
                             this._frmMain.InvokeRequired ? ftpLnk : (IWin32Window)this._frmMain,
                            "Insufficient disk space ("
                                + this._freeSpace
                                + "MB).  This process requires at least ("
                                + ((this.hlpfilesize / 1000000) * 2)
                                + "MB) to run.",
                            "Insufficient Disk Space",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                    }
                    else
                    {
                        try
                        {
                            var passParams = new StringBuilder();

                            passParams.Append(this.Uri + "/" + this.DLDir + "/" + this.hlpfileame + " ");
                            passParams.Append(this.hlpfileame + " ");
                            passParams.Append("\"" + tmp + "\" ");
                            passParams.Append(this.hlpfilesize + " ");
                            passParams.Append(this._frmMain.Left + " ");
                            passParams.Append(this._frmMain.Top + " ");
                            passParams.Append(this._frmMain.Height + " ");
                            passParams.Append(this._frmMain.Width + " 1");

                            vdbDataLayer.LoadVDBtoDS(this.dsSAC, this._rootpath + "\\Sys.DLK");
                            var serialNumber = this.dsSAC.Tables["UserLicenseData"].Rows[0]["SerialNumber"].ToString().Trim();
                            var license = serialNumber.Equals("963813683700") ? " 2" : " 1";
                            passParams.Append(license);

                            var download = this.DownLoadAuto(tmp);
                            if (download == 0)
                            {
                                download = this.GetAuto(tmp, "DaltaVelLib.zip");
                            }
                            else
                            {
                                QUAMERAMessageBox.Show(
                                    this._frmMain.InvokeRequired ? ftpLnk : (IWin32Window)this._frmMain, 
                                    "An error occurred downloading the QUAMERA Auto Update.  Please contact Support for assistance.");
                            }

                            if (download == 0)
                            {
                                var autoUpdtPath = Path.Combine(this._rootpath, "DaltaVel.exe");
                                var psInfo = new ProcessStartInfo(autoUpdtPath, passParams.ToString());
                                Process.Start(psInfo);
                            }
                            else
                            {
                                QUAMERAMessageBox.Show(
                                    this._frmMain.InvokeRequired ? ftpLnk : (IWin32Window)this._frmMain, 
                                    "An error occurred loading QUAMERA Auto Update.  Please contact Support for assistance.");
                            }
                        }
                        catch (Exception ex)
                        {
                            vdbDataLayer.TraceWrite(ex);
                            QUAMERAMessageBox.Show(
                                this._frmMain.InvokeRequired ? ftpLnk : (IWin32Window)this._frmMain, 
                                "An error occurred releasing QUAMERA Auto Update: " + ex, 
                                "Training Update", 
                                MessageBoxButtons.OK, 
                                MessageBoxIcon.Error);
                        }
                    }
                }
            }

            // Reached after every step that applies; this is the last interest or system-data
            // result, or 0 when neither ran.
            return retVal;
        }

        /// <summary>
        /// The is this 64 os.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool IsThis64OS()
        {
            // IntPtr.Size is the pointer size of the running process in bytes, so a size of 8
            // gives 64 and this returns true only in a 64-bit process.
            return IntPtr.Size * 8 == 64;
        }

        /// <summary>
        /// The down load auto.
        /// </summary>
        /// <param name="localPath">
        /// The local path.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        public int DownLoadAuto(string localPath)
        {
            // Downloads the library zip from Uri/DLDir into localPath, returning 0 on success and
            // -1 on any exception, with no detail kept.
            var retVal = 0;

            try
            {
                var client = new WebClient();
                // The same proxy rule as the other downloads: the system proxy is dropped unless
                // UseProxy is set.
                if (!this.UseProxy)
                {
                    client.Proxy = null;
                }
                client.DownloadFile(
                    this.Uri + "/" + this.DLDir + "/DaltaVelLib.zip", 
                    localPath + "\\DaltaVelLib.zip");
            }
            catch
            {
                retVal = -1;
            }

            return retVal;
        }

        /// <summary>
        /// The update time stamp.
        /// </summary>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        private int UpdateTimeStamp()
        {
            var retVal = 0;

            // Writes the saved interest date parts (Yr to sc, set by CheckForUpdates) into the row
            // ts points at; ts is whichever stamp row CheckForUpdates read last.
            if (this.ts != null)
            {
                this.ts["Year"] = this.Yr;
                this.ts["Month"] = this.mt;
                this.ts["Day"] = this.dy;
                this.ts["Hour"] = this.hr;
                this.ts["Min"] = this.mi;
                this.ts["Sec"] = this.sc;
            }
            else
            {
                // With no stamp row, a new one is added with the values in column order, so the
                // table's columns must run Year, Month, Day, Hour, Min, Sec.
                this.dsSAC.Tables["Interest_Update_TimeStamp"].Rows.Add(this.Yr, this.mt, this.dy, this.hr, this.mi, this.sc);
            }

            // The dataset change is written back to DMI.SAC for the Interest_Update_TimeStamp
            // table, and that writer's result is returned.
            using (var ud = new UpdateSACTimeStamp(this._rootpath + "\\DMI.SAC", this.dsSAC, "Interest_Update_TimeStamp"))
            {
                retVal = ud.UpdateDate();
            }

            return retVal;
        }

        /// <summary>
        /// The down load file.
        /// </summary>
        /// <param name="Uri">
        /// The uri.
        /// </param>
        /// <param name="Un">
        /// The un.
        /// </param>
        /// <param name="Pw">
        /// The pw.
        /// </param>
        /// <param name="sDir">
        /// The s dir.
        /// </param>
        /// <param name="fileName">
        /// The file name.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        private int DownLoadFile(string Uri, string Un, string Pw, string sDir, string fileName)
        {
            var retVal = 0;

            // Points the shared tempPath at the Temp folder before downloading. ProcessUpdates
            // reads tempPath afterwards to hand the file to its handler and to clean up.
            this.tempPath = this.GetTempDir();
            // GetTempDir reports failure with the text Error, not with null or an exception.
            if (this.tempPath == "Error")
            {
                return -1;
            }
            try
            {
                 using (var client = new WebClient())
                    {
                        if (!this.UseProxy)
                        {
                            client.Proxy = null;
                        }
                        // The parameters, not the fields, form the remote path Uri/sDir/fileName,
                        // and the file is saved under the same name in the temp folder.
                        client.DownloadFile(Uri + "/" + sDir + "/" + fileName, tempPath + "\\" + fileName);
                    }
            }
            catch
            {
                // Any download exception gives -2, which keeps it apart from -1 for a missing temp
                // folder.
                retVal = -2;
            }

            return retVal;
        }

        /// <summary>
        /// The get total free space.
        /// </summary>
        /// <param name="driveName">
        /// The drive name.
        /// </param>
        /// <returns>
        /// The <see cref="long"/>.
        /// </returns>
        private long GetTotalFreeSpace(string driveName)
        {
            // Returns the free bytes of the first ready drive whose name contains driveName; for
            // example, C: matches a drive named C:\.
            foreach (var drive in DriveInfo.GetDrives())
            {
                if (drive.IsReady && drive.Name.Contains(driveName))
                {
                    return drive.TotalFreeSpace;
                }
            }

            // Returns -1 when no ready drive matches; the caller's integer division by 1,000,000
            // turns that into 0.
            return -1;
        }

        /// <summary>
        /// The get available space mb.
        /// </summary>
        /// <param name="pathCheck">
        /// The path check.
        /// </param>
        /// <returns>
        /// The <see cref="long"/>.
        /// </returns>
        private long GetAvailableSpeceMB(string pathCheck)
        {
            // Cleared on every call, so PrivilegesError reflects only the latest measurement.
            this._privilegesError = false;
            try
            {
                // The drive of the path ("C:" on Windows, "/" where paths have no drive letter).
                var space = this.GetTotalFreeSpace(Path.GetPathRoot(pathCheck).TrimEnd('\\'));
                // Converts to decimal millions of bytes with integer division; for example,
                // 52,428,800,000 bytes gives 52428.
                return Convert.ToInt64((space / 1000000));
            }
            catch
            {
                // An exception while resolving the path or reading drive data sets PrivilegesError
                // and reports 0, which the space checks in ProcessUpdates then treat as no free
                // space.
                this._privilegesError = true;
                return 0;
            }
        }

        /// <summary>
        /// The get temp dir.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string GetTempDir()
        {
            // Uses a Temp folder under the per-user local application data folder, creating it on
            // first use.
            var mainPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            try
            {
                if (!Directory.Exists(mainPath + @"\QUAMERA\Temp"))
                {
                    Directory.CreateDirectory(mainPath + @"\QUAMERA\Temp");
                }

                return mainPath + @"\QUAMERA\Temp";
            }
            catch
            {
                // Failure to create the folder returns the text Error; DownLoadFile, DownLoadBLK
                // and chkFileDate test for this value.
                return "Error";
            }
        }

        /// <summary>
        /// The get upd temp dir.
        /// </summary>
        /// <returns></returns>
        private string GetUpdTempDir()
        {
            // The suTemp folder is the target folder passed to the updater for application
            // packages; CheckForCleanUp empties it unless a setup is still offered.
            var mainPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            try
            {
                if (!Directory.Exists(mainPath + @"\QUAMERA\suTemp"))
                {
                    Directory.CreateDirectory(mainPath + @"\QUAMERA\suTemp");
                }

                return mainPath + @"\QUAMERA\suTemp";
            }
            catch
            {
                return "Error";
            }
        }

        /// <summary>
        /// The get hlp temp dir.
        /// </summary>
        /// <returns></returns>
        private string GetHlpTempDir()
        {
            // The hlpTemp folder plays the same role for training packages and is emptied by
            // CheckForCleanUp unless bSetupTrain is set.
            var mainPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            try
            {
                if (!Directory.Exists(mainPath + @"\QUAMERA\hlpTemp"))
                {
                    Directory.CreateDirectory(mainPath + @"\QUAMERA\hlpTemp");
                }

                return mainPath + @"\QUAMERA\hlpTemp";
            }
            catch
            {
                return "Error";
            }
        }

        /// <summary>
        /// The get doc dir.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private string GetDocDir()
        {
            // SpecialFolder.Personal is the user's Documents folder, where the release notes are
            // kept.
            var mainPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            try
            {
                if (!Directory.Exists(mainPath + @"\QUAMERA\ReleaseNotes"))
                {
                    Directory.CreateDirectory(mainPath + @"\QUAMERA\ReleaseNotes");
                }

                return mainPath + @"\QUAMERA\ReleaseNotes";
            }
            catch
            {
                return "Error";
            }
        }

        /// <summary>
        /// The clean up temp.
        /// </summary>
        /// <param name="tmp">
        /// The tmp.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool CleanUpTemp(string tmp)
        {
            // Sets the shared tempPath, so later internal clean-ups use this folder until another
            // method resets it.
            this.tempPath = tmp;
            return this.CleanUpTemp();
        }

        /// <summary>
        /// The clean up temp.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool CleanUpTemp()
        {
            var retVal = true;

            try
            {
                var di = new DirectoryInfo(this.tempPath);
                // Only files directly in the folder are deleted, and subfolders stay. The first
                // file that cannot be deleted ends the loop, leaving the rest.
                foreach (var file in di.GetFiles())
                {
                    file.Delete();
                }
            }
            catch (Exception ex)
            {
                // Failures, including a missing folder, are logged and reported as false rather
                // than thrown.
                vdbDataLayer.TraceWrite(ex);
                retVal = false;
            }

            return retVal;
        }

        /// <summary>
        /// The chk file date.
        /// </summary>
        /// <param name="fileType">
        /// The file type.
        /// </param>
        /// <param name="Uri">
        /// The uri.
        /// </param>
        /// <param name="Un">
        /// The un.
        /// </param>
        /// <param name="Pw">
        /// The pw.
        /// </param>
        /// <param name="sDir">
        /// The s dir.
        /// </param>
        /// <param name="fldt">
        /// The fldt.
        /// </param>
        /// <param name="irsflDt">
        /// The irsfl dt.
        /// </param>
        /// <param name="fileSize">
        /// The file size.
        /// </param>
        /// <param name="FileName">
        /// The file name.
        /// </param>
        /// <param name="sufilename">
        /// The sufilename.
        /// </param>
        /// <param name="sufileSize">
        /// The sufile size.
        /// </param>
        /// <param name="sdFileName">
        /// The sd file name.
        /// </param>
        /// <param name="sdfileSize">
        /// The sdfile size.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        [SuppressMessage("ReSharper", "ExceptionNotDocumentedOptional")]
        [SuppressMessage("ReSharper", "ExceptionNotDocumented")]
        private int chkFileDate(
            string fileType, 
            string Uri, 
            string Un, 
            string Pw, 
            string sDir, 
            out DateTime fldt, 
            out DateTime irsflDt, 
            out long fileSize, 
            out string FileName,
            out string sufilename,
            out long sufileSize,
            out string sdFileName,
            out long sdfileSize)
        {
            // Determine if 64 bit OS
            this.b64OS = this.IsThis64OS();

            // returns -1 if not up to date and 0 if update is unavailable
            var retVal = 0;
            // Every out value starts empty, so for anything the listing did not provide, and on
            // every early return, the caller sees MinValue dates, 0 sizes and empty names.
            fldt = new DateTime();
            irsflDt = new DateTime();
            fileSize = 0;
            FileName = "";

            sufileSize = 0;
            sufilename = "";

            sdfileSize = 0;
            sdFileName = "";

            // Each kind of listed file gets its own table. Dated files (interest, system data,
            // block list) keep their date or version parts, setup tables keep one version, and
            // patch tables also keep a minimum version in mv1 to mv3.
            var dirListingTbl = new DataTable("dirlist");
            dirListingTbl.Columns.Add("FileName", typeof(string));
            dirListingTbl.Columns.Add("FileSize", typeof(int));
            dirListingTbl.Columns.Add("FileDate", typeof(DateTime));

            var availableInt = new DataTable();
            availableInt.Columns.Add("Fn", typeof(string));
            availableInt.Columns.Add("DT", typeof(DateTime));
            availableInt.Columns.Add("Sz", typeof(long));
            availableInt.Columns.Add("Yr", typeof(string));
            availableInt.Columns.Add("Mn", typeof(string));
            availableInt.Columns.Add("Dy", typeof(string));
            availableInt.Columns.Add("Hr", typeof(string));
            availableInt.Columns.Add("Mi", typeof(string));
            availableInt.Columns.Add("Ss", typeof(string));

            var availableSetUp = new DataTable();
            availableSetUp.Columns.Add("Fn", typeof(string));
            availableSetUp.Columns.Add("DT", typeof(DateTime));
            availableSetUp.Columns.Add("Sz", typeof(long));
            availableSetUp.Columns.Add("Yr", typeof(string));
            availableSetUp.Columns.Add("Mn", typeof(string));
            availableSetUp.Columns.Add("Dy", typeof(string));
            availableSetUp.Columns.Add("Hr", typeof(string));
            availableSetUp.Columns.Add("Mi", typeof(string));
            availableSetUp.Columns.Add("Ss", typeof(string));

            var availableSetUp32 = new DataTable();
            availableSetUp32.Columns.Add("Fn", typeof(string));
            availableSetUp32.Columns.Add("Sz", typeof(long));
            availableSetUp32.Columns.Add("v1", typeof(string));
            availableSetUp32.Columns.Add("v2", typeof(string));
            availableSetUp32.Columns.Add("v3", typeof(string));

            var sysPatch64 = new DataTable();
            sysPatch64.Columns.Add("Fn", typeof(string));
            sysPatch64.Columns.Add("Sz", typeof(long));
            sysPatch64.Columns.Add("mv1", typeof(string));
            sysPatch64.Columns.Add("mv2", typeof(string));
            sysPatch64.Columns.Add("mv3", typeof(string));
            sysPatch64.Columns.Add("v1", typeof(string));
            sysPatch64.Columns.Add("v2", typeof(string));
            sysPatch64.Columns.Add("v3", typeof(string));

            var availableSetUp64 = new DataTable();
            availableSetUp64.Columns.Add("Fn", typeof(string));
            availableSetUp64.Columns.Add("Sz", typeof(long));
            availableSetUp64.Columns.Add("v1", typeof(string));
            availableSetUp64.Columns.Add("v2", typeof(string));
            availableSetUp64.Columns.Add("v3", typeof(string));

            var availablePatch = new DataTable();
            availablePatch.Columns.Add("Fn", typeof(string));
            availablePatch.Columns.Add("Sz", typeof(long));
            availablePatch.Columns.Add("mv1", typeof(string));
            availablePatch.Columns.Add("mv2", typeof(string));
            availablePatch.Columns.Add("mv3", typeof(string));
            availablePatch.Columns.Add("v1", typeof(string));
            availablePatch.Columns.Add("v2", typeof(string));
            availablePatch.Columns.Add("v3", typeof(string));

            var availablePatchTrain = new DataTable();
            availablePatchTrain.Columns.Add("Fn", typeof(string));
            availablePatchTrain.Columns.Add("Sz", typeof(long));
            availablePatchTrain.Columns.Add("mv1", typeof(string));
            availablePatchTrain.Columns.Add("mv2", typeof(string));
            availablePatchTrain.Columns.Add("mv3", typeof(string));
            availablePatchTrain.Columns.Add("v1", typeof(string));
            availablePatchTrain.Columns.Add("v2", typeof(string));
            availablePatchTrain.Columns.Add("v3", typeof(string));

            var sysSetUpTrain = new DataTable();
            sysSetUpTrain.Columns.Add("Fn", typeof(string));
            sysSetUpTrain.Columns.Add("Sz", typeof(long));
            sysSetUpTrain.Columns.Add("v1", typeof(string));
            sysSetUpTrain.Columns.Add("v2", typeof(string));
            sysSetUpTrain.Columns.Add("v3", typeof(string));

            var availableGoy = new DataTable();
            availableGoy.Columns.Add("Fn", typeof(string));
            availableGoy.Columns.Add("DT", typeof(DateTime));
            availableGoy.Columns.Add("Sz", typeof(long));
            availableGoy.Columns.Add("v1", typeof(string));
            availableGoy.Columns.Add("v2", typeof(string));
            availableGoy.Columns.Add("v3", typeof(string));

            // Availability flags are cleared before any network work, so a failed check leaves
            // them false.
            this.bIntUpdRelNotes = false;

            this.bPatch = false;
            this.bSetup = false;
            this.bIntUpd = false;
            this.bGoy = false;
            this.bSetup64 = false;
            this.bPatch64 = false;
            this.bPatchTrain = false;
            this.bSetupTrain = false;

            // Default arrays, replaced by Split on each matching file name.
            var fnParts = new string[7];
            var fnParts2 = new string[7];
            var fnParts3 = new string[4];

            // The remote directory is built from the field Uri rather than the parameter of the
            // same name; CheckForUpdates passes the field, so both agree there.
            var localTempPath = this.Uri + "/" + sDir;

            // get directory
            var sr = new WebClient();
            // This WebClient is reused for the block-list download further down, so the same proxy
            // setting applies there.
            if (!this.UseProxy)
            {
                sr.Proxy = null;
            }

            try
            {
                // Download Directory listing
                var dirListingTemp = this.GetTempDir();
                // The thrown message text is the error code; the catch below maps it back by
                // searching the message.
                if (dirListingTemp == "Error")
                {
                    throw new Exception("-3");
                }

                // DirListing.zip is fetched from the site directory into the temp folder; a
                // missing file raises a WebException whose message contains 404.
                sr.DownloadFile(localTempPath + "/DirListing.zip", dirListingTemp + "\\DirListing.zip");

                #region Validation

                // -9 means no Content-Length header was seen; only an explicit length of 0 rejects
                // the listing with -4.
                int dirListinSize = -9;
                WebHeaderCollection dirListingResponseHeaders = sr.ResponseHeaders;
                for (int i = 0; i < dirListingResponseHeaders.Count; i++)
                {
                    if (dirListingResponseHeaders.GetKey(i) == "Content-Length")
                    {
                        dirListinSize = Convert.ToInt32(dirListingResponseHeaders.Get(i));
                    }
                }

                if (dirListinSize == 0)
                {
                    throw new Exception("-4");
                }

                // The GetDir handler must produce DirListing.csv in the same folder and return 0.
                // A nonzero return gives -4, and a missing csv gives -5.
                var dirListingRetVal = this.GetDir(dirListingTemp, "DirListing.zip");
                if (dirListingRetVal != 0)
                {
                    throw new Exception("-4");
                }

                if (!File.Exists(dirListingTemp + "\\DirListing.csv"))
                {
                    throw new Exception("-5");
                }

                var dirString = File.ReadAllText(dirListingTemp + "\\DirListing.csv");
                // Outside IRS mode the listing must mention the library zip, since ProcessUpdates
                // downloads it before launching any package; otherwise the result is -6.
                if (!this.IrsAutoUdate)
                {
                    if (!dirString.Contains("DaltaVelLib.zip"))
                    {
                        throw new Exception("-6");
                    }
                }

                // Each non-blank line is name, size and date separated by commas. A line with
                // fewer than three fields, a non-numeric size or an unparsable date throws into
                // the catch below, which maps it by message text.
                var lines = dirString.Split('\n');

                foreach (string l in lines)
                {
                    if (l.Trim().Length > 0)
                    {
                        var strArr = l.Split(',');

                        var n1 = strArr[0];
                        var n2 = Convert.ToDouble(strArr[1]);
                        var n3 = DateTime.Parse(strArr[2]);
                        dirListingTbl.Rows.Add(new object[] { n1, n2, n3 });
                    }
                }

                dirListingTbl.AcceptChanges();

                #endregion
            }
            catch (Exception ex)
            {
                vdbDataLayer.TraceWrite(ex);

                // sr is disposed here; on success it stays open for the block-list download.
                sr.Dispose();

                // Codes are matched by substring in this order, so 404 is tested before the thrown
                // code strings; anything unmatched, such as a connection error, becomes -2.
                if (ex.Message.Contains("404"))
                {
                    retVal = -404;
                }
                else if (ex.Message.Contains("-3"))
                {
                    retVal = -3;
                }
                else if (ex.Message.Contains("-4"))
                {
                    retVal = -4;
                }
                else if (ex.Message.Contains("-5"))
                {
                    retVal = -5;
                }
                else if (ex.Message.Contains("-6"))
                {
                    retVal = -6;
                }
                else
                {
                    retVal = -2;
                }

                return retVal;
            }

            try
            {
                // Sorts each listed file into a category by substrings of its name. The interest
                // test stands alone, while the rest form one else-if chain tried in order, so a
                // name matching an earlier test is never tried against later ones. A name with too
                // few underscore parts throws IndexOutOfRange, and the method returns -3.
                foreach (DataRow dirListingRow in dirListingTbl.Rows)
                {
                    // File IntUpd
                    if (dirListingRow["FileName"].ToString().Contains("IntUpd")
                        && dirListingRow["FileName"].ToString().Contains(".int"))
                    {
                        // The extension is cut at the first dot, so a name must contain no other
                        // dot before its extension.
                        var fileNameNoExt =
                            dirListingRow["FileName"].ToString().Substring(0, dirListingRow["FileName"].ToString().IndexOf('.'));
                        // Parts 1 to 6 after splitting on underscores are the date fields:
                        // IntUpd_A_B_C_D_E_F.int gives Yr A, Mn B, Dy C, Hr D, Mi E and Ss F. The
                        // date from the csv is stored beside them.
                        fnParts = fileNameNoExt.Split('_');
                        availableInt.Rows.Add(
                            dirListingRow["FileName"], 
                            dirListingRow["FileDate"], 
                            dirListingRow["FileSize"], 
                            fnParts[1], 
                            fnParts[2], 
                            fnParts[3], 
                            fnParts[4], 
                            fnParts[5], 
                            fnParts[6]);
                    }

                    // File SysData Zip
                    if (dirListingRow["FileName"].ToString().Contains("SysData") 
                        && dirListingRow["FileName"].ToString().Contains(".zip"))
                    {
                        // System-data names use the same six date parts as interest names and fill
                        // the table that later sets irsflDt.
                        var fileNameNoExt =
                            dirListingRow["FileName"].ToString().Substring(0, dirListingRow["FileName"].ToString().IndexOf('.'));
                        fnParts = fileNameNoExt.Split('_');
                        availableSetUp.Rows.Add(
                            dirListingRow["FileName"], 
                            dirListingRow["FileDate"], 
                            dirListingRow["FileSize"], 
                            fnParts[1], 
                            fnParts[2], 
                            fnParts[3], 
                            fnParts[4], 
                            fnParts[5], 
                            fnParts[6]);
                    }
                    else if (dirListingRow["FileName"].ToString().Contains("P32") 
                        && dirListingRow["FileName"].ToString().Contains(".zip"))
                    {
                        var fileNameNoExt =
                            dirListingRow["FileName"].ToString().Substring(0, dirListingRow["FileName"].ToString().IndexOf('.'));
                        fnParts2 = fileNameNoExt.Split('_');
                        // Patch names carry two versions: parts 1 to 3 are the minimum installed
                        // version (mv) and parts 4 to 6 the target version (v). Example:
                        // P32_4_1_0_4_2_17.zip gives mv 4.1.0 and v 4.2.17.
                        availablePatch.Rows.Add(
                            dirListingRow["FileName"], 
                            dirListingRow["FileSize"], 
                            fnParts2[1], 
                            fnParts2[2], 
                            fnParts2[3], 
                            fnParts2[4], 
                            fnParts2[5], 
                            fnParts2[6]);
                        this.bPatch = true;
                    }
                    else if (dirListingRow["FileName"].ToString().Contains("S32")
                        && dirListingRow["FileName"].ToString().Contains(".zip"))

                    {
                        var fileNameNoExt =
                            dirListingRow["FileName"].ToString().Substring(0, dirListingRow["FileName"].ToString().IndexOf('.'));
                        fnParts3 = fileNameNoExt.Split('_');
                        // Setup names carry one version in parts 1 to 3; for example,
                        // S32_4_2_17.zip gives 4.2.17, and finding one sets bSetup.
                        availableSetUp32.Rows.Add(
                            dirListingRow["FileName"], 
                            dirListingRow["FileSize"], 
                            fnParts3[1], 
                            fnParts3[2], 
                            fnParts3[3]);
                        this.bSetup = true;
                    }
                    else if (dirListingRow["FileName"].ToString().Contains("P64") 
                        && dirListingRow["FileName"].ToString().Contains(".zip"))
                    {
                        var fileNameNoExt =
                            dirListingRow["FileName"].ToString().Substring(0, dirListingRow["FileName"].ToString().IndexOf('.'));
                        fnParts2 = fileNameNoExt.Split('_');
                        sysPatch64.Rows.Add(
                            dirListingRow["FileName"], 
                            dirListingRow["FileSize"], 
                            fnParts2[1], 
                            fnParts2[2], 
                            fnParts2[3], 
                            fnParts2[4], 
                            fnParts2[5], 
                            fnParts2[6]);
                        this.bPatch64 = true;
                    }
                    else if (dirListingRow["FileName"].ToString().Contains("S64") 
                        && dirListingRow["FileName"].ToString().Contains(".zip"))

                    {
                        var fileNameNoExt =
                            dirListingRow["FileName"].ToString().Substring(0, dirListingRow["FileName"].ToString().IndexOf('.'));
                        fnParts3 = fileNameNoExt.Split('_');
                        // 64-bit setup packages are kept apart from 32-bit ones; which set is used
                        // is chosen later from b64OS.
                        availableSetUp64.Rows.Add(
                            dirListingRow["FileName"], 
                            dirListingRow["FileSize"], 
                            fnParts3[1], 
                            fnParts3[2], 
                            fnParts3[3]);
                        this.bSetup64 = true;
                    }
                    else if (dirListingRow["FileName"].ToString().Contains("P32") 
                        && dirListingRow["FileName"].ToString().Contains(".knb"))
                    {
                        var fileNameNoExt =
                            dirListingRow["FileName"].ToString().Substring(0, dirListingRow["FileName"].ToString().IndexOf('.'));
                        fnParts2 = fileNameNoExt.Split('_');
                        // Training packages use the same P32 and S32 name patterns with a .knb
                        // extension.
                        availablePatchTrain.Rows.Add(
                            dirListingRow["FileName"], 
                            dirListingRow["FileSize"], 
                            fnParts2[1], 
                            fnParts2[2], 
                            fnParts2[3], 
                            fnParts2[4], 
                            fnParts2[5], 
                            fnParts2[6]);
                        this.bPatchTrain = true;
                    }
                    else if (dirListingRow["FileName"].ToString().Contains("S32")
                        && dirListingRow["FileName"].ToString().Contains(".knb"))

                    {
                        var fileNameNoExt =
                            dirListingRow["FileName"].ToString().Substring(0, dirListingRow["FileName"].ToString().IndexOf('.'));
                        fnParts3 = fileNameNoExt.Split('_');
                        sysSetUpTrain.Rows.Add(
                            dirListingRow["FileName"], 
                            dirListingRow["FileSize"], 
                            fnParts3[1], 
                            fnParts3[2], 
                            fnParts3[3]);
                        this.bSetupTrain = true;
                    }
                    else if (dirListingRow["FileName"].ToString().Contains("GoyanurB")
                        && dirListingRow["FileName"].ToString().Contains(".zip"))
                    {
                        var fileNameNoExt =
                            dirListingRow["FileName"].ToString().Substring(0, dirListingRow["FileName"].ToString().IndexOf('.'));
                        fnParts3 = fileNameNoExt.Split('_');
                        // The block-list file keeps both its listed date and a minimum application
                        // version in parts 1 to 3.
                        availableGoy.Rows.Add(
                            dirListingRow["FileName"], 
                            dirListingRow["FileDate"], 
                            dirListingRow["FileSize"], 
                            fnParts3[1], 
                            fnParts3[2], 
                            fnParts3[3]);
                        this.bGoy = true;
                    }
                    else if (dirListingRow["FileName"].ToString().Contains("Interest_Update") 
                        && dirListingRow["FileName"].ToString().Contains(".pdf"))
                    {
                        // The notes PDF only sets a flag; ProcessUpdates downloads it by a fixed
                        // name.
                        this.bIntUpdRelNotes = true;
                    }
                }
            }
            catch
            {
                // A malformed name or value during sorting gives -3, the same code as a missing
                // temp folder.
                return -3;
            }

            // Check to see if there are interest rates available
            var availIntRows = availableInt.Select("", "Yr desc,Mn desc,Dy desc,Hr desc,Mi desc,Ss desc");

            // Select with an empty filter returns all rows in the given descending order, and
            // element 0 is the row taken.
            if (availIntRows.Length > 0)
            {
                // Convert.ToInt32 throws on a non-numeric part, and this call sits outside any try
                // in this method, so the exception reaches the caller.
                fldt = new DateTime(
                    Convert.ToInt32(availIntRows[0]["Yr"]),
                    Convert.ToInt32(availIntRows[0]["Mn"]),
                    Convert.ToInt32(availIntRows[0]["Dy"]),
                    Convert.ToInt32(availIntRows[0]["Hr"]),
                    Convert.ToInt32(availIntRows[0]["Mi"]),
                    Convert.ToInt32(availIntRows[0]["Ss"]));
                fileSize = (long)availIntRows[0]["Sz"];
                FileName = (string)availIntRows[0]["Fn"];
                this.bIntUpd = true;
            }
            else
            {
                retVal = -1;
            }

            var availSysDataRows = availableSetUp.Select("", "Yr desc,Mn desc,Dy desc,Hr desc,Mi desc,Ss desc");

            // The same selection for system data fills irsflDt, sdfileSize and sdFileName and sets
            // bIRSUpd.
            if (availSysDataRows.Length > 0)
            {
                irsflDt = new DateTime(
                    Convert.ToInt32(availSysDataRows[0]["Yr"]),
                    Convert.ToInt32(availSysDataRows[0]["Mn"]),
                    Convert.ToInt32(availSysDataRows[0]["Dy"]),
                    Convert.ToInt32(availSysDataRows[0]["Hr"]),
                    Convert.ToInt32(availSysDataRows[0]["Mi"]),
                    Convert.ToInt32(availSysDataRows[0]["Ss"]));
                sdfileSize = (long)availSysDataRows[0]["Sz"];
                sdFileName = (string)availSysDataRows[0]["Fn"];
                this.bIRSUpd = true;
            }
            else
            {
                retVal = -1;
            }

            // Sort Applicaton Dates
            var arrPatch = availablePatch.Select("", "v1 desc,v2 desc,v3 desc,mv1 desc,mv2 desc,mv3 desc");
            // Patches sort by target version and then by minimum version, and setups sort by
            // version; element 0 of each is what SetupOrPatch considers.
            var arrSetup32 = availableSetUp32.Select("", "v1 desc, v2 desc, v3 desc");
            var arrPatch64 = sysPatch64.Select("", "v1 desc,v2 desc,v3 desc,mv1 desc,mv2 desc,mv3 desc");
            var arrSetup64 = availableSetUp64.Select("", "v1 desc, v2 desc, v3 desc");

            // Sort of Help File Updates
            var arrPatchTrain = availablePatchTrain.Select("", "v1 desc,v2 desc,v3 desc,mv1 desc,mv2 desc,mv3 desc");

            var arrSetupTrain = sysSetUpTrain.Select("", "v1 desc, v2 desc, v3 desc");

            var arrGoy = availableGoy.Select("", "v1 desc, v2 desc, v3 desc");

            // ###############################
            // Check to see if there are Applications and their updates available
            // ###############################

            // System revision number at version specified
            var sysver = (this._sv1 * 1000000) + (this._sv2 * 1000) + this._sv3; // Convert to version
            // Passing -1 as the installed training version makes every listed training setup count
            // as newer and leaves every training patch's minimum unmet, so SetupOrPatch always
            // chooses the full training setup when one is listed.
            var helpver = -1; // SPN has been depreciated

            // _tv1 and bTrainInstalled are reset on every check. bTrainInstalled is false after
            // this line, so CheckForUpdates clears hlpfilesize whenever it offers anything.
            this._tv1 = -1;
            this.bTrainInstalled = -1 != -1;

            // Goyanur Blacklist
            var status = AutoUpdateSingleton.Instance;

            // When a block-list file is listed, the block list is refreshed inside the check
            // itself, without asking the user.
            if (this.bGoy && arrGoy.Length > 0)
            {
                // Convert to version
                var goyver = (Convert.ToInt32(arrGoy[0]["v1"]) * 1000000) + (Convert.ToInt32(arrGoy[0]["v2"]) * 1000) + Convert.ToInt32(arrGoy[0]["v3"]);

                // This happens only when the installed version is at least the file's minimum
                // version, folded the same way as sysver.
                if (sysver >= goyver)
                {
                    // System meets min version requirement
                    var fi = File.GetLastWriteTime(this._rootpath + "\\sysdata\\GoyanurB.DLK");
                    // Seconds are dropped from the local file time before comparing.
                    // File.GetLastWriteTime gives a fixed early time for a missing file, so a
                    // missing local copy always counts as older.
                    var dat = new DateTime(fi.Year, fi.Month, fi.Day, fi.Hour, fi.Minute, 0);

                    // check for updates
                    if (dat < (DateTime)arrGoy[0]["DT"])
                    {
                        // newer file exists
                        if (this.DownLoadBLK(arrGoy[0], sr) == 0)
                        {
                            // Good Download
                            var localTemp = this.GetTempDir();

                            // The download lands in the temp folder under its listed name, and its
                            // byte length must equal the listed size before the UpdBlockList
                            // handler is called; on a mismatch the file is ignored.
                            var fi2 = new FileInfo(localTemp + "\\" + arrGoy[0]["fn"]);
                            if ((long)arrGoy[0]["Sz"] == fi2.Length)
                            {
                                // GO and update system file
                                this.UpdBlockList(localTemp, arrGoy[0]["fn"].ToString());
                            }
                        }
                    }
                }
            }

            // Running 64 or not
            if (this.b64OS)
            {
                // Running 64 bit operating system
                retVal = this.SetupOrPatch(arrSetup64, arrPatch64, ref this.bSetup64, ref this.bPatch64, ref this.sufilesize, ref this.sufilename, sysver);
                // On a 64-bit process the 64-bit tables are used, and the results are copied into
                // bPatch and bSetup, which the rest of the class reads; sufilesize and sufilename
                // receive the chosen package.
                this.bPatch = this.bPatch64;
                this.bSetup = this.bSetup64;
            }
            else
            {
                // Running 32 bit operating system
                retVal = this.SetupOrPatch(arrSetup32, arrPatch, ref this.bSetup, ref this.bPatch, ref this.sufilesize, ref this.sufilename, sysver);
            }

            // Setup Help Files
            retVal = this.SetupOrPatch(arrSetupTrain, arrPatchTrain, ref this.bSetupTrain, ref this.bPatchTrain, ref this.hlpfilesize, ref this.hlpfileame, helpver);

            // Is the SPN updated
            if (this.bSetupTrain && helpver == -1)
            {
                // Update with new info.
                status.HelpSetupFileName = this.hlpfileame;
                // Published through the singleton, so other code can learn which training package
                // was chosen and its size.
                status.HelpSetupFileSize = this.hlpfilesize;
            }
            else
            {
                // Help is up to date
                status.HelpSetupFileName = "installed";
            }

            // Returns -1 overall when no application or training package is offered; otherwise the
            // training SetupOrPatch result stands.
            if (!this.bSetup && !this.bPatch && !this.bSetupTrain && !this.bPatchTrain)
            {
                retVal = -1;
            }

            return retVal;
        }

        /// <summary>
        /// The setup or patch.
        /// </summary>
        /// <param name="drSetUp">
        /// The dr set up.
        /// </param>
        /// <param name="drPatch">
        /// The dr patch.
        /// </param>
        /// <param name="bSetup">
        /// The b set up.
        /// </param>
        /// <param name="bPatch">
        /// The b patch.
        /// </param>
        /// <param name="fileSize">
        /// The file size.
        /// </param>
        /// <param name="fileName">
        /// The file name.
        /// </param>
        /// <param name="sysver">
        /// The sysver.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        private int SetupOrPatch(
            DataRow[] drSetUp, 
            DataRow[] drPatch, 
            ref bool bSetup, 
            ref bool bPatch, 
            ref long fileSize, 
            ref string fileName, 
            int sysver)
        {
            // Decides whether a full setup or a patch is offered. It returns 0 with fileSize and
            // fileName set when one is chosen, and -1 when the installed version already meets the
            // top setup. Patches are only considered when a setup above sysver exists, so if
            // bSetup is false on entry, bPatch is left as it was.
            var retVal = 0;

            if (bSetup)
            {
                // Setup File Found: Prep to download setup
                if (drSetUp.Length > 0)
                {
                    // Convert to version
                    var setupver = (Convert.ToInt32(drSetUp[0]["v1"]) * 1000000) + (
                                       Convert.ToInt32(drSetUp[0]["v2"]) * 1000) + Convert.ToInt32(drSetUp[0]["v3"]);
                    // Example: sysver 4002017 and a top setup of 4.2.17 (4002017) means the
                    // version is already met, so bSetup becomes false and nothing is offered.
                    if (sysver >= setupver)
                    {
                        // System meets min version requirement
                        retVal = -1;
                        bSetup = false;
                    }
                }
                else
                {
                    // A setup flag with no setup rows is treated the same as a setup that is
                    // already met.
                    retVal = -1;
                    bSetup = false;
                }
            }

            // ###############################
            // Check to see if there are patches
            // ###############################
            if (bSetup)
            {
                // Installation File is available, check patches now
                if (bPatch)
                {
                    // Patch File Found: Prep to download patch
                    if (drPatch.Length > 0)
                    {
                        // Convert to version
                        var patchver = (Convert.ToInt32(drPatch[0]["mv1"]) * 1000000) + (
                                           Convert.ToInt32(drPatch[0]["mv2"]) * 1000) + Convert.ToInt32(drPatch[0]["mv3"]);

                        // A patch applies when the installed version is at least its minimum
                        // version. Example: sysver 4002010 with P64_4_2_0_4_2_17 (minimum 4002000)
                        // picks the patch. Sysver 4001005 fails that minimum, so bPatch becomes
                        // false and the full setup is chosen below.
                        if (sysver >= patchver)
                        {
                            // System meets min version requirement
                            fileSize = (long)drPatch[0]["Sz"];
                            // The patch's name and size replace the setup's, so the caller
                            // downloads only the patch.
                            fileName = (string)drPatch[0]["Fn"];
                            retVal = 0;
                        }
                        else
                        {
                            // Cannot do 
                            // Check Setup now...
                            bPatch = false;
                        }
                    }
                    else
                    {
                        bPatch = false;
                    }
                }

                // The full setup is the fallback whenever no usable patch exists.
                if (bSetup && !bPatch)
                {
                    // No patches and installation files are enabled
                    if (drSetUp.Length > 0)
                    {
                        fileSize = (long)drSetUp[0]["Sz"];
                        fileName = (string)drSetUp[0]["Fn"];
                        retVal = 0;
                    }
                    else
                    {
                        bSetup = false; // checking variable
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// The down load blk.
        /// </summary>
        /// <param name="drGoy">
        /// The dr goy.
        /// </param>
        /// <param name="wc">
        /// The wc.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        private int DownLoadBLK(DataRow drGoy, WebClient wc)
        {
            // Downloads the block-list file named in the row's fn column into the temp folder with
            // the caller's WebClient, so the caller's proxy setting applies. It returns -1 when
            // there is no temp folder, -2 on a download failure, and 0 otherwise.
            var retVal = 0;

            // use temp directory
            var localTemp = this.GetTempDir();

            if (localTemp == "Error")
            {
                return -1;
            }

            try
            {
                wc.DownloadFile(
                    this.Uri + "//" + this.DLDir + "/" + drGoy["fn"], 
                    localTemp + "\\" + drGoy["fn"]);
            }
            catch
            {
                retVal = -2;
            }

            return retVal;
        }

        /// <summary>
        /// The ftpfrm_ form closing.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void Ftpfrm_FormClosing(object sender, EventArgs e)
        {
            // Copies the auto-check choice from the update form back to the singleton, reading it
            // through ftpLnk rather than the sender.
            var status = AutoUpdateSingleton.Instance;
            status.TurnOnAutoChecking = this.ftpLnk.AutoChecking;

            // Empties only the Temp folder; suTemp and hlpTemp are not touched here.
            this.tempPath = this.GetTempDir();
            this.CleanUpTemp();
        }

        #endregion
    }
}
