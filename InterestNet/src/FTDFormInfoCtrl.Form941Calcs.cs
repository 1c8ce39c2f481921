/*
 * Fills the sprdCalculate sheet with the worked tax lines of one quarterly employer return,
 * choosing the line layout, labels and rates by _formYear and reading every amount from the first
 * row of _dtDetail. Load941calcs moves a single row counter down the sheet and writes six columns
 * per row: line number, description, an editable base amount, rate or label text, line reference,
 * and result. Computed results are then locked. Two doubles carry the arithmetic: WRunningTotal
 * holds the sub-total of the group being built, and decAdjustments holds the amount that later
 * total lines add to or subtract from. Each year branch ends with the voucher row, after which the
 * sheet is cut to that row and every cell is bottom-aligned.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using static DMICustomMessageBox.DMIMessageBox;
using static InterestNet.DataUtil;

namespace InterestNet
{
   public partial class FTDFormInfoCtrl : UserControl
   {
        #region Methods
        /// <summary>
        /// Builds the whole calculation grid in one pass. It assumes sprdCalculate_Sheet1 already
        /// has enough rows and at least six columns for the layout it writes, and that _dtDetail
        /// has a first row, because every amount comes from _dtDetail[0]. Only the six-way switch
        /// on _formYear decides which lines appear. The code after the switch runs for every branch
        /// and relies on row holding the index of the voucher row, which is the last row each
        /// branch writes.
        /// </summary>
        private void Load941calcs()
    {
      // set format for money lines
      var oMoneyCellType = new FarPoint.Win.Spread.CellType.NumberCellType();
      // Negative money values show in red with a leading minus sign, so a negative adjustment such
      // as -50 stands out from the positive tax lines around it.
      oMoneyCellType.NegativeRed = true;
      oMoneyCellType.NegativeFormat = FarPoint.Win.Spread.CellType.NegativeFormat.LeadingSign;
      // Bounds the money cells at plus or minus 99,999,999,999.99. Both input amounts in column 2
      // and, in the 2010 layout, the 12d result use this one cell type instance.
      oMoneyCellType.MaximumValue = 99999999999.99;
      oMoneyCellType.MinimumValue = -99999999999.99;
      // Groups thousands with commas, so an entered 1234567 displays as 1,234,567. Setting
      // Separator alone is not enough; ShowSeparator must also be true.
      oMoneyCellType.Separator = ",";
      oMoneyCellType.ShowSeparator = true;

      // set format for counts
      var oTextNoDec = new FarPoint.Win.Spread.CellType.NumberCellType();
      // Count cells use this second number type. Its minimum of 0 keeps employee and COBRA
      // individual counts from going negative, and zero decimal places keeps them whole numbers.
      oTextNoDec.NegativeRed = true;
      oTextNoDec.NegativeFormat = FarPoint.Win.Spread.CellType.NegativeFormat.LeadingSign;
      // Caps counts at 9,999,999 and turns off the thousands separator, so a count of 12000 shows
      // as 12000 rather than 12,000.
      oTextNoDec.MaximumValue = 9999999.0;
      oTextNoDec.MinimumValue = 0.0;
      oTextNoDec.DecimalPlaces = 0;
      oTextNoDec.ShowSeparator = false;

      double decAdjustments = 0.0;

      var row = 0;      // base for all rows -- controls sequential order of lines 3 thru 13
      // The float literal widens to a double 0. Each branch reassigns this value before reading
      // it, so the starting value never reaches a cell.
      double WRunningTotal = 0.0F;

      // The patterns split the year into six ranges: before 2005, 2005 to 2008, 2009, 2010, 2011
      // to 2012, and 2013 on. For whole-number years every value lands in exactly one branch, and
      // no branch falls through to another.
      switch (_formYear)
      {
        case var @case when @case < 2005:
          // The first row of every branch writes at the starting row index 0 without advancing.
          // Each later row advances with "row += 1" inside its first indexer, so the statements
          // that follow in the same block reuse that new index.
          sprdCalculate_Sheet1.Cells[row, 0].Value = 2;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total wages and tips, plus other compensation";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          // Column 4 repeats the line reference next to the result in column 5. On plain lines it
          // equals the number in column 0, and on sub-lines it carries the letter suffix, such as
          // "6b".
          sprdCalculate_Sheet1.Cells[row, 4].Value = 2;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].TotalWages;
          // Merges the description in column 1 across columns 1 to 3, because a plain total line
          // has no base amount or rate to show in columns 2 and 3.
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          // "row += 1" evaluates to the new index, so this statement both advances to the next
          // sheet row and writes that row's line number. Moving or removing it would shift every
          // row after it.
          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 3;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total income tax withheld from wages, tips, and sick pay";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = 3;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].TaxWithheld;
          WRunningTotal = _dtDetail[0].TaxWithheld;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 4;
          // The label wording depends on the year. Years 2003 and 2004 get "this calendar year",
          // and earlier years get the text without "this".
          sprdCalculate_Sheet1.Cells[row, 1].Value = _formYear >= 2003 ? "Adjustment of withheld income tax for preceding quarters of this calendar year" : "Adjustment of withheld income tax for preceding quarters of calendar year";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = 4;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].AdjWithheld;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);
          WRunningTotal = WRunningTotal + _dtDetail[0].AdjWithheld;

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 5;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Adjusted total of income tax withheld (line 3 as adjusted by line 4)";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = 5;
          sprdCalculate_Sheet1.Cells[row, 5].Value = WRunningTotal;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          decAdjustments = WRunningTotal;


          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 6;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Taxable social security wages (6a)";
          // The wage base in column 2 is unlocked and uses the money format, so it can be edited.
          // The computed tax in column 5 of the same row is locked.
          sprdCalculate_Sheet1.Cells[row, 2].Locked = false;
          sprdCalculate_Sheet1.Cells[row, 2].CellType = oMoneyCellType;
          sprdCalculate_Sheet1.Cells[row, 2].Value = _dtDetail[0].TaxableWages;
          sprdCalculate_Sheet1.Cells[row, 3].Value = " x  12.4% (.124)";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "6b";
          // Social security tax on wages is 12.4% of the base, passed through RoundDouble with 2.
          // For example, 10000 × .124 gives 1240.
          sprdCalculate_Sheet1.Cells[row, 5].Value = RoundDouble(_dtDetail[0].TaxableWages * .124, 2);
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          
          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Taxable social security tips (6c)";
          sprdCalculate_Sheet1.Cells[row, 2].Locked = false;
          sprdCalculate_Sheet1.Cells[row, 2].CellType = oMoneyCellType;
          sprdCalculate_Sheet1.Cells[row, 2].Value = _dtDetail[0].SSTips;
          sprdCalculate_Sheet1.Cells[row, 3].Value = " x  12.4% (.124)";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "6d";
          // Tips use the same 12.4% rate. For example, 500 × .124 gives 62.
          sprdCalculate_Sheet1.Cells[row, 5].Value = RoundDouble(_dtDetail[0].SSTips * .124, 2);
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          sprdCalculate_Sheet1.AddSpanCell(row - 1, 0, 2, 1);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 7;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Taxable Medicare wages and tips (7a)";
          sprdCalculate_Sheet1.Cells[row, 2].Locked = false;
          sprdCalculate_Sheet1.Cells[row, 2].CellType = oMoneyCellType;
          sprdCalculate_Sheet1.Cells[row, 2].Value = _dtDetail[0].MedWages;
          sprdCalculate_Sheet1.Cells[row, 3].Value = " x   2.9% (.029)";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "7b";
          // Medicare tax is 2.9% of the Medicare base. For example, 10500 × .029 gives 304.5.
          sprdCalculate_Sheet1.Cells[row, 5].Value = RoundDouble(_dtDetail[0].MedWages * .029, 2);
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;

          // the following has 2 rows
          sprdCalculate_Sheet1.Rows[(row += 1)].Height = sprdCalculate_Sheet1.Rows[row].Height * 2.0F;      // double height
          sprdCalculate_Sheet1.Cells[row, 0].Value = 8;
          // A wrapping text cell type is placed only on the description cell of this row, so the
          // long label can break inside the doubled height instead of being cut off.
          var oWrapText = new FarPoint.Win.Spread.CellType.TextCellType();      // wrap text on 2 lines
          oWrapText.WordWrap = true;
          sprdCalculate_Sheet1.Cells[row, 1].CellType = oWrapText;
          // The carriage return splits the label into a total caption and a checkbox prompt. The
          // checkbox itself sits in column 3 of the same row.
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total social security and Medicare taxes (add lines 6b,6d,and 7b)\rCheck here if wages are not subject to social security/Medicare tax";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          // Right-aligns the checkbox in column 3 so it appears at the end of the two-line prompt.
          sprdCalculate_Sheet1.Cells[row, 3].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Right;
          var oChk = new FarPoint.Win.Spread.CellType.CheckBoxCellType();
          sprdCalculate_Sheet1.Cells[row, 3].CellType = oChk;
          sprdCalculate_Sheet1.Cells[row, 3].Locked = false;
          // The box is ticked only when NonTaxWages equals exactly 1. A value of 0, or any other
          // number, leaves it unticked.
          sprdCalculate_Sheet1.Cells[row, 3].Value = _dtDetail[0].NonTaxWages == 1;
          sprdCalculate_Sheet1.Cells[row, 4].Value = "8";
          WRunningTotal = RoundDouble(_dtDetail[0].TaxableWages * .124, 2) + RoundDouble(_dtDetail[0].SSTips * .124, 2) + RoundDouble(_dtDetail[0].MedWages * .029, 2);
          sprdCalculate_Sheet1.Cells[row, 5].Value = WRunningTotal;
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          // This span covers only columns 1 and 2, unlike the usual three-column span, so that the
          // checkbox in column 3 stays a separate, clickable cell.
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 2);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 9;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Adjustment of social security and Medicare taxes (see instructions";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "Sick Pay";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].AdjSick;
          // Merges columns 3 and 4 for the adjustment label, because these sub-rows have no line
          // reference of their own.
          sprdCalculate_Sheet1.AddSpanCell(row, 3, 1, 2);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "Fraction of cents";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].AdjFraction;
          sprdCalculate_Sheet1.AddSpanCell(row, 3, 1, 2);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "Other";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].AdjOther;
          sprdCalculate_Sheet1.AddSpanCell(row, 3, 1, 2);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "Total";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "9";
          // Shows the sum of the three adjustments. With AdjSick 0, AdjFraction 0.03 and AdjOther
          // 0, the total is 0.03.
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].AdjSick + _dtDetail[0].AdjFraction + _dtDetail[0].AdjOther;
          WRunningTotal += _dtDetail[0].AdjSick + _dtDetail[0].AdjFraction + _dtDetail[0].AdjOther;
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          // Four rows up from the total is the sick pay row. This merges the "9" in column 0 over
          // all four adjustment rows.
          sprdCalculate_Sheet1.AddSpanCell(row - 3, 0, 4, 1);
          // Merges the description area, columns 1 and 2, over the same four rows, leaving the
          // labels in columns 3 and 4 visible.
          sprdCalculate_Sheet1.AddSpanCell(row - 3, 1, 4, 2);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 10;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Adjusted total of social security and Medicare taxes (line 8 adjusted by line 9 -- see instructions)";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = 10;
          sprdCalculate_Sheet1.Cells[row, 5].Value = WRunningTotal;
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 11;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total taxes (add lines 5 and 10)";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = 11;
          sprdCalculate_Sheet1.Cells[row, 5].Value = WRunningTotal + decAdjustments;
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 12;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Advanced earned income credit (EIC) payments to employees";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = 12;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].EICPayments;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 13;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Net taxes (subtract line 12 from line 11)";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = 13;
          decAdjustments = WRunningTotal + decAdjustments - _dtDetail[0].EICPayments;
          sprdCalculate_Sheet1.Cells[row, 5].Value = decAdjustments;
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          // Line numbering jumps from 13 to 16 in this layout. No rows are written for 14 or 15.
          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 16;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "If overpayment, apply to next return?";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = 16;
          var oChk2 = new FarPoint.Win.Spread.CellType.CheckBoxCellType();
          sprdCalculate_Sheet1.Cells[row, 5].CellType = oChk2;
          // The overpayment box is ticked only when ApplyOverpay equals exactly 1.
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].ApplyOverpay == 1;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          // On voucher rows, "row += 1" sits on the alignment statement, so the centring applies
          // to the new row's column 0, which then takes the label.
          sprdCalculate_Sheet1.Cells[row += 1, 0].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
          sprdCalculate_Sheet1.Cells[row, 0].Value = "Payment Voucher Amount";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "";
          // The voucher amount is copied from the detail row, not derived from the net tax
          // computed above.
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].VoucherAMT;
          // Merges columns 0 to 4 so the centred label runs the full width beside the amount in
          // column 5.
          sprdCalculate_Sheet1.AddSpanCell(row, 0, 1, 5);
          break;

        case var case1 when case1 >= 2005 && case1 <= 2008:
          sprdCalculate_Sheet1.Cells[row, 0].Value = 2;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total wages and tips, plus other compensation";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = 2;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].TotalWages;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 3;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total income tax withheld from wages, tips, and other compensation";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = 3;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].TaxWithheld;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);
          WRunningTotal = _dtDetail[0].TaxWithheld;

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 4;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Check if compensation is not subject to social security/Medicare tax";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = 4;
          var oChk3A = new FarPoint.Win.Spread.CellType.CheckBoxCellType();
          sprdCalculate_Sheet1.Cells[row, 5].CellType = oChk3A;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].NonTaxWages == 1;
          // General alignment replaces any alignment the result column would otherwise give the
          // checkbox.
          sprdCalculate_Sheet1.Cells[row, 5].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.General;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 5;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Taxable social security wages";
          sprdCalculate_Sheet1.Cells[row, 2].Locked = false;
          sprdCalculate_Sheet1.Cells[row, 2].CellType = oMoneyCellType;
          sprdCalculate_Sheet1.Cells[row, 2].Value = _dtDetail[0].TaxableWages;
          sprdCalculate_Sheet1.Cells[row, 3].Value = "   x  .124  =";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "5a";
          // The rates match the pre-2005 layout: 12.4% on wages and tips, 2.9% on Medicare.
          sprdCalculate_Sheet1.Cells[row, 5].Value = RoundDouble(_dtDetail[0].TaxableWages * .124, 2);
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Taxable social security tips";
          sprdCalculate_Sheet1.Cells[row, 2].Locked = false;
          sprdCalculate_Sheet1.Cells[row, 2].CellType = oMoneyCellType;
          sprdCalculate_Sheet1.Cells[row, 2].Value = _dtDetail[0].SSTips;
          sprdCalculate_Sheet1.Cells[row, 3].Value = "   x  .124  =";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "5b";
          sprdCalculate_Sheet1.Cells[row, 5].Value = RoundDouble(_dtDetail[0].SSTips * .124, 2);
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Taxable Medicare wages and tips";
          sprdCalculate_Sheet1.Cells[row, 2].Locked = false;
          sprdCalculate_Sheet1.Cells[row, 2].CellType = oMoneyCellType;
          sprdCalculate_Sheet1.Cells[row, 2].Value = _dtDetail[0].MedWages;
          sprdCalculate_Sheet1.Cells[row, 3].Value = "   x  .029  =";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "5c";
          sprdCalculate_Sheet1.Cells[row, 5].Value = RoundDouble(_dtDetail[0].MedWages * .029, 2);
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total Social Security and Medicare taxes";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "5d";
          WRunningTotal = RoundDouble(_dtDetail[0].TaxableWages * .124, 2) + RoundDouble(_dtDetail[0].SSTips * .124, 2) + RoundDouble(_dtDetail[0].MedWages * .029, 2);
          sprdCalculate_Sheet1.Cells[row, 5].Value = WRunningTotal;
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          // Merges the "5" in column 0 over rows 5a to 5d. Row 5a is three rows above 5d.
          sprdCalculate_Sheet1.AddSpanCell(row - 3, 0, 4, 1);
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 6;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total taxes before adjustments (line 3 + line 5d)";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "6";
          decAdjustments = WRunningTotal + _dtDetail[0].TaxWithheld;
          sprdCalculate_Sheet1.Cells[row, 5].Value = decAdjustments;
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 7;
          // Rows 7a to 7g each show one stored adjustment amount without locking it. Only the 7h
          // total below is computed.
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Adjustment: Current quarter's fraction of cents";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "7a";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].AdjFraction;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Adjustment: Current quarter's sick pay";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "7b";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].AdjSick;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Adjustment: Current quarter's tips and group-term life insurance";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "7c";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].AdjTips;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Adjustment: Current year's income tax withholding";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "7d";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].AdjWithheld;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Adjustment: Prior quarters' social security and Medicare taxes";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "7e";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].AdjSSMed;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Adjustment: Special additions to federal income tax";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "7f";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].AddFedTax;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Adjustment: Special additions to social security and Medicare";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "7g";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].AddSSMed;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total Adjustments";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "7h";
          WRunningTotal = _dtDetail[0].AdjFraction + _dtDetail[0].AdjSick + _dtDetail[0].AdjTips + _dtDetail[0].AdjWithheld + _dtDetail[0].AdjSSMed + _dtDetail[0].AddFedTax + _dtDetail[0].AddSSMed;
          sprdCalculate_Sheet1.Cells[row, 5].Value = WRunningTotal;
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          // Merges the "7" in column 0 over all eight rows from 7a, seven rows above, to 7h.
          sprdCalculate_Sheet1.AddSpanCell(row - 7, 0, 8, 1);
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 8;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total taxes after adjustments (line 6 + 7h)";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = 8;
          // Continuing the example: 2606.5 + 0.03 = 2606.53.
          decAdjustments = decAdjustments + WRunningTotal; // running total here & next 2 rows in following code
          sprdCalculate_Sheet1.Cells[row, 5].Value = decAdjustments;
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 9;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Advanced earned income credit (EIC) payments to employees";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "9";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].EICPayments;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 10;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total taxes after EIC adjustment (line 8 - line 9)";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = 10;
          sprdCalculate_Sheet1.Cells[row, 5].Value = decAdjustments - _dtDetail[0].EICPayments;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 13;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "If overpayment, apply to next return?";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = 13;
          var oChk3 = new FarPoint.Win.Spread.CellType.CheckBoxCellType();
          sprdCalculate_Sheet1.Cells[row, 5].CellType = oChk3;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].ApplyOverpay == 1;
          sprdCalculate_Sheet1.Cells[row, 5].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.General;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);


          sprdCalculate_Sheet1.Cells[row += 1, 0].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
          sprdCalculate_Sheet1.Cells[row, 0].Value = "Payment Voucher Amount";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].VoucherAMT;
          sprdCalculate_Sheet1.AddSpanCell(row, 0, 1, 5);
          break;

        case 2009:
          sprdCalculate_Sheet1.Cells[row, 0].Value = 2;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total wages and tips, plus other compensation";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = 2;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].TotalWages;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 3;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total income tax withheld from wages, tips, and other compensation";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = 3;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].TaxWithheld;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          WRunningTotal = _dtDetail[0].TaxWithheld;

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 4;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Check if compensation is not subject to social security/Medicare tax";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = 4;
          var oChk3B = new FarPoint.Win.Spread.CellType.CheckBoxCellType();
          sprdCalculate_Sheet1.Cells[row, 5].CellType = oChk3B;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].NonTaxWages == 1;
          sprdCalculate_Sheet1.Cells[row, 5].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.General;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 5;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Taxable social security wages";
          sprdCalculate_Sheet1.Cells[row, 2].Locked = false;
          sprdCalculate_Sheet1.Cells[row, 2].CellType = oMoneyCellType;
          sprdCalculate_Sheet1.Cells[row, 2].Value = _dtDetail[0].TaxableWages;
          sprdCalculate_Sheet1.Cells[row, 3].Value = "   x  .124  =";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "5a";
          sprdCalculate_Sheet1.Cells[row, 5].Value = RoundDouble(_dtDetail[0].TaxableWages * .124, 2);
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Taxable social security tips";
          sprdCalculate_Sheet1.Cells[row, 2].Locked = false;
          sprdCalculate_Sheet1.Cells[row, 2].CellType = oMoneyCellType;
          sprdCalculate_Sheet1.Cells[row, 2].Value = _dtDetail[0].SSTips;
          sprdCalculate_Sheet1.Cells[row, 3].Value = "   x  .124  =";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "5b";
          sprdCalculate_Sheet1.Cells[row, 5].Value = RoundDouble(_dtDetail[0].SSTips * .124, 2);
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Taxable Medicare wages and tips";
          sprdCalculate_Sheet1.Cells[row, 2].Locked = false;
          sprdCalculate_Sheet1.Cells[row, 2].CellType = oMoneyCellType;
          sprdCalculate_Sheet1.Cells[row, 2].Value = _dtDetail[0].MedWages;
          sprdCalculate_Sheet1.Cells[row, 3].Value = "   x  .029  =";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "5c";
          sprdCalculate_Sheet1.Cells[row, 5].Value = RoundDouble(_dtDetail[0].MedWages * .029, 2);
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total Social Security and Medicare taxes";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "5d";
          WRunningTotal = RoundDouble(_dtDetail[0].TaxableWages * .124, 2) + RoundDouble(_dtDetail[0].SSTips * .124, 2) + RoundDouble(_dtDetail[0].MedWages * .029, 2);
          sprdCalculate_Sheet1.Cells[row, 5].Value = WRunningTotal;
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          sprdCalculate_Sheet1.AddSpanCell(row - 3, 0, 4, 1);
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 6;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total taxes before adjustments (line 3 + line 5d)";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "6";
          decAdjustments = WRunningTotal + _dtDetail[0].TaxWithheld;
          sprdCalculate_Sheet1.Cells[row, 5].Value = decAdjustments;
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 7;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Adjustment: Current quarter's fraction of cents";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "7a";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].AdjFraction;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Adjustment: Current quarter's sick pay";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "7b";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].AdjSick;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Adjustment: Current quarter's tips and group-term life insurance";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "7c";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].AdjTips;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "CURRENT QUARTER'S ADJUSTMENTS";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "7d";
          WRunningTotal = _dtDetail[0].AdjFraction + _dtDetail[0].AdjSick + _dtDetail[0].AdjTips;
          sprdCalculate_Sheet1.Cells[row, 5].Value = WRunningTotal;
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          // Merges the "7" over rows 7a to 7d.
          sprdCalculate_Sheet1.AddSpanCell(row - 3, 0, 4, 1);
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 8;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total taxes after adjustments (line 6 + 7d)";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "8";
          decAdjustments += WRunningTotal; // running total here & next 2 rows in following code
          sprdCalculate_Sheet1.Cells[row, 5].Value = decAdjustments;
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          // From here on, column 0 holds the line number as a string ("9", "10", "12"), while
          // earlier rows of this branch store integers.
          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "9";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Advanced earned income credit (EIC) payments to employees";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "9";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].EICPayments;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "10";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total taxes after EIC adjustment (line 8 - line 9)";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "10";
          sprdCalculate_Sheet1.Cells[row, 5].Value = decAdjustments - _dtDetail[0].EICPayments;
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "12";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "COBRA premium assistance payments";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "12a";
          // The COBRA premium assistance amount is shown as stored and is not added to any total
          // in this method.
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].CobraPd;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Number of individuals provided COBRA premium assistance reported on line 12a";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "12b";
          // The count of assisted individuals uses the whole-number format. In this branch it is
          // assigned directly, while the later layouts assign CobraNo.ToString().
          sprdCalculate_Sheet1.Cells[row, 5].CellType = oTextNoDec;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].CobraNo;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);
          // Merges the "12" over rows 12a and 12b.
          sprdCalculate_Sheet1.AddSpanCell(row - 1, 0, 2, 1);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 15;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "If overpayment, apply to next return?";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "15";
          var oChk3C = new FarPoint.Win.Spread.CellType.CheckBoxCellType();
          sprdCalculate_Sheet1.Cells[row, 5].CellType = oChk3C;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].ApplyOverpay == 1;
          // Only this layout explicitly unlocks the overpayment checkbox.
          sprdCalculate_Sheet1.Cells[row, 5].Locked = false;
          sprdCalculate_Sheet1.Cells[row, 5].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.General;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
          sprdCalculate_Sheet1.Cells[row, 0].Value = "Payment Voucher Amount";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].VoucherAMT;
          sprdCalculate_Sheet1.AddSpanCell(row, 0, 1, 5);
          break;

        case 2010:
          sprdCalculate_Sheet1.Cells[row, 0].Value = 2;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total wages and tips, plus other compensation";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = 2;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].TotalWages;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 3;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total income tax withheld from wages, tips, and other compensation";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = 3;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].TaxWithheld;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);
          WRunningTotal = _dtDetail[0].TaxWithheld;

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 4;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Check if compensation is not subject to social security/Medicare tax";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = 4;
          var oChk3C1CellType = new FarPoint.Win.Spread.CellType.CheckBoxCellType();
          sprdCalculate_Sheet1.Cells[row, 5].CellType = oChk3C1CellType;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].NonTaxWages == 1;
          sprdCalculate_Sheet1.Cells[row, 5].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.General;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 5;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Taxable social security wages";
          sprdCalculate_Sheet1.Cells[row, 2].Locked = false;
          sprdCalculate_Sheet1.Cells[row, 2].CellType = oMoneyCellType;
          sprdCalculate_Sheet1.Cells[row, 2].Value = _dtDetail[0].TaxableWages;
          sprdCalculate_Sheet1.Cells[row, 3].Value = "   x  .124  =";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "5a";
          sprdCalculate_Sheet1.Cells[row, 5].Value = RoundDouble(_dtDetail[0].TaxableWages * .124, 2);
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Taxable social security tips";
          sprdCalculate_Sheet1.Cells[row, 2].Locked = false;
          sprdCalculate_Sheet1.Cells[row, 2].CellType = oMoneyCellType;
          sprdCalculate_Sheet1.Cells[row, 2].Value = _dtDetail[0].SSTips;
          sprdCalculate_Sheet1.Cells[row, 3].Value = "   x  .124  =";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "5b";
          sprdCalculate_Sheet1.Cells[row, 5].Value = RoundDouble(_dtDetail[0].SSTips * .124, 2);
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Taxable Medicare wages and tips";
          sprdCalculate_Sheet1.Cells[row, 2].Locked = false;
          sprdCalculate_Sheet1.Cells[row, 2].CellType = oMoneyCellType;
          sprdCalculate_Sheet1.Cells[row, 2].Value = _dtDetail[0].MedWages;
          sprdCalculate_Sheet1.Cells[row, 3].Value = "   x  .029  =";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "5c";
          sprdCalculate_Sheet1.Cells[row, 5].Value = RoundDouble(_dtDetail[0].MedWages * .029, 2);
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total Social Security and Medicare taxes";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "5d";
          WRunningTotal = RoundDouble(_dtDetail[0].TaxableWages * .124, 2) + RoundDouble(_dtDetail[0].SSTips * .124, 2) + RoundDouble(_dtDetail[0].MedWages * .029, 2);
          sprdCalculate_Sheet1.Cells[row, 5].Value = WRunningTotal;
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          sprdCalculate_Sheet1.AddSpanCell(row - 3, 0, 4, 1);
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 6;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Number of qualified employees FIRST paid exempt wages/tips this quarter";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "6a";
          sprdCalculate_Sheet1.Cells[row, 5].CellType = oTextNoDec;
          // The count is assigned as its string form into a whole-number cell. The same pattern is
          // used for 6b, 12b and 12c in this branch.
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].EmpFPExNo.ToString();
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Number of qualified employees paid exempt wages/tips this quarter";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "6b";
          sprdCalculate_Sheet1.Cells[row, 5].CellType = oTextNoDec;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].EmpPExNo.ToString();
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Exempt wages/tips paid to qualified employees this qtr.";
          sprdCalculate_Sheet1.Cells[row, 2].Locked = false;
          sprdCalculate_Sheet1.Cells[row, 2].CellType = oMoneyCellType;
          sprdCalculate_Sheet1.Cells[row, 2].Value = _dtDetail[0].ExWagesPd;
          sprdCalculate_Sheet1.Cells[row, 3].Value = "   x  .062  =";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "6d";
          // Exempt wages are multiplied by 6.2% and passed through RoundDouble with 2. For
          // example, 3000 × .062 gives 186.
          sprdCalculate_Sheet1.Cells[row, 5].Value = RoundDouble(_dtDetail[0].ExWagesPd * .062, 2);
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          var dExemptWagesTax = RoundDouble(_dtDetail[0].ExWagesPd * .062, 2);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total taxes before adjustments (line 3 + line 5d - line 6d = line 6e)";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "6e";
          decAdjustments = WRunningTotal + _dtDetail[0].TaxWithheld - dExemptWagesTax;
          sprdCalculate_Sheet1.Cells[row, 5].Value = decAdjustments;
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);
          // Row 6a is three rows above 6e. This merges the "6" over 6a, 6b, 6d and 6e.
          sprdCalculate_Sheet1.AddSpanCell(row - 3, 0, 4, 1);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "7";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Adjustment: Current quarter's fraction of cents";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "7a";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].AdjFraction;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Adjustment: Current quarter's sick pay";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "7b";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].AdjSick;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Adjustment: Current quarter's tips and group-term life insurance";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "7c";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].AdjTips;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "CURRENT QUARTER'S ADJUSTMENTS";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "7d";
          WRunningTotal = _dtDetail[0].AdjFraction + _dtDetail[0].AdjSick + _dtDetail[0].AdjTips;
          sprdCalculate_Sheet1.Cells[row, 5].Value = WRunningTotal;
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          sprdCalculate_Sheet1.AddSpanCell(row - 3, 0, 4, 1);
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "8";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total taxes after adjustments (line 6 + 7d)";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "8";
          decAdjustments += WRunningTotal; // running total here & next 2 rows in following code
          sprdCalculate_Sheet1.Cells[row, 5].Value = decAdjustments;
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 9;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Advanced earned income credit (EIC) payments to employees";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = 9;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].EICPayments;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 10;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total taxes after EIC adjustment (line 8 - line 9)";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "10";
          // For example, 2420.53 - 100 = 2320.53.
          sprdCalculate_Sheet1.Cells[row, 5].Value = decAdjustments - _dtDetail[0].EICPayments;
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 12;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "COBRA premium assistance payments";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "12a";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].CobraPd;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Number of individuals provided COBRA premium assistance";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "12b";
          sprdCalculate_Sheet1.Cells[row, 5].CellType = oTextNoDec;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].CobraNo.ToString();
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Number of qualified employees paid exempt wages/tips March 19-31";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "12c";
          sprdCalculate_Sheet1.Cells[row, 5].CellType = oTextNoDec;
          // The March 19-31 employee count uses the whole-number format, like the other counts.
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].QQEmpPExNo.ToString();
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Exempt wages/tips paid to qualified employees March 19-31";
          sprdCalculate_Sheet1.Cells[row, 2].Locked = false;
          sprdCalculate_Sheet1.Cells[row, 2].CellType = oMoneyCellType;
          sprdCalculate_Sheet1.Cells[row, 2].Value = _dtDetail[0].QQExWagesPd;
          sprdCalculate_Sheet1.Cells[row, 3].Value = "   x  .062  =";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "12d";
          // Unlike other result cells, 12d explicitly takes the money format. Its value is shown
          // only and no total in this method reads it.
          sprdCalculate_Sheet1.Cells[row, 5].CellType = oMoneyCellType;
          // For example, 1000 × .062 gives 62.
          sprdCalculate_Sheet1.Cells[row, 5].Value = RoundDouble(_dtDetail[0].QQExWagesPd * .062, 2);
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          // Row 12a is three rows above 12d. This merges the "12" over 12a to 12d.
          sprdCalculate_Sheet1.AddSpanCell(row - 3, 0, 4, 1);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "15";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "If overpayment, apply to next return?";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "15";
          sprdCalculate_Sheet1.Cells[row, 5].CellType = oChk3C1CellType;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].ApplyOverpay == 1;
          sprdCalculate_Sheet1.Cells[row, 5].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.General;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
          sprdCalculate_Sheet1.Cells[row, 0].Value = "Payment Voucher Amount";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].VoucherAMT;
          sprdCalculate_Sheet1.AddSpanCell(row, 0, 1, 5);
          break;

        case var case2 when case2 >= 2011 && case2 <= 2012:
          sprdCalculate_Sheet1.Cells[row, 0].Value = 2;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total wages and tips, plus other compensation";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = 2;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].TotalWages;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 3;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total income tax withheld from wages, tips, and other compensation";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = 3;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].TaxWithheld;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);
          WRunningTotal = _dtDetail[0].TaxWithheld;

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 4;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Check if compensation is not subject to social security/Medicare tax";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = 4;
          var oChk1112A = new FarPoint.Win.Spread.CellType.CheckBoxCellType();
          sprdCalculate_Sheet1.Cells[row, 5].CellType = oChk1112A;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].NonTaxWages == 1;
          sprdCalculate_Sheet1.Cells[row, 5].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.General;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 5;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Taxable social security wages";
          sprdCalculate_Sheet1.Cells[row, 2].Locked = false;
          sprdCalculate_Sheet1.Cells[row, 2].CellType = oMoneyCellType;
          sprdCalculate_Sheet1.Cells[row, 2].Value = _dtDetail[0].TaxableWages;
          sprdCalculate_Sheet1.Cells[row, 3].Value = "   x  .104  =";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "5a";
          // At 10.4%, for example, 10000 × .104 gives 1040, compared with 1240 at 12.4%.
          sprdCalculate_Sheet1.Cells[row, 5].Value = RoundDouble(_dtDetail[0].TaxableWages * .104, 2);
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Taxable social security tips";
          sprdCalculate_Sheet1.Cells[row, 2].Locked = false;
          sprdCalculate_Sheet1.Cells[row, 2].CellType = oMoneyCellType;
          sprdCalculate_Sheet1.Cells[row, 2].Value = _dtDetail[0].SSTips;
          sprdCalculate_Sheet1.Cells[row, 3].Value = "   x  .104  =";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "5b";
          sprdCalculate_Sheet1.Cells[row, 5].Value = RoundDouble(_dtDetail[0].SSTips * .104, 2);
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Taxable Medicare wages and tips";
          sprdCalculate_Sheet1.Cells[row, 2].Locked = false;
          sprdCalculate_Sheet1.Cells[row, 2].CellType = oMoneyCellType;
          sprdCalculate_Sheet1.Cells[row, 2].Value = _dtDetail[0].MedWages;
          sprdCalculate_Sheet1.Cells[row, 3].Value = "   x  .029  =";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "5c";
          sprdCalculate_Sheet1.Cells[row, 5].Value = RoundDouble(_dtDetail[0].MedWages * .029, 2);
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total Social Security and Medicare taxes";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "5d";
          WRunningTotal = RoundDouble(_dtDetail[0].TaxableWages * .104, 2) + RoundDouble(_dtDetail[0].SSTips * .104, 2) + RoundDouble(_dtDetail[0].MedWages * .029, 2);
          sprdCalculate_Sheet1.Cells[row, 5].Value = WRunningTotal;
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          // The merge starts at 5a, three rows above 5d, and spans five rows, so it also covers
          // the 5e row written next.
          sprdCalculate_Sheet1.AddSpanCell(row - 3, 0, 5, 1);
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Section 3121(q) Notice and Demand -- Tax due on unreported tips (see instructions)";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "5e";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].UnrepTips;
          decAdjustments = _dtDetail[0].UnrepTips;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 6;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Reserved for future use.";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "6a";
          sprdCalculate_Sheet1.Cells[row, 5].CellType = oTextNoDec;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].EmpFPExNo.ToString();
          // This span starts at column 1 and is five columns wide, so one merged region covers
          // columns 1 to 5. The count and amount values are still written into the covered cells.
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 5);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Reserved for future use.";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "6b";
          sprdCalculate_Sheet1.Cells[row, 5].CellType = oTextNoDec;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].EmpPExNo.ToString();
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 5);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Reserved for future use.";
          sprdCalculate_Sheet1.Cells[row, 2].Locked = false;
          sprdCalculate_Sheet1.Cells[row, 2].CellType = oMoneyCellType;
          sprdCalculate_Sheet1.Cells[row, 2].Value = _dtDetail[0].ExWagesPd;
          sprdCalculate_Sheet1.Cells[row, 3].Value = "   x  .062  =";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "6d";
          sprdCalculate_Sheet1.Cells[row, 5].Value = RoundDouble(_dtDetail[0].ExWagesPd * .062, 2);
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 5);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total taxes before adjustments (add lines 3, 5d, and 5e)";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "6e";
          decAdjustments = WRunningTotal + _dtDetail[0].TaxWithheld + decAdjustments;
          sprdCalculate_Sheet1.Cells[row, 5].Value = decAdjustments;
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);
          // Merges the "6" over rows 6a to 6e. Row 6a is three rows above 6e.
          sprdCalculate_Sheet1.AddSpanCell(row - 3, 0, 4, 1);

          // The adjustments get their own line numbers, 7, 8 and 9, in both column 0 and column 4,
          // instead of 7a to 7c, so no merge is applied to column 0 for them.
          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "7";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Adjustment: Current quarter's fraction of cents";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "7";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].AdjFraction;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "8";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Adjustment: Current quarter's sick pay";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "8";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].AdjSick;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "9";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Adjustment: Current quarter's tips and group-term life insurance";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "9";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].AdjTips;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          WRunningTotal = _dtDetail[0].AdjFraction + _dtDetail[0].AdjSick + _dtDetail[0].AdjTips;

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "10";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total taxes after adjustments (Combine lines 6e through 9 )";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "10";
          decAdjustments += WRunningTotal;
          sprdCalculate_Sheet1.Cells[row, 5].Value = decAdjustments;
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 12;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "COBRA premium assistance payments";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "12a";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].CobraPd;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Number of individuals provided COBRA premium assistance";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "12b";
          sprdCalculate_Sheet1.Cells[row, 5].CellType = oTextNoDec;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].CobraNo.ToString();
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "15";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "If overpayment, apply to next return?";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "15";
          sprdCalculate_Sheet1.Cells[row, 5].CellType = oChk1112A;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].ApplyOverpay == 1;
          sprdCalculate_Sheet1.Cells[row, 5].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.General;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);


          sprdCalculate_Sheet1.Cells[row += 1, 0].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
          sprdCalculate_Sheet1.Cells[row, 0].Value = "Payment Voucher Amount";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].VoucherAMT;
          sprdCalculate_Sheet1.AddSpanCell(row, 0, 1, 5);
          break;

        // Layout for 2013 onward. It matches 2011 to 2012, except that social security returns to
        // 12.4% and an extra row taxes wages above the Additional Medicare threshold at 0.9%. That
        // product is included in 5d.
        case var case3 when case3 >= 2013:
          sprdCalculate_Sheet1.Cells[row, 0].Value = 2;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total wages and tips, plus other compensation";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = 2;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].TotalWages;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 3;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total income tax withheld from wages, tips, and other compensation";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = 3;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].TaxWithheld;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);
          WRunningTotal = _dtDetail[0].TaxWithheld;

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 4;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Check if compensation is not subject to social security/Medicare tax";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = 4;
          var oChk131A = new FarPoint.Win.Spread.CellType.CheckBoxCellType();
          sprdCalculate_Sheet1.Cells[row, 5].CellType = oChk131A;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].NonTaxWages == 1;
          sprdCalculate_Sheet1.Cells[row, 5].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.General;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 5;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Taxable social security wages";
          sprdCalculate_Sheet1.Cells[row, 2].Locked = false;
          sprdCalculate_Sheet1.Cells[row, 2].CellType = oMoneyCellType;
          sprdCalculate_Sheet1.Cells[row, 2].Value = _dtDetail[0].TaxableWages;
          sprdCalculate_Sheet1.Cells[row, 3].Value = "   x  .124  =";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "5a";
          // For example, 10000 × .124 gives 1240.
          sprdCalculate_Sheet1.Cells[row, 5].Value = RoundDouble(_dtDetail[0].TaxableWages * .124, 2);
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Taxable social security tips";
          sprdCalculate_Sheet1.Cells[row, 2].Locked = false;
          sprdCalculate_Sheet1.Cells[row, 2].CellType = oMoneyCellType;
          sprdCalculate_Sheet1.Cells[row, 2].Value = _dtDetail[0].SSTips;
          sprdCalculate_Sheet1.Cells[row, 3].Value = "   x  .124  =";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "5b";
          sprdCalculate_Sheet1.Cells[row, 5].Value = RoundDouble(_dtDetail[0].SSTips * .124, 2);
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Taxable Medicare wages and tips";
          sprdCalculate_Sheet1.Cells[row, 2].Locked = false;
          sprdCalculate_Sheet1.Cells[row, 2].CellType = oMoneyCellType;
          sprdCalculate_Sheet1.Cells[row, 2].Value = _dtDetail[0].MedWages;
          sprdCalculate_Sheet1.Cells[row, 3].Value = "   x  .029  =";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "5c";
          sprdCalculate_Sheet1.Cells[row, 5].Value = RoundDouble(_dtDetail[0].MedWages * .029, 2);
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Taxable wages and tips subject to Additional Medicare Tax withholding";
          sprdCalculate_Sheet1.Cells[row, 2].Locked = false;
          sprdCalculate_Sheet1.Cells[row, 2].CellType = oMoneyCellType;
          // The Additional Medicare base is an editable money input like the other taxable bases.
          sprdCalculate_Sheet1.Cells[row, 2].Value = _dtDetail[0].TxblWagTipAddMed;
          sprdCalculate_Sheet1.Cells[row, 3].Value = "   x  .009  =";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "5c";
          // For example, 250000 × .009 gives 2250.
          sprdCalculate_Sheet1.Cells[row, 5].Value = RoundDouble(_dtDetail[0].TxblWagTipAddMed * .009, 2);
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total Social Security and Medicare taxes";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "5d";
          WRunningTotal = RoundDouble(_dtDetail[0].TaxableWages * .124, 2) + RoundDouble(_dtDetail[0].SSTips * .124, 2) + RoundDouble(_dtDetail[0].MedWages * .029, 2) + RoundDouble(_dtDetail[0].TxblWagTipAddMed * .009, 2);
          sprdCalculate_Sheet1.Cells[row, 5].Value = WRunningTotal;
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          sprdCalculate_Sheet1.AddSpanCell(row - 3, 0, 5, 1);
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Section 3121(q) Notice and Demand -- Tax due on unreported tips (see instructions)";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "5e";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].UnrepTips;
          decAdjustments = _dtDetail[0].UnrepTips;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 6;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Reserved for future use.";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "6a";
          sprdCalculate_Sheet1.Cells[row, 5].CellType = oTextNoDec;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].EmpFPExNo.ToString();
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 5);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Reserved for future use.";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "6b";
          sprdCalculate_Sheet1.Cells[row, 5].CellType = oTextNoDec;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].EmpPExNo.ToString();
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 5);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Reserved for future use.";
          sprdCalculate_Sheet1.Cells[row, 2].Locked = false;
          sprdCalculate_Sheet1.Cells[row, 2].CellType = oMoneyCellType;
          sprdCalculate_Sheet1.Cells[row, 2].Value = _dtDetail[0].ExWagesPd;
          sprdCalculate_Sheet1.Cells[row, 3].Value = "   x  .062  =";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "6d";
          sprdCalculate_Sheet1.Cells[row, 5].Value = RoundDouble(_dtDetail[0].ExWagesPd * .062, 2);
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 5);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total taxes before adjustments (add lines 3, 5d, and 5e)";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "6e";
          decAdjustments = WRunningTotal + _dtDetail[0].TaxWithheld + decAdjustments;
          sprdCalculate_Sheet1.Cells[row, 5].Value = decAdjustments;
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);
          sprdCalculate_Sheet1.AddSpanCell(row - 3, 0, 4, 1);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "7";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Adjustment: Current quarter's fraction of cents";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "7";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].AdjFraction;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "8";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Adjustment: Current quarter's sick pay";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "8";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].AdjSick;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "9";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Adjustment: Current quarter's tips and group-term life insurance";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "9";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].AdjTips;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          WRunningTotal = _dtDetail[0].AdjFraction + _dtDetail[0].AdjSick + _dtDetail[0].AdjTips;

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "10";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Total taxes after adjustments (Combine lines 6e through 9 )";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "10";
          decAdjustments += WRunningTotal;
          sprdCalculate_Sheet1.Cells[row, 5].Value = decAdjustments;
          sprdCalculate_Sheet1.Cells[row, 5].Locked = true;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = 12;
          sprdCalculate_Sheet1.Cells[row, 1].Value = "COBRA premium assistance payments";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "12a";
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].CobraPd;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "Number of individuals provided COBRA premium assistance";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "12b";
          sprdCalculate_Sheet1.Cells[row, 5].CellType = oTextNoDec;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].CobraNo.ToString();
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);

          sprdCalculate_Sheet1.Cells[row += 1, 0].Value = "15";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "If overpayment, apply to next return?";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "15";
          sprdCalculate_Sheet1.Cells[row, 5].CellType = oChk131A;
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].ApplyOverpay == 1;
          sprdCalculate_Sheet1.Cells[row, 5].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.General;
          sprdCalculate_Sheet1.AddSpanCell(row, 1, 1, 3);


          sprdCalculate_Sheet1.Cells[row += 1, 0].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
          sprdCalculate_Sheet1.Cells[row, 0].Value = "Payment Voucher Amount";
          sprdCalculate_Sheet1.Cells[row, 1].Value = "";
          sprdCalculate_Sheet1.Cells[row, 2].Value = "";
          sprdCalculate_Sheet1.Cells[row, 3].Value = "";
          sprdCalculate_Sheet1.Cells[row, 4].Value = "";
          // As in every layout, the voucher amount is copied from the detail row and is not
          // computed from the totals above.
          sprdCalculate_Sheet1.Cells[row, 5].Value = _dtDetail[0].VoucherAMT;
          sprdCalculate_Sheet1.AddSpanCell(row, 0, 1, 5);
          break;
      }

      // drop the rows below the last result row
      sprdCalculate_Sheet1.Rows.Count = row + 1;

      // bottom-align every cell
      foreach (FarPoint.Win.Spread.Row oRow in sprdCalculate_Sheet1.Rows)
      {
        // Runs after the row count is cut, so it visits only the rows the branch wrote, times each
        // column of the sheet. For example, 20 rows and 6 columns give 120 assignments. The
        // doubled pre-2005 row therefore also aligns its wrapped label to the bottom.
        foreach (FarPoint.Win.Spread.Column oColumn in sprdCalculate_Sheet1.Columns)
            sprdCalculate_Sheet1.Cells[oRow.Index, oColumn.Index].VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Bottom;
      }
    }
        #endregion


   }
}
