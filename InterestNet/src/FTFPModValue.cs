namespace InterestNet
{
    /// <summary>
    /// Module value codes (ModVal ValCD) holding the extended due date the failure to file and
    /// failure to pay processing falls back to. Each member's value is the code in its name.
    /// </summary>
    public enum FTFPModValue
    {
        ftfp5009 = 5009,
        ftfp6025 = 6025
    }
}
