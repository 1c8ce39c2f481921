/*
 * Hosts the accuracy-related penalty section in the ControlTemplate layout, filling its inherited
 * panels with a module selector, the penalty list, its detail view and an options strip. A
 * sizeControlMidBot subscriber sizes the penalty list once on load and again whenever the list's
 * splitter moves. On validating, unsaved list edits prompt a save, discard or stay choice that is
 * routed back to the list control.
 */
using System;
using System.Windows.Forms;

namespace InterestNet
{
    /// <summary>
    /// Accuracy-related penalty screen section. The penalty list is docked above its splitter, and
    /// the detail view fills the rest of the middle panel.
    /// </summary>
    public class AccuracyRelatedParent : ControlTemplate
    {
        /// <summary>
        /// Raised with the control to size, its Name and the sizing mode; nothing is sized when no
        /// handler is attached.
        /// </summary>
        public event SizeControlMidBotDlgt sizeControlMidBot;

        public AccuracyRelatedParent()
        {
            InitializeComponent();
        }

        private void AccuracyRelatedParent_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Mono validates the panel again while it is being disposed (its parent removes it);
            // .NET does not, and the penalty's data is already released then.
            if (Disposing)
            {
                return;
            }
            // The list control is both the one asked to save or discard and the one refocused when
            // the user stays.
            AccRSelectPenaltyCtrl sender2 = accRSelectPenalty;
            if (accRSelectPenalty.SaveEnabled)
            {
                DialogResult dialogResult = DMICustomMessageBox.DMIMessageBox.Show(this, "Save changes to Accuracy Related Penalty data?", "Unsaved Changes", 
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dialogResult == DialogResult.Yes)
                {
                    accRSelectPenalty.btnSave_Click(null, null);
                }
                else if (dialogResult == DialogResult.No)
                {
                    accRSelectPenalty.btnCancel_Click("OnExit", null);
                }
                else
                {
                    // Cancel keeps the user on this section with the unsaved edits kept, and
                    // returns focus to the list.
                    accRSelectPenalty.CancelExitMethod(sender2);
                    e.Cancel = true;
                    sender2.Focus();
                }
            }
        }

