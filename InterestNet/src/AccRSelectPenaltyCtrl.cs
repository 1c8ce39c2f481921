/*
 * Builds, per module, a bound list of accuracy related penalty calculations from the PenFraud data
 * and keeps it in step with the processing object _arp. ModNo is set first; LoadControl then
 * creates _arp once and calls LoadModulePenalties. That method may ask to save the previous
 * module's edits, copies the module's penalty summary and PenFraud tables into working copies,
 * fills _active and binds it to the grid. Grid events and the add and delete buttons edit _active
 * and _arp's copy and enable save and cancel, which raise savePenalty or cancelPenalty, then
 * accept the local tables or rebuild the list.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using DMICustomMessageBox;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Penalty list of the accuracy related screen: one row per penalty calculation of the
    /// selected module (on/off, description, result, report button), with save and cancel, add
    /// and delete line. Choosing a row loads that calculation into the detail control through the
    /// processing object _arp. The failure to file / pay list derives from this control and
    /// replaces the penalty specific parts.
    /// </summary>
    public class AccRSelectPenaltyCtrl : UserControl
    {
        public delegate void CancelExitDlgt(UserControl ctrl);
        public event CancelExitDlgt CancelExit;
        /// <summary>
        /// Raised with true after a load that found at least one calculation switched on.
        /// </summary>
        public delegate void ProcessOnLoadDlgt(bool AutoCalc);
        public event ProcessOnLoadDlgt processOnLoad;
        /// <summary>
        /// Raised with the restored module number when the user cancels a module switch at the save
        /// prompt.
        /// </summary>
        public delegate void CancelNewModuleDlgt(int oldModNo);
        public event CancelNewModuleDlgt cancelNewModule;
        /// <summary>
        /// Raised by save before _active and _penalties are accepted.
        /// </summary>
        public delegate void SavePenaltyDlgt();
        public event SavePenaltyDlgt savePenalty;
        /// <summary>
        /// Raised by cancel before the list is rebuilt from the module data.
        /// </summary>
        public delegate void CancelPenaltyDlgt();
        public event CancelPenaltyDlgt cancelPenalty;
        /// <summary>
        /// Raised by a row's report button, only for switched-on rows, with the output option panel
        /// pnlOpt.
        /// </summary>
        public delegate void ReportDlgt(int ModNo, int PenNo, int CalcNo, Panel reportOption);
        public event ReportDlgt report;

        // Grid columns; the bound PenaltyActive table has the same order.
        protected const int colModNo = 0, colPenNo = 1, colCalcNo = 2, colActive = 3, colPenDesc = 4, colResult = 5, colReport = 6;
        // Penalty codes handled by the accuracy related screen.
        private static readonly int[] AccRPenCodes = { 102001, 103001, 103002, 103003, 103004, 103005 };

        /// <summary>
        /// Processing object of the loaded module; created on the first successful load.
        /// </summary>
        public AccuracyRelateProcessing _arp;

        protected IntNetCtrls _IC;
        protected InterestNetSingleton.IntNetAppObj _ind;
        protected int _modNo;
        /// <summary>
        /// Module shown before the last ModNo change; equal to _modNo when the same module is
        /// loaded again.
        /// </summary>
        protected int _lastMod;
        /// <summary>
        /// True only while cancelNewModule runs, so a load re-entered from its handler returns at
        /// once.
        /// </summary>
        protected bool _loadPenCanceled;
        /// <summary>
        /// Set by a load when at least one listed calculation is switched on; processOnLoad is then
        /// raised.
        /// </summary>
        protected bool SavedCalcs;
        /// <summary>
        /// True for the length of btnCancel_Click, so entering a row then does not push the detail
        /// edits into _arp.
        /// </summary>
        protected bool cancelChanges;
        protected int ActiveRow;
        /// <summary>
        /// Working copy of the module's PenaltySummary; Delete Line deletes from it, not from the
        /// module table.
        /// </summary>
        protected dsModule.PenaltySummaryDataTable _penalties;
        /// <summary>
        /// Rows of the grid, in grid order; FormatSpread and the event handlers index it by grid
        /// row.
        /// </summary>
        protected PenaltySystemData.PenaltyActiveDataTable _active;
        // Choices offered by the description combo of a new line.
        protected string[] penCode = new string[0];
        /// <summary>
        /// Parallel to penCode: the description at index i belongs to the code at index i.
        /// </summary>
        protected string[] penDesc = new string[0];

        /// <summary>
        /// Automatic column sizing, cell types and headings are off, so binding _active keeps the
        /// layout set by InitializeComponent and FormatSpread; with nothing loaded, save and cancel
        /// start disabled.
        /// </summary>
        public AccRSelectPenaltyCtrl()
        {
            InitializeComponent();
            ButtonIconsizer.SizeIcons(this);
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
            sprdPenSel_Sheet1.DataAutoSizeColumns = false;
            sprdPenSel_Sheet1.DataAutoCellTypes = false;
            sprdPenSel_Sheet1.DataAutoHeadings = false;
            SaveEnabled = false;
            CancelEnabled = false;
        }

        #region Properties

        public IntNetCtrls IC
        {
            get { return _IC; }
            set { _IC = value; _ind = InterestNetSingleton.IntNetAppObj.Instance; }
        }

        /// <summary>
        /// Setting a module keeps the previous one, so a reload of the same module can be told
        /// from a module change.
        /// </summary>
        public int ModNo
        {
            get { return _modNo; }
            // E.g. setting 5 then 7 leaves _lastMod 5, which is a switch; setting 7 again leaves 7
            // and 7, which LoadControl treats as a reload.
            set { _lastMod = _modNo; _modNo = value; }
        }

        public bool SaveEnabled
        {
            get { return btnSave.Enabled; }
            set { btnSave.Enabled = value; }
        }

        public bool CancelEnabled
        {
            get { return btnCancel.Enabled; }
            set { btnCancel.Enabled = value; }
        }

        public PenaltySystemData.PenaltyActiveDataTable ActivePenalties
        {
            get { return _active; }
        }

        public dsModule.PenaltySummaryDataTable Penalties
        {
            get { return _penalties; }
        }

        #endregion

        #region Loading

        /// <summary>
        /// Loads the penalties of ModNo. Returns false when there is no module or no control set.
        /// </summary>
        public virtual bool LoadControl()
        {
            if (_IC == null)
            {
                DMIMessageBox.Show(this, "IC object null", "System Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Module 0 means none is selected, so nothing is loaded.
            if (_modNo == 0)
                return false;
            // Created once and kept for later modules; each load resets its tables and keys.
            if (_arp == null)
                _arp = new AccuracyRelateProcessing(_IC, _IC.AccRPenaltyDetail, this);
            LoadModulePenalties(_modNo == _lastMod);
            return true;
        }

        /// <summary>
        /// Builds the penalty list of the module from the saved calculations. Unless the same
        /// module is reloaded, unsaved changes of the previous module are offered for saving first.
        /// </summary>
        protected virtual void LoadModulePenalties(bool ReloadPenalty)
        {
            if (_arp == null || _loadPenCanceled)
                return;

            SavedCalcs = false;
            // Creates an empty PenFraud set when none exists, so the merge below has a source.
            if (_IC.DMIPenFraud == null)
                _IC.DMIPenFraud = new dsPenFraud();

            // Asks only on a real switch with Save enabled and the previous module still present.
            // Yes saves through savePenalty; No cancels with "OnExit", so the old module's list is
            // not rebuilt before the new one loads.
            if (!ReloadPenalty && btnSave.Enabled && _modNo != _lastMod && _IC.DMIModule.Module.FindByModNo(_lastMod) != null)
            {
                DialogResult penChange = DMIMessageBox.Show(_IC.MainFrm, "Save changes in Accuracy Related Penalty data?", "Unsaved Changes",
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (penChange == DialogResult.Yes)
                    btnSave_Click(null, null);
                else if (penChange == DialogResult.No)
                    btnCancel_Click("OnExit", null);
                else
                {
                    // Back to the previous module; the reload raised by reselecting it is skipped.
                    _loadPenCanceled = true;
                    // Set on the field rather than the property, so _lastMod is unchanged and both
                    // now hold the previous module; its next load counts as a reload.
                    _modNo = _lastMod;
                    if (cancelNewModule != null) cancelNewModule(_modNo);
                    _loadPenCanceled = false;
                    return;
                }
            }

            // A fresh copy, so Delete Line marks rows in this copy and not in the module table.
            _penalties = new dsModule.PenaltySummaryDataTable();
            _penalties.Merge(_IC.DMIModule.PenaltySummary);
            _arp.Penalties.Clear();
            _arp.Penalties.Merge(_penalties);
            // The tables are emptied and refilled on every load; accepting after the merge leaves
            // the loaded rows unchanged, so only later edits are pending.
            _arp.PenaltyFraud.Clear();
            _arp.PenaltyFraud.AcceptChanges();
            _arp.PenaltyFraud.Merge(_IC.DMIPenFraud);
            _arp.PenaltyFraud.AcceptChanges();
            _arp.ModNo = _modNo;
            _arp.CalCDueDateAndExtendedDueDate();
            _arp.TCList = _IC.DMIModule.Module.FindByModNo(_modNo).TCList;

            // Reused and cleared rather than replaced, so a table that is already bound keeps its
            // instance.
            if (_active == null)
                _active = new PenaltySystemData.PenaltyActiveDataTable();
            _active.Clear();

            // Only this module's calculations of the six accuracy related codes, sorted by penalty
            // and then calculation, which sets the grid order.
            foreach (DataRow d in _arp.PenaltyFraud.PenFraudCalc.Select("ModNo=" + _modNo + " and PenNo in (" + string.Join(",", AccRPenCodes) + ")", "PenNo, CalcNo"))
            {
                dsPenFraud.PenFraudCalcRow calc = (dsPenFraud.PenFraudCalcRow)d;
                PenaltySystemData.PenaltyActiveRow np = _active.NewPenaltyActiveRow();
                np.ModNo = _modNo;
                np.PenNo = calc.PenNo;
                np.CalcNo = calc.CalcNo;
                np.Active = calc.On == 1;
                np.PenDesc = _ind.StaticINData.DecPenalty.FindByPenCD(calc.PenNo).sDesc;
                // Results start at 0, and the report button is offered for calculations that are
                // switched on.
                np.Result = 0;
                np.Report = calc.On == 1;
                _active.AddPenaltyActiveRow(np);
                if (np.Active)
                    SavedCalcs = true;
            }
            // A fresh load leaves no pending rows in _active.
            _active.AcceptChanges();

            // Bound first, so FormatSpread sees the new row count when it sets the per-row cells.
            sprdPenSel.DataSource = _active;
            FormatSpread();
            CancelEnabled = false;
            SaveEnabled = false;

            if (_active.Count > 0)
            {
                ActiveRow = 0;
                // Enters the first row with sender "LoadModPen", so the previous module's detail
                // edits are not pushed into _arp before row 0 is loaded.
                sprdPenSel_EnterCell("LoadModPen", new EnterCellEventArgs(new SpreadView(sprdPenSel), ActiveRow, colPenDesc));
            }
            else
            {
                // With no calculations, PenNo 0 is loaded so the detail shows no penalty.
                _arp.ModNo = _modNo;
                _arp.PenNo = 0;
                _arp.LoadEditPenalty();
            }
            if (SavedCalcs && processOnLoad != null)
                processOnLoad(true);
        }

        /// <summary>
        /// Empties the list, used when no module can be loaded.
        /// </summary>
        public void ClearSheet()
        {
            if (_active != null)
                _active.Clear();
            // Unbinds the grid and removes its rows, so nothing of the old module stays visible.
            sprdPenSel.DataSource = null;
            sprdPenSel_Sheet1.RowCount = 0;
            SaveEnabled = false;
            CancelEnabled = false;
        }

        /// <summary>
        /// Results of the last run no longer match the data: zero them and disable the report
        /// buttons.
        /// </summary>
        public void ClearResults()
        {
            if (_active == null)
                return;
            foreach (PenaltySystemData.PenaltyActiveRow r in _active)
            {
                // Deleted rows are skipped because their values can't be read.
                if (r.RowState == DataRowState.Deleted) continue;
                r.Result = 0;
                r.Report = false;
            }
            // Reformats so the report cells follow the cleared Report flags.
            FormatSpread();
        }

        /// <summary>
        /// Column layout of the bound list: key columns hidden, on/off check box, description,
        /// result amount and a report button usable only for rows with a result.
        /// </summary>
        public void FormatSpread()
        {
            // Keeps the seven columns that the col constants address, even if binding changed the
            // count.
            if (sprdPenSel_Sheet1.ColumnCount < 7)
                sprdPenSel_Sheet1.ColumnCount = 7;
            sprdPenSel_Sheet1.Columns[colModNo].Visible = false;
            sprdPenSel_Sheet1.Columns[colPenNo].Visible = false;
            sprdPenSel_Sheet1.Columns[colCalcNo].Visible = false;

            CheckBoxCellType chk = new CheckBoxCellType();
            sprdPenSel_Sheet1.Columns[colActive].CellType = chk;
            sprdPenSel_Sheet1.Columns[colActive].Width = 50;
            sprdPenSel_Sheet1.Columns[colActive].HorizontalAlignment = CellHorizontalAlignment.Center;

            TextCellType txt = new TextCellType();
            txt.ReadOnly = true;
            sprdPenSel_Sheet1.Columns[colPenDesc].CellType = txt;
            sprdPenSel_Sheet1.Columns[colPenDesc].Width = 330;
            sprdPenSel_Sheet1.Columns[colPenDesc].Locked = true;

            NumberCellType num = new NumberCellType();
            num.DecimalPlaces = 2;
            num.ShowSeparator = true;
            num.NegativeRed = true;
            num.ReadOnly = true;
            sprdPenSel_Sheet1.Columns[colResult].CellType = num;
            sprdPenSel_Sheet1.Columns[colResult].Width = 110;
            sprdPenSel_Sheet1.Columns[colResult].Locked = true;
            sprdPenSel_Sheet1.ColumnHeader.Cells[0, colReport].Value = "Report";
            sprdPenSel_Sheet1.Columns[colReport].Width = 60;

            for (int i = 0; i < sprdPenSel_Sheet1.RowCount; i++)
            {
                // Grid rows beyond _active get no button.
                bool hasResult = _active != null && i < _active.Count && _active[i].Report;
                if (hasResult)
                {
                    ButtonCellType btn = new ButtonCellType();
                    btn.Text = "Report";
                    sprdPenSel_Sheet1.Cells[i, colReport].CellType = btn;
                }
                else
                {
                    sprdPenSel_Sheet1.Cells[i, colReport].CellType = new TextCellType();
                }
                // Report cells without a result are locked plain text, so only rows with Report
                // true can raise the report.
                sprdPenSel_Sheet1.Cells[i, colReport].Locked = !hasResult;
                // A new line has no penalty yet; its description is chosen from the combo.
                if (_active != null && i < _active.Count && _active[i].PenNo == 0 && penDesc.Length > 0)
                {
                    ComboBoxCellType cmb = new ComboBoxCellType();
                    cmb.Items = penDesc;
                    cmb.ItemData = penCode;
                    cmb.Editable = false;
                    sprdPenSel_Sheet1.Cells[i, colPenDesc].CellType = cmb;
                    sprdPenSel_Sheet1.Cells[i, colPenDesc].Locked = false;
                }
            }
            sprdPenSel.Refresh();
        }

        #endregion

        #region Penalty list handling

        /// <summary>
        /// Offers the accuracy related penalties that are not in the list yet.
        /// </summary>
        protected virtual void SetPenaltyList()
        {
            // E.g. with 102001 and 103002 listed, four codes are free, so both arrays are sized 4.
            int[] free = AccRPenCodes.Where(c => _active.Select("PenNo=" + c).Length == 0).ToArray();
            penCode = new string[free.Length];
            penDesc = new string[free.Length];
            LoadPenList();
        }

        protected virtual void LoadPenList()
        {
            int i = 0;
            foreach (int code in AccRPenCodes)
            {
                // Stops when the arrays are full; it skips the same listed codes as
                // SetPenaltyList, so the counts match.
                if (i >= penCode.Length) break;
                if (_active.Select("PenNo=" + code).Length > 0) continue;
                StaticINData.DecPenaltyRow pen = _ind.StaticINData.DecPenalty.FindByPenCD(code);
                penCode[i] = code.ToString();
                // A code missing from DecPenalty is shown by its number.
                penDesc[i] = pen != null ? pen.sDesc : code.ToString();
                i++;
            }
        }

        /// <summary>
        /// Removes a calculation and its linked transactions from the working copy.
        /// </summary>
        protected virtual void PergePenData(int ModNo, int PenNo, int CalCNo)
        {
            dsPenFraud pf = _arp.PenaltyFraud;
            dsPenFraud.PenFraudCalcRow calc = pf.PenFraudCalc.FindByModNoPenNoCalcNo(ModNo, PenNo, CalCNo);
            // Nothing is deleted when the calculation isn't in the working copy.
            if (calc == null)
                return;
            calc.Delete();
            // The four related tables are keyed by the same ModNo, PenNo and CalcNo; Delete marks
            // their rows deleted in _arp's working copy.
            string key = "ModNo=" + ModNo + " and PenNo=" + PenNo + " and CalcNo=" + CalCNo;
            foreach (DataRow r in pf.PenFraudTaxAdj.Select(key)) r.Delete();
            foreach (DataRow r in pf.PenFraudTotalTax.Select(key)) r.Delete();
            foreach (DataRow r in pf.PenFraudIntComp.Select(key)) r.Delete();
            foreach (DataRow r in pf.PenFraudExist.Select(key)) r.Delete();
        }

        protected virtual void btnAddLine_Click(object sender, EventArgs e)
        {
            if (_active == null || _modNo == 0)
                return;
            // Only one line without a penalty at a time.
            if (_active.Select("PenNo=0").Length > 0)
                return;
            // Refreshes the combo choices; when all six codes are already listed, no line is
            // added.
            SetPenaltyList();
            if (penCode.Length == 0)
            {
                DMIMessageBox.Show(this, "All available penalties have already been added.", "Add Penalty", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // A new line has PenNo 0 and CalcNo 0, is off and has no result; FormatSpread gives it
            // the description combo.
            _active.AddPenaltyActiveRow(_modNo, 0, 0, false, "", 0, false);
            FormatSpread();
            int row = _active.Count - 1;
            sprdPenSel_Sheet1.SetActiveCell(row, colPenDesc);
            SaveEnabled = true;
            CancelEnabled = true;
        }

        protected virtual void btnDeleteLine_Click(object sender, EventArgs e)
        {
            if (_active == null || _active.Count == 0)
                return;
            int row = sprdPenSel_Sheet1.ActiveRowIndex;
            if (row < 0 || row >= _active.Count)
                return;
            PenaltySystemData.PenaltyActiveRow ar = _active[row];
            if (DMIMessageBox.Show(this, "Delete the selected penalty?", "Delete Penalty", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            // A line without a penalty has no calculation data to remove.
            if (ar.PenNo != 0)
            {
                PergePenData(ar.ModNo, ar.PenNo, ar.CalcNo);
                // The summary row goes too once no calculation of that penalty is left.
                if (_active.Select("PenNo=" + ar.PenNo).Length == 1)
                {
                    dsModule.PenaltySummaryRow sum = _penalties.FindByModNoPenNo(ar.ModNo, ar.PenNo);
                    if (sum != null) sum.Delete();
                }
            }
            // Removed rather than marked deleted, so the indexes of _active still match the grid
            // rows.
            _active.RemovePenaltyActiveRow(ar);
            SaveEnabled = true;
            CancelEnabled = true;
            ClearResults();
            // Row 0 is entered as a load, so the removed calculation is not pushed back into _arp.
            if (_active.Count > 0)
                sprdPenSel_EnterCell("LoadModPen", new EnterCellEventArgs(new SpreadView(sprdPenSel), 0, colPenDesc));
            else
            {
                _arp.PenNo = 0;
                _arp.LoadEditPenalty();
            }
        }

        protected virtual void sprdPenSel_ComboCloseUp(object sender, EditorNotifyEventArgs e)
        {
            FarPoint.Win.FpCombo cmb = (FarPoint.Win.FpCombo)e.EditingControl;
            if (cmb.SelectedIndex == -1)
                return;
            // ItemData holds the code strings of penCode, at the same index as penDesc.
            object code = cmb.ItemData[cmb.SelectedIndex];
            _active[e.Row].PenNo = Convert.ToInt32(code);
            // The code was offered only because it wasn't listed, so this is its first
            // calculation.
            _active[e.Row].CalcNo = 1;
            _active[e.Row].PenDesc = penDesc[cmb.SelectedIndex];
            TextCellType tx = new TextCellType();
            tx.ReadOnly = true;
            // The combo becomes read-only text, so the line's penalty can't be changed again.
            sprdPenSel_Sheet1.Cells[e.Row, e.Column].CellType = tx;
            // Pushes the edits of the calculation _arp holds before its keys move to the new line.
            _arp.UpdatePenalty();
            _arp.ModNo = _active[e.Row].ModNo;
            _arp.PenNo = _active[e.Row].PenNo;
            _arp.CalcNo = _active[e.Row].CalcNo;
            _arp.LoadEditPenalty();
            SaveEnabled = true;
            CancelEnabled = true;
        }

        protected virtual void sprdPenSel_ButtonClicked(object sender, EditorNotifyEventArgs e)
        {
            if (e.Column == colActive)
            {
                // A line without a penalty can't be switched on, so its check is cleared.
                if (_active[e.Row].PenNo == 0)
                {
                    DMIMessageBox.Show(this, "Please select a penalty.", "Select Penalty", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    _active[e.Row].Active = false;
                    return;
                }
                FarPoint.Win.FpCheckBox cb = (FarPoint.Win.FpCheckBox)e.EditingControl;
                _arp.PenaltyActive = cb.Checked ? 1 : 0;
                _arp.SetPenaltyActive();
                // The due date checks may keep the penalty off.
                if (_arp.PenaltyActive == 0 && _active[e.Row].Active)
                    _active[e.Row].Active = false;
                CancelEnabled = true;
                SaveEnabled = true;
                // Switching a penalty on or off changes the calculation, so results and report
                // buttons are cleared.
                ClearResults();
            }
            if (e.Column == colReport)
            {
                if (_active[e.Row].Active && report != null)
                    report(_active[e.Row].ModNo, _active[e.Row].PenNo, _active[e.Row].CalcNo, pnlOpt);
            }
        }

        protected virtual void sprdPenSel_EnterCell(object sender, EnterCellEventArgs e)
        {
            foreach (FarPoint.Win.Spread.Row myRow in sprdPenSel_Sheet1.Rows)
            {
                // Shades the entered row and resets the others to white.
                myRow.BackColor = myRow.Index == e.Row ? Color.FromArgb(240, 240, 240) : Color.White;
            }
            // A negative row is treated as row 0.
            int row = e.Row > -1 ? e.Row : 0;
            if (_active == null || row >= _active.Count)
                return;
            ActiveRow = row;
            // A new line without a penalty has nothing to load.
            if (_active[row].PenNo != 0 && _active[row].CalcNo != 0)
            {
                // Edits of the row being left are kept before another row is loaded, except while
                // cancelling and during a module load.
                if (!cancelChanges && sender.ToString() != "LoadModPen")
                    _arp.UpdatePenalty();
                _arp.ModNo = _active[row].ModNo;
                _arp.PenNo = _active[row].PenNo;
                _arp.CalcNo = _active[row].CalcNo;
                // A successful load enables Save.
                if (_arp.LoadEditPenalty())
                    SaveEnabled = true;
            }
        }

        /// <summary>
        /// The private handlers wired in InitializeComponent pass the grid and button events to the
        /// virtual methods, so a derived list can override them.
        /// </summary>
        private void sprdPenSel_EnterCellHandler(object sender, EnterCellEventArgs e)
        {
            sprdPenSel_EnterCell(sender, e);
        }

        private void sprdPenSel_ButtonClickedHandler(object sender, EditorNotifyEventArgs e)
        {
            sprdPenSel_ButtonClicked(sender, e);
        }

        private void sprdPenSel_ComboCloseUpHandler(object sender, EditorNotifyEventArgs e)
        {
            sprdPenSel_ComboCloseUp(sender, e);
        }

        private void btnAddLine_ClickHandler(object sender, EventArgs e)
        {
            btnAddLine_Click(sender, e);
        }

        private void btnDeleteLine_ClickHandler(object sender, EventArgs e)
        {
            btnDeleteLine_Click(sender, e);
        }

        #endregion

        #region Save / Cancel

        public void btnSave_Click(object sender, EventArgs e)
        {
            // The owner saves first; accepting afterwards makes the local tables the new unchanged
            // baseline.
            if (savePenalty != null) savePenalty();
            if (_active != null) _active.AcceptChanges();
            if (_penalties != null) _penalties.AcceptChanges();
            SaveEnabled = false;
            CancelEnabled = false;
        }

        /// <summary>
        /// Drops the unsaved changes. "OnExit" means the screen or module is being left, so the
        /// list is not rebuilt.
        /// </summary>
        public void btnCancel_Click(object sender, EventArgs e)
        {
            // Held true through the handler and the reload, and reset in finally even if either
            // throws.
            cancelChanges = true;
            try
            {
                if (cancelPenalty != null) cancelPenalty();
                SaveEnabled = false;
                CancelEnabled = false;
                // With "OnExit" the list is left as it is; otherwise it is rebuilt with
                // ReloadPenalty true, which skips the save prompt.
                if (!"OnExit".Equals(sender) && _modNo != 0)
                    LoadModulePenalties(true);
            }
            finally
            {
                cancelChanges = false;
            }
        }

        public void CancelExitMethod(UserControl ctrl)
        {
            CancelExit(ctrl);
        }

        #endregion

        #region Controls
        private System.ComponentModel.IContainer components = null;
        protected Panel panel1;
        protected Panel panel2;
        protected Panel panel3;
        protected Label lblHeading;
        protected Button btnSave;
        protected Button btnCancel;
        protected Button btnAddLine;
        protected Button btnDeleteLine;
        protected FpSpread sprdPenSel;
        protected SheetView sprdPenSel_Sheet1;
        public Panel pnlOpt;
        private RadioButton rdoView;
        private RadioButton rdoPrint;
        private RadioButton rdoPDF;
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the heading bar with save, cancel and the report output options (View chosen by
        /// default). It also builds the seven-column grid, whose headers match the col constants,
        /// adds the add and delete buttons and wires the grid and button events.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel2 = new Panel();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.lblHeading = new Label();
            this.pnlOpt = new Panel();
            this.rdoView = new RadioButton();
            this.rdoPrint = new RadioButton();
            this.rdoPDF = new RadioButton();
            this.panel1 = new Panel();
            this.sprdPenSel = new FpSpread();
            this.sprdPenSel_Sheet1 = new SheetView();
            this.btnAddLine = new Button();
            this.btnDeleteLine = new Button();
            this.panel3 = new Panel();
            this.panel2.SuspendLayout();
            this.pnlOpt.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprdPenSel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdPenSel_Sheet1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2: save / cancel and heading
            // 
            this.panel2.Controls.Add(this.btnSave);
            this.panel2.Controls.Add(this.btnCancel);
            this.panel2.Controls.Add(this.lblHeading);
            this.panel2.Controls.Add(this.pnlOpt);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(808, 30);
            this.panel2.TabIndex = 0;
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(1, 3);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(27, 24);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "S";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(30, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(27, 24);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "C";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // lblHeading
            // 
            this.lblHeading.AutoSize = true;
            this.lblHeading.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
            this.lblHeading.Location = new Point(62, 10);
            this.lblHeading.Name = "lblHeading";
            this.lblHeading.Size = new Size(160, 13);
            this.lblHeading.TabIndex = 2;
            this.lblHeading.Text = "Accuracy Related Penalties";
            // 
            // pnlOpt: report output
            // 
            this.pnlOpt.Controls.Add(this.rdoView);
            this.pnlOpt.Controls.Add(this.rdoPrint);
            this.pnlOpt.Controls.Add(this.rdoPDF);
            this.pnlOpt.Location = new Point(580, 0);
            this.pnlOpt.Name = "pnlOpt";
            this.pnlOpt.Size = new Size(178, 29);
            this.pnlOpt.TabIndex = 3;
            this.rdoView.AutoSize = true;
            this.rdoView.Checked = true;
            this.rdoView.Location = new Point(3, 9);
            this.rdoView.Name = "rdoView";
            this.rdoView.Text = "View";
            this.rdoPrint.AutoSize = true;
            this.rdoPrint.Location = new Point(57, 9);
            this.rdoPrint.Name = "rdoPrint";
            this.rdoPrint.Text = "Printer";
            this.rdoPDF.AutoSize = true;
            this.rdoPDF.Location = new Point(118, 9);
            this.rdoPDF.Name = "rdoPDF";
            this.rdoPDF.Text = "PDF";
            // 
            // panel1: the penalty grid with add / delete line
            // 
            this.panel1.Controls.Add(this.sprdPenSel);
            this.panel1.Controls.Add(this.btnAddLine);
            this.panel1.Controls.Add(this.btnDeleteLine);
            this.panel1.Location = new Point(0, 30);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(808, 180);
            this.panel1.TabIndex = 1;
            // 
            // sprdPenSel
            // 
            this.sprdPenSel.Location = new Point(3, 3);
            this.sprdPenSel.Name = "sprdPenSel";
            this.sprdPenSel.Sheets.AddRange(new SheetView[] { this.sprdPenSel_Sheet1 });
            this.sprdPenSel.Size = new Size(561, 140);
            this.sprdPenSel.TabIndex = 0;
            this.sprdPenSel.EnterCell += new EnterCellEventHandler(this.sprdPenSel_EnterCellHandler);
            this.sprdPenSel.ButtonClicked += new EditorNotifyEventHandler(this.sprdPenSel_ButtonClickedHandler);
            this.sprdPenSel.ComboCloseUp += new EditorNotifyEventHandler(this.sprdPenSel_ComboCloseUpHandler);
            // 
            // sprdPenSel_Sheet1
            // 
            this.sprdPenSel_Sheet1.Reset();
            this.sprdPenSel_Sheet1.SheetName = "Sheet1";
            this.sprdPenSel_Sheet1.ColumnCount = 7;
            this.sprdPenSel_Sheet1.RowCount = 0;
            this.sprdPenSel_Sheet1.ColumnHeader.Cells.Get(0, 0).Value = "ModNo";
            this.sprdPenSel_Sheet1.ColumnHeader.Cells.Get(0, 1).Value = "PenNo";
            this.sprdPenSel_Sheet1.ColumnHeader.Cells.Get(0, 2).Value = "CalcNo";
            this.sprdPenSel_Sheet1.ColumnHeader.Cells.Get(0, 3).Value = "On/Off";
            this.sprdPenSel_Sheet1.ColumnHeader.Cells.Get(0, 4).Value = "Penalty Description";
            this.sprdPenSel_Sheet1.ColumnHeader.Cells.Get(0, 5).Value = "Penalty Result";
            this.sprdPenSel_Sheet1.ColumnHeader.Cells.Get(0, 6).Value = "Report";
            this.sprdPenSel_Sheet1.RowHeader.Visible = false;
            // 
            // btnAddLine / btnDeleteLine
            // 
            this.btnAddLine.Location = new Point(3, 148);
            this.btnAddLine.Name = "btnAddLine";
            this.btnAddLine.Size = new Size(90, 24);
            this.btnAddLine.TabIndex = 1;
            this.btnAddLine.Text = "Add Line";
            this.btnAddLine.Click += new EventHandler(this.btnAddLine_ClickHandler);
            this.btnDeleteLine.Location = new Point(99, 148);
            this.btnDeleteLine.Name = "btnDeleteLine";
            this.btnDeleteLine.Size = new Size(90, 24);
            this.btnDeleteLine.TabIndex = 2;
            this.btnDeleteLine.Text = "Delete Line";
            this.btnDeleteLine.Click += new EventHandler(this.btnDeleteLine_ClickHandler);
            // 
            // panel3: spacer under the grid
            // 
            this.panel3.Location = new Point(0, 210);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(808, 2);
            this.panel3.TabIndex = 2;
            // 
            // AccRSelectPenaltyCtrl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Silver;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Name = "AccRSelectPenaltyCtrl";
            this.Size = new Size(808, 212);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.pnlOpt.ResumeLayout(false);
            this.pnlOpt.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sprdPenSel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdPenSel_Sheet1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
