/*
 * Opens a data file through vdbDataLayer and loads its general and module tables into typed
 * datasets. It then checks that the file's stored identifier belongs to this file name. When the
 * stored name differs, RNG draws a new identifier not already listed in the local FileNumbers
 * table, and the file is saved with it. ProcessOpen then makes sure the local FileNumbers and
 * FileDefaults tables hold rows for the identifier, and rewrites INLocalRW.dat if it added any.
 * Failures are reported through ErrorCode, with an offset per step.
 */
namespace InterestNet {
	using DataVdb;
	using TypedDataSets;
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Data;
	using System.Data.OleDb;

	public sealed class OpenDMIFile : IDisposable {
		private bool disposed = false;
		string _FileName;
		public int ErrorCode = 0;
		dsGeneral _TmpGeneral;
		dsModule _TmpModule;
		dsLocalRW _localRw;
		System.ComponentModel.BackgroundWorker _reportProgress;
		string _sysData;
		bool _convertVertical;
		bool _fileConverted;
		public OpenDMIFile(string sFileName) {
			this._FileName = sFileName;
			this._TmpGeneral = new dsGeneral();
			this._TmpModule = new dsModule();
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing) {
			if(!this.disposed) {
				if(disposing) {
					this._TmpGeneral.Dispose();
					this._TmpModule.Dispose();
				}
				this.disposed = true;
			}
		}

		~OpenDMIFile() {//to be safe!
			Dispose(false);
		}
		public BackgroundWorker ReportProgress {
			get { return this._reportProgress; }
			set { this._reportProgress = value; }
		}

		public dsLocalRW LocalRw {
			get { return this._localRw; }
			set { this._localRw = value; }
		}

		public string SysData {
			get { return this._sysData; }
			set { this._sysData = value; }
		}

		public bool ConvertVertical {
			get { return this._convertVertical; }
			set { this._convertVertical = value; }
		}

		public bool FileConverted {
			get { return this._fileConverted; }
		}

		public dsGeneral General { get { return this._TmpGeneral; } }
		public dsModule Module { get { return this._TmpModule; } }

