/*
 * Runs the plug-in end to end. The constructor moves the machine-wide tables, user data, settings
 * and transcript folder aside, then builds fresh ones with a single client whose TIN matches the
 * transcript. Process writes the transcript file, loads the plug-in by reflection into a host form
 * and presses Process while a timer answers each modal box. Tests then check the captions seen,
 * the error grid, and the TPSDataStrings handed to the host, or that it stays null when a step
 * fails. xUnit builds a new instance for each test, so each test runs between its own constructor
 * and Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using GALDANEX;
using TPSPlugInLib;
using VistaDB.Provider;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 009's plug-in as 013 uses it (FormNav.cs TranProcInitialization): GALDANEX.dll loaded by reflection,
    /// GALDANEX.Form1Main docked in the main window, its createDMIFile event handled. The decode tables are those 013's
    /// build ships (bin/MimeLix/CommonCentralData). They, the user data, the user's settings and the transcript folder are
    /// machine-wide; what stood there is put back afterwards.
    /// </summary>
    public sealed class GaldanexTests : IDisposable
    {
        const string PW = "InterestNet-System";   // the system password 013 hands on, which the shipped data files are made with
        static readonly string Common = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "/MimeLix/";
        static readonly string Static = Common + "CommonCentralData/StaticINData.dat", Internal = Common + "CommonCentralData/GALDANEX";
        static readonly string User = Common + "CommonLocalData/GALDANEX", Docs = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + "/MimeLix/GALDANEX";
        static readonly string Uc = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/MimeLix/GALDANEX";
        /// <summary>
        /// Five paths, each a file or a folder; the constructor sets them aside and Dispose
        /// restores them.
        /// </summary>
        static readonly string[] Kept = { Static, Internal, User, Docs, Uc };
        /// <summary>
        /// The host window for one test instance, disposed in Dispose.
        /// </summary>
        readonly Form _host = new Form();

        // Page 1: header, account, name and address, one module (type 01, period 202312, balance) with a status line
        // and a payment; page 2: a status line whose cycle is unknown.
        const string Transcript = "PAGE NO-0001                    TRANSCRIPT\r\nACCOUNT NO 12-3456789          RUN DATE 01/15/2024\r\n" +
            "NAME CTRL-ACME   TYP-C\r\nTAX MODULE REQUESTED\r\nACME SUPPLY CO\r\n123 MAIN ST\r\nANYTOWN     NY 10001\r\n" +
            "PRIOR NAME CONTROL-NONE\r\nENTITY MODULE\r\n*TAX PERIOD-01 202312 *\r\nMF MOD BAL-1,000.00-\r\nMF STAT-12 01152024 0.00 202403\r\n" +
            "670 06012023 1,000.00- 202324 28221-999-12345-3\r\nPAGE NO-0002\r\nACCOUNT NO 12-3456789          RUN DATE 01/15/2024\r\n" +
            "MF STAT-22 02012024 0.00 202499\r\n";

        public GaldanexTests()
        {
            // Each existing path is renamed with a ".kept" suffix, and a missing one is skipped,
            // so Dispose restores only what was there.
            foreach (string p in Kept)
                if (File.Exists(p)) File.Move(p, p + ".kept"); else if (Directory.Exists(p)) Directory.Move(p, p + ".kept");
            Directory.CreateDirectory(Internal);
            Directory.CreateDirectory(User);
            Directory.CreateDirectory(Uc);
            Directory.CreateDirectory(Docs + "/Input Text Files");
            // The shipped tables come from the copy in the test output folder.
            string shipped = AppDomain.CurrentDomain.BaseDirectory + "/MimeLix/CommonCentralData/";
            File.Copy(shipped + "StaticINData.dat", Static);
            File.Copy(shipped + "GALDANEX/TPSInternalData.dat", Internal + "/TPSInternalData.dat");
            // Creates an empty user database with the system password; 0 is the success result.
            using (var c = new CreateTPSUserData(User + "/TPSUserData.dat"))
                Assert.Equal(0, c.CreateTPSUD(PW));
            // The only client, with the TIN that the transcript's ACCOUNT NO line carries.
            Db(User + "/TPSUserData.dat", "INSERT INTO DecClient VALUES (1, 'Acme', 1, 0); INSERT INTO DecTins VALUES (1, '12-3456789');", false);
            // The settings file holds "ShowReports:False" followed by eight empty lines.
            File.WriteAllText(Uc + "/GALDANEX.UC", "ShowReports:False" + new string('\n', 8));
        }

        public void Dispose()
        {
            // The host goes first, and Form.Dispose disposes the docked plug-in with it before its
            // files are removed.
            _host.Dispose();
            foreach (string p in Kept)
            {
                // Removes what the test left, then moves the kept copy back; a path that had
                // nothing kept stays absent.
                if (File.Exists(p)) File.Delete(p); else if (Directory.Exists(p)) Directory.Delete(p, true);
                if (File.Exists(p + ".kept")) File.Move(p + ".kept", p); else if (Directory.Exists(p + ".kept")) Directory.Move(p + ".kept", p);
            }
        }

        static void Db(string file, string sql, bool create = true)
        {
            // With create false, the connection string carries the password and the connection is
            // opened before the command runs. With create true, the text starts with CREATE
            // DATABASE and the connection stays closed. The only call passes false.
            using (var c = new VistaDBConnection("Data Source = '" + file + "'" + (create ? "" : "; Password = " + PW)))
            using (var k = new VistaDBCommand((create ? "CREATE DATABASE \"" + file + "\", PASSWORD \"" + PW + "\", PAGE SIZE 8, LCID 1033, CASE SENSITIVE false;" : "") + sql, c))
            {
                if (!create) c.Open();
                k.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Page 1 alone, cut at the second page header, so it lacks the status line with the
        /// unknown cycle.
        /// </summary>
        static readonly string Page1 = Transcript.Substring(0, Transcript.IndexOf("PAGE NO-0002"));

        /// <summary>
        /// Reads an instance field by name, private ones included; when no field has that name,
        /// GetField returns null and the call throws NullReferenceException.
        /// </summary>
        static T F<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);

        /// <summary>Processes the transcript, answering No to the import question.</summary>
        TPSPlugIn ImportAnsweringNo(string transcript) => Process(transcript, c => c == "Import Transcript Data" ? "No" : null, new List<string>(), a => { });

        /// <summary>
        /// Loads the plug-in as 013 does, picks the company and presses Process. Each message box is answered with
        /// the button answer names for its caption (default: its first button); the captions are returned.
        /// </summary>
        TPSPlugIn Process(string transcript, Func<string, string> answer, List<string> seen, Action<bool> created)
        {
            // The file is named after the account number and written into Input Text Files.
            File.WriteAllText(Docs + "/Input Text Files/12-3456789.txt", transcript);
            // Loaded by path and type name; the cast throws InvalidCastException if the type is
            // not a TPSPlugIn.
            var p = (TPSPlugIn)Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GALDANEX.dll")).CreateInstance("GALDANEX.Form1Main");
            // Forwards the flag createDMIFile passes, which is false in tests that answer No to
            // the import question.
            p.createDMIFile += a => created(a);
            p.Dock = DockStyle.Fill;
            p.MainForm = _host;
            p.PW = PW;
            p.TPSScreenFormating = false;
            // LoadControl runs before the plug-in is docked and the host shown.
            p.LoadControl();
            _host.Controls.Add(p);
            _host.Show();
            // Index 0 picks the single client inserted by the constructor.
            F<ComboBox>(p, "cboCompany").SelectedIndex = 0;
            // HashSet.Add returns false for a box already answered, so a box still open on a later
            // tick is not clicked twice.
            var done = new HashSet<Form>();
            var t = new Timer { Interval = 150 };
            t.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && done.Add(f)).ToList())
                {
                    // Where the box type has a private msgbox_text field, its text is recorded;
                    // otherwise ?. gives null and only the caption followed by ": " is kept.
                    seen.Add(f.Text + ": " + f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f));
                    string b = answer(f.Text);
                    // A null answer presses AcceptButton, and any other answer presses the button
                    // whose text matches once '&' is removed. BeginInvoke runs the click after
                    // this tick returns, so a box opened by the click does not start its modal
                    // loop inside the tick.
                    f.BeginInvoke(() => (b == null ? (Button)f.AcceptButton : f.Controls.OfType<Button>().First(x => x.Text.Replace("&", "") == b)).PerformClick());
                }
            };
            // The timer starts before the click, because PerformClick runs processing
            // synchronously and the boxes' own message loops are what pump the timer.
            t.Start();
            // finally stops the timer even when processing throws, so no ticks reach later tests.
            try { F<Button>(p, "btnProcess").PerformClick(); } finally { t.Stop(); t.Dispose(); }
            return p;
        }

        static string[] Grid(TPSPlugIn p)
        {
            // The plug-in's error sheet; column 2 of each row holds that row's text.
            var sheet = F<SheetView>(p, "fpSpread1_Sheet1");
            return Enumerable.Range(0, sheet.RowCount).Select(r => Convert.ToString(sheet.Cells[r, 2].Value)).ToArray();
        }

        [Fact]
        public void TranscriptRunsThroughEveryStepAndItsTablesReachTheHost()
        {
            var seen = new List<string>();
            bool? addToCurrent = null;
            // The import question is answered No, and every other box, "Ignore Errors?" among
            // them, gets its default button.
            TPSPlugIn p = Process(Transcript, c => c == "Import Transcript Data" ? "No" : null, seen, a => addToCurrent = a);

            // Page 2's status cycle 202499 is unknown, which raises the error box, and its default
            // answer lets processing go on.
            Assert.Contains(seen, s => s.StartsWith("Ignore Errors?"));
            Assert.Contains("MF Data Errors - 1 Errors", Grid(p));
            Assert.Contains("Cycle not found in the cycles table", Grid(p));
            Assert.False(addToCurrent);
            // Worked example: the words of "ACME SUPPLY CO" are joined with ^, under code 6000.
            Assert.Contains("\"12-3456789\" 6000 \"ACME^SUPPLY^CO\"", p.TPSDataStrings.stinval);
            Assert.Contains("\"12-3456789\" 4010 \"ANYTOWN\"", p.TPSDataStrings.stinval);
            // Each status line gives one row: status code, cycle, the date reordered year first,
            // then the amount; the second row comes from page 2.
            Assert.Equal("1 12 202403 20240115 0.00 \"\" 0 \"\" 0 1 \"0.00\"\r\n1 22 202499 20240201 0.00 \"\" 0 \"\" 0 2 \"0.00\"\r\n", p.TPSDataStrings.stdmfstat);
            Assert.Equal("Acme", p.FileName);
            Assert.StartsWith("1 \"12-3456789\" 1 2023 12 ", p.TPSDataStrings.smodule);
            // Balance "1,000.00-" loses its comma and the trailing minus moves to the front,
            // giving "-1000.00" under code 4025.
            Assert.Contains("1 4025 \"-1000.00\"\r\n", p.TPSDataStrings.smodata);
            // The 670 transaction converts its amount the same way and stores its date year first.
            Assert.StartsWith("1 1 \"F\" 670 20230601 -1000.00 ", p.TPSDataStrings.str000000);
            // The document locator 28221-999-12345-3 loses its dashes, giving 28221999123453 under
            // code 4001.
            Assert.Contains("1 1 4001 \"28221999123453\"\r\n", p.TPSDataStrings.strdata);
        }

        /// <summary>A transcript whose cycles are all IRS posting cycles runs with no error to the host, transaction and all.</summary>
        [Fact]
        public void TranscriptOfKnownCyclesCarriesItsTransactionToTheHost()
        {
            var seen = new List<string>();
            bool? addToCurrent = null;
            TPSPlugIn p = Process(Page1, c => c == "Import Transcript Data" ? "No" : null, seen, a => addToCurrent = a);

            // Only the import question appears, because every cycle on page 1 is known.
            Assert.StartsWith("Import Transcript Data", Assert.Single(seen));
            Assert.False(addToCurrent);
            Assert.StartsWith("1 \"12-3456789\" 1 2023 12 ", p.TPSDataStrings.smodule);
            Assert.StartsWith("1 1 \"F\" 670 20230601 -1000.00 ", p.TPSDataStrings.str000000);
        }

        /// <summary>Code 150 lines with an amount without a dot, with a trailing minus, or with either with-return wording.</summary>
        [Fact]
        public void Code150LinesKeepTheirAmountsAndCycles()
        {
            // Four code-150 lines are added after the 670, each followed by its own locator line.
            TPSPlugIn p = ImportAnsweringNo(Page1.Replace("28221-999-12345-3\r\n", "28221-999-12345-3\r\n150 04152024 5000 202416\r\n28221-999-12345-4\r\n" +
                "150 04152024 1,234.00- 202416\r\n28221-999-12345-5\r\n150 04152024 2,500.00 PAYMENT WITH RETURN 202416\r\n28221-999-12345-6\r\n" +
                "150 04152024 700.00 WTHLDNG TAX CREDIT POSTED WITH RETURN 202416\r\n28221-999-12345-7\r\n"));

            // "5000" with no dot becomes 5000.00; the new transactions are numbered 2 to 5, after
            // the 670 as 1.
            Assert.Contains("2 1 \"F\" 150 20240415 5000.00 ", p.TPSDataStrings.str000000);
            Assert.Contains("3 1 \"F\" 150 20240415 -1234.00 ", p.TPSDataStrings.str000000);
            // The wording between amount and cycle stays out of the amount.
            Assert.Contains("4 1 \"F\" 150 20240415 2500.00 ", p.TPSDataStrings.str000000);
            Assert.Contains("5 1 \"F\" 150 20240415 700.00 ", p.TPSDataStrings.str000000);
            // Cycle 202416 is stored under code 4000 for transactions 4 and 5, the two lines with
            // wording before the cycle.
            Assert.Contains("1 4 4000 \"202416\"\r\n", p.TPSDataStrings.strdata);
            Assert.Contains("1 5 4000 \"202416\"\r\n", p.TPSDataStrings.strdata);
        }

        /// <summary>A heading line before the first page header holds "TAX P", so no page header precedes it.</summary>
        [Fact]
        public void HeadingBeforeTheFirstPageHeaderStillCarriesTheTransaction()
        {
            // The heading line comes before any page header.
            TPSPlugIn p = ImportAnsweringNo("TAX PAYER COPY\r\n" + Page1);

            Assert.StartsWith("1 1 \"F\" 670 20230601 -1000.00 ", p.TPSDataStrings.str000000);
        }

        /// <summary>A location street line followed by a gap, then the location city line.</summary>
        [Fact]
        public void LocationStreetKeepsItsLastCharacter()
        {
            // A padded street line ending in TC150, then a city line ending in LOCATION ADDRESS.
            TPSPlugIn p = ImportAnsweringNo(Page1.Replace("ANYTOWN     NY 10001\r\n",
                "ANYTOWN     NY 10001\r\n456 OAK AVE          TC150\r\nSPRINGFIELD 62701 IL LOCATION ADDRESS\r\n"));

            // The street under code 4014 keeps its final "E".
            Assert.Contains("\"12-3456789\" 4014 \"456^OAK^AVE\"", p.TPSDataStrings.stinval);
        }

        /// <summary>The last line is a status line whose cycle would be on the next line, which is missing.</summary>
        [Fact]
        public void StatusLineCutShortStopsAtTheLoadStep()
        {
            var seen = new List<string>();
            bool created = false;
            // The last status line ends before its cycle and nothing follows; every box gets its
            // default button.
            TPSPlugIn p = Process(Page1 + "MF STAT-12 01152024 EXT DT-01152024", c => null, seen, a => created = true);

            // The load step reports through a box whose text names LoadMFdata.
            Assert.Contains(seen, s => s.Contains("LoadMFdata: "));
            Assert.DoesNotContain(seen, s => s.StartsWith("Import Transcript Data"));
            Assert.False(created);
            // TPSDataStrings stays null when processing stops before the host data is built.
            Assert.Null(p.TPSDataStrings);
        }

        [Fact]
        public void LetterInAmountIsTheLoadStepsErrorAndNoStopsThere()
        {
            var seen = new List<string>();
            bool created = false;
            // A letter replaces a digit in the 670 amount, and "Ignore Errors?" is answered No.
            TPSPlugIn p = Process(Transcript.Replace("1,000.00- 202324", "1,X00.00- 202324"), c => c == "Ignore Errors?" ? "No" : null, seen, a => created = true);

            // Only the error box opens; No ends processing before the import question.
            Assert.StartsWith("Ignore Errors?", Assert.Single(seen));
            Assert.Contains("Transaction Detail - 1 Errors", Grid(p));
            Assert.Contains("Amount field has characters in it. - Amount '1X00.00-'", Grid(p));
            Assert.False(created);
            Assert.Null(p.TPSDataStrings);
        }

        [Fact]
        public void MalformedPageNumberStopsAtThePageStep()
        {
            var seen = new List<string>();
            bool created = false;
            // A letter in page 2's number.
            TPSPlugIn p = Process(Transcript.Replace("PAGE NO-0002", "PAGE NO-0A02"), c => null, seen, a => created = true);

            // No box opens at all: the page error stops processing without asking.
            Assert.Empty(seen);
            Assert.Contains("Page - 1 Errors", Grid(p));
            Assert.Contains("Page Number contains non-numeric characters", Grid(p));
            // The grid also holds a row naming Account Number.
            Assert.Contains("Account Number", Grid(p));
            Assert.False(created);
            Assert.Null(p.TPSDataStrings);
        }
    }
}
