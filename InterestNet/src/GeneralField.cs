namespace InterestNet
{
    /// <summary>
    /// Column indexes of the FTD form general-information grid (sprdGeneral), which has three
    /// columns: the hidden row number, the caption and the entered value.
    /// </summary>
    public enum GeneralField
    {
        RowNo = 0,
        Description = 1,
        Value = 2
    }
}
