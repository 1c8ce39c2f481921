using System;
using System.Windows.Forms;

namespace InterestNet
{
    partial class ImportPDMIFileDefCtrl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportPDMIFileDefCtrl));
            this.btnFindFile = new System.Windows.Forms.Button();
            this.lblPdmi = new System.Windows.Forms.Label();
            this.txtPDMIfilePath = new System.Windows.Forms.TextBox();
            this.pnlDestination = new System.Windows.Forms.Panel();
            this.rbCreateNew = new System.Windows.Forms.RadioButton();
            this.rbAddToCurrent = new System.Windows.Forms.RadioButton();
            this.pnlFile.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnlDestination.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlFile
            // 
            this.pnlFile.Controls.Add(this.pnlDestination);
            this.pnlFile.Controls.Add(this.btnFindFile);
            this.pnlFile.Controls.Add(this.txtPDMIfilePath);
            this.pnlFile.Controls.Add(this.lblPdmi);
            this.pnlFile.Size = new System.Drawing.Size(727, 302);
            this.pnlFile.Controls.SetChildIndex(this.lblFN, 0);
            this.pnlFile.Controls.SetChildIndex(this.lblClientName, 0);
            this.pnlFile.Controls.SetChildIndex(this.lblUI, 0);
            this.pnlFile.Controls.SetChildIndex(this.lblN, 0);
            this.pnlFile.Controls.SetChildIndex(this.lblOf, 0);
            this.pnlFile.Controls.SetChildIndex(this.lblCmt, 0);
            this.pnlFile.Controls.SetChildIndex(this.lblPdmi, 0);
            this.pnlFile.Controls.SetChildIndex(this.txtPDMIfilePath, 0);
            this.pnlFile.Controls.SetChildIndex(this.btnFindFile, 0);
            this.pnlFile.Controls.SetChildIndex(this.txtFileName, 0);
            this.pnlFile.Controls.SetChildIndex(this.txtClientName, 0);
            this.pnlFile.Controls.SetChildIndex(this.txtInitials, 0);
            this.pnlFile.Controls.SetChildIndex(this.txtName, 0);
            this.pnlFile.Controls.SetChildIndex(this.txtOffice, 0);
            this.pnlFile.Controls.SetChildIndex(this.txtComments, 0);
            this.pnlFile.Controls.SetChildIndex(this.pnlDestination, 0);
            // 
            // lblCmt
            // 
            this.lblCmt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCmt.Location = new System.Drawing.Point(26, 185);
            this.lblCmt.Size = new System.Drawing.Size(56, 13);
            // 
            // lblOf
            // 
            this.lblOf.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOf.Location = new System.Drawing.Point(49, 153);
            this.lblOf.Size = new System.Drawing.Size(35, 13);
            // 
            // lblN
            // 
            this.lblN.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblN.Location = new System.Drawing.Point(49, 121);
            this.lblN.Size = new System.Drawing.Size(35, 13);
            // 
            // lblUI
            // 
            this.lblUI.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUI.Location = new System.Drawing.Point(12, 89);
            this.lblUI.Size = new System.Drawing.Size(70, 13);
            // 
            // lblClientName
            // 
            this.lblClientName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblClientName.Location = new System.Drawing.Point(7, 57);
            this.lblClientName.Size = new System.Drawing.Size(77, 13);
            // 
            // lblFN
            // 
            this.lblFN.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFN.Location = new System.Drawing.Point(28, 25);
            this.lblFN.Size = new System.Drawing.Size(54, 13);
            // 
            // txtComments
            // 
            this.txtComments.Location = new System.Drawing.Point(87, 182);
            this.txtComments.Size = new System.Drawing.Size(437, 55);
            this.txtComments.TabIndex = 6;
            // 
            // txtOffice
            // 
            this.txtOffice.Location = new System.Drawing.Point(87, 150);
            this.txtOffice.TabIndex = 5;
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(88, 118);
            this.txtName.TabIndex = 4;
            // 
            // txtInitials
            // 
            this.txtInitials.Location = new System.Drawing.Point(88, 86);
            this.txtInitials.TabIndex = 3;
            // 
            // txtClientName
            // 
            this.txtClientName.Location = new System.Drawing.Point(88, 54);
            this.txtClientName.TabIndex = 2;
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new System.Drawing.Point(88, 22);
            this.txtFileName.TabIndex = 1;
            this.txtFileName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFileName_KeyDown);
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(727, 37);
            // 
            // btnFindFile
            // 
            this.btnFindFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFindFile.Location = new System.Drawing.Point(668, 255);
            this.btnFindFile.Name = "btnFindFile";
            this.btnFindFile.Size = new System.Drawing.Size(27, 22);
            this.btnFindFile.TabIndex = 7;
            this.btnFindFile.Text = "...";
            this.btnFindFile.UseVisualStyleBackColor = true;
            this.btnFindFile.Click += new System.EventHandler(this.btnFindFile_Click);
            // 
            // lblPdmi
            // 
            this.lblPdmi.AutoSize = true;
            this.lblPdmi.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPdmi.Location = new System.Drawing.Point(3, 260);
            this.lblPdmi.Name = "lblPdmi";
            this.lblPdmi.Size = new System.Drawing.Size(172, 13);
            this.lblPdmi.TabIndex = 14;
            this.lblPdmi.Text = "Processed Data File (*.pdmi):";
            // 
            // txtPDMIfilePath
            // 
            this.txtPDMIfilePath.Location = new System.Drawing.Point(177, 257);
            this.txtPDMIfilePath.Name = "txtPDMIfilePath";
            this.txtPDMIfilePath.ReadOnly = true;
            this.txtPDMIfilePath.Size = new System.Drawing.Size(485, 20);
            this.txtPDMIfilePath.TabIndex = 7;
            // 
            // pnlDestination
            // 
            this.pnlDestination.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlDestination.Controls.Add(this.rbCreateNew);
            this.pnlDestination.Controls.Add(this.rbAddToCurrent);
            this.pnlDestination.Location = new System.Drawing.Point(557, 22);
            this.pnlDestination.Name = "pnlDestination";
            this.pnlDestination.Size = new System.Drawing.Size(156, 48);
            this.pnlDestination.TabIndex = 0;
            // 
            // rbCreateNew
            // 
            this.rbCreateNew.AutoSize = true;
            this.rbCreateNew.Location = new System.Drawing.Point(3, 26);
            this.rbCreateNew.Name = "rbCreateNew";
            this.rbCreateNew.Size = new System.Drawing.Size(126, 17);
            this.rbCreateNew.TabIndex = 1;
            this.rbCreateNew.Text = "Create New Data File";
            this.rbCreateNew.UseVisualStyleBackColor = true;
            // 
            // rbAddToCurrent
            // 
            this.rbAddToCurrent.AutoSize = true;
            this.rbAddToCurrent.Location = new System.Drawing.Point(3, 3);
            this.rbAddToCurrent.Name = "rbAddToCurrent";
            this.rbAddToCurrent.Size = new System.Drawing.Size(142, 17);
            this.rbAddToCurrent.TabIndex = 0;
            this.rbAddToCurrent.Text = "Add To Current Data File";
            this.rbAddToCurrent.UseVisualStyleBackColor = true;
            // 
            // ImportPDMIFileDefCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ImportPDMIFileDefCtrl";
            this.Size = new System.Drawing.Size(727, 339);
            this.pnlFile.ResumeLayout(false);
            this.pnlFile.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnlDestination.ResumeLayout(false);
            this.pnlDestination.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.Button btnFindFile;
        private System.Windows.Forms.TextBox txtPDMIfilePath;
        private System.Windows.Forms.Label lblPdmi;
        private Panel pnlDestination;
        private RadioButton rbCreateNew;
        private RadioButton rbAddToCurrent;
    }
}
