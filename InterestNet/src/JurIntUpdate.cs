/*
 * Applies a downloaded interest-rate archive. UpdateInterestTables opens the archive with retries
 * and reads a version file and a timestamp from it. It refuses archives that need a newer program
 * version, then extracts and validates JurInt.VISF and swaps it into CommonData, keeping the prior
 * copy as JurInt.OLDVERFTP. After setting the ACL, it rebuilds the in-memory JurInt tables,
 * refreshes the rates form and records the archive timestamp in DMI.SAC through UpdateTimeStamp.
 * AutoUpdateProcessing calls it through the Update event of FTPUpdates and retries with a second
 * password when it returns -13.
 */
using ComponentAce.Compression.ZipForge;
using DataVdb;
using System;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using System.Security.Principal;
using DMICustomMessageBox;
using InterestNetSingleton;
using System.ServiceModel;
using TypedDataSets;



namespace InterestNet
{
	public class JurIntUpdate : IDisposable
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
			if (!this.disposed)
				if (disposing)
					if ((zipftp != null))
						zipftp.Dispose();
					// Note disposing has been done.
			disposed = true;
		}

		~JurIntUpdate() // finalizer
		{
			Dispose(false);
			// Do clean up here for unmanaged objects if needed.
			// don't reference anything disposed.
		}

		#endregion

		private bool disposed = false;
		// end protected fields



		private IntNetAppObj _ind;

		/// <summary>
		/// Filled from CommonData\DMI.SAC by UpdateInterestTables; UpdateTimeStamp writes into it,
		/// so it must be loaded before UpdateTimeStamp is called.
		/// </summary>
		public DataSet dsSAC { get; set; }

		private ComponentAce.Compression.ZipForge.ZipForge zipftp;
		private Form _frm;
		IntNetCtrls _IC;

		public JurIntUpdate (Form frm, IntNetCtrls IC)
		{
			_ind = IntNetAppObj.Instance;
			_frm = frm;
			_IC = IC;
		}

		public int UpdateInterestTables(string localPath, string fileName, string oldpw)
		{
			// calculate version details for compatibility check
			int iLeft = _frm.Left + (_frm.Width / 2) - 100;
			// Together with iLeft, this places each message box shown here 100 pixels left of and
			// 50 pixels above the centre of _frm.
			int iTop = _frm.Top + (_frm.Height / 2) - 50;

			string[] sVer = _ind.ExecutingAssemblyVersion.Split(".".ToCharArray()); // gets the version (expected format: x.xxx.xxx)
			int vMaj = Convert.ToInt32(sVer[0]);
			int vMin1 = Convert.ToInt32(sVer[1]);
			int vMin2 = Convert.ToInt32(sVer[2]);
			// Packs the version into one integer with three digits per minor part: "4.12.7" gives
			// 4*1000000 + 12*1000 + 7 = 4012007.
			int iVerNoLatest = (vMaj * 1000000) + (vMin1 * 1000) + vMin2; // version # calcc'd

			// A non-empty oldpw overrides IRPW; the caller passes "" first and repeats with
			// vdbDataLayer.OIRPW after a -13.
			zipftp = DataUtil.CreateNewZipObject (vdbDataLayer.IRPW);

			zipftp.FileName = localPath + "\\" + fileName;
			zipftp.BaseDir = localPath;

			if (oldpw.Length > 0)
				zipftp.Password = oldpw;

			var counter = 0;
			var countop = false;
			// Same 20 tries with a one-second pause as the other updaters, then -1 if the archive
			// never opens.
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

			if (!countop)
			{
				try
				{
					zipftp.OpenArchive(System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, FileShare.None);
				}
				catch (Exception e)
				{
					DataUtil.LogZipForgeEx(e);
					zipftp.CloseArchive();

				}
				return -1;
			}

			string sDataVerLatest;
			string rs;

			try
			{
				zipftp.ExtractToString("Verfile.txt", out sDataVerLatest);

				zipftp.ExtractToString("DMI48_Interest_TimeStamp.txt", out rs);
			}
			catch (Exception e)
			{
				// A wrong password is recognised only by this exact exception message. That case
				// is not logged and returns -13 so the caller can retry with the other password;
				// any other error returns -1.
				if (e.Message != "Incorrect password is specified for the encrypted archive.")
				{
					DataUtil.LogZipForgeEx(e);
				}
				zipftp.CloseArchive();

				if (e.Message == "Incorrect password is specified for the encrypted archive.")
				{
					return -13;
				}
				else
				{
					return -1;
				}

			}

			//Start UdpateProcess
			dsSAC = new DataSet();
			vdbDataLayer.LoadVDBtoDS(dsSAC, _ind.CommonData + "\\DMI.SAC");

			DataTable dtData = new DataTable();
			dtData.Columns.Add("Code", Type.GetType("System.Int32"));
			dtData.Columns.Add("nver", Type.GetType("System.String"));

			// Verfile.txt holds "Code,value" lines. Splitting on both \n and \r with empty entries
			// removed accepts either line ending, and each line needs a comma for data[1].
			string[] lines = sDataVerLatest.Split(("\n\r").ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			for (var loop = 0; loop < lines.Length; loop++)
			{
				string[] data = lines[loop].Split(",".ToCharArray());
				dtData.Rows.Add(data[0], data[1]);
			}
			dtData.AcceptChanges();

			int iVerNoNewLatest = 0;
			// The Code 2 row gives the minimum program version. A dotted value is packed like
			// iVerNoLatest, with missing parts taken as 0, so "4.12" gives 4012000; a plain value
			// such as "4012007" is used as it is.
			if (dtData.Select("Code = 2")[0][1].ToString().Contains("."))
			{
				string[] dv = Convert.ToString(dtData.Select("Code = 2")[0][1]).Split(".".ToCharArray());
				vMaj = Convert.ToInt32(dv[0]);

				if (dv.Length > 1)
					vMin1 = Convert.ToInt32(dv[1]);
				else
					vMin1 = 0;
				if (dv.Length > 2)
					vMin2 = Convert.ToInt32(dv[2]);
				else
					vMin2 = 0;
				iVerNoNewLatest = (vMaj * 1000000) + (vMin1 * 1000) + vMin2;
			}
			else
			{
				iVerNoNewLatest = Convert.ToInt32(dtData.Select("Code = 2")[0][1]);
			}

			if (iVerNoNewLatest.ToString().Length == 0)
			{
				zipftp.CloseArchive();
				return -1;

			}

			// When the archive needs a newer program, nothing is extracted and -2 is returned; the
			// message shows the packed number, not the dotted form.
			if (iVerNoNewLatest > iVerNoLatest)
			{
				DMIMessageBox.Show(iLeft, iTop, "This interest rate update requires version " + iVerNoNewLatest.ToString() + " or later.  The current version of this system is " + _ind.ExecutingAssemblyVersion + ".  Please update InterestNet and try again.", "Incompatible Versions", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				zipftp.CloseArchive();

				return -2;
			}

			//Extr VISF file

			try
			{
				zipftp.ExtractFiles("JurInt.VISF");
			}
			catch (Exception e)
			{
				DataUtil.LogZipForgeEx(e);
				zipftp.CloseArchive();

				return -1;
			}

			zipftp.CloseArchive();

			var tmpDs = new JurInt();

			var iret = vdbDataLayer.LoadVDBtoDS(tmpDs, localPath + "\\JurInt.VISF");
			if (iret < 0)
			{
				return -1;
			}

			// The typed JurInt set must load and hold exactly five tables; otherwise -1 is
			// returned and the current file is left untouched.
			if (tmpDs.Tables.Count != 5)
			{
				return -1;
			}

			tmpDs.Dispose();

			try
			{
				// The current file is kept as JurInt.OLDVERFTP and only the older backup is
				// deleted, so one previous copy remains after success.
				if (File.Exists(_ind.CommonData + "\\JurInt.OLDVERFTP"))
				{
					File.Delete(_ind.CommonData + "\\JurInt.OLDVERFTP");
				}
				if (File.Exists(_ind.CommonData + "\\JurInt.VISF"))
				{
					File.Move(_ind.CommonData + "\\JurInt.VISF", _ind.CommonData + "\\JurInt.OLDVERFTP");
				}

				File.Move(localPath + "\\JurInt.VISF", _ind.CommonData + "\\JurInt.VISF");
			}
			catch (Exception ex)
			{
				DMIMessageBox.Show(iLeft, iTop, ex.Message, "Local System Access Error", MessageBoxButtons.OK,
					MessageBoxIcon.Error);

				try
				{
					// Restores the backup only when the live file is missing, so a completed move
					// is never undone; errors here are ignored.
					if (!File.Exists(_ind.CommonData + "\\JurInt.VISF") && File.Exists(_ind.CommonData + "\\JurInt.OLDVERFTP"))
					{
						File.Move(_ind.CommonData + "\\JurInt.OLDVERFTP", _ind.CommonData + "\\JurInt.VISF");
					}
				}
				catch
				{
				}
				return -3;
			}

            SetFileACL sefl = new SetFileACL(_ind.CommonData + "\\JurInt.VISF");
            if (sefl.SetAll() != 0)
            {
                DMIMessageBox.Show(iLeft, iTop, "An error occurred while setting the access rights for JurInt.VISF.  Please contact support for assistance.",
                    "ACL Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -3;
            }

            // Rebuilds the in-memory tables from the validated data set so that later reads of
            // _ind.JurInt see the new rates.
            _ind.JurInt = null;

			_ind.JurInt = new JurInt();
			_ind.JurInt.Merge(tmpDs);

			DMIMessageBox.Show(iLeft, iTop, "Interest Rate update completed successfully.", "Successful Update", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

			// Reloads an interest-rate form that is open and not disposed, so that it shows the
			// new data.
			if ((_IC.parentIntRates != null) && (!_IC.parentIntRates.IsDisposed) && _IC.parentIntRates != null)
			{
				_IC.parentIntRates.INLoad();
			}

			UpdateTimeStamp(rs);
			return 0;
		}

		/// <summary>
		/// Splits ts on underscores into six integers stored as Year, Month, Day, Hour, Min and
		/// Sec. It updates the first Interest_Update_TimeStamp row, or adds a row if the table is
		/// empty, then saves the table to DMI.SAC and returns that save's result.
		/// </summary>
		public int UpdateTimeStamp(string ts)
		{
			var iret = 0;
			var u = new string[6];
			u = ts.Split(("_").ToCharArray());

			DataRow dr;
			if (dsSAC.Tables["Interest_Update_TimeStamp"].Rows.Count > 0)
			{
				dr = dsSAC.Tables["Interest_Update_TimeStamp"].Rows[0];
				dr["Year"] = Convert.ToInt32(u[0]);
				dr["Month"] = Convert.ToInt32(u[1]);
				dr["Day"] = Convert.ToInt32(u[2]);
				dr["Hour"] = Convert.ToInt32(u[3]);
				dr["Min"] = Convert.ToInt32(u[4]);
				dr["Sec"] = Convert.ToInt32(u[5]);
			}
			else
			{
				dsSAC.Tables["Interest_Update_TimeStamp"].Rows.Add(Convert.ToInt32(u[0]), Convert.ToInt32(u[1]),
					Convert.ToInt32(u[2]), Convert.ToInt32(u[3]), Convert.ToInt32(u[4]), Convert.ToInt32(u[5]));
			}

			// The saver is disposed in finally even when UpdateDate throws.
			var sav = new UpdateSACTimeStamp(_ind.CommonData + "\\DMI.SAC", dsSAC, "Interest_Update_TimeStamp");
			try
			{
				iret = sav.UpdateDate();
			}
			finally
			{
				if (sav != null)
					sav.Dispose();
			}
			return iret;
		}
	}
}
