/*
 * Turns the module edit control into a read-only viewer. The constructor hides the save button,
 * makes both comment boxes read-only, and walks every control inside three panels so that entering
 * any of them sends focus to the left tab control and check boxes become read-only. The base
 * class's validation and invalid-date handlers are overridden with empty bodies, so those checks
 * do nothing in this view. The load handler retitles the header.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using IxdaRix;

namespace InterestNet
{
    public partial class ModuleViewCtrl : ModuleEditCtrl
    {
        // Methods

        #region Methods

        public  ModuleViewCtrl()
        {
            InitializeComponent();
            ButtonIconsizer.SizeIcons(this);
            this.btnSave.Visible = false;

            // Only controls nested in these three panels get the focus redirect; controls
            // elsewhere keep normal focus behaviour.
            SetControlEnter(pnlModSum);
            SetControlEnter(pnlNetStat);
            SetControlEnter(pnlGattLcu);

            rtbComments.ReadOnly = true;
            rtbInternalComments.ReadOnly = true;

            tabControlLeft.SelectedTab = GATTtab;

            
        }



        private void ModuleViewCtrl_Load(object sender, EventArgs e)
        {
            //Shows the view heading text in the top menu bar

            lblModHeader.Text = "View Module Settings";


        }

        public override void ModuleEditCtrl_Validating(object sender, CancelEventArgs e)
        {
        }

        protected override void mskCourtDT_DmiInvalidDate(object sender, IxdaRix.DMIDateBox.DmiInvalidDateArgs e)
        {
        }

        protected override void mskGATTDate_DmiInvalidDate(object sender, IxdaRix.DMIDateBox.DmiInvalidDateArgs e)
        {
        }

        protected override void mskLCUDate_DmiInvalidDate(object sender, IxdaRix.DMIDateBox.DmiInvalidDateArgs e)
        {
        }

        protected override void mskLCUDate2_DmiInvalidDate(object sender, IxdaRix.DMIDateBox.DmiInvalidDateArgs e)
        {
        }

        protected override void mskStartDateOver_DmiInvalidDate(object sender, IxdaRix.DMIDateBox.DmiInvalidDateArgs e)
        {
        }

        protected override void mskStartDateUnder_DmiInvalidDate(object sender, IxdaRix.DMIDateBox.DmiInvalidDateArgs e)
        {
        }



        private void SetControlEnter(Control c)
        {
            // Depth-first: each child gets the handler before its own children are visited, and a
            // control with no children ends that branch. The panel passed in is not given the
            // handler itself.
            foreach (Control cnt in c.Controls)
            {
                SetEnter(cnt);

                if (cnt.HasChildren)
                {
                    SetControlEnter(cnt);//use recursion to get controls from subsequent panels
                }
            }
        }

        private void SetEnter(Control c)
        {
            // Attaches one handler per call, so walking the same panel twice would attach it
            // twice.
            c.Enter += new EventHandler(c_Enter);

            if (c is MECheckBox)
            {
                MECheckBox chk = (MECheckBox)c;
                chk.ReadOnly = true;
            }
        }

        void c_Enter(object sender, EventArgs e)
        {
            // Pushing focus away as soon as a field is entered keeps the user from typing into it.
            tabControlLeft.Focus();
        }



        #endregion
    }
}
