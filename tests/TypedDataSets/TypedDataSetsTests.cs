/*
 * Builds a new data file holding the tables of two typed DataSets, saves rows through the typed
 * row classes and reads them back into fresh sets. Load passes each set's own table names, so only
 * those tables are read from the file. The round trip checks values set on rows, a lookup by key,
 * and the defaults of columns that were never set.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using DataVdb;
using TypedDataSets;
using Xunit;

namespace Tests
{
    public class TypedDataSetsTests
    {
        private static void Load(DataSet ds, string file)
        {
            string[] names = ds.Tables.Cast<DataTable>().Select(t => t.TableName).ToArray();
            Assert.Equal(0, vdbDataLayer.LoadVDBtoDS(ds, file, names));
        }

        [Fact]
        public void ClientFileTablesLoadIntoTypedRows()
        {
            string dir = Path.Combine(Path.GetTempPath(), "tds" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                vdbDataLayer.IRPW = "InterestNet-System"; vdbDataLayer.OIRPW = "ir-old";
                vdbDataLayer.BCPW = "InterestNet-Client"; vdbDataLayer.OBCPW = "bc-old";
                string file = dir + "/Typed.DMI";
                var info = new DataTable();
                // The list names the DataSet types whose tables the new file gets; 0 is the
                // success code that every data-layer call here is checked against.
                Assert.Equal(0, vdbDataLayer.CreateNewVdb(file, true, new ArrayList { "dsGeneral", "dsModule" }, ref info));
                DataSet g = new dsGeneral(), m = new dsModule();
                Load(g, file);
                Load(m, file);
                var mods = (dsModule)m;
                dsModule.ModuleRow mod = mods.Module.NewModuleRow();
                mod.ModNo = 1; mod.IDNo = "12-3456789";
                mods.Module.AddModuleRow(mod);
                dsModule.TranscriptRow txn = mods.Transcript.NewTranscriptRow();
                txn.ModNo = 1; txn.TxnNo = 2; txn.TranCD = 150; txn.TxnDT = 20200415; txn.TxnAMT = 1250.5;
                mods.Transcript.AddTranscriptRow(txn);
                mods.TIN.AddTINRow("12-3456789", "John Smith", 1);
                dsGeneral.FileInfoRow fi = ((dsGeneral)g).FileInfo.NewFileInfoRow();
                fi.nVersion = 0; fi.FileName = "Typed"; fi.Identifier = 7;
                ((dsGeneral)g).FileInfo.AddFileInfoRow(fi);
                Assert.Equal(0, vdbDataLayer.SaveDataChanges(file, ref m, ref g));
                // The general set's FileInfo row is saved by a second call that passes that set in
                // both positions.
                Assert.Equal(0, vdbDataLayer.SaveDataChanges(file, ref g, ref g));

                var mods2 = new dsModule();
                var gen2 = new dsGeneral();
                Load(mods2, file);
                Load(gen2, file);
                Assert.Equal(7, gen2.FileInfo[0].Identifier);
                Assert.Equal("John Smith", mods2.TIN.FindByIDNo("12-3456789").TPName);
                // Single also asserts that exactly one transcript row for module 1 came back.
                dsModule.TranscriptRow back = mods2.Transcript.Single(r => r.ModNo == 1);
                // The four fields are compared as one array, so a failure shows every value that
                // was read back.
                Assert.Equal(new object[] { 2, 150, 20200415, 1250.5 }, new object[] { back.TxnNo, back.TranCD, back.TxnDT, back.TxnAMT });
                // Columns not set take the DataSet's defaults (as in 014's dsModule), which the file keeps.
                dsModule.ModuleRow modBack = mods2.Module.FindByModNo(1);
                Assert.Equal(19950101, modBack.GattDT);
                Assert.Equal("Unknown", modBack.TaxStatus);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
