/*
 * Tests that drive the interest-rate plug-in as its host would. The plug-in DLL is loaded by
 * reflection into a bare Form. Each test works in its own temporary folder, seeded with copied
 * shipped files and a newly created custom interest database that holds one custom table. Small
 * helpers build the SQL scripts, read the stored rows back, reach the plug-in's private controls
 * by reflection, and answer the modal windows a button opens. The constructor must run before any
 * screen is built, because it sets the data layer's static passwords and creates the files that
 * HostObject loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ComponentAce.Compression.ZipForge;
using DataVdb;
using InterestRatesPlugInLib;
using VistaDB.Provider;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 014's plug-in loaded and driven as 013 does it (FormNav.cs InterestRatesSystem, FormNav.PenaltyTxnsAndAccountAnalysis.cs sync), on the
    /// rate, decode and update-stamp files 013's build ships (bin/MimeLix/CommonCentralData) and the custom interest
    /// file as the program's first start makes it, which holds one custom table of the user's.
    /// </summary>
    public sealed class InterestRateControlTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets a fresh folder and never
        /// sees another test's files.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "irc" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The host form stands in for the program's main window: it becomes the plug-in's MainForm
        /// and its container, and Dispose closes it.
        /// </summary>
        readonly Form _host = new Form();
        static readonly string Dll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InterestRateControl.dll");

        // A table script: columns as "name type" with I = INT, V = VARCHAR, the key, then rows.
        static string T(string name, string cols, string key, params string[] rows) =>
            $"CREATE TABLE [{name}] ({string.Join(",", cols.Split(',').Select(c => c.Split(' ')).Select(c => $"[{c[0]}] {(c[1] == "I" ? "INT" : "VARCHAR (40)")} NOT NULL"))});" +
            $"ALTER TABLE [{name}] ADD CONSTRAINT [{name}PK] PRIMARY KEY ({key});" + string.Concat(rows.Select(r => $"INSERT INTO {name} VALUES ({r});"));
        /// <summary>
        /// Example of T: T("IntComp", "JurCD I,CompCD I,sDesc V", "JurCD,CompCD", "1,1,'Daily'")
        /// yields CREATE TABLE [IntComp] with three NOT NULL columns (INT, INT, VARCHAR (40)), an
        /// ALTER TABLE adding the [IntCompPK] key on (JurCD,CompCD), and one INSERT of
        /// (1,1,'Daily').
        /// </summary>
        static readonly string Decodes = T("JurisDef", "sDesc V,JurCD I,RMNo I,Abbr V", "JurCD", "'Federal',1,0,'IRS'", "'New York',33,0,'NY'") +
            T("IntComp", "JurCD I,CompCD I,sDesc V", "JurCD,CompCD", "1,1,'Daily'") + T("IntDYYR", "JurCD I,DaysCD I,sDesc V", "JurCD,DaysCD", "1,1,'Actual / 365'");
        /// <summary>
        /// The INSERT is positional, so it depends on the column order of DecIntTbls: jurisdiction
        /// first, then table number, with the description as the thirteenth value. The fixed stamp
        /// value just before the last one is what Dated in the sync test swaps by text replacement.
        /// </summary>
        static string Table(int intNo, int jur, string desc) =>
            $"INSERT INTO DecIntTbls VALUES ({jur},{intNo},'Under','LCU','Over','GATT','0',0,0,0,0,0,'{desc}','','',20240101,900);";
        /// <summary>
        /// Four rates are derived from u; for example u = 9.25 gives 9.25, 11.25, 8.25 and 7.25.
        /// The tests read u back as the RUnder column.
        /// </summary>
        static string Period(int intNo, int beg, int end, double u) => $"INSERT INTO InterestTbls VALUES ({intNo},{beg},{end},0,{u},{u + 2},{u - 1},{u - 2},1,1,1);";
        /// <summary>
        /// The whole package database: the data layer's empty custom-interest tables, the decode
        /// tables, a federal and a New York standard table, and three periods. latest becomes the
        /// rate of the federal table's open-ended second period.
        /// </summary>
        static string Rates(double latest) => vdbDataLayer.CreateCustIntVISFTables() + ";" + Decodes + Table(1001, 1, "Standard") + Table(33001, 33, "NY Std") +
            Period(1001, 20230101, 20231231, 7) + Period(1001, 20240101, 20991231, latest) + Period(33001, 20200101, 20991231, 9);

        /// <summary>
        /// Order matters here: the passwords go first, then the shipped files are copied, the
        /// custom file is created, and only then is it opened to seed the user's table.
        /// </summary>
        public InterestRateControlTests()
        {
            Directory.CreateDirectory(_dir);
            // These are static on the data layer, so they are shared by every test. The old pair
            // is what the import test encrypts its package with.
            vdbDataLayer.IRPW = "InterestNet-System"; vdbDataLayer.OIRPW = "ir-old";
            vdbDataLayer.BCPW = "InterestNet-Client"; vdbDataLayer.OBCPW = "bc-old";
            string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MimeLix/CommonCentralData/");
            // The copy does not overwrite, which works because the folder is brand new.
            foreach (string f in new[] { "JurInt.VISF", "StaticINData.dat", "DMI.SAC" })
                File.Copy(shipped + f, _dir + "/" + f);
            // A nonzero result fails the test before any screen is built.
            Assert.Equal(0, vdbDataLayer.CreateNewCustIntVISF(_dir + "/CustInt.VISF", true));
            int err = 0;
            // Opened exclusively with the system password. The seeded table gets one period at
            // rate 6, which the listing and refusal tests expect.
            using (VistaDBConnection c = vdbDataLayer.OpenVDB(ref err, _dir + "/CustInt.VISF", "ExclusiveReadWrite", vdbDataLayer.IRPW, ""))
                new VistaDBCommand(Table(123456, 1, "My IRS") + Period(123456, 20240101, 20991231, 6), c).ExecuteNonQuery();
        }

        public void Dispose()
        {
            // The host, and with it the plug-in, is disposed before the folder holding its data
            // files is removed.
            _host.Dispose();
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Creates a new database file encrypted with the current system password, then runs the
        /// whole script as a single command.
        /// </summary>
        static void Db(string file, string script)
        {
            using (var c = new VistaDBConnection())
            using (var cmd = new VistaDBCommand { Connection = c })
            {
                cmd.CommandText = "CREATE DATABASE \"" + file + "\", PASSWORD \"" + vdbDataLayer.IRPW + "\", PAGE SIZE 8, LCID 1033, CASE SENSITIVE false";
                cmd.ExecuteNonQuery();
                cmd.CommandText = script;
                cmd.ExecuteNonQuery();
            }
        }

        // Loads a typed set's own tables (as the host does), or every table into a plain DataSet.
        static T Load<T>(T ds, string file) where T : DataSet
        {
            // A plain DataSet has no tables, so names becomes a single null, which makes
            // LoadVDBtoDS load every table. A typed set passes its own table names.
            string[] names = ds.Tables.Count == 0 ? new string[] { null } : ds.Tables.Cast<DataTable>().Select(t => t.TableName).ToArray();
            Assert.Equal(0, vdbDataLayer.LoadVDBtoDS(ds, file, names));
            return ds;
        }

        /// <summary>
        /// The periods come back sorted by BegDate, so index 0 is the earliest period and 1 the
        /// next.
        /// </summary>
        static DataRow[] Saved(string file, int intNo) => Load(new DataSet(), file).Tables["InterestTbls"].Select("IntNo = " + intNo, "BegDate");

        /// <summary>
        /// Every path points at the test folder, and each data set is loaded from the copied files.
        /// This is the object the host hands to LoadThis, or to the sync object.
        /// </summary>
        INObject HostObject(CallIngSystem sys) => new INObject
        {
            CallSys = sys, ProdNo = 100, sAppData = _dir, sPathIN = _dir, sRoot = AppDomain.CurrentDomain.BaseDirectory, sNRFile = "",
            JurInt = Load(new TypedDataSets.JurInt(), _dir + "/JurInt.VISF"), CustInt = Load(new TypedDataSets.CustInt(), _dir + "/CustInt.VISF"),
            CurrentModules = new TypedDataSets.dsModule(), CurrentGeneral = new TypedDataSets.dsGeneral(),
            TaxTypes = Load(new TypedDataSets.StaticINData(), _dir + "/StaticINData.dat").TaxType,
            ExecutingAssemblyVersion = typeof(InterestRatePlugIn).Assembly.GetName().Version.ToString(), LicenseValid = true, NVersion = 8,
        };

        // 013's InterestRatesSystem: the control is created by name from the DLL beside the host, loaded, then docked.
        InterestRatePlugIn Screen()
        {
            // The control is created by type name from the DLL on disk, so the test exercises the
            // built assembly and not a project reference. MainForm is set before LoadThis, and the
            // control is docked into the shown host afterwards.
            var p = (InterestRatePlugIn)Assembly.LoadFrom(Dll).CreateInstance("InterestRateControl.InterestRates");
            p.Dock = DockStyle.Fill;
            p.MainForm = _host;
            p.LoadThis(HostObject(CallIngSystem.InterestRates));
            _host.Controls.Add(p);
            _host.Show();
            return p;
        }

        /// <summary>
        /// Reads a private instance field by name; a misspelled name fails with a null reference
        /// from GetValue.
        /// </summary>
        static T F<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        static void Click(object o, string button) => F<Button>(o, button).PerformClick();
        static string[] Combo(InterestRatePlugIn p) => F<ComboBox>(p, "cmbIntTbl").Items.Cast<DataRowView>().Select(r => r["DisplayValue"].ToString()).ToArray();
        /// <summary>
        /// Reads the first six cells of a grid row as the sheet holds them: dates as text, rates as
        /// numbers.
        /// </summary>
        static object[] Row(InterestRatePlugIn p, int row) =>
            Enumerable.Range(0, 6).Select(c => F<FarPoint.Win.Spread.SheetView>(p, "fpMainGrd_Sheet1").Cells[row, c].Value).ToArray();

        // Runs code that opens modal windows; each new one goes to act (message boxes are answered OK) and its
        // text (a message box's message) is returned. One still open after 30 s is closed rather than hang.
        static List<string> Modal(Action run, Action<Form> act)
        {
            var seen = new List<string>();
            // Remembers each form already handled, so that the later ticks that still see it open
            // do not act on it again.
            var done = new HashSet<Form>();
            // A Windows Forms timer ticks on the UI thread, inside the message loop of whatever
            // modal window run has open.
            var t = new Timer { Interval = 150 };
            int ticks = 0;
            t.Tick += (s, e) =>
            {
                // 200 ticks of 150 ms come to 30 s; after that every modal form, handled or not,
                // is closed on each tick.
                bool late = ++ticks > 200;
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && (late || !done.Contains(f))).ToList())
                {
                    if (late) { f.Close(); continue; }
                    done.Add(f);
                    // A form with a private msgbox_text field is treated as a message box: that
                    // field gives its text and its accept button answers it. Any other form gives
                    // its caption and goes to act.
                    FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    seen.Add(fi != null ? (string)fi.GetValue(f) : f.Text);
                    // Posted, so a window the action opens runs its own loop outside this tick.
                    f.BeginInvoke(() => { if (fi != null) f.AcceptButton.PerformClick(); else act(f); });
                }
            };
            t.Start();
            // Stopped and disposed even when run throws, so the timer cannot fire during a later
            // test.
            try { run(); } finally { t.Stop(); t.Dispose(); }
            return seen;
        }

        [Fact]
        public void ScreenListsStandardAndCustomTablesWithTheirRates()
        {
            InterestRatePlugIn p = Screen();
            // Only the federal standard table is listed, although the package script also defines
            // a New York one.
            Assert.Equal(new[] { "FED - IRS Interest Rates (365 day)" }, Combo(p));
            Assert.Equal(new object[] { "01/01/2024", "03/31/2024", 8.0, 10.0, 7.0, 5.5 }, Row(p, 160));

            // Switching to custom tables reloads the list with the one table the constructor
            // seeded; its first row shows that period's rate of 6.
            F<RadioButton>(p, "radioCustom").Checked = true;
            Assert.Equal(new[] { "FED - My IRS" }, Combo(p));
            Assert.Equal(6.0, Row(p, 0)[2]);
        }

        [Fact]
        public void CustomTableIsAddedAndARatePeriodEditedAndDeleted()
        {
            InterestRatePlugIn p = Screen();
            F<RadioButton>(p, "radioCustom").Checked = true;
            Modal(() => Click(p, "btnTblAdd"), f => { F<TextBox>(f, "txtAbbr").Text = "Added"; F<TextBox>(f, "txtDesc").Text = "added"; Click(f, "btnSave"); });
            Assert.Contains("FED - Added", Combo(p));
            // After the save, the new table is the selected one, so its number can be read from
            // the combo.
            int intNo = (int)F<ComboBox>(p, "cmbIntTbl").SelectedValue;
            string cust = _dir + "/CustInt.VISF";
            Assert.Equal(19540101, Saved(cust, intNo)[0]["BegDate"]);   // where the jurisdiction's default table starts

            Modal(() => Click(p, "btnRateAdd"), f =>
            {
                F<MaskedTextBox>(f, "txtBegDate").Text = "01/01/2024";
                foreach (string box in new[] { "txtUnder", "txtLCU", "txtOver", "txtGATT" }) F<TextBox>(f, box).Text = "8";
                Click(f, "btnSave");
            });
            // Adding a later period closed the earliest one the day before the new period begins.
            Assert.Equal(20231231, Saved(cust, intNo)[0]["EndDate"]);
            Modal(() => Click(p, "btnRateEdit"), f => { F<TextBox>(f, "txtUnder").Text = "11.5"; Click(f, "btnSave"); });
            // The earliest period is selected, so Delete removes it and leaves only the added and
            // edited one.
            F<FarPoint.Win.Spread.SheetView>(p, "fpMainGrd_Sheet1").ActiveRowIndex = 0;
            Modal(() => Click(p, "btnRateDel"), f => Click(f, "btnSave"));

            DataRow r = Saved(cust, intNo).Single();
            Assert.Equal(new object[] { 20240101, 20991231, 11.5 }, new[] { r["BegDate"], r["EndDate"], r["RUnder"] });
            // The open end is shown as the empty date mask.
            Assert.Equal(new object[] { "01/01/2024", " . . . ", 11.5 }, Row(p, 0).Take(3).ToArray());
            Assert.True(p.CustIntModified);
        }

        [Fact]
        public void EmptyOrInvalidRateIsRefused()
        {
            InterestRatePlugIn p = Screen();
            F<RadioButton>(p, "radioCustom").Checked = true;
            List<string> shown = Modal(() => Click(p, "btnRateEdit"), f =>
            {
                // Each Save with a bad value raises a message box, which Modal answers. The rate
                // dialog stays open, so a second value can be tried before Cancel closes it.
                foreach (string bad in new[] { "", "12x" })
                {
                    F<TextBox>(f, "txtUnder").Text = bad;
                    Click(f, "btnSave");
                }
                Click(f, "btnCancel");
            });
            // Exactly one refusal for each bad value, and the stored rate keeps the seeded 6.
            Assert.Equal(2, shown.Count(s => s == "Please enter a valid Under rate between 0 and 999.9999."));
            Assert.Equal(6.0, Saved(_dir + "/CustInt.VISF", 123456)[0]["RUnder"]);
        }

        [Fact]
        public void RatesAreImportedFromAnIntPackageMadeWithTheOldPassword()
        {
            // The package database uses the current password, while the zip around it uses the old
            // one, so the import has to fall back to the old password to open it.
            Directory.CreateDirectory(_dir + "/pkg");
            Db(_dir + "/pkg/JurInt.VISF", Rates(9.25));
            // The dialog first lists the packages in the Personal folder.
            string intFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "irc" + Guid.NewGuid().ToString("N") + ".INT");
            using (var zip = new ZipForge { FileName = intFile, BaseDir = _dir + "/pkg" })
            {
                zip.OpenArchive(FileMode.Create);
                zip.Password = vdbDataLayer.OIRPW;   // the import falls back to it on ZipForge's wrong-password error
                zip.AddFiles("JurInt.VISF");
                // Verfile lines are "code,version" pairs; only codes 1 and 2 are given.
                zip.AddFromString("EXPFILE.TXT", "me,ABC,A Person,Office,01/15/2024,Rates of January,7.2");
                zip.AddFromString("DMI48Expfile.txt", "me,ABC,A Person,Office,01/15/2024,Rates of January,7.2");
                zip.AddFromString("Verfile.txt", "1,7.2\r\n2,7.2\r\n");
                zip.AddFromString("DMI48_Interest_TimeStamp.txt", "2024_01_15_10_30_05");
                zip.CloseArchive();
            }
            // The screen is built only once the package sits in the Personal folder, where the
            // import dialog looks.
            InterestRatePlugIn p = Screen();
            try
            {
                // A DMI 48 host lists the same package; its Verfile has no code 3 (DMI version) line.
                var sys = F<InterestRateControl.SysWide>(p, "_SysVars");
                // The calling system lives in the plug-in's private SysWide, so it is switched
                // there for one listing and restored before the real import.
                sys.CallSys = CallIngSystem.DMI48;
                string shown = null;
                Modal(() => Click(p, "btnImport"), f => { shown = F<TextBox>(f, "txtVersion").Text; Click(f, "btnClose"); });
                Assert.Equal("Release 1.0.0", shown);
                sys.CallSys = CallIngSystem.InterestRates;
                // The first entry is the import window's caption; the second is the message box
                // shown after Process.
                Assert.Equal(new[] { "Import Table", "File has been imported." }, Modal(() => Click(p, "btnImport"), f => Click(f, "btnProcess")));
            }
            finally { File.Delete(intFile); }

            Assert.True(p.bIntRatesImported);
            // The replaced rate file is kept beside the new one under the OLDVER extension.
            Assert.True(File.Exists(_dir + "/JurInt.OLDVER"));
            Assert.Equal(9.25, Saved(_dir + "/JurInt.VISF", 1001)[1]["RUnder"]);
            Assert.Equal(9.25, Row(p, 1)[2]);
            // The underscore-separated stamp from the package is stored as six integer columns,
            // with leading zeros dropped.
            Assert.Equal(new object[] { 2024, 1, 15, 10, 30, 5 }, Load(new DataSet(), _dir + "/DMI.SAC").Tables["Interest_Update_TimeStamp"].Rows[0].ItemArray);
        }

        [Fact]
        public void RatesReportExportsToPdfAndPrintsToTheQueue()
        {
            // The screen's Report button opens 020's WPF viewer, which Mono cannot load, so the report runner the
            // button uses is asked for its PDF output, with a header and detail as the button builds them.
            var p = (InterestRateControl.InterestRates)Screen();
            // The runner is given the plug-in for both of its arguments, as the screen's own
            // button would.
            var rpt = new InterestRateControl.SetReportRunInterestSystem(p, p);
            rpt.GetHdrTable();
            rpt.HDR1 = "Interest Rate Table: IRS - Standard";
            rpt.SetCopyRight = ReportingUtils.ReportCopyright.InterestNet;
            rpt.dtDet = new DataTable("1");
            rpt.dtDet.Columns.Add("RptLink", typeof(int));
            rpt.dtDet.Columns.Add("Date_Range");
            rpt.dtDet.Rows.Add(1, "01/01/2024 - 12/31/2099");
            rpt.ReportFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports/Rpt_InterestRates.rpt");   // the shipped layout
            var outPanel = new Panel();
            // The runner picks its output by the Name of the checked radio button in this panel.
            outPanel.Controls.Add(new RadioButton { Name = "rdoPDF", Checked = true });
            rpt.ReportOutPanel = outPanel;

            Modal(() => rpt.RunReport(), f =>
            {
                // The exact-type check skips derived combo boxes; the plain, empty one in the save
                // dialog takes the file path.
                f.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.Text == "").Text = _dir + "/rates.pdf";
                f.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
            });
            using (var doc = UglyToad.PdfPig.PdfDocument.Open(_dir + "/rates.pdf"))
                Assert.Contains("01/01/2024 - 12/31/2099", string.Join(" ", doc.GetPages().Select(g => g.Text)));

            // The Printer choice: the print dialog's OK prints to the default queue (README: cups-pdf, into ~/PDF of the user).
            string home = File.ReadAllLines("/etc/passwd").Select(l => l.Split(':')).First(f => f[0] == Environment.UserName)[5];
            // Files already in the folder are listed, so only a file the print adds is counted.
            var before = Directory.Exists(home + "/PDF") ? Directory.GetFiles(home + "/PDF") : new string[0];
            rpt.ReportOutPanel = new Panel { Controls = { new RadioButton { Name = "rdoPrint", Checked = true } } };
            Assert.Equal(new[] { "Print" }, Modal(() => rpt.RunReport(), f => f.AcceptButton.PerformClick()));
            string printed = null;
            // Polls for up to 60 × 500 ms = 30 s for the queue to write a new file.
            for (int i = 0; i < 60 && printed == null; i++, System.Threading.Thread.Sleep(500))
                printed = Directory.Exists(home + "/PDF") ? Directory.GetFiles(home + "/PDF").Except(before).FirstOrDefault() : null;
            Assert.NotNull(printed);
        }

        [Fact]
        public void CustomTablesSyncWithTheOpenClientFile()
        {
            // A client file whose module uses custom table 777777, which the system store does not hold yet, whose
            // second module uses the user's table 123456 as changed later in the file, and whose last two use tables
            // 654321 and 654322 that the store holds as changed later than the file.
            string client = _dir + "/Client.QUAMERA";
            var info = new DataTable();
            // The client file is created with the general, module and custom-interest sets; info
            // receives the table details.
            Assert.Equal(0, vdbDataLayer.CreateNewVdb(client, true, new ArrayList { "dsGeneral", "dsModule", "CustInt" }, ref info));
            int err = 0;
            // Swaps Table's fixed stamp for the given one, so the same table can be made to look
            // changed earlier in one store and later in the other.
            string Dated(int intNo, string date, double u) => Table(intNo, 1, "T" + intNo).Replace("20240101,", date + ",") + Period(intNo, 20240101, 20991231, u);
            using (VistaDBConnection c = vdbDataLayer.OpenVDB(ref err, _dir + "/CustInt.VISF", "ExclusiveReadWrite", vdbDataLayer.IRPW, ""))
                new VistaDBCommand(Dated(654321, "20240101", 4) + Dated(654322, "20240101", 4), c).ExecuteNonQuery();
            // The client file takes the client password. Modules 1 to 4 use the four tables in
            // order, all under jurisdiction 1.
            using (VistaDBConnection c = vdbDataLayer.OpenVDB(ref err, client, "ExclusiveReadWrite", vdbDataLayer.BCPW, ""))
                new VistaDBCommand(Table(777777, 1, "File table") + Period(777777, 20240101, 20991231, 5.5) + Dated(123456, "20250101", 6.75) +
                    Dated(654321, "20230101", 3) + Dated(654322, "20230101", 3) +
                    string.Concat(new[] { 777777, 123456, 654321, 654322 }.Select((n, i) => $"INSERT INTO Module (ModNo, JurCD, IntNo) VALUES ({i + 1}, 1, {n});")), c).ExecuteNonQuery();

            // 013's SyncCustomInterestTables.
            INObject obj = HostObject(CallIngSystem.InterestNet);
            obj.currentDMIfile = client;
            obj.CurrentFileCustInt = Load(new TypedDataSets.CustInt(), client);
            obj.CurrentModules = Load(new TypedDataSets.dsModule(), client);
            obj.CurrentGeneral = Load(new TypedDataSets.dsGeneral(), client);
            // The sync object is also created by name from the DLL, then given the host object
            // that points at the open client file.
            var sync = (IInterestRates)Assembly.LoadFrom(Dll).CreateInstance("InterestRateControl.SyncInterestTables");
            sync.InitializeSyncTables(obj, _host);
            Assert.Equal(0, sync.SynCustomInterestTables());

            // The outcome: the file-only table is copied into the store, the file's newer 123456
            // replaces the store's rate, and the store's newer 654321 replaces the file's rate.
            Assert.Equal("File table", Load(new DataSet(), _dir + "/CustInt.VISF").Tables["DecIntTbls"].Rows.Find(777777)["sDesc"]);
            Assert.Equal(5.5, Saved(_dir + "/CustInt.VISF", 777777).Single()["RUnder"]);
            Assert.Equal(6.75, Saved(_dir + "/CustInt.VISF", 123456).Single()["RUnder"]);
            Assert.Equal(4.0, Saved(client, 654321).Single()["RUnder"]);
        }
    }
}
