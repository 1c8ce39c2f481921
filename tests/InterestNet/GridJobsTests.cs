using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataVdb;
using FarPoint.Win.Spread;
using InterestNet;
using InterestNetSingleton;
using TypedDataSets;
using Xunit;
using static Tests.Shared;

namespace Tests
{
    /// <summary>
    /// Jobs of the main program's grids, from its start on a client file: a date typed into a new
    /// line, Quick Calcs run sets, Compare Files, Schedule A and the penalty screens' lists.
    /// </summary>
    public class GridJobsTests
    {
        /// <summary>A new client file as a user has it after adding modules (tax type 2, 12/2020 and the years before) with two payments each.</summary>
        static string ClientFile(int modules)
        {
            string file = InterestNetStartTests.NewClientFile("GRID CLIENT");
            DataSet g = new dsGeneral(), m = new dsModule();
            Assert.Equal(0, vdbDataLayer.LoadVDBtoDS(g, file, "FileInfo"));
            Assert.Equal(0, vdbDataLayer.LoadVDBtoDS(m, file, "Module", "Transcript", "TIN"));
            var dm = (dsModule)m;
            if (dm.TIN.Select("IDNo = '12-3456789'").Length == 0) dm.TIN.AddTINRow("12-3456789", "ACME", 0);
            int made = dm.Module.Count;
            for (int n = made + 1; n <= made + modules; n++)
                Row(dm.Module, "ModNo", n, "IDNo", "12-3456789", "TaxType", 2, "TaxYear", 2020 - n + 1, "TaxMonth", 12, "JurCD", 1, "IntNo", 1001, "ViewSel", true);
            foreach (dsModule.ModuleRow mod in dm.Module)
            {
                Row(dm.Transcript, "ModNo", mod.ModNo, "TxnNo", 900, "RefNo", 900, "TranCD", 5010, "TxnDT", 20210601, "TxnAMT", -400.0);
                Row(dm.Transcript, "ModNo", mod.ModNo, "TxnNo", 901, "RefNo", 910, "TranCD", 5010, "TxnDT", 20210701, "TxnAMT", -100.0);
            }
            foreach (DataRow t in dm.Transcript.Select("TxnDT = 0"))   // the new file's first line, dated as a user dates it
                t["TxnDT"] = 20210415;
            Assert.Equal(0, vdbDataLayer.SaveDataChanges(file, ref m, ref g));
            return file;
        }

        /// <summary>The main window on the client file, the menu and what its message boxes said (each answered OK).</summary>
        static Mainform2 Start(int modules, out string file, out Func<string, bool> menu, out List<string> shown)
        {
            new InterestNetStartTests();
            var seen = shown = new List<string>();
            var answer = new Timer { Interval = 100 };
            answer.Tick += (s, e) =>
            {
                foreach (Form d in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !(f is ProductLicensingForms.ProductLicensingForm)).ToList())
                {
                    seen.Add(d.Text + ": " + d.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(d));
                    d.DialogResult = DialogResult.OK;
                }
            };
            answer.Start();
            Mainform2 main = InterestNetStartTests.NewMain();
            main.Show();
            string path = file = ClientFile(modules);
            main.OpenFile(ref path);
            // The licence in memory is current, as a paying user's is, until the window goes.
            int expiry = IntNetAppObj.Instance.DateExpiration;
            IntNetAppObj.Instance.DateExpiration = (DateTime.Today.Year + 1) * 10000 + 1231;
            // The program's own error handler, as its start joins it: an error shows its dialog, which is answered.
            var onError = ErrorHandler(typeof(Mainform2).Assembly.GetType("InterestNet.Program"));
            Application.ThreadException += onError;
            main.Disposed += (s, e) => { answer.Dispose(); IntNetAppObj.Instance.DateExpiration = expiry; Application.ThreadException -= onError; };
            menu = item => Menu(main, item);
            return main;
        }

        /// <summary>A left click on a cell of the grid, as the mouse gives it.</summary>
        static void Click(FpSpread grid, int row, int col)
        {
            Rectangle r = (Rectangle)grid.GetType().GetMethod("CellRect", Any).Invoke(grid, new object[] { row, col });
            var at = new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
            Call(grid, "OnMouseDown", at);
            Call(grid, "OnMouseUp", at);
            Call(grid, "OnClick", at);
            Application.DoEvents();
        }

        [Fact]
        public void ADateTypedIntoANewSingleModuleLineIsTaken()
        {
            string file; Func<string, bool> menu; List<string> shown;
            using (Mainform2 main = Start(1, out file, out menu, out shown))
            {
                Assert.True(menu("SingleMod"));
                SingleModuleCtrl module = main.IC.SingleModule;
                Field<Button>(module, "btnTransAddLine").PerformClick();
                FpSpread grid = Field<FpSpread>(module, "GridTrans");
                int row = grid.ActiveSheet.ActiveRowIndex;
                // The date typed into the date cell of the new line, then Enter.
                grid.ActiveSheet.SetActiveCell(row, 5);
                grid.StartCellEditing();
                grid.EditingControl.Text = "03/15/21";
                grid.StopCellEditing();
                Assert.Equal(new DateTime(2021, 3, 15), grid.ActiveSheet.Cells[row, 5].Value);
                Assert.True(module.DataChanged);
                Assert.Empty(shown);
            }
            File.Delete(file);
        }

