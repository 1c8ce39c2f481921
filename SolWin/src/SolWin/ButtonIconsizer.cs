/*
 * Scales button images to a square icon size chosen from the horizontal DPI of the drawing
 * surface: 16 up to 96.2, 24 up to 120, 32 up to 144, and 48 above that. SizeIcons walks a control
 * tree and replaces the Image of each button in place. Resizer returns a scaled copy of a single
 * image. Both go through ScaleImage, which keeps the aspect ratio.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SolWin
{
    public static class ButtonIconsizer
    {
        /// <summary>
        /// Visits each child of c, sets its icon, then recurses into it, so buttons nested inside
        /// panels or group boxes are reached too.
        /// </summary>
        public static void SizeIcons(Control c)
        {
            foreach (Control ctl in c.Controls)
            {
                SetIcon(ctl);

                if (c.HasChildren) SizeIcons(ctl);
            }
        }

        private static void SetIcon(Control c)
        {
            if (c is Button)
            {
                var button = (Button)c;
                if (button.Image != null)
                {
                    var g = button.CreateGraphics();
                    // The DPI is read from the button's own Graphics, and the image is replaced by
                    // a new Bitmap.
                    if (g.DpiX <= 96.2) button.Image = ScaleImage(button.Image, new Size(16, 16));
                    else if (g.DpiX <= 120) button.Image = ScaleImage(button.Image, new Size(24, 24));
                    else if (g.DpiX <= 144) button.Image = ScaleImage(button.Image, new Size(32, 32));
                    else if (g.DpiX > 144) button.Image = ScaleImage(button.Image, new Size(48, 48));
                }
            }
        }

        public static Image Resizer(Image icon)
        {
            Image source = icon;
            // A new Button is created only to obtain a Graphics from which the screen DPI is read.
            var g = new Button().CreateGraphics();
            if (g.DpiX <= 96.2) source = ScaleImage(icon, new Size(16, 16));
            else if (g.DpiX <= 120) source = ScaleImage(icon, new Size(24, 24));
            else if (g.DpiX <= 144) source = ScaleImage(icon, new Size(32, 32));
            else if (g.DpiX > 144) source = ScaleImage(icon, new Size(48, 48));
            return source;
        }

        private static Image ScaleImage(Image imgToResize, Size size)
        {
            //Get the image current width
            int sourceWidth = imgToResize.Width;
            //Get the image current height
            int sourceHeight = imgToResize.Height;
            float nPercent = 0;
            float nPercentW = 0;
            float nPercentH = 0;
            //Calulate  width with new desired size
            nPercentW = (float)size.Width / (float)sourceWidth;
            //Calculate height with new desired size
            nPercentH = (float)size.Height / (float)sourceHeight;
            // The smaller ratio wins so the result fits inside the box with its aspect ratio kept.
            // For example, a 64x32 image into 16x16 gives ratios of 0.25 and 0.5, picks 0.25, and
            // yields 16x8.
            if (nPercentH < nPercentW)
                nPercent = nPercentH;
            else
                nPercent = nPercentW;
            //New Width
            int destWidth = (int)(sourceWidth * nPercent);
            //New Height
            int destHeight = (int)(sourceHeight * nPercent);
            Bitmap b = new Bitmap(destWidth, destHeight);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
            }
            return b;
        }
    }
}