        /// <summary>
        /// base.OnValidating raises Validating, so the handler above has already run here;
        /// resetting Cancel afterwards means no Cancel set by a handler reaches the caller.
        /// </summary>
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            base.OnValidating(e);
            e.Cancel = false;
        }

        private void spltrMiddle_Move(object sender, EventArgs e)
        {
        }

        public void AccuracyRelatedParent_Load(object sender, EventArgs e)
        {
            if (this.sizeControlMidBot != null)
            {
                // pnlMidTop.Controls holds its children in the order they were added:
                // spltrPenalty, accRPenaltyDetail, accRSelectPenalty, so index 2 is the penalty
                // list. Adding or reordering children changes which control gets sized.
                this.sizeControlMidBot(this.pnlMidTop.Controls[2], this.pnlMidTop.Controls[2].Name, SystemSizingControl.ControlSizesAction.Standard);
            }
        }

        private void spltrPenalty_Move(object sender, EventArgs e)
        {
            // Skips sizing while the section is hidden or its middle panel has no children.
            if (this.sizeControlMidBot != null && Visible && pnlMidTop.Controls.Count > 0)
            {
                // Sizes the penalty list to fit the detail area each time the divider between them
                // moves.
                this.sizeControlMidBot(this.pnlMidTop.Controls[2], this.pnlMidTop.Controls[2].Name, SystemSizingControl.ControlSizesAction.SizeToDetailSize);
            }
        }

        /// <summary>
        /// Releases the designer components before the base class disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The panels and the top, middle and bottom splitters come from ControlTemplate and are
        /// only resized here. WinForms docks the last-added child first, so in pnlMidTop the list
        /// takes the top 212 pixels, spltrPenalty sits just below it, and the detail view fills
        /// what is left. pnlBottom's equal minimum and maximum pin its height at 74.
        /// </summary>
        private void InitializeComponent()
        {
            this.penModSelect = new PenaltyModuleSelectionCtrl();
            this.accRSelectPenalty = new AccRSelectPenaltyCtrl();
            this.accRPenaltyDetail = new AccRPenaltyDetailCtrl();
            this.modOptionAccRelPenalty = new ModOptionAccRelPenaltyCtrl();
            this.spltrPenalty = new System.Windows.Forms.Splitter();
            this.pnlBottom.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.pnlMidTop.SuspendLayout();
            base.SuspendLayout();

            pnlMidBottom.Location = new System.Drawing.Point(0, 500);
            pnlMidBottom.Size = new System.Drawing.Size(843, 23);

            pnlBottom.Controls.Add(modOptionAccRelPenalty);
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
            this.spltrMiddle.Move += new System.EventHandler(this.spltrMiddle_Move);

            pnlMidTop.Controls.Add(spltrPenalty);
            pnlMidTop.Controls.Add(accRPenaltyDetail);
            pnlMidTop.Controls.Add(accRSelectPenalty);
            pnlMidTop.Size = new System.Drawing.Size(843, 494);

            this.penModSelect.BackColor = System.Drawing.SystemColors.Control;
            this.penModSelect.Dock = DockStyle.Fill;
            this.penModSelect.FilteredModList = null;
            this.penModSelect.Location = new System.Drawing.Point(0, 0);
            this.penModSelect.Name = "penModSelect";
            this.penModSelect.Size = new System.Drawing.Size(843, 102);
            this.penModSelect.TabIndex = 0;

            this.accRSelectPenalty.Dock = DockStyle.Top;
            this.accRSelectPenalty.Location = new System.Drawing.Point(0, 0);
            this.accRSelectPenalty.Name = "accRSelectPenalty";
            this.accRSelectPenalty.Size = new System.Drawing.Size(843, 212);
            this.accRSelectPenalty.TabIndex = 0;

            this.accRPenaltyDetail.BackColor = System.Drawing.Color.Silver;
            this.accRPenaltyDetail.Dock = DockStyle.Fill;
            this.accRPenaltyDetail.Loading = false;
            this.accRPenaltyDetail.Location = new System.Drawing.Point(0, 212);
            this.accRPenaltyDetail.ModOption = null;
            this.accRPenaltyDetail.Name = "accRPenaltyDetail";
            this.accRPenaltyDetail.PenNo = 0;
            this.accRPenaltyDetail.Size = new System.Drawing.Size(843, 282);
            this.accRPenaltyDetail.TabIndex = 0;

            this.modOptionAccRelPenalty.BackColor = System.Drawing.Color.Transparent;
            this.modOptionAccRelPenalty.Dock = DockStyle.Fill;
            this.modOptionAccRelPenalty.Location = new System.Drawing.Point(0, 0);
            this.modOptionAccRelPenalty.Name = "modOptionAccRelPenalty";
            this.modOptionAccRelPenalty.ReportsEnabled = true;
            this.modOptionAccRelPenalty.Size = new System.Drawing.Size(843, 74);
            this.modOptionAccRelPenalty.TabIndex = 0;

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
            this.Name = "AccuracyRelatedParent";
            this.Size = new System.Drawing.Size(843, 711);
            this.Load += new System.EventHandler(this.AccuracyRelatedParent_Load);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.AccuracyRelatedParent_Validating);
            this.pnlBottom.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlMidTop.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Handler arguments: the control to size, its Name, and whether to apply standard sizes or
        /// fit it to the detail area.
        /// </summary>
        public delegate void SizeControlMidBotDlgt(Control ctrl, string name, SystemSizingControl.ControlSizesAction action);

        private System.ComponentModel.IContainer components;

        public PenaltyModuleSelectionCtrl penModSelect;

        public AccRPenaltyDetailCtrl accRPenaltyDetail;

        public AccRSelectPenaltyCtrl accRSelectPenalty;

        public ModOptionAccRelPenaltyCtrl modOptionAccRelPenalty;

        public Splitter spltrPenalty;
    }
}
