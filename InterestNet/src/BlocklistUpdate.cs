/*
 * Replaces the block list file GoyanurB.DLK in CommonData with the copy inside a downloaded zip
 * archive. UpdateBlockTable opens the archive with retries, extracts the file into localPath,
 * checks that it loads as a VDB data set, and moves it into CommonData. It then deletes the
 * archive and sets the file's ACL. AutoUpdateProcessing reaches it through the UpdBlockList event
 * of FTPUpdates. The result is 0 on success, -1 for archive or load failures, -3 if the file
 * cannot be moved in and -4 if the ACL step fails.
 */
using ComponentAce.Compression.ZipForge;
using DataVdb;
using FarPoint.Win;
using System;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using DMICustomMessageBox;
using InterestNetSingleton;
using System.Security.Principal;
using System.ServiceModel;
using TypedDataSets;



namespace InterestNet
{
	public class BlocklistUpdate : IDisposable
	{
		private bool disposed = false;

		private ComponentAce.Compression.ZipForge.ZipForge zipftp;
		private Form _frm;
		private IntNetAppObj _ind;

		public BlocklistUpdate(Form frm)
		{
			_ind = IntNetAppObj.Instance;
			_frm = frm;
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		// protected fields and dtors


		private void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					if ((zipftp != null))
						zipftp.Dispose();
				}
			}
			// Note disposing has been done.
			disposed = true;
		}

		~BlocklistUpdate() // finalizer
		{
			Dispose(false);
			// Do clean up here for unmanaged objects if needed.
			// don't reference anything disposed.
		}

		#endregion

		// end protected fields


		public int UpdateBlockTable(string localPath, string fileName)
		{
			// The zip object is kept in a field so that Dispose can release it after any return
			// from this method.
			zipftp = DataUtil.CreateNewZipObject ("ARCHIVE_PASSWORD_PLACEHOLDER");
			
			zipftp.FileName = localPath + "\\" + fileName;
			zipftp.BaseDir = localPath;

			var counter = 0;
			var countop = false;
			// Tries up to 20 times, sleeping one second after each failure, which gives the
			// archive about 20 seconds to become openable with exclusive read access.
			while (counter < 20)
			{
				try
				{
					zipftp.OpenArchive(System.IO.FileMode.Open, System.IO.FileAccess.Read, FileShare.None);
					countop = true;
				}
				catch 
				{
					counter += 1;
					Thread.Sleep(1000);
					continue;
				}
				break;
			}

			// After 20 failed opens, one last read-write open is tried and any error is logged; -1
			// is returned either way.
			if (!countop)
			{
				try
				{
					zipftp.OpenArchive(System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, FileShare.None);
					
				}
				catch(Exception e)
				{
					DataUtil.LogZipForgeEx(e);
                    zipftp.CloseArchive();
                    
				}
				return -1;
			}

			try
			{
				zipftp.ExtractFiles("GoyanurB.DLK");
			}
			catch(Exception e)
			{
				DataUtil.LogZipForgeEx(e);
				zipftp.CloseArchive();
				
				return -1;
			}

			zipftp.CloseArchive();
            
			//Start UdpateProcess

			var tmpDs = new DataSet();

			// Loading the extracted file first means an unreadable block list returns -1 before
			// the current copy in CommonData is touched.
			var iret = vdbDataLayer.LoadVDBtoDS(tmpDs, localPath + "\\GoyanurB.DLK");
			
			if (iret < 0)
			{
				return -1;
			}

			tmpDs.Dispose();

			try
			{
				// The current copy is deleted rather than renamed, and any error while replacing
				// it returns -3.
				if (File.Exists (_ind.CommonData + "\\GoyanurB.OLDVER"))
				{
					File.Delete(_ind.CommonData + "\\GoyanurB.OLDVER");
				}
				if (File.Exists(_ind.CommonData + "\\GoyanurB.DLK"))
				{
					File.Delete(_ind.CommonData + "\\GoyanurB.DLK");
				}
				
				File.Move(localPath + "\\GoyanurB.DLK", _ind.CommonData + "\\GoyanurB.DLK");
			

			}
			catch
			{
				return -3;
			}


			// The downloaded archive is removed only once the new file is in place.
			if (File.Exists(localPath + "\\" + fileName))
			{
				File.Delete(localPath + "\\" + fileName);
			}

			SetFileACL sefl = new SetFileACL(_ind.CommonData + "\\GoyanurB.DLK");
			if (sefl.SetAll() != 0)
			{
				sefl = null;
				return -4;
			}

			sefl = null;
			return 0;
		}
	}
}
