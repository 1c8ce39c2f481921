using System;
using System.Drawing;
using System.Data.SqlClient;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread;
namespace InterestNet
{
	public sealed partial class ScheduleASpreadProcessing
	{
        #region  FUNCTIONS - MAIN SPREADSHEET 2002

        /////////////////////////////FOR INDIVIDUAL/NON-PRO/////////////////////
        private void LoadGrid2002Ind()
        {
            // These four hold numbers looked up in _flexData. Each one is used only to build label
            // text in column 1 and never becomes a cell value.
            double line6;
            double line25;
            double line10;
            double line7;
            // The name suffixes do not give the decimal places; the DecimalPlaces settings below
            // do: 01ADec 0, 02ADec 1, 02 2, 03Dec 3, 03ADec 4, 04Dec 5. As the decimals grow the
            // allowed range shrinks, so the total digit count stays about the same.
            NumberCellType numCellType02;
            NumberCellType numCellType04Dec;
            NumberCellType numCellType03ADec;
            NumberCellType numCellType03Dec;
            NumberCellType numCellType02ADec;
            NumberCellType numCellType01ADec;
            TextCellType txtCellTextAlignRightBold;

            numCellType01ADec = new NumberCellType();
            numCellType01ADec.DecimalPlaces = 0;
            numCellType01ADec.LeadingZero = 0;
            numCellType01ADec.MaximumValue = 999999999999.0D;
            numCellType01ADec.MinimumValue = -999999999999.0D;
            numCellType01ADec.NegativeFormat = 0;
            numCellType01ADec.NegativeRed = true;
            numCellType01ADec.ShowSeparator = true;
            numCellType02ADec = new NumberCellType();
            numCellType02ADec.DecimalPlaces = 1;
            numCellType02ADec.LeadingZero = 0;
            numCellType02ADec.MaximumValue = 999999999999.9D;
            numCellType02ADec.MinimumValue = -999999999999.9D;
            numCellType02ADec.NegativeFormat = 0;
            numCellType02ADec.NegativeRed = true;
            numCellType02ADec.ShowSeparator = true;
            numCellType02 = new NumberCellType();
            numCellType02.DecimalPlaces = 2;
            numCellType02.LeadingZero = 0;
            numCellType02.ShowSeparator = true;
            numCellType02.MaximumValue = 99999999999.99D;
            numCellType02.MinimumValue = -99999999999.99D;
            numCellType02.NegativeFormat = 0;
            numCellType02.NegativeRed = true;
            numCellType02.ShowSeparator = true;
            numCellType03Dec = new NumberCellType();
            numCellType03Dec.DecimalPlaces = 3;
            numCellType03Dec.LeadingZero = 0;
            numCellType03Dec.MaximumValue = 99999999999.999D;
            numCellType03Dec.MinimumValue = -99999999999.999D;
            numCellType03Dec.NegativeFormat = 0;
            numCellType03Dec.NegativeRed = true;
            numCellType03ADec = new NumberCellType();
            numCellType03ADec.DecimalPlaces = 4;
            numCellType03ADec.LeadingZero = 0;
            numCellType03ADec.MaximumValue = 9999999999.9999D;
            numCellType03ADec.MinimumValue = -9999999999.9999D;
            numCellType03ADec.NegativeFormat = 0;
            numCellType03ADec.NegativeRed = true;
            numCellType04Dec = new NumberCellType();
            numCellType04Dec.DecimalPlaces = 5;
            numCellType04Dec.LeadingZero = 0;
            numCellType04Dec.MaximumValue = 999999999.99999D;
            numCellType04Dec.MinimumValue = -999999999.99999D;
            numCellType04Dec.NegativeFormat = 0;
            numCellType04Dec.NegativeRed = true;
            // Only WordWrap is set on this text type. It is given to the long column-1 labels,
            // whose rows are made two or three times taller so the wrapped text fits. The line-18
            // percentage cells also use it.
            txtCellTextAlignRightBold = new TextCellType();
            txtCellTextAlignRightBold.WordWrap = true;
            // Multipliers for _gridRowHeight: step gives a two-line row and step2 a three-line
            // row. For example, with _gridRowHeight of 20, step gives 40 and step2 gives 60.
            int step = 2;
            int step2 = 3;
            // Zero-based sheet row. Each block below sets it before writing, so that part-1 line N
            // lands on row N-1 and part-2 line N lands on row N-26.
            int row = 0;
            // The last two digits of the form year, used in the header dates. For 2005 this is
            // "05". Substring(2, 2) needs the year string to have at least four characters.
            string txtCalendarYear = _formYear.ToString().Substring(2, 2);
            // Header row 0 gets the descriptive heading over column 1. Columns 3–6 get the period
            // headings (a)–(d), which are the same four period columns every data row below fills.
            _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[row, 1].Value = GridHeaderObj.ToString();
            // For estates and trusts each period ends on the last day of a month, found with
            // DateTime.DaysInMonth using the two-digit string parsed as the year. For 2005, "05"
            // becomes 5, which gives 28, 30, 31 and 30 days for months 2, 4, 7 and 11, so column 3
            // reads "(a)\n1/1/05-2/28/05".
            if (drMod.TaxType == OptionType.ESTATES_OR_TRUSTS)
            {
                _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[row, 3].Value = "(a)\n1/1/" + txtCalendarYear + "-2/" + DateTime.DaysInMonth(int.Parse(txtCalendarYear), 2) + "/" + txtCalendarYear;
                _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[row, 4].Value = "(b)\n1/1/" + txtCalendarYear + "-4/" + DateTime.DaysInMonth(int.Parse(txtCalendarYear), 4) + "/" + txtCalendarYear;
                _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[row, 5].Value = "(c)\n1/1/" + txtCalendarYear + "-7/" + DateTime.DaysInMonth(int.Parse(txtCalendarYear), 7) + "/" + txtCalendarYear;
                _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[row, 6].Value = "(d)\n1/1/" + txtCalendarYear + "-11/" + DateTime.DaysInMonth(int.Parse(txtCalendarYear), 11) + "/" + txtCalendarYear;
            }
            else
            {
                // All other filers get fixed period ends of 3/31, 5/31, 8/31 and 12/31. For 2005,
                // column 6 reads "(d)\n1/1/05-12/31/05", and the "\n" puts the date range under
                // the letter.
                _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[row, 3].Value = "(a)\n1/1/" + txtCalendarYear + "-3/31/" + txtCalendarYear;
                _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[row, 4].Value = "(b)\n1/1/" + txtCalendarYear + "-5/31/" + txtCalendarYear;
                _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[row, 5].Value = "(c)\n1/1/" + txtCalendarYear + "-8/31/" + txtCalendarYear;
                _scheduleA.sprdSchA_Sheet1.ColumnHeader.Cells[row, 6].Value = "(d)\n1/1/" + txtCalendarYear + "-12/31/" + txtCalendarYear;
            }
            // Baseline pass over every row of the sheet. Later steps only raise some row heights
            // and tint some cells, so any row or value cell that is not changed below keeps the
            // normal height and a white background.
            for (int iRow = 0; iRow < _scheduleA.sprdSchA_Sheet1.RowCount; iRow++)
            {
                _scheduleA.sprdSchA_Sheet1.Rows[iRow].Height = _gridRowHeight;
                // The loop starts at column 3, so the label columns 0–2 keep their colours and
                // only the four value columns are reset to white.
                for (int iCol = 3; iCol < _scheduleA.sprdSchA_Sheet1.ColumnCount; iCol++)
                    _scheduleA.sprdSchA_Sheet1.Cells[iRow, iCol].BackColor = Color.FromArgb(255, 255, 255);
            }

            // *******************        CALCULATE EACH ROW        *****************
            // row 1 : Adjusted Gross Income
            if (_partNo == 1)
            {
                //Row 1 : Adjusted Gross Income
                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "1";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Enter adjusted gross income for each period (see instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "1";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = _schAInd.TaxIncP1;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = _schAInd.TaxIncP2;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = _schAInd.TaxIncP3;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = _schAInd.TaxIncP4;

                // row 2 : Annualization Amounts
                row = 1;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "2";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Annualization amounts (Estates and trusts, see instructions)";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "2";


                // Cell types are set before the values so that the values show in the chosen
                // format. When EstateTrust is 0, columns 3–6 show 0, 1, 1 and 0 decimals;
                // otherwise they show 0, 0, 5 and 5.
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].CellType = numCellType01ADec;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].CellType = _schAInd.EstateTrust == 0 ? numCellType02ADec : numCellType01ADec;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].CellType = _schAInd.EstateTrust == 0 ? numCellType02ADec : numCellType04Dec;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].CellType = _schAInd.EstateTrust == 0 ? numCellType01ADec : numCellType04Dec;
                // The factors are centred rather than right-aligned like the money rows.
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].HorizontalAlignment = CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].HorizontalAlignment = CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].HorizontalAlignment = CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].HorizontalAlignment = CellHorizontalAlignment.Center;
                // FindByLineNum is called once per cell with the same key, and ValueOne..ValueFour
                // map in order to columns 3–6. Renaming a key means changing all four calls.
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = _schASpreadLines.FindByLineNum("line2").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = _schASpreadLines.FindByLineNum("line2").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = _schASpreadLines.FindByLineNum("line2").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = _schASpreadLines.FindByLineNum("line2").ValueFour;

                // This tint-and-lock loop appears after most rows whose values come from
                // _schASpreadLines or are computed here. Rows filled from _schAInd keep the white,
                // unlocked baseline from the reset pass, so users can tell input cells from result
                // cells.
                for (int col = 3; col < 7; col++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].Locked = true;
                }

                // Row 3 : Annualized Taxable Income
                row = 2;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "3";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Annualized taxable income.  Multiply line 1 by line 2.";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "3";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = _schASpreadLines.FindByLineNum("line3").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = _schASpreadLines.FindByLineNum("line3").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = _schASpreadLines.FindByLineNum("line3").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = _schASpreadLines.FindByLineNum("line3").ValueFour;
                for (int col = 3; col < 7; col++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].Locked = true;
                }

                //Row 4 : Itemized Deductions for period shown in each column.
                row = 3;
                // Double height so the wrapped line-4 instruction fits.
                _scheduleA.sprdSchA_Sheet1.Rows[row].Height = (float)(_gridRowHeight * step);
                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "4";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].CellType = txtCellTextAlignRightBold;
                // The instruction wording changes after 2007; the values written are the same
                // either way.
                if (_formYear <= 2007 )
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Enter your itemized deductions for the period shown in each column.  If you do not itemize, enter -0- and skip to line 7.";
                }
                else
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Enter your itemized deductions for the period shown in each column.  All others enter -0- and skip to line 7.";
                }

                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "4";
                // Itemized deductions come from _schAInd.DedP1..P4 and stay editable.
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = _schAInd.DedP1;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = _schAInd.DedP2;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = _schAInd.DedP3;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = _schAInd.DedP4;


                // row 5 : Annualization Amounts
                row = 4;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "5";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Annualization amounts (Estates and trusts, see instructions)";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "5";

                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].CellType = numCellType01ADec;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].CellType = _schAInd.EstateTrust == 0 ? numCellType02ADec : numCellType01ADec;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].CellType = _schAInd.EstateTrust == 0 ? numCellType02ADec : numCellType04Dec;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].CellType = _schAInd.EstateTrust == 0 ? numCellType01ADec : numCellType04Dec;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].HorizontalAlignment = CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].HorizontalAlignment = CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].HorizontalAlignment = CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].HorizontalAlignment = CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = _schASpreadLines.FindByLineNum("line5").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = _schASpreadLines.FindByLineNum("line5").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = _schASpreadLines.FindByLineNum("line5").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = _schASpreadLines.FindByLineNum("line5").ValueFour;

                for (int col = 3; col < 7; col++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].Locked = true;
                }

                //Row 6 : Multiplied amount
                row = 5;
                // The dollar threshold for the line-6 label is looked up in _flexData under (year,
                // 6, 1) for years before 2010 or from 2013 through 2017. 2010–2012 and 2018 onward
                // use 0. For example, 2015 triggers the lookup and 2011 gets 0.0.
                if (_formYear < 2010 || (_formYear >= 2013 && _formYear < 2018))
                {
                    line6 = _flexData.FindByYearlinecount(_formYear, 6, 1).value;
                }
                else
                {
                    line6 = 0.0D;
                }

                // The taller row and the longer label use a wider condition than the lookup above:
                // any year from 2013 on, including 2018 onward, gets them.
                if (_formYear < 2010 || _formYear >= 2013)
                {
                    _scheduleA.sprdSchA_Sheet1.Rows[row].Height = (float)(_gridRowHeight * step);
                }

                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "6";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].CellType = txtCellTextAlignRightBold;
                if (_formYear < 2010 || _formYear >= 2013)
                {
                    // line6 is formatted with "#,#", so a threshold of 150000 appears as
                    // "$150,000" using the current culture's group separator.
                    _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Multiply line 4 by line 5 (see instructions if line 3 is more than $" + line6.ToString("#,#") + ")";
                }
                else
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Multiply line 4 by line 5.";
                }

                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "6";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = _schASpreadLines.FindByLineNum("line6").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = _schASpreadLines.FindByLineNum("line6").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = _schASpreadLines.FindByLineNum("line6").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = _schASpreadLines.FindByLineNum("line6").ValueFour;

                // Row 7 : Standard Deduction Amounts
                row = 6;
                line7 = _flexData.FindByYearlinecount(_formYear, 7, 1).value;
                double line7B = _flexData.FindByYearlinecount(_formYear, 7, 2).value;
                _scheduleA.sprdSchA_Sheet1.Rows[row].Height = (float)(_gridRowHeight * step);
                // Row 7
                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "7";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].CellType = txtCellTextAlignRightBold;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Enter the full amount of your standard deduction from Form 1040, line " + line7.ToString("#,#") + ", or Form 1040A, line " + line7B.ToString("#,#");
                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "7";
                // Standard-deduction cells get the two-decimal type and hold
                // _schAInd.StanDedP1..P4, which remain editable.
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].CellType = numCellType02;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].CellType = numCellType02;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].CellType = numCellType02;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].CellType = numCellType02;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = _schAInd.StanDedP1;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = _schAInd.StanDedP2;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = _schAInd.StanDedP3;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = _schAInd.StanDedP4;


                //Row 8 : Enter the larger of line 6 or line 7.
                row = 7;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "8";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Enter the larger of line 6 or line 7.";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "8";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = System.Math.Max(_schASpreadLines.FindByLineNum("line6").ValueOne, _schAInd.StanDedP1);
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = System.Math.Max(_schASpreadLines.FindByLineNum("line6").ValueTwo, _schAInd.StanDedP2);
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = System.Math.Max(_schASpreadLines.FindByLineNum("line6").ValueThree, _schAInd.StanDedP3);
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = System.Math.Max(_schASpreadLines.FindByLineNum("line6").ValueFour, _schAInd.StanDedP4);
                for (int col = 3; col < 7; col++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].Locked = true;
                }

                // Row 9 : Subtract Line 8 from Line 3
                row = 8;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "9";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Subtract line 8 from line 3.";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "9";
                // row - 1 is row 7, the line-8 cell written just above. The (double) cast unboxes
                // that cell's value, so it must already be set and stored as a double. For
                // example, 40,000 − 8,000 = 32,000.
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = _schASpreadLines.FindByLineNum("line3").ValueOne - (double)_scheduleA.sprdSchA_Sheet1.Cells[row - 1, 3].Value;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = _schASpreadLines.FindByLineNum("line3").ValueTwo - (double)_scheduleA.sprdSchA_Sheet1.Cells[row - 1, 4].Value;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = _schASpreadLines.FindByLineNum("line3").ValueThree - (double)_scheduleA.sprdSchA_Sheet1.Cells[row - 1, 5].Value;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = _schASpreadLines.FindByLineNum("line3").ValueFour - (double)_scheduleA.sprdSchA_Sheet1.Cells[row - 1, 6].Value;
                for (int col = 3; col < 7; col++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].Locked = true;
                }

                // Row 10 : Multiplying amount
                row = 9;
                // The amount per exemption comes from _flexData (year, 10, 1) and appears in the
                // label as a dollar figure formatted with "#,#".
                line10 = _flexData.FindByYearlinecount(_formYear, 10, 1).value;
                // Years before 2010 or from 2013 on add a second threshold, (year, 10, 2), to the
                // label. Both branches double the row height and wrap the text, so only the
                // wording differs.
                if (_formYear < 2010 || _formYear >= 2013)
                {
                    double line10B = _flexData.FindByYearlinecount(_formYear, 10, 2).value;
                    _scheduleA.sprdSchA_Sheet1.Rows[row].Height = (float)(_gridRowHeight * step);
                    _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "10";
                    _scheduleA.sprdSchA_Sheet1.Cells[row, 1].CellType = txtCellTextAlignRightBold;
                    _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Muliply  $" + line10.ToString("#,#") + " by the total number of exemptions claimed (see instructions if line 3 is more than $" + line10B.ToString("#,#") + ".";
                }
                else
                {
                    _scheduleA.sprdSchA_Sheet1.Rows[row].Height = (float)(_gridRowHeight * step);
                    _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "10";
                    _scheduleA.sprdSchA_Sheet1.Cells[row, 1].CellType = txtCellTextAlignRightBold;
                    _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Muliply  $" + line10.ToString("#,#") + " by the total number of exemptions claimed";
                }

                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "10";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = _schASpreadLines.FindByLineNum("line10").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = _schASpreadLines.FindByLineNum("line10").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = _schASpreadLines.FindByLineNum("line10").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = _schASpreadLines.FindByLineNum("line10").ValueFour;

                // Row 11 : Subtraction
                row = 10;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "11";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Subtract line 10 from line 9.";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "11";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = (double)_scheduleA.sprdSchA_Sheet1.Cells[row - 2, 3].Value - _schASpreadLines.FindByLineNum("line10").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = (double)_scheduleA.sprdSchA_Sheet1.Cells[row - 2, 4].Value - _schASpreadLines.FindByLineNum("line10").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = (double)_scheduleA.sprdSchA_Sheet1.Cells[row - 2, 5].Value - _schASpreadLines.FindByLineNum("line10").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = (double)_scheduleA.sprdSchA_Sheet1.Cells[row - 2, 6].Value - _schASpreadLines.FindByLineNum("line10").ValueFour;

                for (int col = 3; col < 7; col++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].Locked = true;
                }

                //  Row 12 : Find Tax on the amount in row 11
                row = 11;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "12";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Figure your tax on the amount on line 11 (see instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "12";

                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = _schASpreadLines.FindByLineNum("line12").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = _schASpreadLines.FindByLineNum("line12").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = _schASpreadLines.FindByLineNum("line12").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = _schASpreadLines.FindByLineNum("line12").ValueFour;
                for (int col = 3; col < 7; col++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].Locked = true;
                }

                // Row 13 : Self-Employment Tax
                row = 12;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "13";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Self-employment tax from line 34 below (complete Part II).";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "13";

                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = _schASpreadLines.FindByLineNum("line13").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = _schASpreadLines.FindByLineNum("line13").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = _schASpreadLines.FindByLineNum("line13").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = _schASpreadLines.FindByLineNum("line13").ValueFour;
                for (int col = 3; col < 7; col++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].Locked = true;
                }

                // Row 14 : Other Taxes
                row = 13;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "14";
                // Before 2013 the label fits one row. From 2013 on the longer wording gets triple
                // height and wrapping.
                if (_formYear < 2013)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Enter other taxes for each payment period (see instructions).";
                }
                else
                {
                    _scheduleA.sprdSchA_Sheet1.Rows[row].Height = (float)(_gridRowHeight * step2);
                    _scheduleA.sprdSchA_Sheet1.Cells[row, 1].CellType = txtCellTextAlignRightBold;
                    _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Enter other taxes for each payment period including, if applicable, Additional Mdicare Tax and/or Net Investment Income Tax (see instructions).";
                }


                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "14";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = _schAInd.OthTaxP1;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = _schAInd.OthTaxP2;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = _schAInd.OthTaxP3;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = _schAInd.OthTaxP4;
                //  Row 15 : Total Tax
                row = 14;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "15";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Total tax.  Add lines 12, 13 and 14.";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "15";
                // Each period adds the "line12" value, the "line13" value and OthTaxP from
                // _schAInd, for example 3,100 + 400 + 0 = 3,500. Because the fields are read
                // rather than the row-14 cells, the total reflects _schAInd as it was at load
                // time.
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = _schASpreadLines.FindByLineNum("line12").ValueOne + _schASpreadLines.FindByLineNum("line13").ValueOne + _schAInd.OthTaxP1;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = _schASpreadLines.FindByLineNum("line12").ValueTwo + _schASpreadLines.FindByLineNum("line13").ValueTwo + _schAInd.OthTaxP2;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = _schASpreadLines.FindByLineNum("line12").ValueThree + _schASpreadLines.FindByLineNum("line13").ValueThree + _schAInd.OthTaxP3;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = _schASpreadLines.FindByLineNum("line12").ValueFour + _schASpreadLines.FindByLineNum("line13").ValueFour + _schAInd.OthTaxP4;
                for (int col = 3; col < 7; col++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].Locked = true;
                }

                // Row 16 : Credits
                row = 15;
                double colXX = _flexData.FindByYearlinecount(_formYear, 16, 1).value;
                double colYY = _flexData.FindByYearlinecount(_formYear, 16, 2).value;

                _scheduleA.sprdSchA_Sheet1.Rows[row].Height = (float)(_gridRowHeight * step);
                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "16";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].CellType = txtCellTextAlignRightBold;
                // Year 2001 uses fixed wording and ignores colXX and colYY.
                if (_formYear == 2001)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "For each period, enter the same type of credits as allowed on Form 2210, lines 2, 5, 6, and 7 (see instructions).";
                }
                else
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "For each period, enter the same type of credits as allowed on Form 2210, lines " + colXX.ToString() + " and " + colYY.ToString();
                }

                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "16";
                // Credits come from _schAInd.CredP1..P4 and stay editable.
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = _schAInd.CredP1;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = _schAInd.CredP2;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = _schAInd.CredP3;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = _schAInd.CredP4;

                // Row 17 : Credit subtraction
                row = 16;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "17";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Subtract line 16 from line 15.  If zero or less enter, -0-.";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "17";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = _schASpreadLines.FindByLineNum("line17").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = _schASpreadLines.FindByLineNum("line17").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = _schASpreadLines.FindByLineNum("line17").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = _schASpreadLines.FindByLineNum("line17").ValueFour;
                for (int col = 3; col < 7; col++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].Locked = true;
                }

                // Row 18 : Enter the Applicable Percentage
                row = 17;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "18";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Applicable percentage.";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "18";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].HorizontalAlignment = CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].HorizontalAlignment = CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].HorizontalAlignment = CellHorizontalAlignment.Center;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].HorizontalAlignment = CellHorizontalAlignment.Center;
                // Text cell types are used so that the "%" strings display exactly as written.
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].CellType = txtCellTextAlignRightBold;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].CellType = txtCellTextAlignRightBold;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].CellType = txtCellTextAlignRightBold;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].CellType = txtCellTextAlignRightBold;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = "22.5%";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = "45%";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = "67.5%";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = "90%";

                for (int col = 3; col < 7; col++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].Locked = true;
                }

                // Row 19 : Multiply row 17 by 18
                row = 18;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "19";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Multiply line 17 by line 18.";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "19";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = _schASpreadLines.FindByLineNum("line19").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = _schASpreadLines.FindByLineNum("line19").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = _schASpreadLines.FindByLineNum("line19").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = _schASpreadLines.FindByLineNum("line19").ValueFour;
                for (int col = 3; col < 7; col++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].Locked = true;
                }

                //  Row 20 : Amounts in Previous Colummns
                row = 19;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "20";
                if (_formYear < 2005)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Add the amounts in all previous columns of line 25.";
                }
                else
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Enter the total of the amounts in all previous columns of line 25.";
                }

                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "20";
                // Column 3 is set to an empty string because the first period has no previous
                // columns. Columns 4–6 get ValueTwo..ValueFour of "line20", and ValueOne is not
                // shown.
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = _schASpreadLines.FindByLineNum("line20").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = _schASpreadLines.FindByLineNum("line20").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = _schASpreadLines.FindByLineNum("line20").ValueFour;
                for (int col = 3; col < 7; col++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].Locked = true;
                }

                // Row 21 : Subtract Line 20 from Line 19
                row = 20;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "21";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Subtract line 20 from line 19.  If zero or less, enter -0-.";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "21";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = _schASpreadLines.FindByLineNum("line21").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = _schASpreadLines.FindByLineNum("line21").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = _schASpreadLines.FindByLineNum("line21").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = _schASpreadLines.FindByLineNum("line21").ValueFour;
                for (int col = 3; col < 7; col++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].Locked = true;
                }

                // Row 22 : Enter 25% on Page One Form 2210.
                row = 21;
                // The page-1 line reference comes from _flexData (year, 22, 1) and is inserted
                // with plain ToString().
                double line22 = _flexData.FindByYearlinecount(_formYear, 22, 1).value;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "22";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Enter 25% of line " + line22.ToString() + " on page 1 of Form 2210 in each column.";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "22";
                // The required installments come from _schAInd.ReqInstP1..P4 and stay editable.
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = _schAInd.ReqInstP1;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = _schAInd.ReqInstP2;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = _schAInd.ReqInstP3;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = _schAInd.ReqInstP4;

                // Row 23 : Subtraction
                row = 22;
                _scheduleA.sprdSchA_Sheet1.Rows[row].Height = (float)(_gridRowHeight * step);
                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "23";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].CellType = txtCellTextAlignRightBold;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Subtract line 25 of the previous column from line 24 of that column.";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "23";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = "";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = _schASpreadLines.FindByLineNum("line23").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = _schASpreadLines.FindByLineNum("line23").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = _schASpreadLines.FindByLineNum("line23").ValueFour;
                for (int col = 3; col < 7; col++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].Locked = true;
                }

                // Row 24 : Add row 22 and 23
                row = 23;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "24";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Add lines 22 and 23.";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "24";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = _schASpreadLines.FindByLineNum("line24").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = _schASpreadLines.FindByLineNum("line24").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = _schASpreadLines.FindByLineNum("line24").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = _schASpreadLines.FindByLineNum("line24").ValueFour;
                for (int col = 3; col < 7; col++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].Locked = true;
                }

                //  Row 25 : Enter the smaller of line 21 or 24 on Form 2210
                row = 24;
                _scheduleA.sprdSchA_Sheet1.Rows[row].Height = (float)(_gridRowHeight * step);
                line25 = _flexData.FindByYearlinecount(_formYear, 25, 1).value;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "25";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].CellType = txtCellTextAlignRightBold;
                // After 2009 the label adds ", Part IV " before the line reference; 2009 and
                // earlier read "on Form 2210, line " followed by the number.
                string optionalLineRef = _formYear > 2009 ? ", Part IV " : "";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Enter the smaller of line 21 or line 24 here and on Form 2210" + optionalLineRef + ", line " + line25.ToString() + ".";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "25";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = _schASpreadLines.FindByLineNum("line25").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = _schASpreadLines.FindByLineNum("line25").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = _schASpreadLines.FindByLineNum("line25").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = _schASpreadLines.FindByLineNum("line25").ValueFour;
                for (int col = 3; col < 7; col++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].Locked = true;
                }
            }
            else if (_partNo == 2)
            {
                // Row 26 : Net Earnings from Self-Employment
                row = 0;
                _scheduleA.sprdSchA_Sheet1.Rows[row].Height = (float)(_gridRowHeight * step);
                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "26";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].CellType = txtCellTextAlignRightBold;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Net earnings from self-employment for the period (see instructions).";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "26";
                // Net self-employment earnings come from _schAInd.SelfP1..P4 and stay editable.
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = _schAInd.SelfP1;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = _schAInd.SelfP2;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = _schAInd.SelfP3;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = _schAInd.SelfP4;

                // Row 27 : Prorated Social Security Limit
                row = 1;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "27";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Prorated social security tax limit.";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "27";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].CellType = numCellType02;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].CellType = numCellType02;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].CellType = numCellType02;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].CellType = numCellType02;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = _schASpreadLines.FindByLineNum("line27").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = _schASpreadLines.FindByLineNum("line27").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = _schASpreadLines.FindByLineNum("line27").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = _schASpreadLines.FindByLineNum("line27").ValueFour;
                for (int col = 3; col < 7; col++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].Locked = true;
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].HorizontalAlignment = CellHorizontalAlignment.Right;
                }

                //  Row 28 : Enter Actual Wages
                row = 2;
                // The row is triple height when _ind.LargeFont is set and double height otherwise,
                // because this label is the longest one in part 2.
                _scheduleA.sprdSchA_Sheet1.Rows[row].Height = (float)(_gridRowHeight * (_ind.LargeFont ? step2 : step));
                // The two percentages placed in the label depend on the year: before 2011 they are
                // "6.2%" and "7.65%", in 2011–2012 "4.2%" and "5.65%", and from 2013 the first
                // pair again. For example, 2012 gives "4.2%" and "5.65%".
                string line28PercentString = _formYear < 2011 ? "6.2%" : (_formYear < 2013 ? "4.2%" : "6.2%");
                string line28PercentString2 = _formYear < 2011 ? "7.65%" : (_formYear < 2013 ? "5.65%" : "7.65%");

                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "28";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].CellType = txtCellTextAlignRightBold;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Enter actual wages for the period subject to social security tax or the " + line28PercentString + " portion of the " + line28PercentString2 + " railroad retirement (tier 1) tax.";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "28";
                // Wages subject to the tax come from _schAInd.SSWageP1..P4 and stay editable.
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = _schAInd.SSWageP1;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = _schAInd.SSWageP2;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = _schAInd.SSWageP3;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = _schAInd.SSWageP4;

                // row 29 : Subtract row 28 from row 27
                row = 3;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "29";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Subtract line 28 from line 27.  If zero or less, enter -0-.";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "29";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].CellType = numCellType02;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].CellType = numCellType02;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].CellType = numCellType02;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].CellType = numCellType02;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = _schASpreadLines.FindByLineNum("line29").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = _schASpreadLines.FindByLineNum("line29").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = _schASpreadLines.FindByLineNum("line29").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = _schASpreadLines.FindByLineNum("line29").ValueFour;
                for (int col = 3; col < 7; col++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].Locked = true;
                }

                // row 30 : Annualization Percentages
                row = 4;
                // The line-30 factors show 3, 4, 3 and 3 decimals across columns 3–6 and are
                // right-aligned in the loop.
                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "30";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Annualization amounts.";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "30";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].CellType = numCellType03Dec;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].CellType = numCellType03ADec;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].CellType = numCellType03Dec;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].CellType = numCellType03Dec;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = _schASpreadLines.FindByLineNum("line30").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = _schASpreadLines.FindByLineNum("line30").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = _schASpreadLines.FindByLineNum("line30").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = _schASpreadLines.FindByLineNum("line30").ValueFour;
                for (int col = 3; col < 7; col++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].Locked = true;
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].HorizontalAlignment = CellHorizontalAlignment.Right;
                }

                // row 31 : Multiplied Amount - Smaller of Row 26 and 29
                row = 5;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "31";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Multiply line 30 by the smaller of line 26 or 29.";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "31";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = _schASpreadLines.FindByLineNum("line31").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = _schASpreadLines.FindByLineNum("line31").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = _schASpreadLines.FindByLineNum("line31").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = _schASpreadLines.FindByLineNum("line31").ValueFour;
                for (int col = 3; col < 7; col++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].Locked = true;
                }

                // row 32 : Annualization Percentages
                row = 6;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "32";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Annualization amounts.";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "32";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].CellType = numCellType03Dec;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].CellType = numCellType03ADec;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].CellType = numCellType03ADec;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].CellType = numCellType03Dec;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = _schASpreadLines.FindByLineNum("line32").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = _schASpreadLines.FindByLineNum("line32").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = _schASpreadLines.FindByLineNum("line32").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = _schASpreadLines.FindByLineNum("line32").ValueFour;
                for (int col = 3; col < 7; col++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].Locked = true;
                }

                // row 33 : multiply row 26 by row 32
                row = 7;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "33";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Multiply line 26 by line 32.";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "33";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = _schASpreadLines.FindByLineNum("line33").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = _schASpreadLines.FindByLineNum("line33").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = _schASpreadLines.FindByLineNum("line33").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = _schASpreadLines.FindByLineNum("line33").ValueFour;
                for (int col = 3; col < 7; col++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].Locked = true;
                }

                // Row 34 : add Row 31 + 33
                row = 8;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 0].Value = "34";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 1].Value = "Add lines 31 and 33.  Enter here and on line 13 above.";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 2].Value = "34";
                _scheduleA.sprdSchA_Sheet1.Cells[row, 3].Value = _schASpreadLines.FindByLineNum("line34").ValueOne;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 4].Value = _schASpreadLines.FindByLineNum("line34").ValueTwo;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 5].Value = _schASpreadLines.FindByLineNum("line34").ValueThree;
                _scheduleA.sprdSchA_Sheet1.Cells[row, 6].Value = _schASpreadLines.FindByLineNum("line34").ValueFour;
                for (int col = 3; col < 7; col++)
                {
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].BackColor = _color2Light;
                    _scheduleA.sprdSchA_Sheet1.Cells[row, col].Locked = true;
                }
            }
        }

        #endregion
	}
}
