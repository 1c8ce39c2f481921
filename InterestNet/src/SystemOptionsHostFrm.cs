/*
 * Shows a two-tab dialog where the user edits local system options and switches run methods on or
 * off, then writes the changes back to the application's data files. LoadOptions fills both grids.
 * Run methods come from a join of the application's run-method list with its toggle table into
 * dtRM, which fpSpread1 binds to. System options are copied into the working tables _sysOptions
 * and _fileBckLoc and laid out row by row with combo cells. Grid events change only dtRM and these
 * copies and enable Save and Cancel, whose enabled state doubles as the unsaved-changes flag;
 * btnSave_Click pushes each changed table into the shared IntNetAppObj data and writes it through
 * UpdateIndexedTable, btnCancel_Click discards edits by rerunning LoadOptions, and closing first
 * offers to save.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using TypedDataSets;
using DataVdb;
using DMICustomMessageBox;
using InterestNetSingleton;
using System.IO;

namespace InterestNet
{
    public partial class SystemOptionsHostFrm : Form
    {
        /// <summary>
        /// Column indexes for the two grids. _rm.._cm follow the field order of the RunMethodGridRow record built
        /// in LoadOptions (number, enabled flag, type, description, comments), so the two must be
        /// reordered together. _cOpt* are the option-grid columns; the designer creates only the
        /// first three.
        /// </summary>
        private const int _rm = 0;
        private const int _ed = 1;
        private const int _ty = 2;
        private const int _ds = 3;
        private const int _cm = 4;
        private const int _cOptCD = 0;
        private const int _cOptDesc = 1;
        private const int _cOptVal = 2;
        private const int _cOptLoc = 3;
        private const int _cOptBtn = 4;

        /// <summary>
        /// Set from outside through IC; its current data file path and main form are used when the
        /// user asks for a backup after picking a new folder, so it must be assigned before that
        /// button is used.
        /// </summary>
        private IntNetCtrls _IC;
        /// <summary>
        /// Shared application object (IntNetAppObj.Instance) holding the loaded settings tables,
        /// feature list and flags that this form reads and updates.
        /// </summary>
        private IntNetAppObj _ind;
        /// <summary>
        /// Working copy of the stored system options; combo edits change this table only, and Save
        /// merges it back into the shared table before writing.
        /// </summary>
        private dsLocalRW.SystemOptionsDataTable _sysOptions;
        /// <summary>
        /// Working copy of the stored backup locations, changed by the folder picker and merged
        /// back into the shared table on Save.
        /// </summary>
        private dsLocalRW.FileBackupLocationDataTable _fileBckLoc;
        /// <summary>
        /// Rebuilt on every LoadOptions call and read back by btnSave_Click, which copies its
        /// enable column into the shared toggle table.
        /// </summary>
        private DataTable dtRM;

        public IntNetCtrls IC
        {
            get { return _IC; }
            set { _IC = value; }
        }

        public SystemOptionsHostFrm()
        {
            // Only sizing and grid styling happen here; no data is loaded, so both grids stay
            // empty until LoadOptions runs.
            InitializeComponent();
            ButtonIconsizer.SizeIcons(this);
            ButtonIconsizer.SetFontSize(this);
            _ind = IntNetAppObj.Instance;

            ToolTip t = new ToolTip();
            t.SetToolTip(btnSave, "Save");
            t.SetToolTip(btnCancel, "Cancel");

            // Both grids get the same renderer setup; the second block repeats it for sprdSysOpts,
            // so a style change has to be made in both places.
            fpSpread1.InterfaceRenderer = null;

            fpSpread1.FocusRenderer = new FarPoint.Win.Spread.DefaultFocusIndicatorRenderer();
            fpSpread1.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new FarPoint.Win.Spread.CellType.ColumnHeaderRenderer();
            fpSpread1.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.On;
            fpSpread1.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new FarPoint.Win.Spread.CellType.CornerRenderer();

            fpSpread1.HorizontalScrollBar.Renderer = null;
            fpSpread1.VerticalScrollBar.Renderer = null;
            fpSpread1_Sheet1.GrayAreaBackColor = Color.White;
            // With auto sizing and auto headings off, binding a DataSource leaves the designer's
            // column widths and header labels in place instead of taking them from the bound
            // table's columns.
            fpSpread1_Sheet1.DataAutoSizeColumns = false;
            fpSpread1_Sheet1.DataAutoHeadings = false;

            sprdSysOpts.InterfaceRenderer = null;

            sprdSysOpts.FocusRenderer = new FarPoint.Win.Spread.DefaultFocusIndicatorRenderer();
            sprdSysOpts.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new FarPoint.Win.Spread.CellType.ColumnHeaderRenderer();
            sprdSysOpts.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.On;
            sprdSysOpts.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new FarPoint.Win.Spread.CellType.CornerRenderer();

            sprdSysOpts.HorizontalScrollBar.Renderer = null;
            sprdSysOpts.VerticalScrollBar.Renderer = null;
            sprdSysOpts_Sheet1.GrayAreaBackColor = Color.White;
            sprdSysOpts_Sheet1.DataAutoSizeColumns = false;
            sprdSysOpts_Sheet1.DataAutoHeadings = false;
        }
        
        /// <summary>
        /// Fills both grids from the current application data and disables Save and Cancel;
        /// btnCancel_Click calls it again to discard edits, so it has to work when run more than
        /// once on the same grids.
        /// </summary>
        public void LoadOptions()
        {
            //Enable / Disable  :   Run Methods
            btnCancel.Enabled = false;
            btnSave.Enabled = false;

            // Each toggle row matched on RMNo becomes one grid row, so run methods without a
            // toggle row are left out. The type text is chosen by number: 5 gives "Fed", 12 gives
            // "State" because the 11–15 list overrides the first range, 2500 gives "State", and
            // 1500 gives "Custom".
            IEnumerable<RunMethodGridRow<int, bool, string, string, string>> q1 =
            from decrow in _ind.RumMethods.DecRunMeth
            from togrow in _ind.CommonSettings.RunMethToggle
            where decrow.RMNo == togrow.RMNo
            select new RunMethodGridRow<int, bool, string, string, string>(decrow.RMNo, (togrow.Enabled == 1), DataUtil.Between(decrow.RMNo, 1, 999) && !InList(decrow.RMNo, new int[] { 11, 12, 13, 14, 15 }) ? "Fed" : DataUtil.Between(decrow.RMNo, 2000, 2999) || InList(decrow.RMNo, new int[] { 11, 12, 13, 14, 15 }) ? "State" : "Custom", decrow.sDesc, decrow.Comments);

            dtRM = new DataTable("RM");

            using (LinqHelper lx = new LinqHelper())
            {
                dtRM = lx.LINQToDataTable(q1);
            }
            // Marks the freshly built rows as unchanged, so the GetChanges check in btnSave_Click
            // stays null until a grid cell is edited.
            dtRM.AcceptChanges();

            fpSpread1.DataSource = dtRM;

            // Only the enable column stays editable; number, type, description and comments are
            // locked.
            fpSpread1_Sheet1.Columns[_rm].Locked = true;
            fpSpread1_Sheet1.Columns[_ty].Locked = true;
            fpSpread1_Sheet1.Columns[_ds].Locked = true;
            fpSpread1_Sheet1.Columns[_cm].Locked = true;

            // Widths are read from the sizer labels on the options tab, covered by the docked
            // grid, rather than fixed numbers; the form's font auto-scaling resizes those labels,
            // so the columns follow the same scale.
            fpSpread1_Sheet1.Columns[_ed].Width = col117h20sizer.Width;
            fpSpread1_Sheet1.Columns[_ty].Width = col60sizer.Width;
            fpSpread1_Sheet1.Columns[_ds].Width = col155sizer.Width;
            fpSpread1_Sheet1.Columns[_cm].Width = col303sizer.Width;
            fpSpread1_Sheet1.Columns[_ed].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
            fpSpread1_Sheet1.Columns[_ty].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;

            // Header and every row take the height of col117h20sizer, giving both grids one shared
            // row height.
            fpSpread1_Sheet1.ColumnHeader.Rows[0].Height = col117h20sizer.Height;
            foreach (FarPoint.Win.Spread.Row dr1 in fpSpread1_Sheet1.Rows)
            {
                // Run methods 1 and 11–15 get a locked enable cell; btnSave_Click skips the same
                // numbers, so both lists must be kept equal. The lookup uses the grid row index on
                // dtRM, relying on the grid showing rows in table order.
                if (this.InList(Convert.ToInt32(dtRM.Rows[dr1.Index]["RMNo"]), new int[] { 1, 11, 12, 13, 14, 15 }))
                {
                    fpSpread1_Sheet1.Cells[dr1.Index, _ed].Locked = true;
                }
                dr1.Height = col117h20sizer.Height;                
            }

            // Floating text tips are used; fpSpread1_TextTipFetch turns on wrapping for them.
            fpSpread1.TextTipPolicy = FarPoint.Win.Spread.TextTipPolicy.Floating;
            fpSpread1.TextTipFetch += new FarPoint.Win.Spread.TextTipFetchEventHandler(fpSpread1_TextTipFetch);

            // Fresh working copies are made on every call, so a reload after Cancel drops any
            // option or location edits not yet saved.
            _sysOptions = new dsLocalRW.SystemOptionsDataTable();
            _fileBckLoc = new dsLocalRW.FileBackupLocationDataTable();
            _sysOptions.Merge(_ind.INLocalRW.SystemOptions);
            _fileBckLoc.Merge(_ind.INLocalRW.FileBackupLocation);

            //System Options
            {
                int r = 0;
                // Row building starts with one row and adds one before each later option; because
                // the first option can be skipped, the count may end one too high, and RowCount =
                // r below trims it. With feature 102 present only option 1030 is added: RowCount
                // goes from 1 to 2, r ends at 1, and the sheet is cut back to one row.
                sprdSysOpts_Sheet1.RowCount = 1;
                // The designer creates three columns; the location and button columns are added
                // only on the first load, so a reload after Cancel does not add them again.
                if (sprdSysOpts_Sheet1.ColumnCount == 3)
                {
                    sprdSysOpts_Sheet1.ColumnCount = 5;
                }

                {
                    // Feature gates: 102 leaves only option 1030, 104 also hides 1010 and 1020,
                    // and 1020 appears only when feature 10 is present.
                    if (!_ind.Features.Contains(102))
                    {
                        // Labels and stored codes are parallel arrays, and ItemData at the chosen
                        // index is what sprdSysOpts_ComboCloseUp stores. Here the order is
                        // reversed ("1" first), so the shown label is picked by comparing the
                        // value with 1 rather than by indexing.
                        string[] itema = { "Mark As Added", "Do Not Mark As Added" };
                        string[] itemb = { "1", "0" };
                        FarPoint.Win.Spread.CellType.ComboBoxCellType cb = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
                        cb.Items = itema;
                        cb.ItemData = itemb;
                        sprdSysOpts_Sheet1.Columns[_cOptDesc].Locked = true;
                        sprdSysOpts_Sheet1.Columns[_cOptLoc].Locked = true;
                        sprdSysOpts_Sheet1.Cells[r, _cOptCD].Value = _sysOptions.FindByOptionCode(1000).OptionCode;
                        sprdSysOpts_Sheet1.Cells[r, _cOptDesc].Value = _sysOptions.FindByOptionCode(1000).OptionDesc;
                        sprdSysOpts_Sheet1.Cells[r, _cOptVal].CellType = cb;
                        if (_sysOptions.FindByOptionCode(1000).OptionValue == 1)
                        {
                            sprdSysOpts_Sheet1.Cells[r, _cOptVal].Value = itema[0];
                        }
                        else
                        {
                            sprdSysOpts_Sheet1.Cells[r, _cOptVal].Value = itema[1];
                        }
                        // The value cell spans three columns (value, location, button) on every
                        // option row except an enabled 1040, which needs its location and button
                        // cells visible.
                        sprdSysOpts_Sheet1.AddSpanCell(r, _cOptVal, 1, 3);
                        r += 1;
                    }

                    if (!_ind.Features.Contains(102) && !_ind.Features.Contains(104))
                    {
                        sprdSysOpts_Sheet1.RowCount += 1;
                        string[] itema = { "Do Not Mask Taxpayer Info", "Mask Taxpayer Info" };
                        string[] itemb = { "0", "1" };
                        FarPoint.Win.Spread.CellType.ComboBoxCellType cb = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
                        cb.Items = itema;
                        cb.ItemData = itemb;
                        sprdSysOpts_Sheet1.Cells[r, _cOptCD].Value = _sysOptions.FindByOptionCode(1010).OptionCode;
                        sprdSysOpts_Sheet1.Cells[r, _cOptDesc].Value = _sysOptions.FindByOptionCode(1010).OptionDesc;
                        sprdSysOpts_Sheet1.Cells[r, _cOptVal].CellType = cb;
                        // The stored value is used directly as an index into itema, so it must lie
                        // within the list: 0 shows "Do Not Mask Taxpayer Info" and 1 shows "Mask
                        // Taxpayer Info".
                        sprdSysOpts_Sheet1.Cells[r, _cOptVal].Value = itema[_sysOptions.FindByOptionCode(1010).OptionValue];
                        sprdSysOpts_Sheet1.AddSpanCell(r, _cOptVal, 1, 3);
                        r += 1;
                    }

                    if (_ind.Features.Contains(10) && !_ind.Features.Contains(102) && !_ind.Features.Contains(104))
                    {
                        sprdSysOpts_Sheet1.RowCount += 1;
                        // Stored values 0 to 3 map by position to Disabled, Weekly, Bi-Weekly and
                        // Monthly.
                        string[] itema = { "Disabled", "Weekly", "Bi-Weekly", "Monthly" };
                        string[] itemb = { "0", "1", "2", "3" };
                        FarPoint.Win.Spread.CellType.ComboBoxCellType cb = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
                        cb.Items = itema;
                        cb.ItemData = itemb;
                        sprdSysOpts_Sheet1.Cells[r, _cOptCD].Value = _sysOptions.FindByOptionCode(1020).OptionCode;
                        sprdSysOpts_Sheet1.Cells[r, _cOptDesc].Value = _sysOptions.FindByOptionCode(1020).OptionDesc;
                        sprdSysOpts_Sheet1.Cells[r, _cOptVal].CellType = cb;
                        sprdSysOpts_Sheet1.Cells[r, _cOptVal].Value = itema[_sysOptions.FindByOptionCode(1020).OptionValue];
                        sprdSysOpts_Sheet1.AddSpanCell(r, _cOptVal, 1, 3);
                        r += 1;
                    }

                    {
                        // Option 1030 is added whatever the feature list holds, so it is the one
                        // row every load produces.
                        sprdSysOpts_Sheet1.RowCount += 1;
                        string[] itema = { "Disabled", "Enabled" };
                        string[] itemb = { "0", "1" };
                        FarPoint.Win.Spread.CellType.ComboBoxCellType cb = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
                        cb.Items = itema;
                        cb.ItemData = itemb;
                        sprdSysOpts_Sheet1.Cells[r, _cOptCD].Value = _sysOptions.FindByOptionCode(1030).OptionCode;
                        sprdSysOpts_Sheet1.Cells[r, _cOptDesc].Value = _sysOptions.FindByOptionCode(1030).OptionDesc;
                        sprdSysOpts_Sheet1.Cells[r, _cOptVal].CellType = cb;
                        sprdSysOpts_Sheet1.Cells[r, _cOptVal].Value = itema[_sysOptions.FindByOptionCode(1030).OptionValue];
                        sprdSysOpts_Sheet1.AddSpanCell(r, _cOptVal, 1, 3);
                        r += 1;
                    }
                    
                    if (!_ind.Features.Contains(102))
                    {
                        sprdSysOpts_Sheet1.RowCount += 1;
                        string[] itema = { "Disabled", "Enabled" };
                        string[] itemb = { "0", "1" };
                        FarPoint.Win.Spread.CellType.ComboBoxCellType cb = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
                        cb.Items = itema;
                        cb.ItemData = itemb;
                        // An enabled backup option shows the saved folder in a read-only text cell
                        // plus a "..." button that raises sprdSysOpts_ButtonClicked; a disabled
                        // one collapses the row with the usual three-column span.
                        if (itema[_sysOptions.FindByOptionCode(1040).OptionValue] == "Enabled")
                        {
                            FarPoint.Win.Spread.CellType.TextCellType fpText = new FarPoint.Win.Spread.CellType.TextCellType();
                            fpText.ReadOnly = true;
                            sprdSysOpts_Sheet1.Cells[r, _cOptCD].Value = _sysOptions.FindByOptionCode(1040).OptionCode;
                            sprdSysOpts_Sheet1.Cells[r, _cOptDesc].Value = _sysOptions.FindByOptionCode(1040).OptionDesc;
                            sprdSysOpts_Sheet1.Cells[r, _cOptVal].CellType = cb;
                            sprdSysOpts_Sheet1.Cells[r, _cOptVal].Value = itema[_sysOptions.FindByOptionCode(1040).OptionValue];
                            sprdSysOpts_Sheet1.Cells[r, _cOptLoc].CellType = fpText;
                            // The folder shown is read from the shared stored table, not from the
                            // _fileBckLoc working copy.
                            sprdSysOpts_Sheet1.Cells[r, _cOptLoc].Value = _ind.INLocalRW.FileBackupLocation.FindByOptionCode(1040).Location;
                            FarPoint.Win.Spread.CellType.ButtonCellType fpBtn = new FarPoint.Win.Spread.CellType.ButtonCellType();
                            fpBtn.Text = "...";
                            sprdSysOpts_Sheet1.Cells[r, _cOptBtn].CellType = fpBtn;
                        }
                        else
                        {
                            sprdSysOpts_Sheet1.Cells[r, _cOptCD].Value = _sysOptions.FindByOptionCode(1040).OptionCode;
                            sprdSysOpts_Sheet1.Cells[r, _cOptDesc].Value = _sysOptions.FindByOptionCode(1040).OptionDesc;
                            sprdSysOpts_Sheet1.Cells[r, _cOptVal].CellType = cb;
                            sprdSysOpts_Sheet1.Cells[r, _cOptVal].Value = itema[_sysOptions.FindByOptionCode(1040).OptionValue];
                            sprdSysOpts_Sheet1.AddSpanCell(r, _cOptVal, 1, 3);
                        }
                        r += 1;
                    }

                    if (!_ind.Features.Contains(102))
                    {
                        sprdSysOpts_Sheet1.RowCount += 1;
                        string[] itema = { "Disabled", "Enabled" };
                        string[] itemb = { "0", "1" };
                        FarPoint.Win.Spread.CellType.ComboBoxCellType cb = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
                        cb.Items = itema;
                        cb.ItemData = itemb;
                        sprdSysOpts_Sheet1.Cells[r, _cOptCD].Value = _sysOptions.FindByOptionCode(1050).OptionCode;
                        sprdSysOpts_Sheet1.Cells[r, _cOptDesc].Value = _sysOptions.FindByOptionCode(1050).OptionDesc;
                        sprdSysOpts_Sheet1.Cells[r, _cOptVal].CellType = cb;
                        sprdSysOpts_Sheet1.Cells[r, _cOptVal].Value = itema[_sysOptions.FindByOptionCode(1050).OptionValue];
                        sprdSysOpts_Sheet1.AddSpanCell(r, _cOptVal, 1, 3);
                        r += 1;
                    }

                    sprdSysOpts_Sheet1.Columns[_cOptCD].Width = col73sizer.Width;
                    sprdSysOpts_Sheet1.Columns[_cOptDesc].Width = col321sizer.Width;
                    // col314sizer's width is split 40%, 55% and 5% among value, location and
                    // button, each rounded by Convert.ToInt32; at its designer width of 422 that
                    // gives 169, 232 and 21, filling the same 422.
                    int c = Convert.ToInt32(col314sizer.Width * 0.4);
                    int d = Convert.ToInt32(col314sizer.Width * 0.55);
                    int e = Convert.ToInt32(col314sizer.Width * 0.05);
                    sprdSysOpts_Sheet1.Columns[_cOptVal].Width = c;
                    sprdSysOpts_Sheet1.Columns[_cOptLoc].Width = d;
                    sprdSysOpts_Sheet1.Columns[_cOptBtn].Width = e; 
                    sprdSysOpts_Sheet1.RowCount = r;
                    // The "Current Setting" header spans the same three columns as the value
                    // cells; btnCancel_Click removes this span before reloading so it is not added
                    // twice.
                    sprdSysOpts_Sheet1.AddColumnHeaderSpanCell(0, _cOptVal, 1, 3);

                    sprdSysOpts_Sheet1.ColumnHeader.Rows[0].Height = col117h20sizer.Height;
                    foreach (FarPoint.Win.Spread.Row dr1 in sprdSysOpts_Sheet1.Rows)
                    {
                        dr1.Height = col117h20sizer.Height;
                    }

                    // The code column stays in the sheet but hidden; sprdSysOpts_ComboCloseUp
                    // reads it to learn which option a row holds.
                    sprdSysOpts_Sheet1.Columns[_cOptCD].Visible = false;
                    // Always opens on the options tab; btnCancel_Click restores the previously
                    // selected tab afterwards.
                    tabCtrl.SelectedTab = tbSystemOpts;

                    // Feature 102 removes the run-method tab entirely, while an NVersion of 0
                    // leaves it visible but disables its grid.
                    if (_ind.Features.Contains(102))
                    {
                        tabCtrl.TabPages.Remove(tbRunMethods);
                    }
                    if (_ind.NVersion == 0)
                    {
                        fpSpread1.Enabled = false;
                    }
                }
            }
        }

        private void SystemOptionsHostFrm_Load(object sender, EventArgs e)
        {
            // Needs an Owner form: the dialog is placed 240 pixels right of and 170 pixels below
            // the owner's top-left corner.
            Location = new Point(Owner.Location.X + 240, Owner.Location.Y + 170);
        }

        private void fpSpread1_TextTipFetch(object sender, FarPoint.Win.Spread.TextTipFetchEventArgs e)
        {
            // Wraps tip text so long cell text appears on several lines instead of one wide tip.
            e.WrapText = true;
        }

        /// <summary>
        /// Membership test for the fixed run-method number lists used in LoadOptions and
        /// btnSave_Click.
        /// </summary>
        private bool InList(int item, int[] list)
        {
            if (list.Contains(item)) 
                return true;
            return false;
        }

        private void fpSpread1_ButtonClicked(object sender, FarPoint.Win.Spread.EditorNotifyEventArgs e)
        {
            // Any button-style cell click in the run-method grid enables Save and Cancel; it does
            // not compare old and new values.
            btnCancel.Enabled = true;
            btnSave.Enabled = true;
        }

        private void sprdSysOpts_ComboCloseUp(object sender, FarPoint.Win.Spread.EditorNotifyEventArgs e)
        {
            // Only the value column carries combos; close-ups in other columns are ignored.
            if (e.Column == _cOptVal)
            {
                FarPoint.Win.FpCombo fpCombo = (FarPoint.Win.FpCombo)(e.EditingControl);
                // ItemData at the chosen index is the stored code: picking "Mark As Added" for
                // option 1000 yields 1, and "Monthly" for 1020 yields 3.
                int newOption = Convert.ToInt32(fpCombo.ItemData[fpCombo.SelectedIndex]);

                int r = e.Row;
                // The hidden code column tells which option this row holds.
                int c = (int)sprdSysOpts_Sheet1.Cells[r, _cOptCD].Value;

                // For the backup option the row layout is rebuilt to match the choice: Enabled
                // removes the span and shows the stored folder with its "..." button, Disabled
                // spans the value cell back over the location and button columns.
                if (1040 == c)
                {
                    if (newOption == 1)
                    {
                        string[] itema = { "Disabled", "Enabled" };
                        string[] itemb = { "0", "1" };
                        FarPoint.Win.Spread.CellType.ComboBoxCellType cb = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
                        cb.Items = itema;
                        cb.ItemData = itemb;
                        FarPoint.Win.Spread.CellType.TextCellType fpText = new FarPoint.Win.Spread.CellType.TextCellType();
                        fpText.ReadOnly = true;
                        sprdSysOpts_Sheet1.Cells[r, _cOptCD].Value = _sysOptions.FindByOptionCode(1040).OptionCode;
                        sprdSysOpts_Sheet1.Cells[r, _cOptDesc].Value = _sysOptions.FindByOptionCode(1040).OptionDesc;
                        sprdSysOpts_Sheet1.Cells[r, _cOptVal].CellType = cb;
                        sprdSysOpts_Sheet1.Cells[r, _cOptVal].Value = itema[newOption];
                        sprdSysOpts_Sheet1.Cells[r, _cOptLoc].CellType = fpText;
                        sprdSysOpts_Sheet1.Cells[r, _cOptLoc].Value = _ind.INLocalRW.FileBackupLocation.FindByOptionCode(1040).Location;
                        FarPoint.Win.Spread.CellType.ButtonCellType fpBtn = new FarPoint.Win.Spread.CellType.ButtonCellType();
                        fpBtn.Text = "...";
                        sprdSysOpts_Sheet1.Cells[r, _cOptBtn].CellType = fpBtn;
                        sprdSysOpts_Sheet1.RemoveSpanCell(r, _cOptVal);
                    }
                    else
                    {
                        string[] itema = { "Disabled", "Enabled" };
                        string[] itemb = { "0", "1" };
                        FarPoint.Win.Spread.CellType.ComboBoxCellType cb = new FarPoint.Win.Spread.CellType.ComboBoxCellType();
                        cb.Items = itema;
                        cb.ItemData = itemb;
                        sprdSysOpts_Sheet1.Cells[r, _cOptCD].Value = _sysOptions.FindByOptionCode(1040).OptionCode;
                        sprdSysOpts_Sheet1.Cells[r, _cOptDesc].Value = _sysOptions.FindByOptionCode(1040).OptionDesc;
                        sprdSysOpts_Sheet1.Cells[r, _cOptVal].CellType = cb;
                        sprdSysOpts_Sheet1.Cells[r, _cOptVal].Value = itema[newOption];
                        sprdSysOpts_Sheet1.AddSpanCell(r, _cOptVal, 1, 3);
                    }
                }
                            
                // Writes to the working copy only when the value differs, so reselecting the
                // current setting leaves Save and Cancel as they were.
                if (_sysOptions.FindByOptionCode(c).OptionValue != newOption)
                {
                    _sysOptions.FindByOptionCode(c).OptionValue = newOption;
                    btnCancel.Enabled = true;
                    btnSave.Enabled = true;
                }
            }
        }

        private void SystemOptionsHostFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is cancelled only when the user picks Cancel in the unsaved-changes prompt.
            if (!CheckForUnsavedData())
                e.Cancel = true;
        }

        /// <summary>
        /// The enabled Save button is the only unsaved-changes flag, so with Save disabled this
        /// returns true without asking. Yes runs btnSave_Click and then allows closing whatever
        /// that save reports, No allows closing without saving, and Cancel keeps the form open.
        /// </summary>
        private bool CheckForUnsavedData()
        {
            bool tmpIsOkToClose = true;
            
            if (btnSave.Enabled)
            {
                DialogResult result = DMIMessageBox.Show(this, "Changes to settings exist.  Save changes?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    btnSave_Click(null, null);
                    tmpIsOkToClose = true;
                }
                else if (result == DialogResult.No)
                {
                    tmpIsOkToClose = true;
                }
                else
                {
                    tmpIsOkToClose = false;
                }
            }

            return tmpIsOkToClose;
        }

        /// <summary>
        /// Three separate saves run in order (run-method toggles, system options, backup location),
        /// each only when its table has changes. A failed write in either of the first two shows
        /// the error code and returns, leaving later tables unsaved and Save enabled; a failed
        /// backup-location write shows the code but still clears the buttons.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (dtRM.GetChanges() != null)
            {
                foreach (DataRow dr1 in dtRM.Rows)
                {
                    // Copies the grid's enable value into the shared toggle table as 1 or 0,
                    // skipping the fixed run methods 1 and 11–15 whose cells are locked.
                    if (!InList(Convert.ToInt32(dr1["RMNo"]), new int[] { 1, 11, 12, 13, 14, 15 }))
                    {
                        _ind.CommonSettings.RunMethToggle.FindByRMNo(Convert.ToInt32(dr1["RMNo"])).Enabled = Convert.ToBoolean(dr1["Enable"]) ? 1 : 0;
                    }
                }

                // The toggle table is written only when a copied value differs from what it held;
                // it goes to CentralRW.dat under CommonData, and any nonzero rv is treated as a
                // failure and shown as the error code.
                if (_ind.CommonSettings.RunMethToggle.GetChanges() != null)
                {
                    int rv = 0;
                    using (UpdateIndexedTable ct = new UpdateIndexedTable(_ind.CommonData + @"\CentralRW.dat", _ind.CommonSettings, "RunMethToggle"))
                    {
                        rv = ct.Update(vdbDataLayer.IRPW, vdbDataLayer.BCPW);
                    }

                    if (rv != 0)
                    {
                        DMIMessageBox.Show("An error occurred saving run method settings.  Please contact Support and provide the following error code: " + rv, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // After a successful write, the shared AvailableRunMeths table is rebuilt from
                    // the toggles that are now enabled, so it reflects the new settings.
                    var q2 =
                        from decrow in _ind.RumMethods.DecRunMeth
                        from togrow in _ind.CommonSettings.RunMethToggle
                        where decrow.RMNo == togrow.RMNo && togrow.Enabled == 1
                        select new RunMethodRow<int, string, string>(decrow.RMNo, decrow.sDesc, decrow.Comments);

                    _ind.AvailableRunMeths = new TypedDataSets.dsRunMethods.DecRunMethDataTable();

                    using (LinqHelper ly = new LinqHelper())
                    {
                        _ind.AvailableRunMeths.Merge(ly.LINQToDataTable(q2));
                    }
                }

                // Accepting makes the current grid values the new baseline, so a later Cancel's
                // RejectChanges does not undo toggles that were just saved.
                dtRM.AcceptChanges();
                btnCancel.Enabled = false;
                btnSave.Enabled = false;
            }

            if (_sysOptions.GetChanges() != null)
            {
                // Working changes are merged into the shared table first, and that table's
                // SystemOptions are then written to INLocalRW.dat under SysData.
                _ind.INLocalRW.SystemOptions.Merge(_sysOptions);
                int rv = 0;

                using (UpdateIndexedTable ct = new UpdateIndexedTable(_ind.SysData + @"\INLocalRW.dat", _ind.INLocalRW, "SystemOptions"))
                {
                    rv = ct.Update(vdbDataLayer.IRPW, vdbDataLayer.BCPW);
                }

                if (rv != 0)
                {
                    DMIMessageBox.Show("An error occurred saving default options.  Please contact Support and provide the following error code: " + rv, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // On success the application flags are refreshed from the saved values; option
                // 1020 has no flag set here.
                _ind.MarkAddTxns = (_sysOptions.FindByOptionCode(1000).OptionValue == 1);
                _ind.MaskTaxPayerInfo = (_sysOptions.FindByOptionCode(1010).OptionValue == 1);
                _ind.LargeFont = (_sysOptions.FindByOptionCode(1030).OptionValue == 1);
                _ind.DMIBackups = (_sysOptions.FindByOptionCode(1040).OptionValue == 1);
                _ind.UseProxy = (_sysOptions.FindByOptionCode(1050).OptionValue == 1);

                btnCancel.Enabled = false;
                btnSave.Enabled = false;
            }

            if (_fileBckLoc.GetChanges() != null)
            {
                // Same merge-then-write pattern as the options, targeting the FileBackupLocation
                // table in INLocalRW.dat.
                _ind.INLocalRW.FileBackupLocation.Merge(_fileBckLoc);
                int rv = 0;

                using (UpdateIndexedTable ct = new UpdateIndexedTable(_ind.SysData + @"\INLocalRW.dat", _ind.INLocalRW, "FileBackupLocation"))
                {
                    rv = ct.Update(vdbDataLayer.IRPW, vdbDataLayer.BCPW);
                }

                if (rv != 0)
                {
                    DMIMessageBox.Show("An error occurred saving backup location.  Please contact Support and provide the following error code: " + rv, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                btnCancel.Enabled = false;
                btnSave.Enabled = false;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Reverts unsaved toggles in dtRM to the values of the last load or save.
            dtRM.RejectChanges();
            // Rebuilds the working option tables and both grids from the stored settings.
            TabPage selTab = tabCtrl.SelectedTab;
            // Clearing the rows and the header span first lets LoadOptions lay the option rows out
            // again without duplicating the span.
            sprdSysOpts_Sheet1.RowCount = 0;
            sprdSysOpts_Sheet1.RemoveColumnHeaderSpanCell(0, _cOptVal);
            LoadOptions();
            // Puts back the tab the user was on, since LoadOptions always selects the options tab.
            tabCtrl.SelectedTab = selTab;
            btnCancel.Enabled = false;
            btnSave.Enabled = false;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            if (CheckForUnsavedData() == true)
            {
                // Clearing Save before Close keeps SystemOptionsHostFrm_FormClosing from asking
                // the same question a second time.
                btnSave.Enabled = false;
                Close();
            }
        }

        private void sprdSysOpts_ButtonClicked(object sender, FarPoint.Win.Spread.EditorNotifyEventArgs e)
        {
            // The picker starts at the working copy's folder when that folder exists, and
            // otherwise at the user's documents folder.
            string curPath = _fileBckLoc.FindByOptionCode(1040).Location;
            FolderBrowserDialog CurrentFolderLocation = new FolderBrowserDialog();
            if (System.IO.Directory.Exists(curPath))
            {
                CurrentFolderLocation.SelectedPath = curPath;
            }
            else
            {
                CurrentFolderLocation.SelectedPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            DialogResult result = CurrentFolderLocation.ShowDialog();
            if (result == DialogResult.OK)
            {
                sprdSysOpts_Sheet1.Cells[e.Row, _cOptLoc].Value = CurrentFolderLocation.SelectedPath;
                bool isNew = false;
                // A backup is offered only when the chosen folder differs from the previous one
                // after trimming spaces; it copies the current data file into the newly chosen
                // folder.
                if (curPath.Trim() != CurrentFolderLocation.SelectedPath.Trim()) isNew = true;

                curPath = CurrentFolderLocation.SelectedPath;

                if (isNew && DMIMessageBox.Show(this, "You have changed your backup folder location.  Would you like to backup your file now?", "Backup Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    BackUps.DoDMIBackUps(_IC.CurrentDataFile.FilePath, curPath, _IC.MainFrm);
                }

                // The new folder goes into the working copy only; btnSave_Click writes it to
                // INLocalRW.dat.
                _fileBckLoc.FindByOptionCode(1040).Location = curPath;

                btnCancel.Enabled = true;
                btnSave.Enabled = true;
            }
        }
    }
}
