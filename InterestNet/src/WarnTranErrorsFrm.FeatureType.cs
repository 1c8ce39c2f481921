namespace InterestNet
{
    /// <summary>
    /// Client options the transaction error warning tests (as IntNetAppObj.Features holds them,
    /// numbered after the ones in Features): with either one the user cannot ignore the errors.
    /// No shipped custom code grants them.
    /// </summary>
    public static class FeatureType
    {
        public const int BlockRefund = 212;
        public const int BlockCredit = 213;
    }
}
