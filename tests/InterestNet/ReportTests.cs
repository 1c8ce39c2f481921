using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using InterestNet;
using Xunit;
using static Tests.Shared;

namespace Tests
{
    /// <summary>
    /// The screens' reports from the program's start to PDF: the screen's output panel set to PDF, its
    /// report option run, the save dialog answered with a file name, and the PDF read back for the run's figures.
    /// </summary>
    public sealed partial class ReportTests : IDisposable
    {
        readonly PenaltyScreenTests _s = new PenaltyScreenTests();
        readonly string _dir = Path.Combine(Path.GetTempPath(), "INReports" + Guid.NewGuid().ToString("N").Substring(0, 8));

        public ReportTests() { Directory.CreateDirectory(_dir); }

        public void Dispose()
        {
            _s.Dispose();
            Directory.Delete(_dir, true);
        }

        IntNetCtrls IC => _s.IC;

        /// <summary>The output panel's PDF choice, as a click on it sets it.</summary>
        static Panel Pdf(Panel opt)
        {
            ((RadioButton)opt.Controls["rdoPDF"]).Checked = true;
            return opt;
        }

        /// <summary>Runs the report job, answering each save dialog with a new file of the folder; returns the text of each PDF.</summary>
        List<string> Export(Action run)
        {
            var files = new List<string>();
            var done = new HashSet<Form>();
            _s._answer.Stop();
            var t = new Timer { Interval = 100 };
            t.Tick += (o, e) =>
            {
                Form d = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && !done.Contains(f));
                if (d == null) return;
                Func<Control, IEnumerable<Control>> all = null;
                all = c => new[] { c }.Concat(c.Controls.Cast<Control>().SelectMany(k => all(k)));
                Button save = all(d).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Save");
                if (save == null) { _s._shown += d.Text + ": " + d.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(d) + "|"; d.DialogResult = DialogResult.OK; return; }
                done.Add(d);
                files.Add(Path.Combine(_dir, files.Count + ".pdf"));
                all(d).OfType<ComboBox>().First(b => b.GetType() == typeof(ComboBox) && b.DropDownStyle != ComboBoxStyle.DropDownList).Text = files.Last();
                d.BeginInvoke(save.PerformClick);
            };
            t.Start();
            try { run(); }
            finally { t.Dispose(); _s._answer.Start(); }
            return files.Select(f =>
            {
                using (var doc = UglyToad.PdfPig.PdfDocument.Open(f))
                    return string.Join("\n", doc.GetPages().Select(g => g.Text));
            }).ToList();
        }

        [Fact]
        public void FailureToFileReportExportsItsMonthsToPdf()
        {
            // The penalties computed and saved on the screen as the penalty screen test does; the Reports option exports both.
            _s.FailureToFileAndPay();
            Pdf(IC.ModOptionFTFP.pnlOpt);
            List<string> pdfs = Export(() => Call(_s._nav, "ModOptionFTFP_Clicked", "Reports", (int)ModuleOptionsCtrl.EnumModuleOptions.FTFP_Other));
            Assert.Equal("", _s._shown);
            Assert.Equal(2, pdfs.Count);
            // Failure to file: two months of 50 on 1,000, less 10 of failure to pay, 90 in all.
            Assert.Contains("rpt_penftfa1", pdfs[0]);
            Assert.Contains("| 1000 | 50 | 100 | 10 | 90 |", pdfs[0]);
            Assert.Contains("Month 2  (05/16/2019 - 06/15/2019)", pdfs[0]);
            // Failure to pay: 15, 3 and 5 of penalty over the spans, 23 suggested as TC 270.
            Assert.Contains("rpt_penftp", pdfs[1]);
            Assert.Contains("| 23 |  |  | 270 |", pdfs[1]);
        }

        static FarPoint.Win.Spread.CellClickEventArgs Row(FarPoint.Win.Spread.FpSpread grid, int repNo, int col) =>
            new FarPoint.Win.Spread.CellClickEventArgs(null, Enumerable.Range(0, grid.ActiveSheet.RowCount).First(r => Convert.ToInt32(grid.ActiveSheet.Cells[r, col].Value) == repNo), 1, 0, 0, MouseButtons.Left, false, false);

        /// <summary>Easy Interest with tax of 10,000 due 15 April 2023 and 4,000 paid 15 October entered, run to the end of 2024.</summary>
        EasyInterestTransCtrl EasyInterestRun()
        {
            _s.Menu("EasyInt");
            var trans = IC.EasyInterestTrans;
            foreach (var x in new[] { new object[] { 150, new DateTime(2023, 4, 15), 10000.0 }, new object[] { 670, new DateTime(2023, 10, 15), -4000.0 } })
            {
                var r = trans.Txns.NewEasyIntTranscriptRow();
                r.ModNo = trans.ModNo; r.TxnNo = r.RefNo = trans.Txns.Count + 1; r.TranCD = (int)x[0];
                r.TranCodeDesc = r.Comment = ""; r.ExclDesc = " "; r.ExclCode = 0; r.TxnDt = r.AdjDt = (DateTime)x[1]; r.TxnAMT = (double)x[2];
                trans.Txns.AddEasyIntTranscriptRow(r);
            }
            trans.RunToDate = 20241231;
            return trans;
        }

        [Fact]
        public void EasyInterestReportExportsItsInterestToPdf()
        {
            EasyInterestRun();
            var rep = IC.EasyInterestReports;
            Pdf(Field<Panel>(rep, "pnlOpt"));
            var grid = Field<FarPoint.Win.Spread.FpSpread>(rep, "lbReports");
            // The yearly interest report computes the run first, then exports its quarters.
            string pdf = Export(() => Call(rep, "lbReports_CellDoubleClick", grid, Row(grid, 490, 0))).Single();
            Assert.Equal("", _s._shown);
            // Its last quarter closes on the 6,000 unpaid and the 1,008.45 of interest (the figure the interest tests check daily).
            Assert.Contains("Rpt_0490", pdf);
            Assert.Contains("| 139.51 | 7008.45 |", pdf);
        }

