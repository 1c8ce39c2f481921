using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AutoUpdate;
using ComponentAce.Compression.ZipForge;
using DataVdb;
using DMICustomMessageBox;
using InterestNetSingleton;
using TypedDataSets;

using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using DataVdb;
using System.ServiceModel;



namespace InterestNet
{
	public sealed class AutoUpdateProcessing : IDisposable
	{
		// protected fields and dtors

		private bool disposed = false;

		// end protected fields

		private IntNetCtrls _IC;

		private IntNetAppObj _ind;

		private AutoCheckForUpdatesDlgt _autoCheckHandler;

		// method to send event notifications
		public event AutoCheckForUpdatesDlgt autoCheck
		{
			add
			{
                AutoCheckForUpdatesDlgt autoCheckForUpdatesDlgt = this._autoCheckHandler;
                AutoCheckForUpdatesDlgt autoCheckForUpdatesDlgt2;
                do
                {
                    autoCheckForUpdatesDlgt2 = autoCheckForUpdatesDlgt;
                    AutoCheckForUpdatesDlgt autoCheckForUpdatesDlgt3 = (AutoCheckForUpdatesDlgt)Delegate.Combine(autoCheckForUpdatesDlgt2, value);
                    autoCheckForUpdatesDlgt = Interlocked.CompareExchange<AutoCheckForUpdatesDlgt>(ref this._autoCheckHandler, autoCheckForUpdatesDlgt3, autoCheckForUpdatesDlgt2);
                }
                while (autoCheckForUpdatesDlgt != autoCheckForUpdatesDlgt2);
            }
			remove
			{
                AutoCheckForUpdatesDlgt autoCheckForUpdatesDlgt = this._autoCheckHandler;
                AutoCheckForUpdatesDlgt autoCheckForUpdatesDlgt2;
                do
                {
                    autoCheckForUpdatesDlgt2 = autoCheckForUpdatesDlgt;
                    AutoCheckForUpdatesDlgt autoCheckForUpdatesDlgt3 = (AutoCheckForUpdatesDlgt)Delegate.Remove(autoCheckForUpdatesDlgt2, value);
                    autoCheckForUpdatesDlgt = Interlocked.CompareExchange<AutoCheckForUpdatesDlgt>(ref this._autoCheckHandler, autoCheckForUpdatesDlgt3, autoCheckForUpdatesDlgt2);
                }
                while (autoCheckForUpdatesDlgt != autoCheckForUpdatesDlgt2);
            }
		}

		//*************

		private AutoUpdateSingleton _AU;

		private FTPUpdates FtpUpdts;

		//Used by the background worker to know when the autoupdate process has finished
		private bool _bStillChecking;

		private bool _bshowOnce;

		private bool _bUpdateAvailable;

		public AutoUpdateProcessing(IntNetCtrls IC)
		{
			_ind = IntNetAppObj.Instance;
			_AU = AutoUpdateSingleton.Instance;
			_IC = IC;
		}

		public FTPUpdates UpdateObj => FtpUpdts;

		// Set to false when the background check has finished.

		public bool bStillChecking => _bStillChecking;

		public bool bshowOnce
		{
			get
			{
				return _bshowOnce;
			}
			set
			{
				_bshowOnce = value;
			}
		}

		public bool bUpdateAvailable => _bUpdateAvailable;

