// Stand-in for FarPoint Spread for WinForms: not the real library. Cell types: each paints its
// cell, formats the value into text and parses text back, and edits the cell through a control
// the grid places over it.
using System;
using System.Drawing;
using System.Globalization;
using System.Runtime.Serialization;
using System.Windows.Forms;
using FarPoint.Win.Spread;

namespace FarPoint.Win.Spread.CellType
{
    public enum DateTimeFormat { ShortDate, LongDate, ShortDateWithTime, LongDateWithTime, TimeOnly, UserDefined }
    public enum NegativeFormat { UseRegional, Parentheses, LeadingMinus, Minus, Sign, SignLeft, LeadingSign, Symbol, TrailingMinus }
    public enum LeadingZero { UseRegional, Yes, No }
    public enum CharacterSet { Ascii, AlphaNumeric, Alpha, Numeric }
    public enum PercentPositiveFormat { UseRegional, PercentAfter, PercentAfterWithSpace, PercentBefore, PercentBeforeWithSpace, SignLeft, NumberWithinSpace }
    public enum EditorValue { String, Index, ItemData, Variant }

    /// <summary>Marker of anything a cell, row or column can take as its cell type.</summary>
    public interface ICellType
    {
    }

    /// <summary>
    /// Base of all cell types: plain text painting, value.ToString formatting, no editor.
    /// </summary>
    [Serializable]
    public abstract class BaseCellType : ICellType, IRenderer, IEditor, IFormatter, ISerializable, ICloneable
    {
        public event EventHandler EditingCanceled;
        public event EventHandler EditingStopped;

        /// <summary>The grid that is editing a cell of this type, set while editing.</summary>
        internal FpSpread EditingSpread;

        protected BaseCellType() { }

        public string NullDisplay { get; set; }
        public bool ReadOnly { get; set; }
        public object Tag { get; set; }

        protected void FireEditingCanceled()
        {
            if (EditingCanceled != null) EditingCanceled(this, EventArgs.Empty);
        }

        protected void FireEditingStopped()
        {
            if (EditingStopped != null) EditingStopped(this, EventArgs.Empty);
        }

        public virtual string Format(object o)
        {
            if (o == null || o is DBNull) return NullDisplay ?? "";
            return Convert.ToString(o, CultureInfo.CurrentCulture);
        }

        public virtual object Parse(string s)
        {
            if (string.IsNullOrEmpty(s)) return null;
            return s;
        }

        public virtual void PaintCell(Graphics g, Rectangle r, Appearance appearance, object value, bool isSelected, bool isLocked, float zoomFactor)
        {
            CellPainter.Background(g, r, appearance);
            CellPainter.Text(g, r, appearance, value is string ? (string)value : Format(value), appearance.ForeColor, WordWrapText);
        }

        internal virtual bool WordWrapText { get { return false; } }

        public virtual Size GetPreferredSize(Graphics g, Size size, Appearance appearance, object value, float zoomFactor)
        {
            Font f = appearance != null && appearance.Font != null ? appearance.Font : Control.DefaultFont;
            SizeF s = g.MeasureString(Format(value), f);
            return new Size((int)Math.Ceiling(s.Width) + 4, Math.Max(size.Height, (int)Math.Ceiling(s.Height) + 2));
        }

        public virtual bool CanOverflow() { return false; }
        public virtual bool CanBeOverflown() { return true; }

        public virtual Control GetEditorControl(Appearance appearance, float zoomFactor) { return null; }
        public virtual void SetEditorValue(object value) { }
        public virtual object GetEditorValue() { return null; }
        public virtual void StartEditing(EventArgs e, bool selectAll, bool autoClipboard) { }
        public virtual bool StopEditing() { return true; }
        public virtual void CancelEditing() { }
        public virtual bool IsValid(object value) { return true; }
        public virtual Size GetPreferredSize(Control editor) { return editor != null ? editor.PreferredSize : Size.Empty; }
        public virtual Cursor GetReservedCursor(object o) { return null; }
        public virtual bool IsReservedKey(KeyEventArgs e) { return false; }
        public virtual object IsReservedLocation(Graphics g, int x, int y, Rectangle rc, Appearance appearance, object value, float zoomFactor) { return null; }
        public virtual void ShowSubEditor() { }

