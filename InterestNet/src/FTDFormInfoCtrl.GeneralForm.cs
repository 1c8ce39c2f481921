/*
 * Fills the general sheet of a form-info control with one row per question of an employer return.
 * Column 0 holds the item's fixed number, column 1 its label and column 2 an editor showing a
 * field of the first row of _dtGeneral. Which rows appear depends on _frmType, _formYear and
 * _showDesignee. The country value chooses between domestic and foreign labels and editors for the
 * address rows. Rows are packed with no gaps, so a skipped item moves every later item up one row
 * while its printed number stays the same; the sheet is then cut to the rows written and every
 * cell is centred vertically.
 */
namespace InterestNet
{
    public partial class FTDFormInfoCtrl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Reads only _dtGeneral[0], so the table must hold at least one row before this runs. The
        /// only data it writes back is the default country code.
        /// </summary>
        private void LoadGeneralForm()
        {
            // Each cell type below is a single instance assigned to every row that uses it, so
            // these limits, here 50 characters, apply to the company, trade name, address, signer,
            // designee name and preparer text rows alike.
            FarPoint.Win.Spread.CellType.TextCellType tCellCompanyName = new FarPoint.Win.Spread.CellType.TextCellType();
            tCellCompanyName.MaxLength = 50;

            FarPoint.Win.Spread.CellType.TextCellType tCellCity = new FarPoint.Win.Spread.CellType.TextCellType();
            tCellCity.MaxLength = 25;

            // Eleven characters; both the preparer EIN row and the SSN/PTIN row use this type.
            FarPoint.Win.Spread.CellType.TextCellType tCellEIN = new FarPoint.Win.Spread.CellType.TextCellType();
            tCellEIN.MaxLength = 11;

            FarPoint.Win.Spread.CellType.TextCellType tCellProvince = new FarPoint.Win.Spread.CellType.TextCellType();
            tCellProvince.MaxLength = 15;

            FarPoint.Win.Spread.CellType.TextCellType tCellDesigPIN = new FarPoint.Win.Spread.CellType.TextCellType();
            tCellDesigPIN.MaxLength = 5;

            // Two upper-cased alphanumeric characters: serves the domestic state, the deposit
            // state (where "MU" fits) and the preparer state.
            FarPoint.Win.Spread.CellType.TextCellType tCellState = new FarPoint.Win.Spread.CellType.TextCellType();
            tCellState.MaxLength = 2;
            tCellState.CharacterSet = FarPoint.Win.Spread.CellType.CharacterSet.AlphaNumeric;
            tCellState.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;

            // Five numeric digits, used for the domestic and preparer zip codes; foreign postal
            // codes use the city type instead.
            FarPoint.Win.Spread.CellType.TextCellType tCellZip = new FarPoint.Win.Spread.CellType.TextCellType();
            tCellZip.MaxLength = 5;
            tCellZip.CharacterSet = FarPoint.Win.Spread.CellType.CharacterSet.Numeric;

            // Seven numeric digits; despite its name, only the number of employees row uses it.
            FarPoint.Win.Spread.CellType.TextCellType tCellSSN = new FarPoint.Win.Spread.CellType.TextCellType();
            tCellSSN.MaxLength = 7;
            tCellSSN.CharacterSet = FarPoint.Win.Spread.CellType.CharacterSet.Numeric;

            // Ten digits with no separators, used for the designee, signer and preparer phones.
            FarPoint.Win.Spread.CellType.TextCellType tCellPhone = new FarPoint.Win.Spread.CellType.TextCellType();
            tCellPhone.MaxLength = 10;
            tCellPhone.CharacterSet = FarPoint.Win.Spread.CellType.CharacterSet.Numeric;

            FarPoint.Win.Spread.CellType.CheckBoxCellType cbCell = new FarPoint.Win.Spread.CellType.CheckBoxCellType();

            // The date final wages paid cell shows its value in the user-defined format held in
            // _dateFormat.
            FarPoint.Win.Spread.CellType.DateTimeCellType DtCell = new FarPoint.Win.Spread.CellType.DateTimeCellType();
            DtCell.DateTimeFormat = FarPoint.Win.Spread.CellType.DateTimeFormat.UserDefined;
            DtCell.UserDefinedFormat = _dateFormat;

            // iRow is the sheet row being written. Every item after the first pre-increments it,
            // so a skipped item leaves no blank row; item 1 goes to row 0.
            int iRow = 0;

            sprdGeneral_Sheet1.Cells[iRow, 0].Value = 1;
            sprdGeneral_Sheet1.Cells[iRow, 1].Value = "Company name (as distinguished from trade name)";
            sprdGeneral_Sheet1.Cells[iRow, 2].CellType = tCellCompanyName;
            sprdGeneral_Sheet1.Cells[iRow, 2].Value = _dtGeneral[0].CompanyName;

            sprdGeneral_Sheet1.Cells[++iRow, 0].Value = 2;
            sprdGeneral_Sheet1.Cells[iRow, 1].Value = "Trade Name (if any)";
            sprdGeneral_Sheet1.Cells[iRow, 2].CellType = tCellCompanyName;
            sprdGeneral_Sheet1.Cells[iRow, 2].Value = _dtGeneral[0].TradeName;

            // The country row exists only for the 943 and 945 form types from 2013 on. Other forms
            // and years read Country as stored, so an empty value gives the domestic layout below.
            if ((_frmType == FormType.Frm943 && _formYear >= 2013) ||
                (_frmType == FormType.Frm945 && _formYear >= 2013))
            {
                sprdGeneral_Sheet1.Cells[++iRow, 0].Value = 3;
                sprdGeneral_Sheet1.Cells[iRow, 1].Value = "Country";

                // LoadCntryData fills cntryNames and cntryCodes, which become the combo's display
                // items and item data; index i of one pairs with index i of the other.
                LoadCntryData();
                FarPoint.Win.Spread.CellType.ComboBoxCellType cbCountryCell = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
                cbCountryCell.Items = this.cntryNames;
                cbCountryCell.ItemData = this.cntryCodes;

                sprdGeneral_Sheet1.Cells[iRow, 2].CellType = cbCountryCell;

                // An empty country is shown as "UNITED STATES" and "US" is written back into the
                // data row. The address rows below then take the domestic labels, and a later save
                // would store that code.
                if (_dtGeneral[0].Country.Length == 0)
                {
                    sprdGeneral_Sheet1.Cells[iRow, 2].Value = "UNITED STATES";
                    _dtGeneral[0].Country = "US";
                }
                else
                {
                    // Linear search for the stored code in cntryCodes; when no code matches, the
                    // cell is left with no value.
                    for (int i = 0; i < cntryCodes.Length; i++)
                    {
                        if (cntryCodes[i] == _dtGeneral[0].Country)
                        {
                            sprdGeneral_Sheet1.Cells[iRow, 2].Value = cntryNames[i];
                            break;
                        }
                    }
                }
            }

            sprdGeneral_Sheet1.Cells[++iRow, 0].Value = 4;
            sprdGeneral_Sheet1.Cells[iRow, 1].Value = "Address  (Line #1)";
            sprdGeneral_Sheet1.Cells[iRow, 2].CellType = tCellCompanyName;
            sprdGeneral_Sheet1.Cells[iRow, 2].Value = _dtGeneral[0].Addr1;

            // Example: a 941 for 2006 skips item 5, so its item 6 lands one row higher than the
            // same item on a 943 of that year.
            if (_frmType != FormType.Frm941 || (_frmType == FormType.Frm941 && _formYear < 2005))
            {
                sprdGeneral_Sheet1.Cells[++iRow, 0].Value = 5;
                sprdGeneral_Sheet1.Cells[iRow, 1].Value = "Address  (Line #2)";
                sprdGeneral_Sheet1.Cells[iRow, 2].CellType = tCellCompanyName;
                sprdGeneral_Sheet1.Cells[iRow, 2].Value = _dtGeneral[0].Addr2;
            }

            // Items 6 to 8 switch label and editor on the country. Any non-empty code other than
            // "US" counts as foreign.
            sprdGeneral_Sheet1.Cells[++iRow, 0].Value = 6;

            if (_dtGeneral[0].Country != "US" && _dtGeneral[0].Country.Length > 0)
            {
                sprdGeneral_Sheet1.Cells[iRow, 1].Value = "Town";
            }
            else
            {
                sprdGeneral_Sheet1.Cells[iRow, 1].Value = "City";
            }

            sprdGeneral_Sheet1.Cells[iRow, 2].CellType = tCellCity;
            sprdGeneral_Sheet1.Cells[iRow, 2].Value = _dtGeneral[0].City;

            sprdGeneral_Sheet1.Cells[++iRow, 0].Value = 7;

            if (_dtGeneral[0].Country != "US" && _dtGeneral[0].Country.Length > 0)
            {
                sprdGeneral_Sheet1.Cells[iRow, 1].Value = "Province";
                sprdGeneral_Sheet1.Cells[iRow, 2].CellType = tCellProvince;
            }
            else
            {
                sprdGeneral_Sheet1.Cells[iRow, 1].Value = "State";
                sprdGeneral_Sheet1.Cells[iRow, 2].CellType = tCellState;
            }

            // The State field holds either a state or a province; only the label and the editor
            // differ.
            sprdGeneral_Sheet1.Cells[iRow, 2].Value = _dtGeneral[0].State;

            sprdGeneral_Sheet1.Cells[++iRow, 0].Value = 8;

            if (_dtGeneral[0].Country != "US" && _dtGeneral[0].Country.Length > 0)
            {
                sprdGeneral_Sheet1.Cells[iRow, 1].Value = "Foreign Postal Code";
                // A foreign postal code reuses the 25-character city type instead of the
                // five-digit zip type, so letters are allowed.
                sprdGeneral_Sheet1.Cells[iRow, 2].CellType = tCellCity;
            }
            else
            {
                sprdGeneral_Sheet1.Cells[iRow, 1].Value = "Zip";
                sprdGeneral_Sheet1.Cells[iRow, 2].CellType = tCellZip;
            }

            sprdGeneral_Sheet1.Cells[iRow, 2].Value = _dtGeneral[0].Zip;

            sprdGeneral_Sheet1.Cells[++iRow, 0].Value = 9;
            sprdGeneral_Sheet1.Cells[iRow, 1].Value = "State of deposit if different (Multiple States=\"MU\")";
            // Uses the two-character state type, so the multiple-state code "MU" fits.
            sprdGeneral_Sheet1.Cells[iRow, 2].CellType = tCellState;
            sprdGeneral_Sheet1.Cells[iRow, 2].Value = _dtGeneral[0].DiffStateCD;

            if (_frmType != FormType.Frm941 || (_frmType == FormType.Frm941 && _formYear < 2005))
            {
                sprdGeneral_Sheet1.Cells[++iRow, 0].Value = 10;
                sprdGeneral_Sheet1.Cells[iRow, 1].Value = "Different address from prior return?";
                sprdGeneral_Sheet1.Cells[iRow, 2].CellType = cbCell;
                // Flags stored as integers appear as check boxes, and only the value 1 checks the
                // box; the same rule holds for every check box below.
                sprdGeneral_Sheet1.Cells[iRow, 2].Value = (_dtGeneral[0].DiffAddr == 1);
            }

            sprdGeneral_Sheet1.Cells[++iRow, 0].Value = 11;
            sprdGeneral_Sheet1.Cells[iRow, 1].Value = "No longer have to file returns?";
            sprdGeneral_Sheet1.Cells[iRow, 2].CellType = cbCell;
            sprdGeneral_Sheet1.Cells[iRow, 2].Value = (_dtGeneral[0].LastFiling == 1);

            // Item 12 is left out for the 943 form type.
            if (_frmType != FormType.Frm943)
            {
                sprdGeneral_Sheet1.Cells[++iRow, 0].Value = 12;
                sprdGeneral_Sheet1.Cells[iRow, 1].Value = "Date final wages paid";
                sprdGeneral_Sheet1.Cells[iRow, 2].CellType = DtCell;
                // FinalWageDT is an integer date. Zero or less shows an empty cell instead of a
                // converted date.
                if (_dtGeneral[0].FinalWageDT > 0) sprdGeneral_Sheet1.Cells[iRow, 2].Value = DataUtil.IntDateToDateTime(_dtGeneral[0].FinalWageDT);
                else sprdGeneral_Sheet1.Cells[iRow, 2].Value = null;
                // The date can be edited only when the no-longer-file flag is 1. Otherwise the
                // cell is locked, but it still shows any stored date.
                if (_dtGeneral[0].LastFiling != 1) sprdGeneral_Sheet1.Cells[iRow, 2].Locked = true;
            }

            if (_frmType == FormType.Frm941)
            {
                sprdGeneral_Sheet1.Cells[++iRow, 0].Value = 13;
                sprdGeneral_Sheet1.Cells[iRow, 1].Value = "Are you a seasonal employer?";
                sprdGeneral_Sheet1.Cells[iRow, 2].CellType = cbCell;
                sprdGeneral_Sheet1.Cells[iRow, 2].Value = (_dtGeneral[0].Seasonal == 1);
            }

            if (_frmType != FormType.Frm945)
            {
                sprdGeneral_Sheet1.Cells[++iRow, 0].Value = 14;
                sprdGeneral_Sheet1.Cells[iRow, 1].Value = "Number of employees";
                // The employee count uses the seven-digit numeric type. This item is left out for
                // the 945 form type.
                sprdGeneral_Sheet1.Cells[iRow, 2].CellType = tCellSSN;
                sprdGeneral_Sheet1.Cells[iRow, 2].Value = _dtGeneral[0].NumEmp;
            }

            // Designee items 15 to 18 appear together or not at all.
            if (_showDesignee)
            {
                sprdGeneral_Sheet1.Cells[++iRow, 0].Value = 15;
                sprdGeneral_Sheet1.Cells[iRow, 1].Value = "Is there a third party designee?";
                sprdGeneral_Sheet1.Cells[iRow, 2].CellType = cbCell;
                sprdGeneral_Sheet1.Cells[iRow, 2].Value = (_dtGeneral[0].Designee == 1);

                sprdGeneral_Sheet1.Cells[++iRow, 0].Value = 16;
                sprdGeneral_Sheet1.Cells[iRow, 1].Value = "Designee name";
                sprdGeneral_Sheet1.Cells[iRow, 2].CellType = tCellCompanyName;
                // When Designee is not 1, the name, phone and PIN cells are emptied and locked
                // whatever the row holds. The stored values themselves are not changed here.
                if (_dtGeneral[0].Designee == 1) sprdGeneral_Sheet1.Cells[iRow, 2].Value = _dtGeneral[0].DesgName; else
                {
                    sprdGeneral_Sheet1.Cells[iRow, 2].Value = "";
                    sprdGeneral_Sheet1.Cells[iRow, 2].Locked = true;
                }

                sprdGeneral_Sheet1.Cells[++iRow, 0].Value = 17;
                sprdGeneral_Sheet1.Cells[iRow, 1].Value = "Designee phone";
                sprdGeneral_Sheet1.Cells[iRow, 2].CellType = tCellPhone;
                if (_dtGeneral[0].Designee == 1) sprdGeneral_Sheet1.Cells[iRow, 2].Value = _dtGeneral[0].DesgPhone; else
                {
                    sprdGeneral_Sheet1.Cells[iRow, 2].Value = "";
                    sprdGeneral_Sheet1.Cells[iRow, 2].Locked = true;
                }

                sprdGeneral_Sheet1.Cells[++iRow, 0].Value = 18;
                sprdGeneral_Sheet1.Cells[iRow, 1].Value = "Designee PIN";
                sprdGeneral_Sheet1.Cells[iRow, 2].CellType = tCellDesigPIN;
                if (_dtGeneral[0].Designee == 1) sprdGeneral_Sheet1.Cells[iRow, 2].Value = _dtGeneral[0].DesgPIN; else
                {
                    sprdGeneral_Sheet1.Cells[iRow, 2].Value = "";
                    sprdGeneral_Sheet1.Cells[iRow, 2].Locked = true;
                }
            }

            sprdGeneral_Sheet1.Cells[++iRow, 0].Value = 19;
            sprdGeneral_Sheet1.Cells[iRow, 1].Value = "Signor's name";
            sprdGeneral_Sheet1.Cells[iRow, 2].CellType = tCellCompanyName;
            sprdGeneral_Sheet1.Cells[iRow, 2].Value = _dtGeneral[0].SignName;

            sprdGeneral_Sheet1.Cells[++iRow, 0].Value = 20;
            sprdGeneral_Sheet1.Cells[iRow, 1].Value = "Signor's title";
            sprdGeneral_Sheet1.Cells[iRow, 2].CellType = tCellCompanyName;
            sprdGeneral_Sheet1.Cells[iRow, 2].Value = _dtGeneral[0].SignTitle;

            // The signer phone appears only for a 941 from 2005 on.
            if (_frmType == FormType.Frm941 && _formYear >= 2005)
            {
                sprdGeneral_Sheet1.Cells[++iRow, 0].Value = 21;
                sprdGeneral_Sheet1.Cells[iRow, 1].Value = "Signor's phone";
                sprdGeneral_Sheet1.Cells[iRow, 2].CellType = tCellPhone;
                sprdGeneral_Sheet1.Cells[iRow, 2].Value = _dtGeneral[0].SignPhone;
            }

            // Paid preparer block: a 941 from 2005, or a 943 or 945 from 2008. As in the designee
            // block, each detail cell is blanked and locked unless PaidPrep is 1.
            if ((_frmType == FormType.Frm941 && _formYear >= 2005) ||
                (_frmType == FormType.Frm943 && _formYear >= 2008) ||
                (_frmType == FormType.Frm945 && _formYear >= 2008))
            {
                sprdGeneral_Sheet1.Cells[++iRow, 0].Value = 22;
                sprdGeneral_Sheet1.Cells[iRow, 1].Value = "Is there a paid preparer?";
                sprdGeneral_Sheet1.Cells[iRow, 2].CellType = cbCell;
                sprdGeneral_Sheet1.Cells[iRow, 2].Value = (_dtGeneral[0].PaidPrep == 1);

                sprdGeneral_Sheet1.Cells[++iRow, 0].Value = 23;
                sprdGeneral_Sheet1.Cells[iRow, 1].Value = "Paid Preparer Firm name";
                sprdGeneral_Sheet1.Cells[iRow, 2].CellType = tCellCompanyName;
                if (_dtGeneral[0].PaidPrep == 1) sprdGeneral_Sheet1.Cells[iRow, 2].Value = _dtGeneral[0].PPFirm; else
                {
                    sprdGeneral_Sheet1.Cells[iRow, 2].Value = "";
                    sprdGeneral_Sheet1.Cells[iRow, 2].Locked = true;
                }

                sprdGeneral_Sheet1.Cells[++iRow, 0].Value = 24;
                sprdGeneral_Sheet1.Cells[iRow, 1].Value = "Paid Preparer address";
                sprdGeneral_Sheet1.Cells[iRow, 2].CellType = tCellCompanyName;
                if (_dtGeneral[0].PaidPrep == 1) sprdGeneral_Sheet1.Cells[iRow, 2].Value = _dtGeneral[0].PPAddr; else
                {
                    sprdGeneral_Sheet1.Cells[iRow, 2].Value = "";
                    sprdGeneral_Sheet1.Cells[iRow, 2].Locked = true;
                }

                sprdGeneral_Sheet1.Cells[++iRow, 0].Value = 25;
                sprdGeneral_Sheet1.Cells[iRow, 1].Value = "Paid Preparer city";
                sprdGeneral_Sheet1.Cells[iRow, 2].CellType = tCellCompanyName;
                if (_dtGeneral[0].PaidPrep == 1) sprdGeneral_Sheet1.Cells[iRow, 2].Value = _dtGeneral[0].PPCity; else
                {
                    sprdGeneral_Sheet1.Cells[iRow, 2].Value = "";
                    sprdGeneral_Sheet1.Cells[iRow, 2].Locked = true;
                }

                sprdGeneral_Sheet1.Cells[++iRow, 0].Value = 26;
                sprdGeneral_Sheet1.Cells[iRow, 1].Value = "Paid Preparer State";
                sprdGeneral_Sheet1.Cells[iRow, 2].CellType = tCellState;
                if (_dtGeneral[0].PaidPrep == 1) sprdGeneral_Sheet1.Cells[iRow, 2].Value = _dtGeneral[0].PPState; else
                {
                    sprdGeneral_Sheet1.Cells[iRow, 2].Value = "";
                    sprdGeneral_Sheet1.Cells[iRow, 2].Locked = true;
                }

                sprdGeneral_Sheet1.Cells[++iRow, 0].Value = 27;
                sprdGeneral_Sheet1.Cells[iRow, 1].Value = "Paid Preparer Zip";
                sprdGeneral_Sheet1.Cells[iRow, 2].CellType = tCellZip;
                if (_dtGeneral[0].PaidPrep == 1) sprdGeneral_Sheet1.Cells[iRow, 2].Value = _dtGeneral[0].PPZip; else
                {
                    sprdGeneral_Sheet1.Cells[iRow, 2].Value = "";
                    sprdGeneral_Sheet1.Cells[iRow, 2].Locked = true;
                }

                sprdGeneral_Sheet1.Cells[++iRow, 0].Value = 28;
                sprdGeneral_Sheet1.Cells[iRow, 1].Value = "Paid Preparer EIN";
                sprdGeneral_Sheet1.Cells[iRow, 2].CellType = tCellEIN;
                if (_dtGeneral[0].PaidPrep == 1) sprdGeneral_Sheet1.Cells[iRow, 2].Value = _dtGeneral[0].PPEIN; else
                {
                    sprdGeneral_Sheet1.Cells[iRow, 2].Value = "";
                    sprdGeneral_Sheet1.Cells[iRow, 2].Locked = true;
                }

                sprdGeneral_Sheet1.Cells[++iRow, 0].Value = 29;
                sprdGeneral_Sheet1.Cells[iRow, 1].Value = "Paid Preparer Phone";
                sprdGeneral_Sheet1.Cells[iRow, 2].CellType = tCellPhone;
                if (_dtGeneral[0].PaidPrep == 1) sprdGeneral_Sheet1.Cells[iRow, 2].Value = _dtGeneral[0].PPPhone; else
                {
                    sprdGeneral_Sheet1.Cells[iRow, 2].Value = "";
                    sprdGeneral_Sheet1.Cells[iRow, 2].Locked = true;
                }

                sprdGeneral_Sheet1.Cells[++iRow, 0].Value = 30;
                sprdGeneral_Sheet1.Cells[iRow, 1].Value = "Paid Preparer SSN/PTIN";
                sprdGeneral_Sheet1.Cells[iRow, 2].CellType = tCellEIN;
                if (_dtGeneral[0].PaidPrep == 1) sprdGeneral_Sheet1.Cells[iRow, 2].Value = _dtGeneral[0].PPSSN; else
                {
                    sprdGeneral_Sheet1.Cells[iRow, 2].Value = "";
                    sprdGeneral_Sheet1.Cells[iRow, 2].Locked = true;
                }

                sprdGeneral_Sheet1.Cells[++iRow, 0].Value = 31;
                sprdGeneral_Sheet1.Cells[iRow, 1].Value = "Paid Preparer Self-Employed?";
                sprdGeneral_Sheet1.Cells[iRow, 2].CellType = cbCell;
                // With no paid preparer, the self-employed box shows unchecked and is locked.
                if (_dtGeneral[0].PaidPrep == 1) sprdGeneral_Sheet1.Cells[iRow, 2].Value = (_dtGeneral[0].PPSelfEmp == 1); else
                {
                    sprdGeneral_Sheet1.Cells[iRow, 2].Value = false;
                    sprdGeneral_Sheet1.Cells[iRow, 2].Locked = true;
                }

                // Within this block, the test drops item 32 only for a 941 from 2005 to 2007,
                // because the 943 and 945 paths already require 2008 or later.
                if (_formYear >= 2008)
                {
                    sprdGeneral_Sheet1.Cells[++iRow, 0].Value = 32;
                    sprdGeneral_Sheet1.Cells[iRow, 1].Value = "Paid Preparer's Name";
                    sprdGeneral_Sheet1.Cells[iRow, 2].CellType = tCellCompanyName;
                    if (_dtGeneral[0].PaidPrep == 1) sprdGeneral_Sheet1.Cells[iRow, 2].Value = _dtGeneral[0].PPName; else
                    {
                        sprdGeneral_Sheet1.Cells[iRow, 2].Value = "";
                        sprdGeneral_Sheet1.Cells[iRow, 2].Locked = true;
                    }

                }
            }

            // Trims the sheet to the rows written: iRow is the last row index, so the count is one
            // more. Example: a 943 for 2014 writes items 1 to 11, 14, 19, 20 and 22 to 32, so iRow
            // ends at 24 and the count is 25.
            sprdGeneral_Sheet1.Rows.Count = iRow + 1;

            // Centres every cell vertically, one at a time, after the row count is fixed, so rows
            // trimmed away are not visited.
            foreach (FarPoint.Win.Spread.Row row in sprdGeneral_Sheet1.Rows)
            {
                foreach (FarPoint.Win.Spread.Column col in sprdGeneral_Sheet1.Columns)
                {
                    sprdGeneral_Sheet1.Cells[row.Index, col.Index].VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
                }
            }
        }

    }
}
