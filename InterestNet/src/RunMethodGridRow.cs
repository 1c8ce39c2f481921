namespace InterestNet
{
    /// <summary>
    /// One row of the run method grid, in column order: number, enabled flag, type, description,
    /// comments. The properties become the columns of the grid's table.
    /// </summary>
    internal sealed class RunMethodGridRow<TRMNo, TEnable, TType, TDescription, TComments>
    {
        public RunMethodGridRow(TRMNo RMNo, TEnable Enable, TType Type, TDescription Description, TComments Comments)
        {
            this.RMNo = RMNo;
            this.Enable = Enable;
            this.Type = Type;
            this.Description = Description;
            this.Comments = Comments;
        }

        public TRMNo RMNo { get; }
        public TEnable Enable { get; }
        public TType Type { get; }
        public TDescription Description { get; }
        public TComments Comments { get; }
    }
}
