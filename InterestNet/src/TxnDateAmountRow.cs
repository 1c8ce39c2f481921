namespace InterestNet
{
    /// <summary>A transaction's number, date and amount; the properties become the table columns.</summary>
    internal sealed class TxnDateAmountRow<TTxnNo, TDate, TAmount>
    {
        public TxnDateAmountRow(TTxnNo TxnNo, TDate Date, TAmount Amount)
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
