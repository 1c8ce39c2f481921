// INNUser, the user the Account Analysis panel (AccountAnalysisCtrl.Designer.cs) asks for its dialogs' style: the program's app object.
global using INNUser = InterestNetSingleton.IntNetAppObj;
using System.Windows.Forms;
using IxdaRix;

namespace InterestNet
{
    /// <summary>
    /// The message dialog the Account Analysis panel (AccountAnalysisCtrl.Designer.cs) names, handed on to the
    /// program's message box. The screen's width and height and the style sheet are not used: the box
    /// takes the program's own placement and look.
    /// </summary>
    public class DMIMsgBoxDlg
    {
        private readonly string _caption;
        private readonly string _text;
        private readonly MessageBoxButtons _buttons;

        /// <summary>
        /// yesNo asks Yes/No, with cancel Yes/No/Cancel; otherwise the box has OK alone.
        /// </summary>
        public DMIMsgBoxDlg(int width, int height, string caption, string text, bool yesNo, bool cancel, bool ok, string css)
        {
            _caption = caption;
            _text = text;
            _buttons = yesNo ? (cancel ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.YesNo) : MessageBoxButtons.OK;
        }

        /// <summary>
        /// The caller's preset result. An answer to Yes/No buttons replaces it; OK alone leaves it.
        /// </summary>
        public DialogResult DialogResult { get; set; }

        public DialogResult ShowDialog()
        {
            DialogResult r = DMICustomMessageBox.DMIMessageBox.Show(_text, _caption, _buttons,
                _buttons == MessageBoxButtons.OK ? MessageBoxIcon.Exclamation : MessageBoxIcon.Question);
            if (_buttons != MessageBoxButtons.OK)
                DialogResult = r;
            return r;
        }
    }

    /// <summary>
    /// ValidateAndNotify, as the Account Analysis panel names it: the program's date box holds it as
    /// DateValid, and reports an invalid entry through its DmiInvalidDate event itself.
    /// </summary>
    public static class DMIDateBoxValidation
    {
        public static bool ValidateAndNotify(this DMIDateBox box)
        {
            return box.DateValid;
        }
    }
}
