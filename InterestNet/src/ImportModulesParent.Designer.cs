using System.ComponentModel;
using System.Windows.Forms;

namespace InterestNet
{
    partial class ImportModulesParent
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
            this.ImportModuleSelection = new InterestNet.ImportModuleSelectionCtrl();
            this.ImportFileList = new ImportFileListCtrl();
            this.pnlTop.SuspendLayout();
            this.pnlMidTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMidBottom
            // 
            this.pnlMidBottom.Location = new System.Drawing.Point(0, 183);
            this.pnlMidBottom.Size = new System.Drawing.Size(843, 100);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Location = new System.Drawing.Point(0, 289);
            this.pnlBottom.Size = new System.Drawing.Size(843, 74);
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.ImportFileList);
            this.pnlTop.Size = new System.Drawing.Size(843, 342);
            // 
            // spltrTop
            // 
            this.spltrTop.Location = new System.Drawing.Point(0, 342);
            this.spltrTop.Size = new System.Drawing.Size(843, 6);
            // 
            // spltrBottom
            // 
            this.spltrBottom.Location = new System.Drawing.Point(0, 283);
            this.spltrBottom.Size = new System.Drawing.Size(843, 6);
            // 
            // spltrMiddle
            // 
            this.spltrMiddle.Location = new System.Drawing.Point(0, 177);
            this.spltrMiddle.Size = new System.Drawing.Size(843, 6);
            // 
            // pnlMidTop
            // 
            this.pnlMidTop.Controls.Add(this.ImportModuleSelection);
            this.pnlMidTop.Size = new System.Drawing.Size(843, 177);
            // 
            // ImportModuleSelection
            // 
            this.ImportModuleSelection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ImportModuleSelection.Location = new System.Drawing.Point(0, 0);
            this.ImportModuleSelection.Name = "ImportModuleSelection";
            this.ImportModuleSelection.SetJurWidth = 180F;
            this.ImportModuleSelection.Size = new System.Drawing.Size(843, 177);
            this.ImportModuleSelection.TabIndex = 0;
            this.ImportModuleSelection.TotalModsSelected = "";
            // 
            // ImportFileList
            // 
            this.ImportFileList.CompFileControl = CompFileCtrl.One;
            this.ImportFileList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ImportFileList.IC = null;
            this.ImportFileList.Location = new System.Drawing.Point(0, 0);
            this.ImportFileList.Name = "ImportFileList";
            this.ImportFileList.OldNetting = false;
            this.ImportFileList.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.ImportFileList.PasswordOk = true;
            this.ImportFileList.Size = new System.Drawing.Size(843, 342);
            this.ImportFileList.TabIndex = 0;
            // 
            // ImportModulesParent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ImportModulesParent";
            this.Size = new System.Drawing.Size(843, 711);
            this.pnlTop.ResumeLayout(false);
            this.pnlMidTop.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        public ImportModuleSelectionCtrl ImportModuleSelection;
        public ImportFileListCtrl ImportFileList;
    }
}
