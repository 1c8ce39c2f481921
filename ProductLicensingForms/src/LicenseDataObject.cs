/*
 * Carries data between a caller and the licensing forms in one mutable object. Fields prefixed IN_
 * hold inputs such as the form type, paths, display texts and the serial number table. Fields
 * prefixed OUT_ hold results such as the license type, serial, key and agreement flag. Only the
 * two function-version arrays start with values; every other field keeps its type default (0,
 * false or null) until something assigns it.
 */
using System.Linq;
using System.Data;

using ProductLicensingForms;

namespace ProductLicensingForms
{
    //structure to hold data to and from forms
    public class LicenseDataObject
    {
        public string IN_DataPath;
        public int IN_FormType;
        public int IN_LicenseType;
        public string IN_ProductTitleText;
        public DataTable IN_SerialNumberList;
        public string IN_LicenseAgreementText;
        public string IN_DefaultKey;
        public bool IN_RDP_BackButton_Enabled;
        public bool IN_RDP_BackButton_Visible;
        public int IN_FORMX;
        public int IN_FORMY;
        public string IN_CurrentLicExpireDate;
        public string IN_ReleaseVersionText;
        public string IN_CopyrightInfo;
        public string IN_SerialNumberInstalled;
        public string IN_CompEngine;
        public string IN_DataPathInstalled;
        /// <summary>
        /// Starts as {3, 7, 8}, taken from FuncVer1Types: LargeCorp_3, InterestNetUnlimitted_7 and
        /// InterestNet_8.
        /// </summary>
        public int[] IN_FuncVer1 = { LicenseDataObjects.FuncVer1Types.LargeCorp_3, LicenseDataObjects.FuncVer1Types.InterestNetUnlimitted_7, LicenseDataObjects.FuncVer1Types.InterestNet_8 };
        /// <summary>
        /// Starts as {1, 2, 9}; the 9 comes from StandAloneInterestNet_9, which is itself defined
        /// as FuncVer1Types.DMI48Lite_9.
        /// </summary>
        public int[] IN_FuncVer2 = { LicenseDataObjects.FuncVer2Types.DMI48_1, LicenseDataObjects.FuncVer2Types.DMI48Lite_2, LicenseDataObjects.FuncVer2Types.StandAloneInterestNet_9 };

        public int OUT_LicenseType;
        public string OUT_SerialNumber;
        /// <summary>
        /// Held as an int, while the incoming IN_CurrentLicExpireDate is a string.
        /// </summary>
        public int OUT_LicenseExpirationDate;
        public int OUT_SystemVersion1;
        public int OUT_SystemVersion2;
        public bool OUT_UserAgreed;
        public string OUT_DataPath;
        public string OUT_UserLicenseKey;
        public int OUT_KeyAlgorithm;

        /// <summary>
        /// Sets both coordinates in one call with no range check, so negative values pass through
        /// unchanged.
        /// </summary>
        public void IN_SetLocation(int x, int y)
        {
            IN_FORMX = x;
            IN_FORMY = y;
        }
    }
}
