#pragma warning disable 109
namespace InterestNet
{
    using System.Windows.Forms;
    using System.Drawing;

    public partial class FailureToDepositParent : ControlTemplate
	{

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        public PenaltyModuleSelectionCtrl penModSelect;
        public ModOptionsFTDPenalty ModOptionFTDPenalty;
		public FTDGeneral ftdGeneral1;

        /// <summary>
        /// Component Constructor
        /// </summary>
        public FailureToDepositParent()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            this.pnlMidBottom.Visible = false;
            this.spltrMiddle.Visible = false;
		}

        /// <summary>
        /// Form Validating event handler, used to prompt user to save unsaved changes upon module switch.
        /// </summary>
        private void FailureToDepositParent_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Mono validates the panel again while it is being disposed (its parent removes it);
            // .NET does not, and the penalty's data is already released then.
            if (Disposing)
            {
                return;
            }
            FTDGeneral ftd = this.ftdGeneral1;
            if (ftd.btnSave.Enabled)
            {
                DialogResult x = DMICustomMessageBox.DMIMessageBox.Show(this, "Save Changes?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (x == DialogResult.Yes)
                {
                    ftdGeneral1.btnSave_Click(null, null);
                }
                else if (x == DialogResult.No)
                {
                    ftdGeneral1.btnCancel_Click(null, null);
                }
                else
                {
                    ftdGeneral1.CancelExitMethod(ftd);
                    e.Cancel = true;
                    ftd.Focus();
                }
            }
        }

        /// <summary>
        /// Form Validation event override
        /// </summary>
        /// <param name="e">Cancel Event Args</param>
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            base.OnValidating(e);
            e.Cancel = false;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if (disposing && (components != null))
			{
			    components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FailureToDepositParent));
            this.ftdGeneral1 = new InterestNet.FTDGeneral();
            this.penModSelect = new InterestNet.PenaltyModuleSelectionCtrl();
            this.ModOptionFTDPenalty = new InterestNet.ModOptionsFTDPenalty();
            this.pnlBottom.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.pnlMidTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMidBottom
            // 
            this.pnlMidBottom.Location = new System.Drawing.Point(0, 418);
            this.pnlMidBottom.Size = new System.Drawing.Size(846, 10);
            this.pnlMidBottom.Visible = false;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.ModOptionFTDPenalty);
            this.pnlBottom.Location = new System.Drawing.Point(0, 431);
            this.pnlBottom.MaximumSize = new System.Drawing.Size(0, 74);
            this.pnlBottom.MinimumSize = new System.Drawing.Size(0, 74);
            this.pnlBottom.Size = new System.Drawing.Size(846, 72);
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.penModSelect);
            this.pnlTop.Size = new System.Drawing.Size(846, 205);
            // 
            // spltrTop
            // 
            this.spltrTop.Location = new System.Drawing.Point(0, 205);
            this.spltrTop.Size = new System.Drawing.Size(846, 6);
            // 
            // spltrBottom
            // 
            this.spltrBottom.Location = new System.Drawing.Point(0, 428);
            this.spltrBottom.Size = new System.Drawing.Size(846, 6);
            // 
            // spltrMiddle
            // 
            this.spltrMiddle.Location = new System.Drawing.Point(0, 415);
            this.spltrMiddle.Size = new System.Drawing.Size(846, 6);
            this.spltrMiddle.Visible = false;
            // 
            // pnlMidTop
            // 
            this.pnlMidTop.Controls.Add(this.ftdGeneral1);
            this.pnlMidTop.Size = new System.Drawing.Size(846, 415);
            // 
            // ftdGeneral1
            // 
            this.ftdGeneral1.ActiveCalcs = null;
            this.ftdGeneral1.BackColor = System.Drawing.Color.Gainsboro;
            this.ftdGeneral1.CompOptimizedResults = null;
            this.ftdGeneral1.CompRegularResults = null;
            this.ftdGeneral1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ftdGeneral1.Location = new System.Drawing.Point(0, 0);
            this.ftdGeneral1.Name = "ftdGeneral1";
            this.ftdGeneral1.Penalties = null;
            this.ftdGeneral1.Size = new System.Drawing.Size(846, 425);
            this.ftdGeneral1.TabIndex = 0;
            this.ftdGeneral1.UseShortTranCodes = false;
            // 
            // penModSelect
            // 
            this.penModSelect.BackColor = System.Drawing.SystemColors.Control;
            this.penModSelect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.penModSelect.FilteredModList = null;
            this.penModSelect.Location = new System.Drawing.Point(0, 0);
            this.penModSelect.Name = "penModSelect";
            this.penModSelect.Size = new System.Drawing.Size(846, 205);
            this.penModSelect.TabIndex = 0;
            // 
            // ModOptionFTDPenalty
            // 
            this.ModOptionFTDPenalty.BackColor = System.Drawing.Color.Transparent;
            this.ModOptionFTDPenalty.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ModOptionFTDPenalty.Location = new System.Drawing.Point(0, 0);
            this.ModOptionFTDPenalty.Name = "ModOptionFTDPenalty";
            this.ModOptionFTDPenalty.Size = new System.Drawing.Size(846, 72);
            this.ModOptionFTDPenalty.TabIndex = 0;
            // 
            // FailureToDepositParent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "FailureToDepositParent";
            this.Size = new System.Drawing.Size(843, 711);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.FailureToDepositParent_Validating);
            this.pnlBottom.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlMidTop.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion


    }
}
