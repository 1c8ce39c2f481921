namespace InterestNet
{
    /// <summary>
    /// The system versions (IntNetAppObj.NVersion, the licence's Ver1) the menu lays itself out
    /// for: InterestNet Free, which opens on Easy Interest, and the IRS system.
    /// </summary>
    public enum MenuVersion
    {
        EI = 0,
        IRS = 5
    }
}
