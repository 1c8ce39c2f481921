namespace TypedDataSets
{
    /// <summary>
    /// GetChanges on these tables returns the table's own type (DataTable.GetChanges clones the
    /// table through CreateInstance, so the copy is typed), which lets callers walk the changed
    /// rows with foreach.
    /// </summary>
    public partial class TransData
    {
        public partial class TransTableDataTable { public new TransTableDataTable GetChanges() { return (TransTableDataTable)base.GetChanges(); } }
        public partial class TransXRefDataTable { public new TransXRefDataTable GetChanges() { return (TransXRefDataTable)base.GetChanges(); } }
        public partial class TransSOLDataTable { public new TransSOLDataTable GetChanges() { return (TransSOLDataTable)base.GetChanges(); } }
        public partial class TransExclDataTable { public new TransExclDataTable GetChanges() { return (TransExclDataTable)base.GetChanges(); } }
        public partial class TransCommDataTable { public new TransCommDataTable GetChanges() { return (TransCommDataTable)base.GetChanges(); } }
        public partial class TransAdvancedDataTable { public new TransAdvancedDataTable GetChanges() { return (TransAdvancedDataTable)base.GetChanges(); } }
        public partial class TransSOLProExtDataTable { public new TransSOLProExtDataTable GetChanges() { return (TransSOLProExtDataTable)base.GetChanges(); } }
        public partial class TransSOLProTxnsDataTable { public new TransSOLProTxnsDataTable GetChanges() { return (TransSOLProTxnsDataTable)base.GetChanges(); } }
    }
}
