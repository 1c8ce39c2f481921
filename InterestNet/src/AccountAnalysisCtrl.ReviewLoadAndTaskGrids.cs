/*
 * Loads one account-analysis review into the control and keeps the review's stored rows in step
 * with what the user picks. LoadReview reads the Review, GeneralTasks, PeriodList and ModuleTasks
 * rows for _currentReviewNo, after SetDefaultReview has made a new review if one is asked for. It
 * builds in-memory task and module tables from those rows, binds them to the spreads, and then
 * formats the grids through FormatTaskGrid, FormatModGrids and SetRviewModSelect.
 * UpdateAccAnalTables writes the selected-module list back into PeriodList and ModuleTasks, and
 * UpdateUserSelectionSettings saves the current review number to the data file. _currentReviewNo
 * is the key that every lookup and Select filter shares.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataVdb;
using DMICustomMessageBox;
using FarPoint.Win;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using InterestNet.Properties;
using TypedDataSets;
using static TypedDataSets.AccAnalData;
using DataCell = FarPoint.Win.Spread.Cell;
using Row = FarPoint.Win.Spread.Row;

namespace InterestNet;

public partial class AccountAnalysisCtrl : UserControl
{
    /// <summary>
    /// Keeps a single UserSelectionSettings row that holds _currentReviewNo and saves that table to
    /// the data file. When the first row already holds the current review, the method returns
    /// without writing anything. When the table is empty, a row is added first.
    /// </summary>
    private void UpdateUserSelectionSettings()
    {
        if (_IC.DMIAcctAnal.UserSelectionSettings.Count > 0)
        {
            if (_IC.DMIAcctAnal.UserSelectionSettings[0].ReviewNo == _currentReviewNo)
                return;
        }
        else
        {
            _IC.DMIAcctAnal.UserSelectionSettings.AddUserSelectionSettingsRow(_currentReviewNo);
        }

        // This runs for a new row and also for an existing row that holds another review number.
        // For the existing row, this assignment is what makes GetChanges below return rows.
        _IC.DMIAcctAnal.UserSelectionSettings[0].ReviewNo = _currentReviewNo;
        DataSet saveSet = _IC.DMIGeneral;
        // GetChanges returns null when no row was added or changed, so in that case nothing is
        // saved.
        if (_IC.DMIAcctAnal != null && _IC.DMIAcctAnal.UserSelectionSettings.GetChanges() != null)
        {
            int result;
            int result2;
            // When the Review table check returns 0, the account-analysis data set is added to the
            // file and TblInfo is reloaded into saveSet before the save.
            if (vdbDataLayer.CheckTableExists(_IC.CurrentDataFile.FilePath, _IC.DMIAcctAnal.Review.TableName, false) == 0)
            {
                var dataSetNames = new ArrayList();
                dataSetNames.Add("dsAcctAnal");
                result = vdbDataLayer.AddDataSetToVDB(_IC.CurrentDataFile.FilePath, dataSetNames);
                // A failed add shows an error and returns without saving. A failed TblInfo reload
                // only shows a message, and the save still goes ahead.
                if (result != 0)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "Error adding Account Analysis - error code: " + result, "Data Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                result = vdbDataLayer.LoadVDBtoDS(saveSet, _IC.CurrentDataFile.FilePath, "TblInfo");
                if (result != 0)
                    DMIMessageBox.Show(_IC.MainFrm, "Data file error: " + result + "  Call Support.", "Data Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            DataSet acctAnalSet = _IC.DMIAcctAnal;
            // The save is limited to the UserSelectionSettings table. Both sets are passed by ref,
            // and a nonzero result is only reported.
            result2 = vdbDataLayer.SaveDataChanges(_IC.CurrentDataFile.FilePath, ref acctAnalSet, ref saveSet,
                "UserSelectionSettings");
            if (result2 != 0)
                MessageBox.Show("Error updating Account Analysis data.  Please call Support.  Error code: " + result2,
                    "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }

    /// <summary>
    /// Fills every review editor and grid from the stored rows of _currentReviewNo. _loading stays
    /// true from the first line until the last one, while checkboxes, dates and data sources are
    /// being set.
    /// </summary>
    private void LoadReview(bool newReview)
    {
        _loading = true;
        // A new review is created first. SetDefaultReview also changes _currentReviewNo, so every
        // FindByReviewNo lookup below reads the new row.
        if (newReview)
            SetDefaultReview();
        rdoALLMods.Checked = true;
        SetReviewSelect();
        ddbStart.IntDateYYYYMMDD = _IC.DMIAcctAnal.Review.FindByReviewNo(_currentReviewNo).StartDT;
        ddbEnd.DmiDateTimePreEdit = DateTime.MinValue;
        ddbEnd.IntDateYYYYMMDD = _IC.DMIAcctAnal.Review.FindByReviewNo(_currentReviewNo).EndDT;
        txtRevewDesc.Text = _IC.DMIAcctAnal.Review.FindByReviewNo(_currentReviewNo).ReviewDesc;
        txtReviewerName.Text = _IC.DMIAcctAnal.Review.FindByReviewNo(_currentReviewNo).ReviewerName;
        txtQAName.Text = _IC.DMIAcctAnal.Review.FindByReviewNo(_currentReviewNo).QAName;
        ddbQAdt.DmiDateTimePreEdit = DateTime.MinValue;
        ddbQAdt.IntDateYYYYMMDD = _IC.DMIAcctAnal.Review.FindByReviewNo(_currentReviewNo).QADT;
        txtComment.Text = _IC.DMIAcctAnal.Review.FindByReviewNo(_currentReviewNo).Comment;
        ddbRunTo.IntDateYYYYMMDD = _IC.DMIAcctAnal.Review.FindByReviewNo(_currentReviewNo).RunToDT;
        // ViewMod is checked against 1, the value SetDefaultReview gives a new review, so new
        // reviews open with View All checked.
        chkViewAll.Checked = _IC.DMIAcctAnal.Review.FindByReviewNo(_currentReviewNo).ViewMod == 1;
        // Each load replaces all four task tables with new instances. The RunBtn and RunBtn2
        // columns are retyped to Bitmap before any row is added.
        _postTasks = new AccAnalData.TaskListsDataTable();
        _postTasks.RunBtn2Column.DataType = typeof(Bitmap);
        _postTasks.RunBtnColumn.DataType = typeof(Bitmap);
        _preTasks = new AccAnalData.TaskListsDataTable();
        _preTasks.RunBtn2Column.DataType = typeof(Bitmap);
        _preTasks.RunBtnColumn.DataType = typeof(Bitmap);
        _modTasks = new AccAnalData.ModTaskListDataTable();
        _modTasks.RunBtn2Column.DataType = typeof(Bitmap);
        _modTasks.RunBtnColumn.DataType = typeof(Bitmap);
        _selectedModtasks = new AccAnalData.ModTaskListDataTable();
        _selectedModtasks.RunBtn2Column.DataType = typeof(Bitmap);
        _selectedModtasks.RunBtnColumn.DataType = typeof(Bitmap);
        // General tasks are split by TaskDecode.TypeCD: 1 goes to _preTasks, which is bound to
        // sprdStrtTasks, and 3 goes to _postTasks, which is bound to sprdWPTasks. A task whose
        // TaskOrder for _serviceProvider is 0 is skipped, and any other TypeCD goes into neither
        // table.
        foreach (DataRow dataRow in _IC.DMIAcctAnal.GeneralTasks.Select("ReviewNo=" + _currentReviewNo))
        {
            var generalTasksRow = (dsAcctAnal.GeneralTasksRow)dataRow;
            if (_accAnalData.TaskOrder.FindByServiceProviderTaskNo(_serviceProvider, generalTasksRow.TaskNo).Order == 0)
                continue;
            if (_accAnalData.TaskDecode.FindByTaskNo(generalTasksRow.TaskNo).TypeCD == 1)
            {
                var taskListsRow = _preTasks.NewTaskListsRow();
                taskListsRow.TaskNo = generalTasksRow.TaskNo;
                taskListsRow.order = _accAnalData.TaskOrder.FindByServiceProviderTaskNo(_serviceProvider, generalTasksRow.TaskNo)
                    .Order;
                // Status holds the StatusDesc text and not the code. The status roll-up further
                // down compares these strings.
                taskListsRow.Status = _accAnalData.StatusDecode.FindByStatCD(generalTasksRow.StatCD).StatusDesc;
                taskListsRow.TaskDesc = _accAnalData.TaskDecode.FindByTaskNo(generalTasksRow.TaskNo).TaskDesc;
                taskListsRow.Info = _accAnalData.TaskDecode.FindByTaskNo(generalTasksRow.TaskNo).ToolTip;
                taskListsRow.StatSource = generalTasksRow.StatSource;
                _preTasks.AddTaskListsRow(taskListsRow);
            }

            if (_accAnalData.TaskDecode.FindByTaskNo(generalTasksRow.TaskNo).TypeCD == 3)
            {
                var taskListsRow2 = _postTasks.NewTaskListsRow();
                taskListsRow2.TaskNo = generalTasksRow.TaskNo;
                taskListsRow2.order = _accAnalData.TaskOrder.FindByServiceProviderTaskNo(_serviceProvider, generalTasksRow.TaskNo)
                    .Order;
                taskListsRow2.Status = _accAnalData.StatusDecode.FindByStatCD(generalTasksRow.StatCD).StatusDesc;
                taskListsRow2.TaskDesc = _accAnalData.TaskDecode.FindByTaskNo(generalTasksRow.TaskNo).TaskDesc;
                taskListsRow2.Info = _accAnalData.TaskDecode.FindByTaskNo(generalTasksRow.TaskNo).ToolTip;
                taskListsRow2.StatSource = generalTasksRow.StatSource;
                _postTasks.AddTaskListsRow(taskListsRow2);
            }
        }

        _selectedMods = new AccAnalData.SelectedModulesDataTable();
        _selectMods = new AccAnalData.SelectModulesDataTable();
        // A stored period is kept only if its module still exists and has a nonzero TaxYear and
        // TaxMonth. Otherwise its ModuleTasks rows and the period row are deleted and DataChanged
        // is called. Deleting is allowed inside the loop because Select returns an array of rows.
        foreach (DataRow dataRow2 in _IC.DMIAcctAnal.PeriodList.Select("ReviewNo=" + _currentReviewNo))
        {
            var periodListRow = (dsAcctAnal.PeriodListRow)dataRow2;
            if (_IC.DMIModule.Module.FindByModNo(periodListRow.ModNo) != null &&
                _IC.DMIModule.Module.FindByModNo(periodListRow.ModNo).TaxYear > 0 &&
                _IC.DMIModule.Module.FindByModNo(periodListRow.ModNo).TaxMonth > 0)
            {
                var selectedModulesRow = _selectedMods.NewSelectedModulesRow();
                selectedModulesRow.ReviewNo = periodListRow.ReviewNo;
                selectedModulesRow.ModNo = periodListRow.ModNo;
                selectedModulesRow.IDNo = _IC.DMIModule.Module.FindByModNo(periodListRow.ModNo).IDNo;
                // Worked example: IDNo "A1" padded to 20 characters, then the tax type
                // description, then year 2023 and month 4 written as "04", then ModDesc. The
                // two-digit month keeps text order right, so "04" sorts before "11".
                selectedModulesRow.SortKey = _IC.DMIModule.Module.FindByModNo(periodListRow.ModNo).IDNo.PadRight(20) +
                                             _ind.StaticINData.TaxType
                                                 .FindByTaxType(_IC.DMIModule.Module.FindByModNo(periodListRow.ModNo)
                                                     .TaxType).sDesc +
                                             _IC.DMIModule.Module.FindByModNo(periodListRow.ModNo).TaxYear +
                                             _IC.DMIModule.Module.FindByModNo(periodListRow.ModNo).TaxMonth
                                                 .ToString().PadLeft(2, '0') +
                                             _IC.DMIModule.Module.FindByModNo(periodListRow.ModNo).ModDesc;
                selectedModulesRow.TaxType = _ind.StaticINData.TaxType
                    .FindByTaxType(_IC.DMIModule.Module.FindByModNo(periodListRow.ModNo).TaxType).sDesc;
                // Period is the first day of the module's tax month. It can be built only because
                // zero years and months were rejected above.
                selectedModulesRow.Period = new DateTime(_IC.DMIModule.Module.FindByModNo(periodListRow.ModNo).TaxYear,
                    _IC.DMIModule.Module.FindByModNo(periodListRow.ModNo).TaxMonth, 1);
                selectedModulesRow.ModDesc = _IC.DMIModule.Module.FindByModNo(periodListRow.ModNo).ModDesc;
                selectedModulesRow.Selected = true;
                selectedModulesRow.View = _IC.DMIModule.Module.FindByModNo(periodListRow.ModNo).ViewSel;
                _selectedMods.AddSelectedModulesRow(selectedModulesRow);
                // Only tasks of this review and module are listed, and tasks with an order of 0
                // for _serviceProvider are left out of _modTasks.
                foreach (DataRow dataRow3 in _IC.DMIAcctAnal.ModuleTasks.Select(
                             "ReviewNo=" + _currentReviewNo + " and ModNo = " + periodListRow.ModNo))
                {
                    var moduleTasksRow = (dsAcctAnal.ModuleTasksRow)dataRow3;
                    if (_accAnalData.TaskOrder.FindByServiceProviderTaskNo(_serviceProvider, moduleTasksRow.TaskNo).Order == 0)
                        continue;
                    var modTaskListRow = _modTasks.NewModTaskListRow();
                    modTaskListRow.ModNo = moduleTasksRow.ModNo;
                    modTaskListRow.TaskNo = moduleTasksRow.TaskNo;
                    modTaskListRow.Order = _accAnalData.TaskOrder.FindByServiceProviderTaskNo(_serviceProvider,
                        moduleTasksRow.TaskNo).Order;
                    modTaskListRow.Status = _accAnalData.StatusDecode.FindByStatCD(moduleTasksRow.StatCD).StatusDesc;
                    modTaskListRow.TaskDesc = _accAnalData.TaskDecode.FindByTaskNo(moduleTasksRow.TaskNo).TaskDesc;
                    modTaskListRow.Info = _accAnalData.TaskDecode.FindByTaskNo(moduleTasksRow.TaskNo).ToolTip;
                    modTaskListRow.StatSource = moduleTasksRow.StatSource;
                    _modTasks.AddModTaskListRow(modTaskListRow);
                }
            }
            else
            {
                foreach (DataRow dr4 in _IC.DMIAcctAnal.ModuleTasks.Select(
                             "ModNo=" + periodListRow.ModNo + " and ReviewNo=" + _currentReviewNo))
                {
                    var dsAcctAnal2 = (dsAcctAnal.ModuleTasksRow)dr4;
                    dsAcctAnal2.Delete();
                }

                periodListRow.Delete();
                DataChanged();
            }
        }

        // The available list holds modules with JurCD 1 and a nonzero year and month that are not
        // already selected. Its SortKey has no ModDesc, unlike the selected list's key.
        foreach (DataRow dataRow4 in _IC.DMIModule.Module.Select("JurCD=1"))
        {
            var moduleRow = (dsModule.ModuleRow)dataRow4;
            if (moduleRow.TaxYear == 0 || moduleRow.TaxMonth == 0 ||
                _selectedMods.FindByReviewNoModNo(_currentReviewNo, moduleRow.ModNo) != null)
                continue;
            var selectModulesRow = _selectMods.NewSelectModulesRow();
            selectModulesRow.ReviewNo = _currentReviewNo;
            selectModulesRow.ModNo = moduleRow.ModNo;
            selectModulesRow.IDNo = moduleRow.IDNo;
            selectModulesRow.SortKey = moduleRow.IDNo.PadRight(20) +
                                       _ind.StaticINData.TaxType.FindByTaxType(moduleRow.TaxType).sDesc +
                                       moduleRow.TaxYear + moduleRow.TaxMonth.ToString().PadLeft(2, '0');
            selectModulesRow.TaxType = _ind.StaticINData.TaxType.FindByTaxType(moduleRow.TaxType).sDesc;
            selectModulesRow.Period = new DateTime(moduleRow.TaxYear, moduleRow.TaxMonth, 1);
            selectModulesRow.ModDesc = moduleRow.ModDesc;
            selectModulesRow.Selected = true;
            selectModulesRow.View = moduleRow.ViewSel;
            _selectMods.AddSelectModulesRow(selectModulesRow);
        }

        // Rolls task statuses up into a module status: any "Issue" wins. Otherwise the module is
        // "Done" only if the last task whose status is not "N/A" is "Done", and a module with no
        // tasks is "Open". SetRviewModSelect repeats this roll-up.
        foreach (SelectedModulesRow selectedModulesRow2 in _selectedMods)
        {
            var hasIssue = false;
            var lastTaskDone = false;
            foreach (DataRow dr5 in _modTasks.Select("ModNo=" + selectedModulesRow2.ModNo))
            {
                var modTaskListRow2 = (ModTaskListRow)dr5;
                if (modTaskListRow2.Status == "Issue")
                {
                    hasIssue = true;
                    break;
                }

                if (modTaskListRow2.Status == "Done")
                {
                    lastTaskDone = true;
                    continue;
                }

                if (modTaskListRow2.Status != "N/A")
                    lastTaskDone = false;
            }

            selectedModulesRow2.Status = hasIssue ? "Issue" : lastTaskDone ? "Done" : "Open";
        }

        // Every in-memory table is reset to unchanged before binding, so the row states begin
        // clean for this load.
        _preTasks.AcceptChanges();
        _postTasks.AcceptChanges();
        _modTasks.AcceptChanges();
        _selectedMods.AcceptChanges();
        _selectMods.AcceptChanges();
        sprdStrtTasks.DataSource = _preTasks;
        sprdWPTasks.DataSource = _postTasks;
        // In each start and wrap-up task row, the column 6 value moves into the cell's Tag as
        // text, and the cell shows a fixed placeholder string instead.
        foreach (Row row in sprdStrtTasks_Sheet1.Rows)
        {
            sprdStrtTasks_Sheet1.Cells[row.Index, 6].Tag = sprdStrtTasks_Sheet1.Cells[row.Index, 6].Value.ToString();
            sprdStrtTasks_Sheet1.Cells[row.Index, 6].Value = "< ? >                                                           ";
        }

        foreach (Row row2 in sprdWPTasks_Sheet1.Rows)
        {
            sprdWPTasks_Sheet1.Cells[row2.Index, 6].Tag = sprdWPTasks_Sheet1.Cells[row2.Index, 6].Value.ToString();
            sprdWPTasks_Sheet1.Cells[row2.Index, 6].Value = "< ? >                                                           ";
        }

        // All grids are bound before formatting, because FormatTaskGrid and FormatModGrids read
        // and change the cells that binding creates.
        sprdSelect.DataSource = _selectMods;
        sprdSelected.DataSource = _selectedMods;
        FormatModGrids(sprdSelect_Sheet1);
        FormatTaskGrid(sprdStrtTasks_Sheet1, sprdStrtTasks);
        FormatTaskGrid(sprdWPTasks_Sheet1, sprdWPTasks);
        SetRviewModSelect();
        sprdSelect_Sheet1.SortRows(3, true, false);
        sprdSelected_Sheet1.SortRows(3, true, false);
        ProcessViewAllChange();
        _loading = false;
    }

    /// <summary>
    /// Writes the module selection back to the stored tables in two passes. The first deletes
    /// periods of modules no longer in _selectedMods, along with their ModuleTasks rows and any
    /// matching _modTasks rows. The second adds a period and default tasks for each newly selected
    /// module.
    /// </summary>
    private void UpdateAccAnalTables()
    {
        foreach (DataRow dr in _IC.DMIAcctAnal.PeriodList.Select("ReviewNo=" + _currentReviewNo))
        {
            var periodListRow = (dsAcctAnal.PeriodListRow)dr;
            if (_selectedMods.FindByReviewNoModNo(_currentReviewNo, periodListRow.ModNo) != null)
                continue;
            foreach (DataRow dr3 in _IC.DMIAcctAnal.ModuleTasks.Select(
                         "ReviewNo=" + _currentReviewNo + " and ModNo = " + periodListRow.ModNo))
            {
                var moduleTasksRow = (dsAcctAnal.ModuleTasksRow)dr3;
                // The displayed row may be missing, because tasks with order 0 never enter
                // _modTasks. That is why it is looked up before it is deleted.
                if (_modTasks.FindByModNoTaskNo(moduleTasksRow.ModNo, moduleTasksRow.TaskNo) != null)
                    _modTasks.FindByModNoTaskNo(moduleTasksRow.ModNo, moduleTasksRow.TaskNo).Delete();
                moduleTasksRow.Delete();
            }

            periodListRow.Delete();
        }

        foreach (SelectedModulesRow selectedModulesRow in _selectedMods)
        {
            // Modules that are already stored are skipped, so their existing task statuses are
            // kept.
            if (_IC.DMIAcctAnal.PeriodList.FindByReviewNoModNo(_currentReviewNo, selectedModulesRow.ModNo) != null)
                continue;
            _IC.DMIAcctAnal.PeriodList.AddPeriodListRow(_currentReviewNo, selectedModulesRow.ModNo);
            // A new module gets one ModuleTasks row for each TypeCD 2 task, starting at StatCD 1
            // and StatSource 0.
            foreach (DataRow dr2 in _accAnalData.TaskDecode.Select("TypeCD=2"))
            {
                var taskDecodeRow = (AccAnalData.TaskDecodeRow)dr2;
                var moduleTasksRow2 = _IC.DMIAcctAnal.ModuleTasks.NewModuleTasksRow();
                moduleTasksRow2.ReviewNo = _currentReviewNo;
                moduleTasksRow2.ModNo = selectedModulesRow.ModNo;
                moduleTasksRow2.TaskNo = taskDecodeRow.TaskNo;
                moduleTasksRow2.StatCD = 1;
                moduleTasksRow2.StatSource = 0;
                _IC.DMIAcctAnal.ModuleTasks.AddModuleTasksRow(moduleTasksRow2);
                // The stored row is added before this check, so a task with order 0 is still saved
                // but is not shown in _modTasks.
                if (_accAnalData.TaskOrder.FindByServiceProviderTaskNo(_serviceProvider, taskDecodeRow.TaskNo).Order == 0)
                    continue;
                var modTaskListRow = _modTasks.NewModTaskListRow();
                modTaskListRow.ModNo = moduleTasksRow2.ModNo;
                modTaskListRow.TaskNo = moduleTasksRow2.TaskNo;
                modTaskListRow.Order =
                    _accAnalData.TaskOrder.FindByServiceProviderTaskNo(_serviceProvider, moduleTasksRow2.TaskNo).Order;
                modTaskListRow.Status = _accAnalData.StatusDecode.FindByStatCD(moduleTasksRow2.StatCD).StatusDesc;
                modTaskListRow.TaskDesc = _accAnalData.TaskDecode.FindByTaskNo(moduleTasksRow2.TaskNo).TaskDesc;
                modTaskListRow.Info = _accAnalData.TaskDecode.FindByTaskNo(moduleTasksRow2.TaskNo).ToolTip;
                modTaskListRow.StatSource = 0;
                _modTasks.AddModTaskListRow(modTaskListRow);
            }
        }
    }

    /// <summary>
    /// Recomputes each selected module's status, formats the selected grid, and passes the table to
    /// _reviewModSelect. After that it picks the current module: the present one if it is above 0
    /// and still selected, or else the first row of the table. With no modules selected, it calls
    /// _reviewModSelect_selectMod(0).
    /// </summary>
    private void SetRviewModSelect()
    {
        foreach (SelectedModulesRow selectedModulesRow in _selectedMods)
        {
            var hasIssue = false;
            var lastTaskDone = false;
            // Worked example: the statuses Open, Done, N/A give "Done", and Done, Open, N/A give
            // "Open". A single Issue anywhere gives "Issue" and ends the scan.
            foreach (DataRow dr in _modTasks.Select("ModNo=" + selectedModulesRow.ModNo))
            {
                var modTaskListRow = (ModTaskListRow)dr;
                if (modTaskListRow.Status == "Issue")
                {
                    hasIssue = true;
                    break;
                }

                if (modTaskListRow.Status == "Done")
                {
                    lastTaskDone = true;
                    continue;
                }

                if (modTaskListRow.Status != "N/A")
                    lastTaskDone = false;
            }

            selectedModulesRow.Status = hasIssue ? "Issue" : lastTaskDone ? "Done" : "Open";
        }

        // Accepting changes here stops the status edits above from counting as changes of the
        // selected-modules table.
        _selectedMods.AcceptChanges();
        FormatModGrids(sprdSelected_Sheet1);
        _reviewModSelect.SelectedModules = _selectedMods;
        _reviewModSelect.LoadControl();
        _reviewModSelect.ReviewNo = _currentReviewNo;
        // Count() is the LINQ count of the table's rows.
        if (_selectedMods.Count() > 0)
        {
            if (_reviewModSelect.CurrentMod > 0 &&
                _selectedMods.FindByReviewNoModNo(_currentReviewNo, _reviewModSelect.CurrentMod) != null)
            {
                _reviewModSelect.CurrentMod = _reviewModSelect.CurrentMod;
                return;
            }

            _reviewModSelect.CurrentMod = _selectedMods[0].ModNo;
        }
        else
        {
            _reviewModSelect_selectMod(0);
        }
    }

    /// <summary>
    /// Creates a new review numbered one above the highest current ReviewNo, with a general task
    /// row for each TypeCD 1 or 3 task, and makes it current. Example: with reviews 3 and 7
    /// present, the new review is 8, and with none present it is 1.
    /// </summary>
    private void SetDefaultReview()
    {
        var newReviewNo = 0;
        // Only the first row of the descending list is read. CurrentRows leaves out deleted rows,
        // so a deleted review's number can be given out again.
        foreach (DataRow dr in _IC.DMIAcctAnal.Review.Select("", "ReviewNo desc", DataViewRowState.CurrentRows))
        {
            var reviewRow = (dsAcctAnal.ReviewRow)dr;
            newReviewNo = reviewRow.ReviewNo;
            break;
        }

        newReviewNo++;
        var reviewRow2 = _IC.DMIAcctAnal.Review.NewReviewRow();
        reviewRow2.ReviewNo = newReviewNo;
        // Both the start date and the run-to date are today, stored as integer dates through
        // DataUtil.
        reviewRow2.StartDT = DataUtil.DateTimeToIntDate(DateTime.Now);
        reviewRow2.RunToDT = DataUtil.DateTimeToIntDate(DateTime.Now);
        reviewRow2.ViewMod = 1;
        _IC.DMIAcctAnal.Review.AddReviewRow(reviewRow2);
        // Each task starts at StatCD 1 and StatSource 0. LoadReview later splits these tasks into
        // the start and wrap-up lists by TypeCD.
        foreach (DataRow dr2 in _accAnalData.TaskDecode.Select("TypeCD in (1,3)"))
        {
            var taskDecodeRow = (AccAnalData.TaskDecodeRow)dr2;
            var generalTasksRow = _IC.DMIAcctAnal.GeneralTasks.NewGeneralTasksRow();
            generalTasksRow.ReviewNo = newReviewNo;
            generalTasksRow.TaskNo = taskDecodeRow.TaskNo;
            generalTasksRow.StatCD = 1;
            generalTasksRow.StatSource = 0;
            _IC.DMIAcctAnal.GeneralTasks.AddGeneralTasksRow(generalTasksRow);
        }

        // Setting _currentReviewNo here points LoadReview's lookups at the new row, and the view
        // switches to the ReviewParams tab.
        _currentReviewNo = newReviewNo;
        tbAAS.SelectedTab = ReviewParams;
        btnCheckAll.Visible = false;
    }

    /// <summary>
    /// Lays out a task grid. A 9-column source has one extra leading column, which is hidden, and
    /// every other index shifts by colOffset (0 or 1). The same layout therefore serves both general and
    /// per-period task tables.
    /// </summary>
    private void FormatTaskGrid(SheetView sprdView, Control whichSpread)
    {
        var colOffset = 0;
        if (sprdView.Columns.Count == 9)
        {
            sprdView.Columns[0].Visible = false;
            colOffset = 1;
        }

        // Column colOffset holds the task number used for the TaskDecode lookups below, and column
        // 1+colOffset is the sort column used at the end.
        sprdView.Columns[colOffset].Visible = false;
        sprdView.Columns[1 + colOffset].Visible = false;
        sprdView.Columns[2 + colOffset].Width = col50h19499sizer.Width;
        sprdView.Columns[2 + colOffset].HorizontalAlignment = CellHorizontalAlignment.Center;
        sprdView.Columns[4 + colOffset].Width = col35sizer.Width;
        sprdView.Columns[5 + colOffset].Width = col35sizer.Width;
        sprdView.Columns[3 + colOffset].Width = col222sizer.Width;
        sprdView.Columns[6 + colOffset].Width = col25sizer.Width;
        sprdView.Columns[6 + colOffset].ForeColor = Color.Green;
        sprdView.Columns[7 + colOffset].Visible = false;
        sprdView.Columns[3 + colOffset].Label = "Task Description";
        // The "Tools" header spans the two tool-button columns, 4+colOffset and 5+colOffset.
        sprdView.AddColumnHeaderSpanCell(0, 4 + colOffset, 1, 2);
        sprdView.Columns[4 + colOffset].Label = "Tools";
        var programCount = 0;
        sprdView.ColumnHeader.Rows[0].Height = col70h20sizer.Height;
        foreach (Row row in sprdView.Rows)
        {
            // programCount and setByTool are reset for each row, so the tool settings of one row
            // never carry over to the next.
            row.Height = col50h19499sizer.Height;
            programCount = 0;
            var setByTool = false;
            if (colOffset == 1)
            {
                _ = (int)sprdView.Cells[row.Index, 0].Value;
            }

            _ = (int)sprdView.Cells[row.Index, colOffset].Value;
            sprdView.Cells[row.Index, 2 + colOffset].Value.ToString();
            // Column 7+colOffset holds a flag. A value of 1 selects the alternate font for the status
            // cell.
            setByTool = (int)sprdView.Cells[row.Index, 7 + colOffset].Value == 1;
            SetCellFont(sprdView.Cells[row.Index, 2 + colOffset], setByTool);
            row.VerticalAlignment = CellVerticalAlignment.Center;
            // A tool column is locked when its task has no program. programCount counts how many of the
            // two programs exist (0 to 2).
            if (_accAnalData.TaskDecode.FindByTaskNo((int)sprdView.Cells[row.Index, colOffset].Value).Program.Length == 0)
            {
                sprdView.Cells[row.Index, 4 + colOffset].Locked = true;
            }
            else
            {
                sprdView.Cells[row.Index, 4 + colOffset].Locked = false;
                programCount++;
            }

            if (_accAnalData.TaskDecode.FindByTaskNo((int)sprdView.Cells[row.Index, colOffset].Value).Prog2.Length == 0)
            {
                sprdView.Cells[row.Index, 5 + colOffset].Locked = true;
            }
            else
            {
                sprdView.Cells[row.Index, 5 + colOffset].Locked = false;
                programCount++;
            }

            // With one program, only column 4+colOffset gets an image button. With two, both columns do.
            // With none, neither column changes its cell type. Prog1Cd or Prog2Cd of 0 selects the
            // document icon, and any other value selects the data-replace icon.
            if (programCount == 1)
            {
                var dMIImageCellType = new DMIImageCellType();
                // The image cell's Sprd is chosen by control name: "sprdModTasks" and
                // "sprdStrtTasks" map to their own spreads, and any other name maps to
                // sprdWPTasks.
                if (whichSpread.Name == "sprdModTasks")
                    dMIImageCellType.Sprd = sprdModTasks;
                else if (whichSpread.Name == "sprdStrtTasks")
                    dMIImageCellType.Sprd = sprdStrtTasks;
                else
                    dMIImageCellType.Sprd = sprdWPTasks;
                sprdView.Cells[row.Index, 4 + colOffset].CellType = dMIImageCellType;
                if (_accAnalData.TaskDecode.FindByTaskNo((int)sprdView.Cells[row.Index, colOffset].Value).Prog1Cd == 0)
                    sprdView.Cells[row.Index, 4 + colOffset].Value = ButtonIconsizer.Resizer(Resources.documentShaded);
                else
                    sprdView.Cells[row.Index, 4 + colOffset].Value = ButtonIconsizer.Resizer(Resources.data_replaceShaded);
                sprdView.Cells[row.Index, 4 + colOffset].HorizontalAlignment = CellHorizontalAlignment.Center;
            }
            else if (programCount == 2)
            {
                var dMIImageCellType2 = new DMIImageCellType();
                if (whichSpread.Name == "sprdModTasks")
                    dMIImageCellType2.Sprd = sprdModTasks;
                else if (whichSpread.Name == "sprdStrtTasks")
                    dMIImageCellType2.Sprd = sprdStrtTasks;
                else
                    dMIImageCellType2.Sprd = sprdWPTasks;
                sprdView.Cells[row.Index, 4 + colOffset].CellType = dMIImageCellType2;
                if (_accAnalData.TaskDecode.FindByTaskNo((int)sprdView.Cells[row.Index, colOffset].Value).Prog1Cd == 0)
                    sprdView.Cells[row.Index, 4 + colOffset].Value = ButtonIconsizer.Resizer(Resources.documentShaded);
                else
                    sprdView.Cells[row.Index, 4 + colOffset].Value = ButtonIconsizer.Resizer(Resources.data_replaceShaded);
                sprdView.Cells[row.Index, 4 + colOffset].HorizontalAlignment = CellHorizontalAlignment.Center;
                // The second program column gets its own image cell type instance, chosen by the
                // same name rule, and its icon comes from Prog2Cd instead of Prog1Cd.
                var dMIImageCellType3 = new DMIImageCellType();
                if (whichSpread.Name == "sprdModTasks")
                    dMIImageCellType3.Sprd = sprdModTasks;
                else if (whichSpread.Name == "sprdStrtTasks")
                    dMIImageCellType3.Sprd = sprdStrtTasks;
                else
                    dMIImageCellType3.Sprd = sprdWPTasks;
                sprdView.Cells[row.Index, 5 + colOffset].CellType = dMIImageCellType3;
                if (_accAnalData.TaskDecode.FindByTaskNo((int)sprdView.Cells[row.Index, colOffset].Value).Prog2Cd == 0)
                    sprdView.Cells[row.Index, 5 + colOffset].Value = ButtonIconsizer.Resizer(Resources.documentShaded);
                else
                    sprdView.Cells[row.Index, 5 + colOffset].Value = ButtonIconsizer.Resizer(Resources.data_replaceShaded);
                sprdView.Cells[row.Index, 5 + colOffset].HorizontalAlignment = CellHorizontalAlignment.Center;
            }
        }

        // The status and description columns are locked as whole columns after the loop. The tool
        // columns were locked or unlocked cell by cell above.
        sprdView.Columns[6 + colOffset].Locked = true;
        sprdView.Columns[3 + colOffset].Locked = true;
        // Rows are sorted ascending on column 1+colOffset only after every row has its height,
        // locks and cell types.
        sprdView.SortRows(1 + colOffset, true, false);
    }

    /// <summary>
    /// Sets the look of one spread: it clears the interface and scrollbar renderers and puts in
    /// default focus, header and corner renderers. It also turns visual styles off, paints the gray
    /// area white and uses floating text tips. Turning off DataAutoSizeColumns and DataAutoHeadings
    /// stops data binding from resizing columns or taking headings from the data column names.
    /// </summary>
    private void PreSetGrid(FpSpread sprd, SheetView sprdView)
    {
        sprd.InterfaceRenderer = null;
        sprd.FocusRenderer = new DefaultFocusIndicatorRenderer();
        sprd.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new ColumnHeaderRenderer();
        sprd.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = VisualStyles.Off;
        sprd.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new CornerRenderer();
        ((FpScrollBar)sprd.HorizontalScrollBar).Renderer = null;
        ((FpScrollBar)sprd.VerticalScrollBar).Renderer = null;
        sprdView.GrayAreaBackColor = Color.White;
        sprd.TextTipPolicy = TextTipPolicy.Floating;
        sprd.ActiveSheet.DataAutoSizeColumns = false;
        sprd.ActiveSheet.DataAutoHeadings = false;
    }
}
