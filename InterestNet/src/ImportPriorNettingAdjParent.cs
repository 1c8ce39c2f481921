/*
 * Shows an import screen with only a file list and a module selection, collapsing the lower panels
 * and splitters that the base template provides.
 */
using System.Windows.Forms;

namespace InterestNet
{
    public partial class ImportPriorNettingAdjParent : ControlTemplate
    {
        #region Constructor

        public ImportPriorNettingAdjParent()
		{
            InitializeComponent();

            pnlBottom.Height = 0;
            pnlMidBottom.Height = 0;
            spltrBottom.Visible = false;
            spltrMiddle.Visible = false;
            // Must follow InitializeComponent, which creates the child controls whose designer
            // heights (342 and 177) these panels take.
            pnlTop.Height = ImportFileList.Height;
            pnlMidTop.Height = ImportModuleSelection.Height;
           
		}

        #endregion
    }
}
