/*
 * A module-picker control built on MultModuleSelectionCtrl that hides the inherited jurisdiction,
 * view-all and select controls and offers three radio buttons for showing all, selected or
 * unselected modules. Each radio change stores the mode in _viewMods, reruns the inherited view
 * handler, clears the grid selection and reports readiness to subscribers. Grid selection changes
 * report readiness the same way. Readiness is the Enabled state of the hidden btnSelect.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Windows.Forms;


namespace InterestNet
{
    public partial class ExportModuleSelectCtrl : MultModuleSelectionCtrl
    {
        /// <summary>
        /// Receives the Enabled state of btnSelect, which stays hidden, each time the view or the
        /// selection changes.
        /// </summary>
        public delegate void CheckToEnableProcessDlgt(bool Ready);
		private ViewMods _viewMods;
        /// <summary>
        /// Backing store for checkToEnableProcess; null when there are no subscribers.
        /// </summary>
        private CheckToEnableProcessDlgt app = null;
		#region Constructors and Overrides

		public ExportModuleSelectCtrl()
			: base()
		{
			InitializeComponent();

			this.lblJurs.Visible = false;
			this.cmbJuris.Visible = false;
			this.chkViewAll.Visible = false;
			this.btnSelect.Visible = false;
			// Integer division, so a height of 101 becomes 50.
			this.panel2.Height = panel2.Height / 2;

			this.GridMods_Sheet1.Columns[2].Width = 180f;
		}

		#endregion Constructors and Overrides

		#region Properties

		public event CheckToEnableProcessDlgt checkToEnableProcess
        {
            add
            {
                CheckToEnableProcessDlgt HandlerList;
                CheckToEnableProcessDlgt curHandler;

                // Lock-free update: the new combined delegate is stored only if app still holds
                // the value that was read, otherwise it rereads and retries, so concurrent add and
                // remove calls do not overwrite each other.
                do
                {
                    HandlerList = (CheckToEnableProcessDlgt)app;
                    curHandler = (CheckToEnableProcessDlgt)System.Delegate.Combine(HandlerList, value);
                } while ((object)System.Threading.Interlocked.CompareExchange(ref app, curHandler, HandlerList) != (object)HandlerList);
            }
            remove
            {
                CheckToEnableProcessDlgt HandlerList;
                CheckToEnableProcessDlgt curHandler;

                do
                {
                    HandlerList = (CheckToEnableProcessDlgt)app;
                    curHandler = (CheckToEnableProcessDlgt)System.Delegate.Remove(HandlerList, value);
                } while ((object)System.Threading.Interlocked.CompareExchange(ref app, curHandler, HandlerList) != (object)HandlerList);
            }
        }

        public ViewMods ViewModules
        {
            get { return _viewMods; }
        }

        /// <summary>
        /// Column 2 starts at 180 from the constructor, but every radio change resets it to 140,
        /// overwriting any value set here.
        /// </summary>
        public float SetJurWidth
        {
            get
            {
                return this.GridMods_Sheet1.Columns[2].Width;
            }
            set
            {
                this.GridMods_Sheet1.Columns[2].Width = value;
            }
        }

		public List<Int32> ModulesSelected
		{
			get
			{
				// Returns the inherited list itself, so callers see later changes to it.
				return selectingMods;
			}
		}
        #endregion Properties

        private void rbViewAll_CheckedChanged(object sender, EventArgs e)
		{
            // CheckedChanged fires on both the button being checked and the one being unchecked;
            // only the newly checked one acts.
            if (rbViewAll.Checked)
            {
                this._viewMods = ViewMods.ViewAll;
                this.chkViewAll_Click(sender, e);
                this.GridMods_Sheet1.Columns[2].Width = 140f;
                this.GridMods_Sheet1.ClearSelection();
                // Copied to a local so an unsubscribe between the null test and the call cannot
                // leave a null delegate to invoke.
                CheckToEnableProcessDlgt handler = this.app;
                if (handler != null) handler(btnSelect.Enabled);
            }			
		}

		private void rbViewSelected_CheckedChanged(object sender, EventArgs e)
		{
            if (rbViewSelected.Checked)
            {
                this._viewMods = ViewMods.ViewSel;
                this.chkViewAll_Click(sender, e);
                this.GridMods_Sheet1.Columns[2].Width = 140f;
                this.GridMods_Sheet1.ClearSelection();
                CheckToEnableProcessDlgt handler = this.app;
                if (handler != null) handler(btnSelect.Enabled);
            }
		}

		private void rbViewUnselected_CheckedChanged(object sender, EventArgs e)
		{
            if (rbViewUnselected.Checked)
            {
                this._viewMods = ViewMods.ViewUnSel;
                this.chkViewAll_Click(sender, e);
                this.GridMods_Sheet1.Columns[2].Width = 140f;
                this.GridMods_Sheet1.ClearSelection();
                CheckToEnableProcessDlgt handler = this.app;
                if (handler != null) handler(btnSelect.Enabled);
            }
		}

		protected override void chkViewAll_Click(object sender, System.EventArgs e)
		{
			base.chkViewAll_Click(sender, e);

		}

		protected override void GridMods_SelectionChanged(object sender, FarPoint.Win.Spread.SelectionChangedEventArgs e)
		{
			base.GridMods_SelectionChanged(sender, e);
            CheckToEnableProcessDlgt handler = this.app;
            if (handler != null) handler(btnSelect.Enabled);
		}
	}
}
