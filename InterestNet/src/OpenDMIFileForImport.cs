using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
namespace InterestNet 
{
	/// <summary>
	/// Reads one data file into private typed DataSets and returns copies through ProcessOpen.
	/// Dispose releases the private DataSets.
	/// </summary>
	public sealed class OpenDMIFileForImport : IDisposable
	{
		// Track whether Dispose has been called.
		private bool disposed = false; 
		
		public IntNetCtrls _IC;
		private String _FileName;
		private int _errorCode;
		private TypedDataSets.dsGeneral _TmpGeneral;
		private TypedDataSets.dsModule _TmpModule;
		private TypedDataSets.dsPenEstPayCorp _TmpPenEstPayCorp;
		private TypedDataSets.dsPenEstPayInd _TmpPenEstPayInd;
		private TypedDataSets.dsPenFraud _TmpPenFraud;
		private TypedDataSets.dsPenFTD _TmpPenFTD;
		private TypedDataSets.dsPenFTFP _TmpPenFTFP;
		private TypedDataSets.dsProc _TmpProc;
		private TypedDataSets.dsQuickCalc _TmpQuickCalc;
		private TypedDataSets.dsAcctAnal _TmpAcctAnal;
		private TypedDataSets.CustInt _TmpCustInt;
		private bool _loadForFileSelection = true;
		private FileDataAndID _fileDataAndID = null;
		private int _fileVersion;
		private int _currentVersion;

		/// <summary>
		/// Constructor OpenDMIFileForImport
		/// </summary>
		/// <param name="objIC"></param>
		/// <param name="sFileName"></param>

		public OpenDMIFileForImport(IntNetCtrls objIC, String sFileName)
		{
			_IC = objIC;
			_FileName = sFileName;

			_TmpGeneral = new TypedDataSets.dsGeneral();
			_TmpModule = new TypedDataSets.dsModule();
			_TmpPenEstPayCorp = new TypedDataSets.dsPenEstPayCorp();
			_TmpPenEstPayInd = new TypedDataSets.dsPenEstPayInd();
			_TmpPenFraud = new TypedDataSets.dsPenFraud();
			_TmpPenFTD = new TypedDataSets.dsPenFTD();
			_TmpPenFTFP = new TypedDataSets.dsPenFTFP();
			_TmpProc = new TypedDataSets.dsProc();
			_TmpQuickCalc = new TypedDataSets.dsQuickCalc();
			_TmpAcctAnal = new TypedDataSets.dsAcctAnal();
			_TmpCustInt = new TypedDataSets.CustInt();
		}

		#region "Cleanup Code"
		// Implement IDisposable.
		// Do not make this method virtual.
		// A derived class should not be able to override this method. 
		public void Dispose()
		{
			Dispose(true);
			// This object will be cleaned up by the Dispose method.
			// Therefore, you should call GC.SupressFinalize to 
			// take this object off the finalization queue 
			// and prevent finalization code for this object
			// from executing a second time.
			GC.SuppressFinalize(this);
		}

		// Dispose(bool disposing) executes in two distinct scenarios.
		// If disposing equals true, the method has been called directly
		// or indirectly by a user's code. Managed and unmanaged resources
		// can be disposed.
		// If disposing equals false, the method has been called by the
		// runtime from inside the finalizer and you should not reference
		// other objects. Only unmanaged resources can be disposed.
		private void Dispose(bool disposing)
		{
			// Check to see if Dispose has already been called.
			if (! this.disposed)
			{
				// If disposing equals true, dispose all managed
				// and unmanaged resources.
				if (disposing)
				{
					// Dispose managed resources.
				    _TmpGeneral.Dispose();
					_TmpModule.Dispose();
					_TmpPenEstPayCorp.Dispose();
					_TmpPenEstPayInd.Dispose();
					_TmpPenFraud.Dispose();
					_TmpPenFTD.Dispose();
					_TmpPenFTFP.Dispose();
					_TmpProc.Dispose();
					_TmpQuickCalc.Dispose();
					_TmpAcctAnal.Dispose();
					_TmpCustInt.Dispose();
				}

				// Note that this is not thread safe.
				// Another thread could start disposing the object
				// after the managed resources are disposed,
				// but before the disposed flag is set to true.
				// If thread safety is necessary, it must be
				// implemented by the client.
				disposed = true;           
			}
		}


		// Use C# destructor syntax for finalization code.
		// This destructor will run only if the Dispose method
		// does not get called.
		// Do not provide destructors in types derived from this class.
		~OpenDMIFileForImport()      
		{
			// Do not re-create Dispose clean-up code here.
			// Calling Dispose(false) is optimal in terms of
			// readability and maintainability.
			Dispose(false);
		}
		#endregion

