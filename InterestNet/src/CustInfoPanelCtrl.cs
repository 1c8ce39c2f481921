using System.Windows.Forms;

namespace InterestNet
{
    /// <summary>
    /// Customer information panel of the right-hand panel. Mainform2 finds it by its Name and
    /// hides it while another screen is in the panel, showing it again when that screen leaves;
    /// the close check of FormNav skips it.
    /// </summary>
    public class CustInfoPanelCtrl : UserControl
    {
        public CustInfoPanelCtrl()
        {
            this.Name = "CustInfoPanelCtrl";
        }
    }
}
