using System;
using System.Windows.Forms;
using System.Drawing;
using FarPoint.Win.Spread;

namespace InterestNet
    {
    partial class ImportFileListCtrl
        {
        #region VAR.
        private System.ComponentModel.IContainer components = null;
        protected System.Windows.Forms.Panel panel1;
        protected System.Windows.Forms.Panel panel2;
        protected System.Windows.Forms.Label lblheader;
        protected System.Windows.Forms.Button btnTransCancel;
        protected System.Windows.Forms.Label lblCmtPrompt;
        protected System.Windows.Forms.Label lblPathPrompt;
        protected Label lblName;
        protected Label lblFileName;
        protected Label lblNumMods;
        protected Label lblDate;
        protected Label lblUser;

        private Label col300h20sizer;
        private Label col75sizer;
        #endregion
        #region Init
        private void InitializeComponent()
            {
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.sprFiles = new FarPoint.Win.Spread.FpSpread();
            this.sprFiles_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.txtFileComments = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblNumMods = new System.Windows.Forms.Label();
            this.lblDate = new System.Windows.Forms.Label();
            this.lblUser = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.lblFileName = new System.Windows.Forms.Label();
            this.lblCmtPrompt = new System.Windows.Forms.Label();
            this.lblPathPrompt = new System.Windows.Forms.Label();
            this.col300h20sizer = new System.Windows.Forms.Label();
            this.col75sizer = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblheader = new System.Windows.Forms.Label();
            this.btnTransCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.sprFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprFiles_Sheet1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtFilePath
            // 
            this.txtFilePath.BackColor = System.Drawing.SystemColors.Window;
            this.txtFilePath.Location = new System.Drawing.Point(68, 4);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.ReadOnly = true;
            this.txtFilePath.Size = new System.Drawing.Size(649, 20);
            this.txtFilePath.TabIndex = 0;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBrowse.Location = new System.Drawing.Point(723, 2);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(25, 22);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // sprFiles
            // 
            this.sprFiles.AccessibleDescription = "";
            this.sprFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.sprFiles.BackColor = System.Drawing.SystemColors.Control;
            this.sprFiles.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.sprFiles.Location = new System.Drawing.Point(3, 48);
            this.sprFiles.Name = "sprFiles";
            this.sprFiles.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.sprFiles.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.sprFiles_Sheet1});
            this.sprFiles.Size = new System.Drawing.Size(843, 180);
            this.sprFiles.TabIndex = 2;
            this.sprFiles.VerticalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            this.sprFiles.LeaveCell += new FarPoint.Win.Spread.LeaveCellEventHandler(this.sprFiles_LeaveCell);
            this.sprFiles.EnterCell += new FarPoint.Win.Spread.EnterCellEventHandler(this.sprFiles_EnterCell);
            this.sprFiles.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.sprFiles_CellClick);
            this.sprFiles.SetActiveViewport(0, -1, -1);
            // 
            // sprFiles_Sheet1
            // 
            this.sprFiles_Sheet1.Reset();
            this.sprFiles_Sheet1.SheetName = "Sheet1";
            // Formulas and custom names must be loaded with R1C1 reference style
            this.sprFiles_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.sprFiles_Sheet1.ColumnCount = 0;
            this.sprFiles_Sheet1.RowCount = 0;
            this.sprFiles_Sheet1.ActiveColumnIndex = -1;
            this.sprFiles_Sheet1.ActiveRowIndex = -1;
            this.sprFiles_Sheet1.ColumnHeader.Visible = false;
            this.sprFiles_Sheet1.HorizontalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.None);
            this.sprFiles_Sheet1.OperationMode = FarPoint.Win.Spread.OperationMode.RowMode;
            this.sprFiles_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.sprFiles_Sheet1.RowHeader.Visible = false;
            this.sprFiles_Sheet1.SelectionPolicy = FarPoint.Win.Spread.Model.SelectionPolicy.Single;
            this.sprFiles_Sheet1.SelectionUnit = FarPoint.Win.Spread.Model.SelectionUnit.Row;
            this.sprFiles_Sheet1.VerticalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.None);
            this.sprFiles_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // txtFileComments
            // 
            this.txtFileComments.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFileComments.BackColor = System.Drawing.SystemColors.Window;
            this.txtFileComments.Location = new System.Drawing.Point(64, 234);
            this.txtFileComments.Multiline = true;
            this.txtFileComments.Name = "txtFileComments";
            this.txtFileComments.ReadOnly = true;
            this.txtFileComments.Size = new System.Drawing.Size(782, 58);
            this.txtFileComments.TabIndex = 3;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblNumMods);
            this.panel1.Controls.Add(this.lblDate);
            this.panel1.Controls.Add(this.lblUser);
            this.panel1.Controls.Add(this.lblName);
            this.panel1.Controls.Add(this.lblFileName);
            this.panel1.Controls.Add(this.lblCmtPrompt);
            this.panel1.Controls.Add(this.lblPathPrompt);
            this.panel1.Controls.Add(this.sprFiles);
            this.panel1.Controls.Add(this.txtFilePath);
            this.panel1.Controls.Add(this.txtFileComments);
            this.panel1.Controls.Add(this.btnBrowse);
            this.panel1.Controls.Add(this.col300h20sizer);
            this.panel1.Controls.Add(this.col75sizer);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(2, 33);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(865, 303);
            this.panel1.TabIndex = 5;
            // 
            // lblNumMods
            // 
            this.lblNumMods.AutoSize = true;
            this.lblNumMods.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNumMods.Location = new System.Drawing.Point(763, 31);
            this.lblNumMods.Name = "lblNumMods";
            this.lblNumMods.Size = new System.Drawing.Size(57, 13);
            this.lblNumMods.TabIndex = 32;
            this.lblNumMods.Text = "# Modules";
            // 
            // lblDate
            // 
            this.lblDate.AutoSize = true;
            this.lblDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDate.Location = new System.Drawing.Point(694, 31);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(44, 13);
            this.lblDate.TabIndex = 31;
            this.lblDate.Text = "Created";
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            this.lblUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUser.Location = new System.Drawing.Point(616, 31);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(61, 13);
            this.lblUser.TabIndex = 30;
            this.lblUser.Text = "User Initials";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblName.Location = new System.Drawing.Point(305, 31);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(77, 13);
            this.lblName.TabIndex = 29;
            this.lblName.Text = "Report Header";
            // 
            // lblFileName
            // 
            this.lblFileName.AutoSize = true;
            this.lblFileName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFileName.Location = new System.Drawing.Point(3, 31);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(54, 13);
            this.lblFileName.TabIndex = 28;
            this.lblFileName.Text = "File Name";
            // 
            // lblCmtPrompt
            // 
            this.lblCmtPrompt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblCmtPrompt.AutoSize = true;
            this.lblCmtPrompt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCmtPrompt.Location = new System.Drawing.Point(3, 237);
            this.lblCmtPrompt.Name = "lblCmtPrompt";
            this.lblCmtPrompt.Size = new System.Drawing.Size(56, 13);
            this.lblCmtPrompt.TabIndex = 27;
            this.lblCmtPrompt.Text = "Comments";
            // 
            // lblPathPrompt
            // 
            this.lblPathPrompt.AutoSize = true;
            this.lblPathPrompt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPathPrompt.Location = new System.Drawing.Point(3, 8);
            this.lblPathPrompt.Name = "lblPathPrompt";
            this.lblPathPrompt.Size = new System.Drawing.Size(43, 13);
            this.lblPathPrompt.TabIndex = 26;
            this.lblPathPrompt.Text = "Look In";
            // 
            // col300h20sizer
            // 
            this.col300h20sizer.Location = new System.Drawing.Point(235, 148);
            this.col300h20sizer.Name = "col300h20sizer";
            this.col300h20sizer.Size = new System.Drawing.Size(300, 18);
            this.col300h20sizer.TabIndex = 33;
            this.col300h20sizer.Text = "label1";
            this.col300h20sizer.Visible = false;
            // 
            // col75sizer
            // 
            this.col75sizer.Location = new System.Drawing.Point(235, 168);
            this.col75sizer.Name = "col75sizer";
            this.col75sizer.Size = new System.Drawing.Size(75, 20);
            this.col75sizer.TabIndex = 34;
            this.col75sizer.Text = "label1";
            this.col75sizer.Visible = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lblheader);
            this.panel2.Controls.Add(this.btnTransCancel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(2, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(865, 33);
            this.panel2.TabIndex = 6;
            // 
            // lblheader
            // 
            this.lblheader.AutoSize = true;
            this.lblheader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblheader.Location = new System.Drawing.Point(3, 11);
            this.lblheader.Name = "lblheader";
            this.lblheader.Size = new System.Drawing.Size(93, 13);
            this.lblheader.TabIndex = 25;
            this.lblheader.Text = "Import Modules";
            // 
            // btnTransCancel
            // 
            this.btnTransCancel.Image = global::InterestNet.Properties.Resources.CancelSave;
            this.btnTransCancel.Location = new System.Drawing.Point(480, 3);
            this.btnTransCancel.Name = "btnTransCancel";
            this.btnTransCancel.Size = new System.Drawing.Size(26, 26);
            this.btnTransCancel.TabIndex = 24;
            this.btnTransCancel.UseVisualStyleBackColor = true;
            this.btnTransCancel.Visible = false;
            this.btnTransCancel.Click += new System.EventHandler(this.btnTransCancel_Click);
            // 
            // ImportFileListCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Name = "ImportFileListCtrl";
            this.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.Size = new System.Drawing.Size(867, 336);
            ((System.ComponentModel.ISupportInitialize)(this.sprFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprFiles_Sheet1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

            }
        #endregion
        }
    }
