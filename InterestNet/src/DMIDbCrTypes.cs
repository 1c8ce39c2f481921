namespace InterestNet
{
    /// <summary>
    /// Debit/credit side of a transaction code (TranCode.DBCR): 1 codes carry positive amounts, 2
    /// codes negative ones, 0 codes either sign.
    /// </summary>
    public enum DMIDbCrTypes
    {
        Debit = 1,
        Credit = 2
    }
}
