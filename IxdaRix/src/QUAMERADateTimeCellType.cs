/*
 * Spread cell type that edits dates through a single QUAMERADateTextBox that is reused for every
 * edit. SetEditorValue writes a DateTime into the box as MM/dd/yyyy, or as MM/dd/yy when ShortYear
 * is on, and keeps that text as the start value. StopEditing parses the box text back, expands
 * two-digit years, rewrites the text with a four-digit year and compares the result with the start
 * value. Results are reported through events: dateError for parse failures, EditingStopped and
 * dateChange for a finished edit and a changed date, and EditingCanceled for an abandoned invalid
 * edit.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Drawing;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread;
using Appearance = FarPoint.Win.Spread.Appearance;


namespace IxdaRix
{
    public class DMIDateTimeCellType : DateTimeCellType, IEditor
    {
        private QUAMERADateTextBox _TB = new QUAMERADateTextBox();
        HorizontalAlignment _horali = HorizontalAlignment.Center;
        bool _dateError;
        bool _Change;
        bool _shortYear;
        /// <summary>
        /// Box text as set by SetEditorValue; StopEditing compares it with the committed date to
        /// set _Change.
        /// </summary>
        object startval;
        /// <summary>
        /// Last date passed to SetEditorValue, which lets StopEditing tell whether clearing the box
        /// removed a real date.
        /// </summary>
        object existDate = null;

        public delegate void DateErrorDlgt(bool Error);
        public event DateErrorDlgt dateError;

        public delegate void DateChangeDlgt();
        public event DateChangeDlgt dateChange;

        public event EventHandler EditingCanceled;
        public event EventHandler EditingStopped;

        public bool ShortYear
        {
            get { return _shortYear; }
            // Only switching ShortYear on changes the box, shortening MaxLength to 8 for MM/dd/yy.
            set 
            { 
                _shortYear = value;
                if (_shortYear) {
                    _TB.MaxLength = 8;
                }
            }
        }

        public HorizontalAlignment TextAlien { get { return _horali; } set { _horali = value; } }
        
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Text", _TB.Text);            
        }
        /// <summary>
        /// Text that parses is committed through StopEditing rather than dropped. Otherwise,
        /// non-empty text is flagged as an error before EditingCanceled and dateError fire, and
        /// because EditingCanceled is called without a null check, a handler must be attached.
        /// </summary>
        public override void CancelEditing()
        {

            if (IsValid(_TB))
            {
                StopEditing();
            }
            else
            {
                if (_TB.Text.Length > 0)
                {
                    _dateError = true;
                }
                EditingCanceled(null, null);
                if (dateError != null) {
                    dateError(_dateError);
                }
            }
        }

        public override System.Windows.Forms.Control GetEditorControl(Appearance appearance, float zoomFactor)
        {
            Console.WriteLine("GetEditorControl");
            // Copies only non-transparent colours, scales the font by the zoom (12pt at 1.5
            // becomes 18pt), puts the caret at the start and applies TextAlien; with no
            // appearance, the box is returned unchanged.
            if (appearance != null)
            {
                if (appearance.BackColor != Color.Transparent)
                {
                    _TB.BackColor = appearance.BackColor;
                }
                if (appearance.ForeColor != Color.Transparent)
                {
                    _TB.ForeColor = appearance.ForeColor;
                }
                System.Drawing.Font newFont = appearance.Font;
                if (zoomFactor != 1)
                {
                    float newsize = appearance.Font.Size * zoomFactor;
                    newFont = new System.Drawing.Font(appearance.Font.FontFamily, newsize, appearance.Font.Style);
                }
                _TB.Font = newFont;
                _TB.SelectionStart = 0;
                _TB.SelectionLength = 0;
                _TB.TextAlign = _horali;
            }
            return _TB;
        }
        public override object GetEditorValue()
        {
            try
            {
                // The invariant culture reads the text as month/day/year, and any text that does
                // not parse, including an empty box, returns null.
                return Convert.ToDateTime(_TB.Text, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch
            {
                return null;
            }
        }
        public override System.Drawing.Size GetPreferredSize(Control editor)
        {
            return editor.Size;
        }
        public override System.Windows.Forms.Cursor GetReservedCursor(object o)
        {
            return Cursors.IBeam;
        }
        public override bool IsReservedKey(System.Windows.Forms.KeyEventArgs e)
        {
            return false;
        }
        public override object IsReservedLocation(System.Drawing.Graphics g, int x, int y, System.Drawing.Rectangle rc, Appearance appearance, object value, float zoomFactor)
        {
            return null;
        }
        public override bool IsValid(object value)
        {
            // Null and DateTime values are valid; anything else is cast to TextBox and parsed with
            // the current culture, and any failure, including a failed cast, returns false.
            if (value != null && value.GetType() == typeof(DateTime))
            {
                return true;
            }

            if (value != null )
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
               
            } else
            {
                return true;
            }
       
        }
        public override void SetEditorValue(object value)
        {
            Console.WriteLine("setEditorValue");
            // A null value converts to DateTime.MinValue, which is shown as an empty box.
            DateTime dt = Convert.ToDateTime(value);
           
            existDate = dt;
           
            
            if (dt == DateTime.MinValue)
            {
                _TB.Text = "";
                
            }
            else
            {
                if (!_shortYear) {
                    _TB.Text = dt.Month.ToString().PadLeft(2, '0') + "/" + dt.Day.ToString().PadLeft(2, '0') + "/" + dt.Year.ToString().PadLeft(4, '0');
                } else {
                    // The short form keeps the year digits after the first two, so 2024 becomes
                    // "24".
                    _TB.Text = dt.Month.ToString().PadLeft(2, '0') + "/" + dt.Day.ToString().PadLeft(2, '0') + "/" + dt.Year.ToString().Substring(2);    
                }
            }
            startval = _TB.Text;
        }
        public override void ShowSubEditor() { }
        public override void StartEditing(EventArgs e, bool selectAll, bool autoClipboard)
        {
            if (selectAll) {
                _TB.SelectAll();
            }
        }
        public override bool StopEditing()
        {
            _dateError = false;

            if (dateError != null)
            {
                dateError(_dateError);
            }

            DateTime dt = DateTime.MinValue;
            int m = 0;
            int d = 0;
            int y = 0;

            string[] chardat;
            Boolean rc;


            if (_TB.Text.Length > 0)
            {
                try
                {

                    // Parts 0, 1 and 2 are read as month, day and year, and extra parts are
                    // ignored. A missing month or day stays 0 and the DateTime constructor throws,
                    // while a missing year stays 0 and the pivot below turns it into 2000.
                    chardat = _TB.Text.Split('/');

                    for (int i = 0; i < chardat.Count(); i++)
                    {
                        if (i == 0)
                        {
                            m = Convert.ToInt32(chardat[i]);
                        }
                        if (i == 1)
                        {
                            d = Convert.ToInt32(chardat[i]);
                        }
                        if (i == 2)
                        {
                            y = Convert.ToInt32(chardat[i]);
                        }
                    }
                    // Years with fewer than four digits pivot at 60: 24 becomes 2024 and 85
                    // becomes 1985.
                    if (y.ToString().Length < 4)
                    {
                        if (y < 60)
                        {
                            y = 2000 + y;
                        }
                        else
                        {
                            y = 1900 + y;
                        }
                    }
                    dt = new DateTime(y, m, d);
                    // The box is rewritten with a four-digit year even when ShortYear is on, so
                    // "3/5/24" becomes "03/05/2024".
                    _TB.Text = dt.Month.ToString().PadLeft(2, '0') + "/" + dt.Day.ToString().PadLeft(2, '0') + "/" + dt.Year.ToString().PadLeft(4, '0');

                    // Only the date parts of the start and new values are compared; an empty start
                    // value makes any parsed date count as a change.
                    if (startval.ToString().Length > 0)
                    {
                        DateTime startdt = DateTime.Parse(startval.ToString(), System.Globalization.CultureInfo.InvariantCulture);
                        if ((startdt.ToShortDateString()).Equals(DateTime.Parse(_TB.Text, System.Globalization.CultureInfo.InvariantCulture).ToShortDateString()))
                        {
                            _Change = false;
                        }
                        else
                        {
                            Console.WriteLine("changed date is" + dt.ToString());
                            _Change = true;
                        }

                    }
                    else
                    {
                        Console.WriteLine("changed date is" + dt.ToString());
                        _Change = true;
                    }
                }
                catch
                {
                    // On a parse or range failure, the error is reported and false is returned
                    // before EditingStopped or dateChange can be raised.
                    _dateError = true;
                    if (dateError != null) {
                        dateError(_dateError);
                    }
                    rc = false;
                    return rc;
                }

            }
            else
            {
                // An empty box counts as a change only when the cell held a date other than
                // DateTime.MinValue before editing.
                _Change = existDate != null && (DateTime)existDate != DateTime.MinValue;
                _TB.Text = "";
            }
            // EditingStopped is called without a null check, so a handler must be attached;
            // dateChange follows only when the date changed.
            EditingStopped(null, null);
            if (_Change && dateChange != null) {
                dateChange();
            }
            return true;
        }
    }
}