				/// <summary>
				/// Property: ErrorCode
				/// </summary>
  public int ErrorCode {
			get { return _errorCode; }
		}

		/// <summary>
		/// Property: LoadForFileSelection
		/// </summary>

		public bool LoadForFileSelection {
			get { return _loadForFileSelection; }
			set { _loadForFileSelection = value; }
		}

		/// <summary>
		/// Function: ProcessOpen
		/// 
		/// Returns a FileDataAndID object containing the file data and file ID
		/// </summary>
		/// <returns>The file data and file ID, or null if the file could not be opened.</returns>
		public FileDataAndID ProcessOpen() {
			int rc;
			string sFile;

			#region File Open
			// Set up the file to be opened

			DataVdb.vdbDataLayer.ReadOnly = false;

			sFile = _FileName;

			// open the file
			rc = DataVdb.vdbDataLayer.OpenVDBBatch(sFile);

			// check the return code from the open
			if (rc != 0) {
				// The open failed, so there is nothing to close and the raw code is returned.
				_errorCode = rc;
				return null;
			}

			#endregion
			
			#region Initial Load Data with File Selection
			// The default (true) loads only FileInfo and Module. Every other dataset stays empty
			// and comes back as null in the result.
			if (!_loadForFileSelection) {

				// Load FileInfo
				rc = LoadDataSet(_TmpGeneral, sFile);
				if (rc != 0) {
					// Each dataset subtracts its own offset (10000 through 22000) from the data
					// layer code, so the caller can tell which load failed. Conversion failures
					// use 2000 and close failures use 3000.
					_errorCode = rc - 10000;
					DataVdb.vdbDataLayer.CloseVDBBatch();
					return null;
				}
				
				// Convert the file if necessary
				using (DataConverter DataCvt = new DataConverter(sFile,_IC)) {
					DataCvt.LoadDataSet(_TmpGeneral);
					rc = DataCvt.ConvertData();
					if (rc != 0) {
						_errorCode = rc - 2000;
						DataVdb.vdbDataLayer.CloseVDBBatch();
						return null;
					} else {
						
						// Load the before and after file versions
						_fileVersion = DataCvt.FileVersion;
						_currentVersion = DataCvt.CurrentVersion;

					}
				}

				// Display error if entering 7.0.1 or greater into version before 7.0.1
				if (_currentVersion >= 7000001 && _fileVersion < 7000001) {
					_errorCode = -4;
					DataVdb.vdbDataLayer.CloseVDBBatch();
					return null;
				}

				// Load Module
				rc = LoadDataSet(_TmpModule, sFile);
				if (rc != 0) {
					_errorCode = rc - 11000;
					DataVdb.vdbDataLayer.CloseVDBBatch();
					return null;
				}

				// Load the PenFTD	
				rc = LoadDataSet(_TmpPenFTD, sFile);
				if (rc != 0) {
					_errorCode = rc - 12000;
					DataVdb.vdbDataLayer.CloseVDBBatch();
					return null;
				}

				// Load the PenEstPayCorp file
				rc = LoadDataSet(_TmpPenEstPayCorp, sFile);
				if (rc != 0) {
					_errorCode = rc - 13000;
					DataVdb.vdbDataLayer.CloseVDBBatch();
					return null;
				}

				// Load the PenEstPayInd file
				rc = LoadDataSet(_TmpPenEstPayInd, sFile);
				if (rc != 0) {
					_errorCode = rc - 14000;
					DataVdb.vdbDataLayer.CloseVDBBatch();
					return null;
				}

				// Load the PenFTFP
				rc = LoadDataSet(_TmpPenFTFP, sFile);
				if (rc != 0) {
					_errorCode = rc - 15000;
					DataVdb.vdbDataLayer.CloseVDBBatch();
					return null;
				}

				// Load the PenFraud file
				rc = LoadDataSet(_TmpPenFraud, sFile);
				if(rc != 0) {
					_errorCode = rc - 16000;
					DataVdb.vdbDataLayer.CloseVDBBatch();
					return null;
				}			
		
				// Load the Proc
                
				rc = LoadDataSet(_TmpProc, sFile);
				if(rc != 0) {
					_errorCode = rc - 17000;
					DataVdb.vdbDataLayer.CloseVDBBatch();
					return null;
				}

				// Load the Quick Calc file

				rc = LoadDataSet(_TmpQuickCalc, sFile);
				if(rc != 0) {
					_errorCode = rc - 18000;
					DataVdb.vdbDataLayer.CloseVDBBatch();
					return null;
				}

				// Load AcctAnal

				rc = LoadDataSet(_TmpAcctAnal, sFile);
				if (rc != 0) {
					_errorCode = rc - 21000;
					DataVdb.vdbDataLayer.CloseVDBBatch();
					return null;
				}
				
				// Load CustInt
				rc = LoadDataSet(_TmpCustInt, sFile);
				if (rc != 0) {
					_errorCode = rc - 22000;
					DataVdb.vdbDataLayer.CloseVDBBatch();
					return null;
				}

				// Update the file version in the table if the load was successful
				DataConverter DataCvtUpdate = new DataConverter(sFile, _IC);
				using (DataCvtUpdate) {
					DataCvtUpdate.UpdateFileVersion(_TmpGeneral);
				}

			} else {

				
				#region Load File Data for the file selection

				// FileInfo is first loaded into a scratch set so its schema and version can be
				// checked before anything goes into _TmpGeneral.
				TypedDataSets.dsGeneral tmpDS = new TypedDataSets.dsGeneral();

				// Load only FileInfo into the general DataSet
				rc = DataVdb.vdbDataLayer.LoadVDBtoDS(tmpDS,sFile,"FileInfo");
				if (rc != 0) {
					rc = DataVdb.vdbDataLayer.CloseVDBBatch();
					_errorCode = rc - 10000;
					return null;
				}

				if (!tmpDS.Tables.Contains("FileInfo")) {
					_errorCode = -2;
					DataVdb.vdbDataLayer.CloseVDBBatch();
					return null;
				}

				// Check to see if we are on Release 6 or greater
				// The nRelease field of the FileInfo is set up as a string in release 6 or greater
				if (tmpDS.Tables["FileInfo"].Columns["nRelease"].DataType.ToString() == "System.Double") {
					DataVdb.vdbDataLayer.CloseVDBBatch();
					return null;
				}

				int executingVersion = InterestNetSingleton.IntNetAppObj.Instance.NVersion;

				// Quit if this is an old file version
				if (executingVersion == 0 && tmpDS.Tables["FileInfo"].Rows.Count > 0 && (int)tmpDS.Tables["FileInfo"].Rows[0]["nVersion"]>0) {
					DataVdb.vdbDataLayer.CloseVDBBatch();
					return null;
				}

				// Load General
				rc = DataVdb.vdbDataLayer.LoadVDBtoDS(_TmpGeneral,sFile,"FileInfo");
				if (rc != 0) {
					_errorCode = -2;
					DataVdb.vdbDataLayer.CloseVDBBatch();
					return null;
				}

				String[] sNearestValue;
				int intValue;
				int iMajorVersion;
				int iMinorVersion;
				int iRevisionVersion;
				int intAppVersion;
				int intRelease;
				// ExecutingAssemblyVersion must have at least three numeric dot-separated parts,
				// or the indexing and conversion below throw.
				sNearestValue = InterestNetSingleton.IntNetAppObj.Instance.ExecutingAssemblyVersion.Split('.');
				intValue = System.Convert.ToInt32(sNearestValue[0]);
				iMajorVersion = intValue;
				intValue = System.Convert.ToInt32(sNearestValue[1]);
				iMinorVersion = intValue;
				intValue = System.Convert.ToInt32(sNearestValue[2]);
				iRevisionVersion = intValue;
				// Packs the running version as major*1000000 + minor*1000 + revision, so "7.2.15"
				// becomes 7002015. This assumes minor and revision stay below 1000.
				intAppVersion = (iMajorVersion * 1000000) + (iMinorVersion * 1000) + iRevisionVersion;

				// An empty FileInfo table is treated the same as a file newer than the application
				// (-2001).
				if (_TmpGeneral.FileInfo.Count == 0) {
					_errorCode = -2001 ;
					DataVdb.vdbDataLayer.CloseVDBBatch();
					return null;
				} else {
					sNearestValue = DataUtil.FIN48ConvertRelease(Convert.ToString(_TmpGeneral.FileInfo.Select()[0]["nRelease"])).Split('.');
					intValue = System.Convert.ToInt32(sNearestValue[0]);
					iMajorVersion = intValue;

					// Minor and revision are read only when the release has three or more parts;
					// otherwise both count as 0.
					if (sNearestValue.Length > 2) {
						intValue = System.Convert.ToInt32(sNearestValue[1]);
						iMinorVersion = intValue;
					} else {
						iMinorVersion = 0;
					}

					if (sNearestValue.Length > 2) {
						intValue = System.Convert.ToInt32(sNearestValue[2]);
						iRevisionVersion = intValue;
					} else {
						iRevisionVersion = 0;
					}

					intRelease = (iMajorVersion * 1000000) + (iMinorVersion * 1000) + iRevisionVersion;

					// Only major and minor are compared, because integer division by 1000 drops
					// the revision. For example, file 7.3.0 (7003000) against app 7.2.15 (7002015)
					// gives 7003 > 7002 and is rejected with -2001, while file 7.2.99 against app
					// 7.2.1 gives 7002 on both sides and is accepted.
					if (intRelease / 1000 > intAppVersion / 1000) {
						_errorCode = -2001;
						DataVdb.vdbDataLayer.CloseVDBBatch();
						return null;
					}

				}

				#region File Selection Load Remaining Information
				// Load Module
				rc = DataVdb.vdbDataLayer.LoadVDBtoDS(_TmpModule,sFile,"Module");
				if (rc != 0) {
					_errorCode = rc - 11000;
					DataVdb.vdbDataLayer.CloseVDBBatch();
					return null;
				}
 				#endregion

				#endregion
			}
			#endregion

			// The batch is closed on success as well. A close failure discards all loaded data and
			// returns rc - 3000.
			rc = DataVdb.vdbDataLayer.CloseVDBBatch();
			if (rc != 0) {
				_errorCode = rc - 3000;
				return null;
			}

			//Populate _FileDataAndID
			_fileDataAndID = new FileDataAndID();
			// Copies are handed out so the result stays usable after Dispose releases the _Tmp
			// datasets. A dataset with no rows in any table becomes null.
			_fileDataAndID.genaral = DataSetContainsData(_TmpGeneral) ? (TypedDataSets.dsGeneral) _TmpGeneral.Copy() : null;
			_fileDataAndID.module = DataSetContainsData(_TmpModule) ? (TypedDataSets.dsModule) _TmpModule.Copy() : null;
			_fileDataAndID.proc = DataSetContainsData(_TmpProc) ? (TypedDataSets.dsProc) _TmpProc.Copy() : null;
			_fileDataAndID.CustIn = DataSetContainsData(_TmpCustInt) ? (TypedDataSets.CustInt)_TmpCustInt.Copy() : null;
			if (_fileDataAndID.genaral != null && _fileDataAndID.genaral.FileInfo.Count > 0) {
				// fileID is set only when FileInfo has a row; otherwise it keeps its default.
				_fileDataAndID.fileID = (int)_TmpGeneral.FileInfo.Select()[0]["Identifier"];
			}
			_fileDataAndID.PenFTD = DataSetContainsData(_TmpPenFTD) ? (TypedDataSets.dsPenFTD)_TmpPenFTD.Copy() : null;
			_fileDataAndID.EstPayCorp = DataSetContainsData(_TmpPenEstPayCorp) ? (TypedDataSets.dsPenEstPayCorp)_TmpPenEstPayCorp.Copy() : null;
			_fileDataAndID.EstPayInd = DataSetContainsData(_TmpPenEstPayInd) ? (TypedDataSets.dsPenEstPayInd)_TmpPenEstPayInd.Copy() : null;
			_fileDataAndID.PenFTFP = DataSetContainsData(_TmpPenFTFP) ? (TypedDataSets.dsPenFTFP)_TmpPenFTFP.Copy() : null;
			_fileDataAndID.PenFraud = DataSetContainsData(_TmpPenFraud) ? (TypedDataSets.dsPenFraud)_TmpPenFraud.Copy() : null;
			_fileDataAndID.QuickCalc = DataSetContainsData(_TmpQuickCalc) ? (TypedDataSets.dsQuickCalc)_TmpQuickCalc.Copy() : null;
			_fileDataAndID.AcctAnal = DataSetContainsData(_TmpAcctAnal) ? (TypedDataSets.dsAcctAnal)_TmpAcctAnal.Copy() : null;
			_fileDataAndID.filePath = _FileName;
			return(_fileDataAndID);

		}
		/// <summary>
		/// Loads all tables of the DataSet from the .dmi file
		/// </summary>
		private int LoadDataSet(DataSet ds, string file) {
			// Every table defined in the typed DataSet is requested by name. The data layer code
			// is returned unchanged, and 0 means success.
			string[] tableAry = new string[ds.Tables.Count];
			int i = 0;

			foreach(DataTable tbl in ds.Tables) {
				tableAry[i++] = tbl.TableName;
			}

			return DataVdb.vdbDataLayer.LoadVDBtoDS(ds,file,tableAry);

		}


		/// <summary>
		/// Returns true as soon as any table has a row. A DataSet with no tables returns false.
		/// </summary>
		private bool DataSetContainsData(DataSet ds) {
			bool returnVal = false;
			foreach (DataTable tbl in ds.Tables) {
				if ((tbl.Rows.Count > 0)) {
					returnVal = true;
					break;
				}
			}
		
			return returnVal;
		}
	
	}

}
