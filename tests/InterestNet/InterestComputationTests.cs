using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using InterestNet;
using InterestNetSingleton;
using TypedDataSets;
using DataVdb;
using Xunit;
using static Tests.Shared;

namespace Tests
{
    /// <summary>
    /// The interest computations from the program's screens, on a client file and the shipped
    /// interest tables, computed by the engine the program finds as INCalc.dll.
    /// </summary>
    public class InterestComputationTests
    {
        /// <summary>
        /// A new client file (its module 1 as created) with, on the shipped interest table 1001,
        /// module 2 owing tax of 2022 less a payment, module 3 the same with the tax's interest
        /// suspended from 1 Jan to 1 Jul 2024, and module 4 overpaid for 2023 by withholding less a refund.
        /// </summary>
        static void AddModules(IntNetCtrls IC)
        {
            dsModule ds = IC.DMIModule;
            for (int m = 2; m <= 4; m++)
                Row(ds.Module, "ModNo", m, "IDNo", "12-3456789", "TaxType", 1, "TaxYear", 2022 + m / 4, "TaxMonth", 12, "ModStatus", 1,
                    "JurCD", 1, "IntNo", 1001, "ModDesc", "Module " + m);
            foreach (int m in new[] { 2, 3 })
            {
                Row(ds.Transcript, "ModNo", m, "TxnNo", 1, "RefNo", 1, "TranCD", 150, "TxnDT", 20230415, "TxnAMT", 10000.0, "TranType", 10,
                    "SuspDT", m == 3 ? 20240101 : 0, "AdjDT", m == 3 ? 20240701 : 0);
                Row(ds.Transcript, "ModNo", m, "TxnNo", 2, "RefNo", 2, "TranCD", 670, "TxnDT", 20231015, "TxnAMT", -4000.0);
            }
            Row(ds.Transcript, "ModNo", 4, "TxnNo", 1, "RefNo", 1, "TranCD", 806, "TxnDT", 20240415, "TxnAMT", -8000.0);
            Row(ds.Transcript, "ModNo", 4, "TxnNo", 2, "RefNo", 2, "TranCD", 846, "TxnDT", 20240601, "TxnAMT", 2000.0);
            DataSet save = ds, info = IC.DMIGeneral;
            Assert.Equal(0, vdbDataLayer.SaveDataChanges(IC.CurrentDataFile.FilePath, ref save, ref info));
            ds.AcceptChanges();
        }

        /// <summary>
        /// The check: 10000 owed from 15 Apr 2023 less 4000 paid 15 Oct 2023, run to the end of 2024,
        /// compounded daily at the underpayment rates of the shipped table 1001 (actual days in the
        /// year); while suspended, the 10000 earns nothing (nor more than the balance).
        /// </summary>
        static double DailyInterest(DateTime suspFrom, DateTime suspTo)
        {
            double bal = 0, interest = 0;
            for (DateTime d = new DateTime(2023, 4, 15); d <= new DateTime(2024, 12, 31); d = d.AddDays(1))
            {
                int ymd = d.Year * 10000 + d.Month * 100 + d.Day;
                if (d > new DateTime(2023, 4, 15))
                {
                    double rate = IntNetAppObj.Instance.JurInt.InterestTbls.Single(r => r.IntNo == 1001 && r.BegDate <= ymd && ymd <= r.EndDate).RUnder;
                    double bearing = d >= suspFrom && d < suspTo ? Math.Max(0, bal - 10000) : bal;
                    double day = bearing * rate / 100 / (DateTime.IsLeapYear(d.Year) ? 366 : 365);
                    bal += day;
                    interest += day;
                }
                bal += ymd == 20230415 ? 10000 : ymd == 20231015 ? -4000 : 0;
            }
            return Math.Round(interest, 2);
        }

        static string Amount(double v) => v.ToString("#,###,###,##0.00");

        /// <summary>Captions and texts of the message boxes shown, each answered with OK.</summary>
        static string shown = "";
        static Timer answer;

        /// <summary>The main window on a client file, the licence set in memory as a paid one in force.</summary>
        static Mainform2 Start(out string path)
        {
            answer = AnswerDialogs(t => shown += t + "|");
            new InterestNetStartTests();
            Mainform2 main = InterestNetStartTests.NewMain();
            main.Show();
            path = InterestNetStartTests.NewClientFile("INTEREST CLIENT");
            main.OpenFile(ref path);
            AddModules(main.IC);
            expiration = IntNetAppObj.Instance.DateExpiration;
            IntNetAppObj.Instance.DateExpiration = 20991231;
            return main;
        }

