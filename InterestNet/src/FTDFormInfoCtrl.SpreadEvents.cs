/*
 * Handles edits, checkbox clicks, cell navigation and save/cancel for the two spreadsheet grids of
 * a form-info control. An edit in the calculation grid is checked against the editable rows for
 * the current form type (941, 943 or 945) and form year. It is then read as a double or an int,
 * stored through SaveDataToTmpTables, and followed by the matching Recalc method. A checkbox click
 * in the general grid stores 1 or 0, locks or unlocks the dependent rows below it, and sets
 * _genButtonClick so the Change event that follows is skipped. Save merges the local tables
 * _dtGeneral and _dtDetail into the tables held by _IC.DMIPenFTD before SaveFormInfo runs, while
 * cancel rejects pending changes on those shared tables.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TypedDataSets;
using IxdaRix;

namespace InterestNet
{
	public partial class FTDFormInfoCtrl : UserControl
	{
		private void sprdCalculate_Change(object sender, FarPoint.Win.Spread.ChangeEventArgs e)
		{
			// When _calcButtonClick is set, this one Change event is consumed and the flag is
			// cleared, so only the next edit is processed.
			if (_calcButtonClick)
			{
				_calcButtonClick = false;
				return;
			}
			// isDouble selects the "N" or "I" type code passed to SaveDataToTmpTables. A row that
			// passes the filters but is in neither value list is saved as integer 0 with "I".
			bool isDouble = false;
			double doubleValue = 0;
			int intValue = 0;
			// Only these columns are editable. For 941 they are zero-based 2, 3 and 5 (one-based
			// 3, 4 and 6), and from 2005 on index 3 is dropped; for other form types only index 5
			// is editable. Example: a 943 edit in column index 4 returns here, and so does a 2006
			// 941 edit in column index 3.
			if (((_frmType != FormType.Frm941 || !InList(e.Column + 1, new int[]
			{
				3,
				4,
				6
			})) && (_frmType == FormType.Frm941 || e.Column != 5)) || (_frmType == FormType.Frm941 && _formYear >= 2005 && e.Column + 1 == 4))
			{
				return;
			}
			// Every row test below compares e.Row + 1, so the lists hold one-based row numbers.
			if (_frmType == FormType.Frm941)
			{
				if (_formYear < 2005)
				{
					if (e.Column == 5)
					{
						if (!InList(e.Row + 1, new int[]
						{
							1,
							2,
							3,
							9,
							10,
							11,
							15,
							17,
							18
						}))
						{
							return;
						}
					}
					else if (e.Column == 2)
					{
						if (!InList(e.Row + 1, new int[]
						{
							5,
							6,
							7
						}))
						{
							return;
						}
					}
					else if (e.Column == 3)
					{
						// Before 2005, column index 3 accepts only row 8, which the list below
						// stores as an integer.
						if (e.Row + 1 != 8)
						{
							return;
						}
					}
					// Rows in this list are stored as doubles and rows 8 and 17 as integers.
					// Example: an edit at row index 16 in column 5 passes the whitelist above as
					// row 17 and is read with GetIntFromCell.
					if (InList(e.Row + 1, new int[]
					{
						1,
						2,
						3,
						5,
						6,
						7,
						9,
						10,
						11,
						15,
						18
					}))
					{
						doubleValue = GetDoubleFromCell(sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value);
						isDouble = true;
					}
					else if (InList(e.Row + 1, new int[]
					{
						8,
						17
					}))
					{
						intValue = GetIntFromCell(sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value);
					}
				}
				else if (DataUtil.Between(_formYear, 2005, 2008))
				{
					if (e.Column == 5)
					{
						if (!InList(e.Row + 1, new int[]
						{
							1,
							2,
							3,
							9,
							10,
							11,
							12,
							13,
							14,
							15,
							18,
							20,
							21
						}))
						{
							return;
						}
					}
					else if (e.Column == 2)
					{
						if (!InList(e.Row + 1, new int[]
						{
							4,
							5,
							6
						}))
						{
							return;
						}
					}
					// Each year band repeats the same pattern: a whitelist per column that returns
					// early, then a double list and a smaller integer list for the row.
					if ((InList(e.Row + 1, new int[]
					{
						1,
						2,
						4,
						5,
						6,
						9,
						10,
						11,
						12,
						13,
						14,
						15,
						18,
						21
					})))
					{
						doubleValue = GetDoubleFromCell(sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value);
						isDouble = true;
					}
					else if (InList(e.Row + 1, new int[]
					{
						3,
						20
					}))
					{
						intValue = GetIntFromCell(sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value);
					}
				}
				else if (_formYear == 2009)
				{
					if (e.Column == 5)
					{
						if (!InList(e.Row + 1, new int[]
						{
							1,
							2,
							3,
							9,
							10,
							11,
							14,
							16,
							17,
							18,
							19
						}))
						{
							return;
						}
					}
					else if (e.Column == 2)
					{
						if (!InList(e.Row + 1, new int[]
						{
							4,
							5,
							6
						}))
						{
							return;
						}
					}
					if ((InList(e.Row + 1, new int[]
					{
						1,
						2,
						4,
						5,
						6,
						9,
						10,
						11,
						14,
						16,
						17,
						19
					})))
					{
						doubleValue = GetDoubleFromCell(sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value);
						isDouble = true;
					}
					else if (InList(e.Row + 1, new int[]
					{
						3,
						18
					}))
					{
						intValue = GetIntFromCell(sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value);
					}
				}
				else if (_formYear == 2010)
				{
					if (e.Column == 5)
					{
						if (!InList(e.Row + 1, new int[]
						{
							1,
							2,
							3,
							8,
							9,
							12,
							13,
							14,
							17,
							19,
							20,
							21,
							23,
							24
						}))
						{
							return;
						}
					}
					else if (e.Column == 2)
					{
						if (!InList(e.Row + 1, new int[]
						{
							4,
							5,
							6,
							10,
							22
						}))
						{
							return;
						}
					}
					if ((InList(e.Row + 1, new int[]
					{
						1,
						2,
						4,
						5,
						6,
						8,
						9,
						10,
						12,
						13,
						14,
						17,
						19,
						21,
						22,
						23,
						24
					})))
					{
						doubleValue = GetDoubleFromCell(sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value);
						isDouble = true;
					}
					else if (InList(e.Row + 1, new int[]
					{
						3,
						20
					}))
					{
						intValue = GetIntFromCell(sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value);
					}
				}
				else if (DataUtil.Between(_formYear, 2011, 2012))
				{
					if (e.Column == 5)
					{
						if (!InList(e.Row + 1, new int[]
						{
							1,
							2,
							4,
							5,
							6,
							8,
							13,
							14,
							17,
							15,
							17,
							18,
							20
						}))
						{
							return;
						}
					}
					else if (e.Column == 2)
					{
						if (!InList(e.Row + 1, new int[]
						{
							4,
							5,
							6
						}))
						{
							return;
						}
					}
					if ((InList(e.Row + 1, new int[]
					{
						1,
						2,
						4,
						5,
						6,
						8,
						13,
						14,
						17,
						15,
						17,
						20
					})))
					{
						doubleValue = GetDoubleFromCell(sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value);
						isDouble = true;
					}
					else if (InList(e.Row + 1, new int[]
					{
						18
					}))
					{
						intValue = GetIntFromCell(sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value);
					}
				}
				else if (_formYear >= 2013)
				{
					if (e.Column == 5)
					{
						if (!InList(e.Row + 1, new int[]
						{
							1,
							2,
							4,
							5,
							6,
							9,
							14,
							15,
							18,
							16,
							18,
							19,
							21
						}))
						{
							return;
						}
					}
					else if (e.Column == 2)
					{
						if (!InList(e.Row + 1, new int[]
						{
							4,
							5,
							6,
							7
						}))
						{
							return;
						}
					}
					if ((InList(e.Row + 1, new int[]
					{
						1,
						2,
						4,
						5,
						6,
						7,
						9,
						14,
						15,
						18,
						16,
						18,
						21
					})))
					{
						doubleValue = GetDoubleFromCell(sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value);
						isDouble = true;
					}
					else if (InList(e.Row + 1, new int[]
					{
						19
					}))
					{
						intValue = GetIntFromCell(sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value);
					}
				}
			}
			else if (_frmType == FormType.Frm943)
			{
				// Form 943 has no per-column branch because the outer filter already limits
				// non-941 edits to column index 5.
				if (_formYear < 2009)
				{
					if (!InList(e.Row + 1, new int[]
					{
						1,
						3,
						5,
						7,
						9,
						11,
						12
					}))
					{
						return;
					}
					if ((InList(e.Row + 1, new int[]
					{
						1,
						3,
						5,
						7,
						9,
						12
					})))
					{
						doubleValue = GetDoubleFromCell(sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value);
						isDouble = true;
					}
					else if (e.Row + 1 == 11)
					{
						intValue = GetIntFromCell(sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value);
					}
				}
				else if (_formYear == 2009)
				{
					if (!InList(e.Row + 1, new int[]
					{
						1,
						3,
						5,
						7,
						9,
						11,
						12,
						13,
						14
					}))
					{
						return;
					}
					if ((InList(e.Row + 1, new int[]
					{
						1,
						3,
						5,
						7,
						9,
						11,
						12,
						14
					})))
					{
						doubleValue = GetDoubleFromCell(sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value);
						isDouble = true;
					}
					else if (e.Row + 1 == 13)
					{
						intValue = GetIntFromCell(sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value);
					}
				}
				else if (_formYear == 2010)
				{
					if (!InList(e.Row + 1, new int[]
					{
						1,
						3,
						5,
						6,
						7,
						10,
						12,
						14,
						15,
						16,
						17,
						20
					}))
					{
						return;
					}
					if ((InList(e.Row + 1, new int[]
					{
						1,
						3,
						5,
						7,
						10,
						12,
						14,
						17,
						20
					})))
					{
						doubleValue = GetDoubleFromCell(sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value);
						isDouble = true;
					}
					else if (InList(e.Row + 1, new int[]
					{
						6,
						15,
						16
					}))
					{
						intValue = GetIntFromCell(sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value);
					}
				}
				else if (DataUtil.Between(_formYear, 2011, 2012))
				{
					if (!InList(e.Row + 1, new int[]
					{
						1,
						3,
						5,
						7,
						9,
						10,
						12
					}))
					{
						return;
					}
					if ((InList(e.Row + 1, new int[]
					{
						1,
						3,
						5,
						7,
						9,
						12
					})))
					{
						doubleValue = GetDoubleFromCell(sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value);
						isDouble = true;
					}
					else if (InList(e.Row + 1, new int[]
					{
						10
					}))
					{
						intValue = GetIntFromCell(sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value);
					}
				}
				else if (_formYear >= 2013)
				{
					if (!InList(e.Row + 1, new int[]
					{
						1,
						3,
						5,
						7,
						9,
						11,
						12,
						14
					}))
					{
						return;
					}
					if ((InList(e.Row + 1, new int[]
					{
						1,
						3,
						5,
						7,
						9,
						11,
						14
					})))
					{
						doubleValue = GetDoubleFromCell(sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value);
						isDouble = true;
					}
					else if (InList(e.Row + 1, new int[]
					{
						12
					}))
					{
						intValue = GetIntFromCell(sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value);
					}
				}
			}
			else if (_frmType == FormType.Frm945)
			{
				// Form 945 is split only at 2009. Before 2009 row 5 is the integer row; from 2009
				// on it is row 4.
				if (_formYear < 2009)
				{
					if (!InList(e.Row + 1, new int[]
					{
						1,
						2,
						3,
						5,
						6
					}))
					{
						return;
					}
					if ((InList(e.Row + 1, new int[]
					{
						1,
						2,
						3,
						6
					})))
					{
						doubleValue = GetDoubleFromCell(sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value);
						isDouble = true;
					}
					else if (e.Row + 1 == 5)
					{
						intValue = GetIntFromCell(sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value);
					}
				}
				else if (_formYear >= 2009)
				{
					if (!InList(e.Row + 1, new int[]
					{
						1,
						2,
						4,
						5
					}))
					{
						return;
					}
					if ((InList(e.Row + 1, new int[]
					{
						1,
						2,
						5
					})))
					{
						doubleValue = GetDoubleFromCell(sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value);
						isDouble = true;
					}
					else if (e.Row + 1 == 4)
					{
						intValue = GetIntFromCell(sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value);
					}
				}
			}
			// The zero-based column and row indexes are passed here, whereas the general grid
			// handlers pass the line number read from column 0.
			if (isDouble)
			{
				SaveDataToTmpTables(e.Column, e.Row, doubleValue, "N");
			}
			else
			{
				SaveDataToTmpTables(e.Column, e.Row, intValue, "I");
			}
			// Recalculation runs only after the edited value has been stored, and only for the
			// active form type.
			if (_frmType == FormType.Frm941)
			{
				Recalc941();
				return;
			}
			if (_frmType == FormType.Frm943)
			{
				Recalc943();
				return;
			}
			if (_frmType == FormType.Frm945)
			{
				Recalc945();
			}
		}

		/// <summary>
		/// The flag is set before the column check, so a click in any column makes
		/// sprdGeneral_Change skip the next event it receives.
		/// </summary>
		private void sprdGeneral_ButtonClicked(object sender, FarPoint.Win.Spread.EditorNotifyEventArgs e)
		{
			_genButtonClick = true;
			if (e.Column != 2)
			{
				return;
			}
			// Line numbers come from the value in column 0, not from the row index, so the lists
			// below are independent of grid position.
			int lineNumber = Convert.ToInt32(sprdGeneral_Sheet1.Cells[e.Row, 0].Value);
			if (!InList(lineNumber, new int[]
			{
				9,
				10,
				12,
				14,
				21,
				30
			}))
			{
				return;
			}
			// The checkbox state is stored as integer 1 or 0 under the line number.
			int value = Convert.ToBoolean(sprdGeneral_Sheet1.Cells[e.Row, 2].Value) ? 1 : 0;
			SaveDataToTmpTables(e.Column, lineNumber, value, "I");
			if (lineNumber == 10 && _frmType != FormType.Frm943)
			{
				if (value == 1)
				{
					sprdGeneral_Sheet1.Cells[e.Row + 1, 2].Locked = false;
				}
				else
				{
					if (sprdGeneral_Sheet1.Cells[e.Row + 1, 2].Value != null && sprdGeneral_Sheet1.Cells[e.Row + 1, 2].Value.ToString().Length > 0)
					{
						sprdGeneral_Sheet1.Cells[e.Row + 1, 2].Value = null;
						SaveDataToTmpTables(2, lineNumber + 1, sprdGeneral_Sheet1.Cells[e.Row + 1, 2].Value, "D");
					}
					sprdGeneral_Sheet1.Cells[e.Row + 1, 2].Locked = true;
				}
			}
			if (lineNumber == 14)
			{
				if (value == 1)
				{
					sprdGeneral_Sheet1.Cells[e.Row + 1, 2].Locked = false;
					sprdGeneral_Sheet1.Cells[e.Row + 2, 2].Locked = false;
					sprdGeneral_Sheet1.Cells[e.Row + 3, 2].Locked = false;
				}
				else
				{
					if (sprdGeneral_Sheet1.Cells[e.Row + 1, 2].Value != null && sprdGeneral_Sheet1.Cells[e.Row + 1, 2].Value.ToString().Length > 0)
					{
						sprdGeneral_Sheet1.Cells[e.Row + 1, 2].Value = "";
						SaveDataToTmpTables(e.Column, lineNumber + 1, sprdGeneral_Sheet1.Cells[e.Row + 1, 2].Value, "S");
					}
					sprdGeneral_Sheet1.Cells[e.Row + 1, 2].Locked = true;
					if (sprdGeneral_Sheet1.Cells[e.Row + 2, 2].Value != null && sprdGeneral_Sheet1.Cells[e.Row + 2, 2].Value.ToString().Length > 0)
					{
						sprdGeneral_Sheet1.Cells[e.Row + 2, 2].Value = "";
						SaveDataToTmpTables(e.Column, lineNumber + 2, sprdGeneral_Sheet1.Cells[e.Row + 2, 2].Value, "S");
					}
					sprdGeneral_Sheet1.Cells[e.Row + 2, 2].Locked = true;
					if (sprdGeneral_Sheet1.Cells[e.Row + 3, 2].Value != null && sprdGeneral_Sheet1.Cells[e.Row + 3, 2].Value.ToString().Length > 0)
					{
						sprdGeneral_Sheet1.Cells[e.Row + 3, 2].Value = "";
						SaveDataToTmpTables(e.Column, lineNumber + 3, sprdGeneral_Sheet1.Cells[e.Row + 3, 2].Value, "S");
					}
					sprdGeneral_Sheet1.Cells[e.Row + 3, 2].Locked = true;
				}
			}
			if (lineNumber == 21)
			{
				if (value == 1)
				{
					sprdGeneral_Sheet1.Cells[e.Row + 1, 2].Locked = false;
					sprdGeneral_Sheet1.Cells[e.Row + 2, 2].Locked = false;
					sprdGeneral_Sheet1.Cells[e.Row + 3, 2].Locked = false;
					sprdGeneral_Sheet1.Cells[e.Row + 4, 2].Locked = false;
					sprdGeneral_Sheet1.Cells[e.Row + 5, 2].Locked = false;
					sprdGeneral_Sheet1.Cells[e.Row + 6, 2].Locked = false;
					sprdGeneral_Sheet1.Cells[e.Row + 7, 2].Locked = false;
					sprdGeneral_Sheet1.Cells[e.Row + 8, 2].Locked = false;
					sprdGeneral_Sheet1.Cells[e.Row + 9, 2].Locked = false;
					sprdGeneral_Sheet1.Cells[e.Row + 10, 2].Locked = false;
					return;
				}
				for (int i = 1; i < 9; i++)
				{
					if (sprdGeneral_Sheet1.Cells[e.Row + i, 2].Value != null && sprdGeneral_Sheet1.Cells[e.Row + i, 2].Value.ToString().Length > 0)
					{
						sprdGeneral_Sheet1.Cells[e.Row + i, 2].Value = "";
						SaveDataToTmpTables(e.Column, lineNumber + i, sprdGeneral_Sheet1.Cells[e.Row + i, 2].Value, "S");
					}
					sprdGeneral_Sheet1.Cells[e.Row + i, 2].Locked = true;
				}
				// A false value still has a non-empty ToString, so a row +9 already at false is
				// reassigned and saved again on each uncheck.
				if (sprdGeneral_Sheet1.Cells[e.Row + 9, 2].Value != null && sprdGeneral_Sheet1.Cells[e.Row + 9, 2].Value.ToString().Length > 0)
				{
					sprdGeneral_Sheet1.Cells[e.Row + 9, 2].Value = false;
					SaveDataToTmpTables(e.Column, lineNumber + 9, sprdGeneral_Sheet1.Cells[e.Row + 9, 2].Value, "B");
				}
				sprdGeneral_Sheet1.Cells[e.Row + 9, 2].Locked = true;
				if (sprdGeneral_Sheet1.Cells[e.Row + 10, 2].Value != null && sprdGeneral_Sheet1.Cells[e.Row + 10, 2].Value.ToString().Length > 0)
				{
					sprdGeneral_Sheet1.Cells[e.Row + 10, 2].Value = "";
					SaveDataToTmpTables(e.Column, lineNumber + 10, sprdGeneral_Sheet1.Cells[e.Row + 10, 2].Value, "S");
				}
				sprdGeneral_Sheet1.Cells[e.Row + 10, 2].Locked = true;
			}
		}

		private void sprdGeneral_Change(object sender, FarPoint.Win.Spread.ChangeEventArgs e)
		{
			// Skips the Change event raised right after a checkbox click;
			// sprdGeneral_ButtonClicked has already stored that value.
			if (_genButtonClick)
			{
				_genButtonClick = false;
				return;
			}
			// _invalidData is reset before CheckData, so a positive value afterwards refers to
			// this edit alone, and the edit is cancelled without saving.
			_invalidData = 0;
			CheckData(e.Column, e.Row);
			if (_invalidData > 0)
			{
				e.View.CancelCellEditing();
				return;
			}
			string dataType = "";
			object value = "";
			if (e.Column != 2)
			{
				return;
			}
			// A direct unboxing cast is used, so column 0 must hold a boxed int or an
			// InvalidCastException is thrown; sprdGeneral_ButtonClicked uses Convert.ToInt32
			// instead.
			int lineNumber = (int)sprdGeneral_Sheet1.Cells[e.Row, 0].Value;
			if (DataUtil.Between(lineNumber, 1, 9) || DataUtil.Between(lineNumber, 16, 21) || DataUtil.Between(lineNumber, 23, 30) || lineNumber == 32)
			{
				if (lineNumber == 3)
				{
					value = _selectedCountryCode;
					if (value.ToString() != "US")
					{
						// A non-US country allows a 15-character province and a 25-character
						// postal code, and relabels the rows Town, Province and Foreign Postal
						// Code.
						FarPoint.Win.Spread.CellType.TextCellType provinceCellType = new FarPoint.Win.Spread.CellType.TextCellType();
						provinceCellType.MaxLength = 15;
						sprdGeneral_Sheet1.Cells[6, 2].CellType = null;
						sprdGeneral_Sheet1.Cells[6, 2].CellType = provinceCellType;
						FarPoint.Win.Spread.CellType.TextCellType postalCodeCellType = new FarPoint.Win.Spread.CellType.TextCellType();
						postalCodeCellType.MaxLength = 25;
						sprdGeneral_Sheet1.Cells[7, 2].CellType = null;
						sprdGeneral_Sheet1.Cells[7, 2].CellType = postalCodeCellType;
						sprdGeneral_Sheet1.Cells[5, 1].Value = "Town";
						sprdGeneral_Sheet1.Cells[6, 1].Value = "Province";
						sprdGeneral_Sheet1.Cells[7, 1].Value = "Foreign Postal Code";
						sprdGeneral_Sheet1.Cells[6, 2].Value = "";
						sprdGeneral_Sheet1.Cells[7, 2].Value = null;
						sprdGeneral.Update();
					}
					else
					{
						// US addresses limit the state to 2 upper-cased alphanumeric characters
						// and the zip to 5 digits.
						FarPoint.Win.Spread.CellType.TextCellType stateCellType = new FarPoint.Win.Spread.CellType.TextCellType();
						stateCellType.MaxLength = 2;
						stateCellType.CharacterSet = FarPoint.Win.Spread.CellType.CharacterSet.AlphaNumeric;
						stateCellType.CharacterCasing = CharacterCasing.Upper;
						sprdGeneral_Sheet1.Cells[6, 2].CellType = null;
						sprdGeneral_Sheet1.Cells[6, 2].CellType = stateCellType;
						FarPoint.Win.Spread.CellType.TextCellType zipCellType = new FarPoint.Win.Spread.CellType.TextCellType();
						zipCellType.MaxLength = 5;
						zipCellType.CharacterSet = FarPoint.Win.Spread.CellType.CharacterSet.Numeric;
						sprdGeneral_Sheet1.Cells[7, 2].CellType = null;
						sprdGeneral_Sheet1.Cells[7, 2].CellType = zipCellType;
						sprdGeneral_Sheet1.Cells[5, 1].Value = "City";
						sprdGeneral_Sheet1.Cells[6, 1].Value = "State";
						sprdGeneral_Sheet1.Cells[7, 1].Value = "Zip";
						sprdGeneral_Sheet1.Cells[6, 2].Value = "";
						sprdGeneral_Sheet1.Cells[7, 2].Value = null;
					}
				}
				else
				{
					value = sprdGeneral_Sheet1.Cells[e.Row, 2].Value;
				}
				dataType = "S";
			}
			else if (InList(lineNumber, new int[]
			{
				10,
				11,
				13,
				14,
				15,
				22,
				31
			}))
			{
				value = sprdGeneral_Sheet1.Cells[e.Row, 2].Value;
				dataType = "I";
			}
			else if (lineNumber == 12)
			{
				value = sprdGeneral_Sheet1.Cells[e.Row, 2].Value;
				dataType = "D";
			}
			SaveDataToTmpTables(e.Column, lineNumber, value, dataType);
		}

		private void sprdGeneral_LeaveCell(object sender, FarPoint.Win.Spread.LeaveCellEventArgs e)
		{
			// While an invalid value is pending from the Change handler, leaving the cell is
			// cancelled so the user stays on it.
			if (_invalidData > 0)
			{
				e.Cancel = true;
				return;
			}
			if (e.Column == 2)
			{
				// Data is re-checked on leave because the value may not have raised a Change
				// event.
				CheckData(e.Column, e.Row);
				if (_invalidData == 0)
				{
					// Skips locked targets by moving right and wrapping from column 2 to column 1
					// of the next row. Example: a move from row 4 to a locked row 5, column 2
					// steps to column 3, wraps to row 6, column 1, and then tries row 6, column 2.
					while (sprdGeneral_Sheet1.Columns[e.NewColumn].Locked || sprdGeneral_Sheet1.Cells[e.NewRow, e.NewColumn].Locked)
					{
						e.NewColumn++;
						if (e.NewColumn > 2)
						{
							e.NewColumn = 1;
							if (e.NewRow < sprdGeneral_Sheet1.RowCount)
							{
								e.NewRow++;
							}
						}
						// At the last row's column 2 the search stops: it moves there if that cell
						// is unlocked, otherwise it keeps focus on the cell being left.
						if (e.NewColumn == 2 && e.NewRow == sprdGeneral_Sheet1.RowCount - 1)
						{
							if (!sprdGeneral_Sheet1.Cells[e.NewRow, e.NewColumn].Locked)
							{
								return;
							}
							e.NewRow = e.Row;
							e.NewColumn = e.Column;
							return;
						}
					}
					return;
				}
				// Invalid data on leave puts the active cell back on the cell being left.
				sprdGeneral_Sheet1.SetActiveCell(e.Row, e.Column);
			}
		}

		private void UpdateDMIPenFTD()
		{
            // Each local table is merged into the shared dataset before AcceptChanges. In the
            // other order the merged rows would arrive marked Unchanged rather than carrying their
            // added or modified state.
            _IC.DMIPenFTD.PenFTDFormGeneral.Merge(_dtGeneral);
            _dtGeneral.AcceptChanges();
            _IC.DMIPenFTD.PenFTDFormDetail.Merge(_dtDetail);
            _dtDetail.AcceptChanges();
		}

		private void CancelChangeDMIPenFTD()
		{
            // Reverts the shared tables to their last accepted state; the local _dtGeneral and
            // _dtDetail are left as they are.
            _IC.DMIPenFTD.PenFTDFormDetail.RejectChanges();
            _IC.DMIPenFTD.PenFTDFormGeneral.RejectChanges();
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			// Merging comes before SaveFormInfo, so the pending changes are in the shared tables
			// when the save runs.
			UpdateDMIPenFTD();
			SaveFormInfo();
			Close(null);
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			CancelChangeDMIPenFTD();
			Close(null);
		}

		private void FTDFormInfoCtrl_Validating(object sender, CancelEventArgs e)
		{
			// The control under the mouse pointer, found through the findOpt delegate when one is
			// set, is passed to Close.
			Point position = Cursor.Position;
			Control control = null;
			if (findOpt != null)
			{
				control = findOpt(position);
			}
			// The prompt appears only while btnSave is enabled, which FTDFormInfoCtrl_Leave sets
			// when DataChanged is true.
			if (btnSave.Enabled)
			{
				// The cast assumes this handler is attached to an FTDFormInfoCtrl instance.
				FTDFormInfoCtrl infoCtrl = (FTDFormInfoCtrl)sender;
				DialogResult dialogResult = DMICustomMessageBox.DMIMessageBox.Show(this, "Save changes?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (dialogResult == DialogResult.Yes)
				{
					UpdateDMIPenFTD();
					SaveFormInfo();
					Close(control);
				}
				else if (dialogResult == DialogResult.No)
				{
					_dataChanged = false;
					CancelChangeDMIPenFTD();
					Close(control);
				}
				else
				{
					// Cancel keeps the control open by calling CancelExit, refocusing it, and
					// tagging ParentFailureToDeposit as "canceled" when it exists.
					CancelExit(infoCtrl);
					e.Cancel = true;
					if (_IC.ParentFailureToDeposit != null)
					{
						_IC.ParentFailureToDeposit.Tag = "canceled";
					}
					infoCtrl.Focus();
				}
			}
		}

		protected override void OnValidating(CancelEventArgs e)
		{
			// base.OnValidating raises the Validating event first, so the e.Cancel = true set by
			// FTDFormInfoCtrl_Validating is overwritten with false here.
			base.OnValidating(e);
			e.Cancel = false;
		}

		private void FTDFormInfoCtrl_Leave(object sender, EventArgs e)
		{
			// Enabling btnSave here is what makes the next Validating event prompt to save.
			if (DataChanged)
			{
				btnSave.Enabled = true;
			}
		}

		private void sprdCalculate_LeaveCell(object sender, FarPoint.Win.Spread.LeaveCellEventArgs e)
		{
			// Skips target cells that are individually locked, or that sit in a locked column and
			// have no cell type or a text cell type. Scanning moves right through columns 0 to 5
			// and wraps to column 0 of the next row.
			while (sprdCalculate_Sheet1.Columns[e.NewColumn].Locked && (sprdCalculate_Sheet1.Cells[e.NewRow, e.NewColumn].CellType == null || sprdCalculate_Sheet1.Cells[e.NewRow, e.NewColumn].CellType is FarPoint.Win.Spread.CellType.TextCellType) || sprdCalculate_Sheet1.Cells[e.NewRow, e.NewColumn].Locked)
			{
				// Keeps the scan from moving to a row above the one being left.
				if (e.Row > e.NewRow)
				{
					e.NewRow = e.Row;
				}
				e.NewColumn++;
				if (e.NewColumn > 5)
				{
					e.NewColumn = 0;
					if (e.NewRow < sprdCalculate_Sheet1.RowCount)
					{
						e.NewRow++;
					}
				}
				// Leaving the last column (index 5) without a row change pushes the target one row
				// down.
				if (e.Column == 5 && e.Row == e.NewRow && e.NewRow < sprdCalculate_Sheet1.RowCount)
				{
					e.NewRow++;
				}
				// Running past the last row cancels the move, and focus stays on the cell being
				// left.
				if (e.NewRow >= sprdCalculate_Sheet1.RowCount)
				{
					e.NewRow = e.Row;
					e.NewColumn = e.Column;
					return;
				}
			}
		}
	}
}
