namespace InterestNet
{
    /// <summary>
    /// Result buckets (StaticINData.Bucket.BuckNo) that the netting potential analysis tests.
    /// </summary>
    public enum BucketType
    {
        Bkt3002_RateEqualizationWithNetting = 3002,
        Bkt3003_RateEqualizationWithNettingAndInterimPayments = 3003
    }
}
