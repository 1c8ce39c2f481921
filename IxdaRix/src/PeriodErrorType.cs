namespace IxdaRix
{
    /// <summary>
    /// Actual exception type for date period. No errors returned = validDate
    /// </summary>
    public enum PeriodErrorType
    {
        /// <summary>
        /// Error values are negative; ValidDate is zero, meaning no error.
        /// </summary>
        InvalidFormat = -1,
        InvalidYear = -2,
        InvalidMonth = -3,
        ValidDate = 0
    }
}
