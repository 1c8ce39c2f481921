namespace InterestNet
{
    partial class CompareFileListTwoCtrl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label col50sizer;
        private System.Windows.Forms.Label col100sizer;
        private System.Windows.Forms.Label col400h20sizer;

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

        private void InitializeComponent()
        {
            FarPoint.Win.Spread.CellType.CornerRenderer cornerRenderer1 = new FarPoint.Win.Spread.CellType.CornerRenderer();
            FarPoint.Win.Spread.CellType.ColumnHeaderRenderer columnHeaderRenderer2 = new FarPoint.Win.Spread.CellType.ColumnHeaderRenderer();
            this.label1 = new System.Windows.Forms.Label();
            this.col400h20sizer = new System.Windows.Forms.Label();
            this.col100sizer = new System.Windows.Forms.Label();
            this.col50sizer = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.sprFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprFiles_Sheet1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtFilePath
            // 
            this.txtFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFilePath.Location = new System.Drawing.Point(13, 3);
            this.txtFilePath.Size = new System.Drawing.Size(360, 20);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowse.Location = new System.Drawing.Point(377, 2);
            // 
            // sprFiles
            // 
            this.sprFiles.HorizontalScrollBar.Buttons = new FarPoint.Win.Spread.FpScrollBarButtonCollection("BackwardLineButton,ThumbTrack,ForwardLineButton");
            this.sprFiles.HorizontalScrollBar.Name = "";
            this.sprFiles.HorizontalScrollBar.Renderer = null;
            this.sprFiles.HorizontalScrollBar.TabIndex = 2;
            this.sprFiles.Location = new System.Drawing.Point(10, 44);
            this.sprFiles.Size = new System.Drawing.Size(392, 132);
            this.sprFiles.VerticalScrollBar.Buttons = new FarPoint.Win.Spread.FpScrollBarButtonCollection("BackwardLineButton,ThumbTrack,ForwardLineButton");
            this.sprFiles.VerticalScrollBar.Name = "";
            this.sprFiles.VerticalScrollBar.Renderer = null;
            this.sprFiles.VerticalScrollBar.TabIndex = 3;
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
            this.sprFiles_Sheet1.ColumnHeader.Columns.Default.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.sprFiles_Sheet1.ColumnHeader.DefaultStyle.NoteIndicatorColor = System.Drawing.Color.Red;
            this.sprFiles_Sheet1.ColumnHeader.DefaultStyle.Parent = "ColumnHeaderEnhanced";
            this.sprFiles_Sheet1.ColumnHeader.DefaultStyle.Renderer = columnHeaderRenderer2;
            this.sprFiles_Sheet1.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.sprFiles_Sheet1.ColumnHeader.Rows.Default.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.sprFiles_Sheet1.ColumnHeader.Visible = false;
            this.sprFiles_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.sprFiles_Sheet1.RowHeader.Visible = false;
            this.sprFiles_Sheet1.SheetCornerStyle.NoteIndicatorColor = System.Drawing.Color.Red;
            this.sprFiles_Sheet1.SheetCornerStyle.Parent = "CornerEnhanced";
            this.sprFiles_Sheet1.SheetCornerStyle.Renderer = cornerRenderer1;
            this.sprFiles_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // txtFileComments
            // 
            this.txtFileComments.Location = new System.Drawing.Point(10, 182);
            this.txtFileComments.Size = new System.Drawing.Size(392, 20);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.col50sizer);
            this.panel1.Controls.Add(this.col100sizer);
            this.panel1.Controls.Add(this.col400h20sizer);
            this.panel1.Location = new System.Drawing.Point(2, 10);
            this.panel1.Padding = new System.Windows.Forms.Padding(7, 0, 0, 0);
            this.panel1.Size = new System.Drawing.Size(412, 212);
            this.panel1.Controls.SetChildIndex(this.col400h20sizer, 0);
            this.panel1.Controls.SetChildIndex(this.col100sizer, 0);
            this.panel1.Controls.SetChildIndex(this.col50sizer, 0);
            this.panel1.Controls.SetChildIndex(this.sprFiles, 0);
            this.panel1.Controls.SetChildIndex(this.lblFileName, 0);
            this.panel1.Controls.SetChildIndex(this.txtFileComments, 0);
            this.panel1.Controls.SetChildIndex(this.btnBrowse, 0);
            this.panel1.Controls.SetChildIndex(this.lblName, 0);
            this.panel1.Controls.SetChildIndex(this.label1, 0);
            this.panel1.Controls.SetChildIndex(this.txtFilePath, 0);
            this.panel1.Controls.SetChildIndex(this.lblPathPrompt, 0);
            this.panel1.Controls.SetChildIndex(this.lblCmtPrompt, 0);
            this.panel1.Controls.SetChildIndex(this.lblUser, 0);
            this.panel1.Controls.SetChildIndex(this.lblDate, 0);
            this.panel1.Controls.SetChildIndex(this.lblNumMods, 0);
            // 
            // panel2
            // 
            this.panel2.Size = new System.Drawing.Size(412, 10);
            // 
            // lblheader
            // 
            this.lblheader.Visible = false;
            // 
            // lblCmtPrompt
            // 
            this.lblCmtPrompt.Location = new System.Drawing.Point(9, 229);
            this.lblCmtPrompt.Visible = false;
            // 
            // lblPathPrompt
            // 
            this.lblPathPrompt.Location = new System.Drawing.Point(10, 8);
            this.lblPathPrompt.Visible = false;
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(474, 54);
            this.lblName.Visible = false;
            // 
            // lblFileName
            // 
            this.lblFileName.Location = new System.Drawing.Point(10, 52);
            this.lblFileName.Visible = false;
            // 
            // lblNumMods
            // 
            this.lblNumMods.Location = new System.Drawing.Point(670, 54);
            this.lblNumMods.Visible = false;
            // 
            // lblDate
            // 
            this.lblDate.Location = new System.Drawing.Point(604, 54);
            this.lblDate.Visible = false;
            // 
            // lblUser
            // 
            this.lblUser.Location = new System.Drawing.Point(546, 54);
            this.lblUser.Visible = false;
            // 
            // columnHeaderRenderer2
            // 
            columnHeaderRenderer2.Name = "columnHeaderRenderer2";
            columnHeaderRenderer2.TextRotationAngle = 0D;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(18, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(118, 13);
            this.label1.TabIndex = 33;
            this.label1.Text = "Choose the second file:";
            // 
            // col400h20sizer
            // 
            this.col400h20sizer.Location = new System.Drawing.Point(49, 76);
            this.col400h20sizer.Name = "col400h20sizer";
            this.col400h20sizer.Size = new System.Drawing.Size(400, 20);
            this.col400h20sizer.TabIndex = 34;
            this.col400h20sizer.Text = "label2";
            this.col400h20sizer.Visible = false;
            // 
            // col100sizer
            // 
            this.col100sizer.Location = new System.Drawing.Point(28, 112);
            this.col100sizer.Name = "col100sizer";
            this.col100sizer.Size = new System.Drawing.Size(100, 20);
            this.col100sizer.TabIndex = 35;
            this.col100sizer.Text = "label2";
            this.col100sizer.Visible = false;
            // 
            // col50sizer
            // 
            this.col50sizer.Location = new System.Drawing.Point(100, 147);
            this.col50sizer.Name = "col50sizer";
            this.col50sizer.Size = new System.Drawing.Size(50, 20);
            this.col50sizer.TabIndex = 36;
            this.col50sizer.Text = "label2";
            this.col50sizer.Visible = false;
            // 
            // CompareFileListTwoCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CompareFileListTwoCtrl";
            this.Size = new System.Drawing.Size(414, 222);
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
