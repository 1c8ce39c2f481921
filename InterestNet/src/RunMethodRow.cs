namespace InterestNet
{
    /// <summary>An enabled run method; the properties match the DecRunMeth columns it is merged into.</summary>
    internal sealed class RunMethodRow<TRMNo, TsDesc, TComments>
    {
        public RunMethodRow(TRMNo RMNo, TsDesc sDesc, TComments Comments)
        {
            this.RMNo = RMNo;
            this.sDesc = sDesc;
            this.Comments = Comments;
        }

        public TRMNo RMNo { get; }
        public TsDesc sDesc { get; }
        public TComments Comments { get; }
    }
}