        /// <summary>
        /// Writes nothing in this stub, while the cell types of the real Spread library store their
        /// settings here when serialized.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) { }

        public virtual object Clone() { return MemberwiseClone(); }
    }

    /// <summary>
    /// Cell type edited in a text box: text is formatted into the box and parsed back when the
    /// edit ends. A SubEditor, when set, is opened by ShowSubEditor.
    /// </summary>
    [Serializable]
    public class EditBaseCellType : BaseCellType
    {
        private TextBox _editor;

        public EditBaseCellType() { }

        public int MaxLength { get; set; } = 255;
        public CharacterCasing CharacterCasing { get; set; }
        public CharacterSet CharacterSet { get; set; }
        public bool WordWrap { get; set; }
        public bool Multiline { get; set; }
        /// <summary>
        /// StringTrim, AcceptsArrowKeys and TextOrientation are stored but never read in this stub,
        /// which always trims with an ellipsis and draws horizontal text; in Spread they set the
        /// trimming, the arrow-key handling of the editor and the text direction.
        /// </summary>
        public StringTrimming StringTrim { get; set; }
        public FarPoint.Win.SuperEdit.AcceptsArrowKeys AcceptsArrowKeys { get; set; }
        public TextOrientation TextOrientation { get; set; }
        public ISubEditor SubEditor { get; set; }

        internal override bool WordWrapText { get { return WordWrap; } }

        /// <summary>Text shown in the editor box for a value.</summary>
        internal virtual string EditText(object value) { return value == null || value is DBNull ? "" : Format(value); }

        /// <summary>True when the typed character may go into the box.</summary>
        internal virtual bool AcceptsChar(char c)
        {
            if (char.IsControl(c)) return true;
            switch (CharacterSet)
            {
                case CharacterSet.Numeric: return char.IsDigit(c);
                case CharacterSet.Alpha: return char.IsLetter(c);
                case CharacterSet.AlphaNumeric: return char.IsLetterOrDigit(c);
                default: return true;
            }
        }

        public override Control GetEditorControl(Appearance appearance, float zoomFactor)
        {
            if (_editor == null)
            {
                _editor = new TextBox();
                _editor.BorderStyle = BorderStyle.None;
                _editor.KeyPress += (s, e) => { if (!AcceptsChar(e.KeyChar)) e.Handled = true; };
            }
            _editor.MaxLength = MaxLength > 0 ? MaxLength : 32767;
            _editor.CharacterCasing = CharacterCasing;
            _editor.Multiline = Multiline || WordWrap;
            _editor.WordWrap = WordWrap;
            _editor.ReadOnly = ReadOnly;
            if (appearance != null)
            {
                if (appearance.BackColor != Color.Empty && appearance.BackColor != Color.Transparent) _editor.BackColor = appearance.BackColor;
                if (appearance.ForeColor != Color.Empty && appearance.ForeColor != Color.Transparent) _editor.ForeColor = appearance.ForeColor;
                if (appearance.Font != null) _editor.Font = appearance.Font;
                _editor.TextAlign = appearance.HorizontalAlignment == CellHorizontalAlignment.Right ? HorizontalAlignment.Right
                    : appearance.HorizontalAlignment == CellHorizontalAlignment.Center ? HorizontalAlignment.Center : HorizontalAlignment.Left;
            }
            return _editor;
        }

        public override void SetEditorValue(object value)
        {
            if (_editor != null) _editor.Text = EditText(value);
        }

        public override object GetEditorValue()
        {
            if (_editor == null) return null;
            return Parse(_editor.Text);
        }

        public override void StartEditing(EventArgs e, bool selectAll, bool autoClipboard)
        {
            if (_editor == null) return;
            if (selectAll) _editor.SelectAll();
            else _editor.Select(_editor.TextLength, 0);
        }

