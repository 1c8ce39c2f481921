using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataVdb;
using InterestNet;
using InterestNetSingleton;
using TypedDataSets;
using VistaDB.Provider;
using Xunit;
using static Tests.Shared;

namespace Tests
{
    /// <summary>
    /// Jobs that rest on the start data alone: the program started as InterestNetStartTests starts it, on the files
    /// shipped under bin/MimeLix and what the first start makes itself.
    /// </summary>
    public class StartDataTests
    {
        static readonly string Central = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "/MimeLix/CommonCentralData/";

        public StartDataTests()
        {
            vdbDataLayer.IRPW = vdbDataLayer.OIRPW = "InterestNet-System";
            vdbDataLayer.BCPW = vdbDataLayer.OBCPW = vdbDataLayer.OldDMI = "InterestNet-Client";
            vdbDataLayer.CRPW = vdbDataLayer.OPW = "InterestNet-Help";
        }

        /// <summary>
        /// The first start makes the custom interest file; opening a client file whose module uses a custom table of
        /// its own (as a file from another machine holds it) then copies that table into it.
        /// </summary>
        [Fact]
        public void OpeningAFileSyncsItsCustomTableIntoTheFileTheStartMade()
        {
            using (var main = InterestNetStartTests.NewMain())
            {
                main.Show();
                Assert.True(File.Exists(Central + "CustInt.VISF"));
                string path = InterestNetStartTests.NewClientFile("CUSTOM RATES");
                int err = 0;
                using (VistaDBConnection c = vdbDataLayer.OpenVDB(ref err, path, "ExclusiveReadWrite", vdbDataLayer.BCPW, ""))
                    new VistaDBCommand(vdbDataLayer.CreateCustIntVISFTables() + ";INSERT INTO TblInfo (TblName, UpdateCnt) VALUES ('DecIntTbls', 1);" +
                        "INSERT INTO TblInfo (TblName, UpdateCnt) VALUES ('InterestTbls', 1);INSERT INTO DecIntTbls VALUES (1, 777777, 'Under', 'LCU', 'Over', 'GATT', '0', 0, 0, 0, 0, 0, 'File table', '', '', 20240101, 900);" +
                        "INSERT INTO InterestTbls VALUES (777777, 20240101, 20991231, 0, 5.5, 7.5, 4.5, 3, 0, 0, 0);" +
                        "UPDATE Module SET IntNo = 777777;", c).ExecuteNonQuery();
                main.OpenFile(ref path);
                Assert.Equal(path, main.FileName);
                var custInt = new DataSet();
                Assert.Equal(0, vdbDataLayer.LoadVDBtoDS(custInt, Central + "CustInt.VISF"));
                Assert.Equal("File table", custInt.Tables["DecIntTbls"].Rows.Find(777777)["sDesc"]);
                Assert.Equal("File table", IntNetAppObj.Instance.CustInt.DecIntTbls.FindByIntNo(777777).sDesc);
                main.Close();
                File.Delete(path);
            }
        }

        /// <summary>The short code list (TCList 1) new free-version modules use: the 5000 series, then the netting entry.</summary>
        [Fact]
        public void ShortCodeListOffersTheFiveThousandSeries()
        {
            using (var main = InterestNetStartTests.NewMain())
            {
                var list = new TransCodeStringArrays(IntNetAppObj.Instance.StaticINData);
                list.loadTransCodeStringArrays(1, false, true, true, true);
                Assert.Equal(new[] { "0", "5000", "5005", "5010", "5020", "5050", "5060", "5065", "-9999" }, list.TCList);
                Assert.Equal("Tax Assessment", list.TCDescList[1]);
            }
        }

        static dsModule OneModule(int modStatus)
        {
            var m = new dsModule();
            dsModule.ModuleRow mod = m.Module.NewModuleRow();
            mod.ModNo = 1; mod.IDNo = "12-3456789"; mod.TaxType = 2; mod.TaxYear = 2023; mod.TaxMonth = 12; mod.JurCD = 1; mod.ModStatus = modStatus;
            m.Module.AddModuleRow(mod);
            dsModule.TranscriptRow t = m.Transcript.NewTranscriptRow();
            t.ModNo = 1; t.TxnNo = 1; t.RefNo = 10; t.TranCD = 150; t.TxnDT = 20240415; t.TxnAMT = 1000; t.TranType = 10;
            m.Transcript.AddTranscriptRow(t);
            return m;
        }

