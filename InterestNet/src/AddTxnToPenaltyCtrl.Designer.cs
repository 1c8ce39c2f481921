namespace InterestNet
{
    partial class AddTxnToPenaltyCtrl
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
            this.components = new System.ComponentModel.Container();
            this.pnlRightSide = new System.Windows.Forms.Panel();
            this.btnAddTran = new System.Windows.Forms.Button();
            this.lblInstallments = new System.Windows.Forms.Label();
            this.btnRemAll = new System.Windows.Forms.Button();
            this.lbInstallments = new System.Windows.Forms.ListBox();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnAddAll = new System.Windows.Forms.Button();
            this.GridSelectedTrans = new FarPoint.Win.Spread.FpSpread();
            this.GridSelectedTrans_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.GridAvailTrans = new FarPoint.Win.Spread.FpSpread();
            this.GridAvailTrans_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.lblSelectedTxnsHeader = new System.Windows.Forms.Label();
            this.chkShowAll = new System.Windows.Forms.CheckBox();
            this.lblAvailTxnsHeader = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.col90h17sizer = new System.Windows.Forms.Label();
            this.col190sizer = new System.Windows.Forms.Label();
            this.col91sizer = new System.Windows.Forms.Label();
            this.col149sizer = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlRightSide.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridSelectedTrans)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridSelectedTrans_Sheet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridAvailTrans)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridAvailTrans_Sheet1)).BeginInit();
            this.pnlLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlRightSide
            // 
            this.pnlRightSide.Controls.Add(this.btnAddTran);
            this.pnlRightSide.Controls.Add(this.lblInstallments);
            this.pnlRightSide.Controls.Add(this.btnRemAll);
            this.pnlRightSide.Controls.Add(this.lbInstallments);
            this.pnlRightSide.Controls.Add(this.btnRemove);
            this.pnlRightSide.Controls.Add(this.btnAdd);
            this.pnlRightSide.Controls.Add(this.btnAddAll);
            this.pnlRightSide.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRightSide.Location = new System.Drawing.Point(738, 0);
            this.pnlRightSide.Name = "pnlRightSide";
            this.pnlRightSide.Size = new System.Drawing.Size(102, 365);
            this.pnlRightSide.TabIndex = 25;
            // 
            // btnAddTran
            // 
            this.btnAddTran.Location = new System.Drawing.Point(14, 254);
            this.btnAddTran.Name = "btnAddTran";
            this.btnAddTran.Size = new System.Drawing.Size(73, 22);
            this.btnAddTran.TabIndex = 44;
            this.btnAddTran.Text = "New Txn";
            this.btnAddTran.UseVisualStyleBackColor = true;
            this.btnAddTran.Click += new System.EventHandler(this.btnAddTran_Click);
            // 
            // lblInstallments
            // 
            this.lblInstallments.AutoSize = true;
            this.lblInstallments.Location = new System.Drawing.Point(4, 6);
            this.lblInstallments.Name = "lblInstallments";
            this.lblInstallments.Size = new System.Drawing.Size(90, 13);
            this.lblInstallments.TabIndex = 37;
            this.lblInstallments.Text = "Select Installment";
            // 
            // btnRemAll
            // 
            this.btnRemAll.Location = new System.Drawing.Point(14, 231);
            this.btnRemAll.Name = "btnRemAll";
            this.btnRemAll.Size = new System.Drawing.Size(73, 22);
            this.btnRemAll.TabIndex = 43;
            this.btnRemAll.Text = "Remove All";
            this.btnRemAll.UseVisualStyleBackColor = true;
            this.btnRemAll.Click += new System.EventHandler(this.btnRemAll_Click);
            // 
            // lbInstallments
            // 
            this.lbInstallments.FormattingEnabled = true;
            this.lbInstallments.Location = new System.Drawing.Point(5, 23);
            this.lbInstallments.Name = "lbInstallments";
            this.lbInstallments.Size = new System.Drawing.Size(93, 82);
            this.lbInstallments.TabIndex = 36;
            this.lbInstallments.SelectedValueChanged += new System.EventHandler(this.lbInstallments_SelectedValueChanged);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(14, 208);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(73, 22);
            this.btnRemove.TabIndex = 42;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(14, 147);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(73, 22);
            this.btnAdd.TabIndex = 40;
            this.btnAdd.Text = "Select";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnAddAll
            // 
            this.btnAddAll.Location = new System.Drawing.Point(14, 170);
            this.btnAddAll.Name = "btnAddAll";
            this.btnAddAll.Size = new System.Drawing.Size(73, 22);
            this.btnAddAll.TabIndex = 41;
            this.btnAddAll.Text = "Select All";
            this.btnAddAll.UseVisualStyleBackColor = true;
            this.btnAddAll.Click += new System.EventHandler(this.btnAddAll_Click);
            // 
            // GridSelectedTrans
            // 
            this.GridSelectedTrans.AccessibleDescription = "GridTrans, Sheet1, Row 0, Column 0, ";
            this.GridSelectedTrans.BackColor = System.Drawing.Color.Silver;
            this.GridSelectedTrans.EditModeReplace = true;
            this.GridSelectedTrans.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Always;
            this.GridSelectedTrans.Location = new System.Drawing.Point(8, 201);
            this.GridSelectedTrans.Name = "GridSelectedTrans";
            this.GridSelectedTrans.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.GridSelectedTrans.ScrollBarTrackPolicy = FarPoint.Win.Spread.ScrollBarTrackPolicy.Vertical;
            this.GridSelectedTrans.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.GridSelectedTrans_Sheet1});
            this.GridSelectedTrans.Size = new System.Drawing.Size(722, 151);
            this.GridSelectedTrans.TabIndex = 22;
            this.GridSelectedTrans.SelectionChanged += new FarPoint.Win.Spread.SelectionChangedEventHandler(this.GridSelectedTrans_SelectionChanged);
            this.GridSelectedTrans.Change += new FarPoint.Win.Spread.ChangeEventHandler(this.GridSelectedTrans_Change);
            this.GridSelectedTrans.LeaveCell += new FarPoint.Win.Spread.LeaveCellEventHandler(this.GridSelectedTrans_LeaveCell);
            this.GridSelectedTrans.EnterCell += new FarPoint.Win.Spread.EnterCellEventHandler(this.GridSelectedTrans_EnterCell);
            this.GridSelectedTrans.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.GridSelectedTrans_CellClick);
            this.GridSelectedTrans.CellDoubleClick += new FarPoint.Win.Spread.CellClickEventHandler(this.GridSelectedTrans_CellDoubleClick);
            this.GridSelectedTrans.KeyUp += new System.Windows.Forms.KeyEventHandler(this.GridSelectedTrans_KeyUp);
            this.GridSelectedTrans.Leave += new System.EventHandler(this.GridSelectedTrans_Leave);
            this.GridSelectedTrans.SetActiveViewport(0, -1, -1);
            // 
            // GridSelectedTrans_Sheet1
            // 
            this.GridSelectedTrans_Sheet1.Reset();
            this.GridSelectedTrans_Sheet1.SheetName = "Sheet1";
            // Formulas and custom names must be loaded with R1C1 reference style
            this.GridSelectedTrans_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.GridSelectedTrans_Sheet1.ColumnCount = 0;
            this.GridSelectedTrans_Sheet1.RowCount = 0;
            this.GridSelectedTrans_Sheet1.ActiveColumnIndex = -1;
            this.GridSelectedTrans_Sheet1.ActiveRowIndex = -1;
            this.GridSelectedTrans_Sheet1.GrayAreaBackColor = System.Drawing.Color.White;
            this.GridSelectedTrans_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.GridSelectedTrans_Sheet1.RowHeader.Visible = false;
            this.GridSelectedTrans_Sheet1.Rows.Default.Height = 17F;
            this.GridSelectedTrans_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // GridAvailTrans
            // 
            this.GridAvailTrans.AccessibleDescription = "GridQCTrans, Sheet1, Row 0, Column 0, ";
            this.GridAvailTrans.BackColor = System.Drawing.Color.Silver;
            this.GridAvailTrans.EditModeReplace = true;
            this.GridAvailTrans.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Always;
            this.GridAvailTrans.Location = new System.Drawing.Point(8, 30);
            this.GridAvailTrans.Name = "GridAvailTrans";
            this.GridAvailTrans.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.GridAvailTrans.ScrollBarTrackPolicy = FarPoint.Win.Spread.ScrollBarTrackPolicy.Vertical;
            this.GridAvailTrans.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.GridAvailTrans_Sheet1});
            this.GridAvailTrans.Size = new System.Drawing.Size(722, 151);
            this.GridAvailTrans.TabIndex = 24;
            this.GridAvailTrans.SelectionChanged += new FarPoint.Win.Spread.SelectionChangedEventHandler(this.GridAvailTrans_SelectionChanged);
            this.GridAvailTrans.CellDoubleClick += new FarPoint.Win.Spread.CellClickEventHandler(this.GridAvailTrans_CellDoubleClick);
            this.GridAvailTrans.SetActiveViewport(0, -1, -1);
            // 
            // GridAvailTrans_Sheet1
            // 
            this.GridAvailTrans_Sheet1.Reset();
            this.GridAvailTrans_Sheet1.SheetName = "Sheet1";
            // Formulas and custom names must be loaded with R1C1 reference style
            this.GridAvailTrans_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.GridAvailTrans_Sheet1.ColumnCount = 0;
            this.GridAvailTrans_Sheet1.RowCount = 0;
            this.GridAvailTrans_Sheet1.ActiveColumnIndex = -1;
            this.GridAvailTrans_Sheet1.ActiveRowIndex = -1;
            this.GridAvailTrans_Sheet1.AutoCalculation = false;
            this.GridAvailTrans_Sheet1.GrayAreaBackColor = System.Drawing.Color.White;
            this.GridAvailTrans_Sheet1.HorizontalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.None);
            this.GridAvailTrans_Sheet1.OperationMode = FarPoint.Win.Spread.OperationMode.ExtendedSelect;
            this.GridAvailTrans_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.GridAvailTrans_Sheet1.RowHeader.Visible = false;
            this.GridAvailTrans_Sheet1.Rows.Default.Height = 17F;
            this.GridAvailTrans_Sheet1.SelectionPolicy = FarPoint.Win.Spread.Model.SelectionPolicy.MultiRange;
            this.GridAvailTrans_Sheet1.SelectionUnit = FarPoint.Win.Spread.Model.SelectionUnit.Row;
            this.GridAvailTrans_Sheet1.VerticalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.None);
            this.GridAvailTrans_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // pnlLeft
            // 
            this.pnlLeft.BackColor = System.Drawing.Color.Silver;
            this.pnlLeft.Controls.Add(this.lblSelectedTxnsHeader);
            this.pnlLeft.Controls.Add(this.GridSelectedTrans);
            this.pnlLeft.Controls.Add(this.chkShowAll);
            this.pnlLeft.Controls.Add(this.GridAvailTrans);
            this.pnlLeft.Controls.Add(this.lblAvailTxnsHeader);
            this.pnlLeft.Controls.Add(this.btnCancel);
            this.pnlLeft.Controls.Add(this.btnSave);
            this.pnlLeft.Controls.Add(this.col90h17sizer);
            this.pnlLeft.Controls.Add(this.col190sizer);
            this.pnlLeft.Controls.Add(this.col91sizer);
            this.pnlLeft.Controls.Add(this.col149sizer);
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeft.Location = new System.Drawing.Point(0, 0);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(738, 365);
            this.pnlLeft.TabIndex = 23;
            // 
            // lblSelectedTxnsHeader
            // 
            this.lblSelectedTxnsHeader.BackColor = System.Drawing.Color.Transparent;
            this.lblSelectedTxnsHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectedTxnsHeader.Location = new System.Drawing.Point(7, 185);
            this.lblSelectedTxnsHeader.Name = "lblSelectedTxnsHeader";
            this.lblSelectedTxnsHeader.Size = new System.Drawing.Size(377, 13);
            this.lblSelectedTxnsHeader.TabIndex = 39;
            this.lblSelectedTxnsHeader.Text = "Selected Transactions";
            // 
            // chkShowAll
            // 
            this.chkShowAll.AutoSize = true;
            this.chkShowAll.Location = new System.Drawing.Point(333, 13);
            this.chkShowAll.Name = "chkShowAll";
            this.chkShowAll.Size = new System.Drawing.Size(67, 17);
            this.chkShowAll.TabIndex = 38;
            this.chkShowAll.Text = "Show All";
            this.chkShowAll.UseVisualStyleBackColor = true;
            this.chkShowAll.CheckedChanged += new System.EventHandler(this.chkShowAll_CheckedChanged);
            // 
            // lblAvailTxnsHeader
            // 
            this.lblAvailTxnsHeader.AutoSize = true;
            this.lblAvailTxnsHeader.BackColor = System.Drawing.Color.Transparent;
            this.lblAvailTxnsHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAvailTxnsHeader.Location = new System.Drawing.Point(65, 14);
            this.lblAvailTxnsHeader.Name = "lblAvailTxnsHeader";
            this.lblAvailTxnsHeader.Size = new System.Drawing.Size(114, 13);
            this.lblAvailTxnsHeader.TabIndex = 28;
            this.lblAvailTxnsHeader.Text = "Available Transactions";
            // 
            // btnCancel
            // 
            this.btnCancel.Image = global::InterestNet.Properties.Resources.CancelSave;
            this.btnCancel.Location = new System.Drawing.Point(33, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(26, 26);
            this.btnCancel.TabIndex = 19;
            this.toolTip1.SetToolTip(this.btnCancel, "Cancel Changes and Close");
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnTransCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Image = global::InterestNet.Properties.Resources.SaveBlue;
            this.btnSave.Location = new System.Drawing.Point(6, 3);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(26, 26);
            this.btnSave.TabIndex = 20;
            this.toolTip1.SetToolTip(this.btnSave, "Save Changes and Close");
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnTransSave_Click);
            // 
            // col90h17sizer
            // 
            this.col90h17sizer.Location = new System.Drawing.Point(116, 78);
            this.col90h17sizer.Name = "col90h17sizer";
            this.col90h17sizer.Size = new System.Drawing.Size(90, 18);
            this.col90h17sizer.TabIndex = 40;
            this.col90h17sizer.Text = "label1";
            this.col90h17sizer.Visible = false;
            // 
            // col190sizer
            // 
            this.col190sizer.Location = new System.Drawing.Point(116, 105);
            this.col190sizer.Name = "col190sizer";
            this.col190sizer.Size = new System.Drawing.Size(190, 17);
            this.col190sizer.TabIndex = 41;
            this.col190sizer.Text = "label1";
            this.col190sizer.Visible = false;
            // 
            // col91sizer
            // 
            this.col91sizer.Location = new System.Drawing.Point(116, 137);
            this.col91sizer.Name = "col91sizer";
            this.col91sizer.Size = new System.Drawing.Size(91, 17);
            this.col91sizer.TabIndex = 42;
            this.col91sizer.Text = "label1";
            this.col91sizer.Visible = false;
            // 
            // col149sizer
            // 
            this.col149sizer.Location = new System.Drawing.Point(117, 170);
            this.col149sizer.Name = "col149sizer";
            this.col149sizer.Size = new System.Drawing.Size(149, 17);
            this.col149sizer.TabIndex = 43;
            this.col149sizer.Text = "label1";
            this.col149sizer.Visible = false;
            // 
            // AddTxnToPenaltyCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Silver;
            this.Controls.Add(this.pnlRightSide);
            this.Controls.Add(this.pnlLeft);
            this.Name = "AddTxnToPenaltyCtrl";
            this.Size = new System.Drawing.Size(840, 365);
            this.Leave += new System.EventHandler(this.AddTxnToPenaltyCtrl_Leave);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.AddTxnToPenaltyCtrl_Validating);
            this.pnlRightSide.ResumeLayout(false);
            this.pnlRightSide.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridSelectedTrans)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridSelectedTrans_Sheet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridAvailTrans)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridAvailTrans_Sheet1)).EndInit();
            this.pnlLeft.ResumeLayout(false);
            this.pnlLeft.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private FarPoint.Win.Spread.FpSpread GridSelectedTrans;
        private FarPoint.Win.Spread.SheetView GridSelectedTrans_Sheet1;
        private System.Windows.Forms.Panel pnlLeft;
        private System.Windows.Forms.CheckBox chkShowAll;
        private System.Windows.Forms.Label lblAvailTxnsHeader;
        private FarPoint.Win.Spread.FpSpread GridAvailTrans;
        private FarPoint.Win.Spread.SheetView GridAvailTrans_Sheet1;
        private System.Windows.Forms.Button btnRemAll;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnAddAll;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Label lblInstallments;
        private System.Windows.Forms.ListBox lbInstallments;
        private System.Windows.Forms.Button btnAddTran;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel pnlRightSide;
        private System.Windows.Forms.Label lblSelectedTxnsHeader;
        private System.Windows.Forms.Label col90h17sizer;
        private System.Windows.Forms.Label col190sizer;
        private System.Windows.Forms.Label col91sizer;
        private System.Windows.Forms.Label col149sizer;


    }
}
