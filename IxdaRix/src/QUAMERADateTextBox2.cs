/*
 * A Windows Forms text box for typing a date as month/day/year, with slashes at indexes 2 and 5,
 * plus a parser that turns its text into a DateTime. Each key runs through three handlers in
 * order. OnKeyDown notes a lone Ctrl modifier. OnKeyPress copies Text into a 10-char buffer,
 * blocks non-digits, and records the caret index and the typed char. OnKeyUp writes that char into
 * the buffer, rebuilds Text from it and moves the caret. DateOut parses the current Text on each
 * read and yields DateTime.MinValue for anything it rejects.
 */
namespace IxdaRix
{
    using System;
    using System.Linq;
    using System.Text;
    using System.Runtime.InteropServices;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Globalization;
    using System.Threading;


    public class QUAMERADateTextBox2 : TextBox
    {
        /// <summary>
        /// Buffer index where OnKeyUp writes the next char; OnKeyPress sets it from the caret, then
        /// OnKeyUp advances it past slashes.
        /// </summary>
        int charPos;
        bool _sendBack;
        /// <summary>
        /// True while a Ctrl combination is in progress, which lets OnKeyPress pass non-digit
        /// chars; the next key up clears it.
        /// </summary>
        bool ctrl;

        public bool SendBack
        {
            get { return _sendBack; }
            set { _sendBack = value; }
        }

        [DllImport("user32")]
        private static extern IntPtr SendMessage(HandleRef hWnd, int msg, int wParam, int lParam);
        [DllImport("user32")]
        static extern int GetCaretPos(ref Point lpPoint);

        /// <summary>
        /// Win32 edit-control message ids sent by GetCaretLCPosition.
        /// </summary>
        int EM_LINEINDEX = 0xBB;
        int EM_LINEFROMCHAR = 0xC9;
        int EM_GETSEL = 0xB0;

        public  QUAMERADateTextBox2()
        {
            // Ten chars fit mm/dd/yyyy, and the code that fills and reads buffer relies on Text
            // never exceeding its 10 slots.
            MaxLength = 10;
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            Console.WriteLine(e.KeyData);
            base.OnKeyDown(e);
            if (e.Modifiers == Keys.Control)
            {
                ctrl = true;
            }
        }
        /// <summary>
        /// Working copy of the text that OnKeyPress lays out with spaces and with slashes at 2 and
        /// 5; the first char that is neither a digit nor a slash ends the text OnKeyUp builds.
        /// </summary>
        char[] buffer = new char[10];
        public DateTime DateOut
        {
            get
            {
                return CheckDateString(Text);
            }
        }
        DateTime _dateOut = DateTime.MinValue;
        /// <summary>
        /// Read once when the control is built, from the culture of the creating thread.
        /// </summary>
        int TwoDigitYearCutoff = System.Threading.Thread.CurrentThread.CurrentCulture.Calendar.TwoDigitYearMax;
        /// <summary>
        /// Splits on '/' and reads the parts as month, day and year. Any count other than three
        /// parts, a month outside 1 to 12, or a day too large for its month returns
        /// DateTime.MinValue. For example "02/29/2023" gives month 2 and year 2023, which is not a
        /// leap year, so day 29 fails the 28-day check.
        /// </summary>
        private DateTime CheckDateString(string _text)
        {
            int day;
            int year;
            int month;
            string[] strs = _text.Split(new char[] {'/'});

            if (strs.Count() != 3)
            {
                return DateTime.MinValue;
            }


            month = year = day = 0;
           
            if (isInt(strs[0].Trim()))
            {
                month = Convert.ToInt32(strs[0].Trim());
                if (month <1 || month >12)
                {
                    return DateTime.MinValue;
                }
            }

            // Year is read before day because February's limit depends on it. A year that is not
            // two digits long is kept as typed, so "5" stays year 5.
            if (isInt(strs[2].Trim()))
            {
                year = Convert.ToInt32(strs[2].Trim());
                // The cutoff is the culture's TwoDigitYearMax less 2000. With 2029, a year of 29
                // to 99 becomes 1929 to 1999, and 10 to 28 becomes 2010 to 2028. A typed "05"
                // has two typed digits, so it becomes 2005.
                if (strs[2].Trim().Length == 2 && year >= TwoDigitYearCutoff - 2000)
                {
                    year = 1900 + year;
                }
                else if (strs[2].Trim().Length == 2 && year < TwoDigitYearCutoff - 2000)
                {
                    year = 2000 + year;
                }
            }

            if (isInt(strs[1].Trim()))
            {
                day = Convert.ToInt32(strs[1].Trim());
                if (InList(month, new int[] { 1, 3, 5, 7, 8, 10, 12 }))
                {
                    if (day < 1 || day > 31)
                    {
                        return DateTime.MinValue;
                    }
                }
                if (InList(month, new int[] { 4, 6, 9, 11 }))
                {
                    if (day < 1 || day > 30)
                    {
                        return DateTime.MinValue;
                    }
                }
                // Gregorian leap rule: divisible by 400, or by 4 but not by 100. So 2000 allows 29
                // days and 1900 only 28.
                if (month == 2 && (year %400==0 || (year%100!=0 && year%4==0)))
                {
                    if (day < 1 || day > 29)
                    {
                        return DateTime.MinValue;
                    }
                }
                if (month == 2 && year % 400 != 0)
                {
                    if (year % 100 == 0 || year % 4 != 0)
                    {
                        if (day < 1 || day > 28)
                        {
                            return DateTime.MinValue;
                        }
                    }
                }
            }

            // Any part that is not all digits stays 0 here and yields DateTime.MinValue.
            if (year < 1 || month < 1 || day < 1)
            {
                return DateTime.MinValue;
            }
            return (new DateTime(year, month, day));
        }
        private bool InList(int item, int[] list)
        {
            return (list.Contains(item));
        }

