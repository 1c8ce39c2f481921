/*
 * Extends the base options control by hiding its heading label after setup and exposing whether
 * the reports link is enabled.
 */
namespace InterestNet
{
    public partial class ModOptionAccRelPenaltyCtrl : ModuleOptionsCtrl
    {
        public ModOptionAccRelPenaltyCtrl()
        {
            InitializeComponent();

            // This must come after InitializeComponent, which sets up this label.
            lblTransOptions.Visible = false;
        }

        public bool ReportsEnabled
        {
            get => linkLblReports.Enabled;
            set => linkLblReports.Enabled = value;
        }
    }
}
