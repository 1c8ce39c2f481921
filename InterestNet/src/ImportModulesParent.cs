/*
 * Collapses the template's two lower panels and their splitters, leaving the file list above the
 * module grid, with each remaining panel sized to its child control.
 */
using System.Windows.Forms;

namespace InterestNet
{
    public partial class ImportModulesParent : ControlTemplate
    {
        public ImportModulesParent()
        {
            InitializeComponent();

            pnlBottom.Height = 0;
            pnlMidBottom.Height = 0;
            spltrBottom.Visible = false;
            spltrMiddle.Visible = false;
            pnlTop.Height = ImportFileList.Height;
            pnlMidTop.Height = ImportModuleSelection.Height;
        }
    }
}
