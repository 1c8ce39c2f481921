/*
 * Checks the typed export file name and passes it to the subscribed handler through the virtual
 * OnProcess, which a subclass can override to raise its own event instead. The Process button
 * starts disabled and is turned on only through EnableProcessing.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace InterestNet
{
    /// <summary>
    /// Takes the name of the base case export file and starts the export. The host chooses the
    /// folder, adds the extension and writes the file in processF48BaseCaseExport.
    /// </summary>
    public class ExportF48BaseCaseProcessingCtrl : UserControl
    {
        public delegate void ProcessF48BaseCaseExportDlgt(string fileName);
        public event ProcessF48BaseCaseExportDlgt processF48BaseCaseExport;

        public ExportF48BaseCaseProcessingCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set by the host while a module selection is ready to export.
        /// </summary>
        public bool EnableProcessing
        {
            get { return this.btnProcess.Enabled; }
            set { this.btnProcess.Enabled = value; }
        }

        private void btnProcess_Click(object sender, EventArgs e)
        {
            // Surrounding spaces are dropped first, so a name of only spaces counts as empty.
            string fileName = txtFileName.Text.Trim();
            // Rejects an empty name or one holding any character from
            // Path.GetInvalidFileNameChars, such as "a/b"; the user is warned, focus goes back to
            // the box and no event is raised.
            if (fileName.Length == 0 || fileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, "Enter a valid file name for the export file.", "File Name", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txtFileName.Focus();
                return;
            }
            OnProcess(fileName);
        }

        /// <summary>
        /// With no subscriber this call does nothing.
        /// </summary>
        protected virtual void OnProcess(string fileName)
        {
            if (processF48BaseCaseExport != null)
                processF48BaseCaseExport(fileName);
        }

        private System.ComponentModel.IContainer components = null;
        private Label lblFileName;
        private TextBox txtFileName;
        private Button btnProcess;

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
            this.lblFileName = new Label();
            this.txtFileName = new TextBox();
            this.btnProcess = new Button();
            this.SuspendLayout();
            // 
            // lblFileName
            // 
            this.lblFileName.AutoSize = true;
            this.lblFileName.Location = new Point(19, 19);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new Size(57, 13);
            this.lblFileName.TabIndex = 0;
            this.lblFileName.Text = "File Name:";
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new Point(82, 16);
            this.txtFileName.MaxLength = 50;
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new Size(300, 20);
            this.txtFileName.TabIndex = 1;
            // 
            // btnProcess
            // 
            this.btnProcess.Enabled = false;
            this.btnProcess.Location = new Point(400, 14);
            this.btnProcess.Name = "btnProcess";
            this.btnProcess.Size = new Size(75, 23);
            this.btnProcess.TabIndex = 2;
            this.btnProcess.Text = "Process";
            this.btnProcess.UseVisualStyleBackColor = true;
            this.btnProcess.Click += new EventHandler(this.btnProcess_Click);
            // 
            // ExportF48BaseCaseProcessingCtrl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.btnProcess);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.lblFileName);
            this.Name = "ExportF48BaseCaseProcessingCtrl";
            this.Size = new Size(843, 55);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
