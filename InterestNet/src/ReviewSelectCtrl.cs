/*
 * A header strip for picking a review from a drop-down and adding or deleting reviews, forwarding
 * each action to its host through events. The reviewer and QA boxes are read-only and only show
 * what the host assigns through their properties.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace InterestNet
{
	public partial class ReviewSelectCtrl : UserControl
	{
        public delegate void AddReviewDlgt();
        public event AddReviewDlgt AddReview;
        public delegate void DeleteReviewDlgt();
        public event DeleteReviewDlgt DeleteReview;
        public delegate void SelectReviewDlgt(int ReviewNo);
        public event SelectReviewDlgt selectReview;

        public ReviewSelectCtrl()
        {
        	InitializeComponent();

            ButtonIconsizer.SizeIcons(this);
            ToolTip toolTip = new ToolTip();
            toolTip.SetToolTip(btnAdd, "Add review");
            toolTip.SetToolTip(btnDelete, "Delete review");

            txtQAName.ReadOnly = true;
            txtReviewName.ReadOnly = true;
        }
        public string QAName
	{
	    get { return txtQAName.Text; }
	    set { txtQAName.Text = value; }
	}
        public string ReviewName
	{
	    get { return txtReviewName.Text; }
	    set { txtReviewName.Text = value; }
	}
        public ComboBox cmbReviewList
	{
	    get { return cmbReviews; }
	    set { cmbReviews = value; }
	}
	/// <summary>
	/// Set by the host while it fills the combo box, so that the resulting index changes do not
	/// raise selectReview.
	/// </summary>
	private bool _loading;
	public bool Loading
	{
	    get { return _loading; }
	    set { _loading = value; }
	}
        private void btnAdd_Click(object sender, EventArgs e)
        {
            this.AddReview();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            this.DeleteReview();
        }

        private void cmbReviews_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_loading) { return; }
            // SelectedValue is cast straight to int, so the combo box needs its value member bound
            // to an integer review number.
            this.selectReview((int)cmbReviews.SelectedValue);
        }
	}
}
