namespace TypedDataSets
{
    public partial class dsModule
    {
        /// <summary>
        /// Values of Transcript.ReduceGATT. The GATT method analysis sets 1 on payment codes that
        /// become tax payments under method 1 and penalty payments under method 2, and 3 on codes
        /// that are tax payments under both.
        /// </summary>
        public enum ReduceGATTEnum
        {
            FTDOnly = 1,
            FPOnly = 2,
            FTDAndFP = 3
        }
    }
}
