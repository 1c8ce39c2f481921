/*
 * Static helpers for the InterestNet application. They compute a module's due date, parse and pad
 * strings and release numbers, mask tax IDs and names, and load data sets through vfadapterTS from
 * zip containers. They also open, check, extract and add files in ZipForge archives, retrying the
 * open. Dates move between these methods as yyyyMMdd integers, converted by IntDateToDateTime and
 * DateTimeToIntDate. Each zip helper opens its archive with an exclusive lock and retries once a
 * second, up to 20 times; OpenZipForFile leaves the archive open when the file is found, while the
 * others close it on their normal path. Failures are written to log files by TraceWrite or
 * LogZipForgeEx, and loaders report them as negative return codes.
 */
#region Group: Namespaces

using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text.RegularExpressions;
using TypedDataSets;
using DataVdb;
using fenriLio;
using dmiZip;
using ComponentAce.Compression.ZipForge;
using ComponentAce.Compression.Archiver;
#endregion
namespace InterestNet
{
    /// <summary>
    /// Holds only static members, so it is stateless apart from oSysVars and BCPWtoUse, which are
    /// process-wide and shared by every caller.
    /// </summary>
    public static class DataUtil
    {
        /// <summary>
        /// Returns the module's due date as a yyyyMMdd integer, or 0 when modno has no Module row.
        /// It tries five sources in order and stops at the first that gives a nonzero value: an
        /// 8-digit override value, fixed rules for jurisdiction 1, the due month and day in the tax
        /// type table, the module's transcript rows, and finally today's date.
        /// </summary>
        public static int GetModuleRDD(IntNetCtrls _IC, int modno)
        {
            InterestNetSingleton.IntNetAppObj interestNetAppObj = InterestNetSingleton.IntNetAppObj.Instance;
            int rdd = 0;
            // A null row skips every step below, so an unknown modno returns 0 and never falls
            // back to today's date.
            dsModule.ModuleRow moduleRow = _IC.DMIModule.Module.FindByModNo(modno);
            if (moduleRow != null)
            {
                if (_IC.DMIProc != null)
                {
                    // Only override rows with the two listed ValCD codes count, and only the first
                    // row Select returns is read.
                    DataRow[] valOverride = ((DataTable)(_IC.DMIProc.ModVal)).Select("ModNo=" + moduleRow.ModNo.ToString() + " and ValCD in (6024,4036)");
                    if (valOverride.Count() > 0)
                    {
                        string val = valOverride[0]["sValue"].ToString();
                        // IsNumeric allows a leading '-' and the length check counts it, so only a
                        // plain 8-character digit string is used. It is not checked as a real
                        // calendar date before becoming the result.
                        if (DataUtil.IsNumeric(val) && val.Length == 8)
                        {
                            rdd = Convert.ToInt32(val);
                        }
                    }
                }

                // The fixed rules apply only when no override was found and only when JurCD is 1.
                // Tax types other than 2, 6 and 8 fall through to the table lookup below.
                if (rdd == 0)
                {
                    if (moduleRow.JurCD == 1)
                    {
                        // taxDate is always the 1st of the tax month, so taxDate.Day is 1 in every
                        // cutoff comparison below.
                        DateTime taxDate = new DateTime(moduleRow.TaxYear, moduleRow.TaxMonth, 1);
                        if (moduleRow.TaxType == 2)
                        {
                            if (taxDate.Month == 6)
                            {
                                // AddMonths(-12) on the left side means the 4-month rule applies
                                // only when the tax month is at least a year after the fixed
                                // cutoff. For example, if the tax month falls exactly 12 months
                                // after the cutoff month, the comparison is equal, and the due
                                // date is the 15th of the month four months later.
                                if (taxDate.AddMonths(-12) >= new DateTime(2025, 06, taxDate.Day))
                                {
                                    rdd = DataUtil.DateTimeToIntDate(new DateTime(moduleRow.TaxYear, moduleRow.TaxMonth, 15).AddMonths(4));
                                }
                                else
                                {
                                    rdd = DataUtil.DateTimeToIntDate(new DateTime(moduleRow.TaxYear, moduleRow.TaxMonth, 15).AddMonths(3));
                                }
                            }
                            else
                            {
                                // Tax type 2 periods that do not end in month 6 use a different,
                                // earlier cutoff. The offset is still 4 months after it and 3
                                // months before it.
                                if (taxDate.AddMonths(-12) >= new DateTime(2015, 12, taxDate.Day))
                                {
                                    rdd = DataUtil.DateTimeToIntDate(new DateTime(moduleRow.TaxYear, moduleRow.TaxMonth, 15).AddMonths(4));
                                }
                                else
                                {
                                    rdd = DataUtil.DateTimeToIntDate(new DateTime(moduleRow.TaxYear, moduleRow.TaxMonth, 15).AddMonths(3));
                                }
                            }
                        }
                        else if (moduleRow.TaxType == 6 || moduleRow.TaxType == 8)
                        {
                            // Tax types 6 and 8 get a date only from the cutoff onward, and then
                            // always the 15th three months after the tax month. Earlier periods
                            // leave rdd at 0 and fall to the table lookup.
                            if (taxDate.AddMonths(-12) >= new DateTime(2015, 12, taxDate.Day))
                            {
                                rdd = DataUtil.DateTimeToIntDate(new DateTime(moduleRow.TaxYear, moduleRow.TaxMonth, 15).AddMonths(3));
                            }
                        }
                    }
                }

                if (rdd == 0)
                {
                    // DueDay and DueMonth come from the static tax type row for this module's
                    // TaxType. A DueMonth of 0 or less means the table gives no due date.
                    int dueDay = interestNetAppObj.StaticINData.TaxType.FindByTaxType(moduleRow.TaxType).DueDay;
                    int dueMonth = interestNetAppObj.StaticINData.TaxType.FindByTaxType(moduleRow.TaxType).DueMonth;
                    if (dueMonth > 0)
                    {
                        DateTime monthDate = new DateTime(moduleRow.TaxYear, moduleRow.TaxMonth, 1);
                        // A due day of 15 gives the 15th of the month DueMonth months after the
                        // tax month. For example, tax month 12 with DueMonth 3 gives the 15th of
                        // March of the next year.
                        if (dueDay == 15)
                        {
                            DateTime dueDate = monthDate.AddMonths(dueMonth);
                            DateTime dt = new DateTime(dueDate.Year, dueDate.Month, dueDay);
                            rdd = DataUtil.DateTimeToIntDate(dt);
                        }
                        else
                        {
                            // Any other due day means the last day of the month that is DueMonth
                            // months after the tax month. Adding DueMonth+1 months to the 1st and
                            // stepping back one day lands on that last day, so tax month 12 with
                            // DueMonth 3 gives the 31st of March.
                            DateTime dt = monthDate.AddMonths(dueMonth + 1).AddDays(-1);
                            rdd = DataUtil.DateTimeToIntDate(dt);
                        }
                    }
                }
                if (rdd == 0)
                {
                    // Only transcript rows with TranCD 150 or 5000 for this module are considered.
                    DataRow[] transRecs = ((DataTable)(_IC.DMIModule.Transcript)).Select("ModNo = " + moduleRow.ModNo + " and TranCD in (150,5000)");
                    for (int i = 0; i < transRecs.Length; i++)
                    {
                        dsModule.TranscriptRow tnr = (dsModule.TranscriptRow)transRecs[i];
                        // Both branches break, so only the first matching row is used: its AdjDT
                        // when nonzero, otherwise its TxnDT.
                        if (tnr.AdjDT == 0)
                        {
                            rdd = tnr.TxnDT;
                            break;
                        }
                        rdd = tnr.AdjDT;
                        break;
                    }
                }
                if (rdd == 0)
                {
                    // When every other source gives 0, today's date is used in the same yyyyMMdd
                    // form as DateTimeToIntDate.
                    DateTime chkDT = DateTime.Now;
                    rdd = (chkDT.Year * 10000) + (chkDT.Month * 100) + chkDT.Day;
                }
            }
            return rdd;
        }

