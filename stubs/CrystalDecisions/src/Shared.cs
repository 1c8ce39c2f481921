// Stand-in for CrystalDecisions.Shared (export settings): not the real library.
namespace CrystalDecisions.Shared
{
    public enum ExportFormatType
    {
        /// <summary>
        /// Only PDF exists here; the real enum lists many formats.
        /// </summary>
        PortableDocFormat
    }

    public enum ExportDestinationType
    {
        DiskFile
    }

    public class ExportOptions
    {
        public object DestinationOptions { get; set; }
        public ExportDestinationType ExportDestinationType { get; set; }
        public ExportFormatType ExportFormatType { get; set; }
    }

    public class DiskFileDestinationOptions
    {
        public string DiskFileName { get; set; }
    }
}
