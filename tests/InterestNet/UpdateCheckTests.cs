using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AutoUpdate;
using ComponentAce.Compression.ZipForge;
using InterestNet;
using Xunit;
using static Tests.Shared;

namespace Tests
{
    /// <summary>
    /// Help > Check for Updates from the program's start, against an update site at the address the shipped
    /// DMI.SAC names (this machine, port 8080): the listing, the licence gate, and behind it the download that
    /// starts DaltaVel from CommonCentralData, which downloads, checks and starts the setup.
    /// </summary>
    public class UpdateCheckTests
    {
        static readonly string Site = Path.Combine(Path.GetTempPath(), "update-site" + Guid.NewGuid().ToString("N").Substring(0, 6));
        static readonly string SuTemp = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "/QUAMERA/suTemp";

        static void Zip(string zip, string dir, string mask) => UpdateSite.Zip(zip, dir, mask);

        static string[] CheckForUpdates(Mainform2 main, Action<FtpUpdate> onDialog)
        {
            string[] rows = null;
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var dlg = Application.OpenForms.OfType<FtpUpdate>().FirstOrDefault(d => d.Visible);
                if (dlg == null) return;
                timer.Stop();
                rows = dlg.Controls.Find("dgvUpdates", true).Cast<DataGridView>().Single().Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString()).ToArray();
                onDialog(dlg);
            };
            timer.Start();
            Menu(main, "CheckforUpds");
            timer.Dispose();
            return rows;
        }

        [Fact]
        public void CheckForUpdatesListsTheSetupAndBehindTheLicenceStartsDaltaVelWhichStartsIt()
        {
            string dl = Directory.CreateDirectory(Site + "/updates").FullName, pkg = Directory.CreateDirectory(Site + "/pkg").FullName;
            var built = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters { GenerateExecutable = true, OutputAssembly = pkg + "/setup.exe" },
                "class S { static void Main() { System.IO.File.WriteAllText(System.AppDomain.CurrentDomain.BaseDirectory + \"/installed\", \"\"); } }");
            Assert.False(built.Errors.HasErrors);
            string setup = "INS" + (Environment.Is64BitProcess ? "64" : "32") + "_9_0_0.zip";
            Zip(dl + "/" + setup, pkg, "setup.exe");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DaltaVelLib.dll"), pkg + "/DaltaVelLib.dll", true);
            Zip(dl + "/DaltaVelLib.zip", pkg, "DaltaVelLib.dll");
            File.WriteAllText(pkg + "/DirListing.csv", "DaltaVelLib.zip,100,2026-12-01 10:00:00\n" + setup + "," + new FileInfo(dl + "/" + setup).Length + ",2026-12-01 10:00:00");
            Zip(dl + "/DirListing.zip", pkg, "DirListing.csv");
            File.Delete(SuTemp + "/installed");

            HttpListener site = UpdateSite.Serve(Site, "http://127.0.0.1:8080");   // the address the shipped DMI.SAC names
            new InterestNetStartTests();
            // The help system's data, copied beside the program's as the start steps do (the check asks whether the knowledge base is there).
            string help = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HelpSystem/MimeLix"), shared = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "/MimeLix";
            foreach (string f in Directory.GetFiles(help, "*", SearchOption.AllDirectories))
                File.Copy(f, Directory.CreateDirectory(Path.GetDirectoryName(shared + f.Substring(help.Length))).FullName + "/" + Path.GetFileName(f), true);
            try
            {
                using (var main = InterestNetStartTests.NewMain())
                {
                    main.Show();
                    // The free version's licence has expired: the update is listed but Process stays off.
                    bool processEnabled = true;
                    string[] rows = CheckForUpdates(main, d => { processEnabled = ((Button)d.Controls.Find("btnUpdate", true)[0]).Enabled; d.Close(); });
                    Assert.Contains(rows, r => r.StartsWith("System Updates"));
                    Assert.False(processEnabled);

                    // Behind the licence check (set here, in memory): Process downloads and hands on to DaltaVel.
                    AutoUpdateSingleton.Instance.ValidLicense = true;
                    CheckForUpdates(main, d => ((Button)d.Controls.Find("btnUpdate", true)[0]).PerformClick());
                    string common = IntNetAppObjCommonData();
                    for (int i = 0; i < 120 && !(File.Exists(SuTemp + "/installed") && !File.Exists(common + "/AutoUpdateRunning")); i++)
                        Thread.Sleep(500);
                    Assert.True(File.Exists(common + "/DaltaVelLib.dll"));
                    Assert.True(File.Exists(SuTemp + "/" + setup));
                    Assert.True(File.Exists(SuTemp + "/installed"));
                }
            }
            finally
            {
                AutoUpdateSingleton.Instance.ValidLicense = false;
                site.Stop();
            }
        }

        static string IntNetAppObjCommonData() => InterestNetSingleton.IntNetAppObj.Instance.CommonData.Replace('\\', '/');
    }
}
