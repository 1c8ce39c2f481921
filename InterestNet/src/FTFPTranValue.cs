namespace InterestNet
{
    /// <summary>
    /// Transaction value codes (TranVal ValCD) holding the dates the failure to file and failure
    /// to pay processing reads: 5001/6028 return received, 5031/6228 extended due date (pre and
    /// post 1996 codes). Each member's value is the code in its name.
    /// </summary>
    public enum FTFPTranValue
    {
        ftfp5001 = 5001,
        ftfp5031 = 5031,
        ftfp6028 = 6028,
        ftfp6228 = 6228
    }
}
