using System;
using System.Data;
using ReportingUtils;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Form 870 waiver analysis: for each deficiency assessment (TC 300) the waiver date (its
    /// adjustment date) and the assessment date are compared; interest stops from 30 days after
    /// the waiver until the assessment when the assessment came later than that, and the days
    /// are listed.
    /// </summary>
    public class AATAnalyze870waiver : AATToolBase
    {
        public AATAnalyze870waiver(IntNetCtrls IC) : base(IC) { }

        public bool RunTool()
        {
            DataTable det = NewReportTable("refno", typeof(int), "TranCD", typeof(int), "waiverdt", typeof(DateTime),
                "assessdt", typeof(DateTime), "TxnAMT", typeof(double), "suspdays", typeof(int), "comment", typeof(string));
            foreach (dsModule.ModuleRow m in SelectedModules())
            {
                foreach (dsModule.TranscriptRow t in Transcript(m.ModNo, "TranCD in (300, 301)"))
                {
                    DataRow r = NewReportRow(det, m);
                    r["refno"] = t.RefNo;
                    r["TranCD"] = t.TranCD;
                    r["assessdt"] = DataUtil.IntDateToDateTime(t.TxnDT);
                    r["TxnAMT"] = t.TxnAMT;
                    if (t.AdjDT > 0 && t.AdjDT < t.TxnDT)
                    {
                        DateTime waiver = DataUtil.IntDateToDateTime(t.AdjDT);
                        int days = (DataUtil.IntDateToDateTime(t.TxnDT) - waiver.AddDays(30)).Days;
                        r["waiverdt"] = waiver;
                        r["suspdays"] = days > 0 ? days : 0;
                        r["comment"] = days > 0 ? "Assessed more than 30 days after the waiver" : "Assessed within 30 days of the waiver";
                    }
                    else
                    {
                        r["suspdays"] = 0;
                        r["comment"] = "No waiver date";
                    }
                }
            }
            RunListing(det, "Form 870 Waiver Analysis", "analyze_870_waivers", ReportCopyright.AccAnal2003);
            return true;
        }
    }
}
