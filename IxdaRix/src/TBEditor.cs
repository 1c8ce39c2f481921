/*
 * Edits a date as text in a single date text box for a FarPoint Spread cell and turns what is
 * typed into a normalized month/day/year string. The host gets the control from GetEditorControl,
 * fills it with SetEditorValue and reads it back through GetEditorValue. StopEditing parses and
 * rewrites the text and raises EditingStopped on success. CancelEditing either commits through
 * StopEditing or raises EditingCanceled and reports the error flag. The _shortYear flag is shared
 * by the display, parse and read-back paths, so two-digit years show as yy and read back in the
 * same 2000–2059 window.
 */
using System;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread;
using Appearance = FarPoint.Win.Spread.Appearance;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;

namespace IxdaRix
{
    /// <summary>
    /// Stand-alone editor that uses the same date text box but parses the text by digit count
    /// instead of by slash positions.
    /// </summary>
    public class TBEditor : IEditor, ISerializable
    {
        private QUAMERADateTextBox _TB = new QUAMERADateTextBox();
        /// <summary>
        /// Set by a failed parse in StopEditing or by CancelEditing on invalid nonempty text,
        /// cleared only at the start of StopEditing, and reported through dateError.
        /// </summary>
        bool _dateError;
        bool _shortYear;

        public delegate void DateErrorDlgt(bool Error);
        /// <summary>
        /// Raised only from CancelEditing, carrying the current _dateError value.
        /// </summary>
        public event DateErrorDlgt dateError;

        public event EventHandler EditingCanceled;
        public event EventHandler EditingStopped;

