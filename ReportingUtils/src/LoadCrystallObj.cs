/*
 * Loads the report file rpt_warning.rpt from the application's startup folder with the Crystal
 * Reports engine, then disposes of it, returning whether loading succeeded.
 */
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace ReportingUtils
{
    /// <summary>
    /// Summary description for LoadCrystallObj.
    /// </summary>
    public static class LoadCrystallObj 
    {
       static public bool Load()
        {
            try
            {
                ReportDocument aReport = new ReportDocument();
                aReport.Load(Application.StartupPath + "\\rpt_warning.rpt");
                aReport.Dispose();
            }
            catch
            {
                // Any exception from creating, loading or disposing the report yields false
                // instead of propagating to the caller.
                return false;
            }
            return true;
        }
    }
}