        static int expiration;

        /// <summary>Closes the window and the file, and gives the licence its date back.</summary>
        static void Finish(Mainform2 main, string path)
        {
            IntNetAppObj.Instance.DateExpiration = expiration;
            main.Close();
            main.Dispose();
            answer.Dispose();
            File.Delete(path);
        }

        [Fact]
        public void SingleModuleShowsInterestAndASuspensionLowersIt()
        {
            Mainform2 main = Start(out string path);
            try
            {
                Assert.Equal(4, main.IC.DMIModule.Module.Count);
                Assert.True(Menu(main, "SingleMod"));
                var results = new Dictionary<int, string>();
                foreach (int m in new[] { 2, 3 })
                {
                    main.IC.ModuleSelection.SelectedModNo = m;
                    main.IC.ModuleSelection.SelectModule();
                    main.IC.SingleModule.RunToDate = 20241231;
                    ((Button)main.IC.SingleModule.Controls.Find("btnProcess", true)[0]).PerformClick();
                    results[m] = main.IC.SingleModule.txtComputedDefInt.Text + " " + main.IC.SingleModule.txtResult.Text;
                }
                double plain = DailyInterest(DateTime.MaxValue, DateTime.MaxValue), suspended = DailyInterest(new DateTime(2024, 1, 1), new DateTime(2024, 7, 1));
                Assert.True(suspended < plain);
                Assert.Equal(Amount(plain) + " " + Amount(6000 + plain), results[2]);
                Assert.Equal(Amount(suspended) + " " + Amount(6000 + suspended), results[3]);
                // A line added to the SOL profile of module 4's refund (its amount not typed yet) is there when the profile opens
                // again, and is saved with the module, its amount 0.
                main.IC.ModuleSelection.SelectedModNo = 4;
                main.IC.ModuleSelection.SelectModule();
                Call(Nav(main), "ModuleOptions_Clicked", "TRANSACTION SOL", 1);
                main.IC.TransSOL.ModNo = 4;
                main.IC.TransSOL.TxnNo = 2;
                Call(main.IC.TransSOL, "btnCustomProfile_Click", null, EventArgs.Empty);
                Call(main.IC.SOLCustomProfile, "btnTransAddLine_Click", null, EventArgs.Empty);
                Call(main.IC.SOLCustomProfile, "btnPrfCancel_Click", null, EventArgs.Empty);
                Call(main.IC.TransSOL, "btnCustomProfile_Click", null, EventArgs.Empty);
                Assert.Single(main.IC.SOLCustomProfile.CurrentSOLProfileTxns);
                // The GATT amount box cleared saves the profile with an amount of 0.
                Control gatt = Find(main.IC.SOLCustomProfile, "ntbGattAmt");
                gatt.Text = "12.50";
                gatt.Text = "";
                Assert.Equal(0.0, main.IC.SOLCustomProfile.TranProfileExt.SPGATTAMT);
                Call(Nav(main), "TransactionSaveButtonPressed", 4);
                Assert.Equal(0.0, main.IC.DMIModule.SOLProfileTxns.Single().ProfileAMT);
            }
            finally
            {
                Finish(main, path);
            }
        }

        [Fact]
        public void MultiModuleNetsTheUnderpaidModuleAgainstTheOverpaidOne()
        {
            Mainform2 main = Start(out string path);
            try
            {
                MultiModuleProcessingCtrl proc = NettedRun(main, 2, 4);
                // Without netting module 2 owes 6000 and its interest, module 4 is owed 6000 and its
                // interest; netting gives the overlap the overpayment rate, a benefit to the taxpayer.
                double plain = DailyInterest(DateTime.MaxValue, DateTime.MaxValue);
                Assert.True(proc.NetBenResult < -10, shown + proc.NetBenResult);
                Assert.InRange(proc.NettingResult, 0, plain);
                Assert.Equal(main.IC.RunCompsPrimaryOut.TranSum9Out.Sum(r => r.ResNet) - main.IC.RunCompsPrimaryOut.TranSumOut.Sum(r => r.ResNet), proc.NetBenResult, 2);
                // Account analysis: module 2's computed balance and netting potentials, run against a virtual module.
                using (var bals = new AATCompBals(main.IC) { ModuleList = new List<int> { 2 }, RunTo = 20241231 })
                    Assert.True(bals.RunTool(), shown);
                Assert.Equal(6000 + plain, main.IC.DMIModule.Module.FindByModNo(2).ComputedBal, 2);
            }
            finally
            {
                Finish(main, path);
            }
        }

