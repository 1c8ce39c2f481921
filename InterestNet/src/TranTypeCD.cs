namespace InterestNet
{
    /// <summary>
    /// Transcript.TranType codes the transaction grid tests by name: 70 is a limit row, which
    /// never counts as suspended (the same 70 the grid's other checks use).
    /// </summary>
    public enum TranTypeCD
    {
        Limit = 70
    }
}
