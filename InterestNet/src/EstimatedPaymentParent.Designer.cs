namespace InterestNet
{
    /// <summary>
    /// Mimics the Estimated Payment Overall Portion of the FCDU
    /// </summary>
    partial class EstimatedPaymentParent
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.EstPayPart124 = new InterestNet.EstimatedPaymentParts124Ctrl();
            this.ModuleSelection = new InterestNet.EstimatedPayModuleSelectionCtrl();
            this.modOptionEstPenalty = new InterestNet.ModOptionEstPenaltyCtrl();
            this.pnlBottom.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.pnlMidTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMidBottom
            // 
            this.pnlMidBottom.Location = new System.Drawing.Point(0, 423);
            this.pnlMidBottom.Size = new System.Drawing.Size(843, 100);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.modOptionEstPenalty);
            this.pnlBottom.Location = new System.Drawing.Point(0, 529);
            this.pnlBottom.MaximumSize = new System.Drawing.Size(0, 74);
            this.pnlBottom.MinimumSize = new System.Drawing.Size(0, 74);
            this.pnlBottom.Size = new System.Drawing.Size(843, 74);
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.ModuleSelection);
            this.pnlTop.Size = new System.Drawing.Size(843, 102);
            // 
            // spltrTop
            // 
            this.spltrTop.Location = new System.Drawing.Point(0, 102);
            this.spltrTop.Size = new System.Drawing.Size(843, 6);
            // 
            // spltrBottom
            // 
            this.spltrBottom.Location = new System.Drawing.Point(0, 523);
            this.spltrBottom.Size = new System.Drawing.Size(843, 6);
            // 
            // spltrMiddle
            // 
            this.spltrMiddle.Location = new System.Drawing.Point(0, 417);
            this.spltrMiddle.Size = new System.Drawing.Size(843, 6);
            // 
            // pnlMidTop
            // 
            this.pnlMidTop.Controls.Add(this.EstPayPart124);
            this.pnlMidTop.Size = new System.Drawing.Size(843, 417);
            // 
            // EstPayPart124
            // 
            this.EstPayPart124.CancelEnabled = false;
            this.EstPayPart124.CurrentModuleNo = 0;
            this.EstPayPart124.CurrModuleDesc = null;
            this.EstPayPart124.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EstPayPart124.IC = null;
            this.EstPayPart124.Location = new System.Drawing.Point(0, 0);
            this.EstPayPart124.Name = "EstPayPart124";
            this.EstPayPart124.SaveEnabled = false;
            this.EstPayPart124.Size = new System.Drawing.Size(843, 417);
            this.EstPayPart124.TabIndex = 0;
            // 
            // ModuleSelection
            // 
            this.ModuleSelection.BackColor = System.Drawing.SystemColors.Control;
            this.ModuleSelection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ModuleSelection.FilteredModList = null;
            this.ModuleSelection.Location = new System.Drawing.Point(0, 0);
            this.ModuleSelection.Name = "ModuleSelection";
            this.ModuleSelection.Size = new System.Drawing.Size(843, 102);
            this.ModuleSelection.TabIndex = 0;
            // 
            // modOptionEstPenalty
            // 
            this.modOptionEstPenalty.BackColor = System.Drawing.Color.Transparent;
            this.modOptionEstPenalty.DisasterReliefEnabled = true;
            this.modOptionEstPenalty.Dock = System.Windows.Forms.DockStyle.Fill;
            this.modOptionEstPenalty.FormsEnabled = true;
            this.modOptionEstPenalty.Location = new System.Drawing.Point(0, 0);
            this.modOptionEstPenalty.Name = "modOptionEstPenalty";
            this.modOptionEstPenalty.ReportsEnabled = true;
            this.modOptionEstPenalty.ScheduleAEnabled = true;
            this.modOptionEstPenalty.Size = new System.Drawing.Size(843, 74);
            this.modOptionEstPenalty.TabIndex = 0;
            // 
            // EstimatedPaymentParent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "EstimatedPaymentParent";
            this.Size = new System.Drawing.Size(843, 711);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.EstimatedPaymentParent_Validating);
            this.pnlBottom.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlMidTop.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// middle section of the Estimated Payment Overall Form
        /// </summary>
        public InterestNet.EstimatedPaymentParts124Ctrl EstPayPart124;

        /// <summary>
        /// top menu of Estimated Pay Overall Form
        /// </summary>
        public EstimatedPayModuleSelectionCtrl ModuleSelection;

        /// <summary>
        /// options (ie - Reports, Schedule A, Disaster Relief, Forms) in the bottom section
        /// </summary>
        public ModOptionEstPenaltyCtrl modOptionEstPenalty;              

    }
}