        [Fact]
        public void PostedNettingMovesKeepTheNettedInterestOfTheModule()
        {
            Mainform2 main = Start(out string path);
            int version = IntNetAppObj.Instance.NVersion;
            try
            {
                // An edition whose netting licence covers every taxpayer (set in memory, as the licence is).
                IntNetAppObj.Instance.NVersion = 2;
                MultiModuleProcessingCtrl proc = NettedRun(main, 2, 4);
                double netted = main.IC.RunCompsPrimaryOut.TranSum9Out.Single(r => r.ModNo == 2).ResNet;
                // A summary test that failed after one marked consolidated: nothing is posted.
                var sumTests = main.IC.RunCompsPrimaryOut.SumTestOut;
                string[] passFail = sumTests.Select(r => r.PassFail).ToArray();
                sumTests[0].PassFail = "xcon";
                sumTests[1].PassFail = "Fail";
                using (var npu = new NettingPostUtil(main.IC))
                    Assert.Equal(-1, npu.PostNetting(20250101));
                for (int i = 0; i < 2; i++)
                    sumTests[i].PassFail = passFail[i];
                // The post dialog answered with its Post button (dated today), its message with OK.
                answer.Stop();
                using (var post = new Timer { Interval = 100 })
                {
                    post.Tick += (s, e) =>
                    {
                        Form d = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                        if (d is PostNettingFrm) d.BeginInvoke(((Button)Find(d, "btnPost")).PerformClick);
                        else if (d != null) { shown += Field<object>(d, "msgbox_text"); d.DialogResult = DialogResult.OK; }
                    };
                    post.Start();
                    ((Button)proc.Controls.Find("btnPost", true)[0]).PerformClick();
                }
                answer.Start();
                Assert.Contains("have been posted", shown);
                // Module 4's 8000 overpaid from 15 Apr 2024 nets module 2's 6000 and its interest; the
                // 2000 refunded on 1 Jun leaves 6000 of it: each stretch a move of two legs, cross-referenced.
                var legs = main.IC.DMIModule.Transcript.Where(t => t.TranCD == 1500 || t.TranCD == 1505).OrderBy(t => t.SuspDT).ThenBy(t => t.TranCD).ToList();
                Assert.Equal(new[] { "4:1500:20240416:20240602", "2:1505:20240416:20240602", "4:1500:20240602:20250101", "2:1505:20240602:20250101" },
                    legs.Select(t => t.ModNo + ":" + t.TranCD + ":" + t.SuspDT + ":" + t.AdjDT));
                Assert.True(legs[0].TxnAMT > 6000 && legs[0].TxnAMT == -legs[1].TxnAMT && legs[1].XrefTxnNo == legs[0].TxnNo && legs[0].XrefTxnNo == legs[1].TxnNo);
                // Computed alone, with netting off, the module keeps the netted interest.
                Assert.True(Menu(main, "SingleMod"));
                main.IC.ModuleSelection.SelectedModNo = 2;
                main.IC.ModuleSelection.SelectModule();
                main.IC.SingleModule.RunToDate = 20241231;
                ((Button)main.IC.SingleModule.Controls.Find("btnProcess", true)[0]).PerformClick();
                Assert.Equal(Amount(netted), main.IC.SingleModule.txtResult.Text);
            }
            finally
            {
                IntNetAppObj.Instance.NVersion = version;
                Finish(main, path);
            }
        }