		public void CheckForUpdatesManual()
		{
			//Updates global variables with user's current versions

			string[] array = _ind.ExecutingAssemblyVersion.Split(".".ToCharArray());
			_AU.V1 = Convert.ToInt32(array[0]);
			_AU.V2 = Convert.ToInt32(array[1]);
			_AU.V3 = Convert.ToInt32(array[2]);

			string[] array2 = new HelpSystemControl(0, _IC.MainFrm).GetHelpSystemVersion().Split(".".ToCharArray());
			_AU.HV1 = Convert.ToInt32(array2[0]);
			_AU.HV2 = Convert.ToInt32(array2[1]);
			_AU.HV3 = Convert.ToInt32(array2[2]);


			// Don't start if an autoupdate is already running
			if (File.Exists(_ind.CommonData + "\\AutoUpdateRunning"))
			{
				DMIMessageBox.Show(_IC.MainFrm, "Vendor Auto-Update is already processing an update. ", "Update In Progress", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}


			var speFeat = SpecialFeatures.Instance;

			FtpUpdts = new FTPUpdates(_ind.CommonData, speFeat.FtpDev, _IC.MainFrm);

			if (FtpUpdts.PrivilegesError)
			{
				DMIMessageBox.Show(_IC.MainFrm, "Insufficient privileges to run automatic update.", "AutoUpdate Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);

				return;
			}

			FtpUpdts.UseProxy = _ind.UseProxy;


			FtpUpdts.Update += UpdateInterestTables;
			FtpUpdts.UpdateSD += FtpUpdts_UpdateSD;
			FtpUpdts.UpdBlockList += UpdateBlockTable;
			FtpUpdts.GetAuto += GetAutoUpdate;
			FtpUpdts.GetDir += GetDirListing;
			FtpUpdts.SV1 = _AU.V1;
			FtpUpdts.SV2 = _AU.V2;
			FtpUpdts.SV3 = _AU.V3;
			FtpUpdts.TV1 = _AU.HV1;
			FtpUpdts.TV2 = _AU.HV2;
			FtpUpdts.TV3 = _AU.HV3;
			var updtRegVal = FtpUpdts.CheckForUpdates(false);

			switch (updtRegVal)
			{
				case 1:
					FtpUpdts.PromptUserForUpdates(1);
					break;
				case 0:
					FtpUpdts.PromptUserForUpdates(0);
					break;
				case -404:
					break;
				default:
					FtpUpdts.PromptUserForUpdates(-1);
					break;
			}

			if (_AU.TurnOnAutoChecking)
			{
				_ = _ind.Startup.StartupData.Select("ItemType=6 and ItemDesc='UpdateReminder'")[0]["ItemData"] = "1";
			}
			else
			{
				_ = _ind.Startup.StartupData.Select("ItemType=6 and ItemDesc='UpdateReminder'")[0]["ItemData"] = "0";
			}
		}

		private int FtpUpdts_UpdateSD(string localPath, string fileName)
		{
			var isd = 0;
			using (var sd = new SysDataUpdate(_IC.MainFrm, _IC))
			{
				isd = sd.UpdateSystemData(localPath, fileName, "ARCHIVE_PASSWORD_PLACEHOLDER");
				if (isd == -13)
					isd = sd.UpdateSystemData(localPath, fileName, vdbDataLayer.OIRPW);

				if (isd == 0)
					_bUpdateAvailable = false;
			}

			return isd;
		}

		// Looks up version numbers and runs the update check on a background worker
		// so the user won't notice when the autoupdate runs

		public void CheckForUpdateAuto()
		{
			string[] array = _ind.ExecutingAssemblyVersion.Split(".".ToCharArray());
			_AU.V1 = Convert.ToInt32(array[0]);
			_AU.V2 = Convert.ToInt32(array[1]);
			_AU.V3 = Convert.ToInt32(array[2]);

			string[] array2 = new HelpSystemControl(0, _IC.MainFrm).GetHelpSystemVersion().Split(".".ToCharArray());
			_AU.HV1 = Convert.ToInt32(array2[0]);
			_AU.HV2 = Convert.ToInt32(array2[1]);
			_AU.HV3 = Convert.ToInt32(array2[2]);


			if (_ind.Startup.StartupData.Select("ItemType=6 and ItemDesc='UpdateReminder'")[0]["ItemData"].ToString() == "0")
			{
				return;
			}


			if (File.Exists(_ind.CommonData + "\\AutoUpdateRunning"))
			{
				return;
			}

			_AU.ValidLicense = false;

			if (_ind.DateCurrent <= _ind.DateExpiration)
			{
				_AU.ValidLicense = true;

				var speFeat = SpecialFeatures.Instance;

				FtpUpdts = new FTPUpdates(_ind.CommonData, speFeat.FtpDev, _IC.MainFrm);

				if (FtpUpdts.PrivilegesError)
				{
					_ind.AutoUpdateRun = true;
					return;
				}

				FtpUpdts.UseProxy = _ind.UseProxy;
				FtpUpdts.SV1 = _AU.V1;
				FtpUpdts.SV2 = _AU.V2;
				FtpUpdts.SV3 = _AU.V3;
				FtpUpdts.TV1 = _AU.HV1;
				FtpUpdts.TV2 = _AU.HV2;
				FtpUpdts.TV3 = _AU.HV3;
				FtpUpdts.Update += UpdateInterestTables;
				FtpUpdts.UpdBlockList += UpdateBlockTable;
				FtpUpdts.GetAuto += GetAutoUpdate;
				FtpUpdts.GetDir += GetDirListing;
				FtpUpdts.UpdateSD += FtpUpdts_UpdateSD;

				if (FtpUpdts.AutoCheck)
				{
					_bStillChecking = true;
					_bshowOnce = true;
					Action cancelAfterTimeout = null;

					using (var bw = new BackgroundWorker())
					{
						bw.WorkerSupportsCancellation = true;
						bw.RunWorkerCompleted += bw_RunWorkerCompleted;
						bw.DoWork += bw_DoWork;

						if (cancelAfterTimeout is null)
						{
							cancelAfterTimeout = () =>
							{
								Thread.Sleep(60000); // wait 60 sec for bgw process to finish; if it doesn't - kill it

								bw.CancelAsync();
							};
						}

						cancelAfterTimeout.BeginInvoke(new AsyncCallback((param0) => { }), null);
						bw.RunWorkerAsync();
						Application.DoEvents();
					}
				}
			}
			else
			{
				_ind.DoAutoUpdateCheck = false;
			}
		}

		private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			_bUpdateAvailable = (int)e.Result == 1;
			_bStillChecking = false;

			_ind.AutoUpdateRun = true;


			Console.WriteLine("Autoupdate background process finished");


			_autoCheckHandler("Auto");
		}

		private int UpdateInterestTables(string localPath, string fileName)
		{
			int iret = 0;
			using (JurIntUpdate iu = new JurIntUpdate(_IC.MainFrm, _IC))
			{
				iret = iu.UpdateInterestTables(localPath, fileName, "");
				if (iret == -13)
					iret = iu.UpdateInterestTables(localPath, fileName, vdbDataLayer.OIRPW);

				if (iret == 0)
					_bUpdateAvailable = false;
			}

			return iret;
		}

		private int UpdateBlockTable(string localPath, string fileName)
		{
			int iret = 0;

			using (BlocklistUpdate bu = new BlocklistUpdate(_IC.MainFrm)) iret = bu.UpdateBlockTable(localPath, fileName);

			return iret;
		}

		private int GetAutoUpdate(string localPath, string fileName)
		{
			var iret = 0;
			using (var au = new DaltaVelDownload(_IC.MainFrm)) iret = au.GetAutoUpdateLib(localPath, fileName);
			return iret;
		}

		private int GetDirListing(string localPath, string fileName)
		{
			var iret = 0;
			using (var dl = new DMIDirListing(_IC.MainFrm)) iret = dl.GetDirListing(localPath, fileName);
			return iret;
		}

		// background handler - waits until a file is loaded, then checks for updates.
		// breaks out early if cancelled.
		private void bw_DoWork(object sender, DoWorkEventArgs e)
		{
			var worker = (BackgroundWorker)sender;
			var fileloaded = false;

			while (!fileloaded)
			{
				if (worker.CancellationPending)
				{
					e.Result = -55;
					return;
				}

				if ((_IC.CurrentDataFile != null && _IC.CurrentDataFile.FilePath != null) || _ind.NoFileSelected)
				{
					fileloaded = true; // stop spinning once file has loaded
					Console.WriteLine("pass background file test");
				}
			}

			_ind.AutoUpdateRun = false;
			e.Result = FtpUpdts.CheckForUpdates(true);
		}

		// needed for event delegate and methods used by the bgw
		public delegate string AutoCheckForUpdatesDlgt(string selection);

		// Dtor and dispose methods

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}

