using System.Windows.Forms;

namespace InterestNet
{
    /// <summary>
    /// Screen splitter slot kept in IntNetCtrls; nothing creates or uses it.
    /// </summary>
    public class ScreenSplitterCtrl : UserControl
    {
    }
}
