/*
 * The constructor reads the positional arguments and places the window. Shown then writes the flag
 * file and starts an asynchronous download whose progress moves the bar. On completion the client
 * is disposed and the result is checked: first for an error, then for an exact size match. After
 * that the archive is unpacked into tmpdir and its first .exe entry is started. Every completion
 * path closes the window, and closing deletes the flag file again.
 */
namespace DaltaVelLib
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Windows.Forms;

    using ComponentAce.Compression.Archiver;
    using ComponentAce.Compression.ZipForge;

    using QUAMERACustomMessageBox;

    /// <summary>
    /// DaltaVel.exe's window. Arguments (from 001's FTPUpdates): url file tmpdir size left top height
    /// width mode licence, mode 0 for a system update and 1 for a knowledge base update. It lies over
    /// the host's window, downloads url into tmpdir\file with progress, checks the size, unpacks the
    /// archive in tmpdir and starts the setup program it holds. While it runs, the "AutoUpdateRunning"
    /// flag file beside the program keeps the host from starting another update.
    /// </summary>
    public class autoupdate : Form
    {
        private readonly string url;
        private readonly string localFile;
        private readonly string tmpDir;
        private readonly long fileSize;
        /// <summary>
        /// The flag is written when the window is shown and deleted in FormClosed, so it exists
        /// only for as long as this window is open.
        /// </summary>
        private readonly string flagFile = Path.Combine(Application.StartupPath, "AutoUpdateRunning");
        private readonly Label lblMsg = new Label();
        private readonly ProgressBar pbDownload = new ProgressBar();

        public autoupdate(ReadOnlyCollection<string> args)
        {
            this.url = args[0];
            this.tmpDir = args[2];
            // Target of the download; the archive is later opened from here and unpacked into the
            // same tmpDir.
            this.localFile = this.tmpDir + "\\" + args[1];
            // This is the exact byte count the downloaded file must have. A value that is not a
            // number throws here, before the window exists.
            this.fileSize = Convert.ToInt64(args[3]);

            // Only mode "1" gives the knowledge base caption; "0" or any other value gives the
            // system update caption.
            this.Text = args[8] == "1" ? "Knowledge Base Update" : "System Update";
            this.StartPosition = FormStartPosition.Manual;
            // Rectangle takes x, y, width and height, so arguments 4, 5, 7 and 6 become left, top,
            // width and height. For example, "10 20 400 600" puts the window at (10,20), 600 wide
            // and 400 high.
            this.Bounds = new Rectangle(
                Convert.ToInt32(args[4]),
                Convert.ToInt32(args[5]),
                Convert.ToInt32(args[7]),
                Convert.ToInt32(args[6]));
            this.lblMsg.Dock = DockStyle.Top;
            this.lblMsg.Text = "Downloading " + args[1];
            this.pbDownload.Dock = DockStyle.Top;
            // Both controls dock to the top. The control added last is docked first, so the label
            // sits above the progress bar.
            this.Controls.Add(this.pbDownload);
            this.Controls.Add(this.lblMsg);
            this.Shown += this.autoupdate_Shown;
            this.FormClosed += (sender, e) => File.Delete(this.flagFile);
        }

        private void autoupdate_Shown(object sender, EventArgs e)
        {
            // The flag is written before the download starts, so it covers the whole download. Its
            // content is the download url.
            File.WriteAllText(this.flagFile, this.url);
            var client = new WebClient();
            // ProgressPercentage runs from 0 to 100, which matches the progress bar's default
            // range.
            client.DownloadProgressChanged += (s, pe) => this.pbDownload.Value = pe.ProgressPercentage;
            client.DownloadFileCompleted += this.client_DownloadFileCompleted;
            client.DownloadFileAsync(new Uri(this.url), this.localFile);
        }

        private void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            ((WebClient)sender).Dispose();
            // A failed download skips the size check and the unpacking; the window simply closes
            // after the message.
            if (e.Error != null)
            {
                QUAMERAMessageBox.Show(
                    this,
                    "An error occurred downloading the update: " + e.Error.Message + "  Please contact Support for assistance.",
                    this.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            else if (new FileInfo(this.localFile).Length != this.fileSize)
            {
                // For example, if 1,048,576 bytes are expected and 900,000 are received, both
                // numbers are shown and nothing is unpacked.
                QUAMERAMessageBox.Show(
                    this,
                    "The update file was not downloaded completely (" + new FileInfo(this.localFile).Length + " of "
                        + this.fileSize + " bytes).  Please try again later.",
                    "Incomplete Download",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            else
            {
                this.lblMsg.Text = "Starting the update";
                try
                {
                    // BaseDir makes the extraction land in tmpDir. Every entry is extracted before
                    // the search, so the first .exe entry found already exists on disk when it is
                    // started.
                    var zip = new ZipForge { FileName = this.localFile, BaseDir = this.tmpDir };
                    var setup = new ArchiveItem();
                    zip.OpenArchive(FileMode.Open, FileAccess.Read, FileShare.None);
                    zip.ExtractFiles("*.*");
                    var found = zip.FindFirst("*.exe", ref setup);
                    zip.CloseArchive();
                    // If the archive holds no .exe, nothing is started and the window closes
                    // without a message.
                    if (found)
                    {
                        // Process.Start does not wait, so this window closes and removes the flag
                        // while the setup program runs.
                        Process.Start(Path.Combine(this.tmpDir, setup.FileName));
                    }
                }
                catch (Exception ex)
                {
                    QUAMERAMessageBox.Show(
                        this,
                        "An error occurred starting the update: " + ex.Message + "  Please contact Support for assistance.",
                        this.Text,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }

            // Every path reaches Close, which raises FormClosed and deletes the flag file.
            this.Close();
        }
    }
}
