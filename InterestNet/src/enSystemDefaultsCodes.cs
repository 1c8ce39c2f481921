namespace InterestNet
{
    /// <summary>
    /// Parameter codes of the account analysis SystemDefaults rows edited on the parameters grid
    /// (the codes FormNav adds to AASLocalRW.dat, see SysDefParams). The grid shows them in slot
    /// order: threshold amount, the three report headers and preparer lines, the SOL selection
    /// option, the three check box values of the netting status task (their task description
    /// cell spans the three rows), the Exhibit I header (SysDefParams.ReportHdr1, code 1020) and the
    /// open item threshold.
    /// </summary>
    public enum enSystemDefaultsCodes
    {
        ScreenAmt1 = SysDefParams.ScreenAmt1,
        ReportHdr2 = SysDefParams.ReportHdr2,
        ReportHdr3 = SysDefParams.ReportHdr3,
        PrepName = SysDefParams.PrepName,
        PrepNum = SysDefParams.PrepNum,
        SOLSelectOpt = SysDefParams.SOLSelectOpt,
        CompareMods = SysDefParams.CompareMods,
        CompareTxns = SysDefParams.CompareTxns,
        ModNettStat = SysDefParams.ModNettStat,
        ScreenAmt2 = SysDefParams.ScreenAmt2
    }
}
