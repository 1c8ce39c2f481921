/*
 * Builds a table of cross-referenced transactions for one module. It takes the module's transcript
 * rows that carry cross-reference data or one of a fixed set of transaction codes, and that have a
 * nonzero amount. These rows are left-joined to the module list to find the module they point to,
 * then copied into the XRefTemp1 table exposed by XrTemp1. Each row then gets a cycle start date
 * from the transaction-value table. When the count passed to PrepData is 9, the linked
 * transaction's details are copied in and each row gets a category code and text saying whether
 * the link holds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace InterestNet
{
	/// <summary>
	/// A new instance starts with an empty table; PrepData appends to it and nothing here clears
	/// it, so each call adds rows to those of earlier calls.
	/// </summary>
	public sealed class XrefPrepData : IDisposable
	{
		private bool disposed = false;	//required for Dispose support
		private int _modNo = 0;
		private int _ModCount = 0;

		/// <summary>
		/// Source of the Module, Transcript and TranVal tables read by PrepData.
		/// </summary>
		private IntNetCtrls _IC;
		/// <summary>
		/// Application-wide singleton holding the static lookup tables for cycles, cross-reference
		/// code pairs and tax types.
		/// </summary>
		private InterestNetSingleton.IntNetAppObj _ind;

		private TypedDataSets.AccAnalData.XRefTemp1DataTable _xrTemp1;
		#region constructors/destructors
		public XrefPrepData(IntNetCtrls IC)
		{
			_IC = IC;
			_ind = InterestNetSingleton.IntNetAppObj.Instance;
			_xrTemp1 = new TypedDataSets.AccAnalData.XRefTemp1DataTable();
		}
		// Public implementation of Dispose pattern callable by consumers.
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		// Protected implementation of Dispose pattern
		private void Dispose(bool disposing)
		{
			// Only sets the flag; neither the Dispose path nor the finalizer path releases
			// anything.
			if (disposed == false)
			{
				disposed = true;
			}
		}

		// Finalizer code.
		~XrefPrepData()
		{
			Dispose(false);
		}
		#endregion

		public TypedDataSets.AccAnalData.XRefTemp1DataTable XrTemp1
		{
			get { return _xrTemp1; }
		}

		public void PrepData(int ModNo, int ModCount)
		{
			_modNo = ModNo;
			_ModCount = ModCount;

			// Keeps the module's transcript rows that name any cross-reference field (tax ID, year
			// from 1900, month or tax type) or carry a listed transaction code, and drops rows
			// whose amount compares equal to zero. A row can pass on its code alone with every
			// cross-reference field empty; such rows later fall into category 1.
			var xrefTxns = from modrow in _IC.DMIModule.Module
						   from txnrow in _IC.DMIModule.Transcript
						   where modrow.ModNo == _modNo && txnrow.ModNo == modrow.ModNo
						   where (txnrow.XrefTaxID.Length != 0
									|| txnrow.XrefYR >= 1900
									|| txnrow.XrefMO != 0
									|| txnrow.XrefTaxType != 0
									|| InList(txnrow.TranCD, new int[] { 700, 703, 706, 710, 716, 730, 736, 756, 790, 796, 820, 824, 826, 830, 836, 850, 856, 876, 890, 898 }))
									&& !DataUtil.CompareDoubles(txnrow.TxnAMT, 0)
						   select new
						   {
							   ModNo = _modNo,
							   TxnNo = txnrow.TxnNo,
							   IDNo = modrow.IDNo,
							   TaxType = modrow.TaxType,
							   TaxYear = modrow.TaxYear,
							   TaxMonth = modrow.TaxMonth,
							   ModDesc = modrow.ModDesc,
							   TranCD = txnrow.TranCD,
							   TxnDt = DataUtil.IntDateToDateTime(txnrow.TxnDT),
							   TxnAMT = txnrow.TxnAMT,
							   AdjDt = DataUtil.IntDateToDateTime(txnrow.AdjDT),
							   UseInc = (txnrow.Excluded == 1),
							   ExcludeCD = txnrow.ExcludeCD,
							   RefNo = txnrow.RefNo,
							   recSrc = (txnrow.Added == 1),
							   XrefTxnNo = txnrow.XrefTxnNo,
							   XrefTaxID = txnrow.XrefTaxID,
							   XrefYR = txnrow.XrefYR,
							   XrefMO = txnrow.XrefMO,
							   XrefTaxType = txnrow.XrefTaxType
						   };

			// Left join on tax ID, year, month, tax type and module description. A transaction
			// whose referenced module is absent gets xrMod 0, and one that matches several modules
			// yields one row per match. The Xr and category fields are placeholders filled in
			// below.
			var lefjoin = from mt1row in xrefTxns
						  join xmrow in _IC.DMIModule.Module
							on new { a = mt1row.XrefTaxID, b = mt1row.XrefYR, c = mt1row.XrefMO, d = mt1row.XrefTaxType, e = mt1row.ModDesc} equals
							   new { a = xmrow.IDNo, b = xmrow.TaxYear, c = xmrow.TaxMonth, d = xmrow.TaxType, e = xmrow.ModDesc } into outerj
						  from xmrow in outerj.DefaultIfEmpty()
						  select new
						  {
							  ModNo = mt1row.ModNo,
							  TxnNo = mt1row.TxnNo,
							  IDNo = mt1row.IDNo,
							  TaxType = mt1row.TaxType,
							  TaxYear = mt1row.TaxYear,
							  TaxMonth = mt1row.TaxMonth,
							  ModDesc = mt1row.ModDesc,
							  TranCD = mt1row.TranCD,
							  TxnDt = mt1row.TxnDt,
							  TxnAMT = mt1row.TxnAMT,
							  AdjDt = mt1row.AdjDt,
							  UseInc = mt1row.UseInc,
							  ExcludeCD = mt1row.ExcludeCD,
							  RefNo = mt1row.RefNo,
							  recSrc = mt1row.recSrc,
							  XrefTxnNo = mt1row.XrefTxnNo,
							  XrefTaxID = mt1row.XrefTaxID,
							  XrefYR = mt1row.XrefYR,
							  XrefMO = mt1row.XrefMO,
							  XrefTaxType = mt1row.XrefTaxType,
							  xrMod = (xmrow != null ? xmrow.ModNo : 0),
							  xrCode = 0,
							  xrDate = DateTime.MinValue,
							  xr_amount = 0d,
							  xr_adjdt = DateTime.MinValue,
							  xr_useinc = false,
							  xr_exccode = 0,
							  xrRefNo = 0,
							  xr_recSrc = false,
							  prt_cat = 0,
							  cat_desc = "",
							  cycdate = "N/A",
							  xrcycdate = "N/A"
						  };

			foreach (var j in lefjoin)
			{
				TypedDataSets.AccAnalData.XRefTemp1Row newRow = _xrTemp1.NewXRefTemp1Row();
				newRow.ModNo = j.ModNo;
				newRow.TxnNo = j.TxnNo;
				newRow.IDNo = j.IDNo;
				newRow.TaxType = j.TaxType;
				newRow.TaxYear = j.TaxYear;
				newRow.TaxMonth = j.TaxMonth;
				newRow.Mod_Desc = j.ModDesc;
				newRow.TranCD = j.TranCD;
				newRow.TxnDt = j.TxnDt;
				newRow.Amount = j.TxnAMT;
				newRow.useAdjDt = j.AdjDt;
				newRow.useInclude = j.UseInc;
				newRow.exclCode = j.ExcludeCD;
				newRow.RefNo = j.RefNo;
				newRow.recSource = j.recSrc;
				newRow.XRefTxnNo = j.XrefTxnNo;
				newRow.XrTaxID = j.XrefTaxID;
				newRow.XRYear = j.XrefYR;
				newRow.XrMonth = j.XrefMO;
				newRow.XrTypeNo = j.XrefTaxType;
				newRow.XrModNo = j.xrMod;
				newRow.XrTranCD = j.xrCode;
				newRow.XrTxnDt = j.xrDate;
				newRow.XrAmount = j.xr_amount;
				newRow.XrAdjDt = j.xr_adjdt;
				newRow.XrUseInc = j.xr_useinc;
				newRow.XrExclCode = j.xr_exccode;
				newRow.XxRefNo = j.xrRefNo;
				newRow.XrSource = j.xr_recSrc;
				newRow.prtCat = j.prt_cat;
				newRow.catDesc = j.cat_desc;
				newRow.cycleDate = j.cycdate;
				newRow.XrCycdate = j.xrcycdate;
				_xrTemp1.AddXRefTemp1Row(newRow);
			}
			// AcceptChanges marks the new rows Unchanged, so only the later edits show as pending
			// changes.
			_xrTemp1.AcceptChanges();

			//get cycle date
			object vl2;
			int i;
			DateTime cycDt;
			foreach (TypedDataSets.AccAnalData.XRefTemp1Row dtRow in _xrTemp1)
			{
				vl2 = null;
				// Only the first TranVal row with value code 4000 or 6026 for this transaction is
				// used, and its sValue is read as a cycle number; a value Convert.ToInt32 cannot
				// convert throws. If there is no such row or no matching cycle, cycleDate keeps
				// "N/A".
				if (_IC.DMIProc.TranVal.Select("ModNo=" + dtRow.ModNo.ToString() + " and TxnNo=" + dtRow.TxnNo.ToString() + " and ValCD in (4000,6026)").Length > 0)
					vl2 = _IC.DMIProc.TranVal.Select("ModNo=" + dtRow.ModNo.ToString() + " and TxnNo=" + dtRow.TxnNo.ToString() + " and ValCD in (4000,6026)")[0]["sValue"];

				if (vl2 != null)
				{
					i = Convert.ToInt32(vl2);
					if (_ind.StaticINData.Cycles.FindByCycleNo(i) != null)
					{
						cycDt = DataUtil.IntDateToDateTime(_ind.StaticINData.Cycles.FindByCycleNo(i).StartDate);
						// ToShortDateString formats with the current culture, so the stored text
						// depends on machine settings.
						dtRow.cycleDate = cycDt.ToShortDateString();
					}
				}
			}

			_xrTemp1.AcceptChanges();

			// Linked details and categories are filled only when ModCount is 9. Otherwise every
			// row keeps prtCat 0, an empty catDesc and the placeholder Xr values.
			if (_ModCount == 9)
			{
				// Picks uncategorised rows whose join found a module; rows with XrModNo 0 are
				// skipped here and end up in category 2.
				foreach (DataRow xrr in _xrTemp1.Select("prtCat=0 and XrModNo <> 0"))
				{
					TypedDataSets.AccAnalData.XRefTemp1Row dtRow = (TypedDataSets.AccAnalData.XRefTemp1Row)xrr;

					TypedDataSets.dsModule.TranscriptRow txr = _IC.DMIModule.Transcript.FindByModNoTxnNo(dtRow.XrModNo, dtRow.XRefTxnNo);
					// If the referenced transaction number is not in that module, XrTranCD stays 0
					// and the row lands in category 3.
					if (txr != null)
					{

						vl2 = null;
						if (_IC.DMIProc.TranVal.Select("ModNo=" + txr.ModNo.ToString() + " and TxnNo=" + txr.TxnNo.ToString() + " and ValCD in (4000,6026)").Length > 0)
							vl2 = _IC.DMIProc.TranVal.Select("ModNo=" + txr.ModNo.ToString() + " and TxnNo=" + txr.TxnNo.ToString() + " and ValCD in (4000,6026)")[0]["sValue"];

						if (vl2 != null)
						{
							i = Convert.ToInt32(vl2);
							if (_ind.StaticINData.Cycles.FindByCycleNo(i) != null)
							{
								cycDt = DataUtil.IntDateToDateTime(_ind.StaticINData.Cycles.FindByCycleNo(i).StartDate);
								dtRow.XrCycdate = cycDt.ToShortDateString();
							}
						}

						dtRow.XrTranCD = txr.TranCD;
						dtRow.XrTxnDt = DataUtil.IntDateToDateTime(txr.TxnDT);
						dtRow.XrAmount = txr.TxnAMT;
						dtRow.XrAdjDt = DataUtil.IntDateToDateTime(txr.AdjDT);
						dtRow.XrUseInc = (txr.Excluded == 1);
						dtRow.XrExclCode = txr.ExcludeCD;
						dtRow.XxRefNo = txr.RefNo;
						dtRow.XrSource = (txr.Added == 1);
					}
				}
				_xrTemp1.AcceptChanges();

				//Build a list of all valid link combinations
				List<int> validLinks = new List<int>();
				foreach (TypedDataSets.StaticINData.XRefCodesRow xrList in _ind.StaticINData.XRefCodes)
				{
					// Encodes each allowed code pair as one int; for example, Code1 700 and Code2
					// 820 give 700820.
					validLinks.Add((xrList.Code1 * 1000) + xrList.Code2);
				}

				foreach (TypedDataSets.AccAnalData.XRefTemp1Row dtRow in _xrTemp1)
				{
					int whereAmI = 0;
					object whatFnd = "";
					DateTime mod1;
					DateTime mod2;
					// Each side's effective date is its adjustment date when one is set, and its
					// transaction date otherwise.
					if (dtRow.useAdjDt == DateTime.MinValue)
						mod1 = dtRow.TxnDt;
					else
						mod1 = dtRow.useAdjDt;
					if (dtRow.XrAdjDt == DateTime.MinValue)
						mod2 = dtRow.XrTxnDt;
					else
						mod2 = dtRow.XrAdjDt;

					// The checks run in order and the first failure sets the category. A row that
					// passes all five reaches the code-pair test and gets 6 or 10.
					if (whereAmI == 0)
					{
						// A zero year counts as missing here, while the selection above tested for
						// years from 1900.
						if (dtRow.XrTaxID.Length == 0 || dtRow.XRYear == 0 || dtRow.XrMonth == 0 || dtRow.XrTypeNo == 0)
							whereAmI = 1;
					}
					if (whereAmI == 0)
					{
						if (dtRow.XrModNo == 0)
							whereAmI = 2;
					}
					if (whereAmI == 0)
					{
						if (dtRow.XrTranCD == 0)
							whereAmI = 3;
					}
					if (whereAmI == 0)
					{
						// Linked amounts must be exact opposites compared as doubles, for example
						// 250.00 against -250.00; any rounding difference gives category 4.
						if ((dtRow.Amount * -1) != dtRow.XrAmount)
							whereAmI = 4;
					}
					if (whereAmI == 0)
					{
						// Transaction codes 836, 830, 710 and 716 are exempt from the date match.
						if (mod1 != mod2 && (!InList(dtRow.TranCD, new int[] { 836, 830, 710, 716 })))
							whereAmI = 5;
					}

					if (whereAmI == 0)
					{
						// The pair is accepted in either order, so TranCD 820 with XrTranCD 700
						// also matches 700820.
						if (!validLinks.Contains(dtRow.TranCD * 1000 + dtRow.XrTranCD) && !validLinks.Contains(dtRow.XrTranCD * 1000 + dtRow.TranCD))
							whereAmI = 6;
						else
							whereAmI = 10;
					}

					switch (whereAmI)
					{
						case 1:
							whatFnd = "Incomplete or Non-Existant X-Rref Data";
							break;
						case 2:
							whatFnd = "X-Ref Module is Not in the Client";
							break;
						case 3:
							whatFnd = "Transaction is Not Found in X-Ref Module";
							break;
						case 4:
							whatFnd = "Amount Inconsistancy Between X-Ref Transactions";
							break;
						case 5:
							whatFnd = "Date Inconsistancy Between X-Ref Transactions";
							break;
						case 6:
							whatFnd = "Code Inconsistancy Between X-Ref Transactions";
							break;
						case 10:
							whatFnd = "Valid Link";
							break;
						default:
							whatFnd = "Error in Category Assignment";
							break;
					}

					dtRow.prtCat = whereAmI;
					dtRow.catDesc = whatFnd.ToString();

					// Tax type descriptions are set only when the lookup finds the type; otherwise
					// TypeDesc and XrTypeDesc are left unassigned.
					if (_ind.StaticINData.TaxType.FindByTaxType(dtRow.TaxType) != null)
					{
						dtRow.TypeDesc = _ind.StaticINData.TaxType.FindByTaxType(dtRow.TaxType).sDesc;
					}

					if (_ind.StaticINData.TaxType.FindByTaxType(dtRow.XrTypeNo) != null)
					{
						dtRow.XrTypeDesc = _ind.StaticINData.TaxType.FindByTaxType(dtRow.XrTypeNo).sDesc;
					}
				}
				_xrTemp1.AcceptChanges();
			}
		}

		/// <summary>
		/// Linear search of the small code array.
		/// </summary>
		private bool InList(int item, int[] list)
		{
			return list.Contains(item);
		}
	}
}
