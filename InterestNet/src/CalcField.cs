namespace InterestNet
{
    /// <summary>
    /// Column indexes of the FTD form calculation grid (sprdCalculate): the form line number, its
    /// caption, the input amount, the rate text or sub-caption, the line label again and the line
    /// amount or result, in that order.
    /// </summary>
    public enum CalcField
    {
        RowNo = 0,
        Description = 1,
        Value1 = 2,
        Value2 = 3,
        Value3 = 4,
        Value4 = 5
    }
}
