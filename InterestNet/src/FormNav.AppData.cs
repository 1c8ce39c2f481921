using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataVdb;
using DMICustomMessageBox;
using TypedDataSets;

namespace InterestNet
{
    public sealed partial class FormNav
    {
        /// <summary>
        /// Loads the application-wide data that IntNetAppObj holds, in the order each step needs
        /// the one before: paths and folders, startup data, common settings, the licence (edition,
        /// serial, dates and custom code), the features of that custom code, local data, static
        /// data and interest tables. The data files the program writes itself (IntNetStartup.dat,
        /// CentralRW.dat, INLocalRW.dat) are created on the first run. The data is loaded once per
        /// process; windows opened later share it. Returns false, after telling the user, when the
        /// program cannot go on; the window is then closed.
        /// </summary>
        private bool InitializeAppData()
        {
            // Features are set last, so a window opened after a complete load reuses the data.
            if (_ind.Features != null)
            {
                return true;
            }

            int rc;
            Assembly exe = Assembly.GetExecutingAssembly();
            _ind.Root = Path.GetDirectoryName(exe.Location);
            _ind.ExecutingAssemblyName = exe.GetName().Name;
            _ind.ExecutingAssemblyVersion = exe.GetName().Version.ToString();
            _ind.DMICultureInfo = CultureInfo.CurrentCulture;

            string commonAppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            _ind.SysData = commonAppData + @"\MimeLix\CommonLocalData\IntNet";
            _ind.SysDataAAS = commonAppData + @"\MimeLix\CommonLocalData\DMIAA";
            _ind.CommonData = commonAppData + @"\MimeLix\CommonCentralData";
            vdbDataLayer.SystemLevel = _ind.CommonData;

            // The data files' passwords, read once per process from updateInf.dll in Root as the
            // suite's other programs read them. When that file cannot be read, the user is told and
            // the files are opened without a password, as InterestNetUtils goes on.
            if (vdbDataLayer.IRPW == null)
            {
                processINF.SerialLoaderRO passwords = new processINF.SerialLoaderRO(_ind.Root);
                if (passwords.Unload())
                {
                    vdbDataLayer.OldDMI = passwords.ODMI;
                    vdbDataLayer.CRPW = passwords.s;
                    vdbDataLayer.OPW = passwords.os;
                    vdbDataLayer.IRPW = passwords.sIR;
                    vdbDataLayer.OIRPW = passwords.osIR;
                    vdbDataLayer.BCPW = passwords.sBC;
                    vdbDataLayer.OBCPW = passwords.osBC;
                }
                else
                {
                    DMIMessageBox.Show("Critical system component is either corrupt or missing.  Please contact support for assistance.",
                        "System Component", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    vdbDataLayer.OldDMI = vdbDataLayer.CRPW = vdbDataLayer.OPW = "";
                    vdbDataLayer.IRPW = vdbDataLayer.OIRPW = vdbDataLayer.BCPW = vdbDataLayer.OBCPW = "";
                }
            }

            object folders = CreateCommonLocalFolders();
            if (folders is Exception)
            {
                DataUtil.TraceWrite((Exception)folders);
                DMIMessageBox.Show("The local data folders could not be created: " + ((Exception)folders).Message + "  Please contact Support for assistance.",
                    "Unable to Launch System", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            // Startup data (IntNetStartup.dat, created with defaults on the first run).
            using (IntNetStartupUtil startupUtil = new IntNetStartupUtil())
            {
                rc = startupUtil.GetOrSetStartup();
                _ind.FirstLaunch = startupUtil.CreateStartup;
            }
            if (rc != 0)
            {
                return LoadFailed("startup data", rc);
            }
            // The user data folder is the startup DataPath when one is set, else My Documents.
            string dataPath = _ind.Startup.StartupData.Select("ItemType=1 and ItemDesc='DataPath'").Select(r => r["ItemData"].ToString()).FirstOrDefault();
            _ind.UserData = string.IsNullOrEmpty(dataPath) ? Environment.GetFolderPath(Environment.SpecialFolder.Personal) : dataPath;
            _ind.IRSDataPath = _ind.UserData;

            // Common settings (CentralRW.dat, created with the run method toggles on the first run),
            // and the netting licences kept in the same file.
            using (CommonSettingsUtil commonSettingsUtil = new CommonSettingsUtil())
            {
                rc = commonSettingsUtil.GetOrSetCommonSettings();
            }
            if (rc != 0)
            {
                return LoadFailed("common settings", rc);
            }
            _ind.NettingLicData = new NetLicData();
            rc = vdbDataLayer.LoadVDBtoDS(_ind.NettingLicData, _ind.CommonData + @"\CentralRW.dat", new string[] { "NetLicReg", "NetLicAvail", "NetLicCode" });
            if (rc != 0)
            {
                return LoadFailed("netting licences", rc);
            }

            // Licence: edition (NVersion/NVer2), serial and dates. On the first run this asks for
            // the key and writes Sys.DLK. A refused licence ends the start; its message is shown.
            int customCode;
            using (LicenseProcessing lp = new LicenseProcessing(_IC))
            {
                if (lp.VerifyLicense() < 0)
                {
                    return false;
                }
                customCode = lp.CustomCode;
            }

            // Local data (INLocalRW.dat, created on the first run) and the options it holds.
            rc = LoadLocalData();
            if (rc != 0)
            {
                return LoadFailed("local settings", rc);
            }

            // Static data and interest tables, read only.
            vdbDataLayer.ReadOnly = true;
            _ind.StaticINData = new StaticINData();
            rc = vdbDataLayer.LoadVDBtoDS(_ind.StaticINData, _ind.CommonData + @"\StaticINData.dat");
            if (rc == 0)
            {
                _ind.RumMethods = new dsRunMethods();
                rc = vdbDataLayer.LoadVDBtoDS(_ind.RumMethods, _ind.CommonData + @"\StaticINData.dat", new string[] { "DecRunMeth", "RunMeths" });
            }
            if (rc == 0)
            {
                _ind.HardCodedData = new HardCodedCentralData();
                rc = vdbDataLayer.LoadVDBtoDS(_ind.HardCodedData, _ind.CommonData + @"\StaticINData.dat", new string[] { "GATTReductionCDs", "SuspensionCDs" });
            }
            int rcJur = 0;
            if (rc == 0)
            {
                _ind.JurInt = new JurInt();
                rcJur = vdbDataLayer.LoadVDBtoDS(_ind.JurInt, _ind.CommonData + @"\JurInt.VISF");
            }
            // CustInt.VISF, the custom interest tables, is created empty when it is not there yet (the
            // first start), as opening a client file creates it in LoadFendeNex.
            _ind.CustInt = new CustInt();
            vdbDataLayer.ReadOnly = false;
            if (rc == 0 && !File.Exists(_ind.CommonData + @"\CustInt.VISF"))
            {
                rc = vdbDataLayer.CreateNewCustIntVISF(_ind.CommonData + @"\CustInt.VISF", true);
            }
            if (rc == 0)
            {
                vdbDataLayer.ReadOnly = true;
                vdbDataLayer.LoadVDBtoDS(_ind.CustInt, _ind.CommonData + @"\CustInt.VISF");
            }
            vdbDataLayer.ReadOnly = false;
            if (rc != 0)
            {
                return LoadFailed("static data", rc);
            }
            if (rcJur != 0)
            {
                return LoadFailed("interest tables", rcJur);
            }

            // Transaction codes of tax transactions (TranType 10), for the Tax Only filters.
            _ind.TaxTransCodes = _ind.StaticINData.TranCode.Where(r => r.TranType == 10).Select(r => (int)r.TranCD).ToArray();

            // Run methods enabled in the common settings, as System Options rebuilds them.
            var enabledRunMeths = from decrow in _ind.RumMethods.DecRunMeth
                                  from togrow in _ind.CommonSettings.RunMethToggle
                                  where decrow.RMNo == togrow.RMNo && togrow.Enabled == 1
                                  select new { decrow.RMNo, decrow.sDesc, decrow.Comments };
            _ind.AvailableRunMeths = new dsRunMethods.DecRunMethDataTable();
            using (LinqHelper lh = new LinqHelper())
            {
                _ind.AvailableRunMeths.Merge(lh.LINQToDataTable(enabledRunMeths));
            }

            using (CheckCustomDictionary ccd = new CheckCustomDictionary())
            {
                _ind.CustomDictionaryExists = ccd.Check();
            }

            // Features of the licence's custom code (CustomFeatures.dat), read as the IRS
            // conversion in ImportPDMIMasterProcessCtrl reads them.
            vdbDataLayer.ReadOnly = true;
            vdbDataLayer.LoadVDBtoDS(_ind.Startup, _ind.CommonData + @"\CustomFeatures.dat");
            vdbDataLayer.ReadOnly = false;
            List<int> features = new List<int>();
            foreach (DataRow row in _ind.Startup.DecCustom.Select("CustCode =" + customCode))
            {
                features.Add(((Startup.DecCustomRow)row).Feature);
            }
            _ind.Features = features;
            return true;
        }

        /// <summary>
        /// Loads INLocalRW.dat into IntNetAppObj.INLocalRW, creating the file on the first run and
        /// adding the option rows the screens read when they are missing. Sets the option flags.
        /// Returns 0 or the first nonzero create, load or save code.
        /// </summary>
        private int LoadLocalData()
        {
            int rc;
            string localFile = _ind.SysData + @"\INLocalRW.dat";
            if (!File.Exists(localFile))
            {
                using (CreateINLocalRW createLocal = new CreateINLocalRW(localFile))
                {
                    rc = createLocal.CreateINLocalRWFile();
                }
                if (rc != 0)
                {
                    return rc;
                }
            }
            _ind.INLocalRW = new dsLocalRW();
            rc = vdbDataLayer.LoadVDBtoDS(_ind.INLocalRW, localFile);
            if (rc != 0)
            {
                return rc;
            }

            // Defaults as the options screen offers them: added transactions are marked, and the
            // other options are off. Backups go to My Documents.
            dsLocalRW.SystemOptionsDataTable options = _ind.INLocalRW.SystemOptions;
            AddOption(options, (int)SysOptionsTypes.AddTrans, "Mark Added Transactions", 1);
            AddOption(options, (int)SysOptionsTypes.MaskTP, "Mask Taxpayer Information", 0);
            AddOption(options, (int)SysOptionsTypes.SOLTrk, "SOL Tracking Automatic Run", 0);
            AddOption(options, (int)SysOptionsTypes.FontSize, "Large Font on Help Forms", 0);
            AddOption(options, (int)SysOptionsTypes.backups, "Data File Backups", 0);
            AddOption(options, (int)SysOptionsTypes.useProxy, "Use Proxy Server", 0);
            if (_ind.INLocalRW.FileBackupLocation.FindByOptionCode((int)SysOptionsTypes.backups) == null)
            {
                _ind.INLocalRW.FileBackupLocation.AddFileBackupLocationRow((int)SysOptionsTypes.backups, Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            }
            foreach (string table in new string[] { "SystemOptions", "FileBackupLocation" })
            {
                if (_ind.INLocalRW.Tables[table].GetChanges() == null)
                {
                    continue;
                }
                using (UpdateIndexedTable uit = new UpdateIndexedTable(localFile, _ind.INLocalRW, table))
                {
                    rc = uit.Update(vdbDataLayer.IRPW, vdbDataLayer.BCPW);
                }
                if (rc != 0)
                {
                    return rc;
                }
            }
            _ind.INLocalRW.AcceptChanges();

            _ind.MarkAddTxns = options.FindByOptionCode(1000).OptionValue == 1;
            _ind.MaskTaxPayerInfo = options.FindByOptionCode(1010).OptionValue == 1;
            _ind.LargeFont = options.FindByOptionCode(1030).OptionValue == 1;
            _ind.DMIBackups = options.FindByOptionCode(1040).OptionValue == 1;
            _ind.UseProxy = options.FindByOptionCode(1050).OptionValue == 1;
            return 0;
        }

        private static void AddOption(dsLocalRW.SystemOptionsDataTable options, int code, string desc, int value)
        {
            if (options.FindByOptionCode(code) == null)
            {
                options.AddSystemOptionsRow(code, desc, value);
            }
        }

        private bool LoadFailed(string what, int rc)
        {
            DMIMessageBox.Show("An error occurred loading the system " + what + ".  Please contact Support for assistance and provide the following error code: " + rc,
                "Unable to Launch System", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            return false;
        }
    }
}
