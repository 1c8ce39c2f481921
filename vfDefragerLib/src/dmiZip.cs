using System;
using System.IO;
using System.Threading;

using ComponentAce.Compression.Archiver;
using ComponentAce.Compression.ZipForge;

namespace dmiZip
{
	/// <summary>
	/// Reads and writes one text data file, line by line, inside a password-protected zip through
	/// the ZipForge archiver it holds (MZIP). With aClose false the archive stays open after the
	/// call, so a read and the write that follows it cannot be split by another writer; the next
	/// call with aClose true, or Dispose, closes it.
	/// </summary>
	public class zip : IDisposable
	{
		private ZipForge	mZip;
		private int			mTries;
		private int			mSleep;
		private FileShare	mShare;
		private string		mOpenFile;

		/// <param name="aTries">Attempts to open a busy archive</param>
		/// <param name="aSleep">Pause (ms) between two attempts</param>
		/// <param name="aExclusive">Hold the archive for this object alone while it is open</param>
		public zip(int aTries, int aSleep, bool aExclusive)
		{
			mTries = aTries;
			mSleep = aSleep;
			mShare = aExclusive ? FileShare.None : FileShare.Read;

			mZip = new ZipForge();
			mZip.CompressionLevel = CompressionLevel.None;
			mZip.Options.Overwrite = OverwriteMode.Always;
			mZip.Options.StorePath = StorePathMode.NoPath;
		}

		public ZipForge MZIP
		{
			get { return mZip; }
		}

		//-----------------------------------
		public string[] unzipFile(string aZipFile, string aPassword, string aFile, bool aClose)
		{
			string text;
			try
			{
				open(aZipFile, aPassword, FileMode.Open);
				ArchiveItem ai = new ArchiveItem();
				if (!mZip.FindFirst(aFile, ref ai))
				{
					throw new FileNotFoundException(aFile + " is not in " + aZipFile);
				}
				mZip.ExtractToString(aFile, out text);
			}
			catch (Exception e)
			{
				close();
				throw new Exception("Could Not Extract String from Zip", e);
			}

			if (aClose)
			{
				close();
			}
			return text.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
		}

		//-----------------------------------
		public void zipToFile(string aZipFile, string aPassword, string aFile, string[] aLines, bool aClose)
		{
			try
			{
				open(aZipFile, aPassword, FileMode.OpenOrCreate);
				mZip.AddFromString(aFile, string.Join("\r\n", aLines));
			}
			catch (Exception e)
			{
				close();
				throw new Exception("Could Not Write String to Zip", e);
			}

			if (aClose)
			{
				close();
			}
		}

		#region IDisposable
		public void Dispose()
		{
			close();
			mZip.Dispose();
		}
		#endregion

		//-----------------------------------
		// Keeps an archive that is still open on the same file; otherwise opens it, trying
		// mTries times mSleep ms apart while another holder keeps it busy.
		private void open(string aZipFile, string aPassword, FileMode aMode)
		{
			mZip.Password = aPassword == null ? "" : aPassword;
			if (mOpenFile == aZipFile)
			{
				return;
			}
			close();

			mZip.FileName = aZipFile;
			for (int i = 1; ; i++)
			{
				try
				{
					mZip.OpenArchive(aMode, FileAccess.ReadWrite, mShare);
					break;
				}
				catch (IOException)
				{
					if (i >= mTries || (aMode == FileMode.Open && !File.Exists(aZipFile)))
					{
						throw;
					}
					Thread.Sleep(mSleep);
				}
			}
			mOpenFile = aZipFile;
		}

		private void close()
		{
			mZip.CloseArchive();
			mOpenFile = null;
		}
	}
}
