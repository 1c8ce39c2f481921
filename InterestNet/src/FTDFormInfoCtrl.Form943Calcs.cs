/*
 * Fills the sprdCalculate_Sheet1 grid with the calculation rows of a Form 943 style return, laid
 * out according to _formYear and using amounts from the first record of _dtDetail. Load943Calcs
 * moves one row index forward and writes each row the same way: a line number in column 0, a
 * description merged across columns 1 to 3, a printed line label in column 4 and an amount in
 * column 5. Three chains of year branches run in order. The first sets the social security rate,
 * the second builds the Medicare and total-tax rows, and the third adds the COBRA, overpayment and
 * voucher rows. Running double totals carry values from earlier rows into later sums. Derived
 * amounts are locked while entered amounts are not, and at the end the sheet is cut to the rows
 * written and every row gets the same height and vertical centering.
 */
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using System;
using System.Windows.Forms;
using UI = System.Windows.Forms;
namespace InterestNet
{
  public partial class FTDFormInfoCtrl : UserControl
  {
    ///////////////////////////////////////////////////////////
    /// Function Group: 943 Calculation
    ///////////////////////////////////////////////////////////
    #region 943
    private void Load943Calcs()
    {
      // One cell type is shared by the head-count cells (qualified employees, COBRA individuals).
      // It takes whole numbers only, shows no thousands separator, shows negatives in red and is
      // limited to plus or minus 99999999999. Whichever year branch runs assigns this same
      // instance to each of its count cells.
      NumberCellType numberType = new NumberCellType();
      numberType.NegativeRed = true;
      numberType.NegativeFormat = default(FarPoint.Win.Spread.CellType.NegativeFormat);
      numberType.MaximumValue = 99999999999;
      numberType.MinimumValue = -99999999999;
      numberType.DecimalPlaces = 0;
      numberType.ShowSeparator = false;
      double dblTaxWagesTot = 0;
      double dblSubEmploymentW = 0;
      double dblSubMedicare = 0;
      double dblMedWagesTips = 0;
      double dblMedTaxes = 0;
      double dblFedWithheld = 0;
      double dblTaxBeforeAdj = 0;
      double dblTaxAdj = 0;
      double dblNetTax = 0;
      double dblEICPayments = 0;
      double dblTotalTaxes = 0;
      // Index of the row being written. Each new row is reached with ++i, so after any branch i is
      // the index of the last row filled, which the final Rows.Count step relies on.
      int i = 0;

      this.sprdCalculate_Sheet1.Cells[i, 0].Value = 2;
      this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Total wages subject to social security tax (see instructions)";
      this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
      this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
      // Column 4 holds the line label as text so it can carry suffixes such as 7a or 13b, while
      // column 0 holds the line number that merged groups share.
      this.sprdCalculate_Sheet1.Cells[i, 4].Value = "2";
      this.sprdCalculate_Sheet1.Cells[i, 5].Value = _dtDetail[0].TaxableWages;
      dblTaxWagesTot = _dtDetail[0].TaxableWages;
      // Merges columns 1 through 3 of this row (one row tall, three columns wide) so the
      // description reads as one cell; every numbered row repeats this call.
      this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
      ////////////////////////////////////////////////////////////////////////
      if (_formYear <= 2010)
      {
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 3;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Social security taxes (multiply line 2 by 12.4% (.124)";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "3";
        // The product goes to DataUtil.RoundDouble with 2 places, and the result stays in
        // dblSubEmploymentW for the later totals.
        dblSubEmploymentW = DataUtil.RoundDouble(dblTaxWagesTot * 0.124, 2);
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = dblSubEmploymentW;
        // A computed line is locked so that only the entered inputs are left open for editing.
        this.sprdCalculate_Sheet1.Cells[i, 5].Locked = true;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
      }
      else if (DataUtil.Between(_formYear, 2011, 2012))
      {
        // When DataUtil.Between accepts 2011 to 2012 the layout is the same but the rate is 10.4%,
        // so 50000 of wages gives 5200.
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 3;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Social security taxes (multiply line 2 by 10.4% (.104)";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "3";
        dblSubEmploymentW = DataUtil.RoundDouble(dblTaxWagesTot * 0.104, 2);
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = dblSubEmploymentW;
        this.sprdCalculate_Sheet1.Cells[i, 5].Locked = true;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
      }
      else
      {
        // Any year not caught by the two tests above falls here and uses 12.4%, the same as
        // through 2010.
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 3;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Social security taxes (multiply line 2 by 12.4% (.124)";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "3";
        dblSubEmploymentW = DataUtil.RoundDouble(dblTaxWagesTot * 0.124, 2);
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = dblSubEmploymentW;
        this.sprdCalculate_Sheet1.Cells[i, 5].Locked = true;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
      }

      ////////////////////////////////////////////////////////////////////////
      this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 4;
      this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Total wages subject to Medicare tax (see instructions)";
      this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
      this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
      this.sprdCalculate_Sheet1.Cells[i, 4].Value = "4";
      dblMedWagesTips = _dtDetail[0].MedWages;
      this.sprdCalculate_Sheet1.Cells[i, 5].Value = dblMedWagesTips;
      this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
      ////////////////////////////////////////////////////////////////////////
      this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 5;
      this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Medicare taxes (multiply line 4 by 2.9% (.029))";
      this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
      this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
      this.sprdCalculate_Sheet1.Cells[i, 4].Value = "5";
      dblSubMedicare = DataUtil.RoundDouble(dblMedWagesTips * 0.029, 2);
      this.sprdCalculate_Sheet1.Cells[i, 5].Value = dblSubMedicare;
      this.sprdCalculate_Sheet1.Cells[i, 5].Locked = true;
      this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);

      if (_formYear >= 2013)
      {
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 6;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Total wages subject to Addition Medicare tax withholding";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "6";
        dblMedWagesTips = _dtDetail[0].TxblWagTipAddMed;
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = dblMedWagesTips;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
        ////////////////////////////////////////////////////////////////////////
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 7;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Additional Medicare taxes withholding (multiply line 5 by 0.9% (.009))";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "7";
        dblMedTaxes = DataUtil.RoundDouble(dblMedWagesTips * 0.009, 2);
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = dblMedTaxes;
        this.sprdCalculate_Sheet1.Cells[i, 5].Locked = true;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
        ////////////////////////////////////////////////////////////////////////
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 8;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "'Federal income tax withheld (see instructions)";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "8";
        dblFedWithheld = _dtDetail[0].TaxWithheld;
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = dblFedWithheld;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
      }
      else
      {
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 6;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "'Federal income tax withheld (see instructions)";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "6";
        dblMedWagesTips = _dtDetail[0].TaxWithheld;
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = dblMedWagesTips;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
      }

      // The second chain builds the total-tax rows. Its branches follow the same year split as
      // above, and 2010 adds the exemption rows 7a to 7d.
      if (_formYear <= 2009)
      {
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 7;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Total taxes before adjustments (add lines 3, 5, and 6)";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "7";
        dblMedTaxes = dblSubEmploymentW + dblSubMedicare + dblMedWagesTips;
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = dblMedTaxes;
        this.sprdCalculate_Sheet1.Cells[i, 5].Locked = true;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
        ////////////////////////////////////////////////////////////////////////
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 8;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Adjustment to taxes (see instructions)";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "8";
        dblFedWithheld = _dtDetail[0].AdjOther;
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = dblFedWithheld;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
        ////////////////////////////////////////////////////////////////////////
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 9;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Total taxes (line 7 as adjusted by line 8)";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "9";
        dblTaxBeforeAdj = dblMedTaxes + dblFedWithheld;
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = dblTaxBeforeAdj;
        this.sprdCalculate_Sheet1.Cells[i, 5].Locked = true;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
        ////////////////////////////////////////////////////////////////////////
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 10;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Advanced earned income credit (EIC) payments, if any (see instructions)";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "10";
        dblEICPayments = _dtDetail[0].EICPayments;
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = dblEICPayments;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
        ////////////////////////////////////////////////////////////////////////
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 11;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Net taxes (subtract line 10 from line 9)";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "11";
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = dblTaxBeforeAdj - dblEICPayments;
        this.sprdCalculate_Sheet1.Cells[i, 5].Locked = true;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
      }
      else if (_formYear == 2010)
      {
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = "7";
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Number of Qualified employees paid wages after March 31, 2010";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "7a";
        // The count of qualified employees uses the shared whole-number cell type and is
        // explicitly unlocked.
        this.sprdCalculate_Sheet1.Cells[i, 5].CellType = numberType;
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = _dtDetail[0].EmpPExNo;
        this.sprdCalculate_Sheet1.Cells[i, 5].Locked = false;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = "7";
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Exempt wages paid to qualified employees after March 31, 2010";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "7b";
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = _dtDetail[0].ExWagesPd;
        this.sprdCalculate_Sheet1.Cells[i, 5].Locked = false;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
        // Merges column 0 from the 7a row down three rows, covering 7a, 7b and the 7c row written
        // next, so the "7" shows once.
        this.sprdCalculate_Sheet1.AddSpanCell(i - 1, 0, 3, 1);
        ////////////////////////////////////////////////////////////////////////
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = "7";
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Social security tax exemption (multiply line 7b by 6.2% (.062))";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "7c";
        // 7c is 6.2% of the 7b exempt wages, rounded by Math.Round to 2 places (midpoint to even
        // by default), so 10000 gives 620. The same expression is computed again into dblMedTaxes
        // for use in 7d.
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = Math.Round((_dtDetail[0].ExWagesPd * 0.062), 2);
        dblMedTaxes = Math.Round((_dtDetail[0].ExWagesPd * 0.062), 2);
        this.sprdCalculate_Sheet1.Cells[i, 5].Locked = true;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
        ////////////////////////////////////////////////////////////////////////
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = "7";
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Total taxes before adjustments (line 3 + line 5 + line 6 - line 7c)";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "7d";
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = dblSubEmploymentW + dblSubMedicare + dblMedWagesTips - dblMedTaxes;
        this.sprdCalculate_Sheet1.Cells[i, 5].Locked = true;
        dblMedTaxes = (double)this.sprdCalculate_Sheet1.Cells[i, 5].Value;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
        ////////////////////////////////////////////////////////////////////////
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 8;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Adjustment to taxes (see instructions)";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "8";
        dblFedWithheld = _dtDetail[0].AdjOther;
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = dblFedWithheld;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
        ////////////////////////////////////////////////////////////////////////
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 9;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Total taxes (line 7d as adjusted by line 8)";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "9";
        dblTaxBeforeAdj = dblMedTaxes + dblFedWithheld;
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = dblTaxBeforeAdj;
        this.sprdCalculate_Sheet1.Cells[i, 5].Locked = true;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
        ////////////////////////////////////////////////////////////////////////
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 10;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Advanced earned income credit (EIC) payments, if any (see instructions)";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "10";
        dblEICPayments = _dtDetail[0].EICPayments;
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = dblEICPayments;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
        ////////////////////////////////////////////////////////////////////////
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 11;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Net taxes (subtract line 10 from line 9)";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "11";
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = dblTaxBeforeAdj - dblEICPayments;
        this.sprdCalculate_Sheet1.Cells[i, 5].Locked = true;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
      }
      else if (DataUtil.Between(_formYear, 2011, 2012))
      {
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = "7";
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Total taxes before adjustments (Add lines 3, 5 and 6)";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "7";
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = dblSubEmploymentW + dblSubMedicare + dblMedWagesTips;
        this.sprdCalculate_Sheet1.Cells[i, 5].Locked = true;
        dblMedTaxes = (double)this.sprdCalculate_Sheet1.Cells[i, 5].Value;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
        ////////////////////////////////////////////////////////////////////////
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 8;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Current year's adjustments. (see separate instructions)";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "8";
        // dblFedWithheld again carries the current year's adjustment rather than withholding.
        dblFedWithheld = _dtDetail[0].AdjOther;
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = dblFedWithheld;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
        ////////////////////////////////////////////////////////////////////////
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 9;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Total taxes (line 7 as adjusted by line 8)";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "9";
        dblTaxBeforeAdj = dblMedTaxes + dblFedWithheld;
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = dblTaxBeforeAdj;
        this.sprdCalculate_Sheet1.Cells[i, 5].Locked = true;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
      }
      else if (_formYear >= 2013)
      {
        // From 2013 the total before adjustments adds four amounts: social security, Medicare,
        // additional Medicare and withholding.
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 9;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Total taxes before adjustments (add lines 3, 5, 7, and 8)";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "9";
        // With the earlier examples, 6200 + 1450 + 2250 + 3000 = 12900. dblTotalTaxes feeds the
        // adjusted total below.
        dblTotalTaxes = dblSubEmploymentW + dblSubMedicare + dblMedTaxes + dblFedWithheld;
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = dblTotalTaxes;
        this.sprdCalculate_Sheet1.Cells[i, 5].Locked = true;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
        ////////////////////////////////////////////////////////////////////////
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 10;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Current year's Adjustments";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "10";
        // For these years the adjustment has its own variable, dblTaxAdj, because dblFedWithheld
        // still holds withholding.
        dblTaxAdj = _dtDetail[0].AdjOther;
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = dblTaxAdj;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
        ////////////////////////////////////////////////////////////////////////
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 9;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Total taxes (line 9 as adjusted by line 10)";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "9";
        // The adjusted total is the total before adjustments plus the adjustment, for example
        // 12900 + (-100) = 12800, kept in dblNetTax.
        dblNetTax = dblTotalTaxes + dblTaxAdj;
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = dblNetTax;
        this.sprdCalculate_Sheet1.Cells[i, 5].Locked = true;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
      }

      // The third chain adds closing rows that depend on the year. Each branch ends with the
      // overpayment checkbox and the payment voucher row.
      if (_formYear < 2009)
      {
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 14;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "If overpayment, apply to next return?";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "14";
        // A new checkbox cell type is created per branch. The box is checked only when
        // ApplyOverpay is exactly 1; any other value leaves it clear.
        CheckBoxCellType checkType = new CheckBoxCellType();
        this.sprdCalculate_Sheet1.Cells[i, 5].CellType = checkType;
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = (_dtDetail[0].ApplyOverpay == 1);
        // Right alignment places the checkbox in the same position as the amounts in the rows
        // above.
        this.sprdCalculate_Sheet1.Cells[i, 5].HorizontalAlignment = CellHorizontalAlignment.Right;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);

        // The voucher row has no line number. Its label sits in column 0, left aligned, and is
        // merged across columns 0 to 4 so that only the amount in column 5 stands apart.
        this.sprdCalculate_Sheet1.Cells[++i, 0].HorizontalAlignment = CellHorizontalAlignment.Left;
        this.sprdCalculate_Sheet1.Cells[i, 0].Value = "Payment Voucher Amount";
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "";
        // The voucher amount is copied unchanged from the detail record and is not locked here.
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = _dtDetail[0].VoucherAMT;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 0, 1, 5);
      }
      else if (_formYear == 2009)
      {
        ////////////////////////////////////////////////////////////////////////
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 13;
        // 2009 adds the COBRA rows 13a and 13b before the overpayment row.
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "COBRA premium assistance payments (see instructions)";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "13a";
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = _dtDetail[0].CobraPd;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
        ////////////////////////////////////////////////////////////////////////
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 13;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Number of individuals provided COBRA premium assistance reported on line 13a";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "13b";
        this.sprdCalculate_Sheet1.Cells[i, 5].CellType = numberType;
        // The count is converted to a string and stored in a cell that uses the whole-number cell
        // type, which controls how it is shown and edited.
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = _dtDetail[0].CobraNo.ToString();
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
        // Merges column 0 over the 13a and 13b rows so their shared line number shows once.
        this.sprdCalculate_Sheet1.AddSpanCell(i - 1, 0, 2, 1);
        ////////////////////////////////////////////////////////////////////////
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 16;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "If overpayment, apply to next return?";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "14";
        // The same overpayment rule applies: the box is checked only when ApplyOverpay equals 1.
        CheckBoxCellType checkType = new CheckBoxCellType();
        this.sprdCalculate_Sheet1.Cells[i, 5].CellType = checkType;
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = (_dtDetail[0].ApplyOverpay == 1);
        this.sprdCalculate_Sheet1.Cells[i, 5].HorizontalAlignment = CellHorizontalAlignment.Right;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);

        this.sprdCalculate_Sheet1.Cells[++i, 0].HorizontalAlignment = CellHorizontalAlignment.Left;
        this.sprdCalculate_Sheet1.Cells[i, 0].Value = "Payment Voucher Amount";
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = _dtDetail[0].VoucherAMT;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 0, 1, 5);
      }
      else if (_formYear == 2010)
      {
        ////////////////////////////////////////////////////////////////////////
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 13;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "COBRA premium assistance payments (see instructions)";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "13a";
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = _dtDetail[0].CobraPd;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
        ////////////////////////////////////////////////////////////////////////
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 13;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Number of individuals provided COBRA premium assistance";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "13b";
        this.sprdCalculate_Sheet1.Cells[i, 5].CellType = numberType;
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = _dtDetail[0].CobraNo.ToString();
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
        // Merges column 0 from 13a across five rows, covering 13a through 13e, even though three
        // of those rows are written after this call.
        this.sprdCalculate_Sheet1.AddSpanCell(i - 1, 0, 5, 1);
        ////////////////////////////////////////////////////////////////////////
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 13;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Number of qualified employees paid exempt wages March 19-31";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "13c";
        this.sprdCalculate_Sheet1.Cells[i, 5].CellType = numberType;
        // This count is also stored as text in a cell with the whole-number cell type, like the
        // COBRA count above.
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = _dtDetail[0].QQEmpPExNo.ToString();
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
        ////////////////////////////////////////////////////////////////////////
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 13;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Exempt wages paid to qualified employees March 19-31";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "13d";
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = _dtDetail[0].QQExWagesPd;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
        ////////////////////////////////////////////////////////////////////////
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 13;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Social security tax exemption (multiply line 13d by 6.2% (.062)";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "13e";
        // 13e is 6.2% of the 13d wages, rounded by Math.Round to 2 places, so 5000 gives 310. It
        // is shown and locked but not added into any total in this method.
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = Math.Round((_dtDetail[0].QQExWagesPd * 0.062), 2);
        this.sprdCalculate_Sheet1.Cells[i, 5].Locked = true;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
        ////////////////////////////////////////////////////////////////////////
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 16;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "If overpayment, apply to next return?";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "14";
        CheckBoxCellType checkType = new CheckBoxCellType();
        this.sprdCalculate_Sheet1.Cells[i, 5].CellType = checkType;
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = (_dtDetail[0].ApplyOverpay == 1);
        this.sprdCalculate_Sheet1.Cells[i, 5].HorizontalAlignment = CellHorizontalAlignment.Right;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);

        // The voucher row has the same layout as in the other branches, with the label merged
        // across columns 0 to 4.
        this.sprdCalculate_Sheet1.Cells[++i, 0].HorizontalAlignment = CellHorizontalAlignment.Left;
        this.sprdCalculate_Sheet1.Cells[i, 0].Value = "Payment Voucher Amount";
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = _dtDetail[0].VoucherAMT;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 0, 1, 5);
      }
      else if (DataUtil.Between(_formYear, 2011, 2012))
      {
        ////////////////////////////////////////////////////////////////////////
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 11;
        // 2011 and 2012 label the COBRA rows 11a and 11b, followed directly by the overpayment and
        // voucher rows.
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "COBRA premium assistance payments (see instructions)";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "11a";
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = _dtDetail[0].CobraPd;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
        ////////////////////////////////////////////////////////////////////////
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 11;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Number of individuals provided COBRA premium assistance";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "11b";
        this.sprdCalculate_Sheet1.Cells[i, 5].CellType = numberType;
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = _dtDetail[0].CobraNo.ToString();
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
        // Merges column 0 over the 11a and 11b rows.
        this.sprdCalculate_Sheet1.AddSpanCell(i - 1, 0, 2, 1);
        ////////////////////////////////////////////////////////////////////////
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 14;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "If overpayment, apply to next return?";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "14";
        CheckBoxCellType checkType = new CheckBoxCellType();
        this.sprdCalculate_Sheet1.Cells[i, 5].CellType = checkType;
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = (_dtDetail[0].ApplyOverpay == 1);
        this.sprdCalculate_Sheet1.Cells[i, 5].HorizontalAlignment = CellHorizontalAlignment.Right;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);

        // The voucher amount is copied from the detail record, unchanged.
        this.sprdCalculate_Sheet1.Cells[++i, 0].HorizontalAlignment = CellHorizontalAlignment.Left;
        this.sprdCalculate_Sheet1.Cells[i, 0].Value = "Payment Voucher Amount";
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = _dtDetail[0].VoucherAMT;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 0, 1, 5);
      }
      else if (_formYear >= 2013)
      {
        ////////////////////////////////////////////////////////////////////////
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 13;
        // From 2013 the COBRA rows are labelled 13a and 13b again, followed by the overpayment and
        // voucher rows.
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "COBRA premium assistance payments (see instructions)";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "13a";
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = _dtDetail[0].CobraPd;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
        ////////////////////////////////////////////////////////////////////////
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 13;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "Number of individuals provided COBRA premium assistance reported on line 13a";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "13b";
        this.sprdCalculate_Sheet1.Cells[i, 5].CellType = numberType;
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = _dtDetail[0].CobraNo.ToString();
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);
        // Merges column 0 over the 13a and 13b rows so the line number shows once.
        this.sprdCalculate_Sheet1.AddSpanCell(i - 1, 0, 2, 1);

        ////////////////////////////////////////////////////////////////////////
        this.sprdCalculate_Sheet1.Cells[++i, 0].Value = 16;
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "If overpayment, apply to next return?";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "14";
        CheckBoxCellType checkType = new CheckBoxCellType();
        this.sprdCalculate_Sheet1.Cells[i, 5].CellType = checkType;
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = (_dtDetail[0].ApplyOverpay == 1);
        this.sprdCalculate_Sheet1.Cells[i, 5].HorizontalAlignment = CellHorizontalAlignment.Right;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 1, 1, 3);

        // This is the last row written by any branch, so its index becomes the basis of the row
        // count that follows.
        this.sprdCalculate_Sheet1.Cells[++i, 0].HorizontalAlignment = CellHorizontalAlignment.Left;
        this.sprdCalculate_Sheet1.Cells[i, 0].Value = "Payment Voucher Amount";
        this.sprdCalculate_Sheet1.Cells[i, 1].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 2].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 3].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 4].Value = "";
        this.sprdCalculate_Sheet1.Cells[i, 5].Value = _dtDetail[0].VoucherAMT;
        this.sprdCalculate_Sheet1.AddSpanCell(i, 0, 1, 5);
      }

      // resize to last row
      this.sprdCalculate_Sheet1.Rows.Count = i + 1;
      // align cells and set row height
      foreach (FarPoint.Win.Spread.Row row in this.sprdCalculate_Sheet1.Rows)
      {
        // Runs after Rows.Count is set to i + 1, so any rows past the last one written are gone.
        // It visits every remaining row and every column and centers each cell vertically.
        foreach (FarPoint.Win.Spread.Column col in this.sprdCalculate_Sheet1.Columns)
        {
          this.sprdCalculate_Sheet1.Cells[row.Index, col.Index].VerticalAlignment = CellVerticalAlignment.Center;
        }
        // Every row takes the current height of the col350h20sizer control, cast to float for the
        // row height.
        row.Height = (float)this.col350h20sizer.Height;
      }
    }
    #endregion
  }
}