        /// <summary>
        /// Selects which part of a table name ParseIntTableName returns.
        /// </summary>
        public enum parseIntTableCode
        {
            JurCode = 1,
            CopyNo = 2
        }

        //use this for crlf delim data
        public static string[] ParseCSVstring(string CSVString)
        {
            // Splits one comma-delimited line into fields. Commas between double quotes stay in
            // the field, and every double quote is dropped from the output. For example, a,"b,c",d
            // gives three fields: a, b,c and d. A doubled quote simply toggles the quoted state
            // twice, so "x""y" becomes xy.
            List<string> fieldBuilder = new List<string>();
            Char Delimiter = ',';
            Char QualifierChar = '\"';

            StringBuilder sb = new StringBuilder();
            // Each quote character flips this flag, so quotes in the middle of a field also switch
            // quoting on or off.
            bool InQualifierChars = false;

            foreach (char aChar in CSVString)
            {
                if (aChar == Delimiter)
                {
                    if (!InQualifierChars)
                    {
                        fieldBuilder.Add(sb.ToString());
                        sb.Clear(); //Start New Field
                        continue;
                    }
                }
                else if (aChar == QualifierChar) //we are inside large field
                {
                    if (!InQualifierChars)
                    {
                        InQualifierChars = true;
                    }
                    else
                    {
                        InQualifierChars = false;
                    }
                }

                // Quote characters are never copied, and a delimiter reaches this line only when
                // it is inside quotes, so it is kept as text.
                if (aChar != QualifierChar)
                    sb.Append(aChar);
            }

            // A trailing empty field is kept: "a," gives two fields. An empty input gives an
            // empty array.
            if (sb.Length > 0 || fieldBuilder.Count > 0)
                fieldBuilder.Add(sb.ToString());

            //load the string array
            string[] returnString = new string[fieldBuilder.Count];
            // i stops advancing at the last index, so the items are copied in their original order
            // and the final item goes into the final slot.
            int i = 0;
            foreach (string item in fieldBuilder)
            {
                returnString[i] = item;
                if (i < fieldBuilder.Count - 1)
                    i++;
            }

            return returnString;
        }

        /// <summary>
        /// Maps any tax type missing from the static TaxType table to 99 and returns known types
        /// unchanged. Callers use 99 as the catch-all type.
        /// </summary>
        public static int CheckTaxType(int testtype)
        {
            if (InterestNetSingleton.IntNetAppObj.Instance.StaticINData.TaxType.FindByTaxType(testtype) == null)
                return 99;
            else
                return testtype;
        }

        /// <summary>
        /// Returns the static transaction code row for TranCode. For an unknown code it returns a
        /// new, detached row with zeroed and empty fields, so callers can read fields without a
        /// null check.
        /// </summary>
        public static TypedDataSets.StaticINData.TranCodeRow TranCodeFiter(int TranCode)
        {
            if (InterestNetSingleton.IntNetAppObj.Instance.StaticINData.TranCode.FindByTranCD(TranCode) != null)
                return InterestNetSingleton.IntNetAppObj.Instance.StaticINData.TranCode.FindByTranCD(TranCode);
            else
            {
                // NewTranCodeRow creates the row but does not add it to the table, so the lookup
                // table is not changed.
                StaticINData.TranCodeRow EmTC = InterestNetSingleton.IntNetAppObj.Instance.StaticINData.TranCode.NewTranCodeRow();
                EmTC.TranCD = 0;
                EmTC.sDesc = "";
                EmTC.cMemo = "";
                EmTC.DBCR = 0;
                EmTC.EffDate = 0;
                EmTC.GATTWD = 0;
                EmTC.Interest = 0;
                EmTC.SuspCD = 0;
                EmTC.TranType = 0;
                EmTC.UsedFor = "";
                return EmTC;
            }
        }

        /// <summary>
        /// Turns a dotted release "a.b.c" into "a.b" followed by c padded to three digits. For
        /// example, 7.9.3 becomes 7.9003. Parts after the third are ignored, and fewer than three
        /// parts return the literal "error".
        /// </summary>
        public static string FIN48ReleasePatch(string nRelease)
        {
            string[] verPatch = nRelease.Split('.');
            if (verPatch.Count() < 3)
            {
                return "error";
            }

            StringBuilder finalRelease = new StringBuilder();
            finalRelease.Append(verPatch[0] + "." + verPatch[1]);
            finalRelease.Append(verPatch[2].PadLeft(3, '0'));
            return finalRelease.ToString();
        }

        /// <summary>
        /// Reverses FIN48ReleasePatch. For example, 7.9003 becomes 7.9.3: the last three characters
        /// are read as the patch number, so leading zeros drop. Input that already has three or
        /// more dot-separated parts is returned unchanged.
        /// </summary>
        public static string FIN48ConvertRelease(string nRelease)
        {
            //It's possible that we already converted this
            string[] verPatch = nRelease.Split('.');
            if (verPatch.Count() > 2) return nRelease;

            if (nRelease.Length > 3)
            {
                string sPatch = nRelease.Substring(nRelease.Length - 3);
                string sRelease = nRelease.Substring(0, nRelease.Length - 3);
                // This branch handles a four-character value such as 7.90. Here the release is "7"
                // and the patch is ".90". Each digit of the patch is joined with dots, giving 9.0,
                // so the result is 7.9.0.
                if (sRelease.Length == 1 && sPatch[0] == '.')
                {
                    //but sometimes we have 7.9.003, meaning the current automatic process returns it as 7.9.0.3
                    StringBuilder retSpot = new StringBuilder();
                    for (int i = 0; i < sPatch.Length; i++)
                    {
                        if (char.IsNumber(sPatch[i]))
                        {
                            retSpot.Append(sPatch[i]);
                            retSpot.Append('.');
                        }
                    }
                    // Each digit was followed by a dot, so the last character is removed before
                    // joining.
                    sPatch = retSpot.ToString().Substring(0, retSpot.ToString().Length - 1);//skip last trailing dot

                    return sRelease + "." + sPatch;
                }
                else
                    return sRelease + "." + Convert.ToInt32(sPatch).ToString();
            }
            else if (nRelease.Length == 1)
                return nRelease + ".0.0";
            else if (nRelease[1] == '.' && char.IsNumber(nRelease[2]))
                return nRelease + ".0";
            else //this should never happen, but just in case
                return "7.0.0";
        }

        /// <summary>
        /// Validates a spreadsheet date cell against the fixed lower and upper bounds, both
        /// inclusive. It returns "Ok", a message naming the bound that was crossed, or "Blank" for
        /// null or for any value that is not a DateTime.
        /// </summary>
        public static string CheckSpeadDateRange(object dateCell)
        {
            if (dateCell != null && dateCell is DateTime)
            {
                if (Between<DateTime>((DateTime)dateCell, new DateTime(1954, 1, 1), new DateTime(2099, 12, 31)))
                    return "Ok";
                else if ((DateTime)dateCell < new DateTime(1954, 1, 1))
                    return "Date cannot be before 01/01/1954";
                else if ((DateTime)dateCell > new DateTime(2099, 12, 31))
                    return "Date cannot be after 12/31/2099";
                else
                    return "Blank";
            }
            else
                return "Blank";
        }

