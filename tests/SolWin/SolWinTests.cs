using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using DataVdb;
using FarPoint.Win.Spread;
using SolWin;
using SOLTrackingPlugInLib;
using TypedDataSets;
using UglyToad.PdfPig;
using Xunit;

namespace Tests
{
    /// <summary>
    /// SOL tracking (022) as 013 uses it: SOLWin.dll loaded by reflection, SolWin.Mainform docked in the main window,
    /// SolWin.SOLBatchRun for the batch. Each test runs in SolWinTestHost (bin/), a program signed like the suite, as
    /// 013 is: processINF gives the passwords only to such a program, from updateInf.dll beside it. The SOL folder and
    /// the central tables are machine-wide: what stood there is put back afterwards. Client files: LanteVio's ClientFiles.
    /// </summary>
    public partial class SolWinTests
    {
        static readonly string Bin = Path.GetDirectoryName(new Uri(typeof(SolWinTests).Assembly.CodeBase).LocalPath) + "/";
        static readonly string Data = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "/MimeLix/";
        static readonly string SolDir = Data + "CommonLocalData/DMISOL/", Central = Data + "CommonCentralData/";
        static readonly List<string> Seen = new List<string>();
        static Timer answer;
        static string CommentToType;

        static void InHost(string body)
        {
            string[] kept = { SolDir.TrimEnd('/'), Central + "StaticINData.dat", Central + "vtbltypes.txt" };
            foreach (string p in kept)
                if (Exists(p + ".kept")) Delete(p); else Move(p, p + ".kept");   // a .kept left by a cut-short run is the original
            try
            {
                var psi = new ProcessStartInfo("mono", "\"" + Bin + "SolWinTestHost.exe\" \"" + Bin + "Tests.dll\" Tests.SolWinTests " + body)
                { UseShellExecute = false, RedirectStandardError = true };
                psi.EnvironmentVariables["MONO_IOMAP"] = "all";
                using (Process p = Process.Start(psi))
                {
                    string err = p.StandardError.ReadToEnd();
                    p.WaitForExit();
                    Assert.True(p.ExitCode == 0, err);
                }
            }
            finally
            {
                foreach (string p in kept) { Delete(p); Move(p + ".kept", p); }
            }
        }

        static bool Exists(string p) => File.Exists(p) || Directory.Exists(p);
        static void Delete(string p) { if (File.Exists(p)) File.Delete(p); else if (Directory.Exists(p)) Directory.Delete(p, true); }
        static void Move(string from, string to) { if (File.Exists(from)) File.Move(from, to); else if (Directory.Exists(from)) Directory.Move(from, to); }

        /// <summary>
        /// As 013 at start, the passwords from updateInf.dll; the central tables the analysis reads, as 013's build ships
        /// them (bin/MimeLix/CommonCentralData); a client file "Acme.DMI", one module of 12/2020 with a 500.00 payment
        /// (code 670) whose SOL is 04/15/2025.
        /// </summary>
        static string Start(ClientFiles cf)
        {
            var pw = new processINF.SerialLoaderRO(Bin);
            Assert.True(pw.Unload());
            vdbDataLayer.IRPW = pw.sIR; vdbDataLayer.OIRPW = pw.osIR; vdbDataLayer.BCPW = pw.sBC; vdbDataLayer.OBCPW = pw.osBC;
            Directory.CreateDirectory(Central);
            foreach (string f in new[] { "StaticINData.dat", "vtbltypes.txt" })
                File.Copy(Bin + "MimeLix/CommonCentralData/" + f, Central + f);
            return cf.Make("Acme.DMI", (m, p) =>
            {
                m.TIN.AddTINRow("12-3456789", "Acme Corp", 0);
                dsModule.ModuleRow mod = m.Module.NewModuleRow();
                mod.ModNo = 1; mod.IDNo = "12-3456789"; mod.TaxYear = 2020; mod.TaxMonth = 12;
                m.Module.AddModuleRow(mod);
                dsModule.TranscriptRow t = m.Transcript.NewTranscriptRow();
                t.ModNo = 1; t.TxnNo = 1; t.TranCD = 670; t.TxnDT = 20210601; t.TxnAMT = -500; t.StatExpDT = 20250415;
                m.Transcript.AddTranscriptRow(t);
            });
        }

