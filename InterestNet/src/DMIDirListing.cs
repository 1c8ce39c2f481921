/*
 * Extracts the single entry DirListing.csv from a ZIP archive into the archive's own folder.
 * GetDirListing points a new ZipForge object at localPath\fileName and waits for the archive to
 * open. It then extracts the entry and closes the archive, returning 0 on success or -1 when
 * opening or extraction fails.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Threading;

namespace InterestNet
{
    public class DMIDirListing : IDisposable
    {
        private bool disposed = false;
        /// <summary>
        /// Set by each GetDirListing call and released by Dispose(true).
        /// </summary>
        private ComponentAce.Compression.ZipForge.ZipForge zipftp;

        private Form _frm;
        public DMIDirListing(Form frm)
        {
            _frm = frm;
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

        ~DMIDirListing()
        {
            // Runs with disposing false, so the zip object, itself a managed object, is left to
            // its own finalization.
            Dispose(false);
        }
        public int GetDirListing(string localPath, string fileName)
        {
            zipftp = DataUtil.CreateNewZipObject("DMI");
            zipftp.FileName = localPath + "\\" + fileName;
            zipftp.BaseDir = localPath;

            int i = 0;
            bool loaded = false;
            // Tries up to 20 times, one second apart, so an archive still held by another process
            // has about 20 seconds to be released; the first success breaks out at once.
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
            try
            {
                zipftp.ExtractFiles("DirListing.csv");
            }
            catch (Exception ex)
            {
                DataUtil.LogZipForgeEx(ex);
                zipftp.CloseArchive();
                return -1;
            }
            zipftp.CloseArchive();
            return 0;
        }
    }
}
