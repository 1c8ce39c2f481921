/*
 * Builds a search view from the inherited panel layout: a parameters control fills the top panel,
 * a results control fills the upper middle panel, and a processing control fills a bottom panel
 * fixed at 55 pixels high.
 */
using System.Windows.Forms;

namespace InterestNet
{
    public class SearchParent : ControlTemplate
    {
        private System.ComponentModel.IContainer components;

        public SearchParametersCtrl searchParameters;
        public SearchResultsCtrl searchResults;
        public SearchProcessingCtrl searchProcessing;

        public SearchParent()
        {
            InitializeComponent();

            // Collapses and hides the lower middle panel and the splitter below it, leaving three
            // visible areas.
            pnlMidBottom.Height = 0;
            pnlMidBottom.Visible = false;
            spltrBottom.Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchParent));
            this.searchParameters = new SearchParametersCtrl();
            this.searchResults = new SearchResultsCtrl();
            this.searchProcessing = new SearchProcessingCtrl();
            this.pnlBottom.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.pnlMidTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMidBottom
            // 
            this.pnlMidBottom.Location = new System.Drawing.Point(0, 309);
            this.pnlMidBottom.Size = new System.Drawing.Size(843, 100);
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.searchProcessing);
            this.pnlBottom.Location = new System.Drawing.Point(0, 415);
            this.pnlBottom.MaximumSize = new System.Drawing.Size(0, 55);
            this.pnlBottom.MinimumSize = new System.Drawing.Size(0, 55);
            this.pnlBottom.Size = new System.Drawing.Size(843, 55);
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.searchParameters);
            this.pnlTop.Size = new System.Drawing.Size(843, 235);
            // 
            // spltrTop
            // 
            this.spltrTop.Location = new System.Drawing.Point(0, 235);
            this.spltrTop.Size = new System.Drawing.Size(843, 6);
            // 
            // spltrBottom
            // 
            this.spltrBottom.Location = new System.Drawing.Point(0, 409);
            this.spltrBottom.Size = new System.Drawing.Size(843, 6);
            // 
            // spltrMiddle
            // 
            this.spltrMiddle.Location = new System.Drawing.Point(0, 303);
            this.spltrMiddle.Size = new System.Drawing.Size(843, 6);
            // 
            // pnlMidTop
            // 
            this.pnlMidTop.Controls.Add(this.searchResults);
            this.pnlMidTop.Size = new System.Drawing.Size(843, 303);
            // 
            // searchParameters
            // 
            this.searchParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchParameters.JurSelect = null;
            this.searchParameters.Location = new System.Drawing.Point(0, 0);
            this.searchParameters.Name = "searchParameters";
            this.searchParameters.Size = new System.Drawing.Size(843, 235);
            this.searchParameters.TabIndex = 0;
            this.searchParameters.TranCodeSelect = null;
            // 
            // searchResults
            // 
            this.searchResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchResults.Location = new System.Drawing.Point(0, 0);
            this.searchResults.Name = "searchResults";
            this.searchResults.Size = new System.Drawing.Size(843, 303);
            this.searchResults.TabIndex = 0;
            // 
            // searchProcessing
            // 
            this.searchProcessing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchProcessing.Location = new System.Drawing.Point(0, 0);
            this.searchProcessing.Name = "searchProcessing";
            this.searchProcessing.Size = new System.Drawing.Size(843, 55);
            this.searchProcessing.TabIndex = 0;
            // 
            // SearchParent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SearchParent";
            this.Size = new System.Drawing.Size(843, 711);
            this.pnlBottom.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlMidTop.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
