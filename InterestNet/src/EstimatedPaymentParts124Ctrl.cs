/*
 * Hosts the Parts I, II and IV grids of an estimated payment penalty screen, with a processing
 * panel, a Run To date, a Process button and a result box. LoadData builds one
 * EstimatedPaySpreadProcessing object from the IC context and reuses it for later modules. Grid
 * edits, save, cancel and two of the three splitter handlers forward to that object.
 * Add-transaction clicks, processing and Run To validation go out through events that the owner
 * must subscribe to. Nearly every input edit calls ClearResults, which blanks the result, disables
 * forms and reports and turns Process red; both processing paths turn it black again. IC must be
 * set before LoadData, and LoadData must run before grid events reach handlers that use the
 * processing object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using FarPoint.Win.Spread;
using System.Data.SqlClient;
using InterestRatesPlugInLib;
using IxdaRix;
using DMICustomMessageBox;

namespace InterestNet
{
    /// <summary>
    /// The owner must assign IC before the first LoadData. It must also subscribe to
    /// cancelNewModule, Part2AddTxn, Part4AddTxn, process and validateAndSaveRunTo before the
    /// actions that raise them, because their backing fields are invoked without null checks.
    /// CancelExit fires only through CancelExitMethod.
    /// </summary>
    public class EstimatedPaymentParts124Ctrl : UserControl
    {
        /// <summary>
        /// Raised when switching to a different module fails to load; the argument is the
        /// processing object's LastModule, so the owner gets the module to return to.
        /// </summary>
        public delegate void CancelNewModuleDlgt(int oldModNo);
        private CancelNewModuleDlgt _cancelNewModule;

        /// <summary>
        /// Receives whatever control was passed to CancelExitMethod.
        /// </summary>
        public delegate void CancelExitDlgt(UserControl ctrl);
        private CancelExitDlgt _cancelExit;

        private string _currentModuleDesc;
        private int    _currentModuleNo;

        /// <summary>
        /// Raised with the clicked cell when a Part II button cell is pressed; results are cleared
        /// after the subscriber returns.
        /// </summary>
        public delegate void Part2AddTxnDlgt(int row, int col);
        private Part2AddTxnDlgt _part2AddTxn;

        /// <summary>
        /// Part IV clicks pass only the row, unlike Part II, which also passes the column.
        /// </summary>
        public delegate void Part4AddTxnDlgt(int row);
        private Part4AddTxnDlgt _part4AddTxn;

        /// <summary>
        /// OnLoad is true when the processing object requests processing during a load and false
        /// when the user clicks Process.
        /// </summary>
        public delegate void ProcessDlgt(bool OnLoad);
        private ProcessDlgt _process;

        /// <summary>
        /// Raised only when the Run To box reports a valid date; the handler then moves focus to
        /// Process.
        /// </summary>
        public delegate RunToErrors validateAndSaveRunToDlgt();
        private validateAndSaveRunToDlgt _validateAndSaveRunTo;

        /// <summary>
        /// Shared context used to build the processing object, to restore the processing panel
        /// width and to switch forms and reports on or off. LoadData and ClearResults both
        /// dereference it, so it must be set first.
        /// </summary>
        private IntNetCtrls _IC;
        private bool _saveEnabled;
        private bool _cancelEnabled;

        private InterestNetSingleton.IntNetAppObj _ind;

        /// <summary>
        /// Null until the first LoadData and again after Dispose. The grid, save, cancel and
        /// grid-splitter handlers dereference it, so they assume a load has already happened.
        /// </summary>
        public EstimatedPaySpreadProcessing _epss;

        /// <summary>
        /// Pixel sizes taken from the hidden labels; nothing in this class writes them after the
        /// constructor.
        /// </summary>
        private float _grid1Height, _grid2Height, _grid3Height;
        private float _col325width, _col7200width, _col3200width, _col1500width, _col4255width, _col2755width;

        private bool _dateError = false;
        /// <summary>
        /// Holds a single value, so it belongs to whichever Part IV date cell was entered most
        /// recently; Escape writes it back to the active date cell.
        /// </summary>
        private object preDate = null;

        /// <summary>
        /// Inside this control it is only ever cleared, by ClearResults.
        /// </summary>
        public bool Processed = false; // If estimated payment processed or not

        /// <summary>
        /// InitializeComponent never creates a container, so this stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// These explicit accessors combine and remove handlers on private delegate fields, which
        /// the control calls directly.
        /// </summary>
        public event CancelNewModuleDlgt cancelNewModule
        {
            // Delegate.Combine with a null field returns the new handler alone. Removing the last
            // handler leaves the field null again, after which the direct calls in this class
            // throw NullReferenceException.
            add { _cancelNewModule = (CancelNewModuleDlgt)System.Delegate.Combine(_cancelNewModule, value); }
            remove { _cancelNewModule = (CancelNewModuleDlgt)System.Delegate.Remove(_cancelNewModule, value); }
        }

        public event CancelExitDlgt CancelExit
        {
            add { _cancelExit = (CancelExitDlgt)System.Delegate.Combine(_cancelExit, value); }
            remove { _cancelExit = (CancelExitDlgt)System.Delegate.Remove(_cancelExit, value); }
        }

        public event Part2AddTxnDlgt Part2AddTxn
        {
            add { _part2AddTxn = (Part2AddTxnDlgt)System.Delegate.Combine(_part2AddTxn, value); }
            remove { _part2AddTxn = (Part2AddTxnDlgt)System.Delegate.Remove(_part2AddTxn, value); }
        }

        public event Part4AddTxnDlgt Part4AddTxn
        {
            add { _part4AddTxn = (Part4AddTxnDlgt)System.Delegate.Combine(_part4AddTxn, value); }
            remove { _part4AddTxn = (Part4AddTxnDlgt)System.Delegate.Remove(_part4AddTxn, value); }
        }

        public event ProcessDlgt process
        {
            add { _process = (ProcessDlgt)System.Delegate.Combine(_process, value); }
            remove { _process = (ProcessDlgt)System.Delegate.Remove(_process, value); }
        }

        public event validateAndSaveRunToDlgt validateAndSaveRunTo
        {
            add { _validateAndSaveRunTo = (validateAndSaveRunToDlgt)System.Delegate.Combine(_validateAndSaveRunTo, value); }
            remove { _validateAndSaveRunTo = (validateAndSaveRunToDlgt)System.Delegate.Remove(_validateAndSaveRunTo, value); }
        }

        /// <summary>
        /// InitializeComponent must run first because the sizer labels and grids read below are
        /// created there.
        /// </summary>
        public EstimatedPaymentParts124Ctrl()
        {
            InitializeComponent();
            ButtonIconsizer.SizeIcons(this);
            ButtonIconsizer.SetFontSize(this);

            // The default sizes are read from hidden sizer labels at construction, before any
            // resizing. The public getters expose these sizes.
            _grid1Height = sprd1Sizer.Height;
            _grid2Height = sprd2Sizer.Height;
            _grid3Height = sprd2Sizer.Height;

            _col325width = col325sizer.Width;
            _col7200width = col7200sizer.Width;
            _col3200width = col3200sizer.Width;
            _col1500width = col1500sizer.Width;
            _col4255width = col4255sizer.Width;
            _col2755width = col2755sizer.Width;

            ToolTip toolTip = new ToolTip();
            toolTip.SetToolTip(btnTransSave, "Save changes");
            toolTip.SetToolTip(btnTransCancel, "Cancel changes");

            // Remove the default renderers - makes cells look better

            sprPart1.InterfaceRenderer = null;
            sprPart1.FocusRenderer = new DefaultFocusIndicatorRenderer();

            this.sprPart1.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new ColumnHeaderRenderer();
            this.sprPart1.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.sprPart1.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new CornerRenderer();

            ((FpScrollBar)this.sprPart1.HorizontalScrollBar).Renderer = null;
            ((FpScrollBar)this.sprPart1.VerticalScrollBar).Renderer = null;

            // Turning off the DataAuto options keeps data binding from overriding the column
            // widths, cell types and headings set in code. The same settings are applied to all
            // three sheets.
            this.sprPart1_Sheet1.GrayAreaBackColor = Color.Gainsboro;
            this.sprPart1_Sheet1.SelectionStyle = SelectionStyles.SelectionRenderer;
            this.sprPart1_Sheet1.DataAutoSizeColumns = false;
            this.sprPart1_Sheet1.DataAutoCellTypes = false;
            this.sprPart1_Sheet1.DataAutoHeadings = false;

            sprPart2.InterfaceRenderer = null;
            sprPart2.FocusRenderer = new DefaultFocusIndicatorRenderer();

            this.sprPart2.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new ColumnHeaderRenderer();
            this.sprPart2.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.sprPart2.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new CornerRenderer();

            ((FpScrollBar)this.sprPart2.HorizontalScrollBar).Renderer = null;
            ((FpScrollBar)this.sprPart2.VerticalScrollBar).Renderer = null;

            this.sprPart2_Sheet1.GrayAreaBackColor = Color.Gainsboro;
            this.sprPart2_Sheet1.SelectionStyle = SelectionStyles.SelectionRenderer;
            this.sprPart2_Sheet1.DataAutoSizeColumns = false;
            this.sprPart2_Sheet1.DataAutoCellTypes = false;
            this.sprPart2_Sheet1.DataAutoHeadings = false;

            sprPart4.InterfaceRenderer = null;
            sprPart4.FocusRenderer = new DefaultFocusIndicatorRenderer();

            this.sprPart4.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new ColumnHeaderRenderer();
            this.sprPart4.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;
            this.sprPart4.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new CornerRenderer();

            ((FpScrollBar)this.sprPart4.HorizontalScrollBar).Renderer = null;
            ((FpScrollBar)this.sprPart4.VerticalScrollBar).Renderer = null;

            this.sprPart4_Sheet1.GrayAreaBackColor = Color.Gainsboro;
            this.sprPart4_Sheet1.SelectionStyle = SelectionStyles.SelectionRenderer;
            this.sprPart4_Sheet1.DataAutoSizeColumns = false;
            this.sprPart4_Sheet1.DataAutoCellTypes = false;
            this.sprPart4_Sheet1.DataAutoHeadings = false;

            // The application singleton is fetched once, here.
            _ind = InterestNetSingleton.IntNetAppObj.Instance;

            // The property setters are used so the button states match the flags from the start.
            CancelEnabled = false;
            SaveEnabled = false;
        }

        /// <summary>
        /// Setting the description also shows it in the label at the top of the control.
        /// </summary>
        public string CurrModuleDesc
        {
            get
            {
                return _currentModuleDesc;
            }

            set
            {
                _currentModuleDesc = value;
                lblSelectedMod.Text = _currentModuleDesc;
            }
        }

        /// <summary>
        /// Read by LoadData, where 0 means the initial load with no module chosen.
        /// </summary>
        public int CurrentModuleNo
        {
            get
            {
                return _currentModuleNo;
            }

            set
            {
                _currentModuleNo = value;
            }
        }

        /// <summary>
        /// Plain storage; LoadData copies a changed IC into the processing object on the next load.
        /// </summary>
        public IntNetCtrls IC
        {
            get
            {
                return _IC;
            }
            set
            {
                _IC = value;
            }
        }

        /// <summary>
        /// Setting this flag also enables or disables the Save button.
        /// </summary>
        public bool SaveEnabled
        {
            get
            {
                return _saveEnabled;
            }
            set
            {
                _saveEnabled = value;
                btnTransSave.Enabled = _saveEnabled;
            }
        }

        /// <summary>
        /// Setting this flag also enables or disables the Cancel button.
        /// </summary>
        public bool CancelEnabled
        {
            get
            {
                return _cancelEnabled;
            }
            set
            {
                _cancelEnabled = value;
                btnTransCancel.Enabled = _cancelEnabled;
            }
        }

        /// <summary>
        /// These return the constructor values, not the grids' current sizes, so splitter moves do
        /// not change them.
        /// </summary>
        public float Grid1Height
        {
            get { return _grid1Height; }
        }

        public float Grid2Height
        {
            get { return _grid2Height; }
        }

        public float Grid3Height
        {
            get { return _grid3Height; }
        }

        /// <summary>
        /// The widths likewise come only from the constructor's reading of the hidden sizer labels.
        /// </summary>
        public float Col325Width
        {
            get { return _col325width; }
        }

        public float Col7200Width
        {
            get { return _col7200width; }
        }

        public float Col3200Width
        {
            get { return _col3200width; }
        }

        public float Col1500Width
        {
            get { return _col1500width; }
        }

        public float Col4255Width
        {
            get { return _col4255width; }
        }

        public float Col2755Width
        {
            get { return _col2755width; }
        }

        /// <summary>
        /// This returns false when there is nothing to show: the initial load with module 0, or a
        /// module with no files. It returns true when a module is loaded. It also returns true when
        /// loading fails, after asking the owner to fall back to the previous module.
        /// </summary>
        public bool LoadData()
        {
            // The processing object is created once and reused for later modules, so the load
            // handler is attached only once.
            if (_epss == null)
            {
                // Every argument comes from IC, so IC must be assigned before the first load. The
                // processOnLoad handler is attached here and nowhere else.
                _epss = new EstimatedPaySpreadProcessing(_IC.ParentEstimatedPayment.EstPayPart124,
                  _IC.EstimatedPaymentParts124.estPayProcessing, IC.ModOptionEstPenalty);

                _epss.processOnLoad += new EstimatedPaySpreadProcessing.ProcessOnLoadDlgt(_epss_processOnLoad);
            }

            // The processing panel width is restored from the main form's saved size;
            // spltEsttop_SplitterMoved stores it back there.
            estPayProcessing.Width = _IC.MainFrm.SH.EstPayGridSize.EstPayProWidth;

            // Clear previously stored results since no longer applicable for new module
            ClearResults();

            // The context is replaced when the owner has assigned a different IC since the
            // processing object was created.
            if (!_epss.IC.Equals(_IC))
                _epss.IC = _IC;

            // ModNo must be set before it is compared with LastModule below.
            _epss.ModNo = _currentModuleNo;

            // Check for initial loading
            if (_currentModuleNo == 0) return false;

            // Do not reload if loading the same estimated payment module
            if (_epss.ModNo != _epss.LastModule && !(_epss.LoadPenalty(false)))
            {
                // This needs a subscriber. The delegate is called without a null check.
                _cancelNewModule(_epss.LastModule);
                // Reached only for a different module whose penalty failed to load. For example,
                // with LastModule 5 and module 7 requested, a false LoadPenalty calls the owner
                // with 5 and returns true. Requesting 5 again skips LoadPenalty, because the &&
                // stops at the first test.
                return true;
            }

            // This is checked after a successful or skipped load, so a module with no files
            // returns false even when it is the module already loaded.
            if (_epss.NoFiles) return false;

            return true;
        }

        /// <summary>
        /// Raised by the processing object; LoadData attaches it once, when it creates that object.
        /// </summary>
        private void _epss_processOnLoad()
        {
            // Processing triggered by a load passes true so the handler can tell it apart from a
            // click on Process.
            _process(true);
            // Black undoes the red set by ClearResults and marks the results as current again.
            btnProcess.ForeColor = Color.Black;
        }

        /// <summary>
        /// Hiding sets all three sheets to zero rows and columns and turns off their headers.
        /// Showing only enables the controls again, so the sheets must be filled again by loading.
        /// </summary>
        public void HideForm(bool hide)
        {
            // Zero rows and columns empty each grid, and the headers are hidden as well.
            if (hide)
            {
                sprPart1_Sheet1.RowCount = 0;
                sprPart1_Sheet1.ColumnCount = 0;

                sprPart2_Sheet1.RowCount = 0;
                sprPart2_Sheet1.ColumnCount = 0;

                sprPart4_Sheet1.RowCount = 0;
                sprPart4_Sheet1.ColumnCount = 0;

                sprPart1_Sheet1.RowHeader.Visible = false;
                sprPart1_Sheet1.ColumnHeader.Visible = false;

                sprPart2_Sheet1.RowHeader.Visible = false;
                sprPart2_Sheet1.ColumnHeader.Visible = false;

                sprPart4_Sheet1.RowHeader.Visible = false;
                sprPart4_Sheet1.ColumnHeader.Visible = false;

                // Save is disabled only when hiding. Showing leaves it for the load logic to
                // enable.
                this.SaveEnabled = false;
            }

            // These lines run for both values. Showing re-enables the grids, labels and processing
            // panel but leaves the headers hidden and the sheets at zero size.
            sprPart1.Enabled = !hide;
            sprPart2.Enabled = !hide;
            sprPart4.Enabled = !hide;
            lblPart1.Enabled = !hide;
            lblPart2.Enabled = !hide;
            lblPart4.Enabled = !hide;
            estPayProcessing.Enabled = !hide;
        }

        private void sprPart1_EnterCell(object sender, EnterCellEventArgs e)
        {

        }

        private void sprPart1_ButtonClicked(object sender, FarPoint.Win.Spread.EditorNotifyEventArgs e)
        {
            // If the event were triggered by a function and not be a user actually clicking the cell, ignore the event
            if (_epss.CallFromCheckBox) return;

            // The option change goes to the processing object first; results are then cleared
            // because the choice is an input to the penalty.
            _epss.Part1OptionSelected(e.Row, e.Column);
            ClearResults();
        }

        /// <summary>
        /// Add-transaction clicks go straight to the owner's subscriber; with no subscriber this
        /// throws.
        /// </summary>
        private void sprPart2_ButtonClicked(object sender, EditorNotifyEventArgs e)
        {
            _part2AddTxn(e.Row, e.Column);
            ClearResults();
        }

        private void sprPart2_Change(object sender, ChangeEventArgs e)
        {
            // Button cells also raise Change. They are left to sprPart2_ButtonClicked so they are
            // not treated as data edits.
            if (sprPart2_Sheet1.Cells[e.Row, e.Column].CellType is ButtonCellType)
            {
                return;
            }

            // The processing object handles the edited cell, and clearing follows because any edit
            // makes the result stale.
            _epss.sprdPart2Change(e.Row, e.Column);
           
            ClearResults();
        }

        private void sprPart2_LeaveCell(object sender, LeaveCellEventArgs e)
        {
            // Column 2 is the first column that can take input, so the cursor is never allowed to
            // land left of it.
            if (e.NewColumn < 2) e.NewColumn = 2; // Ignore first column and first header column

            // Step right past locked cells until an unlocked cell or a button cell is found. Past
            // the last column it wraps to column 2 of the next row, and past the last row it wraps
            // to row 0. For example, with 10 columns, leaving toward a locked cell at row 3,
            // column 9 moves the cursor to row 4, column 2.
            while (sprPart2_Sheet1.Cells[e.NewRow, e.NewColumn].Locked || sprPart2_Sheet1.Columns[e.NewColumn].Locked)
            {
                // Button cells are locked but must stay reachable so the user can add a
                // transaction row.
                if ((sprPart2_Sheet1.Cells[e.NewRow, e.NewColumn].CellType != null) &&
                    (sprPart2_Sheet1.Cells[e.NewRow, e.NewColumn].CellType is ButtonCellType))
                {
                    break;
                }

                // ColumnCount - 1 is the last column index, so stepping right stops there and
                // wraps instead.
                if (e.NewColumn < (sprPart2_Sheet1.ColumnCount - 1))
                {
                    e.NewColumn = e.NewColumn + 1;
                }
                else
                {
                    // After a wrap the column resets to 2, not 0, so the first two columns stay
                    // skipped on the new row too.
                    e.NewColumn = 2;

                    if (e.NewRow < (sprPart2_Sheet1.RowCount - 1))
                    {
                        e.NewRow = e.NewRow + 1;
                    }
                    else
                    {
                        e.NewRow = 0;
                    }
                }
            }
        }

        private void sprPart4_ButtonClicked(object sender, EditorNotifyEventArgs e)
        {
            // Only the row reaches the subscriber.
            _part4AddTxn(e.Row);            
            ClearResults();
        }

        private void sprPart4_Change(object sender, ChangeEventArgs e)
        {
            // Clicks on button cells are handled in ButtonClicked, so their Change event is
            // ignored here. Otherwise the button cell would be processed as a data edit.
            if (sprPart4_Sheet1.Cells[e.Row, e.Column].CellType is ButtonCellType)
            {
                return;
            }

            // A date change set from code raises one Change event, which is consumed here. Only
            // that one event is skipped, and results are not cleared for it.
            if (_epss.DateChange == true)
            {
                // The flag is reset before returning, so the next user edit is handled normally.
                _epss.DateChange = false;
                return;
            }

            // Edits reach the processing object by row and column, and results are cleared
            // afterwards.
            _epss.sprdPart4Change(e.Row, e.Column);         
            ClearResults();
        }

        private void sprPart4_LeaveCell(object sender, LeaveCellEventArgs e)
        {
            // A date error in the cell being left cancels the move, so focus stays on the bad
            // date. The flag is cleared here so the next move is allowed.
            if (_epss.DateError == true)
            {
                // Setting the new position to the current cell keeps focus there. The loop below
                // leaves it alone as long as that cell is unlocked.
                e.NewRow = e.Row;
                e.NewColumn = e.Column;
                _epss.DateError = false;
            }

            // This uses the same skip rule as Part II: start at column 2, step over locked cells,
            // stop on a button cell, and wrap by column and then by row.
            if (e.NewColumn < 2) e.NewColumn = 2; // Ignore first column and first header column

            while (sprPart4_Sheet1.Cells[e.NewRow, e.NewColumn].Locked || sprPart4_Sheet1.Columns[e.NewColumn].Locked)
            {
                if ((sprPart4_Sheet1.Cells[e.NewRow, e.NewColumn].CellType != null) &&
                    (sprPart4_Sheet1.Cells[e.NewRow, e.NewColumn].CellType is ButtonCellType))
                {
                    break;
                }

                if (e.NewColumn < (sprPart4_Sheet1.ColumnCount - 1))
                {
                    e.NewColumn = e.NewColumn + 1;
                }
                else
                {
                    e.NewColumn = 2;

                    if (e.NewRow < (sprPart4_Sheet1.RowCount - 1))
                    {
                        e.NewRow = e.NewRow + 1;
                    }
                    else
                    {
                        e.NewRow = 0;
                    }
                }
            }
        }

        private void btnTransSave_Click(object sender, EventArgs e)
        {
            // Saving is delegated entirely; this handler does not change SaveEnabled or
            // CancelEnabled.
            _epss.SaveChanges();
        }

        private void btnTransCancel_Click(object sender, EventArgs e)
        {
            // Ask the user before canceling the outstanding changes
            var answer = MessageBox.Show("All outstanding changes will be canceled. Continue?", "Cancel Changes", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (answer == DialogResult.Cancel) return;
            // Reached only on OK. Unlike the grid edits, this path does not clear results.
            _epss.CancelChanges(false);
        }

        public void CancelExitMethod(UserControl ctrl)
        {
            // Forwards to the CancelExit subscribers; with none attached this throws
            // NullReferenceException.
            _cancelExit(ctrl);
        }

        private void sprPart4_EnterCell(object sender, EnterCellEventArgs e)
        {
            // The date held before editing is saved so Escape can restore it.
            if (sprPart4_Sheet1.Cells[e.Row, e.Column].CellType is DMIDateTimeCellType)
                preDate = sprPart4_Sheet1.Cells[e.Row, e.Column].Value;
        }

        /// <summary>
        /// Date Error cell callback function - to prevent leaving the date cell with error but to not lose focus
        /// </summary>
        /// <param name="Error"></param>
        private void dateEditor_dateError(bool Error)
        {
            _dateError = Error;
        }
        
        private void sprPart2_EnterCell(object sender, EnterCellEventArgs e)
        {

        }       

        /// <summary>
        /// A new multi-range, cell-unit selection model replaces the sheet's model before the range
        /// is set.
        /// </summary>
        private void SetSelection(SheetView sheet, int row, int col, int rowCount, int colCount)
        {
            DefaultSheetSelectionModel selection = new DefaultSheetSelectionModel();

            selection.SelectionPolicy = SelectionPolicy.MultiRange;
            selection.SelectionUnit = SelectionUnit.Cell;

            sheet.Models.Selection = selection;

            // SetSelection takes a start cell and extents, so (2, 3, 1, 1) selects just the cell
            // at row 2, column 3. The model is attached before the range is set.
            selection.SetSelection(row, col, rowCount, colCount);
            
        }

        /// <summary>
        /// Process
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnProcess_Click(object sender, EventArgs e)
        {
            // False tells the subscriber that the user clicked Process, not that a load requested
            // processing.
            _process(false);
            btnProcess.ForeColor = Color.Black;
        }

        private void ddbRunTo_Enter(object sender, EventArgs e)
        {
            // The date as it was on entry is kept in Tag.
            ddbRunTo.Tag = ddbRunTo.DateTime;
        }

        #region Run To

        /// <summary>
        /// On validation error, just warning message for user and no need to stop
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ddbRunTo_DmiInvalidDate(object sender, DMIDateBox.DmiInvalidDateArgs e)
        {

            // The date box reports "OK" for a valid date. Any other message is an error, and focus
            // returns to the box.
            if (e.Message != "OK")
            {
                DMIMessageBox.Show(this, "Run To Date Error: " + e.Message, "Invalid Date",
                 MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ddbRunTo.Focus();
            }
            else
            {
                // If new date entered then perform needed date validation for Parts 1,2, and 4
                RunToErrors runToErrors = _validateAndSaveRunTo();
                // After a valid date, focus moves to Process so the user can run the penalty with
                // the new date.
                btnProcess.Focus();
            }
            
            // Results are cleared on both valid and invalid dates.
            ClearResults();
        }
        
        #endregion

        /// <summary>
        /// Any edit to an input makes the last computed penalty stale. This blanks the result,
        /// turns off forms and reports, and marks the Process button red until processing runs
        /// again.
        /// </summary>
        public void ClearResults()
        {
            // A row of dashes takes the place of the amount until processing runs again.
            txtResult.Text = "--------------------";
            txtResult.ForeColor = Color.Black;
            // Forms and reports are switched off through the module options held by IC, so IC must
            // be set before any edit reaches this method.
            _IC.ModOptionEstPenalty.FormsEnabled = false;
            _IC.ModOptionEstPenalty.ReportsEnabled = false;
            Processed = false;
            // Red marks the screen as needing processing. Both process paths set it back to black.
            btnProcess.ForeColor = Color.Red;
        }

        public void FormatAmountsInTextBox(object oTextBox, double value)
        {
            // oTextBox must be a TextBox; the cast throws InvalidCastException for anything else.
            TextBox txtBx = (TextBox)oTextBox;
            // The format groups thousands, always keeps two decimals and uses the current
            // culture's separators.
            double dblValue = Math.Abs(value);
            // The absolute value is formatted, and negative values are wrapped in parentheses. For
            // example, -1234.5 shows as "(1,234.50)" in red and 1234.5 shows as "1,234.50" in
            // black.
            string strVal = dblValue.ToString("#,###,###,##0.00");

            if (value < 0)
                txtBx.Text = "(" + strVal + ")";
            else
                txtBx.Text = strVal;

            txtBx.ForeColor = (value < 0) ? Color.Red : Color.Black;
            // Any amount with no cents is shown black, even when negative. For example, -5 shows
            // as "(5.00)" in black, and -0.001 shows as "(0.00)" in black.
            if (strVal.Substring(strVal.Length - 3) == ".00")
                txtBx.ForeColor = Color.Black;
        }

        /// <summary>
        /// Added to re-set date value in table cell if escape key pressed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sprPart4_KeyUp(object sender, KeyEventArgs e)
        {
            // Only Escape is handled here; every other key is left to the grid.
            if (e.KeyCode == Keys.Escape)
            {  
                // Only date cells are restored. Other cells keep the grid's own Escape handling.
                if (sprPart4_Sheet1.ActiveCell.CellType is DMIDateTimeCellType)
                    sprPart4_Sheet1.ActiveCell.Value = preDate;
            }
        }


        private void spltrtopGrids_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // The penalty number decides which of the two grid-size save routines records the new
            // splitter position.
            if (_epss.PenNo == 101001)
            {
                // The 101001 check is the only test; every other penalty number uses
                // SaveGridSizeInd.
                _epss.SaveGridSize();
            }
            else
            {
                _epss.SaveGridSizeInd();
            }

        }

        private void spltrBot_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // This makes the same choice as the upper splitter, so both splitters save through the
            // same routine for a given penalty.
            if (_epss.PenNo == 101001)
            {
                _epss.SaveGridSize();
            }
            else
            {
                _epss.SaveGridSizeInd();
            }
        }

        private void spltEsttop_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Process Grid Changed - save the new width
            _IC.MainFrm.SH.EstPayGridSize.EstPayProWidth = estPayProcessing.Width;
        }

        private void sprPart4_CellClick(object sender, CellClickEventArgs e)
        {
            // A right click on a date cell opens a picker at the cursor. The cell is tinted green
            // while the picker is open.
            if ((e.Button == MouseButtons.Right) && sprPart4_Sheet1.Cells[e.Row, e.Column].CellType is DMIDateTimeCellType)
            {
                // Show the date picker form and allow changing the date.
                Color origColor = sprPart4_Sheet1.Cells[e.Row, e.Column].BackColor;
                sprPart4_Sheet1.Cells[e.Row, e.Column].BackColor = Color.LightGreen;

                DatePickerfrm datePicker = new DatePickerfrm();
                // Convert.ToDateTime throws FormatException when the cell holds text that does not
                // parse as a date.
                object cellValue = sprPart4_Sheet1.Cells[e.Row, e.Column].Value;
                // An empty cell converts to DateTime.MinValue, and the picker then opens on today
                // instead.
                DateTime entDate = Convert.ToDateTime(cellValue);

                datePicker.monthCalendar1.SetDate((entDate == DateTime.MinValue) ? DateTime.Now : entDate);

                datePicker.StartPosition = FormStartPosition.Manual;
                // Cursor.Position is in screen coordinates, which a top-level form's Location also
                // uses, so the picker opens at the pointer.
                datePicker.Location = Cursor.Position;

                // ShowDialog blocks until the picker closes, so DialogResult can be read right
                // after it.
                datePicker.ShowDialog(this);

                if (datePicker.DialogResult == DialogResult.OK)
                {
                    // The value is written back as a short date string, which raises the normal
                    // Change handling for the cell.
                    sprPart4_Sheet1.Cells[e.Row, e.Column].Value = datePicker.selectedDate.ToShortDateString();
                }

                // The original color is restored whether or not a date was chosen.
                sprPart4_Sheet1.Cells[e.Row, e.Column].BackColor = origColor;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The processing object is released even when disposing is false, so its references
            // are dropped on every dispose path.
            if (_epss != null)
            {
                // The processing object is told to clear its references before this control lets
                // go of it.
                _epss.SetObjectNull();
                _epss = null;
            }

            if (disposing && (components != null))
            {
               
                components.Dispose();
            }
            // base.Dispose runs last, after the processing object and the container have been
            // handled.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlPart1 = new System.Windows.Forms.Panel();
            this.btnTransCancel = new System.Windows.Forms.Button();
            this.btnTransSave = new System.Windows.Forms.Button();
            this.lblSelectedMod = new System.Windows.Forms.Label();
            this.lblPart1 = new System.Windows.Forms.Label();
            this.pnlSp1 = new System.Windows.Forms.Panel();
            this.sprPart1 = new FarPoint.Win.Spread.FpSpread();
            this.sprPart1_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.pnlPart2 = new System.Windows.Forms.Panel();
            this.lblPart2 = new System.Windows.Forms.Label();
            this.pnlSp2 = new System.Windows.Forms.Panel();
            this.sprPart2 = new FarPoint.Win.Spread.FpSpread();
            this.sprPart2_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.pnlPart4 = new System.Windows.Forms.Panel();
            this.lblPart4 = new System.Windows.Forms.Label();
            this.pnlSp4 = new System.Windows.Forms.Panel();
            this.sprPart4 = new FarPoint.Win.Spread.FpSpread();
            this.sprPart4_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.sprd1Sizer = new System.Windows.Forms.Label();
            this.sprd2Sizer = new System.Windows.Forms.Label();
            this.col4255sizer = new System.Windows.Forms.Label();
            this.col325sizer = new System.Windows.Forms.Label();
            this.col7200sizer = new System.Windows.Forms.Label();
            this.col3200sizer = new System.Windows.Forms.Label();
            this.col1500sizer = new System.Windows.Forms.Label();
            this.col2755sizer = new System.Windows.Forms.Label();
            this.pnlTopHolder = new System.Windows.Forms.Panel();
            this.spltEsttop = new System.Windows.Forms.Splitter();
            this.pnlEstTopLft = new System.Windows.Forms.Panel();
            this.spltrtopGrids = new System.Windows.Forms.Splitter();
            this.estPayProcessing = new InterestNet.EstimatedPaymentProcessing();
            this.pnlCompute = new System.Windows.Forms.Panel();
            this.lblRunTo = new System.Windows.Forms.Label();
            this.ddbRunTo = new IxdaRix.DMIDateBox();
            this.btnProcess = new System.Windows.Forms.Button();
            this.lblResults = new System.Windows.Forms.Label();
            this.txtResult = new System.Windows.Forms.TextBox();
            this.spltrBot = new System.Windows.Forms.Splitter();
            this.pnlPart1.SuspendLayout();
            this.pnlSp1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprPart1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprPart1_Sheet1)).BeginInit();
            this.pnlPart2.SuspendLayout();
            this.pnlSp2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprPart2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprPart2_Sheet1)).BeginInit();
            this.pnlPart4.SuspendLayout();
            this.pnlSp4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprPart4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprPart4_Sheet1)).BeginInit();
            this.pnlTopHolder.SuspendLayout();
            this.pnlEstTopLft.SuspendLayout();
            this.pnlCompute.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlPart1
            // 
            this.pnlPart1.Controls.Add(this.btnTransCancel);
            this.pnlPart1.Controls.Add(this.btnTransSave);
            this.pnlPart1.Controls.Add(this.lblSelectedMod);
            this.pnlPart1.Controls.Add(this.lblPart1);
            this.pnlPart1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlPart1.Location = new System.Drawing.Point(0, 0);
            this.pnlPart1.Name = "pnlPart1";
            this.pnlPart1.Size = new System.Drawing.Size(865, 39);
            this.pnlPart1.TabIndex = 8;
            // 
            // btnTransCancel
            // 
            this.btnTransCancel.Image = global::InterestNet.Properties.Resources.CancelSave;
            this.btnTransCancel.Location = new System.Drawing.Point(31, 2);
            this.btnTransCancel.Name = "btnTransCancel";
            this.btnTransCancel.Size = new System.Drawing.Size(26, 26);
            this.btnTransCancel.TabIndex = 21;
            this.btnTransCancel.UseVisualStyleBackColor = true;
            this.btnTransCancel.Click += new System.EventHandler(this.btnTransCancel_Click);
            // 
            // btnTransSave
            // 
            this.btnTransSave.Image = global::InterestNet.Properties.Resources.SaveBlue;
            this.btnTransSave.Location = new System.Drawing.Point(4, 2);
            this.btnTransSave.Name = "btnTransSave";
            this.btnTransSave.Size = new System.Drawing.Size(26, 26);
            this.btnTransSave.TabIndex = 22;
            this.btnTransSave.UseVisualStyleBackColor = true;
            this.btnTransSave.Click += new System.EventHandler(this.btnTransSave_Click);
            // 
            // lblSelectedMod
            // 
            this.lblSelectedMod.AutoSize = true;
            this.lblSelectedMod.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectedMod.Location = new System.Drawing.Point(68, 6);
            this.lblSelectedMod.Name = "lblSelectedMod";
            this.lblSelectedMod.Size = new System.Drawing.Size(99, 13);
            this.lblSelectedMod.TabIndex = 1;
            this.lblSelectedMod.Text = "selected module";
            // 
            // lblPart1
            // 
            this.lblPart1.AutoSize = true;
            this.lblPart1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPart1.Location = new System.Drawing.Point(305, 24);
            this.lblPart1.Name = "lblPart1";
            this.lblPart1.Size = new System.Drawing.Size(119, 13);
            this.lblPart1.TabIndex = 0;
            this.lblPart1.Text = "Part I - Reason for Filing";
            // 
            // pnlSp1
            // 
            this.pnlSp1.Controls.Add(this.sprPart1);
            this.pnlSp1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSp1.Location = new System.Drawing.Point(0, 0);
            this.pnlSp1.Name = "pnlSp1";
            this.pnlSp1.Padding = new System.Windows.Forms.Padding(5, 0, 0, 2);
            this.pnlSp1.Size = new System.Drawing.Size(570, 50);
            this.pnlSp1.TabIndex = 1;
            // 
            // sprPart1
            // 
            this.sprPart1.AccessibleDescription = "";
            this.sprPart1.BackColor = System.Drawing.SystemColors.Control;
            this.sprPart1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sprPart1.EditModeReplace = true;
            this.sprPart1.Location = new System.Drawing.Point(5, 0);
            this.sprPart1.Name = "sprPart1";
            this.sprPart1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.sprPart1.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.sprPart1_Sheet1});
            this.sprPart1.Size = new System.Drawing.Size(565, 48);
            this.sprPart1.TabIndex = 0;
            this.sprPart1.EnterCell += new FarPoint.Win.Spread.EnterCellEventHandler(this.sprPart1_EnterCell);
            this.sprPart1.ButtonClicked += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.sprPart1_ButtonClicked);
            // 
            // sprPart1_Sheet1
            // 
            this.sprPart1_Sheet1.Reset();
            this.sprPart1_Sheet1.SheetName = "Sheet1";
            // Formulas and custom names must be loaded with R1C1 reference style
            this.sprPart1_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.sprPart1_Sheet1.ColumnCount = 10;
            this.sprPart1_Sheet1.RowCount = 1;
            this.sprPart1_Sheet1.ColumnHeader.Visible = false;
            this.sprPart1_Sheet1.HorizontalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.Flat, System.Drawing.Color.Black);
            this.sprPart1_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.sprPart1_Sheet1.RowHeader.Visible = false;
            this.sprPart1_Sheet1.Rows.Get(0).Height = 17F;
            this.sprPart1_Sheet1.VerticalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.Flat, System.Drawing.Color.Black);
            this.sprPart1_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // pnlPart2
            // 
            this.pnlPart2.Controls.Add(this.lblPart2);
            this.pnlPart2.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlPart2.Location = new System.Drawing.Point(0, 56);
            this.pnlPart2.Name = "pnlPart2";
            this.pnlPart2.Size = new System.Drawing.Size(570, 15);
            this.pnlPart2.TabIndex = 2;
            // 
            // lblPart2
            // 
            this.lblPart2.AutoSize = true;
            this.lblPart2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPart2.Location = new System.Drawing.Point(11, 0);
            this.lblPart2.Name = "lblPart2";
            this.lblPart2.Size = new System.Drawing.Size(195, 13);
            this.lblPart2.TabIndex = 1;
            this.lblPart2.Text = "Part II - All Files Must Complete This Part";
            // 
            // pnlSp2
            // 
            this.pnlSp2.Controls.Add(this.sprPart2);
            this.pnlSp2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSp2.Location = new System.Drawing.Point(0, 71);
            this.pnlSp2.Name = "pnlSp2";
            this.pnlSp2.Padding = new System.Windows.Forms.Padding(5, 0, 0, 2);
            this.pnlSp2.Size = new System.Drawing.Size(570, 164);
            this.pnlSp2.TabIndex = 3;
            // 
            // sprPart2
            // 
            this.sprPart2.AccessibleDescription = "";
            this.sprPart2.BackColor = System.Drawing.SystemColors.Control;
            this.sprPart2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sprPart2.EditModeReplace = true;
            this.sprPart2.Location = new System.Drawing.Point(5, 0);
            this.sprPart2.Name = "sprPart2";
            this.sprPart2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.sprPart2.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.sprPart2_Sheet1});
            this.sprPart2.Size = new System.Drawing.Size(565, 162);
            this.sprPart2.TabIndex = 0;
            this.sprPart2.Change += new FarPoint.Win.Spread.ChangeEventHandler(this.sprPart2_Change);
            this.sprPart2.LeaveCell += new FarPoint.Win.Spread.LeaveCellEventHandler(this.sprPart2_LeaveCell);
            this.sprPart2.EnterCell += new FarPoint.Win.Spread.EnterCellEventHandler(this.sprPart2_EnterCell);
            this.sprPart2.ButtonClicked += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.sprPart2_ButtonClicked);
            // 
            // sprPart2_Sheet1
            // 
            this.sprPart2_Sheet1.Reset();
            this.sprPart2_Sheet1.SheetName = "Sheet1";
            // Formulas and custom names must be loaded with R1C1 reference style
            this.sprPart2_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.sprPart2_Sheet1.ColumnCount = 10;
            this.sprPart2_Sheet1.RowCount = 1;
            this.sprPart2_Sheet1.HorizontalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.Flat, System.Drawing.Color.Black);
            this.sprPart2_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.sprPart2_Sheet1.Rows.Get(0).Height = 15F;
            this.sprPart2_Sheet1.VerticalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.Flat, System.Drawing.Color.Black);
            this.sprPart2_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // pnlPart4
            // 
            this.pnlPart4.Controls.Add(this.lblPart4);
            this.pnlPart4.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlPart4.Location = new System.Drawing.Point(0, 280);
            this.pnlPart4.Name = "pnlPart4";
            this.pnlPart4.Size = new System.Drawing.Size(865, 15);
            this.pnlPart4.TabIndex = 4;
            // 
            // lblPart4
            // 
            this.lblPart4.AutoSize = true;
            this.lblPart4.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPart4.Location = new System.Drawing.Point(13, 0);
            this.lblPart4.Name = "lblPart4";
            this.lblPart4.Size = new System.Drawing.Size(123, 13);
            this.lblPart4.TabIndex = 2;
            this.lblPart4.Text = "Part IV - Regular Method";
            // 
            // pnlSp4
            // 
            this.pnlSp4.Controls.Add(this.sprPart4);
            this.pnlSp4.Controls.Add(this.sprd1Sizer);
            this.pnlSp4.Controls.Add(this.sprd2Sizer);
            this.pnlSp4.Controls.Add(this.col4255sizer);
            this.pnlSp4.Controls.Add(this.col325sizer);
            this.pnlSp4.Controls.Add(this.col7200sizer);
            this.pnlSp4.Controls.Add(this.col3200sizer);
            this.pnlSp4.Controls.Add(this.col1500sizer);
            this.pnlSp4.Controls.Add(this.col2755sizer);
            this.pnlSp4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSp4.Location = new System.Drawing.Point(0, 295);
            this.pnlSp4.Name = "pnlSp4";
            this.pnlSp4.Size = new System.Drawing.Size(865, 276);
            this.pnlSp4.TabIndex = 5;
            // 
            // sprPart4
            // 
            this.sprPart4.AccessibleDescription = "";
            this.sprPart4.BackColor = System.Drawing.SystemColors.Control;
            this.sprPart4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sprPart4.EditModeReplace = true;
            this.sprPart4.Location = new System.Drawing.Point(0, 0);
            this.sprPart4.Name = "sprPart4";
            this.sprPart4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.sprPart4.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.sprPart4_Sheet1});
            this.sprPart4.Size = new System.Drawing.Size(865, 276);
            this.sprPart4.TabIndex = 0;
            this.sprPart4.Change += new FarPoint.Win.Spread.ChangeEventHandler(this.sprPart4_Change);
            this.sprPart4.LeaveCell += new FarPoint.Win.Spread.LeaveCellEventHandler(this.sprPart4_LeaveCell);
            this.sprPart4.EnterCell += new FarPoint.Win.Spread.EnterCellEventHandler(this.sprPart4_EnterCell);
            this.sprPart4.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.sprPart4_CellClick);
            this.sprPart4.ButtonClicked += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.sprPart4_ButtonClicked);
            this.sprPart4.KeyUp += new System.Windows.Forms.KeyEventHandler(this.sprPart4_KeyUp);
            // 
            // sprPart4_Sheet1
            // 
            this.sprPart4_Sheet1.Reset();
            this.sprPart4_Sheet1.SheetName = "Sheet1";
            // Formulas and custom names must be loaded with R1C1 reference style
            this.sprPart4_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.sprPart4_Sheet1.ColumnCount = 10;
            this.sprPart4_Sheet1.RowCount = 1;
            this.sprPart4_Sheet1.ColumnHeader.Rows.Get(0).Height = 23F;
            this.sprPart4_Sheet1.HorizontalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.Flat, System.Drawing.Color.Black);
            this.sprPart4_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.sprPart4_Sheet1.Rows.Get(0).Height = 15F;
            this.sprPart4_Sheet1.VerticalGridLine = new FarPoint.Win.Spread.GridLine(FarPoint.Win.Spread.GridLineType.Flat, System.Drawing.Color.Black);
            this.sprPart4_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // sprd1Sizer
            // 
            this.sprd1Sizer.Location = new System.Drawing.Point(343, 103);
            this.sprd1Sizer.Name = "sprd1Sizer";
            this.sprd1Sizer.Size = new System.Drawing.Size(100, 17);
            this.sprd1Sizer.TabIndex = 1;
            this.sprd1Sizer.Text = "label1";
            this.sprd1Sizer.Visible = false;
            // 
            // sprd2Sizer
            // 
            this.sprd2Sizer.Location = new System.Drawing.Point(343, 120);
            this.sprd2Sizer.Name = "sprd2Sizer";
            this.sprd2Sizer.Size = new System.Drawing.Size(100, 15);
            this.sprd2Sizer.TabIndex = 2;
            this.sprd2Sizer.Text = "label1";
            this.sprd2Sizer.Visible = false;
            // 
            // col4255sizer
            // 
            this.col4255sizer.Location = new System.Drawing.Point(179, 52);
            this.col4255sizer.Name = "col4255sizer";
            this.col4255sizer.Size = new System.Drawing.Size(357, 23);
            this.col4255sizer.TabIndex = 7;
            this.col4255sizer.Text = "label1";
            this.col4255sizer.Visible = false;
            // 
            // col325sizer
            // 
            this.col325sizer.Location = new System.Drawing.Point(179, 88);
            this.col325sizer.Name = "col325sizer";
            this.col325sizer.Size = new System.Drawing.Size(21, 23);
            this.col325sizer.TabIndex = 3;
            this.col325sizer.Text = "label1";
            this.col325sizer.Visible = false;
            // 
            // col7200sizer
            // 
            this.col7200sizer.Location = new System.Drawing.Point(179, 120);
            this.col7200sizer.Name = "col7200sizer";
            this.col7200sizer.Size = new System.Drawing.Size(480, 23);
            this.col7200sizer.TabIndex = 4;
            this.col7200sizer.Text = "label1";
            this.col7200sizer.Visible = false;
            // 
            // col3200sizer
            // 
            this.col3200sizer.Location = new System.Drawing.Point(179, 152);
            this.col3200sizer.Name = "col3200sizer";
            this.col3200sizer.Size = new System.Drawing.Size(222, 23);
            this.col3200sizer.TabIndex = 5;
            this.col3200sizer.Text = "label1";
            this.col3200sizer.Visible = false;
            // 
            // col1500sizer
            // 
            this.col1500sizer.Location = new System.Drawing.Point(179, 186);
            this.col1500sizer.Name = "col1500sizer";
            this.col1500sizer.Size = new System.Drawing.Size(100, 23);
            this.col1500sizer.TabIndex = 6;
            this.col1500sizer.Text = "label1";
            this.col1500sizer.Visible = false;
            // 
            // col2755sizer
            // 
            this.col2755sizer.Location = new System.Drawing.Point(179, 220);
            this.col2755sizer.Name = "col2755sizer";
            this.col2755sizer.Size = new System.Drawing.Size(257, 23);
            this.col2755sizer.TabIndex = 8;
            this.col2755sizer.Text = "label1";
            this.col2755sizer.Visible = false;
            // 
            // pnlTopHolder
            // 
            this.pnlTopHolder.Controls.Add(this.spltEsttop);
            this.pnlTopHolder.Controls.Add(this.pnlEstTopLft);
            this.pnlTopHolder.Controls.Add(this.estPayProcessing);
            this.pnlTopHolder.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTopHolder.Location = new System.Drawing.Point(0, 39);
            this.pnlTopHolder.Name = "pnlTopHolder";
            this.pnlTopHolder.Size = new System.Drawing.Size(865, 235);
            this.pnlTopHolder.TabIndex = 6;
            // 
            // spltEsttop
            // 
            this.spltEsttop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(57)))), ((int)(((byte)(117)))));
            this.spltEsttop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.spltEsttop.Location = new System.Drawing.Point(295, 0);
            this.spltEsttop.Name = "spltEsttop";
            this.spltEsttop.Size = new System.Drawing.Size(6, 235);
            this.spltEsttop.TabIndex = 1;
            this.spltEsttop.TabStop = false;
            this.spltEsttop.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.spltEsttop_SplitterMoved);
            // 
            // pnlEstTopLft
            // 
            this.pnlEstTopLft.Controls.Add(this.pnlSp2);
            this.pnlEstTopLft.Controls.Add(this.pnlPart2);
            this.pnlEstTopLft.Controls.Add(this.spltrtopGrids);
            this.pnlEstTopLft.Controls.Add(this.pnlSp1);
            this.pnlEstTopLft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlEstTopLft.Location = new System.Drawing.Point(295, 0);
            this.pnlEstTopLft.Name = "pnlEstTopLft";
            this.pnlEstTopLft.Size = new System.Drawing.Size(570, 235);
            this.pnlEstTopLft.TabIndex = 2;
            // 
            // spltrtopGrids
            // 
            this.spltrtopGrids.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(57)))), ((int)(((byte)(117)))));
            this.spltrtopGrids.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.spltrtopGrids.Dock = System.Windows.Forms.DockStyle.Top;
            this.spltrtopGrids.Location = new System.Drawing.Point(0, 50);
            this.spltrtopGrids.Name = "spltrtopGrids";
            this.spltrtopGrids.Size = new System.Drawing.Size(570, 6);
            this.spltrtopGrids.TabIndex = 1;
            this.spltrtopGrids.TabStop = false;
            this.spltrtopGrids.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.spltrtopGrids_SplitterMoved);
            // 
            // estPayProcessing
            // 
            this.estPayProcessing.BackColor = System.Drawing.Color.Gainsboro;
            this.estPayProcessing.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.estPayProcessing.CorpPenalty = false;
            this.estPayProcessing.Dock = System.Windows.Forms.DockStyle.Left;
            this.estPayProcessing.Location = new System.Drawing.Point(0, 0);
            this.estPayProcessing.MaximumSize = new System.Drawing.Size(295, 235);
            this.estPayProcessing.MinimumSize = new System.Drawing.Size(295, 235);
            this.estPayProcessing.Name = "estPayProcessing";
            this.estPayProcessing.SetByMethodCode = false;
            this.estPayProcessing.Size = new System.Drawing.Size(295, 235);
            this.estPayProcessing.TabIndex = 0;
            // 
            // pnlCompute
            // 
            this.pnlCompute.Controls.Add(this.lblRunTo);
            this.pnlCompute.Controls.Add(this.ddbRunTo);
            this.pnlCompute.Controls.Add(this.btnProcess);
            this.pnlCompute.Controls.Add(this.lblResults);
            this.pnlCompute.Controls.Add(this.txtResult);
            this.pnlCompute.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlCompute.Location = new System.Drawing.Point(0, 571);
            this.pnlCompute.Name = "pnlCompute";
            this.pnlCompute.Size = new System.Drawing.Size(865, 30);
            this.pnlCompute.TabIndex = 7;
            // 
            // lblRunTo
            // 
            this.lblRunTo.AutoSize = true;
            this.lblRunTo.BackColor = System.Drawing.Color.Transparent;
            this.lblRunTo.Location = new System.Drawing.Point(94, 9);
            this.lblRunTo.Name = "lblRunTo";
            this.lblRunTo.Size = new System.Drawing.Size(43, 13);
            this.lblRunTo.TabIndex = 42;
            this.lblRunTo.Text = "Run To";
            // 
            // ddbRunTo
            // 
            this.ddbRunTo.BeepOnError = false;
            this.ddbRunTo.DmiBlankDateAllowed = false;
            this.ddbRunTo.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
            this.ddbRunTo.HidePromptOnLeave = false;
            this.ddbRunTo.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.ddbRunTo.IRSDate = true;
            this.ddbRunTo.Location = new System.Drawing.Point(147, 6);
            this.ddbRunTo.Mask = "00/00/0000";
            this.ddbRunTo.MaxLength = 10;
            this.ddbRunTo.Name = "ddbRunTo";
            this.ddbRunTo.PeriodValue = false;
            this.ddbRunTo.PromptChar = ' ';
            this.ddbRunTo.ShortcutsEnabled = false;
            this.ddbRunTo.Size = new System.Drawing.Size(80, 20);
            this.ddbRunTo.TabIndex = 40;
            this.ddbRunTo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ddbRunTo.ValidatingType = null;
            this.ddbRunTo.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.ddbRunTo_DmiInvalidDate);
            this.ddbRunTo.Enter += new System.EventHandler(this.ddbRunTo_Enter);
            // 
            // btnProcess
            // 
            this.btnProcess.Location = new System.Drawing.Point(17, 4);
            this.btnProcess.Name = "btnProcess";
            this.btnProcess.Size = new System.Drawing.Size(70, 23);
            this.btnProcess.TabIndex = 39;
            this.btnProcess.Text = "Process";
            this.btnProcess.UseVisualStyleBackColor = true;
            this.btnProcess.Click += new System.EventHandler(this.btnProcess_Click);
            // 
            // lblResults
            // 
            this.lblResults.AutoSize = true;
            this.lblResults.BackColor = System.Drawing.Color.Transparent;
            this.lblResults.Location = new System.Drawing.Point(680, 10);
            this.lblResults.Name = "lblResults";
            this.lblResults.Size = new System.Drawing.Size(45, 13);
            this.lblResults.TabIndex = 41;
            this.lblResults.Text = "Penalty ";
            // 
            // txtResult
            // 
            this.txtResult.BackColor = System.Drawing.SystemColors.Window;
            this.txtResult.ForeColor = System.Drawing.Color.Red;
            this.txtResult.Location = new System.Drawing.Point(731, 7);
            this.txtResult.Name = "txtResult";
            this.txtResult.ReadOnly = true;
            this.txtResult.Size = new System.Drawing.Size(97, 20);
            this.txtResult.TabIndex = 38;
            this.txtResult.TabStop = false;
            this.txtResult.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // spltrBot
            // 
            this.spltrBot.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(57)))), ((int)(((byte)(117)))));
            this.spltrBot.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.spltrBot.Dock = System.Windows.Forms.DockStyle.Top;
            this.spltrBot.Location = new System.Drawing.Point(0, 274);
            this.spltrBot.Name = "spltrBot";
            this.spltrBot.Size = new System.Drawing.Size(865, 6);
            this.spltrBot.TabIndex = 2;
            this.spltrBot.TabStop = false;
            this.spltrBot.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.spltrBot_SplitterMoved);
            // 
            // EstimatedPaymentParts124Ctrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlSp4);
            this.Controls.Add(this.pnlCompute);
            this.Controls.Add(this.pnlPart4);
            this.Controls.Add(this.spltrBot);
            this.Controls.Add(this.pnlTopHolder);
            this.Controls.Add(this.pnlPart1);
            this.Name = "EstimatedPaymentParts124Ctrl";
            this.Size = new System.Drawing.Size(865, 601);
            this.pnlPart1.ResumeLayout(false);
            this.pnlPart1.PerformLayout();
            this.pnlSp1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sprPart1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprPart1_Sheet1)).EndInit();
            this.pnlPart2.ResumeLayout(false);
            this.pnlPart2.PerformLayout();
            this.pnlSp2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sprPart2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprPart2_Sheet1)).EndInit();
            this.pnlPart4.ResumeLayout(false);
            this.pnlPart4.PerformLayout();
            this.pnlSp4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sprPart4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprPart4_Sheet1)).EndInit();
            this.pnlTopHolder.ResumeLayout(false);
            this.pnlEstTopLft.ResumeLayout(false);
            this.pnlCompute.ResumeLayout(false);
            this.pnlCompute.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public Panel pnlPart1;
        public Panel pnlSp1;
        public Panel pnlPart2;
        public Panel pnlSp2;
        public FpSpread sprPart1;
        public SheetView sprPart1_Sheet1;
        public Panel pnlPart4;
        public Panel pnlSp4;
        public Label lblPart1;
        public FpSpread sprPart2;
        public SheetView sprPart2_Sheet1;
        public FpSpread sprPart4;
        public SheetView sprPart4_Sheet1;
        public Label lblPart2;
        public Label lblPart4;
        private Label lblSelectedMod;
        private Button btnTransCancel;
        private Button btnTransSave;
        public Panel pnlTopHolder;
        /// <summary>
        /// Its width is restored in LoadData and saved when spltEsttop moves.
        /// </summary>
        public EstimatedPaymentProcessing estPayProcessing;
        private System.Windows.Forms.Panel pnlEstTopLft;
        private System.Windows.Forms.Splitter spltEsttop;
        private Splitter spltrtopGrids;
        private Splitter spltrBot;
        /// <summary>
        /// These hidden labels only carry sizes; the constructor reads their designer sizes into
        /// the default height and width fields.
        /// </summary>
        private Label sprd1Sizer;
        private Label sprd2Sizer;
        private Label col4255sizer;
        private Label col325sizer;
        private Label col7200sizer;
        private Label col3200sizer;
        private Label col1500sizer;
        private Label col2755sizer;
        private Panel pnlCompute;
        /// <summary>
        /// ClearResults fills this with the dashed placeholder, and FormatAmountsInTextBox can
        /// format an amount into it.
        /// </summary>
        public TextBox txtResult;
        private Label lblRunTo;
        /// <summary>
        /// Its Enter handler stores the entry date in Tag, and its DmiInvalidDate handler reacts to
        /// each date entered and clears results.
        /// </summary>
        public DMIDateBox ddbRunTo;
        private Button btnProcess;
        public Label lblResults;
    }
}
