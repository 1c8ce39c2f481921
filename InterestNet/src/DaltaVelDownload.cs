/*
 * Installs a new DaltaVelLib.dll into CommonData from a downloaded zip archive. GetAutoUpdateLib
 * opens the archive with a 20-try, one-second retry, extracts the dll into localPath, swaps it
 * into place with a rollback copy, and sets its ACL. AutoUpdateProcessing calls it through the
 * GetAuto event of FTPUpdates. It returns 0 on success, -1 when the archive cannot be opened or
 * extracted, -3 when the file swap fails and -4 when the ACL step fails.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ComponentAce.Compression.ZipForge;
using DataVdb;

using System.Security.Principal;
using InterestNetSingleton;
using System.ServiceModel;

namespace InterestNet
{
	public class DaltaVelDownload : IDisposable
	{
		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		// protected fields and dtors


		private void Dispose(bool disposing)
		{
			// The nested ifs have no braces, so disposed is set on every call, and zipftp is
			// disposed only on the first call with disposing true.
			if (!disposed)
				if (disposing)
					if ((zipftp != null))
						zipftp.Dispose();
					// Note disposing has been done.
			disposed = true;
		}

		~DaltaVelDownload() // finalizer
		{
			Dispose(false);
			// Do clean up here for unmanaged objects if needed.
			// don't reference anything disposed.
		}

		#endregion

		private bool disposed = false;

		// end protected fields

		private ComponentAce.Compression.ZipForge.ZipForge zipftp;
		private Form _frm;
		private IntNetAppObj _ind;
		public DaltaVelDownload(Form frm)
		{
			_ind = IntNetAppObj.Instance;
			_frm = frm;
		}

		public int GetAutoUpdateLib(string localPath, string fileName)
		{
			zipftp = DataUtil.CreateNewZipObject ("ARCHIVE_PASSWORD_PLACEHOLDER");
			
			zipftp.FileName = localPath + "\\" + fileName;
			zipftp.BaseDir = localPath;

			int counter = 0;
			bool countop = false;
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

			// After 20 failed opens, a final read-write open is tried and logged on failure; -1 is
			// returned either way.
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
				zipftp.ExtractFiles ("DaltaVelLib.dll");
			}
			catch(Exception e)
			{
				DataUtil.LogZipForgeEx(e);
				zipftp.CloseArchive();
				
				return -1;
			}

			zipftp.CloseArchive();			

			try
			{
				// The live dll is renamed to DaltaVelLib.OLDVER before the new one is moved in,
				// and that backup is deleted only after the move succeeds.
				if(File.Exists(_ind.CommonData + "\\DaltaVelLib.OLDVER"))
				{
					File.Delete(_ind.CommonData + "\\DaltaVelLib.OLDVER");
				}

				if(File.Exists(_ind.CommonData + "\\DaltaVelLib.dll"))
				{
					File.Move(_ind.CommonData + "\\DaltaVelLib.dll", _ind.CommonData + "\\DaltaVelLib.OLDVER");
				}

				File.Move(localPath + "\\DaltaVelLib.dll", _ind.CommonData + "\\DaltaVelLib.dll");

				if(File.Exists(_ind.CommonData + "\\DaltaVelLib.OLDVER"))
				{
					File.Delete(_ind.CommonData + "\\DaltaVelLib.OLDVER");
				}
			}
			catch
			{
				try
				{
					// Rollback: if the rename happened but the move did not, the backup is renamed
					// back so that a dll still exists; errors in this step are ignored.
					if(!File.Exists(_ind.CommonData + "\\DaltaVelLib.dll") && File.Exists(_ind.CommonData + "\\DaltaVelLib.OLDVER"))
					{
						File.Move(_ind.CommonData + "\\DaltaVelLib.OLDVER", _ind.CommonData + "\\DaltaVelLib.dll");
					}
				}
				catch
				{
				}
				return -3;
			}


			// The new dll is already in place when this runs, so -4 means the file was replaced
			// but its ACL was not set.
			var sefl = new SetFileACL(_ind.CommonData + "\\DaltaVelLib.dll");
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
