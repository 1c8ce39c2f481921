/*
 * Puts together one screen section from the module selector, the penalty list, the penalty detail
 * and the option links, and passes the penalty list's resizing to whatever handler is subscribed
 * to sizeControlMidBot. On load the list is sized with the standard action, and each move of the
 * splitter below it resizes it to the detail size. When the section is validated with unsaved
 * penalty edits, it asks the user to save, discard or stay.
 */
using System;
using System.Windows.Forms;

namespace InterestNet
{
    /// <summary>
    /// Failure to file / failure to pay penalty screen section. The module list sits on top, the
    /// penalty list is docked above its splitter with the penalty detail filling the rest of the
    /// middle panel, and the option links are at the bottom.
    /// </summary>
    public class FTFPParentCtrl : ControlTemplate
    {
        /// <summary>
        /// Optional; both raisers check it for null, so with no subscriber the penalty list keeps
        /// its designed height of 212.
        /// </summary>
        public event SizeControlMidBotDlgt sizeControlMidBot;

        public FTFPParentCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on Validating, which the constructor hooks up through InitializeComponent.
        /// </summary>
        private void FTFPParentCtrl_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Mono validates the panel again while it is being disposed (its parent removes it);
            // .NET does not, and the penalty's data is already released then.
            if (Disposing)
            {
                return;
            }
            // The penalty list is both the one asked to save or discard and the one refocused when
            // the user stays.
            AccRSelectPenaltyCtrl sender2 = ftfpSelectPenalty;
            // Save and cancel are both enabled only after an edit in the detail control, whose
            // SaveEnable turns the two on together, so a list with only one of them enabled raises
            // no prompt.
            if (ftfpSelectPenalty.SaveEnabled && ftfpSelectPenalty.CancelEnabled)
            {
                DialogResult dialogResult = DMICustomMessageBox.DMIMessageBox.Show(this, "Save changes in FTF/FTP Penalty data?", "Unsaved Changes",
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dialogResult == DialogResult.Yes)
                {
                    // Yes saves through the list's own save handler, and No discards through its
                    // cancel handler. The section is then left in either case.
                    ftfpSelectPenalty.btnSave_Click(null, null);
                }
                else if (dialogResult == DialogResult.No)
                {
                    ftfpSelectPenalty.btnCancel_Click("OnExit", null);
                }
                else
                {
                    ftfpSelectPenalty.CancelExitMethod(sender2);
                    e.Cancel = true;
                    sender2.Focus();
                }
            }
        }

        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            base.OnValidating(e);
            e.Cancel = false;
        }

        /// <summary>
        /// Public and also wired to Load, so the parent can run it again to restore the standard
        /// size.
        /// </summary>
        public void FTFPParentCtrl_Load(object sender, EventArgs e)
        {
            if (this.sizeControlMidBot != null)
            {
                // pnlMidTop.Controls holds spltrPenalty, ftfpPenaltyDetail, ftfpSelectPenalty in
                // that order, so index 2 is the penalty list.
                this.sizeControlMidBot(this.pnlMidTop.Controls[2], this.pnlMidTop.Controls[2].Name, SystemSizingControl.ControlSizesAction.Standard);
            }
        }

        /// <summary>
        /// Only resizes while the section is shown, so splitter moves during layout before the
        /// first show are ignored.
        /// </summary>
        private void spltrPenalty_Move(object sender, EventArgs e)
        {
            if (this.sizeControlMidBot != null && Visible && pnlMidTop.Controls.Count > 0)
            {
                this.sizeControlMidBot(this.pnlMidTop.Controls[2], this.pnlMidTop.Controls[2].Name, SystemSizingControl.ControlSizesAction.SizeToDetailSize);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.penModSelect = new PenaltyModuleSelectionCtrl();
            this.ftfpSelectPenalty = new FTFPSelectPenaltyCtrl();
            this.ftfpPenaltyDetail = new FTFPPenaltyDetailCtrl();
            this.modOptionFTFP = new ModOptionFTFPCtrl();
            this.spltrPenalty = new System.Windows.Forms.Splitter();
            this.pnlBottom.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.pnlMidTop.SuspendLayout();
            base.SuspendLayout();

            pnlMidBottom.Location = new System.Drawing.Point(0, 500);
            pnlMidBottom.Size = new System.Drawing.Size(843, 23);

            pnlBottom.Controls.Add(modOptionFTFP);
            pnlBottom.Location = new System.Drawing.Point(0, 529);
            pnlBottom.MaximumSize = new System.Drawing.Size(0, 74);
            pnlBottom.MinimumSize = new System.Drawing.Size(0, 74);
            pnlBottom.Size = new System.Drawing.Size(843, 74);

            pnlTop.Controls.Add(penModSelect);
            pnlTop.Size = new System.Drawing.Size(843, 102);

            spltrTop.Location = new System.Drawing.Point(0, 102);
            spltrTop.Size = new System.Drawing.Size(843, 6);

            spltrBottom.Location = new System.Drawing.Point(0, 523);
            spltrBottom.Size = new System.Drawing.Size(843, 6);

            spltrMiddle.Location = new System.Drawing.Point(0, 494);
            spltrMiddle.Size = new System.Drawing.Size(843, 6);

            pnlMidTop.Controls.Add(spltrPenalty);
            pnlMidTop.Controls.Add(ftfpPenaltyDetail);
            pnlMidTop.Controls.Add(ftfpSelectPenalty);
            pnlMidTop.Size = new System.Drawing.Size(843, 494);

            this.penModSelect.BackColor = System.Drawing.SystemColors.Control;
            this.penModSelect.Dock = DockStyle.Fill;
            this.penModSelect.FilteredModList = null;
            this.penModSelect.Location = new System.Drawing.Point(0, 0);
            this.penModSelect.Name = "penModSelect";
            this.penModSelect.Size = new System.Drawing.Size(843, 102);
            this.penModSelect.TabIndex = 0;

            this.ftfpSelectPenalty.Dock = DockStyle.Top;
            this.ftfpSelectPenalty.Location = new System.Drawing.Point(0, 0);
            this.ftfpSelectPenalty.Name = "ftfpSelectPenalty";
            this.ftfpSelectPenalty.Size = new System.Drawing.Size(843, 212);
            this.ftfpSelectPenalty.TabIndex = 0;

            this.ftfpPenaltyDetail.BackColor = System.Drawing.Color.Silver;
            this.ftfpPenaltyDetail.Dock = DockStyle.Fill;
            this.ftfpPenaltyDetail.Loading = false;
            this.ftfpPenaltyDetail.Location = new System.Drawing.Point(0, 212);
            this.ftfpPenaltyDetail.Name = "ftfpPenaltyDetail";
            this.ftfpPenaltyDetail.PenNo = 0;
            this.ftfpPenaltyDetail.Size = new System.Drawing.Size(843, 282);
            this.ftfpPenaltyDetail.TabIndex = 0;

            this.modOptionFTFP.BackColor = System.Drawing.Color.Transparent;
            this.modOptionFTFP.Dock = DockStyle.Fill;
            this.modOptionFTFP.Location = new System.Drawing.Point(0, 0);
            this.modOptionFTFP.Name = "modOptionFTFP";
            this.modOptionFTFP.ReportsEnabled = true;
            this.modOptionFTFP.Size = new System.Drawing.Size(843, 74);
            this.modOptionFTFP.TabIndex = 0;

            this.spltrPenalty.BackColor = System.Drawing.Color.FromArgb(17, 57, 117);
            this.spltrPenalty.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.spltrPenalty.Dock = DockStyle.Top;
            this.spltrPenalty.Location = new System.Drawing.Point(0, 212);
            this.spltrPenalty.Name = "spltrPenalty";
            this.spltrPenalty.Size = new System.Drawing.Size(843, 6);
            this.spltrPenalty.TabIndex = 1;
            this.spltrPenalty.TabStop = false;
            this.spltrPenalty.Move += new System.EventHandler(this.spltrPenalty_Move);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "FTFPParentCtrl";
            this.Size = new System.Drawing.Size(843, 711);
            this.Load += new System.EventHandler(this.FTFPParentCtrl_Load);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.FTFPParentCtrl_Validating);
            this.pnlBottom.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlMidTop.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Receives the control to size, its Name as a key, and which sizing rule to apply.
        /// </summary>
        public delegate void SizeControlMidBotDlgt(Control ctrl, string name, SystemSizingControl.ControlSizesAction action);

        private System.ComponentModel.IContainer components;

        public PenaltyModuleSelectionCtrl penModSelect;

        public FTFPPenaltyDetailCtrl ftfpPenaltyDetail;

        public FTFPSelectPenaltyCtrl ftfpSelectPenalty;

        public ModOptionFTFPCtrl modOptionFTFP;

        public Splitter spltrPenalty;
    }
}
