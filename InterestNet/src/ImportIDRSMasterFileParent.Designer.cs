#pragma warning disable 109
namespace InterestNet
{
    using System.Windows.Forms;
    using System.Drawing;

    public partial class ImportIDRSMasterFileParent : ControlTemplate
	{

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        public ImportPDMIFileDefCtrl importPDMIFileDef;
        public ImportIRSQueryDefCtrl importIRSQueryDef;
        public ImportPDMIMasterProcessCtrl importPDMIMasterProcess;

        /// <summary>
        /// Component Constructor
        /// </summary>
        public ImportIDRSMasterFileParent()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            this.pnlMidBottom.Visible = false;
            this.spltrBottom.Visible = false;
            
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportIDRSMasterFileParent));
            this.importPDMIFileDef = new InterestNet.ImportPDMIFileDefCtrl();
            this.importIRSQueryDef = new InterestNet.ImportIRSQueryDefCtrl();
            this.importPDMIMasterProcess = new InterestNet.ImportPDMIMasterProcessCtrl();
            this.pnlBottom.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.pnlMidTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMidBottom
            // 
            this.pnlMidBottom.Location = new System.Drawing.Point(0, -78);
            this.pnlMidBottom.Size = new System.Drawing.Size(642, 100);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.importPDMIMasterProcess);
            this.pnlBottom.Location = new System.Drawing.Point(0, 25);
            this.pnlBottom.MaximumSize = new System.Drawing.Size(0, 129);
            this.pnlBottom.MinimumSize = new System.Drawing.Size(0, 129);
            this.pnlBottom.Size = new System.Drawing.Size(642, 121);
            this.pnlBottom.TabIndex = 3;
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.importPDMIFileDef);
            this.pnlTop.Size = new System.Drawing.Size(642, 328);
            // 
            // spltrTop
            // 
            this.spltrTop.Location = new System.Drawing.Point(0, 328);
            this.spltrTop.Size = new System.Drawing.Size(642, 6);
            // 
            // spltrBottom
            // 
            this.spltrBottom.Location = new System.Drawing.Point(0, 22);
            this.spltrBottom.Size = new System.Drawing.Size(642, 6);
            // 
            // spltrMiddle
            // 
            this.spltrMiddle.Location = new System.Drawing.Point(0, -81);
            this.spltrMiddle.Size = new System.Drawing.Size(642, 6);
            // 
            // pnlMidTop
            // 
            this.pnlMidTop.Controls.Add(this.importIRSQueryDef);
            this.pnlMidTop.Size = new System.Drawing.Size(642, 0);
            // 
            // importPDMIFileDef
            // 
            this.importPDMIFileDef.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.importPDMIFileDef.Dock = System.Windows.Forms.DockStyle.Fill;
            this.importPDMIFileDef.FilePath = null;
            this.importPDMIFileDef.IC = null;
            this.importPDMIFileDef.Location = new System.Drawing.Point(0, 0);
            this.importPDMIFileDef.Mode = InterestNet.FileMaintMode.Add;
            this.importPDMIFileDef.Name = "importPDMIFileDef";
            this.importPDMIFileDef.NVersion = 7;
            this.importPDMIFileDef.Size = new System.Drawing.Size(642, 328);
            this.importPDMIFileDef.TabIndex = 0;
            // 
            // importIRSQueryDef
            // 
            this.importIRSQueryDef.Dock = System.Windows.Forms.DockStyle.Fill;
            this.importIRSQueryDef.Location = new System.Drawing.Point(0, 0);
            this.importIRSQueryDef.Name = "importIRSQueryDef";
            this.importIRSQueryDef.Size = new System.Drawing.Size(642, 0);
            this.importIRSQueryDef.TabIndex = 0;
            this.importIRSQueryDef.TaxIds = ((System.Collections.Generic.List<string>)(resources.GetObject("importIRSQueryDef.TaxIds")));
            this.importIRSQueryDef.TaxTypes = null;
            // 
            // importPDMIMasterProcess
            // 
            this.importPDMIMasterProcess.Dock = System.Windows.Forms.DockStyle.Fill;
            this.importPDMIMasterProcess.EnableProcessButton = true;
            this.importPDMIMasterProcess.Name = "importPDMIMasterProcess";
            this.importPDMIMasterProcess.ShowDevelopmentOptions = true;
            this.importPDMIMasterProcess.ShowExportRaw = true;
            this.importPDMIMasterProcess.ShowIRSControls = true;
            this.importPDMIMasterProcess.IC = null;
            this.importPDMIMasterProcess.Location = new System.Drawing.Point(0, 0);
            this.importPDMIMasterProcess.Size = new System.Drawing.Size(642, 121);
            this.importPDMIMasterProcess.TabIndex = 0;
            // 
            // ImportIDRSMasterFileParent
            // 
            this.Name = "ImportIDRSMasterFileParent";
            this.Size = new System.Drawing.Size(843, 711);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.pnlBottom.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlMidTop.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

		
	}
}
