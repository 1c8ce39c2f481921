namespace InterestNet {
  partial class EasyInterestParent {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
            this.easyInterestModule = new InterestNet.EasyInterestModuleCtrl();
            this.easyInterestTrans = new InterestNet.EasyInterestTransCtrl();
            this.easyInterestReports = new InterestNet.EasyInterestReportsCtrl();
            this.pnlBottom.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.pnlMidTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMidBottom
            // 
            this.pnlMidBottom.Size = new System.Drawing.Size(843, 100);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.easyInterestReports);
            this.pnlBottom.MaximumSize = new System.Drawing.Size(0, 174);
            this.pnlBottom.MinimumSize = new System.Drawing.Size(0, 174);
            this.pnlBottom.Size = new System.Drawing.Size(843, 174);
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.easyInterestModule);
            this.pnlTop.Size = new System.Drawing.Size(843, 246);
            // 
            // spltrTop
            // 
            this.spltrTop.Location = new System.Drawing.Point(0, 246);
            this.spltrTop.Size = new System.Drawing.Size(843, 6);
            // 
            // spltrBottom
            // 
            this.spltrBottom.Size = new System.Drawing.Size(843, 6);
            // 
            // spltrMiddle
            // 
            this.spltrMiddle.Size = new System.Drawing.Size(843, 6);
            // 
            // pnlMidTop
            // 
            this.pnlMidTop.Controls.Add(this.easyInterestTrans);
            this.pnlMidTop.Size = new System.Drawing.Size(843, 173);
            // 
            // easyInterestModule
            // 
            this.easyInterestModule.CancelEnabled = true;
            this.easyInterestModule.Dock = System.Windows.Forms.DockStyle.Fill;
            this.easyInterestModule.IC = null;
            this.easyInterestModule.Location = new System.Drawing.Point(0, 0);
            this.easyInterestModule.Name = "easyInterestModule";
            this.easyInterestModule.RMNo = 0;
            this.easyInterestModule.SaveEnabled = true;
            this.easyInterestModule.Size = new System.Drawing.Size(843, 246);
            this.easyInterestModule.TabIndex = 0;
            // 
            // easyInterestTrans
            // 
            this.easyInterestTrans.Dock = System.Windows.Forms.DockStyle.Fill;
            this.easyInterestTrans.IC = null;
            this.easyInterestTrans.Location = new System.Drawing.Point(0, 0);
            this.easyInterestTrans.ModNo = 0;
            this.easyInterestTrans.Name = "easyInterestTrans";
            this.easyInterestTrans.Processed = false;
            this.easyInterestTrans.RunToDate = 0;
            this.easyInterestTrans.Size = new System.Drawing.Size(843, 173);
            this.easyInterestTrans.TabIndex = 0;
            // 
            // easyInterestReports
            // 
            this.easyInterestReports.ConvertEnabled = true;
            this.easyInterestReports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.easyInterestReports.Location = new System.Drawing.Point(0, 0);
            this.easyInterestReports.Name = "easyInterestReports";
            this.easyInterestReports.Size = new System.Drawing.Size(843, 174);
            this.easyInterestReports.TabIndex = 0;
            // 
            // EasyInterestParent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "EasyInterestParent";
            this.Size = new System.Drawing.Size(843, 711);
            this.pnlBottom.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlMidTop.ResumeLayout(false);
            this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Module Control shown in the top section of the form
    /// (ie- Save, Cancel, etc.)
    /// </summary>
    public EasyInterestModuleCtrl easyInterestModule;
    /// <summary>
    /// This is the Middle Section where the Numbers for the 
    /// Easy Interest Module are found
    /// </summary>
    public EasyInterestTransCtrl easyInterestTrans;

    /// <summary>
    /// Shows the user the report options in the bottom section
    /// </summary>
    public EasyInterestReportsCtrl easyInterestReports;
  }
}
