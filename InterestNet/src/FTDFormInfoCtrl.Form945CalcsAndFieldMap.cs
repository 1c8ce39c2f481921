/*
 * Fills part of the FTD form control: it builds the 945 calculation grid from the first detail
 * row, loads or creates the general-info and detail rows, and builds a table that maps form lines
 * to data columns. Load945Calcs reads _dtDetail[0], so GetCalculationInfo has to run first to make
 * sure that row exists. GetGeneralInfo and GetCalculationInfo work the same way. Each first looks
 * in the shared DMIPenFTD data and copies a matching row into the control's own table. If there is
 * no match, each adds a new row keyed by the module, pen and calc numbers and sets DataChanged.
 * LoadFieldMap replaces _fieldMap with fixed rows, each keyed by a form code and a year and
 * pairing two numbers with a column name.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using TypedDataSets;

namespace InterestNet {
    public partial class FTDFormInfoCtrl : UserControl {

        #region Load
        /// <summary>
        /// Writes one grid row per form line. Column 0 holds the line number, columns 1 to 3 hold
        /// the label merged into one cell, column 4 holds the line number as text, and column 5
        /// holds the value. The layout splits on _formYear. Before 2009 the grid has six rows,
        /// including an adjustment line, and the total adds AdjOther. From 2009 on it has five
        /// rows. For example, TaxWithheld 100, BackupWith 20 and AdjOther 5 give a total of 125
        /// before 2009 and 120 from 2009 on.
        /// </summary>
        private void Load945Calcs() {
            // remittance is only assigned in the pre-2009 branch; in the other branch it stays 0
            // and is not used.
            double taxWithheld = 0.0, backupWithholding = 0.0, remittance = 0.0;

            // rowCnt is the index of the row being written; each later line pre-increments it, so
            // it always ends on the last row used.
            int rowCnt = 0;
            sprdCalculate_Sheet1.Cells[rowCnt, 0].Value = 1;
            sprdCalculate_Sheet1.Cells[rowCnt, 1].Value = "Federal income tax withheld from pensions, annuities, IRAs, gambling winnings, etc.";
            sprdCalculate_Sheet1.Cells[rowCnt, 2].Value = "";
            sprdCalculate_Sheet1.Cells[rowCnt, 3].Value = "";
            sprdCalculate_Sheet1.Cells[rowCnt, 4].Value = "1";
            // Indexing row 0 needs at least one detail row; GetCalculationInfo adds a blank one
            // when none is stored, and an empty table would throw here.
            taxWithheld = _dtDetail[0].TaxWithheld;
            sprdCalculate_Sheet1.Cells[rowCnt, 5].Value = taxWithheld;
            // AddSpanCell takes row, column, row count and column count, so this merges columns 1
            // to 3 of this one row to give the label room.
            sprdCalculate_Sheet1.AddSpanCell(rowCnt, 1, 1, 3);

            sprdCalculate_Sheet1.Cells[++rowCnt, 0].Value = 2;
            sprdCalculate_Sheet1.Cells[rowCnt, 1].Value = "Backup withholding";
            sprdCalculate_Sheet1.Cells[rowCnt, 2].Value = "";
            sprdCalculate_Sheet1.Cells[rowCnt, 3].Value = "";
            sprdCalculate_Sheet1.Cells[rowCnt, 4].Value = "2";
            backupWithholding = _dtDetail[0].BackupWith;
            sprdCalculate_Sheet1.Cells[rowCnt, 5].Value = backupWithholding;
            sprdCalculate_Sheet1.AddSpanCell(rowCnt, 1, 1, 3);

            // The year decides both which lines appear and which line numbers they show, so the
            // two branches must stay in step with the field map groups for 945.
            if(_formYear < 2009) {
                sprdCalculate_Sheet1.Cells[++rowCnt, 0].Value = 3;
                sprdCalculate_Sheet1.Cells[rowCnt, 1].Value = "Adjustment to correct administrative errors (see instructions)";
                sprdCalculate_Sheet1.Cells[rowCnt, 2].Value = "";
                sprdCalculate_Sheet1.Cells[rowCnt, 3].Value = "";
                sprdCalculate_Sheet1.Cells[rowCnt, 4].Value = "3";
                // Only this branch reads AdjOther, so the adjustment contributes to the total only
                // for years before 2009.
                remittance = _dtDetail[0].AdjOther;
                sprdCalculate_Sheet1.Cells[rowCnt, 5].Value = remittance;
                sprdCalculate_Sheet1.AddSpanCell(rowCnt, 1, 1, 3);

                sprdCalculate_Sheet1.Cells[++rowCnt, 0].Value = 4;
                sprdCalculate_Sheet1.Cells[rowCnt, 1].Value = "Total Taxes";
                sprdCalculate_Sheet1.Cells[rowCnt, 2].Value = "";
                sprdCalculate_Sheet1.Cells[rowCnt, 3].Value = "";
                sprdCalculate_Sheet1.Cells[rowCnt, 4].Value = "4";
                sprdCalculate_Sheet1.Cells[rowCnt, 5].Value = taxWithheld + backupWithholding + remittance;
                sprdCalculate_Sheet1.Cells[rowCnt, 5].Locked = true;
                sprdCalculate_Sheet1.AddSpanCell(rowCnt, 1, 1, 3);

                sprdCalculate_Sheet1.Cells[++rowCnt, 0].Value = 7;
                sprdCalculate_Sheet1.Cells[rowCnt, 1].Value = "If overpayment, apply to next return?";
                sprdCalculate_Sheet1.Cells[rowCnt, 2].Value = "";
                sprdCalculate_Sheet1.Cells[rowCnt, 3].Value = "";
                sprdCalculate_Sheet1.Cells[rowCnt, 4].Value = "7";
                // Replacing the cell type turns the value cell into a checkbox, so the value below
                // must be a bool.
                CheckBoxCellType ftd945OverpayChkbx = new CheckBoxCellType();
                sprdCalculate_Sheet1.Cells[rowCnt, 5].CellType = ftd945OverpayChkbx;
                // ApplyOverpay is stored as a number; the box is checked only when it equals
                // exactly 1, so 0, 2 or any other value shows unchecked.
                sprdCalculate_Sheet1.Cells[rowCnt, 5].Value = _dtDetail[0].ApplyOverpay == 1;
                sprdCalculate_Sheet1.Cells[rowCnt, 5].HorizontalAlignment = CellHorizontalAlignment.Center;
                sprdCalculate_Sheet1.AddSpanCell(rowCnt, 1, 1, 3);

                // The voucher row has no line number; its caption sits in column 0, which is
                // left-aligned and merged across columns 0 to 4, leaving only the amount in column
                // 5.
                sprdCalculate_Sheet1.Cells[++rowCnt, 0].HorizontalAlignment = CellHorizontalAlignment.Left;
                sprdCalculate_Sheet1.Cells[rowCnt, 0].Value = "Payment Voucher Amount";
                sprdCalculate_Sheet1.Cells[rowCnt, 1].Value = "";
                sprdCalculate_Sheet1.Cells[rowCnt, 2].Value = "";
                sprdCalculate_Sheet1.Cells[rowCnt, 3].Value = "";
                sprdCalculate_Sheet1.Cells[rowCnt, 4].Value = "";
                sprdCalculate_Sheet1.Cells[rowCnt, 5].Value = _dtDetail[0].VoucherAMT;
                sprdCalculate_Sheet1.AddSpanCell(rowCnt, 0, 1, 5);
            } else {
                sprdCalculate_Sheet1.Cells[++rowCnt, 0].Value = 3;
                sprdCalculate_Sheet1.Cells[rowCnt, 1].Value = "Total Taxes";
                sprdCalculate_Sheet1.Cells[rowCnt, 2].Value = "";
                sprdCalculate_Sheet1.Cells[rowCnt, 3].Value = "";
                sprdCalculate_Sheet1.Cells[rowCnt, 4].Value = "3";
                sprdCalculate_Sheet1.Cells[rowCnt, 5].Value = taxWithheld + backupWithholding;
                sprdCalculate_Sheet1.Cells[rowCnt, 5].Locked = true;
                sprdCalculate_Sheet1.AddSpanCell(rowCnt, 1, 1, 3);

                sprdCalculate_Sheet1.Cells[++rowCnt, 0].Value = 4;
                sprdCalculate_Sheet1.Cells[rowCnt, 1].Value = "If overpayment, apply to next return?";
                sprdCalculate_Sheet1.Cells[rowCnt, 2].Value = "";
                sprdCalculate_Sheet1.Cells[rowCnt, 3].Value = "";
                sprdCalculate_Sheet1.Cells[rowCnt, 4].Value = "4";
                CheckBoxCellType ftd945OverpayChkbx = new CheckBoxCellType();
                sprdCalculate_Sheet1.Cells[rowCnt, 5].CellType = ftd945OverpayChkbx;
                sprdCalculate_Sheet1.Cells[rowCnt, 5].Value = _dtDetail[0].ApplyOverpay == 1;
                sprdCalculate_Sheet1.Cells[rowCnt, 5].HorizontalAlignment = CellHorizontalAlignment.Center;
                sprdCalculate_Sheet1.AddSpanCell(rowCnt, 1, 1, 3);

                sprdCalculate_Sheet1.Cells[++rowCnt, 0].HorizontalAlignment = CellHorizontalAlignment.Left;
                sprdCalculate_Sheet1.Cells[rowCnt, 0].Value = "Payment Voucher Amount";
                sprdCalculate_Sheet1.Cells[rowCnt, 1].Value = "";
                sprdCalculate_Sheet1.Cells[rowCnt, 2].Value = "";
                sprdCalculate_Sheet1.Cells[rowCnt, 3].Value = "";
                sprdCalculate_Sheet1.Cells[rowCnt, 4].Value = "";
                sprdCalculate_Sheet1.Cells[rowCnt, 5].Value = _dtDetail[0].VoucherAMT;
                sprdCalculate_Sheet1.AddSpanCell(rowCnt, 0, 1, 5);
            }


            // rowCnt is a zero-based index, so the count is one more. Pre-2009 ends at index 5,
            // giving 6 rows; the other branch ends at 4, giving 5 rows, which drops any spare rows
            // the sheet had.
            sprdCalculate_Sheet1.Rows.Count = rowCnt + 1;
            // Runs after the row count is fixed, so every remaining cell is vertically centered
            // and each row takes its height from the col350h20sizer control.
            foreach(Row r in sprdCalculate_Sheet1.Rows) {
                foreach(Column c in sprdCalculate_Sheet1.Columns) {
                    sprdCalculate_Sheet1.Cells[r.Index, c.Index].VerticalAlignment = CellVerticalAlignment.Center;
                }
                r.Height = col350h20sizer.Height;
            }
        }

        /// <summary>
        /// Ensures _dtGeneral holds the general-info row for this module and pen. The lookup uses
        /// the ModNo and PenNo properties, while a new row takes its keys from the _modNo and
        /// _penNo fields. A new row is pre-filled from the latest period in the process TIN values
        /// when those exist. Otherwise it falls back to the taxpayer name.
        /// </summary>
        private void GetGeneralInfo() {
            dsPenFTD.PenFTDFormGeneralRow fGenR = _IC.DMIPenFTD.PenFTDFormGeneral.FindByModNoPenNo(ModNo, PenNo);
            if(fGenR == null) {
                dsPenFTD.PenFTDFormGeneralRow newR = _dtGeneral.NewPenFTDFormGeneralRow();
                newR.ModNo = _modNo;
                newR.PenNo = _penNo;
                // Compute("Max(Period)") on an empty table would give DBNull and fail the int
                // cast, so the row count is checked first.
                if (_IC.DMIProc != null && _IC.DMIProc.TINVal.Count() > 0) {
                    int period = (int)_IC.DMIProc.TINVal.Compute("Max(Period)", "");

                    // Every lookup below is limited to the latest period. Each Select is run once
                    // to test for a match and again to read it.
                    if (_IC.DMIProc.TINVal.Select("ValCD=6000 and Period=" + period.ToString()).Length > 0) {
                        newR.CompanyName = (string)_IC.DMIProc.TINVal.Select("ValCD=6000 and Period=" + period.ToString())[0]["sValue"];
                    }
                    // Employer's Address - ValCD = 4009,4010,4011,4012 respectively, Preparer's Address - ValCD = 6008,6009,6010,6011 respectively
                    System.Data.DataRow[] rows = _IC.DMIProc.TINVal.Select("(ValCD=4009 OR ValCD=6008) and Period=" + period.ToString(), "Period DESC, ValCD");
                    if (rows.Length > 0) {
                        newR.Addr1 = rows[0]["sValue"].ToString();
                        if (rows.Length > 1 && rows[1]["ValCD"].ToString() == rows[0]["ValCD"].ToString()) {
                            newR.Addr2 = rows[1]["sValue"].ToString();
                        }
                    }
                    // City, State and Zip take the first row Select returns for either code;
                    // unlike the address query no sort is given, so which code wins is not set by
                    // these calls.
                    if (_IC.DMIProc.TINVal.Select("ValCD in (4010,6009) and Period=" + period.ToString()).Length > 0) {
                        newR.City = (string)_IC.DMIProc.TINVal.Select("ValCD in (4010,6009) and Period=" + period.ToString())[0]["sValue"];
                    }
                    if (_IC.DMIProc.TINVal.Select("ValCD in (4011,6010) and Period=" + period.ToString()).Length > 0) {
                        newR.State = (string)_IC.DMIProc.TINVal.Select("ValCD in (4011,6010) and Period=" + period.ToString())[0]["sValue"];
                    }
                    if (_IC.DMIProc.TINVal.Select("ValCD in (4012,6011) and Period=" + period.ToString()).Length > 0) {
                        string zip = (string)_IC.DMIProc.TINVal.Select("ValCD in (4012,6011) and Period=" + period.ToString())[0]["sValue"];
                        // Keeps at most five characters, so "123456789" becomes "12345" and
                        // shorter values pass through unchanged.
                        newR.Zip = zip.Length > 5 ? zip.Substring(0,5) : zip;
                    }
                    // If no company name was found, the row uses the TPName of the TIN record
                    // reached through this module's IDNo.
                    if (newR.CompanyName.Trim().Length == 0) {
                        newR.CompanyName = _IC.DMIModule.TIN.FindByIDNo(_IC.DMIModule.Module.FindByModNo(_modNo).IDNo).TPName;
                    }
                }
                else if (newR.CompanyName.Trim().Length == 0) {
                    newR.CompanyName = _IC.DMIModule.TIN.FindByIDNo(_IC.DMIModule.Module.FindByModNo(_modNo).IDNo).TPName;
                }
                // The new row exists only in the local table, so DataChanged is set to mark it as
                // needing to be saved.
                _dtGeneral.AddPenFTDFormGeneralRow(newR);
                DataChanged = true;
            }
            else {
                // ImportRow copies the found row, with its values and row state, into the local
                // table, so the shared DMIPenFTD table itself is not edited through _dtGeneral.
                _dtGeneral.ImportRow(fGenR);
            }
        }

        /// <summary>
        /// Same pattern as GetGeneralInfo, with CalcNo added to the key. A new row has only its key
        /// columns set and defaults elsewhere, and Load945Calcs then shows those defaults.
        /// </summary>
        private void GetCalculationInfo() {
            dsPenFTD.PenFTDFormDetailRow ftdDetR = _IC.DMIPenFTD.PenFTDFormDetail.FindByModNoPenNoCalcNo(ModNo, PenNo, CalcNo);
            if(ftdDetR == null) {
                dsPenFTD.PenFTDFormDetailRow newR = _dtDetail.NewPenFTDFormDetailRow();
                newR.ModNo = _modNo;
                newR.PenNo = _penNo;
                newR.CalcNo = _calcNo;
                _dtDetail.AddPenFTDFormDetailRow(newR);
                DataChanged = true;
            }
            else {
                _dtDetail.ImportRow(ftdDetR);
            }
        }
        #endregion
        #region Coziness
        /// <summary>
        /// Builds a new table on every call and discards the previous map. Rows are grouped by form
        /// code and year, and each gives a number, a second number and a detail or general column
        /// name. Column names repeat across groups, so the code and the year are both needed to
        /// tell entries apart. Within a group the first numbers rise but skip values, for example
        /// 945 2000 has no 4.
        /// </summary>
        private void LoadFieldMap() {
            _fieldMap = new FTDData.FieldMapDataTable();

            //All
            _fieldMap.AddFieldMapRow("999", 2000, 1, 3, "CompanyName");
            // The "999" group covers the general-info columns shared by all forms; every one of
            // its 32 entries uses 3 as the second number.
            _fieldMap.AddFieldMapRow("999", 2000, 2, 3, "TradeName");
            _fieldMap.AddFieldMapRow("999", 2000, 3, 3, "Country");
            _fieldMap.AddFieldMapRow("999", 2000, 4, 3, "Addr1");
            _fieldMap.AddFieldMapRow("999", 2000, 5, 3, "Addr2");
            _fieldMap.AddFieldMapRow("999", 2000, 6, 3, "City");
            _fieldMap.AddFieldMapRow("999", 2000, 7, 3, "State");
            _fieldMap.AddFieldMapRow("999", 2000, 8, 3, "Zip");
            _fieldMap.AddFieldMapRow("999", 2000, 9, 3, "DiffStateCD");
            _fieldMap.AddFieldMapRow("999", 2000, 10, 3, "DiffAddr");
            _fieldMap.AddFieldMapRow("999", 2000, 11, 3, "LastFiling");
            _fieldMap.AddFieldMapRow("999", 2000, 12, 3, "FinalWageDT");
            _fieldMap.AddFieldMapRow("999", 2000, 13, 3, "Seasonal");
            _fieldMap.AddFieldMapRow("999", 2000, 14, 3, "NumEmp");
            _fieldMap.AddFieldMapRow("999", 2000, 15, 3, "Designee");
            _fieldMap.AddFieldMapRow("999", 2000, 16, 3, "DesgName");
            _fieldMap.AddFieldMapRow("999", 2000, 17, 3, "DesgPhone");
            _fieldMap.AddFieldMapRow("999", 2000, 18, 3, "DesgPIN");
            _fieldMap.AddFieldMapRow("999", 2000, 19, 3, "SignName");
            _fieldMap.AddFieldMapRow("999", 2000, 20, 3, "SignTitle");
            _fieldMap.AddFieldMapRow("999", 2000, 21, 3, "SignPhone");
            _fieldMap.AddFieldMapRow("999", 2000, 22, 3, "PaidPrep");
            _fieldMap.AddFieldMapRow("999", 2000, 23, 3, "PPFirm");
            _fieldMap.AddFieldMapRow("999", 2000, 24, 3, "PPAddr");
            _fieldMap.AddFieldMapRow("999", 2000, 25, 3, "PPCity");
            _fieldMap.AddFieldMapRow("999", 2000, 26, 3, "PPState");
            _fieldMap.AddFieldMapRow("999", 2000, 27, 3, "PPZip");
            _fieldMap.AddFieldMapRow("999", 2000, 28, 3, "PPEIN");
            _fieldMap.AddFieldMapRow("999", 2000, 29, 3, "PPPhone");
            _fieldMap.AddFieldMapRow("999", 2000, 30, 3, "PPSSN");
            _fieldMap.AddFieldMapRow("999", 2000, 31, 3, "PPSelfEmp");
            _fieldMap.AddFieldMapRow("999", 2000, 32, 3, "PPName");


            //941  2000
            _fieldMap.AddFieldMapRow("941", 2000, 1, 6, "TotalWages");
            _fieldMap.AddFieldMapRow("941", 2000, 2, 6, "TaxWithheld");
            _fieldMap.AddFieldMapRow("941", 2000, 3, 6, "AdjWithheld");
            _fieldMap.AddFieldMapRow("941", 2000, 5, 3, "TaxableWages");
            _fieldMap.AddFieldMapRow("941", 2000, 6, 3, "SSTips");
            _fieldMap.AddFieldMapRow("941", 2000, 7, 3, "MedWages");
            _fieldMap.AddFieldMapRow("941", 2000, 8, 4, "NonTaxWages");
            _fieldMap.AddFieldMapRow("941", 2000, 9, 6, "AdjSick");
            _fieldMap.AddFieldMapRow("941", 2000, 10, 6, "AdjFraction");
            _fieldMap.AddFieldMapRow("941", 2000, 11, 6, "AdjOther");
            _fieldMap.AddFieldMapRow("941", 2000, 15, 6, "EICPayments");
            _fieldMap.AddFieldMapRow("941", 2000, 17, 6, "ApplyOverpay");
            _fieldMap.AddFieldMapRow("941", 2000, 18, 6, "VoucherAMT");


            //941  2005
            _fieldMap.AddFieldMapRow("941", 2005, 1, 6, "TotalWages");
            _fieldMap.AddFieldMapRow("941", 2005, 2, 6, "TaxWithheld");
            _fieldMap.AddFieldMapRow("941", 2005, 3, 6, "NonTaxWages");
            _fieldMap.AddFieldMapRow("941", 2005, 4, 3, "TaxableWages");
            _fieldMap.AddFieldMapRow("941", 2005, 5, 3, "SSTips");
            _fieldMap.AddFieldMapRow("941", 2005, 6, 3, "MedWages");
            _fieldMap.AddFieldMapRow("941", 2005, 9, 6, "AdjFraction");
            _fieldMap.AddFieldMapRow("941", 2005, 10, 6, "AdjSick");
            _fieldMap.AddFieldMapRow("941", 2005, 11, 6, "AdjTips");
            _fieldMap.AddFieldMapRow("941", 2005, 12, 6, "AdjWithheld");
            _fieldMap.AddFieldMapRow("941", 2005, 13, 6, "AdjSSMed");
            _fieldMap.AddFieldMapRow("941", 2005, 14, 6, "AddFedTax");
            _fieldMap.AddFieldMapRow("941", 2005, 15, 6, "AddSSMed");
            _fieldMap.AddFieldMapRow("941", 2005, 18, 6, "EICPayments");
            _fieldMap.AddFieldMapRow("941", 2005, 20, 6, "ApplyOverpay");
            _fieldMap.AddFieldMapRow("941", 2005, 21, 6, "VoucherAMT");
            

            //941  2009
            _fieldMap.AddFieldMapRow("941", 2009, 1, 6, "TotalWages");
            _fieldMap.AddFieldMapRow("941", 2009, 2, 6, "TaxWithheld");
            _fieldMap.AddFieldMapRow("941", 2009, 3, 6, "NonTaxWages");
            _fieldMap.AddFieldMapRow("941", 2009, 4, 3, "TaxableWages");
            _fieldMap.AddFieldMapRow("941", 2009, 5, 3, "SSTips");
            _fieldMap.AddFieldMapRow("941", 2009, 6, 3, "MedWages");
            _fieldMap.AddFieldMapRow("941", 2009, 9, 6, "AdjFraction");
            _fieldMap.AddFieldMapRow("941", 2009, 10, 6, "AdjSick");
            _fieldMap.AddFieldMapRow("941", 2009, 11, 6, "AdjTips");
            _fieldMap.AddFieldMapRow("941", 2009, 14, 6, "EICPayments");
            _fieldMap.AddFieldMapRow("941", 2009, 16, 6, "CobraPd");
            _fieldMap.AddFieldMapRow("941", 2009, 17, 6, "CobraNo");
            _fieldMap.AddFieldMapRow("941", 2009, 18, 6, "ApplyOverpay");
            _fieldMap.AddFieldMapRow("941", 2009, 19, 6, "VoucherAMT");


            //941  2010
            _fieldMap.AddFieldMapRow("941", 2010, 1, 6, "TotalWages");
            _fieldMap.AddFieldMapRow("941", 2010, 2, 6, "TaxWithheld");
            _fieldMap.AddFieldMapRow("941", 2010, 3, 6, "NonTaxWages");
            _fieldMap.AddFieldMapRow("941", 2010, 4, 3, "TaxableWages");
            _fieldMap.AddFieldMapRow("941", 2010, 5, 3, "SSTips");
            _fieldMap.AddFieldMapRow("941", 2010, 6, 3, "MedWages");
            // The 2010 groups for 941 and 943 are the only ones that list EmpFPExNo, EmpPExNo,
            // ExWagesPd and their QQ counterparts.
            _fieldMap.AddFieldMapRow("941", 2010, 8, 6, "EmpFPExNo");
            _fieldMap.AddFieldMapRow("941", 2010, 9, 6, "EmpPExNo");
            _fieldMap.AddFieldMapRow("941", 2010, 10, 3, "ExWagesPd");
            _fieldMap.AddFieldMapRow("941", 2010, 12, 6, "AdjFraction");
            _fieldMap.AddFieldMapRow("941", 2010, 13, 6, "AdjSick");
            _fieldMap.AddFieldMapRow("941", 2010, 14, 6, "AdjTips");
            _fieldMap.AddFieldMapRow("941", 2010, 17, 6, "EICPayments");
            _fieldMap.AddFieldMapRow("941", 2010, 19, 6, "CobraPd");
            _fieldMap.AddFieldMapRow("941", 2010, 20, 6, "CobraNo");
            _fieldMap.AddFieldMapRow("941", 2010, 21, 6, "QQEmpPExNo");
            _fieldMap.AddFieldMapRow("941", 2010, 22, 3, "QQExWagesPd");
            _fieldMap.AddFieldMapRow("941", 2010, 23, 6, "ApplyOverpay");
            _fieldMap.AddFieldMapRow("941", 2010, 24, 6, "VoucherAMT");


            //941  2011
            _fieldMap.AddFieldMapRow("941", 2011, 1, 6, "TotalWages");
            _fieldMap.AddFieldMapRow("941", 2011, 2, 6, "TaxWithheld");
            _fieldMap.AddFieldMapRow("941", 2011, 3, 6, "NonTaxWages");
            _fieldMap.AddFieldMapRow("941", 2011, 4, 3, "TaxableWages");
            _fieldMap.AddFieldMapRow("941", 2011, 5, 3, "SSTips");
            _fieldMap.AddFieldMapRow("941", 2011, 6, 3, "MedWages");
            _fieldMap.AddFieldMapRow("941", 2011, 8, 6, "UnrepTips");
            _fieldMap.AddFieldMapRow("941", 2011, 13, 6, "AdjFraction");
            _fieldMap.AddFieldMapRow("941", 2011, 14, 6, "AdjSick");
            _fieldMap.AddFieldMapRow("941", 2011, 15, 6, "AdjTips");
            _fieldMap.AddFieldMapRow("941", 2011, 17, 6, "CobraPd");
            _fieldMap.AddFieldMapRow("941", 2011, 18, 6, "CobraNo");
            _fieldMap.AddFieldMapRow("941", 2011, 19, 6, "ApplyOverpay");
            _fieldMap.AddFieldMapRow("941", 2011, 20, 6, "VoucherAMT");


            //941  2013
            _fieldMap.AddFieldMapRow("941", 2013, 1, 6, "TotalWages");
            _fieldMap.AddFieldMapRow("941", 2013, 2, 6, "TaxWithheld");
            _fieldMap.AddFieldMapRow("941", 2013, 3, 6, "NonTaxWages");
            _fieldMap.AddFieldMapRow("941", 2013, 4, 3, "TaxableWages");
            _fieldMap.AddFieldMapRow("941", 2013, 5, 3, "SSTips");
            _fieldMap.AddFieldMapRow("941", 2013, 6, 3, "MedWages");
            _fieldMap.AddFieldMapRow("941", 2013, 7, 3, "TxblWagTipAddMed");
            _fieldMap.AddFieldMapRow("941", 2013, 9, 6, "UnrepTips");
            _fieldMap.AddFieldMapRow("941", 2013, 14, 6, "AdjFraction");
            _fieldMap.AddFieldMapRow("941", 2013, 15, 6, "AdjSick");
            _fieldMap.AddFieldMapRow("941", 2013, 16, 6, "AdjTips");
            _fieldMap.AddFieldMapRow("941", 2013, 18, 6, "CobraPd");
            _fieldMap.AddFieldMapRow("941", 2013, 19, 6, "CobraNo");
            _fieldMap.AddFieldMapRow("941", 2013, 20, 6, "ApplyOverpay");
            _fieldMap.AddFieldMapRow("941", 2013, 21, 6, "VoucherAMT");


            //943  2000
            _fieldMap.AddFieldMapRow("943", 2000, 1, 6, "TaxableWages");
            _fieldMap.AddFieldMapRow("943", 2000, 3, 6, "MedWages");
            _fieldMap.AddFieldMapRow("943", 2000, 5, 6, "TaxWithheld");
            _fieldMap.AddFieldMapRow("943", 2000, 7, 6, "AdjOther");
            _fieldMap.AddFieldMapRow("943", 2000, 9, 6, "EICPayments");
            _fieldMap.AddFieldMapRow("943", 2000, 11, 6, "ApplyOverpay");
            _fieldMap.AddFieldMapRow("943", 2000, 12, 6, "VoucherAMT");


            //943  2009
            _fieldMap.AddFieldMapRow("943", 2009, 1, 6, "TaxableWages");
            _fieldMap.AddFieldMapRow("943", 2009, 3, 6, "MedWages");
            _fieldMap.AddFieldMapRow("943", 2009, 5, 6, "TaxWithheld");
            _fieldMap.AddFieldMapRow("943", 2009, 7, 6, "AdjOther");
            _fieldMap.AddFieldMapRow("943", 2009, 9, 6, "EICPayments");
            _fieldMap.AddFieldMapRow("943", 2009, 11, 6, "CobraPd");
            _fieldMap.AddFieldMapRow("943", 2009, 12, 6, "CobraNo");
            _fieldMap.AddFieldMapRow("943", 2009, 13, 6, "ApplyOverpay");
            _fieldMap.AddFieldMapRow("943", 2009, 14, 6, "VoucherAMT");


            //943  2010
            _fieldMap.AddFieldMapRow("943", 2010, 1, 6, "TaxableWages");
            _fieldMap.AddFieldMapRow("943", 2010, 3, 6, "MedWages");
            _fieldMap.AddFieldMapRow("943", 2010, 5, 6, "TaxWithheld");
            _fieldMap.AddFieldMapRow("943", 2010, 6, 6, "EmpPExNo");
            _fieldMap.AddFieldMapRow("943", 2010, 7, 6, "ExWagesPd");
            _fieldMap.AddFieldMapRow("943", 2010, 10, 6, "AdjOther");
            _fieldMap.AddFieldMapRow("943", 2010, 12, 6, "EICPayments");
            _fieldMap.AddFieldMapRow("943", 2010, 14, 6, "CobraPd");
            _fieldMap.AddFieldMapRow("943", 2010, 15, 6, "CobraNo");
            _fieldMap.AddFieldMapRow("943", 2010, 16, 6, "QQempPExNo");
            _fieldMap.AddFieldMapRow("943", 2010, 17, 6, "QQExWagesPd");
            _fieldMap.AddFieldMapRow("943", 2010, 19, 6, "ApplyOverpay");
            _fieldMap.AddFieldMapRow("943", 2010, 20, 6, "VoucherAMT");


            //943  2011
            _fieldMap.AddFieldMapRow("943", 2011, 1, 6, "TaxableWages");
            _fieldMap.AddFieldMapRow("943", 2011, 3, 6, "MedWages");
            _fieldMap.AddFieldMapRow("943", 2011, 5, 6, "TaxWithheld");
            _fieldMap.AddFieldMapRow("943", 2011, 7, 6, "AdjOther");
            _fieldMap.AddFieldMapRow("943", 2011, 9, 6, "CobraPd");
            _fieldMap.AddFieldMapRow("943", 2011, 10, 6, "CobraNo");
            _fieldMap.AddFieldMapRow("943", 2011, 11, 6, "ApplyOverpay");
            _fieldMap.AddFieldMapRow("943", 2011, 12, 6, "VoucherAMT");


            //943  2013
            _fieldMap.AddFieldMapRow("943", 2013, 1, 6, "TaxableWages");
            _fieldMap.AddFieldMapRow("943", 2013, 3, 6, "MedWages");
            _fieldMap.AddFieldMapRow("943", 2013, 5, 6, "TxblWagTipAddMed");
            _fieldMap.AddFieldMapRow("943", 2013, 7, 6, "TaxWithheld");
            _fieldMap.AddFieldMapRow("943", 2013, 9, 6, "AdjOther");
            _fieldMap.AddFieldMapRow("943", 2013, 11, 6, "CobraPd");
            _fieldMap.AddFieldMapRow("943", 2013, 12, 6, "CobraNo");
            _fieldMap.AddFieldMapRow("943", 2013, 13, 6, "ApplyOverpay");
            _fieldMap.AddFieldMapRow("943", 2013, 14, 6, "VoucherAMT");


            //945  2000
            _fieldMap.AddFieldMapRow("945", 2000, 1, 6, "TaxWithheld");
            _fieldMap.AddFieldMapRow("945", 2000, 2, 6, "BackupWith");
            _fieldMap.AddFieldMapRow("945", 2000, 3, 6, "AdjOther");
            _fieldMap.AddFieldMapRow("945", 2000, 5, 6, "ApplyOverpay");
            _fieldMap.AddFieldMapRow("945", 2000, 6, 6, "VoucherAMT");


            //945  2009
            _fieldMap.AddFieldMapRow("945", 2009, 1, 6, "TaxWithheld");
            _fieldMap.AddFieldMapRow("945", 2009, 2, 6, "BackupWith");
            _fieldMap.AddFieldMapRow("945", 2009, 4, 6, "ApplyOverpay");
            _fieldMap.AddFieldMapRow("945", 2009, 5, 6, "VoucherAMT");
            // Marks every added row as unchanged, so the new map starts with no pending changes.
            _fieldMap.AcceptChanges();
        }
        #endregion
    }
}
