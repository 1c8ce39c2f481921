/*
 * Builds one listing row per selected module from its module row, the status table and its
 * included transactions, then runs the module summary report.
 */
using System;
using System.Data;
using ReportingUtils;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Module summary tool: one line per selected module with its status, interest settings,
    /// transaction counts and the tax, payment and net totals of its included transactions.
    /// </summary>
    public class AATModSum : AATToolBase
    {
        public AATModSum(IntNetCtrls IC) : base(IC) { }

        public bool RunTool()
        {
            DataTable det = NewReportTable("status", typeof(string), "gatt", typeof(string), "lcu", typeof(string),
                "txncnt", typeof(int), "exclcnt", typeof(int), "debits", typeof(double), "credits", typeof(double),
                "netbal", typeof(double), "lastrun", typeof(DateTime));
            foreach (dsModule.ModuleRow m in SelectedModules())
            {
                DataRow r = NewReportRow(det, m);
                StaticINData.ModStatusRow st = _ind.StaticINData.ModStatus.FindByModStat(m.ModStatus);
                // A TxnSOL of 1 overrides the status code, and an unknown status code gives an
                // empty status.
                r["status"] = m.TxnSOL == 1 ? _ind.TxnSOLDesc : (st != null ? st.StatDesc : "");
                r["gatt"] = m.GattOn == 1 ? "GATT ON" : "GATT OFF";
                r["lcu"] = m.HotOn == 1 ? "LCU ON" : "LCU OFF";
                double deb = 0, cred = 0;
                int cnt = 0;
                foreach (dsModule.TranscriptRow t in Transcript(m.ModNo, ""))
                {
                    cnt++;
                    // Zero amounts count as debits, and credits accumulate as negatives, so netbal
                    // is their sum, e.g. 150.25 + (-50.10) = 100.15.
                    if (t.TxnAMT >= 0) deb += t.TxnAMT; else cred += t.TxnAMT;
                }
                r["txncnt"] = cnt;
                // Queries the whole transcript, because Transcript() returns only included rows;
                // txncnt and exclcnt together cover the module.
                r["exclcnt"] = _IC.DMIModule.Transcript.Select("ModNo=" + m.ModNo + " and Excluded<>0").Length;
                r["debits"] = Math.Round(deb, 2);
                r["credits"] = Math.Round(cred, 2);
                r["netbal"] = Math.Round(deb + cred, 2);
                // A zero last run date leaves the cell empty.
                if (m.LastRunDT > 0) r["lastrun"] = DataUtil.IntDateToDateTime(m.LastRunDT);
            }
            RunListing(det, "Module Summary Report", "mod_sum", ReportCopyright.ModSum);
            return true;
        }
    }
}
