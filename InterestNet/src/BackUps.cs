using System;
using System.IO;
using System.Windows.Forms;
using DMICustomMessageBox;

namespace InterestNet
{
    /// <summary>
    /// Backup copies of client data files (system option 1040): each open copies the file into the
    /// DMIfileBackups folder of the chosen location, where RotateDMIBackUps keeps the last copies as
    /// "name.DMI.BK01", "name.DMI.BK02".
    /// </summary>
    public static class BackUps
    {
        /// <summary>
        /// Returns 0 when the copy is made, or -1 after telling the user when it cannot be made;
        /// the caller then turns the backups off.
        /// </summary>
        public static int DoDMIBackUps(string filePath, string backupLocation, Form frm)
        {
            string backupFolder = backupLocation + "\\DMIfileBackups";
            string fileName = Path.GetFileName(filePath);
            try
            {
                Directory.CreateDirectory(backupFolder);
                File.Copy(filePath, backupFolder + "\\" + fileName + ".TMP", true);
                using (RotateDMIBackUps rotate = new RotateDMIBackUps(backupFolder, fileName + ".BK", fileName + ".TMP"))
                {
                    rotate.Rotate();
                }
            }
            catch (Exception ex)
            {
                DataUtil.TraceWrite(ex);
                DMIMessageBox.Show(frm, "The data file could not be backed up to " + backupFolder + ".  " + ex.Message + "  Data file backups have been turned off.",
                    "Backup Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return -1;
            }
            return 0;
        }
    }
}
