#pragma warning disable 109
namespace InterestNet
{
    using System.Windows.Forms;
    using System.Drawing;

    public partial class ExportF48BaseCaseParent : ControlTemplate
	{

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        public ExportModuleSelectCtrl exportModuleSelect;
        public ExportF48BaseCaseProcessingCtrl exportF48BaseCaseProcessing;

        /// <summary>
        /// Component Constructor
        /// </summary>
        public ExportF48BaseCaseParent()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            this.pnlMidBottom.Height = 0;
            this.spltrMiddle.Visible = false;
            this.spltrBottom.Visible = false;
            this.pnlBottom.Height = 0;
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
            this.exportModuleSelect = new InterestNet.ExportModuleSelectCtrl();
            this.exportF48BaseCaseProcessing = new InterestNet.ExportF48BaseCaseProcessingCtrl();
            this.pnlTop.SuspendLayout();
            this.pnlMidTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMidBottom
            // 
            this.pnlMidBottom.Location = new System.Drawing.Point(0, 61);
            this.pnlMidBottom.Size = new System.Drawing.Size(843, 100);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Location = new System.Drawing.Point(0, 167);
            this.pnlBottom.Size = new System.Drawing.Size(843, 118);
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.exportModuleSelect);
            this.pnlTop.Size = new System.Drawing.Size(843, 420);
            // 
            // spltrTop
            // 
            this.spltrTop.Location = new System.Drawing.Point(0, 420);
            this.spltrTop.Size = new System.Drawing.Size(843, 6);
            // 
            // spltrBottom
            // 
            this.spltrBottom.Location = new System.Drawing.Point(0, 161);
            this.spltrBottom.Size = new System.Drawing.Size(843, 6);
            // 
            // spltrMiddle
            // 
            this.spltrMiddle.Location = new System.Drawing.Point(0, 55);
            this.spltrMiddle.Size = new System.Drawing.Size(843, 6);
            // 
            // pnlMidTop
            // 
            this.pnlMidTop.Controls.Add(this.exportF48BaseCaseProcessing);
            this.pnlMidTop.Size = new System.Drawing.Size(843, 55);
            // 
            // exportModuleSelect
            // 
            this.exportModuleSelect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.exportModuleSelect.Location = new System.Drawing.Point(0, 0);
            this.exportModuleSelect.Name = "exportModuleSelect";
            this.exportModuleSelect.SetJurWidth = 180F;
            this.exportModuleSelect.Size = new System.Drawing.Size(843, 420);
            this.exportModuleSelect.TabIndex = 0;
            // 
            // exportF48BaseCaseProcessing
            // 
            this.exportF48BaseCaseProcessing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.exportF48BaseCaseProcessing.EnableProcessing = true;
            this.exportF48BaseCaseProcessing.Location = new System.Drawing.Point(0, 0);
            this.exportF48BaseCaseProcessing.Name = "exportF48BaseCaseProcessing";
            this.exportF48BaseCaseProcessing.Size = new System.Drawing.Size(843, 55);
            this.exportF48BaseCaseProcessing.TabIndex = 0;
            // 
            // ExportF48BaseCaseParent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ExportF48BaseCaseParent";
            this.Size = new System.Drawing.Size(843, 711);
            this.pnlTop.ResumeLayout(false);
            this.pnlMidTop.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

		
	}
}
