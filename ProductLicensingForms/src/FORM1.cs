/*
 * Fixed integer sizes for laying out the licensing forms: client area, panel heights and button
 * width and spacing, with DMI variants derived from the base size.
 */
namespace ProductLicensingForms
{
    public static class FORM1
    {
        public const int Border = 12;

        public const int Panel2Height = 60;

        public const int DMIPnl2Height = 48;
        public const int ClientWidth = 518;
        /// <summary>
        /// The derived sizes work out to 518 - 12 = 506 wide and 365 - 57 = 308 high.
        /// </summary>
        public const int DMICliWidth = ClientWidth - 12;
        public const int ClientHeight = 365;
        public const int DMICliHeight = ClientHeight - 57;
        public const int buttonWidth = 80;
        public const int buttonSpace = 5;
        public const int buttonRightMarg = 15;
    }
}
