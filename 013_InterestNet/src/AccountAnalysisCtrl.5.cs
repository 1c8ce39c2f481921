using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IxdaRix;
using DataVdb;
using TypedDataSets;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using LAP;
using Microsoft.VisualBasic;
using System.Text.RegularExpressions;
using dmiZip;
using Font = System.Drawing.Font;


namespace InterestNet
{
    public partial class AccountAnalysisCtrl : UserControl
    {

        /// <summary>
        /// Set true only by a completed save and false by a confirmed cancel. The host reads it
        /// after the panel closes.
        /// </summary>
        public bool btnSaveClicked;

        private bool retrieved;
        private double dblAvailable, dblDesired, dbRowHeight, rowheight;
        /// <summary>
        /// The year used for loading, either the user's virtual year or else the current year.
        /// </summary>
        public string VYear { get; set; }
        private string curModuleObjName;
        public string _curModule;
        public bool currModule;
        public bool UserIsAnalyst;

        #region Properties
        public System.Windows.Forms.Button SaveButton
        {
            get { return this.btnSave; }
            set { this.btnSave = value; }
        }

        public string CurModule { get => _curModule; set => _curModule = value; }

        /// <summary>
        /// Recomputes the layout of both module lists from the sizer labels, as LoadReview does.
        /// </summary>
        private void RefreshData()
        {
            retrieved = false;
            FormatModGrids(sprdSelect_Sheet1);
            FormatModGrids(sprdSelected_Sheet1);
        }
        #endregion

        #region ScrollBar Wheel Handling

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hInstance, int threadId);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool UnhookWindowsHookEx(IntPtr idHook);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern IntPtr WindowFromPoint(int xPoint, int yPoint);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern int GetCurrentThreadId();
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        private static extern IntPtr GetModuleHandle(string lpModuleName);

        private const int WM_KEYDOWN =   0x100;
        private const int VK_INSERT =    0x2D;
        private const int VK_DELETE =    0x2E;