			// if disposing is true, need to dispose managed objects
			if (disposing && FtpUpdts != null)
			{
				FtpUpdts = null;
			}

			// note that disposing has been done.
			disposed = true;
		}

		~AutoUpdateProcessing() // finalizer
		{
			Dispose(false);

			// Do clean up here for unmanaged objects if needed.
			// don't reference anything disposed.
		}

		#endregion IDisposable Members
	}

	public sealed class SpecialFeatures
	{
		//Private Constructor overridden
		private SpecialFeatures()
		{
			_journalEntryDev = false;
			_FtpDev = false;
		}

		private static readonly SpecialFeatures _instance = new SpecialFeatures();

		public static SpecialFeatures Instance => _instance;

		private bool _journalEntryDev;

		public bool JournalEntryDev => _journalEntryDev;

		private bool _FtpDev;

		public bool FtpDev { get { return _FtpDev; } set { _FtpDev = value; } }

		private DataTable _dtSF;

		public DataTable dtSF
		{
			set
			{
				_dtSF = value;
			}
		}

		private int _expdt;

		public int ExpDT { get { return _expdt; } set { _expdt = value; } }

		public void SetSpecialFeatures(string sn)
		{
			var drSF = _dtSF.Select("SerialNumber = '" + (sn ?? string.Empty).Replace("'", "''") + "'");
			foreach (var dr in drSF)
			{
				if ((int)dr["OptionCode"] == 1)
				{
					_journalEntryDev = true;
				}

				if ((int)dr["OptionCode"] == 2)
				{
					_FtpDev = true;
				}
			}
		}
	}
}
