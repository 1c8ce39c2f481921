/*
 * Shows two read-only spread grids, one for existing penalty transactions and one for computed
 * ones, and hands the loading, reports and forms to a Results.PenaltyResultsControl helper built
 * around this control. A host first sets IC, ModNo and PenNo, and optionally FormYear, TaxYearEnd
 * and RMNo, then calls LoadControl, which checks those values, copies them into a new helper and
 * asks it to load. The Report and Form buttons pass the hidden output panel (View, Printer or PDF)
 * to the helper. The close button raises the Close event so the host can remove the control.
 */
#region using System..........
using System;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using FarPoint.Win;


using IxdaRix;
using DMICustomMessageBox;



using dmiZip;
using Microsoft.Win32;
using TypedDataSets;
using FCDU;
#endregion

namespace InterestNet
{
    public partial class PenaltyResultsCtrl : UserControl
    {
        /// <summary>
        /// The close button invokes this event directly, so a host must attach a handler before the
        /// user can click it.
        /// </summary>
        public delegate void CloseDlgt();
        public event CloseDlgt Close;

        #region Privatevariables

        /// <summary>
        /// A new helper is created at the start of every LoadControl call, even when validation
        /// then stops the load, and it is disposed along with this control.
        /// </summary>
        private Results.PenaltyResultsControl _prc;
        private IntNetCtrls _IC;
        /// <summary>
        /// Zero means not set; LoadControl refuses to load while ModNo or PenNo is zero, but
        /// FormYear, TaxYearEnd and RMNo are passed on unchecked.
        /// </summary>
        private int _modNo = 0;
        private int _penNo = 0;
        private int _formYear = 0;
        private DateTime _taxYearEnd = DateTime.MinValue;
        private int _rmNo = 0;

        #endregion

        #region PublicProperties
        public IntNetCtrls IC
        {
            get { return _IC; }
            set { _IC = value; }
        }
        public int ModNo
        {
            get { return _modNo; }
            set { _modNo = value; }
        }
        public int PenNo
        {
            get { return _penNo; }
            set { _penNo = value; }
        }
        public int RMNo
        {
            get { return _rmNo; }
            set { _rmNo = value; }
        }
        /// <summary>
        /// Lets the host hide the Form button when a penalty has no form to run.
        /// </summary>
        public bool FormVisible
        {
            get { return btnForm.Visible; }
            set { btnForm.Visible = value; }
        }
        public int FormYear
        {
            get { return _formYear; }
            set { _formYear = value; }
        }
        public DateTime TaxYearEnd
        {
            get { return _taxYearEnd; }
            set { _taxYearEnd = value; }
        }

        #endregion

        public PenaltyResultsCtrl()
        {
            InitializeComponent();

            ButtonIconsizer.SizeIcons(this); // Added for scalling purpose.

            ToolTip toolTip1 = new ToolTip();
            toolTip1.SetToolTip(this.btnTransCancel, "Close");

            // Remove the spread added effects
            lbExisting.InterfaceRenderer = null;
            // FarPoint's default renderers are replaced or removed so the grids draw as plain
            // lists on a white background.
            lbExisting.FocusRenderer = new DefaultFocusIndicatorRenderer();
            lbExisting.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new ColumnHeaderRenderer();
            lbExisting.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = VisualStyles.Off;
            lbExisting.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new CornerRenderer();
            lbExisting.HorizontalScrollBar.Renderer = null;
            lbExisting.VerticalScrollBar.Renderer = null;
            this.lbExisting_Sheet1.GrayAreaBackColor = System.Drawing.Color.White;

            // Turning these off stops bound data from resizing the five designer columns or giving
            // them headings; the labels above the grids act as headings.
            this.lbExisting_Sheet1.DataAutoSizeColumns = false;
            this.lbExisting_Sheet1.DataAutoHeadings = false;

            // Remove the spread added effects
            lbSuggested.InterfaceRenderer = null;
            lbSuggested.FocusRenderer = new DefaultFocusIndicatorRenderer();
            lbSuggested.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new ColumnHeaderRenderer();
            lbSuggested.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = VisualStyles.Off;
            lbSuggested.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new CornerRenderer();
            lbSuggested.HorizontalScrollBar.Renderer = null;
            lbSuggested.VerticalScrollBar.Renderer = null;
            this.lbSuggested_Sheet1.GrayAreaBackColor = System.Drawing.Color.White;

            this.lbSuggested_Sheet1.DataAutoSizeColumns = false;
            this.lbSuggested_Sheet1.DataAutoHeadings = false;

        }

        /// <summary>
        /// Each failed check shows a stop message and returns, leaving the grids as they were. The
        /// numbers and date are copied into the helper before it loads, so changing these
        /// properties later has no effect until LoadControl runs again.
        /// </summary>
        public void LoadControl()
        {
            _prc = new Results.PenaltyResultsControl(this);

            // Validate input
            if (_IC.MainFrm == null)
            {
                DMIMessageBox.Show(this, "Main instance data structure not loaded - set property IC.", "System Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            if (_modNo == 0)
            {
                DMIMessageBox.Show(this, "Module number proprty ModNo not set.", "Module Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            if (_penNo == 0)
            {
                DMIMessageBox.Show(this, "Penalty number proprty PenNo not set.", "Penalty Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            _prc.IC = _IC;
            _prc.ModNo = _modNo;
            _prc.PenNo = _penNo;
            _prc.FormYear = _formYear;
            _prc.TaxYearEnd = _taxYearEnd;
            _prc.RMNo = _rmNo;

            _prc.LoadPenaltyResultsControl();
            // Focus goes to Report, so pressing Enter after a load runs the report.
            this.btnReport.Focus();
        }

        /// <summary>
        /// These properties give the host or helper direct access to the grids so it can fill their
        /// rows.
        /// </summary>
        public FpSpread SuggestedList
        {
            get { return lbSuggested; }
            set { lbSuggested = value; }
        }

        public FpSpread CurrentList
        {
            get { return lbExisting; }
            set { lbExisting = value; }
        }

        private void btnTransCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnReport_Click(object sender, EventArgs e)
        {
            // The option panel is hidden in the designer with View checked, so View is the default
            // output unless the helper shows the panel.
            _prc.RunReports(this.pnlOpt);
        }

        private void btnForm_Click(object sender, EventArgs e)
        {
            _prc.RunForms(this.pnlOpt);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // The helper is disposed only when disposing is true and the designer container
                // exists.
                if (_prc != null)
                    _prc.Dispose();
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
