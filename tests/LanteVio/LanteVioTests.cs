/*
 * Tests Redactit, the sanitizer core, without its form, and the help request that starts KB.
 * Sanitize runs ProcessFile on one file and returns its code, 0 on success and negative on refusal
 * in these tests. The first test flattens every value of every table in the three data sets to
 * look for leftover identifying text and checks that the replacement TINs stay consistent across
 * tables. The last test puts a shell script in KB.EXE's place that records the arguments it is
 * started with.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.ComponentModel;
using LanteVio;
using TypedDataSets;
using Xunit;

namespace Tests
{
    public class LanteVioTests
    {
        private static int Sanitize(string file)
        {
            // The worker is given WorkerReportsProgress, since BackgroundWorker.ReportProgress
            // throws when it is false; it is never started here and only carries progress reports.
            return new Redactit { FileName = file, ReportProgress = new BackgroundWorker { WorkerReportsProgress = true } }.ProcessFile();
        }

        [Fact]
        public void SanitizedFileHoldsNoNameOrTinAndEachTinHasOneDummy()
        {
            const string ssn = "123-45-6789", ein = "12-3456789";
            using (var cf = new ClientFiles())
            {
                string file = cf.Make("Client.DMI", (m, p) =>
                {
                    m.TIN.AddTINRow(ssn, "John Smith", 0);
                    m.TIN.AddTINRow(ein, "Acme Corp", 0);
                    // ModNo comes from Count + 1, so the SSN goes to modules 1 and 3 and the EIN
                    // to module 2; the repeat checks that one source TIN maps to one dummy.
                    foreach (string tin in new[] { ssn, ein, ssn })
                    {
                        dsModule.ModuleRow mod = m.Module.NewModuleRow();
                        mod.ModNo = m.Module.Count + 1; mod.IDNo = tin;
                        m.Module.AddModuleRow(mod);
                    }
                    dsModule.TranscriptRow t = m.Transcript.NewTranscriptRow();
                    // The transcript row holds the EIN as a cross reference and the client name
                    // inside free text, so both a TIN field and a comment are sanitized.
                    t.ModNo = 1; t.TxnNo = 1; t.XrefTaxID = ein; t.Comment = "call John Smith";
                    m.Transcript.AddTranscriptRow(t);
                    dsModule.ModCommRow c = m.ModComm.NewModCommRow();
                    c.ModNo = 1; c.ExternalComm = "Acme Corp";
                    m.ModComm.AddModCommRow(c);
                    // The TranVal rows carry the SSN and the company name as stored values.
                    p.TranVal.AddTranValRow(1, 1, 5159, ssn, "");
                    p.TranVal.AddTranValRow(1, 1, 4001, "Acme Corp", "");
                });
                Assert.Equal(0, Sanitize(file));

                dsModule mr = ClientFiles.Load(new dsModule(), file);
                dsProc pr = ClientFiles.Load(new dsProc(), file);
                // Joining every item of every row of all tables into one string turns null and
                // DBNull into empty text, so a secret left anywhere shows up as a substring.
                string all = string.Join("|", new DataSet[] { mr, pr, ClientFiles.Load(new dsGeneral(), file) }
                    .SelectMany(d => d.Tables.Cast<DataTable>()).SelectMany(tb => tb.Rows.Cast<DataRow>()).SelectMany(r => r.ItemArray));
                foreach (string secret in new[] { ssn, ein, "John", "Smith", "Acme" })
                    Assert.DoesNotContain(secret, all);
                // Module 1 began with the SSN and module 2 with the EIN, so their dummies must
                // differ while module 3 shares module 1's.
                string dSsn = mr.Module.FindByModNo(1).IDNo, dEin = mr.Module.FindByModNo(2).IDNo;
                Assert.NotEqual(dSsn, dEin);
                Assert.Equal(dSsn, mr.Module.FindByModNo(3).IDNo);
                Assert.Equal(dEin, mr.Transcript[0].XrefTaxID);
                // The TIN table keeps exactly two rows, one per dummy, compared after sorting.
                Assert.Equal(new[] { dSsn, dEin }.OrderBy(s => s), mr.TIN.Select(r => r.IDNo).OrderBy(s => s));
                Assert.Contains(dSsn, pr.TranVal.Select(r => r.sValue));
                // ModComm, which held the company name as an external comment, must end empty.
                Assert.Empty(mr.ModComm);
            }
        }

        [Fact]
        public void AMissingFileIsRefused()
        {
            using (var cf = new ClientFiles())
            {
                // The path is only named, never created.
                string file = Path.Combine(cf.Dir, "none.DMI");
                // -3 is shown as "An error has occured during processing ... -3".
                Assert.Equal(-3, Sanitize(file));
                // Refusing the file must not leave a file behind at that path.
                Assert.False(File.Exists(file));
            }
        }

        [Fact]
        public void HelpStartsKBAtTheSanitizerPage()
        {
            string root = Path.Combine(Path.GetTempPath(), "kb" + Guid.NewGuid().ToString("N")), args = Path.Combine(root, "args.txt");
            Directory.CreateDirectory(Path.Combine(root, "HelpSystem"));
            string kb = Path.Combine(root, "HelpSystem", "KB.EXE");
            // The script writes its arguments to args.txt, so the launch can be read without
            // running KB; chmod makes it executable for Process.Start.
            File.WriteAllText(kb, "#!/bin/sh\necho \"$@\" > '" + args + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x " + kb).WaitForExit();
            // The help links come from 016's KBHelpGen.dit (its build writes it under bin/HelpSystem/MimeLix).
            string dit = "/MimeLix/CommonCentralData/HelpSystemData/Data/KBHelpGen.dit", common = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // The data file is copied into the shared folder only when absent and is left there
            // afterwards.
            if (!File.Exists(common + dit))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(common + dit));
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HelpSystem") + dit, common + dit);
            }
            try
            {
                // As Form1's F1 handler asks, for object 1400 (Data File Sanitizer: document 3, page 2).
                using (var h = new HelpSystemControl(1400, null, root, 0)) h.ProcessHelpRequest();
                // Waits up to about 5 seconds, 50 times 100 ms, because the script runs as a
                // separate process.
                for (int i = 0; i < 50 && !File.Exists(args); i++) Thread.Sleep(100);
                Assert.Equal("3 2 0", File.ReadAllText(args).Trim());
            }
            finally { Directory.Delete(root, true); }
        }
    }
}
