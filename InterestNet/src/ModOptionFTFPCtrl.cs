/*
 * Adapts the inherited options panel by hiding the transaction-options label and exposing the
 * reports link's enabled state as ReportsEnabled.
 */
using System.Windows.Forms;

namespace InterestNet
{
    public partial class ModOptionFTFPCtrl: ModuleOptionsCtrl
    {
        public ModOptionFTFPCtrl()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates this label's layout and text.
            lblTransOptions.Visible = false;
        }

        public bool ReportsEnabled
        {
            get { return linkLblReports.Enabled; }
            set { linkLblReports.Enabled = value; }
        }       

    }
}
