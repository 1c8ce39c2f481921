/*
 * Small borderless-style dialog that shows two lines of status text centred over an owner form and
 * shows the wait cursor while it is open. The owner form must be set through Main before the form
 * loads, because Load and Main both place the dialog relative to it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SolWin
{
	public class ProcessingMessage : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Form _Frm;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label lbl1;
		private string sLbl1 = "";
		private System.Windows.Forms.Label lbl2;
		private string sLbl2 = "";
		public ProcessingMessage()
		{
			InitializeComponent();
		}

	
		private void ProcessingMessage_Load(object sender, System.EventArgs e)
		{
			// Horizontally centred, but the top is set so the dialog's bottom edge meets the
			// owner's middle: owner Top 100 and Height 400 with a dialog Height of 84 give 100 +
			// 200 - 84 = 216.
			this.Top = _Frm.Top + _Frm.Height /2 -this.Height ;
			this.Left = _Frm.Left + _Frm.Width /2 -this.Width /2 ;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;

			// Copies text set before load into the labels again.
			lbl1.Text = sLbl1;
			lbl2.Text = sLbl2;

		}

		private void ProcessingMessage_Shown(object sender, System.EventArgs e)
		{
			// Set when the dialog first appears; the FormClosed handler restores the default
			// cursor.
			Cursor.Current = Cursors.WaitCursor;		
		}

		private void ProcessingMessage_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			Cursor.Current = Cursors.Default;
		}

		public Form Main {
			set {
				_Frm = value;
				this.Top = _Frm.Top + _Frm.Height /2 -this.Height;
				this.Left = _Frm.Left + _Frm.Width /2 -this.Width /2;
			}
			get {
				return _Frm;
			}
		}

		/// <summary>
		/// Stores the text and writes it to the label at once, so the text can be changed while the
		/// dialog is showing.
		/// </summary>
		public string sLabel1 {
			set {
				sLbl1 = value;
				lbl1.Text = value;
			}
			get {
				return sLbl1;
			}
		}

		public string sLabel2 {
			set {
				sLbl2 = value;
				lbl2.Text = value;
			}
			get {
				return sLbl2;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lbl1 = new System.Windows.Forms.Label();
			this.lbl2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lbl1
			// 
			this.lbl1.BackColor = System.Drawing.Color.Transparent;
			this.lbl1.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbl1.ForeColor = System.Drawing.Color.White;
			this.lbl1.Location = new System.Drawing.Point(11, 20);
			this.lbl1.Name = "lbl1";
			this.lbl1.Size = new System.Drawing.Size(274, 22);
			this.lbl1.TabIndex = 0;
			this.lbl1.Text = "label1";
			this.lbl1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lbl2
			// 
			this.lbl2.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lbl2.BackColor = System.Drawing.Color.Transparent;
			this.lbl2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbl2.ForeColor = System.Drawing.Color.White;
			this.lbl2.Location = new System.Drawing.Point(11, 44);
			this.lbl2.Name = "lbl2";
			this.lbl2.Size = new System.Drawing.Size(274, 22);
			this.lbl2.TabIndex = 1;
			this.lbl2.Text = "label1";
			this.lbl2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ProcessingMessage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(100)), ((System.Byte)(138)), ((System.Byte)(185)));
			this.ClientSize = new System.Drawing.Size(294, 84);
			this.ControlBox = false;
			this.Controls.Add(this.lbl2);
			this.Controls.Add(this.lbl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProcessingMessage";
			this.Load += new System.EventHandler(this.ProcessingMessage_Load);
			this.Shown += new System.EventHandler(this.ProcessingMessage_Shown);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ProcessingMessage_FormClosed);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
