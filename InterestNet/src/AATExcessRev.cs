/*
 * Gathers, module by module, the detail rows that a PrepExcessReversalCodes object prepares for
 * each selected module into one table, then hands that table to the shared report call. When no
 * module yields a row, it shows a message and returns false instead of running an empty report.
 */
using System.Data;
using ReportingUtils;

namespace InterestNet
{
    /// <summary>
    /// Excess reversal codes tool: lists, for the selected modules, the reversing transactions
    /// that have no matching original (the Excess Reversal Codes report data of each module).
    /// </summary>
    public class AATExcessRev : AATToolBase
    {
        public AATExcessRev(IntNetCtrls IC) : base(IC) { }

        public bool RunTool()
        {
            DataTable det = null;
            foreach (TypedDataSets.dsModule.ModuleRow m in SelectedModules())
            {
                using (PrepExcessReversalCodes prep = new PrepExcessReversalCodes(_IC))
                {
                    prep.ModNo = m.ModNo;
                    if (!prep.PrepartData() || prep.dtDet == null)
                        continue;
                    // The first module with data supplies the schema; the rows of later modules
                    // are imported into that clone.
                    if (det == null)
                        det = prep.dtDet.Clone();
                    foreach (DataRow r in prep.dtDet.Rows)
                        det.ImportRow(r);
                }
            }
            if (det == null || det.Rows.Count == 0)
            {
                DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, "No excess reversal codes were found in the selected modules.", "Excess Reversal Codes",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                return false;
            }
            // Named "1" like the tables NewReportTable builds; AcceptChanges turns the imported
            // rows into unchanged rows before the report reads them.
            det.TableName = "1";
            det.AcceptChanges();
            RunReport(det, "Excess Reversal Codes Report", "excess_rev", ReportCopyright.ExcessRevCodes);
            return true;
        }
    }
}