		/// <summary>
		/// ReportProgress, LocalRw and SysData must be set before this call, since all three are
		/// used unchecked. ErrorCode offsets show the failing step. For example, a general-table
		/// load returning -2 gives -10002, and a failed local rewrite returning -1 gives -5001.
		/// </summary>
		public void ProcessOpen() {
			_fileConverted = false;

			//always open the file as read/write
			vdbDataLayer.ReadOnly = false;

			int iLoaded = vdbDataLayer.OpenVDBBatch(this._FileName);


			if (iLoaded !=0) {
				this.ErrorCode = iLoaded;
				return;
			}

			this._reportProgress.ReportProgress(10);

			///////////////////////////////////////////////////////////////////////////
			// try to load fileInfo here, if there are no tables this is an old, empty file.
			///////////////////////////////////////////////////////////////////////////

			DataSet DsProbe = new DataSet();
			// Loading only FileInfo first lets an empty file be told apart from one that failed to
			// load.
			iLoaded = vdbDataLayer.LoadVDBtoDS(DsProbe, this._FileName, "FileInfo");
			if (iLoaded != 0) {
				vdbDataLayer.CloseVDBBatch();
				this.ErrorCode = iLoaded - 10000;
				return;
			}

			if (DsProbe.Tables.Count == 0) {
				//this is really old, empty DMI file!
				vdbDataLayer.CloseVDBBatch();
				this.ErrorCode = -10003;
				return;
			}

			//now load the whole file.
			iLoaded = this.LoadDataSet(this._TmpGeneral, this._FileName);
			if (iLoaded != 0) {
				vdbDataLayer.CloseVDBBatch();
				this.ErrorCode = iLoaded - 10000;
				return;
			}

			iLoaded = this.LoadDataSet(this._TmpModule, this._FileName);
			if (iLoaded != 0) {
				vdbDataLayer.CloseVDBBatch();
				this.ErrorCode = iLoaded - 11000;
				return;
			}

			iLoaded = vdbDataLayer.CloseVDBBatch();
			if (iLoaded != 0) {
				this.ErrorCode = iLoaded - 3000;
				return;
			}


			///////////////////////////////////////////////////
			// check for Identifier fix
			///////////////////////////////////////////////////

			this._reportProgress.ReportProgress(10);
			// The file is assumed to hold at least one FileInfo row.
			int iIdent = this._TmpGeneral.FileInfo[0].Identifier;
			string sIdFileName = _TmpGeneral.FileInfo[0].FileName;
			string sFnFileName = System.IO.Path.GetFileNameWithoutExtension(this._FileName);

			// The comparison ignores case and surrounding spaces, so a stored " report " matches a
			// file path ending in "Report.dat".
			if (sIdFileName.ToUpper().Trim() != sFnFileName.ToUpper().Trim()) {
				//fix identifier
				RNG rn = new RNG(100, 1, 99999999, _localRw.FileNumbers, "Identifier");
				int iNew = rn.getNo();
				rn.Dispose();
				_TmpGeneral.FileInfo[0].Identifier = iNew;
				_TmpGeneral.FileInfo[0].FileName = sFnFileName;
				DataSet dsC = _TmpGeneral;//we override all tables here
				iLoaded = vdbDataLayer.SaveDataChanges(this._FileName, ref dsC, ref dsC);;

				if (iLoaded != 0) {
					this.ErrorCode = iLoaded - 4000;
					return;
				}
				iIdent = iNew;

			}

			//reset the identifier from the dmi file in the local file.
			bool fileNumberNew = false;
			// FindByIdentifier looks the identifier up by primary key and returns null when no row
			// has it.
			dsLocalRW.FileNumbersRow localID = this._localRw.FileNumbers.FindByIdentifier(iIdent);
			dsLocalRW.FileNumbersRow fn_row;
			if (localID == null) {
				fn_row = this._localRw.FileNumbers.NewFileNumbersRow();
				fn_row.Identifier = iIdent;
				this._localRw.FileNumbers.AddFileNumbersRow(fn_row);
				fileNumberNew = true;
			}
			//are there localRW.FileDefaults for this identifier? If not, create one.
			//this is true for applications that are added later, on upgrade or for manual installs
			//that did not create the localRW.INI
			dsLocalRW.FileDefaultsRow localFD = this._localRw.FileDefaults.FindByIdentifier(iIdent);
			if (localFD == null) {
				dsLocalRW.FileDefaultsRow fd_row = this._localRw.FileDefaults.NewFileDefaultsRow();
				fd_row.Identifier = iIdent;
				// New FileDefaults rows start from these fixed values. The creation time and RunTo
				// settings are copied from the file's own FileInfo.
				fd_row.CurrModNo = 1;
				fd_row.ViewAll = 1;
				fd_row.ShowFilter = 4;
				fd_row.NettingOn = 1;
				fd_row.RMMulti = 1;
				fd_row.RMSingle = 1;
				fd_row.CreateDT = this._TmpGeneral.FileInfo[0].CreationDT;
				fd_row.DeleteCnt = 0;
				fd_row.RunToMulti = this._TmpGeneral.FileInfo[0].RunToNet;
				fd_row.RunToSingle = this._TmpGeneral.FileInfo[0].RunToMod;
				this._localRw.FileDefaults.AddFileDefaultsRow(fd_row);
			
				fileNumberNew = true;
			}
			if (fileNumberNew) {
				//save all the data to the local file.
				DataSet dsX = ((DataSet)this._localRw).Copy();
				iLoaded = vdbDataLayer.OverWriteTables(this._sysData + "\\INLocalRW.dat", ref dsX, new string[] {"FileDefaults","FileNumbers"});
				if (iLoaded != 0) {
					this.ErrorCode = iLoaded - 5000;
					return;
				}
				this._localRw = (dsLocalRW)dsX;
			}


			this._reportProgress.ReportProgress(10);
		}

		/// <summary>
		/// Collects every table name of the typed dataset's schema so that all its tables load in
		/// one call.
		/// </summary>
		private int  LoadDataSet(DataSet ds, string file) {
			//read all tables one after another
			string[] tbl_names = new string[ds.Tables.Count];
			int j=0;
			foreach (DataTable tbl in ds.Tables) {
				tbl_names[j++] = tbl.TableName;
			}
			return vdbDataLayer.LoadVDBtoDS(ds, file, tbl_names);
		}

