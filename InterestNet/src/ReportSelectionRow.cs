namespace InterestNet
{
    /// <summary>
    /// One report of the report selection list: number, name, comments label and flag, sort label
    /// and flag, title.
    /// </summary>
    internal sealed class ReportSelectionRow<TRepRec, TRepName, TComText, TComments, TSSText, TShowSort, TRepTitle>
    {
        public ReportSelectionRow(TRepRec RepRec, TRepName RepName, TComText ComText, TComments Comments, TSSText SSText, TShowSort ShowSort, TRepTitle RepTitle)
        {
            this.RepRec = RepRec;
            this.RepName = RepName;
            this.ComText = ComText;
            this.Comments = Comments;
            this.SSText = SSText;
            this.ShowSort = ShowSort;
            this.RepTitle = RepTitle;
        }

        public TRepRec RepRec { get; }
        public TRepName RepName { get; }
        public TComText ComText { get; }
        public TComments Comments { get; }
        public TSSText SSText { get; }
        public TShowSort ShowSort { get; }
        public TRepTitle RepTitle { get; }
    }
}