        /// <summary>
        /// 013's part (FormNav.SOLWinInitialization, SOLWinLoad): the plug-in docked in the main window for the current
        /// client file. Modal windows are answered: message boxes with OK (kept in Seen), the comment editor with
        /// CommentToType and Save.
        /// </summary>
        static Mainform Open(string clientFile)
        {
            var main = new Form { Width = 900, Height = 750 };
            var sol = (SOLTrackingPlugIn)Assembly.LoadFrom(Bin + "SOLWin.dll").CreateInstance("SolWin.Mainform");
            sol.Dock = DockStyle.Fill; sol.Visible = false; sol.MainForm = main; sol.FileName = clientFile;
            sol.LoadThis();
            main.Controls.Add(sol);
            main.Show();
            sol.Visible = true;
            if (answer == null)
            {
                answer = new Timer { Interval = 100 };
                answer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        if (f is SpreadSubEditor)
                        {
                            f.Controls.OfType<GroupBox>().Single().Controls[0].Text = CommentToType;
                            ((Button)f.AcceptButton).PerformClick();
                            continue;
                        }
                        Seen.Add(f.Text + ": " + f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f));
                        f.DialogResult = DialogResult.OK;
                    }
                };
                answer.Start();
            }
            sol.MainFormShown();
            return (Mainform)sol;
        }

        /// <summary>Registers and analyses the current client file (Add, Process) and saves.</summary>
        static Mainform Processed(string file)
        {
            Mainform m = Open(file);
            m.btnAddLine.PerformClick();
            m.btnProcess.PerformClick();
            m.btnSaveChgs.PerformClick();
            return m;
        }

        /// <summary>What the window writes into Startup.txt as it closes (MainformClosing, see LeavingTheWindow...):
        /// window and report positions, then the client file.</summary>
        static void Closed(string file) => File.WriteAllText(SolDir + "Startup.txt", "0\n0\n0\n0\n889\n945\n" + file);

        static SheetView Grid(Mainform m) => ((FpSpread)m.Controls.Find("GridSOL", true)[0]).ActiveSheet;

        static DataRow Stored(string table)
        {
            var ds = new DataSet();
            Assert.Equal(0, vdbDataLayer.LoadVDBtoDS(ds, SolDir + "_SysData.dat", table));
            return ds.Tables[table].Rows.Cast<DataRow>().SingleOrDefault();
        }

        [Fact]
        public void LeavingTheWindowWritesStartupForTheBatchRun() => InHost(nameof(Leave));

        public static void Leave()
        {
            using (var cf = new ClientFiles())
            {
                string file = Start(cf);
                Mainform m = Open(file);
                m.btnAddLine.PerformClick();
                m.btnSaveChgs.PerformClick();
                m.MainformClosing();   // 013 on leaving the SOL window (FormNav.MainFormLoadAndClose.cs)
                Assert.EndsWith("\n" + file, File.ReadAllText(SolDir + "Startup.txt"));
                var batch = (SOLBatchInterface)Assembly.LoadFrom(Bin + "SOLWin.dll").CreateInstance("SolWin.SOLBatchRun");
                Assert.True(batch.ProcessSOLData(1), batch.RunStatus);
                Assert.Empty(Seen);
            }
        }

        [Fact]
        public void ClientFileIsAddedListedAndRemoved() => InHost(nameof(AddListRemove));

        public static void AddListRemove()
        {
            using (var cf = new ClientFiles())
            {
                string file = Start(cf);
                Mainform m = Open(file);
                Assert.True(m.btnAddLine.Enabled);   // the current client file is not registered yet
                m.btnAddLine.PerformClick();
                // Another user holds the SOL data as this one saves: the save is refused and can be tried again.
                int err = 0;
                using (vdbDataLayer.OpenVDB(ref err, SolDir + "_SysData.dat", "ExclusiveReadWrite", vdbDataLayer.BCPW, ""))
                    m.btnSaveChgs.PerformClick();
                Assert.Contains("Error Code: -999", Assert.Single(Seen));
                Seen.Clear();
                Assert.True(m.btnSaveChgs.Enabled);
                m.btnSaveChgs.PerformClick();

                m = Open(file);
                Assert.Equal(new object[] { "Acme", "Process" }, new[] { Grid(m).Cells[0, 4].Value, Grid(m).Cells[0, 5].Value });
                Assert.False(m.btnAddLine.Enabled);
                // The user selects the row (the grid's SelectionChanged) and removes it.
                Grid(m).AddSelection(0, 0, 1, 1);
                typeof(Mainform).GetMethod("GridSOL_SelectionChanged", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m, new object[] { null, null });
                m.btnDeleteLine.PerformClick();
                m.btnSaveChgs.PerformClick();
                Assert.Null(Stored("DMIFiles"));
                Assert.Equal(0, Open(file).dtGrid.Rows.Count);
                Assert.Empty(Seen);
            }
        }

        [Fact]
        public void ProcessAnalysesTheFileAndEvaluateGivesAlertsForTheWindow() => InHost(nameof(ProcessEvaluate));

        public static void ProcessEvaluate()
        {
            using (var cf = new ClientFiles())
            {
                Mainform m = Processed(Start(cf));
                Assert.Equal("12-3456789", Stored("ModData")["TIN"]);
                Assert.Equal(new DateTime(2025, 4, 15), Stored("Transactions")["SOL"]);
                Assert.Equal("0", Grid(m).Cells[0, 5].Value);   // the SOL lies before today's default window

                // Dates picked for the report (as the date boxes' calendar sets them), then Evaluate.
                m.txtRepDate.DateTime = new DateTime(2025, 1, 1);
                m.txtSOLDate.DateTime = new DateTime(2025, 6, 30);
                m.btnSOLProc.PerformClick();
                Assert.Equal(new object[] { "1", new DateTime(2025, 4, 15) }, new[] { Grid(m).Cells[0, 5].Value, Grid(m).Cells[0, 6].Value });
                m.btnSaveChgs.PerformClick();
                Assert.Equal("1", Stored("DMIFiles")["Alerts"]);
                Assert.Equal(new DateTime(2025, 4, 15), Stored("AlertDates")["AlertDate"]);
                Assert.Equal(new DateTime(2025, 6, 30), Stored("SOLDates")["DateTo"]);
                Assert.Empty(Seen);
            }
        }

        [Fact]
        public void CommentIsSavedAndReadBack() => InHost(nameof(Comment));

        public static void Comment()
        {
            using (var cf = new ClientFiles())
            {
                string file = Start(cf);
                Mainform m = Processed(file);
                // The user edits the Comments cell: its pop-up editor opens, the comment is typed and saved.
                CommentToType = "Call the client in May";
                Grid(m).SetActiveCell(0, 9);
                ((FpSpread)m.Controls.Find("GridSOL", true)[0]).StartCellEditing();
                m.btnSaveChgs.PerformClick();
                Assert.Equal("Call the client in May", Grid(Open(file)).Cells[0, 9].Value);
                Assert.Empty(Seen);
            }
        }

        [Fact]
        public void AReportDateAfterTheSolWindowIsRefused() => InHost(nameof(BadDate));

        public static void BadDate()
        {
            using (var cf = new ClientFiles())
            {
                Mainform m = Processed(Start(cf));
                m.txtRepDate.DateTime = new DateTime(2025, 1, 1);
                m.txtSOLDate.DateTime = new DateTime(2025, 6, 30);
                m.txtRepDate.DateTime = new DateTime(2025, 7, 1);
                m.btnSOLProc.PerformClick();   // Evaluate refuses the dates too and leaves the alerts
                Assert.Equal(Enumerable.Repeat("Invalid Dates: SOL Window date must be later than Report As Of date", 2), Seen);
                Assert.Equal("0", Grid(m).Cells[0, 5].Value);
            }
        }

        [Fact]
        public void SolReportExportsThePeriodsWithAlerts() => InHost(nameof(Report));

        public static void Report()
        {
            using (var cf = new ClientFiles())
            {
                string file = Start(cf);
                Processed(file);
                // A second file whose module has a description (its period shows "2020/12*") and a 300.00 refund.
                Processed(cf.Make("Beta.DMI", (m, p) =>
                {
                    m.TIN.AddTINRow("98-7654321", "Beta Inc", 0);
                    dsModule.ModuleRow mod = m.Module.NewModuleRow();
                    mod.ModNo = 1; mod.IDNo = "98-7654321"; mod.TaxYear = 2020; mod.TaxMonth = 12; mod.ModDesc = "Amended";
                    m.Module.AddModuleRow(mod);
                    dsModule.TranscriptRow t = m.Transcript.NewTranscriptRow();
                    t.ModNo = 1; t.TxnNo = 1; t.TranCD = 820; t.TxnDT = 20210601; t.TxnAMT = 300; t.StatExpDT = 20250515;
                    m.Transcript.AddTranscriptRow(t);
                    t = m.Transcript.NewTranscriptRow();   // and a code without description after it
                    t.ModNo = 1; t.TxnNo = 2; t.TranCD = 890; t.TxnDT = 20210701; t.TxnAMT = 50; t.StatExpDT = 20250515;
                    m.Transcript.AddTranscriptRow(t);
                }));
                Closed(file);
                // The report data as the batch builds it, for the given window; then what the report viewer does
                // with it (the detail into table "1", the header into its own) and its export to PDF.
                var sol = new AutoProcessSOL(null);
                Assert.Equal(0, sol.StartUp());
                Assert.Equal(0, sol.ListFiles(sol.sCommonData));
                sol.RepDate = new DateTime(2025, 1, 1);
                sol.SolDate = new DateTime(2025, 6, 30);
                Assert.Equal(0, sol.GetDatasetSOLDMI("Reports", null, null));
                string rpt = cf.Dir + "/SOL DMI_01.rpt", pdf = cf.Dir + "/sol.pdf";
                File.WriteAllText(rpt, "layout");
                DataSet rds = sol.ds.Copy();
                var gen = new crGenerator();
                gen.getReport(ref rds, "SOL DMI", rpt, true);
                DataRow beta = gen.Det.Select("iSec=1 AND Period='2020/12*'").Single();
                Assert.Equal(new object[] { 300m, "05/15/2025" }, new[] { beta["Open Refunds"], beta["Next  SOL"] });
                var doc = new ReportDocument();
                doc.Load(rpt);
                doc.Database.Tables["1"].SetDataSource(gen.Det);
                doc.Database.Tables[gen.Hdr.TableName].SetDataSource(gen.Hdr);
                gen.saveToPdf(doc, pdf);
                using (PdfDocument d = PdfDocument.Open(pdf))
                {
                    string text = string.Join(" ", d.GetPages().Select(p => p.Text));
                    Assert.Contains("SOL DMI Report - INTERNAL USE ONLY", text);
                    Assert.Contains("Acme Corp", text);
                    Assert.Contains("04/15/2025", text);
                }
            }
        }

        [Fact]
        public void BatchRunProcessesRegisteredFilesOncePerIntervalAndDeleteDropsAFile() => InHost(nameof(Batch));

        public static void Batch()
        {
            using (var cf = new ClientFiles())
            {
                string file = Start(cf);
                Mainform m = Open(file);
                m.btnAddLine.PerformClick();
                m.btnSaveChgs.PerformClick();
                Closed(file);

                // 013 after a client file loads (FormNav.SOLAutoRun, weekly interval), then on deleting the file.
                var batch = (SOLBatchInterface)Assembly.LoadFrom(Bin + "SOLWin.dll").CreateInstance("SolWin.SOLBatchRun");
                Assert.True(batch.ProcessSOLData(1), batch.RunStatus);
                Assert.StartsWith("Files to Process: 1.   Completed at", batch.RunStatus);
                Assert.Equal("0", Stored("DMIFiles")["Alerts"]);
                Assert.Equal("12-3456789", Stored("ModData")["TIN"]);
                Assert.Equal(DateTime.Today.Year * 10000 + DateTime.Today.Month * 100 + DateTime.Today.Day, Stored("AutoSOLDates")["ReportRun"]);
                Assert.False(batch.ProcessSOLData(1));
                Assert.Equal("Not yet", batch.RunStatus);
                Assert.True(batch.DeleteSOLData(file), batch.RunStatus);
                Assert.Null(Stored("DMIFiles"));
                Assert.Null(Stored("ModData"));
                Assert.Empty(Seen);
            }
        }
    }
}
