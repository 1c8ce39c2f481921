using System;
using System.Data;
using ReportingUtils;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Old / new GATT tool: the GATT settings of the selected modules with the method in use
    /// (retain character = new, do not retain character = old) and the overpayments after the
    /// GATT date that the choice of method affects.
    /// </summary>
    public class AATOldNewGATT : AATToolBase
    {
        public AATOldNewGATT(IntNetCtrls IC) : base(IC) { }

        public bool RunTool()
        {
            DataTable det = NewReportTable("gatton", typeof(string), "gattdate", typeof(DateTime), "gattamount", typeof(double),
                "gattmeth", typeof(string), "ovrcount", typeof(int), "ovramount", typeof(double));
            string[] meths = { "", "Retain Character (New)", "Do Not Retain Character (Old)", "Super GATT" };
            foreach (dsModule.ModuleRow m in SelectedModules())
            {
                DataRow r = NewReportRow(det, m);
                r["gatton"] = m.GattOn == 1 ? "GATT ON" : "GATT OFF";
                if (m.GattDT > 0) r["gattdate"] = DataUtil.IntDateToDateTime(m.GattDT);
                r["gattamount"] = m.GattAmount;
                r["gattmeth"] = m.GattMeth >= 0 && m.GattMeth < meths.Length ? meths[m.GattMeth] : m.GattMeth.ToString();
                int cnt = 0;
                double amt = 0;
                foreach (dsModule.TranscriptRow t in Transcript(m.ModNo, "TxnAMT < 0 and TxnDT >= " + m.GattDT))
                {
                    cnt++;
                    amt += t.TxnAMT;
                }
                r["ovrcount"] = cnt;
                r["ovramount"] = Math.Round(amt, 2);
            }
            RunListing(det, "Old / New GATT Report", "oldnew_gatt", ReportCopyright.GattAnal2007);
            return true;
        }
    }
}
