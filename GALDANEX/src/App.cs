/*
 * A static utility hub for a WinForms program that checks paged text reports, shared by the forms
 * and processing steps. It holds Win32 interop for scrolling a RichTextBox and synthesizing mouse
 * clicks, and a registry of DataSets in Data that the Init* methods build, store and return, and
 * that Data.Delete empties. UserProgress keeps a per-TIN step counter that status text and the
 * "completed" checks read. The text helpers turn report fragments into numbers, dates and
 * substrings, returning a default such as 0, "" or DateTime.MinValue instead of throwing. The page
 * routines find "PAGE NO-" header lines and score the candidate lines between them; the dump
 * helpers format table rows as tab- or space-separated text.
 */
using System;
using System.IO;
using System.Data;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using GALDANEX;

namespace GALDANEX
{
    static class App
    {
        /// <summary>
        /// Vertical-scroll message; ScrollTextDown and ScrollTextUp send it with one of the SB_
        /// codes below as wParam, one message per line scrolled.
        /// </summary>
        public const int WM_VSCROLL = 0x115;

        /// <summary>
        /// Win32 uses one set of scroll codes for both bars, so horizontal and vertical names share
        /// values (SB_LEFT and SB_TOP are both 6, SB_LINELEFT and SB_LINEUP both 0). Only SB_LINEUP
        /// and SB_LINEDOWN are used in this class.
        /// </summary>
        public const int SB_ENDSCROLL = 8;
        public const int SB_LEFT = 6;
        public const int SB_LINELEFT = 0;
        public const int SB_LINERIGHT = 1;
        public const int SB_PAGELEFT = 2;
        public const int SB_PAGERIGHT = 3;
        public const int SB_RIGHT = 7;
        public const int SB_THUMBPOSITION = 4;
        public const int SB_THUMBTRACK = 5;
        public const int SB_BOTTOM = 7;
        public const int SB_LINEDOWN = 1;
        public const int SB_LINEUP = 0;
        public const int SB_PAGEDOWN = 3;
        public const int SB_PAGEUP = 2;
        public const int SB_TOP = 6;

        //Motion Controls mouse_eventf
        public const uint MOUSEEVENTF_LEFTDOWN = 0x0002; /* left button down */

        /// <summary>
        /// The MOUSEEVENTF_ values are bit flags for mouse_event's dwFlags; a full click needs a
        /// DOWN call followed by the matching UP call.
        /// </summary>
        public const uint MOUSEEVENTF_LEFTUP = 0x0004; /* left button up */

        public const uint MOUSEEVENTF_RIGHTDOWN = 0x0008; /* right button down */

        public const uint MOUSEEVENTF_RIGHTUP = 0x0010; /* right button up */

        /// <summary>
        /// Edit and rich-edit control messages; the scroll-position pair sits at fixed offsets
        /// above WM_USER (0x0400 + 221 = 1245, 0x0400 + 222 = 1246).
        /// </summary>
        public const int EM_GETFIRSTVISIBLELINE = 206;
        public const int EM_GETSCROLLPOS = 0x0400 + 221;
        public const int EM_SETSCROLLPOS = 0x0400 + 222;
        public const int WM_USER = 0x0400;

        /// <summary>
        /// The window handle and both message parameters are declared as 32-bit ints, so callers
        /// must convert a control's IntPtr handle with ToInt32 before passing it.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern Int32 SendMessage(int hWnd, uint Msg, int wParam, int lParam);

        /// <summary>
        /// Injects mouse input at the operating-system level, so the event goes to whatever window
        /// is under the cursor rather than to a particular control.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, uint dwExtraInfo);

        /// <summary>
        /// Untyped lists shared across the whole process; nothing in this class reads or writes
        /// them, so their contents depend on other code.
        /// </summary>
        public static ArrayList Reports = new ArrayList();
        public static ArrayList ReportData = new ArrayList();

        /// <summary>
        /// One static slot per processing stage. Each slot stays null until the matching Init*
        /// method stores a freshly built set in it; Delete empties the sets but leaves every slot
        /// pointing at its emptied set.
        /// </summary>
        public class Data
        {
            public static DataSet Program1DataSet = null;
            public static DataSet Program2DataSet = null;
            public static DataSet Program3DataSet = null;
            public static DataSet LoadTblsDataSet = null;
            public static DataSet NewLoadMFDataSet = null;
            public static DataSet Step00830DataSet = null;
            public static DataSet Step00850DataSet = null;
            public static DataSet Step01305DataSet = null;
            public static DataSet Step01310DataSet = null;
            public static DataSet Step01410DataSet = null;
            public static DataSet Step01420DataSet = null;
            public static DataSet Step01430DataSet = null;
            public static DataSet Step01650DataSet = null;
            public static DataSet DumpDataSet = null;
            public static DataSet TPSDataSet = null;
            public static DataSet ErrorDataSet = null;

            /// <summary>
            /// Empties the sets in all sixteen slots. Null slots are skipped inside DeleteDataSet.
            /// The fields still reference the emptied sets afterward, so a stage that runs again
            /// should call its Init* method to get usable tables.
            /// </summary>
            public static void Delete()
            {
                DeleteDataSet(Program1DataSet);
                DeleteDataSet(Program2DataSet);
                DeleteDataSet(Program3DataSet);
                DeleteDataSet(LoadTblsDataSet);
                DeleteDataSet(NewLoadMFDataSet);
                DeleteDataSet(Step00830DataSet);
                DeleteDataSet(Step00850DataSet);
                DeleteDataSet(Step01305DataSet);
                DeleteDataSet(Step01310DataSet);
                DeleteDataSet(Step01410DataSet);
                DeleteDataSet(Step01420DataSet);
                DeleteDataSet(Step01430DataSet);
                DeleteDataSet(Step01650DataSet);
                DeleteDataSet(DumpDataSet);
                DeleteDataSet(TPSDataSet);
                DeleteDataSet(ErrorDataSet);
            }

