/*
 * Constant bounds for two ranges: 1 to 99999999 and its negative mirror, -99999999 to -1.
 */
namespace InterestNet
{
      public struct RandomNumRng
      {
            public const int positiveLow = 1;
            public const int positiveUpp = 99999999;
            public const int negativeLow = -99999999;
            public const int negativeUpp = -1;
      }
}