		private bool DataSetContainsData(DataSet ds) {
			bool result = false;
			foreach (DataTable tbl in ds.Tables) {
				if (tbl.Rows.Count > 0) {
					result = true;
					break;
				}
			}
			return result;

		}

	}

	/// <summary>
	/// Hands out random integers from [lower, upper) without repeats within a batch. When a table
	/// and field are given, it also skips values already stored in that column.
	/// </summary>
	public sealed class RNG:IDisposable {
		private DataTable		mTable;
		private string		    mField;
		private int				mCurrent;
		private int				mLower;
		private int				mUpper;
		private ArrayList		mRNs;
		private bool disposed = false;

		private int mSize;

		public RNG(int asz, int alow, int aupp, DataTable atbl, string afld)
		{
			// A size of zero or an empty range throws RNGException before any field is set.
			if (asz == 0 || aupp <= alow) {
				throw new RNGException("invalid input to RNG");
			}
			mTable = atbl;
			mField = afld;
			
			mSize = asz;
			mLower = alow;
			mUpper = aupp;
			mRNs = new ArrayList(asz);
			mCurrent = 0;
		}
		/// <summary>
		/// This overload leaves the batch size and buffer unset, and setSize supplies them.
		/// </summary>
		public RNG(int alow, int aupp, DataTable atbl, string afld)
		{
			if (aupp <= alow) {
				throw new RNGException("invalid input to RNG");
			}
			mTable = atbl;
			mField = afld;
			
			mLower = alow;
			mUpper = aupp;

		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing) {
			if(!this.disposed) {
				if(disposing && this.mTable != null) {
					this.mTable.Dispose();
				}
				this.disposed = true;         
			}
		}

		~RNG() {//to be safe!
			Dispose(false);
		}
		public void setSize(int asz) {
			if (asz == 0) {
				throw new RNGException("invalid input to RNG");
			}
			mSize = asz;
			mRNs = new ArrayList(asz);
			mCurrent = 0;

		}


		public int getNo() {
			// The buffer is refilled once every value has been handed out. The loop repeats until
			// at least one candidate survives duplicate and used-value removal, and mCurrent
			// restarts at the first survivor.
			if (mCurrent == mRNs.Count) {
				// empty, refill
				mRNs.Clear();
				while (mRNs.Count == 0) {
					GetRandSet();
					//remove the duplicates
					RemoveDups();
					if (mTable != null && mField != null) {
						//remove the used
						RemoveUsed();
					}
				}
				mCurrent = 0;
			}
			return (int)mRNs[mCurrent++];
		}
		public void reset() {
			mRNs.Clear();
			mCurrent = 0;
		}

		private void GetRandSet() {
			// The second Random is seeded from the first, and the new values are appended to mRNs.
			System.Random r = new System.Random();
			r = new System.Random(r.Next());
			for (int i = 0; i < mSize; i++) {
				mRNs.Add(r.Next(mLower, mUpper));
			}
			
		}
		/// <summary>
		/// Walks backward so RemoveAt never shifts an entry not yet visited. Of equal values, the
		/// one nearest the end is kept.
		/// </summary>
		private void RemoveDups() {
			//performance!!
			if (mRNs.Count == 0 || mRNs.Count == 1) return;

			ArrayList _tmp = new ArrayList(mRNs.Count);
			//remove duplicates
			for (int i = mRNs.Count-1; i >= 0; i--) {
				if (_tmp.Contains(mRNs[i])) {
					mRNs.RemoveAt(i);
				}
				else _tmp.Add(mRNs[i]);
			}
		}

		private void RemoveUsed() {
			Hashtable used = new Hashtable();
			for (int i=0; i<mTable.Rows.Count; i++) {
				// Deleted rows are skipped because reading a field of a deleted DataRow throws.
				if (mTable.Rows[i].RowState != DataRowState.Deleted) {
					used[mTable.Rows[i][mField]] = 1;
				}
			}
			if (used.Count == 0) return;

			for (int i=mRNs.Count-1; i >= 0; i--) {
				if (used.Contains(mRNs[i])) {
					mRNs.RemoveAt(i);
				}
			}
		}
	}
	public class RNGException : Exception {
		public RNGException(string msg):base(msg) {}

	}
}
