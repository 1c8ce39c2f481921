using System.Data;


/// <summary>
//  [cReportData] Declare input variables as readonly and provide instance properties to read them.
/// </summary>
/// 
namespace GALDANEX
{
    /// <summary>
    /// We are going to support the idea of creating a data report on the fly... 
    /// </summary>
    class cReportData
    {
        /// <summary>
        /// Holds everything needed to build one data report; every field is set once in the
        /// constructor and only read afterwards through the matching property.
        /// </summary>
        private readonly Form1Main callingForm;
        private readonly DataSet reportDataSet;
        private readonly string reportFile;
        private readonly string reportTitle;
        private readonly int errorGroup;
        /// <summary>
        /// ErrorGroup is an int here, so callers passing an error group enum must cast it.
        /// </summary>
        public cReportData(Form1Main CallingForm, DataSet ReportDataSet, string ReportFile, string ReportTitle, int ErrorGroup)
        {

            callingForm = CallingForm;
            reportDataSet = ReportDataSet;
            reportFile = ReportFile;
            reportTitle = ReportTitle;
            errorGroup = ErrorGroup;

        }
        public Form1Main CallingForm { get { return callingForm; } }
        public DataSet ReportDataSet { get { return reportDataSet; } }
        public string ReportFile { get { return reportFile; } }
        public string ReportTitle { get { return reportTitle; } }
        public int ErrorGroup { get { return errorGroup; } }

    }
}
