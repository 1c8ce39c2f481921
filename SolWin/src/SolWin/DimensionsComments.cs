/*
 * Holds shared static position and size values, starting with a 524 by 396 size and zero
 * positions.
 */
namespace SolWin
{
    public struct DimensionsComments
    {
        public static int iLeft = 0;
        public static int iTop = 0;
        public static int iFrmWidth = 524;
        public static int iFrmHeight = 396;
        public static int iSaveLeft = 0;
        public static int iSaveTop = 0;
    }
}
