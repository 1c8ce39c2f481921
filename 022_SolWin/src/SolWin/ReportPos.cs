namespace SolWin
{
    /// <summary>
    /// Saved window positions, shared through static fields: the SOL window's top and left and the
    /// report viewer's top, left, height and width. StartUp reads them from Startup.txt,
    /// MainformClosing writes them back, and the report viewer applies and updates the report
    /// values. Until Startup.txt has them the report opens at the viewer's designed size.
    /// </summary>
    public struct ReportPos
    {
        public static int iFormTop = 0;
        public static int iFormLeft = 0;
        public static int iRepTop = 0;
        public static int iRepLeft = 0;
        public static int iRepHeight = 889;
        public static int iRepWidth = 945;
    }
}
