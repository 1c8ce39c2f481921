namespace InterestNet
{
    /// <summary>
    /// Penalty codes (DecPenalty PenCD) the failure to file and failure to pay processing tests
    /// against. Each member's value is the code in its name.
    /// </summary>
    public enum FTFPPenalty
    {
        ftfp100001 = 100001,
        ftfp100002 = 100002,
        ftfp100003 = 100003,
        ftfp102001 = 102001,
        ftfp103001 = 103001,
        ftfp103002 = 103002,
        ftfp103003 = 103003,
        ftfp103004 = 103004,
        ftfp103005 = 103005
    }
}