        public override bool StopEditing() { return true; }

        public override Cursor GetReservedCursor(object o) { return Cursors.IBeam; }

        /// <summary>
        /// Opens the SubEditor for the cell being edited: the grid raises SubEditorOpening, shows
        /// the editor, stores its value in the cell and raises SubEditorClosed.
        /// </summary>
        public override void ShowSubEditor()
        {
            if (SubEditor != null && EditingSpread != null)
                EditingSpread.RunSubEditor(this, SubEditor);
        }
    }

    [Serializable]
    public class TextCellType : EditBaseCellType
    {
        public TextCellType() { }
        /// <summary>
        /// Never applied to the editor box or to the painted text in this stub, unlike Spread,
        /// which shows this character in place of each typed character.
        /// </summary>
        public char PasswordChar { get; set; }

        public override object Parse(string s)
        {
            if (s == null) return null;
            if (s.Length == 0) return null;
            return s;
        }
    }

    [Serializable]
    public class GeneralCellType : EditBaseCellType
    {
        public GeneralCellType() { }

        /// <summary>Numbers and dates typed into a general cell are kept as such.</summary>
        public override object Parse(string s)
        {
            if (string.IsNullOrEmpty(s)) return null;
            double d;
            if (double.TryParse(s, NumberStyles.Any, CultureInfo.CurrentCulture, out d)) return d;
            return s;
        }
    }

    /// <summary>
    /// Number cell: DecimalPlaces, separators and negative format decide the text; text is
    /// parsed back into a double (or null when blank) and kept within Minimum/MaximumValue.
    /// </summary>
    [Serializable]
    public class NumberCellType : EditBaseCellType
    {
        public NumberCellType() { DecimalPlaces = -1; MinimumValue = -99999999999999; MaximumValue = 99999999999999; }

        public int DecimalPlaces { get; set; }
        public string DecimalSeparator { get; set; }
        public string Separator { get; set; }
        public bool ShowSeparator { get; set; }
        public NegativeFormat NegativeFormat { get; set; }
        public bool NegativeRed { get; set; }
        public LeadingZero LeadingZero { get; set; }
        public double MinimumValue { get; set; }
        public double MaximumValue { get; set; }
        public bool FixedPoint { get; set; } = true;
        /// <summary>
        /// Stored only: this stub draws no spin buttons, unlike Spread, which shows them in the
        /// cell when this is true.
        /// </summary>
        public bool SpinButton { get; set; }

        internal NumberFormatInfo NumberFormat()
        {
            NumberFormatInfo nfi = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
            if (!string.IsNullOrEmpty(DecimalSeparator)) nfi.NumberDecimalSeparator = DecimalSeparator;
            if (!string.IsNullOrEmpty(Separator)) nfi.NumberGroupSeparator = Separator;
            return nfi;
        }

        internal static bool TryNumber(object o, out double d)
        {
            d = 0;
            if (o == null || o is DBNull) return false;
            if (o is string)
                return double.TryParse((string)o, NumberStyles.Any, CultureInfo.CurrentCulture, out d);
            try { d = Convert.ToDouble(o, CultureInfo.CurrentCulture); return true; }
            catch { return false; }
        }

        internal string FormatNumber(double d, bool separators)
        {
            NumberFormatInfo nfi = NumberFormat();
            int dp = DecimalPlaces < 0 ? nfi.NumberDecimalDigits : DecimalPlaces;
            string body = Math.Abs(d).ToString((separators ? "N" : "F") + dp, nfi);
            if (LeadingZero == LeadingZero.No && body.StartsWith("0" + nfi.NumberDecimalSeparator))
                body = body.Substring(1);
            if (d < 0 && Math.Round(Math.Abs(d), Math.Min(15, dp)) != 0)
                return NegativeFormat == NegativeFormat.Parentheses ? "(" + body + ")"
                    : NegativeFormat == NegativeFormat.TrailingMinus ? body + "-" : "-" + body;
            return body;
        }

