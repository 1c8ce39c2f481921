/*
 * Places a module selection control in the inherited top panel and a CSV processing control in the
 * upper-middle panel, each docked to fill, and collapses the remaining panels.
 */
using System.Windows.Forms;

namespace InterestNet
{
  public class ExportModuleCSVParent : ControlTemplate
  {
    private System.ComponentModel.IContainer components = null;
    public ExportModuleSelectCtrl exportModuleSelect;
    public ExportModuleCSVProcessingCtrl exportModuleCSVProcessing;

    public ExportModuleCSVParent()
    {
      InitializeComponent();

      // Collapse the unused lower panels and hide their splitters so only the module selection and
      // processing controls show; this runs after InitializeComponent, which sizes them.
      pnlMidBottom.Height = 0;
      spltrMiddle.Visible = false;
      spltrBottom.Visible = false;
      pnlBottom.Height = 0;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Both child controls are created before layout is suspended so the later Controls.Add calls
    /// have instances to add.
    /// </summary>
    private void InitializeComponent()
    {
      exportModuleSelect = new InterestNet.ExportModuleSelectCtrl();
      exportModuleCSVProcessing = new InterestNet.ExportModuleCSVProcessingCtrl();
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
      this.pnlMidTop.Controls.Add(this.exportModuleCSVProcessing);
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
      // exportModuleCSVProcessing
      // 
      this.exportModuleCSVProcessing.Dock = System.Windows.Forms.DockStyle.Fill;
      this.exportModuleCSVProcessing.EnableProcessing = true;
      this.exportModuleCSVProcessing.Location = new System.Drawing.Point(0, 0);
      this.exportModuleCSVProcessing.Name = "exportF48BaseCaseProcessing";
      this.exportModuleCSVProcessing.Size = new System.Drawing.Size(843, 55);
      this.exportModuleCSVProcessing.TabIndex = 0;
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
  }
}
