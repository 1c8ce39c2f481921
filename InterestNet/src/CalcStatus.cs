/*
 * Shows a small fixed-size status window with a message label and a progress bar, centred over a
 * rectangle the caller supplies. The caller constructs it with that rectangle, can supply a
 * jurisdiction decode table, and calls launchPrepScreen to set the message and decide whether the
 * bar is used. It then feeds ReportProgressEventHandler repeatedly. That method turns a cumulative
 * count into bar increments and pumps window messages so the form repaints during long work.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace InterestNet
{
    /// <summary>
    /// Summary description for CalcStatus.
    /// </summary>
    public class CalcStatus : System.Windows.Forms.Form
    {
        /// <summary>
        /// Top, left, height and width of the area to centre over; read only once the form loads.
        /// </summary>
        private int cTop;
        private int cLeft;
        private int cHeight;
        private int cWidth;
        private System.Data.DataTable custJurDecode = null;
        /// <summary>
        /// Lookup built from custJurDecode by the CustJurDecode setter, mapping each PIJurAbbr
        /// string to its FIN48JurAbbr value.
        /// </summary>
        private System.Collections.Hashtable jumpit = null;
        /// <summary>
        /// Set by launchPrepScreen; when false, ReportProgressEventHandler still updates the label
        /// but never moves the bar.
        /// </summary>
        private bool _showProgressBar;
        /// <summary>
        /// Last cumulative n5 value received, so each report can be turned into a delta.
        /// </summary>
        private int incAmt = 0;
        private System.Windows.Forms.Label lblComp;

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ProgressBar progressBar1;

        public CalcStatus(int T, int L, int H, int W)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            cTop = T;
            cLeft = L;
            cHeight = H;
            cWidth = W;

            // Overrides the designer's speed of 5; the speed only affects a bar in marquee style.
            progressBar1.MarqueeAnimationSpeed = 1000;
            progressBar1.Maximum = 100;
            progressBar1.Minimum = 1;
            progressBar1.Step = 10;
        }

        private void CalcStatus_Load(object sender, System.EventArgs e)
        {
            // Centres vertically over the supplied area; with cTop 100, cHeight 400 and a form
            // height of 100, Top becomes 100 + 200 - 50 = 250.
            this.Top = cTop + (cHeight / 2) - (this.Height / 2);
            this.Left = cLeft + (cWidth / 2) - (this.Width / 2);
        }

        public System.Data.DataTable CustJurDecode
        {
            set
            {
                // A null value is ignored, so the earlier table and lookup stay in place.
                if (value != null)
                {
                    custJurDecode = value;
                    jumpit = new System.Collections.Hashtable(custJurDecode.Rows.Count);

                    foreach (System.Data.DataRow xrow in custJurDecode.Rows)
                    {
                        // Indexer assignment, so a repeated PIJurAbbr keeps the value of its last
                        // row.
                        jumpit[xrow["PIJurAbbr"].ToString()] = xrow["FIN48JurAbbr"];
                    }
                }
            }
        }

        public void launchPrepScreen(string MessageLine, bool ShowProgressBar)
        {
            lblComp.Text = MessageLine;
            progressBar1.Update();
            progressBar1.Visible = ShowProgressBar;
            _showProgressBar = ShowProgressBar;
            lblComp.Update();
        }

        /// <summary>
        /// n5 is a running total, so each call adds only the difference since the previous call,
        /// capped at a total of 150.
        /// </summary>
        public void ReportProgressEventHandler(
            string s1,
            int n1,
            int n2,
            int n3,
            int n4,
            int n5,
            int n6,
            string s2)
        {
            // Returns before incAmt changes, so reports made while hidden are folded into the next
            // visible delta.
            if (!this.Visible)
                return;

            // s2 can serve as a message line toggle if the text length is zero or not
            //
            if (custJurDecode != null)
            {
                if (s1.Substring(0, 1) == "X" || s1.Substring(0, 1) == "Y" || s1.Substring(0, 1) == "Z")
                {
                    s1 = jumpit[s1].ToString();
                }
            }
            
            if (n5 > 150)
            {
                n5 = 150;
            }
            // Previous total 40 and new total 55 give an increment of 15; a smaller total gives a
            // negative step.
            int inc = n5 - incAmt;
            incAmt = n5;

            if (s2.Length > 0)
            {
                lblComp.Text = s2;
            }

            lblComp.Update();
            if (_showProgressBar)
            {
                progressBar1.Increment(inc);
            }

            // Processes pending window messages so the label and bar repaint, and label clicks are
            // handled, while the caller keeps the UI thread busy.
            Application.DoEvents();
        }

		/// <summary>
		/// The designer turns off the control box and minimize button, so clicking the message
		/// label is how this window gets minimized.
		/// </summary>
		private void lblComp_Click(object sender, System.EventArgs e)
		{
            WindowState = FormWindowState.Minimized;
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalcStatus));
			this.lblComp = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// lblComp
			// 
            this.lblComp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, 
                System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblComp.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.lblComp.Location = new System.Drawing.Point(6, 9);
			this.lblComp.Name = "lblComp";
			this.lblComp.Size = new System.Drawing.Size(286, 64);
			this.lblComp.TabIndex = 0;
			this.lblComp.Text = "Computations Running....Please Wait";
			this.lblComp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblComp.Click += new System.EventHandler(this.lblComp_Click);
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(6, 75);
			this.progressBar1.MarqueeAnimationSpeed = 5;
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(282, 10);
			this.progressBar1.TabIndex = 6;
			// 
			// CalcStatus
			// 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(100)), ((System.Byte)(138)), ((System.Byte)(185)));
            this.CausesValidation = false;
			this.ClientSize = new System.Drawing.Size(294, 94);
            this.ControlBox = false;
            this.Controls.Add(this.lblComp);
			this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(300, 100);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 100);
            this.Name = "CalcStatus";
            this.Load += new System.EventHandler(this.CalcStatus_Load);
            this.ResumeLayout(false);

		}

        #endregion
    }
}
