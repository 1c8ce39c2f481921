/*
 * A FarPoint Spread cell type that shows and edits dates as month/day/year text through one reused
 * date text box. Format and SetEditorValue render a DateTime as MM/DD/YYYY, or MM/DD/YY when
 * ShortYear is set, and Parse validates slashed text, returning DateTime.MinValue for anything it
 * rejects. GetEditorControl styles the box and records its text as the starting value. StopEditing
 * then rebuilds the typed digits into a date, compares the result with that starting value, and
 * raises the stop and change notifications. SetEditorValue keeps the incoming date so that
 * StopEditing can tell whether clearing the cell counts as a change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using System.Drawing;
using System.Threading;

namespace IxdaRix
{
    public class QUAMERADateTimeCellType2 : EditBaseCellType
    {
        #region Class Level Variables 
        /// <summary>
        /// Backing delegate list for the dateError event.
        /// </summary>
        private DateErrorDlgt dateErrorHandler;
        private DateChangeDlgt dateChangeHandler;
        /// <summary>
        /// Reset to false at the start of each StopEditing and set true when the typed digits fail
        /// to form a date.
        /// </summary>
        private bool _dateError;
        /// <summary>
        /// Set by StopEditing. It decides whether dateChangeHandler is invoked at the end of that
        /// same call.
        /// </summary>
        private bool _Change;
        private bool _shortYear;
        /// <summary>
        /// Editor text captured in GetEditorControl. StopEditing calls ToString on it, so
        /// GetEditorControl must run before StopEditing.
        /// </summary>
        private Object startval;
        /// <summary>
        /// Boxed DateTime from the last SetEditorValue. DateTime.MinValue here means the cell was
        /// empty.
        /// </summary>
        private Object existDate;
        private EventHandler editingCanceledHandler;
        private EventHandler editingStoppedHandler;
        #endregion Class Level Variables
        /// <summary>
        /// A single instance shared by every edit of this cell type, and all editor methods read
        /// and write it.
        /// </summary>
        private QUAMERADateTextBox2 _TB = new QUAMERADateTextBox2();
        /// <summary>
        /// Read once, when the instance is created, from the current thread's culture. Only
        /// CheckDateString uses it, while StopEditing applies its own fixed pivot of 60.
        /// </summary>
        private int TwoDigitYearCutoff = Thread.CurrentThread.CurrentCulture.Calendar.TwoDigitYearMax;
        
        #region Event Handling

        /// <summary>
        /// The add and remove accessors read the current list, build a new combined list, and swap
        /// it in only if the field still holds what was read.
        /// </summary>
        public event DateErrorDlgt dateError
        {
            add
            {
                DateErrorDlgt dateErrorDlgt;
                DateErrorDlgt dateErrorDlgt2 = dateErrorHandler;
                do
                {
                    dateErrorDlgt = dateErrorDlgt2;
                    DateErrorDlgt value2 = (DateErrorDlgt)Delegate.Combine(dateErrorDlgt, value);
                    // CompareExchange returns what the field held. If another subscription changed
                    // the field in between, the loop rebuilds from that newer list instead of
                    // overwriting it.
                    dateErrorDlgt2 = Interlocked.CompareExchange<DateErrorDlgt>(ref dateErrorHandler, value2, dateErrorDlgt);
                } while ((dateErrorDlgt2 != dateErrorDlgt));
            }
            remove
            {
                DateErrorDlgt dateErrorDlgt;
                DateErrorDlgt dateErrorDlgt2 = dateErrorHandler;
                do
                {
                    dateErrorDlgt = dateErrorDlgt2;
                    DateErrorDlgt value2 = (DateErrorDlgt)Delegate.Remove(dateErrorDlgt, value);
                    dateErrorDlgt2 = Interlocked.CompareExchange<DateErrorDlgt>(ref dateErrorHandler, value2, dateErrorDlgt);
                } while ((dateErrorDlgt2 != dateErrorDlgt));
            }
        }

        /// <summary>
        /// The same retry pattern as dateError. Subscribers run from StopEditing only when _Change
        /// is true, and they receive no arguments.
        /// </summary>
        public event DateChangeDlgt dateChange
        {
            add
            {
                DateChangeDlgt dateChangeDlgt;
                DateChangeDlgt dateChangeDlgt2 = dateChangeHandler;
                do
                {
                    dateChangeDlgt = dateChangeDlgt2;
                    DateChangeDlgt value2 = (DateChangeDlgt)Delegate.Combine(dateChangeDlgt, value);
                    dateChangeDlgt2 = Interlocked.CompareExchange<DateChangeDlgt>(ref dateChangeHandler, value2, dateChangeDlgt);
                } while ((dateChangeDlgt2 != dateChangeDlgt));
            }
            remove
            {
                DateChangeDlgt dateChangeDlgt;
                DateChangeDlgt dateChangeDlgt2 = dateChangeHandler;
                do
                {
                    dateChangeDlgt = dateChangeDlgt2;
                    DateChangeDlgt value2 = (DateChangeDlgt)Delegate.Remove(dateChangeDlgt, value);
                    dateChangeDlgt2 = Interlocked.CompareExchange<DateChangeDlgt>(ref dateChangeHandler, value2, dateChangeDlgt);
                } while ((dateChangeDlgt2 != dateChangeDlgt));
            }
        }

        /// <summary>
        /// Raised by CancelEditing with the text box as sender. The same retry pattern applies.
        /// </summary>
        public event EventHandler EditingCanceled
        {
            add
            {
                EventHandler eventHandler;
                EventHandler eventHandler2 = editingCanceledHandler;
                do
                {
                    eventHandler = eventHandler2;
                    EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler, value);
                    eventHandler2 = Interlocked.CompareExchange<EventHandler>(ref editingCanceledHandler, value2, eventHandler);
                } while ((eventHandler2 != eventHandler));
            }
            remove
            {
                EventHandler eventHandler;
                EventHandler eventHandler2 = editingCanceledHandler;
                do
                {
                    eventHandler = eventHandler2;
                    EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler, value);
                    eventHandler2 = Interlocked.CompareExchange<EventHandler>(ref editingCanceledHandler, value2, eventHandler);
                } while ((eventHandler2 != eventHandler));
            }
        }

        /// <summary>
        /// Raised by StopEditing with the text box as sender after a successful parse or a clear.
        /// </summary>
        public event EventHandler EditingStopped
        {
            add
            {
                EventHandler eventHandler;
                EventHandler eventHandler2 = editingStoppedHandler;
                do
                {
                    eventHandler = eventHandler2;
                    EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler, value);
                    eventHandler2 = Interlocked.CompareExchange<EventHandler>(ref editingStoppedHandler, value2, eventHandler);
                } while ((eventHandler2 != eventHandler));
            }
            remove
            {
                EventHandler eventHandler;
                EventHandler eventHandler2 = editingStoppedHandler;
                do
                {
                    eventHandler = eventHandler2;
                    EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler, value);
                    eventHandler2 = Interlocked.CompareExchange<EventHandler>(ref editingStoppedHandler, value2, eventHandler);
                } while ((eventHandler2 != eventHandler));
            }
        }
        #endregion

        #region Properties
        public bool ShortYear
        {
            get { return _shortYear; }
            // Setting true limits the box to 8 characters, enough for "12/31/24". Setting false
            // leaves MaxLength unchanged.
            set
            {
                _shortYear = value;
                if (_shortYear)
                {
                    _TB.MaxLength = 8;
                }
            }
        }
        #endregion Properties

        #region Constructors
        public QUAMERADateTimeCellType2()
        {
            
            // GetEditorControl sets this alignment again whenever it receives an appearance.
            _TB.TextAlign = HorizontalAlignment.Center;
        }

        #endregion Constructors 
        #region Methods
        /// <summary>
        /// Any value that is not a DateTime, null included, displays as an empty string.
        /// </summary>
        public override string Format(object obj)
        {
            if (obj is DateTime)
            {
                DateTime date = Convert.ToDateTime(obj);
                String formatedDate;
                if (!_shortYear)
                {
                    // For example, 3 July 2024 becomes "07/03/2024".
                    formatedDate = String.Concat(date.Month.ToString().PadLeft(2,'0'), "/", date.Day.ToString().PadLeft(2, '0'), "/", date.Year.ToString().PadLeft(4, '0'));
                }
                else
                {
                    // A four-digit year is cut to its last two digits, so 2024 gives "07/03/24".
                    formatedDate = String.Concat(date.Month.ToString().PadLeft(2, '0'), "/", date.Day.ToString().PadLeft(2, '0'), "/", date.Year.ToString().Length == 4 ? date.Year.ToString().Substring(2) : date.ToString().PadLeft(2, '0'));
                }
                return formatedDate;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Invalid text comes back as DateTime.MinValue rather than null, the same marker
        /// SetEditorValue treats as empty.
        /// </summary>
        public override object Parse(string s)
        {
            return CheckDateString(s);
        }
        /// <summary>
        /// Expects the parts in the order month, day, year. The year is worked out before the day,
        /// because the February limit depends on whether the mapped year is a leap year.
        /// </summary>
        private DateTime CheckDateString(string _text)
        {
            int month = 0;
            int day = 0;
            int year = 0;

            String[] dateSplit = _text.Split('/');
            int splitCount = dateSplit.Count();
            // "1/2" and "1/2/3/4" both return MinValue.
            if (splitCount != 3) { return DateTime.MinValue; }

            if (isInt(dateSplit[0].Trim()))
            {
                month = Convert.ToInt32(dateSplit[0].Trim());
                if (month < 1 || month > 12) { return DateTime.MinValue; } // proper month check
            }
            if (isInt(dateSplit[2].Trim()))
            {
                year = Convert.ToInt32(dateSplit[2].Trim()); // year digit check
                // The cutoff is the culture's TwoDigitYearMax minus 2000. With 2029 the cutoff is
                // 29, so "24" gives 2024 and "75" gives 1975. Only years typed as two digits are
                // mapped, so "05" gives 2005 and "5" stays year 5.
                if (dateSplit[2].Trim().Length == 2 && year >= TwoDigitYearCutoff - 2000)
                {
                    year = 1900 + year;
                }
                else if (dateSplit[2].Trim().Length == 2 && year < TwoDigitYearCutoff - 2000)
                {
                    year = 2000 + year;
                }
            }

            // A part that is not all digits leaves its field at 0, and the check before the return
            // rejects it.
            if (isInt(dateSplit[1].Trim()))
            {
                day = Convert.ToInt32(dateSplit[1].Trim());
                // Months with 31 days.
                if (InList(month, new int[] { 1, 3, 5, 7, 8, 10, 12 }))
                {
                    if (day < 1 || day > 31) { return DateTime.MinValue; }
                }
                // Months with 30 days.
                if (InList(month, new int[] { 4, 6, 9, 11 }))
                {
                    if (day < 1 || day > 30) { return DateTime.MinValue; }
                }
                // The Gregorian leap rule is a year divisible by 400, or divisible by 4 but not by
                // 100. So 2000 allows 29 February and 1900 does not.
                if (month == 2 && ((year % 400 == 0) || (year % 100 != 0 && year % 4 == 0)))
                {
                    if (day < 1 || day > 29) { return DateTime.MinValue; }
                }

                // The exact complement of the leap test above, giving the 28-day limit. For
                // example, "2/29/23" maps to 2023 and returns MinValue.
                if (month == 2 && ((year % 400 != 0) && (year % 100 == 0 || year % 4 != 0)))
                {
                    if (day < 1 || day > 28) { return DateTime.MinValue; }
                }
            }
            // Catches parts left at 0, such as "ab/01/2024", and a typed zero such as "00/10/2024"
            // passes through to this check.
            if (month < 1 || day < 1 || year < 1) { return DateTime.MinValue; }
            return new DateTime(year, month, day);
        }
        private bool InList(int item, int[] list)
        {
            return list.Contains(item);
        }
        /// <summary>
        /// Returns true only for a non-empty string of digits. Signs and spaces fail, so "-1" and
        /// "" are false.
        /// </summary>
        private bool isInt(string x)
        {
            bool ret = x.Length > 0;
            foreach (char c in x)
            {
                if (!char.IsDigit(c))
                {
                    ret = false;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Serializes only the editor's current text under the key "Text".
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            System.Console.WriteLine("GetObjectData");
            info.AddValue("Text", _TB.Text);
        }

        /// <summary>
        /// The Spread-side cancel notification is fired only when this class has its own
        /// subscriber.
        /// </summary>
        public override void CancelEditing()
        {
            System.Console.WriteLine("CancelEditing");
            if (editingCanceledHandler != null)
            {
                editingCanceledHandler(_TB, EventArgs.Empty);
                base.FireEditingCanceled();
            }
        }

        /// <summary>
        /// With a null appearance the styling is skipped, but the starting text is still captured.
        /// </summary>
        public override Control GetEditorControl(FarPoint.Win.Spread.Appearance appearance, float zoomFactor)
        {
            System.Console.WriteLine("GetEditorControl");
            if (appearance != null)
            {
                // A transparent colour in the appearance leaves the box's existing colour in
                // place.
                if (appearance.BackColor != Color.Transparent)
                    _TB.BackColor = appearance.BackColor;
                if (appearance.ForeColor != Color.Transparent)
                    _TB.ForeColor = appearance.ForeColor;
                Font font = appearance.Font;
                // The font is scaled by the zoom factor, so a 10 pt font at zoom 1.5 becomes 15
                // pt.
                if (zoomFactor != 1.0f)
                {
                    float sizeInPoints = (float)(appearance.Font.Size * zoomFactor);
                    font = new Font(appearance.Font.FontFamily, sizeInPoints, appearance.Font.Style);
                }
                _TB.Font = font;
                _TB.SelectionStart = 0;
                _TB.SelectionLength = 0;
                _TB.TextAlign = HorizontalAlignment.Center;
                // Removing the handler before adding it keeps repeated GetEditorControl calls from
                // stacking duplicate KeyDown handlers.
                _TB.KeyDown -= new KeyEventHandler(_TB_KeyDown);
                _TB.KeyDown += new KeyEventHandler(_TB_KeyDown);

                
            }
            // This text is the baseline that StopEditing compares against to decide whether the
            // date changed.
            startval = _TB.Text;
            return _TB;
        }

        private void _TB_KeyDown(object sender, KeyEventArgs e)
        {
            System.Console.WriteLine(e.KeyCode.ToString());
        }

        /// <summary>
        /// Returns the text box's DateOut property, not the text parsed by StopEditing.
        /// </summary>
        public override Object GetEditorValue()
        {
            System.Console.WriteLine("GetEditorValue");
            if (_TB == null)
            {
                return null;
            }
            return _TB.DateOut;
        }

        /// <summary>
        /// The preferred size is simply the editor's current size.
        /// </summary>
        public override Size GetPreferredSize(Control editor)
        {
            System.Console.WriteLine("GetPreFerredSize");
            return editor.Size;
        }

        public override Cursor GetReservedCursor(object o)
        {
            System.Console.WriteLine("GetReservedCursor");
            return Cursors.IBeam;
        }

        /// <summary>
        /// Returns true for every key.
        /// </summary>
        public override bool IsReservedKey(KeyEventArgs e)
        {
            return true;
        }

        /// <summary>
        /// Null means no location in the cell is reserved.
        /// </summary>
        public override object IsReservedLocation(Graphics g, int x, int y, Rectangle rc, FarPoint.Win.Spread.Appearance appearance, object value, float zoomFactor)
        {
            return null;
        }

        /// <summary>
        /// Null and DateTime values are valid. A TextBox value is cast to QUAMERADateTextBox2, its
        /// DateOut is read, and the result is true. Any other type is invalid.
        /// </summary>
        public override bool IsValid(object value)
        {
            System.Console.WriteLine("IsValid");
            if (value != null)
            {
                if (value.GetType() == typeof(DateTime))
                {
                    return true;
                }
                else if (value is TextBox)
                {
                    QUAMERADateTextBox2 tb = (QUAMERADateTextBox2)value;
                    DateTime tbDate = tb.DateOut;
                    return true;
                }
                else return false;
            }
            return true;
        }

        public override void SetEditorValue(object value)
        {
            System.Console.WriteLine("SetEditorValue");
            // Convert.ToDateTime returns DateTime.MinValue for null, so a null value also clears
            // the box.
            DateTime dateval = Convert.ToDateTime(value);
            existDate = dateval;

            // MinValue is the empty marker. The box is cleared and SendBack is left untouched.
            if (dateval == DateTime.MinValue)
            {
                _TB.Text = "";
                return;
            }
            string dateout = "";
            if (!_shortYear)
            {
                dateout = string.Concat(dateval.Month.ToString().PadLeft(2, '0'), "/", dateval.Day.ToString().PadLeft(2, '0'), "/", dateval.Year.ToString().PadLeft(4, '0'));
            }
            else
            {
                // The same two-digit rule as Format, so 2024 shows as "24".
                dateout = string.Concat(dateval.Month.ToString().PadLeft(2, '0'), "/", dateval.Day.ToString().PadLeft(2, '0'), "/", dateval.Year.ToString().Length == 4 ? dateval.Year.ToString().Substring(2) : dateval.ToString().PadLeft(2, '0'));
            }
            _TB.Text = dateout;
            _TB.SendBack = true;
        }

        public override void ShowSubEditor()
        {
            System.Console.WriteLine("ShowSubEditor");
        }
        
        /// <summary>
        /// Only the selection is handled here, and selectAll highlights the whole current text.
        /// </summary>
        public override void StartEditing(EventArgs e, bool selectAll, bool autoClipboard)
        {
            System.Console.WriteLine("StartEditing");
            if (selectAll)
            {
                _TB.SelectAll();
            }
        }

        /// <summary>
        /// Strips slashes and dashes, then accepts 6 digits as MMDDYY or 8 digits as MMDDYYYY. Any
        /// other length returns false without raising any event.
        /// </summary>
        public override bool StopEditing()
        {
            System.Console.WriteLine("StopEditing");
            _dateError = false;
            DateTime dateResult = DateTime.MinValue;
            int month, day, year;
            month = day = year = 0;
            String stringValue = _TB.Text.Replace("/", "").Replace("-", "").Trim();
            if (stringValue.Length > 0)
            {
                try
                {
                    switch (stringValue.Length)
                    {
                        
                        // For example, "07/03/24" becomes "070324", which splits into month 7, day
                        // 3 and year 24.
                        case 6:
                            month = Convert.ToInt32(stringValue.Substring(0, 2));
                            day = Convert.ToInt32(stringValue.Substring(2, 2));
                            year = Convert.ToInt32(stringValue.Substring(4, 2));
                            // Fixed pivot at 60: "59" becomes 2059 and "60" becomes 1960,
                            // independent of TwoDigitYearCutoff.
                            if (year < 60)
                            {
                                year = 2000 + year;
                            }
                            else
                            {
                                year = 1900 + year;
                            }
                            break;
                        case 8:
                            month = Convert.ToInt32(stringValue.Substring(0, 2));
                            day = Convert.ToInt32(stringValue.Substring(2, 2));
                            year = Convert.ToInt32(stringValue.Substring(4, 4));
                            break;
                        default:
                            return false;
                    }
                    // An impossible date such as month 13 or 31 April throws here. Non-digit text
                    // throws earlier in Convert.ToInt32. Both cases land in the catch, which sets
                    // _dateError and returns false.
                    dateResult = new DateTime(year, month, day);
                    if (!_shortYear)
                    {
                        _TB.Text = String.Concat((dateResult.Month).ToString().PadLeft(2,'0'), "/", (dateResult.Day).ToString().PadLeft(2, '0'), "/", dateResult.Year.ToString().PadLeft(4, '0'));
                    }
                    else
                    {
                        _TB.Text = String.Concat((dateResult.Month).ToString().PadLeft(2, '0'), "/", (dateResult.Day).ToString().PadLeft(2, '0'), "/", dateResult.Year.ToString().Substring(2));
                    }
                    // The comparison is on rebuilt text. Typing "7/3/24" over "07/03/2024"
                    // produces the same text, so it is not a change.
                    if (startval.ToString().Equals(_TB.Text))
                {
                        _Change = false;
                }
                else
                {
                        _Change = true;
                    }
                
                }
                catch
                {
                    _dateError = true;
                        return false;
                }
                
            }
            else
            {
                // existDate is set in SetEditorValue to a boxed DateTime. Clearing the cell counts
                // as a change only when that value was not the empty marker.
                _Change = existDate is DateTime && (DateTime)existDate != DateTime.MinValue;
                _TB.Text = "";
            }
            // EditingStopped and Spread's own stop notification both fire only when this class has
            // a subscriber.
            if (editingStoppedHandler != null)
            {
                editingStoppedHandler(_TB, EventArgs.Empty);
                base.FireEditingStopped();
            }
            // The change notification runs after the stop notification, and only when _Change was
            // set during this call.
            if (_Change && dateChangeHandler != null)
            {
                dateChangeHandler();
            }
            return true;
        }
        /// <summary>
        /// Takes no arguments, so subscribers must read the cell themselves to learn the new date.
        /// </summary>
        public delegate void DateChangeDlgt();
        /// <summary>
        /// Signature of dateError subscribers, which receive a single error flag.
        /// </summary>
        public delegate void DateErrorDlgt(bool Error);
        #endregion
    }
}