        [Fact]
        public void ADateTypedIntoANewEasyInterestLineIsTaken()
        {
            string file; Func<string, bool> menu; List<string> shown;
            using (Mainform2 main = Start(1, out file, out menu, out shown))
            {
                Assert.True(menu("EasyInt"));
                EasyInterestTransCtrl trans = main.IC.EasyInterestTrans;
                Field<Button>(trans, "btnAddLine").PerformClick();
                FpSpread grid = Field<FpSpread>(trans, "sprdTrans");
                int row = grid.ActiveSheet.RowCount - 1;
                // The date typed into the new event's date cell (column 6), then Enter.
                grid.ActiveSheet.SetActiveCell(row, 6);
                grid.StartCellEditing();
                grid.EditingControl.Text = "03/15/21";
                grid.StopCellEditing();
                Assert.Equal(new DateTime(2021, 3, 15), grid.ActiveSheet.Cells[row, 6].Value);
                Assert.Empty(shown);
            }
            File.Delete(file);
        }

        [Fact]
        public void QuickCalcsRunSetsAreFilledAndCopied()
        {
            string file; Func<string, bool> menu; List<string> shown;
            using (Mainform2 main = Start(1, out file, out menu, out shown))
            {
                Assert.True(menu("SingleMod"));
                main.IC.ModuleOptions.AfterValidateClick(main.IC.ModuleOptions.pnlModTranOptions.Controls["linkLblQuickCalcs"]);
                QuickCalcCtrl qc = main.IC.QuickCalc;
                FpSpread avail = Field<FpSpread>(qc, "GridQCTrans"), set = Field<FpSpread>(qc, "GridTrans");
                int all = avail.ActiveSheet.RowCount;
                // One transaction is picked and added to the run set, then the rest.
                Click(avail, 0, 2);
                Field<Button>(qc, "btnAdd").PerformClick();
                Assert.Equal(1, set.ActiveSheet.RowCount);
                Field<Button>(qc, "btnAddAll").PerformClick();
                Assert.Equal(all, set.ActiveSheet.RowCount);
                // Saved, then copied with a cleared amount and under the description the module's set already has:
                // both refused, and the copy cancelled.
                Field<Button>(qc, "btnTransSave").PerformClick();
                int sets = qc.QuickCalcHdr.Count;
                Field<Button>(qc, "btnCopy").PerformClick();
                Field<RadioButton>(main.IC.QCRunSetEdit, "rbOvrrdModSet").Checked = true;
                Field<Control>(main.IC.QCRunSetEdit, "ntbGATTAmt").Text = "";
                Field<Button>(main.IC.QCRunSetEdit, "btnSave").PerformClick();
                Field<Control>(main.IC.QCRunSetEdit, "ntbGATTAmt").Text = "0";
                Field<TextBox>(main.IC.QCRunSetEdit, "txtDesc").Text = qc.QuickCalcHdr[0].RunSetDesc;
                Field<Button>(main.IC.QCRunSetEdit, "btnSave").PerformClick();
                Field<Button>(main.IC.QCRunSetEdit, "btnCancel").PerformClick();
                Assert.Equal(new[] { "Invalid Description", "Duplicate Description", "Cancel Changes" }, shown.Select(m => m.Split(':')[0]));
                shown.Clear();
                // The run set is copied under a description of its own.
                Field<Button>(qc, "btnCopy").PerformClick();
                Field<TextBox>(main.IC.QCRunSetEdit, "txtDesc").Text = "Second look";
                Field<Button>(main.IC.QCRunSetEdit, "btnSave").PerformClick();
                Assert.Equal(sets + 1, qc.QuickCalcHdr.Count);
                // The copy holds the set's transactions; no detail row is left without its run set.
                dsQuickCalc dqc = main.IC.DMIQuickCalc;
                Assert.Equal(2 * all, dqc.QuickCalcsDet.Count);
                Assert.All(dqc.QuickCalcsDet, d => Assert.NotNull(dqc.QuickCalcsHdr.FindByModNoQCNo(d.ModNo, d.QCNo)));
                // A new run set opens on the first issue of the list and is saved under it.
                Field<Button>(qc, "btnTransAddLine").PerformClick();
                Field<Button>(main.IC.QCRunSetEdit, "btnSave").PerformClick();
                Assert.Single(qc.QuickCalcHdr.Where(h => h.IssType == 1 && h.IssNo == 1 && h.RunSetDesc == "CLAIM (Open)"));
                Assert.Empty(shown);
            }
            File.Delete(file);
        }

