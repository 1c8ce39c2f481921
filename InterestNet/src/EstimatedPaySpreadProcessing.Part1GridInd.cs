/*
 * Fills the Part 1 grid of the estimated-payment penalty form with the check-box lines for the
 * selected form year, based on the current individual penalty calculation. Every row first gets
 * the default height and a check-box cell in column 1. Then one branch per year range writes the
 * line letter (column 0), the checked state (column 1) and the wording (column 2). Each branch
 * reads its checked states from _penEstIndCalc. The line C / b branch can also raise
 * _exceptionOverride and show the override label. A farmer flag hides some lines and relabels the
 * ones that follow.
 */
using System;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

namespace InterestNet
{
    public sealed partial class EstimatedPaySpreadProcessing
    {
        /// <summary>
        /// Rewrites the grid in full on each call, so it can be run again after _formYear or
        /// _penEstIndCalc changes. The five year branches cover every integer year: 2009, then
        /// 2003–2008 or 2010 and later, then 1994–2002, then 1993 and earlier. Rows are addressed
        /// by fixed index, so the sheet needs at least six rows for 2009 and five for the other
        /// modern years.
        /// </summary>
        public void LoadPart1GridInd()
        {
            int i;
            // A single check-box cell type instance is shared by column 1 of every row.
            CheckBoxCellType checkBoxCellType = new CheckBoxCellType();

            // set row height nd check box cell type
            foreach (Row activerow in _estPayForm.sprPart1_Sheet1.Rows)
            {
                // Resets any taller height a previous call gave to a word-wrapped row, before the
                // branch below sets the heights again.
                _estPayForm.sprPart1_Sheet1.Rows[activerow.Index].Height = _estPayForm.Grid1Height;
                // Puts the check box back in column 1 of every row, including row 0, where the
                // pre-2003 branches replace it with a text cell on each call.
                _estPayForm.sprPart1_Sheet1.Cells[activerow.Index, 1].CellType = checkBoxCellType;
            }

            // Only the 2009 layout has a sixth line (F, small business). For that reason 2009 is
            // handled apart from the 2003–2008 and 2010+ layout.
            if (_formYear == 2009)
            {
                i = 0;
                _estPayForm.sprPart1_Sheet1.Cells[i, 0].Value = "A ";
                // Checked only when the flag equals exactly 1; zero or any other value leaves the
                // box clear.
                _estPayForm.sprPart1_Sheet1.Cells[i, 1].Value = _penEstIndCalc.WaiveEntire == 1;
                // Gives "2" only for 2005 and 2006. In this branch the year is 2009, so the text
                // always reads page 1.
                _estPayForm.sprPart1_Sheet1.Cells[i, 2].Value = "You request a waiver (see page " +
                                                                (_formYear < 2005 || _formYear > 2006 ? "1" : "2") +
                                                                " of the instructions) of the entire penalty.";

                i = 1;
                _estPayForm.sprPart1_Sheet1.Cells[i, 0].Value = "B ";
                _estPayForm.sprPart1_Sheet1.Cells[i, 1].Value = _penEstIndCalc.WaivePart == 1;
                _estPayForm.sprPart1_Sheet1.Cells[i, 2].Value =
                    "You request a waiver (see page " + (_formYear < 2005 || _formYear > 2006 ? "1" : "2") +
                    " of the instructions) of part of your penalty.";

                i = 2;
                _estPayForm.sprPart1_Sheet1.Cells[i, 0].Value = "C ";
                // The annualized income line is checked when ExcNo passes the InList test with 1
                // and 11. Otherwise it is explicitly cleared, so a previous call's check does not
                // linger.
                if (InList(_penEstIndCalc.ExcNo, 1, 11))
                {
                    _estPayForm.sprPart1_Sheet1.Cells[i, 1].Value = true;
                    // An exception number above 9 counts as an override. The flag is only ever set
                    // here, never cleared, so it stays true across later calls.
                    if (_penEstIndCalc.ExcNo > 9)
                    {
                        _exceptionOverride = true;
                        // The override label is shown unless _exceptioncode is 10, even though
                        // _exceptionOverride is now true.
                        _estPayProc.lblExceptionOverride.Visible = _exceptionOverride && _exceptioncode != 10;
                    }
                }
                else
                {
                    _estPayForm.sprPart1_Sheet1.Cells[i, 1].Value = false;
                }

                _estPayForm.sprPart1_Sheet1.Cells[i, 2].Value =
                    "Your income varied during the year and you are using the annualized income installment method.";

                i = 3;
                _estPayForm.sprPart1_Sheet1.Cells[i, 0].Value = "D ";
                _estPayForm.sprPart1_Sheet1.Cells[i, 1].Value = _penEstIndCalc.WithPaidDT == 1;
                _estPayForm.sprPart1_Sheet1.Cells[i, 2].Value =
                    "Treat Federal tax withheld as paid on the dates it was actually withheld.";

                i = 4;
                // Line E's wording wraps onto a second line, so its row is doubled from the base
                // grid row height. The label is top-aligned to line up with the first line of
                // text.
                _estPayForm.sprPart1_Sheet1.Rows[i].Height = (float) (gridrowheight * doublespace);
                _estPayForm.sprPart1_Sheet1.Cells[i, 0].Value = "E ";
                _estPayForm.sprPart1_Sheet1.Cells[i, 0].VerticalAlignment = CellVerticalAlignment.Top;
                _estPayForm.sprPart1_Sheet1.Cells[i, 1].Value = _penEstIndCalc.JointRet == 1;
                // Row 5 below reuses this word-wrapping text cell type for its long certification
                // text.
                TextCellType tcel21 = new TextCellType();
                tcel21.WordWrap = true;
                _estPayForm.sprPart1_Sheet1.Cells[i, 2].CellType = tcel21;
                _estPayForm.sprPart1_Sheet1.Cells[i, 2].Value =
                    "You filed or are filing a joint return for either " +
                    (_formYear - 1) + " or " + _formYear +
                    ", but not for both years, and required annual payment is based on the prior year's tax.";

                i = 5;
                // Line F's certification text is longer still, so its row gets triple height.
                _estPayForm.sprPart1_Sheet1.Rows[i].Height = (float) (gridrowheight * tripplespace);
                _estPayForm.sprPart1_Sheet1.Cells[i, 0].Value = "F ";
                _estPayForm.sprPart1_Sheet1.Cells[i, 0].VerticalAlignment = CellVerticalAlignment.Top;
                _estPayForm.sprPart1_Sheet1.Cells[i, 1].Value = _penEstIndCalc.SmallBusiness == 1;
                _estPayForm.sprPart1_Sheet1.Cells[i, 2].CellType = tcel21;
                // The years are derived from _formYear: for 2009 the text refers to the 2008
                // return, to 2008 adjusted gross income and to the 2009 filing status.
                _estPayForm.sprPart1_Sheet1.Cells[i, 2].Value =
                    "You are certifying that more than 50% of the gross income shown on your " + (_formYear - 1) +
                    " tax return is income from a small business (as defined in the instructions) and your adjusted gross income for " +
                    (_formYear - 1) + " is less than $500,000 ($250,000 if your " + _formYear +
                    " filing status is married filing separately)";
                // For a farmer, lines B, C and D (rows 1–3) are hidden. The remaining visible
                // lines are relabeled in sequence, so a farmer in 2009 sees A, B (joint return)
                // and C (small business).
                if (_penEstIndCalc.Farmer == 1)
                {
                    _estPayForm.sprPart1_Sheet1.Rows[1].Visible = false;
                    _estPayForm.sprPart1_Sheet1.Rows[2].Visible = false;
                    _estPayForm.sprPart1_Sheet1.Rows[3].Visible = false;
                    _estPayForm.sprPart1_Sheet1.Cells[4, 0].Value = "B ";
                    _estPayForm.sprPart1_Sheet1.Cells[5, 0].Value = "C ";
                }
                else
                {
                    // Shows the rows again in case an earlier call for a farmer hid them. The E
                    // and F letters were already restored above, so no relabeling is needed here.
                    _estPayForm.sprPart1_Sheet1.Rows[1].Visible = true;
                    _estPayForm.sprPart1_Sheet1.Rows[2].Visible = true;
                    _estPayForm.sprPart1_Sheet1.Rows[3].Visible = true;
                }
            }
            else if ((_formYear >= 2003 && _formYear <= 2008) || _formYear >= 2010)
            {
                // Same A–E lines as 2009, without the small business line. Row 5 keeps only the
                // default height and check box set by the loop.
                i = 0;
                _estPayForm.sprPart1_Sheet1.Cells[i, 0].Value = "A ";
                _estPayForm.sprPart1_Sheet1.Cells[i, 1].Value = _penEstIndCalc.WaiveEntire == 1;
                // Picks the instruction page by year: 2005 and 2006 read "see page 2", while 2003,
                // 2004, 2007, 2008 and 2010 onward read "see page 1".
                _estPayForm.sprPart1_Sheet1.Cells[i, 2].Value = "You request a waiver (see page " +
                                                                (_formYear < 2005 || _formYear > 2006 ? "1" : "2") +
                                                                " of the instructions) of the entire penalty.";

                i = 1;
                _estPayForm.sprPart1_Sheet1.Cells[i, 0].Value = "B ";
                _estPayForm.sprPart1_Sheet1.Cells[i, 1].Value = _penEstIndCalc.WaivePart == 1;
                _estPayForm.sprPart1_Sheet1.Cells[i, 2].Value =
                    "You request a waiver (see page " + (_formYear < 2005 || _formYear > 2006 ? "1" : "2") +
                    " of the instructions) of part of your penalty.";

                i = 2;
                _estPayForm.sprPart1_Sheet1.Cells[i, 0].Value = "C ";
                if (InList(_penEstIndCalc.ExcNo, 1, 11))
                {
                    _estPayForm.sprPart1_Sheet1.Cells[i, 1].Value = true;
                    if (_penEstIndCalc.ExcNo > 9)
                    {
                        // Same override rule as the 2009 branch: the flag becomes true and the
                        // label depends on _exceptioncode.
                        _exceptionOverride = true;
                        _estPayProc.lblExceptionOverride.Visible = _exceptionOverride && _exceptioncode != 10;
                    }
                }
                else
                {
                    _estPayForm.sprPart1_Sheet1.Cells[i, 1].Value = false;
                }

                _estPayForm.sprPart1_Sheet1.Cells[i, 2].Value =
                    "Your income varied during the year and you are using the annualized income installment method.";

                i = 3;
                _estPayForm.sprPart1_Sheet1.Cells[i, 0].Value = "D ";
                _estPayForm.sprPart1_Sheet1.Cells[i, 1].Value = _penEstIndCalc.WithPaidDT == 1;
                _estPayForm.sprPart1_Sheet1.Cells[i, 2].Value =
                    "Treat Federal tax withheld as paid on the dates it was actually withheld.";

                i = 4;
                // Only line E wraps in this layout, so only row 4 is given double height.
                _estPayForm.sprPart1_Sheet1.Rows[i].Height = (float) (gridrowheight * doublespace);
                _estPayForm.sprPart1_Sheet1.Cells[i, 0].Value = "E ";
                _estPayForm.sprPart1_Sheet1.Cells[i, 0].VerticalAlignment = CellVerticalAlignment.Top;
                _estPayForm.sprPart1_Sheet1.Cells[i, 1].Value = _penEstIndCalc.JointRet == 1;
                TextCellType tcel = new TextCellType();
                tcel.WordWrap = true;
                _estPayForm.sprPart1_Sheet1.Cells[i, 2].CellType = tcel;
                _estPayForm.sprPart1_Sheet1.Cells[i, 2].Value =
                    "You filed or are filing a joint return for either " +
                    (_formYear - 1) + " or " + _formYear +
                    ", but not for both years, and required annual payment is based on the prior year's tax.";

                // For a farmer, rows 1–3 are hidden and the joint return line becomes B, so the
                // visible lines read A, B.
                if (_penEstIndCalc.Farmer == 1)
                {
                    _estPayForm.sprPart1_Sheet1.Rows[1].Visible = false;
                    _estPayForm.sprPart1_Sheet1.Rows[2].Visible = false;
                    _estPayForm.sprPart1_Sheet1.Rows[3].Visible = false;
                    _estPayForm.sprPart1_Sheet1.Cells[4, 0].Value = "B ";
                }
                else
                {
                    _estPayForm.sprPart1_Sheet1.Rows[1].Visible = true;
                    _estPayForm.sprPart1_Sheet1.Rows[2].Visible = true;
                    _estPayForm.sprPart1_Sheet1.Rows[3].Visible = true;
                }
            }
            else if (_formYear >= 1994 && _formYear <= 2002)
            {
                // 2002 - mod to add exceptions
                i = 0;
                // In the 1994–2002 layout, row 0 is a numbered heading ("1") and the checkable
                // items below it are lettered a to d.
                _estPayForm.sprPart1_Sheet1.Cells[i, 0].Value = "1 ";
                TextCellType tc5 = new TextCellType();
                // Replaces the check box in the heading row with an empty text cell, so no box
                // appears beside "Check whichever boxes apply". The loop at the top turns it back
                // into a check box on the next call.
                _estPayForm.sprPart1_Sheet1.Cells[i, 1].CellType = tc5;
                _estPayForm.sprPart1_Sheet1.Cells[i, 1].Value = "";
                _estPayForm.sprPart1_Sheet1.Cells[i, 2].Value = "Check whichever boxes apply..";

                i = 1;
                _estPayForm.sprPart1_Sheet1.Cells[1, 0].Value = " a";
                // This layout has one waiver line instead of separate entire and partial waivers,
                // and it is driven by WaivePart.
                _estPayForm.sprPart1_Sheet1.Cells[1, 1].Value = _penEstIndCalc.WaivePart == 1;
                _estPayForm.sprPart1_Sheet1.Cells[1, 2].Value =
                    "You request a waiver.  In certain circumstances the IRS will waive all or part of the penalty.";

                i = 2;
                _estPayForm.sprPart1_Sheet1.Cells[2, 0].Value = " b";
                // Same exception test as the later years, applied to line b.
                if (InList(_penEstIndCalc.ExcNo, 1, 11))
                {
                    _estPayForm.sprPart1_Sheet1.Cells[i, 1].Value = true;
                    if (_penEstIndCalc.ExcNo > 9)
                    {
                        // overwrite of a y value
                        _exceptionOverride = true;
                        // The label visibility follows the same rule as the later layouts.
                        _estPayProc.lblExceptionOverride.Visible = _exceptionOverride && _exceptioncode != 10;
                    }
                }
                else
                {
                    _estPayForm.sprPart1_Sheet1.Cells[i, 1].Value = false;
                }

                _estPayForm.sprPart1_Sheet1.Cells[2, 2].Value =
                    "You use the annualized income installment method.";

                i = 3;
                _estPayForm.sprPart1_Sheet1.Cells[i, 0].Value = " c";
                _estPayForm.sprPart1_Sheet1.Cells[i, 1].Value = _penEstIndCalc.WithPaidDT == 1;
                _estPayForm.sprPart1_Sheet1.Cells[i, 2].Value =
                    "Treat Federal tax withheld as paid on the dates it was actually withheld.";

                i = 4;
                // The joint return line d wraps, so its row is doubled in height like line E in
                // the later layouts.
                _estPayForm.sprPart1_Sheet1.Rows[i].Height = (float) (gridrowheight * doublespace);
                _estPayForm.sprPart1_Sheet1.Cells[i, 0].Value = " d";
                _estPayForm.sprPart1_Sheet1.Cells[i, 0].VerticalAlignment = CellVerticalAlignment.Top;
                _estPayForm.sprPart1_Sheet1.Cells[i, 1].Value = _penEstIndCalc.JointRet == 1;
                TextCellType tcel2 = new TextCellType();
                tcel2.WordWrap = true;
                _estPayForm.sprPart1_Sheet1.Cells[i, 2].CellType = tcel2;
                _estPayForm.sprPart1_Sheet1.Cells[i, 2].Value =
                    "You filed or are filing a joint return for either " +
                    (_formYear - 1) + " or " + _formYear +
                    ", but not for both years, and required annual payment is based on the prior year's tax.";
                // For a farmer, only lines b and c (rows 2 and 3) are hidden; the waiver line a
                // stays visible. The joint return line d is relabeled b, so the visible items read
                // a, b.
                if (_penEstIndCalc.Farmer == 1)
                {
                    _estPayForm.sprPart1_Sheet1.Rows[2].Visible = false;
                    _estPayForm.sprPart1_Sheet1.Rows[3].Visible = false;
                    _estPayForm.sprPart1_Sheet1.Cells[4, 0].Value = " b";
                }
                else
                {
                    // Brings back rows 2 and 3 hidden by an earlier farmer call. Row 1 is never
                    // hidden in this layout.
                    _estPayForm.sprPart1_Sheet1.Rows[2].Visible = true;
                    _estPayForm.sprPart1_Sheet1.Rows[3].Visible = true;
                }
            }
            else if (_formYear <= 1993)
            {
                // mod to allow for exceptions 2002
                i = 0;
                // Up to 1993 the layout has the same heading row but only items a to c, with no
                // joint return line. Row 4 keeps only what the loop at the top set.
                _estPayForm.sprPart1_Sheet1.Cells[i, 0].Value = "1 ";
                TextCellType tct = new TextCellType();
                // Blanks the check box in the heading row, as in the 1994–2002 branch.
                _estPayForm.sprPart1_Sheet1.Cells[i, 1].CellType = tct;
                _estPayForm.sprPart1_Sheet1.Cells[i, 1].Value = "";
                _estPayForm.sprPart1_Sheet1.Cells[i, 2].Value = "Check whichever boxes apply..";

                i = 1;
                _estPayForm.sprPart1_Sheet1.Cells[1, 0].Value = " a";
                // The single waiver line is again driven by WaivePart.
                _estPayForm.sprPart1_Sheet1.Cells[1, 1].Value = _penEstIndCalc.WaivePart == 1;
                _estPayForm.sprPart1_Sheet1.Cells[1, 2].Value =
                    "You request a waiver.  In certain circumstances the IRS will waive all or part of the penalty.";

                i = 2;
                _estPayForm.sprPart1_Sheet1.Cells[2, 0].Value = " b";
                // Same exception test and override handling as the other branches.
                if (InList(_penEstIndCalc.ExcNo, 1, 11))
                {
                    _estPayForm.sprPart1_Sheet1.Cells[i, 1].Value = true;
                    if (_penEstIndCalc.ExcNo > 9)
                    {
                        // overwrite of a y value
                        _exceptionOverride = true;
                        _estPayProc.lblExceptionOverride.Visible = _exceptionOverride && _exceptioncode != 10;
                    }
                }
                else
                {
                    _estPayForm.sprPart1_Sheet1.Cells[i, 1].Value = false;
                }

                _estPayForm.sprPart1_Sheet1.Cells[2, 2].Value =
                    "You use the annualized income installment method.";

                i = 3;
                _estPayForm.sprPart1_Sheet1.Cells[i, 0].Value = " c";
                _estPayForm.sprPart1_Sheet1.Cells[i, 1].Value = _penEstIndCalc.WithPaidDT == 1;
                _estPayForm.sprPart1_Sheet1.Cells[i, 2].Value =
                    "Treat Federal tax withheld as paid on the dates it was actually withheld.";

                // For a farmer, lines b and c are hidden and nothing is relabeled, because no line
                // follows them; only the heading and the waiver line a remain.
                if (_penEstIndCalc.Farmer == 1)
                {
                    _estPayForm.sprPart1_Sheet1.Rows[2].Visible = false;
                    _estPayForm.sprPart1_Sheet1.Rows[3].Visible = false;
                }
                else
                {
                    // Shows lines b and c again after an earlier farmer call.
                    _estPayForm.sprPart1_Sheet1.Rows[2].Visible = true;
                    _estPayForm.sprPart1_Sheet1.Rows[3].Visible = true;
                }
            }
        }
    }
}