            /// <summary>
            /// Clears the rows and then disposes each table. The tables stay in ds.Tables with
            /// their columns, and the DataSet object itself is not disposed. A null set or one with
            /// no tables returns without doing anything.
            /// </summary>
            public static void DeleteDataSet(DataSet ds)
            {
                if (ds == null) return;
                if (ds.Tables.Count > 0)
                {
                    foreach (DataTable t in ds.Tables)
                    {
                        t.Clear();
                        t.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// The last CurrentStep read by UserProgress.GetStatusString. It is a process-wide value,
        /// so it reflects whichever TIN was asked about most recently.
        /// </summary>
        public static int step = 0;

        /// <summary>
        /// Tracks how far each TIN has got through the steps. Every method scans ARUserProgress
        /// linearly and compares Tin with ==, an ordinal, case-sensitive match. Add does not reject
        /// duplicates; with duplicates, setters change every match, LookUpCurrentStep and
        /// IncrementStep act on the first match only, and Completed is true if any match qualifies.
        /// </summary>
        public static class UserProgress
        {
            /// <summary>
            /// Used only in the text built by GetStatusString. Nothing caps CurrentStep at this
            /// value, so IncrementStep can push a record past it.
            /// </summary>
            public static int TotalSteps = 19;

            /// <summary>
            /// One progress record. Tin is fixed at construction, while CurrentStep and KnownErrors
            /// are changed in place by the UserProgress methods.
            /// </summary>
            public class UserProgressType
            {
                private string _TIN;
                private int _CurrentStep;
                private int _KnownErrors;

                public UserProgressType(string Tin, int CurrentStep, int KnownErrors)
                {
                    _TIN = Tin;
                    _CurrentStep = CurrentStep;
                    _KnownErrors = KnownErrors;
                }

                public string Tin
                {
                    get { return _TIN; }
                }

                public int CurrentStep
                {
                    get { return _CurrentStep; }
                    set { _CurrentStep = value; }
                }

                public int KnownErrors
                {
                    get { return _KnownErrors; }
                    set { _KnownErrors = value; }
                }
            }

            /// <summary>
            /// Because it is an untyped ArrayList, every foreach below casts each element to
            /// UserProgressType, so any other object added here would raise InvalidCastException
            /// during the next scan.
            /// </summary>
            public static ArrayList ARUserProgress = new ArrayList();

            /// <summary>
            /// Appends a new record without checking whether the Tin already exists.
            /// </summary>
            public static void Add(string Tin, int CurrentStep, int KnownErrors)
            {
                ARUserProgress.Add(new UserProgressType(Tin, CurrentStep, KnownErrors));
            }
            private static void ShowTestFormARUserProgress(ArrayList aruserProgress)
            {
            }

            private static TestForm TestForm1 = null;

            /// <summary>
            /// Updates every record whose Tin matches. An unknown Tin is silently ignored.
            /// </summary>
            public static void SetCurrentStep(string Tin, int CurrentStep)
            {
                foreach (UserProgressType aup in ARUserProgress)
                {
                    if (aup.Tin == Tin)
                    {
                        aup.CurrentStep = CurrentStep;
                    }
                }
            }

            /// <summary>
            /// Sets the step and the error count together on every matching record, so the pair is
            /// never left half-updated for a given record.
            /// </summary>
            public static void SetStepErrors(string Tin, int CurrentStep, int KnownErrors)
            {
                foreach (UserProgressType aup in ARUserProgress)
                {
                    if (aup.Tin == Tin)
                    {
                        aup.CurrentStep = CurrentStep;
                        aup.KnownErrors = KnownErrors;
                    }
                }
            }

            /// <summary>
            /// Returns the step of the first matching record, or -1 when the TIN is unknown. The -1
            /// lets callers tell "no record" apart from step 0, the value Reset leaves behind.
            /// </summary>
            public static int LookUpCurrentStep(string Tin)
            {
                foreach (UserProgressType aup in ARUserProgress)
                {
                    if (aup.Tin == Tin)
                    {
                        return aup.CurrentStep;
                    }
                }

                return -1;
            }

            /// <summary>
            /// True when a record for the TIN has already moved beyond the given step. Example:
            /// with a stored step of 5, Completed(t, 4) is true and Completed(t, 5) is false. An
            /// unknown TIN gives false.
            /// </summary>
            public static bool Completed(string Tin, int CurrentStep)
            {
                //returns true if steps > current step
                foreach (UserProgressType aup in ARUserProgress)
                {
                    if (aup.Tin == Tin)
                    {
                        if (CurrentStep < aup.CurrentStep)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }

            /// <summary>
            /// Like Completed, but it also counts the current step as done when its KnownErrors is
            /// 0. Example: stored step 5 with 0 errors makes (t, 5) true; the same step with 2
            /// errors makes it false, while (t, 4) is true either way.
            /// </summary>
            public static bool Completed_old(string Tin, int CurrentStep)
            {
                foreach (UserProgressType aup in ARUserProgress)
                {
                    if (aup.Tin == Tin)
                    {
                        if (aup.CurrentStep == CurrentStep && aup.KnownErrors == 0)
                        {
                            return true;
                        }
                        if (aup.CurrentStep > CurrentStep)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }

            /// <summary>
            /// Builds the display text and, as a side effect, copies the step into App.step.
            /// Example: CurrentStep 4 gives "Step 4 of 19". An unknown TIN returns "" and leaves
            /// App.step unchanged.
            /// </summary>
            public static string GetStatusString(string Tin)
            {
                foreach (UserProgressType aup in ARUserProgress)
                {
                    if (aup.Tin == Tin)
                    {
                        step = aup.CurrentStep;
                        return "Step " + aup.CurrentStep.ToString() + " of " + TotalSteps.ToString();
                    }
                }

                return "";
            }


            /// <summary>
            /// Advances only the first matching record by one, with no upper bound. An unknown TIN
            /// does nothing.
            /// </summary>
            public static void IncrementStep(string Tin)
            {
                foreach (UserProgressType aup in ARUserProgress)
                {
                    if (aup.Tin == Tin)
                    {
                        aup.CurrentStep += 1;
                        return;
                    }
                }
            }

            /// <summary>
            /// Zeroes the step and error count of every record but keeps the records, so later
            /// lookups return 0 rather than -1.
            /// </summary>
            public static void Reset()
            {
                foreach (UserProgressType aup in ARUserProgress)
                {
                    aup.CurrentStep = 0;
                    aup.KnownErrors = 0;
                }
            }
        }

        /// <summary>
        /// Mode strings that tell a shared add/edit dialog which operation it is performing.
        /// </summary>
        public class FormOp
        {
            public const string Add = "ADD";
            public const string Edit = "EDIT";
        }

        /// <summary>
        /// Window titles paired with the prompts in FormText; the TIN edit title and prompt are the
        /// same text.
        /// </summary>
        public class FormTitle
        {
            public const string CompanyAdd = "Add Company";
            public const string CompanyEdit = "Edit Company";

            public const string TinAdd = "Add TIN";
            public const string TinEdit = "Edit TIN";
        }

        public class FormText
        {
            public const string CompanyAdd = "Enter Company Name";
            public const string CompanyEdit = "Edit Company Name";

            public const string TinAdd = "Enter New TIN";
            public const string TinEdit = "Edit TIN";

            /// <summary>
            /// Four line breaks, each followed by a single space.
            /// </summary>
            public const string EndOfFile = "\n \n \n \n ";
        }

        /// <summary>
        /// MainHighlight is a static field rather than a const, because a Color cannot be a
        /// compile-time constant, so code can reassign it at runtime. Dark and Light are plain
        /// integer scheme identifiers.
        /// </summary>
        public class ColorScheme
        {
            public struct Colors
            {
                public static Color MainHighlight = Color.FromArgb(192, 255, 192);
            }

            public const int Dark = 0;
            public const int Light = 1;
        }

        #region Text methods


        /// <summary>
        /// Never returns 0: equal keys compare as "less". This lets the SortedDictionary in HoneOn
        /// hold several lines with the same score in ascending score order. As a result, key
        /// lookups such as ContainsKey never find a key in a dictionary built with it.
        /// </summary>
        private class IntsComparer : IComparer<int>
        {
            public int Compare(int x, int y)
            {
                if (x <= y)
                {
                    return -1;
                }
                return 1;
            }
        }

        /// <summary>
        /// Uses LINQ Contains, so matching follows the default equality of T.
        /// </summary>
        public static bool InList<T>(T item, T[] list)
        {
            return list.Contains(item);
        }

        /// <summary>
        /// Substring that returns a value instead of throwing on the usual range errors. Example
        /// with "ABCDE": (1, 3) gives "BCD", (3, 3) gives "" because 3 + 3 &gt; 5, and (2, 9) gives
        /// "ABCDE".
        /// </summary>
        public static string TPSSubstring(string InString, int Start, int Length)
        {
            int strlen = InString.Length;
            string TempStr = InString;
            // This check comes before any check on Start, so an over-long Length returns the whole
            // input no matter where the caller asked to begin.
            if (Length > strlen)
            {
                return TempStr;
            }
            if (Length == 0)
            {
                return "";
            }
            if (Length < 0)
            {
                return "";
            }
            // A span that runs past the end yields "" rather than a truncated tail; HoneOn relies
            // on this when its two-character window reaches the last character.
            if (Start + Length > strlen)
            {
                return "";
            }
            return TempStr.Substring(Start, Length);
        }

        /// <summary>
        /// Takes everything from Start to the end by asking for Length - Start characters. A Start
        /// beyond the end makes that length negative, which the three-argument overload turns into
        /// "".
        /// </summary>
        public static string TPSSubstring(string InString, int Start)
        {
            string tempstr = "";
            tempstr = TPSSubstring(InString, Start, InString.Length - Start);
            return tempstr;
        }


        /// <summary>
        /// Last Length characters. Example: ("ABCDE", 2) gives "DE"; a Length below 1 gives "", and
        /// one longer than the string gives the whole string.
        /// </summary>
        public static string Right(string InString, int Length)
        {
            int strlen = InString.Length;
            string TempStr = InString;

            if (Length < 1)
            {
                return "";
            }
            if (Length > strlen)
            {
                return InString;
            }

            return TempStr.Substring(strlen - Length, Length);
        }

        /// <summary>
        /// First Length characters, with the same edge rules as Right. Example: ("ABCDE", 2) gives
        /// "AB".
        /// </summary>
        public static string Left(string InString, int Length)
        {
            int strlen = InString.Length;
            string TempStr = InString;

            if (Length < 1)
            {
                return "";
            }
            if (Length > strlen)
            {
                return InString;
            }
            return TempStr.Substring(0, Length);
        }

        /// <summary>
        /// Parses report amounts written with a trailing minus. Example: " 12.50- " trims to
        /// "12.50-", is rewritten as "-12.50", and returns -12.5. Text that does not parse returns
        /// 0, and the parse follows the current culture's number format.
        /// </summary>
        public static double VALDouble(object s)
        {
            string tempstr = s.ToString().Trim();
            if (Right(tempstr, 1) == "-")
            {
                tempstr = "-" + Left(tempstr, tempstr.Length - 1);
            }
            try
            {
                return Convert.ToDouble(tempstr.ToString().Trim());
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Converts the value to text and uses the string overload, so it shares its 0-on-failure
        /// rule.
        /// </summary>
        public static int VALInt(object s)
        {
            return VALInt(s.ToString());
        }

        /// <summary>
        /// Parses a base-10 integer after trimming. Non-numeric text, empty text and values outside
        /// the Int32 range all return 0, so a result of 0 does not prove the input was "0".
        /// </summary>
        public static int VALInt(string s)
        {
            try
            {
                return Convert.ToInt32(s.Trim(), 10);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Parses with the current culture; text that does not parse returns 0.
        /// </summary>
        public static Decimal VALDecimal(object s)
        {
            try
            {
                return Convert.ToDecimal(s.ToString().Trim());
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Unparseable text yields DateTime.MinValue, the same value DumpTableToFile writes as "/
        /// /" and DT1 writes as "0".
        /// </summary>
        public static DateTime ConvertToDateTime(object s)
        {
            try
            {
                return Convert.ToDateTime(s.ToString().Trim());
            }
            catch
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// True only if every character is numeric under Char.IsNumber, which also accepts Unicode
        /// numerals besides 0-9. Signs and decimal points fail, so "12.5" and "-3" return false. An
        /// empty string returns false.
        /// </summary>
        public static bool IsNumeric(string s)
        {
            char c;
            string s1;
            if (s.Length == 0) return false;
            // A one-character string is checked as is, so " " fails. Longer strings are trimmed
            // first, so "  " becomes empty, skips the loop and returns true.
            if (s.Length == 1) s1 = s; else s1 = s.Trim();
            for (int i = 0; i < s1.Length; i++)
            {
                c = s1[i];
                if (!(Char.IsNumber(c)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads a leading number in the manner of a BASIC VAL. Example: "$12.50abc" drops the
        /// first-position '$', collects "12.50", stops at 'a' and returns 12.5. Characters before
        /// the first digit are kept, so "-5x" gives -5 while "ab12" fails to parse and gives 0.
        /// Empty input returns 0.
        /// </summary>
        public static double VAL(string input)
        {
            if (input.Length == 0) return 0;
            System.Text.StringBuilder ntxtsr = new System.Text.StringBuilder();
            bool digitflg = false;
            for (int i = 0; i < input.Length; i++)
            {
                if (i == 0 && input[i] == '$') continue; //Ommit '$' at begginig
                if (!digitflg && Char.IsDigit(input[i])) digitflg = true;
                // After the first digit, only digits and '.' are accepted, and any other character
                // ends the number; before the first digit nothing stops the scan.
                if ((!Char.IsDigit(input[i])) && input[i] != '.')
                {
                    if (digitflg) break;
                }
                ntxtsr.Append(input[i]);
            }
            double valresult;
            try
            {
                valresult = System.Convert.ToDouble(ntxtsr.ToString());
            }
            catch
            {
                return 0;
            }
            return valresult;
        }

        /// <summary>
        /// Digit-only input is converted directly. Otherwise every non-digit is replaced by '0' in
        /// place, so "12-34" becomes the characters "12034" before conversion.
        /// </summary>
        public static int getNumericPortion(string number)
        {
            if (IsNumeric(number))
            {
                return Convert.ToInt32(number);
            }
            int i = 0;
            int strlength = number.Length;
            // A fixed 12-slot buffer: positions past the input length keep the default char value,
            // and inputs longer than 12 characters do not fit.
            char[] intbuf = new char[12];
            for (i = 0; i < strlength; i++)
            {
                if (IsNumeric(number[i].ToString()))
                {
                    intbuf[i] = number[i];
                }
                else
                {
                    intbuf[i] = '0';
                }
            }
            System.Text.StringBuilder Nstr = new System.Text.StringBuilder();
            foreach (char c1 in intbuf)
            {
                Nstr.Append(c1);
            }
            return Convert.ToInt32(Nstr.ToString());
        }

        /// <summary>
        /// Returns only the leading run of digits. Example: "123AB45" gives 123, and "AB1" gives 0
        /// because no digit comes before the first letter.
        /// </summary>
        public static int getNumericPortionLeft(string number)
        {
            if (IsNumeric(number))
            {
                return Convert.ToInt32(number);
            }
            int i = 0;
            int strlength = number.Length;
            char[] intbuf = new char[12];
            for (i = 0; i < strlength; i++)
            {
                if (!IsNumeric(number[i].ToString()))
                {
                    break;
                }
                else
                {
                    intbuf[i] = number[i];
                }
            }
            System.Text.StringBuilder Nstr = new System.Text.StringBuilder();
            // The filter keeps only numeric characters, so the unused buffer slots are dropped
            // before conversion.
            foreach (char c1 in intbuf)
            {
                if (IsNumeric(c1.ToString()))
                {
                    Nstr.Append(c1);
                }
            }
            if (IsNumeric(Nstr.ToString()))
            {
                return Convert.ToInt32(Nstr.ToString());
            }
            else
            {
                return 0;
            }
        }


        /// <summary>
        /// Accepts only ASCII letters, codes 65-90 (A-Z) and 97-122 (a-z). Example: "Ab" is true
        /// and "A1" is false. An empty string is true because no character fails.
        /// </summary>
        public static bool IsAlpha(string s)
        {
            char c;
            int i;

            foreach (char x in s)
            {
                c = x;
                i = c;
                if (i < 65)
                {
                    return false;
                }
                if (i > 90 && i < 97)
                {
                    return false;
                }
                if (i > 122)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Keeps every digit character in order. Example: "A1B2" gives "12"; input with no digits
        /// gives "0" rather than "", so callers can convert the result.
        /// </summary>
        public static string GetNumberic(string In)
        {
            System.Text.StringBuilder numbSB = new System.Text.StringBuilder();
            for (int i = 0; i < In.Length; i++)
            {
                if (IsNumeric(In[i].ToString()))
                {
                    numbSB.Append(In[i]);
                }
            }
            if (numbSB.Length == 0) //Blank it out
            {
                return "0";
            }
            return numbSB.ToString();
        }

        /// <summary>
        /// Sends SB_LINEUP once per requested line, which moves the view toward the top of the
        /// text.
        /// </summary>
        public static void ScrollTextDown(RichTextBox RTB, int lines)
        {
            for (int i = 0; i < lines; i++)
            {
                SendMessage(RTB.Handle.ToInt32(), WM_VSCROLL, SB_LINEUP, 0);
            }
            // Processes pending window messages so the control repaints before returning; any
            // other queued events, including user input handlers, can also run here.
            Application.DoEvents();
        }

        /// <summary>
        /// Sends SB_LINEDOWN once per requested line, which moves the view toward the end of the
        /// text.
        /// </summary>
        public static void ScrollTextUp(RichTextBox RTB, int lines)
        {
            for (int i = 0; i < lines; i++)
            {
                SendMessage(RTB.Handle.ToInt32(), WM_VSCROLL, SB_LINEDOWN, 0);
            }
            Application.DoEvents();
        }

        /// <summary>
        /// Reads the ErrField and ipage columns, which appear in tbltemp1 built by
        /// InitLoadTblsDataSet, and compares ErrField with the ErrorField constants. Only hotdt,
        /// accintdt and csed look up the page's line range with GetPage. A DBNull ipage converts to
        /// "" and makes Convert.ToInt32 throw.
        /// </summary>
        public static bool GetErrorLineAndDesc(DataRow dr, string TextFile, ref int LN, ref string ErrorDesc)
        {
            string errfield = dr["ErrField"].ToString();
            int page = Convert.ToInt32(dr["ipage"].ToString());
            int start = -1;
            int end = -1;
            switch (errfield)
            {
                case ErrorField.hotdt:
                    GetPage(page, TextFile, ref start, ref end);
                    break;
                case ErrorField.accintdt:
                    GetPage(page, TextFile, ref start, ref end);
                    break;
                case ErrorField.csed:
                    GetPage(page, TextFile, ref start, ref end);
                    break;
                case ErrorField.accpendt:
                    break;
                case ErrorField.rsed:
                    break;
                case ErrorField.ased:
                    break;
                case ErrorField.modper:
                    break;
            }

            return true;
        }

        /// <summary>
        /// Finds the lines that open page Page and page Page + 1 in the report text. Returns true
        /// only when both are found, so the last page of a report returns false even though
        /// startline was set.
        /// </summary>
        public static bool GetPage(int Page, string TextFile, ref int startline, ref int endline)
        {
            string[] lines = TextFile.Split('\n');
            string str;
            int i;
            startline = -1;
            endline = -1;
            for (i = 0; i < lines.Length; i++)
            {
                // A header must begin its line with "PAGE NO-". Substring skips the prefix plus
                // one more character, and the first space-separated token that follows is read as
                // the page number. A non-numeric token makes Convert.ToInt32 throw, and nothing
                // here catches it.
                if (lines[i].IndexOf("PAGE NO-") == 0)
                {
                    str = lines[i].Substring("PAGE NO-".Length + 1);
                    string[] args = str.Split(' ');

                    int pg = Convert.ToInt32(args[0]);
                    if (pg == Page)
                    {
                        startline = i;
                        break;
                    }
                }
            }

            // endline is still -1 at this point, so the second scan always runs. It resumes on the
            // line after the start header; when the page was not found, i is already past the end
            // and the scan does nothing.
            if (endline == -1)
            {
                i++;
                for (; i < lines.Length; i++)
                {
                    if (lines[i].IndexOf("PAGE NO-") == 0)
                    {
                        str = lines[i].Substring("PAGE NO-".Length + 1);
                        string[] args = str.Split(' ');

                        int pg = Convert.ToInt32(args[0]);
                        if (pg == Page + 1)
                        {
                            endline = i;
                            break;
                        }
                    }
                }
            }

            if (startline == -1 || endline == -1)
            {
                return false;
            }
            return true;
        }

        public static int GetErrorLine(string TextFile, int pageno, string ErrorType)
        {
            return -1;
        }

        #endregion
        #region DataSet Initializers

        /// <summary>
        /// Builds the typed working tables: tdabstract, tdcredred, tdmfstat, tinval, module,
        /// modata, tr000000 and trdata. No keys, constraints or DataRelations are declared, so any
        /// links through shared columns such as RecMod, RecTran or ModNo exist only in the values
        /// the code writes.
        /// </summary>
        internal static DataSet InitTPSDataSet()
        {
            DataSet ds = new DataSet();
            ds.DataSetName = "TPSDataSet";

            DataTable tdabstract = new DataTable();
            tdabstract.TableName = "tdabstract";
            tdabstract.Columns.Add("ModNo", typeof(Int32));
            tdabstract.Columns.Add("RecTran", typeof(Int32));
            tdabstract.Columns.Add("AbstNum", typeof(string));
            tdabstract.Columns.Add("AbstAmt", typeof(double));
            tdabstract.Columns.Add("Cntr", typeof(Int32));

            DataTable tdcredred = new DataTable();
            tdcredred.TableName = "tdcredred";
            tdcredred.Columns.Add("ModNo", typeof(Int32));
            tdcredred.Columns.Add("RecTran", typeof(Int32));
            tdcredred.Columns.Add("StateCd", typeof(string));
            tdcredred.Columns.Add("CrAmt", typeof(double));
            tdcredred.Columns.Add("PrsecCd", typeof(string));
            tdcredred.Columns.Add("Cntr", typeof(Int32));

            DataTable tdmfstat = new DataTable();
            tdmfstat.TableName = "tdmfstat";
            tdmfstat.Columns.Add("ModNo", typeof(Int32));
            tdmfstat.Columns.Add("StatCd", typeof(Int32));
            tdmfstat.Columns.Add("StatCyc", typeof(Int32));
            tdmfstat.Columns.Add("StatDt", typeof(DateTime));
            tdmfstat.Columns.Add("StatAmt", typeof(double));
            tdmfstat.Columns.Add("StatInd", typeof(string));
            tdmfstat.Columns.Add("StatAelCd", typeof(Int32));
            tdmfstat.Columns.Add("StatAoCd", typeof(string));
            tdmfstat.Columns.Add("StateXtDt", typeof(DateTime));
            tdmfstat.Columns.Add("Cntr", typeof(Int32));
            tdmfstat.Columns.Add("StatOther", typeof(string));

            DataTable tinval = new DataTable();
            tinval.TableName = "tinval";
            tinval.Columns.Add("iRecNo", typeof(Int32));
            tinval.Columns.Add("cTin", typeof(string));
            tinval.Columns.Add("iCode", typeof(Int32));
            tinval.Columns.Add("cValue", typeof(string));
            tinval.Columns.Add("iPer", typeof(Int32));


            DataTable module = new DataTable();
            module.TableName = "module";
            module.Columns.Add("RecMod", typeof(Int32));
            module.Columns.Add("IdNo", typeof(string));
            module.Columns.Add("TaxType", typeof(Int32));
            module.Columns.Add("TaxYear", typeof(Int32));
            module.Columns.Add("TaxMonth", typeof(Int32));
            module.Columns.Add("ModStatus", typeof(Int32));
            module.Columns.Add("GattNon", typeof(bool));
            module.Columns.Add("GattDate", typeof(DateTime));
            module.Columns.Add("GattAmt", typeof(double));
            module.Columns.Add("HotInt", typeof(bool));
            module.Columns.Add("HotDate", typeof(DateTime));
            module.Columns.Add("HotAmt", typeof(double));
            module.Columns.Add("ReturnDue", typeof(DateTime));
            module.Columns.Add("RetFiled", typeof(DateTime));
            module.Columns.Add("DnetOver", typeof(DateTime));
            module.Columns.Add("DnetUnder", typeof(DateTime));
            module.Columns.Add("DnetSusp", typeof(DateTime));
            module.Columns.Add("ViewSel", typeof(bool));
            module.Columns.Add("ViewStatCd", typeof(Int32));
            module.Columns.Add("MstrClno", typeof(Int32));
            module.Columns.Add("ImageFlnam", typeof(string));
            module.Columns.Add("ImageFlpg", typeof(Int32));
            module.Columns.Add("ModStat2", typeof(Int32));
            module.Columns.Add("DnetOver2", typeof(DateTime));
            module.Columns.Add("DnetUnder2", typeof(DateTime));
            module.Columns.Add("DnetSusp2", typeof(DateTime));
            module.Columns.Add("Juris", typeof(string));
            module.Columns.Add("CopyNo", typeof(string));
            module.Columns.Add("Otherdate", typeof(DateTime));
            module.Columns.Add("DataSrce", typeof(Int32));
            module.Columns.Add("ModDesc", typeof(string));


            DataTable modata = new DataTable();
            modata.TableName = "modata";
            modata.Columns.Add("Page", typeof(Int32));
            modata.Columns.Add("IdNo", typeof(string));
            modata.Columns.Add("ModType", typeof(string));
            modata.Columns.Add("ModPer", typeof(Int32));
            modata.Columns.Add("FrzCd", typeof(string));
            modata.Columns.Add("Histdo", typeof(string));
            modata.Columns.Add("ModBal", typeof(double));
            modata.Columns.Add("Ccorp", typeof(string));
            modata.Columns.Add("HotDt", typeof(DateTime));
            modata.Columns.Add("GattCd", typeof(string));
            modata.Columns.Add("Accint", typeof(double));
            modata.Columns.Add("AccintDt", typeof(DateTime));
            modata.Columns.Add("Csed", typeof(DateTime));
            modata.Columns.Add("Accpen", typeof(double));
            modata.Columns.Add("AccpenDt", typeof(DateTime));
            modata.Columns.Add("Rsed", typeof(DateTime));
            modata.Columns.Add("Ased", typeof(DateTime));
            modata.Columns.Add("MstrClno", typeof(Int32));
            modata.Columns.Add("RecMod", typeof(Int32));
            modata.Columns.Add("FirstDate", typeof(DateTime));
            modata.Columns.Add("ImageFlNam", typeof(string));
            modata.Columns.Add("LineNumber", typeof(Int32));


            DataTable tr000000 = new DataTable();
            tr000000.TableName = "tr000000";
            tr000000.Columns.Add("rec_tran", typeof(Int32));
            tr000000.Columns.Add("rec_mod", typeof(Int32));
            tr000000.Columns.Add("rec_source", typeof(bool));
            tr000000.Columns.Add("code", typeof(Int32));
            tr000000.Columns.Add("date", typeof(DateTime));
            tr000000.Columns.Add("amount", typeof(Decimal));
            tr000000.Columns.Add("use_incl", typeof(Boolean));
            tr000000.Columns.Add("use_adjdat", typeof(DateTime));
            tr000000.Columns.Add("use_blkdat", typeof(DateTime));
            tr000000.Columns.Add("x_cancel", typeof(Int32));
            tr000000.Columns.Add("id_num", typeof(Int32));
            tr000000.Columns.Add("tran_type", typeof(Int32));
            tr000000.Columns.Add("x_recmod", typeof(Int32));
            tr000000.Columns.Add("x_rectran", typeof(Int32));
            tr000000.Columns.Add("comment", typeof(string));
            tr000000.Columns.Add("excl_code", typeof(Int32));
            tr000000.Columns.Add("carryback", typeof(Int32));
            tr000000.Columns.Add("cb_year", typeof(Int32));
            tr000000.Columns.Add("susp_code", typeof(Int32));
            tr000000.Columns.Add("date_1", typeof(DateTime));
            tr000000.Columns.Add("xr_taxid", typeof(string));
            tr000000.Columns.Add("xr_year", typeof(Int32));
            tr000000.Columns.Add("xr_mo", typeof(Int32));
            tr000000.Columns.Add("xr_typeno", typeof(Int32));
            tr000000.Columns.Add("xr_typed", typeof(string));
            tr000000.Columns.Add("imageflnam", typeof(string));
            tr000000.Columns.Add("imageflpg", typeof(Int32));
            tr000000.Columns.Add("statexpdt", typeof(DateTime));
            tr000000.Columns.Add("statover", typeof(string));
            tr000000.Columns.Add("statunder", typeof(string));
            tr000000.Columns.Add("dmiadded", typeof(bool));
            tr000000.Columns.Add("datasrce", typeof(Int32));
            tr000000.Columns.Add("xr_moddesc", typeof(string));


            DataTable trdata = new DataTable();
            trdata.TableName = "trdata";
            trdata.Columns.Add("RecMod", typeof(Int32));
            trdata.Columns.Add("RecTran", typeof(Int32));
            trdata.Columns.Add("TrCode", typeof(Int32));
            trdata.Columns.Add("TrChar", typeof(string));
            trdata.Columns.Add("TrVal", typeof(double));
            trdata.Columns.Add("TrDate", typeof(DateTime));


            // Add order sets the table indexes, so tdabstract is ds.Tables[0] and trdata is
            // ds.Tables[7].
            ds.Tables.Add(tdabstract);
            ds.Tables.Add(tdcredred);
            ds.Tables.Add(tdmfstat);
            ds.Tables.Add(tinval);
            ds.Tables.Add(module);
            ds.Tables.Add(modata);
            ds.Tables.Add(tr000000);
            ds.Tables.Add(trdata);

            // Replaces any earlier set in the slot without clearing it; call Data.Delete first if
            // the old tables must be emptied.
            Data.TPSDataSet = ds;

            return Data.TPSDataSet;
        }

        /// <summary>
        /// Page/account pairs. PageNo and AccNo are kept as strings, and the *Line columns record
        /// where each value was found in the text.
        /// </summary>
        public static DataSet InitProgram1DataSet()
        {
            DataSet ds = new DataSet();
            ds.DataSetName = "Program1DataSet";

            DataTable PageNoAccNo = new DataTable();

            PageNoAccNo.TableName = "PageNoAccNo";
            PageNoAccNo.Columns.Add("PageNo", typeof(string));
            PageNoAccNo.Columns.Add("AccNo", typeof(string));
            PageNoAccNo.Columns.Add("PageGapError", typeof(string));
            PageNoAccNo.Columns.Add("PageNoLine", typeof(Int32));
            PageNoAccNo.Columns.Add("AccNoLine", typeof(Int32));

            DataTable Acc = new DataTable();
            Acc.TableName = "Acc";
            Acc.Columns.Add("AccNo", typeof(string));
            Acc.Columns.Add("Count", typeof(Int32));
            Acc.Columns.Add("PageNo", typeof(string));
            Acc.Columns.Add("LineNumber", typeof(Int32));

            ds.Tables.Add(PageNoAccNo);
            ds.Tables.Add(Acc);

            Data.Program1DataSet = ds;

            return Data.Program1DataSet;
        }

        /// <summary>
        /// System.Type.GetType("System.Int32") and typeof(Int32) produce the same column type; the
        /// two forms are interchangeable here.
        /// </summary>
        public static DataSet InitProgram2DataSet()
        {
            DataSet ds = new DataSet();
            ds.DataSetName = "Program2DataSet";

            DataTable tbltemp2 = new DataTable();
            tbltemp2.TableName = "tbltemp2";
            tbltemp2.Columns.Add("pageno", System.Type.GetType("System.Int32"));
            tbltemp2.Columns.Add("id_no", typeof(string));
            tbltemp2.Columns.Add("rundate", typeof(string));
            tbltemp2.Columns.Add("idtype", typeof(string));
            tbltemp2.Columns.Add("idname", typeof(string));
            tbltemp2.Columns.Add("mailaddr1", typeof(string));
            tbltemp2.Columns.Add("mailaddr2", typeof(string));
            tbltemp2.Columns.Add("mailcity", typeof(string));
            tbltemp2.Columns.Add("mailstate", typeof(string));
            tbltemp2.Columns.Add("mailzip", typeof(string));
            tbltemp2.Columns.Add("mailcycle", System.Type.GetType("System.String"));
            tbltemp2.Columns.Add("locaddr1", typeof(string));
            tbltemp2.Columns.Add("locaddr2", typeof(string));
            tbltemp2.Columns.Add("loccity", typeof(string));
            tbltemp2.Columns.Add("locstate", typeof(string));
            tbltemp2.Columns.Add("loczip", typeof(string));
            tbltemp2.Columns.Add("err1", System.Type.GetType("System.Int32"));
            tbltemp2.Columns.Add("LineNumber", typeof(Int32));

            ds.Tables.Add(tbltemp2);

            Data.Program2DataSet = ds;

            return Data.Program2DataSet;
        }

        /// <summary>
        /// crstext2 holds transaction fields as raw strings with a MarkDelete flag; crsdelete holds
        /// page, ID and line text with an integer record number.
        /// </summary>
        public static DataSet InitProgram3DataSet()
        {
            DataSet ds = new DataSet();
            ds.DataSetName = "Program3DataSet";

            DataTable crstext2 = new DataTable();
            crstext2.TableName = "crstext2";
            crstext2.Columns.Add("ltranline", typeof(bool));
            crstext2.Columns.Add("ctrancode", typeof(string));
            crstext2.Columns.Add("creverse", typeof(string));
            crstext2.Columns.Add("cdate", typeof(string));
            crstext2.Columns.Add("camt", typeof(string));
            crstext2.Columns.Add("ccycle", typeof(string));
            crstext2.Columns.Add("cdln", typeof(string));
            crstext2.Columns.Add("clines", typeof(string));
            crstext2.Columns.Add("MarkDelete", typeof(bool));
            crstext2.Columns.Add("LineNumber", typeof(Int32));

            DataTable crsdelete = new DataTable();
            crsdelete.TableName = "crsdelete";
            crsdelete.Columns.Add("ipage", System.Type.GetType("System.Int32"));
            crsdelete.Columns.Add("ctid", typeof(string));
            crsdelete.Columns.Add("cmodyrmo", typeof(string));
            crsdelete.Columns.Add("ctaxtype", typeof(string));
            crsdelete.Columns.Add("cline", typeof(string));
            crsdelete.Columns.Add("irecno", typeof(Int32));

            ds.Tables.Add(crstext2);
            ds.Tables.Add(crsdelete);

            Data.Program3DataSet = ds;

            return Data.Program3DataSet;
        }

        /// <summary>
        /// tbltemp1 and crsmoderrs keep the module fields as unparsed strings with an integer err1.
        /// tbltemp1 also carries moddesc and ErrField, and GetErrorLineAndDesc reads that ErrField
        /// against the ErrorField constants.
        /// </summary>
        public static DataSet InitLoadTblsDataSet()
        {
            DataSet ds = new DataSet();
            ds.DataSetName = "LoadTblsDataSet";

            DataTable tbltemp1 = new DataTable();
            tbltemp1.TableName = "tbltemp1";
            tbltemp1.Columns.Add("ipage", typeof(Int32));
            tbltemp1.Columns.Add("id_no", typeof(string));
            tbltemp1.Columns.Add("modtype", typeof(string));
            tbltemp1.Columns.Add("modper", typeof(string));
            tbltemp1.Columns.Add("frzcd", typeof(string));
            tbltemp1.Columns.Add("histdo", typeof(string));
            tbltemp1.Columns.Add("modbal", typeof(string));
            tbltemp1.Columns.Add("ccorp", typeof(string));
            tbltemp1.Columns.Add("hotdt", typeof(string));
            tbltemp1.Columns.Add("gattcd", typeof(string));
            tbltemp1.Columns.Add("accint", typeof(string));
            tbltemp1.Columns.Add("accintdt", typeof(string));
            tbltemp1.Columns.Add("csed", typeof(string));
            tbltemp1.Columns.Add("accpen", typeof(string));
            tbltemp1.Columns.Add("accpendt", typeof(string));
            tbltemp1.Columns.Add("rsed", typeof(string));
            tbltemp1.Columns.Add("ased", typeof(string));
            tbltemp1.Columns.Add("err1", typeof(Int32));
            tbltemp1.Columns.Add("tempmod", typeof(Int32));
            tbltemp1.Columns.Add("moddesc", typeof(string));
            tbltemp1.Columns.Add("ErrField", typeof(string));
            tbltemp1.Columns.Add("LineNumber", typeof(Int32));


            DataTable crsmoderrs = new DataTable();
            crsmoderrs.TableName = "crsmoderrs";
            crsmoderrs.Columns.Add("ipage", typeof(Int32));
            crsmoderrs.Columns.Add("id_no", typeof(string));
            crsmoderrs.Columns.Add("modtype", typeof(string));
            crsmoderrs.Columns.Add("modper", typeof(string));
            crsmoderrs.Columns.Add("frzcd", typeof(string));
            crsmoderrs.Columns.Add("histdo", typeof(string));
            crsmoderrs.Columns.Add("modbal", typeof(string));
            crsmoderrs.Columns.Add("ccorp", typeof(string));
            crsmoderrs.Columns.Add("hotdt", typeof(string));
            crsmoderrs.Columns.Add("gattcd", typeof(string));
            crsmoderrs.Columns.Add("accint", typeof(string));
            crsmoderrs.Columns.Add("accintdt", typeof(string));
            crsmoderrs.Columns.Add("csed", typeof(string));
            crsmoderrs.Columns.Add("accpen", typeof(string));
            crsmoderrs.Columns.Add("accpendt", typeof(string));
            crsmoderrs.Columns.Add("rsed", typeof(string));
            crsmoderrs.Columns.Add("ased", typeof(string));
            crsmoderrs.Columns.Add("err1", typeof(Int32));
            crsmoderrs.Columns.Add("tempmod", typeof(Int32));
            crsmoderrs.Columns.Add("LineNumber", typeof(Int32));

            DataTable tmppipe = new DataTable();
            tmppipe.TableName = "tmppipe";
            tmppipe.Columns.Add("tempmod", typeof(Int32));
            tmppipe.Columns.Add("temptran", typeof(Int32));
            tmppipe.Columns.Add("ccode", typeof(string));
            tmppipe.Columns.Add("pipecode", typeof(string));
            tmppipe.Columns.Add("cvalue", typeof(string));
            tmppipe.Columns.Add("LineNumber", typeof(Int32));

            // tbltrinfo holds the cross-reference period in two forms: xr_* as integers and xrs_*
            // as the raw text.
            DataTable tbltrinfo = new DataTable();
            tbltrinfo.TableName = "tbltrinfo";
            tbltrinfo.Columns.Add("tempmod", typeof(Int32));
            tbltrinfo.Columns.Add("temptran", typeof(Int32));
            tbltrinfo.Columns.Add("ccode", typeof(string));
            tbltrinfo.Columns.Add("accno", typeof(string));
            tbltrinfo.Columns.Add("cdate", typeof(string));
            tbltrinfo.Columns.Add("amount", typeof(string));
            tbltrinfo.Columns.Add("ccycle", typeof(string));
            tbltrinfo.Columns.Add("dln", typeof(string));
            tbltrinfo.Columns.Add("ipage", typeof(Int32));
            tbltrinfo.Columns.Add("xr_taxid", typeof(string));
            tbltrinfo.Columns.Add("xr_typeno", typeof(Int32));
            tbltrinfo.Columns.Add("xr_year", typeof(Int32));
            tbltrinfo.Columns.Add("xr_mo", typeof(Int32));
            tbltrinfo.Columns.Add("xrs_typeno", typeof(string));
            tbltrinfo.Columns.Add("xrs_year", typeof(string));
            tbltrinfo.Columns.Add("xrs_mo", typeof(string));
            tbltrinfo.Columns.Add("err1", typeof(Int32));
            tbltrinfo.Columns.Add("LineNumberPage", typeof(Int32));


            DataTable crstranerrs = new DataTable();
            crstranerrs.TableName = "crstranerrs";
            crstranerrs.Columns.Add("tempmod", typeof(Int32));
            crstranerrs.Columns.Add("temptran", typeof(Int32));
            crstranerrs.Columns.Add("ccode", typeof(string));
            crstranerrs.Columns.Add("accno", typeof(string));
            crstranerrs.Columns.Add("cdate", typeof(string));
            crstranerrs.Columns.Add("amount", typeof(string));
            crstranerrs.Columns.Add("ccycle", typeof(string));
            crstranerrs.Columns.Add("dln", typeof(string));
            crstranerrs.Columns.Add("ipage", typeof(Int32));
            crstranerrs.Columns.Add("xr_taxid", typeof(string));
            crstranerrs.Columns.Add("xr_typeno", typeof(Int32));
            crstranerrs.Columns.Add("xr_year", typeof(Int32));
            crstranerrs.Columns.Add("xr_mo", typeof(Int32));
            crstranerrs.Columns.Add("err1", typeof(Int32));
            crstranerrs.Columns.Add("comments", typeof(string));
            crstranerrs.Columns.Add("LineNumber", typeof(Int32));


            // Position data for pipe codes, all integers except the code itself.
            DataTable crspipes = new DataTable();
            crspipes.TableName = "crspipes";
            crspipes.Columns.Add("pipecode", typeof(string));
            crspipes.Columns.Add("startpos", typeof(Int32));
            crspipes.Columns.Add("endpos", typeof(Int32));
            crspipes.Columns.Add("lenlabel", typeof(Int32));
            crspipes.Columns.Add("lenvalue", typeof(Int32));
            crspipes.Columns.Add("LineNumber", typeof(Int32));

            ds.Tables.Add(tbltemp1);
            ds.Tables.Add(crsmoderrs);
            ds.Tables.Add(tmppipe);
            ds.Tables.Add(tbltrinfo);
            ds.Tables.Add(crstranerrs);
            ds.Tables.Add(crspipes);

            Data.LoadTblsDataSet = ds;

            return Data.LoadTblsDataSet;
        }

        /// <summary>
        /// The set is named "LoadMFDataSet" but is stored in the NewLoadMFDataSet slot; code that
        /// reads it must use that slot.
        /// </summary>
        public static DataSet InitLoadMFDataSet()
        {
            DataSet ds = new DataSet();
            ds.DataSetName = "LoadMFDataSet";

            DataTable crserror = new DataTable();
            crserror.TableName = "crserror";

            crserror.Columns.Add("accno", typeof(string)); //1
            crserror.Columns.Add("recmod", typeof(Int32)); //2
            crserror.Columns.Add("mfrec", typeof(Int32)); //3
            crserror.Columns.Add("mfcode", typeof(string)); //4
            crserror.Columns.Add("mfcycle", typeof(Int32)); //5
            crserror.Columns.Add("ipage", typeof(Int32)); //6
            crserror.Columns.Add("err", typeof(Int32)); //7
            crserror.Columns.Add("cline", typeof(string)); //8

            ds.Tables.Add(crserror); //1    
            Data.NewLoadMFDataSet = ds;

            return Data.NewLoadMFDataSet;
        }

        /// <summary>
        /// One table of cycle data; amount and ccycle stay strings, while pageno, err1 and period
        /// are integers.
        /// </summary>
        public static DataSet InitStep00830DataSet()
        {
            DataSet ds = new DataSet();
            ds.DataSetName = "Step00830DataSet";

            DataTable crscycle = new DataTable();
            crscycle.TableName = "crscycle";

            crscycle.Columns.Add("pageno", typeof(Int32)); //1
            crscycle.Columns.Add("trcode", typeof(string)); //2
            crscycle.Columns.Add("amount", typeof(string)); //3
            crscycle.Columns.Add("ccycle", typeof(string)); //4
            crscycle.Columns.Add("err1", typeof(Int32)); //5

            crscycle.Columns.Add("dln", typeof(string)); //6
            crscycle.Columns.Add("taxtype", typeof(string)); //7
            crscycle.Columns.Add("period", typeof(Int32)); //8

            ds.Tables.Add(crscycle); //1

            Data.Step00830DataSet = ds;

            return Data.Step00830DataSet;
        }

        public static DataSet InitStep00850DataSet()
        {
            DataSet ds = new DataSet();
            ds.DataSetName = "Step00850DataSet";

            DataTable crserr = new DataTable(); //1
            crserr.TableName = "crserr";

            crserr.Columns.Add("pageno", typeof(Int32));
            crserr.Columns.Add("trcode", typeof(string));
            crserr.Columns.Add("amount", typeof(string));
            crserr.Columns.Add("cdate", typeof(string));
            crserr.Columns.Add("tid", typeof(string));
            crserr.Columns.Add("ccycle", typeof(string));
            crserr.Columns.Add("dln", typeof(string));

            ds.Tables.Add(crserr); //1

            Data.Step00850DataSet = ds;

            return Data.Step00850DataSet;
        }

        /// <summary>
        /// crserror holds typed keys and tax period with string values; crspipe and crspipe2 share
        /// an identical five-column layout.
        /// </summary>
        public static DataSet InitStep01305DataSet()
        {
            DataSet ds = new DataSet();
            ds.DataSetName = "Step001305DataSet";

            DataTable crserror = new DataTable();
            crserror.TableName = "crserror";

            crserror.Columns.Add("pageno", typeof(Int32));
            crserror.Columns.Add("trancode", typeof(string));
            crserror.Columns.Add("rec_mod", typeof(Int32));
            crserror.Columns.Add("rec_tran", typeof(Int32));
            crserror.Columns.Add("pipecode", typeof(string));
            crserror.Columns.Add("cvalue", typeof(string));
            crserror.Columns.Add("errcode", typeof(Int32));
            crserror.Columns.Add("idno", typeof(string));
            crserror.Columns.Add("taxtype", typeof(Int32));
            crserror.Columns.Add("taxyear", typeof(Int32));
            crserror.Columns.Add("taxmonth", typeof(Int32));
            crserror.Columns.Add("LineNumber", typeof(Int32));


            DataTable crspipe = new DataTable();
            crspipe.TableName = "crspipe";

            crspipe.Columns.Add("tempmod", typeof(Int32));
            crspipe.Columns.Add("temptran", typeof(Int32));
            crspipe.Columns.Add("ccode", typeof(string));
            crspipe.Columns.Add("pipecode", typeof(string));
            crspipe.Columns.Add("cvalue", typeof(string));


            DataTable crspipe2 = new DataTable();
            crspipe2.TableName = "crspipe2";

            crspipe2.Columns.Add("tempmod", typeof(Int32));
            crspipe2.Columns.Add("temptran", typeof(Int32));
            crspipe2.Columns.Add("ccode", typeof(string));
            crspipe2.Columns.Add("pipecode", typeof(string));
            crspipe2.Columns.Add("cvalue", typeof(string));

            ds.Tables.Add(crserror);
            ds.Tables.Add(crspipe);
            ds.Tables.Add(crspipe2);

            Data.Step01305DataSet = ds;

            return Data.Step01305DataSet;
        }

        /// <summary>
        /// crsxrError keeps xr_typeno, xr_year and xr_mo as strings, while crsreplace holds the
        /// same fields as integers, so values moving between the two tables need conversion.
        /// </summary>
        public static DataSet InitStep01310DataSet()
        {
            DataSet ds = new DataSet();
            ds.DataSetName = "Step001310DataSet";

            DataTable crsxrError = new DataTable();
            crsxrError.TableName = "crsxrError";

            crsxrError.Columns.Add("tempmod", typeof(Int32));
            crsxrError.Columns.Add("temptran", typeof(Int32));
            crsxrError.Columns.Add("ccode", typeof(string));
            crsxrError.Columns.Add("accno", typeof(string));
            crsxrError.Columns.Add("cdate", typeof(string));
            crsxrError.Columns.Add("amount", typeof(string));
            crsxrError.Columns.Add("ccycle", typeof(string));
            crsxrError.Columns.Add("dln", typeof(string));
            crsxrError.Columns.Add("ipage", typeof(Int32));
            crsxrError.Columns.Add("xr_taxid", typeof(string));
            crsxrError.Columns.Add("xr_typeno", typeof(string));
            crsxrError.Columns.Add("xr_year", typeof(string));
            crsxrError.Columns.Add("xr_mo", typeof(string));
            crsxrError.Columns.Add("id_no", typeof(string));
            crsxrError.Columns.Add("modtype", typeof(string));
            crsxrError.Columns.Add("modper", typeof(string));
            crsxrError.Columns.Add("LineNumber", typeof(Int32));


            DataTable crsreplace = new DataTable();
            crsreplace.TableName = "crsreplace";

            crsreplace.Columns.Add("xr_taxid", typeof(string));
            crsreplace.Columns.Add("xr_typeno", typeof(Int32));
            crsreplace.Columns.Add("xr_year", typeof(Int32));
            crsreplace.Columns.Add("xr_mo", typeof(Int32));
            crsreplace.Columns.Add("tempmod", typeof(Int32));
            crsreplace.Columns.Add("temptran", typeof(Int32));
            crsreplace.Columns.Add("ccode", typeof(string));
            crsreplace.Columns.Add("LineNumber", typeof(Int32));



            ds.Tables.Add(crsxrError);
            ds.Tables.Add(crsreplace);

            Data.Step01310DataSet = ds;

            return Data.Step01310DataSet;
        }

        /// <summary>
        /// One table of signed amounts; amount is a double, while the transaction code has both
        /// integer and character forms.
        /// </summary>
        public static DataSet InitStep01410DataSet()
        {
            DataSet ds = new DataSet();
            ds.DataSetName = "Step001410DataSet";

            DataTable crsSign = new DataTable();
            crsSign.TableName = "crsSign";
            crsSign.Columns.Add("rec_mod", typeof(Int32));
            crsSign.Columns.Add("rec_tran", typeof(Int32));
            crsSign.Columns.Add("amount", typeof(double));
            crsSign.Columns.Add("trancode", typeof(Int32));
            crsSign.Columns.Add("tranchar", typeof(string));
            crsSign.Columns.Add("pageno", typeof(Int32));
            crsSign.Columns.Add("errcode", typeof(Int32));
            crsSign.Columns.Add("ein", typeof(string));
            crsSign.Columns.Add("taxtype", typeof(string));
            crsSign.Columns.Add("period", typeof(Int32));
            crsSign.Columns.Add("LineNumber", typeof(Int32));


            ds.Tables.Add(crsSign);

            Data.Step01410DataSet = ds;

            return Data.Step01410DataSet;
        }

        /// <summary>
        /// Both tables use Decimal for balances and sums; crsAmount repeats crsmoderr's seven
        /// columns and adds per-transaction fields.
        /// </summary>
        public static DataSet InitStep01420DataSet()
        {
            DataSet ds = new DataSet();
            ds.DataSetName = "Step001420DataSet";

            DataTable crsmoderr = new DataTable();
            crsmoderr.TableName = "crsmoderr";

            crsmoderr.Columns.Add("rec_mod", typeof(Int32));
            crsmoderr.Columns.Add("modbal", typeof(Decimal));
            crsmoderr.Columns.Add("transum", typeof(Decimal));
            crsmoderr.Columns.Add("page", typeof(Int32));
            crsmoderr.Columns.Add("idno", typeof(string));
            crsmoderr.Columns.Add("modtype", typeof(string));
            crsmoderr.Columns.Add("modper", typeof(Int32));

            DataTable crsAmount = new DataTable();
            crsAmount.TableName = "crsAmount";

            crsAmount.Columns.Add("rec_mod", typeof(Int32));
            crsAmount.Columns.Add("modbal", typeof(Decimal));
            crsAmount.Columns.Add("transum", typeof(Decimal));
            crsAmount.Columns.Add("page", typeof(Int32));
            crsAmount.Columns.Add("idno", typeof(string));
            crsAmount.Columns.Add("modtype", typeof(string));
            crsAmount.Columns.Add("modper", typeof(Int32));
            crsAmount.Columns.Add("ntxnno", typeof(Int32));
            crsAmount.Columns.Add("ctrancode", typeof(string));
            crsAmount.Columns.Add("ddate", typeof(DateTime));
            crsAmount.Columns.Add("camount", typeof(string));
            crsAmount.Columns.Add("namt", typeof(Decimal));
            crsAmount.Columns.Add("ccycle", typeof(string));
            crsAmount.Columns.Add("itxnpage", typeof(Int32));


            ds.Tables.Add(crsmoderr);
            ds.Tables.Add(crsAmount);

            Data.Step01420DataSet = ds;

            return Data.Step01420DataSet;
        }

        public static DataSet InitStep01430DataSet()
        {
            DataSet ds = new DataSet();
            ds.DataSetName = "Step001430DataSet";

            DataTable crstmp1 = new DataTable();
            crstmp1.TableName = "crstmp1";

            crstmp1.Columns.Add("ipage", typeof(Int32));
            crstmp1.Columns.Add("inewpage", typeof(Int32));
            crstmp1.Columns.Add("taxid", typeof(string));

            ds.Tables.Add(crstmp1);

            Data.Step01430DataSet = ds;

            return Data.Step01430DataSet;
        }

        /// <summary>
        /// Seven tables. The crs1650* tables carry RecMod and RecTran keys with dates typed as
        /// DateTime, while crserr keeps cdate and taxyrmo as strings.
        /// </summary>
        public static DataSet InitStep01650DataSet()
        {
            DataSet ds = new DataSet();
            ds.DataSetName = "Step001650DataSet";

            DataTable crserr = new DataTable();
            crserr.TableName = "crserr";

            crserr.Columns.Add("id_no", typeof(string));
            crserr.Columns.Add("taxtype", typeof(Int32));
            crserr.Columns.Add("taxyrmo", typeof(string));
            crserr.Columns.Add("txn", typeof(Int32));
            crserr.Columns.Add("pipecode", typeof(string));
            crserr.Columns.Add("trancode", typeof(Int32));
            crserr.Columns.Add("cdate", typeof(string));
            crserr.Columns.Add("amount", typeof(Decimal));
            crserr.Columns.Add("cvalue", typeof(string));
            crserr.Columns.Add("txnpgno", typeof(Int32));

            DataTable crstmpmodsabc = new DataTable();
            crstmpmodsabc.TableName = "crstmpmodsabc";

            crstmpmodsabc.Columns.Add("RecMod", typeof(Int32));

            DataTable crs1650mods = new DataTable();
            crs1650mods.TableName = "crs1650mods";

            crs1650mods.Columns.Add("RecMod", typeof(Int32));
            crs1650mods.Columns.Add("IdNo", typeof(string));
            crs1650mods.Columns.Add("TaxType", typeof(Int32));
            crs1650mods.Columns.Add("TaxYear", typeof(Int32));
            crs1650mods.Columns.Add("TaxMonth", typeof(Int32));
            crs1650mods.Columns.Add("TaxYrMo", typeof(string));
            crs1650mods.Columns.Add("ModPage", typeof(Int32));
            crs1650mods.Columns.Add("ModAsed", typeof(DateTime));

            DataTable crs1650txns = new DataTable();
            crs1650txns.TableName = "crs1650txns";

            crs1650txns.Columns.Add("RecMod", typeof(Int32));
            crs1650txns.Columns.Add("RecTran", typeof(Int32));
            crs1650txns.Columns.Add("TrCode", typeof(Int32));
            crs1650txns.Columns.Add("TrDate", typeof(DateTime));

            DataTable crs1650txns2 = new DataTable();
            crs1650txns2.TableName = "crs1650txns2";

            crs1650txns2.Columns.Add("RecMod", typeof(Int32));
            crs1650txns2.Columns.Add("RecTran", typeof(Int32));
            crs1650txns2.Columns.Add("TrCode", typeof(Int32));
            crs1650txns2.Columns.Add("TrDate", typeof(DateTime));

            DataTable crs1650txns3 = new DataTable();
            crs1650txns3.TableName = "crs1650txns3";

            crs1650txns3.Columns.Add("RecMod", typeof(Int32));
            crs1650txns3.Columns.Add("RecTran", typeof(Int32));
            crs1650txns3.Columns.Add("TxnAsed", typeof(DateTime));
            crs1650txns3.Columns.Add("TrCode", typeof(Int32));
            crs1650txns3.Columns.Add("Txndate", typeof(DateTime));
            crs1650txns3.Columns.Add("Amount", typeof(Decimal));
            crs1650txns3.Columns.Add("TxnPgno", typeof(Int32));

            DataTable crs1650final = new DataTable();
            crs1650final.TableName = "crs1650final";

            crs1650final.Columns.Add("IdNo", typeof(string));
            crs1650final.Columns.Add("TaxType", typeof(Int32));
            crs1650final.Columns.Add("TaxYrMo", typeof(string));
            crs1650final.Columns.Add("ModPage", typeof(Int32));
            crs1650final.Columns.Add("ModAsed", typeof(DateTime));
            crs1650final.Columns.Add("RecTran", typeof(Int32));
            crs1650final.Columns.Add("TrCode", typeof(Int32));
            crs1650final.Columns.Add("Txndate", typeof(DateTime));
            crs1650final.Columns.Add("Amount", typeof(Decimal));
            crs1650final.Columns.Add("TxnAsed", typeof(DateTime));
            crs1650final.Columns.Add("TxnPgno", typeof(Int32));

            ds.Tables.Add(crserr);
            ds.Tables.Add(crstmpmodsabc);
            ds.Tables.Add(crs1650mods);
            ds.Tables.Add(crs1650txns);
            ds.Tables.Add(crs1650txns2);
            ds.Tables.Add(crs1650txns3);
            ds.Tables.Add(crs1650final);

            Data.Step01650DataSet = ds;

            return Data.Step01650DataSet;
        }

        /// <summary>
        /// Text-only mirrors of the TPSDataSet tables: every column in the tr000000, module,
        /// tinval, tdabstract, tdcredred and tdmfstat copies is a string, while crsdumptrdata and
        /// crsModVal keep Int32 keys. The trailing numbers give each column's zero-based index.
        /// </summary>
        public static DataSet InitDumpDataSet()
        {
            DataSet ds = new DataSet();
            ds.DataSetName = "DumpDataSet";

            DataTable crsdumptr000000 = new DataTable();
            crsdumptr000000.TableName = "crsdumptr000000";

            crsdumptr000000.Columns.Add("rec_tran", typeof(string)); //0
            crsdumptr000000.Columns.Add("rec_mod", typeof(string)); //1
            crsdumptr000000.Columns.Add("crecsource", typeof(string)); //2
            crsdumptr000000.Columns.Add("code", typeof(string)); //3
            crsdumptr000000.Columns.Add("ndate", typeof(string)); //4
            crsdumptr000000.Columns.Add("amount", typeof(string)); //5
            crsdumptr000000.Columns.Add("nincl", typeof(string)); //6
            crsdumptr000000.Columns.Add("nadjdat", typeof(string)); //7
            crsdumptr000000.Columns.Add("nblkdat", typeof(string)); //8
            crsdumptr000000.Columns.Add("x_cancel", typeof(string)); //9
            crsdumptr000000.Columns.Add("id_num", typeof(string)); //10
            crsdumptr000000.Columns.Add("tran_type", typeof(string)); //11
            crsdumptr000000.Columns.Add("x_recmod", typeof(string)); //12
            crsdumptr000000.Columns.Add("x_rectran", typeof(string)); //13
            crsdumptr000000.Columns.Add("ccomm", typeof(string)); //14
            crsdumptr000000.Columns.Add("excl_code", typeof(string)); //15
            crsdumptr000000.Columns.Add("carryback", typeof(string)); //16
            crsdumptr000000.Columns.Add("cb_year", typeof(string)); //17
            crsdumptr000000.Columns.Add("susp_code", typeof(string)); //18
            crsdumptr000000.Columns.Add("ndate1", typeof(string)); //19
            crsdumptr000000.Columns.Add("xr_taxid", typeof(string)); //20
            crsdumptr000000.Columns.Add("xr_year", typeof(string)); //21
            crsdumptr000000.Columns.Add("xr_mo", typeof(string)); //22
            crsdumptr000000.Columns.Add("xr_typeno", typeof(string)); //23
            crsdumptr000000.Columns.Add("ndate2", typeof(string)); //24
            crsdumptr000000.Columns.Add("statover", typeof(string)); //25
            crsdumptr000000.Columns.Add("statunder", typeof(string)); //26
            crsdumptr000000.Columns.Add("dmiadded", typeof(string)); //27
            crsdumptr000000.Columns.Add("datasrce", typeof(string)); //28
            crsdumptr000000.Columns.Add("xr_moddesc", typeof(string)); //29

            DataTable crsdumpmodule = new DataTable();
            crsdumpmodule.TableName = "crsdumpmodule";

            crsdumpmodule.Columns.Add("rec_mod", typeof(string)); //0
            crsdumpmodule.Columns.Add("id_no)", typeof(string)); //1
            crsdumpmodule.Columns.Add("taxtype", typeof(string)); //2
            crsdumpmodule.Columns.Add("taxyear", typeof(string)); //3
            crsdumpmodule.Columns.Add("taxmonth", typeof(string)); //4
            crsdumpmodule.Columns.Add("mod_status", typeof(string)); //5
            crsdumpmodule.Columns.Add("cgattnon", typeof(string)); //6
            crsdumpmodule.Columns.Add("igattdate", typeof(string)); //7
            crsdumpmodule.Columns.Add("gatt_amt", typeof(string)); //8
            crsdumpmodule.Columns.Add("chotint", typeof(string)); //9
            crsdumpmodule.Columns.Add("ihotdate", typeof(string)); //10
            crsdumpmodule.Columns.Add("hot_amt", typeof(string)); //11
            crsdumpmodule.Columns.Add("iretdue", typeof(string)); //12
            crsdumpmodule.Columns.Add("iretfiled", typeof(string)); //13
            crsdumpmodule.Columns.Add("idnetover", typeof(string)); //14
            crsdumpmodule.Columns.Add("idnetunder", typeof(string)); //15
            crsdumpmodule.Columns.Add("idnetsusp", typeof(string)); //16
            crsdumpmodule.Columns.Add("cviewsel", typeof(string)); //17
            crsdumpmodule.Columns.Add("viewstatcd", typeof(string)); //18
            crsdumpmodule.Columns.Add("mstrclno", typeof(string)); //19
            crsdumpmodule.Columns.Add("modstat2", typeof(string)); //20
            crsdumpmodule.Columns.Add("idnetover2", typeof(string)); //21
            crsdumpmodule.Columns.Add("idnetunder2", typeof(string)); //22
            crsdumpmodule.Columns.Add("idnetsusp2", typeof(string)); //23
            crsdumpmodule.Columns.Add("Juris", typeof(string)); //24
            crsdumpmodule.Columns.Add("CopyNo", typeof(string)); //25
            crsdumpmodule.Columns.Add("idother", typeof(string)); //26
            crsdumpmodule.Columns.Add("datasrce", typeof(string)); //27
            crsdumpmodule.Columns.Add("moddesc", typeof(string)); //28

            DataTable crsdumptrdata = new DataTable();
            crsdumptrdata.TableName = "crsdumptrdata";

            crsdumptrdata.Columns.Add("RecMod", typeof(Int32)); //0
            crsdumptrdata.Columns.Add("RecTran", typeof(Int32)); //1
            crsdumptrdata.Columns.Add("TrCode", typeof(Int32)); //2
            crsdumptrdata.Columns.Add("TrChar", typeof(string)); //3

            DataTable crsModVal = new DataTable();
            crsModVal.TableName = "crsModVal";

            crsModVal.Columns.Add("RecMod", typeof(Int32)); //0
            crsModVal.Columns.Add("Valcode", typeof(Int32)); //1
            crsModVal.Columns.Add("cValue", typeof(string)); //2

            DataTable crsTinVal = new DataTable();
            crsTinVal.TableName = "crsTinVal";

            crsTinVal.Columns.Add("iRecNo", typeof(string)); //0
            crsTinVal.Columns.Add("cTin", typeof(string)); //1
            crsTinVal.Columns.Add("iCode", typeof(string)); //2
            crsTinVal.Columns.Add("cValue", typeof(string)); //3
            crsTinVal.Columns.Add("iPer", typeof(string)); //4

            DataTable crsTdAbstract = new DataTable();
            crsTdAbstract.TableName = "crsTdAbstract";

            crsTdAbstract.Columns.Add("ModNo", typeof(string)); //0
            crsTdAbstract.Columns.Add("RecTran", typeof(string)); //1
            crsTdAbstract.Columns.Add("AbstNum", typeof(string)); //2
            crsTdAbstract.Columns.Add("AbstAmt", typeof(string)); //3
            crsTdAbstract.Columns.Add("Cntr", typeof(string)); //4

            DataTable crstdcredred = new DataTable();
            crstdcredred.TableName = "crstdcredred";

            crstdcredred.Columns.Add("ModNo", typeof(string)); //0
            crstdcredred.Columns.Add("RecTran", typeof(string)); //1
            crstdcredred.Columns.Add("StateCd", typeof(string)); //2
            crstdcredred.Columns.Add("CrAmt", typeof(string)); //3
            crstdcredred.Columns.Add("PrsecCd", typeof(string)); //4
            crstdcredred.Columns.Add("Cntr", typeof(string)); //5

            DataTable crstdmfstat = new DataTable();
            crstdmfstat.TableName = "crstdmfstat";

            crstdmfstat.Columns.Add("ModNo", typeof(string)); //0
            crstdmfstat.Columns.Add("StatCd", typeof(string)); //1
            crstdmfstat.Columns.Add("StatCyc", typeof(string)); //2
            crstdmfstat.Columns.Add("StatDt", typeof(string)); //3
            crstdmfstat.Columns.Add("StatAmt", typeof(string)); //4
            crstdmfstat.Columns.Add("StatInd", typeof(string)); //5
            crstdmfstat.Columns.Add("StatAelCd", typeof(string)); //6
            crstdmfstat.Columns.Add("StatAoCd", typeof(string)); //7
            crstdmfstat.Columns.Add("StateXtDt", typeof(string)); //8
            crstdmfstat.Columns.Add("Cntr", typeof(string)); //9
            crstdmfstat.Columns.Add("StatOther", typeof(string)); //10
            ds.Tables.Add(crsdumptr000000);
            ds.Tables.Add(crsdumpmodule);
            ds.Tables.Add(crsdumptrdata);
            ds.Tables.Add(crsModVal);
            ds.Tables.Add(crsTinVal);
            ds.Tables.Add(crsTdAbstract);
            ds.Tables.Add(crstdcredred);
            ds.Tables.Add(crstdmfstat);

            Data.DumpDataSet = ds;

            return Data.DumpDataSet;
        }




        #endregion DataSet Initializers
        #region Find Line routines

        public static int CheckForTextAround(ref string[] FullTextArray, int CurrentLine, string SearchText, int WithInLines)
        {
            for (int i = CurrentLine; i < ((WithInLines + CurrentLine) + 1); i++)
            {
                if (FullTextArray[i].IndexOf(SearchText, 0) != -1)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Tries to find a line in the TextFile given.  
        /// Will search for lines with the most known charatcters from TheString in in WithinLines from StartLine.
        /// </summary>
        /// <param name="lines">String[] containing TextFile lines</param>
        /// <param name="TheString">Line to search for.</param>
        /// <param name="StartLine">Line to start searching at.</param>
        /// <param name="WithinLines">Search WithinLines on either site of StartLine</param>
        /// <returns></returns>
        public static int HoneOn(string[] lines, string TheString, int StartLine, int WithinLines)
        {
            // A start index past the end of the array means there is nothing to search.
            if (StartLine >= lines.Length)
            {
                return -1;
            }
            // An exact substring hit on the start line wins at once, with no scoring.
            if (lines[StartLine].IndexOf(TheString) > -1)
            {
                return StartLine;
            }
            int searchTop = ((StartLine - WithinLines) < 0) ? 0 : (StartLine - WithinLines);
            int searchBottom = ((StartLine + WithinLines) > (lines.Length - 1)) ? (lines.Length - 1) : (StartLine + WithinLines);
            // IntsComparer lets several lines share a score; keys are scores and values are line
            // indexes.
            SortedDictionary<int, int> lineFound = new SortedDictionary<int, int>(new IntsComparer());

            int i, j, k;
            string chk;
            for (i = searchTop; i < searchBottom; i++)
            {
                j = 0;
                for (k = 0; k < TheString.Length; k++)
                {
                    // Scores a line by how many two-character windows of TheString occur in it. At
                    // the last position the window returns "", which every line contains, so it
                    // adds one to each score.
                    chk = App.TPSSubstring(TheString, k, 2);
                    if (lines[i].IndexOf(chk) > -1)
                    {
                        j = j + 1;
                    }
                }

                
                lineFound.Add(j, i);
            }
            // Entries come out in ascending score, so the last entry with a positive score, the
            // highest, is kept; StartLine is returned only if every score is zero.
            int retlinenum = StartLine;
            int mostmatches = 0;
            foreach (var item in lineFound)
            {
                if (item.Key > mostmatches)
                    retlinenum = item.Value;
            }
            return retlinenum;
        }

        /// <summary>
        /// Picks the line on a page that best matches a transaction. Page bounds come from
        /// GetLineOfPage, falling back to the start and end of the text. Only lines beginning with
        /// TranCode are candidates, and each line's score is summed across all LineItems.
        /// </summary>
        public static int SearchForTranOnPage(int page, string TextFile, string[] LineItems, string TranCode)
        {
            string[] lines = TextFile.Split('\n');
            Dictionary<int, int> foundList = new Dictionary<int, int>();
            int startLn = GetLineOfPage(page, TextFile);
            int endLn = GetLineOfPage(page + 1, TextFile);

            if (startLn == -1)
            {
                startLn = 0;
            }
            if (endLn == -1)
            {
                endLn = lines.Length - 1;
            }

            int i, j, k;
            string chk;
            foreach (string searchitem in LineItems)
            {
                for (i = startLn; i < endLn; i++)
                {
                    // IndexOf(...) == 0 requires TranCode at the very start of the line, not
                    // merely somewhere in it.
                    if (lines[i].IndexOf(TranCode) == 0)
                    {
                        j = 0;

                        // Stopping at Length - 1 keeps every window two characters long. Example:
                        // the item "1234" tests "12", "23" and "34", so a line containing "1234"
                        // gains 3.
                        for (k = 0; k < searchitem.Length - 1; k++)
                        {
                            chk = App.TPSSubstring(searchitem, k, 2);



                            if (lines[i].IndexOf(chk) > -1)
                            {
                                j = j + 1;
                            }
                        }

                        // Accumulates the score per line: the earlier total is read, added to, and
                        // written back under the same key.
                        if (foundList.ContainsKey(i))
                        {
                            int val = 0;
                            bool ok = foundList.TryGetValue(i, out val);
                            j = j + val;
                            foundList.Remove(i);
                            foundList.Add(i, j);
                        }
                        else
                            foundList.Add(i, j);
                    }
                }
            }

            // Keeps the highest-scoring line; if no candidate scores above zero, the page's start
            // line (or 0) is returned.
            int retlinenum = startLn;
            int mostmatches = 0;
            foreach (var item in foundList)
            {
                if (item.Value > mostmatches)
                {
                    mostmatches = item.Value;
                    retlinenum = item.Key;
                }
            }

            return retlinenum;

        }

        /// <summary>
        /// Builds the header text with the page padded to four digits, so page 7 is searched as
        /// "PAGE NO-0007" at the start of a line. The 'P' test skips most lines cheaply. Returns
        /// the first match or -1.
        /// </summary>
        public static int GetLineOfPage(int page, string TextFile)
        {
            string[] lines = TextFile.Split('\n');
            string pg_no;
            string searchstr;
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].Length > 0 && lines[i][0] == 'P')
                {
                    pg_no = String.Format("{0:0000}", page);
                    searchstr = "PAGE NO-" + pg_no;
                    if (lines[i].IndexOf(searchstr) == 0)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the one line on the page that contains every search item. Zero matches or
        /// several matches both fall back to the page's start line, so an ambiguous search never
        /// picks a line. An empty SearchItems makes every line match.
        /// </summary>
        public static int LineOfTextOnPage(int page, string TextFile, string[] SearchItems)
        {
            string[] lines = TextFile.Split('\n');
            int retlinenum = -1;
            int foundLines = 0;
            ArrayList ar = new ArrayList();
            int found = 0;
            int LineItemCount = SearchItems.Length;
            int startLn = GetLineOfPage(page, TextFile);
            int endLn = GetLineOfPage(page + 1, TextFile);

            if (startLn == -1)
            {
                startLn = 0;
            }
            if (endLn == -1)
            {
                endLn = lines.Length - 1;
            }
            int i;
            retlinenum = startLn;
            for (i = startLn; i < endLn; i++)
            {
                found = 0;
                foreach (string sItem in SearchItems)
                {
                    if (!lines[i].Contains(sItem))
                        break;
                    else
                        found++;
                }

                if (found == LineItemCount)
                {
                    ar.Add(i);
                    foundLines++;
                }
            }

            // Returning startLn for several matches makes ambiguity look the same as no match.
            if ((foundLines == 0) || (foundLines > 1))
            {
                return startLn;
            }
            return Convert.ToInt32(ar[0]);
        }




        /// <summary>
        /// Validates a yyyyMMdd string of exactly eight characters. The date must fall between 1
        /// Jan 1954 and 20 years from now; any text that cannot be parsed returns false.
        /// </summary>
        public static bool check_date(string cdate2)
        {
            if (cdate2.Length != 8)
            {
                return false;
            }

            DateTime valdate;
            bool verifiedretval = true;

            //Not before 1954 and not more than 20 years ahead
            try
            {
                // Rebuilds the text as MM/dd/yyyy, e.g. "20230415" becomes "04/15/2023".
                // DateTime.Parse reads it with the current culture, so a culture that puts the day
                // first will read it differently.
                valdate = DateTime.Parse(cdate2.Substring(4, 2) + "/" + cdate2.Substring(6, 2) + "/" + cdate2.Substring(0, 4));

                if (valdate < DateTime.Parse("1/1/1954"))
                    return false;
                if (valdate > DateTime.Now.AddYears(20))
                    return false;

                verifiedretval = true;
            }
            catch
            {
                verifiedretval = false;
            }

            return verifiedretval;
        }

        /// <summary>
        /// Writes the table as tab-separated text, one line per row, to PathFile, overwriting any
        /// existing file. Column names listed in SuppressFields are left out; the special entry
        /// "HEADER", in any case, drops the header line instead. It returns true, and I/O errors
        /// propagate to the caller.
        /// </summary>
        public static bool DumpTableToFile(DataTable dt, string PathFile, string[] SuppressFields, bool ShowHeader)
        {
            int nfields = 0;

            //Get list of fields
            string[] FieldNames = new string[dt.Columns.Count];
            for (int i = 0; i < FieldNames.Length; i++)
            {
                FieldNames[i] = dt.Columns[i].ColumnName;
            }

            // List of fileds to print
            string[] Fields = new string[dt.Columns.Count];

            bool issup = false;

            //Process field list, adding fields if SuppressFileds does not contain field or suppressing Header
            for (int i = 0; i < FieldNames.Length; i++)
            {
                string f = dt.Columns[i].ColumnName;
                issup = false;
                foreach (string sfld in SuppressFields)
                {
                    string sup = @sfld;
                    // This check runs only inside the per-column loop, so for a table with no
                    // columns the header flag is never changed.
                    if (sup.ToUpper() == "HEADER")
                        ShowHeader = false;
                    if (sfld == f)
                    {
                        issup = true;
                        break;
                    }
                }

                if (!issup)
                {
                    Fields[nfields++] = f;
                }
            }
            // Shrinks the array to the columns actually kept, so the header and the row loops see
            // only printable fields.
            Array.Resize(ref Fields, nfields);

            StringBuilder stb = new StringBuilder();

            if (ShowHeader)
            {
                for (int n = 0; n < Fields.Length; n++)
                {
                    if (n != 0)
                        stb.Append("\t");
                    stb.Append(Fields[n].ToString());
                }
                stb.Append("\n");
            }

            Type t;
            for (int a = 0; a < dt.Rows.Count; a++)
            {
                for (int i = 0; i < Fields.Length; i++)
                {
                    if (i != 0)
                        stb.Append("\t");

                    // The format is chosen by the runtime type of each value: strings are quoted,
                    // booleans become T or F, and DBNull falls through to the default branch,
                    // which writes nothing.
                    t = dt.Rows[a][Fields[i]].GetType();
                    if (t.Name == "String")
                    {
                        stb.Append("\"");
                        stb.Append(dt.Rows[a][Fields[i]]);
                        stb.Append("\"");
                    }
                    else if (t.Name == "DateTime")
                    {
                        // DateTime.MinValue, the "no date" value from ConvertToDateTime, is
                        // written as "/  /"; other dates use the current culture's default text.
                        if (Convert.ToDateTime(dt.Rows[a][Fields[i]]) == DateTime.MinValue)
                        {
                            stb.Append("/  /");
                        }
                        else
                            stb.Append(dt.Rows[a][Fields[i]]);
                    }
                    else if (t.Name == "Boolean")
                    {
                        if (Convert.ToBoolean(dt.Rows[a][Fields[i]]))
                        {
                            stb.Append("T");
                        }
                        else
                        {
                            stb.Append("F");
                        }
                    }
                    else
                        stb.Append(dt.Rows[a][Fields[i]]);
                }
                stb.Append("\n");
            }
            // File.WriteAllText writes UTF-8 text and replaces the whole file on each call.
            File.WriteAllText(PathFile, stb.ToString());

            return true;
        }

        /// <summary>
        /// Converts report amount text with an optional trailing minus and thousands commas.
        /// Example: "1,234.50-" becomes "1234.50", which is parsed and negated to -1234.5. Empty or
        /// unparseable text gives 0.
        /// </summary>
        public static double ConvertTrCharToTrVal(object trchar)
        {
            int mult = 1;
            string tmp = trchar.ToString();

            try
            {
                if (tmp == "") return 0;
                if (tmp[tmp.Length - 1] == '-')
                {
                    mult = -1;
                    tmp = tmp.Replace("-", "");
                }
                tmp = tmp.Replace(",", "");

                return Convert.ToDouble(tmp) * mult;
            }
            catch
            {
                return 0;
            }
        }


        /// <summary>
        /// Joins each row's values with single spaces and ends every row with CRLF. A null table
        /// gives "", and DBNull cells become empty text.
        /// </summary>
        public static string GetOutputFileString(DataTable dt)
        {
            StringBuilder AA = new StringBuilder();
            if (dt == null)
            {
                AA.Append("");
            }
            else
            {
                foreach (DataRow dr in dt.Rows)
                {
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        if (i != 0)
                            AA.Append(" "); // Delimiter
                        AA.Append(dr[i].ToString());
                    }
                    AA.Append("\r\n");
                }
            }

            return AA.ToString();
        }

        //// Dump Algorithms

        /// <summary>
        /// Returns the original object in double quotes, intended for incoming strings
        /// </summary>
        /// <param name="o">object</param>
        /// <returns>string</returns>
        public static string DQ(object o)
        {
            string tmp = "";
            // A null argument makes ToString throw inside the try, so it yields the two-character
            // string "" instead of failing. The text itself is passed through unchanged between
            // the quotes.
            try
            {
                tmp = o.ToString();
            }
            catch
            {
                return @"""""";
            }

            return @"""" + tmp + @"""";
        }

        /// <summary>
        /// Returns "T" or "F" with double quotes around it, object should be bool
        /// </summary>
        /// <param name="o">object</param>
        /// <returns></returns>
        public static string TF(object o)
        {
            // Convert.ToBoolean maps null to false, nonzero numbers to true, and accepts
            // "True"/"False" text, so the result is "T" or "F" in quotes. Anything it rejects,
            // such as DBNull or other strings, gives "" in quotes.
            bool tmp = false;
            string retval = "";

            try
            {
                tmp = Convert.ToBoolean(o);
                if (tmp)
                    retval = "T";
                else
                    retval = "F";
            }
            catch
            {
                return @"""""";
            }

            return DQ(retval);
        }

        /// <summary>
        /// Will return the date portion of the string or 0.
        /// </summary>
        /// <param name="o">the object from the DataRow, should be DateTime Object.</param>
        /// <returns>string, returns the date yyyyMMdd if a date and 0 otherwise.</returns>
        public static string DT1(object o)
        {
            // Unlike DQ and TF, the result is not quoted. Example: a date of 15 April 2023 gives
            // "20230415"; null converts to MinValue and gives "0", as does any value that cannot
            // be converted.
            DateTime tmp = DateTime.MinValue;
            string retval = "";

            try
            {
                tmp = Convert.ToDateTime(o);
                if (tmp == DateTime.MinValue)
                    retval = @"0";
                else
                    retval = String.Format("{0:yyyyMMdd}", tmp);
            }
            catch
            {
                return "0";
            }

            return retval;
        }

        /// <summary>
        /// Populates DataTable with radom data.
        /// </summary>
        /// <param name="dt">A DataTable whose existing rows are filled.</param>
        public static void CreateTestDataTable(DataTable dt)
        {
            // Overwrites every cell of rows that already exist; it adds no rows. Seeded from the
            // clock, so runs differ. Columns of types not listed keep their values.
            System.Random rand = new Random();

            foreach (DataRow row in dt.Rows)
            {
                foreach (DataColumn col in dt.Columns)
                {
                    Type colType = col.DataType;

                    // Any conversion that throws, such as Int16 values above 32767, is swallowed,
                    // so that cell keeps its previous value.
                    try
                    {
                        if (colType == typeof(bool))
                        {
                            bool val = (rand.Next(0, 1) == 1);
                            row[col] = val;
                        }
                        if (colType == typeof(byte))
                        {
                            byte val = Convert.ToByte(rand.Next(0, 255));
                            row[col] = val;
                        }
                        if (colType == typeof(char))
                        {
                            char val = Convert.ToChar(rand.Next(0, 65535));
                            row[col] = val;
                        }
                        if (colType == typeof(DateTime))
                        {
                            DateTime val = DateTime.Now;
                            row[col] = val;
                        }
                        if (colType == typeof(Decimal))
                        {
                            Decimal val = Convert.ToDecimal(rand.NextDouble());
                            row[col] = val;
                        }
                        if (colType == typeof(double))
                        {
                            double val = rand.NextDouble();
                            row[col] = val;
                        }
                        if (colType == typeof(Int32))
                        {
                            Int32 val = rand.Next();
                            row[col] = val;
                        }
                        if (colType == typeof(Int64))
                        {
                            Int64 val = rand.Next();
                            row[col] = val;
                        }
                        if (colType == typeof(Int16))
                        {
                            Int16 val = Convert.ToInt16(rand.Next(0, 65535));
                            row[col] = val;
                        }
                        if (colType == typeof(string))
                        {
                            string val = randomString(10);
                            row[col] = val;
                        }
                    }
                    catch(Exception ee)
                    {
                    }
                }
            }
        }

        #region Private Methods
        /// <summary>
        /// Returns a random string of length len.
        /// </summary>
        /// <param name="len">length</param>
        /// <returns>Random string of length len.</returns>
        public static string randomString(int len)
        {
            // A GUID without dashes gives 32 lowercase hex characters. Longer requests repeat that
            // text by doubling it until it is long enough, then cut it to len; len 0 gives "".
            string tmpStr;
            tmpStr = System.Guid.NewGuid().ToString().ToLower();
            tmpStr = tmpStr.Replace("-", "");

            while (tmpStr.Length < len)
            {
                tmpStr = tmpStr + tmpStr;
            }

            tmpStr = tmpStr.Substring(0, len);

            return tmpStr;
        }
        /// <summary>
        /// Utility function to add item to the end of an char array.
        /// </summary>
        /// <param name="ce">char[]</param>
        /// <param name="p">char</param>
        /// <returns>char[] expanded by one char.</returns>
        internal static char[] AddToCharArray(char[] ce, char p)
        {
            // Copies into a new array one slot longer and puts p in the last slot. Example:
            // ['a','b'] plus 'c' gives ['a','b','c']. The input array is left unchanged, and each
            // call copies everything.
            char[] n = new char[ce.Length + 1];
            int i = 0;
            for (i = 0; i < ce.Length; i++)
            {
                n[i] = ce[i];
            }
            n[i] = p;

            return n;
        }
        #endregion
        /// <summary>
        /// The values stored in tbltemp1.ErrField; GetErrorLineAndDesc switches on them, so the
        /// strings must match the column contents exactly.
        /// </summary>
        public static class ErrorField
        {
            public const string hotdt = "hotdt";
            public const string accintdt = "accintdt";
            public const string csed = "csed";
            public const string accpendt = "accpendt";
            public const string rsed = "rsed";
            public const string ased = "ased";
            public const string modper = "modper";
        }

        #endregion
    }
}
