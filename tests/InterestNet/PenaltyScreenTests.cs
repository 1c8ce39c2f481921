using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DataVdb;
using InterestNet;
using InterestNetSingleton;
using TypedDataSets;
using Xunit;
using static Tests.Shared;

namespace Tests
{
    /// <summary>
    /// The penalty screens from the program's start: a client file with a module and its
    /// transactions is opened, the screen is chosen from the menu, the transactions are linked
    /// through the add-transactions control, the penalty is computed and saved, and its report's
    /// preparation gets the engine's detail rows.
    /// </summary>
    public sealed class PenaltyScreenTests : IDisposable
    {
        internal readonly Mainform2 _main;
        internal readonly Timer _answer;
        readonly string _path;
        internal readonly object _nav;
        internal string _shown = "";
        internal int _modNo;
        int _expiry;

        public PenaltyScreenTests()
        {
            new InterestNetStartTests();
            _main = InterestNetStartTests.NewMain();
            _main.Show();
            _path = InterestNetStartTests.NewClientFile("PENALTY CLIENT");
            string p = _path;
            _main.OpenFile(ref p);
            // The free version has expired; the test runs with a licence of its own, in memory.
            _expiry = IntNetAppObj.Instance.DateExpiration;
            IntNetAppObj.Instance.DateExpiration = 20991231;
            _answer = AnswerDialogs(t => _shown += t + "|");
            _nav = Nav(_main);
        }

        public void Dispose()
        {
            IntNetAppObj.Instance.DateExpiration = _expiry;
            _main.Dispose();
            _answer.Dispose();
            File.Delete(_path);
        }

        internal IntNetCtrls IC => _main.IC;

        internal void Menu(string item) => Assert.True(Shared.Menu(_main, item), item);

        /// <summary>A module of the client with its transactions (code, date, amount), saved as the module screen saves it.</summary>
        internal void AddModule(int taxType, int year, int month, params object[] txns)
        {
            dsModule m = IC.DMIModule;
            if (m.TIN.FindByIDNo("123-45-6789") == null)
            {
                dsModule.TINRow tin = m.TIN.NewTINRow();
                tin.IDNo = "123-45-6789";
                tin.TPName = "JOHN Q TAXPAYER";
                m.TIN.AddTINRow(tin);
            }
            dsModule.ModuleRow mod = m.Module.NewModuleRow();
            mod.ModNo = _modNo = m.Module.Count == 0 ? 1 : m.Module.Max(r => r.ModNo) + 1; mod.IDNo = "123-45-6789"; mod.TaxType = taxType; mod.TaxYear = year; mod.TaxMonth = month;
            mod.JurCD = 1; mod.IntNo = 1001;
            m.Module.AddModuleRow(mod);
            for (int i = 0; i < txns.Length; i += 3)
            {
                dsModule.TranscriptRow t = m.Transcript.NewTranscriptRow();
                t.ModNo = _modNo; t.TxnNo = i / 3 + 1; t.RefNo = i / 3 + 1; t.TranCD = (int)txns[i]; t.TxnDT = (int)txns[i + 1]; t.TxnAMT = Convert.ToDouble(txns[i + 2]);
                m.Transcript.AddTranscriptRow(t);
            }
            DataSet ds = m, g = IC.DMIGeneral;
            Assert.Equal(0, vdbDataLayer.SaveDataChanges(IC.CurrentDataFile.FilePath, ref ds, ref g));
            m.AcceptChanges();
        }

        /// <summary>Every offered transaction is moved to the selected list and the link is saved.</summary>
        internal void LinkAll()
        {
            Call(IC.AddTxnToPenalty, "btnAddAll_Click", null, EventArgs.Empty);
            Call(IC.AddTxnToPenalty, "btnTransSave_Click", null, EventArgs.Empty);
        }

