using System;
using System.Data;
using System.Linq;
using InterestNet;
using TypedDataSets;
using Xunit;
using static Tests.Shared;

namespace Tests
{
    /// <summary>
    /// Posted netting as the licence check and the remove dialog see it, and the module
    /// computation report (110, net of each component of interest).
    /// </summary>
    public class NettingAndReportTests
    {
        [Fact]
        public void PostedNettingDatesAreTheDatesOfNettingEntriesLatestFirst()
        {
            var IC = new IntNetCtrls { DMIModule = new dsModule() };
            Row(IC.DMIModule.Transcript, "ModNo", 1, "TxnNo", 1, "TranCD", 150, "TxnDT", 20200401);
            Row(IC.DMIModule.Transcript, "ModNo", 1, "TxnNo", 2, "TranCD", 1500, "TxnDT", 20200115);
            Row(IC.DMIModule.Transcript, "ModNo", 1, "TxnNo", 3, "TranCD", 1705, "TxnDT", 20200301);
            Row(IC.DMIModule.Transcript, "ModNo", 2, "TxnNo", 1, "TranCD", 1520, "TxnDT", 20200301);
            using (var frm = new RemoveNettingFrm(IC))
                Assert.Equal(new[] { new DateTime(2020, 3, 1), new DateTime(2020, 1, 15) }, frm.DateList);
        }

        [Fact]
        public void NetComponentReportSumsEachBucketOverTheRunAndLeavesOutTheTotals()
        {
            var ind = InterestNetSingleton.IntNetAppObj.Instance;
            if (ind.StaticINData == null)
                ind.StaticINData = new StaticINData();
            if (!ind.StaticINData.Bucket.Any(b => b.BuckNo == 1000))
                Row(ind.StaticINData.Bucket, "BuckNo", 1000, "BuckDesc", "Tax");
            string desc = ind.StaticINData.Bucket.First(b => b.BuckNo == 1000).BuckDesc;
            var IC = new IntNetCtrls { RunCompsOut = new RunCompsOut() };
            Row(IC.RunCompsOut.TranRes, "RunSet", 1, "AppBuck", 1000, "iDate", 20200101, "OpenBal", 100.0, "NewInt", 5.0, "CloseBal", 105.0);
            Row(IC.RunCompsOut.TranRes, "RunSet", 1, "AppBuck", 1000, "iDate", 20200401, "OpenBal", 105.0, "NewInt", 6.0, "AppAmount", -50.0, "CloseBal", 61.0);
            Row(IC.RunCompsOut.TranRes, "RunSet", 1, "AppBuck", 5000, "iDate", 20200401, "NewInt", 11.0);
            Row(IC.RunCompsOut.TranRes, "RunSet", 2, "AppBuck", 1000, "iDate", 20200401, "NewInt", 99.0);
            using (var prep = new PrepModComp(ReportRequester.MainModule, IC) { RepNo = 110, ModNo = 1 })
            {
                Assert.True(prep.PrepartData());
                DataRow row = prep.dtDet.Rows.Cast<DataRow>().Single();
                Assert.Equal(new object[] { 1000, desc, 100.0, 11.0, -50.0, 61.0 },
                    new[] { row["AppBuck"], row["BuckDesc"], row["OpenBal"], row["NewInt"], row["AppAmount"], row["CloseBal"] });
            }
        }
    }
}
