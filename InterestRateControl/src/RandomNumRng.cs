/*
 * Holds fixed lower and upper integer bounds for a positive range and a mirrored negative range.
 */
namespace InterestRateControl
{
    public struct RandomNumRng
    {
        public const int positiveLow = 1;
        public const int positiveUpp = 99999999;
        public const int negativeLow = -99999999;
        public const int negativeUpp = -1;
    }
}
