using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using InterestNet;
using TypedDataSets;
using Xunit;
using static Tests.Shared;

namespace Tests
{
    /// <summary>
    /// Penalty jobs of the main program: the input the penalty engine gets for a module's
    /// penalty calculations, and the deposit due dates of the failure to deposit penalty.
    /// </summary>
    public class PenaltyTests
    {
        [Fact]
        public void FailureToPayIsComputedFromTheTransactionsLinkedToTheCalculation()
        {
            var IC = new IntNetCtrls { DMIModule = new dsModule(), DMIPenFTFP = new dsPenFTFP() };
            Row(IC.DMIModule.Module, "ModNo", 1, "IDNo", "123-45-6789", "TaxType", 30, "TaxYear", 2018, "TaxMonth", 12, "JurCD", 1, "IntNo", 5);
            Row(IC.DMIModule.Transcript, "ModNo", 1, "TxnNo", 1, "TranCD", 150, "TxnDT", 20190415, "TxnAMT", 1000.0);
            Row(IC.DMIModule.Transcript, "ModNo", 1, "TxnNo", 2, "TranCD", 670, "TxnDT", 20190715, "TxnAMT", -400.0);
            // An excluded payment counts for nothing.
            Row(IC.DMIModule.Transcript, "ModNo", 1, "TxnNo", 3, "TranCD", 670, "TxnDT", 20190420, "TxnAMT", -900.0, "Excluded", 1);
            Row(IC.DMIPenFTFP.PenFTFPCalc, "ModNo", 1, "PenNo", 100002, "CalcNo", 1, "On", 1);
            Row(IC.DMIPenFTFP.PenFTFPAssess, "ModNo", 1, "PenNo", 100002, "CalcNo", 1, "TxnNo", 1);
            Row(IC.DMIPenFTFP.PenFTFPPay, "ModNo", 1, "PenNo", 100002, "CalcNo", 1, "TxnNo", 2);
            Row(IC.DMIPenFTFP.PenFTFPPay, "ModNo", 1, "PenNo", 100002, "CalcNo", 1, "TxnNo", 3);
            var summary = new dsModule.PenaltySummaryDataTable();
            Row(summary, "ModNo", 1, "PenNo", 100002, "RetDueDT", 20190415, "RunToDT", 20190915);
            var calcs = new PenaltySystemData.CalcNosDataTable();
            Row(calcs, "CalcNo", 1, "PenNo", 100002);
            var ci = new PenaltyCompIn();
            Row(ci.RunPen, "callcode", 1, "Ptag", 1);

            int rc;
            using (var load = new loadPenaltyIn(ref IC) { ModNo = 1, CalcNos = calcs, PenaltySummary = summary, RetDueDate = new DateTime(2019, 4, 15) })
                rc = load.LoadPenCompIn(ref ci);

            Assert.Equal(0, rc);
            var main = ci.penmain.Single();
            Assert.Equal(new[] { 20190415, 20190915 }, new[] { main.idue, main.ithru });
            Assert.Equal(new[] { 1, 2 }, ci.PenTransFtm.OrderBy(t => t.iAdj).Select(t => t.iAdj));
            var pout = new PenaltyCompOut();
            Assert.Equal(0, new PenaltyCompCSharpToC().RunComps(ci, new int[100], (a, b, c, d, e, f, g, h) => { }, pout, 0));
            // 0.5% a month of what is unpaid: 1000 for three months, 600 after the July payment.
            Assert.Equal(21.0, pout.pen_res.Single(r => r.pencode == 100002).pen_amt, 2);
            // The result as text, by its file-style name, converts back into its table.
            var text = new PenaltyCompOut();
            text.OutputTableTextAll.AddOutputTableTextAllRow(PenaltyCompCSharpToC.TablesOut.pen_res, string.Join("\t", pout.pen_res.Single(r => r.pencode == 100002).ItemArray) + "\n");
            var back = new PenaltyCompOut();
            Assert.Equal(0, new PenaltyCompCSharpToC().ConvertStringToTable(text, ref back, PenaltyCompCSharpToC.TablesOut.pen_res));
            Assert.Equal(21.0, back.pen_res.Single().pen_amt, 2);
        }

        [Fact]
        public void DepositsFallDueByTheScheduleOfTheDepositor()
        {
            using (var procs = new FTDPenaltyProcs(new IntNetCtrls()))
            {
                bool holiday;
                // Monthly: the 15th of the next month, moved past a weekend (15 June 2019 was a Saturday).
                Assert.Equal(new DateTime(2019, 2, 15), procs.DepositDueDate(new DateTime(2019, 1, 10), 0, 1, out holiday));
                Assert.Equal(new DateTime(2019, 6, 17), procs.DepositDueDate(new DateTime(2019, 5, 3), 0, 1, out holiday));
                // Semi-weekly: Wednesday pay by the next Wednesday, Saturday pay by the next Friday.
                Assert.Equal(new DateTime(2019, 1, 16), procs.DepositDueDate(new DateTime(2019, 1, 9), 1, 1, out holiday));
                Assert.Equal(new DateTime(2019, 1, 18), procs.DepositDueDate(new DateTime(2019, 1, 12), 1, 1, out holiday));
            }
        }

        /// <summary>
        /// Each penalty screen is opened from the menu, given unsaved edits and left for the next
        /// one. Mono validates a screen again while it is being disposed, after its data is released.
        /// </summary>
        [Fact]
        public void PenaltyScreensWithUnsavedEditsAreLeftForTheNextScreen()
        {
            new InterestNetStartTests();
            using (var main = InterestNetStartTests.NewMain())
            using (var answer = new Timer { Interval = 100 })
            {
                main.Show();
                string path = InterestNetStartTests.NewClientFile("PENALTY CLIENT");
                main.OpenFile(ref path);
                // Message boxes (the licence's, a save prompt) get the reply: edits discarded, the last saved.
                DialogResult reply = DialogResult.No;
                string shown = "";
                answer.Tick += (s, e) =>
                {
                    Form d = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (d != null) { shown += d.Text + "|"; d.DialogResult = reply; }
                };
                answer.Start();
                IntNetCtrls IC = main.IC;
                // An edit turns Save and Cancel on, with the focus in the penalty list.
                Action<AccRSelectPenaltyCtrl> edit = list => { list.SaveEnabled = list.CancelEnabled = true; list.Focus(); };
                Assert.True(Menu(main, "EstPay"));
                Assert.True(Menu(main, "FailPF"));
                edit(IC.FTFPSelectPenalty);
                Assert.True(Menu(main, "AccRelated"));
                edit(IC.AccRSelectPenalty);
                Assert.True(Menu(main, "FailDpt"));
                IC.FTDPenaltyGeneralCtrl.btnSave.Enabled = true;
                reply = DialogResult.Yes;
                Assert.True(Menu(main, "SelectFile"));
                Assert.True(main.pnlRight.Controls.OfType<CurrentDataFileCtrl>().Single().Visible);
                // A new corporate module's installment dates agree with its twelve-month period.
                Assert.DoesNotContain("WARNING", shown);
                File.Delete(path);
            }
        }
    }
}