        /// <summary>
        /// Keeps a previous date only when it is a DateTime within the fixed bounds. Anything else,
        /// including null, becomes null.
        /// </summary>
        public static object CheckSpreadpreDate(object preDate)
        {
            if (preDate is DateTime
                && Between<DateTime>((DateTime)preDate, new DateTime(1954, 1, 1), new DateTime(2099, 12, 31)))
                return preDate;
            else
                return null;

        }

        /// <summary>
        /// Chooses the value to show for a date cell. A null cell gives null. An in-range DateTime
        /// is used as is. Any other value, such as an out-of-range date or a non-date, falls back
        /// to preDate.
        /// </summary>
        public static object LoadPreDate(object dateCell, object preDate)
        {
            if (dateCell == null)
                return null;
            else if (dateCell is DateTime
                && Between<DateTime>((DateTime)dateCell, new DateTime(1954, 1, 1), new DateTime(2099, 12, 31)))
                return dateCell;
            else
                return preDate;

        }

        /// <summary>
        /// Process-wide reference shared by all callers. It holds whatever was last passed to
        /// SetSysVars.
        /// </summary>
        public static IntNetCtrls oSysVars;

        public static string BCPWtoUse;

        /// <summary>
        /// Stores the caller's instance in oSysVars. The ref only passes the reference; the
        /// caller's variable is not reassigned.
        /// </summary>
        public static void SetSysVars(ref IntNetCtrls sSysVars)
        {
            oSysVars = sSysVars;
        }

        /// <summary>
        /// Extension method: x.InList(1, 3, 5) is true when x equals any listed value, using
        /// default equality for T. An empty list gives false.
        /// </summary>
        public static bool InList<T>(this T item, params T[] list)
        {
            return list.Contains<T>(item);
        }

        /// <summary>
        /// Checks only that every character is a digit, '.', '-' or '+'. It does not check format,
        /// so "1-2.." passes, and an empty string returns true. char.IsNumber also accepts
        /// non-ASCII numeric characters.
        /// </summary>
        public static bool ContainIntOrDouble(string str)
        {
            bool isInt = true;
            for (int i = 0; i < str.Length; i++)
            {
                if (!char.IsNumber(str[i]) && str[i] != '.' &&
                    str[i] != '-' && str[i] != '+')
                {
                    isInt = false;
                    break;
                }
            }
            return isInt;
        }

        //This is for the parsing of tax Ids, phone nums, etc
        public static string StringParse(string input, string mask)
        {
            // The result is always mask.Length characters long. Slots not reached by the input
            // stay as '\0' characters in the returned string.
            char[] cArr = new char[mask.Length];

            int j = 0;
            for (int i = 0; i < input.Length; i++)
            {

                // Any digit in the mask marks a slot for an input character. Any other mask
                // character is a literal that is written out, and the current input character then
                // goes into the following slot. For example, input 123456789 with mask 000-00-0000
                // gives 123-45-6789. The mask must have a slot for every input character, because
                // mask[j] is read without a bound check.
                if (char.IsNumber(mask[j]))
                {
                    cArr[j] = input[i];
                }
                else
                {
                    if (j < cArr.Length)
                        cArr[j] = mask[j];
                    j++;
                    if (j < cArr.Length)
                        cArr[j] = input[i];
                }

                j++;
            }

            StringBuilder sBuild = new StringBuilder();
            foreach (char item in cArr)
            {
                sBuild.Append(item);
            }

            return sBuild.ToString();
        }

        /// <summary>
        /// Reads a table name laid out as one leading character, "INT" at positions 1 to 3, a
        /// three-digit jurisdiction code at positions 4 to 6, one more character, and the copy
        /// number from position 8 to the end. For example, a name whose positions 4 to 6 read 001
        /// and whose tail reads 1234 gives JurCode 1 or CopyNo 1234.
        /// </summary>
        public static int ParseIntTableName(string tableName, parseIntTableCode tc)
        {
            if (tableName.Substring(1, 3) != "INT")
                return -1;
            int CopyNo = Convert.ToInt32(tableName.Substring(8, tableName.Length - 8));
            int JurCode = Convert.ToInt32(tableName.Substring(4, 3));

            // A copy number outside 1001 to 99999999 makes the whole name invalid, even when the
            // jurisdiction code is the part requested.
            if (CopyNo < 1001 || CopyNo > 99999999)
                return -1;

            if (tc == parseIntTableCode.JurCode)
                return JurCode;
            else if (tc == parseIntTableCode.CopyNo)
                return CopyNo;

            // Reached only when tc is neither enum member.
            return (0);
        }

