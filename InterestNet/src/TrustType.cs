namespace InterestNet
{
    /// <summary>
    /// Filer kind of the individual Schedule A (PenEstIndSchedAI.EstateTrust). Other (0) is a
    /// filer that is not an estate or trust: its annualization factors are 4, 2.4, 1.5 and 1,
    /// while any other value takes the estate and trust factors.
    /// </summary>
    public enum TrustType
    {
        Other = 0
    }
}
