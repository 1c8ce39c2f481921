namespace LanteVio
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.RadioButton rbExistingFile;
        private System.Windows.Forms.Button btnProcess;
        private System.Windows.Forms.ProgressBar pbar;
        private System.Windows.Forms.TextBox txtSelectedFile;
        private System.Windows.Forms.Label lblSelFile;
        private System.Windows.Forms.ToolTip tt;
        private System.Windows.Forms.TextBox txtBoxCopyName;
        private System.Windows.Forms.RadioButton rbCreateCopy;
        private System.Windows.Forms.Label lblSanitizedFN;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.rbExistingFile = new System.Windows.Forms.RadioButton();
            this.btnProcess = new System.Windows.Forms.Button();
            this.pbar = new System.Windows.Forms.ProgressBar();
            this.txtSelectedFile = new System.Windows.Forms.TextBox();
            this.lblSelFile = new System.Windows.Forms.Label();
            this.tt = new System.Windows.Forms.ToolTip(this.components);
            this.txtBoxCopyName = new System.Windows.Forms.TextBox();
            this.rbCreateCopy = new System.Windows.Forms.RadioButton();
            this.lblSanitizedFN = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // rbExistingFile
            // 
            this.rbExistingFile.AutoSize = true;
            this.rbExistingFile.Location = new System.Drawing.Point(88, 53);
            this.rbExistingFile.Name = "rbExistingFile";
            this.rbExistingFile.Size = new System.Drawing.Size(116, 17);
            this.rbExistingFile.TabIndex = 0;
            this.rbExistingFile.Text = "Sanitize existing file";
            this.rbExistingFile.UseVisualStyleBackColor = true;
            this.rbExistingFile.Visible = false;
            this.rbExistingFile.CheckedChanged += new System.EventHandler(this.rbExistingFile_CheckedChanged);
            // 
            // btnProcess
            // 
            this.btnProcess.Location = new System.Drawing.Point(380, 159);
            this.btnProcess.Name = "btnProcess";
            this.btnProcess.Size = new System.Drawing.Size(82, 31);
            this.btnProcess.TabIndex = 6;
            this.btnProcess.Text = "Sanitize";
            this.btnProcess.UseVisualStyleBackColor = true;
            this.btnProcess.Click += new System.EventHandler(this.btnProcess_Click);
            // 
            // pbar
            // 
            this.pbar.Location = new System.Drawing.Point(6, 196);
            this.pbar.Name = "pbar";
            this.pbar.Size = new System.Drawing.Size(456, 12);
            this.pbar.TabIndex = 7;
            // 
            // txtSelectedFile
            // 
            this.txtSelectedFile.Location = new System.Drawing.Point(12, 27);
            this.txtSelectedFile.Name = "txtSelectedFile";
            this.txtSelectedFile.ReadOnly = true;
            this.txtSelectedFile.Size = new System.Drawing.Size(450, 20);
            this.txtSelectedFile.TabIndex = 8;
            this.tt.SetToolTip(this.txtSelectedFile, "filename");
            // 
            // lblSelFile
            // 
            this.lblSelFile.AutoSize = true;
            this.lblSelFile.Location = new System.Drawing.Point(12, 9);
            this.lblSelFile.Name = "lblSelFile";
            this.lblSelFile.Size = new System.Drawing.Size(97, 13);
            this.lblSelFile.TabIndex = 9;
            this.lblSelFile.Text = "File  to be sanitized";
            // 
            // txtBoxCopyName
            // 
            this.txtBoxCopyName.Location = new System.Drawing.Point(12, 123);
            this.txtBoxCopyName.Name = "txtBoxCopyName";
            this.txtBoxCopyName.Size = new System.Drawing.Size(450, 20);
            this.txtBoxCopyName.TabIndex = 10;
            // 
            // rbCreateCopy
            // 
            this.rbCreateCopy.AutoSize = true;
            this.rbCreateCopy.Checked = true;
            this.rbCreateCopy.Location = new System.Drawing.Point(88, 80);
            this.rbCreateCopy.Name = "rbCreateCopy";
            this.rbCreateCopy.Size = new System.Drawing.Size(126, 17);
            this.rbCreateCopy.TabIndex = 11;
            this.rbCreateCopy.TabStop = true;
            this.rbCreateCopy.Text = "Create sanitized copy";
            this.rbCreateCopy.UseVisualStyleBackColor = true;
            this.rbCreateCopy.Visible = false;
            // 
            // lblSanitizedFN
            // 
            this.lblSanitizedFN.AutoSize = true;
            this.lblSanitizedFN.Location = new System.Drawing.Point(12, 107);
            this.lblSanitizedFN.Name = "lblSanitizedFN";
            this.lblSanitizedFN.Size = new System.Drawing.Size(95, 13);
            this.lblSanitizedFN.TabIndex = 12;
            this.lblSanitizedFN.Text = "Sanitized file name";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(469, 217);
            this.Controls.Add(this.lblSanitizedFN);
            this.Controls.Add(this.rbCreateCopy);
            this.Controls.Add(this.txtBoxCopyName);
            this.Controls.Add(this.lblSelFile);
            this.Controls.Add(this.txtSelectedFile);
            this.Controls.Add(this.pbar);
            this.Controls.Add(this.btnProcess);
            this.Controls.Add(this.rbExistingFile);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.Text = "Set Sanitizing Options";
            this.TopMost = true;
            this.Activated += new System.EventHandler(this.Form1_Activated);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Form1_HelpRequested);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


    }
}
