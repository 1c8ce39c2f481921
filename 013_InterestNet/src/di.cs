namespace InterestNet
{
    /// <summary>A transaction's number, date and amount; the properties become the table columns.</summary>
    internal sealed class di<TTxnNo, TDate, TAmount>
    {
        public di(TTxnNo TxnNo, TDate Date, TAmount Amount)
        {
            this.TxnNo = TxnNo;
            this.Date = Date;
            this.Amount = Amount;
        }

        public TTxnNo TxnNo { get; }
        public TDate Date { get; }
        public TAmount Amount { get; }
    }
}
