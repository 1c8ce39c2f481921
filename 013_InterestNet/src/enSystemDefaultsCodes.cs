namespace InterestNet
{
    /// <summary>
    /// Parameter codes of the account analysis SystemDefaults rows edited on the parameters grid
    /// (the codes FormNav adds to AASLocalRW.dat, see SysDefParams). The grid shows them in slot
    /// order: threshold amount, the three report headers and preparer lines, the SOL selection
    /// option, the three check box values of the netting status task (their task description
    /// cell spans the three rows), the Exhibit I header (code 1020, written as a literal) and the
    /// open item threshold.
    /// </summary>
    public enum enSystemDefaultsCodes
    {
        DATA_FLOAT_STANDARD = SysDefParams.ScreenAmt1,
        DATA_INT_BASICPKG_PLAN_RETIREMENTAGE = SysDefParams.ReportHdr2,
        DATA_INT_BASICPKG_PLAN_SALARYMULTIPLE = SysDefParams.ReportHdr3,
        DATA_INT_BASICPKG_PLAN_SALARYCONTINUATION = SysDefParams.PrepName,
        DATA_INT_BASICPKG_BENEF_MULTIPLE = SysDefParams.PrepNum,
        DATA_BOOL_TERMINATE_PROCESSING = SysDefParams.SOLSelectOpt,
        DATA_BOOL_FERS_BACKLOAN_INSTALLMENTPAY = SysDefParams.CompareMods,
        DATA_BOOL_CSF_BACKLOAN_EMPLOYEREDPAY = SysDefParams.CompareTxns,
        DATA_BOOL_CSF_BACKLOAN_ANNUITANTPAY = SysDefParams.ModNettStat,
        DATA_FLOAT_MIN_IEG_BALALLOWED = SysDefParams.ScreenAmt2
    }
}
