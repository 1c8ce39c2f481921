/*
 * Applies a downloaded SysData ZIP archive to local reference folders. UpdateSystemData loads
 * DMI.SAC into dsSAC and opens the archive with the same retry wait as DMIDirListing. It extracts
 * everything into localPath, reads FileLocations.csv through CsvToDataTable and moves each listed
 * file after checking its paths with IsWithin. UpdateIRSDataTimeStamp then writes the timestamp
 * from the archive name into dsSAC and back to DMI.SAC, so dsSAC must be loaded before it runs.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DMICustomMessageBox;
using DataVdb;
using System.Threading;

namespace InterestNet
{
    /// <summary>
    /// Unpacks a SysData archive and moves newer reference files into folders under
    /// ProgramData\MimeLix, as listed in FileLocations.csv. A replaced file is kept with an "OLD"
    /// suffix, and the archive's timestamp is then written to DMI.SAC.
    /// </summary>
    public class SysDataUpdate : IDisposable
    {
        private bool disposed = false;
        private string mimeLix = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\MimeLix\\";
        private string commonLocal = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\MimeLix\\CommonLocalData\\IntNet\\";
        private string commonCentral = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\MimeLix\\CommonCentralData\\";
        private string root = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Filled at the start of UpdateSystemData and read by UpdateIRSDataTimeStamp, which throws
        /// on the null set if called before it.
        /// </summary>
        public DataSet dsSAC { get; set; }
        private InterestNetSingleton.IntNetAppObj _ind;
        private ComponentAce.Compression.ZipForge.ZipForge zipftp;
        private Form _frm;
        private IntNetCtrls _IC;
        public SysDataUpdate(Form frm, IntNetCtrls IC)
        {
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
            _frm = frm;
            _IC = IC;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    if (zipftp != null)
                        zipftp.Dispose();
                }
                disposed = true;
            }
        }

        ~SysDataUpdate()
        {
            Dispose(false);
        }
        /// <summary>
        /// Returns 0 on success, -1 when the archive cannot be opened or extracted, -13 on a wrong
        /// password and -7 when FileLocations.csv is absent. An empty oldpw keeps whatever password
        /// the zip object was created with.
        /// </summary>
        public int UpdateSystemData(string localPath, string fileName,string oldpw)
        {
            // Offsets from the form's centre to place the message box near it: for Left 200 and
            // Width 800, left is 200 + 400 - 100 = 500.
            int left = _frm.Left + ((_frm.Width / 2) - 100);
            int top = _frm.Top + ((_frm.Height / 2) - 50);
            string[]version = _ind.ExecutingAssemblyVersion.Split('.');
            int v1 = Convert.ToInt32(version[0]);
            int v2 = Convert.ToInt32(version[1]);
            int v3 = Convert.ToInt32(version[2]);

            dsSAC = new DataSet();
            vdbDataLayer.LoadVDBtoDS(dsSAC, _ind.CommonData + "\\DMI.SAC");

            zipftp = DataUtil.CreateNewZipObject(vdbDataLayer.IRPW);
            zipftp.FileName = localPath + "\\" + fileName;
            zipftp.BaseDir = localPath;
            if (oldpw.Length > 0)
            {
                zipftp.Password = oldpw;
            }
            int i = 0;
            bool loaded = false;
            // Up to 20 read-only tries a second apart, leaving the loop on the first success.
            while (i < 20)
            {
                try
                {
                    zipftp.OpenArchive(FileMode.Open, FileAccess.Read, FileShare.None);
                    loaded = true;
                }
                catch
                {
                    i++;
                    Thread.Sleep(1000);
                    continue;
                }
                break;
            }
            // Once all tries fail, one last read-write open is made and any failure logged; the
            // method returns -1 either way.
            if (!loaded)
            {
                try
                {
                    zipftp.OpenArchive(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                }
                catch (Exception ex)
                {
                    DataUtil.LogZipForgeEx(ex);
                    zipftp.CloseArchive();
                }
                return -1;
            }
            string SName = "";
            try
            {
                zipftp.ExtractFiles("*.*");
            }
            catch (Exception ex)
            {
                // A wrong password is recognised by the library's message text, is not logged and
                // maps to -13; any other extraction error is logged and maps to -1.
                if (ex.Message != "Incorrect password is specified for the encrypted archive.")
                {
                    DataUtil.LogZipForgeEx(ex);
                }
                zipftp.CloseArchive();
                if (ex.Message == "Incorrect password is specified for the encrypted archive.")
                {
                    return -13;
                }
                return -1;
            }
            if (!File.Exists(localPath + "\\FileLocations.csv"))
                return -7;
            // For a name of the form SysData_Y_M_D_h_m_s.zip this leaves Y_M_D_h_m_s, the six
            // parts UpdateIRSDataTimeStamp splits apart.
            SName = fileName.Substring("SysData_".Length).Replace(".zip", "");
            DataTable dt = CsvToDataTable(File.ReadAllText(localPath + "\\FileLocations.csv"));
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Each CSV row gives a folder relative to MimeLix and a file name in the extraction
            // folder; sb collects a line for each file skipped, missing, replaced or added.
            foreach (DataRow dr in dt.Rows)
            {
                string destPath = mimeLix + dr["FileLocation"].ToString()+"\\";
                string fn = dr["FileName"].ToString();
                // Skips any row whose folder lies outside MimeLix, or whose file name reaches
                // outside the destination or extraction folder, for example through ".." or a
                // rooted path.
                if (!IsWithin(mimeLix, destPath) || !IsWithin(destPath, destPath + fn) || !IsWithin(localPath, localPath + "\\" + fn))
                {
                    sb.Append(destPath + fn + " skipped\n");
                    continue;
                }
                if (!Directory.Exists(destPath))
                    Directory.CreateDirectory(destPath);
                if (!File.Exists(localPath + "\\" + fn))
                    sb.Append(localPath + "\\" + fn + " missing");
                else if (File.Exists(destPath + fn))
                {
                    DateTime dtOld = File.GetLastWriteTime(destPath + fn);
                    DateTime dtNew = File.GetLastWriteTime(localPath + "\\" + fn);
                    // Only a strictly newer extracted file replaces the installed one; an equal or
                    // older one stays where it was extracted.
                    if (dtOld < dtNew)
                    {
                        // File.Move throws when its target exists, so an earlier OLD copy is
                        // deleted first; only one backup generation is kept.
                        if (File.Exists(destPath + fn + "OLD"))
                        {
                            File.Delete(destPath + fn + "OLD");
                        }
                        File.Move(destPath + fn, destPath + fn + "OLD");
                        File.Move(localPath + "\\" + fn, destPath + fn);
                        sb.Append(destPath + fn + " replaced\n");
                    }
                }
                else
                {
                    File.Move(localPath + "\\" + fn, destPath + fn);
                    sb.Append(destPath + fn + " added \n");
                }
            }
            DMIMessageBox.Show(left, top, "System Data update completed successfully.  \nFor these changes to take affect please restart InterestNet.", "Successful Update", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            UpdateIRSDataTimeStamp(SName);
            return 0;
        }

        /// <summary>
        /// True when path resolves inside baseDir, ignoring case, with an empty base meaning the
        /// current directory. The trailing backslash stops sibling folders from matching by prefix:
        /// with base C:\A, C:\AB\x gives false while C:\A\x gives true.
        /// </summary>
        private static bool IsWithin(string baseDir, string path)
        {
            string full = Path.GetFullPath(path);
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir).TrimEnd('\\') + "\\";
            return full.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Expects ts to hold at least six underscore-separated integers in the order year, month,
        /// day, hour, minute, second; fewer parts or non-numeric text throws before anything is
        /// written. Returns whatever UpdateDate returns.
        /// </summary>
        public int UpdateIRSDataTimeStamp(string ts)
        {
            int ret = 0;
            string[] sts = new string[6];

            sts = ts.Split('_');
            // Only the first row is kept current; a row is added, in column order, only when the
            // table is empty.
            if (dsSAC.Tables["IRSData_Update_TimeStamp"].Rows.Count > 0)
            {
                DataRow SACRow = dsSAC.Tables["IRSData_Update_TimeStamp"].Rows[0];
                SACRow["Year"] = Convert.ToInt32(sts[0]);
                SACRow["Month"] = Convert.ToInt32(sts[1]);
                SACRow["Day"] = Convert.ToInt32(sts[2]);
                SACRow["Hour"] = Convert.ToInt32(sts[3]);
                SACRow["Min"] = Convert.ToInt32(sts[4]);
                SACRow["Sec"] = Convert.ToInt32(sts[5]);
            }
            else
            {
                dsSAC.Tables["IRSData_Update_TimeStamp"].Rows.Add (
                            Convert.ToInt32(sts[0]),
                            Convert.ToInt32(sts[1]),
                            Convert.ToInt32(sts[2]),
                            Convert.ToInt32(sts[3]),
                            Convert.ToInt32(sts[4]),
                            Convert.ToInt32(sts[5])
                            );
            }
            UpdateSACTimeStamp upSAC = new UpdateSACTimeStamp(_ind.CommonData + "\\DMI.SAC", dsSAC, "IRSData_Update_TimeStamp");
            // The finally block disposes the writer even when UpdateDate throws; the exception
            // still reaches the caller.
            try
            {
                ret = upSAC.UpdateDate();
            }
            finally
            {
                if (upSAC != null)
                {
                    upSAC.Dispose();
                }
            }
            return ret;
        }
        /// <summary>
        /// Splits on Environment.NewLine and drops blank lines, so text with other line endings
        /// arrives as a single row. Fields are split on plain commas. The lowercased header names
        /// are still found by lookups such as dr["FileLocation"], because DataTable matches column
        /// names case-insensitively when no exact-case column exists. Returns null for empty input.
        /// </summary>
        public System.Data.DataTable CsvToDataTable(string data)
        {
            var a = data.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToList();
            var rows = a.ToArray();

            if (rows.Count() > 0)   // if rows data available
            {
                string[] headerColumns = rows[0].Split(',');
                var columnsLength = headerColumns.GetLength(0);
                DataTable dataTable = new DataTable();
                for (int i = 0; i < columnsLength; i++)
                {
                    dataTable.Columns.Add(headerColumns[i].ToLower(), typeof(string));
                }
                // The header line is loaded as row 0 too, then deleted and committed by
                // AcceptChanges so only data rows remain.
                for (int i = 0; i < rows.GetLength(0); i++)
                {
                    var columns = rows[i].Split(',');
                    DataRow dataRow = dataTable.NewRow();
                    for (int j = 0; j < columnsLength; j++)
                    {
                        dataRow[j] = columns[j];
                    }
                    dataTable.Rows.Add(dataRow);
                }
                if (dataTable.Rows.Count == 0)
                    return null;
                dataTable.Rows[0].Delete();
                dataTable.AcceptChanges();
                return dataTable;
            }
            return null;
        }
    }
}
