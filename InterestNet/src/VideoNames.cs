namespace InterestNet
{
    /// <summary>
    /// Keys (VideoID) of the tutorial videos in CommonSettings.DMIVideos, one per Videos value.
    /// </summary>
    public static class VideoNames
    {
        public const string EasyInterest = "EasyInterest";
        public const string SingleModule = "SingleModule";
        public const string MultiModule = "MultiModule";
        public const string EstimatedPay = "EstimatedPay";
        public const string FTFFTP = "FTFFTP";
        public const string FTD = "FTD";
        public const string AccuracyRelated = "AccuracyRelated";
        public const string DMIYouTubeChannel = "DMIYouTubeChannel";
    }
}
