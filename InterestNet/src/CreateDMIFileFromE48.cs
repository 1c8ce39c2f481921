/*
 * Sets up a new data file in two calls that must come in order. CreateFile draws an identifier,
 * adds FileNumbers and FileDefaults rows to the local store INLocalRW and saves it, then fills the
 * FileInfo and DBInfo rows of the general dataset. It also stores the constructor's path in
 * tempname, and SaveNewFile writes to that path. SaveNewFile creates the file with an entry for
 * each dataset that has rows, records the returned table info, opens a batch, saves each dataset
 * and closes the batch. Each stage adds its own negative offset to a failing code, and any
 * exception gives -9999.
 */
namespace InterestNet
{
    using DataVdb;
    using InterestNetSingleton;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Windows.Forms;
    using TypedDataSets;

    public class CreateDMIFileFromE48 : IDisposable
    {         
		private bool disposed = false;
		private string _filePath;
		private int _nVersion;
		private string _fileName;
		private string _clientName;
		private string _useInit;
		private string _userName;
		private string _userOffice;
		private string _userComments;
		private int _modCount;
		private dsGeneral _TmpGeneral;
		private dsModule _TmpModule;
		private dsPenEstPayCorp _TmpPenEstPayCorp;
		private dsPenEstPayInd _TmpPenEstPayInd;
		private dsPenFraud _TmpPenFraud;
		private dsPenFTD _TmpPenFTD;
		private dsPenFTFP _TmpPenFTFP;
		private dsProc _TmpProc;
		private dsQuickCalc _TmpQuickCalc;
		private dsAcctAnal _TmpAcctAnal;
		private CustInt _TmpCustInt;
		/// <summary>
		/// Copy of _filePath that CreateFile sets; SaveNewFile and the helpers write to this path,
		/// so it is null until CreateFile has run.
		/// </summary>
		private string tempname;
		private InterestNetSingleton.IntNetAppObj _AppObj;

		public CreateDMIFileFromE48(string filepath)
		{
			_filePath = filepath;
			_TmpGeneral = new dsGeneral();
			_TmpModule = new dsModule();
			_TmpPenEstPayCorp = new dsPenEstPayCorp();
			_TmpPenEstPayInd = new dsPenEstPayInd();
			_TmpPenFraud = new dsPenFraud();
			_TmpPenFTD = new dsPenFTD();
			_TmpPenFTFP = new dsPenFTFP();
			_TmpProc = new dsProc();
			_TmpQuickCalc = new dsQuickCalc();
			_TmpAcctAnal = new dsAcctAnal();
			_TmpCustInt = new CustInt();
			_AppObj = InterestNetSingleton.IntNetAppObj.Instance;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// disposed is set even when called from the finalizer, so later calls do nothing; the
		/// eleven datasets are disposed only when disposing is true.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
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
			}
			disposed = true;
		}

		/// <summary>
		/// Passes false so the finalizer never touches the managed datasets.
		/// </summary>
		~CreateDMIFileFromE48() => Dispose(false);

		public int NVersion
		{
			set => _nVersion = value;
			get => _nVersion;
		}

		public string FileName
		{
			set => _fileName = value;
			get => _fileName;
		}

		/// <summary>
		/// Its value becomes ClientName in the FileInfo row written by CreateFile.
		/// </summary>
		public string ClienName
		{
			set => _clientName = value;
			get => _clientName;
		}

		public string UserInit
		{
			set => _useInit = value;
			get => _useInit;
		}

		public string UserName
		{
			set => _userName = value;
			get => _userName;
		}

		public string UserOffice
		{
			set => _userOffice = value;
			get => _userOffice;
		}

		public string UserComments
		{
			set => _userComments = value;
			get => _userComments;
		}

		/// <summary>
		/// A value of zero or less is written to FileInfo as 1.
		/// </summary>
		public int ModCount
		{
			set => _modCount = value;
			get => _modCount;
		}

