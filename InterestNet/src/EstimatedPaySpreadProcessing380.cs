/*
 * Sets up the FarPoint Spread grids of the estimated-payment form according to penalty number and
 * form year, stores and restores panel heights in the shared EstPayGridSize holder, and builds the
 * default corporate estimated-payment penalty data from transcript rows. SetDefualPenaltyCorp
 * fills the fuel, payment, credit and withholding tables from TxnFiltered, works out the tax-year
 * start, form year and installment dates, then adds a calculation row and adds or updates the
 * penalty summary row. It copies _prevTaxAmount into PriorTax, which GetPriorYearTax sets, so that
 * call has to come first for the prior-year figure to appear. ResizePart1Grid raises SettingSize
 * while it applies stored heights, and SaveGridSize does nothing while that flag is set.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using System.Globalization;
using TypedDataSets;
using System.Drawing;

namespace InterestNet
{
	public sealed partial class EstimatedPaySpreadProcessing
	{
		/// <summary>
		/// Builds the one-row sprPart4 sheet. Penalty 101001 with form year 2003 or 2004 gets 9
		/// columns: locked text at 0, 1, 2 and 8, and numbers at 3 to 7. Every other case gets 8
		/// columns: locked text at 0, 1, 2 and 7, and numbers at 3 to 6.
		/// </summary>
		private void SetUpPart2InstallmentGrid()
		{
			_estPayForm.sprPart4.EditModeReplace = true;
			_estPayForm.sprPart4.EditModePermanent = false;
			_estPayForm.sprPart4_Sheet1.RowHeader.Visible = false;
			_estPayForm.sprPart4_Sheet1.ColumnHeader.Visible = false;
			InputMap im;
			im = _estPayForm.sprPart4.GetInputMap(InputMapMode.WhenAncestorOfFocused);
			// Return is mapped in both input maps, so Enter moves to the next column (wrapping at
			// the row end) whether the spread or its editor has focus.
			im.Put(new Keystroke(Keys.Return, Keys.None), SpreadActions.MoveToNextColumnWrap);
			im = _estPayForm.sprPart4.GetInputMap(InputMapMode.WhenFocused);
			im.Put(new Keystroke(Keys.Return, Keys.None), SpreadActions.MoveToNextColumnWrap);
			if (_penNo == 101001)
			{
				// The column count must match the later width and cell-type code, which uses index
				// 8 only in the 2003/2004 case.
				_estPayForm.sprPart4_Sheet1.Columns.Count = (InList(_formYear, new int[] { 2003, 2004 }) ? 9 : 8);
			}
			else
				_estPayForm.sprPart4_Sheet1.Columns.Count = 8;
			_estPayForm.sprPart4_Sheet1.Rows.Count = 1;
			_estPayForm.sprPart4_Sheet1.Columns[0].Resizable = false;
			_estPayForm.sprPart4_Sheet1.Rows[0].Resizable = false;
			_estPayForm.sprPart4_Sheet1.GrayAreaBackColor = System.Drawing.Color.Gainsboro;
			_estPayForm.sprPart4_Sheet1.Rows[0].BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
			_estPayForm.sprPart4.HorizontalScrollBarPolicy = ScrollBarPolicy.Never;
			_estPayForm.sprPart4.VerticalScrollBarPolicy = ScrollBarPolicy.Always;
			if (_penNo == 101001)
			{
				if (!(InList(_formYear, new int[] { 2003, 2004 })))
				{
					// Outside 2003/2004 this layout is the same as the non-101001 default below;
					// the 2003/2004 branch narrows column 1 to Col2755Width and adds column 8.
					_estPayForm.sprPart4_Sheet1.Columns[0].Width = _estPayForm.Col325Width;
					_estPayForm.sprPart4_Sheet1.Columns[1].Width = _estPayForm.Col4255Width;
					_estPayForm.sprPart4_Sheet1.Columns[2].Width = _estPayForm.Col325Width;
					_estPayForm.sprPart4_Sheet1.Columns[3].Width = _estPayForm.Col1500Width;
					_estPayForm.sprPart4_Sheet1.Columns[4].Width = _estPayForm.Col1500Width;
					_estPayForm.sprPart4_Sheet1.Columns[5].Width = _estPayForm.Col1500Width;
					_estPayForm.sprPart4_Sheet1.Columns[6].Width = _estPayForm.Col1500Width;
					_estPayForm.sprPart4_Sheet1.Columns[7].Width = _estPayForm.Col325Width;
				}
				else
				{
					_estPayForm.sprPart4_Sheet1.Columns[0].Width = _estPayForm.Col325Width;
					_estPayForm.sprPart4_Sheet1.Columns[1].Width = _estPayForm.Col2755Width;
					_estPayForm.sprPart4_Sheet1.Columns[2].Width = _estPayForm.Col325Width;
					_estPayForm.sprPart4_Sheet1.Columns[3].Width = _estPayForm.Col1500Width;
					_estPayForm.sprPart4_Sheet1.Columns[4].Width = _estPayForm.Col1500Width;
					_estPayForm.sprPart4_Sheet1.Columns[5].Width = _estPayForm.Col1500Width;
					_estPayForm.sprPart4_Sheet1.Columns[6].Width = _estPayForm.Col1500Width;
					_estPayForm.sprPart4_Sheet1.Columns[7].Width = _estPayForm.Col1500Width;
					_estPayForm.sprPart4_Sheet1.Columns[8].Width = _estPayForm.Col325Width;
				}
			}
			else
			{
				_estPayForm.sprPart4_Sheet1.Columns[0].Width = _estPayForm.Col325Width;
				_estPayForm.sprPart4_Sheet1.Columns[1].Width = _estPayForm.Col4255Width;
				_estPayForm.sprPart4_Sheet1.Columns[2].Width = _estPayForm.Col325Width;
				_estPayForm.sprPart4_Sheet1.Columns[3].Width = _estPayForm.Col1500Width;
				_estPayForm.sprPart4_Sheet1.Columns[4].Width = _estPayForm.Col1500Width;
				_estPayForm.sprPart4_Sheet1.Columns[5].Width = _estPayForm.Col1500Width;
				_estPayForm.sprPart4_Sheet1.Columns[6].Width = _estPayForm.Col1500Width;
				_estPayForm.sprPart4_Sheet1.Columns[7].Width = _estPayForm.Col325Width;
			}
			// The sheet has a single row, sized from gridrowheight cast to float.
			_estPayForm.sprPart4_Sheet1.Rows[0].Height = (float)gridrowheight;

			// This column is ReadOnly
			TextCellType tc1 = new TextCellType();
			// Column 0 accepts at most 12 characters, is centred and is locked against editing.
			tc1.MaxLength = 12;
			_estPayForm.sprPart4_Sheet1.Columns[0].CellType = tc1;
			_estPayForm.sprPart4_Sheet1.Columns[0].HorizontalAlignment = CellHorizontalAlignment.Center;
			_estPayForm.sprPart4_Sheet1.Columns[0].VerticalAlignment = CellVerticalAlignment.Bottom;
			_estPayForm.sprPart4_Sheet1.Columns[0].Locked = true;

			TextCellType tc2 = new TextCellType();
			// Column 1 takes up to 150 characters and is locked as well, so users cannot type into
			// any of the text columns of this grid.
			tc2.MaxLength = 150;
			_estPayForm.sprPart4_Sheet1.Columns[1].CellType = tc2;
			_estPayForm.sprPart4_Sheet1.Columns[1].VerticalAlignment = CellVerticalAlignment.Bottom;
			_estPayForm.sprPart4_Sheet1.Columns[1].Locked = true;

			// This column is ReadOnly
			TextCellType tc3 = new TextCellType();
			tc3.MaxLength = 12;
			_estPayForm.sprPart4_Sheet1.Columns[2].CellType = tc3;
			_estPayForm.sprPart4_Sheet1.Columns[2].HorizontalAlignment = CellHorizontalAlignment.Center;
			_estPayForm.sprPart4_Sheet1.Columns[2].VerticalAlignment = CellVerticalAlignment.Bottom;
			_estPayForm.sprPart4_Sheet1.Columns[2].Locked = true;

			// Columns 3 to 6 each get their own NumberCellType instance with the same settings:
			// two decimals, values from 0 to 999999999999.99, and thousands separators.
			NumberCellType nc4 = new NumberCellType();
			nc4.DecimalPlaces = 2;
			nc4.LeadingZero = LeadingZero.Yes;
			nc4.MaximumValue = 999999999999.99;
			nc4.MinimumValue = 0;
			nc4.NegativeFormat = NegativeFormat.Sign;
			nc4.NegativeRed = true;
			nc4.ShowSeparator = true;
			_estPayForm.sprPart4_Sheet1.Columns[3].CellType = nc4;
			_estPayForm.sprPart4_Sheet1.Columns[3].VerticalAlignment = CellVerticalAlignment.Bottom;

			NumberCellType nc5 = new NumberCellType();
			nc5.DecimalPlaces = 2;
			nc5.LeadingZero = LeadingZero.Yes;
			nc5.MaximumValue = 999999999999.99;
			nc5.MinimumValue = 0;
			nc5.NegativeFormat = NegativeFormat.Sign;
			nc5.NegativeRed = true;
			nc5.ShowSeparator = true;
			_estPayForm.sprPart4_Sheet1.Columns[4].CellType = nc5;
			_estPayForm.sprPart4_Sheet1.Columns[4].VerticalAlignment = CellVerticalAlignment.Bottom;

			NumberCellType nc6 = new NumberCellType();
			nc6.DecimalPlaces = 2;
			nc6.LeadingZero = LeadingZero.Yes;
			nc6.MaximumValue = 999999999999.99;
			nc6.MinimumValue = 0;
			nc6.NegativeFormat = NegativeFormat.Sign;
			nc6.NegativeRed = true;
			nc6.ShowSeparator = true;
			_estPayForm.sprPart4_Sheet1.Columns[5].CellType = nc6;
			_estPayForm.sprPart4_Sheet1.Columns[5].VerticalAlignment = CellVerticalAlignment.Bottom;

			NumberCellType nc7 = new NumberCellType();
			nc7.DecimalPlaces = 2;
			nc7.LeadingZero = LeadingZero.Yes;
			nc7.MaximumValue = 999999999999.99;
			nc7.MinimumValue = 0;
			nc7.NegativeFormat = NegativeFormat.Sign;
			nc7.NegativeRed = true;
			nc7.ShowSeparator = true;
			_estPayForm.sprPart4_Sheet1.Columns[6].CellType = nc7;
			_estPayForm.sprPart4_Sheet1.Columns[6].VerticalAlignment = CellVerticalAlignment.Bottom;

			if (_penNo == 101001)
			{
				if (!(InList(_formYear, new int[] { 2003, 2004 })))
				{
					// The last column (7) is a locked, centred text cell of up to 12 characters,
					// like columns 0 and 2.
					TextCellType tc = new TextCellType();
					tc.MaxLength = 12;
					_estPayForm.sprPart4_Sheet1.Columns[7].CellType = tc;
					_estPayForm.sprPart4_Sheet1.Columns[7].HorizontalAlignment = CellHorizontalAlignment.Center;
					_estPayForm.sprPart4_Sheet1.Columns[7].VerticalAlignment = CellVerticalAlignment.Bottom;
					_estPayForm.sprPart4_Sheet1.Columns[7].Locked = true;
				}
				else
				{
					// In 2003 and 2004 column 7 becomes a fifth right-aligned number column, and
					// the locked text column moves to index 8.
					NumberCellType tc = new NumberCellType();
					tc.DecimalPlaces = 2;
					tc.LeadingZero = LeadingZero.Yes;
					tc.MaximumValue = 999999999999.99;
					tc.MinimumValue = 0;
					tc.NegativeFormat = NegativeFormat.Sign;
					tc.NegativeRed = true;
					tc.ShowSeparator = true;
					_estPayForm.sprPart4_Sheet1.Columns[7].CellType = tc;
					_estPayForm.sprPart4_Sheet1.Columns[7].VerticalAlignment = CellVerticalAlignment.Bottom;
					_estPayForm.sprPart4_Sheet1.Columns[7].HorizontalAlignment = CellHorizontalAlignment.Right;
					TextCellType tcz = new TextCellType();
					tcz.MaxLength = 12;
					_estPayForm.sprPart4_Sheet1.Columns[8].CellType = tcz;
					_estPayForm.sprPart4_Sheet1.Columns[8].HorizontalAlignment = CellHorizontalAlignment.Center;
					_estPayForm.sprPart4_Sheet1.Columns[8].VerticalAlignment = CellVerticalAlignment.Bottom;
					_estPayForm.sprPart4_Sheet1.Columns[8].Locked = true;
				}
			}
			else
			{
				TextCellType tc = new TextCellType();
				tc.MaxLength = 12;
				_estPayForm.sprPart4_Sheet1.Columns[7].CellType = tc;
				_estPayForm.sprPart4_Sheet1.Columns[7].HorizontalAlignment = CellHorizontalAlignment.Center;
				_estPayForm.sprPart4_Sheet1.Columns[7].VerticalAlignment = CellVerticalAlignment.Bottom;
				_estPayForm.sprPart4_Sheet1.Columns[7].Locked = true;
			}
		}
		/// <summary>
		/// Saves the current size of the grid.
		/// </summary>
		public void SaveGridSize()
		{
			// SettingSize is true only while ResizePart1Grid is applying stored heights; returning
			// here keeps those height changes from being written back into the size holder.
			if (SettingSize)
				return;
			_IC.MainFrm.SH.EstPayGridSize.PnlTopHeight211 = _estPayForm.pnlTopHolder.Height;
			// Form years 2005 and later store pnlSp1's height. Earlier years store sprPart1's
			// height: 1988 to 2004 and years up to 1982 share PnlSp1Height49Corp, and 1983 to 1987
			// use PnlSp1Height65Corp.
			if (_formYear >= 2005)
			{
				_IC.MainFrm.SH.EstPayGridSize.PnlSp1Height148 = _estPayForm.pnlSp1.Height;
			}
			else
			{
				if (Convert.ToBoolean(DataUtil.Between<int>(System.Convert.ToInt32(_formYear), 1988, 2004)))
				{
					_IC.MainFrm.SH.EstPayGridSize.PnlSp1Height49Corp = _estPayForm.sprPart1.Height;
				}
				else if (Convert.ToBoolean(InList(System.Convert.ToInt32(_formYear), new int[] { 1983, 1984, 1985, 1986, 1987 })))
				{
					_IC.MainFrm.SH.EstPayGridSize.PnlSp1Height65Corp = _estPayForm.sprPart1.Height;
				}
				else if (_formYear <= 1982)
				{
					_IC.MainFrm.SH.EstPayGridSize.PnlSp1Height49Corp = _estPayForm.sprPart1.Height;
				}
			}
		}
		/// <summary>
		/// Resize the Penalty Grid.
		/// </summary>
		private void ResizePart1Grid()
		{
			// Raised before any height is assigned and cleared at the end, so SaveGridSize skips
			// the size changes this method makes.
			SettingSize = true;
			_estPayForm.pnlTopHolder.Height = _IC.MainFrm.SH.EstPayGridSize.PnlTopHeight211;
			// Picks the Part 1 row count, the stored panel height and the caption by form year.
			// For example, 1986 matches the 1983 to 1987 list, giving 4 rows, PnlSp1Height65Corp
			// and "Exceptions to the Penalty". For 2005 and later the caption goes on lblPart2,
			// and ResizePart2Grid sets lblPart1.
			if (_formYear >= 2005)
			{
				_part1GridRowQty = 3;
				_estPayForm.pnlSp1.Height = _IC.MainFrm.SH.EstPayGridSize.PnlSp1Height148;
				_estPayForm.lblPart2.Text = "Part II Reasons for Filing";
			}
			else
			{
				
				if (Convert.ToBoolean(DataUtil.Between<int>(System.Convert.ToInt32(_formYear), 1988, 2004)))
				{
					_part1GridRowQty = 3;
					_estPayForm.pnlSp1.Height = _IC.MainFrm.SH.EstPayGridSize.PnlSp1Height49Corp;
					// Within 1988 to 2004, only 1995 and later get the "Part I" prefix on the
					// caption.
					if (_formYear >= 1995)
					{
						_estPayForm.lblPart1.Text = "Part I Reasons for Filing";
					}
					else
					{
						_estPayForm.lblPart1.Text = "Reasons for Filing";
					}
				}
				else if (Convert.ToBoolean(InList(System.Convert.ToInt32(_formYear), new int[] { 1983, 1984, 1985, 1986, 1987 })))
				{
					_part1GridRowQty = 4;
					_estPayForm.pnlSp1.Height = _IC.MainFrm.SH.EstPayGridSize.PnlSp1Height65Corp;
					_estPayForm.lblPart1.Text = "Exceptions to the Penalty";
				}
				else if (_formYear <= 1982)
				{
					_part1GridRowQty = 3;
					_estPayForm.pnlSp1.Height = _IC.MainFrm.SH.EstPayGridSize.PnlSp1Height49Corp;
					_estPayForm.lblPart1.Text = "Exceptions to the Penalty";
				}
			}
			// The row count is applied after the branch, so a form year matching none of the
			// branches keeps whatever _part1GridRowQty already held.
			_estPayForm.sprPart1_Sheet1.Rows.Count = _part1GridRowQty;
			SettingSize = false;
		}
		/// <summary>
		/// Resize the Penalty Grid.
		/// </summary>
		private void ResizePart2Grid()
		{
			// Part 2 row counts by form year: 8 for 2005 and later, 1995 to 2004, 1994 and 1988 to
			// 1990; 9 for 1991 to 1993; 6 for 1987; 7 for 1986 and earlier. The 2005+ branch sets
			// lblPart1 rather than lblPart2, which ResizePart1Grid sets for those years.
			if (_formYear >= 2005)
			{
				_part2GridRowQty = 8;
				_estPayForm.lblPart1.Text = "Part I Required Annual Payment";

			}
			else if (Convert.ToBoolean(DataUtil.Between<int>(System.Convert.ToInt32(_formYear), 1995, 2004)))
			{
				_part2GridRowQty = 8;
				_estPayForm.lblPart2.Text = "Part II Figuring the Underpayment";
			}
			else if (_formYear == (1994))
			{
				_part2GridRowQty = 8;
				_estPayForm.lblPart2.Text = "Figuring the Underpayment";
			}
			else if (Convert.ToBoolean(InList(System.Convert.ToInt32(_formYear), new int[] { 1991, 1992, 1993 })))
			{
				_part2GridRowQty = 9;
				_estPayForm.lblPart2.Text = "Figuring the Underpayment";
			}
			else if (Convert.ToBoolean(InList(System.Convert.ToInt32(_formYear), new int[] { 1988, 1989, 1990 })))
			{
				_part2GridRowQty = 8;
				_estPayForm.lblPart2.Text = "Figuring the Underpayment";
			}
			else if (_formYear == 1987)
			{
				_part2GridRowQty = 6;
				_estPayForm.lblPart2.Text = "Figuring the Underpayment";
			}
			else if (_formYear <= 1986)
			{
				_part2GridRowQty = 7;
				_estPayForm.lblPart2.Text = "Figuring the Underpayment";
			}
			// As in ResizePart1Grid, an unmatched year leaves the earlier _part2GridRowQty in
			// place.
			_estPayForm.sprPart2_Sheet1.Rows.Count = _part2GridRowQty;
		}

		/// <summary>
		/// Resize the Optional Part 4 Installment method Grid.
		/// </summary>
		/// <remarks>
		/// This grid should not be displayed
		/// </remarks>
		private void ResizePart2InstallmentGrid()
		{
			// The Part 4 label is hidden and its panel shrunk to 5 pixels, yet the sheet still
			// receives 15 rows.
			_estPayForm.lblPart4.Visible = false;
			_estPayForm.pnlPart4.Height = 5;
			_part4GridRowQty = 15;
			_estPayForm.sprPart4_Sheet1.Rows.Count = _part4GridRowQty;
		}

		/// <summary>
		/// Gets the prior year tax amount.
		/// </summary>
		private void GetPriorYearTax()
		{
			dsModule.ModuleRow prevMod = null;
			// Reset first, so the result is 0 when no prior-year module is found.
			_prevTaxAmount = 0;

			// The first lookup wants a module with the same IDNo, TaxType, TaxMonth and ModDesc
			// for TaxYear minus one; single quotes in ModDesc are doubled, as the DataTable filter
			// syntax requires. When several rows match, the first one is used.
			if (_IC.DMIModule.Module.Select("IDNo='" + _module.IDNo + "' and TaxType = " + _module.TaxType + " and TaxYear = " + (_module.TaxYear - 1) + " and TaxMonth = " + _module.TaxMonth + " and ModDesc='" + _module.ModDesc.Replace("'", "''") + "'").Length > 0)
				prevMod = (dsModule.ModuleRow)(_IC.DMIModule.Module.Select("IDNo='" + _module.IDNo + "' and TaxType = " + _module.TaxType + " and TaxYear = " + (_module.TaxYear - 1) + " and TaxMonth = " + _module.TaxMonth + " and ModDesc='" + _module.ModDesc.Replace("'", "''") + "'")[0]);
			if (prevMod == null)
			{
					// If nothing matches with ModDesc, the search is repeated without it, so any
					// module of the prior year and same month counts.
					if (_IC.DMIModule.Module.Select("IDNo='" + _module.IDNo + "' and TaxType = " + _module.TaxType + " and TaxYear = " + (_module.TaxYear - 1) + " and TaxMonth = " + _module.TaxMonth).Length > 0)
						prevMod = (dsModule.ModuleRow)(_IC.DMIModule.Module.Select("IDNo='" + _module.IDNo + "' and TaxType = " + _module.TaxType + " and TaxYear = " + (_module.TaxYear - 1) + " and TaxMonth = " + _module.TaxMonth)[0]);
			}

			if (!(prevMod == null))
			{
				double priorTaxTxns = 0;
				double priorTaxAssess = 0;
				TypedDataSets.dsModule.TranscriptRow txn;
				TypedDataSets.dsModule.TranscriptRow txz;

				// Adds up the prior module's non-excluded 150 and 766 amounts. For example, 150
				// rows of 1000 and 250 plus a 766 row of -300 give 950.
				foreach (DataRow drFuel in _IC.DMIModule.Transcript.Select("ModNo = " + prevMod.ModNo + " and TranCD = 150 and Excluded = 0"))
				{
					txn = (TypedDataSets.dsModule.TranscriptRow)drFuel;
					priorTaxTxns = priorTaxTxns + txn.TxnAMT;
				}
				foreach (DataRow drFuel in _IC.DMIModule.Transcript.Select("ModNo = " + prevMod.ModNo + " and TranCD = 766 and Excluded = 0"))
				{
					txz = (TypedDataSets.dsModule.TranscriptRow)drFuel;
					priorTaxAssess = priorTaxAssess + txz.TxnAMT;
				}
				_prevTaxAmount = (priorTaxTxns + priorTaxAssess);
			}
		}
		/// <summary>
		/// Sets up the default Estimated Payment penalty NET-38 fields.
		/// </summary>

		private void SetDefualPenaltyCorp()
		{
			// The corporate penalty dataset is created on first use and reused after that.
			if (_IC.DMIPenEstPayCorp == null)
				_IC.DMIPenEstPayCorp = new TypedDataSets.dsPenEstPayCorp();

			// First, find Fuel excise taxes and place into table if needed
			TypedDataSets.dsModule.TranscriptRow txn1;
			int perMon;
			int defMon;
			foreach (DataRow dr in TxnFiltered.Select("ModNo=" + _modNo + " and TranCD=766 and Excluded = 0"))
			{
				txn1 = (TypedDataSets.dsModule.TranscriptRow)dr;

				// A 766 transaction is added as a fuel row only when neither the 6239 nor the 5076
				// value is "253" for it. A null DMIProc means neither check can hold, so the
				// row is added.
				if (_IC.DMIProc == null || _IC.DMIProc.TranVal.FindByModNoTxnNoValCDsValue(_modNo, txn1.TxnNo, 6239, "253") == null)
				{
					// The PenEstCorpFuel lookup below keeps the same transaction from being added
					// twice when this method runs again.
					if (_IC.DMIProc == null || _IC.DMIProc.TranVal.FindByModNoTxnNoValCDsValue(_modNo, txn1.TxnNo, 5076, "253") == null)
					{
						if (IC.DMIPenEstPayCorp.PenEstCorpFuel.FindByModNoTxnNo(_modNo, txn1.TxnNo) == null)
						{
							_IC.DMIPenEstPayCorp.PenEstCorpFuel.AddPenEstCorpFuelRow(_modNo, txn1.TxnNo);
						}
					}
				}
			}

			// Second, calculate a few Dates
			_assetsBillion = 0;
			// The tax-year start is found by going back 12 months from _taxYearEnd and then
			// stepping forward one day at a time until the month changes. For example, an end of
			// 2021-06-30 gives 2020-06-30 and then 2020-07-01. A mid-month end such as 2021-06-15
			// also lands on 2020-07-01.
			_perMonths = 12;
			_taxYearStart = _taxYearEnd.AddMonths(_perMonths * -1);
			perMon = _taxYearStart.Month;
			do
			{
				_taxYearStart = _taxYearStart.AddDays(1.0);
				defMon = _taxYearStart.Month;
			} while (!(perMon != defMon));
			SetSeptYear();

			SetFormYearsCorp(1);
			// Setting DataSource to null first makes the combo rebind even when _formYears is the
			// same list object. SetByMethodCode is raised only around this rebinding and the text
			// assignment.
			_estPayProc.SetByMethodCode = true;
			_estPayProc.cmbFormYears.DataSource = null;
			_estPayProc.cmbFormYears.DataSource = _formYears;
			_estPayProc.cmbFormYears.Text = Convert.ToString(_formYear);
			_estPayProc.SetByMethodCode = false;
			// Called before the payment bucketing, which reads _calcInstDate1 to _calcInstDate6
			// and _returnDue.
			SetInstallmentDates();
			//Third, if Co, Figure "First three Columns" Current Period info and Period
			if (Convert.ToBoolean(_tcList == 0))
			{
				foreach (DataRow dr in TxnFiltered.Select("ModNo =" + _modNo + " and TranCD in (430,660,610,5010) and Excluded=0", ""))
				{
					TypedDataSets.dsModule.TranscriptRow txn = (TypedDataSets.dsModule.TranscriptRow)dr;

					if (Convert.ToBoolean(DataUtil.Between<DateTime>(DataUtil.IntDateToDateTime(txn.TxnDT), DateTime.Parse("01/01/1954", System.Globalization.CultureInfo.InvariantCulture), _calcInstDate1.AddDays(7.0))))
					{
						_IC.DMIPenEstPayCorp.PenEstCorpPayments.AddPenEstCorpPaymentsRow(_modNo, 1, txn.TxnNo);
					}
					else if (DataUtil.Between<DateTime>(DataUtil.IntDateToDateTime(txn.TxnDT), _defper == 2 ? _calcInstDate6.AddDays(8.0) : _calcInstDate1.AddDays(8.0), _calcInstDate2.AddDays(7.0)))
					{
						_IC.DMIPenEstPayCorp.PenEstCorpPayments.AddPenEstCorpPaymentsRow(_modNo, 2, txn.TxnNo);
					}
					else if (DataUtil.Between<DateTime>(DataUtil.IntDateToDateTime(txn.TxnDT), _defper == 3 ? _calcInstDate6.AddDays(8.0) : _calcInstDate2.AddDays(8.0), _calcInstDate3.AddDays(7.0)))
					{
						_IC.DMIPenEstPayCorp.PenEstCorpPayments.AddPenEstCorpPaymentsRow(_modNo, 3, txn.TxnNo);
					}
					else if (DataUtil.Between<DateTime>(DataUtil.IntDateToDateTime(txn.TxnDT), _defper == 4 ? _calcInstDate6.AddDays(8.0) : _calcInstDate3.AddDays(8.0), _calcInstDate4.AddDays(7.0)))
					{
						_IC.DMIPenEstPayCorp.PenEstCorpPayments.AddPenEstCorpPaymentsRow(_modNo, 4, txn.TxnNo);
					}
					else if (DataUtil.Between<DateTime>(DataUtil.IntDateToDateTime(txn.TxnDT), _calcInstDate4.AddDays(8.0), _returnDue))
					{
						_IC.DMIPenEstPayCorp.PenEstCorpPayments.AddPenEstCorpPaymentsRow(_modNo, 5, txn.TxnNo);
					}
					else if (DataUtil.Between<DateTime>(DataUtil.IntDateToDateTime(txn.TxnDT), _defper == 2 ? _calcInstDate1.AddDays(8.0) : _defper == 3 ? _calcInstDate2.AddDays(8.0) : _defper == 4 ? _calcInstDate3.AddDays(8.0) : _defper == 5 ? (_calcInstDate4.AddDays(8.0)) : DateTime.MinValue, _calcInstDate6.AddDays(7.0)))
					{
						_IC.DMIPenEstPayCorp.PenEstCorpPayments.AddPenEstCorpPaymentsRow(_modNo, 6, txn.TxnNo);
					}
				}
			}
			TypedDataSets.dsModule.TranscriptRow txz;
			// Each non-excluded 710 or 716 transaction is added as a credit row, with no check for
			// an existing row.
			foreach (DataRow drCred in TxnFiltered.Select("ModNo =" + _modNo + " and TranCD in (710,716) and Excluded=0", ""))
			{
				txz = (TypedDataSets.dsModule.TranscriptRow)drCred;
				_IC.DMIPenEstPayCorp.PenEstCorpCredElec.AddPenEstCorpCredElecRow(_modNo, txz.TxnNo);
			}

			TypedDataSets.dsModule.TranscriptRow txx;
			// Withholding rows (806) are added only if the module and transaction pair is not
			// already present.
			foreach (DataRow drWith in TxnFiltered.Select("ModNo =" + _modNo + " and TranCD in (806) and Excluded=0", ""))
			{
				txx = (TypedDataSets.dsModule.TranscriptRow)drWith;
				if (_IC.DMIPenEstPayCorp.PenEstCorpWith.FindByModNoTxnNo(_modNo, txx.TxnNo) == null)
				{
					_IC.DMIPenEstPayCorp.PenEstCorpWith.AddPenEstCorpWithRow(_modNo, txx.TxnNo);
				}
			}

			double taxAmt = 0;
			// With _tcList 0, current tax is the sum of all non-excluded 150 rows from the full
			// Transcript table. Otherwise it is the amount of the first 5000 row from TxnFiltered
			// in RefNo order, or 0 if there is none.
			if (_tcList == 0)
			{
				foreach (DataRow Lbx in _IC.DMIModule.Transcript.Select("TranCD=150 and Excluded=0 and ModNo=" + _modNo))
				{
					TypedDataSets.dsModule.TranscriptRow txc = (TypedDataSets.dsModule.TranscriptRow)Lbx;
					taxAmt = taxAmt + txc.TxnAMT;
				}
			}
			else
			{
				foreach (DataRow dr in TxnFiltered.Select("ModNo=" + _modNo, "RefNo"))
				{
					TypedDataSets.dsModule.TranscriptRow tx = (TypedDataSets.dsModule.TranscriptRow)dr;
					if (tx.TranCD == 5000)
					{
						taxAmt += tx.TxnAMT;
						break;
					}
				}
			}
			// Fourth, set values for corp
			TypedDataSets.dsPenEstPayCorp.PenEstCorpCalcRow pec = _IC.DMIPenEstPayCorp.PenEstCorpCalc.NewPenEstCorpCalcRow();

			pec.ModNo = _modNo;
			pec.PenNo = 101001;
			// PriorTax takes whatever _prevTaxAmount holds now; due dates 1 to 4 and 6 are stored
			// as integer dates.
			pec.CurrentTax = taxAmt;
			pec.PriorTax = _prevTaxAmount;
			pec.InstDueDT1 = DataUtil.DateTimeToIntDate(_calcInstDate1);
			pec.InstDueDT2 = DataUtil.DateTimeToIntDate(_calcInstDate2);
			pec.InstDueDT3 = DataUtil.DateTimeToIntDate(_calcInstDate3);
			pec.InstDueDT4 = DataUtil.DateTimeToIntDate(_calcInstDate4);
			pec.InstDueDT6 = DataUtil.DateTimeToIntDate(_calcInstDate6);
			pec.FormYR = _formYear;
			_IC.DMIPenEstPayCorp.PenEstCorpCalc.AddPenEstCorpCalcRow(pec);


			TypedDataSets.dsModule.PenaltySummaryRow psRow;
			// The summary row for penalty 101001 is created if missing; otherwise only its
			// return-due and run-to dates are refreshed.
			if (_penaltySummary.FindByModNoPenNo(_modNo, 101001) == null)
			{
				psRow = _penaltySummary.NewPenaltySummaryRow();
				psRow.ModNo = _modNo;
				psRow.PenNo = 101001;
				psRow.RetDueDT = DataUtil.DateTimeToIntDate(_returnDue);
				psRow.RunToDT = DataUtil.DateTimeToIntDate(_runTo);
				_penaltySummary.AddPenaltySummaryRow(psRow);
			}
			else
			{
				_penaltySummary.FindByModNoPenNo(_modNo, 101001).RetDueDT = DataUtil.DateTimeToIntDate(_returnDue);
				_penaltySummary.FindByModNoPenNo(_modNo, 101001).RunToDT = DataUtil.DateTimeToIntDate(_runTo);
			}
		}
	}
}