        /// <summary>
        /// True only for a non-empty string made entirely of digits, so an empty part such as the
        /// middle of "1//2020" fails.
        /// </summary>
        private bool isInt(string x)
        {
            bool yes = x.Length > 0;
            foreach (char c in x)
            {
                if (!char.IsDigit(c))
                {
                    yes = false;
                    break;
                }
            }
            return yes;
        }
        char inChar;
        protected override void OnKeyUp(KeyEventArgs e)
        {

            // Navigation and editing keys leave the buffer alone so the base control handles them.
            if (e.KeyCode != Keys.Back &&
                e.KeyCode != Keys.Left &&
                e.KeyCode != Keys.Right &&
                e.KeyCode != Keys.Delete &&
                e.KeyCode != Keys.ShiftKey &&
                e.KeyCode != Keys.Home && e.KeyCode != Keys.End &&
                e.KeyCode != Keys.Enter && e.KeyCode != Keys.Escape &&
                e.KeyCode != Keys.Up && e.KeyCode != Keys.Down &&
                e.KeyCode != Keys.Tab)
            {
                // A typed slash, Ctrl, and the C and V keys write nothing; slashes come from the
                // buffer layout instead.
                if (e.KeyCode != Keys.OemQuestion &&
                    e.KeyCode != Keys.ControlKey &&
                    e.KeyCode != Keys.C &&
                    e.KeyCode != Keys.V)
                {
                    // A caret sitting just before a slash moves past it, so the digit lands after
                    // it.
                    if (charPos == 2 || charPos == 5)
                    {
                        charPos++;
                    }


                    if (charPos > 9)
                    {
                        charPos = 9;
                    }
                    // A first month digit from 2 to 9 can only be a one-digit month, so it is
                    // padded. Typing 3 puts "03" in slots 0 and 1 and bumps charPos to 1.
                    if (charPos == 0 && char.IsDigit(inChar) && inChar != '1' && inChar != '0')
                    {
                        buffer[0] = '0';
                        buffer[1] = inChar;
                        charPos++;
                    }
                    else
                    {
                        buffer[charPos] = inChar;
                    }

                    // Text is rebuilt from the buffer, replacing whatever the base control
                    // inserted for the key. After "03", the slash at slot 2 is kept and the space
                    // at slot 3 stops the loop, giving "03/".
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < this.MaxLength; i++)
                    {
                        if (!char.IsDigit(buffer[i]) && buffer[i] != '/')
                        {
                            break;
                        }
                        sb.Append(buffer[i]);
                    }


                    Text = sb.ToString();

                    // The caret then passes the char just written and any slash after it. In the
                    // example, charPos goes from 1 to 2, finds the slash and ends at 3.
                    charPos++;
                    if (charPos <= 5)
                    {
                        if (buffer[charPos] == '/')
                        {
                            charPos++;
                        }
                    }

                    Select(charPos, 0);
                }
            }
            if (ctrl)
            {
                ctrl = false;
            }
            base.OnKeyUp(e);
        }
        /// <summary>
        /// Runs before OnKeyUp for the same key and leaves buffer, charPos and inChar for it to
        /// use.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            int i;

            for (i = 0; i < MaxLength; i++)
            {
                buffer[i] = ' ';
            }
            buffer[2] = '/';
            buffer[5] = '/';

            for (i = 0; i < Text.Length; i++)
            {
                buffer[i] = Text[i];
            }
            base.OnKeyPress(e);

            // Marking the press handled stops the base control from inserting letters and symbols.
            // Digits and backspace (0x8) pass, as does anything while Ctrl is held.
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != (char)0x8 && !ctrl)
            {
                e.Handled = true;
            }

            CharPoint cp = new CharPoint();
            cp = GetCaretLCPosition;

            // charPos is taken from cp.C less one and capped at MaxLength; OnKeyUp caps it again
            // at 9.
            charPos = cp.C - 1;
            if (charPos> MaxLength)
            {
                charPos = MaxLength;
            }

            inChar = e.KeyChar;

        }
        public CharPoint GetCaretLCPosition
        {
            get
            {
                CharPoint point = CharPoint.Empty;
                HandleRef hWnd = new HandleRef(this, this.Handle);
                int num = (int)SendMessage(hWnd, EM_LINEFROMCHAR, -1, 0);
                int num2 = (int)SendMessage(hWnd, EM_GETSEL, 0, 0);
                int num3 = num2 & 0xffff;
                int num4 = (int)SendMessage(hWnd, EM_LINEINDEX, -1, 0);
                int num5 = (num3 - num4);
                new CharPoint(num + 1, num5 + 1);
                return new CharPoint(num + 1, num5 + 1);
            }
        }
    }
}
