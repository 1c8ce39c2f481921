/*
 * Keeps a number as text and converts it both ways. OnKeyPress limits typing, TryParseText turns
 * text into a double under the current culture, and FormatValue turns a double back into display
 * text. doubleValue and OnLeave both go through these helpers and reset valueError on each pass,
 * so ValueError reflects the last parse rather than a stored state. OnEnter records the text in
 * oldval before any editing starts.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace IxdaRix
{
    /// <summary>
    /// Text box for amounts. Typing is limited to digits, one decimal point (when DecimalPlaces
    /// is above 0) and a leading minus (when AllowNegitiveValues). doubleValue reads the text
    /// (group separators, CurrencySymbol and a percent sign are ignored) and writes it back
    /// formatted with DecimalPlaces, thousands separators when Currency, and the symbols.
    /// Leaving the box reformats a valid entry; ValueError tells whether the text did not parse.
    /// </summary>
    public class NumericTextBox : TextBox
    {
        private bool _allowNegValue = true;
        private bool _currency;
        private string _currsymbol = "";
        private int decimalplaces = 2;
        /// <summary>
        /// The 9 reaches TextBox.MaxLength only once the MaxLen setter runs.
        /// </summary>
        private int _maxLen = 9;
        private bool _percent;
        private bool valueError;
        private string oldval;

        public bool AllowNegitiveValues
        {
            get { return _allowNegValue; }
            set { _allowNegValue = value; }
        }

        public bool Currency
        {
            get { return _currency; }
            set { _currency = value; }
        }

        public string CurrencySymbol
        {
            get { return _currsymbol; }
            set { _currsymbol = value ?? ""; }
        }

        public int DecimalPlaces
        {
            get { return decimalplaces; }
            set { decimalplaces = value; }
        }

        public bool Percent
        {
            get { return _percent; }
            set { _percent = value; }
        }

        public int MaxLen
        {
            get { return _maxLen; }
            set
            {
                _maxLen = value;
                // Setting the base MaxLength makes the TextBox itself cap typed characters.
                MaxLength = value;
            }
        }

        /// <summary>The text when the box was entered.</summary>
        public string OldVal
        {
            get { return oldval; }
            set { oldval = value; }
        }

        /// <summary>A locked box takes no typing (it is read-only).</summary>
        public bool Locked
        {
            get { return ReadOnly; }
            set { ReadOnly = value; }
        }

        public bool ValueError
        {
            get { return valueError; }
            set { valueError = value; }
        }

        public double doubleValue
        {
            get
            {
                double d;
                // Each read parses again, and a failed parse returns 0, so a caller needs
                // ValueError to tell bad text from a real zero.
                valueError = !TryParseText(Text, out d);
                return valueError ? 0 : d;
            }
            set
            {
                Text = FormatValue(value);
                valueError = false;
            }
        }

        private bool TryParseText(string text, out double d)
        {
            string s = text.Trim();
            if (_currsymbol.Length > 0)
            {
                s = s.Replace(_currsymbol, "");
            }
            s = s.Replace("%", "").Trim();
            bool neg = false;
            // Accounting-style negatives: "(1,234.50)" becomes "1,234.50", parses to 1234.5 and is
            // returned as -1234.5.
            if (s.StartsWith("(") && s.EndsWith(")"))
            {
                neg = true;
                s = s.Substring(1, s.Length - 2);
            }
            // After the symbols are stripped, "", "$" or "%" count as a valid 0, not as an error.
            if (s.Length == 0)
            {
                d = 0;
                return true;
            }
            // NumberStyles.Number accepts a sign, group separators, a decimal point and
            // surrounding spaces, so "1,234.5" gives 1234.5 under an en-US culture.
            if (!double.TryParse(s, NumberStyles.Number, CultureInfo.CurrentCulture, out d))
            {
                return false;
            }
            if (neg)
            {
                d = -d;
            }
            return true;
        }

        private string FormatValue(double value)
        {
            // "N" inserts group separators and "F" does not, and negative DecimalPlaces is clamped
            // to 0; for 1234.5 with 2 places this gives "1,234.50" or "1234.50".
            string s = value.ToString((_currency ? "N" : "F") + Math.Max(0, decimalplaces), CultureInfo.CurrentCulture);
            if (_currsymbol.Length > 0)
            {
                // The symbol goes after the minus sign: -5 gives "-5.00", the leading minus is
                // dropped and the result becomes "-$5.00".
                s = value < 0 ? "-" + _currsymbol + s.Substring(1) : _currsymbol + s;
            }
            return _percent ? s + "%" : s;
        }

        protected override void OnEnter(EventArgs e)
        {
            // oldval is set before base.OnEnter, so Enter subscribers already see it.
            oldval = Text;
            base.OnEnter(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            double d;
            valueError = !TryParseText(Text, out d);
            // Blank text stays blank, and unparsable text is left exactly as typed, with
            // ValueError set.
            if (!valueError && Text.Trim().Length > 0)
            {
                Text = FormatValue(d);
            }
            base.OnLeave(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            char c = e.KeyChar;
            // Digits and control characters such as Backspace and Ctrl+V always pass through.
            if (Char.IsControl(c) || Char.IsDigit(c))
            {
                return;
            }
            string dec = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            // before is the text left of the caret; rest is the text that will remain once typing
            // replaces the selection.
            string before = Text.Substring(0, SelectionStart);
            string rest = Text.Remove(SelectionStart, SelectionLength);
            // Allows a separator only if the remaining text has none; with "12.5" and ".5"
            // selected, rest is "12", so a new separator is accepted.
            if (dec.IndexOf(c) >= 0 && decimalplaces > 0 && rest.IndexOf(dec, StringComparison.Ordinal) < 0)
            {
                return;
            }
            // A minus is accepted only with nothing but spaces before the caret and no minus left
            // elsewhere, so the caret at the start of "45" gives "-45".
            if (c == '-' && _allowNegValue && before.Trim().Length == 0 && rest.IndexOf('-') < 0)
            {
                return;
            }
            // Anything else, including letters, group separators, '(' and '%', is swallowed, so
            // those forms appear only through FormatValue or pasting.
            e.Handled = true;
        }
    }
}
