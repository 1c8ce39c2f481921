/*
 * Builds per-module summary rows and per-transaction date rows for a caller-chosen set of modules,
 * and keeps them in the result tables exposed by ResultsData. The caller sets ModuleList,
 * CompCode, FileCode and the other properties, then calls RunTool, then reads ResultsData. RunTool
 * makes two passes. The first adds a dtMod row for each eligible module. The second fills each
 * row's dates and flags from the module's transcript rows, the validation tables on the injected
 * controls object, and the static lookup tables on the application singleton. Along the way it
 * appends dtTrans rows for transactions that carry an expiration date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Data;
using System.Windows.Forms;
using VistaDB.DDA;
using IxdaRix;
using DMICustomMessageBox;
using TypedDataSets;

namespace SoltaZo
{
	/// <summary>
	/// SOL Window Execute Class
	/// </summary>
	public class AATSOLRep : IDisposable
	{
		/// <summary>
		/// Set by the first Dispose call; later calls change nothing because no resources are
		/// released in either path.
		/// </summary>
		private bool disposed = false;
		// common variables
		private IntNetCtrls _IC = null;
		/// <summary>
		/// Application singleton whose static tables (TaxType, TranCode, Cycles) supply
		/// descriptions, due months and cycle start dates.
		/// </summary>
		private IntNetAppObj _ind = null;
		private RunColumn _run;
		private Panel _pnlOpt = null;
		/// <summary>
		/// Enumerated directly by RunTool, so it must be assigned before the run; a null list
		/// throws at the first loop.
		/// </summary>
		private List<int> _moduleList = null;
		private int _runTo = 0;

		// local variables
		private AccAnalData.SolRepDataTable _solRep = null;
		private AccAnalData.SolRepDataTable _solRepTemp = null;
		private AccAnalData.SolRepTransDataTable _transctions = null;
		/// <summary>
		/// Scratch table of assessment-date rows, cleared and refilled for each module in the
		/// second pass.
		/// </summary>
		private AccAnalData.ASEDsDataTable _aseds = null;
		/// <summary>
		/// Created once in the constructor and filled by RunTool; ResultsData hands out this same
		/// instance.
		/// </summary>
		private SolWin.ResultTables _rslt = null;
		private int _compCode = 0;
		private int _fileCode = 0;
		private DateTime _windownDate;

		#region Constructor/Dispose
		/// <summary>
		/// constructor
		/// </summary>
		public AATSOLRep( IntNetCtrls IC )
		{
			_IC = IC;
			_ind = IntNetAppObj.Instance;
			// Results class stores the result tables of the run
			_rslt = new SolWin.ResultTables();
		}

		#region Standard Dispose methods

		public void Dispose()
		{
			this.Dispose( true );
			GC.SuppressFinalize( this );
		}

		/// <summary>
		/// Both the public Dispose and the finalizer route here, and the flag is set whether or not
		/// managed cleanup is requested.
		/// </summary>
		private void Dispose( bool disposing )
		{
			if ( !this.disposed )
			{
				if ( disposing )
				{
					// Free managed resources
				}
			}
			this.disposed = true;
		}
		/// <summary>
		/// Finalizer for the class along with Dispose method
		/// handles the dispose of the object proper in case it's forgotten
		/// </summary>
		~AATSOLRep()
		{
			Dispose( false );
		}

		#endregion
		#endregion

		#region Properties
		/// <summary>
		/// Set the RunColumn object for access in this assembly
		/// </summary>
		public RunColumn Run
		{
			get
			{
				return _run;
			}
			set
			{
				_run = value;
			}
		}

		/// <summary>
		/// Set the options panel object for access in this assembly
		/// </summary>
		public Panel PnlOpt
		{
			get
			{
				return _pnlOpt;
			}
			set
			{
				_pnlOpt = value;
			}
		}

		/// <summary>
		/// Set the list of modules to be processed
		/// </summary>
		public List<int> ModuleList
		{
			get
			{
				return _moduleList;
			}
			set
			{
				_moduleList = value;
			}
		}

		/// <summary>
		/// Set the date used to run up to for SOL reports
		/// </summary>
		public int RunTo
		{
			get
			{
				return _runTo;
			}
			set
			{
				_runTo = value;
			}
		}

		/// <summary>
		/// Set the date for the SOL Window we are using  - used for SOL computation
		/// </summary>
		public DateTime SOLWindowDate
		{
			get
			{
				return _windownDate;
			}
			set
			{
				_windownDate = value;
			}
		}

		/// <summary>
		/// Set the company code that the user is in
		/// </summary>
		public int CompCode
		{
			get
			{
				return _compCode;
			}
			set
			{
				_compCode = value;
			}
		}

		/// <summary>
		/// Set the file code that the user is in
		/// </summary>
		public int FileCode
		{
			get
			{
				return _fileCode;
			}
			set
			{
				_fileCode = value;
			}
		}

		/// <summary>
		/// Get the Results data that is passed between the various methods
		/// </summary>
		public DataSet ResultsData
		{
			get
			{
				// Exposes the typed result set as a plain DataSet; its dtMod and dtTrans tables
				// hold the rows RunTool adds.
				return _rslt;
			}
		}


		#endregion

		#region Methods
		/// <summary>
		/// Runs the SOL Tool
		/// </summary>
		/// <returns></returns>
		public bool RunTool()
		{
			// instantiate local tables
			_solRep = new AccAnalData.SolRepDataTable();
			// Working tables are reallocated on every run, so nothing from a previous run's
			// scratch data carries over.
			_solRepTemp = new AccAnalData.SolRepDataTable();
			_transctions = new AccAnalData.SolRepTransDataTable();
			_aseds = new AccAnalData.ASEDsDataTable();

			AccAnalData.ASEDsDataTable dtaseds = null;
			// First pass: a module is kept only if its tax period is set (month or year non-zero)
			// and its ArchiveStatus is 0.
			foreach (int modno in _moduleList)
			{
				TypedDataSets.dsModule.ModuleRow modRow = _IC.DMIModule.Module.FindByModNo(modno);
				if (modRow.TaxMonth != 0 || modRow.TaxYear != 0)
				{
					if (modRow.ArchiveStatus == 0)
					{
						object taxTypeDesc = null;
						// A tax type missing from the static table is reported as "Other" rather
						// than failing.
						if (_ind.StaticINData.TaxType.FindByTaxType(modRow.TaxType) != null) { taxTypeDesc = _ind.StaticINData.TaxType.FindByTaxType(modRow.TaxType).sDesc; } else { taxTypeDesc = "Other"; }

						SolWin.ResultTables.dtModRow row = _rslt.dtMod.NewdtModRow();
						row.CompCode = _compCode;
						row.FileCode = _fileCode;
						row.TIN = modRow.IDNo;
						row.ModNo = modno;
						row.TaxType = taxTypeDesc.ToString();
						// Packs year and month into one sortable number, e.g. TaxYear 2019 and
						// TaxMonth 3 give 2019*100+3 = 201903.
						row.Period = modRow.TaxYear * 100 + modRow.TaxMonth;
						row.DMIAA = DataUtil.IntDateToDateTime(modRow.AAReviewDT);
						row.TaxStat = modRow.TaxStatus;
						// Stores 1 when the module has any description text, else 0.
						row.DescExists = modRow.ModDesc.Length > 0 ? 1 : 0;
						_rslt.dtMod.AdddtModRow(row);
					}
				}
			}
			// Marks the first-pass rows unchanged before the second pass edits them in place.
			_rslt.dtMod.AcceptChanges();

			#region Loop Through Modules
			// Second pass: every dtMod row is completed using its module's transcript and
			// validation data.
			foreach (SolWin.ResultTables.dtModRow row in _rslt.dtMod)
			{
				// Set Module Descriptive Variables

				#region Clear tables for next module
				_transctions.Clear();
				#endregion

				#region Descriptive Data
				TypedDataSets.dsModule.ModuleRow modRow = _IC.DMIModule.Module.FindByModNo(row.ModNo);
				// Looks up the entity name through the TIN table, so the module's TIN is expected
				// to have a row there.
				row.EntityName = _IC.DMIModule.TIN.FindByIDNo(row.TIN).TPName;
				row.TaxStat = modRow.TaxStatus;
				row.ModComp = modRow.ComputedBal;

				DateTime procDT = DateTime.MinValue;
				bool procFound = false;

				// Processing date precedence: the module-level 4006 value, then the TIN-level 4006
				// value; with neither, procDT stays MinValue.
				if (_IC.DMIProc != null)
				{
					if (_IC.DMIProc.ModVal.Select("ModNo=" + row.ModNo + " and ValCD = 4006").Length > 0)
					{
						string procDate = _IC.DMIProc.ModVal.Select("ModNo=" + row.ModNo + " and ValCD = 4006")[0]["sValue"].ToString();
						// The value is read as yyyyMMdd by position, e.g. "20190415" gives 15 Apr
						// 2019; a string shorter than eight characters throws.
						procDT = new DateTime(Convert.ToInt32(procDate.Substring(0, 4)), Convert.ToInt32(procDate.Substring(4, 2)), Convert.ToInt32(procDate.Substring(6, 2)));
						procFound = true;
					}
				}
				if (!procFound && _IC.DMIProc != null)
				{
					if (_IC.DMIProc.TINVal.Select("IDNo='" + row.TIN + "'  and ValCD=4006").Length > 0)
					{
						string procDate = _IC.DMIProc.TINVal.Select("IDNo='" + row.TIN + "'  and ValCD=4006")[0]["sValue"].ToString();
						procDT = new DateTime(Convert.ToInt32(procDate.Substring(0, 4)), Convert.ToInt32(procDate.Substring(4, 2)), Convert.ToInt32(procDate.Substring(6, 2)));
					}
				}
				#endregion

				#region aseds
				_aseds.Clear();
				TypedDataSets.dsModule.TranscriptDataTable dtTran = new TypedDataSets.dsModule.TranscriptDataTable();
				// Copies only this module's transcript rows, ordered by RefNo; later scans (the
				// 420/424 then 421 search and the carried cycle date) depend on this order.
				dtTran.Merge(new DataView(_IC.DMIModule.Transcript, "ModNo=" + row.ModNo, "RefNo", DataViewRowState.CurrentRows).ToTable());
				// Collects an assessment date for each 560/300/304/308 transaction that has a 6023
				// or 5039 value.
				foreach (DataRow dr in dtTran.Select("TranCD in (560,300,304,308)"))
				{
					dsModule.TranscriptRow tranRows = (dsModule.TranscriptRow)dr;
					if (_IC.DMIProc != null)
					{
						if (_IC.DMIProc.TranVal.Select("ModNo=" + row.ModNo + " and TxnNo=" + tranRows.TxnNo + " and ValCD in (6023,5039)").Length > 0)
						{
							string asedValue = _IC.DMIProc.TranVal.Select("ModNo=" + row.ModNo + " and TxnNo=" + tranRows.TxnNo + " and ValCD in (6023,5039)")[0]["sValue"].ToString();
							// Values below 19450101 or not a yyyyMMdd date are ignored. A non-numeric value throws in
							// Convert.ToInt32.
							DateTime asedDt;
							if (Convert.ToInt32(asedValue) >= 19450101 && DateTime.TryParseExact(asedValue, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out asedDt))
							{
								AccAnalData.ASEDsRow aseRow = _aseds.NewASEDsRow();
								aseRow.ModNo = row.ModNo;
								aseRow.TxnNo = tranRows.TxnNo;
								aseRow.TxnDT = DataUtil.IntDateToDateTime(tranRows.TxnDT);
								aseRow.ASEDDt = asedDt;
								_aseds.AddASEDsRow(aseRow);
							}
						}
					}
				}
				_aseds.AcceptChanges();
				dtaseds = new AccAnalData.ASEDsDataTable();
				// Re-reads the collected rows ordered by ASEDDt and then TxnDT so the gap check
				// below walks them chronologically.
				dtaseds.Merge(new DataView(_aseds, "", "ASEDDt,TxnDT", DataViewRowState.CurrentRows).ToTable());
				// Gap check: each row's TxnDT is compared with the previous row's ASEDDt. For
				// example, rows (ASED 15 Apr 2019, Txn 1 May 2016) and (ASED 1 Jan 2020, Txn 1 Jun
				// 2019) stop at the second row, because 1 Jun 2019 is after 15 Apr 2019. That 15
				// Apr 2019 date is kept in unused. The 2099 start value keeps the first row from
				// triggering.
				DateTime prevDt = new DateTime(2099, 1, 1);
				DateTime unused = DateTime.MinValue;
				bool iterate = false;
				foreach (AccAnalData.ASEDsRow aseRow in dtaseds.Rows)
				{
					if (aseRow.TxnDT > prevDt)
					{
						iterate = true;
						unused = prevDt;
						break;
					}
					else
					{
						prevDt = aseRow.ASEDDt;
					}
				}
				DateTime aseDate6 = DateTime.MinValue;
				if (dtaseds.Rows.Count > 0)
				{
					if (!iterate)
					{
						// With no gap, the extended date is the latest ASEDDt plus six months. If
						// Compute does not return a DateTime, the whole run stops with a message
						// and returns false.
						object ased = dtaseds.Compute("max(ASEDDt)", "");
						if (ased.GetType() == typeof(DateTime))
						{
							aseDate6 = Convert.ToDateTime(ased).AddMonths(6);
						}
						else
						{
							DMIMessageBox.Show(_IC.MainFrm, "Error getting max ASED Date");
							return false;
						}
					}
					else
					{
						// With a gap, the extension is measured from the date where the gap began,
						// e.g. 15 Apr 2019 gives 15 Oct 2019.
						aseDate6 = unused.AddMonths(6);
					}
				}
				DateTime aseDate = DateTime.MinValue;
				bool aseFound = false;
				if (_IC.DMIProc != null)
				{
					// Due-date precedence: a 6024/4036 module value, then the first non-excluded
					// TC 150 date (AdjDT if set, else TxnDT), then a date computed from the tax
					// type's due month and day.
					if (_IC.DMIProc.ModVal.Select("ModNo=" + row.ModNo + " and ValCD in (6024,4036)").Length > 0)
					{
						// Set as soon as a value exists, even if it is non-numeric or below
						// 19540101; in that case aseDate stays MinValue and the fallbacks are
						// skipped.
						aseFound = true;
						dsProc.ModValRow seRow = (dsProc.ModValRow)_IC.DMIProc.ModVal.Select("ModNo=" + row.ModNo + " and ValCD in (6024,4036)")[0];
						if (IsNumeric(seRow.sValue))
						{
							if (Convert.ToInt32(seRow.sValue) >= 19540101)
							{
								aseDate = new DateTime(Convert.ToInt32(seRow.sValue.Substring(0, 4)), Convert.ToInt32(seRow.sValue.Substring(4, 2)), Convert.ToInt32(seRow.sValue.Substring(6, 2)));
							}
						}
					}
				}
				if (!aseFound && dtTran.Select("ModNo=" + row.ModNo + " and TranCD=150 and Excluded=0").Length > 0)
				{
					dsModule.TranscriptRow aDr = (dsModule.TranscriptRow)dtTran.Select("ModNo=" + row.ModNo + " and TranCD=150 and Excluded=0")[0];
					if (aDr.AdjDT > 0)
					{
						aseDate = DataUtil.IntDateToDateTime(aDr.AdjDT);
					}
					else
					{
						aseDate = DataUtil.IntDateToDateTime(aDr.TxnDT);
					}
				}
				else if (!aseFound && _ind.StaticINData.TaxType.FindByTaxType(modRow.TaxType) != null && _ind.StaticINData.TaxType.FindByTaxType(modRow.TaxType).DueMonth != 0)
				{
					StaticINData.TaxTypeRow taxRow = _ind.StaticINData.TaxType.FindByTaxType(modRow.TaxType);
					// Due date is the period's first day moved forward DueMonth months. For
					// example, TaxYear 2020, TaxMonth 12 and DueMonth 4 give April 2021, and
					// DueDay 15 gives 15 Apr 2021.
					DateTime tmpDt = new DateTime(modRow.TaxYear, modRow.TaxMonth, 1).AddMonths(taxRow.DueMonth);
					DateTime xsDT = DateTime.MinValue;
					// Steps the day back up to three times so a DueDay past the month's end still
					// lands on a real date, e.g. day 31 in April becomes 30; if all four tries
					// fail the date is MinValue.
					if (!ValidDate(tmpDt.Year, tmpDt.Month, taxRow.DueDay, out xsDT))
					{
						if (!ValidDate(tmpDt.Year, tmpDt.Month, taxRow.DueDay - 1, out xsDT))
						{
							if (!ValidDate(tmpDt.Year, tmpDt.Month, taxRow.DueDay - 2, out xsDT))
							{
								ValidDate(tmpDt.Year, tmpDt.Month, taxRow.DueDay - 3, out xsDT);
							}
						}
					}
					aseDate = xsDT;
				}

				DateTime carryBD = DateTime.MinValue;
				DateTime maxCarryBack = DateTime.MinValue;
				bool unrevTc = false;
				DateTime rcvdDate = DateTime.MinValue;
				// When the module has an IRS tax status and its review date is later than the
				// processing date, that status is reported. Carry-back, TC 42X and received-date
				// checks are skipped, leaving their values at MinValue/false.
				if (modRow.IRSTaxStatus.Length > 0 && modRow.AAReviewDT > 0 && DataUtil.IntDateToDateTime(modRow.AAReviewDT) > procDT)
				{
					row.IRSTax = modRow.IRSTaxStatus;
					row.IRSTaxCode = 1;
				}
				else
				{
					int cbMod = 0;
					carryBD = DateTime.MinValue;
					AccAnalData.CarryBackASEDsDataTable tTable = new AccAnalData.CarryBackASEDsDataTable();
					// Carry-back: each 295/299/305/309 transaction with full cross-reference data
					// is matched to a module, and that module's 6023/4035 date is recorded.
					foreach (DataRow iRow in dtTran.Select("TranCD in (295,299,305,309)"))
					{
						dsModule.TranscriptRow taxTran = (dsModule.TranscriptRow)iRow;
						if (taxTran.XrefTaxID.Length > 0 && taxTran.XrefYR != 0 && taxTran.XrefMO != 0)
						{
							// A matching module with an empty ModDesc is preferred; otherwise the
							// first module matching taxpayer, type and period is used.
							if (_IC.DMIModule.Module.Select("IDNo='" + taxTran.XrefTaxID + "' and TaxType=" + taxTran.XrefTaxType + " and TaxYear=" + taxTran.XrefYR + " and TaxMonth=" + taxTran.XrefMO + " and ModDesc=''").Length > 0)
							{
								cbMod = (int)_IC.DMIModule.Module.Select("IDNo='" + taxTran.XrefTaxID + "' and TaxType=" + taxTran.XrefTaxType + " and TaxYear=" + taxTran.XrefYR + " and TaxMonth=" + taxTran.XrefMO + " and ModDesc=''")[0]["ModNo"];
							}
							else
							{
								if (_IC.DMIModule.Module.Select("IDNo='" + taxTran.XrefTaxID + "' and TaxType=" + taxTran.XrefTaxType + " and TaxYear=" + taxTran.XrefYR + " and TaxMonth=" + taxTran.XrefMO + "").Length > 0)
								{
									cbMod = (int)_IC.DMIModule.Module.Select("IDNo='" + taxTran.XrefTaxID + "' and TaxType=" + taxTran.XrefTaxType + " and TaxYear=" + taxTran.XrefYR + " and TaxMonth=" + taxTran.XrefMO + "")[0]["ModNo"];
								}
							}

							if (cbMod > 0)
							{
								if (_IC.DMIProc != null)
								{
									if (_IC.DMIProc.ModVal.Select("ModNo=" + cbMod + " and ValCD in (6023,4035)").Length > 0)
									{
										string tmpReAsed = _IC.DMIProc.ModVal.Select("ModNo=" + cbMod + " and ValCD in (6023,4035)")[0]["sValue"].ToString();
										if (Convert.ToInt32(tmpReAsed) >= 19450101)
										{
											carryBD = new DateTime(Convert.ToInt32(tmpReAsed.Substring(0, 4)), Convert.ToInt32(tmpReAsed.Substring(4, 2)), Convert.ToInt32(tmpReAsed.Substring(6, 2)));
										}
									}
								}
							}

							if (carryBD != DateTime.MinValue)
							{
								tTable.AddCarryBackASEDsRow(row.ModNo, taxTran.TxnNo, taxTran.XrefTaxID, taxTran.XrefTaxType, taxTran.XrefYR, taxTran.XrefMO, carryBD);
							}
						}
					}
					tTable.AcceptChanges();
					// maxCarryBack becomes the latest cross-reference date found, or stays
					// MinValue when none was recorded.
					if (tTable.Rows.Count > 0)
					{
						object cbAsed = tTable.Compute("max(xr_ased)", "");
						if (cbAsed.GetType() == typeof(DateTime))
						{
							maxCarryBack = Convert.ToDateTime(cbAsed);
						}
					}

					int tc424 = -1;
					int tc421 = -1;
					bool tmpFnd = false;
					// Keeps the TxnNo of the last 420 or 424 transaction in RefNo order.
					foreach (DataRow iRow in dtTran.Select("TranCD in (420,424)"))
					{
						dsModule.TranscriptRow tc = (dsModule.TranscriptRow)iRow;
						tc424 = tc.TxnNo;
					}

					if (tc424 != -1)
					{
						// Looks for the first 421 that appears after that transaction; a 421
						// before it does not count.
						foreach (dsModule.TranscriptRow dr in dtTran.Rows)
						{
							if (tmpFnd && dr.TranCD == 421)
							{
								tc421 = dr.TxnNo;
								break;
							}
							if (dr.TxnNo == tc424) { tmpFnd = true; }
						}
					}
					// Example: rows 420, 290, 421 give false; rows 421, 424 give true, since no
					// 421 follows the 424.
					unrevTc = tc424 != -1 && tc421 == -1;


					rcvdDate = DateTime.MinValue;
					// Received date comes from a 6028/5001 value on the TC 150 if present,
					// otherwise from the TC 150's own transaction date.
					if (dtTran.Select("ModNo=" + row.ModNo + " and TranCD=150 and Excluded = 0").Length > 0)
					{
						TypedDataSets.dsModule.TranscriptRow tcRow = (TypedDataSets.dsModule.TranscriptRow)dtTran.Select("ModNo=" + row.ModNo + " and TranCD=150 and Excluded = 0")[0];
						if (_IC.DMIProc != null && _IC.DMIProc.TranVal.Select("ModNo=" + row.ModNo + " and TxnNo=" + tcRow.TxnNo + " and ValCD in (6028,5001)").Length > 0)
						{
							dsProc.TranValRow vRow = (dsProc.TranValRow)_IC.DMIProc.TranVal.Select("ModNo=" + row.ModNo + " and TxnNo=" + tcRow.TxnNo + " and ValCD in (6028,5001)")[0];
							rcvdDate = new DateTime(Convert.ToInt32(vRow.sValue.Substring(0, 4)), Convert.ToInt32(vRow.sValue.Substring(4, 2)), Convert.ToInt32(vRow.sValue.Substring(6, 2)));
						}
						else
						{
							rcvdDate = DataUtil.IntDateToDateTime(tcRow.TxnDT);
						}
					}
				}

				row.ProcDate = DataUtil.DateTimeToIntDate(procDT);
				row.ASED = DataUtil.IntDateToDateTime(modRow.ASED);
				row.NetUnder = modRow.NetPotUnder;
				row.NetOver = modRow.NetPotOver;
				#endregion

				#region  Net Liability Computation flags
				DateTime tmpUnIrs = DateTime.MinValue;
				DateTime tmpOvIrs = DateTime.MinValue;
				double tmpUnInt = 0.00;
				double tmpOvInt = 0.00;
				int tmpPrior = 0;
				DateTime tmpCyUnd = DateTime.MinValue;
				string cycleDesc = "";
				// Walks every transcript row of the module to build the liability flags and the
				// dtTrans rows.
				foreach (TypedDataSets.dsModule.TranscriptRow tRow in dtTran.Rows)
				{
					// The latest IRSSOL among non-excluded, non-zero transactions in this code
					// list becomes the under date; the list at 518 feeds the over date the same
					// way.
					if (InList(tRow.TranCD, new int[] { 150, 160, 163, 166, 170, 176, 180, 186, 200, 234, 238, 240, 243, 246, 270, 276, 280, 286, 290, 294, 298, 300, 304, 308, 310, 320, 350, 360 }))
					{
						if (Math.Abs(tRow.TxnAMT) > 0.00 && tRow.Excluded == 0 && DataUtil.IntDateToDateTime(tRow.IRSSOL) > tmpUnIrs)
						{
							tmpUnIrs = DataUtil.IntDateToDateTime(tRow.IRSSOL);
						}
					}
					if (InList(tRow.TranCD, new int[] { 820, 824, 826, 830, 836, 840, 846, 849, 850, 856, 876, 890, 898 }))
					{
						if (Math.Abs(tRow.TxnAMT) > 0.00 && tRow.Excluded == 0 && DataUtil.IntDateToDateTime(tRow.IRSSOL) > tmpOvIrs)
						{
							tmpOvIrs = DataUtil.IntDateToDateTime(tRow.IRSSOL);
						}
					}
					// Amounts with ExcludeCD 901 add to the under interest total, and 902 adds to
					// the over interest total, whether or not the row is otherwise excluded.
					if (tRow.ExcludeCD == 901)
					{
						tmpUnInt += tRow.TxnAMT;
					}
					if (tRow.ExcludeCD == 902)
					{
						tmpOvInt += tRow.TxnAMT;
					}
					// Once any transaction meets one of the three prior-condition tests the flag
					// stays 1, and later rows are not tested.
					if (tmpPrior == 0)
					{
						if (_IC.DMIProc != null)
						{
							if (_IC.DMIProc.TranVal.Select("ModNo=" + row.ModNo + " and TxnNo=" + tRow.TxnNo + " and ValCD in (5034,6201) and sValue = '19980722'").Length > 0)
							{
								tmpPrior = 1;
							}
						}
						if (tmpPrior == 0 && _IC.DMIProc != null)
						{
							if (_IC.DMIProc.TranVal.Select("ModNo=" + row.ModNo + " and TxnNo=" + tRow.TxnNo + " and ValCD in (1500,1699)").Length > 0)
							{
								tmpPrior = 1;
							}
						}
						if (tmpPrior == 0 && tRow.TranCD == 971 && _IC.DMIProc != null)
						{
							if (_IC.DMIProc.TranVal.Select("ModNo=" + row.ModNo + " and TxnNo=" + tRow.TxnNo + " and ValCD in (5003,6256) and sValue='355'").Length > 0)
							{
								tmpPrior = 1;
							}
						}
					}
					// tmpCyUnd keeps the previous transaction's value when the current one has
					// no cycle.
					int cycNo = 0;
					if (_IC.DMIProc != null)
					{
						if (_IC.DMIProc.TranVal.Select("ModNo=" + row.ModNo + " and TxnNo=" + tRow.TxnNo + " and ValCD in (6026,4000)").Length > 0)
						{
							string sCyc = _IC.DMIProc.TranVal.Select("ModNo=" + row.ModNo + " and TxnNo=" + tRow.TxnNo + " and ValCD in (6026,4000)")[0]["sValue"].ToString();
							cycNo = Convert.ToInt32(sCyc);
						}
					}
					// The cycle start date is taken from the static Cycles table when the
					// transaction's 6026/4000 value names a known cycle.
					if (cycNo > 0 && _ind.StaticINData.Cycles.FindByCycleNo(cycNo) != null)
					{
						tmpCyUnd = DataUtil.IntDateToDateTime(_ind.StaticINData.Cycles.FindByCycleNo(cycNo).StartDate);
					}
					if (_ind.StaticINData.TranCode.FindByTranCD(tRow.TranCD) != null)
					{
						cycleDesc = _ind.StaticINData.TranCode.FindByTranCD(tRow.TranCD).sDesc;
					}
					else
					{
						cycleDesc = "";
					}
					// Only transactions with a known code description, a transaction date and a
					// code in these groups can produce a dtTrans row.
					if (tRow.TranCD != 0 && cycleDesc.Length != 0 && tRow.TxnDT != 0 && (InList(tRow.TranCD, new int[] { 640, 650, 660, 670, 680 }) || InList(tRow.TranCD, new int[] { 309 }) || InList(tRow.TranCD, new int[] { 700, 703, 706, 710, 716, 730, 736, 756, 790, 796 }) || InList(tRow.TranCD, new int[] { 820, 824, 826, 850, 856, 876, 890, 898 }) || InList(tRow.TranCD, new int[] { 840, 846, 849, 1003, 1004 })))
					{
						#region  Valid Transaction
						// Excluded rows and rows with no expiration date never produce a dtTrans
						// row.
						if (tRow.Excluded != 1 && tRow.StatExpDT != 0)
						{
							double compnTotal = 0.00;
							if (InList(tRow.TranCD, new int[] { 840, 846, 849, 1003, 1004 }))
							{
								if (_IC.DMIProc != null)
								{
									// For the 840/846/849/1003/1004 group, the first
									// 5080/6187/6236 value is read as a component total, and a
									// zero total skips the row.
									if (_IC.DMIProc.TranVal.Select("ModNo=" + tRow.ModNo + " and TxnNo=" + tRow.TxnNo + " and ValCD in (5080,6187,6236)").Length > 0)
									{
										compnTotal = Convert.ToDouble(_IC.DMIProc.TranVal.Select("ModNo=" + tRow.ModNo + " and TxnNo=" + tRow.TxnNo + " and ValCD in (5080,6187,6236)")[0]["sValue"].ToString());
									}
								}
								if (DataUtil.CompareDoubles(compnTotal, 0.00))
								{
									if (tRow.Comment.Contains("COMPONENT OF EXCLUDED TC 84"))
									{
										// A zero total is replaced by 99999 when the comment marks
										// the row as a component of an excluded TC 84x, so that
										// row is kept.
										compnTotal = 99999.00;
									}
								}
								if (DataUtil.CompareDoubles(compnTotal, 0.00)) { continue; }
							}
							// Rows in this list whose effective date (AdjDT, else TxnDT) equals
							// the due date computed above are skipped.
							if (InList(tRow.TranCD, new int[] { 610, 620, 640, 650, 660, 670, 678, 680, 690, 694, 710, 716, 800, 806 }))
							{
								if ((DataUtil.IntDateToDateTime(tRow.AdjDT) == DateTime.MinValue ? DataUtil.IntDateToDateTime(tRow.TxnDT) : DataUtil.IntDateToDateTime(tRow.AdjDT)) == aseDate)
								{
									continue;
								}
							}
							SolWin.ResultTables.dtTransRow newRow = _rslt.dtTrans.NewdtTransRow();
							newRow.CompCode = _compCode;
							newRow.FileCode = _fileCode;
							newRow.ModNo = row.ModNo;
							newRow.TIN = row.TIN;
							newRow.EntityName = row.EntityName;
							newRow.TaxType = row.TaxType;
							newRow.Period = row.Period;
							newRow.RecTran = tRow.TxnNo;
							// A negative amount is "Under"; zero and positive amounts are "Over".
							newRow.TypeOU = tRow.TxnAMT < 0.00 ? "Under" : "Over";
							newRow.SOL = DataUtil.IntDateToDateTime(tRow.StatExpDT);
							// Only Under rows are extended. For example, an expiration of 15 Apr
							// 2020 with an extended ASED of 15 Oct 2020 shows 15 Oct 2020, and the
							// comment gets the "ASED + 6 mos" prefix.
							DateTime useSol = aseDate6 > newRow.SOL && newRow.TypeOU == "Under" ? aseDate6 : newRow.SOL;
							// The " - " separator is added only when the transaction already has
							// an SOL comment.
							string sDim = tRow.SOLComment.Length == 0 ? "" : " - ";
							string tPfx = (useSol != newRow.SOL ? "**SOL Shown = ASED + 6 mos" : "") + sDim;
							newRow.SOL = useSol;
							newRow.Amount = tRow.TxnAMT;
							newRow.TranDate = DataUtil.IntDateToDateTime(tRow.TxnDT);
							newRow.Cycle = tmpCyUnd;
							newRow.TranCode = tRow.TranCD;
							newRow.sDesc = _ind.StaticINData.TranCode.FindByTranCD(tRow.TranCD).sDesc;
							newRow.SolComment = tPfx + tRow.SOLComment;
							newRow.RefNo = tRow.RefNo;
							_rslt.dtTrans.AdddtTransRow(newRow);
						}
						#endregion
					}
				}
				_transctions.AcceptChanges();
				row.IRSUnder = tmpUnIrs;
				row.IRSOver = tmpOvIrs;
				row.UndInter = tmpUnInt;
				row.OverInter = tmpOvInt;
				row.NetPrior = tmpPrior;
				// Re-stores the module values written before the transaction loop.
				row.ASED = DataUtil.IntDateToDateTime(modRow.ASED);
				row.NetUnder = modRow.NetPotUnder;
				row.NetOver = modRow.NetPotOver;
				#endregion

				#region Store for reporting
				row.LastRun = DataUtil.IntDateToDateTime(modRow.LastRunDT);
				// The summary row records the gap flag, latest carry-back date, unreversed 42X
				// flag, received date, due date, processing date and extended ASED computed above.
				row.ASEDGapExists = iterate;
				row.MaxXRefASED = maxCarryBack;
				row.UnRevTC42X = unrevTc;
				row.RetRcvdDate = rcvdDate;
				row.RetDueDate = aseDate;
				row.ProcDate = DataUtil.DateTimeToIntDate(procDT);
				row.ASEDExtended = aseDate6;
				#endregion
			}

			// Commits every added and edited result row so the caller sees them as unchanged.
			_rslt.AcceptChanges();
			#endregion

			// The run reports false only when the latest ASED cannot be computed.
			return true;
		}

		/// <summary>
		/// Formats a date for display: MinValue gives "n/a", a date before the RunTo date gives
		/// "Closed", otherwise the short date string.
		/// </summary>
		private string date_test(DateTime dateIn)
		{
			if (dateIn == DateTime.MinValue)
				return "n/a";
			if (dateIn < DataUtil.IntDateToDateTime(_runTo))
				return "Closed";
			return dateIn.ToShortDateString();
		}

		/// <summary>
		/// True when the string is all digits after dropping one leading minus sign, e.g. "-42" and
		/// "2019" give true and "12a" gives false. An empty string gives false, while a lone "-"
		/// leaves an empty remainder and gives true.
		/// </summary>
		private bool IsNumeric(string str)
		{
			Regex nonNumberRegex = new Regex("[^0-9]");
			if (str.Length == 0)
				return false;
			bool letterFound = nonNumberRegex.IsMatch(str.Substring(0, 1) == "-" ? str.Substring(1) : str) ? false : true;

			return letterFound;
		}

		/// <summary>
		/// Membership test via LINQ Contains over the given array.
		/// </summary>
		private bool InList( int item, int[] list)
		{
			return list.Contains(item);
		}

		/// <summary>
		/// Tries to build the date and turns the constructor's out-of-range exception into false
		/// with dt left at MinValue, e.g. (2021, 2, 30) fails while (2021, 2, 28) succeeds.
		/// </summary>
		private bool ValidDate(int Year, int Month, int Day, out DateTime dt)
		{
			dt = DateTime.MinValue;
			try
			{
				dt = new DateTime(Year, Month, Day);
			}
			catch
			{
				return false;
			}
			return true;
		}
		#endregion
	}
}
