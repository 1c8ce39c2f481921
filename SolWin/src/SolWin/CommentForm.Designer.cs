namespace SolWin
{
    partial class CommentForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommentForm));
            this.grpBoxComments = new System.Windows.Forms.GroupBox();
            this.richTextBoxComments = new System.Windows.Forms.RichTextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.contextMenuComments = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.grpBoxComments.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBoxComments
            // 
            this.grpBoxComments.Controls.Add(this.richTextBoxComments);
            this.grpBoxComments.Location = new System.Drawing.Point(13, 12);
            this.grpBoxComments.Name = "grpBoxComments";
            this.grpBoxComments.Size = new System.Drawing.Size(491, 309);
            this.grpBoxComments.TabIndex = 0;
            this.grpBoxComments.TabStop = false;
            this.grpBoxComments.Text = "Client";
            // 
            // richTextBoxComments
            // 
            this.richTextBoxComments.AcceptsTab = true;
            this.richTextBoxComments.AutoWordSelection = true;
            this.richTextBoxComments.Location = new System.Drawing.Point(6, 19);
            this.richTextBoxComments.MaxLength = 134213632;
            this.richTextBoxComments.Name = "richTextBoxComments";
            this.richTextBoxComments.Size = new System.Drawing.Size(479, 284);
            this.richTextBoxComments.TabIndex = 0;
            this.richTextBoxComments.Text = "";
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(165, 327);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(278, 327);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // contextMenuComments
            // 
            this.contextMenuComments.Name = "contextMenuComments";
            this.contextMenuComments.Size = new System.Drawing.Size(61, 4);
            // 
            // CommentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(516, 362);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.grpBoxComments);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = "CommentForm";
            this.ShowInTaskbar = false;
            this.Text = "Comments";
            this.Load += new System.EventHandler(this.CommentForm_Load);
            this.SizeChanged += new System.EventHandler(this.CommentForm_SizeChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CommentForm_FormClosing);
            this.grpBoxComments.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox grpBoxComments;
        private System.Windows.Forms.RichTextBox richTextBoxComments;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ContextMenuStrip contextMenuComments;
    }
}
