/*
 * Checks and maintains the product license kept in Sys.DLK under the shared CommonData folder, and
 * shows the licensing dialogs for key entry, agreement and About through ProductLicensingForm.
 * VerifyLicense chooses between first-time key entry and a check of the existing file.
 * LicenseProcess then loads the license, rejects serials listed in GoyanurB.DLK, moves the stored
 * current date forward, copies version, serial and dates into the IntNetAppObj singleton, and
 * returns the days remaining or a negative error code. EnterLicenceKey runs the key and agreement
 * dialogs and writes the result to Sys.DLK through createSysDLK. Most license state lives in the
 * singleton, so these methods read and change values that the rest of the application also sees.
 */
namespace InterestNet
{

    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Windows.Forms;
    using DataVdb;
    using DMICustomMessageBox;
    using ProductLicensingForms;
    using System.Drawing;

	/// <summary>
	/// Holds no unmanaged resources. IDisposable here only tracks a disposed flag, and each DataSet
	/// or form the methods create is released inside the method that made it.
	/// </summary>
	public sealed class LicenseProcessing : IDisposable
    {
        private bool disposed = false;
        /// <summary>
        /// Supplies MainFrm, which every message box and dialog uses as its owner or as the
        /// reference point for centring.
        /// </summary>
        IntNetCtrls _IC;
        /// <summary>
        /// Shared application singleton. LicenseProcess and EnterLicenceKey write NVersion, NVer2,
        /// Serial, DateCurrent and DateExpiration here. ShowAbout, ShowAgreement and
        /// IRSVersionConversion then read those values, along with Features.
        /// </summary>
        InterestNetSingleton.IntNetAppObj _ind;
        string  _lincensePath;
        /// <summary>
        /// Zero until SetCustomCode runs. SetCustomCode runs only at the end of a successful
        /// LicenseProcess pass.
        /// </summary>
        int _customCode;

        /// <summary>
        /// Only stores references. Nothing is read from disk until one of the public methods is
        /// called.
        /// </summary>
        public LicenseProcessing(IntNetCtrls IC)
        {
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
            _IC = IC;
        }

        public string LicensePath
        {
            get { return _lincensePath; }
            set { _lincensePath = value; }
        }

        public int CustomCode
        {
            // Reflects the last SetCustomCode lookup. It stays 0 when the serial has no CustomCode
            // row or when that lookup failed.
            get { return _customCode; }
        }

        /// <summary>
        /// Returns whatever LicenseProcess returns: the days left when zero or more, or a negative
        /// error code.
        /// </summary>
        public int VerifyLicense()
        {
            int rc = 0;
            // A missing Sys.DLK is treated as a first run. The user must enter a key, and the file
            // is created, before it is validated.
            if (System.IO.File.Exists(_ind.CommonData + @"\Sys.DLK"))
            {
                rc = LicenseProcess(false);
            }
            else
            {
                rc = LicenseProcess(true);
            }
            
            return rc;
        }

