namespace AutoUpdate
{
    /// <summary>
    /// The update state shared by the host (013) and FTPUpdates for the life of the program:
    /// versions, licence, reminder preference, site values and the open update dialog.
    /// </summary>
    public sealed class AutoUpdateSingleton
    {
        private static readonly AutoUpdateSingleton instance = new AutoUpdateSingleton();

        private AutoUpdateSingleton()
        {
            // The host only reaches an update check while its UpdateReminder setting is on ("1" by
            // default), so reminders start on.
            this.TurnOnAutoChecking = true;
        }

        public static AutoUpdateSingleton Instance => instance;

        public bool TurnOnAutoChecking { get; set; }

        public bool ValidLicense { get; set; }

        public bool KBPresent { get; set; }

        public string DownloadUrl { get; set; }

        public string DownLoadDir { get; set; }

        public string HelpSetupFileName { get; set; }

        public long HelpSetupFileSize { get; set; }

        public FtpUpdate FtpLnk { get; set; }

        public int V1 { get; set; }

        public int V2 { get; set; }

        public int V3 { get; set; }

        public int HV1 { get; set; }

        public int HV2 { get; set; }

        public int HV3 { get; set; }
    }
}
