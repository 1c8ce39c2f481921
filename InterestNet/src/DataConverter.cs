/*
 * Upgrades a data file written by an earlier release so it matches the schema and values that the
 * running release expects. Callers hand in the file's datasets one at a time through LoadDataSet,
 * which keeps each one in its own field and points _dataSet at the newest typed one. ConvertData
 * then turns the file's release into one number and runs each step whose version threshold the
 * file falls below. Those steps change the file schema through DataVdb.vdbDataLayer, edit rows in
 * memory and save them back. Every branch except General reads the release from _TmpGeneral, so
 * the General dataset has to be loaded first; some branches also need the Module, CustInt or
 * "tempDS" datasets. UpdateFileVersion afterwards stamps the running release into FileInfo.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using InterestNetSingleton;

namespace InterestNet
{
	/// <summary>
	/// One instance serves a whole sequence of LoadDataSet and ConvertData calls for a single file
	/// path, and it keeps every dataset it was given until Dispose.
	/// </summary>
	public class DataConverter : IDisposable
	{
		private bool disposed = false;
		private string _filePath;
		/// <summary>
		/// Chooses which branch ConvertData runs. It is set by the most recent LoadDataSet call
		/// whose argument matched one of the typed datasets.
		/// </summary>
		private ConverDataSet _dataSet;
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
		/// <summary>
		/// Untyped dataset named "tempDS". The key-rebuild steps add a Counter column to its
		/// tables, write those tables back to the file and then merge them into the matching typed
		/// dataset, so it must be loaded before those steps run.
		/// </summary>
		private DataSet _tmpDS;
		private IntNetCtrls _IC;
		private IntNetAppObj _ind;
		/// <summary>
		/// Encoded as major*1000000 + minor*1000 + patch, so release 7.1.5 is held as 7001005 and
		/// can be compared with plain integer thresholds.
		/// </summary>
		private int _fileVersion;
		/// <summary>
		/// Same encoding as _fileVersion, but for the running assembly. Only the General branch of
		/// ConvertData fills it.
		/// </summary>
		private int _currentVersion;

		/// <summary>
		/// Loads nothing by itself; no conversion can run until LoadDataSet has supplied datasets.
		/// IC provides the main form that owns every message box shown here.
		/// </summary>
		public DataConverter(string filePath, IntNetCtrls IC)
		{
			this._filePath = filePath;
			this._ind = IntNetAppObj.Instance;
			this._IC = IC;
		}
		/// <summary>
		/// Stays 0 until ConvertData or UpdateFileVersion has parsed a release.
		/// </summary>
		public int FileVersion
		{
			get
			{
				return _fileVersion;
			}
		}
		/// <summary>
		/// Stays 0 unless the General branch of ConvertData has run.
		/// </summary>
		public int CurrentVersion
		{
			get
			{
				return _currentVersion;
			}
		}
		/// <summary>
		/// Can be called many times on one instance. Each call keeps the datasets from earlier
		/// calls in their fields and moves _dataSet only to the newest typed match. A null argument
		/// matches none of the checks and changes nothing. A dataset of an unlisted type leaves
		/// _dataSet as it was.
		/// </summary>
		public void LoadDataSet(DataSet dsDMI)
		{
			if (dsDMI is TypedDataSets.dsGeneral)
			{
				this._dataSet = ConverDataSet.General;
				this._TmpGeneral = (TypedDataSets.dsGeneral)dsDMI;
			}
			if (dsDMI is TypedDataSets.dsModule)
			{
				this._dataSet = ConverDataSet.Module;
				this._TmpModule = (TypedDataSets.dsModule)dsDMI;
			}
			if (dsDMI is TypedDataSets.dsPenEstPayCorp)
			{
				this._dataSet = ConverDataSet.PenEstPayCorp;
				this._TmpPenEstPayCorp = (TypedDataSets.dsPenEstPayCorp)dsDMI;
			}
			if (dsDMI is TypedDataSets.dsPenEstPayInd)
			{
				this._dataSet = ConverDataSet.PenEstPayInd;
				this._TmpPenEstPayInd = (TypedDataSets.dsPenEstPayInd)dsDMI;
			}
			if (dsDMI is TypedDataSets.dsPenFraud)
			{
				this._dataSet = ConverDataSet.PenFraud;
				this._TmpPenFraud = (TypedDataSets.dsPenFraud)dsDMI;
			}
			if (dsDMI is TypedDataSets.dsPenFTD)
			{
				this._dataSet = ConverDataSet.PenFTD;
				this._TmpPenFTD = (TypedDataSets.dsPenFTD)dsDMI;
			}
			if (dsDMI is TypedDataSets.dsPenFTFP)
			{
				this._dataSet = ConverDataSet.PenFTFP;
				this._TmpPenFTFP = (TypedDataSets.dsPenFTFP)dsDMI;
			}
			if (dsDMI is TypedDataSets.dsProc)
			{
				this._dataSet = ConverDataSet.Proc;
				this._TmpProc = (TypedDataSets.dsProc)dsDMI;
			}
			if (dsDMI is TypedDataSets.dsQuickCalc)
			{
				this._dataSet = ConverDataSet.QuickCalc;
				this._TmpQuickCalc = (TypedDataSets.dsQuickCalc)dsDMI;
			}
			if (dsDMI is TypedDataSets.CustInt)
			{
				this._dataSet = ConverDataSet.CustInt;
				this._TmpCustInt = (TypedDataSets.CustInt)dsDMI;
			}
			if (dsDMI is TypedDataSets.dsAcctAnal)
			{
				this._dataSet = ConverDataSet.AcctAnal;
				this._TmpAcctAnal = (TypedDataSets.dsAcctAnal)dsDMI;
			}
			// This name check is independent of the type checks above, so a single dataset could
			// both fill a typed field and become _tmpDS.
			if (dsDMI != null && dsDMI.DataSetName == "tempDS")
			{
				_tmpDS = dsDMI;
			}
		}
        #region IDisposable Members

        /// <summary>
        /// Disposes the typed datasets handed in through LoadDataSet, so callers must not use those
        /// datasets afterwards. Once the disposed flag is set, repeated calls do nothing.
        /// </summary>
        public void Dispose()
		{
			Dispose(true);
			// After an explicit Dispose the finalizer has nothing left to do, so finalization is
			// suppressed.
			GC.SuppressFinalize(this);
		}
		// The bulk of the clean-up code is implemented in Dispose(bool)
		private void Dispose(bool disposing)
		{
			// When disposing is false, as it is when called from the finalizer, the datasets are
			// left alone because they may already have been finalized; only the flag is set.
			if (!this.disposed)
			{
				if (disposing)
				{
					if (this._TmpGeneral != null)
					{
						this._TmpGeneral.Dispose();
					}
					if (this._TmpModule != null)
					{
						this._TmpModule.Dispose();
					}
					if (this._TmpPenEstPayCorp != null)
					{
						this._TmpPenEstPayCorp.Dispose();
					}
					if (this._TmpPenEstPayInd != null)
					{
						this._TmpPenEstPayInd.Dispose();
					}
					if (this._TmpPenFraud != null)
					{
						this._TmpPenFraud.Dispose();
					}
					if (this._TmpPenFTD != null)
					{
						this._TmpPenFTD.Dispose();
					}
					if (this._TmpPenFTFP != null)
					{
						this._TmpPenFTFP.Dispose();
					}
					if (this._TmpProc != null)
					{
						this._TmpProc.Dispose();
					}
					if (this._TmpQuickCalc != null)
					{
						this._TmpQuickCalc.Dispose();
					}
					if (this._TmpAcctAnal != null)
					{
						this._TmpAcctAnal.Dispose();
					}
					if (this._TmpCustInt != null)
					{
						this._TmpCustInt.Dispose();
					}
				}
				// Indicate that the instance has been disposed.
				this.disposed = true;
			}
		}
		// Use C# destructor syntax for finalization code.
		~DataConverter()
		{
			// Simply call Dispose(false).
			Dispose(false);
		}
		#endregion IDisposable Members

		#region Convert Data

		/// <summary>
		/// Runs the branch selected by _dataSet. Returns 0 on success, otherwise a negative code:
		/// -1 for a file from a later release, -2 for no FileInfo rows, -4 for a Module save, -5 or
		/// -6 for Proc saves, -7 for either estimated-payment branch, -8 for PenFTD, -9 for
		/// PenFTFP, and -10 for the PenFTFP suspension steps. A nonzero result from reloading a
		/// dataset is passed back unchanged. Every error path shows its message box before it
		/// returns.
		/// </summary>
		public int ConvertData()
		{

			if (_dataSet == ConverDataSet.General)
			{
				#region "General"
				// Becomes true only when the EasyInterestFile column was added; it controls
				// whether _TmpGeneral is reloaded.
				bool CheckPaidDTOK = false;
				string[] inputSplit = null;
				int v1;
				int v2;
				int v3;
				int vCurrent;
				int vFile;
				int iRC;

				// With no FileInfo rows there is no release to compare, so the file is rejected
				// with -2.
				if (_TmpGeneral.FileInfo.Count() > 0)
				{
					inputSplit = _ind.ExecutingAssemblyVersion.Split(new[] { '.' });
					v1 = Convert.ToInt32(inputSplit[0]);
					v2 = Convert.ToInt32(inputSplit[1]);
					v3 = Convert.ToInt32(inputSplit[2]);
					vCurrent = v1 * 1000000 + v2 * 1000 + v3; // ok for up to 999 releases, 999 patches/releases
					_currentVersion = vCurrent;

					// The converted release may have one to three parts. A missing minor or patch
					// part counts as 0, so "7" becomes 7000000 and "7.1" becomes 7001000.
					inputSplit = DataUtil.FIN48ConvertRelease(Convert.ToString(_TmpGeneral.FileInfo.Select("")[0]["nRelease"])).Split(new[] { '.' });
					v1 = Convert.ToInt32(inputSplit[0]);
					if (inputSplit.Length > 1)
					{
						v2 = Convert.ToInt32(inputSplit[1]);
					}
					else
					{
						v2 = 0;
					}
					if (inputSplit.Length > 2)
					{
						v3 = Convert.ToInt32(inputSplit[2]);
					}
					else
					{
						v3 = 0;
					}
					vFile = v1 * 1000000 + v2 * 1000 + v3; // ok for up to 999 releases, 999 patches/releases
					// Dividing both values by 1000 drops the patch, so only a newer major or minor
					// release blocks opening. File 7001009 against current 7001002 compares 7001
					// with 7001 and passes. File 7002000 compares 7002 with 7001 and returns -1.
					if (vFile / 1000 > vCurrent / 1000)
					{
						DMICustomMessageBox.DMIMessageBox.
							Show(this._IC.MainFrm, "The data file chosen to open was created/updated from a system with a later version than this system.  As a result, the modules may not be compatible with this system.  The system must be updated to the latest release before this file may be opened.", "Incompatible System Version", MessageBoxButtons.OK, MessageBoxIcon.Information);
						return -1;
					}
					// _fileVersion is stored only after the file has passed the compatibility
					// check.
					_fileVersion = vFile;
				}
				else
				{
					DMICustomMessageBox.DMIMessageBox.
                        Show(this._IC.MainFrm, "No valid data was found for import in the file: " + _filePath + ".", "Invalid File", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return -2;
				}
				// this block of code was used to update an file opened with a prior version that does not have the table field
				iRC = DataVdb.vdbDataLayer.AddFieldToTable(_filePath, "FileInfo", "EasyInterestFile", "I", "0", true);
				if (iRC == 0)
				{
					CheckPaidDTOK = true;
				}
				// _TmpGeneral is reloaded from the file only when the add succeeded, so that its
				// FileInfo table picks up the new column. If the add fails, the branch continues
				// without reloading and without an error code.
				if (CheckPaidDTOK)
				{
					iRC = LoadDataSet(_TmpGeneral, _filePath);
					if (iRC != 0)
					{
						return iRC;
                    }
				}
				#endregion
			}
			if (_dataSet == ConverDataSet.Module)
			{
				#region Module
				string[] inputSplit = null;
				int v1;
				int v2;
				int v3;
				int iRC;

				// Reads the release from _TmpGeneral, so the General dataset must be loaded before
				// this branch runs. FileInfo[0] throws if that table has no rows.
				inputSplit = DataUtil.FIN48ConvertRelease(_TmpGeneral.FileInfo[0].nRelease).Split(new[] { '.' });
				v1 = Convert.ToInt32(inputSplit[0]);
				if (inputSplit.Length > 1)
				{
					v2 = Convert.ToInt32(inputSplit[1]);
				}
				else
				{
					v2 = 0;
				}
				if (inputSplit.Length > 2)
				{
					v3 = Convert.ToInt32(inputSplit[2]);
				}
				else
				{
					v3 = 0;
				}
				_fileVersion = v1 * 1000000 + v2 * 1000 + v3; // ok for up to 999 releases, 999 patches/releases
				// For files below 6004000, every module is set to HotMeth 3, and only the Module
				// table is saved before the later steps change anything else.
				if (_fileVersion < 6004000)
				{
					bool hotMethChanged = false;
					foreach (TypedDataSets.dsModule.ModuleRow modRow in _TmpModule.Module)
					{
						if (modRow.HotMeth != 3)
						{
							modRow.HotMeth = 3;
							hotMethChanged = true;
						}
					}
					if (hotMethChanged)
					{
						// SaveDataChanges takes its datasets by ref, so the typed datasets are
						// passed through locals declared as DataSet.
						DataSet chds = _TmpModule;
						DataSet gds = _TmpGeneral;
						iRC = DataVdb.vdbDataLayer.SaveDataChanges(_filePath, ref chds, ref gds, "Module");
						if (iRC != 0)
						{
							DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,
							                       "Error updating file version earlier than 6.40 " + _filePath + ".", "Invalid File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return -4;
						}
					}
				}
				// For files below 7000001, an IntNo missing from both the application's JurInt
				// tables and the file's own CustInt tables is remapped inside the module's
				// jurisdiction. This step reads _TmpCustInt, so that dataset must already be
				// loaded. These edits have no save of their own; the combined save further down
				// writes them.
				if (_fileVersion < 7000001)
				{
					foreach (TypedDataSets.dsModule.ModuleRow modRow in _TmpModule.Module)
					{
						if (_ind.JurInt.DecIntTbls.FindByIntNo(modRow.IntNo) == null && _TmpCustInt.DecIntTbls.FindByIntNo(modRow.IntNo) == null)
						{
							// For example, JurCD 5 with IntNo 2 tries 5002 first and falls back to
							// 5001 if 5002 is not in JurInt.
							int jurIntNo = modRow.JurCD * 1000 + modRow.IntNo;
							if (_ind.JurInt.DecIntTbls.FindByIntNo(jurIntNo) == null)
							{
								modRow.IntNo = modRow.JurCD * 1000 + 1;
							}
							else
							{
								modRow.IntNo = jurIntNo;
							}
						}
						// TCList is cleared for every module whose JurCD is not 1.
						if (modRow.JurCD != 1 && modRow.TCList == 1)
						{
							modRow.TCList = 0;
						}
					}
				}
				// Runs for every file version. The interest table is looked up in JurInt first and
				// then in the application's CustInt, not the file's. GattOn is switched off when
				// that table's HdrGATT is empty, but only for JurCD 1. HotOn is switched off when
				// HdrLCU is empty. A module found in neither table keeps both flags.
				foreach (TypedDataSets.dsModule.ModuleRow modRow in _TmpModule.Module)
				{
					if (_ind.JurInt.DecIntTbls.FindByIntNo(modRow.IntNo) != null)
					{
						if (modRow.JurCD == 1 && _ind.JurInt.DecIntTbls.FindByIntNo(modRow.IntNo).HdrGATT.Length == 0 && modRow.GattOn == 1)
						{
							modRow.GattOn = 0;
						}
						if (_ind.JurInt.DecIntTbls.FindByIntNo(modRow.IntNo).HdrLCU.Length == 0 && modRow.HotOn == 1)
						{
							modRow.HotOn = 0;
						}
					}
					else if (_ind.CustInt.DecIntTbls.FindByIntNo(modRow.IntNo) != null)
					{
						if (modRow.JurCD == 1 && _ind.CustInt.DecIntTbls.FindByIntNo(modRow.IntNo).HdrGATT.Length == 0 && modRow.GattOn == 1)
						{
							modRow.GattOn = 0;
						}
						if (_ind.CustInt.DecIntTbls.FindByIntNo(modRow.IntNo).HdrLCU.Length == 0 && modRow.HotOn == 1)
						{
							modRow.HotOn = 0;
						}
					}
				}
				// Applies only when EasyInterestFile is 0, which includes files that have just
				// been given that column with its default value.
				if (_TmpGeneral.FileInfo[0].EasyInterestFile == 0)
				{
					foreach (TypedDataSets.dsModule.ModuleRow modRow in _TmpModule.Module)
					{
						int plainCount = 0;
						// Counts the module's transcript rows that still have ReduceGATT 0,
						// TranType 10 and SuspCD 0.
						foreach (DataRow dr in _TmpModule.Transcript.Select("ModNo=" + modRow.ModNo))
						{
							TypedDataSets.dsModule.TranscriptRow tranRow = (TypedDataSets.dsModule.TranscriptRow)dr;
							if (tranRow.ReduceGATT == 0 && tranRow.TranType == 10 && tranRow.SuspCD == 0)
							{
								plainCount++;
							}
						}
						// Rows are refreshed only when every transcript row of the module is in
						// that state. The length check keeps a module with no rows from passing as
						// 0 equals 0.
						if (_TmpModule.Transcript.Select("ModNo=" + modRow.ModNo).Length == plainCount)
						{
							if (_TmpModule.Transcript.Select("ModNo=" + modRow.ModNo).Length > 0)
							{
								foreach (DataRow dr in _TmpModule.Transcript.Select("ModNo=" + modRow.ModNo))
								{
									TypedDataSets.dsModule.TranscriptRow tranRow = (TypedDataSets.dsModule.TranscriptRow)dr;
									// Each row takes TranType, SuspCD and ReduceGATT from its
									// TranCode entry. A code that is not found leaves the row
									// unchanged.
									TypedDataSets.StaticINData.TranCodeRow codeRow = _ind.StaticINData.TranCode.FindByTranCD(tranRow.TranCD);
									if (codeRow != null)
									{
										tranRow.TranType = codeRow.TranType;
										tranRow.SuspCD = codeRow.SuspCD;
										tranRow.ReduceGATT = codeRow.GATTWD;
									}
									// If the module has GattOn 1 and GattMeth 1, a code whose
									// GATTWD is 1 or 3 and whose type is not 80 then sets the row
									// to TranType 12, overriding the type just copied.
									if (codeRow != null && modRow.GattOn == 1 && modRow.GattMeth == 1 && codeRow.TranType != 80)
									{
										if (codeRow.GATTWD == 1 || codeRow.GATTWD == 3)
										{
											tranRow.TranType = 12;
										}
									}
								}
							}
						}
					}
				}
				// Only files in the 7000000 to 7000003 range, as DataUtil.Between judges it, have
				// their TranType 10 rows rechecked against the type their TranCode gives.
				if (DataUtil.Between(_fileVersion, 7000000, 7000003))
				{
					foreach (DataRow dr in _TmpModule.Transcript.Select())
					{
						TypedDataSets.dsModule.TranscriptRow tranRow = (TypedDataSets.dsModule.TranscriptRow)dr;
						if (tranRow.TranCD != 0 && _ind.StaticINData.TranCode.FindByTranCD(tranRow.TranCD) != null)
						{
							int codeTranType = _ind.StaticINData.TranCode.FindByTranCD(tranRow.TranCD).TranType;
							int codeDBCR = _ind.StaticINData.TranCode.FindByTranCD(tranRow.TranCD).DBCR;
							// Reads the owning module's JurCD, which the DBCR 2 rule uses.
							int jurCD = _TmpModule.Module.FindByModNo(tranRow.ModNo).JurCD;
							if (tranRow.TranType == 10 && codeTranType != 10)
							{
								// The lists are tried in order, so type 66, which appears in both
								// of the first two lists, is handled by the first. For example, a
								// row of type 10 whose code has type 70 becomes type 70.
								if (DataUtil.InList(codeTranType, new int[] { 50, 64, 66, 70, 80 }))
								{
									if (_ind.StaticINData.TranCode.FindByTranCD(tranRow.TranCD).TranType != tranRow.TranType)
									{
										tranRow.TranType = codeTranType;
									}
								}
								else if (DataUtil.InList(codeTranType, new int[] { 60, 62, 66 }))
								{
									if (!DataUtil.InList(tranRow.TranType, new int[] { 60, 62, 66 }))
									{
										tranRow.TranType = codeTranType;
									}
								}
								else if (codeDBCR == 2)
								{
									if (jurCD == 46)
									{
										if (!DataUtil.InList(tranRow.TranType, new int[] { 10, 14, 30, 40 }))
										{
											tranRow.TranType = codeTranType;
										}
									}
									else if (!DataUtil.InList(tranRow.TranType, new int[] { 10, 30, 32, 40 }))
									{
										tranRow.TranType = codeTranType;
									}
								}
								else if (codeDBCR == 1 && !DataUtil.InList(tranRow.TranType, new int[] { 10, 12, 20, 22, 24, 26, 28, 30, 32, 40 }))
								{
									tranRow.TranType = codeTranType;
								}
							}
						}
					}
				}
				// One save covers every Module and Transcript edit still pending from the steps
				// above, including the IntNo, flag and TranType changes that have no save of their
				// own.
				if (_TmpModule.GetChanges() != null)
				{
					DataSet chds = _TmpModule;
					DataSet gds = _TmpGeneral;
					iRC = DataVdb.vdbDataLayer.SaveDataChanges(_filePath, ref chds, ref gds, "Module", "Transcript");
					if (iRC != 0)
					{
						DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,
						                       "Error Updating file version earlier than 6.40 " + _filePath + ".", "Invalid File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return -4;
					}
				}
				// For files below 7001005, penalties numbered 101001 and 101002 have RunToDT
				// raised to RetDueDT when RunToDT is earlier. A RunToDT that is already later is
				// kept.
				if (_fileVersion < 7001005)
				{
					bool runToChanged = false;
					foreach (TypedDataSets.dsModule.PenaltySummaryRow penRow in _TmpModule.PenaltySummary)
					{
						if (penRow.PenNo == 101001 || penRow.PenNo == 101002)
						{
							if (penRow.RunToDT < penRow.RetDueDT)
							{
								penRow.RunToDT = penRow.RetDueDT;
								runToChanged = true;
							}
						}
					}
					if (runToChanged)
					{
						DataSet chds = _TmpModule;
						DataSet gds = _TmpGeneral;
						iRC = DataVdb.vdbDataLayer.SaveDataChanges(_filePath, ref chds, ref gds, "PenaltySummary");
						if (iRC != 0)
						{
							DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,
							                       "Error updating RunToDate values for existing Estimated Payment penalties in file " + _filePath + ".", "Invalid File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return -4;
						}
					}
				}
				// For files below 7001007, a TranType 32 row with a negative TxnAMT becomes
				// TranType 10. Rows with zero or positive amounts are left as they are.
				if (_fileVersion < 7001007)
				{
					bool tranTypeChanged = false;
					foreach (TypedDataSets.dsModule.TranscriptRow tranRow in _TmpModule.Transcript)
					{
						if (tranRow.TranType == 32 && tranRow.TxnAMT < 0)
						{
							tranRow.TranType = 10;
							tranTypeChanged = true;
						}
					}
					if (tranTypeChanged)
					{
						DataSet chds = _TmpModule;
						DataSet gds = _TmpGeneral;
						iRC = DataVdb.vdbDataLayer.SaveDataChanges(_filePath, ref chds, ref gds, "Transcript");
						if (iRC != 0)
						{
							DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,
							                       "Error updating TranType values for TranType = 32 transactions in file " + _filePath + ".", "Invalid File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return -4;
						}
					}
				}
				#endregion Module
			}
            if (_dataSet == ConverDataSet.PenEstPayCorp)
            {

                #region PenEstPayCorp

				string[] inputSplit = null;
				int v1;
				int v2;
				int v3;
				int iRC;

				inputSplit = DataUtil.FIN48ConvertRelease(_TmpGeneral.FileInfo[0].nRelease).Split(new[] { '.' });
				v1 = Convert.ToInt32(inputSplit[0]);
				if (inputSplit.Length > 1)
				{
					v2 = Convert.ToInt32(inputSplit[1]);
				}
				else
				{
					v2 = 0;
				}
				if (inputSplit.Length > 2)
				{
					v3 = Convert.ToInt32(inputSplit[2]);
				}
				else
				{
					v3 = 0;
				}
				_fileVersion = v1 * 1000000 + v2 * 1000 + v3; // ok for up to 999 releases, 999 patches/releases
				// For files below 7000001, when CheckIndex returns 1 for StartDT, the table's key
				// is rebuilt. The old Primary Key is dropped, a Counter column is added in the
				// file and in _tmpDS, rows are numbered per module and written back, and (ModNo,
				// Counter) becomes the new key.
				if (_fileVersion < 7000001)
				{
					int iStep = 0;
					if (iStep == 0 || iStep == 1)
					{
						iRC = DataVdb.vdbDataLayer.CheckIndex(_filePath, "PenEstCorpDisRelief", "StartDT", true);
						if (iRC == 1)
						{
							iStep = DataVdb.vdbDataLayer.RemoveKeyFromTable(_filePath, "PenEstCorpDisRelief", "Primary Key", true);
							iStep = DataVdb.vdbDataLayer.AddFieldToTable(_filePath, "PenEstCorpDisRelief", "Counter", "I", "0", true);
							int currMod = 0;
							int incNum = 0;
							// The column must also exist in memory before the numbering loop can
							// fill it.
							_tmpDS.Tables["PenEstCorpDisRelief"].Columns.Add("Counter", typeof(int));
							// Rows sorted by ModNo are numbered from 1 within each module. Two
							// rows of module 3 and one row of module 4 get 1, 2 and 1, so (ModNo,
							// Counter) is unique before the key is added.
							foreach (DataRow dr in _tmpDS.Tables["PenEstCorpDisRelief"].Select("", "ModNo"))
							{
								if (currMod != (int)dr["ModNo"])
								{
									incNum = 1;
									currMod = (int)dr["ModNo"];
								}
								dr["Counter"] = incNum;
								incNum++;
							}
							// OverWriteTables runs only when numbering changed something, but the
							// new key is added in either case.
							if (_tmpDS.GetChanges() != null)
							{
								DataSet chds = _tmpDS;
								DataSet gds = _TmpGeneral;
								iStep = DataVdb.vdbDataLayer.OverWriteTables(_filePath, ref chds, ref gds, "PenEstCorpDisRelief");
								if (iStep != 0)
								{
									DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,
									                       "Error updating PenEstCorpDisRelief new index " + _filePath + ".", "Invalid File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
									return -7;
								}
							}
							// AddPKtoTable executes whatever statement it is given; here that
							// statement creates the two-column key.
							string sqlStatment = "ALTER TABLE [PenEstCorpDisRelief] ADD CONSTRAINT [Primary Key] PRIMARY KEY ([ModNo],[Counter])";
							iStep = DataVdb.vdbDataLayer.AddPKtoTable(_filePath, sqlStatment, true);
							if (iStep != 0)
							{
								DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,
								                       "Error updating PenEstCorpDisRelief new index " + _filePath + ".", "Invalid File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
								return -7;
							}
						}
					}
					// The table is merged into _TmpPenEstPayCorp even when CheckIndex did not
					// return 1.
					_TmpPenEstPayCorp.Merge(_tmpDS);
				}
				// For files below 7001000, the ExpectedEarlyTerm column is added. On success every
				// table of _TmpPenEstPayCorp is reloaded so the dataset carries the column. A
				// failed add skips the reload without returning an error code.
				if (_fileVersion < 7001000)
				{
					bool CheckIsOkay = false;
					iRC = DataVdb.vdbDataLayer.AddFieldToTable(_filePath, "PenEstCorpCalc", "ExpectedEarlyTerm", "I", "0", true);
					if (iRC == 0)
					{
						CheckIsOkay = true;
					}
					if (CheckIsOkay)
					{
						iRC = LoadDataSet(_TmpPenEstPayCorp, _filePath);
						if (iRC != 0)
						{
							return iRC;
						}
					}
				}
				#endregion PenEstPayCorp
			}
			if (_dataSet == ConverDataSet.PenEstPayInd)
			{
				#region PenEstPayInd
				string[] inputSplit = null;
				int v1;
				int v2;
				int v3;
				int iRC;

				inputSplit = DataUtil.FIN48ConvertRelease(_TmpGeneral.FileInfo[0].nRelease).Split(new[] { '.' });
				v1 = Convert.ToInt32(inputSplit[0]);
				if (inputSplit.Length > 1)
				{
					v2 = Convert.ToInt32(inputSplit[1]);
				}
				else
				{
					v2 = 0;
				}
				if (inputSplit.Length > 2)
				{
					v3 = Convert.ToInt32(inputSplit[2]);
				}
				else
				{
					v3 = 0;
				}
				_fileVersion = v1 * 1000000 + v2 * 1000 + v3; // ok for up to 999 releases, 999 patches/releases
				// Uses the same key rebuild as the corporate branch, except that numbering within
				// each module follows StartDT order, so the earliest start date gets Counter 1.
				if (_fileVersion < 7000001)
				{
					int iStep = 0;
					if (iStep == 0 || iStep == 1)
					{
						iRC = DataVdb.vdbDataLayer.CheckIndex(_filePath, "PenEstIndDisRelief", "StartDT", true);
						if (iRC == 1)
						{
							iStep = DataVdb.vdbDataLayer.RemoveKeyFromTable(_filePath, "PenEstIndDisRelief", "Primary Key", true);
							iStep = DataVdb.vdbDataLayer.AddFieldToTable(_filePath, "PenEstIndDisRelief", "Counter", "I", "0", true);
							int currMod = 0;
							int incNum = 0;
							_tmpDS.Tables["PenEstIndDisRelief"].Columns.Add("Counter", typeof(int));
							foreach (DataRow dr in _tmpDS.Tables["PenEstIndDisRelief"].Select("", "ModNo,StartDT"))
							{
								if (currMod != (int)dr["ModNo"])
								{
									incNum = 1;
									currMod = (int)dr["ModNo"];
								}
								dr["Counter"] = incNum;
								incNum++;
							}
							if (_tmpDS.GetChanges() != null)
							{
								DataSet chds = _tmpDS;
								DataSet gds = _TmpGeneral;
								iStep = DataVdb.vdbDataLayer.OverWriteTables(_filePath, ref chds, ref gds, "PenEstIndDisRelief");
								if (iStep != 0)
								{
									DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,
									                       "Error updating PenEstIndDisRelief new index " + _filePath + ".", "Invalid File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
									return -7;
								}
							}
							string sqlStatment = "ALTER TABLE [PenEstIndDisRelief] ADD CONSTRAINT [Primary Key] PRIMARY KEY ([ModNo],[Counter])";
							iStep = DataVdb.vdbDataLayer.AddPKtoTable(_filePath, sqlStatment, true);
							if (iStep != 0)
							{
								DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,
								                       "Error updating PenEstIndDisRelief new index " + _filePath + ".", "Invalid File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
								return -7;
							}
						}
					}
					_TmpPenEstPayInd.Merge(_tmpDS);
				}
				// For files below 7002000, four QualBusIncDedP columns and OverrideFuel are added
				// to the file. The in-memory dataset is not reloaded, so the row edits below rely
				// on columns it already has.
				if (_fileVersion < 7002000)
				{
					iRC = DataVdb.vdbDataLayer.AddFieldToTable(_filePath, "PenEstIndSchedAI", "QualBusIncDedP1", "D", "0.00", true);
					iRC = DataVdb.vdbDataLayer.AddFieldToTable(_filePath, "PenEstIndSchedAI", "QualBusIncDedP2", "D", "0.00", true);
					iRC = DataVdb.vdbDataLayer.AddFieldToTable(_filePath, "PenEstIndSchedAI", "QualBusIncDedP3", "D", "0.00", true);
					iRC = DataVdb.vdbDataLayer.AddFieldToTable(_filePath, "PenEstIndSchedAI", "QualBusIncDedP4", "D", "0.00", true);
					iRC = DataVdb.vdbDataLayer.AddFieldToTable(_filePath, "PenEstIndCalc", "OverrideFuel", "I", "0", true);

					// A nonzero HealthCredit moves into OverFuelAMT and OverrideFuel is set. For
					// example, 250.00 becomes OverFuelAMT 250.00 with HealthCredit 0. The module's
					// PenEstIndFuel rows are deleted.
					foreach (DataRow dr in _TmpPenEstPayInd.PenEstIndCalc.Select("HealthCredit<>0"))
					{
						TypedDataSets.dsPenEstPayInd.PenEstIndCalcRow tmpR = (TypedDataSets.dsPenEstPayInd.PenEstIndCalcRow)dr;
						tmpR["OverFuelAMT"] = (double)tmpR["HealthCredit"];
						tmpR["HealthCredit"] = 0;
						tmpR["OverrideFuel"] = 1;
						foreach (DataRow rcr in _TmpPenEstPayInd.PenEstIndFuel.Select("ModNo=" + tmpR["ModNo"]))
						{
							TypedDataSets.dsPenEstPayInd.PenEstIndFuelRow fuel = (TypedDataSets.dsPenEstPayInd.PenEstIndFuelRow)rcr;
							fuel.Delete();
						}
					}
					// This pass has to come second. Rows just moved now have HealthCredit 0 and
					// match again, but their fuel rows were deleted and Select skips deleted rows,
					// so they keep OverrideFuel 1. Untouched rows that do have fuel rows get the
					// override cleared.
					foreach (DataRow dr in _TmpPenEstPayInd.PenEstIndCalc.Select("HealthCredit=0"))
					{
						TypedDataSets.dsPenEstPayInd.PenEstIndCalcRow tmpR = (TypedDataSets.dsPenEstPayInd.PenEstIndCalcRow)dr;
						if (_TmpPenEstPayInd.PenEstIndFuel.Select("ModNo=" + tmpR["ModNo"]).Length > 0)
						{
							tmpR["OverrideFuel"] = 0;
							tmpR["OverFuelAMT"] = 0.00;
						}
					}
					iRC = 0;
					// Both tables are saved together, so the fuel deletions and the calc edits
					// reach the file in one call.
					if (_TmpPenEstPayInd.GetChanges() != null)
					{
						DataSet chds = _TmpPenEstPayInd;
						DataSet gds = _TmpGeneral;
						iRC = DataVdb.vdbDataLayer.SaveDataChanges(_filePath, ref chds, ref gds, "PenEstIndCalc", "PenEstIndFuel");
						if (iRC != 0)
						{
							DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,
							                       "Error Updating PenEstIndCalc" + _filePath + ".", "Invalid File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return -7;
						}
					}

				}
				#endregion PenEstPayInd
			}
			if (_dataSet == ConverDataSet.PenFTD)
			{
				#region PenFTD
				string[] inputSplit = null;
				int v1;
				int v2;
				int v3;
				int iRC;

				inputSplit = DataUtil.FIN48ConvertRelease(_TmpGeneral.FileInfo[0].nRelease).Split(new[] { '.' });
				v1 = Convert.ToInt32(inputSplit[0]);
				if (inputSplit.Length > 1)
				{
					v2 = Convert.ToInt32(inputSplit[1]);
				}
				else
				{
					v2 = 0;
				}
				if (inputSplit.Length > 2)
				{
					v3 = Convert.ToInt32(inputSplit[2]);
				}
				else
				{
					v3 = 0;
				}
				_fileVersion = v1 * 1000000 + v2 * 1000 + v3; // ok for up to 999 releases, 999 patches/releases
				// Rebuilds the PenFTDNotice key in the same way, numbering within each ModNo,
				// PenNo and CalcNo group in NoticeDT order. The new key is those three columns
				// plus Counter, and failures return -8.
				if (_fileVersion < 7000001)
				{
					int iStep = 0;
					if (iStep == 0 || iStep == 1)
					{
						iRC = DataVdb.vdbDataLayer.CheckIndex(_filePath, "PenFTDNotice", "NoticeDT", true);
						if (iRC == 1)
						{
							iStep = DataVdb.vdbDataLayer.RemoveKeyFromTable(_filePath, "PenFTDNotice", "Primary Key", true);
							iStep = DataVdb.vdbDataLayer.AddFieldToTable(_filePath, "PenFTDNotice", "Counter", "I", "0", true);
							int currMod = 0;
							int currPen = 0;
							int currCalc = 0;
							int incNum = 0;
							_tmpDS.Tables["PenFTDNotice"].Columns.Add("Counter", typeof(int));
							foreach (DataRow dr in _tmpDS.Tables["PenFTDNotice"].Select("", "ModNo,PenNo,CalcNo,NoticeDT"))
							{
								// A change in any of the three columns restarts the count. Rows
								// keyed (1,1,1), (1,1,1) and (1,1,2) get 1, 2 and 1.
								if (currMod != (int)dr["ModNo"] || currPen != (int)dr["PenNo"] || currCalc != (int)dr["CalcNo"])
								{
									incNum = 1;
									currMod = (int)dr["ModNo"];
									currPen = (int)dr["PenNo"];
									currCalc = (int)dr["CalcNo"];
								}
								dr["Counter"] = incNum;
								incNum++;
							}
							if (_tmpDS.GetChanges() != null)
							{
								DataSet chds = _tmpDS;
								DataSet gds = _TmpGeneral;
								iStep = DataVdb.vdbDataLayer.OverWriteTables(_filePath, ref chds, ref gds, "PenFTDNotice");
								if (iStep != 0)
								{
									DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,
									                       "Error updating PenFTDNotice new index " + _filePath + ".", "Invalid File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
									return -8;
								}
							}
							string sqlStatment = "ALTER TABLE [PenFTDNotice] ADD CONSTRAINT [Primary Key] PRIMARY KEY ([ModNo],[PenNo],[CalcNo],[Counter])";
							iStep = DataVdb.vdbDataLayer.AddPKtoTable(_filePath, sqlStatment, true);
							if (iStep != 0)
							{
								DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,
								                       "Error updating PenFTDNotice new index " + _filePath + ".", "Invalid File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
								return -8;
							}
						}
					}
					// Merges the renumbered notices into _TmpPenFTD whether or not the key was
					// rebuilt.
					_TmpPenFTD.Merge(_tmpDS);
				}

				// For files below 7000002, adds UnrepTips to PenFTDFormDetail with default 0.
				if (_fileVersion < 7000002)
				{
					int iStep = 0;
					if (iStep == 0 || iStep == 1)
					{
						iStep = DataVdb.vdbDataLayer.AddFieldToTable(_filePath, "PenFTDFormDetail", "UnrepTips", "D", "0", true);
					}
				}

				// For files below 7001000, each change runs only while the previous one returned 0
				// or 1: first TxblWagTipAddMed, then Country. The Zip and State column changes run
				// only when the Country add returned exactly 0, and AddPKtoTable executes those
				// ALTER statements.
				if (_fileVersion < 7001000)
				{
					int iStep = 0;
					if (iStep == 0 || iStep == 1)
					{
						iStep = DataVdb.vdbDataLayer.AddFieldToTable(_filePath, "PenFTDFormDetail", "TxblWagTipAddMed", "D", "0", true);
					}
					if (iStep == 0 || iStep == 1)
					{
						iStep = DataVdb.vdbDataLayer.AddFieldToTable(_filePath, "PenFTDFormGeneral", "Country", "C2", "", true);
					}
					if (iStep == 0)
					{
						string sqlStatment = "ALTER TABLE [PenFTDFormGeneral] ALTER COLUMN [Zip] varChar(25) NOT NULL ENCRYPTED;";
						iRC = DataVdb.vdbDataLayer.AddPKtoTable(_filePath, sqlStatment, true);
						sqlStatment = "ALTER TABLE [PenFTDFormGeneral] ALTER COLUMN [State] varChar(15) NOT NULL ENCRYPTED;";
						iRC = DataVdb.vdbDataLayer.AddPKtoTable(_filePath, sqlStatment, true);
					}
				}
				#endregion PenFTD
			}
			if (_dataSet == ConverDataSet.PenFTFP)
			{
				#region PenFTFP
				string[] inputSplit = null;
				int v1;
				int v2;
				int v3;
				int iRC;

				inputSplit = DataUtil.FIN48ConvertRelease(_TmpGeneral.FileInfo[0].nRelease).Split(new[] { '.' });
				v1 = Convert.ToInt32(inputSplit[0]);
				if (inputSplit.Length > 1)
				{
					v2 = Convert.ToInt32(inputSplit[1]);
				}
				else
				{
					v2 = 0;
				}
				if (inputSplit.Length > 2)
				{
					v3 = Convert.ToInt32(inputSplit[2]);
				}
				else
				{
					v3 = 0;
				}
				_fileVersion = v1 * 1000000 + v2 * 1000 + v3; // ok for up to 999 releases, 999 patches/releases
				// Rebuilds the keys of three tables together. PenFTFPNotice is numbered in
				// AssessDT order, and PenFTFPInstall and PenFTFPBankrupt in BegDT order, each
				// within ModNo, PenNo and CalcNo. The CheckIndex test looks only at the notice
				// table's AssessDT.
				if (_fileVersion < 7000001)
				{
					int iStep = 0;
					if (iStep == 0 || iStep == 1)
					{
						iRC = DataVdb.vdbDataLayer.CheckIndex(_filePath, "PenFTFPNotice", "AssessDT", true);
						if (iRC == 1)
						{
							iStep = DataVdb.vdbDataLayer.RemoveKeyFromTable(_filePath, "PenFTFPNotice", "Primary Key", true);
							iStep = DataVdb.vdbDataLayer.AddFieldToTable(_filePath, "PenFTFPNotice", "Counter", "I", "0", true);
							iStep = DataVdb.vdbDataLayer.RemoveKeyFromTable(_filePath, "PenFTFPInstall", "Primary Key", true);
							iStep = DataVdb.vdbDataLayer.AddFieldToTable(_filePath, "PenFTFPInstall", "Counter", "I", "0", true);
							iStep = DataVdb.vdbDataLayer.RemoveKeyFromTable(_filePath, "PenFTFPBankrupt", "Primary Key", true);
							iStep = DataVdb.vdbDataLayer.AddFieldToTable(_filePath, "PenFTFPBankrupt", "Counter", "I", "0", true);
							int currMod = 0;
							int currPen = 0;
							int currCalc = 0;
							int incNum = 0;
							_tmpDS.Tables["PenFTFPNotice"].Columns.Add("Counter", typeof(int));
							foreach (DataRow dr in _tmpDS.Tables["PenFTFPNotice"].Select("", "ModNo,PenNo,CalcNo,AssessDT"))
							{
								if (currMod != (int)dr["ModNo"] || currPen != (int)dr["PenNo"] || currCalc != (int)dr["CalcNo"])
								{
									incNum = 1;
									currMod = (int)dr["ModNo"];
									currPen = (int)dr["PenNo"];
									currCalc = (int)dr["CalcNo"];
								}
								dr["Counter"] = incNum;
								incNum++;
							}
							// The group trackers are reset between tables. Otherwise, if the next
							// table's first group matched the previous table's last group,
							// numbering would continue instead of starting at 1.
							currMod = 0;
							currPen = 0;
							currCalc = 0;
							incNum = 0;
							_tmpDS.Tables["PenFTFPInstall"].Columns.Add("Counter", typeof(int));
							foreach (DataRow dr in _tmpDS.Tables["PenFTFPInstall"].Select("", "ModNo,PenNo,CalcNo,BegDT"))
							{
								if (currMod != (int)dr["ModNo"] || currPen != (int)dr["PenNo"] || currCalc != (int)dr["CalcNo"])
								{
									incNum = 1;
									currMod = (int)dr["ModNo"];
									currPen = (int)dr["PenNo"];
									currCalc = (int)dr["CalcNo"];
								}
								dr["Counter"] = incNum;
								incNum++;
							}
							currMod = 0;
							currPen = 0;
							currCalc = 0;
							incNum = 0;
							_tmpDS.Tables["PenFTFPBankrupt"].Columns.Add("Counter", typeof(int));
							foreach (DataRow dr in _tmpDS.Tables["PenFTFPBankrupt"].Select("", "ModNo,PenNo,CalcNo,BegDT"))
							{
								if (currMod != (int)dr["ModNo"] || currPen != (int)dr["PenNo"] || currCalc != (int)dr["CalcNo"])
								{
									incNum = 1;
									currMod = (int)dr["ModNo"];
									currPen = (int)dr["PenNo"];
									currCalc = (int)dr["CalcNo"];
								}
								dr["Counter"] = incNum;
								incNum++;
							}
							if (_tmpDS.GetChanges() != null)
							{
								DataSet chds = _tmpDS;
								// This overload takes no general dataset and writes all three
								// tables in one call. Failures return -9.
								iStep = DataVdb.vdbDataLayer.OverWriteTables(_filePath, ref chds, "PenFTFPNotice", "PenFTFPInstall", "PenFTFPBankrupt");
								if (iStep != 0)
								{
									DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,
									                       "Error updating PenFTDNotice new index " + _filePath + ".", "Invalid File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
									return -9;
								}
							}
							string sqlStatment = "ALTER TABLE [PenFTFPNotice] ADD CONSTRAINT [Primary Key] PRIMARY KEY ([ModNo],[PenNo],[CalcNo],[Counter])";
							iStep = DataVdb.vdbDataLayer.AddPKtoTable(_filePath, sqlStatment, true);
							if (iStep != 0)
							{
								DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,
								                       "Error updating PenFTFPNotice new index " + _filePath + ".", "Invalid File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
								return -9;
							}
							sqlStatment = "ALTER TABLE [PenFTFPInstall] ADD CONSTRAINT [Primary Key] PRIMARY KEY ([ModNo],[PenNo],[CalcNo],[Counter])";
							iStep = DataVdb.vdbDataLayer.AddPKtoTable(_filePath, sqlStatment, true);
							if (iStep != 0)
							{
								DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,
								                       "Error updating PenFTFPInstall new index " + _filePath + ".", "Invalid File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
								return -9;
							}
							sqlStatment = "ALTER TABLE [PenFTFPBankrupt] ADD CONSTRAINT [Primary Key] PRIMARY KEY ([ModNo],[PenNo],[CalcNo],[Counter])";
							iStep = DataVdb.vdbDataLayer.AddPKtoTable(_filePath, sqlStatment, true);
							if (iStep != 0)
							{
								DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,
								                       "Error updating PenFTFPBankrupt new index " + _filePath + ".", "Invalid File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
								return -9;
							}
						}
					}
					// The renumbered tables are merged into _TmpPenFTFP.
					_TmpPenFTFP.Merge(_tmpDS);
				}
				// For files below 7001003, when CheckTableExists on PenFTFPCalc returns nonzero,
				// three steps run. The PenFTFPSuspensions table is created with a five-column key,
				// it is registered in TblInfo with UpdateCnt 1, and PenSusp is added to
				// PenFTFPCalc. Each step accepts 0 or 1 as success. Any other result returns -10
				// before the next step.
				if (_fileVersion < 7001003)
				{
					if (DataVdb.vdbDataLayer.CheckTableExists(_filePath, "PenFTFPCalc", true) != 0)
					{
						int iStep = 0;
						if (iStep == 0 || iStep == 1)
						{

							String sql = " CREATE TABLE [PenFTFPSuspensions]\r\n\t\t\t\t                            (\r\n\t\t\t\t                            [ModNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t                            [PenNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t                            [CalcNo] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n                                            [SusType] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t                            [BegDT] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n\t\t\t\t                            [EndDT] INT NOT NULL ENCRYPTED DEFAULT '0',\r\n                                            [Counter] INT NOT NULL ENCRYPTED DEFAULT '0'\r\n\t\t\t\t                            );\r\n\r\n\t\t\t\t                            ALTER TABLE [PenFTFPSuspensions]\r\n\t\t\t\t                            ADD\r\n\t\t\t\t                            CONSTRAINT [Primary Key] PRIMARY KEY ([ModNo] ,[PenNo] ,[CalcNo],[SusType] ,[Counter]);";
							iStep = DataVdb.vdbDataLayer.AddTableToDB(_filePath, "PenFTFPSuspensions", sql, true);
							if (iStep != 0 && iStep != 1)
							{
								DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,
								                       "Error adding PenFTFPSuspensions " + _filePath + ".", "Invalid File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
								return -10;
							}
							if (iStep == 0 || iStep == 1)
							{
								string[] tStr = { "PenFTFPSuspensions" }; string[,] tCol;
								tCol = new string[1, 2] { { "TblName", "S" } };
								sql = "INSERT INTO TblInfo (TblName, UpdateCnt) VALUES('PenFTFPSuspensions', 1)";
								iStep = DataVdb.vdbDataLayer.AddRowToDB(_filePath, sql, true, tStr, tCol, "TblInfo");
							}
							if (iStep != 0 && iStep != 1)
							{
								DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,
								                       "Error updating TbleInfo " + _filePath + ".", "Invalid File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
								return -10;
							}
							if (iStep == 0 || iStep == 1)
							{
								iStep = DataVdb.vdbDataLayer.AddFieldToTable(_filePath, "PenFTFPCalc", "PenSusp", "I", "0", true);
							}
							if (iStep != 0 && iStep != 1)
							{
								DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,
								                       "Error adding column to PenFTFPCalc " + _filePath + ".", "Invalid File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
								return -10;
							}
						}
					}
				}
				#endregion PenFTFP
			}
			if (_dataSet == ConverDataSet.Proc)
			{
				#region Proc

				string[] inputSplit = null;
				int v1;
				int v2;
				int v3;
				int iRC;

				inputSplit = DataUtil.FIN48ConvertRelease(_TmpGeneral.FileInfo[0].nRelease).Split(new[] { '.' });
				v1 = Convert.ToInt32(inputSplit[0]);
				if (inputSplit.Length > 1)
				{
					v2 = Convert.ToInt32(inputSplit[1]);
				}
				else
				{
					v2 = 0;
				}
				if (inputSplit.Length > 2)
				{
					v3 = Convert.ToInt32(inputSplit[2]);
				}
				else
				{
					v3 = 0;
				}
				_fileVersion = v1 * 1000000 + v2 * 1000 + v3; // ok for up to 999 releases, 999 patches/releases
				// For files below 6006002, ValCD 4006 values move from TINVal to ModVal. Each
				// TINVal row is copied to every module in _TmpModule with the same IDNo that has
				// no 4006 value yet. The TINVal row is then deleted even when no module matched.
				// This step needs the Module dataset to be loaded.
				if (_fileVersion < 6006002)
				{
					//Loop through TINVAL
					foreach (DataRow dr in _TmpProc.TINVal.Select("ValCD = 4006"))
					{
						TypedDataSets.dsProc.TINValRow dTinR = (TypedDataSets.dsProc.TINValRow)dr;
						// harvey collects the ModNo of each module whose IDNo matches the TINVal
						// row.
						List<int> harvey = new List<int>();
						//Retrieve all modules for each TP
						foreach (DataRow dr2 in _TmpModule.Module.Select("IDNo='" + dTinR.IDNo + "'"))
						{
							TypedDataSets.dsModule.ModuleRow mr = (TypedDataSets.dsModule.ModuleRow)dr2;
							harvey.Add(mr.ModNo);
						}
						//Create each trans in ModVal (if not already there)
						if (harvey.Count > 0)
						{
							foreach (int modNo in harvey)
							{
								// The existing-row check means a rerun adds no duplicate ModVal
								// rows.
								if (_TmpProc.ModVal.Select("ModNo=" + modNo + " and ValCD = 4006").Length == 0)
								{
									TypedDataSets.dsProc.ModValRow mr = _TmpProc.ModVal.NewModValRow();
									mr.ModNo = modNo;
									mr.ValCD = dTinR.ValCD;
									mr.sValue = dTinR.sValue;
									_TmpProc.ModVal.AddModValRow(mr);
								}
							}
						}
						//Clean up TINVal by deleting all rows wih ValCD=4006
						dTinR.Delete();
					}
					if (_TmpProc.GetChanges() != null)
					{
						DataSet chds = _TmpProc;
						DataSet gds = _TmpGeneral;
						iRC = DataVdb.vdbDataLayer.SaveDataChanges(_filePath, ref chds, ref gds, "ModVal", "TINVal");
						if (iRC != 0)
						{
							DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,
							                       "Error updating file version earlier than 6.62 " + _filePath + ".", "Invalid File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return -5;
						}
					}
				}
				// For files below 6006004, each added, non-excluded transcript row meets three
				// conditions to take part: it has no TranVal rows, and its TranCD lies outside 50
				// to 69. Such a row borrows the values of an earlier excluded row. The same
				// module's non-added rows are searched from the nearest lower RefNo backwards.
				if (_fileVersion < 6006004)
				{
					foreach (DataRow dr in _TmpModule.Transcript.Select("Added = 1 and Excluded = 0", "ModNo,RefNo"))
					{
						TypedDataSets.dsModule.TranscriptRow dMod = (TypedDataSets.dsModule.TranscriptRow)dr;
						if (_TmpProc.TranVal.Select("ModNo=" + dMod.ModNo + " and TxnNo=" + dMod.TxnNo).Length == 0)
						{
							if (!DataUtil.Between(dMod.TranCD, 50, 69))
							{
								int phoebe = 0;
								bool betty = false;
								//Found 105 so backtrace looking for match
								foreach (DataRow dr2 in _TmpModule.Transcript.Select("ModNo=" + dMod.ModNo + " and Added=0 and RefNo < " + dMod.RefNo, "RefNo desc"))
								{
									TypedDataSets.dsModule.TranscriptRow mod2 = (TypedDataSets.dsModule.TranscriptRow)dr2;
									//test to see if they match where tc = 1st and tc2 = 2nd
									bool tcMatch = TestTCs(mod2.TranCD, dMod.TranCD, mod2.TxnAMT, dMod.TxnAMT);
									// The search stops at the first earlier row that matches by
									// TestTCs and is excluded with ExcludeCD 105. That row's TxnNo
									// is used only if it has TranVal rows; otherwise nothing is
									// copied. Rows that match the codes but fail the exclusion
									// test are skipped.
									if (tcMatch && mod2.Excluded == 1 && mod2.ExcludeCD == 105)
									{
										if (_TmpProc.TranVal.Select("ModNo=" + mod2.ModNo + " and TxnNo=" + mod2.TxnNo).Length > 0)
										{
											phoebe = mod2.TxnNo;
											betty = true;
										}
										break;
									}
								}
								// Copies every TranVal, Abstract, Liability, Ret11Abstract and
								// StateRed row of TxnNo phoebe onto the added row's TxnNo, with
								// all other values unchanged. Each Select returns an array first,
								// so rows added during a loop are not visited by it.
								if (betty)
								{
									foreach (DataRow dr2 in _TmpProc.TranVal.Select("ModNo=" + dMod.ModNo + " and TxnNo=" + phoebe))
									{
										TypedDataSets.dsProc.TranValRow tr = (TypedDataSets.dsProc.TranValRow)dr2;
										_TmpProc.TranVal.AddTranValRow(tr.ModNo, dMod.TxnNo, tr.ValCD, tr.sValue, tr.OrigVal);
									}
									foreach (DataRow dr2 in _TmpProc.Abstract.Select("ModNo=" + dMod.ModNo + " and TxnNo=" + phoebe))
									{
										TypedDataSets.dsProc.AbstractRow tr = (TypedDataSets.dsProc.AbstractRow)dr2;
										_TmpProc.Abstract.AddAbstractRow(tr.ModNo, dMod.TxnNo, tr.AbstNo, tr.AbstAMT, tr.AbstCounter);
									}
									foreach (DataRow dr2 in _TmpProc.Liability.Select("ModNo=" + dMod.ModNo + " and TxnNo=" + phoebe))
									{
										TypedDataSets.dsProc.LiabilityRow tr = (TypedDataSets.dsProc.LiabilityRow)dr2;
										_TmpProc.Liability.AddLiabilityRow(tr.ModNo, dMod.TxnNo, tr.LiabCNT, tr.LiabDT, tr.LiabAMT);
									}
									foreach (DataRow dr2 in _TmpProc.Ret11Abstract.Select("ModNo=" + dMod.ModNo + " and TxnNo=" + phoebe))
									{
										TypedDataSets.dsProc.Ret11AbstractRow tr = (TypedDataSets.dsProc.Ret11AbstractRow)dr2;
										_TmpProc.Ret11Abstract.AddRet11AbstractRow(tr.ModNo, dMod.TxnNo, tr.IRSNo, tr.NumLoc, tr.IRSAMT, tr.TxnCounter);
									}
									foreach (DataRow dr2 in _TmpProc.StateRed.Select("ModNo=" + dMod.ModNo + " and TxnNo=" + phoebe))
									{
										TypedDataSets.dsProc.StateRedRow tr = (TypedDataSets.dsProc.StateRedRow)dr2;
										_TmpProc.StateRed.AddStateRedRow(tr.ModNo, dMod.TxnNo, tr.StateCD, tr.CredRedAMT, tr.PrimSecCD, tr.TxnCounter);
									}
								}
							}
						}
					}
					// A failure saving these five tables returns -6.
					if (_TmpProc.GetChanges() != null)
					{
						DataSet chds = _TmpProc;
						DataSet gds = _TmpGeneral;
						iRC = DataVdb.vdbDataLayer.SaveDataChanges(_filePath, ref chds, ref gds, "Abstract", "TranVal", "Liability", "Ret11Abstract", "StateRed");
						if (iRC != 0)
						{
							DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,
							                       "Error updating file version earlier than 6.64 " + _filePath + ".", "Invalid File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							return -6;
						}
					}
                    #region 7.1 version update
                    // Files below 6006004 also delete TranVal rows with ValCD 5113 here and save
                    // ModVal, TINVal and TranVal.
                    if (_fileVersion < 7001000)
                    {
                        foreach (DataRow dr in _TmpProc.TranVal.Select("ValCD = 5113"))
                        {
                            TypedDataSets.dsProc.TranValRow tr = (TypedDataSets.dsProc.TranValRow)dr;
                            tr.Delete();
                        }
                        if (_TmpProc.GetChanges() != null)
                        {
                            DataSet chds = _TmpProc;
                            DataSet gds = _TmpGeneral;
                            iRC = DataVdb.vdbDataLayer.SaveDataChanges(_filePath, ref chds, ref gds, "ModVal", "TINVal", "TranVal");
                            if (iRC != 0)
                            {
                                DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,
                                                       "Error updating file version earlier than 6.62 " + _filePath + ".", "Invalid File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                return -5;
                            }
                        }
                    }
                    #endregion
                }
                // Runs for every file below 7001000, including files that already went through the
                // same deletion above. Rows deleted there are no longer returned by Select.
                if (_fileVersion < 7001000)
                {
                    foreach (DataRow dr in _TmpProc.TranVal.Select("ValCD = 5113"))
                    {
                        TypedDataSets.dsProc.TranValRow tr = (TypedDataSets.dsProc.TranValRow)dr;
                        tr.Delete();
                    }
                    if (_TmpProc.GetChanges() != null)
                    {
                        DataSet chds = _TmpProc;
                        DataSet gds = _TmpGeneral;
                        iRC = DataVdb.vdbDataLayer.SaveDataChanges(_filePath, ref chds, ref gds, "ModVal", "TINVal", "TranVal");
                        if (iRC != 0)
                        {
                            DMICustomMessageBox.DMIMessageBox.Show(this._IC.MainFrm,
                                                   "Error updating file version earlier than 7.1 " + _filePath + ".", "Invalid File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return -5;
                        }
                    }
                }
                #endregion Proc
            }
            // Reached when the selected branch finished, or when _dataSet matched none of the
            // branches. PenFraud, QuickCalc, CustInt and AcctAnal have no steps here.
            return 0;
		}

		#endregion Convert Data

		/// <summary>
		/// Stamps the running release into FileInfo and saves FileInfo back to the file. This
		/// happens when the file's release is older, or when its raw nRelease has three or more dot
		/// parts. Errors show a message but nothing is returned, and _fileVersion is refreshed as a
		/// side effect. temp, v1 and v2 hold major, minor and patch; v3 ends up holding the encoded
		/// current version.
		/// </summary>
		public void UpdateFileVersion(DataSet dsGen)
		{
			int v1 = 0;
			int v2 = 0;
			int v3 = 0;
            int temp;

            var inputSplit = DataUtil.FIN48ConvertRelease(dsGen.Tables["FileInfo"].Rows[0]["nRelease"].ToString()).Split(new[] { '.' });
			temp = Convert.ToInt32(inputSplit[0]);
			if (inputSplit.Length > 1)
			{
                v1 = Convert.ToInt32(inputSplit[1]);
			}
			else
			{
				v1 = 0;
			}
			if (inputSplit.Length > 2)
			{
                v2 = Convert.ToInt32(inputSplit[2]);
			}
			else
			{
				v2 = 0;
			}
			_fileVersion = temp * 1000000 + v1 * 1000 + v2; // ok for up to 999 releases, 999 patches/releases
            inputSplit = InterestNetSingleton.IntNetAppObj.Instance.ExecutingAssemblyVersion.Split(new[] { '.' });
            temp = Convert.ToInt32(inputSplit[0]);
            v1 = Convert.ToInt32(inputSplit[1]);
            v2 = Convert.ToInt32(inputSplit[2]);
            v3 = temp * 1000000 + v1 * 1000 + v2; // ok for up to 999 releases, 999 patches/releases
            // This split uses the raw stored text, not the FIN48ConvertRelease result. So "7.1.5"
            // sets releasePatchCheck while "7.1" does not.
            var inputSplit2 = dsGen.Tables["FileInfo"].Rows[0]["nRelease"].ToString().Split(new[] { '.' });
            var releasePatchCheck = inputSplit2.Count() > 2;


            // Unlike the check in ConvertData, this compares the full value including the patch.
            // File 7001002 against current 7001005 triggers the update.
            if ((_fileVersion < v3) || releasePatchCheck)
			{
                // The new value comes from FIN48ReleasePatch of the assembly version. dsGen is
                // passed as both the changed dataset and the general dataset.
                dsGen.Tables["FileInfo"].Rows[0]["nRelease"] = DataUtil.FIN48ReleasePatch(InterestNetSingleton.IntNetAppObj.Instance.ExecutingAssemblyVersion);
                int iRC = DataVdb.vdbDataLayer.SaveDataChanges(_filePath, ref dsGen, ref dsGen, "FileInfo");
				if (iRC != 0)
				{
					DMICustomMessageBox.DMIMessageBox.
                        Show(this._IC.MainFrm, "Error updating file release version. " + _filePath + ".", "Invalid File", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}


		}
		/// <summary>
		/// Decides whether an earlier code currTC and a later added code addTC belong to the same
		/// group. The first group is one-sided: 846 followed by 1003 matches, but 1003 followed by
		/// 846 does not unless the codes are equal. Ranges are judged by DataUtil.Between. The 700
		/// to 768 and 820 to 836 ranges match only when addAmt is above zero.
		/// </summary>
		private bool TestTCs(int currTC, int addTC, double curAmt, double addAmt)
		{
			bool blnretval = false;
			//test to see if they match where tc = 1st and tc2 = 2nd
			if (this.InList(currTC, new int[] { 840, 846, 849 }) && this.InList(addTC, new int[] { 840, 846, 849, 1003, 1004 }))
			{
				return true;
			}
			if (DataUtil.Between(currTC, 209, 309) && DataUtil.Between(addTC, 209, 309))
			{
				return true;
			}
			if (this.InList(currTC, new int[] { 160, 163, 166, 170, 176, 180, 186, 200, 234, 238, 240, 243, 246, 270, 276, 280, 286, 310, 320, 350 }) && this.InList(addTC, new int[] { 160, 163, 166, 170, 176, 180, 186, 200, 234, 238, 240, 243, 246, 270, 276, 280, 286, 310, 320, 350 }))
			{
				return true;
			}
			if (this.InList(currTC, new int[] { 610, 611, 620, 621, 630, 632, 640, 641, 650, 651, 660, 661, 670, 671, 680, 681, 690, 691 }) && this.InList(addTC, new int[] { 610, 611, 620, 621, 630, 632, 640, 641, 650, 651, 660, 661, 670, 671, 680, 681, 690, 691 }))
			{
				return true;
			}
			if (DataUtil.Between(currTC, 700, 768) && DataUtil.Between(addTC, 700, 768) && addAmt > 0.00)
			{
				return true;
			}
			if (DataUtil.Between(currTC, 820, 836) && DataUtil.Between(addTC, 820, 836) && addAmt > 0.00)
			{
				return true;
			}
			if (currTC == addTC)
			{
				return true;
			}
			return blnretval;
		}
		/// <summary>
		/// A null list gives false instead of throwing.
		/// </summary>
		private bool InList(int item, int[] list)
		{
			bool bntretval = list != null && list.Contains(item);

			return bntretval;
		}
		/// <summary>
		/// Refills every table of ds from the file by name, in the dataset's table order, and
		/// returns the LoadVDBtoDS code. ConvertData calls it after adding a column so the
		/// in-memory tables match the file schema, and returns any nonzero code as its own result.
		/// </summary>
		private int LoadDataSet(DataSet ds, string file)
		{
			int iRC = 0;
			string[] sTables = new string[ds.Tables.Count];
			int x = 0;
			foreach (DataTable dt in ds.Tables)
			{
				sTables[x++] = dt.TableName;
			}
			iRC = DataVdb.vdbDataLayer.LoadVDBtoDS(ds, file, sTables);
			return iRC;
		}
	}
}