        /// <summary>
        /// Returns the days until expiration, clamped at 0, or a negative code. The codes are -1
        /// when key entry was cancelled or failed, -3 when Sys.DLK or the block list could not be
        /// loaded, -4 when the DMI.SAC timestamp could not be loaded, -5 when the updated license
        /// could not be written, and -6 when the serial is blocked.
        /// </summary>
        public int LicenseProcess(bool bNewLic)
        {
            int rc = 0;
            int days = 0;
            DataSet ds = new DataSet();

            //Obtain the system license key
            if (bNewLic == true)
            {
                bool il = EnterLicenceKey(true);
                if (il == false)
                {
                    rc = -1;
                }
            }
            // Each later stage runs only while rc is still 0, so the first failure decides the
            // returned code.
            if (rc == 0)
            {
                // Expects a UserLicenseData table with at least one row. Only Rows[0] is used
                // throughout, as the single installed license.
                rc = vdbDataLayer.LoadVDBtoDS(ds, _ind.CommonData + @"\Sys.DLK");
                if (rc != 0)
                {
                    //Error no license information        
                    DMIMessageBox.Show(_IC.MainFrm,
                                        "An error occurred in determining the current state of the system license.  \nPlease contact support for assistance and provide the following error code: " + rc.ToString(),
                                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    rc = -3;
                }
                else
                {
                    //Determine if the serial number is in the block list
                    DataSet ds2 = new DataSet();
                    rc = vdbDataLayer.LoadVDBtoDS(ds2, _ind.CommonData + @"\GoyanurB.DLK");
                    if (rc != 0)
                    {
                        //Error no license information        
                        DMIMessageBox.Show(_IC.MainFrm,
                                            "An error occurred in determining the current state of the system license.  \nPlease contact support for assistance and provide the following error code: " + rc.ToString(),
                                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        rc = -3;
                    }
                    else if (ds2.Tables["SerialBlocked"].Select("Serial='" + ds.Tables["UserLicenseData"].Rows[0]["SerialNumber"].ToString().Replace("'", "''") + "'").Length > 0)
                    {
                        DMIMessageBox.Show(_IC.MainFrm, "The serial number for this installation has been blocked.  \nPlease contact support for assistance.",
                                            "Invalid Serial Number", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        rc = -6;
                    }
                    else
                    {
                        // Update the Current Date in the license file
                        DateTime dtTD = DateTime.Today;
                        // Packs today as a yyyymmdd integer. For example, year Y, month 3 and day
                        // 7 become Y*10000 + 300 + 7, so later dates always compare greater.
                        int curDT = (dtTD.Year * 10000) + (DateTime.Today.Month * 100) + DateTime.Today.Day;
                        int curDT2 = 0;
                        DataSet dstmp = new DataSet();
                        rc = vdbDataLayer.LoadVDBtoDS(dstmp, _ind.CommonData + @"\DMI.SAC");
                        if (rc != 0)
                        {
                            DMIMessageBox.Show(_IC.MainFrm, "An error occurred in determining the current state of the system license.  \nPlease contact support for assistance and provide the following error code: " + rc.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            rc = -4;
                        }
                        else
                        {

                            // Builds a yyyymmdd string from the Interest_Update_TimeStamp row. The
                            // padding keeps the widths fixed: month 3 becomes "03" and day 9
                            // becomes "09", so Convert.ToInt32 yields the same packed form as
                            // curDT.
                            string s3 = dstmp.Tables["Interest_Update_TimeStamp"].Rows[0]["Year"].ToString().PadLeft(4, '0')
                                                + dstmp.Tables["Interest_Update_TimeStamp"].Rows[0]["Month"].ToString().PadLeft(2, '0')
                                                + dstmp.Tables["Interest_Update_TimeStamp"].Rows[0]["Day"].ToString().PadLeft(2, '0');
                            curDT2 = Convert.ToInt32(s3);
                            dstmp.Dispose();

                            // Takes the later of today and the stored update timestamp. This means
                            // the date written back is never earlier than that timestamp, even
                            // when the system clock is behind it.
                            if (curDT2 > curDT)
                            {
                                curDT = curDT2;
                            }

                            // Sys.DLK is rewritten only when its CurDT is older than the chosen
                            // date. The stored current date therefore only ever moves forward.
                            if ((int)ds.Tables["UserLicenseData"].Rows[0]["CurDT"] < curDT)
                            {
                                ds.Tables["UserLicenseData"].Rows[0]["CurDT"] = curDT;
                                if (ds.Tables["UserLicenseData"].Rows[0]["SerialNumber"].ToString() == "963813683700" 
                                    && Convert.ToInt32(ds.Tables["UserLicenseData"].Rows[0]["ExpDT"]) == 20201231)
                                {
                                    ds.Tables["UserLicenseData"].Rows[0]["ExpDT"] = 20240131;
                                }

                                // The file is written only through createSysDLK.UpdateDate, which
                                // takes the whole modified DataSet assigned to DS.
                                using (createSysDLK SysDLK = new createSysDLK(_ind.CommonData + @"\Sys.DLK", "UserLicenseData"))
                                {
                                    SysDLK.DS = ds;
                                    rc = SysDLK.UpdateDate();
                                    if (rc != 0)
                                    {
                                        DMIMessageBox.Show(_IC.MainFrm, "An error occurred in determining the current state of the system license.  \nPlease contact support for assistance and provide the following error code: " + rc.ToString(),
                                                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                        rc = -5;
                                        // Skips the singleton update and the day calculation, and
                                        // goes straight to disposal with rc -5.
                                        goto End1;
                                    }
                                    // After each rewrite, file access on Sys.DLK is set again. A
                                    // failure here is only a warning and does not change rc.
                                    SetFileACL fa = new SetFileACL(_ind.CommonData + @"\Sys.DLK");
                                    if (fa.SetAll() != 0)
                                    {
                                        DMIMessageBox.Show(_IC.MainFrm, "A problem has occurred setting file access.", "File Permissions Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                    fa = null;
                                }
                            }

                            int ver = _ind.NVersion;
                            // The casts assume these columns hold int values. The singleton takes
                            // the row as it is after any date update above.
                            _ind.NVersion = (int)ds.Tables["UserLicenseData"].Rows[0]["Ver1"];
                            _ind.NVer2 = (int)ds.Tables["UserLicenseData"].Rows[0]["Ver2"];
                            _ind.Serial = ds.Tables["UserLicenseData"].Rows[0]["SerialNumber"].ToString();
                            _ind.DateCurrent = (int)ds.Tables["UserLicenseData"].Rows[0]["CurDT"];
                            _ind.DateExpiration = (int)ds.Tables["UserLicenseData"].Rows[0]["ExpDT"];

                            if (rc == 0)
                            {

                                // Splits the packed integer back into year, month and day using
                                // string offsets 0, 4 and 6. This requires exactly eight digits,
                                // and a shorter value throws.
                                DateTime dt1 = new DateTime(Convert.ToInt32(_ind.DateCurrent.ToString().Substring(0, 4)), Convert.ToInt32(_ind.DateCurrent.ToString().Substring(4, 2)), Convert.ToInt32(_ind.DateCurrent.ToString().Substring(6, 2)));
                                DateTime dt2 = new DateTime(Convert.ToInt32(_ind.DateExpiration.ToString().Substring(0, 4)), Convert.ToInt32(_ind.DateExpiration.ToString().Substring(4, 2)), Convert.ToInt32(_ind.DateExpiration.ToString().Substring(6, 2)));
                                // Subtracts the current date from the expiration and rounds, so
                                // expiration one day after CurDT gives 1 and the same day gives 0.
                                // Negative results are clamped later.
                                days = Convert.ToInt32(Math.Round((dt2 - dt1).TotalDays));

                                SetCustomCode(ds.Tables["UserLicenseData"].Rows[0]["SerialNumber"].ToString());
                            }
                        }
                    }
                }
            }
        // Every path ends here so that ds is disposed, including the jump taken after a failed
        // write.
        End1:
            ds.Dispose();
            if (rc >= 0)
            {
                // An already expired license returns 0, the same value as one expiring on the
                // current date. Callers can only tell the two apart through _ind.DateExpiration.
                if (days >= 0)
                {
                    return days;
                }
                else
                {
                    return 0;
                }
            }
            return rc;
        }

        ///<summary>
        ///Displays the License Agreement
        ///</summary>
        public void ShowAgreement()
        {
            LicenseDataObject ldo = new LicenseDataObject();
            ProductLicensingForm plf = new ProductLicensingForm();
            plf.CallingApp = callingApp.InterestNetApp;
            // Either feature code 102 or 104 turns on the help-desk variant of the form.
            plf.IRSHelpDesk = (_ind.Features.Contains(102) || _ind.Features.Contains(104));
            ldo.IN_FormType = (int)stateNumEnum.verDiag;

            DataSet ds = new DataSet();
            // ReadOnly is a static flag on vdbDataLayer. It is set only for this read and reset at
            // once, so the writes elsewhere in this class load the files writable.
            vdbDataLayer.ReadOnly = true;
            vdbDataLayer.LoadVDBtoDS(ds, _ind.CommonData + @"\Goyanur.DLK");
            vdbDataLayer.ReadOnly = false;
            // Feature 111 selects the agreement stored under LicCode 111. Otherwise the agreement
            // matching the licensed NVersion is used, and the text stays unset when no row
            // matches.
            if (_ind.Features.Contains(111))
            {
                if (ds.Tables["License"].Select("LicCode=111").Length > 0)
                {
                    ldo.IN_LicenseAgreementText = ds.Tables["License"].Select("LicCode=111")[0]["LicAgrmt"].ToString();
                }
            }
            else if (ds.Tables["License"].Select("LicCode=" + _ind.NVersion.ToString()).Length > 0)
            {
                ldo.IN_LicenseAgreementText = ds.Tables["License"].Select("LicCode=" + _ind.NVersion.ToString())[0]["LicAgrmt"].ToString();
            }
            plf.SetForm(ref ldo);
            // Centres the dialog over the main form, then shifts it by fixed pixel offsets.
            plf.Left = _IC.MainFrm.Left + _IC.MainFrm.Width / 2 - plf.Width / 2 + 95;
            plf.Top = _IC.MainFrm.Top + _IC.MainFrm.Height / 2 - plf.Height / 2 + 50;
            plf.ShowInTaskbar = false;
            DialogResult result = plf.ShowDialog();
        }

        ///<summary>
        ///Displays the About box information for the application
        ///</summary>
        public void ShowAbout(bool bNew)
        {
            LicenseDataObject ldo1 = new LicenseDataObject();
            ProductLicensingForm plf = new ProductLicensingForm();
            plf.CallingApp = callingApp.InterestNetApp;
            // Lets the About dialog open the license agreement through ShowAgreement.
            plf.showAgreement += new ProductLicensingForm.ShowAgreementdlgt(plf_showAgreement);
            plf.DMIIcon = new Icon(_ind.Root + "\\DMI1.ico");
            plf.ShowIcon = bNew;
            plf.IRSHelpDesk = (_ind.Features.Contains(102) || _ind.Features.Contains(104));
            ldo1.IN_FormType = (int)stateNumEnum.About;
            ldo1.IN_CopyrightInfo =  "Copyright " + ('\xA9').ToString() + " 1999-" + DateTime.Now.Year.ToString() + " by Brightline Analytics, Inc.";
            ldo1.IN_ProductTitleText = "InterestNet";
            // The calculation engine line shows the last write time of INCalc.dll, not an assembly
            // version.
            DateTime vertime = System.IO.File.GetLastWriteTime(_ind.Root + @"\INCalc.dll");
            ldo1.IN_CompEngine = vertime.ToString();
            // Maps NVersion codes 0, 8, 3, 5 and 7 to edition labels. Any other code falls back to
            // the plain product name.
            ldo1.IN_ReleaseVersionText = _ind.ExecutingAssemblyVersion +
                (_ind.NVersion == 0 ? " - InterestNet Free" :
                    _ind.NVersion == 8 ? " - InterestNet Pro" :
                        _ind.NVersion == 3 ? " - Large Corp." :
                            _ind.NVersion == 5 ? " - IRS Systems"  :
                                _ind.NVersion == 7 ? " - InterestNet Unlimited"  : " - InterestNet") ;


            DataSet ds = new DataSet();
            if (System.IO.File.Exists(_ind.CommonData + @"\Sys.DLK"))
            {
                int rc = vdbDataLayer.LoadVDBtoDS(ds, _ind.CommonData + @"\Sys.DLK");
                if (rc != 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "An error occurred in determining the current state of the system license.  \nPlease contact support for assistance and provide the following error code:  " + rc.ToString(),
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    // Returns without showing the About box when the license file exists but
                    // cannot be read.
                    return;
                }
                string ss = ds.Tables["UserLicenseData"].Rows[0]["SerialNumber"].ToString();
                // Formats the serial as three hyphen-separated groups of four, so 123456789012
                // becomes 1234-5678-9012. This requires at least 12 characters.
                ldo1.IN_SerialNumberInstalled = ss.Substring(0, 4) + "-" + ss.Substring(4, 4) + "-" + ss.Substring(8, 4);
            }
            else
            {
                // Without a license file, a blank serial of the same width is shown.
                ldo1.IN_SerialNumberInstalled = "     -     -     ";
            }
            ldo1.IN_DataPathInstalled = vdbDataLayer.SystemLevel;
            plf.SetForm(ref ldo1);
            plf.Left = _IC.MainFrm.Left + _IC.MainFrm.Width / 2 - plf.Width / 2 + 90;
            plf.Top = _IC.MainFrm.Top + _IC.MainFrm.Height / 2 - plf.Height / 2 + 25;
            plf.ShowInTaskbar = false;
            DialogResult result = plf.ShowDialog();
        }

        /// <summary>
        /// Event handler wired in ShowAbout. It opens the agreement dialog on top of the About box.
        /// </summary>
        private void plf_showAgreement()
        {
            ShowAgreement();
        }

        ///<summary>
        ///Takes a license key in the form of a 12 digit string and updates the system.dlk file
        ///</summary>
        public bool RenewLicense(bool bNew)
        {
            int rc = 0;
            if (EnterLicenceKey(bNew) == true)
            {
                rc = LicenseProcess(bNew);
            }
            if (rc >= 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Looks the serial up in the CustomCode table of GoyanurB.DLK, the same file that holds
        /// the block list. It stores the first match's Custcode, or 0 when there is no match.
        /// </summary>
        private void SetCustomCode(string serialNum)
        {
            DataSet dsx = new DataSet("ss");
            vdbDataLayer.ReadOnly = true;
            int rc = vdbDataLayer.LoadVDBtoDS(dsx, _ind.CommonData + @"\GoyanurB.DLK");
            vdbDataLayer.ReadOnly = false;
            if (rc != 0)
            {
                DMIMessageBox.Show(_IC.MainFrm, "An error occurred in determining the current state of the system license.  \nPlease contact support for assistance and provide the following error code: " + rc.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                // On a load failure the message is shown and _customCode keeps its previous value.
                return;
            }
            // A null serial is treated as empty. Single quotes are doubled so the Select filter
            // stays well formed.
            string serialFilter = "Serial='" + (serialNum ?? string.Empty).Replace("'", "''") + "'";
            if (dsx.Tables["CustomCode"].Select(serialFilter).Length > 0)
            {
                _customCode = (int)dsx.Tables["CustomCode"].Select(serialFilter)[0]["Custcode"];

            }
            else
            {
                _customCode = 0;
            }
        }

        /// <summary>
        /// Runs the key-entry dialog and, when needed, the agreement dialog, then writes the
        /// entered serial, expiration and versions into Sys.DLK. It returns true only when every
        /// step succeeds. A cancelled dialog, a declined agreement, a disallowed version pair or a
        /// load or write error all return false.
        /// </summary>
        public bool EnterLicenceKey(bool bNew)
        {
            int ver1 = 0;
            int ver2 = 0;
            LicenseDataObject ldo = new LicenseDataObject();

            int rc = 0;
            bool ok = true;
            using (ProductLicensingForm plf = new ProductLicensingForm())
            {
                plf.CallingApp = callingApp.InterestNetApp;
                plf.DMIIcon = new Icon(_ind.Root + "\\DMI1.ico");
                plf.ShowIcon = bNew;
                ldo.IN_ProductTitleText = "InterestNet";
                ldo.IN_ReleaseVersionText = _ind.ExecutingAssemblyVersion;
                ldo.IN_CopyrightInfo = "Copyright \xA9 1999-" + DateTime.Now.Year.ToString() + " by Brightline Analytics, Inc.";
                ldo.IN_SetLocation(_IC.MainFrm.Left + 500, _IC.MainFrm.Top + 250);

                // A new install gets the new-user form. A renewal gets the renewal form,
                // pre-filled from the existing license.
                if (bNew)
                {
                    ldo.IN_FormType = (int)stateNumEnum.newUserEntry;
                }
                else
                {
                    ldo.IN_FormType = (int)stateNumEnum.renewalUserEntry;

                    if (System.IO.File.Exists(_ind.CommonData + @"\Sys.DLK"))
                    {
                        DataSet ds = new DataSet();
                        rc = vdbDataLayer.LoadVDBtoDS(ds, _ind.CommonData + @"\Sys.DLK");
                        if (rc != 0)
                        {
                            DMIMessageBox.Show(_IC.MainFrm, "An error occurred in determining the current state of the system license.  \nPlease contact support for assistance and provide the following error code: " + rc.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return false;
                        }
                        // Converts the stored yyyymmdd expiration into mm/dd/yyyy for display by
                        // taking substrings at offsets 4, 6 and 0.
                        ldo.IN_CurrentLicExpireDate = ds.Tables["UserLicenseData"].Rows[0]["ExpDT"].ToString().Substring(4, 2) + "/" + ds.Tables["UserLicenseData"].Rows[0]["ExpDT"].ToString().Substring(6, 2) + "/" + ds.Tables["UserLicenseData"].Rows[0]["ExpDT"].ToString().Substring(0, 4);
                        ver1 = (int)ds.Tables["UserLicenseData"].Rows[0]["Ver1"];
                        ver2 = (int)ds.Tables["UserLicenseData"].Rows[0]["Ver2"];
                        // For a renewal, the only serial offered is the one already installed,
                        // held in a one-column table.
                        DataTable currSerNum = new DataTable();
                        currSerNum.Columns.Add("Serial", typeof(string));
                        currSerNum.Rows.Add(new object[]{ ds.Tables["UserLicenseData"].Rows[0]["SerialNumber"]});
                        ldo.IN_SerialNumberList = currSerNum;
                        ds.Dispose();
                    }
                    else
                    {
                        // Without a license file, the expiration shown comes from the singleton,
                        // which must already hold an eight-digit packed date.
                        ldo.IN_CurrentLicExpireDate = _ind.DateExpiration.ToString().Substring(4, 2) + "/" + _ind.DateExpiration.ToString().Substring(6, 2) + "/" + _ind.DateExpiration.ToString().Substring(0, 4);
                    }
                }

                DataSet ds1 = new DataSet();
                vdbDataLayer.ReadOnly = true;
                rc = vdbDataLayer.LoadVDBtoDS(ds1, _ind.CommonData + @"\Goyanur.DLK");
                vdbDataLayer.ReadOnly = false;
                if (rc != 0)
                {
                    //Error no license information        
                    DMIMessageBox.Show(_IC.MainFrm, "An error occurred in determining the current state of the system license.  \nPlease contact support for assistance and provide the following error code: " + rc.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return false;
                }

                // The full SerialMaster list replaces the single-serial list for a new install,
                // for a missing license file, or when the current serial is the all-nines value.
                if (bNew == true || System.IO.File.Exists(_ind.CommonData + @"\Sys.DLK") == false || _ind.Serial == "999999999999")
                {
                    ldo.IN_SerialNumberList = new DataView(ds1.Tables["SerialMaster"], "", "", DataViewRowState.CurrentRows).ToTable();
                }

                // Lists the Ver1 and Ver2 codes the form may accept. Which pairs are valid
                // together is checked separately after the dialog closes.
                int[] ver1List = { (int)systemVersion1.iNetFreeVer, (int)systemVersion1.iNetCorpVer, (int)systemVersion1.iNetUnlimDevVer, (int)systemVersion1.iNetUnlimVer, (int)systemVersion1.iNetProVer };
                int[] ver2List = { (int)systemVersion2.ver2Unlim, (int)systemVersion2.ver2ScriptTest, (int)systemVersion2.ver2Multi, (int)systemVersion2.ver2TestVal };
                ldo.IN_FuncVer1 = ver1List;
                ldo.IN_FuncVer2 = ver2List;
                plf.SetForm(ref ldo);

                if (bNew)
                {
                    // For a new install the dialog is centred on the primary screen's working area
                    // and kept topmost. At that point the main form may not be a useful anchor.
                    Screen[] screens = Screen.AllScreens;
                    for (int screenCnt = 0; screenCnt <= screens.GetUpperBound(0); screenCnt++)
                    {
                        if (screens[screenCnt].Primary)
                        {
                            plf.Left = screens[screenCnt].WorkingArea.Left + screens[screenCnt].WorkingArea.Width / 2 - plf.Width / 2;
                            plf.Top = screens[screenCnt].WorkingArea.Top + screens[screenCnt].WorkingArea.Height / 2 - plf.Height / 2;
                            plf.TopMost = true;
                            break;
                        }
                    }
                }
                else
                {
                    plf.Left = _IC.MainFrm.Left + _IC.MainFrm.Width / 2 - plf.Width / 2 + 90;
                    plf.Top = _IC.MainFrm.Top + _IC.MainFrm.Height / 2 - plf.Height / 2 + 25;
                    plf.ShowInTaskbar = false;
                }
                if (plf.ShowDialog() == DialogResult.OK)
                {
                    DialogResult result = DialogResult.Cancel;
                    // A renewal that keeps the same Ver1 and Ver2 as the existing file skips the
                    // agreement and is accepted directly.
                    if (bNew == false && System.IO.File.Exists(_ind.CommonData + @"\Sys.DLK") == true &&
                        ver1 == ldo.OUT_SystemVersion1 && ver2 == ldo.OUT_SystemVersion2)
                    {
                        result = DialogResult.OK;
                    }
                    else if (ldo.OUT_SystemVersion1 == (int)systemVersion1.iNetFreeVer && ldo.OUT_SystemVersion2 == (int)systemVersion2.ver2TestVal
                        || ldo.OUT_SystemVersion1 == (int)systemVersion1.iNetCorpVer && (ldo.OUT_SystemVersion2 == (int)systemVersion2.ver2TestVal || ldo.OUT_SystemVersion2 == (int)systemVersion2.ver2Unlim || ldo.OUT_SystemVersion2 == (int)systemVersion2.ver2Multi)
                        || ldo.OUT_SystemVersion1 == (int)systemVersion1.iNetProVer && (ldo.OUT_SystemVersion2 == (int)systemVersion2.ver2TestVal || ldo.OUT_SystemVersion2 == (int)systemVersion2.ver2ScriptTest)
                        || ldo.OUT_SystemVersion1 == (int)systemVersion1.iNetUnlimDevVer && ldo.OUT_SystemVersion2 == (int)systemVersion2.ver2TestVal
                            || ldo.OUT_SystemVersion1 == (int)systemVersion1.iNetUnlimVer && ldo.OUT_SystemVersion2 == (int)systemVersion2.ver2TestVal)
                    {
                        DataSet ds2 = new DataSet();
                        vdbDataLayer.ReadOnly = true;
                        rc = vdbDataLayer.LoadVDBtoDS(ds2, _ind.CommonData + @"\Goyanur.DLK");

                        vdbDataLayer.ReadOnly = false;
                        ldo.IN_FormType = (int)stateNumEnum.licAgrmt;
                        ldo.IN_ProductTitleText = "End User License Agreement";
                        // Takes the first License row whose LicCode equals the chosen Ver1. There
                        // must be such a row, or indexing [0] throws.
                        ldo.IN_LicenseAgreementText = ds2.Tables["License"].Select("LicCode=" + ldo.OUT_SystemVersion1.ToString())[0]["LicAgrmt"].ToString();
                        ds2.Dispose();

                        // The same form instance is reconfigured as the agreement dialog and shown
                        // a second time.
                        plf.SetForm(ref ldo);

                        if (bNew)
                        {
                            Screen[] screens = Screen.AllScreens;
                            for (int screenCnt = 0; screenCnt <= screens.GetUpperBound(0); screenCnt++)
                            {
                                if (screens[screenCnt].Primary)
                                {
                                    plf.Left = screens[screenCnt].WorkingArea.Left + screens[screenCnt].WorkingArea.Width / 2 - plf.Width / 2;
                                    plf.Top = screens[screenCnt].WorkingArea.Top + screens[screenCnt].WorkingArea.Height / 2 - plf.Height / 2;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            plf.Left = _IC.MainFrm.Left + _IC.MainFrm.Width / 2 - plf.Width / 2 + 90;
                            plf.Top = _IC.MainFrm.Top + _IC.MainFrm.Height / 2 - plf.Height / 2 + 50;
                            plf.ShowInTaskbar = false;
                        }
                        result = plf.ShowDialog();

                        // Acceptance is decided by OUT_UserAgreed alone. The dialog's own return
                        // value is overwritten.
                        if (ldo.OUT_UserAgreed)
                        {
                            result = DialogResult.OK;
                        }
                        else
                        {
                            result = DialogResult.Cancel;
                        }
                    }
                    if (result == DialogResult.OK)
                    {
                        DataSet ds = new DataSet();
                        //Update the license file
                        using (createSysDLK SysDLK = new createSysDLK(_ind.CommonData + @"\Sys.DLK", "UserLicenseData"))
                        {
                            // For a new install or a missing file, an empty license file is
                            // created and its access set before it is loaded for editing.
                            if (bNew || System.IO.File.Exists(_ind.CommonData + @"\Sys.DLK") == false)
                            {
                                SysDLK.CreateDLK();
                                SetFileACL fa = new SetFileACL(_ind.CommonData + @"\Sys.DLK");
                                if (fa.SetAll() != 0)
                                {
                                    DMIMessageBox.Show(_IC.MainFrm, "A problem has occurred setting file access.", "File Permissions Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                fa = null;
                            }
                            rc = vdbDataLayer.LoadVDBtoDS(ds, _ind.CommonData + @"\Sys.DLK");
                            if (rc != 0)
                            {
                                DMIMessageBox.Show(_IC.MainFrm, "An error occurred in determining the current state of the system license.  \nPlease contact support for assistance and provide the following error code: " + rc.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                ok = false;
                            }

                            DateTime dtTD = DateTime.Today;
                            // The license's current date starts as today in the packed yyyymmdd
                            // form.
                            int curDT = (dtTD.Year * 10000) + (DateTime.Today.Month * 100) + DateTime.Today.Day;
                            if (ds.Tables["UserLicenseData"].Rows.Count == 0)
                            {
                                // The values must follow the table's column order: serial,
                                // expiration, current date, Ver1, then Ver2.
                                ds.Tables["UserLicenseData"].Rows.Add(new object[]{ldo.OUT_SerialNumber, ldo.OUT_LicenseExpirationDate,
                                    curDT, ldo.OUT_SystemVersion1,ldo.OUT_SystemVersion2});
                            }
                            else if (_ind.Serial == "999999999999")
                            {
                                ds.Tables["UserLicenseData"].Rows.Find("999999999999")["ExpDT"] = ldo.OUT_LicenseExpirationDate;
                                ds.Tables["UserLicenseData"].Rows.Find("999999999999")["Ver1"] = ldo.OUT_SystemVersion1;
                                ds.Tables["UserLicenseData"].Rows.Find("999999999999")["Ver2"] = ldo.OUT_SystemVersion2;
                                ds.Tables["UserLicenseData"].Rows.Find("999999999999")["SerialNumber"] = ldo.OUT_SerialNumber;
                                _ind.Serial = ldo.OUT_SerialNumber;
                            }
                            else
                            {
                                // This lookup depends on the entered serial already being the key
                                // of an existing row.
                                ds.Tables["UserLicenseData"].Rows.Find(ldo.OUT_SerialNumber)["ExpDT"] = ldo.OUT_LicenseExpirationDate;
                                ds.Tables["UserLicenseData"].Rows.Find(ldo.OUT_SerialNumber)["Ver1"] = ldo.OUT_SystemVersion1;
                                ds.Tables["UserLicenseData"].Rows.Find(ldo.OUT_SerialNumber)["Ver2"] = ldo.OUT_SystemVersion2;
                            }
                            SysDLK.DS = ds;
                            // Writes the edited DataSet back through the same createSysDLK
                            // instance that may have created the file above.
                            rc = SysDLK.UpdateDate();
                            if (rc != 0)
                            {
                                DMIMessageBox.Show(_IC.MainFrm, "An error occurred in determining the current state of the system license.  \nPlease contact support for assistance and provide the following error code: " + rc.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                ok = false;
                            }
                        }
                    }
                    else
                    {
                        if (bNew == true)
                        {
                            // For a new install there may be no main window yet, so the message is
                            // placed at the dialog's own position.
                            DMIMessageBox.Show(plf.Left, plf.Top, "The license agreement was not accepted.", "Exiting Brightline License Processing", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            DMIMessageBox.Show(_IC.MainFrm, "The license agreement was not accepted.  The Brightline software has not been renewed.", "License Processing", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }

                        ok = false;
                    }
                }
                else
                {
                    if (bNew == true)
                    {
                        DMIMessageBox.Show(plf.Left, plf.Top, "The license key entry was not completed.", "Exiting Brightline License Processing", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    ok = false;
                    // A cancelled entry whose key text is exactly "555" also sets ResetSizing on
                    // the singleton.
                    if (plf.UserLicenseKey == "555")
                    {
                        _ind.ResetSizing = true;
                    }
                }
            }
            return ok;
        }

        /// <summary>
        /// When feature 102 or 104 is set, rewrites the serial in Sys.DLK to a fixed value for that
        /// feature. The file is written first and the singleton is updated after, so a failed write
        /// leaves the session unchanged. Returns true only when the serial was actually changed.
        /// </summary>
        public bool IRSVersionConversion()
        {
            // Feature 102 is checked first, so when both features are present only this branch
            // runs.
            if (_ind.Features.Contains(102))
            {
                // Returns false without touching anything when the serial already equals the
                // target. Repeated calls are therefore harmless.
                if (_ind.Serial != "351671068281")
                {
                    DataSet ds = new DataSet();
                    int rc = vdbDataLayer.LoadVDBtoDS(ds, _ind.CommonData + @"\Sys.DLK");
                    if (rc != 0)
                    {
                        DMIMessageBox.Show(_IC.MainFrm, "An error occurred in converting field to advanced license.  \nPlease contact support for assistance and provide the following error code: " + rc.ToString(),
                                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return false;
                    }
                    ds.Tables["UserLicenseData"].Rows[0]["SerialNumber"] = "351671068281";
                    using (createSysDLK SysDLK = new createSysDLK(_ind.CommonData + @"\Sys.DLK", "UserLicenseData"))
                    {
                        SysDLK.DS = ds;
                        rc = SysDLK.UpdateDate();
                        if (rc != 0)
                        {
                            DMIMessageBox.Show(_IC.MainFrm, "An error occurred in converting field to advanced license.  \nPlease contact support for assistance and provide the following error code: " + rc.ToString(),
                                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return false;
                        }
                    }

                    _ind.Serial = "351671068281";
                    // Replaces feature 102 with 104 in the singleton's feature set, in this
                    // session only.
                    _ind.Features.Remove(102);
                    _ind.Features.Add(104);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (_ind.Features.Contains(104))
            {
                // Same sequence as the 102 branch, using this branch's own target serial.
                if (_ind.Serial != "653881185746")
                {
                    DataSet ds = new DataSet();
                    int rc = vdbDataLayer.LoadVDBtoDS(ds, _ind.CommonData + @"\Sys.DLK");
                    if (rc != 0)
                    {
                        DMIMessageBox.Show(_IC.MainFrm, "An error occurred in converting field to advanced license.  \nPlease contact support for assistance and provide the following error code: " + rc.ToString(),
                                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return false;
                    }
                    ds.Tables["UserLicenseData"].Rows[0]["SerialNumber"] = "653881185746";
                    using (createSysDLK SysDLK = new createSysDLK(_ind.CommonData + @"\Sys.DLK", "UserLicenseData"))
                    {
                        SysDLK.DS = ds;
                        rc = SysDLK.UpdateDate();
                        if (rc != 0)
                        {
                            DMIMessageBox.Show(_IC.MainFrm, "An error occurred in converting field to advanced license.  \nPlease contact support for assistance and provide the following error code: " + rc.ToString(),
                                            "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return false;
                        }
                    }

                    _ind.Serial = "653881185746";
                    _ind.Features.Remove(102);
                    _ind.Features.Add(104);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }




        /*************************Interface Dispose Method********************/

        //Implement IDisposable.

        public void Dispose()
        {
            // SuppressFinalize stops the finalizer from running again once Dispose has been called
            // explicitly.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls no-ops. There is nothing else to release.
            if (!disposed)
            {
                disposed = true;

            }
        }

        // Use C# destructor syntax for finalization code.
        // This destructor will run only if the Dispose method
        // does not get called.
        ~LicenseProcessing()
        {
            // Only runs when Dispose was never called, and then only sets the flag.
            Dispose(false);
        }
    }
}
