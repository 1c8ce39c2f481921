/*
 * Shows a Process button and two export options, leaving the export itself to the hosting code.
 * The host enables the button through EnableProcessing, reads the option checkboxes through
 * read-only properties, and handles processExport, which a button click raises. The button starts
 * disabled, so nothing runs until the host enables it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace InterestNet
{
	public class ExportModuleProcessingCtrl : System.Windows.Forms.UserControl
	{		
		public delegate void ProcessExportDlgt();		
		public event ProcessExportDlgt processExport;
				
#region constructor
		public ExportModuleProcessingCtrl()
		{
			InitializeComponent();
		}
#endregion
		
#region public members
		/// <summary>
		/// Lets the host turn the Process button on or off.
		/// </summary>
		public bool EnableProcessing
		{
			get { return this.btnProcess.Enabled; }
			set { this.btnProcess.Enabled = value; }
		}
		public bool PurgeComments
		{
			get { return this.chkPurgeComments.Checked; }
		}
		public bool DeleteModulesFromCurrent
		{
			get { return this.chkDeleteModFrmCurrent.Checked; }
		}
		
#endregion

#region private event handlers
		private void btnProcess_Click(object sender, System.EventArgs e)
		{
			// Passes the click to the host's processExport handler; this control performs no
			// export work itself.
			processExport();
		}
#endregion 		

#region Designer Generated Code
        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnProcess;
        private System.Windows.Forms.CheckBox chkPurgeComments;
		private System.Windows.Forms.CheckBox chkDeleteModFrmCurrent;
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
			    if(components != null)
			    {
			        components.Dispose();
			    }
			}
			base.Dispose( disposing );
		}	
		#region Component Designer generated code
		
		private void InitializeComponent()
		{
			this.btnProcess = new System.Windows.Forms.Button();
			this.chkPurgeComments = new System.Windows.Forms.CheckBox();
			this.chkDeleteModFrmCurrent = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// btnProcess
			// 
			this.btnProcess.Enabled = false;
			this.btnProcess.Location = new System.Drawing.Point(22, 78);
			this.btnProcess.Name = "btnProcess";
			this.btnProcess.Size = new System.Drawing.Size(75, 23);
			this.btnProcess.TabIndex = 0;
			this.btnProcess.Text = "Process";
			this.btnProcess.UseVisualStyleBackColor = true;
			this.btnProcess.Click += new System.EventHandler(this.btnProcess_Click);
			// 
			// chkPurgeComments
			// 
			this.chkPurgeComments.AutoSize = true;
			this.chkPurgeComments.Location = new System.Drawing.Point(22, 22);
			this.chkPurgeComments.Name = "chkPurgeComments";
			this.chkPurgeComments.Size = new System.Drawing.Size(187, 17);
			this.chkPurgeComments.TabIndex = 1;
			this.chkPurgeComments.Text = "Purge Comments in Exported File?";
			this.chkPurgeComments.UseVisualStyleBackColor = true;
			// 
			// chkDeleteModFrmCurrent
			// 
			this.chkDeleteModFrmCurrent.AutoSize = true;
			this.chkDeleteModFrmCurrent.Location = new System.Drawing.Point(22, 45);
			this.chkDeleteModFrmCurrent.Name = "chkDeleteModFrmCurrent";
			this.chkDeleteModFrmCurrent.Size = new System.Drawing.Size(253, 17);
			this.chkDeleteModFrmCurrent.TabIndex = 2;
			this.chkDeleteModFrmCurrent.Text = "Delete Modules from Current Client After Export?";
			this.chkDeleteModFrmCurrent.UseVisualStyleBackColor = true;
			// 
			// ExportModuleProcessingCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.chkDeleteModFrmCurrent);
			this.Controls.Add(this.chkPurgeComments);
			this.Controls.Add(this.btnProcess);
			this.Name = "ExportModuleProcessingCtrl";
			this.Size = new System.Drawing.Size(612, 121);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
#endregion
	}
}
