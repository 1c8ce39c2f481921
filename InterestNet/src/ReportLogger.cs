using System;
using System.Diagnostics;
using System.IO;

namespace InterestNet
{
    /// <summary>
    /// Progress notes of the import and export steps. Log writes a note to the trace;
    /// LogImportExportDatas also appends it, with the time, to ImportExport.log beside the error
    /// log (DMIError.log) in CommonLocalData. A note that cannot be written is dropped, so logging
    /// never stops an import.
    /// </summary>
    public static class ReportLogger
    {
        public static void Log(string message)
        {
            Trace.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "  " + message);
        }

        public static void LogImportExportDatas(string message)
        {
            try
            {
                File.AppendAllText(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\MimeLix\\CommonLocalData\\ImportExport.log",
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "  " + message + Environment.NewLine);
            }
            catch (Exception)
            {
            }
        }
    }
}
