// No .resx ships with this library: the two logo images are blank placeholders of the size
// ProductLicensingForm draws them at.
namespace ProductLicensingForms.Properties
{
    internal class Resources
    {
        internal static System.Drawing.Bitmap dmilogo1
        {
            get { return new System.Drawing.Bitmap(143, 60); }
        }

        internal static System.Drawing.Bitmap QUAMERAForInterestNetMainscreen2
        {
            get { return new System.Drawing.Bitmap(139, 60); }
        }
    }
}
