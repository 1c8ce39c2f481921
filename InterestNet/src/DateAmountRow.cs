namespace InterestNet
{
    /// <summary>A transcript amount on its date; the properties become the Date and Amount columns.</summary>
    internal sealed class DateAmountRow<TDate, TAmount>
    {
        public DateAmountRow(TDate Date, TAmount Amount)
        {
            this.Date = Date;
            this.Amount = Amount;
        }

        public TDate Date { get; }
        public TAmount Amount { get; }
    }
}
