namespace InterestNet
{
    /// <summary>
    /// Feature numbers as IntNetAppObj.Features holds them: the Feature column of
    /// CustomFeatures.dat's DecCustom rows for the licence's custom code. Callers also reach this
    /// class as ApplicationFeatures, ClientOption, FeatureID, eFeatures and featureList.
    /// The IRS editions are 102 (field) and 104 (advanced); the screens test them to keep to
    /// federal modules, to save into the IRS data path, to take the IDRS (master file) route of
    /// an import and to read the employee number and terminal session from gina.txt. The other
    /// numbers are client options that no shipped custom code grants.
    /// </summary>
    public static class Features
    {
        public const int FIRS = IntNetAppSingleton.intFeatures.IRS;
        public const int NJIRS = IntNetAppSingleton.intFeatures.IRSVU;
        public const int TPS = IntNetAppSingleton.intFeatures.IRS;
        public const int AdvanceTPS = IntNetAppSingleton.intFeatures.IRSVU;
        public const int IstoSys = IntNetAppSingleton.intFeatures.IRS;
        public const int TPSSys = IntNetAppSingleton.intFeatures.IRSVU;
        public const int IDRS = IntNetAppSingleton.intFeatures.IRS;
        public const int IDRSSpecialInit = IntNetAppSingleton.intFeatures.IRSVU;

        /// <summary>Cross reference (SSA) report, 5000, in the report lists.</summary>
        public const int XRefSSA = 201;
        /// <summary>Credit elect report, 5030, in the report lists.</summary>
        public const int CredElect = 202;
        /// <summary>FTD explanation codes list, calculation and codes list, CP 568 and CP 207 letters.</summary>
        public const int Do11497 = 203;
        public const int FTDLetters = 204;
        /// <summary>Four-digit years on the FTD form screen.</summary>
        public const int RemittanceAdvice = 205;
        public const int RAISubLedgerDetailExtract = 206;
        /// <summary>Four-digit years in the search results.</summary>
        public const int IncludeFNL = 207;
        public const int IncludeUCC = 208;
        /// <summary>Installment agreement claim dates in the netting status analysis.</summary>
        public const int PeriodicInstallmentAgreement = 209;
        public const int StreamlinedInstallmentAgreement = 210;
        /// <summary>Processed data files kept in a per-user folder on a shared site.</summary>
        public const int DownloadComponents = 211;
    }
}
