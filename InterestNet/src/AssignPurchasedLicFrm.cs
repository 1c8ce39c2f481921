/*
 * Shows each tax ID's license status in a grid and lets the user assign or extend a netting
 * license row by row, then commit or discard the result. The caller sets AnalTINLicStatus and IC,
 * then calls LoadData, which copies the status rows into a separate bound table, formats the grid
 * and counts the available licenses. A grid button click runs NettingLicControl, updates the
 * status row and the shared NetLicReg table on the singleton, then re-merges and reformats.
 * Process commits through ProcessingNettingLicense and closes; Cancel, or closing without a
 * successful Process, rejects changes on the status table and NetLicAvail.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using InterestNetSingleton;
using TypedDataSets;
using FarPoint.Win;
using FarPoint.Win.Spread;

namespace InterestNet
{
    public partial class AssignPurchasedLicFrm : Form
    {

        /// <summary>
        /// Column positions in the data-bound grid; FormateSpread and SetEnabled address cells by
        /// these, so they follow the column order of the bound status table.
        /// </summary>
        private const Int32 _cIDNo = 0;
        private const Int32 _cStat = 1;
        private const Int32 _cExpDT = 2;
        private const Int32 _cBtn = 3;
        private const Int32 _cLicEna = 4;

        private IntNetAppObj _ind;
        private IntNetCtrls _IC;
        /// <summary>
        /// The caller's table is edited directly by button clicks, while _boundTbl is a separate
        /// copy shown in the grid; grid row indexes are used to index _analTINLicStatus, so both
        /// must keep the same row order.
        /// </summary>
        private NetLicData.AnalTINLicStatusDataTable _analTINLicStatus;
        private NetLicData.AnalTINLicStatusDataTable _boundTbl;
        /// <summary>
        /// Set only after Process succeeds, and decides whether FormClosing discards pending
        /// changes.
        /// </summary>
        private bool _licAssigned = false;
        private Int32 _tinCount = 0;

        public AssignPurchasedLicFrm()
        {  
            // PreSetGrid must run after InitializeComponent, because it works on the grid objects
            // created there.
            InitializeComponent();
            ButtonIconsizer.SetFontSize(this);
            PreSetGrid(this.sprdTINS, this.sprdTINS_Sheet1);

            _ind = IntNetAppObj.Instance;
               
            // Process stays disabled until at least one grid button assignment succeeds.
            btnProcess.Enabled = false; 
              //out of the box false
        }

        public NetLicData.AnalTINLicStatusDataTable AnalTINLicStatus
          
        {
            get { return _analTINLicStatus; }
            set { _analTINLicStatus = value; }
        }

        public IntNetCtrls IC
        {
            get { return _IC; }
            set { _IC = value; }
        }

        public bool LicAssigned
        {
            get { return _licAssigned; }
        }

        public Int32 AssignableLicCount
        {
            get { return _tinCount; }
        }

        /// <summary>
        /// Returns silently when either input is missing or the status table is empty, leaving the
        /// grid empty and Process disabled.
        /// </summary>
        public void LoadData()
        {
            if (_analTINLicStatus == null)
                return;

            if (_IC == null)
                return;

            if (_analTINLicStatus.Count == 0)
                return;

            ddbRunTo.IntDateYYYYMMDD = _IC.MultiModuleProcessing.RunToDate;

            if (_boundTbl == null)
                _boundTbl = new NetLicData.AnalTINLicStatusDataTable();

            // Clearing before the merge makes a second LoadData call replace the rows rather than
            // add to them.
            _boundTbl.Clear();
            _boundTbl.Merge(_analTINLicStatus);

            sprdTINS.DataSource = _boundTbl;

            FormateSpread();

            SetEnabled(); //button etc
        }

        /// <summary>
        /// Column widths and row heights are taken from the sizer labels, so the grid follows the
        /// form's font-based autoscaling.
        /// </summary>
        private void FormateSpread()  //aka FormatSpread
        {
            sprdTINS_Sheet1.Columns[_cIDNo].Label = "Tax ID";
            sprdTINS_Sheet1.Columns[_cStat].Label = "Valid";
            sprdTINS_Sheet1.Columns[_cExpDT].Label = "Exp Date";
            sprdTINS_Sheet1.Columns[_cBtn].Label = "License";

            sprdTINS_Sheet1.Columns[_cIDNo].HorizontalAlignment = CellHorizontalAlignment.Center;
            sprdTINS_Sheet1.Columns[_cStat].HorizontalAlignment = CellHorizontalAlignment.Center;
            sprdTINS_Sheet1.Columns[_cExpDT].HorizontalAlignment = CellHorizontalAlignment.Center;

            sprdTINS_Sheet1.Columns[_cIDNo].Locked = true;
            sprdTINS_Sheet1.Columns[_cStat].Locked = true;
            sprdTINS_Sheet1.Columns[_cExpDT].Locked = true;

            sprdTINS_Sheet1.Columns[_cIDNo].Width = col90h20sizer.Width;
            sprdTINS_Sheet1.Columns[_cStat].Width = col60sizer.Width;
            sprdTINS_Sheet1.Columns[_cExpDT].Width = col100sizer.Width;
            sprdTINS_Sheet1.Columns[_cBtn].Width = col90h20sizer.Width;

            // This column only carries the LicEnabled flag that SetEnabled writes, so it is
            // hidden.
            sprdTINS_Sheet1.Columns[_cLicEna].Visible = false; //_cLicEna = 4;

            FarPoint.Win.Spread.CellType.CheckBoxCellType chkcbct = new FarPoint.Win.Spread.CellType.CheckBoxCellType();
            sprdTINS_Sheet1.Columns[_cStat].CellType = chkcbct;

            FarPoint.Win.Spread.CellType.DateTimeCellType dtct = new FarPoint.Win.Spread.CellType.DateTimeCellType();
            dtct.DateTimeFormat = FarPoint.Win.Spread.CellType.DateTimeFormat.UserDefined;
            dtct.UserDefinedFormat = "MM/dd/yyyy";
            sprdTINS_Sheet1.Columns[_cExpDT].CellType = dtct;

            sprdTINS_Sheet1.ColumnHeader.Rows[0].Height = col90h20sizer.Height;

            FarPoint.Win.Spread.CellType.ButtonCellType bc;
            // Button cell types are set per cell, so this loop has to run again after every data
            // change; row 2's button shows buttonText from status row 2.
            foreach (FarPoint.Win.Spread.Row r in sprdTINS_Sheet1.Rows)
            {
                r.VerticalAlignment = CellVerticalAlignment.Center;
                bc = new FarPoint.Win.Spread.CellType.ButtonCellType();
                bc.Text = _analTINLicStatus[r.Index].buttonText;
                sprdTINS_Sheet1.Cells[r.Index, _cBtn].CellType = bc;
                r.Height = col90h20sizer.Height;
            }

        }

        /// <summary>
        /// The count is the sum of NumIDs over NetLicAvail, for example rows with 3 and 2 give 5;
        /// every status row gets the same flag, so with a count of 0 all button cells are locked.
        /// </summary>
        private void SetEnabled()
        {
            _tinCount = _ind.NettingLicData.NetLicAvail.Sum(g => g.NumIDs);
            txtAvailable.Text = _tinCount.ToString();

            foreach (NetLicData.AnalTINLicStatusRow r in _analTINLicStatus)
            {
                r.LicEnabled = _tinCount > 0 ? 1 : 0;
            }

            foreach (FarPoint.Win.Spread.Row r in sprdTINS_Sheet1.Rows)
            {
                sprdTINS_Sheet1.Cells[r.Index, _cBtn].Locked = (_analTINLicStatus[r.Index].LicEnabled == 0);
            }
        }

        /// <summary>
        /// Turns off the themed renderers and automatic column sizes, cell types and headings so
        /// that FormateSpread alone decides how the bound columns look.
        /// </summary>
        private void PreSetGrid(FarPoint.Win.Spread.FpSpread sprd, FarPoint.Win.Spread.SheetView sprdView)
        {
            sprd.InterfaceRenderer = null;

            sprd.FocusRenderer = new DefaultFocusIndicatorRenderer();

            sprd.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new FarPoint.Win.Spread.CellType.ColumnHeaderRenderer();
            sprd.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = VisualStyles.Off;
            sprd.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new FarPoint.Win.Spread.CellType.CornerRenderer();

            sprd.HorizontalScrollBar.Renderer = null;
            sprd.VerticalScrollBar.Renderer = null;

            sprdView.GrayAreaBackColor = System.Drawing.Color.White;
            sprdView.DataAutoSizeColumns = false;
            sprdView.DataAutoCellTypes = false;
            sprdView.DataAutoHeadings = false;
            
           

        }

       private void AssignPurchasedLicFrm_Load(object sender, EventArgs e)
        {
            // Placed at an offset from the owner form, so the form must be shown with an Owner
            // set.
            Location = new System.Drawing.Point(this.Owner.Location.X + 270,this.Owner.Location.Y+170);
        }

        private void sprdTINS_ButtonClicked(object sender, FarPoint.Win.Spread.EditorNotifyEventArgs e)
        {
            FarPoint.Win.Spread.CellType.ButtonCellType bct
                = (FarPoint.Win.Spread.CellType.ButtonCellType)sprdTINS_Sheet1.Cells[e.Row, _cBtn].CellType;

            // A null expiration date is passed as DateTime.MinValue, and the button text tells the
            // control whether this is a new assignment or an extension.
            DateTime am =  !_analTINLicStatus[e.Row].IsExpDTNull() ?
                           _analTINLicStatus[e.Row].ExpDT : DateTime.MinValue;

            using (NettingLicControl nlc = new NettingLicControl(_IC))
            {
                if (nlc.AssignExtendNettingLicense(bct.Text,am))
                {
                    // After a success the row shows the new date, status 1 and the text "Extend",
                    // so the next click on that row extends it.
                    _analTINLicStatus[e.Row].ExpDT = nlc.NewExpDT;
                    _analTINLicStatus[e.Row].Status = 1;
                    _analTINLicStatus[e.Row].buttonText = "Extend";
                    btnProcess.Enabled = true;
                    NetLicData.NetLicRegRow vReg;

                    // Updates the registration row for this TIN if one exists, otherwise adds one,
                    // and marks either row with RegSource 1.
                    if (_ind.NettingLicData.NetLicReg.FindBycTIN(_analTINLicStatus[e.Row].IDNo) != null)
                    {
                        vReg = _ind.NettingLicData.NetLicReg.FindBycTIN(_analTINLicStatus[e.Row].IDNo);
                        vReg.ExpDT = DataUtil.DateTimeToIntDate(nlc.NewExpDT);
                        vReg.RegSource = 1;
                    }
                    else
                    {
                        vReg = _ind.NettingLicData.NetLicReg.NewNetLicRegRow();
                        vReg.cTIN = _analTINLicStatus[e.Row].IDNo;
                        vReg.ExpDT = DataUtil.DateTimeToIntDate(nlc.NewExpDT);
                        vReg.RegSource = 1;
                        _ind.NettingLicData.NetLicReg.AddNetLicRegRow(vReg);
                    }

                    // The changed rows are merged back into the bound copy and the grid is
                    // reformatted, because button cell types and locks do not update on their own.
                    _boundTbl.Merge(_analTINLicStatus);
                    FormateSpread();
                    SetEnabled();
                }
                else
                {
                    // No message appears when the user cancelled the extension; it is shown only
                    // when no license could be assigned.
                    if (!nlc.CancelExtend)
                    {
                        QUAMERACustomMessageBox.QUAMERAMessageBox.Show(this, "There is no netting license available that could be assigned to the selected TIN in order to increase the expiration \n date for the TIN.  No updates have been made.  Call Support if you think you have received this message in error.", "EXTENSION FAILED", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
             }

        }

        private void btnProcess_Click(object sender, EventArgs e)
        {
            //code to do the assignments

            using (NettingLicControl nlc = new NettingLicControl(_IC))
            {
                // _licAssigned becomes true only on success; otherwise the form stays open with
                // the edits still pending.
                if (nlc.ProcessingNettingLicense())
                {
                    _licAssigned = true;
                }
            }

             if (_licAssigned)
                Close();
        }

        private void btnPurchase_Click(object sender, EventArgs e)
        {
            // This form is hidden while the purchase dialog runs modally over the main form.
            using (PurchaseTaxIDLicFrm frm = new PurchaseTaxIDLicFrm(_IC))
            {
                frm.LoadPurchaseTaxIDLicFrm();
                this.Hide();
                frm.ShowDialog(_IC.MainFrm);
                this.Show();

                // After a purchase, the grid and available count are refreshed so that newly
                // bought licenses unlock the row buttons.
                if (frm.Purchase == true)
                {
                    FormateSpread();
                    SetEnabled();
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // RejectChanges runs only when changes exist, which returns both tables to their last
            // accepted state.
            if (_analTINLicStatus.GetChanges() != null)
                _analTINLicStatus.RejectChanges();

            if (_ind.NettingLicData.NetLicAvail.GetChanges() != null)
                _ind.NettingLicData.NetLicAvail.RejectChanges();

            Close();
        }

        /// <summary>
        /// Closing by any route without a successful Process discards changes to the status table
        /// and NetLicAvail.
        /// </summary>
        private void AssignPurchasedLicFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!_licAssigned)
            {
                if (_analTINLicStatus.GetChanges() != null)
                    _analTINLicStatus.RejectChanges();

                if (_ind.NettingLicData.NetLicAvail.GetChanges() != null)
                    _ind.NettingLicData.NetLicAvail.RejectChanges();
            }
        }
    }
}
