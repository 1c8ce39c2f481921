/*
 * Tests Rpt_Utils.ReportOutput for PDF export, a cancelled folder choice, and batch printing. Each
 * test makes a unique temp folder holding the .rpt file and builds a one-row detail table. It
 * calls ReportOutput through Answer, which accepts or cancels every modal window on a 200 ms timer
 * and records the window's text. The export test reads the PDFs back with PdfPig. Two tests call
 * ReportOutput twice on one Rpt_Utils to check that its flags carry over between the calls of a
 * batch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ReportingUtils;
using UglyToad.PdfPig;
using Xunit;

namespace Tests
{
    public class ReportingUtilsTests
    {
        // Answers each modal window the report code opens (folder dialog, message box) from inside its
        // loop and returns the windows' texts (a message box's text is kept in Mono's msgbox_text).
        static List<string> Answer(Action run, bool ok = true)
        {
            List<string> seen = new List<string>();
            Timer t = new Timer { Interval = 200 };
            t.Tick += (s, e) =>
            {
                // The list is a snapshot, because clicking a button closes the form and would
                // change OpenForms during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    // The field exists only on a message box; any other window, such as the folder
                    // dialog, yields null and its caption is recorded instead.
                    FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    // With ok the accept button is clicked, otherwise the cancel button.
                    seen.Add(fi != null ? (string)fi.GetValue(f) : f.Text);
                    (ok ? f.AcceptButton : f.CancelButton).PerformClick();
                }
            };
            t.Start();
            // The timer is stopped even when run throws, so it cannot fire into a later test.
            try { run(); } finally { t.Stop(); t.Dispose(); }
            return seen;
        }

        static string NewDir()
        {
            // A GUID-named folder keeps each test's files apart from any other run.
            string dir = Path.Combine(Path.GetTempPath(), "rpt" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "Rpt_InterestRates.rpt"), "layout");
            return dir;
        }

        // Detail rows and header as 014's interest rate report builds them (table "1", Hdr from CreateHdr2).
        static DataTable Rows(string rate)
        {
            DataTable dt = new DataTable("1");
            dt.Columns.Add("RptLink", typeof(int));
            dt.Columns.Add("INTCMP", typeof(string));
            // The rate differs per call, so each PDF can be matched to the call that wrote it.
            dt.Rows.Add(1, "01/01/2024 " + rate);
            return dt;
        }

        [Fact]
        public void ExportWritesPdfOfTheRowsAndReusesTheFolderInABatch()
        {
            string dir = NewDir(), rpt = Path.Combine(dir, "Rpt_InterestRates.rpt");
            // With CheckPathOnce the folder is asked for on the first call only and reused after
            // that.
            Rpt_Utils ru = new Rpt_Utils(null) { OverridePath = dir, CheckPathOnce = true, PDFFileName = "a.pdf" };
            DataTable hdr = ru.CreateHdr2("Rel 7.0");
            // The footer is filled in on the header row before either call, so both PDFs carry it.
            hdr.Rows[0]["Foot3"] = ru.SetCopyright(ReportCopyright.InterestNet);

            List<string> dialogs = Answer(() => ru.ReportOutput(Rows("8.25%"), hdr, rpt, "D", "Rates"));
            // Only the file name changes, so the second PDF lands in the folder chosen on the
            // first call.
            ru.PDFFileName = "b.pdf";
            dialogs.AddRange(Answer(() => ru.ReportOutput(Rows("9.50%"), hdr, rpt, "D", "Rates")));

            Assert.Single(dialogs);   // the folder is asked for once only
            using (PdfDocument pdf = PdfDocument.Open(dir + @"\" + "a.pdf"))
            {
                string text = string.Join(" ", pdf.GetPages().Select(p => p.Text));
                Assert.Contains("8.25%", text);
                Assert.Contains("QUAMERA InterestNet Rel 7.0", text);
            }
            using (PdfDocument pdf = PdfDocument.Open(dir + @"\" + "b.pdf"))
                Assert.Contains("9.50%", string.Join(" ", pdf.GetPages().Select(p => p.Text)));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void CancelledFolderStopsTheBatchWithoutWriting()
        {
            string dir = NewDir(), rpt = Path.Combine(dir, "Rpt_InterestRates.rpt");
            // CheckPathOnce is not set here, so the absence of a second dialog comes from the
            // cancel alone.
            Rpt_Utils ru = new Rpt_Utils(null) { OverridePath = dir, PDFFileName = "a.pdf" };

            // The folder dialog is cancelled, which sets BatchCancel.
            List<string> dialogs = Answer(() => ru.ReportOutput(Rows("8.25%"), null, rpt, "D", "Rates"), ok: false);
            // This second call would be answered OK, but it shows no window, because BatchCancel
            // is still set.
            dialogs.AddRange(Answer(() => ru.ReportOutput(Rows("8.25%"), null, rpt, "D", "Rates")));

            Assert.Single(dialogs);
            Assert.True(ru.BatchCancel);
            Assert.Empty(Directory.GetFiles(dir, "*.pdf"));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void PrintInABatchGoesToTheChosenPrinter()
        {
            string dir = NewDir(), rpt = Path.Combine(dir, "Rpt_InterestRates.rpt");
            // These settings are static, so they hold for every Rpt_Utils in the process; the
            // printer name matches no installed printer.
            BatchPrinterSettings.BatchPrinterName = "NoSuchPrinter";
            BatchPrinterSettings.NumCopies = 1;
            // BatchRun with ViewDialogOnce skips the print dialog, so the only window is the error
            // box.
            Rpt_Utils ru = new Rpt_Utils(null) { BatchRun = true, ViewDialogOnce = true };

            // No print dialog in a batch after the first report; this machine has no printer, so the
            // printing system's refusal comes back in the code's message box.
            List<string> shown = Answer(() => ru.ReportOutput(Rows("8.25%"), null, rpt, "P", "Rates"));

            Assert.Single(shown);
            // The box text includes the exception from the printing namespace and the name of the
            // method that threw.
            Assert.Contains("System.Drawing.Printing", shown[0]);
            Assert.Contains("PrintToPrinter", shown[0]);
            Directory.Delete(dir, true);
        }
    }
}
