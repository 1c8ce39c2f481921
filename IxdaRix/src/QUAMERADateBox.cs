/*
 * Turns a WinForms text box into a date field. It suppresses the box's own digit insertion, and
 * the key handlers rebuild the text from a ten-slot character buffer so that typed digits land
 * around fixed separator slots. A right click opens a modal calendar, and losing focus parses the
 * text and commits it. The DateTime, TextDate and IntDateYYYYMMDD setters check a value against
 * MinDate and MaxDate inclusively, and every path ends in SetDateTimeAndText, which keeps the
 * text, the DateTime value, the yyyyMMdd integer and the validity flag in step. Validation
 * outcomes, success included, are raised through DmiInvalidDate. The alias QUAMERADateBox names
 * this same class.
 */
using QUAMERADateBox = IxdaRix.DMIDateBox;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using System.Globalization;
using System.Threading;
using System.Runtime.InteropServices;

namespace IxdaRix
{
	/// <summary>
	/// Text box that steers digit typing into a fixed date layout, opens a calendar on right click,
	/// enforces lower and upper limits and reports every validation result through
	/// DmiInvalidDate.
	/// </summary>
	public class DMIDateBox : System.Windows.Forms.TextBox
	{
		/// <summary>
		/// Canonical layouts that QuameraGetShortDateFormat maps culture patterns onto.
		/// GetMaskForQuameraDateFormat turns each one into a mask of zeros plus the layout's
		/// separator, and ZeroPadDate splits that mask to learn the field widths.
		/// </summary>
		private const string DateFormat1 = "dd.MM.yyyy";
		private const string DateFormat2 = "dd/MM/yyyy";
		private const string DateFormat3 = "dd-MM-yyyy";
		private const string DateFormat4 = "MM/dd/yyyy";
		private const string DateFormat5 = "MM.dd.yyyy";
		private const string DateFormat6 = "yyyy.MM.dd";
		private const string DateFormat7 = "yyyy/MM/dd";
		private const string DateFormat8 = "yyyy-MM-dd";
        /// <summary>
        /// Not a date pattern but a key that GetMaskForQuameraDateFormat maps to the year and month
        /// mask "0000/00", used while PeriodValue is true.
        /// </summary>
        private const string DateFormat9 = "Period";
		/// <summary>
		/// Serves both as the success message raised through DmiInvalidDate and as the return value
		/// of the SetQuameraMinDate and SetQuameraMaxDate overloads.
		/// </summary>
		private const string StatusOK = "OK";

		/// <summary>
		/// Used by GetCaretLCPosition to query the edit control's current line and selection.
		/// </summary>
		[DllImport("user32")]
		private static extern IntPtr SendMessage(HandleRef hWnd, int msg, int wParam, int lParam);
		[DllImport("user32")]
		private static extern int GetCaretPos(ref Point lpPoint);
		
		#region variables required by WinForms designer
		private char _promptChar = ' ';
		private bool _beepOnError;
		private bool _hidePromptOnLeave;
		private System.Windows.Forms.InsertKeyMode _insertKeyMode;
		private string _mask;
		private object  _validatingType;		
		#endregion
		#region variable declarations
		/// <summary>
		/// Win32 edit-control message numbers sent by GetCaretLCPosition. The reply to EM_GETSEL
		/// carries the selection start in its low word.
		/// </summary>
		private int EM_LINEINDEX = 187;
		private int EM_LINEFROMCHAR = 201;
		/// <summary>
		/// Zero-based buffer index for the next typed character. OnKeyPress sets it from the caret,
		/// and OnKeyUp writes at it and then advances it past separator slots.
		/// </summary>
		private int charPos = 0;
		private int EM_GETSEL = 0xB0;
        /// <summary>
        /// DateTimeV, _IntDateVYYYMMDD and DateTimeIsValid are written together only in
        /// SetDateTimeAndText. The public getters return the stored values only while
        /// DateTimeIsValid is true.
        /// </summary>
        private System.DateTime DateTimeV;
        /// <summary>
        /// Last committed valid date. SetDateTimeAndText falls back to it whenever it is called
        /// with valid false, and MinValue means there is nothing to fall back to.
        /// </summary>
        private System.DateTime DateTimePreEdit;
        private int _IntDateVYYYMMDD;
        private bool DateTimeIsValid;
        /// <summary>
        /// Inclusive limits checked by the value setters. The constructor fills them from sMinDate
        /// and sMaxDate.
        /// </summary>
        private System.DateTime MinDate;
        private System.DateTime MaxDate;
        private bool _periodValue;
        /// <summary>
        /// Set through TwoDigitYear, which also changes MaxLength. ZeroPadDate reads it to cut the
        /// year down to two digits.
        /// </summary>
        private bool _twoDigitYear;
		/// <summary>
		/// Set when a key goes down with Control as the only modifier, and cleared at the end of
		/// OnKeyUp. While it is set, OnKeyPress lets non-digit characters through.
		/// </summary>
		private bool ctrl;
		private char inChar;
        /// <summary>
        /// Trimmed from both ends of the text before UserCompleteValidate decides whether the box
        /// is blank, so a text of separators only, such as " / / ", counts as empty.
        /// </summary>
        private char[] DateSeparators = new char[] { '/', '-', '.', ',', ' ' };
		/// <summary>
		/// Text captured in OnEnter. UserCompleteValidate parses only when the current text differs
		/// from it.
		/// </summary>
		private object preDateValue;
        /// <summary>
        /// Month-first strings; the constructor parses them with the en-US culture.
        /// </summary>
        private string sMinDate = "1/1/1954";
        private string sMaxDate = "12/31/2099";
		/// <summary>
		/// One slot for each position of the longest layout. OnKeyPress refills it with blanks,
		/// puts separators in their slots and copies the current text over them. OnKeyUp then
		/// writes the typed digit into it.
		/// </summary>
		private char[] buffer = new char[10];
		/// <summary>
		/// Field initializers run before the constructor body, so this holds the thread culture as
		/// it was before the constructor installs its modified copy. TextDate parses with it.
		/// </summary>
		private CultureInfo provider = CultureInfo.CurrentCulture;
        /// <summary>
        /// Last validation message, exposed through QuameraDateErrorMessage. It is updated even
        /// while event raising is switched off.
        /// </summary>
        private string ErrorMessage = StatusOK;
        /// <summary>
        /// While false, SendConditionalValidateEvent raises nothing. IntDateYYYYMMDD clears it for
        /// the duration of its setter.
        /// </summary>
        private bool EventTriggerValidate = true;
        /// <summary>
        /// ZeroPadDate splits this mask at the date's separator to get the field widths. For
        /// example, "00/00/0000" gives widths 2, 2 and 4. The constructor and PeriodValue replace
        /// the initial value.
        /// </summary>
        private string dateMask = "  /  /    ";
        #endregion
        public DMIDateBox()
        {
            // The limits are parsed with en-US rules, so they do not depend on the thread culture.
            SetQuameraMinDate(sMinDate);
            SetQuameraMaxDate(sMaxDate);
            // No fallback date exists yet, so an invalid value set before any valid one blanks the
            // box.
            this.DateTimePreEdit = System.DateTime.MinValue;

            // The culture is cloned because the thread's current culture may be read-only. The
            // clone can be modified. With TwoDigitYearMax at 2065, parsing reads two-digit years
            // 00 to 65 as 20xx and 66 to 99 as 19xx. The manual expansions in PeriodYearFix and
            // ZeroPadDate use 65 as their cutoff.
            CultureInfo tstCulture = (CultureInfo)System.Threading.Thread.CurrentThread.CurrentCulture.Clone();
            tstCulture.Calendar.TwoDigitYearMax = 2065;
            // CurrentCulture is still the original culture here, so its pattern is mapped onto one
            // of the fixed layouts. An unrecognised pattern gives "", which the next line replaces
            // with month-first slashes.
            tstCulture.DateTimeFormat.ShortDatePattern = this.QuameraGetShortDateFormat();
            if (tstCulture.DateTimeFormat.ShortDatePattern == "") tstCulture.DateTimeFormat.ShortDatePattern = DateFormat4;
            // This replaces the culture for everything on the calling thread, not only this
            // control. DateTime.Parse with CurrentCulture, ToShortDateString and DayFirst all use
            // the installed pattern from here on.
            System.Threading.Thread.CurrentThread.CurrentCulture = tstCulture;
            // The mask is taken from the pattern just installed, so ZeroPadDate's field widths
            // match what ToShortDateString produces.
            this.dateMask = this.GetMaskForQuameraDateFormat(tstCulture.DateTimeFormat.ShortDatePattern);
            // Disabling shortcuts also removes the built-in context menu. Right clicks are taken
            // by OnMouseDown, and ten characters fit the longest layout, for example "12/31/2024".
            this.ShortcutsEnabled = false;
            this.MaxLength = 10;
        }
        #region winform designer methods and properties

