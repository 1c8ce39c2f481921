using System;
using System.Windows.Forms;

// ClipboardEventArgs and MyTextBox, used by InterestNet (013) and by this library; they stand here because 013
// references this library, and keep their namespace so 013's uses still bind.
namespace InterestNet
{
    public class ClipboardEventArgs : EventArgs
    {
        public string ClipboardText { get; set; }

        public ClipboardEventArgs(string clipboardText)
        {
            ClipboardText = clipboardText;
        }
    }

    /// <summary>
    /// A TextBox that raises Pasted with the clipboard text whenever it receives WM_PASTE.
    /// </summary>
    public class MyTextBox : TextBox
    {
        public event EventHandler<ClipboardEventArgs> Pasted;
        const int WM_PASTE = 0x0302;

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_PASTE)
            {
                var handler = Pasted;
                if (handler != null)
                {
                    // Clipboard.GetText returns an empty string when the clipboard holds no text,
                    // so the handlers' length test then skips splitting.
                    handler(this, new ClipboardEventArgs(Clipboard.GetText()));
                }
            }

            // The Pasted handlers run before the default paste, so the normal paste into the
            // focused box still happens after they have filled the boxes.
            base.WndProc(ref m);
        }
    }
}
