/*
 * Constant bounds for the positive and negative random-number ranges.
 */
namespace InterestNet {
    public struct RandomNumRng {
        public const int positiveLow = 1;
        public const int positiveUpp = 99999999;
        public const int negativeLow = -99999999;
        public const int negativeUpp = -1;
    }
}
