/*
 * LoadControl has to run first: it creates the configuration, the error grid, the data sets and
 * the company tables that the handlers use. Picking a company fills OCRDataFiles and lstFiles in
 * the same order, so one index serves both. Process calls ProcessFiles, which runs RunSteps for
 * each file and, when every file passes, runs the dump and then CreateDMI. ProcessedText keeps
 * each file's output at that file's index for the error grid's double-click handler. TextFilePath
 * tracks the file behind the text box for saving.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace GALDANEX
{
    /// <summary>
    /// The plug-in's main control, created by the host as "GALDANEX.Form1Main". The user picks a
    /// company; its transcript text files (named by TIN in the OCR text folder) run through the
    /// steps in order, errors go to the error grid, and the .ftm tables are handed to the host
    /// through TPSDataStrings and the createDMIFile event.
    /// </summary>
    public partial class Form1Main : TPSPlugInLib.TPSPlugIn
    {
        /// <summary>The transcript files of the selected company; each FileName is a TIN.</summary>
        public static List<SelectedFileList> OCRDataFiles = new List<SelectedFileList>();

        /// <summary>The TIN of the file being processed.</summary>
        public string lcid = "";
        public string SelectedCompany = "";
        /// <summary>
        /// Set when a company is picked: it is true when that company's SkipNameAddressReport value
        /// is not zero.
        /// </summary>
        public bool SkipClientInfo = false;
        /// <summary>
        /// True only while a report is being reopened from a grid heading; the double-click handler
        /// clears it in a finally block.
        /// </summary>
        public bool HeaderDoubleClick = false;
        /// <summary>
        /// Rebuilt by LoadControl and again at the start of every run.
        /// </summary>
        public DataSet dsTPS;

        private cConfiguration UC;
        private UIErrSp FpS;
        private cFindAndReplace FR = new cFindAndReplace();
        private DataTable Companies;
        private DataTable CompanyTins;
        /// <summary>Text of each file as the steps left it; error lines refer to it.</summary>
        private string[] ProcessedText = new string[0];
        /// <summary>
        /// Empty until a file is shown, and Save Text does nothing while it is empty.
        /// </summary>
        private string TextFilePath = "";

        public Form1Main()
        {
            InitializeComponent();
        }

        public string UserStatusString
        {
            get { return lblStatus.Text; }
            set { lblStatus.Text = value; }
        }

        public bool DisplayReports()
        {
            return UC.ShowReports;
        }

        public void DoProgressBar2(int Value, int Count)
        {
            // The maximum is at least 1, and the value is clamped to the range 0 to maximum. For
            // example, (7, 5) gives a maximum of 5 and a value of 5, and (0, 0) gives a maximum of
            // 1 and a value of 0.
            progressBar2.Maximum = (Count < 1) ? 1 : Count;
            progressBar2.Value = (Value < 0) ? 0 : Math.Min(Value, progressBar2.Maximum);
        }

        public void RTBLineCountUpDate()
        {
            // An empty box has no lines, so it shows "0 lines".
            lblLines.Text = RTB.Lines.Length + " lines";
        }

        public override void LoadControl()
        {
            UC = new cConfiguration(this);
            // Also checks the installation and rebuilds the user data file when it is missing.
            UC.ReadUserConfig(PW);
            // The same value given to ReadUserConfig is stored in dataAccess.pw before the queries
            // below run.
            dataAccess.pw = PW;
            RTB.Font = new Font(UC.FontName, UC.FontSize);

            // The row and column sizes are set before ClearRows and CreateErrorDS, which build the
            // grid from them.
            FpS = new UIErrSp(fpSpread1, fpSpread1_Sheet1, MainForm);
            FpS.RowHeight = 15;
            FpS.RHHeidht = 18;
            FpS.CoL20width = 20;
            FpS.Col215width = 215;
            FpS.Col35width = 35;
            FpS.Col100width = 100;
            FpS.Colsub22 = 22;
            FpS.ClearRows();
            App.Data.ErrorDataSet = FpS.CreateErrorDS();
            dsTPS = App.InitTPSDataSet();
            App.InitLoadTblsDataSet();

            string msg = "";
            // Both queries write any error text into the same msg, which is shown when either one
            // fails.
            DataSet ds = dataAccess.getDataSet("SELECT * FROM DecClient ORDER BY CName", UC.GetUserDataBaseConnString(), ref msg);
            DataSet ds2 = dataAccess.getDataSet("SELECT * FROM DecTins", UC.GetUserDataBaseConnString(), ref msg);
            // On failure the company combo stays empty, so the selection handler can never read
            // the null tables.
            if (ds == null || ds2 == null)
            {
                MessageBox.Show(this, "The company list could not be read.\n" + msg, "LANLANO Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            Companies = ds.Tables[0];
            CompanyTins = ds2.Tables[0];
            foreach (DataRow dr in Companies.Rows)
                cboCompany.Items.Add(dr["CName"].ToString());
        }

        /// <summary>
        /// Selecting a company takes its client-info setting and lists those of its TINs that have
        /// a text file in the OCR text folder.
        /// </summary>
        private void cboCompany_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataRow company = Companies.Rows[cboCompany.SelectedIndex];
            SelectedCompany = company["CName"].ToString().Trim();
            SkipClientInfo = App.VALInt(company["SkipNameAddressReport"]) != 0;

            OCRDataFiles.Clear();
            lstFiles.Items.Clear();
            string[] files = Directory.GetFiles(cConfiguration.GetOCRTextFolder());
            // TINs are matched to the company by Ino. A TIN is listed when its trimmed CTin equals
            // a file name without its extension, for example "123456789 " matches 123456789.txt.
            // TINs with no file are skipped, and files and list items are added together so their
            // indexes stay aligned.
            foreach (DataRow tin in CompanyTins.Select("Ino=" + App.VALInt(company["Ino"])))
            {
                string f = files.FirstOrDefault(x => Path.GetFileNameWithoutExtension(x) == tin["CTin"].ToString().Trim());
                if (f == null)
                    continue;
                OCRDataFiles.Add(new SelectedFileList(f));
                lstFiles.Items.Add(Path.GetFileName(f));
            }
        }

        private void lstFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list index is used as the index into OCRDataFiles; selections are ignored while
            // a run is in progress.
            if (lstFiles.SelectedIndex < 0 || _processing)
                return;
            ShowText(File.ReadAllText(OCRDataFiles[lstFiles.SelectedIndex].FilePath), OCRDataFiles[lstFiles.SelectedIndex].FilePath);
        }

        private void ShowText(string text, string path)
        {
            // Text and path are set together, so Save Text writes to the file whose text is shown.
            RTB.Text = text;
            TextFilePath = path;
            RTBLineCountUpDate();
        }

        private void btnProcess_Click(object sender, EventArgs e)
        {
            if (OCRDataFiles.Count == 0)
            {
                MessageBox.Show(this, "Select a company with transcript text files in " + cConfiguration.GetOCRTextFolder() + ".", "GALDANEX", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            ProcessFiles();
        }

        /// <summary>
        /// Runs every file of the company through the steps, then dumps the tables once for all of
        /// them. Any step result other than "OK" (in any case) stops the run.
        /// </summary>
        private void ProcessFiles()
        {
            string ret = "OK";
            // The flag and the disabled button last for the run; the finally block restores both
            // and empties the progress bar to 0 of 1.
            _processing = true;
            btnProcess.Enabled = false;
            try
            {
                // Data, reports, errors and progress from the previous run are cleared so they do
                // not mix with this run's.
                App.Data.Delete();
                App.ReportData.Clear();
                dsTPS = App.InitTPSDataSet();
                FpS.ClearRows();
                App.Data.ErrorDataSet = FpS.CreateErrorDS();
                App.UserProgress.ARUserProgress.Clear();
                foreach (SelectedFileList sf in OCRDataFiles)
                    App.UserProgress.Add(sf.FileName, 0, 0);
                // The array is sized to match OCRDataFiles. Files the run never reaches keep a
                // null entry, which the double-click handler checks for.
                ProcessedText = new string[OCRDataFiles.Count];

                // The loop stops after the first file whose steps do not return OK, and the dump
                // runs only when every file has passed.
                for (int n = 0; n < OCRDataFiles.Count && IsOK(ret); n++)
                {
                    lcid = OCRDataFiles[n].FileName;
                    string TextFile = File.ReadAllText(OCRDataFiles[n].FilePath);
                    ret = RunSteps(n, ref TextFile);
                    // The text is stored even when a step failed, so that file's error lines can
                    // still be shown.
                    ProcessedText[n] = TextFile;
                    ShowText(TextFile, OCRDataFiles[n].FilePath);
                }
                if (IsOK(ret))
                    ret = new cDump_for_c(this, UC).Go();
            }
            catch (Exception ex)
            {
                // An exception anywhere ends the run as "Stop", which skips the import question.
                MessageBox.Show(this, ex.Message, "LANLANO Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ret = "Stop";
            }
            finally
            {
                _processing = false;
                btnProcess.Enabled = true;
                DoProgressBar2(0, 1);
            }

            if (IsOK(ret))
            {
                // Yes adds the data to the current data file, No creates a new one, and Cancel
                // imports nothing.
                DialogResult add = MessageBox.Show(this, "Processing is complete.  Press the YES button to add the transcript data to the current data file or the NO button to create a new data file.", "Import Transcript Data", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (add != DialogResult.Cancel)
                    CreateDMI(add == DialogResult.Yes);
            }
        }

        private static bool IsOK(string ret)
        {
            // A null result counts as not OK.
            return string.Equals(ret, "OK", StringComparison.OrdinalIgnoreCase);
        }

        private string RunSteps(int n, ref string TextFile)
        {
            // The load tables are reset for each file.
            App.InitLoadTblsDataSet();
            // A lambda cannot capture a ref parameter, so the steps share the local copy text
            // instead, and it is copied back in the finally block.
            string text = TextFile;
            // The steps run in array order. Each gets a new instance and sees the text as the
            // previous step left it.
            Func<string>[] steps =
            {
                () => new cProgram1(this, UC).Go(n, ref text, FpS, lcid),
                () => new cProgram1b(this, UC).Go(n, ref text),
                () => new cProgram2(this, UC).Go(n, ref text, FpS, lcid),
                () => new cProgram3(this, UC, lcid).Go(n, ref text, FpS),
                () => new cLoadTbls(this, UC).Go(n, ref text, FpS),
                () => new cLoadMFdata(this, UC).Go(n, ref text, FpS),
                () => new cStep00205(this, UC).Go(n, ref text, FpS),
                () => new cStep00300(this, UC).Go(n, ref text, lcid),
                () => new cStep00405(this, UC).Go(n, ref text, FpS),
                () => new cStep00420(this, UC).Go(n, ref text, FpS),
                () => new cStep00500(this, UC).Go(n, ref text, FpS),
                () => new cStep00510(this, UC).Go(n, ref text, FpS),
                () => new cStep00600(this, UC).Go(n, ref text, FpS),
                () => new cStep00710(this, UC).Go(n, ref text, FpS, lcid),
                () => new cStep00830(this, UC).Go(n, ref text, FpS, lcid),
                () => new cStep00850(this, UC).Go(n, ref text, FpS, lcid),
                () => new cStep00910(this, UC).Go(n, ref text, FpS, lcid),
                () => new cStep01305(this, UC).Go(n, ref text, FpS, lcid),
                () => new cStep01310(this, UC).Go(n, ref text, FpS, lcid),
                () => new cStep01410(this, UC).Go(n, ref text, FpS, lcid),
                () => new cStep01420(this, UC).Go(n, ref text, FpS, lcid),
                () => new cStep01430(this, UC).Go(n, ref text, FpS, lcid),
                () => new cStep01500(this, UC).Go(n, ref text, FpS, lcid),
                () => new cStep01600(this, UC).Go(n, ref text, FpS, lcid),
                () => new cStep01650(this, UC).Go(n, ref text, FpS, lcid),
            };
            string ret = "OK";
            try
            {
                foreach (Func<string> step in steps)
                {
                    ret = step();
                    if (!IsOK(ret))
                    {
                        // A step that failed on an exception returns its message instead of "Stop".
                        if (!string.Equals(ret, "Stop", StringComparison.OrdinalIgnoreCase))
                            MessageBox.Show(this, ret, "LANLANO Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    }
                }
            }
            finally
            {
                // Even when a step throws, the partly changed text reaches the caller before
                // ProcessFiles catches the exception.
                TextFile = text;
            }
            return ret;
        }

        private void fpSpread1_CellClick(object sender, FarPoint.Win.Spread.CellClickEventArgs e)
        {
            FpS.SpreadCellClicked(sender, e);
        }

        /// <summary>
        /// A double-click on a group heading shows that group's last report again; on an error row
        /// it shows the file's processed text with the error's lines selected.
        /// </summary>
        private void fpSpread1_CellDoubleClick(object sender, FarPoint.Win.Spread.CellClickEventArgs e)
        {
            // A non-zero group means the clicked row is a group heading.
            int group = FpS.GetErrorGrpFromRow(e.Row);
            if (group != 0)
            {
                // The first stored report with that error group is used; if none is stored,
                // nothing happens.
                cReportData r = App.ReportData.Cast<cReportData>().FirstOrDefault(x => x.ErrorGroup == group);
                if (r == null)
                    return;
                HeaderDoubleClick = true;
                try
                {
                    App.Reports.Add(new Report(this, r.ReportDataSet, r.ReportFile, r.ReportTitle, r.ErrorGroup));
                }
                finally
                {
                    HeaderDoubleClick = false;
                }
                return;
            }

            int n1 = -1, n2 = -1, fileNumber = -1;
            FpS.GetErrorRange(ref n1, ref n2, ref fileNumber, e.Row);
            // Nothing is done when the row gives no line range, when the file index is out of
            // range, or when that file was never processed.
            if (n1 < 0 || fileNumber < 0 || fileNumber >= ProcessedText.Length || ProcessedText[fileNumber] == null)
                return;
            ShowText(ProcessedText[fileNumber], OCRDataFiles[fileNumber].FilePath);
            // If the error starts beyond the last line, the text is shown without a selection.
            if (n1 >= RTB.Lines.Length)
                return;
            // n2 is raised to at least n1 and capped at the last line. With 10 lines, (3, 1) gives
            // n2 = 3 and (3, 50) gives n2 = 9.
            n2 = Math.Min(Math.Max(n1, n2), RTB.Lines.Length - 1);
            FR.PositionTextLine(RTB, n1);
            int start = RTB.GetFirstCharIndexFromLine(n1);
            // The selection runs from the start of line n1 to the end of line n2. For lines "ab"
            // and "cde", n1 = 0 and n2 = 1 give start 0 and length 3 + 3 = 6.
            RTB.Select(start, RTB.GetFirstCharIndexFromLine(n2) + RTB.Lines[n2].Length - start);
        }

        private void btnFindNext_Click(object sender, EventArgs e)
        {
            FR.FindNext(RTB, cboFind, RichTextBoxFinds.None);
        }

        private void btnReplace_Click(object sender, EventArgs e)
        {
            FR.SearchAndReplace(RTB, cboFind, cboReplace, false, RichTextBoxFinds.None);
        }

        private void btnReplaceAll_Click(object sender, EventArgs e)
        {
            FR.SearchAndReplace(RTB, cboFind, cboReplace, true, RichTextBoxFinds.None);
        }

        /// <summary>
        /// Writes the shown text back to its transcript file, so the next run reads the
        /// corrections.
        /// </summary>
        private void btnSaveText_Click(object sender, EventArgs e)
        {
            if (TextFilePath == "")
                return;
            // The whole file is overwritten. After a run or a double-click the box holds the
            // steps' output under the source path, so saving then writes that output over the
            // transcript.
            File.WriteAllText(TextFilePath, RTB.Text);
        }
    }
}
