/*
 * Declares an empty public class with no members or behavior.
 */
namespace SOLTrackingPlugInLib
{
    public class PlugInPlaceholder
    {
    }
}
