namespace ReportingUtils
{
    /// <summary>
    /// Summary description for BatchPrinter.
    /// </summary>
    public static class BatchPrinterSettings
    {
        /// <summary>
        /// Empty name and zero copies are the unset state; these are process-wide and shared by
        /// every caller.
        /// </summary>
        public static string BatchPrinterName = "";
        public static int NumCopies = 0;
    }
}
