/*
 * Collects import query lines in a grid bound to an ImpMaster table and reports how many lines are
 * complete. Each line holds a tax ID, a tax type and a From/To period. A caller sets TaxIds,
 * TaxTypes and IC, then calls LoadControl, which builds the combo lists, seeds one row and binds
 * the grid. Entering or clicking a cell records its value in the pre fields and swaps in a combo
 * for ID and type cells. A grid Change or a finished period edit runs ValidateChange, which
 * restores the recorded value (or forces a fixed period) and sets _cellError on failure;
 * GetValidQueries then counts complete rows for enableProcess, and LeaveCell uses _cellError to
 * keep focus on a rejected cell.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using TypedDataSets;
using IxdaRix;
using DMICustomMessageBox;

namespace InterestNet
{
    /// <summary>
    /// The grid event handlers below share the column indexes, the pre-edit values and the error
    /// flag, and they address the bound table by the grid's row index, so grid row n and table row
    /// n must stay the same line.
    /// </summary>
    public class ImportIRSQueryDefCtrl : UserControl
    {
        /// <summary>
        /// Receives the number of valid query rows, where 0 means processing should stay disabled.
        /// </summary>
        public delegate void EnableProcessDlgt(int rowCount);

        /// <summary>
        /// Raised without a null check by Delete and by every grid change, so a handler must be
        /// attached before the grid is used; the value comes from GetValidQueries.
        /// </summary>
        public event EnableProcessDlgt enableProcess;

        /// <summary>
        /// Source of the Tax Id combo entries, read only when LoadControl runs.
        /// </summary>
        private List<string> _taxIds = new List<string>();
        /// <summary>
        /// LoadControl filters this table in place. GetTaxType then searches it by description, and
        /// ComboCloseUp indexes it by combo position.
        /// </summary>
        private StaticINData.TaxTypeDataTable _taxTypes;
        /// <summary>
        /// The table the grid is bound to and that ImpQuery hands out. Rows enter it only from
        /// LoadControl and Add Line.
        /// </summary>
        private PDMIMasterFileData.ImpMasterDataTable _impMasterQuery;
        
        /// <summary>
        /// Parallel arrays for the Tax Type combo: index i of the data array holds a TaxType code
        /// as text, and the same index of the display array holds its description.
        /// </summary>
        string[] _taxTypeData;
        string[] _taxTypeDisp;
        /// <summary>
        /// Parallel arrays for the Tax Id combo. They start empty, so the ID combo is not offered
        /// until LoadControl or validation fills them.
        /// </summary>
        string[] _tinData = new string[] { };
        string[] _tinDisp = new string[] { };

        // Define columns.
        private const int c_imfbmf = 0;
        /// <summary>
        /// These indexes must match the bound table's column order, because cells read through them
        /// are written back to named fields of the same table row, and LoadControl hides columns 0,
        /// 2 and 6 by the same positions.
        /// </summary>
        private const int c_taxId = 1;
        private const int c_taxTypeCd = 2;
        private const int c_taxTypDesc = 3;
        private const int c_prdFrm = 4;
        private const int c_prdTo = 5;
        private const int c_recNo = 6;

        /// <summary>
        /// Dereferenced without a check by Add Line and by end-of-grid navigation, so it must be
        /// set before those are used.
        /// </summary>
        private IntNetCtrls _IC;
        
        /// <summary>
        /// Set by any keystroke change in a period editor and cleared on entering any cell, so it
        /// tells whether the current cell has been typed in.
        /// </summary>
        private bool _DataChange;
        /// <summary>
        /// Each holds the value its column's cell had when it was entered or clicked.
        /// ValidateChange writes it back when a change to that column is rejected.
        /// </summary>
        private object preTin;
        private object preTT;
        private object preFrm;
        private object preTo;
        /// <summary>
        /// Set by a failed validation or a rejected period edit. It forces the valid count to 0 and
        /// makes LeaveCell hold focus once.
        /// </summary>
        private bool _cellError;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Panel pnlMid;
        private System.Windows.Forms.Panel pnlBot;
        private System.Windows.Forms.Label lblHeader;
        private FarPoint.Win.Spread.FpSpread sprdQuery;
        private FarPoint.Win.Spread.SheetView sprdQuery_Sheet1;
        private System.Windows.Forms.Button btnDel;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Label lblAst3;
        private System.Windows.Forms.Label lblAst2;
        private System.Windows.Forms.Label lblAst1;
        private System.Windows.Forms.Panel pnlLeft;
        private System.Windows.Forms.Panel pnlRight;
        /// <summary>
        /// These hidden labels keep designer sizes of 150×18, 140 and 120. LoadControl copies their
        /// sizes, after any font scaling of the control, into the grid's column widths and row
        /// height.
        /// </summary>
        private System.Windows.Forms.Label col150h18sizer;
        private System.Windows.Forms.Label col140sizer;
        private System.Windows.Forms.Label col120sizer;

        /// <summary>
        /// Grid settings here do not depend on data. Binding and column setup wait for LoadControl.
        /// </summary>
        public ImportIRSQueryDefCtrl()
        {
            InitializeComponent();

            ButtonIconsizer.SetFontSize(this);

            // Replaces the grid's interface, scroll bar, header and corner drawing with the given
            // renderers, and sets focus drawing to the default indicator.
            sprdQuery.InterfaceRenderer = null;
            sprdQuery.FocusRenderer = new DefaultFocusIndicatorRenderer();
            sprdQuery.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new ColumnHeaderRenderer();
            sprdQuery.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.On;
            sprdQuery.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new CornerRenderer();
            sprdQuery.HorizontalScrollBar.Renderer = null;
            sprdQuery.VerticalScrollBar.Renderer = null;
            this.sprdQuery_Sheet1.GrayAreaBackColor = Color.White;
            // With the data-driven options off, binding keeps the seven designer headings, widths
            // and cell types instead of generating them from the table.
            this.sprdQuery_Sheet1.DataAutoSizeColumns = false;
            this.sprdQuery_Sheet1.DataAutoCellTypes = false;
            this.sprdQuery_Sheet1.DataAutoHeadings = false;

            // Enter moves to the next column and wraps to the next row, both when the grid has
            // focus and when its cell editor does.
            InputMap m = new InputMap();

            m = this.sprdQuery.GetInputMap(FarPoint.Win.Spread.InputMapMode.WhenFocused);
            m.Put(new Keystroke(Keys.Return, 0), FarPoint.Win.Spread.SpreadActions.MoveToNextColumnWrap);
            m = this.sprdQuery.GetInputMap(FarPoint.Win.Spread.InputMapMode.WhenAncestorOfFocused);
            m.Put(new Keystroke(Keys.Return, 0), FarPoint.Win.Spread.SpreadActions.MoveToNextColumnWrap);

            // Created empty here. ImpQuery returns this same instance, so a caller sees every
            // later edit.
            _impMasterQuery = new PDMIMasterFileData.ImpMasterDataTable();
        }

        #region Public Properties

        /// <summary>
        /// Only LoadControl reads this list, so changing it after loading does not reach the combo
        /// until LoadControl runs again.
        /// </summary>
        public List<string> TaxIds
        {
            get { return _taxIds; }
            set { _taxIds = value; }
        }

        /// <summary>
        /// Must be set before LoadControl, which shows an error and stops early when it is null.
        /// </summary>
        public StaticINData.TaxTypeDataTable TaxTypes
        {
            get { return _taxTypes; ;}
            set { _taxTypes = value; ;}
        }

        /// <summary>
        /// Add Line turns off the process button of ImportPDMIMasterProcess, and end-of-grid
        /// navigation moves focus to that control.
        /// </summary>
        public IntNetCtrls IC
        {
            get { return _IC; }
            set { _IC = value; }
        }

        /// <summary>
        /// Reflects the most recent validation. LeaveCell clears it on the next attempt to move.
        /// </summary>
        public bool CellError
        {
            get { return _cellError; }
        }

        /// <summary>
        /// The live bound table. Grid edits and validation write the user's lines into it.
        /// </summary>
        public PDMIMasterFileData.ImpMasterDataTable ImpQuery
        {
            get { return _impMasterQuery;}
        }
        #endregion

        #region Private Functionality

        /// <summary>
        /// TaxIds and TaxTypes must be set first. Column visibility, cell types, widths and heights
        /// are applied only once the grid is bound to the table.
        /// </summary>
        public void LoadControl()
        {
            // An empty TaxIds gives empty arrays, so the ID cells keep a plain text editor instead
            // of a combo.
            _tinData = new string[TaxIds.Count];
            _tinDisp = new string[TaxIds.Count];

            for (int i = 0; i < TaxIds.Count; i++)
            {
                // ItemData holds each position as text, and the display array holds the ID itself.
                _tinData[i] = i.ToString();
                _tinDisp[i] = TaxIds[i];
            }

            // Without tax types, loading stops after the ID lists are built, so no starting row is
            // added and the grid is not bound.
            if (_taxTypes == null)
            {
                DMIMessageBox.Show(this, "Tax types missing", "Tax Type", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            var tt = new StaticINData.TaxTypeDataTable();
            
            // The filtered copy, sorted by description, replaces the rows of the table handed in
            // through TaxTypes, so the caller's table is changed too.
            tt.Merge(new DataView(_taxTypes, "JurCD=1 AND TaxType<>43", "sDesc" , DataViewRowState.CurrentRows).ToTable());
            _taxTypes.Clear();
            _taxTypes.Merge(tt);
           
            // Both arrays take the filtered row count. For example, 3 remaining rows give two
            // arrays of length 3 whose index i describes the same tax type.
            _taxTypeData = new string[_taxTypes.Count()];
            _taxTypeDisp = new string[_taxTypes.Count()];
            var k = 0;
            // The filter matches every row left after the rebuild, so all slots of both arrays are
            // filled, in the order Select returns the rows.
            foreach (DataRow dr in _taxTypes.Select("JurCD=1 AND TaxType<>43"))
            {
                var taxTypeRow = (StaticINData.TaxTypeRow) dr;
                // The code goes into ItemData as text. ComboCloseUp does not read it back, and
                // takes the code from _taxTypes by index instead.
                _taxTypeData[k] = taxTypeRow.TaxType.ToString();
                _taxTypeDisp[k] = taxTypeRow.sDesc;

                k++;
            }
            
            // Seeds one empty row with recNo 1 so the grid opens with a line ready for entry.
            var newRow = _impMasterQuery.NewImpMasterRow();
            // imfbmf starts at 0 so the seed row passes the imfbmf test in GetValidQueries. The
            // row then counts as complete once taxid and perFrom are filled.
            newRow.imfbmf = 0;
            newRow.recNo = 1;
            _impMasterQuery.AddImpMasterRow(newRow);
 
            // From here on, the row-indexed handlers read table rows through grid positions.
            sprdQuery.DataSource = _impMasterQuery;

            // Hides imfbmf, TT CD and RecNo, which are filled by code rather than typed.
            sprdQuery_Sheet1.Columns[0].Visible = false;
            sprdQuery_Sheet1.Columns[2].Visible = false;
            sprdQuery_Sheet1.Columns[6].Visible = false;
            
            // One cell type instance serves both period columns, so its handlers use the active
            // column to tell From and To apart.
            var periodCell = new IRSPeriodCellType();
            // The value-change handler marks DataChange, the cancel handler reports and restores
            // the cell, and the stop handler copies the text into the row and validates it.
            periodCell.EditingStopped += ctDT_EditingStopped;
            periodCell.EditingCanceled += ctDT_EditingCanceled;
            periodCell.EditingValueChanged += ctDT_EditingValueChanged;
            periodCell.TexTAlign = HorizontalAlignment.Center;
            sprdQuery_Sheet1.Columns[4].CellType = periodCell;
            sprdQuery_Sheet1.Columns[5].CellType = periodCell;

            // Widths come from the sizer labels and override the widths set in
            // InitializeComponent.
            sprdQuery_Sheet1.Columns[1].Width = col150h18sizer.Width;
            sprdQuery_Sheet1.Columns[3].Width = col140sizer.Width;
            sprdQuery_Sheet1.Columns[4].Width = col120sizer.Width;
            sprdQuery_Sheet1.Columns[5].Width = col120sizer.Width;

            sprdQuery_Sheet1.Columns[1].HorizontalAlignment = CellHorizontalAlignment.Center;
            sprdQuery_Sheet1.Columns[3].HorizontalAlignment = CellHorizontalAlignment.Center;
            sprdQuery_Sheet1.Columns[4].HorizontalAlignment = CellHorizontalAlignment.Center;
            sprdQuery_Sheet1.Columns[5].HorizontalAlignment = CellHorizontalAlignment.Center;

            // This reaches only the rows present now, which is the seed row. Add Line sizes each
            // row it appends.
            foreach (Row row in sprdQuery_Sheet1.Rows)
                row.Height = col150h18sizer.Height; 

        }

        public bool DataChange
        {
            get { return _DataChange; }
            set { _DataChange = value; }
        }

        /// <summary>
        /// Fires for edits in either period column, because both columns share one cell type
        /// instance.
        /// </summary>
        void ctDT_EditingValueChanged(object sender, EventArgs e)
        {
            _DataChange = true;
        }

        void ctDT_EditingCanceled(object sender, EventArgs e)
        {
            // Only error codes -1, -2 and -3 produce a message. In every case the cell is then
            // reset from the bound row, discarding the rejected text.
            var ip = (IRSPeriodCellType) sprdQuery_Sheet1.Columns[sprdQuery_Sheet1.ActiveColumnIndex].CellType;
            if (ip != null)
            {
                switch ((int)ip.PeriodError)
                {
                    case -1:
                            MessageBox.Show("Invalid Date Format");
                            _cellError = true;
                            break;
                    case -2:
                            MessageBox.Show("Invalid Year");
                             _cellError = true;
                            break;
                    case -3:
                            MessageBox.Show("Invalid Month");
                             _cellError = true;
                            break;
                }
            }

            // Any active column other than From is treated as To, since only the two period
            // columns raise this event.
            if (sprdQuery_Sheet1.ActiveColumnIndex == c_prdFrm)
                sprdQuery_Sheet1.Cells[sprdQuery_Sheet1.ActiveRowIndex, c_prdFrm].Value = _impMasterQuery[sprdQuery_Sheet1.ActiveRowIndex].perFrom;
            else
                sprdQuery_Sheet1.Cells[sprdQuery_Sheet1.ActiveRowIndex, c_prdTo].Value = _impMasterQuery[sprdQuery_Sheet1.ActiveRowIndex].perTo;
        }

        /// <summary>
        /// Copies the editor text into the bound row. From is taken with ToString, and To becomes
        /// an empty string when the cell is empty.
        /// </summary>
        void ctDT_EditingStopped(object sender, EventArgs e)
        {
            if (sprdQuery_Sheet1.ActiveColumnIndex == c_prdFrm)
                _impMasterQuery[sprdQuery_Sheet1.ActiveRowIndex].perFrom = sprdQuery_Sheet1.Cells[sprdQuery_Sheet1.ActiveRowIndex, c_prdFrm].Value.ToString();
            else
                _impMasterQuery[sprdQuery_Sheet1.ActiveRowIndex].perTo = sprdQuery_Sheet1.Cells[sprdQuery_Sheet1.ActiveRowIndex, c_prdTo].Value != null ? sprdQuery_Sheet1.Cells[sprdQuery_Sheet1.ActiveRowIndex, c_prdTo].Value.ToString() : "";

            // Runs the same validation and valid-row recount as a grid Change event for the period
            // cell just edited.
            sprdQuery_Change(sprdQuery, new ChangeEventArgs(new SpreadView(sprdQuery), sprdQuery_Sheet1.ActiveRowIndex, sprdQuery_Sheet1.ActiveColumnIndex));
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The next recNo is one past the highest, or 1 for an empty table. For example, rows
            // 1, 2 and 5 give 6.
            var recno = 0;
            if (_impMasterQuery.Count() == 0)
                recno = 1;
            else
                recno = _impMasterQuery.Max(g => g.recNo) + 1;

            var newRow = _impMasterQuery.NewImpMasterRow();
            newRow.imfbmf = 0;
            newRow.recNo = recno;
            _impMasterQuery.AddImpMasterRow(newRow);

            // The new table row is assumed to show as the last grid row, which is then sized and
            // made active on the Tax Id column.
            sprdQuery_Sheet1.Rows[sprdQuery_Sheet1.RowCount - 1].Height = col150h18sizer.Height; 
            sprdQuery_Sheet1.SetActiveCell(sprdQuery_Sheet1.RowCount - 1, c_taxId);
            // A new row is incomplete, so processing stays off until a later recount.
            _IC.ImportPDMIMasterProcess.EnableProcessButton = false;
            // The active column is now Tax Id rather than 0, so the grid's Enter handler sends no
            // Tab.
            sprdQuery.Focus();
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            // Deletes only when the active row lies within the table, then reports the new count.
            if (DataUtil.Between(sprdQuery_Sheet1.ActiveRowIndex, 0, _impMasterQuery.Count() - 1))
            {
                _impMasterQuery[sprdQuery_Sheet1.ActiveRowIndex].Delete();
                // Passing false makes the recount ignore _cellError, so an earlier rejected edit
                // does not keep the count at 0 after a delete.
                var valids = GetValidQueries(false);
                enableProcess(valids);
            }
        }

        private void sprdQuery_Change(object sender, ChangeEventArgs e)
        {
            // The error flag is reset first so that only this change's validation can force the
            // valid count to 0.
            _cellError = false;
            ValidateChange(e);

            // A pending error from ValidateChange makes this 0 even when every row is complete,
            // which keeps processing off until the rejected cell is corrected.
            var valid = GetValidQueries(_cellError);
            enableProcess(valid);
        }

        /// <summary>
        /// Each block runs when its own column changed or its field is already set, so earlier
        /// fields are rechecked whenever a later one changes. The first failure restores the value
        /// captured on entering the cell and returns, which skips the later blocks.
        /// </summary>
        private void ValidateChange(ChangeEventArgs e)
        {
            // GetTaxType refills both values at the top of each block, so each rule sees the
            // description currently in the Tax Type cell.
            var taxtype = 0;
            var taxDesc = "";

            if (e.Column == c_taxId || !_impMasterQuery[e.Row].IstaxidNull())
            {
                GetTaxType(e.Row, out taxDesc, out  taxtype);

                // Reached when the Tax Id column changed but the row holds no ID, as when the cell
                // was cleared. The ID from before editing is put back.
                if (_impMasterQuery[e.Row].IstaxidNull())
                {
                    e.View.CancelCellEditing();
                    sprdQuery_Sheet1.Cells[e.Row, c_taxId].Value = preTin;
                    _cellError = true;
                    return;
                }

                // TestTaxID returns -1 for a bad format. Any other result is kept and stored as
                // imfbmf only after the ID passes.
                var imfbmf = DataUtil.TestTaxID(_impMasterQuery[e.Row].taxid);
                if (DataUtil.TestTaxID(_impMasterQuery[e.Row].taxid) == -1)
                {
                    DMIMessageBox.Show(this, "The Tax ID field must be in one of the following formats:\n " +
                                                             "                        99-9999999\n " +
                                                             "                        999-99-9999\n " +
                                                             "                        999-99-9999V\n " +
                                                             "                        999-99-9999W", "Invalid Format",
                                     MessageBoxButtons.OK, MessageBoxIcon.Information);
                    e.View.CancelCellEditing();
                    sprdQuery_Sheet1.Cells[e.Row, c_taxId].Value = preTin;
                    _cellError = true;
                    return;
                }

                // An ID typed in that is not in the list is added to it, and the list is re-sorted
                // and renumbered. For example, {"B","D"} plus "C" gives {"B","C","D"} with data
                // "0","1","2".
                var tinstr = sprdQuery_Sheet1.Cells[e.Row, c_taxId].Value.ToString();
                if (_tinDisp.Contains(tinstr) == false)
                {
                    var tins = new List<string>();
                    for (int i = 0; i < (_tinDisp.Count() + 1); i++)
                    {
                        if (i == 0)
                            tins.Add(tinstr);
                        else
                            tins.Add(_tinDisp[i - 1]);
                    }

                    _tinData = new string[tins.Count];
                    _tinDisp = new string[tins.Count];

                    tins.Sort();
                    for (int i = 0; i < tins.Count; i++)
                    {
                        _tinData[i] = i.ToString();
                        _tinDisp[i] = tins[i];
                    }
                }

                _impMasterQuery[e.Row].imfbmf = imfbmf;
            }

            if (e.Column == c_taxTypDesc || !_impMasterQuery[e.Row].IstaxtypeNull())
            {
                GetTaxType(e.Row, out taxDesc, out  taxtype);

                // Text that matches no description yields tax type 0 and is rejected. An empty
                // description passes with type 0.
                if (taxDesc.Length > 0 && taxtype == 0)
                {
                    DMIMessageBox.Show(this, "Invalid Tax Type: " + taxDesc + ".  Please try again.", "Invalid Tax Type ",
                                     MessageBoxButtons.OK, MessageBoxIcon.Information);
                    e.View.CancelCellEditing();
                    sprdQuery_Sheet1.Cells[e.Row, c_taxTypDesc].Value = preTT;
                    _cellError = true;
                    return;
                }

                // The looked-up code is written to the row before the suffix checks run. An empty
                // description writes 0.
                _impMasterQuery[e.Row].taxtype = taxtype;

                // An ID ending in W or V, in either case, may only take tax types 51, 52, 77, 78
                // or 53. The check below enforces the reverse, so a suffix is required exactly
                // when the type is in that list.
                if (taxDesc.Length > 0 && !_impMasterQuery[e.Row].IstaxidNull())
                {
                    // Only the last character counts, and it is upper-cased, so "123-45-6789w"
                    // counts as a W suffix.
                    if (_impMasterQuery[e.Row].taxid.Substring(_impMasterQuery[e.Row].taxid.Length-1, 1).ToUpper() == "W" ||
                        _impMasterQuery[e.Row].taxid.Substring(_impMasterQuery[e.Row].taxid.Length-1, 1).ToUpper() == "V")
                    {
                        if (InList(taxtype, new int[] { 51, 52, 77, 78, 53 }) == false)
                        {
                            DMIMessageBox.Show(this, "The system cannot process the request because the selected Tax Type cannot be imported with a Tax ID containing a \"V\" or \"W\".", "Invalid Format",
                                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                            e.View.CancelCellEditing();
                            sprdQuery_Sheet1.Cells[e.Row, c_taxTypDesc].Value = preTT;
                            _cellError = true;
                            return; 
                        }
                    }
                }

                // One of those five types with an ID that has no W or V suffix is rejected, and
                // the description is restored.
                if (taxDesc.Length > 0 && !_impMasterQuery[e.Row].IstaxidNull() &&
                    _impMasterQuery[e.Row].taxid.Substring(_impMasterQuery[e.Row].taxid.Length-1, 1).ToUpper() != "W" &&
                        _impMasterQuery[e.Row].taxid.Substring(_impMasterQuery[e.Row].taxid.Length-1, 1).ToUpper() != "V" &&
                    InList(taxtype, new int[] { 51, 52, 77, 78, 53 }))
                {
                    DMIMessageBox.Show(this, "The system cannot process the request because the selected Tax type must have  a \"V\" or \"W\" suffix on the Tax ID.", "Invalid Format",
                                           MessageBoxButtons.OK, MessageBoxIcon.Information);
                    e.View.CancelCellEditing();
                    sprdQuery_Sheet1.Cells[e.Row, c_taxTypDesc].Value = preTT;
                    _cellError = true;
                    return; 
                }
            }

            if (e.Column == c_prdFrm || !_impMasterQuery[e.Row].IsperFromNull())
            {
                // Period rules depend on the type now in the Tax Type cell. Changing only the type
                // therefore reruns this block against the existing From value.
                GetTaxType(e.Row, out taxDesc, out  taxtype);

                // Types 52, 77, 78 and 53 (not 51) require a From period of "0000/00". The cell is
                // forced to that value instead of being restored.
                if (InList(taxtype, new int[] { 52, 77, 78, 53 }) &&
                    _impMasterQuery[e.Row].IsperFromNull() == false && _impMasterQuery[e.Row].perFrom != "0000/00")
                {
                    DMIMessageBox.Show(this, "The system cannot process the request because the selected Tax Type: " + taxDesc + " can only be imported with a period of \"0000/00\".", 
                                        "Invalid Period", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    sprdQuery_Sheet1.Cells[e.Row, c_prdFrm].Value = "0000/00"; 
                    _cellError = true;
                    return; 
                }

                // "0000/00" on any other type is rejected. The message appears only when a known
                // type is chosen, but the value is restored and flagged either way.
                if (!(_impMasterQuery[e.Row].IsperFromNull()) &&
                    _impMasterQuery[e.Row].perFrom == "0000/00" && InList(taxtype, new int[] { 52, 77, 78, 53 }) == false )
                {
                    if (taxtype > 0)
                    {
                        DMIMessageBox.Show(this, "The system cannot process the request because the selected Tax Type: " + taxDesc + " cannot be imported with a period of \"0000/00\".",
                                        "Invalid Period", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    sprdQuery_Sheet1.Cells[e.Row, c_prdFrm].Value = preFrm;
                    _cellError = true;
                    return;
                }

                // For example, "1953/12" fails on the year and "2020/13" fails on the month, while
                // "2020/06" passes.
                if (!_impMasterQuery[e.Row].IsperFromNull() && _impMasterQuery[e.Row].perFrom.Length > 0 && _impMasterQuery[e.Row].perFrom != "0000/00")
                {
                    
                    // Year and month are read at fixed positions 0–3 and 5–6, so this relies on
                    // the YYYY/MM layout. Year must fall in 1954–2099 and month in 1–12.
                    if (DataUtil.Between(Convert.ToInt32(_impMasterQuery[e.Row].perFrom.Substring(0, 4)), 1954, 2099) == false ||
                        DataUtil.Between(Convert.ToInt32(_impMasterQuery[e.Row].perFrom.Substring(5, 2)), 1, 12) == false)
                    {
                        DMIMessageBox.Show(this, "From period is not within valid date range. 1954 - 2099", "Invalid Period", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        sprdQuery_Sheet1.Cells[e.Row, c_prdFrm].Value = preFrm;
                        _cellError = true;
                        return;
                    }
                }
            }

            if (e.Column == c_prdTo || !_impMasterQuery[e.Row].IsperToNull())
            {
                GetTaxType(e.Row, out taxDesc, out taxtype);

                // This is an if/else-if chain, so at most one To-period rule runs per change, and
                // the zero-period rule takes precedence.
                if (InList(taxtype, new int[] { 52, 77, 78, 53 }) &&
                    _impMasterQuery[e.Row].IsperFromNull() == false && _impMasterQuery[e.Row].perTo != "0000/00")
                    {
                        // For example, type 77 with a To of "2021/03" shows this message and sets
                        // the cell to "0000/00". No later To rule runs for that change.
                        DMIMessageBox.Show(this, "Tax Type: " + taxDesc + "  Must have a Zero period.", 
                                            "Invalid Period", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        sprdQuery_Sheet1.Cells[e.Row, c_prdTo].Value = "0000/00";   
                        _cellError = true;  
                    }

                else if (_impMasterQuery[e.Row].IsperFromNull() == false && _impMasterQuery[e.Row].IsperToNull() == false && _impMasterQuery[e.Row].perTo != "0000/00" &&
                         PeridToInt(_impMasterQuery[e.Row].perFrom) > PeridToInt(_impMasterQuery[e.Row].perTo))
                      {
                          // Reached only when both periods are set and To is not zero. For
                          // example, From 2020/05 and To 2020/01 compare as 202005 > 202001 and
                          // are rejected.
                          DMIMessageBox.Show(this, "The \"To Period\" is Prior to the \"From Period\"", "Invald Periods", MessageBoxButtons.OK, MessageBoxIcon.Information);
                          sprdQuery_Sheet1.Cells[e.Row, c_prdTo].Value = preTo;
                          _cellError = true;    
                      }
                       
                

                else if (_impMasterQuery[e.Row].IsperToNull() == false && !String.IsNullOrEmpty(_impMasterQuery[e.Row].perTo))
                {
                    // For example, "2100/01" fails on the year, so the message shows, editing is
                    // cancelled and the To value from before editing is restored.
                    if (DataUtil.Between(Convert.ToInt32(_impMasterQuery[e.Row].perTo.Substring(0, 4)), 1954, 2099) == false ||
                        DataUtil.Between(Convert.ToInt32(_impMasterQuery[e.Row].perTo.Substring(5, 2)), 1, 12) == false)
                     {
                        // "0000/00" fails the range test above, but it is allowed as a To period,
                        // so it raises no message.
                        if (_impMasterQuery[e.Row].perTo != "0000/00")
                        {
                           DMIMessageBox.Show(this, "To period is not within valid date range. 1954 - 2099", 
                                            "Invalid Period", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                e.View.CancelCellEditing();
                               sprdQuery_Sheet1.Cells[e.Row, c_prdTo].Value = preTo;
                            _cellError = true;
                        }
                     }
                }
            }
        }

        /// <summary>
        /// The code is found by matching the cell text against sDesc, with quotes doubled for the
        /// filter expression. No match leaves the code at 0, and with duplicate descriptions the
        /// first row wins.
        /// </summary>
        private void GetTaxType(int row, out string ttdesc, out int ttcd)
        {
            ttcd = 0;
            ttdesc = "";
            // Reads the grid cell rather than the row's taxtype field, so text typed into the
            // editable combo is matched even when no item was picked.
            ttdesc = sprdQuery_Sheet1.Cells[row, c_taxTypDesc].Value != null ? sprdQuery_Sheet1.Cells[row, c_taxTypDesc].Value.ToString() : "";
            // find taxtype
            var r = _taxTypes.Select("sDesc='" + ttdesc.Replace("'", "''") + "'");
            if (r.Count() > 0)
            {
                // The code is taken from the TaxType column of the first matching row, so a
                // description matching a row with code 51 yields 51.
                ttcd = Convert.ToInt32(r[0]["TaxType"]);
            }
        }

        /// <summary>
        /// Every row must have imfbmf, taxid and perFrom. One incomplete row makes the whole count
        /// 0, and so does an empty table or a pending cell error.
        /// </summary>
        public int GetValidQueries(bool CellError)
        {
            var queries = 0;

            foreach (var imp in _impMasterQuery)
            {
                // For example, three rows that all have imfbmf, taxid and perFrom give 3. If the
                // second lacks perFrom, the loop stops there and returns 0.
                if (!imp.IsimfbmfNull() && !imp.IstaxidNull() && !imp.IstaxidNull() && !imp.IsperFromNull())
                    queries++;
                else
                {
                    queries = 0;
                    break;
                }
            }

            // The flag comes in as a parameter instead of being read from _cellError, so Delete
            // can recount without a pending error.
            if (CellError)
                queries = 0;

            return queries;
        }

        /// <summary>
        /// "2021/07" becomes 2021*100+7 = 202107, so periods compare in date order as integers. A
        /// missing slash or a non-numeric part throws.
        /// </summary>
        private int PeridToInt(string period)
        {
            var s = period.Split('/');
            var year = Convert.ToInt32(s[0]);
            var month = Convert.ToInt32(s[1]) ;

            return (year*100) + month;
        }

        /// <summary>
        /// Saves the current value so a rejected edit can restore it, then swaps in an editable,
        /// auto-searching combo for ID and tax-type cells.
        /// </summary>
        private void sprdQuery_CellClick(object sender, CellClickEventArgs e)
        {
            if (e.Column == c_taxId)
                preTin = sprdQuery_Sheet1.Cells[e.Row, e.Column].Value;
            else if (e.Column == c_taxTypDesc)
                preTT = sprdQuery_Sheet1.Cells[e.Row, e.Column].Value;
            else if (e.Column == c_prdFrm)
                preFrm = sprdQuery_Sheet1.Cells[e.Row, e.Column].Value;
            else if (e.Column == c_prdTo)
                preTo = sprdQuery_Sheet1.Cells[e.Row, e.Column].Value;

            // This repeats the capture and combo setup of EnterCell, so a click on a cell that is
            // already active gets them as well.
            if (_impMasterQuery.Count() > 0)
            {
                if (e.Column == c_taxTypDesc && _taxTypeDisp.Count() > 0)
                {
                    var cb = new ComboBoxCellType();
                    cb.Items = _taxTypeDisp;
                    cb.ItemData = _taxTypeData;
                    cb.AutoSearch = FarPoint.Win.AutoSearch.MultipleCharacter;
                    cb.Editable = true;
                    sprdQuery_Sheet1.Cells[e.Row, e.Column].CellType = cb;
                }
                else if (e.Column == c_taxId && _tinDisp.Count() > 0)
                {
                    var cb = new ComboBoxCellType();
                    cb.Items = _tinDisp;
                    cb.ItemData = _tinData;
                    cb.AutoSearch = FarPoint.Win.AutoSearch.MultipleCharacter;
                    cb.Editable = true;
                    sprdQuery_Sheet1.Cells[e.Row, e.Column].CellType = cb;
                }
            }
        }

        /// <summary>
        /// Once a choice is made, the combo is swapped back for an upper-case text cell. For Tax
        /// Type, the chosen code is also written to the row.
        /// </summary>
        private void sprdQuery_ComboCloseUp(object sender, EditorNotifyEventArgs e)
        {
            var combo = (FarPoint.Win.FpCombo)e.EditingControl;

            if (e.Column == c_taxId)
            {
                // For Tax Id only the cell type changes here. The row's taxid is not written by
                // this handler.
                var ct = new FarPoint.Win.Spread.CellType.TextCellType();
                ct.CharacterCasing = CharacterCasing.Upper;
                sprdQuery_Sheet1.Cells[e.Row, e.Column].CellType = ct;
            }
            else if (e.Column == c_taxTypDesc)
            {
                // Closing with no selection leaves the row and the combo unchanged.
                if (combo.SelectedIndex < 0)
                    return;

                // The combo index is used directly as a row position in _taxTypes, so this holds
                // only while the display arrays stay in the same order as the table rows.
                _impMasterQuery[e.Row].taxtype = _taxTypes[combo.SelectedIndex].TaxType;
                var ct = new FarPoint.Win.Spread.CellType.TextCellType();
                ct.CharacterCasing = CharacterCasing.Upper;
                sprdQuery_Sheet1.Cells[e.Row, e.Column].CellType = ct;
            }

            // Repaints at once, so the swapped cell type shows without waiting for the next paint.
            sprdQuery.Update();
        }

        /// <summary>
        /// Membership test over a small array. For example, InList(77, new int[] { 52, 77, 78, 53
        /// }) is true and InList(51, the same array) is false.
        /// </summary>
        private bool InList(int item, int[] list)
        {
            return list.Contains(item);
        }

        private void sprdQuery_EnterCell(object sender, EnterCellEventArgs e)
        {
            // Starts each cell with no pending change.
            _DataChange = false;
            // The capture runs before any default below. A value that is restored is what the cell
            // held when focus arrived.
            if (e.Column == c_taxId)
                preTin = sprdQuery_Sheet1.Cells[e.Row, e.Column].Value;
            else if (e.Column == c_taxTypDesc)
                preTT = sprdQuery_Sheet1.Cells[e.Row, e.Column].Value;
            else if (e.Column == c_prdFrm)
                preFrm = sprdQuery_Sheet1.Cells[e.Row, e.Column].Value;
            else if (e.Column == c_prdTo)
                preTo = sprdQuery_Sheet1.Cells[e.Row, e.Column].Value;

            if (_impMasterQuery.Count() > 0)
            {
                // Show combo box while in rows cell
                if (e.Column == c_taxTypDesc && _taxTypeDisp.Count() > 0)
                {
                    var cb = new ComboBoxCellType();
                    cb.Items = _taxTypeDisp;
                    cb.ItemData = _taxTypeData;
                    cb.AutoSearch = FarPoint.Win.AutoSearch.MultipleCharacter;
                    cb.Editable = true;
                    sprdQuery_Sheet1.Cells[e.Row, e.Column].CellType = cb;
                }
                else if (e.Column == c_taxId && _tinDisp.Count() > 0)
                {
                    var cb = new ComboBoxCellType();
                    cb.Items = _tinDisp;
                    cb.ItemData = _tinData;
                    cb.AutoSearch = FarPoint.Win.AutoSearch.MultipleCharacter;
                    cb.Editable = true;
                    sprdQuery_Sheet1.Cells[e.Row, e.Column].CellType = cb;
                }
                // default pers to "0000/00"
                if (e.Column == c_prdFrm || e.Column == c_prdTo)
                {
                    // Empty period cells default to "0000/00" on entry.
                    if (sprdQuery_Sheet1.Cells[e.Row, e.Column].Value == null || sprdQuery_Sheet1.Cells[e.Row, e.Column].Value.ToString().Length == 0)
                    {
                        // This runs after the capture above, so preFrm or preTo keep the empty
                        // value and a rejected edit puts back empty rather than "0000/00".
                        sprdQuery_Sheet1.Cells[e.Row, e.Column].Value = "0000/00";
                    }
                }
            }

        }

        private void sprdQuery_LeaveCell(object sender, LeaveCellEventArgs e)
        {
            // After a rejected change, focus stays in the same cell. The flag is cleared so the
            // next attempt to move is allowed.
            if (_cellError)
            {
                e.NewColumn = e.Column;
                e.NewRow = e.Row;
                _cellError = false;
                return;
            }
                

            // Replaces the combo with an upper-case text cell once focus leaves the cell.
            if (e.Column == c_taxId || e.Column == c_taxTypDesc)
            {
                var ct = new FarPoint.Win.Spread.CellType.TextCellType();
                ct.CharacterCasing = CharacterCasing.Upper;
                sprdQuery_Sheet1.Cells[e.Row, e.Column].CellType = ct;
                // Repaints at once, so the combo no longer shows after focus moves on.
                sprdQuery.Update();
            }
        }

        private void sprdQuery_Enter(object sender, EventArgs e)
        {
            // Column 0 is hidden, so focus arriving there is moved on with a Tab.
            if (this.sprdQuery_Sheet1.RowCount > 0 && this.sprdQuery_Sheet1.ActiveColumnIndex == 0)
                SendKeys.Send("{TAB}");
        }

        private void sprdQuery_KeyDown(object sender, KeyEventArgs e)
        {
            // Tab or Enter in the last row's To cell hands focus to the process control.
            if (sprdQuery_Sheet1.ActiveColumnIndex == c_prdTo)
            {
                if (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Return)
                {
                    if (sprdQuery_Sheet1.ActiveRowIndex == sprdQuery_Sheet1.RowCount - 1)
                        _IC.ImportPDMIMasterProcess.Focus();
                }
            }
        }

        /// <summary>
        /// With edit mode permanent, leaving edit mode in the last row's To cell also sends focus
        /// to the process control, the same target as Tab or Enter in KeyDown.
        /// </summary>
        private void sprdQuery_EditModeOff(object sender, EventArgs e)
        {
            if (sprdQuery_Sheet1.ActiveColumnIndex == c_prdTo && sprdQuery_Sheet1.ActiveRowIndex == sprdQuery_Sheet1.RowCount - 1)
            {
                _IC.ImportPDMIMasterProcess.Focus();
            }
        }
        #endregion    

        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer container when there is one, then lets the base class release the
        /// control and its children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docks a button and header panel at the top, a note panel at the bottom and spacer panels
        /// at both sides, and lets the grid fill the middle. The grid has seven headed columns,
        /// permanent edit mode with replace-on-type, and the grid event handlers wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlTop = new System.Windows.Forms.Panel();
            this.btnDel = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lblHeader = new System.Windows.Forms.Label();
            this.pnlMid = new System.Windows.Forms.Panel();
            this.sprdQuery = new FarPoint.Win.Spread.FpSpread();
            this.sprdQuery_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.col150h18sizer = new System.Windows.Forms.Label();
            this.col140sizer = new System.Windows.Forms.Label();
            this.col120sizer = new System.Windows.Forms.Label();
            this.pnlBot = new System.Windows.Forms.Panel();
            this.lblAst3 = new System.Windows.Forms.Label();
            this.lblAst2 = new System.Windows.Forms.Label();
            this.lblAst1 = new System.Windows.Forms.Label();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.pnlRight = new System.Windows.Forms.Panel();
            this.pnlTop.SuspendLayout();
            this.pnlMid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprdQuery)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdQuery_Sheet1)).BeginInit();
            this.pnlBot.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.btnDel);
            this.pnlTop.Controls.Add(this.btnAdd);
            this.pnlTop.Controls.Add(this.lblHeader);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(715, 42);
            this.pnlTop.TabIndex = 0;
            // 
            // btnDel
            // 
            this.btnDel.Location = new System.Drawing.Point(504, 12);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(60, 23);
            this.btnDel.TabIndex = 2;
            this.btnDel.TabStop = false;
            this.btnDel.Text = "Delete";
            this.btnDel.UseVisualStyleBackColor = true;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(432, 12);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(66, 23);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.TabStop = false;
            this.btnAdd.Text = "Add Line";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.Location = new System.Drawing.Point(135, 17);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(244, 13);
            this.lblHeader.TabIndex = 0;
            this.lblHeader.Text = "Define Module Ranges To Import From Master File";
            // 
            // pnlMid
            // 
            this.pnlMid.Controls.Add(this.sprdQuery);
            this.pnlMid.Controls.Add(this.col150h18sizer);
            this.pnlMid.Controls.Add(this.col140sizer);
            this.pnlMid.Controls.Add(this.col120sizer);
            this.pnlMid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMid.Location = new System.Drawing.Point(138, 42);
            this.pnlMid.Name = "pnlMid";
            this.pnlMid.Size = new System.Drawing.Size(426, 300);
            this.pnlMid.TabIndex = 1;
            // 
            // sprdQuery
            // 
            this.sprdQuery.AccessibleDescription = "";
            this.sprdQuery.BackColor = System.Drawing.SystemColors.Control;
            this.sprdQuery.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sprdQuery.EditModePermanent = true;
            this.sprdQuery.EditModeReplace = true;
            this.sprdQuery.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.sprdQuery.Location = new System.Drawing.Point(0, 0);
            this.sprdQuery.Name = "sprdQuery";
            this.sprdQuery.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.sprdQuery.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.sprdQuery_Sheet1});
            this.sprdQuery.Size = new System.Drawing.Size(426, 300);
            this.sprdQuery.TabIndex = 0;
            this.sprdQuery.EditModeOff += new System.EventHandler(this.sprdQuery_EditModeOff);
            this.sprdQuery.Change += new FarPoint.Win.Spread.ChangeEventHandler(this.sprdQuery_Change);
            this.sprdQuery.LeaveCell += new FarPoint.Win.Spread.LeaveCellEventHandler(this.sprdQuery_LeaveCell);
            this.sprdQuery.EnterCell += new FarPoint.Win.Spread.EnterCellEventHandler(this.sprdQuery_EnterCell);
            this.sprdQuery.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.sprdQuery_CellClick);
            this.sprdQuery.ComboCloseUp += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.sprdQuery_ComboCloseUp);
            this.sprdQuery.Enter += new System.EventHandler(this.sprdQuery_Enter);
            this.sprdQuery.KeyDown += new System.Windows.Forms.KeyEventHandler(this.sprdQuery_KeyDown);
            this.sprdQuery.SetActiveViewport(0, -1, -1);
            // 
            // sprdQuery_Sheet1
            // 
            this.sprdQuery_Sheet1.Reset();
            this.sprdQuery_Sheet1.SheetName = "Sheet1";
            this.sprdQuery_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.sprdQuery_Sheet1.ColumnCount = 7;
            this.sprdQuery_Sheet1.RowCount = 0;
            this.sprdQuery_Sheet1.ActiveColumnIndex = -1;
            this.sprdQuery_Sheet1.ActiveRowIndex = -1;
            this.sprdQuery_Sheet1.ColumnHeader.Cells.Get(0, 0).Value = "imfbmf";
            this.sprdQuery_Sheet1.ColumnHeader.Cells.Get(0, 1).Value = "Tax Id";
            this.sprdQuery_Sheet1.ColumnHeader.Cells.Get(0, 2).Value = "TT CD";
            this.sprdQuery_Sheet1.ColumnHeader.Cells.Get(0, 3).Value = "Tax Type";
            this.sprdQuery_Sheet1.ColumnHeader.Cells.Get(0, 4).Value = "From (YYYY/MM)";
            this.sprdQuery_Sheet1.ColumnHeader.Cells.Get(0, 5).Value = "To (YYYY/MM)";
            this.sprdQuery_Sheet1.ColumnHeader.Cells.Get(0, 6).Value = "RecNo";
            this.sprdQuery_Sheet1.Columns.Get(1).Label = "Tax Id";
            this.sprdQuery_Sheet1.Columns.Get(1).Width = 110F;
            this.sprdQuery_Sheet1.Columns.Get(2).Label = "TT CD";
            this.sprdQuery_Sheet1.Columns.Get(2).Width = 58F;
            this.sprdQuery_Sheet1.Columns.Get(3).Label = "Tax Type";
            this.sprdQuery_Sheet1.Columns.Get(3).Width = 111F;
            this.sprdQuery_Sheet1.Columns.Get(4).Label = "From (YYYY/MM)";
            this.sprdQuery_Sheet1.Columns.Get(4).Width = 107F;
            this.sprdQuery_Sheet1.Columns.Get(5).Label = "To (YYYY/MM)";
            this.sprdQuery_Sheet1.Columns.Get(5).Width = 88F;
            this.sprdQuery_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.sprdQuery_Sheet1.RowHeader.Visible = false;
            this.sprdQuery_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // col150h18sizer
            // 
            this.col150h18sizer.Location = new System.Drawing.Point(84, 149);
            this.col150h18sizer.Name = "col150h18sizer";
            this.col150h18sizer.Size = new System.Drawing.Size(150, 18);
            this.col150h18sizer.TabIndex = 1;
            this.col150h18sizer.Text = "label1";
            this.col150h18sizer.Visible = false;
            // 
            // col140sizer
            // 
            this.col140sizer.Location = new System.Drawing.Point(84, 177);
            this.col140sizer.Name = "col140sizer";
            this.col140sizer.Size = new System.Drawing.Size(140, 18);
            this.col140sizer.TabIndex = 2;
            this.col140sizer.Text = "label1";
            this.col140sizer.Visible = false;
            // 
            // col120sizer
            // 
            this.col120sizer.Location = new System.Drawing.Point(84, 207);
            this.col120sizer.Name = "col120sizer";
            this.col120sizer.Size = new System.Drawing.Size(120, 18);
            this.col120sizer.TabIndex = 3;
            this.col120sizer.Text = "label1";
            this.col120sizer.Visible = false;
            // 
            // pnlBot
            // 
            this.pnlBot.Controls.Add(this.lblAst3);
            this.pnlBot.Controls.Add(this.lblAst2);
            this.pnlBot.Controls.Add(this.lblAst1);
            this.pnlBot.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBot.Location = new System.Drawing.Point(0, 342);
            this.pnlBot.Name = "pnlBot";
            this.pnlBot.Size = new System.Drawing.Size(715, 48);
            this.pnlBot.TabIndex = 2;
            // 
            // lblAst3
            // 
            this.lblAst3.AutoSize = true;
            this.lblAst3.Location = new System.Drawing.Point(135, 29);
            this.lblAst3.Name = "lblAst3";
            this.lblAst3.Size = new System.Drawing.Size(370, 13);
            this.lblAst3.TabIndex = 2;
            this.lblAst3.Text = "* modules requested in a range are based on the period length for the taxtype";
            // 
            // lblAst2
            // 
            this.lblAst2.AutoSize = true;
            this.lblAst2.Location = new System.Drawing.Point(135, 16);
            this.lblAst2.Name = "lblAst2";
            this.lblAst2.Size = new System.Drawing.Size(318, 13);
            this.lblAst2.TabIndex = 1;
            this.lblAst2.Text = "* to request a single module only the \'From\' period must be entered";
            // 
            // lblAst1
            // 
            this.lblAst1.AutoSize = true;
            this.lblAst1.Location = new System.Drawing.Point(135, 3);
            this.lblAst1.Name = "lblAst1";
            this.lblAst1.Size = new System.Drawing.Size(207, 13);
            this.lblAst1.TabIndex = 0;
            this.lblAst1.Text = "* short periods must be entered individually";
            // 
            // pnlLeft
            // 
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeft.Location = new System.Drawing.Point(0, 42);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(138, 300);
            this.pnlLeft.TabIndex = 3;
            // 
            // pnlRight
            // 
            this.pnlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlRight.Location = new System.Drawing.Point(564, 42);
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Size = new System.Drawing.Size(151, 300);
            this.pnlRight.TabIndex = 1;
            // 
            // ImportIRSQueryDefCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlMid);
            this.Controls.Add(this.pnlRight);
            this.Controls.Add(this.pnlLeft);
            this.Controls.Add(this.pnlBot);
            this.Controls.Add(this.pnlTop);
            this.Name = "ImportIRSQueryDefCtrl";
            this.Size = new System.Drawing.Size(715, 390);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.pnlMid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sprdQuery)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdQuery_Sheet1)).EndInit();
            this.pnlBot.ResumeLayout(false);
            this.pnlBot.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
