namespace InterestNet
{
    partial class SystemOptionsHostFrm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SystemOptionsHostFrm));
            this.tabCtrl = new System.Windows.Forms.TabControl();
            this.tbSystemOpts = new System.Windows.Forms.TabPage();
            this.sprdSysOpts = new FarPoint.Win.Spread.FpSpread();
            this.sprdSysOpts_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.col73sizer = new System.Windows.Forms.Label();
            this.col314sizer = new System.Windows.Forms.Label();
            this.col117h20sizer = new System.Windows.Forms.Label();
            this.col60sizer = new System.Windows.Forms.Label();
            this.col155sizer = new System.Windows.Forms.Label();
            this.col303sizer = new System.Windows.Forms.Label();
            this.col321sizer = new System.Windows.Forms.Label();
            this.tbRunMethods = new System.Windows.Forms.TabPage();
            this.fpSpread1 = new FarPoint.Win.Spread.FpSpread();
            this.fpSpread1_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.tabCtrl.SuspendLayout();
            this.tbSystemOpts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprdSysOpts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdSysOpts_Sheet1)).BeginInit();
            this.tbRunMethods.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread1_Sheet1)).BeginInit();
            this.SuspendLayout();
            // 
            // tabCtrl
            // 
            this.tabCtrl.Controls.Add(this.tbSystemOpts);
            this.tabCtrl.Controls.Add(this.tbRunMethods);
            this.tabCtrl.Location = new System.Drawing.Point(14, 41);
            this.tabCtrl.Name = "tabCtrl";
            this.tabCtrl.SelectedIndex = 0;
            this.tabCtrl.Size = new System.Drawing.Size(671, 218);
            this.tabCtrl.TabIndex = 30;
            // 
            // tbSystemOpts
            // 
            this.tbSystemOpts.Controls.Add(this.sprdSysOpts);
            this.tbSystemOpts.Controls.Add(this.col73sizer);
            this.tbSystemOpts.Controls.Add(this.col314sizer);
            this.tbSystemOpts.Controls.Add(this.col117h20sizer);
            this.tbSystemOpts.Controls.Add(this.col60sizer);
            this.tbSystemOpts.Controls.Add(this.col155sizer);
            this.tbSystemOpts.Controls.Add(this.col303sizer);
            this.tbSystemOpts.Controls.Add(this.col321sizer);
            this.tbSystemOpts.Location = new System.Drawing.Point(4, 22);
            this.tbSystemOpts.Name = "tbSystemOpts";
            this.tbSystemOpts.Padding = new System.Windows.Forms.Padding(3);
            this.tbSystemOpts.Size = new System.Drawing.Size(663, 192);
            this.tbSystemOpts.TabIndex = 0;
            this.tbSystemOpts.Text = "Assign System Options";
            this.tbSystemOpts.UseVisualStyleBackColor = true;
            // 
            // sprdSysOpts
            // 
            this.sprdSysOpts.AccessibleDescription = "";
            this.sprdSysOpts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sprdSysOpts.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.sprdSysOpts.Location = new System.Drawing.Point(3, 3);
            this.sprdSysOpts.Name = "sprdSysOpts";
            this.sprdSysOpts.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.sprdSysOpts_Sheet1});
            this.sprdSysOpts.Size = new System.Drawing.Size(657, 186);
            this.sprdSysOpts.TabIndex = 0;
            this.sprdSysOpts.ButtonClicked += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.sprdSysOpts_ButtonClicked);
            this.sprdSysOpts.ComboCloseUp += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.sprdSysOpts_ComboCloseUp);
            // 
            // sprdSysOpts_Sheet1
            // 
            this.sprdSysOpts_Sheet1.Reset();
            this.sprdSysOpts_Sheet1.SheetName = "Sheet1";
            this.sprdSysOpts_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.sprdSysOpts_Sheet1.ColumnCount = 3;
            this.sprdSysOpts_Sheet1.RowCount = 0;
            this.sprdSysOpts_Sheet1.ActiveColumnIndex = -1;
            this.sprdSysOpts_Sheet1.ActiveRowIndex = -1;
            this.sprdSysOpts_Sheet1.ColumnHeader.Cells.Get(0, 0).Value = "OptionCode";
            this.sprdSysOpts_Sheet1.ColumnHeader.Cells.Get(0, 1).Value = "Option ";
            this.sprdSysOpts_Sheet1.ColumnHeader.Cells.Get(0, 2).Value = "Current Setting";
            this.sprdSysOpts_Sheet1.Columns.Get(0).Label = "OptionCode";
            this.sprdSysOpts_Sheet1.Columns.Get(0).Width = 73F;
            this.sprdSysOpts_Sheet1.Columns.Get(1).Label = "Option ";
            this.sprdSysOpts_Sheet1.Columns.Get(1).Width = 321F;
            this.sprdSysOpts_Sheet1.Columns.Get(2).Label = "Current Setting";
            this.sprdSysOpts_Sheet1.Columns.Get(2).Width = 314F;
            this.sprdSysOpts_Sheet1.RestrictRows = true;
            this.sprdSysOpts_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.sprdSysOpts_Sheet1.RowHeader.Visible = false;
            this.sprdSysOpts_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // col73sizer
            // 
            this.col73sizer.Location = new System.Drawing.Point(340, 41);
            this.col73sizer.Name = "col73sizer";
            this.col73sizer.Size = new System.Drawing.Size(73, 20);
            this.col73sizer.TabIndex = 5;
            this.col73sizer.Text = "label1";
            // 
            // col314sizer
            // 
            this.col314sizer.Location = new System.Drawing.Point(313, 55);
            this.col314sizer.Name = "col314sizer";
            this.col314sizer.Size = new System.Drawing.Size(422, 20);
            this.col314sizer.TabIndex = 7;
            this.col314sizer.Text = "label1";
            // 
            // col117h20sizer
            // 
            this.col117h20sizer.Location = new System.Drawing.Point(371, 101);
            this.col117h20sizer.Name = "col117h20sizer";
            this.col117h20sizer.Size = new System.Drawing.Size(117, 18);
            this.col117h20sizer.TabIndex = 1;
            this.col117h20sizer.Text = "label1";
            // 
            // col60sizer
            // 
            this.col60sizer.Location = new System.Drawing.Point(273, 86);
            this.col60sizer.Name = "col60sizer";
            this.col60sizer.Size = new System.Drawing.Size(60, 20);
            this.col60sizer.TabIndex = 2;
            this.col60sizer.Text = "label1";
            // 
            // col155sizer
            // 
            this.col155sizer.Location = new System.Drawing.Point(273, 121);
            this.col155sizer.Name = "col155sizer";
            this.col155sizer.Size = new System.Drawing.Size(155, 20);
            this.col155sizer.TabIndex = 3;
            this.col155sizer.Text = "label1";
            // 
            // col303sizer
            // 
            this.col303sizer.Location = new System.Drawing.Point(249, 141);
            this.col303sizer.Name = "col303sizer";
            this.col303sizer.Size = new System.Drawing.Size(303, 20);
            this.col303sizer.TabIndex = 4;
            this.col303sizer.Text = "label1";
            // 
            // col321sizer
            // 
            this.col321sizer.Location = new System.Drawing.Point(111, 55);
            this.col321sizer.Name = "col321sizer";
            this.col321sizer.Size = new System.Drawing.Size(213, 20);
            this.col321sizer.TabIndex = 6;
            this.col321sizer.Text = "label1";
            // 
            // tbRunMethods
            // 
            this.tbRunMethods.Controls.Add(this.fpSpread1);
            this.tbRunMethods.Location = new System.Drawing.Point(4, 22);
            this.tbRunMethods.Name = "tbRunMethods";
            this.tbRunMethods.Padding = new System.Windows.Forms.Padding(3);
            this.tbRunMethods.Size = new System.Drawing.Size(663, 192);
            this.tbRunMethods.TabIndex = 1;
            this.tbRunMethods.Text = "Enable / Disable Custom Run Methods ";
            this.tbRunMethods.UseVisualStyleBackColor = true;
            // 
            // fpSpread1
            // 
            this.fpSpread1.AccessibleDescription = "";
            this.fpSpread1.BackColor = System.Drawing.SystemColors.Control;
            this.fpSpread1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fpSpread1.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.fpSpread1.Location = new System.Drawing.Point(3, 3);
            this.fpSpread1.Name = "fpSpread1";
            this.fpSpread1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.fpSpread1.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.fpSpread1_Sheet1});
            this.fpSpread1.Size = new System.Drawing.Size(657, 186);
            this.fpSpread1.TabIndex = 23;
            this.fpSpread1.TextTipFetch += new FarPoint.Win.Spread.TextTipFetchEventHandler(this.fpSpread1_TextTipFetch);
            this.fpSpread1.ButtonClicked += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.fpSpread1_ButtonClicked);
            // 
            // fpSpread1_Sheet1
            // 
            this.fpSpread1_Sheet1.Reset();
            this.fpSpread1_Sheet1.SheetName = "Sheet1";
            this.fpSpread1_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.fpSpread1_Sheet1.ColumnCount = 5;
            this.fpSpread1_Sheet1.RowCount = 0;
            this.fpSpread1_Sheet1.ActiveColumnIndex = -1;
            this.fpSpread1_Sheet1.ActiveRowIndex = -1;
            this.fpSpread1_Sheet1.ColumnHeader.AutoText = FarPoint.Win.Spread.HeaderAutoText.Numbers;
            this.fpSpread1_Sheet1.ColumnHeader.Cells.Get(0, 0).Value = "RMNo";
            this.fpSpread1_Sheet1.ColumnHeader.Cells.Get(0, 1).Value = "Enable/Disable";
            this.fpSpread1_Sheet1.ColumnHeader.Cells.Get(0, 2).Value = "Type";
            this.fpSpread1_Sheet1.ColumnHeader.Cells.Get(0, 3).Value = "Description";
            this.fpSpread1_Sheet1.ColumnHeader.Cells.Get(0, 4).Value = "Comments";
            this.fpSpread1_Sheet1.Columns.Get(0).Label = "RMNo";
            this.fpSpread1_Sheet1.Columns.Get(0).Visible = false;
            this.fpSpread1_Sheet1.Columns.Get(1).Label = "Enable/Disable";
            this.fpSpread1_Sheet1.Columns.Get(1).Width = 117F;
            this.fpSpread1_Sheet1.Columns.Get(3).Label = "Description";
            this.fpSpread1_Sheet1.Columns.Get(3).Width = 155F;
            this.fpSpread1_Sheet1.Columns.Get(4).Label = "Comments";
            this.fpSpread1_Sheet1.Columns.Get(4).Width = 303F;
            this.fpSpread1_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.fpSpread1_Sheet1.RowHeader.Visible = false;
            this.fpSpread1_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(617, 274);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(64, 23);
            this.btnClose.TabIndex = 29;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Image = global::InterestNet.Properties.Resources.CancelSave;
            this.btnCancel.Location = new System.Drawing.Point(38, 9);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(26, 26);
            this.btnCancel.TabIndex = 27;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Image = global::InterestNet.Properties.Resources.SaveBlue;
            this.btnSave.Location = new System.Drawing.Point(9, 9);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(26, 26);
            this.btnSave.TabIndex = 28;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // SystemOptionsHostFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(694, 306);
            this.Controls.Add(this.tabCtrl);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SystemOptionsHostFrm";
            this.Text = "System Options";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SystemOptionsHostFrm_FormClosing);
            this.Load += new System.EventHandler(this.SystemOptionsHostFrm_Load);
            this.tabCtrl.ResumeLayout(false);
            this.tbSystemOpts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sprdSysOpts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdSysOpts_Sheet1)).EndInit();
            this.tbRunMethods.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread1_Sheet1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tabCtrl;
        private System.Windows.Forms.TabPage tbSystemOpts;
        private FarPoint.Win.Spread.FpSpread sprdSysOpts;
        private FarPoint.Win.Spread.SheetView sprdSysOpts_Sheet1;
        private System.Windows.Forms.Label col73sizer;
        private System.Windows.Forms.Label col314sizer;
        private System.Windows.Forms.Label col117h20sizer;
        private System.Windows.Forms.Label col60sizer;
        private System.Windows.Forms.Label col155sizer;
        private System.Windows.Forms.Label col303sizer;
        private System.Windows.Forms.Label col321sizer;
        private System.Windows.Forms.TabPage tbRunMethods;
        private FarPoint.Win.Spread.FpSpread fpSpread1;
        private FarPoint.Win.Spread.SheetView fpSpread1_Sheet1;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSave;
    }
}
