namespace InterestNet
{
    /// <summary>
    /// Takes the name of the CSV export file and starts the export, as the base case export panel
    /// does; the host writes the file in processCSVExport.
    /// </summary>
    public class ExportModuleCSVProcessingCtrl : ExportF48BaseCaseProcessingCtrl
    {
        public delegate void ProcessCSVExportDlgt(string fileName);
        public event ProcessCSVExportDlgt processCSVExport;

        protected override void OnProcess(string fileName)
        {
            if (processCSVExport != null)
                processCSVExport(fileName);
        }
    }
}
