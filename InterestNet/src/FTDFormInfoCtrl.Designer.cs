namespace InterestNet
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using FarPoint.Win.Spread;
    using System.ComponentModel;

    public partial class FTDFormInfoCtrl : UserControl
    {
        public delegate void CancelExitDlgt(UserControl ctrl);

        public delegate void CloseDlgt(Control ctrl);

        private enum DataState
        {
            newlyAdded,
            existing
        }

        public delegate Control FindOptClicked(Point mp);

        public delegate int SaveData();

        private void sprdGeneral_ComboSelChange(object sender, EditorNotifyEventArgs e)
        {
            // ComboSelChange is raised by combo cells, so the editing control is taken to be an
            // FpCombo; any other editor type would throw here.
            FarPoint.Win.FpCombo o = (FarPoint.Win.FpCombo) e.EditingControl;
            // When nothing is selected, the previously stored country code is kept unchanged.
            if (o.SelectedIndex >= 0)
            {
                // sometimes I take a selectedIndex out of the blue, so I'm checking for -1
                this._selectedCountryCode = o.ItemData[o.SelectedIndex];
            }
        }

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components stays null until InitializeComponent runs, so it is checked before
            // disposal.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlTabCntrl = new System.Windows.Forms.Panel();
            this.tbControl = new System.Windows.Forms.TabControl();
            this.PgGeneralInfo = new System.Windows.Forms.TabPage();
            this.sprdGeneral = new FarPoint.Win.Spread.FpSpread();
            this.sprdGeneral_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.col350h20sizer = new System.Windows.Forms.Label();
            this.col366sizer = new System.Windows.Forms.Label();
            this.col25sizer = new System.Windows.Forms.Label();
            this.col326sizer = new System.Windows.Forms.Label();
            this.col125sizer = new System.Windows.Forms.Label();
            this.col90sizer = new System.Windows.Forms.Label();
            this.PgCalculationInfo = new System.Windows.Forms.TabPage();
            this.sprdCalculate = new FarPoint.Win.Spread.FpSpread();
            this.sprdCalculate_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlTabCntrl.SuspendLayout();
            this.tbControl.SuspendLayout();
            this.PgGeneralInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprdGeneral)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdGeneral_Sheet1)).BeginInit();
            this.PgCalculationInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprdCalculate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdCalculate_Sheet1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblTitle);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnSave);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(840, 41);
            this.panel1.TabIndex = 0;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(71, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(86, 13);
            this.lblTitle.TabIndex = 4;
            this.lblTitle.Text = "Form 941 Details";
            // 
            // btnCancel
            // 
            this.btnCancel.Image = global::InterestNet.Properties.Resources.CancelSave;
            this.btnCancel.Location = new System.Drawing.Point(30, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(26, 26);
            this.btnCancel.TabIndex = 3;
            this.toolTip1.SetToolTip(this.btnCancel, "Cancel/Close");
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Enabled = false;
            this.btnSave.Image = global::InterestNet.Properties.Resources.SaveBlue;
            this.btnSave.Location = new System.Drawing.Point(3, 5);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(26, 26);
            this.btnSave.TabIndex = 2;
            this.toolTip1.SetToolTip(this.btnSave, "Save");
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pnlTabCntrl);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 41);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(840, 370);
            this.panel2.TabIndex = 1;
            // 
            // pnlTabCntrl
            // 
            this.pnlTabCntrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlTabCntrl.Controls.Add(this.tbControl);
            this.pnlTabCntrl.Location = new System.Drawing.Point(44, 3);
            this.pnlTabCntrl.Name = "pnlTabCntrl";
            this.pnlTabCntrl.Size = new System.Drawing.Size(752, 364);
            this.pnlTabCntrl.TabIndex = 1;
            // 
            // tbControl
            // 
            this.tbControl.Controls.Add(this.PgGeneralInfo);
            this.tbControl.Controls.Add(this.PgCalculationInfo);
            this.tbControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbControl.Location = new System.Drawing.Point(0, 0);
            this.tbControl.Name = "tbControl";
            this.tbControl.SelectedIndex = 0;
            this.tbControl.Size = new System.Drawing.Size(752, 364);
            this.tbControl.TabIndex = 0;
            // 
            // PgGeneralInfo
            // 
            this.PgGeneralInfo.Controls.Add(this.sprdGeneral);
            this.PgGeneralInfo.Controls.Add(this.col350h20sizer);
            this.PgGeneralInfo.Controls.Add(this.col366sizer);
            this.PgGeneralInfo.Controls.Add(this.col25sizer);
            this.PgGeneralInfo.Controls.Add(this.col326sizer);
            this.PgGeneralInfo.Controls.Add(this.col125sizer);
            this.PgGeneralInfo.Controls.Add(this.col90sizer);
            this.PgGeneralInfo.Location = new System.Drawing.Point(4, 22);
            this.PgGeneralInfo.Name = "PgGeneralInfo";
            this.PgGeneralInfo.Padding = new System.Windows.Forms.Padding(3);
            this.PgGeneralInfo.Size = new System.Drawing.Size(744, 338);
            this.PgGeneralInfo.TabIndex = 0;
            this.PgGeneralInfo.Text = "                        Form General Information                    ";
            this.PgGeneralInfo.UseVisualStyleBackColor = true;
            // 
            // sprdGeneral
            // 
            this.sprdGeneral.AccessibleDescription = "sprdGeneral, Sheet1, Row 0, Column 0, ";
            this.sprdGeneral.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sprdGeneral.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.sprdGeneral.Location = new System.Drawing.Point(3, 3);
            this.sprdGeneral.Name = "sprdGeneral";
            this.sprdGeneral.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.sprdGeneral_Sheet1});
            this.sprdGeneral.Size = new System.Drawing.Size(738, 332);
            this.sprdGeneral.TabIndex = 0;
            this.sprdGeneral.Change += new FarPoint.Win.Spread.ChangeEventHandler(this.sprdGeneral_Change);
            this.sprdGeneral.LeaveCell += new FarPoint.Win.Spread.LeaveCellEventHandler(this.sprdGeneral_LeaveCell);
            this.sprdGeneral.ButtonClicked += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.sprdGeneral_ButtonClicked);
            this.sprdGeneral.ComboSelChange += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.sprdGeneral_ComboSelChange);
            // 
            // sprdGeneral_Sheet1
            // 
            this.sprdGeneral_Sheet1.Reset();
            this.sprdGeneral_Sheet1.SheetName = "Sheet1";
            this.sprdGeneral_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            // Formulas and custom names must be loaded with R1C1 reference style
            this.sprdGeneral_Sheet1.ColumnCount = 0;
            this.sprdGeneral_Sheet1.RowCount = 0;
            this.sprdGeneral_Sheet1.ActiveColumnIndex = -1;
            this.sprdGeneral_Sheet1.ActiveRowIndex = -1;
            this.sprdGeneral_Sheet1.ColumnHeader.Visible = false;
            this.sprdGeneral_Sheet1.HorizontalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.Flat, System.Drawing.Color.Black);
            this.sprdGeneral_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.sprdGeneral_Sheet1.RowHeader.Visible = false;
            this.sprdGeneral_Sheet1.VerticalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.Flat, System.Drawing.Color.Black);
            this.sprdGeneral_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // col350h20sizer
            // 
            this.col350h20sizer.Location = new System.Drawing.Point(150, 71);
            this.col350h20sizer.Name = "col350h20sizer";
            this.col350h20sizer.Size = new System.Drawing.Size(350, 18);
            this.col350h20sizer.TabIndex = 1;
            this.col350h20sizer.Text = "label1";
            // 
            // col366sizer
            // 
            this.col366sizer.Location = new System.Drawing.Point(150, 103);
            this.col366sizer.Name = "col366sizer";
            this.col366sizer.Size = new System.Drawing.Size(366, 20);
            this.col366sizer.TabIndex = 2;
            this.col366sizer.Text = "label1";
            // 
            // col25sizer
            // 
            this.col25sizer.Location = new System.Drawing.Point(150, 135);
            this.col25sizer.Name = "col25sizer";
            this.col25sizer.Size = new System.Drawing.Size(25, 20);
            this.col25sizer.TabIndex = 3;
            this.col25sizer.Text = "label1";
            // 
            // col326sizer
            // 
            this.col326sizer.Location = new System.Drawing.Point(150, 168);
            this.col326sizer.Name = "col326sizer";
            this.col326sizer.Size = new System.Drawing.Size(326, 20);
            this.col326sizer.TabIndex = 4;
            this.col326sizer.Text = "label1";
            // 
            // col125sizer
            // 
            this.col125sizer.Location = new System.Drawing.Point(150, 209);
            this.col125sizer.Name = "col125sizer";
            this.col125sizer.Size = new System.Drawing.Size(125, 20);
            this.col125sizer.TabIndex = 5;
            this.col125sizer.Text = "label1";
            // 
            // col90sizer
            // 
            this.col90sizer.Location = new System.Drawing.Point(150, 248);
            this.col90sizer.Name = "col90sizer";
            this.col90sizer.Size = new System.Drawing.Size(90, 20);
            this.col90sizer.TabIndex = 6;
            this.col90sizer.Text = "label1";
            // 
            // PgCalculationInfo
            // 
            this.PgCalculationInfo.Controls.Add(this.sprdCalculate);
            this.PgCalculationInfo.Location = new System.Drawing.Point(4, 22);
            this.PgCalculationInfo.Margin = new System.Windows.Forms.Padding(12, 3, 12, 3);
            this.PgCalculationInfo.Name = "PgCalculationInfo";
            this.PgCalculationInfo.Padding = new System.Windows.Forms.Padding(3);
            this.PgCalculationInfo.Size = new System.Drawing.Size(744, 338);
            this.PgCalculationInfo.TabIndex = 1;
            this.PgCalculationInfo.Text = "                         Calculation Specific Information                      ";
            this.PgCalculationInfo.UseVisualStyleBackColor = true;
            // 
            // sprdCalculate
            // 
            this.sprdCalculate.AccessibleDescription = "sprdCalculate, Sheet1, Row 0, Column 0, ";
            this.sprdCalculate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sprdCalculate.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.sprdCalculate.Location = new System.Drawing.Point(3, 3);
            this.sprdCalculate.Name = "sprdCalculate";
            this.sprdCalculate.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.sprdCalculate_Sheet1});
            this.sprdCalculate.Size = new System.Drawing.Size(738, 332);
            this.sprdCalculate.TabIndex = 0;
            this.sprdCalculate.VerticalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            this.sprdCalculate.Change += new FarPoint.Win.Spread.ChangeEventHandler(this.sprdCalculate_Change);
            this.sprdCalculate.LeaveCell += new FarPoint.Win.Spread.LeaveCellEventHandler(this.sprdCalculate_LeaveCell);
            this.sprdCalculate.ButtonClicked += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.sprdCalculate_ButtonClicked);
            // 
            // sprdCalculate_Sheet1
            // 
            this.sprdCalculate_Sheet1.Reset();
            this.sprdCalculate_Sheet1.SheetName = "Sheet1";
            this.sprdCalculate_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            // Formulas and custom names must be loaded with R1C1 reference style
            this.sprdCalculate_Sheet1.ColumnCount = 6;
            this.sprdCalculate_Sheet1.RowCount = 25;
            this.sprdCalculate_Sheet1.ColumnHeader.Visible = false;
            this.sprdCalculate_Sheet1.Columns.Get(0).Width = 30F;
            this.sprdCalculate_Sheet1.Columns.Get(1).Width = 166F;
            this.sprdCalculate_Sheet1.Columns.Get(2).Width = 127F;
            this.sprdCalculate_Sheet1.Columns.Get(3).Width = 102F;
            this.sprdCalculate_Sheet1.Columns.Get(4).Width = 32F;
            this.sprdCalculate_Sheet1.Columns.Get(5).Width = 155F;
            this.sprdCalculate_Sheet1.HorizontalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.Flat, System.Drawing.Color.Black);
            this.sprdCalculate_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.sprdCalculate_Sheet1.RowHeader.Visible = false;
            this.sprdCalculate_Sheet1.VerticalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.Flat, System.Drawing.Color.Black);
            this.sprdCalculate_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // FTDFormInfoCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "FTDFormInfoCtrl";
            this.Size = new System.Drawing.Size(840, 411);
            this.Leave += new System.EventHandler(this.FTDFormInfoCtrl_Leave);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.FTDFormInfoCtrl_Validating);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.pnlTabCntrl.ResumeLayout(false);
            this.tbControl.ResumeLayout(false);
            this.PgGeneralInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sprdGeneral)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdGeneral_Sheet1)).EndInit();
            this.PgCalculationInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sprdCalculate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdCalculate_Sheet1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