        public override string Format(object o)
        {
            double d;
            if (o is string && ((string)o).Length == 0) return "";
            if (!TryNumber(o, out d)) return base.Format(o);
            return FormatNumber(d, ShowSeparator);
        }

        public override object Parse(string s)
        {
            if (s == null) return null;
            string t = s.Trim();
            if (t.Length == 0) return null;
            bool neg = false;
            if (t.StartsWith("(") && t.EndsWith(")")) { neg = true; t = t.Substring(1, t.Length - 2); }
            if (t.EndsWith("-")) { neg = true; t = t.Substring(0, t.Length - 1); }
            double d;
            if (!double.TryParse(t, NumberStyles.Any, NumberFormat(), out d)) return null;
            if (neg) d = -d;
            if (d < MinimumValue) d = MinimumValue;
            if (d > MaximumValue) d = MaximumValue;
            if (DecimalPlaces >= 0) d = Math.Round(d, DecimalPlaces);
            return d;
        }

        internal override string EditText(object value)
        {
            double d;
            if (!TryNumber(value, out d)) return base.EditText(value);
            return FormatNumber(d, false);
        }

        internal override bool AcceptsChar(char c)
        {
            if (char.IsControl(c) || char.IsDigit(c)) return true;
            NumberFormatInfo nfi = NumberFormat();
            return c == '-' || c == '(' || c == ')' || nfi.NumberDecimalSeparator.IndexOf(c) >= 0 || nfi.NumberGroupSeparator.IndexOf(c) >= 0;
        }

        public override void PaintCell(Graphics g, Rectangle r, Appearance appearance, object value, bool isSelected, bool isLocked, float zoomFactor)
        {
            double d;
            CellPainter.Background(g, r, appearance);
            Color fore = NegativeRed && TryNumber(value, out d) && d < 0 ? Color.Red : appearance.ForeColor;
            CellPainter.Text(g, r, appearance, Format(value), fore, false, CellHorizontalAlignment.Right);
        }
    }

    /// <summary>Percent cell: the value 0.05 shows as "5%"; "5%" or "5" parse back to 0.05.</summary>
    [Serializable]
    public class PercentCellType : NumberCellType
    {
        public PercentCellType() { }
        public PercentPositiveFormat PositiveFormat { get; set; }
        public string PercentSign { get; set; }

        private string Sign { get { return string.IsNullOrEmpty(PercentSign) ? CultureInfo.CurrentCulture.NumberFormat.PercentSymbol : PercentSign; } }

        public override string Format(object o)
        {
            double d;
            if (!TryNumber(o, out d)) return base.Format(o);
            string n = FormatNumber(d * 100, ShowSeparator);
            switch (PositiveFormat)
            {
                case PercentPositiveFormat.PercentAfterWithSpace:
                case PercentPositiveFormat.NumberWithinSpace: return n + " " + Sign;
                case PercentPositiveFormat.PercentBefore:
                case PercentPositiveFormat.SignLeft: return Sign + n;
                case PercentPositiveFormat.PercentBeforeWithSpace: return Sign + " " + n;
                default: return n + Sign;
            }
        }

        public override object Parse(string s)
        {
            if (s == null) return null;
            object o = base.Parse(s.Replace(Sign, "").Trim());
            if (o == null) return null;
            return (double)o / 100.0;
        }

        internal override string EditText(object value)
        {
            double d;
            if (!TryNumber(value, out d)) return base.EditText(value);
            return FormatNumber(d * 100, false);
        }
    }

    /// <summary>
    /// Date cell: formatted per DateTimeFormat (UserDefinedFormat for UserDefined), parsed back
    /// into a DateTime; two-digit years follow TwoDigitYearMax.
    /// </summary>
    [Serializable]
    public class DateTimeCellType : EditBaseCellType
    {
        public DateTimeCellType()
        {
            DateTimeFormat = DateTimeFormat.ShortDate;
            MinimumDate = new DateTime(1, 1, 1);
            MaximumDate = new DateTime(9999, 12, 31);
            TwoDigitYearMax = CultureInfo.CurrentCulture.Calendar.TwoDigitYearMax;
        }

