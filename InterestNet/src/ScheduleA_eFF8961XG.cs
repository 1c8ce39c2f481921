namespace InterestNet
{
    /// <summary>
    /// Column positions of the Schedule A grid for the 2018 and later forms: line number,
    /// description, line number again, then the four period amount columns. DateFilerFour is the
    /// column just after the last amount column and bounds the loops over the amounts, matching
    /// the other Schedule A layouts whose amount columns run from 3 to ColumnCount - 1.
    /// </summary>
    public enum ScheduleA_eFF8961XG
    {
        LineNum = 0,
        LineDesc = 1,
        LineNum2 = 2,
        AmountOne = 3,
        DateFilerOne = 4,
        DateFilerTwo = 5,
        DateFilerThree = 6,
        DateFilerFour = 7
    }
}
