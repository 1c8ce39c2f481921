/*
 * Each module from SelectedModules is first computed by its own ComputeResults as a single-module
 * analysis up to _runTo, using the run method of the module's jurisdiction. Only when Success is
 * zero are the reports built, each with a fresh SetReportRun whose header row and detail table
 * come from GetReportDataUtil for that module and report number. Modules that fail and reports
 * without data both leave the printed count unchanged, and that count decides the return value.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Prints, for every selected module, the single module reports 490 (yearly interest and
    /// penalty), 510 (interest and penalty) and 530 (totals) to PDF: the module is computed
    /// through RunTo first, then each report is built from that run. Modules that fail to compute
    /// are skipped and counted in a closing message.
    /// </summary>
    public class AAT490n510n530PDF : AATToolBase
    {
        /// <summary>
        /// The order of this array is the order in which each module's reports are printed.
        /// </summary>
        private static readonly int[] Reports = { 490, 510, 530 };

        public AAT490n510n530PDF(IntNetCtrls IC) : base(IC) { }

        public bool RunTool()
        {
            int failed = 0, printed = 0;
            foreach (dsModule.ModuleRow m in SelectedModules())
            {
                using (ComputeResults comp = new ComputeResults(_IC, _IC.DMIModule, _ind.StaticINData, _ind.JurInt, _ind.CustInt))
                {
                    comp.ModNo = m.ModNo;
                    comp.CalcType = CalcTypes.SingleModAnal;
                    comp.ClientNumber = _IC.CurrentFileID;
                    comp.ProgressBarOn = false;
                    comp.RunMethId = _ind.JurInt.JurisDef.FindByJurCD(m.JurCD).RMNo;
                    comp.RunToDate = _runTo;
                    comp.JurisdictionCode = m.JurCD;
                    ArrayList err = null;
                    // Only comp.Success decides whether the module's reports are built, and the
                    // continue leaves the using block, so comp is disposed before the next module
                    // starts.
                    comp.RunComps(ref err, false);
                    if (comp.Success != 0)
                    {
                        failed++;
                        continue;
                    }
                }
                // The reports are built after comp is disposed, from the data GetReportDataUtil
                // fetches for this module number.
                foreach (int rep in Reports)
                {
                    SetReportRun srr = new SetReportRun(_IC.MainFrm);
                    try
                    {
                        srr.ReleaseString = _ind.ExecutingAssemblyVersion;
                        srr.GetHdrTable();
                        AnalyzeReportsData.HdrRow hdr = (AnalyzeReportsData.HdrRow)srr.dtHdr.Rows[0];
                        using (GetReportDataUtil grd = new GetReportDataUtil(ReportRequester.AccountAnalysis, _IC))
                        {
                            grd.Caller = _IC.AccountAnalysis;
                            grd.RptFlds = hdr;
                            grd.RepNo = rep;
                            grd.ModNo = m.ModNo;
                            grd.PrintParams = true;
                            grd.JurCD = m.JurCD;
                            grd.SelJur = _ind.JurInt.JurisDef.FindByJurCD(m.JurCD).sDesc;
                            srr.dtDet = grd.GetData();
                            // This continue also runs the finally block, so srr is disposed and
                            // printed is not counted for a report without data.
                            if (srr.dtDet == null)
                                continue;
                            StaticINData.ReportListRow rl = _ind.StaticINData.ReportList.FindByRepRec(rep);
                            // When ReportList has no row for this report, the title falls back to
                            // text such as "Report 510".
                            srr.ReportTitle = rl != null ? rl.RepName : "Report " + rep;
                            srr.ReportFileName = _ind.Root + "\\" + grd.SetReportName(rep);
                        }
                        srr.ReportOutPanel = _pnlOpt;
                        // For example, IDNo "123456789 ", TaxYear 2019, TaxMonth 3, ModNo 4 and
                        // report 510 give "123456789_201903_4_510.pdf".
                        srr.PDFFileName = m.IDNo.Trim() + "_" + m.TaxYear + m.TaxMonth.ToString().PadLeft(2, '0') + "_" + m.ModNo + "_" + rep + ".pdf";
                        srr.SetCopyRight = rep == 490 ? ReportingUtils.ReportCopyright.RC_ForFun : ReportingUtils.ReportCopyright.RC_SingleModInterest;
                        srr.RunReport();
                        printed++;
                    }
                    finally
                    {
                        srr.Dispose();
                    }
                }
            }
            if (failed > 0)
                DMICustomMessageBox.DMIMessageBox.Show(_IC.MainFrm, failed + " module(s) could not be computed, so their reports were not printed.",
                    "Reports 490, 510 and 530", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // This returns false when every module failed or no report returned data, even after
            // the message above is shown.
            return printed > 0;
        }
    }
}