        /// <summary>
        /// Validating type.
        /// </summary>
        public object ValidatingType
        {
            get
            {
                return _validatingType;
            }
            set
            {
                _validatingType = value;
            }
        }

        /// <summary>
        /// InsertKeyMode mode.
        /// </summary>
        public System.Windows.Forms.InsertKeyMode InsertKeyMode
        {
            get
            {
                return _insertKeyMode;
            }
            set
            {
                _insertKeyMode = value;
            }
        }

        /// <summary>
        /// HidePromptOnLeave specifies whether prompt characters should be displayed
        /// when the control doesn't have focus.
        /// </summary>
		public bool HidePromptOnLeave
		{
			get
			{
				return _hidePromptOnLeave;
			}
			set
			{
				_hidePromptOnLeave = value;
			}
		}
		/// <summary>
		/// PromptChar is the character that's shown in editing positions 
		/// where the user can input a character.
		/// </summary>
		public char PromptChar
		{
			get
			{
				return _promptChar;
			}
			set
			{
				_promptChar = value;
			}
		}
		/// <summary>
		/// BeepOnError specifies whether the control should make a beep 
		/// when the user tries to input an invalid character.
		/// </summary>
		public bool BeepOnError
		{
			get
			{
				return _beepOnError;
			}
			set
			{
				_beepOnError = value;
			}
		}
		/// <summary>
		/// Mask is the mask to determine which characters are valid for this control.
		/// </summary>
		public string Mask
		{
			get
			{
				return _mask;
			}
			set
			{
				_mask = value;
			}
		}
        private bool TwoDigitYear
        {
            get { return _twoDigitYear; }
            // MaxLength becomes 8 for a two-digit year outside period mode, for example
            // "12/31/24". Otherwise it is 10.
            set
            {
                this._twoDigitYear = value;
                if (this._twoDigitYear && !_periodValue) this.MaxLength = 8;
                else this.MaxLength = 10;
            }
        }
        private bool _IRSDate = true;
        public bool IRSDate
        {
            get { return this._IRSDate; }
            set { this._IRSDate = value; }
        }

        /// <summary>
        /// If BlankDateAllowed is true, then Blank Date is allowed in the Date Text Box.
        /// </summary>
        public bool DmiBlankDateAllowed { get; set; }
        
        /// <summary>
        /// Indicates the current Datetime value of the QuameraDateTextBox.  This value can be used to save a
        /// currently invalid QuameraDateTextBox value.  If later a new (valid) QuameraDateTextBox
        /// value is entered, the invalid (Pre-Edit) value is replaced with the new valid value and used for
        /// all future results returned from the QuameraDateTextBox.DateValid and the QuameraDateTextBox.DateTime
        /// properties.  Use this method to save a value and then to restore it later as needed.
        /// </summary>
        public System.DateTime DmiDateTimePreEdit
        {
            get { return this.DateTimePreEdit; }
            // Setting this changes only the fallback. The shown text and value stay as they are
            // until SetDateTimeAndText is next called with valid false.
            set { this.DateTimePreEdit = value; }
        }

        #endregion

        #region Overiding methods

        #region OnKeyDown
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Delete passes through only when the whole text is selected or the selection lies
			// inside the year. Otherwise it is suppressed so the separators and the day and month
			// fields stay in place.
			if ((e.KeyCode == Keys.Delete))
			{
                if (this.SelectionLength == Text.Length || this.SelectedYearOnly())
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
			// Marking arrow-up and arrow-down as handled keeps them from reaching the box's own
			// handling.
			if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
				e.Handled = true;
			// The comparison is exact, so Control combined with Shift or Alt does not set the
			// flag.
			if (e.Modifiers == Keys.Control)
				ctrl = true;

            // Return moves focus on, forward and wrapping. When the box sits inside a
            // BorderColorDateBox, the grandparent performs the selection.
            if (e.KeyCode == Keys.Return)
            {
                Control ctrl;
                if (Parent is BorderColorDateBox) ctrl = Parent.Parent;
                else ctrl = Parent;
                if (ctrl != null) ctrl.SelectNextControl(this, true, true, true, true);
            }
            // Passing valid false makes SetDateTimeAndText restore DateTimePreEdit. Escape
            // therefore reverts to the last valid date, or blanks the box when there is none, and
            // it raises no event.
            if (e.KeyCode == Keys.Escape) this.SetDateTimeAndText(System.DateTime.MinValue, "", 0, false);
        }
        
        /// <summary>
        /// Counts '/' only, so dot and dash layouts never qualify. Example: "12/31/2024" with the
        /// caret at 6 or later and up to four characters selected returns true, and a plain caret
        /// in the year with length 0 also counts.
        /// </summary>
        private bool SelectedYearOnly()
        {
            int i = 0;
            for (int j = 0; j < this.Text.Length; j++)
                if (this.Text[j] == '/') i++;
            if (this.Text.Length > 6 && i == 2 && this.SelectionLength <= 4 & this.SelectionStart >= 6) return true;
            return false;
        }

