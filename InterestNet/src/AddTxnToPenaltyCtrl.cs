/*
 * Lets a user choose which transcript transactions of one module count toward one penalty
 * calculation, and records the choice in the penalty link tables. The host sets ModNo, PenNo,
 * CalcNo, IC, TranCodeList and TranType, then calls LoadControl. LoadControl copies the module's
 * transcript, builds the available and selected tables from that copy and the existing links, and
 * binds them to two grids. Buttons move rows between the tables by TxnNo, and date and amount
 * edits also reach the transcript copy. Save rewrites the links, merges transcript edits into the
 * module and raises saveData and close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Linq;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using TypedDataSets;
using DMICustomMessageBox;
using IxdaRix;

namespace InterestNet
{
    public partial class AddTxnToPenaltyCtrl : UserControl
    {
        #region Class Variables

        /// <summary>
        /// Application-wide object. It supplies the Features codes that pick the date format, the
        /// MarkAddTxns flag and the static tran code table used when a new transaction is created.
        /// </summary>
        InterestNetSingleton.IntNetAppObj _ind;
        /// <summary>
        /// Holds the module, penalty and selection-screen datasets plus MainFrm and
        /// ParentFailureToDeposit. It must be set before LoadControl, because every load and save
        /// step reads through it.
        /// </summary>
        IntNetCtrls _IC;
        /// <summary>
        /// Available rows whose TranCD appears in _tranCodeList. The upper grid is bound to this
        /// table while Show All is unchecked.
        /// </summary>
        PenaltySystemData.TransSelectDataTable _txnSelect;
        /// <summary>
        /// Available rows of any tran code that pass the LoadControl filter. Every add or remove
        /// keeps this table a superset of _txnSelect, so a TxnNo can be looked up here whichever
        /// table the grid shows.
        /// </summary>
        PenaltySystemData.TransSelectDataTable _txnSelectAll;
        /// <summary>
        /// Every transaction linked to this penalty for the current TranType, across all quarters.
        /// The save methods read only this table when they rewrite the links.
        /// </summary>
        PenaltySystemData.TransSelectedDataTable _txnSelected;
        /// <summary>
        /// Rows of _txnSelected whose QuarterNum equals _quarterSelect, copied so the lower grid
        /// can show one installment. While a quarter is chosen, each change to _txnSelected is
        /// repeated here by hand so the grid and the saved rows agree.
        /// </summary>
        PenaltySystemData.TransSelectedDataTable _txnSelectedByQuarter;
        /// <summary>
        /// Private copy of the module's transcript rows. Edits and new transactions land here first
        /// and reach _IC.DMIModule.Transcript only through the Merge at save. RejectChanges on
        /// cancel undoes them without touching the module.
        /// </summary>
        dsModule.TranscriptDataTable _txntable;

        /// <summary>
        /// Zero is treated as no module: LoadControl stops after creating empty tables, and
        /// btnAddTran_Click returns at once.
        /// </summary>
        int _modNo = 0;
        /// <summary>
        /// Tran codes offered by default. A null list makes LoadControl stop early, and the first
        /// entry becomes the new-transaction code when NewTxnCode is 0.
        /// </summary>
        int[] _tranCodeList = null;
        int _penNo = 0;
        int _calcNo = 0;
        /// <summary>
        /// Installment filter. At 0 the lower grid shows every selected row; any other value limits
        /// the grid to rows with that QuarterNum and stamps newly selected rows with it.
        /// </summary>
        int _quarterSelect;
        PenTranType _penTranType;

        /// <summary>
        /// Sum of TxnAMT over the existing-penalty links. It is set to 0 on load and recomputed
        /// only when an existingPen selection is saved.
        /// </summary>
        double _existingPenalties;

        /// <summary>
        /// Set by every add, remove or edit and cleared by save or cancel; the Leave handler uses
        /// it to re-enable Save.
        /// </summary>
        bool _dataChanged = false;
        /// <summary>
        /// True while LoadInstallDateListBox binds the list box, so
        /// lbInstallments_SelectedValueChanged ignores the selection events that binding raises.
        /// </summary>
        bool loadingListBox = false;
        /// <summary>
        /// Tran code used by New Txn; LoadControl also looks up its description and DBCR value into
        /// the two fields below.
        /// </summary>
        int _newTxnCode;
        string _newTxnDesc;
        int _newTxnDBCR;
        /// <summary>
        /// Set by the date cell type's dateError event. GridSelectedTrans_LeaveCell shows a
        /// message, keeps the cell active and clears the flag.
        /// </summary>
        bool _dateError = false;
        /// <summary>
        /// Date cell value captured on EnterCell, so Escape in GridSelectedTrans_KeyUp can put it
        /// back.
        /// </summary>
        object preDate;


        #endregion
        //  GLOBAL COLUMN DECLARATIONS FOR SELECTED AND AVAILABLE TRANSACTIONS
        const int _colModNo = 0;
        /// <summary>
        /// Column indices follow the argument order of AddTransSelectRow and AddTransSelectedRow,
        /// since both grids bind straight to those tables: ModNo, TxnNo, Ref text, TranCD,
        /// description, TxnDt, SuspDt, AdjDt, RefNoInt, then the rest.
        /// </summary>
        const int _colTxnNo = 1;
        const int _colRefNoString = 2;
        const int _colTranCode = 3;
        const int _colTCDesc = 4;
        const int _colTxnDate = 5;
        const int _colSuspDate = 6;
        const int _colAdjDate = 7;
        const int _colRefNoInt = 8;
        /// <summary>
        /// In the available grid column 9 holds the amount, but the selected table has QuarterNum
        /// there and the amount at 10. So _colTxnAmt serves only GridAvailTrans, and _colSelQtr and
        /// _colSelTxnAmt serve only GridSelectedTrans.
        /// </summary>
        const int _colTxnAmt = 9;
        const int _colSelQtr = 9;
        const int _colSelTxnAmt = 10;
        #region Events

        /// <summary>
        /// CancelExitDlgt fires when the user refuses to leave with unsaved changes. CloseDlgt
        /// passes this control and the control focus should go to next, which is null from Cancel.
        /// FindOptClicked maps a screen point to a control. saveDataDlgt reports the module and
        /// penalty just saved.
        /// </summary>
        public delegate void CancelExitDlgt(UserControl ctrl);
        public delegate void CloseDlgt(AddTxnToPenaltyCtrl ctrl, Control Ctrl2);
        public delegate Control FindOptClicked(Point mp);
        public delegate void saveDataDlgt(AddTxnToPenaltyCtrl ctrl, int modNo, int penNo);

        /// <summary>
        /// Only findOpt is null-checked before use. close, CancelExit and saveData are invoked
        /// directly, so the host must subscribe to them before the user can save, cancel or leave
        /// with changes.
        /// </summary>
        public event FindOptClicked findOpt;
        public event CloseDlgt close;
        public event CancelExitDlgt CancelExit;
        public event saveDataDlgt saveData;

        private List<int> SelectedTxns = new List<int>();
        /// <summary>
        /// TxnNos highlighted in the available grid. The list is rebuilt on every selection change
        /// and consumed by btnAdd_Click.
        /// </summary>
        private List<int> selectable = new List<int>();
        /// <summary>
        /// TxnNos highlighted in the selected grid, for btnRemove_Click. LoadControl also uses this
        /// list to gather already-linked TxnNos before any selection happens, which is why it
        /// clears the list first.
        /// </summary>
        private List<int> selected = new List<int>();
        /// <summary>
        /// TxnNos created with New Txn since the last save. GridSelectedTrans_Leave drops any of
        /// them still left blank, and NewTranscripts hands the list out.
        /// </summary>
        private List<int> _newTrans = new List<int>();

        #endregion

        #region Form Methods
        /// <summary>
        /// Builds the controls, applies the user's icon and font sizes, and gives both grids the
        /// same renderers and binding options. In the selected grid, Enter moves to the next column
        /// and wraps to the next row, so date and amount entry can run across a row by keyboard.
        /// </summary>
        public AddTxnToPenaltyCtrl()
        {
            InitializeComponent();
            ButtonIconsizer.SizeIcons(this);
            ButtonIconsizer.SetFontSize(this); // set font sizes in forms to user setting
            _ind = InterestNetSingleton.IntNetAppObj.Instance;
            GridAvailTrans.InterfaceRenderer = null;
            GridAvailTrans.FocusRenderer = new DefaultFocusIndicatorRenderer();
            GridAvailTrans.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new ColumnHeaderRenderer();
            GridAvailTrans.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.On;
            GridAvailTrans.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new CornerRenderer();
            GridAvailTrans.HorizontalScrollBar.Renderer = null;
            GridAvailTrans.VerticalScrollBar.Renderer = null;
            GridAvailTrans_Sheet1.GrayAreaBackColor = Color.White;
            // With the DataAuto options off, binding a table neither sizes columns, picks cell
            // types nor writes headings. SetGridRowWidthAndLocking supplies all three after each
            // bind.
            GridAvailTrans_Sheet1.DataAutoSizeColumns = false;
            GridAvailTrans_Sheet1.DataAutoCellTypes = false;
            GridAvailTrans_Sheet1.DataAutoHeadings = false;
            GridSelectedTrans.InterfaceRenderer = null;
            GridSelectedTrans.FocusRenderer = new DefaultFocusIndicatorRenderer();
            GridSelectedTrans.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new ColumnHeaderRenderer();
            GridSelectedTrans.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.On;
            GridSelectedTrans.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new CornerRenderer();
            GridSelectedTrans.HorizontalScrollBar.Renderer = null;
            GridSelectedTrans.VerticalScrollBar.Renderer = null;
            GridSelectedTrans_Sheet1.GrayAreaBackColor = Color.White;
            GridSelectedTrans_Sheet1.DataAutoSizeColumns = false;
            GridSelectedTrans_Sheet1.DataAutoCellTypes = false;
            GridSelectedTrans_Sheet1.DataAutoHeadings = false;
            // The Enter mapping goes into both the WhenAncestorOfFocused and WhenFocused maps, so
            // Enter acts the same whether the grid or a child of it holds focus. The first
            // InputMap created is replaced at once by the fetched map.
            InputMap im = new FarPoint.Win.Spread.InputMap();
            im = GridSelectedTrans.GetInputMap(FarPoint.Win.Spread.InputMapMode.WhenAncestorOfFocused);
            im.Put(new Keystroke(Keys.Return, Keys.None), FarPoint.Win.Spread.SpreadActions.MoveToNextColumnWrap);
            im = GridSelectedTrans.GetInputMap(FarPoint.Win.Spread.InputMapMode.WhenFocused);
            im.Put(new Keystroke(Keys.Return, Keys.None), FarPoint.Win.Spread.SpreadActions.MoveToNextColumnWrap);
        }

        public int ModNo
        {
            get { return _modNo; }
            set { _modNo = value; }
        }

        public int PenNo
        {
            get { return _penNo; }
            set { _penNo = value; }
        }

        public int CalcNo
        {
            get { return _calcNo; }
            set { _calcNo = value; }
        }

        public IntNetCtrls IC
        {
            get { return _IC; }
            set { _IC = value; }
        }

        public int[] TranCodeList
        {
            get { return _tranCodeList; }
            set { _tranCodeList = value; }
        }

        public PenTranType TranType
        {
            get { return _penTranType; }
            set { _penTranType = value; }
        }

        public int QuarterSelect
        {
            get { return _quarterSelect; }
            set { _quarterSelect = value; }
        }

        /// <summary>
        /// Zero lets LoadControl fall back to the first code in TranCodeList.
        /// </summary>
        public int NewTxnCode
        {
            get { return _newTxnCode; }
            set { _newTxnCode = value; }
        }
        /// <summary>
        /// Nonzero hides the date column in both grids by giving it width 0, and adds that width to
        /// the description column.
        /// </summary>
        public int TCList { get; set; }
        public bool DataChanged
        {
            get { return _dataChanged; }
        }

        public double ExistingPenalties
        {
            get { return _existingPenalties; }
        }

        /// <summary>
        /// Returns the list itself, not a copy, so a holder sees later additions and the Clear done
        /// at save.
        /// </summary>
        public List<int> NewTranscripts
        {
            get { return _newTrans; }
        }

        /// <summary>
        /// Header text set by LoadControl for the current TranType.
        /// </summary>
        public string AvailableTxnHeader
        {
            get { return lblAvailTxnsHeader.Text;}
        }
        /// <summary>
        /// Rebuilds the four working tables and the transcript copy, fills the available and
        /// selected tables, and binds both grids. It then resets button states, header text and
        /// column layout. Run it after IC and the setter properties are set, and again whenever
        /// they change, because nothing else refills the tables. Running it again drops the tables
        /// and the transcript copy, with any unsaved edits, before rebuilding.
        /// </summary>
        public void LoadControl()
        {
            // The tables are created before the early returns, so later code that reads them finds
            // empty tables rather than null, even when ModNo or TranCodeList is missing.
            _txnSelect = new PenaltySystemData.TransSelectDataTable();
            _txnSelectAll = new PenaltySystemData.TransSelectDataTable();
            _txnSelected = new PenaltySystemData.TransSelectedDataTable();
            _txnSelectedByQuarter = new PenaltySystemData.TransSelectedDataTable();
            if (_modNo == 0)
                return;
            if (_tranCodeList == null)
                return;
            _existingPenalties = 0;
            _txntable = new dsModule.TranscriptDataTable();
            // Copies only this module's rows, sorted by RefNo, then TxnDT, then TranCD, so the
            // available tables fill in that order; ModNo 12 gives the filter "ModNo = 12".
            // ImportRow keeps each row's values and row state, so edits made here stay separate
            // from the module until the save merges them.
            foreach (DataRow dr in _IC.DMIModule.Transcript.Select("ModNo = " + this._modNo.ToString(), "RefNo, TxnDT, TranCD", DataViewRowState.CurrentRows))
                _txntable.ImportRow(dr);
            if (_newTxnCode == 0)
                _newTxnCode = _tranCodeList[0];
            _newTxnDesc = DataUtil.TranCodeFiter(_newTxnCode).sDesc;
            _newTxnDBCR = DataUtil.TranCodeFiter(_newTxnCode).DBCR;

            // Only the payment type shows the installment list and loads it from the calc row.
            // Every other type hides the list and keeps _quarterSelect as the host set it.
            if (_penTranType == PenTranType.payment)
            {
                LoadInstallDateListBox();
                lbInstallments.Visible = true;
                lblInstallments.Visible = true;
            }
            else
            {
                lbInstallments.Visible = false;
                lblInstallments.Visible = false;
            }
            foreach (dsModule.TranscriptRow _dr in _txntable)
            {
                // A transcript row is offered only when TranType is not 70, DMIAdded and Excluded
                // are not 1, and TranCD is not 0. Each such row goes to _txnSelectAll, and also to
                // _txnSelect when its code is in the list.
                if (_dr.TranType != 70 && _dr.DMIAdded != 1 && _dr.Excluded != 1 && _dr.TranCD != 0)
                {
                    if (_tranCodeList.Contains(_dr.TranCD))
                    {
                        _txnSelect.AddTransSelectRow(_dr.ModNo, _dr.TxnNo, _dr.RefNo.ToString(), _dr.TranCD, (_dr.TranCD == 0 ? "" : DataUtil.TranCodeFiter(_dr.TranCD).sDesc), DataUtil.IntDateToDateTime(_dr.TxnDT), DataUtil.IntDateToDateTime(_dr.SuspDT), DataUtil.IntDateToDateTime(_dr.AdjDT), _dr.RefNo, _dr.TxnAMT);
                    }
                    _txnSelectAll.AddTransSelectRow(_dr.ModNo, _dr.TxnNo, _dr.RefNo.ToString(), _dr.TranCD, (_dr.TranCD == 0 ? "" : DataUtil.TranCodeFiter(_dr.TranCD).sDesc), DataUtil.IntDateToDateTime(_dr.TxnDT), DataUtil.IntDateToDateTime(_dr.SuspDT), DataUtil.IntDateToDateTime(_dr.AdjDT), _dr.RefNo, _dr.TxnAMT);
                }
            }

            // Cleared here because the loops below collect every TxnNo already linked to this
            // penalty, whatever its type.
            selected.Clear();
            // For the two estimated-payment penalties, each link table of the module is scanned. A
            // row reaches _txnSelected only when its table matches _penTranType, but its TxnNo
            // goes into selected either way. So a transaction linked under one type disappears
            // from the available lists of every type. Link rows whose TxnNo is missing from the
            // transcript copy are skipped.
            if (_penNo == 101001) // Estimated Payment Penalty - Corporate
            {
                foreach (System.Data.DataRow dr in _IC.DMIPenEstPayCorp.PenEstCorpPayments.Select("ModNo=" + _modNo.ToString()))
                {
                    dsPenEstPayCorp.PenEstCorpPaymentsRow _dr = (dsPenEstPayCorp.PenEstCorpPaymentsRow)dr;
                    dsModule.TranscriptRow _tr = _txntable.FindByModNoTxnNo(_modNo, _dr.TxnNo);
                    if (_tr != null)
                    {
                        // Payments serve both payment and payAftrLastInst and keep their stored
                        // Quarter as QuarterNum, which drives the installment filter. The other
                        // link tables pass 0.
                        if (_penTranType == PenTranType.payment || _penTranType == PenTranType.payAftrLastInst)
                            _txnSelected.AddTransSelectedRow(_tr.ModNo, _tr.TxnNo, _tr.RefNo.ToString(), _tr.TranCD, (_tr.TranCD == 0 ? "" : DataUtil.TranCodeFiter(_tr.TranCD).sDesc), DataUtil.IntDateToDateTime(_tr.TxnDT), DataUtil.IntDateToDateTime(_tr.SuspDT), DataUtil.IntDateToDateTime(_tr.AdjDT), _tr.RefNo, _dr.Quarter, _tr.TxnAMT);
                        selected.Add(_tr.TxnNo);
                    }
                }
                foreach (System.Data.DataRow dr in _IC.DMIPenEstPayCorp.PenEstCorpCredElec.Select("ModNo=" + _modNo.ToString()))
                {
                    dsPenEstPayCorp.PenEstCorpCredElecRow _dr = (dsPenEstPayCorp.PenEstCorpCredElecRow)dr;
                    dsModule.TranscriptRow _tr = _txntable.FindByModNoTxnNo(_modNo, _dr.TxnNo);
                    if (_tr != null)
                    {
                        if (_penTranType == PenTranType.electCred)
                            _txnSelected.AddTransSelectedRow(_tr.ModNo, _tr.TxnNo, _tr.RefNo.ToString(), _tr.TranCD, (_tr.TranCD == 0 ? "" : DataUtil.TranCodeFiter(_tr.TranCD).sDesc), DataUtil.IntDateToDateTime(_tr.TxnDT), DataUtil.IntDateToDateTime(_tr.SuspDT), DataUtil.IntDateToDateTime(_tr.AdjDT), _tr.RefNo, 0, _tr.TxnAMT);
                        selected.Add(_tr.TxnNo);
                    }
                }
                foreach (System.Data.DataRow dr in _IC.DMIPenEstPayCorp.PenEstCorpExistPen.Select("ModNo=" + _modNo.ToString()))
                {
                    dsPenEstPayCorp.PenEstCorpExistPenRow _dr = (dsPenEstPayCorp.PenEstCorpExistPenRow)dr;
                    dsModule.TranscriptRow _tr = _txntable.FindByModNoTxnNo(_modNo, _dr.TxnNo);
                    if (_tr != null)
                    {
                        if (_penTranType == PenTranType.existingPen)
                            _txnSelected.AddTransSelectedRow(_tr.ModNo, _tr.TxnNo, _tr.RefNo.ToString(), _tr.TranCD, (_tr.TranCD == 0 ? "" : DataUtil.TranCodeFiter(_tr.TranCD).sDesc), DataUtil.IntDateToDateTime(_tr.TxnDT), DataUtil.IntDateToDateTime(_tr.SuspDT), DataUtil.IntDateToDateTime(_tr.AdjDT), _tr.RefNo, 0, _tr.TxnAMT);
                        selected.Add(_tr.TxnNo);
                    }
                }
                foreach (System.Data.DataRow dr in _IC.DMIPenEstPayCorp.PenEstCorpFuel.Select("ModNo=" + _modNo.ToString()))
                {
                    dsPenEstPayCorp.PenEstCorpFuelRow _dr = (dsPenEstPayCorp.PenEstCorpFuelRow)dr;
                    dsModule.TranscriptRow _tr = _txntable.FindByModNoTxnNo(_modNo, _dr.TxnNo);
                    if (_tr != null)
                    {
                        if (_penTranType == PenTranType.fuelCred)
                            _txnSelected.AddTransSelectedRow(_tr.ModNo, _tr.TxnNo, _tr.RefNo.ToString(), _tr.TranCD, (_tr.TranCD == 0 ? "" : DataUtil.TranCodeFiter(_tr.TranCD).sDesc), DataUtil.IntDateToDateTime(_tr.TxnDT), DataUtil.IntDateToDateTime(_tr.SuspDT), DataUtil.IntDateToDateTime(_tr.AdjDT), _tr.RefNo, 0, _tr.TxnAMT);
                        selected.Add(_tr.TxnNo);
                    }
                }
                foreach (System.Data.DataRow dr in _IC.DMIPenEstPayCorp.PenEstCorpWith.Select("ModNo=" + _modNo.ToString()))
                {
                    dsPenEstPayCorp.PenEstCorpWithRow _dr = (dsPenEstPayCorp.PenEstCorpWithRow)dr;
                    dsModule.TranscriptRow _tr = _txntable.FindByModNoTxnNo(_modNo, _dr.TxnNo);
                    if (_tr != null)
                    {
                        if (_penTranType == PenTranType.withholding)
                            _txnSelected.AddTransSelectedRow(_tr.ModNo, _tr.TxnNo, _tr.RefNo.ToString(), _tr.TranCD, (_tr.TranCD == 0 ? "" : DataUtil.TranCodeFiter(_tr.TranCD).sDesc), DataUtil.IntDateToDateTime(_tr.TxnDT), DataUtil.IntDateToDateTime(_tr.SuspDT), DataUtil.IntDateToDateTime(_tr.AdjDT), _tr.RefNo, 0, _tr.TxnAMT);
                        selected.Add(_tr.TxnNo);
                    }
                }

            }
            else if (_penNo == 101002) // Estimated Payment Penalty - Individual
            {
                // Same scan as the corporate branch, over the individual penalty's link tables.
                foreach (System.Data.DataRow dr in _IC.DMIPenEstPayInd.PenEstIndPayments.Select("ModNo=" + _modNo.ToString()))
                {
                    dsPenEstPayInd.PenEstIndPaymentsRow _dr = (dsPenEstPayInd.PenEstIndPaymentsRow)dr;
                    dsModule.TranscriptRow _tr = _txntable.FindByModNoTxnNo(_modNo, _dr.TxnNo);
                    if (_tr != null)
                    {
                        if (_penTranType == PenTranType.payment || _penTranType == PenTranType.payAftrLastInst)
                            _txnSelected.AddTransSelectedRow(_tr.ModNo, _tr.TxnNo, _tr.RefNo.ToString(), _tr.TranCD, (_tr.TranCD == 0 ? "" : DataUtil.TranCodeFiter(_tr.TranCD).sDesc), DataUtil.IntDateToDateTime(_tr.TxnDT), DataUtil.IntDateToDateTime(_tr.SuspDT), DataUtil.IntDateToDateTime(_tr.AdjDT), _tr.RefNo, _dr.Quarter, _tr.TxnAMT);
                        selected.Add(_tr.TxnNo);
                    }
                }
                foreach (System.Data.DataRow dr in _IC.DMIPenEstPayInd.PenEstIndCredElec.Select("ModNo=" + _modNo.ToString()))
                {
                    dsPenEstPayInd.PenEstIndCredElecRow _dr = (dsPenEstPayInd.PenEstIndCredElecRow)dr;
                    dsModule.TranscriptRow _tr = _txntable.FindByModNoTxnNo(_modNo, _dr.TxnNo);
                    if (_tr != null)
                    {
                        if (_penTranType == PenTranType.electCred)
                            _txnSelected.AddTransSelectedRow(_tr.ModNo, _tr.TxnNo, _tr.RefNo.ToString(), _tr.TranCD, (_tr.TranCD == 0 ? "" : DataUtil.TranCodeFiter(_tr.TranCD).sDesc), DataUtil.IntDateToDateTime(_tr.TxnDT), DataUtil.IntDateToDateTime(_tr.SuspDT), DataUtil.IntDateToDateTime(_tr.AdjDT), _tr.RefNo, 0, _tr.TxnAMT);
                        selected.Add(_tr.TxnNo);
                    }
                }
                foreach (System.Data.DataRow dr in _IC.DMIPenEstPayInd.PenEstIndExistPen.Select("ModNo=" + _modNo.ToString()))
                {
                    dsPenEstPayInd.PenEstIndExistPenRow _dr = (dsPenEstPayInd.PenEstIndExistPenRow)dr;
                    dsModule.TranscriptRow _tr = _txntable.FindByModNoTxnNo(_modNo, _dr.TxnNo);
                    if (_tr != null)
                    {
                        if (_penTranType == PenTranType.existingPen)
                            _txnSelected.AddTransSelectedRow(_tr.ModNo, _tr.TxnNo, _tr.RefNo.ToString(), _tr.TranCD, (_tr.TranCD == 0 ? "" : DataUtil.TranCodeFiter(_tr.TranCD).sDesc), DataUtil.IntDateToDateTime(_tr.TxnDT), DataUtil.IntDateToDateTime(_tr.SuspDT), DataUtil.IntDateToDateTime(_tr.AdjDT), _tr.RefNo, 0, _tr.TxnAMT);
                        selected.Add(_tr.TxnNo);
                    }
                }
                foreach (System.Data.DataRow dr in _IC.DMIPenEstPayInd.PenEstIndFuel.Select("ModNo=" + _modNo.ToString()))
                {
                    dsPenEstPayInd.PenEstIndFuelRow _dr = (dsPenEstPayInd.PenEstIndFuelRow)dr;
                    dsModule.TranscriptRow _tr = _txntable.FindByModNoTxnNo(_modNo, _dr.TxnNo);
                    if (_tr != null)
                    {
                        if (_penTranType == PenTranType.fuelCred)
                            _txnSelected.AddTransSelectedRow(_tr.ModNo, _tr.TxnNo, _tr.RefNo.ToString(), _tr.TranCD, (_tr.TranCD == 0 ? "" : DataUtil.TranCodeFiter(_tr.TranCD).sDesc), DataUtil.IntDateToDateTime(_tr.TxnDT), DataUtil.IntDateToDateTime(_tr.SuspDT), DataUtil.IntDateToDateTime(_tr.AdjDT), _tr.RefNo, 0, _tr.TxnAMT);
                        selected.Add(_tr.TxnNo);
                    }
                }
                foreach (System.Data.DataRow dr in _IC.DMIPenEstPayInd.PenEstIndWith.Select("ModNo=" + _modNo.ToString()))
                {
                    dsPenEstPayInd.PenEstIndWithRow _dr = (dsPenEstPayInd.PenEstIndWithRow)dr;
                    dsModule.TranscriptRow _tr = _txntable.FindByModNoTxnNo(_modNo, _dr.TxnNo);
                    if (_tr != null)
                    {
                        if (_penTranType == PenTranType.withholding)
                            _txnSelected.AddTransSelectedRow(_tr.ModNo, _tr.TxnNo, _tr.RefNo.ToString(), _tr.TranCD, (_tr.TranCD == 0 ? "" : DataUtil.TranCodeFiter(_tr.TranCD).sDesc), DataUtil.IntDateToDateTime(_tr.TxnDT), DataUtil.IntDateToDateTime(_tr.SuspDT), DataUtil.IntDateToDateTime(_tr.AdjDT), _tr.RefNo, 0, _tr.TxnAMT);
                        selected.Add(_tr.TxnNo);
                    }
                }
            }

            else if (DataUtil.Between(_penNo, 100001, 100003)) //Failure to file and failure to pay penalties
            {
                //Failure to File and Failure to Pay types - Assessments, Payments, Existing Penalties
                foreach (System.Data.DataRow dr in _IC.DMIPenFTFP.PenFTFPAssess.Select("ModNo=" + _modNo.ToString() + " and PenNo=" + _penNo.ToString() + " and CalcNo=" + _calcNo.ToString()))
                {
                    // Failure-to-file/pay links are filtered by ModNo, PenNo and CalcNo, so only
                    // links of this calculation are loaded and hidden from the available lists.
                    // The estimated-payment links above are filtered by ModNo alone.
                    dsPenFTFP.PenFTFPAssessRow _dr = (dsPenFTFP.PenFTFPAssessRow)dr;
                    dsModule.TranscriptRow _tr = _txntable.FindByModNoTxnNo(_modNo, _dr.TxnNo);
                    if (_tr != null)
                    {
                        if (_penTranType == PenTranType.ftfpAssess)
                            _txnSelected.AddTransSelectedRow(_tr.ModNo, _tr.TxnNo, _tr.RefNo.ToString(), _tr.TranCD, (_tr.TranCD == 0 ? "" : DataUtil.TranCodeFiter(_tr.TranCD).sDesc), DataUtil.IntDateToDateTime(_tr.TxnDT), DataUtil.IntDateToDateTime(_tr.SuspDT), DataUtil.IntDateToDateTime(_tr.AdjDT), _tr.RefNo, 0, _tr.TxnAMT);
                        selected.Add(_tr.TxnNo);
                    }
                }
                foreach (System.Data.DataRow dr in _IC.DMIPenFTFP.PenFTFPPay.Select("ModNo=" + _modNo.ToString() + " and PenNo=" + _penNo.ToString() + " and CalcNo=" + _calcNo.ToString()))
                {
                    dsPenFTFP.PenFTFPPayRow _dr = (dsPenFTFP.PenFTFPPayRow)dr;
                    dsModule.TranscriptRow _tr = _txntable.FindByModNoTxnNo(_modNo, _dr.TxnNo);
                    if (_tr != null)
                    {
                        if (_penTranType == PenTranType.ftfpPay)
                            _txnSelected.AddTransSelectedRow(_tr.ModNo, _tr.TxnNo, _tr.RefNo.ToString(), _tr.TranCD, (_tr.TranCD == 0 ? "" : DataUtil.TranCodeFiter(_tr.TranCD).sDesc), DataUtil.IntDateToDateTime(_tr.TxnDT), DataUtil.IntDateToDateTime(_tr.SuspDT), DataUtil.IntDateToDateTime(_tr.AdjDT), _tr.RefNo, 0, _tr.TxnAMT);
                        selected.Add(_tr.TxnNo);
                    }
                }
                foreach (System.Data.DataRow dr in _IC.DMIPenFTFP.PenFTFPExist.Select("ModNo=" + _modNo.ToString() + " and PenNo=" + _penNo.ToString() + " and CalcNo=" + _calcNo.ToString()))
                {
                    dsPenFTFP.PenFTFPExistRow _dr = (dsPenFTFP.PenFTFPExistRow)dr;
                    dsModule.TranscriptRow _tr = _txntable.FindByModNoTxnNo(_modNo, _dr.TxnNo);
                    if (_tr != null)
                    {
                        if (_penTranType == PenTranType.ftfpExist)
                            _txnSelected.AddTransSelectedRow(_tr.ModNo, _tr.TxnNo, _tr.RefNo.ToString(), _tr.TranCD, (_tr.TranCD == 0 ? "" : DataUtil.TranCodeFiter(_tr.TranCD).sDesc), DataUtil.IntDateToDateTime(_tr.TxnDT), DataUtil.IntDateToDateTime(_tr.SuspDT), DataUtil.IntDateToDateTime(_tr.AdjDT), _tr.RefNo, 0, _tr.TxnAMT);
                        selected.Add(_tr.TxnNo);
                    }
                }
            }
            else if (DataUtil.Between(_penNo,102001, 103005)) //Fraud Penalties
            {
                // Fraud links use the same three-part filter as the failure-to-file/pay branch,
                // with one table per type.
                foreach (System.Data.DataRow dr in _IC.DMIPenFraud.PenFraudTaxAdj.Select("ModNo=" + _modNo.ToString() + " and PenNo=" + _penNo.ToString() + " and CalcNo=" + _calcNo.ToString()))
                {
                    dsPenFraud.PenFraudTaxAdjRow _dr = (dsPenFraud.PenFraudTaxAdjRow)dr;
                    dsModule.TranscriptRow _tr = _txntable.FindByModNoTxnNo(_modNo, _dr.TxnNo);
                    if (_tr != null)
                    {
                        if (_penTranType == PenTranType.fraudTaxAdj)
                            _txnSelected.AddTransSelectedRow(_tr.ModNo, _tr.TxnNo, _tr.RefNo.ToString(), _tr.TranCD, (_tr.TranCD == 0 ? "" : DataUtil.TranCodeFiter(_tr.TranCD).sDesc), DataUtil.IntDateToDateTime(_tr.TxnDT), DataUtil.IntDateToDateTime(_tr.SuspDT), DataUtil.IntDateToDateTime(_tr.AdjDT), _tr.RefNo, 0, _tr.TxnAMT);
                        selected.Add(_tr.TxnNo);
                    }
                }
                foreach (System.Data.DataRow dr in _IC.DMIPenFraud.PenFraudTotalTax.Select("ModNo=" + _modNo.ToString() + " and PenNo=" + _penNo.ToString() + " and CalcNo=" + _calcNo.ToString()))
                {
                    dsPenFraud.PenFraudTotalTaxRow _dr = (dsPenFraud.PenFraudTotalTaxRow)dr;
                    dsModule.TranscriptRow _tr = _txntable.FindByModNoTxnNo(_modNo, _dr.TxnNo);
                    if (_tr != null)
                    {
                        if (_penTranType == PenTranType.fraudTotalTax)
                            _txnSelected.AddTransSelectedRow(_tr.ModNo, _tr.TxnNo, _tr.RefNo.ToString(), _tr.TranCD, (_tr.TranCD == 0 ? "" : DataUtil.TranCodeFiter(_tr.TranCD).sDesc), DataUtil.IntDateToDateTime(_tr.TxnDT), DataUtil.IntDateToDateTime(_tr.SuspDT), DataUtil.IntDateToDateTime(_tr.AdjDT), _tr.RefNo, 0, _tr.TxnAMT);
                        selected.Add(_tr.TxnNo);
                    }
                }
                foreach (System.Data.DataRow dr in _IC.DMIPenFraud.PenFraudExist.Select("ModNo=" + _modNo.ToString() + " and PenNo=" + _penNo.ToString() + " and CalcNo=" + _calcNo.ToString()))
                {
                    dsPenFraud.PenFraudExistRow _dr = (dsPenFraud.PenFraudExistRow)dr;
                    dsModule.TranscriptRow _tr = _txntable.FindByModNoTxnNo(_modNo, _dr.TxnNo);
                    if (_tr != null)
                    {
                        if (_penTranType == PenTranType.fraudExist)
                            _txnSelected.AddTransSelectedRow(_tr.ModNo, _tr.TxnNo, _tr.RefNo.ToString(), _tr.TranCD, (_tr.TranCD == 0 ? "" : DataUtil.TranCodeFiter(_tr.TranCD).sDesc), DataUtil.IntDateToDateTime(_tr.TxnDT), DataUtil.IntDateToDateTime(_tr.SuspDT), DataUtil.IntDateToDateTime(_tr.AdjDT), _tr.RefNo, 0, _tr.TxnAMT);
                        selected.Add(_tr.TxnNo);
                    }
                }
                foreach (System.Data.DataRow dr in _IC.DMIPenFraud.PenFraudIntComp.Select("ModNo=" + _modNo.ToString() + " and PenNo=" + _penNo.ToString() + " and CalcNo=" + _calcNo.ToString()))
                {
                    dsPenFraud.PenFraudIntCompRow _dr = (dsPenFraud.PenFraudIntCompRow)dr;
                    dsModule.TranscriptRow _tr = _txntable.FindByModNoTxnNo(_modNo, _dr.TxnNo);
                    if (_tr != null)
                    {
                        if (_penTranType == PenTranType.fraudIntComp)
                            _txnSelected.AddTransSelectedRow(_tr.ModNo, _tr.TxnNo, _tr.RefNo.ToString(), _tr.TranCD, (_tr.TranCD == 0 ? "" : DataUtil.TranCodeFiter(_tr.TranCD).sDesc), DataUtil.IntDateToDateTime(_tr.TxnDT), DataUtil.IntDateToDateTime(_tr.SuspDT), DataUtil.IntDateToDateTime(_tr.AdjDT), _tr.RefNo, 0, _tr.TxnAMT);
                        selected.Add(_tr.TxnNo);
                    }
                }
            }
            else if (_penNo == 104001 || _penNo == 104002 ||_penNo == 104003)
            {
                //Failure to Deposit Type - Credits
                if (_penTranType == PenTranType.ftdCredit)
                {
                    // Failure to deposit has one link table, read only when the type is ftdCredit.
                    // For any other type under these penalty numbers, nothing is selected or
                    // hidden.
                    foreach (System.Data.DataRow dr in _IC.DMIPenFTD.PenFTDCredit.Select("ModNo=" + _modNo.ToString() + " and PenNo=" + _penNo.ToString() + " and CalcNo=" + _calcNo.ToString()))
                    {
                        dsPenFTD.PenFTDCreditRow _dr = (dsPenFTD.PenFTDCreditRow)dr;
                        dsModule.TranscriptRow _tr = _txntable.FindByModNoTxnNo(_modNo, _dr.TxnNo);
                        if (_tr != null)
                        {
                            _txnSelected.AddTransSelectedRow(_tr.ModNo, _tr.TxnNo, _tr.RefNo.ToString(), _tr.TranCD, (_tr.TranCD == 0 ? "" : DataUtil.TranCodeFiter(_tr.TranCD).sDesc), DataUtil.IntDateToDateTime(_tr.TxnDT), DataUtil.IntDateToDateTime(_tr.SuspDT), DataUtil.IntDateToDateTime(_tr.AdjDT), _tr.RefNo, 0, _tr.TxnAMT);
                            selected.Add(_tr.TxnNo);
                        }
                    }
                }
            }
            // Strips linked transactions from both available tables. Deleting a row still in the
            // Added state left by Add...Row removes it at once, and FindBy returns null when a
            // TxnNo is absent.
            foreach (int tx in selected)
            {
                if (_txnSelect.FindByModNoTxnNo(_modNo, tx) != null)
                {
                    _txnSelect.FindByModNoTxnNo(_modNo, tx).Delete();
                }
                if (_txnSelectAll.FindByModNoTxnNo(_modNo, tx) != null)
                {
                    _txnSelectAll.FindByModNoTxnNo(_modNo, tx).Delete();
                }
            }
            // After these calls every row is Unchanged, so later Delete calls only mark rows. That
            // is what lets the button handlers delete rows while enumerating a table and then
            // purge them with AcceptChanges.
            _txnSelect.AcceptChanges();
            _txnSelectAll.AcceptChanges();

            if (chkShowAll.Checked)
                GridAvailTrans.DataSource = _txnSelectAll;
            else
                GridAvailTrans.DataSource = _txnSelect;

            // With no quarter chosen, the lower grid binds to _txnSelected itself; otherwise the
            // matching rows are copied. QuarterSelect 2 copies only rows whose QuarterNum is 2, so
            // rows stamped 0 by non-payment types do not show.
            if (_quarterSelect == 0)
                GridSelectedTrans.DataSource = _txnSelected;
            else
            {
                _txnSelectedByQuarter.Clear();
                foreach (DataRow dr in this._txnSelected.Select("QuarterNum=" + _quarterSelect.ToString()))
                {
                    PenaltySystemData.TransSelectedRow dr1 = (PenaltySystemData.TransSelectedRow)dr;
                    this._txnSelectedByQuarter.ImportRow(dr1);
                }
                _txnSelectedByQuarter.AcceptChanges();
                GridSelectedTrans.DataSource = _txnSelectedByQuarter;
            }
            // Select and Remove wait for a grid selection, and Save waits for a change. Select All
            // is enabled only when the table bound to the upper grid has rows, and Remove All only
            // when the table bound to the lower grid has rows. With Show All checked and
            // _txnSelectAll empty, Select All is off even if _txnSelect has rows.
            btnAdd.Enabled = false;
            btnRemove.Enabled = false;
            btnSave.Enabled = false;
            btnAddAll.Enabled = ((chkShowAll.Checked && _txnSelectAll.Rows.Count <= 0) || (!chkShowAll.Checked && _txnSelect.Rows.Count <= 0) ? false : true);
            btnRemAll.Enabled = ((_quarterSelect == 0 && _txnSelected.Rows.Count <= 0) || (_quarterSelect != 0 && _txnSelectedByQuarter.Rows.Count <= 0) ? false : true);

            // The header names the current type and can be read by the host through
            // AvailableTxnHeader. Any type not listed gets "Unknown".
            String hdr = "Available Transactions for ";
            if (this._penTranType == PenTranType.electCred)
                lblAvailTxnsHeader.Text = hdr + "Credit Elects";
            else if (this._penTranType == PenTranType.fuelCred)
                lblAvailTxnsHeader.Text = hdr + "Fuel Credits";
            else if (this._penTranType == PenTranType.payment)
                lblAvailTxnsHeader.Text = hdr + "Payments";
            else if (this._penTranType == PenTranType.withholding)
                lblAvailTxnsHeader.Text = hdr + "Withholdings";
            else if (this._penTranType == PenTranType.existingPen)
                lblAvailTxnsHeader.Text = hdr + "Existing Penalties";
            else if (this._penTranType == PenTranType.fraudTaxAdj)
                lblAvailTxnsHeader.Text = hdr + "Tax Adjustments";
            else if (this._penTranType == PenTranType.fraudTotalTax)
                lblAvailTxnsHeader.Text = hdr + "Total Tax";
            else if (this._penTranType == PenTranType.fraudExist)
                lblAvailTxnsHeader.Text = hdr + "Existing Penalties";
            else if (this._penTranType == PenTranType.fraudIntComp)
                lblAvailTxnsHeader.Text = hdr + "Interest Component";
            else if (this._penTranType == PenTranType.ftfpAssess)
                lblAvailTxnsHeader.Text = hdr + "Assessments";
            else if (this._penTranType == PenTranType.ftfpPay)
                lblAvailTxnsHeader.Text = hdr + "Payments";
            else if (this._penTranType == PenTranType.ftfpExist)
                lblAvailTxnsHeader.Text = hdr + "Existing Penalties";
            else if (this._penTranType == PenTranType.ftdCredit)
                lblAvailTxnsHeader.Text = hdr + "Credits";
            else if (this._penTranType == PenTranType.payAftrLastInst)
                lblAvailTxnsHeader.Text = hdr + "Payment After Last Install";
            else
                lblAvailTxnsHeader.Text = hdr + "Unknown";
            // Keys, suspension date and the numeric reference are hidden in both grids. The lower
            // grid also hides its QuarterNum column, which is why index 9 is hidden only there.
            GridAvailTrans_Sheet1.Columns[_colModNo].Visible = false;
            GridAvailTrans_Sheet1.Columns[_colTxnNo].Visible = false;
            GridAvailTrans_Sheet1.Columns[_colSuspDate].Visible = false;
            GridAvailTrans_Sheet1.Columns[_colRefNoInt].Visible = false;
            GridSelectedTrans_Sheet1.Columns[_colModNo].Visible = false;
            GridSelectedTrans_Sheet1.Columns[_colTxnNo].Visible = false;
            GridSelectedTrans_Sheet1.Columns[_colSuspDate].Visible = false;
            GridSelectedTrans_Sheet1.Columns[_colSelQtr].Visible = false;
            GridSelectedTrans_Sheet1.Columns[_colRefNoInt].Visible = false;
            SetGridRowWidthAndLocking();
        }

        /// <summary>
        /// Reapplies column widths, cell types, labels, alignment, blank dates, cell locks and row
        /// heights to both grids. Every handler that rebinds, sorts or changes table contents calls
        /// it, because rows that appear after binding need their locks, heights and blanked dates
        /// set again. Sizes come from the hidden sizer labels, so they follow whatever scaling the
        /// form applies to its controls.
        /// </summary>
        private void SetGridRowWidthAndLocking()
        {
            GridAvailTrans_Sheet1.Columns[_colRefNoString].Width = col90h17sizer.Width;
            GridAvailTrans_Sheet1.Columns[_colTranCode].Width = col90h17sizer.Width;
            // With the design sizes, TCList 0 gives a 190-wide description and a 90-wide date. Any
            // other value gives a 280-wide description and a 0-wide date, hiding the date.
            GridAvailTrans_Sheet1.Columns[_colTCDesc].Width = (TCList == 0 ? col190sizer.Width : col190sizer.Width + col90h17sizer.Width);
            GridAvailTrans_Sheet1.Columns[_colTxnDate].Width = (TCList == 0 ? col90h17sizer.Width : 0);
            // Adj Date takes the 91-wide label and the amount the 149-wide one at design size.
            GridAvailTrans_Sheet1.Columns[_colAdjDate].Width = col91sizer.Width;
            GridAvailTrans_Sheet1.Columns[_colTxnAmt].Width = col149sizer.Width;
            GridSelectedTrans_Sheet1.Columns[_colRefNoString].Width = col90h17sizer.Width;
            GridSelectedTrans_Sheet1.Columns[_colTranCode].Width = col90h17sizer.Width;
            GridSelectedTrans_Sheet1.Columns[_colTCDesc].Width = (TCList == 0 ? col190sizer.Width : col190sizer.Width + col90h17sizer.Width) ;
            GridSelectedTrans_Sheet1.Columns[_colTxnDate].Width = (TCList == 0 ? col90h17sizer.Width : 0);
            GridSelectedTrans_Sheet1.Columns[_colAdjDate].Width = col91sizer.Width;
            GridSelectedTrans_Sheet1.Columns[_colSelTxnAmt].Width = col149sizer.Width;
            // One date cell type instance serves both date columns of both grids. Its dateChange
            // and dateError events drive ctdt_dateChange and ctdt_dateError. Each call makes a
            // fresh instance with its own handlers.
            DMIDateTimeCellType cellvalue = new DMIDateTimeCellType();
            cellvalue.DateTimeFormat = FarPoint.Win.Spread.CellType.DateTimeFormat.UserDefined;
            cellvalue.dateError += new DMIDateTimeCellType.DateErrorDlgt(ctdt_dateError);
            cellvalue.dateChange += new DMIDateTimeCellType.DateChangeDlgt(ctdt_dateChange);
            cellvalue.NullDisplay = "";
            // Feature code 102 or 104 selects four-digit years; otherwise years show as two
            // digits.
            if (_ind.Features.Contains(102) || _ind.Features.Contains(104))
            {
                cellvalue.ShortYear = false;
                cellvalue.UserDefinedFormat = "MM/dd/yyyy";
            }
            else
            {
                cellvalue.ShortYear = true;
                cellvalue.UserDefinedFormat = "MM/dd/yy";
            }
            // Amounts show thousands separators and negatives in red parentheses, and entry is
            // limited to plus or minus 99,999,999,999.99.
            NumberCellType ctc = new NumberCellType();
            ctc.NegativeRed = true;
            ctc.NegativeFormat = FarPoint.Win.Spread.CellType.NegativeFormat.Parentheses;
            ctc.MaximumValue = 99999999999.99;
            ctc.MinimumValue = -99999999999.99;
            ctc.Separator = ",";
            ctc.ShowSeparator = true;
            GridAvailTrans_Sheet1.Columns[_colTxnAmt].CellType = ctc;
            GridAvailTrans_Sheet1.Columns[_colTxnDate].CellType = cellvalue;
            GridAvailTrans_Sheet1.Columns[_colAdjDate].CellType = cellvalue;
            GridAvailTrans_Sheet1.Columns[_colRefNoString].HorizontalAlignment = CellHorizontalAlignment.Center;
            GridAvailTrans_Sheet1.Columns[_colTranCode].HorizontalAlignment = CellHorizontalAlignment.Center;
            GridAvailTrans_Sheet1.Columns[_colTCDesc].HorizontalAlignment = CellHorizontalAlignment.Left;
            GridAvailTrans_Sheet1.Columns[_colTxnDate].HorizontalAlignment = CellHorizontalAlignment.Center;
            GridAvailTrans_Sheet1.Columns[_colTxnAmt].HorizontalAlignment = CellHorizontalAlignment.Right;
            GridAvailTrans_Sheet1.Columns[_colAdjDate].HorizontalAlignment = CellHorizontalAlignment.Center;
            GridAvailTrans_Sheet1.Columns[_colRefNoString].Label = "Ref";
            GridAvailTrans_Sheet1.Columns[_colTranCode].Label = "Code";
            GridAvailTrans_Sheet1.Columns[_colTCDesc].Label = "Description";
            GridAvailTrans_Sheet1.Columns[_colTxnDate].Label = "Date";
            GridAvailTrans_Sheet1.Columns[_colTxnAmt].Label = "Amount";
            GridAvailTrans_Sheet1.Columns[_colAdjDate].Label = "Adj Date";
            foreach (FarPoint.Win.Spread.Row gr in GridAvailTrans_Sheet1.Rows)
            {
                gr.VerticalAlignment = CellVerticalAlignment.Center;
                // Null dates become DateTime.MinValue when rows are copied between tables, and are
                // set back to null here so the cell shows blank. Convert.ToDateTime of a null cell
                // also yields MinValue, so blank cells stay blank.
                if (Convert.ToDateTime(GridAvailTrans_Sheet1.Cells[gr.Index, _colTxnDate].Value) == DateTime.MinValue)
                    GridAvailTrans_Sheet1.Cells[gr.Index, _colTxnDate].Value = null;
                if (Convert.ToDateTime(GridAvailTrans_Sheet1.Cells[gr.Index, _colAdjDate].Value) == DateTime.MinValue)
                    GridAvailTrans_Sheet1.Cells[gr.Index, _colAdjDate].Value = null;
                // Row height is the sizer label's height, 18 at design size.
                GridAvailTrans_Sheet1.Rows[gr.Index].Height = col90h17sizer.Height;
            }
            GridSelectedTrans_Sheet1.Columns[_colSelTxnAmt].CellType = ctc;
            GridSelectedTrans_Sheet1.Columns[_colTxnDate].CellType = cellvalue;
            GridSelectedTrans_Sheet1.Columns[_colAdjDate].CellType = cellvalue;
            GridSelectedTrans_Sheet1.Columns[_colRefNoString].HorizontalAlignment = CellHorizontalAlignment.Center;
            GridSelectedTrans_Sheet1.Columns[_colTranCode].HorizontalAlignment = CellHorizontalAlignment.Center;
            GridSelectedTrans_Sheet1.Columns[_colTCDesc].HorizontalAlignment = CellHorizontalAlignment.Left;
            GridSelectedTrans_Sheet1.Columns[_colTxnDate].HorizontalAlignment = CellHorizontalAlignment.Center;
            GridSelectedTrans_Sheet1.Columns[_colSelTxnAmt].HorizontalAlignment = CellHorizontalAlignment.Right;
            GridSelectedTrans_Sheet1.Columns[_colAdjDate].HorizontalAlignment = CellHorizontalAlignment.Center;
            GridSelectedTrans_Sheet1.Columns[_colRefNoString].Label = "Ref";
            GridSelectedTrans_Sheet1.Columns[_colTranCode].Label = "Code";
            GridSelectedTrans_Sheet1.Columns[_colTCDesc].Label = "Description";
            GridSelectedTrans_Sheet1.Columns[_colTxnDate].Label = "Date";
            GridSelectedTrans_Sheet1.Columns[_colSelTxnAmt].Label = "Amount";
            GridSelectedTrans_Sheet1.Columns[_colAdjDate].Label = "Adj Date";
            foreach (FarPoint.Win.Spread.Row gr in GridSelectedTrans_Sheet1.Rows)
            {
                gr.VerticalAlignment = CellVerticalAlignment.Center;
                // Ref, Code and Description are locked, so only the dates and the amount can be
                // edited in the lower grid.
                GridSelectedTrans_Sheet1.Cells[gr.Index, _colRefNoString].Locked = true;
                GridSelectedTrans_Sheet1.Cells[gr.Index, _colTranCode].Locked = true;
                GridSelectedTrans_Sheet1.Cells[gr.Index, _colTCDesc].Locked = true;
                if (Convert.ToDateTime(GridSelectedTrans_Sheet1.Cells[gr.Index, _colTxnDate].Value) == DateTime.MinValue)
                    GridSelectedTrans_Sheet1.Cells[gr.Index, _colTxnDate].Value = null;
                if (Convert.ToDateTime(GridSelectedTrans_Sheet1.Cells[gr.Index, _colAdjDate].Value) == DateTime.MinValue)
                    GridSelectedTrans_Sheet1.Cells[gr.Index, _colAdjDate].Value = null;
                GridSelectedTrans_Sheet1.Rows[gr.Index].Height = col90h17sizer.Height;
            }

        }

        /// <summary>
        /// Runs after a date cell changes. It finds the active row's TxnNo and writes the new date
        /// to that row in _txnSelected, to the quarter copy if present, and to the transcript copy
        /// as an integer date, keeping all three in step.
        /// </summary>
        private void ctdt_dateChange()
        {
            // The TxnNo comes from hidden column 1 of the active row. Every row shown in the lower
            // grid is a row of _txnSelected or a copy of one, so the lookup finds it.
            int tn = (int)GridSelectedTrans_Sheet1.Cells[GridSelectedTrans_Sheet1.ActiveRowIndex, _colTxnNo].Value; //txnNo
            PenaltySystemData.TransSelectedRow tsrow = this._txnSelected.FindByModNoTxnNo(_modNo, tn);
            PenaltySystemData.TransSelectedRow tsrow1 = this._txnSelectedByQuarter.FindByModNoTxnNo(_modNo, tn);
            if (GridSelectedTrans_Sheet1.ActiveColumnIndex == _colTxnDate)
            {
                DateTime d = Convert.ToDateTime(GridSelectedTrans_Sheet1.Cells[GridSelectedTrans_Sheet1.ActiveRowIndex, _colTxnDate].Value);
                tsrow.TxnDt = d;
                if (tsrow1 != null)
                    tsrow1.TxnDt = d;
                // TxnDT in the transcript copy is the integer form made by
                // DataUtil.DateTimeToIntDate.
                this._txntable.FindByModNoTxnNo(_modNo, tn).TxnDT = DataUtil.DateTimeToIntDate(d);
            }
            if (GridSelectedTrans_Sheet1.ActiveColumnIndex == _colAdjDate)
            {
                DateTime d = Convert.ToDateTime(GridSelectedTrans_Sheet1.Cells[GridSelectedTrans_Sheet1.ActiveRowIndex, _colAdjDate].Value);
                bool newTxn = false;
                tsrow.AdjDt = d;
                // An adjustment date entered on a row with no transaction date also becomes its
                // transaction date, and newTxn carries that to the transcript copy. A New Txn row
                // with a blank date therefore gets the adjustment date in both fields.
                if(tsrow.IsTxnDtNull() || tsrow.TxnDt == DateTime.MinValue)
                {
                    tsrow.TxnDt = d;
                    newTxn = true;
                }
                if (tsrow1 != null)
                {
                    tsrow1.AdjDt = d;
                    if(tsrow1.IsTxnDtNull() || tsrow1.TxnDt == DateTime.MinValue)
                        tsrow1.TxnDt = d;
                }
                // Builds the integer date as year*10000 + month*100 + day. For month 3, day 5 that
                // adds 305 to year*10000, giving eight digits for a four-digit year.
                this._txntable.FindByModNoTxnNo(_modNo, tn).AdjDT = (d.Year * 10000) + (d.Month * 100) + d.Day;
                if (newTxn)
                    this._txntable.FindByModNoTxnNo(_modNo, tn).TxnDT = (d.Year * 10000) + (d.Month * 100) + d.Day;
            }
            // Only the working tables are accepted. The transcript copy keeps its changes pending,
            // so save can compare Original and Current values and cancel can reject them.
            this._txnSelected.AcceptChanges();
            this._txnSelectedByQuarter.AcceptChanges();
            btnSave.Enabled = true;
            SetGridRowWidthAndLocking();
            _dataChanged = true;
        }
        /// <summary>
        /// Records the cell type's error flag for GridSelectedTrans_LeaveCell.
        /// </summary>
        void ctdt_dateError(bool Error)
        {
            this._dateError = Error;
        }

        /// <summary>
        /// Fills the installment list from the calc row of this module and penalty. It uses the
        /// corporate table for 101001 and the individual table otherwise, so the matching calc row
        /// must exist. Due dates 1 to 4 and 6 are read, any that convert to DateTime.MinValue are
        /// skipped, and the rest are bound with Quarter as the value.
        /// </summary>
        private void LoadInstallDateListBox()
        {
            loadingListBox = true;
            PenaltySystemData.InstalDateSelectDataTable ListInstalDate = new PenaltySystemData.InstalDateSelectDataTable();
            DateTime i1 = DateTime.MinValue;
            DateTime i2 = DateTime.MinValue;
            DateTime i3 = DateTime.MinValue;
            DateTime i4 = DateTime.MinValue;
            DateTime i5 = DateTime.MinValue;
            if (_penNo == 101001) //Estimated payment penalty - corp
            {
                // Each line looks the calc row up again by ModNo and PenNo.
                i1 = DataUtil.IntDateToDateTime(this._IC.DMIPenEstPayCorp.PenEstCorpCalc.FindByModNoPenNo(this._modNo, this._penNo).InstDueDT1);
                i2 = DataUtil.IntDateToDateTime(this._IC.DMIPenEstPayCorp.PenEstCorpCalc.FindByModNoPenNo(this._modNo, this._penNo).InstDueDT2);
                i3 = DataUtil.IntDateToDateTime(this._IC.DMIPenEstPayCorp.PenEstCorpCalc.FindByModNoPenNo(this._modNo, this._penNo).InstDueDT3);
                i4 = DataUtil.IntDateToDateTime(this._IC.DMIPenEstPayCorp.PenEstCorpCalc.FindByModNoPenNo(this._modNo, this._penNo).InstDueDT4);
                i5 = DataUtil.IntDateToDateTime(this._IC.DMIPenEstPayCorp.PenEstCorpCalc.FindByModNoPenNo(this._modNo, this._penNo).InstDueDT6);
        
            }
            else
            {
                i1 = DataUtil.IntDateToDateTime(this._IC.DMIPenEstPayInd.PenEstIndCalc.FindByModNoPenNo(this._modNo, this._penNo).InstDueDT1);
                i2 = DataUtil.IntDateToDateTime(this._IC.DMIPenEstPayInd.PenEstIndCalc.FindByModNoPenNo(this._modNo, this._penNo).InstDueDT2);
                i3 = DataUtil.IntDateToDateTime(this._IC.DMIPenEstPayInd.PenEstIndCalc.FindByModNoPenNo(this._modNo, this._penNo).InstDueDT3);
                i4 = DataUtil.IntDateToDateTime(this._IC.DMIPenEstPayInd.PenEstIndCalc.FindByModNoPenNo(this._modNo, this._penNo).InstDueDT4);
                i5 = DataUtil.IntDateToDateTime(this._IC.DMIPenEstPayInd.PenEstIndCalc.FindByModNoPenNo(this._modNo, this._penNo).InstDueDT6);
            }
            if (i1 != DateTime.MinValue)
                ListInstalDate.AddInstalDateSelectRow(1, i1);
            if (i2 != DateTime.MinValue)
                ListInstalDate.AddInstalDateSelectRow(2, i2);
            if (i3 != DateTime.MinValue)
                ListInstalDate.AddInstalDateSelectRow(3, i3);
            if (i4 != DateTime.MinValue)
                ListInstalDate.AddInstalDateSelectRow(4, i4);
            // The fifth date comes from InstDueDT6 and is keyed as quarter 6, so the list values
            // are 1, 2, 3, 4 and 6; no date is keyed 5.
            if (i5 != DateTime.MinValue)
                ListInstalDate.AddInstalDateSelectRow(6, i5);
            ListInstalDate.AcceptChanges();
            PenaltySystemData.InstalDateSelectDataTable _tempListInstalDate = new PenaltySystemData.InstalDateSelectDataTable();
            // The DataView sorts by InstDate, and ToTable returns the rows in that order. Merging
            // them into a fresh typed table keeps the list typed, which UpdatePenaltyDataEstPay
            // relies on when it casts DataSource back.
            _tempListInstalDate.Merge(new DataView(ListInstalDate, "", "InstDate", DataViewRowState.CurrentRows).ToTable());
            lbInstallments.DataSource = _tempListInstalDate;
            lbInstallments.DisplayMember = "InstDate";
            lbInstallments.ValueMember = "Quarter";
            loadingListBox = false;
        }

        #endregion

        /// <summary>
        /// Moves each TxnNo in selectable into _txnSelected, stamped with _quarterSelect, and into
        /// the quarter copy when a quarter is chosen, then deletes it from both available tables.
        /// Null dates are passed as DateTime.MinValue and blanked again by
        /// SetGridRowWidthAndLocking.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            foreach (int i in selectable)
            {
                // Looked up in _txnSelectAll because that table holds every available row,
                // whichever table the grid shows.
                PenaltySystemData.TransSelectRow tr = _txnSelectAll.FindByModNoTxnNo(_modNo, i);
                _txnSelected.AddTransSelectedRow(tr.ModNo, tr.TxnNo, tr.RefNo, tr.TranCD, tr.TxnDesc, (tr.IsTxnDtNull() ? DateTime.MinValue : tr.TxnDt), (tr.IsSuspDtNull() ? DateTime.MinValue : tr.SuspDt), (tr.IsAdjDtNull() ? DateTime.MinValue : tr.AdjDt), tr.RefNoInt, _quarterSelect, tr.TxnAmount);
                if (_quarterSelect != 0)
                    _txnSelectedByQuarter.AddTransSelectedRow(tr.ModNo, tr.TxnNo, tr.RefNo, tr.TranCD, tr.TxnDesc, (tr.IsTxnDtNull() ? DateTime.MinValue : tr.TxnDt), (tr.IsSuspDtNull() ? DateTime.MinValue : tr.SuspDt), (tr.IsAdjDtNull() ? DateTime.MinValue : tr.AdjDt), tr.RefNoInt, _quarterSelect, tr.TxnAmount);
                tr.Delete();
                PenaltySystemData.TransSelectRow firstSelect = _txnSelect.FindByModNoTxnNo(_modNo, i);
                if (firstSelect != null)
                {
                    firstSelect.Delete();
                }

            }
            // Accepting all four tables purges the rows just marked Deleted and leaves the new
            // ones Unchanged, so the next Delete in any handler marks rather than removes.
            _txnSelect.AcceptChanges();
            _txnSelectAll.AcceptChanges();
            _txnSelected.AcceptChanges();
            _txnSelectedByQuarter.AcceptChanges();
            GridAvailTrans_Sheet1.ClearSelection();
            // Sorts the lower grid by the numeric reference, so new picks fall into reference
            // order.
            GridSelectedTrans_Sheet1.SortRows(_colRefNoInt, true, false);
            selectable.Clear();
            btnAdd.Enabled = false;
            btnSave.Enabled = true;
            btnAddAll.Enabled = ((chkShowAll.Checked && _txnSelectAll.Rows.Count <= 0) || (!chkShowAll.Checked && _txnSelect.Rows.Count <= 0) ? false : true);
            btnRemAll.Enabled = ((_quarterSelect == 0 && _txnSelected.Rows.Count <= 0) || (_quarterSelect != 0 && _txnSelectedByQuarter.Rows.Count <= 0) ? false : true);
            _dataChanged = true;
            SetGridRowWidthAndLocking();
        }

        /// <summary>
        /// Returns each TxnNo in selected from _txnSelected to _txnSelectAll, and to _txnSelect
        /// only when its TranCD is in the list, keeping _txnSelect a subset. With a quarter chosen,
        /// the copy in _txnSelectedByQuarter is deleted too. TxnNos not found in _txnSelected are
        /// skipped.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            foreach (int i in selected)
            {
                PenaltySystemData.TransSelectedRow tr = _txnSelected.FindByModNoTxnNo(_modNo, i);
                if (tr != null)
                {
                    _txnSelectAll.AddTransSelectRow(tr.ModNo, tr.TxnNo, tr.RefNo, tr.TranCD, tr.TxnDesc, (tr.IsTxnDtNull() ? DateTime.MinValue : tr.TxnDt), (tr.IsSuspDtNull() ? DateTime.MinValue : tr.SuspDt), (tr.IsAdjDtNull() ? DateTime.MinValue : tr.AdjDt), tr.RefNoInt, tr.TxnAmount);
                    if (_tranCodeList.Contains(tr.TranCD))
                    {
                        _txnSelect.AddTransSelectRow(tr.ModNo, tr.TxnNo, tr.RefNo, tr.TranCD, tr.TxnDesc, (tr.IsTxnDtNull() ? DateTime.MinValue : tr.TxnDt), (tr.IsSuspDtNull() ? DateTime.MinValue : tr.SuspDt), (tr.IsAdjDtNull() ? DateTime.MinValue : tr.AdjDt), tr.RefNoInt, tr.TxnAmount);
                    }
                    tr.Delete();
                    if (_quarterSelect != 0)
                    {
                        PenaltySystemData.TransSelectedRow _tr = _txnSelectedByQuarter.FindByModNoTxnNo(_modNo, i);
                        _tr.Delete();
                    }
                }

            }
            _txnSelect.AcceptChanges();
            _txnSelectAll.AcceptChanges();
            _txnSelected.AcceptChanges();
            _txnSelectedByQuarter.AcceptChanges();
            GridSelectedTrans_Sheet1.ClearSelection();
            // Sorting the upper grid by the numeric reference puts returned rows back into
            // reference order.
            GridAvailTrans_Sheet1.SortRows(_colRefNoInt, true, false);
            selected.Clear();
            btnRemove.Enabled = false;
            btnSave.Enabled = true;
            btnAddAll.Enabled = ((chkShowAll.Checked && _txnSelectAll.Rows.Count <= 0) || (!chkShowAll.Checked && _txnSelect.Rows.Count <= 0) ? false : true);
            btnRemAll.Enabled = ((_quarterSelect == 0 && _txnSelected.Rows.Count <= 0) || (_quarterSelect != 0 && _txnSelectedByQuarter.Rows.Count <= 0) ? false : true);
            _dataChanged = true;
            SetGridRowWidthAndLocking();
        }

        /// <summary>
        /// With Show All on, every row of _txnSelectAll moves to the selected side. Otherwise only
        /// _txnSelect rows move, and their twins are deleted from _txnSelectAll, so rows outside
        /// the code list stay available.
        /// </summary>
        private void btnAddAll_Click(object sender, EventArgs e)
        {
            if (chkShowAll.Checked)
            {
                foreach (PenaltySystemData.TransSelectRow tr in _txnSelectAll)
                {
                    _txnSelected.AddTransSelectedRow(tr.ModNo, tr.TxnNo, tr.RefNo, tr.TranCD, tr.TxnDesc, (tr.IsTxnDtNull() ? DateTime.MinValue : tr.TxnDt), (tr.IsSuspDtNull() ? DateTime.MinValue : tr.SuspDt), (tr.IsAdjDtNull() ? DateTime.MinValue : tr.AdjDt), tr.RefNoInt, _quarterSelect, tr.TxnAmount);
                    if (_quarterSelect != 0)
                        _txnSelectedByQuarter.AddTransSelectedRow(tr.ModNo, tr.TxnNo, tr.RefNo, tr.TranCD, tr.TxnDesc, (tr.IsTxnDtNull() ? DateTime.MinValue : tr.TxnDt), (tr.IsSuspDtNull() ? DateTime.MinValue : tr.SuspDt), (tr.IsAdjDtNull() ? DateTime.MinValue : tr.AdjDt), tr.RefNoInt, _quarterSelect, tr.TxnAmount);
                    // Delete only marks these Unchanged rows, so the foreach over the table keeps
                    // going.
                    tr.Delete();
                }
                // _txnSelect holds only rows that are also in _txnSelectAll, and all of those just
                // moved, so it can be emptied directly.
                _txnSelect.Clear();
            }
            else
            {
                foreach (PenaltySystemData.TransSelectRow tr in _txnSelect)
                {
                    _txnSelected.AddTransSelectedRow(tr.ModNo, tr.TxnNo, tr.RefNo, tr.TranCD, tr.TxnDesc, (tr.IsTxnDtNull() ? DateTime.MinValue : tr.TxnDt), (tr.IsSuspDtNull() ? DateTime.MinValue : tr.SuspDt), (tr.IsAdjDtNull() ? DateTime.MinValue : tr.AdjDt), tr.RefNoInt, _quarterSelect, tr.TxnAmount);
                    if (_quarterSelect != 0)
                        _txnSelectedByQuarter.AddTransSelectedRow(tr.ModNo, tr.TxnNo, tr.RefNo, tr.TranCD, tr.TxnDesc, (tr.IsTxnDtNull() ? DateTime.MinValue : tr.TxnDt), (tr.IsSuspDtNull() ? DateTime.MinValue : tr.SuspDt), (tr.IsAdjDtNull() ? DateTime.MinValue : tr.AdjDt), tr.RefNoInt, _quarterSelect, tr.TxnAmount);
                    PenaltySystemData.TransSelectRow allSelect = _txnSelectAll.FindByModNoTxnNo(tr.ModNo, tr.TxnNo);
                    if (allSelect != null)
                    { 
                        allSelect.Delete();
                    }
                    tr.Delete();
                }
            }
            _txnSelect.AcceptChanges();
            _txnSelectAll.AcceptChanges();
            _txnSelected.AcceptChanges();
            _txnSelectedByQuarter.AcceptChanges();
            GridAvailTrans_Sheet1.ClearSelection();
            GridSelectedTrans_Sheet1.SortRows(_colRefNoInt, true, false);
            selectable.Clear();
            btnSave.Enabled = true;
            btnAdd.Enabled = false;
            // Select All is turned off outright because the bound available table is now empty.
            btnAddAll.Enabled = false;
            btnRemAll.Enabled = ((_quarterSelect == 0 && _txnSelected.Rows.Count <= 0) || (_quarterSelect != 0 && _txnSelectedByQuarter.Rows.Count <= 0) ? false : true);
            _dataChanged = true;
            SetGridRowWidthAndLocking();
        }

        /// <summary>
        /// With no quarter chosen, every selected row returns to the available tables and the
        /// quarter copy is emptied. With a quarter chosen, only that quarter's rows return. Select
        /// with CurrentRows returns an array, so deleting rows inside the loop does not disturb it.
        /// </summary>
        private void btnRemAll_Click(object sender, EventArgs e)
        {
            if (_quarterSelect == 0)
            {
                foreach (DataRow dr in _txnSelected.Select("", "", DataViewRowState.CurrentRows))
                {
                    PenaltySystemData.TransSelectedRow tr = (PenaltySystemData.TransSelectedRow)dr;
                    _txnSelectAll.AddTransSelectRow(tr.ModNo, tr.TxnNo, tr.RefNo, tr.TranCD, tr.TxnDesc, (tr.IsTxnDtNull() ? DateTime.MinValue : tr.TxnDt), (tr.IsSuspDtNull() ? DateTime.MinValue : tr.SuspDt), (tr.IsAdjDtNull() ? DateTime.MinValue : tr.AdjDt), tr.RefNoInt, tr.TxnAmount);
                    if (_tranCodeList.Contains(tr.TranCD))
                    {
                        _txnSelect.AddTransSelectRow(tr.ModNo, tr.TxnNo, tr.RefNo, tr.TranCD, tr.TxnDesc, (tr.IsTxnDtNull() ? DateTime.MinValue : tr.TxnDt), (tr.IsSuspDtNull() ? DateTime.MinValue : tr.SuspDt), (tr.IsAdjDtNull() ? DateTime.MinValue : tr.AdjDt), tr.RefNoInt, tr.TxnAmount);
                    }
                    tr.Delete();
                }
                _txnSelectedByQuarter.Clear();
            }
            else
            {
                foreach (DataRow dr in _txnSelectedByQuarter.Select("", "", DataViewRowState.CurrentRows))
                {
                    PenaltySystemData.TransSelectedRow tr = (PenaltySystemData.TransSelectedRow)dr;
                    _txnSelectAll.AddTransSelectRow(tr.ModNo, tr.TxnNo, tr.RefNo, tr.TranCD, tr.TxnDesc, (tr.IsTxnDtNull() ? DateTime.MinValue : tr.TxnDt), (tr.IsSuspDtNull() ? DateTime.MinValue : tr.SuspDt), (tr.IsAdjDtNull() ? DateTime.MinValue : tr.AdjDt), tr.RefNoInt, tr.TxnAmount);
                    if (_tranCodeList.Contains(tr.TranCD))
                    {
                        _txnSelect.AddTransSelectRow(tr.ModNo, tr.TxnNo, tr.RefNo, tr.TranCD, tr.TxnDesc, (tr.IsTxnDtNull() ? DateTime.MinValue : tr.TxnDt), (tr.IsSuspDtNull() ? DateTime.MinValue : tr.SuspDt), (tr.IsAdjDtNull() ? DateTime.MinValue : tr.AdjDt), tr.RefNoInt, tr.TxnAmount);
                    }
                    PenaltySystemData.TransSelectedRow _tr = _txnSelected.FindByModNoTxnNo(this._modNo, tr.TxnNo);
                    // The same TxnNo also leaves _txnSelected; otherwise it would still be saved
                    // as linked.
                    _tr.Delete();
                    tr.Delete();
                }
            }
            _txnSelect.AcceptChanges();
            _txnSelectAll.AcceptChanges();
            _txnSelected.AcceptChanges();
            _txnSelectedByQuarter.AcceptChanges();
            GridSelectedTrans_Sheet1.ClearSelection();
            GridAvailTrans_Sheet1.SortRows(_colRefNoInt, true, false);
            btnSave.Enabled = true;
            btnRemove.Enabled = false;
            btnRemAll.Enabled = false;
            btnAddAll.Enabled = ((chkShowAll.Checked && _txnSelectAll.Rows.Count <= 0) || (!chkShowAll.Checked && _txnSelect.Rows.Count <= 0) ? false : true);
            _dataChanged = true;
            SetGridRowWidthAndLocking();
        }

        /// <summary>
        /// Writes the selection into the link tables of the penalty family given by PenNo, then
        /// checks and merges transcript edits and raises saveData and close. For fraud and
        /// failure-to-file/pay it also refills the selection screens' own copies of the link tables
        /// with Clear and Merge, so those screens show the rows just written.
        /// </summary>
        private void btnTransSave_Click(object sender, EventArgs e)
        {


            if (_penNo == 101001 || _penNo == 101002) //Estimated Payment Penalty - Corporate and Individual
            {
                UpdatePenaltyDataEstPay();
            }
            else if (DataUtil.Between(_penNo, 102001, 103005)) //Fraud Penalty
            {
                UpdatePenaltyDataFraud();
                // The selection screen's table is emptied and refilled from the _IC.DMIPenFraud
                // table just updated.
                dsPenFraud.PenFraudTaxAdjDataTable temp = _IC.AccRSelectPenalty._arp.PenaltyFraud.PenFraudTaxAdj;
                temp.Clear();
                temp.Merge(_IC.DMIPenFraud.PenFraudTaxAdj);

                dsPenFraud.PenFraudTotalTaxDataTable temp1 = _IC.AccRSelectPenalty._arp.PenaltyFraud.PenFraudTotalTax;
                temp1.Clear();
                temp1.Merge(_IC.DMIPenFraud.PenFraudTotalTax);

                dsPenFraud.PenFraudExistDataTable temp2 = _IC.AccRSelectPenalty._arp.PenaltyFraud.PenFraudExist;
                temp2.Clear();
                temp2.Merge(_IC.DMIPenFraud.PenFraudExist);

                dsPenFraud.PenFraudIntCompDataTable temp3 = _IC.AccRSelectPenalty._arp.PenaltyFraud.PenFraudIntComp;
                temp3.Clear();
                temp3.Merge(_IC.DMIPenFraud.PenFraudIntComp);
            }
            else if (DataUtil.Between(_penNo, 100001, 100003)) //Failure to file and failure to pay penalties
            {
                UpdatePenaltyDataFTFP();
                // Same refill, for the failure-to-file/pay selection screen's three tables.
                dsPenFTFP.PenFTFPAssessDataTable temp = _IC.FTFPSelectPenalty._ftfpp.PenaltyFTFP.PenFTFPAssess;
                temp.Clear();
                temp.Merge(_IC.DMIPenFTFP.PenFTFPAssess);
                dsPenFTFP.PenFTFPExistDataTable temp1 = _IC.FTFPSelectPenalty._ftfpp.PenaltyFTFP.PenFTFPExist;
                temp1.Clear();
                temp1.Merge(_IC.DMIPenFTFP.PenFTFPExist);
                dsPenFTFP.PenFTFPPayDataTable temp2 = _IC.FTFPSelectPenalty._ftfpp.PenaltyFTFP.PenFTFPPay;
                temp2.Clear();
                temp2.Merge(_IC.DMIPenFTFP.PenFTFPPay);
            }
            else if (DataUtil.Between(_penNo, 104001, 104003)) //Failure to deposit penalties
            {
                // A selected row with a positive amount makes UpdatePenaltyDataFTD return false.
                // The user is told, and the save stops here with Save still enabled and the
                // transcript changes pending.
                if (!UpdatePenaltyDataFTD())
                { 
                    DMIMessageBox.Show(this, "Only credit transactions are allowed to be assigned to Failure to Deposit Penalties.  Please check the selected transactions and remove any liabilities before saving.", "Invalid Transaction Selected", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            // GetChanges returns null when the transcript copy has nothing pending, and then
            // nothing is merged.
            if (_txntable.GetChanges() != null)
            {
                foreach (dsModule.TranscriptRow _dr in _txntable)
                {
                    if (_dr.RowState != DataRowState.Unchanged)
                    {
                        // Modified rows whose DataSrce is neither 0 nor 10 may not change AdjDT or
                        // TxnAMT. Original and Current values are compared as strings, and any
                        // difference shows a message and restores the original. A TxnAMT of 150
                        // changed to 175 goes back to 150, while the row's other edits still
                        // merge.
                        if (_dr.RowState == DataRowState.Modified && _dr.DataSrce != 0 && _dr.DataSrce != 10) //IRS transcript conversion
                        {
                            if (_dr["AdjDT", DataRowVersion.Original].ToString() != _dr["AdjDT", DataRowVersion.Current].ToString() || _dr["TxnAMT", DataRowVersion.Original].ToString() != _dr["TxnAMT", DataRowVersion.Current].ToString())
                            {
                                DMIMessageBox.Show(_IC.MainFrm, "The date and amount values of one of the transactions could not be changed because all records that result from the Processing System (or IRS download) are locked from changes.  If the date or amount need to be changed, this transaction should be exlcuded and a new transaction should be added as a replacement so the audit trail will be maintained.", "Invalid Change", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                _dr.AdjDT = (int)_dr["AdjDT", DataRowVersion.Original];
                                _dr.TxnAMT = (double)_dr["TxnAMT", DataRowVersion.Original];
                            }
                        }
                    }
                }
                // Merge matches rows by primary key, so edited rows update the module's transcript
                // and New Txn rows are added to it.
                _IC.DMIModule.Transcript.Merge(_txntable);
            }
            // When reached from Validating, sender is the control findOpt returned, so close
            // receives where focus was heading; from a click it is the Save button.
            saveData(this, _modNo, _penNo);
            // Save state, the change flag and the new-transaction list reset, because the changes
            // now live in the module.
            btnSave.Enabled = false;
            _dataChanged = false;
            _newTrans.Clear();
            close(this, (Control)sender);
        }

        /// <summary>
        /// Asks for confirmation only when Save is enabled. Cancelling rejects only the transcript
        /// copy's changes, since link tables are written only inside the save handler; close is
        /// then raised with no next control.
        /// </summary>
        private void btnTransCancel_Click(object sender, EventArgs e)
        {
            if (btnSave.Enabled == true)
            {
                DialogResult result = MessageBox.Show("All outstanding changes will be canceled.  Continue?", "Cancel Changes", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Cancel)
                    return;
            }
            _dataChanged = false;
            if (btnSave.Enabled == true)
                if (_txntable.GetChanges() != null)//this code mustn't run if the grid has focus when it is called because causes error
                    _txntable.RejectChanges();
            close(this, null);
        }
        #region Validation

        /// <summary>
        /// Re-enables Save on leaving when changes are pending, so the Validating handler that
        /// follows prompts about them.
        /// </summary>
        private void AddTxnToPenaltyCtrl_Leave(object sender, EventArgs e)
        {
            if (this.DataChanged)
                btnSave.Enabled = true;
        }

        /// <summary>
        /// When focus leaves with Save enabled, asks whether to save. findOpt, if set, turns the
        /// cursor position into the control the user clicked. Yes saves with that control as
        /// sender. No rejects the transcript copy's changes and closes toward that control. Cancel
        /// raises CancelExit, marks ParentFailureToDeposit's Tag "canceled" when it is present, and
        /// refocuses this control.
        /// </summary>
        private void AddTxnToPenaltyCtrl_Validating(object sender, CancelEventArgs e)
        {
            Point cursorPosition = System.Windows.Forms.Cursor.Position;
            Control nextControl = null;
            if (findOpt != null)
            {
                nextControl = findOpt(cursorPosition);
            }
            if (btnSave.Enabled)
            {
                AddTxnToPenaltyCtrl ctrl = (AddTxnToPenaltyCtrl)sender;
                DialogResult box = DMIMessageBox.Show(this, "Save changes?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (box == DialogResult.Yes)
                {
                    this.btnTransSave_Click(nextControl, null);
                }
                else if (box == DialogResult.No)
                {
                    if (this._txntable.GetChanges() != null)
                        this._txntable.RejectChanges();
                    close(ctrl, nextControl);
                }
                else
                {
                    CancelExit(ctrl);
                    e.Cancel = true;
                    if(_IC.ParentFailureToDeposit != null)
                        this._IC.ParentFailureToDeposit.Tag = "canceled";
                    ctrl.Focus();
                }
            }
        }

        /// <summary>
        /// base.OnValidating raises Validating and runs the handler above, and Cancel is then
        /// forced to false. So validation never holds focus here, and the Cancel answer keeps the
        /// user here through Focus instead.
        /// </summary>
        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            e.Cancel = false;
        }

        #endregion

        /// <summary>
        /// Switches the upper grid between the coded subset and all available rows, then reapplies
        /// the layout to the newly bound rows.
        /// </summary>
        private void chkShowAll_CheckedChanged(object sender, EventArgs e)
        {
            if (chkShowAll.Checked)
                GridAvailTrans.DataSource = _txnSelectAll;
            else
                GridAvailTrans.DataSource = _txnSelect;
            SetGridRowWidthAndLocking();
        }

        /// <summary>
        /// Once loading is done, takes the chosen Quarter, rebuilds the quarter copy from
        /// _txnSelected and binds it to the lower grid, sorted by the reference text. SelectedValue
        /// is an int because ValueMember is Quarter. Remove All is enabled only when the quarter is
        /// nonzero and has rows.
        /// </summary>
        private void lbInstallments_SelectedValueChanged(object sender, EventArgs e)
        {
            if (loadingListBox == false)
            {
                _quarterSelect = (int)lbInstallments.SelectedValue;
                _txnSelectedByQuarter.Clear();
                foreach (DataRow dr in _txnSelected.Select("QuarterNum=" + _quarterSelect.ToString()))
                {
                    PenaltySystemData.TransSelectedRow _tr = (PenaltySystemData.TransSelectedRow)dr;
                    _txnSelectedByQuarter.ImportRow(_tr);
                }
                _txnSelectedByQuarter.AcceptChanges();
                GridSelectedTrans.DataSource = _txnSelectedByQuarter;
                GridSelectedTrans_Sheet1.SortRows(_colRefNoString, true, false);
                SetGridRowWidthAndLocking();
                btnRemAll.Enabled = ((_quarterSelect == 0 || _txnSelectedByQuarter.Rows.Count <= 0) ? false : true);
            }
        }

        /// <summary>
        /// Synchronises the failure-to-file/pay link table for the current type with _txnSelected.
        /// Each selected TxnNo without a link gets one, then links of this ModNo, PenNo and CalcNo
        /// that are not in the selection are deleted. With links for 4 and 7 and a selection of 7
        /// and 9, 9 is added, 4 deleted and 7 kept. Other types' tables are left alone.
        /// </summary>
        private void UpdatePenaltyDataFTFP()
        {
            List<int> txnNos = new List<int>();

            if (_penTranType == PenTranType.ftfpAssess)
            {
                txnNos.Clear();
                foreach (PenaltySystemData.TransSelectedRow tsrow in this._txnSelected)
                {
                    txnNos.Add(tsrow.TxnNo);
                    // The lookup by the full key keeps a transaction from being linked twice.
                    if (_IC.DMIPenFTFP.PenFTFPAssess.FindByModNoPenNoCalcNoTxnNo(_modNo, _penNo, _calcNo, tsrow.TxnNo) == null)
                        _IC.DMIPenFTFP.PenFTFPAssess.AddPenFTFPAssessRow(_modNo, _penNo, _calcNo, tsrow.TxnNo);
                }
                // Select returns an array of current rows, so deleting inside the loop is fine and
                // rows already Deleted are not returned.
                foreach (DataRow row in _IC.DMIPenFTFP.PenFTFPAssess.Select("ModNo=" + _modNo.ToString() + " and PenNo=" + this._penNo.ToString() + " and CalcNo=" + this._calcNo.ToString()))
                {
                    dsPenFTFP.PenFTFPAssessRow tmprow = (dsPenFTFP.PenFTFPAssessRow)row;
                    if (!txnNos.Contains(tmprow.TxnNo))
                        tmprow.Delete();
                }
            }
            else if (_penTranType == PenTranType.ftfpPay)
            {
                txnNos.Clear();
                foreach (PenaltySystemData.TransSelectedRow tsrow in this._txnSelected)
                {
                    txnNos.Add(tsrow.TxnNo);
                    if (_IC.DMIPenFTFP.PenFTFPPay.FindByModNoPenNoCalcNoTxnNo(_modNo, _penNo, this._calcNo, tsrow.TxnNo) == null)
                        _IC.DMIPenFTFP.PenFTFPPay.AddPenFTFPPayRow(_modNo, this._penNo, this._calcNo, tsrow.TxnNo);
                }
                foreach (DataRow row in _IC.DMIPenFTFP.PenFTFPPay.Select("ModNo=" + _modNo.ToString() + " and PenNo=" + this._penNo.ToString() + " and CalcNo=" + this._calcNo.ToString()))
                {
                    dsPenFTFP.PenFTFPPayRow tmprow = (dsPenFTFP.PenFTFPPayRow)row;
                    if (!txnNos.Contains(tmprow.TxnNo))
                        tmprow.Delete();
                }
            }
            else if (_penTranType == PenTranType.ftfpExist)
            {
                txnNos.Clear();
                foreach (PenaltySystemData.TransSelectedRow tsrow in this._txnSelected)
                {
                    txnNos.Add(tsrow.TxnNo);
                    if (_IC.DMIPenFTFP.PenFTFPExist.FindByModNoPenNoCalcNoTxnNo(_modNo, _penNo, this._calcNo, tsrow.TxnNo) == null)
                        _IC.DMIPenFTFP.PenFTFPExist.AddPenFTFPExistRow(_modNo, this._penNo, this._calcNo, tsrow.TxnNo);
                }
                foreach (DataRow row in _IC.DMIPenFTFP.PenFTFPExist.Select("ModNo=" + _modNo.ToString() + " and PenNo=" + this._penNo.ToString() + " and CalcNo=" + this._calcNo.ToString()))
                {
                    dsPenFTFP.PenFTFPExistRow tmprow = (dsPenFTFP.PenFTFPExistRow)row;
                    if (!txnNos.Contains(tmprow.TxnNo))
                        tmprow.Delete();
                }
            }
        }

        /// <summary>
        /// Same add-then-delete synchronisation as UpdatePenaltyDataFTFP, over the fraud link table
        /// of the current type, filtered by ModNo, PenNo and CalcNo.
        /// </summary>
        private void UpdatePenaltyDataFraud()
        {
            List<int> txnNos = new List<int>();

            if (_penTranType == PenTranType.fraudTaxAdj)
            {
                txnNos.Clear();
                foreach (PenaltySystemData.TransSelectedRow tsrow in this._txnSelected)
                {
                    txnNos.Add(tsrow.TxnNo);
                    if (_IC.DMIPenFraud.PenFraudTaxAdj.FindByModNoPenNoCalcNoTxnNo(_modNo, _penNo, _calcNo, tsrow.TxnNo) == null)
                        _IC.DMIPenFraud.PenFraudTaxAdj.AddPenFraudTaxAdjRow(_modNo, _penNo, _calcNo, tsrow.TxnNo);
                }
                foreach (DataRow row in _IC.DMIPenFraud.PenFraudTaxAdj.Select("ModNo=" + _modNo.ToString() + " and PenNo=" + this._penNo.ToString() + " and CalcNo=" + this._calcNo.ToString()))
                {
                    dsPenFraud.PenFraudTaxAdjRow tmprow = (dsPenFraud.PenFraudTaxAdjRow)row;
                    if (!txnNos.Contains(tmprow.TxnNo))
                        tmprow.Delete();
                }
            }
            else if (_penTranType == PenTranType.fraudTotalTax)
            {
                txnNos.Clear();
                foreach (PenaltySystemData.TransSelectedRow tsrow in this._txnSelected)
                {
                    txnNos.Add(tsrow.TxnNo);
                    if (_IC.DMIPenFraud.PenFraudTotalTax.FindByModNoPenNoCalcNoTxnNo(_modNo, _penNo, this._calcNo, tsrow.TxnNo) == null)
                        _IC.DMIPenFraud.PenFraudTotalTax.AddPenFraudTotalTaxRow(_modNo, this._penNo, this._calcNo, tsrow.TxnNo);
                }
                foreach (DataRow row in _IC.DMIPenFraud.PenFraudTotalTax.Select("ModNo=" + _modNo.ToString() + " and PenNo=" + this._penNo.ToString() + " and CalcNo=" + this._calcNo.ToString()))
                {
                    dsPenFraud.PenFraudTotalTaxRow tmprow = (dsPenFraud.PenFraudTotalTaxRow)row;
                    if (!txnNos.Contains(tmprow.TxnNo))
                        tmprow.Delete();
                }
            }
            else if (_penTranType == PenTranType.fraudExist)
            {
                txnNos.Clear();
                foreach (PenaltySystemData.TransSelectedRow tsrow in this._txnSelected)
                {
                    txnNos.Add(tsrow.TxnNo);
                    if (_IC.DMIPenFraud.PenFraudExist.FindByModNoPenNoCalcNoTxnNo(_modNo, _penNo, this._calcNo, tsrow.TxnNo) == null)
                        _IC.DMIPenFraud.PenFraudExist.AddPenFraudExistRow(_modNo, this._penNo, this._calcNo, tsrow.TxnNo);
                }
                foreach (DataRow row in _IC.DMIPenFraud.PenFraudExist.Select("ModNo=" + _modNo.ToString() + " and PenNo=" + this._penNo.ToString() + " and CalcNo=" + this._calcNo.ToString()))
                {
                    dsPenFraud.PenFraudExistRow tmprow = (dsPenFraud.PenFraudExistRow)row;
                    if (!txnNos.Contains(tmprow.TxnNo))
                        tmprow.Delete();
                }
            }
            else if (_penTranType == PenTranType.fraudIntComp)
            {
                txnNos.Clear();
                foreach (PenaltySystemData.TransSelectedRow tsrow in this._txnSelected)
                {
                    txnNos.Add(tsrow.TxnNo);
                    if (_IC.DMIPenFraud.PenFraudIntComp.FindByModNoPenNoCalcNoTxnNo(_modNo, _penNo, this._calcNo, tsrow.TxnNo) == null)
                        _IC.DMIPenFraud.PenFraudIntComp.AddPenFraudIntCompRow(_modNo, this._penNo, this._calcNo, tsrow.TxnNo);
                }
                foreach (DataRow row in _IC.DMIPenFraud.PenFraudIntComp.Select("ModNo=" + _modNo.ToString() + " and PenNo=" + this._penNo.ToString() + " and CalcNo=" + this._calcNo.ToString()))
                {
                    dsPenFraud.PenFraudIntCompRow tmprow = (dsPenFraud.PenFraudIntCompRow)row;
                    if (!txnNos.Contains(tmprow.TxnNo))
                        tmprow.Delete();
                }
            }
        }

        /// <summary>
        /// Clears the estimated-payment results, then updates the links of the corporate or
        /// individual penalty. A nonzero _quarterSelect is checked before the type, so any chosen
        /// installment means the payments table is written. With no quarter, the type picks a table
        /// whose links are keyed by ModNo alone; missing links are added and unselected ones
        /// deleted.
        /// </summary>
        private void UpdatePenaltyDataEstPay()
        {
            _IC.EstimatedPaymentParts124.ClearResults();
            List<int> txnNos = new List<int>();

            if (_penNo == 101001) //Estimated Payment Penalty - Corporate
            {
                // For an installment from the list, every payment link of the module is deleted.
                // Then the selected rows of each listed quarter are added again with their
                // QuarterNum.
                if (_quarterSelect != 0 && _quarterSelect != 5)
                {
                    // The list box's DataSource is the typed table built by
                    // LoadInstallDateListBox.
                    PenaltySystemData.InstalDateSelectDataTable _instDates = (PenaltySystemData.InstalDateSelectDataTable)this.lbInstallments.DataSource;
                    foreach (DataRow dr in _IC.DMIPenEstPayCorp.PenEstCorpPayments.Select("ModNo=" + this._modNo.ToString()))
                    {
                        dsPenEstPayCorp.PenEstCorpPaymentsRow _dr = (dsPenEstPayCorp.PenEstCorpPaymentsRow)dr;
                        _dr.Delete();
                    }
                    foreach (PenaltySystemData.InstalDateSelectRow _inRow in _instDates)
                    {
                        foreach (DataRow _dr in _txnSelected.Select("QuarterNum=" + _inRow.Quarter.ToString()))
                        {
                            PenaltySystemData.TransSelectedRow tsrow = (PenaltySystemData.TransSelectedRow)_dr;
                            if (_IC.DMIPenEstPayCorp.PenEstCorpPayments.FindByModNoTxnNo(this._modNo, tsrow.TxnNo) == null)
                                _IC.DMIPenEstPayCorp.PenEstCorpPayments.AddPenEstCorpPaymentsRow(this._modNo, tsrow.QuarterNum, tsrow.TxnNo);
                        }
                    }
                }
                else if (_quarterSelect == 5)
                {
                    // Quarter 5 is not in the list, so this branch touches only links whose
                    // Quarter is 5: it adds selected rows stamped 5 and deletes the rest of that
                    // quarter's links.
                    txnNos.Clear();
                    foreach (DataRow dr in _txnSelected.Select("QuarterNum=" + 5))
                    {
                        PenaltySystemData.TransSelectedRow tsrow = (PenaltySystemData.TransSelectedRow)dr;
                        txnNos.Add(tsrow.TxnNo);
                        if (_IC.DMIPenEstPayCorp.PenEstCorpPayments.FindByModNoTxnNo(this._modNo, tsrow.TxnNo) == null)
                            _IC.DMIPenEstPayCorp.PenEstCorpPayments.AddPenEstCorpPaymentsRow(this._modNo, tsrow.QuarterNum, tsrow.TxnNo);
                    }
                    foreach (DataRow dr in _IC.DMIPenEstPayCorp.PenEstCorpPayments.Select("ModNo=" + this._modNo.ToString() + " and Quarter = " + 5))
                    {
                        dsPenEstPayCorp.PenEstCorpPaymentsRow _dr = (dsPenEstPayCorp.PenEstCorpPaymentsRow)dr;
                        if (!txnNos.Contains(_dr.TxnNo))
                            _dr.Delete();
                    }
                }
                else if (_penTranType == PenTranType.electCred)
                {
                    txnNos.Clear();
                    foreach (PenaltySystemData.TransSelectedRow tsrow in this._txnSelected)
                    {
                        txnNos.Add(tsrow.TxnNo);
                        if (_IC.DMIPenEstPayCorp.PenEstCorpCredElec.FindByModNoTxnNo(this._modNo, tsrow.TxnNo) == null)
                            _IC.DMIPenEstPayCorp.PenEstCorpCredElec.AddPenEstCorpCredElecRow(this._modNo, tsrow.TxnNo);
                    }
                    foreach (DataRow dr in _IC.DMIPenEstPayCorp.PenEstCorpCredElec.Select("ModNo=" + this._modNo.ToString()))
                    {
                        dsPenEstPayCorp.PenEstCorpCredElecRow _dr = (dsPenEstPayCorp.PenEstCorpCredElecRow)dr;
                        if (!txnNos.Contains(_dr.TxnNo))
                            _dr.Delete();
                    }
                }
                else if (_penTranType == PenTranType.existingPen)
                {
                    txnNos.Clear();
                    foreach (PenaltySystemData.TransSelectedRow tsrow in this._txnSelected)
                    {
                        txnNos.Add(tsrow.TxnNo);
                        if (_IC.DMIPenEstPayCorp.PenEstCorpExistPen.FindByModNoTxnNo(this._modNo, tsrow.TxnNo) == null)
                            _IC.DMIPenEstPayCorp.PenEstCorpExistPen.AddPenEstCorpExistPenRow(this._modNo, tsrow.TxnNo);
                    }
                    foreach (DataRow dr in _IC.DMIPenEstPayCorp.PenEstCorpExistPen.Select("ModNo=" + this._modNo.ToString()))
                    {
                        dsPenEstPayCorp.PenEstCorpExistPenRow _dr = (dsPenEstPayCorp.PenEstCorpExistPenRow)dr;
                        if (!txnNos.Contains(_dr.TxnNo))
                            _dr.Delete();
                    }
                    // The total is rebuilt from the links still current after the deletes, each
                    // amount looked up in the transcript copy. Linked amounts of 120.5 and 30 give
                    // 150.5.
                    this._existingPenalties = 0;
                    DataRow[] rows = _IC.DMIPenEstPayCorp.PenEstCorpExistPen.Select("ModNo=" + _modNo.ToString(), "", DataViewRowState.CurrentRows);
                    for (int i = 0; i < rows.Length; i++)
                    {
                        dsPenEstPayCorp.PenEstCorpExistPenRow _dr = (dsPenEstPayCorp.PenEstCorpExistPenRow)rows[i];
                        _existingPenalties += this._txntable.FindByModNoTxnNo(_modNo, _dr.TxnNo).TxnAMT;
                    }
                }
                else if (_penTranType == PenTranType.fuelCred)
                {
                    txnNos.Clear();
                    foreach (PenaltySystemData.TransSelectedRow tsrow in this._txnSelected)
                    {
                        txnNos.Add(tsrow.TxnNo);
                        if (_IC.DMIPenEstPayCorp.PenEstCorpFuel.FindByModNoTxnNo(this._modNo, tsrow.TxnNo) == null)
                            _IC.DMIPenEstPayCorp.PenEstCorpFuel.AddPenEstCorpFuelRow(this._modNo, tsrow.TxnNo);
                    }
                    foreach (DataRow dr in _IC.DMIPenEstPayCorp.PenEstCorpFuel.Select("ModNo=" + _modNo.ToString()))
                    {
                        dsPenEstPayCorp.PenEstCorpFuelRow _dr = (dsPenEstPayCorp.PenEstCorpFuelRow)dr;
                        if (!txnNos.Contains(_dr.TxnNo))
                            _dr.Delete();
                    }
                }
                else if (_penTranType == PenTranType.withholding)
                {
                    txnNos.Clear();
                    foreach (PenaltySystemData.TransSelectedRow tsrow in this._txnSelected)
                    {
                        txnNos.Add(tsrow.TxnNo);
                        if (_IC.DMIPenEstPayCorp.PenEstCorpWith.FindByModNoTxnNo(this._modNo, tsrow.TxnNo) == null)
                            _IC.DMIPenEstPayCorp.PenEstCorpWith.AddPenEstCorpWithRow(this._modNo, tsrow.TxnNo);
                    }
                    foreach (DataRow dr in _IC.DMIPenEstPayCorp.PenEstCorpWith.Select("ModNo=" + _modNo.ToString()))
                    {
                        dsPenEstPayCorp.PenEstCorpWithRow _dr = (dsPenEstPayCorp.PenEstCorpWithRow)dr;
                        if (!txnNos.Contains(_dr.TxnNo))
                            _dr.Delete();
                    }
                }
            }
            else if (_penNo == 101002) //Estimated Payment Penalty - Individual
            {
                // Same quarter handling as the corporate branch, over the individual payments
                // table.
                if (_quarterSelect != 0 && _quarterSelect != 5)
                {
                    PenaltySystemData.InstalDateSelectDataTable _instDates = (PenaltySystemData.InstalDateSelectDataTable)this.lbInstallments.DataSource;
                    foreach (DataRow dr in _IC.DMIPenEstPayInd.PenEstIndPayments.Select("ModNo=" + this._modNo.ToString()))
                    {
                        dsPenEstPayInd.PenEstIndPaymentsRow _dr = (dsPenEstPayInd.PenEstIndPaymentsRow)dr;
                        _dr.Delete();
                    }
                    foreach (PenaltySystemData.InstalDateSelectRow _inRow in _instDates)
                    {
                        foreach (DataRow _dr in _txnSelected.Select("QuarterNum=" + _inRow.Quarter.ToString()))
                        {
                            PenaltySystemData.TransSelectedRow tsrow = (PenaltySystemData.TransSelectedRow)_dr;
                            if (_IC.DMIPenEstPayInd.PenEstIndPayments.FindByModNoTxnNo(this._modNo, tsrow.TxnNo) == null)
                                _IC.DMIPenEstPayInd.PenEstIndPayments.AddPenEstIndPaymentsRow(this._modNo, tsrow.QuarterNum, tsrow.TxnNo);
                        }
                    }
                }
                else if (_quarterSelect == 5)
                {
                    txnNos.Clear();
                    foreach (DataRow dr in _txnSelected.Select("QuarterNum=" + 5))
                    {
                        PenaltySystemData.TransSelectedRow tsrow = (PenaltySystemData.TransSelectedRow)dr;
                        txnNos.Add(tsrow.TxnNo);
                        if (_IC.DMIPenEstPayInd.PenEstIndPayments.FindByModNoTxnNo(this._modNo, tsrow.TxnNo) == null)
                            _IC.DMIPenEstPayInd.PenEstIndPayments.AddPenEstIndPaymentsRow(this._modNo, tsrow.QuarterNum, tsrow.TxnNo);
                    }
                    foreach (DataRow dr in _IC.DMIPenEstPayInd.PenEstIndPayments.Select("ModNo=" + this._modNo.ToString() + " and Quarter = " + 5))
                    {
                        dsPenEstPayInd.PenEstIndPaymentsRow _dr = (dsPenEstPayInd.PenEstIndPaymentsRow)dr;
                        if (!txnNos.Contains(_dr.TxnNo))
                            _dr.Delete();
                    }
                }
                else if (_penTranType == PenTranType.electCred)
                {
                    txnNos.Clear();
                    foreach (PenaltySystemData.TransSelectedRow tsrow in this._txnSelected)
                    {
                        txnNos.Add(tsrow.TxnNo);
                        if (_IC.DMIPenEstPayInd.PenEstIndCredElec.FindByModNoTxnNo(this._modNo, tsrow.TxnNo) == null)
                            _IC.DMIPenEstPayInd.PenEstIndCredElec.AddPenEstIndCredElecRow(this._modNo, tsrow.TxnNo);
                    }
                    foreach (DataRow dr in _IC.DMIPenEstPayInd.PenEstIndCredElec.Select("ModNo=" + this._modNo.ToString()))
                    {
                        dsPenEstPayInd.PenEstIndCredElecRow _dr = (dsPenEstPayInd.PenEstIndCredElecRow)dr;
                        if (!txnNos.Contains(_dr.TxnNo))
                            _dr.Delete();
                    }
                }
                else if (_penTranType == PenTranType.existingPen)
                {
                    txnNos.Clear();
                    foreach (PenaltySystemData.TransSelectedRow tsrow in this._txnSelected)
                    {
                        txnNos.Add(tsrow.TxnNo);
                        if (_IC.DMIPenEstPayInd.PenEstIndExistPen.FindByModNoTxnNo(this._modNo, tsrow.TxnNo) == null)
                            _IC.DMIPenEstPayInd.PenEstIndExistPen.AddPenEstIndExistPenRow(this._modNo, tsrow.TxnNo);
                    }
                    foreach (DataRow dr in _IC.DMIPenEstPayInd.PenEstIndExistPen.Select("ModNo=" + this._modNo.ToString()))
                    {
                        dsPenEstPayInd.PenEstIndExistPenRow _dr = (dsPenEstPayInd.PenEstIndExistPenRow)dr;
                        if (!txnNos.Contains(_dr.TxnNo))
                            _dr.Delete();
                    }
                    // Rebuilt the same way as the corporate total, from the individual
                    // existing-penalty links.
                    this._existingPenalties = 0;
                    DataRow[] rows = _IC.DMIPenEstPayInd.PenEstIndExistPen.Select("ModNo=" + _modNo.ToString(), "", DataViewRowState.CurrentRows);
                    for (int i = 0; i < rows.Length; i++)
                    {
                        dsPenEstPayInd.PenEstIndExistPenRow _dr = (dsPenEstPayInd.PenEstIndExistPenRow)rows[i];
                        _existingPenalties += this._txntable.FindByModNoTxnNo(_modNo, _dr.TxnNo).TxnAMT;
                    }
                }
                else if (_penTranType == PenTranType.fuelCred)
                {
                    txnNos.Clear();
                    foreach (PenaltySystemData.TransSelectedRow tsrow in this._txnSelected)
                    {
                        txnNos.Add(tsrow.TxnNo);
                        if (_IC.DMIPenEstPayInd.PenEstIndFuel.FindByModNoTxnNo(this._modNo, tsrow.TxnNo) == null)
                            _IC.DMIPenEstPayInd.PenEstIndFuel.AddPenEstIndFuelRow(this._modNo, tsrow.TxnNo);
                    }
                    foreach (DataRow dr in _IC.DMIPenEstPayInd.PenEstIndFuel.Select("ModNo=" + _modNo.ToString()))
                    {
                        dsPenEstPayInd.PenEstIndFuelRow _dr = (dsPenEstPayInd.PenEstIndFuelRow)dr;
                        if (!txnNos.Contains(_dr.TxnNo))
                            _dr.Delete();
                    }
                }
                else if (_penTranType == PenTranType.withholding)
                {
                    txnNos.Clear();
                    foreach (PenaltySystemData.TransSelectedRow tsrow in this._txnSelected)
                    {
                        txnNos.Add(tsrow.TxnNo);
                        if (_IC.DMIPenEstPayInd.PenEstIndWith.FindByModNoTxnNo(this._modNo, tsrow.TxnNo) == null)
                            _IC.DMIPenEstPayInd.PenEstIndWith.AddPenEstIndWithRow(this._modNo, tsrow.TxnNo);
                    }
                    foreach (DataRow dr in _IC.DMIPenEstPayInd.PenEstIndWith.Select("ModNo=" + _modNo.ToString()))
                    {
                        dsPenEstPayInd.PenEstIndWithRow _dr = (dsPenEstPayInd.PenEstIndWithRow)dr;
                        if (!txnNos.Contains(_dr.TxnNo))
                            _dr.Delete();
                    }
                }
            }
        }

        /// <summary>
        /// Checks and links failure-to-deposit credits. It returns false as soon as a selected
        /// amount is positive, which stops the save; rows met before that one already have link
        /// rows added. When every amount is zero or negative, links are synchronised as in the
        /// other families and true is returned. Amounts -100 and -50 pass; -100 then 25 fails at
        /// the second row.
        /// </summary>
        private bool UpdatePenaltyDataFTD()
        {

            bool allCredits = true;
            List<int> txnNos = new List<int>();
            txnNos.Clear();
            foreach (PenaltySystemData.TransSelectedRow tsrow in this._txnSelected)
            {
                if (tsrow.TxnAmount > 0)
                {
                    allCredits = false;
                    return allCredits;
                }
                txnNos.Add(tsrow.TxnNo);
                if(_IC.DMIPenFTD.PenFTDCredit.FindByModNoPenNoCalcNoTxnNo(this._modNo, this._penNo, this._calcNo, tsrow.TxnNo) == null)
                    _IC.DMIPenFTD.PenFTDCredit.AddPenFTDCreditRow(this._modNo, this._penNo, this._calcNo, tsrow.TxnNo, 0, 0);
            }
            // Deletes this calculation's links whose TxnNo was not selected; this is reached only
            // when every amount passed.
            foreach (DataRow dr in _IC.DMIPenFTD.PenFTDCredit.Select("ModNo=" + this._modNo.ToString() + " and PenNo=" + this._penNo.ToString() + " and CalcNo=" + this._calcNo.ToString()))
            {
                dsPenFTD.PenFTDCreditRow tmprow = (dsPenFTD.PenFTDCreditRow)dr;
                if (!txnNos.Contains(tmprow.TxnNo))
                    tmprow.Delete();
            }
            return allCredits;
        }
        /// <summary>
        /// Rebuilds selectable from every selected range of the available grid, reading each row's
        /// TxnNo from hidden column 1. Overlapping ranges add a TxnNo only once, so ranges over
        /// rows 2-3 and 3-5 yield the TxnNos of rows 2 to 5. The Select button state is set inside
        /// the range loop, so it reflects the list after the last range.
        /// </summary>
        private void GridAvailTrans_SelectionChanged(object sender, FarPoint.Win.Spread.SelectionChangedEventArgs e)
        {
            FarPoint.Win.Spread.Model.CellRange[] cr;
            cr = this.GridAvailTrans_Sheet1.GetSelections();
            selectable.Clear();

            foreach (FarPoint.Win.Spread.Model.CellRange s in cr)
            {
                for (int i = 0; i < s.RowCount; i++)
                {
                    if (!this.selectable.Contains((int)GridAvailTrans.ActiveSheet.Cells[s.Row + i, _colTxnNo].Value))
                        this.selectable.Add((int)GridAvailTrans.ActiveSheet.Cells[s.Row + i, _colTxnNo].Value);
                }
                if (selectable.Count > 0)
                    btnAdd.Enabled = true;
                else
                    btnAdd.Enabled = false;
            }
        }

        /// <summary>
        /// Same rebuild for the lower grid into selected, with Remove enabled after the loop when
        /// anything is chosen.
        /// </summary>
        private void GridSelectedTrans_SelectionChanged(object sender, FarPoint.Win.Spread.SelectionChangedEventArgs e)
        {
            FarPoint.Win.Spread.Model.CellRange[] cr;
            cr = this.GridSelectedTrans_Sheet1.GetSelections();
            selected.Clear();

            foreach (FarPoint.Win.Spread.Model.CellRange s in cr)
            {
                for (int i = 0; i < s.RowCount; i++)
                {
                    if (!this.selected.Contains((int)GridSelectedTrans.ActiveSheet.Cells[s.Row + i, _colTxnNo].Value))
                        this.selected.Add((int)GridSelectedTrans.ActiveSheet.Cells[s.Row + i, _colTxnNo].Value);
                }

            }
            if (selected.Count > 0)
                btnRemove.Enabled = true;
            else
                btnRemove.Enabled = false;

        }

        /// <summary>
        /// Creates a blank transcript row for this module with the New Txn code, links it as
        /// selected and puts the cursor on it for entry. TranType, ReduceGATT and SuspCD come from
        /// the static tran code row, which must exist for the code.
        /// </summary>
        private void btnAddTran_Click(object sender, EventArgs e)
        {
            if (this._modNo == 0)
                return;
            dsModule.TranscriptRow newRow = _txntable.NewTranscriptRow();
            newRow.ModNo = _modNo;
            // Select with a descending sort returns the highest TxnNo first, so the new TxnNo is
            // one above it; an empty copy starts at 1.
            if (_txntable.Count > 0) //if transcript has existing rows, get max TxnNo and increment
                newRow.TxnNo = (int)_txntable.Select("", "TxnNo desc")[0]["TxnNo"] + 1;
            else
                newRow.TxnNo = 1;
            // Added is 1 when the application marks added transactions, else 0.
            newRow.Added = (this._ind.MarkAddTxns ? 1 : 0);
            newRow.TranCD = _newTxnCode;
            //Generate new ref no
            int refNo = 0;
            if (_txntable.Select("ModNo=" + this._modNo.ToString()).Length > 0)
            {
                refNo = (int)this._txntable.Select("ModNo=" + _modNo.ToString(), "RefNo desc")[0]["RefNo"];
                // From 50000 upward the reference steps by 1 and stops at 99999. Below 50000 it
                // rounds up to the next multiple of 10, or adds 10 when already a multiple. So 47
                // gives 50, 50 gives 60, 50012 gives 50013 and 99999 stays 99999; an empty module
                // starts at 10.
                if (refNo >= 50000)
                {
                    refNo += 1;
                    if (refNo > 99999)
                        refNo = 99999;
                }
                else
                {
                    if (refNo % 10 > 0)
                        refNo = (int)Math.Ceiling((double)refNo / 10.0) * 10; //round up to next 10
                    else
                        refNo += 10; //increment refno by 10
                }
            }
            else
                refNo = 10;
            newRow.RefNo = refNo;
            StaticINData.TranCodeRow trancodeRow = this._ind.StaticINData.TranCode.FindByTranCD(newRow.TranCD);
            newRow.TranType = trancodeRow.TranType;
            newRow.ReduceGATT = trancodeRow.GATTWD;
            newRow.SuspCD = trancodeRow.SuspCD;
            
            // Recorded as new, so GridSelectedTrans_Leave can drop the row if it is left blank.
            _newTrans.Add(newRow.TxnNo);
            _txntable.AddTranscriptRow(newRow);
            // The row shows "Added" as its reference text and carries _quarterSelect, so it lands
            // in the current installment. Its adjustment date is then cleared so that cell starts
            // blank.
            _txnSelected.AddTransSelectedRow(newRow.ModNo, newRow.TxnNo, "Added", newRow.TranCD, trancodeRow.sDesc, DataUtil.IntDateToDateTime(newRow.TxnDT), DataUtil.IntDateToDateTime(newRow.SuspDT), DataUtil.IntDateToDateTime(newRow.AdjDT), newRow.RefNo, _quarterSelect, newRow.TxnAMT);
            _txnSelected.FindByModNoTxnNo(newRow.ModNo, newRow.TxnNo).SetAdjDtNull();
            if (_quarterSelect != 0)
            {
                _txnSelectedByQuarter.AddTransSelectedRow(newRow.ModNo, newRow.TxnNo, "Added", newRow.TranCD, trancodeRow.sDesc, DataUtil.IntDateToDateTime(newRow.TxnDT), DataUtil.IntDateToDateTime(newRow.SuspDT), DataUtil.IntDateToDateTime(newRow.AdjDT), newRow.RefNo, _quarterSelect, newRow.TxnAMT);
                _txnSelectedByQuarter.FindByModNoTxnNo(newRow.ModNo, newRow.TxnNo).SetAdjDtNull();
            }
            _txnSelected.AcceptChanges();
            _txnSelectedByQuarter.AcceptChanges();
            _dataChanged = true;
            btnSave.Enabled = true;
            btnRemAll.Enabled = true;
            // The new row is shaded, its reference text is kept in the cell's Tag, and the cell
            // gets a plain text type.
            foreach (FarPoint.Win.Spread.Row dr in GridSelectedTrans_Sheet1.Rows)
            {
                if ((int)GridSelectedTrans_Sheet1.Cells[dr.Index, _colTxnNo].Value == newRow.TxnNo)
                {
                    GridSelectedTrans_Sheet1.Rows[dr.Index].BackColor = Color.LightGray;
                    GridSelectedTrans_Sheet1.Cells[dr.Index, _colRefNoString].Tag = GridSelectedTrans_Sheet1.Cells[dr.Index, _colRefNoString].Value;
                    FarPoint.Win.Spread.CellType.TextCellType tmpcell = new FarPoint.Win.Spread.CellType.TextCellType();
                    GridSelectedTrans_Sheet1.Cells[dr.Index, _colRefNoString].CellType = tmpcell;
                }
            }
            // The new RefNo is above every other reference of the module unless capped at 99999.
            // So after sorting, the new row is normally last, where the active cell lands on the
            // date column and the grid scrolls.
            GridSelectedTrans_Sheet1.SortRows(_colRefNoInt, true, false);
            SetGridRowWidthAndLocking();
            GridSelectedTrans_Sheet1.SetActiveCell(GridSelectedTrans_Sheet1.RowCount - 1, 5);
            GridSelectedTrans.ShowRow(0, GridSelectedTrans_Sheet1.RowCount - 1, VerticalPosition.Bottom);
            // Focus moves to the grid so typing starts on the new row's date.
            GridSelectedTrans.Focus();
        }

        /// <summary>
        /// Applies amount edits from the lower grid; date columns return early because
        /// ctdt_dateChange handles them. The code's DBCR forces the sign: 1 makes the amount
        /// positive, 2 negative, and anything else keeps it. 250 typed for a code with DBCR 2 is
        /// stored as -250 in _txnSelected, the quarter copy and the transcript copy.
        /// </summary>
        private void GridSelectedTrans_Change(object sender, ChangeEventArgs e)
        {
            if (e.Column == _colTxnDate || e.Column == _colAdjDate)
                return;
            int txnNo = (int)GridSelectedTrans_Sheet1.Cells[e.Row, _colTxnNo].Value;
            PenaltySystemData.TransSelectedRow tsrow = this._txnSelected.FindByModNoTxnNo(_modNo, txnNo);
            PenaltySystemData.TransSelectedRow tsrow1 = this._txnSelectedByQuarter.FindByModNoTxnNo(_modNo, txnNo);
            if (e.Column == _colSelTxnAmt)
            { 
                // An empty amount cell counts as 0.
                double amt = (GridSelectedTrans_Sheet1.Cells[e.Row, _colSelTxnAmt].Value == null ? 0.0 : (double)GridSelectedTrans_Sheet1.Cells[e.Row, _colSelTxnAmt].Value);
                int dbcr = DataUtil.TranCodeFiter(tsrow.TranCD).DBCR;
                if (dbcr == 1)
                    amt = Math.Abs(amt);
                else if (dbcr == 2)
                    amt = -Math.Abs(amt);
                tsrow.TxnAmount = amt;
                if (tsrow1 != null)
                { 
                    if (dbcr == 1)
                        amt = Math.Abs(amt);
                    else if (dbcr == 2)
                        amt = -Math.Abs(amt);
                    tsrow1.TxnAmount = amt;
                }
                // The transcript copy gets the signed amount and keeps it pending for the save
                // check.
                this._txntable.FindByModNoTxnNo(_modNo, txnNo).TxnAMT = amt;
            }
            this._txnSelected.AcceptChanges();
            this._txnSelectedByQuarter.AcceptChanges();
            btnSave.Enabled = true;
            SetGridRowWidthAndLocking();
            _dataChanged = true;
        }

        /// <summary>
        /// On leaving the lower grid, drops each New Txn row still blank: a zero amount as judged
        /// by DataUtil.CompareDoubles, with no adjustment or transaction date. Editing is cancelled
        /// first, then the row is removed from the quarter copy, the transcript copy and
        /// _txnSelected.
        /// </summary>
        private void GridSelectedTrans_Leave(object sender, EventArgs e)
        {
            this._txnSelected.AcceptChanges();
            foreach (DataRow _dr in this._txnSelected.Select())
            {
                PenaltySystemData.TransSelectedRow tsrow = (PenaltySystemData.TransSelectedRow)_dr;
                if (this._newTrans.Contains(tsrow.TxnNo) && (DataUtil.CompareDoubles(tsrow.TxnAmount, 0.0) && tsrow.IsAdjDtNull() && tsrow.IsTxnDtNull()))
                {
                    GridSelectedTrans.CancelCellEditing();
                    PenaltySystemData.TransSelectedRow tqrow = this._txnSelectedByQuarter.FindByModNoTxnNo(tsrow.ModNo, tsrow.TxnNo);
                    if (tqrow != null)
                        tqrow.Delete();
                    if (this._txntable.FindByModNoTxnNo(tsrow.ModNo, tsrow.TxnNo) != null)
                        this._txntable.FindByModNoTxnNo(tsrow.ModNo, tsrow.TxnNo).Delete();
                    tsrow.Delete();
                    btnSave.Enabled = true;
                }
            }
            this._txnSelected.AcceptChanges();
            SetGridRowWidthAndLocking();

        }

        private void GridAvailTrans_CellDoubleClick(object sender, FarPoint.Win.Spread.CellClickEventArgs e)
        {

        }

        private void GridSelectedTrans_CellDoubleClick(object sender, FarPoint.Win.Spread.CellClickEventArgs e)
        {

        }

        /// <summary>
        /// Keeps the user in a cell holding a bad date by setting NewRow and NewColumn back to the
        /// cell being left. Two checks run: first the flag set by the date cell type, then
        /// DataUtil.CheckSpeadDateRange on the cell value. The range check's text is shown for any
        /// result other than "Ok" or "Blank".
        /// </summary>
        private void GridSelectedTrans_LeaveCell(object sender, FarPoint.Win.Spread.LeaveCellEventArgs e)
        {
            if (_dateError)
            {
                DMIMessageBox.Show(this, "Invalid Date.", "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.NewColumn = e.Column;
                e.NewRow = e.Row;
                this._dateError = false;

            }
            string dateCheck = DataUtil.CheckSpeadDateRange(GridSelectedTrans_Sheet1.Cells[e.Row, e.Column].Value);
            if (dateCheck != "Ok" && dateCheck != "Blank")
            {
                DMIMessageBox.Show(this, "Invalid Date: " + dateCheck, "Invalid Date", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.NewColumn = e.Column;
                e.NewRow = e.Row;
                this._dateError = false;
            }
        }

        /// <summary>
        /// A right click on a date column highlights the cell and opens a date picker at the
        /// cursor, seeded with the cell's value when it is a DateTime. The chosen date is written
        /// as a short date string, and the cell's colour is restored whatever the answer.
        /// </summary>
        private void GridSelectedTrans_CellClick(object sender, FarPoint.Win.Spread.CellClickEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                if (this.GridSelectedTrans_Sheet1.Columns[e.Column].CellType is DMIDateTimeCellType)
                {
                    Color hold = GridSelectedTrans_Sheet1.Cells[e.Row, e.Column].BackColor;
                    GridSelectedTrans_Sheet1.Cells[e.Row, e.Column].BackColor = Color.LightGreen;
                    IxdaRix.DatePickerfrm dlg = new IxdaRix.DatePickerfrm();
                    object cellvalue = GridSelectedTrans_Sheet1.Cells[e.Row, e.Column].Value;
                    if (cellvalue != null)
                    {
                        if (cellvalue.GetType() == typeof(DateTime))
                        {
                            dlg.monthCalendar1.SetDate((DateTime)cellvalue);
                        }
                    }
                    dlg.StartPosition = FormStartPosition.Manual;
                    dlg.Location = Cursor.Position;
                    dlg.ShowDialog(this);
                    if (dlg.DialogResult == DialogResult.OK)
                    {
                        GridSelectedTrans_Sheet1.Cells[e.Row, e.Column].Value = dlg.selectedDate.ToShortDateString();
                    }
                    GridSelectedTrans_Sheet1.Cells[e.Row, e.Column].BackColor = hold;
                }
            }
        }

        /// <summary>
        /// Remembers a date cell's value on entry through DataUtil.LoadPreDate, which also receives
        /// the previously held value.
        /// </summary>
        private void GridSelectedTrans_EnterCell(object sender, FarPoint.Win.Spread.EnterCellEventArgs e)
        {
            if (this.GridSelectedTrans_Sheet1.Columns[e.Column].CellType is DMIDateTimeCellType)
                preDate = DataUtil.LoadPreDate(GridSelectedTrans_Sheet1.Cells[e.Row, e.Column].Value, preDate);
        }

        /// <summary>
        /// Escape on a date column writes back the value saved on EnterCell, passed through
        /// DataUtil.CheckSpreadpreDate.
        /// </summary>
        private void GridSelectedTrans_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                if (this.GridSelectedTrans_Sheet1.ActiveColumn.CellType is DMIDateTimeCellType)
                    this.GridSelectedTrans_Sheet1.ActiveCell.Value = DataUtil.CheckSpreadpreDate(preDate);
            }
        }



    }

}
