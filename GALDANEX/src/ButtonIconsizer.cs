/*
 * Rescales button images to a square icon size picked from the horizontal DPI of the drawing
 * surface: 16, 24, 32 or 48 pixels. SizeIcons walks a control tree and replaces each button's
 * Image in place. Resizer returns a scaled copy of one image for callers that have no button. Both
 * use ScaleImage, which keeps the aspect ratio.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;


namespace GALDANEX
{
    public static class ButtonIconsizer
    {
        public static void SizeIcons(Control c)
        {
            // Recurses into every child, so buttons nested inside panels or group boxes are
            // reached at any depth.
            foreach (Control x in c.Controls)
            {
                SetIcon(x);
                if (c.HasChildren)
                    SizeIcons(x);
            }

        }

        /// <summary>
        /// Set the Icon size accordingly to the screen DPI
        /// </summary>
        /// <param name="c"></param>
        private static void SetIcon(Control c)
        {
            if (c is Button)
            {
                Button b = (Button)c;

                // Buttons without an image are left alone.
                if (b.Image != null)
                {
                    Graphics g = b.CreateGraphics();

                    // At 96 DPI (100% scaling) the icon is 16 pixels, 120 DPI gives 24 and 144
                    // gives 32; any DPI above 144 gives 48.
                    if (g.DpiX <= 96.2f)
                        b.Image = ScaleImage(b.Image, new Size(16, 16));

                    else if (g.DpiX <= 120f)
                        b.Image = ScaleImage(b.Image, new Size(24, 24));

                    else if (g.DpiX <= 144f)
                        b.Image = ScaleImage(b.Image, new Size(32, 32));

                    else if (g.DpiX > 144f)
                        b.Image = ScaleImage(b.Image, new Size(48, 48));
                }
            }
        }

        public static Image Resizer(Image icon)
        {
            Image Resized = icon;
            // This throwaway Button only supplies a Graphics object so that the screen DPI can be
            // read.
            Button b = new Button();
            Graphics g = b.CreateGraphics();

            if (g.DpiX <= 96.2f)
                Resized = ScaleImage(icon, new Size(16, 16));

            else if (g.DpiX <= 120f)
                Resized = ScaleImage(icon, new Size(24, 24));

            else if (g.DpiX <= 144f)
                Resized = ScaleImage(icon, new Size(32, 32));

            else if (g.DpiX > 144f)
                Resized = ScaleImage(icon, new Size(48, 48));

            return Resized;     
           
        }


        /// <summary>
        /// resize of the image
        /// </summary>
        /// <param name="imgToResize"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        private static Image ScaleImage(Image imgToResize, Size size)
        {
            int sourceWidth = imgToResize.Width;
            int sourceHeight = imgToResize.Height;

            float nPercent = 0f;
            float nPercentW = 0f;
            float nPercentH = 0f;

            nPercentW = ((float)size.Width / (float)sourceWidth);
            nPercentH = ((float)size.Height / (float)sourceHeight);

            // The smaller ratio wins, so the image fits inside the target square without
            // distortion. A 64x32 source aimed at 16x16 gives ratios 0.25 and 0.5, so 0.25 is used
            // and the result is 16x8.
            if (nPercentH < nPercentW)
                nPercent = nPercentH;
            else
                nPercent = nPercentW;

            // Truncating to int can give 0 for a very thin source, and the Bitmap constructor
            // throws when a dimension is zero.
            int destWidth = (int)(sourceWidth * nPercent);
            int destHeight = (int)(sourceHeight * nPercent);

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
