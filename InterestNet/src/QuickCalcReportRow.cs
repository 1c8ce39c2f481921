/*
 * Holds five values, each of its own generic type, set once in the constructor and read through
 * get-only properties, so a row never changes after it is created.
 */
namespace InterestNet
{
    /// <summary>One report of the quick calc report list: number, name, labels and title.</summary>
    internal sealed class QuickCalcReportRow<TRepRec, TRepName, TComText, TSSText, TRepTitle>
    {
        public QuickCalcReportRow(TRepRec RepRec, TRepName RepName, TComText ComText, TSSText SSText, TRepTitle RepTitle)
        {
            // The this. prefix is what sends each value to the property and not back to the
            // parameter of the same name.
            this.RepRec = RepRec;
            this.RepName = RepName;
            this.ComText = ComText;
            this.SSText = SSText;
            this.RepTitle = RepTitle;
        }

        public TRepRec RepRec { get; }
        public TRepName RepName { get; }
        public TComText ComText { get; }
        public TSSText SSText { get; }
        public TRepTitle RepTitle { get; }
    }
}