        /// <summary>A penalty of the selection list is turned on as a click on its check box does.</summary>
        internal static void TurnOn(AccRSelectPenaltyCtrl sel, int pen, int calc)
        {
            var sprd = (FarPoint.Win.Spread.FpSpread)sel.GetType().GetField("sprdPenSel", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(sel);
            PenaltySystemData.PenaltyActiveRow a = sel.ActivePenalties.Single(r => r.PenNo == pen && r.CalcNo == calc);
            int row = sel.ActivePenalties.Rows.IndexOf(a);
            Call(sel, "sprdPenSel_EnterCell", sprd, new FarPoint.Win.Spread.EnterCellEventArgs(new FarPoint.Win.Spread.SpreadView(sprd), row, 3));
            a.Active = true;
            Call(sel, "sprdPenSel_ButtonClicked", sprd, new FarPoint.Win.Spread.EditorNotifyEventArgs(new FarPoint.Win.Spread.SpreadView(sprd), new FarPoint.Win.FpCheckBox { Checked = true }, row, 3));
        }

        static T Saved<T>(T ds, string file) where T : DataSet
        {
            foreach (DataTable t in ds.Tables)
                Assert.Equal(0, vdbDataLayer.LoadVDBtoDS(ds, file, t.TableName));
            return ds;
        }

        [Fact]
        public void FailureToFileAndPay()
        {
            // Tax of a return due 15 April 2019 and received 10 June; two payments after it.
            AddModule(30, 2018, 12, 150, 20190610, 1000.0, 670, 20190715, -400.0, 670, 20190801, -100.0);
            Menu("FailPF");
            IC.PenaltyModuleSelection.SelectedModNo = _modNo;
            Call(_nav, "FailurToPayFileModuleSelection_GridClick", IC.PenaltyModuleSelection);
            foreach (int pen in new[] { 100001, 100002 })
            {
                TurnOn(IC.FTFPSelectPenalty, pen, 1);
                IC.FTFPPenaltyDetail.ReturnReceived = 20190610;
                IC.FTFPPenaltyDetail.RunTo = 20191015;
                Call(_nav, "FTFPPenaltyDetail_addTxn", PenTranType.ftfpAssess);
                LinkAll();
                Call(_nav, "FTFPPenaltyDetail_addTxn", PenTranType.ftfpPay);
                LinkAll();
            }
            Call(_nav, "FTFPPenaltyProcessing_process", false);
            // Each transaction code goes to the engine with the first character of its program code, the field's room.
            PenaltyCompCSharpToC.rptrancodes tc = new PenaltyCompCSharpToC().PrepTranCodes(IC.CompPenIn.TranCodeFtm).First(t => t.prog_code != "");
            IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(tc));
            Marshal.StructureToPtr(tc, p, false);
            Assert.Equal(tc.prog_code[0], (char)Marshal.ReadByte(p, Marshal.OffsetOf(tc.GetType(), "prog_code").ToInt32()));
            // The fields after it stay where the engine reads them.
            Assert.Equal(72, Marshal.OffsetOf(tc.GetType(), "gattwd").ToInt32());
            Marshal.FreeHGlobal(p);

            // Failure to file: two months (15 April to 10 June) of 5% of 1,000 less the 0.5% failure
            // to pay of each month; failure to pay: 0.5% a month of what is unpaid at each month's
            // start through 15 October (1,000 three months, 600 one, 500 two).
            Assert.Equal(90.0, IC.FTFPSelectPenalty.ActivePenalties.FindByModNoPenNoCalcNo(_modNo, 100001, 1).Result, 2);
            Assert.Equal(23.0, IC.FTFPSelectPenalty.ActivePenalties.FindByModNoPenNoCalcNo(_modNo, 100002, 1).Result, 2);
            // The suggested transactions carry the penalties' own codes.
            Assert.Equal(new[] { "160:90", "270:23" }, IC.PenaltyData.PenSuggest.Where(r => r.TranAmount != 0).Select(r => r.TranCode.Trim() + ":" + r.TranAmount));

            IC.FTFPSelectPenalty.btnSave_Click(null, null);
            var saved = Saved(new dsPenFTFP(), IC.CurrentDataFile.FilePath);
            Assert.Equal(2, saved.PenFTFPCalc.Count(c => c.On == 1));
            Assert.Equal(new[] { 1, 1, 2, 2, 3, 3 }, saved.PenFTFPAssess.Select(r => r.TxnNo).Concat(saved.PenFTFPPay.Select(r => r.TxnNo)).OrderBy(n => n));

            using (var ftf = new PrepFTFa1(IC) { ModNo = _modNo, PenNo = 100001, CalcNo = 1, PenSum = IC.FTFPSelectPenalty._ftfpp.Penalties })
            {
                Assert.True(ftf.PrepartData());
                DataRow[] months = ftf.dtDet.Select("section=1");
                Assert.Equal(new[] { 50.0, 50.0 }, months.Select(r => (double)r["mnthpen"]));
                Assert.Equal(new[] { 10.0, 90.0 }, new[] { (double)months[0]["ftppen"], (double)months[0]["totpen"] });
                Assert.Equal(160, ftf.dtDet.Select("section=2").Single()["icode"]);
            }
            using (var ftp = new PrepFTP(IC) { ModNo = _modNo, PenNo = 100002, CalcNo = 1, PenSum = IC.FTFPSelectPenalty._ftfpp.Penalties })
            {
                Assert.True(ftp.PrepartData());
                Assert.Equal(23.0, ftp.dtDet.Select("section=4 and subsection=2").Sum(r => (double)r["penbalance"]), 2);
                Assert.Equal(270, ftp.dtDet.Select("section=5").Single()["icode"]);
            }
            Assert.Equal("", _shown);
        }

