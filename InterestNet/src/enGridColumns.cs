namespace InterestNet
{
    /// <summary>
    /// Comment (Info) column of the account analysis task grids as bound to their tables: 7 in
    /// the module task grid (ModTaskList, which has ModNo), 6 in the start and work paper task
    /// grids (TaskLists).
    /// </summary>
    public enum enGridColumns
    {
        GC_WP_COMMENTS = 6,
        GC_COMMENTS = 7
    }
}
