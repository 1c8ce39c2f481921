/*
 * Runs the update check against an update site on this machine. Static setup copies the central
 * data left by a first start into a temp root, points DMI.SAC's Site_Uri at a loopback HTTP server
 * and puts a zipped DaltaVelLib.dll on that site. Each test writes a zipped DirListing.csv to the
 * site. CheckAndPrompt then runs FTPUpdates with unzip callbacks, and a polling timer hands the
 * shown FtpUpdate dialog to the test. All tests share the temp folders, the server and the single
 * listing zip, which each test overwrites.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using AutoUpdate;
using ComponentAce.Compression.ZipForge;
using VistaDB.Provider;
using Xunit;

namespace Tests
{
    public class AutoUpdateTests
    {
        /// <summary>
        /// Static initializers run in textual order before the static constructor, so Site exists
        /// before Url serves it; Dir creates a folder only if it is missing, so reruns reuse the
        /// same temp tree.
        /// </summary>
        static readonly string Root = Dir("root"), Site = Dir("site"), DL = Dir("site/updates");
        /// <summary>
        /// The server started here keeps running on a background thread for the rest of the run,
        /// because the listener Serve returns is dropped.
        /// </summary>
        static readonly string Url = Serve(Site);
        /// <summary>
        /// After an update run, the downloaded package sits in this folder, and the setup runs from
        /// it, as SystemUpdate's assertions check.
        /// </summary>
        static readonly string SuTemp = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "/QUAMERA/suTemp";
        /// <summary>
        /// Package names carry the process bitness, so a 64-bit run lists and builds INS64/INP64
        /// files and a 32-bit run INS32/INP32.
        /// </summary>
        static readonly string Bits = Environment.Is64BitProcess ? "64" : "32";

        /// <summary>
        /// The root 013 hands the update check is its central data folder: here a copy of it as the first start leaves
        /// it, the start data 013's build ships (bin/MimeLix/CommonCentralData: DMI.SAC, the update program and what it
        /// loads) and the licence file the start writes on the free-version choice. The update site (Site_Uri in
        /// DMI.SAC) is a setting, pointed at the loopback server.
        /// </summary>
        static AutoUpdateTests()
        {
            // The build's passwords (build/UpdateInf), set as the start sets them from updateInf.dll.
            DataVdb.vdbDataLayer.IRPW = DataVdb.vdbDataLayer.OIRPW = "InterestNet-System";
            DataVdb.vdbDataLayer.BCPW = DataVdb.vdbDataLayer.OBCPW = DataVdb.vdbDataLayer.OldDMI = "InterestNet-Client";
            DataVdb.vdbDataLayer.CRPW = DataVdb.vdbDataLayer.OPW = "InterestNet-Help";
            // Runs the start once so the central data folder holds first-start content; the object
            // is disposed at once, and only the files it leaves are used.
            InterestNetStartTests.NewMain().Dispose();
            string central = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "/MimeLix/CommonCentralData/";
            // Copies overwrite those of an earlier run, so Root always mirrors the current central
            // folder.
            foreach (string f in Directory.GetFiles(central))
                File.Copy(f, Root + "/" + Path.GetFileName(f), true);
            int err = 0;
            // Opened exclusively with the system password; err receives the open's result code,
            // which is not checked here.
            using (VistaDBConnection c = DataVdb.vdbDataLayer.OpenVDB(ref err, Root + "/DMI.SAC", "ExclusiveReadWrite", DataVdb.vdbDataLayer.IRPW, ""))
            using (var cmd = new VistaDBCommand("UPDATE Security_Access_Codes SET Site_Uri = @uri", c))
            {
                // The UPDATE has no WHERE clause, so every row's Site_Uri becomes the loopback
                // URL.
                cmd.Parameters.AddWithValue("@uri", Url);
                cmd.ExecuteNonQuery();
            }
            // The library offered by the site is the one built beside the tests; GetAuto later
            // extracts it from this zip and copies it into Root.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DaltaVelLib.dll"), Dir("lib") + "/DaltaVelLib.dll", true);
            Zip(DL + "/DaltaVelLib.zip", Dir("lib"), "DaltaVelLib.dll");
        }

        /// <summary>
        /// CreateDirectory returns an existing folder without error, so repeated calls with one
        /// name give the same path.
        /// </summary>
        static string Dir(string name) => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "autoupdate-test", name)).FullName;

        static string Serve(string dir)
        {
            // Port 0 makes the OS pick a free port; the probe is stopped before HttpListener binds
            // that port, so only its number is used.
            var probe = new TcpListener(IPAddress.Loopback, 0); probe.Start();
            var url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port; probe.Stop();
            UpdateSite.Serve(dir, url);
            return url;
        }

        static void Zip(string zip, string dir, string mask) => UpdateSite.Zip(zip, dir, mask);

        static int Unzip(string path, string file, string entry, string moveTo = null)
        {
            // Extracts only the named entry, relative to path; with moveTo it also copies the
            // extracted file there, overwriting. The callbacks always get 0 back.
            using (var z = new ZipForge { FileName = path + "/" + file, BaseDir = path }) { z.OpenArchive(FileMode.Open); z.ExtractFiles(entry); }
            if (moveTo != null) File.Copy(path + "/" + entry, moveTo + "/" + entry, true);
            return 0;
        }

        // DirListing.csv lines: file name, size, date.
        static void Listing(params string[] lines)
        {
            // Each line gets a comma and one fixed timestamp as its date column;
            // "DaltaVelLib.zip,100" becomes name, size 100 and that date. Lines are joined with
            // "\n" alone.
            File.WriteAllText(Dir("listing") + "/DirListing.csv", string.Join("\n", lines.Select(l => l + ",2026-12-01 10:00:00")));
            // UpdateSite.Zip deletes the old archive first, so the site holds only this test's
            // listing.
            Zip(DL + "/DirListing.zip", Dir("listing"), "DirListing.csv");
        }

        // Runs the update check as 013's AutoUpdateProcessing does, with its host callbacks, and
        // hands the update dialog to onDialog once it shows.
        static int CheckAndPrompt(Action<FtpUpdate> onDialog)
        {
            // The singleton keeps its state across tests in one process; each run sets the licence
            // flag before checking.
            AutoUpdateSingleton.Instance.ValidLicense = true;
            using (var main = new Form())
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                // Root is the data folder; SV1 to SV3 give the installed version 7.1.0, which the
                // patch test compares with a patch's minimum version.
                var upd = new FTPUpdates(Root, false, main) { SV1 = 7, SV2 = 1, SV3 = 0 };
                // The callbacks receive the download folder and file name: GetDir extracts
                // DirListing.csv in place, and GetAuto extracts DaltaVelLib.dll and copies it into
                // Root.
                upd.GetDir += (p, f) => Unzip(p, f, "DirListing.csv");
                upd.GetAuto += (p, f) => Unzip(p, f, "DaltaVelLib.dll", Root);
                // found is the count CheckForUpdates returns; both listings used here lead to 1.
                var found = upd.CheckForUpdates(false);
                // The timer has to be started before PromptUserForUpdates, because that call
                // blocks while the dialog shows. Its ticks run in the dialog's message loop and
                // poll every 200 ms for a visible FtpUpdate.
                timer.Tick += (s, e) =>
                {
                    var dlg = Application.OpenForms.OfType<FtpUpdate>().FirstOrDefault(d => d.Visible);
                    // The timer is stopped before onDialog runs, so onDialog runs once even while
                    // the dialog stays visible over later ticks.
                    if (dlg != null) { timer.Stop(); onDialog(dlg); }
                };
                timer.Start();
                upd.PromptUserForUpdates(found);
                return found;
            }
        }

        /// <summary>
        /// Searches child controls recursively; indexing [0] throws when no control has that name.
        /// </summary>
        static Button Btn(Form f, string name) => (Button)f.Controls.Find(name, true)[0];

        [Fact]
        public void UpdateCheck_ReadsListingAndReportsUpdates_PatchBeforeSetup()
        {
            // The listing holds the library, an interest-rate file, a full setup to 9.0.0 and a
            // patch from 7.0.0 to 9.0.0, with sizes in bytes.
            Listing("DaltaVelLib.zip,100", "IntUpd_2026_11_30_08_00_00.int,1500000",
                "INS" + Bits + "_9_0_0.zip,30000000", "INP" + Bits + "_7_0_0_9_0_0.zip,2500000");
            string[] rows = null;
            var found = CheckAndPrompt(dlg =>
            {
                // The first cell of each grid row is read as text before Close ends the dialog.
                rows = dlg.Controls.Find("dgvUpdates", true).Cast<DataGridView>().Single().Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString()).ToArray();
                Btn(dlg, "btnClose").PerformClick();
            });
            // Worked sizes: 1500000 bytes shows as 1.5MB and 2500000 as 2.5MB; the 30000000-byte
            // setup gets no row.
            Assert.Equal(1, found);
            // Installed 7.1.0 meets the patch's minimum 7.0.0, so the patch is offered, not the setup.
            Assert.Equal(new[] { "Interest Rates [1.5MB]", "System Updates [2.5MB]", "Knowledge Base: No update available" }, rows);
        }

        [Fact]
        public void SystemUpdate_StartsDaltaVel_WhichDownloadsChecksAndStartsTheSetup()
        {
            var pkg = Dir("pkg");
            // CodeDom builds a setup.exe whose only effect is an empty "installed" file in its own
            // folder, so the file shows where the setup ran.
            var cp = new CompilerParameters { GenerateExecutable = true, OutputAssembly = pkg + "/setup.exe" };
            var built = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(cp,
                "class S { static void Main() { System.IO.File.WriteAllText(System.AppDomain.CurrentDomain.BaseDirectory + \"/installed\", \"\"); } }");
            Assert.False(built.Errors.HasErrors);
            var name = "INS" + Bits + "_9_0_0.zip";
            Zip(DL + "/" + name, pkg, "setup.exe");
            // The zip's real length is listed, so the download matches the size in the listing.
            Listing("DaltaVelLib.zip,100", name + "," + new FileInfo(DL + "/" + name).Length);
            // Removes a marker left by an earlier run; File.Delete does not throw when the file is
            // missing.
            File.Delete(SuTemp + "/installed");

            // Update is pressed as soon as the dialog shows.
            Assert.Equal(1, CheckAndPrompt(dlg => Btn(dlg, "btnUpdate").PerformClick()));

            // Waits at most 120 × 500 ms = 60 s for the marker to appear and for Root's
            // AutoUpdateRunning flag to be gone.
            for (int i = 0; i < 120 && !(File.Exists(SuTemp + "/installed") && !File.Exists(Root + "/AutoUpdateRunning")); i++)
                Thread.Sleep(500);
            Assert.True(File.Exists(SuTemp + "/" + name));
            Assert.True(File.Exists(SuTemp + "/installed"));
            Assert.False(File.Exists(Root + "/AutoUpdateRunning"));
            // Empties SuTemp so the next run starts with neither package nor marker.
            foreach (var f in Directory.GetFiles(SuTemp)) File.Delete(f);
        }

        [Fact]
        public void DaltaVel_SizeMismatch_ReportedAndNothingStarted()
        {
            var tmp = Dir("mismatch");
            // The served file has 3 bytes.
            File.WriteAllText(DL + "/short.zip", "abc");
            string shown = null;
            // The form gets the download's URL, file name and target folder first, followed by the
            // other values as written.
            var args = new[] { Url + "/updates/short.zip", "short.zip", tmp, "4", "0", "0", "300", "400", "0", "1" };
            // The thread's current context is saved so the finally block can put it back for later
            // tests on this thread.
            var ctx = SynchronizationContext.Current;
            // As under DaltaVel's own message loop, the download's completion comes back to the window's thread.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            try
            {
                using (var f = new DaltaVelLib.autoupdate(new ReadOnlyCollection<string>(args)))
                using (var timer = new System.Windows.Forms.Timer { Interval = 200, Enabled = true })
                {
                    timer.Tick += (s, e) =>
                    {
                        // ToList takes a copy first, because Close changes OpenForms during the
                        // loop.
                        foreach (var box in Application.OpenForms.Cast<Form>().Where(b => b.Text == "Incomplete Download").ToList())
                        { shown = box.Text; box.Close(); }
                    };
                    // Application.Run shows the form and pumps messages until it closes; the timer
                    // ticks inside that loop.
                    Application.Run(f);
                }
            }
            finally { SynchronizationContext.SetSynchronizationContext(ctx); }
            Assert.Equal("Incomplete Download", shown);
            // Only the 3-byte download remains in tmp, so nothing was extracted from it.
            Assert.Equal(new[] { "short.zip" }, Directory.GetFiles(tmp).Select(Path.GetFileName));
            // The running flag is looked for beside the test executable, Application.StartupPath.
            Assert.False(File.Exists(Path.Combine(Application.StartupPath, "AutoUpdateRunning")));
        }
    }
}