        [Fact]
        public void QuickCalcsShowTheInterestOfTheModulesTransactions()
        {
            Mainform2 main = Start(out string path);
            try
            {
                object nav = Nav(main);
                Assert.True(Menu(main, "SingleMod"));
                main.IC.ModuleSelection.SelectedModNo = 2;
                main.IC.ModuleSelection.SelectModule();
                Call(nav, "ModuleOptions_Clicked", "QUICK CALCS", 2);
                QuickCalcCtrl qc = main.IC.QuickCalc;
                // The run set of all the module's transactions, run to the end of 2024, as the
                // screen hands it on when Process is pressed (its transaction grids are left out).
                var runTo = (IxdaRix.DMIDateBox)qc.Controls.Find("ddbRunToDate", true)[0];
                runTo.IntDateYYYYMMDD = 20241231;
                typeof(QuickCalcCtrl).GetMethod("ddbRunToDate_DmiInvalidDate", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(qc, new object[] { runTo, new IxdaRix.DMIDateBox.DmiInvalidDateArgs("OK") });
                var module = new dsModule.ModuleDataTable();
                module.ImportRow(main.IC.DMIModule.Module.FindByModNo(2));
                var transcripts = new dsModule.TranscriptDataTable();
                foreach (DataRow t in main.IC.DMIModule.Transcript.Select("ModNo = 2"))
                    transcripts.ImportRow(t);
                typeof(QuickCalcCtrl).GetField("_qcModule", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(qc, module);
                typeof(QuickCalcCtrl).GetField("_qcTranscript", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(qc, transcripts);
                Call(nav, "QuickCalc_Process");
                double plain = DailyInterest(DateTime.MaxValue, DateTime.MaxValue);
                Assert.Equal(Amount(plain) + " " + Amount(6000 + plain), qc.txtComputedDefInt.Text + " " + qc.txtResult.Text);
            }
            finally
            {
                Finish(main, path);
            }
        }

        [Fact]
        public void EasyInterestShowsTheInterestOfTheEventsEntered()
        {
            Mainform2 main = Start(out string path);
            try
            {
                Assert.True(Menu(main, "EasyInt"));
                EasyInterestTransCtrl trans = main.IC.EasyInterestTrans;
                // The events as typed into the grid: the tax due and a payment.
                foreach (var e in new[] { new { Cd = 150, Dt = new DateTime(2023, 4, 15), Amt = 10000.0 }, new { Cd = 670, Dt = new DateTime(2023, 10, 15), Amt = -4000.0 } })
                    Row(trans.Txns, "ModNo", trans.ModNo, "TxnNo", trans.Txns.Count + 1, "RefNo", trans.Txns.Count + 1, "TranCD", e.Cd,
                        "TxnDt", e.Dt, "AdjDt", e.Dt, "TxnAMT", e.Amt);
                trans.RunToDate = 20241231;
                ((Button)trans.Controls.Find("btnProcess", true)[0]).PerformClick();
                double plain = DailyInterest(DateTime.MaxValue, DateTime.MaxValue);
                Assert.Equal(Amount(plain) + " " + Amount(6000 + plain), trans.txtDeferralInterest.Text + " " + trans.txtTotal.Text);
                // A cleared GATT amount is saved as 0: the save goes on to its file dialog.
                Find(main.IC.EasyInterestModule, "ntbGattAmt").Text = "";
                answer.Stop();
                Func<string> saved = InterestNetStartTests.AnswerNextDialog(DialogResult.Cancel);
                main.IC.EasyInterestModule.btnSave_Click(null, null);
                answer.Start();
                Assert.StartsWith("Save DMI File", saved());
            }
            finally
            {
                Finish(main, path);
            }
        }

        [Fact]
        public void QuickFactorShowsTheFactorsOfTheInterestTable()
        {
            Mainform2 main = Start(out string path);
            try
            {
                object nav = Nav(main);
                Assert.True(Menu(main, "SingleMod"));
                Call(nav, "ModuleOptions_Clicked", "QUICK FACTOR", 2);
                QuckFactorCtrl qf = main.IC.QuickFactor;
                qf.IntNo = 1001;
                qf.Amount = 1000;
                qf.StartDate = new DateTime(2023, 4, 15);
                qf.EndDate = new DateTime(2024, 4, 15);
                ((Button)qf.Controls.Find("btnProcess", true)[0]).PerformClick();
                // A year from 15 Apr 2023 at the table's 7% to September 2023 and 8% from October, compounded daily.
                double factor = Math.Pow(1 + 0.07 / 365, 168) * Math.Pow(1 + 0.08 / 365, 92) * Math.Pow(1 + 0.08 / 366, 106);
                Assert.Equal(Math.Round(factor, 9), qf.UnderPay, 9);
                Assert.True(qf.OverPay > 1 && qf.OverPay < qf.UnderPay);
                Assert.Equal(Math.Round(1000 * (factor - 1), 2), qf.DefInt, 2);
            }
            finally
            {
                Finish(main, path);
            }
        }
    
        /// <summary>
        /// Netting as the engine gets it from a multi-module run: an underpaid and an overpaid
        /// module are netted unless a netting restriction pairs their ranges.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void NettingRestrictionKeepsTheModulesApart(bool restricted)
        {
            var ds = new RunCompsIn();
            foreach (int m in new[] { 1, 2 })
            {
                Row(ds.ModSumm, "ModNo", m, "TaxType", 1, "TaxYear", 2022 + m, "TaxMonth", 12, "ModStatus", 1, "JurCD", 1, "IDNo", "12-3456789", "IntNo", 1001);
                Row(ds.ModDetail, "ModNo", m, "NetOverDT", 19540101, "NetUnderDT", 19540101);
                Row(ds.CurrAnal, "Identifier", "7", "ModNo", m);
                Row(ds.Transcript, "ModNo", m, "TxnNo", 1, "TranCD", m == 1 ? 150 : 806, "TxnDT", 20240101, "TxnAMT", m == 1 ? 5000.0 : -5000.0);
            }
            Row(ds.IntTbls, "JurCD", 1, "IntNo", 1001, "BegDate", 20240101, "EndDate", 20241231, "RUnder", 8.0, "ROver", 7.0);
            if (restricted)
                Row(ds.RestrictedModRng, "GroupNo", 1, "Tin1", "12-3456789", "StartPer1", 202312, "EndPer1", 202312, "Tin2", "12-3456789",
                    "StartPer2", 202412, "JurCD", 1);
            var ints = new int[100];
            ints[0] = 1;
            ints[11] = 1;
            ints[14] = 20241231;
            var outp = new RunCompsPrimaryOut();
            Assert.Equal(0, new ComputationCSharpToC().RunComps(ref ds, ints, (a, b, c, d, e, f, g, h) => { }, outp));

            double under = Math.Round(5000 * (Math.Pow(1 + 0.08 / 366, 365) - 1), 2), over = Math.Round(5000 * (Math.Pow(1 + 0.07 / 366, 365) - 1), 2);
            Assert.Equal(new[] { 5000 + under, -5000 - over }, outp.TranSumOut.Select(r => r.ResNet));
            // Netted, the underpayment earns the overpayment rate: the net interest rate is zero.
            Assert.Equal(new[] { restricted ? 5000 + under : 5000 + over, -5000 - over }, outp.TranSum9Out.Select(r => r.ResNet));
        }

        /// <summary>Simple interest (compounding code 1, as the shipped table has it before 1983) compounds only from
        /// the first row whose code compounds.</summary>
        [Fact]
        public void SimpleInterestCompoundsOnlyFromTheFirstCompoundingRow()
        {
            var ds = new RunCompsIn();
            Row(ds.ModSumm, "ModNo", 1, "TaxType", 1, "TaxYear", 1980, "TaxMonth", 12, "ModStatus", 1, "JurCD", 1, "IDNo", "12-3456789", "IntNo", 1001);
            Row(ds.ModDetail, "ModNo", 1);
            Row(ds.CurrAnal, "Identifier", "7", "ModNo", 1);
            Row(ds.Transcript, "ModNo", 1, "TxnNo", 1, "TranCD", 150, "TxnDT", 19810101, "TxnAMT", 1000.0);
            Row(ds.IntTbls, "JurCD", 1, "IntNo", 1001, "BegDate", 19810101, "EndDate", 19821231, "RUnder", 10.0, "CompCD", 1);
            Row(ds.IntTbls, "JurCD", 1, "IntNo", 1001, "BegDate", 19830101, "EndDate", 19831231, "RUnder", 10.0, "CompCD", 0);
            var ints = new int[100];
            ints[0] = 1;
            ints[14] = 19831231;
            var outp = new RunCompsPrimaryOut();
            Assert.Equal(0, new ComputationCSharpToC().RunComps(ref ds, ints, (a, b, c, d, e, f, g, h) => { }, outp));
            // 1981-1982: 10% a year on the 1000 alone; 1983: the balance with that interest compounds daily.
            double simple = 1000 * 0.10 * 729 / 365, compounded = (1000 + simple) * (Math.Pow(1 + 0.10 / 365, 365) - 1);
            Assert.Equal(Math.Round(simple + compounded, 0), Math.Round(outp.TranSumOut.Single().ResInter, 0));
            // A cross-reference reaches the engine as its period, year and month.
            var xref = new RunCompsIn().Transcript;
            Row(xref, "ModNo", 1, "TxnNo", 1, "XrefYR", 1982, "XrefMO", 6);
            Assert.Equal(198206, new ComputationCSharpToC().PrepTRANSCRIPT(xref)[0].XrefPeriod);
        }
    }
}
