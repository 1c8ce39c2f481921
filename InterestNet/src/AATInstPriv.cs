using System.Data;
using ReportingUtils;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Installment privilege tool: lists the installment agreement transactions of the
    /// selected modules (TC 971/972 and the user fees and payments made under the agreement), so
    /// the periods where the lower failure to pay rate applies can be reviewed.
    /// </summary>
    public class AATInstPriv : AATToolBase
    {
        private static readonly int[] InstCodes = { 360, 361, 670, 971, 972 };

        public AATInstPriv(IntNetCtrls IC) : base(IC) { }

        public bool RunTool()
        {
            DataTable det = NewReportTable("refno", typeof(int), "TranCD", typeof(int), "tcdesc", typeof(string),
                "TxnDT", typeof(System.DateTime), "TxnAMT", typeof(double));
            foreach (dsModule.ModuleRow m in SelectedModules())
            {
                DataRow[] rows = Transcript(m.ModNo, "TranCD in (" + string.Join(",", InstCodes) + ")");
                if (rows.Length == 0)
                {
                    DataRow r0 = NewReportRow(det, m);
                    r0["tcdesc"] = "<< No Installment Agreement Transactions >>";
                    continue;
                }
                foreach (dsModule.TranscriptRow t in rows)
                {
                    DataRow r = NewReportRow(det, m);
                    r["refno"] = t.RefNo;
                    r["TranCD"] = t.TranCD;
                    r["tcdesc"] = TranDesc(t.TranCD);
                    r["TxnDT"] = DataUtil.IntDateToDateTime(t.TxnDT);
                    r["TxnAMT"] = t.TxnAMT;
                }
            }
            RunListing(det, "Installment Privilege Report", "inst_priv", ReportCopyright.AccAnal2003);
            return true;
        }
    }
}
