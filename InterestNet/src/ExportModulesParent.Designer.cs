#pragma warning disable 109
namespace InterestNet
{
    using System.Windows.Forms;
    using System.Drawing;

    public partial class ExportModulesParent : ControlTemplate
	{

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        public ExportModuleSelectCtrl exportModuleSelect;
        public ExportModuleFileDefCtrl exportModuleFileDef;
        public ExportModuleProcessingCtrl exportModuleProcessing;

        /// <summary>
        /// Component Constructor
        /// </summary>
        public ExportModulesParent()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            this.pnlMidBottom.Height = 0;
            this.spltrMiddle.Visible = false;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportModulesParent));
            this.exportModuleSelect = new InterestNet.ExportModuleSelectCtrl();
            this.exportModuleFileDef = new InterestNet.ExportModuleFileDefCtrl();
            this.exportModuleProcessing = new InterestNet.ExportModuleProcessingCtrl();
            this.pnlBottom.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.pnlMidTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMidBottom
            // 
            this.pnlMidBottom.Location = new System.Drawing.Point(0, 242);
            this.pnlMidBottom.Size = new System.Drawing.Size(843, 100);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.exportModuleProcessing);
            this.pnlBottom.Location = new System.Drawing.Point(0, 348);
            this.pnlBottom.MaximumSize = new System.Drawing.Size(0, 115);
            this.pnlBottom.MinimumSize = new System.Drawing.Size(0, 115);
            this.pnlBottom.Size = new System.Drawing.Size(843, 115);
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.exportModuleSelect);
            this.pnlTop.Size = new System.Drawing.Size(843, 242);
            // 
            // spltrTop
            // 
            this.spltrTop.Location = new System.Drawing.Point(0, 242);
            this.spltrTop.Size = new System.Drawing.Size(843, 6);
            // 
            // spltrBottom
            // 
            this.spltrBottom.Location = new System.Drawing.Point(0, 342);
            this.spltrBottom.Size = new System.Drawing.Size(843, 6);
            // 
            // spltrMiddle
            // 
            this.spltrMiddle.Location = new System.Drawing.Point(0, 236);
            this.spltrMiddle.Size = new System.Drawing.Size(843, 6);
            // 
            // pnlMidTop
            // 
            this.pnlMidTop.Controls.Add(this.exportModuleFileDef);
            this.pnlMidTop.Size = new System.Drawing.Size(843, 236);
            // 
            // exportModuleSelect
            // 
            this.exportModuleSelect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.exportModuleSelect.Location = new System.Drawing.Point(0, 0);
            this.exportModuleSelect.Name = "exportModuleSelect";
            this.exportModuleSelect.SetJurWidth = 180f;
            this.exportModuleSelect.Size = new System.Drawing.Size(843, 242);
            this.exportModuleSelect.TabIndex = 0;
            this.exportModuleSelect.TotalModsSelected = "";
            // 
            // exportModuleFileDef
            // 
            this.exportModuleFileDef.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.exportModuleFileDef.Dock = System.Windows.Forms.DockStyle.Fill;
            this.exportModuleFileDef.FilePath = null;
            this.exportModuleFileDef.IC = null;
            this.exportModuleFileDef.Location = new System.Drawing.Point(0, 0);
            this.exportModuleFileDef.Mode = InterestNet.FileMaintMode.Add;
            this.exportModuleFileDef.Name = "exportModuleFileDef";
            this.exportModuleFileDef.NVersion = 7;
            this.exportModuleFileDef.Size = new System.Drawing.Size(843, 236);
            this.exportModuleFileDef.TabIndex = 0;
            // 
            // exportModuleProcessing
            // 
            this.exportModuleProcessing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.exportModuleProcessing.EnableProcessing = false;
            this.exportModuleProcessing.Location = new System.Drawing.Point(0, 0);
            this.exportModuleProcessing.Name = "exportModuleProcessing";
            this.exportModuleProcessing.Size = new System.Drawing.Size(843, 115);
            this.exportModuleProcessing.TabIndex = 0;
            // 
            // ExportModulesParent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ExportModulesParent";
            this.Size = new System.Drawing.Size(843, 711);
            this.pnlBottom.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlMidTop.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

		
	}
}