        [Fact]
        public void FailureToFileKeepsTheStoredExtendedDueDate()
        {
            // Return due 15 April 2019; the module's data give an extension to 15 July, the
            // penalty stores one to 15 October.
            AddModule(30, 2018, 12, 150, 20190610, 1000.0);
            if (IC.DMIProc == null) IC.DMIProc = new dsProc();
            Row(IC.DMIProc.ModVal, "ModNo", _modNo, "ValCD", 6025, "sValue", "20190715");
            Row(IC.DMIModule.PenaltySummary, "ModNo", _modNo, "PenNo", 100001, "RetDueDT", 20190415, "ExtRetDueDT", 20191015, "RunToDT", 20191015);
            DataSet ds = IC.DMIModule, g = IC.DMIGeneral;
            Assert.Equal(0, vdbDataLayer.SaveDataChanges(IC.CurrentDataFile.FilePath, ref ds, ref g));
            IC.DMIModule.AcceptChanges();
            Menu("FailPF");
            IC.PenaltyModuleSelection.SelectedModNo = _modNo;
            Call(_nav, "FailurToPayFileModuleSelection_GridClick", IC.PenaltyModuleSelection);
            TurnOn(IC.FTFPSelectPenalty, 100001, 1);
            Assert.Equal(20191015, IC.FTFPPenaltyDetail.ExtendedDue);
        }

        /// <summary>The module chosen in the failure to deposit screen's module list.</summary>
        void FailureToDepositModule()
        {
            Menu("FailDpt");
            IC.PenaltyModuleSelection.SelectedModNo = _modNo;
            Call(_nav, "FTDPenaltyModuleSelection_GridClick", IC.PenaltyModuleSelection);
        }

