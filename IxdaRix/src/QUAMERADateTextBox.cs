/*
 * Date text box that keeps the typed text in a fixed layout with slashes at indexes 2 and 5 by
 * taking digit entry away from the native TextBox. OnKeyPress copies Text into a slash-padded
 * buffer, records the caret index in charPos and blocks the digit. OnKeyUp then writes the key's
 * character into the buffer at charPos, rebuilds Text from the buffer and moves the caret past any
 * slash. Because buffer and charPos are shared, each KeyUp relies on the KeyPress before it. The
 * ctrl flag set in OnKeyDown lets non-digit characters through KeyPress until the next KeyUp
 * clears it.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;

namespace IxdaRix
{
    public class QUAMERADateTextBox : TextBox
    {
        [DllImport("user32", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(HandleRef hWnd, int msg, int wParam, int lParam);

        [DllImport("user32", EntryPoint = "GetCaretPos")]
        private static extern int GetCaretPos(ref Point lpPoint);

        /// <summary>
        /// Windows edit-control messages that GetCaretLCPosition uses to find the caret's line and
        /// its offset within that line.
        /// </summary>
        private int EM_LINEINDEX = 0xBB;
        private int EM_LINEFROMCHAR = 0xC9;
        private int EM_GETSEL = 0xB0;
        
        private int charPos;
        private bool ctrl;
        private char inChar;
        /// <summary>
        /// Working copy of the text, one slot per character up to the default MaxLength of 10;
        /// OnKeyPress refills it and OnKeyUp edits it.
        /// </summary>
        private char[] buffer = new char[10];

        public QUAMERADateTextBox()
        {
            MaxLength = 10;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {

            if (e.KeyCode == Keys.Delete)
            {
                // Delete is passed on only when all the text or just the year part is selected, so
                // a single-character delete cannot shift the slashes.
                if (SelectionLength == Text.Length || SelectedYearOnly())
                {
                    base.OnKeyDown(e);
                }
                else
                {
                    e.Handled = true;
                }
            }
            else
            {
                base.OnKeyDown(e);
            }
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                e.Handled = true;
            }
            if (e.Modifiers == Keys.Control)
            {
                ctrl = true;
            }
        }

        /// <summary>
        /// Example: in "03/15/2024" with "2024" selected, the start is 6 and the length is 4, so
        /// this returns true; any text of six characters or fewer returns false.
        /// </summary>
        private bool SelectedYearOnly() {
            int numslash = 0;
            for (int i = 0; i < Text.Length; i++)
            {
                if (Text[i]=='/') {
                    numslash++;
                }
            }
            if (Text.Length > 6)
            {
                if ((numslash == 2) && (this.SelectionLength <= 4 & SelectionStart >= 6))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Codes 96 to 105 are the numeric-keypad digit keys and map to '0' to '9'; any other code
        /// is cast straight to a char, which for the top-row digit keys already gives the digit.
        /// </summary>
        private char ConvertKeyPad(int KeyCode) {
            switch (KeyCode)
            {
                case 96: return '0';
                case 97: return '1';
                case 98: return '2';
                case 99: return '3';
                case 100: return '4';
                case 101: return '5';
                case 102: return '6';
                case 103: return '7';
                case 104: return '8';
                case 105: return '9';
                default: return Convert.ToChar(KeyCode);
            }
        }
        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Back &&
                e.KeyCode != Keys.Left &&
                e.KeyCode != Keys.Right &&
                e.KeyCode != Keys.Delete &&
                e.KeyCode != Keys.ShiftKey &&
                e.KeyCode != Keys.OemQuestion &&
                e.KeyCode != Keys.ControlKey &&
                e.KeyCode != Keys.C &&
                e.KeyCode != Keys.V &&
                e.KeyCode.ToString() != "Divide" &&
                e.KeyCode != Keys.Insert &&
                e.KeyCode != Keys.NumLock &&
                e.KeyCode != Keys.Return &&
                e.KeyCode != Keys.Tab &&
                e.KeyCode != Keys.F2 &&
                e.KeyCode != Keys.Down &&
                e.KeyCode != Keys.Up &&
                e.KeyCode != Keys.Home &&
                e.KeyCode != Keys.End &&
                e.KeyCode != Keys.PageUp &&
                e.KeyCode != Keys.PageDown
                )
            {
                Console.WriteLine(e.KeyCode.ToString());
                inChar = ConvertKeyPad(e.KeyValue);
                // A write aimed at slash slot 2 or 5 moves one slot right, and the clamp keeps the
                // index inside the last buffer slot.
                if (charPos == 2 || charPos == 5) {
                    charPos++;
                }
                if (charPos > 9) {
                    charPos = 9;
                }
                // A first month digit from 2 to 9 cannot start a two-digit month, so it is stored
                // as '0' plus the digit. Typing 3 at position 0 gives "03", charPos goes 0→1→2,
                // and the slash check below moves it to 3.
                if (charPos == 0 && Char.IsDigit(inChar) && inChar != '1' && inChar != '0')
                {
                    buffer[0] = '0';
                    buffer[1] = inChar;
                    charPos++;
                } else
                {
                    buffer[charPos] = inChar;
                }
                inChar = 'z';
                StringBuilder sb = new StringBuilder();
                // Stops at the first slot that is neither a digit nor a slash, so the space
                // padding from OnKeyPress ends the text; a buffer reading 1,2,/,5,space yields
                // "12/5".
                for (int i = 0; i < MaxLength; i++ ) {
                    if (!Char.IsDigit(buffer[i]) && buffer[i] != '/')
                    {
                        break;
                    }
                    sb.Append(buffer[i]);
                }
                if (Text.Length > sb.ToString().Length)
                {
                    Text = sb.ToString() + Text.Substring(sb.ToString().Length);
                }  else
                {
                    Text = sb.ToString();
                }
                charPos++;
                // Steps over a slash in the next slot, so after the second month digit the caret
                // lands on the first day digit.
                if (charPos <=5 && buffer[charPos] == '/')
                {
                   charPos++;
                }
                Select(charPos, 0);
            }
            else if (e.KeyCode == Keys.Back)
            {
                if (charPos > 0)
                {
                    charPos--;
                }
                Select(charPos, 0);
            }
            else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) {
                e.Handled = true;
            }
            if (ctrl)
            {
                ctrl = false;
            }
            base.OnKeyUp(e);

        }
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            for (int i = 0; i < MaxLength; i++)
            {
                buffer[i] = ' ';
            }
            buffer[2] = '/';
            buffer[5] = '/';
            for (int i = 0; i < Text.Length; i++)
            {
                buffer[i] = Text[i];
            }
            
            base.OnKeyPress(e);
            // Non-digits are blocked unless ctrl is set; digits are blocked below as well, because
            // OnKeyUp inserts them itself.
            if (!Char.IsDigit(e.KeyChar) && !ctrl)
            {
                e.Handled = true;
            }

            CharPoint pt = this.GetCaretLCPosition;
            charPos = pt.C - 1;
            if (charPos > MaxLength)
            { 
                charPos = MaxLength;
            }

            if (Char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }

        }

        /// <summary>
        /// Column is the selection start (low 16 bits of EM_GETSEL) minus the first index of the
        /// caret's line (EM_LINEINDEX with -1); the line comes from EM_LINEFROMCHAR with -1, and
        /// both are returned 1-based, so OnKeyPress subtracts one from C.
        /// </summary>
        public CharPoint GetCaretLCPosition
        {
            get
            {
                HandleRef handleRef = new HandleRef(this, this.Handle);
                int l = (int)SendMessage(handleRef, EM_LINEFROMCHAR, -1, 0);
                int i = (int)SendMessage(handleRef, EM_GETSEL, 0, 0);
                int v = i & UInt16.MaxValue/*0xFFFF*/;
                int lc = (int)SendMessage(handleRef, EM_LINEINDEX, -1, 0);
                int c = v - lc;

                return new CharPoint(l + 1, c + 1);
            }
        }
    }
}