        [Fact]
        public void NettingReportsExportTheMovesOfTheRunToPdf()
        {
            // One module owing 6,000 from 2023, one overpaid 8,000 from 15 Apr 2024, netted to the end of 2024.
            _s.AddModule(30, 2022, 12, 150, 20230415, 10000.0, 670, 20231015, -4000.0);
            int under = _s._modNo;
            _s.AddModule(30, 2023, 12, 806, 20240415, -8000.0);
            int version = InterestNetSingleton.IntNetAppObj.Instance.NVersion;
            try
            {
                // An edition whose netting licence covers every taxpayer (set in memory, as the licence is).
                InterestNetSingleton.IntNetAppObj.Instance.NVersion = 2;
                MultiModuleProcessingCtrl proc = NettedRun(_s._main, under, _s._modNo);
                ((Button)proc.Controls.Find("btnReports", true)[0]).PerformClick();
                var rep = IC.AnalyzeReports;
                var reports = Field<FarPoint.Win.Spread.FpSpread>(rep, "grdReports").ActiveSheet;
                for (int r = 0; r < reports.RowCount; r++)
                    reports.Cells[r, 0].Value = new[] { 220, 530 }.Contains(Convert.ToInt32(reports.Cells[r, 2].Value));
                var mods = Field<FarPoint.Win.Spread.FpSpread>(rep, "grdModules").ActiveSheet;
                for (int r = 0; r < mods.RowCount; r++)
                    mods.Cells[r, 0].Value = Convert.ToInt32(mods.Cells[r, 1].Value) == under;
                Pdf(Field<Panel>(rep, "pnlOpt"));
                List<string> pdfs = Export(() => Call(rep, "btnPrint_Click", null, EventArgs.Empty));
                Assert.Equal("", _s._shown);
                // The moves summary lists both legs of each equalization; the module's positions show its netted legs and balances.
                string moves = pdfs.Single(p => p.Contains("Rpt_0222")), positions = pdfs.Single(p => p.Contains("Rpt_0530"));
                Assert.Contains("| Equalization | Credit |", moves);
                Assert.Contains("Netting equalization: overpayment netted", moves);
                Assert.Contains("Netting equalization: underpayment netted", positions);
                // Netted against the overpayment from 15 April 2024, the last quarter's balance is below the 7,006.92 unnetted.
                var last = System.Text.RegularExpressions.Regex.Match(positions, @"\| Balance at Underpay Rate \| ([0-9.]+) \| 100224 \| 123124 \| 3 \|");
                Assert.True(last.Success, positions);
                Assert.InRange(double.Parse(last.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture), 6000, 7006.91);
            }
            finally
            {
                InterestNetSingleton.IntNetAppObj.Instance.NVersion = version;
            }
        }

        [Fact]
        public void NettingSourceReportBandsEachTaxpayersBenefit()
        {
            // A second taxpayer's module overpaid 400,000 from 15 Apr 2024 nets the first's 400,000 owed since 2023.
            _s.AddModule(30, 2022, 12, 150, 20230415, 500000.0, 670, 20231015, -100000.0);
            int under = _s._modNo;
            _s.AddModule(30, 2023, 12, 806, 20240415, -400000.0);
            IC.DMIModule.Module.FindByModNo(_s._modNo).IDNo = "98-7654321";
            DataSet ds = IC.DMIModule, g = IC.DMIGeneral;
            Assert.Equal(0, DataVdb.vdbDataLayer.SaveDataChanges(IC.CurrentDataFile.FilePath, ref ds, ref g));
            int version = InterestNetSingleton.IntNetAppObj.Instance.NVersion;
            try
            {
                // An edition licensing netting per taxpayer, neither taxpayer licensed: the benefit panel offers the source report.
                InterestNetSingleton.IntNetAppObj.Instance.NVersion = 1;
                NettedRun(_s._main, under, _s._modNo);
                Assert.True(IC.AnalResultsNetBen.EnableNettingSource);
                Pdf(Field<Panel>(IC.AnalResultsNetBen, "pnlOpt"));
                string pdf = Export(() => Call(IC.AnalResultsNetBen, "btmSourceReport_Click", null, EventArgs.Empty)).Single();
                Assert.Equal("", _s._shown);
                // The move saves 1% a year on 400,000 for 260 days, 2,000 to 5,000: both taxpayers marked in the second band.
                Assert.Contains("rpt_nettest", pdf);
                Assert.Contains("123-45-6789 |   | X |   |", pdf);
                Assert.Contains("98-7654321 |   | X |   |", pdf);
            }
            finally
            {
                InterestNetSingleton.IntNetAppObj.Instance.NVersion = version;
            }
        }

        [Fact]
        public void CreditElectReportOfAModuleWhoseCreditsWereAllAddedSaysThereAreNone()
        {
            // A 2019 Form 1120 and the next year's; its one credit elect transfer was added by the user.
            _s.AddModule(2, 2020, 12, 150, 20210415, 1000.0);
            _s.AddModule(2, 2019, 12, 150, 20200415, 5000.0, 836, 20200415, -2000.0);
            IC.DMIModule.Transcript.Single(t => t.ModNo == _s._modNo && t.TranCD == 836).Added = 1;
            using (var prep = new PrepCreditElectTrans(IC) { ModNo = _s._modNo, JurCD = 1, RepNo = 5030 })
                Assert.False(prep.PrepartData());
            Assert.Equal("No Data: There are no credit elect transfers in the selected module.|", _s._shown);
        }
    }
}
