/*
 * Walks the transaction values of each selected module in TxnNo, ValCD order and lists those whose
 * trimmed current value differs from the trimmed original. Each listed value also shows the
 * transaction's reference number and code and the value code description.
 */
using System.Data;
using ReportingUtils;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Review of user edited processing information: lists the transaction values of the
    /// selected modules whose value differs from the value transcript processing found
    /// (OrigVal), with the value code description.
    /// </summary>
    public class AATReviewUserEditProcInfo : AATToolBase
    {
        public AATReviewUserEditProcInfo(IntNetCtrls IC) : base(IC) { }

        public bool RunTool()
        {
            DataTable det = NewReportTable("TxnNo", typeof(int), "refno", typeof(int), "TranCD", typeof(int), "ValCD", typeof(int),
                "valdesc", typeof(string), "origval", typeof(string), "curval", typeof(string));
            foreach (dsModule.ModuleRow m in SelectedModules())
            {
                // Without processing data the loop stops, and the listing still runs with its
                // empty-report row.
                if (_IC.DMIProc == null) break;
                foreach (dsProc.TranValRow v in _IC.DMIProc.TranVal.Select("ModNo=" + m.ModNo, "TxnNo, ValCD", DataViewRowState.CurrentRows))
                {
                    // Null and blank values both become "", and surrounding spaces are ignored, so
                    // a value is listed only when its content changed.
                    string orig = v.IsOrigValNull() ? "" : v.OrigVal.Trim();
                    string cur = v["sValue"] == System.DBNull.Value ? "" : v.sValue.Trim();
                    if (orig == cur) continue;
                    DataRow r = NewReportRow(det, m);
                    // Looked up in the full transcript; when the transaction is missing, refno and
                    // TranCD stay empty.
                    dsModule.TranscriptRow t = _IC.DMIModule.Transcript.FindByModNoTxnNo(m.ModNo, v.TxnNo);
                    r["TxnNo"] = v.TxnNo;
                    if (t != null) { r["refno"] = t.RefNo; r["TranCD"] = t.TranCD; }
                    r["ValCD"] = v.ValCD;
                    StaticINData.ValCodesRow vc = _ind.StaticINData.ValCodes.FindByValCD(v.ValCD);
                    // An unknown value code gives an empty description.
                    r["valdesc"] = vc != null ? vc.ValDesc : "";
                    r["origval"] = orig;
                    r["curval"] = cur;
                }
            }
            RunListing(det, "User Edited Processing Information", "useredited_procinfo", ReportCopyright.useredted_procinfo);
            return true;
        }
    }
}
