/*
 * Static helpers that append exception details to a log file, check an inclusive range, convert
 * between DateTime and yyyyMMdd integers, and compare doubles within a decimal tolerance. The two
 * date conversions pair DateTime.MinValue with 0 as "no date", so each maps the other's empty
 * value.
 */
using System;
using System.IO;
using System.Security.Principal;

namespace SoltaZo
{
   public static class DataUtil
    {
        // writes out any excepions to a log file
        public static void WriteExceptionsLog(Exception exMsg)
        {
            try
            {
                string logFile = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\DMI\SOL\ExLog.txt";
                string msg = "--===Date: " + DateTime.Now.ToString() + "\t User Account: " + WindowsIdentity.GetCurrent().Name.ToString() + "===--" + Environment.NewLine;
                msg += exMsg.Message + Environment.NewLine + exMsg.StackTrace + Environment.NewLine;
                msg += "---------------------------------------------------------------------------------------" + Environment.NewLine;
                File.AppendAllText(logFile, msg);
            }
            catch { }
        }
        public static bool Between<T>(T item, T low, T high) where T : IComparable
        {
            // Both bounds are inclusive.
            return item.CompareTo(low) >= 0 && item.CompareTo(high) <= 0;
        }
        public static DateTime IntDateToDateTime(int intDate)
        {
            DateTime dtDate;
            // Only eight-digit positive values are split as 4/2/2 digits, so 12345678 gives month
            // 56, which makes the constructor throw and the result DateTime.MinValue.
            if (intDate > 0 && intDate.ToString().Length == 8)
            {
                try
                {
                    dtDate = new DateTime(
                           Convert.ToInt32(intDate.ToString().Substring(0, 4)), Convert.ToInt32(intDate.ToString().Substring(4, 2)), Convert.ToInt32(intDate.ToString().Substring(6, 2)));
                }
                catch { dtDate = DateTime.MinValue; }
            }
            else
                return DateTime.MinValue;

            return dtDate;
        }
        public static int DateTimeToIntDate(DateTime date)
        {
            try
            {
                // MinValue maps to 0 so it round-trips with IntDateToDateTime.
                if (date == DateTime.MinValue)
                    return 0;

                return date.Year * 10000 + date.Month * 100 + date.Day;
            }
            catch
            {
                return 0;
            }
        }

        public static bool CompareDoubles(double dblOne, double dblTwo, int prec)
        {
            if (dblOne == dblTwo)
                return true;

            // A precision outside 0..15 falls back to 15.
            if (prec < 0 || prec > 15)
                prec = 15;

            double s = ((double)prec) + 1;
            // The tolerance is 9 / 10^(prec+1), so prec 2 allows a difference of up to 0.009.
            double tolerance = 9 / Math.Pow(10, s);
            double difference = dblOne - dblTwo;
            if (Math.Abs(difference) > tolerance)
            {
                return false;
            }

            return true;
        }

        public static bool CompareDoubles(double dblOne, double dblTwo)
        {
            if (dblOne == dblTwo)
                return true;

            // Defaults to two decimal places.
            return CompareDoubles(dblOne, dblTwo, 2);
        }
    }
}
