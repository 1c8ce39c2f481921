/*
 * Lets the user pick a file, optionally copy it under a suggested free name, and then run
 * ChangeDataSource.ProcessFile on it in a BackgroundWorker. The constructor opens the file dialog
 * and builds the copy name. btnProcess_Click makes the copy and starts the worker. bgw_DoWork
 * hands the worker, the form and the target path to ChangeDataSource. bgw_RunWorkerCompleted turns
 * the integer result into a message and closes the form. _filename is the shared state: the
 * constructor sets it, btnProcess_Click may point it at the copy, and the worker and completion
 * handler read it.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DataSourceUtil;
using System.IO;
using DataVdb;
using DataSourceUtil.Properties;
using System.ComponentModel;
using System.Drawing;
using processINF;


namespace DataSourceUtil
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// A new instance is created on each bgw_DoWork run.
        /// </summary>
        ChangeDataSource _cds;
        String _filename;
        /// <summary>
        /// The form is not yet shown during construction, so a cancelled open dialog only sets this
        /// flag, and Form1_Activated exits the application.
        /// </summary>
        bool _closeit = false;

        public Form1()
        {
            InitializeComponent();

            OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();

            openFileDialog1.Filter = "QUAMERA InterestNet (*.QUAMERA)|*.QUAMERA|All files (*.*)|*.*";
            openFileDialog1.FilterIndex = 1;
            openFileDialog1.RestoreDirectory = true;

            // With Step 1, each PerformStep adds one unit, so 60 steps fill the bar.
            pbar.Maximum = 60;
            pbar.MarqueeAnimationSpeed = 1000; //1 second
            pbar.Step = 1;  //set to 1

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                _filename = openFileDialog1.FileName;
                txtSelectedFile.Text = _filename;
                tt.SetToolTip(txtSelectedFile, _filename);

                // The scan collects digits between the first '(' and the next ')', and a ')' ends
                // it; "Report - Copy (3)" gives verString "3".
                String nameOnly = Path.GetFileNameWithoutExtension(_filename);
                String suggestedName = _filename;
                int num = 1;
                bool inParen = false;
                String suggestedName1 = " - Copy";
                StringBuilder verString = new StringBuilder();
                for (int i = 0; i < nameOnly.Length; i++)
                {
                    if (nameOnly[i] == ')')
                    {
                        break;
                    }
                    else if (nameOnly[i] != ')' && inParen == true)
                    {
                        if (Char.IsDigit(nameOnly[i]))
                        {
                            verString.Append(nameOnly[i]);
                        }
                    }
                    else if (nameOnly[i] == '(')
                    {
                        inParen = true;
                    }
                }
                if (verString.Length > 0)
                {
                    // The free-name search starts at the copy number already in the name rather
                    // than at 1.
                    num = Convert.ToInt32(verString.ToString());
                    suggestedName1 = suggestedName1 + " (" + num.ToString() + ")";

                }
                if (nameOnly.Contains(" - Copy"))
                {
                    // Everything from " - Copy" on is cut so suffixes don't stack. For "Report -
                    // Copy (3).QUAMERA" the base becomes "Report", "(3)" is tried first and exists
                    // (it is the selected file), so "Report - Copy (4).QUAMERA" is suggested if
                    // free.
                    String newNameOnly = nameOnly.Substring(0, nameOnly.IndexOf(" - Copy"));
                    suggestedName = suggestedName.Replace(nameOnly, newNameOnly);
                    nameOnly = newNameOnly;
                }
                // Tries names from num upward until no file exists. num 1 adds no number. If
                // "Report - Copy.QUAMERA" already exists, the suggestion is "Report - Copy
                // (2).QUAMERA".
                while (true)
                {
                    String suggestedName2 = suggestedName.Replace(nameOnly, nameOnly + (num == 1 ? " - Copy" : " - Copy (" + num.ToString() + ")"));
                    if (File.Exists(suggestedName2))
                    {
                        num++;
                        continue;
                    }
                    txtBoxCopyName.Text = suggestedName2;
                    break;
                }
                
            }
            else
            {
                _closeit = true;   
            }
        }

        private void Form1_Activated(object sender, EventArgs e)
        {
            // When not exiting, every activation re-centres the form in the primary screen's
            // working area.
            if (_closeit) { Application.Exit(); }

            //Center Form
            this.Location = new System.Drawing.Point((Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2,
                (Screen.PrimaryScreen.WorkingArea.Height - this.Height) / 2);
        }

        private void btnProcess_Click(object sender, EventArgs e)
        {
            // The copy is made on the UI thread before any background work, and cancelling the
            // save dialog returns without processing.
            if (rbCreateCopy.Checked == true)
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "QUAMERA InterstNet File (*.QUAMERA)|*.QUAMERA|All files (*.*)|*.*";
                sfd.FilterIndex = 1;
                sfd.RestoreDirectory = true;
                sfd.FileName = txtBoxCopyName.Text;
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    // If the user picks the source path itself, copying is skipped, because
                    // deleting the target first would delete the source. Otherwise the delete is
                    // needed because File.Copy without overwrite throws when the target exists.
                    if (!String.Equals(Path.GetFullPath(sfd.FileName), Path.GetFullPath(_filename), StringComparison.OrdinalIgnoreCase))
                    {
                        if (File.Exists(sfd.FileName)) { File.Delete(sfd.FileName); };
                        File.Copy(_filename, sfd.FileName);
                    }
                    // From here on all processing applies to the copy, not the original.
                    _filename = sfd.FileName;

                }
                else
                {
                    return;
                }
            }


            BackgroundWorker bgw = new BackgroundWorker();
            bgw.DoWork += new DoWorkEventHandler(bgw_DoWork);
            bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgw_RunWorkerCompleted);
            bgw.ProgressChanged += new ProgressChangedEventHandler(bgw_ProgressChanged);
            // This must be true, or ReportProgress on the worker throws InvalidOperationException.
            bgw.WorkerReportsProgress = true;

            bgw.RunWorkerAsync();
       
        }
        void bgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

            // ProgressPercentage is used as a count of steps to add, not as an absolute
            // percentage: a report of 5 advances the 60-step bar by 5.
            for (int i = 0; i < e.ProgressPercentage; i++)
            {
                pbar.PerformStep();
            }

        }
        //Runs after bgw_DoWork
        void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Error is checked first because reading Result throws when Error is set. Result is
            // unboxed as int: 0 is success, -1 and -2 get specific messages, and any other value
            // is shown as a code.
            if (e.Error != null)
            {
                MessageBox.Show("An error has occured during processing. Please call support and report this code: " + e.Error.Message);
            }
            else if ((int)e.Result == 0)
            {
                MessageBox.Show("QUAMERA file (" + _filename + ") updated successfully.");
            }
            else if ((int)e.Result == -1)
            {
                MessageBox.Show(this, "Critical system component is either corrupt or missing.  Please contract support or assistance.", "System Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            else if ((int)e.Result  == -2)
            {
                MessageBox.Show("A local database file could not be accessed.  Please contact support providing the following error code:  " + e.Result.ToString(), "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            else
            {
                MessageBox.Show("An error has occured during processing. Please call support and report this code: " + e.Result.ToString());
            }

            // The form closes after every outcome.
            Close();
        }

        void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;

            _cds = new ChangeDataSource();
            _cds.FileName = _filename;
            // The worker is passed in so ChangeDataSource can report progress through it.
            _cds.ReportProgress = worker;
            // User when "user added" is checked, otherwise DMI.
            _cds.Src = rbChangeUserAdded.Checked ? SetDataSource.User : SetDataSource.DMI;
            _cds.frm = this;
            
            // ProcessFile's return value becomes e.Result for bgw_RunWorkerCompleted.
            e.Result = _cds.ProcessFile();
            
            return;
        }


        private void rbExistingFile_CheckedChanged(object sender, EventArgs e)
        {
            // The copy name is only used in copy mode, so the box is hidden otherwise.
            if (rbExistingFile.Checked == true) { txtBoxCopyName.Visible = false; }
            else { txtBoxCopyName.Visible = true; };
        }

    }
}
