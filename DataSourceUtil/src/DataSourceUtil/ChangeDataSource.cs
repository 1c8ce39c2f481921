/*
 * Sets the data source flag on every Transcript row of one file and saves the result. The caller
 * sets FileName, a non-null ReportProgress and Src, then calls ProcessFile. ProcessFile fills the
 * static vdbDataLayer fields if they are empty and loads the local settings and StaticINData from
 * the common application data folder. It then opens the file through OpenQUAMERAFile, writes
 * DataSrce on each row, and saves only if the module data changed. A negative or non-zero return
 * code marks the step that failed.
 */
namespace DataSourceUtil {
	using DataVdb;
	using TypedDataSets;
	using InterestNet;
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Windows.Forms;

	public enum SetDataSource { User, DMI }

	public sealed class ChangeDataSource {
		private BackgroundWorker _reportProgress;
		private string _fileName;
		private System.Windows.Forms.Form _f;
		private dsLocalRW _localrw;

		private StaticINData _staticINdata;
		private string _sysData;
		OpenQUAMERAFile _of;
		private SetDataSource _src;

		public ChangeDataSource() {

		}
		public string FileName {
			get { return _fileName; }
			set { _fileName = value;}
		}
		public BackgroundWorker ReportProgress {
			get { return _reportProgress; }
			set{ _reportProgress = value;}
		}
		public System.Windows.Forms.Form frm {
			get {return _f;}
			set {_f = value;}
		}
		public SetDataSource Src {
			get { return _src; }
			set {_src = value;}
		}

		/// <summary>
		/// Returns 0 on success and -1, -2 or -3 when loading fails. A non-zero code from
		/// SaveDataChanges is returned unchanged. Progress is reported in three steps of 10.
		/// </summary>
		public int ProcessFile() {
			//ensure we have the processINF object for INTERNAL - BEGIN =================
			if (vdbDataLayer.IRPW == null) {
				// The loader runs only while IRPW is null, so later calls in the same process
				// reuse the static fields it filled.
				processINF.SerialLoaderRO srlo=new processINF.SerialLoaderRO();
				if (srlo.Unload()) {
					vdbDataLayer.OldDMI = srlo.ODMI;
					vdbDataLayer.CRPW = srlo.s;
					vdbDataLayer.OPW = srlo.os;
					vdbDataLayer.IRPW = srlo.sIR;
					vdbDataLayer.OIRPW = srlo.osIR;
					vdbDataLayer.BCPW = srlo.sBC;
					vdbDataLayer.OBCPW = srlo.osBC;
					srlo = null;
				} else {
					return -1;
				}
			}
			//ensure we have the processINF object for INTERNAL - END =================

			//the commondata folder
			string sysData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\MimeLix\CommonLocalData\IntNet";
			this._sysData = sysData;
			//open and read the INLocalRW.dat to memory
			string sysCentralData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\MimeLix\CommonCentralData";
			//read local settings
			dsLocalRW prMemLocalRW = new dsLocalRW();
			// A non-zero load result stops the run with -2, before StaticINData or the file is
			// touched.
			int loaded = vdbDataLayer.LoadVDBtoDS(prMemLocalRW,this._sysData+"\\INLocalRW.dat");
			if (loaded != 0) return -2;
			this._localrw = prMemLocalRW;

			//turn on read only wile reading the StaticINData
			vdbDataLayer.ReadOnly = true;

			StaticINData staticIN = new StaticINData();
			// The result of this load is not checked. ReadOnly is reset straight after, whatever
			// the outcome.
			vdbDataLayer.LoadVDBtoDS(staticIN, sysCentralData + "\\StaticINData.dat");
			//reset read only to false to ensure that other operations succeed
			vdbDataLayer.ReadOnly = false;
			this._staticINdata = staticIN;
	
			this._of=new OpenQUAMERAFile(this._fileName);
			this._of.ReportProgress = this._reportProgress;
			//pass a ref to local info
			this._of.LocalRw = this._localrw;
			this._of.SysData = this._sysData;
			this._of.ProcessOpen();
			// Any non-zero ErrorCode from ProcessOpen is reported to the caller as -3, so its own
			// value is lost.
			if (this._of.ErrorCode != 0) return -3;
			this._reportProgress.ReportProgress(10);
			foreach(System.Data.DataRow dr in this._of.Module.Transcript.Select()) {
				dsModule.TranscriptRow tRow = (dsModule.TranscriptRow)dr;
				 // User maps to 0 and any other Src value maps to 1.
				 tRow.DataSrce = (this._src == SetDataSource.User)?0:1;
			}
			this._reportProgress.ReportProgress(10);

			// Nothing is written when GetChanges finds no added, modified or deleted rows.
			if (this._of.Module != null)
				if (this._of.Module.GetChanges() != null) {
					DataSet gen = this._of.General;
					DataSet mod = this._of.Module;
					int save = vdbDataLayer.SaveDataChanges(this._fileName, ref mod, ref gen);
					if (save != 0) return save;
			}

			this._reportProgress.ReportProgress(10);
			return 0;
		}

		private bool InList(int item, int[] list) {
			foreach (int i in list) {
				if (i == item) return true;
			}
			return false;
		}
	}
}
