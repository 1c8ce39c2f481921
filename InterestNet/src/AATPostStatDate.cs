using System;
using System.Data;
using System.Linq;
using ReportingUtils;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Posts the assessment statute expiration date (ASED) of the selected modules: three years
    /// after the later of the return due date and the date the return was received (TC 150), or
    /// the extended date of a TC 560 (value codes 5039 / 6023) when that is later. Only the final
    /// run writes the dates; both runs list old and new dates. Returns true when a module changed.
    /// </summary>
    public class AATPostStatDate : AATToolBase
    {
        private int _reviewNo;

        public AATPostStatDate(IntNetCtrls IC) : base(IC) { }

        public int ReviewNo { get { return _reviewNo; } set { _reviewNo = value; } }

        private int ExtendedASED(int modNo)
        {
            if (_IC.DMIProc == null)
                return 0;
            int best = 0;
            foreach (dsModule.TranscriptRow t in Transcript(modNo, "TranCD=560"))
            {
                DataRow[] v = _IC.DMIProc.TranVal.Select("ModNo=" + modNo + " and TxnNo=" + t.TxnNo + " and ValCD in (5039,6023)");
                string s = v.Length > 0 ? v[0]["sValue"].ToString().Trim() : "";
                int d;
                if (s.Length == 8 && int.TryParse(s, out d) && d > best)
                    best = d;
            }
            return best;
        }

        public bool RunTool()
        {
            bool changed = false;
            bool post = _run == RunColumn.RunFinal;
            DataTable det = NewReportTable("rdd", typeof(DateTime), "received", typeof(DateTime), "oldased", typeof(DateTime),
                "newased", typeof(DateTime), "source", typeof(string), "posted", typeof(string));
            foreach (dsModule.ModuleRow m in SelectedModules())
            {
                int rdd = DataUtil.GetModuleRDD(_IC, m.ModNo);
                int received = Transcript(m.ModNo, "TranCD=150").Cast<dsModule.TranscriptRow>().Select(t => t.TxnDT).DefaultIfEmpty(0).Max();
                int basis = Math.Max(rdd, received);
                int ased = basis > 0 ? DataUtil.DateTimeToIntDate(DataUtil.IntDateToDateTime(basis).AddYears(3)) : 0;
                string source = "3 years after " + (received > rdd ? "return received" : "return due date");
                int ext = ExtendedASED(m.ModNo);
                if (ext > ased)
                {
                    ased = ext;
                    source = "TC 560 extension";
                }
                DataRow r = NewReportRow(det, m);
                if (rdd > 0) r["rdd"] = DataUtil.IntDateToDateTime(rdd);
                if (received > 0) r["received"] = DataUtil.IntDateToDateTime(received);
                if (m.ASED > 0) r["oldased"] = DataUtil.IntDateToDateTime(m.ASED);
                if (ased > 0) r["newased"] = DataUtil.IntDateToDateTime(ased);
                r["source"] = source;
                bool differs = ased > 0 && m.ASED != ased;
                if (post && differs)
                {
                    m.ASED = ased;
                    m.AAReviewDT = DataUtil.DateTimeToIntDate(DateTime.Today);
                    changed = true;
                }
                r["posted"] = differs ? (post ? "Posted" : "To be posted") : "Unchanged";
            }
            RunListing(det, "Statute Date Posting" + (_reviewNo > 0 ? " - Review " + _reviewNo : ""), "post_statdate", ReportCopyright.AccAnal2003);
            return changed;
        }
    }
}
