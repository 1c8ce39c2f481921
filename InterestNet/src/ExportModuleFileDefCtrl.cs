using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace InterestNet
{
	/// <summary>
	/// Holds the export file's details. The base Save and Cancel buttons are hidden, so edits are
	/// reported to the host through enableProcessing.
	/// </summary>
	public class ExportModuleFileDefCtrl : FileInfoMaintenanceCtrl
	{			
		public delegate void EnableProcessingDlgt();
		/// <summary>
		/// Raised on every text change without a null check, so a handler must be attached before
		/// any field is edited.
		/// </summary>
		public event EnableProcessingDlgt enableProcessing;
		
		
#region constructor

		
		public ExportModuleFileDefCtrl()
		{
			InitializeComponent();

			// hide buttons from file def control
			this.btnFileCancel.Visible = false;			
			this.btnFileSave.Visible = false;

			// change control messages
			this.lblTask.Left = 12;
			this.lblTask.Text = "Export File Definition";
			this.lblModified.Visible = false;
			this.txtModified.Visible = false;
			
		}
#endregion
		
#region private event handlers
        /// <summary>
        /// The boxes are cleared before the TextChanged handlers are attached, so the clearing
        /// never raises enableProcessing.
        /// </summary>
        protected override void FileInfoMaintenanceCtrl_Load(object sender, EventArgs e)
        {
			
			// register the controls with tab automation
			TabForEnter2.ControlSet(this);

            // customize task text
            this.lblTask.Text = "Export File Definition";

            // clear text boxes
            txtFileName.Text = "";
            txtClientName.Text = "";
            txtComments.Text = "";
            txtInitials.Text = "";
            txtName.Text = "";
            txtOffice.Text = "";

			// create the creation date, as it will be saved once processing is performed
			txtCreated.Text = DateTime.Now.ToShortDateString();
			
			// initialize the structure for committing the file def information to the database
			TypedDataSets.dsGeneral.FileInfoDataTable dt =
				new TypedDataSets.dsGeneral.FileInfoDataTable();
			_fIRow = dt.NewFileInfoRow();

			// setup text change events
			this.txtFileName.TextChanged +=
				  new System.EventHandler(this.CtrlTextChanged);
			this.txtClientName.TextChanged +=
				new System.EventHandler(this.CtrlTextChanged);
			this.txtInitials.TextChanged +=
				new System.EventHandler(this.CtrlTextChanged);
			this.txtName.TextChanged +=
				new System.EventHandler(this.CtrlTextChanged);
			this.txtOffice.TextChanged +=
				new System.EventHandler(this.CtrlTextChanged);
			this.txtComments.TextChanged +=
				  new System.EventHandler(this.CtrlTextChanged);
		}
        /// <summary>
        /// Left empty so the base validation does not run for this control.
        /// </summary>
        protected override void FileInfoMaintenanceCtrl_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
  		}
		protected override void CtrlTextChanged(object sender, System.EventArgs e)
		{
			base.CtrlTextChanged (sender, e);
			// The base handling runs first, then the host is told a field changed.
			this.enableProcessing();
		}

#endregion
 
#region Designer Generated Code
		private IContainer components = null;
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
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion 
#endregion
		

	}
}
