/*
 * Arranges the module screen: the module selection control fills the top panel, the transaction
 * grid fills the upper middle panel, and the options control fills a bottom panel held at a height
 * of 74. The lower middle panel and its splitter are hidden right after the designer layout runs.
 */
using System.Drawing;
using System.Windows.Forms;

namespace InterestNet
{
	public partial class SingleModuleParent : ControlTemplate
	{
		private System.ComponentModel.IContainer components = null;

		public InterestNet.ModuleOptionsCtrl ModOptions;
		public InterestNet.ModuleSelectionCtrl ModSelection;
		public InterestNet.SingleModuleCtrl TransGridCtrl;

		public SingleModuleParent()
		{
			//This call is required by the Windows.Forms Designer.
			InitializeComponent();

			//Hide the middle search results, documents etc stuff
			pnlMidBottom.Visible = false;
			spltrMiddle.Visible = false;
		}

		protected override void Dispose(bool disposing)
		{
			// Takes a QuckFactorCtrl in the first slot out of the lower middle panel before
			// disposal, so it is not disposed along with that panel's other children.
			if (pnlMidBottom.Controls.Count > 0)
			{
				if (pnlMidBottom.Controls[0] is QuckFactorCtrl)
				{
					//Remove the quick factor control
					pnlMidBottom.Controls.RemoveAt(0);
				}
			}

			if (disposing)
			{
				//Clean up any resources being used.
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		//Required by designer
		private void InitializeComponent()
		{
			this.ModOptions = new ModuleOptionsCtrl();
			this.ModSelection = new InterestNet.ModuleSelectionCtrl();
			this.TransGridCtrl = new SingleModuleCtrl();
			this.pnlBottom.SuspendLayout();
			this.pnlTop.SuspendLayout();
			this.pnlMidTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMidBottom
			// 
			this.pnlMidBottom.Location = new System.Drawing.Point(0, 392);
			this.pnlMidBottom.Size = new System.Drawing.Size(843, 28);
			// 
			// pnlBottom
			// 
			this.pnlBottom.Controls.Add(this.ModOptions);
			this.pnlBottom.Location = new System.Drawing.Point(0, 426);
			this.pnlBottom.MaximumSize = new System.Drawing.Size(0, 74);
			this.pnlBottom.MinimumSize = new System.Drawing.Size(0, 74);
			this.pnlBottom.Size = new System.Drawing.Size(843, 74);
			// 
			// pnlTop
			// 
			this.pnlTop.Controls.Add(this.ModSelection);
			this.pnlTop.Size = new System.Drawing.Size(843, 205);
			// 
			// spltrTop
			// 
			this.spltrTop.Location = new System.Drawing.Point(0, 205);
			this.spltrTop.Size = new System.Drawing.Size(843, 6);
			// 
			// spltrBottom
			// 
			this.spltrBottom.Location = new System.Drawing.Point(0, 420);
			this.spltrBottom.Size = new System.Drawing.Size(843, 6);
			// 
			// spltrMiddle
			// 
			this.spltrMiddle.Location = new System.Drawing.Point(0, 386);
			this.spltrMiddle.Size = new System.Drawing.Size(843, 6);
			// 
			// pnlMidTop
			// 
			this.pnlMidTop.Controls.Add(this.TransGridCtrl);
			this.pnlMidTop.Size = new System.Drawing.Size(843, 386);
			// 
			// ModOptions
			// 
			this.ModOptions.BackColor = System.Drawing.Color.Transparent;
			this.ModOptions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ModOptions.Location = new System.Drawing.Point(0, 0);
			this.ModOptions.Name = "ModOptions";
			this.ModOptions.Size = new System.Drawing.Size(843, 74);
			this.ModOptions.TabIndex = 0;
			// 
			// ModSelection
			// 
			this.ModSelection.BackColor = System.Drawing.SystemColors.Control;
			this.ModSelection.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ModSelection.FilteredModList = null;
			this.ModSelection.Location = new System.Drawing.Point(0, 0);
			this.ModSelection.Name = "ModSelection";
			this.ModSelection.Size = new System.Drawing.Size(843, 205);
			this.ModSelection.TabIndex = 0;
			// 
			// TransGridCtrl
			// 
			this.TransGridCtrl.ButtonText = null;
			this.TransGridCtrl.ClearMultiResults = false;
			this.TransGridCtrl.DataChanged = false;
			this.TransGridCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TransGridCtrl.FileTranscripts = null;
			this.TransGridCtrl.JurCD = 0;
			this.TransGridCtrl.Loading = false;
			this.TransGridCtrl.Location = new System.Drawing.Point(0, 0);
			this.TransGridCtrl.ModEditRefresh = false;
			this.TransGridCtrl.Name = "TransGridCtrl";
			this.TransGridCtrl.Processed = false;
			this.TransGridCtrl.RMNo = 0;
			this.TransGridCtrl.RunMeths = null;
			this.TransGridCtrl.RunToDate = 0;
			this.TransGridCtrl.SelectedModule = 0;
			this.TransGridCtrl.SelectedTranscripts = null;
			this.TransGridCtrl.Size = new System.Drawing.Size(843, 386);
			this.TransGridCtrl.StaticINData = null;
			this.TransGridCtrl.TabIndex = 0;
			this.TransGridCtrl.TranFilter = 0;
			// 
			// SingleModuleParent
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "SingleModuleParent";
			this.Size = new System.Drawing.Size(843, 711);
			this.pnlBottom.ResumeLayout(false);
			this.pnlTop.ResumeLayout(false);
			this.pnlMidTop.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
