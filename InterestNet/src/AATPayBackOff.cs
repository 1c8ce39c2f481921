using System;
using System.Data;
using System.Linq;
using ReportingUtils;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Payment back-off tool: lists the payments and credits of the selected modules that were
    /// backed off by a reversing transaction (the reversal codes of the transaction code cancel
    /// table), with the reversal and the amount left standing.
    /// </summary>
    public class AATPayBackOff : AATToolBase
    {
        public AATPayBackOff(IntNetCtrls IC) : base(IC) { }

        /// <summary>
        /// Payments (negative amounts) whose codes have a reversal code.
        /// </summary>
        protected virtual bool IsOriginal(dsModule.TranscriptRow t)
        {
            return t.TxnAMT < 0 && t.TranCD < 800;
        }

        protected virtual string Title { get { return "Payment Back-Off Report"; } }
        protected virtual string Program { get { return "pay_backoff"; } }

        public bool RunTool()
        {
            DataTable det = NewReportTable("refno", typeof(int), "TranCD", typeof(int), "tcdesc", typeof(string), "TxnDT", typeof(DateTime),
                "TxnAMT", typeof(double), "revrefno", typeof(int), "revTranCD", typeof(int), "revdesc", typeof(string), "revTxnDT", typeof(DateTime),
                "revAMT", typeof(double), "netamt", typeof(double));
            foreach (dsModule.ModuleRow m in SelectedModules())
            {
                DataRow[] tr = Transcript(m.ModNo, "");
                foreach (dsModule.TranscriptRow t in tr.Cast<dsModule.TranscriptRow>().Where(IsOriginal))
                {
                    int[] revCodes = _ind.StaticINData.TranCanc.Select("TranCD=" + t.TranCD).Select(x => Convert.ToInt32(x["RevCD"])).ToArray();
                    if (revCodes.Length == 0) continue;
                    // A reversal backs off the transaction it names, or else one of the same
                    // amount on or after its date.
                    foreach (dsModule.TranscriptRow rv in tr.Cast<dsModule.TranscriptRow>().Where(x => revCodes.Contains(x.TranCD) &&
                        (x.CancelTxnNo == t.TxnNo || (x.CancelTxnNo == 0 && x.TxnDT >= t.TxnDT && DataUtil.CompareDoubles(-x.TxnAMT, t.TxnAMT)))))
                    {
                        DataRow r = NewReportRow(det, m);
                        r["refno"] = t.RefNo;
                        r["TranCD"] = t.TranCD;
                        r["tcdesc"] = TranDesc(t.TranCD);
                        r["TxnDT"] = DataUtil.IntDateToDateTime(t.TxnDT);
                        r["TxnAMT"] = t.TxnAMT;
                        r["revrefno"] = rv.RefNo;
                        r["revTranCD"] = rv.TranCD;
                        r["revdesc"] = TranDesc(rv.TranCD);
                        r["revTxnDT"] = DataUtil.IntDateToDateTime(rv.TxnDT);
                        r["revAMT"] = rv.TxnAMT;
                        r["netamt"] = Math.Round(t.TxnAMT + rv.TxnAMT, 2);
                    }
                }
            }
            RunListing(det, Title, Program, ReportCopyright.AccAnal2003);
            return true;
        }
    }
}
