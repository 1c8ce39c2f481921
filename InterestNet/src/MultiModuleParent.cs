/*
 * Fills the panels inherited from ControlTemplate with four docked controls: module selection on
 * top, the no-netting list mid-top, the netting list mid-bottom, and processing at the bottom.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;



namespace InterestNet
{
	public class MultiModuleParent : ControlTemplate
	{
		private IContainer components;
		
		#region Controls
		
		public MultiModuleProcessingCtrl MultiModProc;
		public MultModuleSelectionCtrl MultiModeSel;
		public SelectedModulesNettingCtrl SelectedNet;
		public SelectedModulesNoNetCtrl SelectNoNet;
		
		#endregion
		
		
		public MultiModuleParent() : base()
		{
			InitializeComponent();

			// Runs after InitializeComponent, so the netting list and its splitter start hidden
			// and the no-netting list shows alone.
			pnlMidBottom.Visible = false;
			spltrMiddle.Visible = false; //the splitter between mid top and mid bottom panels
			
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent(){
			this.MultiModProc = new InterestNet.MultiModuleProcessingCtrl();
			this.MultiModeSel = new InterestNet.MultModuleSelectionCtrl();
			this.SelectNoNet = new InterestNet.SelectedModulesNoNetCtrl();
			this.SelectedNet = new InterestNet.SelectedModulesNettingCtrl();
			this.pnlMidBottom.SuspendLayout();
			this.pnlBottom.SuspendLayout();
			this.pnlTop.SuspendLayout();
			this.pnlMidTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMidBottom
			// 
			this.pnlMidBottom.Controls.Add(this.SelectedNet);
			this.pnlMidBottom.Location = new System.Drawing.Point(0, 212);
			this.pnlMidBottom.Size = new System.Drawing.Size(843, 167);
			// 
			// pnlBottom
			// 
			this.pnlBottom.Controls.Add(this.MultiModProc);
			this.pnlBottom.Location = new System.Drawing.Point(0, 385);
			this.pnlBottom.MaximumSize = new System.Drawing.Size(0, 80);
			this.pnlBottom.MinimumSize = new System.Drawing.Size(0, 80);
			this.pnlBottom.Size = new System.Drawing.Size(843, 80);
			// 
			// pnlTop
			// 
			this.pnlTop.Controls.Add(this.MultiModeSel);
			this.pnlTop.Size = new System.Drawing.Size(843, 230);
			// 
			// spltrTop
			// 
			this.spltrTop.Location = new System.Drawing.Point(0, 240);
			this.spltrTop.Size = new System.Drawing.Size(843, 6);
			// 
			// spltrBottom
			// 
			this.spltrBottom.Location = new System.Drawing.Point(0, 379);
			this.spltrBottom.Size = new System.Drawing.Size(843, 6);
			// 
			// spltrMiddle
			// 
			this.spltrMiddle.Location = new System.Drawing.Point(0, 206);
			this.spltrMiddle.Size = new System.Drawing.Size(843, 6);
			// 
			// pnlMidTop
			// 
			this.pnlMidTop.Controls.Add(this.SelectNoNet);
			this.pnlMidTop.Size = new System.Drawing.Size(843, 206);
			// 
			// MultiModProc
			// 
			this.MultiModProc.CompOpts = null;
			this.MultiModProc.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MultiModProc.EnableLicenseTaxID = true;
			this.MultiModProc.EnableReportsButton = true;
			this.MultiModProc.IC = null;
			this.MultiModProc.LicenseTaxIDVisible = true;
			this.MultiModProc.Location = new System.Drawing.Point(0, 0);
			this.MultiModProc.Name = "MultiModProc";
			this.MultiModProc.NetBenResult = 0d;
			this.MultiModProc.NettingLicense = false;
			this.MultiModProc.NettingOn = false;
			this.MultiModProc.NettingResult = 0d;
			this.MultiModProc.PostEnable = true;
			this.MultiModProc.RemovePostEnable = true;
			this.MultiModProc.RequireCompute = false;
			this.MultiModProc.RMNo = ((short)(0));
			this.MultiModProc.RunMeths = null;
			this.MultiModProc.RunToDate = ((int)(0));
			this.MultiModProc.Size = new System.Drawing.Size(843, 80);
			this.MultiModProc.TabIndex = 0;
			// 
			// MultiModeSel
			// 
			this.MultiModeSel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MultiModeSel.Location = new System.Drawing.Point(0, 0);
			this.MultiModeSel.Name = "MultiModeSel";
			this.MultiModeSel.Size = new System.Drawing.Size(843, 240);
			this.MultiModeSel.TabIndex = 0;
			this.MultiModeSel.TotalModsSelected = "";
			// 
			// SelectNoNet
			// 
			this.SelectNoNet.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SelectNoNet.Location = new System.Drawing.Point(0, 0);
			this.SelectNoNet.Name = "SelectNoNet";
			this.SelectNoNet.SelectedModules = null;
			this.SelectNoNet.SelJur = null;
			this.SelectNoNet.Size = new System.Drawing.Size(843, 206);
			this.SelectNoNet.TabIndex = 0;
			// 
			// SelectedNet
			// 
			this.SelectedNet.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SelectedNet.Location = new System.Drawing.Point(0, 0);
			this.SelectedNet.Name = "SelectedNet";
			this.SelectedNet.PanelRatio = 0.456d;
			this.SelectedNet.SelectedModules = null;
			this.SelectedNet.SelJur = null;
			this.SelectedNet.Size = new System.Drawing.Size(843, 167);
			this.SelectedNet.TabIndex = 0;
			// 
			// MultiModuleParent
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "MultiModuleParent";
			this.Size = new System.Drawing.Size(843, 711);
			this.pnlMidBottom.ResumeLayout(false);
			this.pnlBottom.ResumeLayout(false);
			this.pnlTop.ResumeLayout(false);
			this.pnlMidTop.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
