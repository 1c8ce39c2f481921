namespace InterestNet
{
    /// <summary>One Easy Interest report (name, number, title); its properties become the table columns.</summary>
    internal sealed class EasyInterestReportRow<TRepName, TRepRec, TRepTitle>
    {
        public EasyInterestReportRow(TRepName RepName, TRepRec RepRec, TRepTitle RepTitle)
        {
            this.RepName = RepName;
            this.RepRec = RepRec;
            this.RepTitle = RepTitle;
        }

        public TRepName RepName { get; }
        public TRepRec RepRec { get; }
        public TRepTitle RepTitle { get; }
    }
}
