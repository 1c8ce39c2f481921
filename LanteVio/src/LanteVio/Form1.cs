/*
 * Gets a source file from the first command-line argument or an open-file dialog, then proposes a
 * free " - Copy" name beside it. On the button click it can copy the file to a chosen path, then
 * hands that path to a Redactit instance on a BackgroundWorker. The worker's events advance the
 * progress bar and show a message chosen by the integer result before the form closes. If the file
 * does not exist, the constructor sets a flag and the first activation exits the application. Help
 * requests open a HelpSystemControl with the version number read from the second argument.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace LanteVio
{
    public partial class Form1 : Form
    {
        private Redactit _ri;
        private String _filename;
        /// <summary>
        /// Set by the constructor when the file is missing; Form1_Activated exits the application
        /// when it is true.
        /// </summary>
        private Boolean _closeit;
        /// <summary>
        /// The value of the first character of the second argument when it is a digit, otherwise 0;
        /// it is passed to the help control. For example, "3x" gives 3 and "12" gives 1.
        /// </summary>
        private int _nVersion;

        //--
        // public construtors
        //--
        public Form1(String[] args)
        {
            InitializeComponent();
            // Mono's WinForms raises no HelpRequested for F1 (Windows does, through WM_HELP), so F1 is passed on here.
            KeyPreview = true;
            KeyDown += (s, e) => { if (e.KeyCode == Keys.F1 && Type.GetType("Mono.Runtime") != null) OnHelpRequested(new HelpEventArgs(MousePosition)); };
            // With no arguments the user picks the file; cancelling the dialog leaves _filename
            // null, File.Exists(null) returns false, and _closeit is set.
            if (args.Count() == 0)
            {
                rbCreateCopy.Visible = true;
                rbExistingFile.Visible = true;
                OpenFileDialog d = new OpenFileDialog();
                d.Filter = "QUAMERA InterestNet (*.QUAMERA)|*.QUAMERA|All files (*.*)|*.*";
                d.FilterIndex = 1;
                d.RestoreDirectory = true;
                // These bar settings are made only on the dialog path; with arguments the bar
                // keeps its default maximum and step.
                pbar.Maximum = 80;
                pbar.MarqueeAnimationSpeed = 1000;
                pbar.Step = 1;
                
                if (d.ShowDialog() == DialogResult.OK)
                {
                    _filename = d.FileName;

                }
            }
            else
            {
                _filename = args[0];
                if (args.Count() > 1)
                {
                    if (Char.IsDigit(args[1][0]))
                    {
                        _nVersion = args[1][0] - '0';
                    }
                    else
                    {
                        _nVersion = 0;
                    }
                }
                else
                {
                    _nVersion = 0;
                }
            }
            if (File.Exists(_filename))
            {
                txtSelectedFile.Text = _filename;
                tt.SetToolTip(txtSelectedFile, _filename);
                String sNoExt = Path.GetFileNameWithoutExtension(_filename);
                String sNewName = _filename;
                int i = 1;
                bool bBroke = false;
                String cps = " - Copy";
                StringBuilder sb = new StringBuilder();

                // Collects the digits that follow a '(' up to the first ')'. For example, "Rates -
                // Copy (3)" gives "3" and "Rates (2)" gives "2"; characters before the '(' are
                // ignored.
                for (int j = 0; j < sNoExt.Length; j++)
                {
                    if (sNoExt[j] == ')')
                    {
                        break;
                    }
                    else if (sNoExt[j] != ')' && bBroke != false)
                    {
                        if(Char.IsDigit(sNoExt[j]))
                            sb.Append(sNoExt[j]);
                    }
                    else if(sNoExt[j]=='(')
                    {
                        bBroke = true;
                    }
                }

                if (sb.Length > 0)
                {
                    // The copy counter resumes from the number found, so "Rates - Copy (3)" leads
                    // the search to start at 3.
                    i = Convert.ToInt32(sb.ToString());
                    cps = cps + " (" + i.ToString() + ")";
                }



                // Cuts the stem back to the text before " - Copy" so suffixes don't pile up. For
                // example, "Rates - Copy (3)" becomes "Rates", and sNewName is rewritten to that
                // stem.
                if (sNoExt.Contains(" - Copy"))
                {
                    var s = sNoExt.Substring(0, sNoExt.IndexOf(" - Copy"));
                    sNewName=sNewName.Replace(sNoExt, s);
                    sNoExt = s;
                }

                String sFullPath;
                // Counter 1 gives " - Copy", higher values " - Copy (n)"; if Rates - Copy.QUAMERA
                // exists, Rates - Copy (2).QUAMERA is proposed.
                while (true)
                {
                    sFullPath = sNewName.Replace(sNoExt, sNoExt + (i==1? " - Copy": " - Copy (" + i.ToString() + ")"));
                    if (File.Exists(sFullPath))
                    {
                        i++;
                    }
                    else
                    {
                        break;
                    }

                }
                txtBoxCopyName.Text = sFullPath;
            }
            else
            {
                _closeit = true;
            }
        }

        #region Form Events
        //--
        // Exit if filename passed to application doesn't exist.
        //--
        private void Form1_Activated(object sender, EventArgs e)
        {
            // Also centres the form in the primary screen's working area on each activation.
            if (_closeit) Application.Exit();
            Location = new Point((Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2, (Screen.PrimaryScreen.WorkingArea.Height - this.Height)/2);
        }

        private void btnProcess_Click(object sender, EventArgs e)
        {
            if (rbCreateCopy.Checked)
            {
                SaveFileDialog d = new SaveFileDialog();
                d.Filter = "QUAMERA InterstNet File (*.QUAMERA)|*.QUAMERA|All files (*.*)|*.*";
                d.FilterIndex = 1;
                d.RestoreDirectory = true;
                d.FileName = txtBoxCopyName.Text;


                if (d.ShowDialog() == DialogResult.OK)
                {
                    // Compares full paths case-insensitively, so choosing the source file itself
                    // skips the delete and copy. The target is deleted first because File.Copy
                    // without overwrite throws when the target exists. _filename then points to
                    // the copy, so processing changes the copy and not the source.
                    if (!String.Equals(Path.GetFullPath(d.FileName), Path.GetFullPath(_filename), StringComparison.OrdinalIgnoreCase))
                    {
                        if(File.Exists(d.FileName))
                        {
                            File.Delete(d.FileName);
                        }
                        File.Copy(_filename, d.FileName);
                    }
                    _filename = d.FileName;
                }
                else
                {
                    return;
                }
            }

            // A new worker is made per click and the button is disabled. The form closes when the
            // worker completes, so the button is never re-enabled.
            BackgroundWorker bgw = new BackgroundWorker();
            bgw.DoWork += new DoWorkEventHandler(bgw_DoWork);
            bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgw_RunWorkerCompleted);
            bgw.ProgressChanged += new ProgressChangedEventHandler(bgw_ProgressChanged);
            bgw.WorkerReportsProgress = true;
            btnProcess.Enabled = false;
            bgw.RunWorkerAsync();
        }
        #endregion

        #region BackgroundWorker events
        void bgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {   
            // ProgressPercentage is used as a count of steps, not a percentage. With Step 1 and
            // Maximum 80, a report of 5 moves the bar 5 of 80.
            for (int i = 0; i < e.ProgressPercentage; i++)
            {
                pbar.PerformStep();
            }

        }

        void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The result is Redactit.ProcessFile's int. 0 means success, -1 and -2 get their own
            // messages, and any other value is shown to the user as a code.
            if ((int)e.Result == 0)
            {
                MessageBox.Show("QUAMERA file (" + _filename + ") has been sanitized.", "Data File Sanitizer");
            }
            else if ((int)e.Result == -1)
            {
                MessageBox.Show(this, "Critical system component is either corrupt or missing.  Please contract support or assistance.", "System Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if ((int)e.Result == -2)
            {
                MessageBox.Show("A local database file could not be accessed.  Please contact support providing the following error code:  " + e.Result.ToString(), "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MessageBox.Show("An error has occured during processing. Please call support and report this code: " + e.Result.ToString(), "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Close();
        }

        void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker b = sender as BackgroundWorker;
            // This runs on the worker thread. Redactit receives the path, the worker for progress
            // reports, and this form.
            _ri = new Redactit();
            _ri.FileName = _filename;
            _ri.ReportProgress = b;
            _ri.frm = this;
            e.Result = _ri.ProcessFile();

        }
        #endregion

        private void rbExistingFile_CheckedChanged(object sender, EventArgs e)
        {
            if (rbExistingFile.Checked)
            {
                // Sanitizing in place hides the copy-name controls; btnProcess_Click then skips
                // the copy because rbCreateCopy is unchecked.
                txtBoxCopyName.Visible = false;
                lblSanitizedFN.Visible = false;
            }
            else
            {
                txtBoxCopyName.Visible = true;
                lblSanitizedFN.Visible = true;
            }
        }

        private void Form1_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            object o = new object();
            o = 1400;
            // The control is disposed as soon as ProcessHelpRequest returns.
            using (HelpSystemControl h = new HelpSystemControl(o,this, AppDomain.CurrentDomain.BaseDirectory, _nVersion))
            {
                h.ProcessHelpRequest();
            }
        }


    }
}