		/// <summary>
		/// Setting any of these dataset properties replaces the owned instance; Dispose then
		/// disposes whichever instance is held at that time.
		/// </summary>
		public dsGeneral TmpGeneral
		{
			set => _TmpGeneral = value;
			get => _TmpGeneral;
		}

		public dsModule TmpModule
		{
			set => _TmpModule = value;
			get => _TmpModule;
		}

		public dsProc TmpProc
		{
			set => _TmpProc = value;
			get => _TmpProc;
		}

		public CustInt TmpCustInt
		{
			set => _TmpCustInt = value;
			get => _TmpCustInt;
		}

		/// <summary>
		/// Returns 0 on success, -110+rc if loading INLocalRW fails, -120+rc if saving it fails, or
		/// -9999 on any exception; for example, a load code of 3 returns -107.
		/// </summary>
		public int CreateFile()
		{
			int rc = 0;
			try
			{
				tempname = _filePath;

				dsLocalRW localRW = new dsLocalRW();
				// Reloads the store from disk so the new rows are added to its current contents.
				rc = vdbDataLayer.LoadVDBtoDS(localRW, IntNetAppObj.Instance.SysData + @"\INLocalRW.dat");
				if (rc != 0)
				{
					return -110 + rc;
				}
				IntNetAppObj.Instance.INLocalRW = localRW;

				// Get a Random Number and add it to Numbers
				RNG myRng = new RNG(100, 1, 99999999, IntNetAppObj.Instance.INLocalRW.FileNumbers, "Identifier");
				// This number becomes the Identifier of the FileNumbers, FileDefaults and FileInfo
				// rows, which ties the new file to its local defaults.
				int randomNo = myRng.getNo();
				myRng = null;

				dsLocalRW.FileNumbersRow fileNumbersRow = IntNetAppObj.Instance.INLocalRW.FileNumbers.NewFileNumbersRow();
				fileNumbersRow.Identifier = randomNo;
				IntNetAppObj.Instance.INLocalRW.FileNumbers.AddFileNumbersRow(fileNumbersRow);

				dsLocalRW.FileDefaultsRow defaultsRow = IntNetAppObj.Instance.INLocalRW.FileDefaults.NewFileDefaultsRow();
				defaultsRow.Identifier = randomNo;
				defaultsRow.CurrModNo = 1;
				defaultsRow.ViewAll = 1;
				defaultsRow.ShowFilter = 4;
				defaultsRow.NettingOn = 1;
				defaultsRow.RMMulti = 1;
				defaultsRow.RMSingle = 1;
				// Dates are packed as year*10000 + month*100 + day; a month of 7 and a day of 4
				// add 704 to the year part.
				defaultsRow.CreateDT = (DateTime.Now.Year * 10000) + (DateTime.Now.Month * 100) + DateTime.Now.Day;
				defaultsRow.DeleteCnt = 0;
				defaultsRow.RunToMulti = (DateTime.Now.Year * 10000) + (DateTime.Now.Month * 100) + DateTime.Now.Day;
				defaultsRow.RunToSingle = (DateTime.Now.Year * 10000) + (DateTime.Now.Month * 100) + DateTime.Now.Day;
				IntNetAppObj.Instance.INLocalRW.FileDefaults.AddFileDefaultsRow(defaultsRow);

				// Now Save the changes
				dsLocalRW localCopy = (dsLocalRW)IntNetAppObj.Instance.INLocalRW.Copy();
				string[] keyFields = { "FileDefaults", "FileNumbers" };

				UpdateIndexedTable uData = new UpdateIndexedTable(IntNetAppObj.Instance.SysData + @"\INLocalRW.dat", localCopy, keyFields);
				try
				{
					rc = uData.Update(vdbDataLayer.IRPW, vdbDataLayer.OIRPW);
					if (rc != 0)
					{
						return -120 + rc;
					}
					IntNetAppObj.Instance.INLocalRW = localCopy;
				}
				finally
				{
					// The finally block disposes the updater even when the failure branch returns
					// early.
					uData?.Dispose();
				}
				// Add zipFile specific values to FileInfo
				dsGeneral.FileInfoRow fileInfoRow = _TmpGeneral.FileInfo.NewFileInfoRow();
				fileInfoRow.nVersion = _nVersion;
				fileInfoRow.nRelease = DataUtil.FIN48ReleasePatch(IntNetAppObj.Instance.ExecutingAssemblyVersion);
				fileInfoRow.FileType = 1;
				// CreationDT, RunToNet and RunToMod reuse the defaults row, so FileInfo and
				// FileDefaults hold the same date numbers.
				fileInfoRow.CreationDT = defaultsRow.CreateDT;
				fileInfoRow.ModCount = _modCount > 0 ? _modCount : 1;
				fileInfoRow.ModSource = 0;
				fileInfoRow.ClientName = _clientName;
				fileInfoRow.UserInit = _useInit;
				fileInfoRow.UserName = _userName;
				fileInfoRow.UserOffice = _userOffice;
				fileInfoRow.UserComments = _userComments;
				fileInfoRow.RunToNet = defaultsRow.RunToMulti;
				fileInfoRow.RunToMod = defaultsRow.RunToSingle;
				fileInfoRow.Identifier = randomNo;
				// Takes the first StartupData row with ItemType 1 and ItemDesc IDCode; if there is
				// no such row, the [0] index throws and the method returns -9999.
				fileInfoRow.LastUser = _AppObj.Startup.StartupData.Select("ItemType=1 and ItemDesc='IDCode'")[0]["ItemData"].ToString();
				fileInfoRow.FileName = _fileName;
				fileInfoRow.PSecW = "";
				_TmpGeneral.FileInfo.AddFileInfoRow(fileInfoRow);

				// Add DBInfo
				dsGeneral.DBInfoRow dbInfoRow = _TmpGeneral.DBInfo.NewDBInfoRow();
				dbInfoRow.LastPack = (DateTime.Now.Year * 10000) + (DateTime.Now.Month * 100) + DateTime.Now.Day;
				dbInfoRow.AccessCnt = 1;
				dbInfoRow.UpdateCnt = 1;
				_TmpGeneral.DBInfo.AddDBInfoRow(dbInfoRow);
				// Only DBInfo is accepted here; the FileInfo row stays in the Added state.
				_TmpGeneral.DBInfo.AcceptChanges();

				// rc is 0 at this point, left there by the successful update.
				return rc;
			}
			catch (Exception ex)
			{
				Trace.Write("ConvertDataError:  " + ex.Message.ToString() + "\n\nStack:  " + ex.StackTrace.ToString()); DataUtil.TraceWrite(ex);
				rc = -9999;
			}

			return rc;
		}