        /// <summary>
        /// Appends a formatted block with the exception's details to a shared error log and also
        /// writes the message to Trace. It returns "Ok", or the text of whatever exception stopped
        /// the logging.
        /// </summary>
        public static string TraceWrite(Exception exc)
        {
            try
            {
                StringBuilder stacktrace = new StringBuilder();
                stacktrace.Append("********************************************************************************************" + Environment.NewLine);
                stacktrace.Append("Application: " + Application.ProductName + " " + Application.ProductVersion + Environment.NewLine);
                stacktrace.Append("System Info: " + vdbDataLayer.SystemLevel + Environment.NewLine);
                stacktrace.Append("Date: " + DateTime.Now + Environment.NewLine);
                stacktrace.Append("Error Data: " + exc.Data + Environment.NewLine);
                stacktrace.Append("Error Message: " + exc.Message + Environment.NewLine);
                stacktrace.Append("Error InnerEx: " + exc.InnerException + Environment.NewLine);
                stacktrace.Append("Error StackTrace: " + exc.StackTrace + Environment.NewLine);
                stacktrace.Append("Error TargetSite: " + exc.TargetSite + Environment.NewLine);
                stacktrace.Append("Error Source: " + exc.Source + Environment.NewLine);
                stacktrace.Append("********************************************************************************************" + Environment.NewLine + Environment.NewLine);
                // The log sits in a fixed subfolder of the common application data folder.
                // AppendAllText creates the file if missing, but throws if the folder does not
                // exist; the catch below turns that into the return value.
                File.AppendAllText(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\MimeLix\\CommonLocalData\\DMIError.log", stacktrace.ToString());
                Trace.Write(exc.Message + "..." + exc.StackTrace);
            }
            catch (Exception e)
            {
                return e.ToString();
            }
            return "Ok";

        }


        /// <summary>
        /// Extension method with both ends inclusive. Every date range check in this class relies
        /// on that.
        /// </summary>
        public static bool Between<T>(this T item, T low, T high) where T : IComparable
        {
            return item.CompareTo(low) >= 0 && item.CompareTo(high) <= 0;
        }

        /// <summary>
        /// A month as two digits, for building yyyyMMdd dates: 3 gives "03", 11 gives "11".
        /// </summary>
        public static string MonthDigit(int month)
        {
            return month.ToString().PadLeft(2, '0');
        }

        /// <summary>
        /// Parses a yyyyMMdd integer. Anything that is not a positive 8-digit number gives
        /// DateTime.MinValue. So does an impossible date such as month 13, because the DateTime
        /// constructor throws and the catch handles it.
        /// </summary>
        public static DateTime IntDateToDateTime(int intDate)
        {
            DateTime returnedDate;
            if (intDate > 0 && intDate.ToString().Length == 8)
            {
                try
                {
                    returnedDate = new DateTime(Convert.ToInt32(intDate.ToString().Substring(0, 4)), Convert.ToInt32(intDate.ToString().Substring(4, 2)), Convert.ToInt32(intDate.ToString().Substring(6, 2)));
                }
                catch
                {
                    returnedDate = DateTime.MinValue;
                }
            }
            else
                return DateTime.MinValue;
            return returnedDate;
        }

        /// <summary>
        /// Inverse of IntDateToDateTime: year Y, month 3, day 5 gives Y*10000 + 305.
        /// DateTime.MinValue maps to 0, so the two conversions round-trip 0 and MinValue.
        /// </summary>
        public static int DateTimeToIntDate(DateTime date)
        {
            try
            {
                if (date == DateTime.MinValue)
                    return 0;
                return (((date.Year) * 10000) + (date.Month * 100) + (date.Day));
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Bounded Substring in Basic style. A Length greater than the string's own length returns
        /// the whole string. A zero or negative Length, or a range running past the end, returns
        /// "". For example, "abcdef" from 2 for 3 gives "cde", while from 4 for 3 gives "".
        /// </summary>
        public static string Mid(string InString, int Start, int Length)
        {
            int InStringLen = InString.Length;
            string RetVal = InString;

            // This check runs before the range check, so a Length longer than the string wins even
            // when Start is not 0.
            if (Length > InStringLen)
                return RetVal;

            if (Length == 0)
            {
                return "";
            }
            if (Length < 0)
            {
                return "";
            }
            if (Start + Length > InStringLen)
            {
                return "";
            }
            RetVal = RetVal.Substring(Start, Length);
            return RetVal;
        }

        /// <summary>
        /// Last Length characters. A Length below 1 gives "", and a Length longer than the string
        /// gives the whole string.
        /// </summary>
        public static string Right(string InString, int Length)
        {
            int InStringLen = InString.Length;
            string RetVal = InString;

            if (Length < 1)
            {
                return "";
            }
            if (Length > InStringLen)
            {
                return RetVal;
            }
            return RetVal.Substring(InStringLen - Length, Length);
        }

        /// <summary>
        /// First Length characters, with the same edge rules as Right.
        /// </summary>
        public static string Left(string InString, int Length)
        {
            int InStringLen = InString.Length;
            string RetVal = InString;

            if (Length < 1)
            {
                return "";
            }
            if (Length > InStringLen)
            {
                return RetVal;
            }
            return RetVal.Substring(0, Length);
        }

        /// <summary>
        /// Same rules as Mid.
        /// </summary>
        public static string Substring(string InString, int Start, int Length)
        {
            int InStringLen = InString.Length;
            string RetVal = InString;

            if (Length > InStringLen)
                return RetVal;

            if (Length == 0)
            {
                return "";
            }
            if (Length < 0)
            {
                return "";
            }
            if (Start + Length > InStringLen)
            {
                return "";
            }
            RetVal = RetVal.Substring(Start, Length);
            return RetVal;

        }

        public static string Substring(string InString, int Start)
        {
            string workSt = "";
            // Takes the tail from Start. A Start past the end makes the length negative, so the
            // result is "". A Start of 0 gives the whole string.
            workSt = Substring(InString, Start, InString.Length - Start);
            return workSt;
        }

        /// <summary>
        /// Converts the object with ToString and parses the text, so a null argument throws here
        /// before the parse guard.
        /// </summary>
        public static int VALInt(object s) { return VALInt(s.ToString()); }

        /// <summary>
        /// Parses a trimmed base-10 integer. Text that fails to parse or does not fit an int
        /// returns 0, which cannot be told apart from a real 0.
        /// </summary>
        public static int VALInt(string s)
        {
            int v = 0;
            try
            {
                v = Convert.ToInt32(s.Trim(), 10);
            }
            catch { }

            return v;
        }

        public static DateTime GetDateFromString(string indate)
        {
            try
            {
                // The invariant culture makes parsing independent of the machine's regional
                // settings. A null or unparsable string gives DateTime.MinValue.
                return DateTime.Parse(indate, CultureInfo.InvariantCulture);
            }
            catch
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Masks a tax ID only when taxpayer masking is on and the string is not empty. When
        /// feature 102 or 104 is present the last four characters stay visible; otherwise every
        /// digit is starred.
        /// </summary>
        public static string MaskTin(string tin)
        {
            if (InterestNetSingleton.IntNetAppObj.Instance.MaskTaxPayerInfo && tin.Length > 0)
            {
                bool fullTin = InterestNetSingleton.IntNetAppObj.Instance.Features.Contains(102) || InterestNetSingleton.IntNetAppObj.Instance.Features.Contains(104);

                string SSNpattern = @"^\d{3}-\d{2}-\d{4}$";
                string FEINpattern = @"\d{2}-\d{7}";
                Match ssnMatch = Regex.Match(tin, SSNpattern);
                Match feinMatch = Regex.Match(tin, FEINpattern);
                // An exact nnn-nn-nnnn value keeps its dashes, so it becomes ***-**-6789, or
                // ***-**-**** without the feature.
                if (ssnMatch.Success)
                    return "***-**-" + (fullTin ? tin.Substring(7) : "****");
                else if (feinMatch.Success)
                    return "**-***" + (fullTin ? tin.Substring(6) : "****");
                else
                {
                    // Any other form is starred over its full length, or over all but the last
                    // four characters when the feature is present.
                    var numRemain = fullTin ? tin.Length - 4 : tin.Length;
                    return "".PadRight(numRemain, '*') + tin.Substring(numRemain);
                }
            }
            else
                return tin;
        }

        /// <summary>
        /// Classifies a tax ID. It returns 2 for an SSN of the form nnn-nn-nnnn, with or without a
        /// trailing V or W in either case. It returns 1 for an exactly 10-character nn-nnnnnnn
        /// value, and -1 for anything else, including "".
        /// </summary>
        public static int TestTaxID(string taxID)
        {
            string SSNpattern = @"^\d{3}-\d{2}-\d{4}$";
            string SSNpatternv = @"^\d{3}-\d{2}-\d{4}V$";
            string SSNpatternw = @"^\d{3}-\d{2}-\d{4}W$";
            string FEINpattern = @"\d{2}-\d{7}";
            Match ssnMatch = Regex.Match(taxID, SSNpattern);
            Match ssnvMatch = Regex.Match(taxID.ToUpper(), SSNpatternv);
            Match ssnwMatch = Regex.Match(taxID.ToUpper(), SSNpatternw);
            Match feinMatch = Regex.Match(taxID, FEINpattern);
            // The SSN tests run first, and the length check keeps longer strings that merely
            // contain the FEIN pattern from counting as one.
            if (ssnMatch.Success || ssnvMatch.Success || ssnwMatch.Success)
                return 2; //isSSN
            else if (feinMatch.Success && taxID.Length == 10)
                return 1; //isFEIN
            else
                return -1; //isOther or Empty
        }

        /// <summary>
        /// Replaces every character of the name with '*' when masking is on and neither feature 102
        /// nor 104 is present. This keeps the name's length.
        /// </summary>
        public static string MaskTPName(string tpname)
        {
            bool fullTin = InterestNetSingleton.IntNetAppObj.Instance.Features.Contains(102) || InterestNetSingleton.IntNetAppObj.Instance.Features.Contains(104);

            if (InterestNetSingleton.IntNetAppObj.Instance.MaskTaxPayerInfo && !fullTin)
                return "".PadRight(tpname.Length, '*');
            else
                return tpname;
        }

        /// <summary>
        /// Fills four data sets from the same container file, each from a named text entry. Index 2
        /// gets DATAGEN.TXT, 0 gets DATA.TXT, 1 gets DATADECS.TXT and 3 gets RESULT.TXT, so aDS
        /// must hold at least four non-null DataSets. It returns 0 on success, -1 when sfile is
        /// missing, and -3 on any load error.
        /// </summary>
        public static int ldFIN48DataSet(ref DataSet[] aDS, string sfile)
        {
            InterestNetSingleton.IntNetAppObj interestNetAppObj = InterestNetSingleton.IntNetAppObj.Instance;
            int rtnVal = -1;
            string metafilename;
            // The metadata file is not checked for existence here, unlike the ldIntNetDataSet
            // loaders; a missing file surfaces as an exception, which becomes -3.
            metafilename = interestNetAppObj.SysData + @"\sysdata\f48meta.txt";
            if (File.Exists(sfile.ToString()) == false)
            {
                return -1;
            }
            try
            {
                vfadapterTS vda;
                vda = new vfadapterTS("FIN48", metafilename.ToString(), 1000, sfile.ToString(), vdbDataLayer.OldDMI, "DATAGEN.TXT", 9999, null);
                rtnVal = -1;
                vda.daFill(aDS[2], null, ref rtnVal);
                // The set's name is the value daFill left in rtnVal, padded to at least two
                // digits, followed by the entry name. For example, 7 gives 07DATAGEN.TXT.
                aDS[2].DataSetName = ((rtnVal < 10) ? "0" : "") + rtnVal.ToString() + "DATAGEN.TXT";
                vfadapterTS vda1;
                vda1 = new vfadapterTS("FIN48", metafilename.ToString(), 1000, sfile.ToString(), vdbDataLayer.OldDMI, "DATA.TXT", 9999, null);
                rtnVal = -1;
                vda1.daFill(aDS[0], null, ref rtnVal);
                aDS[0].DataSetName = ((rtnVal < 10) ? "0" : "") + rtnVal.ToString() + "DATA.TXT";
                vfadapterTS vda2;
                vda2 = new vfadapterTS("FIN48", metafilename.ToString(), 1000, sfile.ToString(), vdbDataLayer.OldDMI, "DATADECS.TXT", 9999, null);
                rtnVal = -1;
                vda2.daFill(aDS[1], null, ref rtnVal);
                aDS[1].DataSetName = ((rtnVal < 10) ? "0" : "") + rtnVal.ToString() + "DATADECS.TXT";
                vfadapterTS vda3;
                vda3 = new vfadapterTS("FIN48", metafilename.ToString(), 1000, sfile.ToString(), vdbDataLayer.OldDMI, "RESULT.TXT", 9999, null);
                rtnVal = -1;
                vda3.daFill(aDS[3], null, ref rtnVal);
                aDS[3].DataSetName = ((rtnVal < 10) ? "0" : "") + rtnVal.ToString() + "RESULT.TXT";
            }
            catch (Exception e)
            {
                Trace.Write(e.Message + "..." + e.StackTrace);
                TraceWrite(e);
                return -3;
            }

            return 0;

        }

        /// <summary>
        /// Loads the AAS system data from fixed files in the common data folder. Any failure is
        /// rethrown as a new exception with the original attached as inner exception, so callers
        /// must catch it.
        /// </summary>
        public static void LoadSysData_AAS(DataSet aSet)
        {
            string CommonLocalPath = InterestNetSingleton.IntNetAppObj.Instance.CommonData;
            vfadapterTS da;
            try
            {
                da = new vfadapterTS("AAS", CommonLocalPath + "\\vtbltypes_AAS.txt", 1000, null, null, CommonLocalPath + "\\SYSDATA_AAS.TXT", 9999, null);
                int rCounts = -1;
                da.daFill(aSet, null, ref rCounts);
            }
            catch (Exception exc)
            {
                throw new System.Exception("Error in Loading LoadSysData_AAS.txt", exc);
            }
        }

        /// <summary>
        /// Loads one text entry from the zip into ds, using the AAS metadata file in inetpath. It
        /// returns 0 on success, -1 for a missing zip, -2 for a missing metadata file, and -3 for
        /// any other error, which is logged.
        /// </summary>
        public static int ldIntNetDataSetAAS(ref DataSet ds, string zipfile, string textfile, string inetpath)
        {
            int rtnVal = -1;
            string metafilename;
            metafilename = inetpath.ToString() + @"\vtbltypesAAS.txt";
            if (File.Exists(zipfile.ToString()) == false)
            {
                return -1;
            }
            if (File.Exists(metafilename.ToString()) == false)
            {
                return -2;
            }
            try
            {
                vfadapterTS vda;
                vda = new vfadapterTS("AAS", metafilename.ToString(), 1000, zipfile.ToString(), vdbDataLayer.BCPW, textfile.ToString().ToUpper(), 9999, null);
                rtnVal = -1;
                vda.daFill(ds, null, ref rtnVal);
                ds.DataSetName = ((rtnVal < 10) ? "0" : "") + rtnVal.ToString() + textfile.ToString().ToUpper();

            }
            catch (Exception e)
            {
                // This exact extraction-failure message is treated like a missing zip and returns
                // -1 without logging. A change to the wording of the message would send it down
                // the -3 path.
                if (e.Message == "In daFill---Could Not Extract String from Zip---IN beginIO")
                    return -1;
                else
                {
                    Trace.Write(e.Message + "..." + e.StackTrace);
                    TraceWrite(e);
                    return -3;
                }
            }
            return 0;

        }

        /// <summary>
        /// Same load as ldIntNetDataSetAAS, but with the INT metadata file. It tries the two
        /// passwords from PWSwitch in turn.
        /// </summary>
        public static int ldIntNetDataSet(ref DataSet ds, string zipfile, string textfile, string inetpath)
        {
            int rtnVal = -1;
            string metafilename;
            int trycounter = 0;
            metafilename = inetpath.ToString() + @"\vtbltypes.txt";
            if (File.Exists(zipfile.ToString()) == false)
            {
                return -1;
            }
            if (File.Exists(metafilename.ToString()) == false)
            {
                return -2;
            }
            // The loop runs at most twice. The first failure of any kind, not only a wrong
            // password, triggers one retry with the second password. A second failure is logged
            // and returns -3.
            while (true)
            {
                try
                {
                    vfadapterTS vda;
                    vda = new vfadapterTS("INT", metafilename.ToString(), 1000, zipfile.ToString(), PWSwitch(trycounter), textfile.ToString().ToUpper(), 9999, null);
                    rtnVal = -1;
                    vda.daFill(ds, null, ref rtnVal);
                    ds.DataSetName = ((rtnVal < 10) ? "0" : "") + rtnVal.ToString() + textfile.ToString().ToUpper();
                }
                catch (Exception e)
                {
                    if (trycounter == 0)
                    {
                        trycounter++;
                        continue;
                    }
                    Trace.Write(e.Message + "..." + e.StackTrace);
                    TraceWrite(e);
                    return -3;
                }
                break;
            }
            return 0;

        }

        /// <summary>
        /// 0 selects vdbDataLayer.BCPW; any other value selects vdbDataLayer.OBCPW.
        /// </summary>
        private static string PWSwitch(int newold)
        {
            if (newold == 0)
                return vdbDataLayer.BCPW;
            else
                return vdbDataLayer.OBCPW;
        }
        /// <summary>
        /// Like ldIntNetDataSet but with one attempt using vdbDataLayer.BCPW. The
        /// extraction-failure message maps to -1, as in the AAS loader.
        /// </summary>
        public static int ldIntNetDataSetNetTINS(ref DataSet ds, string zipfile, string textfile, string inetpath)
        {
            int rtnVal = -1;
            string metafilename;
            metafilename = inetpath.ToString() + @"\vtbltypes.txt";
            if (File.Exists(zipfile.ToString()) == false)
            {
                return -1;
            }
            if (File.Exists(metafilename.ToString()) == false)
            {
                return -2;
            }
            try
            {
                vfadapterTS vda;
                vda = new vfadapterTS("INT", metafilename.ToString(), 1000, zipfile.ToString(), vdbDataLayer.BCPW, textfile.ToString().ToUpper(), 9999, null);
                rtnVal = -1;
                vda.daFill(ds, null, ref rtnVal);
                ds.DataSetName = ((rtnVal < 10) ? "0" : "") + rtnVal.ToString() + textfile.ToString().ToUpper();
            }
            catch (Exception e)
            {
                if (e.Message == "In daFill---Could Not Extract String from Zip---IN beginIO")
                    return -1;
                else
                {
                    Trace.Write(e.Message + "..." + e.StackTrace);
                    TraceWrite(e);
                    return -3;
                }
            }
            return 0;

        }

        /// <summary>
        /// Packs the release string from the first row of table T1014 into one comparable integer:
        /// a.b.c becomes a*1000000 + b*1000 + c, so 7.9.3 gives 7009003. The string must have at
        /// least three numeric parts, and each of the second and third must stay below 1000 for
        /// ordering to hold.
        /// </summary>
        public static int GetRelease(ref DataSet asets)
        {
            string[] parseVer;
            int v1;
            int v2;
            int v3;
            int rtn = 0;

            parseVer = asets.Tables["T1014"].Rows[0]["Release"].ToString().Split('.');
            v1 = Convert.ToInt32(parseVer[0]);
            v2 = Convert.ToInt32(parseVer[1]);
            v3 = Convert.ToInt32(parseVer[2]);
            rtn = (v1 * 1000000) + (v2 * 1000) + v3;
            return rtn;
        }

        /// <summary>
        /// Creates a ZipForge object that stores entries uncompressed, without paths, and always
        /// overwrites. On failure it shows a message box and returns null, so callers must check
        /// for null.
        /// </summary>
        public static ZipForge CreateNewZipObject(string pw)
        {
            ZipForge zp = null;
            // "NONE" in any letter case means no password. An empty string means
            // vdbDataLayer.CRPW. Any other value is used as given. A null pw throws before the try
            // block.
            pw = (pw.ToUpper() == "NONE" ? "" : (pw.ToString() == "" ? vdbDataLayer.CRPW.ToString() : pw.ToString()));
            try
            {
                zp = new ZipForge();
                zp.CompressionLevel = CompressionLevel.None;
                zp.CompressionMode = 0;
                zp.Options.CreateDirs = false;
                zp.Options.Overwrite = OverwriteMode.Always;
                zp.Options.Recurse = false;
                zp.Options.ReplaceReadOnly = true;
                zp.Options.SetAttributes = false;
                zp.Options.StorePath = StorePathMode.NoPath;
                zp.SpanningMode = SpanningMode.None;
                zp.Password = pw.ToString();
                return zp;
            }
            catch (Exception exc)
            {
                LogZipForgeEx(exc);
                MessageBox.Show("The system failed to create a necessary zip object.  Please contact support for assistance and provide the contents of this message:  \n\n" + exc.Message.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                zp = null;
                return zp;
            }
        }

        /// <summary>
        /// Opens the archive set on zp and looks for an entry by its upper-cased name. When the
        /// entry is found the archive stays open and 0 is returned, so the caller must close it.
        /// When the entry is missing or an error occurs, the archive is closed and -1 is returned.
        /// </summary>
        public static int OpenZipForFile(ref ZipForge zp, string file)
        {
            int returnVal = 0;
            //We got an internal object error once on this, it comes from the 
            //filesystem still not having this file released from something else
            //so let's try it a few times before we fail...
            int opencounter = 0;
            bool opened = false;
            // FileShare.None needs an exclusive lock. Each failed open waits one second, so a file
            // held by another process can block for about 20 seconds before giving up.
            while (opencounter < 20) //basically open failure won't happen once we're in here
            {
                try
                {
                    zp.OpenArchive(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                    opened = true;
                }
                catch
                {
                    opencounter++;
                    System.Threading.Thread.Sleep(1000);
                    continue;
                }
                break;
            }

            // After the retries run out, one more open is tried so its exception can be logged.
            // Whether or not that open succeeds, the user sees a message and -1 is returned.
            if (opened == false)
            {
                try
                {
                    zp.OpenArchive(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                }
                catch (Exception exc)
                {
                    LogZipForgeEx(exc);
                    zp.CloseArchive();
                }
                MessageBox.Show("An error occurred in opening a zip file.  Please contact support for assistance.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
            try
            {
                ArchiveItem ai = new ArchiveItem();
                // Entry names are upper-cased before lookup, matching how AddFileToZip stores
                // them.
                if (!zp.FindFirst(file.ToString().ToUpper(), ref ai))
                {
                    returnVal = -1;
                    zp.CloseArchive();
                }
            }
            catch (Exception exc)
            {
                LogZipForgeEx(exc);
                MessageBox.Show("An error occurred in determining the contents of a zip file.  Please contact support for assistance and provide the contents of this message:\n\n" + exc.Message.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                zp.CloseArchive();
                returnVal = -1;
            }
            return returnVal;
        }

        /// <summary>
        /// Same open and lookup as OpenZipForFile, but the archive is closed after the lookup
        /// whether or not the entry is found. The result is only 0 (present) or -1 (absent or
        /// error).
        /// </summary>
        public static int CheckZipForFile(ref ZipForge zp, string file)
        {
            int returnVal = 0;
            //We got an internal object error once on this, it comes from the 
            //filesystem still not having this file released from something else
            //so let's try it a few times before we fail...
            int opencounter = 0;
            bool opened = false;
            while (opencounter < 20) //basically open failure won't happen once we're in here
            {
                try
                {
                    zp.OpenArchive(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                    opened = true;
                }
                catch
                {
                    opencounter++;
                    System.Threading.Thread.Sleep(1000);
                    continue;
                }
                break;
            }

            if (opened == false)
            {
                try
                {
                    zp.OpenArchive(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                }
                catch (Exception exc)
                {
                    LogZipForgeEx(exc);
                    zp.CloseArchive();
                }
                MessageBox.Show("An error occurred in opening a zip file.  Please contact support for assistance.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
            try
            {
                ArchiveItem ai = new ArchiveItem();
                if (!zp.FindFirst(file.ToString().ToUpper(), ref ai))
                {
                    returnVal = -1;
                }
                zp.CloseArchive();
            }
            catch (Exception exc)
            {
                LogZipForgeEx(exc);
                MessageBox.Show("An error occurred in determining the contents of a zip file.  Please contact support for assistance and provide the contents of this message:\n\n" + exc.Message.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                zp.CloseArchive();
                returnVal = -1;
            }
            return returnVal;
        }

        /// <summary>
        /// Same check for the zip wrapper type, working through its MZIP archive object.
        /// </summary>
        public static int CheckZipForFile(ref zip zp, string file)
        {
            int returnVal = 0;
            //We got an internal object error once on this, it comes from the 
            //filesystem still not having this file released from something else
            //so let's try it a few times before we fail...
            int opencounter = 0;
            bool opened = false;
            while (opencounter < 20) //basically open failure won't happen once we're in here
            {
                try
                {
                    zp.MZIP.OpenArchive(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                    opened = true;
                }
                catch
                {
                    opencounter++;
                    System.Threading.Thread.Sleep(1000);
                    continue;
                }
                break;
            }

            if (opened == false)
            {
                try
                {
                    zp.MZIP.OpenArchive(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                }
                catch (Exception exc)
                {
                    LogZipForgeEx(exc);
                    zp.MZIP.CloseArchive();
                }
                MessageBox.Show("An error occurred in opening a zip file.  Please contact support for assistance.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
            try
            {
                ArchiveItem ai = new ArchiveItem();
                if (!zp.MZIP.FindFirst(file.ToString().ToUpper(), ref ai))
                {
                    returnVal = -1;
                }
                zp.MZIP.CloseArchive();
            }
            catch (Exception exc)
            {
                LogZipForgeEx(exc);
                MessageBox.Show("An error occurred in determining the contents of a zip file.  Please contact support for assistance and provide the contents of this message:\n\n" + exc.Message.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                zp.MZIP.CloseArchive();
                returnVal = -1;
            }
            return returnVal;
        }

        /// <summary>
        /// Extract a file to the local directory
        /// </summary>
        /// <param name="zp">A ZipForge object</param>
        /// <param name="location">Where the file will be extracted - the absolute path</param>
        public static int ExtractFileFromZip(ref ZipForge zp, string file, string location)
        {
            // Opens the archive with the same retry rule and extracts the upper-cased entry into
            // the location folder. It returns 0 on success; on failure it shows a message and
            // returns -1.
            int returnVal = 0;
            int opencounter = 0;
            bool opened = false;
            try
            {
                opencounter = 0;
                opened = false;
                while (opencounter < 20) //basically open failure won't happen once we're in here
                {
                    try
                    {
                        zp.OpenArchive(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                        opened = true;
                        break;
                    }
                    catch
                    {
                        opencounter++;
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                if (opened == false)
                {
                    try
                    {
                        zp.OpenArchive(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                    }
                    catch (Exception exc)
                    {
                        LogZipForgeEx(exc);
                        zp.CloseArchive();
                    }
                    MessageBox.Show("An error occurred during file extraction.  The file could not be locked.  Please contact support for assistance.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return -1;
                }
                // BaseDir is the extraction target only for this call. It is reset to "" on both
                // the success and error paths, so a later call on the same object does not reuse
                // the folder.
                zp.BaseDir = location.ToString();
                zp.ExtractFiles(file.ToString().ToUpper());
                zp.BaseDir = "";
                zp.CloseArchive();

            }
            catch (Exception exc)
            {
                LogZipForgeEx(exc);
                MessageBox.Show("An error occurred during file extraction.  Please contact support and provide the contents of this message:  " + exc.Message, "File Extraction Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                zp.BaseDir = "";
                zp.CloseArchive();
                returnVal = -1;
            }
            return returnVal;
        }
        /// <summary>
        /// Adds the upper-cased file from the location folder into the wrapper's MZIP archive. It
        /// uses the same retry, message and return rules as the ZipForge overload.
        /// </summary>
        public static int AddFileToZip(ref zip zp, string file, string location)
        {
            int returnVal = 0;
            int opencounter = 0;
            bool opened = false;
            try
            {
                opencounter = 0;
                opened = false;
                while (opencounter < 20) //basically open failure won't happen once we're in here
                {
                    try
                    {
                        zp.MZIP.OpenArchive(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                        opened = true;
                        break;
                    }
                    catch
                    {
                        opencounter++;
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                if (opened == false)
                {
                    try
                    {
                        zp.MZIP.OpenArchive(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                    }
                    catch (Exception exc)
                    {
                        LogZipForgeEx(exc);
                        zp.MZIP.CloseArchive();
                    }
                    MessageBox.Show("An error occurred in adding a file to a zip container.  The file could not be locked.  Please contact support for assistance.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return -1;
                }
                // BaseDir tells AddFiles where to find the file. It is cleared afterwards so the
                // next operation does not inherit it.
                zp.MZIP.BaseDir = location.ToString();
                zp.MZIP.AddFiles(file.ToString().ToUpper());
                zp.MZIP.CloseArchive();
                zp.MZIP.BaseDir = "";
            }
            catch (Exception exc)
            {
                LogZipForgeEx(exc);
                zp.MZIP.BaseDir = "";
                zp.MZIP.CloseArchive();
                MessageBox.Show("An error occurred adding a file to a zip container.  Please contact support and provide the contents of this message:  " + exc.Message, "File Addition Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                returnVal = -1;
            }
            return returnVal;
        }
        /// <summary>
        /// Adds the upper-cased file from the location folder into zp's archive with exclusive-lock
        /// retries. It returns 0 on success or -1 after showing a message.
        /// </summary>
        public static int AddFileToZip(ref ZipForge zp, string file, string location)
        {
            int returnVal = 0;
            int opencounter = 0;
            bool opened = false;
            try
            {
                opencounter = 0;
                opened = false;
                while (opencounter < 20) //basically open failure won't happen once we're in here
                {
                    try
                    {
                        zp.OpenArchive(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                        opened = true;
                        break;
                    }
                    catch
                    {
                        opencounter++;
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                if (opened == false)
                {
                    try
                    {
                        zp.OpenArchive(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                    }
                    catch (Exception exc)
                    {
                        LogZipForgeEx(exc);
                        zp.CloseArchive();
                    }
                    MessageBox.Show("An error occurred adding a file to a zip container.  The file could not be locked.  Please contact support for assistance.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return -1;
                }
                zp.BaseDir = location.ToString();
                zp.AddFiles(file.ToString().ToUpper());
                zp.BaseDir = "";
                zp.CloseArchive();

            }
            catch (Exception exc)
            {
                LogZipForgeEx(exc);
                zp.BaseDir = "";
                zp.CloseArchive();
                MessageBox.Show("An error occurred adding a file to a zip container.  Please contact support and provide the contents of this message:  " + exc.Message, "File Addition Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                returnVal = -1;
            }
            return returnVal;
        }

        /// <summary>
        /// Appends the exception's message, source and stack, plus up to two levels of inner
        /// exceptions, to a log in the user's Personal folder. It creates the file on first use.
        /// </summary>
        public static void LogZipForgeEx(Exception ex)
        {
            string logpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\zfExceptions.log";
            FileInfo f = new FileInfo(logpath);
            TextWriter tw;
            if (!f.Exists)
            {
                tw = f.CreateText();
            }
            else
            {
                tw = f.AppendText();
            }
            tw.WriteLine("-=-=-=-=-=-=-=-=-=-=-=-=  " + DateTime.Now.ToString() + "  -=-=-=-=-=-=-=-=-=-=");
            tw.WriteLine("Message: " + ex.Message);
            tw.WriteLine("Source: " + ex.Source);
            tw.WriteLine("Stack: " + ex.StackTrace);
            if (ex.InnerException != null)
            {
                tw.WriteLine("InnerException: " + ex.InnerException.ToString());
                if (ex.InnerException.InnerException != null)
                    tw.WriteLine("InnerException.InnerException: " + ex.InnerException.InnerException.ToString());
            }
            // Disposing the writer flushes and closes the file; without it the entry could stay
            // unwritten and the file could stay locked.
            tw.Dispose();
        }

        /// <summary>
        /// Treats two doubles as equal when they differ by no more than 9 / 10^(prec+1). A prec
        /// outside 0 to 15 is clamped to 15. For example, prec 2 gives 0.009: 1.005 vs 1.0 is
        /// equal, but 1.01 vs 1.0 is not.
        /// </summary>
        public static bool CompareDoubles(double dblOne, double dblTwo, int prec)
        {
            // The exact check first makes equal infinities compare as equal, since their
            // difference is NaN.
            if (dblOne == dblTwo)
                return true;

            if (prec < 0 || prec > 15) prec = 15;
            double denom = prec + 1;
            double epsilon = 9d / Math.Pow(10d, denom);
            double diff = dblOne - dblTwo;
            if (Math.Abs(diff) > epsilon) { return false; }
            return true;
        }

        /// <summary>
        /// Uses two-decimal precision, so a tolerance of 0.009.
        /// </summary>
        public static bool CompareDoubles(double dblOne, double dblTwo)
        {
            if (dblOne == dblTwo)
                return true;
            return DataUtil.CompareDoubles(dblOne, dblTwo, 2);
        }

        /// <summary>
        /// Rounds through decimal so the rounding works on decimal digits and not on the binary
        /// approximation. Math.Round on decimal uses round-half-to-even, so 2.125 gives 2.12 and
        /// 2.135 gives 2.14. NaN, infinity and values beyond decimal's range throw
        /// OverflowException.
        /// </summary>
        public static double RoundDouble(double input, int prec)
        {
            decimal decin = Convert.ToDecimal(input);
            return Convert.ToDouble(Math.Round(decin, prec));
        }

        /// <summary>
        /// Lists the EntCD and cTIN of T1007 entities that have a TIN and are not already tied to
        /// the target jurisdiction. An entity is also left out when it has a T1003 row in a
        /// conflicting jurisdiction group; CurJuriRec above 0 excludes that one T1003 record from
        /// the conflict check.
        /// </summary>
        public static DataTable GetUniqueTins(ref DataSet dsMain, int JurCD, int CurJuriRec)
        {
            bool found;
            DataTable DT = new DataTable("Out");
            DataColumn dc = new DataColumn("EntCD", typeof(int));
            DataColumn dc1 = new DataColumn("cTIN", typeof(string));
            DT.Columns.Add(dc);
            DT.Columns.Add(dc1);
            dc.Dispose();
            dc1.Dispose();
            DataRow rp;
            foreach (DataRow row in dsMain.Tables["T1007"].Rows)
            {
                found = false;
                // Rows with an empty cTIN are never listed.
                if (row["cTIN"].ToString().Length > 0)
                {
                    // For JurCD 1, rows with JurCD 2 or 500 and above count as conflicts. For
                    // JurCD 2, rows with JurCD 1 or 500 and above count.
                    if (JurCD == 1)
                    {
                        if (CurJuriRec > 0)
                        {
                            if (dsMain.Tables["T1003"].Select("EntCD=" + row["Code"].ToString() + " and (JurCD=2 or JurCD>= 500) and iRec <> " + CurJuriRec.ToString()).Length == 0)
                                found = true;
                            else
                                found = false;
                        }
                        else
                        {
                            if (dsMain.Tables["T1003"].Select("EntCD=" + row["Code"].ToString() + " and (JurCD=2 or JurCD>= 500)").Length == 0)
                                found = true;
                            else
                                found = false;
                        }
                    }
                    else if (JurCD == 2)
                    {
                        if (CurJuriRec > 0)
                        {
                            if (dsMain.Tables["T1003"].Select("EntCD=" + row["Code"].ToString() + " and (JurCD=1 or JurCD>= 500) and iRec <>" + CurJuriRec.ToString()).Length == 0)
                                found = true;
                            else
                                found = false;
                        }
                        else
                        {
                            if (dsMain.Tables["T1003"].Select("EntCD=" + row["Code"].ToString() + " and (JurCD=1 or JurCD>= 500)").Length == 0)
                                found = true;
                            else
                                found = false;
                        }
                    }
                    else if ((JurCD > 500) || (JurCD == -9))
                    {
                        // This branch covers JurCD above 500, or -9. Here any row with JurCD 1, 2
                        // or 500 and above conflicts, so an entity already in another such
                        // jurisdiction, or in this same one, is excluded. A JurCD of exactly 500,
                        // or any other value, skips the conflict test.
                        if (CurJuriRec > 0)
                        {
                            if (dsMain.Tables["T1003"].Select("EntCD=" + row["Code"].ToString() + " and (JurCD in (1,2) or JurCD>=500) and iRec <>" + CurJuriRec.ToString()).Length == 0)
                                found = true;
                            else
                                found = false;
                        }
                        else
                        {
                            if (dsMain.Tables["T1003"].Select("EntCD=" + row["Code"].ToString() + " and (JurCD in (1,2) or JurCD>=500)").Length == 0)
                                found = true;
                            else
                                found = false;
                        }
                    }
                    else
                        found = true;
                    // Even without conflicts, an entity that already has a T1003 row for this very
                    // JurCD is left out. This check ignores CurJuriRec.
                    if (found)
                    {
                        if (dsMain.Tables["T1003"].Select("EntCD=" + row["Code"].ToString() + " and JurCD=" + JurCD.ToString()).Length == 0)
                            found = true;
                        else
                            found = false;
                    }
                    if (found)
                    {
                        rp = DT.NewRow();
                        rp["EntCD"] = row["Code"];
                        rp["cTIN"] = row["cTIN"];
                        DT.Rows.Add(rp);
                    }
                }
            }
            return DT;
        }

        /// <summary>
        /// Returns the display prefix for a currency code from the CurrencyCodes table and sets
        /// dMultiplier from the same row. A code of 0 or less gives "" and a multiplier of 1.0. The
        /// code must exist as a primary key in that table.
        /// </summary>
        public static string GetCurrencySymbol(int iCurrencyCode, DataSet dsSysDec, out double dMultiplier)
        {
            dMultiplier = 1.0;
            if (iCurrencyCode > 0)
            {
                StringBuilder sbUnicodes = new StringBuilder();
                string[] sSubs;
                string sUnicodes, sSymbol;
                int iDispSym;
                sUnicodes = (string)dsSysDec.Tables["CurrencyCodes"].Rows.Find(iCurrencyCode)["UniCodes"];
                dMultiplier = (double)dsSysDec.Tables["CurrencyCodes"].Rows.Find(iCurrencyCode)["Multiplier"];
                iDispSym = (int)dsSysDec.Tables["CurrencyCodes"].Rows.Find(iCurrencyCode)["DispSym"];
                sSymbol = (string)dsSysDec.Tables["CurrencyCodes"].Rows.Find(iCurrencyCode)["Symbol"];
                // UniCodes holds comma-separated decimal code points, each turned into one
                // character. For example, "36" gives $.
                sSubs = sUnicodes.Split(',');
                foreach (string ssub in sSubs)
                {
                    sbUnicodes.Append(Convert.ToChar(Convert.ToInt32(ssub.Trim())));
                }
                // DispSym 0 shows the character form; any other value shows the Symbol text. Every
                // symbol except USD gets a trailing space before the amount.
                if (iDispSym == 0)
                    return (sbUnicodes.ToString().Trim() + (sSymbol == "USD" ? "" : " "));
                else
                    return (sSymbol + (sSymbol == "USD" ? "" : " "));
            }
            else
                return (string.Empty);
        }

        /// <summary>
        /// True when the string is all ASCII digits after an optional single leading '-'. There is
        /// no decimal point or '+' sign. An empty string is false, but a lone "-" leaves an empty
        /// remainder and returns true.
        /// </summary>
        public static bool IsNumeric(string str)
        {
            Regex NotNumber = new Regex("[^0-9]");
            if (str.Length > 0)
            {
                return !NotNumber.IsMatch(str.Substring(0, 1) == "-" ? str.Substring(1) : str);
            }
            else
                return false;
        }
    }
}
