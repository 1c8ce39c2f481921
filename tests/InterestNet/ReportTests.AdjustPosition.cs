using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using InterestNet;
using Xunit;
using static Tests.Shared;

namespace Tests
{
    /// <summary>
    /// The adjustments/positions (530) report of Easy Interest, the single module's reports after its
    /// Process (activity, adjustments/positions, revised computation, dropped transactions with
    /// comments) and the multi-module informational reports before a run, exported to PDF.
    /// </summary>
    public sealed partial class ReportTests
    {
        [Fact]
        public void EasyInterestAdjustmentsReportListsTheBalanceOfEachRatePeriod()
        {
            // Tax of 10,000 due 15 April 2023, 4,000 paid 15 October, run to the end of 2024, processed on the screen.
            EasyInterestRun().btnProcess_Click(null, null);
            var rep = IC.EasyInterestReports;
            Pdf(Field<Panel>(rep, "pnlOpt"));
            var grid = Field<FarPoint.Win.Spread.FpSpread>(rep, "lbReports");
            string pdf = Export(() => Call(rep, "lbReports_CellDoubleClick", grid, Row(grid, 530, 0))).Single();
            Assert.Equal("", _s._shown);
            Assert.Contains("Rpt_0530", pdf);
            // The balance bearing interest at the underpayment rate from 16 April 2023, and in the last quarter of 2024.
            Assert.Contains("| Balance at Underpay Rate | 10144.86 | 41623 | 63023 | 3 | 1 |", pdf);
            Assert.Contains("| Balance at Underpay Rate | 7006.92 | 100224 | 123124 | 3 | 8 |", pdf);
        }

        [Fact]
        public void SingleModuleReportsShowTheRun()
        {
            _s.AddModule(30, 2022, 12, 150, 20230415, 10000.0, 670, 20231015, -4000.0);
            _s.Menu("SingleMod");
            IC.ModuleSelection.SelectedModNo = _s._modNo;
            IC.ModuleSelection.SelectModule();
            IC.SingleModule.RunToDate = 20241231;
            ((Button)IC.SingleModule.Controls.Find("btnProcess", true)[0]).PerformClick();
            double interest = double.Parse(IC.SingleModule.txtComputedDefInt.Text, System.Globalization.NumberStyles.Any);
            Call(_s._nav, "ModuleOptions_Clicked", "REPORTS", 2);
            Pdf(IC.ReportSelection.pnlOpt);
            var grid = Field<FarPoint.Win.Spread.FpSpread>(IC.ReportSelection, "grdReports");
            string adj = Export(() => Call(IC.ReportSelection, "grdReports_CellDoubleClick", grid, Row(grid, 530, 0))).Single();
            File.Delete(Path.Combine(_dir, "0.pdf"));
            string rev = Export(() => Call(IC.ReportSelection, "grdReports_CellDoubleClick", grid, Row(grid, 510, 0))).Single();
            File.Delete(Path.Combine(_dir, "0.pdf"));
            string act = Export(() => Call(IC.ReportSelection, "grdReports_CellDoubleClick", grid, Row(grid, 490, 0))).Single();
            File.Delete(Path.Combine(_dir, "0.pdf"));
            // The dropped-transaction report's Comments box checked makes it report 2006.
            grid.ActiveSheet.Cells[Row(grid, 2002, 0).Row, 3].Value = true;
            string incl = Export(() => Call(IC.ReportSelection, "grdReports_CellDoubleClick", grid, Row(grid, 2002, 0))).Single();
            Assert.Equal("", _s._shown);
            Assert.Contains("Included/Excluded Transcripts", incl);
            Assert.Contains("| 670 | 10/15/2023 00:00:00 | -4000 |", incl);
            Assert.Contains("Rpt_0490", act);
            Assert.Contains("| " + Math.Round(6000 + interest, 2) + " |", act);
            Assert.Contains("| Balance at Underpay Rate | 7006.92 | 100224 | 123124 | 3 | 8 |", adj);
            // The last quarter's stretch of the module's balance: 139.51 of interest closing on 7,008.45.
            Assert.Contains("| 1000 | Tax and interest | 6868.94 | 1.53 | 7006.92 | 139.51 | 7008.45 |", rev);
        }

        [Fact]
        public void MultiModuleReportsBeforeARunOfferTheTranscriptStatusAndModuleComments()
        {
            _s.AddModule(30, 2022, 12, 150, 20230415, 10000.0, 670, 20231015, -4000.0);
            _s.Menu("MultMod");
            Call(_s._nav, "MultiModuleSelection_UpdateMods", new List<int> { _s._modNo });
            // The screen's Reports with nothing computed: the informational reports only.
            Call(_s._nav, "MultiModuleProcessing_RunReports", false);
            var rep = IC.AnalyzeReports;
            Pdf(Field<Panel>(rep, "pnlOpt"));
            FarPoint.Win.Spread.SheetView reports = Field<FarPoint.Win.Spread.FpSpread>(rep, "grdReports").ActiveSheet;
            Assert.Equal(new[] { "1001 Transcript Status", "2010 Module Comments" }, Enumerable.Range(0, reports.RowCount).Select(r => reports.Cells[r, 2].Value + " " + reports.Cells[r, 1].Value));
            reports.Cells[0, 0].Value = true;
            string pdf = Export(() => Call(rep, "btnPrint_Click", null, EventArgs.Empty)).Single();
            Assert.Equal("", _s._shown);
            Assert.Contains("Rpt_1001", pdf);
            Assert.Contains("| 123-45-6789 - JOHN Q TAXPAYER | 2022/12 |", pdf);
        }
    }
}
