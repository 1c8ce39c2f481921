using System;
using System.Collections.Generic;
using System.Data;
using ReportingUtils;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// LCU tool: for each selected module the large corporate underpayment settings (on, date,
    /// threshold amount, method, reset) next to the module's included balance, flagging modules
    /// whose balance reaches the threshold while LCU is off, or stays under it while LCU is on.
    /// </summary>
    public class AATLCURep : AATToolBase
    {
        public AATLCURep(IntNetCtrls IC, List<int> modules) : base(IC)
        {
            ModuleList = modules;
        }

        public bool RunTool()
        {
            DataTable det = NewReportTable("lcuon", typeof(string), "lcudate", typeof(DateTime), "lcuamount", typeof(double),
                "lcumeth", typeof(int), "lcureset", typeof(string), "balance", typeof(double), "review", typeof(string));
            foreach (dsModule.ModuleRow m in SelectedModules())
            {
                DataRow r = NewReportRow(det, m);
                double bal = 0;
                foreach (dsModule.TranscriptRow t in Transcript(m.ModNo, "")) bal += t.TxnAMT;
                bal = Math.Round(bal, 2);
                r["lcuon"] = m.HotOn == 1 ? "LCU ON" : "LCU OFF";
                if (m.HotDT > 0) r["lcudate"] = DataUtil.IntDateToDateTime(m.HotDT);
                r["lcuamount"] = m.HotAmount;
                r["lcumeth"] = m.HotMeth;
                r["lcureset"] = m.ResetHot == 1 ? "Yes" : "No";
                r["balance"] = bal;
                if (m.HotOn != 1 && m.HotAmount > 0 && bal >= m.HotAmount)
                    r["review"] = "Balance reaches the LCU threshold; LCU should be on";
                else if (m.HotOn == 1 && bal < m.HotAmount)
                    r["review"] = "Balance is under the LCU threshold; LCU should be off";
                else
                    r["review"] = "";
            }
            RunListing(det, "LCU Review Report", "lcu_rep", ReportCopyright.AccAnal2003);
            return true;
        }
    }
}