		/// <summary>
		/// Returns -200+rc if creation fails, -300+rc if opening fails, -400+rc if a save fails and
		/// -500+rc if closing fails, passes through dsProc codes, and returns -9999 on exception.
		/// </summary>
		public int SaveNewFile()
		{
			int rc = 0;
			try
			{
				// Create tempfile
				ArrayList parm = new ArrayList();
				// Each of the eleven datasets is copied only to test for rows; its DataSetName
				// goes into parm when at least one table has a row, in the order of ix.
				for (int ix = 1; ix <= 11; ix++)
				{
					DataSet myDS = new DataSet();
					switch (ix)
					{
						case 1:
							myDS = _TmpGeneral.Copy();
							break;
						case 2:
							myDS = _TmpModule.Copy();
							break;
						case 3:
							myDS = _TmpPenEstPayCorp.Copy();
							break;
						case 4:
							myDS = _TmpPenEstPayInd.Copy();
							break;
						case 5:
							myDS = _TmpPenFraud.Copy();
							break;
						case 6:
							myDS = _TmpPenFTD.Copy();
							break;
						case 7:
							myDS = _TmpPenFTFP.Copy();
							break;
						case 8:
							myDS = _TmpProc.Copy();
							break;
						case 9:
							myDS = _TmpQuickCalc.Copy();
							break;
						case 10:
							myDS = _TmpAcctAnal.Copy();
							break;
						case 11:
							myDS = _TmpCustInt.Copy();
							break;
					}

					bool bDataSetHasData = false;
					foreach (DataTable t in myDS.Tables)
					{
						if (t.Rows.Count > 0)
						{
							bDataSetHasData = true;
							break;
						}
					}

					if (bDataSetHasData)
					{
						parm.Add(myDS.DataSetName);
					}
				}

				DataTable tempTable = new DataTable();
				// tempTable comes back by ref, and its TblName and UpdateCnt columns are copied
				// into TblInfo below.
				rc = vdbDataLayer.CreateNewVdb(tempname, true, parm, ref tempTable);
				if (rc != 0)
				{
					return -200 + rc;
				}

				// Update TblInfo with  values returned from zipforge
				foreach (DataRow tempRow in tempTable.Rows)
				{
					dsGeneral.TblInfoRow newRow = _TmpGeneral.TblInfo.NewTblInfoRow();
					newRow.TblName = tempRow["TblName"].ToString();
					newRow.UpdateCnt = (int)tempRow["UpdateCnt"];
					_TmpGeneral.TblInfo.AddTblInfoRow(newRow);
				}
				_TmpGeneral.TblInfo.AcceptChanges();
				// Cleared before the batch opens; UpdateDataSets clears it again before each
				// dsProc save.
				vdbDataLayer.ReadOnly = false;

				// Open the tempdb
				rc = vdbDataLayer.OpenVDBBatch(tempname);
				if (rc != 0)
				{
					return -300 + rc;
				}

				// do each dataset in parm
				foreach (string oneDataSet in parm)
				{
					DataSet dsCrnt;
					// Names are matched in upper case; an unmatched name gets an empty DataSet,
					// which is still passed to SaveDataChanges.
					switch (oneDataSet.ToUpper())
					{
						case "DSGENERAL":
							dsCrnt = _TmpGeneral;
							break;
						case "DSMODULE":
							dsCrnt = _TmpModule;
							break;
						case "DSPENFTD":
							dsCrnt = _TmpPenFTD;
							break;
						case "DSPENESTPAYCORP":
							dsCrnt = _TmpPenEstPayCorp;
							break;
						case "DSPENESTPAYIND":
							dsCrnt = _TmpPenEstPayInd;
							break;
						case "DSPENFRAUD":
							dsCrnt = _TmpPenFraud;
							break;
						case "DSPENFTFP":
							dsCrnt = _TmpPenFTFP;
							break;
						case "DSPROC":
							dsCrnt = _TmpProc;
							break;
						case "DSQUICKCALC":
							dsCrnt = _TmpQuickCalc;
							break;
						case "DSACCTANAL":
							dsCrnt = _TmpAcctAnal;
							break;
						case "CUSTINT":
							dsCrnt = _TmpCustInt;
							break;
						default:
							dsCrnt = new DataSet();
							break;
					}

					// dsProc is saved one table at a time: a table with 1 to 9999 rows goes in one
					// call, and one with 10000 or more is split into chunks.
					if (dsCrnt is dsProc procObj)
					{
						// _TmpGeneral is passed as the set that holds TblInfo, so each save can
						// update its table counts.
						DataSet dsTmp = _TmpGeneral;
						foreach (DataTable procTbl in procObj.Tables)
						{
							if (procTbl.Rows.Count == 0) continue;

							if (procTbl.Rows.Count > 0 && procTbl.Rows.Count < 10000)
							{
								rc = UpdateDataSets(procObj, tempname, dsTmp, procTbl.TableName);
								if (rc != 0)
								{
									return rc;
								}
							}
							else
							{
								// Too much data for one table so move 10000 rows at a time.
								DataSet dsWork = procObj.Clone();
								int cntr = 0;
								foreach (DataRow procRow in procTbl.Rows)
								{
									if (cntr > 10000)
									{
										// Chunk of data is ready so save it away and then reset
										rc = UpdateDataSets(dsWork, tempname, dsTmp, procTbl.TableName);
										if (rc != 0)
										{
											return rc;
										}

										dsWork.Clear();
										cntr = 0;
										// Lets the Windows Forms message loop handle pending
										// messages during the long copy.
										Application.DoEvents();

										// Since there is quite a bit more data to move we need to put a few more
										// rows in the working table because the tblinfo view holds the updatecnt
										// field and getting changes does not see this field as changed if only one
										// table was being saved
										rc = vdbDataLayer.LoadVDBtoDS(dsWork, tempname, procTbl.TableName);
										// Unlike the saves, a failing load returns its raw code
										// with no offset.
										if (rc != 0)
										{
											return rc;
										}

										dsWork.Clear();
										Application.DoEvents();
									}

									cntr++;

									// Import the next record to be saved
									dsWork.Tables[procTbl.TableName].ImportRow(procRow);
								}

								// Now save off the last chunk of data
								Application.DoEvents();
								// The last chunk always holds at least one row, because every
								// flush is followed by an import.
								rc = UpdateDataSets(dsWork, tempname, dsTmp, procTbl.TableName);
								if (rc != 0)
								{
									return rc;
								}
							}
						}
						// Skips the whole-dataset save below, which dsProc has already replaced
						// with table saves.
						continue;
					}

					DataSet dsGen = _TmpGeneral;
					// Every other dataset is saved whole, with _TmpGeneral as the TblInfo holder.
					rc = vdbDataLayer.SaveDataChanges(tempname, ref dsCrnt, ref dsGen);

					if (rc != 0)
					{
						return -400 + rc;
					}
				}

				rc = vdbDataLayer.CloseVDBBatch();
				if (rc != 0)
				{
					return -500 + rc;
				}

				return rc;
			}
			catch (Exception ex)
			{
				Trace.Write("ConvertDataError:  " + ex.Message.ToString() + "\n\nStack:  " + ex.StackTrace.ToString()); DataUtil.TraceWrite(ex);
				rc = -9999;
			}

			return rc;
		}

