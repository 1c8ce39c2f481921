using System;
using System.Drawing;
using IxdaRix;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

namespace InterestNet
{
	public sealed partial class ScheduleASpreadProcessing
	{
		
		/// <summary>
		/// Expects _partNo to be 1 or 2; any other value leaves only the header labels and the
		/// reset pass. _formYear must print as at least four characters, because the two-digit year
		/// is cut from characters 2 and 3.
		/// </summary>
		private void LoadGrid2000Ind()
		{
			// Despite its name this is a double. lngTemp and dblTemp carry values read from
			// _flexData into description text, and each form line overwrites them before use.
			double lngTemp;
			double dblTemp;
			
			NumberCellType numCellType = new NumberCellType();
			numCellType.DecimalPlaces = 0;
			numCellType.LeadingZero = LeadingZero.UseRegional;
			numCellType.MaximumValue = 999999999999.0D;
			numCellType.MinimumValue = - 999999999999.0D;
			numCellType.NegativeFormat = NegativeFormat.UseRegional;
			numCellType.NegativeRed = true;
			
			NumberCellType adjCellType = new NumberCellType();
			adjCellType.DecimalPlaces = 1;
			adjCellType.LeadingZero = LeadingZero.UseRegional;
			adjCellType.MaximumValue = 999999999999.9D;
			adjCellType.MinimumValue = - 999999999999.9D;
			adjCellType.NegativeFormat = NegativeFormat.UseRegional;
			adjCellType.NegativeRed = true;
			
			NumberCellType moneyCellType = new NumberCellType();
			moneyCellType.DecimalPlaces = 2;
			moneyCellType.LeadingZero = LeadingZero.UseRegional;
			moneyCellType.ShowSeparator = true;
			moneyCellType.MaximumValue = 99999999999.99D;
			moneyCellType.MinimumValue = - 99999999999.99D;
			moneyCellType.NegativeFormat = NegativeFormat.UseRegional;
			moneyCellType.NegativeRed = true;
			
			NumberCellType percentCellType = new NumberCellType();
			percentCellType.DecimalPlaces = 3;
			percentCellType.LeadingZero = LeadingZero.UseRegional;
			percentCellType.MaximumValue = 99999999999.999D;
			percentCellType.MinimumValue = - 99999999999.999D;
			percentCellType.NegativeFormat = NegativeFormat.UseRegional;
			percentCellType.NegativeRed = true;

			NumberCellType rateCellType = new NumberCellType();
			rateCellType.DecimalPlaces = 4;
			rateCellType.LeadingZero = LeadingZero.UseRegional;
			rateCellType.MaximumValue = 9999999999.9999D;
			rateCellType.MinimumValue = - 9999999999.9999D;
			rateCellType.NegativeFormat = NegativeFormat.UseRegional;
			rateCellType.NegativeRed = true;
			
			NumberCellType moneyCellType2 = new NumberCellType();
			moneyCellType2.DecimalPlaces = 5;
			moneyCellType2.LeadingZero = LeadingZero.UseRegional;
			moneyCellType2.MaximumValue = 999999999.99999D;
			moneyCellType2.MinimumValue = - 999999999.99999D;
			moneyCellType2.NegativeFormat = NegativeFormat.UseRegional;
			moneyCellType2.NegativeRed = true;
			
			TextCellType textCellType = new TextCellType();
			textCellType.WordWrap = true;
			
			// Integer division: 100 / 50 gives 2 and 150 / 50 gives 3. These are multipliers on
			// _gridRowHeight, not heights in their own right.
			int doubleRowHeight = 100 / 50;
			int tripleRowHeight = 150 / 50;
			// i is the sheet row being written. It is reassigned before each form line, and both
			// parts start again at row 0.
			int i = 0;
			// Keeps characters 2 and 3 of the year, so 2021 becomes "21". A year string shorter
			// than four characters makes Substring throw.
			string excelYear = _formYear.ToString().Substring(2, 2);
			// Column 1 of header row 0 takes GridHeaderObj's text; columns 3 to 6 take the period
			// labels (a) to (d).
			_scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[i, 1].Value = GridHeaderObj.ToString();
			// Estates and trusts get periods ending in February, April, July and November, and the
			// last day of each is computed rather than fixed.
			if (drMod.TaxType == OptionType.ESTATES_OR_TRUSTS)
			{
				// The full year is rebuilt as 2000 plus the two digits, so DaysInMonth can account
				// for leap years. "24" gives 2024, February has 29 days, and the label reads
				// "(a)", a line break, then "1/1/24-2/29/24". For "21" it ends at 2/28/21. The
				// century is always taken as 2000.
				_scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[i, 3].Value = ("(a)\n1/1/" + excelYear + "-2/" + DateTime.DaysInMonth(2000 + int.Parse(excelYear), 2) + "/" + excelYear);
				_scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[i, 4].Value = ("(b)\n1/1/" + excelYear + "-4/" + DateTime.DaysInMonth(2000 + int.Parse(excelYear), 4) + "/" + excelYear);
				_scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[i,  5].Value = ("(c)\n1/1/" + excelYear + "-7/" + DateTime.DaysInMonth(2000 + int.Parse(excelYear), 7) + "/" + excelYear);
				_scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[i,  6].Value = ("(d)\n1/1/" + excelYear + "-11/" + DateTime.DaysInMonth(2000 + int.Parse(excelYear), 11) + "/" + excelYear);
			}
			else
			{
				// Other filers get fixed period ends of March 31, May 31, August 31 and December
				// 31, so no day count is needed.
				_scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[i, 3].Value = ("(a)\n1/1/" + excelYear + "-3/31/" + excelYear);
				_scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[i, 4].Value = ("(b)\n1/1/" + excelYear + "-5/31/" + excelYear);
				_scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[i, 5].Value = ("(c)\n1/1/" + excelYear + "-8/31/" + excelYear);
				_scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[i, 6].Value = ("(d)\n1/1/" + excelYear + "-12/31/" + excelYear);
			}
			
			// Resets every row to the base height and turns every period cell from column 3 on
			// white, with default cell type and alignment, before either part is drawn.
			// Both parts write into the same rows, so without this pass a taller row or shaded
			// cell left by the other part would show through.
			for (int i2 = 0; i2 <= _scheduleA.sprdSchA_Sheet1.RowCount - 1; i2++)
			{
				// _gridRowHeight is the one-line row height. Later code multiplies it by 2 or 3
				// only for rows whose description wraps.
				_scheduleA.sprdSchA_Sheet1.Rows[i2].Height = _gridRowHeight;
				// The loop starts at column 3, so the line numbers in columns 0 and 2 and the
				// description in column 1 are not reset here. The part being drawn overwrites them
				// for the rows it uses.
				for (int j = 3; j <= _scheduleA.sprdSchA_Sheet1.ColumnCount - 1; j++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[i2, j].BackColor = Color.FromArgb(255, 255, 255);
					// Setting the cell type to null drops any number or text format from an
					// earlier call. The cell then shows in the sheet's default format until a line
					// below assigns a type again.
					_scheduleA.sprdSchA_Sheet1.Cells[i2, j].CellType = null;
					_scheduleA.sprdSchA_Sheet1.Cells[i2, j].HorizontalAlignment = CellHorizontalAlignment.General;
				}
			}

			//PART I
			if (_partNo == 1)
			{
				//Line 1 (Enter adjusted gross income for each period (see instructions).)
				i = 0;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "1";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Enter adjusted gross income for each period (see instructions).";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "1";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = _schAInd.TaxIncP1;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = _schAInd.TaxIncP2;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = _schAInd.TaxIncP3;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = _schAInd.TaxIncP4;
				
				//Line 2 (Annualization amounts (Estates and trusts, see instructions)
				i = 1;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "2";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Annualization amounts (Estates and trusts, see instructions)";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "2";
				// Column (a) always shows whole numbers. For columns (b) to (d), an EstateTrust of
				// 0 picks one, one and zero decimals; any other value picks zero, five and five
				// decimals.
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].CellType = numCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].CellType = _schAInd.EstateTrust == 0 ? adjCellType : numCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].CellType = _schAInd.EstateTrust == 0 ? adjCellType : moneyCellType2;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].CellType = _schAInd.EstateTrust == 0 ? numCellType : moneyCellType2;
				// Centering applies only to this row's period cells; the reset pass sets them back
				// to General on the next call.
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].HorizontalAlignment = CellHorizontalAlignment.Center;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].HorizontalAlignment = CellHorizontalAlignment.Center;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].HorizontalAlignment = CellHorizontalAlignment.Center;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].HorizontalAlignment = CellHorizontalAlignment.Center;
				// The four values come from the precomputed "line2" entry. Each FindByLineNum call
				// repeats the lookup by name.
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = _schASpreadLines.FindByLineNum("line2").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = _schASpreadLines.FindByLineNum("line2").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = _schASpreadLines.FindByLineNum("line2").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = _schASpreadLines.FindByLineNum("line2").ValueFour;
				// A light shade plus Locked marks the row as derived and keeps users from typing
				// over it. Most computed rows below end with this same loop.
				for (int x = 3; x <= 6; x++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].Locked = true;
				}

				//Line 3 (Annualized taxable income.  Multiply line 1 by line 2.)
				i = 2;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "3";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Annualized taxable income.  Multiply line 1 by line 2.";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "3";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = _schASpreadLines.FindByLineNum("line3").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = _schASpreadLines.FindByLineNum("line3").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = _schASpreadLines.FindByLineNum("line3").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = _schASpreadLines.FindByLineNum("line3").ValueFour;
				for (int x = 3; x <= 6; x++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].Locked = true;
				}
				
				//Line 4 (Enter your itemized deductions for the period shown in each column.  All others enter -0- and skip to line 7.)
				i = 3;
				// Doubling the height gives the wrapped description room for two lines. The reset
				// pass restores the base height on the next call.
				_scheduleA.sprdSchA_Sheet1.Rows[i].Height = (float) (_gridRowHeight * doubleRowHeight);
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "4";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].CellType = textCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Enter your itemized deductions for the period shown in each column.  All others enter -0- and skip to line 7.";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "4";
				// Itemized deductions per period come directly from _schAInd and are left
				// unshaded.
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = _schAInd.DedP1;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = _schAInd.DedP2;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = _schAInd.DedP3;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = _schAInd.DedP4;
				
				//Line 5 (Annualization amounts (Estates and trusts, see instructions))
				i = 4;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "5";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Annualization amounts (Estates and trusts, see instructions)";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "5";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].CellType = numCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].CellType = _schAInd.EstateTrust == 0 ? adjCellType : numCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].CellType = _schAInd.EstateTrust == 0 ? adjCellType : moneyCellType2;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].CellType = _schAInd.EstateTrust == 0 ? numCellType : moneyCellType2;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].HorizontalAlignment = CellHorizontalAlignment.Center;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].HorizontalAlignment = CellHorizontalAlignment.Center;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].HorizontalAlignment = CellHorizontalAlignment.Center;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].HorizontalAlignment = CellHorizontalAlignment.Center;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = _schASpreadLines.FindByLineNum("line5").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = _schASpreadLines.FindByLineNum("line5").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = _schASpreadLines.FindByLineNum("line5").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = _schASpreadLines.FindByLineNum("line5").ValueFour;
				for (int x = 3; x <= 6; x++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].Locked = true;
				}
				
				//Line 6 (Multiply line 4 by line 5 (see instructions if line 3 is more than "..."))
				i = 5;
				lngTemp = GetCellDouble(_flexData.FindByYearlinecount(_formYear, 6, 1).value);
				_scheduleA.sprdSchA_Sheet1.Rows[i].Height = (float) (_gridRowHeight * doubleRowHeight);
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "6";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].CellType = textCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Multiply line 4 by line 5 (see instructions if line 3 is more than $" + lngTemp.ToString("#,#");
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "6";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = _schASpreadLines.FindByLineNum("line6").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = _schASpreadLines.FindByLineNum("line6").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = _schASpreadLines.FindByLineNum("line6").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = _schASpreadLines.FindByLineNum("line6").ValueFour;
				
				//Line 7 (Enter the full amount of your standard deduction from Form 1040, line ##### , or Form 1040A, line ##### )
				i = 6;
				var flexData = _flexData.FindByYearlinecount(_formYear, 7, 1);
				lngTemp = flexData.value;
				flexData = _flexData.FindByYearlinecount(_formYear, 7, 2);
				dblTemp = flexData.value;
				_scheduleA.sprdSchA_Sheet1.Rows[i].Height = (float) (_gridRowHeight * doubleRowHeight);
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "7";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].CellType = textCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Enter the full amount of your standard deduction from Form 1040, line " + lngTemp.ToString("#,#") + ", or Form 1040A, line " +  dblTemp.ToString("#,#");
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "7";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = _schAInd.StanDedP1;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = _schAInd.StanDedP2;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = _schAInd.StanDedP3;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = _schAInd.StanDedP4;
				
				//Line 8 (Enter the larger of line 6 or line 7.)
				i = 7;

				// line holds the "line6" entry so its four values can be compared without
				// repeating the lookup; stanDed is just another reference to _schAInd.
				var line = _schASpreadLines.FindByLineNum("line6");
				var stanDed = _schAInd;
				
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "8";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Enter the larger of line 6 or line 7.";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "8";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = Math.Max(line.ValueOne, stanDed.StanDedP1);
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = Math.Max(line.ValueTwo, stanDed.StanDedP2);
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = Math.Max(line.ValueThree, stanDed.StanDedP3);
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = Math.Max(line.ValueFour, stanDed.StanDedP4);

				for (int x = 3; x <= 6; x++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].Locked = true;
				}
				
				//Line 9 (Subtract line 8 from line 3.)
				i = 8;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "9";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Subtract line 8 from line 3.";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "9";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = _schASpreadLines.FindByLineNum("line3").ValueOne - (double) _scheduleA.sprdSchA_Sheet1.Cells[i - 1, 3].Value;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = _schASpreadLines.FindByLineNum("line3").ValueTwo - (double) _scheduleA.sprdSchA_Sheet1.Cells[i - 1, 4].Value;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = _schASpreadLines.FindByLineNum("line3").ValueThree - (double) _scheduleA.sprdSchA_Sheet1.Cells[i - 1, 5].Value;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = _schASpreadLines.FindByLineNum("line3").ValueFour - (double) _scheduleA.sprdSchA_Sheet1.Cells[i - 1, 6].Value;
				for (int x = 3; x <= 6; x++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].Locked = true;
				}
				
				//Line 10 (Muliply $## by the total number of exemptions claimed (see instructions if line 3 is more than $##.)
				i = 9;
				flexData = _flexData.FindByYearlinecount(_formYear, 10, 1);
				lngTemp = flexData.value;
				flexData = _flexData.FindByYearlinecount(_formYear, 10, 2);
				dblTemp = flexData.value;
				_scheduleA.sprdSchA_Sheet1.Rows[i].Height = (float) (_gridRowHeight * doubleRowHeight);
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "10";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].CellType = textCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Muliply  $" + lngTemp.ToString("#,#") + " by the total number of exemptions claimed (see instructions if line 3 is more than $" + (dblTemp).ToString("#,#") + ".";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "10";

				var schASpreadLine10 = _schASpreadLines.FindByLineNum("line10");
				
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = schASpreadLine10.ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = schASpreadLine10.ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = schASpreadLine10.ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = schASpreadLine10.ValueFour;
				
				//Line 11 (Subtract line 10 from line 9.)
				i = 10;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "11";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Subtract line 10 from line 9.";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "11";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = (double) _scheduleA.sprdSchA_Sheet1.Cells[i - 2, 3].Value - schASpreadLine10.ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = (double) _scheduleA.sprdSchA_Sheet1.Cells[i - 2, 4].Value - schASpreadLine10.ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = (double) _scheduleA.sprdSchA_Sheet1.Cells[i - 2, 5].Value - schASpreadLine10.ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = (double) _scheduleA.sprdSchA_Sheet1.Cells[i - 2, 6].Value - schASpreadLine10.ValueFour;
				for (int x = 3; x <= 6; x++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].Locked = true;
				}
				
				//Line 12 (Figure your tax on the amount on line 11 (see instructions).)
				i = 11;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "12";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Figure your tax on the amount on line 11 (see instructions).";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "12";
				// Tax is read from the stored "line12" entry; this method does not derive it from
				// the row just computed.
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = _schASpreadLines.FindByLineNum("line12").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = _schASpreadLines.FindByLineNum("line12").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = _schASpreadLines.FindByLineNum("line12").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = _schASpreadLines.FindByLineNum("line12").ValueFour;
				for (int x = 3; x <= 6; x++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].Locked = true;
				}
				
				//Line 13 (Self-employment tax from line 34 below (complete Part II).)
				i = 12;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "13";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Self-employment tax from line 34 below (complete Part II).";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "13";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = _schASpreadLines.FindByLineNum("line13").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = _schASpreadLines.FindByLineNum("line13").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = _schASpreadLines.FindByLineNum("line13").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = _schASpreadLines.FindByLineNum("line13").ValueFour;
				for (int x = 3; x <= 6; x++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].Locked = true;
				}
				
				//Line 14 (Enter other taxes for each payment period (see instructions).)
				i = 13;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "14";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Enter other taxes for each payment period (see instructions).";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "14";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = _schAInd.OthTaxP1;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = _schAInd.OthTaxP2;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = _schAInd.OthTaxP3;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = _schAInd.OthTaxP4;
				
				//Line 15 (Total tax.  Add lines 12, 13 and 14.)
				i = 14;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "15";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Total tax.  Add lines 12, 13 and 14.";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "15";

				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = _schASpreadLines.FindByLineNum("line12").ValueOne + _schASpreadLines.FindByLineNum("line13").ValueOne + _schAInd.OthTaxP1;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = _schASpreadLines.FindByLineNum("line12").ValueTwo + _schASpreadLines.FindByLineNum("line13").ValueTwo + _schAInd.OthTaxP2;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = _schASpreadLines.FindByLineNum("line12").ValueThree + _schASpreadLines.FindByLineNum("line13").ValueThree + _schAInd.OthTaxP3;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = _schASpreadLines.FindByLineNum("line12").ValueFour + _schASpreadLines.FindByLineNum("line13").ValueFour + _schAInd.OthTaxP4;
				for (int x = 3; x <= 6; x++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].Locked = true;
				}
				
				//Line 16 (For each period, enter the same type of credits as allowed on Form 2210, lines 2, 5, 6, and 7 (see instructions).)
				i = 15;
				flexData = _flexData.FindByYearlinecount(_formYear, 16, 1);
				lngTemp = flexData != null ? flexData.value : 0d;
				flexData = _flexData.FindByYearlinecount(_formYear, 16, 2);
				dblTemp = flexData != null ? flexData.value : 0d;
				_scheduleA.sprdSchA_Sheet1.Rows[i].Height = (float) (_gridRowHeight * doubleRowHeight);
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "16";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].CellType = textCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].CellType = textCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "For each period, enter the same type of credits as allowed on Form 2210, lines 2, 5, 6, and 7 (see instructions).";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "16";
				// Credits per period are user input from _schAInd.
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = _schAInd.CredP1;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = _schAInd.CredP2;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = _schAInd.CredP3;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = _schAInd.CredP4;
				
				//Line 17 (Subtract line 16 from line 15.  If zero or less enter ##.)
				i = 16;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "17";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Subtract line 16 from line 15.  If zero or less enter, -0-.";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "17";
				// The stored "line17" values are shown as they are; this method applies no floor
				// at zero.
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = _schASpreadLines.FindByLineNum("line17").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = _schASpreadLines.FindByLineNum("line17").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = _schASpreadLines.FindByLineNum("line17").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = _schASpreadLines.FindByLineNum("line17").ValueFour;
				for (int x = 3; x <= 6; x++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].Locked = true;
				}
				
				//Line 18 (Applicable percentage.)
				i = 17;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "18";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Applicable percentage.";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "18";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].CellType = textCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].CellType = textCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].CellType = textCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].CellType = textCellType;
				// The cumulative rates rise by 22.5 points per period: 22.5, 45, 67.5 and 90.
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = "22.5%";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = "45%";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = "67.5%";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = "90%";
				for (int x = 3; x <= 6; x++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].Locked = true;
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].HorizontalAlignment = CellHorizontalAlignment.Center;
				}
				
				//Line 19 (Multiply line 17 by line 18.)
				i = 18;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "19";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Multiply line 17 by line 18.";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "19";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = _schASpreadLines.FindByLineNum("line19").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = _schASpreadLines.FindByLineNum("line19").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = _schASpreadLines.FindByLineNum("line19").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = _schASpreadLines.FindByLineNum("line19").ValueFour;
				for (int x = 3; x <= 6; x++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].Locked = true;
				}
				
				//Line 20 (Add the amounts in all previous columns of line 26.)
				i = 19;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "20";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Add the amounts in all previous columns of line 26.";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "20";
				// Column (a) has no earlier period to add up, so it is blanked with an empty
				// string; columns (b) to (d) come from "line20".
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = "";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = _schASpreadLines.FindByLineNum("line20").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = _schASpreadLines.FindByLineNum("line20").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = _schASpreadLines.FindByLineNum("line20").ValueFour;
				for (int x = 3; x <= 6; x++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].Locked = true;
				}
				
				//Line 21 (Subtract line 20 from line 19.  If zero or less, enter -0-.)
				i = 20;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "21";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Subtract line 20 from line 19.  If zero or less, enter -0-.";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "21";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = _schASpreadLines.FindByLineNum("line21").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = _schASpreadLines.FindByLineNum("line21").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = _schASpreadLines.FindByLineNum("line21").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = _schASpreadLines.FindByLineNum("line21").ValueFour;
				for (int x = 3; x <= 6; x++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].Locked = true;
				}
				
				//Line 22 (Enter 25% of line Line ## on page 1 of Form 2210 in each column.)
				i = 21;
				// The Form 2210 line number in the description comes from flex entry 22 and uses
				// plain ToString, with no grouping format.
				lngTemp = _flexData.FindByYearlinecount(_formYear, 22, 1).value;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "22";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Enter 25% of line " + lngTemp.ToString() + " on page 1 of Form 2210 in each column.";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "22";
				// Required installments per period come from _schAInd and stay unshaded.
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = _schAInd.ReqInstP1;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = _schAInd.ReqInstP2;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = _schAInd.ReqInstP3;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = _schAInd.ReqInstP4;
				
				//Line 23 (Enter the amount from line 25 of the previous column of this schedule.)
				i = 22;
				_scheduleA.sprdSchA_Sheet1.Rows[i].Height = (float) (_gridRowHeight * doubleRowHeight);
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "23";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].CellType = textCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Enter the amount from line 25 of the previous column of this schedule.";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "23";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = "";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = _schASpreadLines.FindByLineNum("line23").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = _schASpreadLines.FindByLineNum("line23").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = _schASpreadLines.FindByLineNum("line23").ValueFour;
				for (int x = 3; x <= 6; x++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].Locked = true;
				}
				
				//Line 24 (Add lines 22 and 23.)
				i = 23;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "24";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Add lines 22 and 23.";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "24";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = _schASpreadLines.FindByLineNum("line24").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = _schASpreadLines.FindByLineNum("line24").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = _schASpreadLines.FindByLineNum("line24").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = _schASpreadLines.FindByLineNum("line24").ValueFour;
				for (int x = 3; x <= 6; x++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].Locked = true;
				}
				
				//Line 25 (Subtract line 21 from line 24. If zero or less, enter -0-.)
				i = 24;
				flexData = _flexData.FindByYearlinecount(_formYear, 25, 1);
				lngTemp = flexData.value;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "25";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Subtract line 21 from line 24. If zero or less, enter -0-.";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "25";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = _schASpreadLines.FindByLineNum("line25").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = _schASpreadLines.FindByLineNum("line25").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = _schASpreadLines.FindByLineNum("line25").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = _schASpreadLines.FindByLineNum("line25").ValueFour;
				for (int x = 3; x <= 6; x++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].Locked = true;
				}
				
				//Line 26 (Enter the smaller of line 21 or line 24 here and on Form 2210, line ##.)
				i = 25;
				lngTemp = _flexData.FindByYearlinecount(_formYear, 25, 1).value;
				// Same doubling as the other tall rows; the extra (double) cast does not change
				// the product of 2.
				_scheduleA.sprdSchA_Sheet1.Rows[i].Height = (float) (_gridRowHeight * (double) doubleRowHeight);
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "26";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].CellType = textCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Enter the smaller of line 21 or line 24 here and on Form 2210, line " + lngTemp.ToString() + ".";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "26";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = _schASpreadLines.FindByLineNum("line26").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = _schASpreadLines.FindByLineNum("line26").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = _schASpreadLines.FindByLineNum("line26").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = _schASpreadLines.FindByLineNum("line26").ValueFour;
				for (int x = 3; x <= 6; x++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].Locked = true;
				}
				
			}
			//START PART 2
			else if (_partNo == 2)
			{
				//Line 27 (Net earnings from self-employment for the period (see instructions).)
				i = 0;
				_scheduleA.sprdSchA_Sheet1.Rows[i].Height = (float) (_gridRowHeight * doubleRowHeight);
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "27";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].CellType = textCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Net earnings from self-employment for the period (see instructions).";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "27";
				// Net self-employment earnings per period are user input from _schAInd.
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = _schAInd.SelfP1;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = _schAInd.SelfP2;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = _schAInd.SelfP3;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = _schAInd.SelfP4;
				
				//Line 28 (Prorated social security tax limit.)
				i = 1;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "28";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Prorated social security tax limit.";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "28";
				// Two decimals with grouped thousands; the loop below also right-aligns these
				// cells, overriding the General alignment set by the reset pass.
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].CellType = moneyCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].CellType = moneyCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].CellType = moneyCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].CellType = moneyCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = _schASpreadLines.FindByLineNum("line28").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = _schASpreadLines.FindByLineNum("line28").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = _schASpreadLines.FindByLineNum("line28").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = _schASpreadLines.FindByLineNum("line28").ValueFour;
				for (int x = 3; x <= 6; x++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].Locked = true;
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].HorizontalAlignment = CellHorizontalAlignment.Right;
				}
				
				//Line 29 (Enter actual wages for the period subject to social security tax or the 6.2% portion of the 7.65% railroad retirement (tier 1) tax. )
				i = 2;
				// When _ind.LargeFont is true this row is three base heights tall (3 ×
				// _gridRowHeight); otherwise it is two.
				_scheduleA.sprdSchA_Sheet1.Rows[i].Height = (float)(_gridRowHeight * (_ind.LargeFont ? tripleRowHeight : doubleRowHeight));
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "29";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].CellType = textCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Enter actual wages for the period subject to social security tax or the 6.2% portion of the 7.65% railroad retirement (tier 1) tax.";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "29";
				// Wages per period are user input from _schAInd.
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = _schAInd.SSWageP1;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = _schAInd.SSWageP2;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = _schAInd.SSWageP3;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = _schAInd.SSWageP4;
				
				//Line 30 (Subtract line 29 from line 28.  If zero or less, enter -0-.)
				i = 3;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "30";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Subtract line 29 from line 28.  If zero or less, enter -0-.";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "30";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].CellType = moneyCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].CellType = moneyCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].CellType = moneyCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].CellType = moneyCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = _schASpreadLines.FindByLineNum("line30").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = _schASpreadLines.FindByLineNum("line30").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = _schASpreadLines.FindByLineNum("line30").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = _schASpreadLines.FindByLineNum("line30").ValueFour;
				for (int x = 3; x <= 6; x++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].Locked = true;
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].HorizontalAlignment = CellHorizontalAlignment.Right;
				}
				
				//Line 31 (Annualization amounts.)
				i = 4;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "31";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Annualization amounts.";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "31";
				// Columns (a), (c) and (d) show three decimals, and column (b) shows four.
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].CellType = percentCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].CellType = rateCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].CellType = percentCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].CellType = percentCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = _schASpreadLines.FindByLineNum("line31").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = _schASpreadLines.FindByLineNum("line31").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = _schASpreadLines.FindByLineNum("line31").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = _schASpreadLines.FindByLineNum("line31").ValueFour;
				for (int x = 3; x <= 6; x++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].Locked = true;
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].HorizontalAlignment = CellHorizontalAlignment.Right;
				}
				
				//Line 32 (Multiply line 31 by the smaller of line 27 or 30.)
				i = 5;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "32";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Multiply line 31 by the smaller of line 27 or 30.";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "32";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = _schASpreadLines.FindByLineNum("line32").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = _schASpreadLines.FindByLineNum("line32").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = _schASpreadLines.FindByLineNum("line32").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = _schASpreadLines.FindByLineNum("line32").ValueFour;
				for (int x = 3; x <= 6; x++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].Locked = true;
				}
				
				//Line 33 (Annualization amounts.)
				i = 6;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "33";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Annualization amounts.";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "33";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].CellType = percentCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].CellType = rateCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].CellType = rateCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].CellType = percentCellType;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = _schASpreadLines.FindByLineNum("line33").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = _schASpreadLines.FindByLineNum("line33").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = _schASpreadLines.FindByLineNum("line33").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = _schASpreadLines.FindByLineNum("line33").ValueFour;
				for (int x = 3; x <= 6; x++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].Locked = true;
				}
				
				//Line 34 (Multiply line 27 by line 33.)
				i = 7;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "34";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Multiply line 27 by line 33.";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "34";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = _schASpreadLines.FindByLineNum("line34").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = _schASpreadLines.FindByLineNum("line34").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = _schASpreadLines.FindByLineNum("line34").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = _schASpreadLines.FindByLineNum("line34").ValueFour;
				for (int x = 3; x <= 6; x++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].Locked = true;
				}
				
				//Line 35 (Add lines 32 and 34.  Enter here and on line 13 above.)
				i = 8;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 0].Value = "35";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 1].Value = "Add lines 32 and 34.  Enter here and on line 13 above.";
				_scheduleA.sprdSchA_Sheet1.Cells[i, 2].Value = "35";
				
				_scheduleA.sprdSchA_Sheet1.Cells[i, 3].Value = _schASpreadLines.FindByLineNum("line35").ValueOne;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 4].Value = _schASpreadLines.FindByLineNum("line35").ValueTwo;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 5].Value = _schASpreadLines.FindByLineNum("line35").ValueThree;
				_scheduleA.sprdSchA_Sheet1.Cells[i, 6].Value = _schASpreadLines.FindByLineNum("line35").ValueFour;
				for (int x = 3; x <= 6; x++)
				{
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].BackColor = _color2Light;
					_scheduleA.sprdSchA_Sheet1.Cells[i, x].Locked = true;
				}
			}
		}
		
		
	}
	
}
