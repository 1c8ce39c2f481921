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
            det.TableName = "1";
            det.AcceptChanges();
            SetReportRun runner = new SetReportRun(_IC.MainFrm);
            try
            {
                runner.ReleaseString = _ind.ExecutingAssemblyVersion;
                runner.GetHdrTable();
                runner.dtDet = det;
                runner.ReportTitle = "Excess Reversal Codes Report";
                runner.ReportFileName = _ind.Root + "\\excess_rev.rpt";
                runner.ReportOutPanel = _pnlOpt;
                runner.HDR1 = _IC.DMIGeneral.FileInfo.Count > 0 ? _IC.DMIGeneral.FileInfo[0].ClientName : "";
                runner.HDR2 = "Excess Reversal Codes Report";
                runner.HDR3 = "(Computed Through " + DataUtil.IntDateToDateTime(_runTo).ToShortDateString() + ")";
                runner.SetCopyRight = ReportCopyright.ExcessRevCodes;
                runner.RunReport();
            }
            finally
            {
                runner.Dispose();
            }
            return true;
        }
    }
}