		/// <summary>
		/// Adds one dataset name to the file, then reloads TblInfo into dsGen so its counts match
		/// the file; both failure codes are returned raw.
		/// </summary>
		private int AddDataSet(string dataSetName, DataSet dsGen, string tempname)
		{
			ArrayList parm = new ArrayList();
			parm.Add(dataSetName);
			int rc = 0;

			rc = vdbDataLayer.AddDataSetToVDB(tempname, parm);
			if (rc != 0)
			{
				return rc;
			}
			rc = vdbDataLayer.LoadVDBtoDS(dsGen, tempname, "TblInfo");
			return rc;
		}

		/// <summary>
		/// A non-empty tableName saves that table alone, and an empty one saves every table; a null
		/// tableName throws at Length. A failing save returns -400+rc, the same offset SaveNewFile
		/// uses.
		/// </summary>
		private int UpdateDataSets(DataSet ds, string tempname, DataSet dsWithTblInfo, string tableName)
		{
			int rc = 0;
			vdbDataLayer.ReadOnly = false;

			// Now save this one table
			if (tableName.Length > 0)
			{
				// When a tableName is passed to this function the single table is
				// saved and if the dsWithTblInfo == null then no TblInfo records
				// will be updated.
				rc = vdbDataLayer.SaveDataChanges(tempname, ref ds, ref dsWithTblInfo, tableName);
			}
			else
			{
				// No tableName is passed to this function so all records in all
				// tables are save and TblInfo will be updated.
				rc = vdbDataLayer.SaveDataChanges(tempname, ref ds, ref dsWithTblInfo);
			}

			if (rc != 0)
			{
				return -400 + rc;
			}
			return rc;
		}
	}
}
