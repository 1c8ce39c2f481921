using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataVdb;
using FarPoint.Win.Spread;
using InterestNet;
using TypedDataSets;
using Xunit;
using static Tests.Shared;

namespace Tests
{
    /// <summary>
    /// Account Analysis, opened from a module's options on a client file with two modules, as the
    /// program starts it on the shipped start data (its task and status decodes in SysDataAAS.dat).
    /// </summary>
    public class AccountAnalysisTests
    {
        /// <summary>The file's module n (the new file's own first, then added) becomes a Form 941 period of the year.</summary>
        static void SetModule(dsModule ds, int modNo, int year)
        {
            DataRow r = ds.Module.FindByModNo(modNo);
            if (r == null)
                r = Row(ds.Module, "ModNo", modNo);
            r["IDNo"] = "12-3456789"; r["TaxType"] = 1; r["TaxYear"] = year; r["TaxMonth"] = 12;
            r["JurCD"] = 1; r["IntNo"] = 1001; r["ViewSel"] = 1; r["TCList"] = 0; r["ModDesc"] = "Form 941 " + year;
        }

        [Fact]
        public void ReviewIsTakenRunAndSavedAndReadsBackOnReopening()
        {
            new InterestNetStartTests();
            string path, shown = "";
            // Message boxes are answered OK and their captions and texts kept, also while the window closes.
            using (var answer = AnswerDialogs(t => shown += t + "|"))
            using (var main = InterestNetStartTests.NewMain())
            {
                main.Show();
                path = InterestNetStartTests.NewClientFile("ANALYSIS CLIENT");
                var mods = new dsModule();
                var info = new dsGeneral();
                Assert.Equal(0, vdbDataLayer.LoadVDBtoDS(mods, path, "Module"));
                Assert.Equal(0, vdbDataLayer.LoadVDBtoDS(info, path, "FileInfo"));
                SetModule(mods, 1, 2021);
                SetModule(mods, 2, 2022);
                DataSet m = mods, g = info;
                Assert.Equal(0, vdbDataLayer.SaveDataChanges(path, ref m, ref g));
                main.OpenFile(ref path);
                // The module options' Account Analysis link, as a click on it hands it on.
                Action open = () => Call(main.IC.ModuleOptions, "link_LinkClicked", Find(main.IC.ModuleOptions, "linkLblAcctAnalysis"), null);
                Assert.True(Menu(main, "SingleMod"));
                open();
                AccountAnalysisCtrl aa = main.IC.AccountAnalysis;
                Assert.True(aa != null, shown);
                Assert.DoesNotContain("Error", shown);

                // A new review lists the set-up tasks; with the description left empty Save gives the program's message.
                SheetView setUp = ((FpSpread)Find(aa, "sprdStrtTasks")).ActiveSheet;
                Assert.Equal(new[] { "TA", "Withholding", "Evaluate tax", "Cross-reference research", "Statute of limitations", "Module screen", "Compare netting status" },
                    Enumerable.Range(0, setUp.RowCount).Select(r => setUp.Cells[r, 3].Text));
                Find(aa, "txtReviewerName").Text = "Ann Brown";
                ((Button)Find(aa, "btnSave")).PerformClick();
                Assert.Contains("Please enter a Review Description.", shown);
                Assert.Same(aa, main.IC.AccountAnalysis);

                Find(aa, "txtRevewDesc").Text = "Year-end review";
                ((IxdaRix.DMIDateBox)Find(aa, "ddbStart")).IntDateYYYYMMDD = 20240101;
                ((Button)Find(aa, "btnAddAll")).PerformClick();
                Assert.Equal(2, ((FpSpread)Find(aa, "sprdSelected")).ActiveSheet.RowCount);
                SheetView modTasks = ((FpSpread)Find(aa, "sprdModTasks")).ActiveSheet;
                Assert.Equal(7, modTasks.RowCount);

                // The tax evaluation (task 110) the set-up grid offers runs on the selected modules, up to its report, which
                // the tools always show in the WPF viewer: Mono cannot load it.
                shown = "";
                int evaluate = Enumerable.Range(0, setUp.RowCount).Single(r => Convert.ToInt32(setUp.Cells[r, 0].Value) == 110);
                Exception viewer = Record.Exception(() => Call(aa, "sprdStrtTasks_CellClick", Find(aa, "sprdStrtTasks"), new CellClickEventArgs(null, evaluate, 4, 0, 0, MouseButtons.Left, false, false)));
                Assert.True(viewer == null || viewer.InnerException is TypeLoadException && viewer.InnerException.Message.Contains("PresentationFramework"), viewer?.ToString());
                Assert.DoesNotContain("No Modules Selected", shown);

                // The freeze code report, on a module whose latest 560 holds an advance date that is no calendar date, runs to its viewer.
                dsModule dm = main.IC.DMIModule;
                if (main.IC.DMIProc == null) main.IC.DMIProc = new dsProc();
                Row(dm.Transcript, "ModNo", 1, "TxnNo", 803, "RefNo", 803, "TranCD", 560, "TxnDT", 20220415, "TxnAMT", 0.0);
                main.IC.DMIProc.TranVal.AddTranValRow(1, 803, 5039, "20221345", "");
                using (var freeze = new AATFreezeCodes(main.IC) { Run = RunColumn.Run1, ModuleList = new System.Collections.Generic.List<int> { 1 }, RunTo = 20241231, PnlOpt = (Panel)Find(aa, "pnlOpt") })
                    viewer = Record.Exception(() => freeze.RunTool());
                Assert.True(viewer == null || viewer is TypeLoadException && viewer.Message.Contains("PresentationFramework"), viewer?.ToString());
                // A 640 whose document number gives filer code 995, with taxpayer code 12, is an issue of task 140.
                Row(dm.Transcript, "ModNo", 1, "TxnNo", 804, "RefNo", 804, "TranCD", 640, "TxnDT", 20220415, "TxnAMT", -100.0);
                main.IC.DMIProc.TranVal.AddTranValRow(1, 804, 4001, "28221999995014", "");
                main.IC.DMIProc.TranVal.AddTranValRow(1, 804, 5043, "12", "");
                using (var tasks = new AASFuncs(main.IC))
                {
                    tasks.SetModeTasks(1, 1);
                    Assert.Equal(3, tasks.TaskResults.FindByModNoTaskNo(1, 140).StatusCD);
                }
                // The GATT analysis rolls back its own edits only: the unsaved 640 stays.
                using (var gatt = new AATAnalyzeGattMethods(main.IC) { Run = RunColumn.Run1, ModuleList = new System.Collections.Generic.List<int> { 1 }, RunTo = 20241231, PnlOpt = (Panel)Find(aa, "pnlOpt") })
                    viewer = Record.Exception(() => gatt.RunTool());
                Assert.True(viewer == null || viewer is TypeLoadException && viewer.Message.Contains("PresentationFramework"), viewer?.ToString());
                Assert.Equal(DataRowState.Added, dm.Transcript.FindByModNoTxnNo(1, 804)?.RowState);
                dm.RejectChanges();
                main.IC.DMIProc.RejectChanges();

                ((Button)Find(aa, "btnSave")).PerformClick();
                Assert.Null(main.IC.AccountAnalysis);

                open();
                aa = main.IC.AccountAnalysis;
                Assert.Equal("Year-end review", Find(aa, "txtRevewDesc").Text);
                Assert.Equal("Ann Brown", Find(aa, "txtReviewerName").Text);
                Assert.Equal(20240101, ((IxdaRix.DMIDateBox)Find(aa, "ddbStart")).IntDateYYYYMMDD);
                Assert.Equal(2, ((FpSpread)Find(aa, "sprdSelected")).ActiveSheet.RowCount);
                main.Close();
            }
            File.Delete(path);
        }
    }
}
