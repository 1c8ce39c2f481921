/*
 * Groups the included transactions of each selected module by DataSrce and writes one listing row
 * per source, in ascending source order. A module with no included transactions gets a single
 * placeholder row instead.
 */
using System.Collections.Generic;
using System.Data;
using ReportingUtils;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Data source use tool: for each selected module the number and net amount of its
    /// transactions by source (0 entered by the user, 1 from transcript processing), and the
    /// transactions the user added.
    /// </summary>
    public class AATScrUse : AATToolBase
    {
        public AATScrUse(IntNetCtrls IC, List<int> modules) : base(IC)
        {
            // Set through the property, so a null list becomes an empty one and the listing has no
            // module rows.
            ModuleList = modules;
        }

        public bool RunTool()
        {
            DataTable det = NewReportTable("datasrc", typeof(int), "srcdesc", typeof(string), "txncnt", typeof(int),
                "addedcnt", typeof(int), "netamt", typeof(double));
            foreach (dsModule.ModuleRow m in SelectedModules())
            {
                // Per source, the array holds [0] the transaction count, [1] the count of added
                // transactions and [2] the summed amount; counts are kept as doubles and cast back
                // when written.
                SortedDictionary<int, double[]> bySource = new SortedDictionary<int, double[]>();
                foreach (dsModule.TranscriptRow t in Transcript(m.ModNo, ""))
                {
                    double[] s;
                    if (!bySource.TryGetValue(t.DataSrce, out s))
                        bySource[t.DataSrce] = s = new double[3];
                    s[0]++;
                    if (t.Added != 0) s[1]++;
                    s[2] += t.TxnAMT;
                }
                if (bySource.Count == 0)
                {
                    DataRow r0 = NewReportRow(det, m);
                    r0["srcdesc"] = "<< No Transactions >>";
                    continue;
                }
                foreach (KeyValuePair<int, double[]> s in bySource)
                {
                    DataRow r = NewReportRow(det, m);
                    r["datasrc"] = s.Key;
                    // Sources other than 0 and 1 are shown by number, e.g. source 3 as "Source 3".
                    r["srcdesc"] = s.Key == 0 ? "User Entered" : (s.Key == 1 ? "Transcript Processing" : "Source " + s.Key);
                    r["txncnt"] = (int)s.Value[0];
                    r["addedcnt"] = (int)s.Value[1];
                    // Rounded to cents only after summing all of the source's amounts.
                    r["netamt"] = System.Math.Round(s.Value[2], 2);
                }
            }
            RunListing(det, "Data Source Use Report", "src_use", ReportCopyright.AccAnal2003);
            return true;
        }
    }
}
