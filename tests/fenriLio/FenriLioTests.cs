/*
 * Drives the adapter that keeps DataSet tables in a line-based data file, either inside a
 * password-protected zip or as plain text, with the table layout taken from a meta file. Setup
 * writes that meta file into a new temporary directory, declaring table 1000 with an integer, a
 * string and a double field. The tests fill, change and save rows through one adapter and read
 * them back with a new one. They also check how a file whose records are split around another
 * table is joined up. The remaining tests check the errors for a missing zip entry and for saving
 * a row already deleted from the file.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using fenriLio;
using Xunit;

namespace Tests
{
    public class FenriLioTests
    {
        // Meta file: table 1000, one record per field of type 1 (10 type, 11 field, 12 format, 13 default, 14 name).
        static string Setup(out string dir)
        {
            dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            string meta = Path.Combine(dir, "vtbltypes.txt");
            File.WriteAllLines(meta, new[] { "1", "T1000",
                "R1", "101", "1110", "12I", "14F10RecMod",
                "R2", "101", "1111", "12S", "14F11IDNo",
                "R3", "101", "1112", "12D", "130", "14F12Amount" });
            return meta;
        }

        /// <summary>
        /// Record R2 of table 1000 is split: its field 11 line comes before the table 9999 block
        /// and its field 10 line comes after the second T1000. The record is only whole once the
        /// two parts are joined.
        /// </summary>
        static readonly string[] Fragmented = { "4", "T1000", "R2", "11B", "T9999", "R1000", "101", "T1000", "R1", "107", "11A", "R2", "105" };

        [Fact]
        public void DataFileIsMadeFilledSavedAndReadBack()
        {
            string meta = Setup(out string dir), zip = Path.Combine(dir, "CLIENT.DMI");
            // Creates the zip and its data entry; daAddTables then adds table 1000 to it before
            // the first fill.
            vfadapterTS.daCreateFile(zip, "pw", "MODMAIN.TXT");
            var da = new vfadapterTS("INT", meta, 1000, zip, "pw", "MODMAIN.TXT", 9999, null);
            int loop = -1;
            da.daAddTables(new[] { 1000 }, new[] { 1 }, false, ref loop);

            var ds = new DataSet();
            da.daFill(ds, null, ref loop);
            foreach (int mod in new[] { 7, 8 })
            {
                DataRow r = ds.Tables["1000"].NewRow();
                r["F10RecMod"] = mod;
                r["F11IDNo"] = "12-345";
                ds.Tables["1000"].Rows.Add(r);
            }
            // GetChanges hands over only the two added rows.
            da.daUpdate(ds.GetChanges(), false, ref loop);

            var ds2 = new DataSet();
            da.daFill(ds2, null, ref loop);
            ds2.Tables["1000"].Select("F10RecMod = 7")[0]["F12Amount"] = 12.5;
            ds2.Tables["1000"].Select("F10RecMod = 8")[0].Delete();
            // One save carries both an edit and a delete; the read through a new adapter then
            // finds a single row, showing that record 8 was removed and the edit reached record 7.
            da.daUpdate(ds2.GetChanges(), false, ref loop);

            var ds3 = new DataSet();
            int rtnVal = -1;
            new vfadapterTS("INT", meta, 1000, zip, "pw", "MODMAIN.TXT", 9999, null).daFill(ds3, null, ref rtnVal);
            Assert.Equal(3, rtnVal);
            DataRow row = ds3.Tables["1000"].Rows.Cast<DataRow>().Single();
            Assert.Equal(7, (int)row["F10RecMod"]);
            Assert.Equal("12-345", row["F11IDNo"]);
            Assert.Equal(12.5, (double)row["F12Amount"]);
        }

        [Fact]
        public void FragmentedFileIsCompactedByDefragerAndThenRead()
        {
            string meta = Setup(out string dir), zip = Path.Combine(dir, "CLIENT.DMI");
            using (var z = new dmiZip.zip(10, 100, true))
                z.zipToFile(zip, "pw", "DATA.TXT", Fragmented, true);

            using (var defrager = new vfDefragerLib.defragerlib())
                defrager.defrag(zip, "DATA.TXT", "pw");

            using (var z = new dmiZip.zip(10, 100, true))
                Assert.Equal(new[] { "4", "T1000", "R1", "107", "11A", "R2", "105", "11B", "T9999", "R1000", "101" },
                    z.unzipFile(zip, "pw", "DATA.TXT", true));
            var ds = new DataSet();
            int loop = -1;
            new vfadapterTS("INT", meta, 1000, zip, "pw", "DATA.TXT", 9999, null).daFill(ds, null, ref loop);
            Assert.Equal(4, loop);
            // Record 5's IDNo comes from the line that sat before the table 9999 block, which
            // shows the two parts were joined.
            Assert.Equal("B", ds.Tables["1000"].Select("F10RecMod = 5")[0]["F11IDNo"]);
        }

        [Fact]
        public void FragmentedTextFileIsReadThroughTheDefragerWithoutRewritingIt()
        {
            string meta = Setup(out string dir), file = Path.Combine(dir, "SYSDATA_AAS.TXT");
            fendeNex.mibeMex.util.textWrite(Fragmented, file);

            var ds = new DataSet();
            int loop = -1;
            // With no zip and no password, the adapter reads the text file directly.
            new vfadapterTS("AAS", meta, 1000, null, null, file, 9999, null).daFill(ds, null, ref loop);

            Assert.Equal(0, loop);
            Assert.Equal(2, ds.Tables["1000"].Rows.Count);
            Assert.Equal("A", ds.Tables["1000"].Select("F10RecMod = 7")[0]["F11IDNo"]);
            // The file still holds its fragmented lines and no .ctl file is left in the directory,
            // so the read joined the parts without rewriting anything.
            Assert.Equal(Fragmented, File.ReadAllLines(file));
            Assert.Empty(Directory.GetFiles(dir, "*.ctl"));
        }

        [Fact]
        public void MissingDataFileInZipGivesTheMessageDataUtilLooksFor()
        {
            string meta = Setup(out string dir), zip = Path.Combine(dir, "CLIENT.DMI");
            vfadapterTS.daCreateFile(zip, "pw", "MODMAIN.TXT");
            int loop = -1;
            var ex = Assert.Throws<Exception>(() =>
                new vfadapterTS("AAS", meta, 1000, zip, "pw", "AASDATA.TXT", 9999, null).daFill(new DataSet(), null, ref loop));
            // The middle part is the message unzipFile throws when the entry is missing; the text
            // around it comes from the adapter.
            Assert.Equal("In daFill---Could Not Extract String from Zip---IN beginIO", ex.Message);
        }

        [Fact]
        public void StaleRowFailsTheSaveUnlessContinueUpdateOnError()
        {
            string meta = Setup(out string dir), zip = Path.Combine(dir, "CLIENT.DMI");
            vfadapterTS.daCreateFile(zip, "pw", "DATA.TXT");
            var da = new vfadapterTS("INT", meta, 1000, zip, "pw", "DATA.TXT", 9999, null);
            int loop = -1;
            da.daAddTables(new[] { 1000 }, new[] { 1 }, false, ref loop);
            var ds = new DataSet();
            da.daFill(ds, null, ref loop);
            ds.Tables["1000"].Rows.Add(ds.Tables["1000"].NewRow());
            da.daUpdate(ds.GetChanges(), false, ref loop);
            // Clear empties the table so the refill holds only the rows read from the file.
            ds.Tables["1000"].Clear();
            da.daFill(ds, null, ref loop);
            DataSet stale = ds.Copy();
            ds.Tables["1000"].Rows[0].Delete();
            da.daUpdate(ds.GetChanges(), false, ref loop);
            // The copy still holds the row that the save before it has just removed from the file,
            // so editing it makes a stale change.
            stale.Tables["1000"].Rows[0]["F11IDNo"] = "X";

            da.ContinueUpdateOnError = false;
            Assert.Throws<Exception>(() => da.daUpdate(stale.GetChanges(), false, ref loop));
            da.ContinueUpdateOnError = true;
            DataSet back = da.daUpdate(stale.GetChanges(), false, ref loop);
            // With ContinueUpdateOnError set, the failed row comes back marked with an error
            // instead of the save throwing.
            Assert.True(back.Tables["1000"].Rows[0].HasErrors);
        }
    }
}
