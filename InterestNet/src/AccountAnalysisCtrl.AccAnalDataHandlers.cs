using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DataVdb;
using FarPoint.Win.Spread;
using IxdaRix;
using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// The members of the Account Analysis panel that its designer (AccountAnalysisCtrl.Designer.cs) wires and
    /// the other parts call, on this version's data (AccAnalData, dsAcctAnal): AccountAnalysisCtrl.Designer.cs
    /// holds them only for another version's model (ModuleSet), left out of the build there.
    /// </summary>
    public partial class AccountAnalysisCtrl
    {
        /// <summary>
        /// Mono validates the panel again while it is being disposed (its parent removes it); .NET
        /// does not, and the review fields are already released then.
        /// </summary>
        protected override void OnValidating(CancelEventArgs e)
        {
            if (Disposing)
                return;
            base.OnValidating(e);
        }

        /// <summary>
        /// Recomputes the layout of both module lists from the sizer labels, as LoadReview does.
        /// </summary>
        private void RefreshData()
        {
            retrieved = false;
            FormatModGrids(sprdSelect_Sheet1);
            FormatModGrids(sprdSelected_Sheet1);
        }

		/// <summary>
		/// Rebuilds the module list layout on entry, once a review has been loaded into them.
		/// </summary>
		private void AccountAnalysisCtrl_Enter(object sender, System.EventArgs e)
		{
            if (_selectedMods != null)
                RefreshData();
        }

        /// <summary>
        /// Floats or docks the panel through the host, which also swaps the label's glyph.
        /// </summary>
        private void lblFloat_Click(object sender, System.EventArgs e)
        {
            if (floatdock != null) floatdock();
        }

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
		/// Checks the dates and the review fields (AccountAnalysisCtrl_Validating), writes the review fields into the current review and saves every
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

            // The review description, analyst and start date are asked for as on leaving the panel.
            CancelEventArgs check = new CancelEventArgs();
            AccountAnalysisCtrl_Validating(sender, check);
            if (check.Cancel)
                return;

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
        /// The modules chosen in a list are what Add (or Remove) moves, and the button is enabled
        /// while any are chosen. Wired beside sprdSelect_SelectionChanged, which clears the other list.
        /// </summary>
        private void sprdSelect_ModsChosen(object sender, FarPoint.Win.Spread.SelectionChangedEventArgs e)
		{
			selectedMod.Clear();
			btnRemove.Enabled = false;
			selectMod.Clear();
			foreach (FarPoint.Win.Spread.Row r in sprdSelect_Sheet1.Rows)
				if (sprdSelect_Sheet1.IsSelected(r.Index, _cIDNo))
					selectMod.Add(Convert.ToInt32(sprdSelect_Sheet1.Cells[r.Index, _cModNo].Value));
			btnAdd.Enabled = selectMod.Count > 0;
		}

		private void sprdSelected_ModsChosen(object sender, FarPoint.Win.Spread.SelectionChangedEventArgs e)
		{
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
    }
}
