/*
 * Runs ChangeDataSource.ProcessFile on client files made by ClientFiles. A copy's transcript rows
 * all take the new source while the original keeps its own. The copy gets a fresh identifier
 * listed in the local file list. A missing file returns -3 without being created.
 */
using System.ComponentModel;
using System.IO;
using DataSourceUtil;
using TypedDataSets;
using Xunit;

namespace Tests
{
    public class DataSourceUtilTests
    {
        private static int Change(string file, SetDataSource src)
        {
            // WorkerReportsProgress is set because BackgroundWorker.ReportProgress throws
            // InvalidOperationException without it; the worker is never started here.
            var cds = new ChangeDataSource { FileName = file, Src = src, ReportProgress = new BackgroundWorker { WorkerReportsProgress = true } };
            // ProcessFile returns 0 on success and -3 for a missing file, as the tests show.
            return cds.ProcessFile();
        }

        [Fact]
        public void EveryTranscriptRowOfTheCopyGetsTheNewSourceAndTheCopyIsRegistered()
        {
            using (var cf = new ClientFiles())
            {
                string file = cf.Make("Client.DMI", (m, p) => { m.Transcript.AddTranscriptRow(NewTxn(m, 1)); m.Transcript.AddTranscriptRow(NewTxn(m, 2)); });
                // As Form1 does for "Change copy": the copy is processed, the original stays.
                string copy = Path.Combine(cf.Dir, "Client - Copy.DMI");
                // Both files start identical, so any difference afterwards comes from ProcessFile.
                File.Copy(file, copy);
                Assert.Equal(0, Change(copy, SetDataSource.User));
                // SetDataSource.User writes 0 into every transcript row of the copy.
                Assert.All(ClientFiles.Load(new dsModule(), copy).Transcript, r => Assert.Equal(0, r.DataSrce));
                Assert.All(ClientFiles.Load(new dsModule(), file).Transcript, r => Assert.Equal(1, r.DataSrce));
                // The copy's stored name differs from its file name, so it gets a new identifier, kept in INLocalRW.dat.
                int id = ClientFiles.Load(new dsGeneral(), copy).FileInfo[0].Identifier;
                Assert.NotEqual(4242, id);
                Assert.NotNull(ClientFiles.Load(new dsLocalRW(), ClientFiles.LocalRW).FileNumbers.FindByIdentifier(id));
            }
        }

        /// <summary>
        /// Builds a module 1 row with source 1 but does not add it; the caller adds it to
        /// Transcript.
        /// </summary>
        private static dsModule.TranscriptRow NewTxn(dsModule m, int no)
        {
            dsModule.TranscriptRow r = m.Transcript.NewTranscriptRow();
            r.ModNo = 1; r.TxnNo = no; r.DataSrce = 1;
            return r;
        }

        [Fact]
        public void AMissingFileIsRefused()
        {
            using (var cf = new ClientFiles())
            {
                string file = Path.Combine(cf.Dir, "none.DMI");
                // -3 is shown as "An error has occured during processing ... -3".
                Assert.Equal(-3, Change(file, SetDataSource.DMI));
                // The refusal leaves no file behind.
                Assert.False(File.Exists(file));
            }
        }
    }
}