        /// <summary>
        /// Same test as SelectedYearOnly, except the selection must be non-empty. OnKeyPress uses
        /// it to decide whether to cut the year off before retyping.
        /// </summary>
        private bool SelectedWholeYearOnly()
        {
            int i = 0;
            for (int j = 0; j < this.Text.Length; j++)
                if (this.Text[j] == '/') i++;
            if (this.Text.Length > 6 && i == 2 && this.SelectionLength > 0 & this.SelectionLength <= 4 && this.SelectionStart >= 6) return true;
            return false;
        }
		/// <summary>
		/// Maps numeric keypad key values 96 to 105 onto '0' to '9'. Top-row digit keys already
		/// have the character codes of '0' to '9', so the fallback conversion gives the right
		/// digit. Letter keys come out as upper-case letters.
		/// </summary>
		private char ConvertKeyPad(int KeyCode)
		{
			switch (KeyCode)
			{
				case 96 : return '0';
				case 97 : return '1';
				case 98 : return '2';
				case 99 : return '3';
				case 100 : return '4';
				case 101 : return '5';
				case 102 : return '6';
				case 103 : return '7';
				case 104 : return '8';
				case 105 : return '9';
			}
			return Convert.ToChar(KeyCode);
		}

		#endregion

		#region OnKeyUp

		protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)		
		{
			// In read-only mode the method returns before calling base.OnKeyUp, so KeyUp
			// subscribers are not notified.
			if (this.ReadOnly)
				return;
			// Navigation, editing and clipboard keys are left to the text box. Any other key is
			// decoded and written at charPos.
			if ((e.KeyCode != Keys.Back)&&(e.KeyCode != Keys.Left)&&(e.KeyCode != Keys.Right)
				&&(e.KeyCode != Keys.Delete) && (e.KeyCode != Keys.ShiftKey) && (e.KeyCode != Keys.OemQuestion) 
				&& (e.KeyCode != Keys.ControlKey) && (e.KeyCode != Keys.C) && (e.KeyCode != Keys.V) && (e.KeyCode != Keys.Escape)
				&& (e.KeyCode != Keys.Return)  && (e.KeyCode != Keys.Tab) && (e.KeyCode != Keys.Up) && (e.KeyCode != Keys.Down)
				&& (e.KeyCode != Keys.Home) && (e.KeyCode != Keys.End) && (e.KeyCode != Keys.PageUp) && (e.KeyCode != Keys.PageDown))
			{
				Console.WriteLine(e.KeyCode.ToString());
				inChar = ConvertKeyPad(e.KeyValue);
				if (this._periodValue == false)
				{
					// Slots 2 and 5 are where OnKeyPress placed separators. A digit typed with the
					// caret just before a separator goes into the next field.
					if ((charPos == 2)||(charPos == 5))
						charPos++;
					// Clamping keeps a full text from growing. With MaxLength 10 and the caret at
					// the end, the digit overwrites slot 9.
					if (charPos > (this.MaxLength - 1))
						charPos = (this.MaxLength - 1);
					// A first digit above 1, or above 3 when the day comes first, is taken as a
					// one-digit leading field and padded. For example, typing 5 gives "05" and the
					// caret moves on past index 1.
					if ((charPos == 0)&&(Char.IsDigit(inChar))&&(inChar != '1')&&(inChar != '0')&&(!this.DayFirst() || (inChar > '3')))
					{
					buffer[0] = '0';
					buffer[1] = inChar;
					charPos++;
					}
					else
					{
					// This writes over whatever OnKeyPress copied into the slot, so typing
					// overwrites rather than inserts. With "12/31/2024" and the caret at 0, typing
					// 0 gives "02/31/2024".
					buffer[charPos] = inChar;
					}
					inChar = 'z';
					System.Text.StringBuilder inputBuilder = new System.Text.StringBuilder();
					// Only the typed prefix is kept. The loop stops at the first slot that is
					// neither a digit nor a date separator, which is normally a blank left by OnKeyPress.
					for (int i = 0; i < this.MaxLength; i++)
					{
						if ((!Char.IsDigit(buffer[i]))&&(buffer[i] != '/')&&(buffer[i] != '.')&&(buffer[i] != '-'))
							break;
						inputBuilder.Append(buffer[i]);
					} // End loop
					// When the typed prefix is shorter than the old text, the old characters after
					// the prefix are kept.
					if (this.Text.Length > inputBuilder.ToString().Length)
						this.Text = inputBuilder.ToString() + Text.Substring(inputBuilder.ToString().Length);
					else
						this.Text = inputBuilder.ToString();
					// Example: in an empty month-first box, typing 1 and then 2 yields "1" and
					// then "12/". After the second digit charPos reaches slot 2, sees the
					// separator and moves to 3.
					charPos++;
					if (charPos <= 5)
						if (buffer[charPos] == '/')
							charPos++;
					this.Select(charPos, 0);
				}
				else
				{
					// Period layout is yyyy/MM. The separator sits in slot 4 and the last slot is
					// 6, matching MaxLength 7.
					if (charPos == 4)
						charPos++;
					if (charPos > 6)
						charPos = 6;
					buffer[charPos] = inChar;
					inChar = 'z';
					System.Text.StringBuilder inputBuilder = new System.Text.StringBuilder();
					for (int i = 0; i < this.MaxLength; i++)
					{
						// Unlike the date branch, only '/' is accepted as a separator here.
						if ((!Char.IsDigit(buffer[i]))&&(buffer[i] != '/'))
							break;
						inputBuilder.Append(buffer[i]);
					}
					if (this.Text.Length > inputBuilder.ToString().Length)
						this.Text = inputBuilder.ToString() + Text.Substring(inputBuilder.ToString().Length);
					else
						this.Text = inputBuilder.ToString();

					charPos++;
					if (charPos <= 4)
						if (buffer[charPos] == '/')
							charPos++;
					this.Select(charPos, 0);
				}
			} // End if not a backspace
			else
				if (e.KeyCode == Keys.Back)
			{
				// charPos still holds the caret index that OnKeyPress saw, so the caret is placed
				// one position left of it, never below 0.
				if (charPos > 0)
					charPos--;
				this.Select(charPos, 0);
			}
			else
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
				e.Handled = true;
			// Any key release clears the Control allowance, so it lasts only until the next key
			// comes up.
			if(ctrl)
				ctrl = false;
			base.OnKeyUp(e);
		}
		#endregion

		
		#region OnKeyPress
		
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if (this.ReadOnly)
				return;
			// The blanks act as stop markers for the prefix loop in OnKeyUp. The separators are
			// then placed at the layout's fixed slots.
			for (int i = 0; i < MaxLength; i++)
			{
				buffer[i] = ' ';
			}
			if (this._periodValue == false)
			{
				buffer[2] = '/';
				buffer[5] = '/';
			}
			else
			{
				buffer[4] = '/';
			}		
			// For this single-line box, the column minus one equals the zero-based selection
			// start.
			CharPoint iCaretLocation = this.GetCaretLCPosition;
            charPos = iCaretLocation.C - 1;
			// With the caret at 0 and everything selected, the old date is dropped so the typed
			// digit starts a fresh one. An empty box with no selection also meets this test.
			if (charPos == 0 && this.SelectionLength == Text.Length)
			{
				this.Text = "";
			} // End if mask empty
			else
			{
                // With "12/31/2024" and "2024" selected, the text becomes "12/31/". The buffer
                // keeps those six characters, leaving the year slots blank for the digits that
                // follow.
                if (this.charPos >= 6 && SelectedWholeYearOnly())
				{
					this.Text = this.Text.Substring(0, charPos);
					for (int i = 0; i < this.Text.Length; i++)
					{
						this.buffer[i] = this.Text[i];
					}
				}
				else
				{
					for (int i = 0; i < this.Text.Length; i++)
					{
						this.buffer[i] = this.Text[i];
					}
				}
			}
			base.OnKeyPress(e);