        public bool ShortYear
        {
            get { return _shortYear; }
            // Setting true limits input to eight characters, enough for mm/dd/yy; setting false
            // leaves MaxLength at whatever it already was.
            set { 
                _shortYear = value;
                if (_shortYear) {
                    _TB.MaxLength = 8;
                }
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only the text box text is stored, under the name Text.
            info.AddValue("Text", _TB.Text);
        }
        public void CancelEditing()
        {
            // IsValid receives the text box itself, so its text is checked with DateTime.Parse
            // under the current culture, and parseable text is committed rather than dropped.
            if (IsValid(_TB))
            {
                StopEditing();
            }
            else
            {
                // Empty text leaves _dateError as the last StopEditing left it.
                if (_TB.Text.Length > 0) {
                    _dateError = true;
                }
                EditingCanceled(null, null);
                if (dateError != null) {
                    dateError(_dateError);
                }
            }

        }
        public System.Windows.Forms.Control GetEditorControl(Appearance appearance, float zoomFactor)
        {
            if (appearance != null)
            {
                // Transparent colors are skipped, so the box keeps its previous colors.
                if (appearance.BackColor != Color.Transparent)
                {
                    _TB.BackColor = appearance.BackColor;
                }
                if (appearance.ForeColor != Color.Transparent)
                {
                    _TB.ForeColor = appearance.ForeColor;
                }
                System.Drawing.Font newFont = appearance.Font;
                // Example: a 10-point font at zoom 1.5 becomes 15 points; at zoom 1 the appearance
                // font is used as is.
                if (zoomFactor != 1)
                {
                    float newsize = appearance.Font.Size * zoomFactor;
                    newFont = new System.Drawing.Font(appearance.Font.FontFamily, newsize, appearance.Font.Style);
                }
                _TB.Font = newFont;
                _TB.SelectionStart = 0;
                _TB.SelectionLength = 0;
            }
            // A null appearance returns the box with its earlier styling.
            return _TB;
        }
        
        public object GetEditorValue()
        {
            try
            {
                // The invariant culture is read-only, so a clone is needed before TwoDigitYearMax
                // can be changed.
                CultureInfo ci = (CultureInfo)CultureInfo.InvariantCulture.Clone();
                if (_shortYear)
                {
                    // With a maximum of 2059, 24 reads as 2024 and 75 as 1975, matching the pivot
                    // in StopEditing.
                    ci.DateTimeFormat.Calendar.TwoDigitYearMax = 2059;
                }
                DateTime dt = Convert.ToDateTime(_TB.Text, ci);

                return dt;
            }
            catch
            {
                // Unparseable or empty text yields null instead of an exception.
                return null;
            }
        }
        public Size GetPreferredSize(Control editor)
        {
            // The editor keeps whatever size the host gave it.
            return editor.Size;
        }
        public Cursor GetReservedCursor(object o)
        {
            return Cursors.IBeam;
        }
        public bool IsReservedKey(KeyEventArgs e)
        {
            // No key is claimed by the editor.
            return false;
        }
        public object IsReservedLocation(Graphics g, int x, int y, Rectangle rc, Appearance appearance, object value, float zoomFactor)
        {
            return null;
        }
        public bool IsValid(object value)
        {
            // A DateTime value is valid as is; null also returns true through the final branch.
            if (value != null && value.GetType() == typeof(DateTime))
            {
                return true;
            }

            // ToString of a TextBox includes its type name, so it is never empty, and a box with
            // empty text still goes to DateTime.Parse and is reported invalid.
            if (value != null && value.ToString().Length > 0)
            {
                try
                {
                    TextBox tb = (TextBox)value;
                    DateTime.Parse(tb.Text);
                    return (true);
                }
                catch
                {
                    return (false);
                }
            } else {
                return true;
            }


        }
        /// <summary>
        /// Unlike the cell type, this editor keeps no start value and raises no change event.
        /// </summary>
        public void SetEditorValue(object value)
        {
            // Convert.ToDateTime maps null to DateTime.MinValue, so a null or minimum value shows
            // as an empty box.
            DateTime dt = Convert.ToDateTime(value);
            if (dt == DateTime.MinValue)
            {
                _TB.Text = "";
            }
            else
            {
                // Example: March 5, 2024 shows as 03/05/2024, or as 03/05/24 when ShortYear is
                // set.
                if (!_shortYear) {
                    _TB.Text = dt.Month.ToString().PadLeft(2, '0') + "/" + dt.Day.ToString().PadLeft(2, '0') + "/" + dt.Year.ToString().PadLeft(4, '0');
                }
                else
                {
                    _TB.Text = dt.Month.ToString().PadLeft(2, '0') + "/" + dt.Day.ToString().PadLeft(2, '0') + "/" + dt.Year.ToString().Substring(2);
                }
            }

        }
        public void ShowSubEditor()
        {
            {
            }
        }
        public void StartEditing(EventArgs e, bool selectAll, bool autoClipboard)
        {
            if (selectAll)
            {
                _TB.SelectAll();
            }
        }
        public bool StopEditing()
        {
            _dateError = false;

            DateTime dt = DateTime.MinValue;
            int m = 0;
            int d = 0;
            int y = 0;

            // Slashes, dashes and outer spaces are removed after month and day are padded to two
            // digits, so the digit count decides the layout: six digits read as mmddyy and eight as mmddyyyy.
            string datestr = _TB.Text.Replace("/", "").Replace("-", "").Trim();
            // Example: 3/5/24 splits into 3, 5 and 24 and becomes 030524; text without separators
            // keeps the stripped form.
            string[] parts = _TB.Text.Trim().Split('/', '-');
            if (parts.Length == 3)
            {
                // Only month and day are padded and the year is taken as typed, so 3/5/2024 gives
                // eight digits while 3/5/024 gives seven and falls to the default case.
                datestr = parts[0].PadLeft(2, '0') + parts[1].PadLeft(2, '0') + parts[2];
            }
            Boolean rc;


            if (datestr.Length > 0)
            {
                try
                {

                    switch (datestr.Length)
                    {
                        case 6:
                            // Non-digit characters make Convert.ToInt32 throw, and the catch turns
                            // that into a date error.
                            m = Convert.ToInt32(datestr.Substring(0, 2));
                            d = Convert.ToInt32(datestr.Substring(2, 2));
                            y = Convert.ToInt32(datestr.Substring(4, 2));
                            // Two-digit years use a pivot of 60: 00–59 become 2000–2059 and 60–99
                            // become 1960–1999.
                            if (y < 60)
                            {
                                y = 2000 + y;
                            }
                            else
                            {
                                y = 1900 + y;
                            }
                            break;
                        case 8:
                            m = Convert.ToInt32(datestr.Substring(0, 2));
                            d = Convert.ToInt32(datestr.Substring(2, 2));
                            // Example: 12311999 gives month 12, day 31, year 1999.
                            y = Convert.ToInt32(datestr.Substring(4, 4));
                            break;
                        default:
                            // Any other digit count returns false without setting _dateError, so
                            // the host gets no error signal for it.
                            return (false);
                    }
                    // An out-of-range month or day throws here, and the catch sets _dateError.
                    // This class never raises dateError from StopEditing.
                    dt = new DateTime(y, m, d);
                    // Success rewrites the text in normalized form, so 3/5/24 becomes 03/05/2024.
                    if (!_shortYear)
                    {
                        _TB.Text = dt.Month.ToString().PadLeft(2, '0') + "/" + dt.Day.ToString().PadLeft(2, '0') + "/" + dt.Year.ToString().PadLeft(4, '0');
                    }
                    else
                    {
                        _TB.Text = dt.Month.ToString().PadLeft(2, '0') + "/" + dt.Day.ToString().PadLeft(2, '0') + "/" + dt.Year.ToString().Substring(2);
                    }
                }
                catch
                {
                    _dateError = true;
                    // Failure returns before EditingStopped is raised, so the box keeps the
                    // invalid text.
                    rc = false;
                    return rc;
                }

            }
            else
            {
                // Empty input clears the box and still counts as a successful stop.
                _TB.Text = "";
            }
            // EditingStopped is raised without a null check, so a handler must be attached.
            EditingStopped(this, null);

                return true;
            

        }
    }
}
