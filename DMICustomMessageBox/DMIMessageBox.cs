/*
 * Every overload ends in the six-argument owner overload, which calls MessageBox.Show and returns
 * its result. Overloads that take fewer arguments fill in an empty caption, the OK button, no icon
 * and the first button as the default. The owner-less overloads pass a null owner, and the
 * position overload passes a hidden form it creates at the given point. QUAMERAMessageBox adds no
 * members, so static calls made through it reach these same methods.
 */
using System.Windows.Forms;

namespace DMICustomMessageBox
{
    /// <summary>
    /// The suite's message box: shows a modal message, owned by the given window when there is one,
    /// and returns the button the user chose.
    /// </summary>
    public class DMIMessageBox
    {
        /// <summary>
        /// A null owner makes the final overload use the MessageBox.Show form that takes no owner
        /// window.
        /// </summary>
        public static DialogResult Show(string text)
        { return Show(null, text, "", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1); }

        public static DialogResult Show(string text, string caption)
        { return Show(null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1); }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        { return Show(null, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1); }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        { return Show(null, text, caption, buttons, icon, MessageBoxDefaultButton.Button1); }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        { return Show(null, text, caption, buttons, icon, defaultButton); }

        /// <summary>Shows the message for a window at the given screen position (its left and top).</summary>
        public static DialogResult Show(int left, int top, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // The anchor is a 1-by-1, borderless, fully transparent form kept out of the taskbar,
            // placed at left and top by the Manual start position; it gives the box an owner
            // window at that point.
            using (Form anchor = new Form { StartPosition = FormStartPosition.Manual, Left = left, Top = top, Width = 1, Height = 1, ShowInTaskbar = false, FormBorderStyle = FormBorderStyle.None, Opacity = 0 })
            {
                // Showing the anchor creates its window before it is passed on as the owner.
                anchor.Show();
                // Show blocks until the user answers, so the using block disposes the anchor only
                // after the box has closed.
                return Show(anchor, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// These overloads pass the given owner on unchanged; only a null owner takes the
        /// owner-less path.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text)
        { return Show(owner, text, "", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1); }

        public static DialogResult Show(IWin32Window owner, string text, string caption)
        { return Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1); }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        { return Show(owner, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1); }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        { return Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1); }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            // Either branch returns the button the user pressed, for example DialogResult.OK for a
            // plain OK box.
            return owner == null
                ? MessageBox.Show(text, caption, buttons, icon, defaultButton)
                : MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
        }
    }
}

namespace QUAMERACustomMessageBox
{
    /// <summary>The same message box under the name part of the suite calls it by.</summary>
    public class QUAMERAMessageBox : DMICustomMessageBox.DMIMessageBox
    {
    }
}
