namespace InterestNet
{
    partial class ReviewSelectCtrl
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

        private void InitializeComponent()
        {
            this.pnlReview = new System.Windows.Forms.Panel();
            this.txtQAName = new System.Windows.Forms.TextBox();
            this.txtReviewName = new System.Windows.Forms.TextBox();
            this.lblName2 = new System.Windows.Forms.Label();
            this.lblName1 = new System.Windows.Forms.Label();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.cmbReviews = new System.Windows.Forms.ComboBox();
            this.lblReveDD = new System.Windows.Forms.Label();
            this.pnlReview.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlReview
            // 
            this.pnlReview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlReview.Controls.Add(this.txtQAName);
            this.pnlReview.Controls.Add(this.txtReviewName);
            this.pnlReview.Controls.Add(this.lblName2);
            this.pnlReview.Controls.Add(this.lblName1);
            this.pnlReview.Controls.Add(this.btnAdd);
            this.pnlReview.Controls.Add(this.btnDelete);
            this.pnlReview.Controls.Add(this.cmbReviews);
            this.pnlReview.Controls.Add(this.lblReveDD);
            this.pnlReview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlReview.Location = new System.Drawing.Point(0, 0);
            this.pnlReview.Name = "pnlReview";
            this.pnlReview.Size = new System.Drawing.Size(730, 32);
            this.pnlReview.TabIndex = 0;
            // 
            // txtQAName
            // 
            this.txtQAName.Location = new System.Drawing.Point(592, 7);
            this.txtQAName.Name = "txtQAName";
            this.txtQAName.Size = new System.Drawing.Size(100, 20);
            this.txtQAName.TabIndex = 38;
            // 
            // txtReviewName
            // 
            this.txtReviewName.Location = new System.Drawing.Point(458, 7);
            this.txtReviewName.Name = "txtReviewName";
            this.txtReviewName.Size = new System.Drawing.Size(100, 20);
            this.txtReviewName.TabIndex = 37;
            // 
            // lblName2
            // 
            this.lblName2.AutoSize = true;
            this.lblName2.Location = new System.Drawing.Point(564, 10);
            this.lblName2.Name = "lblName2";
            this.lblName2.Size = new System.Drawing.Size(22, 13);
            this.lblName2.TabIndex = 36;
            this.lblName2.Text = "QA";
            // 
            // lblName1
            // 
            this.lblName1.AutoSize = true;
            this.lblName1.Location = new System.Drawing.Point(400, 10);
            this.lblName1.Name = "lblName1";
            this.lblName1.Size = new System.Drawing.Size(52, 13);
            this.lblName1.TabIndex = 35;
            this.lblName1.Text = "Reviewer";
            // 
            // btnAdd
            // 
            this.btnAdd.Image = global::InterestNet.Properties.Resources.add;
            this.btnAdd.Location = new System.Drawing.Point(336, 3);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(26, 26);
            this.btnAdd.TabIndex = 33;
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = global::InterestNet.Properties.Resources.delete;
            this.btnDelete.Location = new System.Drawing.Point(368, 3);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(26, 26);
            this.btnDelete.TabIndex = 34;
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // cmbReviews
            // 
            this.cmbReviews.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbReviews.FormattingEnabled = true;
            this.cmbReviews.Location = new System.Drawing.Point(119, 5);
            this.cmbReviews.Name = "cmbReviews";
            this.cmbReviews.Size = new System.Drawing.Size(211, 21);
            this.cmbReviews.TabIndex = 1;
            this.cmbReviews.SelectedIndexChanged += new System.EventHandler(this.cmbReviews_SelectedIndexChanged);
            // 
            // lblReveDD
            // 
            this.lblReveDD.AutoSize = true;
            this.lblReveDD.Location = new System.Drawing.Point(14, 10);
            this.lblReveDD.Name = "lblReveDD";
            this.lblReveDD.Size = new System.Drawing.Size(99, 13);
            this.lblReveDD.TabIndex = 0;
            this.lblReveDD.Text = "Review Date/Desc";
            // 
            // ReviewSelectCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlReview);
            this.Name = "ReviewSelectCtrl";
            this.Size = new System.Drawing.Size(730, 32);
            this.pnlReview.ResumeLayout(false);
            this.pnlReview.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnlReview;
        private System.Windows.Forms.ComboBox cmbReviews;
        private System.Windows.Forms.Label lblReveDD;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.TextBox txtQAName;
        private System.Windows.Forms.TextBox txtReviewName;
        private System.Windows.Forms.Label lblName2;
        private System.Windows.Forms.Label lblName1;
    }
}
