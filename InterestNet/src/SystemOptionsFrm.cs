/*
 * Lets the user edit two groups of settings in a tabbed grid: which run methods are enabled, and a
 * few system options chosen from combo boxes. LoadOptions builds both grids: run methods come from
 * a join bound through dtRM, and option rows are filled by hand from a private copy, _sysOptions.
 * Edits change only these copies and turn on Save and Cancel, which serve as the dirty flag.
 * btnSave_Click writes the copies back into the shared application object, persists them and
 * refreshes the app's derived values, while btnCancel_Click rejects them. The constructor loads no
 * data, so LoadOptions must run before any button or grid event.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DataVdb;
using DMICustomMessageBox;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;
using TypedDataSets;

namespace InterestNet
{
    public partial class SystemOptionsFrm : UserControl
    {
        #region private data

        private IntNetCtrls _IC;
        /// <summary>
        /// Shared application object: it supplies the run-method tables, system options and feature
        /// list, and receives the saved results.
        /// </summary>
        private InterestNetSingleton.IntNetAppObj _ind;
        /// <summary>
        /// Working copy merged from _ind.INLocalRW.SystemOptions, so Cancel can reject edits
        /// without touching the shared table until Save merges them back.
        /// </summary>
        private dsLocalRW.SystemOptionsDataTable _sysOptions;
        /// <summary>
        /// Built in LoadOptions and bound to fpSpread1; LoadOptions assumes its row order matches
        /// the sheet rows when it locks cells by r.Index.
        /// </summary>
        private DataTable dtRM;

        /// <summary>
        /// Column positions of the run-method sheet, in the order of the designer headings: RMNo,
        /// enable flag, type, description, comments.
        /// </summary>
        private const int _rm = 0;
        private const int _ed = 1;
        private const int _ty = 2;
        private const int _ds = 3;
        private const int _cm = 4;

        /// <summary>
        /// Column positions of the system-options sheet; the code column is hidden but is read back
        /// to find each row's option.
        /// </summary>
        private const int _cOptCD = 0;
        private const int _cOptDesc = 1;
        private const int _cOptVal = 2;
        #endregion

        #region props

        public IntNetCtrls IC
        {
            get { return _IC; }
            set { _IC = value; }
        }
        #endregion

        #region EVENTS

        /// <summary>
        /// Only restyles the two spreads and sets tooltips; data arrives later through LoadOptions.
        /// </summary>
        public SystemOptionsFrm()
        {
            InitializeComponent();
            ButtonIconsizer.SizeIcons(this);
            _ind = InterestNetSingleton.IntNetAppObj.Instance;

            ToolTip tooltip = new ToolTip();
            tooltip.SetToolTip(btnSave, "Save");
            tooltip.SetToolTip(btnCancel, "Cancel");

            //set up FPSpread1 for display deactivating all "active" look
            fpSpread1.InterfaceRenderer = null;
            fpSpread1.FocusRenderer = new DefaultFocusIndicatorRenderer();
            fpSpread1.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new ColumnHeaderRenderer();
            fpSpread1.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;
            fpSpread1.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new CornerRenderer();
            fpSpread1.HorizontalScrollBar.Renderer = null;
            fpSpread1.VerticalScrollBar.Renderer = null;
            fpSpread1_Sheet1.GrayAreaBackColor = Color.White;

            // Turn off AutoGeneration or else every page redraw
            // will reset the Combo we bring down in DataBinding
            fpSpread1_Sheet1.DataAutoSizeColumns = false;
            fpSpread1_Sheet1.DataAutoCellTypes = false;
            fpSpread1_Sheet1.DataAutoHeadings = false;

            // next Spread------------------------------------

            //set up sprdSysOpts for display deactivating all "active" look
            sprdSysOpts.InterfaceRenderer = null;
            sprdSysOpts.FocusRenderer = new DefaultFocusIndicatorRenderer();
            sprdSysOpts.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new ColumnHeaderRenderer();
            sprdSysOpts.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;
            sprdSysOpts.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new CornerRenderer();
            sprdSysOpts.HorizontalScrollBar.Renderer = null;
            sprdSysOpts.VerticalScrollBar.Renderer = null;
            sprdSysOpts_Sheet1.GrayAreaBackColor = Color.White;

            // Turn off AutoGeneration or else every page redraw
            // will reset the Combo we bring down in DataBinding
            sprdSysOpts_Sheet1.DataAutoSizeColumns = false;
            sprdSysOpts_Sheet1.DataAutoCellTypes = false;
            sprdSysOpts_Sheet1.DataAutoHeadings = false;
        }

        /// <summary>
        /// Two independent stages, run methods first and then system options. If either stage fails
        /// to persist, an error code is shown and the method returns before AcceptChanges, so the
        /// edits stay pending and Save stays enabled. A failure in the run-method stage also skips
        /// the system-options stage.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            int result;

            if (dtRM.GetChanges() != null)
            {
                // Walks every row, not only changed ones, and skips RMNo 1 and 11–15, whose cells
                // LoadOptions locks; an Enable of true becomes Enabled = 1.
                foreach (DataRow dr in dtRM.Rows)
                    if (! InList((int)dr["RMNo"], new int[] {1, 11, 12, 13, 14, 15}))
                        _ind.CommonSettings.RunMethToggle.FindByRMNo((int)dr["RMNo"]).Enabled = (bool)dr["Enable"] ? 1 : 0;

                // Skips the disk write when the toggle table reports no changes, but dtRM is still
                // accepted below.
                if (_ind.CommonSettings.RunMethToggle.GetChanges() != null)
                {
                    //Persist to disk
                    result = 0;
                    // Writes the RunMethToggle table of CommonSettings to CentralRW.dat in the
                    // common data folder; a nonzero result is an error code.
                    using (UpdateIndexedTable uit = new UpdateIndexedTable(_ind.CommonData + @"\CentralRW.dat", _ind.CommonSettings, "RunMethToggle"))
                    {
                        result = uit.Update(vdbDataLayer.IRPW, vdbDataLayer.BCPW);
                    }

                    if (result != 0)
                    {
                        DMIMessageBox.Show("An error occurred saving run methods.  Please contact Support and provide the following error code: " + result.ToString(),
                            "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    //update the app object's _availableRunMeths
                    var decRuns = _ind.RumMethods.DecRunMeth;
                    // Keeps only declared run methods whose toggle row has Enabled == 1, so the
                    // app's available list matches the saved toggles.
                    var enabledRunMeths = from decrow in decRuns
                              from togrow in _ind.CommonSettings.RunMethToggle
                              where decrow.RMNo == togrow.RMNo && togrow.Enabled == 1
                              select new { decrow.RMNo, decrow.sDesc, decrow.Comments };

                    // Replaces the previous table with a fresh one instead of clearing it, then
                    // fills it by Merge.
                    _ind.AvailableRunMeths = new dsRunMethods.DecRunMethDataTable();
                    using (LinqHelper lh = new LinqHelper())
                    {
                        _ind.AvailableRunMeths.Merge(lh.LINQToDataTable(enabledRunMeths));
                    }
                }

                // Makes the saved state the new baseline, so a later Cancel reverts only to this
                // point.
                dtRM.AcceptChanges();
                this.btnCancel.Enabled = false;
                this.btnSave.Enabled = false;
            }

            if (_sysOptions.GetChanges() != null)
            {
                // Merge matches rows on the typed table's primary key, OptionCode, so edited rows
                // overwrite the shared ones.
                _ind.INLocalRW.SystemOptions.Merge(_sysOptions);
                result = 0;
                using (UpdateIndexedTable uit = new UpdateIndexedTable(_ind.SysData + @"\INLocalRW.dat", _ind.INLocalRW, "SystemOptions"))
                {
                    result = uit.Update(vdbDataLayer.IRPW, vdbDataLayer.BCPW);
                }

                if (result != 0)
                {
                    DMIMessageBox.Show("An error occurred saving default options.  Please contact Support and provide the following error code: " + result.ToString(),
                        "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Refreshes the flags the app reads elsewhere: an option value of 1 means true.
                // Option 1020 has no such flag here.
                _ind.MarkAddTxns = _sysOptions.FindByOptionCode(1000).OptionValue == 1;
                _ind.MaskTaxPayerInfo = _sysOptions.FindByOptionCode(1010).OptionValue == 1;
                _sysOptions.AcceptChanges();

                this.btnCancel.Enabled = false;
                this.btnSave.Enabled = false;
            }
        }

        /// <summary>
        /// Both tables are rejected, but the option cells are not data-bound, so each combo's text
        /// is rewritten by hand. The stored value is found in ItemData and the Items entry at the
        /// same index is shown. For example, mask option value 1 becomes "1", which is index 1 of
        /// {"0","1"}, so the cell shows "Mask Taxpayer Info".
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            dtRM.RejectChanges();
            _sysOptions.RejectChanges();
            foreach (FarPoint.Win.Spread.Row r in sprdSysOpts_Sheet1.Rows)
            {
                ComboBoxCellType ct = (ComboBoxCellType)sprdSysOpts_Sheet1.Cells[r.Index, _cOptVal].CellType;
                int optionCode = (int)(sprdSysOpts_Sheet1.Cells[r.Index, _cOptCD].Value);
                sprdSysOpts_Sheet1.Cells[r.Index, _cOptVal].Value = ct.Items[Array.IndexOf(ct.ItemData, _sysOptions.FindByOptionCode(optionCode).OptionValue.ToString())];
            }
            this.btnCancel.Enabled = false;
            this.btnSave.Enabled = false;
        }
        /// <summary>
        /// Rebuilds both grids from the application object and starts with Save and Cancel
        /// disabled.
        /// </summary>
        public void LoadOptions()
        {
            
            this.btnCancel.Enabled = false;
            this.btnSave.Enabled = false;

            // Only run methods with a toggle row appear. Type is derived from RMNo: for example 5
            // gives "Fed", 12 gives "State" (11–15 are listed), 2500 gives "State", and 1500 gives
            // "Custom".
            var runMethRows = from decrow in _ind.RumMethods.DecRunMeth
                      from togrow in _ind.CommonSettings.RunMethToggle
                      where decrow.RMNo == togrow.RMNo
                      select new { decrow.RMNo, Enable = togrow.Enabled == 1,
                                   Type = DataUtil.Between(decrow.RMNo, 1, 999) && ! InList(decrow.RMNo, new int[] { 11, 12, 13, 14, 15 }) ? "Fed" :
                                          DataUtil.Between(decrow.RMNo, 2000, 2999) || InList(decrow.RMNo, new int[] {11, 12, 13, 14, 15}) ? "State" : "Custom",
                                   decrow.sDesc, decrow.Comments };


            // This empty table is replaced at once by the LINQToDataTable result.
            dtRM = new DataTable("RM");
            using (LinqHelper lh = new LinqHelper())
            {
                dtRM = lh.LINQToDataTable(runMethRows);
            }

            // Marks the loaded rows unchanged; otherwise dtRM.GetChanges in Save would report
            // changes before the user edits anything.
            dtRM.AcceptChanges();
            fpSpread1.DataSource = dtRM;

            // Every column except the enable flag is read-only.
            fpSpread1_Sheet1.Columns[0].Locked = true;
            fpSpread1_Sheet1.Columns[3].Locked = true;
            fpSpread1_Sheet1.Columns[2].Locked = true;
            fpSpread1_Sheet1.Columns[4].Locked = true;

            // Widths and heights come from the sizer labels' sizes, which WinForms auto-scaling
            // adjusts with the form.
            fpSpread1_Sheet1.Columns[1].Width = col117h20sizer.Width;
            fpSpread1_Sheet1.Columns[2].Width = col60sizer.Width;
            fpSpread1_Sheet1.Columns[3].Width = col155sizer.Width;
            fpSpread1_Sheet1.Columns[4].Width = col303sizer.Width;

            fpSpread1_Sheet1.Columns[1].HorizontalAlignment = CellHorizontalAlignment.Center;
            fpSpread1_Sheet1.Columns[2].HorizontalAlignment = CellHorizontalAlignment.Center;

            fpSpread1_Sheet1.ColumnHeader.Rows[0].Height = col117h20sizer.Height;
            foreach (FarPoint.Win.Spread.Row r in fpSpread1_Sheet1.Rows)
            {
                // Locks the enable cell for RMNo 1 and 11–15, the same set Save leaves untouched.
                if (InList((int)dtRM.Rows[r.Index]["RMNo"], new int[] {1, 11, 12, 13, 14, 15}))
                    fpSpread1_Sheet1.Cells[r.Index, 1].Locked = true;

                r.Height = col117h20sizer.Height;
            }

            fpSpread1.TextTipPolicy = TextTipPolicy.Floating;  //hover to see full comment
            fpSpread1.TextTipFetch += new FarPoint.Win.Spread.TextTipFetchEventHandler(fpSpread1_TextTipFetch);


            //---------------------------------------------
            // System Options
            //---------------------------------------------
            _sysOptions = new dsLocalRW.SystemOptionsDataTable();
            // Edits go to this copy; the shared table changes only on a successful Save.
            _sysOptions.Merge(_ind.INLocalRW.SystemOptions);

            //add a row for eacy option
            sprdSysOpts_Sheet1.RowCount = 1;

            //row 1------------- editable mark added transactions
            string[] cbMarkAs = new string[] { "Mark As Added", "Do Not Mark As Added" };
            string[] iDataMarkAs = new string[] { "1", "0" };

            ComboBoxCellType cbMarkAsAdded = new ComboBoxCellType();
            cbMarkAsAdded.Items = cbMarkAs;
            // ItemData holds each entry's stored value as a string, parallel to Items;
            // ComboCloseUp converts the chosen one to int.
            cbMarkAsAdded.ItemData = iDataMarkAs;

            int _rne = 0;

            sprdSysOpts_Sheet1.Columns[1].Locked = true; ;
            sprdSysOpts_Sheet1.Cells[_rne, _cOptCD].Value = _sysOptions.FindByOptionCode(1000).OptionCode;
            sprdSysOpts_Sheet1.Cells[_rne, _cOptDesc].Value = _sysOptions.FindByOptionCode(1000).OptionDesc;
            sprdSysOpts_Sheet1.Cells[_rne, _cOptVal].CellType = cbMarkAsAdded;
            // Value 1 shows "Mark As Added"; any other value shows "Do Not Mark As Added".
            if (_sysOptions.FindByOptionCode(1000).OptionValue == 1)
                sprdSysOpts_Sheet1.Cells[_rne, _cOptVal].Value = cbMarkAs[0];
            else
                sprdSysOpts_Sheet1.Cells[_rne, _cOptVal].Value = cbMarkAs[1];

            _rne = _rne + 1;

            // Row 2 ---------------- mask taxpayer info
            if (! _ind.Features.Contains(102) && ! _ind.Features.Contains(104))
            {
                sprdSysOpts_Sheet1.RowCount = sprdSysOpts_Sheet1.RowCount + 1;

                string[] cbMaskTaxPayer = new string[] { "Do Not Mask Taxpayer Info", "Mask Taxpayer Info" };
                string[] iDataMaskTaxPayer = new string[] { "0", "1" };

                ComboBoxCellType cbMaskTaxpayer = new ComboBoxCellType();
                cbMaskTaxpayer.Items = cbMaskTaxPayer;
                cbMaskTaxpayer.ItemData = iDataMaskTaxPayer;

                sprdSysOpts_Sheet1.Cells[_rne, _cOptCD].Value = _sysOptions.FindByOptionCode(1010).OptionCode;
                sprdSysOpts_Sheet1.Cells[_rne, _cOptDesc].Value = _sysOptions.FindByOptionCode(1010).OptionDesc;
                sprdSysOpts_Sheet1.Cells[_rne, _cOptVal].CellType = cbMaskTaxpayer;
                // Indexes Items directly by the stored value (0 or 1). A value outside that range
                // throws IndexOutOfRangeException.
                sprdSysOpts_Sheet1.Cells[_rne, _cOptVal].Value = cbMaskTaxPayer[_sysOptions.FindByOptionCode(1010).OptionValue];

                _rne = _rne + 1;
            }

            //Row 3 ------- does it have the appropriate menu option
            if (_ind.Features.Contains(10)
                && ! _ind.Features.Contains(102) && ! _ind.Features.Contains(104)
                )
            {
                sprdSysOpts_Sheet1.RowCount = sprdSysOpts_Sheet1.RowCount + 1;

                string[] cbPerdiodicMarkAs = new string[] { "Disabled", "Weekly", "Bi-Weekly", "Monthly" };
                string[] iPerdiodicDataMarkAs = new string[] { "0", "1", "2", "3" };

                ComboBoxCellType cbPerdiodicMarkBs = new ComboBoxCellType();
                cbPerdiodicMarkBs.Items = cbPerdiodicMarkAs;
                cbPerdiodicMarkBs.ItemData = iPerdiodicDataMarkAs;

                sprdSysOpts_Sheet1.Cells[_rne, _cOptCD].Value = _sysOptions.FindByOptionCode(1020).OptionCode;
                sprdSysOpts_Sheet1.Cells[_rne, _cOptDesc].Value = _sysOptions.FindByOptionCode(1020).OptionDesc;
                sprdSysOpts_Sheet1.Cells[_rne, _cOptVal].CellType = cbPerdiodicMarkBs;
                // Values 0–3 map to Disabled, Weekly, Bi-Weekly and Monthly by position; other
                // values throw, as above.
                sprdSysOpts_Sheet1.Cells[_rne, _cOptVal].Value = cbPerdiodicMarkAs[_sysOptions.FindByOptionCode(1020).OptionValue];

                _rne = _rne + 1;
            }



            //set widths consistently throughout the app
            sprdSysOpts_Sheet1.Columns[0].Width = col73sizer.Width;
            sprdSysOpts_Sheet1.Columns[1].Width = col321sizer.Width;
            sprdSysOpts_Sheet1.Columns[2].Width = col314sizer.Width;

            //other cosmetics
            sprdSysOpts_Sheet1.ColumnHeader.Rows[0].Height = col117h20sizer.Height;
            // Gives every option row the same height as the run-method rows.
            foreach (FarPoint.Win.Spread.Row r in sprdSysOpts_Sheet1.Rows)
                r.Height = col117h20sizer.Height;

            // Hidden from view, but btnCancel_Click and sprdSysOpts_ComboCloseUp still read the
            // option code from this column.
            sprdSysOpts_Sheet1.Columns[0].Visible = false;

            tabCtrl.SelectedTab = tbSystemOpts;
            // Only the tab is removed; dtRM is still built and bound.
            if (_ind.Features.Contains(102))
                tabCtrl.TabPages.Remove(tbRunMethods);
        }

        private void SystemOptionsFrm_Load(object sender, EventArgs e)
        {
        }

        private void fpSpread1_TextTipFetch(object sender, FarPoint.Win.Spread.TextTipFetchEventArgs e)
        {
            e.WrapText = true;//all comments are word wraped so--
        }

        /// <summary>
        /// Membership test for the fixed RMNo sets used by Load and Save.
        /// </summary>
        bool InList(int item, int[] list)
        {
            return list.Contains(item);
        }

        /// <summary>
        /// Any button-type cell click in the run-method grid marks the form dirty, without checking
        /// whether a value changed.
        /// </summary>
        private void fpSpread1_ButtonClicked(object sender, EditorNotifyEventArgs e)
        {
            this.btnCancel.Enabled = true;
            this.btnSave.Enabled = true;
        }
        #region UnSaved data

        /// <summary>
        /// Uses btnSave.Enabled as the dirty flag. Yes saves and allows closing, No discards and
        /// allows closing, and Cancel returns false to keep the control open.
        /// </summary>
        private bool CheckForUnsavedData()
        {
            bool OKtoClose = true;

            if (this.btnSave.Enabled)
            {
                DialogResult result = DMIMessageBox.Show(this, "Changes to settings exist.  Save changes?", "Unsaved Changes",
                                 MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    btnSave_Click(null, null);
                    OKtoClose = true;
                }
                else if (result == DialogResult.No)
                    OKtoClose = true;
                else
                    OKtoClose = false; //cancel close action
            }

            return OKtoClose;
        }
        #endregion

        private void btnClose_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Cancels the close when the user picks Cancel in the unsaved-changes prompt.
        /// </summary>
        private void SystemOptionsFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!CheckForUnsavedData()) e.Cancel = true;
        }

        /// <summary>
        /// Reacts only to the value column. It converts the chosen ItemData to int, so picking
        /// "Monthly" yields "3" and then 3. It marks the form dirty only when that value differs
        /// from the working copy.
        /// </summary>
        private void sprdSysOpts_ComboCloseUp(object sender, EditorNotifyEventArgs e)
        {
            if (e.Column == 2)
            {
                FarPoint.Win.FpCombo cbo = (FarPoint.Win.FpCombo)e.EditingControl;
                int newVal = Convert.ToInt32(cbo.ItemData[cbo.SelectedIndex]);
                int optionCode = (int) (sprdSysOpts_Sheet1.Cells[e.Row, _cOptCD].Value);
                // Writing straight into _sysOptions lets Cancel undo the change through
                // RejectChanges.
                if (_sysOptions.FindByOptionCode(optionCode).OptionValue != newVal)
                {
                    _sysOptions.FindByOptionCode(optionCode).OptionValue = newVal;
                    btnCancel.Enabled = true;
                    btnSave.Enabled = true;
                }
            }
        }
        #endregion
    }
}
