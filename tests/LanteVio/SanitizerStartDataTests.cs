/*
 * Runs the sanitizer on a client file whose TINVal rows hold an entity's name, street and postal
 * code, after copying the shipped StaticINData.dat into the shared central data folder. Once
 * ProcessFile returns 0, the test reloads dsProc and checks the values by code: the postal code
 * becomes "00000", no name or street text remains, and no row keeps the original TIN.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using LanteVio;
using TypedDataSets;
using Xunit;

namespace Tests
{
    /// <summary>The sanitizer on the value codes 013's build ships (bin/MimeLix/CommonCentralData/StaticINData.dat).</summary>
    public class SanitizerStartDataTests
    {
        /// <summary>A file made from a transcript holds the taxpayer's name and address as entity values (step 00300's codes).</summary>
        [Fact]
        public void TranscriptEntityValuesAreRewrittenInTheCopy()
        {
            string central = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "/MimeLix/CommonCentralData/";
            Directory.CreateDirectory(central);
            // Overwrites any copy already there on each run and leaves it in place afterwards.
            File.Copy(AppDomain.CurrentDomain.BaseDirectory + "/MimeLix/CommonCentralData/StaticINData.dat", central + "StaticINData.dat", true);
            using (var cf = new ClientFiles())
            {
                string file = cf.Make("Client.DMI", (m, p) =>
                {
                    m.TIN.AddTINRow("12-3456789", "Acme Supply Co", 0);
                    dsModule.ModuleRow mod = m.Module.NewModuleRow();
                    mod.ModNo = 1; mod.IDNo = "12-3456789";
                    m.Module.AddModuleRow(mod);
                    p.TINVal.AddTINValRow("12-3456789", 6000, "ACME^SUPPLY^CO", 0);
                    p.TINVal.AddTINValRow("12-3456789", 4009, "123^MAIN^ST", 0);
                    p.TINVal.AddTINValRow("12-3456789", 4012, "10001", 0);
                });
                Assert.Equal(0, new Redactit { FileName = file, ReportProgress = new BackgroundWorker { WorkerReportsProgress = true } }.ProcessFile());

                dsProc pr = ClientFiles.Load(new dsProc(), file);
                // Sorting by ValCD gives 4009, 4012, 6000, so values[1] is the 4012 row that held
                // "10001".
                string[] values = pr.TINVal.OrderBy(r => r.ValCD).Select(r => r.sValue).ToArray();
                Assert.Equal("00000", values[1]);
                Assert.DoesNotContain(values, v => v.Contains("ACME") || v.Contains("MAIN"));
                // No TINVal row may still be keyed by the original TIN.
                Assert.DoesNotContain(pr.TINVal, r => r.IDNo == "12-3456789");
            }
        }
    }
}
