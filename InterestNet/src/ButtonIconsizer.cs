using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using InterestNetSingleton;

namespace InterestNet
{
    /// <summary>
    /// Scales button and label images to a square size chosen from the screen's horizontal DPI
    /// (up to 96.2 gives 16, up to 120 gives 24, up to 144 gives 32, above that 48), and applies
    /// the user's large-font setting (system option 1030) to screens.
    /// </summary>
    public static class ButtonIconsizer
    {
        public static void SizeIcons(Control c)
        {
            // Walks the whole control tree, so buttons inside panels and group boxes are resized
            // too.
            foreach (Control x in c.Controls)
            {
                SetIcon(x);
                if (c.HasChildren)
                    SizeIcons(x);
            }
        }

        /// <summary>
        /// Sets the font of a screen to the user setting: with LargeFont on, the font grows by a
        /// quarter (children that inherit the font follow).
        /// </summary>
        public static void SetFontSize(this Control c)
        {
            if (IntNetAppObj.Instance.LargeFont)
                c.Font = new Font(c.Font.FontFamily, c.Font.Size * 1.25f, c.Font.Style);
        }

        private static void SetIcon(Control c)
        {
            if (c is Button)
            {
                Button b = (Button)c;
                if (b.Image != null)
                    b.Image = Resizer(b.Image);
            }
        }

        /// <summary>
        /// Same DPI bands for an image that is not yet on a button; a temporary Button supplies
        /// the Graphics.
        /// </summary>
        public static Image Resizer(Image icon)
        {
            Button b = new Button();
            Graphics g = b.CreateGraphics();
            if (g.DpiX <= 96.2f)
                return ScaleImage(icon, new Size(16, 16));
            else if (g.DpiX <= 120f)
                return ScaleImage(icon, new Size(24, 24));
            else if (g.DpiX <= 144f)
                return ScaleImage(icon, new Size(32, 32));
            return ScaleImage(icon, new Size(48, 48));
        }

        // The penalty flag, the LinkedIn logo and the YouTube logo sit beside label text: they
        // take the same DPI bands as button icons.
        public static Image PenaltyResizer(Image icon) { return Resizer(icon); }
        public static Image LIesizer(Image icon) { return Resizer(icon); }
        public static Image SNResizer(Image icon) { return Resizer(icon); }

        private static Image ScaleImage(Image imgToResize, Size size)
        {
            // Fits the image inside the target box while keeping its aspect ratio.
            float nPercentW = ((float)size.Width / (float)imgToResize.Width);
            float nPercentH = ((float)size.Height / (float)imgToResize.Height);
            float nPercent = nPercentH < nPercentW ? nPercentH : nPercentW;

            int destWidth = (int)(imgToResize.Width * nPercent);
            int destHeight = (int)(imgToResize.Height * nPercent);

            Bitmap tempBitMap = new Bitmap(destWidth, destHeight);
            using (Graphics gr = Graphics.FromImage(tempBitMap))
            {
                gr.InterpolationMode = InterpolationMode.HighQualityBicubic;
                gr.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
            }
            return tempBitMap;
        }
    }
}