        private delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);

        private IntPtr hMouseHook = IntPtr.Zero;
        private HookProc MouseHookProcedure;

        private const int WH_MOUSE = 7;
        private const int WM_MOUSEWHEEL = 0x020A;

        //mouse structures and constants
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        private struct POINT
        {
            public int X;
            public int Y;
        }
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        private struct EVENTMSG
        {
            public int message;
            public int paramL;
            public int paramH;
            public int time;
            public int hwnd;
        }
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        private struct Ctlparam
        {
            public IntPtr hWnd;
            public IntPtr param;
        }
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        private struct MOUSEHOOKSTRUCT
        {
            public POINT pt;
            public int hWnd;
            public int wHitTestCode;
            public int dwExtraInfo;
        }

        /// <summary>
        /// Thread-local mouse hook. While both module lists are visible it takes over mouse
        /// messages over the selected list. It also does so over the available list, but only when
        /// the selected list holds more rows than one page.
        /// </summary>
        private IntPtr MouseHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            Ctlparam prm;
            // lParam points to a MOUSEHOOKSTRUCT for WH_MOUSE. It is read before the nCode test,
            // so the read also happens on calls that are only passed on.
            MOUSEHOOKSTRUCT MyMouseHookStruct = (MOUSEHOOKSTRUCT)System.Runtime.InteropServices.Marshal.PtrToStructure(
                                                lParam, typeof(MOUSEHOOKSTRUCT));

            try
            {
                // Windows requires a negative nCode to be passed straight on without processing.
                // Do not move this test below the struct handling.
                if (nCode < 0)
                    return CallNextHookEx(hMouseHook, nCode, wParam, lParam);
                else if (sprdSelected.Visible == true &&
                    sprdSelect.Visible == true)
                {
                    prm.hWnd = (IntPtr)MyMouseHookStruct.hWnd;
                    prm.param = lParam;

                    IntPtr hoverWindow = WindowFromPoint(MyMouseHookStruct.pt.X,
                                                         MyMouseHookStruct.pt.Y);
                    // Maximum + 1 is the row count of the scroll range. The extra condition routes
                    // wheel input from the left list only when the right list can actually scroll.
                    if (hoverWindow == sprdSelected.Handle ||
                                                                      (hoverWindow == sprdSelect.Handle &&
                         (sprdSelected.VerticalScrollBar.Maximum + 1) > sprdSelected.VerticalScrollBar.PageSize))
                        return SendMessage((IntPtr)MyMouseHookStruct.hWnd, (int)MyMouseHookStruct.wHitTestCode, (int)wParam, (int)prm.param);
                    else
                        return CallNextHookEx(hMouseHook, nCode, wParam, lParam);
                }
                else
                {
                    return CallNextHookEx(hMouseHook, nCode, wParam,
                                          lParam);
                }

            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("AccountAnalysisCtrl.cs  MouseHookProc()  Exception = " + ex.Message);
                // Any failure is logged and the message is still passed on, so the rest of the
                // hook chain keeps working.
                return CallNextHookEx(hMouseHook, nCode, wParam, lParam);
            }
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern IntPtr CallNextHookEx(IntPtr hHook, int ncode, IntPtr wParam, IntPtr IParam);
        private void sprdSelectedEnterMouseCapture()
        {
            // The delegate is kept in a field so the garbage collector cannot reclaim it while
            // Windows still holds the hook pointer.
            MouseHookProcedure = new HookProc(MouseHookProc);
            // A zero module handle together with the current thread id installs the hook for this
            // UI thread only.
            hMouseHook = SetWindowsHookEx(WH_MOUSE, MouseHookProcedure, IntPtr.Zero, GetCurrentThreadId());
        }
        private void sprdSelectedExitMouseCapture()
        {
            // Unhooks only when a hook handle was obtained.
            if ((IntPtr)hMouseHook != IntPtr.Zero)
                UnhookWindowsHookEx(hMouseHook);
        }
        #endregion

        #region Events
		/// <summary>
		/// Rebuilds the module list layout on entry, once a review has been loaded into them.
		/// </summary>
		private void AccountAnalysisCtrl_Enter(object sender, System.EventArgs e)
		{
            if (_selectedMods != null)
                RefreshData();
        }

        /// <summary>
        /// Leaving the panel with unsaved analysis changes asks to save them. Yes saves and No
        /// drops them, and either closes the panel, handing on the control that was clicked.
        /// Cancel (or a save refused by the date checks) keeps the panel, and the host is told
        /// where the unsaved changes are.
        /// </summary>
        public void AccountAnalysisCtrl_Validating(object sender, CancelEventArgs e)
        {
            if (!btnSave.Enabled)
                return;
            Control clicked = findOpt != null ? findOpt(Control.MousePosition) : null;
            DialogResult answer = DMICustomMessageBox.DMIMessageBox.Show(this, "The current analysis data has changed.  Save? ", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (answer == DialogResult.Yes)
            {
                btnSave_Click(clicked, null);
                // A save stopped by a date check keeps the panel and its changes.
                if (btnSave.Enabled)
                {
                    if (CancelExit != null) CancelExit(this);
                    e.Cancel = true;
                }
            }
            else if (answer == DialogResult.No)
            {
                _IC.DMIAcctAnal.RejectChanges();
                btnSave.Enabled = false;
                if (Close != null) Close(clicked);
            }
            else
            {
                if (CancelExit != null) CancelExit(this);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// After the combo closes, focus moves to column 2 of the selected row in edit mode. The
        /// row is taken from the first selection range, so a selection must exist.
        /// </summary>
        private void AdtApprEmpNC_cboClosed(object sender, EventArgs e)
        {
            if (sender == this.sprdModTasks)
            {
                int r = this.sprdModTasks.ActiveSheet.GetSelection(0).Row;
                this.sprdModTasks.ActiveSheet.ActiveRowIndex = r;
                this.sprdModTasks.ActiveSheet.ActiveColumnIndex = 2;
                this.sprdModTasks.BringToFront();
                this.sprdModTasks.ActiveSheet.SetActiveCell(r, 2);
                this.sprdModTasks.ActiveSheet.SetActiveCell(r, 2, true);
            }
        }
        private void AdtApprTextNC_txtChanged(object sender, EventArgs e)
        {
        }
        private void AdtApprEmp_cboClosed(object sender, EventArgs e)
        {
            if (sender == this.sprdStrtTasks)
            {
                int r = this.sprdStrtTasks.ActiveSheet.GetSelection(0).Row;
                this.sprdStrtTasks.ActiveSheet.ActiveRowIndex = r;
                this.sprdStrtTasks.ActiveSheet.ActiveColumnIndex = 2;
                this.sprdStrtTasks.BringToFront();
                this.sprdStrtTasks.ActiveSheet.SetActiveCell(r, 2);
                this.sprdStrtTasks.ActiveSheet.SetActiveCell(r, 2, true);
            }
            else if (sender == this.sprdWPTasks)
            {
                int r = this.sprdWPTasks.ActiveSheet.GetSelection(0).Row;
                this.sprdWPTasks.ActiveSheet.ActiveRowIndex = r;
                this.sprdWPTasks.ActiveSheet.ActiveColumnIndex = 2;
                this.sprdWPTasks.BringToFront();
                this.sprdWPTasks.ActiveSheet.SetActiveCell(r, 2);
                this.sprdWPTasks.ActiveSheet.SetActiveCell(r, 2, true);
            }
        }
        /// <summary>
        /// Delete in column 3 clears that cell on whichever task sheet raised the key.
        /// </summary>
        private void AdtApprEmpNC_KeyDown(object sender, KeyEventArgs e)
        {
            int col = 0;
            int row = 0;
            Control eSender = (Control)sender;

            if (eSender == this.sprdStrtTasks)
            {
                col = this.sprdStrtTasks.ActiveSheet.ActiveColumnIndex;
                row = this.sprdStrtTasks.ActiveSheet.ActiveRowIndex;
            }
            else if (eSender == this.sprdModTasks)
            {
                col = this.sprdModTasks.ActiveSheet.ActiveColumnIndex;
                row = this.sprdModTasks.ActiveSheet.ActiveRowIndex;
            }
            else if (eSender == this.sprdWPTasks)
            {
                col = this.sprdWPTasks.ActiveSheet.ActiveColumnIndex;
                row = this.sprdWPTasks.ActiveSheet.ActiveRowIndex;
            }

            if ((col == 3) &&
                (e.KeyCode == Keys.Delete))
            {
                if (eSender == this.sprdStrtTasks)
                {
                    this.sprdStrtTasks.ActiveSheet.Cells[row, 3].Value = string.Empty;
                }
                else if (eSender == this.sprdModTasks)
                {
                    this.sprdModTasks.ActiveSheet.Cells[row, 3].Value = string.Empty;
                }
                else if (eSender == this.sprdWPTasks)
                {
                    this.sprdWPTasks.ActiveSheet.Cells[row, 3].Value = string.Empty;
                }
            }
        }
        private void chkViewAll_CheckedChanged(object sender, System.EventArgs e)
        {
            toggleSelectList();
        }

        /// <summary>
        /// Floats or docks the panel through the host, which also swaps the label's glyph.
        /// </summary>
        private void lblFloat_Click(object sender, System.EventArgs e)
        {
            if (floatdock != null) floatdock();
        }
        private void lblFloat_MouseHover(object sender, System.EventArgs e) { this.Cursor = Cursors.Hand; }
        private void lblFloat_MouseLeave(object sender, System.EventArgs e) { this.Cursor = Cursors.Default; }

		/// <summary>
		/// Undocks and closes the panel. The floater calls it when its window is closed.
		/// </summary>
		public void btnClose_Click(object sender, System.EventArgs e) 
		{
            Dock = DockStyle.None;
            if (Close != null) Close(null);
		}

		/// <summary>
		/// Drops the unsaved analysis changes and closes the panel, on Yes only. A caller that
		/// passes the string "Not Closing" has already asked the user; it is not asked again and
		/// the panel stays open. btnSaveClicked is cleared, so it is false after a cancel.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e) 
		{
			if(sender is string || DMICustomMessageBox.DMIMessageBox.Show(this, "Are you sure you want to lose any changes to the current analysis?",
				"Account Analysis: Dirty Check", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) 
			{
				_IC.DMIAcctAnal.RejectChanges();
				btnSave.Enabled = false;
				btnSaveClicked = false;
				if (!(sender is string) && Close != null) this.Close(null);
			}
		}
		/// <summary>
		/// Checks the dates, writes the review fields into the current review and saves every
		/// pending account analysis change to the client file, then closes the panel. A caller
		/// that passes the string "Not Closing" keeps the panel open; a control passed as sender
		/// (the one clicked when leaving) is handed on to the host.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
            if (ddbStart.IntDateYYYYMMDD > 0)
            {
                // An empty end date takes the start date. An end before the start stops the save.
                if (ddbEnd.IntDateYYYYMMDD == 0)
                {
                    ddbEnd.IntDateYYYYMMDD = ddbStart.IntDateYYYYMMDD;
                }
                else if (ddbEnd.IntDateYYYYMMDD < ddbStart.IntDateYYYYMMDD)
                {
                    DMICustomMessageBox.DMIMessageBox.Show(this, "End Date Has to Be Grater than or Equal to Start Date.", "Invalid End Date.",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            else
            {
                ddbStart.Focus();
                DMICustomMessageBox.DMIMessageBox.Show(this, "End Date has to be after Start Date.", "Invalid Start Date.",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            UpdateOtherText();
            DataSet acctAnalSet = _IC.DMIAcctAnal;
            DataSet saveSet = _IC.DMIGeneral;
            int result = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref acctAnalSet, ref saveSet);
            if (result != 0)
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, "Error updating Account Analysis data.  Please call Support.  Error code: " + result,
                    "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            btnSave.Enabled = false;
            btnSaveClicked = true;
            if (sender is string)
                return;
            this.Dock = DockStyle.None;
            if (Close != null) this.Close(sender == btnSave ? null : sender as Control);
        }

        /// <summary>
        /// Chooses every selected module and removes them as btnRemove does.
        /// </summary>
        private void btmRemoveAll_Click(object sender, System.EventArgs e)
        {
            selectedMod.Clear();
            foreach (AccAnalData.SelectedModulesRow cSlmods in _selectedMods)
                selectedMod.Add(cSlmods.ModNo);
            btnRemove_Click(sender, e);
        }
        /// <summary>
        /// Moves the modules chosen in the selected list back to the available list. Their
        /// periods and module tasks leave the review (UpdateAccAnalTables).
        /// </summary>
        private void btnRemove_Click(object sender, System.EventArgs e)
        {
            foreach (int iModNo in selectedMod)
            {
                AccAnalData.SelectedModulesRow cSlmods = _selectedMods.FindByReviewNoModNo(_currentReviewNo, iModNo);
                AccAnalData.SelectModulesRow cSModules = _selectMods.NewSelectModulesRow();
                cSModules.ReviewNo = cSlmods.ReviewNo;
                cSModules.ModNo = cSlmods.ModNo;
                cSModules.IDNo = cSlmods.IDNo;
                cSModules.SortKey = cSlmods.SortKey;
                cSModules.TaxType = cSlmods.TaxType;
                cSModules.Period = cSlmods.Period;
                cSModules.ModDesc = cSlmods.ModDesc;
                cSModules.Selected = cSlmods.Selected;
                cSModules.View = cSlmods.View;
                _selectMods.AddSelectModulesRow(cSModules);
                cSlmods.Delete();
            }
            _selectMods.AcceptChanges();
            _selectedMods.AcceptChanges();
            selectedMod.Clear();
            this.sprdSelected_Sheet1.ClearSelection();
            this.sprdSelect_Sheet1.SortRows(3, true, false);
            btnRemove.Enabled = false;
            RefreshData();
            UpdateAccAnalTables();
            SetRviewModSelect();
            ProcessViewAllChange();
            DataChanged();
        }
        /// <summary>
        /// Chooses every available module and adds them as btnAdd does.
        /// </summary>
        private void btnAddAll_Click(object sender, System.EventArgs e)
        {
            selectMod.Clear();
            foreach (AccAnalData.SelectModulesRow cSModules in _selectMods)
                selectMod.Add(cSModules.ModNo);
            btnAdd_Click(sender, e);
        }

        /// <summary>
        /// Selects or unselects every period in the period selector. The grids are disabled while
        /// this runs and are always re-enabled in finally, even after a swallowed exception.
        /// </summary>
        private void btnCheckAll_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.UseWaitCursor = true;
                this.sprdStrtTasks.Enabled = false;
                this.sprdModTasks.Enabled = false;
                this.sprdWPTasks.Enabled = false;
                _reviewModSelect.SelectUnselect();
            }
            catch 
            {
            } 
            finally
            {
                this.UseWaitCursor = false;
                this.sprdStrtTasks.Enabled = true;
                this.sprdModTasks.Enabled = true;
                this.sprdWPTasks.Enabled = true;
            }

        }

        /// <summary>
        /// The two lists keep only one selection between them. Selecting in one clears the other.
        /// The modules chosen in a list are what Add (or Remove) moves, and the button is enabled
        /// while any are chosen.
        /// </summary>
        private void sprdSelect_SelectionChanged(object sender, FarPoint.Win.Spread.SelectionChangedEventArgs e)
		{
			if(sprdSelected.Visible == true)
				sprdSelected.ActiveSheet.RemoveSelection(0);
			selectedMod.Clear();
			btnRemove.Enabled = false;
			selectMod.Clear();
			foreach (FarPoint.Win.Spread.Row r in sprdSelect_Sheet1.Rows)
				if (sprdSelect_Sheet1.IsSelected(r.Index, _cIDNo))
					selectMod.Add(Convert.ToInt32(sprdSelect_Sheet1.Cells[r.Index, _cModNo].Value));
			btnAdd.Enabled = selectMod.Count > 0;
		}

		private void sprdSelected_SelectionChanged(object sender, FarPoint.Win.Spread.SelectionChangedEventArgs e)
		{
			if(sprdSelect.Visible == true)
				sprdSelect.ActiveSheet.RemoveSelection(0);
			selectMod.Clear();
			btnAdd.Enabled = false;
			selectedMod.Clear();
			foreach (FarPoint.Win.Spread.Row r in sprdSelected_Sheet1.Rows)
				if (sprdSelected_Sheet1.IsSelected(r.Index, _cIDNo))
					selectedMod.Add(Convert.ToInt32(sprdSelected_Sheet1.Cells[r.Index, _cModNo].Value));
			btnRemove.Enabled = selectedMod.Count > 0;
		}

        /// <summary>
        /// Edits of the review fields mark the analysis changed; loading a review does not.
        /// UpdateOtherText writes them into the review.
        /// </summary>
        private void txtComment_TextChanged(object sender, System.EventArgs e)
        {
            if (!_loading) DataChanged();
        }
        private void txtRevewDesc_TextChanged(object sender, System.EventArgs e) { if (!_loading) DataChanged(); }
        private void txtReviewerName_TextChanged(object sender, System.EventArgs e) { if (!_loading) DataChanged(); }
        private void txtQAName_TextChanged(object sender, System.EventArgs e) { if (!_loading) DataChanged(); }
        private void ddbStart_TextChanged(object sender, System.EventArgs e) { if (!_loading) DataChanged(); }
        private void ddbEnd_TextChanged(object sender, System.EventArgs e) { if (!_loading) DataChanged(); }
        private void ddbQAdt_TextChanged(object sender, System.EventArgs e) { if (!_loading) DataChanged(); }

        /// <summary>
        /// A status picked in the status column (2) of the set-up task grid is shown in regular type, as
        /// set by hand, and stored by updateReviewed.
        /// </summary>
        private void sprdStrtTasks_ComboCloseUp(object sender, EditorNotifyEventArgs e)
        {
            if (e.Column == 2)
            {
                this.sprdStrtTasks.ActiveSheet.Cells[e.Row, e.Column].Value = StatusList[((FarPoint.Win.FpCombo)e.EditingControl).SelectedIndex];
                SetCellFont(this.sprdStrtTasks.ActiveSheet.Cells[e.Row, e.Column], false);
                updateReviewed();
            }
        }


        /// <summary>
        /// A status picked in the status column (3) of the module task grid is shown in regular type, as
        /// set by hand, and stored by updateReviewed.
        /// </summary>
        private void sprdModTasks_ComboCloseUp(object sender, EditorNotifyEventArgs e)
        {
            if (e.Column == 3)
            {
                this.sprdModTasks.ActiveSheet.Cells[e.Row, e.Column].Value = StatusList[((FarPoint.Win.FpCombo)e.EditingControl).SelectedIndex];
                SetCellFont(this.sprdModTasks.ActiveSheet.Cells[e.Row, e.Column], false);
                updateReviewed();
            }
        }


        /// <summary>
        /// A status picked in the status column (2) of the wrap-up task grid is shown in regular type, as
        /// set by hand, and stored by updateReviewed.
        /// </summary>
        private void sprdWPTasks_ComboCloseUp(object sender, EditorNotifyEventArgs e)
        {
            if (e.Column == 2)
            {
                this.sprdWPTasks.ActiveSheet.Cells[e.Row, e.Column].Value = StatusList[((FarPoint.Win.FpCombo)e.EditingControl).SelectedIndex];
                SetCellFont(this.sprdWPTasks.ActiveSheet.Cells[e.Row, e.Column], false);
                updateReviewed();
            }
        }

        private void sprdParams_CellClick(object sender, FarPoint.Win.Spread.CellClickEventArgs e)
        {
            // Column 4 holds the value editors set up by setSprdParamsCombox, so one click opens
            // them.
            if (e.Column == this.sprdParams_Sheet1.Columns.Get(4).Index)
            {
                this.sprdParams.ActiveSheet.SetActiveCell(e.Row, e.Column);
                this.sprdParams.ActiveSheet.SetActiveCell(e.Row, e.Column, true);
            }
        }

        #endregion Events

        #region Helper_Functions
        /// <summary>
        /// The date box reports every entry here; "OK" is a valid date. Otherwise the box's own
        /// reason is the dialog caption. A valid run-to date marks the review changed.
        /// </summary>
        private void ddbStart_DmiInvalidDate(object sender, DMIDateBox.DmiInvalidDateArgs e)
        {
            if (e.Message == "OK") return;
            this.ddbStart.Focus();
            DMICustomMessageBox.DMIMessageBox.Show(this, "Please enter or select a Start Date.", e.Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        private void ddbEnd_DmiInvalidDate(object sender, DMIDateBox.DmiInvalidDateArgs e)
        {
            if (e.Message == "OK") return;
            this.ddbEnd.Focus();
            DMICustomMessageBox.DMIMessageBox.Show(this, "Please enter or select an End Date.", e.Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        private void ddbQAdt_DmiInvalidDate(object sender, DMIDateBox.DmiInvalidDateArgs e)
        {
            if (e.Message == "OK") return;
            this.ddbQAdt.Focus();
            DMICustomMessageBox.DMIMessageBox.Show(this, "Please enter or select a QA Date.", e.Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        private void ddbRunTo_DmiInvalidDate(object sender, DMIDateBox.DmiInvalidDateArgs e)
        {
            if (e.Message == "OK")
            {
                if (!_loading) DataChanged();
                return;
            }
            this.ddbRunTo.Focus();
            DMICustomMessageBox.DMIMessageBox.Show(this, "Please enter or select a Run To Date.", e.Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// A View All change made by the user is applied to the module lists and marks the review
        /// changed (ViewMod). While a review loads, LoadReview applies it itself.
        /// </summary>
        private void toggleSelectList()
        {
            if (_loading)
                return;
            ProcessViewAllChange();
            DataChanged();
        }

        #region Sizing functions
        /// <summary>
        /// Works out the per-row height for the given sheet. The starting count is the total rows
        /// of the three task sheets, and only the given sheet's hidden rows are subtracted. When
        /// the rows at the normal height exceed the available space, the height shrinks to fit,
        /// less 3. Example: available 300, 20 rows, rowheight 20. Desired is 400, so dbRowHeight
        /// becomes 300 / 20 - 3 = 12.
        /// </summary>
        private void ReCalcHeightWidth(SheetView sheet)
		{
            retrieved = false;
			int intCurRow;
            int intVisibleRows = sprdStrtTasks_Sheet1.Rows.Count + sprdWPTasks_Sheet1.Rows.Count + sprdModTasks_Sheet1.Rows.Count;
			if (sheet == sprdStrtTasks_Sheet1)
			{
				for (intCurRow = 0;intCurRow < this.sprdStrtTasks_Sheet1.Rows.Count;intCurRow++)
				{
					if (this.sprdStrtTasks_Sheet1.Rows.Get(intCurRow).Visible == false)
						intVisibleRows--;
				}
			}
			else if (sheet == sprdModTasks_Sheet1)
			{
				for (intCurRow = 0;intCurRow < this.sprdModTasks_Sheet1.Rows.Count;intCurRow++)
				{
					if (this.sprdModTasks_Sheet1.Rows.Get(intCurRow).Visible == false)
						intVisibleRows--;
				}
			}
			else if (sheet == sprdWPTasks_Sheet1)
			{
				for (intCurRow = 0;intCurRow < this.sprdWPTasks_Sheet1.Rows.Count;intCurRow++)
				{
					if (this.sprdWPTasks_Sheet1.Rows.Get(intCurRow).Visible == false)
						intVisibleRows--;
				}
			}
			else if (sheet == sprdSelected_Sheet1)
			{
				for (intCurRow = 0;intCurRow < this.sprdSelected_Sheet1.Rows.Count;intCurRow++)
				{
					if (this.sprdSelected_Sheet1.Rows.Get(intCurRow).Visible == false)
						intVisibleRows--;
				}
			}
			else if (sheet == sprdSelect_Sheet1)
			{
				for (intCurRow = 0;intCurRow < this.sprdSelect_Sheet1.Rows.Count;intCurRow++)
				{
					if (this.sprdSelect_Sheet1.Rows.Get(intCurRow).Visible == false)
						intVisibleRows--;
				}
			}

			dblDesired = (double)(intVisibleRows * this.rowheight);

			// intVisibleRows of 0 only happens when desired is 0, and then this branch is not
			// taken. So the division never sees zero.
			if (dblAvailable < dblDesired)
				dbRowHeight = (dblAvailable / (intVisibleRows)) - 3;
            else
				dbRowHeight = this.rowheight;
        }
        /// <summary>
        /// Shrinks the spread to fit its rows plus the header. When the columns are narrower than
        /// the spread, the control's spare width is shared across them. Each column gains (Width -
        /// total) / count - 15.1, and the last column also takes the integer remainder less 0.1.
        /// Example: Width 800, total 500, 5 columns. Each column gains 60 - 15.1 = 44.9, and the
        /// remainder is 0.
        /// </summary>
        private void ReCalcHeightWidth(ref FarPoint.Win.Spread.FpSpread pSpread, SheetView pView, ref int pLngNum)
        {
            try
            {
                retrieved = false;
                int cnt = 0;
                int intTop = 0;
                // The header height is taken from the module sheet whatever spread is passed in.
                if ((pSpread.Height - 3) > (pLngNum * rowheight + sprdModTasks_Sheet1.ColumnHeader.Rows[0].Height))
                {
					pSpread.Height = (int)(pLngNum * this.rowheight + sprdModTasks_Sheet1.ColumnHeader.Rows[0].Height + 3);

					//Adjust widths of each column if the total width
					//of columns does not fill the viewport's width
					int intTotWidth = 0;
					for (int intCol = 0; intCol < pSpread.Sheets[0].Columns.Count; intCol++)
						intTotWidth += (int)pSpread.Sheets[0].Columns[intCol].Width;
					if (intTotWidth < pSpread.Width)
					{
						for (int intCol = 0; intCol < pSpread.Sheets[0].Columns.Count; intCol++)
						{
							pSpread.Sheets[0].Columns[intCol].Width +=
								(((int)this.Width - intTotWidth) / pSpread.Sheets[0].Columns.Count) -
								15.1f;

							if (intCol == pSpread.Sheets[0].Columns.Count - 1)
								pSpread.Sheets[0].Columns[intCol].Width +=
									((int)this.Width - intTotWidth) % pSpread.Sheets[0].Columns.Count - 0.1f;
						}
					}
				}
            }
            catch {; }
        }
        #endregion Sizing Functions

        #region Load_Data
        /// <summary>
        /// Loads the current review into every tab (LoadControl).
        /// </summary>
        public void Display()
        {
            LoadControl();
        }

        /// <summary>
        /// Searches column 4 tags in the set-up, then module, then wrap-up sheets, and returns the
        /// matching row. The first null tag in any sheet returns 0 at once. 0 also means not found,
        /// so callers cannot tell it from a match on row 0.
        /// </summary>
        private int FindRowBasedOnValueInTag(string pValue)
        {
            for (int i = 0; i < sprdStrtTasks_Sheet1.RowCount; i++)
            {
                if (sprdStrtTasks_Sheet1.Cells[i, 4].Tag != null)
                {
                    if (sprdStrtTasks_Sheet1.Cells[i, 4].Tag.ToString() == pValue)
                        return i;
                }
                else
                    return 0;
            }
            for (int i = 0; i < sprdModTasks_Sheet1.RowCount; i++)
            {
                if (sprdModTasks_Sheet1.Cells[i, 4].Tag != null)
                {
                    if (sprdModTasks_Sheet1.Cells[i, 4].Tag.ToString() == pValue)
                    { 
                        // A match on a locked or disabled module row is redirected to the first
                        // unlocked, enabled row with a tag. If there is none, the matched row is
                        // returned.
                        if (sprdModTasks_Sheet1.Cells[i, 0].Locked == false && sprdModTasks_Sheet1.Cells[i, 0].CanFocus == true)
                            return i;
                        else
                        {
                            for (int y = 0; y < sprdModTasks_Sheet1.RowCount; y++)
                            {
                                if (sprdModTasks_Sheet1.Cells[y, 4].Tag != null &&
                                    sprdModTasks_Sheet1.Cells[y, 0].Locked == false &&
                                    sprdModTasks_Sheet1.Cells[y, 0].CanFocus == true)
                                    return y;
                            }
                            return i;
                        }
                    }
                }
                else
                    return 0;
            }
            for (int i = 0; i < sprdWPTasks_Sheet1.RowCount; i++)
            {
                if (sprdWPTasks_Sheet1.Cells[i, 4].Tag != null)
                {
                    if (sprdWPTasks_Sheet1.Cells[i, 4].Tag.ToString() == pValue)
                        return i;
                }
                else
                    return 0;
            }
            return 0;
        }
        /// <summary>
        /// Fills every grid and both module lists from the current review (LoadReview).
        /// </summary>
        private void loadGridsFromMdSet()
        {
            LoadReview(false);
        }


        #endregion Load_Data

        #region Save_Data
        /// <summary>
        /// Stores the statuses shown in the three task grids into the review's general and module
        /// tasks. A status that differs from the stored one is saved with source 0 (set by hand);
        /// for a module task the period's task list and its rolled-up status follow it.
        /// </summary>
        public void updateReviewed()
        {
            bool changed = false;
            foreach (SheetView sheet in new SheetView[] { sprdStrtTasks_Sheet1, sprdWPTasks_Sheet1 })
            {
                foreach (FarPoint.Win.Spread.Row r in sheet.Rows)
                {
                    dsAcctAnal.GeneralTasksRow gt = _IC.DMIAcctAnal.GeneralTasks.FindByReviewNoTaskNo(_currentReviewNo, Convert.ToInt32(sheet.Cells[r.Index, 0].Value));
                    int statCD = Convert.ToInt32(StatusData[Array.IndexOf(StatusList, Convert.ToString(sheet.Cells[r.Index, 2].Value))]);
                    if (gt.StatCD != statCD)
                    {
                        gt.StatCD = statCD;
                        gt.StatSource = 0;
                        changed = true;
                    }
                }
            }

            foreach (FarPoint.Win.Spread.Row r in sprdModTasks_Sheet1.Rows)
            {
                int modNo = Convert.ToInt32(sprdModTasks_Sheet1.Cells[r.Index, 0].Value);
                int taskNo = Convert.ToInt32(sprdModTasks_Sheet1.Cells[r.Index, 1].Value);
                string status = Convert.ToString(sprdModTasks_Sheet1.Cells[r.Index, 3].Value);
                dsAcctAnal.ModuleTasksRow mt = _IC.DMIAcctAnal.ModuleTasks.FindByReviewNoTaskNoModNo(_currentReviewNo, taskNo, modNo);
                int statCD = Convert.ToInt32(StatusData[Array.IndexOf(StatusList, status)]);
                if (mt.StatCD != statCD)
                {
                    mt.StatCD = statCD;
                    mt.StatSource = 0;
                    _modTasks.FindByModNoTaskNo(modNo, taskNo).Status = status;
                    _modTasks.FindByModNoTaskNo(modNo, taskNo).StatSource = 0;
                    CheckModuleStatus(modNo);
                    changed = true;
                }
            }

            if (changed)
                DataChanged();
        }

        /// <summary>
        /// Maps one task row to the text that goes into bool.Parse. A cell value of "0" with tag
        /// "N/A" gives "True" only for row 0, the header row of the sheet. Other N/A rows get "",
        /// so bool.Parse throws and the caller's catch leaves IsReviewed as it was. A value of "1"
        /// with tag "0" gives "True" only while column 0 of the sheet is locked. Any other pairing
        /// leaves result as the caller seeded it: "" for a visible row, "0" for a hidden row, and
        /// both make bool.Parse throw.
        /// </summary>
        private void calcValue(int intRow, string value, string tag, ref string result, int type, FpSpread spread)
        {
            if (value == "0" && tag == "N/A")
            {
                if (type == 1 && intRow == 0)
                    result = "True";
                else if (type == 0 && intRow == 0)
                    result = "True";
                else
                    result = "";
            }
            else if (value == "1" && tag == "0" && spread.ActiveSheet.Columns.Get(0).Locked == true)
            {
                result = "True";
            }
        }
        #endregion Save_Data

        #region Review_State
        /// <summary>
        /// Marks the analysis as changed. Save stays enabled until a save, a cancel or a reload.
        /// </summary>
        public void DataChanged()
        {
            btnSave.Enabled = true;
        }

        /// <summary>
        /// Writes the Analysis Parameters fields (dates, description, names, comment), the run-to
        /// date and View All into the current review.
        /// </summary>
        private void UpdateOtherText()
        {
            dsAcctAnal.ReviewRow rv = _IC.DMIAcctAnal.Review.FindByReviewNo(_currentReviewNo);
            rv.StartDT = ddbStart.IntDateYYYYMMDD;
            rv.EndDT = ddbEnd.IntDateYYYYMMDD;
            rv.ReviewDesc = txtRevewDesc.Text;
            rv.ReviewerName = txtReviewerName.Text;
            rv.QAName = txtQAName.Text;
            rv.QADT = ddbQAdt.IntDateYYYYMMDD;
            rv.Comment = txtComment.Text;
            rv.RunToDT = ddbRunTo.IntDateYYYYMMDD;
            rv.ViewMod = chkViewAll.Checked ? 1 : 0;
        }

        /// <summary>
        /// A status set by an analysis tool (flag true, StatSource 1) is shown in italics, one set
        /// by hand in regular type.
        /// </summary>
        private void SetCellFont(Cell cell, bool flag)
        {
            cell.Font = new Font("Arial", 9, flag ? FontStyle.Italic : FontStyle.Regular);
        }

        /// <summary>
        /// Rolls the module's task statuses up into the period's status, by the rule LoadReview
        /// uses, and shows it in the period selector, whose current period is this module.
        /// </summary>
        private void CheckModuleStatus(int ModNo)
        {
            bool issue = false;
            bool done = false;
            foreach (DataRow dr in _modTasks.Select("ModNo=" + ModNo))
            {
                AccAnalData.ModTaskListRow mt = (AccAnalData.ModTaskListRow)dr;
                if (mt.Status == "Issue")
                {
                    issue = true;
                    break;
                }
                if (mt.Status == "Done")
                {
                    done = true;
                    continue;
                }
                if (mt.Status != "N/A")
                    done = false;
            }
            string status = issue ? "Issue" : done ? "Done" : "Open";
            _selectedMods.FindByReviewNoModNo(_currentReviewNo, ModNo).Status = status;
            _reviewModSelect.SetStatus(status);
        }

        /// <summary>
        /// True once the current review holds work: a selected period or a general task whose
        /// status has left the starting code 1.
        /// </summary>
        private bool PartialReviewExistsInControl()
        {
            return _selectedMods.Count > 0 ||
                   _IC.DMIAcctAnal.GeneralTasks.Select("ReviewNo=" + _currentReviewNo + " and StatCD <> 1").Length > 0;
        }

        /// <summary>
        /// Applies View All. When it is off, modules whose View flag is 0 are hidden in the
        /// available list and in the period selector.
        /// </summary>
        private void ProcessViewAllChange()
        {
            foreach (FarPoint.Win.Spread.Row r in sprdSelect_Sheet1.Rows)
                r.Visible = chkViewAll.Checked || Convert.ToInt32(sprdSelect_Sheet1.Cells[r.Index, _View].Value) != 0;
            _reviewModSelect.SetView(chkViewAll.Checked);
        }
        #endregion Review_State

        #endregion Helper_Functions

        #region ToolTips
        /// <summary>
        /// Reloads the module task grid for the period shown in the period selector.
        /// </summary>
        private void rdoALLMods_CheckedChanged(object sender, EventArgs e)
        {
            _reviewModSelect_selectMod(_reviewModSelect.CurrentMod);
        }
        #endregion ToolTips

        #region Component Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountAnalysisCtrl));
            this.pnlHead = new System.Windows.Forms.Panel();
            this.lblFloat = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.pnlBody = new System.Windows.Forms.Panel();
            this.tbAAS = new System.Windows.Forms.TabControl();
            this.SetUpTasks = new System.Windows.Forms.TabPage();
            this.sprdStrtTasks = new FarPoint.Win.Spread.FpSpread();
            this.sprdStrtTasks_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.pnlModSelect = new System.Windows.Forms.Panel();
            this.pnlReviewSelect = new System.Windows.Forms.Panel();
            this.ModuleTasks = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rdoCurrMod = new System.Windows.Forms.RadioButton();
            this.rdoALLMods = new System.Windows.Forms.RadioButton();
            this.sprdModTasks = new FarPoint.Win.Spread.FpSpread();
            this.sprdModTasks_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.pnlMdSlModTsk = new System.Windows.Forms.Panel();
            this.pnlRvwSelModTsk = new System.Windows.Forms.Panel();
            this.WrapUpTasks = new System.Windows.Forms.TabPage();
            this.sprdWPTasks = new FarPoint.Win.Spread.FpSpread();
            this.sprdWPTasks_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.pnlMdSlWP = new System.Windows.Forms.Panel();
            this.pnlRvwSlWP = new System.Windows.Forms.Panel();
            this.ReviewParams = new System.Windows.Forms.TabPage();
            this.txtComment = new System.Windows.Forms.RichTextBox();
            this.chkSetTaskStatus = new System.Windows.Forms.CheckBox();
            this.btmRemoveAll = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAddAll = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.sprdSelected = new FarPoint.Win.Spread.FpSpread();
            this.sprdSelected_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.sprdSelect = new FarPoint.Win.Spread.FpSpread();
            this.sprdSelect_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.chkViewAll = new System.Windows.Forms.CheckBox();
            this.txtQAName = new System.Windows.Forms.TextBox();
            this.ddbQAdt = new IxdaRix.DMIDateBox();
            this.lblQAdt = new System.Windows.Forms.Label();
            this.txtReviewerName = new System.Windows.Forms.TextBox();
            this.txtRevewDesc = new System.Windows.Forms.TextBox();
            this.ddbEnd = new IxdaRix.DMIDateBox();
            this.ddbStart = new IxdaRix.DMIDateBox();
            this.lblEndDt = new System.Windows.Forms.Label();
            this.lblAvailable = new System.Windows.Forms.Label();
            this.lblSelected = new System.Windows.Forms.Label();
            this.lblReviewDesc = new System.Windows.Forms.Label();
            this.lblReviewerName = new System.Windows.Forms.Label();
            this.lblQAname = new System.Windows.Forms.Label();
            this.lblComment = new System.Windows.Forms.Label();
            this.lblstartdt = new System.Windows.Forms.Label();
            this.Utilities = new System.Windows.Forms.TabPage();
            this.col154sizer = new System.Windows.Forms.Label();
            this.col210sizer = new System.Windows.Forms.Label();
            this.col200h20sizer = new System.Windows.Forms.Label();
            this.col30sizer = new System.Windows.Forms.Label();
            this.col40sizer = new System.Windows.Forms.Label();
            this.col70h20sizer = new System.Windows.Forms.Label();
            this.col222sizer = new System.Windows.Forms.Label();
            this.col25sizer = new System.Windows.Forms.Label();
            this.col35sizer = new System.Windows.Forms.Label();
            this.ddbSOLWindow = new IxdaRix.DMIDateBox();
            this.lblSolWindow = new System.Windows.Forms.Label();
            this.lblSysDef = new System.Windows.Forms.Label();
            this.sprdParams = new FarPoint.Win.Spread.FpSpread();
            this.sprdParams_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.pnlOpt = new System.Windows.Forms.Panel();
            this.rdoPDF = new System.Windows.Forms.RadioButton();
            this.rdoPrint = new System.Windows.Forms.RadioButton();
            this.rdoView = new System.Windows.Forms.RadioButton();
            this.col50h19499sizer = new System.Windows.Forms.Label();
            this.pnlBot = new System.Windows.Forms.Panel();
            this.btnCheckAll = new System.Windows.Forms.Button();
            this.lblRunto = new System.Windows.Forms.Label();
            this.ddbRunTo = new IxdaRix.DMIDateBox();
            this.pnlHead.SuspendLayout();
            this.pnlBody.SuspendLayout();
            this.tbAAS.SuspendLayout();
            this.SetUpTasks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprdStrtTasks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdStrtTasks_Sheet1)).BeginInit();
            this.ModuleTasks.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprdModTasks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdModTasks_Sheet1)).BeginInit();
            this.WrapUpTasks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprdWPTasks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdWPTasks_Sheet1)).BeginInit();
            this.ReviewParams.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprdSelected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdSelected_Sheet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdSelect_Sheet1)).BeginInit();
            this.Utilities.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprdParams)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdParams_Sheet1)).BeginInit();
            this.pnlOpt.SuspendLayout();
            this.pnlBot.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlHead
            // 
            this.pnlHead.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlHead.Controls.Add(this.lblFloat);
            this.pnlHead.Controls.Add(this.btnClose);
            this.pnlHead.Controls.Add(this.lblTitle);
            this.pnlHead.Controls.Add(this.btnCancel);
            this.pnlHead.Controls.Add(this.btnSave);
            this.pnlHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHead.Location = new System.Drawing.Point(0, 0);
            this.pnlHead.Name = "pnlHead";
            this.pnlHead.Size = new System.Drawing.Size(848, 29);
            this.pnlHead.TabIndex = 5;
            // 
            // lblFloat
            // 
            this.lblFloat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFloat.Font = new System.Drawing.Font("Wingdings", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.lblFloat.Location = new System.Drawing.Point(820, 3);
            this.lblFloat.Name = "lblFloat";
            this.lblFloat.Size = new System.Drawing.Size(21, 19);
            this.lblFloat.TabIndex = 35;
            this.lblFloat.Text = "x";
            this.lblFloat.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblFloat.Click += new System.EventHandler(this.lblFloat_Click);
            this.lblFloat.MouseLeave += new System.EventHandler(this.lblFloat_MouseLeave);
            this.lblFloat.MouseHover += new System.EventHandler(this.lblFloat_MouseHover);
            // 
            // btnClose
            // 
            this.btnClose.Image = global::InterestNet.Properties.Resources.buttonClose2;
            this.btnClose.Location = new System.Drawing.Point(4, -1);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(26, 26);
            this.btnClose.TabIndex = 34;
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(109, 6);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(104, 13);
            this.lblTitle.TabIndex = 33;
            this.lblTitle.Text = "Account Analysis";
            // 
            // btnCancel
            // 
            this.btnCancel.Image = global::InterestNet.Properties.Resources.CancelSave;
            this.btnCancel.Location = new System.Drawing.Point(64, -1);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(26, 26);
            this.btnCancel.TabIndex = 30;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Image = global::InterestNet.Properties.Resources.SaveBlue;
            this.btnSave.Location = new System.Drawing.Point(34, -1);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(26, 26);
            this.btnSave.TabIndex = 29;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // pnlBody
            // 
            this.pnlBody.Controls.Add(this.tbAAS);
            this.pnlBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBody.Location = new System.Drawing.Point(0, 29);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new System.Drawing.Size(848, 236);
            this.pnlBody.TabIndex = 1;
            // 
            // tbAAS
            // 
            this.tbAAS.Controls.Add(this.SetUpTasks);
            this.tbAAS.Controls.Add(this.ModuleTasks);
            this.tbAAS.Controls.Add(this.WrapUpTasks);
            this.tbAAS.Controls.Add(this.ReviewParams);
            this.tbAAS.Controls.Add(this.Utilities);
            this.tbAAS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbAAS.Location = new System.Drawing.Point(0, 0);
            this.tbAAS.Name = "tbAAS";
            this.tbAAS.SelectedIndex = 0;
            this.tbAAS.Size = new System.Drawing.Size(848, 236);
            this.tbAAS.TabIndex = 0;
            this.tbAAS.SelectedIndexChanged += new System.EventHandler(this.tbAAS_SelectedIndexChanged);
            // 
            // SetUpTasks
            // 
            this.SetUpTasks.BackColor = System.Drawing.Color.Gainsboro;
            this.SetUpTasks.Controls.Add(this.sprdStrtTasks);
            this.SetUpTasks.Controls.Add(this.pnlModSelect);
            this.SetUpTasks.Controls.Add(this.pnlReviewSelect);
            this.SetUpTasks.Location = new System.Drawing.Point(4, 22);
            this.SetUpTasks.Name = "SetUpTasks";
            this.SetUpTasks.Padding = new System.Windows.Forms.Padding(3);
            this.SetUpTasks.Size = new System.Drawing.Size(840, 210);
            this.SetUpTasks.TabIndex = 0;
            this.SetUpTasks.Text = "Set Up Tasks";
            // 
            // sprdStrtTasks
            // 
            this.sprdStrtTasks.AccessibleDescription = "";
            this.sprdStrtTasks.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.sprdStrtTasks.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.sprdStrtTasks.Location = new System.Drawing.Point(8, 45);
            this.sprdStrtTasks.Name = "sprdStrtTasks";
            this.sprdStrtTasks.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] { this.sprdStrtTasks_Sheet1 });
            this.sprdStrtTasks.Size = new System.Drawing.Size(393, 157);
            this.sprdStrtTasks.TabIndex = 2;
            this.sprdStrtTasks.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.sprdStrtTasks_CellClick);
            this.sprdStrtTasks.ComboCloseUp += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.sprdStrtTasks_ComboCloseUp);
            this.sprdStrtTasks.SetActiveViewport(0, -1, -1);
            // 
            // sprdStrtTasks_Sheet1
            // 
            this.sprdStrtTasks_Sheet1.Reset();
            this.sprdStrtTasks_Sheet1.SheetName = "Sheet1";
            this.sprdStrtTasks_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.sprdStrtTasks_Sheet1.ColumnCount = 5;
            this.sprdStrtTasks_Sheet1.RowCount = 0;
            this.sprdStrtTasks_Sheet1.ActiveColumnIndex = -1;
            this.sprdStrtTasks_Sheet1.ActiveRowIndex = -1;
            this.sprdStrtTasks_Sheet1.RowHeader.Visible = false;
            this.sprdStrtTasks_Sheet1.VerticalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.None);
            this.sprdStrtTasks_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // pnlModSelect
            // 
            this.pnlModSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlModSelect.Location = new System.Drawing.Point(522, 45);
            this.pnlModSelect.Name = "pnlModSelect";
            this.pnlModSelect.Size = new System.Drawing.Size(312, 159);
            this.pnlModSelect.TabIndex = 1;
            // 
            // pnlReviewSelect
            // 
            this.pnlReviewSelect.Location = new System.Drawing.Point(8, 6);
            this.pnlReviewSelect.Name = "pnlReviewSelect";
            this.pnlReviewSelect.Size = new System.Drawing.Size(826, 33);
            this.pnlReviewSelect.TabIndex = 0;
            // 
            // ModuleTasks
            // 
            this.ModuleTasks.BackColor = System.Drawing.Color.Gainsboro;
            this.ModuleTasks.Controls.Add(this.panel1);
            this.ModuleTasks.Controls.Add(this.sprdModTasks);
            this.ModuleTasks.Controls.Add(this.pnlMdSlModTsk);
            this.ModuleTasks.Controls.Add(this.pnlRvwSelModTsk);
            this.ModuleTasks.Location = new System.Drawing.Point(4, 22);
            this.ModuleTasks.Name = "ModuleTasks";
            this.ModuleTasks.Padding = new System.Windows.Forms.Padding(3);
            this.ModuleTasks.Size = new System.Drawing.Size(840, 210);
            this.ModuleTasks.TabIndex = 1;
            this.ModuleTasks.Text = "Module-Specific Tasks";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rdoCurrMod);
            this.panel1.Controls.Add(this.rdoALLMods);
            this.panel1.Location = new System.Drawing.Point(405, 45);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(109, 49);
            this.panel1.TabIndex = 6;
            // 
            // rdoCurrMod
            // 
            this.rdoCurrMod.AutoSize = true;
            this.rdoCurrMod.Location = new System.Drawing.Point(3, 28);
            this.rdoCurrMod.Name = "rdoCurrMod";
            this.rdoCurrMod.Size = new System.Drawing.Size(97, 17);
            this.rdoCurrMod.TabIndex = 1;
            this.rdoCurrMod.Text = "Current Module";
            this.rdoCurrMod.UseVisualStyleBackColor = true;
            // 
            // rdoALLMods
            // 
            this.rdoALLMods.AutoSize = true;
            this.rdoALLMods.Checked = true;
            this.rdoALLMods.Location = new System.Drawing.Point(3, 5);
            this.rdoALLMods.Name = "rdoALLMods";
            this.rdoALLMods.Size = new System.Drawing.Size(79, 17);
            this.rdoALLMods.TabIndex = 0;
            this.rdoALLMods.TabStop = true;
            this.rdoALLMods.Text = "All Modules";
            this.rdoALLMods.UseVisualStyleBackColor = true;
            // 
            // sprdModTasks
            // 
            this.sprdModTasks.AccessibleDescription = "";
            this.sprdModTasks.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.sprdModTasks.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.sprdModTasks.Location = new System.Drawing.Point(6, 45);
            this.sprdModTasks.Name = "sprdModTasks";
            this.sprdModTasks.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] { this.sprdModTasks_Sheet1 });
            this.sprdModTasks.Size = new System.Drawing.Size(393, 149);
            this.sprdModTasks.TabIndex = 4;
            this.sprdModTasks.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.sprdModTasks_CellClick);
            this.sprdModTasks.ComboCloseUp += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.sprdModTasks_ComboCloseUp);
            this.sprdModTasks.SetActiveViewport(0, -1, -1);
            // 
            // sprdModTasks_Sheet1
            // 
            this.sprdModTasks_Sheet1.Reset();
            this.sprdModTasks_Sheet1.SheetName = "Sheet1";
            this.sprdModTasks_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.sprdModTasks_Sheet1.ColumnCount = 5;
            this.sprdModTasks_Sheet1.RowCount = 0;
            this.sprdModTasks_Sheet1.ActiveColumnIndex = -1;
            this.sprdModTasks_Sheet1.ActiveRowIndex = -1;
            this.sprdModTasks_Sheet1.RowHeader.Visible = false;
            this.sprdModTasks_Sheet1.VerticalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.None);
            this.sprdModTasks_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // pnlMdSlModTsk
            // 
            this.pnlMdSlModTsk.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlMdSlModTsk.Location = new System.Drawing.Point(520, 45);
            this.pnlMdSlModTsk.Name = "pnlMdSlModTsk";
            this.pnlMdSlModTsk.Size = new System.Drawing.Size(312, 151);
            this.pnlMdSlModTsk.TabIndex = 3;
            // 
            // pnlRvwSelModTsk
            // 
            this.pnlRvwSelModTsk.Location = new System.Drawing.Point(6, 6);
            this.pnlRvwSelModTsk.Name = "pnlRvwSelModTsk";
            this.pnlRvwSelModTsk.Size = new System.Drawing.Size(826, 33);
            this.pnlRvwSelModTsk.TabIndex = 2;
            // 
            // WrapUpTasks
            // 
            this.WrapUpTasks.BackColor = System.Drawing.Color.Gainsboro;
            this.WrapUpTasks.Controls.Add(this.sprdWPTasks);
            this.WrapUpTasks.Controls.Add(this.pnlMdSlWP);
            this.WrapUpTasks.Controls.Add(this.pnlRvwSlWP);
            this.WrapUpTasks.Location = new System.Drawing.Point(4, 22);
            this.WrapUpTasks.Name = "WrapUpTasks";
            this.WrapUpTasks.Padding = new System.Windows.Forms.Padding(3);
            this.WrapUpTasks.Size = new System.Drawing.Size(840, 210);
            this.WrapUpTasks.TabIndex = 2;
            this.WrapUpTasks.Text = "Wrap-Up Tasks";
            // 
            // sprdWPTasks
            // 
            this.sprdWPTasks.AccessibleDescription = "";
            this.sprdWPTasks.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.sprdWPTasks.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.sprdWPTasks.Location = new System.Drawing.Point(8, 45);
            this.sprdWPTasks.Name = "sprdWPTasks";
            this.sprdWPTasks.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] { this.sprdWPTasks_Sheet1 });
            this.sprdWPTasks.Size = new System.Drawing.Size(393, 149);
            this.sprdWPTasks.TabIndex = 5;
            this.sprdWPTasks.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.sprdWPTasks_CellClick);
            this.sprdWPTasks.ComboCloseUp += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.sprdWPTasks_ComboCloseUp);
            this.sprdWPTasks.SetActiveViewport(0, -1, -1);
            // 
            // sprdWPTasks_Sheet1
            // 
            this.sprdWPTasks_Sheet1.Reset();
            this.sprdWPTasks_Sheet1.SheetName = "Sheet1";
            this.sprdWPTasks_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.sprdWPTasks_Sheet1.ColumnCount = 5;
            this.sprdWPTasks_Sheet1.RowCount = 0;
            this.sprdWPTasks_Sheet1.ActiveColumnIndex = -1;
            this.sprdWPTasks_Sheet1.ActiveRowIndex = -1;
            this.sprdWPTasks_Sheet1.RowHeader.Visible = false;
            this.sprdWPTasks_Sheet1.VerticalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.None);
            this.sprdWPTasks_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // pnlMdSlWP
            // 
            this.pnlMdSlWP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlMdSlWP.Location = new System.Drawing.Point(521, 45);
            this.pnlMdSlWP.Name = "pnlMdSlWP";
            this.pnlMdSlWP.Size = new System.Drawing.Size(312, 151);
            this.pnlMdSlWP.TabIndex = 3;
            // 
            // pnlRvwSlWP
            // 
            this.pnlRvwSlWP.Location = new System.Drawing.Point(7, 6);
            this.pnlRvwSlWP.Name = "pnlRvwSlWP";
            this.pnlRvwSlWP.Size = new System.Drawing.Size(826, 33);
            this.pnlRvwSlWP.TabIndex = 2;
            // 
            // ReviewParams
            // 
            this.ReviewParams.BackColor = System.Drawing.Color.Gainsboro;
            this.ReviewParams.Controls.Add(this.txtComment);
            this.ReviewParams.Controls.Add(this.chkSetTaskStatus);
            this.ReviewParams.Controls.Add(this.btmRemoveAll);
            this.ReviewParams.Controls.Add(this.btnRemove);
            this.ReviewParams.Controls.Add(this.btnAddAll);
            this.ReviewParams.Controls.Add(this.btnAdd);
            this.ReviewParams.Controls.Add(this.sprdSelected);
            this.ReviewParams.Controls.Add(this.sprdSelect);
            this.ReviewParams.Controls.Add(this.chkViewAll);
            this.ReviewParams.Controls.Add(this.txtQAName);
            this.ReviewParams.Controls.Add(this.ddbQAdt);
            this.ReviewParams.Controls.Add(this.lblQAdt);
            this.ReviewParams.Controls.Add(this.txtReviewerName);
            this.ReviewParams.Controls.Add(this.txtRevewDesc);
            this.ReviewParams.Controls.Add(this.ddbEnd);
            this.ReviewParams.Controls.Add(this.ddbStart);
            this.ReviewParams.Controls.Add(this.lblEndDt);
            this.ReviewParams.Controls.Add(this.lblAvailable);
            this.ReviewParams.Controls.Add(this.lblSelected);
            this.ReviewParams.Controls.Add(this.lblReviewDesc);
            this.ReviewParams.Controls.Add(this.lblReviewerName);
            this.ReviewParams.Controls.Add(this.lblQAname);
            this.ReviewParams.Controls.Add(this.lblComment);
            this.ReviewParams.Controls.Add(this.lblstartdt);
            this.ReviewParams.Location = new System.Drawing.Point(4, 22);
            this.ReviewParams.Name = "ReviewParams";
            this.ReviewParams.Padding = new System.Windows.Forms.Padding(3);
            this.ReviewParams.Size = new System.Drawing.Size(840, 210);
            this.ReviewParams.TabIndex = 3;
            this.ReviewParams.Text = "Analysis Parameters";
            // 
            // txtComment
            // 
            this.txtComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.txtComment.Location = new System.Drawing.Point(84, 120);
            this.txtComment.MaxLength = 250;
            this.txtComment.Name = "txtComment";
            this.txtComment.Size = new System.Drawing.Size(278, 73);
            this.txtComment.TabIndex = 14;
            this.txtComment.Text = "";
            this.txtComment.TextChanged += new System.EventHandler(this.txtComment_TextChanged);
            // 
            // chkSetTaskStatus
            // 
            this.chkSetTaskStatus.AutoSize = true;
            this.chkSetTaskStatus.Checked = true;
            this.chkSetTaskStatus.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSetTaskStatus.Location = new System.Drawing.Point(715, 11);
            this.chkSetTaskStatus.Name = "chkSetTaskStatus";
            this.chkSetTaskStatus.Size = new System.Drawing.Size(102, 17);
            this.chkSetTaskStatus.TabIndex = 17;
            this.chkSetTaskStatus.Text = "Set Task Status";
            this.chkSetTaskStatus.UseVisualStyleBackColor = true;
            // 
            // btmRemoveAll
            // 
            this.btmRemoveAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btmRemoveAll.Location = new System.Drawing.Point(690, 170);
            this.btmRemoveAll.Name = "btmRemoveAll";
            this.btmRemoveAll.Size = new System.Drawing.Size(34, 23);
            this.btmRemoveAll.TabIndex = 23;
            this.btmRemoveAll.Text = "<<";
            this.btmRemoveAll.UseVisualStyleBackColor = true;
            this.btmRemoveAll.Click += new System.EventHandler(this.btmRemoveAll_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRemove.Location = new System.Drawing.Point(650, 170);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(34, 23);
            this.btnRemove.TabIndex = 22;
            this.btnRemove.Text = "<";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAddAll
            // 
            this.btnAddAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAddAll.Location = new System.Drawing.Point(483, 170);
            this.btnAddAll.Name = "btnAddAll";
            this.btnAddAll.Size = new System.Drawing.Size(34, 23);
            this.btnAddAll.TabIndex = 21;
            this.btnAddAll.Text = ">>";
            this.btnAddAll.UseVisualStyleBackColor = true;
            this.btnAddAll.Click += new System.EventHandler(this.btnAddAll_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAdd.Location = new System.Drawing.Point(443, 170);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(34, 23);
            this.btnAdd.TabIndex = 20;
            this.btnAdd.Text = ">";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // sprdSelected
            // 
            this.sprdSelected.AccessibleDescription = "";
            this.sprdSelected.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.sprdSelected.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.sprdSelected.Location = new System.Drawing.Point(595, 31);
            this.sprdSelected.Name = "sprdSelected";
            this.sprdSelected.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] { this.sprdSelected_Sheet1 });
            this.sprdSelected.Size = new System.Drawing.Size(212, 130);
            this.sprdSelected.TabIndex = 19;
            this.sprdSelected.SelectionChanged += new FarPoint.Win.Spread.SelectionChangedEventHandler(this.sprdSelected_SelectionChanged);
            this.sprdSelected.SetActiveViewport(0, -1, -1);
            // 
            // sprdSelected_Sheet1
            // 
            this.sprdSelected_Sheet1.Reset();
            this.sprdSelected_Sheet1.SheetName = "Sheet1";
            this.sprdSelected_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.sprdSelected_Sheet1.ColumnCount = 5;
            this.sprdSelected_Sheet1.RowCount = 0;
            this.sprdSelected_Sheet1.ActiveColumnIndex = -1;
            this.sprdSelected_Sheet1.ActiveRowIndex = -1;
            this.sprdSelected_Sheet1.ColumnHeader.Visible = false;
            this.sprdSelected_Sheet1.OperationMode = FarPoint.Win.Spread.OperationMode.ExtendedSelect;
            this.sprdSelected_Sheet1.RowHeader.Visible = false;
            this.sprdSelected_Sheet1.SelectionPolicy = FarPoint.Win.Spread.Model.SelectionPolicy.MultiRange;
            this.sprdSelected_Sheet1.SelectionUnit = FarPoint.Win.Spread.Model.SelectionUnit.Row;
            this.sprdSelected_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // sprdSelect
            // 
            this.sprdSelect.AccessibleDescription = "";
            this.sprdSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.sprdSelect.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.sprdSelect.Location = new System.Drawing.Point(377, 31);
            this.sprdSelect.Name = "sprdSelect";
            this.sprdSelect.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] { this.sprdSelect_Sheet1 });
            this.sprdSelect.Size = new System.Drawing.Size(212, 130);
            this.sprdSelect.TabIndex = 18;
            this.sprdSelect.SelectionChanged += new FarPoint.Win.Spread.SelectionChangedEventHandler(this.sprdSelect_SelectionChanged);
            this.sprdSelect.SetActiveViewport(0, -1, -1);
            // 
            // sprdSelect_Sheet1
            // 
            this.sprdSelect_Sheet1.Reset();
            this.sprdSelect_Sheet1.SheetName = "Sheet1";
            this.sprdSelect_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.sprdSelect_Sheet1.ColumnCount = 5;
            this.sprdSelect_Sheet1.RowCount = 0;
            this.sprdSelect_Sheet1.ActiveColumnIndex = -1;
            this.sprdSelect_Sheet1.ActiveRowIndex = -1;
            this.sprdSelect_Sheet1.ColumnHeader.Visible = false;
            this.sprdSelect_Sheet1.OperationMode = FarPoint.Win.Spread.OperationMode.ExtendedSelect;
            this.sprdSelect_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.sprdSelect_Sheet1.RowHeader.Visible = false;
            this.sprdSelect_Sheet1.SelectionPolicy = FarPoint.Win.Spread.Model.SelectionPolicy.MultiRange;
            this.sprdSelect_Sheet1.SelectionUnit = FarPoint.Win.Spread.Model.SelectionUnit.Row;
            this.sprdSelect_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // chkViewAll
            // 
            this.chkViewAll.AutoSize = true;
            this.chkViewAll.Location = new System.Drawing.Point(496, 11);
            this.chkViewAll.Name = "chkViewAll";
            this.chkViewAll.Size = new System.Drawing.Size(63, 17);
            this.chkViewAll.TabIndex = 16;
            this.chkViewAll.Text = "View All";
            this.chkViewAll.UseVisualStyleBackColor = true;
            this.chkViewAll.CheckedChanged += new System.EventHandler(this.chkViewAll_CheckedChanged);
            // 
            // txtQAName
            // 
            this.txtQAName.Location = new System.Drawing.Point(84, 94);
            this.txtQAName.MaxLength = 30;
            this.txtQAName.Name = "txtQAName";
            this.txtQAName.Size = new System.Drawing.Size(152, 20);
            this.txtQAName.TabIndex = 12;
            this.txtQAName.TextChanged += new System.EventHandler(this.txtQAName_TextChanged);
            // 
            // ddbQAdt
            // 
            this.ddbQAdt.BeepOnError = false;
            this.ddbQAdt.DmiBlankDateAllowed = false;
            this.ddbQAdt.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
            this.ddbQAdt.HidePromptOnLeave = false;
            this.ddbQAdt.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.ddbQAdt.IRSDate = true;
            this.ddbQAdt.Location = new System.Drawing.Point(296, 94);
            this.ddbQAdt.Mask = "00/00/0000";
            this.ddbQAdt.MaxLength = 10;
            this.ddbQAdt.Name = "ddbQAdt";
            this.ddbQAdt.PeriodValue = false;
            this.ddbQAdt.PromptChar = ' ';
            this.ddbQAdt.Size = new System.Drawing.Size(66, 20);
            this.ddbQAdt.TabIndex = 13;
            this.ddbQAdt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ddbQAdt.ValidatingType = null;
            this.ddbQAdt.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.ddbQAdt_DmiInvalidDate);
            this.ddbQAdt.TextChanged += new System.EventHandler(this.ddbQAdt_TextChanged);
            // 
            // lblQAdt
            // 
            this.lblQAdt.AutoSize = true;
            this.lblQAdt.Location = new System.Drawing.Point(242, 97);
            this.lblQAdt.Name = "lblQAdt";
            this.lblQAdt.Size = new System.Drawing.Size(48, 13);
            this.lblQAdt.TabIndex = 12;
            this.lblQAdt.Text = "QA Date";
            // 
            // txtReviewerName
            // 
            this.txtReviewerName.Location = new System.Drawing.Point(84, 66);
            this.txtReviewerName.MaxLength = 30;
            this.txtReviewerName.Name = "txtReviewerName";
            this.txtReviewerName.Size = new System.Drawing.Size(152, 20);
            this.txtReviewerName.TabIndex = 11;
            this.txtReviewerName.TextChanged += new System.EventHandler(this.txtReviewerName_TextChanged);
            // 
            // txtRevewDesc
            // 
            this.txtRevewDesc.Location = new System.Drawing.Point(84, 40);
            this.txtRevewDesc.MaxLength = 50;
            this.txtRevewDesc.Name = "txtRevewDesc";
            this.txtRevewDesc.Size = new System.Drawing.Size(278, 20);
            this.txtRevewDesc.TabIndex = 10;
            this.txtRevewDesc.TextChanged += new System.EventHandler(this.txtRevewDesc_TextChanged);
            // 
            // ddbEnd
            // 
            this.ddbEnd.BeepOnError = false;
            this.ddbEnd.DmiBlankDateAllowed = true;
            this.ddbEnd.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
            this.ddbEnd.HidePromptOnLeave = false;
            this.ddbEnd.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.ddbEnd.IRSDate = true;
            this.ddbEnd.Location = new System.Drawing.Point(292, 12);
            this.ddbEnd.Mask = "00/00/0000";
            this.ddbEnd.MaxLength = 10;
            this.ddbEnd.Name = "ddbEnd";
            this.ddbEnd.PeriodValue = false;
            this.ddbEnd.PromptChar = ' ';
            this.ddbEnd.Size = new System.Drawing.Size(70, 20);
            this.ddbEnd.TabIndex = 9;
            this.ddbEnd.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ddbEnd.ValidatingType = null;
            this.ddbEnd.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.ddbEnd_DmiInvalidDate);
            this.ddbEnd.TextChanged += new System.EventHandler(this.ddbEnd_TextChanged);
            // 
            // ddbStart
            // 
            this.ddbStart.BeepOnError = false;
            this.ddbStart.DmiBlankDateAllowed = false;
            this.ddbStart.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
            this.ddbStart.HidePromptOnLeave = false;
            this.ddbStart.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.ddbStart.IRSDate = true;
            this.ddbStart.Location = new System.Drawing.Point(84, 12);
            this.ddbStart.Mask = "00/00/0000";
            this.ddbStart.MaxLength = 10;
            this.ddbStart.Name = "ddbStart";
            this.ddbStart.PeriodValue = false;
            this.ddbStart.PromptChar = ' ';
            this.ddbStart.Size = new System.Drawing.Size(70, 20);
            this.ddbStart.TabIndex = 8;
            this.ddbStart.ValidatingType = null;
            this.ddbStart.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.ddbStart_DmiInvalidDate);
            this.ddbStart.TextChanged += new System.EventHandler(this.ddbStart_TextChanged);
            // 
            // lblEndDt
            // 
            this.lblEndDt.AutoSize = true;
            this.lblEndDt.Location = new System.Drawing.Point(234, 15);
            this.lblEndDt.Name = "lblEndDt";
            this.lblEndDt.Size = new System.Drawing.Size(52, 13);
            this.lblEndDt.TabIndex = 7;
            this.lblEndDt.Text = "End Date";
            // 
            // lblAvailable
            // 
            this.lblAvailable.AutoSize = true;
            this.lblAvailable.Location = new System.Drawing.Point(384, 12);
            this.lblAvailable.Name = "lblAvailable";
            this.lblAvailable.Size = new System.Drawing.Size(93, 13);
            this.lblAvailable.TabIndex = 6;
            this.lblAvailable.Text = "Available Modules";
            // 
            // lblSelected
            // 
            this.lblSelected.AutoSize = true;
            this.lblSelected.Location = new System.Drawing.Point(603, 12);
            this.lblSelected.Name = "lblSelected";
            this.lblSelected.Size = new System.Drawing.Size(92, 13);
            this.lblSelected.TabIndex = 5;
            this.lblSelected.Text = "Selected Modules";
            // 
            // lblReviewDesc
            // 
            this.lblReviewDesc.AutoSize = true;
            this.lblReviewDesc.Location = new System.Drawing.Point(20, 42);
            this.lblReviewDesc.Name = "lblReviewDesc";
            this.lblReviewDesc.Size = new System.Drawing.Size(60, 13);
            this.lblReviewDesc.TabIndex = 4;
            this.lblReviewDesc.Text = "Description";
            // 
            // lblReviewerName
            // 
            this.lblReviewerName.AutoSize = true;
            this.lblReviewerName.Location = new System.Drawing.Point(8, 67);
            this.lblReviewerName.Name = "lblReviewerName";
            this.lblReviewerName.Size = new System.Drawing.Size(72, 13);
            this.lblReviewerName.TabIndex = 3;
            this.lblReviewerName.Text = "Analyst Name";
            // 
            // lblQAname
            // 
            this.lblQAname.AutoSize = true;
            this.lblQAname.Location = new System.Drawing.Point(27, 97);
            this.lblQAname.Name = "lblQAname";
            this.lblQAname.Size = new System.Drawing.Size(53, 13);
            this.lblQAname.TabIndex = 2;
            this.lblQAname.Text = "QA Name";
            // 
            // lblComment
            // 
            this.lblComment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblComment.AutoSize = true;
            this.lblComment.Location = new System.Drawing.Point(28, 181);
            this.lblComment.Name = "lblComment";
            this.lblComment.Size = new System.Drawing.Size(51, 13);
            this.lblComment.TabIndex = 1;
            this.lblComment.Text = "Comment";
            // 
            // lblstartdt
            // 
            this.lblstartdt.AutoSize = true;
            this.lblstartdt.Location = new System.Drawing.Point(25, 15);
            this.lblstartdt.Name = "lblstartdt";
            this.lblstartdt.Size = new System.Drawing.Size(55, 13);
            this.lblstartdt.TabIndex = 0;
            this.lblstartdt.Text = "Start Date";
            // 
            // Utilities
            // 
            this.Utilities.BackColor = System.Drawing.Color.Gainsboro;
            this.Utilities.Controls.Add(this.col154sizer);
            this.Utilities.Controls.Add(this.col210sizer);
            this.Utilities.Controls.Add(this.col200h20sizer);
            this.Utilities.Controls.Add(this.col30sizer);
            this.Utilities.Controls.Add(this.col40sizer);
            this.Utilities.Controls.Add(this.col70h20sizer);
            this.Utilities.Controls.Add(this.col222sizer);
            this.Utilities.Controls.Add(this.col25sizer);
            this.Utilities.Controls.Add(this.col35sizer);
            this.Utilities.Controls.Add(this.ddbSOLWindow);
            this.Utilities.Controls.Add(this.lblSolWindow);
            this.Utilities.Controls.Add(this.lblSysDef);
            this.Utilities.Controls.Add(this.sprdParams);
            this.Utilities.Controls.Add(this.pnlOpt);
            this.Utilities.Controls.Add(this.col50h19499sizer);
            this.Utilities.Location = new System.Drawing.Point(4, 22);
            this.Utilities.Name = "Utilities";
            this.Utilities.Padding = new System.Windows.Forms.Padding(3);
            this.Utilities.Size = new System.Drawing.Size(840, 210);
            this.Utilities.TabIndex = 4;
            this.Utilities.Text = "Utilities";
            // 
            // col154sizer
            // 
            this.col154sizer.Location = new System.Drawing.Point(562, 3);
            this.col154sizer.Name = "col154sizer";
            this.col154sizer.Size = new System.Drawing.Size(154, 20);
            this.col154sizer.TabIndex = 17;
            this.col154sizer.Text = "label1";
            this.col154sizer.Visible = false;
            // 
            // col210sizer
            // 
            this.col210sizer.Location = new System.Drawing.Point(564, 173);
            this.col210sizer.Name = "col210sizer";
            this.col210sizer.Size = new System.Drawing.Size(210, 20);
            this.col210sizer.TabIndex = 16;
            this.col210sizer.Text = "label1";
            this.col210sizer.Visible = false;
            // 
            // col200h20sizer
            // 
            this.col200h20sizer.Location = new System.Drawing.Point(562, 157);
            this.col200h20sizer.Name = "col200h20sizer";
            this.col200h20sizer.Size = new System.Drawing.Size(200, 18);
            this.col200h20sizer.TabIndex = 15;
            this.col200h20sizer.Text = "label1";
            this.col200h20sizer.Visible = false;
            // 
            // col30sizer
            // 
            this.col30sizer.Location = new System.Drawing.Point(511, 173);
            this.col30sizer.Name = "col30sizer";
            this.col30sizer.Size = new System.Drawing.Size(30, 20);
            this.col30sizer.TabIndex = 14;
            this.col30sizer.Text = "label1";
            this.col30sizer.Visible = false;
            // 
            // col40sizer
            // 
            this.col40sizer.Location = new System.Drawing.Point(456, 173);
            this.col40sizer.Name = "col40sizer";
            this.col40sizer.Size = new System.Drawing.Size(40, 20);
            this.col40sizer.TabIndex = 13;
            this.col40sizer.Text = "label1";
            this.col40sizer.Visible = false;
            // 
            // col70h20sizer
            // 
            this.col70h20sizer.Location = new System.Drawing.Point(402, 173);
            this.col70h20sizer.Name = "col70h20sizer";
            this.col70h20sizer.Size = new System.Drawing.Size(70, 18);
            this.col70h20sizer.TabIndex = 12;
            this.col70h20sizer.Text = "label1";
            this.col70h20sizer.Visible = false;
            // 
            // col222sizer
            // 
            this.col222sizer.Location = new System.Drawing.Point(349, 176);
            this.col222sizer.Name = "col222sizer";
            this.col222sizer.Size = new System.Drawing.Size(222, 19);
            this.col222sizer.TabIndex = 11;
            this.col222sizer.Text = "label1";
            this.col222sizer.Visible = false;
            // 
            // col25sizer
            // 
            this.col25sizer.Location = new System.Drawing.Point(318, 176);
            this.col25sizer.Name = "col25sizer";
            this.col25sizer.Size = new System.Drawing.Size(25, 19);
            this.col25sizer.TabIndex = 10;
            this.col25sizer.Text = "label1";
            this.col25sizer.Visible = false;
            // 
            // col35sizer
            // 
            this.col35sizer.Location = new System.Drawing.Point(268, 176);
            this.col35sizer.Name = "col35sizer";
            this.col35sizer.Size = new System.Drawing.Size(35, 19);
            this.col35sizer.TabIndex = 9;
            this.col35sizer.Text = "label1";
            this.col35sizer.Visible = false;
            // 
            // ddbSOLWindow
            // 
            this.ddbSOLWindow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ddbSOLWindow.BeepOnError = false;
            this.ddbSOLWindow.DmiBlankDateAllowed = false;
            this.ddbSOLWindow.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
            this.ddbSOLWindow.HidePromptOnLeave = false;
            this.ddbSOLWindow.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.ddbSOLWindow.IRSDate = true;
            this.ddbSOLWindow.Location = new System.Drawing.Point(59, 173);
            this.ddbSOLWindow.Mask = "00/00/0000";
            this.ddbSOLWindow.MaxLength = 10;
            this.ddbSOLWindow.Name = "ddbSOLWindow";
            this.ddbSOLWindow.PeriodValue = false;
            this.ddbSOLWindow.PromptChar = ' ';
            this.ddbSOLWindow.Size = new System.Drawing.Size(76, 20);
            this.ddbSOLWindow.TabIndex = 7;
            this.ddbSOLWindow.ValidatingType = null;
            // 
            // lblSolWindow
            // 
            this.lblSolWindow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblSolWindow.AutoSize = true;
            this.lblSolWindow.Location = new System.Drawing.Point(56, 157);
            this.lblSolWindow.Name = "lblSolWindow";
            this.lblSolWindow.Size = new System.Drawing.Size(96, 13);
            this.lblSolWindow.TabIndex = 6;
            this.lblSolWindow.Text = "SOL Window Date";
            // 
            // lblSysDef
            // 
            this.lblSysDef.AutoSize = true;
            this.lblSysDef.Location = new System.Drawing.Point(56, 11);
            this.lblSysDef.Name = "lblSysDef";
            this.lblSysDef.Size = new System.Drawing.Size(155, 13);
            this.lblSysDef.TabIndex = 5;
            this.lblSysDef.Text = "Edit System Default Parameters";
            // 
            // sprdParams
            // 
            this.sprdParams.AccessibleDescription = "sprdParams, Sheet1, Row 0, Column 0, ";
            this.sprdParams.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.sprdParams.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.sprdParams.Location = new System.Drawing.Point(59, 29);
            this.sprdParams.Name = "sprdParams";
            this.sprdParams.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] { this.sprdParams_Sheet1 });
            this.sprdParams.Size = new System.Drawing.Size(585, 125);
            this.sprdParams.TabIndex = 4;
            this.sprdParams.VerticalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.AsNeeded;
            // 
            // sprdParams_Sheet1
            // 
            this.sprdParams_Sheet1.Reset();
            this.sprdParams_Sheet1.SheetName = "Sheet1";
            this.sprdParams_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.sprdParams_Sheet1.ColumnCount = 5;
            this.sprdParams_Sheet1.RowCount = 3;
            this.sprdParams_Sheet1.ColumnHeader.Cells.Get(0, 0).Value = "paramCode";
            this.sprdParams_Sheet1.ColumnHeader.Cells.Get(0, 1).Value = "SortOrder";
            this.sprdParams_Sheet1.ColumnHeader.Cells.Get(0, 2).Value = "Related Task";
            this.sprdParams_Sheet1.ColumnHeader.Cells.Get(0, 3).Value = "Description";
            this.sprdParams_Sheet1.ColumnHeader.Cells.Get(0, 4).Value = "Value";
            this.sprdParams_Sheet1.Columns.Get(0).Label = "paramCode";
            this.sprdParams_Sheet1.Columns.Get(0).Width = 74F;
            this.sprdParams_Sheet1.Columns.Get(2).Label = "Related Task";
            this.sprdParams_Sheet1.Columns.Get(2).Width = 181F;
            this.sprdParams_Sheet1.Columns.Get(3).Label = "Description";
            this.sprdParams_Sheet1.Columns.Get(3).Width = 310F;
            this.sprdParams_Sheet1.Columns.Get(4).Label = "Value";
            this.sprdParams_Sheet1.Columns.Get(4).Width = 200F;
            this.sprdParams_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.sprdParams_Sheet1.RowHeader.Visible = false;
            this.sprdParams_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // pnlOpt
            // 
            this.pnlOpt.Controls.Add(this.rdoPDF);
            this.pnlOpt.Controls.Add(this.rdoPrint);
            this.pnlOpt.Controls.Add(this.rdoView);
            this.pnlOpt.Location = new System.Drawing.Point(713, 39);
            this.pnlOpt.Name = "pnlOpt";
            this.pnlOpt.Size = new System.Drawing.Size(66, 84);
            this.pnlOpt.TabIndex = 3;
            this.pnlOpt.Visible = false;
            // 
            // rdoPDF
            // 
            this.rdoPDF.AutoSize = true;
            this.rdoPDF.Location = new System.Drawing.Point(3, 57);
            this.rdoPDF.Name = "rdoPDF";
            this.rdoPDF.Size = new System.Drawing.Size(46, 17);
            this.rdoPDF.TabIndex = 2;
            this.rdoPDF.Text = "PDF";
            this.rdoPDF.UseVisualStyleBackColor = true;
            // 
            // rdoPrint
            // 
            this.rdoPrint.AutoSize = true;
            this.rdoPrint.Location = new System.Drawing.Point(3, 34);
            this.rdoPrint.Name = "rdoPrint";
            this.rdoPrint.Size = new System.Drawing.Size(55, 17);
            this.rdoPrint.TabIndex = 1;
            this.rdoPrint.Text = "Printer";
            this.rdoPrint.UseVisualStyleBackColor = true;
            // 
            // rdoView
            // 
            this.rdoView.AutoSize = true;
            this.rdoView.Checked = true;
            this.rdoView.Location = new System.Drawing.Point(3, 11);
            this.rdoView.Name = "rdoView";
            this.rdoView.Size = new System.Drawing.Size(48, 17);
            this.rdoView.TabIndex = 0;
            this.rdoView.TabStop = true;
            this.rdoView.Text = "View";
            this.rdoView.UseVisualStyleBackColor = true;
            // 
            // col50h19499sizer
            // 
            this.col50h19499sizer.Location = new System.Drawing.Point(212, 179);
            this.col50h19499sizer.Name = "col50h19499sizer";
            this.col50h19499sizer.Size = new System.Drawing.Size(50, 18);
            this.col50h19499sizer.TabIndex = 8;
            this.col50h19499sizer.Text = "label1";
            this.col50h19499sizer.Visible = false;
            // 
            // pnlBot
            // 
            this.pnlBot.Controls.Add(this.btnCheckAll);
            this.pnlBot.Controls.Add(this.lblRunto);
            this.pnlBot.Controls.Add(this.ddbRunTo);
            this.pnlBot.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBot.Location = new System.Drawing.Point(0, 265);
            this.pnlBot.Name = "pnlBot";
            this.pnlBot.Size = new System.Drawing.Size(848, 37);
            this.pnlBot.TabIndex = 1;
            // 
            // btnCheckAll
            // 
            this.btnCheckAll.Image = ((System.Drawing.Image)(resources.GetObject("btnCheckAll.Image")));
            this.btnCheckAll.Location = new System.Drawing.Point(787, 5);
            this.btnCheckAll.Name = "btnCheckAll";
            this.btnCheckAll.Size = new System.Drawing.Size(20, 20);
            this.btnCheckAll.TabIndex = 35;
            this.btnCheckAll.UseVisualStyleBackColor = true;
            this.btnCheckAll.Click += new System.EventHandler(this.btnCheckAll_Click);
            // 
            // lblRunto
            // 
            this.lblRunto.AutoSize = true;
            this.lblRunto.BackColor = System.Drawing.Color.Transparent;
            this.lblRunto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRunto.Location = new System.Drawing.Point(10, 9);
            this.lblRunto.Name = "lblRunto";
            this.lblRunto.Size = new System.Drawing.Size(49, 13);
            this.lblRunto.TabIndex = 34;
            this.lblRunto.Text = "Run To";
            // 
            // ddbRunTo
            // 
            this.ddbRunTo.BeepOnError = false;
            this.ddbRunTo.DmiBlankDateAllowed = false;
            this.ddbRunTo.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
            this.ddbRunTo.HidePromptOnLeave = false;
            this.ddbRunTo.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.ddbRunTo.IRSDate = true;
            this.ddbRunTo.Location = new System.Drawing.Point(63, 6);
            this.ddbRunTo.Mask = "00/00/0000";
            this.ddbRunTo.MaxLength = 10;
            this.ddbRunTo.Name = "ddbRunTo";
            this.ddbRunTo.PeriodValue = false;
            this.ddbRunTo.PromptChar = ' ';
            this.ddbRunTo.Size = new System.Drawing.Size(80, 20);
            this.ddbRunTo.TabIndex = 0;
            this.ddbRunTo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ddbRunTo.ValidatingType = null;
            this.ddbRunTo.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.ddbRunTo_DmiInvalidDate);
            // 
            // AccountAnalysisCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlBody);
            this.Controls.Add(this.pnlBot);
            this.Controls.Add(this.pnlHead);
            this.Name = "AccountAnalysisCtrl";
            this.Size = new System.Drawing.Size(848, 302);
            this.Enter += new System.EventHandler(this.AccountAnalysisCtrl_Enter);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.AccountAnalysisCtrl_Validating);
            this.pnlHead.ResumeLayout(false);
            this.pnlHead.PerformLayout();
            this.pnlBody.ResumeLayout(false);
            this.tbAAS.ResumeLayout(false);
            this.SetUpTasks.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sprdStrtTasks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdStrtTasks_Sheet1)).EndInit();
            this.ModuleTasks.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprdModTasks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdModTasks_Sheet1)).EndInit();
            this.WrapUpTasks.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sprdWPTasks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdWPTasks_Sheet1)).EndInit();
            this.ReviewParams.ResumeLayout(false);
            this.ReviewParams.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprdSelected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdSelected_Sheet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdSelect_Sheet1)).EndInit();
            this.Utilities.ResumeLayout(false);
            this.Utilities.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprdParams)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdParams_Sheet1)).EndInit();
            this.pnlOpt.ResumeLayout(false);
            this.pnlOpt.PerformLayout();
            this.pnlBot.ResumeLayout(false);
            this.pnlBot.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion


    }
}
