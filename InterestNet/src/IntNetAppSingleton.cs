namespace InterestNet
{
    /// <summary>
    /// Feature numbers of the licensed edition, as IntNetAppObj.Features holds them (the Feature
    /// column of CustomFeatures.dat's DecCustom rows for the licence's custom code).
    /// </summary>
    public static class IntNetAppSingleton
    {
        public static class intFeatures
        {
            /// <summary>Transcript processing and SOL tracking (the SOL auto-run tests the same number).</summary>
            public const int TPS = 10;
            /// <summary>IRS field system.</summary>
            public const int IRS = 102;
            /// <summary>IRS advanced system (IRSVersionConversion swaps 102 for 104).</summary>
            public const int IRSVU = 104;
            /// <summary>Virtual-desktop users: no LinkedIn link, no update check on a VDI- machine.</summary>
            public const int GTVU = 107;
        }
    }
}