        /// <summary>Compare Files: each module's status splits into its underpayment and overpayment parts.</summary>
        [Fact]
        public void ComparedModulesShowTheirStatusAndReason()
        {
            using (var main = InterestNetStartTests.NewMain())
            using (var compare = new PrepTranscriptCompare(main.IC) { FileAData = OneModule(4), FileBData = OneModule(3),
                SelectedAModules = new List<int> { 1 }, SelectedBModules = new List<int> { 1 }, FileNameA = "A.DMI", FileNameB = "B.DMI" })
            {
                Assert.True(compare.PrepartData(true));
                DataRow row = compare.dtDet.Rows[0];
                Assert.Equal(new object[] { "Closed", "Open" }, new[] { row["mod_status"], row["modstat2"] });
            }
        }

        /// <summary>
        /// Compare Files, matching modules, "all other" entries only: an A module file B does not hold is
        /// left out, and of the A entries only the one excluded with an ordinary code is reported.
        /// </summary>
        [Fact]
        public void ComparedFilesLeaveOutUnmatchedModulesAndUnchosenEntries()
        {
            dsModule a = OneModule(4), b = OneModule(4);
            dsModule.ModuleRow mod = a.Module.NewModuleRow();
            mod.ItemArray = a.Module[0].ItemArray; mod.ModNo = 2; mod.TaxYear = 2022;
            a.Module.AddModuleRow(mod);
            Row(a.Transcript, "ModNo", 1, "TxnNo", 2, "RefNo", 11, "TranCD", 670, "TxnDT", 20240501, "TxnAMT", -500.0, "TranType", 10, "Excluded", 1, "ExcludeCD", 21);
            b.Transcript[0].Delete();
            b.AcceptChanges();
            using (var main = InterestNetStartTests.NewMain())
            using (var compare = new PrepTranscriptCompare(main.IC) { FileAData = a, FileBData = b, AllOtherTransactions = true,
                SelectedAModules = new List<int> { 1, 2 }, SelectedBModules = new List<int> { 1 }, FileNameA = "A.DMI", FileNameB = "B.DMI" })
            {
                Assert.True(compare.PrepartData(true));
                Assert.Equal(new[] { 2 }, compare.dtDet.Rows.Cast<DataRow>().Select(r => (int)r["tr1recno"]));
            }
        }

        /// <summary>A penalty run hands the engine its module's rate table under the name the engine parses.</summary>
        [Fact]
        public void PenaltyRunHandsTheEngineTheModulesRateTable()
        {
            using (var main = InterestNetStartTests.NewMain())
            {
                var IC = new IntNetCtrls { DMIModule = OneModule(3), DMIPenFTFP = new dsPenFTFP() };
                IC.DMIModule.Module[0].IntNo = 1001;
                var summary = new dsModule.PenaltySummaryDataTable();
                Row(summary, "ModNo", 1, "PenNo", 100002, "RetDueDT", 20240415, "RunToDT", 20240915);
                var calcs = new PenaltySystemData.CalcNosDataTable();
                Row(calcs, "CalcNo", 1, "PenNo", 100002);
                Row(IC.DMIPenFTFP.PenFTFPCalc, "ModNo", 1, "PenNo", 100002, "CalcNo", 1, "On", 1);
                var ci = new PenaltyCompIn();
                using (var load = new loadPenaltyIn(ref IC) { ModNo = 1, CalcNos = calcs, PenaltySummary = summary, RetDueDate = new DateTime(2024, 4, 15) })
                    Assert.Equal(0, load.LoadPenCompIn(ref ci));

                PenaltyCompCSharpToC.rpinttbls[] rates = new PenaltyCompCSharpToC().PrepIntDat(ci.InDatFtm);
                PenaltyCompCSharpToC.rpinttbls q = rates.Single(r => r.beg_date == 20240401);
                Assert.Equal(new[] { 1, 1001 }, new[] { q.jur, q.tblno });
                Assert.Equal(8.0, q.runder);
            }
        }

        /// <summary>The lists two screens offer: the issues of a quick calc run set, Easy Interest's reports.</summary>
        [Fact]
        public void RunSetIssuesAndEasyInterestReportsAreListed()
        {
            using (var main = InterestNetStartTests.NewMain())
            using (var runSet = new QuickCalcRunSetEditCtrl(main.IC))
            {
                typeof(QuickCalcRunSetEditCtrl).GetMethod("LoadIssueList", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(runSet, null);
                var issues = (DataTable)((ListBox)runSet.Controls.Find("lbIssues", true).Single()).DataSource;
                Assert.Equal(new object[] { 1, "CLAIM", 2, "MAXIMUM VALUE", 3, "ZERO BALANCE" }, issues.Rows.Cast<DataRow>().SelectMany(r => new[] { r["IssueNo"], r["IssueDesc"] }));

                var reports = (DataTable)Call(Nav(main), "ReportSelection_GetReportList", CalcTypes.EasyInterest);
                Assert.Equal(new object[] { 490, 501, 510, 530 }, reports.Rows.Cast<DataRow>().Select(r => r["RepRec"]));
            }
        }
    }
}
