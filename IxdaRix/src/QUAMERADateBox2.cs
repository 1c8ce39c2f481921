/*
 * A masked text box for entering one date, or a year/month period, with a mask that follows the
 * thread's short date pattern. The constructor normalises the thread culture to a zero-padded
 * pattern and picks the matching mask. Typed characters are filtered to digit keys and Backspace,
 * and pasted text is rewritten into that pattern before the mask sees it. Leaving the control, or
 * assigning DateTime, Text or IntDateYYYYMMDD, parses and range-checks the value and stores it
 * through SetDateTimeAndText. That method keeps the DateTime, padded text, yyyyMMdd integer and
 * validity flag in step and falls back to the last good value on failure, while every check
 * reports through ErrorMessage and the QuameraInvalidDate event.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Windows.Forms.Design;
using System.ComponentModel;
namespace IxdaRix
{
    public class QUAMERADateBox2 : MaskedTextBox
    {
        #region ************************************************** Private Declarations Strings, Numbers, Data
        /// <summary>
        /// Short date patterns the culture is normalised to. Each one has a mask in
        /// GetMaskForQuameraDateFormat, and DateFormat9 selects the year/month period mask instead
        /// of a culture pattern.
        /// </summary>
        private const string DateFormat1 = "dd.MM.yyyy";
        private const string DateFormat2 = "dd/MM/yyyy";
        private const string DateFormat3 = "dd-MM-yyyy";
        private const string DateFormat4 = "MM/dd/yyyy";
        private const string DateFormat5 = "MM.dd.yyyy";
        private const string DateFormat6 = "yyyy.MM.dd";
        private const string DateFormat7 = "yyyy/MM/dd";
        private const string DateFormat8 = "yyyy-MM-dd";
        private const string DateFormat9 = "Period";
        /// <summary>
        /// Characters trimmed off the masked text before the blank-entry check in
        /// UserCompleteValidate.
        /// </summary>
        private char[] DateSeparators = new char[] { '/', '-', '.', ',', ' ' };
        /// <summary>
        /// Default bounds, parsed as en-US month/day/year strings when the constructor passes them
        /// to SetQuameraMinDate and SetQuameraMaxDate.
        /// </summary>
        private string sMinDate = "1/1/1954";
        private string sMaxDate = "12/31/2099";
        private const string StatusOK = "OK";
        /// <summary>
        /// DateTimeV, IntDateVYYYMMDD, DateTimeIsValid and the base text are written together by
        /// SetDateTimeAndText. DateTimePreEdit holds the last value accepted as valid, and a failed
        /// entry falls back to it.
        /// </summary>
        private System.DateTime DateTimeV;
        private System.DateTime DateTimePreEdit;
        private int IntDateVYYYMMDD;
        private bool DateTimeIsValid;
        private System.DateTime MinDate;
        private System.DateTime MaxDate;
        private bool _periodValue;
        /// <summary>
        /// Captured during field initialisation, before the constructor replaces the thread
        /// culture, so it keeps the culture as it was at that moment. The Text setter and
        /// CvStringToDateTime parse with it, while UserCompleteValidate parses with the replaced
        /// thread culture.
        /// </summary>
        private CultureInfo provider = CultureInfo.CurrentCulture;
        /// <summary>
        /// Window message number for a paste, intercepted in WndProc.
        /// </summary>
        private const int WM_PASTE = 0x302;
        /// <summary>
        /// Set in KeyDown and read in the following KeyPress to decide whether the typed character
        /// reaches the mask.
        /// </summary>
        private bool AllowedValue;
        private bool BackSpaceFlag;
        /// <summary>
        /// Outcome of the last check: "OK" or an error text. It is exposed as
        /// QuameraDateErrorMessage.
        /// </summary>
        private string ErrorMessage = StatusOK;
        /// <summary>
        /// When false, the Message methods still update ErrorMessage but raise no
        /// QuameraInvalidDate event. Only the IntDateYYYYMMDD setter turns it off.
        /// </summary>
        private bool EventTriggerValidate = true;

        private System.ComponentModel.IContainer components = null;
        #endregion

        public QUAMERADateBox2()
        {
            InitializeComponent();

            // The bounds are set before anything can be validated. DateTimePreEdit starts at
            // MinValue, so a failed first entry clears the box instead of restoring an earlier
            // date.
            SetQuameraMinDate(sMinDate);
            SetQuameraMaxDate(sMaxDate);
            DateTimePreEdit = System.DateTime.MinValue;

            // KeyDown records whether the key is acceptable, and KeyPress then accepts or swallows
            // the character. TextChanged calls ProcessUserDate, which changes no state.
            this.KeyDown += new KeyEventHandler(QUAMERADateBox_KeyDown);
            this.KeyPress += new KeyPressEventHandler(QUAMERADateBox_KeyPress);
            this.TextChanged += new EventHandler(QUAMERADateBox_TextChanged);


            CultureInfo ThisCulture;

            // The current thread's culture is cloned and then replaced, so all later date
            // formatting and parsing on this thread, inside and outside the control, sees the
            // normalised pattern.
            ThisCulture = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            // ZeroPadDate and PeriodYearFix compare two-digit years against this value minus 2000,
            // here 65. For example 64 becomes 2064 and 65 becomes 1965.
            ThisCulture.Calendar.TwoDigitYearMax = 2065;

            // An unrecognised pattern comes back as "" and is replaced by MM/dd/yyyy, so the mask
            // built below matches the thread pattern.
            ThisCulture.DateTimeFormat.ShortDatePattern = QuameraGetShortDateFormat();
            if (ThisCulture.DateTimeFormat.ShortDatePattern == "") ThisCulture.DateTimeFormat.ShortDatePattern = DateFormat4;


            Thread.CurrentThread.CurrentCulture = ThisCulture;

            // At this point _periodValue holds its default false, so the mask comes from the
            // culture pattern; for example dd.MM.yyyy gives 00.00.0000. Each '0' position accepts
            // only a digit, and the separators are fixed literals.
            this.Mask = GetMaskForQuameraDateFormat(_periodValue ? DateFormat9 : Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern);
            if (this.Mask == "") this.Mask = "00/00/0000";
            // A space prompt shows unfilled positions as blanks.
            this.PromptChar = ' ';
            // Insert mode shifts the following digits when a digit is typed in the middle, instead
            // of overwriting them.
            this.InsertKeyMode = InsertKeyMode.Insert;



        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
        }

        #region ************************************************** Public Properties
        /// <summary>
        /// Gets or sets the Date in the control as a System.Date. 
        /// </summary>
        /// <remarks>
        /// Invalid date entries in the control will cause System.DateTime.MinValue to be returned by reading the DateTime property.
        /// </remarks> 
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime DateTime
        {
            // Reads back MinValue whenever the last entry failed, even though DateTimeV then holds
            // the restored earlier date.
            get
            {
                if (DateTimeIsValid == false)
                {
                    return System.DateTime.MinValue;
                }
                return DateTimeV;
            }
            // Both bounds are inclusive. Each outcome raises QuameraInvalidDate, including
            // success with "OK".
            set
            {
                try
                {
                    if (value < MinDate)
                    {
                        SetDateTimeAndText(System.DateTime.MinValue, "", 0, false);
                        MessageBelowMinDate();
                        return;
                    }
                    else if (value > MaxDate)
                    {
                        SetDateTimeAndText(System.DateTime.MinValue, "", 0, false);
                        MessageAboveMaxDate();
                        return;
                    }
                    // Success path: the text is reformatted through the thread's short date
                    // pattern and zero-padded, and the integer form is yyyyMMdd. For example, 5
                    // March 2024 under dd/MM/yyyy gives "05/03/2024" and 20240305.
                    SetDateTimeAndText(value, CvDateTimeToString(value), CvDateTimeToInt(value), true);
                    MessageSuccess();

                }
                catch (Exception e)
                {
                    // Any exception ends here with the box reverted and an "Invalid date" event.
                    // That includes an exception thrown by a QuameraInvalidDate handler during the
                    // messages above.
                    SetDateTimeAndText(System.DateTime.MinValue, "", 0, false);
                    MessageException(e.Message);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Date in the control as a String.
        /// ZERO PADDED
        /// </summary>
        /// <remarks>
        /// Invalid date entries in the control will cause String.empty to be returned by reading the Text property.
        /// </remarks> 
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get
            {
                // Returns "" for a failed entry. A blank entry accepted under
                // QuameraBlankDateAllowed also reads as "", because its base text is empty.
                if (DateTimeIsValid == false)
                {
                    return "";
                }
                return base.Text;
            }
            set
            {
                try
                {
                    // Parsing uses provider rather than the thread culture. A string it cannot
                    // read throws and ends in the catch block with an "Invalid date" event.
                    DateTime dtTime = DateTime.Parse(value, provider);

                    if (dtTime < MinDate)
                    {
                        SetDateTimeAndText(System.DateTime.MinValue, "", 0, false);
                        MessageBelowMinDate();
                        return;
                    }
                    else if (dtTime > MaxDate)
                    {
                        SetDateTimeAndText(System.DateTime.MinValue, "", 0, false);
                        MessageAboveMaxDate();
                        return;
                    }


                    SetDateTimeAndText(dtTime, CvDateTimeToString(dtTime), CvDateTimeToInt(dtTime), true);
                    MessageSuccess();

                }
                catch (Exception e)
                {
                    SetDateTimeAndText(System.DateTime.MinValue, "", 0, false);
                    MessageException(e.Message);
                }
            }

        }

        /// <summary>
        /// Gets or sets the Date (YYYYMMDD format) in the control as a Integer.
        /// </summary>
        /// <remarks>
        /// Invalid date entries in the control will cause 0 to be returned by reading the IntDate property.
        /// </remarks> 
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Int32 IntDateYYYYMMDD
        {
            get
            {
                if (DateTimeIsValid == false)
                {
                    return 0;
                }
                return IntDateVYYYMMDD;
            }
            set
            {
                // Events are switched off for the whole setter, so an integer assignment from code
                // updates ErrorMessage but notifies no handler. The catch below swallows every
                // exception, so the re-enable at the end always runs.
                SetEventTriggerValidate(false);
                try
                {
                    // For example, 20240315 becomes 15 March 2024. 0 gives MinValue, which falls
                    // below MinDate, and an impossible day such as 20240231 throws and is caught
                    // below.
                    DateTime DTime = CvIntToDateTime(value);
                    if (DTime < MinDate)
                    {
                        SetDateTimeAndText(System.DateTime.MinValue, "", 0, false);
                        MessageBelowMinDate();
                    }
                    else if (DTime > MaxDate)
                    {
                        SetDateTimeAndText(System.DateTime.MinValue, "", 0, false);
                        MessageAboveMaxDate();
                    }
                    else
                    {
                        SetDateTimeAndText(DTime, CvDateTimeToString(DTime), CvDateTimeToInt(DTime), true);
                        MessageSuccess();
                    }
                }
                catch (Exception e)
                {
                    SetDateTimeAndText(System.DateTime.MinValue, "", 0, false);
                    MessageException(e.Message);
                }
                SetEventTriggerValidate(true);
            }
        }

        /// <summary>
        /// Setting it changes how ZeroPadDate pads and how UserCompleteValidate parses on later
        /// calls. The mask chosen in the constructor stays as it is.
        /// </summary>
        public bool PeriodValue
        {
            get { return _periodValue; }
            set { _periodValue = value; }
        }
        /// <summary>
        /// Read Only flag that is true when the control holds a valid date
        /// </summary>
        public bool DateValid
        {
            // True after a successful entry, including an accepted blank entry whose DateTime is
            // MinValue.
            get
            {

                return DateTimeIsValid;
            }
        }
        #endregion

        #region ***************************************************** Public Methods

        #endregion

        #region ***************************************************** Private Interface

        //Conversion
        #region ***************************************** Conversion Routines

        // Integer date to Date Time
        private DateTime CvIntToDateTime(int IntDateIn)
        {
            string InString;
            int Year;
            int Month;
            int Days;

            // Splits the decimal digits by position: 20240315 gives "2024", "03" and "15". With
            // fewer digits the helpers return the whole string; for example 0 makes all three
            // parts "0", so MinValue is returned. A month or day out of range makes the DateTime
            // constructor throw, which callers catch.
            InString = IntDateIn.ToString();
            Year = Convert.ToInt32(dLeft(InString, 4));
            Month = Convert.ToInt32(Mid(InString, 4, 2));
            Days = Convert.ToInt32(dRight(InString, 2));

            if (Year > 0 && Month > 0 && Days > 0)
            {
                return new DateTime(Year, Month, Days);
            }
            else
            {
                return DateTime.MinValue;
            }
        }
        // Integer date to Date Time - Note failure resulting in MinValue
        private DateTime SafeIntToDateTime(int IntDateIn)
        {
            try
            {
                // Same conversion with any exception mapped to MinValue, so WndProc can use it as
                // a test before converting for real.
                return CvIntToDateTime(IntDateIn);
            }
            catch
            {
                return DateTime.MinValue;
            }
        }
        // Date Time to Integer - Note failure resulting in zero
        private int CvDateTimeToInt(DateTime DateTimeIn)
        {
            try
            {
                // Formats as eight digits, for example 15 March 2024 becomes 20240315. Any failure
                // yields 0, the same value the IntDateYYYYMMDD getter reports for an invalid
                // entry.
                return Convert.ToInt32(DateTimeIn.ToString("yyyyMMdd"));
            }
            catch
            {
                return 0;
            }
        }
        // String to DateTime
        private DateTime CvStringToDateTime(string StringDateIn)
        {
            try
            {
                // Unparsable text returns MinValue, which WndProc treats as "not a date".
                return DateTime.Parse(StringDateIn, provider);
            }
            catch
            {
                return DateTime.MinValue;
            }
        }
        // DateTime to String
        private string CvDateTimeToString(DateTime DateTimeIn)
        {
            // ToShortDateString follows the thread culture the constructor normalised. Text after
            // the first space is dropped before padding to the mask.
            string ReturnDate = DateTimeIn.ToShortDateString();
            string[] sReturnDate;
            sReturnDate = ReturnDate.Split(' ');
            ReturnDate = sReturnDate[0];
            ZeroPadDate(ref ReturnDate);

            return ReturnDate;
        }
        // Zero Padding
        private void ZeroPadDate(ref string StrDate)
        {
            try
            {
                // Field widths come from splitting the mask on the date's own separator; for
                // example, mask "00/00/0000" gives widths 2, 2 and 4. If that separator is not in
                // the mask, or the date has too few parts, indexing throws and the catch empties
                // the string.
                StrDate = StrDate.Trim();
                char sep = this.GetDateDivider(StrDate);
                string[] StringDateFormat = this.Mask.Split(sep);
                string[] StrDateParts = StrDate.Split(sep);
                int TwoDigitYear = System.Threading.Thread.CurrentThread.CurrentCulture.Calendar.TwoDigitYearMax;


                if (_periodValue)
                {
                    // Writes the third part first, then the month part, then "01".
                    int mi = System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern[0] == 'd' ? 1 : 0;
                    StrDateParts[mi] = StrDateParts[mi].PadLeft(2, '0');
                    if (StrDateParts[1].Length < StringDateFormat[1].Length)
                    {
                        StrDateParts[1] = "0" + StrDateParts[1];
                    }
                    // Two-digit years take their century from TwoDigitYearMax. With 2065, "70"
                    // becomes "1970" and "30" becomes "2030"; four-digit years pass through
                    // unchanged.
                    if (StrDateParts[2].Length == 2 && Convert.ToInt32(StrDateParts[2]) >= (TwoDigitYear - 2000))
                    {
                        StrDateParts[2] = "19" + StrDateParts[2];
                    }
                    else if (StrDateParts[2].Length == 2 && Convert.ToInt32(StrDateParts[2]) < (TwoDigitYear - 2000))
                    {
                        StrDateParts[2] = "20" + StrDateParts[2];
                    }

                    StrDate = StrDateParts[2] + sep + StrDateParts[mi] + sep + "01";
                }
                else
                {
                    // A four-character first mask field means a year-first pattern, so the last
                    // two fields are padded and the first gets the century. For example,
                    // "2024-3-5" becomes "2024-03-05".
                    if (StringDateFormat[0].Length == 4)
                    {
                        if (StrDateParts[2].Length < StringDateFormat[2].Length)
                        {
                            StrDateParts[2] = "0" + StrDateParts[2];
                        }
                        if (StrDateParts[1].Length < StringDateFormat[1].Length)
                        {
                            StrDateParts[1] = "0" + StrDateParts[1];
                        }
                        if (StrDateParts[0].Length == 2 && Convert.ToInt32(StrDateParts[0]) >= (TwoDigitYear - 2000))
                        {
                            StrDateParts[0] = "19" + StrDateParts[0];
                        }
                        else if (StrDateParts[0].Length == 2 && Convert.ToInt32(StrDateParts[0]) < (TwoDigitYear - 2000))
                        {
                            StrDateParts[0] = "20" + StrDateParts[0];
                        }

                        StrDate = StrDateParts[0] + sep + StrDateParts[1] + sep + StrDateParts[2];
                    }
                    else
                    {
                        // Day-first or month-first patterns: a one-digit day or month gets one
                        // leading zero, so "5/3/2024" becomes "05/03/2024".
                        if (StrDateParts[0].Length < StringDateFormat[0].Length)
                        {
                            StrDateParts[0] = "0" + StrDateParts[0];
                        }
                        if (StrDateParts[1].Length < StringDateFormat[1].Length)
                        {
                            StrDateParts[1] = "0" + StrDateParts[1];
                        }
                        if (StrDateParts[2].Length == 2 && Convert.ToInt32(StrDateParts[2]) >= (TwoDigitYear - 2000))
                        {
                            StrDateParts[2] = "19" + StrDateParts[2];
                        }
                        else if (StrDateParts[2].Length == 2 && Convert.ToInt32(StrDateParts[2]) < (TwoDigitYear - 2000))
                        {
                            StrDateParts[2] = "20" + StrDateParts[2];
                        }

                        StrDate = StrDateParts[0] + sep + StrDateParts[1] + sep + StrDateParts[2];
                    }
                }
            }
            catch
            {
                // Any failure, including a two-character year part that is not a number, leaves an
                // empty string, which callers then write as the box text.
                StrDate = "";
            }

        }

        /// <summary>
        /// Returns the first '.', '/' or '-' in the text. When there is none it returns '\0', which
        /// makes ZeroPadDate fall into its catch.
        /// </summary>
        private char GetDateDivider(string StrDate)
        {
            for (int i = 0; i < StrDate.Length; i++)
            {
                if (!IsDigit(StrDate[i]))
                {
                    if (StrDate[i] == '.' || StrDate[i] == '/' || StrDate[i] == '-')
                        return StrDate[i];
                }
            }
            return '\0';
        }
        #endregion

        // Validation
        #region ********************************************** Validation Routines
        private void UserCompleteValidate(Object sender)
        {

            string StringDate;

            // Only this trimmed copy is used for the blank check; the parses below read the
            // untrimmed base text.
            StringDate = base.Text.Trim(DateSeparators);


            try
            {

                // A blank box counts as valid only when QuameraBlankDateAllowed is set. Otherwise
                // the empty mask text fails to parse, and the box reverts to the last good date.
                if (StringDate == "" && QuameraBlankDateAllowed)
                {
                    SetDateTimeAndText(System.DateTime.MinValue, "", 0, true);
                    MessageSuccess();
                    return;
                }

                DateTime TempDate = DateTime.MinValue;
                if (_periodValue)
                {
                    // Period text gets its two-digit year widened before it is parsed with the
                    // thread culture the constructor normalised.
                    TempDate = DateTime.Parse(PeriodYearFix(base.Text), CultureInfo.CurrentCulture);
                }
                else
                    TempDate = DateTime.Parse(base.Text, CultureInfo.CurrentCulture);
                // Assigning through the DateTime property applies the Min/Max bounds, reformats
                // the text and raises the event, so focus loss and code assignments share one
                // path.
                DateTime = TempDate;

            }

            catch (Exception e)
            {
                SetDateTimeAndText(System.DateTime.MinValue, "", 0, false);
                MessageException(e.Message);
            }

        }
        #region PeriodYearFix Routine
        /// <summary>
        /// Collects the digits before the first '/'. If there are exactly two, a century is
        /// prefixed using TwoDigitYearMax; with 2065, "24/03" becomes "2024/03" and "70/03" becomes
        /// "1970/03". Any other digit count returns the text unchanged.
        /// </summary>
        private string PeriodYearFix(string prdstring)
        {
            string periodstring = "";
            StringBuilder yrstring = new StringBuilder();

            for (int i = 0; i < prdstring.Length; i++)
            {
                if (char.IsDigit(prdstring[i])) yrstring.Append(prdstring[i]);
                if (prdstring[i] == '/') break;
            }
            if (yrstring.Length == 2)
            {
                int TwoDigitYear = System.Threading.Thread.CurrentThread.CurrentCulture.Calendar.TwoDigitYearMax;
                if (Convert.ToInt32(yrstring.ToString()) >= TwoDigitYear - 2000)
                {
                    periodstring = "19" + yrstring.ToString() + prdstring.Substring(prdstring.IndexOf('/'));
                }
                else if (Convert.ToInt32(yrstring.ToString()) < TwoDigitYear - 2000)
                {
                    periodstring = "20" + yrstring.ToString() + prdstring.Substring(prdstring.IndexOf('/'));
                }
            }
            else
            {
                periodstring = prdstring;
            }

            return periodstring;
        }
        #endregion PeriodYearFix Routine
        #endregion

        // Local Utilities
        #region ********************************************** Misc Internal Utilities

        private void SetDateTimeAndText(DateTime DTime, string DText, Int32 DInt, bool valid)
        {
            // Writes all four fields first; a valid result also becomes the new fallback.
            DateTimeV = DTime;
            // base.Text bypasses the overriding Text setter, which would parse and raise events
            // again.
            base.Text = DText;
            IntDateVYYYMMDD = DInt;
            DateTimeIsValid = valid;

            if (DateTimeIsValid == true)
            {
                DateTimePreEdit = DateTimeV;
                return;
            }

            // On failure the fields are rewritten from DateTimePreEdit but the flag stays false.
            // With a fallback of 5 March 2024 the box shows that date again, yet the DateTime,
            // Text and IntDateYYYYMMDD getters report MinValue, "" and 0.
            DateTimeV = DateTimePreEdit;
            // Without a fallback the box is simply cleared.
            if (DateTimePreEdit == System.DateTime.MinValue)
            {
                base.Text = "";
                IntDateVYYYMMDD = 0;
                DateTimeIsValid = false;
                return;
            }
            else
            {
                base.Text = CvDateTimeToString(DateTimePreEdit);
                IntDateVYYYMMDD = CvDateTimeToInt(DateTimePreEdit);
                DateTimeIsValid = false;
                return;
            }

        }
        #endregion

        // User input
        #region ******************************************* User Input Routines
        private void QUAMERADateBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            UserDateKeyDown(sender, e);
        }

        private void QUAMERADateBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            HandleUserDateKey(e);
        }

        private void QUAMERADateBox_TextChanged(object sender, System.EventArgs e)
        {
            ProcessUserDate();
        }

        /// <summary>
        /// When the date box losses focus, the boxes' text will be validated and on error the control is reverted to the last good value
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(EventArgs e)
        {
            // Every focus loss runs full validation, so leaving the box with bad text reverts it
            // and raises the event.
            base.OnLostFocus(e);
            DateBoxLostFocus(null);
        }

        private void UserDateKeyDown(object sender, KeyEventArgs e)
        {
            // Enter moves focus forward through the parent's tab order, which triggers the
            // focus-loss validation. Execution continues, so AllowedValue ends false and the Enter
            // character is swallowed in KeyPress.
            if (e.KeyCode == Keys.Return)
            {
                Control ctrl = Parent;
                ctrl.SelectNextControl(this, true, true, true, true);
            }
            BackSpaceFlag = false;
            // Left and Right leave AllowedValue as the previous key set it.
            if (e.KeyCode == System.Windows.Forms.Keys.Left)
            {
                return;
            }
            if (e.KeyCode == System.Windows.Forms.Keys.Right)
            {
                return;
            }
            if (e.KeyCode == System.Windows.Forms.Keys.Back)
            {
                AllowedValue = true;
                BackSpaceFlag = true;
                return;
            }
            // Top-row and numeric keypad digits both map to 0-9 in KeyCodeToInt. Every other key
            // is rejected, separators included, because the mask supplies its separators as
            // literals.
            if (KeyCodeToInt(e.KeyCode) > -1)
            {
                AllowedValue = true;
                return;
            }
            AllowedValue = false;

        }

        private void HandleUserDateKey(KeyPressEventArgs e)
        {
            // Handles and rejects all UserDate entries

            if (BackSpaceFlag == true)
            {
                // Backspace is always passed on to the mask so the user can delete.
                e.Handled = false;
                this.Focus();
                return;
            }
            if (AllowedValue)
            {
                e.Handled = false;
                return;
            }
            // Marking the event handled stops the character before the mask processes it.
            e.Handled = true;
        }


        private void ProcessUserDate()
        {
            string TempString = Text;
            string MaskString = base.Text;
        }

        /// <summary>
        /// Assigning "" goes through the Text setter, where parsing the empty string throws. It
        /// therefore ends in the catch path, with the fallback restored and an "Invalid date"
        /// event.
        /// </summary>
        private void MaskInputRejectedFail()
        {
            DateTimeIsValid = false;
            Text = "";
        }


        private void DateBoxLostFocus(object sender)
        {
            UserCompleteValidate(sender);
        }

        private bool IsDigit(char p)
        {
            // ASCII digits only; char.IsDigit would also accept other Unicode digits.
            if (p >= '0' && p <= '9')
            {
                return true;
            }
            return false;
        }
        #endregion

        // Utilities
        #region ************************************************** String and Number Numerica Utilities
        // Is Numeric
        public static bool IsNumeric(string s)
        {
            // True when the trimmed text converts to a base-10 Int32; " 12 " is numeric, while
            // "1a", "" or a value beyond Int32 range is not. Null also yields false, because Trim
            // throws inside the try.
            try
            {
                Int32 i = Convert.ToInt32(s.Trim(), 10);
            }
            catch
            {
                return false;
            }
            return true;
        }
        // Mid
        private string Mid(string InString, int Start, int Length)
        {
            // Zero-based start. A length longer than the whole string returns the string
            // unchanged, and a span running past the end returns "". For example, Mid("20240315",
            // 4, 2) is "03" and Mid("2024", 3, 2) is "".
            int MaxLength = InString.Length;
            string OutString = InString;
            if (Length > MaxLength)
            {
                return OutString;
            }
            else if (Length == 0)
            {
                return "";
            }
            else if (Length < 0)
            {
                return "";
            }

            if (Start + Length > MaxLength)
            {
                return "";
            }
            else
            {
                return OutString.Substring(Start, Length);
            }

        }
        // Right
        private string dRight(string InString, int Length)
        {
            int MaxLength;
            string OutString;

            // Returns the last Length characters, the whole string for a longer length, and ""
            // below 1. For example, dRight("20240315", 2) is "15".
            MaxLength = InString.Length;
            OutString = InString;
            if (Length < 1)
            {
                return "";
            }
            else if (Length > MaxLength)
            {
                return OutString;
            }
            else
            {
                return OutString.Substring(MaxLength - Length, Length);
            }
        }
        // Left
        private string dLeft(string InString, int Length)
        {
            int MaxLength;
            string OutString;

            // Returns the first Length characters, the whole string for a longer length, and ""
            // below 1. For example, dLeft("20240315", 4) is "2024".
            MaxLength = InString.Length;
            OutString = InString;
            if (Length < 1)
            {
                return "";
            }
            else if (Length > MaxLength)
            {
                return OutString;
            }
            else
            {
                return OutString.Substring(0, Length);
            }
        }
        // Val
        public static int VALInt(string s)
        {
            // The first conversion only tests the text. Unconvertible text returns 0, the same
            // result as "0".
            try
            {
                Int32 i = Convert.ToInt32(s.Trim(), 10);
            }
            catch
            {
                return 0;
            }
            return Convert.ToInt32(s.Trim());
        }
        private int KeyCodeToInt(Keys key)
        {
            // Maps digit keys from both the top row and the numeric keypad to their value. Any
            // other key gives -1, which UserDateKeyDown treats as "not a digit".
            switch (key)
            {
                case Keys.D0:
                    return 0;
                case Keys.D1:
                    return 1;
                case Keys.D2:
                    return 2;
                case Keys.D3:
                    return 3;
                case Keys.D4:
                    return 4;
                case Keys.D5:
                    return 5;
                case Keys.D6:
                    return 6;
                case Keys.D7:
                    return 7;
                case Keys.D8:
                    return 8;
                case Keys.D9:
                    return 9;
                case Keys.NumPad0:
                    return 0;
                case Keys.NumPad1:
                    return 1;
                case Keys.NumPad2:
                    return 2;
                case Keys.NumPad3:
                    return 3;
                case Keys.NumPad4:
                    return 4;
                case Keys.NumPad5:
                    return 5;
                case Keys.NumPad6:
                    return 6;
                case Keys.NumPad7:
                    return 7;
                case Keys.NumPad8:
                    return 8;
                case Keys.NumPad9:
                    return 9;
                default:
                    return -1;
            }

        }
        #endregion

        /// <summary>
        /// Moves the Select to the next data Select.  Returns true if select is moved otherwise returns false.
        /// </summary>
        /// <returns></returns>
        private bool MoveRight()
        {
            // Works on fixed positions of a two-digit first and second field. With the caret at
            // 0-2 it checks the first two characters, and at 3-5 the two starting at index 3. When
            // that field holds 1 to 31, the caret moves to the next '/' at or after it;
            // "12/05/2024" with the caret at 1 moves it to 2.
            if (SelectionStart == 0 || SelectionStart == 1 || SelectionStart == 2)
            {
                int IntResult = -1;

                string strVal = dLeft(Text, 2).Trim();
                if (IsNumeric(strVal))
                {
                    IntResult = VALInt(strVal);
                }
                if (IntResult >= 1 && IntResult <= 31)
                {
                    SelectionStart = Text.IndexOf("/", SelectionStart);
                    return true;
                }
                return false;

            }
            if (SelectionStart == 3 || SelectionStart == 4 || SelectionStart == 5)
            {
                int IntResult = -1;

                string strVal = Mid(Text, 3, 2).Trim();
                if (IsNumeric(strVal))
                {
                    IntResult = VALInt(strVal);
                }
                if (IntResult >= 1 && IntResult <= 31)
                {
                    SelectionStart = Text.IndexOf("/", SelectionStart);
                    return true;
                }
                return false;

            }
            return false;
        }

        protected override void WndProc(ref System.Windows.Forms.Message msg)
        {
            // Runs before the base handler: a recognised clipboard date is rewritten into the
            // control's padded pattern and the box is emptied. The base paste then inserts that
            // rewritten text through the mask.
            if (msg.Msg == WM_PASTE)
            {
                IDataObject iData = Clipboard.GetDataObject();

                if (iData.GetDataPresent(DataFormats.Text))
                {
                    string efficiency = iData.GetData(DataFormats.Text).ToString();
                    DateTime clipdtval = CvStringToDateTime(efficiency);
                    // First tries the text as a date in provider's culture. Failing that, it tries
                    // it as a yyyyMMdd number such as "20240315".
                    if (clipdtval > DateTime.MinValue)
                    {
                        base.Text = "";
                        string strPastedText = CvDateTimeToString(clipdtval).Trim();
                        // The user's clipboard keeps the rewritten text after the paste.
                        Clipboard.SetData(DataFormats.Text, strPastedText);
                    }
                    else if (SafeIntToDateTime(VALInt(efficiency)) > DateTime.MinValue)
                    {
                        DateTime IntToDtval = CvIntToDateTime(Convert.ToInt32(efficiency));
                        base.Text = "";
                        string strPastedText = CvDateTimeToString(IntToDtval).Trim();
                        Clipboard.SetData(DataFormats.Text, strPastedText);
                    }
                }
            }
            base.WndProc(ref msg);
        }



        /// <summary>
        /// Only the trimmed part before the first apostrophe is compared, so quoted literals in a
        /// pattern are ignored. Known variants map to a zero-padded DateFormat constant; "d/M/yyyy"
        /// gives dd/MM/yyyy and "M/d/yyyy" gives MM/dd/yyyy. Anything else returns "" for the
        /// constructor's fallback.
        /// </summary>
        private string QuameraGetShortDateFormat()
        {
            CultureInfo ThisCulture;
            string LocalShortDateFormat;
            ThisCulture = Thread.CurrentThread.CurrentCulture;
            string[] PatternParts;
            string s;
            string t;

            LocalShortDateFormat = "";
            s = ThisCulture.DateTimeFormat.ShortDatePattern;
            PatternParts = s.Split('\'');
            t = PatternParts[0].Trim();
            switch (t)
            {

                case "d. M. yyyy":
                    LocalShortDateFormat = DateFormat1;
                    break;
                case "d.M.yyyy":
                    LocalShortDateFormat = DateFormat1;
                    break;
                case "d.M.yyyy.":
                    LocalShortDateFormat = DateFormat1;
                    break;
                case "d.MM.yyyy":
                    LocalShortDateFormat = DateFormat1;
                    break;
                case "dd.M.yyyy 'г.'":
                    LocalShortDateFormat = DateFormat1;
                    break;
                case "dd.MM.yy":
                    LocalShortDateFormat = DateFormat1;
                    break;
                case DateFormat1:
                    LocalShortDateFormat = DateFormat1;
                    break;
                case DateFormat5:
                    LocalShortDateFormat = DateFormat5;
                    break;
                case "yy.MM.dd":
                    LocalShortDateFormat = DateFormat6;
                    break;
                case "yyyy. MM. dd.":
                    LocalShortDateFormat = DateFormat6;
                    break;
                case "yyyy.MM.dd":
                    LocalShortDateFormat = DateFormat6;
                    break;
                case "yyyy.MM.dd.":
                    LocalShortDateFormat = DateFormat6;
                    break;
                case "d/M/yyyy":
                    LocalShortDateFormat = DateFormat2;
                    break;
                case "d/MM/yyyy":
                    LocalShortDateFormat = DateFormat2;
                    break;
                case "dd/MM yyyy":
                    LocalShortDateFormat = DateFormat2;
                    break;
                case "dd/MM/yy":
                    LocalShortDateFormat = DateFormat2;
                    break;
                case DateFormat2:
                    LocalShortDateFormat = DateFormat2;
                    break;
                case "M/d/yyyy":
                    LocalShortDateFormat = DateFormat4;
                    break;
                case DateFormat4:
                    LocalShortDateFormat = DateFormat4;
                    break;
                case "yyyy/M/d":
                    LocalShortDateFormat = DateFormat7;
                    break;
                case DateFormat7:
                    LocalShortDateFormat = DateFormat7;
                    break;
                case "yyyy-M-d":
                    LocalShortDateFormat = DateFormat8;
                    break;
                case DateFormat8:
                    LocalShortDateFormat = DateFormat8;
                    break;
                case "dd-MM-yy":
                    LocalShortDateFormat = DateFormat3;
                    break;
                case DateFormat3:
                    LocalShortDateFormat = DateFormat3;
                    break;
                case "d-M-yyyy":
                    LocalShortDateFormat = DateFormat3;
                    break;
                default:
                    LocalShortDateFormat = "";
                    break;
            }

            // Period mode overrides the culture pattern with year-first yyyy/MM/dd.
            if (_periodValue)
            {
                LocalShortDateFormat = DateFormat7;
            }

            return LocalShortDateFormat;
        }

        /// <summary>
        /// Turns a DateFormat constant into a mask whose '0' positions each require a digit, with
        /// the separators as literals. An unknown format yields "", which the constructor replaces
        /// with 00/00/0000.
        /// </summary>
        private string GetMaskForQuameraDateFormat(string QuameraDateFormat)
        {
            switch (QuameraDateFormat)
            {
                case DateFormat1:
                    return "00.00.0000";
                case DateFormat2:
                    return "00/00/0000";
                case DateFormat3:
                    return "00-00-0000";
                case DateFormat4:
                    return "00/00/0000";
                case DateFormat5:
                    return "00.00.0000";
                case DateFormat6:
                    return "0000.00.00";
                case DateFormat7:
                    return "0000/00/00";
                case DateFormat8:
                    return "0000-00-00";
                case DateFormat9:
                    return "0000/00";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Sets the maximum date allowed
        /// </summary>
        /// <param name="Indate"></param>
        /// <returns></returns>
        public string SetQuameraMaxDate(DateTime Indate)
        {
            try
            {
                // Changing a bound does not re-check the value already in the box. The new bound
                // applies from the next assignment or focus loss.
                MaxDate = Indate;
                return StatusOK;
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>
        /// Sets the maximum date allowed from a US formatted date string
        /// </summary>
        /// <param name="Indate"></param>
        /// <returns></returns>
        public string SetQuameraMaxDate(string Indate)
        {
            try
            {
                // Parsed as en-US, so "12/31/2099" is read as month/day/year whatever the thread
                // culture. A parse failure leaves MaxDate unchanged and returns the exception
                // message instead of "OK".
                MaxDate = DateTime.Parse(Indate, new CultureInfo("en-US", false));
                return StatusOK;
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>
        /// Sets the maximum date allowed
        /// Uses YYYYMMDD format 
        /// </summary>
        /// <param name="Indate"></param>
        /// <returns></returns>
        public string SetQuameraMaxDate(Int32 Indate)
        {
            try
            {
                // Uses the yyyyMMdd conversion. 0 sets the bound to MinValue, and an impossible
                // date returns the exception message with the bound unchanged.
                MaxDate = CvIntToDateTime(Indate);
                return StatusOK;
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>
        /// Sets the minimum date allowed
        /// </summary>
        /// <param name="Indate"></param>
        /// <returns></returns>
        public string SetQuameraMinDate(DateTime Indate)
        {
            try
            {
                MinDate = Indate;
                return StatusOK;
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>
        /// Sets the minimum date allowed from a US formatted date string
        /// </summary>
        /// <param name="Indate"></param>
        /// <returns></returns>
        public string SetQuameraMinDate(string Indate)
        {
            try
            {
                // Same en-US parsing as the string overload of SetQuameraMaxDate; on failure
                // MinDate keeps its old value.
                MinDate = DateTime.Parse(Indate, new CultureInfo("en-US", false));
                return StatusOK;
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>
        /// Sets the minimum date allowed
        /// Uses YYYYMMDD format 
        /// </summary>
        /// <param name="Indate"></param>
        /// <returns></returns>
        public string SetQuameraMinDate(Int32 Indate)
        {
            try
            {
                // 0 sets the lower bound to MinValue, so no date is rejected as too early.
                MinDate = CvIntToDateTime(Indate);
                return StatusOK;
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>
        /// Returns the Max allowed date (datetime)
        /// </summary>
        public DateTime QuameraMaxDate
        {
            get { return MaxDate; }
        }

        /// <summary>
        /// returns the Min allowed date (datetime)
        /// </summary>
        public DateTime QuameraMinDate
        {
            get { return MinDate; }
        }

        /// <summary>
        /// Allows blanks dates to be accpetable.  Default is false.  When set, doesn't require a date in the DMIdatebox.  The dattime value returned is 0
        /// </summary>
        public bool QuameraBlankDateAllowed
        { get; set; }

        /// <summary>
        /// Setting this changes the date that a later failed entry falls back to. MinValue means a
        /// failed entry clears the box.
        /// </summary>
        public DateTime QuameraDateTimePreEdit
        {
            get { return DateTimePreEdit; }
            set { DateTimePreEdit = value; }
        }

        public string QuameraDateErrorMessage
        {
            get { return ErrorMessage; }
        }

        private void MessageBelowMinDate()
        {
            // The bound is formatted with the thread's short date pattern.
            ErrorMessage = "Date entered is below the minimum date " + QuameraMinDate.ToShortDateString();
            QuameraInvalidDateArgs args = new QuameraInvalidDateArgs(ErrorMessage);
            SendConditionalValidateEvent(args);
        }

        private void MessageAboveMaxDate()
        {

            ErrorMessage = "Date entered is above the maximum date " + QuameraMaxDate.ToShortDateString();
            QuameraInvalidDateArgs args = new QuameraInvalidDateArgs(ErrorMessage);
            SendConditionalValidateEvent(args);
        }

        private void MessageException(string mes)
        {
            // The exception text in mes is not used; handlers always receive "Invalid date".
            ErrorMessage = "Invalid date";
            QuameraInvalidDateArgs args = new QuameraInvalidDateArgs(ErrorMessage);
            SendConditionalValidateEvent(args);
        }

        private void MessageSuccess()
        {
            // Success also raises QuameraInvalidDate, with "OK" as its message, so handlers must
            // check the text.
            ErrorMessage = StatusOK;
            QuameraInvalidDateArgs args = new QuameraInvalidDateArgs(ErrorMessage);
            SendConditionalValidateEvent(args);
        }

        /// <summary>
        /// Carries the outcome text for QuameraInvalidDate: "OK" or an error message.
        /// </summary>
        public class QuameraInvalidDateArgs : EventArgs
        {
            public QuameraInvalidDateArgs(string message)
            {
                this.message = message;
            }
            private string message;
            public string Message
            {
                get { return message; }
            }
        }

        public delegate void QuameraInvalidDateHandler(object sender, QuameraInvalidDateArgs e);

        /// <summary>
        /// A validate event set by the QUAMERADateBox control 
        /// </summary>
        public event QuameraInvalidDateHandler QuameraInvalidDate;

        private void SendConditionalValidateEvent(QuameraInvalidDateArgs args)
        {
            // Raises the event only while EventTriggerValidate is true and a handler is attached.
            // An exception from a handler propagates into the calling setter or validation method,
            // whose catch then reports "Invalid date".
            if (this.GetEventTriggerValidate() == true)
            {
                if (QuameraInvalidDate != null)
                {
                    QuameraInvalidDate(this, args);
                }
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
        protected override void Dispose(bool disposing)
        {
            // Disposes the container created in InitializeComponent before the base control is
            // disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #endregion

        /// <summary>
        /// Only creates the components container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
