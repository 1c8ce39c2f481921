/*
 * Provides a text box that holds a seven-character period with a slash kept at position 4, and
 * raises parameterless events for leave, Escape, Delete and text changes. Each key press copies
 * Text into a seven-slot buffer and writes the typed digit or slash at the slot under the caret;
 * backspace instead writes '0' in the slot before the caret. The buffer then goes back into Text
 * and the caret moves. The caret column comes from GetCaretLCPosition, which asks the native edit
 * control and returns a one-based CharPoint.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace IxdaRix
{
    public class IRSPeriod : TextBox
    {
        [DllImport("user32", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(HandleRef hWnd, int msg, int wParam, int lParam);

        [DllImport("user32", EntryPoint = "GetCaretPos")]
        private static extern int GetCaretPos(ref Point lpPoint);

        public delegate void TextChangedDlgt();
        public event TextChangedDlgt textChanged;

        public delegate void EscPressed();
        public event EscPressed escpressed;

        public delegate void LeaveControl();
        public event LeaveControl leaveControl;

        public delegate void deletepressed();
        public event deletepressed _deletePressed;

        private int decimalplaces = 2;

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);

            if (leaveControl != null)
            {
                leaveControl();
            }
        }

        /// <summary>
        /// Escape and Delete are marked handled only when their event has a subscriber.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.KeyCode == Keys.Escape && escpressed != null)
            {
                escpressed();
                e.Handled = true;
            }
            if (e.KeyCode == Keys.Delete && _deletePressed != null)
            {
                _deletePressed();
                e.Handled = true;
            }            
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            if (textChanged != null)
            {
                textChanged();
            }
        }

        /// <summary>
        /// Skips the base handler and marks the key handled, so the text box never inserts the
        /// character itself; the new Text is built here instead.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            StringBuilder newtxt = new StringBuilder();

            mybuffer = null;
            mybuffer = new char[7];
            // Slot 4 becomes '/' once Text reaches it; slots past the end of Text stay '\0'.
            for (int x = 0; x < Text.Length && x < 7; x++)
            {
                if (x == 4)
                {
                    mybuffer[x] = '/';
                }
                else
                {
                    mybuffer[x] = Text[x];
                }
            }

            CharPoint cp = GetCaretLCPosition;

            // Typed keys use the zero-based caret column clamped to 0..6, and backspace (8) uses
            // the one-based column. For example, with the caret after three characters cp.C = 4,
            // so a digit goes to slot 3 and a backspace starts from 4.
            charPos = e.KeyChar != 8 ? (cp.C - 1 > 6 ? 6 : cp.C - 1 < 0 ? 0 : cp.C - 1) : cp.C;

            // A typed key that lands on the slash is written to slot 5 instead.
            if (charPos == 4 && mybuffer[charPos] == '/' && e.KeyChar != 8)
            {
                charPos = 5;
            }

            if (Char.IsDigit(e.KeyChar) || e.KeyChar == '/')
            {
                mybuffer[charPos] = e.KeyChar;
            }

            // For backspace this is the slot before the caret: charPos 4 gives slot 2, which is
            // zeroed unless it holds the slash.
            int pos = (charPos - 2 < 0 ? 0 : Math.Min(charPos - 2, 6));

            if (e.KeyChar == 8 && mybuffer[pos] != '/')
            {
                mybuffer[pos] = '0';
            }

            for (int x = 0; x < 7; x++)
            {
                newtxt.Append(mybuffer[x]);
            }

            // All seven slots are written, so an unfilled slot stays in Text as '\0'.
            Text = newtxt.ToString();

            // Any typed key moves the caret one place right, even one that was not stored;
            // backspace subtracts two (4 becomes 2, the zeroed slot) and never goes below 0.
            if (e.KeyChar != 8)
            {
                charPos++;
            }
            else
            {
                charPos--;
                charPos--;
                if (charPos < 0)
                {
                    charPos = 0;
                }
            }

            Select(charPos, 0);
            e.Handled = true;
        }


        /// <summary>
        /// Combines the caret's line, the selection start from the low 16 bits of EM_GETSEL and
        /// that line's first character index into a one-based line and column.
        /// </summary>
        public CharPoint GetCaretLCPosition
        {
            get
            {
                CharPoint none = CharPoint.Empty;


                HandleRef hWnd = new HandleRef(this, this.Handle);
                int row = (int)SendMessage(hWnd, EM_LINEFROMCHAR, -1, 0);
                int loc = (int)SendMessage(hWnd, EM_GETSEL, 0, 0);
                int newloc = loc & 0xffff;
                int posLineStart = (int)SendMessage(hWnd, EM_LINEINDEX, -1, 0);
                int column = newloc - posLineStart;
                CharPoint cp = new CharPoint(row + 1, column + 1);
                return (new CharPoint(row + 1, column + 1));

            }
        }

        private int EM_LINEINDEX = 0xbb;
        private int EM_LINEFROMCHAR = 0xc9;
        private int EM_GETSEL = 0xB0;
        private int MaxMinusPct = 8;
        private bool _allowNegValue = true;
        private string _currsymbol = "";
        private int _maxLen = 9;
        private Color posForColor = SystemColors.WindowText;
        private bool allowSpace;
        int charPos;
        int _maxNum;
        char[] mybuffer;
        string oldval;
        bool valueError;
        bool _percent;
        bool _currency;
        bool valueIsNeg;
        bool bDecimalMaxed;
        bool bEnteringDecimal; bool bLocked;
        bool bPeriod;
        bool bDelete;
        int WM_CONTEXTMENU = 0x7b;
        int iSelectedStart;
        int iSelectedLength;
        int WM_PASTE = 0x302;
    }

    /// <summary>
    /// Line and column pair from GetCaretLCPosition, where (-1, -1) marks it empty; Empty builds a
    /// new instance on each call, so emptiness is checked with IsEmpty.
    /// </summary>
    public class CharPoint
    {
        public int Line { get; set; }
        public int C { get; set; }

        public static CharPoint Empty
        {
            get { return new CharPoint(-1, -1); }
        }

        public CharPoint() { }

        public CharPoint(int line, int c)
        {
            this.Line = line;
            this.C = c;
        }

        public override string ToString()
        {
            if (this.IsEmpty)
            {
                return ("Empty");
            }
            else
            {
                return ("L: " + this.Line.ToString() + " - C: " + this.C.ToString());
            }
        }

        public bool IsEmpty
        {
            get { return this.Line == -1 && this.C == -1; }
        }
    }


}
