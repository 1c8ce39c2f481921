namespace InterestNet
{
    /// <summary>
    /// LAP server codes (IRSGetData.ServerCode): 0 is the test (development) host of the
    /// LapHostDev setting, which plap.txt in SysData selects for master file imports.
    /// </summary>
    public enum LAPServer
    {
        TestAA = 0
    }
}
