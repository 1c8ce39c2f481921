/*
 * Lets a user enter tax events in a spreadsheet grid bound to an EasyIntTranscriptDataTable, then
 * packs them into a module row and a transcript table and raises the process event. A host sets IC
 * and ModNo, then calls LoadControl. LoadControl validates them, sets the run-to date, builds the
 * tax-event code lists, copies any existing transcript rows for the module, and binds the grid.
 * The grid handlers keep each data row in step with the edits: they set codes from the combo, give
 * amounts their debit or credit sign, set exclusion flags, copy the adjusted date into the
 * transaction date, clear the shown results and recheck the LCU balance threshold.
 * btnProcess_Click validates the period, builds CalcModule and CalcTrans, refuses incomplete rows
 * and then raises process.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using FarPoint.Win;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using CellType = FarPoint.Win.Spread.CellType;
using DMICustomMessageBox;
using TypedDataSets;
using static TypedDataSets.EasyInterestData;
using InterestNet.Properties;
using InterestNetSingleton;
using IxdaRix;

namespace InterestNet
{
    /// <summary>
    /// Grid handlers share state through the fields below. Values captured when a cell is entered
    /// or clicked are read later by the change, combo and key handlers, so the order of spreadsheet
    /// events matters.
    /// </summary>
    public class EasyInterestTransCtrl : UserControl
    {
        /// <summary>
        /// Raised by btnProcess_Click only after CalcModule and CalcTrans are built and every row
        /// passed the checks. Subscribers read those two tables.
        /// </summary>
        public delegate void ProcessDlgt();
        public event ProcessDlgt process;
        // columns
        const int _mn = 0;
        /// <summary>
        /// Column indexes into the bound table. Each grid row maps to its data row by the ModNo and
        /// TxnNo values in columns _mn and _tn, which are passed to FindByModNoTxnNo.
        /// </summary>
        const int _tn = 1;
        const int _rn = 2;
        const int _tc = 3; //hidden
        const int _tcd = 4;
        const int _td = 5; //hidden
        const int _ad = 6;
        const int _ta = 7;
        const int _cm = 8;
        const int _ex1 = 9;
        /// <summary>
        /// Besides hiding a column, _ex2 is the step of 10 that btnAddLine_Click uses to space out
        /// new ref numbers.
        /// </summary>
        const int _ex2 = 10; //hidden

        /// <summary>
        /// Data source of the grid. LoadControl and InitGrid replace it, and SetGrid must run after
        /// each replacement to rebind it.
        /// </summary>
        private EasyIntTranscriptDataTable _txns;
        /// <summary>
        /// Both calculation tables are built from scratch on each Process click that gets past the
        /// period check.
        /// </summary>
        private dsModule.ModuleDataTable _calcMod;
        private dsModule.TranscriptDataTable _calTxns;
        private IntNetCtrls _IC;
        private InterestNetSingleton.IntNetAppObj _ind;
        private bool _processed;
        private int _modNo;
        /// <summary>
        /// Run-to date as a yyyymmdd integer; 0 makes LoadControl use today.
        /// </summary>
        private int _runTo;
        /// <summary>
        /// Tax year and month derived from a transaction date; set only while _taxYear is 0 and
        /// used by btnProcess_Click when the module's own TaxYear is 0.
        /// </summary>
        private int _taxYear;
        private int _taxMonth;
        /// <summary>
        /// Parallel arrays: entry i of _TCList is the code for description i of _TCDescList, and
        /// entry 0 is the "0"/"Unknown" pair.
        /// </summary>
        private string[] _TCList;
        private string[] _TCDescList;
        private StaticINData.TranCodeDataTable _dtTC;
        /// <summary>
        /// Code shown in the row when the tax-event cell was entered; the change and close-up
        /// handlers compare it with the new selection to detect a real code change.
        /// </summary>
        private Object preCode;
        private Object preMsg;
        /// <summary>
        /// Date cell value captured on entering a date cell; Escape in sprdTrans_KeyUp puts it
        /// back.
        /// </summary>
        private Object preDate;
        /// <summary>
        /// Ref number captured on entering or clicking the ref cell; sprdTrans_Change restores it
        /// when the new ref converts to 0.
        /// </summary>
        private Object preRef;
        //***  When clicking on ClipBoardPaste event the date fires sprdTrans_Change, this flag tells the date function to exit early
        private bool _dateError;
        /// <summary>
        /// Combo selection stored by sprdTrans_ComboSelChange and reset to null whenever the
        /// tax-event cell is entered or clicked.
        /// </summary>
        private Object selTranCD;
        private Object selTranDesc;
        /// <summary>
        /// Last grid selection, kept by sprdTrans_SelectionChanged so sprdTrans_ClipboardPasting
        /// can refuse some pastes.
        /// </summary>
        private FarPoint.Win.Spread.Model.CellRange _selRange;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Button btnDeleteLine;
        public System.Windows.Forms.Button btnAddLine;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel pnlBot;
        private FarPoint.Win.Spread.FpSpread sprdTrans;
        private FarPoint.Win.Spread.SheetView sprdTrans_Sheet1;
        private System.Windows.Forms.Panel pnlLeft;
        private System.Windows.Forms.Button btnProcess;
        private System.Windows.Forms.Panel pnlRight;
        public System.Windows.Forms.TextBox txtDeferralInterest;
        public System.Windows.Forms.TextBox txtOverpayInterest;
        public System.Windows.Forms.TextBox txtPrincipal;
        public System.Windows.Forms.TextBox txtTotal;
        private System.Windows.Forms.Label lblTotal;
        private System.Windows.Forms.Label lblDefInt;
        private System.Windows.Forms.Label lblPrinc;
        private System.Windows.Forms.Label lblOverInt;
        private System.Windows.Forms.Label lblRunTo;
        private IxdaRix.DMIDateBox ddbRunTo;
        /// <summary>
        /// Hidden label whose height is used for the header row and every data row.
        /// </summary>
        private System.Windows.Forms.Label Row20sizer;

        public EasyInterestTransCtrl()
        {
            InitializeComponent();
            ButtonIconsizer.SizeIcons(this);
            ButtonIconsizer.SetFontSize(this);
            TabForEnter2.ControlSet(this);
            ToolTip ToolTip1 = new System.Windows.Forms.ToolTip();
            ToolTip1.SetToolTip(this.btnAddLine, "Add event");
            ToolTip1.SetToolTip(this.btnDeleteLine, "Delete event");

            // Swaps the grid's themed renderers for the plain header, corner and focus renderers,
            // and removes the scroll bar renderers.
            sprdTrans.InterfaceRenderer = null;
            sprdTrans.FocusRenderer = new DefaultFocusIndicatorRenderer();
            sprdTrans.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new CellType.ColumnHeaderRenderer();
            sprdTrans.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;
            sprdTrans.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new CellType.CornerRenderer();
            sprdTrans.HorizontalScrollBar.Renderer = null;
            sprdTrans.VerticalScrollBar.Renderer = null;
            sprdTrans_Sheet1.GrayAreaBackColor = Color.White;
            sprdTrans_Sheet1.DataAutoSizeColumns = false;
            sprdTrans_Sheet1.DataAutoCellTypes = false;
            sprdTrans_Sheet1.DataAutoHeadings = false;
            // Enter is mapped in both input maps so it moves to the next column, wrapping to the
            // next row, whether the grid itself or a cell editor inside it has focus. The first
            // new InputMap is replaced at once by the grid's own map.
            InputMap imWhenFocused = new InputMap();
            imWhenFocused = sprdTrans.GetInputMap(InputMapMode.WhenAncestorOfFocused);
            imWhenFocused.Put(new Keystroke(Keys.Enter, Keys.None), SpreadActions.MoveToNextColumnWrap);
            imWhenFocused = sprdTrans.GetInputMap(InputMapMode.WhenFocused);
            imWhenFocused.Put(new Keystroke(Keys.Enter, Keys.None), SpreadActions.MoveToNextColumnWrap);
            _ind = IntNetAppObj.Instance;
            sprdTrans.TextTipPolicy = FarPoint.Win.Spread.TextTipPolicy.Floating;
        }

        /// <summary>
        /// Must be set before LoadControl; nearly every handler reaches the module, main form and
        /// output tables through it.
        /// </summary>
        public IntNetCtrls IC
        {
            get { return _IC; }
            set { _IC = value; }
        }
        
        /// <summary>
        /// Must be nonzero before LoadControl; it filters loaded rows and is stamped on new rows
        /// and on the module row.
        /// </summary>
        public int ModNo
        {
            get { return _modNo; }
            set { _modNo = value; }
        }
        
        /// <summary>
        /// Returns the current table; it is a new instance after each LoadControl or InitGrid, so
        /// callers should read it again after those.
        /// </summary>
        public EasyIntTranscriptDataTable Txns
        {
            get { return _txns; }
        }
        
        public int RunToDate
        {
            get { return _runTo; }
            set { _runTo = value; }
        }
        
        public bool Processed
        {
            get { return _processed; }
            set { _processed = value; }
        }
        
        /// <summary>
        /// Stays null until the first Process click that passes the period check. It is also
        /// replaced when later checks stop before process is raised.
        /// </summary>
        public dsModule.TranscriptDataTable CalcTrans
        {
            get { return _calTxns; }
        }
        
        public dsModule.ModuleDataTable CalcModule
        {
            get { return _calcMod; }
        }
        
        /// <summary>
        /// Shows an error and returns early, leaving the grid as it was, when IC is null or ModNo
        /// is 0. Otherwise it sets the run-to date, builds a new empty table and the code lists,
        /// optionally copies rows, then calls SetGrid.
        /// </summary>
        public void LoadControl()
        {
            
            this.ddbRunTo.GotFocus += new System.EventHandler(this.ddbRunTo_GotFocus);

            if (_IC == null)
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, "IC object is null", "System Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (_modNo == 0)
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, "ModNo not set", "Module Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // A run-to date of 0 becomes today's date as yyyymmdd; any other value is pushed into
            // the date box as it is.
            if (_runTo == 0)
            {
                _runTo = DataUtil.DateTimeToIntDate(DateTime.Now);  // set default run to date
                ddbRunTo.IntDateYYYYMMDD =_runTo;
            }
            else
                ddbRunTo.IntDateYYYYMMDD = _runTo;

            // create new table 
            _txns = new EasyIntTranscriptDataTable();
            // load combo with transaction codes
            LoadTransCodeLists();
            // Rows are copied only when the first file info entry is marked as an easy interest
            // file and the module is not creating a new file; copied rows are limited to this
            // ModNo.
            if (_IC.DMIGeneral != null && _IC.DMIGeneral.FileInfo[0].EasyInterestFile == 1 &&
                !_IC.EasyInterestModule.CreateNewEZFile)
            {
                // load transactions from the loaded tax interest module
                foreach (DataRow dr1 in _IC.DMIModule.Transcript.Select("ModNo= " + _modNo.ToString()))
                {
                    dsModule.TranscriptRow src = (dsModule.TranscriptRow)dr1;
                    EasyIntTranscriptRow dest = _txns.NewEasyIntTranscriptRow();

                    dest.ModNo = src.ModNo;
                    dest.TxnNo = src.TxnNo;
                    dest.RefNo = src.RefNo;
                    dest.TranCD = src.TranCD;
                    dest.TranCodeDesc = _ind.StaticINData.TranCode.FindByTranCD(src.TranCD).sDesc;
                    dest.TxnDt = DataUtil.IntDateToDateTime(src.TxnDT);
                    // In the transcript an adjusted date of 0 means none, so it becomes a null
                    // AdjDt here; btnProcess_Click turns dates back into yyyymmdd integers.
                    if (src.AdjDT == 0)
                        dest.SetAdjDtNull();
                    else
                        dest.AdjDt = DataUtil.IntDateToDateTime(src.AdjDT);
                    dest.TxnAMT = src.TxnAMT;
                    dest.Comment = src.Comment;
                    dest.ExclCode = src.ExcludeCD;
                    // ExclCode keeps the raw ExcludeCD, while ExclDesc becomes "D" for 901, "O"
                    // for 902 and a blank otherwise. btnProcess_Click rebuilds ExcludeCD from
                    // ExclDesc, so the description is what decides the code sent on.
                    dest.ExclDesc = (src.ExcludeCD == 901)? "D":(src.ExcludeCD == 902)? "O":" ";
                    _txns.AddEasyIntTranscriptRow(dest);
                }
                // since the tax year is a calculated value from the earliest tax assessment let's see if there is a value and add it if it's
                // not there already.  This is being done specifically for EasyCalc
                if (_txns.Count > 0)
                {
                    // Find tax assessment min date
                    DateTime taxDate = _txns.Min(g => g.TxnDt);
                    // only update if it's 0 or empty 
                    if (_IC.EasyInterestModule.mtbOtherDtPrd.Visible && 
                        _IC.EasyInterestModule.mtbOtherDtPrd.PeriodValue && 
                        _IC.EasyInterestModule.mtbOtherDtPrd.IntDateYYYYMMDD == 0)
                    {
                        // December of the year before the earliest transaction date: if the
                        // earliest year is 2019, this gives (2019 - 1) * 10000 + 1201 = 20181201.
                        // It is written only when the period box is shown, in period mode and
                        // still 0.
                        _IC.EasyInterestModule.mtbOtherDtPrd.IntDateYYYYMMDD  = (taxDate.Year - 1) * 10000 + 1201;
                        _IC.EasyInterestModule.mtbOtherDtPrd.Update();
                    }
                    if (_taxYear == 0)
                    {
                        // The same number as text is split into year and month: 20181201 gives
                        // "2018" and "12", so _taxYear 2018 and _taxMonth 12. This relies on a
                        // four-digit year.
                        _taxYear = Convert.ToInt32(((taxDate.Year - 1) * 10000 + 1201).ToString().Substring(0, 4));
                        _taxMonth = Convert.ToInt32(((taxDate.Year - 1) * 10000 + 1201).ToString().Substring(4, 2));
                    }
                }
            }
            SetGrid();
        }

        private void ddbRunTo_GotFocus(object sender, EventArgs e)
        {
        }
        
        /// <summary>
        /// Binds _txns and reapplies column visibility, widths, alignments and cell types. The
        /// widths come from the saved settings that sprdTrans_ColumnWidthChanged writes back.
        /// </summary>
        private void SetGrid()
        {
            this.sprdTrans.DataSource = _txns;
            sprdTrans_Sheet1.Columns[_mn].Visible = false;
            sprdTrans_Sheet1.Columns[_tn].Visible = false;
            sprdTrans_Sheet1.Columns[_rn].Width = _IC.MainFrm.SH.EasyGridWidths.Refno;
            sprdTrans_Sheet1.Columns[_tc].Visible = false;
            sprdTrans_Sheet1.Columns[_tcd].Width = _IC.MainFrm.SH.EasyGridWidths.Tcdesc;
            sprdTrans_Sheet1.Columns[_td].Visible = false;
            sprdTrans_Sheet1.Columns[_ad].Width = _IC.MainFrm.SH.EasyGridWidths.Adjdate;
            sprdTrans_Sheet1.Columns[_ta].Width = _IC.MainFrm.SH.EasyGridWidths.Tranamt;
            sprdTrans_Sheet1.Columns[_cm].Width = _IC.MainFrm.SH.EasyGridWidths.Commt;
            sprdTrans_Sheet1.Columns[_ex1].Visible = false;
            sprdTrans_Sheet1.Columns[_ex2].Visible = false;

            // column Heading
            sprdTrans_Sheet1.Columns[_rn].Label = "Ref";

            sprdTrans_Sheet1.Columns[_rn].HorizontalAlignment = CellHorizontalAlignment.Center;
            sprdTrans_Sheet1.Columns[_tcd].HorizontalAlignment = CellHorizontalAlignment.Left;
            sprdTrans_Sheet1.Columns[_ad].HorizontalAlignment = CellHorizontalAlignment.Center;
            sprdTrans_Sheet1.Columns[_ta].HorizontalAlignment = CellHorizontalAlignment.Right;
            sprdTrans_Sheet1.Columns[_cm].HorizontalAlignment = CellHorizontalAlignment.Left;

            // Ref numbers are whole numbers from 0 to 99999 without separators.
            NumberCellType cdtRefNo = new NumberCellType();
            cdtRefNo.DecimalPlaces = 0;
            cdtRefNo.MaximumValue = 99999;
            cdtRefNo.MinimumValue = 0;
            cdtRefNo.ShowSeparator = false;
            sprdTrans_Sheet1.Columns[_rn].CellType = cdtRefNo;

            GeneralCellType cdtTranCode = new GeneralCellType();
            sprdTrans_Sheet1.Columns[_cm].CellType = cdtTranCode;

            // One date cell type instance serves both the visible adjusted date and the hidden
            // transaction date; its callbacks send errors to ctdt_dateError and changes to
            // ctdt_dateChange.
            DMIDateTimeCellType cdtDate = new DMIDateTimeCellType();
            cdtDate.DateTimeFormat = FarPoint.Win.Spread.CellType.DateTimeFormat.UserDefined;

            cdtDate.dateError += new DMIDateTimeCellType.DateErrorDlgt(ctdt_dateError);
            cdtDate.dateChange += new DMIDateTimeCellType.DateChangeDlgt(ctdt_dateChange);

            // Features 102 or 104 give a four-digit year format; otherwise dates show and accept
            // two-digit years.
            if ((_ind.Features.Contains(102) || _ind.Features.Contains(104)))
            {
                cdtDate.UserDefinedFormat = "MM/dd/yyyy";
                cdtDate.ShortYear = false;
            }
            else
            {
                cdtDate.UserDefinedFormat = "MM/dd/yy";
                cdtDate.ShortYear = true;
            }
            sprdTrans_Sheet1.Columns[_ad].CellType = cdtDate;
            sprdTrans_Sheet1.Columns[_td].CellType = cdtDate;

            NumberCellType cdtAMT = new NumberCellType();
            cdtAMT.NegativeRed = true;
            cdtAMT.NegativeFormat = NegativeFormat.Sign;
            // Amounts are limited to plus or minus 99,999,999,999.99, shown with thousands
            // separators, and negatives appear red with a minus sign.
            cdtAMT.MaximumValue = 99999999999.99;
            cdtAMT.MinimumValue = -99999999999.99;
            cdtAMT.Separator = ",";
            cdtAMT.ShowSeparator = true;
            sprdTrans_Sheet1.Columns[_ta].CellType = cdtAMT;

            TextCellType cdtComm = new TextCellType();
            cdtComm.MaxLength = 250;
            sprdTrans_Sheet1.Columns[_cm].CellType = cdtComm;

            // Row heights are set only for rows that exist now, so btnAddLine_Click has to repeat
            // this after adding a row.
            sprdTrans_Sheet1.ColumnHeader.Rows[0].Height = Row20sizer.Height;
            foreach( Row row in sprdTrans_Sheet1.Rows)
            {
                sprdTrans_Sheet1.Rows[row.Index].Height = Row20sizer.Height;
            }
        }

        /// <summary>
        /// Runs after a date cell edit. It reads the active cell, not an argument, so
        /// sprdTrans_ClipboardPasted sets the active cell before calling it. Only an edit in the
        /// adjusted date column of a row whose AdjDt is set updates that row. The result boxes are
        /// cleared and the LCU check runs after any date edit.
        /// </summary>
        private void ctdt_dateChange()
        {
            if (sprdTrans_Sheet1.ActiveColumnIndex == _ad)
            {
                // The tax date used below is this row's own date, so the first dated row to reach
                // here while _taxYear is 0 fixes the tax year and month.
                if (!(_txns.FindByModNoTxnNo((int)sprdTrans_Sheet1.Cells[sprdTrans_Sheet1.ActiveRowIndex, _mn].Value,
                (int)sprdTrans_Sheet1.Cells[sprdTrans_Sheet1.ActiveRowIndex, _tn].Value).IsAdjDtNull()))
                {
                    // do the transaction date first so that the min/max function works correctly
                    _txns.FindByModNoTxnNo((int)sprdTrans_Sheet1.Cells[sprdTrans_Sheet1.ActiveRowIndex, _mn].Value,
                    (int)sprdTrans_Sheet1.Cells[sprdTrans_Sheet1.ActiveRowIndex, _tn].Value).TxnDt = _txns.FindByModNoTxnNo(
                    (int)sprdTrans_Sheet1.Cells[sprdTrans_Sheet1.ActiveRowIndex, _mn].Value,
                    (int)sprdTrans_Sheet1.Cells[sprdTrans_Sheet1.ActiveRowIndex, _tn].Value).AdjDt;
                    // Find tax assessment min date
                    DateTime taxDate = _txns.FindByModNoTxnNo((int)sprdTrans_Sheet1.Cells[sprdTrans_Sheet1.ActiveRowIndex, _mn].Value,
                    (int)sprdTrans_Sheet1.Cells[sprdTrans_Sheet1.ActiveRowIndex, _tn].Value).TxnDt;
                    // only update if it's 0 or empty 
                    if (_IC.EasyInterestModule.mtbOtherDtPrd.Visible && _IC.EasyInterestModule.mtbOtherDtPrd.PeriodValue 
                        && _IC.EasyInterestModule.mtbOtherDtPrd.IntDateYYYYMMDD == 0)
                    {
                        _IC.EasyInterestModule.mtbOtherDtPrd.IntDateYYYYMMDD = (taxDate.Year - 1) * 10000 + 1201;
                        _IC.EasyInterestModule.mtbOtherDtPrd.Update();
                    }
                    if (_taxYear == 0)
                    {
                        // If the row's year is 2021, TaxDate is 20201201, so _taxYear is 2020 and
                        // _taxMonth is 12.
                        int TaxDate = (taxDate.Year - 1) * 10000 + 1201;
                        _taxYear = Convert.ToInt32(TaxDate.ToString().Substring(0, 4));
                        _taxMonth = Convert.ToInt32(TaxDate.ToString().Substring(4, 2));
                    }
                }
            }          
            ClearResults();  // messages covered
            _IC.EasyInterestModule.SaveEnabled = true;
            _IC.EasyInterestModule.CancelEnabled = true;
            // The LCU check is called through _IC.EasyInterestTrans rather than directly on this
            // instance.
            _IC.EasyInterestTrans.CheckLCU();
        }

        /// <summary>
        /// Stores the date cell type's error state for sprdTrans_LeaveCell to act on.
        /// </summary>
        private void ctdt_dateError( Boolean Error)
        {
            _dateError = Error;
        }

        /// <summary>
        /// Appends a row with the next TxnNo (highest plus 1, or 1 when the table is empty), picks
        /// a ref number, re-sorts by ref and opens the tax-event cell of the active row for
        /// editing.
        /// </summary>
        private void btnAddLine_Click(object sender, EventArgs e)
        {
           
            EasyIntTranscriptRow dr = _txns.NewEasyIntTranscriptRow();

            dr.ModNo = _modNo;

            if (_txns.Count<EasyIntTranscriptRow>() > 0)
                dr.TxnNo = 1 + (int)this._txns.Compute("Max(TxnNo)", "");
            else
                dr.TxnNo = 1;

            // A ref is picked in one of two ways. With rows present and the active row not last,
            // the search starts one above the active row's ref and takes the first ref no current
            // row uses. For example, with refs 20, 21 and 30 and the row with ref 20 active, 21 is
            // taken and 22 is used. An empty grid or a last active row goes to the other branch.
            int prevRef = 0;
            int newRef = 0; 
            // if grid has data see if they're adding a transaction in-between already existing transcations
	        if (_txns.Count<EasyIntTranscriptRow>() > 0 && sprdTrans_Sheet1.ActiveRowIndex < _txns.Count<EasyIntTranscriptRow>() 
                && sprdTrans_Sheet1.ActiveRowIndex != _txns.Count<EasyIntTranscriptRow>() - 1)
	        {
		        int i = sprdTrans_Sheet1.ActiveRowIndex;
		        prevRef = _txns.FindByModNoTxnNo((int)sprdTrans_Sheet1.Cells[i, _mn].Value,
                    (int)sprdTrans_Sheet1.Cells[i, _tn].Value).RefNo;
		        newRef = prevRef + 1; //add one to the prv ref number
		        for (; newRef <= 9999; newRef++ )
		        {
			        if (_txns.Select("RefNo=" + newRef.ToString(), "", DataViewRowState.CurrentRows).Length == 0)
				        break;
		        }  //get the first available record ref without a duplicate ref
		        if (newRef > 99999)
			        newRef = 99999;
	        } 
	        else
	        {
		        // MAX over no rows is DBNull, so an empty table starts from 0. Below 50000 the ref
		        // moves to the next multiple of 10: 37 becomes 40, 40 becomes 50, and 0 becomes
		        // 10. From 50000 up it only adds 1 (50000 becomes 50001), and it is capped at
		        // 99999.
		        Object aa = _txns.Compute("MAX(RefNo)", "");
		        // find the largest number in the current set
		        if (aa.GetType() != typeof(System.DBNull))
			        newRef = (int)aa;
		        // pad the numbers that have a remainder so they're on 
		        // the even increment and create gaps...do the search again
		        // if above 50000
		        if (newRef >= 50000)
		        {
			        newRef ++;
			        if (newRef > 99999)
				        newRef = 99999;
		        }
		        else if(newRef % _ex2 > 0)
			        newRef = (int)(Math.Ceiling((decimal)newRef/10)*10);
		        else
			        newRef += _ex2;
	        }
	        dr.RefNo = newRef;
            // Only the first transaction defaults to code 5000, "Tax Assessment". Later rows get
            // code 0, "Unknown", which btnProcess_Click counts as unassigned and refuses until a
            // code is chosen.
            dr.TranCD = (dr.TxnNo == 1)? 5000:0;
            dr.TranCodeDesc = (dr.TxnNo == 1)? "Tax Assessment":"Unknown";
            dr.TxnAMT = 0;
            dr.ExclCode = 0;
            dr.ExclDesc = " ";
            _txns.AddEasyIntTranscriptRow(dr);
            // move cursor to new transaction
            sprdTrans_Sheet1.ActiveRowIndex = _txns.Count - 1;
            // Sorting by ref puts a row added between existing ones in its ref order.
            sprdTrans.Sheets[0].SortRows(_rn,true,false);
            _IC.EasyInterestModule.SaveEnabled = true;
            _IC.EasyInterestModule.CancelEnabled = true;
            this.sprdTrans.Focus();
            // set the row size to size 20
            foreach (Row row in sprdTrans_Sheet1.Rows)
            {
                sprdTrans_Sheet1.Rows[row.Index].Height = Row20sizer.Height;
            }
            // set the active cell to the tax event and trigger the enterandOpen event
            sprdTrans_Sheet1.SetActiveCell(sprdTrans_Sheet1.ActiveRowIndex, _tcd);
            // Calls the enter-cell handler directly so the tax-event cell gets its combo cell type
            // and preCode and preMsg are captured, as if the user had entered it.
            sprdTrans_EnterCell(sender, new EnterCellEventArgs(new SpreadView(sprdTrans), sprdTrans_Sheet1.ActiveRowIndex, _tcd));
        }
        
        /// <summary>
        /// DataRow.Delete removes a just-added row outright and marks a loaded row as deleted.
        /// Either way it drops out of the current-row views used by CheckLCU and the ref search.
        /// </summary>
        private void btnDeleteLine_Click(object sender, EventArgs e)
        {
            if (sprdTrans_Sheet1.ActiveRowIndex != -1) // has data or active row
            {
                int ai = sprdTrans_Sheet1.ActiveRowIndex;
                // delete row
                _txns.FindByModNoTxnNo((int)sprdTrans_Sheet1.Cells[ai, _mn].Value, 
                    (int)sprdTrans_Sheet1.Cells[ai, _tn].Value).Delete();
                _IC.EasyInterestModule.SaveEnabled = true;
                _IC.EasyInterestModule.CancelEnabled = true;
                _IC.EasyInterestTrans.CheckLCU();
            }
        }
        
        /// <summary>
        /// Builds the code and description arrays used by the tax-event combo. Only codes with
        /// Interest 0 are listed, and in every branch the codes lie between 5000 and 5999, sorted
        /// by code.
        /// </summary>
        public void LoadTransCodeLists()
        {
            _dtTC = _ind.StaticINData.TranCode;
            List<string> TranCodes = new List<string>();
            List<string> TranCodeDescriptions = new List<string>();
            // For JurCD 1 the select lists codes 5000 to 5999 used for STTREGSIM with Interest 0.
            if (_IC.EasyInterestModule.JurCD == 1) // Easy Calc has different rules for what's allowed on the tax event list
            {
                DataRow[] drTC = _dtTC.Select("TranCD >= 5000 AND TranCD <= 5999 AND UsedFor = 'STTREGSIM' and Interest=0", "TranCD", DataViewRowState.CurrentRows);
                foreach (DataRow dr in drTC)
                {
                    StaticINData.TranCodeRow trcd = (StaticINData.TranCodeRow)dr;
                    TranCodes.Add(trcd.TranCD.ToString());
                    TranCodeDescriptions.Add(trcd.sDesc);
                }
            } 
            else 
            {
                DataRow[] dr = _dtTC.Select("Interest=0", "TranCD", DataViewRowState.CurrentRows);
                foreach (DataRow d in dr)
                {
                    StaticINData.TranCodeRow trcd = (StaticINData.TranCodeRow)d;
                    string UsedFor = trcd.UsedFor.ToUpper();
                    // Worked through: for JurCD 46 this keeps codes 5000 to 5999 whose upper-cased
                    // UsedFor is STTREGSIM or TENREGSIM. For any other jurisdiction it keeps codes
                    // 5000 to 5999 used for STTREGSIM only.
                    if ((((trcd.TranCD >= 5000 && trcd.TranCD <= 5999)) && ((_IC.EasyInterestModule.JurCD == 46 ||
                        UsedFor == "STTREGSIM")))
                        && ((_IC.EasyInterestModule.JurCD != 46) || (UsedFor == "STTREGSIM" ||
                        UsedFor == "TENREGSIM")))
                    {
                        TranCodes.Add(trcd.TranCD.ToString());
                        TranCodeDescriptions.Add(trcd.sDesc);
                    }
                }
            }
            // The "0"/"Unknown" pair goes first so that rows still on code 0 have a matching combo
            // entry.
            TranCodes.Insert(0, "0");
            TranCodeDescriptions.Insert(0, "Unknown");
            _TCList = new string[TranCodes.Count];
            _TCDescList = new string[TranCodeDescriptions.Count];
            for (int i = 0; i < TranCodes.Count; i++)
            {
                _TCList[i] = TranCodes[i];
                _TCDescList[i] = TranCodeDescriptions[i];
            }
        }
        
        /// <summary>
        /// Acts only on date columns. The cell turns light green while the picker is open at the
        /// cursor, starts on the cell's date when the cell holds a DateTime, and has its original
        /// colour restored afterwards. An accepted date is written as short date text in the
        /// current culture.
        /// </summary>
        private void DoDatePick(CellClickEventArgs e)
        {
            if (sprdTrans_Sheet1.Columns[e.Column].CellType is DMIDateTimeCellType)
            {
                Color bc = sprdTrans_Sheet1.Cells[e.Row, e.Column].BackColor;
                sprdTrans_Sheet1.Cells[e.Row, e.Column].BackColor = Color.LightGreen;

                // get menu date
                DatePickerfrm dlg = new DatePickerfrm();

                if (sprdTrans_Sheet1.Cells[e.Row, e.Column].Value != null)
                {
                    object dt = sprdTrans_Sheet1.Cells[e.Row, e.Column].Value;
                    if (dt.GetType() == typeof(DateTime))
                        dlg.monthCalendar1.SetDate((DateTime)dt);
                }
                dlg.StartPosition = FormStartPosition.Manual;
                dlg.Location = Cursor.Position;
                dlg.ShowDialog(this);
                if (dlg.DialogResult == DialogResult.OK)
                {
                    sprdTrans_Sheet1.Cells[e.Row, e.Column].Value = dlg.selectedDate.ToShortDateString();
                }
                sprdTrans_Sheet1.Cells[e.Row, e.Column].BackColor = bc;  
            }
        }
        
        /// <summary>
        /// For the tax-event column this installs the code combo, as sprdTrans_EnterCell does but
        /// without restoring the value. A right click on any cell goes to DoDatePick, which ignores
        /// columns that are not date columns.
        /// </summary>
        private void sprdTrans_CellClick(object sender, CellClickEventArgs e)
        {
            if (e.Column == _tcd)
            {
                selTranCD = null;
                selTranDesc = null;

                // save combo values
                preCode = sprdTrans_Sheet1.Cells[e.Row, _tc].Value;
                preMsg = sprdTrans_Sheet1.Cells[e.Row, _tcd].Value;

                // load combo
                CellType.ComboBoxCellType cdt = new CellType.ComboBoxCellType();
                cdt.Editable = false;
                cdt.AutoSearch = AutoSearch.SingleCharacter;
                cdt.Items = _TCDescList;
                cdt.ItemData = _TCList;
                cdt.ListWidth = 195;
                cdt.MaxDrop = _TCDescList.Count();
                sprdTrans_Sheet1.Cells[e.Row, e.Column].CellType = cdt;
            }
            if (e.Column == _rn)
                preRef = sprdTrans_Sheet1.Cells[e.Row, _rn].Value;

            if (e.Button == MouseButtons.Right)
                DoDatePick(e);
        }

        /// <summary>
        /// Gives an amount the sign of its code's DBCR value: 1 makes it positive, 0 keeps it, and
        /// any other value makes it negative. For example, 150 under a DBCR 2 code becomes -150. An
        /// unknown code keeps the amount as entered.
        /// </summary>
        private double CorrectTxnAmount(int Trancode, double AmtEntered)
        {
            StaticINData.TranCodeRow trc = _ind.StaticINData.TranCode.FindByTranCD(Trancode);
            if (trc != null)
            {
                int drcr = trc.DBCR;

                switch (drcr)
                {
                    case 1:
                        return Math.Abs(AmtEntered);
                    case 0:
                        return AmtEntered;
                    default:
                        return -Math.Abs(AmtEntered);
                }
            }
            return AmtEntered;
        }
        
        /// <summary>
        /// An amount edit stores the signed amount in the data row, using the code in the hidden
        /// code column. Adjusted-date edits then stop here because ctdt_dateChange handles them.
        /// Every other edit runs the ref and tax-event rules, the LCU check, and clears results
        /// unless the column is the comment.
        /// </summary>
        private void sprdTrans_Change(object sender, ChangeEventArgs e)
        {
            if (e.Column == _ta)
            {

                // correct amount for Dr/Cr  
                _txns.FindByModNoTxnNo((int)sprdTrans_Sheet1.Cells[e.Row, _mn].Value,
                (int)sprdTrans_Sheet1.Cells[e.Row, _tn].Value).TxnAMT
                = CorrectTxnAmount((int)sprdTrans_Sheet1.Cells[e.Row, _tc].Value,
                    GetSpreadDouble(sprdTrans_Sheet1.Cells[e.Row, _ta].Value));
            }
            if (e.Column != _ad) //date fires a change event, so if it's a date exit so it doesn't trigger duplicate events
            {
                if (e.Column == _rn)
                {
                    
                    // A ref that is empty, unconvertible or 0 gives 0 here, so the ref captured on
                    // entering the cell is put back.
                    int refNumb = GetSpreadInt(sprdTrans_Sheet1.Cells[e.Row, _rn].Value);
                    if (refNumb == 0)
                        sprdTrans_Sheet1.Cells[e.Row, _rn].Value = preRef;
                    
                }
                if (e.Column == _tcd && sprdTrans_Sheet1.Cells[e.Row, e.Column].CellType is CellType.ComboBoxCellType)
                {
                    // what's the old and new type code
                    FarPoint.Win.Spread.CellType.ComboBoxCellType cdt = (FarPoint.Win.Spread.CellType.ComboBoxCellType)sprdTrans_Sheet1.Cells[e.Row, e.Column].CellType;
                    Object newTranCD = this.selTranCD;
                    // Convert.ToInt32 turns a null selTranCD into 0, so with no combo selection
                    // made the comparison is against code 0. The same code-change steps are
                    // repeated in sprdTrans_ComboCloseUp, and the two must be kept in step.
                    if (Convert.ToInt32(this.preCode.ToString()) != Convert.ToInt32(newTranCD))
                    {
                        // TranCode
                        Object newCode = newTranCD;

                        _txns.FindByModNoTxnNo((int)sprdTrans_Sheet1.Cells[e.Row, _mn].Value,
                            (int)sprdTrans_Sheet1.Cells[e.Row, _tn].Value).TranCD = Convert.ToInt32(newCode);

                        // get the DBCR id
                        StaticINData.TranCodeRow trc = _ind.StaticINData.TranCode.FindByTranCD(Convert.ToInt32(newCode));
                        if (trc != null)
                        {
                            int drcr = trc.DBCR;
                            double amtEntered = _txns.FindByModNoTxnNo((int)sprdTrans_Sheet1.Cells[e.Row, _mn].Value,
                                (int)sprdTrans_Sheet1.Cells[e.Row, _tn].Value).TxnAMT;

                            //converts the amounts to negative when "debits" or positive when "credits"  
                            if ((drcr == 1 && amtEntered < 0) || (drcr == 2 && amtEntered > 0))
                            {
                                double amtx = Math.Abs(amtEntered);
                                _txns.FindByModNoTxnNo((int)sprdTrans_Sheet1.Cells[e.Row, _mn].Value,
                                    (int)sprdTrans_Sheet1.Cells[e.Row, _tn].Value).TxnAMT =
                                    (drcr == 1) ? amtx :(-amtx); 
                            }
                            // Interest 901 or 902 marks the row excluded with description "D" or
                            // "O"; any other value clears the exclusion. btnProcess_Click maps "D"
                            // and "O" back to 901 and 902.
                            if (trc.Interest == 901)
                            {
                                _txns.FindByModNoTxnNo((int)sprdTrans_Sheet1.Cells[e.Row, _mn].Value, (int)sprdTrans_Sheet1.Cells[e.Row, _tn].Value).ExclCode = 1;
                                _txns.FindByModNoTxnNo((int)sprdTrans_Sheet1.Cells[e.Row, _mn].Value, (int)sprdTrans_Sheet1.Cells[e.Row, _tn].Value).ExclDesc = "D";
                            }
                            else if (trc.Interest == 902)
                            {
                                _txns.FindByModNoTxnNo((int)sprdTrans_Sheet1.Cells[e.Row, _mn].Value, (int)sprdTrans_Sheet1.Cells[e.Row, _tn].Value).ExclCode = 1;
                                _txns.FindByModNoTxnNo((int)sprdTrans_Sheet1.Cells[e.Row, _mn].Value, (int)sprdTrans_Sheet1.Cells[e.Row, _tn].Value).ExclDesc = "O";
                            }
                            else
                            {
                                _txns.FindByModNoTxnNo((int)sprdTrans_Sheet1.Cells[e.Row, _mn].Value, (int)sprdTrans_Sheet1.Cells[e.Row, _tn].Value).ExclCode = 0;
                                _txns.FindByModNoTxnNo((int)sprdTrans_Sheet1.Cells[e.Row, _mn].Value, (int)sprdTrans_Sheet1.Cells[e.Row, _tn].Value).ExclDesc = " ";
                            }
                            this._IC.EasyInterestModule.CancelEnabled = true;
                            this._IC.EasyInterestModule.SaveEnabled = true;
                        }
                    }

                    // The combo is replaced with read-only text, so the code can only be changed
                    // again after re-entering the cell.
                    TextCellType cdtString = new TextCellType();
                    cdtString.ReadOnly = true;
                    sprdTrans_Sheet1.Cells[e.Row, e.Column].CellType = cdtString;
                    this.sprdTrans.Update();
                    this.btnAddLine.Focus();
                    sprdTrans.Focus();
                }
                CheckLCU();
                if (e.Column != _cm)
                    ClearResults();  // messages covered
                _IC.EasyInterestModule.SaveEnabled = true;
                _IC.EasyInterestModule.CancelEnabled = true;
            }
        }

        /// <summary>
        /// Any conversion failure gives 0, and Convert.ToInt32(null) is 0 too, so a typed 0 and bad
        /// input look the same to callers. A double is rounded: 12.7 gives 13.
        /// </summary>
        private int GetSpreadInt(object value)
        {
            // use for kind of a try/catch statement for it's functionality...spread
            // cells with specific cell types seem to randomly choose between an int and a double
            try
            {
                return Convert.ToInt32(value);
            }
            catch
            {
                return 0;
            }
        }
        
        private double GetSpreadDouble(object value)
        {
            // use for kind of a try/catch statement for it's functionality...spread
            // cells with specific cell types seem to randomly choose between an int and a double
            try
            {
                // A boxed double, int or decimal is converted; null or text that can't convert
                // gives 0.
                return Convert.ToDouble(value);
            }
            catch
            {
                return 0;
            }
        }
        
        /// <summary>
        /// Sums current row amounts in adjusted-date order, stopping at a date boundary once the
        /// running total passes 100000. It then reports through LCUError whether LCU should be on
        /// or off.
        /// </summary>
        public void CheckLCU()
        {
            DataTable clone = new DataView(_txns, "", "AdjDt", DataViewRowState.CurrentRows).ToTable();
            foreach (DataRow dr in clone.Rows)
            {
                // Null dates become DateTime.MinValue so those rows sort first and the DateTime
                // casts below do not fail on DBNull.
                if (dr["AdjDt"] == System.DBNull.Value)
                    dr["AdjDt"] = DateTime.MinValue;
            }
            DateTime compareDate = DateTime.MaxValue;
            double balance = 0;
            // The limit is tested only when the date changes, so the balance is the total through
            // the first date whose running sum passes 100000, or else the grand total. For
            // example, 60000 on the first date, 50000 on the second and -80000 on the third stops
            // at 110000, not at the overall 30000.
            foreach (DataRow dr in clone.Select("", "AdjDt asc", DataViewRowState.CurrentRows))
            {
                if (compareDate == DateTime.MaxValue)
                    compareDate = (DateTime)dr["AdjDt"];
                // so it's not a calculation earlier than else it's adjust date
                if (compareDate != (DateTime)dr["AdjDt"])
                {
                    if (balance > 100000)
                        break;
                    compareDate = (DateTime)dr["AdjDt"];
                }
                balance += (double)dr["TxnAMT"];
            }
            // check the assumptions before alerts
            if (_IC.EasyInterestModule.LCUAvailable == true && _IC.EasyInterestModule.HotOn == 0 && balance > 100000)
                _IC.EasyInterestModule.LCUError(EasyLCUState.ShouldBeOn);
            else if (_IC.EasyInterestModule.LCUAvailable == true && _IC.EasyInterestModule.HotOn == 1 && balance <= 100000)
                _IC.EasyInterestModule.LCUError(EasyLCUState.ShouldBeOff);
            else if (_IC.EasyInterestModule.LCUAvailable == false && _IC.EasyInterestModule.HotOn == 1)
                _IC.EasyInterestModule.LCUError(EasyLCUState.ShouldBeOff);
            else
                _IC.EasyInterestModule.LCUError(EasyLCUState.turnOff);
        }

        /// <summary>
        /// Closing the combo with nothing selected returns at once and leaves the combo in place.
        /// Otherwise the code comes from the combo's item data rather than selTranCD, and the
        /// change rules from sprdTrans_Change are applied.
        /// </summary>
        private void sprdTrans_ComboCloseUp(object sender, EditorNotifyEventArgs e)
        {
            FarPoint.Win.FpCombo combo = (FarPoint.Win.FpCombo)e.EditingControl;
            Object comboValue = combo.SelectedText;
            if (combo.SelectedIndex == -1)
                return;
            Object newTranCD = combo.ItemData[combo.SelectedIndex];
            if (Convert.ToInt32(this.preCode.ToString()) != Convert.ToInt32(newTranCD))
            {
                // TranCode
                Object newCode = newTranCD;

                _txns.FindByModNoTxnNo((int)sprdTrans_Sheet1.Cells[e.Row, _mn].Value,
                    (int)sprdTrans_Sheet1.Cells[e.Row, _tn].Value).TranCD = Convert.ToInt32(newCode);
                // get the DBCR id
                StaticINData.TranCodeRow trc = _ind.StaticINData.TranCode.FindByTranCD(Convert.ToInt32(newCode));
                if (trc != null)
                {
                    int drcr = trc.DBCR;
                    double amtEntered = _txns.FindByModNoTxnNo((int)sprdTrans_Sheet1.Cells[e.Row, _mn].Value,
                        (int)sprdTrans_Sheet1.Cells[e.Row, _tn].Value).TxnAMT;
                    if ((drcr == 1 && amtEntered < 0) || (drcr == 2 && amtEntered > 0))
                    {
                        double amtx = Math.Abs(amtEntered);
                        _txns.FindByModNoTxnNo((int)sprdTrans_Sheet1.Cells[e.Row, _mn].Value,
                            (int)sprdTrans_Sheet1.Cells[e.Row, _tn].Value).TxnAMT = 
                            (drcr == 1) ? amtx : (-amtx);
                    }
                    if (trc.Interest ==  901)
                    {
                        _txns.FindByModNoTxnNo((int)sprdTrans_Sheet1.Cells[e.Row, _mn].Value, (int)sprdTrans_Sheet1.Cells[e.Row, _tn].Value).ExclCode = 1;
                        _txns.FindByModNoTxnNo((int)sprdTrans_Sheet1.Cells[e.Row, _mn].Value, (int)sprdTrans_Sheet1.Cells[e.Row, _tn].Value).ExclDesc = "D";
                    }
                    else if (trc.Interest == 902)
                    {
                        _txns.FindByModNoTxnNo((int)sprdTrans_Sheet1.Cells[e.Row, _mn].Value, (int)sprdTrans_Sheet1.Cells[e.Row, _tn].Value).ExclCode = 1;
                        _txns.FindByModNoTxnNo((int)sprdTrans_Sheet1.Cells[e.Row, _mn].Value, (int)sprdTrans_Sheet1.Cells[e.Row, _tn].Value).ExclDesc = "O";
                    }
                    else
                    {
                        _txns.FindByModNoTxnNo((int)sprdTrans_Sheet1.Cells[e.Row, _mn].Value, (int)sprdTrans_Sheet1.Cells[e.Row, _tn].Value).ExclCode = 0;
                        _txns.FindByModNoTxnNo((int)sprdTrans_Sheet1.Cells[e.Row, _mn].Value, (int)sprdTrans_Sheet1.Cells[e.Row, _tn].Value).ExclDesc = " ";
                    }
                    this._IC.EasyInterestModule.CancelEnabled = true;
                    this._IC.EasyInterestModule.SaveEnabled = true;
                }
            }

            TextCellType cdtS = new TextCellType();
            cdtS.ReadOnly = true;
            sprdTrans_Sheet1.Cells[e.Row, e.Column].CellType = cdtS;
            this.sprdTrans.Update();
            this.btnAddLine.Focus();
            sprdTrans.Focus();
        }

        /// <summary>
        /// The date box raises this for valid dates too, with message "OK". That case stores the
        /// date and clears results; any other message is shown and focus returns to the date box.
        /// </summary>
        private void ddbRunTo_DmiInvalidDate(object sender, IxdaRix.DMIDateBox.DmiInvalidDateArgs e)
        {
            if (e.Message != "OK")
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, "Run To Date error: " + e.Message, "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.ddbRunTo.Focus();
            }
            else
            {
                _runTo = ddbRunTo.IntDateYYYYMMDD;
                ClearResults();  // messages covered
                this.btnProcess.Focus();
            }
        }

        /// <summary>
        /// Shows dashes in the four result boxes, empties the comparison output tables when they
        /// exist and marks the control unprocessed. The Process button text turns red until
        /// btnProcess_Click sets it black after raising process.
        /// </summary>
        public void ClearResults()
        {
            txtDeferralInterest.Text = "--------------------";
            txtOverpayInterest.Text = "--------------------";
            txtPrincipal.Text = "--------------------";
            txtTotal.Text = "--------------------";

            // added to fix field init
            if (_IC != null && _IC.RunCompsOut != null)
                _IC.RunCompsOut.Clear();

            // added to fix field init
            if (this._IC != null && this._IC.RunCompsPrimaryOut != null)
                this._IC.RunCompsPrimaryOut.Clear();

            _processed = false;
            this.txtDeferralInterest.ForeColor = Color.Black;
            this.txtOverpayInterest.ForeColor = Color.Black;
            this.txtPrincipal.ForeColor = Color.Black;
            this.txtTotal.ForeColor = Color.Black;
            this.btnProcess.ForeColor = Color.Red;


        }

        /// <summary>
        /// In period mode, the year must pass Between against 1954 and 2050 when the period box is
        /// visible, and the month must pass Between against 1 and 12 in every case. A failure
        /// focuses the period box and returns before any tables are built.
        /// </summary>
        public void btnProcess_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Application.DoEvents();
            btnProcess.Focus();
            if (_IC.EasyInterestModule.ODType == eOtherDate.Period)
            {
                bool validPeriod = true;
                if (_IC.EasyInterestModule.mtbOtherDtPrd.Visible)
                {
                    DateTime prd = DataUtil.IntDateToDateTime(_IC.EasyInterestModule.mtbOtherDtPrd.IntDateYYYYMMDD);
                    validPeriod = DataUtil.Between<int>(prd.Year, 1954, 2050);
                }
                if (!validPeriod || !DataUtil.Between<int>(DataUtil.IntDateToDateTime(_IC.EasyInterestModule.mtbOtherDtPrd.IntDateYYYYMMDD).Month, 1, 12 ))
                {
                    DMICustomMessageBox.DMIMessageBox.Show(this, "Please enter a valid tax period in YYYY/MM format.", "Easy Interest", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    _IC.EasyInterestModule.mtbOtherDtPrd.Focus();
                    return;
                }
            }
            // add calc dsets and load
            _calcMod = new dsModule.ModuleDataTable();
            _calTxns = new dsModule.TranscriptDataTable();

            dsModule.ModuleRow modRow = _calcMod.NewModuleRow();
            modRow.ModNo = _modNo;
            modRow.JurCD = _IC.EasyInterestModule.JurCD;
            modRow.IDNo = _IC.EasyInterestModule.TaxId;
            modRow.GattOn = _IC.EasyInterestModule.GattOn;
            modRow.GattAmount = _IC.EasyInterestModule.GattAmount;
            modRow.GattDT = _IC.EasyInterestModule.GattDate;
            modRow.GattMeth = _IC.EasyInterestModule.GattMeth;
            modRow.HotOn = _IC.EasyInterestModule.HotOn;
            modRow.HotDT = _IC.EasyInterestModule.HotDt;
            modRow.HotMeth = _IC.EasyInterestModule.HotMeth;
            modRow.HotAmount = _IC.EasyInterestModule.HotAmount;
            modRow.ResetHot = _IC.EasyInterestModule.ResetHot;
            modRow.Hot2DT = _IC.EasyInterestModule.Hot2Dt;
            modRow.IntNo = _IC.EasyInterestModule.IntNo;
            modRow.TaxType = _IC.EasyInterestModule.TaxType;
            modRow.OtherDT = _IC.EasyInterestModule.OtherDate;
            modRow.TaxYear = _IC.EasyInterestModule.TaxYear;
            modRow.TaxMonth = _IC.EasyInterestModule.TaxMonth;
            // Easy Calc
            if (modRow.TaxYear == 0) 
            {
                modRow.TaxYear = _taxYear;  // calculated property computed from valuating tax due values or the trans input
                modRow.TaxMonth = _taxMonth;  // calculated property computed from valuating tax due values or the trans input
            }
            modRow.TaxType = 2; //Concurrent now by default 
            // TCList is 1 only for JurCD 1, the same jurisdiction split used when the code lists
            // are built.
            modRow.TCList = (_IC.EasyInterestModule.JurCD == 1)? 1:0;
            _calcMod.AddModuleRow(modRow);

            int x = 0;
            int z = 0;
            // Rows with code 0 count as unassigned, and rows missing either date count as undated.
            // Only rows with a code and both dates are copied into the calculation table.
            foreach (EasyIntTranscriptRow d in Txns)
            {
                if (d.TranCD == 0)
                    z++;
                else if (d.IsTxnDtNull() || d.IsAdjDtNull())
                    x++;
                else 
                {
                    dsModule.TranscriptRow tran = _calTxns.NewTranscriptRow();
                    tran.Comment = d.IsCommentNull() ? "" : d.Comment;
                    tran.TxnAMT = d.TxnAMT;
                    if (!d.IsAdjDtNull())
                        tran.AdjDT = DataUtil.DateTimeToIntDate(d.AdjDt);
                    else
                        tran.AdjDT = 0;
                    if (!d.IsTxnDtNull())
                        tran.TxnDT = DataUtil.DateTimeToIntDate(d.TxnDt);
                    else
                        tran.TxnDT = 0;
                    tran.TranCD = d.TranCD;
                    tran.RefNo = d.RefNo;
                    tran.ModNo = d.ModNo;
                    tran.TxnNo = d.TxnNo;
                    // mdls requires a tran type...now stat list better have it
                    tran.TranType = _ind.StaticINData.TranCode.FindByTranCD(d.TranCD).TranType;
                    // With GATT on under method 1, a code whose GATTWD is 1 or 3 is sent as
                    // TranType 12 unless its TranType is 80.
                    if ((modRow.GattOn == 1) && (modRow.GattMeth == 1) && (tran.TranType != 80))
                    {
                        if ((_ind.StaticINData.TranCode.FindByTranCD(d.TranCD).GATTWD == 1) ||
                            (_ind.StaticINData.TranCode.FindByTranCD(d.TranCD).GATTWD == 3))
                            tran.TranType = 12;
                    }
                    tran.ReduceGATT = _ind.StaticINData.TranCode.FindByTranCD(d.TranCD).GATTWD;
                    tran.SuspCD = _ind.StaticINData.TranCode.FindByTranCD(d.TranCD).SuspCD;
                    // Exclusion is rebuilt from the grid row: "D" gives 901, "O" gives 902, and
                    // anything else gives 0. Excluded is 1 whenever ExclCode is nonzero, so a
                    // loaded 901 row, which keeps ExclCode 901, is sent as excluded.
                    tran.ExcludeCD = d.ExclDesc == "D"? 901: d.ExclDesc == "O"? 902:0;
                    tran.Excluded = (d.ExclCode == 0)? 0:1;
                    _calTxns.AddTranscriptRow(tran);
                }
            }
            // Accepting changes leaves every row of both tables Unchanged before they are handed
            // to subscribers.
            _calcMod.AcceptChanges();
            _calTxns.AcceptChanges();
            // Any unassigned or undated row blocks processing. The message gives both counts, for
            // example "(1) unassigned" and "(2) missing dates". An empty table gets its own
            // message instead. In both cases the tables just built stay in CalcModule and
            // CalcTrans.
            if (z != 0 || x != 0)
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, "There are (" + z.ToString() + ") unassigned event(s) and/or (" + 
                    x.ToString() + ") event(s) missing dates.", "Missing Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            else if (_calTxns.Count == 0)
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, "Please add an event. ", "Missing Data", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            process();
            btnProcess.ForeColor = Color.Black;
            
        }

        /// <summary>
        /// Formats the magnitude with thousands separators and two decimals, with parentheses for
        /// negatives. Red is used only for a negative whose cents are not zero: -1234.5 gives red
        /// "(1,234.50)", while -1234 gives black "(1,234.00)".
        /// </summary>
        public void FormatAmountsInTextBox(object oTextBox, double value)
        {
            TextBox txtBox = (TextBox)oTextBox;
            double zMark = Math.Abs(value);
            string ValueString = zMark.ToString("#,###,###,##0.00");
            if (value < 0)
                txtBox.Text = "(" + ValueString + ")";
            else
                txtBox.Text = ValueString;

            txtBox.ForeColor = (value < 0) ? Color.Red : Color.Black;
            if (ValueString.Substring(ValueString.Length - 3) == ".00")
                txtBox.ForeColor = Color.Black;
        }
        
        /// <summary>
        /// Captures the values that later handlers compare or restore: the prior date for Escape,
        /// the code and description for the combo, and the ref for the ref check. Entering the
        /// tax-event cell also installs the code combo.
        /// </summary>
        private void sprdTrans_EnterCell(object sender, EnterCellEventArgs e)
        {
            if (sprdTrans_Sheet1.Columns[e.Column].CellType is DMIDateTimeCellType)
                preDate = DataUtil.LoadPreDate(sprdTrans_Sheet1.Cells[e.Row,e.Column].Value, preDate);
            if (e.Column == _tcd)
            {
                selTranCD = null;
                selTranDesc = null;
                // save combo values
                preCode = sprdTrans_Sheet1.Cells[e.Row, _tc].Value;
                preMsg = sprdTrans_Sheet1.Cells[e.Row, _tcd].Value;

                // load combo and then restore the value
                CellType.ComboBoxCellType cdt = new CellType.ComboBoxCellType();
                cdt.Editable = false;
                cdt.AutoSearch = AutoSearch.SingleCharacter;
                cdt.Items = _TCDescList;
                cdt.ItemData = _TCList;
                cdt.ListWidth = 195;
                cdt.MaxDrop = _TCDescList.Count();
                sprdTrans_Sheet1.Cells[e.Row, e.Column].CellType = cdt;
                sprdTrans_Sheet1.Cells[e.Row, e.Column].Value = preMsg;
            }
            if (e.Column == _rn)
                preRef = sprdTrans_Sheet1.Cells[e.Row, _rn].Value;
        }
        
        private void sprdTrans_LeaveCell(object sender, LeaveCellEventArgs e)
        {
            // reassign the tabbing logic on the 
            if (e.Row + 1  == e.NewRow && e.NewColumn == _rn)
                e.NewColumn = _tc;
            // triage cell? else do the date checking first
            if (this._dateError == true)
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, "Invalid Date", "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                e.NewRow = e.Row;
                e.NewColumn = e.Column;
                this._dateError ^= true;  
            }
            // now check for other textboxes
            string retval = DataUtil.CheckSpeadDateRange(sprdTrans_Sheet1.Cells[e.Row, e.Column].Value);
            if (retval != "Ok" && retval != "Blank")
            {
                DMICustomMessageBox.DMIMessageBox.Show(this, "Invalid Date: " + retval, "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                e.NewColumn = e.Column;
                e.NewRow = e.Row;
                this._dateError = false;  // reset error flag
            }
            // The combo exists only while the tax-event cell is being edited; leaving the cell
            // turns it back into read-only text.
            if (e.Column == _tcd)
            {
                TextCellType cdt = new TextCellType();
                cdt.ReadOnly = true;
                sprdTrans_Sheet1.Cells[e.Row, e.Column].CellType = cdt;
            }
        }

        /// <summary>
        /// Enter in the comment column of the last row adds a new row and marks the key handled.
        /// </summary>
        private void sprdTrans_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.KeyCode == Keys.Return && sprdTrans_Sheet1.ActiveRowIndex == sprdTrans_Sheet1.RowCount - 1 && 
                sprdTrans_Sheet1.ActiveColumnIndex == _cm)
            {
                btnAddLine_Click(sender, e);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Escape in a date column puts back the value captured when the cell was entered.
        /// </summary>
        private void sprdTrans_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && sprdTrans_Sheet1.ActiveColumn.CellType is DMIDateTimeCellType)
            {
                sprdTrans_Sheet1.ActiveCell.Value = DataUtil.CheckSpreadpreDate(preDate);
            }
        }

        /// <summary>
        /// Writes resized widths back to the same settings SetGrid reads. Only the first column of
        /// each changed extent is checked, and only the five visible columns are saved.
        /// </summary>
        private void sprdTrans_ColumnWidthChanged(object sender, FarPoint.Win.Spread.ColumnWidthChangedEventArgs e)
        {
            for (int i = 0; i < e.ColumnList.Count; i++)
            {
                ColumnWidthChangeExtents columns = (ColumnWidthChangeExtents)e.ColumnList[i];
                if (columns.FirstColumn == _rn)
                    _IC.MainFrm.SH.EasyGridWidths.Refno = sprdTrans_Sheet1.Columns[columns.FirstColumn].Width;
                if (columns.FirstColumn == _tcd)
                    _IC.MainFrm.SH.EasyGridWidths.Tcdesc = sprdTrans_Sheet1.Columns[columns.FirstColumn].Width;
                if (columns.FirstColumn == _ad)
                    _IC.MainFrm.SH.EasyGridWidths.Adjdate = sprdTrans_Sheet1.Columns[columns.FirstColumn].Width;
                if (columns.FirstColumn == _ta)
                    _IC.MainFrm.SH.EasyGridWidths.Tranamt = sprdTrans_Sheet1.Columns[columns.FirstColumn].Width;
                if (columns.FirstColumn == _cm)
                    _IC.MainFrm.SH.EasyGridWidths.Commt = sprdTrans_Sheet1.Columns[columns.FirstColumn].Width;
            }
        }

        /// <summary>
        /// Preselects the row's current code, or a positive code already chosen in this edit, by
        /// comparing each item's data as text with the code.
        /// </summary>
        private void sprdTrans_ComboDropDown(object sender, EditorNotifyEventArgs e)
        {
            FarPoint.Win.FpCombo combo = (FarPoint.Win.FpCombo)e.EditingControl;
            int preTCD = (int)sprdTrans_Sheet1.Cells[e.Row, _tc].Value;
            if (selTranCD != null)
            {
                if (Convert.ToInt32(this.selTranCD) > 0)
                    preTCD = Convert.ToInt32(this.selTranCD);
            }
            if (e.Column == _tcd)
            {
                for (int x = 0; x < combo.ItemData.Count; x++) //could use Linq for this, but eh.
                {
                    if (combo.ItemData[x].ToString() == preTCD.ToString())
                    {
                        combo.SelectedIndex = x;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the highlighted code and description for sprdTrans_Change and
        /// sprdTrans_ComboDropDown.
        /// </summary>
        private void sprdTrans_ComboSelChange(object sender, EditorNotifyEventArgs e)
        {
            FarPoint.Win.FpCombo combo = (FarPoint.Win.FpCombo)e.EditingControl;
            if (combo.SelectedIndex >= 0)
            {
                this.selTranCD = combo.ItemData[combo.SelectedIndex];
                this.selTranDesc = combo.List[combo.SelectedIndex];
            }
        }

        /// <summary>
        /// Multi-cell pastes, and pastes into the tax-event column, are refused, so that column
        /// changes only through the combo handlers.
        /// </summary>
        private void sprdTrans_ClipboardPasting(object sender, ClipboardPastingEventArgs e)
        {
            if (this._selRange.ColumnCount > 1 || this._selRange.RowCount > 1)
                e.Handled = true;
            if (_selRange.Column == _tcd)
                e.Handled = true;
        }

        private void sprdTrans_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this._selRange = e.Range;
        }

        /// <summary>
        /// A paste raises no normal edit path, so the change handler is run for the pasted cell.
        /// Because that handler skips the adjusted date, the date column also gets ctdt_dateChange,
        /// after the active cell is moved to the paste so it reads the right row.
        /// </summary>
        private void sprdTrans_ClipboardPasted(object sender, ClipboardPastedEventArgs e)
        {
            if (e.CellRange.Column != _tcd)
                sprdTrans_Change(sender, new ChangeEventArgs(new SpreadView(this.sprdTrans), e.CellRange.Row, e.CellRange.Column));
            if (e.CellRange.Column == _ad)
            {
                sprdTrans_Sheet1.SetActiveCell(e.CellRange.Row, e.CellRange.Column);
                this.ctdt_dateChange();
            }
            this._IC.EasyInterestModule.CancelEnabled = true;
            this._IC.EasyInterestModule.SaveEnabled = true;
            ClearResults();  // messages covered
        }

        /// <summary>
        /// Empties the grid and rebinds a new empty table. The code lists, tax year and run-to date
        /// are left as they are.
        /// </summary>
        public void InitGrid()
        {
            sprdTrans_Sheet1.RowCount = 0;
            _txns = new EasyIntTranscriptDataTable();
            SetGrid();
        }

        /// <summary>
        /// Disposes the component container when disposing, then the base control.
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
        /// Builds the layout: buttons at the top, the grid filling the middle between side panels,
        /// and the run-to date, result boxes and Process button at the bottom. It also attaches
        /// every grid, button and date box handler used above; SetGrid later overrides the column
        /// setup made here.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlTop = new System.Windows.Forms.Panel();
            this.btnDeleteLine = new System.Windows.Forms.Button();
            this.btnAddLine = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.sprdTrans = new FarPoint.Win.Spread.FpSpread();
            this.sprdTrans_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.Row20sizer = new System.Windows.Forms.Label();
            this.pnlBot = new System.Windows.Forms.Panel();
            this.ddbRunTo = new IxdaRix.DMIDateBox();
            this.lblRunTo = new System.Windows.Forms.Label();
            this.txtDeferralInterest = new System.Windows.Forms.TextBox();
            this.txtOverpayInterest = new System.Windows.Forms.TextBox();
            this.txtPrincipal = new System.Windows.Forms.TextBox();
            this.txtTotal = new System.Windows.Forms.TextBox();
            this.lblTotal = new System.Windows.Forms.Label();
            this.lblDefInt = new System.Windows.Forms.Label();
            this.lblPrinc = new System.Windows.Forms.Label();
            this.lblOverInt = new System.Windows.Forms.Label();
            this.btnProcess = new System.Windows.Forms.Button();
            this.pnlRight = new System.Windows.Forms.Panel();
            this.pnlTop.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sprdTrans)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdTrans_Sheet1)).BeginInit();
            this.pnlBot.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.btnDeleteLine);
            this.pnlTop.Controls.Add(this.btnAddLine);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(810, 39);
            this.pnlTop.TabIndex = 0;
            // 
            // btnDeleteLine
            // 
            this.btnDeleteLine.Image = global::InterestNet.Properties.Resources.delete;
            this.btnDeleteLine.Location = new System.Drawing.Point(33, 6);
            this.btnDeleteLine.Name = "btnDeleteLine";
            this.btnDeleteLine.Size = new System.Drawing.Size(26, 26);
            this.btnDeleteLine.TabIndex = 1;
            this.btnDeleteLine.UseVisualStyleBackColor = true;
            this.btnDeleteLine.Click += new System.EventHandler(this.btnDeleteLine_Click);
            // 
            // btnAddLine
            // 
            this.btnAddLine.Image = global::InterestNet.Properties.Resources.@add;
            this.btnAddLine.Location = new System.Drawing.Point(4, 6);
            this.btnAddLine.Name = "btnAddLine";
            this.btnAddLine.Size = new System.Drawing.Size(26, 26);
            this.btnAddLine.TabIndex = 0;
            this.btnAddLine.UseVisualStyleBackColor = true;
            this.btnAddLine.Click += new System.EventHandler(this.btnAddLine_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.sprdTrans);
            this.panel2.Controls.Add(this.pnlLeft);
            this.panel2.Controls.Add(this.Row20sizer);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 39);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(750, 243);
            this.panel2.TabIndex = 1;
            // 
            // sprdTrans
            // 
            this.sprdTrans.AccessibleDescription = "fpSpread1, Sheet1, Row 0, Column 0, ";
            this.sprdTrans.BackColor = System.Drawing.SystemColors.Control;
            this.sprdTrans.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sprdTrans.EditModeReplace = true;
            this.sprdTrans.HorizontalScrollBarPolicy = FarPoint.Win.Spread.ScrollBarPolicy.Never;
            this.sprdTrans.Location = new System.Drawing.Point(59, 0);
            this.sprdTrans.Name = "sprdTrans";
            this.sprdTrans.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.sprdTrans.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] {
            this.sprdTrans_Sheet1});
            this.sprdTrans.Size = new System.Drawing.Size(691, 243);
            this.sprdTrans.TabIndex = 0;
            this.sprdTrans.ClipboardPasting += new FarPoint.Win.Spread.ClipboardPastingEventHandler(this.sprdTrans_ClipboardPasting);
            this.sprdTrans.ClipboardPasted += new FarPoint.Win.Spread.ClipboardPastedEventHandler(this.sprdTrans_ClipboardPasted);
            this.sprdTrans.ColumnWidthChanged += new FarPoint.Win.Spread.ColumnWidthChangedEventHandler(this.sprdTrans_ColumnWidthChanged);
            this.sprdTrans.SelectionChanged += new FarPoint.Win.Spread.SelectionChangedEventHandler(this.sprdTrans_SelectionChanged);
            this.sprdTrans.Change += new FarPoint.Win.Spread.ChangeEventHandler(this.sprdTrans_Change);
            this.sprdTrans.LeaveCell += new FarPoint.Win.Spread.LeaveCellEventHandler(this.sprdTrans_LeaveCell);
            this.sprdTrans.EnterCell += new FarPoint.Win.Spread.EnterCellEventHandler(this.sprdTrans_EnterCell);
            this.sprdTrans.CellClick += new FarPoint.Win.Spread.CellClickEventHandler(this.sprdTrans_CellClick);
            this.sprdTrans.ComboCloseUp += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.sprdTrans_ComboCloseUp);
            this.sprdTrans.ComboDropDown += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.sprdTrans_ComboDropDown);
            this.sprdTrans.ComboSelChange += new FarPoint.Win.Spread.EditorNotifyEventHandler(this.sprdTrans_ComboSelChange);
            this.sprdTrans.KeyDown += new System.Windows.Forms.KeyEventHandler(this.sprdTrans_KeyDown);
            this.sprdTrans.KeyUp += new System.Windows.Forms.KeyEventHandler(this.sprdTrans_KeyUp);
            // 
            // sprdTrans_Sheet1
            // 
            this.sprdTrans_Sheet1.Reset();
            this.sprdTrans_Sheet1.SheetName = "Sheet1";
            this.sprdTrans_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.R1C1;
            this.sprdTrans_Sheet1.ColumnCount = 9;
            this.sprdTrans_Sheet1.RowCount = 0;
            this.sprdTrans_Sheet1.ActiveColumnIndex = -1;
            this.sprdTrans_Sheet1.ActiveRowIndex = -1;
            this.sprdTrans_Sheet1.ColumnHeader.Cells.Get(0, 0).Value = "ModNo";
            this.sprdTrans_Sheet1.ColumnHeader.Cells.Get(0, 1).Value = "txnNo";
            this.sprdTrans_Sheet1.ColumnHeader.Cells.Get(0, 2).Value = "RefNo";
            this.sprdTrans_Sheet1.ColumnHeader.Cells.Get(0, 3).Value = "TranCD";
            this.sprdTrans_Sheet1.ColumnHeader.Cells.Get(0, 4).Value = "Tax Event";
            this.sprdTrans_Sheet1.ColumnHeader.Cells.Get(0, 5).Value = "txnDt";
            this.sprdTrans_Sheet1.ColumnHeader.Cells.Get(0, 6).Value = "Date";
            this.sprdTrans_Sheet1.ColumnHeader.Cells.Get(0, 7).Value = "Amount";
            this.sprdTrans_Sheet1.ColumnHeader.Cells.Get(0, 8).Value = "Comment";
            this.sprdTrans_Sheet1.Columns.Get(0).Label = "ModNo";
            this.sprdTrans_Sheet1.Columns.Get(0).Width = 52F;
            this.sprdTrans_Sheet1.Columns.Get(1).Label = "txnNo";
            this.sprdTrans_Sheet1.Columns.Get(1).Width = 47F;
            this.sprdTrans_Sheet1.Columns.Get(2).Label = "RefNo";
            this.sprdTrans_Sheet1.Columns.Get(2).Width = 67F;
            this.sprdTrans_Sheet1.Columns.Get(3).Label = "TranCD";
            this.sprdTrans_Sheet1.Columns.Get(3).Width = 52F;
            this.sprdTrans_Sheet1.Columns.Get(4).Label = "Tax Event";
            this.sprdTrans_Sheet1.Columns.Get(4).Width = 160F;
            this.sprdTrans_Sheet1.Columns.Get(5).Label = "txnDt";
            this.sprdTrans_Sheet1.Columns.Get(5).Width = 49F;
            this.sprdTrans_Sheet1.Columns.Get(6).Label = "Date";
            this.sprdTrans_Sheet1.Columns.Get(6).Width = 82F;
            this.sprdTrans_Sheet1.Columns.Get(7).Label = "Amount";
            this.sprdTrans_Sheet1.Columns.Get(7).Width = 87F;
            this.sprdTrans_Sheet1.Columns.Get(8).Label = "Comment";
            this.sprdTrans_Sheet1.Columns.Get(8).Width = 74F;
            this.sprdTrans_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.sprdTrans_Sheet1.RowHeader.Visible = false;
            this.sprdTrans_Sheet1.ReferenceStyle = FarPoint.Win.Spread.Model.ReferenceStyle.A1;
            // 
            // pnlLeft
            // 
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeft.Location = new System.Drawing.Point(0, 0);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(59, 243);
            this.pnlLeft.TabIndex = 1;
            // 
            // Row20sizer
            // 
            this.Row20sizer.Location = new System.Drawing.Point(208, 96);
            this.Row20sizer.Name = "Row20sizer";
            this.Row20sizer.Size = new System.Drawing.Size(35, 18);
            this.Row20sizer.TabIndex = 2;
            this.Row20sizer.Text = "label1";
            this.Row20sizer.Visible = false;
            // 
            // pnlBot
            // 
            this.pnlBot.Controls.Add(this.ddbRunTo);
            this.pnlBot.Controls.Add(this.lblRunTo);
            this.pnlBot.Controls.Add(this.txtDeferralInterest);
            this.pnlBot.Controls.Add(this.txtOverpayInterest);
            this.pnlBot.Controls.Add(this.txtPrincipal);
            this.pnlBot.Controls.Add(this.txtTotal);
            this.pnlBot.Controls.Add(this.lblTotal);
            this.pnlBot.Controls.Add(this.lblDefInt);
            this.pnlBot.Controls.Add(this.lblPrinc);
            this.pnlBot.Controls.Add(this.lblOverInt);
            this.pnlBot.Controls.Add(this.btnProcess);
            this.pnlBot.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBot.Location = new System.Drawing.Point(0, 282);
            this.pnlBot.Name = "pnlBot";
            this.pnlBot.Size = new System.Drawing.Size(810, 80);
            this.pnlBot.TabIndex = 0;
            // 
            // ddbRunTo
            // 
            this.ddbRunTo.BeepOnError = false;
            this.ddbRunTo.DmiBlankDateAllowed = false;
            this.ddbRunTo.DmiDateTimePreEdit = new System.DateTime(((long)(0)));
            this.ddbRunTo.HidePromptOnLeave = false;
            this.ddbRunTo.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Insert;
            this.ddbRunTo.IRSDate = true;
            this.ddbRunTo.Location = new System.Drawing.Point(104, 15);
            this.ddbRunTo.Mask = "00/00/0000";
            this.ddbRunTo.MaxLength = 10;
            this.ddbRunTo.Name = "ddbRunTo";
            this.ddbRunTo.PeriodValue = false;
            this.ddbRunTo.PromptChar = ' ';
            this.ddbRunTo.Size = new System.Drawing.Size(80, 20);
            this.ddbRunTo.TabIndex = 2;
            this.ddbRunTo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ddbRunTo.ValidatingType = null;
            this.ddbRunTo.DmiInvalidDate += new IxdaRix.DMIDateBox.DmiInvalidDateHandler(this.ddbRunTo_DmiInvalidDate);
            // 
            // lblRunTo
            // 
            this.lblRunTo.AutoSize = true;
            this.lblRunTo.BackColor = System.Drawing.Color.Transparent;
            this.lblRunTo.Location = new System.Drawing.Point(59, 18);
            this.lblRunTo.Name = "lblRunTo";
            this.lblRunTo.Size = new System.Drawing.Size(43, 13);
            this.lblRunTo.TabIndex = 47;
            this.lblRunTo.Text = "Run To";
            // 
            // txtDeferralInterest
            // 
            this.txtDeferralInterest.BackColor = System.Drawing.SystemColors.Window;
            this.txtDeferralInterest.Location = new System.Drawing.Point(256, 48);
            this.txtDeferralInterest.Name = "txtDeferralInterest";
            this.txtDeferralInterest.ReadOnly = true;
            this.txtDeferralInterest.Size = new System.Drawing.Size(112, 20);
            this.txtDeferralInterest.TabIndex = 39;
            this.txtDeferralInterest.TabStop = false;
            this.txtDeferralInterest.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtOverpayInterest
            // 
            this.txtOverpayInterest.BackColor = System.Drawing.SystemColors.Window;
            this.txtOverpayInterest.ForeColor = System.Drawing.Color.Red;
            this.txtOverpayInterest.Location = new System.Drawing.Point(376, 48);
            this.txtOverpayInterest.Name = "txtOverpayInterest";
            this.txtOverpayInterest.ReadOnly = true;
            this.txtOverpayInterest.Size = new System.Drawing.Size(112, 20);
            this.txtOverpayInterest.TabIndex = 41;
            this.txtOverpayInterest.TabStop = false;
            this.txtOverpayInterest.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtPrincipal
            // 
            this.txtPrincipal.BackColor = System.Drawing.SystemColors.Window;
            this.txtPrincipal.ForeColor = System.Drawing.Color.Red;
            this.txtPrincipal.Location = new System.Drawing.Point(496, 48);
            this.txtPrincipal.Name = "txtPrincipal";
            this.txtPrincipal.ReadOnly = true;
            this.txtPrincipal.Size = new System.Drawing.Size(112, 20);
            this.txtPrincipal.TabIndex = 43;
            this.txtPrincipal.TabStop = false;
            this.txtPrincipal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtTotal
            // 
            this.txtTotal.BackColor = System.Drawing.SystemColors.Window;
            this.txtTotal.ForeColor = System.Drawing.Color.Red;
            this.txtTotal.Location = new System.Drawing.Point(616, 48);
            this.txtTotal.Name = "txtTotal";
            this.txtTotal.ReadOnly = true;
            this.txtTotal.Size = new System.Drawing.Size(112, 20);
            this.txtTotal.TabIndex = 45;
            this.txtTotal.TabStop = false;
            this.txtTotal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblTotal
            // 
            this.lblTotal.AutoSize = true;
            this.lblTotal.BackColor = System.Drawing.Color.Transparent;
            this.lblTotal.Location = new System.Drawing.Point(697, 32);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(31, 13);
            this.lblTotal.TabIndex = 46;
            this.lblTotal.Text = "Total";
            // 
            // lblDefInt
            // 
            this.lblDefInt.BackColor = System.Drawing.Color.Transparent;
            this.lblDefInt.Location = new System.Drawing.Point(270, 32);
            this.lblDefInt.Name = "lblDefInt";
            this.lblDefInt.Size = new System.Drawing.Size(99, 13);
            this.lblDefInt.TabIndex = 40;
            this.lblDefInt.Text = "Deficiency Interest";
            // 
            // lblPrinc
            // 
            this.lblPrinc.AutoSize = true;
            this.lblPrinc.BackColor = System.Drawing.Color.Transparent;
            this.lblPrinc.Location = new System.Drawing.Point(560, 32);
            this.lblPrinc.Name = "lblPrinc";
            this.lblPrinc.Size = new System.Drawing.Size(47, 13);
            this.lblPrinc.TabIndex = 44;
            this.lblPrinc.Text = "Principal";
            // 
            // lblOverInt
            // 
            this.lblOverInt.AutoSize = true;
            this.lblOverInt.BackColor = System.Drawing.Color.Transparent;
            this.lblOverInt.Location = new System.Drawing.Point(377, 32);
            this.lblOverInt.Name = "lblOverInt";
            this.lblOverInt.Size = new System.Drawing.Size(108, 13);
            this.lblOverInt.TabIndex = 42;
            this.lblOverInt.Text = "Overpayment Interest";
            // 
            // btnProcess
            // 
            this.btnProcess.Location = new System.Drawing.Point(59, 45);
            this.btnProcess.Name = "btnProcess";
            this.btnProcess.Size = new System.Drawing.Size(75, 23);
            this.btnProcess.TabIndex = 3;
            this.btnProcess.Text = "Process";
            this.btnProcess.UseVisualStyleBackColor = true;
            this.btnProcess.Click += new System.EventHandler(this.btnProcess_Click);
            // 
            // pnlRight
            // 
            this.pnlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlRight.Location = new System.Drawing.Point(750, 39);
            this.pnlRight.Name = "pnlRight";
            this.pnlRight.Size = new System.Drawing.Size(60, 243);
            this.pnlRight.TabIndex = 2;
            // 
            // EasyInterestTransCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.pnlRight);
            this.Controls.Add(this.pnlBot);
            this.Controls.Add(this.pnlTop);
            this.Name = "EasyInterestTransCtrl";
            this.Size = new System.Drawing.Size(810, 362);
            this.pnlTop.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sprdTrans)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sprdTrans_Sheet1)).EndInit();
            this.pnlBot.ResumeLayout(false);
            this.pnlBot.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
