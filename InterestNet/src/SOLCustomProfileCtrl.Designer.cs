namespace InterestNet
{
    partial class SOLCustomProfileCtrl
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
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnPrfCancel = new System.Windows.Forms.Button();
            this.btnProfSave = new System.Windows.Forms.Button();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.fpSpread1 = new FarPoint.Win.Spread.FpSpread();
            this.fpSpread1_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.btnTransDeleteLine = new System.Windows.Forms.Button();
            this.btnTransAddLine = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ntbGattAmt = new IxdaRix.NumericTextBox();
            this.lblGattAmt = new System.Windows.Forms.Label();
            this.ddbGATTDt = new IxdaRix.DMIDateBox();
            this.lblGattDt = new System.Windows.Forms.Label();
            this.chkGattOn = new System.Windows.Forms.CheckBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.cmbStatus = new System.Windows.Forms.ComboBox();
            this.pnlTxnInfo = new System.Windows.Forms.Panel();
            this.lblTxnInfo = new System.Windows.Forms.Label();
            this.col75sizer = new System.Windows.Forms.Label();
            this.col195h20sizer = new System.Windows.Forms.Label();
            this.pnlCalc = new System.Windows.Forms.Panel();
            this.txtDeferralInterest = new System.Windows.Forms.TextBox();
            this.txtOverpayInterest = new System.Windows.Forms.TextBox();
            this.txtPrincipal = new System.Windows.Forms.TextBox();
            this.txtTotal = new System.Windows.Forms.TextBox();
            this.lblTotal = new System.Windows.Forms.Label();
            this.lblDefInt = new System.Windows.Forms.Label();
            this.lblPrinc = new System.Windows.Forms.Label();
            this.lblOverInt = new System.Windows.Forms.Label();
            this.ddbEndDate = new IxdaRix.DMIDateBox();
            this.lblEndDt = new System.Windows.Forms.Label();
            this.btnProcess = new System.Windows.Forms.Button();
            this.pnlTop.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread1_Sheet1)).BeginInit();
            this.panel1.SuspendLayout();
            this.pnlTxnInfo.SuspendLayout();
            this.pnlCalc.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.lblTitle);
            this.pnlTop.Controls.Add(this.btnPrfCancel);
            this.pnlTop.Controls.Add(this.btnProfSave);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(779, 38);
            this.pnlTop.TabIndex = 0;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(44, 11);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(124, 13);
            this.lblTitle.TabIndex = 26;
            this.lblTitle.Text = "SOL - Custom Profile";
            // 
            // btnPrfCancel
            // 
            this.btnPrfCancel.Image = global::InterestNet.Properties.Resources.buttonClose2;
            this.btnPrfCancel.Location = new System.Drawing.Point(4, 3);
            this.btnPrfCancel.Name = "btnPrfCancel";
            this.btnPrfCancel.Size = new System.Drawing.Size(26, 26);
            this.btnPrfCancel.TabIndex = 24;
            this.btnPrfCancel.UseVisualStyleBackColor = true;
            this.btnPrfCancel.Click += new System.EventHandler(this.btnPrfCancel_Click);
            // 
            // btnProfSave
            // 
            this.btnProfSave.Image = global::InterestNet.Properties.Resources.SaveBlue;
            this.btnProfSave.Location = new System.Drawing.Point(3, 6);
            this.btnProfSave.Name = "btnProfSave";
            this.btnProfSave.Size = new System.Drawing.Size(26, 26);
            this.btnProfSave.TabIndex = 25;
            this.btnProfSave.UseVisualStyleBackColor = true;
            this.btnProfSave.Visible = false;
            this.btnProfSave.Click += new System.EventHandler(this.btnProfSave_Click);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.fpSpread1);
            this.pnlBottom.Controls.Add(this.btnTransDeleteLine);
            this.pnlBottom.Controls.Add(this.btnTransAddLine);
            this.pnlBottom.Controls.Add(this.panel1);
            this.pnlBottom.Controls.Add(this.lblStatus);
            this.pnlBottom.Controls.Add(this.cmbStatus);
            this.pnlBottom.Controls.Add(this.pnlTxnInfo);
            this.pnlBottom.Controls.Add(this.col75sizer);
            this.pnlBottom.Controls.Add(this.col195h20sizer);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBottom.Location = new System.Drawing.Point(0, 38);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(779, 240);
            this.pnlBottom.TabIndex = 1;
            // 
            // fpSpread1
            // 
            this.fpSpread1.AccessibleDescription = "";
            this.fpSpread1.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.fpSpread1.Location = new System.Drawing.Point(97, 99);
            this.fpSpread1.Name = "fpSpread1";
            this.fpSpread1.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.fpSpread1_Sheet1});
            this.fpSpread1.Size = new System.Drawing.Size(566, 120);
            this.fpSpread1.TabIndex = 21;
            this.fpSpread1.ColumnWidthChanged += new FarPoint.Win.Spread.ColumnWidthChangedEventHandler(this.fpSpread1_ColumnWidthChanged);
            this.fpSpread1.Change += new FarPoint.Win.Spread.ChangeEventHandler(this.fpSpread1_Change);
            this.fpSpread1.LeaveCell += new FarPoint.Win.Spread.LeaveCellEventHandler(this.fpSpread1_LeaveCell);
            this.fpSpread1.EnterCell += new FarPoint.Win.Spread.EnterCellEventHandler(this.fpSpread1_EnterCell);
            this.fpSpread1.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.fpSpread1_CellClick);
            this.fpSpread1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.fpSpread1_KeyUp);
            this.fpSpread1.SetActiveViewport(0, -1, -1);
            // 
            // fpSpread1_Sheet1
            // 
            this.fpSpread1_Sheet1.Reset();
            this.fpSpread1_Sheet1.SheetName = "Sheet1";
            this.fpSpread1_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.fpSpread1_Sheet1.ColumnCount = 7;
            this.fpSpread1_Sheet1.RowCount = 0;
            this.fpSpread1_Sheet1.ActiveColumnIndex = -1;
            this.fpSpread1_Sheet1.ActiveRowIndex = -1;
            this.fpSpread1_Sheet1.ColumnHeader.Cells.Get(0, 0).Value = "ModNo";
            this.fpSpread1_Sheet1.ColumnHeader.Cells.Get(0, 1).Value = "TxnNo";
            this.fpSpread1_Sheet1.ColumnHeader.Cells.Get(0, 2).Value = "ProFileTxnNo";
            this.fpSpread1_Sheet1.ColumnHeader.Cells.Get(0, 3).Value = "Amount";
            this.fpSpread1_Sheet1.ColumnHeader.Cells.Get(0, 4).Value = "Susp Date";
            this.fpSpread1_Sheet1.ColumnHeader.Cells.Get(0, 5).Value = "Adj Date";
            this.fpSpread1_Sheet1.ColumnHeader.Cells.Get(0, 6).Value = "Balance";
            this.fpSpread1_Sheet1.Columns.Get(3).Label = "Amount";
            this.fpSpread1_Sheet1.Columns.Get(3).Width = 118F;
            this.fpSpread1_Sheet1.Columns.Get(4).Label = "Susp Date";
            this.fpSpread1_Sheet1.Columns.Get(4).Width = 87F;
            this.fpSpread1_Sheet1.Columns.Get(5).Label = "Adj Date";
            this.fpSpread1_Sheet1.Columns.Get(5).Width = 101F;
            this.fpSpread1_Sheet1.Columns.Get(6).Label = "Balance";
            this.fpSpread1_Sheet1.Columns.Get(6).Width = 156F;
            ((FarPoint.Win.Spread.Column)this.fpSpread1_Sheet1.RowHeader.Columns.Default).Resizable = false;
            this.fpSpread1_Sheet1.RowHeader.Visible = false;
            this.fpSpread1_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // btnTransDeleteLine
            // 
            this.btnTransDeleteLine.Image = global::InterestNet.Properties.Resources.delete;
            this.btnTransDeleteLine.Location = new System.Drawing.Point(54, 99);
            this.btnTransDeleteLine.Name = "btnTransDeleteLine";
            this.btnTransDeleteLine.Size = new System.Drawing.Size(26, 26);
            this.btnTransDeleteLine.TabIndex = 19;
            this.btnTransDeleteLine.UseVisualStyleBackColor = true;
            this.btnTransDeleteLine.Click += new System.EventHandler(this.btnTransDeleteLine_Click);
            // 
            // btnTransAddLine
            // 
            this.btnTransAddLine.Image = global::InterestNet.Properties.Resources.add;
            this.btnTransAddLine.Location = new System.Drawing.Point(22, 99);
            this.btnTransAddLine.Name = "btnTransAddLine";
            this.btnTransAddLine.Size = new System.Drawing.Size(26, 26);
            this.btnTransAddLine.TabIndex = 20;
            this.btnTransAddLine.UseVisualStyleBackColor = true;
            this.btnTransAddLine.Click += new System.EventHandler(this.btnTransAddLine_Click);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.ntbGattAmt);
            this.panel1.Controls.Add(this.lblGattAmt);
            this.panel1.Controls.Add(this.ddbGATTDt);
            this.panel1.Controls.Add(this.lblGattDt);
            this.panel1.Controls.Add(this.chkGattOn);
            this.panel1.Location = new System.Drawing.Point(22, 51);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(691, 32);
            this.panel1.TabIndex = 3;
            // 
            // ntbGattAmt
            // 
            this.ntbGattAmt.AllowNegitiveValues = true;
            this.ntbGattAmt.Currency = true;
            this.ntbGattAmt.CurrencySymbol = "";
            this.ntbGattAmt.DecimalPlaces = 2;
            this.ntbGattAmt.doubleValue = 0D;
            this.ntbGattAmt.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ntbGattAmt.Location = new System.Drawing.Point(523, 5);
            this.ntbGattAmt.MaxLen = 20;
            this.ntbGattAmt.Name = "ntbGattAmt";
            this.ntbGattAmt.OldVal = null;
            this.ntbGattAmt.Percent = false;
            this.ntbGattAmt.Size = new System.Drawing.Size(137, 20);
            this.ntbGattAmt.TabIndex = 6;
            this.ntbGattAmt.Text = "0.00";
            this.ntbGattAmt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ntbGattAmt.ValueError = false;
            this.ntbGattAmt.TextChanged += new System.EventHandler(this.ntbGattAmt_TextChanged);
            // 
            // lblGattAmt
            // 
            this.lblGattAmt.AutoSize = true;
            this.lblGattAmt.Location = new System.Drawing.Point(442, 8);
            this.lblGattAmt.Name = "lblGattAmt";
            this.lblGattAmt.Size = new System.Drawing.Size(75, 13);
            this.lblGattAmt.TabIndex = 5;
            this.lblGattAmt.Text = "GATT Amount";
            // 
            // ddbGATTDt
            // 
            this.ddbGATTDt.BeepOnError = false;
            this.ddbGATTDt.DmiBlankDateAllowed = false;
            this.ddbGATTDt.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
            this.ddbGATTDt.HidePromptOnLeave = false;
            this.ddbGATTDt.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.ddbGATTDt.IRSDate = true;
            this.ddbGATTDt.Location = new System.Drawing.Point(289, 5);
            this.ddbGATTDt.Mask = "00/00/0000";
            this.ddbGATTDt.MaxLength = 10;
            this.ddbGATTDt.Name = "ddbGATTDt";
            this.ddbGATTDt.PeriodValue = false;
            this.ddbGATTDt.PromptChar = ' ';
            this.ddbGATTDt.ReadOnly = true;
            this.ddbGATTDt.Size = new System.Drawing.Size(75, 20);
            this.ddbGATTDt.TabIndex = 4;
            this.ddbGATTDt.ValidatingType = null;
            // 
            // lblGattDt
            // 
            this.lblGattDt.AutoSize = true;
            this.lblGattDt.Location = new System.Drawing.Point(220, 9);
            this.lblGattDt.Name = "lblGattDt";
            this.lblGattDt.Size = new System.Drawing.Size(62, 13);
            this.lblGattDt.TabIndex = 3;
            this.lblGattDt.Text = "GATT Date";
            // 
            // chkGattOn
            // 
            this.chkGattOn.AutoSize = true;
            this.chkGattOn.Location = new System.Drawing.Point(29, 8);
            this.chkGattOn.Name = "chkGattOn";
            this.chkGattOn.Size = new System.Drawing.Size(93, 17);
            this.chkGattOn.TabIndex = 0;
            this.chkGattOn.Text = "GATT Interest";
            this.chkGattOn.UseVisualStyleBackColor = true;
            this.chkGattOn.CheckedChanged += new System.EventHandler(this.chkGattOn_CheckedChanged);
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(562, 22);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(37, 13);
            this.lblStatus.TabIndex = 2;
            this.lblStatus.Text = "Status";
            // 
            // cmbStatus
            // 
            this.cmbStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStatus.FormattingEnabled = true;
            this.cmbStatus.Location = new System.Drawing.Point(606, 19);
            this.cmbStatus.Name = "cmbStatus";
            this.cmbStatus.Size = new System.Drawing.Size(107, 21);
            this.cmbStatus.TabIndex = 1;
            this.cmbStatus.SelectedIndexChanged += new System.EventHandler(this.cmbStatus_SelectedIndexChanged);
            // 
            // pnlTxnInfo
            // 
            this.pnlTxnInfo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlTxnInfo.Controls.Add(this.lblTxnInfo);
            this.pnlTxnInfo.Location = new System.Drawing.Point(22, 14);
            this.pnlTxnInfo.Name = "pnlTxnInfo";
            this.pnlTxnInfo.Size = new System.Drawing.Size(534, 31);
            this.pnlTxnInfo.TabIndex = 0;
            // 
            // lblTxnInfo
            // 
            this.lblTxnInfo.AutoSize = true;
            this.lblTxnInfo.Location = new System.Drawing.Point(17, 8);
            this.lblTxnInfo.Name = "lblTxnInfo";
            this.lblTxnInfo.Size = new System.Drawing.Size(226, 13);
            this.lblTxnInfo.TabIndex = 0;
            this.lblTxnInfo.Text = "<< txn Ref - TC Date Amt SOL Date goes here";
            // 
            // col75sizer
            // 
            this.col75sizer.Location = new System.Drawing.Point(275, 143);
            this.col75sizer.Name = "col75sizer";
            this.col75sizer.Size = new System.Drawing.Size(75, 20);
            this.col75sizer.TabIndex = 23;
            this.col75sizer.Text = "label1";
            // 
            // col195h20sizer
            // 
            this.col195h20sizer.Location = new System.Drawing.Point(236, 163);
            this.col195h20sizer.Name = "col195h20sizer";
            this.col195h20sizer.Size = new System.Drawing.Size(195, 18);
            this.col195h20sizer.TabIndex = 22;
            this.col195h20sizer.Text = "label1";
            // 
            // pnlCalc
            // 
            this.pnlCalc.BackColor = System.Drawing.Color.Gainsboro;
            this.pnlCalc.Controls.Add(this.txtDeferralInterest);
            this.pnlCalc.Controls.Add(this.txtOverpayInterest);
            this.pnlCalc.Controls.Add(this.txtPrincipal);
            this.pnlCalc.Controls.Add(this.txtTotal);
            this.pnlCalc.Controls.Add(this.lblTotal);
            this.pnlCalc.Controls.Add(this.lblDefInt);
            this.pnlCalc.Controls.Add(this.lblPrinc);
            this.pnlCalc.Controls.Add(this.lblOverInt);
            this.pnlCalc.Controls.Add(this.ddbEndDate);
            this.pnlCalc.Controls.Add(this.lblEndDt);
            this.pnlCalc.Controls.Add(this.btnProcess);
            this.pnlCalc.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlCalc.Location = new System.Drawing.Point(0, 278);
            this.pnlCalc.Name = "pnlCalc";
            this.pnlCalc.Size = new System.Drawing.Size(779, 51);
            this.pnlCalc.TabIndex = 5;
            // 
            // txtDeferralInterest
            // 
            this.txtDeferralInterest.BackColor = System.Drawing.SystemColors.Window;
            this.txtDeferralInterest.Location = new System.Drawing.Point(236, 23);
            this.txtDeferralInterest.Name = "txtDeferralInterest";
            this.txtDeferralInterest.ReadOnly = true;
            this.txtDeferralInterest.Size = new System.Drawing.Size(112, 20);
            this.txtDeferralInterest.TabIndex = 47;
            this.txtDeferralInterest.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtOverpayInterest
            // 
            this.txtOverpayInterest.BackColor = System.Drawing.SystemColors.Window;
            this.txtOverpayInterest.ForeColor = System.Drawing.Color.Red;
            this.txtOverpayInterest.Location = new System.Drawing.Point(358, 23);
            this.txtOverpayInterest.Name = "txtOverpayInterest";
            this.txtOverpayInterest.ReadOnly = true;
            this.txtOverpayInterest.Size = new System.Drawing.Size(112, 20);
            this.txtOverpayInterest.TabIndex = 49;
            this.txtOverpayInterest.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtPrincipal
            // 
            this.txtPrincipal.BackColor = System.Drawing.SystemColors.Window;
            this.txtPrincipal.ForeColor = System.Drawing.Color.Red;
            this.txtPrincipal.Location = new System.Drawing.Point(480, 23);
            this.txtPrincipal.Name = "txtPrincipal";
            this.txtPrincipal.ReadOnly = true;
            this.txtPrincipal.Size = new System.Drawing.Size(112, 20);
            this.txtPrincipal.TabIndex = 51;
            this.txtPrincipal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtTotal
            // 
            this.txtTotal.BackColor = System.Drawing.SystemColors.Window;
            this.txtTotal.ForeColor = System.Drawing.Color.Red;
            this.txtTotal.Location = new System.Drawing.Point(601, 23);
            this.txtTotal.Name = "txtTotal";
            this.txtTotal.ReadOnly = true;
            this.txtTotal.Size = new System.Drawing.Size(112, 20);
            this.txtTotal.TabIndex = 53;
            this.txtTotal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblTotal
            // 
            this.lblTotal.AutoSize = true;
            this.lblTotal.BackColor = System.Drawing.Color.Transparent;
            this.lblTotal.Location = new System.Drawing.Point(681, 7);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(31, 13);
            this.lblTotal.TabIndex = 54;
            this.lblTotal.Text = "Total";
            // 
            // lblDefInt
            // 
            this.lblDefInt.BackColor = System.Drawing.Color.Transparent;
            this.lblDefInt.Location = new System.Drawing.Point(264, 7);
            this.lblDefInt.Name = "lblDefInt";
            this.lblDefInt.Size = new System.Drawing.Size(99, 13);
            this.lblDefInt.TabIndex = 48;
            this.lblDefInt.Text = "Deferral Interest";
            // 
            // lblPrinc
            // 
            this.lblPrinc.AutoSize = true;
            this.lblPrinc.BackColor = System.Drawing.Color.Transparent;
            this.lblPrinc.Location = new System.Drawing.Point(544, 7);
            this.lblPrinc.Name = "lblPrinc";
            this.lblPrinc.Size = new System.Drawing.Size(47, 13);
            this.lblPrinc.TabIndex = 52;
            this.lblPrinc.Text = "Principal";
            // 
            // lblOverInt
            // 
            this.lblOverInt.AutoSize = true;
            this.lblOverInt.BackColor = System.Drawing.Color.Transparent;
            this.lblOverInt.Location = new System.Drawing.Point(360, 7);
            this.lblOverInt.Name = "lblOverInt";
            this.lblOverInt.Size = new System.Drawing.Size(108, 13);
            this.lblOverInt.TabIndex = 50;
            this.lblOverInt.Text = "Overpayment Interest";
            // 
            // ddbEndDate
            // 
            this.ddbEndDate.BeepOnError = false;
            this.ddbEndDate.DmiBlankDateAllowed = false;
            this.ddbEndDate.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
            this.ddbEndDate.HidePromptOnLeave = false;
            this.ddbEndDate.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.ddbEndDate.IRSDate = true;
            this.ddbEndDate.Location = new System.Drawing.Point(107, 23);
            this.ddbEndDate.Mask = "00/00/0000";
            this.ddbEndDate.MaxLength = 10;
            this.ddbEndDate.Name = "ddbEndDate";
            this.ddbEndDate.PeriodValue = false;
            this.ddbEndDate.PromptChar = ' ';
            this.ddbEndDate.Size = new System.Drawing.Size(100, 20);
            this.ddbEndDate.TabIndex = 2;
            this.ddbEndDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ddbEndDate.ValidatingType = null;
            this.ddbEndDate.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.ddbEndDate_DmiInvalidDate);
            // 
            // lblEndDt
            // 
            this.lblEndDt.AutoSize = true;
            this.lblEndDt.Location = new System.Drawing.Point(128, 7);
            this.lblEndDt.Name = "lblEndDt";
            this.lblEndDt.Size = new System.Drawing.Size(52, 13);
            this.lblEndDt.TabIndex = 1;
            this.lblEndDt.Text = "End Date";
            // 
            // btnProcess
            // 
            this.btnProcess.Location = new System.Drawing.Point(22, 21);
            this.btnProcess.Name = "btnProcess";
            this.btnProcess.Size = new System.Drawing.Size(75, 23);
            this.btnProcess.TabIndex = 0;
            this.btnProcess.Text = "Process";
            this.btnProcess.UseVisualStyleBackColor = true;
            this.btnProcess.Click += new System.EventHandler(this.btnProcess_Click);
            // 
            // SOLCustomProfileCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.pnlCalc);
            this.Controls.Add(this.pnlTop);
            this.Name = "SOLCustomProfileCtrl";
            this.Size = new System.Drawing.Size(779, 329);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.pnlBottom.ResumeLayout(false);
            this.pnlBottom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fpSpread1_Sheet1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnlTxnInfo.ResumeLayout(false);
            this.pnlTxnInfo.PerformLayout();
            this.pnlCalc.ResumeLayout(false);
            this.pnlCalc.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Button btnPrfCancel;
        private System.Windows.Forms.Button btnProfSave;
        private System.Windows.Forms.Panel pnlTxnInfo;
        private System.Windows.Forms.Label lblTxnInfo;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblGattDt;
        private System.Windows.Forms.CheckBox chkGattOn;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.ComboBox cmbStatus;
        private IxdaRix.DMIDateBox ddbGATTDt;
        private IxdaRix.NumericTextBox ntbGattAmt;
        private System.Windows.Forms.Label lblGattAmt;
        private System.Windows.Forms.Panel pnlCalc;
        private IxdaRix.DMIDateBox ddbEndDate;
        private System.Windows.Forms.Label lblEndDt;
        private System.Windows.Forms.Button btnProcess;
        public System.Windows.Forms.TextBox txtDeferralInterest;
        public System.Windows.Forms.TextBox txtOverpayInterest;
        public System.Windows.Forms.TextBox txtPrincipal;
        public System.Windows.Forms.TextBox txtTotal;
        private System.Windows.Forms.Label lblTotal;
        private System.Windows.Forms.Label lblDefInt;
        private System.Windows.Forms.Label lblPrinc;
        private System.Windows.Forms.Label lblOverInt;
        private System.Windows.Forms.Button btnTransDeleteLine;
        private System.Windows.Forms.Button btnTransAddLine;
        private FarPoint.Win.Spread.FpSpread fpSpread1;
        private FarPoint.Win.Spread.SheetView fpSpread1_Sheet1;
        private System.Windows.Forms.Label col195h20sizer;
        private System.Windows.Forms.Label col75sizer;
    }
}
