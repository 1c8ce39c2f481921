/*
 * Lists the Failure to File and Failure to Pay penalty calculations (penalty codes 100001, 100002
 * and 100003) of the selected module in a grid, and hands the selected row to an FTFPProcessing
 * instance for editing. LoadControl creates that processor on first use and calls
 * LoadModulePenalties. LoadModulePenalties copies the module's penalty summaries and the saved
 * dsPenFTFP data into the processor, then builds one _active row per saved calculation, or three
 * default rows when there are none. The grid and button handlers keep the processor's ModNo, PenNo
 * and CalcNo pointing at the chosen row, calling UpdatePenalty before each switch. Three events
 * tell the host when a module change is cancelled, when a report is asked for, and when saved
 * calculations were loaded.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using DMICustomMessageBox;
using System.ComponentModel;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Derives from AccRSelectPenaltyCtrl and overrides its load, grid and button handlers for the
    /// three FTF/FTP penalty codes. Each _active row is keyed by ModNo, PenNo and CalcNo, and only
    /// code 100003 can have more than one calculation.
    /// </summary>
    public class FTFPSelectPenaltyCtrl : AccRSelectPenaltyCtrl
    {
        /// <summary>
        /// Raised when the user picks Cancel at the unsaved-changes prompt, after _modNo has been
        /// set back to the previous module, whose number is passed.
        /// </summary>
        public delegate void CancelNewModuleFTFPDlgt(int oldModNo);
        public event CancelNewModuleFTFPDlgt cancelNewModuleFTFP; 

        /// <summary>
        /// Raised from the button in grid column 6, and only for a row whose Active flag is set. It
        /// passes that row's key and the options panel pnlOpt.
        /// </summary>
        public delegate void ReportFTFPDlgt(int ModNo, int PenNo, int CalcNo, System.Windows.Forms.Panel reportOption);
        public event ReportFTFPDlgt reportFTFP; 

        /// <summary>
        /// Raised with true at the end of LoadModulePenalties when at least one loaded calculation
        /// has On equal to 1.
        /// </summary>
        public delegate void ProcessOnLoadFTFPDlgt(bool AutoCalc);
        public event ProcessOnLoadFTFPDlgt processOnLoadFTFP; 

        /// <summary>
        /// Holds the penalty data and the editor state for one ModNo/PenNo/CalcNo at a time. It is
        /// created in LoadControl and released in Dispose.
        /// </summary>
        public FTFPProcessing _ftfpp;
        /// <summary>
        /// Hides the base field. It is true only while cancelNewModuleFTFP runs, so any reload that
        /// a handler triggers during that call returns at once.
        /// </summary>
        new private bool _loadPenCanceled = false;
        /// <summary>
        /// DataTable filter on DecPenalty built by SetPenaltyList and read by LoadPenList.
        /// </summary>
        private object SelectPenaltyToAdd;


        private System.ComponentModel.IContainer components = null; 

        public FTFPSelectPenaltyCtrl()
        {			
            InitializeComponent();
        }

        /// <summary>
        /// Returns false, with a message, when _IC is null, and returns false silently when no
        /// module is set. Passing true to LoadModulePenalties when the module is unchanged skips
        /// the unsaved-changes check.
        /// </summary>
        public override bool LoadControl()
        {
            if (_IC == null)
            {
                DMIMessageBox.Show(this, "IC object null", "System Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (_modNo == 0)
                return false;

            if (_ftfpp == null)
                _ftfpp = new FTFPProcessing(_IC, _IC.FTFPPenaltyDetail, _IC.FTFPSelectPenalty);

            if (_modNo != _lastMod)
                _ftfpp.ResetRunTo();  //Load Module then set Start = 1

            LoadModulePenalties(_modNo == _lastMod ? true : false);

            return true;
        }

        /// <summary>
        /// Only a code 100003 row can be deleted, and only while another 100003 row remains, so at
        /// least one stays. Column 1 of the grid holds PenNo.
        /// </summary>
        protected override void btnDeleteLine_Click(object sender, EventArgs e)
        {
            if (sprdPenSel_Sheet1.Cells[sprdPenSel_Sheet1.ActiveRowIndex, 1].Value.ToString() == "100003")
            {
                if (_active.Count(g => g.PenNo == 100003) > 1)
                    base.btnDeleteLine_Click(sender, e);
                else
                    DMIMessageBox.Show(this, "At least one Failure to Pay Assessment (a)(3) penalty is required.\nTherefore, it may not be deleted.", "Invalid Delete", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
                DMIMessageBox.Show(this, "Only Failure to Pay Assessment (a)(3) penalties can be deleted.", "Cannot Delete", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Rebuilds the grid for _modNo. With ReloadPenalty false it first settles unsaved edits of
        /// the previous module before any data is replaced.
        /// </summary>
        protected override void LoadModulePenalties(bool ReloadPenalty)
        {
            if (_ftfpp == null)
                return;
            if (_loadPenCanceled)
                return;

            SavedCalcs = false;

            if (_IC.DMIPenFTFP == null)
                _IC.DMIPenFTFP = new dsPenFTFP();

            if (!ReloadPenalty)  //Check for changes for module change and exit as needed
            {
                // The prompt appears only when both Save and Cancel are enabled, the module really
                // changed, and the previous module still exists. Yes saves, No calls the cancel
                // handler with "OnExit", and Cancel restores _modNo, raises cancelNewModuleFTFP
                // and returns without loading anything.
                if (btnSave.Enabled && btnCancel.Enabled && _modNo != _lastMod && _IC.DMIModule.Module.FindByModNo(_lastMod) != null)  
                {
                    DialogResult Penchange = DMIMessageBox.Show(_IC.MainFrm, "Save changes in FTP FTF Penalty data?", "Unsaved Changes", 
                                                                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (Penchange == DialogResult.Yes)
                        btnSave_Click(null, null);
                    else if (Penchange == DialogResult.No)
                        btnCancel_Click("OnExit", null);
                    else
                    {
                        _loadPenCanceled = true;
                        _modNo = _lastMod;
                        cancelNewModuleFTFP(_modNo);
                        _loadPenCanceled = false;
                        return;
                    }
                }
                else if (btnSave.Enabled && !btnCancel.Enabled
                    && _modNo != _lastMod && _IC.DMIModule.Module.FindByModNo(_lastMod) != null)
                    btnCancel_Click("OnExit", null);
            }

            _IC.FTFPPenaltyDetail.InitFieldControls();

            // Merging into a new table works on a copy, so the summary table in _IC is left as it
            // is.
            _penalties = new dsModule.PenaltySummaryDataTable();
            _penalties.Merge(_IC.DMIModule.PenaltySummary);

            _ftfpp.Penalties.Clear();
            _ftfpp.Penalties.Merge(_penalties);

            // The AcceptChanges after the merge marks the loaded FTFP rows as unchanged, so their
            // row states show only edits made afterwards.
            _ftfpp.PenaltyFTFP.Clear();
            _ftfpp.PenaltyFTFP.AcceptChanges();
            _ftfpp.PenaltyFTFP.Merge(_IC.DMIPenFTFP);
            _ftfpp.PenaltyFTFP.AcceptChanges();
            _ftfpp.ModNo = _modNo;
            // The due date is reset to zero so that CalCDueDateAndExtendedDueDate works it out
            // again for the new module.
            _ftfpp.DueDate = 0;
            _ftfpp.CalCDueDateAndExtendedDueDate();


            if (_active == null)
                _active = new PenaltySystemData.PenaltyActiveDataTable();
            _active.Clear();            

            _ftfpp.TCList = _IC.DMIModule.Module.FindByModNo(_modNo).TCList;

            // Each code gets one grid row per PenFTFPCalc row, so a code with no saved calculation
            // gets no row. Only 100003 descriptions carry the calc number, for example calcs 1 and
            // 2 give "… - #1" and "… - #2". A row is active and reported when the saved On value
            // is 1.
            foreach (DataRow d in _penalties.Select("ModNo=" + _modNo + " and PenNo in (100001,100002,100003)"))
            {
                dsModule.PenaltySummaryRow pen = (dsModule.PenaltySummaryRow)d;

                foreach (DataRow d2 in _ftfpp.PenaltyFTFP.PenFTFPCalc.Select("ModNo = " + pen.ModNo + " and PenNo = " + pen.PenNo))
                {
                    dsPenFTFP.PenFTFPCalcRow CalcDetail = (dsPenFTFP.PenFTFPCalcRow)d2;

                    PenaltySystemData.PenaltyActiveRow np = _active.NewPenaltyActiveRow();
                    np.ModNo = _modNo;
                    np.PenNo = pen.PenNo;
                    np.CalcNo = CalcDetail.CalcNo;
                    np.Active = (CalcDetail.On == 1);
                    np.PenDesc = _ind.StaticINData.DecPenalty.FindByPenCD(pen.PenNo).sDesc + (pen.PenNo == 100003 ? (" - #" + CalcDetail.CalcNo.ToString()) : "");
                    np.Result = 0;
                    np.Report = CalcDetail.On == 1;
                    _active.AddPenaltyActiveRow(np);
                    if (np.Active)
                        SavedCalcs = true;
                }
            }
            // Committing here makes the loaded rows count as unchanged, while the default rows
            // added below stay in the Added state.
            _active.AcceptChanges();

            bool LoadDefaultPenalties = false;
            // With no saved calculations, the three codes are added as inactive calc 1 rows, and
            // LoadDefaultPenalties makes the processor add its code 2 and 3 data later.
            if (_active.Count == 0)
            {
                _active.AddPenaltyActiveRow(_modNo, 100001, 1, false, _ind.StaticINData.DecPenalty.FindByPenCD(100001).sDesc, 0, false);
                _active.AddPenaltyActiveRow(_modNo, 100002, 1, false, _ind.StaticINData.DecPenalty.FindByPenCD(100002).sDesc, 0, false);
                _active.AddPenaltyActiveRow(_modNo, 100003, 1, false, _ind.StaticINData.DecPenalty.FindByPenCD(100003).sDesc + " - #1", 0, false);

                LoadDefaultPenalties = true;
            }

            sprdPenSel.DataSource = _active;
            FormatSpread();

            // Both buttons start disabled after a load and are turned on by edits in the handlers
            // below.
            CancelEnabled = false;
            SaveEnabled = false;

            // ActiveRow moves forward to the first row whose Report flag is set, is capped at the
            // last row, and falls back to 0 if that row is not reported. For example, with three
            // rows whose flags are false, false, false the loop reaches 3, the cap gives 2, and
            // the fallback gives 0.
            if (_active.Count() > 0)
            {
                while (ActiveRow < _active.Count() && !_active[ActiveRow].Report)
                    ActiveRow += 1;

                if (ActiveRow > _active.Count - 1)
                    ActiveRow = _active.Count - 1;

                if (!_active[ActiveRow].Report)
                    ActiveRow = 0;

                // The sender "LoadModPen" makes EnterCell skip UpdatePenalty, so the freshly
                // merged data is not first written over by the processor's earlier state.
                sprdPenSel_EnterCell("LoadModPen", new EnterCellEventArgs(new SpreadView(sprdPenSel), ActiveRow, 3));
                base.sprdPenSel.SetViewportTopRow(0, ActiveRow - 1);
                if (LoadDefaultPenalties)
                    _ftfpp.AddPen2and3();
            }
            else
            {
                _ftfpp.ModNo = _modNo;
                _ftfpp.PenNo = 0;
                _ftfpp.LoadEditPenalty();
            }
            if(SavedCalcs)
                processOnLoadFTFP(true);
        }

        /// <summary>
        /// Runs only when the calc row exists. It deletes that row and every row with the same
        /// ModNo, PenNo and CalcNo in the Exist, Assess, Pay, Notice, Install and Bankrupt tables.
        /// Select returns arrays, so deleting inside each loop does not disturb the loop.
        /// </summary>
        protected override void PergePenData(int ModNo, int PenNo, int CalCNo)
        {
            if (_ftfpp.PenaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(ModNo, PenNo, CalCNo) != null)
            {
                (_ftfpp.PenaltyFTFP.PenFTFPCalc.FindByModNoPenNoCalcNo(ModNo, PenNo, CalCNo)).Delete();

                DataRow[] drFTFPEX = _ftfpp.PenaltyFTFP.PenFTFPExist.Select("ModNo=" + ModNo + " and PenNo=" + PenNo + " and CalcNo=" + CalCNo);
                for (int i = 0; i < drFTFPEX.Length; i++)
                {
                    dsPenFTFP.PenFTFPExistRow r = (dsPenFTFP.PenFTFPExistRow)drFTFPEX[i];
                    r.Delete();
                }

                DataRow[] drFTFPAS = _ftfpp.PenaltyFTFP.PenFTFPAssess.Select("ModNo=" + ModNo + " and PenNo=" + PenNo + " and CalcNo=" + CalCNo);
                for (int i = 0; i < drFTFPAS.Length; i++)
                {
                    dsPenFTFP.PenFTFPAssessRow r = (dsPenFTFP.PenFTFPAssessRow)drFTFPAS[i];
                    r.Delete();
                }

                DataRow[] drFTPAY = _ftfpp.PenaltyFTFP.PenFTFPPay.Select("ModNo=" + ModNo + " and PenNo=" + PenNo + " and CalcNo=" + CalCNo);
                for (int i = 0; i < drFTPAY.Length; i++)
                {
                    dsPenFTFP.PenFTFPPayRow r = (dsPenFTFP.PenFTFPPayRow)drFTPAY[i];
                    r.Delete();
                }

                DataRow[] drFTFPNO = _ftfpp.PenaltyFTFP.PenFTFPNotice.Select("ModNo=" + ModNo + " and PenNo=" + PenNo + " and CalcNo=" + CalCNo);
                for (int i = 0; i < drFTFPNO.Length; i++)
                {
                    dsPenFTFP.PenFTFPNoticeRow r = (dsPenFTFP.PenFTFPNoticeRow)drFTFPNO[i];
                    r.Delete();
                }

                DataRow[] drFTFPIN = _ftfpp.PenaltyFTFP.PenFTFPInstall.Select("ModNo=" + ModNo + " and PenNo=" + PenNo + " and CalcNo=" + CalCNo);
                for (int i = 0; i < drFTFPIN.Length; i++)
                {
                    dsPenFTFP.PenFTFPInstallRow r = (dsPenFTFP.PenFTFPInstallRow)drFTFPIN[i];
                    r.Delete();
                }

                DataRow[] drFTFPBK = _ftfpp.PenaltyFTFP.PenFTFPBankrupt.Select("ModNo=" + ModNo + " and PenNo=" + PenNo + " and CalcNo=" + CalCNo);
                for (int i = 0; i < drFTFPBK.Length; i++)
                {
                    dsPenFTFP.PenFTFPBankruptRow r = (dsPenFTFP.PenFTFPBankruptRow)drFTFPBK[i];
                    r.Delete();
                }

            }
        }

        /// <summary>
        /// Sets the chosen code on the row and then picks a calc number. It starts from the count
        /// of rows with that code and steps down while another row already holds that number, never
        /// going below 1. For example, with 100003 rows #1 and #3 and a count of 3, #3 is taken, so
        /// 2 is used.
        /// </summary>
        protected override void sprdPenSel_ComboCloseUp(object sender, EditorNotifyEventArgs e)
        {
            FarPoint.Win.FpCombo cmb = (FarPoint.Win.FpCombo)e.EditingControl;
            string selitem = cmb.SelectedText;

            if (cmb.SelectedIndex != -1)
            {
                object penCode = cmb.ItemData[cmb.SelectedIndex];

                _active[e.Row].PenNo = Convert.ToInt32(penCode);
                //assign calc number for new pentaly
                int calc = (int)_active.Compute("count(CalcNo)", "PenNo=" + penCode.ToString());
                //step down past calc numbers already used by other rows
                PenaltySystemData.PenaltyActiveRow used = _active.FindByModNoPenNoCalcNo(_active[e.Row].ModNo, _active[e.Row].PenNo, calc);
                while (calc > 1 && used != null && used != _active[e.Row])
                    used = _active.FindByModNoPenNoCalcNo(_active[e.Row].ModNo, _active[e.Row].PenNo, --calc);
                _active[e.Row].CalcNo = calc;

                // After a penalty has been chosen its cell becomes read-only text, so the code
                // cannot be changed again.
                TextCellType tx = new TextCellType();
                tx.ReadOnly = true;      //Change if multiple instances of same penaty allowed
                base.sprdPenSel_Sheet1.Cells[e.Row, e.Column].CellType = tx;

                if (_active[e.Row].PenNo != 0 && _active[e.Row].CalcNo != 0)
                {
                    // UpdatePenalty is called before the key fields change, so it acts on the
                    // penalty that was loaded before. Save is enabled only when LoadEditPenalty
                    // succeeds.
                    _ftfpp.UpdatePenalty();
                    _ftfpp.ModNo = _active[e.Row].ModNo;
                    _ftfpp.PenNo = _active[e.Row].PenNo;
                    _ftfpp.CalcNo = _active[e.Row].CalcNo;
                    if (_ftfpp.LoadEditPenalty())
                    {
                        SaveEnabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// When calc 1 of both 100001 and 100002 is already present, the new row can only be
        /// another 100003.
        /// </summary>
        protected override void btnAddLine_Click(object sender, EventArgs e)
        {
            base.btnAddLine_Click(sender, e);

            if (_active == null)
                return;

            if ((_active.FindByModNoPenNoCalcNo(_modNo, 100001, 1) != null) &&
                (_active.FindByModNoPenNoCalcNo(_modNo, 100002, 1) != null))
            {
                _active[sprdPenSel_Sheet1.ActiveRowIndex].PenNo = 100003;
                bool valCalc = true;
                // The count of 100003 rows is tried first. If that number is taken, the loop scans
                // down for the first free number. For example, with #2 and #3 present and a count
                // of 3, numbers 3 and 2 are taken, so 1 is chosen. If there is no gap, an error is
                // shown and the row keeps no calc number.
                int calc = (int)_active.Compute("count(CalcNo)", "PenNo=100003");
                //need to check for gaps in calc
                if (_active.FindByModNoPenNoCalcNo(_modNo, 100003, calc) == null)
                {
                    _active[sprdPenSel_Sheet1.ActiveRowIndex].CalcNo = calc;
                }
                else
                {
                    valCalc = false;
                    for (int c = calc; c > 0; c--)
                    {
                        if (_active.FindByModNoPenNoCalcNo(_modNo, 100003, c) == null)
                        {
                            _active[sprdPenSel_Sheet1.ActiveRowIndex].CalcNo = c;
                            calc = c;
                            valCalc = true;
                            break;
                        }
                    }
                }
                if (!valCalc)
                {
                    DMIMessageBox.Show(this, "Error setting calc number.  Please contact support", "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                _active[sprdPenSel_Sheet1.ActiveRowIndex].PenDesc = _ind.StaticINData.DecPenalty.FindByPenCD(100003).sDesc + " - #" + calc.ToString();
                 
                TextCellType tx = new TextCellType();
                tx.ReadOnly = true;      //Change if multiple instances of same penaty allowed
                // Column 4 is the description, which is locked once the code is fixed.
                base.sprdPenSel_Sheet1.Cells[sprdPenSel_Sheet1.ActiveRowIndex, 4].CellType = tx;

                if (_active[sprdPenSel_Sheet1.ActiveRowIndex].PenNo != 0 && _active[sprdPenSel_Sheet1.ActiveRowIndex].CalcNo != 0)
                {
                    _ftfpp.UpdatePenalty();
                    _ftfpp.ModNo = _active[sprdPenSel_Sheet1.ActiveRowIndex].ModNo;
                    _ftfpp.PenNo = _active[sprdPenSel_Sheet1.ActiveRowIndex].PenNo;
                    _ftfpp.CalcNo = _active[sprdPenSel_Sheet1.ActiveRowIndex].CalcNo;
                    if (_ftfpp.LoadEditPenalty())
                    {
                        SaveEnabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Codes 100001 and 100002 are offered only while no row has them, and 100003 is always
        /// offered. The arrays are sized to the number of offered codes, for example one when both
        /// of the first two are present.
        /// </summary>
        protected override void SetPenaltyList()
        {
            int l = 0;
            StringBuilder pencode = new StringBuilder();
            if (_active.Select("PenNo=100001").Length == 0)
            {
                pencode.Append("100001,");
                l += 1;
            }
            if (_active.Select("PenNo=100002").Length == 0)
            {
                pencode.Append("100002,");
                l += 1;
            }
            pencode.Append("100003");
            l += 1;

            SelectPenaltyToAdd = null;
            SelectPenaltyToAdd = "PenCD in (" + pencode.ToString() + ")";

            base.penCode = new String[l];
            base.penDesc = new String[l];

            LoadPenList();        
        }

        /// <summary>
        /// Column 3 is On/Off. The checkbox value goes to the processor, and if the processor
        /// leaves PenaltyActive at 0 the row is unchecked again. Any change enables Save and Cancel
        /// and clears the shown results.
        /// </summary>
        protected override void sprdPenSel_ButtonClicked(object sender, EditorNotifyEventArgs e)
        {
            if (e.Column == 3)
            {
                if (_active[e.Row].PenNo == 0)
                {
                    DMIMessageBox.Show(this, "Please select a penalty.", "Select Penalty", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    _active[e.Row].Active = false;
                    return;
                }

                FarPoint.Win.FpCheckBox cb = (FarPoint.Win.FpCheckBox)e.EditingControl;
                _ftfpp.PenaltyActive = cb.Checked == true ? 1 : 0;
                _ftfpp.SetPenaltyActive();
                if (_ftfpp.PenaltyActive == 0)
                {
                    if (_active[e.Row].Active)
                        _active[e.Row].Active = false;
                }
                CancelEnabled = true;
                SaveEnabled = true;
                ClearResults();
            }

            if (e.Column == 6)
            {
                if (_active[e.Row].Active)
                    reportFTFP(_active[e.Row].ModNo, _active[e.Row].PenNo, _active[e.Row].CalcNo, pnlOpt);
            }
        }

        /// <summary>
        /// Shades the entered row light grey and the others white. A row index of -1 is treated as
        /// row 0.
        /// </summary>
        protected override void sprdPenSel_EnterCell(object sender, EnterCellEventArgs e)
        {
            foreach (FarPoint.Win.Spread.Row myRow in base.sprdPenSel_Sheet1.Rows)
            {
                if (myRow.Index == e.Row)
                    myRow.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
                else
                    myRow.BackColor = System.Drawing.Color.White;
            }

            int row = e.Row > -1 ? e.Row : 0;
            if (_active[row].PenNo != 0 && _active[row].CalcNo != 0)
            {
                // UpdatePenalty is skipped while changes are being cancelled and for the call made
                // from LoadModulePenalties.
                if (!cancelChanges && sender.ToString() != "LoadModPen")
                    _ftfpp.UpdatePenalty();
                _ftfpp.ModNo = _active[row].ModNo;
                _ftfpp.PenNo = _active[row].PenNo;
                _ftfpp.CalcNo = _active[row].CalcNo;
                if (_ftfpp.LoadEditPenalty())
                {
                    SaveEnabled = true;
                }
            }
        }

        /// <summary>
        /// Blanks both arrays and then fills them in DecPenalty Select order with the codes allowed
        /// by SelectPenaltyToAdd, so SetPenaltyList must run first.
        /// </summary>
        protected override void LoadPenList()
        {
            int i = 0;

            for (i = 0; i < penDesc.Count(); i++)
            {
                penDesc[i] = "";
                penCode[i] = "";
            }

            i = 0;
            foreach (DataRow d in _ind.StaticINData.DecPenalty.Select(SelectPenaltyToAdd.ToString()))
            {
                StaticINData.DecPenaltyRow pen = (StaticINData.DecPenaltyRow)d;

                penDesc[i] = pen.sDesc;
                penCode[i] = pen.PenCD.ToString();
                i += 1;
            }
        }

        /// <summary>
        /// The processor's references are released before the designer components and the base
        /// control are disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_ftfpp != null)
            {
                _ftfpp.SetObjectsNull();
                _ftfpp = null;
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the heading, the button positions and a seven-column grid with header text on the
        /// first six columns and the row header hidden.
        /// </summary>
        private void InitializeComponent()
        {
            FarPoint.Win.Spread.CellType.CornerRenderer cornerRenderer1 = new FarPoint.Win.Spread.CellType.CornerRenderer();
            FarPoint.Win.Spread.CellType.ColumnHeaderRenderer columnHeaderRenderer1 = new FarPoint.Win.Spread.CellType.ColumnHeaderRenderer();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprdPenSel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdPenSel_Sheet1)).BeginInit();
            this.pnlOpt.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblHeading
            // 
            this.lblHeading.Location = new System.Drawing.Point(62, 10);
            this.lblHeading.Size = new System.Drawing.Size(116, 13);
            this.lblHeading.Text = "FTF & FTP Penalties";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(30, 3);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(1, 3);
            // 
            // panel1
            // 
            this.panel1.Size = new System.Drawing.Size(808, 190);
            // 
            // sprdPenSel
            // 
            this.sprdPenSel.HorizontalScrollBar.Buttons = new FarPoint.Win.Spread.FpScrollBarButtonCollection("BackwardLineButton,ThumbTrack,ForwardLineButton");
            this.sprdPenSel.HorizontalScrollBar.Name = "";
            this.sprdPenSel.HorizontalScrollBar.Renderer = null;
            this.sprdPenSel.HorizontalScrollBar.TabIndex = 2;
            this.sprdPenSel.Size = new System.Drawing.Size(561, 140);
            this.sprdPenSel.VerticalScrollBar.Buttons = new FarPoint.Win.Spread.FpScrollBarButtonCollection("BackwardLineButton,ThumbTrack,ForwardLineButton");
            this.sprdPenSel.VerticalScrollBar.Name = "";
            this.sprdPenSel.VerticalScrollBar.Renderer = null;
            this.sprdPenSel.VerticalScrollBar.TabIndex = 3;
            // 
            // sprdPenSel_Sheet1
            // 
            this.sprdPenSel_Sheet1.SheetName = "Sheet1";
            this.sprdPenSel_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.sprdPenSel_Sheet1.ColumnCount = 7;
            this.sprdPenSel_Sheet1.RowCount = 0;
            this.sprdPenSel_Sheet1.ColumnHeader.AutoText = FarPoint.Win.Spread.HeaderAutoText.Blank;
            this.sprdPenSel_Sheet1.ColumnHeader.Cells.Get(0, 0).Value = "ModNo";
            this.sprdPenSel_Sheet1.ColumnHeader.Cells.Get(0, 1).Value = "PenNo";
            this.sprdPenSel_Sheet1.ColumnHeader.Cells.Get(0, 2).Value = "CalcNo";
            this.sprdPenSel_Sheet1.ColumnHeader.Cells.Get(0, 3).Value = "On/Off";
            this.sprdPenSel_Sheet1.ColumnHeader.Cells.Get(0, 4).Value = "Penalty Description";
            this.sprdPenSel_Sheet1.ColumnHeader.Cells.Get(0, 5).Value = "Penalty Result";
            this.sprdPenSel_Sheet1.ColumnHeader.Columns.Default.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.sprdPenSel_Sheet1.ColumnHeader.DefaultStyle.NoteIndicatorColor = System.Drawing.Color.Red;
            this.sprdPenSel_Sheet1.ColumnHeader.DefaultStyle.Parent = "ColumnHeaderEnhanced";
            this.sprdPenSel_Sheet1.ColumnHeader.DefaultStyle.Renderer = columnHeaderRenderer1;
            this.sprdPenSel_Sheet1.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.sprdPenSel_Sheet1.ColumnHeader.Rows.Default.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.sprdPenSel_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.sprdPenSel_Sheet1.RowHeader.Visible = false;
            this.sprdPenSel_Sheet1.SheetCornerStyle.NoteIndicatorColor = System.Drawing.Color.Red;
            this.sprdPenSel_Sheet1.SheetCornerStyle.Parent = "CornerEnhanced";
            this.sprdPenSel_Sheet1.SheetCornerStyle.Renderer = cornerRenderer1;
            this.sprdPenSel_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // panel3
            // 
            this.panel3.Location = new System.Drawing.Point(0, 220);
            this.panel3.Size = new System.Drawing.Size(808, 10);
            // 
            // columnHeaderRenderer1
            // 
            columnHeaderRenderer1.Name = "columnHeaderRenderer1";
            columnHeaderRenderer1.TextRotationAngle = 0D;
            // 
            // FTFPSelectPenaltyCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "FTFPSelectPenaltyCtrl";
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprdPenSel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdPenSel_Sheet1)).EndInit();
            this.pnlOpt.ResumeLayout(false);
            this.pnlOpt.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
