/*
 * Recomputes the derived cells of the calculation grid for the 941, 943 and 945 layouts from the
 * first working detail row, and checks and stores values the user edits. Each recalc method picks
 * a cell layout by _formYear, reads _dtDetail[0] and writes results into column 5, so both must be
 * set before it runs. Edits go through SaveDataToTmpTables, which turns a grid row and column into
 * a field name through the field map, writes the first detail or general row, and then sets
 * DataChanged. CheckData validates general-tab entries in place, and calculation-grid button
 * clicks save their Boolean cell state as 1 or 0 through the same save path.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DMICustomMessageBox;

namespace InterestNet
{
    public partial class FTDFormInfoCtrl : UserControl
    {
        /// <summary>
        /// Writes computed amounts into column 5 of the calculation sheet, and the row each amount
        /// lands on depends on the year branch because each year range has its own row layout.
        /// Products are rounded to two places with DataUtil.RoundDouble before they are added, so a
        /// running total equals the sum of the rounded cells it is built from. The branches are
        /// below 2005, 2005 to 2008, 2009, 2010, 2011 to 2012, and 2013 and later, so every year
        /// falls into exactly one of them.
        /// </summary>
        void Recalc941()
        {
            // Every accumulator starts at zero, so any value a branch never sets stays zero.
            Double dValue = 0;
            Double dTaxWithheld = dValue;
            Double dTaxableSS = dValue;
            Double dAdjustments = dValue;
            Double dTotalSWTp = dValue;
            Double d941Tax = dValue;
            Double dTotalTaxes = dValue;
            int _row = 0;

            // Before 2005 the withheld amount comes first, on row 3, and already includes
            // AdjWithheld. The taxes after it accumulate into dTotalTaxes. Example: TaxableWages
            // 1000, SSTips 100 and MedWages 1000 give 124.00, 12.40 and 29.00, so row 7 shows
            // 165.40.
            if (_formYear < 2005)
            {
                _row = 3;
                dTaxWithheld = _dtDetail[0].TaxWithheld + _dtDetail[0].AdjWithheld;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dTaxWithheld;
                _row = 4;
                // dTotalTaxes starts from the rounded wage product and is then added to, so this
                // assignment must come before the two additions that follow.
                dTotalTaxes = DataUtil.RoundDouble(_dtDetail[0].TaxableWages * .124, 2);
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dTotalTaxes;
                _row = 5;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = DataUtil.RoundDouble(_dtDetail[0].SSTips * .124, 2);
                dTotalTaxes += DataUtil.RoundDouble(_dtDetail[0].SSTips * .124, 2);
                _row = 6;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = DataUtil.RoundDouble(_dtDetail[0].MedWages * .029, 2);
                dTotalTaxes += DataUtil.RoundDouble(_dtDetail[0].MedWages * .029, 2);
                _row = 7;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dTotalTaxes;

                // Rows 11 to 13 build the total. The sick, fraction and other adjustments plus the
                // taxes give row 12, and adding the withheld amount gives row 13. Continuing the
                // example with 500 withheld and no adjustments, row 13 is 665.40.
                _row = 11;
                dAdjustments = _dtDetail[0].AdjSick + _dtDetail[0].AdjFraction + _dtDetail[0].AdjOther;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dAdjustments;
                _row = 12;
                dTotalSWTp = dTotalTaxes + dAdjustments;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dTotalSWTp;
                _row = 13;
                d941Tax = dTaxWithheld + dTotalSWTp;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = d941Tax;

                // Row 15 is row 13 less EICPayments, and it goes negative when EICPayments is
                // larger than the tax.
                _row = 15;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = d941Tax - _dtDetail[0].EICPayments;
            }
            else if (_formYear >= 2005 && _formYear <= 2008)
            {
                // From 2005 to 2008 the taxes come first, on rows 3 to 6, and the withheld amount
                // is added after them. Here dTaxWithheld therefore holds the withheld tax plus all
                // taxes, not the withheld tax alone.
                _row = 3;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = DataUtil.RoundDouble(_dtDetail[0].TaxableWages * .124, 2);
                dTaxableSS = DataUtil.RoundDouble(_dtDetail[0].TaxableWages * .124, 2);
                _row = 4;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = DataUtil.RoundDouble(_dtDetail[0].SSTips * .124, 2);
                dTaxableSS += DataUtil.RoundDouble(_dtDetail[0].SSTips * .124, 2);
                _row = 5;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = DataUtil.RoundDouble(_dtDetail[0].MedWages * .029, 2);
                // The MedWages product goes only into dTotalTaxes, so dTaxableSS keeps just the
                // two 0.124 products.
                dTotalTaxes = dTaxableSS + DataUtil.RoundDouble(_dtDetail[0].MedWages * .029, 2);
                _row = 6;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dTotalTaxes;
                _row = 7;
                dTaxWithheld = _dtDetail[0].TaxWithheld + dTotalTaxes;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dTaxWithheld;

                _row = 15;
                // Seven adjustment fields are summed in this range. AdjWithheld counts as an
                // adjustment here, whereas before 2005 it is part of the withheld line.
                dAdjustments = _dtDetail[0].AdjFraction + _dtDetail[0].AdjSick + _dtDetail[0].AdjTips + _dtDetail[0].AdjWithheld + _dtDetail[0].AdjSSMed + _dtDetail[0].AddFedTax + _dtDetail[0].AddSSMed;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dAdjustments;
                _row = 16;
                d941Tax = dTaxWithheld + dAdjustments;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = d941Tax;

                _row = 18;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = d941Tax - _dtDetail[0].EICPayments;
            }
            else if (_formYear == 2009)
            {
                // 2009 repeats the 2005 to 2008 steps for rows 3 to 7, but it sums only three
                // adjustments and puts the totals on rows 11, 12 and 14.
                _row = 3;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = DataUtil.RoundDouble(_dtDetail[0].TaxableWages * .124, 2);
                dTaxableSS = DataUtil.RoundDouble(_dtDetail[0].TaxableWages * .124, 2);
                _row = 4;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = DataUtil.RoundDouble(_dtDetail[0].SSTips * .124, 2);
                dTaxableSS += DataUtil.RoundDouble(_dtDetail[0].SSTips * .124, 2);
                _row = 5;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = DataUtil.RoundDouble(_dtDetail[0].MedWages * .029, 2);
                dTotalTaxes = dTaxableSS + DataUtil.RoundDouble(_dtDetail[0].MedWages * .029, 2);
                _row = 6;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dTotalTaxes;
                _row = 7;
                dTaxWithheld = _dtDetail[0].TaxWithheld + dTotalTaxes;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dTaxWithheld;

                _row = 11;
                dAdjustments = _dtDetail[0].AdjFraction + _dtDetail[0].AdjSick + _dtDetail[0].AdjTips;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dAdjustments;
                _row = 12;
                d941Tax = dTaxWithheld + dAdjustments;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = d941Tax;

                _row = 14;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = d941Tax - _dtDetail[0].EICPayments;
            }
            else if (_formYear == 2010)
            {
                // 2010 adds an excess-wages amount on row 9 that is subtracted from the running
                // total, which moves the later rows down.
                _row = 3;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = DataUtil.RoundDouble(_dtDetail[0].TaxableWages * .124, 2);
                dTaxableSS = DataUtil.RoundDouble(_dtDetail[0].TaxableWages * .124, 2);
                _row = 4;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = DataUtil.RoundDouble(_dtDetail[0].SSTips * .124, 2);
                dTaxableSS += DataUtil.RoundDouble(_dtDetail[0].SSTips * .124, 2);
                _row = 5;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = DataUtil.RoundDouble(_dtDetail[0].MedWages * .029, 2);
                dTotalTaxes = dTaxableSS + DataUtil.RoundDouble(_dtDetail[0].MedWages * .029, 2);
                _row = 6;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dTotalTaxes;

                _row = 9;
                Double dExcessWages;
                // This product is not passed through RoundDouble, so the cell and the later
                // subtraction can carry more than two decimals. Example: ExWagesPd 1000.10 gives
                // 62.0062.
                dExcessWages = _dtDetail[0].ExWagesPd * 0.062;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dExcessWages;

                _row = 10;
                // Example: 500 withheld, 165.40 in taxes and a 62.00 excess amount give 603.40 on
                // row 10.
                dTaxWithheld = _dtDetail[0].TaxWithheld + dTotalTaxes - dExcessWages;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dTaxWithheld;

                _row = 14;
                dAdjustments = _dtDetail[0].AdjFraction + _dtDetail[0].AdjSick + _dtDetail[0].AdjTips;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dAdjustments;

                _row = 15;
                d941Tax = dTaxWithheld + dAdjustments;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = d941Tax;

                _row = 17;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = d941Tax - _dtDetail[0].EICPayments;

                // Row 21 shows the QQExWagesPd product on its own, and this method adds it to no
                // total.
                _row = 21;
                Double dQQExcessWages;
                dQQExcessWages = _dtDetail[0].QQExWagesPd * 0.062;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dQQExcessWages;
            }
            else if (_formYear >= 2011 && _formYear <= 2012)
            {
                // 2011 and 2012 use a factor of 0.104 for the wage and tip products. For example,
                // TaxableWages 1000 gives 104.00 on row 3.
                _row = 3;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = DataUtil.RoundDouble(_dtDetail[0].TaxableWages * .104, 2);
                dTaxableSS = DataUtil.RoundDouble(_dtDetail[0].TaxableWages * .104, 2);
                _row = 4;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = DataUtil.RoundDouble(_dtDetail[0].SSTips * .104, 2);
                dTaxableSS += DataUtil.RoundDouble(_dtDetail[0].SSTips * .104, 2);
                _row = 5;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = DataUtil.RoundDouble(_dtDetail[0].MedWages * .029, 2);
                dTotalTaxes = dTaxableSS + DataUtil.RoundDouble(_dtDetail[0].MedWages * .029, 2);
                _row = 6;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dTotalTaxes;

                _row = 7;
                Double dUnreportTips;
                // UnrepTips is copied as stored, with no factor applied, and is added into the
                // withheld total on row 11.
                dUnreportTips = _dtDetail[0].UnrepTips;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dUnreportTips;
                _row = 11;
                dTaxWithheld = _dtDetail[0].TaxWithheld + dTotalTaxes + dUnreportTips;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dTaxWithheld;

                _row = 15;
                // Row 15 adds the three adjustments to the row 11 total, so dAdjustments is a
                // running total rather than the adjustments alone. This branch writes no
                // EICPayments line.
                dAdjustments = _dtDetail[0].AdjFraction + _dtDetail[0].AdjSick + _dtDetail[0].AdjTips + dTaxWithheld ;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dAdjustments;
            }
            else if (_formYear >= 2013)
            {
                // From 2013 the factor is 0.124 again, and a 0.009 product of TxblWagTipAddMed is
                // added on row 6. Every later row sits one below its 2011 position. Example:
                // TxblWagTipAddMed 10000 adds 90.00.
                _row = 3;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = DataUtil.RoundDouble(_dtDetail[0].TaxableWages * .124, 2);
                dTaxableSS = DataUtil.RoundDouble(_dtDetail[0].TaxableWages * .124, 2);
                _row = 4;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = DataUtil.RoundDouble(_dtDetail[0].SSTips * .124, 2);
                dTaxableSS += DataUtil.RoundDouble(_dtDetail[0].SSTips * .124, 2);
                _row = 5;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = DataUtil.RoundDouble(_dtDetail[0].MedWages * .029, 2);
                dTotalTaxes = dTaxableSS + DataUtil.RoundDouble(_dtDetail[0].MedWages * .029, 2);
                _row = 6;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = DataUtil.RoundDouble((_dtDetail[0].TxblWagTipAddMed) * .009, 2);
                dTotalTaxes += DataUtil.RoundDouble((_dtDetail[0].TxblWagTipAddMed) * .009, 2);
                _row = 7;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dTotalTaxes;

                _row = 8;
                Double dUnreportTips;
                dUnreportTips = _dtDetail[0].UnrepTips;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dUnreportTips;
                _row = 12;
                dTaxWithheld = _dtDetail[0].TaxWithheld + dTotalTaxes + dUnreportTips ;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dTaxWithheld;

                _row = 16;
                dAdjustments = _dtDetail[0].AdjFraction + _dtDetail[0].AdjSick + _dtDetail[0].AdjTips + dTaxWithheld;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dAdjustments;
            }
        }

        /// <summary>
        /// Fills column 5 of the calculation sheet for the 943 layout, with the row layout chosen
        /// by year, and every branch reads _dtDetail[0]. Unlike the 941 layouts, the wage products
        /// and TaxWithheld are summed into one line, and AdjOther is then added to give the
        /// adjusted total. All years up to 2009 share one layout.
        /// </summary>
        void Recalc943()
        {
            Double dValue = 0;
            Double dTaxableSS = dValue;
            Double dTaxableMed = dValue;
            Double d941Tax = dValue;
            Double dAdjustments = dValue;
            Double dTotalMedTaxes = dValue;
            int _row = 0;

            if (_formYear <= 2009)
            {
                // Example: TaxableWages 1000, MedWages 1000 and TaxWithheld 200 give 124.00, 29.00
                // and 353.00 on rows 1, 3 and 5. Row 9 is the adjusted total on row 7 less
                // EICPayments.
                _row = 1;
                dTaxableSS = DataUtil.RoundDouble(_dtDetail[0].TaxableWages * .124, 2);
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dTaxableSS;
                _row = 3;
                dTaxableMed = DataUtil.RoundDouble(_dtDetail[0].MedWages * .029, 2);
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dTaxableMed;
                _row = 5;
                d941Tax = dTaxableSS + dTaxableMed + _dtDetail[0].TaxWithheld;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = d941Tax;

                _row = 7;
                dAdjustments = d941Tax + _dtDetail[0].AdjOther;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dAdjustments;
                _row = 9;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dAdjustments - _dtDetail[0].EICPayments;
            }
            else if (_formYear == 2010)
            {
                _row = 1;
                dTaxableSS = DataUtil.RoundDouble(_dtDetail[0].TaxableWages * .124, 2);
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dTaxableSS;
                _row = 3;
                dTaxableMed = DataUtil.RoundDouble(_dtDetail[0].MedWages * .029, 2);
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dTaxableMed;

                _row = 7;
                // This excess-wages product is rounded before it is subtracted, so row 8 keeps two
                // decimals. For example, ExWagesPd 1000 gives 62.00 and lowers row 8 by that
                // amount.
                Double dExcessWages;
                dExcessWages = DataUtil.RoundDouble(_dtDetail[0].ExWagesPd * .062, 2);
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dExcessWages;
                _row = 8;
                d941Tax = dTaxableSS + dTaxableMed + _dtDetail[0].TaxWithheld - dExcessWages;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = d941Tax;

                _row = 10;
                dAdjustments = d941Tax + _dtDetail[0].AdjOther;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dAdjustments;
                _row = 12;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dAdjustments - _dtDetail[0].EICPayments;

                _row = 17;
                // Row 17 shows the QQExWagesPd product on its own, and it enters no total.
                Double dQQExcessWages;
                dQQExcessWages = DataUtil.RoundDouble(_dtDetail[0].QQExWagesPd * .062, 2);
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dQQExcessWages;
            }
            else if (_formYear >= 2011 && _formYear <= 2012)
            {
                // 2011 and 2012 use the 0.104 factor for the wage line and write no EICPayments
                // line after the adjusted total.
                _row = 1;
                dTaxableSS = DataUtil.RoundDouble(_dtDetail[0].TaxableWages * .104, 2);
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dTaxableSS;
                _row = 3;
                dTaxableMed = DataUtil.RoundDouble(_dtDetail[0].MedWages * .029, 2);
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dTaxableMed;
                _row = 5;
                d941Tax = dTaxableSS + dTaxableMed + _dtDetail[0].TaxWithheld;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = d941Tax;

                _row = 7;
                dAdjustments = d941Tax + _dtDetail[0].AdjOther;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dAdjustments;
            }
            else if (_formYear >= 2013)
            {
                _row = 1;
                dTaxableSS = DataUtil.RoundDouble(_dtDetail[0].TaxableWages * .124, 2);
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dTaxableSS;
                _row = 3;
                dTaxableMed = DataUtil.RoundDouble(_dtDetail[0].MedWages * .029, 2);
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dTaxableMed;
                _row = 5;
                // From 2013 the 0.009 product of TxblWagTipAddMed is shown on row 5 and included
                // in the row 7 sum, which moves the adjusted total to row 9.
                dTotalMedTaxes = DataUtil.RoundDouble(_dtDetail[0].TxblWagTipAddMed  * .009, 2);
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dTotalMedTaxes;
                _row = 7;
                d941Tax = dTaxableSS + dTaxableMed + dTotalMedTaxes + _dtDetail[0].TaxWithheld;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = d941Tax;

                _row = 9;
                dAdjustments = d941Tax + _dtDetail[0].AdjOther;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = dAdjustments;
            }
        }

        /// <summary>
        /// Writes one total for the 945 layout. Before 2009 it sums TaxWithheld, BackupWith and
        /// AdjOther on row 3, and from 2009 it leaves out AdjOther and writes to row 2.
        /// </summary>
        void Recalc945()
        {
            int _row = 0;

            if (_formYear < 2009)
            {
                _row = 3;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = _dtDetail[0].TaxWithheld + _dtDetail[0].BackupWith + _dtDetail[0].AdjOther;
            }
            else
            {
                _row = 2;
                sprdCalculate_Sheet1.Cells[_row, 5].Value = _dtDetail[0].TaxWithheld + _dtDetail[0].BackupWith;
            }
        }
        /// <summary>
        /// Linear search that returns true on the first equal element. An empty array gives false,
        /// and a null array throws as soon as the foreach starts.
        /// </summary>
        private bool InList(int item, int[] list)
        {
            foreach (int l in list)
            {
                if (item == l)
                {
                    return true;
                }
            }
            return false;
        }


        private double GetDoubleFromCell(object val)
        {
            try
            {
                return Convert.ToDouble(val);
            }
            catch
            {
                return 0.0;
            }
        }

        /// <summary>
        /// A null value gives 0 through Convert.ToInt32 itself. A double is rounded half to even,
        /// so 2.5 becomes 2, and values outside the int range overflow into the catch and give 0.
        /// </summary>
        private int GetIntFromCell(object val)
        {
            try
            {
                return Convert.ToInt32(val);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Writes one edited cell to the matching column of the working detail or general row,
        /// using the field map to find the column name. A null value becomes zero for numeric types
        /// and an empty string otherwise, so the text and date paths never dereference null.
        /// </summary>
        private void SaveDataToTmpTables(int Col, int Row, object Val, string dataType)
        {
            // rtnVal records whether the field map found a column for this cell. When it did not,
            // the method shows the error message at the end instead of setting DataChanged.
            Boolean rtnVal = true;

            if (Val == null) Val = (dataType == "I" || dataType == "N") ? (object)0 : "";

            // On the calculation tab the target is the first detail row, and both row and column
            // are shifted by one for the lookup. On any other tab the target is the first general
            // row, and only the column is shifted.
            if (tbControl.SelectedTab == PgCalculationInfo)
            {
                // _year is the layout year used in the field-map key, not the form year itself,
                // because several form years share one layout. For a 941, 2012 maps to 2011, 2015
                // to 2013, 2007 to 2005 and 2003 to 2000.
                int _year = 0;

                // The order of these tests matters. The >= 2013 test must run before the >= 2005
                // test, or every year from 2013 on would map to the 2005 layout.
                if (_frmType == FormType.Frm941)
                {
                    if (_formYear == 2009)
                    {
                        _year = 2009;
                    }
                    else
                        if (_formYear == 2010)
                        {
                            _year = 2010;
                        }
                        else
                            if (_formYear == 2011)
                            {
                                _year = 2011;
                            }
                            else
                                if (_formYear == 2012)
                                {
                                    _year = 2011;
                                }
                                else
                                    if (_formYear >= 2013)
                                    {
                                        _year = 2013;
                                    }
                                    else
                                        if (_formYear >= 2005)
                                        {
                                            _year = 2005;
                                        }
                                        else
                                        {
                                            _year = 2000;
                                        }
                }
                else
                    if (_frmType == FormType.Frm943)
                    {
                        // For a 943, 2012 maps to 2011, 2013 and later map to 2013, and every year
                        // before 2009 maps to 2000.
                        if (_formYear == 2009)
                        {
                            _year = 2009;
                        }
                        else
                            if (_formYear == 2010)
                            {
                                _year = 2010;
                            }
                            else
                                if (_formYear == 2011)
                                {
                                    _year = 2011;
                                }
                                else
                                    if (_formYear == 2012)
                                    {
                                        _year = 2011;
                                    }
                                    else
                                        if (_formYear >= 2013)
                                        {
                                            _year = 2013;
                                        }
                                        else
                                        {
                                            _year = 2000;
                                        }
                    }
                    else
                    {
                        // Any other form type has only two layouts, split at 2009.
                        if (_formYear >= 2009)
                        {
                            _year = 2009;
                        }
                        else
                        {
                            _year = 2000;
                        }
                    }


                TypedDataSets.FTDData.FieldMapRow rowMap;
                // Substring(3) drops the first three characters of the enum name, so
                // FormType.Frm941 gives the key "941". The lookup adds one to the row and the
                // column, so a grid cell at row 2, column 5 is found as row 3, column 6.
                rowMap = _fieldMap.FindByFormTypeYearRowColumn(_frmType.ToString().Substring(3), _year, Row + 1, Col + 1);

                if (rowMap == null) rtnVal = false;

                if (rtnVal)
                {
                    // Type "I" stores an int, "N" stores a double, and any other type code stores
                    // the value's text.
                    if (dataType == "I")
                    {
                        _dtDetail[0][rowMap.FieldName] = Convert.ToInt32(Val);
                    }
                    else
                        if (dataType == "N")
                        {
                            _dtDetail[0][rowMap.FieldName] = Convert.ToDouble(Val);
                        }
                        else
                        {
                            _dtDetail[0][rowMap.FieldName] = Val.ToString();
                        }
                }
            }
            else
            {
                TypedDataSets.FTDData.FieldMapRow rowMap;
                // General-tab cells use the fixed key "999" with layout year 2000 and the row as
                // given. A cell at row 4, column 2 is looked up as row 4, column 3.
                rowMap = _fieldMap.FindByFormTypeYearRowColumn("999", 2000, Row, Col + 1);

                if (rowMap == null) rtnVal = false;

                if (rtnVal)
                {
                    if (dataType == "I")
                    {
                        _dtGeneral[0][rowMap.FieldName] = Convert.ToInt32(Val);
                    }
                    else
                        if (dataType == "N")
                        {
                            _dtGeneral[0][rowMap.FieldName] = Convert.ToDouble(Val);
                        }
                        else
                            if (dataType == "D")
                            {
                                // Dates are stored as the int returned by
                                // DataUtil.DateTimeToIntDate. An empty value, or a date no later
                                // than the cutoff checked below, is stored as 0.
                                int intDate = 0;
                                if ((Val.ToString() != ""))
                                {
                                    // Convert.ToDateTime parses text with the current culture and
                                    // throws when the text is not a date.
                                    DateTime tempDate = Convert.ToDateTime(Val);
                                    if (tempDate > new DateTime(1950, 1, 1))
                                    {
                                        intDate = DataUtil.DateTimeToIntDate(tempDate);
                                    }
                                    else
                                    {
                                        intDate = 0;
                                    }
                                }
                                _dtGeneral[0][rowMap.FieldName] = intDate;
                            }
                            else
                                if (dataType == "B")
                                {
                                    // Booleans are stored as 1 or 0 rather than as true or false.
                                    _dtGeneral[0][rowMap.FieldName] = Convert.ToBoolean(Val) ? 1 : 0;
                                }
                                else
                                {
                                    _dtGeneral[0][rowMap.FieldName] = Val.ToString();
                                }
                }
            }


            if (false == rtnVal)
            {
                // The message reports the zero-based Row and Col that were passed in, not the
                // shifted values used for the lookup.
                DMIMessageBox.Show(this, "There is a problem saving the change to the data file.  Please contact support for assistance providing the following data:\n\nForm Type = " + _frmType.ToString() + "\nRow = " + Row.ToString() + "\nColumn = " + Col.ToString() + ".", "Error Saving Record", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // DataChanged is set only after a mapped field was written.
                DataChanged = true;
            }
        }

        /// <summary>
        /// Validates one edited cell of the general grid. The entry type in column 0 of that row
        /// chooses the rule, and only column 2 is checked. _invalidData is reset first so an
        /// earlier failure never carries over. A failing check sets a code from 1 to 4 and moves
        /// the active cell back to the edited cell, and the switch then shows the matching message.
        /// Nothing is checked or shown when the calculation tab is selected.
        /// </summary>
        private void CheckData(int Col, int Row)
        {
            _invalidData = 0;
            int entryType = 0;
            string strTemp = string.Empty;
            if (tbControl.SelectedTab == PgGeneralInfo)
            {
                // A null entry type converts to 0, which matches none of the lists, so that row
                // gets no check.
                entryType = Convert.ToInt32(sprdGeneral_Sheet1.Cells[Row, 0].Value);
                if (Col == 2)
                {
                    if (InList(entryType, new int[3] { 7, 9, 26 }))
                    {
                        // An empty cell passes every rule in this method, because each rule runs
                        // only when the cell holds non-empty text.
                        if (sprdGeneral_Sheet1.Cells[Row, Col].Value != null && sprdGeneral_Sheet1.Cells[Row, Col].Value.ToString().Length > 0)
                        {
                            // The upper-cased text is written back only when it differs, so an
                            // entry that is already upper case causes no cell write.
                            strTemp = sprdGeneral_Sheet1.Cells[Row, Col].Value.ToString().ToUpper();
                            if (sprdGeneral_Sheet1.Cells[Row, Col].Value.ToString() != strTemp)
                            {
                                sprdGeneral_Sheet1.Cells[Row, Col].Value = strTemp;
                            }

                            if (InList(entryType, new int[2] { 6, 25 }))
                            {
                                DataRow[] dr;
                                dr = _IC.FTDPenaltyGeneralCtrl.dtStates.Select("sAbbr = '" + strTemp.ToString().Replace("'", "''") + "' AND sAbbr <> 'FD'");
                                if (dr.Length == 0)
                                {
                                    _invalidData = 1;
                                    sprdGeneral_Sheet1.SetActiveCell(Row, Col);
                                }
                            }
                            else
                                if (strTemp != "MU" && _selectedCountryCode.ToString() == "US")
                                {
                                    DataRow[] dr;
                                    // For entry types 7, 9 and 26, the value is looked up in
                                    // dtStates only when the selected country is US and the value
                                    // is not MU, and FD never counts as a match. Single quotes are
                                    // doubled so the entered text stays inside the filter's string
                                    // literal. No match sets code 2.
                                    dr = _IC.FTDPenaltyGeneralCtrl.dtStates.Select("sAbbr = '" + strTemp.ToString().Replace("'", "''") + "' AND sAbbr <> 'FD'");
                                    if (dr.Length == 0)
                                    {
                                        _invalidData = 2;
                                        sprdGeneral_Sheet1.SetActiveCell(Row, Col);
                                    }
                                }
                        }
                    }
                    else
                        if (InList(entryType, new int[2] { 8, 27 }))
                        {
                            if (sprdGeneral_Sheet1.Cells[Row, Col].Value != null && sprdGeneral_Sheet1.Cells[Row, Col].Value.ToString().Length > 0)
                            {
                                strTemp = sprdGeneral_Sheet1.Cells[Row, Col].Value.ToString();
                                // Outside the US any non-empty value is accepted. In the US the
                                // value must be exactly five digits, so 1234 or 12A45 both set
                                // code 3.
                                if (_selectedCountryCode.ToString() == "US")
                                {
                                    if (strTemp.Length != 5)
                                    {
                                        _invalidData = 3;
                                        sprdGeneral_Sheet1.SetActiveCell(Row, Col);
                                    }
                                    else
                                        if (isNumber(strTemp) == false)
                                        {
                                            _invalidData = 3;
                                            sprdGeneral_Sheet1.SetActiveCell(Row, Col);
                                        }
                                }
                            }
                        }
                        else
                            if (entryType == 14)
                            {
                                if (sprdGeneral_Sheet1.Cells[Row, Col].Value != null && sprdGeneral_Sheet1.Cells[Row, Col].Value.ToString().Length > 0)
                                {
                                    // A negative whole number is replaced by its absolute value,
                                    // so -25 becomes 25. Text that is not an integer makes
                                    // Convert.ToInt32 throw.
                                    if (Convert.ToInt32(sprdGeneral_Sheet1.Cells[Row, Col].Value) < 0)
                                    {
                                        sprdGeneral_Sheet1.Cells[Row, Col].Value = Math.Abs(Convert.ToInt32(sprdGeneral_Sheet1.Cells[Row, Col].Value));
                                    }
                                }
                            }
                            else
                                if (InList(entryType, new int[3] { 17, 21, 29 }))
                                {
                                    if (sprdGeneral_Sheet1.Cells[Row, Col].Value != null && sprdGeneral_Sheet1.Cells[Row, Col].Value.ToString().Length > 0)
                                    {
                                        strTemp = sprdGeneral_Sheet1.Cells[Row, Col].Value.ToString().ToUpper();
                                        // The value must be exactly ten characters and all digits.
                                        // A ten-digit number typed with two dashes is twelve
                                        // characters long and sets code 4.
                                        if (strTemp.Length != 10)
                                        {
                                            _invalidData = 4;
                                            sprdGeneral_Sheet1.SetActiveCell(Row, Col);
                                        }
                                        else
                                            if (isNumber(strTemp) == false)
                                            {
                                                _invalidData = 4;
                                                sprdGeneral_Sheet1.SetActiveCell(Row, Col);
                                            }
                                    }
                                }
                }
                // Codes 1 to 4 each have their own message, any other nonzero code gets the
                // generic message, and 0 shows nothing.
                switch (_invalidData)
                {
                    case 1:
                        DMIMessageBox.Show(this, "The value entered for the State in the address is invalid.  Please correct before continuing.", "Invalid Entry", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    case 2:
                        DMIMessageBox.Show(this, "The value entered for the State Code is invalid.  Please correct before continuing.", "Invalid Entry", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    case 3:
                        DMIMessageBox.Show(this, "The value entered for the Zip Code is invalid.  It must be 5 numericdigits.  Please correct before continuing.", "Invalid Entry", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    case 4:
                        DMIMessageBox.Show(this, "The value entered for a Phone Number is invalid.  It must be 10 numeric digits.  Please correct before continuing.", "Invalid Entry", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    default:
                        if (_invalidData != 0)
                        {
                            DMIMessageBox.Show(this, "An unknown error occurred when validating data entered.  Please contact support for assistance.", "Invalid Entry", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Returns true when every character of the trimmed text is a digit from 0 to 9, so an
        /// empty or all-space string also returns true. A null argument throws on Trim, and the
        /// catch turns that into false.
        /// </summary>
        private Boolean isNumber(String stringNumber)
        {
            try
            {
                string strCheck = stringNumber.Trim();
                for (int i = 0; i < strCheck.Length; i++)
                {
                    string strDigit = strCheck.Substring(i, 1);
                    if (strDigit != "0" && strDigit != "1" && strDigit != "2" && strDigit != "3" && strDigit != "4" &&
                        strDigit != "5" && strDigit != "6" && strDigit != "7" && strDigit != "8" && strDigit != "9")
                    {
                        return false;
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Handles button-cell clicks on the calculation grid. When the clicked cell is one of the
        /// layout's flag cells, its Boolean value is saved as 1 or 0 through SaveDataToTmpTables
        /// with type "I". The 941 branches pick flag cells by grid row and column for each year
        /// range, while the 943 and 945 branches match on the integer held in column 0 of the
        /// clicked row. _calcButtonClick is set on every click, including clicks that save nothing.
        /// </summary>
        private void sprdCalculate_ButtonClicked(object sender, FarPoint.Win.Spread.EditorNotifyEventArgs e)
        {
            _calcButtonClick = true;
            int val = 0;

            if (_frmType == FormType.Frm941)
            {
                if (_formYear < 2005)
                {
                    // Before 2005 two cells qualify, row 7 in column 3 and row 16 in column 5.
                    // Every later range uses column 5 only.
                    if ((e.Column == 3 && e.Row == 7) || (e.Column == 5 && e.Row == 16))
                    {
                        // The unboxing cast needs the cell to hold a Boolean, and a null or any
                        // other type throws here.
                        if ((Boolean)sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value == true)
                        {
                            val = 1;
                        }
                        else
                            val = 0;
                        SaveDataToTmpTables(e.Column, e.Row, val, "I");
                    }
                }
                else
                    if (_formYear >= 2005 && _formYear <= 2008)
                    {
                        if (e.Column == 5)
                        {
                            if (e.Row == 2 || e.Row == 19)
                            {
                                if ((Boolean)sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value == true)
                                {
                                    val = 1;
                                }
                                else
                                {
                                    val = 0;
                                }
                                SaveDataToTmpTables(e.Column, e.Row, val, "I");
                            }
                        }
                    }
                    else
                        if (_formYear == 2009)
                        {
                            if (e.Column == 5)
                            {
                                if (e.Row == 2 || e.Row == 17)
                                {
                                    if ((Boolean)sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value == true)
                                    {
                                        val = 1;
                                    }
                                    else
                                        val = 0;
                                    SaveDataToTmpTables(e.Column, e.Row, val, "I");
                                }
                            }
                        }
                        else
                            if (_formYear == 2010)
                            {
                                if (e.Column == 5)
                                {
                                    if (e.Row == 2 || e.Row == 22)
                                    {
                                        if ((Boolean)sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value == true)
                                        {
                                            val = 1;
                                        }
                                        else
                                            val = 0;
                                        SaveDataToTmpTables(e.Column, e.Row, val, "I");
                                    }
                                }
                            }
                            else
                                if (_formYear == 2011 || _formYear == 2012)
                                {
                                    if (e.Column == 5)
                                    {
                                        if (e.Row == 2 || e.Row == 18)
                                        {
                                            if ((Boolean)sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value == true)
                                            {
                                                val = 1;
                                            }
                                            else
                                                val = 0;
                                            SaveDataToTmpTables(e.Column, e.Row, val, "I");
                                        }
                                    }
                                }
                                else
                                if (_formYear >= 2013)
                                {
                                    if (e.Column == 5)
                                    {
                                        if (e.Row == 2 || e.Row == 19)
                                        {
                                            if ((Boolean)sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value == true)
                                            {
                                                val = 1;
                                            }
                                            else
                                                val = 0;
                                            SaveDataToTmpTables(e.Column, e.Row, val, "I");
                                        }
                                    }
                                }
            }
            else
                if (_frmType == FormType.Frm943)
                {
                    if (e.Column == 5)
                    {
                        // The cast needs column 0 of the clicked row to hold a boxed int. Matching
                        // on that integer instead of the grid index finds the flag row wherever it
                        // sits, for example the row holding 16 in 2010.
                        int intRow = (int)sprdCalculate_Sheet1.Cells[e.Row, 0].Value;
                        if ((_formYear < 2009 && intRow == 14) ||
                            (_formYear == 2009 && intRow == 16) ||
                            (_formYear == 2010 && intRow == 16) ||
                            (_formYear >= 2011 && _formYear <= 2012 && intRow == 14) ||
                            (_formYear >= 2013 && intRow == 16))
                        {
                            if ((Boolean)sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value == true)
                            {
                                val = 1;
                            }
                            else
                                val = 0;
                            // The save still passes the grid indexes e.Row and e.Column, which
                            // SaveDataToTmpTables shifts to build its field-map key.
                            SaveDataToTmpTables(e.Column, e.Row, val, "I");
                        }
                    }
                }
                else
                    if (_frmType == FormType.Frm945)
                    {
                        if (e.Column == 5)
                        {
                            int intRow = (int)sprdCalculate_Sheet1.Cells[e.Row, 0].Value;
                            // The 945 flag row changes at 2009, the same split that Recalc945 and
                            // the layout-year choice in SaveDataToTmpTables use.
                            if ((_formYear < 2009 && intRow == 7) || (_formYear >= 2009 && intRow == 4))
                            {
                                if ((Boolean)sprdCalculate_Sheet1.Cells[e.Row, e.Column].Value == true)
                                {
                                    val = 1;
                                }
                                else
                                    val = 0;
                                SaveDataToTmpTables(e.Column, e.Row, val, "I");
                            }
                        }
                    }
        }
    }

}
