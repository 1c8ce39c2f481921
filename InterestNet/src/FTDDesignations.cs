/*
 * Lets a user assign deposit credits to liabilities and shortfall makeups on three spreadsheet
 * grids, and holds the results in working DataTables. The host sets IC, FTDProcs and the source
 * tables, then calls LoadControl. LoadControl rebuilds the credit, liability and designation
 * tables and runs ReCalcDesgRecordAmts to spread each credit over its designations. The AmtLeft
 * columns of _dtCredGrid and _dtLiabGrid are the shared running balances: designating lowers them
 * directly, while removing resets them to full and recalculates every designation. Saving and
 * discarding go to the host through the SaveDesg, Close and CancelExit events, and the host reads
 * the result from dtDesgUnsorted.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DMICustomMessageBox;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Model;

namespace InterestNet
{
    /// <summary>
    /// The screen for assigning deposit credits to liability periods and shortfall makeups. Working
    /// copies of credits, liabilities and designations are kept in DataTables, and the host saves
    /// or discards them through the events.
    /// </summary>
    public class FTDDesignations : UserControl
    {
        /// <summary>
        /// Credits grid columns. TxnNo is hidden and keys a row to _dtCredGrid.
        /// </summary>
        private const int _colCredTxnNo = 0;
        /// <summary>
        /// The credit column indexes follow the column order of _dtCredGrid as CreateTables builds
        /// it. grdCredits is bound to that table with automatic headings and cell types turned off,
        /// so these indexes must stay in step with that order. The cell types, widths and every
        /// cell read in btnDesignate_Click all depend on them.
        /// </summary>
        private const int _colCredTC = 1;
        private const int _colCredTxnDT = 2;
        private const int _colCredTxnAmt = 3;
        private const int _colCredOverDT = 4;
        private const int _colCredAmtLeft = 5;
        /// <summary>
        /// Liabilities grid columns, in the same order as _dtLiabGrid in CreateTables. This grid is
        /// not bound. RePopLiabGrid writes each cell by these indexes, and column 4 holds the
        /// hidden ShortInd that btnDesignate_Click reads back to tell a shortfall makeup from a
        /// regular liability.
        /// </summary>
        private const int _colLiabPerEnd = 0;
        private const int _colLiabAmt = 1;
        private const int _colLiabDueDT = 2;
        private const int _colLiabAmtLeft = 3;
        private const int _colLiabShortInd = 4;
        /// <summary>
        /// Designations grid columns. Columns 8 to 11 are hidden and hold the key used to find a
        /// row in _dtDesgUnsorted.
        /// </summary>
        private const int _colDesgTC = 0;
        private const int _colDesgTxnDT = 1;
        private const int _colDesgTxnAmt = 2;
        private const int _colDesgOverDT = 3;
        private const int _colDesgAmt = 4;
        private const int _colDesgPerEnd = 5;
        private const int _colDesgDueDT = 6;
        private const int _colDesgLiabAmt = 7;
        private const int _colDesgHardInd = 8;
        private const int _colDesgShortInd = 9;
        private const int _colDesgTxnNo = 10;
        private const int _colDesgSortDT = 11;

        /// <summary>
        /// SaveData returns an int, but both places that raise SaveDesg ignore the result.
        /// FindOptClicked lets the host map a screen point to one of its own controls, which is
        /// then handed to Close.
        /// </summary>
        public delegate void CancelExitDlgt(UserControl ctrl);
        public delegate void CloseDlgt(Control ctrl);
        public delegate Control FindOptClicked(Point mp);
        public delegate int SaveData();

        /// <summary>
        /// SaveDesg is raised by the save button and by a Yes in the unsaved-changes prompt, and
        /// Close follows each save or discard. CancelExit is raised only when that prompt is
        /// cancelled.
        /// </summary>
        public event FindOptClicked findOpt;
        public event SaveData SaveDesg;
        public event CancelExitDlgt CancelExit;
        public event CloseDlgt Close;

        private InterestNetSingleton.IntNetAppObj _ind;
        private IntNetCtrls _IC;
        private FTDPenaltyProcs _ftdProcs;
        /// <summary>
        /// Written through DataChanged, which keeps the save button's Enabled state in line with
        /// it.
        /// </summary>
        private bool _dataChanged;
        private int _penaltyNo;
        private int _calcNo;
        private int _modNo;
        /// <summary>
        /// Passed to FTDPenaltyProcs when the liability table is built.
        /// </summary>
        private int _depositorStatus;
        /// <summary>
        /// Working copy of the credits, one row per credit, keyed by TxnNo. AmtLeft holds the
        /// credit still free to designate, as a negative number that moves up toward zero.
        /// LoadControl creates the table anew each time and binds grdCredits to it.
        /// </summary>
        private DataTable _dtCredGrid;
        /// <summary>
        /// Working copy of the liabilities, filled by FTDPenaltyProcs. AmtLeft is positive and
        /// moves down toward zero. Rows with a nonzero ShortInd are shortfall makeups, which have
        /// no cap and show a label in place of their amounts.
        /// </summary>
        private DataTable _dtLiabGrid;
        /// <summary>
        /// The designations being edited, with DesgAmt negative like the credit it comes from.
        /// Every edit ends with AcceptChanges, so row states never show what changed since the
        /// load.
        /// </summary>
        private DataTable _dtDesgUnsorted;
        /// <summary>
        /// Credits supplied by the host and only read here. TxnNo, TranCode, TxnDate, TxnAmt and
        /// OverrideDate are used to build _dtCredGrid and to look up the credit behind each stored
        /// designation.
        /// </summary>
        private DataTable _dtCreditsFromGeneral;
        private DataTable _dtROFTFromGeneral;
        private DataTable _dtMakeupDates;
        /// <summary>
        /// Stored designations supplied by the host. Only its current rows are read, to seed
        /// _dtDesgUnsorted. Edits made on this screen go into _dtDesgUnsorted, not back into this
        /// table.
        /// </summary>
        private TypedDataSets.dsPenFTD.PenFTDDesgDataTable _dtDesgFromGeneral;
        /// <summary>
        /// Column header height for all three grids. The 31 is only a starting value; the
        /// constructor replaces it with the sizer label's height.
        /// </summary>
        private int _grdHdrHeight = 31;

        private IContainer components;
        private Panel pnlTop;
        private Button btnDesgCancel;
        private Button btnDesgSave;
        private Label lblLiabilities;
        private FpSpread grdLiabilities;
        private SheetView grdLiabilities_Sheet1;
        private Label lblCredits;
        private FpSpread grdCredits;
        private SheetView grdCredits_Sheet1;
        private Panel pnlBottom;
        private Panel pnlOpt;
        private RadioButton rdoSpecific;
        private RadioButton rdoAutomatic;
        private Label lblDirections;
        public IxdaRix.NumericTextBox txtAmount;
        private Button btnRemoveAll;
        private Button btnRemove;
        private FpSpread grdDesignations;
        private SheetView grdDesignations_Sheet1;
        private Button btnDesignate;
        private Panel pnlDesgBoundary;
        private ToolTip toolTip1;
        private Splitter splitter1;
        /// <summary>
        /// These three labels are read only for their sizes, which become the grids' column widths,
        /// row heights and header height. Because they are ordinary controls on a font-scaled form,
        /// any scaling applied to the form reaches them too, and through them the grids.
        /// </summary>
        private Label col51h17sizer;
        private Label col67sizer;
        private Label col88h31sizer;

        /// <summary>
        /// Must be set before the control loads. _IC is dereferenced without a null check in
        /// FTDDesignations_Load, in the Cancel path of validation, and for every message shown by
        /// the designate and remove buttons.
        /// </summary>
        public IntNetCtrls IC
        {
            get { return _IC; }
            set { _IC = value; }
        }

        /// <summary>
        /// Kept out of designer serialization. It must be set before LoadControl, which asks it to
        /// build the liability table.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FTDPenaltyProcs FTDProcs
        {
            get { return _ftdProcs; }
            set { _ftdProcs = value; }
        }

        public int PenaltyNo
        {
            get { return _penaltyNo; }
            set { _penaltyNo = value; }
        }

        public int CalcNo
        {
            get { return _calcNo; }
            set { _calcNo = value; }
        }

        public int ModNo
        {
            get { return _modNo; }
            set { _modNo = value; }
        }

        public int DepositorStatus
        {
            get { return _depositorStatus; }
            set { _depositorStatus = value; }
        }

        /// <summary>
        /// The source tables, dtMakeupDates and dtDesgFromGeneral must all be set before
        /// LoadControl, which reads them or passes them on while building the working tables.
        /// </summary>
        public DataTable dtCreditsFromGeneral
        {
            get { return _dtCreditsFromGeneral; }
            set { _dtCreditsFromGeneral = value; }
        }

        public DataTable dtROFTFromGeneral
        {
            get { return _dtROFTFromGeneral; }
            set { _dtROFTFromGeneral = value; }
        }

        public DataTable dtMakeupDates
        {
            get { return _dtMakeupDates; }
            set { _dtMakeupDates = value; }
        }

        /// <summary>
        /// The save button's Enabled state always follows this flag. FTDDesignations_Validating
        /// tests the button, not the field.
        /// </summary>
        public bool DataChanged
        {
            get { return _dataChanged; }
            set
            {
                _dataChanged = value;
                if (_dataChanged)
                    btnDesgSave.Enabled = true;
                else
                    btnDesgSave.Enabled = false;
            }
        }

        public TypedDataSets.dsPenFTD.PenFTDDesgDataTable dtDesgFromGeneral
        {
            get { return _dtDesgFromGeneral; }
            set { _dtDesgFromGeneral = value; }
        }

        /// <summary>
        /// CreateTables replaces this table on every LoadControl, so a table assigned before that
        /// call is discarded. After edits, the host reads the current designations here.
        /// </summary>
        public DataTable dtDesgUnsorted
        {
            get { return _dtDesgUnsorted; }
            set { _dtDesgUnsorted = value; }
        }

        /// <summary>
        /// Builds the layout and applies the shared icon and font sizing. It then gives all three
        /// grids the same plain look: the interface and scroll bar renderers are removed, the
        /// headers and corner get plain renderers with visual styles off, and the area past the
        /// last row is white.
        /// </summary>
        public FTDDesignations()
        {
            InitializeComponent();
            ButtonIconsizer.SizeIcons(this);
            ButtonIconsizer.SetFontSize(this);
            // The sizer labels are read after InitializeComponent and the ButtonIconsizer calls,
            // so grid widths and heights follow any scaling those apply.
            _grdHdrHeight = col88h31sizer.Height;
            _ind = InterestNetSingleton.IntNetAppObj.Instance;

            grdCredits.InterfaceRenderer = null;
            grdCredits.FocusRenderer = new DefaultFocusIndicatorRenderer();
            grdCredits.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new ColumnHeaderRenderer();
            grdCredits.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;
            grdCredits.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new CornerRenderer();
            ((FpScrollBar)grdCredits.HorizontalScrollBar).Renderer = null;
            ((FpScrollBar)grdCredits.VerticalScrollBar).Renderer = null;
            grdCredits_Sheet1.GrayAreaBackColor = Color.White;
            // Automatic sizing, cell types and headings are off so that binding a DataTable keeps
            // the widths, cell types and headers set in the Grid*Setup methods.
            grdCredits_Sheet1.DataAutoSizeColumns = false;
            grdCredits_Sheet1.DataAutoCellTypes = false;
            grdCredits_Sheet1.DataAutoHeadings = false;

            grdLiabilities.InterfaceRenderer = null;
            grdLiabilities.FocusRenderer = new DefaultFocusIndicatorRenderer();
            grdLiabilities.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new ColumnHeaderRenderer();
            grdLiabilities.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;
            grdLiabilities.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new CornerRenderer();
            ((FpScrollBar)grdLiabilities.HorizontalScrollBar).Renderer = null;
            ((FpScrollBar)grdLiabilities.VerticalScrollBar).Renderer = null;
            grdLiabilities_Sheet1.GrayAreaBackColor = Color.White;
            grdLiabilities_Sheet1.DataAutoSizeColumns = false;
            grdLiabilities_Sheet1.DataAutoCellTypes = false;
            grdLiabilities_Sheet1.DataAutoHeadings = false;

            grdDesignations.InterfaceRenderer = null;
            grdDesignations.FocusRenderer = new DefaultFocusIndicatorRenderer();
            grdDesignations.ActiveSheet.ColumnHeader.DefaultStyle.Renderer = new ColumnHeaderRenderer();
            grdDesignations.ActiveSheet.ColumnHeader.DefaultStyle.VisualStyles = FarPoint.Win.VisualStyles.Off;
            grdDesignations.ActiveSheet.SheetCorner.DefaultStyle.Renderer = new CornerRenderer();
            ((FpScrollBar)grdDesignations.HorizontalScrollBar).Renderer = null;
            ((FpScrollBar)grdDesignations.VerticalScrollBar).Renderer = null;
            grdDesignations_Sheet1.GrayAreaBackColor = Color.White;
            grdDesignations_Sheet1.DataAutoSizeColumns = false;
            grdDesignations_Sheet1.DataAutoCellTypes = false;
            grdDesignations_Sheet1.DataAutoHeadings = false;
        }

        /// <summary>
        /// Runs when focus leaves the control. An enabled save button counts as unsaved changes.
        /// The cursor position is read now to find which control the user clicked, and that control
        /// is passed to Close so the host can move to it.
        /// </summary>
        private void FTDDesignations_Validating(object sender, CancelEventArgs e)
        {
            // The cursor is read before the prompt appears. findOpt therefore sees the point the
            // user clicked to leave this control, not the spot where a dialog button was pressed.
            Point mousePos = Cursor.Position;
            Control clickedCtrl = null;
            if (findOpt != null)
                clickedCtrl = findOpt(mousePos);

            if (btnDesgSave.Enabled)
            {
                // The sender is cast to this type. The cast holds because InitializeComponent
                // attaches the handler only to this control's own Validating event.
                FTDDesignations ctrl = (FTDDesignations)sender;
                // Whether the prompt shows depends only on the save button being enabled, which
                // DataChanged and FTDDesignations_Leave control.
                DialogResult result = DMIMessageBox.Show(this, "Save changes?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    // SaveDesg, Close and CancelExit are raised without a null check, so the host
                    // must subscribe to them. findOpt may stay unset.
                    SaveDesg();
                    Close(clickedCtrl);
                    return;
                }
                if (result == DialogResult.No)
                {
                    // Clearing the flag disables save, so a later validation does not prompt
                    // again.
                    DataChanged = false;
                    Close(clickedCtrl);
                    return;
                }
                // Cancel keeps the user here. The host is told through CancelExit, the parent is
                // tagged when present, and focus returns to this control.
                CancelExit(ctrl);
                e.Cancel = true;
                // The tag is set only when the parent is present, so the Cancel path also works
                // without one.
                if (_IC.ParentFailureToDeposit != null)
                    _IC.ParentFailureToDeposit.Tag = "canceled";
                ctrl.Focus();
            }
        }

        /// <summary>
        /// base.OnValidating raises the Validating handlers, and Cancel is cleared after they run.
        /// The e.Cancel set in FTDDesignations_Validating therefore does not stop the focus change,
        /// and staying on this control depends on CancelExit and the Focus call.
        /// </summary>
        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);
            e.Cancel = false;
        }

        /// <summary>
        /// Runs when focus leaves. It can only turn the save button on from the flag, never off, so
        /// an enabled button survives a change of focus.
        /// </summary>
        private void FTDDesignations_Leave(object sender, EventArgs e)
        {
            if (DataChanged)
                btnDesgSave.Enabled = true;
        }

        /// <summary>
        /// Order matters. The tables are created fresh, and credits and liabilities are filled
        /// before the designations, because loading the designations consumes their AmtLeft.
        /// AcceptChanges runs afterwards, so the reduced AmtLeft values become the unchanged
        /// baseline.
        /// </summary>
        public void LoadControl()
        {
            CreateTables();
            PopulateCreditsGridTable();
            PopulateLiabGridTable();
            PopulateDesgGridTempTable();
            _dtCredGrid.AcceptChanges();
            _dtLiabGrid.AcceptChanges();
            // Only grdCredits is bound. The liabilities grid is filled cell by cell inside
            // GridLiabSetup, through RePopLiabGrid, and the designations grid by PopulateDesgGrid.
            grdCredits.DataSource = _dtCredGrid;
            GridCreditsSetup();
            GridLiabSetup();
            GridDesgSetup();
            // PopulateDesgGrid writes into the twelve columns that GridDesgSetup creates, so it
            // must run after that setup.
            PopulateDesgGrid();

            // The first row of each grid is made active so Designate and Remove have a row without
            // a click. Both read ActiveRowIndex.
            if (grdCredits_Sheet1.RowCount > 0)
            {
                grdCredits_Sheet1.SetActiveCell(0, 0);
                BaseSheetSelectionModel credSel = (BaseSheetSelectionModel)grdCredits_Sheet1.Models.Selection;
                credSel.SetSelection(0, 0, 1, 1);
            }
            if (grdLiabilities_Sheet1.RowCount > 0)
            {
                grdLiabilities_Sheet1.SetActiveCell(0, 0);
                BaseSheetSelectionModel liabSel = (BaseSheetSelectionModel)grdLiabilities_Sheet1.Models.Selection;
                liabSel.SetSelection(0, 0, 1, 1);
            }
            if (grdDesignations_Sheet1.RowCount > 0)
            {
                grdDesignations_Sheet1.SetActiveCell(0, 0);
                BaseSheetSelectionModel desgSel = (BaseSheetSelectionModel)grdDesignations_Sheet1.Models.Selection;
                desgSel.SetSelection(0, 0, 1, 1);
            }
        }

        /// <summary>
        /// Refills _dtCredGrid from the host's credits, one row per credit, in source order. The
        /// grid is unbound and its cells cleared before the table is emptied. When called from
        /// LoadControl the table is brand new, so the reject, clear and accept steps find nothing
        /// to undo.
        /// </summary>
        private void PopulateCreditsGridTable()
        {
            grdCredits.DataSource = null;
            grdCredits_Sheet1.ClearRange(0, 0, grdCredits_Sheet1.RowCount, grdCredits_Sheet1.ColumnCount, true);
            if (_dtCredGrid.GetChanges() != null)
                _dtCredGrid.RejectChanges();
            _dtCredGrid.Clear();
            _dtCredGrid.AcceptChanges();

            DataRow newRow;
            foreach (DataRow credit in _dtCreditsFromGeneral.Rows)
            {
                newRow = _dtCredGrid.NewRow();
                // These casts require TxnNo and TranCode to be stored as Int32 and TxnAmt as
                // Double; any other stored type throws InvalidCastException.
                newRow["TxnNo"] = (int)credit["TxnNo"];
                newRow["TC"] = (int)credit["TranCode"];
                // Convert.ToDateTime throws on DBNull, so every credit needs a TxnDate.
                newRow["TxnDate"] = Convert.ToDateTime(credit["TxnDate"]);
                newRow["TxnAmt"] = (double)credit["TxnAmt"];
                // OverrideDate is copied as it is. A missing date stays DBNull and shows blank
                // through the date cell type's NullDisplay.
                newRow["OverDate"] = credit["OverrideDate"];
                // Remaining credit starts at the full negative amount. ReCalcDesgRecordAmts then
                // subtracts the existing designations.
                newRow["AmtLeft"] = (double)credit["TxnAmt"];
                _dtCredGrid.Rows.Add(newRow);
            }
        }

        /// <summary>
        /// Unbinds and clears the liabilities grid, then has FTDPenaltyProcs fill _dtLiabGrid from
        /// dtROFTFromGeneral, the depositor status and the makeup dates.
        /// </summary>
        private void PopulateLiabGridTable()
        {
            grdLiabilities.DataSource = null;
            grdLiabilities_Sheet1.ClearRange(0, 0, grdLiabilities_Sheet1.RowCount, grdLiabilities_Sheet1.ColumnCount, true);
            // The liability table is passed by ref, so FTDPenaltyProcs may replace it.
            _ftdProcs.PopulateLiabGridTableForDesgCtrl(ref _dtLiabGrid, _dtROFTFromGeneral, _depositorStatus, _dtMakeupDates);
        }

        /// <summary>
        /// Builds _dtDesgUnsorted from the stored designations in three steps. First each
        /// designation is joined to its credit in a temporary table. Then the rows are copied
        /// across in sorted order under the names the rest of the control uses. Finally the amounts
        /// are recalculated against the fresh credit and liability balances.
        /// </summary>
        private void PopulateDesgGridTempTable()
        {
            // Clone copies only the schema. The added columns carry credit data so rows can be
            // sorted by the credit's effective date.
            DataTable dtTemp = _dtDesgFromGeneral.Clone();
            dtTemp.Columns.Add("TxnDate", Type.GetType("System.DateTime"));
            dtTemp.Columns.Add("OverDate", Type.GetType("System.DateTime"));
            dtTemp.Columns.Add("SortDate", Type.GetType("System.DateTime"));
            dtTemp.Columns.Add("TC", Type.GetType("System.Int32"));
            dtTemp.Columns.Add("TxnAmt", Type.GetType("System.Double"));

            TypedDataSets.dsPenFTD.PenFTDDesgRow desgRow;
            DataRow[] credits;
            DataRow tempRow, unsortedRow;
            foreach (DataRow row in _dtDesgFromGeneral.Select("", "", DataViewRowState.CurrentRows))
            {
                desgRow = (TypedDataSets.dsPenFTD.PenFTDDesgRow)row;
                // CreditTxnNo is an int, so the filter is a plain numeric comparison. If several
                // credits share a TxnNo, only the first one found supplies the dates, code and
                // amount.
                credits = _dtCreditsFromGeneral.Select("TxnNo = " + desgRow.CreditTxnNo.ToString(), "", DataViewRowState.CurrentRows);
                // Designations whose credit is not among the credits passed in are dropped here
                // and never reach the grid.
                if (credits.Length > 0)
                {
                    tempRow = dtTemp.NewRow();
                    tempRow["ModNo"] = desgRow.ModNo;
                    tempRow["PenNo"] = desgRow.PenNo;
                    tempRow["CalcNo"] = desgRow.CalcNo;
                    tempRow["CreditTxnNo"] = desgRow.CreditTxnNo;
                    tempRow["LiabDueDT"] = desgRow.LiabDueDT;
                    tempRow["ShortInd"] = desgRow.ShortInd;
                    tempRow["HardAMT"] = desgRow.HardAMT;
                    tempRow["Amount"] = desgRow.Amount;
                    tempRow["LiabPerEndDT"] = desgRow.LiabPerEndDT;
                    tempRow["TxnDate"] = credits[0]["TxnDate"];
                    tempRow["OverDate"] = credits[0]["OverrideDate"];
                    // SortDate is the override (intended) date when one exists, otherwise the
                    // transaction date.
                    tempRow["SortDate"] = credits[0]["OverrideDate"] != DBNull.Value ? credits[0]["OverrideDate"] : credits[0]["TxnDate"];
                    tempRow["TC"] = (int)credits[0]["TranCode"];
                    tempRow["TxnAmt"] = (double)credits[0]["TxnAmt"];
                    dtTemp.Rows.Add(tempRow);
                }
            }

            // Copying in due date, then SortDate order, fixes the order ReCalcDesgRecordAmts
            // serves rows in. For automatic rows, earlier due dates and earlier credits get credit
            // first.
            foreach (DataRow row in dtTemp.Select("", "LiabDueDT, SortDate", DataViewRowState.CurrentRows))
            {
                // Column names change on the way across: Amount becomes DesgAmt, HardAMT becomes
                // HardAmtInd, CreditTxnNo becomes TxnNo and LiabPerEndDT becomes PerEnd. Every
                // other method reads only the new names.
                unsortedRow = _dtDesgUnsorted.NewRow();
                unsortedRow["TC"] = row["TC"];
                unsortedRow["TxnDate"] = row["TxnDate"];
                unsortedRow["TxnAmt"] = row["TxnAmt"];
                unsortedRow["OverDate"] = row["OverDate"];
                unsortedRow["DesgAmt"] = row["Amount"];
                // Period end and due date are held as int dates in the typed table and converted
                // here.
                unsortedRow["PerEnd"] = DataUtil.IntDateToDateTime((int)row["LiabPerEndDT"]);
                unsortedRow["DateDue"] = DataUtil.IntDateToDateTime((int)row["LiabDueDT"]);
                // Placeholder only. ReCalcDesgRecordAmts fills LiabAmt from the matching
                // liability.
                unsortedRow["LiabAmt"] = 0;
                unsortedRow["HardAmtInd"] = row["HardAMT"];
                unsortedRow["ShortInd"] = row["ShortInd"];
                unsortedRow["TxnNo"] = row["CreditTxnNo"];
                unsortedRow["SortDate"] = row["SortDate"];
                _dtDesgUnsorted.Rows.Add(unsortedRow);
            }

            dtTemp.Dispose();
            // The rows are committed as unchanged before their amounts are recalculated.
            _dtDesgUnsorted.AcceptChanges();
            ReCalcDesgRecordAmts();
        }

        /// <summary>
        /// Rebuilds DesgAmt and LiabAmt of every designation from the AmtLeft values in _dtCredGrid
        /// and _dtLiabGrid, and reduces those AmtLeft values as it goes. Credit and designation
        /// amounts are negative and liability amounts are positive. AmtLeft must start at the full
        /// TxnAmt and LiabAmt (a fresh load, or the reset in btnRemove_Click), or credit already
        /// taken would be taken again.
        /// </summary>
        private void ReCalcDesgRecordAmts()
        {
            // Specific (hard) amounts are applied first
            foreach (DataRow desg in _dtDesgUnsorted.Rows)
            {
                // Specific (hard) rows get their own pass before any automatic row, so they claim
                // their credit first. Within a pass, rows are taken in the order they sit in
                // _dtDesgUnsorted, not in the order the grid shows them.
                if (desg.RowState == DataRowState.Deleted || (int)desg["HardAmtInd"] == 0)
                    continue;

                double amount = 0d;
                // A designation whose credit is not in _dtCredGrid is skipped and kept as it is,
                // not deleted.
                DataRow[] credits = _dtCredGrid.Select("TxnNo = " + desg["TxnNo"].ToString(), "", DataViewRowState.CurrentRows);
                if (credits.Length == 0)
                    continue;

                bool found = false;
                // This row is only a placeholder. It is never added to the table and is replaced
                // when a match is found.
                DataRow liab = _dtLiabGrid.NewRow();
                // The first liability that matches wins. Another row with the same keys never
                // receives credit from this designation.
                foreach (DataRow liabRow in _dtLiabGrid.Rows)
                {
                    // Due dates are compared as full DateTime values, so a time part on either
                    // side prevents a match.
                    if (liabRow.RowState != DataRowState.Deleted && Convert.ToDateTime(liabRow["DateDue"]) == Convert.ToDateTime(desg["DateDue"]))
                    {
                        // A shortfall designation matches the liability row with the same due date
                        // whose PerEnd is DateTime.MinValue. A regular designation must match the
                        // period end exactly. ShortInd must match in both cases.
                        bool perEndMatch = Convert.ToInt32(desg["ShortInd"]) == 0
                            ? Convert.ToDateTime(liabRow["PerEnd"]) == Convert.ToDateTime(desg["PerEnd"])
                            : Convert.ToDateTime(liabRow["PerEnd"]) == DateTime.MinValue;
                        // ShortInd is cast on both sides, so both tables must store it as Int32.
                        if (perEndMatch && (int)liabRow["ShortInd"] == (int)desg["ShortInd"])
                        {
                            found = true;
                            liab = liabRow;
                            break;
                        }
                    }
                }

                if (!found)
                {
                    // No matching liability means the designation is dropped. The AcceptChanges
                    // after the pass removes it for good.
                    desg.Delete();
                }
                else if (DataUtil.CompareDoubles((double)desg["DesgAmt"], 0d) || DataUtil.CompareDoubles((double)credits[0]["AmtLeft"], 0d))
                {
                    // A specific amount of zero, or a credit already used up by earlier rows,
                    // drops the designation.
                    desg.Delete();
                }
                else
                {
                    // Both values are negative, so a DesgAmt below AmtLeft asks for more than is
                    // left and is cut to the remainder. With AmtLeft -500, a DesgAmt of -700
                    // becomes -500, while -200 stays -200.
                    if (Convert.ToDouble(desg["DesgAmt"]) < Convert.ToDouble(credits[0]["AmtLeft"]))
                        amount = (double)credits[0]["AmtLeft"];
                    else
                        amount = (double)desg["DesgAmt"];
                    desg["DesgAmt"] = amount;
                    // LiabAmt is copied from the matched liability so the designations grid can
                    // show the full liability beside the designated amount.
                    desg["LiabAmt"] = liab["LiabAmt"];
                    // A result within 0.009 of zero snaps to zero. -500 - (-200) = -300 stays, but
                    // -500 - (-499.995) = -0.005 becomes 0.
                    credits[0]["AmtLeft"] = Convert.ToDouble(credits[0]["AmtLeft"]) - amount < -0.009 ? Convert.ToDouble(credits[0]["AmtLeft"]) - amount : 0d;
                    // 1000 + (-200) = 800. The specific pass has no liability cap, so 100 + (-200)
                    // leaves 0 rather than a negative remainder.
                    liab["AmtLeft"] = Convert.ToDouble(liab["AmtLeft"]) + amount > 0.009 ? Convert.ToDouble(liab["AmtLeft"]) + amount : 0d;
                }
            }
            // Commits the deletes before the automatic pass starts.
            _dtDesgUnsorted.AcceptChanges();

            // Automatic designations take what is left
            foreach (DataRow desg in _dtDesgUnsorted.Rows)
            {
                // A row goes through exactly one pass only when HardAmtInd is 0 or 1, because the
                // specific pass skips 0 and this pass skips 1.
                if (desg.RowState == DataRowState.Deleted || (int)desg["HardAmtInd"] == 1)
                    continue;

                double amount = 0d;
                DataRow[] credits = _dtCredGrid.Select("TxnNo = " + desg["TxnNo"].ToString(), "", DataViewRowState.CurrentRows);
                if (credits.Length == 0)
                    continue;

                bool found = false;
                DataRow liab = _dtLiabGrid.NewRow();
                foreach (DataRow liabRow in _dtLiabGrid.Rows)
                {
                    if (liabRow.RowState != DataRowState.Deleted && Convert.ToDateTime(liabRow["DateDue"]) == Convert.ToDateTime(desg["DateDue"]))
                    {
                        bool perEndMatch = Convert.ToInt32(desg["ShortInd"]) == 0
                            ? Convert.ToDateTime(liabRow["PerEnd"]) == Convert.ToDateTime(desg["PerEnd"])
                            : Convert.ToDateTime(liabRow["PerEnd"]) == DateTime.MinValue;
                        if (perEndMatch && (int)liabRow["ShortInd"] == (int)desg["ShortInd"])
                        {
                            found = true;
                            liab = liabRow;
                            break;
                        }
                    }
                }

                if (!found)
                {
                    // All rows here are committed, so Delete only marks them Deleted and the
                    // foreach can carry on; the AcceptChanges at the end removes them. That is why
                    // every loop tests RowState first.
                    desg.Delete();
                    continue;
                }

                // A shortfall makeup takes the whole remaining credit with no liability cap. A
                // regular liability takes the whole credit when it fits, and otherwise only what
                // the liability still needs. Credit -500 against liability 300 gives -300, leaving
                // the credit at -200 and the liability at 0. Credit -200 against liability 300
                // gives -200, leaving the liability at 100.
                if ((int)desg["ShortInd"] != 0)
                    amount = (double)credits[0]["AmtLeft"];
                else if (-Convert.ToDouble(credits[0]["AmtLeft"]) <= Convert.ToDouble(liab["AmtLeft"]))
                    amount = (double)credits[0]["AmtLeft"];
                else
                    amount = -Convert.ToDouble(liab["AmtLeft"]);

                // Only shortfall rows are deleted on a zero amount. A regular automatic row whose
                // credit or liability is used up stays, with a DesgAmt of 0.
                if (DataUtil.CompareDoubles(amount, 0d) && (int)desg["ShortInd"] != 0)
                {
                    desg.Delete();
                }
                else
                {
                    desg["DesgAmt"] = amount;
                    desg["LiabAmt"] = liab["LiabAmt"];
                    credits[0]["AmtLeft"] = Convert.ToDouble(credits[0]["AmtLeft"]) - amount < -0.009 ? Convert.ToDouble(credits[0]["AmtLeft"]) - amount : 0d;
                    liab["AmtLeft"] = Convert.ToDouble(liab["AmtLeft"]) + amount > 0.009 ? Convert.ToDouble(liab["AmtLeft"]) + amount : 0d;
                }
            }
            // Only the designation table is committed here. LoadControl commits the credit and
            // liability balances itself; after a removal they stay as modified values.
            _dtDesgUnsorted.AcceptChanges();
        }

        /// <summary>
        /// Clears the unbound designations grid and writes one grid row per current designation, in
        /// display order, setting each column by its constant.
        /// </summary>
        private void PopulateDesgGrid()
        {
            grdDesignations.DataSource = null;
            grdDesignations_Sheet1.ClearRange(0, 0, grdDesignations_Sheet1.RowCount, grdDesignations_Sheet1.ColumnCount, true);
            grdDesignations_Sheet1.RowCount = 0;
            // One text cell type is shared by every cell this method switches to text.
            TextCellType textType = new TextCellType();
            // Shown by due date, shortfall flag, then credit date. This display order is
            // independent of the row order ReCalcDesgRecordAmts uses.
            DataRow[] rows = _dtDesgUnsorted.Select("", "DateDue, ShortInd, SortDate", DataViewRowState.CurrentRows);
            int row;
            foreach (DataRow desg in rows)
            {
                // Rows are added one at a time, and each new row is the last index.
                grdDesignations_Sheet1.RowCount += 1;
                row = grdDesignations_Sheet1.RowCount - 1;
                grdDesignations_Sheet1.Cells[row, _colDesgTC].Value = (int)desg["TC"];
                grdDesignations_Sheet1.Cells[row, _colDesgTxnDT].Value = Convert.ToDateTime(desg["TxnDate"]);
                grdDesignations_Sheet1.Cells[row, _colDesgTxnAmt].Value = (double)desg["TxnAmt"];
                // A DateTime.MinValue date is treated as missing, the same as DBNull.
                if (desg["OverDate"] != DBNull.Value && Convert.ToDateTime(desg["OverDate"]) > DateTime.MinValue)
                {
                    grdDesignations_Sheet1.Cells[row, _colDesgOverDT].Value = Convert.ToDateTime(desg["OverDate"]);
                }
                else
                {
                    // Switched to text so a missing date can show as an empty string in a date
                    // column.
                    grdDesignations_Sheet1.Cells[row, _colDesgOverDT].CellType = textType;
                    grdDesignations_Sheet1.Cells[row, _colDesgOverDT].Value = "";
                }
                grdDesignations_Sheet1.Cells[row, _colDesgAmt].Value = (double)desg["DesgAmt"];
                // Designations added to a shortfall makeup in btnDesignate_Click have no period
                // end, so they take the blank text branch.
                if (desg["PerEnd"] != DBNull.Value && Convert.ToDateTime(desg["PerEnd"]) > DateTime.MinValue)
                {
                    grdDesignations_Sheet1.Cells[row, _colDesgPerEnd].Value = Convert.ToDateTime(desg["PerEnd"]);
                }
                else
                {
                    grdDesignations_Sheet1.Cells[row, _colDesgPerEnd].CellType = textType;
                    grdDesignations_Sheet1.Cells[row, _colDesgPerEnd].Value = "";
                }
                grdDesignations_Sheet1.Cells[row, _colDesgDueDT].Value = Convert.ToDateTime(desg["DateDue"]);
                // Shortfall rows show a label instead of a liability amount.
                if ((int)desg["ShortInd"] != 0)
                {
                    grdDesignations_Sheet1.Cells[row, _colDesgLiabAmt].CellType = textType;
                    grdDesignations_Sheet1.Cells[row, _colDesgLiabAmt].Value = "Shortfall Makeup";
                }
                else
                {
                    grdDesignations_Sheet1.Cells[row, _colDesgLiabAmt].Value = (double)desg["LiabAmt"];
                }
                // The hidden columns carry the key btnRemove_Click uses to find the row in
                // _dtDesgUnsorted.
                grdDesignations_Sheet1.Cells[row, _colDesgHardInd].Value = (int)desg["HardAmtInd"];
                grdDesignations_Sheet1.Cells[row, _colDesgShortInd].Value = (int)desg["ShortInd"];
                grdDesignations_Sheet1.Cells[row, _colDesgTxnNo].Value = (int)desg["TxnNo"];
                grdDesignations_Sheet1.Cells[row, _colDesgSortDT].Value = Convert.ToDateTime(desg["SortDate"]);
                grdDesignations_Sheet1.Rows[row].VerticalAlignment = CellVerticalAlignment.Center;
                // Specific designations are highlighted.
                if ((int)desg["HardAmtInd"] == 1)
                    grdDesignations_Sheet1.Rows[row].BackColor = Color.PaleGoldenrod;
                // Each row's height comes from the sizer label rather than the designer's default
                // of 17.
                grdDesignations_Sheet1.Rows[row].Height = col51h17sizer.Height;
            }
        }

        /// <summary>
        /// Locks the credits grid to single selection with no dragging, moving, resizing or grid
        /// lines, then sets headers, cell types, widths and alignments by column constant. Editing
        /// is not left permanently on here, although the designer turns it on.
        /// </summary>
        private void GridCreditsSetup()
        {
            grdCredits.AllowDragDrop = false;
            grdCredits.AllowRowMove = false;
            grdCredits.AllowDragFill = false;
            grdCredits.AllowColumnMove = false;
            grdCredits.VerticalScrollBarPolicy = ScrollBarPolicy.Always;
            grdCredits.HorizontalScrollBarPolicy = ScrollBarPolicy.Never;
            grdCredits.EditModePermanent = false;
            grdCredits.EditModeReplace = true;
            grdCredits.SelectionBlockOptions = SelectionBlockOptions.None;
            grdCredits_Sheet1.OperationMode = OperationMode.SingleSelect;
            grdCredits_Sheet1.ColumnCount = 6;
            grdCredits_Sheet1.Columns.Default.Resizable = false;
            grdCredits_Sheet1.Rows.Default.Resizable = false;
            grdCredits_Sheet1.HorizontalGridLine = new GridLine(GridLineType.None);
            grdCredits_Sheet1.VerticalGridLine = new GridLine(GridLineType.None);
            // _grdHdrHeight is the scaled sizer height read in the constructor.
            grdCredits_Sheet1.ColumnHeader.Rows[0].Height = _grdHdrHeight;
            // SetClip takes tab-separated text. The first header is a blank for the hidden TxnNo
            // column.
            grdCredits_Sheet1.ColumnHeader.SetClip(0, 0, 1, 6, " \tTC\tDate\tAmount\tIntended Date\tRemaining Amount");
            foreach (Column col in grdCredits_Sheet1.ColumnHeader.Columns)
                col.HorizontalAlignment = CellHorizontalAlignment.Center;
            grdCredits_Sheet1.ColumnHeader.Rows[0].VerticalAlignment = CellVerticalAlignment.Center;

            NumberCellType intType = new NumberCellType();
            intType.DecimalPlaces = 0;
            // Whole-number columns accept up to eleven digits either side of zero and show no
            // separator.
            intType.MaximumValue = 99999999999d;
            intType.MinimumValue = -99999999999d;
            intType.ShowSeparator = false;

            NumberCellType amtType = new NumberCellType();
            // Credits are negative amounts, so the cell type caps values at zero.
            amtType.MaximumValue = 0d;
            amtType.MinimumValue = -99999999999999d;
            amtType.Separator = ",";
            amtType.ShowSeparator = true;
            amtType.DecimalPlaces = 2;
            amtType.NegativeFormat = NegativeFormat.UseRegional;
            amtType.NegativeRed = true;

            // Dates show as month, day and two-digit year, a null shows as empty, and the latest
            // date the cell type accepts is the start of 2099.
            DateTimeCellType dateType = new DateTimeCellType();
            dateType.DateTimeFormat = DateTimeFormat.UserDefined;
            dateType.UserDefinedFormat = "MM/dd/yy";
            dateType.NullDisplay = "";
            dateType.MaximumDate = new DateTime(2099, 1, 1);

            grdCredits_Sheet1.Columns[_colCredTxnNo].CellType = intType;
            grdCredits_Sheet1.Columns[_colCredTC].CellType = intType;
            grdCredits_Sheet1.Columns[_colCredTxnDT].CellType = dateType;
            grdCredits_Sheet1.Columns[_colCredTxnAmt].CellType = amtType;
            grdCredits_Sheet1.Columns[_colCredOverDT].CellType = dateType;
            grdCredits_Sheet1.Columns[_colCredAmtLeft].CellType = amtType;
            // TxnNo stays in the grid, hidden and zero width, because btnDesignate_Click reads it
            // to key the credit.
            grdCredits_Sheet1.Columns[_colCredTxnNo].Visible = false;
            grdCredits_Sheet1.Columns[_colCredTxnNo].Width = 0f;
            grdCredits_Sheet1.Columns[_colCredTC].Width = col51h17sizer.Width;
            grdCredits_Sheet1.Columns[_colCredTxnDT].Width = col67sizer.Width;
            grdCredits_Sheet1.Columns[_colCredTxnAmt].Width = col88h31sizer.Width;
            grdCredits_Sheet1.Columns[_colCredOverDT].Width = col67sizer.Width;
            grdCredits_Sheet1.Columns[_colCredAmtLeft].Width = col88h31sizer.Width;
            grdCredits_Sheet1.Columns[_colCredTxnNo].HorizontalAlignment = CellHorizontalAlignment.Center;
            grdCredits_Sheet1.Columns[_colCredTC].HorizontalAlignment = CellHorizontalAlignment.Center;
            grdCredits_Sheet1.Columns[_colCredTxnDT].HorizontalAlignment = CellHorizontalAlignment.Center;
            grdCredits_Sheet1.Columns[_colCredTxnAmt].HorizontalAlignment = CellHorizontalAlignment.Right;
            grdCredits_Sheet1.Columns[_colCredOverDT].HorizontalAlignment = CellHorizontalAlignment.Center;
            grdCredits_Sheet1.Columns[_colCredAmtLeft].HorizontalAlignment = CellHorizontalAlignment.Right;
            // Only rows that already exist get this height. They come from the binding made just
            // before in LoadControl.
            foreach (Row row in grdCredits_Sheet1.Rows)
            {
                row.VerticalAlignment = CellVerticalAlignment.Center;
                row.Height = col51h17sizer.Height;
            }
        }

        /// <summary>
        /// Applies the same lockdown and cell types as the credits grid over five columns, with
        /// only four headers. It ends by calling RePopLiabGrid, so setting up this grid also fills
        /// it.
        /// </summary>
        private void GridLiabSetup()
        {
            grdLiabilities.AllowDragDrop = false;
            grdLiabilities.AllowRowMove = false;
            grdLiabilities.AllowDragFill = false;
            grdLiabilities.AllowColumnMove = false;
            grdLiabilities.VerticalScrollBarPolicy = ScrollBarPolicy.Always;
            grdLiabilities.HorizontalScrollBarPolicy = ScrollBarPolicy.Never;
            grdLiabilities.EditModePermanent = false;
            grdLiabilities.EditModeReplace = true;
            grdLiabilities.SelectionBlockOptions = SelectionBlockOptions.None;
            grdLiabilities_Sheet1.OperationMode = OperationMode.SingleSelect;
            grdLiabilities_Sheet1.ColumnCount = 5;
            grdLiabilities_Sheet1.Columns.Default.Resizable = false;
            grdLiabilities_Sheet1.Rows.Default.Resizable = false;
            grdLiabilities_Sheet1.HorizontalGridLine = new GridLine(GridLineType.None);
            grdLiabilities_Sheet1.VerticalGridLine = new GridLine(GridLineType.None);
            grdLiabilities_Sheet1.ColumnHeader.Rows[0].Height = _grdHdrHeight;
            // Only four headers are set; the fifth column, ShortInd, is hidden.
            grdLiabilities_Sheet1.ColumnHeader.SetClip(0, 0, 1, 4, "Period End\tAmount\tDue Date\tRemaining Amount");
            foreach (Column col in grdLiabilities_Sheet1.ColumnHeader.Columns)
                col.HorizontalAlignment = CellHorizontalAlignment.Center;
            grdLiabilities_Sheet1.ColumnHeader.Rows[0].VerticalAlignment = CellVerticalAlignment.Center;

            NumberCellType intType = new NumberCellType();
            intType.DecimalPlaces = 0;
            intType.MaximumValue = 99999999999d;
            intType.MinimumValue = -99999999999d;
            intType.ShowSeparator = false;

            NumberCellType amtType = new NumberCellType();
            amtType.MaximumValue = 0d;
            amtType.MinimumValue = -99999999999999d;
            amtType.Separator = ",";
            amtType.ShowSeparator = true;
            amtType.DecimalPlaces = 2;
            amtType.NegativeFormat = NegativeFormat.UseRegional;
            amtType.NegativeRed = true;

            DateTimeCellType dateType = new DateTimeCellType();
            dateType.DateTimeFormat = DateTimeFormat.UserDefined;
            dateType.UserDefinedFormat = "MM/dd/yy";
            dateType.NullDisplay = "";
            dateType.MaximumDate = new DateTime(2099, 1, 1);

            grdLiabilities_Sheet1.Columns[_colLiabPerEnd].CellType = dateType;
            grdLiabilities_Sheet1.Columns[_colLiabAmt].CellType = amtType;
            grdLiabilities_Sheet1.Columns[_colLiabDueDT].CellType = dateType;
            grdLiabilities_Sheet1.Columns[_colLiabAmtLeft].CellType = amtType;
            grdLiabilities_Sheet1.Columns[_colLiabShortInd].CellType = intType;
            // btnDesignate_Click reads ShortInd from this hidden column.
            grdLiabilities_Sheet1.Columns[_colLiabShortInd].Visible = false;
            grdLiabilities_Sheet1.Columns[_colLiabPerEnd].Width = col67sizer.Width;
            grdLiabilities_Sheet1.Columns[_colLiabAmt].Width = col88h31sizer.Width;
            grdLiabilities_Sheet1.Columns[_colLiabDueDT].Width = col67sizer.Width;
            grdLiabilities_Sheet1.Columns[_colLiabAmtLeft].Width = col88h31sizer.Width;
            grdLiabilities_Sheet1.Columns[_colLiabShortInd].Width = 0f;
            grdLiabilities_Sheet1.Columns[_colLiabPerEnd].HorizontalAlignment = CellHorizontalAlignment.Center;
            grdLiabilities_Sheet1.Columns[_colLiabAmt].HorizontalAlignment = CellHorizontalAlignment.Right;
            grdLiabilities_Sheet1.Columns[_colLiabDueDT].HorizontalAlignment = CellHorizontalAlignment.Center;
            grdLiabilities_Sheet1.Columns[_colLiabAmtLeft].HorizontalAlignment = CellHorizontalAlignment.Right;
            grdLiabilities_Sheet1.Columns[_colLiabShortInd].HorizontalAlignment = CellHorizontalAlignment.Center;
            RePopLiabGrid();
        }

        /// <summary>
        /// Rebuilds the unbound liabilities grid cell by cell from _dtLiabGrid, skipping deleted
        /// rows.
        /// </summary>
        private void RePopLiabGrid()
        {
            grdLiabilities.DataSource = null;
            grdLiabilities_Sheet1.ClearRange(0, 0, grdDesignations_Sheet1.RowCount, grdDesignations_Sheet1.ColumnCount, true);
            grdLiabilities_Sheet1.RowCount = 0;
            TextCellType textType = new TextCellType();
            int row;
            // Rows are written in _dtLiabGrid order. btnDesignate_Click finds the table row again
            // from the due date and period end cells, not from the grid row's position.
            foreach (DataRow liab in _dtLiabGrid.Rows)
            {
                if (liab.RowState == DataRowState.Deleted)
                    continue;

                grdLiabilities_Sheet1.RowCount += 1;
                row = grdLiabilities_Sheet1.RowCount - 1;
                if ((int)liab["ShortInd"] != 0)
                {
                    // Shortfall rows show their label across the period-end and amount columns,
                    // with blank amounts. btnDesignate_Click recognises these rows by this exact
                    // text in the period-end cell, so the two strings must stay the same.
                    grdLiabilities_Sheet1.AddSpanCell(row, _colLiabPerEnd, 1, 2);
                    grdLiabilities_Sheet1.Cells[row, _colLiabPerEnd].CellType = textType;
                    grdLiabilities_Sheet1.Cells[row, _colLiabAmt].CellType = textType;
                    grdLiabilities_Sheet1.Cells[row, _colLiabAmtLeft].CellType = textType;
                    grdLiabilities_Sheet1.Cells[row, _colLiabPerEnd].Value = "Shortfall Makeup";
                    grdLiabilities_Sheet1.Cells[row, _colLiabAmt].Value = "";
                    grdLiabilities_Sheet1.Cells[row, _colLiabAmtLeft].Value = "";
                    grdLiabilities_Sheet1.Cells[row, _colLiabPerEnd].HorizontalAlignment = CellHorizontalAlignment.Left;
                }
                else
                {
                    grdLiabilities_Sheet1.Cells[row, _colLiabPerEnd].Value = Convert.ToDateTime(liab["PerEnd"]);
                    grdLiabilities_Sheet1.Cells[row, _colLiabAmt].Value = Convert.ToDouble(liab["LiabAmt"]);
                    grdLiabilities_Sheet1.Cells[row, _colLiabAmtLeft].Value = Convert.ToDouble(liab["AmtLeft"]);
                    grdLiabilities_Sheet1.Cells[row, _colLiabPerEnd].HorizontalAlignment = CellHorizontalAlignment.Center;
                }
                // The due date and hidden ShortInd are written for both kinds of row, because
                // btnDesignate_Click reads them back as the liability's key.
                grdLiabilities_Sheet1.Cells[row, _colLiabDueDT].Value = Convert.ToDateTime(liab["DateDue"]);
                grdLiabilities_Sheet1.Cells[row, _colLiabShortInd].Value = Convert.ToInt32(liab["ShortInd"]);
                grdLiabilities_Sheet1.Rows[row].VerticalAlignment = CellVerticalAlignment.Center;
                grdLiabilities_Sheet1.Rows[row].Height = col51h17sizer.Height;
            }
        }

        /// <summary>
        /// Sets up the designations grid like the other two. Each of the twelve columns gets an
        /// integer, amount or date type, and the four hidden key columns get zero width.
        /// </summary>
        private void GridDesgSetup()
        {
            grdDesignations.AllowDragDrop = false;
            grdDesignations.AllowRowMove = false;
            grdDesignations.AllowDragFill = false;
            grdDesignations.AllowColumnMove = false;
            grdDesignations.VerticalScrollBarPolicy = ScrollBarPolicy.Always;
            grdDesignations.HorizontalScrollBarPolicy = ScrollBarPolicy.Never;
            grdDesignations.EditModePermanent = false;
            grdDesignations.EditModeReplace = true;
            grdDesignations.SelectionBlockOptions = SelectionBlockOptions.None;
            grdDesignations_Sheet1.OperationMode = OperationMode.SingleSelect;
            // Twelve columns but only eight headers. The last four are hidden key columns.
            grdDesignations_Sheet1.ColumnCount = 12;
            grdDesignations_Sheet1.Columns.Default.Resizable = false;
            grdDesignations_Sheet1.Rows.Default.Resizable = false;
            grdDesignations_Sheet1.HorizontalGridLine = new GridLine(GridLineType.None);
            grdDesignations_Sheet1.VerticalGridLine = new GridLine(GridLineType.None);
            grdDesignations_Sheet1.ColumnHeader.Rows[0].Height = _grdHdrHeight;
            grdDesignations_Sheet1.ColumnHeader.SetClip(0, 0, 1, 8, "Credit TC\tCredit Txn Date\tCredit Amount\tIntended Date\tAmount Designated\tPeriod End Date\tLiability Due Date\tLiability Amount");
            foreach (Column col in grdDesignations_Sheet1.ColumnHeader.Columns)
                col.HorizontalAlignment = CellHorizontalAlignment.Center;
            grdDesignations_Sheet1.ColumnHeader.Rows[0].VerticalAlignment = CellVerticalAlignment.Center;

            NumberCellType intType = new NumberCellType();
            intType.DecimalPlaces = 0;
            intType.MaximumValue = 99999999999d;
            intType.MinimumValue = -99999999999d;
            intType.ShowSeparator = false;

            NumberCellType amtType = new NumberCellType();
            amtType.MaximumValue = 0d;
            amtType.MinimumValue = -99999999999999d;
            amtType.Separator = ",";
            amtType.ShowSeparator = true;
            amtType.DecimalPlaces = 2;
            amtType.NegativeFormat = NegativeFormat.UseRegional;
            amtType.NegativeRed = true;

            DateTimeCellType dateType = new DateTimeCellType();
            dateType.DateTimeFormat = DateTimeFormat.UserDefined;
            dateType.UserDefinedFormat = "MM/dd/yy";
            dateType.NullDisplay = "";
            dateType.MaximumDate = new DateTime(2099, 1, 1);

            grdDesignations_Sheet1.Columns[_colDesgTC].CellType = intType;
            grdDesignations_Sheet1.Columns[_colDesgTxnDT].CellType = dateType;
            grdDesignations_Sheet1.Columns[_colDesgTxnAmt].CellType = amtType;
            grdDesignations_Sheet1.Columns[_colDesgOverDT].CellType = dateType;
            grdDesignations_Sheet1.Columns[_colDesgAmt].CellType = amtType;
            grdDesignations_Sheet1.Columns[_colDesgPerEnd].CellType = dateType;
            grdDesignations_Sheet1.Columns[_colDesgDueDT].CellType = dateType;
            grdDesignations_Sheet1.Columns[_colDesgLiabAmt].CellType = amtType;
            grdDesignations_Sheet1.Columns[_colDesgHardInd].CellType = intType;
            grdDesignations_Sheet1.Columns[_colDesgShortInd].CellType = intType;
            grdDesignations_Sheet1.Columns[_colDesgTxnNo].CellType = intType;
            grdDesignations_Sheet1.Columns[_colDesgSortDT].CellType = dateType;
            grdDesignations_Sheet1.Columns[_colDesgHardInd].Visible = false;
            grdDesignations_Sheet1.Columns[_colDesgShortInd].Visible = false;
            grdDesignations_Sheet1.Columns[_colDesgTxnNo].Visible = false;
            grdDesignations_Sheet1.Columns[_colDesgSortDT].Visible = false;
            grdDesignations_Sheet1.Columns[_colDesgTC].Width = col51h17sizer.Width;
            grdDesignations_Sheet1.Columns[_colDesgTxnDT].Width = col67sizer.Width;
            grdDesignations_Sheet1.Columns[_colDesgTxnAmt].Width = col88h31sizer.Width;
            grdDesignations_Sheet1.Columns[_colDesgOverDT].Width = col67sizer.Width;
            grdDesignations_Sheet1.Columns[_colDesgAmt].Width = col88h31sizer.Width;
            grdDesignations_Sheet1.Columns[_colDesgPerEnd].Width = col67sizer.Width;
            grdDesignations_Sheet1.Columns[_colDesgDueDT].Width = col67sizer.Width;
            grdDesignations_Sheet1.Columns[_colDesgLiabAmt].Width = col88h31sizer.Width;
            grdDesignations_Sheet1.Columns[_colDesgHardInd].Width = 0f;
            grdDesignations_Sheet1.Columns[_colDesgShortInd].Width = 0f;
            grdDesignations_Sheet1.Columns[_colDesgTxnNo].Width = 0f;
            grdDesignations_Sheet1.Columns[_colDesgSortDT].Width = 0f;
            grdDesignations_Sheet1.Columns[_colDesgTC].HorizontalAlignment = CellHorizontalAlignment.Center;
            grdDesignations_Sheet1.Columns[_colDesgTxnDT].HorizontalAlignment = CellHorizontalAlignment.Center;
            grdDesignations_Sheet1.Columns[_colDesgTxnAmt].HorizontalAlignment = CellHorizontalAlignment.Right;
            grdDesignations_Sheet1.Columns[_colDesgOverDT].HorizontalAlignment = CellHorizontalAlignment.Center;
            grdDesignations_Sheet1.Columns[_colDesgAmt].HorizontalAlignment = CellHorizontalAlignment.Right;
            grdDesignations_Sheet1.Columns[_colDesgPerEnd].HorizontalAlignment = CellHorizontalAlignment.Center;
            grdDesignations_Sheet1.Columns[_colDesgDueDT].HorizontalAlignment = CellHorizontalAlignment.Center;
            grdDesignations_Sheet1.Columns[_colDesgLiabAmt].HorizontalAlignment = CellHorizontalAlignment.Right;
            grdDesignations_Sheet1.Columns[_colDesgHardInd].HorizontalAlignment = CellHorizontalAlignment.Center;
            grdDesignations_Sheet1.Columns[_colDesgShortInd].HorizontalAlignment = CellHorizontalAlignment.Center;
            grdDesignations_Sheet1.Columns[_colDesgTxnNo].HorizontalAlignment = CellHorizontalAlignment.Center;
            grdDesignations_Sheet1.Columns[_colDesgSortDT].HorizontalAlignment = CellHorizontalAlignment.Center;
        }

        /// <summary>
        /// Makes new, empty working tables each time, dropping anything from an earlier load. Every
        /// other method reads these columns by name, and the credit and liability column orders
        /// also match the grid column constants.
        /// </summary>
        private void CreateTables()
        {
            _dtCredGrid = new DataTable();
            _dtCredGrid.Columns.Add("TxnNo", Type.GetType("System.Int32"));
            _dtCredGrid.Columns.Add("TC", Type.GetType("System.Int32"));
            _dtCredGrid.Columns.Add("TxnDate", Type.GetType("System.DateTime"));
            _dtCredGrid.Columns.Add("TxnAmt", Type.GetType("System.Double"));
            _dtCredGrid.Columns.Add("OverDate", Type.GetType("System.DateTime"));
            _dtCredGrid.Columns.Add("AmtLeft", Type.GetType("System.Double"));

            _dtLiabGrid = new DataTable();
            _dtLiabGrid.Columns.Add("PerEnd", Type.GetType("System.DateTime"));
            _dtLiabGrid.Columns.Add("LiabAmt", Type.GetType("System.Double"));
            _dtLiabGrid.Columns.Add("DateDue", Type.GetType("System.DateTime"));
            _dtLiabGrid.Columns.Add("AmtLeft", Type.GetType("System.Double"));
            _dtLiabGrid.Columns.Add("ShortInd", Type.GetType("System.Int32"));

            _dtDesgUnsorted = new DataTable();
            _dtDesgUnsorted.Columns.Add("TC", Type.GetType("System.Int32"));
            _dtDesgUnsorted.Columns.Add("TxnDate", Type.GetType("System.DateTime"));
            _dtDesgUnsorted.Columns.Add("TxnAmt", Type.GetType("System.Double"));
            _dtDesgUnsorted.Columns.Add("OverDate", Type.GetType("System.DateTime"));
            _dtDesgUnsorted.Columns.Add("DesgAmt", Type.GetType("System.Double"));
            _dtDesgUnsorted.Columns.Add("PerEnd", Type.GetType("System.DateTime"));
            _dtDesgUnsorted.Columns.Add("DateDue", Type.GetType("System.DateTime"));
            _dtDesgUnsorted.Columns.Add("LiabAmt", Type.GetType("System.Double"));
            _dtDesgUnsorted.Columns.Add("HardAmtInd", Type.GetType("System.Int32"));
            _dtDesgUnsorted.Columns.Add("ShortInd", Type.GetType("System.Int32"));
            _dtDesgUnsorted.Columns.Add("TxnNo", Type.GetType("System.Int32"));
            _dtDesgUnsorted.Columns.Add("SortDate", Type.GetType("System.DateTime"));
        }

        /// <summary>
        /// Automatic mode resets the amount to 0.00 and locks the box. Specific mode unlocks the
        /// box and focuses it.
        /// </summary>
        private void rdoAutomatic_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoAutomatic.Checked)
            {
                txtAmount.Text = "0.00";
                txtAmount.ReadOnly = true;
            }
            else
            {
                txtAmount.ReadOnly = false;
                txtAmount.Focus();
            }
        }

        /// <summary>
        /// Designates the selected credit to the selected liability, either all the credit that is
        /// left or the typed amount. It then updates the remaining amounts directly, without
        /// running ReCalcDesgRecordAmts.
        /// </summary>
        private void btnDesignate_Click(object sender, EventArgs e)
        {
            // ActiveRowIndex is -1 when no row is active, and the range test catches that.
            int credRow = grdCredits_Sheet1.ActiveRowIndex;
            if (credRow < 0 || credRow > grdCredits_Sheet1.RowCount - 1)
            {
                DMIMessageBox.Show(_IC.MainFrm, "Select a Credit prior to designating.", "Missing Credit Selection", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // The credit's key comes from the hidden TxnNo cell. The cast expects an int there,
            // which the bound Int32 column supplies.
            int txnNo = (int)grdCredits_Sheet1.Cells[credRow, _colCredTxnNo].Value;

            int liabRow = grdLiabilities_Sheet1.ActiveRowIndex;
            if (liabRow < 0 || liabRow > grdLiabilities_Sheet1.RowCount - 1)
            {
                DMIMessageBox.Show(_IC.MainFrm, "Select a Liability prior to designating.", "Missing Liability Selection", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            DateTime dueDate = Convert.ToDateTime(grdLiabilities_Sheet1.Cells[liabRow, _colLiabDueDT].Value);
            // ShortInd comes from the hidden column that RePopLiabGrid fills.
            int shortInd = (int)grdLiabilities_Sheet1.Cells[liabRow, _colLiabShortInd].Value;
            // Shortfall rows use DateTime.MinValue as their period end. ReCalcDesgRecordAmts and
            // btnRemove_Click match on the same key.
            DateTime perEnd = shortInd != 0 ? DateTime.MinValue : Convert.ToDateTime(grdLiabilities_Sheet1.Cells[liabRow, _colLiabPerEnd].Value);

            // The check below works like this: -0.005 counts as used up, while -0.01 can still be
            // designated.
            double credLeft = (double)grdCredits_Sheet1.Cells[credRow, _colCredAmtLeft].Value;
            // Credit left is negative. Anything above -0.009 counts as used up.
            if (credLeft > -0.009)
            {
                DMIMessageBox.Show(_IC.MainFrm, "There is no credit remaining to designate.  Select another credit or remove existing designations involving this credit.", "No Credit to Designate", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            double desgAmt = 0d;
            if (rdoSpecific.Checked)
            {
                // The text is parsed with the current culture. The box is set to refuse negatives,
                // so a valid entry is zero or positive.
                desgAmt = Convert.ToDouble(txtAmount.Text.ToString().Trim());
                // desgAmt is positive and credLeft is negative. With credLeft -500, a desgAmt of
                // 600 gives 100 and is refused, while 500.005 gives 0.005 and passes.
                if (desgAmt + credLeft > 0.009)
                {
                    DMIMessageBox.Show(_IC.MainFrm, "There is not enough credit remaining to designate the specific amount entered.  Please alter the specific amount to designate, choose another credit or remove existing designations involving this credit.", "Insufficient Credit Remaining", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    txtAmount.Focus();
                    return;
                }
                // The zero test comes after the credit test. Both return with focus back in the
                // amount box so the user can change the entry.
                if (DataUtil.CompareDoubles(desgAmt, 0d))
                {
                    DMIMessageBox.Show(_IC.MainFrm, "A designation of zero dollars is not allowed.  Enter an amount greater than zero when designating a specific amount.", "Specific Designation of Zero Dollars", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    txtAmount.Focus();
                    return;
                }
            }
            else
            {
                // Automatic takes the whole remaining credit, as a positive amount.
                desgAmt = -credLeft;
            }

            double liabLeft = 0d;
            if (shortInd == 0)
            {
                liabLeft = (double)grdLiabilities_Sheet1.Cells[liabRow, _colLiabAmtLeft].Value;
                if (DataUtil.CompareDoubles(liabLeft, 0d))
                {
                    DMIMessageBox.Show(_IC.MainFrm, "There is no liability remaining to absorb the credit designated.  Choose another liability or remove existing designations involving this liability.", "Insufficient Liability Remaining", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                // Going over the liability by more than 0.009 cuts the amount to what the
                // liability still needs. The message is shown only for a specific amount;
                // automatic amounts are cut without one. Shortfall makeups have no cap.
                if (desgAmt - liabLeft > 0.009)
                {
                    if (rdoSpecific.Checked)
                        DMIMessageBox.Show(_IC.MainFrm, "The specific amount entered to designate is greater than the remaining liability amount for the liability chosen.  The specific amount designated will be reduced to the remaining liability amount.", "Designation Amount Reduced", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // Example: a specific 700 against a liability that still needs 500 becomes
                    // 500, with the notice. 500.005 against 500 passes unchanged, because it is
                    // within the tolerance.
                    desgAmt = liabLeft;
                }
            }
            else
            {
                liabLeft = 0d;
            }

            // An existing row with the same credit, due date, period end (or shortfall makeup) and
            // designation type absorbs the new amount. A specific and an automatic designation of
            // the same pair stay as separate rows.
            DataRow[] existing = _dtDesgUnsorted.Select("TxnNo = " + txnNo.ToString() + " AND DateDue = '" + dueDate.ToString() + "' AND HardAmtInd = " + (rdoSpecific.Checked ? "1" : "0") + (shortInd != 0 ? " AND ShortInd <> 0" : " AND PerEnd = '" + perEnd.ToString() + "'"), "", DataViewRowState.CurrentRows);
            if (existing.Length > 0)
            {
                // DesgAmt is negative, so subtracting the positive amount grows it: -300 and 200
                // give -500.
                double newAmt = Convert.ToDouble(existing[0]["DesgAmt"]) - desgAmt;
                // Only the first match grows. The credit and liability balances are then reduced
                // below, just as for a new row.
                existing[0]["DesgAmt"] = newAmt;
            }
            else
            {
                DataRow newRow = _dtDesgUnsorted.NewRow();
                newRow["TC"] = (int)grdCredits_Sheet1.Cells[credRow, _colCredTC].Value;
                newRow["TxnDate"] = Convert.ToDateTime(grdCredits_Sheet1.Cells[credRow, _colCredTxnDT].Value);
                newRow["TxnAmt"] = (double)grdCredits_Sheet1.Cells[credRow, _colCredTxnAmt].Value;
                // A missing intended date in the bound grid arrives as DBNull, and OverDate is
                // then left empty.
                if (grdCredits_Sheet1.Cells[credRow, _colCredOverDT].Value != DBNull.Value)
                    newRow["OverDate"] = Convert.ToDateTime(grdCredits_Sheet1.Cells[credRow, _colCredOverDT].Value);
                // Stored as a negative amount, like the credit itself.
                newRow["DesgAmt"] = -desgAmt;
                // For a shortfall makeup, PerEnd is left empty in the new row. Neither
                // ReCalcDesgRecordAmts nor btnRemove_Click compares it for shortfall rows.
                if (grdLiabilities_Sheet1.Cells[liabRow, _colLiabPerEnd].Value.ToString() != "Shortfall Makeup")
                    newRow["PerEnd"] = Convert.ToDateTime(grdLiabilities_Sheet1.Cells[liabRow, _colLiabPerEnd].Value);
                newRow["DateDue"] = Convert.ToDateTime(grdLiabilities_Sheet1.Cells[liabRow, _colLiabDueDT].Value);
                // A shortfall makeup has no liability amount, so 0 is stored and PopulateDesgGrid
                // shows a label in its place.
                newRow["LiabAmt"] = shortInd != 0 ? 0d : (double)grdLiabilities_Sheet1.Cells[liabRow, _colLiabAmt].Value;
                newRow["HardAmtInd"] = rdoSpecific.Checked ? 1 : 0;
                newRow["ShortInd"] = shortInd;
                newRow["TxnNo"] = txnNo;
                newRow["SortDate"] = grdCredits_Sheet1.Cells[credRow, _colCredOverDT].Value != null && grdCredits_Sheet1.Cells[credRow, _colCredOverDT].Value != DBNull.Value ? newRow["OverDate"] : newRow["TxnDate"];
                _dtDesgUnsorted.Rows.Add(newRow);
            }
            // Committing keeps every row unchanged, so a later Delete inside
            // ReCalcDesgRecordAmts's foreach only marks the row. Deleting an added row would
            // instead remove it from the collection being enumerated.
            _dtDesgUnsorted.AcceptChanges();
            DataChanged = true;

            // credLeft -500 with desgAmt 200 gives -300. The value never rises above zero.
            grdCredits_Sheet1.Cells[credRow, _colCredAmtLeft].Value = Math.Min(desgAmt + credLeft, 0d);
            if (shortInd == 0)
            {
                // liabLeft 1000 with desgAmt 200 gives 800, floored at zero. _dtLiabGrid is
                // updated as well, because RePopLiabGrid and ReCalcDesgRecordAmts read the table,
                // not the grid.
                double newLiabLeft = Math.Max(liabLeft - desgAmt, 0d);
                grdLiabilities_Sheet1.Cells[liabRow, _colLiabAmtLeft].Value = newLiabLeft;
                // The filter requires ShortInd = 0 and matches the period end and due date. Only
                // the first match is updated.
                DataRow[] liabRows = _dtLiabGrid.Select("PerEnd = '" + perEnd.ToString() + "' AND DateDue = '" + dueDate.ToString() + "' AND ShortInd = 0", "", DataViewRowState.CurrentRows);
                if (liabRows.Length > 0)
                    liabRows[0]["AmtLeft"] = newLiabLeft;
            }

            // Only the designations grid is rebuilt. ReCalcDesgRecordAmts is not run, so the other
            // designations keep their amounts.
            PopulateDesgGrid();

            // After a specific designation the mode goes back to Automatic, which resets the
            // amount to 0.00 and locks the box.
            if (rdoSpecific.Checked)
            {
                rdoSpecific.Checked = false;
                rdoAutomatic.Checked = true;
                rdoAutomatic_CheckedChanged(sender, e);
            }

            if (grdDesignations_Sheet1.RowCount > 0)
            {
                // The first designation row is made active again after the rebuild, as in
                // LoadControl, so Remove has a row without a click.
                grdDesignations_Sheet1.SetActiveCell(0, 0);
                BaseSheetSelectionModel desgSel = (BaseSheetSelectionModel)grdDesignations_Sheet1.Models.Selection;
                desgSel.SetSelection(0, 0, 1, 1);
            }
        }

        /// <summary>
        /// Double-clicking a credit designates the active credit to the active liability in the
        /// current mode.
        /// </summary>
        private void grdCredits_CellDoubleClick(object sender, CellClickEventArgs e)
        {
            btnDesignate_Click(sender, new EventArgs());
        }

        /// <summary>
        /// Double-clicking a liability does the same as pressing Designate with the current
        /// selections.
        /// </summary>
        private void grdLiabilities_CellDoubleClick(object sender, CellClickEventArgs e)
        {
            btnDesignate_Click(sender, new EventArgs());
        }

        /// <summary>
        /// Double-clicking a designation removes it.
        /// </summary>
        private void grdDesignations_CellDoubleClick(object sender, CellClickEventArgs e)
        {
            btnRemove_Click(sender, new EventArgs());
        }

        /// <summary>
        /// Deletes the selected designation, found from the hidden key columns. It then resets
        /// every balance to full and reallocates all remaining designations with
        /// ReCalcDesgRecordAmts before redrawing the liabilities and designations grids.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (grdDesignations_Sheet1.RowCount == 0)
            {
                DMIMessageBox.Show(_IC.MainFrm, "There are no designations to remove.", "No Designations", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            int row = grdDesignations_Sheet1.ActiveRowIndex;
            if (row < 0 || row > grdDesignations_Sheet1.RowCount - 1)
            {
                DMIMessageBox.Show(_IC.MainFrm, "Select a designation to remove before clicking this button.", "Missing Designation Selection", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            int txnNo = (int)grdDesignations_Sheet1.Cells[row, _colDesgTxnNo].Value;
            int shortInd = (int)grdDesignations_Sheet1.Cells[row, _colDesgShortInd].Value;
            // The period end is read only for regular rows, so a shortfall row's blank text cell
            // is never converted.
            DateTime perEnd = shortInd != 0 ? DateTime.MinValue : Convert.ToDateTime(grdDesignations_Sheet1.Cells[row, _colDesgPerEnd].Value);
            DateTime dueDate = Convert.ToDateTime(grdDesignations_Sheet1.Cells[row, _colDesgDueDT].Value);
            int hardInd = (int)grdDesignations_Sheet1.Cells[row, _colDesgHardInd].Value;

            // Only the first matching row is deleted. The match uses the credit, designation type,
            // due date and period end; for shortfalls the row must be a shortfall designation.
            foreach (DataRow desg in _dtDesgUnsorted.Rows)
            {
                if (desg.RowState != DataRowState.Deleted && Convert.ToInt32(desg["TxnNo"]) == txnNo && Convert.ToInt32(desg["HardAmtInd"]) == hardInd && Convert.ToDateTime(desg["DateDue"]) == dueDate)
                {
                    bool perEndMatch = shortInd == 0 ? Convert.ToDateTime(desg["PerEnd"]) == perEnd : Convert.ToInt32(desg["ShortInd"]) != 0;
                    if (perEndMatch)
                    {
                        desg.Delete();
                        break;
                    }
                }
            }
            _dtDesgUnsorted.AcceptChanges();
            DataChanged = true;

            // All remaining amounts go back to full and every designation is recalculated. Freeing
            // credit can change what later automatic designations receive, and
            // ReCalcDesgRecordAmts may drop rows that no longer match or get nothing.
            foreach (DataRow credit in _dtCredGrid.Rows)
                credit["AmtLeft"] = credit["TxnAmt"];
            foreach (DataRow liab in _dtLiabGrid.Rows)
                liab["AmtLeft"] = liab["LiabAmt"];

            // Example: a -500 credit has a specific -200 to one liability and an automatic -300 to
            // another that needs 1000. Removing the specific row resets the credit to -500, and
            // the recalculation raises the automatic row to -500.
            ReCalcDesgRecordAmts();
            // The credits grid is not redrawn here, since it is bound to _dtCredGrid.
            RePopLiabGrid();
            PopulateDesgGrid();

            if (grdCredits_Sheet1.RowCount > 0)
            {
                grdCredits_Sheet1.SetActiveCell(0, 0);
                BaseSheetSelectionModel credSel = (BaseSheetSelectionModel)grdCredits_Sheet1.Models.Selection;
                credSel.SetSelection(0, 0, 1, 1);
            }
            if (grdLiabilities_Sheet1.RowCount > 0)
            {
                grdLiabilities_Sheet1.SetActiveCell(0, 0);
                BaseSheetSelectionModel liabSel = (BaseSheetSelectionModel)grdLiabilities_Sheet1.Models.Selection;
                liabSel.SetSelection(0, 0, 1, 1);
            }
            if (grdDesignations_Sheet1.RowCount > 0)
            {
                grdDesignations_Sheet1.SetActiveCell(0, 0);
                BaseSheetSelectionModel desgSel = (BaseSheetSelectionModel)grdDesignations_Sheet1.Models.Selection;
                desgSel.SetSelection(0, 0, 1, 1);
            }
        }

        /// <summary>
        /// Returns without marking changes when there is nothing to remove. No recalculation is
        /// needed, since with no designations every credit and liability is back at its full
        /// amount.
        /// </summary>
        private void btnRemoveAll_Click(object sender, EventArgs e)
        {
            if (grdDesignations_Sheet1.RowCount == 0)
                return;

            DataChanged = true;
            // Clear removes the rows outright rather than marking them deleted, and AcceptChanges
            // leaves the table empty and unchanged.
            _dtDesgUnsorted.Clear();
            _dtDesgUnsorted.AcceptChanges();

            foreach (DataRow credit in _dtCredGrid.Rows)
                credit["AmtLeft"] = credit["TxnAmt"];
            foreach (DataRow liab in _dtLiabGrid.Rows)
                liab["AmtLeft"] = liab["LiabAmt"];

            RePopLiabGrid();
            PopulateDesgGrid();

            // The designations grid is now empty, so only the credits and liabilities grids get a
            // first-row selection.
            if (grdCredits_Sheet1.RowCount > 0)
            {
                grdCredits_Sheet1.SetActiveCell(0, 0);
                BaseSheetSelectionModel credSel = (BaseSheetSelectionModel)grdCredits_Sheet1.Models.Selection;
                credSel.SetSelection(0, 0, 1, 1);
            }
            if (grdLiabilities_Sheet1.RowCount > 0)
            {
                grdLiabilities_Sheet1.SetActiveCell(0, 0);
                BaseSheetSelectionModel liabSel = (BaseSheetSelectionModel)grdLiabilities_Sheet1.Models.Selection;
                liabSel.SetSelection(0, 0, 1, 1);
            }
        }

        /// <summary>
        /// Clearing DataChanged disables the save button, so FTDDesignations_Validating, which
        /// tests that button, will not prompt. Close gets null because there is no clicked control
        /// to move to.
        /// </summary>
        private void btnDesgCancel_Click(object sender, EventArgs e)
        {
            DataChanged = false;
            Close(null);
        }

        /// <summary>
        /// Raises SaveDesg, then Close with no target control. DataChanged is left as it is; the
        /// host can clear it through the public property.
        /// </summary>
        private void btnDesgSave_Click(object sender, EventArgs e)
        {
            SaveDesg();
            Close(null);
        }

        /// <summary>
        /// Enter in either grid, or in the amount box, designates the current selection.
        /// </summary>
        private void grdCredits_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                btnDesignate_Click(sender, e);
        }

        private void grdLiabilities_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                btnDesignate_Click(sender, e);
        }

        private void txtAmount_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                btnDesignate_Click(sender, e);
        }

        /// <summary>
        /// The top panel's size is stored under the control's Name, so the splitter position is
        /// kept. FTDDesignations_Load restores it.
        /// </summary>
        private void splitter1_Move(object sender, EventArgs e)
        {
            if (_IC != null)
                _IC.MainFrm.SH.controlSizer.SetContolSize(this.Name, pnlTop.Size);
        }

        /// <summary>
        /// Needs IC to be set first, because _IC is used here without the null check that
        /// splitter1_Move makes.
        /// </summary>
        private void FTDDesignations_Load(object sender, EventArgs e)
        {
            // Size.Empty means nothing was stored, so the designer size is kept.
            Size savedSize = _IC.MainFrm.SH.controlSizer.GetControlSize(this.Name);
            if (savedSize != Size.Empty)
                pnlTop.Size = savedSize;
        }

        /// <summary>
        /// Disposes the designer container, which owns the tooltip, then lets the base class
        /// dispose the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a top panel holds save, cancel and the credits and liabilities grids. A
        /// splitter is docked under it, and a bottom panel fills the rest with the designate
        /// controls, the remove buttons, the designations grid and the sizer labels. Save starts
        /// disabled, Automatic starts checked and the amount box starts read-only at 0.00, the same
        /// state rdoAutomatic_CheckedChanged sets for automatic mode.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.pnlTop = new Panel();
            this.btnDesgCancel = new Button();
            this.btnDesgSave = new Button();
            this.lblLiabilities = new Label();
            this.grdLiabilities = new FpSpread();
            this.grdLiabilities_Sheet1 = new SheetView();
            this.lblCredits = new Label();
            this.grdCredits = new FpSpread();
            this.grdCredits_Sheet1 = new SheetView();
            this.pnlBottom = new Panel();
            this.pnlDesgBoundary = new Panel();
            this.btnDesignate = new Button();
            this.pnlOpt = new Panel();
            this.rdoSpecific = new RadioButton();
            this.rdoAutomatic = new RadioButton();
            this.txtAmount = new IxdaRix.NumericTextBox();
            this.lblDirections = new Label();
            this.btnRemoveAll = new Button();
            this.btnRemove = new Button();
            this.grdDesignations = new FpSpread();
            this.grdDesignations_Sheet1 = new SheetView();
            this.col51h17sizer = new Label();
            this.col67sizer = new Label();
            this.col88h31sizer = new Label();
            this.toolTip1 = new ToolTip(this.components);
            this.splitter1 = new Splitter();
            this.pnlTop.SuspendLayout();
            ((ISupportInitialize)this.grdLiabilities).BeginInit();
            ((ISupportInitialize)this.grdLiabilities_Sheet1).BeginInit();
            ((ISupportInitialize)this.grdCredits).BeginInit();
            ((ISupportInitialize)this.grdCredits_Sheet1).BeginInit();
            this.pnlBottom.SuspendLayout();
            this.pnlDesgBoundary.SuspendLayout();
            this.pnlOpt.SuspendLayout();
            ((ISupportInitialize)this.grdDesignations).BeginInit();
            ((ISupportInitialize)this.grdDesignations_Sheet1).BeginInit();
            this.SuspendLayout();
            //
            // pnlTop
            //
            this.pnlTop.Controls.Add(this.btnDesgCancel);
            this.pnlTop.Controls.Add(this.btnDesgSave);
            this.pnlTop.Controls.Add(this.lblLiabilities);
            this.pnlTop.Controls.Add(this.grdLiabilities);
            this.pnlTop.Controls.Add(this.lblCredits);
            this.pnlTop.Controls.Add(this.grdCredits);
            this.pnlTop.Dock = DockStyle.Top;
            this.pnlTop.Location = new Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new Size(840, 184);
            this.pnlTop.TabIndex = 0;
            //
            // btnDesgCancel
            //
            this.btnDesgCancel.Image = InterestNet.Properties.Resources.CancelSave;
            this.btnDesgCancel.Location = new Point(32, 4);
            this.btnDesgCancel.Name = "btnDesgCancel";
            this.btnDesgCancel.Size = new Size(26, 26);
            this.btnDesgCancel.TabIndex = 57;
            this.btnDesgCancel.TabStop = false;
            this.toolTip1.SetToolTip(this.btnDesgCancel, "Cancel/Close");
            this.btnDesgCancel.UseVisualStyleBackColor = true;
            this.btnDesgCancel.Click += new EventHandler(this.btnDesgCancel_Click);
            //
            // btnDesgSave
            //
            this.btnDesgSave.Enabled = false;
            this.btnDesgSave.Image = InterestNet.Properties.Resources.SaveBlue;
            this.btnDesgSave.Location = new Point(5, 4);
            this.btnDesgSave.Name = "btnDesgSave";
            this.btnDesgSave.Size = new Size(26, 26);
            this.btnDesgSave.TabIndex = 56;
            this.btnDesgSave.TabStop = false;
            this.toolTip1.SetToolTip(this.btnDesgSave, "Save");
            this.btnDesgSave.UseVisualStyleBackColor = true;
            this.btnDesgSave.Click += new EventHandler(this.btnDesgSave_Click);
            //
            // lblLiabilities
            //
            this.lblLiabilities.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.lblLiabilities.Location = new Point(463, 6);
            this.lblLiabilities.Name = "lblLiabilities";
            this.lblLiabilities.Size = new Size(253, 13);
            this.lblLiabilities.TabIndex = 55;
            this.lblLiabilities.Text = "Liabilities";
            //
            // grdLiabilities
            //
            this.grdLiabilities.AccessibleDescription = "grdLiabilities, Sheet1, Row 0, Column 0, ";
            this.grdLiabilities.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.grdLiabilities.BackColor = Color.Silver;
            this.grdLiabilities.EditModePermanent = true;
            this.grdLiabilities.EditModeReplace = true;
            this.grdLiabilities.HorizontalScrollBarPolicy = ScrollBarPolicy.Never;
            this.grdLiabilities.Location = new Point(463, 20);
            this.grdLiabilities.Name = "grdLiabilities";
            this.grdLiabilities.RightToLeft = RightToLeft.No;
            this.grdLiabilities.ScrollBarTrackPolicy = ScrollBarTrackPolicy.Vertical;
            this.grdLiabilities.Sheets.AddRange(new SheetView[] { this.grdLiabilities_Sheet1 });
            this.grdLiabilities.Size = new Size(331, 158);
            this.grdLiabilities.TabIndex = 1;
            this.grdLiabilities.CellDoubleClick += new CellClickEventHandler(this.grdLiabilities_CellDoubleClick);
            this.grdLiabilities.KeyDown += new KeyEventHandler(this.grdLiabilities_KeyDown);
            //
            // grdLiabilities_Sheet1
            //
            this.grdLiabilities_Sheet1.Reset();
            this.grdLiabilities_Sheet1.SheetName = "Sheet1";
            this.grdLiabilities_Sheet1.ReferenceStyle = ReferenceStyle.R1C1;
            this.grdLiabilities_Sheet1.ColumnCount = 0;
            this.grdLiabilities_Sheet1.RowCount = 0;
            this.grdLiabilities_Sheet1.ActiveColumnIndex = -1;
            this.grdLiabilities_Sheet1.ActiveRowIndex = -1;
            this.grdLiabilities_Sheet1.ColumnHeader.Rows.Get(0).Height = 31f;
            this.grdLiabilities_Sheet1.GrayAreaBackColor = Color.White;
            this.grdLiabilities_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.grdLiabilities_Sheet1.RowHeader.Visible = false;
            this.grdLiabilities_Sheet1.Rows.Default.Height = 17f;
            this.grdLiabilities_Sheet1.ReferenceStyle = ReferenceStyle.A1;
            //
            // lblCredits
            //
            this.lblCredits.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.lblCredits.Location = new Point(63, 6);
            this.lblCredits.Name = "lblCredits";
            this.lblCredits.Size = new Size(137, 13);
            this.lblCredits.TabIndex = 53;
            this.lblCredits.Text = "Credits";
            //
            // grdCredits
            //
            this.grdCredits.AccessibleDescription = "grdCredits, Sheet1, Row 0, Column 0, ";
            this.grdCredits.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.grdCredits.BackColor = Color.Silver;
            this.grdCredits.EditModePermanent = true;
            this.grdCredits.EditModeReplace = true;
            this.grdCredits.HorizontalScrollBarPolicy = ScrollBarPolicy.Never;
            this.grdCredits.Location = new Point(62, 20);
            this.grdCredits.Name = "grdCredits";
            this.grdCredits.RightToLeft = RightToLeft.No;
            this.grdCredits.ScrollBarTrackPolicy = ScrollBarTrackPolicy.Vertical;
            this.grdCredits.Sheets.AddRange(new SheetView[] { this.grdCredits_Sheet1 });
            this.grdCredits.Size = new Size(382, 158);
            this.grdCredits.TabIndex = 0;
            this.grdCredits.CellDoubleClick += new CellClickEventHandler(this.grdCredits_CellDoubleClick);
            this.grdCredits.KeyDown += new KeyEventHandler(this.grdCredits_KeyDown);
            //
            // grdCredits_Sheet1
            //
            this.grdCredits_Sheet1.Reset();
            this.grdCredits_Sheet1.SheetName = "Sheet1";
            this.grdCredits_Sheet1.ReferenceStyle = ReferenceStyle.R1C1;
            this.grdCredits_Sheet1.ColumnCount = 0;
            this.grdCredits_Sheet1.RowCount = 0;
            this.grdCredits_Sheet1.ActiveColumnIndex = -1;
            this.grdCredits_Sheet1.ActiveRowIndex = -1;
            this.grdCredits_Sheet1.ColumnHeader.Rows.Get(0).Height = 31f;
            this.grdCredits_Sheet1.GrayAreaBackColor = Color.White;
            this.grdCredits_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.grdCredits_Sheet1.RowHeader.Visible = false;
            this.grdCredits_Sheet1.Rows.Default.Height = 17f;
            this.grdCredits_Sheet1.ReferenceStyle = ReferenceStyle.A1;
            //
            // pnlBottom
            //
            this.pnlBottom.Controls.Add(this.pnlDesgBoundary);
            this.pnlBottom.Controls.Add(this.btnRemoveAll);
            this.pnlBottom.Controls.Add(this.btnRemove);
            this.pnlBottom.Controls.Add(this.grdDesignations);
            this.pnlBottom.Controls.Add(this.col51h17sizer);
            this.pnlBottom.Controls.Add(this.col67sizer);
            this.pnlBottom.Controls.Add(this.col88h31sizer);
            this.pnlBottom.Dock = DockStyle.Fill;
            this.pnlBottom.Location = new Point(0, 190);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new Size(840, 237);
            this.pnlBottom.TabIndex = 1;
            //
            // pnlDesgBoundary
            //
            this.pnlDesgBoundary.BorderStyle = BorderStyle.Fixed3D;
            this.pnlDesgBoundary.Controls.Add(this.btnDesignate);
            this.pnlDesgBoundary.Controls.Add(this.pnlOpt);
            this.pnlDesgBoundary.Controls.Add(this.txtAmount);
            this.pnlDesgBoundary.Controls.Add(this.lblDirections);
            this.pnlDesgBoundary.Location = new Point(84, 3);
            this.pnlDesgBoundary.Name = "pnlDesgBoundary";
            this.pnlDesgBoundary.Size = new Size(682, 50);
            this.pnlDesgBoundary.TabIndex = 1;
            //
            // btnDesignate
            //
            this.btnDesignate.Location = new Point(602, 11);
            this.btnDesignate.Name = "btnDesignate";
            this.btnDesignate.Size = new Size(73, 22);
            this.btnDesignate.TabIndex = 3;
            this.btnDesignate.Text = "Designate";
            this.btnDesignate.UseVisualStyleBackColor = true;
            this.btnDesignate.Click += new EventHandler(this.btnDesignate_Click);
            //
            // pnlOpt
            //
            this.pnlOpt.BorderStyle = BorderStyle.FixedSingle;
            this.pnlOpt.Controls.Add(this.rdoSpecific);
            this.pnlOpt.Controls.Add(this.rdoAutomatic);
            this.pnlOpt.Location = new Point(375, 2);
            this.pnlOpt.Name = "pnlOpt";
            this.pnlOpt.Size = new Size(84, 42);
            this.pnlOpt.TabIndex = 0;
            //
            // rdoSpecific
            //
            this.rdoSpecific.AutoSize = true;
            this.rdoSpecific.Location = new Point(6, 20);
            this.rdoSpecific.Name = "rdoSpecific";
            this.rdoSpecific.Size = new Size(63, 17);
            this.rdoSpecific.TabIndex = 1;
            this.rdoSpecific.TabStop = true;
            this.rdoSpecific.Text = "Specific";
            this.rdoSpecific.UseVisualStyleBackColor = true;
            //
            // rdoAutomatic
            //
            this.rdoAutomatic.AutoSize = true;
            this.rdoAutomatic.Checked = true;
            this.rdoAutomatic.Location = new Point(6, 2);
            this.rdoAutomatic.Name = "rdoAutomatic";
            this.rdoAutomatic.Size = new Size(72, 17);
            this.rdoAutomatic.TabIndex = 0;
            this.rdoAutomatic.TabStop = true;
            this.rdoAutomatic.Text = "Automatic";
            this.rdoAutomatic.UseVisualStyleBackColor = true;
            this.rdoAutomatic.CheckedChanged += new EventHandler(this.rdoAutomatic_CheckedChanged);
            //
            // txtAmount
            //
            this.txtAmount.AllowNegitiveValues = false;
            this.txtAmount.Currency = true;
            this.txtAmount.CurrencySymbol = "";
            this.txtAmount.DecimalPlaces = 2;
            this.txtAmount.doubleValue = 0d;
            this.txtAmount.ForeColor = SystemColors.WindowText;
            this.txtAmount.Location = new Point(470, 12);
            this.txtAmount.MaxLen = 18;
            this.txtAmount.Name = "txtAmount";
            this.txtAmount.OldVal = null;
            this.txtAmount.Percent = false;
            this.txtAmount.ReadOnly = true;
            this.txtAmount.Size = new Size(121, 20);
            this.txtAmount.TabIndex = 2;
            this.txtAmount.TabStop = false;
            this.txtAmount.Text = "0.00";
            this.txtAmount.TextAlign = HorizontalAlignment.Right;
            this.txtAmount.ValueError = false;
            this.txtAmount.KeyDown += new KeyEventHandler(this.txtAmount_KeyDown);
            //
            // lblDirections
            //
            this.lblDirections.Location = new Point(2, 2);
            this.lblDirections.Name = "lblDirections";
            this.lblDirections.Size = new Size(369, 41);
            this.lblDirections.TabIndex = 47;
            this.lblDirections.Text = "Choose a Credit and Liability and click the Designate button.  To designate a portion of a credit, click Specific and enter the desired amount.";
            this.lblDirections.TextAlign = ContentAlignment.MiddleCenter;
            //
            // btnRemoveAll
            //
            this.btnRemoveAll.Location = new Point(689, 82);
            this.btnRemoveAll.Name = "btnRemoveAll";
            this.btnRemoveAll.Size = new Size(73, 22);
            this.btnRemoveAll.TabIndex = 3;
            this.btnRemoveAll.Text = "Remove All";
            this.btnRemoveAll.UseVisualStyleBackColor = true;
            this.btnRemoveAll.Click += new EventHandler(this.btnRemoveAll_Click);
            //
            // btnRemove
            //
            this.btnRemove.Location = new Point(689, 59);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new Size(73, 22);
            this.btnRemove.TabIndex = 2;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            //
            // grdDesignations
            //
            this.grdDesignations.AccessibleDescription = "grdCredits, Sheet1, Row 0, Column 0, ";
            this.grdDesignations.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.grdDesignations.BackColor = Color.Silver;
            this.grdDesignations.EditModePermanent = true;
            this.grdDesignations.EditModeReplace = true;
            this.grdDesignations.HorizontalScrollBarPolicy = ScrollBarPolicy.Never;
            this.grdDesignations.Location = new Point(84, 59);
            this.grdDesignations.Name = "grdDesignations";
            this.grdDesignations.RightToLeft = RightToLeft.No;
            this.grdDesignations.ScrollBarTrackPolicy = ScrollBarTrackPolicy.Vertical;
            this.grdDesignations.Sheets.AddRange(new SheetView[] { this.grdDesignations_Sheet1 });
            this.grdDesignations.Size = new Size(604, 168);
            this.grdDesignations.TabIndex = 4;
            this.grdDesignations.CellDoubleClick += new CellClickEventHandler(this.grdDesignations_CellDoubleClick);
            //
            // grdDesignations_Sheet1
            //
            this.grdDesignations_Sheet1.Reset();
            this.grdDesignations_Sheet1.SheetName = "Sheet1";
            this.grdDesignations_Sheet1.ReferenceStyle = ReferenceStyle.R1C1;
            this.grdDesignations_Sheet1.ColumnCount = 0;
            this.grdDesignations_Sheet1.RowCount = 0;
            this.grdDesignations_Sheet1.ActiveColumnIndex = -1;
            this.grdDesignations_Sheet1.ActiveRowIndex = -1;
            this.grdDesignations_Sheet1.ColumnHeader.Rows.Get(0).Height = 31f;
            this.grdDesignations_Sheet1.GrayAreaBackColor = Color.White;
            this.grdDesignations_Sheet1.RowHeader.Columns.Default.Resizable = false;
            this.grdDesignations_Sheet1.RowHeader.Visible = false;
            this.grdDesignations_Sheet1.Rows.Default.Height = 17f;
            this.grdDesignations_Sheet1.ReferenceStyle = ReferenceStyle.A1;
            //
            // col51h17sizer
            //
            this.col51h17sizer.Location = new Point(249, 141);
            this.col51h17sizer.Name = "col51h17sizer";
            this.col51h17sizer.Size = new Size(51, 18);
            this.col51h17sizer.TabIndex = 5;
            this.col51h17sizer.Text = "label1";
            //
            // col67sizer
            //
            this.col67sizer.Location = new Point(395, 110);
            this.col67sizer.Name = "col67sizer";
            this.col67sizer.Size = new Size(67, 17);
            this.col67sizer.TabIndex = 6;
            this.col67sizer.Text = "label1";
            //
            // col88h31sizer
            //
            this.col88h31sizer.Location = new Point(458, 162);
            this.col88h31sizer.Name = "col88h31sizer";
            this.col88h31sizer.Size = new Size(88, 31);
            this.col88h31sizer.TabIndex = 7;
            this.col88h31sizer.Text = "label1";
            //
            // splitter1
            //
            this.splitter1.BackColor = Color.FromArgb(17, 57, 117);
            this.splitter1.BorderStyle = BorderStyle.Fixed3D;
            this.splitter1.Dock = DockStyle.Top;
            this.splitter1.Location = new Point(0, 184);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new Size(840, 6);
            this.splitter1.TabIndex = 5;
            this.splitter1.TabStop = false;
            this.splitter1.Move += new EventHandler(this.splitter1_Move);
            //
            // FTDDesignations
            //
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Silver;
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.pnlTop);
            this.Name = "FTDDesignations";
            this.Size = new Size(840, 427);
            this.Load += new EventHandler(this.FTDDesignations_Load);
            this.Leave += new EventHandler(this.FTDDesignations_Leave);
            this.Validating += new CancelEventHandler(this.FTDDesignations_Validating);
            this.pnlTop.ResumeLayout(false);
            ((ISupportInitialize)this.grdLiabilities).EndInit();
            ((ISupportInitialize)this.grdLiabilities_Sheet1).EndInit();
            ((ISupportInitialize)this.grdCredits).EndInit();
            ((ISupportInitialize)this.grdCredits_Sheet1).EndInit();
            this.pnlBottom.ResumeLayout(false);
            this.pnlDesgBoundary.ResumeLayout(false);
            this.pnlDesgBoundary.PerformLayout();
            this.pnlOpt.ResumeLayout(false);
            this.pnlOpt.PerformLayout();
            ((ISupportInitialize)this.grdDesignations).EndInit();
            ((ISupportInitialize)this.grdDesignations_Sheet1).EndInit();
            this.ResumeLayout(false);
        }
    }
}
