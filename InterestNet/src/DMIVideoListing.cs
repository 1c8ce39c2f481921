using System;
using System.IO;
using ComponentAce.Compression.ZipForge;

namespace InterestNet
{
	public class DMIVideoListing : IDisposable {

		private bool disposed = false;

		private ZipForge zipftp;

		public DMIVideoListing() {
		}

		public void Dispose()
		{
			// Dispose of the current object by calling the
			// dispose method that takes a boolean argument.
			Dispose(true);
			// Tell the garbage collector to forget about calling
			// the finalization routine for the current object.
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			// If the current object is not disposed, it
			// cleans up after itself.
			if (!this.disposed)
			{
				// zipftp is released only on an explicit Dispose, never from the finalizer.
				if (disposing && zipftp != null)
				{
					zipftp.Dispose();
				}
				this.disposed = true;
			}
		}

		~DMIVideoListing()
		{
			Dispose(false);
		}

		/// <summary>
		/// Returns 0 once DMIVideos.txt is extracted into localPath, or -1 if the archive cannot be
		/// opened or the extraction fails. Failures are logged and not thrown.
		/// </summary>
		public int GetListing(string localPath, string fileName)
		{
			zipftp = DataUtil.CreateNewZipObject("DMI");
			zipftp.FileName = localPath + "\\" + fileName;
			zipftp.BaseDir = localPath;
			int tries = 0;
			bool success = false;
			// FileShare.None makes opening fail while another process still holds the file, so it
			// retries up to 20 times, one second apart, for about 20 seconds.
			while(tries < 20) {
				try {
					zipftp.OpenArchive(
						FileMode.Open, 
						FileAccess.Read, 
						FileShare.None);
					success = true;
				}
				catch {
					tries += 1;
					System.Threading.Thread.Sleep(1000);
					continue;
				}
				success = true;
				break;
			}
			if(!success) {
				try {
					zipftp.OpenArchive(
						FileMode.Open, 
						FileAccess.ReadWrite, 
						FileShare.None);
				}
				catch(Exception exc) {
					DataUtil.LogZipForgeEx(exc);
					zipftp.CloseArchive();
				}
				return -1;
			}

			try{
				zipftp.ExtractFiles("DMIVideos.txt");
			}
			catch(Exception exc) {
				DataUtil.LogZipForgeEx(exc);
				zipftp.CloseArchive();
				return -1;
			}
			zipftp.CloseArchive();
			return 0;

		}
	}


}
