/*
 * Builds the compare-files screen from the base template's panels: two file lists side by side at
 * the top, a common-module selector, two per-file module selectors side by side, and a processing
 * strip at the bottom. LoadControl must run after construction and before any splitter moves,
 * because the splitter handlers write through _IC. Column widths persist in the shared compSpltPos
 * object.
 */
using SSC = SystemSizingControl;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace InterestNet
{
    /// <summary>
    /// The main parent control for the Compare Files module.
    /// </summary>
    public class CompFilesParent : ControlTemplate
    {
        /// <summary>
        /// Assigned only in LoadControl.
        /// </summary>
        private IntNetCtrls _IC;

        private System.ComponentModel.IContainer components;
        public CompareFileListOneCtrl compareFileListOne;
        public CompareFileListTwoCtrl compareFileListTwo;
        private Splitter splitter1;
        public CompareCommonModulesSelectCtrl compareCommonModulesSelect;
        private Splitter splitter2;
        public CompareOneModuleSelectCtrl compareOneModuleSelect;
        public CompareTwoModuleSelectCtrl compareTwoModuleSelect;
        public CompareModulesProcessingCtrl compareModulesProcessing;
        private Panel panel1;
        private Label lblHeading;

        public CompFilesParent()
        {
            InitializeComponent();     
        }

        /// <summary>
        /// Initialize the control instance variables and set the list widths
        /// from the saved splitter positions.
        /// </summary>
        public void LoadControl(IntNetCtrls IC)
        {
            _IC = IC;

            // On first use there are no saved positions, so a default object is created before its
            // widths are read.
            if (_IC.MainFrm.SH.compSpltPos == null)
            {
                _IC.MainFrm.SH.compSpltPos = new SSC.CompSplitterPos();
            }

            // Only the left-docked controls get widths; the Fill-docked partners take the
            // remaining space.
            compareFileListOne.Width = _IC.MainFrm.SH.compSpltPos.SplitTop;
            compareOneModuleSelect.Width = _IC.MainFrm.SH.compSpltPos.SplitBot;
        }

        private void splitter1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // The left list ends where the splitter begins, so Left equals that list's width (411
            // gives 411). LoadControl reads this value back.
            _IC.MainFrm.SH.compSpltPos.SplitTop = splitter1.Left;
        }

        private void splitter2_SplitterMoved(object sender, SplitterEventArgs e)
        {
            _IC.MainFrm.SH.compSpltPos.SplitBot = splitter2.Left;
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }


        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CompFilesParent));
            this.compareFileListOne = new CompareFileListOneCtrl();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.compareFileListTwo = new CompareFileListTwoCtrl();
            this.compareCommonModulesSelect = new CompareCommonModulesSelectCtrl();
            this.compareOneModuleSelect = new CompareOneModuleSelectCtrl();
            this.compareTwoModuleSelect = new CompareTwoModuleSelectCtrl();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.compareModulesProcessing = new CompareModulesProcessingCtrl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblHeading = new System.Windows.Forms.Label();
            this.pnlMidBottom.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.pnlMidTop.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMidBottom
            // 
            this.pnlMidBottom.Controls.Add(this.splitter2);
            this.pnlMidBottom.Controls.Add(this.compareTwoModuleSelect);
            this.pnlMidBottom.Controls.Add(this.compareOneModuleSelect);
            this.pnlMidBottom.Location = new System.Drawing.Point(0, 191);
            this.pnlMidBottom.Size = new System.Drawing.Size(843, 170);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.compareModulesProcessing);
            this.pnlBottom.Location = new System.Drawing.Point(0, 367);
            this.pnlBottom.MaximumSize = new System.Drawing.Size(0, 104);
            this.pnlBottom.MinimumSize = new System.Drawing.Size(0, 104);
            this.pnlBottom.Size = new System.Drawing.Size(843, 104);
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.splitter1);
            this.pnlTop.Controls.Add(this.compareFileListTwo);
            this.pnlTop.Controls.Add(this.compareFileListOne);
            this.pnlTop.Controls.Add(this.panel1);
            this.pnlTop.Size = new System.Drawing.Size(843, 234);
            // 
            // spltrTop
            // 
            this.spltrTop.Location = new System.Drawing.Point(0, 234);
            this.spltrTop.Size = new System.Drawing.Size(843, 6);
            // 
            // spltrBottom
            // 
            this.spltrBottom.Location = new System.Drawing.Point(0, 361);
            this.spltrBottom.Size = new System.Drawing.Size(843, 6);
            // 
            // spltrMiddle
            // 
            this.spltrMiddle.Location = new System.Drawing.Point(0, 185);
            this.spltrMiddle.Size = new System.Drawing.Size(843, 6);
            // 
            // pnlMidTop
            // 
            this.pnlMidTop.Controls.Add(this.compareCommonModulesSelect);
            this.pnlMidTop.Size = new System.Drawing.Size(843, 185);
            // 
            // compareFileListOne
            // 
            this.compareFileListOne.CompFileControl = InterestNet.CompFileCtrl.One;
            this.compareFileListOne.Dock = System.Windows.Forms.DockStyle.Left;
            this.compareFileListOne.IC = null;
            this.compareFileListOne.Location = new System.Drawing.Point(0, 24);
            this.compareFileListOne.Name = "compareFileListOne";
            this.compareFileListOne.OldNetting = false;
            this.compareFileListOne.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.compareFileListOne.PasswordOk = true;
            this.compareFileListOne.SelectedFileData = null;
            this.compareFileListOne.Size = new System.Drawing.Size(411, 210);
            this.compareFileListOne.TabIndex = 0;
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(57)))), ((int)(((byte)(117)))));
            this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitter1.Location = new System.Drawing.Point(411, 24);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(6, 210);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            this.splitter1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter1_SplitterMoved);
            // 
            // compareFileListTwo
            // 
            this.compareFileListTwo.CompFileControl = InterestNet.CompFileCtrl.One;
            this.compareFileListTwo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.compareFileListTwo.IC = null;
            this.compareFileListTwo.ListOneFileName = null;
            this.compareFileListTwo.Location = new System.Drawing.Point(411, 24);
            this.compareFileListTwo.Name = "compareFileListTwo";
            this.compareFileListTwo.OldNetting = false;
            this.compareFileListTwo.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.compareFileListTwo.PasswordOk = true;
            this.compareFileListTwo.SelectedFileData = null;
            this.compareFileListTwo.Size = new System.Drawing.Size(432, 210);
            this.compareFileListTwo.TabIndex = 2;
            // 
            // compareCommonModulesSelect
            // 
            this.compareCommonModulesSelect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.compareCommonModulesSelect.Location = new System.Drawing.Point(0, 0);
            this.compareCommonModulesSelect.ModulesSelected = ((System.Collections.Generic.List<int>)(resources.GetObject("compareCommonModulesSelect.ModulesSelected")));
            this.compareCommonModulesSelect.Name = "compareCommonModulesSelect";
            this.compareCommonModulesSelect.SetDescriptionWidth = 150F;
            this.compareCommonModulesSelect.SetGattHotWidth = 119F;
            this.compareCommonModulesSelect.SetJurWidth = 180F;
            this.compareCommonModulesSelect.SetPeriodWidth = 79F;
            this.compareCommonModulesSelect.SetStatusWidth = 125F;
            this.compareCommonModulesSelect.SetTaxTypeWidth = 105F;
            this.compareCommonModulesSelect.SetTinWidth = 100F;
            this.compareCommonModulesSelect.Size = new System.Drawing.Size(843, 185);
            this.compareCommonModulesSelect.TabIndex = 0;
            this.compareCommonModulesSelect.TotalModsSelected = "";
            this.compareCommonModulesSelect.UnlinkedLabel = "Choose common modules to compare:";
            // 
            // compareOneModuleSelect
            // 
            this.compareOneModuleSelect.Dock = System.Windows.Forms.DockStyle.Left;
            this.compareOneModuleSelect.Location = new System.Drawing.Point(0, 0);
            this.compareOneModuleSelect.ModulesSelected = ((System.Collections.Generic.List<int>)(resources.GetObject("compareOneModuleSelect.ModulesSelected")));
            this.compareOneModuleSelect.Name = "compareOneModuleSelect";
            this.compareOneModuleSelect.SetDescriptionWidth = 150F;
            this.compareOneModuleSelect.SetGattHotWidth = 119F;
            this.compareOneModuleSelect.SetJurWidth = 180F;
            this.compareOneModuleSelect.SetPeriodWidth = 79F;
            this.compareOneModuleSelect.SetStatusWidth = 125F;
            this.compareOneModuleSelect.SetTaxTypeWidth = 105F;
            this.compareOneModuleSelect.SetTinWidth = 100F;
            this.compareOneModuleSelect.Size = new System.Drawing.Size(411, 170);
            this.compareOneModuleSelect.TabIndex = 0;
            this.compareOneModuleSelect.TotalModsSelected = "";
            // 
            // compareTwoModuleSelect
            // 
            this.compareTwoModuleSelect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.compareTwoModuleSelect.Location = new System.Drawing.Point(411, 0);
            this.compareTwoModuleSelect.ModulesSelected = ((System.Collections.Generic.List<int>)(resources.GetObject("compareTwoModuleSelect.ModulesSelected")));
            this.compareTwoModuleSelect.Name = "compareTwoModuleSelect";
            this.compareTwoModuleSelect.SetDescriptionWidth = 150F;
            this.compareTwoModuleSelect.SetGattHotWidth = 119F;
            this.compareTwoModuleSelect.SetJurWidth = 180F;
            this.compareTwoModuleSelect.SetPeriodWidth = 79F;
            this.compareTwoModuleSelect.SetStatusWidth = 125F;
            this.compareTwoModuleSelect.SetTaxTypeWidth = 105F;
            this.compareTwoModuleSelect.SetTinWidth = 100F;
            this.compareTwoModuleSelect.Size = new System.Drawing.Size(432, 170);
            this.compareTwoModuleSelect.TabIndex = 1;
            this.compareTwoModuleSelect.TotalModsSelected = "";
            // 
            // splitter2
            // 
            this.splitter2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(57)))), ((int)(((byte)(117)))));
            this.splitter2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitter2.Location = new System.Drawing.Point(411, 0);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(6, 170);
            this.splitter2.TabIndex = 2;
            this.splitter2.TabStop = false;
            this.splitter2.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter2_SplitterMoved);
            // 
            // compareModulesProcessing
            // 
            this.compareModulesProcessing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.compareModulesProcessing.Location = new System.Drawing.Point(0, 0);
            this.compareModulesProcessing.Name = "compareModulesProcessing";
            this.compareModulesProcessing.Size = new System.Drawing.Size(843, 104);
            this.compareModulesProcessing.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblHeading);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(843, 24);
            this.panel1.TabIndex = 3;
            // 
            // lblHeading
            // 
            this.lblHeading.AutoSize = true;
            this.lblHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeading.Location = new System.Drawing.Point(7, 6);
            this.lblHeading.Name = "lblHeading";
            this.lblHeading.Size = new System.Drawing.Size(86, 13);
            this.lblHeading.TabIndex = 0;
            this.lblHeading.Text = "Compare Files";
            // 
            // CompFilesParent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CompFilesParent";
            this.Size = new System.Drawing.Size(843, 711);
            this.pnlMidBottom.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlMidTop.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
