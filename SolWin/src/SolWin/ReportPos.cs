namespace SolWin
{
    /// <summary>
    /// Saved window positions, shared through static fields: the SOL window's top and left and the
    /// report viewer's top, left, height and width. StartUp reads them from Startup.txt,
    /// MainformClosing writes them back, and Place hands the report values to a report viewer and
    /// takes them back when it closes. Until Startup.txt has them the report opens at the default size.
    /// </summary>
    public struct ReportPos
    {
        public static int iFormTop = 0;
        public static int iFormLeft = 0;
        public static int iRepTop = 0;
        public static int iRepLeft = 0;
        public static int iRepHeight = 889;
        public static int iRepWidth = 945;

        public static void Place(ReportingUtils.WPFRptViewer viewer)
        {
            viewer.SizeOfReport = new System.Drawing.Size(iRepWidth, iRepHeight);
            viewer.LocationOfReport = new System.Drawing.Point(iRepLeft, iRepTop);
            viewer.FormClosed += (s, e) =>
            {
                iRepTop = viewer.LocationOfReport.Y; iRepLeft = viewer.LocationOfReport.X;
                iRepHeight = viewer.SizeOfReport.Height; iRepWidth = viewer.SizeOfReport.Width;
            };
        }
    }
}
