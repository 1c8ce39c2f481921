namespace InterestNet
{
    /// <summary>
    /// FileInfo.nVersion stamped on a file made by InterestNet Free once modules are imported
    /// into it (the same 8 the prior netting import writes).
    /// </summary>
    public enum nVersionId
    {
        DMIImport = 8
    }

    /// <summary>
    /// Tax type an Easy Interest module is converted to for jurisdiction 1: the fixed TaxType 2
    /// the Easy Interest module itself uses.
    /// </summary>
    public enum TpType
    {
        Sales = 2
    }

    /// <summary>
    /// On/off switch values of module flags such as Module.GattOn.
    /// </summary>
    public enum CalcOnSw
    {
        Off = 0,
        On = 1
    }

    /// <summary>
    /// Transcript.TranType values: 12 is a tax payment (what GATT method 1 turns codes into).
    /// </summary>
    public enum TranType
    {
        Payment = 12
    }

    /// <summary>
    /// Report numbers (RepRec) of the Easy Interest report list (490, 501, 510, 530) and the
    /// quick calc detail report; 490 is the only one printed under the 2002 copyright.
    /// </summary>
    public enum Report
    {
        IRSAccuralsReport = 490,
        InterestTransactionListing = 501,
        InterestTransactionDetail = 510,
        PenaltyInterestModuleDebugSingle = 530,
        QuickInterestCalculations = 5050
    }
}
