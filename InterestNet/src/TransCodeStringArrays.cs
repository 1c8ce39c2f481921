/*
 * Turns the TranCode table into two index-aligned arrays for a code picker: code strings and their
 * display texts. The constructor only keeps the table. loadTransCodeStringArrays then picks rows
 * by jurisdiction code, by the short-list and netting flags, and by the GATT and LCU flags, and
 * rebuilds both arrays, which TCList and TCDescList return. Every branch puts code "0" with the
 * text "Unknown" first.
 */
using System.Collections.Generic;
using TypedDataSets;

namespace InterestNet
{
	public class TransCodeStringArrays
	{
		//create string array for selecting transCode
		private string[] _TCList;
		/// <summary>
		/// _TCDescList[i] is the display text for _TCList[i]; both stay null until
		/// loadTransCodeStringArrays runs.
		/// </summary>
		private string[] _TCDescList;
		private StaticINData.TranCodeDataTable _dtTC;

		public TransCodeStringArrays(StaticINData tds)
		{
			// With a null dataset _dtTC stays null, so loading needs an instance built from a
			// non-null dataset.
			if (tds != null)
			{
				_dtTC = tds.TranCode;
			}
		}

		/// <summary>
		/// JurCD 1 without ShortList gives the full federal regular list, and JurCD 1 with
		/// ShortList gives simulated state codes plus netting or state regular codes. Any other
		/// JurCD gives the state list, where 46 also accepts TENREGSIM rows.
		/// </summary>
		public void loadTransCodeStringArrays(int JurCD, bool ShowNetting, bool ShortList, bool GATTEnabled, bool LCUEnabled)
		{
			// Use Generic lists so that the custom code can be added
			List<string> stmp = new List<string>();
			// stmp holds codes and stmp2 holds display texts; each add goes to both lists, so
			// their indexes line up.
			List<string> stmp2 = new List<string>();

			if ((JurCD == 1) && (ShortList == false))
			{
				// Federal Regular TranCodes

				// Grab all transactions that are "Regular" and "FED" in the UsedFor column in the database 
				System.Data.DataRow[] rows =
					_dtTC.Select("", "TranCD", System.Data.DataViewRowState.CurrentRows);
				// The empty filter returns every current row sorted by TranCD, so the choices
				// follow code order.
				foreach (System.Data.DataRow row in rows)
				{
					TypedDataSets.StaticINData.TranCodeRow thisRow = (TypedDataSets.StaticINData.TranCodeRow)row;
					string tmpUsedFor = thisRow.UsedFor.ToUpper();
					if ((tmpUsedFor.Contains("FED")) && (tmpUsedFor.Contains("REG")))
					{
						// The match is on the upper-cased UsedFor text, so a row such as
						// "FEDREG-G" passes the FED/REG test. It is then dropped when GATT is off,
						// and "-H" rows are dropped when LCU is off.
						if (((!LCUEnabled) && (tmpUsedFor.Contains("-H"))) || ((!GATTEnabled) && (tmpUsedFor.Contains("-G"))))
						{
							continue;
						}
						else
						{
							stmp.Add(thisRow.TranCD.ToString());
							// Codes below 5000 show their number first; for example, 1010 with
							// description "X" shows as "1010 X". Codes from 5000 up show only the
							// description.
							if (thisRow.TranCD < 5000)
							{
								stmp2.Add(thisRow.TranCD + " " + thisRow.sDesc);
							}
							else
							{
								stmp2.Add(thisRow.sDesc);
							}
						}
					}
				}

				//Add unknown
				stmp.Insert(0, "0");
				// Inserting at index 0 in both lists keeps them aligned and makes Unknown the
				// first choice.
				stmp2.Insert(0, "Unknown");
			}
			else
				if ((JurCD == 1) && (ShortList == true))
				{
					//Fed Short List TranCodes
					//Add state regular simulated

					System.Data.DataRow[] rows =
						_dtTC.Select("TranCD >= 5000 AND TranCD <= 5999 AND UsedFor = 'STTREGSIM'", "TranCD", System.Data.DataViewRowState.CurrentRows);
					foreach (System.Data.DataRow row in rows)
					{
						TypedDataSets.StaticINData.TranCodeRow thisRow = (TypedDataSets.StaticINData.TranCodeRow)row;
						stmp.Add(thisRow.TranCD.ToString());
						stmp2.Add(thisRow.sDesc);
					}

					//Add netting options if needed
					if (!ShowNetting)
					{
						//Add ability to see netting if needed
						System.Data.DataRow[] rows2 =
							_dtTC.Select("TranCD = 1010 OR TranCD = 1011", "TranCD", System.Data.DataViewRowState.CurrentRows);
						// With netting hidden, only codes 1010 and 1011 are listed, followed by
						// -9999 as an extra choice that has no table row behind it.
						foreach (System.Data.DataRow row in rows2)
						{
							TypedDataSets.StaticINData.TranCodeRow thisRow = (TypedDataSets.StaticINData.TranCodeRow)row;
							stmp.Add(thisRow.TranCD.ToString());
							stmp2.Add(thisRow.sDesc);
						}
						stmp.Add("-9999");
						stmp2.Add("------ Show Global Netting ------");
					}
					else
					{
						// With netting shown, all rows are scanned for state regular codes outside
						// 5000–5999, skipping 1111 and 1112 and applying the GATT and LCU filter.
						System.Data.DataRow[] rows2 =
							_dtTC.Select("", "TranCD", System.Data.DataViewRowState.CurrentRows);
						foreach (System.Data.DataRow row in rows2)
						{
							TypedDataSets.StaticINData.TranCodeRow thisRow = (TypedDataSets.StaticINData.TranCodeRow)row;
							string tmpUsedFor = thisRow.UsedFor.ToUpper();
							if ((thisRow.TranCD < 5000) || (thisRow.TranCD > 5999))
							{
								if ((thisRow.TranCD != 1111) && (thisRow.TranCD != 1112) &&
									 (tmpUsedFor.Contains("STT")) && (tmpUsedFor.Contains("REG")))
								{
									if (((!LCUEnabled) && (tmpUsedFor.Contains("-H"))) || ((!GATTEnabled) && (tmpUsedFor.Contains("-G"))))
									{
										continue;
									}
									else
									{
										//add selection
										stmp.Add(thisRow.TranCD.ToString());
										if (thisRow.TranCD < 5000)
										{
											stmp2.Add(thisRow.TranCD + " " + thisRow.sDesc);
										}
										else
										{
											stmp2.Add(thisRow.sDesc);
										}
									}
								}
							}
						}
					}
					//Add unknown
					stmp.Insert(0, "0");
					stmp2.Insert(0, "Unknown");
				}
				else
				{
					/*****************************/
					// STT transCodes

					//Add state regular simulated
					System.Data.DataRow[] rows =
						_dtTC.Select("", "TranCD", System.Data.DataViewRowState.CurrentRows);
					foreach (System.Data.DataRow row in rows)
					{
						TypedDataSets.StaticINData.TranCodeRow thisRow = (TypedDataSets.StaticINData.TranCodeRow)row;
						string tmpUsedFor = thisRow.UsedFor.ToUpper();
						if ((thisRow.TranCD >= 5000) && (thisRow.TranCD <= 5999))
						{
							// This uses exact equality, unlike the substring tests elsewhere;
							// JurCD 46 takes TENREGSIM rows as well as STTREGSIM.
							if ((JurCD != 46) && (tmpUsedFor == "STTREGSIM"))
							{
								stmp.Add(thisRow.TranCD.ToString());
								stmp2.Add(thisRow.sDesc);
							}
							else
								if ((JurCD == 46) && ((tmpUsedFor == "STTREGSIM") || (tmpUsedFor == "TENREGSIM")))
								{
									stmp.Add(thisRow.TranCD.ToString());
									stmp2.Add(thisRow.sDesc);
								}
						}
					}
					//Add netting options if needed
					if (!ShowNetting)
					{
						//Add ability to see netting if needed
						System.Data.DataRow[] rows2 =
							_dtTC.Select("TranCD = 1010 OR TranCD = 1011", "TranCD", System.Data.DataViewRowState.CurrentRows);
						foreach (System.Data.DataRow row in rows2)
						{
							TypedDataSets.StaticINData.TranCodeRow thisRow = (TypedDataSets.StaticINData.TranCodeRow)row;
							stmp.Add(thisRow.TranCD.ToString());
							stmp2.Add(thisRow.sDesc);
						}
						stmp.Add("-9999");
						stmp2.Add("------ Show Global Netting ------");
					}
					else
					{
						// Reuses the rows from the first select, which already holds every current
						// row sorted by TranCD.
						foreach (System.Data.DataRow row in rows)
						{
							TypedDataSets.StaticINData.TranCodeRow thisRow = (TypedDataSets.StaticINData.TranCodeRow)row;
							string tmpUsedFor = thisRow.UsedFor.ToUpper();
							if ((thisRow.TranCD < 5000) || (thisRow.TranCD > 5999))
							{
								if ((thisRow.TranCD != 1111) && (thisRow.TranCD != 1112) &&
									 (tmpUsedFor.Contains("STT")) && (tmpUsedFor.Contains("REG")))
								{
									if (((!LCUEnabled) && (tmpUsedFor.Contains("-H"))) || ((!GATTEnabled) && (tmpUsedFor.Contains("-G"))))
									{
										continue;
									}
									else
									{
										//add selection
										stmp.Add(thisRow.TranCD.ToString());
										if (thisRow.TranCD < 5000)
										{
											stmp2.Add(thisRow.TranCD + " " + thisRow.sDesc);
										}
										else
										{
											stmp2.Add(thisRow.sDesc);
										}
									}
								}
							}
						}
					}

					//Add unknown
					stmp.Insert(0, "0");
					stmp2.Insert(0, "Unknown");
				}

			//Join into a string array
			_TCList = new string[stmp.Count];
			_TCDescList = new string[stmp2.Count];
			for (int i = 0; i < stmp.Count; i++)
			{
				_TCList[i] = stmp[i];
				_TCDescList[i] = stmp2[i];
			}
		}

		/// <summary>
		/// Get the string array.  Must call loadTransCodeStringArrays first
		/// </summary>
		public string[] TCList
		{
			get {
				// Returns the stored array itself, so changes made by a caller show up here; it is
				// null before the first load.
				return _TCList;
			}
		}

		/// <summary>
		/// Get the description strings.
		/// </summary>
		public string[] TCDescList
		{
			get {
				return _TCDescList;
			}
		}


	} // end public class TransCodeStringArrays

}