        /// <summary>Liabilities of 1,000 on the given dates, entered and saved on the ROFTL screen.</summary>
        void Liabilities(params int[] dates)
        {
            Call(_nav, "ModOptionFTD_Clicked", "ROFTL", 1);
            var roft = IC.FTDPenaltyRoftCtrl;
            var grid = (DataTable)roft.GetType().GetField("_dtGrid", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(roft);
            foreach (int d in dates)
                grid.Rows.Add(DataUtil.IntDateToDateTime(d), 1000.0);
            roft.DataChanged = true;
            Call(roft, "btnRoftSave_Click", null, EventArgs.Empty);
        }

        [Fact]
        public void FailureToDeposit()
        {
            // Form 941 for the first quarter of 2019, a monthly depositor: three deposits.
            AddModule(1, 2019, 3, 650, 20190215, -1000.0, 650, 20190320, -1000.0, 650, 20190501, -1000.0);
            FailureToDepositModule();
            // The liabilities of the quarter, one a month.
            Liabilities(20190110, 20190210, 20190310);
            // The deposits, linked as credits; their save saves the penalty.
            Call(_nav, "ModOptionFTD_Clicked", "CREDITS", 1);
            LinkAll();
            Call(_nav, "FTDPenaltyGeneralCtrl_process", 1);

            // February's deposit 5 days late costs 2% of 1,000; March's 16 days late 10%.
            PenaltyCompOut res = IC.FTDPenaltyGeneralCtrl.CompRegularResults;
            Assert.Equal("104001:120:180", string.Join(",", res.pen_res.Select(r => r.pencode + ":" + r.pen_amt + ":" + r.icode)));
            IC.FTDPenaltyGeneralCtrl.btnSave_Click(null, null);
            var saved = Saved(new dsPenFTD(), IC.CurrentDataFile.FilePath);
            Assert.Equal("Calculation 1", saved.PenFTDCalc.Single().CalcDesc);
            Assert.Equal(3000.0, saved.PenFTDLiability.Sum(l => l.LiabAMT));
            Assert.Equal(3, saved.PenFTDCredit.Count);

            // The calculation report, as the report selection prepares it.
            Call(_nav, "ModOptionFTD_Clicked", "REPORTS", 2);
            var rpt = (SetReportRun)Call(_nav, "CreateReportObject", IC.ReportSelection.pnlOpt, 10);
            Assert.Equal(3, rpt.dtDet.Select("section=1").Length);
            Assert.Equal(new[] { 650, 650, 650 }, rpt.dtDet.Select("section=2").Select(r => (int)r["crtc"]));
            Assert.Equal(new[] { 20.0, 100.0 }, rpt.dtDet.Select("section=3 and penamt > 0").Select(r => (double)r["penamt"]));
            Assert.Equal("180:120", string.Join(",", rpt.dtDet.Select("section=6").Select(r => r["crtc"] + ":" + r["penamt"])));
            Assert.Equal("", _shown);
        }

        [Fact]
        public void FailureToDepositFormInformationOf943()
        {
            // Form 943 for 2010 with one deposit; in its IRS form information an amount is typed
            // into line 12 of the calculation and the number of employees is cleared.
            int taxType = IntNetAppObj.Instance.StaticINData.TaxType.First(t => t.sDesc.Contains("943")).TaxType;
            AddModule(taxType, 2010, 12, 650, 20100215, -1000.0);
            FailureToDepositModule();
            Assert.Equal(104002, IC.FTDPenaltyGeneralCtrl.PenaltyNo);
            Call(_nav, "ModOptionFTD_Clicked", "IRS FORM INFO", 2);
            FTDFormInfoCtrl info = IC.FTDPenaltyFormInfo;
            var calc = Field<FarPoint.Win.Spread.FpSpread>(info, "sprdCalculate");
            calc.ActiveSheet.Cells[11, 5].Value = 1234.56;
            Call(info, "sprdCalculate_Change", calc, new FarPoint.Win.Spread.ChangeEventArgs(new FarPoint.Win.Spread.SpreadView(calc), 11, 5));
            Field<TabControl>(info, "tbControl").SelectedTab = Field<TabPage>(info, "PgGeneralInfo");
            var general = Field<FarPoint.Win.Spread.FpSpread>(info, "sprdGeneral");
            int row = Enumerable.Range(0, general.ActiveSheet.RowCount).First(r => Convert.ToInt32(general.ActiveSheet.Cells[r, 0].Value) == 14);
            general.ActiveSheet.Cells[row, 2].Value = null;
            Call(info, "sprdGeneral_Change", general, new FarPoint.Win.Spread.ChangeEventArgs(new FarPoint.Win.Spread.SpreadView(general), row, 2));
            Call(info, "btnSave_Click", null, EventArgs.Empty);

            var saved = Saved(new dsPenFTD(), IC.CurrentDataFile.FilePath);
            Assert.Equal(1234.56, saved.PenFTDFormDetail.Single().EICPayments);
            Assert.Equal(0, saved.PenFTDFormGeneral.Single().NumEmp);
        }

        /// <summary>
        /// The IRS form of a failure to deposit calculation (report 200), as the report selection
        /// prepares it: three liabilities of 1,000 in the period on the ROFTL screen, the deposits
        /// linked, and the form lines (name, value) entered via the IRS Form Info link.
        /// </summary>
        SetReportRun IRSForm(int taxType, int year, int month, int[] liabDates, params object[] formLines)
        {
            AddModule(taxType, year, month, 650, liabDates[2], -3000.0);
            FailureToDepositModule();
            Liabilities(liabDates);
            Call(_nav, "ModOptionFTD_Clicked", "CREDITS", 1);
            LinkAll();
            FTDGeneral g = IC.FTDPenaltyGeneralCtrl;
            Row(g.dtFTDFormDetail, new object[] { "ModNo", _modNo, "PenNo", g.PenaltyNo, "CalcNo", g.CalcNo }.Concat(formLines).ToArray());
            Call(_nav, "ModOptionFTD_Clicked", "REPORTS", 2);
            return (SetReportRun)Call(_nav, "CreateReportObject", IC.ReportSelection.pnlOpt, 200);
        }

        [Fact]
        public void IRSForm941Of2006()
        {
            // Withholding 1,470 plus social security (12.4% of 10,000) and Medicare (2.9% of
            // 10,000) tax: 3,000, the liability, so the form is in balance.
            SetReportRun rpt = IRSForm(1, 2006, 3, new[] { 20060110, 20060210, 20060310 },
                "TaxWithheld", 1470.0, "TaxableWages", 10000.0, "MedWages", 10000.0);
            DataRow form = rpt.dtDet.Rows.Cast<DataRow>().Single();
            Assert.Equal(new[] { 1240.0, 290.0, 3000.0, 3000.0 }, new[] { "line6b", "line7b", "line6", "line13" }.Select(c => (double)form[c]));
            Assert.Equal("", _shown);
        }

        [Fact]
        public void IRSForm943Of2019()
        {
            // Social security 1,240, Medicare 290 and withholding 1,270 less an adjustment of 200:
            // 3,000, the liability. No general form info (so no company name) and a voucher of
            // -12.34.
            SetReportRun rpt = IRSForm(11, 2019, 12, new[] { 20190110, 20190610, 20191210 },
                "TaxableWages", 10000.0, "MedWages", 10000.0, "TaxWithheld", 1270.0, "AdjOther", 200.0, "VoucherAMT", -12.34);
            DataRow form = rpt.dtDet.Rows.Cast<DataRow>().Single();
            Assert.Equal(new[] { 2800.0, 200.0, 3000.0 }, new[] { "line9", "line10", "line11" }.Select(c => (double)form[c]));
            DataRow voucher = rpt.dtFTDVoucher.Rows.Cast<DataRow>().Single();
            Assert.Equal(-12.0, (double)voucher["PayDollar"], 2);
            Assert.Equal("34", voucher["PaymtCents"]);
            Assert.Equal(" ", voucher["CmpyNm4L1"]);
            Assert.Equal("", _shown);
        }

        /// <summary>The module chosen in the estimated payment screen's module list.</summary>
        void EstimatedPayModule(int modNo)
        {
            IC.EstimatedPayModuleSelection.SelectedModNo = modNo;
            Call(_nav, "EstimatedPayModuleSelection_GridClick", IC.EstimatedPayModuleSelection);
        }

        /// <summary>
        /// Estimated payment penalty of the module: the screen's calculation takes the tax of the
        /// transcript, the payments are linked in part 4, the penalty is computed and saved, and
        /// the report's preparation (with the form lines) gets the rows of each underpaid span.
        /// </summary>
        DataTable EstimatedPayment(int penNo, double penalty, int penDate)
        {
            Menu("EstPay");
            EstimatedPayModule(_modNo);
            Assert.Equal(penNo, IC.EstimatedPaymentParts124._epss.PenNo);
            Call(_nav, "EstimatedPaymentParts124_Part4AddTxn", 4);
            LinkAll();
            Call(_nav, "EstimatedPaymentParts124_process", false);

            Assert.Equal(penNo + ":" + penalty + ":" + penDate, string.Join(",", IC.CompPenOut.pen_res.Select(r => r.pencode + ":" + r.pen_amt + ":" + r.pen_date)));
            Assert.Equal("170:" + penalty, string.Join(",", IC.PenaltyData.PenSuggest.Where(r => r.TranAmount != 0).Select(r => r.TranCode.Trim() + ":" + r.TranAmount)));

            Call(IC.EstimatedPaymentParts124, "btnTransSave_Click", null, EventArgs.Empty);
            DataSet saved = Saved(penNo == 101001 ? (DataSet)new dsPenEstPayCorp() : new dsPenEstPayInd(), IC.CurrentDataFile.FilePath);
            string pre = penNo == 101001 ? "PenEstCorp" : "PenEstInd";
            Assert.Single(saved.Tables[pre + "Calc"].Select("ModNo=" + _modNo));
            Assert.Equal(new[] { 2, 3, 4 }, saved.Tables[pre + "Payments"].Select("ModNo=" + _modNo).Select(r => (int)r["TxnNo"]).OrderBy(n => n));

            DataTable det;
            if (penNo == 101001)
                using (var prep = new PrepEstPayCorp(IC) { ModNo = _modNo, PenNo = penNo, FormYear = IC.EstimatedPaymentParts124._epss.FormYear, TaxYearEnd = IC.EstimatedPaymentParts124._epss.TaxYearEnd })
                {
                    Assert.True(prep.PrepartData());
                    det = prep.dtDet;
                }
            else
                using (var prep = new PrepEstPayInd(IC) { ModNo = _modNo, PenNo = penNo, FormYear = IC.EstimatedPaymentParts124._epss.FormYear, TaxYearEnd = IC.EstimatedPaymentParts124._epss.TaxYearEnd })
                {
                    Assert.True(prep.PrepartData());
                    det = prep.dtDet;
                }
            // The spans add up to the penalty (each rounded to the cent).
            Assert.InRange(det.Select("icode = 0").Sum(r => (double)r["nresult"]), penalty - .05, penalty + .05);
            Assert.Equal("", _shown);
            return det;
        }

        [Fact]
        public void EstimatedPaymentCorporate()
        {
            // Form 1120 for 2019, 40,000 of tax: installments of 10,000 paid on time, a month late,
            // a quarter late and not at all (to 15 March 2020).
            AddModule(2, 2019, 12, 150, 20200415, 40000.0, 660, 20190415, -10000.0, 660, 20190715, -10000.0, 660, 20191215, -10000.0);
            DataTable det = EstimatedPayment(101001, 294.24, 20200315);
            Assert.Equal(170, det.Select("icode <> 0").Single()["icode"]);
        }

        [Fact]
        public void EstimatedPaymentCorporateFiveMonthShortYear()
        {
            // Form 1120 for a short year of five months, August to December 2019, not the first
            // one: the second installment falls in the period's last month, as for a full year.
            AddModule(2, 2019, 12, 150, 20200415, 40000.0);
            Menu("EstPay");
            EstimatedPayModule(_modNo);
            IC.EstimatedPaymentProc.txtMonthsInPeriod.Text = "5";
            IC.EstimatedPaymentParts124._epss.ChangeMonthsInPeriod();
            IC.EstimatedPaymentProc.chkInitShortYear.Checked = false;
            var calc = Field<dsPenEstPayCorp.PenEstCorpCalcRow>(IC.EstimatedPaymentParts124._epss, "_penEstCompCalc");
            Assert.Equal(new[] { 20191115, 20191215, 0, 0 }, new[] { calc.InstDueDT1, calc.InstDueDT2, calc.InstDueDT3, calc.InstDueDT4 });
        }

        [Fact]
        public void EstimatedPaymentCorporateExceptionsOf1985()
        {
            // Form 1120 for 1985: exception 1 (row 0) is ticked, then the paired exception of row
            // 3 is ticked and unticked again, which leaves exception 1 alone (code 3); row 3
            // alone (code 2) unticked leaves none.
            AddModule(2, 1985, 12, 150, 19860315, 40000.0);
            Menu("EstPay");
            EstimatedPayModule(_modNo);
            var epss = IC.EstimatedPaymentParts124._epss;
            var part1 = Field<FarPoint.Win.Spread.FpSpread>(IC.EstimatedPaymentParts124, "sprPart1").ActiveSheet;
            var calc = Field<dsPenEstPayCorp.PenEstCorpCalcRow>(epss, "_penEstCompCalc");
            Assert.Equal(1985, epss.FormYear);
            var codes = new System.Collections.Generic.List<int>();
            foreach (var click in new[] { (0, true), (3, true), (3, false), (0, false), (3, true), (3, false) })
            {
                part1.Cells[click.Item1, 1].Value = click.Item2;
                epss.Part1OptionSelected(click.Item1, 1);
                codes.Add(calc.ExcNo);
            }
            Assert.Equal(new[] { 3, 7, 3, 0, 2, 0 }, codes);
        }

        [Fact]
        public void EstimatedPaymentIndividual()
        {
            // Form 1040 for 2019, 12,000 of tax: 90% of it in installments of 2,700; the last is
            // unpaid into 2020, a leap year.
            AddModule(30, 2019, 12, 150, 20200415, 12000.0, 660, 20190415, -2700.0, 660, 20190715, -2700.0, 660, 20200115, -2700.0);
            DataTable det = EstimatedPayment(101002, 90.88, 20200415);
            Assert.Contains(det.Select("icode = 0"), r => (int)r["daysinyr"] == 366);
        }

        /// <summary>Schedule A of the estimated payment screen computed for the given form year and seasonal or self-employment amounts.</summary>
        PenaltySystemData.SchASpreadLinesDataTable ScheduleA(int penNo, int formYear, Action<dsPenEstPayCorp.PenEstCorpSchedARow> corp, Action<dsPenEstPayInd.PenEstIndSchedAIRow> ind)
        {
            var c = new dsPenEstPayCorp().PenEstCorpSchedA.NewPenEstCorpSchedARow();
            var i = new dsPenEstPayInd().PenEstIndSchedAI.NewPenEstIndSchedAIRow();
            corp(c);
            ind(i);
            using (var p = new PenaltyPayFuncs { IC = IC, PenNo = penNo, FormYear = formYear, SchACorp = c, SchAInd = i })
            {
                Assert.Equal(0, p.CalcScheduleA(IC.EstimatedPaymentParts124));
                return p.SchASpreadLines;
            }
        }

        [Fact]
        public void ScheduleATaxesTheWholeIncomeOfEachPeriod()
        {
            AddModule(2, 2019, 12, 150, 20200415, 40000.0);
            Menu("EstPay");
            EstimatedPayModule(_modNo);
            // Seasonal method of a 2019 personal service corporation: 80,000 of annualized income
            // and 20,000 of extraordinary items in the first period, taxed together at 35%.
            var corp = ScheduleA(101001, 2019, c =>
            {
                c.STaxIncA1 = c.STaxIncB1 = c.STaxIncC1 = 25000.0;
                c.STaxIncE4 = c.STaxIncF4 = c.STaxIncG4 = 100000.0;
                c.STaxIncD1 = 20000.0;
                c.SExtraP1 = 20000.0;
                c.APSCorp = 1;
            }, i => { });
            Assert.Equal(100000.0, corp.FindByLineNum("line9c").ValueOne, 2);
            Assert.Equal(35000.0, corp.FindByLineNum("line23").ValueOne, 2);
            // A 2000 individual's first period: the tax of 10,000 of self-employment income is
            // both of its parts, social security and Medicare.
            var ind = ScheduleA(101002, 2000, c => { }, i => i.SelfP1 = 10000.0);
            Assert.Equal(ind.FindByLineNum("line32").ValueOne + ind.FindByLineNum("line34").ValueOne, ind.FindByLineNum("line13").ValueOne, 2);
            Assert.NotEqual(0.0, ind.FindByLineNum("line32").ValueOne);
        }

        [Fact]
        public void EstimatedPaymentIndividualDefaultsToAFullYear()
        {
            // Two Forms 1040 for 2019: the first is made a five-month period and saved; the second
            // then gets the default calculation of a full year.
            AddModule(30, 2019, 12, 150, 20200415, 12000.0);
            int first = _modNo;
            AddModule(30, 2019, 12, 150, 20200415, 8000.0);
            Menu("EstPay");
            EstimatedPayModule(first);
            IC.EstimatedPaymentProc.txtMonthsInPeriod.Text = "5";
            IC.EstimatedPaymentParts124._epss.ChangeMonthsInPeriod();
            Call(IC.EstimatedPaymentParts124, "btnTransSave_Click", null, EventArgs.Empty);
            EstimatedPayModule(_modNo);
            dsPenEstPayInd.PenEstIndCalcRow calc = IC.DMIPenEstPayInd.PenEstIndCalc.FindByModNoPenNo(_modNo, 101002);
            Assert.Equal(new[] { 12, 20190415, 20190615 }, new[] { calc.MonthsInPeriod, calc.InstDueDT1, calc.InstDueDT2 });
        }

        [Fact]
        public void FraudPenalty()
        {
            // Form 1040 for 2018: the return's tax and two deficiency assessments after examination.
            AddModule(30, 2018, 12, 150, 20190415, 5000.0, 300, 20200610, 2000.0, 300, 20200810, 1000.0);
            Menu("AccRelated");
            IC.PenaltyModuleSelection.SelectedModNo = _modNo;
            Call(_nav, "AccRPenaltyModuleSelection_GridClick", IC.PenaltyModuleSelection);
            var sel = IC.AccRSelectPenalty;
            var sprd = (FarPoint.Win.Spread.FpSpread)sel.GetType().GetField("sprdPenSel", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(sel);
            // A line is added and the fraud penalty chosen in it.
            Call(sel, "btnAddLine_Click", null, EventArgs.Empty);
            var combo = new FarPoint.Win.FpCombo();
            combo.Items.Add("Fraud");
            combo.ItemData.Add("102001");
            combo.SelectedIndex = 0;
            Call(sel, "sprdPenSel_ComboCloseUp", sprd, new FarPoint.Win.Spread.EditorNotifyEventArgs(new FarPoint.Win.Spread.SpreadView(sprd), combo, sel.ActivePenalties.Count - 1, 4));
            TurnOn(sel, 102001, 1);
            Assert.Equal(75.0, IC.AccRPenaltyDetail.Rate);
            Call(_nav, "AccRPenaltyDetail_addTxn", PenTranType.fraudTaxAdj);
            LinkAll();
            Call(_nav, "AccRPenaltyProcessing_process", false);

            // 75% of the 3,000 of deficiencies, suggested as a fraud penalty assessed with the last one.
            Assert.Equal("102001:2250:320:20200810", string.Join(",", IC.CompPenOut.pen_res.Select(r => r.pencode + ":" + r.pen_amt + ":" + r.icode + ":" + r.pen_date)));
            Assert.Equal("320:2250", string.Join(",", IC.PenaltyData.PenSuggest.Where(r => r.TranAmount != 0).Select(r => r.TranCode.Trim() + ":" + r.TranAmount)));

            // A negative tax override is typed as the box shows one, in brackets, and saved as it stands.
            Find(IC.AccRPenaltyDetail, "ntbTaxOverrideAmt").Text = "(500.00)";
            sel.btnSave_Click(null, null);
            var saved = Saved(new dsPenFraud(), IC.CurrentDataFile.FilePath);
            Assert.Equal(1, saved.PenFraudCalc.Single().On);
            Assert.Equal(-500.0, saved.PenFraudCalc.Single().OverAdjAMT);
            Assert.Equal(new[] { 2, 3 }, saved.PenFraudTaxAdj.Select(r => r.TxnNo).OrderBy(n => n));

            // The return's tax linked as the total tax is reported in the total tax section (1), apart from the adjustments.
            Call(_nav, "AccRPenaltyDetail_addTxn", PenTranType.fraudTotalTax);
            LinkAll();
            using (var prep = new PrepFraudAccuracy(IC) { ModNo = _modNo, PenNo = 102001, CalcNo = 1, RMNo = sel._arp.RMNo, Penalties = sel._arp.Penalties })
            {
                Assert.True(prep.PrepartData());
                DataRow calc = prep.dtDet.Select("section=2").Single();
                Assert.Equal(new object[] { 75.0, 3000.0, 2250.0 }, new[] { calc["rate"], calc["adj_tot"], calc["penres"] });
                Assert.Equal(320, prep.dtDet.Select("section=3").Single()["icode"]);
                Assert.Equal(150, prep.dtDet.Select("section=1").Single()["icode"]);
            }
            Assert.Equal("", _shown);
        }
    }
}
