/*
 * Two buttons whose clicks are passed straight to the search and report events. The control keeps
 * no state of its own, and a click with no handler attached does nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace InterestNet
{
    /// <summary>
    /// Bottom panel of the search screen: starts the search and prints its results. The host does
    /// both through the search and report events.
    /// </summary>
    public class SearchProcessingCtrl : UserControl
    {
        public delegate void SearchDlgt();
        public delegate void ReportDlgt();
        public event SearchDlgt search;
        public event ReportDlgt report;

        public SearchProcessingCtrl()
        {
            InitializeComponent();
            // Font sizing runs after InitializeComponent, when the buttons it adjusts already
            // exist.
            ButtonIconsizer.SetFontSize(this);
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // The null check lets the control work on its own before a host subscribes.
            if (search != null)
                search();
        }

        private void btnReport_Click(object sender, EventArgs e)
        {
            if (report != null)
                report();
        }

        private System.ComponentModel.IContainer components = null;
        private Button btnSearch;
        private Button btnReport;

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
            this.btnSearch = new Button();
            this.btnReport = new Button();
            this.SuspendLayout();
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new Point(22, 16);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new Size(75, 23);
            this.btnSearch.TabIndex = 0;
            this.btnSearch.Text = "Search";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            // 
            // btnReport
            // 
            this.btnReport.Location = new Point(110, 16);
            this.btnReport.Name = "btnReport";
            this.btnReport.Size = new Size(75, 23);
            this.btnReport.TabIndex = 1;
            this.btnReport.Text = "Report";
            this.btnReport.UseVisualStyleBackColor = true;
            this.btnReport.Click += new EventHandler(this.btnReport_Click);
            // 
            // SearchProcessingCtrl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.btnReport);
            this.Controls.Add(this.btnSearch);
            this.Name = "SearchProcessingCtrl";
            this.Size = new Size(843, 55);
            this.ResumeLayout(false);
        }
    }
}
