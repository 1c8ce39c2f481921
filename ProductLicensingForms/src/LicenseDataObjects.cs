/*
 * Groups the numeric and string codes used for licensing into nested static classes of constants,
 * then builds enums on top of them so the same numbers can be handled as typed values. FormTypes
 * numbers the form screens, FuncVer1Types and FuncVer2Types hold function-version codes, and
 * LicenseTypes holds license kinds. Several enum members are assigned straight from these
 * constants, so changing a constant silently renumbers the matching enum member too.
 */
using System.Windows.Forms;

namespace ProductLicensingForms
{
    public static class LicenseDataObjects
    {
        #region Newer Enum

        public static class FormTypes
        {
            public const int SELECT_INSTALL_TYPE = 1;
            public const int SOFTWARE_LIC_AGREEMENT = 2;
            public const int REMOTE_DATA_PATH = 3;
            public const int ENTER_LIC_KEY = 4;
            public const int RENEW_LIC = 5;
            public const int VIEW_ABOUT = 6;
            public const int VIEW_AGREEMENT = 7;
        }

        public static class FuncVer1Types
        {
            public const int LargeCorp_3 = 3;
            public const int IRSSystems_5 = 5;
            public const int InterestNetUnlimitted_7 = 7;
            public const int InterestNet_8 = 8;
            public const int DMI48Lite_9 = 9;
        }

        public static class FuncVer2Types
        {
            public const int DMI48_1 = 1;
            public const int DMI48Lite_2 = 2;
            /// <summary>
            /// Aliases the FuncVer1 constant, so both read 9 and editing DMI48Lite_9 changes this
            /// value as well.
            /// </summary>
            public const int StandAloneInterestNet_9 = ProductLicensingForms.LicenseDataObjects.FuncVer1Types.DMI48Lite_9;
        }

        /// <summary>
        /// LARGE_CORP, IRS, SERV_PROV_WITH_AA and GENERAL_RELEASE carry the same numbers (3, 5, 7,
        /// 8) as the FuncVer1Types constants; DEMO's 0 has no FuncVer1 counterpart.
        /// </summary>
        public static class LicenseTypes
        {
            public const int DEMO = 0;
            public const int LARGE_CORP = 3;
            public const int IRS = 5;
            public const int SERV_PROV_WITH_AA = 7;
            public const int GENERAL_RELEASE = 8;
        }

        public static class ProductTitles
        {
            public const string InterestNet = "InterestNet";
            public const string DMI48 = "DMI48";
            public const string EndUserLicenseAgreement = "End User License Agreement";
        }

        public static class SpecialSerials
        {
            public const string NEW_999999999999 = "999999999999";
            public const string DEMO_888888888888 = "888888888888";
        }

        #endregion
    }

    /// <summary>
    /// With Flags, F48 = 0 is not a separate bit, so a HasFlag(F48) test is always true.
    /// </summary>
    [System.Flags]
    public enum callingApp
    {
        F48 = 0,
        QUAMERAIntNet = 1,
        /// <summary>
        /// Alias with value 1, so Enum.ToString on this value may print either name.
        /// </summary>
        InterestNetApp = QUAMERAIntNet
    }

    public enum stateNumEnum
    {
        /// <summary>
        /// Reuses FormTypes numbers 2, 4, 5, 6 and 7; casting form type 1 or 3 to this enum gives a
        /// value with no named member.
        /// </summary>
        licAgrmt = LicenseDataObjects.FormTypes.SOFTWARE_LIC_AGREEMENT,
        newUserEntry = LicenseDataObjects.FormTypes.ENTER_LIC_KEY,
        renewalUserEntry = LicenseDataObjects.FormTypes.RENEW_LIC,
        About = LicenseDataObjects.FormTypes.VIEW_ABOUT,
        verDiag = LicenseDataObjects.FormTypes.VIEW_AGREEMENT
    }

    public enum systemVersion1
    {
        /// <summary>
        /// Mixes LicenseTypes.DEMO (0) with FuncVer1Types codes; FuncVer1Types.DMI48Lite_9 has no
        /// member here.
        /// </summary>
        iNetFreeVer = LicenseDataObjects.LicenseTypes.DEMO,
        iNetCorpVer = LicenseDataObjects.FuncVer1Types.LargeCorp_3,
        iNetUnlimDevVer = LicenseDataObjects.FuncVer1Types.IRSSystems_5,
        iNetUnlimVer = LicenseDataObjects.FuncVer1Types.InterestNetUnlimitted_7,
        iNetProVer = LicenseDataObjects.FuncVer1Types.InterestNet_8
    }

    public enum systemVersion2
    {
        /// <summary>
        /// Implicit numbering gives 0, 1 and 2; these only coincide numerically with DMI48_1 and
        /// DMI48Lite_2, while ver2TestVal is 9.
        /// </summary>
        ver2Unlim, ver2ScriptTest, ver2Multi,
        ver2TestVal = LicenseDataObjects.FuncVer2Types.StandAloneInterestNet_9
    }
}