        public DateTimeFormat DateTimeFormat { get; set; }
        public string UserDefinedFormat { get; set; }
        public string DateSeparator { get; set; }
        public string TimeSeparator { get; set; }
        public DateTime MinimumDate { get; set; }
        public DateTime MaximumDate { get; set; }
        public TimeSpan MinimumTime { get; set; }
        public TimeSpan MaximumTime { get; set; }
        /// <summary>Calendar used for two-digit years (its TwoDigitYearMax), when set.</summary>
        public Calendar Calendar { get; set; }
        public DateTime DateDefault { get; set; }
        public DateTime TimeDefault { get; set; }
        public Color CalendarSurroundingDaysColor { get; set; }
        public int TwoDigitYearMax { get; set; }
        /// <summary>
        /// Neither DropDownButton nor SpinButton draws anything in this stub, and there is no
        /// drop-down calendar; in Spread they add a calendar drop-down button and spin buttons to
        /// the cell.
        /// </summary>
        public bool DropDownButton { get; set; }
        public bool SpinButton { get; set; }

        internal CultureInfo Culture()
        {
            CultureInfo ci = (CultureInfo)CultureInfo.CurrentCulture.Clone();
            try { ci.Calendar.TwoDigitYearMax = Calendar != null ? Calendar.TwoDigitYearMax : TwoDigitYearMax; } catch (ArgumentOutOfRangeException) { }
            if (!string.IsNullOrEmpty(DateSeparator)) ci.DateTimeFormat.DateSeparator = DateSeparator;
            if (!string.IsNullOrEmpty(TimeSeparator)) ci.DateTimeFormat.TimeSeparator = TimeSeparator;
            return ci;
        }

        internal string Pattern()
        {
            switch (DateTimeFormat)
            {
                case DateTimeFormat.LongDate: return "D";
                case DateTimeFormat.ShortDateWithTime: return "g";
                case DateTimeFormat.LongDateWithTime: return "F";
                case DateTimeFormat.TimeOnly: return "T";
                case DateTimeFormat.UserDefined: return string.IsNullOrEmpty(UserDefinedFormat) ? "d" : UserDefinedFormat;
                default: return "d";
            }
        }

        internal static bool TryDate(object o, out DateTime d)
        {
            d = DateTime.MinValue;
            if (o is DateTime) { d = (DateTime)o; return true; }
            if (o is string) return DateTime.TryParse((string)o, CultureInfo.CurrentCulture, DateTimeStyles.None, out d);
            return false;
        }

        public override string Format(object o)
        {
            DateTime d;
            if (!TryDate(o, out d)) return base.Format(o);
            return d.ToString(Pattern(), Culture());
        }

        public override object Parse(string s)
        {
            if (s == null || s.Trim().Length == 0) return null;
            CultureInfo ci = Culture();
            DateTime d;
            if (!DateTime.TryParseExact(s.Trim(), Pattern(), ci, DateTimeStyles.AllowWhiteSpaces, out d)
                && !DateTime.TryParse(s.Trim(), ci, DateTimeStyles.AllowWhiteSpaces, out d))
                return null;
            if (d < MinimumDate || d > MaximumDate) return null;
            return d;
        }
    }

    [Serializable]
    public class CheckBoxCellType : BaseCellType
    {
        public CheckBoxCellType() { }
        /// <summary>
        /// ThreeState and Caption are ignored here, so painting shows only checked or unchecked
        /// with no text; Spread draws a third, indeterminate state when ThreeState is true and
        /// draws the caption beside the box.
        /// </summary>
        public bool ThreeState { get; set; }
        public string Caption { get; set; }
        public string TextTrue { get; set; }
        public string TextFalse { get; set; }