			// Non-digits are swallowed unless Control is held.
			if (!Char.IsDigit(e.KeyChar) && ctrl == false)
				e.Handled = true;

			if (charPos > this.MaxLength)
				charPos = this.MaxLength;
			// Digits are swallowed as well. The text box never inserts them itself; OnKeyUp writes
			// them from the buffer.
			if (Char.IsDigit(e.KeyChar))
				e.Handled = true; 
		}
		#endregion


        #region OnEnter
        protected override void OnEnter(EventArgs e)
        {
            // This snapshot lets UserCompleteValidate skip parsing when the text was not edited
            // during this visit.
            this.preDateValue = this.Text.ToString();
            base.OnEnter(e);

        }
        #endregion


        #region OnLeave
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
        }

        #endregion

        #region OnLostFocus
        protected override void OnLostFocus(EventArgs e)
        {
            // base runs first, so LostFocus subscribers see the text before it is parsed and
            // reformatted.
            base.OnLostFocus(e);
            this.DateBoxLostFocus(null);
        }
        #endregion

        // with winforms, you need to implement some sort of mouse-down for a right click
        #region OnMouseDown
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The right button never reaches base.OnMouseDown. The calendar opens at the mouse
            // pointer, showing the current valid date or today when the getter returns MinValue,
            // and the box turns light green while the dialog is open.
            if (e.Button == MouseButtons.Right)
            {
                Color optColor = this.BackColor;
                using (DatePickerfrm frmDatePicker = new DatePickerfrm())
                {
                    frmDatePicker.monthCalendar1.SetDate(this.DateTime == System.DateTime.MinValue ? System.DateTime.Now : this.DateTime);
                    frmDatePicker.StartPosition = FormStartPosition.Manual;
                    frmDatePicker.Location = Cursor.Position;
                    this.BackColor = Color.LightGreen;
                    frmDatePicker.ShowDialog();
                    if (frmDatePicker.DialogResult == System.Windows.Forms.DialogResult.OK)
                    {
                        // This goes through the DateTime setter, so the picked date is checked
                        // against the limits and raises DmiInvalidDate. Any other dialog result
                        // leaves the value untouched.
                        this.DateTime = frmDatePicker.selectedDate;
                    }
                }
                // Restored after the dialog is disposed, whatever result it returned.
                this.BackColor = optColor;
            }
            else base.OnMouseDown(e);
        }
        #endregion

        #region UserCompleteValidate
        private void DateBoxLostFocus(object sender)
        {
            // sender is passed through unchanged, and UserCompleteValidate does not read it.
            this.UserCompleteValidate(sender);
        }
        private void UserCompleteValidate(object sender)
        {
            // Trimming separators means a text such as "/ /" is treated as blank. The parse below
            // still uses the untrimmed text.
            string txtToConvert = base.Text.Trim(this.DateSeparators);
            try
            {
                System.DateTime testDateTime = System.DateTime.MinValue;
                bool parseText = false;
                if (txtToConvert == "")
                {
                    // An allowed blank is committed as a valid empty date. Success is raised only
                    // when the text changed since OnEnter.
                    if (this.DmiBlankDateAllowed)
                    {
                        SetDateTimeAndText(System.DateTime.MinValue, "", 0, true);
                        if (preDateValue.ToString() != Text)
                        {
                            MessageSuccess();
                        }
                    }
                    else
                    {
                        // A blank that is not allowed is still parsed. DateTime.Parse throws on
                        // it, so the catch restores the previous valid date, or clears the box,
                        // and raises "Invalid date".
                        parseText = true;
                    }
                }
                else if (preDateValue.ToString() != Text)
                {
                    parseText = true;
                }
                if (parseText)
                {
                    // With PeriodValue true the parse acts as a check only. Success leaves the
                    // text and value as they are, and a failure falls to the catch.
                    if (_periodValue == true)
                        testDateTime = System.DateTime.Parse(PeriodYearFix(base.Text), System.Globalization.CultureInfo.CurrentCulture);
                    else
                        testDateTime = System.DateTime.Parse(base.Text, System.Globalization.CultureInfo.CurrentCulture);
                }
                // The two inner branches do the same work. The split only leaves out an allowed
                // blank, which was settled above.
                if (this._periodValue == false)
                {
                    if (this.DmiBlankDateAllowed && this.Text.Length > 0)
                    {
                        if (testDateTime != System.DateTime.MinValue)
                        {
                            this.TwoDigitYear = false;
                            // A parsed date goes through the DateTime setter, which checks the
                            // limits, rewrites the text in canonical form and raises the event.
                            // Resetting TwoDigitYear first restores MaxLength 10.
                            this.DateTime = testDateTime;
                        }
                        else
                        {
                            this.TwoDigitYear = false;
                            // When nothing was parsed, the stored integer is applied again with
                            // events off, which rewrites the text from it. If the integer is 0,
                            // CvIntToDateTime gives MinValue, which falls below MinDate, so the
                            // box reverts to DateTimePreEdit or clears.
                            this.IntDateYYYYMMDD = _IntDateVYYYMMDD;
                        }
                    }
                    else if (!this.DmiBlankDateAllowed)
                    {
                        if (testDateTime != System.DateTime.MinValue)
                        {
                            this.TwoDigitYear = false;
                            this.DateTime = testDateTime;
                        }
                        else
                        {
                            this.TwoDigitYear = false;
                            this.IntDateYYYYMMDD = _IntDateVYYYMMDD;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Any exception, a parse failure included, takes the invalid path, which restores
                // DateTimePreEdit when one exists.
                this.SetDateTimeAndText(System.DateTime.MinValue, "", 0, false);
                this.MessageException(exp.Message);
            }
        }

        #endregion

        #region private Methods

        /// <summary>
        /// Central state writer. When valid is false, DTime, DText and DInt are replaced by the
        /// last valid date. For example, with a previous value of 2024-03-05 in a month-first
        /// culture, the box ends up showing "03/05/2024" with the integer 20240305 and valid true,
        /// and only with no previous value does it become blank and invalid.
        /// </summary>
        private void SetDateTimeAndText(System.DateTime DTime, string DText, int DInt, bool valid)
        {
            this.DateTimeV = DTime;
            base.Text = DText;
            this._IntDateVYYYMMDD = DInt;
            this.DateTimeIsValid = valid;
            if (this.DateTimeIsValid)
            {
                // Every successful commit becomes the fallback for later invalid input.
                this.DateTimePreEdit = this.DateTimeV;
            }
            else
            {
                this.DateTimeV = this.DateTimePreEdit;
                if (this.DateTimePreEdit == System.DateTime.MinValue)
                {
                    base.Text = "";
                    this._IntDateVYYYMMDD = 0;
                    this.DateTimeIsValid = false;
                }
                else
                {
                    base.Text = CvDateTimeToString(this.DateTimePreEdit);
                    this._IntDateVYYYMMDD = CvDateTimeToInt(this.DateTimePreEdit);
                    this.DateTimeIsValid = true;
                }
            }
        }
        private string UseMask(string date, string mask)
        {
            return "";
        }

        /// <summary>
        /// Collects the digits before the first '/'. If there are exactly two, it adds a century
        /// using the cutoff TwoDigitYearMax minus 2000, so with 2065 "70/03" becomes "1970/03" and
        /// "24/03" becomes "2024/03". Any other count returns the input as it is.
        /// </summary>
        private string PeriodYearFix(string prdstring)
        {
            string rtn = "";
            System.Text.StringBuilder yy = new System.Text.StringBuilder();
            for (int i = 0; i < prdstring.Length; i++)
            {
                if (char.IsDigit(prdstring[i]))
                {
                    yy.Append(prdstring[i]);
                }
                if (prdstring[i] == '/')
                {
                    break;
                }
            }
            if (yy.Length == 2)
            {
                int twoDigitYearMax = System.Threading.Thread.CurrentThread.CurrentCulture.Calendar.TwoDigitYearMax;
                if (System.Convert.ToInt32(yy.ToString()) >= (twoDigitYearMax - 2000))
                {
                    // When there is no '/', IndexOf returns -1 and Substring throws. The caller's
                    // catch turns that into the invalid-date path.
                    rtn = "19" + yy.ToString() + prdstring.Substring(prdstring.IndexOf('/'));
                }
                else if (System.Convert.ToInt32(yy.ToString()) < (twoDigitYearMax - 2000))
                {
                    rtn = "20" + yy.ToString() + prdstring.Substring(prdstring.IndexOf('/'));
                }
            }
            else
            {
                rtn = prdstring;
            }
            return rtn;
        }


        
        

        #endregion


        #endregion Overiding methods

        #region Public Methods and Properties

        /// <summary>
        /// Upper limit for Date Entries.
        /// </summary>
        public System.DateTime QuameraMaxDate
        {
            // Read-only here; it changes only through the SetQuameraMaxDate overloads.
            get { return MaxDate; }
        }

        
        
        /// <summary>
        /// Sets or Gets the Date as DateTime. 
        /// </summary>
        /// <value>Returns the Date or DateTime.MinValue.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.DateTime DateTime
        {
            get
            {
                // An invalid state reads as MinValue, which OnMouseDown uses to decide between
                // today and the stored date.
                if (this.DateTimeIsValid) return DateTimeV; else return System.DateTime.MinValue;
            }
            set
            {
                try
                {
                    // The limits are inclusive. Setting MinValue falls below the default 1954
                    // limit, so it raises the below-minimum message and reverts to
                    // DateTimePreEdit.
                    if (value < this.MinDate)
                    {
                        this.SetDateTimeAndText(System.DateTime.MinValue, "", 0, false);
                        this.MessageBelowMinDate();
                        return;
                    }
                    else if (value > this.MaxDate)
                    {
                        this.SetDateTimeAndText(System.DateTime.MinValue, "", 0, false);
                        this.MessageAboveMaxDate();
                        return;
                    }
                    // The text comes from the installed short pattern, padded. For 2024-03-05 in a
                    // month-first culture the text is "03/05/2024" and the integer is 20240305.
                    this.SetDateTimeAndText(value,
                        this.CvDateTimeToString(value), this.CvDateTimeToInt(value), true);
                    this.MessageSuccess();
                }
                catch (Exception exp)
                {
                    this.SetDateTimeAndText(System.DateTime.MinValue, "", 0, false);
                    MessageException(exp.Message);
                }
            }
        }


             
        /// <summary>
        /// Sets or Gets the Date as a String (MM/dd/yyyy). 
        /// </summary>
        /// <value>Returns the Date or an empty string.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string TextDate
        {

            get
            {
                // While valid, this returns the displayed text, which is the canonical form
                // written by SetDateTimeAndText.
                if (this.DateTimeIsValid) return base.Text; else return "";
            }

            set
            {
                try
                {
                    // Parsed with provider, the culture captured before the constructor changed
                    // the thread culture. A parse failure lands in the catch and raises "Invalid
                    // date".
                    System.DateTime val = System.DateTime.Parse(value, this.provider);
                    if (val < this.MinDate)
                    {
                        this.SetDateTimeAndText(System.DateTime.MinValue, "", 0, false);
                        this.MessageBelowMinDate();
                        return;
                    }
                    else if (val > this.MaxDate)
                    {
                        this.SetDateTimeAndText(System.DateTime.MinValue, "", 0, false);
                        this.MessageAboveMaxDate();
                        return;
                    }
                    this.SetDateTimeAndText(val,
                        this.CvDateTimeToString(val), this.CvDateTimeToInt(val), true);
                    this.MessageSuccess();
                }
                catch (Exception exp)
                {
                    this.SetDateTimeAndText(System.DateTime.MinValue, "", 0, false);
                    this.MessageException(exp.Message);
                }
            }
        }


        /// <value>Returns the Date as an integer in the form of YYYYMMDD or zero.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int IntDateYYYYMMDD
        {
            get
            {
                if (this.DateTimeIsValid) return this._IntDateVYYYMMDD; else return 0;
            }
            set
            {
                // Events are off for the whole setter, so assigning this property never raises
                // DmiInvalidDate, not even on success. ErrorMessage is still updated.
                this.SetEventTriggerValidate(false);
                try
                {
                    // 0 converts to MinValue, which takes the below-minimum branch and so reverts
                    // to DateTimePreEdit or blanks the box. An impossible date such as 20241305
                    // throws and takes the catch.
                    System.DateTime testDT = this.CvIntToDateTime(value);
                    if (testDT < this.MinDate)
                    {
                        this.SetDateTimeAndText(System.DateTime.MinValue, "", 0, false);
                        this.MessageBelowMinDate();
                    }
                    else if (testDT > this.MaxDate)
                    {
                        this.SetDateTimeAndText(System.DateTime.MinValue, "", 0, false);
                        this.MessageAboveMaxDate();
                    }
                    else
                    {
                        this.SetDateTimeAndText(testDT,
                            this.CvDateTimeToString(testDT), this.CvDateTimeToInt(testDT), true);
                        this.MessageSuccess();
                    }
                }
                catch (Exception exp)
                {
                    this.SetDateTimeAndText(System.DateTime.MinValue, "", 0, false);
                    MessageException(exp.Message);
                }
                // Turning events back on after the try and catch keeps later validations reporting
                // again.
                this.SetEventTriggerValidate(true);
            }
        }
        
        public bool PeriodValue
        {
            get { return this._periodValue; }
            set
            {
                this._periodValue = value;
                // Period mode uses the "0000/00" mask. Otherwise the mask follows the thread's
                // short pattern, with the month-first slash mask when that pattern is unknown. The
                // current text is not reformatted.
                this.dateMask = GetMaskForQuameraDateFormat(_periodValue == true ? QUAMERADateBox.DateFormat9 : System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern);
                if (this.dateMask == "") this.dateMask = this.GetMaskForQuameraDateFormat(QUAMERADateBox.DateFormat4);
                // MaxLength becomes 7 for yyyy/MM, 8 for a two-digit year and 10 otherwise.
                if (this._periodValue == true)
                    this.MaxLength = 7;
                else
                    if (this._twoDigitYear && !this._periodValue)
                        this.MaxLength = 8;
                    else
                        this.MaxLength = 10;
            }
        }

        /// <summary>
        /// Returns a value indicating whether the currently entered Date is valid.
        /// </summary>
        /// <returns>True if the currently entered Date is valid.</returns>
        public bool DateValid
        {
            get { return DateTimeIsValid; }
        }

        public string QuameraDateErrorMessage
        {
            // Holds "OK" after a success, otherwise the text of the last failure.
            get { return this.ErrorMessage; }
        }
        private void MessageBelowMinDate()
        {
            // The limit is formatted with the thread culture's short date pattern.
            this.ErrorMessage = "Date entered is below the minimum date " + this.QuameraMinDate.ToShortDateString();
            DmiInvalidDateArgs args = new DmiInvalidDateArgs(this.ErrorMessage);
            this.SendConditionalValidateEvent(args);
        }
        private void MessageAboveMaxDate()
        {
            this.ErrorMessage = "Date entered is above the maximum date " + this.QuameraMaxDate.ToShortDateString();
            DmiInvalidDateArgs args = new DmiInvalidDateArgs(this.ErrorMessage);
            this.SendConditionalValidateEvent(args);
        }
        private void MessageException(string mes)
        {
            // Every exception yields the same text, "Invalid date".
            ErrorMessage = "Invalid date";
            DmiInvalidDateArgs args = new DmiInvalidDateArgs(this.ErrorMessage);
            this.SendConditionalValidateEvent(args);
        }
        /// <summary>
        /// Success is also reported through DmiInvalidDate, with the message "OK".
        /// </summary>
        private void MessageSuccess()
        {
            this.ErrorMessage = QUAMERADateBox.StatusOK;
            DmiInvalidDateArgs args = new DmiInvalidDateArgs(this.ErrorMessage);
            this.SendConditionalValidateEvent(args);
        }

        private void SendConditionalValidateEvent(DmiInvalidDateArgs args)
        {
            // Handlers run synchronously on the calling thread, before the setter that triggered
            // them returns.
            if (this.GetEventTriggerValidate() && this.DmiInvalidDate != null)
            {
                this.DmiInvalidDate(this, args);
            }
        }
        private void SetEventTriggerValidate(bool state)
        {
            this.EventTriggerValidate = state;
        }

        private bool GetEventTriggerValidate()
        {
            return this.EventTriggerValidate;
        }
        #endregion
        #region private Methods

        private System.DateTime CvIntToDateTime(int IntDateIn)
        {
            // Splits the decimal digits: the first four are the year, the two at index 4 the month
            // and the last two the day. For example, 20240305 gives 2024, 3 and 5. Short inputs
            // fall back through the helpers, so 0 gives 0, 0 and 0.
            string strDate = IntDateIn.ToString();
            int i_YY = System.Convert.ToInt32(this.dLeft(strDate, 4));
            int i_MM = System.Convert.ToInt32(this.Mid(strDate, 4, 2));
            int i_DD = System.Convert.ToInt32(this.dRight(strDate, 2));
            // Any zero part gives MinValue. An out-of-range month or day makes the DateTime
            // constructor throw, which callers catch.
            if (i_YY > 0 && i_MM > 0 && i_DD > 0)
            {
                return new System.DateTime(i_YY, i_MM, i_DD);
            }
            else
            {
                return System.DateTime.MinValue;
            }
        }

        private int CvDateTimeToInt(System.DateTime DateTimeIn)
        {
            try
            {
                // The result for 2024-03-05 is 20240305. Any formatting or conversion failure
                // gives 0.
                return System.Convert.ToInt32(DateTimeIn.ToString("yyyyMMdd"));
            }

            catch
            {
                return 0;
            }
        }

        private System.DateTime CvStringToDateTime(string StringDateIn)
        {
            try
            {
                return System.DateTime.Parse(StringDateIn, this.provider);
            }

            catch
            {
                return System.DateTime.MinValue;
            }
        }

        private string CvDateTimeToString(System.DateTime DateTimeIn)
        {

            // The short date follows the pattern the constructor installed on the thread. Split('
            // ')[0] keeps only the part before any space.
            string StrDate1 = DateTimeIn.ToShortDateString();
            string StrDate2;
            StrDate2 = StrDate1.Split(' ')[0];
            this.ZeroPadDate(ref StrDate2);
            return StrDate2;
        }

        /// <summary>
        /// Pads a short date to the mask's field widths. Any failure, such as a string without
        /// three parts, sets it to "".
        /// </summary>
        private void ZeroPadDate(ref string StrDate)
        {
            try
            {
                StrDate = StrDate.Trim();
                // The separator comes from the date string itself, and the mask is split at that
                // same character.
                char iDateDivider = this.GetDateDivider(StrDate);
                string[] s_maskArray = dateMask.Split(iDateDivider);
                string[] s_Date = StrDate.Split(iDateDivider);
                int twoDigitYearMax = System.Threading.Thread.CurrentThread.CurrentCulture.Calendar.TwoDigitYearMax;
                
                // Account for a Period Date
                if (this._periodValue)
                {
                    // The period branch reads the month from the second or first part, depending
                    // on DayFirst.
                    s_Date[0] = s_Date[0].PadLeft(2, '0');
                    if (s_Date[1].Length < s_maskArray[1].Length) s_Date[1] = "0" + s_Date[1];
                    // Two-digit years take the same cutoff as PeriodYearFix: at or above
                    // TwoDigitYearMax minus 2000 means 19xx, below it means 20xx.
                    if (s_Date[2].Length == 2 && System.Convert.ToInt32(s_Date[2]) >= (twoDigitYearMax - 2000))
                    {
                        s_Date[2] = "19" + s_Date[2];
                    }
                    else if (s_Date[2].Length == 2 && System.Convert.ToInt32(s_Date[2]) < (twoDigitYearMax - 2000))
                    {
                        s_Date[2] = "20" + s_Date[2];
                    }
                    // Period output keeps the year and the month only. For example, month-first
                    // "3/5/2024" gives "2024/03".
                    StrDate = s_Date[2] + iDateDivider + (this.DayFirst() ? s_Date[1] : s_Date[0]);
                    return;
                }

                // Account for a standard ISO Date
                if (s_maskArray[0].Length == 4)
                {
                    if (s_Date[2].Length < s_maskArray[2].Length) s_Date[2] = "0" + s_Date[2];
                    if (s_Date[1].Length < s_maskArray[1].Length) s_Date[1] = "0" + s_Date[1];
                    if (s_Date[0].Length == 2 && System.Convert.ToInt32(s_Date[0]) >= (twoDigitYearMax - 2000))
                    {
                        s_Date[0] = "19" + s_Date[0];
                    }
                    else if (s_Date[0].Length == 2 && System.Convert.ToInt32(s_Date[0]) < (twoDigitYearMax - 2000))
                    {
                        s_Date[0] = "20" + s_Date[0];
                    }
                    StrDate = s_Date[0] + iDateDivider + s_Date[1] + iDateDivider + s_Date[2];
                    return;
                }

                // Account for Standard dates
                // Pad the day number as needed
                if (s_Date[0].Length < s_maskArray[0].Length) s_Date[0] = "0" + s_Date[0];
                // Pad the month number as needed
                if (s_Date[1].Length < s_maskArray[1].Length) s_Date[1] = "0" + s_Date[1];
                // Pad and set the year
                if (!this._twoDigitYear)
                {
                    // A two-digit year is expanded with the cutoff. With 2065, "70" becomes "1970"
                    // and "24" becomes "2024".
                    if (s_Date[2].Length == 2 && System.Convert.ToInt32(s_Date[2]) >= (twoDigitYearMax - 2000))
                    {
                        s_Date[2] = "19" + s_Date[2];
                    }
                    else if (s_Date[2].Length == 2 && System.Convert.ToInt32(s_Date[2]) < (twoDigitYearMax - 2000))
                    {
                        s_Date[2] = "20" + s_Date[2];
                    }
                }
                else if (s_Date[2].Length > 2)
                {
                    string s_dt = s_Date[2].Substring(s_Date[2].Length - 2);
                    s_Date[2] = s_dt;
                }
                StrDate = s_Date[0] + iDateDivider + s_Date[1] + iDateDivider + s_Date[2];
                return;
            }
            catch
            {
                StrDate = "";
            }
        }

        /// <summary>
        /// Returns the first '.', '/' or '-' found. With none it returns the null character;
        /// splitting on it leaves one part, which makes ZeroPadDate fail and return "".
        /// </summary>
        private char GetDateDivider(string StrDate)
        {
            for (int i = 0; i < StrDate.Length; i++)
            {
                if (!this.IsDigit(StrDate[i]))
                {
                    if (StrDate[i] == '.' || StrDate[i] == '/' || StrDate[i] == '-')
                    {
                        return StrDate[i];
                    }
                }
            }
            return (char)0;
        }

        /// <value>Returns the minimum date as a <see cref="T:System.DateTime">System.DateTime</see>.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.DateTime QuameraMinDate
        {
            get { return MinDate; }
        }

        private bool DayFirst()
        {
            // Reads the thread culture, which after construction holds the installed copy. It is
            // true for the three day-first layouts and false for month-first and year-first ones.
            return System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern.StartsWith("d");
        }

        private bool IsDigit(char p)
        {
            // Accepts ASCII digits only, unlike Char.IsDigit, which also accepts other Unicode
            // decimal digits.
            if (p >= '0' && p <= '9')
                return true;
            else
                return false;
        }

        /// <summary>
        /// Determines whether or not a string is an Integer
        /// </summary>
        /// <param name="s"></param>
        /// <returns>True if the string is a valid integer</returns>
        public static bool IsNumeric(string s)
        {
            try
            {
                // The whole trimmed string must parse as a base-10 Int32. Null input, overflow and
                // any other text all end in the catch and return false.
                System.Convert.ToInt32(s.Trim(), 10);
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns the whole string when the requested length exceeds it. It returns "" for a zero
        /// or negative length or a range running past the end. For example, Mid("20240305", 4, 2)
        /// is "03".
        /// </summary>
        private string Mid(string InString, int Start, int Length)
        {
            int i_Length = InString.Length;
            string retVar = InString;
            if (Length > i_Length)
            {
                return retVar;
            }
            else if (Length == 0)
            {
                return "";
            }
            else if (Length < 0)
            {
                return "";
            }
            else if ((Start + Length) > i_Length)
            {
                return "";
            }
            return retVar.Substring(Start, Length);
        }
        /// <summary>
        /// Returns the last Length characters, the whole string when it is shorter, or "" when
        /// Length is below 1.
        /// </summary>
        private string dRight(string InString, int Length)
        {
            int i_Length = InString.Length;
            string retVar = InString;
            if (Length < 1)
            {
                return "";
            }
            else if (Length > i_Length)
            {
                return retVar;
            }
            return retVar.Substring(i_Length - Length, Length);
        }
        /// <summary>
        /// Returns the first Length characters, the whole string when it is shorter, or "" when
        /// Length is below 1.
        /// </summary>
        private string dLeft(string InString, int Length)
        {
            int i_Length = InString.Length;
            string retVar = InString;
            if (Length < 1)
            {
                return "";
            }
            else if (Length > i_Length)
            {
                return retVar;
            }
            return retVar.Substring(0, Length);
        }
        /// <summary>
        /// Converts a string to an Integer
        /// </summary>
        /// <param name="s"> String containing an Integer</param>
        /// <returns> The Integer equivalent of the parameter</returns>
        public static int VALInt(string s)
        {
            try
            {
                // Any failure gives 0, so "0" and "abc" give the same result.
                return System.Convert.ToInt32(s.Trim(), 10);
            }
            catch
            {
                return 0;
            }
        }
        private string QuameraGetShortDateFormat()
        {
            // This reads the thread culture as it stands when called. During construction that is
            // still the original culture.
            CultureInfo MyCulture = System.Globalization.CultureInfo.CurrentCulture;
            string ret = "";
            string s_dateFormat = MyCulture.DateTimeFormat.ShortDatePattern;
            // Anything from the first apostrophe on is dropped and the rest is trimmed, so a
            // quoted literal suffix does not affect matching. For example, "d/M/yyyy" maps to
            // "dd/MM/yyyy", and an unlisted pattern gives "".
            string s_Date = s_dateFormat.Split('\'')[0].Trim();
            switch(s_Date)
            {
                case "d. M. yyyy": ret = QUAMERADateBox.DateFormat1; break;
                case "d.M.yyyy": ret = QUAMERADateBox.DateFormat1; break;
                case "d.M.yyyy.": ret = QUAMERADateBox.DateFormat1; break;
                case "d.MM.yyyy": ret = QUAMERADateBox.DateFormat1; break;
                case "dd.M.yyyy 'г.'": ret = QUAMERADateBox.DateFormat1; break;
                case "dd.MM.yy": ret = QUAMERADateBox.DateFormat1; break;
                case "dd.MM.yyyy": ret = QUAMERADateBox.DateFormat1; break;
                case "MM.dd.yyyy": ret = QUAMERADateBox.DateFormat5; break;
                case "yy.MM.dd": ret = QUAMERADateBox.DateFormat6; break;
                case "yyyy. MM. dd.": ret = QUAMERADateBox.DateFormat6; break;
                case "yyyy.MM.dd": ret = QUAMERADateBox.DateFormat6; break;
                case "yyyy.MM.dd.": ret = QUAMERADateBox.DateFormat6; break;
                case "d/M/yyyy": ret = QUAMERADateBox.DateFormat2; break;
                case "d/MM/yyyy": ret = QUAMERADateBox.DateFormat2; break;
                case "dd/MM yyyy": ret = QUAMERADateBox.DateFormat2; break;
                case "dd/MM/yy": ret = QUAMERADateBox.DateFormat2; break;
                case "dd/MM/yyyy": ret = QUAMERADateBox.DateFormat2; break;
                case "M/d/yyyy": ret = QUAMERADateBox.DateFormat4; break;
                case "MM/dd/yyyy": ret = QUAMERADateBox.DateFormat4; break;
                case "yyyy/M/d": ret = QUAMERADateBox.DateFormat7; break;
                case "yyyy/MM/dd": ret = QUAMERADateBox.DateFormat7; break;
                case "yyyy-M-d": ret = QUAMERADateBox.DateFormat8; break;
                case "yyyy-MM-dd": ret = QUAMERADateBox.DateFormat8; break;
                case "dd-MM-yy": ret = QUAMERADateBox.DateFormat3; break;
                case "dd-MM-yyyy": ret = QUAMERADateBox.DateFormat3; break;
                case "d-M-yyyy": ret = QUAMERADateBox.DateFormat3; break;
                default: ret = ""; break;
            }
            // While PeriodValue is true, the result is the year-first slash layout whatever the
            // culture says.
            if (this._periodValue == true) ret = QUAMERADateBox.DateFormat7;
            return ret;
        }

        private string GetMaskForQuameraDateFormat(string QuameraDateFormat)
        {
            string QuameraDateMask = QuameraDateFormat;
            // Digits are shown as '0' and separators as the layout's own character. Day-first and
            // month-first slash layouts share the same mask, and an unknown format gives "".
            switch (QuameraDateMask)
            {
                case DateFormat1: return "00.00.0000";
                case DateFormat2: return "00/00/0000";
                case DateFormat3: return "00-00-0000";
                case DateFormat4: return "00/00/0000";
                case DateFormat5: return "00.00.0000";
                case DateFormat6: return "0000.00.00";
                case DateFormat7: return "0000/00/00";
                case DateFormat8: return "0000-00-00";
                case DateFormat9: return "0000/00";
                default: return "";
            }
        }
        /// <summary>
        /// Sets the upper limit for Date Entries as a System.DateTime.
        /// </summary>
        /// <param name="Indate">Upper limit date as System.DateTime</param>
        /// <returns>Status OK on success or an error message.</returns>
        public string SetQuameraMaxDate(System.DateTime Indate)
        {
            try
            {
                // Changing a limit does not recheck the date already shown; the new limit applies
                // from the next set.
                this.MaxDate = Indate;
                return QUAMERADateBox.StatusOK;
            }
            catch (Exception exp)
            {
                return exp.Message;
            }
        }
        /// <summary>
        /// Sets the upper limit for Date Entries as a String.
        /// </summary>
        /// <param name="Indate">Upper limit date as a String (MM/dd/yyyy)</param>
        /// <returns>Status OK on success or an error message.</returns>
        public string SetQuameraMaxDate(string Indate)
        {
            try
            {
                // Parsed with en-US rules, so "12/31/2099" is read month first whatever the thread
                // culture is. On failure the limit stays as it was and the exception message is
                // returned.
                this.MaxDate = System.DateTime.Parse(Indate, new CultureInfo("en-US", false));
                return QUAMERADateBox.StatusOK;
            }
            catch (Exception exp)
            {
                return exp.Message;
            }
        }       
        /// <summary>
        /// Sets the upper limit for Date Entries as a Integer as YYYYMMDD
        /// </summary>
        /// <param name="Indate">Upper limit date as an Integer YYYYMMDD.</param>
        /// <returns>Status OK on success or an error message.</returns>
        public string SetQuameraMaxDate(int Indate)
        {
            try
            {
                // The integer goes through CvIntToDateTime, so 0 sets the limit to MinValue and an
                // impossible date returns the exception message.
                this.MaxDate = this.CvIntToDateTime(Indate);
                return QUAMERADateBox.StatusOK;
            }
            catch (Exception exp)
            {
                return exp.Message;
            }
        }
        /// <summary>
        /// Sets the lower limit for Date Entries as a System.DateTime.
        /// </summary>
        /// <param name="Indate">Lower limit date as System.DateTime</param>
        /// <returns>Status OK on success or an error message.</returns>
        public string SetQuameraMinDate(System.DateTime Indate)
        {
            try
            {
                // As with the upper limit, the date already shown is not rechecked.
                this.MinDate = Indate;
                return QUAMERADateBox.StatusOK;
            }
            catch (Exception exp)
            {
                return exp.Message;
            }
        }
        /// <summary>
        /// Sets the lower limit for Date Entries as a String.
        /// </summary>
        /// <param name="Indate">Lower limit date as a String (MM/dd/yyyy)</param>
        /// <returns>Status OK on success or an error message.</returns>
        public string SetQuameraMinDate(string Indate)
        {
            try
            {
                // Parsed with en-US rules, like the string overload of SetQuameraMaxDate.
                this.MinDate = System.DateTime.Parse(Indate, new CultureInfo("en-US", false));
                return QUAMERADateBox.StatusOK;
            }
            catch(Exception exp)
            {
                return exp.Message;
            }
        }

        /// <summary>
        /// Sets the lower limit for Date Entries as a Integer as YYYYMMDD
        /// </summary>
        /// <param name="Indate">Lower limit date as an Integer YYYYMMDD.</param>
        /// <returns>Status OK on success or an error message.</returns>
        public string SetQuameraMinDate(int Indate)
        {
            try
            {
                // Converted by CvIntToDateTime, with the same handling of 0 and of impossible
                // dates as SetQuameraMaxDate.
                this.MinDate = this.CvIntToDateTime(Indate);
                return QUAMERADateBox.StatusOK;
            }
            catch (Exception exp)
            {
                return exp.Message;
            }
        }
        /// <summary>
        /// This event is called any time the QuameraDateTextBox content changes because of user input.
        /// </summary>
        public event DmiInvalidDateHandler DmiInvalidDate;
        /// <summary>
        /// Arguements to pass to the DmiInvalidDateHandler Event.
        /// </summary>
        public class DmiInvalidDateArgs : EventArgs
        {
            /// <summary>
            /// Set once by the constructor and exposed read-only through Message.
            /// </summary>
            private string message;
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="message"></param>
            public DmiInvalidDateArgs(String message)
            {
                this.message = message;
            }
            /// <summary>
            /// An eventargs messasge to be passed to the DmiInvalidDateHandler Event.
            /// </summary>
            public string Message
            {
                get { return message; }
            }
        }
        /// <summary>
        /// Returns the caret position.
        /// </summary>
        public CharPoint GetCaretLCPosition
        {
            get
            {
                // caret position C
                HandleRef hWnd = new HandleRef(this, this.Handle);
                // A wParam of -1 asks for the line holding the caret. In this single-line box that
                // line is 0.
                int iLine = (int)SendMessage(hWnd, this.EM_LINEFROMCHAR, -1, 0);
                int icharPos = (int)SendMessage(hWnd, this.EM_GETSEL, 0, 0);
                int iLineStart = (int)SendMessage(hWnd, this.EM_LINEINDEX, -1, 0);
                // The low word of the EM_GETSEL reply is the selection start.
                int iLineChar = icharPos & 0xFFFF;
                int iLineSel = iLineChar - iLineStart;
                // Both values are one-based. For example, a caret after "12/" has selection start
                // 3, giving column 4, which OnKeyPress turns back into charPos 3.
                return new CharPoint(iLine + 1, iLineSel + 1);
            }

        }
        /// <summary>
        /// Signature of DmiInvalidDate. e.Message is "OK" on success, otherwise the failure text.
        /// </summary>
        public delegate void DmiInvalidDateHandler(object sender, DmiInvalidDateArgs e);
    }
}
#endregion Public Methods and Properties
