using System.Drawing;
using System.Windows.Forms;

namespace InterestNet
{
    /// <summary>
    /// Splash laid over the given screen area (top, left, height, width), shown by FtpUpdate when the
    /// system update is left to the IRS-managed install; a click closes it.
    /// </summary>
    public class IRSSplashFrm : Form
    {
        public IRSSplashFrm(int top, int left, int height, int width, bool topMost)
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.Manual;
            this.ShowInTaskbar = false;
            this.Bounds = new Rectangle(left, top, width, height);
            this.TopMost = topMost;
            this.Click += (sender, e) => this.Close();
        }
    }
}
