/*
 * TwoFiles runs in the separate host process that InHost starts by method name. It registers and
 * processes two client files and evaluates one SOL window. It comments on Beta's row, saves, and
 * reloads the stored DMIFiles table to check that both rows carry an alert. A second evaluation
 * with a later report date then checks the row order and highlighting.
 */
using System;
using System.Data;
using System.Linq;
using DataVdb;
using FarPoint.Win.Spread;
using SolWin;
using TypedDataSets;
using Xunit;

namespace Tests
{
    public partial class SolWinTests
    {
        /// <summary>Two client files registered and analysed, evaluated for one window, one given a comment; their alerts saved together.</summary>
        [Fact]
        public void AlertsOfTwoFilesAreSavedTogether() => InHost(nameof(TwoFiles));

        /// <summary>
        /// Public and static so the host can find it with GetMethod and invoke it without an
        /// instance.
        /// </summary>
        public static void TwoFiles()
        {
            using (var cf = new ClientFiles())
            {
                string acme = Start(cf);
                string beta = cf.Make("Beta.DMI", (m, p) =>
                {
                    m.TIN.AddTINRow("98-7654321", "Beta Inc", 0);
                    dsModule.ModuleRow mod = m.Module.NewModuleRow();
                    mod.ModNo = 1; mod.IDNo = "98-7654321"; mod.TaxYear = 2020; mod.TaxMonth = 12;
                    m.Module.AddModuleRow(mod);
                    dsModule.TranscriptRow t = m.Transcript.NewTranscriptRow();
                    // Beta's SOL of 05/15/2025 and Acme's of 04/15/2025 both fall inside the 01/01
                    // to 06/30 window set below.
                    t.ModNo = 1; t.TxnNo = 1; t.TranCD = 670; t.TxnDT = 20210601; t.TxnAMT = -300; t.StatExpDT = 20250515;
                    m.Transcript.AddTranscriptRow(t);
                });
                Processed(acme);
                Mainform win = Processed(beta);
                win.txtRepDate.DateTime = new DateTime(2025, 1, 1);
                win.txtSOLDate.DateTime = new DateTime(2025, 6, 30);
                win.btnSOLProc.PerformClick();
                // One of them also gets a comment.
                CommentToType = "Call the client in May";
                // Row 1 is Beta's row at this point; column 9 is its comment cell, whose editor
                // the timer answers with CommentToType.
                Grid(win).SetActiveCell(1, 9);
                ((FpSpread)win.Controls.Find("GridSOL", true)[0]).StartCellEditing();
                win.btnSaveChgs.PerformClick();
                Assert.Empty(Seen);
                var ds = new DataSet();
                Assert.Equal(0, vdbDataLayer.LoadVDBtoDS(ds, SolDir + "_SysData.dat", "DMIFiles"));
                // One alert flag per registered file, both set by the evaluation.
                Assert.Equal(new[] { "1", "1" }, ds.Tables["DMIFiles"].Rows.Cast<DataRow>().Select(r => r["Alerts"].ToString()));
                Assert.Equal("Call the client in May", Grid(Open(beta)).Cells[1, 9].Value);
                // A later window leaves Acme's SOL out: Beta's alert comes first, and Acme's row, now second, is not highlighted.
                win.txtRepDate.DateTime = new DateTime(2025, 5, 1);
                win.btnSOLProc.PerformClick();
                Assert.Equal(new object[] { "Beta", "1", "Acme", "0" }, new[] { Grid(win).Cells[0, 4].Value, Grid(win).Cells[0, 5].Value, Grid(win).Cells[1, 4].Value, Grid(win).Cells[1, 5].Value });
                // A white background means no alert highlight.
                Assert.Equal(System.Drawing.Color.White, Grid(win).Cells[1, 5].BackColor);
            }
        }
    }
}
