/*
 * Sums the included transaction amounts of each selected module and lists the modules whose
 * rounded absolute balance reaches the threshold read from the system defaults. A single count
 * line for the remaining modules ends the listing before it runs.
 */
using System;
using System.Data;
using ReportingUtils;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Module screening tool: lists the selected modules whose included balance reaches the
    /// screening threshold amount of the review parameters (Threshold Amount, code 1000), with
    /// the modules under it counted in a last line.
    /// </summary>
    public class AATModScreen : AATToolBase
    {
        public AATModScreen(IntNetCtrls IC) : base(IC) { }

        public bool RunTool()
        {
            // With no system defaults or no threshold parameter, the threshold stays 0, so every
            // module is listed.
            double threshold = 0;
            if (_systemDefaults != null)
            {
                AccAnalData.SystemDefaultsRow p = _systemDefaults.FindByParameter((int)SysDefParams.ScreenAmt1);
                if (p != null) threshold = p.FloatValue;
            }
            DataTable det = NewReportTable("balance", typeof(double), "threshold", typeof(double), "selected", typeof(string));
            int under = 0;
            foreach (dsModule.ModuleRow m in SelectedModules())
            {
                double bal = 0;
                foreach (dsModule.TranscriptRow t in Transcript(m.ModNo, "")) bal += t.TxnAMT;
                bal = Math.Round(bal, 2);
                // The balance is compared by size, so a balance of -2,500.00 meets a 1,000.00
                // threshold; rounding first means 999.996 becomes 1,000.00 and meets it too.
                if (Math.Abs(bal) < threshold)
                {
                    under++;
                    continue;
                }
                DataRow r = NewReportRow(det, m);
                r["balance"] = bal;
                r["threshold"] = threshold;
                r["selected"] = "Meets threshold";
            }
            if (under > 0)
            {
                // Added with NewRow rather than NewReportRow, so this line has ModNo 0 and empty
                // module columns.
                DataRow r = det.NewRow();
                r["ModNo"] = 0;
                r["threshold"] = threshold;
                r["selected"] = under + " module(s) under the threshold";
                det.Rows.Add(r);
            }
            RunListing(det, "Module Screening Report", "mod_screen", ReportCopyright.mod_screen);
            return true;
        }
    }
}
