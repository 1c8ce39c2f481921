using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DataVdb;
using InterestNet;
using InterestNetSingleton;
using TypedDataSets;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The shipped StaticINData.dat (made by the build from data/StaticINData.sql) read as the start reads it,
    /// in the transaction screens, and the custom interest file the program creates as the rate plug-in saves it.
    /// </summary>
    public class StaticDataTests
    {
        static readonly string Bin = Path.GetDirectoryName(new Uri(typeof(Mainform2).Assembly.CodeBase).LocalPath);

        public StaticDataTests()
        {
            vdbDataLayer.IRPW = vdbDataLayer.OIRPW = "InterestNet-System";
        }

        /// <summary>Advanced settings screen of transaction 1 of module 1 (code tranCD, GATT reduction gatt), loaded as the single module screen loads it.</summary>
        static TransAdvancedCtrl Advanced(Form host, int tranCD, int gatt)
        {
            IntNetAppObj ind = IntNetAppObj.Instance;
            string file = Path.Combine(Bin, "MimeLix/CommonCentralData/StaticINData.dat");
            vdbDataLayer.ReadOnly = true;
            ind.StaticINData = new StaticINData();
            Assert.Equal(0, vdbDataLayer.LoadVDBtoDS(ind.StaticINData, file));
            ind.HardCodedData = new HardCodedCentralData();
            Assert.Equal(0, vdbDataLayer.LoadVDBtoDS(ind.HardCodedData, file, new string[] { "GATTReductionCDs", "SuspensionCDs" }));
            vdbDataLayer.ReadOnly = false;

            var IC = new IntNetCtrls { DMIModule = new dsModule(), TransDataSet = new TransData() };
            DataRow t = IC.DMIModule.Transcript.NewRow();
            foreach (DataColumn c in t.Table.Columns)
                t[c] = c.DataType == typeof(string) ? "" : Convert.ChangeType(0, c.DataType);
            t["ModNo"] = 1; t["TxnNo"] = 1; t["TranCD"] = tranCD; t["ReduceGATT"] = gatt;
            IC.DMIModule.Transcript.Rows.Add(t);
            var adv = new TransAdvancedCtrl();
            host.Controls.Add(adv);
            using (var cdu = new ControlDataUtils(IC, ControlGroup.SingleModule))
                cdu.LoadSingleModuleParent(adv);
            adv.GATTOn = true;
            adv.LoadControl(1, 1, tranCD);
            return adv;
        }

        [Fact]
        public void TransactionCodesShowTheirDescriptionAndAreOfferedForFederalModules()
        {
            using (var host = new Form())
            {
                TransAdvancedCtrl adv = Advanced(host, 670, 0);
                Assert.Equal("TC 670  Subsequent payment", adv.Controls.Find("lblTranCode", true).Single().Text);
            }
            var list = new TransCodeStringArrays(IntNetAppObj.Instance.StaticINData);
            list.loadTransCodeStringArrays(1, false, false, true, true);
            Assert.Equal("Unknown", list.TCDescList[0]);
            Assert.Contains("150 Tax assessed on the return", list.TCDescList);
        }

        [Fact]
        public void AdvancedSettingsShowTheTransactionsGattReduction()
        {
            using (var host = new Form())
            {
                TransAdvancedCtrl adv = Advanced(host, 150, 2);
                var cmb = (ComboBox)adv.Controls.Find("cmbGattRed", true).Single();
                Assert.Equal("PST", cmb.Text);
                Assert.Equal(4, cmb.Items.Count);
            }
        }

        [Fact]
        public void NewCustomInterestFileKeepsTheVersionTheRatePlugInWrites()
        {
            string file = Path.Combine(Path.GetTempPath(), "CustInt" + Guid.NewGuid().ToString("N") + ".VISF");
            Assert.Equal(0, vdbDataLayer.CreateNewCustIntVISF(file, true));
            var custInt = new CustInt();
            Assert.Equal(0, vdbDataLayer.LoadVDBtoDS(custInt, file));
            var plugIn = new InterestRateControl.DataSets.JurInt();
            plugIn.Merge(custInt);
            plugIn.VersionControl[0].IntNet = "7.1.0";
            DataSet ds = plugIn;
            Assert.Equal(0, vdbDataLayer.SaveVISFDataChanges(file, ref ds, new string[] { "DecIntTbls", "InterestTbls", "VersionControl" }));
            custInt = new CustInt();
            Assert.Equal(0, vdbDataLayer.LoadVDBtoDS(custInt, file));
            Assert.Equal("7.1.0", custInt.VersionControl.Single().IntNet);
            File.Delete(file);
        }
    }
}
