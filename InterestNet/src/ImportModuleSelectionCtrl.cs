/*
 * Adapts the inherited module-selection grid for import. The jurisdiction filter is hidden and the
 * select button becomes a disabled Process button. A click hands the inherited selectingMods list
 * to processSelectedModules subscribers instead of running the base action.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DMICustomMessageBox;
using TPSPlugInLib;

namespace InterestNet
{
    public partial class ImportModuleSelectionCtrl : MultModuleSelectionCtrl
    {
        public delegate void ProcessSelectedModulesDlgt(List<int> selectedMods);
        private ProcessSelectedModulesDlgt processSelectedModulesDlgt = null;
        public event ProcessSelectedModulesDlgt processSelectedModules
        {
            add { processSelectedModulesDlgt += value; }
            remove { processSelectedModulesDlgt -= value; }
        }

        public ImportModuleSelectionCtrl()
        {
            InitializeComponent();
            lblJurs.Visible = false;
            cmbJuris.Visible = false;
            chkViewAll.Visible = false;
            panel1.Height /= 2;
            btnSelect.Text = "Process";
            btnSelect.Enabled = false;
        }

        /// <summary>
        /// Column 2 is the Jurisdiction column set up in the designer; the parent control sets this
        /// to 180.
        /// </summary>
        public float SetJurWidth
        {
            get { return GridMods_Sheet1.Columns[2].Width; }
            set { GridMods_Sheet1.Columns[2].Width = value; }
        }

        protected override void btnSelect_Click(object sender, EventArgs e)
        {
            // Subscribers receive the list itself, not a copy.
            processSelectedModulesDlgt(selectingMods);
        }
    }
}
