/*
 * Writes imported data back to the open data file through vdbDataLayer, and finds a free module
 * number for new modules. SaveImportNetting and SaveImportB48Transactions each save only the
 * pending changes of _IC.DMIModule. SaveImportModule saves that same set and then a fixed series
 * of optional data sets. For each set it first adds any missing tables to the file and reloads
 * TblInfo into the shared _IC.DMIGeneral set, which every SaveDataChanges call receives by ref.
 * Every save returns the integer code from the data layer, and any nonzero code is shown to the
 * user in a message box.
 */
using System;
using System.Collections;
using System.Data;
using System.Xml.Serialization;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using DMICustomMessageBox;
using SOLTrackingPlugInLib;
using InterestRatesPlugInLib;
using DataVdb;
using IxdaRix;


namespace InterestNet
{
	public sealed partial class ImportExportModules : System.IDisposable
	{

		/// <summary>
		/// Returns the lowest module number from 1 to maxModNo that FindByModNo does not find. If
		/// every number is taken, it raises maxModNo through the ref parameter and returns the new
		/// value. Example: modules 1, 2 and 4 with maxModNo 4 give 3, and maxModNo stays 4. Modules
		/// 1 to 4 with maxModNo 4 give 5, and maxModNo becomes 5. If maxModNo is 0 or below, the
		/// loop does not run, so the result is maxModNo + 1.
		/// </summary>
		private int GetNextModNo(ref int maxModNo)
		{
			int modno = 0;
			for (int x = 1; x <= maxModNo; x++)
			{
				if (_IC.DMIModule.Module.FindByModNo(x) == null)
				{
					modno = x;
					break;
				}
			}
			// A zero here means the scan found no gap, because valid numbers start at 1.
			if (modno == 0)
			{
				maxModNo = maxModNo + 1;
				modno = maxModNo;
			}
			return modno;
		}
		/// <summary>
		/// Saves DMIModule only when it is non-null and GetChanges reports pending changes.
		/// Otherwise it returns 0 without touching the file.
		/// </summary>
		private int SaveImportNetting()
		{
			int rt = 0;
			DataSet myDS = _IC.DMIGeneral;
			if (_IC.DMIModule != null && _IC.DMIModule.GetChanges() != null)
			{
				DataSet myDMID = _IC.DMIModule;
				// The data sets go by ref through locals, so if the data layer replaces a
				// reference, only the local changes and not the _IC property.
				rt = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref myDMID, ref myDS);
				if (rt != 0) 
				{
					DMIMessageBox.Show(_IC.MainFrm, "Error Updating Module Netting Data - return code:" + rt.ToString(), "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
			return rt;
		}

		/// <summary>
		/// Same steps as SaveImportNetting; only the error text differs.
		/// </summary>
		private int SaveImportB48Transactions()
		{
			int rt = 0;
			DataSet myDS = _IC.DMIGeneral;
			if (_IC.DMIModule != null && _IC.DMIModule.GetChanges() != null)
			{
				DataSet myDMID = _IC.DMIModule;
				rt = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref myDMID, ref myDS);
				if (rt != 0) 
				{
					DMIMessageBox.Show(_IC.MainFrm, "Error Updating TPM Settlement Data - return code:" + rt.ToString(), "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
			return rt;
		}

		/// <summary>
		/// Saves data sets in this order: module, processing, custom interest, the shared
		/// custom-interest file, penalty FTD, estimated corporate, estimated individual, FTFP,
		/// fraud, quick calc and account analysis. Each set is saved only if it exists and has
		/// changes. Most failures show a message and return at once, so later sets are not saved.
		/// </summary>
		private int SaveImportModule()
		{
			int rt = 0;
			DataSet myDS = _IC.DMIGeneral;
			if (_IC.DMIModule != null && _IC.DMIModule.GetChanges() != null)
			{
				DataSet myDMID = _IC.DMIModule;
				rt = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref myDMID, ref myDS);
				if (rt != 0) 
				{
					DMIMessageBox.Show(_IC.MainFrm, "Error updating Penalty Summary Data - return code:" + rt.ToString(), "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return rt;
				}
			}
			// CheckTableExists tests one representative table of each data set. A result of 0
			// leads to the code that adds that set's tables to the file.
			int checkTable = 0;
			if (_IC.DMIProc != null && _IC.DMIProc.GetChanges() != null)
			{
				checkTable = vdbDataLayer.CheckTableExists(_IC.CurrentDataFile.FilePath, _IC.DMIProc.TINVal.TableName, false);
				if (checkTable == 0)
				{
					ArrayList newTables = new ArrayList();
					// The data set is named by a literal string that AddDataSetToVDB uses to
					// create its tables.
					newTables.Add("dsProc");
					rt = vdbDataLayer.AddDataSetToVDB(_IC.CurrentDataFile.FilePath, newTables);
					if (rt != 0) 
					{
						DMIMessageBox.Show(_IC.MainFrm, "Error initializing Processing Tables - return code: " + rt.ToString(), "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return rt;
					}
					// Reloads the file's TblInfo into the shared DMIGeneral set, so the later
					// SaveDataChanges calls get it as it stands after the new tables were added. A
					// failure here only warns; the save goes on.
					int rt1 = vdbDataLayer.LoadVDBtoDS(myDS, _IC.CurrentDataFile.FilePath, "TblInfo");
					if (rt1 != 0) 
					{
						DMIMessageBox.Show(_IC.MainFrm, "Data file error:" + rt1.ToString() + " Call support.", "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
				DataSet myDMID = _IC.DMIProc;
				// Processing tables are saved one at a time by name. Tables with no rows are
				// skipped.
				foreach (System.Data.DataTable tbl in myDMID.Tables)
				{
					if (tbl.Rows.Count != 0)
					{
						// Tables with fewer than 20000 rows are saved in one call. Tables with
						// 20000 or more rows are split into batches below.
						if (tbl.Rows.Count > 0 & tbl.Rows.Count < 20000)
						{
							rt = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref myDMID, ref myDS, tbl.TableName);
							if (rt != 0)
							{
								// Leaves the table loop; the shared message at the end of this
								// block reports the code.
								break;
							}
						}
						else
						{
							// Clone copies only the schema, so updateDS starts with empty tables
							// to hold one batch. ImportRow keeps each row's state, so each batch
							// carries the same changes as the source rows.
							DataSet updateDS = myDMID.Clone();
							int row = 0;
							foreach (System.Data.DataRow dr in tbl.Rows)
							{
								// The check runs before the increment, so a batch is flushed when
								// it holds 20001 rows. Example: a 50000-row table is saved as
								// 20001, 20001, and then the remaining 7998 rows in the final save
								// after the loop.
								if (row > 20000)
								{
									// After each batch is saved, the batch is cleared and the
									// counter reset. The table is then loaded from the file into
									// updateDS and cleared again before the next batch starts.
									// Application.DoEvents lets pending window messages run
									// between these long steps.
									rt = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref updateDS, ref myDS, tbl.TableName);
									if (rt != 0)
									{
										// These breaks leave only the row loop; the check after
										// the loop carries the failure out of the table loop.
										break;
									}
									updateDS.Clear();
									row = 0;
									Application.DoEvents();
									rt = vdbDataLayer.LoadVDBtoDS(updateDS, _IC.CurrentDataFile.FilePath, tbl.TableName);
									if (rt != 0)
									{
										break;
									}
									updateDS.Clear();
									Application.DoEvents();
								}
								row++;
								updateDS.Tables[tbl.TableName].ImportRow(dr);
							}
							if (rt != 0)
							{
								break;
							}
							Application.DoEvents();
							// Saves the last partial batch, which holds the rows left after the
							// final flush.
							rt = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref updateDS, ref myDS, tbl.TableName);
							if (rt != 0)
							{
								break;
							}
						}
					}
				}
				// One message covers any failure in the processing tables, whether in a direct
				// save, a batch save or a reload.
				if (rt != 0) 
				{
					DMIMessageBox.Show(_IC.MainFrm, "Error updating Processing Data - return code: " + rt.ToString(), "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return rt;
				}
			}

			// Custom interest data follows the usual per-set pattern: check a representative
			// table, add the set if it is missing, reload TblInfo, then save the whole set to the
			// data file.
			if (_IC.DMICustInt != null && _IC.DMICustInt.GetChanges() != null)
			{
				checkTable = vdbDataLayer.CheckTableExists(_IC.CurrentDataFile.FilePath, _IC.DMICustInt.DecIntTbls.TableName, false);
				if (checkTable == 0)
				{
					ArrayList newTables = new ArrayList();
					newTables.Add("CustInt");
					rt = vdbDataLayer.AddDataSetToVDB(_IC.CurrentDataFile.FilePath, newTables);
					if (rt != 0) 
					{
						DMIMessageBox.Show(_IC.MainFrm, "Error initializing Custom Interest Tables - return code: " + rt.ToString(), "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return rt;
					}
					int rt1 = vdbDataLayer.LoadVDBtoDS(myDS, _IC.CurrentDataFile.FilePath, "TblInfo");
					if (rt1 != 0) 
					{
						DMIMessageBox.Show(_IC.MainFrm, "Data file error:" + rt1.ToString() + " Call support.", "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
				DataSet myDMID = _IC.DMICustInt;
				rt = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref myDMID, ref myDS);
				if (rt != 0) 
				{
					DMIMessageBox.Show(_IC.MainFrm, "Error updating Custom Interest Data - return code: " + rt.ToString(), "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return rt;
				}
			}

			// Application-level custom interest data goes to its own VISF file under
			// _ind.CommonData, not to the current data file. A failure here shows a message, but
			// the remaining sets are still processed.
			if (_ind.CustInt.GetChanges() != null)
			{
				DataSet myDMID = _ind.CustInt;
				// The path is CommonData with "\CustInt.VISF" appended.
				rt = vdbDataLayer.SaveVISFDataChanges(_ind.CommonData + @"\CustInt.VISF", ref myDMID);
				if (rt != 0) 
				{
					DMIMessageBox.Show(_IC.MainFrm, "Error updating application Custom Interest Data - return code: " + rt.ToString(), "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}

			// Penalty FTD uses the same pattern, keyed on the PenFTDCalc table and the dsPenFTD
			// set name.
			if (_IC.DMIPenFTD != null && _IC.DMIPenFTD.GetChanges() != null)
			{
				checkTable = vdbDataLayer.CheckTableExists(_IC.CurrentDataFile.FilePath, _IC.DMIPenFTD.PenFTDCalc.TableName, false);
				if (checkTable == 0)
				{
					ArrayList newTables = new ArrayList();
					newTables.Add("dsPenFTD");
					rt = vdbDataLayer.AddDataSetToVDB(_IC.CurrentDataFile.FilePath, newTables);
					if (rt != 0) 
					{
						DMIMessageBox.Show(_IC.MainFrm, "Error initializing Penalty FTD Tables - return code: " + rt.ToString(), "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return rt;
					}
					int rt1 = vdbDataLayer.LoadVDBtoDS(myDS, _IC.CurrentDataFile.FilePath, "TblInfo");
					if (rt1 != 0) 
					{
						DMIMessageBox.Show(_IC.MainFrm, "Data file error:" + rt1.ToString() + " Call support.", "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
				DataSet myDMID = _IC.DMIPenFTD;
				rt = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref myDMID, ref myDS);
				if (rt != 0) 
				{
					DMIMessageBox.Show(_IC.MainFrm, "Error updating Penalty FTD Data  - return code: " + rt.ToString(), "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return rt;
				}
			}

			// Estimated corporate payments use the same pattern, keyed on PenEstCorpCalc.
			if (_IC.DMIPenEstPayCorp != null && _IC.DMIPenEstPayCorp.GetChanges() != null)
			{
				checkTable = vdbDataLayer.CheckTableExists(_IC.CurrentDataFile.FilePath, _IC.DMIPenEstPayCorp.PenEstCorpCalc.TableName, false);
				if (checkTable == 0)
				{
					ArrayList newTables = new ArrayList();
					newTables.Add("dsPenEstPayCorp");
					rt = vdbDataLayer.AddDataSetToVDB(_IC.CurrentDataFile.FilePath, newTables);
					if (rt != 0) 
					{
						DMIMessageBox.Show(_IC.MainFrm, "Error initializing Penalty Est Corp Tables - return code: " + rt.ToString(), "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return rt;
					}
					int rt1 = vdbDataLayer.LoadVDBtoDS(myDS, _IC.CurrentDataFile.FilePath, "TblInfo");
					if (rt1 != 0) 
					{
						DMIMessageBox.Show(_IC.MainFrm, "Data file error:" + rt1.ToString() + " Call support.", "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
				DataSet myDMID = _IC.DMIPenEstPayCorp;
				rt = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref myDMID, ref myDS);
				if (rt != 0) 
				{
					DMIMessageBox.Show(_IC.MainFrm, "Error updating Penalty Est Corp Data - return code: " + rt.ToString(), "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return rt;
				}
			}

			// Estimated individual payments use the same pattern, keyed on PenEstIndCalc.
			if (_IC.DMIPenEstPayInd != null && _IC.DMIPenEstPayInd.GetChanges() != null)
			{
				checkTable = vdbDataLayer.CheckTableExists(_IC.CurrentDataFile.FilePath, _IC.DMIPenEstPayInd.PenEstIndCalc.TableName, false);
				if (checkTable == 0)
				{
					ArrayList newTables = new ArrayList();
					newTables.Add("dsPenEstPayInd");
					rt = vdbDataLayer.AddDataSetToVDB(_IC.CurrentDataFile.FilePath, newTables);
					if (rt != 0) 
					{
						DMIMessageBox.Show(_IC.MainFrm, "Error initializing Penalty Est Ind Tables - return code: " + rt.ToString(), "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return rt;
					}
					int rt1 = vdbDataLayer.LoadVDBtoDS(myDS, _IC.CurrentDataFile.FilePath, "TblInfo");
					if (rt1 != 0) 
					{
						DMIMessageBox.Show(_IC.MainFrm, "Data file error:" + rt1.ToString() + " Call support.", "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
				DataSet myDMID = _IC.DMIPenEstPayInd;
				rt = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref myDMID, ref myDS);
				if (rt != 0) 
				{
					DMIMessageBox.Show(_IC.MainFrm, "Error updating Penalty Est Ind Data - return code: " + rt.ToString(), "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return rt;
				}
			}

			// FTFP uses the same pattern, keyed on PenFTFPCalc.
			if (_IC.DMIPenFTFP != null && _IC.DMIPenFTFP.GetChanges() != null)
			{
				checkTable = vdbDataLayer.CheckTableExists(_IC.CurrentDataFile.FilePath, _IC.DMIPenFTFP.PenFTFPCalc.TableName, false);
				if (checkTable == 0)
				{
					ArrayList newTables = new ArrayList();
					newTables.Add("dsPenFTFP");
					rt = vdbDataLayer.AddDataSetToVDB(_IC.CurrentDataFile.FilePath, newTables);
					if (rt != 0) 
					{
						DMIMessageBox.Show(_IC.MainFrm, "Error initializing Penalty FTFP Tables - return code: " + rt.ToString(), "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return rt;
					}
					int rt1 = vdbDataLayer.LoadVDBtoDS(myDS, _IC.CurrentDataFile.FilePath, "TblInfo");
					if (rt1 != 0) 
					{
						DMIMessageBox.Show(_IC.MainFrm, "Data file error: " + rt1.ToString() + " Call support.", "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
				DataSet myDMID = _IC.DMIPenFTFP;
				rt = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref myDMID, ref myDS);
				if (rt != 0) 
				{
					DMIMessageBox.Show(_IC.MainFrm, "Error updating Penalty FTFP Data - return code: " + rt.ToString(), "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return rt;
				}
			}

			// Fraud uses the same pattern, keyed on PenFraudCalc.
			if (_IC.DMIPenFraud != null && _IC.DMIPenFraud.GetChanges() != null)
			{
				checkTable = vdbDataLayer.CheckTableExists(_IC.CurrentDataFile.FilePath, _IC.DMIPenFraud.PenFraudCalc.TableName, false);
				if (checkTable == 0)
				{
					ArrayList newTables = new ArrayList();
					newTables.Add("dsPenFraud");
					rt = vdbDataLayer.AddDataSetToVDB(_IC.CurrentDataFile.FilePath, newTables);
					if (rt != 0) 
					{
						DMIMessageBox.Show(_IC.MainFrm, "Error initializing Penalty Fraud Tables - return code: " + rt.ToString(), "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return rt;
					}
					int rt1 = vdbDataLayer.LoadVDBtoDS(myDS, _IC.CurrentDataFile.FilePath, "TblInfo");
					if (rt1 != 0) 
					{
						DMIMessageBox.Show(_IC.MainFrm, "Data file error: " + rt1.ToString() + "Call support.", "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
				DataSet myDMID = _IC.DMIPenFraud;
				rt = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref myDMID, ref myDS);
				if (rt != 0) 
				{
					DMIMessageBox.Show(_IC.MainFrm, "Error updating Penalty Fraud Data - return code: " + rt.ToString(), "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return rt;
				}
			}

			// Quick calc uses the same pattern, keyed on the QuickCalcsHdr table.
			if (_IC.DMIQuickCalc != null && _IC.DMIQuickCalc.GetChanges() != null)
			{
				checkTable = vdbDataLayer.CheckTableExists(_IC.CurrentDataFile.FilePath, _IC.DMIQuickCalc.QuickCalcsHdr.TableName, false);
				if (checkTable == 0)
				{
					ArrayList newTables = new ArrayList();
					newTables.Add("dsQuickCalc");
					rt = vdbDataLayer.AddDataSetToVDB(_IC.CurrentDataFile.FilePath, newTables);
					if (rt != 0) 
					{
						DMIMessageBox.Show(_IC.MainFrm, "Error initializing Quick Calc Tables - return code: " + rt.ToString(), "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return rt;
					}
					int rt1 = vdbDataLayer.LoadVDBtoDS(myDS, _IC.CurrentDataFile.FilePath, "TblInfo");
					if (rt1 != 0) 
					{
						DMIMessageBox.Show(_IC.MainFrm, "Data file error: " + rt1.ToString() + "Call support.", "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
				DataSet myDMID = _IC.DMIQuickCalc;
				rt = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref myDMID, ref myDS);
				if (rt != 0)
				{
					DMIMessageBox.Show(_IC.MainFrm, "Error updating Quick Calc Data - return code: " + rt.ToString(), "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return rt;
				}
			}
			
			if (_IC.DMIAcctAnal != null && _IC.DMIAcctAnal.GetChanges() != null)
			{
				checkTable = vdbDataLayer.CheckTableExists(_IC.CurrentDataFile.FilePath, _IC.DMIAcctAnal.Review.TableName, false);
				if (checkTable == 0)
				{
					ArrayList newTables = new ArrayList();
					// Here the set name comes from the data set's DataSetName property, not from a
					// literal.
					newTables.Add(_IC.DMIAcctAnal.DataSetName);
					rt = vdbDataLayer.AddDataSetToVDB(_IC.CurrentDataFile.FilePath, newTables);
					if (rt != 0) 
					{
						DMIMessageBox.Show(_IC.MainFrm, "Error initializing Account Analysis Tables - return code: " + rt.ToString(), "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return rt;
					}
					int rt1 = vdbDataLayer.LoadVDBtoDS(myDS, _IC.CurrentDataFile.FilePath, "TblInfo");
					if (rt1 != 0) 
					{
						DMIMessageBox.Show(_IC.MainFrm, "Data file error: " + rt1.ToString() + "Call support.", "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
				DataSet myDMID = _IC.DMIAcctAnal;
				rt = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref myDMID, ref myDS);
				if (rt != 0) 
				{
					// A failure here shows a message but does not return early. Control falls
					// through to the final return with this code.
					DMIMessageBox.Show(_IC.MainFrm, "Error updating Account Analysis Data - return code: " + rt.ToString(), "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
			
			// Returns 0 when nothing needed saving or every save that ran succeeded. Otherwise it
			// returns the code from the last save or setup step that ran.
			return rt;
		}
	}
}