        /// <summary>True, non-zero numbers and "true"/"1" count as checked.</summary>
        public static bool IsChecked(object value)
        {
            if (value == null || value is DBNull) return false;
            if (value is bool) return (bool)value;
            if (value is string)
            {
                string s = ((string)value).Trim();
                bool b;
                if (bool.TryParse(s, out b)) return b;
                double n;
                return double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out n) && n != 0;
            }
            try { return Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0; }
            catch { return false; }
        }

        public override string Format(object o) { return IsChecked(o) ? (TextTrue ?? "True") : (TextFalse ?? "False"); }

        public override object Parse(string s) { return IsChecked(s); }

        public override void PaintCell(Graphics g, Rectangle r, Appearance appearance, object value, bool isSelected, bool isLocked, float zoomFactor)
        {
            CellPainter.Background(g, r, appearance);
            int size = Math.Min(13, Math.Min(r.Width, r.Height) - 2);
            if (size <= 2) return;
            Rectangle box = new Rectangle(r.X + (r.Width - size) / 2, r.Y + (r.Height - size) / 2, size, size);
            ControlPaint.DrawCheckBox(g, box, IsChecked(value) ? ButtonState.Checked | ButtonState.Flat : ButtonState.Normal | ButtonState.Flat);
        }

        public override object IsReservedLocation(Graphics g, int x, int y, Rectangle rc, Appearance appearance, object value, float zoomFactor)
        {
            return rc.Contains(x, y) ? this : null;
        }
    }

    /// <summary>
    /// Combo cell: Items are the texts shown, ItemData the values behind them; EditorValue says
    /// what the cell stores (the text, the index or the item data).
    /// </summary>
    [Serializable]
    public class ComboBoxCellType : BaseCellType
    {
        private FpCombo _combo;

        public ComboBoxCellType() { }

        public string[] Items { get; set; }
        public string[] ItemData { get; set; }
        public EditorValue EditorValue { get; set; }
        public bool Editable { get; set; }
        /// <summary>
        /// AutoSearch, ListOffset, MaxLength and CharacterCasing are stored but never passed to the
        /// editor in this stub, unlike Spread, which applies them to the list and to the text typed
        /// into the combo.
        /// </summary>
        public AutoSearch AutoSearch { get; set; }
        public int ListWidth { get; set; }
        public int MaxDrop { get; set; } = 8;
        public int ListOffset { get; set; }
        public int MaxLength { get; set; }
        public CharacterCasing CharacterCasing { get; set; }

        internal int IndexOf(object value)
        {
            if (value == null || value is DBNull || Items == null) return -1;
            switch (EditorValue)
            {
                case EditorValue.Index:
                    try { int i = Convert.ToInt32(value, CultureInfo.InvariantCulture); return i >= 0 && i < Items.Length ? i : -1; }
                    catch { return -1; }
                case EditorValue.ItemData:
                    if (ItemData == null) return -1;
                    return Array.IndexOf(ItemData, Convert.ToString(value, CultureInfo.InvariantCulture));
                default:
                    return Array.IndexOf(Items, Convert.ToString(value, CultureInfo.CurrentCulture));
            }
        }

        public override string Format(object o)
        {
            int i = IndexOf(o);
            if (i >= 0) return Items[i];
            if (EditorValue == EditorValue.String || EditorValue == EditorValue.Variant) return base.Format(o);
            return "";
        }

        public override object Parse(string s)
        {
            if (s == null) return null;
            int i = Items == null ? -1 : Array.IndexOf(Items, s);
            return ValueOf(i, s);
        }

        private object ValueOf(int i, string text)
        {
            switch (EditorValue)
            {
                case EditorValue.Index: return i;
                case EditorValue.ItemData: return i >= 0 && ItemData != null && i < ItemData.Length ? ItemData[i] : null;
                default: return i >= 0 ? Items[i] : (string.IsNullOrEmpty(text) ? null : text);
            }
        }

        public override void PaintCell(Graphics g, Rectangle r, Appearance appearance, object value, bool isSelected, bool isLocked, float zoomFactor)
        {
            CellPainter.Background(g, r, appearance);
            Rectangle text = new Rectangle(r.X, r.Y, Math.Max(0, r.Width - 14), r.Height);
            CellPainter.Text(g, text, appearance, Format(value), appearance.ForeColor, false);
            if (r.Width > 16 && r.Height > 4)
                ControlPaint.DrawComboButton(g, new Rectangle(r.Right - 14, r.Y + 1, 13, r.Height - 2), ButtonState.Flat);
        }

        public override Control GetEditorControl(Appearance appearance, float zoomFactor)
        {
            if (_combo == null) _combo = new FpCombo();
            _combo.Fill(Items, ItemData);
            _combo.Editable = Editable;
            _combo.MaxDropDownItems = Math.Max(1, MaxDrop);
            if (ListWidth > 0) _combo.DropDownWidth = ListWidth;
            if (appearance != null && appearance.Font != null) _combo.Font = appearance.Font;
            return _combo;
        }

        public override void SetEditorValue(object value)
        {
            if (_combo == null) return;
            int i = IndexOf(value);
            _combo.SelectedIndex = i;
            if (i < 0 && Editable) _combo.Text = value == null ? "" : value.ToString();
        }

        public override object GetEditorValue()
        {
            if (_combo == null) return null;
            return ValueOf(_combo.SelectedIndex, _combo.Text);
        }

        /// <summary>The drop-down button at the cell's right edge.</summary>
        public override object IsReservedLocation(Graphics g, int x, int y, Rectangle rc, Appearance appearance, object value, float zoomFactor)
        {
            return rc.Contains(x, y) && x >= rc.Right - 14 ? this : null;
        }
    }

    [Serializable]
    public class ButtonCellType : BaseCellType
    {
        public ButtonCellType() { }
        public string Text { get; set; }
        /// <summary>
        /// TextDown and ButtonColor are never read in this stub, which always paints a plain button
        /// in its normal state with Text on it; Spread shows TextDown while the button is pressed
        /// and colors the button face with ButtonColor.
        /// </summary>
        public string TextDown { get; set; }
        public Color ButtonColor { get; set; }

        public override string Format(object o) { return Text ?? base.Format(o); }

        public override void PaintCell(Graphics g, Rectangle r, Appearance appearance, object value, bool isSelected, bool isLocked, float zoomFactor)
        {
            CellPainter.Background(g, r, appearance);
            if (r.Width <= 2 || r.Height <= 2) return;
            Rectangle b = Rectangle.Inflate(r, -1, -1);
            ControlPaint.DrawButton(g, b, ButtonState.Normal);
            Appearance a = new Appearance(appearance.ForeColor == Color.Empty ? SystemColors.ControlText : appearance.ForeColor, Color.Empty, appearance.Font);
            a.HorizontalAlignment = CellHorizontalAlignment.Center;
            a.VerticalAlignment = CellVerticalAlignment.Center;
            CellPainter.Text(g, b, a, Text ?? "", a.ForeColor, false);
        }

        public override object IsReservedLocation(Graphics g, int x, int y, Rectangle rc, Appearance appearance, object value, float zoomFactor)
        {
            return rc.Contains(x, y) ? this : null;
        }
    }

    [Serializable]
    public class ImageCellType : BaseCellType
    {
        public ImageCellType() { }

        public override string Format(object o) { return o is Image ? "" : base.Format(o); }

        public override void PaintCell(Graphics g, Rectangle r, Appearance appearance, object value, bool isSelected, bool isLocked, float zoomFactor)
        {
            CellPainter.Background(g, r, appearance);
            Image img = value as Image;
            if (value is Picture) img = ((Picture)value).Image;
            if (img == null) return;
            int w = Math.Min(img.Width, r.Width), h = Math.Min(img.Height, r.Height);
            g.DrawImage(img, r.X + (r.Width - w) / 2, r.Y + (r.Height - h) / 2, w, h);
        }
    }

    /// <summary>Paints a header cell: a raised button face with the text.</summary>
    [Serializable]
    public class ColumnHeaderRenderer : IRenderer, ICellType
    {
        public ColumnHeaderRenderer() { }
        public ColumnHeaderRenderer(string name) { Name = name; }
        public string Name { get; set; }
        /// <summary>
        /// Not used when painting in this stub, which always draws the header text level; Spread
        /// rotates the header text by this angle.
        /// </summary>
        public double TextRotationAngle { get; set; }

        public virtual void PaintCell(Graphics g, Rectangle r, Appearance appearance, object value, bool isSelected, bool isLocked, float zoomFactor)
        {
            CellPainter.Header(g, r, appearance, value == null ? "" : value.ToString());
        }
        public virtual Size GetPreferredSize(Graphics g, Size size, Appearance appearance, object value, float zoomFactor) { return size; }
        public bool CanOverflow() { return false; }
        public bool CanBeOverflown() { return false; }
    }

    [Serializable]
    public class RowHeaderRenderer : ColumnHeaderRenderer
    {
        public RowHeaderRenderer() { }
    }

    [Serializable]
    public class CornerRenderer : ColumnHeaderRenderer
    {
        public CornerRenderer() { }
    }

    /// <summary>Drawing helpers shared by the cell types and the grid.</summary>
    internal static class CellPainter
    {
        internal static void Background(Graphics g, Rectangle r, Appearance a)
        {
            if (a != null && a.BackColor != Color.Empty && a.BackColor.A != 0)
                using (SolidBrush b = new SolidBrush(a.BackColor)) g.FillRectangle(b, r);
        }

        internal static void Text(Graphics g, Rectangle r, Appearance a, string text, Color fore, bool wrap)
        {
            Text(g, r, a, text, fore, wrap, CellHorizontalAlignment.Left);
        }

        internal static void Text(Graphics g, Rectangle r, Appearance a, string text, Color fore, bool wrap, CellHorizontalAlignment general)
        {
            if (string.IsNullOrEmpty(text) || r.Width <= 0 || r.Height <= 0) return;
            using (StringFormat sf = new StringFormat())
            {
                CellHorizontalAlignment h = a == null || a.HorizontalAlignment == CellHorizontalAlignment.General ? general : a.HorizontalAlignment;
                sf.Alignment = h == CellHorizontalAlignment.Right ? StringAlignment.Far : h == CellHorizontalAlignment.Center ? StringAlignment.Center : StringAlignment.Near;
                CellVerticalAlignment v = a == null ? CellVerticalAlignment.General : a.VerticalAlignment;
                sf.LineAlignment = v == CellVerticalAlignment.Top ? StringAlignment.Near : v == CellVerticalAlignment.Bottom ? StringAlignment.Far : StringAlignment.Center;
                if (!wrap) sf.FormatFlags |= StringFormatFlags.NoWrap;
                sf.Trimming = StringTrimming.EllipsisCharacter;
                Font f = a != null && a.Font != null ? a.Font : Control.DefaultFont;
                using (SolidBrush b = new SolidBrush(fore == Color.Empty ? SystemColors.WindowText : fore))
                    g.DrawString(text, f, b, new RectangleF(r.X + 1, r.Y, r.Width - 2, r.Height), sf);
            }
        }

        internal static void Header(Graphics g, Rectangle r, Appearance a, string text)
        {
            Color back = a != null && a.BackColor != Color.Empty ? a.BackColor : SystemColors.Control;
            using (SolidBrush b = new SolidBrush(back)) g.FillRectangle(b, r);
            ControlPaint.DrawBorder3D(g, r, Border3DStyle.RaisedInner);
            Appearance t = new Appearance(a != null ? a.ForeColor : Color.Empty, Color.Empty, a != null ? a.Font : null);
            t.HorizontalAlignment = a == null || a.HorizontalAlignment == CellHorizontalAlignment.General ? CellHorizontalAlignment.Center : a.HorizontalAlignment;
            t.VerticalAlignment = a == null || a.VerticalAlignment == CellVerticalAlignment.General ? CellVerticalAlignment.Center : a.VerticalAlignment;
            Text(g, r, t, text, t.ForeColor, true);
        }
    }
}
