/*
 * Checks dates typed into the estimated-payment screen and pushes accepted values into the
 * calculation records. It also supplies a Spread cell renderer that draws a checkbox. Each date
 * validator acts only when the text box differs from the stored value. An accepted date is written
 * to the record and enables Save and Cancel on the form. A rejected date puts the stored value
 * back into the box and shows an error box. When _penNo is 101001 the methods use _penEstCompCalc,
 * otherwise _penEstIndCalc. SaveSchAReturnValues scales one amount held in _sarv, copies the
 * amounts into the active record and reloads the Part 2 grids.
 */
namespace InterestNet;

using System;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using TypedDataSets;

public sealed partial class EstimatedPaySpreadProcessing
{
    /// <summary>
    /// Members start at 1, so the default value 0 of a ProcType variable is not one of the named
    /// members.
    /// </summary>
    public enum ProcType
    {
        Whole = 1,
        PartIonly = 2,
        PartIIIonly = 3,
    }

    public delegate void ProcessOnLoadDlgt();

    // helper functions
    public void ValidateAndSaveDateOfDeath()
    {
        // DeathDT is held as an int yyyymmdd date, so the box's DateTime is converted before
        // comparing; an unchanged date does nothing, so re-entering the stored date never shows
        // the error.
        if (this._penEstIndCalc.DeathDT != DataUtil.DateTimeToIntDate(this._estPayProc.txtDataOfDeath.DateTime))
        {
            // A nonzero date must pass the range check, while a zero date is accepted without any
            // check in the else branch.
            if (this._estPayProc.txtDataOfDeath.IntDateYYYYMMDD != 0)
            {
                // Both bounds are built as yyyymmdd integers so that plain integer order matches
                // date order: year Y, month 7, day 1 becomes Y*10000 + 700 + 1 = Y*10000 + 701.
                // Whether the ends count as inside depends on DataUtil.Between.
                if (DataUtil.Between<int>(this._estPayProc.txtDataOfDeath.IntDateYYYYMMDD,
                      ((this._taxYearStart.Year * 10000) + (this._taxYearStart.Month * 100)) + this._taxYearStart.Day,
                      ((this.DueDate.Year * 10000) + (this.DueDate.Month * 100)) + this.DueDate.Day))
                {
                    // The record gets the int date and _dateOfDeath gets the DateTime, and then
                    // the individual installment grid is rebuilt so it reflects the new date.
                    this._penEstIndCalc.DeathDT = this._estPayProc.txtDataOfDeath.IntDateYYYYMMDD;
                    this._dateOfDeath = this._estPayProc.txtDataOfDeath.DateTime;
                    this.LoadPart2InstallmentGridInd();
                    this._estPayForm.SaveEnabled = true;
                    this._estPayForm.CancelEnabled = true;

                    // Returning here skips the error handling below, which is reached only by a
                    // nonzero date outside the range.
                    return;
                }
            }
            else
            {
                this._penEstIndCalc.DeathDT = this._estPayProc.txtDataOfDeath.IntDateYYYYMMDD;
                this._dateOfDeath = this._estPayProc.txtDataOfDeath.DateTime;
                this.LoadPart2InstallmentGridInd();
                this._estPayForm.SaveEnabled = true;
                this._estPayForm.CancelEnabled = true;

                return;
            }

            // not valid so display an error message
            this._estPayProc.txtDataOfDeath.DmiDateTimePreEdit = DateTime.MinValue;
            // Clearing the pre-edit value and writing back the stored DeathDT returns the box to
            // the last accepted date before the message appears.
            this._estPayProc.txtDataOfDeath.IntDateYYYYMMDD = this._penEstIndCalc.DeathDT;
            _ = DMICustomMessageBox.DMIMessageBox.Show(this._estPayForm, "The date of death must be between the start of the tax period and the due date.", "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }

    /// <summary>
    /// Accepts a changed assessment date if it is on or after the date in the due-date box, or if
    /// it is zero. Any other date is rolled back with an error. The two branches differ only in
    /// which record holds AssessDT.
    /// </summary>
    public void ValidateAssementDate()
    {
        if (_penNo == 101001)
        {
            if (this._penEstCompCalc.AssessDT != this._estPayProc.txtAssementDate.IntDateYYYYMMDD)
            {
                // The due date is read by parsing txtDueDate.Text with the invariant culture, so
                // text that culture cannot parse makes DateTime.Parse throw FormatException.
                if (this._estPayProc.txtAssementDate.DateTime >= DateTime.Parse(this._estPayProc.txtDueDate.Text, System.Globalization.CultureInfo.InvariantCulture))
                {
                    this._penEstCompCalc.AssessDT = this._estPayProc.txtAssementDate.IntDateYYYYMMDD;
                    this._estPayForm.SaveEnabled = true;
                    this._estPayForm.CancelEnabled = true;

                }
                else if (this._estPayProc.txtAssementDate.IntDateYYYYMMDD == 0)
                {
                    this._penEstCompCalc.AssessDT = this._estPayProc.txtAssementDate.IntDateYYYYMMDD;
                    this._estPayForm.SaveEnabled = true;
                    this._estPayForm.CancelEnabled = true;

                }
                else
                {
                    // On rejection the box is reset from the stored AssessDT, so the screen and
                    // the record show the same date again.
                    this._estPayProc.txtAssementDate.DmiDateTimePreEdit = DateTime.MinValue;
                    this._estPayProc.txtAssementDate.IntDateYYYYMMDD = this._penEstCompCalc.AssessDT;
                    _ = DMICustomMessageBox.DMIMessageBox.Show(this._estPayForm, "The Assessment Date may not be prior to the Return Due Date.", "Invalid Assessment Date", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }
        else
        {
            // Same rule as the branch above, applied to the individual calculation record.
            if (this._penEstIndCalc.AssessDT != this._estPayProc.txtAssementDate.IntDateYYYYMMDD)
            {
                if (this._estPayProc.txtAssementDate.DateTime >= DateTime.Parse(this._estPayProc.txtDueDate.Text, System.Globalization.CultureInfo.InvariantCulture))
                {
                    this._penEstIndCalc.AssessDT = this._estPayProc.txtAssementDate.IntDateYYYYMMDD;
                    this._estPayForm.SaveEnabled = true;
                    this._estPayForm.CancelEnabled = true;

                }
                else if (this._estPayProc.txtAssementDate.IntDateYYYYMMDD == 0)
                {
                    this._penEstIndCalc.AssessDT = this._estPayProc.txtAssementDate.IntDateYYYYMMDD;
                    this._estPayForm.SaveEnabled = true;
                    this._estPayForm.CancelEnabled = true;

                }
                else
                {
                    this._estPayProc.txtAssementDate.DmiDateTimePreEdit = DateTime.MinValue;
                    this._estPayProc.txtAssementDate.IntDateYYYYMMDD = this._penEstIndCalc.AssessDT;
                    _ = DMICustomMessageBox.DMIMessageBox.Show(this._estPayForm, "The Assessment Date may not be prior to the Return Due Date.", "Invalid Assessment Date", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }
    }

    /// <summary>
    /// A date earlier than _returnDue is rejected and the box is reset to _returnDue. An equal or
    /// later date replaces _returnDue itself, so each accepted change raises the lower limit for
    /// the next check.
    /// </summary>
    public void ValidateReturnDue()
    {
        if (this._estPayProc.txtDueDate.DateTime < this._returnDue)
        {
            _ = DMICustomMessageBox.DMIMessageBox.Show(this._estPayForm, "The Return Due Date may not be prior to the default Return Due Date.", "Invalid Return Date", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            this._estPayProc.txtDueDate.IntDateYYYYMMDD = DataUtil.DateTimeToIntDate(this._returnDue);
        }
        else
        {
            this._returnDue = this._estPayProc.txtDueDate.DateTime;
            // The _penalty record receives the accepted date in its int yyyymmdd form.
            this._penalty.RetDueDT = this._estPayProc.txtDueDate.IntDateYYYYMMDD;
            this._estPayForm.SaveEnabled = true;
            this._estPayForm.CancelEnabled = true;
        }
    }

    /// <summary>
    /// Copies ExcAMT1 to ExcAMT4 and ExcAMT6 of the active record into the _currentExceptAmount
    /// fields; neither set has a slot 5.
    /// </summary>
    public void SaveCurrentExceptionValues()
    {
        if (this._penNo == 101001)
        {
            this._currentExceptAmount1 = this._penEstCompCalc.ExcAMT1;
            this._currentExceptAmount2 = this._penEstCompCalc.ExcAMT2;
            this._currentExceptAmount3 = this._penEstCompCalc.ExcAMT3;
            this._currentExceptAmount4 = this._penEstCompCalc.ExcAMT4;
            this._currentExceptAmount6 = this._penEstCompCalc.ExcAMT6;
        }
        else
        {
            this._currentExceptAmount1 = this._penEstIndCalc.ExcAMT1;
            this._currentExceptAmount2 = this._penEstIndCalc.ExcAMT2;
            this._currentExceptAmount3 = this._penEstIndCalc.ExcAMT3;
            this._currentExceptAmount4 = this._penEstIndCalc.ExcAMT4;
            this._currentExceptAmount6 = this._penEstIndCalc.ExcAMT6;
        }
    }

    /// <summary>
    /// When _defper is nonzero, one _sarv amount is scaled by a rate. All five amounts are then
    /// copied into the active record and its grids are reloaded.
    /// </summary>
    public void SaveSchAReturnValues()
    {
        if (this._penNo == 101001)
        {
            if (this._defper != 0)
            {
                double subtractionAmount = 0.0;
                double newAmt = 0.0;
                // The rate is 0.25 when _septYear is 2003, and 0.20 otherwise.
                double subtractionRate = this._septYear == 2003 ? 0.25 : 0.20;

                // _defper - 1 picks which of amt_1 to amt_4 is reduced in place. For example,
                // _defper 3 with rate 0.20 and amt_2 of 1000 leaves amt_2 at 800 and
                // subtractionAmount at 200. Any other value matches no case and leaves
                // subtractionAmount at 0.
                switch (_defper - 1)
                {
                    case 1:
                        subtractionAmount = _sarv.amt_1 * subtractionRate;
                        newAmt = _sarv.amt_1 - subtractionAmount;
                        _sarv.amt_1 = newAmt;
                        break;
                    case 2:
                        subtractionAmount = _sarv.amt_2 * subtractionRate;
                        newAmt = _sarv.amt_2 - subtractionAmount;
                        _sarv.amt_2 = newAmt;
                        break;
                    case 3:
                        subtractionAmount = _sarv.amt_3 * subtractionRate;
                        newAmt = _sarv.amt_3 - subtractionAmount;
                        _sarv.amt_3 = newAmt;
                        break;
                    case 4:
                        subtractionAmount = _sarv.amt_4 * subtractionRate;
                        newAmt = _sarv.amt_4 - subtractionAmount;
                        _sarv.amt_4 = newAmt;
                        break;
                }
                // amt_6 receives the removed portion, and it becomes 0 when no case matched.
                _sarv.amt_6 = subtractionAmount;
            }

            this._exceptionOverride = false;
            // _exceptionOverride was just set to false, so the label is hidden here whatever
            // _exceptioncode holds.
            this._estPayProc.lblExceptionOverride.Visible = (this._exceptionOverride && (this._exceptioncode != 10));
            this._penEstCompCalc.ExcAMT1 = _sarv.amt_1;
            this._penEstCompCalc.ExcAMT2 = _sarv.amt_2;
            this._penEstCompCalc.ExcAMT3 = _sarv.amt_3;
            this._penEstCompCalc.ExcAMT4 = _sarv.amt_4;
            this._penEstCompCalc.ExcAMT6 = _sarv.amt_6;
            // The grids are reloaded after the record fields are set so that they show the new
            // amounts.
            this.LoadPart2Grid();
            this.LoadPart2InstallmentGrid();
        }
        else
        {
            if (this._defper != 0)
            {
                double subAmt = (this._septYear == 2003 ? 0.25 : 0.20);
                double tamt = 0.0;

                // Here the selected amount is only read and the result goes into amt_6; any
                // _defper - 1 outside 1 to 4 scales amt_6 itself. For example, _defper 5, rate
                // 0.25 and amt_4 of 400 set amt_6 to 400 - 100 = 300.
                switch (_defper - 1)
                {
                    case 4:
                        tamt = (double)this._sarv.amt_4;
                        break;

                    case 3:
                        tamt = (double)this._sarv.amt_3;
                        break;

                    case 2:
                        tamt = (double)this._sarv.amt_2;
                        break;

                    case 1:
                        tamt = (double)this._sarv.amt_1;
                        break;

                    default:
                        tamt = (double)this._sarv.amt_6;
                        break;
                }

                double needsubtracted = tamt * subAmt;
                double newAmt = tamt - needsubtracted;
                _sarv.amt_6 = newAmt;
            }

            this._penEstIndCalc.ExcAMT1 = _sarv.amt_1;
            this._penEstIndCalc.ExcAMT2 = _sarv.amt_2;
            this._penEstIndCalc.ExcAMT3 = _sarv.amt_3;
            this._penEstIndCalc.ExcAMT4 = _sarv.amt_4;
            this._penEstIndCalc.ExcAMT6 = _sarv.amt_6;
            this.LoadPart2GridInd();
            this.LoadPart2InstallmentGridInd();
        }
    }

    /// <summary>
    /// Negative input returns 0.0 and other values pass through unchanged; NaN also returns 0.0
    /// because the comparison with 0.0 is false.
    /// </summary>
    private double PositiveOrZero(double testnum) { return (testnum >= 0.0 ? testnum : 0.0); }
}

/// <summary>
/// Fills the cell with the appearance back colour and draws a checkbox glyph, checked or unchecked
/// according to CheckOn. The glyph is offset from the cell's top-left by AddLeft and AddTop pixels.
/// </summary>
public class myRenderer : IRenderer
{
    public bool CheckOn { get; set; }
    public int AddLeft { get; set; }
    public int AddTop { get; set; }

    /// <summary>
    /// Both overflow queries return true, so this renderer allows text to spill into neighbouring
    /// cells and to be spilled into.
    /// </summary>
    public bool CanOverflow()
    {
        return true;
    }

    public bool CanBeOverflown()
    {
        return true;
    }

    /// <summary>
    /// The size, graphics, appearance, value and zoom passed in are ignored, and 50 by 50 is always
    /// reported.
    /// </summary>
    public System.Drawing.Size GetPreferredSize(System.Drawing.Graphics g, System.Drawing.Size s, FarPoint.Win.Spread.Appearance appr, object value, float zoom)
    {
        s = new System.Drawing.Size(50, 50);
        return s;
    }

    public void PaintCell(System.Drawing.Graphics g, System.Drawing.Rectangle r, FarPoint.Win.Spread.Appearance appr, object value, bool issel, bool islocked, float zoom)
    {
        // The background is filled first so the glyph draws over a cleared cell. The cell value is
        // never read, so the checked state comes only from CheckOn.
        System.Drawing.Brush brush = new System.Drawing.SolidBrush(appr.BackColor);
        g.FillRectangle(brush, r);
        if (CheckOn)
        {
            System.Windows.Forms.CheckBoxRenderer.DrawCheckBox(g, new System.Drawing.Point(r.X + this.AddLeft, r.Y + this.AddTop), r, "", new System.Drawing.Font("MS Sans Serif", 10f), true, System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal);
        }

        if (!CheckOn)
        {
            System.Windows.Forms.CheckBoxRenderer.DrawCheckBox(g, new System.Drawing.Point(r.X + AddLeft, r.Y + AddTop), r, "", new System.Drawing.Font("MS Sans Serif", 10f), true, System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
        }
    }
}