        [Fact]
        public void AModulePickedInThePenaltyModuleListBecomesCurrent()
        {
            string file; Func<string, bool> menu; List<string> shown;
            using (Mainform2 main = Start(2, out file, out menu, out shown))
            {
                foreach (string screen in new[] { "FailPF", "AccRelated" })
                {
                    Assert.True(menu(screen));
                    PenaltyModuleSelectionCtrl list = main.IC.PenaltyModuleSelection;
                    FpSpread grid = Field<FpSpread>(list, "GridMods");
                    int first = list.SelectedModNo, row = Enumerable.Range(0, grid.ActiveSheet.RowCount).First(r => (int)grid.ActiveSheet.Cells[r, 0].Value != first);
                    grid.SetViewportTopRow(0, row);   // the list scrolled to the row
                    Click(grid, row, 3);
                    Assert.True(grid.ActiveSheet.Cells[row, 0].Value.Equals(list.SelectedModNo), screen + " " + first + " " + list.SelectedModNo);
                }
                Assert.Empty(shown);
            }
            File.Delete(file);
        }

        [Fact]
        public void AddTranAddsOneOfTheModulesPaymentsInThePenaltyScreen()
        {
            string file; Func<string, bool> menu; List<string> shown;
            using (Mainform2 main = Start(1, out file, out menu, out shown))
            {
                Assert.True(menu("FailPF"));
                Button payments = Field<Button>(main.IC.FTFPPenaltyDetail, "btnPayments");
                payments.PerformClick();
                AddTxnToPenaltyCtrl add = main.IC.AddTxnToPenalty;
                Assert.True(add.Visible);
                FpSpread avail = Field<FpSpread>(add, "GridAvailTrans");
                Assert.Equal(2, avail.ActiveSheet.RowCount);
                // One of the payments is picked and added to the penalty.
                Click(avail, 0, 1);
                Field<Button>(add, "btnAdd").PerformClick();
                Assert.Equal(1, avail.ActiveSheet.RowCount);
                Assert.Equal(1, Field<FpSpread>(add, "GridSelectedTrans").ActiveSheet.RowCount);
                Assert.Empty(shown);
            }
            File.Delete(file);
        }

        [Fact]
        public void ScheduleAOpensFromTheEstimatedPaymentScreen()
        {
            string file; Func<string, bool> menu; List<string> shown;
            using (Mainform2 main = Start(1, out file, out menu, out shown))
            {
                Assert.True(menu("EstPay"));
                // The module of 12/2020 is picked in the list.
                FpSpread mods = Field<FpSpread>(main.IC.ParentEstimatedPayment.ModuleSelection, "GridMods");
                int row = Enumerable.Range(0, mods.ActiveSheet.RowCount).First(r => (int)mods.ActiveSheet.Cells[r, 0].Value != 1);
                mods.SetViewportTopRow(0, row);
                Click(mods, row, 3);
                // An exception is ticked in Part 1 (row 0 of its check boxes).
                FpSpread part1 = Field<FpSpread>(main.IC.EstimatedPaymentParts124, "sprPart1");
                Click(part1, 0, 1);
                ModOptionEstPenaltyCtrl options = main.IC.ModOptionEstPenalty;
                options.AfterValidateClick(options.pnlModTranOptions.Controls["linkLblTransComm"]);
                Assert.True(main.IC.ScheduleA.Visible);
                Assert.Empty(shown);
            }
            File.Delete(file);
        }

        [Fact]
        public void CompareFilesComparesTheModulesOfTwoClientFiles()
        {
            string one, two; Func<string, bool> menu; List<string> shown;
            using (Mainform2 main = Start(1, out one, out menu, out shown))
            {
                two = ClientFile(1);
                Assert.True(menu("CompFile"));
                // A file is picked in each list, then the module they have in common; the two are compared.
                foreach (var pick in new[] { Tuple.Create((Control)main.IC.CompareFileListOne, one), Tuple.Create((Control)main.IC.CompareFileListTwo, two) })
                {
                    FpSpread files = Field<FpSpread>(pick.Item1, "sprFiles");
                    int row = Enumerable.Range(0, files.ActiveSheet.RowCount).Single(r => files.ActiveSheet.Cells[r, 1].Text == Path.GetFileNameWithoutExtension(pick.Item2));
                    files.SetViewportTopRow(0, row);
                    Click(files, row, 1);
                }
                FpSpread common = Field<FpSpread>(main.IC.CompareCommonModulesSelect, "GridMods");
                int mod = Enumerable.Range(0, common.ActiveSheet.RowCount).Single(r => (int)common.ActiveSheet.Cells[r, 0].Value == 2);
                common.SetViewportTopRow(0, mod);
                Click(common, mod, 3);
                Assert.Equal(new[] { 2 }, main.IC.CompareCommonModulesSelect.ModulesSelected);
                Field<Button>(main.IC.CompareModulesProcessing, "btnCompare").PerformClick();
                Application.DoEvents();
                Assert.Equal(new[] { "No Data: All selected transcripts match." }, shown);
            }
            File.Delete(one);
            File.Delete(two);
        }
    }
}
