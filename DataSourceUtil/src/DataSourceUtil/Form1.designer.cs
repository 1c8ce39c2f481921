namespace DataSourceUtil
{
    partial class Form1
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbChangeQUAMERAProc = new System.Windows.Forms.RadioButton();
            this.rbChangeUserAdded = new System.Windows.Forms.RadioButton();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbExistingFile
            // 
            this.rbExistingFile.AutoSize = true;
            this.rbExistingFile.Location = new System.Drawing.Point(12, 3);
            this.rbExistingFile.Name = "rbExistingFile";
            this.rbExistingFile.Size = new System.Drawing.Size(116, 17);
            this.rbExistingFile.TabIndex = 0;
            this.rbExistingFile.Text = "Change existing file";
            this.rbExistingFile.UseVisualStyleBackColor = true;
            this.rbExistingFile.CheckedChanged += new System.EventHandler(this.rbExistingFile_CheckedChanged);
            // 
            // btnProcess
            // 
            this.btnProcess.Location = new System.Drawing.Point(380, 159);
            this.btnProcess.Name = "btnProcess";
            this.btnProcess.Size = new System.Drawing.Size(82, 31);
            this.btnProcess.TabIndex = 6;
            this.btnProcess.Text = "Process";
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
            this.lblSelFile.Size = new System.Drawing.Size(65, 13);
            this.lblSelFile.TabIndex = 9;
            this.lblSelFile.Text = "Selected file";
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
            this.rbCreateCopy.Location = new System.Drawing.Point(12, 26);
            this.rbCreateCopy.Name = "rbCreateCopy";
            this.rbCreateCopy.Size = new System.Drawing.Size(91, 17);
            this.rbCreateCopy.TabIndex = 11;
            this.rbCreateCopy.TabStop = true;
            this.rbCreateCopy.Text = "Change copy ";
            this.rbCreateCopy.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rbExistingFile);
            this.panel1.Controls.Add(this.rbCreateCopy);
            this.panel1.Location = new System.Drawing.Point(15, 53);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(160, 46);
            this.panel1.TabIndex = 12;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbChangeQUAMERAProc);
            this.panel2.Controls.Add(this.rbChangeUserAdded);
            this.panel2.Location = new System.Drawing.Point(224, 53);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(222, 46);
            this.panel2.TabIndex = 13;
            // 
            // rbChangeQUAMERAProc
            // 
            this.rbChangeQUAMERAProc.AutoSize = true;
            this.rbChangeQUAMERAProc.Location = new System.Drawing.Point(12, 3);
            this.rbChangeQUAMERAProc.Name = "rbChangeQUAMERAProc";
            this.rbChangeQUAMERAProc.Size = new System.Drawing.Size(205, 17);
            this.rbChangeQUAMERAProc.TabIndex = 0;
            this.rbChangeQUAMERAProc.Text = "Change datasource to QUAMERA processed";
            this.rbChangeQUAMERAProc.UseVisualStyleBackColor = true;
            // 
            // rbChangeUserAdded
            // 
            this.rbChangeUserAdded.AutoSize = true;
            this.rbChangeUserAdded.Checked = true;
            this.rbChangeUserAdded.Location = new System.Drawing.Point(12, 26);
            this.rbChangeUserAdded.Name = "rbChangeUserAdded";
            this.rbChangeUserAdded.Size = new System.Drawing.Size(186, 17);
            this.rbChangeUserAdded.TabIndex = 11;
            this.rbChangeUserAdded.TabStop = true;
            this.rbChangeUserAdded.Text = "Change datasource to user added";
            this.rbChangeUserAdded.UseVisualStyleBackColor = true;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(469, 217);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.txtBoxCopyName);
            this.Controls.Add(this.lblSelFile);
            this.Controls.Add(this.txtSelectedFile);
            this.Controls.Add(this.pbar);
            this.Controls.Add(this.btnProcess);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.Text = "Change Datasource";
            this.TopMost = true;
            this.Activated += new System.EventHandler(this.Form1_Activated);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton rbExistingFile;
        private System.Windows.Forms.Button btnProcess;
        private System.Windows.Forms.ProgressBar pbar;
        
        private System.Windows.Forms.TextBox txtSelectedFile;
        private System.Windows.Forms.Label lblSelFile;
        private System.Windows.Forms.ToolTip tt;
        private System.Windows.Forms.TextBox txtBoxCopyName;
        private System.Windows.Forms.RadioButton rbCreateCopy;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rbChangeQUAMERAProc;
        private System.Windows.Forms.RadioButton rbChangeUserAdded;
    }
}
